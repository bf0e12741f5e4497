using System;
using System.Drawing;
using System.Windows.Forms;

using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The trial licence notice: how many days and hours the trial still runs (none left: the trial has ended, the
	/// start then closes the program).
	/// </summary>
	public class _c13a_ : Form
	{
		public _c13a_(int days, int hours)
		{
			Text = MainFrame.AppName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new Size(420, 120);

			string text;
			if (days <= 0 && hours <= 0)
				text = SharedResources.TransProg("~MessageTrialVersionExpired");
			else if (days > 0)
				text = SharedResources.TransProg("~MessageSessionExpires").Replace("#TimeSpan#", days.ToString()).Replace("#TimeUnit#", SharedResources.TransProg("~ExpiresInDays"));
			else
				text = SharedResources.TransProg("~MessageSessionExpires").Replace("#TimeSpan#", hours.ToString()).Replace("#TimeUnit#", SharedResources.TransProg("~ExpiresInHours"));
			Controls.Add(new Label { Text = text, Location = new Point(12, 12), Size = new Size(396, 60) });
			Button ok = new Button { Text = SharedResources.TransProg("~ButtonOK"), DialogResult = DialogResult.OK, Location = new Point(320, 84) };
			Controls.Add(ok);
			AcceptButton = ok;
		}
	}
}
