using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The Grafcet (sequence chart) options page of the options dialog (ProgramOptionsDialog) and of the project/page properties (ProjectNodePropertiesDialog).
	/// Both only create it, place it and size it; no caller reads or writes a setting through it, so it holds no
	/// controls of its own.
	/// </summary>
	public class GrafcetOptionsControl : UserControl
	{
		public GrafcetOptionsControl()
		{
			Name = "_cce_";
		}
	}
}
