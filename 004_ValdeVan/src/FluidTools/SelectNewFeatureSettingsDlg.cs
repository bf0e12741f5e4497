using System.Drawing;
using System.Windows.Forms;

using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// Shown once after the menus of the earlier version were taken over (the start's first V7 run): the user
	/// chooses which of the new version's behaviours to keep. Unchecked ones the start switches off in the options:
	/// EnumerateLines numbering of lines in the automatic designation, AutoConnectComponents vertical automatic connection,
	/// KeepLines keeping the lines when a component is deleted.
	/// </summary>
	public class SelectNewFeatureSettingsDlg : Form
	{
		private readonly CheckBox checkEnumLines, checkAutoConnect, checkKeepLines;

		public bool EnumerateLines { get { return checkEnumLines.Checked; } }
		public bool AutoConnectComponents { get { return checkAutoConnect.Checked; } }
		public bool KeepLines { get { return checkKeepLines.Checked; } }

		public SelectNewFeatureSettingsDlg(string title)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new Size(460, 150);
			checkEnumLines = new CheckBox { Text = SharedResources.TransProg("~AutoDesignationEnumLinesV7"), Checked = true, Location = new Point(12, 12), AutoSize = true };
			checkAutoConnect = new CheckBox { Text = SharedResources.TransProg("~AutoConnectVertical"), Checked = true, Location = new Point(12, 40), AutoSize = true };
			checkKeepLines = new CheckBox { Text = SharedResources.TransProg("~KeepLinesOnDeleteComponentV7"), Checked = true, Location = new Point(12, 68), AutoSize = true };
			Button ok = new Button { Text = SharedResources.TransProg("~ButtonOK"), DialogResult = DialogResult.OK, Location = new Point(372, 112) };
			Controls.AddRange(new Control[] { checkEnumLines, checkAutoConnect, checkKeepLines, ok });
			AcceptButton = ok;
		}
	}
}
