using System.Drawing;
using System.Text;
using System.Windows.Forms;

using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The options of a list export to a text file (the parts list's and the table's export ask them after the
	/// file name): column delimiter, header line and quotation, which stay the program's settings (_f235e_, _f235c_,
	/// _f235d_), and the text encoding of the file (encoding).
	/// </summary>
	public class CsvExportOptionsDialog : Form
	{
		private readonly MainFrame.UserOptions options;
		private readonly TextBox textDelimiter;
		private readonly CheckBox checkHeader, checkQuotation;
		private readonly ComboBox comboEncoding;
		private static readonly Encoding[] encodings = { Encoding.UTF8, Encoding.Unicode, Encoding.Default, Encoding.ASCII };

		/// <summary>The encoding the file is written in.</summary>
		public Encoding encoding = Encoding.UTF8;

		public CsvExportOptionsDialog(MainFrame.UserOptions opts)
		{
			options = opts;
			Text = SharedResources.TransProg("~MenuItemExport");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new Size(340, 170);

			Controls.Add(new Label { Text = SharedResources.TransProg("~LabelDelimiter"), Location = new Point(12, 15), AutoSize = true });
			textDelimiter = new TextBox { Text = opts._f235e_ == '\t' ? "\\t" : opts._f235e_.ToString(), Location = new Point(180, 12), Width = 40, MaxLength = 2 };
			checkHeader = new CheckBox { Text = SharedResources.TransProg("~LabelHeader"), Checked = opts._f235c_, Location = new Point(12, 42), AutoSize = true };
			checkQuotation = new CheckBox { Text = SharedResources.TransProg("~LabelQuotation"), Checked = opts._f235d_, Location = new Point(12, 68), AutoSize = true };
			Controls.Add(new Label { Text = SharedResources.TransProg("~LabelEncoding"), Location = new Point(12, 99), AutoSize = true });
			comboEncoding = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(180, 96), Width = 148 };
			foreach (Encoding e in encodings)
				comboEncoding.Items.Add(e.EncodingName);
			comboEncoding.SelectedIndex = 0;
			Button ok = new Button { Text = SharedResources.TransProg("~ButtonOK"), DialogResult = DialogResult.OK, Location = new Point(172, 134) };
			Button cancel = new Button { Text = SharedResources.TransProg("~ButtonCancel"), DialogResult = DialogResult.Cancel, Location = new Point(253, 134) };
			Controls.AddRange(new Control[] { textDelimiter, checkHeader, checkQuotation, comboEncoding, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			FormClosing += (sender, e) =>
			{
				if (DialogResult != DialogResult.OK)
					return;
				string d = textDelimiter.Text == "\\t" ? "\t" : textDelimiter.Text;
				if (d.Length > 0)
					options._f235e_ = d[0];
				options._f235c_ = checkHeader.Checked;
				options._f235d_ = checkQuotation.Checked;
				encoding = encodings[comboEncoding.SelectedIndex];
			};
		}
	}
}
