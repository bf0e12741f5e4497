/*
 * Loads and prepares the symbol libraries behind the library window, and reads circuit documents
 * for it. The main constructor lays out the search panel and wires three background workers. It
 * then loads single-component special symbols from .sym files into SharedResources slots, reuses
 * the symbol trees already in SharedResources or loads them anew, and finally picks the page-arrow
 * and fitting symbols. Library loading runs on a BackgroundWorker that queues one thread-pool job
 * per drawing page of each library file, waits for all of them and merges the page results per
 * file. Every document read goes through LoadDocument, which post-processes the project and turns
 * any exception into null; callers create the shared progressDialog before starting a worker, so
 * LoadDocument finds it set and does not create its own.
 */
using System;
using System.IO;
using System.IO.Compression;

using System.Net.Http;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

using GalriVia;

namespace FluidTools
{
    public partial class LibraryWindow : Form
    {
        /// <summary>
        /// Icon edge in pixels, scaled by display DPI; for example, a dpi_scale of 1.5 gives
        /// (int)24.0 = 24.
        /// </summary>
        private int IconSize = (int)(16.0 * SharedResources.dpi_scale);
        /// <summary>
        /// Half-transparent red pen (alpha 128 of 255) whose width scales with DPI: 4 pixels at
        /// scale 1, 6 at scale 1.5.
        /// </summary>
        private Pen MissingIconPen = new Pen(Color.FromArgb(128, Color.Red), (float)SharedResources.dpi_scale * 4);
        /// <summary>
        /// Same width and transparency as MissingIconPen, but green.
        /// </summary>
        private Pen TranslationMissingIconPen = new Pen(Color.FromArgb(128, Color.Green), (float)SharedResources.dpi_scale * 4);
        private SolidBrush NormalIconBrush = new SolidBrush(Color.FromArgb(128, Color.Black));
        private Stopwatch m_Stopwatch = new Stopwatch();
        private int PropertyPanelWidth = 1000;
        List<FTCircuit> grphs = new List<FTCircuit>();
        List<FTCircuit> SelectedCircuits = new List<FTCircuit>();
        /// <summary>
        /// Remembers a scroll offset per loaded project, keyed by the project object itself.
        /// </summary>
        Dictionary<FTProject, Point> TreeScrollPositions = new Dictionary<FTProject, Point>();
        private double zoom = 1;
        private Rectangle pan_clip = new Rectangle(0, 0, 0, 0);
        private Point mouse_panning_point = new Point(-1, -1);
        private double scale = 1;
        private int scroll_amount = 64;
        private bool fit_graph_in_edit_view = true;
        private System.Windows.Forms.Timer TreeRefreshTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// One file system watcher per library tab page.
        /// </summary>
        private Dictionary<TabPage, System.IO.FileSystemWatcher> fwatchers = new Dictionary<TabPage, System.IO.FileSystemWatcher>();
        private HashSet<string> ReloadLibs = new HashSet<string>();
        public Dictionary<string, FTCircuit> sym_lib_graphics = new Dictionary<string, FTCircuit>();
        /// <summary>
        /// Two-level cache keyed first by one string and then by another.
        /// </summary>
        private Dictionary<string, Dictionary<string, _s8_>> IMXFileCache = new Dictionary<string, Dictionary<string, _s8_>>();
        private HashSet<string> MissingSymbolNames = new HashSet<string>();
        private HashSet<string> MissingTranslationNames = new HashSet<string>();
        private SimSearch SymbolIndex = new SimSearch();


