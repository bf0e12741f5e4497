/*
 * A fixed tool window holds a parameter drop-down, a value text box and a slider with min, mid and
 * max labels under it. Only the parameter selection handler has a body: picking an FTParameterReal
 * stores it in param and rescales the slider and the three labels to that parameter's range. The
 * load, slider, text, close and deactivate handlers are wired in InitializeComponent but are
 * empty.
 */
using GalriVia;

using System;
using System.Globalization;
using System.Windows.Forms;

using static GalriVia.FTKB.KBClass;

namespace FluidTools
{
  public class AniTestPopUpDlg : Form
  {
    /// <summary>
    /// Culture is created with user overrides off, so this format always uses '.' as the decimal
    /// separator whatever the machine's regional settings.
    /// </summary>
    public static NumberFormatInfo numberFormat =
      new CultureInfo("en-US", false).NumberFormat;
    private System.ComponentModel.IContainer components;
    private ComboBox comboBoxParameter;
    private Label label1;
    private TrackBar trackBarValue;
    private Label labelMin;
    private Label labelMax;
    private Label labelMid;
    private TextBox textBoxValue;
    private System.Drawing.Point startLocation;
    private MainFrame mainFrame;
    private FTCircuit circ;
    private double currentValue;

    private void AniTestPopUpDlg_Load(object sender, EventArgs e)
    {
    }

    private void trackBarValue_ValueChanged(object sender, EventArgs e)
    {
    }

    private void textBoxValue_TextChanged(object sender, EventArgs e)
    {
    }

    private void AniTestPopUpDlg_FormClosed(object sender, FormClosedEventArgs e)
    {
    }

    private void AniTestPopUpDlg_Deactivate(object sender, EventArgs e)
    {
    }

    private void comboBoxParameter_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Items that are not FTParameterReal leave the slider and labels as they were.
      if (comboBoxParameter.SelectedItem is FTParameterReal)
      {
        param = (FTParameterReal)comboBoxParameter.SelectedItem;
        // The slider works in hundredths, and the cast truncates: a minimum of -1.234 gives -123.
        trackBarValue.Minimum = (int)(param.GetMoUnitMinValue() * 100.0);
        // Minimum is set first, and if it goes above the old Maximum, TrackBar raises Maximum to
        // match. This line then sets the real top, so a range of 2.0 to 3.0 gives 200 to 300.
        trackBarValue.Maximum = (int)(param.GetMoUnitMaxValue() * 100.0);
        // string.Concat formats with the current culture, so these labels may show a comma where
        // numberFormat would not.
        labelMin.Text = string.Concat(param.GetMoUnitMinValue());
        labelMax.Text = string.Concat(param.GetMoUnitMaxValue());
        // Mid label is the mean of the range: min 0 and max 10 show 5.
        labelMid.Text =
          string.Concat((param.GetMoUnitMaxValue() + param.GetMoUnitMinValue()) /
                        2.0);
      }
    }

    /// <summary>
    /// Holds the FTParameterReal last picked in the combo box and stays null until one is picked.
    /// </summary>
    private FTParameterReal param;
    private FTParameterReal[] parameters;

    public AniTestPopUpDlg()
    {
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
    /// The designer range of -100 to 100 matches the -1, 0 and +1 labels under the hundredths scale
    /// used when a parameter is picked.
    /// </summary>
    private void InitializeComponent()
    {
      comboBoxParameter = new ComboBox();
      label1 = new Label();
      trackBarValue = new TrackBar();
      labelMin = new Label();
      labelMax = new Label();
      labelMid = new Label();
      textBoxValue = new TextBox();
      ((System.ComponentModel.ISupportInitialize)trackBarValue).BeginInit();
      SuspendLayout();
      // comboBoxParameter
      comboBoxParameter.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxParameter.FormattingEnabled = true;
      comboBoxParameter.Location = new System.Drawing.Point(107, 19);
      comboBoxParameter.Name = "comboBoxParameter";
      comboBoxParameter.Size = new System.Drawing.Size(151, 21);
      comboBoxParameter.TabIndex = 0;
      comboBoxParameter.SelectedIndexChanged +=
        comboBoxParameter_SelectedIndexChanged;
      // label1
      label1.AutoSize = true;
      label1.Location = new System.Drawing.Point(26, 22);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(75, 13);
      label1.TabIndex = 1;
      label1.Text = "PIC Parameter";
      // trackBarValue
      trackBarValue.Anchor =
        AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      trackBarValue.LargeChange = 10;
      trackBarValue.Location = new System.Drawing.Point(12, 71);
      trackBarValue.Maximum = 100;
      trackBarValue.Minimum = -100;
      trackBarValue.Name = "trackBarValue";
      trackBarValue.Size = new System.Drawing.Size(339, 45);
      trackBarValue.TabIndex = 2;
      trackBarValue.TickFrequency = 10;
      trackBarValue.ValueChanged += trackBarValue_ValueChanged;
      // labelMin
      labelMin.AutoSize = true;
      labelMin.Location = new System.Drawing.Point(12, 119);
      labelMin.Name = "labelMin";
      labelMin.Size = new System.Drawing.Size(16, 13);
      labelMin.TabIndex = 3;
      labelMin.Text = "-1";
      // labelMax
      labelMax.AutoSize = true;
      labelMax.Location = new System.Drawing.Point(332, 119);
      labelMax.Name = "labelMax";
      labelMax.Size = new System.Drawing.Size(19, 13);
      labelMax.TabIndex = 4;
      labelMax.Text = "+1";
      labelMax.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // labelMid
      labelMid.AutoSize = true;
      labelMid.Location = new System.Drawing.Point(175, 119);
      labelMid.Name = "labelMid";
      labelMid.Size = new System.Drawing.Size(13, 13);
      labelMid.TabIndex = 5;
      labelMid.Text = "0";
      labelMid.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // textBoxValue
      textBoxValue.Location = new System.Drawing.Point(131, 45);
      textBoxValue.Name = "textBoxValue";
      textBoxValue.Size = new System.Drawing.Size(100, 20);
      textBoxValue.TabIndex = 6;
      textBoxValue.TextChanged += textBoxValue_TextChanged;
      // AniTestPopUpDlg
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(363, 150);
      Controls.Add(textBoxValue);
      Controls.Add(labelMid);
      Controls.Add(labelMax);
      Controls.Add(labelMin);
      Controls.Add(trackBarValue);
      Controls.Add(label1);
      Controls.Add(comboBoxParameter);
      FormBorderStyle = FormBorderStyle.FixedToolWindow;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "AniTestPopUpDlg";
      Text = "AniTestPopUpDlg";
      Deactivate += AniTestPopUpDlg_Deactivate;
      Load += AniTestPopUpDlg_Load;
      FormClosed += AniTestPopUpDlg_FormClosed;
      ((System.ComponentModel.ISupportInitialize)trackBarValue).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
