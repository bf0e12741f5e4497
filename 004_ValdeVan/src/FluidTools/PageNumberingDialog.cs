using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The page numbering of a project (MainFrame.EditCircuitNumbering, then RenumberCircuits): prefix, first number, minimum
	/// number of digits (leading zeros) and postfix, and whether only the pages of the same folder are numbered (only
	/// offered when changes are allowed, i.e. not for the project's top level). The preview shows the first number.
	/// </summary>
	public class PageNumberingDialog : Form
	{
		private readonly TextBox prefix = new TextBox(), postfix = new TextBox();
		private readonly NumericUpDown start = new NumericUpDown { Minimum = 0, Maximum = 1000000 };
		private readonly NumericUpDown digits = new NumericUpDown { Minimum = 0, Maximum = 10 };
		private readonly CheckBox same_folder = new CheckBox { Text = "~OptionOnlyPagesOfFolder" };
		private readonly Label preview = new Label { AutoSize = true };

		public string Prefix { get { return prefix.Text; } }
		public string Postfix { get { return postfix.Text; } }
		public int StartNumber { get { return (int)start.Value; } }
		public int Digits { get { return (int)digits.Value; } }
		public bool OnlyPagesOfFolder { get { return same_folder.Enabled && same_folder.Checked; } }

		public PageNumberingDialog(string pre, string post, int first, int min_digits, bool allowChanges)
		{
			Text = "~MenuItemCircuitNumbering";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(330, 200);
			string[] labels = { "~LabelPrefix", "~LabelStartNumber", "~LabelDigits", "~LabelPostfix" };
			Control[] boxes = { prefix, start, digits, postfix };
			for (int i = 0; i < labels.Length; i++)
			{
				Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + 28 * i), AutoSize = true });
				boxes[i].SetBounds(150, 12 + 28 * i, 168, 20);
			}
			same_folder.SetBounds(12, 124, 306, 20);
			preview.Location = new Point(12, 150);
			prefix.Text = pre ?? "";
			postfix.Text = post ?? "";
			start.Value = first < 0 ? 0 : first;
			digits.Value = min_digits < 0 ? 0 : (min_digits > 10 ? 10 : min_digits);
			same_folder.Enabled = allowChanges;
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(162, 168), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(243, 168), Size = new Size(75, 23) };
			Controls.AddRange(boxes);
			Controls.AddRange(new Control[] { same_folder, preview, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			prefix.TextChanged += (s, e) => UpdatePreview();
			postfix.TextChanged += (s, e) => UpdatePreview();
			start.ValueChanged += (s, e) => UpdatePreview();
			digits.ValueChanged += (s, e) => UpdatePreview();
			UpdatePreview();
			GalriVia.SharedResources.TranslateControls(this);
		}

		/// <summary>The first page's number as RenumberCircuits writes it.</summary>
		private void UpdatePreview()
		{
			preview.Text = Prefix + StartNumber.ToString().PadLeft(Digits, '0') + Postfix;
		}
	}
}
