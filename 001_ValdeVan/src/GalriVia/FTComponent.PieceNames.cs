using SymbolType = GalriVia.FTObject.SymbolType;

namespace GalriVia
{
    // Names of FTComponent and its parts as FTComponent.SlotsAndGroups.cs, FTComponent.StateAndPosition.cs, FTComponent.GraphicsLayers.cs use them, joined to the members
    // that hold the same data under the names the rest of the program uses.
    public partial class FTComponent
    {
        public DetailedDesignation detailed_designation { get { return _f34d7_; } set { _f34d7_ = value; } }
        public ObjectType _ftObjType { get { return ClassType; } set { ClassType = value; } }
        public long parent_id { get { return _f397a_; } set { _f397a_ = value; } }
        public long ParentID { get { return _f397a_; } set { _f397a_ = value; } }
        public FTComponent Table { get { return _f3978_; } set { _f3978_ = value; } }
        public int HasConnectors { get { return ConnectorCount; } }
        public FTCircuit.ComponentList<FTComponent> connections { get { return _f3979_; } set { _f3979_ = value; } }
        public FTCircuit.ComponentList<FTComponent> components { get { return group_members; } set { group_members = value; } }
        public FTCircuit.ComponentList<FTComponent> GroupMembers { get { return group_members; } set { group_members = value; } }
        public FTObject GroupAnchor { get { return attached_object; } set { attached_object = value; } }
        public FTComponent _GroupParent { get { return GroupParent; } set { GroupParent = value; } }
        public string prefix_location { get { return _f2f1_; } set { _f2f1_ = value; } }
        public void UpdateGroupTransform(FTComponent comp, double fx, double fy, double r, double tx, double ty, bool scale_object, bool rotate_object) { MoveObject(comp, fx, fy, r, tx, ty, scale_object, rotate_object); }
        public void Rotate(double deg, double centerX, double centerY, bool rotate_owned_text) { _f3912_(deg, centerX, centerY, rotate_owned_text); }
        public bool IsHiddenComponent(DesignationFormat format) { return _f3586_(format); }
        public int GetConnectorCount(SymbolType connector_type) { return CountConnectors(connector_type); }
        public static double RotateAndTranslate(int which, double rot, double x, double y) { return _f3595_(which, rot, x, y); }
        /// <summary>Drops the cached rectangles so the next draw measures the graphics again.</summary>
        public void InvalidateDrawCache() { GraphProps.ResetRects(); }
        /// <summary>Texts (such as the designation label) follow the transformation of their owner.</summary>
        public bool is_transformable { get { return ClassType == ObjectType.Text; } }
        public ObjectType object_type { get { return ClassType; } set { ClassType = value; } }
        public ObjectType ObjType { get { return ClassType; } set { ClassType = value; } }
        public ObjectType component_type { get { return ClassType; } set { ClassType = value; } }
        public ObjectType cType { get { return ClassType; } set { ClassType = value; } }
        public ObjectType Type { get { return ClassType; } set { ClassType = value; } }
        public ObjectType type { get { return ClassType; } set { ClassType = value; } }
        public ObjectType _type { get { return ClassType; } set { ClassType = value; } }
        public ObjectType objecttype { get { return ClassType; } set { ClassType = value; } }
        public ObjectType ObjectKind { get { return ClassType; } set { ClassType = value; } }
        public bool isCable { get { return ClassType == ObjectType.Cable; } }
        public TerminalInfo Terminal { get { return _e165_; } set { _e165_ = value; } }
        public TerminalInfo terminal { get { return _e165_; } set { _e165_ = value; } }
        public HarnessInfo CableBundle { get { return _e16b_; } set { _e16b_ = value; } }
        public FTComponent GetTopParent() { return GetParentMostComponent(); }
        public HarnessInfo Harness { get { return _e16b_; } set { _e16b_ = value; } }
        /// <summary>An attribute whose comment is the default-text keyword is read from the component's own attributes.</summary>
        public string eplanKeyInformation(string key) { return GetAttributeComment(key); }
        /// <summary>The component's only connector; null when it has none or several.</summary>
        public FTConnector GetSingleConnector() { FTConnector[] cons = GetAllConnectors(); return cons != null && cons.Length == 1 ? cons[0] : null; }
        public string GetPlantTag(FTCircuit container, FTProject prj) { return getFunctionName(container, prj); }
        public string GetProcessTag(FTCircuit container, FTProject prj) { return getArticleName(container, prj); }
        public string GetLocationTag(FTCircuit container, FTProject prj) { return getLocationName(container, prj); }
        public string GetFullTag(bool suppress_inherited, FTCircuit circ, FTCircuit ref_circ, FTProject prj, out bool has_hidden_location) { return getFullDesignation(suppress_inherited, circ, ref_circ, prj, out has_hidden_location); }
        public System.Collections.Generic.List<FTConnector> connectors() { return new System.Collections.Generic.List<FTConnector>(GetAllConnectors()); }
        public FTConnector[] GetConnectors(System.Collections.Generic.List<FTConnector> list) { return GetAllConnectors(list); }
        public PointD GetProposedNotification() { return _f353c_(); }
        public PointD _f353c_(FTKB kb, FTConnector con, out ComponentGraphics.TextAlignHor h_align, out ComponentGraphics.TextAlignVer v_align, ref string notification_pin_name, bool consider_exceptions, double scale) { return GetNotificationPoint(kb, con, out h_align, out v_align, ref notification_pin_name, consider_exceptions, scale); }
        public FTCircuit.ComponentList<FTComponent> subComponents { get { return group_members; } set { group_members = value; } }
        public double FixAngle(double deg) { return GetReadableTextAngle(deg); }
        /// <summary>
        /// The position of an object that is not scaled itself: the offset it is placed by already
        /// follows the group's scale and its size stays, so its corner stays where it is.
        /// </summary>
        public PointD OldScaleToNewScale(double x, double y, double fx, double fy) { return new PointD(x, y); }
        /// <summary>The equipment entry of the symbol specification for this symbol, or null.</summary>
        public object GetALIsPressureSensorEquipmentInfo() { return _f3a3c_ != null && _f3a3c_._f3966_ ? SharedResources.SymbolSpecification[_f3a3c_._f52a_.ToUpper()] : null; }