        /// <summary>
        /// Performs the full window setup. The DPI-dependent layout must run before the sizes of
        /// the search controls are derived from it. The special symbols are read before the symbol
        /// trees are loaded or reused. The page arrows and the fitting are looked up last, because
        /// GetSymbolBySymName needs the trees in place.
        /// </summary>
        public LibraryWindow(MainFrame main_frame, Dictionary<string, SymbolSpec> specs)
        {
            // Required for Designer support
            InitializeComponent();
            // Runs right after InitializeComponent so the designer-created controls exist when
            // their texts are translated.
            SharedResources.TranslateControls(this);

            MissingIconPen.SetLineCap(System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.DashCap.Round);
            TranslationMissingIconPen.SetLineCap(System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.DashCap.Round);
            // The 1.05 threshold leaves scales of about 100% untouched. At 1.5 with a tab height
            // of 20, 20 < 33 holds, so the height becomes 30.
            if (SharedResources.dpi_scale > 1.05)
            {
                // make component toolstrip icons larger at high resolution
                if (tabControlLibraries.ItemSize.Height < SharedResources.dpi_scale * 22)
                    tabControlLibraries.ItemSize = new SizeD(tabControlLibraries.ItemSize.Width, tabControlLibraries.ItemSize.Height * SharedResources.dpi_scale)._f3327_();
            }
            // increase vertical size of sym area tool buttons to accomodate larger images
            _f14a4_.Height = tabControlLibraries.ItemSize.Height + 3;

            // move filter text panel down below sym area buttons
            panelSearch.Top = _f14a4_.Bottom;

            // set filter button size and location
            buttonClearSearch.Width = buttonClearSearch.Height = textBoxSearch.Height;
            // Right-aligns the clear button inside the search panel, leaving its right margin plus
            // 2 pixels.
            buttonClearSearch.Left = panelSearch.Width - buttonClearSearch.Margin.Right - buttonClearSearch.Width - 2;
            // Stretches the search text box up to the clear button's left edge, overlapping it by
            // one pixel.
            textBoxSearch.Width = buttonClearSearch.Left - textBoxSearch.Margin.Left + 1;

            // The document loader pairs with LoadDoc(string): its completion handler stores the
            // result and closes the progress dialog that LoadDoc is waiting on.
            documentLoader = new BackgroundWorker();
            documentLoader.DoWork += new DoWorkEventHandler(Background_Document_Loader_DoWork); 
            documentLoader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Background_Document_Loader_RunWorkerCompleted); 
            projectLoader = new BackgroundWorker();
            projectLoader.DoWork += new DoWorkEventHandler(_f1346_); 
            projectLoader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_f1347_);
            SymSpecs = specs;
            mainFrame = main_frame;
            knowledgeBase = mainFrame._f132f_;
            language_program = mainFrame._f1aa9_.language_program;

            // load special components
            string wvh_file = "wvh";
            string wv_file = "wv";
            string wvh_file_cyl = "cylh";
            string wvh_file_cyl2 = "cyl";
            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
            {
                wvh_file = "wvh_fd";
                wv_file = "wv_fd";
                wvh_file_cyl = "cylh_fd";
                wvh_file_cyl2 = "cyl_fd";
            }
            // load FluidDraw valve
            _f1315_(wv_file);
            // Each special symbol file below is optional. A missing or unreadable file leaves its
            // SharedResources slot as it was.
            if (File.Exists(Path.Combine(SharedResources.sym_path, wv_file + ".sym")))
            {
                XMLInOut prt = new XMLInOut(knowledgeBase);
                FTCircuit cir = prt.ReadCircuitFile(Path.Combine(SharedResources.sym_path, wv_file + ".sym"), null);

                // Only a file holding exactly one component is accepted; an empty file or one with
                // several components is ignored.
                if ((cir != null) && (cir.Components != null) && (cir.Components.Count == 1))
                {
                    FTComponent com = cir.Components[0];

                    // Both valve variants get the same symbol name and the same new symbol data,
                    // so they are told apart only by the SharedResources slot they land in.
                    com.DKI.sym_name = "CONFDV";
                    com._f3a3c_ = new FTComponent.SymbolData();
                    com._f3a3c_._f52a_ = "directional-valve";
                    SharedResources._f33a8_ = com;
                    FTConnector[] cons = com.GetAllConnectors();
                    // Connector functions are assigned here for the valves only; the cylinder
                    // blocks below skip this step.
                    for (int g = 0; g < cons.Length; g++) cons[g].AssignFunction();
                }
            }
            // load zallevia valve
            _f1315_(wvh_file);
            if (File.Exists(Path.Combine(SharedResources.sym_path, wvh_file + ".sym")))
            {
                XMLInOut prt = new XMLInOut(knowledgeBase);
                FTCircuit cir = prt.ReadCircuitFile(Path.Combine(SharedResources.sym_path, wvh_file + ".sym"), null);

                if ((cir != null) && (cir.Components != null) && (cir.Components.Count == 1))
                {
                    FTComponent com = cir.Components[0];

                    com.DKI.sym_name = "CONFDV";
                    com._f3a3c_ = new FTComponent.SymbolData();
                    com._f3a3c_._f52a_ = "directional-valve";
                    SharedResources._f33a9_ = com;
                    FTConnector[] cons = com.GetAllConnectors();
                    for (int g = 0; g < cons.Length; g++) cons[g].AssignFunction();
                }
            }
            // load FluidDraw cylinder valve
            _f1315_(wvh_file_cyl2);
            if (File.Exists(Path.Combine(SharedResources.sym_path, wvh_file_cyl2 + ".sym")))
            {
                XMLInOut prt = new XMLInOut(knowledgeBase);
                FTCircuit cir = prt.ReadCircuitFile(Path.Combine(SharedResources.sym_path, wvh_file_cyl2 + ".sym"), null);

                if ((cir != null) && (cir.Components != null) && (cir.Components.Count == 1))
                {
                    FTComponent com = cir.Components[0];

                    // The cylinder variants share one symbol name the same way the two valve
                    // variants do.
                    com.DKI.sym_name = "CONFCYL";
                    com._f3a3c_ = new FTComponent.SymbolData();
                    com._f3a3c_._f52a_ = "cylinder";
                    SharedResources._f33a6_ = com;
                }
            }
            // load zallevia cylinder valve
            _f1315_(wvh_file_cyl);
            if (File.Exists(Path.Combine(SharedResources.sym_path, wvh_file_cyl + ".sym")))
            {
                XMLInOut prt = new XMLInOut(knowledgeBase);
                FTCircuit cir = prt.ReadCircuitFile(Path.Combine(SharedResources.sym_path, wvh_file_cyl + ".sym"), null);

                if ((cir != null) && (cir.Components != null) && (cir.Components.Count == 1))
                {
                    FTComponent com = cir.Components[0];

                    com.DKI.sym_name = "CONFCYL";
                    com._f3a3c_ = new FTComponent.SymbolData();
                    com._f3a3c_._f52a_ = "cylinder";
                    SharedResources._f33a7_ = com;
                }
            }

