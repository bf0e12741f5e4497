using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The obfuscated names the pieces call for members that stand in the readable pieces under their readable names.
	/// The names follow the order of declaration: each run of readable members continues the numbers of the known
	/// names around it (e.g. MainFrame.LicenseSearchAndRecovery.cs: IsLicenseExpired = _f1c2b_ ... RenewSubscriptions = _f1c3f_ ...
	/// FillInsertFromCustomDBMenu = _f1c56_ ...), and each pairing was checked against
	/// the callers (argument list, result and what the call site does). Each one hands its call on unchanged.
	/// </summary>
	public partial class MainFrame
	{
		// MainFrame.UpdateCheck.cs
		public bool HasTypes(FTCircuit.SelectionFilterTypes types) { return HasSpecialElements(types); }
		/// <summary>The current project (the project views set it).</summary>
		public FTProject _f1a5f_ { get { return CurrentProject; } set { CurrentProject = value; } }
		public bool _f1a79_(bool auto_download, bool runAsync, out bool failed) { return CheckForUpdates(auto_download, runAsync, out failed); }
		public bool _f1a79_(bool auto_download, bool runAsync, out bool updateFlag, out bool failed) { return CheckForUpdates(auto_download, runAsync, out updateFlag, out failed); }

		// MainFrame.LicenseSearchAndRecovery.cs
		private void symLoadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) { IntegrityCheckCompleted(sender, e); }
		private void symLoadWorker_DoWork(object sender, DoWorkEventArgs e) { IntegrityCheckDoWork(sender, e); }
		private static string _f1c1e_(int minutes) { return FormatSessionExpiryMessage(minutes); }
		private static void _f1c1f_(string file) { TrackOldestHeaderDate(file); }
		private static bool _f1c2b_(GalriVia._c273_._f45f9_ lic) { return IsLicenseExpired(lic); }
		private static int _f1c33_() { return GetSecondsUntilExpiration(); }
		private int _f1c3f_(Form parent, out string[] ticketList) { return RenewSubscriptions(parent, out ticketList); }
		public void _f1c56_() { FillInsertFromCustomDBMenu(); }
		public void DeleteTempFiles() { UpdateSharedResources(); }

		// MainFrame.RecentFiles.cs
		private bool _f1c71_(string filename, bool remove_item) { return AddRemoveLRUItem(filename, remove_item); }

		// MainFrame.UndoAndClipboard.cs
		public string GenerateFileName(string prefix, string ext, string dir, bool random_filename, List<string> dont_check) { return UniqueFileName(prefix, ext, dir, random_filename, dont_check); }
		public string _f1d05_(string prefix, string dir) { return UniqueFileName(prefix, dir); }
		public string _f1d06_(string path) { return ResolveUserDir(path); }

		// MainFrame.ChildWindowsAndZoom.cs, MainFrame.LicenseSearchAndRecovery.cs, MainFrame.RecentFiles.cs, MainFrame.UndoAndClipboard.cs, MainFrame.DeleteAndPaste.cs
		public void _f1dd6_(FTProject Project, FTTreeNode node, string selected_row, ProjectNodePropertiesDialog.DialogTab selected_tab, Form ParentDlg) { OpenNodeProps(Project, node, selected_row, selected_tab, ParentDlg); }
		public void _f1dd6_(FTProject Project, FTTreeNode node) { OpenNodeProps(Project, node); }
		public void _f1dd6_(FTProject Project, FTTreeNode node, string selected_row) { OpenNodeProps(Project, node, selected_row); }
		private bool _f1dff_(FTCircuit circ, FTProject Project, FTComponent main_comp, FTCircuit v_circ, FTComponent v_comp, string a, string b, string c) { return ReplaceComponentPart(circ, Project, main_comp, v_circ, v_comp, a, b, c); }
		private bool _f1f58_(FTCircuit circ) { return ConfirmSaveAsEducational(circ); }

		// MainFrame.Options.cs, MainFrame.PartListImport.cs
		public bool _f1f0c_(Form ParentDlg, ProgramOptionsDialog.OptionsTab startPage, ValdeVan.FluidTools.Config.Base.Options.IOption option) { return EditOptions(ParentDlg, startPage, option); }
		private List<_sc_> _f1f35_(string file_name) { return ReadPartList(file_name); }
		private List<_sc_> _f1f35_(string file_name, out string list_name) { return ReadPartList(file_name, out list_name); }

		// MainFrame.CreateRibbon380.cs, MainFrame.RibbonMenuState.cs, MainFrame.RibbonSetup.cs, MainFrame.HelperClasses.cs
		private void _f27e4_(string RibbonConfig) { MigrateRibbonConfig(RibbonConfig); }
	}
}

