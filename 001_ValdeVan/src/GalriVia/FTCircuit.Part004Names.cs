using System.Collections.Generic;

namespace GalriVia
{
    // The names under which part 004 uses members of FTCircuit that this model holds under
    // another name (matched by type, signature and use); each forwards to that member.
    public partial class FTCircuit
    {
        /// <summary>The page's paper (size, unit, orientation).</summary>
        public ref PageSettings paper => ref _f26b1_;

        /// <summary>The obstacle rectangles a connector's line is routed around (as FTConnector's drop does).</summary>
        public List<RectangleD> GetConnectorNearestConnectors(FTConnector con, bool a, bool b, long group_id) { return CollectRoutingObstacles(con, a, b, group_id); }


        /// <summary>The connectors of the page joined to con (as FTTreeNode._f2e1b_ for a project).</summary>
        public FTConnector[] _f2e1b_(FTConnector con, TelriBex.ConnectionRules kb) { return FindConnectedConnectors(con, kb); }

        public static FTComponent[] GetComponentLinks(long[] ids, FTCircuit circ, FTProject prj) { return ResolveComponents(ids, circ, prj); }
        public static FTComponent[] GetComponentLinks(string reference, FTCircuit circ, FTProject prj) { return ResolveComponents(reference, circ, prj); }

        // The GRAFCET lists the step and transition dialogs offer.
        public Dictionary<string, string> GetVariablesDictForGrafcet(FTProject prj, bool expert_mode, bool verbose) { return GetVariableMap(prj, expert_mode, verbose); }
        public List<string> GetStringsFromListOfGrafcetConditions(FTProject prj, bool expert_mode, bool verbose) { return GetVariableNames(prj, expert_mode, verbose); }

        public partial class CircuitModuleItem
        {
            public FTCircuit Circuit { get { return circ; } set { circ = value; } }
        }

        public partial class StateDiagramData
        {
        }

        public partial class PartsListConfiguration
        {
            /// <summary>The checksum of the listed objects at the last update (runtime; -1: none yet).</summary>
            [System.Xml.Serialization.XmlIgnore]
            public long _f2eae_ = -1;
            public void _f2e6f_() { ClearSymbolProfiles(); }
        }

        // A page snapshot for the undo history, under the names 004's snapshot writer reads.
        public partial class UndoSnapshot
        {
            public FTTreeNode _f2f20_ { get { return project_node; } set { project_node = value; } }
            public string _f2ee8_ { get { return position_no; } set { position_no = value; } }
            public bool _f2f18_ { get { return sw; } set { sw = value; } }
            public int _f107e_ { get { return level; } set { level = value; } }
            public double _f1cde_ { get { return scale; } set { scale = value; } }
            public bool _f2e4b_ { get { return preserve_layer; } set { preserve_layer = value; } }
        }

        // The page's title (its description; the file name when it has none).
        public string Title { get { return description; } set { description = value; } }
        public string _title { get { return description; } }
        public string _pageTitle { get { return description; } }
        public string Name { get { return description; } }
        public string PageName { get { return description; } }
        // The project window's page node (as 004's ProjectTree.BuildChildNodes shows a page): its
        // caption, and the link/prototype flags that pick its icon.
        public string display_name { get { return _f2ed1_; } }
        public bool is_linked { get { return _f2ecf_; } }
        public bool is_local_prototype { get { return _f2ed0_; } }
        /// <summary>The view the page opens in.</summary>
        public DefaultView DefaultViewMode { get { return _f2ed9_; } set { _f2ed9_ = value; } }
        /// <summary>The page is read-only (as the edit commands test it beside the page's write-block flags).</summary>
        public bool ReadOnly { get { return _f14_; } }

        // The page's components under other names; empty as the project view tests it (no components).
        public ComponentList<FTComponent> compList { get { return Components; } }
        public int comp_count { get { return Components != null ? Components.Count : 0; } }
        public bool IsEmpty { get { return Components == null || Components.Count == 0; } }
        /// <summary>The knowledge base the page was made with (a new page for the same owner takes it).</summary>
        public FTKB owner { get { return _f132f_; } }
        public void DeleteComponent(FTComponent comp) { Delete(comp); }

