using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The question before a drawing or project of the old format is saved in the new one (MainFrame): the original
	/// is kept under the name shown. OK converts, Cancel leaves the file as it is; <see cref="HideBackupFile"/> tells
	/// whether the kept original is hidden (the caller's default when it does not ask).
	/// </summary>
	public class ConvertFormatDialog : Form
	{
		private readonly CheckBox hide = new CheckBox { Text = "~OptionHideBackupFile", Checked = true, Location = new Point(12, 78), Size = new Size(396, 20) };

		public bool HideBackupFile { get { return hide.Checked; } }

		public ConvertFormatDialog(string backup_name)
		{
			Text = MainFrame.AppName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(420, 140);
			Label message = new Label { Location = new Point(12, 12), Size = new Size(396, 36), Text = GalriVia.SharedResources.TransProg("~MessageConvertIntoNewFormat").Replace("|", " ") };
			Label name = new Label { Location = new Point(12, 52), Size = new Size(396, 20), AutoEllipsis = true, Text = backup_name ?? "" };
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(252, 106), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 106), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { message, name, hide, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			GalriVia.SharedResources.TranslateControls(this);
		}
	}
}
