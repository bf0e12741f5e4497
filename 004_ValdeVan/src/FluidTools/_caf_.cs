using System;
using System.Drawing;
using System.Windows.Forms;

using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The subscription licence notice the start shows when the subscription could not be renewed: days &lt; 0 means
	/// no licence was found, otherwise the days left. Its answers are the start's: Retry renews the subscription
	/// (through the licence runtime, which must grant it), Ignore starts the online activation, OK starts without a
	/// licence (only offered when none was found) and Abort ends the program.
	/// </summary>
	public class _caf_ : Form
	{
		public _caf_(MainFrame parent, int days)
		{
			Text = MainFrame.AppName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new Size(520, 170);

			string text;
			if (days < 0)
				text = SharedResources.TransProg("~MessageNoLicenseConnectorWarning");
			else if (days < 1)
				text = SharedResources.TransProg("~SubscriptionExpiresToday");
			else if (days < 2)
				text = SharedResources.TransProg("~SubscriptionExpiresTomorrow");
			else
				text = SharedResources.TransProg("~DaysRemainingForSubscription").Replace("#", days.ToString());
			text += Environment.NewLine + Environment.NewLine + SharedResources.TransProg("~InternetRequiredForSubscriptionRenewal");
			Controls.Add(new Label { Text = text, Location = new Point(12, 12), Size = new Size(496, 100) });

			FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 40, Padding = new Padding(6) };
			buttons.Controls.Add(new Button { Text = SharedResources.TransProg("~ButtonCancel"), DialogResult = DialogResult.Abort, AutoSize = true });
			if (days < 0)
				buttons.Controls.Add(new Button { Text = SharedResources.TransProg("~ButtonStartWithoutLicense"), DialogResult = DialogResult.OK, AutoSize = true });
			buttons.Controls.Add(new Button { Text = SharedResources.TransProg("~ButtonOnlineActivation"), DialogResult = DialogResult.Ignore, AutoSize = true });
			buttons.Controls.Add(new Button { Text = SharedResources.TransProg("~ButtonRenewSubscription"), DialogResult = DialogResult.Retry, AutoSize = true });
			Controls.Add(buttons);
		}
	}
}
