/*
 * Builds the drawing view's controls (drawing panel, rulers, page splitters, page buttons, tree
 * panel) and its context menus, and wires their events to the form's handlers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System.Net.Http;
using Microsoft.Identity.Client.Desktop;
using System.Security.Cryptography;
using System.Runtime.Caching;
using System.ComponentModel;
using CefSharp;


namespace FluidTools
{
    public partial class DrawingView : System.Windows.Forms.Form
    {
        /// <summary>
        /// Layout stays suspended until every control is configured, then resumes once; the line,
        /// connector and popup menus reuse the component menu's cut, copy, paste, delete and
        /// properties handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrawingView));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.EditTablePopupButton = new System.Windows.Forms.Button();
            this.contextMenuComponent = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ContextMenuCut = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuItemDeleteReferredMainObjects = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorDeleteReferredMainObjects = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuCompDescr = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuGotoPage = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuItemGotoObject = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuItemInsertCrossReference = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuAddToUserDb = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuMacro = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuCrossReference = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuUngroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorClusterStart = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuClusterContacts = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuUnclusterContacts = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorClusterEnd = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuSetParentObject = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuInsertRelatedSymbol = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuInsertParentSymbol = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuInsertSecondarySymbol = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuInsertSubSymbol = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorAnchorObject = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuAnchorObject = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuRemoveAnchor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuSplitGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuCombineGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuConfigure = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorSplitGroup = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuAlign = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuAlignL = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuAlignHC = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuAlignR = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuAlignT = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuAlignVC = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuAlignB = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuRotate = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuRotate90 = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuRotate180 = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuRotate270 = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuMirror = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuMirrorH = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuMirrorV = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorDeleteConnector = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuDeleteConnector = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuOnlineServices = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorVirtualObject = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.RulerH = new System.Windows.Forms.Panel();
            this.DrawPanel = new DrawingView.DrawingPanel();
            this.TablePropsButton = new System.Windows.Forms.Button();
            this.RulerV = new System.Windows.Forms.Panel();
            this.SplitterPanelH = new System.Windows.Forms.Panel();
            this.pageSplitterH = new FTControls.PageSplitter();
            this.SplitterPanelV = new System.Windows.Forms.Panel();
            this.pageSplitterV = new FTControls.PageSplitter();
            this.panelCorner = new System.Windows.Forms.Panel();
            this.toolStripDividerCorner = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonDividerProps = new System.Windows.Forms.ToolStripButton();
            this.buttonPrev = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.panelPageList = new System.Windows.Forms.Panel();
            this.buttonLast = new System.Windows.Forms.Button();
            this.buttonFirst = new System.Windows.Forms.Button();
            this.labelTablePages = new System.Windows.Forms.Label();
            this.DidaTreeViewPanel = new System.Windows.Forms.Panel();
            this.booksTreeView = new HTMLBooksCtrl.BooksTreeView();
            this.Splitter = new System.Windows.Forms.Splitter();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStripLine = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ContextMenuCutLine = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuCopyLine = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuPasteLine = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuDeleteLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuOrthogonalLine = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuStraightLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuSetAsDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuApplyDefaultProps = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorSetAsDefault = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuPropertiesLine = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripConnector = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ConnectorContextMenuCut = new System.Windows.Forms.ToolStripMenuItem();
            this.ConnectorContextMenuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ConnectorContextMenuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.ConnectorContextMenuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.ConnectorContextMenuTerminator = new System.Windows.Forms.ToolStripMenuItem();
            this.TerminatorNone = new System.Windows.Forms.ToolStripMenuItem();
            this.TerminatorB = new System.Windows.Forms.ToolStripMenuItem();
            this.TerminatorF = new System.Windows.Forms.ToolStripMenuItem();
            this.TerminatorS0 = new System.Windows.Forms.ToolStripMenuItem();
            this.TerminatorS1 = new System.Windows.Forms.ToolStripMenuItem();
            this.TerminatorS2 = new System.Windows.Forms.ToolStripMenuItem();
            this.TerminatorS3 = new System.Windows.Forms.ToolStripMenuItem();
            this.TerminatorS4 = new System.Windows.Forms.ToolStripMenuItem();
            this.TerminatorP = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorConnectorDeleteCOnnector = new System.Windows.Forms.ToolStripSeparator();
            this.ConnectorContextMenuDeleteConnector = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.ConnectorContextMenuProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuRepair = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripPopup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemGotoTarget = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReverseDirection = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemScale = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRotate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSendToWebBasket = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuComponent.SuspendLayout();
            this.DrawPanel.SuspendLayout();
            this.SplitterPanelH.SuspendLayout();
            this.SplitterPanelV.SuspendLayout();
            this.panelCorner.SuspendLayout();
            this.toolStripDividerCorner.SuspendLayout();
            this.panelPageList.SuspendLayout();
            this.DidaTreeViewPanel.SuspendLayout();
            this.contextMenuStripLine.SuspendLayout();
            this.contextMenuStripConnector.SuspendLayout();
            this.contextMenuStripPopup.SuspendLayout();
            this.SuspendLayout();
            // 
            // EditTablePopupButton
            // 
            resources.ApplyResources(this.EditTablePopupButton, "EditTablePopupButton");
            this.EditTablePopupButton.Image = Properties.Resources.MenuItemEdit_Image;
            this.EditTablePopupButton.Name = "EditTablePopupButton";
            this.EditTablePopupButton.TabStop = false;
            this.EditTablePopupButton.UseVisualStyleBackColor = true;
            // 
            // contextMenuComponent
            // 
            this.contextMenuComponent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContextMenuCut,
            this.ContextMenuCopy,
            this.ContextMenuPaste,
            this.ContextMenuDelete,
            this.toolStripSeparator5,
            this.ContextMenuItemDeleteReferredMainObjects,
            this.toolStripSeparatorDeleteReferredMainObjects,
            this.ContextMenuCompDescr,
            this.ContextMenuGotoPage,
            this.ContextMenuItemGotoObject,
            this.ContextMenuItemInsertCrossReference,
            this.ContextMenuAddToUserDb,
            this.toolStripSeparator1,
            this.ContextMenuGroup,
            this.ContextMenuMacro,
            this.ContextMenuCrossReference,
            this.ContextMenuUngroup,
            this.toolStripSeparatorClusterStart,
            this.ContextMenuClusterContacts,
            this.ContextMenuUnclusterContacts,
            this.toolStripSeparatorClusterEnd,
            this.ContextMenuSetParentObject,
            this.ContextMenuInsertRelatedSymbol,
            this.toolStripSeparatorAnchorObject,
            this.ContextMenuAnchorObject,
            this.ContextMenuRemoveAnchor,
            this.toolStripSeparator10,
            this.ContextMenuSplitGroup,
            this.ContextMenuCombineGroup,
            this.ContextMenuConfigure,
            this.toolStripSeparatorSplitGroup,
            this.ContextMenuAlign,
            this.ContextMenuRotate,
            this.ContextMenuMirror,
            this.toolStripSeparatorDeleteConnector,
            this.ContextMenuDeleteConnector,
            this.toolStripSeparator3,
            this.ContextMenuOnlineServices,
            this.toolStripSeparatorVirtualObject,
            this.ContextMenuProperties});
            this.contextMenuComponent.Name = "contextMenuComponent";
            this.contextMenuComponent.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            resources.ApplyResources(this.contextMenuComponent, "contextMenuComponent");
            this.contextMenuComponent.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuComponent_Closed);
            this.contextMenuComponent.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuComponent_Opening);
            // 
            // ContextMenuCut
            // 
            resources.ApplyResources(this.ContextMenuCut, "ContextMenuCut");
            this.ContextMenuCut.Name = "ContextMenuCut";
            this.ContextMenuCut.Click += new System.EventHandler(this.ContextMenuCut_Click);
            // 
            // ContextMenuCopy
            // 
            resources.ApplyResources(this.ContextMenuCopy, "ContextMenuCopy");
            this.ContextMenuCopy.Name = "ContextMenuCopy";
            this.ContextMenuCopy.Click += new System.EventHandler(this.ContextMenuCopy_Click);
            // 
            // ContextMenuPaste
            // 
            resources.ApplyResources(this.ContextMenuPaste, "ContextMenuPaste");
            this.ContextMenuPaste.Name = "ContextMenuPaste";
            this.ContextMenuPaste.Click += new System.EventHandler(this.ContextMenuPaste_Click);
            // 
            // ContextMenuDelete
            // 
            this.ContextMenuDelete.Image = Properties.Resources.delete;
            this.ContextMenuDelete.Name = "ContextMenuDelete";
            resources.ApplyResources(this.ContextMenuDelete, "ContextMenuDelete");
            this.ContextMenuDelete.Click += new System.EventHandler(this.ContextMenuDelete_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // ContextMenuItemDeleteReferredMainObjects
            // 
            this.ContextMenuItemDeleteReferredMainObjects.Image = Properties.Resources.delete;
            this.ContextMenuItemDeleteReferredMainObjects.Name = "ContextMenuItemDeleteReferredMainObjects";
            resources.ApplyResources(this.ContextMenuItemDeleteReferredMainObjects, "ContextMenuItemDeleteReferredMainObjects");
            this.ContextMenuItemDeleteReferredMainObjects.Click += new System.EventHandler(this.ContextMenuItemDeleteReferredMainObjects_Click);
            // 
            // toolStripSeparatorDeleteReferredMainObjects
            // 
            this.toolStripSeparatorDeleteReferredMainObjects.Name = "toolStripSeparatorDeleteReferredMainObjects";
            resources.ApplyResources(this.toolStripSeparatorDeleteReferredMainObjects, "toolStripSeparatorDeleteReferredMainObjects");
            // 
            // ContextMenuCompDescr
            // 
            this.ContextMenuCompDescr.Name = "ContextMenuCompDescr";
            resources.ApplyResources(this.ContextMenuCompDescr, "ContextMenuCompDescr");
            this.ContextMenuCompDescr.Click += new System.EventHandler(this.ContextMenuCompDescr_Click);
            // 
            // ContextMenuGotoPage
            // 
            this.ContextMenuGotoPage.Name = "ContextMenuGotoPage";
            resources.ApplyResources(this.ContextMenuGotoPage, "ContextMenuGotoPage");
            this.ContextMenuGotoPage.Click += new System.EventHandler(this.ContextMenuGotoPage_Click);
            // 
            // ContextMenuItemGotoObject
            // 
            this.ContextMenuItemGotoObject.Name = "ContextMenuItemGotoObject";
            resources.ApplyResources(this.ContextMenuItemGotoObject, "ContextMenuItemGotoObject");
            // 
            // ContextMenuItemInsertCrossReference
            // 
            this.ContextMenuItemInsertCrossReference.Name = "ContextMenuItemInsertCrossReference";
            resources.ApplyResources(this.ContextMenuItemInsertCrossReference, "ContextMenuItemInsertCrossReference");
            // 
            // ContextMenuAddToUserDb
            // 
            this.ContextMenuAddToUserDb.Name = "ContextMenuAddToUserDb";
            resources.ApplyResources(this.ContextMenuAddToUserDb, "ContextMenuAddToUserDb");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // ContextMenuGroup
            // 
            this.ContextMenuGroup.Name = "ContextMenuGroup";
            resources.ApplyResources(this.ContextMenuGroup, "ContextMenuGroup");
            this.ContextMenuGroup.Click += new System.EventHandler(this.ContextMenuGroup_Click);
            // 
            // ContextMenuMacro
            // 
            this.ContextMenuMacro.Name = "ContextMenuMacro";
            resources.ApplyResources(this.ContextMenuMacro, "ContextMenuMacro");
            this.ContextMenuMacro.Click += new System.EventHandler(this.ContextMenuMacro_Click);
            // 
            // ContextMenuCrossReference
            // 
            this.ContextMenuCrossReference.Name = "ContextMenuCrossReference";
            resources.ApplyResources(this.ContextMenuCrossReference, "ContextMenuCrossReference");
            this.ContextMenuCrossReference.Click += new System.EventHandler(this.ContextMenuCrossReference_Click);
            // 
            // ContextMenuUngroup
            // 
            this.ContextMenuUngroup.Name = "ContextMenuUngroup";
            resources.ApplyResources(this.ContextMenuUngroup, "ContextMenuUngroup");
            this.ContextMenuUngroup.Click += new System.EventHandler(this.ContextMenuUngroup_Click);
            // 
            // toolStripSeparatorClusterStart
            // 
            this.toolStripSeparatorClusterStart.Name = "toolStripSeparatorClusterStart";
            resources.ApplyResources(this.toolStripSeparatorClusterStart, "toolStripSeparatorClusterStart");
            // 
            // ContextMenuClusterContacts
            // 
            this.ContextMenuClusterContacts.Name = "ContextMenuClusterContacts";
            resources.ApplyResources(this.ContextMenuClusterContacts, "ContextMenuClusterContacts");
            this.ContextMenuClusterContacts.Click += new System.EventHandler(this.ContextMenuClusterContacts_Click);
            // 
            // ContextMenuUnclusterContacts
            // 
            this.ContextMenuUnclusterContacts.Name = "ContextMenuUnclusterContacts";
            resources.ApplyResources(this.ContextMenuUnclusterContacts, "ContextMenuUnclusterContacts");
            this.ContextMenuUnclusterContacts.Click += new System.EventHandler(this.ContextMenuUnclusterContacts_Click);
            // 
            // toolStripSeparatorClusterEnd
            // 
            this.toolStripSeparatorClusterEnd.Name = "toolStripSeparatorClusterEnd";
            resources.ApplyResources(this.toolStripSeparatorClusterEnd, "toolStripSeparatorClusterEnd");
            // 
            // ContextMenuSetParentObject
            // 
            this.ContextMenuSetParentObject.Name = "ContextMenuSetParentObject";
            resources.ApplyResources(this.ContextMenuSetParentObject, "ContextMenuSetParentObject");
            this.ContextMenuSetParentObject.Click += new System.EventHandler(this.ContextMenuSetParentObject_Click);
            // 
            // ContextMenuInsertRelatedSymbol
            // 
            this.ContextMenuInsertRelatedSymbol.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContextMenuInsertParentSymbol,
            this.ContextMenuInsertSecondarySymbol,
            this.ContextMenuInsertSubSymbol});
            this.ContextMenuInsertRelatedSymbol.Name = "ContextMenuInsertRelatedSymbol";
            resources.ApplyResources(this.ContextMenuInsertRelatedSymbol, "ContextMenuInsertRelatedSymbol");
            // 
            // ContextMenuInsertParentSymbol
            // 
            this.ContextMenuInsertParentSymbol.Name = "ContextMenuInsertParentSymbol";
            resources.ApplyResources(this.ContextMenuInsertParentSymbol, "ContextMenuInsertParentSymbol");
            this.ContextMenuInsertParentSymbol.Click += new System.EventHandler(this.ContextMenuInsertParentSymbol_Click);
            // 
            // ContextMenuInsertSecondarySymbol
            // 
            this.ContextMenuInsertSecondarySymbol.Name = "ContextMenuInsertSecondarySymbol";
            resources.ApplyResources(this.ContextMenuInsertSecondarySymbol, "ContextMenuInsertSecondarySymbol");
            this.ContextMenuInsertSecondarySymbol.Click += new System.EventHandler(this.ContextMenuInsertSecondarySymbol_Click);
            // 
            // ContextMenuInsertSubSymbol
            // 
            this.ContextMenuInsertSubSymbol.Name = "ContextMenuInsertSubSymbol";
            resources.ApplyResources(this.ContextMenuInsertSubSymbol, "ContextMenuInsertSubSymbol");
            this.ContextMenuInsertSubSymbol.Click += new System.EventHandler(this.ContextMenuInsertSubSymbol_Click);
            // 
            // toolStripSeparatorAnchorObject
            // 
            this.toolStripSeparatorAnchorObject.Name = "toolStripSeparatorAnchorObject";
            resources.ApplyResources(this.toolStripSeparatorAnchorObject, "toolStripSeparatorAnchorObject");
            // 
            // ContextMenuAnchorObject
            // 
            this.ContextMenuAnchorObject.Name = "ContextMenuAnchorObject";
            resources.ApplyResources(this.ContextMenuAnchorObject, "ContextMenuAnchorObject");
            this.ContextMenuAnchorObject.Click += new System.EventHandler(this.ContextMenuAnchorObject_Click);
            // 
            // ContextMenuRemoveAnchor
            // 
            this.ContextMenuRemoveAnchor.Name = "ContextMenuRemoveAnchor";
            resources.ApplyResources(this.ContextMenuRemoveAnchor, "ContextMenuRemoveAnchor");
            this.ContextMenuRemoveAnchor.Click += new System.EventHandler(this.ContextMenuRemoveAnchor_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // ContextMenuSplitGroup
            // 
            this.ContextMenuSplitGroup.Name = "ContextMenuSplitGroup";
            resources.ApplyResources(this.ContextMenuSplitGroup, "ContextMenuSplitGroup");
            this.ContextMenuSplitGroup.Click += new System.EventHandler(this.ContextMenuSplitGroup_Click);
            // 
            // ContextMenuCombineGroup
            // 
            this.ContextMenuCombineGroup.Name = "ContextMenuCombineGroup";
            resources.ApplyResources(this.ContextMenuCombineGroup, "ContextMenuCombineGroup");
            this.ContextMenuCombineGroup.Click += new System.EventHandler(this.ContextMenuCombineGroup_Click);
            // 
            // ContextMenuConfigure
            // 
            this.ContextMenuConfigure.Name = "ContextMenuConfigure";
            resources.ApplyResources(this.ContextMenuConfigure, "ContextMenuConfigure");
            this.ContextMenuConfigure.Click += new System.EventHandler(this.ContextMenuConfigure_Click);
            // 
            // toolStripSeparatorSplitGroup
            // 
            this.toolStripSeparatorSplitGroup.Name = "toolStripSeparatorSplitGroup";
            resources.ApplyResources(this.toolStripSeparatorSplitGroup, "toolStripSeparatorSplitGroup");
            // 
            // ContextMenuAlign
            // 
            this.ContextMenuAlign.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContextMenuAlignL,
            this.ContextMenuAlignHC,
            this.ContextMenuAlignR,
            this.toolStripSeparator4,
            this.ContextMenuAlignT,
            this.ContextMenuAlignVC,
            this.ContextMenuAlignB});
            this.ContextMenuAlign.Name = "ContextMenuAlign";
            resources.ApplyResources(this.ContextMenuAlign, "ContextMenuAlign");
            // 
            // ContextMenuAlignL
            // 
            this.ContextMenuAlignL.Image = Properties.Resources.halignl;
            this.ContextMenuAlignL.Name = "ContextMenuAlignL";
            resources.ApplyResources(this.ContextMenuAlignL, "ContextMenuAlignL");
            this.ContextMenuAlignL.Click += new System.EventHandler(this.ContextMenuAlignL_Click);
            // 
            // ContextMenuAlignHC
            // 
            this.ContextMenuAlignHC.Image = Properties.Resources.halignc;
            this.ContextMenuAlignHC.Name = "ContextMenuAlignHC";
            resources.ApplyResources(this.ContextMenuAlignHC, "ContextMenuAlignHC");
            this.ContextMenuAlignHC.Click += new System.EventHandler(this.ContextMenuAlignHC_Click);
            // 
            // ContextMenuAlignR
            // 
            this.ContextMenuAlignR.Image = Properties.Resources.halignr;
            this.ContextMenuAlignR.Name = "ContextMenuAlignR";
            resources.ApplyResources(this.ContextMenuAlignR, "ContextMenuAlignR");
            this.ContextMenuAlignR.Click += new System.EventHandler(this.ContextMenuAlignR_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // ContextMenuAlignT
            // 
            this.ContextMenuAlignT.Image = Properties.Resources.valignt;
            this.ContextMenuAlignT.Name = "ContextMenuAlignT";
            resources.ApplyResources(this.ContextMenuAlignT, "ContextMenuAlignT");
            this.ContextMenuAlignT.Click += new System.EventHandler(this.ContextMenuAlignT_Click);
            // 
            // ContextMenuAlignVC
            // 
            this.ContextMenuAlignVC.Image = Properties.Resources.valignc;
            this.ContextMenuAlignVC.Name = "ContextMenuAlignVC";
            resources.ApplyResources(this.ContextMenuAlignVC, "ContextMenuAlignVC");
            this.ContextMenuAlignVC.Click += new System.EventHandler(this.ContextMenuAlignVC_Click);
            // 
            // ContextMenuAlignB
            // 
            this.ContextMenuAlignB.Image = Properties.Resources.valignb;
            this.ContextMenuAlignB.Name = "ContextMenuAlignB";
            resources.ApplyResources(this.ContextMenuAlignB, "ContextMenuAlignB");
            this.ContextMenuAlignB.Click += new System.EventHandler(this.ContextMenuAlignB_Click);
            // 
            // ContextMenuRotate
            // 
            this.ContextMenuRotate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContextMenuRotate90,
            this.ContextMenuRotate180,
            this.ContextMenuRotate270});
            this.ContextMenuRotate.Name = "ContextMenuRotate";
            resources.ApplyResources(this.ContextMenuRotate, "ContextMenuRotate");
            // 
            // ContextMenuRotate90
            // 
            this.ContextMenuRotate90.Name = "ContextMenuRotate90";
            resources.ApplyResources(this.ContextMenuRotate90, "ContextMenuRotate90");
            this.ContextMenuRotate90.Click += new System.EventHandler(this.ContextMenuRotate90_Click);
            // 
            // ContextMenuRotate180
            // 
            this.ContextMenuRotate180.Name = "ContextMenuRotate180";
            resources.ApplyResources(this.ContextMenuRotate180, "ContextMenuRotate180");
            this.ContextMenuRotate180.Click += new System.EventHandler(this.ContextMenuRotate180_Click);
            // 
            // ContextMenuRotate270
            // 
            this.ContextMenuRotate270.Name = "ContextMenuRotate270";
            resources.ApplyResources(this.ContextMenuRotate270, "ContextMenuRotate270");
            this.ContextMenuRotate270.Click += new System.EventHandler(this.ContextMenuRotate270_Click);
            // 
            // ContextMenuMirror
            // 
            this.ContextMenuMirror.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContextMenuMirrorH,
            this.ContextMenuMirrorV});
            this.ContextMenuMirror.Name = "ContextMenuMirror";
            resources.ApplyResources(this.ContextMenuMirror, "ContextMenuMirror");
            // 
            // ContextMenuMirrorH
            // 
            resources.ApplyResources(this.ContextMenuMirrorH, "ContextMenuMirrorH");
            this.ContextMenuMirrorH.Name = "ContextMenuMirrorH";
            this.ContextMenuMirrorH.Click += new System.EventHandler(this.ContextMenuMirrorH_Click);
            // 
            // ContextMenuMirrorV
            // 
            resources.ApplyResources(this.ContextMenuMirrorV, "ContextMenuMirrorV");
            this.ContextMenuMirrorV.Name = "ContextMenuMirrorV";
            this.ContextMenuMirrorV.Click += new System.EventHandler(this.ContextMenuMirrorV_Click);
            // 
            // toolStripSeparatorDeleteConnector
            // 
            this.toolStripSeparatorDeleteConnector.Name = "toolStripSeparatorDeleteConnector";
            resources.ApplyResources(this.toolStripSeparatorDeleteConnector, "toolStripSeparatorDeleteConnector");
            // 
            // ContextMenuDeleteConnector
            // 
            this.ContextMenuDeleteConnector.Name = "ContextMenuDeleteConnector";
            resources.ApplyResources(this.ContextMenuDeleteConnector, "ContextMenuDeleteConnector");
            this.ContextMenuDeleteConnector.Click += new System.EventHandler(this.ContextMenuDeleteConnector_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // ContextMenuOnlineServices
            // 
            this.ContextMenuOnlineServices.Name = "ContextMenuOnlineServices";
            resources.ApplyResources(this.ContextMenuOnlineServices, "ContextMenuOnlineServices");
            // 
            // toolStripSeparatorVirtualObject
            // 
            this.toolStripSeparatorVirtualObject.Name = "toolStripSeparatorVirtualObject";
            resources.ApplyResources(this.toolStripSeparatorVirtualObject, "toolStripSeparatorVirtualObject");
            // 
            // ContextMenuProperties
            // 
            this.ContextMenuProperties.Image = Properties.Resources.MenuItemProperties_Image;
            this.ContextMenuProperties.Name = "ContextMenuProperties";
            resources.ApplyResources(this.ContextMenuProperties, "ContextMenuProperties");
            this.ContextMenuProperties.Click += new System.EventHandler(this.ContextMenuProperties_Click);
            // 
            // RulerH
            // 
            this.RulerH.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.RulerH, "RulerH");
            this.RulerH.Name = "RulerH";
            this.RulerH.Paint += new System.Windows.Forms.PaintEventHandler(this.RulerH_Paint);
            // 
            // DrawPanel
            // 
            resources.ApplyResources(this.DrawPanel, "DrawPanel");
            this.DrawPanel.Controls.Add(this.TablePropsButton);
            this.DrawPanel.Controls.Add(this.EditTablePopupButton);
            this.DrawPanel.Name = "DrawPanel";
            this.DrawPanel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DrawPanel_KeyUp);
            this.DrawPanel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DrawPanel_KeyDown);
            this.DrawPanel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DrawPanel_KeyPress);
            this.DrawPanel.Scroll += new System.Windows.Forms.ScrollEventHandler(this.DrawPanel_Scroll);
            this.DrawPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.DrawPanel_Paint);
            this.DrawPanel.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DrawPanel_MouseDoubleClick);
            this.DrawPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DrawPanel_MouseDown);
            this.DrawPanel.MouseEnter += new System.EventHandler(this.DrawPanel_MouseEnter);
            this.DrawPanel.MouseHover += new System.EventHandler(this.DrawPanel_MouseHover);
            this.DrawPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DrawPanel_MouseMove);
            this.DrawPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DrawPanel_MouseUp);
            this.DrawPanel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.DrawPanel_PreviewKeyDown);
            this.DrawPanel.Resize += new System.EventHandler(this.DrawPanel_Resize);
            // 
            // TablePropsButton
            // 
            resources.ApplyResources(this.TablePropsButton, "TablePropsButton");
            this.TablePropsButton.Image = Properties.Resources.MenuItemProperties_Image;
            this.TablePropsButton.Name = "TablePropsButton";
            this.TablePropsButton.TabStop = false;
            this.TablePropsButton.UseVisualStyleBackColor = true;
            // 
            // RulerV
            // 
            this.RulerV.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.RulerV, "RulerV");
            this.RulerV.Name = "RulerV";
            this.RulerV.Paint += new System.Windows.Forms.PaintEventHandler(this.RulerV_Paint);
            // 
            // SplitterPanelH
            // 
            resources.ApplyResources(this.SplitterPanelH, "SplitterPanelH");
            this.SplitterPanelH.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SplitterPanelH.Controls.Add(this.pageSplitterH);
            this.SplitterPanelH.Name = "SplitterPanelH";
            // 
            // pageSplitterH
            // 
            this.pageSplitterH.ShowScale = true;
            this.pageSplitterH.ShowNumbers = true;
            resources.ApplyResources(this.pageSplitterH, "pageSplitterH");
            this.pageSplitterH.TextColor = System.Drawing.SystemColors.ControlText;
            this.pageSplitterH.TextFontSize = 8.25;
            this.pageSplitterH.TextFontName = "Microsoft Sans Serif";
            this.pageSplitterH.TextFontStyle = System.Drawing.FontStyle.Regular;
            this.pageSplitterH.Horizontal = true;
            this.pageSplitterH.Name = "pageSplitterH";
            this.pageSplitterH.Offset = 0d;
            this.pageSplitterH.Dividers = null;
            this.pageSplitterH.DividerLabels = null;
            this.pageSplitterH.Zoom = 1d;
            this.pageSplitterH.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Navigation_KeyDown);
            this.pageSplitterH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Navigation_KeyPress);
            this.pageSplitterH.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Navigation_KeyUp);
            this.pageSplitterH.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Navigation_PreviewKeyDown);
            // 
            // SplitterPanelV
            // 
            resources.ApplyResources(this.SplitterPanelV, "SplitterPanelV");
            this.SplitterPanelV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SplitterPanelV.Controls.Add(this.pageSplitterV);
            this.SplitterPanelV.Name = "SplitterPanelV";
            // 
            // pageSplitterV
            // 
            this.pageSplitterV.ShowScale = true;
            this.pageSplitterV.ShowNumbers = true;
            resources.ApplyResources(this.pageSplitterV, "pageSplitterV");
            this.pageSplitterV.TextColor = System.Drawing.SystemColors.ControlText;
            this.pageSplitterV.TextFontSize = 8.25;
            this.pageSplitterV.TextFontName = "Microsoft Sans Serif";
            this.pageSplitterV.TextFontStyle = System.Drawing.FontStyle.Regular;
            this.pageSplitterV.Horizontal = false;
            this.pageSplitterV.Name = "pageSplitterV";
            this.pageSplitterV.Offset = 0d;
            this.pageSplitterV.Dividers = null;
            this.pageSplitterV.DividerLabels = null;
            this.pageSplitterV.Zoom = 1d;
            this.pageSplitterV.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Navigation_KeyDown);
            this.pageSplitterV.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Navigation_KeyPress);
            this.pageSplitterV.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Navigation_KeyUp);
            this.pageSplitterV.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Navigation_PreviewKeyDown);
            // 
            // panelCorner
            // 
            this.panelCorner.BackColor = System.Drawing.SystemColors.Control;
            this.panelCorner.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelCorner.Controls.Add(this.toolStripDividerCorner);
            resources.ApplyResources(this.panelCorner, "panelCorner");
            this.panelCorner.Name = "panelCorner";
            // 
            // toolStripDividerCorner
            // 
            resources.ApplyResources(this.toolStripDividerCorner, "toolStripDividerCorner");
            this.toolStripDividerCorner.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripDividerCorner.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonDividerProps});
            this.toolStripDividerCorner.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripDividerCorner.Name = "toolStripDividerCorner";
            this.toolStripDividerCorner.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // toolStripButtonDividerProps
            // 
            resources.ApplyResources(this.toolStripButtonDividerProps, "toolStripButtonDividerProps");
            this.toolStripButtonDividerProps.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDividerProps.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripButtonDividerProps.Name = "toolStripButtonDividerProps";
            this.toolStripButtonDividerProps.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripButtonDividerProps.Click += new System.EventHandler(this.toolStripButtonDividerProps_Click);
            // 
            // buttonPrev
            // 
            resources.ApplyResources(this.buttonPrev, "buttonPrev");
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.UseVisualStyleBackColor = true;
            this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
            this.buttonPrev.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Navigation_KeyDown);
            this.buttonPrev.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Navigation_KeyPress);
            this.buttonPrev.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Navigation_KeyUp);
            this.buttonPrev.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Navigation_PreviewKeyDown);
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            this.buttonNext.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Navigation_KeyDown);
            this.buttonNext.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Navigation_KeyPress);
            this.buttonNext.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Navigation_KeyUp);
            this.buttonNext.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Navigation_PreviewKeyDown);
            // 
            // panelPageList
            // 
            resources.ApplyResources(this.panelPageList, "panelPageList");
            this.panelPageList.BackColor = System.Drawing.SystemColors.Control;
            this.panelPageList.Controls.Add(this.buttonLast);
            this.panelPageList.Controls.Add(this.buttonFirst);
            this.panelPageList.Controls.Add(this.labelTablePages);
            this.panelPageList.Controls.Add(this.buttonPrev);
            this.panelPageList.Controls.Add(this.buttonNext);
            this.panelPageList.Name = "panelPageList";
            this.panelPageList.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Navigation_PreviewKeyDown);
            // 
            // buttonLast
            // 
            resources.ApplyResources(this.buttonLast, "buttonLast");
            this.buttonLast.Name = "buttonLast";
            this.buttonLast.UseVisualStyleBackColor = true;
            this.buttonLast.Click += new System.EventHandler(this.buttonLast_Click);
            this.buttonLast.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Navigation_KeyDown);
            this.buttonLast.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Navigation_KeyPress);
            this.buttonLast.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Navigation_KeyUp);
            this.buttonLast.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Navigation_PreviewKeyDown);
            // 
            // buttonFirst
            // 
            resources.ApplyResources(this.buttonFirst, "buttonFirst");
            this.buttonFirst.Name = "buttonFirst";
            this.buttonFirst.UseVisualStyleBackColor = true;
            this.buttonFirst.Click += new System.EventHandler(this.buttonFirst_Click);
            this.buttonFirst.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Navigation_KeyDown);
            this.buttonFirst.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Navigation_KeyPress);
            this.buttonFirst.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Navigation_KeyUp);
            this.buttonFirst.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Navigation_PreviewKeyDown);
            // 
            // labelTablePages
            // 
            resources.ApplyResources(this.labelTablePages, "labelTablePages");
            this.labelTablePages.Name = "labelTablePages";
            this.labelTablePages.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Navigation_PreviewKeyDown);
            // 
            // DidaTreeViewPanel
            // 
            this.DidaTreeViewPanel.BackColor = System.Drawing.SystemColors.Control;
            this.DidaTreeViewPanel.Controls.Add(this.booksTreeView);
            this.DidaTreeViewPanel.Controls.Add(this.Splitter);
            resources.ApplyResources(this.DidaTreeViewPanel, "DidaTreeViewPanel");
            this.DidaTreeViewPanel.Name = "DidaTreeViewPanel";
            // 
            // booksTreeView
            // 
            this.booksTreeView.ShowCheckBoxes = false;
            resources.ApplyResources(this.booksTreeView, "booksTreeView");
            this.booksTreeView.ShowSearchBox = false;
            this.booksTreeView.Name = "booksTreeView";
            this.booksTreeView.AutoExpand = true;
            // 
            // Splitter
            // 
            this.Splitter.BackColor = System.Drawing.SystemColors.Control;
            this.Splitter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.Splitter, "Splitter");
            this.Splitter.Name = "Splitter";
            this.Splitter.TabStop = false;
            this.Splitter.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Splitter_MouseDoubleClick);
            this.Splitter.MouseCaptureChanged += new System.EventHandler(this.Splitter_MouseCaptureChanged);
            this.Splitter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Splitter_MouseDown);
            this.Splitter.MouseEnter += new System.EventHandler(this.Splitter_MouseEnter);
            this.Splitter.MouseLeave += new System.EventHandler(this.Splitter_MouseLeave);
            this.Splitter.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Splitter_MouseMove);
            this.Splitter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Splitter_MouseUp);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            if (this.imageList1.Images.Count == 0) for (int i = 0; i < 6; i++) this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16)); // the tree's pictures are not shipped: blank placeholders
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "tvfo0.bmp");
            this.imageList1.Images.SetKeyName(1, "tvfo1.bmp");
            this.imageList1.Images.SetKeyName(2, "tvfi0.bmp");
            this.imageList1.Images.SetKeyName(3, "tvfi1.bmp");
            this.imageList1.Images.SetKeyName(4, "tvan0.bmp");
            this.imageList1.Images.SetKeyName(5, "tvan1.bmp");
            // 
            // contextMenuStripLine
            // 
            this.contextMenuStripLine.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContextMenuCutLine,
            this.ContextMenuCopyLine,
            this.ContextMenuPasteLine,
            this.ContextMenuDeleteLine,
            this.toolStripSeparator7,
            this.ContextMenuOrthogonalLine,
            this.ContextMenuStraightLine,
            this.toolStripSeparator8,
            this.ContextMenuSetAsDefault,
            this.ContextMenuApplyDefaultProps,
            this.toolStripSeparatorSetAsDefault,
            this.ContextMenuPropertiesLine});
            this.contextMenuStripLine.Name = "contextMenuStripLine";
            this.contextMenuStripLine.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            resources.ApplyResources(this.contextMenuStripLine, "contextMenuStripLine");
            this.contextMenuStripLine.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripLine_Opening);
            // 
            // ContextMenuCutLine
            // 
            resources.ApplyResources(this.ContextMenuCutLine, "ContextMenuCutLine");
            this.ContextMenuCutLine.Name = "ContextMenuCutLine";
            this.ContextMenuCutLine.Click += new System.EventHandler(this.ContextMenuCut_Click);
            // 
            // ContextMenuCopyLine
            // 
            resources.ApplyResources(this.ContextMenuCopyLine, "ContextMenuCopyLine");
            this.ContextMenuCopyLine.Name = "ContextMenuCopyLine";
            this.ContextMenuCopyLine.Click += new System.EventHandler(this.ContextMenuCopy_Click);
            // 
            // ContextMenuPasteLine
            // 
            resources.ApplyResources(this.ContextMenuPasteLine, "ContextMenuPasteLine");
            this.ContextMenuPasteLine.Name = "ContextMenuPasteLine";
            this.ContextMenuPasteLine.Click += new System.EventHandler(this.ContextMenuPaste_Click);
            // 
            // ContextMenuDeleteLine
            // 
            this.ContextMenuDeleteLine.Image = Properties.Resources.delete;
            this.ContextMenuDeleteLine.Name = "ContextMenuDeleteLine";
            resources.ApplyResources(this.ContextMenuDeleteLine, "ContextMenuDeleteLine");
            this.ContextMenuDeleteLine.Click += new System.EventHandler(this.ContextMenuDelete_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // ContextMenuOrthogonalLine
            // 
            this.ContextMenuOrthogonalLine.Name = "ContextMenuOrthogonalLine";
            resources.ApplyResources(this.ContextMenuOrthogonalLine, "ContextMenuOrthogonalLine");
            this.ContextMenuOrthogonalLine.Click += new System.EventHandler(this.ContextMenuOrthogonalLine_Click);
            // 
            // ContextMenuStraightLine
            // 
            this.ContextMenuStraightLine.Name = "ContextMenuStraightLine";
            resources.ApplyResources(this.ContextMenuStraightLine, "ContextMenuStraightLine");
            this.ContextMenuStraightLine.Click += new System.EventHandler(this.ContextMenuStraightLine_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // ContextMenuSetAsDefault
            // 
            this.ContextMenuSetAsDefault.Image = Properties.Resources.icon_copy_props;
            resources.ApplyResources(this.ContextMenuSetAsDefault, "ContextMenuSetAsDefault");
            this.ContextMenuSetAsDefault.Name = "ContextMenuSetAsDefault";
            this.ContextMenuSetAsDefault.Click += new System.EventHandler(this.ContextMenuSetAsDefault_Click);
            // 
            // ContextMenuApplyDefaultProps
            // 
            this.ContextMenuApplyDefaultProps.Name = "ContextMenuApplyDefaultProps";
            resources.ApplyResources(this.ContextMenuApplyDefaultProps, "ContextMenuApplyDefaultProps");
            this.ContextMenuApplyDefaultProps.Click += new System.EventHandler(this.ContextMenuApplyDefaultProps_Click);
            // 
            // toolStripSeparatorSetAsDefault
            // 
            this.toolStripSeparatorSetAsDefault.Name = "toolStripSeparatorSetAsDefault";
            resources.ApplyResources(this.toolStripSeparatorSetAsDefault, "toolStripSeparatorSetAsDefault");
            // 
            // ContextMenuPropertiesLine
            // 
            this.ContextMenuPropertiesLine.Image = Properties.Resources.MenuItemProperties_Image;
            this.ContextMenuPropertiesLine.Name = "ContextMenuPropertiesLine";
            resources.ApplyResources(this.ContextMenuPropertiesLine, "ContextMenuPropertiesLine");
            this.ContextMenuPropertiesLine.Click += new System.EventHandler(this.ContextMenuProperties_Click);
            // 
            // contextMenuStripConnector
            // 
            this.contextMenuStripConnector.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConnectorContextMenuCut,
            this.ConnectorContextMenuCopy,
            this.ConnectorContextMenuPaste,
            this.ConnectorContextMenuDelete,
            this.toolStripSeparator6,
            this.ConnectorContextMenuTerminator,
            this.toolStripSeparatorConnectorDeleteCOnnector,
            this.ConnectorContextMenuDeleteConnector,
            this.toolStripSeparator9,
            this.ConnectorContextMenuProperties});
            this.contextMenuStripConnector.Name = "contextMenuStripLine";
            this.contextMenuStripConnector.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            resources.ApplyResources(this.contextMenuStripConnector, "contextMenuStripConnector");
            this.contextMenuStripConnector.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripConnector_Opening);
            // 
            // ConnectorContextMenuCut
            // 
            resources.ApplyResources(this.ConnectorContextMenuCut, "ConnectorContextMenuCut");
            this.ConnectorContextMenuCut.Name = "ConnectorContextMenuCut";
            this.ConnectorContextMenuCut.Click += new System.EventHandler(this.ContextMenuCut_Click);
            // 
            // ConnectorContextMenuCopy
            // 
            resources.ApplyResources(this.ConnectorContextMenuCopy, "ConnectorContextMenuCopy");
            this.ConnectorContextMenuCopy.Name = "ConnectorContextMenuCopy";
            this.ConnectorContextMenuCopy.Click += new System.EventHandler(this.ContextMenuCopy_Click);
            // 
            // ConnectorContextMenuPaste
            // 
            resources.ApplyResources(this.ConnectorContextMenuPaste, "ConnectorContextMenuPaste");
            this.ConnectorContextMenuPaste.Name = "ConnectorContextMenuPaste";
            this.ConnectorContextMenuPaste.Click += new System.EventHandler(this.ContextMenuPaste_Click);
            // 
            // ConnectorContextMenuDelete
            // 
            this.ConnectorContextMenuDelete.Image = Properties.Resources.delete;
            this.ConnectorContextMenuDelete.Name = "ConnectorContextMenuDelete";
            resources.ApplyResources(this.ConnectorContextMenuDelete, "ConnectorContextMenuDelete");
            this.ConnectorContextMenuDelete.Click += new System.EventHandler(this.ContextMenuDelete_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // ConnectorContextMenuTerminator
            // 
            this.ConnectorContextMenuTerminator.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TerminatorNone,
            this.TerminatorB,
            this.TerminatorF,
            this.TerminatorS0,
            this.TerminatorS1,
            this.TerminatorS2,
            this.TerminatorS3,
            this.TerminatorS4,
            this.TerminatorP});
            this.ConnectorContextMenuTerminator.Name = "ConnectorContextMenuTerminator";
            resources.ApplyResources(this.ConnectorContextMenuTerminator, "ConnectorContextMenuTerminator");
            // 
            // TerminatorNone
            // 
            resources.ApplyResources(this.TerminatorNone, "TerminatorNone");
            this.TerminatorNone.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TerminatorNone.Image = Properties.Resources.term_frame;
            this.TerminatorNone.Name = "TerminatorNone";
            this.TerminatorNone.Click += new System.EventHandler(this.Terminator_Click);
            // 
            // TerminatorB
            // 
            resources.ApplyResources(this.TerminatorB, "TerminatorB");
            this.TerminatorB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TerminatorB.Image = Properties.Resources.term_b;
            this.TerminatorB.Name = "TerminatorB";
            this.TerminatorB.Click += new System.EventHandler(this.Terminator_Click);
            // 
            // TerminatorF
            // 
            this.TerminatorF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TerminatorF.Image = Properties.Resources.term_f;
            resources.ApplyResources(this.TerminatorF, "TerminatorF");
            this.TerminatorF.Name = "TerminatorF";
            this.TerminatorF.Click += new System.EventHandler(this.Terminator_Click);
            // 
            // TerminatorS0
            // 
            resources.ApplyResources(this.TerminatorS0, "TerminatorS0");
            this.TerminatorS0.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TerminatorS0.Image = Properties.Resources.term_s0;
            this.TerminatorS0.Name = "TerminatorS0";
            this.TerminatorS0.Click += new System.EventHandler(this.Terminator_Click);
            // 
            // TerminatorS1
            // 
            resources.ApplyResources(this.TerminatorS1, "TerminatorS1");
            this.TerminatorS1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TerminatorS1.Image = Properties.Resources.term_s1;
            this.TerminatorS1.Name = "TerminatorS1";
            this.TerminatorS1.Click += new System.EventHandler(this.Terminator_Click);
            // 
            // TerminatorS2
            // 
            resources.ApplyResources(this.TerminatorS2, "TerminatorS2");
            this.TerminatorS2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TerminatorS2.Image = Properties.Resources.term_s2;
            this.TerminatorS2.Name = "TerminatorS2";
            this.TerminatorS2.Click += new System.EventHandler(this.Terminator_Click);
            // 
            // TerminatorS3
            // 
            resources.ApplyResources(this.TerminatorS3, "TerminatorS3");
            this.TerminatorS3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TerminatorS3.Image = Properties.Resources.term_s3;
            this.TerminatorS3.Name = "TerminatorS3";
            this.TerminatorS3.Click += new System.EventHandler(this.Terminator_Click);
            // 
            // TerminatorS4
            // 
            resources.ApplyResources(this.TerminatorS4, "TerminatorS4");
            this.TerminatorS4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TerminatorS4.Image = Properties.Resources.term_s4;
            this.TerminatorS4.Name = "TerminatorS4";
            this.TerminatorS4.Click += new System.EventHandler(this.Terminator_Click);
            // 
            // TerminatorP
            // 
            this.TerminatorP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TerminatorP.Image = Properties.Resources.term_b;
            this.TerminatorP.Name = "TerminatorP";
            resources.ApplyResources(this.TerminatorP, "TerminatorP");
            this.TerminatorP.Click += new System.EventHandler(this.Terminator_Click);
            // 
            // toolStripSeparatorConnectorDeleteCOnnector
            // 
            this.toolStripSeparatorConnectorDeleteCOnnector.Name = "toolStripSeparatorConnectorDeleteCOnnector";
            resources.ApplyResources(this.toolStripSeparatorConnectorDeleteCOnnector, "toolStripSeparatorConnectorDeleteCOnnector");
            // 
            // ConnectorContextMenuDeleteConnector
            // 
            this.ConnectorContextMenuDeleteConnector.Name = "ConnectorContextMenuDeleteConnector";
            resources.ApplyResources(this.ConnectorContextMenuDeleteConnector, "ConnectorContextMenuDeleteConnector");
            this.ConnectorContextMenuDeleteConnector.Click += new System.EventHandler(this.ContextMenuDeleteConnector_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // ConnectorContextMenuProperties
            // 
            this.ConnectorContextMenuProperties.Image = Properties.Resources.MenuItemProperties_Image;
            this.ConnectorContextMenuProperties.Name = "ConnectorContextMenuProperties";
            resources.ApplyResources(this.ConnectorContextMenuProperties, "ConnectorContextMenuProperties");
            this.ConnectorContextMenuProperties.Click += new System.EventHandler(this.ContextMenuProperties_Click);
            // 
            // contextMenuRepair
            // 
            this.contextMenuRepair.Name = "contextMenuRepair";
            this.contextMenuRepair.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            resources.ApplyResources(this.contextMenuRepair, "contextMenuRepair");
            // 
            // contextMenuStripPopup
            // 
            this.contextMenuStripPopup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripSeparator13,
            this.toolStripMenuItemGotoTarget,
            this.toolStripMenuItemReverseDirection,
            this.toolStripSeparator11,
            this.toolStripMenuItemEdit,
            this.toolStripSeparator2,
            this.toolStripMenuItemScale,
            this.toolStripMenuItemRotate,
            this.toolStripSeparator12,
            this.toolStripMenuItemExport,
            this.toolStripMenuItemSendToWebBasket,
            this.toolStripSeparator14,
            this.toolStripMenuItemProperties});
            this.contextMenuStripPopup.Name = "contextMenuStripPopup";
            this.contextMenuStripPopup.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            resources.ApplyResources(this.contextMenuStripPopup, "contextMenuStripPopup");
            this.contextMenuStripPopup.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripPopup_Opening);
            this.contextMenuStripPopup.MouseLeave += new System.EventHandler(this.contextMenuStripPopup_MouseLeave);
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.ContextMenuCut_Click);
            // 
            // toolStripMenuItem2
            // 
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.ContextMenuCopy_Click);
            // 
            // toolStripMenuItem3
            // 
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.ContextMenuPaste_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Image = Properties.Resources.delete;
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            this.toolStripMenuItem4.Click += new System.EventHandler(this.ContextMenuDelete_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // toolStripMenuItemGotoTarget
            // 
            this.toolStripMenuItemGotoTarget.Name = "toolStripMenuItemGotoTarget";
            resources.ApplyResources(this.toolStripMenuItemGotoTarget, "toolStripMenuItemGotoTarget");
            this.toolStripMenuItemGotoTarget.Click += new System.EventHandler(this.toolStripMenuItemGotoTarget_Click);
            // 
            // toolStripMenuItemReverseDirection
            // 
            this.toolStripMenuItemReverseDirection.Name = "toolStripMenuItemReverseDirection";
            resources.ApplyResources(this.toolStripMenuItemReverseDirection, "toolStripMenuItemReverseDirection");
            this.toolStripMenuItemReverseDirection.Click += new System.EventHandler(this.toolStripMenuItemReverseDirection_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // toolStripMenuItemEdit
            // 
            this.toolStripMenuItemEdit.Image = Properties.Resources.MenuItemEdit_Image;
            this.toolStripMenuItemEdit.Name = "toolStripMenuItemEdit";
            resources.ApplyResources(this.toolStripMenuItemEdit, "toolStripMenuItemEdit");
            this.toolStripMenuItemEdit.Click += new System.EventHandler(this.toolStripMenuItemEdit_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripMenuItemScale
            // 
            this.toolStripMenuItemScale.Name = "toolStripMenuItemScale";
            resources.ApplyResources(this.toolStripMenuItemScale, "toolStripMenuItemScale");
            this.toolStripMenuItemScale.Click += new System.EventHandler(this.toolStripMenuItemScale_Click);
            // 
            // toolStripMenuItemRotate
            // 
            this.toolStripMenuItemRotate.Name = "toolStripMenuItemRotate";
            resources.ApplyResources(this.toolStripMenuItemRotate, "toolStripMenuItemRotate");
            this.toolStripMenuItemRotate.Click += new System.EventHandler(this.toolStripMenuItemRotate_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // toolStripMenuItemExport
            // 
            this.toolStripMenuItemExport.Name = "toolStripMenuItemExport";
            resources.ApplyResources(this.toolStripMenuItemExport, "toolStripMenuItemExport");
            this.toolStripMenuItemExport.Click += new System.EventHandler(this.toolStripMenuItemExport_Click);
            // 
            // toolStripMenuItemSendToWebBasket
            // 
            this.toolStripMenuItemSendToWebBasket.Name = "toolStripMenuItemSendToWebBasket";
            resources.ApplyResources(this.toolStripMenuItemSendToWebBasket, "toolStripMenuItemSendToWebBasket");
            this.toolStripMenuItemSendToWebBasket.Click += new System.EventHandler(this.toolStripMenuItemSendToWebBasket_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            // 
            // toolStripMenuItemProperties
            // 
            this.toolStripMenuItemProperties.Image = Properties.Resources.MenuItemProperties_Image;
            this.toolStripMenuItemProperties.Name = "toolStripMenuItemProperties";
            resources.ApplyResources(this.toolStripMenuItemProperties, "toolStripMenuItemProperties");
            this.toolStripMenuItemProperties.Click += new System.EventHandler(this.toolStripMenuItemProperties_Click);
            // 
            // DrawPanelForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.DidaTreeViewPanel);
            this.Controls.Add(this.DrawPanel);
            this.Controls.Add(this.panelPageList);
            this.Controls.Add(this.SplitterPanelV);
            this.Controls.Add(this.SplitterPanelH);
            this.Controls.Add(this.RulerV);
            this.Controls.Add(this.RulerH);
            this.Controls.Add(this.panelCorner);
            this.Name = "DrawPanelForm";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.DrawPanelForm_Activated);
            this.Enter += new System.EventHandler(this.View_Enter);
            this.Deactivate += new System.EventHandler(this.DrawPanelForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DrawPanelForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DrawPanelForm_FormClosed);
            this.Load += new System.EventHandler(this.DrawPanelForm_Load);
            this.Shown += new System.EventHandler(this.DrawPanelForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DrawPanel_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DrawPanel_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DrawPanel_KeyUp);
            this.MouseEnter += new System.EventHandler(this.DrawPanelForm_MouseEnter);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.DrawPanel_PreviewKeyDown);
            this.Resize += new System.EventHandler(this.DrawPanelForm_Resize);
            this.contextMenuComponent.ResumeLayout(false);
            this.DrawPanel.ResumeLayout(false);
            this.SplitterPanelH.ResumeLayout(false);
            this.SplitterPanelV.ResumeLayout(false);
            this.panelCorner.ResumeLayout(false);
            this.panelCorner.PerformLayout();
            this.toolStripDividerCorner.ResumeLayout(false);
            this.toolStripDividerCorner.PerformLayout();
            this.panelPageList.ResumeLayout(false);
            this.DidaTreeViewPanel.ResumeLayout(false);
            this.contextMenuStripLine.ResumeLayout(false);
            this.contextMenuStripConnector.ResumeLayout(false);
            this.contextMenuStripPopup.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
