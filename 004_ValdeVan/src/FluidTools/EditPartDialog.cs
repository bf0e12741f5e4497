using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// Edits one catalogue part before it is inserted or put in the basket (the insert dialogs' EditPart): part number
	/// and type, the variant when the part has custom part numbers (<see cref="_f1733_"/>, it sets the ident codes),
	/// ident codes 1 and 2, the length of a part of variable length (<see cref="textBoxLength"/> between
	/// <see cref="minimum"/> and <see cref="maximum"/>) and the amount. The callers fill and read the boxes.
	/// </summary>
	public class EditPartDialog : Form
	{
		public Label labelPartNumber = new Label { Location = new Point(130, 12), Size = new Size(250, 20) };
		public Label labelType = new Label { Location = new Point(130, 36), Size = new Size(250, 20), AutoEllipsis = true };
		public TextBox textBoxIdentCode1 = new TextBox { Location = new Point(130, 88), Size = new Size(250, 20) };
		public Label labelIdentCode2 = new Label { Text = "~LabelIdentCode2", Location = new Point(12, 117), AutoSize = true };
		public TextBox textBoxIdentCode2 = new TextBox { Location = new Point(130, 114), Size = new Size(250, 20) };
		public TextBox textBoxLength = new TextBox { Location = new Point(130, 140), Size = new Size(80, 20) };
		public Label labelLengthRange = new Label { Location = new Point(216, 143), Size = new Size(164, 20) };
		public Label labelLength = new Label { Location = new Point(12, 143), Size = new Size(112, 20), AutoEllipsis = true };
		public Label labelAmount = new Label { Text = "~LabelAmount", Location = new Point(12, 169), AutoSize = true };
		public TextBox textBoxAmount = new TextBox { Text = "1", Location = new Point(130, 166), Size = new Size(80, 20) };
		/// <summary>Shortest and longest length of a part of variable length.</summary>
		public double minimum, maximum;

		private readonly ComboBox variants = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 62), Size = new Size(250, 21) };

		/// <summary>The chosen variant of a part with custom part numbers, else null.</summary>
		public XMLInOut.DkiDbStruct.CustomPartNumberEntry _f1733_ { get { return variants.SelectedItem as XMLInOut.DkiDbStruct.CustomPartNumberEntry; } }

		/// <summary>Ident code 2 as typed (empty when the box is not offered).</summary>
		public string identcode2 { get { return textBoxIdentCode2.Visible ? textBoxIdentCode2.Text : ""; } }

		public EditPartDialog(XMLInOut.DkiDbStruct part, List<XMLInOut.PartWithSymbols> basket)
		{
			Text = "~TitleEditPart";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(392, 232);
			Controls.Add(new Label { Text = "~LabelPartNumber", Location = new Point(12, 12), AutoSize = true });
			Controls.Add(new Label { Text = "~LabelType", Location = new Point(12, 36), AutoSize = true });
			Controls.Add(new Label { Text = "~LabelVariant", Location = new Point(12, 65), AutoSize = true });
			Controls.Add(new Label { Text = "~LabelIdentCode1", Location = new Point(12, 91), AutoSize = true });
			// The variants are offered only for a part that lists more than one custom part number.
			if (part != null && part._f1733_ != null && part._f1733_.Count > 1)
				foreach (XMLInOut.DkiDbStruct.CustomPartNumberEntry v in part._f1733_)
					variants.Items.Add(v);
			variants.Enabled = variants.Items.Count > 0;
			variants.SelectedIndexChanged += (s, e) =>
			{
				if (_f1733_ == null) return;
				textBoxIdentCode1.Text = _f1733_.ident1 ?? "";
				textBoxIdentCode2.Text = _f1733_.ident2 ?? "";
			};
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(224, 200), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(305, 200), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { labelPartNumber, labelType, variants, textBoxIdentCode1, labelIdentCode2, textBoxIdentCode2, labelLength, textBoxLength, labelLengthRange, labelAmount, textBoxAmount, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			SharedResources.TranslateControls(this);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// The amount must be a whole number and a variable length must lie in its range; else the dialog stays open.
			if (DialogResult == DialogResult.OK)
			{
				uint amount;
				double len;
				if (textBoxAmount.Visible && !uint.TryParse(textBoxAmount.Text.Trim(), out amount))
				{
					e.Cancel = true;
					textBoxAmount.Focus();
				}
				else if (textBoxLength.Visible && maximum > 0 && (!double.TryParse(textBoxLength.Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out len) || len < minimum || len > maximum))
				{
					e.Cancel = true;
					textBoxLength.Focus();
				}
			}
			base.OnFormClosing(e);
		}
	}
}
