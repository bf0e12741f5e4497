using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

namespace GalriVia
{
    // Members of FTCircuit and its nested settings under the names the component, line and
    // export code use (FTComponent.LayersAndTransforms.cs, FTComponent.StateAndPosition.cs, FTComponent.GraphicsLayers.cs, FTLine.cs, XMLInOut_Export.cs); each forwards to
    // the member that holds the value.
    public partial class FTCircuit
    {
        // Page designation parts: FTCircuit.PageSettings.cs reads _f1292_ (function), _f1294_ (order id)
        // and _f1293_ (location) through _f2eff_, _f2f00_ and _f2f01_, in the same order as
        // FTComponent.DetailedDesignation's c_function, order_id and location.
        public string c_function { get { return _f1292_; } set { _f1292_ = value; } }
        public string order_id { get { return _f1294_; } set { _f1294_ = value; } }
        public string location { get { return _f1293_; } set { _f1293_ = value; } }
        public string GetComponentFunction(FTProject prj) { return _f2eff_(prj); }
        public string GetComponentArticleID(FTProject prj) { return _f2f00_(prj); }
        public string GetComponentLocation(FTProject prj) { return _f2f01_(prj); }
        /// <summary>The reference text of comp as seen from display_circ (FTCircuit.TerminalsAndCables.cs names FormatReferenceText so).</summary>
        public static string GetComponentLocation(FTProject prj, FTCircuit display_circ, FTComponent comp, bool checkPageSuppression, Dictionary<long, FTCircuit> componentCircuits) { return FormatReferenceText(prj, display_circ, comp, checkPageSuppression, componentCircuits); }
        /// <summary>The page's own sheet name, which FTLine.cs passes as the source sheet.</summary>
        public string source_id { get { return _f2e30_; } set { _f2e30_ = value; } }
        public DesignationFormat GetActiveDesignationFormat(FTProject prj) { return GetDesignationFormat(prj); }

        public static bool IsComponentAllowedInSelectionResult(FTObject obj, SelectionFilterTypes type, bool SelectionActiverLayerOnly, int active_layer)
        {
            return PassesSelectionFilter(obj, type, SelectionActiverLayerOnly, active_layer);
        }

        /// <summary>Drops the cached drawing data of every component (FTCircuit.Designations.cs RefreshComponents).</summary>
        public void _f2e58_() { RefreshComponents(); }

        // Steps of the page update that 004's MainFrame.CircuitWorker.cs runs under these names; argument lists
        // match the readable declarations one to one.
        public static ComponentList<FTComponent> _f2e29_(ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj, out bool changed, System.ComponentModel.BackgroundWorker worker) { return UpdateDesignations(comps, ref_circ, prj, out changed, worker); }
        public static bool _f3244_(FTCircuit circ, FTProject prj, out FTProject.ReferenceTree ref_tree, out FTObject.ReferenceDictionary references, out System.Collections.Hashtable objectIds, out Dictionary<long, FTCircuit> componentCircuits, bool add_local_references = true) { return CollectReferenceData(circ, prj, out ref_tree, out references, out objectIds, out componentCircuits, add_local_references); }
        public static string _f3241_(FTProject prj, FTCircuit display_circ, FTComponent comp, bool checkPageSuppression, Dictionary<long, FTCircuit> componentCircuits) { return FormatReferenceText(prj, display_circ, comp, checkPageSuppression, componentCircuits); }

        // FTCircuit.Graph.cs and FTCircuit.ExportPreparation.cs declare these in id order (label_prefix _f3260_,
        // PreGraph _f3261_, intersects _f3263_; RemoveOuterConnectors _f32be_, SetLabelDesignations
        // _f32bf_, HidePlanningAttributes _f32c1_, ClearHiddenTraceReferences _f32c2_ (the one with
        // the knowledge base), RemoveInvisibleObjects _f32c3_, ConvertToXmlCircuit BuildExportTable (its
        // 9-argument overload is in FTCircuit.ExportTable.cs)).
        private static string _f3260_(FTCircuit ref_circ, FTProject prj, FTComponent c, FTCircuit c_circ, string label) { return label_prefix(ref_circ, prj, c, c_circ, label); }
        // 004's MainFrame.9 runs _f328b_(comps, out changed, worker) right after _f3261_ (PreGraph); FTCircuit.26's
        // Graph is the step with that argument list that follows PreGraph.
        public static ComponentList<FTComponent> _f328b_(ComponentList<FTComponent> comps, out bool changed, System.ComponentModel.BackgroundWorker worker) { return Graph(comps, out changed, worker); }
        public static ComponentList<FTComponent> _f3261_(ComponentList<FTComponent> comps, System.ComponentModel.BackgroundWorker worker) { return PreGraph(comps, worker); }
        private static bool _f3263_(double p1, double p2, double q1, double q2) { return intersects(p1, p2, q1, q2); }
        public static ComponentList<FTComponent> _f32be_(ComponentList<FTComponent> comps, System.ComponentModel.BackgroundWorker worker) { return RemoveOuterConnectors(comps, worker); }
        public static ComponentList<FTComponent> _f32bf_(ComponentList<FTComponent> comps, FTCircuit ref_circ, ref bool any_changed, System.ComponentModel.BackgroundWorker worker, bool first_option, bool second_option) { return SetLabelDesignations(comps, ref_circ, ref any_changed, worker, first_option, second_option); }
        public static ComponentList<FTComponent> _f32c1_(ComponentList<FTComponent> comps, System.ComponentModel.BackgroundWorker worker) { return HidePlanningAttributes(comps, worker); }
        public static ComponentList<FTComponent> _f32c2_(ComponentList<FTComponent> comps, FTKB kb, System.ComponentModel.BackgroundWorker worker) { return ClearHiddenTraceReferences(comps, kb, worker); }
        public static ComponentList<FTComponent> _f32c3_(ComponentList<FTComponent> comps, System.ComponentModel.BackgroundWorker worker) { return RemoveInvisibleObjects(comps, worker); }
        public static ExportTableData BuildExportTable(ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj, DrawingLayer[] Layers, bool layer_option, System.ComponentModel.BackgroundWorker worker) { return ConvertToXmlCircuit(comps, ref_circ, prj, Layers, layer_option, worker); }

