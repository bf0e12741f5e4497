using System;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.Network
{
    /// <summary>
    /// Asks for the user name and password the proxy wants, and whether to remember them.
    /// </summary>
    internal class ProxyCredentialsDlg : Form
    {
        internal readonly TextBox textBoxUsername = new TextBox { Dock = DockStyle.Top };
        internal readonly TextBox textBoxPassword = new TextBox { Dock = DockStyle.Top, UseSystemPasswordChar = true };
        internal readonly CheckBox checkBoxSavePwd = new CheckBox { Dock = DockStyle.Top, Text = "~SavePassword" };
        private readonly Label labelUsername = new Label { Dock = DockStyle.Top, Text = "~UserName" };
        private readonly Label labelPassword = new Label { Dock = DockStyle.Top, Text = "~Password" };
        private readonly Button buttonOK = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        private readonly Button buttonCancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        public ProxyCredentialsDlg()
        {
            Text = "~ProxyAuthentication";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(320, 150);
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(buttonOK);
            buttons.Controls.Add(buttonCancel);
            Controls.Add(checkBoxSavePwd);
            Controls.Add(textBoxPassword);
            Controls.Add(labelPassword);
            Controls.Add(textBoxUsername);
            Controls.Add(labelUsername);
            Controls.Add(buttons);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Replaces the "~" text ids of the dialog by their translations.
        /// </summary>
        public void Translate(Func<string, string> translateTildeText)
        {
            if (translateTildeText == null) return;
            Text = translateTildeText(Text);
            foreach (Control control in new Control[] { checkBoxSavePwd, labelUsername, labelPassword, buttonOK, buttonCancel })
            {
                control.Text = translateTildeText(control.Text);
            }
        }
    }
}
