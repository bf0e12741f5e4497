/*
 * A fixed-size, topmost dialog asks for a server name or address and is closed by OK or Cancel
 * through their DialogResult values; the caller reads textBoxAddr afterwards. The constructor
 * translates the control texts and passes _cancel to SharedResources.ReplaceHelpButton. On load
 * the label is translated line by line. Checking the checkbox moves the typed address into
 * _serverTmp and blanks and disables the box, and unchecking puts it back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;


namespace FluidTools
{
  public class TeldevelServerDlg : Form
  {
    /// <summary>
    /// Holds the address that was typed before the checkbox was checked, so that unchecking can
    /// restore it.
    /// </summary>
    string _serverTmp;

    private IContainer components;
    private GroupBox groupBox1;
    public Button buttonHelp;
    public Button ButtonCancel;
    public Button ButtonOK;
    private Label label1;
    public TextBox textBoxAddr;
    private CheckBox checkBoxSearchAutomatically;
    private PictureBox pictureBox1;

    public TeldevelServerDlg( string title)
    {
      this.InitializeComponent();

      SharedResources.TranslateControls(this);
      SharedResources.ReplaceHelpButton(this, buttonHelp, _cancel);
      this.Text = title;
    }
    private void _OnLoad(object sender, EventArgs e)
    {
      // Splitting on the characters of NewLine treats '\r' and '\n' as separate separators, so
      // "a\r\nb" gives "a", "", "b". Each piece gets its own NewLine, which makes the empty piece
      // a blank line and adds a trailing line break.
      string[] lines = label1.Text.Split(Environment.NewLine.ToCharArray());
      string txt = "";
      foreach (string line in lines)
      {
        txt += SharedResources.TransProg(line) + Environment.NewLine;
      }
      label1.Text = txt;
    
    }
    private void _OnSearchAutomaticallyClicked(object sender, EventArgs e)
    {
      if (checkBoxSearchAutomatically.Checked)
      {
        // CheckedChanged fires only when the state actually changes, so every uncheck follows a
        // check that has already saved the text here.
        _serverTmp = textBoxAddr.Text;
        textBoxAddr.Text = string.Empty;
        textBoxAddr.Enabled = false;
      }
      else
      {
        textBoxAddr.Enabled = true;
        textBoxAddr.Text = _serverTmp;
      }
    }
    private void buttonHelp_Click(object sender, EventArgs e)
    {
      SharedResources.OpenHelp(this, "");
    }

    private void _cancel(object sender, CancelEventArgs e)
    {
      // Cancelling the event stops its default handling, and help is opened through the same path
      // as the Help button.
      e.Cancel = true;
      buttonHelp_Click(sender, new EventArgs());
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
      ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(TeldevelServerDlg));
      this.textBoxAddr = new TextBox();
      this.groupBox1 = new GroupBox();
      this.checkBoxSearchAutomatically = new CheckBox();
      this.buttonHelp = new Button();
      this.ButtonCancel = new Button();
      this.ButtonOK = new Button();
      this.label1 = new Label();
      this.pictureBox1 = new PictureBox();
      this.groupBox1.SuspendLayout();
      ((ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // textBoxAddr
      // 
      this.textBoxAddr.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.textBoxAddr.Location = new Point(6, 26);
      this.textBoxAddr.Name = "textBoxAddr";
      this.textBoxAddr.Size = new Size(412, 20);
      this.textBoxAddr.TabIndex = 0;
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.groupBox1.Controls.Add(this.checkBoxSearchAutomatically);
      this.groupBox1.Controls.Add(this.textBoxAddr);
      this.groupBox1.Location = new Point(12, 101);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new Size(424, 77);
      this.groupBox1.TabIndex = 1;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "~LabelLicenseServerOrIPAddress";
      // 
      // checkBoxSearchAutomatically
      // 
      this.checkBoxSearchAutomatically.AutoSize = true;
      this.checkBoxSearchAutomatically.Location = new Point(6, 52);
      this.checkBoxSearchAutomatically.Name = "checkBoxSearchAutomatically";
      this.checkBoxSearchAutomatically.Size = new Size(233, 17);
      this.checkBoxSearchAutomatically.TabIndex = 1;
      this.checkBoxSearchAutomatically.Text = "~OptionSearchLicenseServersAutomatically";
      this.checkBoxSearchAutomatically.UseVisualStyleBackColor = true;
      this.checkBoxSearchAutomatically.CheckedChanged += new EventHandler(this._OnSearchAutomaticallyClicked);
      // 
      // buttonHelp
      // 
      this.buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.buttonHelp.Location = new Point(361, 203);
      this.buttonHelp.Name = "buttonHelp";
      this.buttonHelp.Size = new Size(75, 23);
      this.buttonHelp.TabIndex = 4;
      this.buttonHelp.Text = "~ButtonHelp";
      this.buttonHelp.UseVisualStyleBackColor = true;
      this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
      // 
      // ButtonCancel
      // 
      this.ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.ButtonCancel.DialogResult = DialogResult.Cancel;
      this.ButtonCancel.Location = new Point(280, 203);
      this.ButtonCancel.Name = "ButtonCancel";
      this.ButtonCancel.Size = new Size(75, 23);
      this.ButtonCancel.TabIndex = 3;
      this.ButtonCancel.Text = "~ButtonCancel";
      this.ButtonCancel.UseVisualStyleBackColor = true;
      // 
      // ButtonOK
      // 
      this.ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.ButtonOK.DialogResult = DialogResult.OK;
      this.ButtonOK.Location = new Point(199, 203);
      this.ButtonOK.Name = "ButtonOK";
      this.ButtonOK.Size = new Size(75, 23);
      this.ButtonOK.TabIndex = 2;
      this.ButtonOK.Text = "~ButtonOK";
      this.ButtonOK.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.label1.Location = new Point(113, 9);
      this.label1.Name = "label1";
      this.label1.Size = new Size(323, 89);
      this.label1.TabIndex = 0;
      this.label1.Text = "~MessageNoLicenseConnectorWarning\r\n~MessageEnterLicenseServer";
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
      this.pictureBox1.InitialImage = null;
      this.pictureBox1.Location = new Point(12, 12);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new Size(95, 83);
      this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
      this.pictureBox1.TabIndex = 6;
      this.pictureBox1.TabStop = false;
      // 
      // TeldevelServerDlg
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(448, 238);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.buttonHelp);
      this.Controls.Add(this.ButtonCancel);
      this.Controls.Add(this.ButtonOK);
      this.Controls.Add(this.groupBox1);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "TeldevelServerDlg";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "TeldevelServer";
      this.TopMost = true;
      this.Load += new EventHandler(this._OnLoad);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
    }

  }
}
