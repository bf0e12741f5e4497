using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// Review of the codes of a configured valve terminal (MainFrame, configure valve terminal): the codes stored on
	/// the symbol (<see cref="StoredIdentCode1"/>, <see cref="StoredIdentCode2"/>, part number <see cref="StoredPartNumber"/>, read only) beside
	/// the ones to use (<see cref="UsedIdentCode1"/>, <see cref="UsedIdentCode2"/>, <see cref="UsedPartNumber"/>, editable). OK takes
	/// them; "configure" (<see cref="configureChosen"/>) opens the configurator with them and comes back here.
	/// </summary>
	public class ValveTerminalCodesDialog : Form
	{
		private readonly TextBox[] stored = new TextBox[3], used = new TextBox[3];

		public bool configureChosen;
		public string StoredIdentCode1 { get { return stored[0].Text; } set { stored[0].Text = value ?? ""; } }
		public string StoredIdentCode2 { get { return stored[1].Text; } set { stored[1].Text = value ?? ""; } }
		public string StoredPartNumber { get { return stored[2].Text; } set { stored[2].Text = value ?? ""; } }
		public string UsedIdentCode1 { get { return used[0].Text; } set { used[0].Text = value ?? ""; } }
		public string UsedIdentCode2 { get { return used[1].Text; } set { used[1].Text = value ?? ""; } }
		public string UsedPartNumber { get { return used[2].Text; } set { used[2].Text = value ?? ""; } }

		public ValveTerminalCodesDialog()
		{
			Text = "~MenuItemConfigureValveTerminal";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(560, 150);
			string[] labels = { "~LabelIdentCode1", "~LabelIdentCode2", "~LabelPartNumber" };
			for (int i = 0; i < 3; i++)
			{
				Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + 28 * i), AutoSize = true });
				stored[i] = new TextBox { ReadOnly = true, Location = new Point(130, 12 + 28 * i), Size = new Size(205, 20) };
				used[i] = new TextBox { Location = new Point(343, 12 + 28 * i), Size = new Size(205, 20) };
				Controls.Add(stored[i]);
				Controls.Add(used[i]);
			}
			Button configure = new Button { Text = "~ButtonConfigure", DialogResult = DialogResult.OK, Location = new Point(12, 116), Size = new Size(110, 23) };
			configure.Click += (s, e) => configureChosen = true;
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(392, 116), Size = new Size(75, 23) };
			ok.Click += (s, e) => configureChosen = false;
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(473, 116), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { configure, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			GalriVia.SharedResources.TranslateControls(this);
		}
	}
}
