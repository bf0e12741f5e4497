/*
 * Runs a license activation on a BackgroundWorker and shows its progress on this wizard page.
 * NextButton_Click hides the navigation and passes the shared activationProgressData to
 * activationWorker. ActivationThread_DoWork then chooses a path from the static WizardFrame state:
 * a replacement-license update, a CmAct activation, or a dongle activation that can fall back to
 * CmAct. Each path reads a rac, gets a rau from CmWebApi.DoFirstActivation, imports it, reads the
 * rac again and confirms it with ConfirmLicenseUpdate. Each stage is reported through
 * ReportProgress, which recolours the step labels. RunWorkerCompleted and VisibleChanged restore
 * the controls, and VisibleChanged can also start the activation automatically.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CmApi;

namespace VellaZo
{
    public class ActivationPage : WizardPage
    {
        /// <summary>
        /// One instance is created per page and reused for every run. It is passed as the worker
        /// argument, changed on the worker thread and read on the UI thread as UserState and as the
        /// Result. Because every ReportProgress call passes this same object, the progress handler
        /// sees whatever state it holds when the handler actually runs.
        /// </summary>
        public WizardFrame.ActivationProgressData activationProgressData;

        private IContainer components = null;
        private Label licensesToActivateTitleLabel;
        public Label licenseCountLabel;
        public Label licenseNameLabel;
        private Label licenseNameTitleLabel;
        private Label progressLabel;
        public Label createContainerLabel;
        public Label sendReceiptLabel;
        public Label importRauLabel;
        public Label readRacLabel;
        public Label serverNameLabel;
        private Label serverTitelLabel;
        /// <summary>
        /// IsBusy on this worker gates all three buttons. A second RunWorkerAsync while busy would
        /// throw InvalidOperationException.
        /// </summary>
        private BackgroundWorker activationWorker;
        private ProgressBar progressBar;
        public Label serialLabel;
        private Label containerTitelLabel;

        public ActivationPage()
        {
            // Headers hold "~" keys rather than final text.
            headerLabel.Text = "~ExecutingActivation";
            infoLabel.Text = "~ExecutingActivationInfo";
            this.helpId = "activation-wizard-activation";
            // Created before InitializeComponent, so the object exists before any handler is wired
            // to the worker.
            this.activationProgressData = new WizardFrame.ActivationProgressData();

            InitializeComponent();
        }

        /// <summary>
        /// Returns to the welcome page once an activation has run. A run leaves nextButton hidden,
        /// because RunWorkerCompleted never shows it again. A replacement license with nextButton
        /// visible also returns to the welcome page. Otherwise the click does a normal back step,
        /// and it does nothing while the worker is busy.
        /// </summary>
        protected override void previousButton_Click(object sender, System.EventArgs e)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            // The back direction is recorded in shared wizard state even when the worker is busy
            // and the click then does nothing.
            WizardFrame.isNavigationDirNext = false;
#pragma warning restore CS0618 // Type or member is obsolete

            if ((!this.nextButton.Visible && !activationWorker.IsBusy) ||
                (WizardFrame.currentLicense.IsReplacementLicense && this.nextButton.Visible && !activationWorker.IsBusy))
            {
                WizardFrame.welcomePage.autoNext = true; //automatically advance to WelcomePage
                WizardFrame.welcomePage.Show();
                this.Hide();
                // Undoes the captions that NextButton_Click set, so the page looks as before the
                // next time it is shown.
                this.previousButton.Text = WizardFrame.GetTranslation("~ButtonPrevious");
                this.nextButton.Visible = false;
                this.nextButton.Text = WizardFrame.GetTranslation("~ButtonNext");
                return;
            }

            // A hidden nextButton means a run has started, so the base back step is allowed only
            // before any activation.
            if (this.nextButton.Visible && !activationWorker.IsBusy)
            {
                base.previousButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Starts the activation once per showing of the page. Hiding nextButton marks the run as
        /// started, and VisibleChanged makes the button visible again.
        /// </summary>
        protected override void NextButton_Click(object sender, System.EventArgs e)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            WizardFrame.isNavigationDirNext = true;
#pragma warning restore CS0618 // Type or member is obsolete

            // Any exception while starting is caught and nothing else happens. Controls already
            // changed before the throw keep their new state.
            try
            {
                if (!activationWorker.IsBusy)
                {
                    if (this.nextButton.Visible) //The nextButton is invisible once the activation succeeded. This prevents starting a second activation by clicking the QuitButton two times manually.
                    {
                        // Quit is disabled and back is hidden for the run. RunWorkerCompleted
                        // enables and shows them again.
                        this.quitButton.Enabled = false;
                        this.nextButton.Visible = false;
                        this.previousButton.Visible = false;
                        // After completion this caption fits the welcome-page branch of
                        // previousButton_Click.
                        this.previousButton.Text = WizardFrame.GetTranslation("~ButtonBackToLicenseOverview");
                        progressLabel.Visible = true;
                        progressBar.Visible = true;
                        progressBar.Enabled = true;
                        // These step labels become visible but stay disabled until ProgressChanged
                        // enables them one by one. createContainerLabel is left hidden and appears
                        // only when the CmAct path reports CreateEmptyContainer.
                        this.readRacLabel.Visible = true;
                        this.importRauLabel.Visible = true;
                        this.sendReceiptLabel.Visible = true;

                        // Replaces any container left from an earlier run. ProgressChanged shows a
                        // serial only once one has been written into this object.
                        this.activationProgressData.container = new WizardFrame.CmContainer(null, WizardFrame.currentServer);
                        activationWorker.RunWorkerAsync(this.activationProgressData);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// While the worker runs, quitting is ignored, so the page cannot close under an activation
        /// in progress.
        /// </summary>
        protected override void quitButton_Click(object sender, System.EventArgs e)
        {
            if (!activationWorker.IsBusy)
            {
                base.quitButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Activates at one container type index. It returns 0 on success and -1 on failure, with
        /// data.errorCode set in that case. It returns -1000 when no rac can be read for that
        /// type's firm code; then data.errorCode is left untouched and the caller may try another
        /// type. DoWork calls it only when currentContainer is non-null, which the serial read
        /// below relies on.
        /// </summary>
        private int ActivateCmDongleLicense(int containerTypeIndex, BackgroundWorker worker, WizardFrame.ActivationProgressData data)
        {
            data.state = WizardFrame.ActivationProgressData.State.ReadingRac;
            worker.ReportProgress(0, data);

            // This firm code is used for both rac reads, so the receipt is read under the same
            // code as the first context.
            uint firmCode = WizardFrame.currentLicense.GetFirmCode(containerTypeIndex);
            string serverIP = WizardFrame.currentContainer?.server?.ipAddress;
            string serial = WizardFrame.currentContainer.serial;

            // A null rac here means the selected container has nothing for this firm code. That
            // case is the -1000 "try elsewhere" outcome, not an error.
            string rac = CodeMeterWrapper.GetRemoteContext(serverIP, serial, firmCode);
            if (rac == null)
            {
                return -1000; //not an error actually. Try the other container type now.
            }

            data.state = WizardFrame.ActivationProgressData.State.WritingRau;
            worker.ReportProgress(0, data);
            var ticketIdList = new System.Collections.Generic.List<string>();
            var licenseIdList = new System.Collections.Generic.List<uint>();

            // Sends the first numOfChosenLics ticket/license pairs, capped at the list length. For
            // example, 3 chosen with 2 pairs present sends 2, and 0 chosen sends empty lists.
            for (int i = 0; i < WizardFrame.numOfChosenLics; i++)
            {
                if (i >= WizardFrame.currentLicense.ticketIdAndLicenseIdList.Count)
                    break; //Ticket not valid: defensive programming, should never happen
                ticketIdList.Add(WizardFrame.currentLicense.ticketIdAndLicenseIdList[i].ticketId);
                licenseIdList.Add(WizardFrame.currentLicense.ticketIdAndLicenseIdList[i].licenseId);
            }

            string rau = null;
            ErrorCode errorCodeToReturn = ErrorCode.None;
            bool useBalancing = false; //DEPRECATED
            // The async web call is blocked on with GetAwaiter().GetResult(). That is acceptable
            // on the worker thread, and any exception reaches DoWork's catch as UnknownError.
            var apiRetVall = CmWebApi.DoFirstActivation(WizardFrame.apiService, ticketIdList,
                firmCode, rac, licenseIdList, WizardFrame.currentLicense.GetCmActId(containerTypeIndex), useBalancing).GetAwaiter().GetResult();
            if (apiRetVall.IsSuccess)
            {
                errorCodeToReturn = ErrorCode.None;
                rau = apiRetVall.Data;
            }
            else
            {
                errorCodeToReturn = apiRetVall.ErrorCode;
                rau = null;
            }
            // A successful call that returns null data is treated the same as a server failure.
            if ((errorCodeToReturn != ErrorCode.None) || (rau == null))
            {
                data.errorCode = WizardFrame.ErrorCode.ActivationOnServerFailed;
                return -1;
            }
            data.state = WizardFrame.ActivationProgressData.State.ImportingRau;
            worker.ReportProgress(0, data);

            // serial is overwritten with the serial that the import reports. The next rac read and
            // the confirmation use that value rather than currentContainer's.
            if (!CodeMeterWrapper.ImportUpdate(serverIP, rau, out serial))
            {
                data.errorCode = WizardFrame.ErrorCode.CannotImportRau;
                return -1;
            }

            // This second rac is read after the import and is what ConfirmLicenseUpdate uploads as
            // the receipt.
            rac = CodeMeterWrapper.GetRemoteContext(serverIP, serial, firmCode);
            if (rac == null)
            {
                data.errorCode = WizardFrame.ErrorCode.CannotReadReceiptAsRac;
                return -1;
            }

            var apiRetValConfirm = CmWebApi.ConfirmLicenseUpdate(WizardFrame.apiService, ticketIdList, serial, rac).GetAwaiter().GetResult();
            if (apiRetValConfirm.IsSuccess)
            {
                errorCodeToReturn = ErrorCode.None;
            }
            else
            {
                errorCodeToReturn = apiRetValConfirm.ErrorCode;
            }
            if (errorCodeToReturn != ErrorCode.None)
            {
                data.errorCode = WizardFrame.ErrorCode.CannotUploadReceiptAsRac;
                return -1;
            }
            data.errorCode = WizardFrame.ErrorCode.Ok;
            // The final state falls into the else branch of ProgressChanged, which turns
            // sendReceiptLabel green.
            data.state = WizardFrame.ActivationProgressData.State.UpdatingReceiptOnServer;
            worker.ReportProgress(0, data);

            return 0; //Success
        }

        /// <summary>
        /// Chooses which container type to activate on. The index returned by
        /// GetFirstContainerTypeIndexWithOldEvviVanDongleFirmCode is kept as a fallback. Another
        /// dongle type is tried first: from HasCmDongleContainerType when no fallback exists,
        /// otherwise the first other index for which IsCmDongle is true. A negative value means
        /// none.
        /// </summary>
        private bool ActivateCmDongleLicense(BackgroundWorker worker, WizardFrame.ActivationProgressData data)
        {
            int oldFluidToolsDongleIndex = WizardFrame.currentLicense.GetFirstContainerTypeIndexWithOldEvviVanDongleFirmCode();
            int otherRecommendedDongleContainerTypeIdx = -1;
            if (oldFluidToolsDongleIndex < 0)
            {
                otherRecommendedDongleContainerTypeIdx = WizardFrame.currentLicense.HasCmDongleContainerType();
            }
            else
            {
                for (int i = 0; i < WizardFrame.currentLicense.NumOfContainerTypes; i++)
                {
                    if (i == oldFluidToolsDongleIndex)
                        continue;
                    if (WizardFrame.currentLicense.IsCmDongle(i))
                    {
                        otherRecommendedDongleContainerTypeIdx = i;
                        break;
                    }
                }
            }

            // Neither index exists, so DoWork will switch to the CmAct path.
            if ((oldFluidToolsDongleIndex < 0) && (otherRecommendedDongleContainerTypeIdx < 0))
            {
                data.errorCode = WizardFrame.ErrorCode.NoCompatibleContainerFound;
                return false;
            }
            else
            {
                // If the preferred type succeeds, the method returns true. A -1 replaces the
                // specific error with NoCompatibleContainerFound and returns false, which makes
                // DoWork retry as CmAct. Only -1000 lets the code fall through to the fallback
                // index.
                if (otherRecommendedDongleContainerTypeIdx >= 0) //try this first!
                {
                    int result = ActivateCmDongleLicense(otherRecommendedDongleContainerTypeIdx, worker, data);
                    if (result == 0)
                    {
                        return true; //success!
                    }
                    else if (result != -1000)
                    {
                        //do not fall back to old FluidTools dongle, as the object class changed to dongle!
                        data.errorCode = WizardFrame.ErrorCode.NoCompatibleContainerFound;
                        return false;
                    }
                    //else with result -1000: ContainerTypeIdx did not match any connected dongle
                }
            }


            //last result -1000 means we are searching containers for an old FluidTools TELDEVEL dongle, which is also allowed for Dongle Licenses
            if (oldFluidToolsDongleIndex < 0)
            {
                // Reached when the preferred type gave -1000 and no fallback exists.
                data.errorCode = WizardFrame.ErrorCode.NoCompatibleContainerFound;
                return false;
            }
            else
            {
                // Any non-zero result returns false here. After -1000, data.errorCode keeps the Ok
                // set by DoWork, so DoWork does not retry and RunWorkerCompleted shows no dialog.
                return ActivateCmDongleLicense(oldFluidToolsDongleIndex, worker, data) == 0;
            }
        }
        /// <summary>
        /// Update path for replacement licenses on the current container. A blank serial returns
        /// false without touching data.errorCode, so it stays Ok.
        /// </summary>
        private bool UpdateLicense(BackgroundWorker worker, WizardFrame.ActivationProgressData data)
        {
            //update license
            string serial = WizardFrame.currentContainer.serial;
            if (string.IsNullOrWhiteSpace(serial))
            {
                return false;
            }
            string rac = null;
            string actId = "";
            uint firmCode = 0;
            // This path passes an empty string when there is no server; the other paths pass null.
            string serverIP = WizardFrame.currentServer?.ipAddress ?? "";

            data.state = WizardFrame.ActivationProgressData.State.ReadingRac;
            worker.ReportProgress(0, data);
            // Tries each container type in order. The firmCode and actId of the first type that
            // yields a rac are kept for the activation and the second rac read.
            for (int i = 0; i < WizardFrame.currentLicense.NumOfContainerTypes; i++)
            {
                firmCode = WizardFrame.currentLicense.GetFirmCode(i);
                actId = WizardFrame.currentLicense.GetCmActId(i);
                rac = CodeMeterWrapper.GetRemoteContext(serverIP, serial, firmCode);
                if (rac != null)
                {
                    break; //Success!
                }
            }
            if (rac == null)
            {
                data.errorCode = WizardFrame.ErrorCode.CannotReadRac;
                return false;
            }

            var ticketIdList = new System.Collections.Generic.List<string>();
            var licenseIdList = new System.Collections.Generic.List<uint>();

            // Unlike the other paths, this sends every ticket/license pair and is not capped by
            // numOfChosenLics.
            for (int i = 0; i < WizardFrame.currentLicense.ticketIdAndLicenseIdList.Count; i++)
            {
                if (i >= WizardFrame.currentLicense.ticketIdAndLicenseIdList.Count)
                    break; //Ticket not valid: defensive programming, should never happen
                ticketIdList.Add(WizardFrame.currentLicense.ticketIdAndLicenseIdList[i].ticketId);
                licenseIdList.Add(WizardFrame.currentLicense.ticketIdAndLicenseIdList[i].licenseId);
            }

            data.state = WizardFrame.ActivationProgressData.State.WritingRau;
            worker.ReportProgress(0, data);

            bool useBalancing = false; //DEPRECATED
            var apiRetVal = CmWebApi.DoFirstActivation(WizardFrame.apiService, ticketIdList,
                firmCode, rac, licenseIdList, actId, useBalancing).GetAwaiter().GetResult();
            string rau;
            if (apiRetVal.IsSuccess)
            {
                rau = apiRetVal.Data;
            }
            else
            {
                data.errorCode = WizardFrame.ErrorCode.ActivationOnServerFailed;
                return false;
            }
            // A successful call without data is treated as a server failure, as in the dongle
            // path.
            if (rau == null)
            {
                data.errorCode = WizardFrame.ErrorCode.ActivationOnServerFailed;
                return false;
            }

            data.state = WizardFrame.ActivationProgressData.State.ImportingRau;
            worker.ReportProgress(0, data);

            // The imported update reports its serial, which replaces currentContainer's serial for
            // the receipt and the confirmation.
            if (!CodeMeterWrapper.ImportUpdate(serverIP, rau, out serial))
            {
                data.errorCode = WizardFrame.ErrorCode.CannotImportRau;
                return false;
            }

            rac = CodeMeterWrapper.GetRemoteContext(serverIP, serial, firmCode);
            if (rac == null)
            {
                data.errorCode = WizardFrame.ErrorCode.CannotReadReceiptAsRac;
                return false;
            }

            var apiRetValConfirm = CmWebApi.ConfirmLicenseUpdate(WizardFrame.apiService, ticketIdList, serial, rac).GetAwaiter().GetResult();
            if (!apiRetValConfirm.IsSuccess)
            {
                data.errorCode = WizardFrame.ErrorCode.CannotUploadReceiptAsRac;
                return false;
            }

            data.errorCode = WizardFrame.ErrorCode.Ok;
            data.state = WizardFrame.ActivationProgressData.State.UpdatingReceiptOnServer;
            worker.ReportProgress(0, data);

            return true;
        }

        /// <summary>
        /// Activates into a software container. It first reuses an existing container that already
        /// holds a CmAct type of this license. Otherwise it downloads a lif and imports it to
        /// create a container. Then it runs the same rau and receipt sequence as the other paths.
        /// Every false return sets data.errorCode, and true leaves it Ok.
        /// </summary>
        private bool ActivateCmActLicense(BackgroundWorker worker, WizardFrame.ActivationProgressData data)
        {
            uint firmCode = 0;
            string actId = "";
            string serial = null;
            string lif = null;
            string serverIP = WizardFrame.currentServer?.ipAddress;
            ErrorCode errorCode = ErrorCode.None;

            CmApi.AggregatedLicenses license = WizardFrame.currentLicense;

            // Stays null unless an existing container answers. It is both the loop's exit signal
            // and the switch into the download branch below.
            string rac = null;
            //Check whether the license with actId and firmcode is already in the computer
            for (int i = 0; i < license.NumOfContainerTypes; i++)
            {
                if (license.IsCmAct(i))
                {
                    firmCode = license.GetFirmCode(i);
                    actId = license.GetCmActId(i);
                    // Lists containers matching this firm code and actId. A null or empty result
                    // moves on to the next container type.
                    string[] serialList = CodeMeterWrapper.GetCmContainerList(serverIP, true, firmCode, actId);


                    if ((serialList != null) && (serialList.Length > 0))
                    {
                        foreach (string serialItem in serialList)
                        {
                            serial = serialItem;
                            rac = CodeMeterWrapper.GetRemoteContext(serverIP, serial, firmCode);
                            if (rac != null)
                            {
                                break; //Success!
                            }
                        }
                        // Leaves the outer type loop too, so firmCode and actId stay those of the
                        // matching type.
                        if (rac != null)
                        {
                            break; //Success!
                        }
                    }
                }
            }

            if (rac == null) //not found? Then import new from license server
            {
                // Resets what the search left behind, so the download branch sets serial and
                // firmCode itself.
                serial = null;
                firmCode = 0;

                //Download license
                lif = null;
                // Only this path reports CreateEmptyContainer, which is what makes
                // createContainerLabel visible.
                data.state = WizardFrame.ActivationProgressData.State.CreateEmptyContainer;
                worker.ReportProgress(0, data);
                for (int i = 0; i < license.NumOfContainerTypes; i++)
                {
                    if (license.IsCmAct(i))
                    {
                        firmCode = license.GetFirmCode(i);
                        actId = license.GetCmActId(i);
                        var retVal = CmWebApi.GetLicenseInformationFile(WizardFrame.apiService, firmCode, actId).GetAwaiter().GetResult();
                        if (retVal.IsSuccess)
                        {
                            errorCode = ErrorCode.None;
                            lif = retVal.Data;
                        }
                        else
                        {
                            errorCode = retVal.ErrorCode;
                        }

                        // The first CmAct type whose download succeeds with data wins. ReadingRac
                        // is reported only then.
                        if ((errorCode == ErrorCode.None) && (lif != null))
                        {
                            data.state = WizardFrame.ActivationProgressData.State.ReadingRac;
                            worker.ReportProgress(0, data);
                            break;
                        }
                        // Cleared so that only a successful, non-null download leaves the loop
                        // with lif set.
                        lif = null;
                    }
                }

                if (lif == null)
                {
                    data.errorCode = WizardFrame.ErrorCode.CannotDownloadLif;
                    return false;
                }

                // Importing the lif creates the container and reports its serial.
                if (!CodeMeterWrapper.ImportUpdate(serverIP, lif, out serial))
                {
                    // The wrapper's last error code separates the virtual-machine refusal from a
                    // general import failure.
                    data.errorCode = CodeMeterWrapper.lastErrorCode == CodeMeter.ErrorCodes2.CmActVirtualMachineNotAllowed ?
                        WizardFrame.ErrorCode.CmActVirtualMachineNotAllowed : WizardFrame.ErrorCode.CannotImportLif;
                    return false;
                }

                // Uses the firm code of the type whose lif was downloaded. A null result falls
                // through to CannotReadRac below.
                rac = CodeMeterWrapper.GetRemoteContext(serverIP, serial, firmCode);
            }

            if (rac == null)
            {
                data.errorCode = WizardFrame.ErrorCode.CannotReadRac;
                return false;
            }
            // Storing the serial lets the next progress report show it on the page.
            data.container.serial = serial;

            data.state = WizardFrame.ActivationProgressData.State.WritingRau;
            worker.ReportProgress(0, data);
            var ticketIdList = new System.Collections.Generic.List<string>();
            var licenseIdList = new System.Collections.Generic.List<uint>();

            // Same cap as the dongle path: at most numOfChosenLics pairs, and no more than the
            // list holds.
            for (int i = 0; i < WizardFrame.numOfChosenLics; i++)
            {
                if (i >= license.ticketIdAndLicenseIdList.Count)
                    break; //Ticket not valid: defensive programming, should never happen
                ticketIdList.Add(license.ticketIdAndLicenseIdList[i].ticketId);
                licenseIdList.Add(license.ticketIdAndLicenseIdList[i].licenseId);
            }

            bool useBalancing = false; //DEPRECATED
            var apiRetVal = CmWebApi.DoFirstActivation(WizardFrame.apiService, ticketIdList,
                firmCode, rac, licenseIdList, actId, useBalancing).GetAwaiter().GetResult();
            if (apiRetVal.IsSuccess)
            {
                errorCode = ErrorCode.None;
                // lif is reused here to hold the rau returned by the server.
                lif = apiRetVal.Data;
            }
            else
            {
                errorCode = apiRetVal.ErrorCode;
                lif = null;
            }
            if ((errorCode != ErrorCode.None) || (lif == null))
            {
                data.errorCode = WizardFrame.ErrorCode.ActivationOnServerFailed;
                return false;
            }

            data.state = WizardFrame.ActivationProgressData.State.ImportingRau;
            worker.ReportProgress(0, data);
            if (!CodeMeterWrapper.ImportUpdate(serverIP, lif, out serial))
            {
                data.errorCode = WizardFrame.ErrorCode.CannotImportRau;
                return false;
            }

            rac = CodeMeterWrapper.GetRemoteContext(serverIP, serial, firmCode);
            if (rac == null)
            {
                data.errorCode = WizardFrame.ErrorCode.CannotReadReceiptAsRac;
                return false;
            }
            // The import reports the serial again, and the page keeps showing the one the receipt
            // is read from.
            data.container.serial = serial;

            var apiRetValConfirm = CmWebApi.ConfirmLicenseUpdate(WizardFrame.apiService, ticketIdList, serial, rac).GetAwaiter().GetResult();
            if (apiRetValConfirm.IsSuccess)
            {
                errorCode = ErrorCode.None;
            }
            else
            {
                errorCode = apiRetValConfirm.ErrorCode;
            }
            if (errorCode != ErrorCode.None)
            {
                data.errorCode = WizardFrame.ErrorCode.CannotUploadReceiptAsRac;
                return false;
            }
            data.errorCode = WizardFrame.ErrorCode.Ok;
            data.state = WizardFrame.ActivationProgressData.State.UpdatingReceiptOnServer;
            worker.ReportProgress(0, data);

            return true;
        }

        /// <summary>
        /// Runs on the worker thread. It returns without setting e.Result when the sender or
        /// argument has the wrong type, or when there is no current license. In that case
        /// RunWorkerCompleted finds no data and shows no dialog.
        /// </summary>
        private void ActivationThread_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!(sender is BackgroundWorker worker))
            {
                return;
            }

            if (!(e.Argument is WizardFrame.ActivationProgressData data))
            {
                return;
            }
            // Reset before each run so an error from a previous run on the same object does not
            // carry over.
            data.errorCode = WizardFrame.ErrorCode.Ok;
            if (WizardFrame.currentLicense == null)
                return;

            try
            {
                // Replacement licenses use the update path unless licenses are to be deactivated
                // first; in that case they take the normal paths. With no container selected, the
                // license goes to CmAct. Otherwise the dongle path runs. The return values are
                // ignored, so the outcome travels only in data.errorCode.
                if (WizardFrame.currentLicense.IsReplacementLicense && !WizardFrame.deactivateLicensesBeforeReplacement)
                {
                    UpdateLicense(worker, data);
                }
                else if (WizardFrame.currentContainer == null)
                {
                    ActivateCmActLicense(worker, data);
                }
                else if (!ActivateCmDongleLicense(worker, data))
                {
                    // Only "no compatible dongle" leads to a CmAct retry. Every other dongle
                    // failure is final.
                    if (data.errorCode == WizardFrame.ErrorCode.NoCompatibleContainerFound) //no dongle found: Could not activate
                    {
                        data.errorCode = WizardFrame.ErrorCode.Ok;
                        ActivateCmActLicense(worker, data); //Try it as CmActLicense with the serial number of the dongle
                    }
                }
            }
            catch
            {
                // Any exception, including one thrown by a blocked web call, becomes UnknownError.
                data.errorCode = WizardFrame.ErrorCode.UnknownError;
            }

            e.Result = data;
        }

        /// <summary>
        /// Runs on the UI thread. Each state turns the previous step's label green and the next one
        /// yellow. ReadingRac marks createContainerLabel green even when the dongle path left it
        /// hidden. UpdatingReceiptOnServer, and any state not listed, reaches the final else.
        /// </summary>
        private void ActivationThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (!(e.UserState is WizardFrame.ActivationProgressData data))
            {
                return;
            }

            try
            {
                // The serial appears once a path has stored it. That happens on the CmAct path,
                // and later reports keep it visible.
                if (!string.IsNullOrEmpty(data.container.serial))
                {
                    this.containerTitelLabel.Visible = true;
                    this.serialLabel.Visible = true;
                    this.serialLabel.Text = data.container.serial;
                }

                if (data.state == WizardFrame.ActivationProgressData.State.CreateEmptyContainer)
                {
                    this.createContainerLabel.Visible = true;
                    this.createContainerLabel.Enabled = true;
                    this.createContainerLabel.BackColor = System.Drawing.Color.Yellow;
                }
                else if (data.state == WizardFrame.ActivationProgressData.State.ReadingRac)
                {
                    this.createContainerLabel.BackColor = System.Drawing.Color.LawnGreen;
                    this.readRacLabel.Enabled = true;
                    this.readRacLabel.BackColor = System.Drawing.Color.Yellow;
                }
                else if (data.state == WizardFrame.ActivationProgressData.State.WritingRau)
                {
                    this.readRacLabel.BackColor = System.Drawing.Color.LawnGreen;
                    this.importRauLabel.Enabled = true;
                    this.importRauLabel.BackColor = System.Drawing.Color.Yellow;
                }
                else if (data.state == WizardFrame.ActivationProgressData.State.ImportingRau)
                {
                    this.importRauLabel.BackColor = System.Drawing.Color.LawnGreen;
                    this.sendReceiptLabel.Enabled = true;
                    this.sendReceiptLabel.BackColor = System.Drawing.Color.Yellow;
                }
                else
                {
                    this.sendReceiptLabel.BackColor = System.Drawing.Color.LawnGreen;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Quit and back return, but nextButton stays hidden. previousButton_Click therefore sends
        /// the user to the welcome page instead of starting a new run.
        /// </summary>
        private void ActivationThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressBar.Visible = false;
            this.progressBar.Enabled = false;

            this.quitButton.Enabled = true;
            this.previousButton.Visible = true;

            // Result is missing when DoWork returned early, and then no dialog is shown.
            if (e.Result is WizardFrame.ActivationProgressData data)
            {
                if (data.errorCode != WizardFrame.ErrorCode.Ok)
                {
                    WizardFrame.showErrorDialog(data.errorCode);
                }
            }
        }

        /// <summary>
        /// Translated captions are set only when the page itself has become visible. The resets
        /// below, and the auto-start checks, run on every visibility change. Exceptions are caught,
        /// and the one-shot flag is cleared in that case.
        /// </summary>
        private void ActivationPage_VisibleChanged(object sender, System.EventArgs e)
        {
            try
            { 
                Form senderAsForm = sender as Form;
                if ((senderAsForm != null) && 
                    (senderAsForm.Visible))
                {
                    //set text on page navigate
                    this.licenseNameTitleLabel.Text = WizardFrame.GetTranslation("~FrmTxtName");
                    this.licensesToActivateTitleLabel.Text = WizardFrame.GetTranslation("~TitleNumberOfLicensesToBeActivated");
                    this.serverTitelLabel.Text = WizardFrame.GetTranslation("~TableColumnLicenseServer");
                    this.containerTitelLabel.Text = WizardFrame.GetTranslation("~CodemeterContainer");

                    this.nextButton.Text = WizardFrame.GetTranslation("~Activate");
                    this.progressLabel.Text = WizardFrame.GetTranslation("~ActivationProgress");
                    this.createContainerLabel.Text = WizardFrame.GetTranslation("~CreateEmptyCodeMeterContainer");
                    this.readRacLabel.Text = WizardFrame.GetTranslation("~ReadContainerContent");
                    this.importRauLabel.Text = WizardFrame.GetTranslation("~ImportLicenseIntoContainer");
                    this.sendReceiptLabel.Text = WizardFrame.GetTranslation("~SendReceipt");
                }

                this.quitButton.Enabled = true;
                this.previousButton.Visible = true;
                this.nextButton.Visible = true;
                // Falls back to "na" when there is no current license, and to the local-computer
                // text when there is no server.
                this.licenseNameLabel.Text = WizardFrame.currentLicense == null ? "na" : WizardFrame.currentLicense.name;
                this.licenseCountLabel.Text = WizardFrame.numOfChosenLics.ToString();
                this.serverNameLabel.Text = WizardFrame.currentServer == null ? WizardFrame.GetLocalComputerString() : WizardFrame.currentServer.ToString();
                // The container row is shown only when a container was chosen earlier in the
                // wizard. The CmAct path may reveal it later through a progress report.
                if (WizardFrame.currentContainer == null)
                {
                    this.containerTitelLabel.Visible = false;
                    this.serialLabel.Visible = false;
                }
                else
                {
                    this.containerTitelLabel.Visible = true;
                    this.serialLabel.Visible = true;
                    this.serialLabel.Text = WizardFrame.currentContainer.serial;
                }

                // Puts every step indicator back to hidden, disabled and the default colour, so a
                // new run starts from a blank list.
                this.progressLabel.Visible = false;
                this.progressBar.Visible = false;
                this.progressBar.Enabled = false;
                this.createContainerLabel.Visible = false;
                this.readRacLabel.Visible = false;
                this.importRauLabel.Visible = false;
                this.sendReceiptLabel.Visible = false;

                this.createContainerLabel.Enabled = false;
                this.readRacLabel.Enabled = false;
                this.importRauLabel.Enabled = false;
                this.sendReceiptLabel.Enabled = false;

                createContainerLabel.BackColor = SystemColors.Control;
                readRacLabel.BackColor = SystemColors.Control;
                importRauLabel.BackColor = SystemColors.Control;
                sendReceiptLabel.BackColor = SystemColors.Control;

                // A one-shot flag that is cleared before starting, so this auto-start happens only
                // once. deactivateLicensesBeforeReplacement is not cleared here, so every showing
                // with that flag set starts a run.
                if (WizardFrame.moveLicenseIntoLocalCmActContainer)
                {
                    WizardFrame.moveLicenseIntoLocalCmActContainer = false;
                    // Null EventArgs are fine because NextButton_Click does not use them.
                    NextButton_Click(this, null);
                }
                else if (WizardFrame.deactivateLicensesBeforeReplacement)
                {
                    NextButton_Click(this, null);
                }
            }
            catch
            {
                // Clears the one-shot flag so a failure here does not trigger another automatic
                // start later.
                WizardFrame.moveLicenseIntoLocalCmActContainer = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the page's controls and wires the worker and VisibleChanged handlers.
        /// WorkerReportsProgress must stay true, or every ReportProgress call would throw
        /// InvalidOperationException. The progress bar uses marquee style, so the percentage of 0
        /// passed in every report has no visible effect. The asterisk texts are placeholders that
        /// VisibleChanged replaces with translations or current values.
        /// </summary>
        private void InitializeComponent()
        {
            this.licensesToActivateTitleLabel = new Label();
            this.licenseCountLabel = new Label();
            this.licenseNameLabel = new Label();
            this.licenseNameTitleLabel = new Label();
            this.createContainerLabel = new Label();
            this.readRacLabel = new Label();
            this.importRauLabel = new Label();
            this.sendReceiptLabel = new Label();
            this.progressLabel = new Label();
            this.serverTitelLabel = new Label();
            this.serverNameLabel = new Label();
            this.activationWorker = new BackgroundWorker();
            this.progressBar = new ProgressBar();
            this.containerTitelLabel = new Label();
            this.serialLabel = new Label();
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
            this.mainPanel.Controls.Add(this.readRacLabel);
            this.mainPanel.Controls.Add(this.createContainerLabel);
            this.mainPanel.Controls.Add(this.licensesToActivateTitleLabel);
            this.mainPanel.Controls.Add(this.licenseCountLabel);
            this.mainPanel.Controls.Add(this.licenseNameLabel);
            this.mainPanel.Controls.Add(this.licenseNameTitleLabel);
            this.previousButton.Text = "~ButtonPrevious";
            //
            // licensesToActivateTitleLabel
            //
            this.licensesToActivateTitleLabel.AutoSize = true;
            this.licensesToActivateTitleLabel.Location = new System.Drawing.Point(12, 51);
            this.licensesToActivateTitleLabel.Name = "licensesToActivateTitleLabel";
            this.licensesToActivateTitleLabel.Size = new System.Drawing.Size(117, 13);
            this.licensesToActivateTitleLabel.TabIndex = 8;
            this.licensesToActivateTitleLabel.Text = "* Licenses to Activate *";
            //
            // licenseCountLabel
            //
            this.licenseCountLabel.AutoSize = true;
            this.licenseCountLabel.Location = new System.Drawing.Point(223, 51);
            this.licenseCountLabel.Name = "licenseCountLabel";
            this.licenseCountLabel.Size = new System.Drawing.Size(33, 13);
            this.licenseCountLabel.TabIndex = 7;
            this.licenseCountLabel.Text = "* 10 *";
            //
            // licenseNameLabel
            //
            this.licenseNameLabel.AutoSize = true;
            this.licenseNameLabel.Location = new System.Drawing.Point(223, 23);
            this.licenseNameLabel.Name = "licenseNameLabel";
            this.licenseNameLabel.Size = new System.Drawing.Size(138, 13);
            this.licenseNameLabel.TabIndex = 6;
            this.licenseNameLabel.Text = "* FluidDraw P5 Permanent *";
            //
            // licenseNameTitleLabel
            //
            this.licenseNameTitleLabel.AutoSize = true;
            this.licenseNameTitleLabel.Location = new System.Drawing.Point(12, 23);
            this.licenseNameTitleLabel.Name = "licenseNameTitleLabel";
            this.licenseNameTitleLabel.Size = new System.Drawing.Size(89, 13);
            this.licenseNameTitleLabel.TabIndex = 5;
            this.licenseNameTitleLabel.Text = "* License Name *";
            //
            // createContainerLabel
            //
            this.createContainerLabel.AutoSize = true;
            this.createContainerLabel.BackColor = System.Drawing.SystemColors.Control;
            this.createContainerLabel.Enabled = false;
            this.createContainerLabel.ForeColor = Color.Black;
            this.createContainerLabel.Location = new System.Drawing.Point(223, 172);
            this.createContainerLabel.Name = "createContainerLabel";
            this.createContainerLabel.Size = new System.Drawing.Size(187, 13);
            this.createContainerLabel.TabIndex = 10;
            this.createContainerLabel.Text = "* Create Empty CodeMeter Container *";
            this.createContainerLabel.Visible = false;
            //
            // readRacLabel
            //
            this.readRacLabel.AutoSize = true;
            this.readRacLabel.BackColor = System.Drawing.SystemColors.Control;
            this.readRacLabel.Enabled = false;
            this.readRacLabel.Location = new System.Drawing.Point(223, 196);
            this.readRacLabel.Name = "readRacLabel";
            this.readRacLabel.Size = new System.Drawing.Size(190, 13);
            this.readRacLabel.TabIndex = 11;
            this.readRacLabel.Text = "* Read CodeMeter Container Content *";
            this.readRacLabel.Visible = false;
            //
            // importRauLabel
            //
            this.importRauLabel.AutoSize = true;
            this.importRauLabel.BackColor = System.Drawing.SystemColors.Control;
            this.importRauLabel.Enabled = false;
            this.importRauLabel.Location = new System.Drawing.Point(223, 220);
            this.importRauLabel.Name = "importRauLabel";
            this.importRauLabel.Size = new System.Drawing.Size(159, 13);
            this.importRauLabel.TabIndex = 12;
            this.importRauLabel.Text = "* Import License Into Container *";
            this.importRauLabel.Visible = false;
            //
            // sendReceiptLabel
            //
            this.sendReceiptLabel.AutoSize = true;
            this.sendReceiptLabel.Enabled = false;
            this.sendReceiptLabel.Location = new System.Drawing.Point(223, 244);
            this.sendReceiptLabel.Name = "sendReceiptLabel";
            this.sendReceiptLabel.Size = new System.Drawing.Size(126, 13);
            this.sendReceiptLabel.TabIndex = 13;
            this.sendReceiptLabel.Text = "* Send License Receipt *";
            this.sendReceiptLabel.Visible = false;
            //
            // progressLabel
            //
            this.progressLabel.AutoSize = true;
            this.progressLabel.Location = new System.Drawing.Point(12, 150);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(62, 13);
            this.progressLabel.TabIndex = 15;
            this.progressLabel.Text = "* Progress *";
            this.progressLabel.Visible = false;
            //
            // serverTitelLabel
            //
            this.serverTitelLabel.AutoSize = true;
            this.serverTitelLabel.Location = new System.Drawing.Point(12, 79);
            this.serverTitelLabel.Name = "serverTitelLabel";
            this.serverTitelLabel.Size = new System.Drawing.Size(52, 13);
            this.serverTitelLabel.TabIndex = 16;
            this.serverTitelLabel.Text = "* Server *";
            //
            // serverNameLabel
            //
            this.serverNameLabel.AutoSize = true;
            this.serverNameLabel.Location = new System.Drawing.Point(223, 79);
            this.serverNameLabel.Name = "serverNameLabel";
            this.serverNameLabel.Size = new System.Drawing.Size(76, 13);
            this.serverNameLabel.TabIndex = 17;
            this.serverNameLabel.Text = "* Server XYZ *";
            //
            // activationWorker
            //
            this.activationWorker.WorkerReportsProgress = true;
            this.activationWorker.WorkerSupportsCancellation = true;
            this.activationWorker.DoWork += new DoWorkEventHandler(ActivationThread_DoWork);
            this.activationWorker.ProgressChanged += new ProgressChangedEventHandler(ActivationThread_ProgressChanged);
            this.activationWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ActivationThread_RunWorkerCompleted);
            //
            // progressBar
            //
            this.progressBar.Enabled = false;
            this.progressBar.Location = new System.Drawing.Point(7, 270);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(783, 18);
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 18;
            this.progressBar.Visible = false;
            //
            // containerTitelLabel
            //
            this.containerTitelLabel.AutoSize = true;
            this.containerTitelLabel.Location = new System.Drawing.Point(12, 107);
            this.containerTitelLabel.Name = "containerTitelLabel";
            this.containerTitelLabel.Size = new System.Drawing.Size(66, 13);
            this.containerTitelLabel.TabIndex = 19;
            this.containerTitelLabel.Text = "* Container *";
            this.containerTitelLabel.Visible = false;
            //
            // serialLabel
            //
            this.serialLabel.AutoSize = true;
            this.serialLabel.Location = new System.Drawing.Point(223, 107);
            this.serialLabel.Name = "serialLabel";
            this.serialLabel.Size = new System.Drawing.Size(69, 13);
            this.serialLabel.TabIndex = 20;
            this.serialLabel.Text = "*1-1234567 *";
            this.serialLabel.Visible = false;
            //
            // ActivationPage
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 444);
            this.Name = "ActivationPage";
            this.Text = "ActivationPage";
            this.VisibleChanged += new System.EventHandler(this.ActivationPage_VisibleChanged);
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
