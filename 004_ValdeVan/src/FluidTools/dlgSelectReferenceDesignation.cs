/*
 * A small dialog takes a typed reference designation, or offers to restore the default or to open
 * the manager. Reset and manage each set their own flag, set DialogResult.OK and close at once. OK
 * closes through the button's DialogResult, and Cancel leaves both flags false.
 */
using System;
using System.Windows.Forms;

using GalriVia;
using static GalriVia.FTKB;

namespace FluidTools
{
  /// <summary>
  /// Three paths end in DialogResult.OK: a typed designation, reset or manage. The reset and manage
  /// flags tell them apart.
  /// </summary>
  public class dlgSelectReferenceDesignation : Form
  {
    public bool reset;

    public bool manage;
    private System.ComponentModel.IContainer components;
    private GroupBox groupBox1;
    private Button buttonManage;
    private Button buttonReset;

    public Button buttonHelp;
    public Button ButtonCancel;
    public Button ButtonOK;
    public TextBox textBoxDesignation;

    public dlgSelectReferenceDesignation()
    {
      InitializeComponent();
      SharedResources.TranslateControls(this);
    }

    /// <summary>
    /// The text box keeps whatever was typed, so a caller that reads textBoxDesignation after OK
    /// has to test manage and reset first.
    /// </summary>
    private void buttonManage_Click(object sender, EventArgs e)
    {
      manage = true;
      DialogResult = DialogResult.OK;
      Close();
    }

    private void buttonReset_Click(object sender, EventArgs e)
    {
      reset = true;
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Has no body, because the button's DialogResult of OK closes the modal form without code
    /// here.
    /// </summary>
    private void ButtonOK_Click(object sender, EventArgs e)
    {
    }

    private void textBoxDesignation_TextChanged(object sender, EventArgs e)
    {
      // OK stays disabled while the box is empty, and MaxLength limits input to 8 characters.
      ButtonOK.Enabled = !string.IsNullOrEmpty(textBoxDesignation.Text);
    }

    /// <summary>
    /// The help button is wired at load, after the constructor has translated the controls.
    /// </summary>
    private void dlgSelectReferenceDesignation_Load(object sender, EventArgs e)
    {
      SharedResources.ReplaceHelpButton(this, buttonHelp, buttonHelp_Click);
      // TextChanged never fires if the box stays empty, so the initial OK state is set here.
      ButtonOK.Enabled = !string.IsNullOrEmpty(textBoxDesignation.Text);
    }

    private void buttonHelp_Click(object sender, EventArgs e)
    {
      SharedResources.OpenHelp(this, "assign-ref-id");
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
      ButtonCancel = new Button();
      ButtonOK = new Button();
      textBoxDesignation = new TextBox();
      groupBox1 = new GroupBox();
      buttonReset = new Button();
      buttonManage = new Button();
      buttonHelp = new Button();
      groupBox1.SuspendLayout();
      SuspendLayout();
      // ButtonCancel
      ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonCancel.DialogResult = DialogResult.Cancel;
      ButtonCancel.Location = new System.Drawing.Point(155, 113);
      ButtonCancel.Name = "ButtonCancel";
      ButtonCancel.Size = new System.Drawing.Size(75, 23);
      ButtonCancel.TabIndex = 3;
      ButtonCancel.Text = "~ButtonCancel";
      ButtonCancel.UseVisualStyleBackColor = true;
      // ButtonOK
      ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonOK.DialogResult = DialogResult.OK;
      ButtonOK.Location = new System.Drawing.Point(74, 113);
      ButtonOK.Name = "ButtonOK";
      ButtonOK.Size = new System.Drawing.Size(75, 23);
      ButtonOK.TabIndex = 2;
      ButtonOK.Text = "~ButtonOK";
      ButtonOK.UseVisualStyleBackColor = true;
      ButtonOK.Click += ButtonOK_Click;
      // textBoxDesignation
      textBoxDesignation.Location = new System.Drawing.Point(6, 19);
      textBoxDesignation.MaxLength = 8;
      textBoxDesignation.Name = "textBoxDesignation";
      textBoxDesignation.Size = new System.Drawing.Size(102, 20);
      textBoxDesignation.TabIndex = 0;
      textBoxDesignation.TextChanged += textBoxDesignation_TextChanged;
      // groupBox1
      groupBox1.Controls.Add(buttonReset);
      groupBox1.Controls.Add(textBoxDesignation);
      groupBox1.Location = new System.Drawing.Point(12, 12);
      groupBox1.Name = "groupBox1";
      groupBox1.Size = new System.Drawing.Size(299, 51);
      groupBox1.TabIndex = 0;
      groupBox1.TabStop = false;
      groupBox1.Text = "~NewReferenceDesignation";
      // buttonReset
      buttonReset.Location = new System.Drawing.Point(114, 17);
      buttonReset.Name = "buttonReset";
      buttonReset.Size = new System.Drawing.Size(179, 23);
      buttonReset.TabIndex = 1;
      buttonReset.Text = "~ButtonRestoreDefault";
      buttonReset.UseVisualStyleBackColor = true;
      buttonReset.Click += buttonReset_Click;
      // buttonManage
      buttonManage.Location = new System.Drawing.Point(12, 69);
      buttonManage.Name = "buttonManage";
      buttonManage.Size = new System.Drawing.Size(299, 23);
      buttonManage.TabIndex = 1;
      buttonManage.Text = "~ButtonManageReferenceDesignations";
      buttonManage.UseVisualStyleBackColor = true;
      buttonManage.Click += buttonManage_Click;
      // buttonHelp
      buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      buttonHelp.Location = new System.Drawing.Point(236, 113);
      buttonHelp.Name = "buttonHelp";
      buttonHelp.Size = new System.Drawing.Size(75, 23);
      buttonHelp.TabIndex = 16;
      buttonHelp.Text = "~ButtonHelp";
      buttonHelp.UseVisualStyleBackColor = true;
      buttonHelp.Click += buttonHelp_Click;
      // dlgSelectReferenceDesignation
      AcceptButton = ButtonOK;
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = ButtonCancel;
      ClientSize = new System.Drawing.Size(323, 148);
      Controls.Add(buttonHelp);
      Controls.Add(buttonManage);
      Controls.Add(groupBox1);
      Controls.Add(ButtonCancel);
      Controls.Add(ButtonOK);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "dlgSelectReferenceDesignation";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterScreen;
      Text = "~TitleCustomReferenceDesignation";
      Load += dlgSelectReferenceDesignation_Load;
      groupBox1.ResumeLayout(false);
      groupBox1.PerformLayout();
      ResumeLayout(false);
    }
  }
}
