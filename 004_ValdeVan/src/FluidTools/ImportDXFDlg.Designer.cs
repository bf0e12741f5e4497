namespace FluidTools
{
    partial class ImportDXFDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxHeightInPaperUnit = new System.Windows.Forms.TextBox();
            this.comboBoxMetricImperial = new System.Windows.Forms.ComboBox();
            this.textBoxWidthInPaperUnit = new System.Windows.Forms.TextBox();
            this.labelPaperHeight = new System.Windows.Forms.Label();
            this.labelPaperWidth = new System.Windows.Forms.Label();
            this.labelPercent = new System.Windows.Forms.Label();
            this.numericUpDownScale = new System.Windows.Forms.NumericUpDown();
            this.labelScale = new System.Windows.Forms.Label();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.comboBoxPaperSize = new System.Windows.Forms.ComboBox();
            this.checkBoxFitToPaper = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.radioButtonPaperOrientationPortrait = new System.Windows.Forms.RadioButton();
            this.radioButtonPaperOrientationLandscape = new System.Windows.Forms.RadioButton();
            this.checkBoxIncludeObjectsOnPaperSpace = new System.Windows.Forms.CheckBox();
            this.checkBoxIncludeObjectsOnModelSpace = new System.Windows.Forms.CheckBox();
            this.checkBoxIncludeHiddenObjects = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxHeightInPaperUnit
            // 
            this.textBoxHeightInPaperUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxHeightInPaperUnit.Location = new System.Drawing.Point(79, 533);
            this.textBoxHeightInPaperUnit.Name = "textBoxHeightInPaperUnit";
            this.textBoxHeightInPaperUnit.ReadOnly = true;
            this.textBoxHeightInPaperUnit.Size = new System.Drawing.Size(70, 20);
            this.textBoxHeightInPaperUnit.TabIndex = 6;
            // 
            // comboBoxMetricImperial
            // 
            this.comboBoxMetricImperial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxMetricImperial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMetricImperial.FormattingEnabled = true;
            this.comboBoxMetricImperial.Items.AddRange(new object[] {
            "mm",
            "cm",
            "in"});
            this.comboBoxMetricImperial.Location = new System.Drawing.Point(171, 522);
            this.comboBoxMetricImperial.Name = "comboBoxMetricImperial";
            this.comboBoxMetricImperial.Size = new System.Drawing.Size(78, 21);
            this.comboBoxMetricImperial.TabIndex = 7;
            this.comboBoxMetricImperial.SelectedIndexChanged += new System.EventHandler(this.comboBoxMetricImperial_SelectedIndexChanged);
            // 
            // textBoxWidthInPaperUnit
            // 
            this.textBoxWidthInPaperUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxWidthInPaperUnit.Location = new System.Drawing.Point(79, 507);
            this.textBoxWidthInPaperUnit.Name = "textBoxWidthInPaperUnit";
            this.textBoxWidthInPaperUnit.ReadOnly = true;
            this.textBoxWidthInPaperUnit.Size = new System.Drawing.Size(70, 20);
            this.textBoxWidthInPaperUnit.TabIndex = 4;
            // 
            // labelPaperHeight
            // 
            this.labelPaperHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPaperHeight.AutoSize = true;
            this.labelPaperHeight.Location = new System.Drawing.Point(16, 536);
            this.labelPaperHeight.Name = "labelPaperHeight";
            this.labelPaperHeight.Size = new System.Drawing.Size(99, 13);
            this.labelPaperHeight.TabIndex = 5;
            this.labelPaperHeight.Text = "~LabelPaperHeight";
            // 
            // labelPaperWidth
            // 
            this.labelPaperWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPaperWidth.AutoSize = true;
            this.labelPaperWidth.Location = new System.Drawing.Point(16, 510);
            this.labelPaperWidth.Name = "labelPaperWidth";
            this.labelPaperWidth.Size = new System.Drawing.Size(96, 13);
            this.labelPaperWidth.TabIndex = 3;
            this.labelPaperWidth.Text = "~LabelPaperWidth";
            // 
            // labelPercent
            // 
            this.labelPercent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPercent.AutoSize = true;
            this.labelPercent.Location = new System.Drawing.Point(156, 472);
            this.labelPercent.Name = "labelPercent";
            this.labelPercent.Size = new System.Drawing.Size(15, 13);
            this.labelPercent.TabIndex = 2;
            this.labelPercent.Text = "%";
            // 
            // numericUpDownScale
            // 
            this.numericUpDownScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.numericUpDownScale.Location = new System.Drawing.Point(79, 470);
            this.numericUpDownScale.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownScale.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownScale.Name = "numericUpDownScale";
            this.numericUpDownScale.Size = new System.Drawing.Size(71, 20);
            this.numericUpDownScale.TabIndex = 1;
            this.numericUpDownScale.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownScale.ValueChanged += new System.EventHandler(this.numericUpDownScale_ValueChanged);
            this.numericUpDownScale.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDownScale_KeyUp);
            // 
            // labelScale
            // 
            this.labelScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelScale.AutoSize = true;
            this.labelScale.Location = new System.Drawing.Point(16, 472);
            this.labelScale.Name = "labelScale";
            this.labelScale.Size = new System.Drawing.Size(67, 13);
            this.labelScale.TabIndex = 0;
            this.labelScale.Text = "~LabelScale";
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(287, 573);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 11;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(206, 573);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 10;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(125, 573);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 9;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxPreview.Location = new System.Drawing.Point(12, 83);
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size(350, 299);
            this.pictureBoxPreview.TabIndex = 28;
            this.pictureBoxPreview.TabStop = false;
            this.pictureBoxPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPreview_Paint);
            // 
            // comboBoxPaperSize
            // 
            this.comboBoxPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPaperSize.FormattingEnabled = true;
            this.comboBoxPaperSize.Items.AddRange(new object[] {
            "DIN A5: 148 x  210 mm",
            "DIN A4: 210 x  297 mm",
            "DIN A3: 297 x  420 mm",
            "DIN A2: 420 x  594 mm",
            "DIN A1: 594 x  841 mm",
            "DIN A0: 841 x 1189 mm",
            "US A (Letter): 8.5 x 11 in",
            "Legal: 8.5 x 14 in",
            "US B: 11 x 17 in",
            "US C: 17 x 22 in",
            "US D: 22 x 34 in",
            "US E: 34 x 44 in"});
            this.comboBoxPaperSize.Location = new System.Drawing.Point(110, 12);
            this.comboBoxPaperSize.Name = "comboBoxPaperSize";
            this.comboBoxPaperSize.Size = new System.Drawing.Size(230, 21);
            this.comboBoxPaperSize.TabIndex = 13;
            this.comboBoxPaperSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxPaperSize_SelectedIndexChanged);
            // 
            // checkBoxFitToPaper
            // 
            this.checkBoxFitToPaper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxFitToPaper.AutoSize = true;
            this.checkBoxFitToPaper.Location = new System.Drawing.Point(177, 471);
            this.checkBoxFitToPaper.Name = "checkBoxFitToPaper";
            this.checkBoxFitToPaper.Size = new System.Drawing.Size(136, 17);
            this.checkBoxFitToPaper.TabIndex = 8;
            this.checkBoxFitToPaper.Text = "~OptionFitToPaperSize";
            this.checkBoxFitToPaper.UseVisualStyleBackColor = true;
            this.checkBoxFitToPaper.CheckedChanged += new System.EventHandler(this.checkBoxFitToPaper_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "~TabDrawingSize";
            // 
            // radioButtonPaperOrientationPortrait
            // 
            this.radioButtonPaperOrientationPortrait.AutoSize = true;
            this.radioButtonPaperOrientationPortrait.Checked = true;
            this.radioButtonPaperOrientationPortrait.Location = new System.Drawing.Point(15, 37);
            this.radioButtonPaperOrientationPortrait.Name = "radioButtonPaperOrientationPortrait";
            this.radioButtonPaperOrientationPortrait.Size = new System.Drawing.Size(175, 17);
            this.radioButtonPaperOrientationPortrait.TabIndex = 14;
            this.radioButtonPaperOrientationPortrait.TabStop = true;
            this.radioButtonPaperOrientationPortrait.Text = "~OptionPaperOrientationPortrait";
            this.radioButtonPaperOrientationPortrait.UseVisualStyleBackColor = true;
            this.radioButtonPaperOrientationPortrait.CheckedChanged += new System.EventHandler(this.radioButtonPaperOrientationInvert_CheckedChanged);
            // 
            // radioButtonPaperOrientationLandscape
            // 
            this.radioButtonPaperOrientationLandscape.AutoSize = true;
            this.radioButtonPaperOrientationLandscape.Location = new System.Drawing.Point(15, 60);
            this.radioButtonPaperOrientationLandscape.Name = "radioButtonPaperOrientationLandscape";
            this.radioButtonPaperOrientationLandscape.Size = new System.Drawing.Size(195, 17);
            this.radioButtonPaperOrientationLandscape.TabIndex = 15;
            this.radioButtonPaperOrientationLandscape.Text = "~OptionPaperOrientationLandscape";
            this.radioButtonPaperOrientationLandscape.UseVisualStyleBackColor = true;
            this.radioButtonPaperOrientationLandscape.CheckedChanged += new System.EventHandler(this.radioButtonPaperOrientationInvert_CheckedChanged);
            // 
            // checkBoxIncludeObjectsOnPaperSpace
            // 
            this.checkBoxIncludeObjectsOnPaperSpace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxIncludeObjectsOnPaperSpace.AutoSize = true;
            this.checkBoxIncludeObjectsOnPaperSpace.Checked = true;
            this.checkBoxIncludeObjectsOnPaperSpace.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIncludeObjectsOnPaperSpace.Location = new System.Drawing.Point(19, 388);
            this.checkBoxIncludeObjectsOnPaperSpace.Name = "checkBoxIncludeObjectsOnPaperSpace";
            this.checkBoxIncludeObjectsOnPaperSpace.Size = new System.Drawing.Size(208, 17);
            this.checkBoxIncludeObjectsOnPaperSpace.TabIndex = 16;
            this.checkBoxIncludeObjectsOnPaperSpace.Text = "~OptionIncludeObjectsOnPaperSpace";
            this.checkBoxIncludeObjectsOnPaperSpace.UseVisualStyleBackColor = true;
            this.checkBoxIncludeObjectsOnPaperSpace.CheckedChanged += new System.EventHandler(this.checkBoxIncludeObjectsOnPaperSpace_CheckedChanged);
            // 
            // checkBoxIncludeObjectsOnModelSpace
            // 
            this.checkBoxIncludeObjectsOnModelSpace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxIncludeObjectsOnModelSpace.AutoSize = true;
            this.checkBoxIncludeObjectsOnModelSpace.Checked = true;
            this.checkBoxIncludeObjectsOnModelSpace.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIncludeObjectsOnModelSpace.Location = new System.Drawing.Point(19, 411);
            this.checkBoxIncludeObjectsOnModelSpace.Name = "checkBoxIncludeObjectsOnModelSpace";
            this.checkBoxIncludeObjectsOnModelSpace.Size = new System.Drawing.Size(209, 17);
            this.checkBoxIncludeObjectsOnModelSpace.TabIndex = 17;
            this.checkBoxIncludeObjectsOnModelSpace.Text = "~OptionIncludeObjectsOnModelSpace";
            this.checkBoxIncludeObjectsOnModelSpace.UseVisualStyleBackColor = true;
            this.checkBoxIncludeObjectsOnModelSpace.CheckedChanged += new System.EventHandler(this.checkBoxIncludeObjectsOnModelSpace_CheckedChanged);
            // 
            // checkBoxIncludeHiddenObjects
            // 
            this.checkBoxIncludeHiddenObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxIncludeHiddenObjects.AutoSize = true;
            this.checkBoxIncludeHiddenObjects.Location = new System.Drawing.Point(19, 434);
            this.checkBoxIncludeHiddenObjects.Name = "checkBoxIncludeHiddenObjects";
            this.checkBoxIncludeHiddenObjects.Size = new System.Drawing.Size(169, 17);
            this.checkBoxIncludeHiddenObjects.TabIndex = 18;
            this.checkBoxIncludeHiddenObjects.Text = "~OptionIncludeHiddenObjects";
            this.checkBoxIncludeHiddenObjects.UseVisualStyleBackColor = true;
            this.checkBoxIncludeHiddenObjects.CheckedChanged += new System.EventHandler(this.checkBoxIncludeHiddenObjects_CheckedChanged);
            // 
            // ImportDXFDlg
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(374, 608);
            this.Controls.Add(this.checkBoxIncludeHiddenObjects);
            this.Controls.Add(this.checkBoxIncludeObjectsOnModelSpace);
            this.Controls.Add(this.checkBoxIncludeObjectsOnPaperSpace);
            this.Controls.Add(this.radioButtonPaperOrientationLandscape);
            this.Controls.Add(this.radioButtonPaperOrientationPortrait);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkBoxFitToPaper);
            this.Controls.Add(this.comboBoxPaperSize);
            this.Controls.Add(this.pictureBoxPreview);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.labelScale);
            this.Controls.Add(this.labelPercent);
            this.Controls.Add(this.numericUpDownScale);
            this.Controls.Add(this.textBoxHeightInPaperUnit);
            this.Controls.Add(this.comboBoxMetricImperial);
            this.Controls.Add(this.textBoxWidthInPaperUnit);
            this.Controls.Add(this.labelPaperHeight);
            this.Controls.Add(this.labelPaperWidth);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(390, 597);
            this.Name = "ImportDXFDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ImportDXFDlg";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportDXFDlg_FormClosing);
            this.Load += new System.EventHandler(this.ImportDXFDlg_Load);
            this.Resize += new System.EventHandler(this.ImportDXFDlg_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxHeightInPaperUnit;
        private System.Windows.Forms.ComboBox comboBoxMetricImperial;
        private System.Windows.Forms.TextBox textBoxWidthInPaperUnit;
        private System.Windows.Forms.Label labelPaperHeight;
        private System.Windows.Forms.Label labelPaperWidth;
        private System.Windows.Forms.Label labelPercent;
        private System.Windows.Forms.NumericUpDown numericUpDownScale;
        private System.Windows.Forms.Label labelScale;
        public System.Windows.Forms.Button buttonHelp;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.PictureBox pictureBoxPreview;
        private System.Windows.Forms.ComboBox comboBoxPaperSize;
        private System.Windows.Forms.CheckBox checkBoxFitToPaper;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton radioButtonPaperOrientationPortrait;
        private System.Windows.Forms.RadioButton radioButtonPaperOrientationLandscape;
        private System.Windows.Forms.CheckBox checkBoxIncludeObjectsOnPaperSpace;
        private System.Windows.Forms.CheckBox checkBoxIncludeObjectsOnModelSpace;
        private System.Windows.Forms.CheckBox checkBoxIncludeHiddenObjects;
    }
}
