/*
 * Lets the user choose between an alphabetic and a numeric numberer, edit the numeric one's
 * prefix, start number, postfix, step and minimum digit width, and see a preview of each. The
 * constructor adopts the numberer instance it receives, so later edits change that object itself,
 * and checks the matching radio button. On Load, UpdateView copies the numeric settings into the
 * controls while isUpdatingView mutes the change handlers. After that, each handler writes one
 * control value back into the numeric numberer and calls Calculate to refresh both previews, and
 * SelectedNumberer returns the instance that matches the checked radio button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GalriVia;
using ValdeVan.FluidTools.FlexList.Base.ListSupport;
using INumberer = ValdeVan.FluidTools.FlexList.Base.IFlexListNumberer;
using NumericNumberer = ValdeVan.FluidTools.FlexList.Base.ListSupport.SimpleNumberer;

namespace ValdeVan.FluidTools.FlexList.Controls.Numbering
{
    public partial class NumberingDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set while UpdateView writes into the controls, so the change events those writes raise
        /// return early instead of pushing half-loaded values back into the numberer.
        /// </summary>
        private bool isUpdatingView;

        #region Non Visual Components
        /// <summary>
        /// Kept as the default when the constructor's argument is not an AlphabeticNumberer.
        /// </summary>
        private AlphabeticNumberer alphabeticNumberer = new AlphabeticNumberer();
        /// <summary>
        /// Default numeric numbering starts at 10 and steps by 10.
        /// </summary>
        private NumericNumberer numericNumberer = new NumericNumberer() { IntegerOffset = 10, IntegerIncrement = 10 };
        #endregion

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public INumberer SelectedNumberer
        {
            get
            {
                // Any state other than alphabetic checked yields the numeric numberer, including
                // the case where neither radio button is checked.
                if (this.radioButtonAlphabetic.Checked)
                {
                    return this.alphabeticNumberer;
                }
                else
                {
                    return this.numericNumberer;
                }
            }
        }

        public NumberingDialog(INumberer numberer)
        {
            // Controls must exist before the help button is replaced and captions are translated.
            this.InitializeComponent();
            ReplaceHelpButton();
            SharedResources.TranslateControls(this);

            // A null or unrelated numberer matches neither branch, so both defaults stay and no
            // radio button is checked here.
            AlphabeticNumberer alphabeticNumberer = numberer as AlphabeticNumberer;
            if (alphabeticNumberer != null)
            {
                this.alphabeticNumberer = alphabeticNumberer;
                this.radioButtonAlphabetic.Checked = true;
                this.radioButtonNumeric.Checked = false;
            }

            NumericNumberer numericNumberer = numberer as NumericNumberer;
            if (numericNumberer != null)
            {
                this.numericNumberer = numericNumberer;
                this.radioButtonNumeric.Checked = true;
                this.radioButtonAlphabetic.Checked = false;
            }
        }

        private void ReplaceHelpButton()
        {
            // The replacement help control is wired to the same click handler.
            SharedResources.ReplaceHelpButton(this, this.buttonHelp, new CancelEventHandler(buttonHelp_Click));
        }

        //---------------------------------------------------------
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                SharedResources.OpenHelp(this, "static-position-numbering");
            }
            catch (Exception ex)
            {
            }
        }

        //---------------------------------------------------------
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape with no modifier keys closes the form, and returning true consumes the key;
            // other keys go to the base handling.
            if (Control.ModifierKeys == Keys.None)
            {
                if (keyData == Keys.Escape)
                {
                    Close();
                    return true;
                }
            }

            return base.ProcessDialogKey(keyData);
        }


        private void NumberingDialog_Load(object sender, System.EventArgs e)
        {
            UpdateView();
        }

        private void radioButtonNumeric_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skips the event while UpdateView is filling the controls.
            if (this.isUpdatingView)
            {
                return;
            }
            try
            {
                UpdateView();
            }
            catch (Exception ex)
            {
            }
        }

        private void textBoxPrefix_TextChanged(object sender, System.EventArgs e)
        {
            if (this.isUpdatingView)
            {
                return;
            }
            try
            {
                // Writes straight into the numberer, so the preview follows each keystroke; the
                // text box caps input at 20 characters.
                this.numericNumberer.Prefix = this.textBoxPrefix.Text;
                this.Calculate();
            }
            catch (Exception ex)
            {
            }
        }

        private void numericUpDownStartNumber_ValueChanged(object sender, System.EventArgs e)
        {
            if (this.isUpdatingView)
            {
                return;
            }
            try
            {
                // The control limits the value to 1 through 1,000,000, which fits in an int.
                this.numericNumberer.IntegerOffset = (int)this.numericUpDownStartNumber.Value;
                this.Calculate();
            }
            catch (Exception ex)
            {
            }
        }

        private void textBoxPostfix_TextChanged(object sender, System.EventArgs e)
        {
            if (this.isUpdatingView)
            {
                return;
            }
            try
            {
                this.numericNumberer.Postfix = this.textBoxPostfix.Text;
                this.Calculate();
            }
            catch (Exception ex)
            {
            }
        }

        private void numericUpDownStepWidth_ValueChanged(object sender, System.EventArgs e)
        {
            if (this.isUpdatingView)
            {
                return;
            }
            try
            {
                // The control limits the step to 1 through 1000.
                this.numericNumberer.IntegerIncrement = (int)this.numericUpDownStepWidth.Value;
                this.Calculate();
            }
            catch (Exception ex)
            {
            }
        }

        private void checkBoxLeadingZero_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.isUpdatingView)
            {
                return;
            }
            try
            {
                // Unchecking stores width 0 but leaves the spinner's value, so checking again
                // restores it; for example, with the spinner at 2, checking sets
                // IntegerMinimumWidth to 2.
                this.numericUpDownLeadingZero.Enabled = this.checkBoxLeadingZero.Checked;
                if (this.checkBoxLeadingZero.Checked)
                {
                    this.numericNumberer.IntegerMinimumWidth = (int)this.numericUpDownLeadingZero.Value;
                }
                else
                {
                    this.numericNumberer.IntegerMinimumWidth = 0;
                }

                this.Calculate();
            }
            catch (Exception ex)
            {
            }
        }

        private void numericUpDownLeadingZero_ValueChanged(object sender, System.EventArgs e)
        {
            if (this.isUpdatingView)
            {
                return;
            }
            try
            {
                // The spinner's lower bound is 0, and 0 means no padding: the box is unchecked,
                // which runs checkBoxLeadingZero_CheckedChanged because the flag is off, so the
                // spinner is disabled and 0 is stored again.
                if (this.numericUpDownLeadingZero.Value == 0)
                {
                    this.numericNumberer.IntegerMinimumWidth = 0;
                    this.checkBoxLeadingZero.Checked = false;
                }
                else
                {
                    this.numericNumberer.IntegerMinimumWidth = (int)this.numericUpDownLeadingZero.Value;
                }
                this.Calculate();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Pushes the numberer's state into the controls and enables only the group for the chosen
        /// mode.
        /// </summary>
        private void UpdateView()
        {
            // If disposed, exit immediately
            if (this.IsDisposed)
                return;

            try
            {
                this.isUpdatingView = true;
                if (this.radioButtonNumeric.Checked)
                {
                    this.groupBoxNumeric.Enabled = true;
                    this.groupBoxAlphabetic.Enabled = false;
                }
                else
                {
                    this.groupBoxNumeric.Enabled = false;
                    this.groupBoxAlphabetic.Enabled = true;
                }

                if (this.numericNumberer != null)
                {
                    this.textBoxPrefix.Text = this.numericNumberer.Prefix;
                    // Assigning a Value outside a spinner's range throws; the catch below then
                    // swallows it and leaves the remaining controls unfilled, for example when a
                    // minimum width above 20 reaches the width spinner.
                    this.numericUpDownStartNumber.Value = this.numericNumberer.IntegerOffset;
                    this.textBoxPostfix.Text = this.numericNumberer.Postfix;
                    this.numericUpDownStepWidth.Value = this.numericNumberer.IntegerIncrement;

                    // The checkbox handler is muted here, so the spinner's enabled state has to be
                    // set explicitly in both branches.
                    if (this.numericNumberer.IntegerMinimumWidth > 0)
                    {
                        this.checkBoxLeadingZero.Checked = true;
                        this.numericUpDownLeadingZero.Value = this.numericNumberer.IntegerMinimumWidth;
                        this.numericUpDownLeadingZero.Enabled = true;
                    }
                    else
                    {
                        this.checkBoxLeadingZero.Checked = false;
                        this.numericUpDownLeadingZero.Enabled = false;
                    }
                }
                this.Calculate();
            }
            catch (Exception ex)
            {
            }
            // Reset after the try/catch, so a failure while loading does not leave every handler
            // muted.
            this.isUpdatingView = false;
        }

        /// <summary>
        /// Refreshes both previews regardless of the selected mode, replacing the placeholder texts
        /// set in the designer.
        /// </summary>
        private void Calculate()
        {
            if (this.alphabeticNumberer != null)
            {
                this.textBoxPreviewAlphabeticNumbering.Text = this.alphabeticNumberer.Example();
            }
            if (this.numericNumberer != null)
            {
                this.textBoxPreviewNumeric.Text = this.numericNumberer.Example();
            }
        }
    }
}
