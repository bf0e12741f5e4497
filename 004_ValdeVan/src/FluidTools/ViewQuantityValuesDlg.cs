/*
 * Dialog form whose controls come from InitializeComponent; the Help button and the form's
 * HelpButtonClicked event both open the same help topic through buttonHelp_Click.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FluidTools
{
  public partial class ViewQuantityValuesDlg : Form
  {
    public ViewQuantityValuesDlg()
    {
      InitializeComponent();
    }

    private void ViewQuantityValuesDlg_Load(object sender, EventArgs e)
    {
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
    }

    private void buttonHelp_Click(object sender, EventArgs e)
    {
      GalriVia.SharedResources.OpenHelp(this, "DLG-HELP-VIEW-PARAMETERS");
    }

    private void ViewQuantityValuesDlg_HelpButtonClicked(object sender, CancelEventArgs e)
    {
      // Cancelling suppresses the default context-help cursor mode, so only the help topic opens.
      e.Cancel = true;
      buttonHelp_Click(sender, new EventArgs());
    }
    private void groupBoxElectricalConnector_Enter(object sender, EventArgs e)
    {
    }
  }
}
