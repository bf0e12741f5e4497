using System;
using System.ComponentModel;
using System.Windows.Forms;

using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The handler names the drawing window's InitializeComponent (EvviVan/DrawPanelForm.cs) attaches, for handlers the
	/// other pieces hold under another name; each hands its call on unchanged. The context-menu commands are the main
	/// window's commands on the active drawing (the same methods its Edit menu and object browser call).
	/// </summary>
	public partial class _c95_
	{
		// Fields and helpers under the names the paint handler (_c95_.4.cs) reads them by; each is the one member of its
		// type: the drawing, the edit mode, the drawing step, the drawing cache, and the cursor setter.
		private FTCircuit circuit { get { return _fdac_; } set { _fdac_ = value; } }
		private EditMode editMode { get { return _fdbf_; } set { _fdbf_ = value; } }
		private _fdc1_ drawStep { get { return _fdc7_; } set { _fdc7_ = value; } }
		private GalriVia._c1d2_ global_drawing_cache { get { return _fea4_; } }
		private void SetPanelCursor(Cursor cursor) { _fe97_(cursor); }

		// The two tool tips under the designer's names.
		private ToolTip toolTip1 { get { return _f11ef_; } set { _f11ef_ = value; } }
		private ToolTip toolTip2 { get { return _f11f0_; } set { _f11f0_ = value; } }

		private void DrawPanelForm_Load(object sender, EventArgs e) { _fe91_(sender, e); }
		private void DrawPanelForm_Shown(object sender, EventArgs e) { MaximizeIfRequested(sender, e); }
		private void DrawPanelForm_Activated(object sender, EventArgs e) { View_Activated(sender, e); }
		private void DrawPanelForm_Deactivate(object sender, EventArgs e) { View_Deactivate(sender, e); }
		private void DrawPanelForm_FormClosing(object sender, FormClosingEventArgs e) { _ff67_(sender, e); }
		private void DrawPanelForm_FormClosed(object sender, FormClosedEventArgs e) { _ff68_(sender, e); }
		private void DrawPanelForm_Resize(object sender, EventArgs e) { _fe98_(); }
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
		private void ContextMenuDeleteConnector_Click(object sender, EventArgs e) { DeleteSelectedConnectors(); }

		private void ContextMenuCut_Click(object sender, EventArgs e) { ParentWnd._f1d14_(_fdac_); }
		private void ContextMenuCopy_Click(object sender, EventArgs e) { ParentWnd._f1d32_(_fdac_); }
		private void ContextMenuPaste_Click(object sender, EventArgs e) { ParentWnd._f143e_(sender, e); }
		private void ContextMenuDelete_Click(object sender, EventArgs e) { ParentWnd._f1d17_(_fdac_); }
		private void ContextMenuProperties_Click(object sender, EventArgs e) { ParentWnd.MenuItemProperties_Click(sender, e); }
		private void ContextMenuGroup_Click(object sender, EventArgs e) { ParentWnd._f1df9_(sender, e); }
		private void ContextMenuUngroup_Click(object sender, EventArgs e) { ParentWnd._f1dfa_(sender, e); }
		private void ContextMenuMacro_Click(object sender, EventArgs e) { ParentWnd._f1dfb_(sender, e); }
		private void ContextMenuAlignL_Click(object sender, EventArgs e) { ParentWnd._f1df3_(sender, e); }
		private void ContextMenuAlignHC_Click(object sender, EventArgs e) { ParentWnd._f1df4_(sender, e); }
		private void ContextMenuAlignR_Click(object sender, EventArgs e) { ParentWnd._f1df5_(sender, e); }
		private void ContextMenuAlignT_Click(object sender, EventArgs e) { ParentWnd._f1df6_(sender, e); }
		private void ContextMenuAlignVC_Click(object sender, EventArgs e) { ParentWnd._f1df7_(sender, e); }
		private void ContextMenuAlignB_Click(object sender, EventArgs e) { ParentWnd._f1df8_(sender, e); }
		private void ContextMenuRotate90_Click(object sender, EventArgs e) { ParentWnd._f1e81_(sender, e); }
		private void ContextMenuRotate180_Click(object sender, EventArgs e) { ParentWnd._f1e82_(sender, e); }
		private void ContextMenuRotate270_Click(object sender, EventArgs e) { ParentWnd._f1e83_(sender, e); }
		private void ContextMenuMirrorH_Click(object sender, EventArgs e) { ParentWnd._f1e46_(sender, e); }
		private void ContextMenuMirrorV_Click(object sender, EventArgs e) { ParentWnd._f1e47_(sender, e); }
	}
}
