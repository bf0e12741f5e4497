using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

namespace GalriVia
{
    // Members of FTCircuit and its nested settings under the names the component, line and
    // export code use (FTComponent.7/9/12.cs, FTLine.cs, XMLInOut_Export.cs); each forwards to
    // the member that holds the value.
    public partial class FTCircuit
    {
        // Page designation parts: FTCircuit.4.cs reads _f1292_ (function), _f1294_ (order id)
        // and _f1293_ (location) through _f2eff_, _f2f00_ and _f2f01_, in the same order as
        // FTComponent.DetailedDesignation's c_function, order_id and location.
        public string c_function { get { return _f1292_; } set { _f1292_ = value; } }
        public string order_id { get { return _f1294_; } set { _f1294_ = value; } }
        public string location { get { return _f1293_; } set { _f1293_ = value; } }
        public string GetComponentFunction(FTProject prj) { return _f2eff_(prj); }
        public string GetComponentArticleID(FTProject prj) { return _f2f00_(prj); }
        public string GetComponentLocation(FTProject prj) { return _f2f01_(prj); }
        /// <summary>The page's own sheet name, which FTLine.cs passes as the source sheet.</summary>
        public string source_id { get { return _f2e30_; } set { _f2e30_ = value; } }
        public FTComponent _f2e20_(FTObject._c2f4_ connector_type, double dx, double dy, double rot, double line_width, Color color, FTComponent parent) { return AddTerminalPin(connector_type, dx, dy, rot, line_width, color, parent); }
        public DesignationFormat GetActiveDesignationFormat(FTProject prj) { return GetDesignationFormat(prj); }

        public static bool IsComponentAllowedInSelectionResult(FTObject obj, _f2dca_ type, bool SelectionActiverLayerOnly, int active_layer)
        {
            return _f2ddf_(obj, type, SelectionActiverLayerOnly, active_layer);
        }

        /// <summary>Drops the cached drawing data of every component (FTCircuit.3.cs RefreshComponents).</summary>
        public void _f2e58_() { RefreshComponents(); }

        // Steps of the page update that 004's MainFrame.9.cs runs under these names; argument lists
        // match the readable declarations one to one.
        public static _c162_<FTComponent> _f2e29_(_c162_<FTComponent> comps, FTCircuit ref_circ, FTProject prj, out bool changed, System.ComponentModel.BackgroundWorker worker) { return UpdateDesignations(comps, ref_circ, prj, out changed, worker); }
        public static _c162_<FTComponent> _f30af_(_c162_<FTComponent> comps, FTCircuit circ, FTProject prj, FTComponent[] pot_tri_cons, System.ComponentModel.BackgroundWorker worker, out bool changed) { return UpdateTerminalJumpers(comps, circ, prj, pot_tri_cons, worker, out changed); }
        public static bool _f3244_(FTCircuit circ, FTProject prj, out FTProject.ReferenceTree ref_tree, out FTObject._c1a8_ references, out System.Collections.Hashtable objectIds, out Dictionary<long, FTCircuit> componentCircuits, bool add_local_references = true) { return CollectReferenceData(circ, prj, out ref_tree, out references, out objectIds, out componentCircuits, add_local_references); }
        public static string _f3241_(FTProject prj, FTCircuit display_circ, FTComponent comp, bool checkPageSuppression, Dictionary<long, FTCircuit> componentCircuits) { return FormatReferenceText(prj, display_circ, comp, checkPageSuppression, componentCircuits); }

        // FTCircuit.26.cs and FTCircuit.28.cs declare these in id order (label_prefix _f3260_,
        // PreGraph _f3261_, intersects _f3263_; RemoveOuterConnectors _f32be_, SetLabelDesignations
        // _f32bf_, HidePlanningAttributes _f32c1_, ClearHiddenTraceReferences _f32c2_ (the one with
        // the knowledge base), RemoveInvisibleObjects _f32c3_, ConvertToXmlCircuit _f32c4_ (its
        // 9-argument overload is in FTCircuit.29.cs)).
        private static string _f3260_(FTCircuit ref_circ, FTProject prj, FTComponent c, FTCircuit c_circ, string label) { return label_prefix(ref_circ, prj, c, c_circ, label); }
        public static _c162_<FTComponent> _f3261_(_c162_<FTComponent> comps, System.ComponentModel.BackgroundWorker worker) { return PreGraph(comps, worker); }
        private static bool _f3263_(double p1, double p2, double q1, double q2) { return intersects(p1, p2, q1, q2); }
        public static _c162_<FTComponent> _f32be_(_c162_<FTComponent> comps, System.ComponentModel.BackgroundWorker worker) { return RemoveOuterConnectors(comps, worker); }
        public static _c162_<FTComponent> _f32bf_(_c162_<FTComponent> comps, FTCircuit ref_circ, ref bool any_changed, System.ComponentModel.BackgroundWorker worker, bool first_option, bool second_option) { return SetLabelDesignations(comps, ref_circ, ref any_changed, worker, first_option, second_option); }
        public static _c162_<FTComponent> _f32c1_(_c162_<FTComponent> comps, System.ComponentModel.BackgroundWorker worker) { return HidePlanningAttributes(comps, worker); }
        public static _c162_<FTComponent> _f32c2_(_c162_<FTComponent> comps, FTKB kb, System.ComponentModel.BackgroundWorker worker) { return ClearHiddenTraceReferences(comps, kb, worker); }
        public static _c162_<FTComponent> _f32c3_(_c162_<FTComponent> comps, System.ComponentModel.BackgroundWorker worker) { return RemoveInvisibleObjects(comps, worker); }
        public static _s19_ _f32c4_(_c162_<FTComponent> comps, FTCircuit ref_circ, FTProject prj, _c165_[] Layers, bool layer_option, System.ComponentModel.BackgroundWorker worker) { return ConvertToXmlCircuit(comps, ref_circ, prj, Layers, layer_option, worker); }

