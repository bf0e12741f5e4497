/*
 * A grid of label ranges with reference label, interval start, interval end, a read-only range
 * column and a unit column of colour list-box cells. Rows cannot be added or deleted by the user.
 * EditOnEnter opens an editor as soon as a cell is entered.
 */
using System;
using System.Windows.Forms;
using System.Globalization;



namespace CompCtrls
{
    public partial class LabelRangesControl : UserControl
	{

		public static NumberFormatInfo numberformat
			= new CultureInfo("en-US", false).NumberFormat;

		//---------------------------------------------------------------
		// declaration section of member variables 

		private double currentValue = 0;
		private double externalValue = 0;
		
		private bool setupDone = false;

		private System.Windows.Forms.ComboBox editComboBox;

		public LabelRangesControl()
		{
			InitializeComponent();
		}

		private void dataGridViewRanges_CellValueChanged( object sender, DataGridViewCellEventArgs e )
		{
		}

		private void editComboBox_SelectedIndexChanged( object sender, EventArgs e )
		{
		}

		private void dataGridViewRanges_EditingControlShowing( object sender, DataGridViewEditingControlShowingEventArgs e )
		{
		}

		private void dataGridViewRanges_CellEndEdit( object sender, DataGridViewCellEventArgs e )
		{
		}

		private void dataGridViewRanges_CellEnter( object sender, DataGridViewCellEventArgs e )
		{
		}

		private void LabelRangesControl_Load( object sender, EventArgs e )
		{
			 // Only the width is synced, and only once on Load; the height keeps its designer
			 // size.
			 dataGridViewRanges.Width = this.Width ;
		}
	}
}
