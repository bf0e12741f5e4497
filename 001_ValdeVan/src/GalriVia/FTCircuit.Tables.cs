/*
 * Turns table-like text boxes on a circuit page into drawn components. _f3046_ builds
 * tab-separated rows for terminal assignment diagrams from a linked component's terminal strip,
 * fills an XML template with them, renders it through FTTable.TableRenderer and reads the result
 * back as a circuit. RenderTableRows does the same for Table2D tables through ToCirc, and
 * ApplyTables decides which of those tables need it. RenderFlexLists first brings a flex list's
 * scope IDs and scope strings into agreement and then calls EvaluateFlexList. Each of the three
 * list-walking methods collects new components in a separate list, appends it to comps only after
 * its loop, swallows exceptions per component and returns null once the worker asks for
 * cancellation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.Table.Base;
using GalriVia.ListAndTables;

namespace GalriVia	{
    public partial class FTCircuit	{
        /// <summary>
        /// For each component whose text box is a terminal assignment diagram, builds one row per
        /// terminal of the component named by the diagram's componentID, fills the diagram's XML
        /// template with those rows, renders it and passes the resulting circuit to _f3054_ with
        /// false as the last argument. Returns comps with the new components appended, comps
        /// without them after an outer failure, or null on cancellation.
        /// </summary>
        private static FTCircuit.ComponentList<FTComponent> _f3046_(FTCircuit.ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj, System.Collections.Hashtable id_refs, SharedResources.LanguageTable translations, System.ComponentModel.BackgroundWorker worker)	{
            // New components go here rather than into comps, because comps is being enumerated by
            // the foreach below and adding to it inside the loop would break the enumerator; they
            // are appended after the loop.
            FTCircuit.ComponentList<FTComponent> circ_comps = new FTCircuit.ComponentList<FTComponent>();
            try	{
                foreach(FTComponent comp in comps)	{
                    // A failure anywhere in one diagram, including a parse error in the links
                    // block, skips only that diagram, and the next component is still processed.
                    try	{
                        if (comp.GraphProps.text_box != null && comp.GraphProps.text_box.IsTerminalAssignmentDiagram && comp.GraphProps.text_box.TerminalAssignmentDiagram != null) {
                            // Checked only for diagram components, so a list with none never
                            // returns null here. Callers must read null as cancelled rather than
                            // as an empty result.
                            if (worker != null && worker.CancellationPending) {
                                return null;
                            }
                            // def supplies the font, colours, cell size, spacing and strip text
                            // used when the template is filled further down.
                            FTCircuit.TerminalDiagramSettings def = comp.GraphProps.text_box.TerminalAssignmentDiagram;
                            List<String> rows = new List<String>();
                            // If componentID is not in id_refs, or maps to something other than an
                            // FTComponent, rows stays empty; the template is still rendered, just
                            // without a row block or links.
                            if (id_refs.ContainsKey(comp.GraphProps.text_box.TerminalAssignmentDiagram.componentID)) {
                                object obj = id_refs[comp.GraphProps.text_box.TerminalAssignmentDiagram.componentID];
                                if (obj is FTComponent) {
                                    FTComponent comp_link = (FTComponent)obj;
                                    // Becomes column 0 of each row, written as eight digits: 1
                                    // gives "00000001", 42 gives "00000042". It only advances when
                                    // a row is actually added.
                                    int row_counter = 1;
                                    foreach (FTComponent.TerminalStripInfo.TerminalEntry terminal in comp_link.TerminalStrip.terminals) {
                                        FTCircuit ext_circ = ref_circ;
                                        // The target is searched in ref_circ first and only then
                                        // in the whole project, and not at all without a project.
                                        // ext_circ stays ref_circ unless the project search
                                        // reports another circuit through its out parameter; the
                                        // connector lookups below use ext_circ.
                                        FTComponent target_comp = ref_circ.FindComponent(terminal._fd4a_);
                                        if (target_comp == null && prj != null) {
                                            target_comp = prj.FindComponent(terminal._fd4a_, out ext_circ);
                                        }
                                        // Targets of type _e165_ give a full twelve-column row;
                                        // unresolved targets and targets of any other type fall to
                                        // the else branch and give a two-column row holding only
                                        // the terminal label.
                                        if (target_comp != null && target_comp.ClassType == FTObject.ObjectType._e165_) {
                                            String page_name = ext_circ._f2e30_;
                                            if (string.IsNullOrEmpty(page_name)) {
                                                page_name = ext_circ.description;
                                            }
                                            if (string.IsNullOrEmpty(page_name)) {
                                                page_name = "";
                                            }
                                            // The int_ values describe the _f34fe_ side of the
                                            // terminal and the ext_ values further down the
                                            // _f34ff_ side. Both start empty, so an unlinked side
                                            // still yields blank columns and the column positions
                                            // stay fixed.
                                            String int_comp_ident = "";
                                            String int_comp_descr = "";
                                            String int_con_ident = "";
                                            String int_page = "";
                                            String int_path_prefix = "";
                                            bool int_linked = false;
                                            // A side counts as linked only when its _f110e_
                                            // appears in its own _f34fb_ list; a null list means
                                            // unlinked.
                                            if (target_comp._e165_._f34fe_._f34fb_ != null) {
                                                foreach(Int64 id in target_comp._e165_._f34fe_._f34fb_) {
                                                    if (target_comp._e165_._f34fe_._f110e_ == id) {
                                                        int_linked = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            if (int_linked) {
                                                // The side's target string is the fallback connector
                                                // identifier; it is replaced by the linked
                                                // component's designation when that component is of
                                                // type _e165_.
                                                int_con_ident = target_comp._e165_._f34fe_.target;
                                                // The connector is looked up first in the circuit
                                                // that holds the terminal; id_refs is consulted only
                                                // when that fails, and only an FTConnector entry
                                                // there is accepted.
                                                FTConnector conn = ext_circ._ff5e_(target_comp._e165_._f34fe_._f110e_);
                                                if (conn == null && id_refs.ContainsKey(target_comp._e165_._f34fe_._f110e_) && id_refs[target_comp._e165_._f34fe_._f110e_] is FTConnector) {
                                                    conn = (FTConnector)id_refs[target_comp._e165_._f34fe_._f110e_];
                                                }
                                                if (conn != null) {
                                                    FTComponent linked_comp = conn.component;
                                                    if (linked_comp != null) {
                                                        // When is_move_packed is set, the values come from the
                                                        // component returned by _f399d_ and not from the
                                                        // connector's own component.
                                                        if (linked_comp.is_move_packed) {
                                                            linked_comp = linked_comp._f399d_();
                                                        }
                                                        // The page and its prefix end up joined in one
                                                        // column. With _f34f9_ "A" and _f34f8_ "3" the
                                                        // column reads "A.3"; with an empty _f34f9_ the dot
                                                        // is dropped and it reads "3".
                                                        int_page = target_comp._e165_._f34fe_._f34f8_;
                                                        int_path_prefix = target_comp._e165_._f34fe_._f34f9_ + ".";
                                                        if (string.IsNullOrEmpty(target_comp._e165_._f34fe_._f34f9_)) {
                                                            int_path_prefix = "";
                                                        }
                                                        // A linked component of type _e165_ supplies its
                                                        // designation, _f39ea_ and, if non-empty, _f39eb_.
                                                        // Any other component supplies its own designation
                                                        // and a description from GetComponentDescription
                                                        // using id_refs and translations.
                                                        if (linked_comp.ClassType == FTObject.ObjectType._e165_ && linked_comp._e165_ != null) {
                                                            int_con_ident = linked_comp._e165_.designation;
                                                            int_comp_ident = linked_comp._e165_._f39ea_;
                                                            if (!string.IsNullOrEmpty(linked_comp._e165_._f39eb_)) {
                                                                int_comp_descr = linked_comp._e165_._f39eb_;
                                                            }
                                                        }
                                                        else {
                                                            int_comp_ident = linked_comp.designation;
                                                            if (linked_comp._f35c2_) {
                                                                // When _f35c2_ is set, the identifier comes from the
                                                                // PotentialDesignation attribute. A missing attribute value is
                                                                // turned into an empty string just below.
                                                                int_comp_ident = linked_comp.GetAttributeValue(FTConst.PotentialDesignation);
                                                            }
                                                            if (int_comp_ident == null) {
                                                                int_comp_ident = "";
                                                            }
                                                            int_comp_descr = GetComponentDescription(linked_comp, id_refs, translations);
                                                        }
                                                    }
                                                }
                                            }
                                            // Same lookup as the int_ side above, reading _f34ff_
                                            // instead of _f34fe_; the two blocks have to be kept
                                            // in step when either one changes.
                                            String ext_comp_ident = "";
                                            String ext_comp_descr = "";
                                            String ext_con_ident = "";
                                            String ext_page = "";
                                            String ext_path_prefix = "";
                                            bool ext_linked = false;
                                            if (target_comp._e165_._f34ff_._f34fb_ != null) {
                                                foreach(Int64 id in target_comp._e165_._f34ff_._f34fb_) {
                                                    if (target_comp._e165_._f34ff_._f110e_ == id) {
                                                        ext_linked = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            if (ext_linked) {
                                                ext_con_ident = target_comp._e165_._f34ff_.target;
                                                FTConnector conn = ext_circ._ff5e_(target_comp._e165_._f34ff_._f110e_);
                                                if (conn == null && id_refs.ContainsKey(target_comp._e165_._f34ff_._f110e_) && id_refs[target_comp._e165_._f34ff_._f110e_] is FTConnector) {
                                                    conn = (FTConnector)id_refs[target_comp._e165_._f34ff_._f110e_];
                                                }
                                                if (conn != null) {
                                                    FTComponent linked_comp = conn.component;
                                                    if (linked_comp != null) {
                                                        if (linked_comp.is_move_packed) {
                                                            linked_comp = linked_comp._f399d_();
                                                        }
                                                        ext_page = target_comp._e165_._f34ff_._f34f8_;
                                                        ext_path_prefix = target_comp._e165_._f34ff_._f34f9_ + ".";
                                                        if (string.IsNullOrEmpty(target_comp._e165_._f34ff_._f34f9_)) {
                                                            ext_path_prefix = "";
                                                        }
                                                        if (linked_comp.ClassType == FTObject.ObjectType._e165_ && linked_comp._e165_ != null) {
                                                            ext_con_ident = linked_comp._e165_.designation;
                                                            ext_comp_ident = linked_comp._e165_._f39ea_;
                                                            if (!string.IsNullOrEmpty(linked_comp._e165_._f39eb_)) {
                                                                ext_comp_descr = linked_comp._e165_._f39eb_;
                                                            }
                                                        }
                                                        else {
                                                            ext_comp_ident = linked_comp.designation;
                                                            if (linked_comp._f35c2_) {
                                                                ext_comp_ident = linked_comp.GetAttributeValue(FTConst.PotentialDesignation);
                                                            }
                                                            if (ext_comp_ident == null) {
                                                                ext_comp_ident = "";
                                                            }
                                                            ext_comp_descr = GetComponentDescription(linked_comp, id_refs, translations);
                                                        }
                                                    }
                                                }
                                            }
                                            // A terminal whose target has a null designation
                                            // produces no row at all, and row_counter is not
                                            // advanced for it.
                                            if (target_comp._e165_.designation != null) {
                                                // Column layout that the parsing below relies on: 0
                                                // counter, 1 designation, 2 level, 3 to 5 int
                                                // connector, component and description, 6 int prefix
                                                // plus page, 7 to 9 the same for ext, 10 ext prefix
                                                // plus page, 11 _f39ed_. Only the last one is not
                                                // passed through TrimTabs.
                                                rows.Add(string.Format("{0:D8}", row_counter++) + "\t" + TrimTabs(target_comp._e165_.designation) + "\t" + TrimTabs(target_comp._e165_.level.ToString()) + "\t" + TrimTabs(int_con_ident) + "\t" + TrimTabs(int_comp_ident) + "\t" + TrimTabs(int_comp_descr) + "\t" + TrimTabs(int_path_prefix) + TrimTabs(int_page) + "\t" + TrimTabs(ext_con_ident) + "\t" + TrimTabs(ext_comp_ident) + "\t" + TrimTabs(ext_comp_descr) + "\t" + TrimTabs(ext_path_prefix) + TrimTabs(ext_page) + "\t" + target_comp._e165_._f39ed_);
                                            }
                                        }
                                        else {
                                            // Rows from this branch split into just two columns,
                                            // so in the row block only term-ident and
                                            // term-ident-and-level get a value and the other
                                            // content cells have their placeholder blanked.
                                            String terminal_ident = terminal.Label;
                                            if (string.IsNullOrEmpty(terminal_ident)) {
                                                terminal_ident = "?";
                                            }
                                            rows.Add(string.Format("{0:D8}\t", row_counter++) + terminal_ident);
                                        }
                                    }
                                }
                            }
                            {
                                // start_row and end_row are the inclusive row indices this page
                                // shows, by default all of them. The full row count goes into
                                // _f2e63_ before any cut is applied.
                                int start_row = 0;
                                int end_row = rows.Count - 1;
                                bool is_cut = false;
                                comp.GraphProps.text_box.TerminalAssignmentDiagram._f2e63_ = rows.Count;
                                // With _f1227_ rows per page, page _fc94_ starts at _fc94_ *
                                // _f1227_. Example: _f1227_ = 10 and _fc94_ = 2 give first_row 20;
                                // with 25 rows the page shows rows 20 to 29, of which 20 to 24
                                // exist; with 15 rows the list is cleared and is_cut leads to the
                                // placeholder group further down.
                                if (comp.GraphProps.text_box.TerminalAssignmentDiagram._f1227_ > 0) {
                                    // Page 0 keeps start_row 0 and is not marked as cut.
                                    if (ref_circ._fc94_ > 0) {
                                        int first_row = ref_circ._fc94_ * comp.GraphProps.text_box.TerminalAssignmentDiagram._f1227_;
                                        if (first_row > rows.Count) {
                                            rows.Clear();
                                        }
                                        else {
                                            start_row = first_row;
                                        }
                                        is_cut = true;
                                    }
                                    // end_row is only capped when there are more rows than fit on
                                    // one page; otherwise it stays at the last index.
                                    if (rows.Count > comp.GraphProps.text_box.TerminalAssignmentDiagram._f1227_) {
                                        end_row = start_row + comp.GraphProps.text_box.TerminalAssignmentDiagram._f1227_ - 1;
                                    }
                                }
                                {
                                    // Only the magnitude of the component's scale is used, so a
                                    // negative scale does not carry its sign into the exported
                                    // table scale.
                                    double scale_x = Math.Abs(comp.GraphProps._f247_);
                                    double scale_y = Math.Abs(comp.GraphProps._f248_);
                                    // The default template is used unless the diagram names its
                                    // own; a failure while combining that name with tpl_path is
                                    // ignored and leaves the default in place.
                                    string xml_tpl = System.IO.Path.Combine(SharedResources.tpl_path, "terminal-assignment-diagram.xml");
                                    try {
                                        if (comp.GraphProps.text_box.TerminalAssignmentDiagram.template != null) {
                                            xml_tpl = System.IO.Path.Combine(SharedResources.tpl_path, comp.GraphProps.text_box.TerminalAssignmentDiagram.template);
                                        }
                                    }
                                    catch {
                                    }
                                    // tbl_circ stays null when rendering or reading fails, and
                                    // then nothing is added for this diagram.
                                    FTCircuit tbl_circ = null;
                                    {
                                        // Source for the ~ macros expanded in template lines
                                        // below.
                                        string macro_source = ref_circ._f2efc_(prj);
                                        // row_index is -1 outside the repeated row block and
                                        // otherwise the index into rows being written;
                                        // table_style_index is the line to jump back to for each
                                        // further row and is set only once.
                                        int row_index = -1;
                                        int line_index = 0;
                                        int table_style_index = -1;
                                        {
                                            // The whole template is read into memory and the
                                            // filled version written into tpl_stream, which the
                                            // renderer reads afterwards.
                                            string[] tpl_lines = SharedResources.ReadInstallFileLines(xml_tpl);
                                            using(MemoryStream tpl_stream = new MemoryStream()) {
                                                using (StreamWriter sw = new StreamWriter(tpl_stream)) {
                                                    // The template's own styles section is dropped line
                                                    // by line, including its opening and closing lines;
                                                    // a generated one is written just before the tables
                                                    // section instead.
                                                    bool is_style_section = false;
                                                    // The loop only ends through the end-of-template
                                                    // check in the last branch, after a line has been
                                                    // written.
                                                    while (true) {
                                                        string line = tpl_lines[line_index];
                                                        if (is_style_section && line.Contains("</section>")) {
                                                            is_style_section = false;
                                                            line_index++;
                                                        }
                                                        else if (is_style_section || line.Contains("<section type=\"styles\"")) {
                                                            is_style_section = true;
                                                            line_index++;
                                                        }
                                                        else {
                                                            // Each ~ followed by word characters is replaced
                                                            // with the value SharedResources._f343d_ returns for
                                                            // it and macro_source.
                                                            if (line.Contains("~")) {
                                                                foreach (Match m in Regex.Matches(line, @"(~\w*)")) {
                                                                    if (m.Success && m.Groups.Count > 1) {
                                                                        line = line.Replace(m.Groups[1].ToString(), SharedResources._f343d_(m.Groups[1].ToString(), macro_source, false));
                                                                    }
                                                                }
                                                            }
                                                            // The generated styles section goes right before the
                                                            // tables section line, which is then written
                                                            // unchanged. The head style differs from default
                                                            // only by its fill colour.
                                                            if (line.Contains("<section type=\"tables\"")) {
                                                                sw.WriteLine("<section type=\"styles\">");
                                                                StringBuilder style_attrs = new StringBuilder();
                                                                sw.Write("<style name=\"head\" ");
                                                                style_attrs.Append("font=\"" + def.font_name + "\" ");
                                                                // Text height is fixed at 8; the table's exported
                                                                // scale is later multiplied by _f241_ / 8.
                                                                style_attrs.Append("height=\"8\" ");
                                                                style_attrs.Append("style=\"" + XMLInOut.FontStyleToString(def._f242_) + "\" ");
                                                                // Colours are written as #AARRGGBB from ToArgb:
                                                                // opaque black, whose ToArgb is -16777216, prints as
                                                                // "#FF000000".
                                                                style_attrs.Append("color=\"" + string.Format("#{0:X8}", def._f243_.ToArgb()) + "\" ");
                                                                style_attrs.Append("fill-color=\"" + string.Format("#{0:X8}", def.header_bg_color.ToArgb()) + "\" ");
                                                                style_attrs.Append("grid-color=\"" + string.Format("#{0:X8}", def._f263a_.ToArgb()) + "\" ");
                                                                style_attrs.Append("auto-wrap=\"true\" ");
                                                                sw.Write(style_attrs);
                                                                sw.WriteLine("/>");
                                                                style_attrs = new StringBuilder();
                                                                sw.Write("<style name=\"default\" ");
                                                                style_attrs.Append("font=\"" + def.font_name + "\" ");
                                                                style_attrs.Append("height=\"8\" ");
                                                                style_attrs.Append("style=\"" + XMLInOut.FontStyleToString(def._f242_) + "\" ");
                                                                style_attrs.Append("color=\"" + string.Format("#{0:X8}", def._f243_.ToArgb()) + "\" ");
                                                                style_attrs.Append("grid-color=\"" + string.Format("#{0:X8}", def._f263a_.ToArgb()) + "\" ");
                                                                style_attrs.Append("auto-wrap=\"true\" ");
                                                                sw.Write(style_attrs);
                                                                sw.WriteLine("/>");
                                                                sw.WriteLine("</section>");
                                                                sw.WriteLine(line);
                                                                line_index++;
                                                            }
                                                            else if (line.Contains("<table ")) {
                                                                // Cells are square with side _f241_, and the spacing
                                                                // values are multiples of it. Example: _f241_ = 4,
                                                                // _f2639_ = 0.5, _f2638_ = 1 and scale_x = 2 give
                                                                // cell-space 2, line-space 4 and exp-scale-x 2 * 4 /
                                                                // 8 = 1.
                                                                SizeF cell_size = new SizeF((float)def._f241_, (float)def._f241_);
                                                                double x1 = def._f2639_ * cell_size.Width;
                                                                double y1 = def._f2638_ * cell_size.Height;
                                                                double z1 = def._f241_ / 8.0;
                                                                // The attributes are inserted into the opening table
                                                                // tag, with SharedResources._f138_ as the format
                                                                // provider for the numbers.
                                                                line = line.Replace("<table ", "<table " + string.Format(SharedResources._f138_, "exp-scale-x=\"{0}\" exp-scale-y=\"{1}\" line-space=\"{2}\" cell-space=\"{3}\" ", scale_x * z1, scale_y * z1, y1, x1));
                                                                sw.WriteLine(line);
                                                                // A links block follows the table line only when
                                                                // there are rows; column 11 of each row is parsed
                                                                // into plug and cable links.
                                                                if (rows != null && rows.Count > 0) {
                                                                    sw.WriteLine("<links>");
                                                                    Hashtable written_links = new Hashtable();
                                                                    List<FTCircuit._c17d_> levels = new List<FTCircuit._c17d_>(rows.Count);
                                                                    bool is_overflow = false;
                                                                    for (int i = 0; i < rows.Count; i++) {
                                                                        string[] tabSplit = rows[i].Split('\t');
                                                                        if (tabSplit.Length > 10) {
                                                                            // Splitting on the characters -, >, space, ( and )
                                                                            // leaves alternating levels and position lists.
                                                                            // Example: "1 (3;5;) 0 (7;)" gives "1", "3;5;", "0",
                                                                            // "7;", which become a plug link at level 1 with
                                                                            // positions "3;5" and a cable link with positions
                                                                            // "7".
                                                                            String[] link_parts = tabSplit[11].Split("--> ()".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                                                            if (link_parts.Length > 1) {
                                                                                // Parts are read in pairs; a trailing unpaired part
                                                                                // is ignored.
                                                                                for (int j = 0; j < (link_parts.Length / 2); j++) {
                                                                                    String positions = link_parts[2 * j + 1].TrimEnd(';');
                                                                                    // A level or position that is not an integer throws
                                                                                    // here, which drops the whole diagram through the
                                                                                    // per-component catch.
                                                                                    int int_level = int.Parse(link_parts[2 * j]);
                                                                                    String link = "<link type=\"plug\" level=\"" + link_parts[2 * j] + "\"";
                                                                                    // Level 0 makes a cable link, which carries no level
                                                                                    // and is never added to levels, so it takes no part
                                                                                    // in the overlap check.
                                                                                    if (int_level == 0) {
                                                                                        link = "<link type=\"cable\"";
                                                                                    }
                                                                                    else {
                                                                                        FTCircuit._c17d_ levelDef = new FTCircuit._c17d_();
                                                                                        levelDef.level = int_level;
                                                                                        foreach (String sss in positions.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)) {
                                                                                            int this_pos = int.Parse(sss);
                                                                                            // A position repeated within one link is stored
                                                                                            // once.
                                                                                            if (!levelDef.keys.Contains(this_pos)) {
                                                                                                levelDef.keys.Add(this_pos, true);
                                                                                            }
                                                                                            foreach (FTCircuit._c17d_ d in levels) {
                                                                                                // A plug link overlaps when, at the same level, one
                                                                                                // of its positions lies strictly between an earlier
                                                                                                // link's MinKey and MaxKey and is not itself one
                                                                                                // of that link's positions.
                                                                                                if (int_level == d.level && !d.keys.ContainsKey(this_pos) && this_pos > d.MinKey && this_pos < d.MaxKey) {
                                                                                                    is_overflow = true;
                                                                                                }                                                                                                
                                                                                            }
                                                                                        }
                                                                                        // Added only after its positions were checked, so
                                                                                        // each plug link is compared with earlier links and
                                                                                        // never with itself.
                                                                                        levels.Add(levelDef);
                                                                                    }
                                                                                    link += " positions=\"" + positions + "\"";
                                                                                    // Plug links found overlapping are written with an
                                                                                    // opaque red colour.
                                                                                    if (is_overflow) {
                                                                                        link += " color=\"#FFFF0000\"";
                                                                                    }
                                                                                    link += " />";
                                                                                    // The same link element can come from several rows
                                                                                    // of the strip; written_links keeps each distinct
                                                                                    // element text to one output line.
                                                                                    if (!written_links.ContainsKey(link)) {
                                                                                        sw.WriteLine(link);
                                                                                        written_links.Add(link, true);
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    sw.WriteLine("</links>");
                                                                }
                                                                // The table line was already written above, so this
                                                                // branch advances line_index itself.
                                                                line_index++;
                                                            }
                                                            else {
                                                                // The first line carrying the
                                                                // terminal-assignment-diagram template attribute
                                                                // opens the row block, but only when there are rows.
                                                                // table_style_index is set one line before it
                                                                // because line_index is incremented after each jump
                                                                // back, which lands on this same line again.
                                                                if (table_style_index < 0 && line.Contains("template=\"terminal-assignment-diagram\"") && rows != null && rows.Count > 0) {
                                                                    row_index = 0;
                                                                    table_style_index = line_index - 1;
                                                                }
                                                                // Each closing row tag moves on to the next row.
                                                                // While rows remain, the template is replayed from
                                                                // the marked line; after the last row the block ends
                                                                // and the rest of the template is written once. With
                                                                // three rows the block is written three times.
                                                                if (row_index >= 0 && line.Contains("</row")) {
                                                                    if (++row_index >= rows.Count) {
                                                                        row_index = -1;
                                                                    }
                                                                    else {
                                                                        line_index = table_style_index;
                                                                    }
                                                                }
                                                                if (row_index >= 0) {
                                                                    // Rows outside start_row to end_row are still
                                                                    // written but hidden, so the rendered table keeps
                                                                    // every row while this page shows only its slice.
                                                                    if (line.Contains("<row")) {
                                                                        if (row_index < start_row || row_index > end_row) {
                                                                            line = line.Replace("<row", "<row visible=\"false\"");
                                                                        }
                                                                    }
                                                                    String[] fields = rows[row_index].Split('\t');
                                                                    if (fields.Length > 1) {
                                                                        // The text to replace is "#" unless the line names
                                                                        // another through a var attribute; that attribute is
                                                                        // removed once the content is filled in.
                                                                        String placeholder = "#";
                                                                        if (line.Contains("var=\"")) {
                                                                            Match var_match = Regex.Match(line, "var\\s*=\\s*\"(.*?)\"");
                                                                            if (var_match.Success && var_match.Groups.Count > 1) {
                                                                                placeholder = var_match.Groups[1].ToString();
                                                                            }
                                                                        }
                                                                        if (line.Contains("content=\"")) {
                                                                            if (line.Contains("content=\"term-ident-and-level\"")) {
                                                                                // The level is appended only when it is not "1":
                                                                                // designation "X1" with level "2" gives "X1 / 2",
                                                                                // with level "1" just "X1".
                                                                                if (fields.Length > 2 && fields[2] != "1") {
                                                                                    line = line.Replace(placeholder, fields[1] + " / " + fields[2]);
                                                                                }
                                                                                else {
                                                                                    line = line.Replace(placeholder, fields[1]);
                                                                                }
                                                                            }
                                                                            else if (line.Contains("content=\"term-ident\"")) {
                                                                                line = line.Replace(placeholder, fields[1]);
                                                                            }
                                                                            // Only full twelve-column rows reach the other
                                                                            // content types; short label-only rows take the else
                                                                            // branch, where any remaining placeholder is
                                                                            // removed.
                                                                            if (fields.Length > 10) {
                                                                                if (line.Contains("content=\"term-level\"")) {
                                                                                    line = line.Replace(placeholder, fields[2]);
                                                                                }
                                                                                else if (line.Contains("content=\"int-con-ident\"")) {
                                                                                    line = line.Replace(placeholder, fields[3]);
                                                                                }
                                                                                else if (line.Contains("content=\"int-comp-ident\"")) {
                                                                                    line = line.Replace(placeholder, fields[4]);
                                                                                }
                                                                                else if (line.Contains("content=\"int-comp-descr\"")) {
                                                                                    line = line.Replace(placeholder, fields[5]);
                                                                                }
                                                                                else if (line.Contains("content=\"int-page-path\"")) {
                                                                                    line = line.Replace(placeholder, fields[6]);
                                                                                }
                                                                                else if (line.Contains("content=\"ext-con-ident\"")) {
                                                                                    line = line.Replace(placeholder, fields[7]);
                                                                                }
                                                                                else if (line.Contains("content=\"ext-comp-ident\"")) {
                                                                                    line = line.Replace(placeholder, fields[8]);
                                                                                }
                                                                                else if (line.Contains("content=\"ext-comp-descr\"")) {
                                                                                    line = line.Replace(placeholder, fields[9]);
                                                                                }
                                                                                else if (line.Contains("content=\"ext-page-path\"")) {
                                                                                    line = line.Replace(placeholder, fields[10]);
                                                                                }
                                                                            }
                                                                            else {
                                                                                line = line.Replace(placeholder, "");
                                                                            }
                                                                            line = System.Text.RegularExpressions.Regex.Replace(line, "var\\s*=\\s*\".*?\"", "");
                                                                        }
                                                                    }
                                                                }
                                                                else {
                                                                    // Outside the row block only the term-strip-ident
                                                                    // cell is filled, with def.text, and the var
                                                                    // attribute is still removed from every content
                                                                    // line.
                                                                    String placeholder = "#";
                                                                    if (line.Contains("var=\"")) {
                                                                        Match var_match = Regex.Match(line, "var\\s*=\\s*\"(.*?)\"");
                                                                        if (var_match.Success && var_match.Groups.Count > 1) {
                                                                            placeholder = var_match.Groups[1].ToString();
                                                                        }
                                                                    }
                                                                    if (line.Contains("content=\"")) {
                                                                        if (line.Contains("content=\"term-strip-ident\"")) {
                                                                            line = line.Replace(placeholder, def.text);
                                                                        }
                                                                        line = System.Text.RegularExpressions.Regex.Replace(line, "var\\s*=\\s*\".*?\"", "");
                                                                    }
                                                                }
                                                                sw.WriteLine(line);
                                                                // Ends the loop after the last template line.
                                                                if (++line_index >= tpl_lines.Length) {
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // Flushing before rewinding is needed so that text
                                                    // still buffered in the StreamWriter reaches
                                                    // tpl_stream before the renderer reads it.
                                                    sw.Flush();
                                                    tpl_stream.Position = 0;
                                                    FTTable.TableRenderer renderer = new FTTable.TableRenderer();
                                                    // A null result leaves tbl_circ null, and nothing is
                                                    // added for this diagram.
                                                    MemoryStream rendered = renderer._f6754_(tpl_stream, false);
                                                    if (rendered != null) {
                                                        XMLInOut xml_reader = new XMLInOut(null);
                                                        // Set before OpenInputFromData; RenderTableRows also
                                                        // sets _f4882_, which is not set here.
                                                        xml_reader._f4886_ = true;
                                                        if (xml_reader.OpenInputFromData(rendered)) {
                                                            tbl_circ = (FTCircuit)xml_reader.ReadCircuitFile(null, null);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (tbl_circ != null) {
                                            // A page cut past the end of the strip gets a
                                            // placeholder: a dummy component inside an otherwise
                                            // empty group, built the same way as in CreateTableGroup.
                                            if (is_cut && rows.Count < 1) {
                                                FTComponent group = new FTComponent(FTObject.ObjectType._e166_);
                                                group._f3993_ = true;
                                                FTComponent dummy = new FTComponent(FTObject.ObjectType.Component);
                                                // Capacity and basic_unit come from comps here,
                                                // while CreateTableGroup takes basic_unit from
                                                // ref_circ.
                                                group.group_members = new FTCircuit.ComponentList<FTComponent>(1, comps.basic_unit);
                                                group.group_members.Add(dummy);
                                                dummy.GroupParent = group;
                                                // Whatever components the renderer produced are
                                                // discarded and replaced by the dummy and its group.
                                                tbl_circ.Components = new FTCircuit.ComponentList<FTComponent>(2, comps.basic_unit);
                                                tbl_circ.Components.Add(dummy);
                                                tbl_circ.Components.Add(group);
                                            }
                                            // Passes tbl_circ, comp, the absolute scales and
                                            // circ_comps to _f3054_; RenderTableRows makes the
                                            // same call with true as the last argument.
                                            FTCircuit._f3054_(ref_circ, circ_comps, comp, scale_x, scale_y, tbl_circ, false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch {
                    }
                }
                // Appended only now, after the enumeration of comps has finished.
                if (circ_comps.Count > 0) {
                    comps.AddRange(circ_comps);
                }
            }
            catch {
            }            
            // After an outer exception comps comes back without the components collected in
            // circ_comps.
            return comps;
        }

        /// <summary>
        /// Applies table data to the circuit.
        /// </summary>
        /// <param name="comps">The list of circuit's components.</param>
        /// <param name="ref_circ">The circuit.</param>
        /// <param name="prj">Project, nullable.</param>
        /// <param name="id_refs">Hashtable with ID-Component/Connector references, can be null.</param>
        /// <param name="translations">Translations for component designations. Can be null.</param>
        /// <param name="changed">Set to true if a table was updated.</param>
        /// <returns>The modified list of circuit's components.</returns>
        private static FTCircuit.ComponentList<FTComponent> ApplyTables(FTCircuit.ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj, System.Collections.Hashtable id_refs, SharedResources.LanguageTable translations, ref bool changed, System.ComponentModel.BackgroundWorker worker)	{
            // Uses the same collect-then-append pattern as _f3046_. changed is only ever set to
            // true here, so the caller has to start it at false.
            try	{
                FTCircuit.ComponentList<FTComponent> circ_comps = new FTCircuit.ComponentList<FTComponent>();
                foreach(FTComponent comp in comps)	{
                    try {
                        // A table is marked for update whenever its text box colour is black and
                        // the colour of _f3978_ is not transparent.
                        if (comp._f3978_ != null && FTCompare.AreColorsSame(comp.GraphProps.text_box.color, Color.Black) && !FTCompare.AreColorsSame(comp._f3978_.GraphProps.color, Color.Transparent)) {
                            comp.GraphProps.text_box.TableLink.update = true;
                        }
                        if (comp.GraphProps.text_box != null && comp.GraphProps.text_box._f3692_ && comp.GraphProps.text_box.TableLink != null) {
                            // Rendering is skipped when the table is not flagged for update, was
                            // last rendered for this same _fc94_, and _f3978_ is set.
                            // TableLink.number is written by RenderTableRows, so a second pass on
                            // the same page does no work unless update is set again.
                            if (comp.GraphProps.text_box.TableLink.update || comp.GraphProps.text_box.TableLink.number != ref_circ._fc94_ || comp._f3978_ == null) {
                                if (worker != null && worker.CancellationPending) {
                                    // changed may already be true for tables rendered before
                                    // cancellation.
                                    return null;
                                }
                                // New components go into circ_comps; changed reports whether any
                                // table produced a circuit.
                                if (RenderTableRows(ref_circ, comp, comps.basic_unit, circ_comps, translations, prj)) {
                                    changed = true;
                                }
                            }
                        }
                    }
                    catch {
                    }
                }
                if (circ_comps.Count > 0) {
                    comps.AddRange(circ_comps);
                }
            }
            catch {
            }
            return comps;
        }

        /// <summary>
        /// Renders the rows of the component's table that belong to the circuit's page and adds the resulting components.
        /// </summary>
        /// <param name="ref_circ">The circuit.</param>
        /// <param name="comp">Component that must have the GraphProps.text_box</param>
        /// <param name="translations">Translations for component designations.</param>
        /// <returns>true if comp updated.</returns>
        public static bool RenderTableRows(FTCircuit ref_circ, FTComponent comp, double basic_unit, FTCircuit.ComponentList<FTComponent> comp_list, SharedResources.LanguageTable translations, FTProject prj)	{
            bool updated = false;
            try	{
                Table2D table = comp.GraphProps.text_box.TableLink.table;
                double scale_x = Math.Abs(comp.GraphProps._f247_);
                double scale_y = Math.Abs(comp.GraphProps._f248_);
                // export_params is passed by reference to ToCirc, and its NumberOfExportedRows is
                // read afterwards.
                ToCircExportParams export_params = new ToCircExportParams();
                // With _f1227_ = 10 and _fc94_ = 2 the fallback start is row 20.
                // CalculateStartRowsForExportOf then gives the page's own start row, and a page
                // index past the end of its result sets Int32.MaxValue so nothing is exported. If
                // that call throws, the fallback of 20 stays.
                if (comp.GraphProps.text_box.TableLink._f1227_ > 0) {
                    int rows_height = ref_circ._fc94_ * comp.GraphProps.text_box.TableLink._f1227_;
                    export_params.StartRow = rows_height;
                    try {
                        int[] start_rows = table.CalculateStartRowsForExportOf(comp.GraphProps.text_box.TableLink._f1227_);
                        if (ref_circ._fc94_ < start_rows.Length) {
                            export_params.StartRow = start_rows[ref_circ._fc94_];
                        }
                        else {
                            export_params.StartRow = Int32.MaxValue;
                        }
                    }
                    catch {
                    }                    
                }
                FTCircuit tbl_circ = null;
                {
                    // The page index is recorded before export, whether or not anything is
                    // exported; ApplyTables compares against it to decide whether to render again.
                    comp.GraphProps.text_box.TableLink.number = ref_circ._fc94_;
                    if (export_params.StartRow < Int32.MaxValue) {
                        MemoryStream circ_stream = table.ToCirc(ref export_params);
                        if (circ_stream != null) {
                            // The total row count is stored only when ToCirc returned a stream.
                            comp.GraphProps.text_box.TableLink._f2e63_ = table.Rows.Count;
                            XMLInOut xml_reader = new XMLInOut(null);
                            xml_reader._f4886_ = true;
                            xml_reader._f4882_ = true;
                            if (xml_reader.OpenInputFromData(circ_stream)) {
                                tbl_circ = (FTCircuit)xml_reader.ReadCircuitFile(null, null);
                            }
                        }
                    }
                }
                // A page after the first that exported no rows gets the placeholder group in place
                // of whatever was read; on page 0 an empty export keeps the ToCirc result.
                if (ref_circ._fc94_ > 0 && export_params.NumberOfExportedRows < 1) {
                    tbl_circ = CreateTableGroup(ref_circ);
                }
                if (tbl_circ != null) {
                    // Called with true as the last argument, where _f3046_ passes false.
                    _f3054_(ref_circ, comp_list, comp, scale_x, scale_y, tbl_circ, true);
                    foreach(FTComponent comp_link in comp_list) {
                        if (comp_link.GraphProps.text_box != null) {
                            // Every text box collected so far in comp_list gets _f3686_, including
                            // those added by earlier tables in the same pass.
                            comp_link.GraphProps.text_box._f3686_ = true;
                        }
                    }                    
                    // Translation runs on tbl_circ after it was handed to _f3054_; a failure here
                    // is ignored and does not change the result.
                    try {
                        if (translations != null) {
                            tbl_circ.TranslateTexts(translations, prj);
                        }
                    }
                    catch {
                    }
                    // update is cleared and true returned only when a circuit was produced;
                    // otherwise the flag stays set for the next pass.
                    comp.GraphProps.text_box.TableLink.update = false;
                    updated = true;
                }
            }
            catch {
            }
            return updated;
        }

        /// <summary>
        /// Helper to create a group to preserve component group structure where this component belongs to in case the table has no or not enough rows and users will avoid deleting such table.
        /// </summary>
        /// <param name="ref_circ">The circuit.</param>
        private static FTCircuit CreateTableGroup(FTCircuit ref_circ)	{
            // Builds a circuit holding one group of type _e166_ with _f3993_ set and one empty
            // component. The component is a member of the group, points back to it through
            // GroupParent, and is also listed directly in the circuit next to the group; the
            // capacities 1 and 2 match those counts.
            try {
                FTCircuit tbl_circ = new FTCircuit((FTKB)null);
                FTComponent group = new FTComponent(FTObject.ObjectType._e166_);
                group._f3993_ = true;
                FTComponent dummy = new FTComponent(FTObject.ObjectType.Component);
                group.group_members = new FTCircuit.ComponentList<FTComponent>(1, ref_circ.basic_unit);
                group.group_members.Add(dummy);
                dummy.GroupParent = group;
                tbl_circ.Components = new FTCircuit.ComponentList<FTComponent>(2, ref_circ.basic_unit);
                tbl_circ.Components.Add(dummy);
                tbl_circ.Components.Add(group);
                return tbl_circ;
            }
            catch {
            }
            // Returned on failure, in which case RenderTableRows adds nothing and reports no
            // update.
            return null;
        }

        /// <summary>
        /// Renders the flex list components of the circuit.
        /// </summary>
        /// <param name="comps">The list of circuit's components.</param>
        /// <param name="ref_circ">The circuit.</param>
        /// <param name="prj">Project, can be null.</param>
        /// <param name="dki_db_data">DKI database data, can be null.</param>
        /// <param name="id_refs">Hashtable with ID-Component/Connector references, can be null.</param>
        /// <param name="translations">Translations for component designations. Can be null.</param>
        /// <returns>The circuit components with the new inserted ones</returns>
        private static FTCircuit.ComponentList<FTComponent> RenderFlexLists(FTCircuit.ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj, Dictionary<string, List<XMLInOut.DkiDbStruct>> dki_db_data, System.Collections.Hashtable id_refs, SharedResources.LanguageTable translations, System.ComponentModel.BackgroundWorker worker, IFlexListAdapterFactory flexListAdapterFactory) {
            // Uses the same collect-then-append pattern as the other list-walking methods.
            FTCircuit.ComponentList<FTComponent> circ_comps = new FTCircuit.ComponentList<FTComponent>();
            try {
                // When SharedResources._f3369_ rejects FlexList, comps is returned untouched.
                if (SharedResources._f3369_(SharedResources._f3363_.FlexList)) {
                    foreach (FTComponent comp in comps) {
                        try {
                            if (comp.GraphProps.text_box != null && comp.GraphProps.text_box.IsFlexList && comp.GraphProps.text_box.FlexList != null) {
                                // Checked only for flex list components, so a list with none never
                                // returns null here.
                                if (worker != null && worker.CancellationPending) {
                                    return null;
                                }
                                // The scope holds the same selection in two forms: IDs in _f2e6d_
                                // and strings in _f2e6e_. When IDs exist they win and the strings
                                // are rebuilt from them; only when there are no IDs are the IDs
                                // rebuilt from the strings.
                                if (comp.GraphProps.text_box.FlexList.scope._f2e6d_ != null) {
                                    if (comp.GraphProps.text_box.FlexList.scope._f2e6e_ == null) {
                                        comp.GraphProps.text_box.FlexList.scope._f2e6e_ = new List<string>();
                                    }
                                    else {
                                        // Cleared rather than kept, so the string list is rebuilt
                                        // from scratch on each pass.
                                        comp.GraphProps.text_box.FlexList.scope._f2e6e_.Clear();
                                    }
                                    if (prj != null && prj.circuit_tree != null) {
                                        foreach (FTCircuit circ in prj.circuit_tree) {
                                            try {
                                                if (comp.GraphProps.text_box.FlexList.scope._f2e6d_.Contains(circ.ID)) {
                                                    // Each circuit of the project tree whose ID is
                                                    // selected contributes the string _f4358_ returns
                                                    // for it; a failure for one circuit skips only that
                                                    // circuit.
                                                    comp.GraphProps.text_box.FlexList.scope._f2e6e_.Add(prj.circuit_tree._f4358_(circ));
                                                }
                                            }
                                            catch {
                                            }
                                        }
                                    }
                                    try {
                                        // ref_circ is handled separately when there is no project
                                        // or _f2e71_ returns false for it, using its _f2ed1_
                                        // value.
                                        if (prj == null || !prj._f2e71_(ref_circ)) {
                                            if (comp.GraphProps.text_box.FlexList.scope._f2e6d_.Contains(ref_circ.ID)) {
                                                comp.GraphProps.text_box.FlexList.scope._f2e6e_.Add(ref_circ._f2ed1_);
                                            }
                                        }
                                    }
                                    catch {
                                    }                                    
                                }
                                else if (comp.GraphProps.text_box.FlexList.scope._f2e6e_ != null) {
                                    // A fresh ID list is built; a circuit matches when either
                                    // _f4358_ or _f4359_ of it is among the strings.
                                    comp.GraphProps.text_box.FlexList.scope._f2e6d_ = new List<Int64>();
                                    if (prj != null && prj.circuit_tree != null) {
                                        foreach (FTCircuit circ in prj.circuit_tree) {
                                            try {
                                                if (comp.GraphProps.text_box.FlexList.scope._f2e6e_.Contains(prj.circuit_tree._f4358_(circ))) {
                                                    comp.GraphProps.text_box.FlexList.scope._f2e6d_.Add(circ.ID);
                                                }
                                                else if (comp.GraphProps.text_box.FlexList.scope._f2e6e_.Contains(prj.circuit_tree._f4359_(circ))) {
                                                    comp.GraphProps.text_box.FlexList.scope._f2e6d_.Add(circ.ID);
                                                }
                                            }
                                            catch {
                                            }
                                        }
                                    }
                                    try {
                                        if (prj == null || !prj._f2e71_(ref_circ)) {
                                            // For ref_circ the strings are matched against its
                                            // _f2ed1_ value or its description.
                                            if (comp.GraphProps.text_box.FlexList.scope._f2e6e_.Contains(ref_circ._f2ed1_) || comp.GraphProps.text_box.FlexList.scope._f2e6e_.Contains(ref_circ.description)) {
                                                comp.GraphProps.text_box.FlexList.scope._f2e6d_.Add(ref_circ.ID);
                                            }
                                        }
                                    }
                                    catch {
                                    }
                                }

                                FlexListResult flexListResult;
                                // EvaluateFlexList adds its components to circ_comps;
                                // flexListResult is not used here.
                                EvaluateFlexList(ref_circ, prj, dki_db_data, comp, comps.basic_unit, circ_comps, flexListAdapterFactory, out flexListResult);                                
                            }
                        }
                        catch {
                        }
                    }
                    // Appended only after enumeration of comps has finished.
                    if (circ_comps.Count > 0) {
                        comps.AddRange(circ_comps);
                    }
                }
            }
            catch {
            }            
            // After an outer exception comps comes back without the components collected in
            // circ_comps.
            return comps;
        }
    }
}