namespace FluidTools
{
	/// <summary>
	/// The start's steps (MainFrame.FormLoad.cs, the load handler) and their fields, under the names the start calls them by.
	/// Where a readable piece holds the step (a method nothing else calls), the name hands on to it; the pairing
	/// follows the step's place in the start and its body.
	/// </summary>
	public partial class MainFrame
	{
		/// <summary>The licence type the licence search found (None while none).</summary>
		private GalriVia._c273_._f45f9_ _f1bb9_;
		/// <summary>The licence serial derived from the licence type ("999999" without one).</summary>
		private string _f1a67_;
		/// <summary>The program languages lang.db defines (ident, text key).</summary>
		private GalriVia.AdoDb.LanguageDef[] _f1b7c_;
		/// <summary>The session licence of the older RLA protocol; nothing in this version opens one.</summary>
		private RLA _f1b7f_;
		/// <summary>The document the menu preview tool tip shows (a file name or a drawing).</summary>
		private object _f1c7f_;

		private void _f1c48_() { WriteLicenseInfoFile(); }
		private void _f1c49_() { EnableMenuEntries(); }
		private void _f1c6f_() { AddDocumentMenuItemsLRU(); }
		private void _f1a22_() { BeforeLicenseCheck(); }
		private void _f1a23_() { ApplyToolStripRenderMode(); }
		private void _f1b57_() { NotifyUserActivity(); }
		private void _f133f_() { RefreshUnits(); }

		/// <summary>
		/// Opens the help in the browser window (SharedResources hands the help requests to it).
		/// </summary>
		private bool _f1fb8_(Form owner, string key, string anchor, bool open_default) { return OpenHelpPage(owner, key, anchor, open_default); }

		/// <summary>
		/// Renders a drawing frame's page division (its XML) into the drawing the frame shows (FTCircuit draws the
		/// page division rulers from it).
		/// </summary>
		private static string _f1ba0_(string text) { return new ValdeVan.FluidTools.DrawingFrame.Base.FTDrawingFrame().RenderPageDivision(text); }

		/// <summary>
		/// Opens the files another start of the program passed on: Program writes them under RegKeyOpenPassedFiles as
		/// File1, File2 ... and sends this window the message WndProc marks (_f1a91_); the background tick then calls
		/// this. Each is opened as a file given on the command line, and the list is cleared.
		/// </summary>
		private void OpenPassedFiles()
		{
			List<string> files = new List<string>();
			try
			{
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegKeyOpenPassedFiles);
				if (key == null)
					return;
				for (int i = 1; i <= MaxOpenPassedFilesItems; i++)
				{
					string file = key.GetValue("File" + i) as string;
					if (file == null)
						break;
					files.Add(file);
				}
				key.Close();
				Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(RegKeyOpenPassedFiles, false);
			}
			catch { }
			foreach (string file in files)
			{
				try
				{
					bool mdiserver;
					DrawingView pg = OpenDocument(file, out mdiserver, false, false, null);
					if (pg != null)
						pg.BringToFront();
				}
				catch { }
			}
		}
	}
}

namespace FluidTools
{
	public partial class MainFrame
	{
		/// <summary>
		/// The status tick's licence connector check (MainFrame.ChildWindowsAndZoom.cs: ReloginDialog follows the fields _f1cb4_/_f1cb5_ it uses).
		/// </summary>
		private bool _f1cb8_(_c11b_ handler) { return ReloginDialog(handler); }

