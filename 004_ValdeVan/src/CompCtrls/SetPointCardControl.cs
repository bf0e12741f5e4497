/*
 * A user control for editing up to eight W set points (-10..10), four R ramps (0..10) and a
 * switching time (0.01..100). Check boxes choose how many set points are active, and the first
 * radio button chooses the mode. Every text change revalidates all fields and colours invalid ones
 * red.
 */
using System;
using System.Windows.Forms;
using GalriVia;
using System.Drawing;
namespace CompCtrls
{
    public partial class SetPointCardControl : UserControl
    {
		public SetPointCardControl()
		{
			InitializeComponent();
			// Index i in these arrays matches key W(i+1) or R(i+1) in the config.
			CheckBoxes = new CheckBox[] { checkBoxW1, checkBoxW2, checkBoxW3, checkBoxW4, checkBoxW5, checkBoxW6, checkBoxW7, checkBoxW8 };
			setPointTextBoxes = new TextBox[] { textBoxW1, textBoxW2, textBoxW3, textBoxW4, textBoxW5, textBoxW6, textBoxW7, textBoxW8 };
			rampTextBoxes = new TextBox[] { textBoxR1, textBoxR2, textBoxR3, textBoxR4 };
		}

		#region Private fields and methods

		TextBox[] setPointTextBoxes;
		TextBox[] rampTextBoxes;
		CheckBox[] CheckBoxes;
		void CheckBox_CheckedChanged(
			object sender,
			EventArgs e)
		{
			try {
				CheckBox cbx = (CheckBox)sender;
				for (
					int i = 0;
					i < 8;
					i++) {
					// Keeps the checked boxes a contiguous prefix. Checking W4 checks W1 to W3,
					// and unchecking W2 unchecks W3 to W8. Each assignment re-enters this handler.
					if (CheckBoxes[i] == cbx) {
						if (cbx.Checked == true) {
							for (
								int j = i - 1;
								j >= 0;
								j--) {
								CheckBoxes[j].Checked = true;
							}
						}
						else {
							for (
								int j = i + 1;
								j < 8;
								j++) {
								CheckBoxes[j].Checked = false;
							}
						}
						break;
					}
				}
				this.UpdateControls();
			}
			catch {
			}
		}

		private void UpdateControls()
		{
			try {
				for (
					int i = 0;
					i < 8;
					i++) {
					setPointTextBoxes[i].Enabled = CheckBoxes[i].Checked;
				}
				// Only radioButton1 is wired to radioButton_CheckedChanged. Because the radio
				// buttons share a group, leaving mode 1 also fires it.
				textBoxSwitchingTime.Enabled = radioButton1.Checked;
			}
			catch {
			}
		}

		bool ValidateValue(
			TextBox textBox,
			double min,
			double max,
			out double val)
		{
			val = 0;
			try {
				// An empty box counts as 0 and is range-checked like any typed value.
				if (textBox.Text.Length < 1)
					val = 0;
				else
					val = double.Parse(textBox.Text.Replace(',', '.'), GalriVia.SharedResources.CultureInfo);
				if (((val < min) || (val > max))) {

					textBox.ForeColor = Color.Red;
					return false;
				}
				else {
					textBox.ForeColor = Control.DefaultForeColor;
					return true;
				}
			}
			catch {
				// Parse errors turn the box red and return false, the same as out-of-range values.
				textBox.ForeColor = Color.Red;
			}
			return false;
		}

		private void TextBox_TextChanged(
			object sender,
			EventArgs e)
		{
			double x;
			double val;
			foreach (TextBox textBox in this.setPointTextBoxes) {
				ValidateValue(textBox, -10, 10, out x);
			}
			foreach (TextBox textBox in this.rampTextBoxes) {
				ValidateValue(textBox, 0, 10, out val);
			}
			this.ValidateValue(
				this.textBoxSwitchingTime,
				0.01,
				100,
				out val);
		}

		private void radioButton_CheckedChanged(
			object sender,
			EventArgs e)
		{
			this.UpdateControls();
		}
		#endregion Private fields and methods
	}
}
