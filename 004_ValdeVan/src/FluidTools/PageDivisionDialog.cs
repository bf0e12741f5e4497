using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// The choice when a new drawing frame brings a page division other than the page's own (MainFrame, changing the
	/// frame): <see cref="TakeFrameDivision"/> = take the frame's division; otherwise the page keeps its own.
	/// </summary>
	public class PageDivisionDialog : Form
	{
		private readonly RadioButton take = new RadioButton { Text = "~OptionTakePageDivisionOfDrawingFrame", Checked = true, Location = new Point(12, 44), Size = new Size(336, 20) };
		private readonly RadioButton keep = new RadioButton { Text = "~OptionKeepPageDivision", Location = new Point(12, 68), Size = new Size(336, 20) };

		public bool TakeFrameDivision { get { return take.Checked; } }

		public PageDivisionDialog(string app_name)
		{
			Text = app_name;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 130);
			Label message = new Label { Text = "~MessagePageDivisionDiffers", Location = new Point(12, 12), Size = new Size(336, 28) };
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(192, 98), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 98), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { message, take, keep, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			GalriVia.SharedResources.TranslateControls(this);
		}
	}
}
