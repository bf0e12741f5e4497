/*
 * Shows a wizard page where the user picks where a license goes: a local entry, plus any servers
 * that WizardFrame has found. The list always starts with one default-constructed Server at index
 * 0, checked and selected. If WizardFrame.findServersWorker is still busy when the page loads, a
 * second worker polls it and adds the found servers once it stops. Next stores the checked entry
 * in WizardFrame.currentServer, and null means local. For a remote server whose runtime check
 * fails, another worker looks up a runtime URL and opens it instead of advancing.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace VellaZo
{
    public class LocalOrLanPage : VellaZo.WizardPage
    {
        System.ComponentModel.IContainer components = null;
        ProgressBar progressBar;
        Label searchingServersLabel;
        System.ComponentModel.BackgroundWorker waitingForServersWorker;
        CheckedListBox serversCheckedListBox;
        System.ComponentModel.BackgroundWorker getAttributeValueFromServerWorker;


        public LocalOrLanPage()
        {
            headerLabel.Text = "~SelectLocationOfLicense";
            infoLabel.Text = "~LocationOfLicenseInfoText";
            helpId = "activation-wizard-target";
            InitializeComponent();
        }

        void LocalOrLanPage_Load(object sender, EventArgs e)
        {
            // Clearing first keeps the entries from piling up if the page loads again.
            serversCheckedListBox.Items.Clear();
            WizardFrame.Server localDummyServer = new WizardFrame.Server();
            serversCheckedListBox.Items.AddRange(new object[]
            {
                localDummyServer
            });
            serversCheckedListBox.SelectedIndex = 0;
            serversCheckedListBox.SetItemCheckState(0, CheckState.Checked);

            // While the search is still running, the wait happens on a worker so the UI thread
            // stays free; otherwise the results can be added straight away.
            if (WizardFrame.findServersWorker.IsBusy)
            {
                searchingServersLabel.Visible = true;
                progressBar.Visible = true;
                waitingForServersWorker.RunWorkerAsync();
            }
            else
                fillServerList();
        }

        protected override void NextButton_Click(object sender, EventArgs e)
        {
            WizardFrame.isNavigationDirNext = true;

            if (WizardFrame.currentLicense == null) return;

            WizardFrame.currentServer = null;
            try
            {
                // The loop never breaks, so if several items are checked, the last checked one
                // wins.
                for (int i = 0; i < serversCheckedListBox.Items.Count; i++)
                {
                    if (serversCheckedListBox.GetItemCheckState(i) == CheckState.Checked)
                    {
                        WizardFrame.currentServer = (WizardFrame.Server)serversCheckedListBox.Items[i];
                    }
                }

                // With nothing checked, the wizard stays on this page.
                if (WizardFrame.currentServer == null)
                    return;

                // A local choice is passed on as a null currentServer rather than as the list
                // item.
                if (WizardFrame.currentServer.local == true)
                {
                    WizardFrame.currentServer = null;
                }
                else
                {
                    // When the remote check fails, the page never advances; answering Yes starts
                    // the URL lookup, and the IsBusy guard keeps RunWorkerAsync from being called
                    // while the worker is still running.
                    if (!WizardFrame.IsMinimumCodemeterRuntimeInstalled_(WizardFrame.currentServer.ipAddress))
                    {
                        string msg = WizardFrame.GetTranslation("~WrongCodemeterRuntimeVersionOnServer");
                        string title = WizardFrame.GetTranslation("~LicenseActivationWizard");
                        if (MessageBox.Show(msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes && !getAttributeValueFromServerWorker.IsBusy)
                        {
                            nextButton.Enabled = false;
                            progressBar.Visible = true;
                            progressBar.Enabled = true;
                            getAttributeValueFromServerWorker.RunWorkerAsync();
                        }
                        return;
                    }
                }
            }
            catch
            {
                // Any exception during selection or the version check also keeps the wizard on
                // this page.
                return;
            }

            // This is reached only for the local choice or for a server that passed the runtime
            // check.
            base.NextButton_Click(sender, e);
        }

        /// <summary>
        /// Appends found servers after the local entry without clearing, so it relies on the Load
        /// handler's Clear; exceptions are swallowed and leave the list as it is.
        /// </summary>
        public void fillServerList()
        {
            try
            {
                if (WizardFrame.foundServers != null && WizardFrame.foundServers.Count > 0)
                {
                    WizardFrame.Server[] temp = WizardFrame.foundServers.ToArray();
                    serversCheckedListBox.Items.AddRange(temp);
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs off the UI thread and only polls every 300 ms; the completed handler does the UI
        /// work.
        /// </summary>
        void waitingForServersWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            while (WizardFrame.findServersWorker.IsBusy)
                System.Threading.Thread.Sleep(300);
        }

        void waitingForServersWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            searchingServersLabel.Visible = false;
            progressBar.Visible = false;
            fillServerList();
        }


        /// <summary>
        /// Makes the selected item the only checked one; SelectedIndex -1 (no selection) leaves the
        /// checks untouched.
        /// </summary>
        void serversCheckedListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckedListBox clb = sender as CheckedListBox;
            if (clb == null) return;

            try
            {
                if (clb.SelectedIndex != -1)
                {
                    for (int i = 0; i < clb.Items.Count; i++)
                    {
                        if (clb.SelectedIndex == i)
                            serversCheckedListBox.SetItemCheckState(i, CheckState.Checked);
                        else
                            serversCheckedListBox.SetItemCheckState(i, CheckState.Unchecked);
                    }
                }
            }
            catch { }
        }

        void LocalOrLanPage_VisibleChanged(object sender, EventArgs e)
        {
            Form frm = sender as Form;
            if (frm != null && frm.Visible)
            {
                searchingServersLabel.Text = WizardFrame.GetTranslation("~TitleWaitWhileSearchingLicenseServers");
                // When licenses are being deactivated before replacement and the container is not
                // a dongle, the page presses Next on its own, so the default checked entry is
                // used.
                if (WizardFrame.deactivateLicensesBeforeReplacement && !WizardFrame.IsCmDongle(WizardFrame.currentLicense.container))
                {
                    NextButton_Click(null, null);
                }
            }
        }

        /// <summary>
        /// The result is not returned; the completed handler reads WizardFrame.codemeterRuntimeUrl.
        /// </summary>
        void getAttributeValueFromServerWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            WizardFrame.FindCodemeterRuntimeUrl();
        }

        void getAttributeValueFromServerWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            progressBar.Visible = false;
            progressBar.Enabled = false;

            nextButton.Enabled = true;
            // A null, empty or whitespace URL counts as the server being unreachable.
            if (string.IsNullOrWhiteSpace(WizardFrame.codemeterRuntimeUrl))
            {
                string msg = WizardFrame.GetTranslation("~MessageCannotAccessLicenseServer");
                string title = WizardFrame.GetTranslation("~LicenseActivationWizard");
                MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Process.Start(WizardFrame.codemeterRuntimeUrl);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls and wires Load, VisibleChanged, the list's SelectedIndexChanged
        /// and both workers' events; the label and progress bar start hidden.
        /// </summary>
        void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.searchingServersLabel = new System.Windows.Forms.Label();
            this.waitingForServersWorker = new System.ComponentModel.BackgroundWorker();
            this.serversCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.getAttributeValueFromServerWorker = new System.ComponentModel.BackgroundWorker();
            this.header.SuspendLayout();
            this.footer.SuspendLayout();
            this.infoPanel.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.serversCheckedListBox);
            this.mainPanel.Controls.Add(this.progressBar);
            this.mainPanel.Controls.Add(this.searchingServersLabel);
            // 
            // previousButton
            // 
            this.previousButton.Text = "~ButtonPrevious";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(308, 262);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(480, 18);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 4;
            this.progressBar.Visible = false;
            // 
            // searchingServersLabel
            // 
            this.searchingServersLabel.AutoSize = true;
            this.searchingServersLabel.Location = new System.Drawing.Point(12, 268);
            this.searchingServersLabel.Name = "searchingServersLabel";
            this.searchingServersLabel.Size = new System.Drawing.Size(108, 13);
            this.searchingServersLabel.TabIndex = 3;
            this.searchingServersLabel.Text = "* Searching Servers *";
            this.searchingServersLabel.Visible = false;
            // 
            // waitingForServersWorker
            // 
            this.waitingForServersWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.waitingForServersWorker_DoWork);
            this.waitingForServersWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.waitingForServersWorker_RunWorkerCompleted);
            // 
            // serversCheckedListBox
            // 
            this.serversCheckedListBox.FormattingEnabled = true;
            this.serversCheckedListBox.Location = new System.Drawing.Point(60, 46);
            this.serversCheckedListBox.Name = "serversCheckedListBox";
            this.serversCheckedListBox.Size = new System.Drawing.Size(507, 124);
            this.serversCheckedListBox.TabIndex = 5;
            this.serversCheckedListBox.SelectedIndexChanged += new System.EventHandler(this.serversCheckedListBox_SelectedIndexChanged);
            // 
            // getAttributeValueFromServerWorker
            // 
            this.getAttributeValueFromServerWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.getAttributeValueFromServerWorker_DoWork);
            this.getAttributeValueFromServerWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.getAttributeValueFromServerWorker_RunWorkerCompleted);
            // 
            // LocalOrLanPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 444);
            this.Name = "LocalOrLanPage";
            this.Text = "LocalOrLanPage";
            this.Load += new System.EventHandler(this.LocalOrLanPage_Load);
            this.VisibleChanged += new System.EventHandler(this.LocalOrLanPage_VisibleChanged);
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
