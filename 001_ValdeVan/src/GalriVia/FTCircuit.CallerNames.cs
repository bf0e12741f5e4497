using System.Collections.Generic;

namespace GalriVia
{
    // The names under which callers use members of FTCircuit that its pieces declare under
    // another name (matched by declaration order, signature and use); each forwards to that
    // member. Plus plain data of a page that callers keep and no piece declared.
    public partial class FTCircuit
    {
        public partial class ComponentList<T>
        {
            public double basic_unit { get { return Scale; } set { Scale = value; } }
        }

        /// <summary>The page's name as windows, lists and the project tree show it (DisplayName: page number and description).</summary>
        public string _f2ed1_ { get { return DisplayName; } }

        /// <summary>Block designator of the page, put before designations made on it.</summary>
        public string _f2ed2_;

        /// <summary>Whether page texts and prefixes not set here are taken from the project tree.</summary>
        public bool _f2ee9_ = true;

        /// <summary>Undo level at which the page was last saved (modified when the level differs).</summary>
        public int _f2f1a_;

        /// <summary>Number of undo levels that can be redone up to.</summary>
        public int _f2f1b_;

        /// <summary>Line properties copied by the format brush (SetLineTemplate) for the next lines.</summary>
        public static FTLine TemplateLine;
        public static FTObject.SymbolType TemplateLineDomain;
        public static bool HasTemplateLine;
        public static FTCircuit._f2ff1_ _f88a_;

        /// <summary>When set, parts-list rows also rewrite the first column with a matching id by a linear scan.</summary>
        public static bool _f2da7_;

        /// <summary>Closure parts (blind plug, coupling, silencer, ...) built once by MarkPortClosures to recognise port closures.</summary>
        private static FTComponent _f32cb_, _f32cc_, _f32cd_, _f32ce_, _f32cf_, _f32d0_, _f32d1_;

        // FTCircuit.SnapLineAndEditing.cs declares these in this order: PushUndo, DeselectComps, ResetAllCompPositions,
        // AlignAllCompsToGrid, convert_line_to_end, duplicate_selection (checked against the callers:
        // _f2fb3_(comps, true) is static, convert_line_to_end(line, con, syncid) returns the new end component,
        // _f2fb7_ may return null (nothing selected), _f2fbd_(true, true) returns the cut components).
        public void _f2fb2_(bool deep_copy = false) { PushUndo(deep_copy); }
        public static void _f2fb3_(ComponentList<FTComponent> comps, bool keep_animated = true) { DeselectComps(comps, keep_animated); }
        public void _f2fb3_(bool keep_animated = true) { DeselectComps(keep_animated); }
        public ComponentList<FTComponent> _f2fb7_(bool combine_tri_lines, bool keep_lines, bool include_logo_box_comps) { return duplicate_selection(combine_tri_lines, keep_lines, include_logo_box_comps); }
        public ComponentList<FTComponent> _f2fbd_(bool include_logo_box_comps, bool keep_lines) { return duplicate_selection(include_logo_box_comps, keep_lines); }
        private FTCircuit.ComponentList<FTComponent> Components_GetSelected() { return GetSelectedComponents(); }

        public static void _f2ef2_(FTCircuit.ComponentList<FTComponent> comps, ref Dictionary<int, List<FTConnector>> con_cols, ref Dictionary<FTConnector, PointD> con_origins)
        {
            CollectConnectorColumns(comps, ref con_cols, ref con_origins);
        }

        public FTComponent[] _f19c6_(FTObject.SymbolType type, bool only_free, long exclude_id, FTProject prj) { return GetPotentialTriConnectors(type, only_free, exclude_id, prj); }
        // As FTTreeNode's getters of the same names: _f30a5_ the terminal strips, _f30a7_ the cable bundles (_e16b_).
        public FTComponent[] _f30a5_() { return GetTerminalStrips(); }
        public FTComponent[] _f30a7_() { return GetHarnesses(); }
        public FTComponent[] _f30a8_() { return GetCables(); }
        public static FTConnector[] _f2e1b_(FTComponent[] comps, long connector_id, TelriBex.ConnectionRules kb) { return FindConnectedConnectors(comps, connector_id, kb); }

        private static void _f32c6_(FTCircuit.ExportCell id_header_entry, List<FTCircuit.ExportCell> header_entries, Dictionary<string, bool> added_header_strings)
        {
            AddHeaderEntry(id_header_entry, header_entries, added_header_strings);
        }
    }
}
