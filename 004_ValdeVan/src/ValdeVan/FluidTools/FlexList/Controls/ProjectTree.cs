/*
 * Shows a loaded project as a tree view. LoadProject turns the project's circuit tree into nodes:
 * a root tagged with the project, folder nodes tagged with FTTreeNode and circuit nodes tagged
 * with FTCircuit, all built recursively by BuildChildNodes. Nodes are replaced only when FTCompare
 * reports a difference from the current tree. After a replacement, the previous selection, top
 * node and collapsed nodes are restored by matching tags or circuit file names. The class
 * enumerates every node depth-first, which LoadProject uses to record and reapply expansion. Icons
 * appear only if SetImageList was called before LoadProject.
 */
using ValdeVan.Common.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    /// <summary>
    /// Implements the non-generic IEnumerable, so a foreach over the control visits every node in
    /// the tree, not just the roots.
    /// </summary>
    public class ProjectTree : ProjectTreeBase ,
        IEnumerable
    {
        /// <summary>
        /// Holds the images passed to SetImageList; they are shown only once LoadProject assigns
        /// them to the ImageList property.
        /// </summary>
        private ImageList m_imagelist;

        /// <summary>
        /// Gives the FTTreeNode behind the selection: a project root yields its circuit_tree and a
        /// folder node yields its own tag. Circuit nodes, nodes tagged with a long and an empty
        /// selection yield null.
        /// </summary>
        public GalriVia.FTTreeNode SelectedTreeNode
        {
            get
            {
                TreeNode selnode = this.SelectedNode;
                // GetType is compared exactly, so a tag of a type derived from these classes does
                // not match.
                if (selnode != null && selnode.Tag != null && selnode.Tag.GetType() == typeof(GalriVia.FTProject))
                    return ((GalriVia.FTProject)selnode.Tag).circuit_tree;
                else if (selnode != null && selnode.Tag != null && selnode.Tag.GetType() == typeof(GalriVia.FTTreeNode))
                    return (GalriVia.FTTreeNode)selnode.Tag;
                else
                    return null;
            }
        }

        public GalriVia.FTCircuit SelectedCircuit
        {
            get
            {
                TreeNode selnode = this.SelectedNode;
                // A node tagged with a long stands below its circuit, so the parent is checked
                // instead; selecting such a node still reports the circuit.
                if (selnode != null && selnode.Tag is long && selnode.Parent != null)
                    selnode = selnode.Parent;
                if (selnode != null && selnode.Tag != null && selnode.Tag.GetType() == typeof(GalriVia.FTCircuit))
                    return (GalriVia.FTCircuit)selnode.Tag;
                else
                    return null;
            }
        }

        public long SelectedObjectId
        {
            get
            {
                // Returns -1 whatever is selected.
                return -1;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // The base handling runs first; only the result of message 0x20E (WM_MOUSEHWHEEL) is
            // then overwritten with 1.
            base.WndProc(ref m);
            if (m.Msg == 0x20E)
                m.Result = (IntPtr)1;
        }

        public void SetImageList(ImageList imgage_list)
        {
            m_imagelist = imgage_list;
        }

        /// <summary>
        /// Adds the node before its children, giving a pre-order list; for example, root R with
        /// children A (holding A1) and B gives R, A, A1, B.
        /// </summary>
        private void CollectNodes(TreeNode tree, List<TreeNode> list)
        {
            list.Add(tree);
            if (tree.Nodes != null)
                foreach (TreeNode n in tree.Nodes)
                    CollectNodes(n, list);
        }

        /// <summary>
        /// The list is filled when enumeration starts, so nodes added or removed while the loop
        /// runs do not change what it visits.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            if (this.Nodes != null)
            {
                List<TreeNode> thislist = new List<TreeNode>();
                foreach (TreeNode thisnode in this.Nodes)
                    CollectNodes(thisnode, thislist);
                foreach (TreeNode tn in thislist)
                    yield return tn;
            }
        }

        public void SelectCircuit(GalriVia.FTCircuit circ)
        {
            try
            {
                // Nodes[0] throws on an empty tree; the empty catch turns that into no change of
                // selection.
                TreeNode catchnode = FindNodeByTag(this.Nodes[0], circ);
                if (catchnode != null)
                    this.SelectedNode = catchnode;
            }
            catch
            {
            }
        }

        public void SelectComponent(long componentId)
        {
            try
            {
                // The id is boxed, so it can only match through Equals in FindNodeByTag, never
                // through reference equality.
                TreeNode catchnode = FindNodeByTag(this.Nodes[0], componentId);
                if (catchnode != null)
                    this.SelectedNode = catchnode;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the first match in pre-order. The == test catches the same object or two nulls,
        /// and Equals covers boxed values such as component ids.
        /// </summary>
        private TreeNode FindNodeByTag(TreeNode tree, object tag)
        {
            try
            {
                if (tree.Tag == tag || tree.Tag.Equals(tag))
                    return tree;
                foreach (TreeNode node1 in tree.Nodes)
                {
                    TreeNode catchnode = FindNodeByTag(node1, tag);
                    if (catchnode != null)
                        return catchnode;
                }
            }
            catch
            {
            }
            return null;
        }

        private TreeNode FindNodeByFileName(TreeNode tree, string file_name)
        {
            try
            {
                // File names are compared with string ==, which is ordinal and case-sensitive;
                // folder and project nodes never match.
                if (tree.Tag != null && tree.Tag is GalriVia.FTCircuit && ((GalriVia.FTCircuit)tree.Tag).file_name == file_name)
                    return tree;
                foreach (TreeNode node1 in tree.Nodes)
                {
                    TreeNode catchnode = FindNodeByFileName(node1, file_name);
                    if (catchnode != null)
                        return catchnode;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Looks only below the given node. A node tagged with a long whose parent is a circuit
        /// counts as missing when that circuit's FindComponent returns null, and such nodes are not
        /// searched further. Any exception yields false.
        /// </summary>
        public bool HasMissingComponents(TreeNode tree)
        {
            try
            {
                foreach (TreeNode node in tree.Nodes)
                {
                    if (node.Tag != null && node.Tag is long && node.Parent != null && node.Parent.Tag != null && node.Parent.Tag is GalriVia.FTCircuit)
                    {
                        GalriVia.FTCircuit circ = (GalriVia.FTCircuit)node.Parent.Tag;
                        long id_found = (long)node.Tag;
                        if (circ.FindComponent(id_found) == null)
                            return true;
                    }
                    else if (HasMissingComponents(node))
                        return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Returns null when there is nothing to show: a null tree, the FTConst._ObjectsToBePlaced
        /// tree, one with no circuits and no subtrees, or on an exception. Circuits come first,
        /// then subtree nodes, each group in source order.
        /// </summary>
        private TreeNode[] BuildChildNodes(GalriVia.FTTreeNode Tree, string projectFileName)
        {
            if (Tree == null)
                return null;
            // Only this tree's children are skipped; the caller still adds a childless node for
            // it.
            if (Tree.text == GalriVia.FTConst._ObjectsToBePlaced)
                return null;    // Skip node "Objekte zu platzieren"
            try
            {
                int listnum = Tree.Circuits == null ? 0 : Tree.Circuits.Count;
                int nodenum = Tree.TreeNodes == null ? 0 : Tree.TreeNodes.Count;
                if (listnum + nodenum > 0)
                {
                    List<TreeNode> childstorage = new List<TreeNode>(listnum + nodenum);
                    if (listnum > 0)
                        foreach (GalriVia.FTCircuit circ in Tree.Circuits)
                        {
                            String caption = circ._f2ed1_;
                            // A leading "~" marks internal descriptions. The one matching VirtualObjects
                            // is hidden, and other ones get a translated caption.
                            if (circ.description != null && circ.description.StartsWith("~"))
                            {
                                if (circ.description == GalriVia.FTConst.VirtualObjects) // Skip nodes for internal use
                                    continue;
                                else
                                    caption = GalriVia.SharedResources.TransProg(caption);
                            }
                            // Caption _f2ed1_ is used untranslated unless the description starts
                            // with "~".
                            TreeNode child = new TreeNode(caption);
                            if (m_imagelist != null)
                            {
                                // Index 4 or 5 depends on whether the drawing file exists on disk.
                                // Index 2 is a page shown as a circuit (this version's views are
                                // circuit and layout); it is also used when the image list has fewer
                                // than four images, so index 3 is never requested from a short list.
                                if (circ._f2ecf_)
                                    if (System.IO.File.Exists(circ.file_name))
                                        child.ImageIndex = child.SelectedImageIndex = 4;
                                    else
                                        child.ImageIndex = child.SelectedImageIndex = 5;
                                else if (circ._f2ed0_)
                                    child.ImageIndex = child.SelectedImageIndex = 7;
                                else if (circ._f2ed9_ == GalriVia.FTCircuit.DefaultView.Circuit || ImageList.Images.Count < 4)
                                    child.ImageIndex = child.SelectedImageIndex = 2;
                                else
                                    child.ImageIndex = child.SelectedImageIndex = 3;
                            }
                            child.ToolTipText = circ.file_name;
                            child.Tag = circ;
                            childstorage.Add(child);
                        }
                    // Subtrees are built depth-first before their own node, so a node gets its
                    // children in its constructor.
                    if (nodenum > 0)
                        foreach (GalriVia.FTTreeNode childTree in Tree.TreeNodes)
                            if (childTree != null)
                            {
                                TreeNode[] children = BuildChildNodes(childTree, projectFileName);
                                String content;
                                TreeNode child;
                                try
                                {
                                    // A null _f3023_ throws in IndexOfAny, and the catch then
                                    // builds the node from the raw text.
                                    content = childTree._f3023_;
                                    if (content.IndexOfAny(Path.GetInvalidPathChars()) < 0 && content.IndexOfAny(Path.GetInvalidFileNameChars()) < 0)
                                        content = Path.GetFileName(content);
                                    // A folder with children keeps its caption as is; a childless
                                    // one gets the translated caption.
                                    if (children != null)
                                        child = new TreeNode(content, children);
                                    else
                                        child = new TreeNode(GalriVia.SharedResources.TransProg(content));
                                }
                                catch
                                {
                                    child = new TreeNode(childTree._f3023_, children);
                                }
                                if (m_imagelist != null)
                                {
                                    // Folders use image 0; only folders with children get image 1
                                    // when selected.
                                    child.ImageIndex = 0;
                                    if (children != null)
                                        child.SelectedImageIndex = 1;
                                }
                                // Folders without their own file name show the project file as
                                // their tooltip.
                                child.ToolTipText = childTree.file_name != null ? childTree.file_name : projectFileName;
                                child.Tag = childTree;
                                childstorage.Add(child);
                            }
                    return childstorage.ToArray();
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Returns false when the project has no file name or circuit tree, or when anything
        /// throws; otherwise true, even when the shown tree was left unchanged.
        /// </summary>
        public bool LoadProject(GalriVia.FTProject project)
        {
            try
            {
                if (project.file_name != null && project.circuit_tree != null)
                {
                    object oldselnd = this.SelectedNode == null ? (object)null : this.SelectedNode.Tag,
                           oldtopnd = this.TopNode == null ? (object)null : this.TopNode.Tag;
                    // Despite its name, this records the tags of nodes that are currently
                    // collapsed, so reapplying it keeps them collapsed.
                    Hashtable expandlist = new Hashtable();
                    foreach (TreeNode node1 in this)
                        if (node1.Tag != null && !node1.IsExpanded)
                            expandlist.Add(node1.Tag, true);
                    // Must precede BuildChildNodes, which reads ImageList.Images.Count to choose
                    // circuit icons.
                    if (m_imagelist != null)
                        ImageList = m_imagelist;
                    TreeNode[] childs = BuildChildNodes(project.circuit_tree, project.file_name);
                    // Uses _f3023_ when it is non-empty, else the file name part of the project
                    // path; for example, a path ending in \plant\main.prj gives "main.prj".
                    String prjnode = project.circuit_tree._f3023_ != null && project.circuit_tree._f3023_.Length > 0
                        ? project.circuit_tree._f3023_ : Path.GetFileName(project.file_name);
                    TreeNode root;
                    if (childs != null)
                        root = new TreeNode(prjnode, childs);
                    else
                        root = new TreeNode(prjnode);
                    if (m_imagelist != null)
                    {
                        root.ImageIndex = 0;
                        if (childs != null)
                            root.SelectedImageIndex = 1;
                    }
                    root.ToolTipText = project.file_name;
                    root.Tag = project;
                    // When the new tree equals the shown one, the new nodes are dropped and
                    // selection, scroll and expansion stay untouched.
                    if (this.Nodes == null || this.Nodes.Count < 1 || !GalriVia.FTCompare.ProjectTreeEqual(this.Nodes[0], root, false))
                    {
                        this.SuspendLayout();
                        this.Nodes.Clear();
                        this.Nodes.Add(root);
                        // Selection is restored first by tag, then for circuits by file name, and
                        // otherwise falls back to the root. The file-name step covers circuit
                        // objects that were recreated and no longer match by tag.
                        TreeNode catchnode = FindNodeByTag(this.Nodes[0], oldselnd);
                        if (catchnode != null)
                            SelectedNode = catchnode;
                        else
                        {
                            if (oldselnd is GalriVia.FTCircuit)
                                catchnode = FindNodeByFileName(this.Nodes[0], ((GalriVia.FTCircuit)oldselnd).file_name);
                            if (catchnode != null)
                                SelectedNode = catchnode;
                            else
                                SelectedNode = this.Nodes[0];
                        }
                        // With nothing recorded as collapsed, for example on the first load, the
                        // whole tree is expanded. Otherwise nodes whose tags were collapsed stay
                        // collapsed, new nodes open, and the selected node is always expanded.
                        if (expandlist.Count < 1)
                            ExpandAll();
                        else
                            foreach (TreeNode node1 in this)
                                if (ReferenceEquals(node1, SelectedNode) || node1.Tag != null && !expandlist.ContainsKey(node1.Tag))
                                    node1.Expand();
                                else
                                    node1.Collapse();
                        // The top node is restored the same way as the selection, so the view
                        // keeps its scroll position where possible.
                        catchnode = FindNodeByTag(this.Nodes[0], oldtopnd);
                        if (catchnode != null)
                            TopNode = catchnode;
                        else
                        {
                            if (oldtopnd is GalriVia.FTCircuit)
                                catchnode = FindNodeByFileName(this.Nodes[0], ((GalriVia.FTCircuit)oldtopnd).file_name);
                            if (catchnode != null)
                                TopNode = catchnode;
                            else
                                TopNode = this.Nodes[0];
                        }
                        this.ResumeLayout();
                    }
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        public bool SelectCircuitByFileName(string text)
        {
            // Requires at least one root node; unlike SelectCircuit, the exception from Nodes[0]
            // on an empty tree is not caught here.
            TreeNode catchnode = FindNodeByFileName(this.Nodes[0], text);
            if (catchnode != null)
            {
                this.SelectedNode = catchnode;
                return true;
            }
            else
            {
                return false;                
            }
        }
    }
}
