using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

namespace GalriVia
{
    // The names under which callers use the members of FTCircuit's list and label settings
    // (FTCircuit.ComponentList.cs, FTCircuit.ListSettingsAndComparers.cs); each property forwards to the member declared there at
    // the same place, and the fields hold what callers keep that no piece declared.
    public partial class FTCircuit
    {
        public partial class ListScope
        {
            public _f2e6b_ _f2e6c_ { get { return type; } set { type = value; } }
            public List<long> _f2e6d_ { get { return circuitIDs; } set { circuitIDs = value; } }
            public List<string> _f2e6e_ { get { return designations; } set { designations = value; } }
            public void _f2e6f_() { Clear(); }
            public int _f2e70_() { return DesignationCount(); }
            public bool _f2e71_(FTCircuit circ, FTProject prj) { return ContainsCircuit(circ, prj); }
        }

        public partial class TableLinkInfo
        {
            /// <summary>Rows the table has after the last update (runtime).</summary>
            [XmlIgnore]
            public int _f2e63_;

            public int _f1227_ { get { return rows; } set { rows = value; } }
            /// <summary>Text anchored right (_f245_) and at the bottom (_f246_), as for the other tables.</summary>
            public bool _f245_;
            public bool _f246_;
        }

        public partial class FlexListSettings
        {

            public ValdeVan.FluidTools.FlexList.Base.FlexListResult _f2e66_(FTCircuit ref_circ, FTProject prj, Dictionary<string, List<XMLInOut.DkiDbStruct>> dkiDb, GalriVia.ListAndTables.IFlexListAdapterFactory flexListAdapterFactory)
            {
                return Evaluate(ref_circ, prj, dkiDb, flexListAdapterFactory);
            }
            public ValdeVan.FluidTools.FlexList.Base.FlexListEvaluationParams _f2e67_(FTCircuit ref_circ, FTProject prj, Dictionary<string, List<XMLInOut.DkiDbStruct>> dkiDb, GalriVia.ListAndTables.IFlexListAdapterFactory flexListAdapterFactory)
            {
                return CreateEvaluationParams(ref_circ, prj, dkiDb, flexListAdapterFactory);
            }
        }

        public partial class TerminalDiagramSettings
        {
            /// <summary>Rows the list has after the last update (runtime).</summary>
            [XmlIgnore]
            public int _f2e63_;
            /// <summary>Text anchored right (_f245_) and at the bottom (_f246_).</summary>
            public bool _f245_;
            public bool _f246_;
            public double _f2638_;
            public double _f2639_;

            public double _f241_ { get { return font_size; } set { font_size = value; } }
            public FontStyle _f242_ { get { return font_style; } set { font_style = value; } }
            public Color _f243_ { get { return font_color; } set { font_color = value; } }
            public Color _f263a_ { get { return header_font_color; } set { header_font_color = value; } }
            public bool _f263c_ { get { return show_header; } set { show_header = value; } }
            public int _f1227_ { get { return rows; } set { rows = value; } }
        }

        public partial class CableMapSettings
        {
            [XmlIgnore]
            public int _f2e63_;
            public bool _f245_;
            public bool _f246_;
            public double _f2638_;
            public double _f2639_;

            public double _f241_ { get { return font_size; } set { font_size = value; } }
            public FontStyle _f242_ { get { return font_style; } set { font_style = value; } }
            public Color _f243_ { get { return font_color; } set { font_color = value; } }
            public Color _f263a_ { get { return header_font_color; } set { header_font_color = value; } }
            public bool _f263c_ { get { return show_header; } set { show_header = value; } }
            public int _f1227_ { get { return rows; } set { rows = value; } }
        }

        public partial class CableListSettings
        {
            [XmlIgnore]
            public int _f2e63_;
            public bool _f245_;
            public bool _f246_;
            public double _f2638_;
            public double _f2639_;

            public double _f241_ { get { return font_size; } set { font_size = value; } }
            public FontStyle _f242_ { get { return font_style; } set { font_style = value; } }
            public Color _f243_ { get { return font_color; } set { font_color = value; } }
            public Color _f263a_ { get { return header_font_color; } set { header_font_color = value; } }
            public bool _f263c_ { get { return show_header; } set { show_header = value; } }
            public int _f1227_ { get { return rows; } set { rows = value; } }
        }

        public partial class ConnectionListSettings
        {
            [XmlIgnore]
            public int _f2e63_;
            public bool _f245_;
            public bool _f246_;
            public double _f2638_;
            public double _f2639_;

            public double _f241_ { get { return font_size; } set { font_size = value; } }
            public FontStyle _f242_ { get { return font_style; } set { font_style = value; } }
            public Color _f243_ { get { return font_color; } set { font_color = value; } }
            public Color _f263a_ { get { return header_font_color; } set { header_font_color = value; } }
            public bool _f263c_ { get { return show_header; } set { show_header = value; } }
            public int _f1227_ { get { return rows; } set { rows = value; } }
        }

        public partial class SwitchingTableSettings
        {
            public bool _f245_;
            public bool _f246_;

