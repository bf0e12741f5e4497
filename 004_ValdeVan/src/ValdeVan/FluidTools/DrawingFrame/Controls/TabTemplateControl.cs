/*
 * A WinForms control that lets the user pick where a drawing frame template comes from: a new
 * frame, a built-in template from a list, or an existing .frm file that is browsed for or typed
 * in. The choice is kept in CreateNew, UseBuiltIn and TemplatePath. UpdateData copies the radio
 * buttons, list and text box into these properties and raises EditModeChanged. UpdateView pushes
 * them back into the controls and shows the paper size of DrawingFrame in the chosen unit. The
 * _isUpdating flag stops the control's own writes in UpdateView and DefineBuiltInTemplates from
 * feeding back into OnOptionChanged.
 */
namespace ValdeVan.FluidTools.DrawingFrame.Controls {
    public partial class TabTemplateControl : System.Windows.Forms.UserControl {
        /// <summary>
        /// Set while UpdateView or DefineBuiltInTemplates writes to the controls, so the change
        /// events they cause do not run UpdateData.
        /// </summary>
        private bool _isUpdating;

        /// <summary>
        /// Folder of the last file picked in the browse dialog; the dialog opens there next time.
        /// </summary>
        private string _lastDirectory;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox groupDrawingFramePaperDimensions;

        private System.Windows.Forms.ComboBox comboBoxDrawingFrameDimensionsMeasureUnit;

        private System.Windows.Forms.Label labelBaseDrawingFrameHeight;

        private System.Windows.Forms.Label labelBaseDrawingFrameWidth;

        private System.Windows.Forms.TextBox textDrawingFrameHeight;

        private System.Windows.Forms.TextBox textDrawingFrameWidth;

        private System.Windows.Forms.GroupBox groupDrawingFrameTemplate;

        private System.Windows.Forms.Button buttonDrawingFrameSelectExisting;

        private System.Windows.Forms.TextBox textBoxExistingDrawingFrame;

        private System.Windows.Forms.RadioButton optionEditExistingDrawingFrame;

        private System.Windows.Forms.RadioButton optionCreateNewDrawingFrame;

        private System.Windows.Forms.RadioButton optionUseBuiltInDrawingFrame;

        private System.Windows.Forms.ComboBox comboBoxDrawingFrameTypes;

        /// <summary>
        /// Source of the paper width and height; UpdateView does nothing while this is null.
        /// </summary>
        public ValdeVan.FluidTools.DrawingFrame.Base.FTDrawingFrame DrawingFrame { get; set; }

        /// <summary>
        /// When CreateNew and UseBuiltIn are both false, the mode is editing an existing file.
        /// </summary>
        public bool CreateNew { get; set; }

        public bool UseBuiltIn { get; set; }

        public string TemplatePath { get; set; }

        public TabTemplateControl() {
            InitializeComponent();
            // Runs after InitializeComponent, so the child controls passed in through this already
            // exist.
            GalriVia.SharedResources.TranslateControls(this);
            InitializeControls();
        }

        /// <summary>
        /// Runs in the constructor, before any handlers are attached, so selecting the first unit
        /// here does not call UpdateView. If the unit list is empty, setting SelectedIndex to 0
        /// throws, the exception is swallowed, and no unit is selected.
        /// </summary>
        private void InitializeControls() {
            try { 
                string[] units = GalriVia.FTConvert.GetUnitLengthList();
                comboBoxDrawingFrameDimensionsMeasureUnit.Items.AddRange(units);
                comboBoxDrawingFrameDimensionsMeasureUnit.SelectedIndex = 0;
            }
            catch(System.Exception) { }
        }

        /// <summary>
        /// There is no handler for the edit-existing radio button. Checking it unchecks one of the
        /// other two buttons, and that button's CheckedChanged reaches OnOptionChanged.
        /// </summary>
        private void AttachEventHandlers() {
            optionCreateNewDrawingFrame.CheckedChanged += this.OnOptionChanged;
            optionUseBuiltInDrawingFrame.CheckedChanged += this.OnOptionChanged;
            comboBoxDrawingFrameTypes.SelectedIndexChanged += this.OnOptionChanged;
            buttonDrawingFrameSelectExisting.Click += buttonBrowseForExistingFrame_Click;
            textBoxExistingDrawingFrame.TextChanged += textBoxExistingDrawingFrame_TextChanged;
            comboBoxDrawingFrameDimensionsMeasureUnit.SelectedIndexChanged += comboBoxDrawingFrameDimensionsMeasureUnit_SelectedIndexChanged;
        }

        public event System.EventHandler EditModeChanged;

