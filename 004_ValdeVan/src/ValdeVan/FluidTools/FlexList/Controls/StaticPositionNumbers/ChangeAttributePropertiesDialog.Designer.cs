namespace ValdeVan.FluidTools.FlexList.Controls.StaticPositionNumbers
{
	partial class ChangeAttributePropertiesDialog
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
			this.textBoxAttributeName = new System.Windows.Forms.TextBox();
			this.comboBoxUserDefinedAttributeName = new System.Windows.Forms.ComboBox();
			this.radioButtonUserDefinedAttribute = new System.Windows.Forms.RadioButton();
			this.radioButtonPredefinedAttribute = new System.Windows.Forms.RadioButton();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonAddAttribute = new System.Windows.Forms.Button();
			this.groupBoxAttributeName = new System.Windows.Forms.GroupBox();
			this.groupBoxDisplayAttributeText = new System.Windows.Forms.GroupBox();
			this.comboBoxAlignment = new System.Windows.Forms.ComboBox();
			this.labelTextAlignment = new System.Windows.Forms.Label();
			this.comboBoxFrameStyle = new System.Windows.Forms.ComboBox();
			this.checkBoxFrameText = new System.Windows.Forms.CheckBox();
			this.groupBoxAttributeName.SuspendLayout();
			this.groupBoxDisplayAttributeText.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxAttributeName
			// 
			this.textBoxAttributeName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxAttributeName.Location = new System.Drawing.Point(157, 42);
			this.textBoxAttributeName.Name = "textBoxAttributeName";
			this.textBoxAttributeName.ReadOnly = true;
			this.textBoxAttributeName.Size = new System.Drawing.Size(159, 20);
			this.textBoxAttributeName.TabIndex = 3;
			this.textBoxAttributeName.Text = "~PosNo";
			// 
			// comboBoxUserDefinedAttributeName
			// 
			this.comboBoxUserDefinedAttributeName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUserDefinedAttributeName.Enabled = false;
			this.comboBoxUserDefinedAttributeName.FormattingEnabled = true;
			this.comboBoxUserDefinedAttributeName.Location = new System.Drawing.Point(157, 97);
			this.comboBoxUserDefinedAttributeName.Name = "comboBoxUserDefinedAttributeName";
			this.comboBoxUserDefinedAttributeName.Size = new System.Drawing.Size(159, 21);
			this.comboBoxUserDefinedAttributeName.TabIndex = 2;
			this.comboBoxUserDefinedAttributeName.TextChanged += new System.EventHandler(this.comboBoxUserDefinedAttributeName_TextChanged);
			// 
			// radioButtonUserDefinedAttribute
			// 
			this.radioButtonUserDefinedAttribute.AutoSize = true;
			this.radioButtonUserDefinedAttribute.Location = new System.Drawing.Point(6, 74);
			this.radioButtonUserDefinedAttribute.Name = "radioButtonUserDefinedAttribute";
			this.radioButtonUserDefinedAttribute.Size = new System.Drawing.Size(161, 17);
			this.radioButtonUserDefinedAttribute.TabIndex = 1;
			this.radioButtonUserDefinedAttribute.Text = "~OptionUserDefinedAttribute";
			this.radioButtonUserDefinedAttribute.UseVisualStyleBackColor = true;
			this.radioButtonUserDefinedAttribute.CheckedChanged += new System.EventHandler(this.radioButtonUserDefinedAttribute_CheckedChanged);
			// 
			// radioButtonPredefinedAttribute
			// 
			this.radioButtonPredefinedAttribute.AutoSize = true;
			this.radioButtonPredefinedAttribute.Checked = true;
			this.radioButtonPredefinedAttribute.Location = new System.Drawing.Point(6, 19);
			this.radioButtonPredefinedAttribute.Name = "radioButtonPredefinedAttribute";
			this.radioButtonPredefinedAttribute.Size = new System.Drawing.Size(153, 17);
			this.radioButtonPredefinedAttribute.TabIndex = 0;
			this.radioButtonPredefinedAttribute.TabStop = true;
			this.radioButtonPredefinedAttribute.Text = "~OptionPredefinedAttribute";
			this.radioButtonPredefinedAttribute.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(180, 255);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 18;
			this.buttonCancel.Text = "~ButtonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(99, 255);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 17;
			this.buttonOK.Text = "~ButtonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonHelp.Location = new System.Drawing.Point(261, 255);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 19;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 44);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(107, 13);
			this.label1.TabIndex = 20;
			this.label1.Text = "~LabelAttributeName";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 100);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(107, 13);
			this.label2.TabIndex = 21;
			this.label2.Text = "~LabelAttributeName";
			// 
			// buttonAddAttribute
			// 
			this.buttonAddAttribute.Enabled = false;
			this.buttonAddAttribute.Location = new System.Drawing.Point(183, 124);
			this.buttonAddAttribute.Name = "buttonAddAttribute";
			this.buttonAddAttribute.Size = new System.Drawing.Size(133, 23);
			this.buttonAddAttribute.TabIndex = 22;
			this.buttonAddAttribute.Text = "~ButtonAddAttribute";
			this.buttonAddAttribute.UseVisualStyleBackColor = true;
			this.buttonAddAttribute.Click += new System.EventHandler(this.buttonAddAttribute_Click);
			// 
			// groupBoxAttributeName
			// 
			this.groupBoxAttributeName.Controls.Add(this.radioButtonPredefinedAttribute);
			this.groupBoxAttributeName.Controls.Add(this.buttonAddAttribute);
			this.groupBoxAttributeName.Controls.Add(this.radioButtonUserDefinedAttribute);
			this.groupBoxAttributeName.Controls.Add(this.label2);
			this.groupBoxAttributeName.Controls.Add(this.comboBoxUserDefinedAttributeName);
			this.groupBoxAttributeName.Controls.Add(this.label1);
			this.groupBoxAttributeName.Controls.Add(this.textBoxAttributeName);
			this.groupBoxAttributeName.Location = new System.Drawing.Point(12, 12);
			this.groupBoxAttributeName.Name = "groupBoxAttributeName";
			this.groupBoxAttributeName.Size = new System.Drawing.Size(325, 156);
			this.groupBoxAttributeName.TabIndex = 23;
			this.groupBoxAttributeName.TabStop = false;
			this.groupBoxAttributeName.Text = "~LabelAttributeName";
			// 
			// groupBoxDisplayAttributeText
			// 
			this.groupBoxDisplayAttributeText.Controls.Add(this.checkBoxFrameText);
			this.groupBoxDisplayAttributeText.Controls.Add(this.comboBoxAlignment);
			this.groupBoxDisplayAttributeText.Controls.Add(this.labelTextAlignment);
			this.groupBoxDisplayAttributeText.Controls.Add(this.comboBoxFrameStyle);
			this.groupBoxDisplayAttributeText.Location = new System.Drawing.Point(12, 174);
			this.groupBoxDisplayAttributeText.Name = "groupBoxDisplayAttributeText";
			this.groupBoxDisplayAttributeText.Size = new System.Drawing.Size(325, 70);
			this.groupBoxDisplayAttributeText.TabIndex = 24;
			this.groupBoxDisplayAttributeText.TabStop = false;
			this.groupBoxDisplayAttributeText.Text = "~TitleDoDisplayAttributeText";
			// 
			// comboBoxAlignment
			// 
			this.comboBoxAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAlignment.FormattingEnabled = true;
			this.comboBoxAlignment.Items.AddRange(new object[] {
			"N",
			"NE",
			"E",
			"SE",
			"S",
			"SW",
			"W",
			"NW"});
			this.comboBoxAlignment.Location = new System.Drawing.Point(171, 39);
			this.comboBoxAlignment.Name = "comboBoxAlignment";
			this.comboBoxAlignment.Size = new System.Drawing.Size(130, 21);
			this.comboBoxAlignment.TabIndex = 10;
			this.comboBoxAlignment.SelectedIndexChanged += new System.EventHandler(this.comboBoxAlignment_SelectedIndexChanged);
			// 
			// labelTextAlignment
			// 
			this.labelTextAlignment.AutoSize = true;
			this.labelTextAlignment.Location = new System.Drawing.Point(168, 23);
			this.labelTextAlignment.Name = "labelTextAlignment";
			this.labelTextAlignment.Size = new System.Drawing.Size(81, 13);
			this.labelTextAlignment.TabIndex = 9;
			this.labelTextAlignment.Text = "~TextAlignment";
			// 
			// comboBoxFrameStyle
			// 
			this.comboBoxFrameStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFrameStyle.FormattingEnabled = true;
			this.comboBoxFrameStyle.Items.AddRange(new object[] {
			"None",
			"Rectangle",
			"Ellipse"});
			this.comboBoxFrameStyle.Location = new System.Drawing.Point(10, 39);
			this.comboBoxFrameStyle.Name = "comboBoxFrameStyle";
			this.comboBoxFrameStyle.Size = new System.Drawing.Size(130, 21);
			this.comboBoxFrameStyle.TabIndex = 6;
			this.comboBoxFrameStyle.SelectedIndexChanged += new System.EventHandler(this.comboBoxFrameStyle_SelectedIndexChanged);
			// 
			// checkBoxFrameText
			// 
			this.checkBoxFrameText.AutoSize = true;
			this.checkBoxFrameText.Location = new System.Drawing.Point(10, 22);
			this.checkBoxFrameText.Name = "checkBoxFrameText";
			this.checkBoxFrameText.Size = new System.Drawing.Size(114, 17);
			this.checkBoxFrameText.TabIndex = 11;
			this.checkBoxFrameText.Text = "~OptionFrameText";
			this.checkBoxFrameText.UseVisualStyleBackColor = true;
			this.checkBoxFrameText.CheckedChanged += new System.EventHandler(this.checkBoxFrameText_CheckedChanged);
			// 
			// ChangeAttributePropertiesDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(348, 290);
			this.Controls.Add(this.groupBoxDisplayAttributeText);
			this.Controls.Add(this.groupBoxAttributeName);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(350, 200);
			this.Name = "ChangeAttributePropertiesDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "~TitleAttributeProperties";
			this.Load += new System.EventHandler(this.ChangeAttributePropertiesDialog_Load);
			this.groupBoxAttributeName.ResumeLayout(false);
			this.groupBoxAttributeName.PerformLayout();
			this.groupBoxDisplayAttributeText.ResumeLayout(false);
			this.groupBoxDisplayAttributeText.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.TextBox textBoxAttributeName;
		private System.Windows.Forms.ComboBox comboBoxUserDefinedAttributeName;
		private System.Windows.Forms.RadioButton radioButtonUserDefinedAttribute;
		private System.Windows.Forms.RadioButton radioButtonPredefinedAttribute;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button buttonAddAttribute;
		private System.Windows.Forms.GroupBox groupBoxAttributeName;
		private System.Windows.Forms.GroupBox groupBoxDisplayAttributeText;
		private System.Windows.Forms.ComboBox comboBoxAlignment;
		private System.Windows.Forms.Label labelTextAlignment;
		private System.Windows.Forms.ComboBox comboBoxFrameStyle;
		private System.Windows.Forms.CheckBox checkBoxFrameText;
	}
}
