using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Diagnostics;
using ValdeVan.FluidTools.Table.Base;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.FlexList.View;
using ValdeVan.FluidTools.FlexList.Editor;
using ValdeVan.FluidTools.FlexList.DataSource;
using System.Text.RegularExpressions;
using Microsoft.CSharp;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.CodeDom;
using GalriVia;
using System.Text.RegularExpressions;
using System.IO;
using System.Web.Configuration;
using System.Xml.Linq;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using FluidTools;
using GalriVia;
using FluidTools.Interface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Policy;
using System.Security.Authentication;
using System.Threading;
using Microsoft.Identity.Client;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.FlexList.View;
using ValdeVan.FluidTools.FlexList.Editor;
using ValdeVan.FluidTools.FlexList.DataSource;
using ValdeVan.FluidTools.Relay;
using ValdeVan.FluidTools.Table.View;
using ValdeVan.FluidTools.Table.Base;
using ValdeVan.FluidTools.Table.Editor;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Configuration;
using System.Windows.Forms;
using DIDA3.Controller;
using GalriVia;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Configuration;
using System.Windows.Forms;
using System.Xml.Schema;
using CefSharp;
using CefSharp.WinForms;
using DIDA3.Controller;
using GalriVia;
using PartsListCtrl;
using FluidTools.Interface;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System.Diagnostics;

namespace FluidTools
{
	/// <summary>
	/// Zusammenfassung für DrawCtrl.
	/// </summary>
	public partial class DrawingView : Form
	{
		public FTCircuit _fdac_ = null;

		int _fdb1_ = 0;
		int _fdb2_ = 0;
		public double _fdb4_() { return zoom; }
		double zoom = 1.0;
		public double _fdad_ = 0.01;
		public double _fdae_ = 100;
		public double _fdaf_ = 10000;
		public double _fdb0_ = 10000;
		bool _fdb3_ = true;
		private Stopwatch m_Stopwatch = new Stopwatch();

		public bool _fdb6_ { get { return (_fdb5_ != null); } }
		FTCircuit.ComponentList<FTComponent> _fdb5_ = null;

		bool _fdb7_ = false;
		public bool _fdb8_ { get { return (_fdb7_); } }
		public bool _fdb9_ = true;

		EditMode _fdbf_ = EditMode._e13_;
		bool _fdc0_ = false;
		Rectangle _fdba_ = new Rectangle(0, 0, 0, 0);
		Rectangle _fdbb_ = new Rectangle(0, 0, 0, 0);
		RectangleD _fdbc_ = new RectangleD(0, 0, 0, 0);
		PointD _fdc3_;
		ArrayList _fdbd_ = new ArrayList();
		ArrayList _fdbe_ = new ArrayList();
		public FTObject.SymbolType currentSymbolType = FTObject.SymbolType.Pneumatic;

		PointD draw_point2;
		PointD draw_point3;
		PointD draw_point4;
		long _fdc4_;
		long _fdc5_;

		private List<PointD> summarized_list_points = new List<PointD>();
		private Dictionary<FTComponent, int> display_objects_line_segment_index = new Dictionary<FTComponent, int>();

		public long _fdd4_ = -1;
		long connector2ID;
		long connector3ID;

		GlobalTemplateOptionsHandling.TemplateManagementDialogResult _fdc8_;
		Table2D _fdc9_;
		FlexListDefinition _fdca_;
		PackedBinary _f67_;
		FTComponent.MeasuringChannelInfo.MeasuringChannel _fdcb_;
		bool _fdcc_;
		public ViewKind _fdce_;
		Font rulerFont;

