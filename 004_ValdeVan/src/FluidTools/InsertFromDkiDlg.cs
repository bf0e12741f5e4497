/*
 * Searches part records from a choice of catalogues and lets the user pick parts. Picks are either
 * collected with amounts in a cart grid or taken as one selected row, and are handed back through
 * res_list. Dialog_Load builds the columns and the attribute list, runs a first search on the UI
 * thread, then starts loading other catalogues, the spell word list and the preview images in the
 * background. Later input goes through StartSearch, which runs CreateRows on search_worker, or
 * cancels a running search so that its completion handler restarts it. The locked flag mutes
 * handlers during programmatic rebuilds, and a nonempty auto_search_text drives an unattended
 * mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GalriVia;
using Options = GalriVia.Options;

namespace FluidTools
{
    public partial class InsertFromDkiDlg : Form
    {
        /// <summary>
        /// Records being searched and shown. The constructor and Database_SelectedIndexChanged set
        /// it from db_lists[db_index].list. It is null when that catalogue had no loaded list, and
        /// Dialog_Load then stops early.
        /// </summary>
        private List<XMLInOut.DkiDbStruct> db_list;
        /// <summary>
        /// Every catalogue offered in comboBoxDatabase. An entry whose list is null is loaded
        /// later, either one per run by db_load_worker or on the spot when the user selects it.
        /// </summary>
        private XMLInOut.CatalogueFile[] db_lists;
        /// <summary>
        /// Index of the selected catalogue, used for db_lists, spell_files and spell_file_is_temp
        /// alike. Index 0 is handled specially in the use_sym choice and in the preview domain
        /// selection.
        /// </summary>
        private int db_index;
        /// <summary>
        /// Symbol filter for CreateRows. Null or empty turns the symbol check off, "*" accepts any
        /// record that has a symbol, and other values must equal the record's symbol or be mapped
        /// to it.
        /// </summary>
        private string sym_name;
        /// <summary>
        /// Part number from the caller. It becomes the initial search text, and the row whose part
        /// number equals it is preselected.
        /// </summary>
        private string part_nr;
        /// <summary>
        /// Pin count derived from the symbol type string in the constructor; it stays 0 when the
        /// type is not one of the listed directional valve names.
        /// </summary>
        private int pin_count;
        private int port_count;
        /// <summary>
        /// Form size minus grid size, measured once in Dialog_Load. Dialog_Resize keeps these
        /// margins, and while both are still zero it leaves the grids alone.
        /// </summary>
        private Size grid_size_diff;
        private Size cart_size_diff;
        private SharedResources.LanguageTable translations;
        private WebLinksControl web_links;
        private LibraryWindow parent_view;
        private BackgroundWorker search_worker;
        private BackgroundWorker spell_worker;
        private BackgroundWorker db_load_worker;
        private BackgroundWorker image_worker;
        /// <summary>
        /// Set when the last edit of a cart amount could not be parsed; it is reset on every cell
        /// value change.
        /// </summary>
        private bool error;
        /// <summary>
        /// False until Dialog_Load has shown the first results. StartSearch and
        /// Database_SelectedIndexChanged do nothing before that, so control changes made during
        /// loading start no searches.
        /// </summary>
        private bool loaded;
        /// <summary>
        /// True while code rebuilds grids, columns or the attribute list. The ItemCheck,
        /// column-change, row-removal and search handlers then ignore the events those rebuilds
        /// raise.
        /// </summary>
        private bool locked;
        private string lang;
        /// <summary>
        /// Per-catalogue path of the word list that spell_checker uses for fuzzy search; null until
        /// created, or when creation failed.
        /// </summary>
        private string[] spell_files;
        private byte[] image_data;
        /// <summary>
        /// Marks word lists written to a temporary file, which Dialog_FormClosing deletes; files
        /// found in the database folder are not marked.
        /// </summary>
        private bool[] spell_file_is_temp;
        private MainFrame.UserOptions options;
        private MainFrame main_frame;
        private GalriVia.ProgressForm progress;
        /// <summary>
        /// Entries shown in the cart grid. buttonAdd_Click, EditPart, the cart value change handler
        /// and the row removal handlers keep it in step with the grid.
        /// </summary>
        private List<XMLInOut.PartWithSymbols> cart_list = new List<XMLInOut.PartWithSymbols>();
        /// <summary>
        /// Result for the caller, filled by ButtonOK_Click from the cart or the selected row, and
        /// by SearchDirect.
        /// </summary>
        public List<XMLInOut.PartWithSymbols> res_list = new List<XMLInOut.PartWithSymbols>();
        /// <summary>
        /// Upper limit for rows per search. CreateRows adds a row while the counter is not
        /// negative, so a limit of n lets n + 1 rows through.
        /// </summary>
        private int max_items_default = 100000;
        private bool show_cart_list = true;
        private GalriVia.SimSearch spell_checker = new GalriVia.SimSearch();
        /// <summary>
        /// Fixed en-US format, so numbers with a '.' decimal point parse the same under any system
        /// culture; callers swap ',' for '.' before parsing.
        /// </summary>
        private static System.Globalization.NumberFormatInfo number_format = new System.Globalization.CultureInfo("en-US", false).NumberFormat;

        private System.ComponentModel.IContainer components;
        public Button ButtonCancel;
        public Button ButtonOK;
        private GroupBox groupBox1;
        private TextBox textBoxSearch;
        private CheckedListBox checkedListBoxAttributes;
        private Button buttonAdd;
        private CheckBox checkBoxFuzzy;
        private ProgressBar progressBar;
        private DataGridView dataGridViewResults;
        private DataGridView dataGridViewCart;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private Label labelCount;
        private Button buttonRemove;
        public Button buttonHelp;
        private CheckBox checkBoxMatchSymbol;
        private Label label1;
        private ComboBox comboBoxDatabase;
        private ContextMenuStrip contextMenuWebLinks;
        private ToolStripMenuItem menuItemDocuments;
        private ToolStripMenuItem menuItemDataSheet;
        private ToolStripMenuItem menuItemAccessories;
        private ToolStripMenuItem menuItemCad;
        private ToolStripMenuItem menuItemPhoto;
        private ToolStripMenuItem menuItemSymbol;
        private ToolStripMenuItem menuItemLineDrawing;
        private ToolStripMenuItem menuItemSpareParts;
        private FlowLayoutPanel panelPreview;
        private ToolTip toolTipSymbols;
        private Button buttonOnlineService;

        private string FindSymbolName(string symbol_name, List<XMLInOut.DkiDbStruct> list)
        {
            if (string.IsNullOrEmpty(symbol_name))
                return symbol_name;

            string name = symbol_name.ToUpper();

            if (use_sym)
            {
                foreach (XMLInOut.DkiDbStruct dbs in list)
                {
                    if (dbs.SymUpper == name)
                        return symbol_name;
                }
            }
            else
            {
                foreach (XMLInOut.DkiDbStruct dbs in list)
                {
                    if (dbs.AltSymUpper == name)
                        return symbol_name;
                }
            }

            return symbol_name;
        }

        /// <summary>
        /// Stores the caller's catalogues and hints and creates the workers; no search runs here.
        /// nr becomes prepared_rows for the first CreateRows call, and list_index falls back to 0
        /// when out of range or unloaded. symbol_type sets pin_count, and accessory_part_nos limits
        /// results to those part numbers while the match-symbol box is checked. circ supplies the
        /// translation table, and show_cart_lst chooses between the cart and single-selection
        /// layouts.
        /// </summary>
        public InsertFromDkiDlg(DataGridViewRow[] nr, XMLInOut.CatalogueFile[] lists, int list_index, string symbol_name, int ports, string p_nr, string symbol_type, LibraryWindow parent, string language, MainFrame main, string[] accessory_part_nos, GalriVia.FTCircuit circ, bool show_cart_lst)
        {
            InitializeComponent();

            // The mapping file is read only when it is present in the database folder; without it
            // nothing is loaded here.
            if (System.IO.File.Exists(System.IO.Path.Combine(GalriVia.SharedResources.db_path, "X_PART_NUMBER_MAPPING.xml")))
            {
                GalriVia.XMLInOut xml = new GalriVia.XMLInOut(null);
                xml._f49d9_(System.IO.Path.Combine(GalriVia.SharedResources.db_path, "X_PART_NUMBER_MAPPING.xml"), true);
            }

            SharedResources.TranslateControls(this);
            // buttonHelp_Cancel is passed as the handler; it cancels the incoming event and opens
            // the help topic.
            SharedResources.ReplaceHelpButton(this, buttonHelp, buttonHelp_Cancel);

            // Initial choice between sym and AltSym, taken from an option flag. Dialog_Load
            // recomputes it so that any catalogue after index 0 uses sym.
            use_sym = !main._f1aa9_._f25ce_;

            // Rows built ahead by the caller. The first CreateRows call fills them in order and
            // then clears the field.
            prepared_rows = nr;

            try
            {
                // A translation table is fetched only when a circuit is given. Any failure leaves
                // it null, and column headers and cell values then use the untranslated texts.
                if (circ != null)
                {
                    var prj = main._f1456_(circ);
                    translations = SharedResources.GetTranslationTable(circ, prj);
                }
            }
            catch { translations = null; }

            db_lists = lists;
            // A bad index or an unloaded catalogue falls back to catalogue 0. If that list is null
            // too, db_list is null and Dialog_Load returns right after its image check.
            if (list_index < 0 || list_index >= db_lists.Length || lists[list_index].list == null)
                list_index = 0;

            db_list = lists[list_index].list;

            if (accessory_part_nos != null)
            {
                // Accessory part numbers are kept as dictionary keys and used as a set; duplicates
                // are skipped so that Add cannot throw.
                foreach (var acc_pn in accessory_part_nos)
                {
                    if (!acc_pns.ContainsKey(acc_pn))
                        acc_pns.Add(acc_pn, true);
                }
            }

            db_index = list_index;
            try
            {
                sym_name = FindSymbolName(symbol_name, db_list);
                part_nr = p_nr;
                this.pin_count = 0;
                port_count = ports;

                try
                {
                    if (symbol_type != null)
                    {
                        // Maps the directional valve type names to pin counts, e.g.
                        // "Pneu.DirectionalValve.FivePins" gives 5; any other string leaves 0.
                        if (symbol_type == "Pneu.DirectionalValve.TwoPins")
                            pin_count = 2;
                        else if (symbol_type == "Pneu.DirectionalValve.ThreePins")
                            pin_count = 3;
                        else if (symbol_type == "Pneu.DirectionalValve.FourPins")
                            pin_count = 4;
                        else if (symbol_type == "Pneu.DirectionalValve.FivePins")
                            pin_count = 5;
                        else if (symbol_type == "Pneu.DirectionalValve.SixPins")
                            pin_count = 6;
                        else if (symbol_type == "Pneu.DirectionalValve.SevenPins")
                            pin_count = 7;
                        else if (symbol_type == "Pneu.DirectionalValve.EightPins")
                            pin_count = 8;
                        else if (symbol_type == "Pneu.DirectionalValve.NinePins")
                            pin_count = 9;
                        else if (symbol_type == "Pneu.DirectionalValve.TenPins")
                            pin_count = 10;
                    }
                }
                catch { pin_count = 0; }

                parent_view = parent;
                lang = language;
                // One slot per catalogue, so word lists can be created lazily as catalogues are
                // selected.
                spell_files = new string[lists.Length];
                spell_file_is_temp = new bool[lists.Length];

                // Searches run off the UI thread. Cancellation lets StartSearch stop a running
                // search, and ProgressChanged is raised on the UI thread, where SetProgress moves
                // the bar.
                search_worker = new BackgroundWorker();
                search_worker.WorkerSupportsCancellation = true;
                search_worker.DoWork += SearchWorker_DoWork;
                search_worker.RunWorkerCompleted += SearchWorker_Completed;
                search_worker.WorkerReportsProgress = true;
                search_worker.ProgressChanged += SetProgress;

                spell_worker = new BackgroundWorker();
                spell_worker.WorkerSupportsCancellation = true;
                spell_worker.DoWork += SpellWorker_DoWork;
                spell_worker.RunWorkerCompleted += SpellWorker_Completed;

                // Loads the catalogues whose list is still null; its completion handler restarts
                // it until none is left.
                db_load_worker = new BackgroundWorker();
                db_load_worker.WorkerSupportsCancellation = true;
                db_load_worker.DoWork += DbLoadWorker_DoWork;
                db_load_worker.RunWorkerCompleted += DbLoadWorker_Completed;

                // Reads the preview image database once. It cannot be cancelled, so it runs to its
                // end even if the dialog closes.
                image_worker = new BackgroundWorker();
                image_worker.WorkerSupportsCancellation = false;
                image_worker.DoWork += ImageWorker_DoWork;
                image_worker.RunWorkerCompleted += ImageWorker_Completed;
            }
            catch { }

            // The main frame's option object. Its fields are read for layout and filters, and
            // written back by SaveOptions and by the column and attribute handlers.
            main_frame = main;
            options = main_frame._f1aa9_;
            this.show_cart_list = show_cart_lst;
            System.GC.Collect();
        }

        /// <summary>
        /// Boxed into RunWorkerAsync; text is null when the search box is empty.
        /// </summary>
        private struct SearchArgs
        {
            public string text;
        }

        /// <summary>
        /// Lets CreateRows report progress to the loading form or to
        /// BackgroundWorker.ReportProgress, or to nothing when null.
        /// </summary>
        private delegate void SetProgressBarValueDelegate(int val);

        /// <summary>
        /// Adapter that passes search_worker progress on to the int overload.
        /// </summary>
        private void SetProgress(object user_state, ProgressChangedEventArgs e)
        {
            SetProgress(e.ProgressPercentage);
        }

        /// <summary>
        /// Clamps the value into the bar's range (130 becomes Maximum), shows the bar at 0 and
        /// hides it at 100. StartSearch sends 0 and CreateRows sends 100 when it ends, so the bar
        /// is visible only while a background search runs.
        /// </summary>
        private void SetProgress(int val)
        {
            try
            {
                if (val < progressBar.Minimum)
                    val = progressBar.Minimum;
                if (val > progressBar.Maximum)
                    val = progressBar.Maximum;
                progressBar.Value = val;

                if (val == 0)
                    progressBar.Show();

                progressBar.Refresh();
                progressBar.Update();

                if (val == 100)
                    progressBar.Hide();
            }
            catch { }
        }

        /// <summary>
        /// Builds the dialog when the form loads, in this order: cart or single layout, catalogue
        /// list, saved placement, columns, checkbox states, word list, attribute list, a first
        /// search on the UI thread, then the background catalogue loader. The attribute list has to
        /// exist before the first CreateRows call, because CreateRows reads the searchable
        /// attributes from its checked items. loaded is set only at the end, so the control changes
        /// made here start no background searches.
        /// </summary>
        private void Dialog_Load(object sender, EventArgs e)
        {
            // Image data is loaded only when the shared preview resource is missing. The bytes are
            // cached in SharedResources, so only the first dialog reads img.db from disk and later
            // ones reuse the cache.
            if (SharedResources._f289e_ == null)
            {
                image_data = SharedResources._f18e7_;

                if (image_data == null)
                    image_worker.RunWorkerAsync(System.IO.Path.Combine(SharedResources.db_path, "img.db"));
            }

            // Without records nothing else is set up, and the grids keep their designer
            // placeholder columns.
            if (db_list == null)
                return;

            try
            {
                // Single-selection layout: the cart and its add button are hidden, and the results
                // grid grows by the cart's height. The count label moves down with the grid, and
                // only one row can be selected, which ButtonOK_Click returns.
                if (!show_cart_list)
                {
                    dataGridViewCart.Hide();
                    buttonAdd.Hide();

                    buttonOnlineService.Top = ButtonOK.Top - buttonOnlineService.Height;

                    dataGridViewResults.Size += new Size(0, dataGridViewCart.Height);
                    labelCount.Location = new Point(labelCount.Location.X, labelCount.Location.Y + dataGridViewCart.Height);
                    buttonRemove.Visible = false;

                    dataGridViewResults.MultiSelect = false;                
                }
                else
                {
                    // In cart layout OK stays disabled until Cart_RowsAdded sees a row.
                    this.ButtonOK.Enabled = false;
                    this.buttonRemove.Enabled = false;
                }

                // Normalises the label to end in exactly three dots, e.g. "Online." and
                // "Online..." both become "Online...".
                buttonOnlineService.Text = buttonOnlineService.Text.TrimEnd('.') + "...";
                // Kept disabled until loading ends. Setting SelectedIndex below raises
                // Database_SelectedIndexChanged, which returns because loaded is still false.
                comboBoxDatabase.Enabled = false;

                foreach (var db in db_lists)
                    this.comboBoxDatabase.Items.Add(db);

                this.comboBoxDatabase.SelectedIndex = db_index;
                // Catalogue 0 follows the option flag; any other catalogue uses sym.
                use_sym = db_index > 0 || !main_frame._f1aa9_._f25ce_;

                // Margins are taken after the layout changes above, so Dialog_Resize keeps the
                // current arrangement.
                grid_size_diff = this.Size - this.dataGridViewResults.Size;
                cart_size_diff = this.Size - this.dataGridViewCart.Size;

                // Saved placement is restored only for interactive use. Coordinates or sizes at or
                // below -65535 count as unset and keep the designer values.
                if (string.IsNullOrEmpty(auto_search_text))
                {
                    var loc = this.Location;
                    var size = this.Size;
                    bool max = options._f232b_;

                    if (options._f2329_.X > -ushort.MaxValue)
                        loc.X = options._f2329_.X;
                    if (options._f2329_.Y > -ushort.MaxValue)
                        loc.Y = options._f2329_.Y;

                    if (options._f232a_.Width > -ushort.MaxValue)
                        size.Width = options._f232a_.Width;
                    if (options._f232a_.Height > -ushort.MaxValue)
                        size.Height = options._f232a_.Height;

                    this.Size = size;
                    // The restored location goes through ForceToMainScreen before it is applied.
                    this.Location = GalriVia.WindowPlacement.ForceToMainScreen(loc);

                    if (max)
                    {
                        this.WindowState = FormWindowState.Maximized;
                    }
                }

                if (part_nr != null)
                {
                    // Raises TextChanged, whose StartSearch returns early because loaded is false;
                    // the synchronous search below uses this text instead.
                    this.textBoxSearch.Text = part_nr;
                }

                // Loading form, centred on center_point when both coordinates are positive;
                // Dialog_Activated disposes of it.
                progress = new GalriVia.ProgressForm(SharedResources.TransProg("~TitleWaitWhileLoading"), null);
                if (progress != null)
                {
                    if (center_point.X > 0 && center_point.Y > 0)
                    {
                        progress.StartPosition = FormStartPosition.Manual;
                        progress.Location = new Point(center_point.X - progress.Width / 2, center_point.Y - progress.Height / 2);
                    }

                    progress.Show(this);
                    progress.SetValue(0);
                }

                // Both grids start with the columns of the full catalogue; buttonAdd_Click later
                // rebuilds the cart columns from the cart's own records.
                InitGridColumns(dataGridViewResults, db_list);
                InitGridColumns(dataGridViewCart, db_list);
                progressBar.Hide();

                foreach (var dbs in db_list)
                    dbs.count = 0;

                // The saved fuzzy setting applies only in interactive mode; in auto mode the
                // checkbox keeps its designer state.
                if (string.IsNullOrEmpty(auto_search_text))
                    checkBoxFuzzy.Checked = options._f147e_;

                // Match-symbol checkbox states. With no symbol and no accessory parts it is hidden
                // and the attribute list takes its height. With only accessory parts it is
                // relabelled for that filter and checked, and with a symbol it is checked.
                if (string.IsNullOrEmpty(sym_name))
                {
                    if (acc_pns == null || acc_pns.Count < 1)
                    {
                        this.checkBoxMatchSymbol.Visible = false;
                        this.checkedListBoxAttributes.Height += checkBoxMatchSymbol.Height;
                    }
                    else
                    {
                        this.checkBoxMatchSymbol.Text = SharedResources.TransProg("~OptionShowAccessoryPartsMatchingPrimarySymbolOnly");
                        this.checkBoxMatchSymbol.Checked = true;
                    }
                }
                else
                {
                    this.checkBoxMatchSymbol.Checked = true;
                }

                // On a multi-core machine the word list is built in the background. Otherwise it
                // is built here, before the first search, which can then use it for fuzzy
                // matching.
                if (GalriVia.MachineInfo.GetProcessorCount() > 1)
                    this.spell_worker.RunWorkerAsync();
                else
                    spell_files[db_index] = CreateSpellFile(db_index);

                FillAttributeList();

                dataGridViewResults.SuspendLayout();
                DataGridViewRow selected_row;
                // The first search runs on the UI thread, with the loading form as progress target
                // and the full row limit.
                DataGridViewRow[] rows = CreateRows(null, textBoxSearch.Text, db_list, translations, false, max_items_default, new SetProgressBarValueDelegate(progress.SetValue), out selected_row);
                // Fallback when the filtered search finds nothing. Without accessory parts, the
                // symbol filter is unchecked and disabled and the search repeated. With accessory
                // parts, the accessory set is dropped for the rest of the dialog; if that still
                // finds nothing, the symbol filter is turned off as well.
                if (rows.Length < 1 && checkBoxMatchSymbol.Checked)// try without accessory part nos
                {
                    if (acc_pns == null || acc_pns.Count < 1)
                    {
                        this.checkBoxMatchSymbol.Checked = false;
                        rows = CreateRows(null, textBoxSearch.Text, db_list, translations, false, max_items_default, new SetProgressBarValueDelegate(progress.SetValue), out selected_row);
                        this.checkBoxMatchSymbol.Enabled = false;
                    }
                    else
                    {
                        acc_pns = null;
                        rows = CreateRows(null, textBoxSearch.Text, db_list, translations, false, max_items_default, new SetProgressBarValueDelegate(progress.SetValue), out selected_row);
                        if (rows.Length < 1 && checkBoxMatchSymbol.Checked)
                        {
                            this.checkBoxMatchSymbol.Checked = false;
                            rows = CreateRows(null, textBoxSearch.Text, db_list, translations, false, max_items_default, new SetProgressBarValueDelegate(progress.SetValue), out selected_row);
                            this.checkBoxMatchSymbol.Enabled = false;
                        }
                    }
                }

                labelCount.Text = rows.Length.ToString();
                // locked keeps the handlers quiet while rows are replaced.
                locked = true;
                dataGridViewResults.Rows.Clear();

                if (rows.Length > 0)
                    dataGridViewResults.Rows.AddRange(rows);

                // selected_row is the last row whose part number equals part_nr; it replaces the
                // grid's default selection.
                if (selected_row != null)
                {
                    dataGridViewResults.ClearSelection();
                    selected_row.Selected = true;
                }

                dataGridViewResults.ResumeLayout();
                locked = false;

                UpdatePreview();

                if (progress != null)
                    progress.SetValue(100);

                loaded = true;

                comboBoxDatabase.Enabled = true;

                // Starts the chain that loads unloaded catalogues, one per run.
                db_load_worker.RunWorkerAsync();

                // Auto mode: the form moves off screen and the search text is set now that loaded
                // is true. TextChanged then starts a background search, whose completion handler
                // adds a single hit or cancels.
                if (!string.IsNullOrEmpty(auto_search_text))
                {
                    this.Location = new Point(-20000, -20000);
                    this.textBoxSearch.Text = auto_search_text;
                }
            }
            catch { }
        }

        /// <summary>
        /// Lists every results column except the info column as a searchable attribute, with its
        /// translated name. In interactive mode an attribute is checked when its key is in the
        /// saved option list; in auto mode only the type column is checked. locked stops
        /// Attributes_ItemCheck from writing these initial states back into the options.
        /// </summary>
        private void FillAttributeList()
        {
            locked = true;
            checkedListBoxAttributes.Items.Clear();

            foreach (DataGridViewColumn col in dataGridViewResults.Columns)
            {
                string key = (string)col.Tag;
                if (key != "~InfoCol")
                {
                    string value = SharedResources._f343d_(key, lang, false);

                    if (string.IsNullOrEmpty(auto_search_text))
                        checkedListBoxAttributes.Items.Add(new AttributeItem(key, value), options._f2331_.Contains(key));
                    else
                        checkedListBoxAttributes.Items.Add(new AttributeItem(key, value), key == "~DKIType");
                }
            }

            locked = false;
        }

        /// <summary>
        /// Runs on the image worker thread; a failed read gives a null result instead of an error.
        /// </summary>
        private void ImageWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string file_name = (string)e.Argument;
                e.Result = XMLInOut.ReadFileBytes(file_name, null);
            }
            catch
            {
                e.Result = null;
            }
        }

        /// <summary>
        /// Back on the UI thread, the bytes are stored under image_lock and in the shared cache.
        /// UpdatePreview can then build the preview it skipped while no image data existed. A
        /// cancelled or failed read still calls UpdatePreview.
        /// </summary>
        private void ImageWorker_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (!e.Cancelled && e.Result != null)
                {
                    lock (image_lock)
                    {
                        image_data = (byte[])e.Result;
                        SharedResources._f18e7_ = image_data;
                    }
                }

                UpdatePreview();
            }
            catch { }
        }

        /// <summary>
        /// Loads at most one catalogue per run, the first one whose list is null, and returns its
        /// index and list. When every catalogue is loaded the result stays null. That ends the
        /// chain, because DbLoadWorker_Completed restarts the worker only on a non-null result.
        /// </summary>
        private void DbLoadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = null;

            for (int i = 0; i < db_lists.Length; i++)
            {
                if (db_lists[i].list == null)
                {
                    e.Result = new object[] { i, main_frame.LoadCustomDb(db_lists[i].file_name, db_load_worker) };

                    if (e.Cancel)
                    {
                        try
                        {
                            e.Result = null;
                        }
                        catch { }
                    }

                    break;
                }
            }
        }

        private void DbLoadWorker_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            // Auto mode keeps the form off screen each time a catalogue finishes loading.
            if (!string.IsNullOrEmpty(auto_search_text))
            {
                this.Location = new Point(-20000, -20000);
            }

            if (!e.Cancelled && e.Result != null)
            {
                try
                {
                    object[] arr = (object[])e.Result;
                    int i = (int)arr[0];

                    // The list is stored only when the slot is still empty, because
                    // Database_SelectedIndexChanged may have loaded the same catalogue
                    // synchronously in the meantime.
                    if (db_lists[i].list == null)
                        db_lists[i].list = (List<XMLInOut.DkiDbStruct>)arr[1];
                }
                catch { }

                // Starts the next run; Dialog_FormClosing sets the field to null, which stops the
                // chain.
                if (db_load_worker != null)
                    db_load_worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Builds the word list for the catalogue selected at start; SpellWorker_Completed stores
        /// the path.
        /// </summary>
        private void SpellWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = CreateSpellFile(db_index);

            if (e.Cancel)
            {
                try
                {
                    System.IO.File.Delete((string)e.Result);
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns the path of the word list for catalogue i. A file in the database folder, named
        /// by the index and an option value, is used as it is. Otherwise every distinct word from
        /// the current records' type, two text fields and attribute values goes into a new
        /// temporary file, and the slot is marked temporary. Any failure shows the temp path with a
        /// save error message and returns null, which leaves fuzzy search without synonyms.
        /// </summary>
        private string CreateSpellFile(int i)
        {
            try
            {
                string spell_file = System.IO.Path.Combine(SharedResources.db_path, "pspell_" + i + "_" + options._f22fb_ + ".txt");

                if (!System.IO.File.Exists(spell_file))
                {
                    spell_file_is_temp[db_index] = true;

                    // Capacity guess of ten words per record; the keys serve as a set and the
                    // values are not used.
                    Hashtable words = new Hashtable(db_list.Count * 10);

                    foreach (XMLInOut.DkiDbStruct dbs in db_list)
                    {
                        AddWords(words, dbs.type);
                        AddWords(words, dbs._f1f2a_);
                        AddWords(words, dbs._f1f2b_);

                        if (dbs._f1f2e_ != null)
                        {
                            for (i = 0; i < dbs._f1f2e_.Count; i++)
                            {
                                AddWords(words, dbs._f1f2e_[i][1]);
                            }
                        }
                    }

                    // Hashtable key order is unspecified, so the lines are written in no
                    // particular order, one word per line.
                    string[] lines = new string[words.Keys.Count];
                    words.Keys.CopyTo(lines, 0);

                    spell_file = SharedResources.GetTempFileName();
                    System.IO.File.WriteAllLines(spell_file, lines, Encoding.Default);
                }

                return spell_file;
            }
            catch { }

            try
            {
                MessageBox.Show(System.IO.Path.GetTempPath() + "\n" + SharedResources.TransProg("~MessageFailedToSaveFile"), "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Adds key with the next free index, but only when it is used and not yet present. The
        /// index advances only on an add, so indices stay 0..n-1 without gaps and serve as array
        /// positions in InitGridColumns and CreateRows.
        /// </summary>
        private static void AddAttribute(Dictionary<string, int> attribs, ref int index, string key, bool used)
        {
            if (used && !attribs.ContainsKey(key))
                attribs.Add(key, index++);
        }

        /// <summary>
        /// Decides which columns a list of records needs, and in which order. Cart grids start with
        /// the amount column. Then come a supplier column if any record has a supplier value, each
        /// fixed column that at least one record fills, the info column, and every other attribute
        /// key in first-seen order, skipping application URIs. Example: a cart whose records have
        /// part numbers, types and one attribute "Bore" gives amount 0, part number 1, type 2, Bore
        /// 3.
        /// </summary>
        private Dictionary<string, int> GetUsedAttributes(List<XMLInOut.DkiDbStruct> list, bool is_cart)
        {
            Dictionary<string, int> attribs = new Dictionary<string, int>();
            int index = 0;

            if (is_cart)
                attribs["~DKIAmountOfItems"] = index++;

            foreach (XMLInOut.DkiDbStruct dbs in list)
            {
                if (dbs._f1f2e_ == null)
                    continue;

                foreach (string[] pair in dbs._f1f2e_)
                {
                    string key = pair[0];
                    if (!string.IsNullOrEmpty(pair[1]) && !string.IsNullOrEmpty(key) && key == FTConst.DKISupplier)
                        AddAttribute(attribs, ref index, key, true);
                }
            }

            AddAttribute(attribs, ref index, FTConst.DKIPartNumber, list.Any(dbs => !string.IsNullOrEmpty(dbs.partno)));
            AddAttribute(attribs, ref index, FTConst.DKIType, list.Any(dbs => !string.IsNullOrEmpty(dbs.type)));
            AddAttribute(attribs, ref index, FTConst._f3fd1_, list.Any(dbs => !string.IsNullOrEmpty(dbs._f1f2a_)));
            AddAttribute(attribs, ref index, FTConst.DKICustomPartNumber, list.Any(dbs => dbs._f1733_ != null));
            AddAttribute(attribs, ref index, FTConst.DKISymbolName, list.Any(dbs => !string.IsNullOrEmpty(dbs.sym)));
            AddAttribute(attribs, ref index, FTConst.DKIUnit, list.Any(dbs => !string.IsNullOrEmpty(dbs._f1f2d_)));
            AddAttribute(attribs, ref index, FTConst.DKIPackagingUnit, list.Any(dbs => !FTCompare._f4083_(dbs._f1f2c_)));
            // The price column needs both the option flag and at least one positive price.
            AddAttribute(attribs, ref index, FTConst.DKIListPriceUnitEUR, options._f22fe_ && list.Any(dbs => dbs.value1 > 0));
            AddAttribute(attribs, ref index, FTConst.DKIOther, list.Any(dbs => !string.IsNullOrEmpty(dbs._f1f2b_)));
            AddAttribute(attribs, ref index, "~InfoCol", list.Any(dbs => !string.IsNullOrEmpty(dbs.info_id_s)));

            foreach (XMLInOut.DkiDbStruct dbs in list)
            {
                if (dbs._f1f2e_ == null)
                    continue;

                foreach (string[] pair in dbs._f1f2e_)
                {
                    string key = pair[0];
                    // Keys added earlier, such as the supplier, are skipped by AddAttribute, so
                    // each key gets one column.
                    if (!string.IsNullOrEmpty(pair[1]) && !string.IsNullOrEmpty(key) && !FTConst.IsApplicationUri(key))
                        AddAttribute(attribs, ref index, key, true);
                }
            }

            return attribs;
        }

        /// <summary>
        /// Replaces the grid's columns with one text column per key from GetUsedAttributes,
        /// stretches them to fill the grid and applies saved widths and orders. An empty or null
        /// list leaves the current columns untouched. locked stops the column-change handlers from
        /// saving the intermediate widths.
        /// </summary>
        private void InitGridColumns(DataGridView grid, List<XMLInOut.DkiDbStruct> list)
        {
            if (list == null || list.Count < 1)
                return;

            locked = true;

            try
            {
                grid.Columns.Clear();

                // A reference comparison tells the cart grid apart; it gets the amount column and
                // its own saved layout.
                bool is_cart = (object)grid == (object)dataGridViewCart;
                Dictionary<string, int> attribs = GetUsedAttributes(list, is_cart);
                DataGridViewColumn[] columns = new DataGridViewColumn[attribs.Count];

                foreach (KeyValuePair<string, int> attrib in attribs)
                {
                    DataGridViewColumn col = new DataGridViewTextBoxColumn();
                    col.Tag = attrib.Key;

                    // Header text is blank for the info column; otherwise it is the circuit
                    // translation if the table has the key, else the program's own text for the
                    // key.
                    if (attrib.Key == "~InfoCol")
                        col.HeaderText = " ";
                    else if (translations != null && translations.id_texts.ContainsKey(attrib.Key))
                        col.HeaderText = translations.id_texts[attrib.Key];
                    else
                        col.HeaderText = SharedResources._f343d_(attrib.Key, lang, false);

                    // Each column goes to the position its dictionary index names, matching the
                    // cell order that CreateRows builds.
                    columns[attrib.Value] = col;
                }

                grid.Columns.AddRange(columns);

                // Saved widths and display indices are kept separately for the results and cart
                // grids.
                Dictionary<string, int> widths = is_cart ? options._f232f_ : options._f232d_;
                Dictionary<string, int> display_indices = is_cart ? options._f2330_ : options._f232e_;

                // stretch columns to the width of the grid
                try
                {
                    int total_width = 0;
                    foreach (DataGridViewColumn col in grid.Columns)
                        total_width += col.Width;

                    // Widens only when the columns are narrower than the grid, e.g. 500 px of
                    // columns in a 1000 px grid doubles each width. Wider sets are not shrunk.
                    if (total_width < grid.ClientRectangle.Width)
                    {
                        double factor = (double)grid.ClientRectangle.Width / (double)total_width;
                        foreach (DataGridViewColumn col in grid.Columns)
                            col.Width = (int)(col.Width * factor);
                    }
                }
                catch { }

                for (int i = 0; i < grid.Columns.Count; i++)
                {
                    DataGridViewColumn col = grid.Columns[i];

                    // Every results column, and every cart column except the first (the amount),
                    // is read-only and greyed, so only cart amounts can be edited.
                    if (i > 0 || (object)grid == (object)dataGridViewResults)
                    {
                        col.DefaultCellStyle.BackColor = SystemColors.ControlLight;
                        col.ReadOnly = true;
                    }

                    try
                    {
                        string key = (string)col.Tag;

                        // Saved widths override the stretched ones. A saved display index is
                        // applied only while it is smaller than the column count.
                        if (widths.ContainsKey(key))
                            col.Width = widths[key];

                        if (display_indices.ContainsKey(key) && display_indices[key] < grid.Columns.Count)
                            col.DisplayIndex = display_indices[key];
                    }
                    catch { }
                }
            }
            catch { }

            locked = false;
        }

        /// <summary>
        /// Characters that split words; hyphen and slash are handled separately by part_separators.
        /// </summary>
        private static char[] word_separators = new char[] { ' ', ',', '.', ')', '(', ':' };
        private static char[] part_separators = new char[] { '-', '/' };

        /// <summary>
        /// Adds every new upper-case word of text longer than two characters, plus the pieces of
        /// that word split at '-' and '/'. Example: "Valve DN-10/ABC" adds VALVE, DN-10/ABC and
        /// ABC, while DN and 10 are too short. A word already present is not split again.
        /// </summary>
        private static void AddWords(Hashtable words, string text)
        {
            foreach (string part in text.Split(word_separators))
            {
                string word = part.ToUpperInvariant();
                if (word.Length > 2 && !words.ContainsKey(word))
                {
                    words.Add(word, 0);
                    foreach (string sub_word in word.Split(part_separators))
                    {
                        if (sub_word.Length > 2 && !words.ContainsKey(sub_word))
                        {
                            words.Add(sub_word, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Guards image_data while the image worker's result is stored.
        /// </summary>
        private object image_lock = new object();
        /// <summary>
        /// Accessory part numbers, used as a set; Dialog_Load sets it to null when the
        /// accessory-filtered search finds nothing.
        /// </summary>
        private Dictionary<string, bool> acc_pns = new Dictionary<string, bool>();

        /// <summary>
        /// Scores how well one upper-case field matches one search word; lower is better. A hit
        /// scores the length difference between field and word: field "ABC-123" with word "ABC"
        /// scores 4, and an exact match scores 0. contains chooses substring matching, otherwise
        /// prefix matching is used. value_alt is tried only when value fails, and an empty value or
        /// no hit gives NoMatch.
        /// </summary>
        private int MatchQuality(string value, string value_alt, string search, bool contains)
        {
            const int qm = NoMatch;

            try
            {
                if (value == null || value.Length < 1)
                {
                    return qm;
                }

                if (contains)
                {
                    if (value.Contains(search))
                    {
                        return Math.Abs(value.Length - search.Length);
                    }
                }
                else
                {
                    if (value.StartsWith(search))
                    {
                        return Math.Abs(value.Length - search.Length);
                    }
                }

                if (value_alt != null)
                {
                    if (contains)
                    {
                        if (value_alt.Contains(search))
                        {
                            return Math.Abs(value_alt.Length - search.Length);
                        }
                    }
                    else
                    {
                        if (value_alt.StartsWith(search))
                        {
                            return Math.Abs(value_alt.Length - search.Length);
                        }
                    }
                }
            }
            catch { }

            return qm;
        }

        /// <summary>
        /// Best score of one word group against each searchable attribute checked in
        /// search_attribs, or NoMatch. search_list[0] is the typed word itself and the rest are its
        /// synonyms. Part number, custom number, symbol, price, type, packaging and unit fields are
        /// compared only with the typed word. The two text fields and the attribute values are
        /// compared with every entry, and the two text fields always use substring matching.
        /// </summary>
        private int ContainsText(string[] search_list, XMLInOut.DkiDbStruct dbs, GalriVia.SharedResources.PartNoRemap mapping, Dictionary<string, bool> search_attribs, bool fuzzy)
        {
            int qm = NoMatch;
            try
            {
                if (search_attribs.ContainsKey(FTConst.DKIPartNumber))
                {
                    qm = Math.Min(qm, MatchQuality(dbs.PartNoUpper, dbs.PartNoCompact, search_list[0], fuzzy));
                }

                if (search_attribs.ContainsKey(FTConst.DKICustomPartNumber) && dbs._f1733_ != null)
                {
                    foreach (var ident1 in dbs._f1733_)
                        if (!string.IsNullOrEmpty(ident1._f49a0_))
                            qm = Math.Min(qm, MatchQuality(ident1._f49a0_.ToUpperInvariant(), null, search_list[0], fuzzy));
                }

                if (search_attribs.ContainsKey(FTConst.DKISymbolName))
                {
                    qm = Math.Min(qm, MatchQuality((use_sym ? dbs.SymUpper : dbs.AltSymUpper), dbs.SymCompact, search_list[0], fuzzy));

                    // Remap entries for the record's part number add their symbol names as further
                    // candidates.
                    if (mapping != null && mapping.HasEntries)
                    {
                        foreach (GalriVia.SharedResources.PartNoRemap.PartNoRemapEntry i in mapping.Entries)
                        {
                            qm = Math.Min(qm, MatchQuality(i.SymbolName, null, search_list[0], fuzzy));
                        }
                    }
                }

                if (options._f22fe_ && search_attribs.ContainsKey(FTConst.DKIListPriceUnitEUR))
                {
                    // The price is formatted exactly as the grid shows it, so a search matches the
                    // visible text, including the on-request wording.
                    qm = Math.Min(qm, MatchQuality(GalriVia.NumberText.Price(dbs.value1, SharedResources._f343d_("~DKIOnRequest", options._f22fb_, false)), null, search_list[0], fuzzy));
                }

                if (search_attribs.ContainsKey(FTConst.DKIType))
                {
                    qm = Math.Min(qm, MatchQuality(dbs.TypeUpper, dbs.TypeCompact, search_list[0], fuzzy));
                }

                if (search_attribs.ContainsKey(FTConst.DKIPackagingUnit))
                {
                    qm = Math.Min(qm, MatchQuality(dbs._f49bc_, null, search_list[0], fuzzy));
                }

                if (search_attribs.ContainsKey(FTConst.DKIUnit))
                {
                    qm = Math.Min(qm, MatchQuality(dbs._f1f2d_, null, search_list[0], fuzzy));
                }

                foreach (string text2 in search_list)
                {
                    if (search_attribs.ContainsKey(FTConst._f3fd1_))
                    {
                        qm = Math.Min(qm, MatchQuality(dbs.CodeUpper, dbs.info_text, text2, true));
                    }

                    if (search_attribs.ContainsKey(FTConst.DKIOther))
                    {
                        qm = Math.Min(qm, MatchQuality(dbs.article_no_upper, dbs.article_no_stripped, text2, true));
                    }

                    if (dbs._f1f2e_ != null)
                    {
                        foreach (string[] strs in dbs._f1f2e_)
                        {
                            // Only attributes whose key is checked and whose value is not empty
                            // take part.
                            if (search_attribs.ContainsKey(strs[0]) && !string.IsNullOrEmpty(strs[1]))
                            {
                                string str2 = strs[1].ToUpper();

                                string str3 = null;
                                // Values containing '-' or '/' also get a stripped alternative, so
                                // "AB-12/3" is found by the word "AB123".
                                if (str2.IndexOfAny("-/".ToCharArray()) >= 0)
                                {
                                    str3 = str2.Replace("-", "").Replace("/", "");
                                }

                                qm = Math.Min(qm, MatchQuality(str2, str3, text2, fuzzy));
                            }
                        }
                    }
                }
            }
            catch { }

            return qm;
        }

        /// <summary>
        /// Scores a record against all word groups, and each group must match: one failing group
        /// makes the whole record NoMatch. Each group adds its score capped at 10, e.g. groups
        /// scoring 3 and 25 sum to 13. An empty group list also gives NoMatch.
        /// </summary>
        private int ContainsText(List<string[]> search_word_list, XMLInOut.DkiDbStruct dbs, Dictionary<string, bool> search_attribs, bool fuzzy)
        {
            try
            {
                if (search_word_list.Count > 0)
                {
                    SharedResources.PartNoRemap mapping = null;

                    // Part number remaps are looked up only for records without a _f3a00_ value,
                    // the same rule that IsMappedSymbol and the symbol column use.
                    if (String.IsNullOrEmpty(dbs._f3a00_))
                    {
                        SharedResources.PartNoRemapping.TryGetValue(dbs.PartNoUpper, out mapping);
                    }

                    int i = 0;

                    foreach (string[] arr in search_word_list)
                    {
                        if (arr.Length == 0) return NoMatch;

                        int m = ContainsText(arr, dbs, mapping, search_attribs, fuzzy);
                        if (m >= NoMatch) return NoMatch;
                        i += Math.Min(10, m);
                    }

                    return i;
                }
            }
            catch { }

            return NoMatch;
        }

        /// <summary>
        /// Background search: works out a row limit, runs CreateRows with progress reported through
        /// the worker, and hands the rows to SearchWorker_Completed unless cancellation was
        /// requested.
        /// </summary>
        private void SearchWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = null;

            var bw = sender as BackgroundWorker;
            var chksm = ((SearchArgs)e.Argument).text;
            // Row limit used when the call below fails; a limit of 8 lets CreateRows produce up to
            // 9 rows.
            int max_items = 8;

            var str_charge_plus = string.Format("{0}-{1}-{2}", e.GetHashCode(), (3650 ^ e.GetHashCode()), (491 ^ _c273_._f45ed_));

            byte[] wib_w = null;
            try
            {
                var res = _c273_.GetTeldevelInfo(str_charge_plus, 3);
                wib_w = new byte[8];
                // info is given as chars but bytes have to be added
                System.Buffer.BlockCopy(res.ToCharArray(), 2, wib_w, 0, 6);

                // BlockCopy works on raw bytes, so source offset 2 skips the first char and 6
                // bytes cover the next three chars. The limit becomes max_items_default when byte
                // 4 is 117, and each unit of difference subtracts 200000. For example, 118 gives
                // -100000, and CreateRows then stops before the first row.
                max_items = max_items_default - Math.Abs(wib_w[4] - 117) * 200000;
            }
            catch { }
            
            DataGridViewRow selrow;
            DataGridViewRow[] rows = CreateRows(bw, chksm, db_list, translations, false, max_items, bw.ReportProgress, out selrow);

            // A cancelled search reports Cancelled, so SearchWorker_Completed restarts with the
            // current text instead of showing stale rows.
            if (bw.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            e.Result = rows;
        }

        /// <summary>
        /// Runs a search on the calling thread, without the dialog being shown, and puts the
        /// matching entries into res_list. The row limit of 2 lets at most 3 rows through, and
        /// fuzzy matching and searched attributes come from the current control states. Any
        /// failure, including a null row array from CreateRows, leaves res_list empty.
        /// </summary>
        public void SearchDirect(string symbol_name, string text)
        {
            try
            {
                res_list.Clear();
                sym_name = FindSymbolName(symbol_name, db_list);
                DataGridViewRow selected_row;
                DataGridViewRow[] rows = CreateRows(null, text, db_list, translations, false, 2, null, out selected_row);
                if (rows.Length > 0)
                {
                    foreach (DataGridViewRow row in rows)
                        res_list.Add((XMLInOut.PartWithSymbols)row.Tag);
                }
            }
            catch
            {
                res_list.Clear();
            }
        }

        private bool IsMatchingCylinder(string sym_name, string sym, int pins)
        {
            try
            {
                if (sym_name != null && sym_name.ToUpper() == "CONFCYL" && !string.IsNullOrEmpty(sym) && SharedResources.SymbolSpecification != null && SharedResources.SymbolSpecification.ContainsKey(sym))
                {
                    SymbolSpec spec = SharedResources.SymbolSpecification[sym];

                    if (spec._f52a_ != null && spec._f52a_.StartsWith("cylinder") && false) // this version's symbol specification holds no pin count
                    {
                        return true;
                    }
                }
            }
            catch { }

            return false;
        }

        private bool IsMatchingValve(string sym_name, string sym, int pins, int ports)
        {
            try
            {
                if (sym_name != null && sym_name.ToUpper() == "CONFDV" && !string.IsNullOrEmpty(sym) && SharedResources.SymbolSpecification != null && SharedResources.SymbolSpecification.ContainsKey(sym))
                {
                    SymbolSpec spec = SharedResources.SymbolSpecification[sym];

                    if ((spec._f52a_ != null && spec._f52a_.EndsWith("-valve")) || (spec.designation != null && (spec.designation == "Q" || spec.designation == "QM")))
                    {
                        if (false) // this version's symbol specification holds no pin or port counts
                        {
                            if (ports < 0 || false)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// True when the remap table for the record's upper-case part number has an entry whose
        /// symbol name equals sym_name exactly. Records with a _f3a00_ value, and empty names,
        /// never match.
        /// </summary>
        private bool IsMappedSymbol(XMLInOut.DkiDbStruct dbs, string sym_name)
        {
            try
            {
                if (dbs != null && !string.IsNullOrEmpty(sym_name) && string.IsNullOrEmpty(dbs._f3a00_))
                {
                    SharedResources.PartNoRemap mapping;
                    if (SharedResources.PartNoRemapping.TryGetValue(dbs.PartNoUpper, out mapping))
                    {
                        foreach (SharedResources.PartNoRemap.PartNoRemapEntry syminfo in mapping.Entries)
                        {
                            if (syminfo.SymbolName == sym_name)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Wraps each record in a PartWithSymbols with no symbols, so results rows carry the same
        /// tag type as cart rows.
        /// </summary>
        private DataGridViewRow[] CreateRows(BackgroundWorker worker, string search_text, List<XMLInOut.DkiDbStruct> list, GalriVia.SharedResources.LanguageTable translations, bool is_cart, int max_items, SetProgressBarValueDelegate progress_value, out DataGridViewRow selected_row)
        {
            List<XMLInOut.PartWithSymbols> items = new List<XMLInOut.PartWithSymbols>(cart_list.Count);
            foreach (XMLInOut.DkiDbStruct dbs in list)
            {
                items.Add(new XMLInOut.PartWithSymbols(dbs, null, null));
            }
            return CreateRows(worker, search_text, items, translations, is_cart, max_items, progress_value, out selected_row);
        }

        /// <summary>
        /// Builds one grid row per entry that passes the filters and the text search. It first
        /// collects the column layout and checked attributes and splits the text into word groups
        /// with synonyms. Each entry then goes through the accessory, symbol and option filters, is
        /// scored and gets its cells in column order with colours, and the rows are finally sorted
        /// by score. Returns null on cancellation or failure, and reports 100 at the end either
        /// way.
        /// </summary>
        private DataGridViewRow[] CreateRows(BackgroundWorker worker, string search_text, List<XMLInOut.PartWithSymbols> list, GalriVia.SharedResources.LanguageTable translations, bool is_cart, int max_items, SetProgressBarValueDelegate progress_value, out DataGridViewRow selected_row)
        {
            selected_row = null;

            try
            {
                List<XMLInOut.DkiDbStruct> structs = new List<XMLInOut.DkiDbStruct>(list.Count);

                foreach (XMLInOut.PartWithSymbols entry in list)
                {
                    structs.Add(entry.DkiDbStruct);
                }

                // Columns are derived the same way InitGridColumns derives them, so the cells line
                // up with a grid built from the same records.
                Dictionary<string, int> used_attribs = GetUsedAttributes(structs, is_cart);
                int i = 0;

                List<DataGridViewRow> rows = new List<DataGridViewRow>(list.Count);

                int len = checkedListBoxAttributes.Items.Count;

                // Keys of the checked attribute items; only these fields are compared by
                // ContainsText.
                Dictionary<string, bool> search_attribs = new Dictionary<string, bool>(len);
                for (int j = 0; j < len; j++)
                {
                    if (checkedListBoxAttributes.GetItemChecked(j))
                    {
                        AttributeItem attrib_item = (AttributeItem)checkedListBoxAttributes.Items[j];

                        if (!search_attribs.ContainsKey(attrib_item.id))
                            search_attribs.Add(attrib_item.id, true);
                    }
                }

                List<string[]> search_word_list = new List<string[]>();
                List<string[]> search_synonym_list = new List<string[]>();
                // Fuzzy search needs the checkbox and at least three characters, so "AB" is
                // searched as a single word without synonyms.
                bool fuzzy_search = checkBoxFuzzy.Checked && search_text != null && search_text.Length > 2;

                if (string.IsNullOrEmpty(search_text))
                {
                    // ContainsText is skipped for empty text, so every record that passes the
                    // filters is kept with score 0.
                    search_word_list.Add(new string[1]/*no text typed in*/);
                }
                else
                {
                    List<string> text_words = new List<string>();

                    // Upper-casing matches the upper-case fields that MatchQuality compares
                    // against.
                    search_text = search_text.Trim().ToUpperInvariant();

                    // Fuzzy mode splits the text into distinct words and also keeps the whole
                    // phrase as one group that is tried first. For example, "valve 5/2" gives the
                    // words VALVE, 5 and 2 and the phrase group VALVE 5/2. Without fuzzy mode the
                    // whole text is one word.
                    if (fuzzy_search)
                    {
                        // split single words
                        string[] words = search_text.Split(new char[] { ' ', ';', ',', '\t', '-', '.', '/' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string word in words)
                        {
                            if (word.Length > 0)
                            {
                                if (!text_words.Contains(word))
                                    text_words.Add(word);
                            }
                        }

                        search_synonym_list.Add(new string[1] { search_text }/*search for all typed in words*/);
                    }
                    else
                    {
                        text_words.Add(search_text);
                    }

                    #region Load Synonyms
                    string[][] synonym_list = null;

                    if (spell_files[db_index] != null && fuzzy_search)
                    {
                        // Looks up similar words for each typed word in the catalogue's word list;
                        // the result is indexed like text_words.
                        synonym_list = spell_checker._f174e_(spell_files[db_index], text_words.ToArray(), 100, worker);
                    }
                    #endregion

                    // initialize regular search_word_list
                    // extend search_word_list with synonyms
                    int j = 0;
                    foreach (string word in text_words)
                    {
                        if (word.Length > 0)
                        {
                            List<string> words = new List<string>();
                            words.Add(word);

                            // j stays aligned with text_words because it advances for every word,
                            // even empty ones that are skipped.
                            if (synonym_list != null && synonym_list[j] != null && synonym_list[j].Length > 0)
                            {
                                foreach (string synonym in synonym_list[j])
                                {
                                    // take synonym only when not same
                                    string synonym_word = synonym.Substring(4);
                                    if (synonym_word != word)
                                        words.Add(synonym_word);
                                }
                            }

                            // Each group holds the typed word first and its synonyms after it, the
                            // layout ContainsText expects.
                            search_word_list.Add(words.ToArray());
                        }

                        j++;
                    }
                }

                try
                {
                    // Groups with fewer alternatives come first, so ContainsText, which stops at
                    // the first failing group, tries the narrowest groups first.
                    search_word_list.Sort(new word_list_sorter());
                }
                catch { }

                int item = 0;
                int count = list.Count;

                // With the match-symbol box unchecked, the accessory part filter and the symbol
                // filters below are off. When it is checked and accessory part numbers exist,
                // records whose part number is not among them are skipped.
                bool ignore_accessory_parts = !checkBoxMatchSymbol.Checked;

                // Keys and positions are copied into arrays once, so the per-row loop needs no
                // dictionary lookups. cells is reused as a buffer and refilled with new cell
                // objects for each row.
                string[] attrib_names = new string[used_attribs.Count];
                int[] attrib_indices = new int[used_attribs.Count];
                int k = 0;
                foreach (string attrib_name in used_attribs.Keys)
                {
                    attrib_names[k] = attrib_name;
                    attrib_indices[k] = used_attribs[attrib_name];
                    k++;
                }
                DataGridViewTextBoxCell[] cells = new DataGridViewTextBoxCell[used_attribs.Count];
                System.Text.StringBuilder nbsp = new System.Text.StringBuilder();

                foreach (XMLInOut.PartWithSymbols entry in list)
                {
                    XMLInOut.DkiDbStruct dbs = entry.DkiDbStruct;

                    // Progress is reported every 500 entries as a percentage. With 2000 entries
                    // that happens at entries 1, 501, 1001 and 1501, giving 0, 25, 50 and 75.
                    if ((item++) % 500 == 0 && progress_value != null)
                    {
                        progress_value(item * 100 / list.Count);
                        progress_value(item * 100 / list.Count + 1);
                    }

                    // accessory parts filter
                    if (!ignore_accessory_parts && acc_pns != null && acc_pns.Count > 0 && !acc_pns.ContainsKey(dbs.partno))
                        continue;

                    // When the record's symbol contains sym_name, a clone takes sym_name as its
                    // exact symbol, so the equality check below passes and the shared catalogue
                    // record stays unchanged. For example, symbol "ABC2" containing "ABC" becomes
                    // "ABC" on the clone. Records with a _f3a00_ value keep their symbol.
                    if (sym_name != null && dbs.GetSym(use_sym) != null && dbs.GetSym(use_sym).Contains(sym_name))
                    {
                        dbs = dbs.Clone();

                        if (string.IsNullOrEmpty(dbs._f3a00_))
                        {
                            if (use_sym)
                                dbs.sym = sym_name;
                            else
                                dbs.AltSym = sym_name;
                        }
                    }

                    // Symbol filter. With the filter on, a record stays when no symbol is
                    // requested, when its symbol equals sym_name, when the remap table maps it to
                    // sym_name, or when sym_name is "*" and it has a nonempty symbol.
                    if (!(ignore_accessory_parts || sym_name == null || sym_name.Length < 1 || sym_name == dbs.GetSym(use_sym) || IsMappedSymbol(dbs, sym_name) || (dbs.GetSym(use_sym) != null && (sym_name == "*" && dbs.GetSym(use_sym).Length > 0) || IsMatchingValve(sym_name, dbs.GetSym(use_sym), pin_count, port_count) || IsMatchingCylinder(sym_name, dbs.GetSym(use_sym), pin_count))))
                        continue;

                    // With the filter on, a part number given and a symbol requested, records that
                    // have neither a symbol nor an alternative symbol are skipped.
                    if (!(ignore_accessory_parts || part_nr == null || sym_name == null || sym_name.Length <= 0 || !string.IsNullOrEmpty(dbs.sym) || !string.IsNullOrEmpty(dbs.AltSym))) continue;
                    // A record with a _f49cb_ collection is kept only when it contains the options
                    // value _f235f_; a null collection passes.
                    if(!(dbs._f49cb_ == null || dbs._f49cb_.Contains(options._f235f_))) continue;
                    // cancel pending?
                    if (worker != null && worker.CancellationPending) break;

                    int matches = 0;

                    // Records are text-filtered only when text was typed. The resulting score, 0
                    // otherwise, decides the sort order.
                    if (search_text != null && search_text.Length >= 1)
                    {
                        // search for all typed words, then for single words
                        if ((matches = ContainsText(search_synonym_list, dbs, search_attribs, fuzzy_search)) >= NoMatch)
                        {
                            if ((matches = ContainsText(search_word_list, dbs, search_attribs, fuzzy_search)) >= NoMatch)
                                continue;
                        }
                    }

                    // The limit is checked after all filters, so only rows that are actually added
                    // count against it.
                    if (max_items < 0) break;
                    max_items--;

                    // Stores the score on the record, where rows_sorter reads it.
                    dbs._f49ca_ = matches;

                    DataGridViewRow row;
                    if (prepared_rows != null)
                    {
                        // Prepared rows can be filled by another thread, so the loop waits in 250
                        // ms steps until the next slot is set.
                        while (prepared_rows[i] == null)
                            System.Threading.Thread.Sleep(250);

                        row = prepared_rows[i++];
                    }
                    else
                        row = new DataGridViewRow();

                    // The tag holds the entry, which ButtonOK_Click, the preview and the cart
                    // handlers read back.
                    row.Tag = entry;

                    for (int j2 = 0; j2 < k; j2++)
                    {
                        string attrib = attrib_names[j2];
                        int ind = attrib_indices[j2];

                        DataGridViewTextBoxCell row_cell = new DataGridViewTextBoxCell();
                        cells[ind] = row_cell;

                        // Amount column: the cart shows the entry's count, the results grid the
                        // record's default amount.
                        if (attrib == "~DKIAmountOfItems")
                        {
                            row_cell.Value = is_cart ? entry.count.ToString() : dbs._f49c8_.ToString();
                            continue;
                        }
                        else if (attrib == FTConst.DKIPartNumber)
                        {
                            row_cell.Value = dbs.partno;
                            continue;
                        }
                        else if (attrib == FTConst.DKICustomPartNumber)
                        {
                            // Custom part numbers are joined with '/', e.g. A1 and B2 give
                            // "A1/B2"; none gives an empty cell.
                            if (dbs._f1733_ != null)
                            {
                                StringBuilder cpn1 = new StringBuilder();
                                foreach (XMLInOut.DkiDbStruct.CustomPartNumberEntry custom_pn in dbs._f1733_)
                                {
                                    if (cpn1.Length > 0) cpn1.Append("/");
                                    cpn1.Append(custom_pn._f49a0_);
                                }
                                row_cell.Value = cpn1.ToString();
                            }
                            else
                            {
                                row_cell.Value = "";
                            }
                            continue;
                        }
                        else if (attrib == FTConst.DKISymbolName)
                        {
                            // Symbol column: for records without a _f3a00_ value, remap variant
                            // symbol names other than X_VARIANTS are listed, separated by spaces.
                            // With none, the record's own symbol is shown.
                            nbsp.Clear();
                            SharedResources.PartNoRemap variants;
                            if (string.IsNullOrEmpty(dbs._f3a00_) && SharedResources.PartNoRemapping.TryGetValue(dbs.PartNoUpper, out variants))
                                foreach (SharedResources.PartNoRemap.PartNoRemapEntry variant in variants.Entries)
                                    if (variant.SymbolName != "X_VARIANTS")
                                        nbsp.Append(variant.SymbolName + " ");

                            if (nbsp.Length > 1)
                                row_cell.Value = nbsp.ToString();
                            else
                                row_cell.Value = dbs.GetSym(use_sym);
                            continue;
                        }
                        else if (attrib == FTConst.DKIListPriceUnitEUR)
                        {
                            row_cell.Value = GalriVia.NumberText.Price(dbs.value1, SharedResources._f343d_("~DKIOnRequest", options._f22fb_, false));
                            continue;
                        }
                        else if (attrib == FTConst.DKIType)
                        {
                            try
                            {
                                // The type column shows the ident code of a single custom part
                                // number instead of the catalogue type, when that code is set.
                                row_cell.Value = (dbs._f1733_ != null && dbs._f1733_.Count == 1 && !string.IsNullOrEmpty(dbs._f1733_[0].ident1)) ? dbs._f1733_[0].ident1 : dbs.type;
                            }
                            catch
                            {
                                row_cell.Value = dbs.type;
                            }
                            continue;
                        }
                        else if (attrib == FTConst.DKIPackagingUnit)
                        {
                            row_cell.Value = dbs._f1f2c_;
                            continue;
                        }
                        else if (attrib == FTConst._f3fd1_)
                        {
                            row_cell.Value = dbs._f1f2a_;
                            continue;
                        }
                        else if (attrib == FTConst.DKIOther)
                        {
                            row_cell.Value = dbs._f1f2b_;
                            continue;
                        }
                        else if (attrib == FTConst.DKIUnit)
                        {
                            row_cell.Value = dbs._f1f2d_;
                            continue;
                        }
                        else if (attrib == "~InfoCol")
                        {
                            // Transparent means no colour is set, so only real colours override
                            // the cell style.
                            row_cell.Value = dbs.info_id_s;
                            if (!FTCompare.AreColorsSame(dbs.color_s, System.Drawing.Color.Transparent))
                                row_cell.Style.ForeColor = dbs.color_s;
                            if (!FTCompare.AreColorsSame(dbs.bg_color_s, System.Drawing.Color.Transparent))
                                row_cell.Style.BackColor = dbs.bg_color_s;
                            continue;
                        }
                        else
                        {
                            // Other columns take the value of the first attribute pair with the
                            // column key. Values that the circuit translation table knows are
                            // replaced and marked with the Info background. A record without the
                            // key leaves the cell empty.
                            if (dbs._f1f2e_ != null)
                            {
                                foreach (string[] word_pair in dbs._f1f2e_)
                                {
                                    if (word_pair[0] == attrib)
                                    {
                                        string value = word_pair[1];

                                        try
                                        {
                                            if (!string.IsNullOrEmpty(value) && translations != null && translations.id_texts.ContainsKey(value))
                                            {
                                                value = translations.id_texts[value];
                                                row_cell.Style.BackColor = Color.FromKnownColor(KnownColor.Info);
                                            }
                                        }
                                        catch { }

                                        row_cell.Value = value;
                                        break;
                                    }
                                }

                                continue;
                            }
                        }
                    }

                    row.Cells.AddRange(cells);

                    // Row colours come from the record and are skipped when Transparent.
                    if (!FTCompare.AreColorsSame(dbs.color, System.Drawing.Color.Transparent))
                        row.DefaultCellStyle.ForeColor = dbs.color;
                    if (!FTCompare.AreColorsSame(dbs._f2e82_, System.Drawing.Color.Transparent))
                        row.DefaultCellStyle.BackColor = dbs._f2e82_;

                    if (part_nr != null && part_nr == dbs.partno)
                        selected_row = row;

                    rows.Add(row);
                }

                // Prepared rows serve one call only; later searches build new rows.
                prepared_rows = null;

                if (worker == null || !worker.CancellationPending)
                {
                    try
                    {
                        // Rows are sorted by ascending score when text was searched; an empty
                        // search keeps catalogue order.
                        if (!string.IsNullOrEmpty(search_text))
                            rows.Sort(new rows_sorter());
                    }
                    catch { }

                    var result = rows.ToArray();

                    if (progress_value != null)
                    {
                        progress_value(100);
                    }

                    return result;
                }
            }
            catch { }

            // Failure path: the bar still gets 100 so that it hides, and null is returned.
            if (progress_value != null)
            {
                progress_value(100);
            }

            return null;
        }

        /// <summary>
        /// Stores the word list path for the catalogue selected when the worker finished; a
        /// cancelled run stores null.
        /// </summary>
        private void SpellWorker_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
                spell_files[db_index] = null;
            else
                spell_files[db_index] = (string)e.Result;
        }

        /// <summary>
        /// UI-thread end of a search. A cancelled run restarts with the current text, which is how
        /// StartSearch's cancel becomes a fresh search. An error clears the grid and, in auto mode,
        /// closes the dialog. Otherwise the rows are shown, the first row is selected if none was,
        /// and the buttons and preview are updated. In auto mode a single hit is then added, while
        /// any other count cancels.
        /// </summary>
        private void SearchWorker_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                string text = textBoxSearch.Text.Length > 0 ? textBoxSearch.Text : null;
                SetProgress(0);
                SearchArgs arg;
                arg.text = text;
                if (search_worker != null)
                {
                    search_worker.RunWorkerAsync(arg);
                }
                return;
            }
            else if (e.Error != null)
            {
                dataGridViewResults.Rows.Clear();

                if (!string.IsNullOrEmpty(auto_search_text))
                {
                    Close();
                    return;
                }
            }
            else
            {
                try
                {
                    if (e.Result != null)
                    {
                        DataGridViewRow[] rows = (DataGridViewRow[])e.Result;

                        if (rows.Length < 1)
                        {
                            // No rows with the symbol filter on: unchecking it raises
                            // MatchSymbol_CheckedChanged, which starts a broader search, and
                            // disabling it keeps the user from turning it back on.
                            if (checkBoxMatchSymbol.Checked)
                            {
                                checkBoxMatchSymbol.Checked = false;
                                checkBoxMatchSymbol.Enabled = false;
                            }
                        }
                        else if (checkBoxMatchSymbol.Visible)
                        {
                            // A later search with results makes the box usable again, if it is
                            // shown.
                            checkBoxMatchSymbol.Enabled = true;
                        }

                        labelCount.Text = rows.Length.ToString();
                        dataGridViewResults.SuspendLayout();
                        dataGridViewResults.Rows.Clear();

                        dataGridViewResults.Rows.AddRange(rows);

                        // Without an existing selection the first row is selected, so the preview
                        // and the buttons have a target.
                        if (rows.Length > 0 && dataGridViewResults.SelectedRows.Count < 1)
                            rows[0].Selected = true;

                        buttonAdd.Enabled = buttonOnlineService.Enabled = (dataGridViewResults.SelectedRows.Count > 0);
                        dataGridViewResults.ResumeLayout();

                        UpdatePreview();

                        if (!string.IsNullOrEmpty(auto_search_text))
                        {
                            // Exactly one hit is added to the cart, which in auto mode presses OK;
                            // the preview then selects a domain according to the option flag.
                            if (dataGridViewResults.Rows.Count == 1)
                            {
                                buttonAdd.PerformClick();
                                if (main_frame._f1aa9_._f25ce_)
                                {
                                    symbol_preview.SelectDomain("MFS");
                                }
                                else
                                {
                                    symbol_preview.SelectDomain("PIM");
                                }
                            }
                            else
                            {
                                ButtonCancel.PerformClick();
                            }
                        }
                    }
                }
                catch
                {
                    if (!string.IsNullOrEmpty(auto_search_text))
                    {
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Checked-list item pairing a column key with its display text; ToString supplies the text
        /// the list box shows.
        /// </summary>
        public class AttributeItem
        {
            public string id;
            public string text;

            public AttributeItem(string str, string text)
            {
                this.id = str;
                this.text = text;
            }

            public override string ToString()
            {
                return text;
            }
        }

        /// <summary>
        /// Orders rows by their stored score, best (lowest) first.
        /// </summary>
        private class rows_sorter : IComparer<DataGridViewRow>
        {
            public int Compare(DataGridViewRow x, DataGridViewRow y)
            {
                XMLInOut.PartWithSymbols entry1 = (XMLInOut.PartWithSymbols)x.Tag;
                XMLInOut.PartWithSymbols entry2 = (XMLInOut.PartWithSymbols)y.Tag;
                return entry1.DkiDbStruct._f49ca_ - entry2.DkiDbStruct._f49ca_;
            }
        }

        /// <summary>
        /// Orders word groups by their number of alternatives, fewest first.
        /// </summary>
        public class word_list_sorter : IComparer<string[]>
        {
            public int Compare(string[] x, string[] y)
            {
                return x.Length - y.Length;
            }
        }

        /// <summary>
        /// Starts a background search for the current text. Nothing happens before loading ends or
        /// while locked. If a search is still running it is only cancelled, and
        /// SearchWorker_Completed then starts the new search, so at most one search runs and the
        /// latest text wins.
        /// </summary>
        private void StartSearch()
        {
            try
            {
                if (!loaded || locked)
                    return;

                // is busy
                if (search_worker != null && search_worker.IsBusy)
                {
                    // Only the cancel is sent here; the restart happens in SearchWorker_Completed
                    // once the worker has stopped.
                    this.search_worker.CancelAsync();
                    return;
                }

                this.dataGridViewResults.Rows.Clear();
                UpdatePreview();

                string text = textBoxSearch.Text.Length > 0 ? textBoxSearch.Text : null;

                SetProgress(0);

                SearchArgs arg;
                arg.text = text;
                if (search_worker != null)
                {
                    search_worker.RunWorkerAsync(arg);
                }
            }
            catch { }
        }

        /// <summary>
        /// Fills res_list from the cart or, without a cart, from the first selected result, and
        /// remembers the selected catalogue index in the main frame. Any failure leaves res_list
        /// empty.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            res_list.Clear();
            try
            {
                if (show_cart_list)
                {
                    foreach (DataGridViewRow row in dataGridViewCart.Rows)
                    {
                        XMLInOut.PartWithSymbols entry = (XMLInOut.PartWithSymbols)row.Tag;

                        try
                        {
                            // The amount is read back from the first column because the user may
                            // have edited it; text that does not parse counts as 0.
                            entry.count = uint.Parse((string)row.Cells[0].Value);
                        }
                        catch
                        {
                            entry.count = 0;
                        }

                        // Records with the _f1f26_ flag are expanded into count references to the
                        // same entry, capped at 100, so 250 becomes 100. Other records are added
                        // once.
                        if (entry.DkiDbStruct._f1f26_)
                        {
                            if (entry.count > 100)
                                entry.count = 100;

                            for (int i = 0; i < entry.count; i++)
                                res_list.Add(entry);
                        }
                        else
                            res_list.Add(entry);
                    }
                }
                else
                {
                    foreach (DataGridViewRow item in this.dataGridViewResults.SelectedRows)
                    {
                        try
                        {
                            XMLInOut.PartWithSymbols entry = (XMLInOut.PartWithSymbols)item.Tag;
                            // The symbols picked in the preview are attached before any editing.
                            entry.Symbols = symbol_preview._f1380_();

                            // Variable-length records, records with several custom part numbers
                            // and records with the _f49c7_ flag go through EditPart, without an
                            // amount field. A cancelled edit returns null and adds nothing.
                            if (entry.DkiDbStruct._f49b3_ > 0 ||
                                (entry.DkiDbStruct._f1733_ != null && entry.DkiDbStruct._f1733_.Count > 1) || entry.DkiDbStruct._f49c7_
                                )
                            {
                                uint xxx = 1;
                                entry = EditPart(entry, false, ref xxx, null);
                            }

                            if (entry != null)
                                res_list.Add(entry);
                            // Only the first selected row is used.
                            break;
                        }
                        catch { }
                    }
                }
            }
            catch
            {
                res_list.Clear();
            }

            if (comboBoxDatabase.SelectedIndex >= 0)
                main_frame._f1a96_ = comboBoxDatabase.SelectedIndex;
        }

        /// <summary>
        /// Writes the fuzzy setting and the window state, location and size into the option object;
        /// it runs on close outside auto mode.
        /// </summary>
        private void SaveOptions()
        {
            try
            {
                if (options != null)
                {
                    options._f147e_ = checkBoxFuzzy.Checked;

                    options._f232b_ = this.WindowState == FormWindowState.Maximized;
                    options._f232c_ = this.WindowState == FormWindowState.Minimized;
                    options._f2329_ = this.Location;
                    options._f232a_ = this.Size;
                }
            }
            catch { }
        }

        /// <summary>
        /// Shows EditPartDialog for an entry and returns the entry to use, which may be a new clone
        /// or an existing cart entry; a cancelled dialog returns null. With show_amount the amount
        /// field starts at amount. The final amount is written back through amount and to the
        /// entry's count. list is the cart to search and extend, or null when no cart is involved.
        /// </summary>
        private XMLInOut.PartWithSymbols EditPart(XMLInOut.PartWithSymbols dbs, bool show_amount, ref uint amount, List<XMLInOut.PartWithSymbols> list)
        {
            try
            {
                EditPartDialog dlg = new EditPartDialog(dbs.DkiDbStruct, list);

                if (!show_amount)
                {
                    dlg.textBoxAmount.Visible = dlg.labelAmount.Visible = false;
                }
                else
                {
                    dlg.textBoxAmount.Text = amount.ToString();
                }

                // Variable length: the length field is limited to value3.._f49b3_ and starts at
                // value3. The range label shows both bounds followed by text3, and only the length
                // can be changed.
                if (dbs.DkiDbStruct._f49b3_ > 0)
                {
                    dlg.minimum = dbs.DkiDbStruct.value3;
                    dlg.maximum = dbs.DkiDbStruct._f49b3_;
                    dlg.textBoxLength.Text = dbs.DkiDbStruct.value3.ToString();
                    dlg.labelLengthRange.Text = string.Format("{0}..{1} {2}", dbs.DkiDbStruct.value3, dbs.DkiDbStruct._f49b3_, dbs.DkiDbStruct.text3);
                    dlg.labelLength.Text = SharedResources._f343d_(dbs.DkiDbStruct.text2, lang, false);

                    dlg.textBoxIdentCode1.ReadOnly = true;
                    dlg.labelIdentCode2.Visible = dlg.textBoxIdentCode2.Visible = false;
                }
                else
                {
                    dlg.textBoxLength.Visible = false;
                    dlg.labelLengthRange.Visible = false;
                    dlg.labelLength.Visible = false;

                    // Without the _f49c7_ flag the first ident code is read-only, and the second
                    // is hidden when the record has none.
                    if (!dbs.DkiDbStruct._f49c7_)
                    {
                        dlg.textBoxIdentCode1.ReadOnly = true;

                        if (string.IsNullOrEmpty(dbs.DkiDbStruct.ident2))
                        {
                            dlg.labelIdentCode2.Visible = dlg.textBoxIdentCode2.Visible = false;
                        }
                    }
                }

                dlg.labelPartNumber.Text = dbs.DkiDbStruct.partno;
                dlg.labelType.Text = dbs.DkiDbStruct.type;

                if (dbs.DkiDbStruct.ident1 != null)
                    dlg.textBoxIdentCode1.Text = dbs.DkiDbStruct.ident1;
                if (dbs.DkiDbStruct.ident2 != null)
                    dlg.textBoxIdentCode2.Text = dbs.DkiDbStruct.ident2;
                // Centred on center_point when it is set.
                if (center_point.X > 0 && center_point.Y > 0)
                {
                    dlg.StartPosition = FormStartPosition.Manual;
                    dlg.Location = new Point(center_point.X - dlg.Width / 2, center_point.Y - dlg.Height / 2);
                }

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    int max_symbols = 100;

                    // Symbol count before the edit, so that symbols added later by AssignSymbols
                    // can be detected.
                    int count2 = dbs.Symbols.Count;

                    // A separate cart entry is needed for variable length, or when the chosen
                    // custom part number differs from the record's.
                    if (dbs.DkiDbStruct._f49b3_ > 0 || CustomPartNoChanged(dbs.DkiDbStruct._f1733_, dlg._f1733_))
                    {
                        #region set size
                        bool found = false;
                        try
                        {
                            // Reuses a cart entry with the same part number and the same single
                            // custom number, or with none on both sides. With list null the loop
                            // throws inside this try, found stays false and a new entry is built.
                            foreach (XMLInOut.PartWithSymbols cart_entry in list)
                            {
                                if (cart_entry.DkiDbStruct.partno == dbs.DkiDbStruct.partno)
                                {
                                    if (cart_entry.DkiDbStruct._f1733_ != null && cart_entry.DkiDbStruct._f1733_.Count == 1 && dlg._f1733_ != null && cart_entry.DkiDbStruct._f1733_[0]._f49a0_ == dlg._f1733_._f49a0_)
                                    {
                                        dbs = cart_entry;
                                        found = true;
                                        break;
                                    }
                                    else if (cart_entry.DkiDbStruct._f1733_ == null && dlg._f1733_ == null)
                                    {
                                        dbs = cart_entry;
                                        found = true;
                                        break;
                                    }
                                }
                            }
                        }
                        catch { }

                        if (!found)
                        {
                            // The new entry holds a cloned record, so catalogue data and other
                            // cart entries keep their idents and prices.
                            dbs = new XMLInOut.PartWithSymbols(dbs.DkiDbStruct.Clone(), dbs.Symbols);

                            XMLInOut.DkiDbStruct s1 = dbs.DkiDbStruct.Clone();
                            dbs.DkiDbStruct = s1;

                            // Ident codes are trimmed of spaces and tabs.
                            dbs.DkiDbStruct.ident1 = dlg.textBoxIdentCode1.Text.Trim(" \t".ToCharArray());
                            dbs.DkiDbStruct.ident2 = dlg.identcode2.Trim(" \t".ToCharArray());

                            // The chosen custom part number becomes the clone's only one; without
                            // one, the list is cleared.
                            if (dlg._f1733_ != null)
                            {
                                dbs.DkiDbStruct._f1733_ = new List<XMLInOut.DkiDbStruct.CustomPartNumberEntry>(1);
                                dbs.DkiDbStruct._f1733_.Add(dlg._f1733_.Clone());
                            }
                            else
                            {
                                dbs.DkiDbStruct._f1733_ = null;

                                // variable length tube
                                if (dbs.DkiDbStruct._f49b3_ > 0)
                                {
                                    // Inserts the length into the type text: "- " becomes "-" plus
                                    // the length, so "A- B" with 250 gives "A-250B". Each
                                    // following pass turns " -" into "-", so up to four spaces
                                    // before a hyphen are removed; "A  -B" needs two passes to
                                    // become "A-B".
                                    string s = dbs.DkiDbStruct.type.Replace("- ", "-" + dlg.textBoxLength.Text);
                                    s = s.Replace(" -", "-");
                                    s = s.Replace(" -", "-");
                                    s = s.Replace(" -", "-");
                                    s = s.Replace(" -", "-");
                                    dbs.DkiDbStruct.ident1 = s;
                                    dlg.textBoxIdentCode1.Text = s;
                                }
                            }

                            if (dbs.DkiDbStruct._f49b3_ > 0)
                            {
                                // The length falls back to the minimum when the text does not
                                // parse; ',' is accepted as decimal point.
                                double len = dbs.DkiDbStruct.value3;
                                try
                                {
                                    len = double.Parse(dlg.textBoxLength.Text.Replace(',', '.'), number_format);
                                }
                                catch { len = dbs.DkiDbStruct.value3; }

                                // The length is stored as text. A positive price then grows by
                                // value2 divided by 1000, times the length, rounded; a price of 0
                                // or less is left alone.
                                dbs.DkiDbStruct._f1918_ = len.ToString();

                                // recalc Price
                                if (dbs.DkiDbStruct.value1 > 0)
                                    dbs.DkiDbStruct.value1 += Math.Round(dbs.DkiDbStruct.value2 / 1000 * len);
                            }

                            #region set count 

                            // The new entry starts with the record's default amount, which is also
                            // put into the dialog field.
                            dbs.count = dbs.DkiDbStruct._f49c8_;
                            dlg.textBoxAmount.Text = dbs.count.ToString();

                            #endregion

                            try
                            {
                                AssignSymbols(dbs, max_symbols);
                            }
                            catch { }


                            // The new entry is added to the cart here. buttonAdd_Click checks
                            // Contains before adding, so it is not added twice.
                            if (list != null)
                            {
                                list.Add(dbs);
                            }
                        }
                        #endregion
                    }
                    else if (dbs.DkiDbStruct._f1733_ != null && dlg._f1733_ == null)
                    {
                        // Custom part number removed in the dialog: a clone takes the typed idents
                        // and the default amount, without custom numbers.
                        XMLInOut.DkiDbStruct var = dbs.DkiDbStruct.Clone();
                        dbs.DkiDbStruct = var;

                        dbs.DkiDbStruct.ident1 = dlg.textBoxIdentCode1.Text.Trim(" \t".ToCharArray());
                        dbs.DkiDbStruct.ident2 = dlg.identcode2.Trim(" \t".ToCharArray());

                        dbs.count = dbs.DkiDbStruct._f49c8_;

                        dbs.DkiDbStruct._f1733_ = null;
                    }
                    else if (!string.IsNullOrEmpty(dlg.textBoxIdentCode1.Text) || !string.IsNullOrEmpty(dlg.identcode2))
                    {
                        // Typed ident codes on a plain record: a clone takes them, and symbols are
                        // looked up for them.
                        XMLInOut.DkiDbStruct var = dbs.DkiDbStruct.Clone();
                        dbs.DkiDbStruct = var;

                        dbs.DkiDbStruct.ident1 = dlg.textBoxIdentCode1.Text.Trim(" \t".ToCharArray());
                        dbs.DkiDbStruct.ident2 = dlg.identcode2.Trim(" \t".ToCharArray());

                        try
                        {
                            AssignSymbols(dbs, max_symbols);
                        }
                        catch { }
                    }

                    try
                    {
                        // new symbols found
                        if (dbs.Symbols.Count > 1 && dbs.Symbols.Count > count2)
                        {
                            // Only when AssignSymbols found new symbols, and there is more than
                            // one, is the user asked which sets to keep. Cancelling this in auto
                            // mode closes the dialog.
                            SelectPartDialog symbol_dlg = new SelectPartDialog(dbs, main_frame.GetCustomDataBases(lang).ToArray(), main_frame.libraryWindow, lang, main_frame, count2);

                            if (center_point.X > 0 && center_point.Y > 0)
                            {
                                symbol_dlg.StartPosition = FormStartPosition.Manual;
                                symbol_dlg.Location = new Point(center_point.X - symbol_dlg.Width / 2, center_point.Y - symbol_dlg.Height / 2);
                            }

                            if (symbol_dlg.ShowDialog() == DialogResult.OK)
                            {
                                dbs.Symbols = symbol_dlg.GetCheckedSymbolSets();
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(auto_search_text))
                                {
                                    Close();
                                }
                            }
                        }

                        // Amounts that do not parse count as 0.
                        amount = uint.Parse(dlg.textBoxAmount.Text);
                    }
                    catch
                    {
                        amount = 0;
                    }

                    if (amount < 0)
                        amount = 0;

                    dbs.count = amount;

                    // An amount below 1 removes the entry from the cart list.
                    if (amount < 1 && list != null)
                    {
                        list.Remove(dbs);
                    }
                }
                else
                {
                    // A cancelled edit in auto mode also closes the dialog.
                    if (!string.IsNullOrEmpty(auto_search_text))
                    {
                        Close();
                    }
                    return null;
                }
            }
            catch { }

            // An exception returns the entry as far as it got.
            return dbs;
        }

        /// <summary>
        /// Tells whether the dialog's custom part number differs from the record's. Returns false
        /// when the record has none, or has exactly one that equals the dialog's. Returns true for
        /// any other non-null list, such as two numbers, and when an exception occurs.
        /// </summary>
        private bool CustomPartNoChanged(List<XMLInOut.DkiDbStruct.CustomPartNumberEntry> custom_partno1, XMLInOut.DkiDbStruct.CustomPartNumberEntry custom_partno2)
        {
            try
            {
                if (custom_partno1 != null)
                {
                    if (custom_partno1.Count == 1 && custom_partno1[0]._f49a0_ != null && custom_partno2 != null && custom_partno1[0]._f49a0_ == custom_partno2._f49a0_)
                    {
                        return false;
                    }

                    return true;
                }

                return false;
            }
            catch { }

            return true;
        }

        /// <summary>
        /// Appends symbol sets for the entry's ident codes, with each step running only while
        /// Symbols holds fewer than max_symbols. First comes the combined lookup for both codes and
        /// the part number, skipped while Shift is held. A result ends the method, and a null
        /// result ends it too unless try_ident_codes asks to go on. Then each code is assembled on
        /// its own, and for records with the _f49c7_ flag a failed assembly falls back to the
        /// symbol named for that type.
        /// </summary>
        private void AssignSymbols(XMLInOut.PartWithSymbols dbs, int max_symbols)
        {
            try
            {
                if ((ModifierKeys & Keys.Shift) != Keys.Shift && dbs.Symbols.Count < max_symbols && !string.IsNullOrEmpty(dbs.DkiDbStruct.partno))
                {
                    if (!string.IsNullOrEmpty(dbs.DkiDbStruct.ident1) || !string.IsNullOrEmpty(dbs.DkiDbStruct.ident2))
                    {
                        #region Try mapping list
                        bool try_ident_codes;
                        bool mapped;
                        GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> symbols = main_frame.libraryWindow.AssembleIdentCodeIMX(lang, dbs.DkiDbStruct.ident1, dbs.DkiDbStruct.ident2, dbs.DkiDbStruct.partno, out try_ident_codes, out mapped);
                        if (symbols != null)
                        {
                            // Each added set gets a remap entry with fixed values and the plan
                            // types chosen in SelectPlanTypes.
                            dbs.Symbols.Add(new XMLInOut.PartWithSymbols.PartSymbol(new GalriVia.SharedResources.PartNoRemap.PartNoRemapEntry(null, null, false, "1", "0", "99", this.SelectPlanTypes(symbols), false), symbols));
                            return;
                        }
                        else if (!try_ident_codes)
                        {
                            return;
                        }
                        #endregion
                    }
                }

                #region map identcode1
                if (dbs.Symbols.Count < max_symbols && !string.IsNullOrEmpty(dbs.DkiDbStruct.ident1))
                {
                    string abw;
                    GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> symbols = main_frame.libraryWindow.AssembleIdentCode(dbs.DkiDbStruct.ident1, false, false, 1, null, out abw, true);
                    if (symbols != null && symbols.Count > 0)
                    {
                        dbs.Symbols.Add(new XMLInOut.PartWithSymbols.PartSymbol(new GalriVia.SharedResources.PartNoRemap.PartNoRemapEntry(null, null, false, "1", "0", "99", this.SelectPlanTypes(symbols), false), symbols));
                    }
                    else if (dbs.DkiDbStruct._f49c7_)
                    {
                        // Fallback: resolves a symbol file name for the type and clones its
                        // components, keeping the record's symbol name in the entry.
                        string symbol_file = main_frame.GetSymbolNameForType(dbs.DkiDbStruct.ident1, false);
                        GalriVia.FTCircuit circuit = main_frame.libraryWindow.GetSymbolBySymName(symbol_file, null);
                        if (circuit != null && circuit.Components.Count > 0)
                        {
                            symbols = circuit.Clone(true, true, true);
                            dbs.Symbols.Add(new XMLInOut.PartWithSymbols.PartSymbol(new GalriVia.SharedResources.PartNoRemap.PartNoRemapEntry(dbs.DkiDbStruct.sym, null, false, "1", "0", "99", this.SelectPlanTypes(symbols), false), symbols));
                        }
                    }
                }
                #endregion

                #region map identcode2
                if (dbs.Symbols.Count < max_symbols && !string.IsNullOrEmpty(dbs.DkiDbStruct.ident2))
                {
                    string abz;
                    GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> symbols = main_frame.libraryWindow.AssembleIdentCode(dbs.DkiDbStruct.ident2, false, false, 1, null, out abz, true);
                    if (symbols != null && symbols.Count > 0)
                    {
                        dbs.Symbols.Add(new XMLInOut.PartWithSymbols.PartSymbol(new GalriVia.SharedResources.PartNoRemap.PartNoRemapEntry(null, null, false, "1", "0", "99", this.SelectPlanTypes(symbols), false), symbols));
                    }
                    else if (dbs.DkiDbStruct._f49c7_)
                    {
                        string symbol_file = main_frame.GetSymbolNameForType(dbs.DkiDbStruct.ident2, false);
                        GalriVia.FTCircuit circuit = main_frame.libraryWindow.GetSymbolBySymName(symbol_file, null);
                        if (circuit != null && circuit.Components.Count > 0)
                        {
                            symbols = circuit.Clone(true, true, true);
                            dbs.Symbols.Add(new XMLInOut.PartWithSymbols.PartSymbol(new GalriVia.SharedResources.PartNoRemap.PartNoRemapEntry(dbs.DkiDbStruct.sym, null, false, "1", "0", "99", this.SelectPlanTypes(symbols), false), symbols));
                        }
                    }
                }
                #endregion
            }
            catch { }
        }

        /// <summary>
        /// Returns the chosen plan types as a ';'-separated list. When the dialog offers fewer than
        /// two options, its preselection is returned without showing it. After OK, components whose
        /// domain was not chosen are removed from symbols, so the caller's list shrinks. Cancel or
        /// an error gives "MFS".
        /// </summary>
        private string SelectPlanTypes(GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> symbols)
        {
            try
            {
                var protocolls = main_frame.libraryWindow._f13eb_();

                SelectPlanTypeDlg.SelectSymbolTypeDlg dlg = new SelectPlanTypeDlg.SelectSymbolTypeDlg(main_frame._f132f_, protocolls, Options.FTOptions.SymbolTypeFirstAvailable.Value, symbols);

                if (dlg.Options < 2)
                {
                    return string.Join(";", dlg.selectedTypes);
                }

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // remove comps
                    foreach (var comp in symbols.ToArray())
                    {
                        if (!dlg.selectedTypes.Contains(comp.DKI.domain))
                            symbols.Remove(comp);
                    }

                    return string.Join(";", dlg.selectedTypes);
                }
            }
            catch { }

            return "MFS";
        }

        /// <summary>
        /// Adding is allowed for 1 to 99 selected rows; the online button needs at least one. The
        /// web-links menu is rebuilt from the current row's attribute pairs, or from none when the
        /// row has none or reading it fails.
        /// </summary>
        private void Results_SelectionChanged(object sender, EventArgs e)
        {
            buttonOnlineService.Enabled = (this.dataGridViewResults.SelectedRows.Count > 0);
            buttonAdd.Enabled = (this.dataGridViewResults.SelectedRows.Count > 0 && this.dataGridViewResults.SelectedRows.Count < 100);

            UpdatePreview();

            web_links = new WebLinksControl(lang, "", "", "");

            try
            {
                XMLInOut.PartWithSymbols entry = (XMLInOut.PartWithSymbols)this.dataGridViewResults.CurrentRow.Tag;
                if (entry != null && entry.DkiDbStruct._f1f2e_ != null && entry.DkiDbStruct._f1f2e_.Count > 0)
                {
                    web_links.WebLinks = entry.DkiDbStruct._f1f2e_;
                }
            }
            catch { web_links.WebLinks = null; }

            contextMenuWebLinks.Items.Clear();
            contextMenuWebLinks.Items.AddRange(web_links.GetWebLinksContextmenu());

            SharedResources.TranslateControls(contextMenuWebLinks.Items);
        }

        /// <summary>
        /// Created by the first UpdatePreview that finds image data.
        /// </summary>
        private SymbolPreviewControl symbol_preview;
        /// <summary>
        /// Chooses between the record's sym and AltSym in filters, scoring and display.
        /// </summary>
        private bool use_sym;
        /// <summary>
        /// Set by the caller before showing the dialog. When it is nonempty, the dialog searches
        /// for this text with the form moved off screen, adds a single hit and closes on its own.
        /// </summary>
        public string auto_search_text;
        /// <summary>
        /// Screen point that child dialogs are centred on when both coordinates are positive.
        /// </summary>
        public Point center_point;
        private int tooltip_width;
        /// <summary>
        /// Score for no match; ContainsText caps each word group at 10, so real sums stay far below
        /// it.
        /// </summary>
        private const int NoMatch = 10000;
        private DataGridViewRow[] prepared_rows;
        /// <summary>
        /// Record shown in the preview, compared by reference so that selecting the same record
        /// again does not reload it.
        /// </summary>
        private XMLInOut.DkiDbStruct last_sel_db;

        /// <summary>
        /// Shows the current results row in the preview. Does nothing until image data or the
        /// shared preview resource exists, and builds the preview control once, sized from the
        /// panel height. It reloads only when the current record changed, and clears the preview
        /// when no row is current.
        /// </summary>
        private void UpdatePreview()
        {
            if (image_data == null && SharedResources._f289e_ == null)
                return;

            if (symbol_preview == null)
            {
                symbol_preview = new SymbolPreviewControl(panelPreview, false, sym_name, null, false, false, true, image_data, GalriVia.SharedResources._f289e_, new SymbolPreviewControl.GetSymbolBySymNameDelegate(main_frame.libraryWindow.GetSymbolBySymName), new SymbolPreviewControl.AssembleIdentCodeDelegate(main_frame.libraryWindow.AssembleIdentCode), null, null, main_frame._f132f_, panelPreview.Height * 2 / 3 - 4, panelPreview.Height / 2 - 4);
            }

            if (parent_view != null)
            {
                try
                {
                    if (dataGridViewResults.CurrentRow != null)
                    {
                        XMLInOut.PartWithSymbols entry = (XMLInOut.PartWithSymbols)dataGridViewResults.CurrentRow.Tag;
                        if ((object)entry.DkiDbStruct != (object)last_sel_db)
                        {
                            last_sel_db = entry.DkiDbStruct;

                            symbol_preview.Clear();
                            symbol_preview._f1920_(entry.DkiDbStruct, null, false);
                            // For catalogue 0 the shown domains follow the symbol type options,
                            // with the pneumatic option picking one of two codes by use_sym. If
                            // that selection leaves no symbols, SelectDomains(null) is used
                            // instead.
                            if (db_index < 1)
                            {
                                var protocolls = new HashSet<string>();
                                if (Options.FTOptions.SymbolTypePneumatic.Value == true)
                                    protocolls.Add(use_sym ? "PIM" : "MFS");
                                if (Options.FTOptions.SymbolTypeElectric.Value == true)
                                    protocolls.Add("EFS");
                                if (Options.FTOptions.SymbolType2DConstruction.Value == true)
                                    protocolls.Add("ELU");
                                if (Options.FTOptions.SymbolTypeCatalog.Value == true)
                                    protocolls.Add("PIM");
                                if (Options.FTOptions.SymbolTypePhoto.Value == true)
                                    protocolls.Add("99");

                                symbol_preview.SelectDomains(protocolls);

                                if (symbol_preview._f1380_().Count < 1)
                                    symbol_preview.SelectDomains(null);
                            }
                        }
                    }
                    else
                    {
                        last_sel_db = null;
                        symbol_preview.Clear();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Double-click on a row adds it to the cart when no symbol was requested; otherwise it
        /// accepts the row as the result and closes.
        /// </summary>
        private void Results_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                if (sym_name == null)
                {
                    buttonAdd_Click(sender, e);
                    return;
                }

                DialogResult = DialogResult.OK;
                ButtonOK_Click(sender, e);
                Close();
            }
        }

        /// <summary>
        /// The results grid follows the form in both directions, the cart only in width. Skipped in
        /// auto mode, where the form sits off screen.
        /// </summary>
        private void Dialog_Resize(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(auto_search_text))
                    return;

                if (grid_size_diff.Height > 0 && cart_size_diff.Height > 0)
                {
                    dataGridViewResults.Size = this.Size - grid_size_diff;
                    dataGridViewCart.Size = new Size(this.Size.Width - cart_size_diff.Width, dataGridViewCart.Size.Height);
                }
            }
            catch { }

            UpdatePreview();
        }

        /// <summary>
        /// Saves options unless in auto mode, and stops the workers. Their fields are cleared so
        /// that completion handlers do not restart them. Temporary word lists are deleted when the
        /// spell worker is idle; a busy one is only cancelled and its files are left in place.
        /// </summary>
        private void Dialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (string.IsNullOrEmpty(auto_search_text))
                SaveOptions();

            try
            {
                if (search_worker.IsBusy)
                    search_worker.CancelAsync();
                search_worker = null;

                if (db_load_worker.IsBusy)
                    db_load_worker.CancelAsync();
                db_load_worker = null;

                if (spell_worker.IsBusy)
                {
                    spell_worker.CancelAsync();
                }
                else
                {
                    for (int i = 0; i < db_lists.Length; i++)
                    {
                        // try delete temp file
                        if (spell_file_is_temp[i] && spell_files[i] != null)
                        {
                            try
                            {
                                System.IO.File.Delete(spell_files[i]);
                            }
                            catch { }
                        }
                    }
                }

                if (symbol_preview != null)
                    symbol_preview.Clear();
            }
            catch { }
        }

        /// <summary>
        /// Adds each selected result to the cart, then rebuilds the cart grid from cart_list. Plain
        /// records not yet in the cart go in with their default amount. Repeats, variable-length
        /// records, records with several custom numbers and flagged records go through EditPart
        /// with the amount field shown.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in dataGridViewResults.SelectedRows)
                {
                    XMLInOut.PartWithSymbols entry = (XMLInOut.PartWithSymbols)row.Tag;
                    entry.DkiDbStruct._f13ec_ = false;
                    entry.Symbols = symbol_preview._f1380_();

                    if (!cart_list.Contains(entry) && entry.DkiDbStruct._f49b3_ <= 0 &&
                        (entry.DkiDbStruct._f1733_ == null || entry.DkiDbStruct._f1733_.Count < 2) &&
                        !entry.DkiDbStruct._f49c7_
                        )
                    {
                        entry.count = entry.DkiDbStruct._f49c8_;
                        cart_list.Add(entry);
                    }
                    else
                    {
                        // The edit starts with the old count plus the default, e.g. 3 already in
                        // the cart with default 1 gives 4; a new record starts at the default.
                        uint xxx = cart_list.Contains(entry) ? (entry.count + entry.DkiDbStruct._f49c8_) : entry.DkiDbStruct._f49c8_;
                        entry = EditPart(entry, true, ref xxx, cart_list);
                        if (entry != null && !cart_list.Contains(entry) && entry.count > 0)
                            cart_list.Add(entry);
                    }
                }
            }
            catch { }

            // locked stops Cart_RowsRemoved from rebuilding cart_list from the grid while the grid
            // is cleared.
            locked = true;

            try
            {
                dataGridViewCart.SuspendLayout();

                List<XMLInOut.DkiDbStruct> structs = new List<XMLInOut.DkiDbStruct>(cart_list.Count);

                foreach (XMLInOut.PartWithSymbols entry in cart_list)
                {
                    structs.Add(entry.DkiDbStruct);
                }
                // Cart columns depend on the cart's own records, so they are rebuilt before the
                // rows.
                InitGridColumns(dataGridViewCart, structs);

                DataGridViewRow selected_row;
                DataGridViewRow[] rows = CreateRows(null, null, cart_list, translations, true, max_items_default, null, out selected_row);

                dataGridViewCart.Rows.Clear();
                dataGridViewCart.Rows.AddRange(rows);
                dataGridViewCart.ResumeLayout();
            }
            catch { }

            locked = false;

            // In auto mode the added part is accepted at once.
            if (!string.IsNullOrEmpty(auto_search_text))
            {
                ButtonOK.PerformClick();
            }
        }

        /// <summary>
        /// Reference check against the cart's records.
        /// </summary>
        private bool IsInCart(XMLInOut.DkiDbStruct dbs)
        {
            try
            {
                foreach (XMLInOut.PartWithSymbols cart_entry in cart_list)
                {
                    if ((object)cart_entry.DkiDbStruct == (object)dbs)
                        return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Rebuilds cart_list from the rows left in the grid, reading each edited amount (0 if it
        /// does not parse). It resets the count of catalogue records no longer in the cart and
        /// enables OK while rows remain. Ignored while locked.
        /// </summary>
        private void Cart_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            try
            {
                if (!locked)
                {
                    cart_list.Clear();

                    foreach (DataGridViewRow row in dataGridViewCart.Rows)
                    {
                        XMLInOut.PartWithSymbols entry = (XMLInOut.PartWithSymbols)row.Tag;

                        try
                        {
                            entry.count = uint.Parse((string)row.Cells[0].Value);
                        }
                        catch
                        {
                            entry.count = 0;
                        }

                        cart_list.Add(entry);
                    }

                    foreach (XMLInOut.DkiDbStruct dbs in db_list)
                    {
                        if (!IsInCart(dbs))
                        {
                            dbs.count = 0;
                        }
                    }

                    ButtonOK.Enabled = dataGridViewCart.Rows.Count > 0;

                    DataGridViewRow[] rows = new DataGridViewRow[dataGridViewCart.Rows.Count];
                    dataGridViewCart.Rows.CopyTo(rows, 0);
                }
            }
            catch { }
        }

        /// <summary>
        /// Only the amount column is handled. A parsed value below 1, or an empty cell, removes the
        /// row and its entry; any other value becomes the entry's count. Text that is not an
        /// unsigned number marks the cell with an error.
        /// </summary>
        private void Cart_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            error = false;
            if (e.RowIndex >= 0 && e.ColumnIndex == 0)
            {
                DataGridViewCell cell = ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex];

                try
                {
                    uint i = cell.Value != null ? uint.Parse(cell.Value.ToString()) : 0;

                    if (i < 1)
                    {
                        ((XMLInOut.PartWithSymbols)((DataGridView)sender).Rows[e.RowIndex].Tag).count = 0;

                        cart_list.Remove(((XMLInOut.PartWithSymbols)((DataGridView)sender).Rows[e.RowIndex].Tag));
                        // Removing the row raises Cart_RowsRemoved, which rebuilds cart_list again
                        // from the grid.
                        dataGridViewCart.Rows.RemoveAt(e.RowIndex);
                    }
                    else
                        ((XMLInOut.PartWithSymbols)((DataGridView)sender).Rows[e.RowIndex].Tag).count = i;
                    cell.ErrorText = null;
                }
                catch
                {
                    cell.ErrorText = "Error";
                    error = true;
                }
            }
        }

        private void TextBoxSearch_TextChanged(object sender, EventArgs e)
        {
            StartSearch();
        }

        /// <summary>
        /// ItemCheck fires before the check state changes, so e.NewValue is used. The choice is
        /// stored in the option list, and a search runs only if there is text, since checked
        /// attributes do not affect an empty search. Ignored in auto mode and while locked.
        /// </summary>
        private void Attributes_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!string.IsNullOrEmpty(auto_search_text))
            {
                return;
            }

            if (!locked)
            {
                try
                {
                    string key = ((AttributeItem)checkedListBoxAttributes.Items[e.Index]).id;

                    if (e.NewValue == CheckState.Checked)
                    {
                        if (!options._f2331_.Contains(key))
                            options._f2331_.Add(key);
                    }
                    else
                    {
                        if (options._f2331_.Contains(key))
                            options._f2331_.Remove(key);
                    }
                }
                catch { }

                if (this.textBoxSearch.Text != null && this.textBoxSearch.Text.Length > 0)
                {
                    StartSearch();
                }
            }
        }

        /// <summary>
        /// Fuzzy matching matters only with text, so an empty box starts no search.
        /// </summary>
        private void Fuzzy_CheckedChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(auto_search_text))
            {
                return;
            }

            if (this.textBoxSearch.Text != null && this.textBoxSearch.Text.Length > 0)
            {
                StartSearch();
            }
        }

        /// <summary>
        /// The loading form is disposed of on the first activation after Load has shown the dialog.
        /// </summary>
        private void Dialog_Activated(object sender, EventArgs e)
        {
            try
            {
                if (progress != null)
                {
                    progress.Hide();
                    progress.Dispose();
                    progress = null;
                }
            }
            catch { }
        }

        /// <summary>
        /// Sort rules by column. Amount and part number compare as integers when both cells parse;
        /// otherwise the grid's default comparison is used. Prices compare numerically, with text
        /// containing letters or the listed symbols counted as -1 so that it sorts first. Packaging
        /// units compare as numbers, and everything else compares as text.
        /// </summary>
        private void Grid_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            string id = (string)e.Column.Tag;

            if (id == "~DKIAmountOfItems" || id == FTConst.DKIPartNumber)
            {
                try
                {
                    int v1, v2;
                    if (int.TryParse((string)e.CellValue1, out v1) && int.TryParse((string)e.CellValue2, out v2))
                    {
                        e.SortResult = v1 - v2;
                        e.Handled = true;
                    }
                }
                catch { }
            }
            else if (id == FTConst.DKIListPriceUnitEUR)
            {
                try
                {
                    char[] letters = "~abcdfghijklmnopqrstuvwxyzABCDFGHIJKLMNOPQRSTUVWXYZ/*".ToCharArray();
                    double v1 = -1, v2 = -1;
                    if (((string)e.CellValue1).IndexOfAny(letters) < 0)
                        v1 = double.Parse(((string)e.CellValue1).Replace(',', '.'), number_format);
                    if (((string)e.CellValue2).IndexOfAny(letters) < 0)
                        v2 = double.Parse(((string)e.CellValue2).Replace(',', '.'), number_format);

                    // The difference times 100 is truncated: 12.50 against 12.49 gives 1, while
                    // values less than 0.01 apart compare as equal.
                    e.SortResult = (int)((v1 - v2) * 100);
                    e.Handled = true;
                }
                catch { }
            }
            else if (id == FTConst.DKIPackagingUnit)
            {
                try
                {
                    e.SortResult = (int)((double)e.CellValue1 * 100 - (double)e.CellValue2 * 100);
                    e.Handled = true;
                }
                catch { }
            }
            else
            {
                try
                {
                    string v1 = e.CellValue1 == null ? "" : e.CellValue1.ToString();
                    string v2 = e.CellValue2 == null ? "" : e.CellValue2.ToString();

                    e.SortResult = string.Compare(v1, v2);
                    e.Handled = true;
                }
                catch { }
            }
        }

        /// <summary>
        /// Saves width and display index of every results column by key when the user changes them.
        /// Skipped while locked, and while only the designer's single column exists.
        /// </summary>
        private void Results_ColumnChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (!locked)
            {
                try
                {
                    if (dataGridViewResults.ColumnCount > 1)
                    {
                        options._f232d_.Clear();
                        options._f232e_.Clear();
                        foreach (DataGridViewColumn col in dataGridViewResults.Columns)
                        {
                            options._f232d_.Add((string)col.Tag, col.Width);
                            options._f232e_.Add((string)col.Tag, col.DisplayIndex);
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Same for the cart grid, using its own option dictionaries.
        /// </summary>
        private void Cart_ColumnChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (!locked)
            {
                try
                {
                    if (dataGridViewCart.ColumnCount > 1)
                    {
                        options._f232f_.Clear();
                        options._f2330_.Clear();
                        foreach (DataGridViewColumn col in dataGridViewCart.Columns)
                        {
                            options._f232f_.Add((string)col.Tag, col.Width);
                            options._f2330_.Add((string)col.Tag, col.DisplayIndex);
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Removes the selected cart rows. Each removal raises Cart_RowsRemoved, and the cart list
        /// is then rebuilt once more the same way.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in this.dataGridViewCart.SelectedRows)
                {
                    this.dataGridViewCart.Rows.Remove(row);
                }

                if (!locked)
                {
                    cart_list.Clear();

                    foreach (DataGridViewRow row in dataGridViewCart.Rows)
                    {
                        XMLInOut.PartWithSymbols entry = (XMLInOut.PartWithSymbols)row.Tag;

                        try
                        {
                            entry.count = uint.Parse((string)row.Cells[0].Value);
                        }
                        catch
                        {
                            entry.count = 0;
                        }

                        cart_list.Add(entry);
                    }

                    foreach (XMLInOut.DkiDbStruct dbs in db_list)
                    {
                        if (!IsInCart(dbs))
                        {
                            dbs.count = 0;
                        }
                    }
                }
            }
            catch { }
        }

        private void Cart_SelectionChanged(object sender, EventArgs e)
        {
            this.buttonRemove.Enabled = (this.dataGridViewCart.SelectedRows.Count > 0);
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            SharedResources.OpenHelp(this, "dialog-insert-dki-sym");
        }

        /// <summary>
        /// Cancels the event it receives and opens the help page instead.
        /// </summary>
        private void buttonHelp_Cancel(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        /// <summary>
        /// OK in cart mode is enabled once the cart has a row.
        /// </summary>
        private void Cart_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            this.ButtonOK.Enabled = (this.dataGridViewCart.Rows.Count > 0);
        }

        private void MatchSymbol_CheckedChanged(object sender, EventArgs e)
        {
            StartSearch();
        }

        /// <summary>
        /// Switches the searched catalogue. Ignored before loading ends or while the word list is
        /// still being built, and a running search is cancelled first. An unloaded catalogue is
        /// loaded here on the UI thread, after cancelling the background loader. Selecting the list
        /// already shown does nothing. Otherwise the results columns, word list and attribute list
        /// are rebuilt and a new search starts, while the cart grid keeps its columns.
        /// </summary>
        private void Database_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!loaded || spell_worker.IsBusy)
                return;

            if (search_worker.IsBusy)
                search_worker.CancelAsync();

            checkBoxMatchSymbol.Enabled = true;

            try
            {
                db_index = comboBoxDatabase.SelectedIndex;
                // Catalogue 0 follows the option flag; the others use sym.
                use_sym = db_index > 0 || !main_frame._f1aa9_._f25ce_;
                if (db_lists[db_index].list == null)
                {
                    if (db_load_worker != null && db_load_worker.IsBusy)
                        db_load_worker.CancelAsync();

                    db_lists[db_index].list = main_frame.LoadCustomDb(db_lists[db_index].file_name, null);
                }

                if (db_lists[db_index].list != null)
                {
                    if ((object)db_list == (object)db_lists[db_index].list)
                        return;

                    db_list = db_lists[db_index].list;
                    InitGridColumns(dataGridViewResults, db_list);

                    if (spell_files[db_index] == null)
                        spell_files[db_index] = CreateSpellFile(db_index);

                    FillAttributeList();
                    StartSearch();
                }
            }
            catch { }
        }

        private void Dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            spell_checker.Dispose();
        }

        #region Web Links Context Menu

        /// <summary>
        /// Finds the record under the context menu. sender is either the menu itself or one of its
        /// items, whose owner is the menu, and the grid is the control that opened it. The current
        /// row's tag may be an entry or a bare record; anything else gives null.
        /// </summary>
        XMLInOut.DkiDbStruct GetCurrentDbStruct(object sender)
        {
            try
            {
                DataGridView grid = (sender is ContextMenuStrip) ? (DataGridView)((ContextMenuStrip)sender).SourceControl : (DataGridView)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
                DataGridViewRow row = grid.CurrentRow;

                if (row != null)
                {
                    if (row.Tag != null && row.Tag is XMLInOut.PartWithSymbols)
                    {
                        return ((XMLInOut.PartWithSymbols)(row.Tag)).DkiDbStruct;
                    }
                    else if (row.Tag != null && row.Tag is XMLInOut.DkiDbStruct)
                    {
                        return (XMLInOut.DkiDbStruct)(row.Tag);
                    }
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Reads part number, idents and type of the current record. When there is none, all
        /// outputs are null and the result is false.
        /// </summary>
        bool GetCurrentPartInfo(object sender, out string partno, out string ident1, out string ident2, out string type)
        {
            string type2 = null;
            type = null; partno = ident1 = ident2 = type2;

            try
            {
                XMLInOut.DkiDbStruct dbs = GetCurrentDbStruct(sender);

                if (dbs != null)
                {
                    partno = dbs.partno;
                    ident1 = dbs.ident1;
                    ident2 = dbs.ident2;
                    type = dbs.type;

                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Attribute pairs of the current record, passed on as web links.
        /// </summary>
        List<string[]> GetCurrentWebLinks(object sender)
        {
            try
            {
                XMLInOut.DkiDbStruct dbs = GetCurrentDbStruct(sender);

                if (dbs != null && dbs._f1f2e_ != null)
                    return dbs._f1f2e_;
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Value of the first supplier attribute pair of the current record, or null.
        /// </summary>
        string GetCurrentManufacturer(object sender)
        {
            try
            {
                XMLInOut.DkiDbStruct dbs = GetCurrentDbStruct(sender);

                if (dbs != null && dbs._f1f2e_ != null)
                    foreach (string[] item in dbs._f1f2e_)
                    {
                        if (item.Length > 1 && item[0] == FTConst.DKISupplier)
                            return item[1];
                    }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Fills the web-links object before the menu opens. With no ident codes, the type stands
        /// in for the first one. Admin mode is on when the supplier is empty or equals one fixed
        /// name, ignoring case. The menu is disabled when no record is found, and also when
        /// web_links is still null, because the exception lands in the catch.
        /// </summary>
        private void WebLinksMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                web_links.PartNumber = "";
                web_links.WebLinks = null;

                string partno;
                string ident1;
                string ident2;
                string type;
                if (GetCurrentPartInfo(sender, out partno, out ident1, out ident2, out type))
                {
                    if (string.IsNullOrEmpty(ident1) && string.IsNullOrEmpty(ident2))
                    {
                        ident1 = type;
                    }

                    if (partno != null || ident1 != null || ident2 != null)
                    {
                        web_links.PartNumber = partno;
                        web_links.ModelNr = ident1;
                        web_links.CalendarWeek = ident2;

                        web_links.WebLinks = GetCurrentWebLinks(sender);

                        string manufacturer = GetCurrentManufacturer(sender);
                        web_links._AdminMode = string.IsNullOrEmpty(manufacturer) || manufacturer.ToUpper() == "ZALLEVIA";

                        contextMenuWebLinks.Enabled = true;
                        return;
                    }
                }
            }
            catch { }

            contextMenuWebLinks.Enabled = false;
        }
        #endregion

        /// <summary>
        /// Up and Down in the search box move the selected results row by one and stop at the ends.
        /// The key is marked handled so the caret does not move, and the preview is refreshed.
        /// </summary>
        private void TextBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyValue == (int)Keys.Up)
                {
                    if (this.dataGridViewResults.SelectedRows.Count > 0)
                    {
                        int i = this.dataGridViewResults.SelectedRows[0].Index;

                        if (i > 0)
                        {
                            this.dataGridViewResults.ClearSelection();
                            this.dataGridViewResults.Rows[i - 1].Selected = true;
                            this.dataGridViewResults.CurrentCell = this.dataGridViewResults.Rows[i - 1].Cells[0];
                        }
                    }

                    e.Handled = true;

                    this.UpdatePreview();
                    this.Update();
                }
                else if (e.KeyValue == (int)Keys.Down)
                {
                    if (this.dataGridViewResults.SelectedRows.Count > 0)
                    {
                        int i = this.dataGridViewResults.SelectedRows[0].Index;

                        if (i < this.dataGridViewResults.RowCount - 1)
                        {
                            this.dataGridViewResults.ClearSelection();
                            this.dataGridViewResults.Rows[i + 1].Selected = true;
                            this.dataGridViewResults.CurrentCell = this.dataGridViewResults.Rows[i + 1].Cells[0];
                        }
                    }

                    e.Handled = true;

                    this.UpdatePreview();
                    this.Update();
                }
            }
            catch { }
        }


        #region Symbol tooltip

        /// <summary>
        /// Cell under the tooltip, so a new tooltip is shown only when the mouse enters a different
        /// cell.
        /// </summary>
        int tooltip_col = -1;
        int tooltip_row = -1;
        /// <summary>
        /// Tooltip height of 128 pixels scaled by DPI, e.g. a scale of 1.5 gives 192.
        /// </summary>
        int tooltip_height = (int)Math.Round(128 * GalriVia.SharedResources.dpi_scale);

        /// <summary>
        /// Shows a tooltip when the mouse enters a new cart cell. Data cells with symbols get an
        /// owner-drawn tooltip above the cursor. Header cells show the header text at the default
        /// size.
        /// </summary>
        void Cart_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex != tooltip_col || e.RowIndex != tooltip_row)
                {
                    toolTipSymbols.Hide(dataGridViewCart);

                    tooltip_col = e.ColumnIndex;
                    tooltip_row = e.RowIndex;

                    if (tooltip_col >= 0 && tooltip_row >= 0)
                    {
                        Point pos = dataGridViewCart.PointToClient(Control.MousePosition);
                        pos.Offset(8, -tooltip_height - 8);

                        var row = dataGridViewCart.Rows[tooltip_row];
                        var entry = row.Tag as XMLInOut.PartWithSymbols;
                        if (entry.Symbols != null && entry.Symbols.Count > 0)
                        {
                            int c = 0;
                            foreach (XMLInOut.PartWithSymbols.PartSymbol symbol in entry.Symbols)
                            {
                                if (symbol.PartNoRemapEntry.SortOrder > 0) c++;
                            }

                            // One square per drawn symbol, so three symbols at 128 px height give
                            // a width of 384 px; ToolTip_Draw draws the same set of symbols with
                            // positive sort order.
                            tooltip_width = tooltip_height * c;
                            toolTipSymbols.Tag = entry.Symbols;
                            toolTipSymbols.Show(!string.IsNullOrEmpty(entry.DkiDbStruct.sym) ? entry.DkiDbStruct.sym : "-", dataGridViewCart, pos, 5000);
                        }
                    }
                    else if (e.ColumnIndex >= 0)
                    {
                        string s = dataGridViewCart.Columns[e.ColumnIndex].HeaderText;

                        Point pos = dataGridViewCart.PointToClient(Control.MousePosition);
                        pos.Offset(8, 8);

                        tooltip_width = 0;
                        toolTipSymbols.Tag = null;

                        toolTipSymbols.Show(s, dataGridViewCart, pos, 5000);
                    }
                }
            }
            catch { }
        }

        private void Cart_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
        }

        private void Cart_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            toolTipSymbols.Hide(dataGridViewCart);
        }

        private void Cart_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        /// <summary>
        /// Overrides the tooltip size only for symbol tooltips; a width of 0 keeps the size
        /// measured from the text.
        /// </summary>
        private void ToolTip_Popup(object sender, PopupEventArgs e)
        {
            try
            {
                if (tooltip_width > 0)
                {
                    e.ToolTipSize = new System.Drawing.Size(tooltip_width, tooltip_height);
                }
            }
            catch { }
        }

        /// <summary>
        /// Draws symbol tooltips as a row of squares, one per symbol with positive sort order. Each
        /// symbol is rendered at the tooltip height minus 3, placed 3 pixels in, with white made
        /// transparent. Text tooltips draw their text and border, while symbol tooltips return
        /// before the border. A drawing error fills the background with the control colour.
        /// </summary>
        private void ToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            Graphics graphics = e.Graphics;

            try
            {
                if (toolTipSymbols.Tag != null)
                {
                    List<XMLInOut.PartWithSymbols.PartSymbol> symbols = toolTipSymbols.Tag as List<XMLInOut.PartWithSymbols.PartSymbol>;
                    if (symbols != null)
                    {
                        int n1 = 0;
                        int h = e.Bounds.Size.Height - 3;

                        foreach (XMLInOut.PartWithSymbols.PartSymbol symbol in symbols)
                        {
                            if (symbol.PartNoRemapEntry.SortOrder > 0)
                            {
                                GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> comps = symbol._f49cd_;

                                GalriVia.FTCircuit circuit = new GalriVia.FTCircuit(main_frame._f132f_, comps);

                                Bitmap bmp = null;
                                double scale = -1.0;

                                bmp = circuit.GetBitmap(graphics, h, h, scale, true);
                                if (bmp == null)
                                    graphics.Clear(Color.FromKnownColor(KnownColor.Control));
                                else
                                {
                                    bmp.MakeTransparent(System.Drawing.Color.White);
                                    // Symbols sit side by side, the nth starting at x = 3 + n × h.
                                    graphics.DrawImage(bmp, 3 + n1 * h, 3);
                                    bmp.Dispose();
                                }

                                n1++;
                            }
                        }

                        return;
                    }
                }

                e.DrawText();
            }
            catch
            {
                graphics.Clear(Color.FromKnownColor(KnownColor.Control));
            }

            e.DrawBorder();
        }

        #endregion

        /// <summary>
        /// Opens the web-links menu at the bottom left of the results grid; its Opening handler
        /// fills it for the current row.
        /// </summary>
        void ButtonOnlineService_Click(object sender, EventArgs e)
        {
            try
            {
                contextMenuWebLinks.Show(dataGridViewResults, 0, dataGridViewResults.Height - contextMenuWebLinks.Height);
            }
            catch { }
        }

        /// <summary>
        /// Releases the designer components, which include the context menu and the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Column1 and Column2 are placeholders that InitGridColumns replaces, and
        /// every event handler of the dialog is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxMatchSymbol = new System.Windows.Forms.CheckBox();
            this.checkBoxFuzzy = new System.Windows.Forms.CheckBox();
            this.checkedListBoxAttributes = new System.Windows.Forms.CheckedListBox();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.dataGridViewResults = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuWebLinks = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemDocuments = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDataSheet = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAccessories = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCad = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPhoto = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSymbol = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemLineDrawing = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSpareParts = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridViewCart = new System.Windows.Forms.DataGridView();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelCount = new System.Windows.Forms.Label();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxDatabase = new System.Windows.Forms.ComboBox();
            this.panelPreview = new System.Windows.Forms.FlowLayoutPanel();
            this.toolTipSymbols = new System.Windows.Forms.ToolTip(this.components);
            this.buttonOnlineService = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResults)).BeginInit();
            this.contextMenuWebLinks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCart)).BeginInit();
            this.SuspendLayout();
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(834, 596);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 10;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(753, 596);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 9;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.checkBoxMatchSymbol);
            this.groupBox1.Controls.Add(this.checkBoxFuzzy);
            this.groupBox1.Controls.Add(this.checkedListBoxAttributes);
            this.groupBox1.Controls.Add(this.textBoxSearch);
            this.groupBox1.Location = new System.Drawing.Point(614, 30);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(376, 179);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~LabelSearchItem";
            // 
            // checkBoxMatchSymbol
            // 
            this.checkBoxMatchSymbol.AutoSize = true;
            this.checkBoxMatchSymbol.Location = new System.Drawing.Point(6, 156);
            this.checkBoxMatchSymbol.Name = "checkBoxMatchSymbol";
            this.checkBoxMatchSymbol.Size = new System.Drawing.Size(214, 17);
            this.checkBoxMatchSymbol.TabIndex = 3;
            this.checkBoxMatchSymbol.Text = "~OptionShowPartsMatchingSymbolOnly";
            this.checkBoxMatchSymbol.UseVisualStyleBackColor = true;
            this.checkBoxMatchSymbol.CheckedChanged += new System.EventHandler(this.MatchSymbol_CheckedChanged);
            // 
            // checkBoxFuzzy
            // 
            this.checkBoxFuzzy.AutoSize = true;
            this.checkBoxFuzzy.Location = new System.Drawing.Point(206, 21);
            this.checkBoxFuzzy.Name = "checkBoxFuzzy";
            this.checkBoxFuzzy.Size = new System.Drawing.Size(120, 17);
            this.checkBoxFuzzy.TabIndex = 1;
            this.checkBoxFuzzy.Text = "~LabelFuzzySearch";
            this.checkBoxFuzzy.UseVisualStyleBackColor = true;
            this.checkBoxFuzzy.CheckedChanged += new System.EventHandler(this.Fuzzy_CheckedChanged);
            // 
            // checkedListBoxAttributes
            // 
            this.checkedListBoxAttributes.CheckOnClick = true;
            this.checkedListBoxAttributes.FormattingEnabled = true;
            this.checkedListBoxAttributes.Location = new System.Drawing.Point(6, 45);
            this.checkedListBoxAttributes.Name = "checkedListBoxAttributes";
            this.checkedListBoxAttributes.Size = new System.Drawing.Size(364, 109);
            this.checkedListBoxAttributes.TabIndex = 2;
            this.checkedListBoxAttributes.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.Attributes_ItemCheck);
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Location = new System.Drawing.Point(6, 19);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(194, 20);
            this.textBoxSearch.TabIndex = 0;
            this.textBoxSearch.TextChanged += new System.EventHandler(this.TextBoxSearch_TextChanged);
            this.textBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxSearch_KeyDown);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonAdd.Location = new System.Drawing.Point(365, 413);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(272, 23);
            this.buttonAdd.TabIndex = 4;
            this.buttonAdd.Text = "~ButtonAddToSelection";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(106, 596);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(643, 23);
            this.progressBar.TabIndex = 8;
            // 
            // dataGridViewResults
            // 
            this.dataGridViewResults.AllowUserToAddRows = false;
            this.dataGridViewResults.AllowUserToDeleteRows = false;
            this.dataGridViewResults.AllowUserToOrderColumns = true;
            this.dataGridViewResults.AllowUserToResizeRows = false;
            this.dataGridViewResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1});
            this.dataGridViewResults.ContextMenuStrip = this.contextMenuWebLinks;
            this.dataGridViewResults.Location = new System.Drawing.Point(12, 215);
            this.dataGridViewResults.Name = "dataGridViewResults";
            this.dataGridViewResults.ReadOnly = true;
            this.dataGridViewResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewResults.Size = new System.Drawing.Size(978, 192);
            this.dataGridViewResults.TabIndex = 3;
            this.dataGridViewResults.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Results_CellMouseDoubleClick);
            this.dataGridViewResults.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.Results_ColumnChanged);
            this.dataGridViewResults.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.Results_ColumnChanged);
            this.dataGridViewResults.SelectionChanged += new System.EventHandler(this.Results_SelectionChanged);
            this.dataGridViewResults.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.Grid_SortCompare);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 625;
            // 
            // contextMenuWebLinks
            // 
            this.contextMenuWebLinks.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDocuments,
            this.menuItemDataSheet,
            this.menuItemAccessories,
            this.menuItemCad,
            this.menuItemPhoto,
            this.menuItemSymbol,
            this.menuItemLineDrawing,
            this.menuItemSpareParts});
            this.contextMenuWebLinks.Name = "contextMenuWebLinks";
            this.contextMenuWebLinks.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuWebLinks.Size = new System.Drawing.Size(228, 180);
            this.contextMenuWebLinks.Opening += new System.ComponentModel.CancelEventHandler(this.WebLinksMenu_Opening);
            // 
            // menuItemDocuments
            // 
            this.menuItemDocuments.Name = "menuItemDocuments";
            this.menuItemDocuments.Size = new System.Drawing.Size(227, 22);
            this.menuItemDocuments.Text = "~DKIWebDocuments";
            // 
            // menuItemDataSheet
            // 
            this.menuItemDataSheet.Name = "menuItemDataSheet";
            this.menuItemDataSheet.Size = new System.Drawing.Size(227, 22);
            this.menuItemDataSheet.Text = "~DKIWebDataSheet";
            // 
            // menuItemAccessories
            // 
            this.menuItemAccessories.Name = "menuItemAccessories";
            this.menuItemAccessories.Size = new System.Drawing.Size(227, 22);
            this.menuItemAccessories.Text = "~DKIWebAccessories";
            // 
            // menuItemCad
            // 
            this.menuItemCad.Name = "menuItemCad";
            this.menuItemCad.Size = new System.Drawing.Size(227, 22);
            this.menuItemCad.Text = "~DKIWebCAD";
            // 
            // menuItemPhoto
            // 
            this.menuItemPhoto.Name = "menuItemPhoto";
            this.menuItemPhoto.Size = new System.Drawing.Size(227, 22);
            this.menuItemPhoto.Text = "~DKIWebPartImagePhoto";
            // 
            // menuItemSymbol
            // 
            this.menuItemSymbol.Name = "menuItemSymbol";
            this.menuItemSymbol.Size = new System.Drawing.Size(227, 22);
            this.menuItemSymbol.Text = "~DKIWebPartImageSymbol";
            // 
            // menuItemLineDrawing
            // 
            this.menuItemLineDrawing.Name = "menuItemLineDrawing";
            this.menuItemLineDrawing.Size = new System.Drawing.Size(227, 22);
            this.menuItemLineDrawing.Text = "~DKIWebPartImageLineDraw";
            // 
            // menuItemSpareParts
            // 
            this.menuItemSpareParts.Name = "menuItemSpareParts";
            this.menuItemSpareParts.Size = new System.Drawing.Size(227, 22);
            this.menuItemSpareParts.Text = "~DKIWebSpareParts";
            // 
            // dataGridViewCart
            // 
            this.dataGridViewCart.AllowUserToAddRows = false;
            this.dataGridViewCart.AllowUserToOrderColumns = true;
            this.dataGridViewCart.AllowUserToResizeRows = false;
            this.dataGridViewCart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewCart.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCart.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column2});
            this.dataGridViewCart.ContextMenuStrip = this.contextMenuWebLinks;
            this.dataGridViewCart.Location = new System.Drawing.Point(12, 440);
            this.dataGridViewCart.Name = "dataGridViewCart";
            this.dataGridViewCart.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCart.ShowCellToolTips = false;
            this.dataGridViewCart.Size = new System.Drawing.Size(978, 150);
            this.dataGridViewCart.TabIndex = 6;
            this.dataGridViewCart.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.Cart_CellMouseEnter);
            this.dataGridViewCart.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.Cart_CellMouseLeave);
            this.dataGridViewCart.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Cart_CellMouseMove);
            this.dataGridViewCart.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.Cart_CellToolTipTextNeeded);
            this.dataGridViewCart.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.Cart_CellValueChanged);
            this.dataGridViewCart.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.Cart_ColumnChanged);
            this.dataGridViewCart.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.Cart_ColumnChanged);
            this.dataGridViewCart.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.Cart_RowsAdded);
            this.dataGridViewCart.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.Cart_RowsRemoved);
            this.dataGridViewCart.SelectionChanged += new System.EventHandler(this.Cart_SelectionChanged);
            this.dataGridViewCart.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.Grid_SortCompare);
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            this.Column2.Width = 625;
            // 
            // labelCount
            // 
            this.labelCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCount.Location = new System.Drawing.Point(891, 418);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new System.Drawing.Size(99, 13);
            this.labelCount.TabIndex = 5;
            this.labelCount.Text = "0";
            this.labelCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRemove.Location = new System.Drawing.Point(12, 596);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(88, 23);
            this.buttonRemove.TabIndex = 7;
            this.buttonRemove.Text = "~ButtonRemove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(915, 596);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 11;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(617, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(124, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "~LabelProductDataBase";
            // 
            // comboBoxDatabase
            // 
            this.comboBoxDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDatabase.FormattingEnabled = true;
            this.comboBoxDatabase.Location = new System.Drawing.Point(781, 3);
            this.comboBoxDatabase.Name = "comboBoxDatabase";
            this.comboBoxDatabase.Size = new System.Drawing.Size(209, 21);
            this.comboBoxDatabase.TabIndex = 2;
            this.comboBoxDatabase.SelectedIndexChanged += new System.EventHandler(this.Database_SelectedIndexChanged);
            // 
            // panelPreview
            // 
            this.panelPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPreview.AutoScroll = true;
            this.panelPreview.Location = new System.Drawing.Point(12, 12);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Size = new System.Drawing.Size(596, 197);
            this.panelPreview.TabIndex = 23;
            // 
            // toolTipSymbols
            // 
            this.toolTipSymbols.AutomaticDelay = 0;
            this.toolTipSymbols.OwnerDraw = true;
            this.toolTipSymbols.ShowAlways = true;
            this.toolTipSymbols.ToolTipTitle = "Test";
            this.toolTipSymbols.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.ToolTip_Draw);
            this.toolTipSymbols.Popup += new System.Windows.Forms.PopupEventHandler(this.ToolTip_Popup);
            // 
            // buttonOnlineService
            // 
            this.buttonOnlineService.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOnlineService.Location = new System.Drawing.Point(12, 413);
            this.buttonOnlineService.Name = "buttonOnlineService";
            this.buttonOnlineService.Size = new System.Drawing.Size(183, 23);
            this.buttonOnlineService.TabIndex = 24;
            this.buttonOnlineService.Text = "~MenuItemOnlineService";
            this.buttonOnlineService.UseVisualStyleBackColor = true;
            this.buttonOnlineService.Click += new System.EventHandler(this.ButtonOnlineService_Click);
            // 
            // InsertFromDkiDlg
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(1002, 631);
            this.Controls.Add(this.buttonOnlineService);
            this.Controls.Add(this.panelPreview);
            this.Controls.Add(this.comboBoxDatabase);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.labelCount);
            this.Controls.Add(this.dataGridViewCart);
            this.Controls.Add(this.dataGridViewResults);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(650, 550);
            this.Name = "InsertFromDkiDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleInsertFromxDKI";
            this.Activated += new System.EventHandler(this.Dialog_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dialog_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Dialog_FormClosed);
            this.Load += new System.EventHandler(this.Dialog_Load);
            this.Resize += new System.EventHandler(this.Dialog_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResults)).EndInit();
            this.contextMenuWebLinks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
