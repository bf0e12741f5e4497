/*
 * Shows a wizard page that asks how many units of the current license to activate. On Next, the
 * NumericUpDown value is copied into WizardFrame.numOfChosenLics, clamped to between 1 and the
 * license's LicenseCount, and the wizard moves on. When the page becomes visible, it skips itself
 * with a count of 1 if the license holds only one unit or if a list of licenses to deactivate is
 * set.
 */
using System;
using System.Windows.Forms;

namespace VellaZo
{
    public class NumOfLicsPage : VellaZo.WizardPage
    {
        System.ComponentModel.IContainer components = null;
        public Label licensesToActivateTitleLabel;
        Label licenseCountTitleLabel;
        Label licenseNameTitleLabel;
        public NumericUpDown numOfChosenlicensesNumUD;
        public Label licenseCountLabel;
        public Label licenseNameLabel;

        public NumOfLicsPage()
        {
            headerLabel.Text = "~TitleSelectNumberOfLicenses";
            infoLabel.Text = "~NumberOfLicensesToActivateInfo";
            helpId = "license-managment";
            InitializeComponent();
            licensesToActivateTitleLabel.Text = "~TitleNumberOfLicensesToBeActivated";

        }

        protected override void NextButton_Click(object sender, EventArgs e)  // next
        {
            WizardFrame.isNavigationDirNext = true;

            if (WizardFrame.currentLicense == null) return;

            try
            {
                WizardFrame.numOfChosenLics = WizardFrame.currentLicense.LicenseCount;
                // The decimal value is truncated to an int before clamping.
                WizardFrame.numOfChosenLics = (int)numOfChosenlicensesNumUD.Value;
                // For example, with LicenseCount 5, a value of 8 becomes 5 and a value of 0
                // becomes 1.
                if (WizardFrame.numOfChosenLics < 1)
                {
                    WizardFrame.numOfChosenLics = 1;
                }
                else if (WizardFrame.numOfChosenLics > WizardFrame.currentLicense.LicenseCount)
                {
                    WizardFrame.numOfChosenLics = WizardFrame.currentLicense.LicenseCount;
                }
                // Navigation happens inside the try, so an exception here is swallowed and the
                // page stays.
                base.NextButton_Click(sender, e);

            }
            catch { }
        }

        void NumOfLicsPage_VisibleChanged(object sender, EventArgs e)
        {
            Form frm = sender as Form;

            try
            {
                if (frm != null && frm.Visible)
                {
                    // In either case the user has no count to choose, so the page is skipped.
                    if (WizardFrame.currentLicense.LicenseCount == 1 || WizardFrame.licensesToDeactivateBeforeReplacement != null)
                    {
                        WizardFrame.numOfChosenLics = 1;
                        skipPage();
                        return;
                    }

                    // Title labels are translated each time the page is shown, not in the
                    // constructor.
                    this.licenseNameTitleLabel.Text = WizardFrame.GetTranslation("~FrmTxtName");
                    this.licenseCountTitleLabel.Text = WizardFrame.GetTranslation("~TitleAvailableNumberOfLicenses");
                }
            }
            catch { }
        }

