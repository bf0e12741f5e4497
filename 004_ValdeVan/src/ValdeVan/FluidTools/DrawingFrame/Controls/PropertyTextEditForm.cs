/*
 * Small dialog that edits a single text value through Value. OK stays disabled while the box is
 * empty and is re-checked on every text change. Enter triggers OK only when it is enabled, and OK
 * and Cancel close the dialog by setting DialogResult.
 */
using System;
using System.Windows.Forms;

using GalriVia;

namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
    public partial class PropertyTextEditForm : Form
    {
        public string Value
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        #region ctor

        public PropertyTextEditForm()
        {
            // Controls must exist before translation and before CheckButtonOK reads the text box.
            InitializeComponent();

            SharedResources.TranslateControls(this);

            // Sets the initial OK state, since no text change has fired yet.
            CheckButtonOK();
        }

        #endregion ctor

        #region ctrl action

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;

        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion ctrl action

        #region internal methods

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            CheckButtonOK();
        }

        private void CheckButtonOK()
        {
            if (string.IsNullOrEmpty(textBox.Text))
            {
                buttonOK.Enabled = false;
            }
            else
            {
                buttonOK.Enabled = true;
            }
        }

        private void textBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Re-checks the text before acting, then calls the OK handler directly, which
                // returns DialogResult.OK.
                CheckButtonOK();
                if (buttonOK.Enabled)
                    buttonOK_Click(sender, EventArgs.Empty);
            }
        }

        #endregion internal methods
    }
}
