/*
 * An options dialog shows the caller's info text above three checkboxes and exposes their states
 * as AddText, DeleteText and KeepPositions. The help button and the window's own help request both
 * open the same help topic. The constructor translates the controls once, after the info text is
 * placed.
 */
using System.Windows.Forms;

using GalriVia;

namespace FluidTools
{
  /// <summary>
  /// Options dialog. After it closes, the caller reads AddText, DeleteText and KeepPositions.
  /// </summary>
  public class dlgHelpText : Form
  {
    private System.ComponentModel.IContainer components;
    private CheckBox checkBoxAddText;
    private CheckBox checkBoxDeleteText;
    private CheckBox checkBoxKeepPositions;
    private Label labelInfo;

    public Button buttonHelp;
    public Button ButtonCancel;
    public Button ButtonOK;

    /// <summary>
    /// Its checkbox is hidden and starts checked, so this reads true unless code changes it.
    /// </summary>
    public bool AddText =>
      checkBoxAddText.Checked;

    /// <summary>
    /// Starts unchecked, while KeepPositions starts checked.
    /// </summary>
    public bool DeleteText =>
      checkBoxDeleteText.Checked;

    public bool KeepPositions =>
      checkBoxKeepPositions.Checked;

    public dlgHelpText(string info)
    {
      InitializeComponent();
      labelInfo.Text = info;
      SharedResources.TranslateControls(this);
      SharedResources.ReplaceHelpButton(this, buttonHelp, helpButton_Clicked);
    }

    private void dlgHelpText_Load(object sender, System.EventArgs e)
    {
    }

    private void buttonHelp_Click(object sender, System.EventArgs e)
    {
      SharedResources.OpenHelp(this,
        "dlg-display-attributes");
    }

    private void helpButton_Clicked(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Marks the event handled, then opens the same help topic as the help button.
      e.Cancel = true;
      buttonHelp_Click(sender, new System.EventArgs());
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Enter and Escape map to OK and Cancel through AcceptButton and CancelButton. Each of those
    /// buttons closes the modal dialog with its own DialogResult.
    /// </summary>
    private void InitializeComponent()
    {
      buttonHelp = new Button();
      ButtonCancel = new Button();
      ButtonOK = new Button();
      checkBoxAddText = new CheckBox();
      checkBoxDeleteText = new CheckBox();
      checkBoxKeepPositions = new CheckBox();
      labelInfo = new Label();
      SuspendLayout();
      // buttonHelp
      buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      buttonHelp.Location = new System.Drawing.Point(263, 103);
      buttonHelp.Name = "buttonHelp";
      buttonHelp.Size = new System.Drawing.Size(75, 23);
      buttonHelp.TabIndex = 2;
      buttonHelp.Text = "~ButtonHelp";
      buttonHelp.UseVisualStyleBackColor = true;
      // ButtonCancel
      ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonCancel.CausesValidation = false;
      ButtonCancel.DialogResult = DialogResult.Cancel;
      ButtonCancel.Location = new System.Drawing.Point(182, 103);
      ButtonCancel.Name = "ButtonCancel";
      ButtonCancel.Size = new System.Drawing.Size(75, 23);
      ButtonCancel.TabIndex = 1;
      ButtonCancel.Text = "~ButtonCancel";
      ButtonCancel.UseVisualStyleBackColor = true;
      // ButtonOK
      ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonOK.DialogResult = DialogResult.OK;
      ButtonOK.Location = new System.Drawing.Point(101, 103);
      ButtonOK.Name = "ButtonOK";
      ButtonOK.Size = new System.Drawing.Size(75, 23);
      ButtonOK.TabIndex = 0;
      ButtonOK.Text = "~ButtonOK";
      ButtonOK.UseVisualStyleBackColor = true;
      // checkBoxAddText
      checkBoxAddText.AutoSize = true;
      checkBoxAddText.Checked = true;
      checkBoxAddText.CheckState = CheckState.Checked;
      checkBoxAddText.Location = new System.Drawing.Point(24, 81);
      checkBoxAddText.Name = "checkBoxAddText";
      checkBoxAddText.Size = new System.Drawing.Size(183, 17);
      checkBoxAddText.TabIndex = 4;
      checkBoxAddText.Text = "~OptionAddMissingAttributeTexts";
      checkBoxAddText.UseVisualStyleBackColor = true;
      checkBoxAddText.Visible = false;
      // checkBoxDeleteText
      checkBoxDeleteText.AutoSize = true;
      checkBoxDeleteText.Location = new System.Drawing.Point(24, 58);
      checkBoxDeleteText.Name = "checkBoxDeleteText";
      checkBoxDeleteText.Size = new System.Drawing.Size(196, 17);
      checkBoxDeleteText.TabIndex = 6;
      checkBoxDeleteText.Text = "~OptionDeleteExistingAttributeTexts";
      checkBoxDeleteText.UseVisualStyleBackColor = true;
      // checkBoxKeepPositions
      checkBoxKeepPositions.AutoSize = true;
      checkBoxKeepPositions.Checked = true;
      checkBoxKeepPositions.CheckState = CheckState.Checked;
      checkBoxKeepPositions.Location = new System.Drawing.Point(24, 35);
      checkBoxKeepPositions.Name = "checkBoxKeepPositions";
      checkBoxKeepPositions.Size = new System.Drawing.Size(152, 17);
      checkBoxKeepPositions.TabIndex = 5;
      checkBoxKeepPositions.Text = "~OptionKeepTextPositions";
      checkBoxKeepPositions.UseVisualStyleBackColor = true;
      // labelInfo
      labelInfo.AutoSize = true;
      labelInfo.Location = new System.Drawing.Point(12, 9);
      labelInfo.Name = "labelInfo";
      labelInfo.Size = new System.Drawing.Size(38, 13);
      labelInfo.TabIndex = 7;
      labelInfo.Text = "#info#";
      // dlgHelpText
      AcceptButton = ButtonOK;
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = ButtonCancel;
      ClientSize = new System.Drawing.Size(350, 138);
      Controls.Add(labelInfo);
      Controls.Add(checkBoxKeepPositions);
      Controls.Add(checkBoxDeleteText);
      Controls.Add(checkBoxAddText);
      Controls.Add(buttonHelp);
      Controls.Add(ButtonCancel);
      Controls.Add(ButtonOK);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "dlgHelpText";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterScreen;
      Text = "~ButtonApplySettingsNow";
      Load += dlgHelpText_Load;
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
