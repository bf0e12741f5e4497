using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using GalriVia;
using ValdeVan.Common.Controls;

namespace FluidTools
{
	/// <summary>
	/// Members of the main window that its pieces call and no file held, each written from its callers (or pointed at
	/// the member that does the job under another name).
	/// </summary>
	public partial class MainFrame
	{
		// MainFrame.CombineSymbols.cs names the three timers it stops while symbols are combined; MainFrame.NewAndLoadProject.cs/.16.cs stop the
		// same three (_f8fc_, _f1b67_, _f1b68_) around their progress dialogs.
		private System.Windows.Forms.Timer CaptureTimer { get { return _f8fc_; } }
		private System.Windows.Forms.Timer tmr_IdleAction { get { return _f1b67_; } }
		private System.Windows.Forms.Timer tmr_IdleRefresh { get { return _f1b68_; } }

		// MainFrame.RibbonMenuState.cs's names for the ribbon (_f1a54_) and for the step that pushes a mapped menu item's state onto its
		// ribbon element (MainFrame.CreateRibbon380.cs).
		private RenlaRix.RibbonAndStatusBar MainRibbonBar { get { return _f1a54_; } }
		private void ToolbarUpdateButtonEnable(RenlaRix.RibbonAndStatusBar r, string item, ToolStripItem menu) { _doRibbonControlGroupAffectedBarStateChanged(r, item, menu); }

		// The save prompt for one project without extra pages (MainFrame.ProjectTabs.cs), and for several projects: SaveModifiedItems.
		private bool _f1dc8_(FTProject Project) { return _f1dc8_(Project, null); }
		private bool _f1dc8_(FTProject[] Projects, System.Collections.ArrayList additionalItems) { return SaveModifiedItems(Projects, additionalItems); }
		/// <summary>A file opened from the template chooser (MainFrame.FileLocksAndMeters.cs) with the usual read-only warning and changed-file check.</summary>
		public DrawingView OpenDocument(string file_name, out bool is_dki_db) { return OpenDocument(file_name, out is_dki_db, true, false); }

		// MainFrame.UndoAndClipboard.cs's names for this version's members: a page's project, undo/redo of a page (MainFrame.CircuitWorker.cs), the
		// window list (MainFrame.RecentFiles.cs), the state update of menus and tool bars.
		private FTProject ProjectForCircuit(FTCircuit circ) { return _f1456_(circ); }
		private void ActionUndo(FTCircuit circ, int level) { UndoToLevel(circ, level); }
		private void ActionRedo(FTCircuit circ, int level) { RedoToLevel(circ, level); }
		private void UpdateWindowList() { MenuOpenedDocuments_Popup(); }
		private void UpdateAppState() { _f1aeb_(); }
		private void DeleteAllSelectedObjects(FTCircuit circ) { DeleteSelection(circ); }
		/// <summary>The open window that shows the drawing file (UniqueFileName skips names in use), or null.</summary>
		private DrawingView FindFormForCircuit(string file_name)
		{
			foreach (DrawingView wnd in DrawingViews)
			{
				if (wnd != null && wnd._fdac_ != null && string.Equals(wnd._fdac_.file_name, file_name, StringComparison.OrdinalIgnoreCase)) return wnd;
			}
			return null;
		}
		/// <summary>Whether a page of the project is stored under the file name (UniqueFileName).</summary>
		private static bool CircuitFileExists(FTProject project, string file_name)
		{
			foreach (FTCircuit circ in project.circuit_tree)
			{
				if (string.Equals(circ.file_name, file_name, StringComparison.OrdinalIgnoreCase)) return true;
			}
			return false;
		}
		/// <summary>The cross reference window's list of a page's (or its project's) components (CompCtrls._c1f_): GetComponents.</summary>
		public FTComponent[] _f2db_(FTCircuit circ) { return GetComponents(circ); }

