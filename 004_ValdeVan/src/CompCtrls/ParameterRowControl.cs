/*
 * Builds one row of a parameter list: a variable-name label plus an editor chosen by the
 * constructor's editor type. With no type, the row shows a text box and a display check box.
 * "numeric" hides the check box and can range-check the typed text. "checkbox" turns the check box
 * into the editor, and "colorpicker" replaces both with a color control. Callers read the results
 * back through MoVariable, Label, CheckedText, ColorText and HasError.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace CompCtrls {
    public class ParameterRowControl : UserControl {

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox displayCheckBox;
        private System.Windows.Forms.Label variableLabel;
        private System.Windows.Forms.TextBox valueTextBox;

        private string moVariable;
        public string MoVariable { get { return moVariable; } }
        /// <summary>
        /// Returns the text box contents, not the caption of variableLabel.
        /// </summary>
        public string Label { get { return valueTextBox.Text; } }

        /// <summary>
        /// Only the numeric range check assigns this, so it stays false until the text first
        /// changes.
        /// </summary>
        private bool Error;
        public bool HasError { get { return Error; } }

        public string CheckedText { get { if (!displayCheckBox.Checked) return "false"; return "true"; } }
        LineCtrls.ColorControl color;
        /// <summary>
        /// Alpha is forced to 0 so ToArgb holds only the RGB bits and X6 gives six hex digits:
        /// R=255, G=128, B=0 yields 0x00FF8000 and "#FF8000". Without a color control, or if
        /// reading it throws, the result is an empty string.
        /// </summary>
        public string ColorText { get { string c = "";
                try {
                if (color != null) {
                        System.Drawing.Color colore = System.Drawing.Color.FromArgb(0, color.color.R, color.color.G, color.color.B);
                        c = "#" + colore.ToArgb().ToString("X6");
                }
                } catch { }
                return c;
            } 
        }
        double minValue = double.MinValue;
        double maxValue = double.MaxValue;
        /// <summary>
        /// Any exception while applying label is swallowed, leaving the row with whatever was set
        /// before the failure.
        /// </summary>
        public ParameterRowControl(string mo_var, string var, string label, bool check, string editorType = null) {
            InitializeComponent();
            moVariable = mo_var;
            variableLabel.Text = var;
            try {
                if (editorType == null) {
                    displayCheckBox.Checked = check;
                    valueTextBox.Text = label;
                }
                else if (editorType == "numeric") {
                    displayCheckBox.Visible = false;
                    // Label has the form "value:min:max": for "5:0:10" the box shows 5 and the
                    // range becomes 0 to 10. With fewer than three parts no range is read and no
                    // check is hooked, so HasError stays false.
                    string[] numbers = label.Split(':');
                    if (numbers.Length > 0) {
                        valueTextBox.Text = numbers[0];
                        if (numbers.Length > 2) {
                            double.TryParse(numbers[1].Replace(',', '.'), NumberStyles.Number, GalriVia.SharedResources._f138_, out minValue);
                            double.TryParse(numbers[2].Replace(',', '.'), NumberStyles.Number, GalriVia.SharedResources._f138_, out maxValue);
                            valueTextBox.TextChanged += ValueTextBox_TextChanged;
                        }
                    }
                }
                else if (editorType == "checkbox") {
                    displayCheckBox.Text = var;
                    displayCheckBox.Checked = bool.Parse(label);
                    displayCheckBox.Left = variableLabel.Left;
                    variableLabel.Visible = valueTextBox.Visible = false;
                }
                else if (editorType == "colorpicker") {
                    color = new LineCtrls.ColorControl();
                    color.Top = (this.Height - color.Height) / 2;
                    this.Controls.Add(color);
                    color.Left = valueTextBox.Left;
                    if (label != null) {
                        int coloreInt;
                        // A leading # means hexadecimal, the form ColorText writes, so "#FF8000"
                        // parses to 0xFF8000; otherwise the text is read as a decimal integer.
                        // Alpha is then set to 255 either way.
                        if (label.StartsWith("#"))
                            coloreInt = int.Parse(label.Substring(1), System.Globalization.NumberStyles.HexNumber);
                        else
                            coloreInt = int.Parse(label);
                        color.color = System.Drawing.Color.FromArgb(255, System.Drawing.Color.FromArgb(coloreInt));
                    }
                    displayCheckBox.Visible = valueTextBox.Visible = false;
                }
            }
            catch { }
        }


        private void ValueTextBox_TextChanged(object sender, EventArgs e) {
            try {
                double val;
                // Bounds are inclusive: with range 0 to 10, "10" turns the text black and clears
                // Error, while "12" or unparsable text falls through to the red error state.
                if (double.TryParse(valueTextBox.Text.Replace(',', '.'), NumberStyles.Number, GalriVia.SharedResources._f138_, out val))
                    if (val >= minValue && val <= maxValue) {
                        valueTextBox.ForeColor = System.Drawing.Color.Black;
                        Error = false;
                        return;
                    }
            }
            catch { }
            Error = true;
            valueTextBox.ForeColor = System.Drawing.Color.Red;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.displayCheckBox = new System.Windows.Forms.CheckBox();
            this.variableLabel = new System.Windows.Forms.Label();
            this.valueTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // displayCheckBox
            // 
            this.displayCheckBox.AutoSize = true;
            this.displayCheckBox.Location = new System.Drawing.Point(352, 5);
            this.displayCheckBox.Name = "displayCheckBox";
            this.displayCheckBox.Size = new System.Drawing.Size(81, 17);
            this.displayCheckBox.TabIndex = 0;
            this.displayCheckBox.Text = "~DoDisplay";
            this.displayCheckBox.UseVisualStyleBackColor = true;
            // 
            // variableLabel
            // 
            this.variableLabel.AutoSize = true;
            this.variableLabel.Location = new System.Drawing.Point(3, 6);
            this.variableLabel.Name = "variableLabel";
            this.variableLabel.Size = new System.Drawing.Size(59, 13);
            this.variableLabel.TabIndex = 1;
            this.variableLabel.Text = "labelParam";
            // 
            // valueTextBox
            // 
            this.valueTextBox.Location = new System.Drawing.Point(209, 3);
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.Size = new System.Drawing.Size(119, 20);
            this.valueTextBox.TabIndex = 2;
            // 
            // ParameterRowControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.valueTextBox);
            this.Controls.Add(this.variableLabel);
            this.Controls.Add(this.displayCheckBox);
            this.Name = "ParameterRowControl";
            this.Size = new System.Drawing.Size(478, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
