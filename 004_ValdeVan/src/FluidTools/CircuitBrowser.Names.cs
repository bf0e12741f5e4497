namespace FluidTools
{
	/// <summary>
	/// The file tile view of the file chooser (FileSelectDlg creates it as _cc8_) under the names the chooser uses:
	/// customize mode = the visibility check boxes, the technology filter, the selected / all files, the hidden files
	/// switch and the show / hide / invert commands.
	/// </summary>
	public partial class CircuitBrowser
	{
		public bool _f12d9_ { get { return ShowCheckBoxes; } set { ShowCheckBoxes = value; } }
		public System.Collections.Generic.HashSet<string> _f180a_ { get { return Technologies; } set { Technologies = value; } }
		public bool _f1810_ { get { return ShowHiddenFiles; } set { ShowHiddenFiles = value; } }
		public string[] _f1806_ { get { return SelectedFiles; } }
		public string[] _f1807_ { get { return AllFiles; } }
		public bool _f180b_ { get { return VisibilityModified; } }
		public void _f180f_() { StopWatching(); }
		public void _f1812_() { ShowSelected(); }
		public void _f1813_() { HideSelected(); }
		public void _f1814_() { ToggleSelected(); }
		public void _f1828_(string path, bool visible) { SetFolderVisible(path, visible); }
	}
}
