using System;

using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// Members of the library window that its pieces (SymForm.cs, FluidDrawForm*.cs, LibraryWindow*.cs) use and no file declares.
	/// </summary>
	public partial class LibraryWindow
	{
		/// <summary>
		/// The main window (the constructor keeps it in mainFrame), under the name the drawing window also gives it.
		/// </summary>
		public MainFrame ParentWnd { get { return mainFrame; } }
		/// <summary>
		/// The library of the selected tab; the tab's Tag holds it.
		/// </summary>
		private FTProject currentLibrary;
		/// <summary>
		/// The library tree node under the pointer when a drag of a node starts.
		/// </summary>
		private FTTreeNode dragNode;

		/// <summary>
		/// Library tab changed: the selected tab's library becomes the current one and is drawn.
		/// </summary>
		private void tabControlLibraries_SelectedIndexChanged(object sender, EventArgs e)
		{
			currentLibrary = GetSelectedLibrary();
			LayoutLibrary();
		}

		/// <summary>Whether the library area holds the mouse (a drag from the drawing window or a dialog is handed over only then).</summary>
		public bool _fe6d_() { return _f3cd_.Capture; }

		public void SetCapture(bool capture) { _f3cd_.Capture = capture; }

		/// <summary>The main window's other names for the library's members.</summary>
		public FTProject[] GetProjects() { return _f1351_(); }
		public FTProject AddOpenPassedFileOrDirectory(string file_name) { return AddLibraryTab(file_name); }
		public FTProject OpenDirFolder(string path) { return AddLibraryTab(path); }
		public void RedrawNetList() { LayoutLibrary(); }
		/// <summary>The library window has the keyboard (its keys are not the drawing's).</summary>
		public bool IsOpen { get { return Visible && ContainsFocus; } }

		/// <summary>The units changed: the symbol pictures are drawn anew.</summary>
		public void _f133f_()
		{
			foreach (FTProject prj in _f1351_())
				if (prj != null && prj.circuit_tree != null)
					foreach (FTCircuit circ in prj.circuit_tree)
						circ.page_view.bmp = null;
			LayoutLibrary();
		}
	}
}
