namespace DsgnCtrl
{
	partial class DetailedDesignationControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.buttonDesignationOptions = new System.Windows.Forms.Button();
			this.checkBoxSuppressIht = new System.Windows.Forms.CheckBox();
			this.checkBoxIPid = new System.Windows.Forms.CheckBox();
			this.checkBoxIPlc = new System.Windows.Forms.CheckBox();
			this.checkBoxIIns = new System.Windows.Forms.CheckBox();
			this.textBoxIPid = new System.Windows.Forms.TextBox();
			this.textBoxIPlc = new System.Windows.Forms.TextBox();
			this.textBoxIInst = new System.Windows.Forms.TextBox();
			this.labelPid = new System.Windows.Forms.Label();
			this.labelPlc = new System.Windows.Forms.Label();
			this.labelInstallation = new System.Windows.Forms.Label();
			this.comboBoxDsgSys = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.labelFullId = new System.Windows.Forms.Label();
			this.textBoxCID = new System.Windows.Forms.TextBox();
			this.labelResult = new System.Windows.Forms.Label();
			this.textBoxIResult = new System.Windows.Forms.TextBox();
			this.textBoxPrefix = new System.Windows.Forms.TextBox();
			this.textBoxPostfix = new System.Windows.Forms.TextBox();
			this.checkBoxDefaultPrefixPostfix = new System.Windows.Forms.CheckBox();
			this.textBoxTag = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// buttonDesignationOptions
			// 
			this.buttonDesignationOptions.Location = new System.Drawing.Point(370, 102);
			this.buttonDesignationOptions.Name = "buttonDesignationOptions";
			this.buttonDesignationOptions.Size = new System.Drawing.Size(161, 23);
			this.buttonDesignationOptions.TabIndex = 11;
			this.buttonDesignationOptions.Text = "~ButtonDesignationOptions";
			this.buttonDesignationOptions.UseVisualStyleBackColor = true;
			this.buttonDesignationOptions.Click += new System.EventHandler(this.buttonDesignationOptions_Click);
			// 
			// checkBoxSuppressIht
			// 
			this.checkBoxSuppressIht.AutoSize = true;
			this.checkBoxSuppressIht.Location = new System.Drawing.Point(6, 55);
			this.checkBoxSuppressIht.Name = "checkBoxSuppressIht";
			this.checkBoxSuppressIht.Size = new System.Drawing.Size(172, 17);
			this.checkBoxSuppressIht.TabIndex = 6;
			this.checkBoxSuppressIht.Text = "~OptionSuppressInheritedData";
			this.checkBoxSuppressIht.UseVisualStyleBackColor = true;
			this.checkBoxSuppressIht.CheckedChanged += new System.EventHandler(this.checkBoxIPlc_CheckedChanged);
			// 
			// checkBoxIPid
			// 
			this.checkBoxIPid.AutoSize = true;
			this.checkBoxIPid.Location = new System.Drawing.Point(279, 189);
			this.checkBoxIPid.Name = "checkBoxIPid";
			this.checkBoxIPid.Size = new System.Drawing.Size(145, 17);
			this.checkBoxIPid.TabIndex = 20;
			this.checkBoxIPid.Text = "~OptionInheritFromCircuit";
			this.checkBoxIPid.UseVisualStyleBackColor = true;
			this.checkBoxIPid.CheckedChanged += new System.EventHandler(this.checkBoxIPlc_CheckedChanged);
			// 
			// checkBoxIPlc
			// 
			this.checkBoxIPlc.AutoSize = true;
			this.checkBoxIPlc.Location = new System.Drawing.Point(279, 163);
			this.checkBoxIPlc.Name = "checkBoxIPlc";
			this.checkBoxIPlc.Size = new System.Drawing.Size(145, 17);
			this.checkBoxIPlc.TabIndex = 17;
			this.checkBoxIPlc.Text = "~OptionInheritFromCircuit";
			this.checkBoxIPlc.UseVisualStyleBackColor = true;
			this.checkBoxIPlc.CheckedChanged += new System.EventHandler(this.checkBoxIPlc_CheckedChanged);
			// 
			// checkBoxIIns
			// 
			this.checkBoxIIns.AutoSize = true;
			this.checkBoxIIns.Location = new System.Drawing.Point(279, 137);
			this.checkBoxIIns.Name = "checkBoxIIns";
			this.checkBoxIIns.Size = new System.Drawing.Size(145, 17);
			this.checkBoxIIns.TabIndex = 14;
			this.checkBoxIIns.Text = "~OptionInheritFromCircuit";
			this.checkBoxIIns.UseVisualStyleBackColor = true;
			this.checkBoxIIns.CheckedChanged += new System.EventHandler(this.checkBoxIPlc_CheckedChanged);
			// 
			// textBoxIPid
			// 
			this.textBoxIPid.Location = new System.Drawing.Point(165, 187);
			this.textBoxIPid.Name = "textBoxIPid";
			this.textBoxIPid.Size = new System.Drawing.Size(100, 20);
			this.textBoxIPid.TabIndex = 19;
			this.textBoxIPid.TextChanged += new System.EventHandler(this.textBoxPostInstallation_TextChanged);
			// 
			// textBoxIPlc
			// 
			this.textBoxIPlc.Location = new System.Drawing.Point(165, 161);
			this.textBoxIPlc.Name = "textBoxIPlc";
			this.textBoxIPlc.Size = new System.Drawing.Size(100, 20);
			this.textBoxIPlc.TabIndex = 16;
			this.textBoxIPlc.TextChanged += new System.EventHandler(this.textBoxPostInstallation_TextChanged);
			// 
			// textBoxIInst
			// 
			this.textBoxIInst.Location = new System.Drawing.Point(165, 135);
			this.textBoxIInst.Name = "textBoxIInst";
			this.textBoxIInst.Size = new System.Drawing.Size(100, 20);
			this.textBoxIInst.TabIndex = 13;
			this.textBoxIInst.TextChanged += new System.EventHandler(this.textBoxPostInstallation_TextChanged);
			// 
			// labelPid
			// 
			this.labelPid.AutoSize = true;
			this.labelPid.Location = new System.Drawing.Point(3, 190);
			this.labelPid.Name = "labelPid";
			this.labelPid.Size = new System.Drawing.Size(63, 13);
			this.labelPid.TabIndex = 18;
			this.labelPid.Text = "~TitleCircuit";
			// 
			// labelPlc
			// 
			this.labelPlc.AutoSize = true;
			this.labelPlc.Location = new System.Drawing.Point(3, 164);
			this.labelPlc.Name = "labelPlc";
			this.labelPlc.Size = new System.Drawing.Size(75, 13);
			this.labelPlc.TabIndex = 15;
			this.labelPlc.Text = "~TitleLocation";
			// 
			// labelInstallation
			// 
			this.labelInstallation.AutoSize = true;
			this.labelInstallation.Location = new System.Drawing.Point(3, 138);
			this.labelInstallation.Name = "labelInstallation";
			this.labelInstallation.Size = new System.Drawing.Size(84, 13);
			this.labelInstallation.TabIndex = 12;
			this.labelInstallation.Text = "~TitleInstallation";
			// 
			// comboBoxDsgSys
			// 
			this.comboBoxDsgSys.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDsgSys.FormattingEnabled = true;
			this.comboBoxDsgSys.Location = new System.Drawing.Point(165, 104);
			this.comboBoxDsgSys.Name = "comboBoxDsgSys";
			this.comboBoxDsgSys.Size = new System.Drawing.Size(176, 21);
			this.comboBoxDsgSys.TabIndex = 10;
			this.comboBoxDsgSys.SelectedIndexChanged += new System.EventHandler(this.comboBoxDsgSys_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 107);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(150, 13);
			this.label1.TabIndex = 9;
			this.label1.Text = "~LabelDesignationConvention";
			// 
			// labelFullId
			// 
			this.labelFullId.AutoSize = true;
			this.labelFullId.Location = new System.Drawing.Point(3, 6);
			this.labelFullId.Name = "labelFullId";
			this.labelFullId.Size = new System.Drawing.Size(127, 13);
			this.labelFullId.TabIndex = 0;
			this.labelFullId.Text = "~LabelEntireIdentification";
			// 
			// textBoxCID
			// 
			this.textBoxCID.Location = new System.Drawing.Point(165, 3);
			this.textBoxCID.Name = "textBoxCID";
			this.textBoxCID.ReadOnly = true;
			this.textBoxCID.Size = new System.Drawing.Size(176, 20);
			this.textBoxCID.TabIndex = 1;
			// 
			// labelResult
			// 
			this.labelResult.AutoSize = true;
			this.labelResult.Location = new System.Drawing.Point(3, 81);
			this.labelResult.Name = "labelResult";
			this.labelResult.Size = new System.Drawing.Size(146, 13);
			this.labelResult.TabIndex = 7;
			this.labelResult.Text = "~LabelDisplayedIdentification";
			// 
			// textBoxIResult
			// 
			this.textBoxIResult.Location = new System.Drawing.Point(165, 78);
			this.textBoxIResult.Name = "textBoxIResult";
			this.textBoxIResult.ReadOnly = true;
			this.textBoxIResult.Size = new System.Drawing.Size(176, 20);
			this.textBoxIResult.TabIndex = 8;
			// 
			// textBoxPrefix
			// 
			this.textBoxPrefix.Location = new System.Drawing.Point(165, 29);
			this.textBoxPrefix.Name = "textBoxPrefix";
			this.textBoxPrefix.Size = new System.Drawing.Size(50, 20);
			this.textBoxPrefix.TabIndex = 2;
			this.textBoxPrefix.TextChanged += new System.EventHandler(this.textBoxPostInstallation_TextChanged);
			// 
			// textBoxPostfix
			// 
			this.textBoxPostfix.Location = new System.Drawing.Point(291, 29);
			this.textBoxPostfix.Name = "textBoxPostfix";
			this.textBoxPostfix.Size = new System.Drawing.Size(50, 20);
			this.textBoxPostfix.TabIndex = 4;
			this.textBoxPostfix.TextChanged += new System.EventHandler(this.textBoxPostInstallation_TextChanged);
			// 
			// checkBoxDefaultPrefixPostfix
			// 
			this.checkBoxDefaultPrefixPostfix.AutoSize = true;
			this.checkBoxDefaultPrefixPostfix.Location = new System.Drawing.Point(347, 31);
			this.checkBoxDefaultPrefixPostfix.Name = "checkBoxDefaultPrefixPostfix";
			this.checkBoxDefaultPrefixPostfix.Size = new System.Drawing.Size(150, 17);
			this.checkBoxDefaultPrefixPostfix.TabIndex = 5;
			this.checkBoxDefaultPrefixPostfix.Text = "~OptionInheritPrefixPostfix";
			this.checkBoxDefaultPrefixPostfix.UseVisualStyleBackColor = true;
			this.checkBoxDefaultPrefixPostfix.CheckedChanged += new System.EventHandler(this.OnPrefixPostfixSettingsChanged);
			// 
			// textBoxTag
			// 
			this.textBoxTag.Location = new System.Drawing.Point(221, 29);
			this.textBoxTag.Name = "textBoxTag";
			this.textBoxTag.ReadOnly = true;
			this.textBoxTag.Size = new System.Drawing.Size(64, 20);
			this.textBoxTag.TabIndex = 3;
			// 
			// DetailedDesignationControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBoxTag);
			this.Controls.Add(this.checkBoxDefaultPrefixPostfix);
			this.Controls.Add(this.textBoxPostfix);
			this.Controls.Add(this.textBoxPrefix);
			this.Controls.Add(this.textBoxIResult);
			this.Controls.Add(this.labelResult);
			this.Controls.Add(this.textBoxCID);
			this.Controls.Add(this.labelFullId);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonDesignationOptions);
			this.Controls.Add(this.comboBoxDsgSys);
			this.Controls.Add(this.checkBoxSuppressIht);
			this.Controls.Add(this.checkBoxIPid);
			this.Controls.Add(this.checkBoxIPlc);
			this.Controls.Add(this.checkBoxIIns);
			this.Controls.Add(this.textBoxIPid);
			this.Controls.Add(this.textBoxIPlc);
			this.Controls.Add(this.textBoxIInst);
			this.Controls.Add(this.labelPid);
			this.Controls.Add(this.labelPlc);
			this.Controls.Add(this.labelInstallation);
			this.Name = "DetailedDesignationControl";
			this.Size = new System.Drawing.Size(534, 213);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public System.Windows.Forms.CheckBox checkBoxSuppressIht;
		public System.Windows.Forms.CheckBox checkBoxIPid;
		public System.Windows.Forms.CheckBox checkBoxIPlc;
		public System.Windows.Forms.CheckBox checkBoxIIns;
		public System.Windows.Forms.TextBox textBoxIPid;
		public System.Windows.Forms.TextBox textBoxIPlc;
		public System.Windows.Forms.TextBox textBoxIInst;
		public System.Windows.Forms.Label labelPid;
		public System.Windows.Forms.Label labelPlc;
		public System.Windows.Forms.Label labelInstallation;
		private System.Windows.Forms.Button buttonDesignationOptions;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxDsgSys;
		private System.Windows.Forms.Label labelFullId;
		private System.Windows.Forms.TextBox textBoxCID;
		private System.Windows.Forms.Label labelResult;
		private System.Windows.Forms.TextBox textBoxIResult;
		public System.Windows.Forms.TextBox textBoxPrefix;
		public System.Windows.Forms.TextBox textBoxPostfix;
		public System.Windows.Forms.CheckBox checkBoxDefaultPrefixPostfix;
		private System.Windows.Forms.TextBox textBoxTag;
	}
}
