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
	}
}