		int _fe11_ = -1;
		FTConnector _fe0d_ = null;
		FTConnector _fe0e_ = null;
		FTConnector _fe0f_ = null;
		FTLine _fe10_ = null;
		FTLine auto_move_sel_line = null;
		int _fe15_ = -1;
		int _fe16_ = -1;
		FTComponent _fe17_ = null;
		string _fe18_ = null;
		bool _fe19_ = false;
		string _fe1a_ = null;
		long _fe1b_;
		Point _fe1c_ = new Point(-1, -1);
		FTComponent _fe1d_ = null;
		Table2D.PointOnEdgeResult _fe1e_ = Table2D.PointOnEdgeResult.None;
		Point _fe1f_;
		FTComponent _fe20_ = null;
		FTComponent _fe21_ = null;
		FTComponent _fe22_ = null;
		FTComponent _fe23_ = null;
		FTComponent _fe24_ = null;
		FTComponent _fe25_ = null;
		_ff46_ _fe26_;
		int _fe27_ = -1;
		int _fe28_ = -1;
		FTComponent _fe29_ = null;
		FTComponent _fe2a_ = null;

		_fdc1_ _fdc7_;

		Cursor _fe2b_ = null;
		Cursor _fe2c_ = null;
		Cursor _fe2d_ = null;
		Cursor _fe2e_ = null;
		Cursor _fe2f_ = null;
		Cursor _fe30_ = null;
		Cursor _fe31_ = null;
		Cursor _fe32_ = null;
		Cursor _fe33_ = null;
		Cursor _fe34_ = null;
		Cursor _fe35_ = null;
		Cursor _fe36_ = null;
		Cursor _fe37_ = null;
		Cursor _fe38_ = null;
		Cursor _fe39_ = null;
		Cursor _fe3a_ = null;
		Cursor _fe3b_ = null;
		Cursor _fe3c_ = null;
		Cursor _fe3d_ = null;
		PointD _fe3e_;
		PointD _fe3f_;
		double _fe40_ = 1.0;
		double _fe41_ = 1.0;
		bool _fe42_ = false;
		bool _fe43_ = false;
		public bool _fe44_ = true;
		public bool _fe45_;
		public bool _fe46_ = true;
		public bool _fe47_ = true;
		Cursor _fe48_;
		public int _fe52_ = 1;
		bool _fe53_ = false;
		public PartsListCtrl.PartsListControl partsListCtrl;
		PointD _fe55_ = new GalriVia.PointD(0, 0);
		bool _fe56_ = false;

		ZoomState savedZoomState = new ZoomState();

		Cursor _fe63_;

		PointD last_zoom_mouse_pos;
		Point _fe74_;
		bool _fe75_;

		FTComponent[] _fe89_ = null;

		GalriVia.DrawingCache _fea4_ = new GalriVia.DrawingCache();

		int _febc_;
		double _febe_;
		double _febf_;

		public DateTime _ffd9_ = DateTime.Now;

		bool _ff66_ = false;

		private System.Windows.Forms.Timer popupTimer;
		private Panel popupPanel;
		private Label popupLabel;

		string _f1005_;
		string _f1006_ = "1";
		bool _f1007_ = true;
		string _ffd6_;
		int _f100b_ = 1;
		bool _ffd8_;
		bool _f1008_;
		public bool _f1009_;
		bool _f100c_ = true;
		public bool _f100d_ = true;
		int _f100e_ = 1;
		bool _f100a_;
		bool _f1066_;
		public bool _fdcf_ = false;
		PointD _f1072_;

