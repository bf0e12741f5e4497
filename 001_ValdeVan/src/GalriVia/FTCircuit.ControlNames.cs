namespace GalriVia
{
    // Names under which 004's control folders (Ctrl004-needs/GalriModel-2.tsv) use members of FTCircuit that stand
    // here under other names; each is joined by the caller's arguments and use.
    public partial class FTCircuit
    {
        /// <summary>The page's knowledge base (MecLabPneuConnector passes it where the other calls pass _f132f_).</summary>
        public FTKB KnowledgeBase { get { return _f132f_; } set { _f132f_ = value; } }

        public FTConnector FindConnector(long id) { return _ff5e_(id); }
        public FTLine FindLine(long id) { return _ff5a_(id); }
        public FTObject FindObjectByID(long id) { return _f2fe1_(id); }

        /// <summary>The undo snapshot taken once before the first change of an edit (as the drawing window calls
        /// _f2fb2_ once per drag).</summary>
        public void Backup() { PushUndo(); }

        /// <summary>Closes an undo step; the dialogs pass the same arguments as the other _f3009_ callers.</summary>
        public int StoreUndo(string operation, bool set_modified, bool sec_selection_state = false, long orig_timestamp = -1L, bool undo_flag = false, bool redo_flag = false)
        {
            return _f3009_(operation, set_modified, sec_selection_state, orig_timestamp, undo_flag, redo_flag);
        }

        public partial class SwitchingTableSettings
        {
            /// <summary>The table anchored right / at the bottom, and its colour (the frame colour beside the font colour).</summary>
            public bool align_right { get { return _f245_; } set { _f245_ = value; } }
            public bool align_bottom { get { return _f246_; } set { _f246_ = value; } }
            public System.Drawing.Color table_color { get { return border_color; } set { border_color = value; } }
        }
    }
}
