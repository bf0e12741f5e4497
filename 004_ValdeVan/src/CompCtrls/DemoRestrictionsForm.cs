/*
 * Dialog showing the translated restrictions text, with each "*" starting a new indented line:
 * "a*b" becomes "a", newline, " *b".
 */
using System;
using System.Windows.Forms;
using GalriVia;

namespace CompCtrls {
    public partial class DemoRestrictionsForm:Form {
	public DemoRestrictionsForm () {
	    InitializeComponent();
	    SharedResources.TranslateControls(this);
	    textBoxRestrictions.Text = textBoxRestrictions.Text.Replace("*",Environment.NewLine + " *");
	}
    }
}
