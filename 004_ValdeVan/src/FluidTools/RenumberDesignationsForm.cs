/*
 * Shows a modal dialog of renumbering options and hands the chosen values back through public
 * fields and read-only properties. The constructor stores the caller's initial values in those
 * fields. Form_Load copies them into the check boxes, filter box and sort-order buttons. Only
 * ButtonNext_Click, which Finish also runs, copies the controls back into the fields, so Cancel
 * leaves the fields at their initial values. A feature check can hide the object-type choices, and
 * a display-scale check can resize the sort-order button images.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
    public class RenumberDesignationsForm : Form
    {
        /// <summary>
        /// The eight sort orders, each matched one-to-one with a radio button in Form_Load and
        /// ButtonNext_Click.
        /// </summary>
        public enum SortDirection
        {
            LeftRightTopBottom,
            LeftRightBottomTop,
            RightLeftTopBottom,
            RightLeftBottomTop,
            TopBottomLeftRight,
            TopBottomRightLeft,
            BottomTopLeftRight,
            BottomTopRightLeft
        }

        /// <summary>
        /// The true defaults here are always overwritten by the constructor, which assigns every
        /// option field.
        /// </summary>
        public bool freeInput = true;

        public bool fluidics = true;

        public bool electric = true;

        public bool userDefined = true;

        public bool renumberComponents = true;

        public bool firstPrimary = true;

        public bool renumberLines;

        public bool onlyUndesignated;

        public bool onlyInPartsLists;

        /// <summary>
        /// After Next or Finish this holds null when the filter box is unchecked, otherwise the box
        /// text as typed (possibly empty).
        /// </summary>
        public string filter;

        public RenumberDesignationsForm.SortDirection direction;

        private System.ComponentModel.IContainer components;

        public Button ButtonHelp;

        public Button ButtonCancel;

        public Button ButtonNext;

        public Button ButtonPrevious;

        private GroupBox groupBoxConvention;

        private GroupBox groupBoxSortOrder;

        private RadioButton radioTopBottomLeftRight;

        private RadioButton radioLeftRightTopBottom;

        private RadioButton radioRightLeftTopBottom;

        private RadioButton radioBottomTopLeftRight;

        private RadioButton radioLeftRightBottomTop;

        private RadioButton radioRightLeftBottomTop;

        private RadioButton radioBottomTopRightLeft;

        private RadioButton radioTopBottomRightLeft;

        public Button ButtonFinish;

        private CheckBox checkBoxFree;

        private CheckBox checkBoxUserDefined;

        private CheckBox checkBoxElectric;

        private CheckBox checkBoxFluidics;

        private CheckBox checkBoxOnlyUndesignated;

        private CheckBox checkBoxFirstPrimary;

        private CheckBox checkBoxOnlyPartsLists;

        private TextBox textBoxFilter;

        private CheckBox checkBoxFilter;

        private CheckBox checkBoxLines;

        private CheckBox checkBoxComponents;

        private GroupBox groupBoxObjectTypes;

        /// <summary>
        /// InitializeComponent must run first, because every later step reads or changes the
        /// controls it creates. Components and lines are pushed into their check boxes here, while
        /// the other options wait for Form_Load.
        /// </summary>
        public RenumberDesignationsForm(bool undesignated, bool in_parts_lists, bool first_primary, string _filter, bool free_input, bool fluidics, bool electric, bool user_defined, bool comps, bool lines, SortDirection dir, bool showDomains)
        {
            this.InitializeComponent();
            GalriVia.SharedResources.TranslateControls(this);
            GalriVia.SharedResources.ReplaceHelpButton(this, this.ButtonHelp, new CancelEventHandler(this.HelpButton_Clicking));
            this.onlyUndesignated = undesignated;
            this.onlyInPartsLists = in_parts_lists;
            this.firstPrimary = first_primary;
            this.filter = _filter;
            this.freeInput = free_input;
            this.fluidics = fluidics;
            this.electric = electric;
            this.userDefined = user_defined;
            this.renumberComponents = comps;
            this.renumberLines = lines;
            this.direction = dir;
            // The domain check boxes start hidden and appear only when showDomains is true; their
            // values are still read back on Next.
            this.checkBoxElectric.Visible = (this.checkBoxFluidics.Visible = showDomains);
            // Without this feature the object-type group is hidden and components are forced on
            // and lines off. Setting the check boxes fires ObjectTypes_CheckedChanged, which keeps
            // Next enabled.
            if (!GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV7))
            {
                this.groupBoxObjectTypes.Visible = false;
                this.checkBoxComponents.Visible = false;
                this.checkBoxComponents.Checked = true;
                this.checkBoxLines.Visible = false;
                this.checkBoxLines.Checked = false;
                // Moves the convention group up to the lines check box's Y (42) to fill the space
                // left by the hidden group.
                this.groupBoxConvention.Location = new System.Drawing.Point(this.groupBoxConvention.Location.X, this.checkBoxLines.Location.Y);
            }
            else
            {
                this.checkBoxComponents.Checked = this.renumberComponents;
                this.checkBoxLines.Checked = this.renumberLines;
            }
            try
            {
                // Above a 1.05 scale, each sort-order image is redrawn 6*scale pixels smaller than
                // its button. For example, a 54x54 button at scale 1.5 gets a 45x45 image.
                if ((double)GalriVia.SharedResources.dpi_scale > 1.05)
                {
                    foreach (RadioButton current in this.GetRadioButtons())
                    {
                        current.Image = new Bitmap(current.Image, (int)((double)current.Width - 6.0 * (double)GalriVia.SharedResources.dpi_scale), (int)((double)current.Height - 6.0 * (double)GalriVia.SharedResources.dpi_scale));
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Searches one level deep only, for radio buttons placed directly in group boxes on the
        /// form, which here yields the eight sort-order buttons.
        /// </summary>
        private List<RadioButton> GetRadioButtons()
        {
            List<RadioButton> list = new List<RadioButton>();
            foreach (System.Windows.Forms.Control control in base.Controls)
            {
                if (control is GroupBox)
                {
                    foreach (System.Windows.Forms.Control control2 in control.Controls)
                    {
                        if (control2 is RadioButton)
                        {
                            RadioButton item = (RadioButton)control2;
                            list.Add(item);
                        }
                    }
                }
            }
            return list;
        }

        private void Form_Load(object sender, System.EventArgs e)
        {
            this.checkBoxFree.Checked = this.freeInput;
            this.checkBoxFluidics.Checked = this.fluidics;
            this.checkBoxElectric.Checked = this.electric;
            this.checkBoxUserDefined.Checked = this.userDefined;
            this.checkBoxOnlyUndesignated.Checked = this.onlyUndesignated;
            this.checkBoxOnlyPartsLists.Checked = this.onlyInPartsLists;
            this.checkBoxFirstPrimary.Checked = this.firstPrimary;
            this.textBoxFilter.Text = this.filter;
            // The filter counts as active only if the stored text has a non-whitespace character;
            // a null filter leaves the box empty and unchecked.
            this.checkBoxFilter.Checked = !string.IsNullOrWhiteSpace(this.textBoxFilter.Text);
            this.textBoxFilter.Enabled = this.checkBoxFilter.Checked;
            // If direction holds a value outside the eight members, no button ends up checked.
            this.radioLeftRightTopBottom.Checked = (this.direction == SortDirection.LeftRightTopBottom);
            this.radioLeftRightBottomTop.Checked = (this.direction == SortDirection.LeftRightBottomTop);
            this.radioRightLeftTopBottom.Checked = (this.direction == SortDirection.RightLeftTopBottom);
            this.radioRightLeftBottomTop.Checked = (this.direction == SortDirection.RightLeftBottomTop);
            this.radioTopBottomLeftRight.Checked = (this.direction == SortDirection.TopBottomLeftRight);
            this.radioTopBottomRightLeft.Checked = (this.direction == SortDirection.TopBottomRightLeft);
            this.radioBottomTopLeftRight.Checked = (this.direction == SortDirection.BottomTopLeftRight);
            this.radioBottomTopRightLeft.Checked = (this.direction == SortDirection.BottomTopRightLeft);
        }

        /// <summary>
        /// If no sort button is checked, direction keeps its previous value, because none of the
        /// branches runs.
        /// </summary>
        private void ButtonNext_Click(object sender, System.EventArgs e)
        {
            if (this.radioLeftRightTopBottom.Checked)
            {
                this.direction = SortDirection.LeftRightTopBottom;
            }
            else if (this.radioLeftRightBottomTop.Checked)
            {
                this.direction = SortDirection.LeftRightBottomTop;
            }
            else if (this.radioRightLeftTopBottom.Checked)
            {
                this.direction = SortDirection.RightLeftTopBottom;
            }
            else if (this.radioRightLeftBottomTop.Checked)
            {
                this.direction = SortDirection.RightLeftBottomTop;
            }
            else if (this.radioTopBottomLeftRight.Checked)
            {
                this.direction = SortDirection.TopBottomLeftRight;
            }
            else if (this.radioTopBottomRightLeft.Checked)
            {
                this.direction = SortDirection.TopBottomRightLeft;
            }
            else if (this.radioBottomTopLeftRight.Checked)
            {
                this.direction = SortDirection.BottomTopLeftRight;
            }
            else if (this.radioBottomTopRightLeft.Checked)
            {
                this.direction = SortDirection.BottomTopRightLeft;
            }
            this.freeInput = this.checkBoxFree.Checked;
            this.fluidics = this.checkBoxFluidics.Checked;
            this.electric = this.checkBoxElectric.Checked;
            this.userDefined = this.checkBoxUserDefined.Checked;
            this.onlyUndesignated = this.checkBoxOnlyUndesignated.Checked;
            this.onlyInPartsLists = this.checkBoxOnlyPartsLists.Checked;
            this.firstPrimary = this.checkBoxFirstPrimary.Checked;
            this.renumberComponents = this.checkBoxComponents.Checked;
            this.renumberLines = this.checkBoxLines.Checked;
            this.filter = (this.checkBoxFilter.Checked ? this.textBoxFilter.Text : null);
        }

        /// <summary>
        /// Finish stores the options the same way as Next; both buttons return DialogResult.OK.
        /// </summary>
        private void ButtonFinish_Click(object sender, System.EventArgs e)
        {
            this.ButtonNext_Click(sender, e);
        }

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            GalriVia.SharedResources.OpenHelp(this, "dlg-renum-designations-props");
        }

        /// <summary>
        /// Setting Cancel stops the event's default handling before the dialog's own help page is
        /// opened.
        /// </summary>
        private void HelpButton_Clicking(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            this.buttonHelp_Click(sender, new System.EventArgs());
        }

        /// <summary>
        /// Keeps the filter box editable only while the filter check box is ticked.
        /// </summary>
        private void CheckBoxFilter_CheckedChanged(object sender, System.EventArgs e)
        {
            this.textBoxFilter.Enabled = this.checkBoxFilter.Checked;
        }

        /// <summary>
        /// Next is enabled only while at least one object type is ticked; clearing both check boxes
        /// disables it.
        /// </summary>
        private void ObjectTypes_CheckedChanged(object sender, System.EventArgs e)
        {
            this.ButtonNext.Enabled = (this.checkBoxComponents.Checked || this.checkBoxLines.Checked);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and positions every control and wires the Load, Click and CheckedChanged
        /// handlers. ButtonNext is the accept button and ButtonCancel the cancel button, so Enter
        /// and Escape act through them.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonHelp = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonNext = new System.Windows.Forms.Button();
            this.ButtonPrevious = new System.Windows.Forms.Button();
            this.groupBoxConvention = new System.Windows.Forms.GroupBox();
            this.checkBoxUserDefined = new System.Windows.Forms.CheckBox();
            this.checkBoxElectric = new System.Windows.Forms.CheckBox();
            this.checkBoxFluidics = new System.Windows.Forms.CheckBox();
            this.checkBoxFree = new System.Windows.Forms.CheckBox();
            this.groupBoxSortOrder = new System.Windows.Forms.GroupBox();
            this.radioBottomTopRightLeft = new System.Windows.Forms.RadioButton();
            this.radioTopBottomRightLeft = new System.Windows.Forms.RadioButton();
            this.radioRightLeftBottomTop = new System.Windows.Forms.RadioButton();
            this.radioLeftRightBottomTop = new System.Windows.Forms.RadioButton();
            this.radioRightLeftTopBottom = new System.Windows.Forms.RadioButton();
            this.radioBottomTopLeftRight = new System.Windows.Forms.RadioButton();
            this.radioTopBottomLeftRight = new System.Windows.Forms.RadioButton();
            this.radioLeftRightTopBottom = new System.Windows.Forms.RadioButton();
            this.ButtonFinish = new System.Windows.Forms.Button();
            this.checkBoxOnlyUndesignated = new System.Windows.Forms.CheckBox();
            this.checkBoxFirstPrimary = new System.Windows.Forms.CheckBox();
            this.checkBoxOnlyPartsLists = new System.Windows.Forms.CheckBox();
            this.textBoxFilter = new System.Windows.Forms.TextBox();
            this.checkBoxFilter = new System.Windows.Forms.CheckBox();
            this.checkBoxLines = new System.Windows.Forms.CheckBox();
            this.checkBoxComponents = new System.Windows.Forms.CheckBox();
            this.groupBoxObjectTypes = new System.Windows.Forms.GroupBox();
            this.groupBoxConvention.SuspendLayout();
            this.groupBoxSortOrder.SuspendLayout();
            this.groupBoxObjectTypes.SuspendLayout();
            base.SuspendLayout();
            this.ButtonHelp.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.ButtonHelp.Location = new System.Drawing.Point(467, 443);
            this.ButtonHelp.Name = "ButtonHelp";
            this.ButtonHelp.Size = new System.Drawing.Size(75, 23);
            this.ButtonHelp.TabIndex = 12;
            this.ButtonHelp.Text = "~ButtonHelp";
            this.ButtonHelp.UseVisualStyleBackColor = true;
            this.ButtonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            this.ButtonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(386, 443);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 11;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonNext.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.ButtonNext.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonNext.Location = new System.Drawing.Point(103, 443);
            this.ButtonNext.Name = "ButtonNext";
            this.ButtonNext.Size = new System.Drawing.Size(85, 23);
            this.ButtonNext.TabIndex = 9;
            this.ButtonNext.Text = "~ButtonNext";
            this.ButtonNext.UseVisualStyleBackColor = true;
            this.ButtonNext.Click += new System.EventHandler(this.ButtonNext_Click);
            this.ButtonPrevious.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.ButtonPrevious.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonPrevious.Enabled = false;
            this.ButtonPrevious.Location = new System.Drawing.Point(12, 443);
            this.ButtonPrevious.Name = "ButtonPrevious";
            this.ButtonPrevious.Size = new System.Drawing.Size(85, 23);
            this.ButtonPrevious.TabIndex = 8;
            this.ButtonPrevious.Text = "~ButtonPrevious";
            this.ButtonPrevious.UseVisualStyleBackColor = true;
            this.groupBoxConvention.Controls.Add(this.checkBoxUserDefined);
            this.groupBoxConvention.Controls.Add(this.checkBoxElectric);
            this.groupBoxConvention.Controls.Add(this.checkBoxFluidics);
            this.groupBoxConvention.Controls.Add(this.checkBoxFree);
            this.groupBoxConvention.Location = new System.Drawing.Point(12, 94);
            this.groupBoxConvention.Name = "groupBoxConvention";
            this.groupBoxConvention.Size = new System.Drawing.Size(323, 72);
            this.groupBoxConvention.TabIndex = 1;
            this.groupBoxConvention.TabStop = false;
            this.groupBoxConvention.Text = "~LabelDesignationConvention";
            this.checkBoxUserDefined.AutoSize = true;
            this.checkBoxUserDefined.Location = new System.Drawing.Point(6, 46);
            this.checkBoxUserDefined.Name = "checkBoxUserDefined";
            this.checkBoxUserDefined.Size = new System.Drawing.Size(123, 17);
            this.checkBoxUserDefined.TabIndex = 2;
            this.checkBoxUserDefined.Text = "~OptionUserDefined";
            this.checkBoxUserDefined.UseVisualStyleBackColor = true;
            this.checkBoxElectric.AutoSize = true;
            this.checkBoxElectric.Location = new System.Drawing.Point(172, 46);
            this.checkBoxElectric.Name = "checkBoxElectric";
            this.checkBoxElectric.Size = new System.Drawing.Size(99, 17);
            this.checkBoxElectric.TabIndex = 3;
            this.checkBoxElectric.Text = "~OptionElectric";
            this.checkBoxElectric.UseVisualStyleBackColor = true;
            this.checkBoxElectric.Visible = false;
            this.checkBoxFluidics.AutoSize = true;
            this.checkBoxFluidics.Location = new System.Drawing.Point(172, 23);
            this.checkBoxFluidics.Name = "checkBoxFluidics";
            this.checkBoxFluidics.Size = new System.Drawing.Size(99, 17);
            this.checkBoxFluidics.TabIndex = 1;
            this.checkBoxFluidics.Text = "~OptionFluidics";
            this.checkBoxFluidics.UseVisualStyleBackColor = true;
            this.checkBoxFluidics.Visible = false;
            this.checkBoxFree.AutoSize = true;
            this.checkBoxFree.Location = new System.Drawing.Point(6, 23);
            this.checkBoxFree.Name = "checkBoxFree";
            this.checkBoxFree.Size = new System.Drawing.Size(85, 17);
            this.checkBoxFree.TabIndex = 0;
            this.checkBoxFree.Text = "~OptionFree";
            this.checkBoxFree.UseVisualStyleBackColor = true;
            this.groupBoxSortOrder.Controls.Add(this.radioBottomTopRightLeft);
            this.groupBoxSortOrder.Controls.Add(this.radioTopBottomRightLeft);
            this.groupBoxSortOrder.Controls.Add(this.radioRightLeftBottomTop);
            this.groupBoxSortOrder.Controls.Add(this.radioLeftRightBottomTop);
            this.groupBoxSortOrder.Controls.Add(this.radioRightLeftTopBottom);
            this.groupBoxSortOrder.Controls.Add(this.radioBottomTopLeftRight);
            this.groupBoxSortOrder.Controls.Add(this.radioTopBottomLeftRight);
            this.groupBoxSortOrder.Controls.Add(this.radioLeftRightTopBottom);
            this.groupBoxSortOrder.Location = new System.Drawing.Point(12, 299);
            this.groupBoxSortOrder.Name = "groupBoxSoerOrder";
            this.groupBoxSortOrder.Size = new System.Drawing.Size(530, 88);
            this.groupBoxSortOrder.TabIndex = 7;
            this.groupBoxSortOrder.TabStop = false;
            this.groupBoxSortOrder.Text = "~LabelSortDirection";
            this.radioBottomTopRightLeft.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioBottomTopRightLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.radioBottomTopRightLeft.Image = Properties.Resources.sort_order_btrl;

            this.radioBottomTopRightLeft.Location = new System.Drawing.Point(468, 19);
            this.radioBottomTopRightLeft.Name = "radioBottomTopRightLeft";
            this.radioBottomTopRightLeft.Size = new System.Drawing.Size(54, 54);
            this.radioBottomTopRightLeft.TabIndex = 7;
            this.radioBottomTopRightLeft.TabStop = true;
            this.radioBottomTopRightLeft.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioBottomTopRightLeft.UseVisualStyleBackColor = true;
            this.radioTopBottomRightLeft.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioTopBottomRightLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.radioTopBottomRightLeft.Image = Properties.Resources.sort_order_tbrl;

            this.radioTopBottomRightLeft.Location = new System.Drawing.Point(336, 19);
            this.radioTopBottomRightLeft.Name = "radioTopBottomRightLeft";
            this.radioTopBottomRightLeft.Size = new System.Drawing.Size(54, 54);
            this.radioTopBottomRightLeft.TabIndex = 5;
            this.radioTopBottomRightLeft.TabStop = true;
            this.radioTopBottomRightLeft.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioTopBottomRightLeft.UseVisualStyleBackColor = true;
            this.radioRightLeftBottomTop.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioRightLeftBottomTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.radioRightLeftBottomTop.Image = Properties.Resources.sort_order_rlbt;

            this.radioRightLeftBottomTop.Location = new System.Drawing.Point(402, 19);
            this.radioRightLeftBottomTop.Name = "radioRightLeftBottomTop";
            this.radioRightLeftBottomTop.Size = new System.Drawing.Size(54, 54);
            this.radioRightLeftBottomTop.TabIndex = 6;
            this.radioRightLeftBottomTop.TabStop = true;
            this.radioRightLeftBottomTop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioRightLeftBottomTop.UseVisualStyleBackColor = true;
            this.radioLeftRightBottomTop.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioLeftRightBottomTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.radioLeftRightBottomTop.Image = Properties.Resources.sort_order_lrbt;

            this.radioLeftRightBottomTop.Location = new System.Drawing.Point(138, 19);
            this.radioLeftRightBottomTop.Name = "radioLeftRightBottomTop";
            this.radioLeftRightBottomTop.Size = new System.Drawing.Size(54, 54);
            this.radioLeftRightBottomTop.TabIndex = 2;
            this.radioLeftRightBottomTop.TabStop = true;
            this.radioLeftRightBottomTop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioLeftRightBottomTop.UseVisualStyleBackColor = true;
            this.radioRightLeftTopBottom.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioRightLeftTopBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.radioRightLeftTopBottom.Image = Properties.Resources.sort_order_rltb;

            this.radioRightLeftTopBottom.Location = new System.Drawing.Point(270, 19);
            this.radioRightLeftTopBottom.Name = "radioRightLeftTopBottom";
            this.radioRightLeftTopBottom.Size = new System.Drawing.Size(54, 54);
            this.radioRightLeftTopBottom.TabIndex = 4;
            this.radioRightLeftTopBottom.TabStop = true;
            this.radioRightLeftTopBottom.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioRightLeftTopBottom.UseVisualStyleBackColor = true;
            this.radioBottomTopLeftRight.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioBottomTopLeftRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.radioBottomTopLeftRight.Image = Properties.Resources.sort_order_btlr;

            this.radioBottomTopLeftRight.Location = new System.Drawing.Point(204, 19);
            this.radioBottomTopLeftRight.Name = "radioBottomTopLeftRight";
            this.radioBottomTopLeftRight.Size = new System.Drawing.Size(54, 54);
            this.radioBottomTopLeftRight.TabIndex = 3;
            this.radioBottomTopLeftRight.TabStop = true;
            this.radioBottomTopLeftRight.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioBottomTopLeftRight.UseVisualStyleBackColor = true;
            this.radioTopBottomLeftRight.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioTopBottomLeftRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.radioTopBottomLeftRight.Image = Properties.Resources.sort_order_tblr;

            this.radioTopBottomLeftRight.Location = new System.Drawing.Point(72, 19);
            this.radioTopBottomLeftRight.Name = "radioTopBottomLeftRight";
            this.radioTopBottomLeftRight.Size = new System.Drawing.Size(54, 54);
            this.radioTopBottomLeftRight.TabIndex = 1;
            this.radioTopBottomLeftRight.TabStop = true;
            this.radioTopBottomLeftRight.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioTopBottomLeftRight.UseVisualStyleBackColor = true;
            this.radioLeftRightTopBottom.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioLeftRightTopBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.radioLeftRightTopBottom.Image = Properties.Resources.sort_order_lrtb;

            this.radioLeftRightTopBottom.Location = new System.Drawing.Point(6, 19);
            this.radioLeftRightTopBottom.Name = "radioLeftRightTopBottom";
            this.radioLeftRightTopBottom.Size = new System.Drawing.Size(54, 54);
            this.radioLeftRightTopBottom.TabIndex = 0;
            this.radioLeftRightTopBottom.TabStop = true;
            this.radioLeftRightTopBottom.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioLeftRightTopBottom.UseVisualStyleBackColor = true;
            this.ButtonFinish.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.ButtonFinish.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonFinish.Enabled = false;
            this.ButtonFinish.Location = new System.Drawing.Point(249, 443);
            this.ButtonFinish.Name = "ButtonFinish";
            this.ButtonFinish.Size = new System.Drawing.Size(131, 23);
            this.ButtonFinish.TabIndex = 10;
            this.ButtonFinish.Text = "~ButtonFinish";
            this.ButtonFinish.UseVisualStyleBackColor = true;
            this.ButtonFinish.Click += new System.EventHandler(this.ButtonFinish_Click);
            this.checkBoxOnlyUndesignated.AutoSize = true;
            this.checkBoxOnlyUndesignated.Location = new System.Drawing.Point(18, 185);
            this.checkBoxOnlyUndesignated.Name = "checkBoxOnlyUndesignated";
            this.checkBoxOnlyUndesignated.Size = new System.Drawing.Size(200, 17);
            this.checkBoxOnlyUndesignated.TabIndex = 2;
            this.checkBoxOnlyUndesignated.Text = "~OptionRenumberOnlyUndesignated";
            this.checkBoxOnlyUndesignated.UseVisualStyleBackColor = true;
            this.checkBoxFirstPrimary.AutoSize = true;
            this.checkBoxFirstPrimary.Location = new System.Drawing.Point(18, 231);
            this.checkBoxFirstPrimary.Name = "checkBoxFirstPrimary";
            this.checkBoxFirstPrimary.Size = new System.Drawing.Size(246, 17);
            this.checkBoxFirstPrimary.TabIndex = 4;
            this.checkBoxFirstPrimary.Text = "~OptionRenumberFirstPrimaryThenSubObjects";
            this.checkBoxFirstPrimary.UseVisualStyleBackColor = true;
            this.checkBoxOnlyPartsLists.AutoSize = true;
            this.checkBoxOnlyPartsLists.Location = new System.Drawing.Point(18, 208);
            this.checkBoxOnlyPartsLists.Name = "checkBoxOnlyPartsLists";
            this.checkBoxOnlyPartsLists.Size = new System.Drawing.Size(215, 17);
            this.checkBoxOnlyPartsLists.TabIndex = 3;
            this.checkBoxOnlyPartsLists.Text = "~OptionRenumberOnlyPartsListsObjects";
            this.checkBoxOnlyPartsLists.UseVisualStyleBackColor = true;
            this.textBoxFilter.Location = new System.Drawing.Point(139, 262);
            this.textBoxFilter.Name = "textBoxFilter";
            this.textBoxFilter.Size = new System.Drawing.Size(85, 20);
            this.textBoxFilter.TabIndex = 6;
            this.checkBoxFilter.AutoSize = true;
            this.checkBoxFilter.Location = new System.Drawing.Point(18, 264);
            this.checkBoxFilter.Name = "checkBoxFilter";
            this.checkBoxFilter.Size = new System.Drawing.Size(115, 17);
            this.checkBoxFilter.TabIndex = 5;
            this.checkBoxFilter.Text = "~LabelSearchFilter";
            this.checkBoxFilter.UseVisualStyleBackColor = true;
            this.checkBoxFilter.CheckedChanged += new System.EventHandler(this.CheckBoxFilter_CheckedChanged);
            this.checkBoxLines.AutoSize = true;
            this.checkBoxLines.Location = new System.Drawing.Point(6, 42);
            this.checkBoxLines.Name = "checkBoxLines";
            this.checkBoxLines.Size = new System.Drawing.Size(192, 17);
            this.checkBoxLines.TabIndex = 2;
            this.checkBoxLines.Text = "~OptionRenumberConnectionLines";
            this.checkBoxLines.UseVisualStyleBackColor = true;
            this.checkBoxLines.CheckedChanged += new System.EventHandler(this.ObjectTypes_CheckedChanged);
            this.checkBoxComponents.AutoSize = true;
            this.checkBoxComponents.Checked = true;
            this.checkBoxComponents.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxComponents.Location = new System.Drawing.Point(6, 19);
            this.checkBoxComponents.Name = "checkBoxComponents";
            this.checkBoxComponents.Size = new System.Drawing.Size(172, 17);
            this.checkBoxComponents.TabIndex = 1;
            this.checkBoxComponents.Text = "~OptionRenumberComponents";
            this.checkBoxComponents.UseVisualStyleBackColor = true;
            this.checkBoxComponents.CheckedChanged += new System.EventHandler(this.ObjectTypes_CheckedChanged);
            this.groupBoxObjectTypes.Controls.Add(this.checkBoxComponents);
            this.groupBoxObjectTypes.Controls.Add(this.checkBoxLines);
            this.groupBoxObjectTypes.Location = new System.Drawing.Point(12, 12);
            this.groupBoxObjectTypes.Name = "groupBoxObjectTypes";
            this.groupBoxObjectTypes.Size = new System.Drawing.Size(323, 72);
            this.groupBoxObjectTypes.TabIndex = 0;
            this.groupBoxObjectTypes.TabStop = false;
            this.groupBoxObjectTypes.Text = "~LabelObjectTypes";
            base.AcceptButton = this.ButtonNext;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.CancelButton = this.ButtonCancel;
            base.ClientSize = new System.Drawing.Size(554, 478);
            base.Controls.Add(this.groupBoxObjectTypes);
            base.Controls.Add(this.checkBoxFilter);
            base.Controls.Add(this.textBoxFilter);
            base.Controls.Add(this.checkBoxOnlyPartsLists);
            base.Controls.Add(this.checkBoxFirstPrimary);
            base.Controls.Add(this.checkBoxOnlyUndesignated);
            base.Controls.Add(this.ButtonFinish);
            base.Controls.Add(this.groupBoxSortOrder);
            base.Controls.Add(this.groupBoxConvention);
            base.Controls.Add(this.ButtonPrevious);
            base.Controls.Add(this.ButtonHelp);
            base.Controls.Add(this.ButtonCancel);
            base.Controls.Add(this.ButtonNext);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "RenumberDesignationsForm";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleRenumberDesignations";
            base.Load += new System.EventHandler(this.Form_Load);
            this.groupBoxConvention.ResumeLayout(false);
            this.groupBoxConvention.PerformLayout();
            this.groupBoxSortOrder.ResumeLayout(false);
            this.groupBoxObjectTypes.ResumeLayout(false);
            this.groupBoxObjectTypes.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

      // the names the drawing window reads these options by
      public bool OnlyUndesignated { get { return onlyUndesignated; } }
      /// <summary>
      /// Each property returns its field as is, so it gives the constructor's value until Next or
      /// Finish has copied the controls back.
      /// </summary>
      public bool OnlyInPartsLists { get { return onlyInPartsLists; } }
      public bool FirstPrimary { get { return firstPrimary; } }
      public bool FreeInput { get { return freeInput; } }
      public bool IncludeFluidics { get { return fluidics; } }
      public bool IncludeElectric { get { return electric; } }
      public bool IncludeUserDefined { get { return userDefined; } }
      public bool RenumberComponents { get { return renumberComponents; } }
      public bool RenumberLines { get { return renumberLines; } }
      public SortDirection Direction { get { return direction; } }
    }
}
