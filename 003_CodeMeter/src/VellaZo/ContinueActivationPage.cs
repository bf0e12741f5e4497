/*
 * Runs the last step of a license activation on a license server and shows its progress. The page
 * reads the chosen license, server and container from static fields on WizardFrame.
 * NextButton_Click first checks the server's runtime version, then starts confirmationWorker,
 * whose DoWork runs ContinueActivation off the UI thread. Each step is reported through
 * ReportProgress with the shared ActivationProgressData; ProgressChanged turns it into label
 * colours, and RunWorkerCompleted unlocks the buttons and shows any error. The previous, next and
 * quit handlers do nothing while that worker is busy, and VisibleChanged resets the page whenever
 * it is shown or hidden.
 */
using System;
using System.Windows.Forms;


namespace VellaZo
{
    /// <summary>
    /// Uses headerLabel, infoLabel, helpId, mainPanel and the footer buttons from the base
    /// WizardPage. Every input comes from WizardFrame's static state, and VisibleChanged fills in
    /// nothing unless WizardFrame.currentLicense and its container are set.
    /// </summary>
    public class ContinueActivationPage : WizardPage
    {
        /// <summary>
        /// One object is reused for every run. It goes to the worker as its argument, comes back in
        /// each ProgressChanged call and ends up as the worker's Result, so its state and errorCode
        /// always hold the latest step.
        /// </summary>
        public WizardFrame.ActivationProgressData activationProgressData;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Label serialLabel;
        private System.Windows.Forms.Label containerTitelLabel;
        private System.Windows.Forms.ProgressBar progressBar;
        public System.Windows.Forms.Label serverNameLabel;
        private System.Windows.Forms.Label serverTitelLabel;
        private System.Windows.Forms.Label progressLabel;
        public System.Windows.Forms.Label sendReceiptLabel;
        public System.Windows.Forms.Label importRauLabel;
        public System.Windows.Forms.Label getRauLabel;
        private System.Windows.Forms.Label licensesToActivateTitleLabel;
        public System.Windows.Forms.Label licenseCountLabel;
        public System.Windows.Forms.Label licenseNameLabel;
        private System.Windows.Forms.Label licenseNameTitleLabel;
        /// <summary>
        /// Runs ContinueActivation. It must report progress, which InitializeComponent enables;
        /// without that, ReportProgress throws InvalidOperationException.
        /// </summary>
        private System.ComponentModel.BackgroundWorker confirmationWorker;
        /// <summary>
        /// Only looks up a runtime download URL after the version check on the server has failed.
        /// It has no progress reporting.
        /// </summary>
        private System.ComponentModel.BackgroundWorker getAttributeValueFromServerWorker;

        /// <summary>
        /// The texts are translation keys, replaced with real text by WizardFrame.GetTranslation
        /// elsewhere. activationProgressData is created before InitializeComponent, so it exists
        /// before any handler is wired.
        /// </summary>
        public ContinueActivationPage()
        {
            headerLabel.Text = "~ContinueActivation";
            infoLabel.Text = "~ContinueActivationInfoText";
            helpId = "license-activation";
            activationProgressData = new WizardFrame.ActivationProgressData();
            InitializeComponent();
        }

        /// <summary>
        /// The visibility of nextButton tells the two modes apart. While it is visible, no
        /// activation has started and the base class goes back one page. Once an activation has
        /// hidden it, "back" returns to the welcome page with autoNext set, and the button texts
        /// are restored for the next time the page is shown.
        /// </summary>
        protected override void previousButton_Click(object sender, EventArgs e)
        {
            WizardFrame.isNavigationDirNext = false;
            if (nextButton.Visible && confirmationWorker.IsBusy == false)
            {
                base.previousButton_Click(sender, e);
            }
            else if (!nextButton.Visible && confirmationWorker.IsBusy == false)
            {
                WizardFrame.welcomePage.autoNext = true;
                WizardFrame.welcomePage.Show();
                this.Hide();

                previousButton.Text = WizardFrame.GetTranslation("~ButtonPrevious");
                nextButton.Visible = false;
                nextButton.Text = WizardFrame.GetTranslation("~ButtonNext");
            }
        }

