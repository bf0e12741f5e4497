/*
 * Edits one real-valued FTParameterReal in a single row made of a name label, a value text box, a
 * read-only range box and a unit drop-down. Setting Parameter fills these from the parameter.
 * Typed text is parsed in en-US format and stored when in range, or shown in red. Picking a unit
 * converts the value and range into it. The updating flag mutes both change handlers while code
 * writes to the controls itself, and ValueChanged and UnitChanged pass user edits to the owner.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static GalriVia.FTKB.KBClass;
using GalriVia;
using System.Globalization;

namespace CompCtrls
{
  public class RealParameterControl : UserControl
  {
    public RealParameterControl()
    {
      InitializeComponent();
    }

    public string Label
    {
      get
      {
        return nameLabel.Text;
      }
      set
      {
        nameLabel.Text = value;
      }
    }

    private FTParameterReal param;
    private int valueDigits = 10;
    private int rangeDigits = 3;
    bool updating = false;

    /// <summary>
    /// Raises UnitChanged before the value text is rewritten. That rewrite runs
    /// ValueTextBox_TextChanged, because updating is false here. Any exception leaves the controls
    /// as they were.
    /// </summary>
    private void UnitComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (updating)
        return;

      try
      {
        double value;
        if (param != null && param != null && double.TryParse(valueTextBox.Text.Replace(",", "."), NumberStyles.Float, EnUsNumberFormat, out value))
        {
          rangeTextBox.Text = param.GetMinMaxString(unitComboBox.Text, rangeDigits);
          // The text still holds the number in the parameter's own unit, so store it there first
          // when it is in range, then read it back converted to the chosen unit.
          if (value >= param._f5a1c_(param.unit.GetUnitString()) - 0.00000001 && value <= param._f5a1d_(param.unit.GetUnitString()) + 0.00000001)
            param.SetValue(value, param.unit.GetUnitString());
          param.SetValue(param.GetValue(unitComboBox.Text), unitComboBox.Text);
          if (UnitChanged != null)
            UnitChanged(sender, e);
          // Rounding to valueDigits removes conversion noise, e.g. 2.50000000001 becomes "2.5",
          // and the en-US format always writes a dot.
          valueTextBox.Text = String.Format(EnUsNumberFormat, "{0:G}", Math.Round(param.GetValue(unitComboBox.Text), valueDigits));
        }
      }
      catch
      {

      }

    }

    /// <summary>
    /// A comma is treated as a decimal point, so "1,5" reads as 1.5. Unparsable or out-of-range
    /// text turns red and leaves the parameter unchanged.
    /// </summary>
    private void ValueTextBox_TextChanged(object sender, EventArgs e)
    {
      if (updating)
        return;

      try
      {
        bool invalid = false;

        double value;
        if (double.TryParse(valueTextBox.Text.Replace(",", "."), NumberStyles.Float, EnUsNumberFormat, out value))
        {
          // _f5a1c_ and _f5a1d_ act as lower and upper bounds, with a 1e-8 slack so a value equal
          // to a rounded bound still passes.
          if (value < param._f5a1c_(unitComboBox.Text) - 0.00000001 || value > param._f5a1d_(unitComboBox.Text) + 0.00000001)
            invalid = true;
          else
            param.SetValue(value, param.unit.GetUnitString());
        }
        else
          invalid = true;

        if (invalid)
          valueTextBox.ForeColor = System.Drawing.Color.Red;
        else
          valueTextBox.ForeColor = DefaultForeColor;
      }
      catch
      {

      }

      // Raised outside the try and whatever the result, so listeners also hear about invalid text.
      if (ValueChanged != null)
        ValueChanged(sender, e);

    }

    /// <summary>
    /// useUserOverride false keeps the user's regional settings from changing the decimal
    /// separator.
    /// </summary>
    public static NumberFormatInfo EnUsNumberFormat = new CultureInfo("en-US", false).NumberFormat;

    private void RealParameterControl_Resize(object sender, EventArgs e)
    {
      // Integer hundredths of the width less 15 px. For Width 367, width is 3, so the value box is
      // at 153 and 45 wide, the range box at 201 and 66 wide, and the combo at 270 fills the last
      // 97.
      int width = ((Width - 15) / 100);
      nameLabel.Left = 3;
      valueTextBox.Left = 50 * width + 3;
      valueTextBox.Width = 15 * width;
      rangeTextBox.Left = valueTextBox.Right + 3;
      rangeTextBox.Width = 22 * width;
      unitComboBox.Left = rangeTextBox.Right + 3;
      unitComboBox.Width = Width - unitComboBox.Left;
    }

    public event EventHandler ValueChanged;
    public event EventHandler UnitChanged;

    /// <summary>
    /// A null value is ignored and the previous parameter stays. ClampValue changes the caller's
    /// object.
    /// </summary>
    public FTParameterReal Parameter
    {
      get { return param; }
      set
      {
        if (value != null)
        {
          try
          {
            unitComboBox.Items.Clear();
            updating = true;
            param = value;

            param.ClampValue();

            unitComboBox.Items.AddRange(param.unit.GetUnitStrings());
            unitComboBox.Text = param.unit.GetUnitString();
            rangeTextBox.Text = param.GetMinMaxString(param.unit.GetUnitString(), rangeDigits);
            nameLabel.Text = SharedResources.TransProg(param.display_name, true);
            // Cleared before the value text is set, so that write is validated and raises
            // ValueChanged.
            updating = false;
            valueTextBox.Text = param._f3e15_(valueDigits);
          }
          catch
          {
            // Reset on failure so later user edits are not ignored for good.
            updating = false;
          }
        }
      }
    }

    public int ValueLeft
    {
      get
      {
        return Left + valueTextBox.Left;
      }
    }

    public bool LabelVisible
    {
      get
      {
        return nameLabel.Visible;
      }
      set
      {
        nameLabel.Visible = value;
      }
    }

    /// <summary>
    /// Enabling also enables the whole control, since a disabled parent would keep the text box
    /// disabled.
    /// </summary>
    public bool ValueEnabled
    {
      get
      {
        return valueTextBox.Enabled;
      }
      set
      {
        if (value)
          Enabled = true;

        valueTextBox.Enabled = value;
      }
    }

    public bool UnitEnabled
    {
      get
      {
        return unitComboBox.Enabled;
      }
      set
      {
        if (value)
          Enabled = true;

        unitComboBox.Enabled = value;
      }
    }

    /// <summary>
    /// With is_mo_unit the one-argument SetValue is used, otherwise the value is taken in the
    /// parameter's own unit. Every field is then refreshed with events muted, and the combo returns
    /// to that unit.
    /// </summary>
    public void Update(double value, bool is_mo_unit)
    {
      if (is_mo_unit)
      {
        Parameter.SetValue(value);
      }
      else
      {
        Parameter.SetValue(value, param.unit.GetUnitString());
      }
      updating = true;
      unitComboBox.Text = param.unit.GetUnitString();
      rangeTextBox.Text = param.GetMinMaxString(param.unit.GetUnitString(), rangeDigits);
      nameLabel.Text = SharedResources.TransProg(param.display_name, true);
      valueTextBox.Text = param._f3e15_(valueDigits);
      updating = false;
    }

    public void SetValue(double value)
    {
      Update(value, true);
    }

    /// <summary>
    /// Only recolours the current text against the new bounds in the selected unit. It does not
    /// store or clamp the value.
    /// </summary>
    public void SetMinMax(double new_min, double new_max)
    {
      updating = true;
      param.SetMinValue(new_min);
      param.SetMaxValue(new_max);
      rangeTextBox.Text = param.GetMinMaxString(param.unit.GetUnitString(), rangeDigits);
      double value;
      if (double.TryParse(valueTextBox.Text.Replace(",", "."), NumberStyles.Float, EnUsNumberFormat, out value))
      {
        if (value < param._f5a1c_(unitComboBox.Text) - 0.00000001 || value > param._f5a1d_(unitComboBox.Text) + 0.00000001)
          valueTextBox.ForeColor = System.Drawing.Color.Red;
        else
          valueTextBox.ForeColor = DefaultForeColor;
      }
      updating = false;
    }

    protected override void Dispose(bool disposing)
    {
      // components is never assigned in this class, so only base disposal runs.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      valueTextBox = new System.Windows.Forms.TextBox();
      nameLabel = new System.Windows.Forms.Label();
      unitComboBox = new System.Windows.Forms.ComboBox();
      rangeTextBox = new System.Windows.Forms.TextBox();
      SuspendLayout();
      valueTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      valueTextBox.Location = new System.Drawing.Point(70, 0);
      valueTextBox.Name = "valueTextBox";
      valueTextBox.Size = new System.Drawing.Size(82, 20);
      valueTextBox.TabIndex = 1;
      valueTextBox.TextChanged += ValueTextBox_TextChanged;
      nameLabel.AutoSize = true;
      nameLabel.Location = new System.Drawing.Point(3, 3);
      nameLabel.Name = "nameLabel";
      nameLabel.Size = new System.Drawing.Size(43, 13);
      nameLabel.TabIndex = 0;
      nameLabel.Text = "QVText";
      unitComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      unitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      unitComboBox.Location = new System.Drawing.Point(274, 0);
      unitComboBox.Name = "unitComboBox";
      unitComboBox.Size = new System.Drawing.Size(93, 21);
      unitComboBox.TabIndex = 3;
      unitComboBox.SelectedIndexChanged += UnitComboBox_SelectedIndexChanged;
      rangeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      rangeTextBox.Location = new System.Drawing.Point(158, 0);
      rangeTextBox.Name = "rangeTextBox";
      rangeTextBox.ReadOnly = true;
      rangeTextBox.Size = new System.Drawing.Size(110, 20);
      rangeTextBox.TabIndex = 2;
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Controls.Add(rangeTextBox);
      Controls.Add(valueTextBox);
      Controls.Add(nameLabel);
      Controls.Add(unitComboBox);
      Margin = new System.Windows.Forms.Padding(0);
      Name = "RealParameterControl";
      Size = new System.Drawing.Size(367, 22);
      Resize += RealParameterControl_Resize;
      ResumeLayout(false);
      PerformLayout();

    }

    #endregion

    private System.ComponentModel.IContainer components;
    private TextBox valueTextBox;
    private Label nameLabel;
    private ComboBox unitComboBox;
    private TextBox rangeTextBox;
  }
}
