using System.Collections.Generic;

namespace GalriVia
{
    // The names under which part 004 uses members of FTComponent and its parts that the files
    // declare under another name (matched by type, signature and use); each forwards to that member.
    public partial class FTComponent
    {
        public string GetAttributeLink(string name_str) { return GetAttributeComment(name_str); }
        public FTComponent GetAttributeText(string name_str) { return GetAttributeTextComponent(name_str); }
        public bool LinkAttributeText(string name_str, FTComponent text_comp) { return SetAttributeTextComponent(name_str, text_comp); }
        public FTConnector GetConnector(string con_ident) { return FindConnectorByIdent(con_ident); }
        public List<FTConnector> GetLinkedConnectors() { return GetConnectedConnectors(); }
        /// <summary>Moves what hangs on the component (attribute texts, connections); its graphics move by GraphProps.Move.</summary>
        public void Move(double diff_x, double diff_y) { UpdatePositionOfAttributesAndConnections(diff_x, diff_y); }
        public ObjectType Base_Type { get { return ObjType; } }
        public double GetDimension(bool automatic, string unit) { return GetDimensionValue(automatic, unit); }
        /// <summary>The box (logo or GRAFCET frame) the component sits in; new labels are made in it.</summary>
        public FTComponent Context { get { return _f397e_; } }
        public FTComponent _OwnerObject { get { return _f397e_; } }
        public ComponentAttribute[] my_attributes { get { return attributes; } }
        public ObjectType Kind { get { return ObjType; } }
        public ObjectType _objtype { get { return ObjType; } }
        /// <summary>The grid position ("column\trow") of the component on the page division.</summary>
        public string GridPosition { get { return plc_address; } }
        // The simulation model of the component (its model name and parameters).
        public ComponentModelInfo _prop_model { get { return _f34d1_; } set { _f34d1_ = value; } }
        public ComponentModelInfo ModelInfo { get { return _f34d1_; } set { _f34d1_ = value; } }
        public ComponentModelInfo compDef { get { return _f34d1_; } set { _f34d1_ = value; } }
        public ComponentModelInfo StdPart { get { return _f34d1_; } set { _f34d1_ = value; } }
        // The designation details (system, inherited parts, the reference to another object).
        public DetailedDesignation ExtProps { get { return _f34d7_; } set { _f34d7_ = value; } }
        public DetailedDesignation TagProps { get { return _f34d7_; } set { _f34d7_ = value; } }

        public partial class ComponentModelInfo
        {
            public FTKB.KBClass.FTParameter FindParameter(string name) { return GetParameterByName(name); }
        }

        public partial class DetailedDesignation
        {
            public static DetailedDesignation Decode(string designation, FTProject prj, FTCircuit circ, DetailedDesignation dd, bool b) { return Parse(designation, prj, circ, dd, b); }
            public bool supress_input { get { return _f39ce_; } set { _f39ce_ = value; } }
            public string prefix_sign { get { return _f9f9_; } set { _f9f9_ = value; } }
            public bool project_connection { get { return _f39cb_; } set { _f39cb_ = value; } }
            public bool location_connection { get { return _f39cc_; } set { _f39cc_ = value; } }
            public bool resort_connection { get { return _f39cd_; } set { _f39cd_ = value; } }
            public bool components_refid { get { return _f39ce_; } set { _f39ce_ = value; } }
            public long refid { get { return _f14d8_; } set { _f14d8_ = value; } }
        }

        public partial class TerminalInfo
        {
            public TerminalConnection External { get { return externalConnection; } set { externalConnection = value; } }
            public TerminalConnection Internal { get { return internalConnection; } set { internalConnection = value; } }

            public partial class TerminalConnection
            {
                public long ConnectorId { get { return TargetId; } set { TargetId = value; } }
                public long[] ConnectorIds { get { return Ids; } set { Ids = value; } }
                public string TargetPath { get { return target; } set { target = value; } }
            }
        }

        public partial class MeasuringChannelInfo
        {
            /// <summary>The number of probes the measuring kind uses.</summary>
            public int _f3a39_ { get { return UsedConnectorCount; } }
        }


        public partial class TerminalStripInfo
        {
            public partial class TerminalEntry
            {
                public long ComponentId { get { return Id; } set { Id = value; } }
                public long connected_object_id { get { return Id; } set { Id = value; } }
                public bool free { get { return IsFree; } set { IsFree = value; } }
            }
        }

        public partial class CableInfo
        {
            public partial class CableWireEntry
            {
                public long connectId { get { return Id; } set { Id = value; } }
                public string text_cid { get { return Name; } set { Name = value; } }
            }
        }

        public partial class DkiInfo
        {
            public ComponentAttribute Find(long id) { return GetAttributeById(id); }
            public ComponentAttribute Find(string name) { return FindAttribute(name); }
            public string _f3519_(string name) { return GetAttributeComment(name); }
        }

        public partial class HarnessInfo
        {
            /// <summary>The number of wires of the bundle (what the cable dialog sets).</summary>
            public int nofWires { get { return Count; } set { Count = value; } }

            public partial class HarnessCable
            {
                public long connected_object_id { get { return Id; } set { Id = value; } }
            }
        }

        public partial class ComponentAttribute
        {
            /// <summary>The text object that shows the attribute.</summary>
            public FTComponent Symbol { get { return _f3970_; } set { _f3970_ = value; } }
            public FTComponent _comp { get { return _f3970_; } set { _f3970_ = value; } }
        }

        public partial class ComponentGraphics
        {
            // The position and size kept at the start of a drag.
            public ref PointD _mark_origin => ref origin_before_move;
            public ref SizeD _rectangle => ref extent_before_move;
            public void Move(double xoffset, double yoffset) { MoveOrigin(xoffset, yoffset); }
            public double ext_scale_x { get { return scale_width; } set { scale_width = value; } }
            public double ext_scale_y { get { return scale_height; } set { scale_height = value; } }
            public double block_scale_x { get { return scale_width; } set { scale_width = value; } }
            public double block_scale_y { get { return scale_height; } set { scale_height = value; } }
            public TriConStyle style { get { return triConStyle; } set { triConStyle = value; } }
            public TriConStyle tri_con_style { get { return triConStyle; } set { triConStyle = value; } }
            public bool AddPrims(LayerInfo.LayerPrimitive[] prims, int layer) { return _f37e5_(prims, layer); }

            public partial class LayerInfo
            {
                public LayerPrimitive[] prims { get { return primitives; } set { primitives = value; } }
                public bool RemovePrim(LayerPrimitive prim) { return RemovePrimitives(new List<LayerPrimitive> { prim }); }

                public partial struct LayerPrimitive
                {
                    public System.Drawing.Color fill_color { get { return _f2e82_; } set { _f2e82_ = value; } }
                    public double ry { get { return r2; } set { r2 = value; } }
                    public double angle { get { return rotation; } set { rotation = value; } }
                    public LineEndCap start_cap { get { return ep0; } set { ep0 = value; } }
                    public LineEndCap end_cap { get { return ep1; } set { ep1 = value; } }
                }
            }
        }
    }

    public partial class FTLine
    {
        public FTComponent.ComponentAttribute[] _Attributes { get { return AllAttributes; } }
        /// <summary>The line's designation text.</summary>
        public FTComponent _component1 { get { return _f34ef_; } set { _f34ef_ = value; } }
    }
}