            // load simulator link
            _f1315_("sim");
            if (File.Exists(Path.Combine(SharedResources.sym_path, "sim.sym")))
            {
                XMLInOut prt = new XMLInOut(knowledgeBase);
                FTCircuit cir = prt.ReadCircuitFile(Path.Combine(SharedResources.sym_path, "sim.sym"), null);

                if ((cir != null) && (cir.Components != null) && (cir.Components.Count == 1))
                {
                    FTComponent com = cir.Components[0];
                    // The simulator link component is stored as read, without renaming or new
                    // symbol data.
                    SharedResources._f33aa_ = com;
                }
            }

            // Both shared trees must be present to reuse them. If either is missing, both are
            // reloaded, because LoadSymbolLibraries clears both before loading.
            if ((SharedResources.FullSymbolTree != null) && (SharedResources.StandardSymbolTree != null))
            {
                StandardSymbolTree = SharedResources.StandardSymbolTree;
                FullSymbolTree = SharedResources.FullSymbolTree;
                TranslateTexts(language_program);
            }
            else
            {
                // Passing true shows a modal wait box, so the trees are filled in by the time
                // TranslateTexts runs.
                LoadSymbolLibraries(true);
                TranslateTexts(language_program);
            }
            SharedResources._f33b0_ = StandardSymbolTree;
            scroll_amount = mainFrame._f1aa9_._f2340_;
 
            // Forces a collection after the libraries are parsed, while the window is still being
            // constructed.
            System.GC.Collect();