            public double _f241_ { get { return font_size; } set { font_size = value; } }
            public FontStyle _f242_ { get { return font_style; } set { font_style = value; } }
            public Color _f243_ { get { return font_color; } set { font_color = value; } }
            public Color _f244_ { get { return border_color; } set { border_color = value; } }
        }

        public partial class PartsListConfiguration
        {
            /// <summary>Rows of the parts list after the last update (runtime).</summary>
            public int _f2e63_;
            public bool _f245_;
            public bool _f246_;
            public double _f2639_;
            /// <summary>Horizontal lines drawn between the rows.</summary>
            public bool _f2eab_;
            /// <summary>Rows per page; 0 or less: one page.</summary>
            public int _f1227_;
            public bool group_components;
            public bool visible = true;
            public bool descending;
            public double alignment;
            public double galignment;
            public string[] title_lines;

            public _f2e6b_ _f2e6c_ { get { return object_order; } set { object_order = value; } }
            public List<long> _f2e6d_ { get { return symbol_profile_id_list; } set { symbol_profile_id_list = value; } }
            public List<string> _f2e6e_ { get { return symbol_list; } set { symbol_list = value; } }
            public int _f2e70_() { return SymbolCount(); }
            public bool _f2e71_(FTCircuit circ, FTProject prj) { return IsSymbolProfileSelected(circ, prj); }
            public double _f241_ { get { return font_size; } set { font_size = value; } }
            public FontStyle _f242_ { get { return font_style; } set { font_style = value; } }
            public Color _f243_ { get { return font_color; } set { font_color = value; } }
            public Color _f263a_ { get { return line_color; } set { line_color = value; } }
            public bool _f263c_ { get { return show_header; } set { show_header = value; } }
            public double _f2638_ { get { return row_height; } set { row_height = value; } }
            public string[] _f263d_ { get { return title_lines; } set { title_lines = value; } }
            public bool header { get { return show_header; } set { show_header = value; } }
            public Color text_color { get { return font_color; } set { font_color = value; } }
            public bool numeric_sort { get { return natural_sort; } set { natural_sort = value; } }
            public List<string> partslist_columns { get { return attrib_list; } set { attrib_list = value; } }

            public List<string> _f2eb4_(FTCircuit ref_circ, FTProject project, string lang, out List<FTCircuit> circs)
            {
                return GetHeaders(ref_circ, project, lang, out circs);
            }

            public List<string> GetHeader(FTCircuit ref_circ, FTProject project, string lang, out List<FTCircuit> circs)
            {
                return GetHeaders(ref_circ, project, lang, out circs);
            }

            /// <summary>Number of drawings the list is limited to (0 when it lists the current or all).</summary>
            public int GetObjectCount()
            {
                return symbol_profile_id_list != null ? symbol_profile_id_list.Count : 0;
            }
        }
    }
}

namespace GalriVia
{
    public partial class FTCircuit
    {
        public partial class AutoAttributeDisplay
        {
            public string _f2e_ { get { return AttributeName; } set { AttributeName = value; } }
            public FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle _f2dd3_ { get { return FrameStyle; } set { FrameStyle = value; } }
            public static List<AutoAttributeDisplay> _f2dd5_() { return CreateDefaultList(); }
            public bool _f2dd6_(AutoAttributeDisplay obj) { return EqualsSettings(obj); }
        }

        public partial class DrawingLayer
        {
            public LineStyle _f986_ { get { return lineStyle; } set { lineStyle = value; } }
        }

        public partial class DrawingLayerSet
        {
            public bool _f2e4b_ { get { return showLayers; } set { showLayers = value; } }
        }

        public partial class PageViewInfo
        {
        }

        private partial class PendingUndoData
        {
            public double basic_unit { get { return scale; } set { scale = value; } }
            public string _f2ee8_ { get { return position_no; } set { position_no = value; } }
            public bool _f2f18_ { get { return sw; } set { sw = value; } }
            public bool _f2e4b_ { get { return preserve_layer; } set { preserve_layer = value; } }
        }

        public partial class _c17d_
        {
        }

        public partial class DesignCheck
        {
        }

        public partial class DesignCheckSettings
        {
            public List<DesignCheck> _f3289_ { get { return all; } }
        }

        public partial struct ObjectRow
        {
        }

        public partial struct ExportCell
        {
            public string _f2d_ { get { return displayText; } set { displayText = value; } }
        }

        public partial struct ExportTableData
        {
            public bool _f2e54_ { get { return isVisible; } set { isVisible = value; } }
            public static bool _f2e56_(Dictionary<string, bool> added_headers, string text) { return IsHeaderAdded(added_headers, text); }
        }

        public partial struct LineIndex
        {
            public int _fe11_ { get { return index; } set { index = value; } }
        }

        private partial struct CircuitSnapshot
        {
            public string _f2ee8_;
            public bool _f2f18_;
            public bool _f2e4b_;
            public string _f2f15_;
            public bool _f2f16_;
            public bool _f20d4_;
            public bool _f1cf1_;
            public bool _f1cf2_;
            public string circuit_temp_file;
            public string project_temp_file;

            public double basic_unit { get { return scale; } set { scale = value; } }
        }
    }
}
