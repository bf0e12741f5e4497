using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The property dialog's controls under the names its controller (_ca3_) uses for them.
	/// </summary>
	public partial class PropertyDialog
	{
		public MainFrame _f23f_ { get { return ParentFrame; } }
		public DsgnCtrl.DetailedDesignationControl _f11f9_ { get { return designation_ctrl; } set { designation_ctrl = value; } }
		public CheckedListBox _f11fb_ { get { return option_list; } set { option_list = value; } }
	}
}
