using System.Windows.Forms;

namespace DsgnCtrl
{
	// The designation fields under the names the main window's property dialogs read and set them by:
	// the inherit check boxes with their fixed values (installation, location, post installation)
	// and the prefix and postfix of the designation.
	public partial class DetailedDesignationControl
	{
		public TextBox _fa02_ => textBoxIPid;
		public TextBox _fa03_ => textBoxIPlc;
		public TextBox _fa04_ => textBoxIInst;

		// The suppress box, the free-text box (the tag typed in Free mode), the computed full tag, the
		// read-only tag, the parent and primary symbol IDs, the line-enumeration mode and the
		// toggle-only setup of multiple selections.
		public TextBox _f9e1_ => textBoxPostInstallation;
		public string _f9e7_ { set { tagset = value; } }
		public long _f9e8_ { set { _id_of_container_ = value; } }
		public long _f9e9_ { set { container_module_id = value; } }

		// The same fields under the names of the detailed designation dialog: plant = installation,
		// function = circuit part, object ID = the free-text box with the suppress box.
		public string Designation => full_tag;
		public TextBox textBoxPlant => textBoxIInst;
		public TextBox textBoxLocation => textBoxIPlc;
		public TextBox textBoxFunction => textBoxIPid;
		public TextBox textBoxObjectID => textBoxPostInstallation;
		public CheckBox checkBoxPlant => checkBoxIIns;
		public CheckBox checkBoxLocation => checkBoxIPlc;
		public CheckBox checkBoxFunction => checkBoxIPid;
		public CheckBox checkBoxObjectID => checkBoxSuppressIht;
	}
}
