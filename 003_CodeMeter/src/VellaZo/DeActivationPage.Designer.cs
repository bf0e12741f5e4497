using System.ComponentModel;
using System.Windows.Forms;


namespace VellaZo
{
  partial class DeActivationPage
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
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
      this.readRacLabel = new System.Windows.Forms.Label();
      this.licensesToDeActivateTitleLabel = new System.Windows.Forms.Label();
      this.licenseCountLabel = new System.Windows.Forms.Label();
      this.licenseNameLabel = new System.Windows.Forms.Label();
      this.licenseNameTitleLabel = new System.Windows.Forms.Label();
      this.deActivationWorker = new System.ComponentModel.BackgroundWorker();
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
      this.mainPanel.Controls.Add(this.readRacLabel);
      this.mainPanel.Controls.Add(this.licensesToDeActivateTitleLabel);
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
      this.serialLabel.Location = new System.Drawing.Point(225, 105);
      this.serialLabel.Name = "serialLabel";
      this.serialLabel.Size = new System.Drawing.Size(72, 13);
      this.serialLabel.TabIndex = 34;
      this.serialLabel.Text = "* 1-1234567 *";
      this.serialLabel.Visible = false;
      // 
      // containerTitelLabel
      // 
      this.containerTitelLabel.AutoSize = true;
      this.containerTitelLabel.Location = new System.Drawing.Point(14, 105);
      this.containerTitelLabel.Name = "containerTitelLabel";
      this.containerTitelLabel.Size = new System.Drawing.Size(66, 13);
      this.containerTitelLabel.TabIndex = 33;
      this.containerTitelLabel.Text = "* Container *";
      this.containerTitelLabel.Visible = false;
      // 
      // progressBar
      // 
      this.progressBar.Enabled = false;
      this.progressBar.Location = new System.Drawing.Point(9, 268);
      this.progressBar.Name = "progressBar";
      this.progressBar.Size = new System.Drawing.Size(779, 18);
      this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      this.progressBar.TabIndex = 32;
      this.progressBar.Visible = false;
      // 
      // serverNameLabel
      // 
      this.serverNameLabel.AutoSize = true;
      this.serverNameLabel.Location = new System.Drawing.Point(225, 77);
      this.serverNameLabel.Name = "serverNameLabel";
      this.serverNameLabel.Size = new System.Drawing.Size(76, 13);
      this.serverNameLabel.TabIndex = 31;
      this.serverNameLabel.Text = "* Server XYZ *";
      // 
      // serverTitelLabel
      // 
      this.serverTitelLabel.AutoSize = true;
      this.serverTitelLabel.Location = new System.Drawing.Point(14, 77);
      this.serverTitelLabel.Name = "serverTitelLabel";
      this.serverTitelLabel.Size = new System.Drawing.Size(52, 13);
      this.serverTitelLabel.TabIndex = 30;
      this.serverTitelLabel.Text = "* Server *";
      // 
      // progressLabel
      // 
      this.progressLabel.AutoSize = true;
      this.progressLabel.Location = new System.Drawing.Point(14, 148);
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
      this.sendReceiptLabel.Location = new System.Drawing.Point(222, 218);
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
      this.importRauLabel.Location = new System.Drawing.Point(222, 194);
      this.importRauLabel.Name = "importRauLabel";
      this.importRauLabel.Size = new System.Drawing.Size(175, 13);
      this.importRauLabel.TabIndex = 27;
      this.importRauLabel.Text = "* Remove License From Container *";
      this.importRauLabel.Visible = false;
      // 
      // readRacLabel
      // 
      this.readRacLabel.AutoSize = true;
      this.readRacLabel.BackColor = System.Drawing.SystemColors.Control;
      this.readRacLabel.Enabled = false;
      this.readRacLabel.Location = new System.Drawing.Point(222, 170);
      this.readRacLabel.Name = "readRacLabel";
      this.readRacLabel.Size = new System.Drawing.Size(190, 13);
      this.readRacLabel.TabIndex = 26;
      this.readRacLabel.Text = "* Read CodeMeter Container Content *";
      this.readRacLabel.Visible = false;
      // 
      // licensesToDeActivateTitleLabel
      // 
      this.licensesToDeActivateTitleLabel.AutoSize = true;
      this.licensesToDeActivateTitleLabel.Location = new System.Drawing.Point(14, 49);
      this.licensesToDeActivateTitleLabel.Name = "licensesToDeActivateTitleLabel";
      this.licensesToDeActivateTitleLabel.Size = new System.Drawing.Size(117, 13);
      this.licensesToDeActivateTitleLabel.TabIndex = 24;
      this.licensesToDeActivateTitleLabel.Text = "* Licenses to Activate *";
      // 
      // licenseCountLabel
      // 
      this.licenseCountLabel.AutoSize = true;
      this.licenseCountLabel.Location = new System.Drawing.Point(225, 49);
      this.licenseCountLabel.Name = "licenseCountLabel";
      this.licenseCountLabel.Size = new System.Drawing.Size(33, 13);
      this.licenseCountLabel.TabIndex = 23;
      this.licenseCountLabel.Text = "* 10 *";
      // 
      // licenseNameLabel
      // 
      this.licenseNameLabel.AutoSize = true;
      this.licenseNameLabel.Location = new System.Drawing.Point(225, 21);
      this.licenseNameLabel.Name = "licenseNameLabel";
      this.licenseNameLabel.Size = new System.Drawing.Size(138, 13);
      this.licenseNameLabel.TabIndex = 22;
      this.licenseNameLabel.Text = "* FluidDraw P5 Permanent *";
      // 
      // licenseNameTitleLabel
      // 
      this.licenseNameTitleLabel.AutoSize = true;
      this.licenseNameTitleLabel.Location = new System.Drawing.Point(14, 21);
      this.licenseNameTitleLabel.Name = "licenseNameTitleLabel";
      this.licenseNameTitleLabel.Size = new System.Drawing.Size(89, 13);
      this.licenseNameTitleLabel.TabIndex = 21;
      this.licenseNameTitleLabel.Text = "* License Name *";
      // 
      // deActivationWorker
      // 
      this.deActivationWorker.WorkerReportsProgress = true;
      this.deActivationWorker.WorkerSupportsCancellation = true;
      this.deActivationWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.deActivationWorker_DoWork);
      this.deActivationWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.deActivationWorker_ProgressChanged);
      this.deActivationWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.deActivationWorker_RunWorkerCompleted);
      // 
      // getAttributeValueFromServerWorker
      // 
      this.getAttributeValueFromServerWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.getAttributeValueFromServerWorker_DoWork);
      this.getAttributeValueFromServerWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.getAttributeValueFromServerWorker_RunWorkerCompleted);
      // 
      // DeActivationPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(800, 444);
      this.Name = "DeActivationPage";
      this.Text = "DeActivationPage";
      this.VisibleChanged += new System.EventHandler(this.DeActivationPage_VisibleChanged);
      this.header.ResumeLayout(false);
      this.header.PerformLayout();
      this.footer.ResumeLayout(false);
      this.footer.PerformLayout();
      this.infoPanel.ResumeLayout(false);
      this.mainPanel.ResumeLayout(false);
      this.mainPanel.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion
    public System.Windows.Forms.Label serialLabel;
    private System.Windows.Forms.Label containerTitelLabel;
    private System.Windows.Forms.ProgressBar progressBar;
    public System.Windows.Forms.Label serverNameLabel;
    private System.Windows.Forms.Label serverTitelLabel;
    private System.Windows.Forms.Label progressLabel;
    public System.Windows.Forms.Label sendReceiptLabel;
    public System.Windows.Forms.Label importRauLabel;
    public System.Windows.Forms.Label readRacLabel;
    private System.Windows.Forms.Label licensesToDeActivateTitleLabel;
    public System.Windows.Forms.Label licenseCountLabel;
    public System.Windows.Forms.Label licenseNameLabel;
    private System.Windows.Forms.Label licenseNameTitleLabel;
    private System.ComponentModel.BackgroundWorker deActivationWorker;
    private System.ComponentModel.BackgroundWorker getAttributeValueFromServerWorker;
  }
}
