/*
 * Edits a drawing frame's description, paper size and orientation, taken either from a list of
 * standard sizes or from a user-defined width, height and unit. User edits go to Control_Changed,
 * which runs UpdateData to copy the control values into DrawingFrame.DrawingSize and then
 * UpdateView to show the model again. While UpdateView or SelectStandardSizeIfPossible set
 * controls in code, the _disableUpdate flag mutes those handlers. DrawingFrame must be assigned
 * before any update does anything. DescriptionChanged is raised on description edits, and
 * DrawingSizeChanged only when the base width or height really changes.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.ComponentModel;

using GalriVia;

using ValdeVan.FluidTools.DrawingFrame.Base;

#endregion

/// <summary>Drawing size control</summary>
namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
    #region Classes

    /// <summary>FluidDRAW Drawing size control.</summary>
    public class TabDrawingSizeControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Set true while code writes into the controls, so the resulting CheckedChanged and
        /// TextChanged events do not re-enter UpdateData and copy half-updated control values back
        /// into the model.
        /// </summary>
        private bool _disableUpdate; // Disable update function

        #endregion

        #region Disposable components

        private System.ComponentModel.IContainer components;

        #endregion

        #region Controls

        private System.Windows.Forms.GroupBox groupBoxPaperOrientation;
        private System.Windows.Forms.RadioButton radioButtonLandscape;
        private System.Windows.Forms.RadioButton radioButtonPortrait;
        private System.Windows.Forms.GroupBox groupBoxPaperDimensions;
        private System.Windows.Forms.ComboBox comboBoxUnitPageSize;
        /// <summary>
        /// When the text is not a number in the open range 0 to 10000, UpdateData paints these
        /// boxes red. UpdateView treats red as a sign to leave the user's text untouched.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxHeight;
        private System.Windows.Forms.TextBox textBoxWidth;
        private System.Windows.Forms.Label labelHeight;
        private System.Windows.Forms.Label labelWidth;
        private System.Windows.Forms.ComboBox comboBoxStandardSize;
        private System.Windows.Forms.RadioButton radioButtonUserDefined;
        private System.Windows.Forms.RadioButton radioButtonStandardSize;
        private System.Windows.Forms.GroupBox groupBoxDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        #endregion

        #region Properties

        /// <summary>Drawing frame reference.</summary>
        public FTDrawingFrame DrawingFrame { get; set; }

        #endregion

        #region Constructors and Destructor

        /// <summary> Constructor. </summary>
        public TabDrawingSizeControl()
        {
            // Initialize the component
            InitializeComponent();

            // Translate all strings
            SharedResources.TranslateControls(this);

            // Initialize controls
            InitializeControls();

        }

        /// <summary>Initialize all controls.</summary>
        private void InitializeControls()
        {
            // If the unit list is empty, setting SelectedIndex to 0 throws, and the exception is
            // swallowed here, which leaves the combo empty.
            try
            {
                // Get unit list and fill list control
                string[] unitList = FTConvert.GetUnitLengthList();
                comboBoxUnitPageSize.Items.AddRange(unitList);
                comboBoxUnitPageSize.SelectedIndex = 0;
            }
            catch (Exception) { } // Ignore any error
        }

        #endregion

        #region Default events (Events)

        /// <summary>Add change events to controls.</summary>
        private void AddChangeEvents()
        {
            // Only the standard-size and landscape radios are hooked. CheckedChanged also fires
            // when a radio is unchecked, so switching to user-defined or portrait still reaches
            // Control_Changed.
            radioButtonStandardSize.CheckedChanged += new EventHandler(Control_Changed);
            comboBoxStandardSize.SelectedIndexChanged += new EventHandler(Control_Changed);
            textBoxWidth.TextChanged += new EventHandler(Control_Changed);
            textBoxHeight.TextChanged += new EventHandler(Control_Changed);
            // A unit change gets its own handler because it converts the stored dimensions into
            // the new unit instead of reading the typed numbers as values in that unit.
            comboBoxUnitPageSize.SelectedIndexChanged += new EventHandler(comboBoxUnitPageSize_SelectedIndexChanged);
            radioButtonLandscape.CheckedChanged += new EventHandler(Control_Changed);

            textBoxDescription.TextChanged += new EventHandler(textBoxDecription_TextChanged);
        }

        /// <summary>
        /// Handlers are attached here and not in the constructor, so the unit selection made by
        /// InitializeControls never reaches them.
        /// </summary>
        private void TabDrawingSizeControl_Load(object sender, EventArgs e)
        {
            AddChangeEvents();
        }

        /// <summary>
        /// UpdateData runs first so the model holds the edit, then UpdateView normalises the
        /// controls from it, for example enabling the width and height boxes after a switch to
        /// user-defined.
        /// </summary>
        private void Control_Changed(object sender, EventArgs e)
        {
            if (_disableUpdate == false)
            {
                UpdateData();
                UpdateView();
            }
        }

        #endregion

        #region Controls events

        /// <summary>
        /// Does nothing without a frame or while UpdateView sets the unit, which would otherwise
        /// convert the dimensions a second time.
        /// </summary>
        private void comboBoxUnitPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (DrawingFrame == null)
                {
                    return;
                }
                if (_disableUpdate == true)
                {
                    return;
                }

                // Converts the dimensions stored in the frame to the chosen unit. UpdateView then
                // rewrites the width and height boxes with the converted numbers.
                // DrawingSizeChanged is not raised on this path.
                DrawingFrame.DrawingSize.ConvertDimensionToNewUnit(
                    FTConvert.GetFTUnitLength(comboBoxUnitPageSize.Text), true, 2);

                UpdateView();
            }
            catch (Exception) { } // Ignore any error
        }

        private void textBoxDecription_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (DrawingFrame == null)
                {
                    return;
                }
                if (_disableUpdate == true)
                {
                    return;
                }

                // Stores the raw typed text, not a translated form, as the frame name.
                DrawingFrame.Name = textBoxDescription.Text;

                OnDescriptionChanged();
            }
            catch (Exception) { } // Ignore any error
        }

        #endregion

        #region Drawing frame events

        /// <summary>Description changed event.</summary>
        public event EventHandler DescriptionChanged;

        /// <summary>Description changed event invoke.</summary>
        protected virtual void OnDescriptionChanged()
        {
            // Description changed event
            if (DescriptionChanged != null) DescriptionChanged(this, EventArgs.Empty);
        }

        /// <summary>Drawing size changed event.</summary>
        public event EventHandler DrawingSizeChanged;

        /// <summary>Drawing size changed event invoke.</summary>
        protected virtual void OnDrawingSizeChanged()
        {
            // Drawing size changed event
            if (DrawingSizeChanged != null) DrawingSizeChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Update data and view data

        /// <summary>Show the drawing size data in user control.</summary>
        public void UpdateView()
        {
            try
            {
                if (DrawingFrame == null)
                {
                    return;
                }
                // Set only after the null check, because the early return skips the reset after
                // the catch.
                _disableUpdate = true;

                if (!string.IsNullOrEmpty(DrawingFrame.Name))
                {
                    // The name is shown in translated form, which is why UpdateData compares the
                    // box against the translated name and not the raw one.
                    textBoxDescription.Text = SharedResources.TransProg(DrawingFrame.Name);
                }
                else
                {
                    textBoxDescription.Text = null;
                }

                // Show double values only if they differ to the textbox view
                double currentWidth;
                // A value is written back only when the box holds valid text that parses to a
                // different number. For example, "420.0" equals a width of 420 and is left as
                // typed, and red invalid text stays for the user to correct.
                if (textBoxWidth.ForeColor != System.Drawing.Color.Red && CheckWidthInput(out currentWidth) == true)
                {
                    if (currentWidth != DrawingFrame.DrawingSize.Width)
                    {
                        textBoxWidth.Text = DrawingFrame.DrawingSize.Width.ToString();
                    }
                }

                double currentHeight;
                if (textBoxHeight.ForeColor != System.Drawing.Color.Red && CheckHeightInput(out currentHeight) == true)
                {
                    if (currentHeight != DrawingFrame.DrawingSize.Height)
                    {
                        textBoxHeight.Text = DrawingFrame.DrawingSize.Height.ToString();
                    }
                }

                // Runs under the guard, so selecting the model's unit does not trigger a second
                // conversion.
                comboBoxUnitPageSize.SelectedItem =
                    FTConvert.GetUnitLengthStr(DrawingFrame.DrawingSize.Unit);

                radioButtonLandscape.Checked = this.DrawingFrame.DrawingSize.IsLandscape;
                radioButtonPortrait.Checked = !this.DrawingFrame.DrawingSize.IsLandscape;

                // In standard mode only the size list is editable. In user-defined mode the width,
                // height and unit controls are editable instead.
                comboBoxStandardSize.Enabled = radioButtonStandardSize.Checked;
                textBoxWidth.Enabled = !radioButtonStandardSize.Checked;
                textBoxHeight.Enabled = !radioButtonStandardSize.Checked;

                comboBoxUnitPageSize.Enabled = !radioButtonStandardSize.Checked;
            }
            catch (Exception) { } // Ignore any error
            // Placed after the catch so that the flag is cleared even when an update step throws.
            _disableUpdate = false;
        }

        /// <summary>Update data</summary>
        public void UpdateData()
        {
            try
            {
                if (DrawingFrame == null)
                {
                    return;
                }

                // With an empty frame name, translatedName is null and the description is not
                // copied here. textBoxDecription_TextChanged handles typed descriptions.
                string translatedName = string.IsNullOrEmpty(DrawingFrame.Name)
                    ? null
                    : SharedResources.TransProg(DrawingFrame.Name);
                if (translatedName != null && !translatedName.Equals(textBoxDescription.Text))
                {
                    DrawingFrame.Name = textBoxDescription.Text;
                }

                // These values are snapshotted so that DrawingSizeChanged fires only on a real
                // change in base size, not on every keystroke.
                double oldBaseWidth = this.DrawingFrame.DrawingSize.BaseWidth;
                double oldBaseHeight = this.DrawingFrame.DrawingSize.BaseHeight;

                // Set from paper size
                if (radioButtonStandardSize.Checked == true)
                {
                    // SelectedItem is null when the list is empty or nothing is selected, and then
                    // the frame size is left unchanged.
                    FTStandardDrawingSizeItem standardSizeItem =
                        (FTStandardDrawingSizeItem)comboBoxStandardSize.SelectedItem;
                    if (standardSizeItem != null)
                    {
                        this.DrawingFrame.DrawingSize.SetStandardSize(
                            standardSizeItem.Width, standardSizeItem.Height, standardSizeItem.Unit);
                    }
                }
                else // User defined dimension
                {
                    // The unit is set before the width and height, so the typed numbers are taken
                    // in the unit shown in the combo.
                    this.DrawingFrame.DrawingSize.Unit =
                        FTConvert.GetFTUnitLength(comboBoxUnitPageSize.Text);

                    double width;
                    // Invalid input such as "abc", "0" or "12000" keeps the previous model width
                    // and only marks the box red.
                    if (CheckWidthInput(out width) == true)
                    {
                        this.DrawingFrame.DrawingSize.Width = width;
                        textBoxWidth.ForeColor = DefaultForeColor;
                    }
                    else
                    {
                        textBoxWidth.ForeColor = System.Drawing.Color.Red;
                    }

                    double height;
                    if (CheckHeightInput(out height) == true)
                    {
                        this.DrawingFrame.DrawingSize.Height = height;
                        textBoxHeight.ForeColor = DefaultForeColor;
                    }
                    else
                    {
                        textBoxHeight.ForeColor = System.Drawing.Color.Red;
                    }
                }


                // Orientation is applied in both standard and user-defined mode.
                this.DrawingFrame.DrawingSize.IsLandscape = radioButtonLandscape.Checked;

                // Folding marks are switched off when the new size cannot show them, so the frame
                // never keeps a setting its size does not allow.
                if (this.DrawingFrame.ShowFoldingMarks == true &&
                    this.DrawingFrame.DrawingSize.CanShowFoldingMarks == false)
                {
                    this.DrawingFrame.ShowFoldingMarks = false;
                }

                // Send drawing size change event inform all opened views
                if (this.DrawingFrame.DrawingSize.BaseWidth != oldBaseWidth ||
                    this.DrawingFrame.DrawingSize.BaseHeight != oldBaseHeight)
                {
                    // Sent so that other views of the frame can react. Description edits do not
                    // take this path.
                    OnDrawingSizeChanged();
                }
            }
            catch (Exception) { } // Ignore any error
        }
        #endregion

        #region Fill form values

        /// <summary>Define strandard sheet size list values.</summary>
        public void DefineStandardDrawingSizes(
            FTStandardDrawingSizeItem[] standardSizes, FTStandardDrawingSizeItem defaultSize)
        {
            try
            {
                // A null array leaves the current list untouched.
                if (standardSizes == null)
                {
                    return;
                }

                comboBoxStandardSize.Items.Clear();
                foreach (FTStandardDrawingSizeItem item in standardSizes)
                {
                    comboBoxStandardSize.Items.Add(item);
                }
                // If this runs after Load with a frame set, the selection change reaches
                // Control_Changed. In standard mode that can apply the selected size to the frame.
                comboBoxStandardSize.SelectedItem = defaultSize;
            }
            catch (Exception) { } // Ignore any error
        }

        /// <summary>Select standard size fir user is standard dimension defined.</summary>
        public void SelectStandardSizeIfPossible()
        {
            try
            {
                if (DrawingFrame == null)
                {
                    return;
                }

                // The guard keeps the radio and list changes below from running UpdateData. The
                // enabled states of the controls change only in UpdateView, so call it afterwards.
                _disableUpdate = true;

                bool isSelect = false;

                foreach (FTStandardDrawingSizeItem item in comboBoxStandardSize.Items)
                {
                    // A match needs unit, width and height all exactly equal, and the last
                    // matching item wins. For example, a frame of 420 by 297 selects an item with
                    // those values in the same unit, while 420.5 by 297 falls back to
                    // user-defined.
                    if (item.Unit.Equals(DrawingFrame.DrawingSize.Unit))
                    {
                        if (item.Width.Equals(DrawingFrame.DrawingSize.Width))
                        {
                            if (item.Height.Equals(DrawingFrame.DrawingSize.Height))
                            {
                                comboBoxStandardSize.SelectedItem = item;
                                isSelect = true;
                            }
                        }
                    }
                }

                radioButtonStandardSize.Checked = isSelect;
                radioButtonUserDefined.Checked = !isSelect;
            }
            catch (Exception) { } // Ignore any error

            _disableUpdate = false;
        }

        /// <summary>Check user defined page width input.</summary>
        private bool CheckWidthInput(out double width)
        {
            // TryParse follows the current culture, so the decimal separator depends on the
            // system. On a range failure this returns false, but width still holds the parsed
            // number.
            width = 0.0; // Exit value
            try
            {
                bool isOk = false;
                // Valid input must lie strictly between 0 and 10000. For example, "9999.5" passes,
                // while "10000" and "-1" fail.
                if (double.TryParse(textBoxWidth.Text, out width) == true)
                {
                    if (width > 0 && width < 10000)
                    {
                        isOk = true;
                    }
                }
                return isOk;
            }
            catch (Exception) { } // Ignore any error
            return false;
        }

        /// <summary>Check user defined page height input.</summary>
        private bool CheckHeightInput(out double height)
        {
            // Uses the same rules as CheckWidthInput, so width and height are always validated
            // alike.
            height = 0.0; // Exit value
            try
            {
                bool isOk = false;
                if (double.TryParse(textBoxHeight.Text, out height) == true)
                {
                    if (height > 0 && height < 10000)
                    {
                        isOk = true;
                    }
                }
                return isOk;
            }
            catch (Exception) { } // Ignore any error
            return false;
        }

        #endregion

        #region Dispose components

        /// <summary> Clean up any resources being used. </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only when it exists and on an explicit Dispose,
            // and the base class handles the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary> Required method for Designer support - do not modify
        /// the contents of this method with the code editor. </summary>
        private void InitializeComponent()
        {
            this.groupBoxPaperOrientation = new System.Windows.Forms.GroupBox();
            this.radioButtonLandscape = new System.Windows.Forms.RadioButton();
            this.radioButtonPortrait = new System.Windows.Forms.RadioButton();
            this.groupBoxPaperDimensions = new System.Windows.Forms.GroupBox();
            this.comboBoxUnitPageSize = new System.Windows.Forms.ComboBox();
            this.textBoxHeight = new System.Windows.Forms.TextBox();
            this.textBoxWidth = new System.Windows.Forms.TextBox();
            this.labelHeight = new System.Windows.Forms.Label();
            this.labelWidth = new System.Windows.Forms.Label();
            this.comboBoxStandardSize = new System.Windows.Forms.ComboBox();
            this.radioButtonUserDefined = new System.Windows.Forms.RadioButton();
            this.radioButtonStandardSize = new System.Windows.Forms.RadioButton();
            this.groupBoxDescription = new System.Windows.Forms.GroupBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.groupBoxPaperOrientation.SuspendLayout();
            this.groupBoxPaperDimensions.SuspendLayout();
            this.groupBoxDescription.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxPaperOrientation
            // 
            this.groupBoxPaperOrientation.AutoSize = true;
            this.groupBoxPaperOrientation.Controls.Add(this.radioButtonLandscape);
            this.groupBoxPaperOrientation.Controls.Add(this.radioButtonPortrait);
            this.groupBoxPaperOrientation.Location = new System.Drawing.Point(3, 223);
            this.groupBoxPaperOrientation.Name = "groupBoxPaperOrientation";
            this.groupBoxPaperOrientation.Size = new System.Drawing.Size(400, 106);
            this.groupBoxPaperOrientation.TabIndex = 3;
            this.groupBoxPaperOrientation.TabStop = false;
            this.groupBoxPaperOrientation.Text = "~LabelPaperOrientation";
            // 
            // radioButtonLandscape
            // 
            this.radioButtonLandscape.AutoSize = true;
            this.radioButtonLandscape.Location = new System.Drawing.Point(17, 63);
            this.radioButtonLandscape.Name = "radioButtonLandscape";
            this.radioButtonLandscape.Size = new System.Drawing.Size(195, 17);
            this.radioButtonLandscape.TabIndex = 1;
            this.radioButtonLandscape.Text = "~OptionPaperOrientationLandscape";
            this.radioButtonLandscape.UseVisualStyleBackColor = true;
            // 
            // radioButtonPortrait
            // 
            this.radioButtonPortrait.AutoSize = true;
            this.radioButtonPortrait.Checked = true;
            this.radioButtonPortrait.Location = new System.Drawing.Point(17, 28);
            this.radioButtonPortrait.Name = "radioButtonPortrait";
            this.radioButtonPortrait.Size = new System.Drawing.Size(175, 17);
            this.radioButtonPortrait.TabIndex = 0;
            this.radioButtonPortrait.TabStop = true;
            this.radioButtonPortrait.Text = "~OptionPaperOrientationPortrait";
            this.radioButtonPortrait.UseVisualStyleBackColor = true;
            // 
            // groupBoxPaperDimensions
            // 
            this.groupBoxPaperDimensions.AutoSize = true;
            this.groupBoxPaperDimensions.Controls.Add(this.comboBoxUnitPageSize);
            this.groupBoxPaperDimensions.Controls.Add(this.textBoxHeight);
            this.groupBoxPaperDimensions.Controls.Add(this.textBoxWidth);
            this.groupBoxPaperDimensions.Controls.Add(this.labelHeight);
            this.groupBoxPaperDimensions.Controls.Add(this.labelWidth);
            this.groupBoxPaperDimensions.Controls.Add(this.comboBoxStandardSize);
            this.groupBoxPaperDimensions.Controls.Add(this.radioButtonUserDefined);
            this.groupBoxPaperDimensions.Controls.Add(this.radioButtonStandardSize);
            this.groupBoxPaperDimensions.Location = new System.Drawing.Point(3, 76);
            this.groupBoxPaperDimensions.Name = "groupBoxPaperDimensions";
            this.groupBoxPaperDimensions.Size = new System.Drawing.Size(400, 141);
            this.groupBoxPaperDimensions.TabIndex = 2;
            this.groupBoxPaperDimensions.TabStop = false;
            this.groupBoxPaperDimensions.Text = "~LabelPaperDimensions";
            // 
            // comboBoxUnitPageSize
            // 
            this.comboBoxUnitPageSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnitPageSize.FormattingEnabled = true;
            this.comboBoxUnitPageSize.Location = new System.Drawing.Point(325, 83);
            this.comboBoxUnitPageSize.Name = "comboBoxUnitPageSize";
            this.comboBoxUnitPageSize.Size = new System.Drawing.Size(58, 21);
            this.comboBoxUnitPageSize.TabIndex = 7;
            // 
            // textBoxHeight
            // 
            this.textBoxHeight.Location = new System.Drawing.Point(267, 96);
            this.textBoxHeight.Name = "textBoxHeight";
            this.textBoxHeight.Size = new System.Drawing.Size(50, 20);
            this.textBoxHeight.TabIndex = 6;
            this.textBoxHeight.Text = "297";
            // 
            // textBoxWidth
            // 
            this.textBoxWidth.Location = new System.Drawing.Point(267, 65);
            this.textBoxWidth.Name = "textBoxWidth";
            this.textBoxWidth.Size = new System.Drawing.Size(50, 20);
            this.textBoxWidth.TabIndex = 5;
            this.textBoxWidth.Text = "420";
            // 
            // labelHeight
            // 
            this.labelHeight.AutoSize = true;
            this.labelHeight.Location = new System.Drawing.Point(177, 99);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new System.Drawing.Size(99, 13);
            this.labelHeight.TabIndex = 4;
            this.labelHeight.Text = "~LabelPaperHeight";
            // 
            // labelWidth
            // 
            this.labelWidth.AutoSize = true;
            this.labelWidth.Location = new System.Drawing.Point(177, 68);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(96, 13);
            this.labelWidth.TabIndex = 3;
            this.labelWidth.Text = "~LabelPaperWidth";
            // 
            // comboBoxStandardSize
            // 
            this.comboBoxStandardSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStandardSize.FormattingEnabled = true;
            this.comboBoxStandardSize.Location = new System.Drawing.Point(174, 26);
            this.comboBoxStandardSize.Name = "comboBoxStandardSize";
            this.comboBoxStandardSize.Size = new System.Drawing.Size(209, 21);
            this.comboBoxStandardSize.TabIndex = 2;
            // 
            // radioButtonUserDefined
            // 
            this.radioButtonUserDefined.AutoSize = true;
            this.radioButtonUserDefined.Location = new System.Drawing.Point(17, 83);
            this.radioButtonUserDefined.Name = "radioButtonUserDefined";
            this.radioButtonUserDefined.Size = new System.Drawing.Size(122, 17);
            this.radioButtonUserDefined.TabIndex = 1;
            this.radioButtonUserDefined.Text = "~OptionUserDefined";
            this.radioButtonUserDefined.UseVisualStyleBackColor = true;
            // 
            // radioButtonStandardSize
            // 
            this.radioButtonStandardSize.AutoSize = true;
            this.radioButtonStandardSize.Checked = true;
            this.radioButtonStandardSize.Location = new System.Drawing.Point(17, 28);
            this.radioButtonStandardSize.Name = "radioButtonStandardSize";
            this.radioButtonStandardSize.Size = new System.Drawing.Size(126, 17);
            this.radioButtonStandardSize.TabIndex = 0;
            this.radioButtonStandardSize.TabStop = true;
            this.radioButtonStandardSize.Text = "~OptionStandardSize";
            this.radioButtonStandardSize.UseVisualStyleBackColor = true;
            // 
            // groupBoxDescription
            // 
            this.groupBoxDescription.AutoSize = true;
            this.groupBoxDescription.Controls.Add(this.textBoxDescription);
            this.groupBoxDescription.Location = new System.Drawing.Point(3, 3);
            this.groupBoxDescription.Name = "groupBoxDescription";
            this.groupBoxDescription.Size = new System.Drawing.Size(400, 67);
            this.groupBoxDescription.TabIndex = 4;
            this.groupBoxDescription.TabStop = false;
            this.groupBoxDescription.Text = "~LabelDescription";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(17, 28);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(366, 20);
            this.textBoxDescription.TabIndex = 0;
            // 
            // TabDrawingSizeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.groupBoxDescription);
            this.Controls.Add(this.groupBoxPaperOrientation);
            this.Controls.Add(this.groupBoxPaperDimensions);
            this.Name = "TabDrawingSizeControl";
            this.Size = new System.Drawing.Size(406, 332);
            this.Load += new System.EventHandler(this.TabDrawingSizeControl_Load);
            this.groupBoxPaperOrientation.ResumeLayout(false);
            this.groupBoxPaperOrientation.PerformLayout();
            this.groupBoxPaperDimensions.ResumeLayout(false);
            this.groupBoxPaperDimensions.PerformLayout();
            this.groupBoxDescription.ResumeLayout(false);
            this.groupBoxDescription.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
    #endregion
}
