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
	/// ident codes 1 and 2, the length of a part of variable length (<see cref="_f1745_"/> between
	/// <see cref="_f3aa_"/> and <see cref="_f3ab_"/>) and the amount. The callers fill and read the boxes.
	/// </summary>
	public class EditPartDialog : Form
	{
		public Label _f173f_ = new Label { Location = new Point(130, 12), Size = new Size(250, 20) };
		public Label _f173e_ = new Label { Location = new Point(130, 36), Size = new Size(250, 20), AutoEllipsis = true };
		public TextBox _f1746_ = new TextBox { Location = new Point(130, 88), Size = new Size(250, 20) };
		public Label _f1749_ = new Label { Text = "~LabelIdentCode2", Location = new Point(12, 117), AutoSize = true };
		public TextBox _f1748_ = new TextBox { Location = new Point(130, 114), Size = new Size(250, 20) };
		public TextBox _f1745_ = new TextBox { Location = new Point(130, 140), Size = new Size(80, 20) };
		public Label _f1741_ = new Label { Location = new Point(216, 143), Size = new Size(164, 20) };
		public Label _f1742_ = new Label { Location = new Point(12, 143), Size = new Size(112, 20), AutoEllipsis = true };
		public Label _f1747_ = new Label { Text = "~LabelAmount", Location = new Point(12, 169), AutoSize = true };
		public TextBox _f1740_ = new TextBox { Text = "1", Location = new Point(130, 166), Size = new Size(80, 20) };
		/// <summary>Shortest and longest length of a part of variable length.</summary>
		public double _f3aa_, _f3ab_;

		private readonly ComboBox variants = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 62), Size = new Size(250, 21) };

		/// <summary>The chosen variant of a part with custom part numbers, else null.</summary>
		public XMLInOut.DkiDbStruct._c283_ _f1733_ { get { return variants.SelectedItem as XMLInOut.DkiDbStruct._c283_; } }

		/// <summary>Ident code 2 as typed (empty when the box is not offered).</summary>
		public string identcode2 { get { return _f1748_.Visible ? _f1748_.Text : ""; } }

		public EditPartDialog(XMLInOut.DkiDbStruct part, List<XMLInOut._c284_> basket)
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
				foreach (XMLInOut.DkiDbStruct._c283_ v in part._f1733_)
					variants.Items.Add(v);
			variants.Enabled = variants.Items.Count > 0;
			variants.SelectedIndexChanged += (s, e) =>
			{
				if (_f1733_ == null) return;
				_f1746_.Text = _f1733_.ident1 ?? "";
				_f1748_.Text = _f1733_.ident2 ?? "";
			};
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(224, 200), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(305, 200), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { _f173f_, _f173e_, variants, _f1746_, _f1749_, _f1748_, _f1742_, _f1745_, _f1741_, _f1747_, _f1740_, ok, cancel });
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
				if (_f1740_.Visible && !uint.TryParse(_f1740_.Text.Trim(), out amount))
				{
					e.Cancel = true;
					_f1740_.Focus();
				}
				else if (_f1745_.Visible && _f3ab_ > 0 && (!double.TryParse(_f1745_.Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out len) || len < _f3aa_ || len > _f3ab_))
				{
					e.Cancel = true;
					_f1745_.Focus();
				}
			}
			base.OnFormClosing(e);
		}
	}
}
