/*
 * Lists licenses in a grid, one row per license, grouped and colored by state, and hands the
 * clicked license on to the next wizard page through static WizardFrame fields. Each time the page
 * becomes visible, the state flags are reset and FillLicensesInGridView rebuilds the rows and
 * starts a background worker. That worker waits for the server discovery to finish and then fills
 * serverOfLicenseTable by asking the local host and each found server which containers they hold.
 * When it completes, SetServersInGridView writes host names and action texts into the rows. The
 * click handler later reads the license from column 0 and the host from column 3.
 */
using CmApi;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace VellaZo
{
  public partial class LicensesPage : WizardPage
  {
    /// <summary>
    /// Row colors; colorUnknown, colorFree and colorContinue match the legend panels, while
    /// colorUpdate marks both reactivatable and replacement rows and plain activated rows keep the
    /// default background.
    /// </summary>
    private Color colorUnknown = Color.FromArgb(255, 150, 0);
    private Color colorFree = Color.FromArgb(128, 202, 61);
    private Color colorUpdate = Color.FromArgb(200, 230, 250);
    private Color colorContinue = Color.FromArgb(255, 214, 0);

    // Liste aller Lizenzen-Server
    public static Dictionary<AggregatedLicenses, WizardFrame.Server> serverOfLicenseTable;

    /// <summary>
    /// Set by FillLicensesInGridView while it adds rows and read by LicensesPage_VisibleChanged to
    /// choose the info message; that handler resets all three to false before each refill.
    /// </summary>
    private bool freeLicenseAvailable = true;
    private bool replacementLicenseAvailable = false;
    private bool licenseToReactivatedAvailable = false;

    /// <summary>
    /// headerLabel and infoLabel belong to the base page and are set before InitializeComponent
    /// builds this page's own controls.
    /// </summary>
    public LicensesPage()
    {
      this.headerLabel.Text = "~SelectLicense";
      this.infoLabel.Text = "~LicenseActionInfo";
      this.helpId = "activation-wizard-licenses";
      InitializeComponent();
      // The designer centers every column header, so this left-aligns only the name header to
      // match the left-aligned names below it.
      licensesGridView.Columns[0].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;

      // The table is static but is replaced with an empty one whenever a new page is constructed,
      // so results from an older instance are not kept.
      serverOfLicenseTable = new Dictionary<AggregatedLicenses, WizardFrame.Server>();
    }

    /// <summary>
    /// Handles a click on the Action or Ticket column of a row. It clears the shared WizardFrame
    /// selection, then picks a branch by license state and shows the next page. Any path that does
    /// not leave the page, including an exception, ends with currentLicense reset to null.
    /// </summary>
    private void licensesGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      // Only clicks in Column5 (Action) or later pass, and header clicks with RowIndex -1 are
      // ignored.
      if ((e == null) || (e.ColumnIndex < licensesGridView.Columns["Column5"].Index) || (e.RowIndex < 0))
        return;
      // Clear latest informationen
      WizardFrame.currentLicense = null;
      WizardFrame.deactivateLicensesBeforeReplacement = false;
      WizardFrame.licensesToDeactivateBeforeReplacement = null;

      // Marks the move as forward navigation; LicensesPage_VisibleChanged shows its message boxes
      // only while this flag is true.
      WizardFrame.isNavigationDirNext = true;

      try
      {
        DataGridViewRow selectedRow = licensesGridView.Rows[e.RowIndex];
        // Is null for the unknown-tickets row, whose first cell holds a translated string and not
        // a license.
        AggregatedLicenses currentAggregatedLicenses = selectedRow.Cells[0].Value as AggregatedLicenses;
        // Wenn die Anzeige-Spalte angeklickt wird, dann werden die dazugehörigen Ticket-Nummern angezeigt
        if (e.ColumnIndex == licensesGridView.Columns["Column6"].Index)
        {
          // The unknown-tickets row is always added first by FillLicensesInGridView, so it can
          // only be row 0.
          bool unknownVoucherRow = (e.RowIndex == 0 && selectedRow.Cells[0].Value is string);
          // Duplicate ticket ids are dropped so each id is listed once; for tickets A, B, A the
          // text becomes "A", "B" on separate lines and the count passed to the dialog is 2.
          HashSet<string> ticketsBuffer = new HashSet<string>();
          string ticketsString = "";
          string titleString;

          if (unknownVoucherRow)
          {
            titleString = WizardFrame.GetTranslation("~TitleUnknownTicketNumbers");
            foreach (string aTicket in WizardFrame.aggregatedTickets.unknownTickets)
            {
              if (!ticketsBuffer.Contains(aTicket))
              {
                ticketsBuffer.Add(aTicket);
                ticketsString += aTicket + Environment.NewLine;
              }
            }
          }
          else
          {
            titleString = currentAggregatedLicenses.name;
            foreach (AggregatedLicenses.TicketIdAndLicenseId ticketIdAndLicenseId in currentAggregatedLicenses.ticketIdAndLicenseIdList)
            {
              if (!ticketsBuffer.Contains(ticketIdAndLicenseId.ticketId))
              {
                ticketsBuffer.Add(ticketIdAndLicenseId.ticketId);
                ticketsString += ticketIdAndLicenseId.ticketId + Environment.NewLine;
              }
            }
          }
          WizardFrame.showMultipleTicketIdsDialog.Init(titleString,
            ticketsString, ticketsBuffer.Count);
          WizardFrame.showMultipleTicketIdsDialog.ShowDialog(this);
          return;
        }

        // Reached for a click in the Action column of the unknown-tickets row, which has nothing
        // to act on.
        if (currentAggregatedLicenses == null) return;

        // The branches are tested in this order, so a license that matches several states takes
        // the first matching branch.
        if (currentAggregatedLicenses.NotActivated)
        {
          WizardFrame.currentLicense = currentAggregatedLicenses;
          WizardFrame.numOfLicsToActivatePage.licenseNameLabel.Text = currentAggregatedLicenses.name;
          WizardFrame.numOfLicsToActivatePage.licenseCountLabel.Text = currentAggregatedLicenses.LicenseCount.ToString();
          // Maximum is set before Value because NumericUpDown throws when Value is outside its
          // range; the count is preselected at the full license count.
          WizardFrame.numOfLicsToActivatePage.numOfChosenlicensesNumUD.Maximum = currentAggregatedLicenses.LicenseCount;
          WizardFrame.numOfLicsToActivatePage.numOfChosenlicensesNumUD.Value = currentAggregatedLicenses.LicenseCount;
          WizardFrame.numOfLicsToActivatePage.Show();
          this.Hide();
          return;
        }
        else if (currentAggregatedLicenses.CanBeReactivated)
        {
          string messageTitle = WizardFrame.GetTranslation("~RestoreLicensesMessageTitle");
          string message = WizardFrame.GetTranslation("~RestoreLicensesMessage");
          // The Yes/No prompt defaults to No, so pressing Enter cancels the restore.
          if (DialogResult.No == MessageBox.Show(message,
            messageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2))
            return;
          WizardFrame.currentLicense = currentAggregatedLicenses;
          WizardFrame.numOfLicsToActivatePage.licenseNameLabel.Text = currentAggregatedLicenses.name;
          WizardFrame.numOfLicsToActivatePage.licenseCountLabel.Text = currentAggregatedLicenses.LicenseCount.ToString();
          WizardFrame.numOfLicsToActivatePage.numOfChosenlicensesNumUD.Maximum = currentAggregatedLicenses.LicenseCount;
          WizardFrame.numOfLicsToActivatePage.numOfChosenlicensesNumUD.Value = currentAggregatedLicenses.LicenseCount;
          WizardFrame.numOfLicsToActivatePage.Show();
          this.Hide();
          return;
        }
        else if (currentAggregatedLicenses.IsReplacementLicense)
        {
          // This is non-null when another license must be deactivated before the replacement can
          // be applied.
          WizardFrame.licensesToDeactivateBeforeReplacement =
            WizardFrame.aggregatedTickets.FindLicenseToDeactivateBeforeReplacement(currentAggregatedLicenses);
          DataGridViewButtonCell buttonCell = selectedRow.Cells[4] as DataGridViewButtonCell;
          // The action text is empty until SetServersInGridView has found a host for this license,
          // so a click before or without a host does nothing.
          if (buttonCell != null && buttonCell.Value != null && buttonCell.Value.ToString() != "")
          {
            WizardFrame.currentServer = null;
            // Column 3 may hold a host name string taken from hostOfContainer instead of a Server;
            // the cast then gives null and the container is built without a host.
            WizardFrame.Server host = selectedRow.Cells[3].Value as WizardFrame.Server;
            // A local host leaves currentServer null, so the later pages work on the local
            // machine.
            if (host != null && host.local == false)
              WizardFrame.currentServer = host;


            if (WizardFrame.licensesToDeactivateBeforeReplacement == null) // license without RehostFor, move to moved or McmBoxedLicense
            {
              WizardFrame.currentLicense = currentAggregatedLicenses;
              WizardFrame.numOfChosenLics = currentAggregatedLicenses.LicenseCount;

              WizardFrame.numOfLicsToActivatePage.licenseNameLabel.Text = currentAggregatedLicenses.name;
              WizardFrame.numOfLicsToActivatePage.licenseCountLabel.Text = currentAggregatedLicenses.LicenseCount.ToString();
              WizardFrame.numOfLicsToActivatePage.numOfChosenlicensesNumUD.Maximum = currentAggregatedLicenses.LicenseCount;
              WizardFrame.numOfLicsToActivatePage.numOfChosenlicensesNumUD.Value = currentAggregatedLicenses.LicenseCount;

              WizardFrame.currentContainer = new WizardFrame.CmContainer(currentAggregatedLicenses.container, host);
              // continue with first page after start notice
              WizardFrame.activationPage.Show();
              this.Hide();
              return;
            }
            else // license has to be move into right container of moved seats or McmBoxedLicenses
            {
              // The deactivation page runs first; the flag and the stored license let the later
              // pages apply the replacement afterwards.
              WizardFrame.deactivateLicensesBeforeReplacement = true;
              WizardFrame.currentLicense = currentAggregatedLicenses;
              WizardFrame.numOfChosenLics = currentAggregatedLicenses.LicenseCount;
              WizardFrame.deActivationPage.Show();
              this.Hide();
              return;
            }
          }
        }
        else if (currentAggregatedLicenses.CanBeDeactivated)
        {
          DataGridViewButtonCell buttonCell = selectedRow.Cells[4] as DataGridViewButtonCell;
          // As with replacement licenses, this only acts once the server search has written an
          // action text for the row.
          if (buttonCell != null && buttonCell.Value != null && buttonCell.Value.ToString() != "")
          {
            WizardFrame.currentLicense = currentAggregatedLicenses;
            WizardFrame.currentServer = null;
            WizardFrame.Server host = selectedRow.Cells[3].Value as WizardFrame.Server;
            if (host != null && host.local == false)
              WizardFrame.currentServer = host;

            WizardFrame.numOfLicsToDeActivatePage.licenseNameLabel.Text = currentAggregatedLicenses.name;
            WizardFrame.numOfLicsToDeActivatePage.licenseCountLabel.Text = currentAggregatedLicenses.LicenseCount.ToString();
            WizardFrame.numOfLicsToDeActivatePage.numOfChosenlicensesNumUD.Maximum = currentAggregatedLicenses.LicenseCount;
            WizardFrame.numOfLicsToDeActivatePage.numOfChosenlicensesNumUD.Value = currentAggregatedLicenses.LicenseCount;

            WizardFrame.borrowOrDeactivatePage.Show();
            this.Hide();
            return;
          }
        }
        else if (currentAggregatedLicenses.NotConfirmed)
        {
          DataGridViewButtonCell buttonCell = selectedRow.Cells[4] as DataGridViewButtonCell;
          if (buttonCell != null && buttonCell.Value != null && buttonCell.Value.ToString() != "")
          {
            WizardFrame.currentLicense = currentAggregatedLicenses;
            WizardFrame.currentServer = null;
            WizardFrame.Server host = selectedRow.Cells[3].Value as WizardFrame.Server;
            if (host != null && host.local == false)
              WizardFrame.currentServer = host;

            WizardFrame.numOfChosenLics = currentAggregatedLicenses.LicenseCount;
            WizardFrame.currentContainer = new WizardFrame.CmContainer(currentAggregatedLicenses.container, host);
            // A not-confirmed activation resumes at the confirmation page with the full license
            // count.
            WizardFrame.confirmActivationPage.Show();
            this.Hide();
            return;
          }
        }
      }
      catch { }
      WizardFrame.currentLicense = null;
    }

    /// <summary>
    /// Rebuilds the whole grid from WizardFrame.aggregatedTickets in a fixed group order and sets
    /// the availability flags. Host names and most action texts are filled later, by
    /// SetServersInGridView. The guard requires exactly the six designer columns, because every row
    /// writes cells by index 0 to 5.
    /// </summary>
    public void FillLicensesInGridView()
    {
      if (licensesGridView == null || licensesGridView.Columns.Count != 6)
        return;
      this.SuspendLayout();
      licensesGridView.Rows.Clear();

      licensesGridView.Columns[0].HeaderText = WizardFrame.GetTranslation("~FrmTxtName");
      licensesGridView.Columns[1].HeaderText = WizardFrame.GetTranslation("~LicenseCount");
      // This header is a fixed text and is not translated.
      licensesGridView.Columns[2].HeaderText = "CmContainer";
      licensesGridView.Columns[3].HeaderText = WizardFrame.GetTranslation("~TableColumnLicenseServer");
      licensesGridView.Columns[4].HeaderText = WizardFrame.GetTranslation("~Action");
      licensesGridView.Columns[5].HeaderText = WizardFrame.GetTranslation("~TicketNumber");

      DataGridViewButtonCell buttonCell;

      // First add a row for the unknown ticket numbers.
      if (WizardFrame.aggregatedTickets.unknownTickets.Count > 0)
      {
        DataGridViewRow row = licensesGridView.Rows[licensesGridView.Rows.Add()];
        row.DefaultCellStyle.BackColor = colorUnknown;
        row.Cells[0].Value = WizardFrame.GetTranslation("~TitleUnknownTicketNumbers");
        // Column 3 is not set here; the server search skips this row because it holds no license.
        row.Cells[1].Value = "";
        row.Cells[2].Value = "";
        buttonCell = row.Cells[4] as DataGridViewButtonCell;
        if (buttonCell != null)
        {
          buttonCell.Value = "";
        }
        buttonCell = row.Cells[5] as DataGridViewButtonCell;
        if (buttonCell != null)
        {
          buttonCell.Value = WizardFrame.GetTranslation("~DoDisplay");
        }
      }

      // Step 1: First fill the grid-view with all not activated licenses. (aggregatedTickets.nonActivatedLicenses)
      foreach (AggregatedLicenses aggLic in WizardFrame.aggregatedTickets.nonActivatedLicenses)
      {
        DataGridViewRow row = licensesGridView.Rows[licensesGridView.Rows.Add()];
        row.DefaultCellStyle.BackColor = colorFree;
        row.Cells[0].Value = aggLic;
        row.Cells[1].Value = aggLic.LicenseCount;
        row.Cells[2].Value = "";
        buttonCell = row.Cells[4] as DataGridViewButtonCell;
        if (buttonCell != null)
        {
          // Columns 4 and 5 are button columns, so this cast succeeds for every row and the flag
          // is set whenever the group has any license.
          freeLicenseAvailable = true;
          buttonCell.Value = WizardFrame.GetTranslation("~Activate");
        }
        buttonCell = row.Cells[5] as DataGridViewButtonCell;
        if (buttonCell != null)
        {
          buttonCell.Value = WizardFrame.GetTranslation("~DoDisplay");
        }
      }

      // Step 2: Add licenses, which are activated but aviable for RehostFor.
      foreach (AggregatedLicenses aggLic in WizardFrame.aggregatedTickets.activatedAndCanBeReactivatedLicenses)
      {
        DataGridViewRow row = licensesGridView.Rows[licensesGridView.Rows.Add()];
        // This is the only group whose action text is set before the server search; a click on it
        // asks for confirmation before the restore.
        row.DefaultCellStyle.BackColor = colorUpdate;
        row.Cells[0].Value = aggLic;
        row.Cells[1].Value = aggLic.LicenseCount;
        row.Cells[2].Value = aggLic.container;
        buttonCell = row.Cells[4] as DataGridViewButtonCell;
        if (buttonCell != null)
        {
          licenseToReactivatedAvailable = true;
          buttonCell.Value = WizardFrame.GetTranslation("~RestoreLicenses");
        }
        buttonCell = row.Cells[5] as DataGridViewButtonCell;
        if (buttonCell != null)
        {
          buttonCell.Value = WizardFrame.GetTranslation("~DoDisplay");
        }
      }

      // Step 3: Add replacement licenses.
      foreach (AggregatedLicenses aggLic in WizardFrame.aggregatedTickets.replacementLicenses)
      {
        DataGridViewRow row = licensesGridView.Rows[licensesGridView.Rows.Add()];
        row.DefaultCellStyle.BackColor = colorUpdate;
        row.Cells[0].Value = aggLic;
        row.Cells[1].Value = aggLic.LicenseCount;
        row.Cells[2].Value = aggLic.container;
        buttonCell = row.Cells[4] as DataGridViewButtonCell;
        // The action stays empty until a host is found, but the flag is already set so the page
        // can warn that an update exists.
        if (buttonCell != null)
        {
          replacementLicenseAvailable = true;
          buttonCell.Value = "";
        }
        buttonCell = row.Cells[5] as DataGridViewButtonCell;
        if (buttonCell != null)
        {
          buttonCell.Value = WizardFrame.GetTranslation("~DoDisplay");
        }
      }

      // Step 4: Now fill the grid-view with all activated licenses.
      foreach (AggregatedLicenses aggLic in WizardFrame.aggregatedTickets.activatedLicenses)
      {
        // Activated rows get no background color, matching the white legend panel, and an empty
        // action until SetServersInGridView sets a deactivate text once a host is found.
        DataGridViewRow row = licensesGridView.Rows[licensesGridView.Rows.Add()];
        row.Cells[0].Value = aggLic;
        row.Cells[1].Value = aggLic.LicenseCount;
        row.Cells[2].Value = aggLic.container;
        buttonCell = row.Cells[4] as DataGridViewButtonCell;
        if (buttonCell != null)
        {
          buttonCell.Value = "";
        }
        buttonCell = row.Cells[5] as DataGridViewButtonCell;
        if (buttonCell != null)
        {
          buttonCell.Value = WizardFrame.GetTranslation("~DoDisplay");
        }
      }
      // Step 5: Now add licenses which are actvated and continue ones.
      foreach (AggregatedLicenses aggLic in WizardFrame.aggregatedTickets.activatedButNotConfirmedLicenses)
      {
        DataGridViewRow row = licensesGridView.Rows[licensesGridView.Rows.Add()];
        row.DefaultCellStyle.BackColor = colorContinue;
        row.Cells[0].Value = aggLic;
        row.Cells[1].Value = aggLic.LicenseCount;
        row.Cells[2].Value = aggLic.container;
        buttonCell = row.Cells[4] as DataGridViewButtonCell;
        if (buttonCell != null)
        {
          buttonCell.Value = "";
        }
        buttonCell = row.Cells[5] as DataGridViewButtonCell;
        if (buttonCell != null)
        {
          buttonCell.Value = WizardFrame.GetTranslation("~DoDisplay");
        }
      }
      // Columns are sized to the new content before the layout is resumed.
      licensesGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
      this.ResumeLayout(true);

      // search the servers holding the licenses in the background
      if (!this.waitingForServersWorker.IsBusy)
      {
        this.searchingServersLabel.Visible = true;
        this.progressBar.Visible = true;
        this.waitingForServersWorker.RunWorkerAsync();
      }
    }

    // Suchen Lizenzen auf Server und Ausgabe der Hostdaten
    public void SetServersInGridView()
    {
      if (licensesGridView == null || licensesGridView.Columns.Count != 6 || licensesGridView.Rows == null)
        return;

      // Becomes true when any replacement license could not be found on a server; this switches
      // the info label to a warning at the end.
      bool replacementLicenseWithOutHost = false;
      this.SuspendLayout();

      try
      {
        foreach (DataGridViewRow row in licensesGridView.Rows)
        {
          AggregatedLicenses aggLic = row.Cells[0].Value as AggregatedLicenses;
          if (aggLic == null) continue;

          // Reactivatable rows are not looked up in serverOfLicenseTable; they only show the
          // recorded host of their reference container and keep their restore action.
          if (aggLic.CanBeReactivated)
          {
            string hostOfCmContainer;
            if (WizardFrame.aggregatedTickets.hostOfContainer.TryGetValue(
              aggLic.referenceLicense.cmcontainer, out hostOfCmContainer))
            {
              row.Cells[3].Value = hostOfCmContainer;
            }
            continue;
          }

          // Search all servers for this license.
          WizardFrame.Server host;
          // A hit means FindServerOfLicense found the container, so the row gets a Server object
          // and an action text chosen by state, checked in the same order as the click handler.
          if (serverOfLicenseTable.TryGetValue(aggLic, out host))
          {
            row.Cells[3].Value = host;
            // Fill in ActionMessage for ommited licenses
            DataGridViewButtonCell buttonCell;
            if (aggLic.IsReplacementLicense)
            {
              buttonCell = (row.Cells[4] as DataGridViewButtonCell);
              if (buttonCell != null)
                buttonCell.Value = WizardFrame.GetTranslation("~UpdateLicense");
            }
            else if (aggLic.CanBeDeactivated)
            {
              buttonCell = (row.Cells[4] as DataGridViewButtonCell);
              if (buttonCell != null)
                buttonCell.Value = WizardFrame.GetTranslation("~DeactivateReHostLicense");
            }
            else if (aggLic.NotConfirmed)
            {
              buttonCell = (row.Cells[4] as DataGridViewButtonCell);
              if (buttonCell != null)
                buttonCell.Value = WizardFrame.GetTranslation("~ContinueActivation");
            }
          }
          else
          {
            if (aggLic.IsReplacementLicense)
              replacementLicenseWithOutHost = true;

            string hostOfCmContainer;
            if (WizardFrame.aggregatedTickets.hostOfContainer.TryGetValue(
              aggLic.referenceLicense.cmcontainer, out hostOfCmContainer))
            {
              // For a reference container "X" this shows "X (" plus the translated not-found
              // remark plus ")", and column 3 gets a host name string, not a Server, so the action
              // text stays empty.
              row.Cells[2].Value = aggLic.referenceLicense.cmcontainer + " (" + WizardFrame.GetTranslation("~RemarkNotFound") + ")";
              row.Cells[3].Value = hostOfCmContainer;
            }
          }
        }
        licensesGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);

        if (replacementLicenseWithOutHost)
        {
          this.licencensesInfoLabel.Visible = true;
          // This overrides the label text that LicensesPage_VisibleChanged set before the search
          // finished.
          this.licencensesInfoLabel.Text = WizardFrame.GetTranslation("~LicenseUpdateAvailableButNotAccessible");
        }
      }
      // In case the dialog is disposed while this method is running, there might be a disposed
      // object exception at the end of the method; this try-catch block handles such situations
      // silently.
      catch { }

      this.ResumeLayout(true);
    }

    // returns TRUE if the list contains the given containRname
    private static bool IsContainerInList(string containerName, string[] list)
    {
      // A null list counts as not found; the comparison is an exact, case-sensitive string match.
      if (list == null)
        return false;
      foreach (string containName in list)
      {
        if (containName == containerName)
          return true;
      }
      return false;
    }
    // returns Server with license (local or not local) else null
    public static WizardFrame.Server FindServerOfLicense(AggregatedLicenses lic)
    {
      try
      {
        string[] cmContainerList;
        for (int type = 0; type < lic.NumOfContainerTypes; type++)
        {
          if (lic.IsCmAct(type))
          {
            // search on local host for CmActs
            cmContainerList = CodeMeterWrapper.GetCmContainerList(null, true, lic.GetFirmCode(type), lic.GetCmActId(type));
            if (IsContainerInList(lic.container, cmContainerList))
              return new WizardFrame.Server();
            // search for CmAct Lizenzen in net
            if (WizardFrame.foundServers != null)
            {
              foreach (WizardFrame.Server server in WizardFrame.foundServers)
              {
                cmContainerList = CodeMeterWrapper.GetCmContainerList(server.ipAddress, true, lic.GetFirmCode(type), lic.GetCmActId(type));
                if (IsContainerInList(lic.container, cmContainerList))
                  return server;
              }
            }
          }
          else if (lic.IsCmDongle(type))
          {
            // Dongle queries pass false and no CmAct id, so only the firm code narrows the list.
            cmContainerList = CodeMeterWrapper.GetCmContainerList(null, false, lic.GetFirmCode(type), null);
            if (IsContainerInList(lic.container, cmContainerList))
              return new WizardFrame.Server();

            if (WizardFrame.foundServers != null)
            {
              foreach (WizardFrame.Server server in WizardFrame.foundServers)
              {
                cmContainerList = CodeMeterWrapper.GetCmContainerList(server.ipAddress, false, lic.GetFirmCode(type), null);
                if (IsContainerInList(lic.container, cmContainerList))
                  return server;
              }
            }
          }
        }
      }
      catch { }
      // Reached when no container matched or any query threw; an exception on one server ends the
      // whole search for this license instead of trying the rest.
      return null;
    }

    /// <summary>
    /// Clearing every selection keeps rows from being highlighted, so the state colors stay
    /// visible.
    /// </summary>
    private void licensesGridView_SelectionChanged(object sender, EventArgs e)
    {
      this.licensesGridView.ClearSelection();
    }


    /// <summary>
    /// Runs on the worker thread. It polls every 100 ms until the server discovery worker is idle,
    /// so WizardFrame.foundServers is complete before any lookup. It then rebuilds
    /// serverOfLicenseTable from the current grid rows.
    /// </summary>
    private void waitingForServersWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
      while (WizardFrame.findServersWorker.IsBusy == true)
      {
        Thread.Sleep(100);
      }
      try
      {
        serverOfLicenseTable.Clear();
        foreach (DataGridViewRow row in licensesGridView.Rows)
        {
          AggregatedLicenses aggLic = row.Cells[0].Value as AggregatedLicenses;
          if (aggLic != null)
          {
            AggregatedLicenses elicToDeactivateBeforeReplace = null;
            // For a replacement, the host of the license to deactivate first decides where the
            // update goes, so that license is searched instead when one exists.
            if (aggLic.IsReplacementLicense)
            {
              elicToDeactivateBeforeReplace =
                WizardFrame.aggregatedTickets.FindLicenseToDeactivateBeforeReplacement(aggLic);
            }
            WizardFrame.Server host = FindServerOfLicense(elicToDeactivateBeforeReplace != null ? elicToDeactivateBeforeReplace : aggLic);
            if (host != null)
            {
              // The host is stored under both licenses, so either one, when looked up by license,
              // gives the same server.
              serverOfLicenseTable[aggLic] = host;
              if (elicToDeactivateBeforeReplace != null) // Update licence, boxedLicense or MoveLicense 
                serverOfLicenseTable[elicToDeactivateBeforeReplace] = host;
            }
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// BackgroundWorker raises this on the thread that started it, so the grid and labels can be
    /// updated directly here.
    /// </summary>
    private void waitingForServersWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
    {
      SetServersInGridView();
      // The indicators are hidden only after the grid is updated, so the user sees the search
      // running until the results are in the grid.
      this.searchingServersLabel.Visible = false;
      this.progressBar.Visible = false;
    }

    /// <summary>
    /// Refreshes the page each time it is shown, but not when it is hidden. The flags are reset
    /// first because FillLicensesInGridView only ever sets them. The info text is then chosen by
    /// priority: an available replacement, then free or restorable licenses, then none at all.
    /// </summary>
    private void LicensesPage_VisibleChanged(object sender, EventArgs e)
    {
      LicensesPage lp = sender as LicensesPage;
      if (lp == null) return;
      try
      {
        if (lp.Visible == true)
        {
          // Resets a wizard-wide option each time this page is entered.
          WizardFrame.moveLicenseIntoLocalCmActContainer = false;

          this.searchingServersLabel.Text = WizardFrame.GetTranslation("~TitleWaitWhileSearchingLicenseServers");
          freeLicenseAvailable = false;
          replacementLicenseAvailable = false;
          licenseToReactivatedAvailable = false;
          this.FillLicensesInGridView();
          // The replacement warning wins even when free licenses are also listed.
          if (replacementLicenseAvailable)
          {
            if (WizardFrame.isNavigationDirNext)
            {
              string caption = WizardFrame.GetTranslation("~LicenseActivationWizard");
              MessageBox.Show(WizardFrame.GetTranslation("~LicenseUpdateAvailable"),
                caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            this.licencensesInfoLabel.Visible = true;
            this.licencensesInfoLabel.Text = WizardFrame.GetTranslation("~LicenseUpdateAvailable");
          }
          else if (freeLicenseAvailable || licenseToReactivatedAvailable)
          {
            this.licencensesInfoLabel.Visible = false;
            this.licencensesInfoLabel.Text = "";
          }
          else
          {
            if (WizardFrame.isNavigationDirNext)
            {
              string caption = WizardFrame.GetTranslation("~LicenseActivationWizard");
              MessageBox.Show(WizardFrame.GetTranslation("~NoFreeLicensesAvailable"),
                caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            this.licencensesInfoLabel.Visible = true;
            this.licencensesInfoLabel.Text = WizardFrame.GetTranslation("~NoFreeLicensesAvailable");
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// The page is set up in the constructor and refreshed in LicensesPage_VisibleChanged, so
    /// nothing is done on load.
    /// </summary>
    private void LicensesPage_Load(object sender, EventArgs e)
    {

    }
  }
}
