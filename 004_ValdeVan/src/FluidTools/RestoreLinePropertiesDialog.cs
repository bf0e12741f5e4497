using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The question whether a newly drawn line takes the properties of the line deleted last (the drawing window asks
	/// it when the option to restore them is on): names the deleted line's designation; OK restores.
	/// </summary>
	public class RestoreLinePropertiesDialog : Form
	{
		public RestoreLinePropertiesDialog(string designation)
		{
			Text = MainFrame.AppName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 100);
			Label message = new Label { Location = new Point(12, 12), Size = new Size(336, 46), Text = GalriVia.SharedResources.TransProg("~MessageRestoreLineProperties") + " " + (designation ?? "") };
			Button ok = new Button { Text = "~ButtonYes", DialogResult = DialogResult.OK, Location = new Point(192, 66), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "~ButtonNo", DialogResult = DialogResult.Cancel, Location = new Point(273, 66), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { message, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			GalriVia.SharedResources.TranslateControls(this);
		}
	}
}
