namespace MecLabCtrls
{
    partial class MecLabValvePropsDlg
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
            if (disposing && components != null)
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
            this.ButtonHelp = new System.Windows.Forms.Button();
            this.ButtonApply = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxParamDisplay = new System.Windows.Forms.CheckBox();
            this.labelUnitRange1 = new System.Windows.Forms.Label();
            this.comboBoxUnit1 = new System.Windows.Forms.ComboBox();
            this.textBoxValue1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxObjectId = new System.Windows.Forms.TextBox();
            this.checkBoxDisplayId = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelUnitRange2 = new System.Windows.Forms.Label();
            this.comboBoxUnit2 = new System.Windows.Forms.ComboBox();
            this.textBoxValue2 = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.labelUnitRange3 = new System.Windows.Forms.Label();
            this.comboBoxUnit3 = new System.Windows.Forms.ComboBox();
            this.textBoxValue3 = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonHelp
            // 
            this.ButtonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonHelp.Location = new System.Drawing.Point(289, 290);
            this.ButtonHelp.Name = "ButtonHelp";
            this.ButtonHelp.Size = new System.Drawing.Size(75, 23);
            this.ButtonHelp.TabIndex = 6;
            this.ButtonHelp.Text = "~ButtonHelp";
            this.ButtonHelp.UseVisualStyleBackColor = true;
            this.ButtonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // ButtonApply
            // 
            this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonApply.Location = new System.Drawing.Point(193, 290);
            this.ButtonApply.Name = "ButtonApply";
            this.ButtonApply.Size = new System.Drawing.Size(90, 23);
            this.ButtonApply.TabIndex = 5;
            this.ButtonApply.Text = "~ButtonApply";
            this.ButtonApply.UseVisualStyleBackColor = true;
            this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(112, 290);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 4;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(31, 290);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 3;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxParamDisplay);
            this.groupBox1.Controls.Add(this.labelUnitRange1);
            this.groupBox1.Controls.Add(this.comboBoxUnit1);
            this.groupBox1.Controls.Add(this.textBoxValue1);
            this.groupBox1.Location = new System.Drawing.Point(12, 58);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(352, 68);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "param1";
            // 
            // checkBoxParamDisplay
            // 
            this.checkBoxParamDisplay.AutoSize = true;
            this.checkBoxParamDisplay.Location = new System.Drawing.Point(265, 32);
            this.checkBoxParamDisplay.Name = "checkBoxParamDisplay";
            this.checkBoxParamDisplay.Size = new System.Drawing.Size(81, 17);
            this.checkBoxParamDisplay.TabIndex = 3;
            this.checkBoxParamDisplay.Text = "~DoDisplay";
            this.checkBoxParamDisplay.UseVisualStyleBackColor = true;
            this.checkBoxParamDisplay.Visible = false;
            // 
            // labelUnitRange1
            // 
            this.labelUnitRange1.AutoSize = true;
            this.labelUnitRange1.Location = new System.Drawing.Point(218, 33);
            this.labelUnitRange1.Name = "labelUnitRange1";
            this.labelUnitRange1.Size = new System.Drawing.Size(23, 13);
            this.labelUnitRange1.TabIndex = 2;
            this.labelUnitRange1.Text = "x..y";
            // 
            // comboBoxUnit1
            // 
            this.comboBoxUnit1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnit1.FormattingEnabled = true;
            this.comboBoxUnit1.Location = new System.Drawing.Point(112, 30);
            this.comboBoxUnit1.Name = "comboBoxUnit1";
            this.comboBoxUnit1.Size = new System.Drawing.Size(100, 21);
            this.comboBoxUnit1.TabIndex = 1;
            this.comboBoxUnit1.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnit1_SelectedIndexChanged);
            // 
            // textBoxValue1
            // 
            this.textBoxValue1.Location = new System.Drawing.Point(6, 30);
            this.textBoxValue1.Name = "textBoxValue1";
            this.textBoxValue1.Size = new System.Drawing.Size(100, 20);
            this.textBoxValue1.TabIndex = 0;
            this.textBoxValue1.TextChanged += new System.EventHandler(this.textBoxValue1_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "~ObjectID";
            // 
            // textBoxObjectId
            // 
            this.textBoxObjectId.Location = new System.Drawing.Point(124, 19);
            this.textBoxObjectId.Name = "textBoxObjectId";
            this.textBoxObjectId.Size = new System.Drawing.Size(100, 20);
            this.textBoxObjectId.TabIndex = 1;
            this.textBoxObjectId.TextChanged += new System.EventHandler(this.textBoxObjectId_TextChanged);
            // 
            // checkBoxDisplayId
            // 
            this.checkBoxDisplayId.AutoSize = true;
            this.checkBoxDisplayId.Location = new System.Drawing.Point(230, 21);
            this.checkBoxDisplayId.Name = "checkBoxDisplayId";
            this.checkBoxDisplayId.Size = new System.Drawing.Size(81, 17);
            this.checkBoxDisplayId.TabIndex = 2;
            this.checkBoxDisplayId.Text = "~DoDisplay";
            this.checkBoxDisplayId.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labelUnitRange2);
            this.groupBox2.Controls.Add(this.comboBoxUnit2);
            this.groupBox2.Controls.Add(this.textBoxValue2);
            this.groupBox2.Location = new System.Drawing.Point(12, 132);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(352, 68);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "param2";
            // 
            // labelUnitRange2
            // 
            this.labelUnitRange2.AutoSize = true;
            this.labelUnitRange2.Location = new System.Drawing.Point(218, 33);
            this.labelUnitRange2.Name = "labelUnitRange2";
            this.labelUnitRange2.Size = new System.Drawing.Size(23, 13);
            this.labelUnitRange2.TabIndex = 2;
            this.labelUnitRange2.Text = "x..y";
            // 
            // comboBoxUnit2
            // 
            this.comboBoxUnit2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnit2.FormattingEnabled = true;
            this.comboBoxUnit2.Location = new System.Drawing.Point(112, 30);
            this.comboBoxUnit2.Name = "comboBoxUnit2";
            this.comboBoxUnit2.Size = new System.Drawing.Size(100, 21);
            this.comboBoxUnit2.TabIndex = 1;
            this.comboBoxUnit2.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnit2_SelectedIndexChanged);
            // 
            // textBoxValue2
            // 
            this.textBoxValue2.Location = new System.Drawing.Point(6, 30);
            this.textBoxValue2.Name = "textBoxValue2";
            this.textBoxValue2.Size = new System.Drawing.Size(100, 20);
            this.textBoxValue2.TabIndex = 0;
            this.textBoxValue2.TextChanged += new System.EventHandler(this.textBoxValue2_TextChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.labelUnitRange3);
            this.groupBox3.Controls.Add(this.comboBoxUnit3);
            this.groupBox3.Controls.Add(this.textBoxValue3);
            this.groupBox3.Location = new System.Drawing.Point(12, 206);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(352, 68);
            this.groupBox3.TabIndex = 9;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "param3";
            // 
            // labelUnitRange3
            // 
            this.labelUnitRange3.AutoSize = true;
            this.labelUnitRange3.Location = new System.Drawing.Point(218, 33);
            this.labelUnitRange3.Name = "labelUnitRange3";
            this.labelUnitRange3.Size = new System.Drawing.Size(23, 13);
            this.labelUnitRange3.TabIndex = 2;
            this.labelUnitRange3.Text = "x..y";
            // 
            // comboBoxUnit3
            // 
            this.comboBoxUnit3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnit3.FormattingEnabled = true;
            this.comboBoxUnit3.Location = new System.Drawing.Point(112, 30);
            this.comboBoxUnit3.Name = "comboBoxUnit3";
            this.comboBoxUnit3.Size = new System.Drawing.Size(100, 21);
            this.comboBoxUnit3.TabIndex = 1;
            this.comboBoxUnit3.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnit3_SelectedIndexChanged);
            // 
            // textBoxValue3
            // 
            this.textBoxValue3.Location = new System.Drawing.Point(6, 30);
            this.textBoxValue3.Name = "textBoxValue3";
            this.textBoxValue3.Size = new System.Drawing.Size(100, 20);
            this.textBoxValue3.TabIndex = 0;
            this.textBoxValue3.TextChanged += new System.EventHandler(this.textBoxValue3_TextChanged);
            // 
            // MecLabValvePropsDlg
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(376, 325);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.checkBoxDisplayId);
            this.Controls.Add(this.textBoxObjectId);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ButtonHelp);
            this.Controls.Add(this.ButtonApply);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MecLabValvePropsDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MecLabValvePropsDlg";
            this.Load += new System.EventHandler(this.MecLabValvePropsDlg_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public System.Windows.Forms.Button ButtonHelp;
        public System.Windows.Forms.Button ButtonApply;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBoxUnit1;
        private System.Windows.Forms.TextBox textBoxValue1;
        private System.Windows.Forms.Label labelUnitRange1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxObjectId;
        private System.Windows.Forms.CheckBox checkBoxDisplayId;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label labelUnitRange2;
        private System.Windows.Forms.ComboBox comboBoxUnit2;
        private System.Windows.Forms.TextBox textBoxValue2;
        private System.Windows.Forms.CheckBox checkBoxParamDisplay;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label labelUnitRange3;
        private System.Windows.Forms.ComboBox comboBoxUnit3;
        private System.Windows.Forms.TextBox textBoxValue3;

    }
}
