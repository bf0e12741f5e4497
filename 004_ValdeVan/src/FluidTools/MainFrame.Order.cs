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
	/// names around it (e.g. MainFrame.6.cs: IsLicenseExpired = _f1c2b_ ... RenewSubscriptions = _f1c3f_ ...
	/// FillInsertFromCustomDBMenu = _f1c56_ ... SetInitialDirectory = _f1c5e_), and each pairing was checked against
	/// the callers (argument list, result and what the call site does). Each one hands its call on unchanged.
	/// </summary>
	public partial class MainFrame
	{
		// MainFrame.2.cs
		public bool _f1a5a_(FTCircuit._f2dca_ types) { return HasSpecialElements(types); }
		public void _f1a5b_(FTCircuit._f2dca_ types) { SetSpecialElements(types); }
		public void _f1a5c_(FTCircuit._f2dca_ types) { AddSpecialElements(types); }
		public void _f1a5d_(FTCircuit._f2dca_ types) { RemoveSpecialElements(types); }
		/// <summary>The current project (the project views set it).</summary>
		public FTProject _f1a5f_ { get { return CurrentProject; } set { CurrentProject = value; } }
		public void _f1a61_() { UpdateNestedProjectDocuments(); }
		public bool _f1a79_(bool auto_download, bool runAsync, out bool failed) { return CheckForUpdates(auto_download, runAsync, out failed); }
		public bool _f1a79_(bool auto_download, bool runAsync, out bool updateFlag, out bool failed) { return CheckForUpdates(auto_download, runAsync, out updateFlag, out failed); }
		public void _f1abe_(FTConnector con) { FocusConnector(con); }
		public void _f1abf_(FTLine line) { FocusLine(line); }

		// MainFrame.4.cs
		private void _f1b20_(string ribbonConfiguration) { LoadRibbonMenuMapping(ribbonConfiguration); }
		public bool _f1b26_ { get { return HasShortcutMapping; } }
		public bool _f1b27_(Keys key) { return IsShortcutKey(key); }
		public bool _f1b28_(Keys key) { return ProcessKey(key); }
		public void _f1b29_(FTCircuit circ) { UpdateWorkingArea(circ); }
		public void _f1b2a_(FTProject prj) { UpdateProjectView(prj); }
		public List<_c95_> _f1b2b_(FTCircuit circ) { return GetViews(circ); }
		public void _f1b2d_() { RefreshAllViews(); }

		// MainFrame.6.cs
		private void _f1c1a_(object sender, RunWorkerCompletedEventArgs e) { IntegrityCheckCompleted(sender, e); }
		private void _f1c1b_(object sender, DoWorkEventArgs e) { IntegrityCheckDoWork(sender, e); }
		private static string _f1c1e_(int minutes) { return FormatSessionExpiryMessage(minutes); }
		private static void _f1c1f_(string file) { TrackOldestHeaderDate(file); }
		private static void _f1c22_(string path) { TryDeleteFile(path); }
		private static void _f1c23_(string file) { ConvertDatabaseFile(file); }
		private static bool _f1c2b_(GalriVia._c273_._f45f9_ lic) { return IsLicenseExpired(lic); }
		private static int _f1c33_() { return GetSecondsUntilExpiration(); }
		private int _f1c3f_(Form parent, out string[] ticketList) { return RenewSubscriptions(parent, out ticketList); }
		public void _f1c56_() { FillInsertFromCustomDBMenu(); }
		public void _f1c57_() { UpdateSharedResources(); }
		public void _f1c58_() { DeleteTemporaryImportProjects(); }
		private void _f1c59_() { DeleteRecoveryFiles(); }
		private void _f1c5a_() { RecoverFiles(); }
		private void _f1c5b_() { SaveRecoveryFile(); }
		private void _f1c5c_() { RecreateLibraryWindow(); }
		public string _f1c5d_(string ext) { return GetInitialDirectory(ext); }
		public void _f1c5e_(string file) { SetInitialDirectory(file); }

		// MainFrame.7.cs
		private bool _f1c71_(string filename, bool remove_item) { return AddRemoveLRUItem(filename, remove_item); }

		// MainFrame.10.cs
		public string _f1d04_(string prefix, string ext, string dir, bool random_filename, List<string> dont_check) { return UniqueFileName(prefix, ext, dir, random_filename, dont_check); }
		public string _f1d05_(string prefix, string dir) { return UniqueFileName(prefix, dir); }
		public static string _f1d06_(string path) { return ResolveUserDir(path); }

		// EvviVan/MainFrame.3.cs, .6.cs, .7.cs, .10.cs, .11.cs
		public bool _f1c97_(MouseEventArgs e) { return ZoomChildFormOnMouseWheel(e); }
		public void _f1dd6_(FTProject Project, FTTreeNode node, string selected_row, _c13c_._f14ff_ selected_tab, Form ParentDlg) { OpenNodeProps(Project, node, selected_row, selected_tab, ParentDlg); }
		public void _f1dd6_(FTProject Project, FTTreeNode node) { OpenNodeProps(Project, node); }
		public void _f1dd6_(FTProject Project, FTTreeNode node, string selected_row) { OpenNodeProps(Project, node, selected_row); }
		private bool _f1dff_(FTCircuit circ, FTProject Project, FTComponent main_comp, FTCircuit v_circ, FTComponent v_comp, string a, string b, string c) { return ReplaceComponentPart(circ, Project, main_comp, v_circ, v_comp, a, b, c); }
		private void _f1f4d_(FTProject Project, FTCircuit._c162_<FTComponent> comps, FTComponent comp) { CreateAutoSymbols(Project, comps, comp); }
		private static int _f1f4f_(FTCircuit._c162_<FTComponent> comp_copy) { return CountMutiplePropertyFormat(comp_copy); }
		private static FTComponent _f1f50_(FTComponent comp, DesignationFormat c_fmt, FTComponent global_object) { return InsertDetailedDesignation(comp, c_fmt, global_object); }
		public bool _f1f54_(FTProject Project) { return SaveProjectAndRemoveCircuitFiles(Project); }
		private void _f1f55_(FTProject Project, string file_name, bool delete_ori_file) { RemoveCircuitFile(Project, file_name, delete_ori_file); }
		public bool _f1f56_(FTProject Project, bool create_folders, bool prj_is_sym_and_zallevia_lib) { return SaveCircuits(Project, create_folders, prj_is_sym_and_zallevia_lib); }
		private bool _f1f58_(FTCircuit circ) { return ConfirmSaveAsEducational(circ); }
		private void _f1fab_(bool online, bool offline) { ImportShoppingCart(online, offline); }

		// MainFrame.23.cs, .24.cs
		public bool _f1f0c_(Form ParentDlg, _c104_._f24e9_ startPage, ValdeVan.FluidTools.Config.Base.Options.IOption option) { return EditOptions(ParentDlg, startPage, option); }
		private List<_sc_> _f1f35_(string file_name) { return ReadPartList(file_name); }
		private List<_sc_> _f1f35_(string file_name, out string list_name) { return ReadPartList(file_name, out list_name); }

		// MainFrame.CreateRibbon380.cs, .32.cs, .33.cs, .34.cs
		private void _f27c8_() { UpdateRibbonControlGroup(); }
		private bool _f27d3_() { return CheckAndConvertPopupMenuItems(); }
		private void _f27d4_(RenlaRix.RibbonAndStatusBar r) { UpdateRibbonMenusCheckStateInTime(r); }
		private void _f27d5_(object sender, string editIdent) { UpdateRibbonTileView_Handling(sender, editIdent); }
		private void _f27d6_() { SetupRibbon(); }
		private string _f27da_(bool custom_if_exist) { return ReadRibbonDefinition(custom_if_exist); }
		private int _f27dd_(string rib) { return GetRibbonVersion(rib); }
		private Dictionary<string, string> _f27de_() { return GetRibbonTranslations(); }
		private void _f27e4_(string RibbonConfig) { MigrateRibbonConfig(RibbonConfig); }
	}
}

