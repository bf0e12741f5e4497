namespace GalriVia
{
    // The names under which part 004 uses members of FTTreeNode that FTTreeNode.cs declares under another name.
    public partial class FTTreeNode
    {
        public bool _AddCircuit(FTCircuit circ) { return _f436c_(circ); }
        public bool _IsDescendantOf(FTTreeNode node) { return _f4366_(node); }
    }
}