		Dictionary<string, bool> all_plain_text = new Dictionary<string, bool>();
		private TextBox tableCellTextBox;
		private Panel tableCellPanel;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.ToolTip _f11ef_;
		Point _f11d4_ = new Point(int.MinValue, int.MaxValue);
		private ContextMenuStrip contextMenuComponent;
		private ToolStripMenuItem ContextMenuCut;
		private ToolStripMenuItem ContextMenuCopy;
		private ToolStripMenuItem ContextMenuPaste;
		private ToolStripMenuItem ContextMenuDelete;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem ContextMenuGroup;
		private ToolStripMenuItem ContextMenuMacro;
		private ToolStripMenuItem ContextMenuUngroup;
		private ToolStripMenuItem ContextMenuClusterContacts;
		private ToolStripSeparator toolStripSeparatorSplitGroup;
		private ToolStripMenuItem ContextMenuAlign;
		private ToolStripMenuItem ContextMenuRotate;
		private ToolStripMenuItem ContextMenuProperties;
		private ToolStripMenuItem ContextMenuAlignT;
		private ToolStripMenuItem ContextMenuAlignVC;
		private ToolStripMenuItem ContextMenuAlignB;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem ContextMenuAlignL;
		private ToolStripMenuItem ContextMenuAlignHC;
		private ToolStripMenuItem ContextMenuAlignR;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem ContextMenuRotate90;
		private ToolStripMenuItem ContextMenuRotate180;
		private ToolStripMenuItem ContextMenuRotate270;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripSeparator toolStripSeparatorDeleteReferredMainObjects;
		private ToolStripMenuItem ContextMenuGotoPage;
		private ToolStripMenuItem ContextMenuMirror;
		private ToolStripMenuItem ContextMenuMirrorH;
		private ToolStripMenuItem ContextMenuMirrorV;
		private ToolStripMenuItem ContextMenuCrossReference;
		private ToolStripMenuItem ContextMenuAddToUserDb;
		private Panel RulerH;
		private DrawingPanel DrawPanel;
		private Panel RulerV;
		private Panel SplitterPanelH;
		private FTControls.PageSplitter pageSplitterH;
		private Panel SplitterPanelV;
		private FTControls.PageSplitter pageSplitterV;
		private Panel panelCorner;
		private ToolStrip toolStripDividerCorner;
		private ToolStripButton toolStripButtonDividerProps;
		private Button buttonNext;
		private Button buttonPrev;
		private Panel panelPageList;
		private Label labelTablePages;
		private Button buttonLast;
		private Button buttonFirst;
		private ToolStripSeparator toolStripSeparatorDeleteConnector;
		private ToolStripMenuItem ContextMenuDeleteConnector;
		private ToolStripMenuItem ContextMenuItemGotoObject;
		private ToolStripMenuItem ContextMenuItemDeleteReferredMainObjects;
		private ToolStripMenuItem ContextMenuItemInsertCrossReference;
		private Panel DidaTreeViewPanel;
		private ImageList imageList1;
		private Splitter Splitter;
		private ContextMenuStrip contextMenuStripLine;
		private ToolStripMenuItem ContextMenuCutLine;
		private ToolStripMenuItem ContextMenuCopyLine;
		private ToolStripMenuItem ContextMenuPasteLine;
		private ToolStripMenuItem ContextMenuDeleteLine;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem ContextMenuStraightLine;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripSeparator toolStripSeparatorSetAsDefault;
		private ToolStripMenuItem ContextMenuPropertiesLine;
		private ToolStripMenuItem ContextMenuOrthogonalLine;
		private ToolStripMenuItem ContextMenuSetAsDefault;
		private ToolStripMenuItem ContextMenuApplyDefaultProps;
		private ToolStripMenuItem ContextMenuCompDescr;
		private ContextMenuStrip contextMenuStripConnector;
		private ToolStripMenuItem ConnectorContextMenuCut;
		private ToolStripMenuItem ConnectorContextMenuCopy;
		private ToolStripMenuItem ConnectorContextMenuPaste;
		private ToolStripMenuItem ConnectorContextMenuDelete;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem ConnectorContextMenuTerminator;
		private ToolStripMenuItem ConnectorContextMenuDeleteConnector;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripMenuItem ConnectorContextMenuProperties;
		private ToolStripSeparator toolStripSeparatorConnectorDeleteCOnnector;
		private ToolStripMenuItem TerminatorNone;
		private ToolStripMenuItem TerminatorS1;
		private ToolStripMenuItem TerminatorS2;
		private ToolStripMenuItem TerminatorB;
		private ToolStripMenuItem TerminatorF;
		private ToolStripMenuItem TerminatorS3;
		private ToolStripMenuItem TerminatorS4;
		private ToolStripMenuItem TerminatorS0;
		private ToolStripMenuItem TerminatorP;
		private ToolStripSeparator toolStripSeparatorVirtualObject;
		private ToolStripMenuItem ContextMenuSetParentObject;
		private ToolStripMenuItem ContextMenuSplitGroup;
		private ToolStripMenuItem ContextMenuCombineGroup;
		private ToolStripMenuItem ContextMenuConfigure;
		private ToolStripMenuItem ContextMenuAnchorObject;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripSeparator toolStripSeparatorAnchorObject;
		private ToolStripMenuItem ContextMenuRemoveAnchor;
		private ToolStripMenuItem ContextMenuOnlineServices;
        private ContextMenuStrip contextMenuRepair;
        private ContextMenuStrip contextMenuStripPopup;
        private ToolStripMenuItem toolStripMenuItemRotate;
        private ToolStripMenuItem toolStripMenuItemScale;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem toolStripMenuItemEdit;
        private ToolStripMenuItem toolStripMenuItemProperties;
        private ToolStripMenuItem toolStripMenuItemGotoTarget;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem toolStripMenuItemExport;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem toolStripMenuItemSendToWebBasket;
        private ToolStripMenuItem toolStripMenuItemReverseDirection;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem ContextMenuInsertSecondarySymbol;
        private ToolStripMenuItem ContextMenuInsertSubSymbol;
        private ToolStripMenuItem ContextMenuInsertParentSymbol;
        private ToolStripMenuItem ContextMenuInsertRelatedSymbol;
        private HTMLBooksCtrl._c29b_ booksTreeView;
        private ToolStripSeparator toolStripSeparatorClusterStart;
        private ToolStripMenuItem ContextMenuUnclusterContacts;
        private ToolStripSeparator toolStripSeparatorClusterEnd;
        private Button EditTablePopupButton;
        private Button TablePropsButton;
        private System.Windows.Forms.ToolTip _f11f0_;
        bool _f7d_;

