using System;
using System.ComponentModel;
using System.Windows.Forms;

using RenlaRix;

namespace FluidTools
{
	/// <summary>
	/// Names the pieces use for handlers and helpers that stand in the other pieces under another name (each one
	/// hands its call on unchanged), and the fields the constructor and the pieces use that no file declares.
	/// </summary>
	public partial class MainFrame
	{
		/// <summary>
		/// The settings section name also names the user's document folder and the default ribbon file.
		/// </summary>
		private const string _f1a2a_ = FluidDrawAppSetting;
		/// <summary>
		/// The ribbon and its status bar, when the ribbon user interface is on (SetupRibbon reads it in).
		/// </summary>
		public RibbonAndStatusBar _f1a54_;
		/// <summary>
		/// The knowledge base (compat.kb) the start loads; the drawings, readers and writers are made with it.
		/// </summary>
		public GalriVia.FTKB _f132f_ { get { return KnowledgeBase; } set { KnowledgeBase = value; } }
		/// <summary>
		/// The program version, written into the drawings and projects as the version of the program that saved them.
		/// </summary>
		public string _f1a2e_ { get { return Application.ProductVersion; } }
		/// <summary>
		/// The user's customized ribbon file (MigrateRibbonConfig writes it, ReadRibbonDefinition prefers it); its file
		/// name also names the built-in definition resource.
		/// </summary>
		private static string _f1a30_ { get { return menuconfigname; } }
		/// <summary>
		/// Edit menu Cut: cuts the active drawing's selection.
		/// </summary>
		private void MenuItemCut_Click(object sender, EventArgs e)
		{
			if (_f1aca_ != null && _f1aca_._fdac_ != null)
			{
				CutSelection(_f1aca_._fdac_);
				_f1aeb_();
			}
		}
		/// <summary>
		/// Cuts the drawing's selection: copies it to the clipboard (CopySelectionToClipboard), then deletes it (DeleteSelection); both skip
		/// read-only drawings.
		/// </summary>
		public void CutSelection(GalriVia.FTCircuit circ)
		{
			CopySelectionToClipboard(circ);
			DeleteSelection(circ);
		}
		/// <summary>
		/// The command line the program was started with.
		/// </summary>
		private string[] _f1abd_;
		/// <summary>
		/// The permanent generic background workers the constructor makes.
		/// </summary>
		private BackgroundWorker[] _f1a25_;
		/// <summary>
		/// The tool strips that are shown, as the toolbar settings select them.
		/// </summary>
		private ToolStrip[] _f1aa8_;
		/// <summary>
		/// Set by the start: false keeps the splash box out of sight (second instance, or Shift+Ctrl held).
		/// </summary>
		public bool show_splash_screen = true;
		/// <summary>
		/// Number of the last background update job; each new job takes the next one.
		/// </summary>
		private ulong _f1b52_;

		/// <summary>
		/// Set when a line or connector style was picked in a drop-down; the drop-down applies it when it closes.
		/// </summary>
		private bool saveDefaults;

		private DrawingView m_FTView { get { return _f1aca_; } }
		private void _PaintPenStyleMenuIcon(object sender, PaintEventArgs e) { _f2046_(sender, e); }
		private void _PaintLineStartMenuIcon(object sender, PaintEventArgs e) { toolStripLineStart_ItemMenu_Paint(sender, e); }
		private void _PaintLineEndMenuIcon(object sender, PaintEventArgs e) { toolStripLineEnd_ItemMenu_Paint(sender, e); }

		// timer ticks (attached by the load handler)
		private void OnTimerTick(object sender, EventArgs e) { BackgroundTimer_Tick(sender, e); }
		private void _f22a3_(object sender, EventArgs e) { LicenseTimer_Tick(sender, e); }

		// background workers (attached by the load handler and the update check)
		private void _f1f7d_(object sender, DoWorkEventArgs e) { WaitWorker_DoWork(sender, e); }
		private void _f1f80_(object sender, RunWorkerCompletedEventArgs e) { WaitWorker_RunWorkerCompleted(sender, e); }
		private void _f1c27_(object sender, DoWorkEventArgs e) { LicenseSearchDoWork(sender, e); }
		private void _f1c29_(object sender, RunWorkerCompletedEventArgs e) { LicenseSearchCompleted(sender, e); }
		private void _f1c3a_(object sender, DoWorkEventArgs e) { SubscriptionInfoDoWork(sender, e); }
		private void _f1c3b_(object sender, RunWorkerCompletedEventArgs e) { SubscriptionInfoCompleted(sender, e); }

		// menu commands the ribbon and the constructor call by their other name
		private void ToolStripSplitButtonUndo_ButtonClick(object sender, EventArgs e) { ActionUndo_Click(sender, e); }
		private void ToolStripSplitButtonRedo_ButtonClick(object sender, EventArgs e) { ActionRedo_Click(sender, e); }
		private void MenuItemSaveFile_Click(object sender, EventArgs e) { _f1d4c_(sender, e); }
		private void MenuItemCircuitProps_Click(object sender, EventArgs e) { CircuitProps_Click(sender, e); }
		private void MenuItemProjectProps_Click(object sender, EventArgs e) { ProjectProperties_Click(sender, e); }
		private void MenuItemOpenFile_Click(object sender, EventArgs e) { OpenFile_Click(sender, e); }
		private void MenuItemCheckForUpdates_Click(object sender, EventArgs e) { _f20d9_(sender, e); }
		private void MenuItemPagePreview_Click(object sender, EventArgs e) { _f1e59_(sender, e); }