        /// <summary>The catalogue (DKI) language of the page: its own, else inherited from the project tree.</summary>
        public string GetDKILanguage(FTProject prj) { return _f2efb_(prj); }

        // The drawing lock taken around an edit (_f2f44_ returns the state before) and its release.
        public bool LockDrawing(bool b) { return _f2f44_(b); }
        public void UnlockDrawing() { _f2f46_(); }
        public bool BeginUpdate(bool b) { return _f2f44_(b); }
        public void EndUpdate() { _f2f46_(); }
        public bool SetInDialogRoutine(bool b) { return _f2f44_(b); }
        public void EndDialogRoutine() { _f2f46_(); }
        public void ClearAllComponentsSelected(bool keep_animated) { DeselectComps(keep_animated); }
        public void ClearHighlights() { ClearHighlighting(); }

        // Undo: the snapshot taken before an edit and the step recorded after it.
        public void PrepareUndo(bool deep_copy = false) { PushUndo(deep_copy); }
        public void SaveUndo() { PushUndo(); }
        public void BeginUndoStep() { PushUndo(); }
        public int EndUndoStep(string operation, bool set_modified, bool sec_selection_state = false, long orig_timestamp = -1L, bool undo_flag = false, bool redo_flag = false) { return _f3009_(operation, set_modified, sec_selection_state, orig_timestamp, undo_flag, redo_flag); }
        public int CommitUndo(string operation, bool set_modified, bool sec_selection_state = false, long orig_timestamp = -1L, bool undo_flag = false, bool redo_flag = false) { return _f3009_(operation, set_modified, sec_selection_state, orig_timestamp, undo_flag, redo_flag); }
        public int AddUndoAction(string operation, bool set_modified, bool sec_selection_state = false, long orig_timestamp = -1L, bool undo_flag = false, bool redo_flag = false) { return _f3009_(operation, set_modified, sec_selection_state, orig_timestamp, undo_flag, redo_flag); }
        public int CreateAction(string operation, bool set_modified, bool sec_selection_state = false, long orig_timestamp = -1L, bool undo_flag = false, bool redo_flag = false) { return _f3009_(operation, set_modified, sec_selection_state, orig_timestamp, undo_flag, redo_flag); }
        public int PushActionState(string operation, bool set_modified, bool sec_selection_state = false, long orig_timestamp = -1L, bool undo_flag = false, bool redo_flag = false) { return _f3009_(operation, set_modified, sec_selection_state, orig_timestamp, undo_flag, redo_flag); }
        public int DoInsertAction(string operation, bool set_modified, bool sec_selection_state = false, long orig_timestamp = -1L, bool undo_flag = false, bool redo_flag = false) { return _f3009_(operation, set_modified, sec_selection_state, orig_timestamp, undo_flag, redo_flag); }
        /// <summary>The timestamp of the last recorded undo step.</summary>
        public long CurrentActionID { get { return _f3005_; } }
        public long ActionId { get { return _f3005_; } }
        // The undo history by timestamp (the common undo stack of a project).
        public long GetCircuitID(int level) { return GetUndoTimestamp(level); }
        public int IndexForCircuitID(long timestamp) { return FindFirstUndoLevelSince(timestamp); }
        public int RedoIndexForCircuitID(long timestamp) { return CountUndoEntriesBefore(timestamp); }
        public int UndoActionAt(int new_level, string history_path, ref FTProject project, out bool sec_selection_state, out bool undo_flag) { return UndoToLevel(new_level, history_path, ref project, out sec_selection_state, out undo_flag); }
        public int RedoActionAt(int new_level, string history_path, ref FTProject project, out bool sec_selection_state, out bool redo_flag) { return RedoToLevel(new_level, history_path, ref project, out sec_selection_state, out redo_flag); }
        public int CircuitCount { get { return _f2f1d_; } }
        public long LinkedFromCircuitID { get { return _f3006_; } }
        // The page's modified flag.
        public bool has_been_modified { get { return _f2f49_; } set { _f2f49_ = value; } }
        public bool Modified { get { return _f2f49_; } set { _f2f49_ = value; } }
        public bool _changed { get { return _f2f49_; } set { _f2f49_ = value; } }
    }
}