		//==============================================================================================================================
		public DrawingView( MainFrame parent, FTCircuit Circuit)
		{
			InitializeComponent();

			MdiParent = parent;

			GalriVia.SharedResources.IsArabic(GalriVia.SharedResources.language_program);

			if(Circuit != null)
			{
				_fdac_ = Circuit;
				_fdce_ = ViewKind._e47_;

				if(_fdac_._f26b1_.pageFormat != GalriVia._f34b1_.WBT_NONE)
				{
					// Circuits from non-standard templates start with these four options switched
					// off.
					_fe45_ = _fe44_ = _fe47_ = _fe46_ = false;
				}
			}

			this.ContextMenuStrip = contextMenuComponent;
		}

		public MainFrame ParentWnd{get {return (MainFrame)this.MdiParent;}}

//==============================================================================================================================
		private Font GetRulerFont()
		{
			// The font is cloned once and reused, so later changes to the form's Font do not reach
			// it.
			if(rulerFont == null)
				rulerFont = (Font)this.Font.Clone();
			return rulerFont;
		}

		public Panel _fe0c_ { get { return DrawPanel; } }

		public PointD _fe57_()
		{
			return _fe55_;
		}

		public void _fe58_()
		{
			_fe55_ = new PointD(0, 0);
		}

		public void _fe59_(double offset)
		{
			_fe55_.Offset(offset, offset);
		}

		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			// Invalidation is forwarded to the drawing panel because the panel, not the form,
			// paints the circuit.
			DrawPanel.Invalidate(e.InvalidRect);
			base.OnInvalidated(e);
		}

		public void RestoreZoomState()
		{
			// Restores the zoom and scroll position stored by the method below; the stored
			// position is negated because AutoScrollPosition reports negative offsets while the
			// view setter expects positive ones.
			ZoomState saved_view = savedZoomState;
			SetZoomAndOffset(saved_view.zoom, new PointD(-saved_view.screen_offset.X, -saved_view.screen_offset.Y), true);
		}

