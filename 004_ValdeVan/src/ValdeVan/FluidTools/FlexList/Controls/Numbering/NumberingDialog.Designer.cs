using ValdeVan.FluidTools.FlexList.Base.Numbering;
namespace ValdeVan.FluidTools.FlexList.Controls.Numbering
{
    partial class NumberingDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.RadioButton radioButtonAlphabetic;
        private System.Windows.Forms.RadioButton radioButtonNumeric;
        private System.Windows.Forms.GroupBox groupBoxAlphabetic;
        private System.Windows.Forms.GroupBox groupBoxNumeric;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxPreviewAlphabeticNumbering;
        private System.Windows.Forms.GroupBox groupBoxPostfix;
        private System.Windows.Forms.TextBox textBoxPostfix;
        private System.Windows.Forms.GroupBox groupBoxStartNumber;
        private System.Windows.Forms.NumericUpDown numericUpDownStartNumber;
        private System.Windows.Forms.GroupBox groupBoxPrefix;
        private System.Windows.Forms.TextBox textBoxPrefix;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxPreviewNumeric;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDownLeadingZero;
        private System.Windows.Forms.CheckBox checkBoxLeadingZero;
        private System.Windows.Forms.NumericUpDown numericUpDownStepWidth;
        private System.Windows.Forms.Label labelStepWidth;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.radioButtonAlphabetic = new System.Windows.Forms.RadioButton();
            this.radioButtonNumeric = new System.Windows.Forms.RadioButton();
            this.groupBoxAlphabetic = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxPreviewAlphabeticNumbering = new System.Windows.Forms.TextBox();
            this.groupBoxNumeric = new System.Windows.Forms.GroupBox();
            this.labelStepWidth = new System.Windows.Forms.Label();
            this.numericUpDownStepWidth = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDownLeadingZero = new System.Windows.Forms.NumericUpDown();
            this.checkBoxLeadingZero = new System.Windows.Forms.CheckBox();
            this.groupBoxPostfix = new System.Windows.Forms.GroupBox();
            this.textBoxPostfix = new System.Windows.Forms.TextBox();
            this.groupBoxStartNumber = new System.Windows.Forms.GroupBox();
            this.numericUpDownStartNumber = new System.Windows.Forms.NumericUpDown();
            this.groupBoxPrefix = new System.Windows.Forms.GroupBox();
            this.textBoxPrefix = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxPreviewNumeric = new System.Windows.Forms.TextBox();
            this.groupBoxAlphabetic.SuspendLayout();
            this.groupBoxNumeric.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStepWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLeadingZero)).BeginInit();
            this.groupBoxPostfix.SuspendLayout();
            this.groupBoxStartNumber.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartNumber)).BeginInit();
            this.groupBoxPrefix.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(359, 262);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 6;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(278, 262);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "~ButtonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(197, 262);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "~ButtonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // radioButtonAlphabetic
            // 
            this.radioButtonAlphabetic.AutoSize = true;
            this.radioButtonAlphabetic.Location = new System.Drawing.Point(21, 188);
            this.radioButtonAlphabetic.Name = "radioButtonAlphabetic";
            this.radioButtonAlphabetic.Size = new System.Drawing.Size(109, 17);
            this.radioButtonAlphabetic.TabIndex = 7;
            this.radioButtonAlphabetic.TabStop = true;
            this.radioButtonAlphabetic.Text = "~ModeAlphabetic";
            this.radioButtonAlphabetic.UseVisualStyleBackColor = true;
            // 
            // radioButtonNumeric
            // 
            this.radioButtonNumeric.AutoSize = true;
            this.radioButtonNumeric.Location = new System.Drawing.Point(21, 9);
            this.radioButtonNumeric.Name = "radioButtonNumeric";
            this.radioButtonNumeric.Size = new System.Drawing.Size(96, 17);
            this.radioButtonNumeric.TabIndex = 8;
            this.radioButtonNumeric.TabStop = true;
            this.radioButtonNumeric.Text = "~ModeNumber";
            this.radioButtonNumeric.UseVisualStyleBackColor = true;
            this.radioButtonNumeric.CheckedChanged += new System.EventHandler(this.radioButtonNumeric_CheckedChanged);
            // 
            // groupBoxAlphabetic
            // 
            this.groupBoxAlphabetic.Controls.Add(this.label1);
            this.groupBoxAlphabetic.Controls.Add(this.textBoxPreviewAlphabeticNumbering);
            this.groupBoxAlphabetic.Location = new System.Drawing.Point(12, 189);
            this.groupBoxAlphabetic.Name = "groupBoxAlphabetic";
            this.groupBoxAlphabetic.Size = new System.Drawing.Size(422, 59);
            this.groupBoxAlphabetic.TabIndex = 9;
            this.groupBoxAlphabetic.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "~LabelPreview";
            // 
            // textBoxPreviewAlphabeticNumbering
            // 
            this.textBoxPreviewAlphabeticNumbering.Location = new System.Drawing.Point(125, 29);
            this.textBoxPreviewAlphabeticNumbering.Name = "textBoxPreviewAlphabeticNumbering";
            this.textBoxPreviewAlphabeticNumbering.ReadOnly = true;
            this.textBoxPreviewAlphabeticNumbering.Size = new System.Drawing.Size(289, 20);
            this.textBoxPreviewAlphabeticNumbering.TabIndex = 11;
            this.textBoxPreviewAlphabeticNumbering.Text = "A, B, C, D, E ...";
            // 
            // groupBoxNumeric
            // 
            this.groupBoxNumeric.Controls.Add(this.labelStepWidth);
            this.groupBoxNumeric.Controls.Add(this.numericUpDownStepWidth);
            this.groupBoxNumeric.Controls.Add(this.label3);
            this.groupBoxNumeric.Controls.Add(this.numericUpDownLeadingZero);
            this.groupBoxNumeric.Controls.Add(this.checkBoxLeadingZero);
            this.groupBoxNumeric.Controls.Add(this.groupBoxPostfix);
            this.groupBoxNumeric.Controls.Add(this.groupBoxStartNumber);
            this.groupBoxNumeric.Controls.Add(this.groupBoxPrefix);
            this.groupBoxNumeric.Controls.Add(this.label2);
            this.groupBoxNumeric.Controls.Add(this.textBoxPreviewNumeric);
            this.groupBoxNumeric.Location = new System.Drawing.Point(12, 12);
            this.groupBoxNumeric.Name = "groupBoxNumeric";
            this.groupBoxNumeric.Size = new System.Drawing.Size(422, 171);
            this.groupBoxNumeric.TabIndex = 10;
            this.groupBoxNumeric.TabStop = false;
            // 
            // labelStepWidth
            // 
            this.labelStepWidth.AutoSize = true;
            this.labelStepWidth.Location = new System.Drawing.Point(81, 78);
            this.labelStepWidth.Name = "labelStepWidth";
            this.labelStepWidth.Size = new System.Drawing.Size(90, 13);
            this.labelStepWidth.TabIndex = 23;
            this.labelStepWidth.Text = "~LabelStepWidth";
            // 
            // numericUpDownStepWidth
            // 
            this.numericUpDownStepWidth.Location = new System.Drawing.Point(222, 76);
            this.numericUpDownStepWidth.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownStepWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownStepWidth.Name = "numericUpDownStepWidth";
            this.numericUpDownStepWidth.Size = new System.Drawing.Size(49, 20);
            this.numericUpDownStepWidth.TabIndex = 21;
            this.numericUpDownStepWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownStepWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownStepWidth.ValueChanged += new System.EventHandler(this.numericUpDownStepWidth_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(277, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "~NumberDigits";
            // 
            // numericUpDownLeadingZero
            // 
            this.numericUpDownLeadingZero.Enabled = false;
            this.numericUpDownLeadingZero.Location = new System.Drawing.Point(222, 102);
            this.numericUpDownLeadingZero.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericUpDownLeadingZero.Name = "numericUpDownLeadingZero";
            this.numericUpDownLeadingZero.Size = new System.Drawing.Size(49, 20);
            this.numericUpDownLeadingZero.TabIndex = 19;
            this.numericUpDownLeadingZero.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownLeadingZero.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDownLeadingZero.ValueChanged += new System.EventHandler(this.numericUpDownLeadingZero_ValueChanged);
            // 
            // checkBoxLeadingZero
            // 
            this.checkBoxLeadingZero.AutoSize = true;
            this.checkBoxLeadingZero.Location = new System.Drawing.Point(61, 103);
            this.checkBoxLeadingZero.Name = "checkBoxLeadingZero";
            this.checkBoxLeadingZero.Size = new System.Drawing.Size(146, 17);
            this.checkBoxLeadingZero.TabIndex = 18;
            this.checkBoxLeadingZero.Text = "~NumberOfLeadingZeros";
            this.checkBoxLeadingZero.UseVisualStyleBackColor = true;
            this.checkBoxLeadingZero.CheckedChanged += new System.EventHandler(this.checkBoxLeadingZero_CheckedChanged);
            // 
            // groupBoxPostfix
            // 
            this.groupBoxPostfix.Controls.Add(this.textBoxPostfix);
            this.groupBoxPostfix.Location = new System.Drawing.Point(283, 23);
            this.groupBoxPostfix.Name = "groupBoxPostfix";
            this.groupBoxPostfix.Size = new System.Drawing.Size(131, 47);
            this.groupBoxPostfix.TabIndex = 17;
            this.groupBoxPostfix.TabStop = false;
            this.groupBoxPostfix.Text = "~LabelPostfix";
            // 
            // textBoxPostfix
            // 
            this.textBoxPostfix.Location = new System.Drawing.Point(6, 19);
            this.textBoxPostfix.MaxLength = 20;
            this.textBoxPostfix.Name = "textBoxPostfix";
            this.textBoxPostfix.Size = new System.Drawing.Size(119, 20);
            this.textBoxPostfix.TabIndex = 0;
            this.textBoxPostfix.TextChanged += new System.EventHandler(this.textBoxPostfix_TextChanged);
            // 
            // groupBoxStartNumber
            // 
            this.groupBoxStartNumber.Controls.Add(this.numericUpDownStartNumber);
            this.groupBoxStartNumber.Location = new System.Drawing.Point(146, 23);
            this.groupBoxStartNumber.Name = "groupBoxStartNumber";
            this.groupBoxStartNumber.Size = new System.Drawing.Size(131, 47);
            this.groupBoxStartNumber.TabIndex = 16;
            this.groupBoxStartNumber.TabStop = false;
            this.groupBoxStartNumber.Text = "~LabelStartNumber";
            // 
            // numericUpDownStartNumber
            // 
            this.numericUpDownStartNumber.Location = new System.Drawing.Point(6, 19);
            this.numericUpDownStartNumber.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownStartNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownStartNumber.Name = "numericUpDownStartNumber";
            this.numericUpDownStartNumber.Size = new System.Drawing.Size(119, 20);
            this.numericUpDownStartNumber.TabIndex = 18;
            this.numericUpDownStartNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownStartNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownStartNumber.ValueChanged += new System.EventHandler(this.numericUpDownStartNumber_ValueChanged);
            // 
            // groupBoxPrefix
            // 
            this.groupBoxPrefix.Controls.Add(this.textBoxPrefix);
            this.groupBoxPrefix.Location = new System.Drawing.Point(9, 23);
            this.groupBoxPrefix.Name = "groupBoxPrefix";
            this.groupBoxPrefix.Size = new System.Drawing.Size(131, 47);
            this.groupBoxPrefix.TabIndex = 15;
            this.groupBoxPrefix.TabStop = false;
            this.groupBoxPrefix.Text = "~LabelPrefix";
            // 
            // textBoxPrefix
            // 
            this.textBoxPrefix.Location = new System.Drawing.Point(6, 19);
            this.textBoxPrefix.MaxLength = 20;
            this.textBoxPrefix.Name = "textBoxPrefix";
            this.textBoxPrefix.Size = new System.Drawing.Size(119, 20);
            this.textBoxPrefix.TabIndex = 0;
            this.textBoxPrefix.TextChanged += new System.EventHandler(this.textBoxPrefix_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 145);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "~LabelPreview";
            // 
            // textBoxPreviewNumeric
            // 
            this.textBoxPreviewNumeric.Location = new System.Drawing.Point(125, 142);
            this.textBoxPreviewNumeric.Name = "textBoxPreviewNumeric";
            this.textBoxPreviewNumeric.ReadOnly = true;
            this.textBoxPreviewNumeric.Size = new System.Drawing.Size(289, 20);
            this.textBoxPreviewNumeric.TabIndex = 13;
            this.textBoxPreviewNumeric.Text = "10, 20, 30, 40, 50 ...";
            // 
            // NumberingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(446, 297);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.radioButtonAlphabetic);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.radioButtonNumeric);
            this.Controls.Add(this.groupBoxNumeric);
            this.Controls.Add(this.groupBoxAlphabetic);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NumberingDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "~LabelNumbering";
            this.Load += new System.EventHandler(this.NumberingDialog_Load);
            this.groupBoxAlphabetic.ResumeLayout(false);
            this.groupBoxAlphabetic.PerformLayout();
            this.groupBoxNumeric.ResumeLayout(false);
            this.groupBoxNumeric.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStepWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLeadingZero)).EndInit();
            this.groupBoxPostfix.ResumeLayout(false);
            this.groupBoxPostfix.PerformLayout();
            this.groupBoxStartNumber.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartNumber)).EndInit();
            this.groupBoxPrefix.ResumeLayout(false);
            this.groupBoxPrefix.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
