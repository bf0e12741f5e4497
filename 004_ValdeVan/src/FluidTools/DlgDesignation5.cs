using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// Asks for the designation and the size of a new cable or terminal strip (MainFrame._f20a3_ opens it with the
	/// proposed designation, the designations already taken, the page's description and the largest size):
	/// designation is the designation entered, ItemCount the number of wires or terminals. OK is refused while the
	/// designation is empty or already taken.
	/// </summary>
	public class DlgDesignation5 : Form
	{
		public enum ModusFlag { Cable, TerminalStrip }

		private readonly Hashtable existing;
		private readonly TextBox textBoxDesignation;
		private readonly NumericUpDown numericCount;
		private readonly Label labelInfo;

		public string designation { get { return textBoxDesignation.Text.Trim(); } }
		public int ItemCount { get { return (int)numericCount.Value; } }

		public DlgDesignation5(string proposed, Hashtable existing, ModusFlag mode, string page_description, int max_count, bool cable_wires)
		{
			this.existing = existing;
			Text = SharedResources.TransProg(mode == ModusFlag.Cable ? "~ActionCreateNewCable" : "~ActionCreateNewTerminalStrip");
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new Size(340, 150);
			Label labelPage = new Label { Text = page_description ?? "", Location = new Point(12, 10), AutoSize = true };
			Label labelDesignation = new Label { Text = SharedResources.TransProg("~LabelDesignation"), Location = new Point(12, 38), AutoSize = true };
			textBoxDesignation = new TextBox { Text = proposed ?? "", Location = new Point(150, 35), Width = 176 };
			Label labelCount = new Label { Text = SharedResources.TransProg(cable_wires ? "~LabelNumberOfWires" : "~LabelNumberOfTerminals"), Location = new Point(12, 68), AutoSize = true };
			numericCount = new NumericUpDown { Minimum = 1, Maximum = max_count > 1 ? max_count : 1, Value = 1, Location = new Point(150, 65), Width = 80 };
			labelInfo = new Label { ForeColor = Color.Red, Location = new Point(12, 94), AutoSize = true };
			Button buttonOK = new Button { Text = SharedResources.TransProg("~ButtonOK"), Location = new Point(170, 115) };
			Button buttonCancel = new Button { Text = SharedResources.TransProg("~ButtonCancel"), DialogResult = DialogResult.Cancel, Location = new Point(253, 115) };
			buttonOK.Click += (sender, e) =>
			{
				string d = designation;
				if (d.Length == 0 || (existing != null && existing.ContainsKey(d)))
				{
					labelInfo.Text = SharedResources.TransProg("~MessageDesignationAlreadyExists");
					return;
				}
				DialogResult = DialogResult.OK;
				Close();
			};
			Controls.AddRange(new Control[] { labelPage, labelDesignation, textBoxDesignation, labelCount, numericCount, labelInfo, buttonOK, buttonCancel });
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
		}
	}
}