        /// <summary>
        /// Nothing happens while an activation runs or after one has hidden nextButton. Exceptions
        /// from the checks or from starting the worker are caught here, so the UI keeps whatever
        /// state it had reached.
        /// </summary>
        protected override void NextButton_Click(object sender, EventArgs e)
        {
            try
            {
                WizardFrame.isNavigationDirNext = true;
                if (!confirmationWorker.IsBusy && nextButton.Visible)
                {
                    // A null currentServer passes a null address to the version check. If the
                    // check fails, the user may choose to look up the runtime URL; in either case
                    // the activation does not start.
                    if (!WizardFrame.IsMinimumCodemeterRuntimeInstalled_(WizardFrame.currentServer?.ipAddress))
                    {
                        string message = WizardFrame.GetTranslation("~WrongCodemeterRuntimeVersionOnServer");
                        string caption = WizardFrame.GetTranslation("~LicenseActivationWizard");
                        DialogResult dialogResult = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        // getAttributeValueFromServerWorker_RunWorkerCompleted hides the progress
                        // bar again and re-enables nextButton.
                        if (dialogResult == DialogResult.Yes && !getAttributeValueFromServerWorker.IsBusy)
                        {
                            nextButton.Enabled = false;
                            progressBar.Visible = true;
                            progressBar.Enabled = true;
                            getAttributeValueFromServerWorker.RunWorkerAsync();
                        }
                        return;
                    }

                    // Locks navigation before starting the worker. RunWorkerCompleted later
                    // re-enables quit and shows previous, but nextButton stays hidden until
                    // VisibleChanged runs again. Because of that, the next previous click takes
                    // the welcome-page branch.
                    quitButton.Enabled = false;
                    nextButton.Visible = false;
                    previousButton.Visible = false;
                    previousButton.Text = WizardFrame.GetTranslation("~ButtonBackToLicenseOverview");

                    progressLabel.Visible = true;
                    progressBar.Visible = true;
                    progressBar.Enabled = true;
                    getRauLabel.Visible = true;
                    importRauLabel.Visible = true;
                    sendReceiptLabel.Visible = true;

                    // start worker.
                    activationProgressData.container = WizardFrame.currentContainer;
                    // The container is copied into the shared data so that ProgressChanged can
                    // show its serial.
                    confirmationWorker.RunWorkerAsync(activationProgressData);
                }
            } catch 
            {}           
        }

