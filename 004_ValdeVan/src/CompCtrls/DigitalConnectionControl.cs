/*
 * User control for a digital connection. Checking "via line" disables the number drop-down.
 * Unchecking it enables the drop-down again and selects its first entry if none was chosen.
 */
using System;
using System.Windows.Forms;

namespace CompCtrls {
    public partial class DigitalConnectionControl:UserControl {
	public DigitalConnectionControl () {
	    InitializeComponent();
	}
	private  void checkBoxViaLine_CheckedChanged ( object sender,EventArgs e ) {
	    this.comboBoxConnectionNumber.Enabled = (!this.checkBoxViaLine.Checked);
	    if(this.comboBoxConnectionNumber.Enabled && (this.comboBoxConnectionNumber.SelectedIndex < 0)) {
		this.comboBoxConnectionNumber.SelectedIndex = 0;
	    }
	}
    }
}