        // FTCircuit.2.cs and FTCircuit.33.cs, matched by argument lists and use: accessory part
        // numbers (ExtendedPartNumberMapping), extra table pages, main ids (FTTreeNode._f2e06_ is the
        // same name), cross-reference components (FTTreeNode._f2db_), terminal strip assignment and
        // designation lists, tri connectors and the attribute grids.
        public static string[] _f2df4_(string part_nr) { return GetAccessoryPartNumbers(part_nr); }
        public static string[] _f2df4_(string[] part_nrs) { return GetAccessoryPartNumbers(part_nrs); }
        public int _f2e03_() { return GetExtraTablePageCount(); }
        public void _f2e06_(HashSet<long> MainIDs) { CollectMainIDs(MainIDs); }
        public FTComponent[] _f2db_() { return GetCrossReferenceComponents(); }
        public FTComponent[] _f2db_(string label) { return GetCrossReferenceComponents(label); }
        public FTCircuit _f2e08_(string strip_name, FTComponent term, FTProject prj, bool auto_designation, string designation_pattern, int show_designation, int show_strip_label, int show_level, List<FTCircuit> changed_circuits) { return AssignTerminalToStrip(strip_name, term, prj, auto_designation, designation_pattern, show_designation, show_strip_label, show_level, changed_circuits); }
        public static int _f2e23_(FTProject prj, FTCircuit circ, string selected_designation, long tsd_id, List<string> designations) { return GetTerminalStripDesignations(prj, circ, selected_designation, tsd_id, designations); }
        public static int _f2e27_(FTProject prj, FTCircuit circ, string selected_designation, List<string> designations) { return GetUniqueTerminalStripDesignations(prj, circ, selected_designation, designations); }
        public FTComponent _f331c_(FTObject._c2f4_ objectKind, double cx, double cy, FTComponent.ComponentGraphics.TriConStyle style, bool withMarker, FTComponent parentComponent) { return CreateTriConComp(objectKind, cx, cy, style, withMarker, parentComponent); }
        public FTComponent _f331c_(FTObject._c2f4_ objectKind, PointD center, FTComponent.ComponentGraphics.TriConStyle style, bool withMarker, FTComponent parentComponent) { return CreateTriConComp(objectKind, center, style, withMarker, parentComponent); }
        public void _f331d_(FTObject obj, System.Windows.Forms.DataGridView grid, int placement, FTProject prj) { ApplyUserAttributes(obj, grid, placement, prj); }
        public void _f331f_(FTObject obj, System.Windows.Forms.DataGridView grid, int placement, FTProject prj) { ApplyAutoAttributes(obj, grid, placement, prj); }

        public void _f2eec_(List<RectangleD> rects, SetStatusTextDelegate set_status, FTComponent comp) { StretchConnectionLines(rects, set_status, comp); }

        public partial class _c179_
        {
            public FTComponent.ComponentGraphics._f3624_ _f2ff7_ { get { return text_alignment; } set { text_alignment = value; } }
            public FTComponent.ComponentGraphics._f3623_ _f2ff8_ { get { return text_position; } set { text_position = value; } }
            public FontStyle _f242_ { get { return font_style; } set { font_style = value; } }
            public FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle _f2dd3_ { get { return frame_style; } set { frame_style = value; } }
            public Color _f2e82_ { get { return background_color; } set { background_color = value; } }
        }

        public partial class _c170_
        {
            [XmlIgnore] public Color _f2e82_ { get { return fillColor; } set { fillColor = value; } }
            [XmlIgnore] public string _f2e86_ { get { return simInfo; } set { simInfo = value; } }
            /// <summary>The view zoom; 0 lets the next paint fit the diagram again (as Clone does).</summary>
            [XmlIgnore] public double _f2e8f_ { get { return zoom; } set { zoom = value; } }
            [XmlIgnore] public long _f2e90_ { get { return keyID; } set { keyID = value; } }
        }

        // The tables' text is never drawn flipped: no setting of these tables holds a flip, and
        // nothing sets these flags (FTComponent.12.cs reads them).
        public partial class _c16b_ { [XmlIgnore] public bool _FlipUpDown, _FlipLeftRight; }
        public partial class _c16d_ { [XmlIgnore] public bool _FlipUpDown, _FlipLeftRight; }
        public partial class _c16e_ { [XmlIgnore] public bool _FlipUpDown, _FlipLeftRight; }
        public partial class _c173_ { [XmlIgnore] public bool _FlipUpDown, _FlipLeftRight; }
        public partial class _c174_ { [XmlIgnore] public bool _FlipUpDown, _FlipLeftRight; }
        public partial class _c175_ { [XmlIgnore] public bool _FlipUpDown, _FlipLeftRight; }
    }
}
