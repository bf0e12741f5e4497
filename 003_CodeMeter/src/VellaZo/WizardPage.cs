/*
 * A borderless form used as one page of a wizard. Pages are linked through previousPage and
 * nextPage, and the Next and Previous buttons show the neighbour and hide this page. Each click
 * records the direction in WizardFrame.isNavigationDirNext so that skipPage can move on the same
 * way. The quit and help buttons go to shared members of WizardFrame.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VellaZo
{
    public class WizardPage : Form
    {
        public string helpId;

        private IContainer components;

        protected Panel header;
        protected Panel footer;
        protected Panel infoPanel;
        protected Panel logo;
        protected Panel mainPanel;
        protected Label headerLabel;
        public Label infoLabel;
		protected Button quitButton;
        protected Button nextButton;
        protected Button previousButton;
        private Label label1;
        public WizardPage previousPage;
        public WizardPage nextPage;

        public WizardPage()
        {
            InitializeComponent();
        }

        protected virtual void previousButton_Click(object sender, EventArgs e)
        {
            WizardFrame.isNavigationDirNext = false;

            if (previousPage != null)
            {
                previousPage.Show();
                this.Hide();
            }
        }

        protected virtual void NextButton_Click(object sender, EventArgs e)
        {
            WizardFrame.isNavigationDirNext = true;

            if (nextPage != null)
            {
                nextPage.Show();
                this.Hide();
            }
        }

        /// <summary>
        /// The neighbour in the recorded direction must be set, since it is shown without a null
        /// check.
        /// </summary>
        protected void skipPage()
        {
            if (WizardFrame.isNavigationDirNext)
                nextPage.Show();
            else
                previousPage.Show();

            this.Hide();
        }

        protected virtual void quitButton_Click(object sender, EventArgs e)
        {
            WizardFrame.frame.Close();
        }

        /// <summary>
        /// Load runs when the form is first shown, so the links must be set before then for the
        /// buttons to be hidden.
        /// </summary>
        private void WizardTemplate_Load(object sender, EventArgs e)
        {
            if (previousPage == null)
                previousButton.Visible = false;
            if (nextPage == null)
                nextButton.Visible = false;
        }

		protected void WizardPage_VisibleChanged(object sender, EventArgs e)
		{
        }

        public void helpButton_Click(object sender, EventArgs e)
        {
            // Passes the current language's XML code and this page's helpId to the delegate.
            // Nothing happens if no delegate is set.
            WizardFrame.helpDelegate?.Invoke(WizardFrame.translationTable.currentLanguage.langXmlCode, helpId);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WizardPage));
            this.header = new Panel();
            this.headerLabel = new Label();
            this.logo = new Panel();
            this.infoPanel = new Panel();
            this.infoLabel = new Label();
            this.mainPanel = new Panel();
            this.footer = new Panel();
            this.label1 = new Label();
            this.quitButton = new Button();
            this.nextButton = new Button();
            this.previousButton = new Button();
            this.header.SuspendLayout();
            this.infoPanel.SuspendLayout();
            this.footer.SuspendLayout();
            base.SuspendLayout();
            this.header.Controls.Add(this.headerLabel);
            this.header.Controls.Add(this.logo);
            this.header.Dock = DockStyle.Top;
            this.header.Location = new Point(0, 0);
            this.header.Name = "header";
            this.header.Size = new Size(800, 40);
            this.header.TabIndex = 0;
            this.headerLabel.AutoSize = true;
            this.headerLabel.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.headerLabel.Location = new Point(12, 9);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new Size(113, 16);
            this.headerLabel.TabIndex = 1;
            this.headerLabel.Text = "* Header Text *";
            this.logo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.logo.BackgroundImage = (Image)resources.GetObject("logo.BackgroundImage");
            this.logo.BackgroundImageLayout = ImageLayout.Zoom;
            this.logo.Location = new Point(697, 5);
            this.logo.Name = "logo";
            this.logo.Size = new Size(93, 30);
            this.logo.TabIndex = 0;
            this.infoPanel.BackColor = Color.White;
            this.infoPanel.Controls.Add(this.infoLabel);
            this.infoPanel.Dock = DockStyle.Top;
            this.infoPanel.Location = new Point(0, 40);
            this.infoPanel.Name = "infoPanel";
            this.infoPanel.Size = new Size(800, 60);
            this.infoPanel.TabIndex = 1;
            this.infoLabel.Location = new Point(4, 7);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new Size(617, 53);
            this.infoLabel.TabIndex = 0;
            this.infoLabel.Text = "* Info Text *";
            this.mainPanel.Dock = DockStyle.Top;
            this.mainPanel.Location = new Point(0, 100);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new Size(800, 294);
            this.mainPanel.TabIndex = 2;
            this.footer.Controls.Add(this.label1);
            this.footer.Controls.Add(this.quitButton);
            this.footer.Controls.Add(this.nextButton);
            this.footer.Controls.Add(this.previousButton);
            this.footer.Dock = DockStyle.Top;
            this.footer.Location = new Point(0, 394);
            this.footer.Name = "footer";
            this.footer.Size = new Size(800, 50);
            this.footer.TabIndex = 0;
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.BackColor = SystemColors.WindowFrame;
			this.label1.ForeColor = SystemColors.WindowFrame;
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(800, 1);
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
            this.quitButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.quitButton.AutoSize = true;
            this.quitButton.Location = new Point(688, 15);
            this.quitButton.Name = "quitButton";
            this.quitButton.Size = new Size(102, 23);
            this.quitButton.TabIndex = 1;
            this.quitButton.Text = "~MenuItemQuit";
            this.quitButton.UseVisualStyleBackColor = true;
            this.quitButton.Click += new EventHandler(this.quitButton_Click);
            this.nextButton.AutoSize = true;
            this.nextButton.Location = new Point(546, 15);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new Size(102, 23);
            this.nextButton.TabIndex = 0;
            this.nextButton.Text = "~ButtonNext";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new EventHandler(this.NextButton_Click);
            this.previousButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.previousButton.AutoSize = true;
            this.previousButton.Location = new Point(438, 15);
            this.previousButton.Name = "previousButton";
            this.previousButton.Size = new Size(102, 23);
            this.previousButton.TabIndex = 3;
            this.previousButton.Text = "* Previous *";
            this.previousButton.UseVisualStyleBackColor = true;
            this.previousButton.Click += new EventHandler(this.previousButton_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(800, 444);
            base.Controls.Add(this.footer);
            base.Controls.Add(this.mainPanel);
            base.Controls.Add(this.infoPanel);
            base.Controls.Add(this.header);
            base.FormBorderStyle = FormBorderStyle.None;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "WizardPage";
            base.Load += new EventHandler(this.WizardTemplate_Load);
            this.VisibleChanged += new EventHandler(this.WizardPage_VisibleChanged);
            this.header.ResumeLayout(false);
            this.header.PerformLayout();
            this.infoPanel.ResumeLayout(false);
            this.footer.ResumeLayout(false);
            this.footer.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
