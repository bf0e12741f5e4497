using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalriVia;
using ValdeVan.Common;
using ValdeVan.FluidTools.Config.Base.Templates;

namespace ValdeVan.FluidTools.Config.Controls.Templates
{
    /// <summary>
    /// The tree of a template option (drawing frames, list definitions, projects, profiles): a node per item of the
    /// TemplateTree that is not hidden, each with a NodeTag tag naming the item's tree node and the tree. Folders,
    /// directories and files are added, renamed, hidden and removed here, in the TemplateTree itself; the view is
    /// rebuilt from the tree after each change.
    /// </summary>
    public class TemplateTreeView : TreeView
    {
        /// <summary>The tag of a node: the template tree's node it shows, and the tree.</summary>
        public class NodeTag
        {
            public NodeTag(ISimpleTreeNode<ITemplateItem> node, TemplateTree tree)
            {
                TemplateNode = node;
                TemplateTree = tree;
            }

            public ISimpleTreeNode<ITemplateItem> TemplateNode { get; }
            public TemplateTree TemplateTree { get; }
        }

        // the images of the nodes (the pictures are not shipped: blank placeholders)
        public const int FolderImage = 0;
        public const int DirectoryImage = 1;
        public const int FileImage = 2;
        public const int FileImageVersion5 = 3;
        public const int ProjectImage = 4;
        public const int MissingImage = 5;

        private TemplateTree m_TemplateTree;

        public TemplateTreeView()
        {
            ImageList = new ImageList();
            for (int i = 0; i <= MissingImage; i++)
                ImageList.Images.Add(new Bitmap(16, 16));
            BeforeLabelEdit += (s, e) => e.CancelEdit = !LabelEdit;
            AfterLabelEdit += TemplateTreeView_AfterLabelEdit;
            AfterExpand += (s, e) => SetExpanded(e.Node, true);
            AfterCollapse += (s, e) => SetExpanded(e.Node, false);
        }

        /// <summary>Asked before each management operation ("AddDirectory", "Remove", ...); null allows all.</summary>
        public Func<string, bool> TemplateManagementAllowed { get; set; }

        /// <summary>The base path the relative directories of the tree are resolved against.</summary>
        public string BasePath { get; set; }

        /// <summary>Set while the nodes are rebuilt (selection changes then are the view's own).</summary>
        public bool IsRebuilding { get; private set; }

        public TemplateTree TemplateTree
        {
            get { return m_TemplateTree; }
            set
            {
                m_TemplateTree = value;
                UpdateView();
            }
        }

        private bool Allowed(string function)
        {
            return TemplateManagementAllowed == null || TemplateManagementAllowed(function);
        }

        private static ISimpleTreeNode<ITemplateItem> ItemNode(TreeNode node)
        {
            return (node?.Tag as NodeTag)?.TemplateNode;
        }

        private static string DisplayText(ITemplateItem item)
        {
            string name = item.DisplayName ?? string.Empty;
            return name.StartsWith("~") ? SharedResources.TransProg(name) : name;
        }

        private static int ImageOf(ISimpleTreeNode<ITemplateItem> node)
        {
            ITemplateItem item = node.Data;
            if (!item.Available && !(item is TemplateFolder))
                return MissingImage;
            if (item is TemplateFile file)
                // a template inside a project file of version 5 ("project|page")
                return node.Parent?.Data is TemplateProject || (file.FileName != null && file.FileName.Contains("|")) ? FileImageVersion5 : FileImage;
            if (item is TemplateProject)
                return ProjectImage;
            if (item is TemplateDirectory)
                return DirectoryImage;
            return FolderImage;
        }

        /// <summary>Rebuilds the nodes from the tree, keeping the selected item selected.</summary>
        public void UpdateView()
        {
            ISimpleTreeNode<ITemplateItem> selected = ItemNode(SelectedNode);
            IsRebuilding = true;
            try
            {
                BeginUpdate();
                Nodes.Clear();
                if (m_TemplateTree?.Root != null)
                    AddNodes(Nodes, m_TemplateTree.Root);
                EndUpdate();
                if (selected != null)
                    SelectNode(Nodes, selected);
            }
            finally
            {
                IsRebuilding = false;
            }
        }

