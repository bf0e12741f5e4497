/*
 * A modal login dialog that collects a username, password and remember flag, prefilled from
 * credentials loaded under a password ID, and hands them to a caller-supplied login callback on a
 * background worker. DoLogin moves to the parent's UI thread if needed, builds the dialog,
 * attaches the callback and shows it modally. Pressing OK disables the inputs and starts the
 * worker. The worker reads the controls through Invoke, runs the callback and stores the result in
 * m_LoggedIn. The completion handler then closes with OK, or shows an error and re-enables the
 * inputs, or cancels if the form was closed meanwhile.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace ValdeVan.FluidTools.ProductDataProvider
{
    public partial class OnlineShopLoginDialog : Form
    {
        #region Members

        /// <summary>
        /// Performs the actual login; a true result makes the dialog close with DialogResult.OK.
        /// </summary>
        internal delegate bool Login(OnlineShopCredentials onlineShopCredentials);

        /// <summary>
        /// Written on the worker thread inside DoWork and read afterwards in RunWorkerCompleted.
        /// </summary>
        private bool m_LoggedIn;
        /// <summary>
        /// Set by FormClosing so a login that finishes after the dialog was closed only sets Cancel
        /// and shows no message.
        /// </summary>
        private bool m_Closed;
        private string m_PasswordID;
        private BackgroundWorker m_LoginBackgroundWorker = new BackgroundWorker();

        #endregion

        #region Constructor

        private OnlineShopLoginDialog(string passwordID)
        {
            InitializeComponent();
            GalriVia.SharedResources.TranslateControls(this);
            m_textBoxPassword.TextChanged += new EventHandler(CredentialsChanged);
            m_textBoxUsername.TextChanged += new EventHandler(CredentialsChanged);
            m_PasswordID = passwordID;

            // Must run after the TextChanged handlers are attached so the OK button state matches
            // the prefilled text.
            FillLoginData();
            SetupBackgroundWorker();

            this.ActiveControl = m_textBoxUsername;
        }

        #endregion

        #region Methods

        private void FillLoginData()
        {
            OnlineShopCredentials onlineShopCredentials = new OnlineShopCredentials();
            onlineShopCredentials.LoadCredentials(m_PasswordID);
            m_textBoxUsername.Text = onlineShopCredentials.Username;
            m_textBoxPassword.Text = onlineShopCredentials.Password;
            m_checkBoxRememberCredentials.Checked = onlineShopCredentials.RememberCredentials;
            CredentialsChanged(null, null);
        }

        private void SetupBackgroundWorker()
        {
            m_LoginBackgroundWorker.DoWork += new DoWorkEventHandler((Object sender, DoWorkEventArgs e) =>
            {
                string username = null;
                string password = null;
                bool remember = false;

                // Controls may only be touched on the UI thread; Invoke blocks the worker until
                // the three values are copied.
                this.Invoke(new MethodInvoker(() =>
                {
                    username = m_textBoxUsername.Text.Trim();
                    password = m_textBoxPassword.Text.Trim();
                    remember = m_checkBoxRememberCredentials.Checked;
                }));
                
                // The callback runs on the worker thread, not the UI thread.
                m_LoggedIn = LoginDelegate.Invoke(new OnlineShopCredentials(username, password, remember));
            });
            m_LoginBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((Object sender, RunWorkerCompletedEventArgs e) =>
            {
                // Runs on the UI thread because the worker was created there, so controls can be
                // changed directly.
                if (!m_Closed)
                {
                    if (m_LoggedIn)
                    {
                        // Setting DialogResult on a modal form closes it and makes ShowDialog
                        // return OK.
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
                    else
                    {
                        string strCaption = GalriVia.SharedResources.TransProg("~TitleLoginToZalleviaOnlineShop");
                        string strText = GalriVia.SharedResources.TransProg("~MessageLoginFailed");
                        MessageBox.Show(this, strText, strCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        tableLayoutPanel.Enabled = true;
                        buttonOK.Enabled = true;
                        m_checkBoxRememberCredentials.Enabled = true;
                    }
                }
                else
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }
            });
        }

        private delegate DialogResult DoLoginDelegate(Control parent, string passwordID, Login loginDelegate);

        /// <summary>
        /// When called off the UI thread, it re-invokes itself synchronously on the parent's thread
        /// and returns that call's result; the dialog is disposed once ShowDialog returns.
        /// </summary>
        internal static DialogResult DoLogin(Control parent, string passwordID, Login loginDelegate)
        {
            if (parent.InvokeRequired)
            {
                var d = new DoLoginDelegate(DoLogin);
                return (DialogResult)parent.Invoke(d, parent, passwordID, loginDelegate);
            }

            using (var loginDialog = new OnlineShopLoginDialog(passwordID))
            {
                loginDialog.LoginDelegate = loginDelegate;

                return loginDialog.ShowDialog(parent);
            }
        }

        private void CredentialsChanged(object sender, EventArgs e)
        {
            try
            {
                // Whitespace-only input counts as empty, so "  " leaves OK disabled.
                bool bUsernameFilled = m_textBoxUsername.Text != null && !(String.IsNullOrEmpty(m_textBoxUsername.Text.Trim()));
                bool bPasswordFilled = m_textBoxPassword.Text != null && !(String.IsNullOrEmpty(m_textBoxPassword.Text.Trim()));

                if (bUsernameFilled && bPasswordFilled)
                {
                    buttonOK.Enabled = true;
                }
                else
                {
                    buttonOK.Enabled = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Inputs stay disabled until the worker completes. Stored credentials are deleted right
        /// away when the remember box is unchecked, whatever the login result, and any error from
        /// deleting is ignored.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            tableLayoutPanel.Enabled = false;
            buttonOK.Enabled = false;
            m_checkBoxRememberCredentials.Enabled = false;
            m_LoggedIn = false;

            m_LoginBackgroundWorker.RunWorkerAsync();

            try
            {
                if (!m_checkBoxRememberCredentials.Checked)
                {
                    OnlineShopCredentials.DeleteCredentials(m_PasswordID);
                }
            }
            catch (Exception)
            {
            }
        }

        private void OnlineShopLoginDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_Closed = true;
        }

        /// <summary>
        /// KeyPreview is on, so the form sees these keys before the focused control does.
        /// </summary>
        private void OnlineShopLoginDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // if user pressed ESC: close dialog
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
            // if user pressed enter: press ok button
            else if (e.KeyCode == Keys.Return | e.KeyCode == Keys.Enter)
            {
                this.buttonOK.PerformClick();
            }
        }



        #endregion

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Must be set before OK is clicked; DoLogin assigns it before showing the dialog.
        /// </summary>
        private Login LoginDelegate { get; set; }

        #endregion
    }
}
