using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The handler names the drawing window's InitializeComponent (DrawPanelForm.cs) attaches, for handlers the
	/// other pieces hold under another name; each hands its call on unchanged. The context-menu commands are the main
	/// window's commands on the active drawing (the same methods its Edit menu and object browser call).
	/// </summary>
	public partial class DrawingView
	{
		// Fields and helpers under the names the paint handler (DrawingView.Paint.cs) reads them by; each is the one member of its
		// type: the drawing, the edit mode, the drawing step, the drawing cache, and the cursor setter.
		private FTCircuit circuit { get { return _fdac_; } set { _fdac_ = value; } }
		/// <summary>The drawing under the names the main window's readable pieces use.</summary>
		public FTCircuit circ { get { return _fdac_; } }
		public FTCircuit Circuit { get { return _fdac_; } }
		private EditMode editMode { get { return _fdbf_; } set { _fdbf_ = value; } }
		private _fdc1_ drawStep { get { return _fdc7_; } set { _fdc7_ = value; } }
		private GalriVia.DrawingCache global_drawing_cache { get { return _fea4_; } }
		private void SetPanelCursor(Cursor cursor) { ApplyCursor(cursor); }
		private void SetPanelCursor(_ff46_ edge_type) { ApplyCursor(edge_type); }

		// The other fields the paint handler reads under their own names: the hover state of _ffdc_ (connector, line and
		// segment, component, table edge, text box, edge and polyline point/segment under the pointer), the line drawn from
		// _fe0d_ and the end dragged (_fe0e_), the drawing points and polyline corners, the area rectangle _fdba_, the snap
		// guides, the pasted objects, the pending component and tool kind with its connector ids, and the view flags.
		private PointD draw_point1 { get { return _fdc3_; } set { _fdc3_ = value; } }
		private List<PointD> polyline_points { get { return _fdc6_; } }
		private Rectangle selectionRect { get { return _fdba_; } }
		private ArrayList horizontalGuides { get { return _fdbd_; } }
		private ArrayList verticalGuides { get { return _fdbe_; } }
		private FTConnector highlighted_con { get { return _fe0f_; } }
		private FTConnector highlighted_con_end { get { return _fe0d_; } }
		private FTConnector highlighted_con_target { get { return _fe0e_; } }
		private FTLine highlighted_line { get { return _fe10_; } }
		private int highlighted_segment { get { return _fe11_; } }
		private int highlighted_segment2 { get { return _fe16_; } }
		private FTComponent highlighted_comp { get { return _fe17_; } }
		private FTComponent highlighted_text_block { get { return _fe22_; } }
		private bool text_edit_locked { get { return _fe19_; } }
		private FTComponent selectedBreak { get { return _fe1d_; } }
		private ValdeVan.FluidTools.Table.Base.Table2D.PointOnEdgeResult breakEdgeResult { get { return _fe1e_; } }
		private _ff46_ hoverHandle { get { return _fe26_; } }
		private int hoverPointIndex { get { return _fe27_; } }
		private int hoverSegmentIndex { get { return _fe28_; } }
		private bool dragInProgress { get { return _fdb7_; } }
		private FTCircuit.ComponentList<FTComponent> resizeComponet { get { return _fdb5_; } }
		private Point scrollOffset { get { return _fe61_; } }
		private bool snapIndicatorEnabled { get { return _fe43_; } }
		private bool pageOrigin { get { return _fe45_; } }
		private bool pageSize { get { return _fe44_; } }
		private bool paintSuspended { get { return _fdcf_; } }
		private int redrawMode { get { return (int)_fdce_; } }
		private long debugPointSettings { get { return _fdd4_; } }
		private long connector1ID { get { return _fdc4_; } }
		private long componentID { get { return _fdc5_; } }
		private FTComponent.MeasuringChannelInfo.MeasuringChannel connectionKind { get { return _fdcb_; } }
		private ToolTip measureToolTip { get { return _f11f0_; } }
		private static IFormatProvider numberFormat { get { return _f138_; } }

		// The cursors _fe91_ loads, by their files.
		private Cursor cursorConnect { get { return _fe2b_; } }
		private Cursor cursorLineEdit { get { return _fe2c_; } }
		private Cursor cursorConnector { get { return _fe2d_; } }
		private Cursor cursorConnectAllowed { get { return _fe2e_; } }
		private Cursor cursorForbidden { get { return _fe2f_; } }
		private Cursor cursorResize { get { return _fe30_; } }
		private Cursor cursorMovePoint { get { return _fe31_; } }
		private Cursor cursorDrop { get { return _fe33_; } }
		private Cursor cursorMagnifier { get { return _fe34_; } }
		private Cursor cursorAddPoint { get { return _fe3c_; } }
		private Cursor cursorRemovePoint { get { return _fe3d_; } }
		private Cursor cursorPick { get { return _fe48_; } }
		private Cursor cursorTextEdit { get { return Cursors.IBeam; } }
		private Cursor customCursor { get { return _fe63_; } }

		// The paint handler's names for the helpers of DrawingView.PageNavigation.cs, DrawingView.PaintHelpers.cs, DrawingView.Tools.cs and DrawingView.NewLines.cs.
		private bool IsComponentVisible(FTComponent comp) { return _feca_(comp); }
		private bool IsConnectorAllowed(FTConnector con) { return CanConnect(con); }
		private bool IsComponentConnectMode() { return IsComponentToolActive(); }
		private bool IsLineConnectMode() { return IsToolGroupActive(); }
		private FTConnector FindConnectorAtLine(PointD point, FTLine line) { return GetNearerConnector(point, line); }
		private Point DrawSnapIndicator(Graphics g, Point offset, PointD draw_point) { return DrawCrossMarker(g, offset, draw_point); }
		private void SetValveGroupPicture(object layer_cache, FTComponent c, int layer, string picture, double pressure) { ApplyLinePicture(layer_cache, c, layer, picture, pressure); }
		private static void ApplyLayerState(FTComponent c, double value, int layer, double center_x, double center_y) { DrawSignalIndicator(c, value, layer, center_x, center_y); }
		// The area rectangle is shown where the drawing takes edits (as the release checks them).
		private bool IsSelectionAllowed() { return !_fdac_._f14_ && (_fdac_._f26b1_.pageFormat & _f34b1_.WBT_NOEDIT) == 0; }
		private void UpdateStatusText() { }
		private void UpdateHoverInfo() { }

		// The connector rings of the drawing, worked out on the paint handler's worker thread.
		private void ComputeDebugPoints(object state)
		{
			object[] args = (object[])state;
			Dictionary<int, List<Point>> points1 = (Dictionary<int, List<Point>>)args[1];
			Dictionary<int, List<Point>> points2 = (Dictionary<int, List<Point>>)args[2];
			Dictionary<int, List<Point>> points3 = (Dictionary<int, List<Point>>)args[3];
			Dictionary<int, List<Point>> points4 = (Dictionary<int, List<Point>>)args[4];
			bool[] finished = (bool[])args[5];
			((FTCircuit)args[0]).FindWireCrossings(_fdd4_, ref points1, ref points2, ref points3, ref points4, ref finished[0]);
		}

		// The two tool tips under the designer's names.
		private ToolTip toolTip1 { get { return _f11ef_; } set { _f11ef_ = value; } }
		private ToolTip toolTip2 { get { return _f11f0_; } set { _f11f0_ = value; } }

		private void DrawPanelForm_Load(object sender, EventArgs e) { _fe91_(sender, e); }
		private void DrawPanelForm_Shown(object sender, EventArgs e) { MaximizeIfRequested(sender, e); }
		private void DrawPanelForm_Activated(object sender, EventArgs e) { View_Activated(sender, e); }
		private void DrawPanelForm_Deactivate(object sender, EventArgs e) { View_Deactivate(sender, e); }
		private void DrawPanelForm_FormClosing(object sender, FormClosingEventArgs e) { _ff67_(sender, e); }
		private void DrawPanelForm_FormClosed(object sender, FormClosedEventArgs e) { _ff68_(sender, e); }
		private void DrawPanelForm_Resize(object sender, EventArgs e) { UpdateRulersAndPageDividers(); }
		private void DrawPanel_Resize(object sender, EventArgs e) { DrawPanel_Changed(sender, e); }
		private void DrawPanel_MouseUp(object sender, MouseEventArgs e) { _f1073_(sender, e); }

		// Keys pressed on the page buttons and dividers act on the drawing.
		private void Navigation_KeyDown(object sender, KeyEventArgs e) { DrawPanel_KeyDown(sender, e); }
		private void Navigation_KeyUp(object sender, KeyEventArgs e) { DrawPanel_KeyUp(sender, e); }
		private void Navigation_KeyPress(object sender, KeyPressEventArgs e) { DrawPanel_KeyPress(sender, e); }
		private void Navigation_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) { DrawPanel_PreviewKeyDown(sender, e); }

		private void buttonFirst_Click(object sender, EventArgs e) { _fea1_(sender, e); }
		private void buttonPrev_Click(object sender, EventArgs e) { _fb_(sender, e); }
		private void buttonNext_Click(object sender, EventArgs e) { _fc_(sender, e); }
		private void buttonLast_Click(object sender, EventArgs e) { _fea2_(sender, e); }
		private void toolStripButtonDividerProps_Click(object sender, EventArgs e) { PageDivider_Click(sender, e); }

		private void contextMenuComponent_Opening(object sender, CancelEventArgs e) { _f1134_(sender, e); }
		private void contextMenuComponent_Closed(object sender, ToolStripDropDownClosedEventArgs e) { _f114c_(sender, e); }
		private void contextMenuStripPopup_Opening(object sender, CancelEventArgs e) { ContextMenuStripPopup_Opening(sender, e); }
		private void toolStripMenuItemEdit_Click(object sender, EventArgs e) { PopupItem_Click(sender, e); }
		private void toolStripMenuItemScale_Click(object sender, EventArgs e) { EditReplacementMacro_Click(sender, e); }
		private void toolStripMenuItemRotate_Click(object sender, EventArgs e) { EditReplacementMacroAlternative_Click(sender, e); }
		private void toolStripMenuItemProperties_Click(object sender, EventArgs e) { EditReplacementProperties_Click(sender, e); }
		private void toolStripMenuItemGotoTarget_Click(object sender, EventArgs e) { GotoTarget_Click(sender, e); }
		private void toolStripMenuItemExport_Click(object sender, EventArgs e) { ExportPartsList_Click(sender, e); }
		private void toolStripMenuItemSendToWebBasket_Click(object sender, EventArgs e) { AddToWebBasket_Click(sender, e); }
		private void toolStripMenuItemReverseDirection_Click(object sender, EventArgs e) { ReverseDirection_Click(sender, e); }

		private void ContextMenuCompDescr_Click(object sender, EventArgs e) { OnContextMenuItemCompDescription_Click(sender, e); }
		private void ContextMenuClusterContacts_Click(object sender, EventArgs e) { OnContextMenuClusterContacts_Click(sender, e); }
		private void ContextMenuAnchorObject_Click(object sender, EventArgs e) { AnchorText_Click(sender, e); }
		private void ContextMenuRemoveAnchor_Click(object sender, EventArgs e) { RemoveAnchor_Click(sender, e); }
		private void ContextMenuDeleteConnector_Click(object sender, EventArgs e) { RefreshViews_Click(sender, e); }

		private void ContextMenuCut_Click(object sender, EventArgs e) { ParentWnd.CutSelection(_fdac_); }
		private void ContextMenuCopy_Click(object sender, EventArgs e) { ParentWnd.CopySelectionToClipboard(_fdac_); }
		private void ContextMenuPaste_Click(object sender, EventArgs e) { ParentWnd.MenuItemPaste_Click(sender, e); }
		private void ContextMenuDelete_Click(object sender, EventArgs e) { ParentWnd.DeleteSelection(_fdac_); }
		private void ContextMenuProperties_Click(object sender, EventArgs e) { ParentWnd.MenuItemProperties_Click(sender, e); }
		private void ContextMenuGroup_Click(object sender, EventArgs e) { ParentWnd.MenuItemGroup_Click(sender, e); }
		private void ContextMenuUngroup_Click(object sender, EventArgs e) { ParentWnd.MenuItemUngroup_Click(sender, e); }
		private void ContextMenuMacro_Click(object sender, EventArgs e) { ParentWnd.MenuItemCreateMacro_Click(sender, e); }
		private void ContextMenuAlignL_Click(object sender, EventArgs e) { ParentWnd.MenuItemAlignLeft_Click(sender, e); }
		private void ContextMenuAlignHC_Click(object sender, EventArgs e) { ParentWnd.MenuItemAlignHCenter_Click(sender, e); }
		private void ContextMenuAlignR_Click(object sender, EventArgs e) { ParentWnd.MenuItemAlignRight_Click(sender, e); }
		private void ContextMenuAlignT_Click(object sender, EventArgs e) { ParentWnd.MenuItemAlignTop_Click(sender, e); }
		private void ContextMenuAlignVC_Click(object sender, EventArgs e) { ParentWnd.MenuItemAlignVCenter_Click(sender, e); }
		private void ContextMenuAlignB_Click(object sender, EventArgs e) { ParentWnd.MenuItemAlignBottom_Click(sender, e); }
		private void ContextMenuRotate90_Click(object sender, EventArgs e) { ParentWnd._f1e81_(sender, e); }
		private void ContextMenuRotate180_Click(object sender, EventArgs e) { ParentWnd.MenuItemRotate180_Click(sender, e); }
		private void ContextMenuRotate270_Click(object sender, EventArgs e) { ParentWnd._f1e83_(sender, e); }
		private void ContextMenuMirrorH_Click(object sender, EventArgs e) { ParentWnd.MenuItemMirrorHorizontally_Click(sender, e); }
		private void ContextMenuMirrorV_Click(object sender, EventArgs e) { ParentWnd.MenuItemMirrorVertically_Click(sender, e); }
		private void ContextMenuCrossReference_Click(object sender, EventArgs e) { ParentWnd.MenuItemCreateCrossReference_Click(sender, e); }
		private void ContextMenuConfigure_Click(object sender, EventArgs e) { ParentWnd._f1dfd_(sender, e); }
		private void ContextMenuCombineGroup_Click(object sender, EventArgs e) { ParentWnd.OnGenerateInterfaceListsClick(sender, e); }
		private void ContextMenuSetParentObject_Click(object sender, EventArgs e) { SetParentObject(false); }
		private void ContextMenuInsertParentSymbol_Click(object sender, EventArgs e) { EditParentSymbolMapping(false); }
		private void ContextMenuInsertSecondarySymbol_Click(object sender, EventArgs e) { EditSecondarySymbolMapping(false); }
		private void ContextMenuInsertSubSymbol_Click(object sender, EventArgs e) { EditSubSymbolMapping(false); }
		private void ContextMenuSplitGroup_Click(object sender, EventArgs e) { ParentWnd.SplitObjects_Click(sender, e); }
		private void ContextMenuGotoPage_Click(object sender, EventArgs e) { }

		// The line menu: straight or orthogonal routing is the lines' _f3525_ flag (the property dialog's "straight
		// connection line"), set and cleared by the two handlers of DrawingView.cs; the format brush of DrawingView.cs: the selected
		// line's properties taken over for the next lines drawn, and the brush switched on and off.
		private void ContextMenuStraightLine_Click(object sender, EventArgs e) { OnContextMenuClusterContacts_Click(sender, e); }
		private void ContextMenuOrthogonalLine_Click(object sender, EventArgs e) { ContextMenuUnclusterContacts_Click(sender, e); }
		private void ContextMenuSetAsDefault_Click(object sender, EventArgs e) { OnContextMenuItemCustomUserText_Click(sender, e); }
		private void ContextMenuApplyDefaultProps_Click(object sender, EventArgs e) { OnContextMenuItemCompDescription_Click(sender, e); }

		// The line and connector menus are set up as the component menu is (_f1134_).
		private void contextMenuStripLine_Opening(object sender, CancelEventArgs e)
		{
			ParentWnd._f1aeb_(true);
			SharedResources.TranslateControls(contextMenuStripLine.Items);
		}

		private void contextMenuStripConnector_Opening(object sender, CancelEventArgs e)
		{
			ParentWnd._f1aeb_(true);
			SharedResources.TranslateControls(contextMenuStripConnector.Items);
		}

		private void contextMenuStripPopup_MouseLeave(object sender, EventArgs e)
		{
		}

		// Deletes the object the single selected text refers to (enabled by _f1134_ when the main window finds it).
		private void ContextMenuItemDeleteReferredMainObjects_Click(object sender, EventArgs e) { ParentWnd._f1d1d_(_fdac_, _fdac_._f3316_(-1)); }

		/// <summary>
		/// Goto object (_f1134_ builds the items, Tag = the object's id): shows the object's drawing and selects the object.
		/// </summary>
		private void MenuItemGotoObject_Click(object sender, EventArgs e)
		{
			try
			{
				ToolStripMenuItem item = sender as ToolStripMenuItem;
				if (item == null || !(item.Tag is long))
					return;
				FTCircuit circ;
				FTComponent comp = FindComponent((long)item.Tag, out circ);
				if (comp == null || circ == null)
					return;
				if (circ != _fdac_)
					ShowCircuit(circ);
				circ._ff61_();
				comp._f353b_(FTComponent.ComponentGraphics.DrawState.Selected, ParentWnd._f1a58_, ParentWnd._f1a56_, circ.DrawingLayers.currentLayer, false);
				ParentWnd.InvalidateAllViews(circ, false);
				ParentWnd._f1aeb_();
			}
			catch { }
		}

		private void _f110a_(object sender, EventArgs e)
		{
		}
	}
}
