using System.Windows.Forms;

namespace DsgnCtrl
{
	// The designation fields under the names the main window's property dialogs read and set them by:
	// the inherit check boxes with their fixed values (installation, location, post installation)
	// and the prefix and postfix of the designation.
	public partial class DetailedDesignationControl
	{
		public CheckBox _f9ff_ => checkBoxIPid;
		public CheckBox _fa00_ => checkBoxIPlc;
		public CheckBox _fa01_ => checkBoxIIns;
		public TextBox _fa02_ => textBoxIPid;
		public TextBox _fa03_ => textBoxIPlc;
		public TextBox _fa04_ => textBoxIInst;
		public TextBox _fa0e_ => textBoxPrefix;
		public TextBox _fa0f_ => textBoxPostfix;
		public CheckBox _fa10_ => checkBoxDefaultPrefixPostfix;
	}
}