        protected virtual void OnEditModeChanged() {
            // The delegate is copied to a local, so a handler removed between the null check and
            // the call cannot cause a null reference.
            System.EventHandler eh = this.EditModeChanged;
            if(eh != null) {
                eh(this,System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handlers are attached on Load, so changes made to the controls before the control first
        /// loads do not trigger them.
        /// </summary>
        private void TabTemplateControl_Load(object sender, System.EventArgs e) {
            AttachEventHandlers();
        }

        private void buttonBrowseForExistingFrame_Click(object sender, System.EventArgs e) {
            try {
                System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog { CheckFileExists = true, CheckPathExists = true, Filter = GalriVia.SharedResources.TransProg("~FileTypeDrawingFrames") + " (*.frm)|*.frm|" + GalriVia.SharedResources.TransProg("~FileTypeAllFiles") + " (*.*)|*.*", Multiselect = false, InitialDirectory = _lastDirectory ?? "", RestoreDirectory = true };
                if(dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                    // TemplatePath is set before the text box, so the TextChanged handler finds
                    // the two equal and does not raise EditModeChanged a second time.
                    TemplatePath = dialog.FileName;
                    textBoxExistingDrawingFrame.Text = dialog.FileName;
                    CreateNew = false;
                    _lastDirectory = System.IO.Path.GetDirectoryName(dialog.FileName);
                    OnEditModeChanged();
                }
            }
            catch(System.Exception) { }
        }

        private void textBoxExistingDrawingFrame_TextChanged(object sender, System.EventArgs e) {
            try { 
                // The comparison ignores case. When UpdateView or the browse handler writes
                // TemplatePath into the box, the text already matches, so nothing is raised. A
                // path to a missing file is only coloured red.
                if(CheckExistingDrawingFrame() && !string.Equals(TemplatePath, textBoxExistingDrawingFrame.Text, System.StringComparison.OrdinalIgnoreCase)) {
                    TemplatePath = textBoxExistingDrawingFrame.Text;
                    CreateNew = false;
                    OnEditModeChanged();
                }
            }
            catch(System.Exception) { }
            }

        private void comboBoxDrawingFrameDimensionsMeasureUnit_SelectedIndexChanged(object sender, System.EventArgs e) {
            UpdateView();
        }

        private void OnOptionChanged(object sender, System.EventArgs e) {
            if(!_isUpdating) {
                UpdateData();
                UpdateView();
            }
        }

        /// <summary>
        /// Three radio buttons are mapped onto two flags: both flags false selects edit-existing
        /// and enables the path box and the browse button.
        /// </summary>
        public void UpdateView() {
            try { 
                if(DrawingFrame == null)
                    return;
                _isUpdating = true;
                // The width is converted from the frame's unit to the unit shown in the combo box,
                // then formatted with two decimals, so 297 appears as 297.00.
                textDrawingFrameWidth.Text = GalriVia.FTConvert.Value2Value(DrawingFrame.PaperDimensions.Width, DrawingFrame.PaperDimensions.Unit, comboBoxDrawingFrameDimensionsMeasureUnit.Text).ToString("0.00");
                textDrawingFrameHeight.Text = GalriVia.FTConvert.Value2Value(DrawingFrame.PaperDimensions.Height, DrawingFrame.PaperDimensions.Unit, comboBoxDrawingFrameDimensionsMeasureUnit.Text).ToString("0.00");
                if(!CreateNew && !UseBuiltIn) {
                    textBoxExistingDrawingFrame.Text = TemplatePath;
                }
                optionCreateNewDrawingFrame.Checked = CreateNew;
                optionUseBuiltInDrawingFrame.Checked = UseBuiltIn;
                optionEditExistingDrawingFrame.Checked = !CreateNew && !UseBuiltIn;
                comboBoxDrawingFrameTypes.Enabled = UseBuiltIn;
                textBoxExistingDrawingFrame.Enabled = !CreateNew && !UseBuiltIn;
                buttonDrawingFrameSelectExisting.Enabled = !CreateNew && !UseBuiltIn;
            }
            catch(System.Exception) { }
            // This line sits after the catch, so the flag is cleared even if a step above fails.
            // The early return leaves the flag untouched because it was never set.
            _isUpdating = false;
        }

        public void UpdateData() {
            try { 
                CreateNew = optionCreateNewDrawingFrame.Checked;
                UseBuiltIn = optionUseBuiltInDrawingFrame.Checked;
                if(UseBuiltIn && comboBoxDrawingFrameTypes.SelectedItem != null) {
                    // The selected item is cast to TitleBlockTemplate, and its FileName becomes
                    // the path.
                    TemplatePath = ((TitleBlockTemplate)comboBoxDrawingFrameTypes.SelectedItem).FileName;
                }
                if(!CreateNew && !UseBuiltIn) {
                    TemplatePath = textBoxExistingDrawingFrame.Text;
                }
                // Create-new and built-in modes always raise the event. Edit mode raises it only
                // when the typed file exists.
                if(CreateNew || UseBuiltIn || (!CreateNew && !UseBuiltIn && CheckExistingDrawingFrame())) {
                    OnEditModeChanged();
                }
            }
            catch(System.Exception) { }
        }

        /// <summary>
        /// Because _isUpdating is set, filling and selecting in the list does not update
        /// TemplatePath; that happens only when UpdateData runs. A null list leaves the combo box
        /// empty.
        /// </summary>
        public void DefineBuiltInTemplates(System.Collections.Generic.List<TitleBlockTemplate> templates,int selectedIndex) {
            try { 
                _isUpdating = true;
                comboBoxDrawingFrameTypes.Items.Clear();
                if(templates != null) {
                    foreach(TitleBlockTemplate template in templates) {
                        comboBoxDrawingFrameTypes.Items.Add(template);
                    }
                }
                // An index out of range is ignored. For example, index 3 with three templates
                // leaves no item selected after the Clear.
                if(selectedIndex >= 0 && selectedIndex < comboBoxDrawingFrameTypes.Items.Count)
                    comboBoxDrawingFrameTypes.SelectedIndex = selectedIndex;
            }
            catch(System.Exception) { }
            _isUpdating = false;
        }

        /// <summary>
        /// Has a side effect: the path box turns red when the text is empty, names no existing
        /// file, or the check throws. Otherwise the default colour is restored first.
        /// </summary>
        private bool CheckExistingDrawingFrame() {
            textBoxExistingDrawingFrame.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
            try { 
                if(!string.IsNullOrEmpty(textBoxExistingDrawingFrame.Text) && System.IO.File.Exists(textBoxExistingDrawingFrame.Text)) {
                    return true;
                }
                textBoxExistingDrawingFrame.ForeColor = System.Drawing.Color.Red;
                return false;
            }
            catch(System.Exception) {
                textBoxExistingDrawingFrame.ForeColor = System.Drawing.Color.Red;
            }
            return false;
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The size boxes are read-only and start at 420 and 297 until UpdateView runs. The path
        /// box and browse button start disabled. The Load handler is attached here.
        /// </summary>
        private void InitializeComponent() {
            this.groupDrawingFramePaperDimensions = new System.Windows.Forms.GroupBox();
            this.comboBoxDrawingFrameDimensionsMeasureUnit = new System.Windows.Forms.ComboBox();
            this.labelBaseDrawingFrameHeight = new System.Windows.Forms.Label();
            this.labelBaseDrawingFrameWidth = new System.Windows.Forms.Label();
            this.textDrawingFrameHeight = new System.Windows.Forms.TextBox();
            this.textDrawingFrameWidth = new System.Windows.Forms.TextBox();
            this.groupDrawingFrameTemplate = new System.Windows.Forms.GroupBox();
            this.buttonDrawingFrameSelectExisting = new System.Windows.Forms.Button();
            this.textBoxExistingDrawingFrame = new System.Windows.Forms.TextBox();
            this.optionEditExistingDrawingFrame = new System.Windows.Forms.RadioButton();
            this.optionCreateNewDrawingFrame = new System.Windows.Forms.RadioButton();
            this.optionUseBuiltInDrawingFrame = new System.Windows.Forms.RadioButton();
            this.comboBoxDrawingFrameTypes = new System.Windows.Forms.ComboBox();
            this.groupDrawingFramePaperDimensions.SuspendLayout();
            this.groupDrawingFrameTemplate.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupDrawingFramePaperDimensions
            // 
            this.groupDrawingFramePaperDimensions.AutoSize = true;
            this.groupDrawingFramePaperDimensions.Controls.Add(this.comboBoxDrawingFrameDimensionsMeasureUnit);
            this.groupDrawingFramePaperDimensions.Controls.Add(this.labelBaseDrawingFrameHeight);
            this.groupDrawingFramePaperDimensions.Controls.Add(this.labelBaseDrawingFrameWidth);
            this.groupDrawingFramePaperDimensions.Controls.Add(this.textDrawingFrameHeight);
            this.groupDrawingFramePaperDimensions.Controls.Add(this.textDrawingFrameWidth);
            this.groupDrawingFramePaperDimensions.Location = new System.Drawing.Point(3, 219);
            this.groupDrawingFramePaperDimensions.Name = "groupDrawingFramePaperDimensions";
            this.groupDrawingFramePaperDimensions.Size = new System.Drawing.Size(400, 81);
            this.groupDrawingFramePaperDimensions.TabIndex = 30;
            this.groupDrawingFramePaperDimensions.TabStop = false;
            this.groupDrawingFramePaperDimensions.Text = "~LabelPaperDimensions";
            // 
            // comboBoxDrawingFrameDimensionsMeasureUnit
            // 
            this.comboBoxDrawingFrameDimensionsMeasureUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDrawingFrameDimensionsMeasureUnit.FormattingEnabled = true;
            this.comboBoxDrawingFrameDimensionsMeasureUnit.Location = new System.Drawing.Point(315, 27);
            this.comboBoxDrawingFrameDimensionsMeasureUnit.Name = "comboBoxDrawingFrameDimensionsMeasureUnit";
            this.comboBoxDrawingFrameDimensionsMeasureUnit.Size = new System.Drawing.Size(58, 21);
            this.comboBoxDrawingFrameDimensionsMeasureUnit.TabIndex = 8;
            // 
            // labelBaseDrawingFrameHeight
            // 
            this.labelBaseDrawingFrameHeight.AutoSize = true;
            this.labelBaseDrawingFrameHeight.Location = new System.Drawing.Point(154, 45);
            this.labelBaseDrawingFrameHeight.Name = "labelBaseDrawingFrameHeight";
            this.labelBaseDrawingFrameHeight.Size = new System.Drawing.Size(99, 13);
            this.labelBaseDrawingFrameHeight.TabIndex = 3;
            this.labelBaseDrawingFrameHeight.Text = "~LabelPaperHeight";
            // 
            // labelBaseDrawingFrameWidth
            // 
            this.labelBaseDrawingFrameWidth.AutoSize = true;
            this.labelBaseDrawingFrameWidth.Location = new System.Drawing.Point(154, 19);
            this.labelBaseDrawingFrameWidth.Name = "labelBaseDrawingFrameWidth";
            this.labelBaseDrawingFrameWidth.Size = new System.Drawing.Size(96, 13);
            this.labelBaseDrawingFrameWidth.TabIndex = 2;
            this.labelBaseDrawingFrameWidth.Text = "~LabelPaperWidth";
            // 
            // textDrawingFrameHeight
            // 
            this.textDrawingFrameHeight.Location = new System.Drawing.Point(255, 42);
            this.textDrawingFrameHeight.Name = "textDrawingFrameHeight";
            this.textDrawingFrameHeight.ReadOnly = true;
            this.textDrawingFrameHeight.Size = new System.Drawing.Size(50, 20);
            this.textDrawingFrameHeight.TabIndex = 1;
            this.textDrawingFrameHeight.Text = "297";
            // 
            // textDrawingFrameWidth
            // 
            this.textDrawingFrameWidth.Location = new System.Drawing.Point(255, 16);
            this.textDrawingFrameWidth.Name = "textDrawingFrameWidth";
            this.textDrawingFrameWidth.ReadOnly = true;
            this.textDrawingFrameWidth.Size = new System.Drawing.Size(50, 20);
            this.textDrawingFrameWidth.TabIndex = 0;
            this.textDrawingFrameWidth.Text = "420";
            // 
            // groupDrawingFrameTemplate
            // 
            this.groupDrawingFrameTemplate.AutoSize = true;
            this.groupDrawingFrameTemplate.Controls.Add(this.buttonDrawingFrameSelectExisting);
            this.groupDrawingFrameTemplate.Controls.Add(this.textBoxExistingDrawingFrame);
            this.groupDrawingFrameTemplate.Controls.Add(this.optionEditExistingDrawingFrame);
            this.groupDrawingFrameTemplate.Controls.Add(this.optionCreateNewDrawingFrame);
            this.groupDrawingFrameTemplate.Controls.Add(this.optionUseBuiltInDrawingFrame);
            this.groupDrawingFrameTemplate.Controls.Add(this.comboBoxDrawingFrameTypes);
            this.groupDrawingFrameTemplate.Location = new System.Drawing.Point(3, 3);
            this.groupDrawingFrameTemplate.Name = "groupDrawingFrameTemplate";
            this.groupDrawingFrameTemplate.Size = new System.Drawing.Size(400, 205);
            this.groupDrawingFrameTemplate.TabIndex = 28;
            this.groupDrawingFrameTemplate.TabStop = false;
            this.groupDrawingFrameTemplate.Text = "~LabelDrawingFrame";
            // 
            // buttonDrawingFrameSelectExisting
            // 
            this.buttonDrawingFrameSelectExisting.AutoSize = true;
            this.buttonDrawingFrameSelectExisting.Enabled = false;
            this.buttonDrawingFrameSelectExisting.Location = new System.Drawing.Point(283, 163);
            this.buttonDrawingFrameSelectExisting.Name = "buttonDrawingFrameSelectExisting";
            this.buttonDrawingFrameSelectExisting.Size = new System.Drawing.Size(93, 23);
            this.buttonDrawingFrameSelectExisting.TabIndex = 34;
            this.buttonDrawingFrameSelectExisting.Text = "~ButtonBrowse";
            this.buttonDrawingFrameSelectExisting.UseVisualStyleBackColor = true;
            // 
            // textBoxExistingDrawingFrame
            // 
            this.textBoxExistingDrawingFrame.Enabled = false;
            this.textBoxExistingDrawingFrame.Location = new System.Drawing.Point(35, 139);
            this.textBoxExistingDrawingFrame.Name = "textBoxExistingDrawingFrame";
            this.textBoxExistingDrawingFrame.Size = new System.Drawing.Size(341, 20);
            this.textBoxExistingDrawingFrame.TabIndex = 33;
            // 
            // optionEditExistingDrawingFrame
            // 
            this.optionEditExistingDrawingFrame.AutoSize = true;
            this.optionEditExistingDrawingFrame.Location = new System.Drawing.Point(19, 116);
            this.optionEditExistingDrawingFrame.Name = "optionEditExistingDrawingFrame";
            this.optionEditExistingDrawingFrame.Size = new System.Drawing.Size(185, 17);
            this.optionEditExistingDrawingFrame.TabIndex = 32;
            this.optionEditExistingDrawingFrame.Text = "~OptionEditExistingDrawingFrame";
            this.optionEditExistingDrawingFrame.UseVisualStyleBackColor = true;
            // 
            // optionCreateNewDrawingFrame
            // 
            this.optionCreateNewDrawingFrame.AutoSize = true;
            this.optionCreateNewDrawingFrame.Checked = true;
            this.optionCreateNewDrawingFrame.Location = new System.Drawing.Point(19, 24);
            this.optionCreateNewDrawingFrame.Name = "optionCreateNewDrawingFrame";
            this.optionCreateNewDrawingFrame.Size = new System.Drawing.Size(184, 17);
            this.optionCreateNewDrawingFrame.TabIndex = 29;
            this.optionCreateNewDrawingFrame.TabStop = true;
            this.optionCreateNewDrawingFrame.Text = "~OptionCreateNewDrawingFrame";
            this.optionCreateNewDrawingFrame.UseVisualStyleBackColor = true;
            // 
            // optionUseBuiltInDrawingFrame
            // 
            this.optionUseBuiltInDrawingFrame.AutoSize = true;
            this.optionUseBuiltInDrawingFrame.Checked = true;
            this.optionUseBuiltInDrawingFrame.Location = new System.Drawing.Point(19, 57);
            this.optionUseBuiltInDrawingFrame.Name = "optionUseBuiltInDrawingFrame";
            this.optionUseBuiltInDrawingFrame.Size = new System.Drawing.Size(205, 17);
            this.optionUseBuiltInDrawingFrame.TabIndex = 30;
            this.optionUseBuiltInDrawingFrame.TabStop = true;
            this.optionUseBuiltInDrawingFrame.Text = "~OptionNewFromBuiltInDrawingFrame";
            this.optionUseBuiltInDrawingFrame.UseVisualStyleBackColor = true;
            // 
            // comboBoxDrawingFrameTypes
            // 
            this.comboBoxDrawingFrameTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDrawingFrameTypes.FormattingEnabled = true;
            this.comboBoxDrawingFrameTypes.Location = new System.Drawing.Point(35, 80);
            this.comboBoxDrawingFrameTypes.Name = "comboBoxDrawingFrameTypes";
            this.comboBoxDrawingFrameTypes.Size = new System.Drawing.Size(341, 21);
            this.comboBoxDrawingFrameTypes.TabIndex = 31;
            // 
            // TabTemplateControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupDrawingFramePaperDimensions);
            this.Controls.Add(this.groupDrawingFrameTemplate);
            this.Name = "TabTemplateControl";
            this.Size = new System.Drawing.Size(407, 306);
            this.Load += this.TabTemplateControl_Load;
            this.groupDrawingFramePaperDimensions.ResumeLayout(false);
            this.groupDrawingFramePaperDimensions.PerformLayout();
            this.groupDrawingFrameTemplate.ResumeLayout(false);
            this.groupDrawingFrameTemplate.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
