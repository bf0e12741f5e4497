using System.Collections.Generic;

namespace GalriVia
{
    // The names under which the callers use members of FTComponent that the files declare under
    // another name (matched by type, declaration order and use), and the few members no file holds.
    public partial class FTComponent
    {
        public FTComponent _f397e_ { get { return invisible_group_parent; } set { invisible_group_parent = value; } }
        public bool _f39a2_ { get { return is_move_packed; } }
        public FTComponent _f399d_() { return GetParentMostComponent(); }
        public FTComponent _f399e_() { return GetParentMostComponentSpecial(); }
        public string _f399c_() { return GetDesignationAndID(); }
        public string _f3a3d_(string slot) { return GetSlot(slot); }
        public void _f3a3e_(string slot, string str) { SetSlot(slot, str); }
        public FTConnector _f3a6c_(string con_ident) { return FindConnectorByIdent(con_ident); }
        public string _f3519_(string name_str) { return GetAttributeComment(name_str); }
        public List<FTConnector> _f3a60_() { return GetConnectedConnectors(); }
        public ComponentAttribute[] AllAttributes { get { return _aAllAttributes; } }
        public bool _f3995_ { get { return is_named_root_obj; } }
        public int _f3a50_ { get { return ConnectorCount; } }
        public bool _f3965_ { get { return LayoutFlag; } set { LayoutFlag = value; } }
        public FTConnector _f3a5a_() { return GetFirstMarkedConnector(); }
        public IEnumerable<FTComponent> _f39a1_ { get { return all_components; } }
        public string _f34e5_(DesignationFormat _df, bool show_full_designation, string src_function, string src_inherited_circ_id, string src_inherited_loc_id, string display_function, string disp_inherited_circ_id, string disp_inherited_loc_id, string src_sheet) { return getFullDesignation(_df, show_full_designation, src_function, src_inherited_circ_id, src_inherited_loc_id, display_function, disp_inherited_circ_id, disp_inherited_loc_id, src_sheet); }
        public string _f34e5_(DesignationFormat _df, string function, string inherited_circ_id, string inherited_loc_id, string src_sheet) { return getFullDesignation(_df, function, inherited_circ_id, inherited_loc_id, src_sheet); }
        public string _f34e5_(bool show_full_designation, FTCircuit src_circ, FTCircuit display_circ, FTProject prj, out bool has_hidden_location) { return getFullDesignation(show_full_designation, src_circ, display_circ, prj, out has_hidden_location); }
        public string _f34e2_(FTCircuit circ, FTProject prj) { return getFunctionName(circ, prj); }
        public string _f34e3_(FTCircuit circ, FTProject prj) { return getLocationName(circ, prj); }
        public string _f34e4_(FTCircuit circ, FTProject prj) { return getArticleName(circ, prj); }
        public ComponentAttribute _f34ec_(string name_str) { return GetUserAttribute(name_str); }
        public bool _f39c2_ { get { return AnyConnections; } }
        public bool _f3980_ { get { return is_pneumatic_or_hydraulic_or_electric; } }
        public bool _f397f_ { get { return is_multi_pin; } }
        public void _f39a6_(FTComponent comp, double fx, double fy, double r, double tx, double ty, bool scale_object, bool rotate_object) { MoveObject(comp, fx, fy, r, tx, ty, scale_object, rotate_object); }
        public FTComponent _f351a_(string name_str) { return GetAttributeTextComponent(name_str); }
        public void _f39b4_(double diff_x, double diff_y) { UpdatePosition(diff_x, diff_y); }
        public bool _f3a52_ { get { return Marked; } set { Marked = value; } }
        public FTConnector _f3a6d_() { return GetVirtualConnector(); }
        public bool _f34ed_(string name_str, FTComponent text_comp) { return SetAttributeTextComponent(name_str, text_comp); }
        public bool _f3516_(string name_str) { return RemoveAttribute(name_str); }
        public bool _f39b8_ { get { return IsUserComponent; } }
        public void RepairGroupLinks() { UpdateBackStructure(); }
        public bool _f3981_ { get { return is_fluidic_muscle; } }
        public bool _f3984_ { get { return is_pneumatic_cylinder; } }
        public bool _f3985_ { get { return is_pneumatic_cylinder_or_3_4_position_cylinder; } }
        public bool _f3986_ { get { return is_3_4_position_cylinder; } }
        public bool _f3987_ { get { return is_hydraulic_cylinder; } }
        public bool _f3988_ { get { return is_hydraulic_dual_function_cylinder; } }
        public bool _f3989_ { get { return is_hydraulic_cylinder_or_loading_unit; } }
        public bool _f398a_ { get { return is_directional_valve_pneu; } }
        public bool _f398b_ { get { return is_directional_valve_hyd; } }
        public bool _f3982_ { get { return has_motor; } }
        public bool _f3983_ { get { return has_semi_rotary_motor_fluidic_muscle; } }
        public bool _f398c_ { get { return is_position_sensor; } }
        public bool _f398d_ { get { return is_position_sensor_target; } }
        public bool _f398e_ { get { return is_waveform_generator; } }
        public bool _f398f_ { get { return is_pressure_sensor; } }
        public void _f39ac_() { RefreshLayerList(); }
        public bool _f3a59_(FTConnector con) { return RemoveConnector(con); }
        public bool _f39b9_ { get { return HasElectricConnectors; } }
        public bool _f39ba_ { get { return HasRotationalConnectors; } }
        public bool _f39bb_ { get { return HasHydraulicConnectors; } }
        public bool _f39bc_ { get { return HasPneumaticConnectors; } }
        public bool _f39bd_ { get { return HasPneumaticHydraulicConnectors; } }
        public bool _f39be_ { get { return HasOnlyPneumaticHydraulicComponents; } }
        public bool _f39bf_ { get { return HasDigitalConnectors; } }
        public bool _f39c0_ { get { return HasGrafcetConnectors; } }
        public bool _f39c1_ { get { return HasConnectorsRecursive; } }
        public SlotInfo[] _f3922_(bool use_mo_unit) { return GetSlotInfos(use_mo_unit); }
        public int _f3928_() { return GetNumberOfSlots(); }
        public bool _f39e0_(FTCircuit circ, FTProject prj) { return checkRecursionDeep(circ, prj); }
        public bool _f39e1_(FTCircuit circ, FTProject prj) { return checkRecursionDeepCR(circ, prj); }
        public void _f39af_(ComponentGraphics._f361c_ state) { SetStateNoRecursion(state); }
        public bool _f39b6_(FTComponent comp, List<FTConnector> connectors) { return CanParentTheseComponents(comp, connectors); }
        public bool _f397d_(FTComponent group) { return IsMemberOfLabelGroup(group); }
        private void _f391d_(double x_offset, double y_offset, int x_dir, int y_dir, ref double x, ref double y, ref bool ok, RectangleD rect, FTComponent attrib_text) { SetPosition(x_offset, y_offset, x_dir, y_dir, ref x, ref y, ref ok, rect, attrib_text); }
        private static object _f391e_ { get { return idLock; } }
        public FTComponent _f3920_() { return GetFirstComponentHavingElement(); }
        public FTComponent _f3921_() { return GetComponentHavingTarget(); }
        public FTCircuit.ComponentList<FTComponent> _f3a0d_() { return GetAllSubComponents(); }
        public bool _f3a25_(PageDivisionData pdd, string page_new) { return ChangePageIfChanged(pdd, page_new); }
        public FTConnector[] _f3a5c_(List<FTConnector> list) { return GetReferenceConnectors(list); }
        public List<FTConnector> _f3a5f_() { return GetMarkedConnectors(); }
        public FTConnector[] _f3a68_(bool list_also_virtual_inherited_cons, bool normal_position, bool american_standard = false) { return GetConnectorsInOrder(list_also_virtual_inherited_cons, normal_position, american_standard); }
        public List<FTConnector> _f3a73_() { return GetVisibleReferenceConnectors(); }
        public FTConnector _f3a75_() { return GetGroupTerminalConnector(); }
        public FTCircuit.ComponentList<FTComponent> _f3a4f_() { return GetAllRelatedComponents(); }
        public ComponentAttribute _f3a4d_() { return GetTypeAttribute(); }
        public string _f3a4c_(string name_str) { return GetAttributeValueOrDefault(name_str); }
        public bool _f3a4b_ { get { return IsSymbol900001; } }
        public int _f3a47_ { get { return UserAttributeCount; } }
        public long _f351b_(string name_str) { return GetAttributeID(name_str); }
        public string _f34d8_() { return GetDefaultDesignation(); }
        public bool _f3a53_ { get { return IsCompact; } }
        public double _f3a0f_(bool real_extent, string unit_str) { return GetDimensionValue(real_extent, unit_str); }
        public void _f39b0_(double new_x_flip, double new_y_flip, double new_rot, double new_locked_x, double new_locked_y, FTCircuit.ComponentList<FTComponent> comps) { UpdateComponentTransform(new_x_flip, new_y_flip, new_rot, new_locked_x, new_locked_y, comps); }
        public void _f39a3_(double new_x_flip, double new_y_flip, double new_rot, FTCircuit.ComponentList<FTComponent> comps) { UpdatePositionSel(new_x_flip, new_y_flip, new_rot, comps); }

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
        public bool _f368e_
        {
            get { return GraphProps != null && GraphProps.text_box != null && GraphProps.text_box._f368e_; }
            set { if (GraphProps != null && GraphProps.text_box != null) GraphProps.text_box._f368e_ = value; }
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
