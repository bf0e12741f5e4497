/*
 * Runs the wizard step that removes the chosen licenses from a container on the current server and
 * shows the progress of each step. When the page becomes visible it fills its labels from the
 * shared WizardFrame state and, in the move and replacement flows, starts itself. The next button
 * checks the server's runtime version and then hands deActivationProgressData to
 * deActivationWorker. On the worker thread, DoWork picks the CmAct or CmDongle path. Each path
 * reads a remote context, asks the web API to deactivate, imports the returned update, reads a
 * receipt and confirms it, reporting data.state 0 to 3 along the way. The completion handler
 * either shows the error or moves on to activationPage; all handlers share WizardFrame's static
 * fields such as currentLicense, currentServer and numOfChosenLics.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace VellaZo
{
  public partial class DeActivationPage : WizardPage
  {
    /// <summary>
    /// One instance is created in the constructor and passed as the argument of every run; DoWork
    /// resets its errorCode to Ok at the start of each run, and the step methods set state as they
    /// go.
    /// </summary>
    public WizardFrame.ActivationProgressData deActivationProgressData = null;


    //*******************************************
    #region public methods
    //


    public DeActivationPage()
    {
      // These controls belong to the base page and are set before InitializeComponent, which only
      // builds this page's own labels, workers and the mainPanel layout.
      headerLabel.Text = "~ExecutingDeActivation";
      infoLabel.Text = "~ExecutingDeActivationInfo";
      helpId = "activation-wizard-deactivation";

      deActivationProgressData = new WizardFrame.ActivationProgressData();
      InitializeComponent();
    }
    #endregion


    //*******************************************
    #region event handler
    //
    protected override void previousButton_Click(object sender, EventArgs e)
    {
      // The direction is recorded before the guards, so it is set to backward even when the click
      // is ignored because the worker is busy.
      WizardFrame.isNavigationDirNext = false;

      // Next is visible and the worker is idle only before a run has started on this visit, so the
      // base navigation goes to the previous page. Next is hidden and idle after a run has
      // finished, which takes the else branch. While the worker is busy, neither branch runs and
      // the click does nothing.
      if(nextButton.Visible && !deActivationWorker.IsBusy)
      {
        // go to remote server selection
        base.previousButton_Click(sender, e);
      }
      else if(!nextButton.Visible && !deActivationWorker.IsBusy)
      {
        // go back to license overview
        WizardFrame.welcomePage.autoNext = true;
        WizardFrame.welcomePage.Show();
        this.Hide();
        // Undoes the text change made when the run started. VisibleChanged makes next visible
        // again on the next visit to this page.
        previousButton.Text = WizardFrame.GetTranslation("~ButtonPrevious");
        nextButton.Visible = false;
        nextButton.Text = WizardFrame.GetTranslation("~ButtonNext");
      }
    }


    protected override void NextButton_Click(object sender, EventArgs e)
    {
      // Any exception here, for example from the version check, clears the move flag so that
      // VisibleChanged does not start the move flow again on a later visit.
      try
      { 
        WizardFrame.isNavigationDirNext = true;

        // VisibleChanged calls this handler directly with null arguments, so the automatic start
        // in the move and replacement flows passes through the same idle and visible guard.
        if(!deActivationWorker.IsBusy && nextButton.Visible)
        {
          // If the check fails, deactivation is not started at all. Answering Yes only starts the
          // lookup worker, whose completion handler opens the runtime download address.
          if(!WizardFrame.IsMinimumCodemeterRuntimeInstalled_(WizardFrame.currentServer?.ipAddress))
          {
            string message = WizardFrame.GetTranslation("~WrongCodemeterRuntimeVersionOnServer");
            string caption = WizardFrame.GetTranslation("~LicenseActivationWizard");

            if(MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes && !getAttributeValueFromServerWorker.IsBusy)
            {
              // Next stays disabled until getAttributeValueFromServerWorker_RunWorkerCompleted
              // re-enables it, so the lookup cannot be queued twice.
              nextButton.Enabled = false;
              progressBar.Visible = true;
              progressBar.Enabled = true;
              getAttributeValueFromServerWorker.RunWorkerAsync();
            }
            return;
          }

          // Hiding next and previous and disabling quit keeps the user out of the other handlers
          // during the run. The previous text is swapped now so that, once previous is shown again
          // after completion, it leads back to the license overview.
          quitButton.Enabled = false;
          nextButton.Visible = false;
          previousButton.Visible = false;
          previousButton.Text = WizardFrame.GetTranslation("~ButtonBackToLicenseOverview");
          progressLabel.Visible = true;
          progressBar.Visible = true;
          progressBar.Enabled = true;
          readRacLabel.Visible = true;
          importRauLabel.Visible = true;
          sendReceiptLabel.Visible = true;

          // DoWork runs off the UI thread. ProgressChanged and RunWorkerCompleted update the
          // controls.
          deActivationWorker.RunWorkerAsync(deActivationProgressData);
        }
      }
      catch
      {
        // Clears the move flag for the same reason as the catch in the handler above.
        WizardFrame.moveLicenseIntoLocalCmActContainer = false;
      }
    }


    protected override void quitButton_Click(object sender, EventArgs e)
    {
      // Quit is ignored while the deactivation runs.
      if(!deActivationWorker.IsBusy)
      {
        base.quitButton_Click(sender, e);
      }
    }
    #endregion


    //*******************************************
    #region private methods
    //

    int DeActivateCmDongleLicense(int containerTypeIndex, BackgroundWorker worker, WizardFrame.ActivationProgressData data)
    {
      // Makes one attempt with the firm code and CmAct id of a single container type index. It
      // returns 0 on success, -1000 when no remote context can be read for that firm code (nothing
      // has changed yet and errorCode is untouched), and -1 for any later failure, with
      // data.errorCode set.
      CmApi.AggregatedLicenses license = WizardFrame.currentLicense;
      string licenseContainer = WizardFrame.currentLicense.container;
      string serverIp = WizardFrame.currentServer?.ipAddress;
      string remoteContextString = null;
      string deActivationResult = null;
      uint firmCode = license.GetFirmCode(containerTypeIndex);
      string cmActId = license.GetCmActId(containerTypeIndex);

      // State 0 turns readRacLabel yellow in ProgressChanged.
      data.state = 0;
      worker.ReportProgress(0, data);
      // A null result here lets the bool overload fall back to the other container type index.
      remoteContextString = CmApi.CodeMeterWrapper.GetRemoteContext(serverIp, licenseContainer, firmCode);
      if(remoteContextString == null)
        return -1000; // dongle is not compatible; 
      data.state = 1;
      worker.ReportProgress(0, data);

      List<string> ticketIdList = new List<string>();
      List<uint> licenseIdList = new List<uint>();
      // Takes the first numOfChosenLics entries but stops at the end of the license's list. For
      // example, numOfChosenLics 5 with 3 entries sends 3 ticket and license id pairs. The two
      // lists stay index-aligned.
      for(int i = 0; i < WizardFrame.numOfChosenLics; i++)
      {
        if(i >= license.ticketIdAndLicenseIdList.Count)
          break;
        ticketIdList.Add(license.ticketIdAndLicenseIdList[i].ticketId);
        licenseIdList.Add(license.ticketIdAndLicenseIdList[i].licenseId);
      }
      // call api
      CmApi.ErrorCode errorCode = CmApi.ErrorCode.None;
      Task<CmApi.CmApiResult<string>> task = CmApi.CmWebApi.DoDeactivation(WizardFrame.apiService, ticketIdList, licenseContainer, firmCode, remoteContextString, licenseIdList, cmActId);
      // Blocks the worker thread, not the UI. A faulted task throws here, and DoWork's catch turns
      // that into UnknownError.
      task.Wait();
      CmApi.CmApiResult<string> res = task.Result;
      if(res.IsSuccess)
      {
        errorCode = CmApi.ErrorCode.None;
        deActivationResult = res.Data;
      }
      else
      {
        errorCode = res.ErrorCode;
      }

      // A successful call that returns null data also counts as a server failure.
      if(errorCode != CmApi.ErrorCode.None || deActivationResult == null)
      {
        data.errorCode = WizardFrame.ErrorCode.DeActivationOnServerFailed;
        return -1;
      }

      // The out parameter replaces licenseContainer with the value ImportUpdate reports, and that
      // value is used for the receipt read and the confirmation. Past this point the container has
      // been updated, so later failures report receipt errors.
      if(!CmApi.CodeMeterWrapper.ImportUpdate(serverIp, deActivationResult, out licenseContainer))
      {
        data.errorCode = WizardFrame.ErrorCode.CannotImportRau;
        return -1;
      }

      data.state = 2;
      worker.ReportProgress(0, data);

      // write receipt
      remoteContextString = CmApi.CodeMeterWrapper.GetRemoteContext(serverIp, licenseContainer, firmCode);
      if(remoteContextString == null)
      {
        data.errorCode = WizardFrame.ErrorCode.CannotReadReceiptAsRac;
        return -1;
      }

      // call api
      Task<CmApi.CmApiResult<bool>> task2 = CmApi.CmWebApi.ConfirmLicenseUpdate(WizardFrame.apiService, ticketIdList, licenseContainer, remoteContextString);
      task2.Wait();
      CmApi.CmApiResult<bool> res2 = task2.Result;
      if(res2.IsSuccess)
      {
        errorCode = CmApi.ErrorCode.None;
      }
      else
      {
        errorCode = res2.ErrorCode;
      }

      if(errorCode != CmApi.ErrorCode.None)
      {
        data.errorCode = WizardFrame.ErrorCode.CannotUploadReceiptAsRac;
        return -1;
      }

      // Only a complete run sets Ok and state 3, which turns the last label green.
      data.errorCode = WizardFrame.ErrorCode.Ok;
      data.state = 3;
      worker.ReportProgress(0, data);
      return 0;
    }


    bool DeActivateCmDongleLicense(BackgroundWorker worker, WizardFrame.ActivationProgressData data)
    {
      // Picks the container type to use. If GetFirstContainerTypeIndexWithOldEvviVanDongleFirmCode
      // finds an index, another CmDongle type is searched for and tried first. Example: types [0
      // with that firm code, 1 CmDongle] tries 1, and only if that returns -1000 does it retry
      // with 0.
      CmApi.AggregatedLicenses license = WizardFrame.currentLicense;
      int cmExColContainerTypeIndex = license.GetFirstContainerTypeIndexWithOldEvviVanDongleFirmCode();
      int cmContainerTypeIndex = -1;
      if(cmExColContainerTypeIndex < 0)
      {
        cmContainerTypeIndex = license.HasCmDongleContainerType();
      }
      else
      {
        for(int i = 0; i < license.NumOfContainerTypes; ++i)
        {
          // Skipping the found index keeps the second attempt from repeating the first.
          if(i == cmExColContainerTypeIndex)
            continue;
          if(license.IsCmDongle(i))
          {
            cmContainerTypeIndex = i;
            break;
          }
        }
      }

      // Neither kind of index exists, so nothing is attempted.
      if(cmExColContainerTypeIndex < 0 && cmContainerTypeIndex < 0)
      {
        data.errorCode = WizardFrame.ErrorCode.NoCompatibleContainerFound;
        return false;
      }

      if(cmContainerTypeIndex >= 0)
      {
        // Only -1000 falls through to the other index. Any other failure ends here with
        // NoCompatibleContainerFound, replacing the errorCode set by the attempt.
        int cmRet = DeActivateCmDongleLicense(cmContainerTypeIndex, worker, data);
        if(cmRet == 0)
          return true;
        else if(cmRet != -1000)
        {
          data.errorCode = WizardFrame.ErrorCode.NoCompatibleContainerFound;
          return false;
        }
      }

      // Reached after a -1000 result or when no other CmDongle type exists; without the first
      // index there is nothing left to try.
      if(cmExColContainerTypeIndex < 0)
      {
        data.errorCode = WizardFrame.ErrorCode.NoCompatibleContainerFound;
        return false;
      }

      // State 4 takes the else branch in ProgressChanged, which resets the step labels before the
      // second attempt starts again at state 0.
      data.state = 4;
      worker.ReportProgress(0, data);
      return DeActivateCmDongleLicense(cmExColContainerTypeIndex, worker, data) == 0;
    }


    bool DeActivateCmActLicense(BackgroundWorker worker, WizardFrame.ActivationProgressData data)
    {
      // Follows the same sequence as the index overload, but tries the firm code of each CmAct
      // container type until one yields a remote context. The firmCode and cmActId of that type
      // are used for every later call; failures return false with data.errorCode set.
      CmApi.AggregatedLicenses license = WizardFrame.currentLicense;  
      string licenseContainer = WizardFrame.currentLicense.container;
      if(licenseContainer == null)
      {
        data.errorCode = WizardFrame.ErrorCode.UnknownError;
        return false;
      }
      string serverIp = WizardFrame.currentServer?.ipAddress;
      string remoteContextString = null;
      string deActivationResult = null;
      // These defaults remain if no type is CmAct, and in that case remoteContextString stays null
      // and the method reports CannotReadRac.
      string cmActId = "";
      uint firmCode = 0;

      data.state = 0;
      worker.ReportProgress(0, data);

      // read RAC: try all FT-CmAct firm codes
      int i;
      for(i = 0; i < license.NumOfContainerTypes; i++)
      {
        if(license.IsCmAct(i))
        {
          firmCode = license.GetFirmCode(i);
          cmActId = license.GetCmActId(i);
          remoteContextString = CmApi.CodeMeterWrapper.GetRemoteContext(serverIp, licenseContainer, firmCode);
          if(remoteContextString != null)
            break;
        }
      }
      if(remoteContextString == null)
      {
        data.errorCode = WizardFrame.ErrorCode.CannotReadRac;
        return false;
      }
      data.state = 1;
      worker.ReportProgress(0, data);

      List<string> ticketIdList = new List<string>();
      List<uint> licenseIdList = new List<uint>();
      // Same clamped selection of ticket and license ids as in the dongle path.
      for(int k = 0; k < WizardFrame.numOfChosenLics; k++)
      {
        if(k >= license.ticketIdAndLicenseIdList.Count)
          break;
        ticketIdList.Add(license.ticketIdAndLicenseIdList[k].ticketId);
        licenseIdList.Add(license.ticketIdAndLicenseIdList[k].licenseId);
      }
      // call api
      CmApi.ErrorCode errorCode = CmApi.ErrorCode.None;
      Task<CmApi.CmApiResult<string>> task = CmApi.CmWebApi.DoDeactivation(WizardFrame.apiService, ticketIdList, licenseContainer, firmCode, remoteContextString, licenseIdList, cmActId);
      task.Wait();
      CmApi.CmApiResult<string> res = task.Result;
      if(res.IsSuccess)
      {
        errorCode = CmApi.ErrorCode.None;
        deActivationResult = res.Data;
      }
      else
      {
        errorCode = res.ErrorCode;
      }

      if(errorCode != CmApi.ErrorCode.None || deActivationResult == null)
      {
        data.errorCode = WizardFrame.ErrorCode.DeActivationOnServerFailed;
        return false;
      }

      // As in the dongle path, licenseContainer is replaced by the out value for the receipt
      // steps.
      if(!CmApi.CodeMeterWrapper.ImportUpdate(serverIp, deActivationResult, out licenseContainer))
      {
        data.errorCode = WizardFrame.ErrorCode.CannotImportRau;
        return false;
      }

      data.state = 2;
      worker.ReportProgress(0, data);

      // write receipt
      remoteContextString = CmApi.CodeMeterWrapper.GetRemoteContext(serverIp, licenseContainer, firmCode);
      if(remoteContextString == null)
      {
        data.errorCode = WizardFrame.ErrorCode.CannotReadReceiptAsRac;
        return false;
      }

      // call api
      Task<CmApi.CmApiResult<bool>> task2 = CmApi.CmWebApi.ConfirmLicenseUpdate(WizardFrame.apiService, ticketIdList, licenseContainer, remoteContextString);
      task2.Wait();
      CmApi.CmApiResult<bool> res2 = task2.Result;
      if(res2.IsSuccess)
      {
        errorCode = CmApi.ErrorCode.None;
      }
      else
      {
        errorCode = res2.ErrorCode;
      }

      if(errorCode != CmApi.ErrorCode.None)
      {
        data.errorCode = WizardFrame.ErrorCode.CannotUploadReceiptAsRac;
        return false;
      }

      data.errorCode = WizardFrame.ErrorCode.Ok;
      data.state = 3;
      worker.ReportProgress(0, data);
      return true;
    }


    #endregion


    //*******************************************
    #region asynchronous operations
    //

    private void deActivationWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      // These early returns leave e.Result null, and the completion handler treats null data as no
      // error.
      BackgroundWorker worker = sender as BackgroundWorker;
      if(worker == null)
        return;
      WizardFrame.ActivationProgressData data = e.Argument as WizardFrame.ActivationProgressData;
      if(data == null)
        return;
      // Resets the outcome left over from a previous run on the shared progress object.
      data.errorCode = WizardFrame.ErrorCode.Ok;
      if(WizardFrame.currentLicense == null)
        return;

      // The replacement flow swaps the shared currentLicense and numOfChosenLics for this run.
      // They are restored after the try and catch, so an exception also restores them; the early
      // return below happens before the swap.
      CmApi.AggregatedLicenses licenseBackup = WizardFrame.currentLicense;
      int numOfChosenLicsBackup = WizardFrame.numOfChosenLics;
      if(WizardFrame.deactivateLicensesBeforeReplacement)
      {
        if(WizardFrame.licensesToDeactivateBeforeReplacement == null || WizardFrame.licensesToDeactivateBeforeReplacement.LicenseCount == 0)
        {
          data.errorCode = WizardFrame.ErrorCode.UnknownError;
          e.Result = data;
          return;
        }
        WizardFrame.currentLicense = WizardFrame.licensesToDeactivateBeforeReplacement;
        // Every license of the replacement set is deactivated, not the count chosen on the
        // overview.
        WizardFrame.numOfChosenLics = WizardFrame.currentLicense.LicenseCount;
      }

      try
      {
        string serverIp = WizardFrame.currentServer?.ipAddress;
        int cmActContainerTypeIndex = WizardFrame.currentLicense.HasCmActContainerType();
        string serial = null;
        // Stays -1 when the license has no CmAct type. Only a result of 1 from IsCmActContainer
        // selects the CmAct path, and any other value uses the dongle path.
        int cmActFlag = -1;
        if(cmActContainerTypeIndex >= 0)
        {
          cmActFlag = CmApi.CodeMeterWrapper.IsCmActContainer(serverIp, WizardFrame.currentLicense.container, WizardFrame.currentLicense.GetFirmCode(cmActContainerTypeIndex), out serial);
        }
        if(cmActFlag == 1) // CmAct
        {
          // The bool results are not read here; the outcome travels to RunWorkerCompleted in
          // data.errorCode.
          DeActivateCmActLicense(worker, data);
        }
        else // CmDongle
        {
          DeActivateCmDongleLicense(worker, data);
        }
      }
      catch
      {
        // Catches exceptions from any step, including a faulted web API task.
        data.errorCode = WizardFrame.ErrorCode.UnknownError;
      }

      WizardFrame.currentLicense = licenseBackup; // restore
      WizardFrame.numOfChosenLics = numOfChosenLicsBackup;

      e.Result = data;
    }


    private void deActivationWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      // Maps state to label colors: the step in progress is yellow and finished steps are
      // LawnGreen. After a failure the failing step stays yellow; state 4 and any other value
      // reset all three labels.
      WizardFrame.ActivationProgressData data = e.UserState as WizardFrame.ActivationProgressData;
      if(data == null)
        return;

      try
      {
        // set color
        if(data.state == 0)
        {
          readRacLabel.Enabled = true;
          readRacLabel.BackColor = Color.Yellow;
        }
        else if(data.state == 1)
        {
          readRacLabel.BackColor = Color.LawnGreen;
          importRauLabel.Enabled = true;
          importRauLabel.BackColor = Color.Yellow;
        }
        else if(data.state == 2)
        {
          importRauLabel.BackColor = Color.LawnGreen;
          sendReceiptLabel.Enabled = true;
          sendReceiptLabel.BackColor = Color.Yellow;
        }
        else if(data.state == 3)
        {
          sendReceiptLabel.BackColor = Color.LawnGreen;
        }
        else
        {
          readRacLabel.Enabled = false;
          importRauLabel.Enabled = false;
          sendReceiptLabel.Enabled = false;
          readRacLabel.BackColor = SystemColors.Control;
          importRauLabel.BackColor = SystemColors.Control;
          sendReceiptLabel.BackColor = SystemColors.Control;
        }
      }
      catch
      { 
      }
    }


    private void deActivationWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // Next stays hidden after a run, so the previous button now takes the branch that returns to
      // the welcome page.
      progressBar.Visible = false;
      progressBar.Enabled = false;
      quitButton.Enabled = true;
      previousButton.Visible = true;

      WizardFrame.ActivationProgressData data = e.Result as WizardFrame.ActivationProgressData;
      // A null result, from DoWork's early returns, skips the error dialog and continues to the
      // flow branches below.
      if(data != null && data.errorCode != WizardFrame.ErrorCode.Ok)
      {
        // Clearing the flag keeps VisibleChanged from starting the move flow again.
        WizardFrame.moveLicenseIntoLocalCmActContainer = false;
        WizardFrame.showErrorDialog(data.errorCode);
        return;
      }

      // The deactivation succeeded; the move flow continues with activation on the local computer.
      if(WizardFrame.moveLicenseIntoLocalCmActContainer)
      {
        // de-activation from remote container was successful
        // activate new license inside the local CmAct container
        WizardFrame.numOfChosenLics = 1; // currently connect license needs only one
        WizardFrame.currentServer = null; // local computer
        WizardFrame.currentContainer = null; // first CmAct container
        WizardFrame.activationPage.Show();
        this.Hide();
      }
      else if(WizardFrame.deactivateLicensesBeforeReplacement)
      {
        // after local license de-activation
        // start web-remote-update
        if(WizardFrame.IsCmDongle(WizardFrame.currentLicense.container))
        {
          WizardFrame.currentContainer = new WizardFrame.CmContainer(WizardFrame.currentLicense.container, WizardFrame.currentServer);
        }
        else
        {
          WizardFrame.currentContainer = null;
        }
        WizardFrame.activationPage.Show();
        this.Hide();
      }
    }


    private void DeActivationPage_VisibleChanged(object sender, EventArgs e)
    {
      // Without a license or container nothing is updated, and the buttons keep their previous
      // state.
      if(WizardFrame.currentLicense == null || WizardFrame.currentLicense.container == null)
        return;

      try
      { 
        Form activePage = sender as Form;
        // Translated texts are loaded only when the page becomes visible.
        if(activePage != null && activePage.Visible)
        {
          licenseNameTitleLabel.Text = WizardFrame.GetTranslation("~FrmTxtName");
          licensesToDeActivateTitleLabel.Text = WizardFrame.GetTranslation("~TitleNumberOfLicensesToBeDeactivated");
          serverTitelLabel.Text = WizardFrame.GetTranslation("~TableColumnLicenseServer");
          containerTitelLabel.Text = WizardFrame.GetTranslation("~CodemeterContainer");
          nextButton.Text = WizardFrame.GetTranslation("~DeactivateReHostLicense");
          progressLabel.Text = WizardFrame.GetTranslation("~ActivationProgress");
          readRacLabel.Text = WizardFrame.GetTranslation("~ReadContainerContent");
          importRauLabel.Text = WizardFrame.GetTranslation("~DeleteLicenseFromContainer");
          sendReceiptLabel.Text = WizardFrame.GetTranslation("~SendReceipt");
        }

        // Returns every control to its pre-run layout: buttons shown, progress controls hidden and
        // step labels uncolored.
        quitButton.Enabled = true;
        previousButton.Visible = true;
        nextButton.Visible = true;
        licenseNameLabel.Text = WizardFrame.currentLicense.name;
        licenseCountLabel.Text = WizardFrame.numOfChosenLics.ToString();
        serverNameLabel.Text = (WizardFrame.currentServer == null ? WizardFrame.GetLocalComputerString() : WizardFrame.currentServer.ToString());
        containerTitelLabel.Visible = true;
        serialLabel.Visible = true;
        serialLabel.Text = WizardFrame.currentLicense.container;
        progressLabel.Visible = false;
        progressBar.Visible = false;
        progressBar.Enabled = false;
        readRacLabel.Visible = false;
        importRauLabel.Visible = false;
        sendReceiptLabel.Visible = false;
        readRacLabel.Enabled = false;
        importRauLabel.Enabled = false;
        sendReceiptLabel.Enabled = false;
        readRacLabel.BackColor = SystemColors.Control;
        importRauLabel.BackColor = SystemColors.Control;
        sendReceiptLabel.BackColor = SystemColors.Control;

        // The move and replacement flows start the deactivation without a click.
        if(WizardFrame.moveLicenseIntoLocalCmActContainer || WizardFrame.deactivateLicensesBeforeReplacement)
        {
          NextButton_Click(this, null);
        }
      }
      catch
      {
        WizardFrame.moveLicenseIntoLocalCmActContainer = false;
      }
    }
    #endregion

    private void getAttributeValueFromServerWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      // Runs off the UI thread; the completion handler reads WizardFrame.codemeterRuntimeUrl
      // afterwards.
      WizardFrame.FindCodemeterRuntimeUrl();
    }

    private void getAttributeValueFromServerWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      progressBar.Visible = false;
      progressBar.Enabled = false;
      nextButton.Enabled = true;

      // An empty or whitespace address is reported as an inaccessible license server. Otherwise
      // the address is opened with Process.Start.
      if(string.IsNullOrWhiteSpace(WizardFrame.codemeterRuntimeUrl))
      {
        string message = WizardFrame.GetTranslation("~MessageCannotAccessLicenseServer");
        string caption = WizardFrame.GetTranslation("~LicenseActivationWizard");
        MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      Process.Start(WizardFrame.codemeterRuntimeUrl);
    }
  }
}
