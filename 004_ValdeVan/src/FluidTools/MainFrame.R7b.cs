using System.Collections.Generic;
using System.Threading;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// Names under which this version's callers reach members of the main window's pieces MainFrame.UndoAndClipboard.cs, MainFrame.DuplicateCircuit.cs and MainFrame.HelperClasses.cs.
	/// </summary>
	public partial class MainFrame
	{
		// The page copy (MainFrame.DuplicateCircuit.cs DuplicateCircuit): the copies are returned, the callers put them into a project
		// (AddCircuitToProject) or use them on their own.
		public FTCircuit _f20cf_(FTCircuit circ, FTProject src_prj, FTProject dest_prj, bool duplicate_global_objects) { return DuplicateCircuit(circ, src_prj, dest_prj, duplicate_global_objects); }
		public FTCircuit _f20cf_(FTCircuit circ, FTProject src_prj, FTProject dest_prj, bool duplicate_global_objects, Dictionary<string, long> global_refs, Dictionary<long, long> new_glob_syms_or_attribs, HashSet<FTComponent> glob_comps, Dictionary<string, string> guid_mapping) { return DuplicateCircuit(circ, src_prj, dest_prj, duplicate_global_objects, global_refs, new_glob_syms_or_attribs, glob_comps, guid_mapping); }
		public FTCircuit[] _f20cf_(FTCircuit circ, FTProject src_prj, FTProject dest_prj, int count, CancellationToken token, bool duplicate_global_objects = false, Dictionary<string, long> global_refs = null, Dictionary<long, long> new_glob_syms_or_attribs = null, HashSet<FTComponent> glob_comps = null, Dictionary<string, string> guid_mapping = null, ProgressForm.SetProgressBarValueDelegate set_progress_val = null) { return DuplicateCircuit(circ, src_prj, dest_prj, count, token, duplicate_global_objects, global_refs, new_glob_syms_or_attribs, glob_comps, guid_mapping, set_progress_val); }
		/// <summary>A copy of the page in its own project (MainFrame.MoveAndDelete.cs puts it into a new project).</summary>
		public FTCircuit _f20cf_(FTCircuit circ) { FTProject prj = _f1456_(circ); return DuplicateCircuit(circ, prj, prj, false); }
		/// <summary>Undo/redo of a drawing to the given step (MainFrame.CircuitWorker.cs UndoToLevel/RedoToLevel): MainFrame.UndoAndClipboard.cs ActionUndo.</summary>
		private void _f1cef_(FTCircuit circ, int level, UndoRedoAction action) { ActionUndo(circ, level, action); }
		/// <summary>After a cut in a project page (MainFrame.DeleteAndPaste.cs): MainFrame.UndoAndClipboard.cs CleanupReferenced (the project's global page _f43b6_).</summary>
		private void _f1d15_(FTCircuit circ, FTCircuit.ComponentList<FTComponent> cut_comps, FTProject Project) { CleanupReferenced(circ, cut_comps, Project); }

		/// <summary>The objects to the clipboard (LibraryWindow.TilesAndLibraries.cs, MainFrame.MoveAndDelete.cs): MainFrame.UndoAndClipboard.cs SetToClipboard.</summary>
		public void _f1d12_(FTCircuit ref_circ, FTCircuit.ComponentList<FTComponent> components, FTCircuit.DrawingLayer[] layers, double factor, bool linked, bool extended, long source_id) { SetToClipboard(ref_circ, components, layers, factor, linked, extended, source_id); }

		/// <summary>
		/// Marks the drawing stored under the file name as changed (MainFrame.UndoAndClipboard.cs, after an undo step of the project's
		/// common undo stack changed it): its modified flag, and the captions of the windows that show it.
		/// </summary>
		private void DocumentSetChanged(string file_name)
		{
			foreach (DrawingView view in DrawingViews)
			{
				if (view == null || view._fdac_ == null || !string.Equals(view._fdac_.file_name, file_name, System.StringComparison.OrdinalIgnoreCase)) continue;
				view._fdac_._f2f49_ = true;
				view.SetCaption();
			}
		}
	}
}