        private string m_designation;
        private bool _connected;
        /// <summary>Mirroring is kept as flip (not as scale) when a group is refit.</summary>
        public bool c_flip_x;
        /// <summary>Cross-reference data (source sheet) has been stored in the detailed designation.</summary>
        public bool crossreferences_updated;
        /// <summary>The follow-up page object that moves and transforms with this one.</summary>
        public FTComponent page_next;

        public partial class DetailedDesignation
        {
            public string c_function { get { return _f1292_; } set { _f1292_ = value; } }
            public string order_id { get { return _f1294_; } set { _f1294_ = value; } }
            public string location { get { return _f1293_; } set { _f1293_ = value; } }
            public string c_location { get { return _f1293_; } set { _f1293_ = value; } }
            public string name { get { return _f9f9_; } set { _f9f9_ = value; } }
            public DetailedDesignation detailed_designation { get { return _f39c6_; } set { _f39c6_ = value; } }
            public bool is_IEC_detailed { get { return _f39ce_; } set { _f39ce_ = value; } }
            public bool function_inherited { get { return _f39cb_; } set { _f39cb_ = value; } }
            public bool order_id_inherited { get { return _f39cd_; } set { _f39cd_ = value; } }
            public bool location_inherited { get { return _f39cc_; } set { _f39cc_ = value; } }
            public long location_ref_id { get { return _f14d8_; } set { _f14d8_ = value; } }
            public bool show_full_designation { get { return Show; } set { Show = value; } }
            public string source_id { get { return _f550_; } set { _f550_ = value; } }
            public bool is_active { get { return _f39ce_; } set { _f39ce_ = value; } }
            public string getDesignation(DesignationFormat _f3240_, bool _f128e_, ref string _f34e6_, ref string src_inherited_circ_id, ref string src_inherited_loc_id, string _f34e7_, string disp_inherited_circ_id, string disp_inherited_loc_id, string _f2e30_, string ref_loc) { return _f39cf_(_f3240_, _f128e_, ref _f34e6_, ref src_inherited_circ_id, ref src_inherited_loc_id, _f34e7_, disp_inherited_circ_id, disp_inherited_loc_id, _f2e30_, ref_loc); }
        }

