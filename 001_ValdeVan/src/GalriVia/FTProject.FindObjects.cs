namespace GalriVia
{
    public partial class FTProject
    {
        /// <summary>
        /// The object with the ID anywhere in the project's pages - component, connector, line or
        /// attribute - and the page holding it; null (and no page) when there is none.
        /// </summary>
        public object FindObject(long id, out FTCircuit circ)
        {
            circ = null;
            try
            {
                if (circuit_tree != null)
                {
                    foreach (FTCircuit page in circuit_tree)
                    {
                        object found = page._f2fe1_(id);
                        if (found == null)
                            found = page._f15a0_(id, out FTObject owner);
                        if (found != null)
                        {
                            circ = page;
                            return found;
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>All pages of the project, at any level of its tree (GetAllCircuits).</summary>
        public FTCircuit[] GetFTCircuits() { return GetAllCircuits(); }

        /// <summary>Whether the page belongs to the project's tree (_f2e71_).</summary>
        public bool ContainsCircuit(FTCircuit circ) { return _f2e71_(circ); }
        public bool IsCircuitPartOfProject(FTCircuit circ) { return _f2e71_(circ); }

        /// <summary>The page with the ID, or null.</summary>
        public FTCircuit FindCircuitByID(long id)
        {
            foreach (FTCircuit page in GetAllCircuits())
            {
                if (page.ID == id)
                    return page;
            }
            return null;
        }

        /// <summary>The component, connector or line with the ID and its page; null (and no page) when there is none.</summary>
        public FTObject FindObjectByID(long id, out FTCircuit circ)
        {
            circ = null;
            foreach (FTCircuit page in GetAllCircuits())
            {
                FTObject found = page._f2fe1_(id);
                if (found != null)
                {
                    circ = page;
                    return found;
                }
            }
            return null;
        }

        /// <summary>The connector with the ID in any page, and its page.</summary>
        public FTConnector FindConnector(long id, out FTCircuit circ)
        {
            FTConnector con = FindObjectByID(id, out circ) as FTConnector;
            if (con == null)
                circ = null;
            return con;
        }

        public FTConnector FindConnector(long id) { return FindConnector(id, out FTCircuit circ); }

        // Another version's names for members of this project, as 004's main window, project
        // view and dialogs use them.

        /// <summary>The project's tree: its root node (the project's name is its text), holding the folders and pages.</summary>
        public FTTreeNode Tree { get { return circuit_tree; } set { circuit_tree = value; } }
        public FTTreeNode RootFolder { get { return circuit_tree; } }
        public FTTreeNode RootNode { get { return circuit_tree; } }
        public FTTreeNode _root { get { return circuit_tree; } }
        public FTTreeNode _top_node { get { return circuit_tree; } }
        public FTTreeNode opened { get { return circuit_tree; } }
        public FTTreeNode Project { get { return circuit_tree; } }
        public FTTreeNode current_prj { get { return circuit_tree; } }
        public FTTreeNode m_node { get { return circuit_tree; } }
        public FTTreeNode root_node { get { return circuit_tree; } }
        /// <summary>The tool tip of the project window's root node (the file name, as _f4383_ gives it).</summary>
        public string tooltip_text { get { return _f4383_; } }
        /// <summary>The tree node (folder) with the id, searched from the root.</summary>
        public FTTreeNode FindTreeNodeByID(long id) { return circuit_tree != null ? circuit_tree.FindNode(id) : null; }
        /// <summary>The folder that directly holds the page, or null.</summary>
        public FTTreeNode GetParentFolder(FTCircuit circ) { return FindNodeOfCircuit(circ); }
        /// <summary>Removes the page from the project's tree.</summary>
        public bool RemoveCircuit(FTCircuit circ) { return RemoveCircuitFromTree(circ); }
        /// <summary>The project's modified flag (as FTCircuit._f2f49_).</summary>
        public bool Modified { get { return _f2f49_; } set { _f2f49_ = value; } }
        /// <summary>The project file's full path.</summary>
        public string FullPath { get { return file_name; } }
        /// <summary>Whether the page belongs to this project.</summary>
        public bool Contains(FTCircuit circ) { return _f2e71_(circ); }
        /// <summary>All pages of the project, in tree order.</summary>
        public System.Collections.Generic.List<FTCircuit> GetCircuitList() { return new System.Collections.Generic.List<FTCircuit>(GetAllCircuits()); }
        /// <summary>The page with the ID, or null.</summary>
        public FTCircuit get_circuit_by_id(long id) { return FindCircuit(id); }
        /// <summary>The tree node with the ID, or null.</summary>
        public FTTreeNode FindTreeNode(long id) { return FindNode(id); }
        /// <summary>A page with copies of the global components the given components refer to (for the clipboard), or null.</summary>
        public FTCircuit CopyComponentsAcrossCircuits(FTCircuit ref_circ, FTCircuit.ComponentList<FTComponent> components) { return BuildGlobalComponentsCircuit(ref_circ, components); }
        /// <summary>The cable bundle with the designation and its page.</summary>
        public FTComponent FindCableBundle(string designation, out FTCircuit circ) { return FindHarness(designation, out circ); }
        /// <summary>The global terminal strip with the designation and its page (the callers pass a terminal's parent strip).</summary>
        public FTComponent FindGlobalComponent(string designation, out FTCircuit circ) { return FindTerminalStrip(designation, out circ); }
        /// <summary>The component attribute with the ID, its object and its page.</summary>
        public FTComponent.ComponentAttribute FindComponentAttribute(long id, out FTObject obj, out FTCircuit circ) { return _f15a0_(id, out obj, out circ); }
    }
}
