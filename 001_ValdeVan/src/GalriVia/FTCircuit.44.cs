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
        public List<RectangleD> GetConnectorNearestConnectors(FTConnector con, bool a, bool b, long group_id) { return _f32ee_(con, a, b, group_id); }

        // The drawing lock taken around an edit (_f2f44_ returns the state before) and its release.
        public bool LockDrawing(bool b) { return _f2f44_(b); }
        public void UnlockDrawing() { _f2f46_(); }
        public bool BeginUpdate(bool b) { return _f2f44_(b); }
        public void EndUpdate() { _f2f46_(); }

        // Undo: the snapshot taken before an edit and the step recorded after it.
        public void PrepareUndo(bool deep_copy = false) { PushUndo(deep_copy); }
        public void SaveUndo() { PushUndo(); }
        public void BeginUndoStep() { PushUndo(); }
        public int EndUndoStep(string operation, bool set_modified, bool sec_selection_state = false, long orig_timestamp = -1L, bool undo_flag = false, bool redo_flag = false) { return _f3009_(operation, set_modified, sec_selection_state, orig_timestamp, undo_flag, redo_flag); }
        public int CommitUndo(string operation, bool set_modified, bool sec_selection_state = false, long orig_timestamp = -1L, bool undo_flag = false, bool redo_flag = false) { return _f3009_(operation, set_modified, sec_selection_state, orig_timestamp, undo_flag, redo_flag); }
        public int AddUndoAction(string operation, bool set_modified, bool sec_selection_state = false, long orig_timestamp = -1L, bool undo_flag = false, bool redo_flag = false) { return _f3009_(operation, set_modified, sec_selection_state, orig_timestamp, undo_flag, redo_flag); }
        public int CreateAction(string operation, bool set_modified, bool sec_selection_state = false, long orig_timestamp = -1L, bool undo_flag = false, bool redo_flag = false) { return _f3009_(operation, set_modified, sec_selection_state, orig_timestamp, undo_flag, redo_flag); }
        public int DoInsertAction(string operation, bool set_modified, bool sec_selection_state = false, long orig_timestamp = -1L, bool undo_flag = false, bool redo_flag = false) { return _f3009_(operation, set_modified, sec_selection_state, orig_timestamp, undo_flag, redo_flag); }
        /// <summary>The timestamp of the last recorded undo step.</summary>
        public long CurrentActionID { get { return _f3005_; } }
        public long ActionId { get { return _f3005_; } }
        // The undo history by timestamp (the common undo stack of a project).
        public long GetCircuitID(int level) { return _f3004_(level); }
        public int IndexForCircuitID(long timestamp) { return _f3007_(timestamp); }
        public int RedoIndexForCircuitID(long timestamp) { return _f3008_(timestamp); }
        public int UndoActionAt(int new_level, string history_path, ref FTProject project, out bool sec_selection_state, out bool undo_flag) { return _f1ced_(new_level, history_path, ref project, out sec_selection_state, out undo_flag); }
        public int RedoActionAt(int new_level, string history_path, ref FTProject project, out bool sec_selection_state, out bool redo_flag) { return _f1cee_(new_level, history_path, ref project, out sec_selection_state, out redo_flag); }
        public int CircuitCount { get { return _f2f1d_; } }
        public long LinkedFromCircuitID { get { return _f3006_; } }
        // The page's modified flag.
        public bool has_been_modified { get { return _f2f49_; } set { _f2f49_ = value; } }
        public bool Modified { get { return _f2f49_; } set { _f2f49_ = value; } }
        public bool _changed { get { return _f2f49_; } set { _f2f49_ = value; } }
    }
}