		public bool CanRestoreZoomState
		{
			get
			{
				// The saved view counts as set only once its zoom is non-zero; it differs from the
				// current view when the zoom differs or the scroll position moved by more than
				// zero units.
				return savedZoomState.zoom != 0
					&& (!FTCompare._f3bf1_(zoom, savedZoomState.zoom) || FTCompare.Distance(_fe60_, savedZoomState.screen_offset) > 0);
			}
		}

		/// <summary>
		/// Stores the current zoom and scroll position so the view can be restored later and
		/// compared against the current one.
		/// </summary>
		public void SaveZoomState()
		{
			savedZoomState.zoom = zoom;
			savedZoomState.screen_offset = _fe60_;
		}

//==============================================================================================================================
		public bool SetCaption()
		{
			// Caption priority: circuit name for .CIRC files, then the description for
			// non-standard templates when the debug menu is off, otherwise the circuit's own text.
			string caption = "";
			try
			{
				if(_fdac_.file_name != null && Path.GetExtension(_fdac_.file_name).ToUpperInvariant() == ".CIRC")
					caption = _fdac_._f2ed1_;
				else if(!GalriVia.SharedResources._f3369_( GalriVia.SharedResources._f3363_.DebugMenu)
					&& _fdac_._f26b1_.pageFormat != GalriVia._f34b1_.WBT_NONE
					&& !string.IsNullOrEmpty(_fdac_.description))
					caption = _fdac_.description;
				else
					caption = _fdac_.ToString();

				FTProject project = ParentWnd._f1456_(_fdac_);
				// Project information is added in brackets only for a project that exists and
				// whose flag is not set, and only when that information is non-empty.
				if(project != null && !project._f437b_)
				{
					string project_info = project.circuit_tree._f4359_(_fdac_);
					if(!string.IsNullOrEmpty(project_info))
						caption = caption + " (" + project_info + ")";
				}

				// A suffix such as ":2" is added only when the value differs from 1.
				if(_fe52_ != 1)
					caption = caption + ":" + _fe52_.ToString();
			}
			catch
			{}

			// Returns true only when the title text actually changed, so callers can skip
			// follow-up work; any exception above leaves the caption at whatever stage it reached,
			// possibly empty.
			if(this.Text != caption)
			{
				this.Text = caption;
				return true;
			}
			return false;
		}

//==============================================================================================================================
		public PointD _fe60_
		{
			get
			{
				// AutoScrollPosition is negative once the panel is scrolled, so the value read
				// here is the negated scroll offset.
				PointD scroll_pos = new PointD((PointF)DrawPanel.AutoScrollPosition);
				// A cached value within a distance of 2 is returned unchanged, so small rounding
				// drift in the integer scroll position does not move the cached point.
				if(FTCompare.Distance(_fe3e_, scroll_pos) < 2)
					return _fe3e_;
				return _fe3e_ = scroll_pos;
			}
			set
			{
				// Without AutoScroll the panel has no scroll position, so the value is ignored and
				// the cache is left as it was.
				if(DrawPanel.AutoScroll)
				{
					// The cache keeps the negated form, matching what the getter reads back from
					// AutoScrollPosition.
					_fe3e_ = new PointD(-value.X, -value.Y);
					// Fractional parts are truncated because AutoScrollPosition takes integer
					// pixels; a value of 12.7 becomes 12.
					DrawPanel.AutoScrollPosition = new Point((int)value.X, (int)value.Y);
					UpdateRulers();
				}
			}
		}

		public Point _fe61_ { get { return DrawPanel.AutoScrollPosition; } }

