/*
 * WinForms user control that shows and edits one real-valued parameter inside a group box, with a
 * value text box, a unit drop-down, a 0–1000 trackbar and editable slider-range boxes. The Load
 * handler reads `param` in its current unit and fills every box. A unit change first stores the
 * typed value in the old unit, then reads it back in the new one. The displayed numbers are built
 * by `ValueStr`, which rounds the range limits so they stay inside the parameter's real slider
 * range.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using GalriVia;
using static GalriVia.FTKB;
using FTParameterTypes = GalriVia.FTKB.KBClass;

namespace ParamSliderCtrl
{
    public class ParamSliderControl : UserControl
    {
        public delegate void ParamChangedCallbackDelegate(FTParameterTypes.FTParameterReal param);

        public ParamChangedCallbackDelegate OnParamChanged;

        /// <summary>
        /// Fixed en-US format with user overrides disabled, so parsing always expects '.' as the
        /// decimal separator; callers replace ',' with '.' before parsing.
        /// </summary>
        static public NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;

        /// <summary>
        /// Must be assigned before the control loads; Load fills nothing when it is null.
        /// </summary>
        public FTParameterTypes.FTParameterReal param;
        /// <summary>
        /// Passed to GetUnitStrings to choose which unit list the drop-down offers.
        /// </summary>
        bool _paneumatic_mode;

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ComboBox comboBoxUnit;
        public System.Windows.Forms.TextBox valueControl;
        public System.Windows.Forms.TrackBar sliderValueControl;
        private System.Windows.Forms.TextBox minValueControl;
        private System.Windows.Forms.TextBox maxValueControl;
        private System.Windows.Forms.GroupBox box;
        private System.Windows.Forms.Label minMaxValueControl;

        /// <summary>
        /// Trackbar ticks per parameter unit in the current unit: for example, a slider range of
        /// 0–10 gives 1000 / 10 = 100 ticks per unit.
        /// </summary>
        private double GetTickToRealValue()
        {
            string unit_str = param.unit.GetUnitString();
            double result = sliderValueControl.Maximum / (param.GetSliderMaxValue(unit_str) - param.GetSliderMinValue(unit_str));
            return result;
        }

        /// <summary>
        /// Rounds to `decimals` places unless |val| ≤ 10^-decimals, so tiny non-zero values are not
        /// shown as 0. It then rounds to at least 14 places to drop floating-point noise. For a
        /// maximum that rounded up, for example 1.9999996 → 2.0, it shifts down by half a last
        /// digit to 1.9999995. For a minimum that rounded down, for example 1.0000004 → 1.0, it
        /// shifts up to 1.0000006, so the shown limit never lies outside the true one.
        /// </summary>
        private string ValueStr(double val, int decimals, bool SliderMax)
        {
            double orgVal = val;
            if (Math.Abs(val) > Math.Pow(10, -decimals)) val = Math.Round(val, decimals);
            
            val = Math.Round(val, Math.Max(14, decimals+1));
            if (SliderMax && val > orgVal) val = Math.Round(val - 5 * Math.Pow(10, -decimals - 1), Math.Max(14, decimals + 1));
            if (!SliderMax && val < orgVal) val = Math.Round(val + 6 * Math.Pow(10, -decimals - 1), Math.Max(14, decimals + 1));
            return val.ToString().Replace(",", ".");
        }

        #region IConstructor

        public ParamSliderControl(bool pneu)
        {
            _paneumatic_mode = pneu;
            InitializeComponent();
        }

        #endregion

        private void textBoxValue_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns true and paints the box red when the text does not parse or falls outside [min,
        /// max] with a 1e-8 tolerance. Otherwise it restores the normal text colour; `val` holds
        /// the parsed number, or 0 if parsing failed.
        /// </summary>
        private bool IsInvalidValue(object sender, out double val, string unit_str, double min, double max)
        {
            bool error = false;
            val = 0;
            TextBox sourceBox = (TextBox)sender;
            try
            {
                if (!double.TryParse(sourceBox.Text.Replace(",", "."), NumberStyles.Float, nfi, out val) || val < min-1e-08 || val > max+1e-08)
                {
                    error = true;
                }
            }
            catch
            {
                error = true;
            }

            if (error)
            {
                sourceBox.ForeColor = Color.Red;
            }
            else
            {
                sourceBox.ForeColor = Color.FromKnownColor(System.Drawing.KnownColor.WindowText);
            }

            return error;
        }
        
        private void trackBar_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// `param.unit` still holds the old unit here, so the typed value is stored in that unit
        /// and read back converted into the new one. SetUnit runs last for this reason. If the text
        /// does not parse, nothing is updated; any exception is swallowed.
        /// </summary>
        private void comboBoxUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string unit_str = param.unit.GetUnitString();
                string new_unit_str = comboBoxUnit.Text;
                bool ok = false;

                double val = 0;
                if (double.TryParse(valueControl.Text.Replace(',', '.'), NumberStyles.Float, nfi, out val))
                {
                    ok = true;
                    param.SetValue(val, unit_str);
                    val = param.GetValue(new_unit_str);

                    minMaxValueControl.Text = "(" + param.GetMinMaxString(new_unit_str, 6) + ")";
                    minValueControl.Text = ValueStr(param.GetSliderMinValue(new_unit_str), 6, false);
                    maxValueControl.Text = ValueStr(param.GetSliderMaxValue(new_unit_str), 6, true);

                    param.unit.SetUnit(new_unit_str);
                }

                if (ok) valueControl.Text = ValueStr(val, 5, false);
            }
            catch
            {
            }
        }

        private void ParamSliderControl_Load(object sender, EventArgs e)
        {
            try
            {
                if (param != null)
                {
                    string unit_str = param.unit.GetUnitString();

                    minMaxValueControl.Text = "(" + param.GetMinMaxString(unit_str, 6) + ")";

                    if (!String.IsNullOrEmpty(param.display_name))
                        box.Text = SharedResources.TransProg(param.display_name, true);

                    string[] unitStrings = param.unit.GetUnitStrings(_paneumatic_mode);
                    if (unitStrings != null)
                    {
                        comboBoxUnit.Items.AddRange(unitStrings);
                        // Assigning Text selects the matching list item.
                        comboBoxUnit.Text = unit_str;
                    }
                    // The drop-down is hidden when there is no choice to make, that is, one unit
                    // or none.
                    comboBoxUnit.Visible = comboBoxUnit.Items.Count > 1;

                    valueControl.Text = ValueStr(param.GetValue(unit_str), 5, false);

                    double min = param.GetSliderMinValue(unit_str);
                    double max = param.GetSliderMaxValue(unit_str);
                    // An empty or inverted slider range falls back to the parameter's full limits,
                    // which are written back into `param`.
                    if (min >= max)
                    {
                        param.SetSliderMinValue(min = param.GetMinValue(unit_str), unit_str);
                        param.SetSliderMaxValue(max = param.GetMaxValue(unit_str), unit_str);
                    }

                    minValueControl.Text = ValueStr(min, 6, false);
                    maxValueControl.Text = ValueStr(max, 6, true);
                }
            }
            catch
            {
            }
        }

        private void minValueControl_TextChanged(object sender, EventArgs e)
        {
        }

        private void maxValueControl_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Resets only the two range text boxes to the parameter's full limits; the slider limits
        /// stored in `param` are left unchanged here.
        /// </summary>
        private void minMaxValueControl_DoubleClick(object sender, EventArgs e)
        {
            string unit_str = param.unit.GetUnitString();
            double new_min = param.GetMinValue(unit_str);
            double new_max = param.GetMaxValue(unit_str);

            minValueControl.Text = ValueStr(new_min, 6, false);
            maxValueControl.Text = ValueStr(new_max, 6, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The trackbar runs from 0 to 1000, the tick scale GetTickToRealValue divides by. The
        /// value box's MaxLength of 7 limits only what the user types, not text set in code.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxUnit = new System.Windows.Forms.ComboBox();
            this.valueControl = new System.Windows.Forms.TextBox();
            this.sliderValueControl = new System.Windows.Forms.TrackBar();
            this.minValueControl = new System.Windows.Forms.TextBox();
            this.maxValueControl = new System.Windows.Forms.TextBox();
            this.box = new System.Windows.Forms.GroupBox();
            this.minMaxValueControl = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.sliderValueControl)).BeginInit();
            this.box.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxUnit
            // 
            this.comboBoxUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnit.FormattingEnabled = true;
            this.comboBoxUnit.Location = new System.Drawing.Point(113, 19);
            this.comboBoxUnit.Name = "comboBoxUnit";
            this.comboBoxUnit.Size = new System.Drawing.Size(88, 21);
            this.comboBoxUnit.TabIndex = 2;
            this.comboBoxUnit.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnit_SelectedIndexChanged);
            // 
            // valueControl
            // 
            this.valueControl.Location = new System.Drawing.Point(6, 19);
            this.valueControl.MaxLength = 7;
            this.valueControl.Name = "valueControl";
            this.valueControl.Size = new System.Drawing.Size(101, 20);
            this.valueControl.TabIndex = 1;
            this.valueControl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.valueControl.TextChanged += new System.EventHandler(this.textBoxValue_TextChanged);
            // 
            // sliderValueControl
            // 
            this.sliderValueControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sliderValueControl.AutoSize = false;
            this.sliderValueControl.LargeChange = 50;
            this.sliderValueControl.Location = new System.Drawing.Point(89, 46);
            this.sliderValueControl.Maximum = 1000;
            this.sliderValueControl.Name = "sliderValueControl";
            this.sliderValueControl.Size = new System.Drawing.Size(175, 32);
            this.sliderValueControl.TabIndex = 0;
            this.sliderValueControl.TickFrequency = 50;
            this.sliderValueControl.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.sliderValueControl.ValueChanged += new System.EventHandler(this.trackBar_ValueChanged);
            // 
            // minValueControl
            // 
            this.minValueControl.Location = new System.Drawing.Point(6, 58);
            this.minValueControl.Name = "minValueControl";
            this.minValueControl.Size = new System.Drawing.Size(77, 20);
            this.minValueControl.TabIndex = 5;
            this.minValueControl.TextChanged += new System.EventHandler(this.minValueControl_TextChanged);
            // 
            // maxValueControl
            // 
            this.maxValueControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.maxValueControl.Location = new System.Drawing.Point(270, 58);
            this.maxValueControl.Name = "maxValueControl";
            this.maxValueControl.Size = new System.Drawing.Size(77, 20);
            this.maxValueControl.TabIndex = 6;
            this.maxValueControl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.maxValueControl.TextChanged += new System.EventHandler(this.maxValueControl_TextChanged);
            // 
            // box
            // 
            this.box.Controls.Add(this.minMaxValueControl);
            this.box.Controls.Add(this.minValueControl);
            this.box.Controls.Add(this.comboBoxUnit);
            this.box.Controls.Add(this.valueControl);
            this.box.Controls.Add(this.maxValueControl);
            this.box.Controls.Add(this.sliderValueControl);
            this.box.Location = new System.Drawing.Point(0, 3);
            this.box.Name = "box";
            this.box.Size = new System.Drawing.Size(353, 84);
            this.box.TabIndex = 0;
            this.box.TabStop = false;
            this.box.Text = "groupBox1";
            // 
            // minMaxValueControl
            // 
            this.minMaxValueControl.AutoSize = true;
            this.minMaxValueControl.Location = new System.Drawing.Point(207, 22);
            this.minMaxValueControl.Name = "minMaxValueControl";
            this.minMaxValueControl.Size = new System.Drawing.Size(35, 13);
            this.minMaxValueControl.TabIndex = 7;
            this.minMaxValueControl.Text = "label1";
            this.minMaxValueControl.DoubleClick += new System.EventHandler(this.minMaxValueControl_DoubleClick);
            // 
            // ParamSliderControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.box);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ParamSliderControl";
            this.Size = new System.Drawing.Size(353, 94);
            this.Load += new System.EventHandler(this.ParamSliderControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.sliderValueControl)).EndInit();
            this.box.ResumeLayout(false);
            this.box.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
