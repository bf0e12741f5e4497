/*
 * Lets the user choose, inside the activation wizard, whether licenses go into a CodeMeter Act
 * software container or into a dongle, and stores a chosen dongle in WizardFrame.currentContainer.
 * When the page becomes visible it either skips itself (the license has no dongle container type)
 * or starts findDonglesWorker. The worker's DoWork queries dongle serials off the UI thread, and
 * its completion handler fills the checked list. The radio buttons and the list keep each other
 * consistent: selecting a row forces the dongle option and leaves only that row checked, while the
 * software option disables the list. NextButton_Click reads the checked row, and most handlers
 * swallow every exception so a failure just ends the handler.
 */
using CmApi;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using static VellaZo.WizardFrame;

namespace VellaZo
{
    /// <summary>
    /// Page for choosing betwenn activation on Act or dongle
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class ActOrDonglePage : WizardPage
    {
        private IContainer components;
        private RadioButton dongleLicenseRadioButton;
        private RadioButton softwareRadioButton;
        private CheckedListBox dongleListBox;
        /// <summary>
        /// Runs the dongle search; it is started only from ActOrDonglePage_VisibleChanged and
        /// guarded by IsBusy there, since calling RunWorkerAsync on a busy BackgroundWorker throws.
        /// </summary>
        private BackgroundWorker findDonglesWorker;
        private ProgressBar progressBar;
        private Label searchingDonglesLabel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActOrDonglePage"/> class.
        /// </summary>
        public ActOrDonglePage()
        {
            this.headerLabel.Text = "~SelectLicenseType";
            this.infoLabel.Text = "~SelectLicenseTypeInfo";
            this.helpId = "activation-wizard-container";
            this.InitializeComponent();
        }

        /// <summary>
        /// Handles navigation and if activation is chosen, clears the CodeMeter container
        /// </summary>
        /// <param name="sender">The button which triggers this event</param>
        /// <param name="e">eventarguments</param>
        protected override void NextButton_Click(object sender, EventArgs e)
        {
            try
            {
                WizardFrame.isNavigationDirNext = true;
                // Cleared first so a container picked on an earlier visit cannot survive; when the
                // software option is chosen it stays null.
                WizardFrame.currentContainer = null;
                if (this.dongleLicenseRadioButton.Checked)
                {
                    // Scans every row without breaking, so if several rows are checked the last
                    // checked one wins; the rows are the CmContainer objects added by the
                    // completion handler, hence the cast.
                    for (int i = 0; i < this.dongleListBox.Items.Count; i++)
                    {
                        if (this.dongleListBox.GetItemCheckState(i) == CheckState.Checked)
                        {
                            WizardFrame.currentContainer = (CmContainer)this.dongleListBox.Items[i];
                        }
                    }

                    // With the dongle option chosen but no dongle checked (for example because the
                    // search found none), return without calling the base handler, so the wizard
                    // stays on this page.
                    if (WizardFrame.currentContainer == null)
                    {
                        return;
                    }
                }

                base.NextButton_Click(sender, e);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Linear search comparing serials as strings with ==; a null list counts as not containing
        /// the serial. getDonglesOfLicense uses it to drop duplicate serials.
        /// </summary>
        private bool isSerialInContainerList(string serial, List<CmContainer> list)
        {
            if (list == null)
            {
                return false;
            }

            foreach (CmContainer container in list)
            {
                if (serial == container.serial)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tries to find CM dongles with more or less matching active embedded
        /// </summary>
        /// <param name="lic">Licenses whose dongle container types are searched</param>
        /// <param name="server">CmServer to search on</param>
        /// <returns>Array of CmContainers or null</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private CmContainer[] getDonglesOfLicense(AggregatedLicenses lic, Server server)
        {
            // A null license gives null rather than an empty array; the completion handler treats
            // both the same way.
            if (lic == null)
            {
                return null;
            }

            var dongles = new List<CmContainer>();
            // A null server gives a null IP, which is passed on unchanged to GetCmContainerList.
            string serverIP = server?.ipAddress;
            // Every container type index of the license is tested, and only dongle types are
            // queried, each with its own firm code and CmAct id.
            for (int i = 0; i < lic.NumOfContainerTypes; i++)
            {
                if (lic.IsCmDongle(i))
                {
                    var serials = CodeMeterWrapper.GetCmContainerList(serverIP, false, currentLicense.GetFirmCode(i), lic.GetCmActId(i));
                    if (serials != null && serials.Length > 0)
                    {
                        foreach (string serial in serials)
                        {
                            // Example: if container types 0 and 2 both report the same serial, it
                            // is added once, paired with the server passed in.
                            if (!this.isSerialInContainerList(serial, dongles))
                            {
                                dongles.Add(new CmContainer(serial, server));
                            }
                        }
                    }
                }
            }

            // Empty when the license has no dongle type or no serials were reported.
            return dongles.ToArray();
        }

        /// <summary>
        /// Search for dongles
        /// </summary>
        /// <param name="sender">The background worker</param>
        /// <param name="e">The eventarguments</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void findDonglesWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and touches no controls; with no current license e.Result
            // stays null and the completion handler just clears the list.
            if (WizardFrame.currentLicense == null)
            {
                return;
            }

            CmContainer[] result = null;
            try
            {
                // Any exception from the CodeMeter query is dropped and leaves result null, so a
                // failed search looks the same as finding no dongles.
                result = this.getDonglesOfLicense(WizardFrame.currentLicense, WizardFrame.currentServer);
            }
            catch
            {
            }

            e.Result = result;
        }

        /// <summary>
        /// Search for dongles complete successfully. 
        /// </summary>
        /// <param name="sender">The background worker</param>
        /// <param name="e">The eventarguments</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void findDonglesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The searching indicators are hidden first so they disappear even when the result is
            // empty or a later step throws.
            this.searchingDonglesLabel.Visible = false;
            this.progressBar.Visible = false;
            CmContainer[] conts = e.Result as CmContainer[];
            try
            {
                this.dongleListBox.Items.Clear();
                // With no dongles the list stays empty and dongleLicenseRadioButton stays disabled
                // as set when the search started, leaving only the software option.
                if (conts == null || conts.Length == 0)
                {
                    return;
                }

                this.dongleListBox.Items.AddRange(conts);
                // The first dongle is pre-checked so Next works without further input once the
                // dongle option is active.
                this.dongleListBox.SetItemCheckState(0, CheckState.Checked);
                this.dongleLicenseRadioButton.Enabled = true;
                // Keeps the user's current choice: with the software option selected no row is
                // selected; otherwise selecting row 0 raises dongleListBox_SelectedIndexChanged,
                // which sets the dongle option and leaves row 0 as the only checked row.
                if (this.softwareRadioButton.Checked)
                {
                    this.dongleListBox.SelectedIndex = -1;
                }
                else
                {
                    this.dongleListBox.SelectedIndex = 0;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Dongle was selected by the user
        /// </summary>
        /// <param name="sender">the checkbox which was checked by the user </param>
        /// <param name="e">eventarguments</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void dongleListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The pattern variable shadows the field of the same name; both refer to the list this
            // handler is wired to.
            if (!(sender is CheckedListBox dongleListBox))
            {
                return;
            }

            try
            {
                // SelectedIndex -1 (set when the software option is chosen) does nothing, so
                // clearing the selection never flips the radio buttons or the check marks.
                if (dongleListBox.SelectedIndex != -1)
                {
                    this.softwareRadioButton.Checked = false;
                    this.dongleLicenseRadioButton.Checked = true;
                    // Makes the check marks exclusive: e.g. selecting row 2 of 3 leaves only row 2
                    // checked and rows 0 and 1 unchecked.
                    for (int i = 0; i < dongleListBox.Items.Count; i++)
                    {
                        if (dongleListBox.SelectedIndex == i)
                        {
                            this.dongleListBox.SetItemCheckState(i, CheckState.Checked);
                        }
                        else
                        {
                            this.dongleListBox.SetItemCheckState(i, CheckState.Unchecked);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This page is skipped if the license has no dongle container type
        /// </summary>
        /// <param name="sender">The current ActivationOrDonglePage instance </param>
        /// <param name="e">Empty Eventargs</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ActOrDonglePage_VisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged fires on both show and hide; only the shown case does any work.
            if (!(sender is ActOrDonglePage activationOrDonglePage))
            {
                return;
            }

            try
            {
                if (activationOrDonglePage.Visible)
                {
                    // A negative result means the license has no dongle container type;
                    // currentContainer is cleared so later pages use no dongle from an earlier
                    // pass, and the page is skipped.
                    if (WizardFrame.currentLicense.HasCmDongleContainerType() < 0)
                    {
                        WizardFrame.currentContainer = null;
                        this.skipPage();
                        return;
                    }

                    if (WizardFrame.currentLicense.HasCmActContainerType() < 0)
                    {
                        // no license for act activation in license firmcode, activation on CmAct is not possible
                        this.softwareRadioButton.Checked = false;
                        this.softwareRadioButton.Enabled = false;
                    }

                    // Captions are refreshed through GetTranslation each time the page is shown.
                    this.searchingDonglesLabel.Text = WizardFrame.GetTranslation("~SearchingForDongles");
                    this.softwareRadioButton.Text = WizardFrame.GetTranslation("~ActivateCmActLicenseInfo");
                    this.dongleLicenseRadioButton.Text = WizardFrame.GetTranslation("~ActivateCmDongleLicenseInfo");
                    // If a search from an earlier show is still running, it is left to finish and
                    // fill the list instead of starting another.
                    if (!this.findDonglesWorker.IsBusy)
                    {
                        // The dongle option stays disabled until the search returns at least one
                        // dongle.
                        this.dongleLicenseRadioButton.Enabled = false;
                        this.dongleListBox.Items.Clear();
                        if (WizardFrame.currentLicense.HasCmActContainerType() < 0)
                        {
                            // Only dongle licenses. Because software activation is not possible, select dongle license automatically
                            this.dongleLicenseRadioButton.Checked = true;
                        }

                        this.searchingDonglesLabel.Visible = true;
                        this.progressBar.Visible = true;
                        this.findDonglesWorker.RunWorkerAsync();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// if user wants to activate a dongle license, enables dongle list; else select the ActLicense option.
        /// </summary>
        /// <param name="sender">the checkbox which triggers the click event</param>
        /// <param name="e">Event arguments</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void dongleLicenseRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Wired only to the dongle button, but because both radio buttons sit in mainPanel,
            // choosing the software option unchecks the dongle button and raises this handler too.
            try
            {
                if (this.softwareRadioButton.Checked)
                {
                    this.dongleListBox.Enabled = false;
                    // Clearing the selection is ignored by dongleListBox_SelectedIndexChanged, so
                    // the check marks are kept for when the dongle option is chosen again.
                    this.dongleListBox.SelectedIndex = -1;
                }
                else
                {
                    this.dongleListBox.Enabled = true;
                    // Selecting the first checked row re-highlights the dongle remembered from
                    // before.
                    for (int i = 0; i < this.dongleListBox.Items.Count; i++)
                    {
                        if (this.dongleListBox.GetItemCheckState(i) == CheckState.Checked)
                        {
                            this.dongleListBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The software option starts checked, the list starts disabled, and the marquee progress
        /// bar and searching label start hidden; this method also wires the page's event handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.softwareRadioButton = new RadioButton();
            this.dongleLicenseRadioButton = new RadioButton();
            this.dongleListBox = new CheckedListBox();
            this.findDonglesWorker = new BackgroundWorker();
            this.progressBar = new ProgressBar();
            this.searchingDonglesLabel = new Label();
            this.header.SuspendLayout();
            this.footer.SuspendLayout();
            this.infoPanel.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();

            // mainPanel
            this.mainPanel.Controls.Add(this.progressBar);
            this.mainPanel.Controls.Add(this.searchingDonglesLabel);
            this.mainPanel.Controls.Add(this.dongleListBox);
            this.mainPanel.Controls.Add(this.dongleLicenseRadioButton);
            this.mainPanel.Controls.Add(this.softwareRadioButton);

            // previousButton
            this.previousButton.Text = "~ButtonPrevious";

            // softwareRadioButton
            this.softwareRadioButton.AutoSize = true;
            this.softwareRadioButton.Checked = true;
            this.softwareRadioButton.Location = new System.Drawing.Point(76, 43);
            this.softwareRadioButton.Name = "softwareRadioButton";
            this.softwareRadioButton.Size = new System.Drawing.Size(347, 17);
            this.softwareRadioButton.TabIndex = 0;
            this.softwareRadioButton.TabStop = true;
            this.softwareRadioButton.Text = "* Import Licenses Into CodeMeter Act Container (Software License) *";
            this.softwareRadioButton.UseVisualStyleBackColor = true;

            // dongleLicenseRadioButton
            this.dongleLicenseRadioButton.AutoSize = true;
            this.dongleLicenseRadioButton.Location = new System.Drawing.Point(76, 93);
            this.dongleLicenseRadioButton.Name = "dongleLicenseRadioButton";
            this.dongleLicenseRadioButton.Size = new System.Drawing.Size(252, 17);
            this.dongleLicenseRadioButton.TabIndex = 1;
            this.dongleLicenseRadioButton.TabStop = true;
            this.dongleLicenseRadioButton.Text = "* Import Licenses Into CodeMeter CmContainer *";
            this.dongleLicenseRadioButton.UseVisualStyleBackColor = true;
            this.dongleLicenseRadioButton.CheckedChanged += new EventHandler(this.dongleLicenseRadioButton_CheckedChanged);

            // dongleListBox
            this.dongleListBox.Enabled = false;
            this.dongleListBox.FormattingEnabled = true;
            this.dongleListBox.Location = new System.Drawing.Point(99, 128);
            this.dongleListBox.Name = "dongleListBox";
            this.dongleListBox.Size = new System.Drawing.Size(347, 94);
            this.dongleListBox.TabIndex = 6;
            this.dongleListBox.SelectedIndexChanged += new EventHandler(this.dongleListBox_SelectedIndexChanged);

            // findDonglesWorker
            this.findDonglesWorker.DoWork += new DoWorkEventHandler(this.findDonglesWorker_DoWork);
            this.findDonglesWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.findDonglesWorker_RunWorkerCompleted);

            // progressBar
            this.progressBar.Location = new System.Drawing.Point(220, 270);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(570, 18);
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 8;
            this.progressBar.Visible = false;

            // searchingDonglesLabel
            this.searchingDonglesLabel.AutoSize = true;
            this.searchingDonglesLabel.Location = new System.Drawing.Point(12, 276);
            this.searchingDonglesLabel.Name = "searchingDonglesLabel";
            this.searchingDonglesLabel.Size = new System.Drawing.Size(111, 13);
            this.searchingDonglesLabel.TabIndex = 7;
            this.searchingDonglesLabel.Text = "* Searching Dongles *";
            this.searchingDonglesLabel.Visible = false;

            // ActOrDonglePage
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 444);
            this.Name = "ActOrDonglePage";
            this.Text = "ActOrDonglePage";
            this.VisibleChanged += new EventHandler(this.ActOrDonglePage_VisibleChanged);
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
