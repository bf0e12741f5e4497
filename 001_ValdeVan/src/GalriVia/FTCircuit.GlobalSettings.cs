namespace GalriVia
{
    // Nested types of FTCircuit that its callers name and no other piece declares.
    public partial class FTCircuit
    {
        /// <summary>
        /// Run mode of a page (_f2dcc_): Off outside a simulation, the page being edited (0, what nothing changes), which
        /// the pieces also call Normal (hover and status bar) and File (the undo history records only then), and None as
        /// a project's mode (MainFrame.FindWindows.cs), which Save all compares with Normal.
        /// </summary>
        public enum _f2dcb_ { Off, Start, _ec6_, None = Off, Normal = Off, File = Off }

        /// <summary>Horizontal extent of an object, as ExtentCenterComparer orders them by their centre.</summary>
        public struct HorizontalExtent
        {
            public int Left;
            public int Right;
        }

        /// <summary>Program-wide drawing settings as FTCompare.GlobalSettingsEqual compares them.</summary>
        public class GlobalSettings
        {
            public System.Drawing.Color default_wire_color;
            public System.Drawing.Color header_bg_color;
            public System.Drawing.Color page_bg_color;
            public double header_data_font_height;
            public double header_title_font_height;
            public bool use_global_wire_thickness;
            public double global_wire_thickness;
            public string file_version;
            public string font_name;
            public int click_delta;
            public bool show_junction_points;
            public string mech_tag_format;
            public string pneum_tag_format;
            public string parts_list_attributes_template;
            public System.Collections.Generic.Dictionary<string, int> parts_list_column_width;
            public bool embed_png_data;
            public bool show_extra_markers;
            public bool show_empty_motherboards;
            public bool show_empty_drawobject_labels;
            public bool auto_create_motherboard;
            public bool show_automation_marker;
            public double grid_size_x;
            public bool auto_rename_on_copy;
            public bool user_attribs_override_catalog_data;
        }
    }
}
