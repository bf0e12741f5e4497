/*
 * Shows every open project in its own tab as a ProjectTreeView whose root node Tag holds the
 * FTProject, and rebuilds that tree whenever a filter checkbox, search option or the filter text
 * changes. Each rebuild goes through UpdateProjectTree, which passes the object_types mask and the
 * SearchOptions flags to the tree view. The same call then docks, floats or hides the form,
 * depending on whether the tree has content. Hovering over or selecting a tree node shows an
 * owner-drawn tooltip that previews the component or circuit. The ID of the item being previewed
 * travels in previewToolTip.Tag. Context-menu and double-click handlers resolve the selected
 * object to its circuit and pass the work to mainFrame. The locked field stops handlers from
 * rebuilding the tree while checkboxes are being set from code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
	/////////////////////////////////////////////////////////////////////////

	public partial class ObjectBrowserForm : Form
	{

    /// <summary>
    /// Bit values combine. For example, MatchCase and RegEx checked with WholeWord clear give 1|4 =
    /// 5, which SearchOptions builds from the three checkboxes.
    /// </summary>
    [Flags]
    public enum SearchFlags { None = 0, MatchCase = 1, WholeWord = 2, RegEx = 4 }
    /// <summary>
    /// True only while the filter text box has keyboard focus; IsOpen returns this same value.
    /// </summary>
    public bool _f12dd_ { get { return textBoxFilter.Focused; } } 
    /// <summary>The filter box is being edited (the main window then keeps key presses from the drawing; MainFrame.UndoAndClipboard.cs).</summary>
    public bool IsOpen { get { return _f12dd_; } }

    /// <summary>
    /// Set once in the constructor and never replaced. Docking, showing, selection and editing
    /// actions all go through it without a null check.
    /// </summary>
    private MainFrame mainFrame; // the MainFrame Parent

    /// <summary>
    /// Null when no tab is selected or the selected tab's Tag is not a ProjectTreeView.
    /// </summary>
    private ProjectTreeView CurrentTreeView
    {
      // A Tag of the wrong type makes the cast throw, and the empty catch turns that into a null
      // result.
      get
      {
        try
        {
          if (tabControlProjects.SelectedTab != null && tabControlProjects.SelectedTab.Tag != null)
            return (ProjectTreeView)(tabControlProjects.SelectedTab.Tag);
        }
        catch { }
        return null;
      }
    }

    /// <summary>
    /// One tooltip serves every tab. Its Tag holds the ProjectTreeView.TreeItem being previewed:
    /// ShowPreview sets it, ToolTip_Draw reads it, and mouse-leave or a non-previewable node clears
    /// it.
    /// </summary>
    System.Windows.Forms.ToolTip previewToolTip = new System.Windows.Forms.ToolTip();
    /// <summary>
    /// Side length in pixels of the square preview. The constructor scales it above a dpi_scale of
    /// 1.05, so 1.5 gives 192.
    /// </summary>
    int previewSize = 128;
    /// <summary>
    /// While true, the filter handlers still update object_types but skip the tree rebuild.
    /// UpdateCheckBoxes and buttonReset_Click set it around changes they make from code.
    /// </summary>
    bool locked = false;

    /// <summary>
    /// Translated through TransProg, then suffixed with " &lt;&lt;" when the filter panel is open
    /// and " &gt;&gt;" when it is closed.
    /// </summary>
    const string SearchFilterLabelKey = "~LabelSearchFilter";

    /// <summary>
    /// Mask of component kinds passed to the tree view on each rebuild. Every kind checkbox sets or
    /// clears its own bit here, even while locked is true.
    /// </summary>
    GalriVia.ComponentKinds object_types = GalriVia.ComponentKinds.MainComponents | GalriVia.ComponentKinds._f122c_ | GalriVia.ComponentKinds.SubComponents | GalriVia.ComponentKinds.SecondarySymbols | GalriVia.ComponentKinds.CableBundles;
    /// <summary>
    /// buttonReset_Click restores this mask. Terminals, Interruptions, CrossReferences, Connectors,
    /// Lines, Tubes, Wires and AttributeLinks are not part of it, so their checkboxes start
    /// cleared.
    /// </summary>
    const GalriVia.ComponentKinds DefaultObjectTypes = GalriVia.ComponentKinds.MainComponents | GalriVia.ComponentKinds._f122c_ | GalriVia.ComponentKinds.SubComponents | GalriVia.ComponentKinds.SecondarySymbols | GalriVia.ComponentKinds.CableBundles;

	  public ObjectBrowserForm( MainFrame parentFrame )
    {
      InitializeComponent();

      // Translation has to follow InitializeComponent, because the controls it walks exist only
      // after that call.
      GalriVia.SharedResources.TranslateControls(this);

      mainFrame = parentFrame; // the MainFrame Parent

      // The tab height is enlarged only above 1.05 scale and only when it is below 22 pixels
      // scaled. At 1.5, for example, a height of 22 is below 33, so it becomes 33.
      if( GalriVia.SharedResources.dpi_scale>1.05 )
      {
        if( tabControlProjects.ItemSize.Height<GalriVia.SharedResources.dpi_scale*22.0 )
          tabControlProjects.ItemSize = new GalriVia.SizeD(tabControlProjects.ItemSize.Width, tabControlProjects.ItemSize.Height * GalriVia.SharedResources.dpi_scale)._f3327_();
      }

      if( GalriVia.SharedResources.dpi_scale>1.05 )
        previewSize = (int)(previewSize*GalriVia.SharedResources.dpi_scale);

      // OwnerDraw hands painting to ToolTip_Draw. The zero delays let the preview appear and
      // change at once. ToolTip_Popup fixes its size.
      previewToolTip.OwnerDraw = true;
      previewToolTip.AutoPopDelay = 0;
      previewToolTip.AutomaticDelay = 0;      // No initial delay before showing new ToolTip
      previewToolTip.ReshowDelay = 0;         // No delay before reshowing new ToolTip
      previewToolTip.Draw += ToolTip_Draw;
      previewToolTip.Popup += ToolTip_Popup;
    }

    /// <summary>
    /// Looks up the ID held in the tooltip's Tag in the current project. A component found with its
    /// circuit draws its own bitmap. An ID that names no object but names a circuit draws the
    /// circuit bitmap. Both bitmaps are requested 3 pixels smaller than the bounds and drawn at
    /// (1,1), inside the border.
    /// </summary>
    void ToolTip_Draw( object sender, DrawToolTipEventArgs e ) 
    {
      // When _f3369_ reports this option, the tooltip background is set to white before painting.
      if( GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV7) )
        previewToolTip.BackColor = System.Drawing.Color.White;

      e.DrawBackground();  // Draw the background
      
      System.Drawing.Graphics graphics = e.Graphics;
      try
      {
        GalriVia.XMLInOut xml_in_out = new GalriVia.XMLInOut(null);

        if( previewToolTip.Tag!=null && previewToolTip.Tag is ProjectTreeView.TreeItem )
        {
          Bitmap bitmap = null;
          ProjectTreeView.TreeItem item = (ProjectTreeView.TreeItem)previewToolTip.Tag;
          GalriVia.FTProject prj = _f244d_;
          if( prj!=null )
          {
            double zoom_factor = -1.0f;
            GalriVia.FTCircuit circ;
            // _f2fe1_ returns the object and, through the out parameter, its circuit. Both must be
            // non-null for the component branch; a found object that is not an FTComponent leaves
            // the bitmap null.
            GalriVia.FTObject obj = prj._f2fe1_( item.ID, out circ );
            if( obj!=null && circ!=null )
            {
              if( obj is GalriVia.FTComponent )
                bitmap = ((GalriVia.FTComponent)obj).GetBitmap( graphics, e.Bounds.Size.Width-3, e.Bounds.Size.Height-3, zoom_factor );
            }
            else
            {
              // Runs when the object or its circuit was not found, treating the item ID as a
              // circuit ID.
              GalriVia.FTCircuit obj_circuit = prj.FindCircuit( item.ID );
              if( obj_circuit!=null )
                bitmap = obj_circuit.GetBitmap( graphics, e.Bounds.Size.Width-3, e.Bounds.Size.Height-3, zoom_factor, true );
            }
          }
          // With nothing to draw, the area is filled with the control color, so no empty or stale
          // image shows.
          if( bitmap==null )
            graphics.Clear( Color.FromKnownColor( KnownColor.Control ) );
          else
          { 
            // White pixels become transparent, so the tooltip background shows through. The bitmap
            // is created on every paint, so it is disposed right after drawing.
            bitmap.MakeTransparent( Color.White );
            graphics.DrawImage( bitmap, 1, 1  );
            bitmap.Dispose();
          }
        }
      }
      catch
      {
        // Any failure while building or drawing the preview leaves a plain control-colored box,
        // not a partly drawn one.
        graphics.Clear( Color.FromKnownColor( KnownColor.Control ) );
      }

      // The border is drawn last, so it stays on top of the 1-pixel inset image.
      e.DrawBorder();        // Draw the border
    }

    void ToolTip_Popup( object sender, PopupEventArgs e ) 
    {
      try
      {
        // Every preview has the same square size, so the bounds that ToolTip_Draw receives come
        // from previewSize.
        e.ToolTipSize = new Size(previewSize,previewSize);
      }
      catch { }
    }


    void TreeView_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e) 
    {
      try
      {
        TreeView tree_view = (TreeView)sender;
        // Both hover and selection go through ShowPreview, so they follow the same visibility
        // rules.
        ShowPreview( e.Node, tree_view );
      }
      catch { }
    }


    void ShowPreview( TreeNode node, TreeView tv )
    {
      try
      {
        // The user option can turn previews off entirely. The early return leaves any current
        // tooltip as it is.
        if( !GalriVia.Options.FTOptions.ShowObjectBrowserPreviewWindow.Value )
          return;
        if( tv!=null && node!=null && node.Tag is ProjectTreeView.TreeItem )
        {
          ProjectTreeView.TreeItem item = (ProjectTreeView.TreeItem)node.Tag;
          // Only items with a positive ID get a preview. Connectors, lines, TerminalStrip and
          // _e16b_ items fall through to the hide path below.
          if( item.ID > 0 && item._f240a_!=GalriVia.FTObject.ObjectType.Connector && 
              item._f240a_!=GalriVia.FTObject.ObjectType.Line && 
              item._f240a_!=GalriVia.FTObject.ObjectType.TerminalStrip && 
              item._f240a_!=GalriVia.FTObject.ObjectType._e16b_ )
          {
            // The offsets scale with dpi above 1.05. At 1.25, for example, they become 40, 10 and
            // 20.
            int width = (GalriVia.SharedResources.dpi_scale>1.05) ? (int)(32*GalriVia.SharedResources.dpi_scale) : 32; // 32
            int X_Advance = (GalriVia.SharedResources.dpi_scale>1.05) ? (int)(8*GalriVia.SharedResources.dpi_scale) : 8; // 8
            int Y_Upper = (GalriVia.SharedResources.dpi_scale>1.05) ? (int)(16*GalriVia.SharedResources.dpi_scale) : 16; // 16
            // X sits right of the node's first min(width, node width) pixels plus X_Advance. Y
            // puts the preview's bottom Y_Upper above the node's bottom. A node at Y=100 with
            // height 16 and previewSize 128 gives Y = 100+16-16-128 = -28 in tree-view
            // coordinates.
            Point _ptLowerLeft = new Point( node.Bounds.X+System.Math.Min(width,node.Bounds.Width)+X_Advance, node.Bounds.Y+node.Bounds.Height-Y_Upper-previewSize ); 
            tv.PointToScreen( _ptLowerLeft );
            // Runs when no preview has been shown since the last hide, so Show is called once here
            // and again below. The text argument is only a non-empty string, because ToolTip_Draw
            // paints the bitmap and never reads the text.
            if( previewToolTip.Tag==null )
              previewToolTip.Show( Application.ExecutablePath, tv, _ptLowerLeft );
            // Tag must hold the new item before Show, because the Draw it triggers reads Tag.
            previewToolTip.Tag = node.Tag;
            previewToolTip.Show( Application.ExecutablePath, tv, _ptLowerLeft );
            return;
          }
        }
        // Reached for previewing turned off is not, non-item tags, or excluded items; clearing Tag
        // makes the next preview take the first-show path again.
        previewToolTip.Tag = null;
        previewToolTip.Hide( tv );
      }
      catch { }
    }

    void TreeView_MouseLeave(object sender, EventArgs e) 
    {
      try
      {
        TreeView tree_view = (TreeView)sender;
        // Clearing Tag makes the next hover take the first-show path in ShowPreview.
        previewToolTip.Tag = null;
        previewToolTip.Hide( tree_view );
      }
      catch { }
    }

    /// <summary>
    /// The getter returns the project held by the current tab's root node, or null. The setter
    /// selects the tab holding the given project and does nothing if no tab holds it.
    /// </summary>
    public GalriVia.FTProject _f244d_
    {
      get
      {
        ProjectTreeView treeView = CurrentTreeView;
        if( treeView!=null && treeView.Nodes!=null && treeView.Nodes.Count>0 && treeView.Nodes[0].Tag is GalriVia.FTProject )
          return (GalriVia.FTProject)treeView.Nodes[0].Tag;
        return null;
      }
      set
      {
        TabPage page = GetTabPage( value );
        if( page!=null )
          tabControlProjects.SelectedTab = page;
      }
    }

    /// <summary>
    /// These three members go straight to CurrentTreeView. With no tree view selected they throw
    /// NullReferenceException, and the handlers here call them inside try blocks.
    /// </summary>
    public GalriVia.FTTreeNode _f244e_
    {
      get { return CurrentTreeView._f244e_; }
    }
    public GalriVia.FTCircuit _f244f_
    {
      get { return CurrentTreeView._f244f_; }
      set { CurrentTreeView.SelectCircuit( value ); }
    }
    public long _f2450_
    {
      get { return CurrentTreeView._f2450_; }
      set { CurrentTreeView.SelectObject( value ); }
   }

    /// <summary>
    /// Linear search over the tabs, matching the root node's Tag to prj by reference. Returns null
    /// for a null project or when no tab matches.
    /// </summary>
    TabPage GetTabPage( GalriVia.FTProject prj )
    {
      try
      {
        if( prj==null )
          return null;
       foreach( TabPage page in tabControlProjects.TabPages )
          if( page.Tag is ProjectTreeView )
          {
            ProjectTreeView treeView = (ProjectTreeView)page.Tag;
            if( treeView.Nodes!=null && treeView.Nodes.Count>0 && treeView.Nodes[0].Tag is GalriVia.FTProject && treeView.Nodes[0].Tag==prj )
              return page;
          }
      }
      catch {}
      return null;
    }

    public void _f2453_( GalriVia.FTProject project )
    {
    }


    /// <summary>
    /// Refreshes with the current filter text and search options. This overload never creates a tab
    /// for a project that has none.
    /// </summary>
    public void _f1d74_( GalriVia.FTProject project )
    {
      UpdateProjectTree( project, textBoxFilter.Text, SearchOptions, false );
    }

    public void _f1d74_( GalriVia.FTProject project, bool add_new )
    {
      UpdateProjectTree( project, textBoxFilter.Text, SearchOptions, add_new );
    }

    /// <summary>
    /// Creates the tab if it is missing, then passes the now-selected project to mainFrame._f1a5f_.
    /// The order matters, because the new tab is selected only inside UpdateProjectTree.
    /// </summary>
    public void _f2455_(GalriVia.FTProject project)
    {
      UpdateProjectTree( project, textBoxFilter.Text, SearchOptions, true );
      mainFrame._f1a5f_ = _f244d_;
    }

    SearchFlags SearchOptions { get
    { 
      SearchFlags so = SearchFlags.None;
      if( checkBoxMatchCase.Checked )
        so |= SearchFlags.MatchCase;
      if( checkBoxWholeWord.Checked )
        so |= SearchFlags.WholeWord;
      if( checkBoxRegEx.Checked )
        so |= SearchFlags.RegEx;
      return so;
    }}

    /// <summary>
    /// Returns immediately for a null project, a null circuit_tree, or a call that needs Invoke.
    /// When the project has no tab, it creates one only if add_new is true. The tree view's _f1d74_
    /// result then decides whether the form is shown, docked or hidden.
    /// </summary>
    private void UpdateProjectTree( GalriVia.FTProject project, string filter, SearchFlags search_options, bool add_new )
    {
      if( project==null || project.circuit_tree==null || (this.InvokeRequired == true) )
        return;

      try
      {
        TabPage page = GetTabPage( project );
        TabPage newPage = null;
        ProjectTreeView treeView = null;
        if( page == null )
        {
          if( !add_new )
            return;
 	        // The new page is built here but added to the tab control only at the end, after its
 	        // tree has been filled.
 	        newPage = new System.Windows.Forms.TabPage();
          treeView = new FluidTools.ProjectTreeView();
          newPage.Tag = treeView;

          treeView.AllowDrop = false; 
          treeView.Dock = System.Windows.Forms.DockStyle.Fill;
          treeView.HideSelection = false;
          treeView.Location = new System.Drawing.Point( 3, 3 );
          treeView.ShowNodeToolTips = true;
          treeView.Size = new System.Drawing.Size( 278, 234 );
          treeView.TabIndex = 0;

          // Each new tree view is wired to the same handlers as every other tab's tree.
          treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( TreeView_AfterSelect );
          treeView.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler( TreeView_NodeMouseHover );
          treeView.MouseLeave += new System.EventHandler( TreeView_MouseLeave );
          treeView.MouseClick += new System.Windows.Forms.MouseEventHandler( TreeView_MouseClick );
          treeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler( TreeView_NodeMouseDoubleClick );

          newPage.Controls.Add( treeView );
          page = newPage;

          // When this option is on, imageList1 itself is replaced with a theme-recolored copy
          // before it is given to the tree.
          if( GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV7) )
          {
            ImageList imageListCopy = new ImageList();
            foreach( Bitmap bitmap in imageList1.Images )
            {
              Bitmap converted = GalriVia.ImageUtils.RecolorTheme(bitmap);
              imageListCopy.Images.Add( converted );
            }
            imageList1 = imageListCopy;
          }

          // Icons are resized to 16 times the scale, so 1.5 gives 24 by 24 pixels, and imageList1
          // is replaced by the scaled list.
          if( GalriVia.SharedResources.dpi_scale>1.0f )
          {
            // The menu strip's font is cloned, so tree text matches the main window's font at this
            // scale.
            treeView.Font = (Font)mainFrame.menuStrip1.Font.Clone();
            ImageList scaledList = new ImageList();
            int wh = (int)(16*GalriVia.SharedResources.dpi_scale);
            foreach( Bitmap bitmap in imageList1.Images )
            {
              Bitmap scaled = new Bitmap(bitmap,wh,wh);
              scaledList.Images.Add(scaled);
            }
            scaledList.ImageSize = new Size(wh,wh);
            imageList1 = scaledList;
          }

          treeView.SetImageList( imageList1 );
        }
        else
          treeView = (ProjectTreeView)page.Tag;

        // Fills the tree using object_types, the filter text and the search flags. True takes the
        // show branch; false takes the hide or detach branch.
        if( treeView._f1d74_( project, object_types, filter, search_options ) )
        {
          if( treeView.Nodes!=null && treeView.Nodes.Count>0 )
          {
            // The tab title comes from the root node's text, and its tooltip from the project's
            // _f4383_.
            tabControlProjects.SetTabTitle( page, treeView.Nodes[0].Text, true );
            page.ToolTipText = project._f4383_;
          }
          // Checks the mainFrame._f1aa9_ flags in order. _f25b9_ docks the form into panel _f3cd_
          // and _f25ba_ docks it into _fd08_, each only when the matching visibility test says it
          // is not shown yet. Otherwise the form floats.
          if ( mainFrame._f1aa9_._f25b9_ )
          {
            if( mainFrame._f2279_.Visible!=true )
              mainFrame.ShowChildForm(this, mainFrame._f3cd_);
          }
          else if ( mainFrame._f1aa9_._f25ba_ )
          {
            if( mainFrame.RightRlaButton.Visible!=true )
              mainFrame.ShowChildForm(this, mainFrame._fd08_);
          }
          else if( TopMost!=true || Location.Equals(mainFrame._f1aa9_._f25bc_)!=true || Size.Equals(mainFrame._f1aa9_._f25bd_)!=true )
          {
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MainFrame.SetChildFormSysMenu(this);
            Show();
            // The stored location is passed through ForceToMainScreen before it is applied, then
            // the stored size is applied.
            this.Location = GalriVia.WindowPlacement.ForceToMainScreen(mainFrame._f1aa9_._f25bc_);
            this.Size = mainFrame._f1aa9_._f25bd_;
          }
        }
        else
        {
          // Records which panel the form was docked in. A later true result can then dock it back
          // through the _f25b9_ and _f25ba_ flags.
          if( this.Parent is Panel )
          {
            Panel parentPanel = (Panel)this.Parent;

           mainFrame.DetachChildForm(this, (Panel)this.Parent );
            mainFrame._f20d8_();
            if( parentPanel==mainFrame._f3cd_ )
              mainFrame._f1aa9_._f25b9_ = true;
            if( parentPanel==mainFrame._fd08_ )
              mainFrame._f1aa9_._f25ba_ = true;
          }
          else
            this.Hide();
        }

        // The page is added and selected only after the tree is filled. Selecting it runs
        // tabControlProjects_SelectedIndexChanged whenever the index changes.
        if( newPage!=null )
        {
          tabControlProjects.TabPages.Add( newPage );
          tabControlProjects.SelectedTab = newPage;
        }
      }
      catch {}

    }


    public void _f1dc5_(GalriVia.FTProject project)
    {
      // Does nothing when no tab holds the project.
      TabPage page = GetTabPage( project );
      if( page!=null )
        tabControlProjects.TabPages.Remove( page );
    }

    /// <summary>
    /// A node whose text equals _ObjectsToBePlaced opens a library tab for the project file. Any
    /// other node opens its circuit when one is current, or else goes to the object's page.
    /// </summary>
    void TreeView_NodeMouseDoubleClick( object sender, TreeNodeMouseClickEventArgs e )
    {
      try
      {
        GalriVia.FTTreeNode node = _f244e_;
        if( node!=null && node.text==GalriVia.FTConst._ObjectsToBePlaced )
        {
          // The file name comes from the project on the selected tab's root node.
          string fileName = ((GalriVia.FTProject)((ProjectTreeView)(tabControlProjects.SelectedTab.Tag)).Nodes[0].Tag).file_name;
          // AddLibraryTab runs only when SelectLibrary returns null for this node.
          if( mainFrame.libraryWindow.SelectLibrary( node )==null )
            mainFrame.libraryWindow.AddLibraryTab( node, fileName, true, true );
        }
        else
        {
          if( _f244f_!=null )
            OpenCircuit_Click( sender, e );
          else
            OpenTargetPage_Click( sender, e );
        }
      }
      catch {}
    }
 
    /// <summary>
    /// When the user closes the form, the close is cancelled and handled by mainFrame._f20d8_, so
    /// the form instance and its tabs live on. Other close reasons go ahead.
    /// </summary>
    void ObjectBrowser_FormClosing(object sender, FormClosingEventArgs e)
    {
      if( e.CloseReason==CloseReason.UserClosing )
      {
        e.Cancel = true;
        mainFrame._f20d8_();
      }
    }

    /// <summary>
    /// The node under the mouse becomes the selection; a click on empty space keeps the current
    /// selection. A circuit node or any current circuit gets the circuit menu. Items and the
    /// project root get the object menu. Anything else gets the circuit menu, and an exception
    /// leaves no menu.
    /// </summary>
    void TreeView_MouseClick( object sender, MouseEventArgs e )
    {
      try
      {
        TreeNode node = CurrentTreeView.GetNodeAt( e.Location );
        if( node!=null )
          CurrentTreeView.SelectedNode = node;
        else
          node = CurrentTreeView.SelectedNode;
        if( node!=null && (node.Tag is GalriVia.FTCircuit || _f244f_!=null) )
          CurrentTreeView.ContextMenuStrip = contextMenuCircuit;
        else if( node!=null && node.Tag!=null && (node.Tag is ProjectTreeView.TreeItem || node.Tag is GalriVia.FTProject) )
          CurrentTreeView.ContextMenuStrip = contextMenuObject;
        else
          CurrentTreeView.ContextMenuStrip = contextMenuCircuit;
      }
      catch
      {
        CurrentTreeView.ContextMenuStrip = null;
      }
    }

    /// <summary>
    /// The three type checks are separate ifs, so the object goes to the mainFrame call that
    /// matches its type. Any other type does nothing.
    /// </summary>
    void OpenTargetPage_Click( object sender, EventArgs e )
    {
      try
      {
        GalriVia.FTObject obj = CurrentTreeView.SelectedObject;
        if( obj!=null )
        {
          if( obj is GalriVia.FTComponent ) 
            mainFrame._f2dc_( (GalriVia.FTComponent)obj );
          if( obj is GalriVia.FTConnector )
            mainFrame.FocusConnector( (GalriVia.FTConnector)obj );
          if( obj is GalriVia.FTLine )
            mainFrame.FocusLine( (GalriVia.FTLine)obj );
        }
      }
      catch { }
    }

    /// <summary>
    /// The dialogs need the owning circuit, so nothing opens when _f2fe1_ cannot find one for the
    /// object's ID.
    /// </summary>
    void Properties_Click( object sender, EventArgs e )
    { 
      try
      {
        GalriVia.FTObject obj = CurrentTreeView.SelectedObject;
        GalriVia.FTProject prj = _f244d_;
        if( obj!=null && prj!=null )
        {
          GalriVia.FTCircuit circ;
          prj._f2fe1_( obj.ID, out circ );
          if( circ!=null )
          {
            if( obj is GalriVia.FTComponent ) 
              mainFrame.OpenCompPropsDlg( circ, (GalriVia.FTComponent)obj, this );
            if( obj is GalriVia.FTConnector )
              mainFrame._f1067_( circ, (GalriVia.FTConnector)obj );
            if( obj is GalriVia.FTLine )
              mainFrame.OpenLineProperties( circ, (GalriVia.FTLine)obj, LinePropertiesDialog.DialogTab._e5b_ );
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// The always-on-top item, and its separator when one is given, show only while the form floats
    /// (Parent is null). The check mark mirrors TopMost.
    /// </summary>
    void UpdateAlwaysOnTopItem(ToolStripMenuItem item, ToolStripSeparator separator)
    {
      if( this.Parent==null )
      {
        item.Visible = true;
        if( separator!=null )
          separator.Visible = true;
        item.Checked = this.TopMost;
      }
      else
      {
        item.Visible = false;
        if( separator!=null )
          separator.Visible = false;
      }
    }

    void contextMenuObject_Opening( object sender, CancelEventArgs e )
    {
      // The items are translated each time the menu opens.
      GalriVia.SharedResources.TranslateControls(contextMenuObject.Items);
		  UpdateAlwaysOnTopItem( alwaysOnTopToolStripMenuItem, null );

      try
      {
        GalriVia.FTObject obj = CurrentTreeView.SelectedObject;
        GalriVia.FTProject prj = _f244d_;
        if( obj!=null && prj!=null )
        {
          GalriVia.FTCircuit circ;
          prj._f2fe1_( obj.ID, out circ );
          // Open is disabled for TerminalStrip and _e16b_ objects, and for objects whose circuit
          // has _f2db1_ set.
          if( obj.ClassType==GalriVia.FTObject.ObjectType.TerminalStrip || obj.ClassType==GalriVia.FTObject.ObjectType._e16b_ || circ._f2db1_ )
            openToolStripMenuItem.Enabled = false;
          else
            openToolStripMenuItem.Enabled = true;
          propertiesToolStripMenuItem.Enabled = true;
          deleteToolStripMenuItem.Enabled = true;
          // Only components can be cut or copied, and not TerminalStrip or _e16b_ ones. Connectors
          // and lines can still be deleted and have properties.
          if( obj is GalriVia.FTComponent )
          {
            GalriVia.FTComponent comp = (GalriVia.FTComponent)obj;
            if( comp.ClassType==GalriVia.FTObject.ObjectType.TerminalStrip || comp.ClassType==GalriVia.FTObject.ObjectType._e16b_ )
            {
              cutToolStripMenuItem.Enabled = false;
              copyToolStripMenuItem.Enabled = false;
            }
            else
            {
              cutToolStripMenuItem.Enabled = true;
              copyToolStripMenuItem.Enabled = true;
            }
          }
          else
          {
            cutToolStripMenuItem.Enabled = false;
            copyToolStripMenuItem.Enabled = false;
          }
        }
        else
        {
          propertiesToolStripMenuItem.Enabled = false;
          deleteToolStripMenuItem.Enabled = false;
          openToolStripMenuItem.Enabled = false;
          cutToolStripMenuItem.Enabled = false;
          copyToolStripMenuItem.Enabled = false;
        }

        try
        {
          // Expand and collapse are enabled only when the selected node has direct children. A
          // null selected node throws, and both items are then disabled.
          collapseToolStripMenuItem.Enabled = expandToolStripMenuItem.Enabled = (CurrentTreeView.SelectedNode.GetNodeCount(false)>0);
        }
        catch
        {
          collapseToolStripMenuItem.Enabled = expandToolStripMenuItem.Enabled = false;
        }
      }
      catch { }
    }

    /// <summary>
    /// Picks the menu the same way as TreeView_MouseClick except that a project root node is not
    /// matched here, so it gets the circuit menu. A keyboard selection also updates the preview.
    /// </summary>
    void TreeView_AfterSelect( object sender, TreeViewEventArgs e )
    {
      try
      {
        if( CurrentTreeView!=null )
        {
          TreeNode node = e.Node;
          if( node!=null && (node.Tag is GalriVia.FTCircuit || _f244f_!=null) )
            CurrentTreeView.ContextMenuStrip = contextMenuCircuit;
          else if( node!=null && node.Tag!=null && node.Tag is ProjectTreeView.TreeItem )
            CurrentTreeView.ContextMenuStrip = contextMenuObject;
          else
            CurrentTreeView.ContextMenuStrip = contextMenuCircuit;
          ShowPreview( node, (TreeView)sender );
        }
      }
      catch
      {
        CurrentTreeView.ContextMenuStrip = null;
      }
    }

    /// <summary>
    /// The item's check mark, the form's TopMost and the mainFrame._f1aa9_._f25bb_ setting are all
    /// set to the same new value.
    /// </summary>
    void AlwaysOnTop_Click( object sender, EventArgs e )
    {
      try
      {
        if( sender is ToolStripMenuItem )
        {
          ToolStripMenuItem item = (ToolStripMenuItem)sender;
          item.Checked = !item.Checked;
          TopMost = item.Checked;
          mainFrame._f1aa9_._f25bb_ = item.Checked;
        }
      }
      catch { }
    }

    void tabControlProjects_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Tells mainFrame which project the newly selected tab holds.
      mainFrame._f1a5f_ = _f244d_;
		  this.BringToFront();
    }

    void contextMenuTab_Opening( object sender, CancelEventArgs e )
    {
      GalriVia.SharedResources.TranslateControls(contextMenuTab.Items);
    }

    void CloseProject_Click( object sender, EventArgs e )
    {
      // Closing goes through mainFrame with the current tab's project.
      mainFrame._f1dc5_( _f244d_, true );
    }

    void ProjectProperties_Click( object sender, EventArgs e )
    {
      try
      {
        GalriVia.FTProject prj = _f244d_;
        if( prj!=null )
          mainFrame._f1dd6_( prj, prj.circuit_tree );
      }
      catch { }
    }

    void tabControlProjects_TabCloseClicked(object sender, TabControlX.TabCloseClickedEventArgs e)
    {
      // Only the close button of the selected tab acts; the close buttons of other tabs are
      // ignored.
      if (e.Index == tabControlProjects.SelectedIndex)
        mainFrame._f1dc5_( _f244d_, true );
    }

    void checkBoxMainComponents_CheckedChanged( object sender, EventArgs e )
    {
      // The bit is updated before the locked test, so object_types follows the checkbox even when
      // the change comes from UpdateCheckBoxes. The rebuild then passes add_new true.
      if( checkBoxMainComponents.Checked )
        object_types |= GalriVia.ComponentKinds.MainComponents;
      else
        object_types &= ~GalriVia.ComponentKinds.MainComponents;
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void checkBoxSubComponents_CheckedChanged( object sender, EventArgs e )
    {
      if( checkBoxSubComponents.Checked )
        object_types |= GalriVia.ComponentKinds.SubComponents;
      else
        object_types &= ~GalriVia.ComponentKinds.SubComponents;
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void checkBoxTerminalStrips_CheckedChanged( object sender, EventArgs e )
    {
      if( checkBoxTerminalStrips.Checked )
        object_types |= GalriVia.ComponentKinds._f122c_;
      else
        object_types &= ~GalriVia.ComponentKinds._f122c_;
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void checkBoxTerminals_CheckedChanged( object sender, EventArgs e )
    {
      if( checkBoxTerminals.Checked )
        object_types |= GalriVia.ComponentKinds.Terminals;
      else
        object_types &= ~GalriVia.ComponentKinds.Terminals;
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void checkBoxCables_CheckedChanged( object sender, EventArgs e )
    {
      if( checkBoxCables.Checked )
        object_types |= GalriVia.ComponentKinds.CableBundles;
      else
        object_types &= ~GalriVia.ComponentKinds.CableBundles;
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void checkBoxInterruptions_CheckedChanged( object sender, EventArgs e )
    {
      if( checkBoxInterruptions.Checked )
        object_types |= GalriVia.ComponentKinds.Interruptions;
      else
        object_types &= ~GalriVia.ComponentKinds.Interruptions;
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void checkBoxCrossReferences_CheckedChanged( object sender, EventArgs e )
    {
      if( checkBoxCrossReferences.Checked )
        object_types |= GalriVia.ComponentKinds.CrossReferences;
      else
        object_types &= ~GalriVia.ComponentKinds.CrossReferences;
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void checkBoxConnectors_CheckedChanged( object sender, EventArgs e )
    {
      if( checkBoxConnectors.Checked )
        object_types |= GalriVia.ComponentKinds.Connectors;
      else
        object_types &= ~GalriVia.ComponentKinds.Connectors;
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void buttonReset_Click( object sender, EventArgs e )
    {
      // The mask is restored first, then UpdateCheckBoxes copies it into the checkboxes. The lock
      // is set again for the search options and text, so the reset rebuilds the tree only once, at
      // the end.
      object_types = DefaultObjectTypes;
      UpdateCheckBoxes();
      locked = true;
      checkBoxMatchCase.Checked = checkBoxWholeWord.Checked = checkBoxRegEx.Checked = false;
      textBoxFilter.Text = "";
      locked = false;
      _f1d74_( _f244d_, true );
    }

    void UpdateCheckBoxes()
    {
      // Each checkbox gets its bit from object_types. Because locked is true, the CheckedChanged
      // handlers write the same bit back without a rebuild. locked ends false whatever it was
      // before, so a caller needing the lock sets it again.
      locked = true;
      checkBoxMainComponents.Checked = ((object_types & GalriVia.ComponentKinds.MainComponents)==GalriVia.ComponentKinds.MainComponents);
      checkBoxSubComponents.Checked = ((object_types & GalriVia.ComponentKinds.SubComponents)==GalriVia.ComponentKinds.SubComponents);
      checkBoxSecondarySymbols.Checked = ((object_types & GalriVia.ComponentKinds.SecondarySymbols)==GalriVia.ComponentKinds.SecondarySymbols);
      checkBoxTerminalStrips.Checked = ((object_types & GalriVia.ComponentKinds._f122c_)==GalriVia.ComponentKinds._f122c_);
      checkBoxTerminals.Checked = ((object_types & GalriVia.ComponentKinds.Terminals)==GalriVia.ComponentKinds.Terminals);
      checkBoxCables.Checked = ((object_types & GalriVia.ComponentKinds.CableBundles)==GalriVia.ComponentKinds.CableBundles);
      checkBoxInterruptions.Checked = ((object_types & GalriVia.ComponentKinds.Interruptions)==GalriVia.ComponentKinds.Interruptions);
      checkBoxCrossReferences.Checked = ((object_types & GalriVia.ComponentKinds.CrossReferences)==GalriVia.ComponentKinds.CrossReferences);
      checkBoxConnectors.Checked = ((object_types & GalriVia.ComponentKinds.Connectors)==GalriVia.ComponentKinds.Connectors);
      checkBoxLines.Checked = ((object_types & GalriVia.ComponentKinds.Lines)==GalriVia.ComponentKinds.Lines);
      checkBoxTubes.Checked = ((object_types & GalriVia.ComponentKinds.Tubes)==GalriVia.ComponentKinds.Tubes);
      checkBoxWires.Checked = ((object_types & GalriVia.ComponentKinds.Wires)==GalriVia.ComponentKinds.Wires);
      checkBoxAttributeLinks.Checked = ((object_types & GalriVia.ComponentKinds.AttributeLinks)==GalriVia.ComponentKinds.AttributeLinks);
      locked = false;
    }
  
    void checkBoxLines_CheckedChanged( object sender, EventArgs e )
    {
      if( checkBoxLines.Checked )
        object_types |= GalriVia.ComponentKinds.Lines;
      else
        object_types &= ~GalriVia.ComponentKinds.Lines;
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void textBoxFilter_TextChanged( object sender, EventArgs e )
    {
      // Every keystroke in the filter box rebuilds the tree unless locked is set.
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void checkBoxMatchCase_CheckedChanged( object sender, EventArgs e )
    {
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void checkBoxWholeWord_CheckedChanged( object sender, EventArgs e )
    {
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void checkBoxRegEx_CheckedChanged( object sender, EventArgs e )
    {
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void ObjectBrowser_Load( object sender, EventArgs e )
    {
      // The " <<" suffix matches the filter panel starting open. buttonMoreFilter_Click swaps the
      // suffix on each toggle.
      buttonMoreFilter.Text = GalriVia.SharedResources.TransProg(SearchFilterLabelKey)+" <<";
      UpdateCheckBoxes();

      if( GalriVia.SharedResources.dpi_scale>1.05 )
      {
        // Each button image is resized by the scale; a 16-pixel image at 1.5 becomes 24.
        int wh = (int)(buttonUnpin.Image.Width*GalriVia.SharedResources.dpi_scale);
        buttonUnpin.Image = new Bitmap(buttonUnpin.Image,wh,wh);

        wh = (int)(buttonClose.Image.Width*GalriVia.SharedResources.dpi_scale);
        buttonClose.Image = new Bitmap(buttonClose.Image,wh,wh);
      }

      // Applies the title-panel visibility for the current dock state once at load.
      ObjectBrowser_DockChanged( this, new EventArgs() );
    }

    /// <summary>
    /// Selects the tree's current object in its circuit for cut, copy or delete, and returns that
    /// circuit, or null when nothing should follow. Circuits with _f14_ set, or with the WBT_NOEDIT
    /// bit in pageFormat, return null before anything is selected.
    /// </summary>
    GalriVia.FTCircuit SelectCurrentObject()
    {
      try
      {
        GalriVia.FTObject obj = CurrentTreeView.SelectedObject;
        GalriVia.FTProject prj = _f244d_;
        if( obj!=null && prj!=null )
        {
          GalriVia.FTCircuit circ;
          prj._f2fe1_( obj.ID, out circ );
          if( circ!=null )
          {
            if( circ._f14_ || (circ._f26b1_.pageFormat & GalriVia._f34b1_.WBT_NOEDIT)!=0 )
              return null;
            // Called before any object is selected in the circuit.
            circ._ff61_();
            if( obj is GalriVia.FTComponent ) 
            {
              GalriVia.FTComponent comp = (GalriVia.FTComponent)obj;
              // TerminalStrip and _e16b_ components are removed right here, with _f2f44_ and
              // _f2fb2_ before and _f3009_, the changed flags and _f2f46_ after. Returning null
              // makes callers do nothing more.
              if( comp.ClassType==GalriVia.FTObject.ObjectType.TerminalStrip || comp.ClassType==GalriVia.FTObject.ObjectType._e16b_ )
              {
                circ._f2f44_( false );
                circ._f2fb2_();
                circ.Components.Remove( comp );
                circ._f3009_( "~ActionDeleteObjects", true, false, -1, false, false );
                circ.SetChangedFlag();
                prj.SetChangedFlag(null);
                circ._f2f46_();
                return null;
              }
              else if( comp.GraphProps.visible )
              {
                comp.SelectObject();
                comp._f39ae_( comp.GraphProps.state, GalriVia.FTCircuit.SelectionFilterTypes.All );
                SelectSubordinates( circ, comp );
              }
            }
            if( obj is GalriVia.FTConnector ) 
            {
              GalriVia.FTConnector con = (GalriVia.FTConnector)obj;
              if( con.GraphProps.visible )
                con.SelectObject();
            }
            if( obj is GalriVia.FTLine ) 
              ((GalriVia.FTLine)obj).SelectObject();
            return circ;
          }
        }
      }
      catch { }
      return null;
    }

    /// <summary>
    /// Recursive, depth first. Every component in the circuit whose _f34d7_._f14d8_ equals comp.ID
    /// is selected, and then its own subordinates are searched.
    /// </summary>
    static void SelectSubordinates(GalriVia.FTCircuit obj_circ, GalriVia.FTComponent comp)
    {
      try
      {
        foreach (GalriVia.FTComponent obj_comp in obj_circ.Components)
        {
            if (obj_comp._f34d7_._f14d8_ == comp.ID)
            {
                obj_comp.SelectObject();
                obj_comp._f39ae_(obj_comp.GraphProps.state, GalriVia.FTCircuit.SelectionFilterTypes.All);
                SelectSubordinates(obj_circ, obj_comp);
            }
        }
      }
      catch { }
    }

    void Cut_Click( object sender, EventArgs e )
    {
      try
      {
        GalriVia.FTCircuit circ = SelectCurrentObject();
        if( circ!=null )
          mainFrame.CutSelection(circ);
      }
      catch { }
    }

    void toolStripMenuItemCopy_Click( object sender, EventArgs e )
    {
      try
      {
        GalriVia.FTCircuit circ = SelectCurrentObject();
        if( circ!=null )
          mainFrame.CopySelectionToClipboard(circ);
      }
      catch { }
    }

    /// <summary>
    /// Deletes the selection in the object's circuit. It first collects components in other
    /// circuits that depend on it and asks whether to delete them as well. Yes deletes both. No
    /// deletes only the main selection. Cancel deletes nothing.
    /// </summary>
    void Delete_Click( object sender, EventArgs e )
    {
      try
      {
        GalriVia.FTCircuit circuit = SelectCurrentObject();
        if (circuit == null)
            return;

        // The deletion set is keyed by ID and grows as related components are found. Later matches
        // can then depend on earlier ones.
        Dictionary<long, GalriVia.FTComponent> deletedComponents = new Dictionary<long, GalriVia.FTComponent>();
        foreach (GalriVia.FTComponent comp in circuit.GetSelectedComponents())
          deletedComponents[comp.ID] = comp;

        Dictionary<GalriVia.FTComponent, GalriVia.FTCircuit> relatedComponents = new Dictionary<GalriVia.FTComponent, GalriVia.FTCircuit>();
        {
            HashSet<GalriVia.FTCircuit> touchedCircuits = new HashSet<GalriVia.FTCircuit>();
            foreach (GalriVia.FTCircuit otherCircuit in _f244d_.circuit_tree)
            {
                if (otherCircuit == circuit)
                    continue;

                int previousCount;
                // Rescans one circuit until a pass adds nothing. For example, if B is subordinate
                // to deleted A, pass 1 adds B, pass 2 adds C linked to B, and pass 3 finds nothing
                // and stops. Circuits already scanned are not scanned again.
                do
                {
                    previousCount = relatedComponents.Count;
                    foreach (GalriVia.FTComponent otherComp in otherCircuit.Components)
                    {
                        try
                        {
                            bool related = false;
                            // The subordinate test stands alone; the three link tests after it
                            // form one else-if chain.
                            if (otherComp._f35ad_ && deletedComponents.ContainsKey(otherComp._f34d7_._f14d8_))    // subordinate
                                related = true;
                            if (otherComp._f35fc_ && deletedComponents.ContainsKey(otherComp._f9de_))               // linked
                                related = true;
                            else if ((otherComp.attached_object != null) && deletedComponents.ContainsKey(otherComp.attached_object.ID))           // linked
                                related = true;
                            else if( otherComp.IsLinkedText && otherComp.GraphProps.text_box.LinkIds!=null && otherComp.GraphProps.text_box.LinkNames.Length>0 && deletedComponents.ContainsKey(otherComp.GraphProps.text_box.LinkIds[0]) )         // text box : assume main part only
                                related = true;
                            if (related)
                            {
                                deletedComponents[otherComp.ID] = otherComp;
                                // _f2f44_ and _f2fb2_ run once per circuit, at its first related
                                // component, and every touched circuit is remembered for the undo
                                // or revert step.
                                if (!touchedCircuits.Contains(otherCircuit))
                                {
                                    touchedCircuits.Add(otherCircuit);
                                    otherCircuit._f2f44_(false);
                                    otherCircuit._f2fb2_();
                                }
                                relatedComponents[otherComp] = otherCircuit;
                            }
                        }
                        catch { }
                    }
                } while (previousCount != relatedComponents.Count);
            }

            if (relatedComponents.Count > 0)
            {
                // The default button is Cancel, so pressing Enter deletes nothing.
                System.Windows.Forms.DialogResult answer = System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~QuestionDeleteRelatedObjects"), "FluidDraw Professional", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button3);
                if (answer != System.Windows.Forms.DialogResult.Yes)
                {
                    // On No, the related components are dropped and each touched circuit gets
                    // _f3012_ and _f2f46_. The main selection is still deleted below.
                    relatedComponents.Clear();
                    foreach (GalriVia.FTCircuit otherCircuit in touchedCircuits)
                    {
                        otherCircuit._f3012_();
                        otherCircuit._f2f46_();
                    }
                }
                if (answer == System.Windows.Forms.DialogResult.Cancel)
                    return;
            }

            if (relatedComponents.Count > 0)
            {
                // This value is passed to _f3009_ on each touched circuit, where
                // SelectCurrentObject passes -1.
                long undoGroup = circuit._f3005_;
                foreach (GalriVia.FTComponent comp in relatedComponents.Keys)
                    relatedComponents[comp].Components.Remove(comp);
                foreach (GalriVia.FTCircuit touched in touchedCircuits)
                {
                    // After the removals, each touched circuit's component list goes through
                    // _f32c3_, _f32c2_ and _f32c1_, then RepairGroupLinks, in that order, before
                    // _f3009_ and _f2f46_.
                    touched.Components = GalriVia.FTCircuit._f32c3_(touched.Components, null);
                    touched.Components = GalriVia.FTCircuit._f32c2_(touched.Components, touched._f132f_, null);
                    touched.Components = GalriVia.FTCircuit._f32c1_(touched.Components, null);
                    GalriVia.FTCircuit.RepairGroupLinks(touched.Components);
                    touched._f3009_("~ActionDeleteObjects", true, true, undoGroup, false, false);
                    touched._f2f46_();
                }
            }

            // The main circuit's selection, prepared by SelectCurrentObject, is deleted last,
            // after the related components.
            mainFrame.DeleteSelection( circuit );
        }
      }
      catch { }
    }

    void CircuitProps_Click( object sender, EventArgs e )
    {
      try
      {
        // Uses the tree's current circuit, not the selected object, and does nothing when there is
        // none.
        GalriVia.FTCircuit circ = _f244f_;
        if( circ!=null )
          mainFrame.OpenCircuitProps( circ, ProjectNodePropertiesDialog.DialogTab._e82_ );
      }
      catch { }
    }

    void OpenCircuit_Click( object sender, EventArgs e )
    {
      try
      {
        GalriVia.FTCircuit circ = _f244f_;
        // The selected object ID from _f2450_ goes with the circuit to the window that opens.
        if( circ!=null )
          mainFrame.ShowCircuitWindow( circ, _f2450_, true );
      }
      catch { }
    }

    void contextMenuCircuit_Opening( object sender, CancelEventArgs e )
    {
      GalriVia.SharedResources.TranslateControls(contextMenuCircuit.Items);
      try
      {
        UpdateAlwaysOnTopItem( circuitAlwaysOnTopToolStripMenuItem, alwaysOnTopSeparator );
        GalriVia.FTCircuit circ = _f244f_;
        // Close-windows is enabled only when mainFrame finds editor windows for the current
        // circuit.
        closeProjectWindowsToolStripMenuItem.Enabled = (circ!=null && mainFrame.FindWindowsByCircuit(circ)!=null);
      }
      catch { }
    }

    void CloseProjectWindows_Click( object sender, EventArgs e )
    {
      try
      {
        GalriVia.FTCircuit circ = _f244f_;
        if( circ!=null )
          mainFrame.CloseEditorWindows( circ );
      }
      catch { }
    }

    void ObjectBrowser_Resize( object sender, EventArgs e )
    {
      // Update after Invalidate repaints at once during the resize.
      this.Invalidate();
      this.Update();
    }

    /// <summary>
    /// Resizing undocks the form; ResizeEnd passes it to mainFrame.DockToolForm.
    /// </summary>
    void ObjectBrowser_ResizeBegin(object sender, EventArgs e)
    {
      this.Dock = DockStyle.None;
    }

    void ObjectBrowser_ResizeEnd(object sender, EventArgs e)
    {
      // mainFrame.DockToolForm decides where the form goes once the resize ends.
      mainFrame.DockToolForm( this );
    }

    void checkBoxSecondarySymbols_CheckedChanged( object sender, EventArgs e )
    {
      if( checkBoxSecondarySymbols.Checked )
        object_types |= GalriVia.ComponentKinds.SecondarySymbols;
      else
        object_types &= ~GalriVia.ComponentKinds.SecondarySymbols;
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void checkBoxTubes_CheckedChanged( object sender, EventArgs e )
    {
      if( checkBoxTubes.Checked )
        object_types |= GalriVia.ComponentKinds.Tubes;
      else
        object_types &= ~GalriVia.ComponentKinds.Tubes;
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void checkBoxWires_CheckedChanged( object sender, EventArgs e )
    {
      if( checkBoxWires.Checked )
        object_types |= GalriVia.ComponentKinds.Wires;
      else
        object_types &= ~GalriVia.ComponentKinds.Wires;
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void checkBoxAttributeLinks_CheckedChanged( object sender, EventArgs e )
    {
      if( checkBoxAttributeLinks.Checked )
        object_types |= GalriVia.ComponentKinds.AttributeLinks;
      else
        object_types &= ~GalriVia.ComponentKinds.AttributeLinks;
      if( locked )
        return;
      _f1d74_( _f244d_, true );
    }

    void Expand_Click( object sender, EventArgs e )
    {
      try
      {
        // Expands the selected node and all of its descendants. With nothing selected, the
        // exception is swallowed.
        CurrentTreeView.SelectedNode.ExpandAll();
      }
      catch {}
    }

    void Collapse_Click( object sender, EventArgs e )
    {
      try
      {
        CurrentTreeView.SelectedNode.Collapse();
      }
      catch {}
    }

    /// <summary>
    /// Toggles the filter panel, swaps the arrow suffix on the button, and re-lays out the controls
    /// for the new space.
    /// </summary>
    void buttonMoreFilter_Click( object sender, EventArgs e )
    {
      if ( panelFilter.Visible==true )
      {
        buttonMoreFilter.Text = GalriVia.SharedResources.TransProg(SearchFilterLabelKey)+" >>";
        panelFilter.Visible = false;
      }
      else
      {             
        buttonMoreFilter.Text = GalriVia.SharedResources.TransProg(SearchFilterLabelKey)+" <<";
        panelFilter.Visible = true;
      }
      LayoutControls();
    }

    /// <summary>
    /// Skipped while the form is hidden. The tab control fills the space between the title panel
    /// and the filter button. With the panel hidden, client height 400, button height 23, margins 3
    /// and title bottom 24, the button top is 400-23-3 = 374 and the tab height is 374-3-3-24 =
    /// 344.
    /// </summary>
    void LayoutControls()
    {
      if ( this.Visible != true )
      {
        return;
      }

      this.SuspendLayout();
            
      int line_y = panelTitle.Bottom;
      tabControlProjects.Top = line_y;
            
      if ( panelFilter.Visible == true )
      {
        // With the panel open, the button sits just above the panel and the tabs end above the
        // button.
        buttonMoreFilter.Top = panelFilter.Top - buttonMoreFilter.Height - buttonMoreFilter.Margin.Bottom - panelFilter.Margin.Top;
        buttonHelp.Top = buttonMoreFilter.Top;       

        tabControlProjects.Width  = this.ClientRectangle.Width;
        tabControlProjects.Height = panelFilter.Top - panelFilter.Margin.Top - buttonMoreFilter.Height - buttonMoreFilter.Margin.Top - buttonMoreFilter.Margin.Bottom - tabControlProjects.Margin.Bottom - line_y;
      }
      else
      {
        buttonMoreFilter.Top = this.ClientRectangle.Height - buttonMoreFilter.Height - buttonMoreFilter.Margin.Bottom;
        buttonHelp.Top = buttonMoreFilter.Top;

        tabControlProjects.Width  = this.ClientRectangle.Width;
        tabControlProjects.Height = buttonMoreFilter.Top - buttonMoreFilter.Margin.Top - tabControlProjects.Margin.Bottom - line_y;
      }

      this.ResumeLayout();

      this.Invalidate();
      this.Update();
    }

    void buttonHelp_Click( object sender, EventArgs e )
    {
      GalriVia.SharedResources.OpenHelp(this, "object-browser-filter");
    }

    void tabControlProjects_KeyDown( object sender, KeyEventArgs e )
    {
      // Keys from the tab control go to mainFrame's shortcut handling.
      mainFrame.ProcessKey( e.KeyData );
    }

    void tabControlProjects_KeyPress( object sender, KeyPressEventArgs e )
    {
      if (mainFrame.HasShortcutMapping)
          ;
    }

    void tabControlProjects_PreviewKeyDown( object sender, PreviewKeyDownEventArgs e )
    {
      // Marking shortcut keys as input keys lets them reach KeyDown, where they go to mainFrame.
      if( mainFrame.IsShortcutKey(e.KeyData) )
        e.IsInputKey = true;
    }

    void textBoxFilter_PreviewKeyDown( object sender, PreviewKeyDownEventArgs e )
    {
      // Every key counts as input, so keys like arrows and Tab stay in the filter text box.
      e.IsInputKey = true;
    }

    /// <summary>
    /// Turns the form into a fixed tool window, undocks it, and places it at 32,32 when the
    /// parent's X is below 128, otherwise at -32,32. DockToolForm then places it.
    /// </summary>
    void Unpin_Click(object sender, EventArgs e)
    {
      try
      {
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        Dock = DockStyle.None;
        if ( Parent.Location.X < 128 ) 
          Location = new Point( 32, 32 );
        else 
          Location = new Point( -32, 32 );
        mainFrame.DockToolForm( this );
      }
      catch {}
    }

    void Close_Click(object sender, EventArgs e)
    {
      // Does the same as a user close, which ObjectBrowser_FormClosing also passes to
      // mainFrame._f20d8_.
      mainFrame._f20d8_(); 
    }

    private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
    {
      // A press followed by a move on the title picture undocks the form. MouseUp in between
      // cancels it.
      titleMouseDown = true;
    }

    private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
    {
      if (titleMouseDown)
      {
        // The flag is cleared before undocking, so one press undocks only once.
        titleMouseDown = false;
        Unpin_Click( this, new EventArgs() );
      }
    }

    private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
    {
      titleMouseDown = false;
    }

    bool titleMouseDown = false;

    void ObjectBrowser_DockChanged(object sender, EventArgs e)
    {
      this.SuspendLayout();
      // The title panel shows only while the form is docked; floating windows use their own
      // caption.
      if ( Dock != DockStyle.None )
        panelTitle.Visible = true;
      else
        panelTitle.Visible = false;
      panelTitle.Width = this.ClientRectangle.Width;
      this.ResumeLayout();
    }

    private void ObjectBrowser_Activated(object sender, System.EventArgs e)
    {
      try
      {
        // Refreshes the current project without adding a tab, and only while the form is visible.
        if ( this.Visible!=false )
          _f1d74_( _f244d_ );
      }
      catch { }
    }

    private void ObjectBrowser_VisibleChanged(object sender, System.EventArgs e)
    {
      try
      {
        // The same refresh as on activation, run whenever the form becomes visible.
        if( this.Visible!=false )
          _f1d74_( _f244d_ );
      }
      catch { }
    }


	}


	/////////////////////////////////////////////
	/////////////////////////////////////////////
	/////////////////////////////////////////////


}
