using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// Description and file name of a page (MainFrame.EditCircuitDescription): the caller fills <see cref="file_name"/> and
	/// <see cref="description"/> and reads them back after OK. A null file name (a page saved inside the project file)
	/// leaves the name box closed.
	/// </summary>
	public class PageDescriptionDialog : Form
	{
		private readonly TextBox descriptionBox = new TextBox();
		private readonly TextBox fileBox = new TextBox();
		private string file;

		public string description { get { return descriptionBox.Text; } set { descriptionBox.Text = value ?? ""; } }

		public string file_name
		{
			get { return file == null ? null : fileBox.Text.Trim(); }
			set { file = value; fileBox.Text = value ?? ""; fileBox.Enabled = value != null; }
		}

		public PageDescriptionDialog(FTKB kb, FTCircuit circ, FTTreeNode node)
		{
			Text = "~MenuItemCircuitPage";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(420, 110);
			Controls.Add(new Label { Text = "~LabelDescription", Location = new Point(12, 15), AutoSize = true });
			descriptionBox.SetBounds(110, 12, 298, 20);
			Controls.Add(new Label { Text = "~LabelFileName", Location = new Point(12, 45), AutoSize = true });
			fileBox.SetBounds(110, 42, 298, 20);
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(252, 76), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 76), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { descriptionBox, fileBox, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			SharedResources.TranslateControls(this);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// A file name must be a usable path; an empty one or one with invalid characters keeps the dialog open.
			if (DialogResult == DialogResult.OK && file != null)
			{
				string name = fileBox.Text.Trim();
				if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || Path.GetFileName(name).IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
				{
					e.Cancel = true;
					fileBox.Focus();
				}
			}
			base.OnFormClosing(e);
		}
	}
}