        void NumOfLicsPage_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The control's minimum is 1 and its starting value is 10.
        /// </summary>
        void InitializeComponent()
        {
            this.licenseNameTitleLabel = new System.Windows.Forms.Label();
            this.licenseNameLabel = new System.Windows.Forms.Label();
            this.licenseCountTitleLabel = new System.Windows.Forms.Label();
            this.licenseCountLabel = new System.Windows.Forms.Label();
            this.licensesToActivateTitleLabel = new System.Windows.Forms.Label();
            this.numOfChosenlicensesNumUD = new System.Windows.Forms.NumericUpDown();
            this.header.SuspendLayout();
            this.footer.SuspendLayout();
            this.infoPanel.SuspendLayout();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOfChosenlicensesNumUD)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.numOfChosenlicensesNumUD);
            this.mainPanel.Controls.Add(this.licensesToActivateTitleLabel);
            this.mainPanel.Controls.Add(this.licenseCountLabel);
            this.mainPanel.Controls.Add(this.licenseCountTitleLabel);
            this.mainPanel.Controls.Add(this.licenseNameLabel);
            this.mainPanel.Controls.Add(this.licenseNameTitleLabel);
            // 
            // previousButton
            // 
            this.previousButton.Text = "~ButtonPrevious";
            // 
            // licenseNameTitleLabel
            // 
            this.licenseNameTitleLabel.AutoSize = true;
            this.licenseNameTitleLabel.Location = new System.Drawing.Point(12, 75);
            this.licenseNameTitleLabel.Name = "licenseNameTitleLabel";
            this.licenseNameTitleLabel.Size = new System.Drawing.Size(89, 13);
            this.licenseNameTitleLabel.TabIndex = 0;
            this.licenseNameTitleLabel.Text = "* License Name *";
            // 
            // licenseNameLabel
            // 
            this.licenseNameLabel.AutoSize = true;
            this.licenseNameLabel.Location = new System.Drawing.Point(223, 75);
            this.licenseNameLabel.Name = "licenseNameLabel";
            this.licenseNameLabel.Size = new System.Drawing.Size(138, 13);
            this.licenseNameLabel.TabIndex = 1;
            this.licenseNameLabel.Text = "* FluidDraw P5 Permanent *";
            // 
            // licenseCountTitleLabel
            // 
            this.licenseCountTitleLabel.AutoSize = true;
            this.licenseCountTitleLabel.Location = new System.Drawing.Point(12, 120);
            this.licenseCountTitleLabel.Name = "licenseCountTitleLabel";
            this.licenseCountTitleLabel.Size = new System.Drawing.Size(89, 13);
            this.licenseCountTitleLabel.TabIndex = 2;
            this.licenseCountTitleLabel.Text = "* License Count *";
            // 
            // licenseCountLabel
            // 
            this.licenseCountLabel.AutoSize = true;
            this.licenseCountLabel.Location = new System.Drawing.Point(223, 120);
            this.licenseCountLabel.Name = "licenseCountLabel";
            this.licenseCountLabel.Size = new System.Drawing.Size(33, 13);
            this.licenseCountLabel.TabIndex = 3;
            this.licenseCountLabel.Text = "* 10 *";
            // 
            // licensesToActivateTitleLabel
            // 
            this.licensesToActivateTitleLabel.AutoSize = true;
            this.licensesToActivateTitleLabel.Location = new System.Drawing.Point(12, 165);
            this.licensesToActivateTitleLabel.Name = "licensesToActivateTitleLabel";
            this.licensesToActivateTitleLabel.Size = new System.Drawing.Size(117, 13);
            this.licensesToActivateTitleLabel.TabIndex = 4;
            this.licensesToActivateTitleLabel.Text = "* Licenses to Activate *";
            // 
            // numOfChosenlicensesNumUD
            // 
            this.numOfChosenlicensesNumUD.Location = new System.Drawing.Point(226, 163);
            this.numOfChosenlicensesNumUD.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOfChosenlicensesNumUD.Name = "numOfChosenlicensesNumUD";
            this.numOfChosenlicensesNumUD.Size = new System.Drawing.Size(66, 20);
            this.numOfChosenlicensesNumUD.TabIndex = 6;
            this.numOfChosenlicensesNumUD.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // NumOfLicsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 444);
            this.Name = "NumOfLicsPage";
            this.Text = "NumOfLicsPage";
            this.Load += new System.EventHandler(this.NumOfLicsPage_Load);
            this.VisibleChanged += new System.EventHandler(this.NumOfLicsPage_VisibleChanged);
            this.header.ResumeLayout(false);
            this.header.PerformLayout();
            this.footer.ResumeLayout(false);
            this.footer.PerformLayout();
            this.infoPanel.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOfChosenlicensesNumUD)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
