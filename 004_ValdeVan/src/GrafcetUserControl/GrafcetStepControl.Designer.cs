namespace GrafcetUserControl
{
    partial class GrafcetStepControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(GrafcetStepControl));
            this.groupBoxType = new System.Windows.Forms.GroupBox();
            this.comboBoxStepType = new StepTypeComboBox();
            this.radioButtonInitial = new System.Windows.Forms.RadioButton();
            this.radioButtonMacroStep = new System.Windows.Forms.RadioButton();
            this.radioButtonMacroEntryStep = new System.Windows.Forms.RadioButton();
            this.radioButtonMacroExitStep = new System.Windows.Forms.RadioButton();
            this.radioButtonEnclosingStep = new System.Windows.Forms.RadioButton();
            this.radioButtonInitialEnclosingStep = new System.Windows.Forms.RadioButton();
            this.radioButtonSimpleStep = new System.Windows.Forms.RadioButton();
            this.pictureBoxInitialEnclosingStep = new System.Windows.Forms.PictureBox();
            this.pictureBoxEnclosingStep = new System.Windows.Forms.PictureBox();
            this.pictureBoxMacroExitStep = new System.Windows.Forms.PictureBox();
            this.pictureBoxMacroEntryStep = new System.Windows.Forms.PictureBox();
            this.pictureBoxMacroStep = new System.Windows.Forms.PictureBox();
            this.pictureBoxInitialStep = new System.Windows.Forms.PictureBox();
            this.pictureBoxSimpleStep = new System.Windows.Forms.PictureBox();
            this.groupBoxName = new System.Windows.Forms.GroupBox();
            this.StepNameTextBox = new System.Windows.Forms.TextBox();
            this.groupBoxIncludedSteps = new System.Windows.Forms.GroupBox();
            this.buttonGetPartGrafcet = new System.Windows.Forms.Button();
            this.PartGrafcetTextBox = new System.Windows.Forms.TextBox();
            this.checkBoxActivationLink = new System.Windows.Forms.CheckBox();
            this.groupBoxPreview = new System.Windows.Forms.GroupBox();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.groupBoxType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInitialEnclosingStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEnclosingStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMacroExitStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMacroEntryStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMacroStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInitialStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSimpleStep)).BeginInit();
            this.groupBoxName.SuspendLayout();
            this.groupBoxIncludedSteps.SuspendLayout();
            this.groupBoxPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxType
            // 
            this.groupBoxType.Controls.Add(this.comboBoxStepType);
            this.groupBoxType.Controls.Add(this.radioButtonInitial);
            this.groupBoxType.Controls.Add(this.radioButtonMacroStep);
            this.groupBoxType.Controls.Add(this.radioButtonMacroEntryStep);
            this.groupBoxType.Controls.Add(this.radioButtonMacroExitStep);
            this.groupBoxType.Controls.Add(this.radioButtonEnclosingStep);
            this.groupBoxType.Controls.Add(this.radioButtonInitialEnclosingStep);
            this.groupBoxType.Controls.Add(this.radioButtonSimpleStep);
            this.groupBoxType.Controls.Add(this.pictureBoxInitialEnclosingStep);
            this.groupBoxType.Controls.Add(this.pictureBoxEnclosingStep);
            this.groupBoxType.Controls.Add(this.pictureBoxMacroExitStep);
            this.groupBoxType.Controls.Add(this.pictureBoxMacroEntryStep);
            this.groupBoxType.Controls.Add(this.pictureBoxMacroStep);
            this.groupBoxType.Controls.Add(this.pictureBoxInitialStep);
            this.groupBoxType.Controls.Add(this.pictureBoxSimpleStep);
            this.groupBoxType.Location = new System.Drawing.Point(3, 83);
            this.groupBoxType.Name = "groupBoxType";
            this.groupBoxType.Size = new System.Drawing.Size(346, 322);
            this.groupBoxType.TabIndex = 2;
            this.groupBoxType.TabStop = false;
            this.groupBoxType.Text = "~Type";
            // 
            // comboBoxStepType
            // 
            this.comboBoxStepType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxStepType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStepType.FormattingEnabled = true;
            this.comboBoxStepType.ItemHeight = 32;
            this.comboBoxStepType.Location = new System.Drawing.Point(13, 17);
            this.comboBoxStepType.Name = "comboBoxStepType";
            this.comboBoxStepType.Size = new System.Drawing.Size(327, 38);
            this.comboBoxStepType.TabIndex = 5;
            this.comboBoxStepType.Visible = false;
            this.comboBoxStepType.SelectedIndexChanged += new System.EventHandler(this.comboBoxStepType_SelectedIndexChanged);
            // 
            // radioButtonInitial
            // 
            this.radioButtonInitial.AutoSize = true;
            this.radioButtonInitial.Location = new System.Drawing.Point(66, 68);
            this.radioButtonInitial.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.radioButtonInitial.Name = "radioButtonInitial";
            this.radioButtonInitial.Size = new System.Drawing.Size(78, 17);
            this.radioButtonInitial.TabIndex = 13;
            this.radioButtonInitial.Text = "~InitialStep";
            this.radioButtonInitial.UseVisualStyleBackColor = true;
            this.radioButtonInitial.CheckedChanged += new System.EventHandler(this.radioButton_Clicked);
            // 
            // radioButtonMacroStep
            // 
            this.radioButtonMacroStep.AutoSize = true;
            this.radioButtonMacroStep.Location = new System.Drawing.Point(66, 110);
            this.radioButtonMacroStep.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.radioButtonMacroStep.Name = "radioButtonMacroStep";
            this.radioButtonMacroStep.Size = new System.Drawing.Size(84, 17);
            this.radioButtonMacroStep.TabIndex = 12;
            this.radioButtonMacroStep.Text = "~MacroStep";
            this.radioButtonMacroStep.UseVisualStyleBackColor = true;
            this.radioButtonMacroStep.CheckedChanged += new System.EventHandler(this.radioButton_Clicked);
            // 
            // radioButtonMacroEntryStep
            // 
            this.radioButtonMacroEntryStep.AutoSize = true;
            this.radioButtonMacroEntryStep.Location = new System.Drawing.Point(66, 152);
            this.radioButtonMacroEntryStep.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.radioButtonMacroEntryStep.Name = "radioButtonMacroEntryStep";
            this.radioButtonMacroEntryStep.Size = new System.Drawing.Size(108, 17);
            this.radioButtonMacroEntryStep.TabIndex = 11;
            this.radioButtonMacroEntryStep.Text = "~MacroEntryStep";
            this.radioButtonMacroEntryStep.UseVisualStyleBackColor = true;
            this.radioButtonMacroEntryStep.CheckedChanged += new System.EventHandler(this.radioButton_Clicked);
            // 
            // radioButtonMacroExitStep
            // 
            this.radioButtonMacroExitStep.AutoSize = true;
            this.radioButtonMacroExitStep.Location = new System.Drawing.Point(66, 194);
            this.radioButtonMacroExitStep.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.radioButtonMacroExitStep.Name = "radioButtonMacroExitStep";
            this.radioButtonMacroExitStep.Size = new System.Drawing.Size(101, 17);
            this.radioButtonMacroExitStep.TabIndex = 10;
            this.radioButtonMacroExitStep.Text = "~MacroExitStep";
            this.radioButtonMacroExitStep.UseVisualStyleBackColor = true;
            this.radioButtonMacroExitStep.CheckedChanged += new System.EventHandler(this.radioButton_Clicked);
            // 
            // radioButtonEnclosingStep
            // 
            this.radioButtonEnclosingStep.AutoSize = true;
            this.radioButtonEnclosingStep.Location = new System.Drawing.Point(66, 236);
            this.radioButtonEnclosingStep.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.radioButtonEnclosingStep.Name = "radioButtonEnclosingStep";
            this.radioButtonEnclosingStep.Size = new System.Drawing.Size(100, 17);
            this.radioButtonEnclosingStep.TabIndex = 9;
            this.radioButtonEnclosingStep.Text = "~EnclosingStep";
            this.radioButtonEnclosingStep.UseVisualStyleBackColor = true;
            this.radioButtonEnclosingStep.CheckedChanged += new System.EventHandler(this.radioButton_Clicked);
            // 
            // radioButtonInitialEnclosingStep
            // 
            this.radioButtonInitialEnclosingStep.AutoSize = true;
            this.radioButtonInitialEnclosingStep.Location = new System.Drawing.Point(66, 278);
            this.radioButtonInitialEnclosingStep.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.radioButtonInitialEnclosingStep.Name = "radioButtonInitialEnclosingStep";
            this.radioButtonInitialEnclosingStep.Size = new System.Drawing.Size(124, 17);
            this.radioButtonInitialEnclosingStep.TabIndex = 8;
            this.radioButtonInitialEnclosingStep.Text = "~InitialEnclosingStep";
            this.radioButtonInitialEnclosingStep.UseVisualStyleBackColor = true;
            this.radioButtonInitialEnclosingStep.CheckedChanged += new System.EventHandler(this.radioButton_Clicked);
            // 
            // radioButtonSimpleStep
            // 
            this.radioButtonSimpleStep.AutoSize = true;
            this.radioButtonSimpleStep.Checked = true;
            this.radioButtonSimpleStep.Location = new System.Drawing.Point(66, 27);
            this.radioButtonSimpleStep.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.radioButtonSimpleStep.Name = "radioButtonSimpleStep";
            this.radioButtonSimpleStep.Size = new System.Drawing.Size(85, 17);
            this.radioButtonSimpleStep.TabIndex = 7;
            this.radioButtonSimpleStep.TabStop = true;
            this.radioButtonSimpleStep.Text = "~SimpleStep";
            this.radioButtonSimpleStep.UseVisualStyleBackColor = true;
            this.radioButtonSimpleStep.CheckedChanged += new System.EventHandler(this.radioButton_Clicked);
            // 
            // pictureBoxInitialEnclosingStep
            // 
            this.pictureBoxInitialEnclosingStep.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxInitialEnclosingStep.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxInitialEnclosingStep.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxInitialEnclosingStep.Image")));
            this.pictureBoxInitialEnclosingStep.Location = new System.Drawing.Point(13, 268);
            this.pictureBoxInitialEnclosingStep.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.pictureBoxInitialEnclosingStep.Name = "pictureBoxInitialEnclosingStep";
            this.pictureBoxInitialEnclosingStep.Size = new System.Drawing.Size(35, 36);
            this.pictureBoxInitialEnclosingStep.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxInitialEnclosingStep.TabIndex = 6;
            this.pictureBoxInitialEnclosingStep.TabStop = false;
            this.pictureBoxInitialEnclosingStep.Click += new System.EventHandler(this.pictureBox_Clicked);
            // 
            // pictureBoxEnclosingStep
            // 
            this.pictureBoxEnclosingStep.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxEnclosingStep.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxEnclosingStep.Image")));
            this.pictureBoxEnclosingStep.Location = new System.Drawing.Point(13, 226);
            this.pictureBoxEnclosingStep.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.pictureBoxEnclosingStep.Name = "pictureBoxEnclosingStep";
            this.pictureBoxEnclosingStep.Size = new System.Drawing.Size(35, 36);
            this.pictureBoxEnclosingStep.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxEnclosingStep.TabIndex = 5;
            this.pictureBoxEnclosingStep.TabStop = false;
            this.pictureBoxEnclosingStep.Click += new System.EventHandler(this.pictureBox_Clicked);
            // 
            // pictureBoxMacroExitStep
            // 
            this.pictureBoxMacroExitStep.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxMacroExitStep.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxMacroExitStep.Image")));
            this.pictureBoxMacroExitStep.Location = new System.Drawing.Point(13, 184);
            this.pictureBoxMacroExitStep.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.pictureBoxMacroExitStep.Name = "pictureBoxMacroExitStep";
            this.pictureBoxMacroExitStep.Size = new System.Drawing.Size(35, 36);
            this.pictureBoxMacroExitStep.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxMacroExitStep.TabIndex = 4;
            this.pictureBoxMacroExitStep.TabStop = false;
            this.pictureBoxMacroExitStep.Click += new System.EventHandler(this.pictureBox_Clicked);
            // 
            // pictureBoxMacroEntryStep
            // 
            this.pictureBoxMacroEntryStep.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxMacroEntryStep.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxMacroEntryStep.Image")));
            this.pictureBoxMacroEntryStep.Location = new System.Drawing.Point(13, 142);
            this.pictureBoxMacroEntryStep.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.pictureBoxMacroEntryStep.Name = "pictureBoxMacroEntryStep";
            this.pictureBoxMacroEntryStep.Size = new System.Drawing.Size(35, 36);
            this.pictureBoxMacroEntryStep.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxMacroEntryStep.TabIndex = 3;
            this.pictureBoxMacroEntryStep.TabStop = false;
            this.pictureBoxMacroEntryStep.Click += new System.EventHandler(this.pictureBox_Clicked);
            // 
            // pictureBoxMacroStep
            // 
            this.pictureBoxMacroStep.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxMacroStep.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxMacroStep.Image")));
            this.pictureBoxMacroStep.Location = new System.Drawing.Point(13, 100);
            this.pictureBoxMacroStep.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.pictureBoxMacroStep.Name = "pictureBoxMacroStep";
            this.pictureBoxMacroStep.Size = new System.Drawing.Size(35, 36);
            this.pictureBoxMacroStep.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxMacroStep.TabIndex = 2;
            this.pictureBoxMacroStep.TabStop = false;
            this.pictureBoxMacroStep.Click += new System.EventHandler(this.pictureBox_Clicked);
            // 
            // pictureBoxInitialStep
            // 
            this.pictureBoxInitialStep.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxInitialStep.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxInitialStep.Image")));
            this.pictureBoxInitialStep.Location = new System.Drawing.Point(13, 58);
            this.pictureBoxInitialStep.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.pictureBoxInitialStep.Name = "pictureBoxInitialStep";
            this.pictureBoxInitialStep.Size = new System.Drawing.Size(35, 36);
            this.pictureBoxInitialStep.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxInitialStep.TabIndex = 1;
            this.pictureBoxInitialStep.TabStop = false;
            this.pictureBoxInitialStep.Click += new System.EventHandler(this.pictureBox_Clicked);
            // 
            // pictureBoxSimpleStep
            // 
            this.pictureBoxSimpleStep.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxSimpleStep.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxSimpleStep.Image")));
            this.pictureBoxSimpleStep.Location = new System.Drawing.Point(13, 17);
            this.pictureBoxSimpleStep.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.pictureBoxSimpleStep.Name = "pictureBoxSimpleStep";
            this.pictureBoxSimpleStep.Size = new System.Drawing.Size(35, 36);
            this.pictureBoxSimpleStep.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxSimpleStep.TabIndex = 0;
            this.pictureBoxSimpleStep.TabStop = false;
            this.pictureBoxSimpleStep.Click += new System.EventHandler(this.pictureBox_Clicked);
            // 
            // groupBoxName
            // 
            this.groupBoxName.Controls.Add(this.StepNameTextBox);
            this.groupBoxName.Location = new System.Drawing.Point(3, 3);
            this.groupBoxName.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.groupBoxName.Name = "groupBoxName";
            this.groupBoxName.Size = new System.Drawing.Size(346, 51);
            this.groupBoxName.TabIndex = 0;
            this.groupBoxName.TabStop = false;
            this.groupBoxName.Text = "~Name";
            // 
            // StepNameTextBox
            // 
            this.StepNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.StepNameTextBox.Location = new System.Drawing.Point(13, 19);
            this.StepNameTextBox.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.StepNameTextBox.Name = "StepNameTextBox";
            this.StepNameTextBox.Size = new System.Drawing.Size(320, 20);
            this.StepNameTextBox.TabIndex = 0;
            this.StepNameTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // groupBoxIncludedSteps
            // 
            this.groupBoxIncludedSteps.Controls.Add(this.buttonGetPartGrafcet);
            this.groupBoxIncludedSteps.Controls.Add(this.PartGrafcetTextBox);
            this.groupBoxIncludedSteps.Location = new System.Drawing.Point(3, 411);
            this.groupBoxIncludedSteps.Name = "groupBoxIncludedSteps";
            this.groupBoxIncludedSteps.Size = new System.Drawing.Size(346, 51);
            this.groupBoxIncludedSteps.TabIndex = 3;
            this.groupBoxIncludedSteps.TabStop = false;
            this.groupBoxIncludedSteps.Text = "~IncludedPartGrafcets";
            this.groupBoxIncludedSteps.Visible = false;
            // 
            // buttonGetPartGrafcet
            // 
            this.buttonGetPartGrafcet.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonGetPartGrafcet.Location = new System.Drawing.Point(205, 16);
            this.buttonGetPartGrafcet.Name = "buttonGetPartGrafcet";
            this.buttonGetPartGrafcet.Size = new System.Drawing.Size(135, 24);
            this.buttonGetPartGrafcet.TabIndex = 1;
            this.buttonGetPartGrafcet.Text = "~PartGrafcet";
            this.buttonGetPartGrafcet.UseVisualStyleBackColor = true;
            this.buttonGetPartGrafcet.Click += new System.EventHandler(this.ButtonGetPartGrafcet_Click);
            // 
            // PartGrafcetTextBox
            // 
            this.PartGrafcetTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.PartGrafcetTextBox.Location = new System.Drawing.Point(13, 19);
            this.PartGrafcetTextBox.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.PartGrafcetTextBox.Name = "PartGrafcetTextBox";
            this.PartGrafcetTextBox.Size = new System.Drawing.Size(179, 20);
            this.PartGrafcetTextBox.TabIndex = 0;
            this.PartGrafcetTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // checkBoxActivationLink
            // 
            this.checkBoxActivationLink.AutoSize = true;
            this.checkBoxActivationLink.Location = new System.Drawing.Point(16, 60);
            this.checkBoxActivationLink.Name = "checkBoxActivationLink";
            this.checkBoxActivationLink.Size = new System.Drawing.Size(100, 17);
            this.checkBoxActivationLink.TabIndex = 1;
            this.checkBoxActivationLink.Text = "~ActivationLink";
            this.checkBoxActivationLink.UseVisualStyleBackColor = true;
            this.checkBoxActivationLink.CheckedChanged += new System.EventHandler(this.checkBoxActivationLink_CheckedChanged);
            // 
            // groupBoxPreview
            // 
            this.groupBoxPreview.Controls.Add(this.pictureBoxPreview);
            this.groupBoxPreview.Location = new System.Drawing.Point(355, 3);
            this.groupBoxPreview.Name = "groupBoxPreview";
            this.groupBoxPreview.Size = new System.Drawing.Size(289, 226);
            this.groupBoxPreview.TabIndex = 4;
            this.groupBoxPreview.TabStop = false;
            this.groupBoxPreview.Text = "~Preview";
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxPreview.Location = new System.Drawing.Point(39, 30);
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size(211, 167);
            this.pictureBoxPreview.TabIndex = 0;
            this.pictureBoxPreview.TabStop = false;
            // 
            // GrafcetStepControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBoxPreview);
            this.Controls.Add(this.checkBoxActivationLink);
            this.Controls.Add(this.groupBoxIncludedSteps);
            this.Controls.Add(this.groupBoxName);
            this.Controls.Add(this.groupBoxType);
            this.Name = "_c296_";
            this.Size = new System.Drawing.Size(651, 465);
            this.Load += new System.EventHandler(this.UserControl_Load);
            this.groupBoxType.ResumeLayout(false);
            this.groupBoxType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInitialEnclosingStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEnclosingStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMacroExitStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMacroEntryStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMacroStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInitialStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSimpleStep)).EndInit();
            this.groupBoxName.ResumeLayout(false);
            this.groupBoxName.PerformLayout();
            this.groupBoxIncludedSteps.ResumeLayout(false);
            this.groupBoxIncludedSteps.PerformLayout();
            this.groupBoxPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxType;
        private System.Windows.Forms.PictureBox pictureBoxInitialEnclosingStep;
        private System.Windows.Forms.PictureBox pictureBoxEnclosingStep;
        private System.Windows.Forms.PictureBox pictureBoxMacroExitStep;
        private System.Windows.Forms.PictureBox pictureBoxMacroEntryStep;
        private System.Windows.Forms.PictureBox pictureBoxMacroStep;
        private System.Windows.Forms.PictureBox pictureBoxInitialStep;
        private System.Windows.Forms.PictureBox pictureBoxSimpleStep;
        private System.Windows.Forms.RadioButton radioButtonMacroStep;
        private System.Windows.Forms.RadioButton radioButtonMacroEntryStep;
        private System.Windows.Forms.RadioButton radioButtonMacroExitStep;
        private System.Windows.Forms.RadioButton radioButtonEnclosingStep;
        private System.Windows.Forms.RadioButton radioButtonInitialEnclosingStep;
        private System.Windows.Forms.RadioButton radioButtonSimpleStep;
        private System.Windows.Forms.GroupBox groupBoxName;
        private System.Windows.Forms.TextBox StepNameTextBox;
        private System.Windows.Forms.GroupBox groupBoxIncludedSteps;
        private System.Windows.Forms.Button buttonGetPartGrafcet;
        private System.Windows.Forms.TextBox PartGrafcetTextBox;
        private System.Windows.Forms.CheckBox checkBoxActivationLink;
        private System.Windows.Forms.GroupBox groupBoxPreview;
        private System.Windows.Forms.PictureBox pictureBoxPreview;
        private System.Windows.Forms.RadioButton radioButtonInitial;
        private StepTypeComboBox comboBoxStepType;
    }
}
