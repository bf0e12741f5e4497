namespace GalriVia
{
    // Names under which FTCircuit.6/.9/.20/.26.cs and FTCircuits.cs (text links, terminals, cables, switching
    // tables) use members of FTComponent, its parts, FTConnector and FTLine that the files declare under another
    // name (twins found by GalriModel from the code doing the same job). Plain fields are data of another
    // version that this model never sets.
    public partial class FTComponent
    {
        public bool isJump { get { return _f35d2_; } }
        public bool ReplaceLinesOnBothSides(FTConnector con1, FTConnector con2) { return _f3304_(con1, con2); }
        public FTObject linkedObject { get { return attached_object; } set { attached_object = value; } }
        public FTObject AttachedObject { get { return attached_object; } set { attached_object = value; } }
        public FTComponent linked_component { get { return attached_object as FTComponent; } }
        public bool IsSelectable(FTCircuit.DrawingLayer[] layers) { return HasEditableLayer(layers); }
        public bool IsPositionSensor { get { return is_position_sensor; } }
        public bool HasPotential { get { return _f35c2_; } }
        public bool has_potential { get { return _f35c2_; } set { _f35c2_ = value; } }
        public string GetPropertyValue(string name) { return _f3519_(name); }
        public string GetAttributeLinkId(string name) { return _f3519_(name); }
        public long GetAttributeObjectId(string name) { return _f351b_(name); }
        public FTObject.SymbolType GetTriConType() { FTConnector[] c = GetAllConnectors(); return c.Length > 0 ? c[0].conType : FTObject.SymbolType.NA; }
        public SwitchingTableInfo SwitchingTable { get { return _f3a45_; } set { _f3a45_ = value; } }
        public SymbolData Symbol { get { return _f3a3c_; } }
        public SymbolData switch_info { get { return _f3a3c_; } }
        public FTConnector[] GetSwitchConnectors(bool a, bool b, bool american) { return GetConnectorsInOrder(a, b, american); }
        public ComponentModelInfo TypeInfo { get { return _f34d1_; } }
        public bool is_grafcet { get { return _f35d4_; } }
        public bool is_grafcet_step { get { return _f35d0_; } }
        public string cross_reference_uri { get { return _f35c0_; } set { _f35c0_ = value; } }
        public bool cross_reference_linked { get { return _f35c1_; } set { _f35c1_ = value; } }
        public bool cross_reference_by_designation { get { return _f3996_; } set { _f3996_ = value; } }
        public bool is_reference { get { return IsLinkedText; } }
        public FTComponent GetCrossReferenceTextComponent() { return group_members != null && group_members.Count > 0 ? GetComponentHavingTarget() : this; }
        public FTComponent GetTextComponent() { return group_members != null && group_members.Count > 0 ? GetFirstComponentHavingElement() : null; }
        public FTConnector GetFirstConnector() { FTConnector[] c = GetAllConnectors(); return c.Length > 0 ? c[0] : null; }
        public FTComponent TableGroup { get { return GroupParent; } }
        public string plc_address { get { return _f2f1_; } set { _f2f1_ = value; } }
        public bool GetPLCStationAndController(out string a, out string b) { return _f35fe_(out a, out b); }
        public void SetRegion() { GraphProps.ResetRects(); }
        public void RecalculateExtent() { GraphProps.ResetRects(); }
        /// <summary>The text showing the attribute is rendered anew.</summary>
        public void RefreshAttribute(string name) { GetAttributeTextComponent(name)?.GraphProps.text_box?.InvalidateCache(); }
        /// <summary>After new primitives went into its layers: the layers and hit rectangles are recalculated.</summary>
        public void CreateInternal()
        {
            if (GraphProps.Layers != null)
                foreach (ComponentGraphics.LayerInfo layer in GraphProps.Layers)
                    layer?.InvalidateCache();
            GraphProps.ResetRects();
        }
        /// <summary>A part with a catalogue number.</summary>
        public bool IsDevice { get { return DKI != null && !string.IsNullOrEmpty(DKI.part_nr); } }
        public bool is_remote_connector;
        public long last_change;
        public LabelFormat TextBox = new LabelFormat();
        public class LabelFormat
        {
            public bool is_label_format, simple_recursive, inherit_page_prefix, inherit_page_suffix, inherit_reference_prefix;
            public string end_label_format, style_name, page_prefix, page_suffix, reference_prefix;
            public LabelFormat Clone() { return (LabelFormat)MemberwiseClone(); }
        }
        public string GetLabelDesignation(bool simple_recursive, FTCircuit comp_circ, FTCircuit ref_circ, FTProject prj, out bool tolerance_format) { tolerance_format = false; return designation; }
        public string GetEndDesignation(bool attached_to_end, FTCircuit comp_circ, FTCircuit ref_circ, FTProject prj, out bool tolerance_format) { tolerance_format = false; return designation; }

        public partial class DkiInfo
        {
            public string FormatDescription(SharedResources.LanguageTable t) { return GetDescription(t); }
        }

        public partial class TerminalInfo
        {
            public string jumpers { get { return _f39ed_; } set { _f39ed_ = value; } }
        }

        public partial class TerminalStripInfo
        {
            public partial class TerminalEntry
            {
                public long item_id { get { return Id; } set { Id = value; } }
                public long terminal_id { get { return Id; } set { Id = value; } }
                public string designation { get { return Label; } set { Label = value; } }
                public string terminal_designation { get { return Name; } set { Name = value; } }
                public bool deleted { get { return IsFree; } set { IsFree = value; } }
            }
        }

        public partial class HarnessInfo
        {
            public partial class HarnessCable
            {
                public long cable_id { get { return Id; } set { Id = value; } }
                public string designation { get { return Name; } set { Name = value; } }
            }
        }

        public partial class CableInfo
        {
            public bool is_virtual, alien_wire;
            public string harness_designation;
        }

        public partial class SwitchingTableInfo
        {
            public SwitchingTableEntry[] entries { get { return Entries; } set { Entries = value; } }
            public partial class SwitchingTableEntry
            {
                public string type { get { return _f406_; } set { _f406_ = value; } }
                public string location { get { return _f39e7_; } set { _f39e7_ = value; } }
                public long item_id { get { return Id; } set { Id = value; } }
            }
        }

        public partial class SymbolData
        {
            public string name { get { return _f52a_; } }
            public bool on { get { return _f3966_; } }
        }

        public partial class ComponentModelInfo
        {
            public string GetParameter(string name) { return GetStringParameter(name); }
        }

        public partial class ComponentGraphics
        {
            public void ResetPosition() { SaveStateBeforeMove(); }
            public void align_to_grid() { RestoreStateBeforeMove(); }
            public TriConStyle buffer_style { get { return _f22f3_; } set { _f22f3_ = value; } }
            public void SetBoundingBox(RectangleD r) { _f360f_ = r; }
            public RectangleD GetTextExtent() { return GetRealExtent(); }
            public bool component_name_Suffix_without_component_style;

            public partial class LayerInfo
            {
                public FTConnector[] connector { get { return LayerConnectors; } set { LayerConnectors = value; } }
                public LayerPrimitive[] prim { get { return _f37e1_; } }
            }

            public partial class FTTextBox
            {
                public string[] fontname { get { return new[] { font_name }; } set { if (value != null && value.Length > 0) font_name = value[0]; } }
                public long[] size { get { return new[] { (long)System.Math.Round(height) }; } set { if (value != null && value.Length > 0) height = value[0]; } }
                public bool is_reference { get { return IsLinkedText; } set { IsLinkedText = value; } }
                public string controller_info { get { return _f22fc_; } }
                public bool auto_size { get { return _f3677_; } }
                public FTCircuit.TableLinkInfo table_link { get { return TableLink; } }
                public string[] display_contents;
                public static string[][] SplitLabel(string line, char separator) { return _f367b_(line, separator); }
            }
        }
    }

    public partial class FTConnector
    {
        public string connectorIndex { get { return _f2e1f_; } set { _f2e1f_ = value; } }
        public FTComponent jumpeddevice { get { return _f3a9a_; } set { _f3a9a_ = value; } }
        public PointD _get_pos() { return GetLineDirectionPoint(); }
        public class ComponentConnectorInfo
        {
            public long connected_connector_id, connected_connector_component_id, remote_connector_id;
            public string designation2;
            public bool designation_affected_by_remote_connected_connector, through_pins, attached_to_end;
        }
        public ComponentConnectorInfo connector_info;
        public string designation2_effectiv;

        public partial class ConnectorGraphics
        {
            public ref PointD cOrigin => ref position;
        }
    }

    public partial class FTLine
    {
        public bool IsPointOnLineX(double x) { return _f354d_(x); }
        public bool IsPointOnLineY(double y) { return _f354e_(y); }
        public void _reset_linepos() { SaveRoute(); }
        public LineLevel LevelInfo { get { return _f353a_; } set { _f353a_ = value; } }

        public partial class LineGraphics
        {
            public int previousHighlighted { get { return _f3520_; } set { _f3520_ = value; } }
        }
    }
}