		// helpers the pieces call by another name (matched by their full parameter list)
		public bool _f1d84_(GalriVia.FTProject prj, string file_name, bool flag1, bool flag2) { return SaveProjectAs(prj, file_name, flag1, flag2); }
		public object _f1b88_(object[] args, bool cancel_button, bool topmost, string title) { return RunInBackgroundWithWait(args, cancel_button, topmost, title); }
		private bool _f1f46_(System.Collections.Generic.List<GalriVia.FTComponent.ComponentAttribute> attribs, string attributeId, out string value) { return TryGetAttributeValue(attribs, attributeId, out value); }
		public GalriVia.FTTreeNode NewFolder(GalriVia.FTProject prj, GalriVia.FTTreeNode node, string name, bool update_treeview) { return AddFolder(prj, node, name, update_treeview); }
		private bool EqualRibbonMenuItems(ToolStripMenuItem menu, ref ToolStripMenuItem item) { return FindMenuItem(menu, ref item); }
		public bool _fe71_(GalriVia.FTCircuit circ, bool force_refresh = false) { return UpdatePartsLists(circ, force_refresh); }


		public GalriVia.FTProject _f1456_(GalriVia.FTCircuit circ) { return FindProject(circ); }

		public partial class UserOptions
		{
			// the docking piece's names for the dock sides of the tool windows and for the classic menu switch
			public bool left_to_toolbar { get { return _f233c_; } set { _f233c_ = value; } }
			public bool right_to_toolbar { get { return _f233d_; } set { _f233d_ = value; } }
			public bool left_to_sensorbar { get { return _f2341_; } set { _f2341_ = value; } }
			public bool right_to_sensorbar { get { return _f2342_; } set { _f2342_ = value; } }
			public bool left_to_searchbar { get { return _f25b9_; } set { _f25b9_ = value; } }
			public bool right_to_searchbar { get { return _f25ba_; } set { _f25ba_ = value; } }
			public bool classic_ui { get { return _f257a_; } set { _f257a_ = value; } }
		}
	
		// The status bar texts (MainFrame.ChildWindowsAndZoom.cs, after the field _f1c9e_ the method stores the text in) and the zoom
		// buttons there, in their order: _f1c9f_ UpdateStatus, _f1ca0_ UpdateStatusPN, the drag handlers, the open button,
		// toolStripStatusBarZoomInButton_Click..toolStripStatusBarPrintButton_Click zoom in/out/fit/print, _f1ca8_ UpdateToolbarComboBoxZoom, UpdateToolbarPctZoom UpdateToolbarPctZoom; SetStatusText
		// is UpdateStatus under the drawing window's readable name.
		public string _f1c9f_(string text) { return UpdateStatus(text); }
		public string SetStatusText(string text) { return UpdateStatus(text); }
		// The connector properties of the drawing window (MainFrame.HelpAndDialogs.cs).
		public void _f1067_(GalriVia.FTCircuit circ, GalriVia.FTConnector con) { OpenConnectorConnectionsDlg(circ, con); }
		// The opened-documents menu (MainFrame.RecentFiles.cs, in order after the filler worker backgroundWorkerFiller_DoWork/backgroundWorkerFiller_RunWorkerCompleted, the menu preview
		// tool tip handlers, MainFrame_Activated and Document_MouseEnter).
		public void _f1c87_() { MenuOpenedDocuments_Popup(); }
		// The drawing window under a screen point.
		public DrawingView GetDrawFromPoint(System.Drawing.Point screen_point) { return FindDrawingViewAtPoint(screen_point); }

		// State the drawing windows share: _f1a98_ scale handles (with _f1a99_ rotate, _f1a9a_ polyline points, _f1a9b_
		// table cells), _f1a9e_ the drawing a copy or drag comes from, _f1a9f_ set when it comes from a library,
		// _f1aa0_ a press was registered (the release checks and clears it), _f1aa1_ a pen moved on the drawing,
		// _f1a3d_ bring the window to the front on the next release; the connection line settings of the line dialog
		// (ToggleDrawingTool): _f2005_ the unit of the distance _f2004_, _f2008_.._f200b_ the designation options of its start and end.
		public bool _f1a98_;
		public DrawingView _f1a9e_;
		public bool _f1a9f_;
		public bool _f1aa0_;
		public bool _f1aa1_;
		public bool _f1a3d_;
		public GalriVia.FTUnitLength _f2005_;
		public bool _f2008_, _f2009_, _f200a_, _f200b_;
		// The stages of the licence connector warning (ReloginDialog): the second warning was shown (_f1cb4_), the
		// third (_f1cb5_, after which the drawings take no more edits until the licence is back).
		public static bool _f1cb4_, _f1cb5_;
}
}
// Namespaces that MainFrame's and the drawing window's files import and from which they use no type (declared so that the
// imports resolve; 001's empty TBN48/FTGraphics2D declarations do not reach this assembly).
namespace TBN48 { }
namespace SVGControls { }
namespace DevIncomingData { }
namespace GalriVia.FTGraphics2D { }
