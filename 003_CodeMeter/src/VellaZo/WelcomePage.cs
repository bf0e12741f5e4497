/*
 * Collects one or more license ticket numbers through five dash-separated boxes and keeps the
 * first entry of the shared WizardFrame.ticketIds list equal to what those boxes spell. The Next
 * and browser buttons both fill the single WorkerData and run getTicketInfoWorker. Its DoWork
 * checks runtime versions and then either resolves a web depot URL or queries ticket info;
 * RunWorkerCompleted reads the same object on the UI thread. From there it opens the browser,
 * offers a runtime update (with reminder state kept through WizardFrame registry helpers), shows
 * an error, or moves on to the licenses page. A second worker only looks up a runtime download URL
 * when the installed runtime is below the minimum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using CmApi;

namespace VellaZo
{
  public class WelcomePage : WizardPage
  {
    /// <summary>
    /// Shown in languageslabel by WelcomePage_Load; the null check there only matters if this field
    /// is cleared.
    /// </summary>
    private string languagesText = "Language / Sprache / Idioma / Langue";

    /// <summary>
    /// When true, the next time the page becomes visible the flag is cleared and the Next action
    /// runs once, as if clicked.
    /// </summary>
    public bool autoNext;
    /// <summary>
    /// One instance reused by both buttons; its ticketIds field is given the shared list itself,
    /// not a copy, and the worker writes its outcome back into it.
    /// </summary>
    public WorkerData workerData;

    /// <summary>
    /// All three start at 0.0, meaning "not known": DoWork fetches required and latest only while
    /// the required major is 0, and latest stays 0.0 unless required came back positive, so an
    /// unknown latest never compares greater than the installed version.
    /// </summary>
    private System.Version latestCodemeterRuntimeVersion = new System.Version(0, 0);
    private System.Version requiredCodemeterRuntimeVersion = new System.Version(0, 0);
    private System.Version installedCodemeterRuntimeVersion = new System.Version(0, 0);

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label languageslabel;
    private System.Windows.Forms.ComboBox languageComboBox;
    private System.Windows.Forms.TextBox ticket1_tb;
    private System.Windows.Forms.TextBox ticket4_tb;
    private System.Windows.Forms.TextBox ticket5_tb;
    private System.Windows.Forms.TextBox ticket3_tb;
    private System.Windows.Forms.TextBox ticket2_tb;
    private System.Windows.Forms.Label dash1;
    private System.Windows.Forms.Label dash4;
    private System.Windows.Forms.Label dash3;
    private System.Windows.Forms.Label dash2;
    private System.Windows.Forms.Label enterTicketInfoLabel;
    private System.Windows.Forms.Label enterTicketLabel;
    private System.ComponentModel.BackgroundWorker getTicketInfoWorker;
    private System.Windows.Forms.ProgressBar progressBar;
    private System.Windows.Forms.Button openBrowserButton;
    private System.ComponentModel.BackgroundWorker getAttributeValueFromServerWorker;
    private System.Windows.Forms.Button enterMultipleTicketsButton;
    private System.Windows.Forms.Label totalNumberLabel;

    /// <summary>
    /// Carries the request into GetTicketInfoWorker_DoWork and the outcome back through e.Result;
    /// getDepotUrl selects which of the two jobs the worker runs.
    /// </summary>
    public class WorkerData
    {
      public bool getDepotUrl;
      public List<string> ticketIds;
      public List<string> ticketIds_failed;
      public AggregatedTickets ticketInfo;
      public ErrorCode errorCode;
    }

    public WelcomePage()
    {
      headerLabel.Text = "~TabPageWelcome";
      helpId = "activation-wizard-welcome";

      infoLabel.Visible = false;

      workerData = new WorkerData();

      // This call is required by the designer.
      InitializeComponent();
      // The button is created inside InitializeComponent, so its text can only be set after that
      // call.
      openBrowserButton.Text = "~ButtonTransferFilesManually";
    }

    /// <summary>
    /// Writes the combined box text into slot 0 of the shared list and updates buttons and labels;
    /// returns true only when that text parses to at least one ticket id. If the boxes are all
    /// blank, the first ticket is dropped and box 1 is refilled with the next one, which raises
    /// TextChanged and re-enters this method with that ticket.
    /// </summary>
    private bool CheckTicketTextBoxes()
    {
      bool retval = false;
      // Combine them and validate them
      var ticketId = CombineTicketFromTextboxes();

      // Store the text value in the list
      if (string.IsNullOrEmpty(ticketId))
      {
        // Delete first entry in list
        if(WizardFrame.ticketIds.Count > 0)
          WizardFrame.ticketIds.RemoveAt(0);

        // reset textbox to first element of the list, multiple ticket numbers might be eingered with Strg-V
        if (WizardFrame.ticketIds.Count > 0)
          ticket1_tb.Text = WizardFrame.ticketIds[0];
      }
      else
      {
        // Non-empty boxes always own slot 0, either inserted into an empty list or overwriting the
        // first ticket, so further tickets entered through the multi-ticket dialog are kept.
        if (WizardFrame.ticketIds.Count == 0)
          WizardFrame.ticketIds.Insert(0, ticketId);
        else
          WizardFrame.ticketIds[0] = ticketId;
      }

      // Validity is judged only on the boxes' combined text, not on the rest of the list; the
      // parsed ids themselves are discarded.
      if (WizardFrame.ParseTicketIds(ticketId, out List<string> ticketIds, out _) && ticketIds.Count > 0)
      {
        retval = true;
        nextButton.Enabled = true;
        // Overrides the line above: both buttons follow whether the list has any entry at all.
        nextButton.Enabled = openBrowserButton.Enabled = WizardFrame.ticketIds.Count > 0;
        if(nextButton.Enabled)
          nextButton.Focus();
      }
      else
      {
        // An invalid box entry disables both buttons even if the list still holds other tickets.
        nextButton.Enabled = false;
        openBrowserButton.Enabled = false;
      }

      totalNumberLabel.Text = String.Format("{0}: {1}", WizardFrame.GetTranslation("~TotalNumber"), WizardFrame.ticketIds.Count);
      // The prompt switches to the "first ticket" wording as soon as the list holds more than one
      // ticket.
      enterTicketLabel.Text = WizardFrame.ticketIds.Count > 1 ? WizardFrame.GetTranslation("~FirstTicketNumber") : WizardFrame.GetTranslation("~TicketNumber");
      return retval;
    }

    /// <summary>
    /// Handles a whole ticket pasted into box 1: text longer than five characters is split at
    /// dashes and spread over the boxes, so "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY" puts one group in each
    /// box and any parts past the fifth are dropped. Assigning ticket1_tb.Text here re-enters this
    /// handler with the shorter first part, and each other assignment raises that box's own
    /// handler.
    /// </summary>
    private void Ticket1_tb_TextChanged(object sender, EventArgs e)
    {
      try
      {
        // Five characters or fewer is ordinary typing of one group, so nothing is split.
        if (ticket1_tb.Text.Length > 5)
        {
          var parts = ticket1_tb.Text.Split('-');
          for (var i = 0; i < parts.Length; i++)
          {
            switch (i)
            {
              case 0:
                ticket1_tb.Text = parts[0].Trim();
                break;

              case 1:
                ticket2_tb.Text = parts[1].Trim();
                break;

              case 2:
                ticket3_tb.Text = parts[2].Trim();
                break;

              case 3:
                ticket4_tb.Text = parts[3].Trim();
                break;

              case 4:
                ticket5_tb.Text = parts[4].Trim();
                break;

            }
          }
        }
        // Any exception in the split or the check is swallowed by the empty catch below, leaving
        // the boxes as they are.
        if (!CheckTicketTextBoxes())
        {
          // User has finished entering or is in progress of entering the serial 
          // number of the license. In this latter case we will now jump to the
          // next text box.

          if (ticket1_tb.Text.Trim().Length == 5)
            ticket2_tb.Focus();
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Boxes 2 to 4 move focus after five characters whether or not the ticket is valid yet; box 5
    /// only revalidates.
    /// </summary>
    private void Ticket2_tb_TextChanged(object sender, EventArgs e)
    {
      CheckTicketTextBoxes();
      if (ticket2_tb.Text.Trim().Length == 5)
        ticket3_tb.Focus();
    }

    private void Ticket3_tb_TextChanged(object sender, EventArgs e)
    {
      CheckTicketTextBoxes();
      if (ticket3_tb.Text.Trim().Length == 5)
        ticket4_tb.Focus();
    }

    private void Ticket4_tb_TextChanged(object sender, EventArgs e)
    {
      CheckTicketTextBoxes();
      if (ticket4_tb.Text.Trim().Length == 5)
        ticket5_tb.Focus();
    }

    private void Ticket5_tb_TextChanged(object sender, EventArgs e)
    {
        CheckTicketTextBoxes();
    }

    /// <summary>
    /// Fills the language list, applies tickets given through cl_tickets, then refreshes the button
    /// state. Each change of SelectedIndex raises SelectedValueChanged, which applies that
    /// language.
    /// </summary>
    private void WelcomePage_Load(object sender, EventArgs e)
    {
      // Initialize language combo box
      if (WizardFrame.translationTable != null)
      {
        string currentLanguage = WizardFrame.translationTable.currentLanguage?.langXmlCode;

        this.languageComboBox.Items.AddRange(WizardFrame.translationTable.Languages);
        // English is selected first so a null or unmatched current language still leaves a valid
        // selection; the loop then overrides it, and the last matching entry wins.
        this.languageComboBox.SelectedIndex = WizardFrame.translationTable.IndexOfEnglish;
        for(var i=0; i < WizardFrame.translationTable.Languages.Length; i++)
        {
          if (WizardFrame.translationTable.Languages[i].langXmlCode == currentLanguage)
            this.languageComboBox.SelectedIndex = i;
        }
      }

      // The same assignment is repeated before each server action and whenever the page becomes
      // visible.
      CodeMeterWrapper.proxyDialogParentWindow = this;

      if (languagesText != null)
        languageslabel.Text = languagesText;

      // If parsing succeeds the whole list is replaced and only its first ticket goes into box 1;
      // otherwise the raw text goes into box 1, where Ticket1_tb_TextChanged still splits it at
      // dashes.
      if (!string.IsNullOrWhiteSpace(WizardFrame.cl_tickets))
      {
        var ticketText = WizardFrame.cl_tickets;
        if (WizardFrame.ParseTicketIds(WizardFrame.cl_tickets, out List<string> ticketIds, out _))
        {
          WizardFrame.ticketIds = ticketIds;
          if (ticketIds.Count > 0)
            ticketText = ticketIds[0];
        }

        ticket1_tb.Text = ticketText;

      }

      // Runs once more so the buttons and labels are right even when no ticket text was set and no
      // TextChanged fired.
      CheckTicketTextBoxes();
    }

    private void LanguageComboBox_SelectedValueChanged(object sender, EventArgs e)
    {
      try
      {
        // English is set first as the fallback, so an out-of-range index such as -1 still leaves a
        // language in place.
        WizardFrame.translationTable.currentLanguage = WizardFrame.translationTable.Languages[WizardFrame.translationTable.IndexOfEnglish];
        if (this.languageComboBox.SelectedIndex >= 0 && this.languageComboBox.SelectedIndex < WizardFrame.translationTable.Languages.Length)
        {
          WizardFrame.translationTable.currentLanguage = WizardFrame.translationTable.Languages[this.languageComboBox.SelectedIndex];
        }

        WizardFrame.frame.ChangeLanguage();
        enterTicketInfoLabel.Text = WizardFrame.GetTranslation("~EnterTicketInfo") + "\n\n" + WizardFrame.GetTranslation("~ManuallyLicenseTransferInfo");
        // Recomputes the total and prompt labels in the newly chosen language.
        CheckTicketTextBoxes();
      }
      catch
      {
      }
    }

    /// <summary>
    /// Locks or unlocks the page around a server call; on unlock Next depends only on the list
    /// being non-empty, not on the boxes being valid.
    /// </summary>
    private void SetEnableFlagOfControls(bool flag)
    {
      languageComboBox.Enabled = flag;
      ticket1_tb.Enabled = flag;
      ticket2_tb.Enabled = flag;
      ticket3_tb.Enabled = flag;
      ticket4_tb.Enabled = flag;
      ticket5_tb.Enabled = flag;
      enterMultipleTicketsButton.Enabled = flag;
      openBrowserButton.Enabled = flag;
      previousButton.Enabled = flag;
      if(flag)
        nextButton.Enabled = WizardFrame.ticketIds.Count > 0;
      else
        nextButton.Enabled = false;

    }

    /// <summary>
    /// Adds a dash after each non-blank box among the first four, so "AB", "CD" and three blanks
    /// give "AB-CD-"; all blanks give the empty string that CheckTicketTextBoxes treats as removing
    /// the first ticket.
    /// </summary>
    private string CombineTicketFromTextboxes()
    {
      return
        ticket1_tb.Text + (string.IsNullOrWhiteSpace(ticket1_tb.Text)? "" : "-") +
        ticket2_tb.Text + (string.IsNullOrWhiteSpace(ticket2_tb.Text) ? "" : "-") +
        ticket3_tb.Text + (string.IsNullOrWhiteSpace(ticket3_tb.Text) ? "" : "-") +
        ticket4_tb.Text + (string.IsNullOrWhiteSpace(ticket4_tb.Text) ? "" : "-") +
        ticket5_tb.Text;
    }

    protected override void NextButton_Click(object sender, EventArgs e)
    {
      WizardFrame.isNavigationDirNext = true;

      try
      {
        // Without the minimum runtime the user is only offered the download; a Yes looks up its
        // URL on the second worker.
        if (!WizardFrame.IsMinimumCodemeterRuntimeInstalled_(null))
        {
          string msg = WizardFrame.GetTranslation("~WrongCodemeterRuntimeVersion");
          string title = WizardFrame.GetTranslation("~LicenseActivationWizard");

          if (MessageBox.Show(msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
          {
            // RunWorkerAsync throws while the worker is already running, so the IsBusy check keeps
            // a repeated Yes from starting it twice.
            if (!this.getAttributeValueFromServerWorker.IsBusy)
            {
              this.nextButton.Enabled = false;
              this.progressBar.Visible = true;
              this.progressBar.Enabled = true;
              this.getAttributeValueFromServerWorker.RunWorkerAsync();
            }
          }
          // Returning here means the ticket lookup never starts while the minimum runtime is
          // missing.
          return;
        }

        CodeMeterWrapper.proxyDialogParentWindow = this;
        SetEnableFlagOfControls(false);
        progressBar.Visible = true;
        progressBar.Enabled = true;

        workerData.getDepotUrl = false;
        workerData.ticketIds = WizardFrame.ticketIds;
        // Starting from UnknownError means a run that ends without setting a code is reported as
        // an unknown error rather than a stale success.
        workerData.errorCode = ErrorCode.UnknownError;
        getTicketInfoWorker.RunWorkerAsync(workerData);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Uses the same worker with getDepotUrl set; only this button is disabled, and the bar is
    /// reset to marquee because ProgressChanged may have left it continuous.
    /// </summary>
    private void OpenBrowserButton_Click(object sender, EventArgs e)
    {
      try
      {
        CodeMeterWrapper.proxyDialogParentWindow = this;
        progressBar.Value = 0;
        progressBar.Style = ProgressBarStyle.Marquee;
        progressBar.Visible = true;
        progressBar.Enabled = true;
        openBrowserButton.Enabled = false;

        workerData.getDepotUrl = true;
        workerData.errorCode = ErrorCode.UnknownError;
        workerData.ticketIds = WizardFrame.ticketIds;
        getTicketInfoWorker.RunWorkerAsync(workerData);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Runs on the background thread. The installed runtime version is read on every run, while
    /// required and latest are fetched once and kept in the fields.
    /// </summary>
    private void GetTicketInfoWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      if (!(sender is BackgroundWorker worker))
        return; // should not happen

      if (!(e.Argument is WorkerData workerData))
        return;

      // needed for all cases
      installedCodemeterRuntimeVersion = WizardFrame.GetInstalledCodemeterRuntimeVersion();

      if (requiredCodemeterRuntimeVersion.Major <= 0)
      {
        requiredCodemeterRuntimeVersion = WizardFrame.GetRequiredCodemeterRuntimeVersion(5000);
        if (requiredCodemeterRuntimeVersion.Major > 0)
        {
          latestCodemeterRuntimeVersion = WizardFrame.GetLatestCodemeterRuntimeVersion(5000);
        }
      }

      if (latestCodemeterRuntimeVersion > installedCodemeterRuntimeVersion)
      {
        WizardFrame.FindCodemeterRuntimeUrl();
      }

      // Result is assigned before any early return so RunWorkerCompleted always receives this
      // object, including the ServerError set just below.
      e.Result = workerData;
      workerData.errorCode = ErrorCode.UnknownError;
      if (!WizardFrame.DetermineServiceParameters())
      {
        workerData.errorCode = ErrorCode.ServerError;
        return;
      }

      if (workerData.getDepotUrl)
      {
        openBrowserButton.Enabled = false;
        workerData.errorCode = ErrorCode.None;
        // The depot URL is looked up only once and then reused from urlLicenseCentralForTicket; a
        // negative return marks ServerError, and the completed handler then shows the server
        // message.
        if (string.IsNullOrWhiteSpace(WizardFrame.urlLicenseCentralForTicket))
        {
          if (WizardFrame.GetAttributeValueFromAS_Server("CodemeterWebdepot", 30000, null, out WizardFrame.urlLicenseCentralForTicket) < 0)
          {
            workerData.errorCode = ErrorCode.ServerError;
          }
        }
        
        if(WizardFrame.cl_servicetype == "test")
        {
          // The rewrite is applied to the stored URL, so later runs find no "-prod/" left and
          // leave it unchanged.
          WizardFrame.urlLicenseCentralForTicket = WizardFrame.urlLicenseCentralForTicket.Replace("-prod/", "-qa/");
        }
      }
      else
      {
        Task<CmApiResult<AggregatedTickets>> t = CmWebApi.GetTicketInfo(WizardFrame.apiService, WizardFrame.ticketIds, worker);
        // DoWork is synchronous, so the asynchronous API call is waited on here; progress the
        // worker reports is handled by GetTicketInfoWorker_ProgressChanged.
        t.Wait();
        CmApiResult<AggregatedTickets> result = t.Result;
        // Ticket info is kept even on failure, so the completed handler can still warn about
        // unknown tickets.
        workerData.ticketInfo = result.Data;

        if (result.IsSuccess && result.ErrorCode == ErrorCode.None)
        {
          workerData.errorCode = ErrorCode.None;
          return;
        }

        if (WizardFrame.aggregatedTickets == null)
        {
          // Leaves aggregatedTickets non-null after a failed lookup.
          WizardFrame.aggregatedTickets = new AggregatedTickets();
        }

        workerData.errorCode = result.ErrorCode;
      }
    }

    /// <summary>
    /// On the first positive report the bar switches from marquee to continuous, but only when more
    /// than one ticket is being looked up.
    /// </summary>
    private void GetTicketInfoWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      if (e.ProgressPercentage > 0)
      {
        if (progressBar.Value == 0 && WizardFrame.ticketIds.Count > 1)
          progressBar.Style = ProgressBarStyle.Continuous;

        progressBar.Value = e.ProgressPercentage;
      }
    }

    private void GetTicketInfoWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      progressBar.Visible = false;
      progressBar.Enabled = false;
      progressBar.Value = 0;
      openBrowserButton.Enabled = true;

      // A cancelled run just unlocks the page, with no message.
      if (e.Cancelled)
      {
        SetEnableFlagOfControls(true);
        return;
      }

      try
      {
        var workerData = e.Result as WorkerData;
        // Falls back to an unknown error when the worker produced no WorkerData, for example when
        // DoWork returned before setting Result.
        if (workerData == null)
        {
          workerData = new WorkerData();
          workerData.errorCode = ErrorCode.UnknownError;
        }

        string msg;
        if (workerData.getDepotUrl && !string.IsNullOrWhiteSpace(WizardFrame.urlLicenseCentralForTicket))
        {
          // Ticket ids replace the %ID% placeholder, with line breaks turned into ';'. Returning
          // skips the unlock at the end, which is fine because this path never locked the other
          // controls.
          string id = WizardFrame.TicketIdsToString(WizardFrame.ticketIds).Replace(Environment.NewLine, ";");
          Process.Start(WizardFrame.urlLicenseCentralForTicket.Replace("%ID%", id));
          return;
        }
        else
        {
          string title = WizardFrame.GetTranslation("~LicenseActivationWizard");

          System.Version lastCheckedCodemeterRuntimeVersion = WizardFrame.GetLastCheckedCodemeterRuntimeVersionFromRegistry();
          DateTime lastCheckedCodemeterRuntimeVersionDate = WizardFrame.GetLastCheckedCodemeterRuntimeDateFromRegistry();

          // Because && binds tighter than ||, this reads: OS major above 7, or (OS major at least
          // 6 and minor at least 2), or installed runtime major below 7. For example, OS 6.1 with
          // runtime 7.x skips the update prompt, while OS 6.1 with runtime 6.x reaches it.
          if (Environment.OSVersion.Version.Major > 7 || (Environment.OSVersion.Version.Major >= 6 && Environment.OSVersion.Version.Minor >= 2 || installedCodemeterRuntimeVersion.Major < 7))
          {
            // Prompt only for a latest version newer than both the installed one and the one last
            // recorded in the registry.
            if(latestCodemeterRuntimeVersion > installedCodemeterRuntimeVersion && latestCodemeterRuntimeVersion > lastCheckedCodemeterRuntimeVersion)
            {
              msg = WizardFrame.GetTranslation("~NewCodemeterRuntimeVersionAvailable");
              if (requiredCodemeterRuntimeVersion > installedCodemeterRuntimeVersion)
              {
                msg += Environment.NewLine + Environment.NewLine + WizardFrame.GetTranslation("~CodemeterRuntimeUpdateRecommended");
              }
              msg += Environment.NewLine + Environment.NewLine + WizardFrame.GetTranslation("~QuestionOpenTeldevelPage");

              // Version 1.0 is the marker stored by the No answer below, so a stored major of 1
              // suppresses the prompt; otherwise it waits CodeMeterUpdateReminderTimeSpan after
              // the last recorded date.
              if (lastCheckedCodemeterRuntimeVersion.Major != 1)
              {
                DateTime currentTime = DateTime.Now;
                if (currentTime.Subtract(lastCheckedCodemeterRuntimeVersionDate) >= WizardFrame.CodeMeterUpdateReminderTimeSpan)
                {
                  var dlg2 = new AskForTeldevelUpdate(
                    msg,
                    title, 
                    WizardFrame.GetTranslation("~ButtonYesOpenDownloadPage"), 
                    WizardFrame.GetTranslation("~ButtonRemindMeLater"), 
                    WizardFrame.GetTranslation("~ButtonNeverRemindAboutCodeMeterUpdates"), 
                    WizardFrame.GetTranslation("~ButtonCancel")
                  );
                  // Yes opens the download page or reports a server error, No stores the 1.0
                  // marker, and Retry stores the current time so the reminder interval starts
                  // again; other results change nothing.
                  var res = dlg2.ShowDialog(this);
                  if (res == DialogResult.Yes)
                  {
                    WizardFrame.FindCodemeterRuntimeUrl();
                    if (string.IsNullOrWhiteSpace(WizardFrame.codemeterRuntimeUrl))
                    {
                      msg = WizardFrame.GetTranslation("~MessageCannotAccessLicenseServer");
                      MessageBox.Show(this, msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                      Process.Start(WizardFrame.codemeterRuntimeUrl);
                    }
                  }
                  else if (res == DialogResult.No)
                  {
                    WizardFrame.SetLastCheckedCodemeterRuntimeVersionFromRegistry(new System.Version(1, 0));
                  }
                  else if (res == DialogResult.Retry)
                  {
                    WizardFrame.SetLastCheckedCodemeterRuntimeDateFromRegistry(DateTime.Now);
                  }
                }
              }
            }
          }

          var info = workerData.ticketInfo;
          // Unknown tickets only produce a warning; if errorCode is None the wizard still moves
          // on.
          if ((info != null) && (info.unknownTickets.Count > 0))
          {
            WizardFrame.aggregatedTickets = info;
            msg = WizardFrame.GetTranslation("~MessageUnknownTicketNumbersOnServer");
            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }

          // Success publishes the ticket info and hands over to the licenses page; ServerError and
          // every other code get their own messages.
          if (workerData.errorCode == ErrorCode.None)
          {
            WizardFrame.aggregatedTickets = info;
            WizardFrame.licensesPage.Show();
            this.Hide();
          }
          else if (workerData.errorCode == ErrorCode.ServerError)
          {
            msg = WizardFrame.GetTranslation("~MessageCannotAccessLicenseServer");
            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          else
          {
            msg = WizardFrame.GetTranslation("~MessageAnUnknownErrorHasOccurred");
            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
      }
      catch
      {
      }

      // Unlocks the page after any message or page switch, including when an exception was
      // swallowed above.
      SetEnableFlagOfControls(true);
    }

    /// <summary>
    /// Each time the page is shown, the current license, container and server selections are
    /// cleared and the page is unlocked. autoNext is cleared before NextButton_Click so it fires
    /// only once.
    /// </summary>
    private void WelcomePage_VisibleChanged(object sender, EventArgs e)
    {
      if (sender is Form form && form.Visible)
      {
        CodeMeterWrapper.proxyDialogParentWindow = this;
        WizardFrame.isNavigationDirNext = true;
        WizardFrame.currentLicense = null;
        WizardFrame.currentContainer = null;
        WizardFrame.currentServer = null;
        SetEnableFlagOfControls(true);
        enterTicketInfoLabel.Text = WizardFrame.GetTranslation("~EnterTicketInfo") + "\n\n" + WizardFrame.GetTranslation("~ManuallyLicenseTransferInfo");
        if (autoNext)
        {
          autoNext = false;
          NextButton_Click(null, null);
        }
      }
    }

    /// <summary>
    /// Only resolves the download URL; the completed handler reads it from
    /// WizardFrame.codemeterRuntimeUrl.
    /// </summary>
    private void GetAttributeValueFromServerWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        WizardFrame.FindCodemeterRuntimeUrl();
    }

    private void GetAttributeValueFromServerWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      this.progressBar.Visible = false;
      this.progressBar.Enabled = false;
      // Re-enables Next, which NextButton_Click disabled before starting this worker.
      this.nextButton.Enabled = true;
      if (string.IsNullOrWhiteSpace(WizardFrame.codemeterRuntimeUrl))
      {
        string msg = WizardFrame.GetTranslation("~MessageCannotAccessLicenseServer");
        string title = WizardFrame.GetTranslation("~LicenseActivationWizard");
        MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      else
      {
        Process.Start(WizardFrame.codemeterRuntimeUrl);
      }
    }

    private void EnterMultipleTicketsButton_Click(object sender, EventArgs e)
    {
      // The dialog is prefilled with the whole list and the caret is placed at the end of the
      // text.
      WizardFrame.enterMultipleTicketsDialog.ticketIds_tb.Text = WizardFrame.TicketIdsToString(WizardFrame.ticketIds);
      WizardFrame.enterMultipleTicketsDialog.ticketIds_tb.Select(WizardFrame.enterMultipleTicketsDialog.ticketIds_tb.Text.Length, 0);

      if (WizardFrame.enterMultipleTicketsDialog.ShowDialog(this) == DialogResult.OK)
      {
        // Clear the textboxes since the ticket have changed
        ticket2_tb.Text = "";
        // Boxes 2 to 5 are cleared before the list is replaced, so their handlers still run
        // against the old list, which is then discarded.
        ticket3_tb.Text = "";
        ticket4_tb.Text = "";
        ticket5_tb.Text = "";

        WizardFrame.ticketIds = WizardFrame.enterMultipleTicketsDialog.ticketIds;

        var firstTicket = "";
        if(WizardFrame.ticketIds.Count > 0)
          firstTicket = WizardFrame.ticketIds[0];
        // Setting box 1 raises its handler, which splits a dashed ticket across the boxes and
        // revalidates against the new list.
        ticket1_tb.Text = firstTicket;

      }
    }

    /// <summary>
    /// Releases designer components before the base page cleans up.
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
    /// Builds the layout and wires every event handler used above, so renaming a handler means
    /// updating it here. The ticket boxes force upper case, and getTicketInfoWorker is set to
    /// report progress and support cancellation.
    /// </summary>
    private void InitializeComponent()
    {
      this.languageComboBox = new System.Windows.Forms.ComboBox();
      this.languageslabel = new System.Windows.Forms.Label();
      this.ticket1_tb = new System.Windows.Forms.TextBox();
      this.ticket2_tb = new System.Windows.Forms.TextBox();
      this.ticket3_tb = new System.Windows.Forms.TextBox();
      this.ticket5_tb = new System.Windows.Forms.TextBox();
      this.ticket4_tb = new System.Windows.Forms.TextBox();
      this.dash1 = new System.Windows.Forms.Label();
      this.dash2 = new System.Windows.Forms.Label();
      this.dash3 = new System.Windows.Forms.Label();
      this.dash4 = new System.Windows.Forms.Label();
      this.enterTicketLabel = new System.Windows.Forms.Label();
      this.enterTicketInfoLabel = new System.Windows.Forms.Label();
      this.getTicketInfoWorker = new System.ComponentModel.BackgroundWorker();
      this.progressBar = new System.Windows.Forms.ProgressBar();
      this.openBrowserButton = new System.Windows.Forms.Button();
      this.getAttributeValueFromServerWorker = new System.ComponentModel.BackgroundWorker();
      this.enterMultipleTicketsButton = new System.Windows.Forms.Button();
      this.totalNumberLabel = new System.Windows.Forms.Label();
      this.header.SuspendLayout();
      this.footer.SuspendLayout();
      this.infoPanel.SuspendLayout();
      this.mainPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // infoPanel
      // 
      this.infoPanel.Controls.Add(this.languageslabel);
      this.infoPanel.Controls.Add(this.languageComboBox);
      this.infoPanel.Controls.SetChildIndex(this.infoLabel, 0);
      this.infoPanel.Controls.SetChildIndex(this.languageComboBox, 0);
      this.infoPanel.Controls.SetChildIndex(this.languageslabel, 0);
      // 
      // mainPanel
      // 
      this.mainPanel.Controls.Add(this.totalNumberLabel);
      this.mainPanel.Controls.Add(this.enterMultipleTicketsButton);
      this.mainPanel.Controls.Add(this.openBrowserButton);
      this.mainPanel.Controls.Add(this.progressBar);
      this.mainPanel.Controls.Add(this.enterTicketInfoLabel);
      this.mainPanel.Controls.Add(this.enterTicketLabel);
      this.mainPanel.Controls.Add(this.dash4);
      this.mainPanel.Controls.Add(this.dash3);
      this.mainPanel.Controls.Add(this.dash2);
      this.mainPanel.Controls.Add(this.dash1);
      this.mainPanel.Controls.Add(this.ticket4_tb);
      this.mainPanel.Controls.Add(this.ticket5_tb);
      this.mainPanel.Controls.Add(this.ticket3_tb);
      this.mainPanel.Controls.Add(this.ticket2_tb);
      this.mainPanel.Controls.Add(this.ticket1_tb);
      // 
      // previousButton
      // 
      this.previousButton.Text = "~ButtonPrevious";
      // 
      // languageComboBox
      // 
      this.languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.languageComboBox.FormattingEnabled = true;
      this.languageComboBox.Location = new System.Drawing.Point(12, 23);
      this.languageComboBox.Name = "languageComboBox";
      this.languageComboBox.Size = new System.Drawing.Size(211, 21);
      this.languageComboBox.TabIndex = 0;
      this.languageComboBox.SelectedValueChanged += new System.EventHandler(this.LanguageComboBox_SelectedValueChanged);
      // 
      // languageslabel
      // 
      this.languageslabel.AutoSize = true;
      this.languageslabel.Location = new System.Drawing.Point(241, 26);
      this.languageslabel.Name = "languageslabel";
      this.languageslabel.Size = new System.Drawing.Size(0, 13);
      this.languageslabel.TabIndex = 2;
      // 
      // ticket1_tb
      // 
      this.ticket1_tb.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.ticket1_tb.Location = new System.Drawing.Point(171, 20);
      this.ticket1_tb.Name = "ticket1_tb";
      this.ticket1_tb.Size = new System.Drawing.Size(75, 20);
      this.ticket1_tb.TabIndex = 0;
      this.ticket1_tb.TextChanged += new System.EventHandler(this.Ticket1_tb_TextChanged);
      // 
      // ticket2_tb
      // 
      this.ticket2_tb.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.ticket2_tb.Location = new System.Drawing.Point(263, 20);
      this.ticket2_tb.Name = "ticket2_tb";
      this.ticket2_tb.Size = new System.Drawing.Size(75, 20);
      this.ticket2_tb.TabIndex = 1;
      this.ticket2_tb.TextChanged += new System.EventHandler(this.Ticket2_tb_TextChanged);
      // 
      // ticket3_tb
      // 
      this.ticket3_tb.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.ticket3_tb.Location = new System.Drawing.Point(355, 20);
      this.ticket3_tb.Name = "ticket3_tb";
      this.ticket3_tb.Size = new System.Drawing.Size(75, 20);
      this.ticket3_tb.TabIndex = 2;
      this.ticket3_tb.TextChanged += new System.EventHandler(this.Ticket3_tb_TextChanged);
      // 
      // ticket5_tb
      // 
      this.ticket5_tb.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.ticket5_tb.Location = new System.Drawing.Point(539, 20);
      this.ticket5_tb.Name = "ticket5_tb";
      this.ticket5_tb.Size = new System.Drawing.Size(75, 20);
      this.ticket5_tb.TabIndex = 4;
      this.ticket5_tb.TextChanged += new System.EventHandler(this.Ticket5_tb_TextChanged);
      // 
      // ticket4_tb
      // 
      this.ticket4_tb.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.ticket4_tb.Location = new System.Drawing.Point(447, 20);
      this.ticket4_tb.Name = "ticket4_tb";
      this.ticket4_tb.Size = new System.Drawing.Size(75, 20);
      this.ticket4_tb.TabIndex = 3;
      this.ticket4_tb.TextChanged += new System.EventHandler(this.Ticket4_tb_TextChanged);
      // 
      // dash1
      // 
      this.dash1.AutoSize = true;
      this.dash1.Location = new System.Drawing.Point(250, 23);
      this.dash1.Name = "dash1";
      this.dash1.Size = new System.Drawing.Size(10, 13);
      this.dash1.TabIndex = 5;
      this.dash1.Text = "-";
      this.dash1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // dash2
      // 
      this.dash2.AutoSize = true;
      this.dash2.Location = new System.Drawing.Point(342, 23);
      this.dash2.Name = "dash2";
      this.dash2.Size = new System.Drawing.Size(10, 13);
      this.dash2.TabIndex = 6;
      this.dash2.Text = "-";
      this.dash2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // dash3
      // 
      this.dash3.AutoSize = true;
      this.dash3.Location = new System.Drawing.Point(434, 23);
      this.dash3.Name = "dash3";
      this.dash3.Size = new System.Drawing.Size(10, 13);
      this.dash3.TabIndex = 7;
      this.dash3.Text = "-";
      this.dash3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // dash4
      // 
      this.dash4.AutoSize = true;
      this.dash4.Location = new System.Drawing.Point(526, 23);
      this.dash4.Name = "dash4";
      this.dash4.Size = new System.Drawing.Size(10, 13);
      this.dash4.TabIndex = 8;
      this.dash4.Text = "-";
      this.dash4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // enterTicketLabel
      // 
      this.enterTicketLabel.AutoSize = true;
      this.enterTicketLabel.Location = new System.Drawing.Point(12, 23);
      this.enterTicketLabel.Name = "enterTicketLabel";
      this.enterTicketLabel.Size = new System.Drawing.Size(81, 13);
      this.enterTicketLabel.TabIndex = 9;
      this.enterTicketLabel.Text = "~TicketNumber";
      // 
      // enterTicketInfoLabel
      // 
      this.enterTicketInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.enterTicketInfoLabel.Location = new System.Drawing.Point(12, 94);
      this.enterTicketInfoLabel.Name = "enterTicketInfoLabel";
      this.enterTicketInfoLabel.Size = new System.Drawing.Size(776, 130);
      this.enterTicketInfoLabel.TabIndex = 10;
      this.enterTicketInfoLabel.Text = "* Enter Ticket Info *";
      // 
      // getTicketInfoWorker
      // 
      this.getTicketInfoWorker.WorkerReportsProgress = true;
      this.getTicketInfoWorker.WorkerSupportsCancellation = true;
      this.getTicketInfoWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.GetTicketInfoWorker_DoWork);
      this.getTicketInfoWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.GetTicketInfoWorker_ProgressChanged);
      this.getTicketInfoWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.GetTicketInfoWorker_RunWorkerCompleted);
      // 
      // progressBar
      // 
      this.progressBar.Enabled = false;
      this.progressBar.Location = new System.Drawing.Point(12, 268);
      this.progressBar.Name = "progressBar";
      this.progressBar.Size = new System.Drawing.Size(778, 20);
      this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      this.progressBar.TabIndex = 11;
      this.progressBar.Visible = false;
      // 
      // openBrowserButton
      // 
      this.openBrowserButton.AutoSize = true;
      this.openBrowserButton.Location = new System.Drawing.Point(12, 239);
      this.openBrowserButton.Name = "openBrowserButton";
      this.openBrowserButton.Size = new System.Drawing.Size(98, 23);
      this.openBrowserButton.TabIndex = 12;
      this.openBrowserButton.Text = "* Open Browser *";
      this.openBrowserButton.UseVisualStyleBackColor = true;
      this.openBrowserButton.Click += new System.EventHandler(this.OpenBrowserButton_Click);
      // 
      // getAttributeValueFromServerWorker
      // 
      this.getAttributeValueFromServerWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.GetAttributeValueFromServerWorker_DoWork);
      this.getAttributeValueFromServerWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.GetAttributeValueFromServerWorker_RunWorkerCompleted);
      // 
      // enterMultipleTicketsButton
      // 
      this.enterMultipleTicketsButton.AutoSize = true;
      this.enterMultipleTicketsButton.Location = new System.Drawing.Point(171, 54);
      this.enterMultipleTicketsButton.Name = "enterMultipleTicketsButton";
      this.enterMultipleTicketsButton.Size = new System.Drawing.Size(443, 23);
      this.enterMultipleTicketsButton.TabIndex = 13;
      this.enterMultipleTicketsButton.Text = "~ButtonViewOrEditAllTicketNumbers";
      this.enterMultipleTicketsButton.UseVisualStyleBackColor = true;
      this.enterMultipleTicketsButton.Click += new System.EventHandler(this.EnterMultipleTicketsButton_Click);
      // 
      // totalNumberLabel
      // 
      this.totalNumberLabel.AutoSize = true;
      this.totalNumberLabel.Location = new System.Drawing.Point(12, 59);
      this.totalNumberLabel.Name = "totalNumberLabel";
      this.totalNumberLabel.Size = new System.Drawing.Size(82, 13);
      this.totalNumberLabel.TabIndex = 14;
      this.totalNumberLabel.Text = "* TotalNumber *";
      // 
      // WelcomePage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(800, 444);
      this.Name = "WelcomePage";
      this.Load += new System.EventHandler(this.WelcomePage_Load);
      this.VisibleChanged += new System.EventHandler(this.WelcomePage_VisibleChanged);
      this.header.ResumeLayout(false);
      this.header.PerformLayout();
      this.footer.ResumeLayout(false);
      this.footer.PerformLayout();
      this.infoPanel.ResumeLayout(false);
      this.infoPanel.PerformLayout();
      this.mainPanel.ResumeLayout(false);
      this.mainPanel.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