        // FTCircuit.ComponentLinks.cs and FTCircuit.AttributesAndGrafcet.cs, matched by argument lists and use: accessory part
        // numbers (ExtendedPartNumberMapping), extra table pages, main ids (FTTreeNode._f2e06_ is the
        // same name), cross-reference components (FTTreeNode._f2db_), terminal strip assignment and
        // designation lists, tri connectors and the attribute grids.
        public int _f2e03_() { return GetExtraTablePageCount(); }
        public void _f2e06_(HashSet<long> MainIDs) { CollectMainIDs(MainIDs); }
        public FTComponent[] _f2db_() { return GetCrossReferenceComponents(); }
        public FTComponent[] _f2db_(string label) { return GetCrossReferenceComponents(label); }


        /// <summary>Deselects every component of the page (004 calls it before selecting one).</summary>
        public void _ff61_() { DeselectComps(); }
        public void DeselectAll() { DeselectComps(); }

        // Helpers the obfuscated pieces call by id; the readable pieces declare them under these
        // names with the same argument lists (FTCircuit.Designations.cs, FTCircuit.Constructors.cs, FTCircuit.PageBorder.cs, FTCircuit.TerminalsAndCables.cs, FTCircuit.TerminalReflection.cs, FTCircuit.ExportPreparation.cs, FTCircuit.ComponentList.cs).
        private static PointD _f2e21_(ComponentList<FTComponent> comps, FTComponent c, double scale, double spacing, double x_offset, double y_offset, int row, int column) { return GetLabelLocation(comps, c, scale, spacing, x_offset, y_offset, row, column); }
        private static void _f30a4_(Dictionary<long, FTCircuit> all_tubes, Dictionary<long, FTCircuit> all_wires, Dictionary<long, long> all_wire_ids, Dictionary<string, List<FTComponent>> all_potentials, List<FTConnector> buffer, FTCircuit circ) { CollectTubesWiresAndPotentials(all_tubes, all_wires, all_wire_ids, all_potentials, buffer, circ); }
        private static FTConnector _f320a_(ComponentList<FTComponent> comps, Dictionary<string, List<FTComponent>> pot_comps, FTConnector con, FTProject prj) { return FollowPotentialTarget(comps, pot_comps, con, prj); }
        private static FTConnector _f3325_(ComponentList<FTComponent> comps, FTConnector con, Dictionary<string, List<FTComponent>> pot_comps, FTProject prj, HashSet<long> visited) { return FollowStackedConnector(comps, con, pot_comps, prj, visited); }
        private static void _f32b9_(FTComponent comp, Dictionary<string, List<FTLine>> designations, List<FTConnector> connector_buffer, HashSet<long> circ_lines) { AddLineDesignations(comp, designations, connector_buffer, circ_lines); }
        private static void _f32bc_(Dictionary<string, ComponentList<FTComponent>> designations, Dictionary<long, ComponentList<FTComponent>> terminal_references, FTComponent comp) { CollectDesignations(designations, terminal_references, comp); }

        /// <summary>Updates the drawing frame borders of the page (FTCircuit.PageBorder.cs UpdatePageBorder) and returns the list.</summary>
        public static ComponentList<FTComponent> _f1ba0_(ComponentList<FTComponent> comps, FTCircuit ref_circ) { return (UpdatePageBorder(comps, ref_circ) as ComponentList<FTComponent>) ?? comps; }

        /// <summary>Adds the ids of every object of the page (the keys CollectObjectIDs collects) to ids.</summary>
        public HashSet<long> _f3324_(HashSet<long> ids)
        {
            foreach (object key in CollectObjectIDs().Keys)
            {
                if (key is long) ids.Add((long)key);
            }
            return ids;
        }

        public FTComponent[] getCables() { return GetCables(); }

        /// <summary>The page language (FTCircuit.ConnectionList.cs resolves header variables with it).</summary>
        public string refKey(FTProject prj) { return _f2efc_(prj); }

