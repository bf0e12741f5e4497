using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace GalriVia
{
    // Names under which the readable pieces of FTCircuit call members that stand in other pieces under other names
    // (checked against the twin code and the callers).
    public partial class FTCircuit
    {
        // FTCircuit.SnapLineAndEditing.cs's fit_drawn_extent overloads are the snap calls 004 makes as _f2f9d_ (a drawn segment; a screen
        // point with zoom and owner id); the component-list overload they end in is FTCircuit.SnapComponents.cs's _f2f9d_.
        public bool _f2f9d_(LineD line, ref double offset_x, ref double offset_y, out LineD[] guides_1, out LineD[] guides_2, double grid_step, double snap_range, out bool on_good_point, GuidesMode snap_mode)
        {
            return fit_drawn_extent(line, ref offset_x, ref offset_y, out guides_1, out guides_2, grid_step, snap_range, out on_good_point, snap_mode);
        }

        public bool _f2f9d_(double x, double y, double zoom, ref double offset_x, ref double offset_y, out LineD[] guides_1, out LineD[] guides_2, double grid_step, double snap_range, out bool on_good_point, GuidesMode snap_mode, long owner_id, List<PointD> path_points = null)
        {
            return fit_drawn_extent(x, y, zoom, ref offset_x, ref offset_y, out guides_1, out guides_2, grid_step, snap_range, out on_good_point, snap_mode, owner_id, path_points);
        }

        public bool fit_drawn_extent(List<FTComponent> moving_components, ref double offset_x, ref double offset_y, out LineD[] guides_1, out LineD[] guides_2, double grid_step, double snap_range, out bool on_good_point, GuidesMode snap_mode, long owner_id, List<PointD> path_points = null)
        {
            return _f2f9d_(moving_components, ref offset_x, ref offset_y, out guides_1, out guides_2, grid_step, snap_range, out on_good_point, snap_mode, owner_id, path_points);
        }

        // 004's drawing window: all selected lines (GetSelectedLines(-1)), an undo step that marks the page modified, and the IDs of
        // all objects of the page (CollectIds, which the project's GetAllObjectIds gathers page by page).
        public List<FTLine> GetSelectedLines() { return GetSelectedLines(-1); }
        public int _f3009_(string operation) { return _f3009_(operation, true); }
        public HashSet<long> GetAllObjectIds() { return CollectIds(); }

        /// <summary>The terminal of the knowledge base that connector n of a new part of the given domain is bound to
        /// (FTCircuit.SnapLineAndEditing.cs convert_line_to_end; FTCircuit.AttributesAndGrafcet.cs binds tri connectors the same way through _f2f25_).</summary>
        public string FindConnectorIndex(FTObject.SymbolType domain, int n) { return _f2f25_(domain, n); }

        // FTCircuits.cs (UpdateTextLinks, written against another version) calls its steps under other names. Each is
        // joined to the member of this model that takes the same arguments and does that step:
        // the cable, terminal and switching-table collectors of FTCircuit.TerminalsAndCables.cs ...
        private static void CollectCables(FTComponent[] cables, FTComponent[] bundles, Hashtable object_table, Hashtable cableref, DesignationFormat format, string separator, string prefix, string suffix, BackgroundWorker worker)
        {
            AssignCablesToHarnesses(cables, bundles, object_table, cableref, format, separator, prefix, suffix, worker);
        }

        private static void CollectTerminals(FTComponent[] terminals, FTComponent[] strips, Hashtable object_table, Dictionary<long, Dictionary<long, FTComponent>> terminalref, DesignationFormat format, string separator, string prefix, string suffix, BackgroundWorker worker)
        {
            AssignTerminalsToStrips(terminals, strips, object_table, terminalref, format, separator, prefix, suffix, worker);
        }

        private static void UpdateSwitchLinks(FTProject prj, FTCircuit ref_circ, ComponentList<FTComponent> comps, Dictionary<FTComponent, FTCircuit> switch_comps, Dictionary<long, FTCircuit> component_circs, ref bool changed, BackgroundWorker worker)
        {
            UpdateSwitchingTables(prj, ref_circ, comps, switch_comps, component_circs, ref changed, worker);
        }

        // ... and the uncalled steps of this model's own update (FTCircuit.PartsList.cs, FTCircuit.ConnectorAnalysis.cs, FTCircuit.TerminalReflection.cs, FTCircuit.CrossPageReferences.cs, FTCircuit.PageSettings.cs):
        // terminal positions in their strips, terminal connections (cross references of terminals), the parent and the
        // object references of detailed designations, the resolution of linked texts, the connection test, the
        // translation of linked texts and the removal of the separators.
        private static void UpdateTerminalPotentials(FTComponent[] terminals, FTCircuit circ, FTProject prj, BackgroundWorker worker) { UpdateTerminalStripPositions(terminals, circ, prj, worker); }

        private static void UpdateTerminalConnections(ComponentList<FTComponent> comps, FTCircuit circ, FTProject prj, Hashtable object_table, FTObject.ReferenceDictionary references, PageDivisionData divider, FTComponent[] pot_tri_cons, ref bool changed, BackgroundWorker worker)
        {
            _f30db_(comps, circ, prj, object_table, references, divider, pot_tri_cons, ref changed, worker);
        }

        private static void UpdateParentObjectReferences(ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj, Hashtable object_table, FTObject.ReferenceDictionary references, ref bool changed, BackgroundWorker worker)
        {
            _f30de_(comps, ref_circ, prj, object_table, references, ref changed, worker);
        }

        private static void UpdateObjectReferences(ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj, Hashtable object_table, FTObject.ReferenceDictionary references, ref bool changed, BackgroundWorker worker)
        {
            _f30df_(comps, ref_circ, prj, object_table, references, ref changed, worker);
        }

        private static string[] FormatContents(string prefix, string alternative_prefix, FTObject.ReferenceDictionary references, FTComponent comp, string[] labels, string[] values, DesignationFormat format, string format_arg1, string format_arg2, string format_arg3, string circuit_prefix, FTProject prj, long preferred_id, FTCircuit circ, char separator, ref long[] ref_ids, ref long[][] ref_id_parts)
        {
            return _f3014_(prefix, alternative_prefix, references, comp, labels, values, format, format_arg1, format_arg2, format_arg3, circuit_prefix, prj, preferred_id, circ, separator, ref ref_ids, ref ref_id_parts);
        }

        private static bool CanConnect(FTConnector con1, FTConnector con2) { return _f3231_(con1, con2); }

        private static string ApplyPLCDesignation(SharedResources.LanguageTable translations, string text, char separator) { return _f2f0f_(translations, text, separator); }

        // A value holding several lines becomes the text box's lines (FTCircuit.Graph.cs's split_if_multi_lines, otherwise uncalled).
        private static bool SetMultiContents(FTComponent comp, ref string[] contents, string value) { return split_if_multi_lines(comp, ref contents, value); }

        private static string RemoveSeparators(string text, char separator) { return _f2f13_(text, separator); }

        private static string GetRelativeDesignation(FTCircuit ref_circ, FTProject prj, FTComponent comp, FTCircuit comp_circ, string designation) { return _f3260_(ref_circ, prj, comp, comp_circ, designation); }

        // The designation of a component as its reference text shows it from ref_circ (FTCircuit.ReferenceText.cs), and the same text
        // built from its parts (format, page suppression, id, page description, page, column, row and the two terminal texts).
        private static string FormatDesignation(FTProject prj, FTCircuit display_circ, FTComponent comp, bool check_page_suppression, Dictionary<long, FTCircuit> component_circs)
        {
            return FormatReferenceText(prj, display_circ, comp, check_page_suppression, component_circs);
        }

        public static string FormatDesignation(string format, bool suppress_page_info, string id, string page_description, string page, string column, string row, string text_1, string text_2)
        {
            return FormatReferenceText(format, suppress_page_info, id, page_description, page, column, row, text_1, text_2);
        }

        // The page values UpdateTextLinks formats with: the three designation parts this model passes wherever a
        // detailed designation is formatted (FTCircuit.TerminalReflection.cs: _f2eff_, _f2f00_, _f2f01_, then the page source _f2e30_),
        // the reference text format and its page suppression (FTCircuit.ReferenceText.cs), the separator of linked texts, and the
        // page division data.
        public string GetReferencePrefix(FTProject prj) { return _f2eff_(prj); }
        public string GetPagePrefix(FTProject prj) { return _f2f00_(prj); }
        public string GetPageSuffix(FTProject prj) { return _f2f01_(prj); }
        public string page { get { return _f2e30_; } }
        public string GetVariantSuffix(FTProject prj) { return GetDrawingLayerName(prj); }
        public bool IsVariantModified(FTProject prj) { return GetPartNumbersVisible(prj); }
        public char GetFileSeparator(FTProject prj) { return _f2f0d_(prj); }
        public PageDivisionData root_node { get { return _f2edb_; } }

        /// <summary>A page that shows the inner circuit of one component; this model has no such pages.</summary>
        public bool is_component_circuit;

        public partial class ComponentList<T>
        {
            /// <summary>The value a new list of the same kind is made with (its scale).</summary>
            public double comparer { get { return Scale; } }
        }

        public partial class TableLinkInfo
        {
            /// <summary>Set while renamed links are still to be applied to the table's own links (UpdateTextLinks).</summary>
            [System.Xml.Serialization.XmlIgnore]
            public bool links_changed;
        }
    }
}