		// MainFrame.ChildWindowsAndZoom.cs: the names it calls for the window lookups of MainFrame.FindWindows.cs/MainFrame.Constructor.cs (the tabs
		// of the drawings carry the window's unique id in Tag and its title in ToolTipText, MainFrame.ProjectTabs.cs), the file load
		// (OpenDocument, same parameters), the recent files list (_f1c71_) and the browse folder (GetInitialDirectory/SetInitialDirectory).
		private LibraryWindow FormOverControl(System.Drawing.Point p) { return _f1ad5_(p); }
		private DrawingView ChildSetOverControl(System.Drawing.Point p) { return FindDrawingViewAtPoint(p); }
		private DrawingView GetChildSetById(long unique_id) { return FindWindowByUniqueId(unique_id); }
		private DrawingView GetChildSetBySelectedTab(string title) { return FindWindowByTitle(title); }
		private DrawingView[] GetChildSetsOfDocument(FTCircuit circ) { return FindWindowsByCircuit(circ); }
		private DrawingView ProcessFileLoad(string file_name, out bool is_dki_db, bool show_read_only_warning, bool check_changed_file, FTProject project) { return OpenDocument(file_name, out is_dki_db, show_read_only_warning, check_changed_file, project); }
		private bool UpdateRecentFileList(string filename, bool remove_item) { return _f1c71_(filename, remove_item); }
		public string GetBrowseDirectory(string ext) { return GetInitialDirectory(ext); }
		public void SetBrowseDirectory(string file_name) { SetInitialDirectory(file_name); }
		/// <summary>The text UpdateStatus last showed.</summary>
		private string _f1c9e_;
		/// <summary>After a tool window was docked or undocked: the drawings' area (the tabs and the windows) takes the room left.</summary>
		private void UpdateMasterFolder() { tabControl1.PerformLayout(); PerformLayout(); }
		/// <summary>After a side panel was emptied and hidden: the frame lays out its panels again.</summary>
		private void UpdatePanelLayout() { PerformLayout(); }
		/// <summary>The status bar shows a new text at once (not only at the next idle paint).</summary>
		private void RefreshStatusBar() { if (toolStripStatusLabelInfo1.Owner != null) toolStripStatusLabelInfo1.Owner.Update(); }

		/// <summary>The parts list's commands (PartsListCtrl calls them back): export the list, edit its settings.</summary>
		public void CsvExportOptionsDialog(PartsListCtrl.PartsListControl parts_list_ctrl, FTCircuit ref_circ) { ExportPartsList(parts_list_ctrl, ref_circ); }
		public void _c10c_(FTCircuit.PartsListConfiguration settings, PartsListCtrl.PartsListControl parts_list_ctrl, FTCircuit ref_circ, FTComponent pl_obj) { EditPartsListSettings(settings, parts_list_ctrl, ref_circ, pl_obj); }
		public bool _c10c_(FTCircuit.PartsListConfiguration settings, PartsListCtrl.PartsListControl parts_list_ctrl, FTCircuit ref_circ, FTComponent pl_obj, PartsListDialog.PartsListTab selected_tab) { return EditPartsListSettings(settings, parts_list_ctrl, ref_circ, pl_obj, selected_tab); }
	}
}

namespace FluidTools
{
	public partial class MainFrame
	{
		/// <summary>The online activation (the licence dialogs' "activate" answer).</summary>
		public bool _f1f6a_(bool call_dll) { return StartActivationWizard(call_dll); }

		/// <summary>
		/// Connects the symbol service the symbol data downloader asks (only when the symbol service is enabled in the
		/// options). Its address and key are the user's settings "Url" and "Key" under RegKeyRoot\SymbolService
		/// (this machine unless set).
		/// </summary>
		private System.Threading.Tasks.Task<bool> InitializeSymbolService()
		{
			bool ok = false;
			try
			{
				if (GalriVia.Options.FTOptions.EnableSymbolService.Value)
				{
					string url = "http://localhost/", key = "";
					using (Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegKeyRoot + @"\SymbolService"))
					{
						if (reg != null)
						{
							url = reg.GetValue("Url", url) as string ?? url;
							key = reg.GetValue("Key", key) as string ?? key;
						}
					}
					ok = ValdeVan.FluidTools.Network.SymbolService.Initialize(new Uri(url), key);
				}
			}
			catch { }
			return System.Threading.Tasks.Task.FromResult(ok);
		}
	}
}

