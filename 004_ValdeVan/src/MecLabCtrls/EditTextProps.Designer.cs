namespace MecLabCtrls
{
    partial class EditTextProps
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
            this.buttonHelp = new System.Windows.Forms.Button();
            this.ButtonApply = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxTextFrameType = new System.Windows.Forms.ComboBox();
            this.checkBoxFrameText = new System.Windows.Forms.CheckBox();
            this.buttonColor = new System.Windows.Forms.Button();
            this.buttonFont = new System.Windows.Forms.Button();
            this.richTextBoxText = new System.Windows.Forms.RichTextBox();
            this.groupBoxAlignment = new System.Windows.Forms.GroupBox();
            this.radioButtonAlignCenterH = new System.Windows.Forms.RadioButton();
            this.radioButtonAlignRight = new System.Windows.Forms.RadioButton();
            this.radioButtonAlignLeft = new System.Windows.Forms.RadioButton();
            this.groupBoxVertAlign = new System.Windows.Forms.GroupBox();
            this.radioButtonAlignTop = new System.Windows.Forms.RadioButton();
            this.radioButtonAlignBottom = new System.Windows.Forms.RadioButton();
            this.radioButtonAlignCenterV = new System.Windows.Forms.RadioButton();
            this.groupBoxHorizAlign = new System.Windows.Forms.GroupBox();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.groupBox1.SuspendLayout();
            this.groupBoxAlignment.SuspendLayout();
            this.groupBoxVertAlign.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(268, 250);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 4;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // ButtonApply
            // 
            this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonApply.Location = new System.Drawing.Point(172, 250);
            this.ButtonApply.Name = "ButtonApply";
            this.ButtonApply.Size = new System.Drawing.Size(90, 23);
            this.ButtonApply.TabIndex = 3;
            this.ButtonApply.Text = "~ButtonApply";
            this.ButtonApply.UseVisualStyleBackColor = true;
            this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(91, 250);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 2;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(10, 250);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 1;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxTextFrameType);
            this.groupBox1.Controls.Add(this.checkBoxFrameText);
            this.groupBox1.Controls.Add(this.buttonColor);
            this.groupBox1.Controls.Add(this.buttonFont);
            this.groupBox1.Location = new System.Drawing.Point(138, 126);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(205, 109);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~TextAttributes";
            // 
            // comboBoxTextFrameType
            // 
            this.comboBoxTextFrameType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTextFrameType.FormattingEnabled = true;
            this.comboBoxTextFrameType.Location = new System.Drawing.Point(31, 79);
            this.comboBoxTextFrameType.Name = "comboBoxTextFrameType";
            this.comboBoxTextFrameType.Size = new System.Drawing.Size(168, 21);
            this.comboBoxTextFrameType.TabIndex = 3;
            // 
            // checkBoxFrameText
            // 
            this.checkBoxFrameText.AutoSize = true;
            this.checkBoxFrameText.Location = new System.Drawing.Point(6, 56);
            this.checkBoxFrameText.Name = "checkBoxFrameText";
            this.checkBoxFrameText.Size = new System.Drawing.Size(114, 17);
            this.checkBoxFrameText.TabIndex = 2;
            this.checkBoxFrameText.Text = "~OptionFrameText";
            this.checkBoxFrameText.UseVisualStyleBackColor = true;
            this.checkBoxFrameText.CheckedChanged += new System.EventHandler(this.checkBoxFrameText_CheckedChanged);
            // 
            // buttonColor
            // 
            this.buttonColor.Location = new System.Drawing.Point(111, 23);
            this.buttonColor.Name = "buttonColor";
            this.buttonColor.Size = new System.Drawing.Size(88, 23);
            this.buttonColor.TabIndex = 1;
            this.buttonColor.Text = "~ButtonColor";
            this.buttonColor.UseVisualStyleBackColor = true;
            this.buttonColor.Click += new System.EventHandler(this.buttonColor_Click);
            // 
            // buttonFont
            // 
            this.buttonFont.Location = new System.Drawing.Point(6, 23);
            this.buttonFont.Name = "buttonFont";
            this.buttonFont.Size = new System.Drawing.Size(99, 23);
            this.buttonFont.TabIndex = 0;
            this.buttonFont.Text = "~ButtonFont";
            this.buttonFont.UseVisualStyleBackColor = true;
            this.buttonFont.Click += new System.EventHandler(this.buttonFont_Click);
            // 
            // richTextBoxText
            // 
            this.richTextBoxText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxText.Location = new System.Drawing.Point(12, 12);
            this.richTextBoxText.Name = "richTextBoxText";
            this.richTextBoxText.Size = new System.Drawing.Size(331, 108);
            this.richTextBoxText.TabIndex = 0;
            this.richTextBoxText.Text = "";
            this.richTextBoxText.WordWrap = false;
            // 
            // groupBoxAlignment
            // 
            this.groupBoxAlignment.Controls.Add(this.radioButtonAlignCenterH);
            this.groupBoxAlignment.Controls.Add(this.radioButtonAlignRight);
            this.groupBoxAlignment.Controls.Add(this.radioButtonAlignLeft);
            this.groupBoxAlignment.Controls.Add(this.groupBoxVertAlign);
            this.groupBoxAlignment.Controls.Add(this.groupBoxHorizAlign);
            this.groupBoxAlignment.Location = new System.Drawing.Point(12, 126);
            this.groupBoxAlignment.Name = "groupBoxAlignment";
            this.groupBoxAlignment.Size = new System.Drawing.Size(120, 109);
            this.groupBoxAlignment.TabIndex = 5;
            this.groupBoxAlignment.TabStop = false;
            this.groupBoxAlignment.Text = "~TextAlignment";
            // 
            // radioButtonAlignCenterH
            // 
            this.radioButtonAlignCenterH.AutoSize = true;
            this.radioButtonAlignCenterH.Location = new System.Drawing.Point(6, 49);
            this.radioButtonAlignCenterH.Name = "radioButtonAlignCenterH";
            this.radioButtonAlignCenterH.Size = new System.Drawing.Size(156, 17);
            this.radioButtonAlignCenterH.TabIndex = 4;
            this.radioButtonAlignCenterH.TabStop = true;
            this.radioButtonAlignCenterH.Text = "~CenterAlignmentHorizontal";
            this.radioButtonAlignCenterH.UseVisualStyleBackColor = true;
            // 
            // radioButtonAlignRight
            // 
            this.radioButtonAlignRight.AutoSize = true;
            this.radioButtonAlignRight.Location = new System.Drawing.Point(6, 75);
            this.radioButtonAlignRight.Name = "radioButtonAlignRight";
            this.radioButtonAlignRight.Size = new System.Drawing.Size(103, 17);
            this.radioButtonAlignRight.TabIndex = 5;
            this.radioButtonAlignRight.TabStop = true;
            this.radioButtonAlignRight.Text = "~RightAlignment";
            this.radioButtonAlignRight.UseVisualStyleBackColor = true;
            // 
            // radioButtonAlignLeft
            // 
            this.radioButtonAlignLeft.AutoSize = true;
            this.radioButtonAlignLeft.Location = new System.Drawing.Point(6, 23);
            this.radioButtonAlignLeft.Name = "radioButtonAlignLeft";
            this.radioButtonAlignLeft.Size = new System.Drawing.Size(96, 17);
            this.radioButtonAlignLeft.TabIndex = 3;
            this.radioButtonAlignLeft.TabStop = true;
            this.radioButtonAlignLeft.Text = "~LeftAlignment";
            this.radioButtonAlignLeft.UseVisualStyleBackColor = true;
            // 
            // groupBoxVertAlign
            // 
            this.groupBoxVertAlign.Controls.Add(this.radioButtonAlignTop);
            this.groupBoxVertAlign.Controls.Add(this.radioButtonAlignBottom);
            this.groupBoxVertAlign.Controls.Add(this.radioButtonAlignCenterV);
            this.groupBoxVertAlign.Location = new System.Drawing.Point(112, 14);
            this.groupBoxVertAlign.Name = "groupBoxVertAlign";
            this.groupBoxVertAlign.Size = new System.Drawing.Size(20, 95);
            this.groupBoxVertAlign.TabIndex = 1;
            this.groupBoxVertAlign.TabStop = false;
            this.groupBoxVertAlign.Text = "~VerticalAlignment";
            this.groupBoxVertAlign.Visible = false;
            // 
            // radioButtonAlignTop
            // 
            this.radioButtonAlignTop.AutoSize = true;
            this.radioButtonAlignTop.Location = new System.Drawing.Point(6, 19);
            this.radioButtonAlignTop.Name = "radioButtonAlignTop";
            this.radioButtonAlignTop.Size = new System.Drawing.Size(97, 17);
            this.radioButtonAlignTop.TabIndex = 0;
            this.radioButtonAlignTop.TabStop = true;
            this.radioButtonAlignTop.Text = "~TopAlignment";
            this.radioButtonAlignTop.UseVisualStyleBackColor = true;
            // 
            // radioButtonAlignBottom
            // 
            this.radioButtonAlignBottom.AutoSize = true;
            this.radioButtonAlignBottom.Location = new System.Drawing.Point(6, 71);
            this.radioButtonAlignBottom.Name = "radioButtonAlignBottom";
            this.radioButtonAlignBottom.Size = new System.Drawing.Size(111, 17);
            this.radioButtonAlignBottom.TabIndex = 2;
            this.radioButtonAlignBottom.TabStop = true;
            this.radioButtonAlignBottom.Text = "~BottomAlignment";
            this.radioButtonAlignBottom.UseVisualStyleBackColor = true;
            // 
            // radioButtonAlignCenterV
            // 
            this.radioButtonAlignCenterV.AutoSize = true;
            this.radioButtonAlignCenterV.Location = new System.Drawing.Point(6, 45);
            this.radioButtonAlignCenterV.Name = "radioButtonAlignCenterV";
            this.radioButtonAlignCenterV.Size = new System.Drawing.Size(144, 17);
            this.radioButtonAlignCenterV.TabIndex = 1;
            this.radioButtonAlignCenterV.TabStop = true;
            this.radioButtonAlignCenterV.Text = "~CenterAlignmentVertical";
            this.radioButtonAlignCenterV.UseVisualStyleBackColor = true;
            // 
            // groupBoxHorizAlign
            // 
            this.groupBoxHorizAlign.Location = new System.Drawing.Point(95, 18);
            this.groupBoxHorizAlign.Name = "groupBoxHorizAlign";
            this.groupBoxHorizAlign.Size = new System.Drawing.Size(10, 95);
            this.groupBoxHorizAlign.TabIndex = 0;
            this.groupBoxHorizAlign.TabStop = false;
            this.groupBoxHorizAlign.Text = "~HorizontalAlignment";
            this.groupBoxHorizAlign.Visible = false;
            // 
            // EditTextProps
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(355, 285);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.richTextBoxText);
            this.Controls.Add(this.groupBoxAlignment);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.ButtonApply);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditTextProps";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~LabelTextObject";
            this.Load += new System.EventHandler(this.EditTextProps_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxAlignment.ResumeLayout(false);
            this.groupBoxAlignment.PerformLayout();
            this.groupBoxVertAlign.ResumeLayout(false);
            this.groupBoxVertAlign.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        public System.Windows.Forms.Button buttonHelp;
        public System.Windows.Forms.Button ButtonApply;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBoxTextFrameType;
        private System.Windows.Forms.CheckBox checkBoxFrameText;
        private System.Windows.Forms.Button buttonColor;
        private System.Windows.Forms.Button buttonFont;
        private System.Windows.Forms.RichTextBox richTextBoxText;
        private System.Windows.Forms.GroupBox groupBoxAlignment;
        private System.Windows.Forms.GroupBox groupBoxVertAlign;
        private System.Windows.Forms.RadioButton radioButtonAlignTop;
        private System.Windows.Forms.RadioButton radioButtonAlignBottom;
        private System.Windows.Forms.RadioButton radioButtonAlignCenterV;
        private System.Windows.Forms.GroupBox groupBoxHorizAlign;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.RadioButton radioButtonAlignCenterH;
        private System.Windows.Forms.RadioButton radioButtonAlignRight;
        private System.Windows.Forms.RadioButton radioButtonAlignLeft;
    }
}
