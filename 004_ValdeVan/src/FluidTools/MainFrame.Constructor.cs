/*
 * Sets up the main window of the application. Construction optionally runs designer
 * initialization, builds a pool of background workers that share the circuit worker handlers,
 * attaches handlers and translated texts to menu items, and adds the selection filter menu when
 * the FluidDrawV6 feature is enabled. It then works out the shared folder paths from the working
 * directory, the executable folder and the user's Personal shell folder. _f1ac6_ and _f1ac7_ show
 * or hide toolbars and menu items according to feature checks in SharedResources. _f1ac8_ and
 * _f1ac9_ copy selection state between a given circuit and the one from _f1a5f_._f43b6_(false),
 * and _f1aca_ and FindDrawingViewAtPoint return only DrawingView windows listed in DrawingViews.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.BandedGrid;
using SharpCircuit;
using BrowserWindow;

using static GalriVia.XMLInOut;
using static GalriVia.FTComponent.ComponentGraphics;
using System.Windows.Forms;

namespace FluidTools
{
    public partial class MainFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// Worker count is half the value returned by GetProcessorCount, minus one, but never below two. For
        /// example, 8 gives 3, and 4 gives max(2, 1) = 2.
        /// </summary>
        int _f1a24_ = Math.Max(2, GalriVia.MachineInfo.GetProcessorCount() / 2 - 1);
        /// <summary>
        /// The constructor adds each worker it creates to this list, and also stores it in the
        /// _f1a25_ array at the same index.
        /// </summary>
        List<System.ComponentModel.BackgroundWorker> _f1a26_ = new List<System.ComponentModel.BackgroundWorker>(); //list of permanent generic background workers
        List<System.ComponentModel.BackgroundWorker> _f1a27_ = new List<System.ComponentModel.BackgroundWorker>(); //list of permanent background workers for checking the validity of the license

        Point _f1a28_ = new Point(int.MaxValue, int.MaxValue);
        Size LastRibbonConfigSize = new Size(int.MaxValue, int.MaxValue);

        Point _f1a29_ = new Point(int.MaxValue, int.MaxValue);
        Size LastShortcutConfigSize = new Size(int.MaxValue, int.MaxValue);

        string _f1a2c_ = "";

        ToolStripMenuItem toolStripMenuItemNewProject = new ToolStripMenuItem();
        ToolStripMenuItem toolStripMenuItemNewProjectFromTemplate = new ToolStripMenuItem();

        ToolStripMenuItem toolStripButtonApplyDefaultLineAttribs = new ToolStripMenuItem();
        ToolStripMenuItem toolStripButtonSetThisLineAttributesAsDefault = new ToolStripMenuItem();

        public List<DrawingView> DrawingViews = new List<DrawingView>();
        public Dictionary<string, GalriVia.FTComponent> _f22ea_ = new Dictionary<string, GalriVia.FTComponent>();

        ToolStripMenuItem _f1a48_ = new ToolStripMenuItem();
        ToolStripMenuItem _f1a49_ = new ToolStripMenuItem();

        ToolStripMenuItem _f1a4a_ = new ToolStripMenuItem("~MenuItemDrawingFrame");
        ToolStripMenuItem _f1a4b_ = new ToolStripMenuItem("~MenuItemCircuitLanguage");
        ToolStripMenuItem _f1a4c_ = new ToolStripMenuItem("~MenuItemViewDrawingLayers");

        ToolStripMenuItem _f1a50_ = new ToolStripMenuItem("~TechnologyPneumatics");
        ToolStripMenuItem _f1a51_ = new ToolStripMenuItem("~TechnologyHydraulics");
        ToolStripMenuItem _f1a52_ = new ToolStripMenuItem("~TechnologyElectricsElectronics");

        DateTime _f1a55_ = DateTime.Now;

        public GalriVia.FTCircuit.SelectionFilterTypes _f1a58_ = GalriVia.FTCircuit.SelectionFilterTypes.All;

        public List<GalriVia.FTProject> Projects = new List<GalriVia.FTProject>();   //List of all FTProjects which are currently open

        private Dictionary<GalriVia.FTProject, DrawingView> last_active_project_window = new Dictionary<GalriVia.FTProject, DrawingView>();

        Object mainframe_lock = new Object();

        bool _f1a90_ = true;

        public Dictionary<string, List<DkiDbStruct>> _f229d_ = new Dictionary<string, List<DkiDbStruct>>();  //Local product databases

        public Hashtable _f1a95_ = new Hashtable();  //hashtable for objects or whatever, can be accessed rom all objects in system

        public List<Form> minorForms = new List<Form>(); //list of minor forms

        /// <summary>
        /// The constructor compares this value with SharedResources._f1ac0_ and calls
        /// InitializeComponent only when the two are equal.
        /// </summary>
        int _f1ac0_ = 8774;
        public bool _f1ac3_ = true;

        /// <summary>
        /// Filled by _f1ac5_ with one entry for each selection filter menu item. The two extra
        /// items _f1a45_ and _f1a46_ share the same click handler but are never added here.
        /// </summary>
        Dictionary<ToolStripMenuItem, GalriVia.FTCircuit.SelectionFilterTypes> SelectionMenuItemAssignment  = new Dictionary<ToolStripMenuItem, GalriVia.FTCircuit.SelectionFilterTypes>();

        CircuitWorkerJob _f1b50_ = new CircuitWorkerJob(0);
        CircuitWorkerJob _f1b51_ = new CircuitWorkerJob(0);
        long _f1b60_ = DateTime.Now.Ticks, _f1b61_ = DateTime.Now.Ticks, _f1b62_ = DateTime.Now.Ticks;

        /// <summary>
        /// Holds the raw processor count, unlike _f1a24_, which is derived from half of it.
        /// </summary>
        int _f1b6c_ = GalriVia.MachineInfo.GetProcessorCount();

        string _f1b7b_ = "0";
        int _f1b7e_ = 1;

        _ceb_ _f1bae_ = new _ceb_();

        /// <summary>
        /// Starts one hour before construction time rather than at it.
        /// </summary>
        DateTime _f1bbc_ = DateTime.Now.Subtract(new TimeSpan(1, 0, 0));

        Random rnd = new Random();

        public DateTime _f1cd3_ = DateTime.Now;
        public DateTime _f1cd4_ = DateTime.Now;

        Dictionary<GalriVia.FTProject, _cf3_> GlobalReferenceCache = new Dictionary<GalriVia.FTProject, _cf3_>();
        object global_ref_data_lock = new Object();

        int _f1db9_ = 192;

        GalriVia.SizeD _f1e5b_ = new GalriVia.SizeD(0, 0);
        double zoom_factor = 1d;
        public double _f1e5e_ = 1d;
        public bool _f1e5f_ = true;

        object lock_selection_menu_item_click = new object();

        Dictionary<Form, ChromiumWnd> HelpWindows = new Dictionary<Form, ChromiumWnd>();
        Dictionary<string, ChromiumWnd> DidaWindows = new Dictionary<string, ChromiumWnd>();

        public int _f2003_ = 1;                  //different modes for copy from project view to drawing


        public double _f2004_ = -1d;//initial size of schematics
        public GalriVia.FTComponent.ComponentGraphics.TriConStyle _f2006_ = GalriVia.FTComponent.ComponentGraphics.TriConStyle.None, _f2007_ = GalriVia.FTComponent.ComponentGraphics.TriConStyle.None;

        public bool _f200c_ = true;

        List<string> _f2076_ = new List<string>();

        bool _f20e1_ = true;

        Dictionary<string, bool> AllLockFiles = new Dictionary<string, bool>();
        Dictionary<string, string> AccessExceptions = new Dictionary<string, string>();
        Dictionary<string, ToolStripItem> RibbonMenuMapping = new Dictionary<string, ToolStripItem>();
        Dictionary<string, Keys> ShortcutMenuMapping = new Dictionary<string, Keys>();
        /// <summary>
        /// Steps run in a fixed order. The arguments are stored first, then shared flags are set,
        /// designer controls are created, workers and menus are wired, and the folder paths are
        /// resolved last. The later steps write to static SharedResources fields, so they affect
        /// every part of the program that reads them.
        /// </summary>
        public MainFrame(string[] args)
        {
            _f1abd_ = args;
            GalriVia.SharedResources._f3376_ = false;
            GalriVia.SharedResources.use_image_cache = true;
            // The steps below use designer-created items such as MenuItemInsertFromCustomDB,
            // toolStripFileEdit and menuStrip1, which InitializeComponent sets up.
            if (GalriVia.SharedResources._f1ac0_ == _f1ac0_)
            {
                //This call is required by the Windows Forms Designer.
                InitializeComponent();
            }

            // The array length equals _f1a24_. Each pass of the loop puts the same worker into the
            // array and into _f1a26_ at index c1, so both collections hold the same workers in the
            // same order.
            _f1a25_ = new System.ComponentModel.BackgroundWorker[_f1a24_];
            for (int c1 = 0; c1 < _f1a24_; c1++)
            {
                System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                // BackgroundWorker.CancelAsync throws InvalidOperationException unless
                // WorkerSupportsCancellation is true, so this setting is what allows running jobs
                // to be cancelled.
                worker.WorkerSupportsCancellation = true;
                // Every worker gets the same two handlers, so code inside them can tell workers
                // apart only through the sender or the event arguments.
                worker.DoWork += new DoWorkEventHandler(CircuitWorker_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CircuitWorker_RunWorkerCompleted);

                _f1a25_[c1] = worker;
                _f1a26_.Add(worker);
            }


            // These three items keep their untranslated "~" keys from their field initializers.
            // Only click handlers are attached here, unlike the project items below, whose text
            // goes through TransProg.
            _f1a4a_.Click += new EventHandler(CircuitDrawingFrame_Click);
            _f1a4c_.Click += new EventHandler(_f1f76_);
            _f1a4b_.Click += new EventHandler(CircuitLanguage_Click);
            
            MenuItemInsertFromCustomDB.Click += new EventHandler(InsertFromCustomDB_Click);

            // TransProg turns the "~" key into the text that is shown for the item.
            toolStripMenuItemNewProject.Text = GalriVia.SharedResources.TransProg("~MenuItemProjectFile");
            toolStripMenuItemNewProject.Click += new EventHandler(NewProject_Click);
        
            toolStripMenuItemNewProjectFromTemplate.Text = GalriVia.SharedResources.TransProg("~MenuItemProjectFromTemplate");
            toolStripMenuItemNewProjectFromTemplate.Click += new EventHandler(MenuItemNewProjectTemplate_Click);

            toolStripButtonSetThisLineAttributesAsDefault.Text = GalriVia.SharedResources.TransProg("~SetSelectedLineAttributesAsDefault");
            toolStripButtonSetThisLineAttributesAsDefault.Click += new EventHandler(OnViewerActionAClick);

            toolStripButtonApplyDefaultLineAttribs.Text = GalriVia.SharedResources.TransProg("~ApplyDefaultAttributesToNewLines");
            toolStripButtonApplyDefaultLineAttribs.Click += new EventHandler(OnViewerActionBClick);

            // This first list holds nine toolbars and leaves out toolStripSimulate. _f1ac6_ later
            // replaces it with a list filtered by feature checks, which can include
            // toolStripSimulate.
            _f1aa8_ = new ToolStrip[]{toolStripFileEdit,toolStripAlignTransform,toolStripView,toolStripHelp,toolStripDraw,toolStripPenBrush,toolStripSnap,toolStripLayer,toolStripDimension };

            // With DetailedDesignation enabled, a separator, then _f1a49_, then _f1a48_ are
            // appended to the end of the Library menu, in that order.
            if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.DetailedDesignation))
            {
                _f1a49_.Text = GalriVia.SharedResources.TransProg("~OptionTwoCharacterDesignation");
                _f1a49_.Click += new EventHandler(_f20b4_);
                this.MenuItemLibrary.DropDownItems.Add(new ToolStripSeparator());
                this.MenuItemLibrary.DropDownItems.Add(_f1a49_);

                _f1a48_.Text = GalriVia.SharedResources.TransProg("~ButtonManageReferenceDesignations");
                _f1a48_.Click += new EventHandler(_f20b5_);
                this.MenuItemLibrary.DropDownItems.Add(_f1a48_);
            }

            // Needs both DetailedDesignation and RenumberProjectDesignations. _f1ac7_ recomputes
            // the same expression when it refreshes visibility.
            _f2275_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.DetailedDesignation) && GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.RenumberProjectDesignations);

            // All three option items share the handler _f2153_ and keep their "~" keys as text.
            _f1a4d_ = new ToolStripMenuItem("~OptionApplyIndividualOptions", null, new EventHandler(_f2153_));
            _f1a4e_ = new ToolStripMenuItem("~OptionAlwaysShowFormula", null, new EventHandler(_f2153_));
            _f1a4f_ = new ToolStripMenuItem("~OptionShowDescriptionIfAvailable", null, new EventHandler(_f2153_));

            // The whole Select menu exists only when FluidDrawV6 is enabled. Otherwise _f1a44_,
            // _f1a45_, _f1a46_ and _f1a47_ are not assigned here.
            if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV6))
            {
                _f1a44_ = new ToolStripMenuItem("~MenuItemSelect");
                // The "All objects" item is kept in _f1a47_ so it can be passed to _f20af_ below.
                // The separator after it sets the all-objects choice apart from the single object
                // types.
                _f1a47_ = _f1ac5_(_f1a44_, "~MenuItemSelectionAllObjects", GalriVia.FTCircuit.SelectionFilterTypes.All );
                _f1a44_.DropDownItems.Add(new ToolStripSeparator());
                // Each call appends at the end of the drop-down, so the order of these calls is
                // the order shown in the menu.
                _f1ac5_(_f1a44_, "~MenuItemSelectionMainComponents", GalriVia.FTCircuit.SelectionFilterTypes.MainComponents);
                _f1ac5_(_f1a44_, "~MenuItemSelectionSubComponents", GalriVia.FTCircuit.SelectionFilterTypes.SubComponents);
                _f1ac5_(_f1a44_, "~MenuItemSelectionConnectionLines", GalriVia.FTCircuit.SelectionFilterTypes.ConnectionLines);
                _f1ac5_(_f1a44_, "~MenuItemSelectionConnectors", GalriVia.FTCircuit.SelectionFilterTypes.Connectors);
                _f1ac5_(_f1a44_, "~MenuItemSelectionComponentDesignations", GalriVia.FTCircuit.SelectionFilterTypes.ComponentDesignations);
                _f1ac5_(_f1a44_, "~MenuItemSelectionLineDesignations", GalriVia.FTCircuit.SelectionFilterTypes.LineDesignations);
                _f1ac5_(_f1a44_, "~MenuItemSelectionConnectorDesignations", GalriVia.FTCircuit.SelectionFilterTypes.ConnectorDesignations);
                _f1ac5_(_f1a44_, "~MenuItemSelectionCableDesignations", GalriVia.FTCircuit.SelectionFilterTypes.CableDesignations);
                _f1ac5_(_f1a44_, "~MenuItemSelectionTextObjects", GalriVia.FTCircuit.SelectionFilterTypes.TextBoxes);
                _f1ac5_(_f1a44_, "~MenuItemSelectionAttributeLinks", GalriVia.FTCircuit.SelectionFilterTypes.AttributeLinks);
                _f1ac5_(_f1a44_, "~MenuItemSelectionTerminals", GalriVia.FTCircuit.SelectionFilterTypes.Terminals);
                _f1ac5_(_f1a44_, "~MenuItemSelectionCables", GalriVia.FTCircuit.SelectionFilterTypes.Cables);
                _f1ac5_(_f1a44_, "~MenuItemSelectionLines", GalriVia.FTCircuit.SelectionFilterTypes.CADLines);
                _f1ac5_(_f1a44_, "~MenuItemSelectionRectangles", GalriVia.FTCircuit.SelectionFilterTypes.CADRectangles);
                _f1ac5_(_f1a44_, "~MenuItemSelectionEllispes", GalriVia.FTCircuit.SelectionFilterTypes.CADEllipses);
                _f1ac5_(_f1a44_, "~MenuItemSelectionPolylines", GalriVia.FTCircuit.SelectionFilterTypes.CADPolylines);
                _f1ac5_(_f1a44_, "~MenuItemSelectionBitmaps", GalriVia.FTCircuit.SelectionFilterTypes.Bitmaps);
                _f1ac5_(_f1a44_, "~MenuItemSelectionTablesAndReports", GalriVia.FTCircuit.SelectionFilterTypes.TablesAndReports);

                // SetSpecialElements(None) runs before the simulated click on the All item.
                this.SetSpecialElements(GalriVia.FTCircuit.SelectionFilterTypes.None);

                // Calls the shared click handler directly with the All item as sender, so the menu
                // starts in the state that a user click on "All objects" would produce.
                _f20af_(_f1a47_, new System.EventArgs());

                _f1a44_.DropDownItems.Add(new ToolStripSeparator());
                // _f1a45_ and _f1a46_ use the same handler as the filter items but are missing
                // from SelectionMenuItemAssignment, so the handler receives senders that the
                // dictionary does not contain.
                _f1a45_ = new ToolStripMenuItem("~MenuItemSelectionActiveDrawingLayerOnly", null, new EventHandler(_f20af_));
                _f1a44_.DropDownItems.Add(_f1a45_);
                _f1a46_ = new ToolStripMenuItem("~MenuItemSelectLinesByRubberBand", null, new EventHandler(_f20af_));
                _f1a44_.DropDownItems.Add(_f1a46_);
                // Inserts the Select menu as the third top-level item.
                // ToolStripItemCollection.Insert throws ArgumentOutOfRangeException if menuStrip1
                // holds fewer than two items at this point.
                menuStrip1.Items.Insert(2, _f1a44_);
            }

            // Moves _f21ce_ out of the View menu so that it sits just after MenuItemPaperSize in
            // _f21cf_. If MenuItemPaperSize is not in that menu, IndexOf returns -1 and the item
            // goes in at index 0.
            MenuItemView.DropDownItems.Remove(_f21ce_);
            // _f1ac7_ also sets this to false, so the item stays hidden after a visibility
            // refresh.
            _f2225_.Visible = false;
            this._f21cf_.DropDownItems.Insert(this._f21cf_.DropDownItems.IndexOf(MenuItemPaperSize) + 1, _f21ce_);

            GalriVia.SharedResources._f1719_ = null;
            // In Windows Forms these events are raised only when the form's AllowDrop is true.
            this.DragDrop += new DragEventHandler(MainFrame_DragDrop);
            this.DragEnter += new DragEventHandler(MainFrame_DragEnter);

            // The chained assignment gives every folder field, _f33e6_ and inst_path the same
            // string. The first value is the current working directory.
            GalriVia.SharedResources.folder_circuits = GalriVia.SharedResources.folder_libraries = GalriVia.SharedResources.folder_projects = GalriVia.SharedResources.folder_drawing_frames = GalriVia.SharedResources.folder_lists_and_tables = GalriVia.SharedResources.folder_custom_databases = GalriVia.SharedResources.folder_custom_translation_tables = GalriVia.SharedResources.folder_project_templates = GalriVia.SharedResources._f33e6_ = GalriVia.SharedResources.inst_path = Directory.GetCurrentDirectory();
            // The relative name "pic.kb" is looked up in the current directory. If it is not
            // there, for example when the program is started with another working directory, every
            // path switches to the folder of the executable.
            if (!File.Exists("pic.kb"))
            {
                GalriVia.SharedResources.folder_circuits = GalriVia.SharedResources.folder_libraries = GalriVia.SharedResources.folder_projects = GalriVia.SharedResources.folder_drawing_frames = GalriVia.SharedResources.folder_lists_and_tables = GalriVia.SharedResources.folder_custom_databases = GalriVia.SharedResources.folder_custom_translation_tables = GalriVia.SharedResources.folder_project_templates = GalriVia.SharedResources._f33e6_ = GalriVia.SharedResources.inst_path = Path.GetDirectoryName(Application.ExecutablePath);
            }
            // A trailing bin folder is cut off (case ignored), so C:\App\bin becomes C:\App. Only the
            // last occurrence is removed.
            if (GalriVia.SharedResources.inst_path.EndsWith(Path.DirectorySeparatorChar + "bin", StringComparison.InvariantCultureIgnoreCase))
            {
                GalriVia.SharedResources.folder_circuits = GalriVia.SharedResources.folder_libraries = GalriVia.SharedResources.folder_projects = GalriVia.SharedResources.folder_drawing_frames = GalriVia.SharedResources.folder_lists_and_tables = GalriVia.SharedResources.folder_custom_databases = GalriVia.SharedResources.folder_custom_translation_tables = GalriVia.SharedResources.folder_project_templates = GalriVia.SharedResources._f33e6_ = GalriVia.SharedResources.inst_path = GalriVia.SharedResources.inst_path.Remove(GalriVia.SharedResources.inst_path.LastIndexOf(Path.DirectorySeparatorChar + "bin", StringComparison.InvariantCultureIgnoreCase));
            }
            // A bare drive such as "C:" becomes "C:\". On Windows, "C:" alone means the current
            // directory on drive C, not the root of the drive.
            if (GalriVia.SharedResources.inst_path.Length == 2 && GalriVia.SharedResources.inst_path[1] == Path.VolumeSeparatorChar)
                GalriVia.SharedResources.folder_circuits = GalriVia.SharedResources.folder_libraries = GalriVia.SharedResources.folder_projects = GalriVia.SharedResources.folder_drawing_frames = GalriVia.SharedResources.folder_lists_and_tables = GalriVia.SharedResources.folder_custom_databases = GalriVia.SharedResources.folder_custom_translation_tables = GalriVia.SharedResources.folder_project_templates = GalriVia.SharedResources._f33e6_ = GalriVia.SharedResources.inst_path = GalriVia.SharedResources.inst_path + Path.DirectorySeparatorChar;

            GalriVia.SharedResources._f33e6_ = GalriVia.SharedResources.inst_path;

            // Any exception in this block is swallowed, which leaves the folder fields pointing at
            // inst_path.
            try
            {
                // The Personal value under this Explorer key holds the path of the user's
                // Documents folder.
                Microsoft.Win32.RegistryKey rk = GalriVia.RegistryHelper.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders");
                if (rk != null)
                {
                    string personal = (string)rk.GetValue("Personal", null);
                    // Only a path that exists is used. A missing value or a folder that does not
                    // exist leaves the folders at inst_path.
                    if ((personal != null) && Directory.Exists(personal))
                    {
                        // inst_path is not part of this chain, so it keeps the installation path
                        // while the data folders move. For example, with Personal set to D:\Docs,
                        // every folder becomes D:\Docs, then a separator, then the value of
                        // _f1a2a_.
                        GalriVia.SharedResources.folder_circuits = GalriVia.SharedResources.folder_libraries = GalriVia.SharedResources.folder_projects = GalriVia.SharedResources.folder_drawing_frames = GalriVia.SharedResources.folder_lists_and_tables = GalriVia.SharedResources.folder_custom_databases = GalriVia.SharedResources.folder_custom_translation_tables = GalriVia.SharedResources.folder_project_templates = GalriVia.SharedResources._f33e6_ = personal + Path.DirectorySeparatorChar + _f1a2a_;
                        // The subfolder is created on demand. If creating it throws, all folders
                        // fall back to the Personal folder itself.
                        if (!Directory.Exists(GalriVia.SharedResources._f33e6_))
                        {
                            try
                            {
                                Directory.CreateDirectory(GalriVia.SharedResources._f33e6_);
                            }
                            catch
                            {
                                GalriVia.SharedResources.folder_circuits = GalriVia.SharedResources.folder_libraries = GalriVia.SharedResources.folder_projects = GalriVia.SharedResources.folder_drawing_frames = GalriVia.SharedResources.folder_lists_and_tables = GalriVia.SharedResources.folder_custom_databases = GalriVia.SharedResources.folder_custom_translation_tables = GalriVia.SharedResources.folder_project_templates = GalriVia.SharedResources._f33e6_ = personal;
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // Whatever _f33e6_ holds at this point wins for every folder field. That is inst_path
            // when the registry lookup failed, the Personal subfolder on success, or the Personal
            // folder when creating the subfolder failed.
            GalriVia.SharedResources.folder_circuits = GalriVia.SharedResources.folder_libraries = GalriVia.SharedResources.folder_projects = GalriVia.SharedResources.folder_drawing_frames = GalriVia.SharedResources.folder_lists_and_tables = GalriVia.SharedResources.folder_custom_databases = GalriVia.SharedResources.folder_custom_translation_tables = GalriVia.SharedResources.folder_project_templates = GalriVia.SharedResources._f33e6_;
        }
        /// <summary>
        /// Creates an item whose text is the untranslated key and which uses the shared handler
        /// _f20af_. It records the item's filter type, appends it to the parent and returns it.
        /// Every call makes a new item, so the dictionary Add never sees a duplicate key.
        /// </summary>
        ToolStripMenuItem _f1ac5_(ToolStripMenuItem parent_menu, string text, GalriVia.FTCircuit.SelectionFilterTypes sel_type)
        {
            ToolStripMenuItem i = new ToolStripMenuItem(text, null, new EventHandler(_f20af_));
            this.SelectionMenuItemAssignment.Add(i, sel_type);
            parent_menu.DropDownItems.Add(i);
            return i;
        }

        /// <summary>
        /// Collects the toolbars whose toolbar check _f336e_ passes. Snap, Dimension and Simulate
        /// also need their feature check _f3369_. The collected list replaces _f1aa8_, and then
        /// every sibling of toolStripView is shown only if it is in that list.
        /// </summary>
        void _f1ac6_()
        {
            try
            {
                List<ToolStrip> toolbars = new List<ToolStrip>();

                if (GalriVia.SharedResources._f336e_(GalriVia.SharedResources._f3364_.FileEdit))
                    toolbars.Add(toolStripFileEdit);
                if (GalriVia.SharedResources._f336e_(GalriVia.SharedResources._f3364_.AlignTransform))
                    toolbars.Add(toolStripAlignTransform);
                if (GalriVia.SharedResources._f336e_(GalriVia.SharedResources._f3364_.View))
                    toolbars.Add(toolStripView);
                if (GalriVia.SharedResources._f336e_(GalriVia.SharedResources._f3364_.Help))
                    toolbars.Add(toolStripHelp);
                if (GalriVia.SharedResources._f336e_(GalriVia.SharedResources._f3364_.Draw))
                    toolbars.Add(toolStripDraw);
                if (GalriVia.SharedResources._f336e_(GalriVia.SharedResources._f3364_.PenBrush))
                    toolbars.Add(toolStripPenBrush);
                if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Snap) && GalriVia.SharedResources._f336e_(GalriVia.SharedResources._f3364_.Snap))
                    toolbars.Add(toolStripSnap);
                if (GalriVia.SharedResources._f336e_(GalriVia.SharedResources._f3364_.Layer))
                    toolbars.Add(toolStripLayer);
                if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Dimensioning) && GalriVia.SharedResources._f336e_(GalriVia.SharedResources._f3364_.Dimension))
                    toolbars.Add(toolStripDimension);
                if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Simulation) && GalriVia.SharedResources._f336e_(GalriVia.SharedResources._f3364_.Simulate))
                    toolbars.Add(toolStripSimulate);

                // _f1aa8_ is replaced before the visibility loop runs, so it holds the new list
                // even if the loop throws partway.
                _f1aa8_ = toolbars.ToArray();
                // Every control that shares a parent with toolStripView is cast to ToolStrip. A control
                // of another type there throws, and the catch leaves the remaining controls
                // unchanged.
                foreach (Control c in toolStripView.Parent.Controls)
                    c.Visible = toolbars.Contains((ToolStrip)c);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Refreshes the visibility of menu items and buttons. Most follow a single feature check,
        /// _f2275_ needs two, and _f2225_ and MenuItemManageVirtualObjects are always hidden. An
        /// exception stops the refresh where it happens and leaves the later items as they were.
        /// </summary>
        void _f1ac7_()
        {
            try
            {
                // _f1c49_ runs first. If it throws, the catch skips every visibility update below.
                _f1c49_();

                this._f21f2_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.ProductCatalog);
                this._f2298_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.ProductCatalog);
                this._f21f3_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.ProductCatalog);
                this.MenuItemInsertFromCustomDB.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.ProductCatalog);
                this._f2223_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.ProductCatalog);

                this._f223a_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.CustomProductDataBase);
                this._f2221_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.CustomProductDataBase);

                this.MenuItemTranslationTable.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.CustomLanguages);
                this.MenuItemCircuitLanguage.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.CustomLanguages);

                this.toolStripSeparatorDimension.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Dimensioning);
                this.MenuItemDimension.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Dimensioning);

                this._f223f_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Terminals);
                this.MenuItemDrawTerm.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Terminals);
                this.MenuItemDrawTerms.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Terminals);
                this._f2240_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Terminals);
                this._f2241_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Terminals);
                this.MenuItemDisplayTerminalDirections.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Terminals);
                this._f223e_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Terminals);
                this.ToolStripButtonDrawSingleTerminal.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Terminals);
                this.ToolStripButtonDrawMultipleTerminals.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Terminals);
                this._f222f_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Terminals);
                this._f2242_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Terminals);

                this.MenuItemShowRulers.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.PageDivider);
                this.MenuItemShowPageDividers.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.PageDivider);
                this.ToolStripButtonViewRulers.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.PageDivider);
                this.ToolStripButtonViewPageDividers.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.PageDivider);

                this.MenuItemEditPolyline.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.PolyLines);
                this.MenuItemDrawPolyLine.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.PolyLines);
                this.ToolStripButtonEditPolyLine.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.PolyLines);

                this._f223c_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.DetailedDesignation);
                // Same two-feature rule as in the constructor, so _f2275_ stays consistent after a
                // refresh.
                this._f2275_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.DetailedDesignation) && GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.RenumberProjectDesignations);
                this._f223d_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.DetailedDesignation);

                this.ToolStripButtonDrawListOrTable.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Tables);

                MenuItemManageCables.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Cables);
                this._f225f_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Cables);

                MenuItemDrawCable.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Cables);

                this.ToolStripButtonDrawCable.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Cables);

                MenuItemConnectAutomatically.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.AutoConnectComponents);
                this.ToolStripButtonConnectAutomatically.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.AutoConnectComponents);

                MenuItemManageCrossReferences.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.CrossReferences);
                MenuItemDisplaySwitchingElementsTable.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.SwitchingElementsTable);

                _f2225_.Visible = false;
                _f225e_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Potentials);

                this._f21bf_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Simulation);
                this._f226c_.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Simulation);

                MenuItemDidactics.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Didactics);
                MenuItemExpertMode.Visible = GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.ExpertModeSwitch);
                MenuItemManageVirtualObjects.Visible = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies selection from circ onto the circuit from _f1a5f_._f43b6_(false). A component of
        /// circ counts only if it is Selected, _f34d7_._f39ce_ is true and _f34d7_._f14d8_ is above
        /// zero. This method only adds selection and never clears it.
        /// </summary>
        public void _f1ac8_(GalriVia.FTCircuit circ)
        {
            try
            {
                if (this._f1a5f_ != null)
                {
                    GalriVia.FTCircuit temp = this._f1a5f_._f43b6_(false);
                    if (temp != null)
                    {
                        // The HashSet ignores repeated values, so several selected components that
                        // share one _f14d8_ add it only once.
                        HashSet<long> selected_components = new HashSet<long>();
                        foreach (GalriVia.FTComponent fc in circ.Components)
                            if (fc.GraphProps.state == GalriVia.FTComponent.ComponentGraphics.DrawState.Selected && fc._f34d7_._f39ce_ && fc._f34d7_._f14d8_ > 0)
                                selected_components.Add(fc._f34d7_._f14d8_);
                        // Matching goes from _f14d8_ in circ to ID in temp. For example, a
                        // selected component with _f14d8_ 42 marks the temp component whose ID is
                        // 42 as Selected.
                        foreach (GalriVia.FTComponent fc in temp.Components)
                            if (selected_components.Contains(fc.ID))
                                fc.GraphProps.state = GalriVia.FTComponent.ComponentGraphics.DrawState.Selected;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Works the other way from _f1ac8_. Components that are selected in temp are deselected
        /// unless a selected entry from _f1a5f_._f43a8_() points to them through _f34d7_._f14d8_.
        /// </summary>
        public void _f1ac9_()
        {
            try
            {
                if (this._f1a5f_ != null)
                {
                    GalriVia.FTCircuit temp = this._f1a5f_._f43b6_(false);
                    if (temp != null)
                    {
                        // Keyed by ID. Two selected components in temp with the same ID make Add
                        // throw, and the catch then leaves every selection unchanged.
                        Dictionary<long, GalriVia.FTComponent> selected_components = new Dictionary<long, GalriVia.FTComponent>();
                        foreach (GalriVia.FTComponent fc in temp.Components)
                            if (fc.GraphProps.state == GalriVia.FTComponent.ComponentGraphics.DrawState.Selected)
                                selected_components.Add(fc.ID, fc);
                        // For example, temp has selected IDs 5 and 7, and _f43a8_() yields a
                        // selected component with _f14d8_ 5. ID 5 is removed from the dictionary,
                        // and only ID 7 is left to deselect.
                        if (selected_components.Count > 0)
                            foreach (GalriVia.FTComponent fc in this._f1a5f_._f43a8_())
                                if (fc.GraphProps.state == GalriVia.FTComponent.ComponentGraphics.DrawState.Selected && fc._f34d7_._f39ce_ && fc._f34d7_._f14d8_ > 0 && selected_components.ContainsKey(fc._f34d7_._f14d8_))
                                {
                                    selected_components.Remove(fc._f34d7_._f14d8_);
                                    // Once every candidate has been matched, nothing is left to
                                    // deselect, so the rest of the scan is skipped.
                                    if (selected_components.Count < 1) break;
                                }
                        if (selected_components.Count > 0)
                            foreach (GalriVia.FTComponent fc in selected_components.Values)
                                fc.GraphProps.state = GalriVia.FTComponent.ComponentGraphics.DrawState.Normal;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the active MDI child only if it is a registered drawing window in DrawingViews, and
        /// null otherwise.
        /// </summary>
        public DrawingView _f1aca_
        {
            get
            {
                if (this.ActiveMdiChild is DrawingView && DrawingViews.Contains((DrawingView)this.ActiveMdiChild))
                    return (DrawingView)this.ActiveMdiChild;

                return null;
            }
        }

        /// <summary>
        /// p is in screen coordinates and is converted to client coordinates at each level. The
        /// search goes from a direct child of the form, to that child's child, to the panel under
        /// the point, and skips invisible controls. Any exception gives null.
        /// </summary>
        public DrawingView FindDrawingViewAtPoint(System.Drawing.Point p)
        {
            Point locmouse = this.PointToClient(p);
            try
            {
                Control mdi_child = this.GetChildAtPoint(locmouse, GetChildAtPointSkip.Invisible);
                Control control = null;
                if (mdi_child != null)
                {
                    // A direct child of the form is returned at once when it is a registered
                    // DrawingView.
                    if (mdi_child is DrawingView && DrawingViews.Contains((DrawingView)mdi_child))
                        return (DrawingView)mdi_child;
                    locmouse = mdi_child.PointToClient(p);
                    control = mdi_child.GetChildAtPoint(locmouse, GetChildAtPointSkip.Invisible);
                }
                if (control != null)
                {
                    locmouse = control.PointToClient(p);
                    Control panel = control.GetChildAtPoint(locmouse, GetChildAtPointSkip.Invisible);
                    // The point must lie over a DrawingView.DrawingPanel or a LibraryWindow._c19_.
                    // A point over any other child of the window gives null.
                    if (!(panel is DrawingView.DrawingPanel) && !(panel is LibraryWindow._c19_)) 
                        return null;
                    // A library panel passes the check above, but its window is returned only if
                    // it is also a registered DrawingView. Otherwise the method falls through to
                    // null.
                    if (control is DrawingView && DrawingViews.Contains((DrawingView)control))
                        return (DrawingView)control;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

    }
}
