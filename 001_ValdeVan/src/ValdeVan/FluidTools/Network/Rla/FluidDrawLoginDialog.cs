/*
 * Runs a modal login for online licensing: the user enters a license key, and the dialog sends it
 * through the injected IRlaWebAccess and decides from the returned product variants whether a
 * license is free. The constructor translates the controls, loads any stored key from the registry
 * path and enables the login button only for a well-formed key. On load, a stored key with the
 * remember box checked starts a silent login at once. A successful login sets AvailableLicenses,
 * saves or deletes the stored key and closes with OK. A failure shows the error text, an error
 * icon and, when the server sent HTML, a details button. The back button sets
 * SwitchToOfflineLicensing and closes with Cancel.
 */
using System;
using System.Drawing;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.Network.Rla
{
    public partial class FluidDrawLoginDialog : Form
    {
        /// <summary>
        /// Win32 edit-control message that sets the grey cue text shown while a text box is empty.
        /// </summary>
        private const int EM_SETCUEBANNER = 0x1501;

        /// <summary>
        /// Set by Dispose and FormClosing; the StatusIcon and ShowDetails setters check them and do
        /// nothing once either is true.
        /// </summary>
        private bool _isDisposed;
        private bool _isClosing;

        private string _registryPath;
        private IRlaWebAccess _rlaWebAccess;
        private Action<Form> _translateControls;
        private Func<string, string> _translateText;
        private string _userId;
        private Action<IWin32Window> _showDetails;
        /// <summary>
        /// Non-null only while PerformLogin is running, so the cancel button can tell an active
        /// login (cancel it) from an idle dialog (close it).
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int SendMessage(IntPtr hWnd, int msg, int wParam, string lParam);

        public bool SwitchToOfflineLicensing = false;

        public RlaCredentials LoginCredentials { get; set; } = null;
        /// <summary>
        /// Set only by a successful login; callers read it after the dialog returns OK.
        /// </summary>
        public RlaLicenses AvailableLicenses { get; private set; } = null;

        public Icon StatusIcon
        {
            // Setting the icon may happen from another thread, so the update is marshalled through
            // Invoke, and it is silently dropped when no window handle exists yet.
            set
            {
                if (_isDisposed || _isClosing)
                    return;

                try
                {
                    if (this.InvokeRequired)
                    {
                        if (this.IsHandleCreated == true)
                            this.Invoke(new Action(() =>
                            {
                                this.pictureBoxActivity.Image = value.ToBitmap();
                            }));
                    }
                    else
                    {
                        pictureBoxActivity.Image = value.ToBitmap();
                    }
                }
                catch (Exception)
                {
                    // Ignore exception
                }
            }
        }

        /// <summary>
        /// Stores the callback and shows the details button exactly when the callback is non-null;
        /// setting null hides the button again.
        /// </summary>
        public Action<IWin32Window> ShowDetails
        {
            set
            {
                if (_isDisposed || _isClosing)
                    return;

                try
                {
                    if (this.InvokeRequired)
                    {
                        if (this.IsHandleCreated == true)
                            this.Invoke(new Action(() =>
                            {
                                _showDetails = value;

                                if (_showDetails != null)
                                {
                                    buttonShowDetails.Visible = true;
                                }
                                else
                                {
                                    buttonShowDetails.Visible = false;
                                }
                            }));
                    }
                    else
                    {
                        _showDetails = value;

                        if (_showDetails != null)
                        {
                            buttonShowDetails.Visible = true;
                        }
                        else
                        {
                            buttonShowDetails.Visible = false;
                        }
                    }
                }
                catch (Exception)
                {
                    // Ignore exception
                }
            }
        }

        public FluidDrawLoginDialog(string registryPath, IRlaWebAccess rlaWebAccess, Action<Form> translateControls = null, Func<string, string>translateText = null)
        {
            InitializeComponent();

            // Translation runs first, so the app-name prefix and the "|" line-break replacement
            // below act on the translated texts.
            if (translateControls != null)
                translateControls(this);

            // Hooked before InitializeCredentials, so loading a stored key already updates the
            // login button's enabled state.
            this.textBoxLicenseKey.TextChanged += new System.EventHandler(this.CredentialsChanged);
            this.StatusIcon = SystemIcons.Information;

            _translateControls = translateControls;
            _translateText = translateText;

            this.Text = this.Text.Insert(0, rlaWebAccess.AppName + " - ");

            // By default a new line sequence will results in a filled/black \n\n in the .rc file.
            // To avoid this we use the symbol | in .rc and replace here with Environment.NewLine.
            this.labelMessage.Text = this.labelMessage.Text.Replace("|", Environment.NewLine);

            // InitializeCredentials reads from _registryPath, so both fields must be assigned
            // before it is called.
            _registryPath = registryPath;
            _rlaWebAccess = rlaWebAccess;
            InitializeCredentials();

            this.Activate();
        }

        private void SetPlaceholder(TextBox textBox, string placeholderText)
        {
            try
            {
                // The cue banner needs a real window handle; before the handle exists the call is
                // skipped, which is why Load calls this method.
                if (textBox.IsHandleCreated == true)
                    SendMessage(textBox.Handle, EM_SETCUEBANNER, 0, placeholderText);
            }
            catch (Exception)
            {
                // Ignore, if window handle already destroyed
            }
        }

        private void InitializeCredentials()
        {
            RlaCredentials credentials = new RlaCredentials();
            credentials.LoadCredentials(_registryPath);
            _userId = credentials.UserId;
            this.textBoxLicenseKey.Text = credentials.GroupPassword;
            // Checked only when a stored key exists; setting false on the default unchecked box
            // raises no CheckedChanged, so nothing is deleted here.
            this.checkBoxSavePwd.Checked = !String.IsNullOrWhiteSpace(this.textBoxLicenseKey.Text);
            this.CredentialsChanged(null, null);
        }

        private async void FluidDrawLoginDialog_Load(object sender, EventArgs e)
        {
            SetPlaceholder(this.textBoxLicenseKey, "XXXXX-XXXXX-XXXXX-XXXXX-XXXXX");
            // Auto-login only when a key was remembered and it passed the length check, and it
            // runs silent (shorter minimum wait).
            if (this.checkBoxSavePwd.Checked == true && this.buttonLogin.Enabled == true)
                await this.PerformLogin(true);
        }

        private void CredentialsChanged(object sender, EventArgs e)
        {
            try
            {
                // A valid key is 29 characters after trimming, which matches the placeholder: five
                // groups of five plus four dashes (5×5+4 = 29).
                if (textBoxLicenseKey.Text == null || String.IsNullOrEmpty(textBoxLicenseKey.Text.Trim()) || textBoxLicenseKey.Text.Trim().Length != 29)
                    this.buttonLogin.Enabled = false;
                else
                    this.buttonLogin.Enabled = true;
            }
            catch (Exception)
            {
                // Ignore
            }
        }

        private async void buttonLogin_Click(object sender, EventArgs e)
        {
            await PerformLogin(false);
        }

        private async Task PerformLogin(bool silent)
        {
            ApiResult<LicenseInfoResponse> loginResult;

            // Locks every input and swaps the message for the spinner so the user cannot change or
            // resubmit the key while the request runs.
            this.tableLayoutPanel.Enabled = false;
            this.buttonLogin.Enabled = false;
            this.buttonBack.Enabled = false;
            this.checkBoxSavePwd.Enabled = false;
            this.labelMessage.Visible = false;
            this.pictureBoxSpinner.Visible = true;
            this.StatusIcon = SystemIcons.Information;

            try
            {
                RlaCredentials credentials = new RlaCredentials()
                {
                    UserId = this._userId,
                    GroupName = "Ticket-Login",
                    GroupPassword = this.textBoxLicenseKey.Text.Trim(),
                    UserName = Environment.UserName
                };

                bool validLogin = false;

                _cancellationTokenSource = new CancellationTokenSource();

                var loginTask = _rlaWebAccess.Login(credentials, _cancellationTokenSource.Token);
                // The delay keeps the spinner on screen for at least 1.5 s (silent) or 2.5 s; if
                // the cancel button trips the shared token, the delay is cancelled, so awaiting
                // WhenAll throws once both tasks end, the catch swallows it and no result is
                // applied.
                var delayTask = Task.Delay(silent ? 1500 : 2500, _cancellationTokenSource.Token);

                await Task.WhenAll(loginTask, delayTask);
                loginResult = await loginTask;

                if (loginResult.IsSuccess)
                {
                    this.AvailableLicenses = new RlaLicenses(loginResult.Data.ProductVariants);

                    var productLicenseFD7000 = this.AvailableLicenses.GetLicenseCountFor("FD7000");
                    bool hasProductLicenseFD7000 = productLicenseFD7000.hasProduct;
                    int licenseCountFD7000 = productLicenseFD7000.licenseCount;

                    var productLicenseFDS000 = this.AvailableLicenses.GetLicenseCountFor("FDS000");
                    bool hasProductLicenseFDS000 = productLicenseFDS000.hasProduct;
                    int licenseCountFDS000 = productLicenseFDS000.licenseCount;

                    // The free counts of both variants are added, so for example 0 + 2 = 2 is a
                    // valid login even when the first variant has none free.
                    if (licenseCountFD7000 + licenseCountFDS000 > 0)
                    {
                        // Valid license, because a license exists.
                        validLogin = true;
                    }
                    else
                    {
                        // With no free count, having either variant at all means its licenses are
                        // all taken; having neither means the key carries no matching license.
                        if (hasProductLicenseFD7000 == true || hasProductLicenseFDS000 == true)
                        {
                            // No licences available, because all licences are locally or globally in use.
                            loginResult.ErrorMessage = this._translateText?.Invoke("~MessageNoFreeFluidDrawLicenses") ?? "All licenses are currently in use. Either they are locally activated or currently in use by another FluidDraw user.";
                        }
                        else
                        {
                            // The user has not FluidDraw license.
                            string errorMessage = this._translateText?.Invoke("~ErrTicketDoesNotContainFluidsimLicenses") ?? "The license key does not contain any FluidDraw licenses. Please check your license key and try again.";
                            loginResult.ErrorMessage = errorMessage.Replace("FluidSIM", "FluidDraw");
                        }
                    }
                }
                else
                {
                    // An HTML error body enables the details button, whose callback opens it in a
                    // ServerResponseViewer owned by the window passed in.
                    if (String.IsNullOrWhiteSpace(loginResult.ErrorResponseHtml) == false)
                    {
                        this.ShowDetails = new Action<IWin32Window>((parent) =>
                        {
                            using (ServerResponseViewer r = new ServerResponseViewer(loginResult.ErrorResponseHtml, this.Text, loginResult.ErrorMessage, this._translateControls, this._translateText))
                            {
                                r.ShowDialog(parent);
                            }
                        });
                    }
                }

                if (validLogin == true)
                {
                    if (this.checkBoxSavePwd.Checked == true) // Do not check loginResult.IsSuccess, because you will lost your credentials after a license is assigned to another user and you try 3 times to reactivate.
                        credentials.SaveCredentials(this._registryPath);
                    else
                        RlaCredentials.DeleteCredentials(this._registryPath);

                    // Setting DialogResult on a modal form closes it and returns OK to the caller.
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.StatusIcon = SystemIcons.Error;
                    // ErrorMessage uses the same "|" line-break convention as the resource texts.
                    this.labelMessage.Text = loginResult.ErrorMessage.Replace("|", Environment.NewLine);
                }
            }
            catch (Exception)
            {
                // Ignore, do nothing here
            }
            finally
            {
                this.labelMessage.Visible = true;
                this.pictureBoxSpinner.Visible = false;
                this.tableLayoutPanel.Enabled = true;
                this.checkBoxSavePwd.Enabled = true;
                this.buttonBack.Enabled = true;
                // Cleared so a later cancel click closes the dialog instead of cancelling a
                // finished login.
                _cancellationTokenSource = null;

                // The login button is not simply re-enabled; its state is recomputed from the
                // current key text.
                this.CredentialsChanged(null, null);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // During a login this only cancels the request and leaves the dialog open;
                // otherwise it closes with Cancel.
                if (_cancellationTokenSource != null)
                    _cancellationTokenSource.Cancel();
                else
                    DialogResult = DialogResult.Cancel;
            }
            catch (Exception)
            {
                // Ignore
            }
        }

        private void OnlineShopLoginDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            _isClosing = true;
        }

        private void OnlineShopLoginDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so these keys reach the form even while a child control has focus.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
            else if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter)
            {
                buttonLogin.PerformClick();
            }
        }

        private void buttonShowDetails_Click(object sender, EventArgs e)
        {
            try
            {
                if (_showDetails == null)
                    return;

                // Defer to avoid shadowing error
                this.Invoke(new MethodInvoker(() =>
                {
                   _showDetails(this);
                }));
            }
            catch (Exception)
            {
                // Ignore
            }
        }

        private void checkBoxSavePwd_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking deletes the stored credentials immediately, before any login attempt.
            if (!this.checkBoxSavePwd.Checked)
                RlaCredentials.DeleteCredentials(this._registryPath);
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            // The caller reads this flag to tell "go back" from a plain cancel, since both return
            // DialogResult.Cancel.
            this.SwitchToOfflineLicensing = true;
            DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            // Setting _isDisposed here makes later StatusIcon and ShowDetails assignments no-ops
            // instead of touching destroyed controls.
            if (disposing && (components != null))
            {
                _isDisposed = true;
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
