using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The small window that shows the download of a program update (MainFrame, while the updater reports progress):
	/// a text (<see cref="label1"/>) and the progress (<see cref="progressBar"/>), which the main window sets, and a
	/// cancel button: <see cref="cancel"/> tells the main window at its next progress report to stop the download.
	/// </summary>
	public class UpdateProgressToolWnd : Form
	{
		public Label label1 = new Label { Location = new Point(8, 8), Size = new Size(264, 18), AutoEllipsis = true };
		public ProgressBar progressBar = new ProgressBar { Location = new Point(8, 30), Size = new Size(184, 16), Minimum = 0, Maximum = 100 };
		public bool cancel;

		public UpdateProgressToolWnd(string text)
		{
			Text = text;
			label1.Text = text;
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			ClientSize = new Size(280, 54);
			Button stop = new Button { Text = GalriVia.SharedResources.TransProg("~ButtonCancel"), Location = new Point(198, 27), Size = new Size(74, 22) };
			stop.Click += (s, e) => { cancel = true; stop.Enabled = false; };
			Controls.AddRange(new Control[] { label1, progressBar, stop });
		}
	}
}