		public bool HasAnimatedHighlight()
		{
			return (_fdac_ != null && _fdac_.HasAnimatedHighlight());
		}

//==============================================================================================================================
		public void EnableMenuItems( bool enable_cut_copy, bool enable_delete, bool enable_paste, bool enable_group, bool enable_ungroup, bool enable_cross_reference, bool enable_rotate, bool enable_align, bool enable_mirror, bool enable_properties, bool enable_goto_page, bool enable_add_to_user_db,  bool enable_delete_connctor,  bool enable_other, bool enable_split_group, bool enable_configure, bool enable_combine_group, bool enable_anchor, bool enable_remove_anchor, bool enable_set_parent, bool enable_secondary_symbol, bool enable_parent_symbol, bool enable_sub_symbol, bool enable_cluster, bool enable_uncluster)
		{
			ContextMenuCut.Enabled		= enable_cut_copy;
			ContextMenuCopy.Enabled		= enable_cut_copy;
			ContextMenuDelete.Enabled	= enable_delete;
			ContextMenuPaste.Enabled	= enable_paste;

			ContextMenuGroup.Enabled	= enable_group;
			ContextMenuMacro.Enabled	= enable_group;

			ContextMenuClusterContacts.Enabled		= enable_cluster;
			ContextMenuUnclusterContacts.Enabled	= enable_uncluster;

			ContextMenuCrossReference.Enabled = enable_cross_reference;
			ContextMenuUngroup.Enabled	= enable_ungroup;
			
			ContextMenuSplitGroup.Enabled	= enable_split_group;
			ContextMenuCombineGroup.Enabled	= enable_combine_group;
			ContextMenuConfigure.Enabled	= enable_configure;

			ContextMenuRotate.Enabled = ContextMenuRotate90.Enabled = ContextMenuRotate180.Enabled = ContextMenuRotate270.Enabled = enable_rotate;

			ContextMenuAlign.Enabled =
				ContextMenuAlignB.Enabled = ContextMenuAlignVC.Enabled = ContextMenuAlignT.Enabled =
				ContextMenuAlignL.Enabled = ContextMenuAlignHC.Enabled = ContextMenuAlignR.Enabled = enable_align;

			ContextMenuMirror.Enabled = ContextMenuMirrorH.Enabled = ContextMenuMirrorV.Enabled = enable_mirror;

			ContextMenuProperties.Enabled = enable_properties;

			ContextMenuGotoPage.Enabled = enable_goto_page;

			ContextMenuDeleteConnector.Enabled = enable_delete_connctor;

			// Without the FluidDrawV6 licence the anchor entries are hidden and their enabled
			// state is left untouched; with it they stay visible and follow the selection.
			if(!GalriVia.SharedResources._f3369_( GalriVia.SharedResources._f3363_.FluidDrawV6))
			{
				ContextMenuAnchorObject.Visible		= false;
				ContextMenuRemoveAnchor.Visible		= false;
				toolStripSeparatorAnchorObject.Visible = false;
			}
			else
			{
				ContextMenuAnchorObject.Enabled	= enable_anchor;
				ContextMenuRemoveAnchor.Enabled	= enable_remove_anchor;
			}

			// FluidCAD Objekt Browser?
			if(!GalriVia.SharedResources._f3369_( GalriVia.SharedResources._f3363_.ObjectBrowser))
			{
				ContextMenuSetParentObject.Visible = false;
				toolStripSeparatorVirtualObject.Visible = false;
			}

			// Enabled state is set even when the item is hidden, so it is already correct if the
			// item is shown again.
			ContextMenuSetParentObject.Enabled = enable_set_parent;

			// Cross reference symbols?
			if(!GalriVia.SharedResources._f3369_( GalriVia.SharedResources._f3363_.ExtendedPartNumberMapping))
			{
				ContextMenuInsertSubSymbol		.Visible = false;
				ContextMenuInsertSecondarySymbol.Visible = false;
				ContextMenuInsertParentSymbol	.Visible = false;
				ContextMenuInsertRelatedSymbol	.Visible = false;
			}

			ContextMenuInsertSubSymbol.Enabled	  = enable_sub_symbol;
			ContextMenuInsertSecondarySymbol.Enabled = enable_secondary_symbol;
			ContextMenuInsertParentSymbol.Enabled = enable_parent_symbol;
			// The related-symbol entry is enabled when any one of the three symbol kinds can be
			// inserted.
			ContextMenuInsertRelatedSymbol.Enabled = enable_sub_symbol || enable_secondary_symbol || enable_parent_symbol;

			// FluidCAD V6 function??
			if(!GalriVia.SharedResources._f3369_( GalriVia.SharedResources._f3363_.FluidDrawV6))
			{
				ContextMenuSplitGroup.Visible	   =
				toolStripSeparatorSplitGroup.Visible = false;
			}
			if(!GalriVia.SharedResources._f3369_( GalriVia.SharedResources._f3363_.FluidDrawV7))
			{
				ContextMenuCombineGroup.Visible = false;
				ContextMenuConfigure.Visible = false;
			}
			// The cluster entries and their separators are always hidden here, whatever the
			// cluster and uncluster flags say; the flags still set their enabled state.
			toolStripSeparatorClusterStart.Visible = toolStripSeparatorClusterEnd.Visible = false;
			ContextMenuClusterContacts.Visible = false;	ContextMenuUnclusterContacts.Visible = false;

			ContextMenuAddToUserDb.Enabled = enable_add_to_user_db;

			ContextMenuCutLine.Enabled		= enable_cut_copy;
			ContextMenuCopyLine.Enabled		= enable_cut_copy;
			ContextMenuDeleteLine.Enabled	= enable_delete;
			ContextMenuPasteLine.Enabled	= enable_paste;
			ContextMenuPropertiesLine.Enabled = enable_properties;
			// Straightening a line changes its geometry, so it follows the delete permission
			// rather than a flag of its own.
			ContextMenuStraightLine.Enabled = enable_delete;

			ConnectorContextMenuCut.Enabled = enable_cut_copy;
			ConnectorContextMenuCopy.Enabled = enable_cut_copy;
			ConnectorContextMenuDelete.Enabled = enable_delete;
			ConnectorContextMenuPaste.Enabled = enable_paste;
			ConnectorContextMenuProperties.Enabled = enable_properties;

			ConnectorContextMenuDeleteConnector.Enabled = enable_delete_connctor;
		}

