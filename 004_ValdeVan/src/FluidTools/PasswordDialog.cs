using System;
using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The password box: asked when an encrypted drawing or project is opened (MainFrame, "~TitleEnterPassword", the
	/// file) and when a new password is set in the properties dialog (ProjectNodePropertiesDialog, "~TitleRetypePassword", the file and the
	/// description). The callers loop while it returns OK and compare <see cref="password"/> with the one they expect.
	/// </summary>
	public class PasswordDialog : Form
	{
		/// <summary>The text typed in; read by the caller after OK.</summary>
		public string password;

		private Label labelFile;
		private TextBox textBoxPassword;
		private Button buttonOK;
		private Button buttonCancel;

		public PasswordDialog(string title, string file_name, string description)
		{
			Text = GalriVia.SharedResources.TransProg(title);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 110);

			labelFile = new Label { Location = new Point(12, 12), Size = new Size(336, 32), AutoEllipsis = true };
			// The description names what is protected; without one the file name does.
			labelFile.Text = !string.IsNullOrEmpty(description) ? description : (file_name ?? "");
			textBoxPassword = new TextBox { Location = new Point(12, 48), Size = new Size(336, 20), UseSystemPasswordChar = true };
			buttonOK = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(192, 78), Size = new Size(75, 23) };
			buttonCancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 78), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { labelFile, textBoxPassword, buttonOK, buttonCancel });
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			GalriVia.SharedResources.TranslateControls(this);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Each round of the caller's loop starts with an empty box.
			textBoxPassword.Text = "";
			textBoxPassword.Focus();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
				password = textBoxPassword.Text;
			base.OnFormClosing(e);
		}
	}
}
