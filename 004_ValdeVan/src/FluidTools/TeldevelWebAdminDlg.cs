/*
 * A topmost dialog ends with a DialogResult chosen by its buttons. ActivateLicense returns OK,
 * buttonUseOnlineLicenses returns Ignore, ButtonRetry returns Retry and is the AcceptButton so
 * Enter retries, and ButtonCancel returns Cancel and is the CancelButton so Escape cancels.
 * buttonWebAdmin has no DialogResult; it opens a local address and leaves the dialog open. On load
 * the warning text is translated line by line and the picture box gets an image derived from the
 * system warning icon.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using GalriVia;
using OS = GalriVia.OS;

namespace FluidTools
{
  public class TeldevelWebAdminDlg : Form
  {
    private IContainer components;
    private Label labelWarning;
    public Button ButtonCancel;
    private Button buttonWebAdmin;
    public Button ButtonRetry;
    private Button ActivateLicense;
    private Button buttonUseOnlineLicenses;
    private PictureBox pictureBox1;
    private Panel panelTop;
    private Label label2;
    private Label label1;
    private Label label3;

    public TeldevelWebAdminDlg(string title)
    {
      this.InitializeComponent();
      SharedResources.TranslateControls(this);
      this.Text = title;
    }

    private void _OnAdminClicked(object sender, EventArgs e)
    {
      // The string is handed to Process.Start as-is, and any exception from it is not caught here.
      Process.Start("http://localhost:22350");
    }

    private void _OnLoad(object sender, EventArgs e)
    {
      // Each piece is split and translated the same way as in TeldevelServerDlg, so a trailing
      // line break is always appended.
      string[] lines = labelWarning.Text.Split(Environment.NewLine.ToCharArray());
      string txt = "";
      foreach (string line in lines)
      {
        txt += SharedResources.TransProg(line) + Environment.NewLine;
      }
      labelWarning.Text = txt;

      pictureBox1.Image = GalriVia.OS.Win32Interop._f460f_( SystemIcons.Warning).ToBitmap();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.labelWarning = new Label();
      this.ButtonCancel = new Button();
      this.buttonWebAdmin = new Button();
      this.ButtonRetry = new Button();
      this.ActivateLicense = new Button();
      this.buttonUseOnlineLicenses = new Button();
      this.pictureBox1 = new PictureBox();
      this.panelTop = new Panel();
      this.label3 = new Label();
      this.label2 = new Label();
      this.label1 = new Label();
      ((ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.panelTop.SuspendLayout();
      this.SuspendLayout();
      // 
      // labelWarning
      // 
      this.labelWarning.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.labelWarning.BackColor = SystemColors.Window;
      this.labelWarning.Location = new Point(60, 17);
      this.labelWarning.Name = "labelWarning";
      this.labelWarning.Size = new Size(446, 33);
      this.labelWarning.TabIndex = 1;
      this.labelWarning.Text = "~MessageNoLicenseConnectorWarning";
      this.labelWarning.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // ButtonCancel
      // 
      this.ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.ButtonCancel.DialogResult = DialogResult.Cancel;
      this.ButtonCancel.Location = new Point(417, 247);
      this.ButtonCancel.Name = "ButtonCancel";
      this.ButtonCancel.Size = new Size(95, 23);
      this.ButtonCancel.TabIndex = 3;
      this.ButtonCancel.Text = "~ButtonCancel";
      this.ButtonCancel.UseVisualStyleBackColor = true;
      // 
      // buttonWebAdmin
      // 
      this.buttonWebAdmin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.buttonWebAdmin.Location = new Point(344, 122);
      this.buttonWebAdmin.Name = "buttonWebAdmin";
      this.buttonWebAdmin.Size = new Size(168, 23);
      this.buttonWebAdmin.TabIndex = 3;
      this.buttonWebAdmin.Text = "WebAdmin...";
      this.buttonWebAdmin.UseVisualStyleBackColor = true;
      this.buttonWebAdmin.Click += new EventHandler(this._OnAdminClicked);
      // 
      // ButtonRetry
      // 
      this.ButtonRetry.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.ButtonRetry.DialogResult = DialogResult.Retry;
      this.ButtonRetry.Location = new Point(316, 247);
      this.ButtonRetry.Name = "ButtonRetry";
      this.ButtonRetry.Size = new Size(95, 23);
      this.ButtonRetry.TabIndex = 2;
      this.ButtonRetry.Text = "~ButtonRetry";
      this.ButtonRetry.UseVisualStyleBackColor = true;
      // 
      // ActivateLicense
      // 
      this.ActivateLicense.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.ActivateLicense.DialogResult = DialogResult.OK;
      this.ActivateLicense.Location = new Point(344, 71);
      this.ActivateLicense.Name = "ActivateLicense";
      this.ActivateLicense.Size = new Size(168, 23);
      this.ActivateLicense.TabIndex = 1;
      this.ActivateLicense.Text = "~ButtonActivateLicense";
      this.ActivateLicense.UseVisualStyleBackColor = true;
      // 
      // buttonUseOnlineLicenses
      // 
      this.buttonUseOnlineLicenses.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.buttonUseOnlineLicenses.DialogResult = DialogResult.Ignore;
      this.buttonUseOnlineLicenses.Location = new Point(344, 175);
      this.buttonUseOnlineLicenses.Name = "buttonUseOnlineLicenses";
      this.buttonUseOnlineLicenses.Size = new Size(168, 23);
      this.buttonUseOnlineLicenses.TabIndex = 5;
      this.buttonUseOnlineLicenses.Text = "~ButtonUseOnlineLicenses";
      this.buttonUseOnlineLicenses.UseVisualStyleBackColor = true;
      // 
      // pictureBox1
      // 
      this.pictureBox1.BackColor = SystemColors.Window;
      this.pictureBox1.BackgroundImageLayout = ImageLayout.Center;
      this.pictureBox1.Location = new Point(12, 12);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new Size(42, 42);
      this.pictureBox1.TabIndex = 14;
      this.pictureBox1.TabStop = false;
      // 
      // panelTop
      // 
      this.panelTop.BackColor = SystemColors.Window;
      this.panelTop.Controls.Add(this.label3);
      this.panelTop.Controls.Add(this.label2);
      this.panelTop.Controls.Add(this.labelWarning);
      this.panelTop.Controls.Add(this.label1);
      this.panelTop.Controls.Add(this.buttonWebAdmin);
      this.panelTop.Controls.Add(this.ActivateLicense);
      this.panelTop.Controls.Add(this.buttonUseOnlineLicenses);
      this.panelTop.Dock = DockStyle.Top;
      this.panelTop.Location = new Point(0, 0);
      this.panelTop.Name = "panelTop";
      this.panelTop.Size = new Size(524, 226);
      this.panelTop.TabIndex = 0;
      // 
      // label3
      // 
      this.label3.BackColor = SystemColors.Window;
      this.label3.Location = new Point(60, 108);
      this.label3.Name = "label3";
      this.label3.Size = new Size(278, 51);
      this.label3.TabIndex = 2;
      this.label3.Text = "~HintWebAdmin";
      this.label3.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // label2
      // 
      this.label2.BackColor = SystemColors.Window;
      this.label2.Location = new Point(60, 159);
      this.label2.Name = "label2";
      this.label2.Size = new Size(278, 55);
      this.label2.TabIndex = 4;
      this.label2.Text = "~UseOnlineLicensingWithoutActivation";
      this.label2.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // label1
      // 
      this.label1.BackColor = SystemColors.Window;
      this.label1.Location = new Point(60, 57);
      this.label1.Name = "label1";
      this.label1.Size = new Size(278, 51);
      this.label1.TabIndex = 0;
      this.label1.Text = "~MessageActivateLicenseTicket";
      this.label1.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // TeldevelWebAdminDlg
      // 
      this.AcceptButton = this.ButtonRetry;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.ButtonCancel;
      this.ClientSize = new Size(524, 282);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.ButtonRetry);
      this.Controls.Add(this.ButtonCancel);
      this.Controls.Add(this.panelTop);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "TeldevelWebAdminDlg";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "TeldevelWebAdminDlg";
      this.TopMost = true;
      this.Load += new EventHandler(this._OnLoad);
      ((ISupportInitialize)(this.pictureBox1)).EndInit();
      this.panelTop.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