            // load empty page arrows
            SharedResources._f33af_ = SharedResources._f3357_(GetSymbolBySymName("900002", null));
            SharedResources._f33ae_ = SharedResources._f3357_(GetSymbolBySymName("900077", null));
            SharedResources._f33ab_ = SharedResources._f3357_(GetSymbolBySymName("900003", null));
            // A second lookup of the same symbol as the previous line; this instance is then
            // shrunk below.
            SharedResources._f33ac_ = SharedResources._f3357_(GetSymbolBySymName("900003", null));
            if (SharedResources._f33ac_ != null)
            {
                // Scales the first layer by 0.5 and halves the extent to match, so a 20 x 10
                // extent becomes 10 x 5.
                SharedResources._f33ac_.GraphProps.Layers[0]._f37ed_(0.5, false);
                SharedResources._f33ac_.GraphProps.extent = new SizeD(SharedResources._f33ac_.GraphProps.extent.Width / 2, SharedResources._f33ac_.GraphProps.extent.Height / 2);
            }
            SharedResources._f33ad_ = SharedResources._f3357_(GetSymbolBySymName("900004", null));
            SharedResources.Fitting = SharedResources._f3357_(GetSymbolBySymName("900001", null));
            // the source and target connectors are reversed for some reason, so reverse them back to correct orientation when graphics are loaded
            if (SharedResources.Fitting != null)
            {
                // Assumes the fitting's first layer has at least two connectors; index 1 is read
                // unconditionally.
                FTConnector t = SharedResources.Fitting.GraphProps.Layers[0].LayerConnectors[0];
                SharedResources.Fitting.GraphProps.Layers[0].LayerConnectors[0] = SharedResources.Fitting.GraphProps.Layers[0].LayerConnectors[1];
                SharedResources.Fitting.GraphProps.Layers[0].LayerConnectors[1] = t;
            }
        }// SymForm

        // ctr for page mode
        public LibraryWindow(FTKB kb, string lang, Dictionary<string, SymbolSpec> specs)
        {
            // Required for Designer support
            InitializeComponent();
            knowledgeBase = kb;
            language_program = lang;
            LoadSymbolLibraries(false);
        } // SymForm

        /// <summary>
        /// Loads the standard tree, first from the library named in the settings and, if that
        /// fails, from sym_fs.lib in the install folder. An already loaded StandardSymbolTree is
        /// reused instead of reading a file.
        /// </summary>
        private void LoadStandardLibrary(Dictionary<string, SymbolSpec> specs)
        {
            bool using_settings_lib = true;
            // Runs at most twice. The first pass uses the settings library; if it throws, the tree
            // is cleared and the loop repeats with the install file. A failure on the install file
            // is swallowed and ends the loop.
            while (true)
            {
                try
                {
                    string lib_doc = MainFrame.CompLibFileName;
                    // An empty, missing or already failed settings path falls back to the install
                    // file. Clearing the flag means a later exception is not retried.
                    if (!using_settings_lib || string.IsNullOrEmpty(lib_doc) || !File.Exists(lib_doc))
                    {
                         lib_doc = System.IO.Path.Combine(SharedResources.inst_path, "sym\\sym_fs.lib");
                         using_settings_lib = false;
                    }
                    FTProject sym_prj = StandardSymbolTree;
                    if (sym_prj == null)
                        sym_prj = LoadDoc(lib_doc, false);
                    // Clearing the file name detaches the tree from its source file.
                    sym_prj.file_name = null;
                    sym_prj._f14_ = true;
                    sym_prj._f2f49_ = false;
                    StandardSymbolTree = sym_prj;
                    ApplySymbolUpdates(StandardSymbolTree, specs);
                    _f1340_(StandardSymbolTree, specs);
                    TranslateTexts(mainFrame._f1aa9_.language_program);
                    if (using_settings_lib)
                    {
                        // Applied only when the tree came from the settings library.
                        _f1426_(sym_prj.circuit_tree, true);
                    }
                    // Sorting runs after the updates and translations, so it orders the final
                    // texts.
                    SortTree(sym_prj.circuit_tree);
                }
                catch
                {
                    if (using_settings_lib)
                    {
                        StandardSymbolTree = null;
                        using_settings_lib = false;
                        continue;
                    }
                }
                break;
            }// while
        }// LoadStandardLibrary

        /// <summary>
        /// Central reader used by every load path. It reads from the given bytes when they are
        /// supplied, otherwise by file name. It then normalises each circuit to basic unit 1,
        /// clears two tree strings, optionally validates symbols and updates text links. Any
        /// exception returns null. file_count, file_index and expected_size are passed through to
        /// the reader so that parallel page jobs can report a combined progress.
        /// </summary>
        private FTProject LoadDocument(string filename, byte[] ms, bool validate_symbols, bool advance_progress_box, bool translate, CancellationToken token, GalriVia.ProgressForm.SetProgressBarValueDelegate set_progress_val = null, int file_count = 2, int file_index = 0, GalriVia.XMLInOut.ProgressCounter expected_size = null)
        {
            try
            {
                GalriVia.XMLInOut prt = new GalriVia.XMLInOut(knowledgeBase);
                // The token lets CancellableProgressDialog stop a read in progress; background
                // callers pass default, which never cancels.
                prt._f2b95_ = token;
                prt._f4887_ = true;

                FTProject prj = null;
                // create status box if needed
                bool created_status_box = false;
                // A status box is created only when no dialog is open and no progress callback was
                // supplied; only a box created here is closed at the end.
                if ((progressDialog == null) && (set_progress_val == null))
                {
                    progressDialog = new GalriVia.ProgressForm(GalriVia.SharedResources.TransProg("~TitleWaitWhileLoading"), new GalriVia.ProgressForm.SetProgressBarValueDelegate(Program._fd01_));
                    progressDialog.Show(this);
                    created_status_box = true;
                }

                // load project
                if (prj == null)
                {
                    if (ms != null)
                        prt.OpenInputFromData(ms);

                    // Progress goes to the caller's callback when given, otherwise to _fd01_.
                    // Without advance_progress_box, no progress or expected size is passed on.
                    if (advance_progress_box)
                        prj = prt.XMLReadProject(filename, null, null, set_progress_val ?? new GalriVia.ProgressForm.SetProgressBarValueDelegate(_fd01_), validate_symbols, file_count, file_index, expected_size);
                    else
                        prj = prt.XMLReadProject(filename, null, null, null, validate_symbols, file_count, file_index, null);
                }

                if ((prj != null) && (prj.circuit_tree != null))
                {
                    // Only applies the fdupd updates; the specs argument is null.
                    if (translate)
                        ApplySymbolUpdates(prj, null);

                    prj.circuit_tree._f431d_ = false;
                    // Every circuit is converted to basic unit 1 before validation and text-link
                    // updates run on the tree.
                    foreach (FTCircuit cir in prj.circuit_tree)
                        cir.ChangeBasicUnit(1, false);
                    prj.circuit_tree._f22fc_ = "";
                    prj.circuit_tree._f22fd_ = "";

                    if (validate_symbols)
                        _f137a_(prj.circuit_tree);

                    UpdateTextLinks(prj.circuit_tree);
                }

                // close status box if created locally
                if (created_status_box)
                {
                    // Drives the bar to 100 before closing so the box does not close part-filled.
                    if (advance_progress_box)
                        _fd01_(100);
                    progressDialog.Close();
                    progressDialog = null;
                }

                return prj;
            }
            catch
            {
            }
            return null;
        }// LoadDocument

        /// <summary>
        /// Loads a document through documentLoader while a modal progress dialog blocks the caller.
        /// The file bytes are read on the calling thread and passed to the worker with the name.
        /// The result comes back through loadedProject, which the completion handler sets. It is
        /// returned only when the dialog ends with OK.
        /// </summary>
        private FTProject LoadDoc(string filename)
        {
            try
            {
                // Cleared first so a stale project from an earlier load cannot be returned.
                loadedProject = null;
                progressDialog = new GalriVia.ProgressForm(GalriVia.SharedResources.TransProg("~TitleWaitWhileLoading"), new GalriVia.ProgressForm.SetProgressBarValueDelegate(Program._fd01_));

                byte[] ms = GalriVia.XMLInOut.ReadFileBytes(filename, null);

                // run background worker thread
                documentLoader.RunWorkerAsync(new object[] { filename, ms });
         
                // wait until either cancel is pressed or the background worker sets the dialog result to OK
                DialogResult DResult = (progressDialog.DialogResult == DialogResult.None) ? progressDialog.ShowDialog(this) : progressDialog.DialogResult;
                progressDialog = null;
                if (DResult != DialogResult.OK) return null;
            }
            catch
            {
                loadedProject = null;
            }
            return loadedProject;
        }
        
        /// <summary>
        /// Loads a document inside a CancellableProgressDialog, which runs the delegate and can
        /// pass a cancellation token down to the reader. Progress values are capped at 100.
        /// Failures inside the delegate leave prj null. A dialog result other than OK, such as a
        /// cancel, returns null even if a project was read.
        /// </summary>
        private FTProject LoadDoc(string filename, bool allow_cancellation)
        {
            try
            {
                FTProject prj = null;

                Func<ValdeVan.Common.Controls.CancellableProgressDialog, System.Threading.CancellationToken, Task> func = (dlg, token) =>
                {
                    try
                    {
                        byte[] ms = GalriVia.XMLInOut.ReadFileBytes(filename, null);
                        prj = LoadDocument(filename, ms, false, true, false, token, (n) => { dlg.ProgressPosition = Math.Min(100, n); });
                    }
                    catch { }
                    return Task.CompletedTask;
                };

                using (var Dialog = new ValdeVan.Common.Controls.CancellableProgressDialog("FluidDraw Professional", GalriVia.SharedResources.TransProg("~ButtonCancel"), func))
                {
                    Dialog.OperationName = filename;
                    Dialog.InfoText = GalriVia.SharedResources.TransProg("~TitleWaitWhileLoading");
                    Dialog.AllowCancel = allow_cancellation;
                    DialogResult DResult = Dialog.ShowDialog(this);
                    if (DResult != DialogResult.OK) return null;
                    return prj;
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Worker side of LoadDoc(string). The argument is an object array of file name and file
        /// bytes. The load runs without symbol validation or updates, and with no cancellation.
        /// </summary>
        private void Background_Document_Loader_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string filename = (string)((object[])e.Argument)[0];
                byte[] sm = (byte[])((object[])e.Argument)[1];
                bool translate = false;
                bool validate_symbols = false;
                // advance_progress_box is true but no callback is given; because LoadDoc set
                // progressDialog first, LoadDocument creates no box and reports through _fd01_.
                e.Result = LoadDocument(filename, sm, validate_symbols, true, translate, default(CancellationToken));
            }
            catch
            {
                e.Result = null;
            }

            return;
        }

        /// <summary>
        /// Runs on the UI thread after the document worker. Setting DialogResult before Close is
        /// what makes the modal ShowDialog in LoadDoc return with that result.
        /// </summary>
        private void Background_Document_Loader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                // cancelled button
                if (progressDialog != null)
                {
                    progressDialog.DialogResult = DialogResult.Cancel;
                    progressDialog.Close();
                }
                return;
            }

            // A failed load arrives here as null, yet the dialog still ends with OK; LoadDoc then
            // returns the null project.
            loadedProject = (FTProject)e.Result;

            if (progressDialog != null)
            {
                _fd01_(100);
                progressDialog.DialogResult = DialogResult.OK;
                progressDialog.Close();
            }

        }// Done

        /// <summary>
        /// Rebuilds both shared symbol trees. Each library path is taken from sym_path when a file
        /// exists there, and from the install folder otherwise. The parsing runs on
        /// standardLibraryLoader. With show_wait_box the call blocks on a modal dialog until the
        /// worker finishes; without it, the call returns at once while loading continues.
        /// </summary>
        private void LoadSymbolLibraries(bool show_wait_box)
        {
            // Cleared first so the worker's first non-full library becomes the standard tree.
            SharedResources.FullSymbolTree = null;
            SharedResources.StandardSymbolTree = null;
            string full_lib = System.IO.Path.Combine(SharedResources.inst_path, "sym\\zallevia.lib");
            string standard_lib = System.IO.Path.Combine(SharedResources.inst_path, "sym\\sym.lib");
            string hydraulic_lib = System.IO.Path.Combine(SharedResources.inst_path, "sym\\hyd.lib");
            try
            {
                if (File.Exists(System.IO.Path.Combine(SharedResources.sym_path, "zallevia.lib")))
                    full_lib = System.IO.Path.Combine(SharedResources.sym_path, "zallevia.lib");
                if (File.Exists(System.IO.Path.Combine(SharedResources.sym_path, "sym.lib")))
                    standard_lib = System.IO.Path.Combine(SharedResources.sym_path, "sym.lib");
                if (File.Exists(System.IO.Path.Combine(SharedResources.sym_path, "hyd.lib")))
                    hydraulic_lib = System.IO.Path.Combine(SharedResources.sym_path, "hyd.lib");
            }
            catch
            {
                full_lib = System.IO.Path.Combine(SharedResources.inst_path, "sym\\zallevia.lib");
                standard_lib = System.IO.Path.Combine(SharedResources.inst_path, "sym\\sym.lib");
                hydraulic_lib = System.IO.Path.Combine(SharedResources.inst_path, "sym\\hyd.lib");
            }
            // Created before the worker starts, so the parallel LoadDocument calls find it set and
            // do not open boxes of their own.
            progressDialog = new GalriVia.ProgressForm(GalriVia.SharedResources.TransProg("~TitleWaitWhileLoading"), new GalriVia.ProgressForm.SetProgressBarValueDelegate(Program._fd01_));
            standardLibraryLoader = new BackgroundWorker();
            standardLibraryLoader.DoWork += new DoWorkEventHandler(bw_DoWork_Standard_Library); 
            if (show_wait_box)
                standardLibraryLoader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted_Standard_Library);
            // Order matters: index 0 becomes the full tree, index 1 the standard tree, and under
            // FluidDrawV7 index 2 (hyd.lib) is nested inside the standard tree.
            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                standardLibraryLoader.RunWorkerAsync(new object[] { new string[] { full_lib, standard_lib, hydraulic_lib } });
            else standardLibraryLoader.RunWorkerAsync(new object[] { new string[] { full_lib, standard_lib } });
            // wait until either cancel is pressed or the background worker sets the dialog result to OK
            if (show_wait_box)
            {
                if (progressDialog.DialogResult == DialogResult.None)
                    progressDialog.ShowDialog(this);
                progressDialog = null;
            }
        }// Standard_Library

        /// <summary>
        /// Parses the library files in parallel and then, in array order, applies updates, symbol
        /// specs, translations and sorting to each project. Results are published only through
        /// SharedResources. An exception stops the processing, and whatever was assigned before it
        /// stays in place.
        /// </summary>
        private void bw_DoWork_Standard_Library(object sender, DoWorkEventArgs e)
        {
            try
            {
                string[] lib_files = (string[])((object[])e.Argument)[0];
                FTProject[] sym_tree = LoadLibraryFiles(lib_files, true);
                if (sym_tree != null)
                {
                    ApplySymbolUpdates(sym_tree, null);

                    // Updates run twice: first with no specs, then with the shared symbol
                    // specification.
                    ApplySymbolUpdates(sym_tree, SharedResources.SymbolSpecification);
                    for (int k = 0; k < sym_tree.Length; k++)
                    {
                        FTProject sym_prj = sym_tree[k];
                        // A null slot means a file that could not be read or yielded no pages; it
                        // is skipped.
                        if (sym_prj == null)
                            continue;

                        sym_prj.file_name = null;
                        sym_prj._f14_ = true;

                        _f1340_(sym_prj, SharedResources.SymbolSpecification);

                        TranslateTexts(language_program, sym_prj, true);
                        SortTree(sym_prj.circuit_tree);

                        if (k == 0)
                        {
                            SharedResources.FullSymbolTree = sym_prj;
                        }
                        else
                        {
                            // The first non-null library after index 0 becomes the standard tree.
                            if (SharedResources.StandardSymbolTree == null)
                            {
                                SharedResources.StandardSymbolTree = sym_prj;
                            }
                            else
                            {
                                // Later libraries are attached only under FluidDrawV7, as a child
                                // node with its parent set. The whole standard tree is translated
                                // again afterwards.
                                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                                {
                                    SharedResources.StandardSymbolTree.circuit_tree.TreeNodes.Add(sym_prj.circuit_tree);
                                    sym_prj.circuit_tree.Parent = SharedResources.StandardSymbolTree.circuit_tree;
                                    sym_prj.circuit_tree._f431d_ = true;
                                    TranslateTexts(language_program, SharedResources.StandardSymbolTree, true);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                e.Result = null;
            }
            return;
        }// Standard_Library

        /// <summary>
        /// Runs only when a wait box was requested. It closes the dialog with OK, which releases
        /// the modal wait in LoadSymbolLibraries, then copies the shared trees into this window's
        /// fields.
        /// </summary>
        private void bw_RunWorkerCompleted_Standard_Library(object sender, RunWorkerCompletedEventArgs e)
        {
            // close status window
            if (progressDialog != null)
            {
                progressDialog.DialogResult = DialogResult.OK;
                progressDialog.Close();
            }
            StandardSymbolTree = SharedResources.StandardSymbolTree;
            FullSymbolTree = SharedResources.FullSymbolTree;

        }// Done

        /// <summary>
        /// Returns one project per input file, in input order. Each file is read once and counted
        /// for drawing pages; one thread-pool job per page then loads that page from the shared
        /// bytes. After all jobs signal, the page projects are merged into the project of their
        /// file. A file that cannot be read, or whose pages all fail, leaves its slot null.
        /// </summary>
        private FTProject[] LoadLibraryFiles(string[] files, bool advance_progress)
        {
            FTProject[] sym_prj = new FTProject[files.Count()];
            try
            {
                List<_ca7_> ThreadList = new List<_ca7_>();
                for (int k = 0; k < files.Count(); k++)
                {
                    string fn = files[k];
                    byte[] sm = GalriVia.XMLInOut.ReadFileBytes(fn, null);
                    GalriVia.XMLInOut prt = new GalriVia.XMLInOut(knowledgeBase);
                    if (sm != null)
                    {
                        prt.OpenInputFromData(sm);
                        int version;
                        int part_count = prt.CountDrawingPages(null, out version);
                        GalriVia.XMLInOut.ProgressCounter expected_size = null;
                        // Only the first file gets a progress counter, so only its pages move the
                        // progress bar. The counter is shared by all pages of that file.
                        if (k == 0) expected_size = new GalriVia.XMLInOut.ProgressCounter(version);
                        for (int i = 0; i < part_count; i++)
                        {
                            // Each job records its file index, the page count and its page index,
                            // so that the results can be grouped per file after the wait.
                            _ca7_ args = new _ca7_();
                            args._f1332_ = k;
                            args._f1330_ = part_count;
                            args._f1331_ = i;
                            args.ms = sm;
                            args.filename = fn;
                            args.prj = null;
                            args._f1333_ = expected_size;
                            ThreadList.Add(args);
                        }
                    }
                }
                AutoResetEvent[] resetEvents = new AutoResetEvent[ThreadList.Count];
                int t = 0;
                foreach (_ca7_ args in ThreadList)
                {
                    ThreadPool.QueueUserWorkItem(BckgroundRethread, args);
                    // Each job's event is collected so the wait below can block until every job
                    // has set it.
                    resetEvents[t++] = args._f132e_;
                }
                // Any exception from the wait is swallowed, and the merge then reads whatever
                // results exist.
                try {WaitHandle.WaitAll(resetEvents.ToArray());}
                catch { }
                for (int k = 0; k < ThreadList.Count; k++)
                {
                    // Projects are merged in job order: for a file with pages 0 to 2, page 0's
                    // project is kept and the tree nodes of pages 1 and 2 are appended to it.
                    if ((ThreadList[k].prj != null) && (ThreadList[k].prj.circuit_tree != null) && (ThreadList[k].prj.circuit_tree.TreeNodes != null))
                    {
                        if (sym_prj[ThreadList[k]._f1332_] == null)
                            sym_prj[ThreadList[k]._f1332_] = ThreadList[k].prj;
                        else
                            sym_prj[ThreadList[k]._f1332_].circuit_tree.TreeNodes.AddRange(ThreadList[k].prj.circuit_tree.TreeNodes);
                    }
                }

            }
            catch { }
            return (sym_prj);
        }// Done

        /// <summary>
        /// Thread-pool body for one page job. It loads that page with symbol validation and
        /// advances progress only when the job carries a progress counter. The event is set whether
        /// the load succeeds or fails, so the wait in LoadLibraryFiles always gets a signal from a
        /// job that reached this method.
        /// </summary>
        private void BckgroundRethread(object TreadArgs)
        {
            _ca7_ args = (_ca7_)TreadArgs;
            try
            {
                args.prj = LoadDocument(args.filename, args.ms, true, args._f1333_ != null, args._f1325_, default(CancellationToken), null, args._f1330_, args._f1331_, args._f1333_);
            }
            catch
            {
                args.prj = null;
            }
            args._f132e_.Set();
        }// Done

        /// <summary>
        /// Applies the fdupd updates to each project, from the install folder first and then from
        /// the _f33e6_ folder. Errors are swallowed.
        /// </summary>
        private static void ApplySymbolUpdates(FTProject[] projects, Dictionary<string, SymbolSpec> specs)
        {
            try
            {
                _f1338_(Path.Combine(SharedResources.inst_path, "fdupd"), projects, specs, null);
                _f1338_(Path.Combine(SharedResources._f33e6_, "fdupd"), projects, specs, null);
            }
            catch { }
        }// Done

        /// <summary>
        /// Single-project form of the overload above, with the same folder order and error
        /// handling.
        /// </summary>
        private static void ApplySymbolUpdates(FTProject sym_tree, Dictionary<string, SymbolSpec> specs)
        {
            try
            {
                _f1338_(Path.Combine(SharedResources.inst_path, "fdupd"), new FTProject[] { sym_tree }, specs, null);
                _f1338_(Path.Combine(SharedResources._f33e6_, "fdupd"), new FTProject[] { sym_tree }, specs, null);
            }
            catch { }
        }// Done

        /// <summary>
        /// Gathers string updates into one dictionary, reading the _f33e6_ folder first and the
        /// install folder second, the reverse of the order ApplySymbolUpdates uses. Errors leave
        /// whatever was gathered, and an empty dictionary if nothing was.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> LoadSymStringUpdates()
        {
            Dictionary<string, Dictionary<string, string>> u = new Dictionary<string, Dictionary<string, string>>();
            try
            {
                _f1338_(Path.Combine(SharedResources._f33e6_, "fdupd"), null, null, u);
                _f1338_(Path.Combine(SharedResources.inst_path, "fdupd"), null, null, u);
            }
            catch { }
            return (u);
        }// Done

        /// <summary>
        /// Full library tree, copied from SharedResources in the constructor or by the library
        /// completion handler.
        /// </summary>
        public FTProject FullSymbolTree;
        /// <summary>
        /// Standard library tree; LoadStandardLibrary may replace it and reuses it when it is
        /// already set.
        /// </summary>
        public FTProject StandardSymbolTree;
        private Dictionary<string, SymbolSpec> SymSpecs;
        private MainFrame mainFrame;
        private FTKB knowledgeBase;
        private BackgroundWorker standardLibraryLoader;
        private BackgroundWorker documentLoader;
        private BackgroundWorker projectLoader;
        /// <summary>
        /// Result slot written by the document worker's completion handler and read by
        /// LoadDoc(string).
        /// </summary>
        private FTProject loadedProject;
        /// <summary>
        /// Shared progress dialog; the worker completion handlers close it, and callers set it to
        /// null after their modal wait.
        /// </summary>
        private GalriVia.ProgressForm progressDialog;
        private string language_program;
    }// SymForm
}// namespace FluidTools