        protected override void quitButton_Click(object sender, EventArgs e)
        {
            if (!confirmationWorker.IsBusy)
            {
                base.quitButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Runs on the worker thread. The outcome travels in data.errorCode, not only in the return
        /// value, because DoWork ignores the bool. It first picks a firm code that the server
        /// container supports. Then it activates the licenses one by one, each in four steps:
        /// download an update, import it, read a receipt, and confirm that receipt to the web API.
        /// Every step is announced through ReportProgress.
        /// </summary>
        private bool ContinueActivation(System.ComponentModel.BackgroundWorker worker, WizardFrame.ActivationProgressData data)
        {
            CmApi.AggregatedLicenses chosenLicense = WizardFrame.currentLicense;       // currentLicense contains a list of licenses with the same name. 
            string containerOnServer = WizardFrame.currentLicense.container;
            if(chosenLicense == null || containerOnServer == null)
            {
                data.errorCode = WizardFrame.ErrorCode.UnknownError;
                return false;
            }

            string serverNetworkName = WizardFrame.currentServer?.ipAddress;

            // choose first compatible container type / firm code.
            uint containerType = 0;
            // Takes the first index whose container check returns a value of 0 or more. For
            // example, with three container types where index 0 gives a negative result and index
            // 1 gives 0, containerType ends up as GetFirmCode(1). After a failing index the value
            // is reset to 0, so 0 after the loop means no match. That includes NumOfContainerTypes
            // being 0.
            for (int i = 0; i < chosenLicense.NumOfContainerTypes; i++)
            {
                containerType = chosenLicense.GetFirmCode(i);
                string cmActID = chosenLicense.GetCmActId(i);
                if((CmApi.CodeMeterWrapper.IsCmActContainer(serverNetworkName, containerOnServer, containerType, out _)) >= 0)
                {
                    break;
                }
                containerType = 0;
            }
            if(containerType == 0)
            {
                data.errorCode = WizardFrame.ErrorCode.NoCompatibleContainerFound;
                return false;
            }

            // loop over all the chosen licenses
            string receiptAsRac = null;
            string licenseUpdateAsRau = null;
            CmApi.ErrorCode cmApiErrorCode = CmApi.ErrorCode.None;
            string containerUsed = containerOnServer;
            bool isSomethingActivated = false;

            // Each pass handles ticketIdAndLicenseIdList[j] alone. With LicenseCount 0 the loop
            // does not run and the method reports Ok although nothing was activated.
            for(int j = 0; j < chosenLicense.LicenseCount; j++)
            {
                data.state = WizardFrame.ActivationState.GetRauFromServerWait;
                worker.ReportProgress(0, data);

                System.Collections.Generic.List<string> ticketList = new System.Collections.Generic.List<string>();
                ticketList.Add(chosenLicense.ticketIdAndLicenseIdList[j].ticketId);
                // The web calls are awaited with Wait, which blocks only the worker thread. Any
                // exception from the task reaches DoWork's catch and becomes UnknownError.
                System.Threading.Tasks.Task<CmApi.CmApiResult<string>> getQuotaTask = CmApi.CmWebApi.GetLicenseUpdateAgain(WizardFrame.apiService, ticketList, containerOnServer);
                getQuotaTask.Wait();
                CmApi.CmApiResult<string> getQuotaResult = getQuotaTask.Result;
                if(getQuotaResult.IsSuccess)
                {
                    cmApiErrorCode = CmApi.ErrorCode.None;
                    licenseUpdateAsRau = getQuotaResult.Data;
                }
                else 
                {
                    cmApiErrorCode = getQuotaResult.ErrorCode;
                    licenseUpdateAsRau = null;
                }

                // A failed download only counts as an error on the first license. For example,
                // with LicenseCount 3, if licenses 0 and 1 are confirmed and the download for
                // license 2 fails, the state becomes NothingToDo, the loop ends and the result is
                // Ok. A failure on license 0 ends with CannotDownloadRau.
                if(cmApiErrorCode != CmApi.ErrorCode.None || licenseUpdateAsRau == null)
                {
                    if (isSomethingActivated)       // no more license ticket, but at least one ticket was activated
                    {
                        data.state = WizardFrame.ActivationState.NothingToDo;
                        worker.ReportProgress(0, data);
                        break;
                    }

                    data.errorCode = WizardFrame.ErrorCode.CannotDownloadRau;
                    return false;
                }

                data.state = WizardFrame.ActivationState.ImportRauWait;
                worker.ReportProgress(0, data);
                // ImportUpdate overwrites containerOnServer through its out parameter. On success
                // the new value is kept in containerUsed; on failure the last known container is
                // restored and the steps go on.
                if(CmApi.CodeMeterWrapper.ImportUpdate(serverNetworkName, licenseUpdateAsRau, out containerOnServer))
                {
                    containerUsed = containerOnServer;
                }
                else
                {
                    containerOnServer = containerUsed; // same as before, try to continue.
                }

                data.state = WizardFrame.ActivationState.SendReceiptWait;
                worker.ReportProgress(0, data);
                // The receipt is read with the firm code chosen above, from the container the
                // import reported.
                receiptAsRac = CmApi.CodeMeterWrapper.GetRemoteContext(serverNetworkName, containerOnServer, containerType);
                if(receiptAsRac == null)
                {
                    data.errorCode = WizardFrame.ErrorCode.CannotReadReceiptAsRac;
                    return false;
                }

                System.Threading.Tasks.Task<CmApi.CmApiResult<bool>> activateQuotaTask = CmApi.CmWebApi.ConfirmLicenseUpdate(WizardFrame.apiService, ticketList, containerOnServer, receiptAsRac);
                activateQuotaTask.Wait();
                CmApi.CmApiResult<bool> activateQuotaResult = activateQuotaTask.Result;
                if(activateQuotaResult.IsSuccess)
                {
                    cmApiErrorCode = CmApi.ErrorCode.None;
                }
                else
                {
                    cmApiErrorCode = activateQuotaResult.ErrorCode;
                }

                // Only a confirmed receipt sets isSomethingActivated. That flag decides whether a
                // later download failure ends the loop quietly or as an error.
                if(cmApiErrorCode == CmApi.ErrorCode.None)
                {
                    isSomethingActivated = true;
                }
                else 
                {
                    data.errorCode = WizardFrame.ErrorCode.CannotUploadReceiptAsRac;
                    return false;
                }

                data.state = WizardFrame.ActivationState.SendReceiptConfirm;
                worker.ReportProgress(0, data);

            } // licenses loop

            data.errorCode = WizardFrame.ErrorCode.Ok;
            return true;
        }
        /// <summary>
        /// Returns without setting e.Result when the sender is not a BackgroundWorker, the argument
        /// is missing or no license is chosen. In those cases RunWorkerCompleted finds no data and
        /// shows no dialog.
        /// </summary>
        private void continueActivationWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
            if (worker == null)
            {
                return;
            }

            WizardFrame.ActivationProgressData data = e.Argument as WizardFrame.ActivationProgressData;
            if (data == null)
            {
                return;
            }

            // errorCode is reset because the same data object is reused from any earlier run.
            data.errorCode = WizardFrame.ErrorCode.Ok;

            if (WizardFrame.currentLicense == null)
            {
                return;
            }

            try
            {
                ContinueActivation(worker, data);
            }
            catch (Exception)
            {
                data.errorCode = WizardFrame.ErrorCode.UnknownError;
            }
            
            e.Result = data;
        }

        /// <summary>
        /// Raised on the UI thread. The three step labels are coloured in order: the control colour
        /// means not started, yellow means in progress and LawnGreen means done. Any state not
        /// listed, such as NothingToDo, marks all three steps done. Errors, for example a null
        /// container, are caught and leave the labels unchanged.
        /// </summary>
        private void continueActivationWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            WizardFrame.ActivationProgressData data = e.UserState as WizardFrame.ActivationProgressData;
            if (data == null)
            {
                return;
            }
            try
            {
                if (!string.IsNullOrEmpty(data.container.serial))
                {
                    containerTitelLabel.Visible = true;
                    serialLabel.Visible = true;
                    serialLabel.Text = data.container.serial;
                }

                if (data.state == WizardFrame.ActivationState.GetRauFromServerWait)
                {
                    getRauLabel.Enabled = true;
                    importRauLabel.Enabled = false;
                    sendReceiptLabel.Enabled = false;

                    getRauLabel.BackColor = System.Drawing.Color.Yellow;
                    importRauLabel.BackColor = System.Drawing.SystemColors.Control;
                    sendReceiptLabel.BackColor = System.Drawing.SystemColors.Control;
                }
                else if (data.state == WizardFrame.ActivationState.ImportRauWait)
                {
                    getRauLabel.BackColor = System.Drawing.Color.LawnGreen;
                    importRauLabel.Enabled = true;
                    importRauLabel.BackColor = System.Drawing.Color.Yellow;
                }
                else if (data.state == WizardFrame.ActivationState.SendReceiptWait)
                {
                    importRauLabel.BackColor = System.Drawing.Color.LawnGreen;
                    sendReceiptLabel.Enabled = true;
                    sendReceiptLabel.BackColor = System.Drawing.Color.Yellow;
                }
                else if (data.state == WizardFrame.ActivationState.SendReceiptConfirm)
                {
                    sendReceiptLabel.BackColor = System.Drawing.Color.LawnGreen;
                }
                else
                {
                    getRauLabel.Enabled = true;
                    getRauLabel.BackColor = System.Drawing.Color.LawnGreen;
                    importRauLabel.Enabled = true;
                    importRauLabel.BackColor = System.Drawing.Color.LawnGreen;
                    sendReceiptLabel.Enabled = true;
                    sendReceiptLabel.BackColor = System.Drawing.Color.LawnGreen;
                }
            } 
            catch { }           
        }

