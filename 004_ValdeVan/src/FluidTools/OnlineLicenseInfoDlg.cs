/*
 * Shows a fixed-size dialog with the given text beside the system information icon, and a button
 * that deletes the saved credentials and then disables itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
    public partial class OnlineLicenseInfoDlg : Form
    {
        public OnlineLicenseInfoDlg(string text)
        {
            InitializeComponent();
            // Trim removes any periods at either end of the translated menu label, such as a
            // trailing ellipsis.
            this.Text = GalriVia.SharedResources.TransProg("~MenuItemLicenseInformation").Trim(".".ToCharArray());
            textBoxInfo.Text = text;
            GalriVia.SharedResources.TranslateControls(this);
        }

        private void OnlineLicenseInfoDlg_Load(object sender, EventArgs e)
        {
            pictureBox1.Image = GalriVia.OS.Win32Interop._f460f_(
                SystemIcons.Information).ToBitmap();
        }

        private void buttonDeleteCredentials_Click(object sender, EventArgs e)
        {
            // Disabling the button after the deletion prevents a second call, and focus moves to
            // OK.
            ValdeVan.FluidTools.Network.Rla.RlaCredentials.DeleteCredentials("SOFTWARE\\Contoso Tools\\FluidDraw7\\RLA");
            buttonDeleteCredentials.Enabled = false;
            ButtonOK.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
