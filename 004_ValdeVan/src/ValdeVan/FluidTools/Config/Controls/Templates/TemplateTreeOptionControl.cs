/*
 * Hosts a template tree with an image preview, an info panel and a set of action buttons, and
 * keeps all three in step with the tree's selection. InitializeTree hands the tree, its base path
 * and an option ident to the control. Each selection change then raises SelectedTemplateChanged
 * and rebuilds, in this order, the button state, the preview bitmap and the template info. Buttons
 * either forward the selected node to a tree-view operation or raise an event, and most are first
 * checked against the TemplateManagementAllowed callback by an operation name. Any image shown in
 * the picture box is owned here and disposed when replaced, and most handlers swallow exceptions
 * silently.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;
using ValdeVan.FluidTools.Config.Base.Templates;
using System.IO;

namespace ValdeVan.FluidTools.Config.Controls.Templates
{
    public partial class TemplateTreeOptionControl : UserControl
    {
        /// <summary>
        /// Set only by InitializeTree and null until then; it is passed on in every
        /// SelectedTemplateChangedEventArgs and compared with the drawing-frames ident to decide
        /// whether the protection warning is updated.
        /// </summary>
        protected string m_TemplateTreeOptionIdent;

        #region Properties

        /// <summary>
        /// The file name of the currently selected template (or null if none is selected)
        /// </summary>
        public string SelectedTemplateFileName
        {
            // Yields a name only when the selected node's Tag is a NodeTag whose TemplateNode.Data
            // is a TemplateFile; folders, directories, projects and untagged nodes all give null.
            get
            {
                try
                {
                    if (templateTreeView.SelectedNode == null) return null;
                    TemplateTreeView.NodeTag tagData =
                        templateTreeView.SelectedNode.Tag as TemplateTreeView.NodeTag;
                    if (tagData == null) return null;
                    TemplateFile templateFile = tagData.TemplateNode.Data as TemplateFile;
                    if (templateFile != null) return templateFile.FileName;
                }
                catch (Exception /*ex*/)
                {
                }
                // Reached for every non-file node and after any swallowed exception, so callers
                // cannot tell an error from "no file selected".
                return null;
            }
        }

        /// <summary>
        /// A callback function to be assigned in order to allow the TemplateTreeOptionControl
        /// to check whether a certain template management operation is allowed.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public Func<string, bool> TemplateManagementAllowed
        {
            // Forwards to the tree view, so one callback governs both the tree's own operations
            // and the checks in this class; every check here treats a null callback as "allowed".
            get => templateTreeView.TemplateManagementAllowed;
            set => templateTreeView.TemplateManagementAllowed = value;
        }
        #endregion

        #region Events
        /// <summary>
        /// The constructor stores the file name in TemplateFileName, the ident in TemplateOptionIdent, the node's full
        /// path in NodeFullPath and its tooltip text in TemplateToolTipText.
        /// </summary>
        public partial class SelectedTemplateChangedEventArgs : EventArgs         //  SelectedTemplateChanged
        {
            public string TemplateFileName
            {
                get;
                protected set;
            }

            public string TemplateOptionIdent
            {
                get;
                protected set;
            }

            public string NodeFullPath
            {
                get;
                protected set;
            }

            public string TemplateToolTipText
            {
                get;
                protected set;
            }

            /// <summary>
            /// Only this class or a derived one can change the values after construction; the
            /// handler passes the selected node's FullPath as the third argument.
            /// </summary>
            public SelectedTemplateChangedEventArgs(string selectedTemplateFileName, string templateTreeOptionIdent, string selectedTemplateName, string selectedTemplateToolTipText)
            {
                TemplateFileName = selectedTemplateFileName;
                TemplateOptionIdent = templateTreeOptionIdent;
                NodeFullPath = selectedTemplateName;
                TemplateToolTipText = selectedTemplateToolTipText;
            }
        }

        /// <summary>
        /// Not raised while the tree view is rebuilding; TemplateFileName is null whenever the new
        /// selection is not a template file.
        /// </summary>
        public event EventHandler<SelectedTemplateChangedEventArgs> SelectedTemplateChanged;

        protected virtual void OnSelectedTemplateChanged(SelectedTemplateChangedEventArgs e)
        {
            SelectedTemplateChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Raised by the Edit button only after the "Edit" permission passes and only when the
        /// selection is not a plain TemplateDirectory.
        /// </summary>
        public event EventHandler UserWantsToEditTemplate;

        protected virtual void OnUserWantsToEditTemplate(EventArgs e)
        {
            UserWantsToEditTemplate?.Invoke(this, e);
        }

        /// <summary>
        /// Raised by the New button after the "New" permission passes, whatever node is selected.
        /// </summary>
        public event EventHandler UserWantsToCreateNewTemplate;

        protected virtual void OnUserWantsToCreateNewTemplate(EventArgs e)
        {
            UserWantsToCreateNewTemplate?.Invoke(this, e);
        }

        /// <summary>
        /// Raised only for double clicks on template-file nodes; the TreeNodeMouseClickEventArgs
        /// are passed on typed as plain EventArgs.
        /// </summary>
        public event EventHandler TemplateDoubleClicked;

        protected virtual void OnTemplateDoubleClicked(EventArgs e)
        {
            TemplateDoubleClicked?.Invoke(this, e);
        }
        #endregion

        public TemplateTreeOptionControl()
        {
            // Must run first so the designer-created controls exist for the translation and
            // handler wiring that follow.
            InitializeComponent();
            // Runs over the controls after they are built, so the "~"-prefixed designer texts are
            // in place when it sees them.
            GalriVia.SharedResources.TranslateControls(this);
            // Hooked after translation; the splitContainer2 and double-click handlers are already
            // attached inside InitializeComponent.
            InitializeEventHandlers();            
        }

        /// <summary>
        /// Each call adds another subscription, so calling it a second time would run every handler
        /// twice per event.
        /// </summary>
        private void InitializeEventHandlers()
        {
            templateTreeView.AfterSelect += TemplateTreeView_AfterSelect;
            Resize += TemplateTreeOptionControl_Resize;
            splitContainer1.SplitterMoved += splitContainer1_SplitterMoved;
            Load += TemplateTreeOptionControl_Load;

            buttonAddFolder.Click += buttonAddFolder_Click;
            buttonAddFiles.Click += buttonAddFiles_Click;
            buttonAddNewFolder.Click += buttonAddNewFolder_Click;
            buttonRename.Click += buttonRename_Click;
            buttonRemove.Click += buttonRemove_Click;
            CopyTemplateButton.Click += ButtonCreateCopy_Click;
            EditTemplateButton.Click += ButtonEdit_Click;
            NewTemplateButton.Click += ButtonNew_Click;
        }

        /// <summary>
        /// Does not refresh buttons, preview or info; those follow on the next selection change or
        /// on Load.
        /// </summary>
        public void InitializeTree(TemplateTree templateTree, string basePath, string templateTreeOptionIdent)
        {
            templateTreeView.BasePath = basePath;
            templateTreeView.TemplateTree = templateTree;
            m_TemplateTreeOptionIdent = templateTreeOptionIdent;
        }

        /// <summary>
        /// Multiplies the current splitter distances by the DPI factor and truncates, e.g. 280 at
        /// 1.5 becomes 420. A factor of exactly 1.0 leaves them alone, and each further call
        /// multiplies again (420 becomes 630).
        /// </summary>
        public void ScaleSplittersForDpi()
        {
            if (SharedResources.dpi_scale != 1.0d)
            {
                splitContainer2.SplitterDistance = (int)(splitContainer2.SplitterDistance * SharedResources.dpi_scale);
                splitContainer3.SplitterDistance = (int)(splitContainer3.SplitterDistance * SharedResources.dpi_scale);
            }
        }

        
        /// <summary>
        /// Asks the tree view to select the given path unless the path is the literal
        /// "&lt;root-node&gt;"; if that selection fails or the literal is passed, the first
        /// top-level node is selected instead, and an empty tree leaves the selection unchanged.
        /// </summary>
        public void SelectNode(string fullPathWithinTree, string toolTipText)
        {
            // Node exists?
            if (fullPathWithinTree != "<root-node>" && templateTreeView.SelectNode(fullPathWithinTree, toolTipText)) return;

            // Select first node
            if (templateTreeView.Nodes != null && templateTreeView.Nodes.Count > 0)
            {
                // Setting SelectedNode to a different node raises AfterSelect, which drives the
                // event and all UI refreshes below.
                templateTreeView.SelectedNode = templateTreeView.Nodes[0];
                templateTreeView.Focus();
            }
        }

        /// <summary>
        /// Applies DPI scaling to the splitters and sets the initial button state; the preview is
        /// drawn only on a later selection or resize.
        /// </summary>
        private void TemplateTreeOptionControl_Load(object sender, EventArgs e)
        {
            ScaleSplittersForDpi();
            UpdateButtonState();
        }

        #region Widget event handlers
        /// <summary>
        /// Every path through this handler sits in one try block, so an exception in any step skips
        /// the steps after it without notice.
        /// </summary>
        private void TemplateTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // While the tree view's IsRebuilding flag is set, a selection change raises no event
                // and leaves the buttons, preview and info as they were.
                if (templateTreeView.IsRebuilding) return;

                // Subscribers are notified before the buttons, preview and info change, so
                // handlers see the old UI state.
                OnSelectedTemplateChanged(new SelectedTemplateChangedEventArgs(SelectedTemplateFileName, m_TemplateTreeOptionIdent, templateTreeView?.SelectedNode?.FullPath, templateTreeView?.SelectedNode?.ToolTipText));
                UpdateButtonState();
                UpdateDrawingPreview(); // Update
                UpdateTemplateInfo();
            }
            catch (Exception /*ex*/)
            {
            }
        }

        /// <summary>
        /// Moving a splitter changes Panel2's client size, and the preview bitmap is regenerated at
        /// the new size.
        /// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            RefreshDrawingPreview();
        }

        private void splitContainer2_SplitterMoved(object sender, SplitterEventArgs e)
        {
            RefreshDrawingPreview();
        }

        /// <summary>
        /// Widens or narrows the left panel so the tree's widest node fits. For example, a widest
        /// right edge of 350 with a 278-pixel client width gives a delta of 72, moving the splitter
        /// from 280 to 352; a negative delta shrinks it.
        /// </summary>
        private void splitContainer2_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Adjust SplitterDistance to the contents of the template tree

                // Determined maximum intended size of contents
                int maxRight = 0;
                // Walks every node at every depth through Collect, not just the top level.
                if (templateTreeView.Nodes != null) foreach (TreeNode node in Collect(templateTreeView.Nodes)) maxRight = Math.Max(maxRight, node.Bounds.Right);

                // Adjust splitter distance
                int delta = maxRight - templateTreeView.ClientSize.Width;
                if (delta != 0) splitContainer2.SplitterDistance += delta;
            }
            catch (Exception /*ex*/)
            {
            }
        }

        /// <summary>
        /// Yields nodes depth-first, each parent before its children, by recursing through nested
        /// iterators over each node's Nodes collection.
        /// </summary>
        private IEnumerable<TreeNode> Collect(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode box in Collect(node.Nodes))
                {
                    yield return box;
                }
            }
        }

        /// <summary>
        /// Event handler for templateTreeView.NodeMouseDoubleClick (initiates editing of the selected template)
        /// </summary>
        private void templateTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                if (templateTreeView.SelectedNode == null) return;

                TemplateTreeView.NodeTag tagData =
                    templateTreeView.SelectedNode.Tag as TemplateTreeView.NodeTag;
                if (tagData == null) return;

                // Folder and directory nodes return here, so only template files raise
                // TemplateDoubleClicked.
                if (!(tagData.TemplateNode.Data is TemplateFile)) return;

                OnTemplateDoubleClicked(e);
            }
            catch (Exception /*ex*/)
            {
            }
        }

        private void TemplateTreeOptionControl_Resize(object sender, EventArgs e)
        {
            RefreshDrawingPreview();
        }

        /// <summary>
        /// This handler and the four after it pass the current selection, which may be null,
        /// straight to the tree-view operation.
        /// </summary>
        private void buttonAddFolder_Click(object sender, EventArgs e)
        {
            templateTreeView.AddDirectory( templateTreeView.SelectedNode );
        }

        private void buttonAddFiles_Click(object sender, EventArgs e)
        {
            templateTreeView.AddFiles(templateTreeView.SelectedNode);
        }

        private void buttonAddNewFolder_Click(object sender, EventArgs e)
        {
            templateTreeView.AddFolder(templateTreeView.SelectedNode);
        }

        private void buttonRename_Click(object sender, EventArgs e)
        {
            templateTreeView.Rename(templateTreeView.SelectedNode);
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // Compares the Tag set by UpdateButtonState rather than the translated Text; the tags
            // "~ButtonRemove" and "~ButtonDelete" both lead to Remove.
            if( object.Equals(buttonRemove.Tag, "~ButtonHide") )
            {
                templateTreeView.Hide(templateTreeView.SelectedNode);
            }
            else
            {
                templateTreeView.Remove(templateTreeView.SelectedNode);
            }
        }

        /// <summary>
        /// Checks the "CreateCopy" permission, then lets the tree view make the file copy. The new
        /// path is added to the template tree under the source node's display name, the view is
        /// rebuilt, and the new item is selected and focused.
        /// </summary>
        private void ButtonCreateCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // Check whether template management is allowed?
                if (TemplateManagementAllowed != null
                    && !TemplateManagementAllowed("CreateCopy"))
                {
                    return;
                }

                // Create copy, yes/no?
                string newPath = templateTreeView.CreateFileCopyOf(templateTreeView.SelectedNode);
                // A null or empty path ends the operation with nothing added to the tree.
                if (string.IsNullOrEmpty(newPath)) return;

                // Read from the source node, which is still selected at this point, before the
                // view is rebuilt.
                string defaultName = null;
                if (templateTreeView.SelectedNode != null)
                {
                    TemplateTreeView.NodeTag tagData = templateTreeView.SelectedNode.Tag as TemplateTreeView.NodeTag;
                    if (tagData != null) defaultName = tagData.TemplateNode.Data.DisplayName;
                }

                // Add item + select
                ValdeVan.Common.ISimpleTreeNode<ITemplateItem> item = templateTreeView.TemplateTree.AddNode_RecentlyAdded(newPath, defaultName);
                // Rebuilds the view so a node for the new item exists before SelectNode looks for
                // it.
                templateTreeView.UpdateView();
                templateTreeView.SelectNode(templateTreeView.Nodes, item);
                templateTreeView.Focus();
            }
            catch (Exception /*ex*/)
            {
            }
        }

        private void ButtonNew_Click(object sender, EventArgs e)
        {
            try
            {
                // Check whether template management is allowed?
                if (TemplateManagementAllowed != null
                    && !TemplateManagementAllowed("New"))
                {
                    return;
                }

                // Raise event
                OnUserWantsToCreateNewTemplate(e);
            }
            catch (Exception /*ex*/)
            {
            }
        }

        /// <summary>
        /// A plain TemplateDirectory selection opens a directory-path choice through the tree view
        /// instead of raising the edit event. TemplateSubDirectory nodes, files and no selection
        /// all fall through to the event.
        /// </summary>
        private void ButtonEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // Check whether template management is allowed?
                if (TemplateManagementAllowed != null
                    && !TemplateManagementAllowed("Edit"))
                {
                    return;
                }

                // Selected node checks...
                if (templateTreeView.SelectedNode != null)
                {
                    TemplateTreeView.NodeTag tagData = templateTreeView.SelectedNode.Tag as TemplateTreeView.NodeTag;
                    if (tagData != null)
                    {
                        TemplateDirectory directory = tagData.TemplateNode.Data as TemplateDirectory;
                        if (directory != null)
                        {
                            if (!(directory is TemplateSubDirectory))     //  Fluid drawing directory prohibited
                            {
                                templateTreeView.SelectNewDirectoryPath(templateTreeView.SelectedNode);
                                return;
                            }
                        }
                    }
                }

                // Raise event
                OnUserWantsToEditTemplate(e);
            }
            catch (Exception /*ex*/)
            {
            }
        }

        /// <summary>
        /// Shared entry point for resize and splitter handlers; it simply regenerates the preview.
        /// </summary>
        private void RefreshDrawingPreview()
        {
            UpdateDrawingPreview();
        }

        #endregion

        #region Drawing preview

        /// <summary>
        /// Picks what the picture box shows for the current selection. No node or no tag clears it.
        /// A project with a missing file or a plain directory with a missing folder shows a message
        /// bitmap, and other non-file nodes clear it. A file gets a rendered preview, or a message
        /// bitmap if it is missing or rendering returns null.
        /// </summary>
        private void UpdateDrawingPreview()
        {
            try
            {
                // Check if something is selected
                if (templateTreeView.SelectedNode == null)
                {
                    ClearDrawingPreview();
                    return;
                }

                // Check if node is a file
                TemplateTreeView.NodeTag tagData = templateTreeView.SelectedNode.Tag as TemplateTreeView.NodeTag;
                if (tagData == null)
                {
                    ClearDrawingPreview();
                    return;
                }

                // Check if this is a file or a folder
                TemplateFile templateFile = tagData.TemplateNode.Data as TemplateFile;
                if (templateFile == null)    //  File selected?
                {
                    TemplateProject project = tagData.TemplateNode.Data as TemplateProject;
                    if (project != null)
                    {
                        // Paths containing "|" skip the File.Exists check and fall through to
                        // clearing the preview.
                        if (!project.Path.Contains("|") && !File.Exists(project.Path))
                        {
                            ShowMissingFileInfo( project.Path );
                            return;
                        }
                    }
                    else
                    {
                        TemplateDirectory directory = tagData.TemplateNode.Data as TemplateDirectory;
                        if (directory != null && !(tagData.TemplateNode.Data is TemplateSubDirectory))     //  Fluid drawing directory prohibited/excluded
                        {
                            // The directory path is resolved against the tree view's BasePath
                            // before checking it on disk.
                            string fullPath = directory.GetFullPath(templateTreeView.BasePath);
                            if (!Directory.Exists(fullPath))
                            {
                                ShowMissingFolderInfo( fullPath );
                                return;
                            }
                        }
                    }

                    ClearDrawingPreview();
                    return;
                }

                // File names containing "|" skip the existence check and go straight to preview
                // creation.
                if (!templateFile.FileName.Contains("|") && !File.Exists(templateFile.FileName))
                {
                    ShowMissingFileInfo(templateFile.FileName);
                    return;
                }

                // The preview is requested at Panel2's client size, so a resize or splitter move
                // changes the bitmap's dimensions.
                using (Bitmap preview = tagData.TemplateTree.ItemService.CreatePreview(templateFile.FileName, splitContainer2.Panel2.ClientSize))
                {
                    if (preview != null)
                    {
                        Image previousImage = drawingPictureBox.Image;
                        // A clone is stored because the using block disposes the original bitmap
                        // at its end.
                        drawingPictureBox.Image = (Bitmap)preview.Clone();
                        // The old image is disposed only after the new one is assigned, so the
                        // picture box never holds a disposed image.
                        previousImage?.Dispose();

                        drawingPictureBox.Invalidate();
                        return;
                    }
                }

                // Reached only when CreatePreview returns null; an exception from it goes to the
                // catch and leaves the previous image in place.
                using (Bitmap infoBitmap = CreateLoadFailedInfoBitmap(templateFile.FileName, splitContainer2.Panel2.ClientSize))
                {
                    if (infoBitmap != null)
                    {
                        ClearDrawingPreview();
                        drawingPictureBox.Image = (Bitmap)infoBitmap.Clone();
                    }
                    else
                    {
                        ClearDrawingPreview();
                    }

                    drawingPictureBox.Invalidate();
                }
            }
            catch (Exception /*ex*/)
            {
            }
        }

        /// <summary>
        /// Replaces the preview with a "file not found" message for the given name, or clears it
        /// when no message bitmap can be made.
        /// </summary>
        private void ShowMissingFileInfo(string fileName)
        {
            using (Bitmap infoBitmap = CreateMissingFileInfoBitmap(fileName, splitContainer2.Panel2.ClientSize))
            {
                if (infoBitmap != null)
                {
                    ClearDrawingPreview();
                    drawingPictureBox.Image = (Bitmap)infoBitmap.Clone();
                }
                else
                {
                    ClearDrawingPreview();
                }

                drawingPictureBox.Invalidate();
            }
        }

        /// <summary>
        /// Same pattern as ShowMissingFileInfo, using the missing-folder message and the resolved
        /// directory path.
        /// </summary>
        private void ShowMissingFolderInfo(string directoryPath)
        {
            using (Bitmap infoBitmap = CreateMissingFolderInfoBitmap(directoryPath, splitContainer2.Panel2.ClientSize))
            {
                if (infoBitmap != null)
                {
                    ClearDrawingPreview();
                    drawingPictureBox.Image = (Bitmap)infoBitmap.Clone();
                }
                else
                {
                    ClearDrawingPreview();
                }

                drawingPictureBox.Invalidate();
            }
        }

        /// <summary>
        /// The picture box owns every image assigned in this class, so clearing also disposes the
        /// current image.
        /// </summary>
        private void ClearDrawingPreview()
        {
            if (drawingPictureBox.Image != null) drawingPictureBox.Image.Dispose();
            drawingPictureBox.Image = null;
        }

        /// <summary>
        /// Draws the message, a blank line and then the file name, centred both ways on the picture
        /// box's background colour; message "X" with file "a.xml" draws "X", an empty line, then
        /// "a.xml". A null font falls back to Arial 10. Any exception, such as a zero-sized panel
        /// rejected by the Bitmap constructor, returns null.
        /// </summary>
        private Bitmap CreateMessageBitmap(string fileName, Size size, Font font, string message)
        {
            try
            {
                if (font == null)
                {
                    font = new Font("Arial", 10);
                }

                Bitmap bitmap = new Bitmap(size.Width, size.Height);

                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(drawingPictureBox.BackColor);
                    string text = String.Format("{0}{1}{1}{2}", message, Environment.NewLine, fileName);

                    StringFormat sf = new StringFormat();
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Center;

                    g.DrawString(text, font, Brushes.Black, new RectangleF(0, 0, size.Width, size.Height), sf);
                }

                return bitmap;
            }
            catch (Exception /*ex*/)
            {
            }
            return null;
        }

        /// <summary>
        /// This and the next two helpers differ only in the translated message key passed on.
        /// </summary>
        private Bitmap CreateMissingFileInfoBitmap(string fileName, Size size)
        {
            return CreateMessageBitmap(fileName, size, Control.DefaultFont, GalriVia.SharedResources.TransProg("~MessageFileNotFound"));
        }

        private Bitmap CreateMissingFolderInfoBitmap(string fileName, Size size)
        {
            return CreateMessageBitmap(fileName, size, Control.DefaultFont, GalriVia.SharedResources.TransProg("~MessageFolderNotFound"));
        }

        private Bitmap CreateLoadFailedInfoBitmap(string fileName, Size size)
        {
            return CreateMessageBitmap(fileName, size, Control.DefaultFont, GalriVia.SharedResources.TransProg("~MessageFailedToLoadFile"));
        }
        #endregion

        #region Button state & Template information

        /// <summary>
        /// Resets every button to disabled, with Remove labelled and tagged "~ButtonRemove", then
        /// enables by node type. The file, folder and directory checks are independent casts, so
        /// for a node matching several, later blocks overwrite earlier ones. A null selection or
        /// tag returns before the visibility section, so buttons keep their previous visibility.
        /// </summary>
        private void UpdateButtonState()
        {
            try
            {
                buttonAddFolder.Enabled = false;
                buttonAddFiles.Enabled = false;
                buttonAddNewFolder.Enabled = false;
                buttonRemove.Text = SharedResources.TransProg("~ButtonRemove");
                buttonRemove.Tag = "~ButtonRemove";
                buttonRemove.Enabled = false;
                buttonRename.Enabled = false;
                CopyTemplateButton.Enabled = false;
                EditTemplateButton.Enabled = false;

                if (templateTreeView.SelectedNode == null)  return;
                TemplateTreeView.NodeTag tagData = templateTreeView.SelectedNode.Tag as TemplateTreeView.NodeTag;

                if (tagData == null)  return;
                
                TemplateFile templateFile = tagData.TemplateNode.Data as TemplateFile;
                if (templateFile != null)
                {
                    buttonRemove.Enabled = !templateFile.Fixed;
                    // A removable TemplateSubFile is relabelled Delete, but clicking still calls
                    // Remove because only the Hide tag takes another path.
                    if ((templateFile is TemplateSubFile) && buttonRemove.Enabled)   { buttonRemove.Text = SharedResources.TransProg("~ButtonDelete"); buttonRemove.Tag = "~ButtonDelete"; }
                    if ( templateFile.Available )
                    {
                        buttonRename.Enabled = tagData.TemplateTree.Renamable(templateFile);
                        EditTemplateButton.Enabled = !templateFile.ReadOnly;
                        // Copy needs a non-empty file name that contains none of the platform's
                        // invalid path characters.
                        CopyTemplateButton.Enabled = !string.IsNullOrEmpty(templateFile.FileName) && templateFile.FileName.IndexOfAny(Path.GetInvalidPathChars()) < 0;
                    }
                }

                TemplateFolder folder = tagData.TemplateNode.Data as TemplateFolder;
                if (folder != null)
                {
                    buttonRename.Enabled = !folder.ReadOnly;
                    buttonRemove.Enabled = !folder.Fixed;
                    buttonAddFolder.Enabled = true;
                    buttonAddFiles.Enabled = true;
                    buttonAddNewFolder.Enabled = true;
                }
                
                TemplateDirectory directory = tagData.TemplateNode.Data as TemplateDirectory;
                if (directory != null)
                {
                    if (!directory.ReadOnly)
                    {
                        EditTemplateButton.Enabled = true;
                    }
                    if (!directory.Fixed)
                    {
                        buttonRemove.Enabled = true;
                    }
                    // A fixed directory that is not a TemplateSubDirectory cannot be removed but
                    // can be hidden; the button is enabled unless the callback exists and denies
                    // "Hide".
                    if(directory.Fixed && !(directory is TemplateSubDirectory))
                    { 
                        buttonRemove.Text = SharedResources.TransProg("~ButtonHide");
                        buttonRemove.Tag = "~ButtonHide";
                        if (TemplateManagementAllowed != null && !TemplateManagementAllowed("Hide"))
                        {
                            buttonRemove.Enabled = false;
                        }
                        else
                        { 
                            buttonRemove.Enabled = true;
                        }
                    }
                }
                
                // New is visible only when the item service says it can create templates; the
                // permission check below can narrow this further.
                if( tagData.TemplateTree != null && tagData.TemplateTree.ItemService != null &&  tagData.TemplateTree.ItemService.CanCreateNewTemplate() )
                {
                    NewTemplateButton.Visible = true;
                }
                else
                {
                    NewTemplateButton.Visible = false;
                }

                // With a callback, each button's visibility comes from its own operation name.
                // Without one, every button except New is shown, and New depends only on
                // CanCreateNewTemplate.
                if (TemplateManagementAllowed != null)
                {
                    buttonAddFolder.Visible = TemplateManagementAllowed("AddDirectory");
                    buttonAddFiles.Visible = TemplateManagementAllowed("AddFiles");
                    buttonAddNewFolder.Visible = TemplateManagementAllowed("AddFolder");
                    buttonRemove.Visible = TemplateManagementAllowed("Remove");
                    buttonRename.Visible = TemplateManagementAllowed("Rename");
                    EditTemplateButton.Visible = TemplateManagementAllowed("Edit");
                    CopyTemplateButton.Visible = TemplateManagementAllowed("CreateCopy");

                    // New is shown only if CanCreateNewTemplate allows it and the "New" permission also allows
                    // it.
                    if( NewTemplateButton.Visible )
                    {
                        NewTemplateButton.Visible = TemplateManagementAllowed("New");
                    }
                }
                else
                { 
                    buttonAddFolder.Visible = true;
                    buttonAddFiles.Visible = true;
                    buttonAddNewFolder.Visible = true;
                    buttonRemove.Visible = true;
                    buttonRename.Visible = true;
                    EditTemplateButton.Visible = true;
                    CopyTemplateButton.Visible = true;
                }
            }
            catch (Exception /*ex*/)
            {
            }
        }

        /// <summary>
        /// Shows the collected info for template files and clears it for every other selection. For
        /// file nodes it may also update the node label. The protection warning is changed only
        /// under the drawing-frames ident; elsewhere it keeps its last value.
        /// </summary>
        private void UpdateTemplateInfo()
        {
            try
            {
                bool templateInfoSet = false;
                if (templateTreeView.SelectedNode != null)
                {
                    TemplateTreeView.NodeTag tagData = templateTreeView.SelectedNode.Tag as TemplateTreeView.NodeTag;
                    if (tagData != null)
                    {
                        TemplateFile templateFile = tagData.TemplateNode.Data as TemplateFile;
                        if (templateFile != null)
                        {
                            // Collecting the info happens on each selection change, and its result
                            // also feeds the label update below.
                            TemplateInfo templateInfo = tagData.TemplateTree.ItemService.CollectTemplateInfo(templateFile.FileName);
                            templateInfoControl1.TemplateInfo = templateInfo;
                            UpdateNodeLabelName(templateInfo); //  Maintain label name as currently set in .xml or .xaml
                            templateInfoSet = true;
                        }
                    }
                }
                if (!templateInfoSet)
                {
                    templateInfoControl1.TemplateInfo = null;
                }

                //special handling for drawing frame preview
                if (templateTreeView.SelectedNode != null  && m_TemplateTreeOptionIdent == GalriVia.Options.SystemOptionsBase.DrawingFrames.Ident)
                { 
                    // The warning depends solely on the node's image index matching
                    // FileImageVersion5.
                    if( templateTreeView.SelectedNode.ImageIndex == TemplateTreeView.FileImageVersion5)
                    {
                        templateInfoControl1.ShowProtectionWarning = true;
                    }
                    else
                    {
                        templateInfoControl1.ShowProtectionWarning = false;
                    }
                }
            }
            catch (Exception /*ex*/)
            {
            }
        }

        /// <summary>
        /// Reads the "~LabelName" entry from the General category of the template info, translates
        /// it, and writes it to the selected node's text. A missing dictionary, entry or value
        /// leaves the label unchanged, and an unchanged translation skips the assignment.
        /// </summary>
        private void UpdateNodeLabelName(TemplateInfo templateInfo)
        {
            if (templateInfo == null) return;

            Dictionary<string, string> general = templateInfo.GetDictionaryFor(TemplateInfo.Category.General);
            if (general == null) return;

            string labelName;
            if (!general.TryGetValue("~LabelName", out labelName)) return;

            if (string.IsNullOrEmpty(labelName)) return;

            string translatedLabelName = SharedResources.TransProg(labelName, true);
            if (string.Equals(translatedLabelName, templateTreeView.SelectedNode.Text)) return;

            templateTreeView.SelectedNode.Text = translatedLabelName;
        }
        #endregion

        /// <summary>
        /// Overwrites the destination by deleting an existing file before copying; any exception,
        /// including one after the delete, returns false.
        /// </summary>
        private bool CreateCopy(string sourceFileName, string destFileName)
        {
            try
            {
                if (File.Exists(destFileName))
                {
                    File.Delete(destFileName);
                }
                File.Copy(sourceFileName, destFileName);
                return true;
            }
            catch (Exception /*ex*/)
            { 
            }
            return false;
        }

    }
}
