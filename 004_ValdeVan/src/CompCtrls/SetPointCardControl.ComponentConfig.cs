/*
 * Copies the set-point card settings between a component's Config store and this control's fields.
 * Setup loads eight W values, four R values, a switching time, a mode and a count of active set
 * points. GetValues writes back only the fields that pass the same range checks the control shows
 * in red. Any exception in either method is swallowed, so a partial load or save can happen
 * silently.
 */
using System;
using GalriVia;
using System.Windows.Forms;

namespace CompCtrls
{
    public partial class SetPointCardControl
    {
		public void Setup(
			FTComponent c)
		{
			try {
				int numOfSetPoints = 0;
				c.Config.GetValue(
					"numOfSetPoints",
					out numOfSetPoints);

				double setPoint;
				for (
					int i = 0;
					i < 8;
					i++) {
					// A missing key leaves the text box as it was; the check box is still set from
					// the count.
					if (c.Config.GetValue("W" + (i + 1).ToString(), out setPoint))
						setPointTextBoxes[i].Text = String.Format(
							SharedResources.CultureInfo,
							"{0:G}",
							setPoint);
					// Setting Checked raises CheckBox_CheckedChanged, which also checks the lower
					// boxes. So a count of 3 checks W1 to W3 and clears W4 to W8.
					CheckBoxes[i].Checked = (i < numOfSetPoints);
				}

				double ramp;
				for (
					int i = 0;
					i < 4;
					i++) {
					if (c.Config.GetValue("R" + (i + 1).ToString(), out ramp))
						rampTextBoxes[i].Text = String.Format(
							SharedResources.CultureInfo,
							"{0:G}",
							ramp);
				}

				double switchingTime;
				if (c.Config.GetValue("switchingTime", out switchingTime))
					textBoxSwitchingTime.Text = String.Format(
						SharedResources.CultureInfo,
						"{0:G}",
						switchingTime);

				int mode = 1;
				c.Config.GetValue(
					"mode",
					out mode);

				// Any mode other than 1 or 2 selects the external radio button.
				if (mode == 1)
					radioButton1.Checked = true;
				else if (mode == 2)
					radioButtonAdvance.Checked = true;
				else
					radioButtonExternal.Checked = true;

				// Enables only the text boxes of checked set points and the switching time for
				// mode 1.
				this.UpdateControls();
			}
			catch {
			}
		}

		public void GetValues(
			FTComponent c)
		{
			int i;
			double d;
			
			try {
				int numOfSetPoints = 0;
				for (
					i = 0;
					i < 8;
					i++) {
					// An out-of-range or unparsable entry is skipped, so the stored value for that
					// key stays unchanged.
					if (this.ValidateValue(setPointTextBoxes[i], -10, 10, out d))
						c.Config.SetValue("W" + (i + 1).ToString(), d);
					if (CheckBoxes[i].Checked)
						numOfSetPoints = i + 1;
				}
				for (
					i = 0;
					i < 4;
					i++) {
					if (this.ValidateValue(rampTextBoxes[i], 0, 10, out d))
						c.Config.SetValue("R" + (i + 1).ToString(), d);
				}
				// An empty box parses as 0, which is below 0.01, so switching time is not saved.
				if (this.ValidateValue(textBoxSwitchingTime, 0.01, 100, out d))
					c.Config.SetValue("switchingTime", d);

				if (radioButton1.Checked)
					c.Config.SetValue("mode", 1);
				else if (radioButtonAdvance.Checked)
					c.Config.SetValue("mode", 2);
				else
					c.Config.SetValue("mode", 3);

				c.Config.SetValue("numOfSetPoints", numOfSetPoints);
			}
			catch {
			}
		}
    }
}