namespace FluidTools
{
	/// <summary>
	/// The start's steps (MainFrame.5.cs, the load handler) and their fields, under the names the start calls them by.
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
		private GalriVia.AdoDb._s15_[] _f1b7c_;
		/// <summary>The session licence of the older RLA protocol; nothing in this version opens one.</summary>
		private RLA _f1b7f_;
		/// <summary>The document the menu preview tool tip shows (a file name or a drawing).</summary>
		private object _f1c7f_;

		private void _f1c48_() { WriteLicenseInfoFile(); }
		private void _f1c49_() { EnableMenuEntries(); }
		private void _f1c4c_() { LoadCustomDatabaseLibraries(); }
		private void _f1c69_() { InitFormSizeLocation(); }
		private void _f1c6a_() { InitializeToolstripZoom(); }
		private void _f1c6f_() { AddDocumentMenuItemsLRU(); }
		private bool _f1c76_(string filename) { return AddRemoveLRUItem_Prj(filename); }
		private void _f1c79_() { AddDocumentMenuItemsLRUPjt(); }
		private void _f1c7a_() { AddDocumentMenuItemsLRUPrj(); }
		private void _f1b22_() { InitDevExpressUI(); }
		private void _f1b70_(object sender, EventArgs e) { UserToolButton_Click(sender, e); }
		private void _f1b71_() { TranslateMainFrame(); }
		private void _f1a22_() { BeforeLicenseCheck(); }
		private void _f1a23_() { ApplyToolStripRenderMode(); }
		private void _f1b7a_() { RegisterHelpAnchorAliases(); }
		private void _f1b57_() { NotifyUserActivity(); }
		private void _f133f_() { RefreshUnits(); }
		public void _f1dce_() { ToggleProjectView(); }
		private void _f205f_() { toolStripTriConStyles_load(); }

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
		/// Opens the files another start of the program passed on (Program writes them under RegKeyOpenPassedFiles as
		/// File1, File2 ... and brings this window to the front): each is opened as a file given on the command line,
		/// and the list is cleared.
		/// </summary>
		private void _f1b6d_()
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
					_c95_ pg = _f1d68_(file, out mdiserver, false, false, null);
					if (pg != null)
						pg.BringToFront();
				}
				catch { }
			}
		}
	}
}
