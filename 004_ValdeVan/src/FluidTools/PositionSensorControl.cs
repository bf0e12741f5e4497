/*
 * Pairs a position sensor diagram with a sensor combo box, and the combo box text drives the
 * display check box.
 */
using System;
using System.Windows.Forms;
using CompCtrls;
using GalriVia;


namespace FluidTools
{
	public partial class PositionSensorControl : UserControl
	{
		public PositionSensorControl()
		{
			InitializeComponent();
		}
		void ComboBoxSensor_SelectedIndexChanged(object sender, EventArgs e)
		{

		}
		void ComboBoxSensor_TextChanged(object sender, EventArgs e)
		{
			// Any non-empty text ticks the box, and clearing the text unticks it.
			if (!String.IsNullOrEmpty(comboBoxSensor.Text))
				checkBoxDisplay.Checked = true;
			else
				checkBoxDisplay.Checked = false;
		}
		void Control_Load(object sender, EventArgs e)
		{
			diagramControl.Width = this.Width;
		}
	}
}