namespace FluidTools
{
	/// <summary>
	/// More names of the main window's pieces: the readable member each hands on to stands in the same file run
	/// (MainFrame.FileLocksAndMeters.cs file locking: ConfirmFileNotLocked = _f215d_, LockFile = _f2160_, UnlockFileIfUnused =
	/// _f2161_, UnlockAllFiles = _f2164_; MainFrame.CrossReferencesAndLists.cs _f20b5_, ManageCustomDesignations), and the fields only
	/// the pieces use.
	/// </summary>
	public partial class MainFrame
	{
		public bool _f215d_(string file, bool unlock_msg = false) { return ConfirmFileNotLocked(file, unlock_msg); }
		public bool _f2160_(string file, bool force) { return LockFile(file, force); }
		public bool _f2161_(string file) { return UnlockFileIfUnused(file); }
		public void _f2164_() { UnlockAllFiles(); }
		private bool IsDataUpdateAvailable { get { return SymbolDownloaderFlag1; } }
		private bool IsOffline { get { return SymbolDownloaderFlag2; } }

		/// <summary>The key of the settings of the DXF export and import (the DXF dialogs keep their choices there).</summary>
		internal static string RegKeyDxfExport { get { return RegKeyRoot + @"\DXFExport"; } }
		internal static string DxfExportRegKey { get { return RegKeyDxfExport; } }
		internal static string DxfImportRegKey { get { return RegKeyRoot + @"\DXFImport"; } }
		/// <summary>The options name of the translation table setting (as the other RegString names).</summary>
		internal const string _f4d58_ = RegStringTranslationTable;

		/// <summary>Writes the files compressed (the option the saving code passes to the writer).</summary>
		private bool _f1abb_ { get { return _f1aa9_._f2320_; } }

		/// <summary>
		/// Shows the new page numbers of a drawing: the caption of each window showing it (after its pages were
		/// renumbered or its current page changed).
		/// </summary>
		public void UpdateCaptions(FTCircuit circ)
		{
			foreach (DrawingView view in DrawingViews)
				if (view._fdac_ == circ)
					view.SetCaption();
		}
		public void UpdateCaptions(object circ) { if (circ is FTCircuit c) UpdateCaptions(c); }

		/// <summary>After parts were inserted from a list: the active drawing's parts lists follow, the menus too.</summary>
		private void UpdateAfterPartsInserted()
		{
			if (_f1aca_ != null && _f1aca_._fdac_ != null)
			{
				_fe71_(_f1aca_._fdac_, true);
				InvalidateAllViews(_f1aca_._fdac_, true);
			}
			_f1aeb_();
		}

		private System.Threading.Thread _f1fb2_;
		private BrowserWindow.ChromiumWnd helpBrowserWindow;
		private bool _f1fb4_;
		/// <summary>Wait dialogs of the long running jobs (closed with OK when the job ends).</summary>
		private PleaseWaitForm _f1a85_, _f1a89_;
		/// <summary>The progress dialog of the print job.</summary>
		private ValdeVan.Common.Controls.CancellableProgressDialog _f1e6f_;
		/// <summary>The wait dialog whose progress SetProgress shows.</summary>
		private ProgressForm _f1a74_;
		/// <summary>Locks of the print job and of the reference data.</summary>
		private readonly object _f1e8e_ = new object(), _f1d75_ = new object();
		/// <summary>Pages the print job needs (the print dialog counts them).</summary>
		public int _f1e72_;
		private int _f1b31_, _f1b53_;
		/// <summary>The drawing the print job prints.</summary>
		private FTCircuit _f1e6e_;
		/// <summary>Set when the closing sequence must be skipped.</summary>
		private bool _f1aa5_;
		/// <summary>Makes the licence tick return at once.</summary>
		private bool _f208d_;
		/// <summary>The program language while the translation idents are shown.</summary>
		private static string _f2103_;
		/// <summary>The form the help of the companion windows opens over.</summary>
		private Form _f1fd5_;
	}
}

