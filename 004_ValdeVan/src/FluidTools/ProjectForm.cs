/*
 * Hosts the project explorer, with one tab per open FTProject. Each tab's Tag holds a TreeViewEx2
 * that UpdateProject builds and loads; CurrentTreeView reads the selected tab, and CurrentProject,
 * CurrentFolder, CurrentCircuit and CurrentBoxId read that tree. Mouse, key and context-menu
 * handlers read the selection and hand work such as opening, adding, moving, copying and removing
 * pages or folders to MainFrame, then refresh the tree. Hovering a circuit node runs a two-stage
 * timer that shows an owner-drawn thumbnail tooltip and later hides it. Drag and drop draws its
 * insertion marker straight onto the tree, keeping that marker's state in static fields, and the
 * form can be docked in a panel with its own caption bar or float as a tool window.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.IO;
using System.Runtime.InteropServices;
using GalriVia;
using DevExpress.XtraGrid.Columns;
using FluidTools.Properties;


using System.Linq;
using Options = GalriVia.Options;

namespace FluidTools
{
    public partial class ProjectForm : Form
	{
		// DATA MEMBERS

        MainFrame mainFrame;
        /// <summary>
        /// Tree node that was selected when a drag entered this tree. DragOver puts the selection
        /// back on it, and DragDrop reads the dragged circuit or folder from its Tag rather than
        /// from the drag data.
        /// </summary>
        private System.Windows.Forms.TreeNode _drag_source_node = null;
        /// <summary>
        /// One timer serves both preview stages. Its Tag is an object[] {node, treeView} while it
        /// waits 1 s to show a preview, and the TreeView alone while it waits 4 s to hide it;
        /// preivew_timer_Tick tells the stages apart by that type. It is created on the first hover
        /// and disposed in FormClosing on MdiFormClosing.
        /// </summary>
        private System.Windows.Forms.Timer preivew_timer;
        /// <summary>
        /// Set by a mouse press on the caption label. The next mouse move while it is set unpins
        /// the form once and clears it, so pressing and dragging the caption undocks the window.
        /// </summary>
        private bool caption_mouse_down;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Each TabPage's Tag holds the TreeViewEx2 for one project, and the Tag of that tree's
        /// first root node holds the FTProject. CurrentTreeView, GetTabPage and CurrentProject all
        /// depend on this pairing.
        /// </summary>
        TabControlX tabControlProjects;
		/// <summary>
		/// Shown for nodes tagged with an FTCircuit or a long; treeViewProject_MouseClick and
		/// treeViewProject_AfterSelect assign it to the current tree's ContextMenuStrip.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip contextMenuStripFile;
		private System.Windows.Forms.ToolStripMenuItem menuItemDeleteFile;
		/// <summary>
		/// Fallback menu for any node that is not a circuit, not a long and not the
		/// FTConst._ObjectsToBePlaced folder, including the project root and clicks on empty space.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip contextMenuStripFolder;
		private System.Windows.Forms.ToolStripMenuItem menuItemRenameFile;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem menuItemCloseFileWindows;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemNewFolder;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorDeleteFolder;
		private System.Windows.Forms.ToolStripMenuItem menuItemFolderProps;
		private System.Windows.Forms.ToolStripMenuItem menuItemCircuitProps;
		/// <summary>
		/// Node icons handed to each new tree through SetImageList. UpdateProject can replace this
		/// field with grayscale or DPI-scaled copies before handing it on, so later tabs receive
		/// the replaced list.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeleteFolder;
        /// <summary>
        /// Shown only for an FTTreeNode whose text equals FTConst._ObjectsToBePlaced.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStripObjects;
        private System.Windows.Forms.ToolStripMenuItem menuItemOpenInSymbolLibrary;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem menuItemAddActivePage;
		private System.Windows.Forms.ToolStripMenuItem menuItemRemoveActivePage;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem menuItemNewCircuitFile;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem menuItemDuplicateFile;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorFileTopMost;
		private System.Windows.Forms.ToolStripMenuItem menuItemFileAlwaysOnTop;
		private System.Windows.Forms.ToolStripMenuItem menuItemFolderAlwaysOnTop;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorObjectsTopMost;
		private System.Windows.Forms.ToolStripMenuItem menuItemObjectsAlwaysOnTop;
		/// <summary>
		/// Owner-drawn tooltip reused for every tree. Its Tag holds the FTCircuit being previewed;
		/// PreviewToolTip_Draw renders that circuit, and treeViewProject_MouseMove compares the
		/// node under the pointer against it.
		/// </summary>
		private System.Windows.Forms.ToolTip PreviewToolTip = new System.Windows.Forms.ToolTip();
		/// <summary>
		/// Side length in pixels of the square preview: 128 at normal DPI, and multiplied by
		/// dpi_scale in the constructor when that exceeds 1.05, e.g. 192 at 1.5.
		/// </summary>
		private int PreviewSize = 128;
        /// <summary>
        /// Cached brushes for the selected node's background and text colors. The finalizer
        /// disposes both and sets them to null, and treeViewProject_DrawNode checks for null before
        /// using them.
        /// </summary>
        private System.Drawing.SolidBrush solidHighlightColorBrush = new SolidBrush(Color.FromKnownColor(KnownColor.Highlight));
        private System.Drawing.SolidBrush solidHighlightTextColorBrush = new SolidBrush(Color.FromKnownColor(KnownColor.HighlightText));
        /// <summary>
        /// Static, so every tree and every instance share one marker state. It holds the Y of the
        /// insertion line currently drawn, or -1 when no line is drawn. UpdateDragFeedback and
        /// ClearDragFeedback erase the line by redrawing it in the tree's BackColor at this Y, so
        /// the value has to match what is on screen.
        /// </summary>
        private static int _drag_drop_hot_track_Y = -1;
        /// <summary>
        /// Rectangle currently drawn around a drop-target node; a Height of 0 means no rectangle is
        /// drawn. It is erased the same way as the line, by redrawing it in BackColor.
        /// </summary>
        private static Rectangle _drag_drop_drop_rect;
        /// <summary>
        /// Attached to the tab strip itself; its commands act on CurrentProject, which is the
        /// project of the selected tab.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTab;
		private System.Windows.Forms.ToolStripMenuItem menuItemCloseProject;
		private System.Windows.Forms.ToolStripMenuItem menuItemProjectProperties;
        private System.Windows.Forms.ToolStripMenuItem MenuItemCopyFileToOtherProject;
        /// <summary>
        /// Image list of the tab strip, with two keyed entries.
        /// </summary>
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.ToolStripMenuItem menuItemRenumberPagesFile;
        private System.Windows.Forms.ToolStripMenuItem menuItemRenumberPagesFolder;
        private System.Windows.Forms.ToolStripMenuItem menuItemDuplicateFolder;
        private System.Windows.Forms.ToolStripMenuItem MenuItemCopyFolderToOtherProject;
        private System.Windows.Forms.ToolStripMenuItem menuItemCleanUpProject;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem menuItemExpandNode;
        private System.Windows.Forms.ToolStripMenuItem menuItemCollapseNode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem menuItemManagePositionNumbers;
        /// <summary>
        /// Caption bar, shown only while the form is docked. ProjectForm_DockChanged hides it when
        /// Dock is None and gives its height to the tab control.
        /// </summary>
        private System.Windows.Forms.Panel panelCaption;
        private System.Windows.Forms.Label labelCaption;
        private System.Windows.Forms.Button buttonUnpin;
        private System.Windows.Forms.Button buttonClose;

        // CONSTRUCTORS

        public ProjectForm(MainFrame parent)
		{
			// Creates every control and menu; the statements below read fields that it assigns.
			InitializeComponent();

            // The menu and caption texts set in InitializeComponent are keys beginning with "~".
            // This call covers the whole form once, and each context menu calls TranslateControls
            // again on its items when it opens.
            GalriVia.SharedResources.TranslateControls(this);

			// Handlers below pass their work to this MainFrame, and UpdateProject reads its panels
			// and layout flags to decide where the form appears.
			this.mainFrame = parent;

            // The tab height is scaled only when dpi_scale exceeds 1.05 and the current height is
            // below 22 × dpi_scale. At 1.5 the limit is 33, so the designer's 22 becomes 22 × 1.5
            // = 33, converted back to a Size through _f3327_.
            if (GalriVia.SharedResources.dpi_scale > 1.05)
            {
                if (this.tabControlProjects.ItemSize.Height < GalriVia.SharedResources.dpi_scale * 22)
                {
                    tabControlProjects.ItemSize = new SizeD(tabControlProjects.ItemSize.Width, tabControlProjects.ItemSize.Height * GalriVia.SharedResources.dpi_scale)._f3327_();
                }
            }

            // Same 1.05 threshold as above; at or below it the preview keeps its 128 pixels.
            if (GalriVia.SharedResources.dpi_scale > 1.05) PreviewSize = (int)(PreviewSize * SharedResources.dpi_scale);

            // OwnerDraw sends painting to PreviewToolTip_Draw, and the Popup handler fixes the
            // size. All delays are set to zero because preivew_timer and PreviewTimerEnd handle
            // the timing.
            this.PreviewToolTip.OwnerDraw = true;
            this.PreviewToolTip.AutoPopDelay = 0;
            this.PreviewToolTip.AutomaticDelay = 0;
            this.PreviewToolTip.ReshowDelay = 0;
            this.PreviewToolTip.Draw += PreviewToolTip_Draw;
            this.PreviewToolTip.Popup += PreviewToolTip_Popup;

            // The position-number menu item is hidden unless the FixedPosNumbers option feature is
            // present.
            if (!GalriVia.SharedResources.HasOption(GalriVia.SharedResources.OptionFeatures.FixedPosNumbers))
            {
                menuItemManagePositionNumbers.Visible = false;
            }

            // Under the FluidDrawV7 option the new-folder icon is replaced by a grayscale copy;
            // UpdateProject converts the tree icons the same way.
            if (SharedResources.HasOption(SharedResources.OptionFeatures.FluidDrawV7))
            {
                this.toolStripMenuItemNewFolder.Image = GalriVia.ImageUtils.MakeGrayscale(this.toolStripMenuItemNewFolder.Image as Bitmap);
            }
		}

        /// <summary>
        /// Runs when the form is collected. It releases the two highlight brushes and nulls the
        /// fields, and treeViewProject_DrawNode falls back to default drawing when it finds them
        /// null.
        /// </summary>
        ~ProjectForm()
        {
            solidHighlightColorBrush.Dispose();
            solidHighlightColorBrush = null;
            solidHighlightTextColorBrush.Dispose();
            solidHighlightTextColorBrush = null;
        }

        /// <summary>
        /// The tree of the selected tab, read from the tab's Tag. It is null when no tab is
        /// selected, when the tab has no Tag, or when the cast throws because the Tag is not a
        /// TreeViewEx2. Several members below use the result without a null check and rely on their
        /// own catch blocks.
        /// </summary>
        private TreeViewEx2 CurrentTreeView
        {
            get
            {
                try
                {
                    if (tabControlProjects.SelectedTab != null && tabControlProjects.SelectedTab.Tag != null)
                    {
                        return (TreeViewEx2)tabControlProjects.SelectedTab.Tag;
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Paints the preview for the FTCircuit in PreviewToolTip.Tag. The circuit renders itself
        /// into a bitmap 3 pixels smaller in each direction (125×125 for a 128 tooltip), white is
        /// made transparent so the background shows through, and the bitmap is drawn at (1,1) and
        /// disposed. A null bitmap or any exception clears the area to the Control color, and the
        /// border is always drawn last.
        /// </summary>
        private void PreviewToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            // Under FluidDrawV7 the background color is forced to white before DrawBackground uses
            // it.
            if (SharedResources.HasOption(SharedResources.OptionFeatures.FluidDrawV7))
            {
                this.PreviewToolTip.BackColor = Color.White;
            }

            e.DrawBackground();
            
            Graphics g = e.Graphics;

            try
            {
                XMLInOut xml = new XMLInOut(null);

                if (this.PreviewToolTip.Tag != null && this.PreviewToolTip.Tag is FTCircuit)
                {
                    Bitmap preview_bmp = null;

                    FTCircuit circ = (FTCircuit)this.PreviewToolTip.Tag;
                    // A scale of -1 is passed to GetBitmap unchanged, together with the target
                    // width and height.
                    double scale = -1;
                    preview_bmp = circ.GetBitmap(g, e.Bounds.Size.Width - 3, e.Bounds.Size.Height - 3, scale, true);

                    if (preview_bmp == null)
                    {
                        g.Clear(Color.FromKnownColor(KnownColor.Control));
                    }
                    else
                    {
                        preview_bmp.MakeTransparent(Color.White);
                        g.DrawImage(preview_bmp, 1, 1);
                        preview_bmp.Dispose();
                    }

                }
            }
            catch
            {
                g.Clear(Color.FromKnownColor(KnownColor.Control));
            }
            
            e.DrawBorder();
        }

        /// <summary>
        /// Fixes the tooltip to a PreviewSize square whatever text Show received, e.g. 128×128, or
        /// 192×192 at dpi_scale 1.5.
        /// </summary>
        private void PreviewToolTip_Popup(object sender, PopupEventArgs e)
        {
            try
            {
                e.ToolTipSize = new System.Drawing.Size(PreviewSize, PreviewSize);
            }
            catch
            {
            }
        }

        /// <summary>
        /// First preview stage. It cancels any preview already in progress, then arms the shared
        /// timer for 1000 ms with the hovered node and its tree in the Tag. Nothing happens while
        /// the ShowProjectTreePreviewWindow option is off.
        /// </summary>
        private void treeViewProject_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            try {
                if (!Options.OptionsInstance.ShowProjectTreePreviewWindow.Value) return;
                TreeView treeView = (TreeView)sender;

                // Stopping first also hides a preview left over from another node, so the single
                // PreviewToolTip never shows two circuits in turn without a fresh wait.
                PreviewTimerEnd(treeView);

                if (preivew_timer == null)
                {
                    preivew_timer = new System.Windows.Forms.Timer();
                    preivew_timer.Tick += preivew_timer_Tick;
                }
                preivew_timer.Tag = new object[] { e.Node, treeView };
                preivew_timer.Interval = 1000;
                preivew_timer.Start();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stops the timer before acting, so each arming yields one tick. A TreeView Tag means the
        /// 4-second display time set by DisplayPreview has run out, and the preview is closed. An
        /// object[] Tag means the 1-second hover wait has run out, and the preview is shown for the
        /// stored node.
        /// </summary>
        void preivew_timer_Tick(Object state, EventArgs myEventArgs)
        {
            try
            {
                preivew_timer.Stop();

                if (preivew_timer.Tag is TreeView)
                {
                    PreviewTimerEnd((TreeView)preivew_timer.Tag);
                }
                else if (preivew_timer.Tag is object[])
                {
                    object[] o = (object[])preivew_timer.Tag;
                    DisplayPreview((TreeNode)o[0], (TreeView)o[1]);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows a preview only for a node tagged with an FTCircuit that has at least one
        /// component; every other case ends any preview. After showing, it re-arms the timer for
        /// 4000 ms with the tree as Tag, so the next tick hides the preview.
        /// </summary>
        private void DisplayPreview(TreeNode node, TreeView treeView)
        {
            try
            {
                if (!Options.OptionsInstance.ShowProjectTreePreviewWindow.Value) return;

                if (treeView != null && node != null)
                {
                    if (node.Tag is FTCircuit)
                    {
                        FTCircuit current_cirbuff = (FTCircuit)node.Tag;
                        if (current_cirbuff.Components != null && current_cirbuff.Components.Count > 0)
                        {
                            // show
                            int offsetX = 32;
                            if (SharedResources.dpi_scale > 1.05) offsetX = (int)(offsetX * SharedResources.dpi_scale);

                            int offsetY = 8;
                            if (SharedResources.dpi_scale > 1.05) offsetY = (int)(offsetY * SharedResources.dpi_scale);
                            int rm_height = 16;
                            if (SharedResources.dpi_scale > 1.05) rm_height = (int)(rm_height * SharedResources.dpi_scale);

                            // Placement at normal DPI is 32 pixels right plus 8 more, and the
                            // preview height plus 16 pixels up from the node's bottom. For a node
                            // at X 40, Y 50, size 100×16 this gives (40 + 32 + 8, 50 + 16 − 16 −
                            // 128) = (80, −78), in tree coordinates above the node. Math.Min keeps
                            // the 32-pixel step within a narrower node's width.
                            Point ptl = new Point(
                                node.Bounds.X + Math.Min(offsetX, node.Bounds.Width) + offsetY,
                                node.Bounds.Y + node.Bounds.Height - rm_height - PreviewSize);
                            treeView.PointToScreen(ptl);
                            if (PreviewToolTip.Tag == null)
                            {
                                this.PreviewToolTip.Show(Application.ExecutablePath, treeView, ptl); // this is a trick to preload the "show" call to increase drawing performance
                            }
                            // The circuit is stored before the real Show, so PreviewToolTip_Draw
                            // finds it when the tooltip paints.
                            PreviewToolTip.Tag = node.Tag;
                           
                           
                            // The text argument is not painted, because PreviewToolTip_Draw draws
                            // only the background, the circuit bitmap and the border.
                            this.PreviewToolTip.Show(Application.ExecutablePath, treeView, ptl);
                            
                            if (preivew_timer != null)
                            {
                                preivew_timer.Interval = 4000;
                                preivew_timer.Tag = treeView; // this will be used in the next timer tick to terminate the preview
                                preivew_timer.Start();
                            }
                        }
                        else
                        {
                            PreviewTimerEnd(treeView);
                        }
                    }
                    else
                    {
                        PreviewTimerEnd(treeView);
                    }
                }
                else
                {
                    PreviewTimerEnd(treeView);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cancels both preview stages. It stops the timer and clears both Tags, so a later tick or
        /// MouseMove has nothing to act on, then hides the tooltip on the given tree. It does
        /// nothing until the first hover has created the timer.
        /// </summary>
        public void PreviewTimerEnd(TreeView treeView) 
        {
            try
            {
                if (preivew_timer != null)
                {
                    preivew_timer.Stop();
                    preivew_timer.Tag = null;
                    PreviewToolTip.Tag = null;
                    PreviewToolTip.Hide(treeView);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trees use OwnerDrawText. Only a node whose State is exactly Selected is painted here,
        /// with a Highlight fill, a Highlight frame one pixel shorter than the bounds, and black
        /// text in the tree's font. Every other state, including Selected combined with other flags
        /// such as Focused, falls to DrawDefault, as does the case where the finalizer has nulled
        /// the brushes.
        /// </summary>
        private void treeViewProject_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            try
            {
                if (solidHighlightTextColorBrush != null && solidHighlightColorBrush != null)
                {
                    TreeView tv = sender as TreeView;
                    if (e.State == TreeNodeStates.Selected)
                    {
                        e.Graphics.FillRectangle(solidHighlightColorBrush, e.Bounds);
                        e.Graphics.DrawRectangle(SystemPens.Highlight, new Rectangle(e.Bounds.Location, new Size(e.Bounds.Width, e.Bounds.Height - 1)));
                        TextRenderer.DrawText(e.Graphics, e.Node.Text, tv.Font, e.Bounds.Location, Color.Black);
                        return;
                    }
                }
            }
            catch
            {
            }
            e.DrawDefault = true;
        }

        /// <summary>
        /// Leaving the tree ends both preview stages for it.
        /// </summary>
        private void treeViewProject_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                TreeView tv = (TreeView)sender;
                PreviewTimerEnd(tv);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Hides the preview as soon as the pointer is over empty space or over a node whose Tag is
        /// not the previewed object; the comparison is by reference. The timer is not touched here.
        /// </summary>
        private void treeViewProject_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                TreeView tv = (TreeView)sender;
                TreeNode node = tv.GetNodeAt(e.Location);
                if (node == null || node.Tag != PreviewToolTip.Tag)
                {
                    PreviewToolTip.Tag = null;
                    PreviewToolTip.Hide(tv);
                }
            }
            catch
            {
            }
        }

        // PROPERTIES

        public FTProject CurrentProject
        {
            // Null unless the current tree's first root node is tagged with an FTProject.
            get
            {
                TreeView tv = CurrentTreeView;
                if (tv != null && tv.Nodes != null && tv.Nodes.Count > 0 && tv.Nodes[0].Tag is FTProject)
                {
                    return (FTProject)tv.Nodes[0].Tag;
                }
                else return null;
            }

            // Selecting another tab fires SelectedIndexChanged, which updates mainFrame._f1a5f_. A
            // project without a tab is ignored.
            set
            {
                TabPage page = GetTabPage(value);
                if (page != null) tabControlProjects.SelectedTab = page;
            }
        }

        /// <summary>
        /// Precondition: a tab must be selected, because CurrentTreeView is used directly. Callers
        /// in this form reach it inside try blocks.
        /// </summary>
        public FTTreeNode CurrentFolder
        {
            get {
                return CurrentTreeView.SelectedFolder;
            }
        }

        /// <summary>
        /// Unlike CurrentFolder and CurrentBoxId, this property tolerates a missing tab: the getter
        /// returns null and the setter does nothing.
        /// </summary>
        public FTCircuit CurrentCircuit
        {
            get {
                var treeView = CurrentTreeView;
                if (treeView == null) return null;
                return treeView.SelectedCircuit;
            }
            set {
                var treeView = CurrentTreeView;
                treeView?.SelectCircuit(value);
            }
        }

        /// <summary>
        /// OpenSelectedItem and the Open menu item pass this value with CurrentCircuit to
        /// ShowCircuitWindow. It needs a selected tab.
        /// </summary>
        public long CurrentBoxId
        {
            get {
                return CurrentTreeView.SelectedBoxId;
            }
            set {
                CurrentTreeView.SelectBox(value);
            }
        }

        /// <summary>
        /// Finds the tab whose tree's root node Tag is the same FTProject instance, by reference
        /// comparison. It returns null for a null project, for a project without a tab, or on any
        /// exception while scanning.
        /// </summary>
        private TabPage GetTabPage(FTProject prj)
        {
            try
            {
                if (prj == null) return null;

                foreach (TabPage page in tabControlProjects.TabPages)
                {
                    if (page.Tag is TreeViewEx2)
                    {
                        TreeViewEx2 treeView = (TreeViewEx2)page.Tag;
                        if (treeView.Nodes != null && treeView.Nodes.Count > 0 && treeView.Nodes[0].Tag is FTProject && treeView.Nodes[0].Tag == prj)
                        {
                            return page;
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        public void RemoveProject(FTProject project)
        {
            RemoveProjectTab(project);
        }

        /// <summary>
        /// A newly created tab is selected inside UpdateProject, so CurrentProject then names the
        /// added project and is handed to mainFrame._f1a5f_. For a project that already has a tab,
        /// CurrentProject stays the selected tab's project.
        /// </summary>
        public void AddProject(FTProject project)
        {
            UpdateProject(project, true);
            mainFrame._f1a5f_ = CurrentProject;
        }

        /// <summary>
        /// Refresh only: a project without a tab is ignored because add_new is false.
        /// </summary>
        public void UpdateProject(FTProject project)
        {
            UpdateProject(project, false);
        }
        /// <summary>
        /// Builds or reuses the project's tab and reloads its tree from the project. It returns at
        /// once for a null project, for a project without RootFolder, or for a call from a thread
        /// other than the UI thread; such calls are dropped, not marshalled. The result of
        /// TreeViewEx2.LoadProject then decides whether the form is placed or hidden, and a new tab
        /// is added last, after its tree has been filled.
        /// </summary>
        private void UpdateProject(FTProject project, bool add_new)
        {
            if(project == null || project.RootFolder == null || this.InvokeRequired) return;
            try
            {
                TabPage page = GetTabPage(project);
                TabPage new_page = null; 
                TreeViewEx2 treeView = null;
                if (page == null)
                {
                    // Without add_new, a missing tab means there is nothing to refresh.
                    if(!add_new) return;
                    new_page = new TabPage();
                    treeView = new TreeViewEx2();
                    new_page.Tag = treeView;

                    // Each tab gets its own tree wired to the same handlers; the handlers find the
                    // tree through sender or CurrentTreeView.
                    treeView.AllowDrop = true;
                    treeView.Dock = System.Windows.Forms.DockStyle.Fill;
                    treeView.HideSelection = false;
                    treeView.Location = new System.Drawing.Point(3, 3);
                    treeView.ShowNodeToolTips = true;
                    treeView.Size = new System.Drawing.Size(278, 234);
                    treeView.TabIndex = 0;
                    treeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewProject_ItemDrag); // this is to prepare drag and drop
                    treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewProject_AfterSelect); // this determines which context menu is shown when we right click
                    treeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewProject_NodeMouseDoubleClick);
                    treeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewProject_DragDrop);
                    treeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewProject_DragEnter);
                    treeView.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewProject_DragOver);
                    treeView.MouseClick += new MouseEventHandler(this.treeViewProject_MouseClick);
                    treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewProject_KeyDown);
                    treeView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeViewProject_KeyUp);
                    treeView.DragLeave += new System.EventHandler(this.treeViewProject_DragLeave);
                    treeView.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(this.treeViewProject_NodeMouseHover);
                    treeView.MouseLeave += treeViewProject_MouseLeave;
                    treeView.MouseMove += treeViewProject_MouseMove;
                    // OwnerDrawText makes the tree raise DrawNode for each node label, which
                    // treeViewProject_DrawNode handles.
                    treeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
                    treeView.DrawNode += treeViewProject_DrawNode;

                    new_page.Controls.Add(treeView);
                    page = new_page;

					// Under FluidDrawV7, imageList1 is replaced by grayscale copies of its
					// bitmaps. Because the field itself is replaced, this step and the scaling
					// below work on whatever list the previous tab left in it.
					if (SharedResources.HasOption(SharedResources.OptionFeatures.FluidDrawV7))
					{
						ImageList backupImageList = this.imageList1;
						this.imageList1 = new ImageList();
						foreach (Bitmap bmp in backupImageList.Images)
						{
							Bitmap monochrome = GalriVia.ImageUtils.MakeGrayscale(bmp);
                            imageList1.Images.Add(monochrome);
                        }
                    }
                    // Above a scale of 1, the tree takes a clone of the main menu font and the
                    // icons are resized to 16 × dpi_scale pixels: 24 at 1.5, and 20 at 1.3 because
                    // the cast truncates 20.8. This threshold is 1 rather than the 1.05 used
                    // elsewhere, so at 1.03 the icons are rebuilt at 16 pixels. ImageSize is set
                    // to match after the images are added.
                    if (SharedResources.dpi_scale > 1)
                    {
                        treeView.Font = (System.Drawing.Font)mainFrame.menuStrip1.Font.Clone();

                        ImageList backupImageList = this.imageList1;
						this.imageList1 = new ImageList();
						int imgage_size = (int)(16 * SharedResources.dpi_scale);
						foreach (Bitmap bmp in backupImageList.Images)
						{
							Bitmap nb = new Bitmap(bmp, imgage_size, imgage_size);
							imageList1.Images.Add(nb);
                        }
                        this.imageList1.ImageSize = new System.Drawing.Size(imgage_size, imgage_size);
                    }

                    treeView.SetImageList(imageList1);
                }
                else
                {
                    // An existing tab is reused, and its tree is reloaded below.
                    treeView = (TreeViewEx2)page.Tag;
                }

                // The bool returned by LoadProject chooses between the two placement paths below.
                bool first = treeView.LoadProject(project);
                 
                // On a true result the tab is titled from the root node text, with the project
                // path as tooltip, and the form is shown. It is docked into mainFrame._f3cd_ or
                // mainFrame._fd08_ when the matching flag of mainFrame._f1aa9_ is set; otherwise
                // it floats as a sizable tool window at the saved location and size. Each case is
                // skipped when the form is already in that state.
                if (first)
                {
                    if (treeView.Nodes != null && treeView.Nodes.Count > 0)
                    {
                        tabControlProjects.SetTabTitle(page, treeView.Nodes[0].Text, true);
                        page.ToolTipText = project.FullPath;
                    }

                    if (mainFrame._f1aa9_._f2341_)
                    {
                        if (this.Parent != mainFrame._f3cd_)
                            mainFrame.ShowChildForm(this, mainFrame._f3cd_);
                    }
                    else if (mainFrame._f1aa9_._f2342_)
                    {
                        if (this.Parent != mainFrame._fd08_)
                            mainFrame.ShowChildForm(this, mainFrame._fd08_);
                    }
                    else if(!TopMost || !Location.Equals(mainFrame._f1aa9_._f2343_) || !Size.Equals(mainFrame._f1aa9_._f2344_))
                    {
                        FormBorderStyle = FormBorderStyle.SizableToolWindow;
                        MainFrame.SetChildFormSysMenu(this);
                        Show();
                        // Show runs before Location and Size are assigned, so the saved placement,
                        // passed through ForceToMainScreen, is applied to the visible window.
                        Location = GalriVia.WindowPlacement.ForceToMainScreen(mainFrame._f1aa9_._f2343_);
                        Size = mainFrame._f1aa9_._f2344_;
                    }
                }
                else if (this.Parent is Panel)
                {
                    Panel panel1 = (Panel)this.Parent;
                    mainFrame.DetachChildForm(this, (Panel)this.Parent);
                    mainFrame.ToggleProjectView();
                    if (panel1 == mainFrame._f3cd_)
                    {
                        mainFrame._f1aa9_._f2341_ = true;
                    }
                    if (panel1 == mainFrame._fd08_)
                    {
                        mainFrame._f1aa9_._f2342_ = true;
                    }
                }
                else
                {
                    this.Hide();
                }
                
                // The new tab is added only after loading and placement. Selecting it fires
                // SelectedIndexChanged, which updates mainFrame._f1a5f_ and brings the form to the
                // front.
                if (new_page != null)
                {
                    tabControlProjects.TabPages.Add(new_page);
                    tabControlProjects.SelectedTab = new_page;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A project without a tab is ignored.
        /// </summary>
        public void RemoveProjectTab(FTProject project)
        {
            try {
                TabPage page = GetTabPage(project);
                if (page != null) tabControlProjects.TabPages.Remove(page);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the selected circuit or objects folder. With Shift held it also closes the view
        /// that was active before, provided that view shows a different circuit of the same
        /// project. The active view is captured before OpenSelectedItem runs, so the comparison is
        /// against the view that was active when the click arrived.
        /// </summary>
        private void treeViewProject_NodeMouseDoubleClick(System.Object sender, TreeNodeMouseClickEventArgs e)
		{
			try {
				DrawingView circuitForm = this.mainFrame._f1aca_;
                OpenSelectedItem();
                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift && circuitForm != null && CurrentTreeView.SelectedCircuit != null && CurrentTreeView.SelectedCircuit != circuitForm.Circuit)
                {
                    FTProject prj = (FTProject)CurrentTreeView.Nodes[0].Tag;
                    if (prj.Contains(circuitForm.Circuit))
                    {
                        circuitForm.Close();
                    }
                }
            }
			catch {
			}
		}
		/// <summary>
		/// A selected circuit opens through ShowCircuitWindow together with CurrentBoxId.
		/// Otherwise, for the FTConst._ObjectsToBePlaced folder only, a library tab is added with
		/// the project's file name, unless libraryWindow already has a tab for that node. Other
		/// folders do nothing.
		/// </summary>
		private void OpenSelectedItem()
		{
			try	{
				FTCircuit cirbuff = this.CurrentCircuit;
				if (cirbuff != null) {
					this.mainFrame.ShowCircuitWindow(cirbuff, this.CurrentBoxId, true);
				}
				else {
					FTTreeNode node = this.CurrentFolder;
					if (node != null && node.text == FTConst._ObjectsToBePlaced && mainFrame.libraryWindow.FindLibraryByNode(node) == null) {
						this.mainFrame.libraryWindow.AddLibraryTab(node, ((FTProject)((TreeViewEx2)this.tabControlProjects.SelectedTab.Tag).Nodes[0].Tag).file_name, true, true);
					}
				}
			}
			catch  {
			}
		}

		/// <summary>
		/// A user close is cancelled and turned into a view toggle, so the form and its tabs
		/// survive. When the MDI parent closes, the preview timer is unhooked and disposed. Other
		/// close reasons pass through unchanged.
		/// </summary>
		private void ProjectForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing) {
                e.Cancel = true;
                this.mainFrame.ToggleProjectView();
                return;
            }

            if (e.CloseReason == CloseReason.MdiFormClosing)
            {
                if (preivew_timer != null)
                {
                    preivew_timer.Tick -= preivew_timer_Tick;
                    preivew_timer.Dispose();
                    preivew_timer = null;
                }
            }
        }

		// TREE KEYS

		public void treeViewProject_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Handles three keys for the current project. Ctrl+Up or Ctrl+Down moves the selected
			// circuit or folder one place within its parent's list, Return opens the selection
			// like a double click, and Delete removes the selected circuit or folder through the
			// context-menu handlers. Focus goes back to the form and then the tree after Return
			// and Delete.
			try {
				if (this.CurrentProject != null) {
					if ((Control.ModifierKeys & Keys.Control) == Keys.Control) {
						int dir = 0;
                        if (e.KeyCode == Keys.Up)
                        {
                            dir = -1;
                        }
                        if (e.KeyCode == Keys.Down)
                        {
                            dir = +1;
                        }
						if (dir != 0) {
							System.Windows.Forms.TreeNode node = this.CurrentTreeView.SelectedNode;
							if (node != null && node.Tag != null && node.Parent != null) {
								if (node.Tag is FTCircuit) {
									FTCircuit circ = (FTCircuit)node.Tag;
                                    FTTreeNode parent = this.CurrentProject.GetParentFolder(circ);
									// Worked example: with circuits [A, B, C] and B selected,
									// Ctrl+Up finds index 1, removes B and inserts it at 0, giving
									// [B, A, C]. Ctrl+Up on the first element and Ctrl+Down on the
									// last leave the list unchanged.
									if (parent != null && parent.Circuits.Contains(circ)) {
										int index = parent.Circuits.IndexOf(circ);
										if (dir < 0 && index > 0) {
											parent.Circuits.Remove(circ);
											parent.Circuits.Insert(index - 1, circ);
										}
										if (dir > 0 && index < parent.Circuits.Count - 1) {
											parent.Circuits.Remove(circ);
											parent.Circuits.Insert(index + 1, circ);
										}
									}
								}
								// Folders are reordered the same way within their parent's
								// TreeNodes list; a folder without a Parent is left where it is.
								if (node.Tag is FTTreeNode) {
									FTTreeNode treeNode = (FTTreeNode)node.Tag;
									if (treeNode.Parent != null && treeNode.Parent.TreeNodes.Contains(treeNode)) {
										int index = treeNode.Parent.TreeNodes.IndexOf(treeNode);
										if (dir < 0 && index > 0) {
											treeNode.Parent.TreeNodes.Remove(treeNode);
											treeNode.Parent.TreeNodes.Insert(index - 1, treeNode);
										}
										if (dir > 0 && index < treeNode.Parent.TreeNodes.Count - 1) {
											treeNode.Parent.TreeNodes.Remove(treeNode);
											treeNode.Parent.TreeNodes.Insert(index + 1, treeNode);
										}
									}
								}
								// Runs after any Ctrl+Up or Ctrl+Down on a node that has a parent,
								// even when the index check left the list unchanged. It then
								// reloads this tree and the main window's project view so the new
								// order is shown.
								this.CurrentProject.Modified = true;
                                UpdateProject(this.CurrentProject);
								this.mainFrame.UpdateProjectView(this.CurrentProject);
							}
						}
					}
					if ((e.KeyCode == Keys.Return)) {
						DrawingView circuitForm = this.mainFrame._f1aca_;
                        this.OpenSelectedItem();
                        if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift && circuitForm != null && CurrentTreeView.SelectedCircuit != null && CurrentTreeView.SelectedCircuit != circuitForm.Circuit)
                        {
                            FTProject prj = (FTProject)CurrentTreeView.Nodes[0].Tag;
                            if (prj.Contains(circuitForm.Circuit))
                            {
                                circuitForm.Close();
                            }
                        }
                        Focus();
						CurrentTreeView.Focus();
					}
					// The choice follows CurrentCircuit; without a circuit the folder handler
					// runs, and it acts only when SelectedFolder is not null.
					if ((e.KeyCode == Keys.Delete)) {
						if (CurrentCircuit != null) {
							this.menuItemDeleteFile_Click(sender, new EventArgs());
						}
						else {
							this.menuItemDeleteFolder_Click(sender, new EventArgs());
						}
						Focus();
						CurrentTreeView.Focus();
					}
				}
			}
			catch  {
			}
        }

        /// <summary>
        /// Shift with Up, Down or Right steps through pages. When the selection is not a circuit it
        /// jumps to the next circuit node for Down, or to the previous one for Up and Right. It
        /// then opens the selected circuit and closes the previously active view if that view
        /// showed another circuit of this project. It runs on key up, so it sees the selection the
        /// tree set while handling the key down.
        /// </summary>
        public void treeViewProject_KeyUp(Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try	{
				if (this.CurrentProject != null && (Control.ModifierKeys & Keys.Shift) == Keys.Shift) {
					if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down ||  e.KeyCode == Keys.Right) {
						DrawingView circuitForm = this.mainFrame._f1aca_;
                        if(CurrentTreeView.SelectedCircuit == null) {
                            System.Windows.Forms.TreeNode child = e.KeyCode == Keys.Down ? GetNextCircuitNode(this.CurrentTreeView.SelectedNode) : GetPreviousCircuitNode(this.CurrentTreeView.SelectedNode);
                            if (child != null) {
                                CurrentTreeView.SelectedNode = child;
                            }
                        }
                        if (CurrentTreeView.SelectedCircuit != null)
                        {
                            this.OpenSelectedItem();
                        }
						if (circuitForm != null && CurrentTreeView.SelectedCircuit != null && CurrentTreeView.SelectedCircuit != circuitForm.Circuit)
                        {
                            FTProject prj = (FTProject)CurrentTreeView.Nodes[0].Tag;
                            if (prj.Contains(circuitForm.Circuit))
                            {
                                circuitForm.Close();
                            }
                        }
                        
                        this.Focus();
						CurrentTreeView.Focus();
					}
				}
			}
			catch  {
			}
		}

        /// <summary>
        /// Walks the nodes in the order CurrentTreeView enumerates them and remembers the last
        /// circuit node seen. When node is reached it returns that remembered node, i.e. the
        /// nearest circuit before node. The result is null when no circuit comes before node or
        /// node is not found.
        /// </summary>
        private TreeNode GetPreviousCircuitNode(TreeNode node)
        {
            try {
                TreeNode found_node = null;
                foreach (System.Windows.Forms.TreeNode child_node in CurrentTreeView)
                {
                    if (child_node == node) return found_node;
                    if (child_node.Tag is FTCircuit) found_node = child_node;
                }

            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Returns the first circuit node enumerated after node. The result is null when node is
        /// last, when node is absent, or when no circuit follows it.
        /// </summary>
        private TreeNode GetNextCircuitNode(TreeNode node)
        {
            try
            {
                bool found = false ;
                foreach (System.Windows.Forms.TreeNode child_node in CurrentTreeView)
                {
                    if (found && child_node.Tag is FTCircuit) return child_node;
                    if (child_node == node)
                    {
                        found = true;
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Selects the node under the pointer, or keeps the current selection when the click lands
        /// on empty space. It then picks the context menu from that node's Tag: an FTCircuit or a
        /// long selects the file menu, the FTConst._ObjectsToBePlaced folder selects the objects
        /// menu, and anything else, including no node, selects the folder menu. On an exception the
        /// tree gets no context menu.
        /// </summary>
        private void treeViewProject_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try {
                System.Windows.Forms.TreeNode node = CurrentTreeView.GetNodeAt(e.Location);
                if (node != null) {
                    CurrentTreeView.SelectedNode = node;
				}
				else {
                    node = CurrentTreeView.SelectedNode;
				}
				if (node != null && node.Tag != null && node.Tag is FTCircuit) {
					CurrentTreeView.ContextMenuStrip = this.contextMenuStripFile;
				}
				else if (node != null && node.Tag != null && node.Tag is long) {
					CurrentTreeView.ContextMenuStrip = this.contextMenuStripFile;
				}
				else if (node != null && node.Tag != null && node.Tag is FTTreeNode && ((FTTreeNode)node.Tag).text == FTConst._ObjectsToBePlaced) {
					CurrentTreeView.ContextMenuStrip = this.contextMenuStripObjects;
				}
				else {
					CurrentTreeView.ContextMenuStrip = this.contextMenuStripFolder;
				}
			}
			catch  {
				CurrentTreeView.ContextMenuStrip = null;
			}
		}

		private void openToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			// Right click menu->open file box
			try {
                FTCircuit cirbuff = this.CurrentCircuit;
                if (cirbuff != null) {
					this.mainFrame.ShowCircuitWindow(cirbuff, this.CurrentBoxId, true);
				}
			}
			catch  {
			}
		}

		private void menuItemCloseFileWindows_Click(System.Object sender, System.EventArgs e)
		{
			try {
				FTCircuit cirbuff = this.CurrentCircuit;
				if (cirbuff != null) {
					this.mainFrame.CloseEditorWindows(cirbuff);
				}
			}
			catch  {
			}
		}

		/// <summary>
		/// Passes the selected folder to mainFrame._f1d79_. The item's text is switched in
		/// contextMenuStripFolder_Opening according to the project's _f1e63_ flag.
		/// </summary>
		private void toolStripMenuItem1_Click(System.Object sender, System.EventArgs e)
		{
			// Project window->existing files
			try {
				FTTreeNode node = this.CurrentTreeView.SelectedFolder;
				if (node != null) {
					this.mainFrame._f1d79_(this.CurrentProject, node);
				}
			}
			catch  {
			}
		}

		private void toolStripMenuItemNewFolder_Click(System.Object sender, System.EventArgs e)
		{
			// Right click->New Folder
			try {
				FTTreeNode node = this.CurrentTreeView.SelectedFolder;
				if (node != null) {
                    this.mainFrame.NewFolder(this.CurrentProject, node, null, true);
                }
			}
			catch  {
			}
		}

		/// <summary>
		/// contextMenuStripFolder_Opening disables this item for a folder without a Parent. The
		/// folder is removed from the project of the current tree's root.
		/// </summary>
		private void menuItemDeleteFolder_Click(System.Object sender, System.EventArgs e)
		{
			// Right click menu->Delete Folder
			try {
				FTTreeNode node = this.CurrentTreeView.SelectedFolder;
				if (node != null) {
					TreeViewEx2 treeView = this.CurrentTreeView;
					if (treeView != null && treeView.Nodes != null && treeView.Nodes.Count > 0 && treeView.Nodes[0].Tag is FTProject) {
						this.mainFrame.RemoveTreeNode((FTProject)treeView.Nodes[0].Tag, node);
					}
				}
			}
			catch  {
			}
		}

        /// <summary>
        /// The always-on-top choice applies only to a floating form, recognized by Parent being
        /// null. The item, and its separator when one is given, is then shown and checked from
        /// TopMost. While the form is docked in a panel both are hidden.
        /// </summary>
        private void UpdateAlwaysOnTopItem(ToolStripMenuItem _always_on_top_toolstrip, ToolStripSeparator _always_on_top_separator)
        {
                if(this.Parent == null)
                {
                    _always_on_top_toolstrip.Visible = true;
                    if (_always_on_top_separator != null)
                    {
                        _always_on_top_separator.Visible = true;
                    }
                    _always_on_top_toolstrip.Checked = TopMost;
                }
				else
                {
                    _always_on_top_toolstrip.Visible = false;
                    if (_always_on_top_separator != null)
                    {
                        _always_on_top_separator.Visible = false;
                    }
                }
        }

		/// <summary>
		/// Recomputes the folder menu's dynamic items each time it opens: translation, the
		/// always-on-top item, the new-folder and delete items, enabled states, the text of the
		/// existing-files item, and the copy-to-project submenu. toolStripMenuItem2 is always
		/// hidden in this menu.
		/// </summary>
		private void contextMenuStripFolder_Opening(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			try {
				this.toolStripMenuItem2.Visible = false;
				SharedResources.TranslateControls(this.contextMenuStripFolder.Items);

                this.UpdateAlwaysOnTopItem(this.menuItemFolderAlwaysOnTop, null);

                toolStripMenuItemNewFolder.Visible = toolStripMenuItemNewFolder.Enabled = true;
				this.toolStripSeparatorDeleteFolder.Visible = this.toolStripSeparatorDeleteFolder.Enabled = true;

				this.menuItemDeleteFolder.Visible = true;
				// Delete is enabled only for a folder with a Parent, so a root folder cannot be
				// removed from this menu.
				FTTreeNode node = this.CurrentTreeView.SelectedFolder;
				if (node != null && node.Parent != null) {
					this.menuItemDeleteFolder.Enabled = true;
				}
				else {
					this.menuItemDeleteFolder.Enabled = false;
				}
				if (node != null) {
					FTCircuit first_circ = null;
					// Enumerating the folder yields FTCircuit items. The loop stops at the first
					// one, so renumbering is enabled only when the enumeration yields at least one
					// circuit.
					foreach (FTCircuit circ in node) {
						first_circ = circ;
						break;
					}
					this.menuItemRenumberPagesFolder.Enabled = first_circ != null;
				}

                // Add and remove active page need an active drawing view with a circuit, and a
                // tree with exactly one root tagged with an FTProject. In that case exactly one of
                // the two items is enabled, depending on whether the project already contains that
                // circuit; in every other case both are disabled.
                if (this.mainFrame._f1aca_ != null && this.mainFrame._f1aca_.Circuit != null && CurrentTreeView.Nodes != null && CurrentTreeView.Nodes.Count == 1)
                {
                    TreeNode root_node = CurrentTreeView.Nodes[0];
                    if (root_node != null && root_node.Tag != null && root_node.Tag is FTProject)
                    {
                        FTProject prj = (FTProject)root_node.Tag;
                        // The label of toolStripMenuItem1 depends on the project's _f1e63_ flag
                        // and is updated only when this branch runs.
                        if (prj._f1e63_)
                            toolStripMenuItem1.Text = SharedResources.TransProg("~MenuItemImportExistingFiles");
                        else
                            toolStripMenuItem1.Text = SharedResources.TransProg("~MenuItemExistingProjectFiles");
                        bool in_proj = prj.Contains(this.mainFrame._f1aca_.Circuit);
                        this.menuItemAddActivePage.Enabled = !in_proj;
                        this.menuItemRemoveActivePage.Enabled = in_proj;
                    }
                    else
                    {
                        this.menuItemAddActivePage.Enabled = this.menuItemRemoveActivePage.Enabled = false;
                    }
                }
                else
                {
                    this.menuItemAddActivePage.Enabled = this.menuItemRemoveActivePage.Enabled = false;
                }

                // The previous submenu items' handlers are detached before the items are cleared.
                // Then one item is added for each other open project, with the project in its Tag
                // for MenuItemCopyFolderFileToOtherProject_Click to read. With three projects open
                // the submenu lists two; with only one project open it is disabled.
                try
                {
                    foreach (ToolStripMenuItem mi in MenuItemCopyFolderToOtherProject.DropDownItems)
                    {
                        mi.Click -= new EventHandler(MenuItemCopyFolderFileToOtherProject_Click);
                    }
                }
                catch
                {

                }
                MenuItemCopyFolderToOtherProject.DropDownItems.Clear();
                try
                {
                    if (this.mainFrame.Projects.Count > 1)
                    {
                        foreach (FTProject prj in this.mainFrame.Projects)
                        {
                            if (prj != this.CurrentProject)
                            {
                                ToolStripMenuItem mi = new ToolStripMenuItem();
                                // The label is the root folder text, or the file name without
                                // extension when that text is null or empty; a project file named
                                // plant.prj with no root text shows as plant.
                                mi.Text = prj.RootFolder != null && !string.IsNullOrEmpty(prj.RootFolder.text) ? prj.RootFolder.text : Path.GetFileNameWithoutExtension(prj.file_name);
                                mi.Tag = prj;
                                mi.Click += new EventHandler(MenuItemCopyFolderFileToOtherProject_Click);
                                MenuItemCopyFolderToOtherProject.DropDownItems.Add(mi);
                            }
                        }
                        MenuItemCopyFolderToOtherProject.Enabled = true;
                    }
                    else
                    {
                        MenuItemCopyFolderToOtherProject.Enabled = false;
                    }
                }
                catch
                {

                }

                try
                {
                    // GetNodeCount(false) counts direct children only, so a leaf disables both
                    // items. A null SelectedNode throws into the catch, which also disables them.
                    this.menuItemCollapseNode.Enabled = this.menuItemExpandNode.Enabled = CurrentTreeView.SelectedNode.GetNodeCount(false) > 0;
                }
                catch
                {
                    this.menuItemCollapseNode.Enabled = this.menuItemExpandNode.Enabled = false;
                }
			}
			catch  {
			}
		}

		/// <summary>
		/// Picks the node to select after the deletion before anything is removed: the next circuit
		/// node, or else the previous one. Nothing happens when CurrentCircuit is null or
		/// IsEditAllowed refuses.
		/// </summary>
		private void menuItemDeleteFile_Click(System.Object sender, System.EventArgs e)
		{
			try {
				TreeNode parent_node = this.GetNextCircuitNode(this.CurrentTreeView.SelectedNode);
				if (parent_node == null) parent_node = this.GetPreviousCircuitNode(this.CurrentTreeView.SelectedNode);
				FTCircuit cirbuff = this.CurrentCircuit;
				if (cirbuff != null) {
					if (!this.mainFrame.IsEditAllowed(cirbuff)) return;
					// With the project's _f1e63_ flag set, the page is removed here. A non-empty
					// circuit needs a Yes to the confirmation, whose default button is No. Its
					// editors are then closed by file name, it is removed, the project is marked
					// modified, the neighbour is selected, and both project views are refreshed.
					if (this.CurrentProject._f1e63_) {
						if (!cirbuff.IsEmpty && MessageBox.Show(SharedResources.TransProg("~QuestionDeletePage"), "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
							return;
						this.mainFrame.CloseEditorWindows(cirbuff.file_name);
                        this.CurrentProject.RemoveCircuit(cirbuff);
						this.CurrentProject.Modified = true;
						if (parent_node != null) {
							CurrentTreeView.SelectedNode = parent_node;
						}
						this.UpdateProject(CurrentProject);
						this.mainFrame.UpdateProjectView(this.CurrentProject);
					}
					else {
						// Otherwise removal goes through MainFrame by file name; an empty name is
						// first set to "noname.circ" so that a name exists to pass.
						if (String.IsNullOrEmpty(cirbuff.file_name))
							cirbuff.file_name = "noname.circ";
						this.mainFrame.RemoveCircuitFromProject(this.CurrentProject, cirbuff.file_name);
					}
				}
			}
			catch  {
			}
		}

        private void menuItemNewCircuitFile_Click(Object sender, EventArgs e)
        {
            NewProjectCircuitFile(false);
        }


        private void toolStripMenuItem2_Click(Object sender, EventArgs e)
        {
            mainFrame.CreateScaledCircuit_Click(sender, e);
        }

        private void menuItemFolderProps_Click(System.Object sender, System.EventArgs e)
		{
            // Project window->Property
			try {
				FTTreeNode node = this.CurrentTreeView.SelectedFolder;
				if (node != null) {
					this.mainFrame._f1dd6_(this.CurrentProject, node);
				}
			}
			catch  {
			}
		}

        private void menuItemCircuitProps_Click(System.Object sender, System.EventArgs e)
		{
			try {
				FTCircuit cirbuff = this.CurrentCircuit;
				if (cirbuff != null) {
					this.mainFrame.OpenCircuitProps(cirbuff, ProjectNodePropertiesDialog.DialogTab._e82_);
				}
			}
			catch  {
			}
		}

        /// <summary>
        /// Selects the dragged node first, so that SelectedCircuit and SelectedFolder describe it.
        /// It then starts a Move drag carrying the FTCircuit or the FTTreeNode. Any other node
        /// starts a drag with effect None that carries the tree itself, which none of the drop
        /// branches handle.
        /// </summary>
        private void treeViewProject_ItemDrag(System.Object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			try	{
                System.Windows.Forms.TreeNode node = (System.Windows.Forms.TreeNode)e.Item;
                if(node != null) CurrentTreeView.SelectedNode = node;

				if (CurrentTreeView.SelectedCircuit != null) {
					this.CurrentTreeView.DoDragDrop(CurrentTreeView.SelectedCircuit, DragDropEffects.Move);
				}
				else if (CurrentTreeView.SelectedFolder != null) {
					this.CurrentTreeView.DoDragDrop(CurrentTreeView.SelectedFolder, DragDropEffects.Move);
				}
				else {
					this.CurrentTreeView.DoDragDrop(CurrentTreeView, DragDropEffects.None);
				}
			}
			catch  {
			}
		}

		/// <summary>
		/// Resets the static marker state without erasing anything and records the selected node as
		/// the drag source. Because ItemDrag selected the dragged node, this is the dragged node
		/// when the drag started in this tree; for a drag from outside it is simply the current
		/// selection.
		/// </summary>
		private void treeViewProject_DragEnter(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
			_drag_drop_hot_track_Y = -1;
			_drag_drop_drop_rect = new Rectangle();

			_drag_source_node = this.CurrentTreeView.SelectedNode;

            UpdateDragFeedback(e, CurrentTreeView);
        }

        /// <summary>
        /// Sets the drop effect from the data format: Move for a circuit or folder, Copy for files,
        /// None otherwise. It then draws the marker directly on the tree's surface. The marker is
        /// an insertion line at the top or bottom edge of the node under the pointer when that node
        /// is a circuit, or when a non-circuit is selected and either Ctrl is held or the pointer
        /// is in the node's top or bottom quarter; otherwise it is a rectangle around the node.
        /// </summary>
        private static void UpdateDragFeedback(DragEventArgs e, TreeView CurrentTreeView)
        {
            try
            {
                if (e.Data.GetDataPresent(typeof(FTCircuit)))
                {
                    e.Effect = DragDropEffects.Move;
                }
                else if (e.Data.GetDataPresent(typeof(FTTreeNode)))
                {
                    e.Effect = DragDropEffects.Move;
                }
                else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }

                Point point = CurrentTreeView.PointToClient(new Point(e.X, e.Y));
                TreeNode node = CurrentTreeView.GetNodeAt(point);
                if (node != null)
                {
                    bool circuit_on_object_placeholder = false;
                    // src_folder is judged from the tree's current selection, not from the drag
                    // data. A null SelectedNode throws into the catch, which sets the effect to
                    // None.
                    bool src_folder = !(CurrentTreeView.SelectedNode.Tag is FTCircuit);

                    // Worked example: node Top 40, Height 20. The line goes to the Bottom (60)
                    // when point.Y > 50 and to the Top (40) otherwise. The quarter zones are Y ≤
                    // 45 and Y > 55.
                    int drag_drop_hot_track_Y = point.Y > node.Bounds.Top + node.Bounds.Height / 2 ? node.Bounds.Bottom : node.Bounds.Top;

                    if (src_folder)
                    {
                        circuit_on_object_placeholder = (Control.ModifierKeys & Keys.Control) == Keys.Control;

                        if (point.Y <= node.Bounds.Top + node.Bounds.Height / 4)
                        {
                            circuit_on_object_placeholder = true;
                        }
                        else if (point.Y > node.Bounds.Bottom - node.Bounds.Height / 4)
                        {
                            circuit_on_object_placeholder = true;
                        }
                    }

                    if (node.Tag is FTCircuit || circuit_on_object_placeholder)
                    {
                        // Redraws only when the line moves. It erases any rectangle and the old
                        // line by drawing over them in BackColor, draws the new line in ForeColor,
                        // and stores its Y.
                        if (_drag_drop_hot_track_Y != drag_drop_hot_track_Y)
                        {
                            {
                                using (Graphics g = CurrentTreeView.CreateGraphics())
                                {
                                    if (_drag_drop_drop_rect.Height > 0)
                                    {
                                        g.DrawRectangle(SharedResources.GetPen(CurrentTreeView.BackColor), _drag_drop_drop_rect);
                                        _drag_drop_drop_rect = new Rectangle();
                                    }

                                    if (_drag_drop_hot_track_Y >= 0)
                                    {
                                        g.DrawLine(SharedResources.GetPen(CurrentTreeView.BackColor), 4, _drag_drop_hot_track_Y, CurrentTreeView.ClientRectangle.Width - 4, _drag_drop_hot_track_Y);
                                    }
                                    g.DrawLine(SharedResources.GetPen(CurrentTreeView.ForeColor), 4, drag_drop_hot_track_Y, CurrentTreeView.ClientRectangle.Width - 4, drag_drop_hot_track_Y);

                                    _drag_drop_hot_track_Y = drag_drop_hot_track_Y;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The rectangle spans the client width minus 4 pixels on each side at the
                        // node's row. It is redrawn only when it differs from the stored one,
                        // erasing the previous line or rectangle in BackColor first.
                        Rectangle rect = new Rectangle(4, node.Bounds.Top, CurrentTreeView.ClientRectangle.Width - 8, node.Bounds.Height);
                        if (_drag_drop_drop_rect != rect)
                        {
                            {
                                using (Graphics g = CurrentTreeView.CreateGraphics())
                                {
                                    if (_drag_drop_hot_track_Y >= 0)
                                    {
                                        g.DrawLine(SharedResources.GetPen(CurrentTreeView.BackColor), 4, _drag_drop_hot_track_Y, CurrentTreeView.ClientRectangle.Width - 4, _drag_drop_hot_track_Y);
                                        _drag_drop_hot_track_Y = -1;
                                    }

                                    if (_drag_drop_drop_rect.Height > 0)
                                    {
                                        g.DrawRectangle(SharedResources.GetPen(CurrentTreeView.BackColor), _drag_drop_drop_rect);
                                    }
                                    g.DrawRectangle(SharedResources.GetPen(CurrentTreeView.ForeColor), rect);

                                    _drag_drop_drop_rect = rect;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// A drop is refused onto the FTConst._ObjectsToBePlaced folder, or onto a folder for which
        /// the selected folder's Contains(target, true) is true. When the data is of another kind,
        /// or the pointer is not over a folder or project node, the selection is put back on the
        /// drag source node. The refusal is applied after UpdateDragFeedback, so it overrides the
        /// effect that method set.
        /// </summary>
        private void treeViewProject_DragOver(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
			bool refuse_drop = false;
			try	{
				Point mouse_pos = CurrentTreeView.PointToClient(new Point(e.X, e.Y));
				TreeNode drag_over_node = CurrentTreeView.GetNodeAt(mouse_pos);

                if ((e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(typeof(FTCircuit)) || e.Data.GetDataPresent(typeof(FTTreeNode)))
                    && drag_over_node != null && (drag_over_node.Tag is FTTreeNode || drag_over_node.Tag is FTProject))
                {
                    if (drag_over_node.Tag is FTTreeNode && ((FTTreeNode)drag_over_node.Tag).text == FTConst._ObjectsToBePlaced)
                        refuse_drop = true;

                    if (drag_over_node.Tag is FTTreeNode && CurrentTreeView.SelectedFolder != null && CurrentTreeView.SelectedFolder.Contains((FTTreeNode)drag_over_node.Tag, true))
                        refuse_drop = true;
                }
                else
                {
                    CurrentTreeView.SelectedNode = _drag_source_node;
				}
			}
			catch  {
			}
            UpdateDragFeedback(e, CurrentTreeView);
            if (refuse_drop) e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Erases the marker, then handles one of three payloads against the node under the
        /// pointer. A circuit or folder goes into the folder under the pointer, into the parent
        /// folder of a circuit under the pointer, or into the root folder for the project node;
        /// nothing happens for the FTConst._ObjectsToBePlaced folder. The dragged item is read from
        /// _drag_source_node. Any exception clears _drag_source_node, and focus returns to the tree
        /// in every case.
        /// </summary>
        private void treeViewProject_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
            try
            {
                ClearDragFeedback();

                Point mouse_pos = CurrentTreeView.PointToClient(new Point(e.X, e.Y));
                TreeNode drag_over_node = CurrentTreeView.GetNodeAt(mouse_pos);
                TreeNode cur_drag_over_node = drag_over_node;

                if (e.Data.GetDataPresent(typeof(FTCircuit)))
                {
                    FTTreeNode dragdestinFolder = null;
                    FTCircuit drag_destin_circ = null;
                    if (drag_over_node != null)
                    {
                        if (drag_over_node.Tag is FTCircuit)
                        {
                            drag_destin_circ = (FTCircuit)drag_over_node.Tag;
                            // Dropping onto a circuit targets its parent node, and the circuit is
                            // kept as the anchor for the index.
                            drag_over_node = drag_over_node.Parent;
                        }
                        if (drag_over_node.Tag is FTProject)
                        {
                            dragdestinFolder = ((FTProject)drag_over_node.Tag).RootFolder;
                        }
                        else if (drag_over_node.Tag is FTTreeNode)
                        {
                            dragdestinFolder = (FTTreeNode)drag_over_node.Tag;
                        }
                    }

                    if (dragdestinFolder != null && dragdestinFolder.text != FTConst._ObjectsToBePlaced)
                    {
                        TreeNode sel_node = _drag_source_node;
                        if (sel_node != null && sel_node.Tag is FTCircuit)
                        {
                            FTTreeNode drag_source_folder = null;
                            if (sel_node.Parent.Tag is FTProject)
                            {
                                drag_source_folder = ((FTProject)sel_node.Parent.Tag).RootFolder;
                            }
                            else if (sel_node.Parent.Tag is FTTreeNode)
                            {
                                drag_source_folder = (FTTreeNode)sel_node.Parent.Tag;
                            }
                            FTCircuit drag_source_circ = (FTCircuit)sel_node.Tag;
                            if (drag_source_circ != null)
                            {
                                int src_index = drag_source_folder.Circuits.IndexOf(drag_source_circ);
                                int dest_index = dragdestinFolder.Circuits == null ? -1 : dragdestinFolder.Circuits.IndexOf(drag_destin_circ);

                                // Index math, e.g. circuits [A, B, C, D] in one folder with B (src
                                // 1) dropped onto D (dest 3). On the lower half dest becomes 4;
                                // because B is removed before insertion and src < dest, it then
                                // drops to 3, giving [A, C, D, B]. On the upper half dest 3
                                // becomes 2, giving [A, C, B, D]. Dropping onto a folder node
                                // gives IndexOf(null) = -1, or 0 on the lower half.
                                int drag_drop_hot_track_Y = cur_drag_over_node.Bounds.Top + cur_drag_over_node.Bounds.Height / 2;
                                if (mouse_pos.Y > drag_drop_hot_track_Y)
                                {
                                    dest_index++;
                                }
                                if (drag_source_folder == dragdestinFolder && src_index < dest_index) { dest_index--; }/* because the item is removed before inserted */
                                // A drop back onto the item's own position in the same folder is
                                // skipped. Otherwise mainFrame._f1d77_ receives the circuit, the
                                // target folder and the index, and the target folder's tree node
                                // is expanded.
                                if (src_index != dest_index || drag_source_folder != dragdestinFolder)
                                {
                                    this.mainFrame._f1d77_(drag_source_circ, dragdestinFolder, dest_index); // move circ

                                    TreeNode parent_node = CurrentTreeView.GetNode(dragdestinFolder);
                                    if (parent_node != null) parent_node.Expand();
                                }
                            }
                        }
                    }
				}
                else if (e.Data.GetDataPresent(typeof(FTTreeNode)))
                {
                    FTTreeNode dragdestinFolder = null;
                    if (drag_over_node != null)
                    {
                        if (drag_over_node.Tag is FTCircuit)
                        {
                            drag_over_node = drag_over_node.Parent;
                        }
                        if (drag_over_node.Tag is FTProject)
                        {
                            dragdestinFolder = ((FTProject)drag_over_node.Tag).RootFolder;
                        }
                        else if (drag_over_node.Tag is FTTreeNode)
                        {
                            dragdestinFolder = (FTTreeNode)drag_over_node.Tag;
                        }
                    }

                    if (dragdestinFolder != null && dragdestinFolder.text != FTConst._ObjectsToBePlaced)
                    {
                        TreeNode sel_node = _drag_source_node;
                        if (sel_node != null && sel_node.Tag is FTTreeNode)
                        {
                            FTTreeNode drag_folder = (FTTreeNode)sel_node.Tag;
                            if (drag_folder != null)
                            {
                                TreeViewEx2 treeView = this.CurrentTreeView;
                                if (treeView != null && treeView.Nodes != null && treeView.Nodes.Count > 0 && treeView.Nodes[0].Tag is FTProject)
                                {
                                    bool drag_setailed_copy = false;
                                    // The same quarter zones as UpdateDragFeedback apply. With the
                                    // pointer in the top or bottom quarter of the target row, or
                                    // with Ctrl held, _f1d78_ gets true and whether the pointer is
                                    // below the row's middle; elsewhere it gets false, false.
                                    int drag_drop_hot_track_Y = cur_drag_over_node.Bounds.Top + cur_drag_over_node.Bounds.Height / 2;
                                    if (mouse_pos.Y <= cur_drag_over_node.Bounds.Top + cur_drag_over_node.Bounds.Height / 4)
                                    {
                                        drag_setailed_copy = true;
                                    }
                                    else if (mouse_pos.Y > cur_drag_over_node.Bounds.Bottom - cur_drag_over_node.Bounds.Height / 4)
                                    {
                                        drag_setailed_copy = true;
                                    }
                                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control || drag_setailed_copy)
                                    {
                                        this.mainFrame._f1d78_((FTProject)treeView.Nodes[0].Tag, drag_folder, dragdestinFolder, true, mouse_pos.Y > drag_drop_hot_track_Y);
                                    }
                                    else
                                    {
                                        this.mainFrame._f1d78_((FTProject)treeView.Nodes[0].Tag, drag_folder, dragdestinFolder, false, false);
                                    }
                                    TreeNode parent_node = CurrentTreeView.GetNode(dragdestinFolder);
                                    if (parent_node != null) parent_node.Expand();
                                }
                            }
                        }
                    }
                }
                else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    FTTreeNode dragdestinFolder = null;
                    FTCircuit drag_destin_circ = null;
                    // Files dropped on empty space go to the root node. The index follows the
                    // circuit rule above, except that with no node under the pointer the middle is
                    // int.MaxValue, so the index stays at the -1 from IndexOf(null).
                    if (drag_over_node == null && CurrentTreeView.Nodes != null && CurrentTreeView.Nodes.Count > 0)
                    {
                        drag_over_node = CurrentTreeView.Nodes[0];
                    }
                    if (drag_over_node != null)
                    {
                        if (drag_over_node.Tag is FTCircuit)
                        {
                            drag_destin_circ = (FTCircuit)drag_over_node.Tag;
                            drag_over_node = drag_over_node.Parent;
                        }
                        if (drag_over_node.Tag is FTProject)
                        {
                            dragdestinFolder = ((FTProject)drag_over_node.Tag).RootFolder;
                        }
                        else if (drag_over_node.Tag is FTTreeNode)
                        {
                            dragdestinFolder = (FTTreeNode)drag_over_node.Tag;
                        }
                    }

                    if (dragdestinFolder != null && dragdestinFolder.text != FTConst._ObjectsToBePlaced)
                    {
                        string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                        int index = dragdestinFolder.Circuits.IndexOf(drag_destin_circ);
                        int drag_drop_hot_track_Y = cur_drag_over_node != null ? cur_drag_over_node.Bounds.Top + cur_drag_over_node.Bounds.Height / 2 : int.MaxValue;
                        if (mouse_pos.Y > drag_drop_hot_track_Y)
                        {
                            index++;
                        }
                        this.mainFrame.AddFilesToProject(files, CurrentProject, dragdestinFolder, index);
                    }
                }
            }
            catch
            {
                _drag_source_node = null;
            }
            CurrentTreeView.Focus();
        }

        private void treeViewProject_DragLeave(Object sender, EventArgs e)
        {
            ClearDragFeedback();
        }

        private void ClearDragFeedback()
        {
            try
            {
                if (_drag_drop_drop_rect.Height > 0 || _drag_drop_hot_track_Y >= 0)
                {
                    using (Graphics g = CurrentTreeView.CreateGraphics())
                    {
                        if (_drag_drop_drop_rect.Height > 0)
                        {
                            g.DrawRectangle(SharedResources.GetPen(CurrentTreeView.BackColor), _drag_drop_drop_rect);
                            _drag_drop_drop_rect = new Rectangle();
                        }
                        if (_drag_drop_hot_track_Y >= 0)
                        {
                            g.DrawLine(SharedResources.GetPen(CurrentTreeView.BackColor), 4, _drag_drop_hot_track_Y, CurrentTreeView.ClientRectangle.Width - 4, _drag_drop_hot_track_Y);
                            _drag_drop_hot_track_Y = -1;
                        }
                    }
                }
            }
            catch
            {
            }
        }

		private void menuItemRenameFile_Click(System.Object sender, System.EventArgs e)
		{
            // Right click Rename Page
			try {
                FTCircuit cirbuff = this.CurrentCircuit;
				if (cirbuff != null) {
                    RenameCircuit(cirbuff);
				}
			}
			catch  {
			}
		}

		private void ProjectForm_ResizeEnd(object sender, EventArgs e)
		{
			this.mainFrame.DockToolForm(this);
		}

        /// <summary>
        /// Forces an immediate repaint at each size step.
        /// </summary>
        private void ProjectForm_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
            this.Update();
        }

        /// <summary>
        /// Undocks at the start of a user resize. ProjectForm_ResizeEnd then lets
        /// mainFrame.DockToolForm choose the new placement, and the Dock change runs
        /// ProjectForm_DockChanged, which hides the caption.
        /// </summary>
        private void ProjectForm_ResizeBegin(object sender, EventArgs e)
        {
            this.Dock = DockStyle.None;
        }

        private void MenuItemCopyFileToProject_Click(System.Object sender, System.EventArgs e)
        {
            // Right click menu->Copy File To Other Project
            try
            {
                // Each submenu item carries its target project in Tag. mainFrame._f20cf_ makes the
                // copy, which gets a new file name from _f1d05_ built on "noname" in the target
                // project's directory. The copy is shown in a window when a drawing view is
                // active, and is then added to the target's root folder at index -1.
                if (sender is ToolStripMenuItem && ((ToolStripMenuItem)sender).Tag is FTProject)
                {
                    FTProject other_prj = (FTProject)((ToolStripMenuItem)sender).Tag;
                    if (this.CurrentProject != null && this.CurrentCircuit != null)
                    {
                        FTCircuit new_circ = mainFrame._f20cf_(this.CurrentCircuit, this.CurrentProject, other_prj, true);
                        if (new_circ != null)
                        {
                            FTTreeNode dragdestinFolder = other_prj.RootFolder;
                            new_circ.file_name = mainFrame._f1d05_("noname", System.IO.Path.GetDirectoryName(other_prj.file_name));
                            DrawingView parent_form = mainFrame._f1aca_;
                            if (parent_form != null)
                            {
                                mainFrame.ShowCircuitWindow(new_circ, -1, true);
                                parent_form.Invalidate();
                            }
                            if (mainFrame.AddCircuitToProject(new_circ, -1, other_prj, dragdestinFolder, false))
                            {
                                // Only after AddCircuitToProject succeeds are the title renumbered
                                // for the target folder, the text links updated, the target
                                // project saved and the selection moved.
                                new_circ.Title = other_prj.GetNextCircuitNumber(dragdestinFolder, new_circ.Title);
                                // The component list is copied and emptied while
                                // FTCircuit.UpdateTextLinks runs, then refilled from the copy, so
                                // the circuit ends with the same component objects it had before
                                // the call.
                                GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> comp_objs = new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>(new_circ.Components);
                                new_circ.Components.Clear();
                                FTCircuit.UpdateTextLinks(new_circ, other_prj, this.mainFrame._f132f_);
                                new_circ.Components.AddRange(comp_objs);

                                this.mainFrame.SaveCircuits(other_prj, true, false);
                                // CurrentProject must change before CurrentCircuit, because the
                                // circuit setter selects within the tree of the selected tab, and
                                // the copy was added to the target project.
                                CurrentProject = other_prj;
                                CurrentCircuit = new_circ;
                                mainFrame.OpenCircuitProps(new_circ, ProjectNodePropertiesDialog.DialogTab._e82_);
                            }
                        }
                    }

                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Copies the selected folder into another open project. A folder without a Parent copies
        /// into the target's root folder; any other folder gets a new folder under the target root,
        /// named after the source and suffixed when that name is taken.
        /// </summary>
        private void MenuItemCopyFolderFileToOtherProject_Click(System.Object sender, System.EventArgs e)
        {
            // Right click menu->Copy Folder To Other Project
            try
            {
                if (sender is ToolStripMenuItem && ((ToolStripMenuItem)sender).Tag is FTProject)
                {
                    FTProject other_prj = (FTProject)((ToolStripMenuItem)sender).Tag;
                    if (this.CurrentProject != null && this.CurrentFolder != null)
                    {
                        FTTreeNode new_folder = null;
                        if (this.CurrentFolder.Parent == null) // copy whole project
                        {
                            new_folder = other_prj.RootFolder;
                        }
                        else
                        {
                            int index = 1;
                            string item2 = this.CurrentFolder.text;

                            // Example: with "A" and "A_1" already present, the loop tries "A_1"
                            // and settles on "A_2". An unused "A" is kept without a suffix.
                            if (other_prj.RootFolder.Contains(item2, false))
                            {
                                while (other_prj.RootFolder.Contains(item2, false))
                                {
                                    item2 = this.CurrentFolder.text + "_" + index++;
                                }
                            }

                            new_folder = mainFrame.NewFolder(other_prj, other_prj.RootFolder, item2, false);
                        }
                        if (new_folder != null)
                        {
                            // CopyFolder receives null for both mapping collections, unlike in
                            // DuplicateFolder. The target tab is then selected, mainFrame._f1d74_
                            // is called with the target, and a newly created folder's properties
                            // are opened with _f1dd6_.
                            CopyFolder(this.CurrentFolder, this.CurrentProject, other_prj, new_folder, null, null);
                            this.CurrentProject = other_prj;
                            mainFrame._f1d74_(other_prj);
                            if (new_folder != other_prj.RootFolder) { mainFrame._f1dd6_(other_prj, new_folder); }
                        }
                    }
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Translates the items and sets up the always-on-top item. Close windows is enabled only
        /// when MainFrame reports at least one view of the selected circuit. The copy-to-project
        /// submenu is rebuilt the same way as in the folder menu.
        /// </summary>
        private void contextMenuStripFile_Opening(object sender, CancelEventArgs e)
        {
            SharedResources.TranslateControls(this.contextMenuStripFile.Items);
            this.UpdateAlwaysOnTopItem(this.menuItemFileAlwaysOnTop, this.toolStripSeparatorFileTopMost);

            try
            {
                FTCircuit cirbuff = this.CurrentCircuit;
                this.menuItemCloseFileWindows.Enabled = cirbuff != null && this.mainFrame.GetViews(cirbuff).Count > 0;
                foreach (ToolStripMenuItem mi in MenuItemCopyFileToOtherProject.DropDownItems)
                {
                    mi.Click -= new EventHandler(MenuItemCopyFileToProject_Click);
                }
            }
            catch
            {

            }
            MenuItemCopyFileToOtherProject.DropDownItems.Clear();
            try
            {
                if (this.mainFrame.Projects.Count > 1)
                {
                    foreach (FTProject prj in this.mainFrame.Projects)
                    {
                        if (prj != this.CurrentProject)
                        {
                            ToolStripMenuItem mi = new ToolStripMenuItem();
                            mi.Text = prj.RootFolder != null && !string.IsNullOrEmpty(prj.RootFolder.text) ? prj.RootFolder.text : Path.GetFileNameWithoutExtension(prj.file_name);
                            mi.Tag = prj;
                            mi.Click += new EventHandler(MenuItemCopyFileToProject_Click);
                            MenuItemCopyFileToOtherProject.DropDownItems.Add(mi);
                        }
                    }
                    MenuItemCopyFileToOtherProject.Enabled = true;
                }
                else
                {
                    MenuItemCopyFileToOtherProject.Enabled = false;
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Makes the same menu choice as treeViewProject_MouseClick, but on each selection change,
        /// so a selection made by keyboard or by code also updates the menu.
        /// </summary>
        private void treeViewProject_AfterSelect(Object sender, TreeViewEventArgs e)
		{
			try {
                if (CurrentTreeView != null) { 
                    System.Windows.Forms.TreeNode selnode = e.Node;
                    if (selnode != null && selnode.Tag != null && selnode.Tag is GalriVia.FTCircuit) {
					    CurrentTreeView.ContextMenuStrip = this.contextMenuStripFile;
				    }
				    else if (selnode != null && selnode.Tag != null && selnode.Tag is long) {
					    CurrentTreeView.ContextMenuStrip = this.contextMenuStripFile;
				    }
				    else if (selnode != null && selnode.Tag != null && selnode.Tag is FTTreeNode && ((FTTreeNode)selnode.Tag).text == FTConst._ObjectsToBePlaced) {
					    CurrentTreeView.ContextMenuStrip = this.contextMenuStripObjects;
				    }
				    else {
					    CurrentTreeView.ContextMenuStrip = this.contextMenuStripFolder;
				    }

                }
			}
			catch  {
				CurrentTreeView.ContextMenuStrip = null;
			}
		}

		private void contextMenuStripObjects_Opening(object sender, CancelEventArgs e)
		{
			SharedResources.TranslateControls(this.contextMenuStripObjects.Items);
			this.UpdateAlwaysOnTopItem(this.menuItemObjectsAlwaysOnTop, this.toolStripSeparatorObjectsTopMost);
		}


		/// <summary>
		/// A library tab is added only when libraryWindow has none for this node, so choosing the
		/// item twice does not create a second tab.
		/// </summary>
		private void menuItemOpenInSymbolLibrary_Click(Object sender, EventArgs e)
		{
			try {
				FTTreeNode node = this.CurrentFolder;
                if(node != null && node.text == FTConst._ObjectsToBePlaced) {
                    if(mainFrame.libraryWindow.FindLibraryByNode(node) == null)
					    this.mainFrame.libraryWindow.AddLibraryTab(node, this.CurrentProject.file_name, true, true);
				}
			}
			catch  {
			}
		}

		private void menuItemAddActivePage_Click(System.Object sender, System.EventArgs e)
		{
			try {
				FTTreeNode node = this.CurrentTreeView.SelectedFolder;
				if (node != null) {
					this.mainFrame.AddActiveCircuitToProject(this.CurrentProject, node);
				}
			}
			catch  {
			}
		}

		private void menuItemRemoveActivePage_Click(System.Object sender, System.EventArgs e)
		{
			this.mainFrame.RemoveActiveCircuitFromProject();
		}

		/// <summary>
		/// The project is taken from the current tree's root; DuplicateCircuit does the work.
		/// </summary>
		private void menuItemDuplicateFile_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				FTCircuit circ = this.CurrentCircuit;
				if (circ != null)
				{
					FTProject prj = (FTProject)CurrentTreeView.Nodes[0].Tag;
					DuplicateCircuit(circ, prj);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Works like copying to another project, except that the copy stays in prj and goes into
		/// the folder that holds the original, found by FindFolder. It requires circ to belong to
		/// prj and the tree to have exactly one root. The copy is added at index -1 and renumbered,
		/// its text links are updated with the components removed for the duration, prj is saved
		/// and the properties dialog is opened.
		/// </summary>
		private void DuplicateCircuit(FTCircuit circ, FTProject prj)
		{
			try
			{
                if (prj == null || prj.RootFolder == null || !prj.Contains(circ)) return;
                FTCircuit new_circ = mainFrame._f20cf_(circ, prj, prj, true);
                if (new_circ != null && CurrentTreeView.Nodes != null && CurrentTreeView.Nodes.Count == 1)
                {
                    FTTreeNode dragdestinFolder = prj.RootFolder.FindFolder(circ);
                    new_circ.file_name = mainFrame._f1d05_("noname", System.IO.Path.GetDirectoryName(prj.file_name));
                    DrawingView parent_form = mainFrame._f1aca_;
                    if (parent_form != null)
                    {
                        mainFrame.ShowCircuitWindow(new_circ, -1, true);
                        parent_form.Invalidate();
                    }
                    if (mainFrame.AddCircuitToProject(new_circ, -1, prj, dragdestinFolder, false))
                    {
                        new_circ.Title = prj.GetNextCircuitNumber(dragdestinFolder, new_circ.Title);
                        GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> comp_objs = new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>(new_circ.Components);
                        new_circ.Components.Clear();
                        FTCircuit.UpdateTextLinks(new_circ, prj, mainFrame._f132f_);
                        new_circ.Components.AddRange(comp_objs);

                        mainFrame.SaveCircuits(prj, true, false);
                        mainFrame.OpenCircuitProps(new_circ, ProjectNodePropertiesDialog.DialogTab._e82_);
                    }
                }
            }
			catch
			{
			}
		}

		/// <summary>
		/// Creates a sibling of node named with the first free suffix and copies node into it,
		/// collecting ID mappings. It then re-targets linked-text components of the copy by
		/// designation, as traced below. Requires node to lie inside prj's root folder.
		/// </summary>
		private void DuplicateFolder(FTTreeNode node, FTProject prj)
		{
			try
			{
                if (prj == null || prj.RootFolder == null || !prj.RootFolder.Contains(node, true)) return;
                int num = 1;
                string str;
                // A suffix is always appended, starting at _1: for "A" with a sibling "A_1" the
                // result is "A_2". node.Parent must not be null, since a root folder would throw
                // into the outer catch.
                do
                {
                    str = node.text + "_" + num++;
                } while (node.Parent.Contains(str, false));
                FTTreeNode new_folder = mainFrame.NewFolder(prj, node.Parent, str, false);
                if (new_folder != null) 
                {
                    Dictionary<string, long> dict_old_designation_to_new_comp_id_mapping = new Dictionary<string, long>();
                    Dictionary<long, long> dict_old_comp_id_to_new_comp_id_mapping = new Dictionary<long, long>();
                    HashSet<FTComponent> new_comps = new HashSet<FTComponent>();
                    Dictionary<string, string> dict_old_folder_to_new_folder_mapping = new Dictionary<string, string>();
                    // CopyFolder fills dict_old_comp_id_to_new_comp_id_mapping and new_comps,
                    // which the steps below read.
                    CopyFolder(node, prj, prj, new_folder,
                        dict_old_comp_id_to_new_comp_id_mapping, new_comps);
                    // resolve _idAssociationHandle
                    try
                    {
                        // collect newly copied comp_ids
                        Dictionary<string, long> dict_new_designation_to_new_comp_id_mapping = new Dictionary<string, long>();
                        // Maps designation to ID for every non-linked-text component in the copied
                        // folder; a later circuit overwrites an earlier entry with the same
                        // designation.
                        foreach (FTCircuit circ in new_folder)
                        {
                            foreach (FTComponent comp in circ.Components)
                            {
                                if (!comp.IsLinkedText)
                                {
                                    dict_new_designation_to_new_comp_id_mapping[comp.designation] = comp.ID;
                                }
                            }
                        }
                        // correct references
                        {
                            Dictionary<long, string> temp = new Dictionary<long, string>();
                            // temp maps the ID of each component in new_comps that has an entry in
                            // the ID mapping to the designation of the component found under the
                            // mapped ID.
                            foreach (FTComponent comp in new_comps)
                                {
                                long temp_id;
                                if (dict_old_comp_id_to_new_comp_id_mapping.TryGetValue(comp.ID, out temp_id))
                                    {
                                    FTCircuit found_circ;
                                    FTComponent found_comp = prj.FindComponent(temp_id, out found_circ);
                                    if (found_comp != null && found_circ.Components != null) {
                                        temp[comp.ID] = found_comp.designation;
                                    }
                                }
                            }

                            foreach (FTCircuit circ in new_folder) foreach (FTComponent comp in circ.Components)
                            {
                                try
                                {
                                    // Example: a linked text whose associated designation is
                                    // "X.F.P.K" in folder "F". The marker ".F." is found at index
                                    // 1, the tail becomes "P.K", and cutting at the first dot
                                    // leaves "K". A marker at index 0 is not accepted.
                                    if (comp.IsLinkedText && !string.IsNullOrEmpty(AssociatedDesignation(comp)))
                                    {
                                        int index = AssociatedDesignation(comp).IndexOf("." + node.text + ".");
                                        if (index > 0)
                                        {
                                            string tail = AssociatedDesignation(comp).Substring(index + ("." + node.text + ".").Length);
                                            index = tail.IndexOf(".");
                                            if (index > 0) tail = tail.Substring(index + 1); // truncate page / subpage part as those will be ignored
                                                                                             // iterate over all new comp IDs -> if the resulting designator exist
                                                                                             // hook the comp's _idAssociationHandle to the new comp_id
                                            foreach (FTComponent ccomp in new_comps)
                                            {
                                                if (temp.TryGetValue(ccomp.ID, out string old_designation))
                                                {
                                                    // formal check if designator exists
                                                    string excpcted_designator = tail.Replace(ccomp.designation, old_designation);
                                                    if (dict_new_designation_to_new_comp_id_mapping.TryGetValue(excpcted_designator, out long new_comp_id) && comp.ID != new_comp_id)
                                                    {
                                                        comp.attached_object = prj.FindComponent(new_comp_id, out FTCircuit _);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                    catch { }

                    mainFrame._f1d74_(prj);
                    mainFrame._f1dd6_(prj, new_folder);
                }
            }
            catch
			{
			}
		}

		/// <summary>
		/// The three always-on-top items share this handler and do not toggle on their own. The
		/// click flips Checked, applies it to TopMost and stores it in mainFrame._f1aa9_._f25b8_;
		/// UpdateAlwaysOnTopItem re-reads Checked from TopMost whenever a menu opens.
		/// </summary>
		private void menuItemAlwaysOnTop_Click(System.Object sender, System.EventArgs e)
		{
            try
            {
                // Flip menu item flag and apply its value to the window
                if (sender is ToolStripMenuItem)
                {
                    ToolStripMenuItem mi = (ToolStripMenuItem)sender;
                    mi.Checked = !mi.Checked;
                    TopMost = mi.Checked;
                    mainFrame._f1aa9_._f25b8_ = mi.Checked;
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Keeps the main window's notion of the current project in step with the selected tab.
        /// </summary>
        private void tabControlProjects_SelectedIndexChanged(Object sender, EventArgs e)
		{
			this.mainFrame._f1a5f_ = this.CurrentProject;
			this.BringToFront();
		}

		private void contextMenuStripTab_Opening(object sender, CancelEventArgs e)
		{
			SharedResources.TranslateControls(this.contextMenuStripTab.Items);
		}


		private void menuItemCloseProject_Click(System.Object sender, System.EventArgs e)
		{
			this.mainFrame._f1dc5_(this.CurrentProject, true);
		}

		private void menuItemProjectProperties_Click(System.Object sender, System.EventArgs e)
		{
			try {
				if (this.CurrentProject != null) {
					this.mainFrame._f1dd6_(this.CurrentProject, this.CurrentProject.RootFolder);
				}
			}
			catch {
			}
		}

		/// <summary>
		/// Only the selected tab's close button has an effect, because the project to close is
		/// taken from CurrentProject; a click on another tab's button does nothing.
		/// </summary>
		private void tabControlProjects_TabCloseClicked(System.Object sender, TabControlX.TabCloseClickedEventArgs e)
		{ // this is the handler for closing tab
			if (e.Index == this.tabControlProjects.SelectedIndex) {
				this.mainFrame._f1dc5_(this.CurrentProject, true);
			}
		}

		/// <summary>
		/// Shared by the file and folder menus; it passes the project, folder and circuit of the
		/// current selection.
		/// </summary>
		private void menuItemRenumberPages_Click(System.Object sender, System.EventArgs e)
		{
			this.mainFrame.EditCircuitNumbering(this.CurrentProject, this.CurrentFolder, this.CurrentCircuit, true);
		}

		private void menuItemDuplicateFolder_Click(System.Object sender, System.EventArgs e) // duplicate folder
		{
			try {
				FTProject project = this.CurrentProject;
				if (!this.mainFrame.IsEditAllowed(project, (FTCircuit)null, true)) return;
				FTTreeNode node = this.CurrentFolder;
                if (node != null)
                {
                    DuplicateFolder(node, project);
                }
			}
			catch  {
			}
		}

        private void MenuItemCopyFileToOtherProject_Click(Object sender, EventArgs e)
        {

        }

        private void menuItemCleanUpProject_Click(Object sender, EventArgs e)
        {
            try
            {
                 FTProject project = this.CurrentProject;
                mainFrame.CleanUpProject(project, true);
            }
            catch
            {
            }
        }

        private void menuItemExpandNode_Click(Object sender, EventArgs e)
        {
            try
            {
                CurrentTreeView.SelectedNode.ExpandAll();
            }
            catch
            {
            }
        }

        private void menuItemCollapseNode_Click(Object sender, EventArgs e)
        {
            try
            {
                CurrentTreeView.SelectedNode.Collapse();
            }
            catch
            {
            }
        }

        private void ProjectForm_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
		{
        }

		private void ProjectForm_PreviewKeyDown(Object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
		{
        }

		private void ProjectForm_KeyPress(Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
        }

        /// <summary>
        /// Marks keys that MainFrame treats as shortcuts as input keys, so the tab control raises
        /// KeyDown for them and tabControlProjects_KeyDown forwards them.
        /// </summary>
        private void tabControlProjects_PreviewKeyDown(Object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
		{
			if (this.mainFrame.IsShortcutKey(e.KeyData)) {
				e.IsInputKey = true;
				return;
			}
		}

		/// <summary>
		/// Forwards every key the tab control receives to mainFrame.ProcessKey.
		/// </summary>
		private void tabControlProjects_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.mainFrame.ProcessKey(e.KeyData);
		}

		private void tabControlProjects_KeyPress(Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
			if (this.mainFrame.HasShortcutMapping) {
				return;
			}
		}

        /// <summary>
        /// The item is hidden without the FixedPosNumbers feature; IsEditAllowed is checked before
        /// the editor opens.
        /// </summary>
        private void menuItemManagePositionNumbers_Click(System.Object sender, System.EventArgs e)
		{
			try {
				FTProject project = this.CurrentProject;
				if (!this.mainFrame.IsEditAllowed(project, (FTCircuit)null, true)) return;
				this.mainFrame.EditStaticPosNumbers(project);
			}
			catch {
			}
		}

		/// <summary>
		/// Turns the docked form into a floating fixed tool window. After setting Dock to None it
		/// places the form at (32, 32) when the parent's X is below 128, or at (-32, 32) otherwise,
		/// and then lets mainFrame.DockToolForm place it.
		/// </summary>
		private void buttonUnpin_Click(Object sender, EventArgs e)
		{
            try
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow;
                this.Dock = DockStyle.None;

                if (this.Parent.Location.X < 128)
                {
                    Location = new Point(32, 32);
                }
                else
                {
                    Location = new Point(-32, 32);
                }
                this.mainFrame.DockToolForm(this);
            }
            catch
            {

            }
        }

        private void buttonClose_Click(Object sender, EventArgs e)
        {
            this.mainFrame.ToggleProjectView();
        }

        private void labelCaption_MouseDown(object sender, MouseEventArgs e)
        {
            caption_mouse_down = true;
        }

        /// <summary>
        /// The first move after a press on the caption unpins the form, so dragging the caption
        /// undocks it. The flag is cleared first, so the unpin runs once per press.
        /// </summary>
        private void labelCaption_MouseMove(object sender, MouseEventArgs e)
        {
            if (caption_mouse_down)
            {
                this.caption_mouse_down = false;
                buttonUnpin_Click(this, new EventArgs());
            }
        }

        private void labelCaption_MouseUp(object sender, MouseEventArgs e)
        {
            this.caption_mouse_down = false;
        }

        /// <summary>
        /// Lays out the caption and the tab control by hand between SuspendLayout and ResumeLayout.
        /// A floating form hides the caption and gives the tab control the whole client area; a
        /// docked form shows the caption with the tab control below it. For example, a client
        /// height of 266 with a 23-pixel caption leaves 243 for the tabs.
        /// </summary>
        private void ProjectForm_DockChanged(object sender, EventArgs e)
        {
            this.SuspendLayout();
            if (this.Dock == DockStyle.None)
            {
                this.panelCaption.Visible = false;
                tabControlProjects.Top = 0;
                tabControlProjects.Width = ClientRectangle.Width;
                tabControlProjects.Height = ClientRectangle.Height;
            }
            else
            {
                tabControlProjects.Top = panelCaption.Bottom;
                this.panelCaption.Visible = true;
                tabControlProjects.Width = ClientRectangle.Width;
                tabControlProjects.Height = ClientRectangle.Height - panelCaption.Height;
            }

            panelCaption.Width = ClientRectangle.Width;
            this.ResumeLayout();
        }
        /// <summary>
        /// Scales the two caption button images by dpi_scale above 1.05 (a 16-pixel image becomes
        /// 24 at 1.5), then runs the dock layout once so the initial layout matches the current
        /// Dock value.
        /// </summary>
        private void ProjectForm_Load(object sender, EventArgs e)
        {
            if (GalriVia.SharedResources.dpi_scale > 1.05)
            {
                int size = (int)(buttonUnpin.Image.Width * GalriVia.SharedResources.dpi_scale);
                buttonUnpin.Image = new Bitmap(buttonUnpin.Image, size, size);
                size = (int)(buttonClose.Image.Width * GalriVia.SharedResources.dpi_scale);
                buttonClose.Image = new Bitmap(buttonClose.Image, size, size);
            }
            ProjectForm_DockChanged(this, new System.EventArgs());
        }

        // ATTRIBUTES
		protected override void Dispose(bool disposing)
		{
			// The container owns the context menus and image lists created with this.components,
			// so disposing it releases them.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the designer layout: four context menus, two image lists, and the caption panel
		/// above the tab control, in a 292×266 client area. toolStripMenuItemNewFolder,
		/// menuItemDeleteFolder and its separator start invisible, and
		/// contextMenuStripFolder_Opening shows them. MenuItemCopyFolderToOtherProject has no Click
		/// handler and gets its submenu when the menu opens. imageList1 is padded to ten entries
		/// keyed 0 to 9, and the tab ItemSize height of 22 is the base that the constructor scales.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(ProjectForm));
			this.contextMenuStripFile = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemCloseFileWindows = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemRenameFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDuplicateFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemCopyFileToOtherProject = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeleteFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemFileAlwaysOnTop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorFileTopMost = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemRenumberPagesFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemCircuitProps = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemNewCircuitFile = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemAddActivePage = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemRemoveActivePage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemNewFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDuplicateFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemCopyFolderToOtherProject = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeleteFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorDeleteFolder = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemRenumberPagesFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCleanUpProject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemExpandNode = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCollapseNode = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemFolderAlwaysOnTop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemManagePositionNumbers = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemFolderProps = new System.Windows.Forms.ToolStripMenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.contextMenuStripObjects = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuItemOpenInSymbolLibrary = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorObjectsTopMost = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemObjectsAlwaysOnTop = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripTab = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuItemCloseProject = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemProjectProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.panelCaption = new System.Windows.Forms.Panel();
			this.labelCaption = new System.Windows.Forms.Label();
			this.buttonUnpin = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.tabControlProjects = new TabControlX();
			this.contextMenuStripFile.SuspendLayout();
			this.contextMenuStripFolder.SuspendLayout();
			this.contextMenuStripObjects.SuspendLayout();
			this.contextMenuStripTab.SuspendLayout();
			this.panelCaption.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStripFile
			// 
			this.contextMenuStripFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.menuItemCloseFileWindows,
            this.toolStripSeparator1,
            this.menuItemRenameFile,
            this.menuItemDuplicateFile,
            this.MenuItemCopyFileToOtherProject,
            this.menuItemDeleteFile,
            this.toolStripSeparator2,
            this.menuItemFileAlwaysOnTop,
            this.toolStripSeparatorFileTopMost,
            this.menuItemRenumberPagesFile,
            this.menuItemCircuitProps});
			this.contextMenuStripFile.Name = "contextMenuStripFile";
			this.contextMenuStripFile.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.contextMenuStripFile.Size = new System.Drawing.Size(263, 220);
			this.contextMenuStripFile.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripFile_Opening);
			// 
			// openToolStripMenuItem
			// 
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			this.openToolStripMenuItem.Size = new System.Drawing.Size(262, 22);
			this.openToolStripMenuItem.Text = "~MenuItemOpenProjectFile";
			this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
			// 
			// menuItemCloseFileWindows
			// 
			this.menuItemCloseFileWindows.Name = "menuItemCloseFileWindows";
			this.menuItemCloseFileWindows.Size = new System.Drawing.Size(262, 22);
			this.menuItemCloseFileWindows.Text = "~MenuItemCloseProjectWindows";
			this.menuItemCloseFileWindows.Click += new System.EventHandler(this.menuItemCloseFileWindows_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(259, 6);
			// 
			// menuItemRenameFile
			// 
			this.menuItemRenameFile.Name = "menuItemRenameFile";
			this.menuItemRenameFile.Size = new System.Drawing.Size(262, 22);
			this.menuItemRenameFile.Text = "~MenuItemRenameFile";
			this.menuItemRenameFile.Click += new System.EventHandler(this.menuItemRenameFile_Click);
			// 
			// menuItemDuplicateFile
			// 
			this.menuItemDuplicateFile.Name = "menuItemDuplicateFile";
			this.menuItemDuplicateFile.Size = new System.Drawing.Size(262, 22);
			this.menuItemDuplicateFile.Text = "~MenuItemDuplicateFile";
			this.menuItemDuplicateFile.Click += new System.EventHandler(this.menuItemDuplicateFile_Click);
			// 
			// MenuItemCopyFileToOtherProject
			// 
            this.MenuItemCopyFileToOtherProject.Name = "MenuItemCopyFileToOtherProject";
            this.MenuItemCopyFileToOtherProject.Size = new System.Drawing.Size(262, 22);
            this.MenuItemCopyFileToOtherProject.Text = "~MenuItemCopyFileToOtherProject";
            this.MenuItemCopyFileToOtherProject.Click += new System.EventHandler(this.MenuItemCopyFileToOtherProject_Click);
            // 
            // menuItemDeleteFile
            // 
            this.menuItemDeleteFile.Image = global::FluidTools.Properties.Resources.delete;
			this.menuItemDeleteFile.Name = "menuItemDeleteFile";
			this.menuItemDeleteFile.Size = new System.Drawing.Size(262, 22);
			this.menuItemDeleteFile.Text = "~MenuItemDelete";
			this.menuItemDeleteFile.Click += new System.EventHandler(this.menuItemDeleteFile_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(259, 6);
			// 
			// menuItemFileAlwaysOnTop
			// 
			this.menuItemFileAlwaysOnTop.Name = "menuItemFileAlwaysOnTop";
			this.menuItemFileAlwaysOnTop.Size = new System.Drawing.Size(262, 22);
			this.menuItemFileAlwaysOnTop.Text = "~OptionWindowAlwaysOnTop";
			this.menuItemFileAlwaysOnTop.Click += new System.EventHandler(this.menuItemAlwaysOnTop_Click);
			// 
			// toolStripSeparatorFileTopMost
			// 
			this.toolStripSeparatorFileTopMost.Name = "toolStripSeparatorFileTopMost";
			this.toolStripSeparatorFileTopMost.Size = new System.Drawing.Size(259, 6);
			// 
            // menuItemRenumberPagesFile
            // 
            this.menuItemRenumberPagesFile.Name = "menuItemRenumberPagesFile";
            this.menuItemRenumberPagesFile.Size = new System.Drawing.Size(262, 22);
            this.menuItemRenumberPagesFile.Text = "~MenuItemRenumberProjectPages";
            this.menuItemRenumberPagesFile.Click += new System.EventHandler(this.menuItemRenumberPages_Click);
            // 
            // menuItemCircuitProps
			// 
			this.menuItemCircuitProps.Name = "menuItemCircuitProps";
			this.menuItemCircuitProps.Size = new System.Drawing.Size(262, 22);
			this.menuItemCircuitProps.Text = "~MenuItemCircuitProps";
			this.menuItemCircuitProps.Click += new System.EventHandler(this.menuItemCircuitProps_Click);
			// 
			// contextMenuStripFolder
			// 
			this.contextMenuStripFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem3,
            this.toolStripSeparator4,
            this.menuItemAddActivePage,
            this.menuItemRemoveActivePage,
            this.toolStripSeparator3,
            this.toolStripMenuItemNewFolder,
            this.menuItemDuplicateFolder,
            this.MenuItemCopyFolderToOtherProject,
            this.menuItemDeleteFolder,
            this.toolStripSeparatorDeleteFolder,
            this.menuItemRenumberPagesFolder,
            this.menuItemCleanUpProject,
            this.toolStripSeparator6,
            this.menuItemExpandNode,
            this.menuItemCollapseNode,
            this.menuItemFolderAlwaysOnTop,
            this.toolStripSeparator5,
            this.menuItemManagePositionNumbers,
            this.menuItemFolderProps});
			this.contextMenuStripFolder.Name = "contextMenuStripFile";
			this.contextMenuStripFolder.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.contextMenuStripFolder.Size = new System.Drawing.Size(305, 342);
			this.contextMenuStripFolder.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripFolder_Opening);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemNewCircuitFile,
            this.toolStripMenuItem2,
            this.toolStripMenuItem1});
			this.toolStripMenuItem3.Image = FluidTools.Properties.Resources.MenuItemNew_Image;
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(304, 22);
			this.toolStripMenuItem3.Text = "~MenuItemAddFile";
			// 
			// menuItemNewCircuitFile
			// 
			this.menuItemNewCircuitFile.Image = global::FluidTools.Properties.Resources.TreeViewCircuit1;
			this.menuItemNewCircuitFile.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemNewCircuitFile.Name = "menuItemNewCircuitFile";
			this.menuItemNewCircuitFile.Size = new System.Drawing.Size(260, 22);
			this.menuItemNewCircuitFile.Text = "~MenuItemNewProjectCircuitFile";
			this.menuItemNewCircuitFile.Click += new System.EventHandler(this.menuItemNewCircuitFile_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem2.Image")));
			this.toolStripMenuItem2.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(260, 22);
			this.toolStripMenuItem2.Text = "~MenuItemNewProjectPartsListFile";
			this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(260, 22);
			this.toolStripMenuItem1.Text = "~MenuItemExistingProjectFiles";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(301, 6);
			// 
			// menuItemAddActivePage
			// 
			this.menuItemAddActivePage.Name = "menuItemAddActivePage";
			this.menuItemAddActivePage.Size = new System.Drawing.Size(304, 22);
			this.menuItemAddActivePage.Text = "~MenuItemAddActivePageToProject";
			this.menuItemAddActivePage.Click += new System.EventHandler(this.menuItemAddActivePage_Click);
			// 
			// menuItemRemoveActivePage
			// 
			this.menuItemRemoveActivePage.Name = "menuItemRemoveActivePage";
			this.menuItemRemoveActivePage.Size = new System.Drawing.Size(304, 22);
			this.menuItemRemoveActivePage.Text = "~MenuItemRemoveActivePageFromProject";
			this.menuItemRemoveActivePage.Click += new System.EventHandler(this.menuItemRemoveActivePage_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(301, 6);
			// 
			// toolStripMenuItemNewFolder
			// 
			this.toolStripMenuItemNewFolder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemNewFolder.Image")));
			this.toolStripMenuItemNewFolder.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.toolStripMenuItemNewFolder.Name = "toolStripMenuItemNewFolder";
			this.toolStripMenuItemNewFolder.Size = new System.Drawing.Size(304, 22);
			this.toolStripMenuItemNewFolder.Text = "~MenuItemNewProjectFolder";
			this.toolStripMenuItemNewFolder.Visible = false;
			this.toolStripMenuItemNewFolder.Click += new System.EventHandler(this.toolStripMenuItemNewFolder_Click);
			// 
			// menuItemDuplicateFolder
			// 
			this.menuItemDuplicateFolder.Name = "menuItemDuplicateFolder";
			this.menuItemDuplicateFolder.Size = new System.Drawing.Size(304, 22);
			this.menuItemDuplicateFolder.Text = "~MenuItemDuplicateFolder";
			this.menuItemDuplicateFolder.Click += new System.EventHandler(this.menuItemDuplicateFolder_Click);
            // 
            // MenuItemCopyFolderToOtherProject
            // 
            this.MenuItemCopyFolderToOtherProject.Name = "MenuItemCopyFolderToOtherProject";
            this.MenuItemCopyFolderToOtherProject.Size = new System.Drawing.Size(304, 22);
            this.MenuItemCopyFolderToOtherProject.Text = "~MenuItemCopyFolderToOtherProject";
			// 
			// menuItemDeleteFolder
			// 
			this.menuItemDeleteFolder.Image = global::FluidTools.Properties.Resources.delete;
			this.menuItemDeleteFolder.Name = "menuItemDeleteFolder";
			this.menuItemDeleteFolder.Size = new System.Drawing.Size(304, 22);
			this.menuItemDeleteFolder.Text = "~MenuItemDelete";
			this.menuItemDeleteFolder.Visible = false;
			this.menuItemDeleteFolder.Click += new System.EventHandler(this.menuItemDeleteFolder_Click);
			// 
			// toolStripSeparatorDeleteFolder
			// 
			this.toolStripSeparatorDeleteFolder.Name = "toolStripSeparatorDeleteFolder";
			this.toolStripSeparatorDeleteFolder.Size = new System.Drawing.Size(301, 6);
			this.toolStripSeparatorDeleteFolder.Visible = false;
			// 
			// menuItemRenumberPagesFolder
			// 
			this.menuItemRenumberPagesFolder.Name = "menuItemRenumberPagesFolder";
			this.menuItemRenumberPagesFolder.Size = new System.Drawing.Size(304, 22);
			this.menuItemRenumberPagesFolder.Text = "~MenuItemRenumberProjectPages";
            this.menuItemRenumberPagesFolder.Click += new System.EventHandler(this.menuItemRenumberPages_Click);
            // 
			// menuItemCleanUpProject
			// 
			this.menuItemCleanUpProject.Name = "menuItemCleanUpProject";
			this.menuItemCleanUpProject.Size = new System.Drawing.Size(304, 22);
			this.menuItemCleanUpProject.Text = "~MenuItemCleanUpProject";
			this.menuItemCleanUpProject.Click += new System.EventHandler(this.menuItemCleanUpProject_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(301, 6);
			// 
			// menuItemExpandNode
			// 
			this.menuItemExpandNode.Name = "menuItemExpandNode";
			this.menuItemExpandNode.Size = new System.Drawing.Size(304, 22);
			this.menuItemExpandNode.Text = "~MenuItemExpandTreeViewNode";
			this.menuItemExpandNode.Click += new System.EventHandler(menuItemExpandNode_Click);
			// 
			// menuItemCollapseNode
			// 
			this.menuItemCollapseNode.Name = "menuItemCollapseNode";
			this.menuItemCollapseNode.Size = new System.Drawing.Size(304, 22);
			this.menuItemCollapseNode.Text = "~MenuItemCollapseTreeViewNode";
			this.menuItemCollapseNode.Click += new System.EventHandler(menuItemCollapseNode_Click);
			// 
			// menuItemFolderAlwaysOnTop
			// 
			this.menuItemFolderAlwaysOnTop.Name = "menuItemFolderAlwaysOnTop";
			this.menuItemFolderAlwaysOnTop.Size = new System.Drawing.Size(304, 22);
			this.menuItemFolderAlwaysOnTop.Text = "~OptionWindowAlwaysOnTop";
			this.menuItemFolderAlwaysOnTop.Click += new System.EventHandler(this.menuItemAlwaysOnTop_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(301, 6);
			// 
			// menuItemManagePositionNumbers
			// 
			this.menuItemManagePositionNumbers.Name = "menuItemManagePositionNumbers";
			this.menuItemManagePositionNumbers.Size = new System.Drawing.Size(304, 22);
			this.menuItemManagePositionNumbers.Text = "~MenuItemManagePositionNumbers";
			this.menuItemManagePositionNumbers.Click += new System.EventHandler(this.menuItemManagePositionNumbers_Click);
			// 
			// menuItemFolderProps
			// 
			this.menuItemFolderProps.Name = "menuItemFolderProps";
			this.menuItemFolderProps.Size = new System.Drawing.Size(304, 22);
			this.menuItemFolderProps.Text = "~MenuItemFolderProps";
			this.menuItemFolderProps.Click += new System.EventHandler(this.menuItemFolderProps_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			while (this.imageList1.Images.Count < 10) this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16)); // blank placeholders: the first commit has no images
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "TreeViewFolder1.bmp");
			this.imageList1.Images.SetKeyName(1, "TreeViewFolder2.bmp");
			this.imageList1.Images.SetKeyName(2, "TreeViewCircuit1.bmp");
			this.imageList1.Images.SetKeyName(3, "TreeViewPartsList3.bmp");
			this.imageList1.Images.SetKeyName(4, "lock.gif");
			this.imageList1.Images.SetKeyName(5, "warn.gif");
			this.imageList1.Images.SetKeyName(6, "TreeViewBox.bmp");
			this.imageList1.Images.SetKeyName(7, "flash.gif");
			this.imageList1.Images.SetKeyName(8, "play.gif");
			this.imageList1.Images.SetKeyName(9, "pause.gif");
			// 
			// contextMenuStripObjects
			// 
			this.contextMenuStripObjects.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemOpenInSymbolLibrary,
            this.toolStripSeparatorObjectsTopMost,
            this.menuItemObjectsAlwaysOnTop});
			this.contextMenuStripObjects.Name = "contextMenuStripObjects";
			this.contextMenuStripObjects.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.contextMenuStripObjects.Size = new System.Drawing.Size(286, 54);
			this.contextMenuStripObjects.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripObjects_Opening);
			// 
			// menuItemOpenInSymbolLibrary
			// 
			this.menuItemOpenInSymbolLibrary.Name = "menuItemOpenInSymbolLibrary";
			this.menuItemOpenInSymbolLibrary.Size = new System.Drawing.Size(285, 22);
			this.menuItemOpenInSymbolLibrary.Text = "~MenuItemOpenFolderInSymbolLibrary";
			this.menuItemOpenInSymbolLibrary.Click += new System.EventHandler(this.menuItemOpenInSymbolLibrary_Click);
			// 
			// toolStripSeparatorObjectsTopMost
			// 
			this.toolStripSeparatorObjectsTopMost.Name = "toolStripSeparatorObjectsTopMost";
			this.toolStripSeparatorObjectsTopMost.Size = new System.Drawing.Size(282, 6);
			// 
			// menuItemObjectsAlwaysOnTop
			// 
			this.menuItemObjectsAlwaysOnTop.Name = "menuItemObjectsAlwaysOnTop";
			this.menuItemObjectsAlwaysOnTop.Size = new System.Drawing.Size(285, 22);
			this.menuItemObjectsAlwaysOnTop.Text = "~OptionWindowAlwaysOnTop";
			this.menuItemObjectsAlwaysOnTop.Click += new System.EventHandler(this.menuItemAlwaysOnTop_Click);
			// 
			// contextMenuStripTab
			// 
			this.contextMenuStripTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCloseProject,
            this.menuItemProjectProperties});
			this.contextMenuStripTab.Name = "contextMenuStripTab";
			this.contextMenuStripTab.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.contextMenuStripTab.Size = new System.Drawing.Size(191, 48);
			this.contextMenuStripTab.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripTab_Opening);
			// 
			// menuItemCloseProject
			// 
			this.menuItemCloseProject.Image = global::FluidTools.Properties.Resources.close;
			this.menuItemCloseProject.Name = "menuItemCloseProject";
			this.menuItemCloseProject.Size = new System.Drawing.Size(190, 22);
			this.menuItemCloseProject.Text = "~MenuItemClose";
			this.menuItemCloseProject.Click += new System.EventHandler(this.menuItemCloseProject_Click);
			// 
			// menuItemProjectProperties
			// 
			this.menuItemProjectProperties.Name = "menuItemProjectProperties";
			this.menuItemProjectProperties.Size = new System.Drawing.Size(190, 22);
			this.menuItemProjectProperties.Text = "~MenuItemProperties";
			this.menuItemProjectProperties.Click += new System.EventHandler(this.menuItemProjectProperties_Click);
			// 
			// imageList2
			// 
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			while (this.imageList2.Images.Count < 2) this.imageList2.Images.Add(new System.Drawing.Bitmap(16, 16));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList2.Images.SetKeyName(0, "play.gif");
			this.imageList2.Images.SetKeyName(1, "pause.gif");
			// 
			// panelCaption
			// 
			this.panelCaption.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.panelCaption.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelCaption.Controls.Add(this.labelCaption);
			this.panelCaption.Controls.Add(this.buttonUnpin);
			this.panelCaption.Controls.Add(this.buttonClose);
			this.panelCaption.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelCaption.Location = new System.Drawing.Point(0, 0);
			this.panelCaption.Margin = new System.Windows.Forms.Padding(0);
			this.panelCaption.Name = "panelCaption";
			this.panelCaption.Size = new System.Drawing.Size(292, 23);
			this.panelCaption.TabIndex = 7;
			// 
			// labelCaption
			// 
			this.labelCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelCaption.Location = new System.Drawing.Point(3, 3);
			this.labelCaption.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.labelCaption.Name = "labelCaption";
			this.labelCaption.Size = new System.Drawing.Size(244, 20);
			this.labelCaption.TabIndex = 2;
			this.labelCaption.Text = "~TitleProject";
			this.labelCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelCaption_MouseDown);
			this.labelCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelCaption_MouseMove);
			this.labelCaption.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelCaption_MouseUp);
			// 
			// buttonUnpin
			// 
			this.buttonUnpin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonUnpin.Image = global::FluidTools.Properties.Resources.unpin;
			this.buttonUnpin.Location = new System.Drawing.Point(247, 0);
			this.buttonUnpin.Margin = new System.Windows.Forms.Padding(0);
			this.buttonUnpin.Name = "buttonUnpin";
			this.buttonUnpin.Size = new System.Drawing.Size(23, 23);
			this.buttonUnpin.TabIndex = 1;
			this.buttonUnpin.UseVisualStyleBackColor = false;
			this.buttonUnpin.Click += new System.EventHandler(this.buttonUnpin_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.Image = global::FluidTools.Properties.Resources.close;
			this.buttonClose.Location = new System.Drawing.Point(268, 0);
			this.buttonClose.Margin = new System.Windows.Forms.Padding(0);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(23, 23);
			this.buttonClose.TabIndex = 0;
			this.buttonClose.UseVisualStyleBackColor = false;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// tabControlProjects
			// 
			this.tabControlProjects.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControlProjects.CloseButtonImage = global::FluidTools.Properties.Resources.close;
			this.tabControlProjects.ContextMenuStrip = this.contextMenuStripTab;
			this.tabControlProjects.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.tabControlProjects.ImageList = this.imageList2;
			this.tabControlProjects.ItemSize = new System.Drawing.Size(10, 22);
			this.tabControlProjects.Location = new System.Drawing.Point(0, 23);
			this.tabControlProjects.Margin = new System.Windows.Forms.Padding(0);
			this.tabControlProjects.Name = "tabControlProjects";
			this.tabControlProjects.Padding = new System.Drawing.Point(0, 0);
			this.tabControlProjects.SelectedIndex = 0;
			this.tabControlProjects.ShowToolTips = true;
			this.tabControlProjects.Size = new System.Drawing.Size(292, 244);
			this.tabControlProjects.TabIndex = 3;
			this.tabControlProjects.TabStop = false;
			this.tabControlProjects.TabCloseClicked += new TabControlX.TabCloseClickedEventHandler(this.tabControlProjects_TabCloseClicked);
			this.tabControlProjects.SelectedIndexChanged += new System.EventHandler(this.tabControlProjects_SelectedIndexChanged);
			this.tabControlProjects.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControlProjects_KeyDown);
			this.tabControlProjects.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tabControlProjects_KeyPress);
			this.tabControlProjects.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tabControlProjects_PreviewKeyDown);
			// 
			// ProjectForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.panelCaption);
			this.Controls.Add(this.tabControlProjects);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProjectForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "~TitleProject";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProjectForm_FormClosing);
			this.Load += new System.EventHandler(this.ProjectForm_Load);
			this.ResizeBegin += new System.EventHandler(this.ProjectForm_ResizeBegin);
			this.ResizeEnd += new System.EventHandler(this.ProjectForm_ResizeEnd);
			this.DockChanged += new System.EventHandler(this.ProjectForm_DockChanged);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProjectForm_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ProjectForm_KeyPress);
			this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.ProjectForm_PreviewKeyDown);
			this.Resize += new System.EventHandler(this.ProjectForm_Resize);
			this.contextMenuStripFile.ResumeLayout(false);
			this.contextMenuStripFolder.ResumeLayout(false);
			this.contextMenuStripObjects.ResumeLayout(false);
			this.contextMenuStripTab.ResumeLayout(false);
			this.panelCaption.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		// the names the main window uses for this window's members
		public FTProject _f244d_ { get { return CurrentProject; } set { CurrentProject = value; } }
		/// <summary>
		/// Read-only because CurrentFolder has no setter; like CurrentFolder, it needs a selected
		/// tab.
		/// </summary>
		public FTTreeNode _f244e_ { get { return CurrentFolder; } }
		public FTCircuit _f244f_ { get { return CurrentCircuit; } set { CurrentCircuit = value; } }
		public long _f2450_ { get { return CurrentBoxId; } set { CurrentBoxId = value; } }
		public void _f1d74_(FTProject project) { UpdateProject(project); }
		/// <summary>
		/// With flag true this reaches the overload that can create a tab; the one-argument form
		/// and UpdateFileOverview only refresh an existing tab.
		/// </summary>
		public void _f1d74_(FTProject project, bool flag) { UpdateProject(project, flag); }
		public void UpdateFileOverview(FTProject project) { UpdateProject(project); }
		public void _f2455_(FTProject project) { AddProject(project); }
		/// <summary>
		/// Removes only this form's tab for the project; the tab close handlers above call
		/// mainFrame._f1dc5_ with two arguments instead.
		/// </summary>
		public void _f1dc5_(FTProject project) { RemoveProject(project); }
	}
}