        /// <summary>
        /// Runs after every run, failed or not. It unlocks quit and shows previous, whose text now
        /// leads back to the license overview. A null Result or an Ok code shows no dialog.
        /// </summary>
        private void continueActivationWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.progressBar.Visible = false;
            this.progressBar.Enabled = false;
            this.quitButton.Enabled = true;
            this.previousButton.Visible = true;

            WizardFrame.ActivationProgressData data = e.Result as WizardFrame.ActivationProgressData;
            if(data != null && data.errorCode != WizardFrame.ErrorCode.Ok)
            {
                WizardFrame.showErrorDialog(data.errorCode);
            }
        }

        /// <summary>
        /// Wired to this page's own VisibleChanged, so the sender is the page. Texts are translated
        /// only when the page becomes visible, but the data labels are filled and the progress
        /// labels are reset on both show and hide. That way every showing starts with hidden,
        /// uncoloured steps and a visible nextButton.
        /// </summary>
        private void ConfirmActivationPage_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (WizardFrame.currentLicense == null || WizardFrame.currentLicense.container == null)
                {
                    return;
                }
                Form frm = sender as Form;
                if (frm != null && frm.Visible == true)
                {
                    licenseNameTitleLabel.Text = WizardFrame.GetTranslation("~FrmTxtName");
                    licensesToActivateTitleLabel.Text = WizardFrame.GetTranslation("~TitleNumberOfLicensesToBeActivated");
                    serverTitelLabel.Text = WizardFrame.GetTranslation("~TableColumnLicenseServer");
                    containerTitelLabel.Text = WizardFrame.GetTranslation("~CodemeterContainer");
                    nextButton.Text = WizardFrame.GetTranslation("~ContinueActivation");
                    progressLabel.Text = WizardFrame.GetTranslation("~ActivationProgress");
                    getRauLabel.Text = WizardFrame.GetTranslation("~ReceiveLicenseFromLicenseProvider");
                    importRauLabel.Text = WizardFrame.GetTranslation("~ImportLicenseIntoContainer");
                    sendReceiptLabel.Text = WizardFrame.GetTranslation("~SendReceipt");
                }

