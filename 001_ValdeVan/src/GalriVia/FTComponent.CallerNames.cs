using System.Collections.Generic;

namespace GalriVia
{
    // The names under which the callers use members of FTComponent that the files declare under
    // another name (matched by type, declaration order and use), and the few members no file holds.
    public partial class FTComponent
    {
        public FTComponent _f397e_ { get { return invisible_group_parent; } set { invisible_group_parent = value; } }
        public FTComponent _f399d_() { return GetParentMostComponent(); }
        public FTComponent _f399e_() { return GetParentMostComponentSpecial(); }
        public string _f399c_() { return GetDesignationAndID(); }
        public string _f3519_(string name_str) { return GetAttributeComment(name_str); }
        public ComponentAttribute[] AllAttributes { get { return _aAllAttributes; } }
        public int _f3a50_ { get { return ConnectorCount; } }
        public bool _f3965_ { get { return LayoutFlag; } set { LayoutFlag = value; } }
        public IEnumerable<FTComponent> _f39a1_ { get { return all_components; } }
        public string _f34e5_(DesignationFormat _df, bool show_full_designation, string src_function, string src_inherited_circ_id, string src_inherited_loc_id, string display_function, string disp_inherited_circ_id, string disp_inherited_loc_id, string src_sheet) { return getFullDesignation(_df, show_full_designation, src_function, src_inherited_circ_id, src_inherited_loc_id, display_function, disp_inherited_circ_id, disp_inherited_loc_id, src_sheet); }
        public string _f34e5_(DesignationFormat _df, string function, string inherited_circ_id, string inherited_loc_id, string src_sheet) { return getFullDesignation(_df, function, inherited_circ_id, inherited_loc_id, src_sheet); }
        public string _f34e5_(bool show_full_designation, FTCircuit src_circ, FTCircuit display_circ, FTProject prj, out bool has_hidden_location) { return getFullDesignation(show_full_designation, src_circ, display_circ, prj, out has_hidden_location); }
        public string _f34e2_(FTCircuit circ, FTProject prj) { return getFunctionName(circ, prj); }
        public string _f34e3_(FTCircuit circ, FTProject prj) { return getLocationName(circ, prj); }
        public string _f34e4_(FTCircuit circ, FTProject prj) { return getArticleName(circ, prj); }
        public ComponentAttribute _f34ec_(string name_str) { return GetUserAttribute(name_str); }
        public void _f39a6_(FTComponent comp, double fx, double fy, double r, double tx, double ty, bool scale_object, bool rotate_object) { MoveObject(comp, fx, fy, r, tx, ty, scale_object, rotate_object); }
        public FTComponent _f351a_(string name_str) { return GetAttributeTextComponent(name_str); }
        public bool _f34ed_(string name_str, FTComponent text_comp) { return SetAttributeTextComponent(name_str, text_comp); }
        public bool _f3516_(string name_str) { return RemoveAttribute(name_str); }
        public void RepairGroupLinks() { UpdateBackStructure(); }
        public bool _f39ba_ { get { return HasRotationalConnectors; } }
        public SlotInfo[] _f3922_(bool use_mo_unit) { return GetSlotInfos(use_mo_unit); }
        public bool _f39e0_(FTCircuit circ, FTProject prj) { return checkRecursionDeep(circ, prj); }
        public bool _f39e1_(FTCircuit circ, FTProject prj) { return checkRecursionDeepCR(circ, prj); }
        public bool _f39b6_(FTComponent comp, List<FTConnector> connectors) { return CanParentTheseComponents(comp, connectors); }
        private void _f391d_(double x_offset, double y_offset, int x_dir, int y_dir, ref double x, ref double y, ref bool ok, RectangleD rect, FTComponent attrib_text) { SetPosition(x_offset, y_offset, x_dir, y_dir, ref x, ref y, ref ok, rect, attrib_text); }
        public long _f351b_(string name_str) { return GetAttributeID(name_str); }
        public string _f34d8_() { return GetDefaultDesignation(); }
        public double _f3a0f_(bool real_extent, string unit_str) { return GetDimensionValue(real_extent, unit_str); }

        // display_in_lists: the writer stores it only when false, so a component shows in the lists
        // unless told otherwise.
        public bool _f127b_ = true;
        public bool _f3998_;
        public bool _f3999_;
        public bool _f399a_;
        public bool _f399b_;
        public bool _f39c3_;
        private int _f3a0e_;

        /// <summary>The text box shows a linked attribute text.</summary>
        public bool IsLinkedText
        {
            get { return GraphProps != null && GraphProps.text_box != null && GraphProps.text_box.IsLinkedText; }
            set { if (GraphProps != null && GraphProps.text_box != null) GraphProps.text_box.IsLinkedText = value; }
        }

        /// <summary>A group that holds members.</summary>
        public bool HasGroupMembers { get { return group_members != null && group_members.Count > 0; } }


        /// <summary>
        /// The designation is not set yet: empty or a placeholder starting with "?" (the detailed
        /// designation's text when the component uses one), as for lines.
        /// </summary>
        public bool _f3556_
        {
            get
            {
                try
                {
                    if (!_f34d7_._f39ce_)
                        return string.IsNullOrEmpty(designation) || designation.StartsWith("?");
                    return string.IsNullOrEmpty(_f34d7_._f39c9_) || _f34d7_._f39c9_.StartsWith("?");
                }
                catch { }
                return false;
            }
        }
    }
}