        /// <summary>A cell of the tab-separated connection list: null becomes empty, tabs and line breaks become blanks.</summary>
        private static string getTabString(string text)
        {
            if (text == null) return "";
            return text.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }

        // FTCircuit.Designations.cs / FTCircuit.PageBorder.cs members 004 calls by id (argument lists match; order in FTCircuit.3:
        // RefreshComponents _f2e58_, JoinSelectedComponents _f2e5a_, JoinTerminalStrip _f2e5d_, MoveTriangle _f2e5f_).
        public bool _f2e3c_(FTProject prj) { return UpdateDesignations(prj); }
        public bool _f2e5a_(Color color, double thickness, LineStyle style, out List<JoinedConnection> cons) { return JoinSelectedComponents(color, thickness, style, out cons); }
        public bool _f2e5d_(FTComponent term) { return JoinTerminalStrip(term); }
        public bool _f2e5f_(FTComponent tri, PointD new_center, FTLine line, int segment) { return MoveTriangle(tri, new_center, line, segment); }

        public partial class CircuitModuleItem
        {
            /// <summary>The module the print entry refers to (004 builds entries with (circ, _fc96_, ModuleDesignation)).</summary>
            public long _fc96_ { get { return ModuleID; } set { ModuleID = value; } }
        }

        // Page setup (XMLInOut.10 reads, XMLInOut.16 writes these with exactly the initializers of
        // FTCircuit.ComponentList.cs, in declaration order).
        public partial class PageSetup
        {

            public partial class PageStamp
            {
                public string _f2e46_ { get { return name; } set { name = value; } }
                public double _f247_ { get { return width; } set { width = value; } }
                public double _f248_ { get { return height; } set { height = value; } }
                public double _fde8_ { get { return x; } set { x = value; } }
                public double _fde9_ { get { return y; } set { y = value; } }
                public Dictionary<string, string> _c1b0_ { get { return values; } set { values = value; } }
            }
        }

        public partial class TextStyleProperties
        {
            public FTComponent.ComponentGraphics.TextAlignVer _f2ff7_ { get { return text_alignment; } set { text_alignment = value; } }
            public FTComponent.ComponentGraphics.TextAlignHor _f2ff8_ { get { return text_position; } set { text_position = value; } }
            public FontStyle _f242_ { get { return font_style; } set { font_style = value; } }
            public FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle _f2dd3_ { get { return frame_style; } set { frame_style = value; } }
            public Color _f2e82_ { get { return background_color; } set { background_color = value; } }
        }

        public partial class DrawingLayerSet
        {
            /// <summary>Whether hidden objects are drawn (004's layer options dialog sets and reads it).</summary>
            [XmlIgnore] public bool _f1b44_;
        }

        public partial class StateDiagramData
        {
            public partial class DiagramComponent
            {
                public string _f106e_ { get { return designation; } set { designation = value; } }
                public long _f23d_ { get { return componentID; } set { componentID = value; } }

                public partial class DiagramParameter
                {
                }
            }

            // Diagram options the drawing file carries (XMLInOut.26 reads, XMLInOut_Export writes;
            // attribute names in brackets) that this class had no field for.
            /// <summary>Shown time range ("range").</summary>
            [XmlIgnore] public double _f2e83_;
            /// <summary>Values use the regional decimal separator ("regional-decimal-separator").</summary>
            [XmlIgnore] public bool _f2e8a_;
            /// <summary>The view follows new values ("auto-scroll").</summary>
            [XmlIgnore] public bool _f2e85_;
            /// <summary>The diagram is skipped ("skip").</summary>
            [XmlIgnore] public bool _f161_;
            /// <summary>Descriptions are displayed ("display-descr").</summary>
            [XmlIgnore] public bool _f2e8b_;
            /// <summary>Identifiers are displayed ("display-id").</summary>
            [XmlIgnore] public bool _f1414_ = true;
            /// <summary>Quantity values are displayed ("display-qv").</summary>
            [XmlIgnore] public bool _f2e8c_ = true;

            [XmlIgnore] public Color _f2e82_ { get { return fillColor; } set { fillColor = value; } }
        }

        // The tables' text is never drawn flipped: no setting of these tables holds a flip, and
        // nothing sets these flags (FTComponent.GraphicsLayers.cs reads them).
        public partial class TableLinkInfo { [XmlIgnore] public bool _FlipUpDown, _FlipLeftRight; }
        public partial class TerminalDiagramSettings { [XmlIgnore] public bool _FlipUpDown, _FlipLeftRight; }
        public partial class CableMapSettings { [XmlIgnore] public bool _FlipUpDown, _FlipLeftRight; }
        public partial class CableListSettings { [XmlIgnore] public bool _FlipUpDown, _FlipLeftRight; }
        public partial class ConnectionListSettings { [XmlIgnore] public bool _FlipUpDown, _FlipLeftRight; }
        public partial class SwitchingTableSettings { [XmlIgnore] public bool _FlipUpDown, _FlipLeftRight; }
    }
}