        public partial class ComponentGraphics
        {
            public void MoveAbsolute(double xoffset, double yoffset) { MoveOrigin(xoffset, yoffset); }
            public double xScale { get { return scale_width; } set { scale_width = value; } }
            /// <summary>Show the contact numbers of the symbol (file attribute "show-contact-number").</summary>
            public bool _f403_;
            public double yScale { get { return scale_height; } set { scale_height = value; } }
            /// <summary>Mirroring folded out of the scale when a group is refit (1 or -1).</summary>
            public double flip_x = 1.0, flip_y = 1.0;

            public partial class FTTextBox
            {
                public bool is_cross_ref_target { get { return text_type == TextType.CrossReferenceTarget; } }
                /// <summary>The element a reference text stands for.</summary>
                public object element;
                public FTCircuit.TableLinkInfo _FDGroup { get { return TableLink; } set { TableLink = value; } }
                /// <summary>Link to an external text editor document; no part of this program sets it.</summary>
                public FDLink _FDLink;
                public class FDLink
                {
                    public Doc _TBN_Editor_Doc = new Doc();
                    public class Doc { public DocSettings Settings = new DocSettings(); }
                    public class DocSettings { public bool FlipUpDown, FlipLeftRight; }
                }
                public void Recalculate() { InvalidateCache(); }
            }

            public partial class LayerInfo
            {
                public void Recalculate() { InvalidateCache(); }
                public void ResetRect() { InvalidateCache(); }
                public void UpdateBoundingBox() { InvalidateCache(); }
                public bool RemovePrimitives(System.Collections.Generic.List<LayerPrimitive> del_prims) { return _f3810_(del_prims); }
                public bool Remove(System.Collections.Generic.List<LayerPrimitive> del_prims) { return _f3810_(del_prims); }
                public bool MovePrimitivesX(double offset_x, double offset_y) { return OffsetShape(offset_x, offset_y); }
                public bool SetPrimitives(LayerPrimitive[] prims) { return _f37e4_(prims); }
                public bool SetPrimitives(System.Collections.Generic.List<LayerPrimitive> prim_list) { return _f37e4_(prim_list); }
                public bool ReplacePrimitives(LayerPrimitive[] prims) { return _f37e4_(prims); }
                public bool AddRange(LayerPrimitive[] prims) { return _f37e5_(prims); }
                public bool AddRange(System.Collections.Generic.List<LayerPrimitive> prims) { return _f37e5_(prims.ToArray()); }
                public void Clear() { _f37e3_(); }
                public void ClearPrimitives() { _f37e3_(); }
                public bool MoveAndResizePrimitives(double scale, bool scale_line_segments) { return _f37ed_(scale, scale_line_segments); }
                /// <summary>The label to be refreshed after the layer moved (cleared once done).</summary>
                public object label_to_be_updated;
            }
        }
    }

    public partial class FTConnector
    {
        public FTObject.SymbolType domain { get { return conType; } set { conType = value; } }
        public FTObject.SymbolType connType { get { return conType; } set { conType = value; } }
        public ConnectorLabelInfo custom_draw { get { return _f3a98_; } set { _f3a98_ = value; } }
        public int GetDirection() { return GetLineDirection(); }
        public bool IsHidden { get { return !GraphProps.visible; } }
        public bool IsTube { get { return IsFluid; } }
        /// <summary>The connector ends an electric wire (the wiring list's counterpart of IsTube; FTObject.IsWire is the object's own type).</summary>
        public new bool IsWire { get { return IsElectric; } }
        public string proper_name { get { return label; } set { label = value; } }
        public PointD Offset { get { return _f3a9f_; } set { _f3a9f_ = value; } }
        /// <summary>Keypad-style side of the connector text (1-3 top, 4-6 middle, 7-9 bottom row); 0 or less: none.</summary>
        public int Orientation;
        /// <summary>Connectors with a fixed scale keep their size when the symbol is scaled.</summary>
        public FixedScale fixed_scale;
        public class FixedScale { public bool is_fixed; }
        public System.Collections.Generic.List<FTConnector> GetMatchingConnectors(System.Collections.Generic.List<FTComponent> comps) { return GetAttachedConnectors(comps); }
    }
}
