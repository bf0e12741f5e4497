using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// Chooses which list or diagram the "insert list" command draws (MainFrame, without the FlexList feature): parts
	/// list (<see cref="_e21_"/>), terminal assignment diagram (<see cref="_e22_"/>), cable map (<see cref="_e23_"/>),
	/// cable list (<see cref="_e24_"/>), wiring list (<see cref="_e25_"/>) or tube list (<see cref="_e26_"/>).
	/// </summary>
	public class DrawInputDialog : Form
	{
		private readonly RadioButton[] choices = new RadioButton[6];

		public bool _e21_ { get { return choices[0].Checked; } }
		public bool _e22_ { get { return choices[1].Checked; } }
		public bool _e23_ { get { return choices[2].Checked; } }
		public bool _e24_ { get { return choices[3].Checked; } }
		public bool _e25_ { get { return choices[4].Checked; } }
		public bool _e26_ { get { return choices[5].Checked; } }

		public DrawInputDialog()
		{
			Text = "~MenuItemDrawList";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(300, 200);
			string[] texts = { "~MenuItemDrawFlexList", "~MenuItemDrawTerminalAssignmentDiagram", "~MenuItemDrawCableMap", "~MenuItemDrawCableList", "~MenuItemDrawWiringList", "~MenuItemDrawTubeList" };
			for (int i = 0; i < choices.Length; i++)
			{
				choices[i] = new RadioButton { Text = texts[i], Checked = i == 0, Location = new Point(12, 12 + 24 * i), Size = new Size(276, 20) };
				Controls.Add(choices[i]);
			}
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(132, 168), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(213, 168), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			GalriVia.SharedResources.TranslateControls(this);
		}
	}
}