		// MainFrame.AutoSymbolsAndSave.cs (auto attributes of inserted symbols): the part number of ident codes as the library window
		// finds it (status: the text to look for in the catalogue when none is found), the catalogue entry of a part number
		// (FindDbEntryByPartNumber), and the part selection opened with a search text (OpenPartPicker).
		private string FindPartnrInDb(string ident1, string ident2, out string status)
		{
			status = "";
			string part_no = null;
			try
			{
				if (libraryWindow != null && libraryWindow._f13f5_(ident1 ?? "", ident2 ?? "", ref part_no) && !string.IsNullOrEmpty(part_no)) return part_no;
			}
			catch { }
			status = ident1 ?? "";
			return "";
		}
		private XMLInOut.DkiDbStruct GetDataFromXmlString(string part_nr) { return FindDbEntryByPartNumber(part_nr); }
		private void OpenDKI(string search_text, int timeout, bool b) { OpenPartPicker(true, false, false, null, _f1aca_, null, null, null, search_text); }

		/// <summary>The children of a group numbered one after the other (MainFrame.AutoSymbolsAndSave.cs): in the order they were made (their ids).</summary>
		private class comp_comparer_for_incremental_detailed_designation : IComparer<FTComponent>
		{
			public int Compare(FTComponent a, FTComponent b) { return a.ID.CompareTo(b.ID); }
		}

		/// <summary>MainFrame.HelperClasses.cs's name for the ribbon definition's version (MainFrame.RibbonSetup.cs).</summary>
		private int GetRibbonConfigVersion(string ribbon_config) { return GetRibbonVersion(ribbon_config); }

		// The ribbon's click handler (MainFrame.HelperClasses.cs) under its names: the active view and project, the zoom bar's units
		// (ZoomUnitsToFactor/ZoomFactorToUnits convert between bar steps and zoom factors), and the commands of the File and View menus.
		private DrawingView activeView { get { return _f1aca_; } }
		private void SelectLayer(int layer) { ApplyDrawingLayer(layer); }
		private FTProject activeProject { get { return _f1a5f_; } }
		private double ConvertZoomFactor(int bar_value) { return ZoomUnitsToFactor(bar_value); }
		private static int ConvertZoomToBarValue(double zoom) { return ZoomFactorToUnits(zoom); }
		private ToolStripMenuItem MenuItemViewZoomAll { get { return MenuItemViewFitToWindow; } }
		private void MenuItemCloseProject_Click(object sender, EventArgs e) { _f1dc4_(sender, e); }
		private void MenuItemOpenProject_Click(object sender, EventArgs e) { OpenFile_Click(sender, e); }
		private void MenuItemRecentFile_Click(object sender, EventArgs e) { MenuMRUDocument_Click(sender, e); }
		private void MenuItemRecentProject_Click(object sender, EventArgs e) { MenuMRUProject_Click(sender, e); }
		// The View menu's zoom commands (their items had no handler): zoom in/out one step, the whole drawing.
		private void MenuItemViewZoomIn_Click(object sender, EventArgs e) { if (_f1aca_ != null) _f1aca_.ZoomIn(false); }
		private void MenuItemViewZoomOut_Click(object sender, EventArgs e) { if (_f1aca_ != null) _f1aca_.ZoomOut(false); }
		private void MenuItemViewZoomAll_Click(object sender, EventArgs e) { if (_f1aca_ != null) _f1aca_.FitToWindow(); }
		// Zoom to an area: the view's mode in which a dragged rectangle is zoomed to (DrawingView.MouseUp.cs); the last view: the view's
		// saved zoom and position (savedZoomState, saved before each zoom) restored.
		private void MenuItemViewZoomRect_Click(object sender, EventArgs e) { if (_f1aca_ != null) _f1aca_.ActivateToolO(); }
		private void MenuItemViewPreviousView_Click(object sender, EventArgs e) { if (_f1aca_ != null && _f1aca_.CanRestoreZoomState) _f1aca_.RestoreZoomState(); }
		// The View menu's Grafcet modes of the active page, as the items _f1a4e_, _f1a4f_ and _f1a4d_ set them (_f2153_).
		private void MenuItemGrafcetAlwaysFormula_Click(object sender, EventArgs e) { _f2153_(_f1a4e_, e); }
		private void MenuItemGrafcetDesignationIfAvailable_Click(object sender, EventArgs e) { _f2153_(_f1a4f_, e); }
		private void MenuItemGrafcetSingleElementOptions_Click(object sender, EventArgs e) { _f2153_(_f1a4d_, e); }
		// Help index and help search: the help file's index and search (SharedResources.OpenHelp).
		private void MenuItemHelpIndex_Click(object sender, EventArgs e) { SharedResources.OpenHelp(this, -1); }
		private void MenuItemHelpSearch_Click(object sender, EventArgs e) { SharedResources.OpenHelp(this, -2); }

