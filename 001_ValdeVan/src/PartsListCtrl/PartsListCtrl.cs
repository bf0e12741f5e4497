/*
 * Shows the parts of one or more circuits as an editable WinForms grid and keeps the grid and the
 * drawing in step. Setup asks dpl for the headers, builds one column per distinct display name and
 * fills rows through ProcessPartsListNode for every connected circuit, rebuilding the columns when
 * merged columns conflict. Each row's Tag is a list of GridObjectConnector values that leads cell
 * edits, selection and clicks back to the component or line and its circuit. GetAllLines flattens
 * the grid in display order for file, clipboard, basket and paged drawing output. The shared
 * locked flag makes the handlers that test it ignore grid events the control raises itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using GalriVia;
using TelriBex;
using System.IO;
using ManageDataBase;
using FTSearchListCtrl;
using System.Diagnostics;

namespace PartsListCtrl
{
    #region PartsListCtrl
    //---------------------------------------------------------------
    public partial class PartsListControl : UserControl
    //---------------------------------------------------------------
    {
        //-----------------------------------------------------------
        private FTCircuit ref_circ;
        /// <summary>
        /// Holds the settings this control reads and writes back: headers, grouping, sorting,
        /// column order and widths. Setup replaces it on every call, and the order, width and sort
        /// handlers store their changes into it.
        /// </summary>
        private FTCircuit.PartsListConfiguration dpl;
        /// <summary>
        /// Project used for translation language, project-wide component searches, position numbers
        /// and changed flags; several handlers test it for null before use.
        /// </summary>
        private FTProject prj;
        /// <summary>
        /// Callbacks supplied by the second constructor; the parameterless constructor leaves every
        /// one of them null.
        /// </summary>
        private PartsListPropsCallBackDelegate doPropsCallBack;
        private PartsListExportCallBackDelegate doExportCallBack;
        private RefreshCallBackDelegate refreshCallBack;
        private SetCircuitViewCallBackDelegate setViewCallBack;
        private UpdateMenuCallBackDelegate updateMenuCallBack;
        private SetChangedFlagCallBackDelegate setChangedFlagCallBack;
        private ResetAllPartsListsDelegate rl;
        private GotoCrossReferenceCompDelegate gotoCrossReference;
        private AddRequiredShoppingBasketAttribsCallBackDelegate addRequiredShoppingBasketAttribs;
        /// <summary>
        /// Used only as the caption of message boxes shown by the edit and export code.
        /// </summary>
        private string AppName = "";
        private TelriBex.DomainTools ref_lkb;
        private ManageProductDataBase lib_dlg;
        /// <summary>
        /// Reentrancy guard shared by Setup, the selection, edit, highlight, sort and settings
        /// handlers. While it is true, Setup, CellValueChanged, SelectionChanged and
        /// ResetAllHighlighting return without work, so grid changes the control makes itself are
        /// not taken as user input.
        /// </summary>
        private bool locked;
        /// <summary>
        /// True when Setup found a translation id list for the circuit and project; CellBeginEdit
        /// reads it to decide whether the translation table button is enabled during an edit.
        /// </summary>
        private bool bPartsListSettingsFile;
        /// <summary>
        /// Id of the component in ref_circ that owns this list, or -1. The Properties, basket and
        /// Sorted handlers look it up, and any value of zero or more suppresses title lines in
        /// DrawGraphicsStepwise.
        /// </summary>
        private long parts_list_obj_id = -1;
        /// <summary>
        /// Language code taken from ref_circ._f2efc_ on every Setup and passed to _f343d_ whenever
        /// a header or attribute name is translated.
        /// </summary>
        private string lang;
        /// <summary>
        /// Maps a catalog part number to its database record. Setup rebuilds it from dki_db,
        /// keeping the first record when a part number repeats, and leaves it unchanged when dki_db
        /// is null.
        /// </summary>
        private Dictionary<string, XMLInOut.DkiDbStruct> part_nr_mapping;
        /// <summary>
        /// Set by CellBeginEdit, cleared by CellEndEdit and exposed through isPartslistEditing.
        /// </summary>
        private bool b_partslist_editing;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Besides the rows, its Tag carries the LanguageTable last handed to ProcessPartsListNode;
        /// the edit handlers read it back for reverse translations.
        /// </summary>
        private DataGridView dataGridView1;
        /// <summary>
        /// Designer placeholder column; a Setup with headers replaces it, because its null Tag
        /// never matches a built column.
        /// </summary>
        private DataGridViewTextBoxColumn Column1;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonTransTable;
        private ToolStripButton toolStripButtonExport;
        private ToolStripButton toolStripButtonAddToBasket;
        private ToolStripButton toolStripButtonProperties;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator3;
        //-----------------------------------------------------------
        public PartsListControl()
        {
            // This form sets up the designer controls only: callbacks, AppName and the library
            // fields keep their defaults and parts_list_obj_id stays -1.
            InitializeComponent();

            // Translate controls
            SharedResources.TranslateControls(this);
            // ToolStrip items are not child controls of the form, so the toolbar buttons need
            // their own translation pass after the control tree.
            SharedResources.TranslateControls(toolStrip1.Items);
            // The translation table button is enabled only while a cell is being edited, by
            // CellBeginEdit, and disabled again by CellEndEdit.
            this.toolStripButtonTransTable.Enabled = false;
        }
        //-----------------------------------------------------------
        public PartsListControl(GotoCrossReferenceCompDelegate _GCRefCallBack, 
            UpdateMenuCallBackDelegate MCallBack, RefreshCallBackDelegate RCallBack,
            PartsListPropsCallBackDelegate PCallBack, PartsListExportCallBackDelegate ECallBack, SetCircuitViewCallBackDelegate VCallBack,
            ResetAllPartsListsDelegate PlCallBack,
            AddRequiredShoppingBasketAttribsCallBackDelegate ARSCallBack,
            SetChangedFlagCallBackDelegate SetChanged, string AppName,
            long parts_list_obj_id, 
            TelriBex.DomainTools lkb,
            ManageProductDataBase Dlg)
        //-----------------------------------------------------------
        {
            InitializeComponent();

            // Translate controls
            SharedResources.TranslateControls(this);
            SharedResources.TranslateControls(toolStrip1.Items);

            // Each callback is stored unchecked. Handlers later invoke refreshCallBack,
            // updateMenuCallBack, doPropsCallBack, doExportCallBack, setViewCallBack and
            // addRequiredShoppingBasketAttribs directly, while gotoCrossReference and
            // setChangedFlagCallBack are tested for null first.
            refreshCallBack = RCallBack;
            doPropsCallBack = PCallBack;
            doExportCallBack = ECallBack;
            setViewCallBack = VCallBack;
            updateMenuCallBack = MCallBack;
            rl = PlCallBack;
            gotoCrossReference = _GCRefCallBack;
            addRequiredShoppingBasketAttribs = ARSCallBack;
            this.setChangedFlagCallBack = SetChanged;
            this.AppName = AppName;
            // Stored for FindComponent lookups in ref_circ by the Properties, basket and Sorted
            // handlers; DrawGraphicsStepwise also drops title lines whenever it is zero or more.
            this.parts_list_obj_id = parts_list_obj_id;
            // Kept only to hand on to dialogs: ref_lkb to FormDetailedDesignation and lib_dlg to
            // TransTableDlg.
            ref_lkb = lkb;
            lib_dlg = Dlg;

            this.toolStripButtonTransTable.Enabled = false;
            // When _f3369_ returns false for CustomLanguages, the translation table button and the
            // separator after it are hidden together.
            if (!SharedResources._f3369_(SharedResources._f3363_.CustomLanguages))
            {
                this.toolStripButtonTransTable.Visible = toolStripSeparator4.Visible = false;
            }

        }
        //-----------------------------------------------------------
        private bool ProcessPartsListNode(FTCircuit circ, int header_count,
            Dictionary<string, int> lookup,
            Dictionary<string, DataGridViewRow> db,
            List<DataGridViewRow> lines, 
            Dictionary<DataGridViewRow, bool> selected,
            bool group_components,
            bool user_attribs_override_catalog_data,
            SharedResources.LanguageTable translations,
            bool abort_on_double_entries,
            Dictionary<string, bool> conflict_columns, bool visible,
            HashSet<long> added_components)
        //-----------------------------------------------------------
        {
            // Turns each export-table line of one circuit into a grid row of header_count cells,
            // placing each attribute by its cell type, then its text, then its reverse-translated
            // text. With group_components, a line whose joined grouping key already exists in db
            // is merged into that row instead of added. lookup, db, lines, selected,
            // conflict_columns and added_components are shared by all circuits of one Setup pass,
            // so numbering, merging and duplicate checks span circuits. It returns false only when
            // abort_on_double_entries is set and a conflict is met; a null line list or a
            // swallowed exception still gives true.
            if (circ.export_table.lines != null)
            { 
                try
                {
                    // Stored on the grid so CellValueChanged and CellEndEdit can reverse-translate
                    // edited text later without access to Setup's arguments.
                    dataGridView1.Tag = translations; 

                    // Cells to lock at the end; a later entry for the same cell overrides an
                    // earlier one, so a value first greyed and then confirmed by an equal value
                    // ends up editable.
                    Dictionary<DataGridViewCell, bool> readonly_cells = new Dictionary<DataGridViewCell, bool>();

                    // make list of col_lookup values and username column values
                    Dictionary<string, int> col_lookup = new Dictionary<string, int>();
                    // Keys of lookup translated through _f343d_, so an export cell whose
                    // reverse-translated text equals a translated header still finds its column;
                    // built only when user attributes override catalog data.
                    if (user_attribs_override_catalog_data)
                    { 
                        foreach (string val in lookup.Keys)
                        {
                            col_lookup[SharedResources._f343d_(val, this.lang, false)] = lookup[val];
                        }
                    }

                    foreach (FTCircuit.ObjectRow l in circ.export_table.lines)
                    {
                        // Lines are taken when the list is visible; when it is not, only lines
                        // whose selected flag is false are taken.
                        if (visible || !l.selected)
                        {
                            // Stops the same object id from getting a second row when it arrives
                            // through several connected circuits; the first circuit that lists it
                            // wins. The id is recorded before the row is known to be kept, so an
                            // object whose row is dropped is not tried again in a later circuit.
                            if (!added_components.Contains(l.obj.ID))
                            {
                                added_components.Add(l.obj.ID);

                                //new
                                DataGridViewCell[] values = new DataGridViewCell[header_count];
                                // Every cell starts as an empty string, so cell.Value.ToString()
                                // below never meets null and an empty old value means nothing has
                                // written the cell yet.
                                for (int cc = 0; cc < header_count; cc++)
                                {
                                    values[cc] = new DataGridViewTextBoxCell();
                                    values[cc].Value = "";
                                }
                                // Setup action cell for button column for view in
                                // different library variant
                                if (lookup.ContainsKey(FTConst.ColumnHeaderFindTarget))
                                    values[lookup[FTConst.ColumnHeaderFindTarget]] = new DataGridViewButtonCell();

                                DataGridViewRow row = new DataGridViewRow();
                                row.Cells.AddRange(values);

                                // Positions inside l.columns (counted by lc), not grid columns, of
                                // the designation and title location values; the grouped path
                                // reads those raw values to append them to the existing row.
                                int location_idx = -1;
                                int titlelocation_idx = -1;

                                int lc = 0;
                                int count_columns = 0;

                                // Indexed by grid column, so two attributes landing in one column
                                // keep only the later key piece; unused slots stay null and become
                                // empty parts of the joined key.
                                string[] grouping_attribs = new string[lookup.Count];

                                // l.columns and circ.export_table.cells run in parallel: the lc-th
                                // value belongs to the lc-th header cell, whose _f2d_ and text
                                // decide the column.
                                foreach (string attrib_value in l.columns)
                                {
                                    int idx = -1;
                                    string type = circ.export_table.cells[lc]._f2d_;
                                    string text = circ.export_table.cells[lc].text;

                                    // Text is tried first and the type second, so a type match
                                    // overrides a text match: if the text maps to column 2 and the
                                    // type to column 4, the value goes to column 4.
                                    if (text != null && lookup.ContainsKey(text))
                                    {
                                        idx = lookup[text];
                                    }

                                    if (type != null && lookup.ContainsKey(type))
                                    {
                                        idx = lookup[type];
                                    }

                                    // Fallback only when nothing matched: the header text is
                                    // reverse-translated with tabs trimmed and looked up in
                                    // col_lookup, which is keyed by translated header names.
                                    if (user_attribs_override_catalog_data && idx < 0 && text != null)
                                    {
                                        // try
                                        // search for translated designation and get key of translation
                                        if (translations != null && translations.ReverseLookup.ContainsKey(text))
                                        {
                                            text = translations.ReverseLookup[text].Trim('\t');
                                        }

                                        // check if columns are possible
                                        if(col_lookup.ContainsKey(text))
                                        {
                                            idx = col_lookup[text];
                                        }
                                    }

                                    if (idx >= 0 && idx >= 0 && idx < header_count)
                                    {
                                        DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)row.Cells[idx];
                                        // Export values carry a one-character prefix that is
                                        // dropped for display: "-M8" shows "M8", while "x" and ""
                                        // leave nothing. A value of "-" alone still passes the
                                        // next test, so context attributes are handled even when
                                        // empty.
                                        string _val_ = string.IsNullOrEmpty(attrib_value) ? "" : attrib_value.Substring(1);
                                        if (!string.IsNullOrEmpty(_val_) || (attrib_value != null && attrib_value.StartsWith("-")))
                                        {
                                            // remember overwritten content for logic of double entries
                                            string old_value = cell.Value.ToString();

                                            // remember style, in case it is modified for translation
                                            DataGridViewCellStyle style = cell.Style;

                                            // remember original value for display
                                            cell.Tag = _val_;

                                            // if is a translated back attribute try to replace value with database value
                                            if (type != FTConst.ObjectID && !string.IsNullOrEmpty(attrib_value))
                                            {
                                                // if it is a context attribute and not a topic analysis mask or a pathway
                                                // then replace with database designation
                                                if (type != null && attrib_value.StartsWith("-"))
                                                {
                                                }

                                                // if is a translated attribute try to replace contents with translation
                                                else if (translations != null)
                                                {
                                                    if (translations.ReverseLookup.ContainsKey(_val_))
                                                    {
                                                        _val_ = translations.ReverseLookup[_val_];
                                                        cell.Style.BackColor = Color.FromKnownColor(KnownColor.Info);
                                                    }
                                                }
                                            }

                                            cell.Value = _val_;

                                            // if is a context attribute and not a topic analysis mask or a pathway
                                            // then replace with database designation or substitute text
                                            if (attrib_value != null && attrib_value.StartsWith("-"))
                                            {
                                                // Verwendung in, Review in parts list 
                                                // should contain value as stored in DB
                                                if (type != null && attrib_value.StartsWith("-"))
                                                {
                                                    string part_nr = "";
                                                    string db_val = null;
                                                    // Components and lines are handled alike; any other
                                                    // object type leaves db_val null.
                                                    if (l.obj is FTComponent)
                                                    {
                                                        part_nr = ((FTComponent)l.obj).DKI.part_nr;
                                                        if (((FTComponent)l.obj).DKI._f1c96_ == null)
                                                        {
                                                            db_val = FTCircuit.GetCatalogColumnValue(type, part_nr, this.part_nr_mapping);
                                                        }

                                                    }
                                                    else if (l.obj is FTLine)
                                                    {
                                                        part_nr = ((FTLine)l.obj).DKI.part_nr;
                                                        if (((FTLine)l.obj).DKI._f1c96_ == null)
                                                        {
                                                            db_val = FTCircuit.GetCatalogColumnValue(type, part_nr, this.part_nr_mapping);
                                                        }
                                                    }

                                                    if (db_val != null)
                                                    {
                                                        cell.Value = db_val;
                                                    }

                                                    // Not found in DB, try substitute text
                                                    else if (translations != null && translations.ReverseLookup.ContainsKey(_val_))
                                                    {
                                                        cell.Value = translations.ReverseLookup[_val_];
                                                    }
                                                }
                                                cell.Style.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
                                                readonly_cells[cell] = true;
                                            }

                                            // if not empty and is different from before then this column is conflicting
                                            if (!string.IsNullOrEmpty(old_value))
                                            {
                                                if (!user_attribs_override_catalog_data && old_value != cell.Value.ToString())
                                                {
                                                    // find textual column
                                                    foreach (string key in lookup.Keys)
                                                    {
                                                        if (lookup[key] == idx)
                                                        {
                                                            conflict_columns[key] = true;
                                                        }
                                                    }

                                                    // no group parts list possible if abort_on_double_entries is set
                                                    if (abort_on_double_entries)
                                                        return false;

                                                    // only leave old value in cell if this column setting allows it
                                                    if (circ.export_table.cells[lc].isHeader)
                                                    {
                                                        cell.Value = old_value;
                                                        cell.Style = style;
                                                        continue;
                                                    }
                                                }
                                                else
                                                {
                                                    // Equal values, or any repeat while user attributes
                                                    // override, clear the grey background and the
                                                    // read-only mark set earlier for this cell.
                                                    cell.Style.BackColor = this.dataGridView1.DefaultCellStyle.BackColor;
                                                    readonly_cells[cell] = false;
                                                }
                                            }

                                            // Only non-empty raw values count; a line with no
                                            // counted value and no find-target column produces no
                                            // row.
                                            if (attrib_value != null && attrib_value.Length > 0)
                                            {
                                                count_columns++;

                                                // if grouping parts list remember values from different columns 
                                                // to group parts together with same manufacturer,
                                                // designation, substittution text, etc.
                                                if (group_components)
                                                {

                                                    string tt = type != null ? type : text;
                                                    if (tt != null)
                                                    {
                                                        if (tt == FTConst.ObjectID)
                                                        {
                                                            location_idx = lc;
                                                        }
                                                        else if (tt == "~TitleLocation")
                                                        {
                                                            titlelocation_idx = lc;
                                                        }
                                                        else
                                                        {
                                                            grouping_attribs[idx] = (tt.StartsWith("~") ? SharedResources._f343d_(tt, this.lang, false) : tt) + attrib_value;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                    }
                                    lc++;
                                }

                                // Example: three columns where only columns 1 and 2 give key
                                // pieces "TypeA-1" and "ColorA-red" produce "+TypeA-1+ColorA-red".
                                // Without grouping every slot is null, so all rows share one key
                                // and db is only overwritten, never used to merge.
                                string grouping_attribs_string = string.Join("+", grouping_attribs);

                                if (group_components && db.ContainsKey(grouping_attribs_string))
                                {

                                    //them we can group components
                                    DataGridViewRow rowdb = db[grouping_attribs_string];

                                    // first get Objects already in row
                                    List<GridObjectConnector> lTagCells = (List<GridObjectConnector>)rowdb.Tag;

                                    // Add new designation in tag
                                    lTagCells.Add(new GridObjectConnector(l.obj.ID, circ));

                                    // Set count in quantity
                                    if (lookup.ContainsKey(FTConst.ColumnHeaderNumberOfItems))
                                    {
                                        int idx = lookup[FTConst.ColumnHeaderNumberOfItems];
                                        if(idx >= 0 && idx < header_count)
                                        {
                                            // Set number of same component
                                            DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)rowdb.Cells[idx];
                                            // Quantity equals the number of connectors in the row:
                                            // a third matching part sets the cell to "3".
                                            cell.Value = lTagCells.Count.ToString();
                                        }
                                    }

                                    // Append different designations to designation column
                                    if (lookup.ContainsKey(FTConst.ObjectID) && (location_idx >= 0 && location_idx < l.columns.Length))
                                    {
                                        int designation_idx = lookup[FTConst.ObjectID];
                                        string variation = l.columns[location_idx];
                                        DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)rowdb.Cells[designation_idx];
                                        string db_val = cell.Value.ToString();
                                        db_val += variation == null || variation.Length < 1 ? "" : ", " + variation.Substring(1);
                                        cell.Value = db_val;

                                        readonly_cells[cell] = true;
                                        cell.Style.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
                                    }

                                    // Append different titlelocations to titlelocation column
                                    if (lookup.ContainsKey("~TitleLocation") && (titlelocation_idx >= 0 && titlelocation_idx < l.columns.Length))
                                    {
                                        int titlelocation_column_idx = lookup["~TitleLocation"];
                                        string titlelocation = l.columns[titlelocation_idx];
                                        DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)rowdb.Cells[titlelocation_column_idx];
                                        string db_val = cell.Value.ToString();
                                        db_val += titlelocation == null || titlelocation.Length < 1 ? "" : ", " + titlelocation.Substring(1);
                                        cell.Value = db_val;

                                        readonly_cells[cell] = true;
                                        cell.Style.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
                                    }
                                }

                                else if (count_columns > 0 ||
                                    lookup.ContainsKey(FTConst.ColumnHeaderFindTarget))
                                {

                                    //non group ouput is default

                                    // Replace button cell content with localized verions for 'find' 
                                    // in variation button
                                    if (lookup.ContainsKey(FTConst.ColumnHeaderFindTarget))
                                    {
                                        int variations_column_idx = lookup[FTConst.ColumnHeaderFindTarget];
                                        ((DataGridViewButtonCell)row.Cells[variations_column_idx]).Value = SharedResources.TransProg("~ButtonFind");
                                    }


                                    // This connector list is the row's link back to the drawing:
                                    // every event handler casts row.Tag to it, and merged objects
                                    // are appended to it later.
                                    List<GridObjectConnector> gridpass = new List<GridObjectConnector>(1);
                                    gridpass.Add(new GridObjectConnector(l.obj.ID, circ));
                                    row.Tag = gridpass;



                                    //quantity
                                    if (lookup.ContainsKey(FTConst.ColumnHeaderNumberOfItems))
                                    {
                                        int column_idx = lookup[FTConst.ColumnHeaderNumberOfItems];
                                        if(column_idx >= 0 && column_idx < header_count)
                                        {
                                            DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)row.Cells[column_idx];
                                            readonly_cells[cell] = true;
                                            cell.Value = "1";
                                            cell.Style.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
                                        }
                                    }

                                    // Adding before numbering makes item positions 1-based and
                                    // running over all circuits of the pass, because lines is
                                    // shared: the fifth kept row gets "5". Setup renumbers again
                                    // after sorting.
                                    lines.Add(row);
                                    // Registers the row under its key so later lines, including
                                    // those of other connected circuits, can merge into it.
                                    db[grouping_attribs_string] = row;

                                    //number
                                    if (lookup.ContainsKey(FTConst.ColumnHeaderItemPos))
                                    {
                                        int column_idx = lookup[FTConst.ColumnHeaderItemPos];
                                        if(column_idx >= 0 && column_idx < header_count)
                                        {
                                            DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)row.Cells[column_idx];
                                            readonly_cells[cell] = true;
                                            cell.Value = (lines.Count).ToString();
                                            cell.Style.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
                                        }
                                    }

                                    // The row starts selected when its object is drawn selected;
                                    // Setup applies these flags to the grid rows.
                                    if (l.obj is FTComponent && ((FTComponent)l.obj).GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                                    {
                                        selected[row] = true;
                                    }
                                    else if (l.obj is FTLine && ((FTLine)l.obj).GraphProps.state == FTLine.LineGraphics.State.Selected)
                                    {
                                        selected[row] = true;
                                    }
                                    else
                                    {
                                        selected[row] = false;
                                    }


                                }
                            }
                        }
                    }

                    // set attribute cells that are filled and not display it directly to readonly mode (not editable)
                    if (lines.Count > 0)
                    { 
                        foreach (DataGridViewCell cell in readonly_cells.Keys)
                        {
                            if (readonly_cells[cell])
                            {
                                cell.ReadOnly = true;
                            }
                        }
                    }
                }
                catch
                {
                }
            }

            // Also reached after a swallowed exception, so rows built before the failure stay in
            // lines.
            return true;
        }
        //-----------------------------------------------------------
		/// <summary>
		///  Initialise Partlist
		/// </summary>
        //-----------------------------------------------------------
        public int Setup(FTCircuit.PartsListConfiguration dpl, FTCircuit circuit, FTProject project, 
            List<XMLInOut.DkiDbStruct> dki_db, SharedResources.LanguageTable translations)
        //-----------------------------------------------------------
        {
            // Rebuilds the grid for circuit using dpl and returns the resulting row count, or 0
            // when skipped or failed. It does nothing while locked, while a cell editor has focus,
            // or without a circuit, so a refresh cannot overwrite text being typed. Scroll
            // offsets, sort column and order and the current cell are captured first and restored
            // after the rows are in place. Columns and rows are only replaced when they differ
            // from what the grid already shows.
            try
            {


                if (locked || this.dataGridView1 == null)
                    return 0;

                if (dataGridView1.EditingControl != null && dataGridView1.EditingControl.Focused)
                    return 0;

                if (circuit == null)
                    return 0;

                // These become the context for all later handlers; locked stays true until the
                // end, so grid events raised while filling are ignored by the handlers that test
                // it.
                this.ref_circ = circuit;
                this.dpl = dpl;
                this.prj = project;
                this.locked = true;

                // Paired with ref_circ._f2f46_ near the end; both run only when the guards above
                // passed.
                this.ref_circ._f2f44_(false);

                // remember scroll positions
                Point scroll_pos = new Point(dataGridView1.HorizontalScrollingOffset,
                    dataGridView1.VerticalScrollingOffset);

                int FirstDisplayedScrollingRowIndex = dataGridView1.FirstDisplayedScrollingRowIndex;

                // remember sort position
                int sort_column_idx = -1;
                if (dataGridView1.SortedColumn != null)
                {
                    // The sorted column's DisplayIndex is kept and later used as the sort index
                    // into row cells and grid columns.
                    sort_column_idx = dataGridView1.SortedColumn.DisplayIndex;
                }
                SortOrder sort_order = dataGridView1.SortOrder;

                // remember current cell
                Point current_cell = dataGridView1.CurrentCellAddress;

                // show partslist
                try
                {

                    this.lang = this.ref_circ._f2efc_(this.prj);

                    dataGridView1.SuspendLayout();

                    // ------------------------------------------------------
                    List<FTCircuit> connected_circuits;
                    // GetHeader returns the raw header keys in column order and, through
                    // connected_circuits, the circuits whose export tables feed this list.
                    List<string> headers = this.dpl.GetHeader(ref_circ, prj, this.lang, out connected_circuits);

                    Dictionary<string, DataGridViewColumn> header_lookup = new Dictionary<string, DataGridViewColumn>();

                    // Widths are stored per raw header, so a new column takes the width saved for
                    // the header that creates it.
                    Dictionary<string, int> header_column_width_lookup = this.dpl.parts_list_column_width;

                    // Always true here, so columns with equal display names are merged on the
                    // first pass and a conflict always triggers a rebuild.
                    bool repeat_with_translations = true;

                    Dictionary<string, bool> conflict_columns = new Dictionary<string, bool>();

                    if (headers.Count > 0)
                    {
                        List<DataGridViewColumn> cols = null;
                        int column_count = 0;
                        Dictionary<string, int> lookup = null;
                        List<DataGridViewRow> lines = null;
                        Dictionary<DataGridViewRow, bool> selected = null;

                        // repeat with separated columns as long as grouped columns conflict
                        bool repeat = true;
                        // Each pass rebuilds columns and rows from scratch. Headers with the same
                        // display name share one column until ProcessPartsListNode reports a
                        // conflict and marks the keys in conflict_columns, which persists across
                        // passes; the next pass gives each marked header its own column. Example:
                        // headers A and B both display as "X"; pass one builds one column tagged
                        // [A, B]; if a line has different values for A and B, pass two builds two
                        // columns both titled "X".
                        while (repeat)
                        {
                            repeat = false;

                            // make data grid columns
                            cols = new List<DataGridViewColumn>(headers.Count);
                            column_count = 0;

                            lookup = new Dictionary<string, int>(headers.Count);
                            Dictionary<string, int> translated_lookup = new Dictionary<string, int>(headers.Count);


                            foreach (string header in headers)
                            {

                                // A repeated raw header reuses its column and is recorded at most
                                // once in that column's Tag list.
                                if (lookup.ContainsKey(header))
                                {
                                    //just add connected components
                                    if (header_lookup.ContainsKey(header))
                                    {
                                        DataGridViewColumn column = header_lookup[header];
                                        if (column.Tag is List<string>)
                                        {
                                            List<string> headers2 = (List<string>)column.Tag;
                                            if (!headers2.Contains(header))
                                                headers2.Add(header);
                                        }
                                    }
                                }
                                else
                                {
                                    // The find-target column becomes a button column reachable
                                    // under both its raw and its translated key.
                                    if (header == FTConst.ColumnHeaderFindTarget)
                                    {
                                        DataGridViewButtonColumn col_variations = new DataGridViewButtonColumn();
                                        col_variations.HeaderText = SharedResources.TransProg(header);
                                        col_variations.Tag = new List<string>{ header };
                                        header_lookup[header] = col_variations;
                                        if (header_column_width_lookup != null && header_column_width_lookup.ContainsKey(header))
                                            col_variations.Width = header_column_width_lookup[header];
                                        cols.Add(col_variations);

                                        lookup[SharedResources._f343d_(header, this.lang, false)] = column_count;
                                        lookup[header] = column_count++;
                                    }
                                    else
                                    {
                                        // Display name: the _f343d_ translation first, replaced by
                                        // the reverse-translated entry with tabs trimmed when the
                                        // translation table has one.
                                        string _h = SharedResources._f343d_(header, this.lang, false);
                                        // try to substitute with translated name 
                                        if (translations != null && translations.ReverseLookup.ContainsKey(header))
                                        {
                                            _h = translations.ReverseLookup[header];
                                            _h = _h.Trim('\t');
                                        }

                                        // Joins the column already created for this display name
                                        // unless either name conflicted in an earlier pass; the
                                        // column's Tag collects every raw header it stands for,
                                        // which edits, column order and widths rely on.
                                        if (repeat_with_translations && translated_lookup.ContainsKey(_h) && !conflict_columns.ContainsKey(header) && !conflict_columns.ContainsKey(_h))
                                        {
                                            lookup[header] = translated_lookup[_h];

                                            //just add connected components
                                            if (header_lookup.ContainsKey(_h))
                                            {
                                                DataGridViewColumn column = header_lookup[_h];
                                                if (column.Tag is List<string>)
                                                {
                                                    List<string> headers2 = (List<string>)column.Tag;
                                                    if (!headers2.Contains(header))
                                                        headers2.Add(header);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A new column starts its Tag with its own raw header;
                                            // header_lookup is keyed by display name so later
                                            // headers with that name find it.
                                            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                                            col.HeaderText = _h;
                                            col.Tag = new List<string>{header };
                                            header_lookup[_h] = col;

                                            if (header_column_width_lookup != null && header_column_width_lookup.ContainsKey(header))
                                                col.Width = header_column_width_lookup[header];
                                            cols.Add(col);

                                            if (repeat_with_translations && translated_lookup.ContainsKey(_h) && !conflict_columns.ContainsKey(header) && !conflict_columns.ContainsKey(_h))
                                            {
                                                lookup[_h] = column_count;
                                            }

                                            // Records the display name so that later headers with
                                            // the same name can share this column.
                                            if (repeat_with_translations)
                                                translated_lookup[_h] = column_count;

                                            lookup[header] = column_count++;
                                        }
                                    }
                                }
                            }

                            // Fresh per pass, so rows of an abandoned pass cannot be merged into.
                            Dictionary<string, DataGridViewRow> db = new Dictionary<string, DataGridViewRow>();

                            // convert DKI database to a fast lookup table
                            if (dki_db != null)
                            {
                                this.part_nr_mapping = new Dictionary<string, XMLInOut.DkiDbStruct>(dki_db.Count);
                                foreach (XMLInOut.DkiDbStruct dkiDb in dki_db)
                                {
                                    if (!this.part_nr_mapping.ContainsKey(dkiDb.partno))
                                    {
                                        this.part_nr_mapping.Add(dkiDb.partno, dkiDb);
                                    }
                                }
                            }

                            lines = new List<DataGridViewRow>();
                            selected = new Dictionary<DataGridViewRow, bool>();

                            // remember all added components for part list to prevent duplicates in table
                            HashSet<long> added_components = new HashSet<long>();

                            foreach (FTCircuit circ in connected_circuits)
                            {
                                // process partslist node of the circuit and all connected circuits
                                if (!ProcessPartsListNode(circ, column_count,
                                    lookup,
                                    db,
                                    lines,
                                    selected,
                                    this.dpl.group_components,
                                    this.dpl.user_attribs_override_catalog_data,
                                    translations,
                                    true,
                                    conflict_columns, this.dpl.visible, added_components))
                                {
                                    // A conflict abandons the whole pass, including rows of
                                    // circuits already processed, and starts the next pass with
                                    // the updated conflict_columns.
                                    if (repeat_with_translations)
                                    {
                                        repeat = true;
                                        break;
                                    }
                                }
                            }
                        }

                        // set autosort settings
                        if (sort_column_idx < 0 && this.dpl.sort_column != null && lookup.ContainsKey(this.dpl.sort_column))
                        {
                            sort_column_idx = lookup[this.dpl.sort_column];
                            if (this.dpl.descending)
                                sort_order = SortOrder.Descending;
                            else
                                sort_order = SortOrder.Ascending;
                        }
                        if (this.dpl.sort_column == null)
                            sort_order = SortOrder.None;

                        // resort after adding new rows
                        if (sort_order != SortOrder.None)
                        {
                            MyRowComparer comparer = new MyRowComparer(sort_column_idx, this.dpl.descending, this.dpl.numeric_sort);
                            lines.Sort(comparer);

                            // Columns are counted only when their Tag is set; every column built
                            // above has a Tag, so the count equals the column's position.
                            int symbolNumberColIdx = -1;
                            int _j = 0;
                            foreach (DataGridViewColumn _col in cols)
                            {
                                if (_col.Tag != null)
                                {
                                    if (((List<string>)_col.Tag).Contains(FTConst.ColumnHeaderItemPos))
                                    {
                                        symbolNumberColIdx = _j;
                                        break;
                                    }
                                    else
                                        _j++;
                                }
                            }

                            if (symbolNumberColIdx >= 0)
                            {
                                int count = 1;
                                foreach (DataGridViewRow row in lines)
                                {
                                    row.Cells[symbolNumberColIdx].Value = count.ToString();
                                    count++;
                                }
                            }
                                
                        }

                        // only replace columns if they differ, otherwise PropertySorting flickers
                        bool replace_cols = dataGridView1.Columns.Count != cols.Count;

                        try
                        {
                            if (!replace_cols && dataGridView1.Columns.Count == cols.Count)
                            {
                                for (int ii = 0; ii < cols.Count; ii++)
                                {
                                    if (this.dataGridView1.Columns[ii].HeaderText != cols[ii].HeaderText)
                                    {
                                        replace_cols = true;
                                    }

                                    List<string> dgvc_tags = (List<string>)dataGridView1.Columns[ii].Tag;
                                    List<string> c_tags = (List<string>)cols[ii].Tag;

                                    if (dgvc_tags == null || c_tags == null)
                                    {
                                        replace_cols = true;
                                        break;
                                    }
                                    else
                                    {
                                        if (dgvc_tags.Count != c_tags.Count)
                                        {
                                            replace_cols = true;
                                        }
                                        else
                                        {
                                            for (int j = 0; j < dgvc_tags.Count; j++)
                                            {
                                                if (dgvc_tags[j] != c_tags[j])
                                                {
                                                    replace_cols = true;
                                                }
                                            }
                                        }
                                    }

                                    if (replace_cols)
                                        break;
                                }
                            }
                        }
                        catch
                        {
                            replace_cols = true;
                        }

                        if (replace_cols)
                        {
                            dataGridView1.Columns.Clear();
                            dataGridView1.Columns.AddRange(cols.ToArray());
                        }

                        // only replace rows if they differ, otherwise PropertySorting flickers
                        bool replace_rows = dataGridView1.Rows.Count != lines.Count;

                        try
                        {
                            if (!replace_rows && dataGridView1.Rows.Count == lines.Count)
                            {
                                for (int ii = 0; ii < lines.Count; ii++)
                                {
                                    for (int jj = 0; jj < cols.Count; jj++)
                                    {
                                        if (dataGridView1.Rows[ii].Cells[jj].Value == null && lines[ii].Cells[jj].Value != null ||
                                            dataGridView1.Rows[ii].Cells[jj].Value != null && lines[ii].Cells[jj].Value == null)
                                        {
                                            replace_rows = true;
                                        }
                                        else if (dataGridView1.Rows[ii].Cells[jj].Value != null && lines[ii].Cells[jj].Value != null &&
                                            !dataGridView1.Rows[ii].Cells[jj].Value.Equals(lines[ii].Cells[jj].Value))
                                        {
                                            replace_rows = true;
                                        }
                                        if (dataGridView1.Rows[ii].Cells[jj].Tag == null && lines[ii].Cells[jj].Tag != null ||
                                            dataGridView1.Rows[ii].Cells[jj].Tag != null && lines[ii].Cells[jj].Tag == null)
                                        {
                                            replace_rows = true;
                                        }
                                        else if (dataGridView1.Rows[ii].Cells[jj].Tag != null && lines[ii].Cells[jj].Tag != null &&
                                            !dataGridView1.Rows[ii].Cells[jj].Tag.Equals(lines[ii].Cells[jj].Tag))
                                        {
                                            replace_rows = true;
                                        }
                                        if (!dataGridView1.Rows[ii].Cells[jj].Style.Equals(lines[ii].Cells[jj].Style))
                                        {
                                            replace_rows = true;
                                        }
                                        if (dataGridView1.Rows[ii].Cells[jj].ReadOnly != lines[ii].Cells[jj].ReadOnly)
                                        {
                                            replace_rows = true;
                                        }
                                    }
                                    // Tags are first compared with Equals, which for lists is
                                    // reference equality; only different lists are compared
                                    // element by element.
                                    if (!dataGridView1.Rows[ii].Tag.Equals(lines[ii].Tag))
                                    {
                                        //compare tags
                                        List<GridObjectConnector> gpc1 = (List<GridObjectConnector>)dataGridView1.Rows[ii].Tag;
                                        List<GridObjectConnector> gpc2 = (List<GridObjectConnector>)lines[ii].Tag;
                                        if (gpc1.Count != gpc2.Count)
                                        {
                                            replace_rows = true;
                                        }
                                        else
                                        {
                                            for (int jj = 0; jj < gpc1.Count; jj++)
                                            {
                                                GridObjectConnector gpc = gpc1[jj];
                                                if (!gpc.Equals(gpc2[jj]))
                                                {
                                                    replace_rows = true;
                                                }
                                            }
                                        }
                                    }
                                    bool b = selected.ContainsKey(lines[ii]) ? selected[lines[ii]] : false;
                                    if (dataGridView1.Rows[ii].Selected != b)
                                    {
                                        replace_rows = true;
                                    }

                                    if (replace_rows)
                                        break;
                                }
                            }
                        }
                        catch
                        {
                            replace_rows = true;
                        }

                        // With equal row counts the existing rows are overwritten in place and
                        // keep their row objects; otherwise all rows are replaced by the new ones,
                        // and the selection flags are set after they are added.
                        if (replace_rows)
                        {
                            if (dataGridView1.Rows.Count == lines.Count)
                            {
                                for (int ii = 0; ii < lines.Count; ii++)
                                {
                                    // copy lines states
                                    for (int jj = 0; jj < cols.Count; jj++)
                                    {
                                        dataGridView1.Rows[ii].Cells[jj].Value = lines[ii].Cells[jj].Value;
                                        dataGridView1.Rows[ii].Cells[jj].Tag = lines[ii].Cells[jj].Tag;
                                        dataGridView1.Rows[ii].Cells[jj].Style = lines[ii].Cells[jj].Style;
                                        dataGridView1.Rows[ii].Cells[jj].ReadOnly = lines[ii].Cells[jj].ReadOnly;
                                    }
                                    dataGridView1.Rows[ii].Tag = lines[ii].Tag;
                                    if (selected.ContainsKey(lines[ii]))
                                        dataGridView1.Rows[ii].Selected = selected[lines[ii]];
                                    else
                                        dataGridView1.Rows[ii].Selected = false;
                                }
                            }
                            else
                            { 
                                dataGridView1.Rows.Clear();
                                dataGridView1.Rows.AddRange(lines.ToArray());
                                foreach (DataGridViewRow dgvrow in selected.Keys)
                                {
                                    dgvrow.Selected = selected[dgvrow];
                                }
                            }

                            // catch faulty sorted DataGridView without exception if columns do not match due to refreshLists
                            try
                            {
                                // autosort
                                if (sort_order != SortOrder.None)
                                    dataGridView1.Sort(dataGridView1.Columns[sort_column_idx], sort_order == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
                            }
                            catch
                            {
                            }
                        }

                    }
                    else
                    {
                        dataGridView1.Columns.Clear();
                    }

                    // Scroll state is restored through the horizontal offset and the first
                    // displayed row, the latter only when that row still exists.
                    dataGridView1.HorizontalScrollingOffset = scroll_pos.X;
                    if (FirstDisplayedScrollingRowIndex >= 0 && FirstDisplayedScrollingRowIndex < dataGridView1.Rows.Count)
                        dataGridView1.FirstDisplayedScrollingRowIndex = FirstDisplayedScrollingRowIndex;
                    // The current cell is restored only when no row is selected and the old
                    // address is still inside the grid. If the grid has focus, the objects behind
                    // that row get the AnimatedHighlighted state, components only when visible.
                    if (this.dataGridView1.SelectedRows.Count < 1 && current_cell.Y >= 0 && current_cell.X >= 0
                        && current_cell.Y < dataGridView1.Rows.Count && current_cell.X < dataGridView1.ColumnCount)
                    {
                        dataGridView1.CurrentCell =
                            dataGridView1.Rows[current_cell.Y].Cells[current_cell.X];

                        if (this.dataGridView1.Focused)
                        {
                            foreach (GridObjectConnector gpc in (List<GridObjectConnector>)dataGridView1.Rows[current_cell.Y].Tag)
                            {
                                FTCircuit circ = gpc.circ;
                                if (circ != null)
                                {
                                    try
                                    {
                                        FTComponent comp = circ.FindComponent(gpc.id);
                                        if (comp != null)
                                        {
                                            if (comp.GraphProps.visible)
                                                comp.GraphProps._f352f_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                                        }
                                        else
                                        {
                                            FTLine line = circ._ff5a_(gpc.id);
                                            if (line != null)
                                            {
                                                line.GraphProps._f352f_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted);
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                    dataGridView1.ResumeLayout();
                }
                catch
                {
                }

                // Evaluated after the grid is built; CellBeginEdit reads the result to enable the
                // translation table button.
                SharedResources.TranslationIdList cache_settings = SharedResources.GetTranslationIdList(this.ref_circ, this.prj);
                this.bPartsListSettingsFile = cache_settings != null;

                this.ref_circ._f2f46_();
                this.locked = false;

                // Counts the rows now in the grid, which is 0 when no headers were returned.
                return this.dataGridView1.Rows.Count;

            }
            catch
            {
                // error
            }

            return 0;
        }
        //-----------------------------------------------------------
        private void PartsListCtrl_Resize(object sender, System.EventArgs e)
        //-----------------------------------------------------------
        {
            // Keeps the grid filling the control's width and the height below its top offset,
            // which leaves room for the toolbar.
            this.dataGridView1.Width = this.Width;
            this.dataGridView1.Height = this.Height - dataGridView1.Top;
        }
        //-----------------------------------------------------------
        private void PartsListCtrl_Load(object sender, EventArgs e)
        //-----------------------------------------------------------
        {
            // The basket button is hidden unless _f3369_ accepts ProductCatalog; the click handler
            // tests the same flag again.
            if (!SharedResources._f3369_(SharedResources._f3363_.ProductCatalog))
            {
                this.toolStripButtonAddToBasket.Visible = false;
            }
        }
        //-----------------------------------------------------------
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        //-----------------------------------------------------------
        {
            // Writes the edited cell back to every object behind the row and records one undo step
            // per modified circuit. The target attributes are the raw headers in the column's Tag;
            // the new value is the cell's string Tag when present, which after CellEndEdit is the
            // text as typed, otherwise the displayed Value. Read-only cells, header cells and
            // calls while locked are ignored. Afterwards each modified circuit gets its undo
            // record, changed flag, rebuilt export table and refresh, and a deferred
            // position-number change may be offered to the user.
            if (locked)
                return;

            int row_idx = e.RowIndex;
            int col_idx = e.ColumnIndex;

            if (row_idx < 0 || col_idx < 0)
                return;

            if (this.dataGridView1.Rows[row_idx].Cells[col_idx].ReadOnly)
                return;

            // Name of the attribute holding static position numbers, set only when the project
            // evaluates them; changes to it are collected instead of written directly.
            string prop_id = null;
            if (prj != null && prj.StaticPosNo != null && prj.StaticPosNo.EvaluatePosNo)
            {
                prop_id = prj.StaticPosNo.AttributeName;
            }

            List<FTObject> objs = new List<FTObject>();
            string localise_val = null;
            // Circuits changed by this edit in first-change order; each is prepared once and
            // finished after the loop.
            List<FTCircuit> _modified_circs = new List<FTCircuit>(this.dpl.GetObjectCount() + 1);
            try
            {

                List<string> headers;
                // A column without Tag is treated as holding the attribute named by its header
                // text.
                if (dataGridView1.Columns[col_idx].Tag == null)
                {
                    headers = new List<string>();
                    headers.Add(dataGridView1.Columns[col_idx].HeaderText);
                }
                else
                {
                    headers = (List<string>)dataGridView1.Columns[col_idx].Tag;
                }

                // Connection label columns are shown but never written back.
                if (headers.Contains("~TabConnectionLabels"))
                    return;

                string new_val_db = dataGridView1.Rows[row_idx].Cells[col_idx].Value == null ? null : dataGridView1.Rows[row_idx].Cells[col_idx].Value.ToString();

                if (dataGridView1.Rows[row_idx].Cells[col_idx].Tag != null && dataGridView1.Rows[row_idx].Cells[col_idx].Tag is string)
                {
                    new_val_db = (string)dataGridView1.Rows[row_idx].Cells[col_idx].Tag;
                }

                foreach (GridObjectConnector gpc in (List<GridObjectConnector>)dataGridView1.Rows[row_idx].Tag)
                {
                    FTCircuit circ = gpc.circ;
                    if (circ != null)
                    {
                        // Circuits for which _f2f45_ is true are skipped unless this edit already
                        // prepared them.
                        if (!circ._f2f45_ || _modified_circs.Contains(circ))
                        {
                            try
                            {
                                FTComponent comp = circ.FindComponent(gpc.id);
                                // An object missing from its recorded circuit is searched
                                // project-wide; circ switches to the circuit that holds it, so
                                // undo and refresh go there.
                                if (comp == null && prj != null)
                                {
                                    FTCircuit sibling_circ;
                                    comp = prj.FindComponent(gpc.id, out sibling_circ);
                                    if(comp != null)
                                    {
                                        // we need to correct the circuit for other actions
                                        circ = sibling_circ;
                                    }
                                }
                                if (comp != null)
                                {
                                    // found_var persists over all headers of this component: once
                                    // an earlier header matched an attribute, later unmatched
                                    // headers are skipped instead of created.
                                    bool found_var = false;

                                    foreach (string _header_ in headers)
                                    {
                                        string attrib = null;

                                        // The object id header is used directly; any other header
                                        // must equal the name of one of the component's user
                                        // attributes.
                                        if (_header_ == FTConst.ObjectID)
                                            attrib = _header_;
                                        else
                                        {
                                            foreach (FTComponent.ComponentAttribute tag in comp.UserAttributes)
                                            {
                                                if (tag.name == _header_)
                                                {
                                                    found_var = true;
                                                    attrib = _header_;
                                                    break;
                                                }
                                            }

                                            // Changed a not-yet existing attribute cell, then the | ~... should be set instead
                                            try
                                            {
                                                // With user attributes overriding catalog data, a
                                                // user attribute whose reverse-translated name
                                                // equals the translated header also counts as a
                                                // match.
                                                if (this.dpl.user_attribs_override_catalog_data && attrib == null && this.dataGridView1.Tag != null && this.dataGridView1.Tag is SharedResources.LanguageTable)
                                                {
                                                    SharedResources.LanguageTable translations = (SharedResources.LanguageTable)this.dataGridView1.Tag;
                                                    if (translations != null && comp.UserAttributes != null)
                                                    {
                                                        foreach (FTComponent.ComponentAttribute tag in comp.UserAttributes)
                                                        {
                                                            if (translations.ReverseLookup.ContainsKey(tag.name) && translations.ReverseLookup[tag.name] == SharedResources._f343d_(_header_, this.lang, false))
                                                            {
                                                                found_var = true;
                                                                attrib = tag.name;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }

                                            // Unmatched headers create a new attribute only when
                                            // nothing matched before, the value is non-empty and
                                            // this is the column's last header. Example: a column
                                            // tagged [A, B] on a component with neither attribute
                                            // and value "x" writes B only; with A present, A is
                                            // written and B skipped.
                                            if (attrib == null)
                                            {
                                                //if partsnumber was changed which attribute to set now? so test on user changeable fakeattribs as adding index attrib next
                                                if (!found_var)
                                                {
                                                    if (!string.IsNullOrEmpty(new_val_db) && _header_ == headers[headers.Count - 1])
                                                    {
                                                        attrib = _header_;
                                                    }
                                                    else
                                                        continue;
                                                }
                                                else
                                                    continue;
                                            }
                                        }


                                        string attrib_name = attrib;
                                        // Current stored value; for names starting with "~" other
                                        // than the object id, an empty result is retried under the
                                        // translated name, which then becomes the attribute
                                        // written.
                                        string db_val = comp.GetAttributeValue(attrib);

                                        // handle translated back attributes with '~'.
                                        // if no attribute value was found then try with translated name
                                        if (string.IsNullOrEmpty(db_val) && attrib.StartsWith("~") && attrib != FTConst.ObjectID)
                                        {
                                            string translated_attrib = SharedResources._f343d_(attrib, this.lang, false);
                                            db_val = comp.GetAttributeValue(translated_attrib);
                                            if (!string.IsNullOrEmpty(db_val))
                                            {
                                                attrib_name = translated_attrib;
                                            }
                                        }

                                        // if no value was found and is not standard data field, then take the standard field content from designation
                                        if (db_val == null && attrib_name == FTConst.ObjectID)
                                        {
                                            db_val = comp.designation;
                                            if (new_val_db == null || new_val_db.Length < 1)
                                            {

                                                dataGridView1.Rows[row_idx].Cells[col_idx].Value = db_val;
                                                return;
                                            }
                                        }

                                        // Nothing is written when the stored value already equals
                                        // the new one.
                                        if (db_val != new_val_db)
                                        {
                                            // First change in a circuit: _f2f44_(false) and
                                            // _f2fb2_ run once, the latter told whether the old
                                            // value was missing, and the circuit is listed for the
                                            // closing steps.
                                            if (!_modified_circs.Contains(circ))
                                            {
                                                circ._f2f44_(false);
                                                circ._f2fb2_(db_val == null);
                                                _modified_circs.Add(circ);
                                            }

                                            // Designation path: taken when the object id column is
                                            // edited and the old value is the designation itself.
                                            if (db_val == comp.designation && attrib_name == FTConst.ObjectID)
                                            {
                                                //make sure dublicates are checked
                                                foreach (FTComponent comp2 in circ.Components)
                                                {
                                                    if (comp != comp2 && comp2.designation == new_val_db)
                                                    {
                                                        if (MessageBox.Show(SharedResources.TransProg("~QuestionAcceptDuplicatedIdentificationLabel"), AppName,
                                                            MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                                                        {
                                                            // do user intends to set dublicated value - ok continue
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            // keep old value
                                                            new_val_db = comp.designation;
                                                            dataGridView1.Rows[row_idx].Cells[col_idx].Value = new_val_db;
                                                            break;
                                                        }
                                                    }
                                                }

                                                // db_val now holds the old designation so the
                                                // renaming steps below can pair old and new names.
                                                db_val = comp.designation;
                                                comp.designation = new_val_db;

                                                // is new path context?
                                                if (comp.detailed_designation._f39ce_ && new_val_db != null)
                                                {
                                                    try
                                                    {
                                                        comp.detailed_designation._f39ce_ = false; // don't perform undo with reset of detailed designation
                                                        FTComponent.DetailedDesignation detdes = FTComponent.DetailedDesignation.Parse(new_val_db, this.prj, circ, comp.detailed_designation, false);
                                                        if (detdes != null)
                                                        {
                                                            comp.detailed_designation = detdes;
                                                            comp.detailed_designation._f39ce_ = true;
                                                        }

                                                        if( !comp.detailed_designation._f39ce_ )
                                                        {
                                                            FormDetailedDesignation pathwayCtrl = new FormDetailedDesignation(comp, circ, prj, ref_lkb);
                                                            if (pathwayCtrl.ShowDialog() != DialogResult.OK)
                                                            {
                                                                // keep old value
                                                                comp.detailed_designation._f39ce_ = true;
                                                                comp.designation = db_val;
                                                                dataGridView1.Rows[row_idx].Cells[col_idx].Value = db_val;
                                                            }
                                                        }

                                                        if (comp.detailed_designation._f39ce_)
                                                        {
                                                            // user intended to set things in dialog, or accepted things; so lets commit dialog state
                                                            FTCircuit.UpdateDesignations(new FTCircuit.ComponentList<FTComponent>() { { comp } }, circ, prj, out _, null);
                                                            dataGridView1.Rows[row_idx].Cells[col_idx].Value = comp.designation;
                                                        }
                                                    }
                                                    catch { }
                                                }

                                                // also set altdesignation
                                                FTCircuit._f2f50_(circ.Components, db_val, comp.designation);

                                                // also set description if it equals old designation
                                                FTCircuit._f2f50_(circ.Components, circ.description + "." + db_val, circ.description + "." + comp.designation);

                                                // When _f2e71_ accepts the circuit, the circuit tree
                                                // gets the same pair prefixed with the circuit's
                                                // sibling identifier, if it has one.
                                                if (prj != null && prj.circuit_tree != null && prj._f2e71_(circ))
                                                {
                                                    string sibling_prj_identifier = prj.circuit_tree._f4359_(circ);
                                                    if (sibling_prj_identifier != null)
                                                    {
                                                        prj.circuit_tree._f2f50_(sibling_prj_identifier + "." + db_val, sibling_prj_identifier + "." + comp.designation);
                                                    }
                                                }

                                            }
                                            else
                                            {
                                                // keep catalog data of the component in sync
                                                if (attrib_name == FTConst.DKIPartNumber)
                                                {
                                                    comp.DKI.part_nr = new_val_db;
                                                }
                                                else if (attrib_name == FTConst.DKIDescription)
                                                {
                                                    comp.DKI.description = new_val_db;
                                                }

                                                // The previous value, "" when missing, is handed to
                                                // SetAttribute together with the new one.
                                                string cur_val = comp._f3519_(attrib_name);
                                                if (cur_val == null)
                                                    cur_val = "";

                                                // remember localisation change
                                                bool do_localisation_change = true;
                                                // A change of an existing static position number is
                                                // not written here; the object and value are kept
                                                // for the question after the loop, and the last such
                                                // value wins.
                                                if (!string.IsNullOrEmpty(prop_id) && prop_id == attrib_name && !string.IsNullOrEmpty(db_val) && db_val != new_val_db)
                                                {
                                                    objs.Add(comp);
                                                    do_localisation_change = false;
                                                    localise_val = new_val_db;
                                                }

                                                if (do_localisation_change)
                                                {
                                                    // Clearing a plain attribute removes it through
                                                    // _f3516_, while names starting with "~" are set
                                                    // even to an empty value; position numbers are then
                                                    // determined for this component alone.
                                                    if (!attrib_name.StartsWith("~") && (new_val_db == null || new_val_db.Length < 1))
                                                        comp._f3516_(attrib_name);
                                                    else
                                                        comp.SetAttribute(attrib_name, new_val_db, cur_val);
                                                    if (prj != null)
                                                    { 
                                                        prj.DeterminePositionNumbers(new List<FTComponent> { comp }, new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateProjectAdapter(prj));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Lines follow the component steps but match headers only by
                                    // exact user attribute name, with no translated-name match,
                                    // duplicate check or detailed designation.
                                    FTLine line = circ._ff5a_(gpc.id);
                                    if (line != null)
                                    {
                                        foreach (string _header_ in headers)
                                        {
                                            string attrib = null;
                                            {

                                                foreach (FTComponent.ComponentAttribute tag in line.UserAttributes)
                                                {
                                                    if (tag.name == _header_)
                                                    {
                                                        attrib = _header_;
                                                        break;
                                                    }
                                                }

                                                // Unmatched headers create an attribute only for a
                                                // non-empty value in the column's last header.
                                                if (attrib == null)
                                                {
                                                    //if partsnumber was changed which attribute to set now? so test on user changeable fakeattribs as adding index attrib next
                                                    if (!string.IsNullOrEmpty(new_val_db) && _header_ == headers[headers.Count - 1])
                                                    {
                                                        attrib = _header_;
                                                    }
                                                    else
                                                        continue;
                                                }
                                            }

                                            string attrib_name = attrib;
                                            string db_val = line.GetAttributeValue(attrib);

                                            // handle translated back attributes with '~'.
                                            // if no attribute value was found then try with translated name
                                            if (string.IsNullOrEmpty(db_val) && attrib.StartsWith("~") && attrib != FTConst.ObjectID)
                                            {
                                                string translated_attrib = SharedResources._f343d_(attrib, this.lang, false);
                                                db_val = line.GetAttributeValue(translated_attrib);
                                                if (!string.IsNullOrEmpty(db_val))
                                                {
                                                    attrib_name = translated_attrib;
                                                }
                                            }

                                            // if no value was found and is not standard data field, then take the standard field content from designation
                                            if (db_val == null && attrib_name == FTConst.ObjectID)
                                            {
                                                db_val = line.designation;
                                                if (new_val_db == null || new_val_db.Length < 1)
                                                {

                                                    dataGridView1.Rows[row_idx].Cells[col_idx].Value = db_val;
                                                    return;
                                                }
                                            }

                                            if (db_val != new_val_db)
                                            {
                                                if (!_modified_circs.Contains(circ))
                                                {
                                                    circ._f2f44_(false);
                                                    circ._f2fb2_(db_val == null);
                                                    _modified_circs.Add(circ);
                                                }

                                                // Renaming a line only assigns the new designation;
                                                // no other names are updated.
                                                if (db_val == line.designation && attrib_name == FTConst.ObjectID)
                                                {
                                                    db_val = line.designation;
                                                    line.designation = new_val_db;
                                                }
                                                else
                                                {
                                                    // keep catalog data of the line in sync
                                                    if (attrib_name == FTConst.DKIPartNumber)
                                                    {
                                                        line.DKI.part_nr = new_val_db;
                                                    }
                                                    else if (attrib_name == FTConst.DKIDescription)
                                                    {
                                                        line.DKI.description = new_val_db;
                                                    }

                                                    string cur_val = line._f3519_(attrib_name);
                                                    if (cur_val == null)
                                                        cur_val = "";

                                                    // remember localisation change
                                                    bool do_localisation_change = true;
                                                    if (!string.IsNullOrEmpty(prop_id) && prop_id == attrib_name && !string.IsNullOrEmpty(db_val) && db_val != new_val_db)
                                                    {
                                                        objs.Add(line);
                                                        do_localisation_change = false;
                                                        localise_val = new_val_db;
                                                    }

                                                    if (do_localisation_change)
                                                    {
                                                        if (!attrib_name.StartsWith("~") && (new_val_db == null || new_val_db.Length < 1))
                                                            line._f3516_(attrib_name);
                                                        else
                                                            line.SetAttribute(attrib_name, new_val_db, cur_val);
                                                        if (prj != null)
                                                        {
                                                            prj.DeterminePositionNumbers(new List<FTLine> { line }, new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateProjectAdapter(prj));
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                //none
                            }
                        }
                    }
                }

            }
            catch
            {
                //none
            }

            // prj_changed records whether any modified circuit is accepted by _f2e71_, so the
            // project flag is set once at the end.
            bool prj_changed = false;
            if (_modified_circs.Count > 0)
            {
                FTCircuit last_circ = null;

                foreach (FTCircuit circ in _modified_circs)
                {
                    if (prj != null && prj.circuit_tree != null && prj._f2e71_(circ))
                        prj_changed = true;

                    // The first circuit opens its own undo step with -1L; later circuits pass the
                    // first circuit's _f3005_, so one edit spanning several circuits is undone
                    // together.
                    if (last_circ == null)
                    {
                        circ._f3009_("~ActionEditComponentProperties", true, false, -1L, false, false);
                        last_circ = circ;
                    }
                    else
                    {
                        //group multiple consecutive calls together
                        circ._f3009_("~ActionEditComponentProperties", true, false, last_circ._f3005_, false, false);
                    }

                    circ.SetChangedFlag();

                    // The export table is rebuilt from the changed objects before refreshCallBack
                    // runs, so anything reading circ.export_table during or after the callback
                    // sees the new values.
                    circ.export_table = FTCircuit.BuildExportTable(circ.Components, circ, prj, circ.DrawingLayers.Layers, circ.DrawingLayers._f1b44_, null);
                    refreshCallBack(circ, true);
                }

                // Deferred position-number change: after a Yes, AssignUserPositionNumber is tried
                // with the first collected object and the last value; if it fails, the value is
                // written directly to every collected object. Unless the assignment succeeded,
                // position numbers are then determined for all collected objects.
                if (prj != null && prj.StaticPosNo != null && objs.Count > 0)
                {
                    bool in_sync = false;
                    if (MessageBox.Show(prj._f4399_, AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation ) == DialogResult.Yes)
                    {
                        if (prj.AssignUserPositionNumber(objs[0], localise_val, last_circ, new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateProjectAdapter(prj)))
                        {
                            in_sync = true;
                        }
                        else
                        {
                            foreach (FTObject o in objs)
                            {
                                FTComponent comp = o as FTComponent;
                                if (comp != null)
                                    comp.SetAttribute(prop_id, localise_val, comp._f3519_(prop_id));
                                else
                                { 
                                    FTLine line = o as FTLine;
                                    if (line != null)
                                        line.SetAttribute(prop_id, localise_val, line._f3519_(prop_id));
                                }
                            }
                        }
                    }

                    if (!in_sync)
                    {
                        prj.DeterminePositionNumbers(objs.ToArray(), new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateProjectAdapter(prj));
                        // Also after a declined or failed localisation the grid is left unlocked, as
                        // on entry, so refreshes and further edits still reach it.
                        locked = false;
                    }
                }

                // Each circuit prepared with _f2f44_ is closed with _f2f46_ after its undo step
                // and refresh.
                foreach (FTCircuit circ in _modified_circs)
                {
                    circ._f2f46_();
                }
            }

            if (prj_changed)
                prj.SetChangedFlag(null);
        }
        //-----------------------------------------------------------
        private void toolStripButtonProperties_Click(object sender, EventArgs e)
        //-----------------------------------------------------------
        {
            // Looks up the owning component by parts_list_obj_id and passes it with dpl and
            // ref_circ to doPropsCallBack; any exception, such as ref_circ still being null before
            // Setup, is swallowed.
            try
            {
                FTComponent comp = this.ref_circ.FindComponent(parts_list_obj_id);
                this.doPropsCallBack(this.dpl, this, this.ref_circ, comp);
            }
            catch
            {
                //none;
            }
        }
        //-----------------------------------------------------------
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        //-----------------------------------------------------------
        {
            // Copies the grid selection onto the drawing. A fully selected row sets its objects to
            // the Selected state; a row with only some cells selected gives its objects the
            // AnimatedHighlighted underlay instead. locked is held for the run, and
            // updateMenuCallBack is called at the end.
            if (this.locked)
                return;

            this.locked = true;
            try
            {
                // circuits locked for this action, circuits with undo state and circuits that need a refresh
                List<FTCircuit> _locked_circs = new List<FTCircuit>(this.dpl.GetObjectCount() + 1);
                List<FTCircuit> _undo_circs = new List<FTCircuit>(this.dpl.GetObjectCount() + 1);
                List<FTCircuit> _refresh_circs = new List<FTCircuit>(this.dpl.GetObjectCount() + 1);

                Dictionary<long, FTComponent> ht_id2comp = new Dictionary<long, FTComponent>();
                Dictionary<long, FTLine> ht_id2line = new Dictionary<long, FTLine>();

                // First pass: every circuit behind a row is prepared once with _f2f44_, and its
                // components and the lines on their connectors are indexed by id, so the second
                // pass avoids repeated searches.
                foreach (DataGridViewRow row in this.dataGridView1.Rows)
                {
                    foreach (GridObjectConnector gpc in (List<GridObjectConnector>)row.Tag)
                    {
                        FTCircuit c = gpc.circ;

                        if (c._f2f45_ && !_locked_circs.Contains(c))
                        {
                            this.locked = true;
                            return; // at least one circuit does not allow selections, we wont do selections in locked state other then undo/redo/action cancel
                        }

                        if (!_locked_circs.Contains(c))
                        {
                            _locked_circs.Add(c);
                            c._f2f44_(false);

                            foreach (FTComponent comp in c.Components)
                            {
                                ht_id2comp[comp.ID] = comp;
                                foreach (FTConnector conn in comp.GetAllConnectors())
                                {
                                    if (conn.line != null)
                                    {
                                        ht_id2line[conn.line.ID] = conn.line;
                                    }
                                }
                            }
                        }
                    }
                }

                // set new selection
                try
                {
                    foreach (DataGridViewRow row in this.dataGridView1.Rows)
                    {
                        List<GridObjectConnector> gpc = (List<GridObjectConnector>)row.Tag;
                        // row.State carries the Selected flag only for the row as a whole, so cell
                        // selections are checked separately below.
                        FTComponent.ComponentGraphics.DrawState state = ((row.State & DataGridViewElementStates.Selected) != 0) ? FTComponent.ComponentGraphics.DrawState.Selected : FTComponent.ComponentGraphics.DrawState.Normal;
                        FTComponent.ComponentGraphics.SpecialState underlay_state = FTComponent.ComponentGraphics.SpecialState.None;
                        FTLine.LineGraphics.State stateLine = ((row.State & DataGridViewElementStates.Selected) != 0) ? FTLine.LineGraphics.State.Selected : FTLine.LineGraphics.State.Normal;
                        FTLine.LineGraphics.SpecialState underlay_stateLine = FTLine.LineGraphics.SpecialState.None;

                        // A fully selected row keeps the underlay at None, so its objects lose any
                        // animated highlight.
                        if (state != FTComponent.ComponentGraphics.DrawState.Selected)
                        {
                            //if at least one cell in the row is selected, then display as yellow underlay
                            foreach (DataGridViewCell cell in row.Cells)
                            {
                                if (cell.Selected)
                                {
                                    underlay_state = FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted;
                                    underlay_stateLine = FTLine.LineGraphics.SpecialState.AnimatedHighlighted;
                                    break;
                                }
                            }
                        }

                        foreach (GridObjectConnector gp in gpc)
                        {
                            FTCircuit c = gp.circ;
                            if (c != null)
                            {
                                FTComponent comp = ht_id2comp.ContainsKey(gp.id) ? ht_id2comp[gp.id] : null;
                                FTLine line = ht_id2line.ContainsKey(gp.id) ? ht_id2line[gp.id] : null;
                                // Objects missing from the index, for example lines not attached
                                // to any component connector, are searched in the circuit
                                // directly.
                                if (comp == null && line == null)
                                {
                                    comp = c.FindComponent(gp.id);
                                    if (comp == null)
                                        line = c._ff5a_(gp.id);
                                }

                                if (comp != null)
                                {
                                    // A state change is part of the undo record: the circuit's
                                    // _f2fb2_ is called before its first change and the circuit
                                    // goes into _undo_circs.
                                    if (comp.GraphProps.state != state)
                                    {
                                        if (!_undo_circs.Contains(c))
                                        {
                                            c._f2fb2_();
                                            _undo_circs.Add(c);
                                        }
                                        comp.GraphProps.state = state;
                                        comp.SetState(comp.GraphProps.state, FTCircuit.SelectionFilterTypes.All, false, 0, false);
                                    }

                                    // Acts only when the current highlight differs from the wanted
                                    // one: the highlight is cleared and underlay_state applied,
                                    // which is None unless some cell of the row is selected.
                                    // Highlight changes alone only need a refresh.
                                    if (comp.GraphProps._f352d_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted) && underlay_state != FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted ||
                                        !comp.GraphProps._f352d_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted) && underlay_state == FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted)
                                    {
                                        comp.GraphProps._f3530_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                                        comp.GraphProps._f352f_(underlay_state);
                                        if (!_undo_circs.Contains(c) && !_refresh_circs.Contains(c))
                                            _refresh_circs.Add(c);
                                    }
                                }
                                else if (line != null)
                                {
                                    if (line.GraphProps.state != stateLine)
                                    {
                                        if (!_undo_circs.Contains(c))
                                        {
                                            c._f2fb2_();
                                            _undo_circs.Add(c);
                                        }
                                        line.GraphProps.state = stateLine;
                                        line._f353b_(line.GraphProps.state);
                                    }

                                    if (line.GraphProps._f352d_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted) && underlay_stateLine != FTLine.LineGraphics.SpecialState.AnimatedHighlighted ||
                                        !line.GraphProps._f352d_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted) && underlay_stateLine == FTLine.LineGraphics.SpecialState.AnimatedHighlighted)
                                    {
                                        line.GraphProps._f3530_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted);
                                        line.GraphProps._f352f_(underlay_stateLine);
                                        if (!_undo_circs.Contains(c) && !_refresh_circs.Contains(c))
                                            _refresh_circs.Add(c);
                                    }
                                }
                            }
                        }

                    }
                }
                catch
                {
                }

                // Circuits with state changes get an undo step named ~ActionSelectObjects and a
                // refresh; circuits with only highlight changes are refreshed without an undo
                // step.
                foreach (FTCircuit c in _undo_circs)
                {
                    c._f3009_("~ActionSelectObjects", false, false, -1L, false, false);
                    this.refreshCallBack(c, false);
                }

                foreach (FTCircuit c in _refresh_circs)
                {
                    if (!_undo_circs.Contains(c))
                        this.refreshCallBack(c, false);
                }

                // Every circuit prepared in the first pass is closed again with _f2f46_.
                foreach (FTCircuit c in _locked_circs)
                {
                    c._f2f46_();
                }
            }
            catch
            {

            }

            this.locked = false;
            this.updateMenuCallBack();

        } // end of function dataGridView1_SelectionChanged
        //-----------------------------------------------------------
        public void ResetAllHighlighting()
        //-----------------------------------------------------------
        {
            // Makes row selection follow the objects' drawn state and clears animated highlights
            // in circuits that have a selected object. A row becomes selected when any of its
            // objects is drawn Selected; for such an object the other objects of its circuit,
            // reached through components and their connectors, lose AnimatedHighlighted. Rows are
            // selected while locked, so SelectionChanged does not feed the change back.
            if (locked)
                return;

            locked = true;
            try
            {
                // make all graphics upto date
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    bool selected = false;

                    foreach (GridObjectConnector gpc in (List<GridObjectConnector>)row.Tag)
                    {
                        FTCircuit circ = gpc.circ;
                        if (circ != null)
                        {
                            FTComponent comp = circ.FindComponent(gpc.id);
                            if (comp != null)
                            {
                                if (comp.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                                {
                                    // this state never changes, so just make sure underlays are resetted
                                    foreach (FTComponent compLine in circ.Components)
                                    {
                                        if (compLine != comp)
                                        {
                                            compLine.GraphProps._f3530_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                                        }
                                        foreach (FTConnector conn in compLine.GetAllConnectors())
                                        {
                                            if (conn.line != null)
                                            {
                                                conn.line.GraphProps._f3530_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted);
                                            }
                                        }
                                    }
                                    selected = true;
                                }
                            }
                            else
                            {
                                FTLine line = circ._ff5a_(gpc.id);
                                if (line != null)
                                {
                                    if (line.GraphProps.state == FTLine.LineGraphics.State.Selected)
                                    {
                                        // this state never changes, so just make sure underlays are resetted
                                        foreach (FTComponent compLine in circ.Components)
                                        {
                                            compLine.GraphProps._f3530_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                                            foreach (FTConnector conn in compLine.GetAllConnectors())
                                            {
                                                if (conn.line != null && conn.line != line)
                                                {
                                                    conn.line.GraphProps._f3530_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted);
                                                }
                                            }
                                        }
                                        selected = true;
                                    }
                                }
                            }
                        }
                    }
                    row.Selected = selected;
                }
            }
            catch
            {
            }

            locked = false;
        } // end of ResetAllHighLighting function

        //-----------------------------------------------------------
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        //-----------------------------------------------------------
        {
                        
            // Highlights the objects behind the clicked row and, for a button cell, asks for their
            // circuit to be shown. For each connector the circuit's highlights are cleared before
            // that object is highlighted. Circuits for which _f2f45_ is true are skipped unless
            // this click already prepared them with _f2f44_; exceptions are swallowed.
            try
            {
                int rowIndex = e.RowIndex;
                int colIndex = e.ColumnIndex;
                if (rowIndex < 0 || colIndex < 0)
                    return;

                // Circuits this click prepared with _f2f44_, in order; each is refreshed and
                // closed at the end.
                List<FTCircuit> hashCircuit = new List<FTCircuit>(this.dpl.GetObjectCount() + 1);

                List<GridObjectConnector> pass = (List<GridObjectConnector>)dataGridView1.Rows[rowIndex].Tag;
                
                foreach (GridObjectConnector gpc in pass)
                {
                    FTCircuit circ = gpc.circ;
                    if (circ != null)
                    {
                        if (!circ._f2f45_ || hashCircuit.Contains(circ))
                        {
                            if (!hashCircuit.Contains(circ))
                            {
                                circ._f2f44_(false);
                                hashCircuit.Add(circ);
                            }

                            try
                            {
                                // clear high lighting
                                foreach (FTComponent comp in circ.Components)
                                {
                                    comp.GraphProps._f3530_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);

                                    foreach (FTConnector conn in comp.GetAllConnectors())
                                    {
                                        if (conn.line != null)
                                        {
                                            conn.line.GraphProps._f3530_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted);
                                        }
                                    }
                                }

                                // highlight this cell
                                FTComponent component = circ.FindComponent(gpc.id);
                                // A component found only in another circuit of the project: when
                                // the row holds a single object and the click was on the button,
                                // every prepared circuit is closed and gotoCrossReference is
                                // called instead of highlighting.
                                if (component == null && prj != null)
                                {
                                    FTCircuit sibling_circ;
                                    component = prj.FindComponent(gpc.id, out sibling_circ);
                                    if (component != null)
                                    {
                                        circ = sibling_circ;

                                        if (pass.Count == 1 && dataGridView1.Rows[rowIndex].Cells[colIndex] is DataGridViewButtonCell)
                                        {
                                            foreach (FTCircuit c in hashCircuit)
                                                c._f2f46_();
                                            if (this.gotoCrossReference != null)
                                                this.gotoCrossReference(component);
                                            return;
                                        }
                                    }
                                }

                                if (component != null)
                                {
                                    if ( component.GraphProps.visible )
                                        component.GraphProps._f352f_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                                }
                                else
                                {
                                    FTLine line = circ._ff5a_(gpc.id);
                                    if (line != null)
                                    {
                                        line.GraphProps._f352f_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // Closing steps per prepared circuit: refresh, setViewCallBack for button clicks,
                // then _f2f46_.
                foreach (FTCircuit circ in hashCircuit)
                {
                    this.refreshCallBack(circ,false);
                    if (dataGridView1.Rows[rowIndex].Cells[colIndex] is DataGridViewButtonCell)
                        this.setViewCallBack(circ);
                    circ._f2f46_();
                }

            }
            catch
            {
            }
        } // end of dataGridView1_CellClick function

        private void _HeaderColumnIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Rebuilds the column order from display positions and stores it in
            // dpl.partslist_columns. A merged column contributes all raw headers in its Tag and
            // the button column the find-target key. Example: columns tagged [A] and [B, C], the
            // second displayed first, give [B, C, A].
            try
            {
                // store header colum order
                List<string> col_order = new List<string>();

                for (int displayIdx = 0; displayIdx < this.dataGridView1.ColumnCount; displayIdx++)
                {
                    foreach (DataGridViewColumn col in this.dataGridView1.Columns)
                    {
                        if (col.DisplayIndex == displayIdx)
                        {
                            if (col is DataGridViewButtonColumn)
                            {
                                // translated button
                                col_order.Add(FTConst.ColumnHeaderFindTarget);
                            }
                            else
                            {
                                List<string> headers;
                                if (col.Tag == null)
                                {
                                    headers = new List<string>();
                                    headers.Add(col.HeaderText);
                                }
                                else
                                {
                                    headers = (List<string>)col.Tag;
                                }

                                col_order.AddRange(headers);
                            }
                        }
                    }
                }

                // _f2f49_ is set on ref_circ and rl is called with locked true, so the handlers
                // that test locked return early meanwhile.
                this.dpl.partslist_columns = new List<string>(col_order);
                this.ref_circ._f2f49_ = true;
                this.locked = true;
                this.rl(this.ref_circ, true);
                this.locked = false;

            }
            catch
            {
            }
        }

        private void _HeaderColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Any single width change stores the widths of all columns.
            this.ResetColumnWidths();
        }
        //-----------------------------------------------------------
        public void ResetColumnWidths()
        //-----------------------------------------------------------
        {
            // Stores each column's current width under every raw header in its Tag, so headers
            // sharing a column share its width: a column tagged [A, B] and 120 pixels wide stores
            // 120 for both A and B. Entries for headers no longer shown keep their old widths, and
            // the dictionary is created when dpl has none.
            try
            {
                Dictionary<string, int> header_column_width_lookup = this.dpl.parts_list_column_width;

                if (header_column_width_lookup == null)
                    header_column_width_lookup = new Dictionary<string, int>(this.dataGridView1.ColumnCount);

                for (int displayIdx = 0; displayIdx < this.dataGridView1.ColumnCount; displayIdx++)
                {
                    DataGridViewColumn col = this.dataGridView1.Columns[displayIdx];
                    List<string> headers;
                    if (col.Tag == null)
                    {
                        headers = new List<string>();
                        headers.Add(col.HeaderText);
                    }
                    else
                    {
                        headers = (List<string>)col.Tag;
                    }
                    int width = col.Width;

                    foreach (string header in headers)
                    {
                        header_column_width_lookup[header] = width;
                    }
                }

                this.dpl.parts_list_column_width = header_column_width_lookup;
                this.ref_circ._f2f49_ = true;
                this.locked = true;
                this.rl(this.ref_circ, true);
                this.locked = false;

            }
            catch
            {
            }
        }
        //-----------------------------------------------------------
        private void toolStripButtonAddToBasket_Click(object sender, EventArgs e)
        //-----------------------------------------------------------
        {
            // Writes the catalog products of the grid to basket.htm and opens it. The column list
            // is copied first, from the owning component's text box settings when that component
            // exists, otherwise from ref_circ, before addRequiredShoppingBasketAttribs runs; the
            // saved list is written back afterwards and rl is called.
            if (!SharedResources._f3369_(SharedResources._f3363_.ProductCatalog))
                return;

            try
            {
                List<string> org_partslist_columns = null;

                FTComponent comp = this.ref_circ.FindComponent(parts_list_obj_id);
                if (comp != null)
                {
                    if (comp.GraphProps.text_box.PartsListSettings.partslist_columns != null)
                        org_partslist_columns = new List<string>(comp.GraphProps.text_box.PartsListSettings.partslist_columns);
                }
                else if (this.ref_circ.PartsListSettings.partslist_columns != null)
                {
                    org_partslist_columns = new List<string>(this.ref_circ.PartsListSettings.partslist_columns);
                }

                this.addRequiredShoppingBasketAttribs(this, comp, ref_circ);



                XMLInOut xml = new XMLInOut(null);
                List<string[]> lines;
                int col_qty;
                int col_sap;
                int col_number;
                // Only rows passing the product filter are taken; the returned part number column,
                // the two ident columns and the quantity column tell OutputXMLToHTML where to
                // read.
                int col_part_number = GetAllLines(out lines, out col_qty, out col_sap, out col_number, false, true);
                if (lines != null && 
                    xml.OutputXMLToHTML(
                        "basket.htm",
                        lines,
                        col_part_number, 
                        col_sap, 
                        col_number,
                        col_qty))
                {
                    // The relative name resolves against the process's current directory.
                    System.Diagnostics.Process.Start("basket.htm");
                }


                if (comp != null)
                {
                    // The saved list goes back to the same owner it was read from; a list that was
                    // null is restored as null.
                    comp.GraphProps.text_box.PartsListSettings.partslist_columns = org_partslist_columns;
                }
                else
                {
                    this.ref_circ.PartsListSettings.partslist_columns = org_partslist_columns;
                }

                // trigger refresh of partslist GUI
                this.rl(ref_circ, true);

            }
            catch
            {
                // error
            }

        }
        //-----------------------------------------------------------
        public int GetAllLines(out List<string[]> lines, bool only_selected)
        //-----------------------------------------------------------
        {
            // Short form: only the lines, with no product filter and the column indices discarded.
            return GetAllLines(out lines, out var tmp0, out var tmp1, out var tmp2, only_selected, false);
        }
        //-----------------------------------------------------------
        public int GetAllLines(out List<string[]> lines, out int col_qty, out int col_sap, out int col_number, bool only_selected, bool only_zallevia_products)
        //-----------------------------------------------------------
        {
            // Flattens the grid into string arrays in display order, header texts first, then one
            // array per row. The button column is left out and later columns move one place left.
            // Returns the part number column index in that layout, or -1 when none is found or on
            // failure, when lines may be null or partly filled.
            lines = null;
            col_qty = -1;
            col_sap = -1;
            col_number = -1;

            try
            {

                if (dataGridView1 != null)
                {
                    int col_part_number = -1;
                    int col_button = -1;
                    int col_manufacturer = -1;
                    int rows = this.dataGridView1.RowCount;
                    lines = new List<string[]>(rows);

                    // find button column and or explicit position if any
                    int CellCnt = dataGridView1.ColumnCount;
                    // The button column is found by a Tag entry or by header text equal to the
                    // translated find label; its display index becomes the gap to close.
                    for (int cc = 0; cc < CellCnt; cc++)
                    {
                        int disp_idx = dataGridView1.Columns[cc].DisplayIndex;
                        if (dataGridView1.Columns[cc].HeaderCell.Tag != null && ((List<string>)dataGridView1.Columns[cc].Tag).Contains(FTConst.ColumnHeaderFindTarget))
                        {
                            col_button = disp_idx;
                        }
                        else if (dataGridView1.Columns[cc].HeaderText != null && dataGridView1.Columns[cc].HeaderText == SharedResources.TransProg(FTConst.ColumnHeaderFindTarget))
                        { 
                            // translated column text
                            col_button = disp_idx;
                        }
                    }
                    
                    // Example: four columns with the button at display index 1 map display indices
                    // 0, 2 and 3 to 0, 1 and 2 in arrays of length 3.
                    int count = col_button >= 0 ? CellCnt - 1 : CellCnt;
                    string[] lineArray = new string[count];

                    for (int cc = 0; cc < CellCnt; cc++)
                    {
                        int disp_idx = dataGridView1.Columns[cc].DisplayIndex;

                        // shift if a button column was hit
                        if (disp_idx != col_button)
                        {
                            if (col_button >= 0 && disp_idx > col_button)
                                disp_idx--;

                            if (dataGridView1.Columns[cc].HeaderText != null)
                            {
                                // Special columns are found by raw header in Tag or by header text
                                // in the "DE" or "ENUS" translation; col_sap and col_number only
                                // by Tag, and only when the column is not the manufacturer column.
                                if (dataGridView1.Columns[cc].Tag != null && ((List<string>)dataGridView1.Columns[cc].Tag).Contains(FTConst.DKIPartNumber))
                                {
                                    col_part_number = disp_idx;
                                }
                                else if (dataGridView1.Columns[cc].HeaderText == SharedResources._f343d_(FTConst.DKIPartNumber, "DE"))
                                {
                                    col_part_number = disp_idx;
                                }
                                else if (dataGridView1.Columns[cc].HeaderText == SharedResources._f343d_(FTConst.DKIPartNumber, "ENUS"))
                                {
                                    col_part_number = disp_idx;
                                }

                                if (dataGridView1.Columns[cc].Tag != null && ((List<string>)dataGridView1.Columns[cc].Tag).Contains(FTConst.ColumnHeaderNumberOfItems))
                                {
                                    col_qty = disp_idx;
                                }
                                else if (dataGridView1.Columns[cc].HeaderText == SharedResources._f343d_(FTConst.ColumnHeaderNumberOfItems, "DE"))
                                {
                                    col_qty = disp_idx;
                                }
                                else if (dataGridView1.Columns[cc].HeaderText == SharedResources._f343d_(FTConst.ColumnHeaderNumberOfItems, "ENUS"))
                                {
                                    col_qty = disp_idx;
                                }


                                if (dataGridView1.Columns[cc].Tag != null && ((List<string>)dataGridView1.Columns[cc].Tag).Contains(FTConst.DKISupplier))
                                {
                                    col_manufacturer = disp_idx;
                                }
                                else if (dataGridView1.Columns[cc].HeaderText == SharedResources._f343d_(FTConst.DKISupplier, "DE"))
                                {
                                    col_manufacturer = disp_idx;
                                }
                                else if (dataGridView1.Columns[cc].HeaderText == SharedResources._f343d_(FTConst.DKISupplier, "ENUS"))
                                {
                                    col_manufacturer = disp_idx;
                                }
                                else if (dataGridView1.Columns[cc].Tag != null && ((List<string>)dataGridView1.Columns[cc].Tag).Contains(FTConst.DKIIdentCode1))
                                {
                                    col_sap = disp_idx;
                                }
                                else if (dataGridView1.Columns[cc].Tag != null && ((List<string>)dataGridView1.Columns[cc].Tag).Contains(FTConst.DKIIdentCode2))
                                {
                                    col_number = disp_idx;
                                }
                                // The header line holds display texts, with "" for a column
                                // without header text.
                                lineArray[disp_idx] = dataGridView1.Columns[cc].HeaderText;
                            }
                            else
                            {
                                lineArray[disp_idx] = "";
                            }
                        }
                    }

                    lines.Add(lineArray);

                    for (int row = 0; row < rows; row++)
                    {
                        lineArray = new string[count];

                        bool zallevia = false;
                        bool isprodno = false;
                        bool isempty = false;

                        for (int cc = 0; cc < CellCnt; cc++)
                        {
                            int disp_idx = dataGridView1.Columns[cc].DisplayIndex;

                            // shift if a button column was hit
                            if (disp_idx != col_button)
                            {
                                if (col_button >= 0 && disp_idx > col_button)
                                    disp_idx--;

                                // Null cell values become empty strings, so every exported token
                                // is non-null.
                                if (dataGridView1.Rows[row].Cells[cc].Value != null)
                                {
                                    lineArray[disp_idx] = dataGridView1.Rows[row].Cells[cc].Value.ToString();
                                }
                                else
                                {
                                    lineArray[disp_idx] = "";
                                }
                            }

                            // For a basket, a row counts only if its manufacturer contains
                            // "zallevia", or if it has a known part number and no manufacturer.
                            if (only_zallevia_products && this.part_nr_mapping != null)
                            {
                                try
                                {
                                    if (disp_idx == col_part_number)
                                    {
                                        if (dataGridView1.Rows[row].Cells[cc].Value != null)
                                        {
                                            string sVal = dataGridView1.Rows[row].Cells[cc].Value.ToString();
                                            if (!string.IsNullOrEmpty(sVal) && this.part_nr_mapping.ContainsKey(sVal))
                                            {
                                                isprodno = true;

                                                try
                                                {
                                                    if (dataGridView1.Rows[row].Tag is List<GridObjectConnector>)
                                                    {
                                                        List<GridObjectConnector> pagrecs = (List<GridObjectConnector>)dataGridView1.Rows[row].Tag;
                                                        if (pagrecs.Count > 0)
                                                        {
                                                            GridObjectConnector pagrec = pagrecs[0];
                                                            FTObject obj = pagrec.circ._f2fe1_(pagrec.id);
                                                            if (obj is FTComponent)
                                                            {
                                                                FTComponent comp = (FTComponent)obj;
                                                                string manufacturer = comp.GetAttributeValue(FTConst.DKISupplier);
                                                                if (string.IsNullOrEmpty(manufacturer))
                                                                    manufacturer = comp.GetAttributeValue(SharedResources._f343d_(FTConst.DKISupplier, SharedResources.language_program));
                                                                if (string.IsNullOrEmpty(manufacturer))
                                                                    manufacturer = comp.GetAttributeValue(SharedResources._f343d_(FTConst.DKISupplier, "DE"));
                                                                if (string.IsNullOrEmpty(manufacturer))
                                                                    manufacturer = comp.GetAttributeValue(SharedResources._f343d_(FTConst.DKISupplier, "ENUS"));
                                                                // The comparison lowercases the manufacturer first,
                                                                // so the substring matches in any letter case.
                                                                if (string.IsNullOrEmpty(manufacturer))
                                                                    isempty = true;
                                                                else if (manufacturer.ToLower().Contains("zallevia"))
                                                                    zallevia = true;
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    else if (disp_idx == col_manufacturer)
                                    {
                                        if (dataGridView1.Rows[row].Cells[cc].Value != null)
                                        {
                                            string sVal = dataGridView1.Rows[row].Cells[cc].Value.ToString();
                                            if (string.IsNullOrEmpty(sVal))
                                                isempty = true;
                                            else if (sVal.ToLower().Contains("zallevia"))
                                                zallevia = true;
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }

                        // The header line is always kept; only data rows are filtered by selection
                        // and product tests. With the filter on, a row with a mapped part number
                        // and an empty manufacturer is kept, and without a part number mapping no
                        // data row passes.
                        if (only_selected && dataGridView1.Rows[row].Selected == false)
                        { 
                            // dont add rows that are not selected and only selected rows should be used for export
                        }
                        else
                        { 
                            // add all rows for complete table or selected rows for selected ones
                            if (!only_zallevia_products || (zallevia || (isempty && isprodno)) )
                                lines.Add(lineArray);
                        }
                    }

                    return col_part_number;
                }
            }
            catch
            {
            }

            return -1;
        }

        //-----------------------------------------------------------
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        //-----------------------------------------------------------
        {
            doExportCallBack(this, this.ref_circ);
            this.Parent.BringToFront();
        }
        //-----------------------------------------------------------
        private void dataGridView1_Sorted(object sender, EventArgs e)
        //-----------------------------------------------------------
        {
            // Stores the user's sort in dpl as the first raw header of the sorted column and its
            // direction; sorting by the item position column clears the stored sort, since those
            // numbers are rewritten after every sort.
            try
            {
                if (dataGridView1.SortOrder == SortOrder.None)
                {
                    this.dpl.sort_column = null;
                    this.dpl.descending = false;
                }
                else
                {
                    this.dpl.sort_column = ((List<string>)dataGridView1.SortedColumn.Tag)[0];
                    this.dpl.descending = dataGridView1.SortOrder == SortOrder.Descending;

                    if (this.dpl.sort_column == FTConst.ColumnHeaderItemPos)
                    {
                        // remove if sorting column is has same name as parts list numbering column
                        this.dpl.sort_column = null;
                        this.dpl.descending = false;
                    }
                }
            }
            catch
            {
            }


            // update symbol numbers
            int count = 1;
            // Item positions are rewritten 1 to n in the new row order, so the numbers follow the
            // visible order.
            int symbolNumberColIdx = -1;
            int col_idx = 0;
            foreach (DataGridViewColumn _col in dataGridView1.Columns)
            {
                if (_col.Tag != null)
                {
                    if (((List<string>)_col.Tag).Contains(FTConst.ColumnHeaderItemPos))
                    {
                        symbolNumberColIdx = col_idx;
                        break;
                    }
                    else
                        col_idx++;
                }
            }

            if (symbolNumberColIdx >= 0)
            {
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    row.Cells[symbolNumberColIdx].Value = count.ToString();
                    count++;
                }
            }

            // update only the parts list GUI - the list settings are only written back on circuit save or undo manipulation
            if (ref_circ.FindComponent(this.parts_list_obj_id) != null) // check in current circuit, since previous operations might have changed it to another one and may have taken the refreshes into account already
            { 
                // locked stays true while rl runs, so the handlers that test it return early
                // during the call.
                locked = true;
                this.rl(this.ref_circ, true);
                locked = false;
            }
        }
        //-----------------------------------------------------------
        private void dataGridView1_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        //-----------------------------------------------------------
        {
            // Handles the grid's own column sorting. Numeric mode compares the digit strings from
            // FTConvert.StringToDigits; otherwise texts are compared and equal texts fall back to
            // the first object id, a lower id giving -1. Null values count as empty, and Handled
            // makes the grid use SortResult.
            if( this.dpl.numeric_sort )
            { 
                try
                {
                    // Compare by numeric part of string
                    string v1 = e.CellValue1 == null ? "" : e.CellValue1.ToString();
                    string v2 = e.CellValue2 == null ? "" : e.CellValue2.ToString();
                    v1 = FTConvert.StringToDigits(v1);
                    v2 = FTConvert.StringToDigits(v2);
                    // Digit strings are zero-padded to one width and compared as text, so "9"
                    // sorts before "10".
                    e.SortResult = string.Compare(v1, v2);
                    e.Handled = true;
                }
                catch
                {
                }
            }
            else
            {
                // sort by read order
                try
                {
                    string v1 = e.CellValue1 == null ? "" : e.CellValue1.ToString();
                    string v2 = e.CellValue2 == null ? "" : e.CellValue2.ToString();
                    if (v1.Equals(v2))
                    {
                        List<GridObjectConnector> gpc1 = (List<GridObjectConnector>)((DataGridView)sender).Rows[e.RowIndex1].Tag;
                        List<GridObjectConnector> gpc2 = (List<GridObjectConnector>)((DataGridView)sender).Rows[e.RowIndex2].Tag;
                        if (gpc1[0].id == gpc2[0].id)
                            e.SortResult = 0;
                        else
                            e.SortResult = gpc1[0].id < gpc2[0].id ? -1 : +1;
                    }
                    else
                    {
                        e.SortResult = string.Compare(v1, v2);
                    }
                    e.Handled = true;
                }
                catch
                {
                }
            }
        }
        //-----------------------------------------------------------
        public bool ExportToDisk(string file_name, bool header, bool quotation,
            char seperator, bool only_selected, System.Text.Encoding encoding)
        //-----------------------------------------------------------
        {
            // titles are always exported in current org lang
            List<string[]> lines = null;
            // Writes the grid as separated text to file_name, or to the clipboard when the name is
            // null or empty. Each token is followed by the separator, so lines end with it: A and
            // B with ';' and quotes give "A";"B";. The header line is left out when header is
            // false. Returns true once the text is built, even when writing the file failed and a
            // message was shown; false without lines or when building failed.
            this.GetAllLines(out lines, only_selected);
            if (lines != null && lines.Count > 0)
            {

                ArrayList output = new ArrayList();
                try
                {
                    // generate a file array                    
                    int idx = 0;
                    foreach (string[] entry in lines)
                    {
                        if (header || idx > 0)
                        {
                            string buf = "";
                            foreach (string token in entry)
                            {
                                // Environment.NewLine is replaced first so a CR LF pair becomes
                                // one space rather than two.
                                string val = token.Replace(Environment.NewLine, " ");
                                val = val.Replace("\n\r", " ");
                                val = val.Replace("\n", " ");
                                val = val.Replace("\r", " ");

                                if (quotation)
                                {
                                    buf += "\"" + val + "\"" + seperator;
                                }
                                else
                                {
                                    buf += val + seperator;
                                }
                            }
                            output.Add(buf);
                        }
                        idx++;
                    }

                    // write stuff to file
                    if (file_name != null && file_name.Length > 0)
                    {
                        try
                        {
                            System.IO.File.WriteAllLines(file_name, (string[])output.ToArray(typeof(string)), encoding);
                        }
                        catch
                        {
                            MessageBox.Show(file_name + "\n" + SharedResources.TransProg("~MessageFailedToSaveFile"), this.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        // write stuff to clipboard
                        try
                        {
                            DataObject dobj = new DataObject();
                            string s = String.Join("\n", (string[])output.ToArray(typeof(string)));
                            dobj.SetText(s);
                            Clipboard.Clear();
                            // Passing true keeps the text on the clipboard after the application
                            // exits.
                            Clipboard.SetDataObject(dobj, true);
                        }
                        catch { }
                    }

                    return true;
                }
                catch
                {
                    //file is open.
                }

            }

            return false;
        }


        #region parts lists graphics and prints
        /// <summary>The stepwise drawing under the name the exporter calls it by.</summary>
        public bool _f2ebf_(FTCircuit.PartsListConfiguration dpl, string title, Graphics g, ref int colNum, ref int rowNum, Rectangle bounds, double scaling, bool invisible)
        {
            return DrawGraphicsStepwise(dpl, title, g, ref colNum, ref rowNum, bounds, scaling, invisible);
        }

        //-----------------------------------------------------------
        public bool DrawGraphicsStepwise(FTCircuit.PartsListConfiguration dpl, string title,
            Graphics g, ref int colNum, ref int rowNum, Rectangle bounds,
            double scaling, bool invisible)
        //-----------------------------------------------------------
        {
            int blockWidth = bounds.Width;
            int blockHeight = bounds.Height;
            // bounds are unscaled: positions are multiplied by scaling, while blockWidth and
            // blockHeight are scaled only where they meet drawn sizes.
            int left = (int)(bounds.Left * scaling);
            int top = (int)(bounds.Top * scaling);
            double maxWidth = 0;

            // Both spacing factors are stored as offsets and used as 1 plus the offset: galignment
            // multiplies the row height, alignment adds horizontal padding. Example: alignment 0.5
            // gives padding of a quarter of the width of "Wg" on each side of a cell.
            float galignment = 1f + (float)dpl.galignment;
            float alignment = 1f + (float)dpl.alignment;
            double font_size = dpl.font_size;
            // Grid lines are drawn only when line_color is not Transparent; pen stays null
            // otherwise.
            bool line = dpl.line_color != Color.Transparent;
            bool header = dpl.header;


            Pen pen = line ? SharedResources.GetPen(dpl.line_color, scaling) : null;
            SolidBrush brushBackgroundHeader = SharedResources.GetBrush(dpl.header_bg_color);

            try
            {
                double sca_font_size = font_size * scaling;
                Font font = SharedResources.GetFont(g, dpl.font_name, sca_font_size, dpl.font_style);
                // When SharedResources.fromCloud is set the header font is scaled a second time
                // and by 0.8.
                if (SharedResources.fromCloud != null)
                {
                    sca_font_size = sca_font_size * scaling * 0.8;
                }
                Font font_header = SharedResources.GetFont(g, dpl.font_name, sca_font_size, dpl.font_style);
                StringFormat strFormat = new StringFormat();
                strFormat.Alignment = StringAlignment.Near;
                strFormat.LineAlignment = StringAlignment.Near;

                SolidBrush brush = SharedResources.GetBrush(dpl.text_color);

                //get lines
                List<string[]> lines = null;

                // title lines are not drawn for parts lists that are objects in the circuit
                string[] title_lines = dpl.title_lines;
                // Title lines come from dpl, or the title argument when dpl has none; lists owned
                // by a component in the circuit draw no title.
                if (title_lines == null && title != null)
                    title_lines = new string[] { title };
                if (this.parts_list_obj_id >= 0)
                    title_lines = null;

                this.GetAllLines(out lines, false);


                if (lines != null && lines.Count > 0)
                {
                    // Index of the last column; it later shrinks to the last column that fits the
                    // block.
                    int columns = lines[0].Length - 1;
                    int[] colWidth = new int[columns + 1];

                    //get cell size
                    SizeF sizeF = g.MeasureString("Wg", font, blockWidth * 100);
                    int leftOrigin = (int)(bounds.Left * scaling);
                    int wordwidth = (int)((alignment - 1f) * sizeF.Width / 2f);
                    float wordheight = (float)sizeF.Height * galignment;
                    int topOrigin = (int)(bounds.Top * scaling);
                    int wordheighttop = (int)((wordheight - sizeF.Height) / 2f);

                    // does output table lines need show title, main table header etc...
                    bool do_full = header || rowNum < 1;

                    if (do_full)
                    {
                        //draw title
                        if (title_lines != null)
                        {
                            top = topOrigin;

                            foreach (string sTitle in title_lines)
                            {

                                if (!invisible)
                                {
                                    if (SharedResources.global_drawing_cache != null)
                                        SharedResources.global_drawing_cache.AddText(sTitle, font_header, brush,
                                            left + wordwidth,
                                            top + wordheighttop,
                                            strFormat,
                                            g.Transform);
                                    else
                                        g.DrawString(sTitle, font_header, brush, new Point(left + wordwidth, top + wordheighttop), strFormat);
                                }

                                top += (int)wordheight ;
                            }

                            // inform about required space usage
                            blockHeight -= (int)((top - topOrigin) / scaling) ;
                            if (blockHeight <= 0) // dont draw title occupies whole table
                                blockHeight = (int)(wordheight * scaling);

                            // move origin for content
                            topOrigin = top;
                        }
                    }

                    //check if every column exceeds border
                    foreach (string[] entry in lines)
                    {
                        for (int current_row = colNum; current_row <= columns; current_row++)
                        {
                            string buf = entry[current_row];
                            if (buf != null && buf.Length > 0)
                            {
                                SizeF size = g.MeasureString(buf, font, blockWidth * 100);
                                if (size.Width + wordwidth * 2 > colWidth[current_row])
                                {
                                    colWidth[current_row] = (int)(size.Width + wordwidth * 2);
                                }
                            }
                        }
                    }

                    //check to see if a column overflows as table wont fit on one page
                    foreach (string[] entry in lines)
                    {
                        left = leftOrigin;
                        for (int current_row = colNum; current_row <= columns; current_row++)
                        {
                            string buf = entry[current_row];
                            if (buf != null && buf.Length > 0)
                            {
                                SizeF size = g.MeasureString(buf, font, blockWidth * 100);
                                if (left + 2 * wordwidth + size.Width > (blockWidth + bounds.Left) * scaling)
                                {
                                    if (columns > colNum)
                                    {
                                        columns = System.Math.Max(colNum, current_row - 1);
                                    }
                                    break;
                                }
                            }
                            left += colWidth[current_row];
                        }
                    }

                    //get total width
                    foreach (string[] entry in lines)
                    {
                        left = leftOrigin;
                        for (int current_row = colNum; current_row <= columns; current_row++)
                        {
                            string buf = entry[current_row];
                            if (buf != null && buf.Length > 0)
                            {
                                SizeF size = g.MeasureString(buf, font, blockWidth * 100);
                                if (left + 2 * wordwidth + size.Width > maxWidth)
                                {
                                    maxWidth = left + 2 * wordwidth + size.Width;
                                }
                            }
                            left += colWidth[current_row];
                        }
                    }

                    int rows = (int)System.Math.Min(lines.Count, rowNum + blockHeight * scaling / wordheight) - 1;
                    if (rows < rowNum)
                        return false;


                    if (do_full)
                    {
                        if (!invisible)
                        {
                            //draw header color
                            if (SharedResources.global_drawing_cache != null)
                                SharedResources.global_drawing_cache.AddRectangle(brushBackgroundHeader, 
                                    new Rectangle((int)(bounds.Left * scaling), topOrigin, (int)maxWidth, (int)wordheight));
                            else
                                g.FillRectangle(brushBackgroundHeader, new Rectangle((int)(bounds.Left * scaling), topOrigin, (int)maxWidth, (int)wordheight));
                        }
                    }

                    top = topOrigin;

                    // stroke table rec
                    if (line && !invisible)
                    {
                        // draw the top of the table
                        // anchor: upper left corner
                        if (SharedResources.global_drawing_cache != null)
                        {
                            SharedResources.global_drawing_cache.AddLine(pen,
                                new Point((int)(bounds.Left * scaling), top),
                                new Point((int)maxWidth, top));
                        }
                        else
                        {
                            g.DrawLine(pen, new Point((int)(bounds.Left * scaling), top),
                                            new Point((int)maxWidth, top));
                        }
                    }

                    // repeat the table header on following blocks
                    int firstline = rowNum;
                    if (header && rowNum > 0)
                    {
                        firstline--;

                        if (rows >= firstline + blockHeight * scaling / wordheight - 1)
                        {
                            rows--;
                        }
                    }

                    // outputs the lists
                    for (int current_line = firstline; current_line <= rows; current_line++)
                    {
                        string[] entry = lines[current_line];
                        if (header && current_line == firstline)
                        {
                            entry = lines[0];
                        }


                        left = leftOrigin;
                        for (int current_row = colNum; current_row <= columns; current_row++)
                        {
                            string buf = entry[current_row];
                            if (buf != null && buf.Length > 0)
                            {
                                if (!invisible)
                                {
                                    if (SharedResources.global_drawing_cache != null)
                                        SharedResources.global_drawing_cache.AddText(buf, font_header, brush,
                                            left + wordwidth,
                                            top + wordheighttop,
                                            strFormat,
                                            g.Transform);
                                    else
                                        g.DrawString(buf, font_header, brush, new Point(left + wordwidth, top + wordheighttop), strFormat);
                                }
                            }
                            left += colWidth[current_row];
                        }

                        // Each row moves top down by one row height and, with grid lines, gets a
                        // rule beneath it.
                        top = top + (int)wordheight;
                        if (line && !invisible)
                        {
                            if (SharedResources.global_drawing_cache != null)
                            {
                                SharedResources.global_drawing_cache.AddLine(pen,
                                    new Point((int)(bounds.Left * scaling), top),
                                    new Point((int)maxWidth, top));
                            }
                            else
                            {
                                g.DrawLine(pen, new Point((int)(bounds.Left * scaling), top),
                                        new Point((int)maxWidth, top));
                            }
                        }
                    }


                    // Vertical rules at the left of each column in this block, plus a right border
                    // at maxWidth when the last column ends at or before it.
                    if (line)
                    {
                        left = leftOrigin;
                        for (int current_row = colNum; current_row <= columns; current_row++)
                        {

                            if (!invisible)
                            {
                                if (SharedResources.global_drawing_cache != null)
                                {
                                    SharedResources.global_drawing_cache.AddLine(pen,
                                        new Point(left, topOrigin),
                                        new Point(left, top));
                                }
                                else
                                {
                                    g.DrawLine(pen, new Point(left, topOrigin), new Point(left, top));
                                }
                            }
                            left += colWidth[current_row];
                        }
                        if (left <= maxWidth)
                        {
                            if (!invisible)
                            {
                                if (SharedResources.global_drawing_cache != null)
                                {
                                    SharedResources.global_drawing_cache.AddLine(pen,
                                        new Point((int)maxWidth, topOrigin),
                                        new Point((int)maxWidth, top));
                                }
                                else
                                {
                                    g.DrawLine(pen, new Point((int)maxWidth, topOrigin), new Point((int)maxWidth, top));
                                }
                            }
                        }

                    }

                    // Advance: the next block starts after the last drawn column; once every
                    // column is drawn, colNum returns to 0 and rowNum moves past the drawn rows.
                    // Example: 10 columns with 0 to 5 drawn give colNum 6 and the same rowNum;
                    // drawing 6 to 9 next gives colNum 0 and rowNum rows + 1.
                    colNum = (columns + 1);
                    if (colNum >= lines[0].Length)
                    {
                        colNum = 0;
                        rowNum = rows + 1;
                        if (rowNum > lines.Count - 1)
                        {
                            return false;
                        }
                    }

                    return true;

                }
            }
            catch
            {
            }

            return false;
        }
        #endregion

        #region parts lists graphics and prints
        //-----------------------------------------------------------
        public bool isPartslistEditing
        //-----------------------------------------------------------
        {
            get
            {
                // True between CellBeginEdit and CellEndEdit.
                return this.b_partslist_editing;
            }
        }

        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Puts the stored, untranslated text from the cell's Tag back into Value so the editor
            // shows it, and clears the Tag; the translation table button becomes available only
            // when Setup found a translation id list.
            this.b_partslist_editing = true;

            // make sure values are untranslated
            try
            {
                if (this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag != null && this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag is string)
                {
                    string sVal = (string)this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag;
                    this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag = null;
                    this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = sVal;
                }

                // translation table only available with user parts list settings
                this.toolStripButtonTransTable.Enabled = this.bPartsListSettingsFile;
            }
            catch
            {
            }
        }

        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {

            // Finishes an edit. Object id and static position number columns return here
            // unchanged; for text cells the typed text is kept in Tag and the displayed Value is
            // reverse-translated when the translation table knows it. locked is true while Value
            // changes, so the CellValueChanged raised by that assignment returns early; the
            // handler is called directly once locked is cleared and writes the Tag text.
            this.b_partslist_editing = false;

            try
            {
                this.locked = true;

                bool bTranslationEndUse = false;
                this.toolStripButtonTransTable.Enabled = false;

                int col_idx = e.ColumnIndex;

                string sAttrib = this.dataGridView1.Columns[col_idx].Tag == null ? this.dataGridView1.Columns[col_idx].HeaderText : ((List<string>)this.dataGridView1.Columns[col_idx].Tag)[0];
                if (sAttrib == FTConst.ObjectID)
                {
                    this.locked = false;
                    return;
                }

                string prop_id = null;
                if (prj != null && prj.StaticPosNo != null && prj.StaticPosNo.EvaluatePosNo)
                {
                    prop_id = prj.StaticPosNo.AttributeName;
                    if (sAttrib == prop_id)
                    {
                        this.locked = false;
                        return;
                    }
                }

                // Only text cells are handled; other cells just get their background reset below.
                if (this.dataGridView1.Rows[e.RowIndex].Cells[col_idx] is DataGridViewTextBoxCell)
                {

                    // remember old value as tag for easy rollback
                    this.dataGridView1.Rows[e.RowIndex].Cells[col_idx].Tag = this.dataGridView1.Rows[e.RowIndex].Cells[col_idx].Value;

                    // translation only for non creator fields
                    if (this.dataGridView1.Tag != null && this.dataGridView1.Tag is SharedResources.LanguageTable)
                    {
                        SharedResources.LanguageTable translations = (SharedResources.LanguageTable)this.dataGridView1.Tag;
                        if (translations != null)
                        {
                            string text = (string)this.dataGridView1.Rows[e.RowIndex].Cells[col_idx].Value;
                            //test displayed value first
                            if (text != null && translations.ReverseLookup.ContainsKey(text))
                            {
                                this.dataGridView1.Rows[e.RowIndex].Cells[col_idx].Value = translations.ReverseLookup[text];
                                bTranslationEndUse = true;
                            }
                        }
                    }
                }


                // The Info background marks a displayed translation; otherwise the default
                // background returns.
                if (bTranslationEndUse)
                    this.dataGridView1.Rows[e.RowIndex].Cells[col_idx].Style.BackColor = Color.FromKnownColor(KnownColor.Info);
                else
                    this.dataGridView1.Rows[e.RowIndex].Cells[col_idx].Style.BackColor = this.dataGridView1.DefaultCellStyle.BackColor;

                this.locked = false;

                // trigger table updates
                this.dataGridView1_CellValueChanged(sender, e);
            }
            catch
            {
            }

        }

        private void toolStripButtonTransTable_Click(object sender, EventArgs e)
        {
            // Opens the translation table dialog, built from the circuit's translation table when
            // there is one, otherwise from its translation id list. An accepted non-empty choice
            // replaces the editor's text while a cell is still being edited, and a changed table
            // is reported through setChangedFlagCallBack.
            try
            {
                FTSearchListCtrl.TransTableDlg dlg = null;

                SharedResources.LanguageTable _transtable = SharedResources.GetTranslationTable(this.ref_circ, this.prj);
                if (_transtable != null)
                {
                    dlg = new FTSearchListCtrl.TransTableDlg(_transtable, this.lang, this.lib_dlg);
                }
                else
                {
                    SharedResources.TranslationIdList cache_settings = SharedResources.GetTranslationIdList(this.ref_circ, this.prj);
                    if (cache_settings != null)
                    {
                        dlg = new FTSearchListCtrl.TransTableDlg(cache_settings, this.lib_dlg, null);
                    }
                }

                if (dlg != null)
                {
                    if (dlg.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(dlg.str) && this.dataGridView1.EditingControl != null)
                    {
                        this.dataGridView1.EditingControl.Text = dlg.str;
                    }

                    if (this.setChangedFlagCallBack != null && dlg.changed)
                    {
                        this.setChangedFlagCallBack();
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        //-----------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //-----------------------------------------------------------
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartsListControl));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonProperties = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonTransTable = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAddToBasket = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1});
            this.dataGridView1.Location = new System.Drawing.Point(0, 28);
            this.dataGridView1.MinimumSize = new System.Drawing.Size(50, 50);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(627, 335);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this._HeaderColumnIndexChanged);
            this.dataGridView1.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this._HeaderColumnWidthChanged);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            this.dataGridView1.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView1_SortCompare);
            this.dataGridView1.Sorted += new System.EventHandler(this.dataGridView1_Sorted);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonProperties,
            this.toolStripSeparator1,
            this.toolStripButtonTransTable,
            this.toolStripSeparator4,
            this.toolStripButtonExport,
            this.toolStripSeparator3,
            this.toolStripButtonAddToBasket});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.ShowItemToolTips = false;
            this.toolStrip1.Size = new System.Drawing.Size(630, 25);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonProperties
            // 
            this.toolStripButtonProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonProperties.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonProperties.Image")));
            this.toolStripButtonProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonProperties.Name = "toolStripButtonProperties";
            this.toolStripButtonProperties.Size = new System.Drawing.Size(108, 22);
            this.toolStripButtonProperties.Text = "~ButtonProperties";
            this.toolStripButtonProperties.Click += new System.EventHandler(this.toolStripButtonProperties_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonTransTable
            // 
            this.toolStripButtonTransTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonTransTable.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTransTable.Image")));
            this.toolStripButtonTransTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTransTable.Name = "toolStripButtonTransTable";
            this.toolStripButtonTransTable.Size = new System.Drawing.Size(172, 22);
            this.toolStripButtonTransTable.Text = "~ButtonShowTranslationTable";
            this.toolStripButtonTransTable.Click += new System.EventHandler(this.toolStripButtonTransTable_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonExport.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonExport.Image")));
            this.toolStripButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new System.Drawing.Size(103, 22);
            this.toolStripButtonExport.Text = "~ButtonDoExport";
            this.toolStripButtonExport.Click += new System.EventHandler(this.toolStripButtonExport_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonAddToBasket
            // 
            this.toolStripButtonAddToBasket.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddToBasket.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddToBasket.Image")));
            this.toolStripButtonAddToBasket.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddToBasket.Name = "toolStripButtonAddToBasket";
            this.toolStripButtonAddToBasket.Size = new System.Drawing.Size(149, 22);
            this.toolStripButtonAddToBasket.Text = "~ButtonAddToWebBasket";
            this.toolStripButtonAddToBasket.Click += new System.EventHandler(this.toolStripButtonAddToBasket_Click);
            // 
            // PartsListCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.dataGridView1);
            this.Name = "PartsListCtrl";
            this.Size = new System.Drawing.Size(630, 363);
            this.Load += new System.EventHandler(this.PartsListCtrl_Load);
            this.Resize += new System.EventHandler(this.PartsListCtrl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Struct
        //---------------------------------------------------------------
        private struct GridObjectConnector
        {
            //-----------------------------------------------------------
            public long id;
            /// <summary>
            /// Circuit the id was collected from; equality compares it by reference, so the same id
            /// in two circuits gives two different connectors.
            /// </summary>
            public FTCircuit circ;
            //-----------------------------------------------------------
            public GridObjectConnector(long id, FTCircuit c)
            {
                this.id = id;
                circ = c;
            }
            //-----------------------------------------------------------
            public override bool Equals(object obj)
            {
                // Setup compares connector lists with this method; two connectors are equal when
                // both the id and the circuit reference match.
                GridObjectConnector gpc = (GridObjectConnector)obj;
                if (id != gpc.id)
                    return false;
                if (circ != gpc.circ)
                    return false;
                return true;
            }
            //-----------------------------------------------------------
            public override int GetHashCode()
            {
                // Hash from the id alone, consistent with Equals because equal connectors share an
                // id: the cast keeps the low 32 bits and the modulo only maps int.MaxValue to 0.
                // Example: id 5 gives 5.
                return ((int)id % int.MaxValue);
            }
        }
        #endregion

        #region MyRowComparer
        //---------------------------------------------------------------
        public class MyRowComparer : IComparer<DataGridViewRow>
        //---------------------------------------------------------------
        {
            /// <summary>
            /// Index into each row's cells of the column to sort on.
            /// </summary>
            int idx;
            bool descending;
            bool numeric;

            //-----------------------------------------------------------
            public MyRowComparer(int index, bool descending, bool numeric)
            {
                idx = index;
                this.descending = descending;
                this.numeric = numeric;
            }
            //-----------------------------------------------------------
            public int Compare(DataGridViewRow x, DataGridViewRow y)
            {
                // Values compare as text, reduced to digits by FTConvert.StringToDigits in numeric
                // mode, with a null result taken as empty.
                string sParam1 = x.Cells[idx].Value.ToString();
                string sParam2 = y.Cells[idx].Value.ToString();

                if (this.numeric)
                {
                    sParam1 = FTConvert.StringToDigits(sParam1);
                    sParam2 = FTConvert.StringToDigits(sParam2);
                }

                if (sParam1 == null) sParam1 = "";
                if (sParam2 == null) sParam2 = "";

                // Equal texts are ordered by the id of each row's first object, lower first when
                // ascending and higher first when descending, so the order is repeatable; the same
                // id gives 0.
                if (sParam1.Equals(sParam2))
                {
                    List<GridObjectConnector> gpc1 = (List<GridObjectConnector>)x.Tag;
                    List<GridObjectConnector> gpc2 = (List<GridObjectConnector>)y.Tag;
                    if (gpc1[0].id == gpc2[0].id)
                        return 0;
                    if (descending)
                    {
                        if (gpc1[0].id <= gpc2[0].id)
                            return 1;
                        else
                            return -1;
                    }
                    else
                    {
                        if (gpc1[0].id >= gpc2[0].id)
                            return 1;
                        else
                            return -1;
                    }
                }

                // string.Compare uses the current culture; descending order negates its result.
                if (descending)
                    return string.Compare(sParam1, sParam2) * -1;
                else
                    return string.Compare(sParam1, sParam2);
            }
        }
        #endregion

    }
    #endregion

} // end of namespace partslistCtrl
