using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// What the labels of the Grafcet elements of a page show (MainFrame, Grafcet feature): each element its own
	/// setting (<see cref="radioButton1"/>), the description (<see cref="radioButtonDescription"/>) or the designation
	/// (<see cref="radioButtonDesignation"/>). The caller checks the current mode and reads the choice after OK.
	/// </summary>
	public class GrafcetLabelsDialog : Form
	{
		public RadioButton radioButton1 = new RadioButton { Text = "~OptionIndividual", Location = new Point(12, 12), Size = new Size(256, 20) };
		public RadioButton radioButtonDescription = new RadioButton { Text = "~OptionDescription", Location = new Point(12, 36), Size = new Size(256, 20) };
		public RadioButton radioButtonDesignation = new RadioButton { Text = "~OptionDesignation", Location = new Point(12, 60), Size = new Size(256, 20) };

		public GrafcetLabelsDialog()
		{
			Text = "~MenuItemGrafcetLabels";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(280, 124);
			Button ok = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(112, 92), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(193, 92), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { radioButton1, radioButtonDescription, radioButtonDesignation, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			GalriVia.SharedResources.TranslateControls(this);
		}
	}
}
