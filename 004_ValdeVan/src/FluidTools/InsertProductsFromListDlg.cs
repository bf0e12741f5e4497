/*
 * Runs a dialog that lists the symbol attribute records passed in, lets the user tick which ones
 * to insert, and lets them choose for each record which symbol domains to use through one shared
 * SymbolPreview panel. FillDataGridView builds one row per record and per cluster member, and tags
 * each row with its record. Load then gives every row an entry in selections and applies the
 * default domains to all rows through ApplyCheckBoxesToList. Selecting a row, toggling a domain
 * checkbox or a preview event writes the preview's current selection back into selections for that
 * row, while the locked flag silences these handlers whenever code moves the grid selection or
 * sets checkboxes itself. On OK, ticked rows that have a selection become the caller's results,
 * and the window geometry is saved to options.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
    public partial class InsertProductsFromListDlg : Form
    {
        // items selected
        public List<MainFrame._SymbolAttributes7> SelectedItems = new List<MainFrame._SymbolAttributes7>();
        // item with symbols selected for insert

        public Dictionary<MainFrame._SymbolAttributes7, List<GalriVia.XMLInOut._BlockSelections._DomainSelection>> SelectedSymbolDomains = new Dictionary<MainFrame._SymbolAttributes7, List<GalriVia.XMLInOut._BlockSelections._DomainSelection>>();

        /// <summary>
        /// Input records; each one yields one grid row, plus one extra row for each of its
        /// ClusterItems.
        /// </summary>
        private MainFrame._SymbolAttributes7[] list;
        string lang;

        MainFrame.Options7 options;

        /// <summary>
        /// Re-entrancy guard. While it is true, UpdatePreview, UpdateDomainCheckBoxes,
        /// SymbolTypeClickHandler and dataGridView1_ColumnHandler return early, so code can move
        /// the selection, set checkboxes or restore column layout without those changes feeding
        /// back into selections or options.
        /// </summary>
        bool locked;
        int _SelectedListIndex = -1;

        SymbolPreview _SymbolPreview;
        private byte[] _ImgDatabaseData;
        MainFrame _Parent;
        Logic7 _Logic;

        /// <summary>
        /// Not assigned anywhere in this class; AutoInsertTimer_Tick is written as the handler that
        /// would run when it fires.
        /// </summary>
        private System.Windows.Forms.Timer _AutoInsertTimer;

        /// <summary>
        /// Maps every row's record to the shared list for its cluster. The head item is always at
        /// index 0 and is followed by its ClusterItems; a record without cluster items maps to a
        /// one-element list.
        /// </summary>
        private Dictionary<MainFrame._SymbolAttributes7, List<MainFrame._SymbolAttributes7>> Clusters = new Dictionary<MainFrame._SymbolAttributes7, List<MainFrame._SymbolAttributes7>>();
        /// <summary>
        /// Per-row domain selection as last read back from the preview. Rows without an entry are
        /// skipped by ApplyCheckBoxesToList, produce no tooltip symbols and are left out of the OK
        /// result.
        /// </summary>
        private Dictionary<MainFrame._SymbolAttributes7, List<GalriVia.XMLInOut._BlockSelections._DomainSelection>> selections = new Dictionary<MainFrame._SymbolAttributes7, List<GalriVia.XMLInOut._BlockSelections._DomainSelection>>();

        private string sym_name;

        private bool _OpenMFSortierung;


        private int _ColumnHoverIndex = -1;
        private int _RowHoverIndex = -1;
        /// <summary>
        /// Tooltip is a row of square symbol images of this height; for example a dpi_scale of 1.5
        /// gives round(192.0) = 192 pixels.
        /// </summary>
        private int _ToolTipHeight = (int)Math.Round(128 * GalriVia.SharedResources.dpi_scale);
        /// <summary>
        /// Set per hovered cell: the height times the number of symbols to draw, or 0 so that the
        /// Popup handler keeps the default text tooltip size.
        /// </summary>
        private int _ToolTipWidth;

        /// <summary>
        /// Positions of the fixed columns, in the order FillDataGridView creates them; index 0
        /// holds the item count. Changing the order of the CreateColumn calls means changing these
        /// too.
        /// </summary>
        int _PartNrColumnIndex = 1;
        int _OrgNrColumnIndex = 2;
        int _SymColumnIndex = 3;
        int _ArticleNrIndex = 4;
        int _DesignationIndex = 5;

        public InsertProductsFromListDlg(MainFrame._SymbolAttributes7[] _list, string _lang, MainFrame _parent, Logic7 _logic)
        {
            // Translation must run after InitializeComponent, because it works on the controls
            // that method creates.
            InitializeComponent();
            GalriVia.SharedResources.TranslateControls(this);
            // The help button is given a handler that cancels the close it would otherwise cause
            // and opens help instead.
            GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp, buttonHelp_CloseDialogIfHelpButtonClicked_Click);

            list = _list;
            lang = _lang;
            _Parent = _parent;
            options = _Parent.options;
            _Logic = _logic;

            // Without the FluidDrawV7 licence the whole domain group is hidden; this includes the
            // apply button, so the user cannot change domains by hand.
            if (!GalriVia.SharedResources.check_licences(GalriVia.SharedResources.EnumModules.FluidDrawV7))
            {
                groupBox1.Visible = false;
            }

        }

        /// <summary>
        /// Inserts everything without user input: it selects all symbols in the preview, ticks all
        /// rows (cluster heads only), builds the result as OK does, and closes with OK. Any
        /// exception is swallowed, and the dialog then stays open.
        /// </summary>
        private void AutoInsertTimer_Tick(object state, EventArgs myEventArgs)
        {
            try
            {
                _SymbolPreview.SelectAll();
                buttonSelectAll_Click(buttonSelectAll, new EventArgs());
                ButtonOK_Click(ButtonOK, new EventArgs());
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Prepares symbol data and the image database, restores the saved window geometry, fills
        /// the grid and then seeds selections so that every row starts with the default domains.
        /// </summary>
        private void InsertProductsFromListDlg_Load(object sender, EventArgs e)
        {
            _Parent.logic.CreateFdD7Symbols();

            // The image database is only needed when there is no part document. The shared copy is
            // preferred, and img.db in the install directory is read only when no shared copy is
            // held.
            if (GalriVia.SharedResources.PartDocument == null)
            {
                _ImgDatabaseData = GalriVia.SharedResources.ImgDatabaseData;
                if (_ImgDatabaseData == null)
                {
                    _ImgDatabaseData = GalriVia.XMLInOut.ReadCatalogDbFromFile(System.IO.Path.Combine(GalriVia.SharedResources.InstallDir, @"img.db"), null);
                }
            }

            int x = Location.X;
            int y = Location.Y;
            int width = Size.Width;
            int height = Size.Height;
            bool maximized = options.InsertProductsFromListDlgMaximized;

            // A stored coordinate of -65535 or lower counts as "not saved", and the form keeps its
            // designer value; for example X = -65535 leaves Location.X unchanged, while X = 40
            // moves the form to 40.
            if (options.insert_list_window_location.X > -65535)
            {
                x = options.insert_list_window_location.X;
            }
            if (options.insert_list_window_location.Y > -65535)
            {
                y = options.insert_list_window_location.Y;
            }
            if (options.insert_list_window_size.Width > -65535)
            {
                width = options.insert_list_window_size.Width;
            }
            if (options.insert_list_window_size.Height > -65535)
            {
                height = options.insert_list_window_size.Height;
            }

            Size = new Size(width, height);
            // The saved position is passed through EnsureOnScreen, so a location stored on a
            // screen that is no longer attached does not hide the dialog.
            Location = GalriVia.ScreenHelper.EnsureOnScreen(new Point(x, y));
            if (maximized)
            {
                WindowState = FormWindowState.Maximized;
            }

            FillDataGridView();

            try
            {
                List<MainFrame._SymbolAttributes7> previewList = new List<MainFrame._SymbolAttributes7>();
                if (dataGridView1.Rows.Count > 0)
                {
                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        // Row 0 is skipped here and handled after the loop. Each of the other rows
                        // is made current under lock, so SelectionChanged does not preview it, and
                        // it gets an empty selection list, which makes it eligible for
                        // ApplyCheckBoxesToList.
                        if (row.Index > 0)
                        {
                            MainFrame._SymbolAttributes7 dbs = (MainFrame._SymbolAttributes7)row.Tag;
                            if (!selections.ContainsKey(dbs))
                            {
                                locked = true;
                                dataGridView1.ClearSelection();
                                row.Selected = true;
                                dataGridView1.CurrentCell = row.Cells[0];
                                locked = false;

                                previewList.Add(dbs);
                                selections.Add(dbs, new List<GalriVia.XMLInOut._BlockSelections._DomainSelection>());
                            }
                        }
                    }

                    locked = true;
                    dataGridView1.ClearSelection();
                    DataGridViewRow first_row = dataGridView1.Rows[0];
                    first_row.Selected = true;
                    dataGridView1.CurrentCell = first_row.Cells[0];
                    locked = false;

                    // The first row goes last, so it is the one left selected. UpdatePreview(list)
                    // shows all collected records; the single-record call then shows row 0 and
                    // stores its selection, creating its entry in selections.
                    // UpdateDomainCheckBoxes and ApplyCheckBoxesToList would skip row 0 without
                    // that entry.
                    MainFrame._SymbolAttributes7 first_dbs = (MainFrame._SymbolAttributes7)first_row.Tag;
                    previewList.Add(first_dbs);
                    UpdatePreview(previewList);
                    UpdatePreview(first_dbs, true);
                    UpdateDomainCheckBoxes(first_dbs);
                    ApplyCheckBoxesToList(true);
                }
            }
            catch { }

            // Read by ShowItem calls made from now on; it is false for all of them, since no shown
            // code sets it back to true.
            _OpenMFSortierung = false;
        }

        /// <summary>
        /// Rebuilds the columns and rows from list and then restores the saved column widths and
        /// order. The whole method runs under lock, so the ColumnWidthChanged and
        /// ColumnDisplayIndexChanged events raised during the restore do not overwrite the saved
        /// layout in options.
        /// </summary>
        private void FillDataGridView()
        {
            locked = true;
            dataGridView1.Columns.Clear();

            int columnCount = 0;
            // Maps a column key (its untranslated title or attribute id) to its index; it decides
            // which attribute values land in which cell.
            Dictionary<string, int> header = new Dictionary<string, int>();
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            columns.Add(CreateColumn(ref columnCount, "~DKIAmountOfItems", lang, header));
            columns.Add(CreateColumn(ref columnCount, GalriVia.FTConst.PartNr, lang, header));
            columns.Add(CreateColumn(ref columnCount, GalriVia.FTConst.CompOriginNr, lang, header));
            columns.Add(CreateColumn(ref columnCount, GalriVia.FTConst.SymbolName, lang, header));
            columns.Add(CreateColumn(ref columnCount, "~LabelProductDataBase", lang, header));
            columns.Add(CreateColumn(ref columnCount, "~ObjectID", lang, header));
            columns.Add(CreateColumn(ref columnCount, GalriVia.FTConst.TypeNr, lang, header));
            columns.Add(CreateColumn(ref columnCount, GalriVia.FTConst.CatalogProperty1, lang, header));
            columns.Add(CreateColumn(ref columnCount, GalriVia.FTConst.CatalogProperty2, lang, header));
            columns.Add(CreateColumn(ref columnCount, GalriVia.FTConst.CatalogProperty3, lang, header));
            columns.Add(CreateColumn(ref columnCount, GalriVia.FTConst.CatalogProperty4, lang, header));
            columns.Add(CreateColumn(ref columnCount, GalriVia.FTConst.CatalogProperty5, lang, header));

            // Adds one column for each distinct attribute key found across all records. The key is
            // the attribute's id, or its name when the id is null. The ContainsKey check keeps a
            // key that is already a fixed column, or that repeats across records, from throwing in
            // header.Add.
            foreach (MainFrame._SymbolAttributes7 sym in list)
            {
                if (sym.attribs != null)
                {
                    foreach (GalriVia.FTComponent.ComponentAttribute attr in sym.attribs)
                    {
                        string key = attr.id != null ? attr.id : attr.name;
                        if (!header.ContainsKey(key))
                        {
                            columns.Add(CreateColumn(ref columnCount, key, lang, header));
                        }
                    }
                }
                if (sym.additional_attribs != null)
                {
                    foreach (GalriVia.FTComponent.ComponentAttribute attr in sym.additional_attribs)
                    {
                        string key = attr.id != null ? attr.id : attr.name;
                        if (!header.ContainsKey(key))
                        {
                            columns.Add(CreateColumn(ref columnCount, key, lang, header));
                        }
                    }
                }
            }

            // The tick-box column is always the last column by index, at n - 1; every handler
            // locates it as ColumnCount - 1.
            DataGridViewTextBoxColumn selectionColumn = new DataGridViewTextBoxColumn();
            selectionColumn.Tag = "~DKIItemSelection";
            selectionColumn.HeaderText = GalriVia.SharedResources.TranslateText("~DKIItemSelection", lang, false);
            columns.Add(selectionColumn);
            header.Add("~DKIItemSelection", columnCount++);

            int n = columnCount;
            dataGridView1.Columns.AddRange(columns.ToArray());
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].DefaultCellStyle.BackColor = SystemColors.ControlLight;
                dataGridView1.Columns[i].ReadOnly = true;
            }
            // Only the tick column can be edited; all data columns are read-only and greyed.
            dataGridView1.Columns[n - 1].ReadOnly = false;
            dataGridView1.Columns[n - 1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            List<DataGridViewRow> rows = new List<DataGridViewRow>(list.Length);
            foreach (MainFrame._SymbolAttributes7 item in list)
            {
                List<MainFrame._SymbolAttributes7> cluster = new List<MainFrame._SymbolAttributes7>() { item };
                if (item.ClusterItems != null)
                {
                    cluster.AddRange(item.ClusterItems);
                }

                // Only the first row of each cluster (the head item) starts ticked; for example a
                // head with two ClusterItems yields three rows ticked true, false, false.
                bool check = true;
                foreach (MainFrame._SymbolAttributes7 sym in cluster)
                {
                    Clusters[sym] = cluster;

                    DataGridViewRow row = new DataGridViewRow();
                    row.Tag = sym;
                    // Orange marks rows that belong to a cluster of two or more. The check below
                    // then overrides this with OrangeRed when the head item's part number gives no
                    // ident code type from the parent; that check uses item, not sym, so every row
                    // of a cluster gets the same result.
                    if (cluster.Count > 1)
                    {
                        row.DefaultCellStyle.BackColor = Color.Orange;
                    }
                    if (_Parent.GetIdentCodeCompTypeFromPartNr7(item.part_nr) == null)
                    {
                        row.DefaultCellStyle.BackColor = Color.OrangeRed;
                    }

                    DataGridViewCell[] cells = new DataGridViewCell[n];
                    for (int i = 0; i < dataGridView1.Columns.Count - 1; i++)
                    {
                        cells[i] = new DataGridViewTextBoxCell();
                    }
                    cells[n - 1] = new DataGridViewCheckBoxCell();

                    // Fixed columns are filled first; attribute values then go through header, and
                    // a later attribute with the same key overwrites an earlier one in the same
                    // cell.
                    cells[0].Value = sym.count.ToString();
                    cells[_PartNrColumnIndex].Value = sym.part_nr;
                    cells[_OrgNrColumnIndex].Value = sym.CompOriginNr;
                    if (sym._ArticleNr != null)
                    {
                        cells[_ArticleNrIndex].Value = sym._ArticleNr;
                    }
                    if (sym.designation != null)
                    {
                        cells[_DesignationIndex].Value = sym.designation;
                    }
                    if (sym.sym_name != null)
                    {
                        cells[_SymColumnIndex].Value = sym.sym_name;
                    }

                    if (sym.attribs != null)
                    {
                        foreach (GalriVia.FTComponent.ComponentAttribute attr in sym.attribs)
                        {
                            string key = attr.id != null ? attr.id : attr.name;
                            if (header.ContainsKey(key))
                            {
                                cells[header[key]].Value = attr.value;
                            }
                        }
                    }
                    if (sym.additional_attribs != null)
                    {
                        foreach (GalriVia.FTComponent.ComponentAttribute attr in sym.additional_attribs)
                        {
                            string key = attr.id != null ? attr.id : attr.name;
                            if (header.ContainsKey(key))
                            {
                                cells[header[key]].Value = attr.value;
                            }
                        }
                    }

                    cells[n - 1].Value = check;
                    check = false;

                    row.Cells.AddRange(cells);
                    rows.Add(row);
                }
            }
            dataGridView1.Rows.AddRange(rows.ToArray());

            try
            {
                for (int i = 0; i < dataGridView1.Columns.Count; i++)
                {
                    string tag = (string)dataGridView1.Columns[i].Tag;
                    int width;
                    // Saved widths are applied only when at least as many widths were saved as
                    // there are columns now. For example, 14 saved widths against 16 current
                    // columns restores none of them, while display indexes are still restored
                    // where they fit.
                    if (options.insert_list_window_column_width.Count >= dataGridView1.Columns.Count && options.insert_list_window_column_width.TryGetValue(tag, out width))
                    {
                        dataGridView1.Columns[i].Width = width;
                    }
                    if (options.insert_list_window_column_index.ContainsKey(tag))
                    {
                        int displayIndex = options.insert_list_window_column_index[tag];
                        if (displayIndex < dataGridView1.Columns.Count)
                        {
                            dataGridView1.Columns[i].DisplayIndex = displayIndex;
                        }
                    }
                }
                // Whatever order was saved, the tick column is forced to display first; any
                // exception during the restore leaves the default layout.
                dataGridView1.Columns[dataGridView1.Columns.Count - 1].DisplayIndex = 0;
            }
            catch { }

            locked = false;
        }

        /// <summary>
        /// Creates a text column whose Tag holds the untranslated title, which is the key used to
        /// save its layout. It records the column's index in header and advances n. A duplicate
        /// title throws from header.Add.
        /// </summary>
        private DataGridViewTextBoxColumn CreateColumn(ref int n, string title, string lang, Dictionary<string, int> header)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.Tag = title;
            column.HeaderText = GalriVia.SharedResources.TranslateText(title, lang, false);
            header.Add(title, n++);
            return column;
        }

        /// <summary>
        /// Shows several records at once. For each record it builds preview data through the
        /// single-record overload with call_preview_update false, then hands all of them to
        /// ShowItems in one call.
        /// </summary>
        private void UpdatePreview(List<MainFrame._SymbolAttributes7> list)
        {
            if (locked)
            {
                return;
            }

            // Without an image database or a part document there is nothing to render, and the
            // preview panel is never created.
            if (_ImgDatabaseData == null && GalriVia.SharedResources.PartDocument == null)
            {
                return;
            }
            List<GalriVia.XMLInOut.DkiDbStruct> dbs = new List<GalriVia.XMLInOut.DkiDbStruct>();
            List<HashSet<string>> doms = new List<HashSet<string>>();
            foreach (MainFrame._SymbolAttributes7 sym in list)
            {
                var (DKIDbStruct, HashSet) = UpdatePreview(sym, false);
                dbs.Add(DKIDbStruct);
                doms.Add(HashSet);
            }
            _SymbolPreview.ShowItems(dbs, doms);
        }

        /// <summary>
        /// Builds preview data for one record: part number, designation, symbol names, idents and
        /// article number, then refines the symbol and image from the language product list. With
        /// call_preview_update true it shows the record and stores the preview's selection in
        /// selections; otherwise it returns the data and the domain set. Any failure yields (null,
        /// null).
        /// </summary>
        private (GalriVia.XMLInOut.DkiDbStruct, HashSet<string>) UpdatePreview(MainFrame._SymbolAttributes7 _SymbolAttributes7, bool call_preview_update = true)
        {
            
            if (locked)
            {
                return (null, null);
            }

            if (_ImgDatabaseData == null && GalriVia.SharedResources.PartDocument == null)
            {
                return (null, null);
            }

            // The preview panel is created lazily on the first call that gets this far, sized from
            // flowLayoutPanel1's height, and both preview events are hooked up once.
            if (_SymbolPreview == null)
            {
                _SymbolPreview = new SymbolPreview(this.flowLayoutPanel1, true, null, null, true, false, true, _ImgDatabaseData, GalriVia.SharedResources.PartDocument, _Parent.logic.GetSymbolBySymName, _Parent.logic.AssembleIdentCode, null, _Parent.logic.AssembleIdentCodesIMX, _Parent.FTCircuitSymbolLibrary, flowLayoutPanel1.Height * 2 / 3 - 4, flowLayoutPanel1.Height / 2 - 4);
                _SymbolPreview.SelectionChanged += _SymbolPreview_SelectionChanged;
                _SymbolPreview.ResetSelectionForGivenPartChangedHandler += _SymbolPreview_ResetSelectionForGivenPartChangedHandler;
            }

            if (_Logic != null)
            {
                try
                {
                    if (!String.IsNullOrEmpty(_SymbolAttributes7.part_nr))
                    {
                        GalriVia.XMLInOut.DkiDbStruct DKIDbStruct = new GalriVia.XMLInOut.DkiDbStruct();
                        DKIDbStruct.partno = _SymbolAttributes7.part_nr;

                        if (!String.IsNullOrEmpty(_SymbolAttributes7.CompOriginNr))
                        {
                            DKIDbStruct.designation = new List<GalriVia.XMLInOut.DkiDbStruct.designationData>()
                                                    {
                                                        new GalriVia.XMLInOut.DkiDbStruct.designationData()
                                                        {
                                                            DesignationText = _SymbolAttributes7.CompOriginNr,
                                                        }
                                                    };

                        }


                        DKIDbStruct.sym = _SymbolAttributes7.sym_name;
                        DKIDbStruct.sym_en = _SymbolAttributes7.sym_name;
                        DKIDbStruct.ident1 = _SymbolAttributes7.ident1;
                        DKIDbStruct.ident2 = _SymbolAttributes7.ident2;
                        DKIDbStruct.count = _SymbolAttributes7.count;
                        DKIDbStruct.designations = _SymbolAttributes7.designations;
                        DKIDbStruct._ArticleNr = _SymbolAttributes7._ArticleNr;

                        // Searches the product list for the current language. When an article
                        // number resolves to a bookmark index, that bookmark's own list is
                        // searched instead. Part numbers are compared after upper-casing this
                        // record's number, and only the first match is used.
                        if (!String.IsNullOrEmpty(_SymbolAttributes7.part_nr))
                        {
                            String PartNr = _SymbolAttributes7.part_nr.ToUpper();
                            List<GalriVia.XMLInOut.DkiDbStruct> db2 = _Parent.db_dki[lang];

                            if (!String.IsNullOrEmpty(DKIDbStruct._ArticleNr))
                            {
                                int _nIndex;
                                GalriVia.XMLInOut.Bookmarks[] bms = _Parent.GetBookmarksByArticleNr(_SymbolAttributes7._ArticleNr, lang, out _nIndex);
                                if (bms != null)
                                {
                                    if (_nIndex >= 0)
                                    {
                                        db2 = bms[_nIndex].list;
                                    }
                                }
                            }
                            if (db2 != null)
                            {
                                foreach (GalriVia.XMLInOut.DkiDbStruct db in db2)
                                {
                                    if (db._PartNr == PartNr)
                                    {
                                        DKIDbStruct.sym = db.sym;
                                        DKIDbStruct.sym_en = db.sym_en;
                                        DKIDbStruct.image = db.image;
                                        DKIDbStruct.ident1 = _SymbolAttributes7.ident1;
                                        DKIDbStruct.ident2 = _SymbolAttributes7.ident2;

                                        if (_SymbolAttributes7.attribs != null)
                                        {
                                            foreach (GalriVia.FTComponent.ComponentAttribute attr in _SymbolAttributes7.attribs)
                                            {
                                                if (attr.id == GalriVia.FTConst.TypeNr)
                                                {
                                                    DKIDbStruct.type = attr.value;
                                                }
                                            }
                                        }



                                        break;
                                    }
                                }

                            }

                        }


                        // doms stays null for records without an entry in selections. Otherwise
                        // each stored selection contributes its domain when it has an empty symbol
                        // name and a non-empty domain, and its symbol name in every other case.
                        HashSet<string> doms = null;
                        if (selections.ContainsKey(_SymbolAttributes7))
                        {
                            doms = new HashSet<string>();
                            foreach (GalriVia.XMLInOut._BlockSelections._DomainSelection sel in selections[_SymbolAttributes7])
                            {
                                if (sel._SymbolProperties.SymbolName == String.Empty && !String.IsNullOrEmpty(sel._SymbolProperties.Domain))
                                {
                                    doms.Add(sel._SymbolProperties.Domain);
                                }
                                else
                                {
                                    doms.Add(sel._SymbolProperties.SymbolName);
                                }
                            }
                        }

                        // The preview is cleared in both branches, so in the list overload each
                        // record clears it before ShowItems draws them all.
                        _SymbolPreview.Clear();


                        if (call_preview_update == true)
                        {
                            _SymbolPreview.ShowItem(DKIDbStruct, doms, _OpenMFSortierung);
                            // Stores what the preview actually selected after showing the record,
                            // which may differ from the doms passed in.
                            selections[_SymbolAttributes7] = _SymbolPreview.GetSelection();
                        }
                        else
                        {
                            return (DKIDbStruct, doms);
                        }
                    }
                    else
                    {
                        // Records with an empty part number get no preview data, and the panel is
                        // left empty.
                        _SelectedListIndex = -1;
                        _SymbolPreview.Clear();
                    }
                }
                catch { }
            }

            return (null, null);
        }

        /// <summary>
        /// The user changed the selection inside the preview. It is stored for the grid's current
        /// row, and the checkboxes are synced to it under lock.
        /// </summary>
        private void _SymbolPreview_SelectionChanged(object sender, SymbolPreview.MyEventArgs e)
        {
            try
            {
                if (dataGridView1.CurrentRow != null)
                {
                    MainFrame._SymbolAttributes7 dbs = dataGridView1.CurrentRow.Tag as MainFrame._SymbolAttributes7;
                    selections[dbs] = e.SelectedList;
                    UpdateDomainCheckBoxes(dbs);
                }
            }
            catch { }
        }

        /// <summary>
        /// The preview reports that a part's selection should be reset. Every row with that part
        /// number loses its entry in selections, so these rows are left out of
        /// ApplyCheckBoxesToList and of the OK result until a later preview of the row stores a new
        /// selection.
        /// </summary>
        private void _SymbolPreview_ResetSelectionForGivenPartChangedHandler(object sender, SymbolPreview.PartEventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    MainFrame._SymbolAttributes7 dbs = row.Tag as MainFrame._SymbolAttributes7;
                    if (dbs.part_nr == e.DKIDbData.partno)
                    {
                        if (selections.ContainsKey(dbs))
                        {
                            selections.Remove(dbs);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Ticks every row except non-head cluster members, which are always set to false, so at
        /// most one row per cluster is ticked.
        /// </summary>
        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView1.ColumnCount > 1)
                {
                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)row.Cells[dataGridView1.ColumnCount - 1];
                        bool v = true;
                        if (row.Tag != null && row.Tag is MainFrame._SymbolAttributes7)
                        {
                            MainFrame._SymbolAttributes7 dbs = (MainFrame._SymbolAttributes7)row.Tag;
                            if (Clusters.ContainsKey(dbs) && Clusters[dbs].Count > 1)
                            {
                                if (!Clusters[dbs][0].Equals(dbs))
                                {
                                    v = false;

                                }
                            }
                        }

                        cell.Value = v;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Flips each tick, but non-head cluster members are forced to false. For a cluster [A, B]
        /// with A unticked, A becomes ticked and B stays unticked, whatever B was before.
        /// </summary>
        private void buttonInvertSelection_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView1.ColumnCount > 1)
                {
                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)row.Cells[dataGridView1.ColumnCount - 1];
                        // Relies on every tick cell holding a bool, which FillDataGridView sets
                        // for each row; any cast failure is swallowed and stops the inversion at
                        // that row.
                        bool v = !(bool)cell.Value;
                        if (row.Tag != null && row.Tag is MainFrame._SymbolAttributes7)
                        {
                            MainFrame._SymbolAttributes7 dbs = (MainFrame._SymbolAttributes7)row.Tag;
                            if (Clusters.ContainsKey(dbs) && Clusters[dbs].Count > 1)
                            {
                                if (!Clusters[dbs][0].Equals(dbs))
                                {
                                    v = false;

                                }
                            }
                        }
                        cell.Value = v;
                    }
                }
            }
            catch { }
        }


        private void buttonHelp_CloseDialogIfHelpButtonClicked_Click(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            GalriVia.SharedResources.OpenHelp(this, "dki-cart");
        }

        /// <summary>
        /// Saves the window state, location and size to options, then builds the result from ticked
        /// rows. Each ticked row with a selection entry gets its selection refreshed through
        /// GetSelection and copied into SelectedSymbolDomains. A ticked row without an entry is
        /// added only if SelectedSymbolDomains already has one for it.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (options != null)
                {
                    options.InsertProductsFromListDlgMaximized = WindowState == FormWindowState.Maximized;
                    options.InsertProductsFromListDlgMinimized = WindowState == FormWindowState.Minimized;
                    options.insert_list_window_location = this.Location;
                    options.insert_list_window_size = this.Size;
                }

                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    if (row.Tag != null && row.Tag is MainFrame._SymbolAttributes7 && (bool)row.Cells[dataGridView1.ColumnCount - 1].Value)
                    {
                        MainFrame._SymbolAttributes7 dbs = (MainFrame._SymbolAttributes7)row.Tag;
                        if (selections.ContainsKey(dbs))
                        {
                            selections[dbs] = _SymbolPreview.GetSelection(selections[dbs]);
                            if (selections.ContainsKey(dbs))
                            {
                                SelectedSymbolDomains[dbs] = selections[dbs];
                            }

                        }
                        if (SelectedSymbolDomains.ContainsKey(dbs))
                        {
                            SelectedItems.Add(dbs);
                        }
                    }
                }

            }
            catch
            {
            }




        }

        /// <summary>
        /// Hooked to CellClick in the designer. When a tick cell of a cluster member is clicked,
        /// the tick cells of all other members of that cluster are set to false, which keeps at
        /// most one member per cluster selected.
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                int rowIndex = e.RowIndex;
                int columnIndex = e.ColumnIndex;
                // Header clicks (index -1) and clicks on any column but the tick column are
                // ignored.
                if (rowIndex < 0 || columnIndex < 0 || columnIndex != dataGridView1.ColumnCount - 1)
                {
                    return;
                }

                DataGridViewRow row = dataGridView1.Rows[rowIndex];
                if (row.Cells[columnIndex] is DataGridViewCheckBoxCell && row.Tag != null && row.Tag is MainFrame._SymbolAttributes7)
                {
                    MainFrame._SymbolAttributes7 dbs = (MainFrame._SymbolAttributes7)row.Tag;
                    if (Clusters.ContainsKey(dbs) && Clusters[dbs].Count > 1)
                    {
                        foreach (DataGridViewRow other in dataGridView1.Rows)
                        {
                            foreach (MainFrame._SymbolAttributes7 member in Clusters[dbs])
                            {
                                if (!member.Equals(dbs) && member.Equals(other.Tag))
                                {
                                    other.Cells[dataGridView1.ColumnCount - 1].Value = false;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// A row change previews the newly current record and syncs the checkboxes. This is skipped
        /// once DialogResult is set, so closing the dialog does not trigger previews. While locked,
        /// UpdatePreview and UpdateDomainCheckBoxes return at once.
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (DialogResult == System.Windows.Forms.DialogResult.None)
            {
                if (dataGridView1.CurrentRow != null)
                {
                    MainFrame._SymbolAttributes7 dbs = (MainFrame._SymbolAttributes7)dataGridView1.CurrentRow.Tag;
                    UpdatePreview(dbs);
                    UpdateDomainCheckBoxes(dbs);
                }
            }
        }

        /// <summary>
        /// Sets the five domain checkboxes from the stored selection of dbs; records without an
        /// entry leave the checkboxes untouched. locked is set so the CheckedChanged events raised
        /// here do not reach SymbolTypeClickHandler and overwrite the selection.
        /// </summary>
        private void UpdateDomainCheckBoxes(MainFrame._SymbolAttributes7 dbs)
        {
            if (locked)
            {
                return;
            }
            if (!selections.ContainsKey(dbs))
            {
                return;
            }

            locked = true;
            try
            {
                HashSet<string> doms = new HashSet<string>();
                foreach (GalriVia.XMLInOut._BlockSelections._DomainSelection sel in selections[dbs])
                {
                    doms.Add(sel._SymbolProperties.Domain);
                }

                UpdateDomainCheckBox(doms, "MFS", checkBoxPneumatic);
                UpdateDomainCheckBox(doms, "EFS", checkBoxElectric);
                UpdateDomainCheckBox(doms, "ELU", checkBox2DConstruction);
                UpdateDomainCheckBox(doms, "PIM", checkBoxCatalog);
                UpdateDomainCheckBox(doms, "99", checkBoxPhoto);
            }
            catch { }
            locked = false;
        }

        /// <summary>
        /// A selection's domain may hold several codes separated by ';'. The box is ticked if any
        /// part equals domain exactly; for example "EFS;ELU" ticks both the electric and the 2D
        /// construction boxes.
        /// </summary>
        private void UpdateDomainCheckBox(HashSet<string> doms, string domain, CheckBox checkBox)
        {
            try
            {
                bool ok = false;
                foreach (string di in doms)
                {
                    String[] dis = di.Split(';');
                    foreach (string x in dis)
                    {
                        if (x == domain)
                        {
                            ok = true;
                            break;
                        }
                    }
                }

                checkBox.Checked = ok;
            }
            catch { }
        }

        /// <summary>
        /// Each reorder or resize replaces the saved layout in options with the width and display
        /// index of every column, keyed by column Tag. It is skipped while locked, so the layout
        /// restore in FillDataGridView is not saved over itself.
        /// </summary>
        private void dataGridView1_ColumnHandler(object sender, DataGridViewColumnEventArgs e)
        {
            if (!locked)
            {
                try
                {
                    if (dataGridView1.ColumnCount > 1)
                    {
                        options.insert_list_window_column_width.Clear();
                        options.insert_list_window_column_index.Clear();

                        foreach (DataGridViewColumn col in dataGridView1.Columns)
                        {
                            options.insert_list_window_column_width.Add((string)col.Tag, col.Width);
                            options.insert_list_window_column_index.Add((string)col.Tag, col.DisplayIndex);
                        }

                    }
                }
                catch { }
            }

        }

        private void InsertProductsFromListDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            
        }

        /// <summary>
        /// A domain checkbox was toggled by the user. The preview is switched to the ticked domains
        /// and its resulting selection is stored for the current row; with no current row the cast
        /// throws and the change is not stored.
        /// </summary>
        private void SymbolTypeClickHandler(object sender, EventArgs e)
        {
            if (locked)
            {
                return;
            }
            try
            {
                HashSet<string> doms = ReadCheckBoxes();

                _SymbolPreview.SetDomain(doms);
                MainFrame._SymbolAttributes7 dbs = (MainFrame._SymbolAttributes7)dataGridView1.CurrentRow.Tag;
                selections[dbs] = _SymbolPreview.GetSelection();
            }
            catch { }
        }

        /// <summary>
        /// Maps each ticked checkbox to its domain code string, the same pairing
        /// UpdateDomainCheckBoxes uses in the other direction.
        /// </summary>
        private HashSet<string> ReadCheckBoxes()
        {
            HashSet<string> doms = new HashSet<string>();
            if (checkBoxPneumatic.Checked)
            {
                doms.Add("MFS");
            }
            if (checkBoxElectric.Checked)
            {
                doms.Add("EFS");
            }
            if (checkBox2DConstruction.Checked)
            {
                doms.Add("ELU");
            }
            if (checkBoxCatalog.Checked)
            {
                doms.Add("PIM");
            }
            if (checkBoxPhoto.Checked)
            {
                doms.Add("99");
            }

            return doms;
        }

        /// <summary>
        /// Shows a custom tooltip when the pointer enters a new cell. Data cells of rows with a
        /// non-empty selection get an owner-drawn row of symbol images; column headers get their
        /// header text. Re-entering the same cell does nothing.
        /// </summary>
        private void dataGridView1_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex != _ColumnHoverIndex || e.RowIndex != _RowHoverIndex)
                {
                    dataGridViewToolTip.Hide((IWin32Window)dataGridView1);
                    _ColumnHoverIndex = e.ColumnIndex;
                    _RowHoverIndex = e.RowIndex;

                    if (_ColumnHoverIndex >= 0 && _RowHoverIndex >= 0)
                    {
                        Point pt = dataGridView1.PointToClient(Control.MousePosition);
                        // The symbol tooltip sits above and to the right of the pointer, its
                        // height plus 8 pixels up, so it does not cover the hovered row.
                        pt.Offset(8, -_ToolTipHeight - 8);
                        MainFrame._SymbolAttributes7 dbs = (MainFrame._SymbolAttributes7) dataGridView1.Rows[_RowHoverIndex].Tag;
                        if (selections.ContainsKey(dbs))
                        {
                            List<GalriVia.XMLInOut._BlockSelections._DomainSelection> sel = selections[dbs];
                            if (sel != null && sel.Count > 0)
                            {
                                // Only selections with SortOrder above 0 are drawn, so only they
                                // count toward the width; for example 3 such selections at height
                                // 128 give a 384-pixel-wide tooltip.
                                int n = 0;
                                foreach(GalriVia.XMLInOut._BlockSelections._DomainSelection x in sel)
                                {
                                    if (x._SymbolProperties.SortOrder > 0)
                                    {
                                        n++;
                                    }
                                }
                                _ToolTipWidth = _ToolTipHeight * n;

                                dataGridViewToolTip.Tag = sel;
                                string text = !string.IsNullOrEmpty(dbs.sym_name) ? dbs.sym_name : "-";
                                // The error key replaces the symbol name as the tooltip text; the
                                // Draw handler recognises the "~Error" prefix and draws a red
                                // strip for it.
                                if (_Parent.GetIdentCodeCompTypeFromPartNr7(dbs.part_nr) == null)
                                {
                                    text = "~ErrorInvalidPartNumber";
                                }
                                dataGridViewToolTip.Show(text, (IWin32Window)dataGridView1, pt, 5000);
                            }
                        }
                    }
                    else if (e.ColumnIndex >= 0)
                    {
                        String text = dataGridView1.Columns[e.ColumnIndex].HeaderText;
                        Point pt = dataGridView1.PointToClient(Control.MousePosition);
                        pt.Offset(8, 8);

                        // Width 0 and a null Tag make Popup keep the default size and Draw fall
                        // back to plain text.
                        _ToolTipWidth = 0;
                        dataGridViewToolTip.Tag = null;
                        dataGridViewToolTip.Show(text, (IWin32Window)dataGridView1, pt, 5000);
                    }
                }
            }
            catch { }
        }

        private void dataGridView1_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
        }

        private void dataGridView1_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            dataGridViewToolTip.Hide((IWin32Window)dataGridView1);
        }

        private void dataGridView1_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        /// <summary>
        /// Overrides the size only for symbol tooltips, which are not sized by their text.
        /// </summary>
        private void dataGridViewToolTip_Popup(object sender, PopupEventArgs e)
        {
            try
            {
                if (_ToolTipWidth > 0)
                {
                    e.ToolTipSize = new Size(_ToolTipWidth, _ToolTipHeight);
                }
            }
            catch { }
        }

        /// <summary>
        /// Draws symbol tooltips as square bitmaps, each with a side of h = height - 3, placed left
        /// to right at x = 3 + n * h. At height 128, h is 125, so the second symbol starts at x =
        /// 128. Tooltips without a selection list draw their text normally.
        /// </summary>
        private void dataGridViewToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            Graphics gfx = e.Graphics;
            try
            {
                bool symbolsDrawn = false;
                if (dataGridViewToolTip.Tag != null)
                {
                    List<GalriVia.XMLInOut._BlockSelections._DomainSelection> sel = dataGridViewToolTip.Tag as List<GalriVia.XMLInOut._BlockSelections._DomainSelection>;
                    if (sel != null) {
                        int n = 0;
                        int h = e.Bounds.Size.Height - 3;
                        foreach (GalriVia.XMLInOut._BlockSelections._DomainSelection x in sel)
                        {
                            if (x._SymbolProperties.SortOrder > 0)
                            {
                                GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> selected_circuits = x._FTCircuit_SymbolCollection;
                                GalriVia.FTCircuit ftCircuit = new GalriVia.FTCircuit(_Parent.FTCircuitSymbolLibrary, selected_circuits);
                        Bitmap bitmap = (Bitmap) null;
                        double angle = -1.0;
                                bitmap = ftCircuit.GetBitmap(gfx, h, h, angle, true);
                        if (bitmap == null)
                            gfx.Clear(Color.FromKnownColor(KnownColor.Control));
                        else
                        {
                            bitmap.MakeTransparent(Color.White);
                            gfx.DrawImage((Image) bitmap, 3 + n * h, 3);
                            bitmap.Dispose();
                        }
                                n++;
                            }
                        }

                        // An error key gets a 16-pixel OrangeRed strip along the bottom, with the
                        // translated message centred on it.
                        if (e.ToolTipText != null && e.ToolTipText.StartsWith("~Error"))
                        {
                            StringFormat fmt = new StringFormat();
                            fmt.Alignment = StringAlignment.Center;
                            fmt.LineAlignment = StringAlignment.Far;
                            gfx.FillRectangle(Brushes.OrangeRed, 0, e.Bounds.Size.Height - 16, e.Bounds.Size.Width, 16);
                            gfx.DrawString(GalriVia.SharedResources.TransProg(e.ToolTipText), e.Font, System.Drawing.Brushes.Black, e.Bounds.Size.Width / 2, e.Bounds.Size.Height, fmt);
                        }
                        symbolsDrawn = true;
                    }
                }
                if (!symbolsDrawn)
                {
                    e.DrawText();
                }
            }
            catch
            {
                gfx.Clear(Color.FromKnownColor(KnownColor.Control));
            }
            e.DrawBorder();
        }

        /// <summary>
        /// Applies the current checkbox domains to every row, not just the selected one, as the
        /// button's caption says.
        /// </summary>
        private void buttonApplyToSelected_Click(object sender, EventArgs e)
        {
            ApplyCheckBoxesToList(false);
        }

        /// <summary>
        /// Sets the same domain set on every row that has a selection entry. It shows each row in
        /// the preview in turn, applies the domains and reads back the resulting selection, then
        /// returns to the row that was current before. The preview is hidden and grid layout
        /// suspended during the loop, and both are restored even after an exception.
        /// </summary>
        private void ApplyCheckBoxesToList(bool _FirstInsert)
        {
            dataGridView1.SuspendLayout();
            _SymbolPreview?.Hide();
            try
            {
                if (dataGridView1.Rows.Count > 0)
                {
                    int n = dataGridView1.CurrentRow.Index;
                    HashSet<string> domainset = ReadCheckBoxes();

                    // On the first call from Load, the configured defaults decide the domains. If
                    // the option for the first available symbol type is off, the checkbox set is
                    // dropped entirely. Pneumatic then adds "PIM" when options.OpenMFSortierung is
                    // false and "MFS" when it is true.
                    if (_FirstInsert == true)
                    {
                        bool _ChineseRedCAD = !options.OpenMFSortierung;

                        if (GalriVia.Options.cfg.SymbolTypeFirstAvailable.Value == false)
                        {
                            domainset.Clear();
                        }

                        if (GalriVia.Options.cfg.SymbolTypePneumatic.Value == true)
                        {
                            domainset.Add(_ChineseRedCAD ? "PIM" : "MFS");
                        }
                        if (GalriVia.Options.cfg.SymbolTypeElectric.Value == true)
                        {
                            domainset.Add("EFS");
                        }
                        if (GalriVia.Options.cfg.SymbolType2DConstruction.Value == true)
                        {
                            domainset.Add("ELU");
                        }
                        if (GalriVia.Options.cfg.SymbolTypeCatalog.Value == true)
                        {
                            domainset.Add("PIM");
                        }
                        if (GalriVia.Options.cfg.SymbolTypePhoto.Value == true)
                        {
                            domainset.Add("99");
                        }
                    }


                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        MainFrame._SymbolAttributes7 dbs = (MainFrame._SymbolAttributes7)row.Tag;
                        if (selections.ContainsKey(dbs))
                        {
                            // Each row is made current under lock, so SelectionChanged does not
                            // start a second preview. The explicit UpdatePreview then shows the
                            // record before SetDomain, because the domain applies to whatever item
                            // the preview is showing.
                            locked = true;
                            dataGridView1.ClearSelection();
                            row.Selected = true;
                            dataGridView1.CurrentCell = row.Cells[0];
                            locked = false;

                            UpdatePreview(dbs);
                            _SymbolPreview.SetDomain(domainset);
                            selections[dbs] = _SymbolPreview.GetSelection();
                        }
                    }


                    // Returns to the row that was current on entry, then refreshes the preview and
                    // checkboxes for it, since the loop left the preview on the last processed
                    // row.
                    if (n >= 0)
                    {
                        locked = true;
                        dataGridView1.ClearSelection();
                        DataGridViewRow new_row = dataGridView1.Rows[n];

                        new_row.Selected = true;
                        dataGridView1.CurrentCell = new_row.Cells[0];
                        locked = false;

                        MainFrame._SymbolAttributes7 new_dbs = (MainFrame._SymbolAttributes7)new_row.Tag;
                        UpdatePreview(new_dbs);
                        UpdateDomainCheckBoxes(new_dbs);
                    }


                }
            }
            catch { }

            locked = false;
            _SymbolPreview?.Show();
            dataGridView1.ResumeLayout();
        }
    }
}