namespace FluidTools
{
	public partial class MainFrame
	{
		/// <summary>The parameters of the web message box the program's web messages reuse.</summary>
		private static ValdeVan.FluidTools.Network.WebMessageBoxParameter _f20da_;
	}
}

namespace FluidTools
{
	public partial class MainFrame
	{
		/// <summary>
		/// The selection menu's item of a selection type: the ribbon's selection check boxes take their pressed state
		/// from it (MainFrame.RibbonMenuState.cs maps them).
		/// </summary>
		private ToolStripMenuItem GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes type) { return GetToolStripMenuItem(type); }

		/// <summary>
		/// The step pasted and inserted objects are moved by (the active drawing's grid step in drawing units).
		/// </summary>
		private double _fe55_ { get { return _f1aa9_.GridSpacing(_f1aca_ != null && _f1aca_._fdac_ != null ? _f1aca_._fdac_.basic_unit : 1.0); } }
	}
}

namespace FluidTools
{
	public partial class MainFrame
	{
		private bool CheckDkiDataBaseLoaded(string lang) { return LoadDKIDBList(lang); }

		/// <summary>Jumps to a component (FocusComponent of MainFrame.UpdateCheck.cs; the parts list and cross references call it).</summary>
		public void _f2dc_(FTComponent comp) { FocusComponent(comp); }
		public void _f2dc_(FTComponent comp, FTCircuit circ, FTComponent source) { FocusComponent(comp, circ, source); }

		// MainFrame.RecentFiles.cs: the catalogues of a language, its product catalogue first, then the user's databases (all loaded;
		// or only the one named, whose place the index gives).
	}
}

namespace FluidTools
{
	public partial class MainFrame
	{