                this.quitButton.Enabled = true;
                this.previousButton.Visible = true;
                this.nextButton.Visible = true;

                licenseNameLabel.Text = WizardFrame.currentLicense.name;
                licenseCountLabel.Text = WizardFrame.numOfChosenLics.ToString();
                // A null currentServer means the local computer.
                serverNameLabel.Text = WizardFrame.currentServer == null? WizardFrame.GetLocalComputerString(): WizardFrame.currentServer.ToString();
                containerTitelLabel.Visible = true;
                serialLabel.Visible = true;
                serialLabel.Text = WizardFrame.currentContainer.serial;

                this.progressLabel.Visible = false;
                this.progressBar.Visible = false;
                this.progressBar.Enabled = false;
                this.getRauLabel.Visible = false;
                this.importRauLabel.Visible = false;
                this.sendReceiptLabel.Visible = false;

                this.getRauLabel.Enabled = false;
                this.importRauLabel.Enabled = false;
                this.sendReceiptLabel.Enabled = false;
                this.getRauLabel.BackColor = System.Drawing.SystemColors.Control;
                this.importRauLabel.BackColor = System.Drawing.SystemColors.Control;
                this.sendReceiptLabel.BackColor = System.Drawing.SystemColors.Control;
            } 
            catch { }            
        }

        /// <summary>
        /// WizardFrame.FindCodemeterRuntimeUrl is expected to leave its result in
        /// WizardFrame.codemeterRuntimeUrl, which the completion handler reads.
        /// </summary>
        private void getAttributeValueFromServerWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            WizardFrame.FindCodemeterRuntimeUrl();
        }

        /// <summary>
        /// A blank URL is reported as an unreachable license server. Otherwise Process.Start is
        /// given the URL so that it opens outside the wizard.
        /// </summary>
        private void getAttributeValueFromServerWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            progressBar.Visible = false;
            progressBar.Enabled = false;
            nextButton.Enabled = true;

            if (String.IsNullOrWhiteSpace(WizardFrame.codemeterRuntimeUrl))
            {
                string message = WizardFrame.GetTranslation("~MessageCannotAccessLicenseServer");
                string caption = WizardFrame.GetTranslation("~LicenseActivationWizard");
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                _ = MessageBox.Show(message, caption, buttons, MessageBoxIcon.Error);
            }
            else
            {
                System.Diagnostics.Process.Start(WizardFrame.codemeterRuntimeUrl);
            }
        }

        /// <summary>
        /// Standard designer disposal. The components container is only disposed when disposing is
        /// true, before the base page releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the labels in mainPanel and wires both workers and VisibleChanged. The asterisked
        /// texts are design-time placeholders that VisibleChanged replaces. The marquee progress
        /// bar shows no percentage, which is why ContinueActivation always reports 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.serialLabel = new System.Windows.Forms.Label();
            this.containerTitelLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.serverNameLabel = new System.Windows.Forms.Label();
            this.serverTitelLabel = new System.Windows.Forms.Label();
            this.progressLabel = new System.Windows.Forms.Label();
            this.sendReceiptLabel = new System.Windows.Forms.Label();
            this.importRauLabel = new System.Windows.Forms.Label();
            this.getRauLabel = new System.Windows.Forms.Label();
            this.licensesToActivateTitleLabel = new System.Windows.Forms.Label();
            this.licenseCountLabel = new System.Windows.Forms.Label();
            this.licenseNameLabel = new System.Windows.Forms.Label();
            this.licenseNameTitleLabel = new System.Windows.Forms.Label();
            this.confirmationWorker = new System.ComponentModel.BackgroundWorker();
            this.getAttributeValueFromServerWorker = new System.ComponentModel.BackgroundWorker();
            this.header.SuspendLayout();
            this.footer.SuspendLayout();
            this.infoPanel.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.serialLabel);
            this.mainPanel.Controls.Add(this.containerTitelLabel);
            this.mainPanel.Controls.Add(this.progressBar);
            this.mainPanel.Controls.Add(this.serverNameLabel);
            this.mainPanel.Controls.Add(this.serverTitelLabel);
            this.mainPanel.Controls.Add(this.progressLabel);
            this.mainPanel.Controls.Add(this.sendReceiptLabel);
            this.mainPanel.Controls.Add(this.importRauLabel);
            this.mainPanel.Controls.Add(this.getRauLabel);
            this.mainPanel.Controls.Add(this.licensesToActivateTitleLabel);
            this.mainPanel.Controls.Add(this.licenseCountLabel);
            this.mainPanel.Controls.Add(this.licenseNameLabel);
            this.mainPanel.Controls.Add(this.licenseNameTitleLabel);
            // 
            // previousButton
            // 
            this.previousButton.Text = "~ButtonPrevious";
            // 
            // serialLabel
            // 
            this.serialLabel.AutoSize = true;
            this.serialLabel.Location = new System.Drawing.Point(225, 104);
            this.serialLabel.Name = "serialLabel";
            this.serialLabel.Size = new System.Drawing.Size(69, 13);
            this.serialLabel.TabIndex = 34;
            this.serialLabel.Text = "*1-1234567 *";
            this.serialLabel.Visible = false;
            // 
            // containerTitelLabel
            // 
            this.containerTitelLabel.AutoSize = true;
            this.containerTitelLabel.Location = new System.Drawing.Point(14, 104);
            this.containerTitelLabel.Name = "containerTitelLabel";
            this.containerTitelLabel.Size = new System.Drawing.Size(66, 13);
            this.containerTitelLabel.TabIndex = 33;
            this.containerTitelLabel.Text = "* Container *";
            this.containerTitelLabel.Visible = false;
            // 
            // progressBar
            // 
            this.progressBar.Enabled = false;
            this.progressBar.Location = new System.Drawing.Point(9, 267);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(781, 18);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 32;
            this.progressBar.Visible = false;
            // 
            // serverNameLabel
            // 
            this.serverNameLabel.AutoSize = true;
            this.serverNameLabel.Location = new System.Drawing.Point(225, 76);
            this.serverNameLabel.Name = "serverNameLabel";
            this.serverNameLabel.Size = new System.Drawing.Size(76, 13);
            this.serverNameLabel.TabIndex = 31;
            this.serverNameLabel.Text = "* Server XYZ *";
            // 
            // serverTitelLabel
            // 
            this.serverTitelLabel.AutoSize = true;
            this.serverTitelLabel.Location = new System.Drawing.Point(14, 76);
            this.serverTitelLabel.Name = "serverTitelLabel";
            this.serverTitelLabel.Size = new System.Drawing.Size(52, 13);
            this.serverTitelLabel.TabIndex = 30;
            this.serverTitelLabel.Text = "* Server *";
            // 
            // progressLabel
            // 
            this.progressLabel.AutoSize = true;
            this.progressLabel.Location = new System.Drawing.Point(14, 147);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(62, 13);
            this.progressLabel.TabIndex = 29;
            this.progressLabel.Text = "* Progress *";
            this.progressLabel.Visible = false;
            // 
            // sendReceiptLabel
            // 
            this.sendReceiptLabel.AutoSize = true;
            this.sendReceiptLabel.Enabled = false;
            this.sendReceiptLabel.Location = new System.Drawing.Point(225, 195);
            this.sendReceiptLabel.Name = "sendReceiptLabel";
            this.sendReceiptLabel.Size = new System.Drawing.Size(126, 13);
            this.sendReceiptLabel.TabIndex = 28;
            this.sendReceiptLabel.Text = "* Send License Receipt *";
            this.sendReceiptLabel.Visible = false;
            // 
            // importRauLabel
            // 
            this.importRauLabel.AutoSize = true;
            this.importRauLabel.BackColor = System.Drawing.SystemColors.Control;
            this.importRauLabel.Enabled = false;
            this.importRauLabel.Location = new System.Drawing.Point(225, 171);
            this.importRauLabel.Name = "importRauLabel";
            this.importRauLabel.Size = new System.Drawing.Size(159, 13);
            this.importRauLabel.TabIndex = 27;
            this.importRauLabel.Text = "* Import License Into Container *";
            this.importRauLabel.Visible = false;
            // 
            // getRauLabel
            // 
            this.getRauLabel.AutoSize = true;
            this.getRauLabel.BackColor = System.Drawing.SystemColors.Control;
            this.getRauLabel.Enabled = false;
            this.getRauLabel.Location = new System.Drawing.Point(225, 147);
            this.getRauLabel.Name = "getRauLabel";
            this.getRauLabel.Size = new System.Drawing.Size(143, 13);
            this.getRauLabel.TabIndex = 26;
            this.getRauLabel.Text = "* Get License From Internet *";
            this.getRauLabel.Visible = false;
            // 
            // licensesToActivateTitleLabel
            // 
            this.licensesToActivateTitleLabel.AutoSize = true;
            this.licensesToActivateTitleLabel.Location = new System.Drawing.Point(14, 48);
            this.licensesToActivateTitleLabel.Name = "licensesToActivateTitleLabel";
            this.licensesToActivateTitleLabel.Size = new System.Drawing.Size(117, 13);
            this.licensesToActivateTitleLabel.TabIndex = 24;
            this.licensesToActivateTitleLabel.Text = "* Licenses to Activate *";
            // 
            // licenseCountLabel
            // 
            this.licenseCountLabel.AutoSize = true;
            this.licenseCountLabel.Location = new System.Drawing.Point(225, 48);
            this.licenseCountLabel.Name = "licenseCountLabel";
            this.licenseCountLabel.Size = new System.Drawing.Size(33, 13);
            this.licenseCountLabel.TabIndex = 23;
            this.licenseCountLabel.Text = "* 10 *";
            // 
            // licenseNameLabel
            // 
            this.licenseNameLabel.AutoSize = true;
            this.licenseNameLabel.Location = new System.Drawing.Point(225, 20);
            this.licenseNameLabel.Name = "licenseNameLabel";
            this.licenseNameLabel.Size = new System.Drawing.Size(138, 13);
            this.licenseNameLabel.TabIndex = 22;
            this.licenseNameLabel.Text = "* FluidDraw P5 Permanent *";
            // 
            // licenseNameTitleLabel
            // 
            this.licenseNameTitleLabel.AutoSize = true;
            this.licenseNameTitleLabel.Location = new System.Drawing.Point(14, 20);
            this.licenseNameTitleLabel.Name = "licenseNameTitleLabel";
            this.licenseNameTitleLabel.Size = new System.Drawing.Size(89, 13);
            this.licenseNameTitleLabel.TabIndex = 21;
            this.licenseNameTitleLabel.Text = "* License Name *";
            // 
            // confirmationWorker
            // 
            this.confirmationWorker.WorkerReportsProgress = true;
            this.confirmationWorker.WorkerSupportsCancellation = true;
            this.confirmationWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.continueActivationWorker_DoWork);
            this.confirmationWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.continueActivationWorker_ProgressChanged);
            this.confirmationWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.continueActivationWorker_RunWorkerCompleted);
            // 
            // getAttributeValueFromServerWorker
            // 
            this.getAttributeValueFromServerWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.getAttributeValueFromServerWorker_DoWork);
            this.getAttributeValueFromServerWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.getAttributeValueFromServerWorker_RunWorkerCompleted);
            // 
            // ContinueActivationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 444);
            this.Name = "ContinueActivationPage";
            this.Text = "ContinueActivationPage";
            this.VisibleChanged += new System.EventHandler(this.ConfirmActivationPage_VisibleChanged);
            this.header.ResumeLayout(false);
            this.header.PerformLayout();
            this.footer.ResumeLayout(false);
            this.footer.PerformLayout();
            this.infoPanel.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
