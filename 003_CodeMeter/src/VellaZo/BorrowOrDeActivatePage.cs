/*
 * Lets the user choose between deactivating licenses and moving a single license, recording the
 * choice in WizardFrame's shared statics. Deactivation follows the base class's normal Next
 * navigation. Moving sets numOfChosenLics to 1 and moveLicenseIntoLocalCmActContainer to true,
 * then shows WizardFrame.deActivationPage directly and hides this page, without calling the base
 * handler.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace VellaZo
{
    /// <summary>
    /// Page for choosing betwenn deactivation and borrowing
    /// </summary>
    public class BorrowOrDeactivatePage : WizardPage
    {
        private System.ComponentModel.IContainer components;
        private RadioButton borrowRadioButton;
        private RadioButton deacivateRadioButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="BorrowOrDeactivatePage"/> class.
        /// </summary>
        public BorrowOrDeactivatePage()
        {
            this.headerLabel.Text = "~DeactivateOrBorrowLicenses";
            this.infoLabel.Text = "~DeactivateOrBorrowLicensesInfoText";
            this.helpId = "activation-wizard-deact-or-move1";
            this.InitializeComponent();
        }

        /// <summary>
        /// If the user selects deactivation handle this in a normal way. 
        /// If he selects borrowing, hide this page and open the deactivation page with just one license to chose.
        /// </summary>
        /// <param name="sender"> the button which triggers this event</param>
        /// <param name="e"> eventarguments </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool")]
        protected override void NextButton_Click(object sender, EventArgs e)
        {
            WizardFrame.isNavigationDirNext = true;
            if (this.deacivateRadioButton.Checked)
            {
                base.NextButton_Click(sender, e);
            }
            else
            {
                // Both values are set before Show, so they are already in place when the
                // deactivation page's own show handling runs.
                WizardFrame.numOfChosenLics = 1;
                WizardFrame.moveLicenseIntoLocalCmActContainer = true;

                WizardFrame.deActivationPage.Show();
                this.Hide();
            }
        }

        /// <summary>
        /// Runs on both show and hide, refreshing the two captions through GetTranslation each
        /// time.
        /// </summary>
        private void BorrowOrDeactivatePage_VisibleChanged(object sender, EventArgs e)
        {
            this.deacivateRadioButton.Text = WizardFrame.GetTranslation("~DeactivateLicenses");
            this.borrowRadioButton.Text = WizardFrame.GetTranslation("~MoveSingleLicense");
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
        /// Deactivate starts checked, so pressing Next without choosing follows the normal
        /// deactivation path.
        /// </summary>
        private void InitializeComponent()
        {
            this.borrowRadioButton = new RadioButton();
            this.deacivateRadioButton = new RadioButton();
            this.header.SuspendLayout();
            this.footer.SuspendLayout();
            this.infoPanel.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();

            // mainPanel
            this.mainPanel.Controls.Add(this.borrowRadioButton);
            this.mainPanel.Controls.Add(this.deacivateRadioButton);

            // previousButton
            this.previousButton.Text = "~ButtonPrevious";

            // borrowRadioButton
            this.borrowRadioButton.AutoSize = true;
            this.borrowRadioButton.Location = new System.Drawing.Point(42, 147);
            this.borrowRadioButton.Name = "borrowRadioButton";
            this.borrowRadioButton.Size = new System.Drawing.Size(112, 17);
            this.borrowRadioButton.TabIndex = 3;
            this.borrowRadioButton.Text = "* Borrow License *";
            this.borrowRadioButton.UseVisualStyleBackColor = true;

            // deacivateRadioButton
            this.deacivateRadioButton.AutoSize = true;
            this.deacivateRadioButton.Checked = true;
            this.deacivateRadioButton.Location = new System.Drawing.Point(42, 103);
            this.deacivateRadioButton.Name = "deacivateRadioButton";
            this.deacivateRadioButton.Size = new System.Drawing.Size(131, 17);
            this.deacivateRadioButton.TabIndex = 2;
            this.deacivateRadioButton.TabStop = true;
            this.deacivateRadioButton.Text = "* Deactivate License *";
            this.deacivateRadioButton.UseVisualStyleBackColor = true;

            // BorrowOrDeactivatePage
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 444);
            this.Name = "BorrowOrDeactivatePage";
            this.VisibleChanged += new EventHandler(this.BorrowOrDeactivatePage_VisibleChanged);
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