		private void OnContextMenuClusterContacts_Click( object sender, EventArgs e )
		{
			List<GalriVia.FTLine> line_list = _fdac_.GetSelectedLines();
			if(line_list != null && line_list.Count > 0)
			{
				// Called before any line is changed so that the property edit can be recorded as
				// one undoable action below.
				_fdac_._f2fb2_();
				bool changed = false;
				foreach(GalriVia.FTLine line in line_list)
				{
					if(!line.GraphProps._f3525_)
					{
						line.GraphProps._f3525_ = true;
						changed = true;
					}
				}
				// When no line actually changed, the started action is closed again without
				// recording it, so the undo history gets no empty step.
				if(changed)
				{
					_fdac_._f3009_("~ActionEditProperties", true, false, -1, false, false);
					_fdac_.SetChangedFlag();
					ParentWnd._f1aeb_();
				}
				else
					_fdac_._f3012_();
			}
		}

		private void OnContextMenuItemCompDescription_Click( object sender, EventArgs e )
		{
			AddChangeComponentDescriptionThroughContextMenu();
		}

		public void AddChangeComponentDescriptionThroughContextMenu()
		{
			if(GalriVia.SharedResources._f3369_( GalriVia.SharedResources._f3363_.FluidDrawV7))
			{
                try
                {
					// Toggles the global flag only when the shared object is set; otherwise the
					// flag is forced off so it can never stay on without it.
					if(FTCircuit.TemplateLine != null)
						FTCircuit.HasTemplateLine = !FTCircuit.HasTemplateLine;
					else
						FTCircuit.HasTemplateLine = false;
				}
				catch
				{ }
				ParentWnd._f1aeb_();
			}
		}

		private void OnContextMenuItemCustomUserText_Click( object sender, EventArgs e )
		{
			if(GalriVia.SharedResources._f3369_( GalriVia.SharedResources._f3363_.FluidDrawV7))
			{
				AddChangeCustomUserTextThroughContextMenu();
			}
		}

