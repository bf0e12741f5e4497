/*
 * A small tool window with two lever controls (designer range 0 to 100) and two read-only text
 * boxes with percent labels. Ticking the hold check box makes both text boxes editable. Each box's
 * TextChanged handler then passes that box and its matching lever to TextBoxToJoystick. The fields
 * hold circuit parameters used with the levers: a parameter/attribute pair for each force, plus
 * dead zone, gradient and maximum force. When the window loses activation, the update timer is
 * stopped and the dialog is passed to the close callback.
 */
using System;
using System.Windows.Forms;
using System.Globalization;


namespace CompCtrls
{
	// PopUp Dialog

	public partial class DoubleJoystickExternalPopUpDlg : Form
	{
		public DoubleJoystickExternalPopUpDlg()
		{
		}

		/// <summary>
		/// Using en-US with user overrides off gives '.' as the decimal separator on every machine;
		/// the field is static, so all instances share it.
		/// </summary>
		public static NumberFormatInfo numberformat
			= new CultureInfo("en-US", false).NumberFormat;

		//----------------------------------------------------
		// control dimension & position handling section 

		private System.Drawing.Point popupLocation;

		//----------------------------------------------------
		// window behavior/operation handling section 

		private System.Windows.Forms.Form parentWindow;				// reference to caller
		GalriVia.FTCircuit circ;	// reference to parent circuit

		/// <summary>
		/// Deactivate calls this without a null check, so the owner must assign it before the
		/// dialog can lose activation.
		/// </summary>
		private ClosePopUpDialogDelegate ClosePopUpDialog = null;

		//----------------------------------------------------------------
		// value handling section

		private double angleFactor = 0.015707963267948967;
		private DateTime lastUpdateTime = DateTime.Now;				// used to calculate delta t for velocity update
		private int updateInterval = 30;								// update time in ms (delta t)

		/// <summary>
		/// The signatures of SetupJoystick and UpdateJoystick each take one parameter/attribute
		/// pair, so each lever uses its own pair.
		/// </summary>
		GalriVia.FTKB.KBClass.FTParameterReal paramUserForce;  // param_user_force or freeform control value
		GalriVia.FTKB.KBClass.FTParameterReal attributeUserForce;  // attribute_user_force

		GalriVia.FTKB.KBClass.FTParameterReal paramUserForce2;  // param_user_force2 or freeform control value
		GalriVia.FTKB.KBClass.FTParameterReal attributeUserForce2;  // attribute_user_force2

		GalriVia.FTKB.KBClass.FTParameterReal paramDeadZone;  // param_user_force_dead_zone
		GalriVia.FTKB.KBClass.FTParameterReal paramGradient;  // param_user_force_gradient
		GalriVia.FTKB.KBClass.FTParameterReal paramForceMax;  // param_user_force_force_max

		private void DoubleJoystickExternalPopUpDlg_Deactivate(object sender, EventArgs e)
		{
			// The timer is stopped before the callback so that no Tick can run on a dialog that
			// has been handed off for closing.
			updateTimer.Enabled = false;

			ClosePopUpDialog(this);
		}

		private void DoubleJoystickExternalPopUpDlg_Load(object sender, EventArgs e)
		{
		}

		private void SetupJoystick( SteeringWheelCtrl._c2ba_ joystick, GalriVia.FTKB.KBClass.FTParameterReal param_user_force,
			GalriVia.FTKB.KBClass.FTParameterReal attribute_user_force )
		{
		}

		private void ctrlForce1_ValueChanged(object sender, EventArgs e)
		{
		}

		private void ctrlForce2_ValueChanged(object sender, EventArgs e)
		{
		}

		// handle the event that the automatic timer has elapsed
		private void updateTimer_Tick ( object sender, EventArgs e )
		{
		}

		private void UpdateJoystick( SteeringWheelCtrl._c2ba_ joystick, GalriVia.FTKB.KBClass.FTParameterReal param_user_force,
			GalriVia.FTKB.KBClass.FTParameterReal attribute_user_force, GalriVia.FTKB.KBClass.FTParameterReal control_value )
		{
		}

		private void checkBoxUserHold_CheckedChanged(object sender, EventArgs e)
		{
			// Checked maps to ReadOnly false, so the boxes accept typing only while hold is
			// ticked.
			textBoxForce1.ReadOnly = ( checkBoxUserHold.Checked == false );
			textBoxForce2.ReadOnly = ( checkBoxUserHold.Checked == false );
		}

		private void TextBoxToJoystick( System.Windows.Forms.TextBox textBox, SteeringWheelCtrl._c2ba_ joystick )
		{
		}

		/// <summary>
		/// TextChanged fires on any change to Text, including ones made in code, not only on
		/// typing.
		/// </summary>
		private void textBoxForce1_TextChanged(object sender, EventArgs e)
		{
			TextBoxToJoystick( textBoxForce1, ctrlForce1 );
		}

		private void textBoxForce2_TextChanged(object sender, EventArgs e)
		{
			TextBoxToJoystick( textBoxForce2, ctrlForce2 );
		}
	}
}
