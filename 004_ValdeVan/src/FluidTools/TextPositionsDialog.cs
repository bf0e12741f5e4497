using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// How the attribute texts are treated when the fixed position numbers are applied again (MainFrame): keep the
	/// existing texts where they are (<see cref="KeepTextPositions"/>), add texts not shown yet (<see cref="AddText"/>), remove
	/// the existing ones first (<see cref="RemoveExistingTexts"/>). The message names how many pages it affects.
	/// </summary>
	public class TextPositionsDialog : Form
	{
		private readonly CheckBox keep = new CheckBox { Text = "~OptionKeepTextPositions", Checked = true, Location = new Point(12, 44), Size = new Size(336, 20) };
		private readonly CheckBox add = new CheckBox { Text = "~OptionAddNewTexts", Checked = true, Location = new Point(12, 68), Size = new Size(336, 20) };
		private readonly CheckBox remove = new CheckBox { Text = "~OptionRemoveExistingTexts", Location = new Point(12, 92), Size = new Size(336, 20) };

		public bool KeepTextPositions { get { return keep.Checked; } }
		public bool AddText { get { return add.Checked; } }
		public bool RemoveExistingTexts { get { return remove.Checked; } }

		public TextPositionsDialog(string message)
		{
			Text = MainFrame.AppName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 155);
			Label label = new Label { Text = message ?? "", Location = new Point(12, 12), Size = new Size(336, 28) };
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(192, 122), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 122), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { label, keep, add, remove, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			GalriVia.SharedResources.TranslateControls(this);
		}
	}
}
