namespace GalriVia
{
    // The names under which part 004 uses members of FTTreeNode that FTTreeNode.cs declares under another name.
    public partial class FTTreeNode
    {
        public bool _AddCircuit(FTCircuit circ) { return AddCircuitToTree(circ); }
        public bool _IsDescendantOf(FTTreeNode node) { return IsDescendantOf(node); }
        public bool isRoot { get { return Parent == null; } }
        /// <summary>The caption the project window shows for the node.</summary>
        public string caption { get { return _f3023_; } }
        /// <summary>The folder that directly holds the page, or null.</summary>
        public FTTreeNode FindFolder(FTCircuit circ) { return FindNodeOfCircuit(circ); }
        /// <summary>Whether a child folder (at any depth when recursive) has the text / is the node.</summary>
        public bool Contains(string text, bool recursive) { return _f4365_(text, recursive); }
        public bool Contains(FTTreeNode node, bool recursive) { return _f4365_(node, recursive); }
    }
}
