namespace ManageDataBase
{
    partial class AddAttributeDialog
    {
        private System.ComponentModel.IContainer components = null;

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
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.labelAttributeName = new System.Windows.Forms.Label();
            this.textBoxAttributeName = new System.Windows.Forms.TextBox();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.labelDataType = new System.Windows.Forms.Label();
            this.radioPredefined = new System.Windows.Forms.RadioButton();
            this.radioUserDefined = new System.Windows.Forms.RadioButton();
            this.labelPredefinedName = new System.Windows.Forms.Label();
            this.comboBoxPredefined = new System.Windows.Forms.ComboBox();
            this.labelOnlineServiceName = new System.Windows.Forms.Label();
            this.comboBoxOnlineService = new System.Windows.Forms.ComboBox();
            this.radioOnlineService = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(279, 234);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 2;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(198, 234);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 1;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(117, 234);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 0;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // labelAttributeName
            // 
            this.labelAttributeName.AutoSize = true;
            this.labelAttributeName.Location = new System.Drawing.Point(21, 160);
            this.labelAttributeName.Name = "labelAttributeName";
            this.labelAttributeName.Size = new System.Drawing.Size(107, 13);
            this.labelAttributeName.TabIndex = 10;
            this.labelAttributeName.Text = "~LabelAttributeName";
            // 
            // textBoxAttributeName
            // 
            this.textBoxAttributeName.Location = new System.Drawing.Point(141, 157);
            this.textBoxAttributeName.MaxLength = 256;
            this.textBoxAttributeName.Name = "textBoxAttributeName";
            this.textBoxAttributeName.Size = new System.Drawing.Size(214, 20);
            this.textBoxAttributeName.TabIndex = 11;
            // 
            // comboBoxDataType
            // 
            this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataType.FormattingEnabled = true;
            this.comboBoxDataType.Location = new System.Drawing.Point(141, 183);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(132, 21);
            this.comboBoxDataType.TabIndex = 13;
            // 
            // labelDataType
            // 
            this.labelDataType.AutoSize = true;
            this.labelDataType.Location = new System.Drawing.Point(21, 186);
            this.labelDataType.Name = "labelDataType";
            this.labelDataType.Size = new System.Drawing.Size(87, 13);
            this.labelDataType.TabIndex = 12;
            this.labelDataType.Text = "~LabelDataType";
            // 
            // radioPredefined
            // 
            this.radioPredefined.AutoSize = true;
            this.radioPredefined.Location = new System.Drawing.Point(12, 12);
            this.radioPredefined.Name = "radioPredefined";
            this.radioPredefined.Size = new System.Drawing.Size(153, 17);
            this.radioPredefined.TabIndex = 3;
            this.radioPredefined.TabStop = true;
            this.radioPredefined.Text = "~OptionPredefinedAttribute";
            this.radioPredefined.UseVisualStyleBackColor = true;
            this.radioPredefined.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioUserDefined
            // 
            this.radioUserDefined.AutoSize = true;
            this.radioUserDefined.Location = new System.Drawing.Point(12, 130);
            this.radioUserDefined.Name = "radioUserDefined";
            this.radioUserDefined.Size = new System.Drawing.Size(161, 17);
            this.radioUserDefined.TabIndex = 9;
            this.radioUserDefined.TabStop = true;
            this.radioUserDefined.Text = "~OptionUserDefinedAttribute";
            this.radioUserDefined.UseVisualStyleBackColor = true;
            this.radioUserDefined.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // labelPredefinedName
            // 
            this.labelPredefinedName.AutoSize = true;
            this.labelPredefinedName.Location = new System.Drawing.Point(21, 39);
            this.labelPredefinedName.Name = "labelPredefinedName";
            this.labelPredefinedName.Size = new System.Drawing.Size(107, 13);
            this.labelPredefinedName.TabIndex = 4;
            this.labelPredefinedName.Text = "~LabelAttributeName";
            // 
            // comboBoxPredefined
            // 
            this.comboBoxPredefined.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPredefined.FormattingEnabled = true;
            this.comboBoxPredefined.Location = new System.Drawing.Point(141, 36);
            this.comboBoxPredefined.Name = "comboBoxPredefined";
            this.comboBoxPredefined.Size = new System.Drawing.Size(213, 21);
            this.comboBoxPredefined.TabIndex = 5;
            // 
            // labelOnlineServiceName
            // 
            this.labelOnlineServiceName.AutoSize = true;
            this.labelOnlineServiceName.Location = new System.Drawing.Point(21, 98);
            this.labelOnlineServiceName.Name = "labelOnlineServiceName";
            this.labelOnlineServiceName.Size = new System.Drawing.Size(107, 13);
            this.labelOnlineServiceName.TabIndex = 7;
            this.labelOnlineServiceName.Text = "~LabelAttributeName";
            // 
            // comboBoxOnlineService
            // 
            this.comboBoxOnlineService.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOnlineService.FormattingEnabled = true;
            this.comboBoxOnlineService.Location = new System.Drawing.Point(141, 95);
            this.comboBoxOnlineService.Name = "comboBoxOnlineService";
            this.comboBoxOnlineService.Size = new System.Drawing.Size(213, 21);
            this.comboBoxOnlineService.TabIndex = 8;
            // 
            // radioOnlineService
            // 
            this.radioOnlineService.AutoSize = true;
            this.radioOnlineService.Location = new System.Drawing.Point(12, 71);
            this.radioOnlineService.Name = "radioOnlineService";
            this.radioOnlineService.Size = new System.Drawing.Size(157, 17);
            this.radioOnlineService.TabIndex = 6;
            this.radioOnlineService.TabStop = true;
            this.radioOnlineService.Text = "~OptionPredefinedOnlineService";
            this.radioOnlineService.UseVisualStyleBackColor = true;
            // 
            // AddAttributeDialog
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(366, 269);
            this.Controls.Add(this.labelOnlineServiceName);
            this.Controls.Add(this.comboBoxOnlineService);
            this.Controls.Add(this.radioOnlineService);
            this.Controls.Add(this.labelPredefinedName);
            this.Controls.Add(this.comboBoxPredefined);
            this.Controls.Add(this.radioUserDefined);
            this.Controls.Add(this.radioPredefined);
            this.Controls.Add(this.labelDataType);
            this.Controls.Add(this.comboBoxDataType);
            this.Controls.Add(this.textBoxAttributeName);
            this.Controls.Add(this.labelAttributeName);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddAttributeDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleAddAttribute";
            this.Load += new System.EventHandler(this.AddAttributeDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.Button buttonHelp;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Label labelAttributeName;
        private System.Windows.Forms.Label labelDataType;
        public System.Windows.Forms.TextBox textBoxAttributeName;
        public System.Windows.Forms.ComboBox comboBoxDataType;
        private System.Windows.Forms.RadioButton radioPredefined;
        private System.Windows.Forms.RadioButton radioUserDefined;
        private System.Windows.Forms.Label labelPredefinedName;
        public System.Windows.Forms.ComboBox comboBoxPredefined;
        private System.Windows.Forms.Label labelOnlineServiceName;
        public System.Windows.Forms.ComboBox comboBoxOnlineService;
        private System.Windows.Forms.RadioButton radioOnlineService;
    }
}
