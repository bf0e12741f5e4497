/*
 * Dialog for editing up to three parameters of one circuit component, each shown in a group box
 * with a value text box, a unit combo box and a range label. InitParameter fills a group from a
 * named parameter of the component and returns the parameter object, which the tmp_p fields hold.
 * Editing a value checks it against that parameter's bounds in the selected unit, colours the box
 * and enables OK and Apply only while all three groups are valid. Changing a unit rewrites the
 * value and range in the new unit. The updating flag mutes both handlers while it is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace MecLabCtrls
{
    public partial class MecLabValvePropsDlg : Form
    {
        private Form parentForm = null;
        private GalriVia.FTCircuit circ = null;
        private long componentId = -1;
        /// <summary>
        /// While true, UnitChanged and ValueChanged return at once without touching the parameters
        /// or the controls.
        /// </summary>
        private bool updating = false;

        public string Param1Value { get; set; }
        private string param1Name = null;
        public string Param2Value { get; set; }
        private string param2Name = null;
        public string Param3Value { get; set; }
        private string param3Name = null;

        private string caption = null; // window caption
        /// <summary>
        /// Parameter objects edited by the three groups; a null entry counts as valid in
        /// IsValueValid.
        /// </summary>
        GalriVia.FTKB.KBClass.FTParameter tmp_p1 = null;
        GalriVia.FTKB.KBClass.FTParameter tmp_p2 = null;
        GalriVia.FTKB.KBClass.FTParameter tmp_p3 = null;

        private CheckBox checkParam1;
        private CheckBox checkParam2;
        private CheckBox checkParam3;
        /// <summary>
        /// Stored from the constructor argument.
        /// </summary>
        private bool useCheckboxes = false;

        public MecLabValvePropsDlg(GalriVia.FTCircuit ref_circ, long id, string cap, Form parent, bool showObjectId, string param1 = null, string param2 = null, string param3 = null, bool show_display_box = false, bool checkboxes = false)
        {
            // The controls must exist before TranslateControls and ReplaceHelpButton can work on
            // them.
            InitializeComponent();
            GalriVia.SharedResources.TranslateControls((Form)this);
            GalriVia.SharedResources.ReplaceHelpButton(this, ButtonHelp, HelpButtonClicked);

            parentForm = parent;
            circ = ref_circ;
            componentId = id;

            caption = cap;

            param1Name = param1;
            param2Name = param2;
            param3Name = param3;
            checkBoxParamDisplay.Visible = show_display_box;
            useCheckboxes = checkboxes;
            // Without the object id, its label, text box and display check box are all hidden
            // together.
            if (showObjectId == false)
            {
                label1.Visible = textBoxObjectId.Visible = checkBoxDisplayId.Visible = false;
            }
        }
        /// <summary>
        /// Creates a check box inside the group and moves the group's caption onto it, blanking the
        /// group text so the caption is not shown twice. The ref parameter lets the caller's field
        /// receive the new box. Its CheckedChanged is wired to checkParam_CheckedChanged.
        /// </summary>
        private void AddCheckBox(ref CheckBox check, GroupBox gb)
        {
            check = new CheckBox();
            gb.Controls.Add(check);
            check.AutoSize = true;
            check.Size = new System.Drawing.Size(81, 17);
            check.Location = new System.Drawing.Point(gb.Margin.Left, gb.Margin.Top);
            check.Text = gb.Text;
            check.TabIndex = 1;
            check.UseVisualStyleBackColor = true;
            check.CheckedChanged += checkParam_CheckedChanged;
            gb.Text = "";
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
       
        }

        private void HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling the event stops the form's own help handling, so buttonHelp_Click is the
            // only response to the help button.
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        private void MecLabValvePropsDlg_Load(object sender, EventArgs e)
        {

        }

        //FTKB
        private static GalriVia.FTKB.KBClass.FTParameter InitParameter(GalriVia.FTComponent c, string paramName, GroupBox groupBox, TextBox textBoxValue, ComboBox comboBoxUnit, Label labelUnitRange, string additional_text)
        {
            // A null or empty name leaves the group's controls as designed and returns null.
            if (!string.IsNullOrEmpty(paramName))
            {
                // The dialog works on the result of Clone() rather than on the object returned by
                // _f1641_.
                GalriVia.FTKB.KBClass.FTParameter tmp_p = c._f34d1_._f1641_(paramName).Clone();

                groupBox.Text = GalriVia.SharedResources.TransProg(tmp_p.display_name);
                if (!string.IsNullOrEmpty(additional_text))
                {
                    // The extra text is translated and appended in brackets, e.g. "Pressure
                    // (inlet)".
                    groupBox.Text = groupBox.Text + " (" + GalriVia.SharedResources.TransProg(additional_text) + ")";
                }
                string[] units = tmp_p.unit.GetUnitStrings(true);

                // With no unit strings the unit combo box is hidden.
                if (units != null && units.Length > 0)
                {
                    comboBoxUnit.Items.AddRange(units);
                }
                else
                {
                    comboBoxUnit.Visible = false;
                }
                textBoxValue.Text = tmp_p._f3e15_(5);
                if (units != null)
                {
                    comboBoxUnit.Text = tmp_p.unit.GetUnitString();
                }
                // The range label uses the parameter's current unit, the same one written into the
                // combo box above.
                labelUnitRange.Text = tmp_p.GetMinMaxString(tmp_p.unit.GetUnitString(), 3);

                return tmp_p;
            }
            else
            {
                return null;
            }
        }

        //value change
        private void comboBoxUnit1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UnitChanged(tmp_p1, textBoxValue1, comboBoxUnit1, labelUnitRange1);
        }

        private void comboBoxUnit2_SelectedIndexChanged(object sender, EventArgs e)
        {
            UnitChanged(tmp_p2, textBoxValue2, comboBoxUnit2, labelUnitRange2);
        }
        private void comboBoxUnit3_SelectedIndexChanged(object sender, EventArgs e)
        {
            UnitChanged(tmp_p3, textBoxValue3, comboBoxUnit3, labelUnitRange3);
        }
        private void UnitChanged(GalriVia.FTKB.KBClass.FTParameter tmp_p, TextBox textBoxValue, ComboBox comboBoxUnit, Label labelUnitRange)
        {
            // Skips conversion while the controls are being filled so the value text is not
            // rewritten.
            if (this.updating)
            {
                return;
            }
            // Any exception, including a null parameter, is swallowed and leaves the controls as
            // they were.
            try
            {
                tmp_p.unit.SetUnit(comboBoxUnit.Text);
                textBoxValue.Text = tmp_p._f3e15_(5);
                labelUnitRange.Text = tmp_p.GetMinMaxString(tmp_p.unit.GetUnitString(), 3);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true for a null parameter, or when the text parses and lies within the bounds
        /// from _f5a1c_ (lower) and _f5a1d_ (upper) for the chosen unit; any parse failure or
        /// exception gives false.
        /// </summary>
        private static bool IsValueValid(GalriVia.FTKB.KBClass.FTParameter tmp_p, TextBox textBoxValue, ComboBox comboBoxUnit)
        {
            try
            {
                if (tmp_p == null)
                {
                    return true;
                }
                double num;
                // Commas become dots and parsing uses en-US, so "2,5" and "2.5" both read as 2.5
                // whatever the machine's culture, while "1,000.5" becomes "1.000.5" and fails.
                if (double.TryParse(textBoxValue.Text.Replace(',', '.'), System.Globalization.NumberStyles.Float, EnNumberFormat, out num) && num >= tmp_p._f5a1c_(comboBoxUnit.Text) && num <= tmp_p._f5a1d_(comboBoxUnit.Text))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Shared en-US number format that makes the dot the only decimal separator IsValueValid
        /// accepts.
        /// </summary>
        public static NumberFormatInfo EnNumberFormat = new CultureInfo("en-US", false).NumberFormat;
        private void textBoxValue1_TextChanged(object sender, EventArgs e)
        {
            ValueChanged(tmp_p1, textBoxValue1, comboBoxUnit1);
        }

        private void textBoxValue2_TextChanged(object sender, EventArgs e)
        {
            ValueChanged(tmp_p2, textBoxValue2, comboBoxUnit2);
        }

        private void textBoxValue3_TextChanged(object sender, EventArgs e)
        {
            ValueChanged(tmp_p3, textBoxValue3, comboBoxUnit3);
        }

        private void ValueChanged(GalriVia.FTKB.KBClass.FTParameter tmp_p, TextBox textBoxValue, ComboBox comboBoxUnit)
        {
            if (updating)
            {
                return;
            }
            try
            {
                // Only a valid text is written into the parameter; an invalid one just turns the
                // text red and keeps the last valid value.
                if (IsValueValid(tmp_p, textBoxValue, comboBoxUnit))
                {
                    tmp_p.SetValue(textBoxValue.Text, comboBoxUnit.Text);
                    textBoxValue.ForeColor = Control.DefaultForeColor;
                }
                else
                {
                    textBoxValue.ForeColor = Color.Red;
                }
                // All three groups are checked again, so OK and Apply stay disabled while any one
                // of them is invalid, not only the group being edited.
                if (IsValueValid(tmp_p1, textBoxValue1, comboBoxUnit1) && IsValueValid(tmp_p2, textBoxValue2, comboBoxUnit2) && IsValueValid(tmp_p3, textBoxValue3, comboBoxUnit3))
                {
                    ButtonOK.Enabled = ButtonApply.Enabled = true;
                }
                else
                {
                    ButtonOK.Enabled = ButtonApply.Enabled = false;
                }
            }
            catch
            {
            }
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // The values are checked again here, because OK carries DialogResult.OK and Enter can
            // press it as the accept button.
            if (IsValueValid(this.tmp_p1, this.textBoxValue1, this.comboBoxUnit1) && IsValueValid(this.tmp_p2, this.textBoxValue2, this.comboBoxUnit2) && IsValueValid(this.tmp_p3, this.textBoxValue3, this.comboBoxUnit3))
            {
                ButtonApply_Click(sender, e);
                parentForm.Activate();
                Close();
            }
            else
            {
                // Resetting DialogResult stops the OK button's DialogResult.OK from closing the
                // dialog with invalid values.
                DialogResult = DialogResult.None;
            }
        }

        private void ButtonApply_Click(object sender, EventArgs e)
        {
       
        }

        /// <summary>
        /// Enforces a chain: parameter 2 can be ticked only while 1 is ticked, and 3 only while 2
        /// is. Unticking 1 disables and unticks 2, which re-enters this handler and then disables
        /// and unticks 3. Each group's value, unit and range controls follow their check box.
        /// </summary>
        private void checkParam_CheckedChanged(object sender, EventArgs e)
        {
            checkParam2.Enabled = checkParam1.Checked;
            if (checkParam2.Enabled == false)
            {
                checkParam2.Checked = false;
            }
            checkParam3.Enabled = checkParam2.Checked;
            if (checkParam3.Enabled == false)
            {
                checkParam3.Checked = false;
            }
            textBoxValue1.Enabled = comboBoxUnit1.Enabled = labelUnitRange1.Enabled = checkParam1.Checked;
            textBoxValue2.Enabled = comboBoxUnit2.Enabled = labelUnitRange2.Enabled = checkParam2.Checked;
            textBoxValue3.Enabled = comboBoxUnit3.Enabled = labelUnitRange3.Enabled = checkParam3.Checked;
        }

        private void textBoxObjectId_TextChanged(object sender, EventArgs e)
        {
            // The component is looked up again on every edit; if it no longer exists in the
            // circuit the dialog closes.
            GalriVia.FTComponent component = circ.FindComponent(this.componentId);
            if (component == null)
            {
                Close();
                return;
            }
            try
            {
                // A non-empty id enables its display check box, and ticks it when the component's
                // designation is null, empty or starts with "?".
                if (this.textBoxObjectId.Text.Length > 0)
                {
                    this.checkBoxDisplayId.Enabled = true;
                    if (component.designation == null || component.designation.Length < 1 || component.designation.StartsWith("?"))
                    {
                        this.checkBoxDisplayId.Checked = true;
                    }
                }
                else
                {
                    // An empty id cannot be displayed, so the check box is unticked and disabled.
                    this.checkBoxDisplayId.Checked = false;
                    this.checkBoxDisplayId.Enabled = false;
                }
            }
            catch
            {
            }
        }
    }
}