        private void AddNodes(TreeNodeCollection nodes, ISimpleTreeNode<ITemplateItem> parent)
        {
            foreach (ISimpleTreeNode<ITemplateItem> child in parent.Children)
            {
                if (child.Data == null || child.Data.Hidden)
                    continue;
                int image = ImageOf(child);
                TreeNode node = new TreeNode(DisplayText(child.Data), image, image)
                {
                    Tag = new NodeTag(child, m_TemplateTree),
                    ToolTipText = child.Data.CreateToolTipInfo(BasePath)
                };
                nodes.Add(node);
                AddNodes(node.Nodes, child);
                if (child.Data.Expanded)
                    node.Expand();
            }
        }

        private void SetExpanded(TreeNode node, bool expanded)
        {
            ISimpleTreeNode<ITemplateItem> item = ItemNode(node);
            if (!IsRebuilding && item?.Data != null)
                item.Data.Expanded = expanded;
        }

        /// <summary>Selects the node of the given path (TreeNode.FullPath); false if there is none.</summary>
        public bool SelectNode(string fullPathWithinTree, string toolTipText)
        {
            foreach (TreeNode node in AllNodes(Nodes))
            {
                if (string.Equals(node.FullPath, fullPathWithinTree, StringComparison.Ordinal)
                    && (string.IsNullOrEmpty(toolTipText) || string.Equals(node.ToolTipText, toolTipText, StringComparison.Ordinal)))
                {
                    SelectedNode = node;
                    return true;
                }
            }
            return false;
        }

