using System.Collections.Generic;

using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// Names the drawing window's pieces use for its methods that stand in the other pieces under another name
	/// (matched by their full parameter list, or by their place: the obfuscated names follow the declaration order, e.g.
	/// DrawingView.Tools.cs SetPermanentMode.._f100f_ SetTerminalSettings after its ten fields _f1005_.._f100e_, the tools _f1010_..
	/// _f1026_ in the order the Draw menu starts them, DrawingView.cs _fe67_.._fe6c_ up to _fe6d_); each one hands its call on
	/// unchanged.
	/// </summary>
	public partial class DrawingView
	{
		private FTConnector _ff5e_(double x, double y, bool flag1, bool flag2, FTObject.SymbolType type = FTObject.SymbolType.NA) { return FindConnector(x, y, flag1, flag2, type); }
		private void _f1067_(FTConnector con) { OpenConnectorPropsDlg(con); }
		private bool AutoConnectComponents() { return AddNewWires(); }
		private bool _f106f_(bool check_only) { return ReverseLinkedLines(check_only); }

		// DrawingView.Tools.cs: the tools.
		public void _f100f_(string terminal_designation, string next_terminal_designation, bool option1, bool option2, bool option3, int terminal_layer, bool option4, bool option5, bool option6, int terminal_level)
		{
			SetTerminalSettings(terminal_designation, next_terminal_designation, option1, option2, option3, terminal_layer, option4, option5, option6, terminal_level);
		}
		public void _f1010_(FTObject.SymbolType type, bool permanent_mode) { ActivateTypedToolA(type, permanent_mode); }
		public void _f1011_() { ActivateToolA(); }
		public void _f1012_() { ActivateToolB(); }
		public void _f1013_() { ActivatePolyLineTool(); }
		public void _f1014_() { ActivateRectangleTool(); }
		public void _f1015_() { ActivateCircleTool(); }
		public void _f1016_() { ActivateEllipseTool(); }
		public void _f1017_() { ActivateTextTool(); }
		public void _f1019_() { ActivateToolD(); }
		public void _f101a_() { ActivateToolE(); }
		public void _f101b_() { ActivateToolF(); }
		public void _f101c_() { ActivateToolG(); }
		public void _f101d_() { ActivateToolH(); }
		public void _f101e_() { ActivateFlexListTool(); }
		public void _f101f_() { ActivateTableTool(); }
		public void _f1020_(ValdeVan.FluidTools.FlexList.Base.FlexListDefinition pos_flex_list) { ActivatePositionListTool(pos_flex_list); }
		public void _f1021_() { ActivateImageTool(); }
		public void _f1022_() { ActivateToolI(); }
		public void _f1023_() { ActivateToolJ(); }
		public void _f1024_() { ActivateToolK(); }
		public void _f1025_() { ActivateToolL(); }
		public void _f1026_() { ActivateToolM(); }
		public bool _f1042_() { return IsToolGroupActive(); }
		public void _f1047_() { ActivateTypedToolB(); }
		public void _f1047_(FTObject.SymbolType type, bool permanent_mode) { ActivateTypedToolB(type, permanent_mode); }
		public void _f1049_(FTObject.SymbolType type, bool option, bool permanent_mode) { ActivateTypedToolC(type, option, permanent_mode); }
		public void _f104b_() { ActivateToolR(); }
		public void _f104d_() { ActivateToolS(); }
		public bool _f104e_() { return IsToolSActive(); }
		public void _f1050_() { DeleteSelectedConnectors(); }

		// DrawingView.SelectionCommands.cs: edit state and commands on the selection.
		public void _f10e3_() { ResetEditState(); }
		public bool AlignSelection(_f10f4_ type) { return AlignSelectedObjects(type); }
		public bool _f10fd_(double deg) { return RotateSelectedObjects(deg); }
		public bool _f1106_(bool testonly) { return Uncluster(testonly); }

		// DrawingView.PaintHelpers.cs: hit tests.
		private FTLine _ff5a_(double x, double y, out int segment, bool exclude_selected, FTLine exclude_line = null, FTObject.SymbolType type = FTObject.SymbolType.NA)
		{
			return FindLine(x, y, out segment, exclude_selected, exclude_line, type);
		}
		public void _ff61_() { UpdateCircuit(); }
		public void _ff62_() { RevalidateSelection(); }

		// The paint handler (OnPaint paints through it while the shared flag is set) and the circuit view of the main window.
		private void ShowCircuit(FTCircuit circ) { ParentWnd.ShowCircuit(circ); }
		// The table buttons: properties as the pop-up menu's properties item.
		private void TablePropsButton_Click(object sender, System.EventArgs e) { EditReplacementProperties_Click(sender, e); }
		private void _f118a_(bool b1, bool b2, bool b3, bool b4, bool b5, bool b6, string filter, FTCircuit.ComponentList<FTComponent> components,
			List<RenumberItem> drive_components, Dictionary<long, FTComponent> component_dictionary, List<FTLine> skipped_lines, List<RenumberItem> line_components,
			Dictionary<long, FTLine> line_dictionary)
		{
			CollectSelectableObjects(b1, b2, b3, b4, b5, b6, filter, components, drive_components, component_dictionary, skipped_lines, line_components, line_dictionary);
		}

		// The main window's names (MainFrame.ChildWindowsAndZoom.cs: new window, zoom box): the drawing the window shows, its number
		// (the ":n" SetCaption adds), the flag set while Show runs, the zoom limits.
		public FTCircuit document { get { return _fdac_; } }
		public FTCircuit Model { get { return _fdac_; } }
		public int window_no { get { return _fe52_; } set { _fe52_ = value; } }
		public bool suppress_activation { get { return _fdcf_; } set { _fdcf_ = value; } }
		public double minScale { get { return _fdad_; } }
		public double maxScale { get { return _fdae_; } }
		/// <summary>The first view of a new window, as the main window sets it when it opens a drawing (MainFrame.SaveAndReload.cs).</summary>
		public void InitializeView()
		{
			if (ParentWnd._f1aa9_._f25a7_ && _fdb9_)
				FitToWindow(1d);
			else
				ZoomToActualSize();
		}
		/// <summary>The view's second command of the main window (MainFrame.KeysAndViews.cs, beside _f1106_ = Uncluster): forming a cluster.</summary>
		public bool _f1107_(bool testonly) { return FormCluster(testonly, false); }
		/// <summary>MainFrame.CircuitWorker.cs passes the table cell's position as a point.</summary>
		internal void _ffdc_(System.Drawing.Point p, System.Windows.Forms.Panel panel, bool enter_next_table_edit_cell = false) { _ffdc_(p.X, p.Y, panel, enter_next_table_edit_cell); }
		// The paint code's names for the text box (_fe22_) and picture (_fe24_) under the mouse that it frames as highlighted.
		private FTComponent dragRectangleTo { get { return _fe22_; } }
		private FTComponent dragRectangleFrom { get { return _fe24_; } }
		/// <summary>The main window hands key presses on to the active view (MainFrame.UndoAndClipboard.cs): the view's key press handling.</summary>
		public void FetchKeyPressEvent(object sender, System.Windows.Forms.KeyPressEventArgs e) { _f10db_(sender, e); }
		// The ribbon's zoom bar (MainFrame.HelperClasses.cs): the view's zoom, its scroll offset and the zoom to a factor at a view position.
		public double GetZoom() { return _fdb4_(); }
		public GalriVia.PointD ScrollOffset { get { return _fe60_; } }
		public double SetZoom(double new_zoom, GalriVia.PointD new_offset, bool update_ribbon_zoom_slider) { return SetZoomAndOffset(new_zoom, new_offset, update_ribbon_zoom_slider); }
	}
}