		/// <summary>The step after a view is activated or entered and after the splash closes: MainFrame.KeysAndViews.cs's UpdateSidePanels.</summary>
		public void _f1b6d_() { UpdateSidePanels(); }

		/// <summary>Load progress of a project or drawing (MainFrame.NewAndLoadProject.cs hands it to the readers): the start's progress bar.</summary>
		private void _fd01_(int val) { Program._fd01_(val); }

		/// <summary>
		/// Step of the symbol combination worker (MainFrame.CombineSymbols.cs): shows the progress (0..100) in the dialog and stops
		/// the work when the user cancelled it. Without a dialog (check only) it does nothing.
		/// </summary>
		private static void CheckCancel(int progress, ref CancellableProgressDialog dlg)
		{
			if (dlg == null) return;
			dlg.ProgressPosition = Math.Max(0, Math.Min(100, progress));
			if (dlg._canceled) throw new OperationCanceledException();
		}

		/// <summary>
		/// An index component (INTL/INTR) of a valve terminal whose circuit name was not found on another section still
		/// counts when one of its connectors is joined to an index partner (MainFrame.CombineSymbols.cs: the same test that fills
		/// the circuit name map).
		/// </summary>
		private static bool IsIndexComponent(FTComponent current, FTComponent terminal)
		{
			if (current == null || terminal == null) return false;
			foreach (FTConnector conn in current.GetAllConnectors())
			{
				if (conn.connection != null && conn.connection.component != null && conn.connection.component != terminal && conn.connection.component.IsCompact)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Inserts the parts chosen from a list (part selection, a part number pasted as text) into the active drawing
		/// at the mouse position, as OpenPartPicker does with its dialog's choice; with select_drag_move_symbol the new
		/// symbols then follow the mouse.
		/// </summary>
		private void _f1ea8_(string lang, List<XMLInOut.DkiDbStruct> parts, bool select_drag_move_symbol)
		{
			try
			{
				DrawingView view = _f1aca_;
				if (view == null || view._fdac_ == null || parts == null || parts.Count == 0) return;
				List<XMLInOut.PartWithSymbols> list = new List<XMLInOut.PartWithSymbols>(parts.Count);
				foreach (XMLInOut.DkiDbStruct dbs in parts)
				{
					if (dbs != null) list.Add(new XMLInOut.PartWithSymbols(dbs) { count = dbs.count > 0 ? dbs.count : 1 });
				}
				Point p = view._fe0c_.PointToClient(System.Windows.Forms.Cursor.Position);
				InsertPartSymbols(view._fdac_, view._fdd4_, p.X / view._fdb4_(), p.Y / view._fdb4_(), lang, list, -1, null, false, false, null);
				if (select_drag_move_symbol) view.StartSelectionRectangle(p);
			}
			catch
			{
			}
		}

		/// <summary>The New command's drawing (MainFrame.UndoAndClipboard.cs): an empty drawing in a window of its own, added to the open project when there is one.</summary>
		private void NewWindowCircuitAndLink_Click(object sender, EventArgs e)
		{
			FTProject prj = _f1a5f_;
			FTCircuit circ = CreateNewFormCircuitOnly(prj);
			if (circ != null && prj != null && prj.circuit_tree != null)
				AddCircuitToProject(circ, -1L, prj, prj.circuit_tree, true);
		}

		/// <summary>A new drawing of a project (AddCircuit in MainFrame.ProjectTree.cs puts it into the chosen folder): named like the project's other drawings.</summary>
		private FTCircuit _f1d0c_(FTProject Project)
		{
			if (Project == null) return null;
			FTCircuit circ = new FTCircuit(_f132f_);
			string dir = null;
			try { dir = Path.GetDirectoryName(Project.file_name); } catch { }
			circ.file_name = UniqueFileName("noname", string.IsNullOrEmpty(dir) ? Directory.GetCurrentDirectory() : dir);
			circ.description = Path.GetFileNameWithoutExtension(circ.file_name);
			return circ;
		}

		/// <summary>
		/// The licence search worker that StartLicenseWorker starts (MainFrame.LicenseSearchAndRecovery.cs): asks the licence runtime for the
		/// licence's totals on the given server; the runtime's stand-in refuses, so the result stays "no licence".
		/// </summary>
		private void _f1bb1_(object sender, DoWorkEventArgs e)
		{
			_cec_ request = e.Argument as _cec_;
			if (request == null) return;
			try
			{
				int total, used;
				uint status, serial;
				request.ret = _c273_._f3d01_((int)request.lic, (int)_c273_._f45f9_.None, request.domain, out total, out used, out status, out serial);
				request.total = total;
				request.used = used;
				request._f1bb0_ = serial;
			}
			catch
			{
				request.ret = -1;
			}
			e.Result = request;
		}

		private void _f1bb2_(object sender, RunWorkerCompletedEventArgs e)
		{
			if (_f1bae_._f1bad_ > 0) _f1bae_._f1bad_ -= 1;
		}

		/// <summary>
		/// The start's check of the program's data files (MainFrame.LicenseSearchAndRecovery.cs IntegrityCheckDoWork): the data folder's files
		/// are compared with the check sum that "&lt;name&gt;.db" beside them holds, built as the symbol service builds a
		/// group's sum (the XOR of every file's MD5, the sum file itself left out). Without that file there is nothing
		/// to compare and the check passes.
		/// </summary>
		private static bool _f1bc6_(string name)
		{
			try
			{
				string db_dir = Path.Combine(SharedResources.inst_path ?? "", "db");
				string sum_file = Path.Combine(db_dir, name + ".db");
				if (!File.Exists(sum_file)) return true;
				string expected = File.ReadAllText(sum_file).Trim();
				byte[] hash = new byte[16];
				using (MD5 md5 = MD5.Create())
				{
					foreach (string file in Directory.GetFiles(db_dir, "*.*"))
					{
						if (string.Equals(Path.GetFileName(file), name + ".db", StringComparison.OrdinalIgnoreCase)) continue;
						byte[] file_hash = md5.ComputeHash(File.ReadAllBytes(file));
						for (int i = 0; i < hash.Length; i++) hash[i] ^= file_hash[i];
					}
				}
				return string.Equals(BitConverter.ToString(hash).Replace("-", ""), expected, StringComparison.OrdinalIgnoreCase);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// A drawing frame chosen as "file|page" in the template chooser (MainFrame.FileLocksAndMeters.cs): the file is opened and its
		/// page of that name is shown.
		/// </summary>
		private void _f1de2_(string file_and_page)
		{
			string[] parts = file_and_page.Split('|');
			bool is_dki_db;
			DrawingView view = OpenDocument(parts[0], out is_dki_db, true, false);
			if (parts.Length < 2 || view == null) return;
			FTProject prj = _f1456_(view._fdac_);
			if (prj == null) return;
			foreach (FTCircuit circ in CollectAllCircuits())
			{
				if (_f1456_(circ) == prj && string.Equals(circ.description, parts[1], StringComparison.OrdinalIgnoreCase))
				{
					ShowCircuitWindow(circ, -1);
					return;
				}
			}
		}

		/// <summary>The drawing layers entry of the page menu (MainFrame.Constructor.cs, beside CircuitDrawingFrame_Click drawing frame and CircuitLanguage_Click language): the page's properties on their drawing layers tab.</summary>
		private void _f1f76_(object sender, EventArgs e)
		{
			try
			{
				FTCircuit circ = _f1aca_ != null ? _f1aca_._fdac_ : (ActiveMdiChild == _f1a93_ ? _f1a93_._f244f_ : null);
				if (circ != null) OpenCircuitProps(circ, ProjectNodePropertiesDialog.DialogTab.TabDrawingLayers);
			}
			catch { }
		}
		/// <summary>Project > drawing levels: the project's properties on their drawing layers tab (as ProjectDrawingFrame_Click).</summary>
		private void ProjectDrawingLevels_Click(object sender, EventArgs e) { if (_f1a5f_ != null && _f1a5f_.circuit_tree != null) _f1dd6_(_f1a5f_, _f1a5f_.circuit_tree, null, ProjectNodePropertiesDialog.DialogTab.TabDrawingLayers, this); }
		/// <summary>Project > manage fixed position numbers: their dialog for the active project (as the project window's command).</summary>
		private void MenuItemManageFixedPosNo_Click(object sender, EventArgs e) { if (_f1a5f_ != null && IsEditAllowed(_f1a5f_, null, true)) EditStaticPosNumbers(_f1a5f_); }

		/// <summary>Renumber designations: the active page's (DrawingView.RenumberDesignations with a settings dialog and counters of its own).</summary>
		private void MenuItemRenumberDesignations_Click(object sender, EventArgs e)
		{
			RenumberDesignationsForm dlg = null;
			Dictionary<string, int> counters = null;
			if (_f1aca_ != null && _f1aca_._fdac_ != null) _f1aca_.RenumberDesignations(ref dlg, ref counters, _f1456_(_f1aca_._fdac_), true);
		}

		/// <summary>
		/// Renumber the project's designations: its pages one after another (not its hidden pages, such as the page of its
		/// virtual objects), each in its window, with one settings dialog and one set of counters for all of them; a page
		/// with components whose run ends early (cancelled, finished) ends the whole run.
		/// </summary>
		private void MenuItemRenumberProjectDesignations_Click(object sender, EventArgs e)
		{
			RenumberDesignationsForm dlg = null;
			Dictionary<string, int> counters = null;
			FTProject prj = _f1a5f_;
			if (prj == null || prj.circuit_tree == null) return;
			foreach (FTCircuit circ in prj.GetAllCircuits())
			{
				DrawingView view = circ._f2daf_ || circ._f2db1_ ? null : ShowCircuitWindow(circ, -1);
				if (view != null && !view.RenumberDesignations(ref dlg, ref counters, prj, false) && view._fdac_.Components.Count > 0) break;
			}
		}

		/// <summary>
		/// The parts list's "add to the shopping basket" (PartsListCtrl) asks for the columns the basket page reads (part number,
		/// quantity, supplier, the two ident codes): they are added to the list's columns (the list restores its own columns
		/// afterwards) and the lists are refreshed.
		/// </summary>
		public void _f1de5_(PartsListCtrl.PartsListControl ctrl, FTComponent comp, FTCircuit circ)
		{
			try
			{
				var settings = comp != null ? comp.GraphProps.text_box.PartsListSettings : (circ != null ? circ.PartsListSettings : null);
				if (settings == null) return;
				if (settings.partslist_columns == null) settings.partslist_columns = new List<string>();
				foreach (string column in new string[] { FTConst.DKIPartNumber, FTConst.ColumnHeaderNumberOfItems, FTConst.DKISupplier, FTConst.DKIIdentCode1, FTConst.DKIIdentCode2 })
				{
					if (!settings.partslist_columns.Contains(column)) settings.partslist_columns.Add(column);
				}
				_fe71_(circ, true);
			}
			catch { }
		}

		// MainFrame.DuplicateCircuit.cs's SynchronizeObjectsBetweenCircs works on global objects of another model (parent_object,
		// InterfaceOnTerminal, isRealCircuit ...: no twin in this model); the page copy _f20cf_ is MainFrame.DuplicateCircuit.cs's
		// DuplicateCircuit (forwarders in MainFrame.R7b.cs).

		/// <summary>
		/// Objects pasted into a page of a project (MainFrame.DeleteAndPaste.cs, DrawingView.MouseUp.cs): MainFrame.DuplicateCircuit.cs's synchronisation of the
		/// pasted objects with the project's other pages needs another model's parent objects (object id, old designation,
		/// fixed flag), its children lists per parent, cable bundle and terminal strip, its synchronisation circuit and its
		/// interfaces on terminals (no twin). In this model a symbol names its global object by id and path (_f34d7_), and
		/// the paste re-points the pasted objects at the project's global objects and adds the missing ones to the
		/// project's global page itself (RepointGlobalObjectReferences, MainFrame.MoveAndDelete.cs), so the paste goes on: nothing is left to refuse.
		/// </summary>
		public bool _f20c9_(FTProject Project, FTCircuit.ComponentList<FTComponent> objects_to_be_moved, Dictionary<string, FTComponent> copied_global_objects, Dictionary<string, FTComponent> replaced_global_objects, ref FTCircuit virtual_circ, bool make_new_global_obj_all = false)
		{
			return true;
		}

		/// <summary>
		/// A row of an imported parts list (MainFrame.PartListImport.cs ReadPartList: value, ident codes, stroke, type, designation,
		/// symbol, description, "name&amp;value&amp;..." attributes); ApplyPartInfo fills its gaps from the catalogue entry
		/// (designation, description, packing unit, unit as the catalogue names them). A negative packing unit means "not given".
		/// </summary>
		private class TestLoop
		{
			public string _f1f25_, ident1, ident2, _f1918_, type, designation, sym_name, description, _f1f2e_;
			public string _f1f2a_, _f1f2b_, _f1f2d_;
			public double _f1f2c_ = -1.0;
			public TestLoop Clone() { return (TestLoop)MemberwiseClone(); }
		}

		/// <summary>The drawing frame editor for a frame file (MainFrame.FileLocksAndMeters.cs): a new frame, or the given one to edit.</summary>
		private static class _c121_
		{
			public static ValdeVan.FluidTools.DrawingFrame.Controls.DrawingFrameEditor _f2824_(UserOptions options, string file_name, bool create_new)
			{
				var editor = new ValdeVan.FluidTools.DrawingFrame.Controls.DrawingFrameEditor(new Point(int.MinValue, int.MinValue), create_new);
				if (!create_new) editor.FileName = file_name;
				return editor;
			}
		}
	}

	/// <summary>MainFrame.CreateRibbon380.cs: runs the action on an item that the "as" cast found to be of the type (nothing for null).</summary>
	internal static class MainFrameExtensions
	{
		public static void IfTypeDo<T>(this T item, Action<T> action) where T : class
		{
			if (item != null) action(item);
		}
	}

	/// <summary>The drawing window's test whether a connector shows any of several states (DrawingView.Paint.cs).</summary>
	internal static class ConnectorStateExtensions
	{
		public static bool _f352d_(this FTConnector.ConnectorGraphics graphics, FTConnector.ConnectorGraphics.SpecialState[] states)
		{
			foreach (FTConnector.ConnectorGraphics.SpecialState state in states)
			{
				if (graphics._f352d_(state)) return true;
			}
			return false;
		}
	}
}