        /// <summary>Selects the node that shows the given item of the tree; false if there is none.</summary>
        public bool SelectNode(TreeNodeCollection nodes, ISimpleTreeNode<ITemplateItem> item)
        {
            foreach (TreeNode node in AllNodes(nodes))
            {
                if (ItemNode(node) == item)
                {
                    SelectedNode = node;
                    return true;
                }
            }
            return false;
        }

        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in AllNodes(node.Nodes))
                    yield return child;
            }
        }

        // the tree node new items go to: the selected folder, else the root
        private ISimpleTreeNode<ITemplateItem> TargetFolder(TreeNode node)
        {
            ISimpleTreeNode<ITemplateItem> item = ItemNode(node);
            return item?.Data is TemplateFolder ? item : m_TemplateTree.Root;
        }

        private void AddAndSelect(ISimpleTreeNode<ITemplateItem> parent, ISimpleTreeNode<ITemplateItem> added)
        {
            parent.Data.Expanded = true;
            UpdateView();
            SelectNode(Nodes, added);
            Focus();
        }

        /// <summary>Adds a directory of the file system whose templates are listed.</summary>
        public void AddDirectory(TreeNode node)
        {
            if (m_TemplateTree == null || !Allowed("AddDirectory"))
                return;
            using (var dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) != DialogResult.OK || string.IsNullOrEmpty(dialog.SelectedPath))
                    return;
                ISimpleTreeNode<ITemplateItem> parent = TargetFolder(node);
                var directory = new TemplateDirectory(dialog.SelectedPath, m_TemplateTree.RootData.DefExt) { Expanded = true };
                directory.CheckAvailability(BasePath);
                ISimpleTreeNode<ITemplateItem> added = parent.AddChild(directory);
                m_TemplateTree.RefreshAndExpandDirectory(added, BasePath, null);
                AddAndSelect(parent, added);
            }
        }

        /// <summary>Adds template files chosen by the user (those the tree's item service accepts).</summary>
        public void AddFiles(TreeNode node)
        {
            if (m_TemplateTree == null || !Allowed("AddFiles"))
                return;
            using (var dialog = new OpenFileDialog { Multiselect = true })
            {
                dialog.Filter = m_TemplateTree.CreateOpenFileDialogFilterString().Replace("~FileTypeAllFiles", SharedResources.TransProg("~FileTypeAllFiles"));
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                ISimpleTreeNode<ITemplateItem> parent = TargetFolder(node), added = null;
                ITemplateItemService service = m_TemplateTree.ItemService;
                foreach (string fileName in dialog.FileNames)
                {
                    if (service != null && !service.IsValidTemplate(fileName))
                        continue;
                    var file = new TemplateFile(fileName) { Available = true };
                    string name = service?.GetTemplateName(fileName);
                    file.DisplayName = string.IsNullOrEmpty(name) ? Path.GetFileNameWithoutExtension(fileName) : name;
                    added = parent.AddChild(file);
                }
                if (added != null)
                    AddAndSelect(parent, added);
            }
        }

        /// <summary>Adds a new folder of the tree and lets the user name it.</summary>
        public void AddFolder(TreeNode node)
        {
            if (m_TemplateTree == null || !Allowed("AddFolder"))
                return;
            ISimpleTreeNode<ITemplateItem> parent = TargetFolder(node);
            ISimpleTreeNode<ITemplateItem> added = parent.AddChild(new TemplateFolder(SharedResources.TransProg("~LabelNewFolder")));
            AddAndSelect(parent, added);
            Rename(SelectedNode);
        }

        /// <summary>Starts editing the name of the node's item (if it may be renamed).</summary>
        public void Rename(TreeNode node)
        {
            ISimpleTreeNode<ITemplateItem> item = ItemNode(node);
            if (item?.Data == null || !Allowed("Rename") || !m_TemplateTree.Renamable(item.Data))
                return;
            LabelEdit = true;
            node.BeginEdit();
        }

        private void TemplateTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            LabelEdit = false;
            ISimpleTreeNode<ITemplateItem> item = ItemNode(e.Node);
            if (e.Label == null || e.Label.Trim().Length == 0 || item?.Data == null)
            {
                e.CancelEdit = true;
                return;
            }
            string name = e.Label.Trim();
            if (item.Data is TemplateFile file && m_TemplateTree.ItemService != null && !m_TemplateTree.ItemService.RenameTemplate(file.FileName, name))
            {
                e.CancelEdit = true;
                return;
            }
            item.Data.DisplayName = name;
        }

        /// <summary>Hides a fixed item (it stays in the tree).</summary>
        public void Hide(TreeNode node)
        {
            ISimpleTreeNode<ITemplateItem> item = ItemNode(node);
            if (item?.Data == null || !Allowed("Hide"))
                return;
            item.Data.Hidden = true;
            UpdateView();
        }

        /// <summary>Removes the node's item from the tree; a file of the user's template directory is deleted.</summary>
        public void Remove(TreeNode node)
        {
            ISimpleTreeNode<ITemplateItem> item = ItemNode(node);
            if (item?.Data == null || item.Data.Fixed || item.Parent == null || !Allowed("Remove"))
                return;
            if (item.Data is TemplateSubFile subFile)
            {
                if (MessageBox.Show(this, SharedResources.TransProg("~QuestionDeleteFile") + Environment.NewLine + subFile.FileName, Application.ProductName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                try
                {
                    File.Delete(subFile.FileName);
                }
                catch (Exception)
                {
                    return;
                }
            }
            item.Parent.Children.Remove(item);
            UpdateView();
        }

        /// <summary>Copies the node's template file to a file the user names; returns the new path (null if none).</summary>
        public string CreateFileCopyOf(TreeNode node)
        {
            if (!(ItemNode(node)?.Data is TemplateFile file) || string.IsNullOrEmpty(file.FileName) || !File.Exists(file.FileName))
                return null;
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = m_TemplateTree.CreateSaveFileDialogFilterString().Replace("~FileTypeAllFiles", SharedResources.TransProg("~FileTypeAllFiles"));
                dialog.DefaultExt = m_TemplateTree.GetDefaultExt();
                TemplateUserDirectory userDirectory = m_TemplateTree.GetUserTemplateDirectory();
                if (userDirectory != null && Directory.Exists(userDirectory.Path))
                    dialog.InitialDirectory = userDirectory.Path;
                dialog.FileName = Path.GetFileName(file.FileName);
                if (dialog.ShowDialog(this) != DialogResult.OK || string.Equals(dialog.FileName, file.FileName, StringComparison.OrdinalIgnoreCase))
                    return null;
                try
                {
                    File.Copy(file.FileName, dialog.FileName, true);
                    return dialog.FileName;
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

        /// <summary>Lets the user choose another path for the node's directory, then lists its templates again.</summary>
        public void SelectNewDirectoryPath(TreeNode node)
        {
            ISimpleTreeNode<ITemplateItem> item = ItemNode(node);
            if (!(item?.Data is TemplateDirectory directory) || !Allowed("Edit"))
                return;
            using (var dialog = new FolderBrowserDialog())
            {
                string current = directory.GetFullPath(BasePath);
                if (Directory.Exists(current))
                    dialog.SelectedPath = current;
                if (dialog.ShowDialog(this) != DialogResult.OK || string.IsNullOrEmpty(dialog.SelectedPath))
                    return;
                directory.Path = dialog.SelectedPath;
                directory.CheckAvailability(BasePath);
                m_TemplateTree.RefreshAndExpandDirectory(item, BasePath, null);
                UpdateView();
            }
        }
    }
}