		/// <summary>Shows a message of the symbol service or the library (none when empty).</summary>
		public DialogResult _f1bbe_(string msg)
		{
			if (string.IsNullOrEmpty(msg))
				return DialogResult.None;
			return _fd00_(msg, AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Marks the active drawing as changed (the parts list and the dialogs call it after they changed it).
		/// </summary>
		public void SetChangedFlag()
		{
			if (_f1aca_ != null && _f1aca_._fdac_ != null)
			{
				_f1aca_._fdac_._f2f49_ = true;
				_f1aca_.SetCaption();
			}
			_f1aeb_();
		}

		/// <summary>Selects the component in the active drawing, and nothing else there.</summary>
		public void _f1fc2_(FTComponent comp)
		{
			if (comp == null || _f1aca_ == null || _f1aca_._fdac_ == null)
				return;
			_f1aca_._fdac_.DeselectAll();
			comp.SelectObject();
			InvalidateAllViews(_f1aca_._fdac_, true);
			_f1aeb_();
		}

		public void _f1d12_(FTCircuit ref_circ, FTCircuit.ComponentList<FTComponent> components, FTCircuit.DrawingLayer[] layers, double factor, bool linked, bool extended, int source_id) { _f1d12_(ref_circ, components, layers, factor, linked, extended, (long)source_id); }
	}
}

namespace FluidTools
{
	public partial class MainFrame
	{
		/// <summary>
		/// The licence runtime's answer the start hands in to SharedResources (SharedResources.LicenseRuntime): a
		/// licence question is granted only while the licence library confirms the licence the start found (the
		/// library answers for its serial; where it cannot be asked, nothing is licensed). The edition's feature table
		/// (_f3369_) decides the single features.
		/// </summary>
		private bool LicenseRuntimeAnswer(SharedResources._f3363_ feature)
		{
			if (_f1bb9_ == _c273_._f45f9_.None || string.IsNullOrEmpty(_f1a67_))
				return false;
			try
			{
				return _c273_._f45e9_(_c273_.GetTeldevelInfo(SharedResources.bin_path, _f1a67_, -2), _f1b7e_);
			}
			catch
			{
				return false;
			}
		}
	}
}

namespace FluidTools
{
	public partial class MainFrame
	{
		/// <summary>Passed to the print and the export dialog (their onlyCountPrinted, "only count printed pages"); the export piece calls it firstExport.</summary>
		private bool onlyCountPrinted;
		private bool firstExport { get { return onlyCountPrinted; } set { onlyCountPrinted = value; } }
		// MainFrame.ImportExport.cs: the two project panes and the library window, refreshed after a project was loaded (as MainFrame.EditCommands.cs does).
		private ProjectForm display_delegate { get { return _f1a93_; } }
		private ObjectBrowserForm display_delegate_tabbed { get { return _f1a94_; } }
		private LibraryWindow connector_layout { get { return libraryWindow; } }
		/// <summary>The numbers UniqueFileName starts from when it picks a random name.</summary>
		private readonly Random _f1d03_ = new Random();
		/// <summary>The wait box lock (one wait box at a time).</summary>
		private readonly object _f1a8d_ = new object();
		/// <summary>The state of the second selection toggle (_f1a46_), beside _f1a56_.</summary>
		public bool _f1a57_;
		/// <summary>The help books the help browser shows.</summary>
		private HashSet<string> _f1a53_ = new HashSet<string>();
		/// <summary>The options dialog's last tab (it reopens on it).</summary>
		private int _f1ed1_ = -1;
		/// <summary>The toggle that shows the translation idents in place of the texts (MenuItemShowTranslations_Click switches it).</summary>
		private ToolStripMenuItem MenuItemShowTranslations = new ToolStripMenuItem();
	}
}
namespace FluidTools
{
	/// <summary>
	/// The shorter argument lists some pieces call (MainFrame.MoveAndDelete.cs/.6.cs): the circuit's own project, a full
	/// refresh left out, the messages shown as every other caller of ShowCircuitWindow asks.
	/// </summary>
	public partial class MainFrame
	{
		private void AutoSaveTiff(FTCircuit circ) { AutoSaveTiff(circ, _f1456_(circ)); }
		private void _f1d40_(FTCircuit circ) { _f1d40_(circ, _f1456_(circ)); }
		public void InvalidateAllViews(FTCircuit circ) { InvalidateAllViews(circ, false); }
		public DrawingView ShowCircuitWindow(FTCircuit o_circ, long last_edit_pos) { return ShowCircuitWindow(o_circ, last_edit_pos, true); }
	}
}
namespace FluidTools
{
	/// <summary>
	/// MainFrame.RecentFiles.cs's names for members that stand under other names (same parameter lists): the browse folder, the
	/// file load (OpenDocument), a drawing's project, the part selection (OpenPartPicker) and the insertion of chosen parts (_f1ea8_).
	/// </summary>
	public partial class MainFrame
	{
		private string UserPath(string ext) { return GetInitialDirectory(ext); }
		private void SetUserPath(string file_name) { SetInitialDirectory(file_name); }
		private DrawingView OpenLibraryOrProject(string file_name, out bool is_dki_db, bool show_read_only_warning, bool check_changed_file, FTProject project) { return OpenDocument(file_name, out is_dki_db, show_read_only_warning, check_changed_file, project); }
		private FTProject GetProjectFromModel(FTCircuit circ) { return _f1456_(circ); }
		private bool ShowPartSelection(bool open_zallevia_db, bool b1, bool b2, string sym_name, DrawingView view, string db_name, FTComponent comp, FTComponent link_comp, string key) { return OpenPartPicker(open_zallevia_db, b1, b2, sym_name, view, db_name, comp, link_comp, key); }
		private void InsertPartsFromList(string lang, List<XMLInOut.DkiDbStruct> parts, bool select_drag_move_symbol) { _f1ea8_(lang, parts, select_drag_move_symbol); }

		/// <summary>The data of a window's entry in the ribbon's window lists (MainFrame.RecentFiles.cs, MainFrame.RibbonMenuState.cs): its caption, its drawing's id and the window's id.</summary>
		public class OpenPassedFileTransfer
		{
			public string Caption;
			public long CircuitID;
			public long WindowID;
			public OpenPassedFileTransfer(string caption, long circuit_id, long window_id) { Caption = caption; CircuitID = circuit_id; WindowID = window_id; }
			public override string ToString() { return Caption; }
		}
	}
}
