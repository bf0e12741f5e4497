/*
 * Shows ambient temperature and atmospheric pressure rows, with a reset button that stays hidden
 * until a caller shows it.
 */
using System;
using System.Windows.Forms;
using CompCtrls;
using GalriVia;

namespace FluidTools
{
	public partial class AmbientConditionsControl : UserControl
	{
		public bool ShowResetButton
		{
			set { buttonReset.Visible = value; }
		}

		public AmbientConditionsControl()
		{
			InitializeComponent();
			buttonReset.Visible = false;
		}
		void Control_Load(object sender, EventArgs e)
		{
			// Right-aligns the button with the temperature row.
			buttonReset.Left = paramAmbientTemperature.Right - buttonReset.Width;
		}
	}
}
