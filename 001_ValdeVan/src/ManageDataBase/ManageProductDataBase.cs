/*
 * Lets the user keep a list of XML data files and edit one of them at a time in grids, in one of
 * two modes fixed at construction: a product database, with a products table and a supplier table
 * related by supplier name, or a translation table, with a words table keyed by text ID. Files are
 * read and written as DataSets with their schema, under a lock on SharedResources._f334c_. The
 * list of known files sits in dataBaseOptions and is mirrored in the combo box. Choosing an entry
 * saves the grid data of the previous file and then loads the new one through LoadFile and
 * BindDataSet. In translation mode, texts can be gathered from the project or the current page and
 * merged into the words table, one column per language. In product mode, a symbol picked from the
 * libraries can be assigned to the selected rows and copied into a component library stored beside
 * the database file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GalriVia;

namespace ManageDataBase {
    /// <summary>
    /// Formular zum Verwalten der Produceteigenschaftendatenbank.
    /// </summary>
    public class ManageProductDataBase : Form {
        /// <summary>
        /// Tab pages that HideTabPage took out of the tab control. The closing handler disposes the
        /// ones the control no longer owns.
        /// </summary>
        List<TabPage> removedTabPages = new List<TabPage>();
        /// <summary>
        /// Host callback that returns an initial directory for an extension. It is called with
        /// ".xmltt", ".xmldb" or ".txt".
        /// </summary>
        GetLastPathDelegate getLastPath;
        /// <summary>
        /// Host callback that receives the full chosen file name after each file dialog in this
        /// form that ends with OK.
        /// </summary>
        SetLastPathDelegate setLastPath;
        /// <summary>
        /// Host callback that registers a component library by its ".lib" path. When it returns
        /// null, buttonAssignSymbol_Click writes a new library file and calls it again.
        /// </summary>
        AddCompLibDelegate addCompLib;
        /// <summary>
        /// Host callback that looks up a component library by its ".lib" path. The path is derived
        /// from currentFileName.
        /// </summary>
        GetCompLibByFileNameDelegate getCompLibByFileName;
        /// <summary>
        /// Host callback for the symbol search. Its result replaces the default symbol trees only
        /// when it returns more than one library.
        /// </summary>
        GetLibsDelegate getLibs;
        /// <summary>
        /// Passed to every XMLInOut created here and to the FTCircuit copies added to a component
        /// library.
        /// </summary>
        FTKB ftkb;
        /// <summary>
        /// Project used for whole-project text extraction and for looking up translation tables.
        /// When it is null in translation mode, the "extract from project" button is disabled.
        /// </summary>
        FTProject prj;
        /// <summary>
        /// Path of the file whose DataSet is bound to the grids. It stays null until the first
        /// successful LoadFile. SaveCurrentFile writes to it, and comboBoxFile_SelectedIndexChanged
        /// compares against it so the same file is not loaded again.
        /// </summary>
        String currentFileName;
        /// <summary>
        /// Mode flag. It chooses the visible tab pages, the list of files in dataBaseOptions, the
        /// file extension and the grid used by every handler.
        /// </summary>
        bool isTransTable;
        /// <summary>
        /// Language definitions. They are handed to ImportDataBase, and to AddAttributeDialogEx
        /// only in translation mode.
        /// </summary>
        AdoDb.LanguageDef[] dkiLanguages;
        System.ComponentModel.IContainer components;
        /// <summary>
        /// True while BindDataSet rebuilds the grids. It keeps UpdateButtons from running and stops
        /// data errors from raising message boxes while columns are replaced.
        /// </summary>
        bool isBinding;
        /// <summary>
        /// File name to preselect on load in translation mode. It is compared with each list entry
        /// case-insensitively and wins over the stored default.
        /// </summary>
        string selectedTable;
        string AppName;
        string appVersion;
        /// <summary>
        /// Current page. In translation mode it is the source for "extract from page", and when it
        /// is null that button is disabled.
        /// </summary>
        FTCircuit currentCircuit;
        /// <summary>
        /// Holds the two lists of known files (_f1aaf_ for product databases, _f1ab0_ for
        /// translation tables). Its _f4d59_ is called when OK is pressed.
        /// </summary>
        DataBaseOptions dataBaseOptions;
        /// <summary>
        /// Passed to WriteProjectFile when a new component library file is written.
        /// </summary>
        bool compressFiles;
        /// <summary>
        /// Its circuit_tree is the first symbol tree offered in the symbol search.
        /// </summary>
        FTProject standardSymbolTree;
        /// <summary>
        /// Together with the four fields below, passed unchanged to SymbolSearchDialog.
        /// </summary>
        bool fuzzySearch;
        bool searchWindowMinimized;
        bool searchWindowMaximized;
        Point searchWindowPosition;
        Size searchWindowSize;

        public Button buttonHelp;
        public Button ButtonCancel;
        public Button ButtonOK;
        private DataGridView dataGridViewProducts;
        private Button buttonAddAttribute;
        private Button buttonDelete;
        private ComboBox comboBoxFile;
        private Label labelFile;
        private Button buttonNew;
        private Button buttonImport;
        private Button buttonRemoveFileFromList;
        private Button buttonEditAttributeProperties;
        private Button buttonOpen;
        private TabControl tabControl;
        private TabPage tabPageProducts;
        private TabPage tabPageSupplier;
        private DataGridView dataGridViewSupplier;
        private Button buttonExport;
        private Button buttonAssignSymbol;
        private TabPage tabPageWords;
        private DataGridView dataGridViewWords;
        private Button buttonExtractTextsFromProject;
        private Button buttonExtractTextsFromPage;

        /// <summary>
        /// Initialisiert ein neues Objekt des Typs ManageProductDataBase.
        /// </summary>
        public ManageProductDataBase(FTKB _FTKb,
            DataBaseOptions _data_base_options, GetLastPathDelegate _GetLastPath,
            SetLastPathDelegate _SetLastPath, AddCompLibDelegate _AddCompLib,
            GetCompLibByFileNameDelegate _GetCompLibByFileName, GetLibsDelegate _GetLibs,
            FTProject current_prj, bool is_trans_table, AdoDb.LanguageDef[] dki_lngs,
            string sel_table, string _AppName, string _AppVersion, FTCircuit _circ_ref,
            bool _compress_files, FTProject _standard_sym_tree, bool _fuzzy_search,
            bool _search_window_minimized, bool _search_window_maximized, Point _search_window_position,
            Size _search_window_size) {
            // Must run first: every control field used below is created here and is null before.
            InitializeComponent();

            ftkb = _FTKb;
            dataBaseOptions = _data_base_options;
            getLastPath = _GetLastPath;
            setLastPath = _SetLastPath;
            addCompLib = _AddCompLib;
            getCompLibByFileName = _GetCompLibByFileName;
            getLibs = _GetLibs;
            selectedTable = sel_table;
            AppName = _AppName;
            this.appVersion = _AppVersion;
            this.currentCircuit = _circ_ref;
            this.compressFiles = _compress_files;
            this.standardSymbolTree = _standard_sym_tree;
            this.fuzzySearch = _fuzzy_search;
            this.searchWindowMinimized = _search_window_minimized;
            this.searchWindowMaximized = _search_window_maximized;
            this.searchWindowPosition = _search_window_position;
            this.searchWindowSize = _search_window_size;

            // Translation mode relabels the form with resource keys beginning "~". This has to
            // happen before TranslateControls below so that the new keys are translated as well.
            if (is_trans_table) {
                Text = "~TitleManageTranslationTables";
                labelFile.Text = "~LabelTranslationTable";
                buttonAssignSymbol.Visible = false;
                buttonAddAttribute.Text = "~ButtonAddLanguage";
                buttonEditAttributeProperties.Text = "~ButtonEditLanguageProperties";

                // Each extract button is disabled when its source, the project or the current
                // page, is missing.
                if (current_prj == null) {
                    buttonExtractTextsFromProject.Enabled = false;
                }
                if (currentCircuit == null) {
                    buttonExtractTextsFromPage.Enabled = false;
                }
            }
            else {
                // The extract buttons exist only for translation tables, so product mode hides
                // them.
                buttonExtractTextsFromPage.Visible = false;
                buttonExtractTextsFromProject.Visible = false;
            }


            // Replaces the "~" resource keys in all control texts with translated strings, then
            // wires the help button to Form_HelpButtonClicked.
            SharedResources.TranslateControls(this);
            SharedResources.ReplaceHelpButton(this, buttonHelp, Form_HelpButtonClicked);

            this.prj = current_prj;
            this.isTransTable = is_trans_table;
            this.dkiLanguages = dki_lngs;

            // Each tab's Tag holds the name of its DataTable. The add, edit, export and assign
            // handlers read SelectedTab.Tag to pick ds.Tables[...], so these strings must match
            // the table names that CreateFile writes.
            tabPageProducts.Tag = FTConst.Products;
            tabPageSupplier.Tag = FTConst.DKISupplier;
            tabPageWords.Tag = FTConst.Words;

            // Hides the tabs of the other mode. Hidden pages go to removedTabPages so the closing
            // handler can dispose them.
            if (is_trans_table) {
                HideTabPage(tabPageProducts);
                HideTabPage(tabPageSupplier);
            }
            else {
                HideTabPage(tabPageWords);
            }
        } // ctor

        /// <summary>
        /// Takes the page out of the tab control only if it is still there, and records it once, so
        /// a repeated call changes nothing.
        /// </summary>
        void HideTabPage(TabPage page) {
            if (tabControl.TabPages.Contains(page)) {
                tabControl.TabPages.Remove(page);
                if (!removedTabPages.Contains(page)) {
                    removedTabPages.Add(page);
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid columns for a freshly read DataSet. Old columns are cleared first so
        /// that no column of the previous file remains. Binding errors are swallowed, which leaves
        /// the grid empty, but the add-row flag, header translation, width adjustment and isBinding
        /// reset still run.
        /// </summary>
        void BindDataSet(DataSet dataSet) {
            isBinding = true;
            if (isTransTable) {
                dataGridViewWords.SuspendLayout();
                dataGridViewWords.Columns.Clear();
                // The new-row line comes back after the binding: Mono's grid sizes its cells while the bound columns
                // are still being added.
                dataGridViewWords.AllowUserToAddRows = false;
                // Sets a starting size mode. AdjustColumnWidths below replaces it once the real
                // widths are known.
                dataGridViewWords.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
                try {
                    dataGridViewWords.DataSource = dataSet;
                    dataGridViewWords.DataMember = FTConst.Words;
                }
                catch {
                }
                dataGridViewWords.AllowUserToAddRows = true;
                // Header texts that are resource keys are translated after binding, because the
                // bound columns only exist now.
                SharedResources.TransProg(dataGridViewWords.Columns);
                AdjustColumnWidths(dataGridViewWords);
                // Error marks sit on grid rows, so the check can only run once the rows exist.
                this.CheckTranslatedNumbers();
                dataGridViewWords.ResumeLayout();
            }
            else {
                dataGridViewProducts.SuspendLayout();
                dataGridViewSupplier.SuspendLayout();
                dataGridViewProducts.Columns.Clear();
                dataGridViewSupplier.Columns.Clear();
                dataGridViewProducts.AllowUserToAddRows = dataGridViewSupplier.AllowUserToAddRows = false;
                dataGridViewProducts.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                dataGridViewSupplier.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                try {
                    // Added before binding so that the products grid shows the supplier field as a
                    // drop-down of SupplierName values from the supplier table. DataPropertyName
                    // ties the column to the products table's supplier column.
                    DataGridViewComboBoxColumn supplierColumn = new DataGridViewComboBoxColumn();
                    supplierColumn.DataSource = dataSet.Tables[FTConst.DKISupplier];
                    supplierColumn.DisplayMember = "SupplierName";
                    supplierColumn.DataPropertyName = FTConst.DKISupplier;
                    supplierColumn.HeaderText = FTConst.DKISupplier;
                    supplierColumn.SortMode = DataGridViewColumnSortMode.Automatic;
                    dataGridViewProducts.Columns.Add(supplierColumn);
                    dataGridViewProducts.DataSource = dataSet;
                    dataGridViewProducts.DataMember = FTConst.Products;
                    dataGridViewSupplier.DataSource = dataSet;
                    dataGridViewSupplier.DataMember = FTConst.DKISupplier;
                    // Gives the supplier grid's first column the table name as its header. Files
                    // made by CreateFile have a single SupplierName column there.
                    if (dataGridViewSupplier.Columns != null && dataGridViewSupplier.Columns.Count > 0) {
                        dataGridViewSupplier.Columns[0].HeaderText = FTConst.DKISupplier;
                    }
                }
                catch {
                }
                dataGridViewProducts.AllowUserToAddRows = dataGridViewSupplier.AllowUserToAddRows = true;
                SharedResources.TransProg(dataGridViewProducts.Columns);
                SharedResources.TransProg(dataGridViewSupplier.Columns);
                AdjustColumnWidths(dataGridViewProducts);
                AdjustColumnWidths(dataGridViewSupplier);
                dataGridViewProducts.ResumeLayout();
                dataGridViewSupplier.ResumeLayout();
            }

            isBinding = false;
        }

        /// <summary>
        /// Sums the current column widths. If they fit in the client area, Fill stretches the
        /// columns over the free space. Otherwise the columns are sized once to their contents
        /// (AllCells) and then frozen with None, so later edits do not resize them and the user can
        /// drag widths. Example: three columns of 100 pixels (300) in a 557-pixel grid take Fill.
        /// </summary>
        void AdjustColumnWidths(DataGridView dv) {
            int wh = 0;
            foreach (DataGridViewColumn dgvc in dv.Columns) {
                wh += dgvc.Width;
            }
            if (wh < dv.ClientRectangle.Width) {
                dv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                return;
            }
            dv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
        }

        /// <summary>
        /// Every row whose first cell fails FTCompare.SkipComponentForComparison gets an error mark. Empty and null
        /// cells are never marked. Any exception simply stops the pass.
        /// </summary>
        void CheckTranslatedNumbers() {
            try {
                foreach (DataGridViewRow row in dataGridViewWords.Rows) {
                    if (row.Cells != null && row.Cells.Count > 0 && row.Cells[0].Value != null) {
                        String num_str = row.Cells[0].Value.ToString();
                        if (!String.IsNullOrEmpty(num_str) && !FTCompare.SkipComponentForComparison(num_str)) {
                            row.Cells[0].ErrorText = SharedResources.TransProg("~MessageDrawingWarningTranslatedNumbers");
                        }
                    }
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Reads the XML with its schema into a new DataSet, adds the name to the mode's list and
        /// the combo box if it is not already there, binds the set and makes it current. On any
        /// exception it returns false and currentFileName keeps its old value.
        /// </summary>
        bool LoadFile(String file_name) {
            try {
                DataSet ds = new DataSet();
                // The same lock guards every read and write of these data files in this form.
                lock (SharedResources._f334c_) {
                    ds.ReadXml(file_name);
                }

                // The file is listed before binding, so a file that reads but fails later still
                // stays in the list.
                if (isTransTable) {
                    if (!dataBaseOptions._f1ab0_.Contains(file_name)) {
                        comboBoxFile.Items.Add(file_name);
                        dataBaseOptions._f1ab0_.Add(file_name);
                    }
                }
                else {
                    if (!dataBaseOptions._f1aaf_.Contains(file_name)) {
                        comboBoxFile.Items.Add(file_name);
                        dataBaseOptions._f1aaf_.Add(file_name);
                    }
                }

                BindDataSet(ds);
                // currentFileName is set before the combo text. Setting Text on a drop-down list
                // selects the matching entry and can raise SelectedIndexChanged; since the name
                // already equals currentFileName, that handler neither saves nor reloads.
                currentFileName = file_name;
                comboBoxFile.Text = currentFileName;
            } catch {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ButtonOK carries DialogResult.OK, so the form closes after this handler. Edits are saved
        /// first, and the file is remembered as the default that ManageProductDataBase_Load
        /// preselects next time.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e) {
            this.SaveCurrentFile();

            // The default is only stored for a file that exists on disk. In product mode it goes
            // to _f1ab1_, in translation mode to _f1ab2_.
            if (!String.IsNullOrEmpty(currentFileName) && File.Exists(currentFileName)) {
                if (isTransTable) {
                    SharedResources._f1ab2_ = currentFileName;
                }
                else {
                    SharedResources._f1ab1_ = currentFileName;
                }
            }

            // Runs whether or not a file was current.
            dataBaseOptions._f4d59_();
        }

        /// <summary>
        /// Writes the bound DataSet back to currentFileName with its schema. For product databases
        /// this includes the supplier table, which shares that DataSet. Nothing is written when no
        /// file is current or its directory is gone, and write errors are reported to the user.
        /// </summary>
        void SaveCurrentFile() {
            try {
                if (currentFileName != null && Directory.Exists(Path.GetDirectoryName(currentFileName))) {
                    lock (SharedResources._f334c_) {
                        if (isTransTable) {
                            ((DataSet)dataGridViewWords.DataSource).WriteXml(currentFileName, XmlWriteMode.WriteSchema);
                        }
                        else {
                            ((DataSet)dataGridViewProducts.DataSource).WriteXml(currentFileName, XmlWriteMode.WriteSchema);
                        }
                    }
                }
            }
            catch {
                MessageBox.Show(currentFileName + "\n" + SharedResources.TransProg("~MessageFailedToSaveFile"),
                    AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Chooses the DataSet of the grid on the current tab. The products grid's set also holds
        /// the supplier table, so the Tag then picks either table from it.
        /// </summary>
        private void buttonAddAttribute_Click(object sender, EventArgs e) {
            try {
                DataSet ds = (DataSet)dataGridViewProducts.DataSource;
                if (tabControl.SelectedTab == tabPageWords) {
                    ds = (DataSet)dataGridViewWords.DataSource;
                }
                string table_name = (string)tabControl.SelectedTab.Tag;
                // The captions of the existing columns are handed to the dialog together with the
                // table's role.
                List<string> col_names = new List<string>(ds.Tables[table_name].Columns.Count);
                foreach (DataColumn dc in ds.Tables[table_name].Columns) {
                    col_names.Add(dc.Caption);
                }
                // The second argument is true for the products and words tables and false for the
                // supplier table. Language definitions are passed only in translation mode.
                AddAttributeDialogEx nti = new AddAttributeDialogEx(
                    col_names,
                    table_name == FTConst.Products || table_name == FTConst.Words,
                    isTransTable ? dkiLanguages : null,
                    AppName);
                if (nti.ShowDialog() == DialogResult.OK) {
                    DataTable dt = ds.Tables[table_name];
                    try {
                        // Adds a column named _f89_ of type _f8a_ from the dialog. A duplicate
                        // name makes DataColumnCollection.Add throw, and that is swallowed, so
                        // nothing happens.
                        DataColumn dc =
                            dt.Columns.Add(nti._f89_, nti._f8a_);
                        // The "link-type" extended property is only attached to string columns,
                        // and only when the dialog returned a non-empty _f8b_.
                        if (nti._f8a_ == typeof(string) && !String.IsNullOrEmpty(nti._f8b_)) {
                            dc.ExtendedProperties.Add("link-type", nti._f8b_);
                        }
                        // The new column reaches the grid through the binding. Its header key is
                        // translated here.
                        if (isTransTable) {
                            SharedResources.TransProg(dataGridViewWords.Columns);
                        }
                        else {
                            SharedResources.TransProg(dataGridViewProducts.Columns);
                            SharedResources.TransProg(dataGridViewSupplier.Columns);
                        }
                    } catch {
                    }
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Opens the properties dialog on the DataTable of the current tab. Its result is not read;
        /// any changes are made directly on the table that SaveCurrentFile writes later.
        /// </summary>
        private void buttonEditAttributeProperties_Click(object sender, EventArgs e) {
            try {
                DataSet ds = (DataSet)dataGridViewProducts.DataSource;
                if (tabControl.SelectedTab == tabPageWords) {
                    ds = (DataSet)dataGridViewWords.DataSource;
                }
                String table_name = (String)tabControl.SelectedTab.Tag;
                AttributePropertiesFormEx olf =
                    new AttributePropertiesFormEx(ds.Tables[table_name], isTransTable);
                olf.ShowDialog();
            }
            catch {
            }
        }

        /// <summary>
        /// Removes the selected rows of the grid on the current tab, which deletes the bound data
        /// rows. The placeholder row for new entries is skipped because it cannot be removed. The
        /// deletions reach the file on the next save.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e) {
            if (tabControl.SelectedTab == tabPageProducts) {
                foreach (DataGridViewRow row in dataGridViewProducts.SelectedRows) {
                    if (!row.IsNewRow) {
                        dataGridViewProducts.Rows.Remove(row);
                    }
                }
            }
            else if (tabControl.SelectedTab == tabPageSupplier) {
                foreach (DataGridViewRow row in dataGridViewSupplier.SelectedRows) {
                    if (!row.IsNewRow) {
                        dataGridViewSupplier.Rows.Remove(row);
                    }
                }
            }
            else if (tabControl.SelectedTab == tabPageWords) {
                foreach (DataGridViewRow row in dataGridViewWords.SelectedRows) {
                    if (!row.IsNewRow) {
                        dataGridViewWords.Rows.Remove(row);
                    }
                }
            }
        }

        /// <summary>
        /// Aktualisiert den Aktivierungszustand aller Schaltflächen.
        /// </summary>
        void UpdateButtons() {
            // Skipped while binding, because grid selection events fire as columns and rows are
            // rebuilt. File-level buttons need a selected combo entry; delete needs selected rows
            // on the current tab.
            if (!isBinding) {
                buttonRemoveFileFromList.Enabled = comboBoxFile.SelectedIndex >= 0;
            buttonAddAttribute.Enabled = comboBoxFile.SelectedIndex >= 0;
                buttonEditAttributeProperties.Enabled = comboBoxFile.SelectedIndex >= 0;
                buttonExport.Enabled = comboBoxFile.SelectedIndex >= 0;

                if (tabControl.SelectedTab == tabPageProducts) {
                    buttonDelete.Enabled = dataGridViewProducts.SelectedRows.Count > 0;
                    // Symbol assignment is offered only on the products tab, and only when rows
                    // are selected.
                    buttonAssignSymbol.Enabled = dataGridViewProducts.SelectedRows.Count > 0;
                }
                else if (tabControl.SelectedTab == tabPageSupplier) {
                    buttonDelete.Enabled = dataGridViewSupplier.SelectedRows.Count > 0;
                    buttonAssignSymbol.Enabled = false;
                }
                else if (tabControl.SelectedTab == tabPageWords) {
                    buttonDelete.Enabled = dataGridViewWords.SelectedRows.Count > 0;
                    buttonAssignSymbol.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Every grid's SelectionChanged ends here, so the buttons follow the selection.
        /// </summary>
        private void dataGridView_SelectionChanged(object sender, EventArgs e) {
            UpdateButtons();
        }

        /// <summary>
        /// A tab change alters which grid's selection counts, so the buttons are updated the same
        /// way.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e) {
            dataGridView_SelectionChanged(sender, e);
        }

        /// <summary>
        /// A null table makes CreateFile start from an empty table, and a null name leaves the save
        /// dialog's file name empty.
        /// </summary>
        private void buttonNew_Click(object sender, EventArgs e) {
            CreateFile(null, null);
        }

        /// <summary>
        /// Builds a new data file from the given table (for example an imported one) or from an
        /// empty table, after asking for a target path. It repairs the key column so that the
        /// primary key can be set, writes the DataSet with its schema and then loads it through
        /// LoadFile, which lists and binds it. Cancelling the dialog returns before anything is
        /// written.
        /// </summary>
        void CreateFile(DataTable table, string def_file_name) {
            UIFileDialog ofd = new UIFileDialog(
                new XMLInOut.GetBitmapFromFileDelegate(new XMLInOut(ftkb)._f3c82_),
                true, SharedResources.TransProg(isTransTable ? "~LabelTranslationTable" : "~LabelProductDataBase"));
            ofd.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;
            ofd.SaveFile.AddExtension = true;

            if (isTransTable) {
                ofd.SaveFile.DefaultExt = "xmltt";
                ofd.SaveFile.InitialDirectory = getLastPath(".xmltt");
                ofd.SaveFile.Filter = SharedResources.TransProg("~FileTypeDataTranslationTables") + " (*.xmltt)|*.xmltt|"
                        + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";
            }
            else {
                ofd.SaveFile.DefaultExt = "xmldb";
                ofd.SaveFile.InitialDirectory = getLastPath(".xmldb");
                ofd.SaveFile.Filter = SharedResources.TransProg("~FileTypeDataBaseFiles") + " (*.xmldb)|*.xmldb|"
                        + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";
            }

            if (def_file_name != null) {
                ofd.SaveFile.FileName = def_file_name;
            }

            DialogResult dlg_res = ofd.ShowDialog(this);
            if (dlg_res != DialogResult.OK) {
                return;
            }
            String file_name = ofd.SaveFile.FileName;
            ofd.Dispose();

            if (dlg_res == DialogResult.OK) {
                setLastPath(file_name);
                // _c237_.CreateBackup is called on the chosen path before the new content
                // overwrites it.
                _c237_.CreateBackup(file_name);

                DataSet ds = new DataSet();
                // Translation table: a Words table whose TextID column must end up unique so that
                // it can serve as the primary key.
                if (isTransTable) {
                    // Übersetzungstabelle
                    if (table == null) {
                        table = new DataTable();
                    }
                    table.TableName = FTConst.Words;
                    DataColumn originalColumn;
                    if (table.Columns.Contains(FTConst.TextID)) {
                        originalColumn = table.Columns[FTConst.TextID];
                    }
                    else {
                        originalColumn = table.Columns.Add(FTConst.TextID, typeof(string));
                    }
                    // Maps upper-case texts to the next suffix number to try. Texts already in use
                    // are entered with 1.
                    Dictionary<string, int> original_texts =
                        new Dictionary<string, int>();

                    // A one-column table with a primary key acts as a second uniqueness guard.
                    // Adding a duplicate throws, and the loop below appends "_" until the row
                    // fits.
                    DataTable check_table = new DataTable();
                    check_table.Columns.Add("unique");
                    DataColumn dcUnique = check_table.Columns[0];
                    check_table.PrimaryKey = new DataColumn[] { dcUnique };
                    foreach (DataRow dr in table.Rows) {
                        // Non-string cells such as DBNull count as empty text.
                        string text = (dr.ItemArray[originalColumn.Ordinal] is string)
                            ? (string)dr.ItemArray[originalColumn.Ordinal] : "";
                        string unique_text = text.ToUpperInvariant();
                        // Empty or repeated texts get "_n" suffixes, compared case-insensitively.
                        // Example: rows "Motor", "MOTOR", "" and "Motor_1" become "Motor",
                        // "MOTOR_1", "?_1" and "Motor_1_1". After each renaming the base text's
                        // counter moves past the number used.
                        if (String.IsNullOrEmpty(unique_text)
                            || original_texts.ContainsKey(unique_text)) {
                            string base_text = !String.IsNullOrEmpty(text) ? text : "?";
                            string base_unique_text = base_text.ToUpperInvariant();
                            int num = original_texts.ContainsKey(base_unique_text)
                                    ? original_texts[base_unique_text] : 1;
                            text = base_text + "_" + num.ToString();
                            while (original_texts.ContainsKey(text.ToUpperInvariant())) {
                                ++num;
                                text = base_text + "_" + num.ToString();
                            }
                            dr[originalColumn] = text;
                            original_texts[base_unique_text] = num + 1;
                            unique_text = text.ToUpperInvariant();
                        }
                        while (true) {
                            try {
                                check_table.Rows.Add(new[] { unique_text });
                                break;
                            } catch {
                                text += "_";
                                unique_text += "_";
                            }
                        }
                        // Registers the final text with counter 1, so a later duplicate of it
                        // starts at "_1".
                        original_texts.Add(unique_text, 1);
                        dr[originalColumn] = text;
                    }
                    // TextID becomes the primary key. ExtractTexts relies on it for Rows.Contains
                    // and Rows.Find.
                    table.PrimaryKey = new DataColumn[] { originalColumn };

                    ds.Tables.Add(table);
                }
                else {
                    // Produkttabelle
                    if (table == null) {
                        table = new DataTable();
                    }
                    // Product database: the products table gets part-number and symbol-name
                    // columns if they are missing, and a supplier table is built from the distinct
                    // supplier values.
                    table.TableName = FTConst.Products;
                    DataTable suppliers_table = new DataTable();
                    suppliers_table.TableName = FTConst.DKISupplier;
                    DataColumn keyColumn;

                    if (table.Columns.Contains(FTConst.DKIPartNumber)) {
                        keyColumn = table.Columns[FTConst.DKIPartNumber];
                    } else {
                        keyColumn = table.Columns.Add(FTConst.DKIPartNumber, typeof(string));
                    }
                    if (!table.Columns.Contains(FTConst.DKISymbolName)) {
                        table.Columns.Add(FTConst.DKISymbolName, typeof(string));
                    }

                    // Keyed by the upper-case name, with the first spelling seen as the value. It
                    // is seeded with an empty entry and one fixed entry, so "abc" and "ABC" in the
                    // data yield a single supplier row "abc".
                    Dictionary<string, string> suppliers = new Dictionary<string, string>();
                    suppliers.Add("", "");
                    suppliers.Add("ZALLEVIA", "Zallevia");

                    DataColumn supplierColumn;
                    if (table.Columns.Contains(FTConst.DKISupplier)) {
                        supplierColumn = table.Columns[FTConst.DKISupplier];
                        foreach (DataRow dr in table.Rows) {
                            String supp = dr.ItemArray[supplierColumn.Ordinal] as String;
                            if (supp != null) {
                                String unique_supp = supp.ToUpper();
                                if (!suppliers.ContainsKey(unique_supp)) {
                                    try {
                                        suppliers.Add(unique_supp, supp);
                                    } catch {
                                    }
                                }
                            }
                        }
                    }
                    else {
                        supplierColumn = table.Columns.Add(FTConst.DKISupplier, typeof(string));
                    }

                    // SupplierName is the key of the supplier table. Its rows are added in sorted
                    // order, so the empty name comes first.
                    DataColumn supplierNameColumn = suppliers_table.Columns.Add(FTConst.SupplierName, typeof(string));
                    suppliers_table.PrimaryKey = new DataColumn[] { supplierNameColumn };

                    List<string> supplierNames = new List<string>(suppliers.Values.Count);
                    foreach (String supplier in suppliers.Values) {
                        try { supplierNames.Add(supplier); } catch { }
                    }
                    supplierNames.Sort();
                    foreach (String supplier in supplierNames) {
                        suppliers_table.Rows.Add(supplier);
                    }

                    // The same suffix scheme as for translation texts, applied to part numbers,
                    // with the new name registered right away. Example: "R1", "r1" and an empty
                    // cell become "R1", "r1_1" and "?_1".
                    Dictionary<string, int> usedKeys =
                        new Dictionary<string, int>();
                    foreach (DataRow dr in table.Rows) {
                        string text = (dr.ItemArray[keyColumn.Ordinal] is string)
                            ? (string)dr.ItemArray[keyColumn.Ordinal] : "";
                        string upper = text.ToUpper();
                        if (!string.IsNullOrEmpty(upper) && !usedKeys.ContainsKey(upper)) {
                            usedKeys.Add(upper, 1);
                        } else {
                            string base_text = !String.IsNullOrEmpty(text) ? text : "?";
                            string base_unique_text = base_text.ToUpper();
                            int num = usedKeys.ContainsKey(base_unique_text)
                                    ? usedKeys[base_unique_text] : 1;
                            text = base_text + "_" + num.ToString();
                            while (usedKeys.ContainsKey(text.ToUpper())) {
                                ++num;
                                text = base_text + "_" + num.ToString();
                            }
                            dr[keyColumn] = text;
                            usedKeys[base_unique_text] = num + 1;
                            usedKeys.Add(text.ToUpper(), 1);
                        }

                        // Hersteller korrigieren
                        if (!(dr.ItemArray[supplierColumn.Ordinal] is string)
                            || ((string)dr.ItemArray[supplierColumn.Ordinal]) == null) {
                            dr[supplierColumn] = "";
                        }
                    } // end foreach
                    // Products are keyed by the pair of supplier and part number, so the same part
                    // number may exist once per supplier.
                    table.PrimaryKey = new DataColumn[] { supplierColumn, keyColumn };
                    ds.Tables.Add(table);
                    ds.Tables.Add(suppliers_table);
                    // Adding the relation also creates a foreign-key constraint, so every
                    // product's supplier value must exist as a SupplierName. The empty row and the
                    // collected names ensure this.
                    ds.Relations.Add(supplierNameColumn, supplierColumn);
                }

                lock (SharedResources._f334c_) {
                    ds.WriteXml(file_name, XmlWriteMode.WriteSchema);
                }

                // The file is read back through LoadFile so that the grids bind to the set as
                // stored on disk. The result of LoadFile is not checked.
                LoadFile(file_name);
            }
        }

        /// <summary>
        /// Asks for an existing file using the mode's extension filter and loads it. LoadFile
        /// catches its own failures and returns false, which is not shown to the user here.
        /// </summary>
        private void buttonOpen_Click(object sender, EventArgs e) {
            UIFileDialog ofd = new UIFileDialog(
                new XMLInOut.GetBitmapFromFileDelegate(new XMLInOut(ftkb)._f3c82_),
                false, SharedResources.TransProg(isTransTable ? "~LabelTranslationTable" : "~LabelProductDataBase"));
            ofd.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;
            // The dialog's _f3c7d_ member gets the same settings that CreateFile gives SaveFile.
            ofd._f3c7d_.AddExtension = true;
            if (isTransTable) {
                ofd._f3c7d_.InitialDirectory = getLastPath(".xmltt");
                ofd._f3c7d_.Filter = SharedResources.TransProg("~FileTypeDataTranslationTables") + " (*.xmltt)|*.xmltt|"
                        + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";
            }
            else {
                ofd._f3c7d_.InitialDirectory = getLastPath(".xmldb");
                ofd._f3c7d_.Filter = SharedResources.TransProg("~FileTypeDataBaseFiles") + " (*.xmldb)|*.xmldb|"
                        + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";
            }
            DialogResult dlg_res = ofd.ShowDialog(this);
            string file_name = ofd._f3c7d_.FileName;
            ofd.Dispose();

            if (dlg_res == DialogResult.OK) {
                setLastPath(file_name);

                try {
                    this.LoadFile(file_name);
                }
                catch {
                    return;
                }
            }
        }

        /// <summary>
        /// Fills the combo box with the stored file names that still exist and preselects one.
        /// Setting SelectedIndex raises comboBoxFile_SelectedIndexChanged, which loads that file,
        /// because currentFileName is still null.
        /// </summary>
        private void ManageProductDataBase_Load(object sender, EventArgs e) {
            try {
                int i = -1;

                // Dateiname der Datenbank
                if (isTransTable) {
                    foreach (String fileName in dataBaseOptions._f1ab0_) {
                        if (File.Exists(fileName)) {
                            comboBoxFile.Items.Add(fileName);
                            // A match with selectedTable wins. The default from
                            // SharedResources._f1ab2_ is taken only while i is still below 0.
                            // Names whose file no longer exists are left out of the combo box but
                            // stay in the options list.
                            if (selectedTable != null && selectedTable.ToLower() == fileName.ToLower()) {
                                i = comboBoxFile.Items.Count - 1;
                            }
                            else if (i < 0 && !String.IsNullOrEmpty(SharedResources._f1ab2_) && SharedResources._f1ab2_.ToLower() == fileName.ToLower()) {
                                i = comboBoxFile.Items.Count - 1;
                            }
                        }
                    }
                } else {
                    // In product mode the stored default _f1ab1_ decides the preselection. If
                    // names repeat, the last match wins.
                    foreach (String fileName in dataBaseOptions._f1aaf_) {
                        if (File.Exists(fileName)) {
                            comboBoxFile.Items.Add(fileName);
                            if (!String.IsNullOrEmpty(SharedResources._f1ab1_) && SharedResources._f1ab1_.ToLower() == fileName.ToLower()) {
                                i = comboBoxFile.Items.Count - 1;
                            }
                        }
                    }
                }

                // When nothing matches, no file is loaded and the grids stay empty until the user
                // picks one.
                if (i >= 0) {
                    comboBoxFile.SelectedIndex = i;
                }
            }
            catch {
            }
            // Runs even after an exception, so the buttons match whatever was loaded.
            UpdateButtons();
        }

        /// <summary>
        /// Runs on user choices and also when LoadFile or ManageProductDataBase_Load set the
        /// selection. The comparison with currentFileName keeps a file from being saved over itself
        /// and reloaded.
        /// </summary>
        private void comboBoxFile_SelectedIndexChanged(object sender, EventArgs e) {
            // Neue Tabelle gewählt
            string file_name = comboBoxFile.Text;
            try {
                if (file_name != currentFileName) {
                    // Speichern der letzten Änderungen
                    this.SaveCurrentFile();
                    LoadFile(file_name);
                }
            }
            catch {
            }
            UpdateButtons();
        }

        /// <summary>
        /// Takes the selected name out of the combo box and the mode's stored list, then clears the
        /// grid columns. The file itself stays on disk.
        /// </summary>
        private void buttonRemoveFileFromList_Click(object sender, EventArgs e) {
            // Datei aus Liste entfernen
            string file_name = comboBoxFile.Text;
            try {
                comboBoxFile.Items.Remove(file_name);
            }
            catch {
            }
            try {
                if (isTransTable) {
                    dataBaseOptions._f1ab0_.Remove(file_name);
                } else {
                    dataBaseOptions._f1aaf_.Remove(file_name);
                }
            }
            catch {
            }

            dataGridViewProducts.Columns.Clear();
            dataGridViewSupplier.Columns.Clear();
            dataGridViewWords.Columns.Clear();

            buttonRemoveFileFromList.Enabled = comboBoxFile.SelectedIndex >= 0;
        }

        /// <summary>
        /// Reads a text or CSV file through the ImportDataBase dialog and passes the resulting
        /// table to CreateFile. The suggested name is the source path with the mode's extension,
        /// for example "parts.csv" becomes "parts.xmldb".
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e) {
            UIFileDialog ofd = new UIFileDialog(
                new XMLInOut.GetBitmapFromFileDelegate(new XMLInOut(ftkb)._f3c82_),
                false, SharedResources.TransProg(isTransTable ? "~LabelTranslationTable" : "~LabelProductDataBase")) {
                PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom,
                _f3c7d_ = {
                    AddExtension = true,
                    InitialDirectory = getLastPath(".txt"),
                    Filter = SharedResources.TransProg("~FileTypeTextFiles") + " (*.txt;*.csv)|*.txt;*.csv|"
                        + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*"
                }
            };
            DialogResult dlg_res = ofd.ShowDialog(this);
            string file_name = ofd._f3c7d_.FileName;
            ofd.Dispose();

            if (dlg_res == DialogResult.OK) {
                setLastPath(file_name);
                try {
                    ImportDataBase idb =
                        new ImportDataBase(file_name, isTransTable, dkiLanguages, AppName);
                    if (idb.ShowDialog() == DialogResult.OK) {
                        DataTable importedTable = idb.ImportedTable;
                        if (importedTable != null) {
                            CreateFile(importedTable, Path.ChangeExtension(file_name, isTransTable ? "xmltt" : "xmldb"));
                        }
                    }
                }
                catch {
                }
            }
        }

        /// <summary>
        /// In translation mode the words grid is always used; otherwise the supplier grid is used
        /// on the supplier tab and the products grid on any other.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e) {
            try {
                string table_name = (string)tabControl.SelectedTab.Tag;
                DataGridView grid =
                    (isTransTable ? dataGridViewWords : (table_name == FTConst.DKISupplier ? dataGridViewSupplier : dataGridViewProducts));
                DataSet ds = (DataSet)grid.DataSource;
                // The sort is passed on as a column index (0 when the grid is unsorted) and a
                // direction of 1 for ascending, -1 for descending or 0 for none.
                int sort_column_index = grid.SortedColumn != null ? grid.SortedColumn.Index : 0;
                int sort_order = 0;
                if (grid.SortOrder == SortOrder.Ascending) {
                    sort_order = 1;
                }
                else if (grid.SortOrder == SortOrder.Descending) {
                    sort_order = -1;
                }
                ExportDataBase edb = new ExportDataBase(
                    ds.Tables[table_name], sort_column_index, sort_order, isTransTable);
                if (edb.ShowDialog() == DialogResult.OK) {
                    string[] lines = edb.ExportLines;
                    if (lines != null) {
                        UIFileDialog sfd = new UIFileDialog(
                            new XMLInOut.GetBitmapFromFileDelegate(new XMLInOut(ftkb)._f3c82_),
                            true, SharedResources.TransProg(isTransTable ? "~LabelTranslationTable" : "~LabelProductDataBase"));
                        sfd.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;
                        sfd.SaveFile.AddExtension = true;
                        sfd.SaveFile.DefaultExt = "txt";
                        sfd.SaveFile.InitialDirectory = getLastPath(".txt");
                        sfd.SaveFile.Filter = SharedResources.TransProg("~FileTypeTextFiles") + " (*.txt;*.csv)|*.txt;*.csv|"
                            + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";

                        // The suggested name is the current data file's base name with ".txt", and
                        // only when that file exists.
                        if (comboBoxFile.Text != null && File.Exists(comboBoxFile.Text)) {
                            sfd.SaveFile.FileName = Path.GetFileNameWithoutExtension(comboBoxFile.Text) + ".txt";
                        }
                        DialogResult dlg_res = sfd.ShowDialog(this);
                        string file_name = sfd.SaveFile.FileName;
                        sfd.Dispose();
                        if (dlg_res == DialogResult.OK) {
                            setLastPath(file_name);

                            // Writes the lines prepared by the export dialog in the encoding it
                            // chose.
                            System.IO.File.WriteAllLines(file_name, lines, edb.encoding);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lets the user pick a symbol and writes its name into the selected product rows. The
        /// symbol is also copied into the component library that sits beside the database file.
        /// </summary>
        private void buttonAssignSymbol_Click(object sender, EventArgs e) {
            try {
                if (tabControl.SelectedTab == tabPageProducts) {
                    // Gemeinsames Symbol der gewählten Zeilen ermitteln
                    string symbol_name = null;
                    // Finds the symbol shared by all selected rows, to preselect it in the search.
                    // Non-string cells are ignored. Example: "A", "A" and an empty cell give "A";
                    // "A" and "B" give null.
                    foreach (DataGridViewRow row in dataGridViewProducts.SelectedRows) {
                        if (row.Cells[FTConst.DKISymbolName].Value is string) {
                            string value = (string)row.Cells[FTConst.DKISymbolName].Value;
                            if (symbol_name == null || value == symbol_name) {
                                symbol_name = value;
                            }
                            else {
                                symbol_name = null;
                                break;
                            }
                        }
                    }

                    // The symbol trees start with the standard tree. The component library with
                    // the database's path and a ".lib" extension is added if it is already loaded.
                    List<FTTreeNode> sym_trees = new List<FTTreeNode>() { standardSymbolTree.circuit_tree };
                    FTProject comp_lib = null;
                    try {
                        string lib_file_name = Path.ChangeExtension(currentFileName, ".lib");
                        // Path.ChangeExtension returns null only for a null path, so this skips
                        // the lookup when no file is current.
                        if (lib_file_name != null) {
                            comp_lib = getCompLibByFileName(lib_file_name);
                            if (comp_lib != null && comp_lib.circuit_tree != null) {
                                sym_trees.Add(comp_lib.circuit_tree);
                            }
                        }
                    }
                    catch {
                    }
                    try {
                        FTProject[] libs = getLibs();
                        // With more than one library from the host, the list is rebuilt from those
                        // libraries alone, without any whose _f4375_ is set. The standard tree and
                        // the library above are then not kept unless they are among them.
                        if (libs != null && libs.Length > 1) {
                            sym_trees = new List<FTTreeNode>(libs.Length);
                            foreach (FTProject lib in libs) {
                                if (lib.circuit_tree != null && !lib._f4375_) {
                                    sym_trees.Add(lib.circuit_tree);
                                }
                            }
                        }
                    }
                    catch {
                    }

                    string lib_name = null;
                    if (comp_lib != null && comp_lib.circuit_tree != null) {
                        lib_name = comp_lib.circuit_tree.text;
                    }

                    SymbolSearchDialog ssd = new SymbolSearchDialog(sym_trees, fuzzySearch, searchWindowMinimized, searchWindowMaximized,
                        searchWindowPosition, searchWindowSize, symbol_name, lib_name, null, null, false);
                    // Continues only if the dialog returned OK and a result.
                    if (ssd.ShowDialog() == DialogResult.OK && ssd.result != null) {
                        DataSet ds = (DataSet)dataGridViewProducts.DataSource;
                        string table_name = (string)tabControl.SelectedTab.Tag;
                        DataTable dt = ds.Tables[table_name];
                        // Adds the symbol-name column to the products table if it is missing, so
                        // that the cell assignment below has a target.
                        if (!dt.Columns.Contains(FTConst.DKISymbolName)) {
                            dt.Columns.Add(FTConst.DKISymbolName, typeof(string));
                            SharedResources.TransProg(dataGridViewProducts.Columns);
                        }
                        try {
                            // Bauteilbibliothek zur Datenbank ermitteln oder anlegen
                            if (comp_lib == null) {
                                string lib_file_name = Path.ChangeExtension(currentFileName, ".lib");
                                if (lib_file_name != null) {
                                    comp_lib = addCompLib(lib_file_name);
                                }
                                if (comp_lib == null) {
                                    comp_lib = new FTProject(lib_file_name);
                                    comp_lib.circuit_tree = new FTTreeNode(null);
                                    comp_lib.circuit_tree.text = Path.GetFileNameWithoutExtension(lib_file_name);
                                    comp_lib._f1e63_ = true;
                                    XMLInOut xml_out = new XMLInOut(ftkb) {
                                        creator_app = AppName,
                                        creator_version = appVersion
                                    };
                                    if (!xml_out.WriteProjectFile(lib_file_name, comp_lib, compressFiles, null)) {
                                        MessageBox.Show(lib_file_name + "\n" + SharedResources.TransProg("~MessageFailedToSaveFile"),
                                            AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    }
                                    else {
                                        comp_lib = addCompLib(lib_file_name);
                                    }
                                }
                            }

                            // Symbol in die Bibliothek übernehmen
                            if (comp_lib != null && !comp_lib._f2e71_(ssd.result.file_name, false)) {
                                FTCircuit circuit = new FTCircuit(ftkb, ssd.result.Clone(true, true, true));
                                circuit.description = ssd.result.description;
                                circuit.file_name = ssd.result.file_name;
                                circuit.basic_unit = ssd.result.basic_unit;
                                circuit._f2eea_ = ssd.result._f2eea_;
                                comp_lib.AddCircuitToTree(circuit);
                                comp_lib.SetChangedFlag(circuit);
                                comp_lib._f2f49_ = true;
                            }
                        }
                        catch {
                        }

                        // Runs even if copying into the library failed. Each selected row gets the
                        // symbol file's base name, for example ".../relay.x" gives "relay".
                        foreach (DataGridViewRow row in dataGridViewProducts.SelectedRows) {
                            row.Cells[FTConst.DKISymbolName].Value = Path.GetFileNameWithoutExtension(ssd.result.file_name);
                        }
                    }
                }
            }
            catch {
            }
        }

        /// <summary>
        /// An attribute name counts as translatable text only for attributes without an id, with a
        /// non-empty name that does not start with the resource-key marker "~".
        /// </summary>
        static bool IsAttributeNameExcluded(FTComponent.ComponentAttribute attrib) {
            if (!String.IsNullOrEmpty(attrib.id)) {
                return true;
            }
            else if (String.IsNullOrEmpty(attrib.name)) {
                return true;
            }
            else if (attrib.name.StartsWith("~")) {
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Values are skipped when empty, when the attribute has one of the listed ids or an id
        /// starting "~DKIWeb", or when they contain no cased letter.
        /// </summary>
        bool IsAttributeValueExcluded(FTComponent.ComponentAttribute attrib) {
            if (String.IsNullOrEmpty(attrib.value)) {
                return true;
            }

            if (!String.IsNullOrEmpty(attrib.id)) {
                if (attrib.id == FTConst.DKIIdentCode1) {
                    return true;
                }
                if (attrib.id == FTConst.DKIIdentCode2) {
                    return true;
                }
                if (attrib.id == FTConst.DKIType) {
                    return true;
                }
                if (attrib.id == FTConst.DKIUnit) {
                    return true;
                }
                if (attrib.id == FTConst.DKITubeCrossSection) {
                    return true;
                }
                if (attrib.id == FTConst.DKITubeLength) {
                    return true;
                }
                if (attrib.id == FTConst.DKIxStroke) {
                    return true;
                }
                if (attrib.id == FTConst.DKISymbolName) {
                    return true;
                }
                if (attrib.id == FTConst.DKIPartNumber) {
                    return true;
                }
                if (attrib.id == FTConst.LabelNumberOfWires) {
                    return true;
                }
                if (attrib.id == FTConst.DKIListPriceUnitEUR) {
                    return true;
                }
                if (attrib.id == FTConst.DKICustomPartNumber) {
                    return true;
                }
                if (attrib.id == FTConst.PotentialDesignation) {
                    return true;
                }
                if (attrib.id == FTConst.PotentialTarget) {
                    return true;
                }
                if (attrib.id == FTConst.TerminalLevel) {
                    return true;
                }
                if (attrib.id == FTConst.RefLocation) {
                    return true;
                }
                if (attrib.id == FTConst.ColumnHeaderItemPos) {
                    return true;
                }
                if (attrib.id == FTConst.TargetIDFrom) {
                    return true;
                }
                if (attrib.id == FTConst.TargetIDTo) {
                    return true;
                }
                if (attrib.id.StartsWith("~DKIWeb")) {
                    return true;
                }
            }

            // Lower and upper case are equal only if no character has case. Example: "230" and
            // "+/-" are skipped, while "230 V" is kept.
            if (attrib.value.ToLower() == attrib.value.ToUpper()) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Records in text_dic which languages a text occurs in. If the page's translation table
        /// knows the text, its translation is stored in all_trans under that language; the first
        /// translation found for a language wins. Empty texts are ignored.
        /// </summary>
        void AddText(string text, string lang, Dictionary<string, List<string>> text_dic,
            Dictionary<string, SharedResources.LanguageTable> all_trans, SharedResources.LanguageTable translations) {
            if (String.IsNullOrEmpty(text)) {
                return;
            }
            if (!text_dic.ContainsKey(text)) {
                text_dic.Add(text, new List<string>());
            }
            if (!text_dic[text].Contains(lang)) {
                text_dic[text].Add(lang);
            }
            try {
                if (translations != null && translations.id_texts.ContainsKey(text)) {
                    if (!all_trans.ContainsKey(text)) {
                        all_trans.Add(text, new SharedResources.LanguageTable());
                    }
                    if (!all_trans[text].id_texts.ContainsKey(lang)) {
                        all_trans[text].id_texts.Add(lang, translations.id_texts[text]);
                    }
                }
            } catch {
            }
        }

        /// <summary>
        /// Returns the translation gathered by AddText for the text and language, or null when
        /// there is none.
        /// </summary>
        string GetTranslation(string text, string lang, Dictionary<string, SharedResources.LanguageTable> all_trans) {
            try {
                if (all_trans.ContainsKey(text) && all_trans[text].id_texts.ContainsKey(lang)) {
                    return all_trans[text].id_texts[lang];
                }
            }
            catch {
            }
            return null;
        }

        /// <summary>
        /// Walks a tree node and its children recursively, using each node's own language and
        /// translation table. An exception stops only the current node's subtree, because every
        /// call has its own catch.
        /// </summary>
        void CollectTreeNodeTexts(FTTreeNode node, Dictionary<string, List<string>> all_text,
            Dictionary<string, SharedResources.LanguageTable> all_trans) {
            try {
                string lang = node._f4349_();
                SharedResources.LanguageTable translations = SharedResources.GetTranslationTable(node, prj);

                if (node.UserAttributes != null) {
                    foreach (FTComponent.ComponentAttribute attrib in node.UserAttributes) {
                        if (!IsAttributeNameExcluded(attrib)) {
                            AddText(attrib.name, lang, all_text, all_trans, translations);
                        }
                        if (!IsAttributeValueExcluded(attrib)) {
                            AddText(attrib.value, lang, all_text, all_trans, translations);
                        }
                    }
                }

                if (!string.IsNullOrEmpty(node.text)) {
                    AddText(node.text, lang, all_text, all_trans, translations);
                }

                // Alle Unterknoten untersuchen
                if (node.TreeNodes != null) {
                    foreach (FTTreeNode childNode in node.TreeNodes) {
                        CollectTreeNodeTexts(childNode, all_text, all_trans);
                    }
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Gathers texts from the project or the current page together with their languages and any
        /// known translations, then merges them into the words table. Without a bound table,
        /// CreateFile first asks for a new file; if the user cancels, the method returns.
        /// </summary>
        void ExtractTexts(bool entire_project) {
            if (!isTransTable) {
                return;
            }

            try {
                DataSet ds = (DataSet)dataGridViewWords.DataSource;
                if (ds == null || ds.Tables.Count < 1) {
                    CreateFile(null, null);
                }
                if (dataGridViewWords.DataSource == null) {
                    return;
                }

                Dictionary<string, List<string>> all_attr_name_value =
                    new Dictionary<string, List<string>>();
                Dictionary<string, SharedResources.LanguageTable> all_attr_name_value_trans =
                    new Dictionary<string, SharedResources.LanguageTable>();
                List<string> all_langs = new List<string>();

                List<FTCircuit> cir = new List<FTCircuit>();
                // Whole project: every circuit under the project's tree, plus the texts of the
                // tree nodes themselves. Otherwise only the current page is used.
                if (entire_project && prj != null && prj.circuit_tree != null) {
                    // Alle Seiten
                    foreach (FTCircuit circuit in prj.circuit_tree) {
                        cir.Add(circuit);
                    }
                    CollectTreeNodeTexts(prj.circuit_tree, all_attr_name_value, all_attr_name_value_trans);
                }
                else if (currentCircuit != null) {
                    // Nur aktuelle Seite
                    cir.Add(currentCircuit);
                }

                foreach (FTCircuit circuit in cir) {
                    // Circuits with _f2daf_ set are skipped entirely.
                    if (!circuit._f2daf_) {
                        string isolang = circuit._f2efc_(prj);
                        SharedResources.LanguageTable translations = SharedResources.GetTranslationTable(circuit, prj);
                        // Sprache der Seite ermitteln
                        if (String.IsNullOrEmpty(isolang)) {
                            isolang = circuit._f2efc_(prj);
                        }
                        // A language code becomes "~P_LANGUAGE_ISO_" plus the code when that
                        // resource key resolves, which TransProg shows by returning text that does
                        // not start with "~". Otherwise the raw code is used. The result names a
                        // column of the words table.
                        if (!String.IsNullOrEmpty(isolang)) {
                            string isolang_cp = "~P_LANGUAGE_ISO_" + isolang;
                            if (!SharedResources.TransProg(isolang_cp).StartsWith("~")) {
                                isolang = isolang_cp;
                            }
                            if (!all_langs.Contains(isolang)) {
                                all_langs.Add(isolang);
                            }
                        }

                        // Name und Wert der Seitenattribute hinzufügen
                        if (circuit.UserAttributes != null) {
                            foreach (FTComponent.ComponentAttribute attrib in circuit.UserAttributes) {
                                if (!IsAttributeNameExcluded(attrib)) {
                                    AddText(attrib.name, isolang, all_attr_name_value, all_attr_name_value_trans, translations);
                                }
                                if (!IsAttributeValueExcluded(attrib)) {
                                    AddText(attrib.value, isolang, all_attr_name_value, all_attr_name_value_trans, translations);
                                }
                            }
                        }

                        // Kommentar der Seite
                        if (!string.IsNullOrEmpty(circuit.description)) {
                            AddText(circuit.description, isolang, all_attr_name_value, all_attr_name_value_trans, translations);
                        }

                        // Alle Objekte untersuchen
                        foreach (FTComponent comp in circuit.Components) {
                            // Table objects contribute only their fixed texts and are not examined
                            // further.
                            if (comp.ClassType == FTObject.ObjectType.Table
                                    && comp.GraphProps.text_box != null
                                    && comp.GraphProps.text_box.TableLink != null
                                    && comp.GraphProps.text_box.TableLink.table != null) {
                                // Text im Stücklistenobjekt
                                try {
                                    string[] fixedTexts =
                                        comp.GraphProps.text_box.TableLink.table.GetAllFixedTexts();
                                    if (fixedTexts != null) {
                                        foreach (string txt in fixedTexts) {
                                            AddText(txt, isolang, all_attr_name_value, all_attr_name_value_trans, translations);
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                continue;
                            }

                            // Only these object kinds are searched. Text objects count only when
                            // they are not attached to another object and carry user attributes.
                            if (comp.ClassType == FTObject.ObjectType.Component
                                || (comp.ClassType == FTObject.ObjectType.Text && comp.attached_object == null && comp.UserAttributeCount > 0)
                                || comp.ClassType == FTObject.ObjectType.Cable
                                || comp.ClassType == FTObject.ObjectType._e16a_
                                || comp.ClassType == FTObject.ObjectType._e167_
                                || comp.ClassType == FTObject.ObjectType._e169_
                                || comp.ClassType == FTObject.ObjectType._e168_
                                || comp.ClassType == FTObject.ObjectType._e16b_
                                || comp.ClassType == FTObject.ObjectType._e165_
                                || comp.ClassType == FTObject.ObjectType.TerminalStrip
                                || comp.ClassType == FTObject.ObjectType.Bitmap
                                || comp._f3993_) {
                                // Objects are skipped when _f399d_()._f3997_ is set, when they
                                // have a drawing-frame attribute, or when their designation is the
                                // ruler.
                                if (!comp._f399d_()._f3997_
                                    && comp.GetAttributeValue("$DRAWINGFRAME_BORDER") == null
                                    && comp.GetAttributeValue("$DRAWINGFRAME_FIXED") == null
                                    && comp.designation != "$DIV_RULER_COMP") {
                                    if (comp.UserAttributes != null) {
                                        foreach (FTComponent.ComponentAttribute attrib in comp.UserAttributes) {
                                            if (!IsAttributeNameExcluded(attrib)) {
                                                AddText(attrib.name, isolang, all_attr_name_value, all_attr_name_value_trans, translations);
                                            }
                                            // Besides the general value filter, designation values
                                            // of cable bundles, terminal strips and potentials are
                                            // left out. Here the attribute name is compared, not
                                            // the id.
                                            if (!IsAttributeValueExcluded(attrib)
                                                && attrib.name != FTConst.CableBundleDesignation
                                                && attrib.name != FTConst.TerminalStripDesignation
                                                && attrib.name != FTConst.PotentialDesignation) {
                                                AddText(attrib.value, isolang, all_attr_name_value, all_attr_name_value_trans, translations);
                                            }
                                        }
                                    }
                                    if (comp.DKI.Attributes != null) {
                                        foreach (FTComponent.ComponentAttribute attrib in comp.DKI.Attributes) {
                                            if (!IsAttributeNameExcluded(attrib)) {
                                                AddText(attrib.name, isolang, all_attr_name_value, all_attr_name_value_trans, translations);
                                            }
                                            if (!IsAttributeValueExcluded(attrib)) {
                                                AddText(attrib.value, isolang, all_attr_name_value, all_attr_name_value_trans, translations);
                                            }
                                        }
                                    }

                                    // Text boxes that are not linked contribute their _f367e_
                                    // lines, or their TextLines when _f367e_ is null.
                                    if (comp.GraphProps.text_box != null
                                        && !comp.GraphProps.text_box.IsLinkedText
                                        && comp.GraphProps.text_box._f367e_ != null) {
                                        // Texte aus der Textbox
                                        foreach (string txt in comp.GraphProps.text_box._f367e_) {
                                            if (!String.IsNullOrEmpty(txt)) {
                                                AddText(txt, isolang, all_attr_name_value, all_attr_name_value_trans, translations);
                                            }
                                        }
                                    }
                                    else if (comp.GraphProps.text_box != null
                                        && !comp.GraphProps.text_box.IsLinkedText
                                        && comp.GraphProps.text_box.TextLines != null) {
                                        // Texte aus der Textbox
                                        foreach (string txt in comp.GraphProps.text_box.TextLines) {
                                            if (!String.IsNullOrEmpty(txt)) {
                                                AddText(txt, isolang, all_attr_name_value, all_attr_name_value_trans, translations);
                                            }
                                        }
                                    }

                                    // Lines attached to the component's connectors contribute
                                    // their user attributes as well.
                                    foreach (FTConnector connector in comp.GetAllConnectors()) {
                                        if (connector.line != null && connector.line.UserAttributes != null) {
                                            foreach (FTComponent.ComponentAttribute attrib in connector.line.UserAttributes) {
                                                if (!IsAttributeNameExcluded(attrib)) {
                                                    AddText(attrib.name, isolang, all_attr_name_value, all_attr_name_value_trans, translations);
                                                }
                                                if (!IsAttributeValueExcluded(attrib)) {
                                                    AddText(attrib.value, isolang, all_attr_name_value, all_attr_name_value_trans, translations);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                {
                    // Ermittelte Übersetzungen der Tabelle hinzufügen
                    DataTable dt = ((DataSet)dataGridViewWords.DataSource).Tables[FTConst.Words];
                    // Adds a column for each language found on the pages, so translations have a
                    // place to go.
                    foreach (String lang in all_langs) {
                        if (!dt.Columns.Contains(lang)) {
                            dt.Columns.Add(lang, typeof(string));
                        }
                    }
                    SharedResources.TransProg(dataGridViewWords.Columns);

                    if (!dt.Columns.Contains(FTConst.TextID)) {
                        dt.Columns.Add(FTConst.TextID, typeof(string));
                    }

                    // Alle Original-Texte hinzufügen
                    foreach (String text in all_attr_name_value.Keys) {
                        try {
                            double d;
                            if (text.Length > 1
                                && !text.StartsWith("~")
                                && !text.StartsWith("%")
                                && !double.TryParse(text, out d)) {
                                // Rows.Contains and Rows.Find need a primary key. Files made by
                                // CreateFile have TextID as that key.
                                if (dt.Rows.Contains(text)) {
                                    DataRow dr = dt.Rows.Find(text);

                                    // langs: Hinzufügen aktuell übersetzter Text
                                    for (int pos = 0; pos < dt.Columns.Count; ++pos) {
                                        DataColumn column = dt.Columns[pos];
                                        if (!(dr.ItemArray[pos] is string)
                                            || String.IsNullOrEmpty((string)dr.ItemArray[pos])) {
                                            if (all_attr_name_value[text].Contains(column.Caption)) {
                                                dr[pos] = GetTranslation(text, column.Caption, all_attr_name_value_trans);
                                            }
                                        }
                                    }
                                }
                                else {
                                    // A new row gets the text as TextID, and a translation in each
                                    // language column where the text occurs.
                                    string[] items = new string[dt.Columns.Count];
                                    for (int pos = 0; pos < dt.Columns.Count; ++pos) {
                                        DataColumn column = dt.Columns[pos];
                                        if (column.Caption == FTConst.TextID) {
                                            items[pos] = text;
                                        }
                                        else if (all_attr_name_value[text].Contains(column.Caption)) {
                                            items[pos] = GetTranslation(text, column.Caption, all_attr_name_value_trans);
                                        }
                                    }
                                    dt.Rows.Add(items);
                                }
                            }
                        }
                        catch {
                        }
                    }
                }
            }
            catch {
            }
        }

        private void buttonExtractTextsFromProject_Click(object sender, EventArgs e) {
            if (isTransTable) {
                ExtractTexts(true);
            }
        }

        private void buttonExtractTextsFromPage_Click(object sender, EventArgs e) {
            // ExtractTexts itself returns at once outside translation mode.
            ExtractTexts(false);
        }

        /// <summary>
        /// Pages still in the tab control are disposed with the form. Only the pages hidden by
        /// HideTabPage are disposed here.
        /// </summary>
        private void ManageProductDataBase_FormClosed(object sender, FormClosedEventArgs e) {
            // Entfernte Tabs freigeben
            foreach (TabPage page in tabControl.TabPages) {
                if (removedTabPages.Contains(page)) {
                    removedTabPages.Remove(page);
                }
            }
            foreach (TabPage page in removedTabPages) {
                page.Dispose();
            }
        }

        /// <summary>
        /// Checks the single edited first cell again. Unlike CheckTranslatedNumbers, it also clears
        /// the mark once the text passes. A null value makes ToString throw, which is caught and
        /// leaves the mark as it was.
        /// </summary>
        private void dataGridViewWords_CellValidated(object sender, DataGridViewCellEventArgs e) {
            try {
                if (e.RowIndex >= 0 && e.ColumnIndex == 0) {
                    string num_str =
                        dataGridViewWords.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                    if (!String.IsNullOrEmpty(num_str) && !FTCompare.SkipComponentForComparison(num_str)) {
                        dataGridViewWords.Rows[e.RowIndex].Cells[0].ErrorText = SharedResources.TransProg("~MessageDrawingWarningTranslatedNumbers");
                    }
                    else {
                        dataGridViewWords.Rows[e.RowIndex].Cells[0].ErrorText = null;
                    }
                }
            } catch {
            }
        }

        private void dataGridViewWords_ColumnSortModeChanged(object sender, DataGridViewColumnEventArgs e) {
        }

        /// <summary>
        /// The marks are redrawn after every sort, because they are stored on grid cells and not in
        /// the data.
        /// </summary>
        private void dataGridViewWords_Sorted(object sender, EventArgs e) {
            this.CheckTranslatedNumbers();
        }

        /// <summary>
        /// Übersetzt die Fehlermeldung und zeigt sie an.
        /// </summary>
        private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e) {
            // Errors raised during binding are not shown. Resource keys such as "~Name" inside the
            // exception message are each replaced by their translation before the message box
            // appears.
            if (!isBinding) {
                // Tabellenfehler anzeigen
                string msg = e.Exception.Message;
                try {
                    foreach (Match match in Regex.Matches(e.Exception.Message, "~[a-zA-Z0-9]+")) {
                        msg = msg.Replace(match.Value, SharedResources.TransProg(match.Value));
                    }
                }
                catch {
                    msg = e.Exception.Message;
                }
                MessageBox.Show(msg, AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Hilfesystem anzeigen
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e) {
            if (isTransTable) {
                // Übersetzungen
                SharedResources.OpenHelp(this, "dlg-manage-translation-tables");
            }
            else {
                // Produkte
                SharedResources.OpenHelp(this, "dlg-manage-product-db");
            }
        }

        /// <summary>
        /// Cancelling stops the form's default help handling, and the same topic as the help button
        /// is opened.
        /// </summary>
        private void Form_HelpButtonClicked(object sender, CancelEventArgs e) {
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Control texts set here are "~" resource keys that the constructor translates. ButtonOK
        /// and ButtonCancel close the form through their DialogResult, and they also serve as
        /// AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent() {
            this.buttonHelp = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.dataGridViewProducts = new System.Windows.Forms.DataGridView();
            this.buttonAddAttribute = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.comboBoxFile = new System.Windows.Forms.ComboBox();
            this.labelFile = new System.Windows.Forms.Label();
            this.buttonNew = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonRemoveFileFromList = new System.Windows.Forms.Button();
            this.buttonEditAttributeProperties = new System.Windows.Forms.Button();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageProducts = new System.Windows.Forms.TabPage();
            this.tabPageSupplier = new System.Windows.Forms.TabPage();
            this.dataGridViewSupplier = new System.Windows.Forms.DataGridView();
            this.tabPageWords = new System.Windows.Forms.TabPage();
            this.dataGridViewWords = new System.Windows.Forms.DataGridView();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonAssignSymbol = new System.Windows.Forms.Button();
            this.buttonExtractTextsFromProject = new System.Windows.Forms.Button();
            this.buttonExtractTextsFromPage = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProducts)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageProducts.SuspendLayout();
            this.tabPageSupplier.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSupplier)).BeginInit();
            this.tabPageWords.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewWords)).BeginInit();
            this.SuspendLayout();
            //
            // buttonHelp
            //
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(508, 445);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 15;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            //
            // ButtonCancel
            //
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(427, 445);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 14;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            //
            // ButtonOK
            //
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(346, 445);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 13;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            //
            // dataGridViewProducts
            //
            this.dataGridViewProducts.AllowUserToOrderColumns = true;
            this.dataGridViewProducts.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridViewProducts.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewProducts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewProducts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewProducts.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewProducts.Name = "dataGridViewProducts";
            this.dataGridViewProducts.Size = new System.Drawing.Size(557, 266);
            this.dataGridViewProducts.TabIndex = 6;
            this.dataGridViewProducts.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            this.dataGridViewProducts.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            //
            // buttonAddAttribute
            //
            this.buttonAddAttribute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAddAttribute.Location = new System.Drawing.Point(195, 401);
            this.buttonAddAttribute.Name = "buttonAddAttribute";
            this.buttonAddAttribute.Size = new System.Drawing.Size(123, 23);
            this.buttonAddAttribute.TabIndex = 10;
            this.buttonAddAttribute.Text = "~ButtonAddAttribute";
            this.buttonAddAttribute.UseVisualStyleBackColor = true;
            this.buttonAddAttribute.Click += new System.EventHandler(this.buttonAddAttribute_Click);
            //
            // buttonDelete
            //
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonDelete.Location = new System.Drawing.Point(12, 401);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(129, 23);
            this.buttonDelete.TabIndex = 9;
            this.buttonDelete.Text = "~ButtonDelete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            //
            // comboBoxFile
            //
            this.comboBoxFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFile.FormattingEnabled = true;
            this.comboBoxFile.Location = new System.Drawing.Point(195, 12);
            this.comboBoxFile.Name = "comboBoxFile";
            this.comboBoxFile.Size = new System.Drawing.Size(388, 21);
            this.comboBoxFile.TabIndex = 1;
            this.comboBoxFile.SelectedIndexChanged += new System.EventHandler(this.comboBoxFile_SelectedIndexChanged);
            //
            // labelFile
            //
            this.labelFile.AutoSize = true;
            this.labelFile.Location = new System.Drawing.Point(12, 15);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new System.Drawing.Size(124, 13);
            this.labelFile.TabIndex = 0;
            this.labelFile.Text = "~LabelProductDataBase";
            //
            // buttonNew
            //
            this.buttonNew.Location = new System.Drawing.Point(12, 39);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(138, 23);
            this.buttonNew.TabIndex = 2;
            this.buttonNew.Text = "~ButtonNew";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            //
            // buttonImport
            //
            this.buttonImport.Location = new System.Drawing.Point(300, 39);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(138, 23);
            this.buttonImport.TabIndex = 4;
            this.buttonImport.Text = "~ButtonImport";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            //
            // buttonRemoveFileFromList
            //
            this.buttonRemoveFileFromList.Location = new System.Drawing.Point(444, 39);
            this.buttonRemoveFileFromList.Name = "buttonRemoveFileFromList";
            this.buttonRemoveFileFromList.Size = new System.Drawing.Size(138, 23);
            this.buttonRemoveFileFromList.TabIndex = 5;
            this.buttonRemoveFileFromList.Text = "~ButtonRemoveFileFromList";
            this.buttonRemoveFileFromList.UseVisualStyleBackColor = true;
            this.buttonRemoveFileFromList.Click += new System.EventHandler(this.buttonRemoveFileFromList_Click);
            //
            // buttonEditAttributeProperties
            //
            this.buttonEditAttributeProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonEditAttributeProperties.Location = new System.Drawing.Point(324, 401);
            this.buttonEditAttributeProperties.Name = "buttonEditAttributeProperties";
            this.buttonEditAttributeProperties.Size = new System.Drawing.Size(129, 23);
            this.buttonEditAttributeProperties.TabIndex = 11;
            this.buttonEditAttributeProperties.Text = "~ButtonEditAttributeProperties";
            this.buttonEditAttributeProperties.UseVisualStyleBackColor = true;
            this.buttonEditAttributeProperties.Click += new System.EventHandler(this.buttonEditAttributeProperties_Click);
            //
            // buttonOpen
            //
            this.buttonOpen.Location = new System.Drawing.Point(156, 39);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(138, 23);
            this.buttonOpen.TabIndex = 3;
            this.buttonOpen.Text = "~ButtonOpen";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            //
            // tabControl
            //
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPageProducts);
            this.tabControl.Controls.Add(this.tabPageSupplier);
            this.tabControl.Controls.Add(this.tabPageWords);
            this.tabControl.Location = new System.Drawing.Point(12, 97);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(571, 298);
            this.tabControl.TabIndex = 16;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            //
            // tabPageProducts
            //
            this.tabPageProducts.Controls.Add(this.dataGridViewProducts);
            this.tabPageProducts.Location = new System.Drawing.Point(4, 22);
            this.tabPageProducts.Name = "tabPageProducts";
            this.tabPageProducts.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageProducts.Size = new System.Drawing.Size(563, 272);
            this.tabPageProducts.TabIndex = 0;
            this.tabPageProducts.Text = "~TabProducts";
            this.tabPageProducts.UseVisualStyleBackColor = true;
            //
            // tabPageSupplier
            //
            this.tabPageSupplier.Controls.Add(this.dataGridViewSupplier);
            this.tabPageSupplier.Location = new System.Drawing.Point(4, 22);
            this.tabPageSupplier.Name = "tabPageSupplier";
            this.tabPageSupplier.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSupplier.Size = new System.Drawing.Size(563, 272);
            this.tabPageSupplier.TabIndex = 1;
            this.tabPageSupplier.Text = "~TabSupplier";
            this.tabPageSupplier.UseVisualStyleBackColor = true;
            //
            // dataGridViewSupplier
            //
            this.dataGridViewSupplier.AllowUserToOrderColumns = true;
            this.dataGridViewSupplier.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewSupplier.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSupplier.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewSupplier.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewSupplier.Name = "dataGridViewSupplier";
            this.dataGridViewSupplier.Size = new System.Drawing.Size(557, 266);
            this.dataGridViewSupplier.TabIndex = 0;
            this.dataGridViewSupplier.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            this.dataGridViewSupplier.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            //
            // tabPageWords
            //
            this.tabPageWords.Controls.Add(this.dataGridViewWords);
            this.tabPageWords.Location = new System.Drawing.Point(4, 22);
            this.tabPageWords.Name = "tabPageWords";
            this.tabPageWords.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageWords.Size = new System.Drawing.Size(563, 272);
            this.tabPageWords.TabIndex = 2;
            this.tabPageWords.Text = "~TabWords";
            this.tabPageWords.UseVisualStyleBackColor = true;
            //
            // dataGridViewWords
            //
            this.dataGridViewWords.AllowUserToOrderColumns = true;
            this.dataGridViewWords.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridViewWords.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewWords.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewWords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewWords.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewWords.Name = "dataGridViewWords";
            this.dataGridViewWords.Size = new System.Drawing.Size(557, 266);
            this.dataGridViewWords.TabIndex = 7;
            this.dataGridViewWords.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewWords_CellValidated);
            this.dataGridViewWords.ColumnSortModeChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewWords_ColumnSortModeChanged);
            this.dataGridViewWords.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            this.dataGridViewWords.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            this.dataGridViewWords.Sorted += new System.EventHandler(this.dataGridViewWords_Sorted);
            //
            // buttonExport
            //
            this.buttonExport.Location = new System.Drawing.Point(444, 68);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(138, 23);
            this.buttonExport.TabIndex = 8;
            this.buttonExport.Text = "~ButtonExport";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            //
            // buttonAssignSymbol
            //
            this.buttonAssignSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAssignSymbol.Location = new System.Drawing.Point(459, 401);
            this.buttonAssignSymbol.Name = "buttonAssignSymbol";
            this.buttonAssignSymbol.Size = new System.Drawing.Size(123, 23);
            this.buttonAssignSymbol.TabIndex = 12;
            this.buttonAssignSymbol.Text = "~ButtonAssignSymbol";
            this.buttonAssignSymbol.UseVisualStyleBackColor = true;
            this.buttonAssignSymbol.Click += new System.EventHandler(this.buttonAssignSymbol_Click);
            //
            // buttonExtractTextsFromProject
            //
            this.buttonExtractTextsFromProject.Location = new System.Drawing.Point(12, 68);
            this.buttonExtractTextsFromProject.Name = "buttonExtractTextsFromProject";
            this.buttonExtractTextsFromProject.Size = new System.Drawing.Size(200, 23);
            this.buttonExtractTextsFromProject.TabIndex = 6;
            this.buttonExtractTextsFromProject.Text = "~ButtonExtractTextsFromProject";
            this.buttonExtractTextsFromProject.UseVisualStyleBackColor = true;
            this.buttonExtractTextsFromProject.Click += new System.EventHandler(this.buttonExtractTextsFromProject_Click);
            //
            // buttonExtractTextsFromPage
            //
            this.buttonExtractTextsFromPage.Location = new System.Drawing.Point(218, 68);
            this.buttonExtractTextsFromPage.Name = "buttonExtractTextsFromPage";
            this.buttonExtractTextsFromPage.Size = new System.Drawing.Size(200, 23);
            this.buttonExtractTextsFromPage.TabIndex = 7;
            this.buttonExtractTextsFromPage.Text = "~ButtonExtractTextsFromPage";
            this.buttonExtractTextsFromPage.UseVisualStyleBackColor = true;
            this.buttonExtractTextsFromPage.Click += new System.EventHandler(this.buttonExtractTextsFromPage_Click);
            //
            // ManageProductDataBase
            //
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(595, 480);
            this.Controls.Add(this.buttonExtractTextsFromPage);
            this.Controls.Add(this.buttonExtractTextsFromProject);
            this.Controls.Add(this.buttonAssignSymbol);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.buttonEditAttributeProperties);
            this.Controls.Add(this.buttonRemoveFileFromList);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.labelFile);
            this.Controls.Add(this.comboBoxFile);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonAddAttribute);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 500);
            this.Name = "ManageProductDataBase";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleManageProductDataBase";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ManageProductDataBase_FormClosed);
            this.Load += new System.EventHandler(this.ManageProductDataBase_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProducts)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageProducts.ResumeLayout(false);
            this.tabPageSupplier.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSupplier)).EndInit();
            this.tabPageWords.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewWords)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Callback types that the host passes to the constructor to share file paths and component
        /// libraries with this form.
        /// </summary>
        public delegate FTProject AddCompLibDelegate(string file_name);
        public delegate FTProject GetCompLibByFileNameDelegate(string file_name);
        public delegate string GetLastPathDelegate(string ext);
        public delegate FTProject[] GetLibsDelegate();
        public delegate void GotoCrossReferenceCompDelegate(FTComponent comp);
        public delegate void SetLastPathDelegate(string ext);
    }
}
