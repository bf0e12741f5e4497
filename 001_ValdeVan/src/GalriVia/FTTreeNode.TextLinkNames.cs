namespace GalriVia
{
    // The names under which FTCircuits.cs (UpdateTextLinks) asks the project tree for its pages' prefixes and
    // objects; the members that answer them stand in FTTreeNode.cs (checked by their arguments and results).
    public partial class FTTreeNode
    {
        /// <summary>The designation prefix of a page or folder: its path in the tree (has the folder overload).</summary>
        public string GetDesignationPrefix(FTCircuit circ) { return _f4359_(circ); }
        public string GetDesignationPrefix(FTTreeNode node) { return _f4359_(node); }

        /// <summary>The label prefix of a page: its path with the page function.</summary>
        public string GetLabelPrefix(FTCircuit circ) { return _f4358_(circ); }

        public FTComponent[] GetCableComponents(string designation = null, bool do_lock = true) { return _f30a8_(designation, do_lock); }
        public FTComponent[] GetTerminalComponents(string strip = null, bool do_lock = true) { return _f435b_(strip, do_lock); }
        /// <summary>The tri connectors of all pages, which carry the potentials.</summary>
        public FTComponent[] GetPotentialComponents(bool do_lock = true) { return _f435d_(do_lock); }
        public FTComponent[] GetCrossReferenceComponents(bool do_lock = true) { return _f2db_(do_lock); }
    }
}