		public void AddChangeCustomUserTextThroughContextMenu()
		{
			try
			{
				CompCtrls.LineFormatBrushDialog dlg = new CompCtrls.LineFormatBrushDialog(FTCircuit._f88a_);
				if(dlg.ShowDialog( this ) == DialogResult.OK)
				{
					// The custom text is applied only when the call with argument 2 yields exactly
					// one line; zero or several lines leave everything unchanged.
					List<GalriVia.FTLine> line_list = _fdac_.GetSelectedLines( 2 );
					if(line_list != null && line_list.Count == 1)
						FTCircuit.SetLineTemplate( line_list[0], dlg._f88a_);
				}
			}
			catch
			{}
			// Runs even when the dialog is cancelled or throws, so the main window is always
			// refreshed.
			ParentWnd._f1aeb_();
		}

		private void ContextMenuUnclusterContacts_Click( object sender, EventArgs e )
		{
			try
			{
				List<GalriVia.FTLine> line_list = _fdac_.GetSelectedLines();
				if(line_list != null && line_list.Count > 0)
				{
					bool changed = false;
					foreach(GalriVia.FTLine line in line_list)
					{
						if(line.GraphProps._f3525_)
						{
							line.GraphProps._f3525_ = false;
							changed = true;
						}
					}

					if(changed)
					{
						_fdac_._f3009_("~ActionEditProperties", true, false, -1, false, false);
						_fdac_.SetChangedFlag();
						ParentWnd._f1aeb_();
					}
					else
						_fdac_._f3012_();
				}
			}
			catch
			{}
		}
//==============================================================================================================================		
		public bool _fe6d_()
		{
			return(this.DrawPanel.Capture);
		}

//==============================================================================================================================		
		public void SetCapture( bool capture )
		{
			this.DrawPanel.Capture = capture;
		}

//==============================================================================================================================		
		public void _fe6e_(FTCircuit.ComponentList<FTComponent> list, Point offset, double ori_basic_unit, bool use_alt_mode, bool convert_unit_system)
		{
			_fdb5_ = list;
			// The list's unit is overwritten with the given one before the conversion to the
			// circuit's unit, so the conversion starts from the unit the list came from.
			if(ori_basic_unit != _fdb5_.basic_unit)
			{
				_fdb5_.basic_unit = ori_basic_unit;
			}

			FTCircuit.ChangeBasicUnit( _fdb5_, _fdac_.basic_unit, false);

			_fdbf_ = EditMode._e13_;
			if(use_alt_mode)
				_fdc7_ = _fdc1_._e46_;
			else
				_fdc7_ = _fdc1_.NormalMode;
			_fdb7_ = true;
			// The offset is scaled by the circuit's unit into drawing coordinates; an offset of
			// (3, 4) with a unit of 10 gives (30, 40). Width and height start at zero.
			_fdba_ = new Rectangle((int)(offset.X * _fdac_.basic_unit), (int)(offset.Y * _fdac_.basic_unit), 0, 0);
		}

//==============================================================================================================================		
		public bool _fe64_()
		{
			try
			{
				// With no circuit and the flag unset, the result is true; the mode check that
				// follows needs a circuit.
				if(_f1066_ || _fdac_ != null)
				{
					if(this._fdbf_ == FluidTools.DrawingView.EditMode._e13_
						|| this._fdbf_ == FluidTools.DrawingView.EditMode._e1c_
						|| this._fdbf_ == FluidTools.DrawingView.EditMode._e1b_
						|| this._fdbf_ == FluidTools.DrawingView.EditMode._e1e_
						)
					{
						// In the listed modes the result is true only when the circuit's flag is
						// unset, its state matches the one tested, and no context menu is open;
						// every other path, including exceptions, gives false.
						if(!_fdac_._f2f45_ && (_fdac_._f2dcc_ == FTCircuit._f2dcb_.Off))
							return(!ContextMenuStrip.Visible);
					}
				}
				else return true;
			}
			catch
			{
			}
            return false;
        }
//--------------
		public bool Changed{get{return ( _fdac_ != null && _fdac_.Changed);}}

		public bool _fe65_ {get{return (_fdac_ != null  && _fdac_._fe65_);}}
    }
}
