namespace GalriVia
{
    // The names under which callers use members of FTConnector that FTConnector.cs declares under
    // another name (matched by type, declaration order and use), and the connector data no file held.
    public partial class FTConnector
    {
        public bool _f3a9d_ { get { return hasPreviewLine; } set { hasPreviewLine = value; } }
        public string _f3a82_(out long id) { return GetComponentDesignation(out id); }
        public string _f3a82_() { return GetComponentDesignation(); }
        public void _f3ab2_(FTCircuit.ComponentList<FTComponent> components, FTComponent term, FTConnector.Pos con_pos) { AttachTerminal(components, term, con_pos); }
        public bool _f39b6_(FTCircuit.ComponentList<FTComponent> components) { return SelectFittingTerminatorConnections(components); }
        public void _f3aa7_(FTComponent term, FTCircuit.ComponentList<FTComponent> comps, bool prefix, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<FTConnector>> con_cols = default, System.Collections.Generic.Dictionary<FTConnector, PointD> con_origins = default) { AssignTerminalDesignation(term, comps, prefix, con_cols, con_origins); }
        public FTComponent linked_component { get { return _f3a9a_; } set { _f3a9a_ = value; } }
        public FTObject.SymbolType symbol_type { get { return conType; } set { conType = value; } }

        /// <summary>Offset of the connector text from the connector position.</summary>
        public PointD _f3a9f_;

        public partial class ConnectorGraphics
        {
            public ref PointD offset => ref position;
            public PointD NonInverted_Connect_To_Graphical_Point { get { return position; } }
        }
    }
}
