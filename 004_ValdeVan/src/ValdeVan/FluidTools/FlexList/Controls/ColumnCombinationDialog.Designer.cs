namespace ValdeVan.FluidTools.FlexList.Controls
{
	partial class ColumnCombinationDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelColumnHeading = new System.Windows.Forms.Label();
			this.textBoxHeader = new System.Windows.Forms.TextBox();
			this.groupBoxCombinationMethod = new System.Windows.Forms.GroupBox();
			this.labelDelimiterLabel = new System.Windows.Forms.Label();
			this.delimiterBox = new System.Windows.Forms.TextBox();
			this.optionConcat = new System.Windows.Forms.RadioButton();
			this.optionCombine = new System.Windows.Forms.RadioButton();
			this.groupBoxCombinationMethod.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonHelp.Location = new System.Drawing.Point(274, 141);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 15;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(193, 141);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 14;
			this.buttonCancel.Text = "~ButtonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(112, 141);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 16;
			this.buttonOK.Text = "~ButtonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// labelColumnHeading
			// 
			this.labelColumnHeading.AutoSize = true;
			this.labelColumnHeading.Location = new System.Drawing.Point(12, 18);
			this.labelColumnHeading.Name = "labelColumnHeading";
			this.labelColumnHeading.Size = new System.Drawing.Size(89, 13);
			this.labelColumnHeading.TabIndex = 17;
			this.labelColumnHeading.Text = "~ColumnHeading";
			// 
			// textBoxHeader
			// 
			this.textBoxHeader.Location = new System.Drawing.Point(160, 15);
			this.textBoxHeader.Name = "textBoxHeader";
			this.textBoxHeader.Size = new System.Drawing.Size(190, 20);
			this.textBoxHeader.TabIndex = 18;
			this.textBoxHeader.Enter += new System.EventHandler(this.textBoxHeader_Enter);
			this.textBoxHeader.Leave += new System.EventHandler(this.textBoxHeader_Leave);
			// 
			// groupBoxCombinationMethod
			// 
			this.groupBoxCombinationMethod.Controls.Add(this.labelDelimiterLabel);
			this.groupBoxCombinationMethod.Controls.Add(this.delimiterBox);
			this.groupBoxCombinationMethod.Controls.Add(this.optionConcat);
			this.groupBoxCombinationMethod.Controls.Add(this.optionCombine);
			this.groupBoxCombinationMethod.Location = new System.Drawing.Point(15, 41);
			this.groupBoxCombinationMethod.Name = "groupBoxCombinationMethod";
			this.groupBoxCombinationMethod.Size = new System.Drawing.Size(335, 92);
			this.groupBoxCombinationMethod.TabIndex = 19;
			this.groupBoxCombinationMethod.TabStop = false;
			this.groupBoxCombinationMethod.Text = "~CombinationMethod";
			// 
			// labelDelimiterLabel
			// 
			this.labelDelimiterLabel.AutoSize = true;
			this.labelDelimiterLabel.Enabled = false;
			this.labelDelimiterLabel.Location = new System.Drawing.Point(24, 67);
			this.labelDelimiterLabel.Name = "labelDelimiterLabel";
			this.labelDelimiterLabel.Size = new System.Drawing.Size(115, 13);
			this.labelDelimiterLabel.TabIndex = 3;
			this.labelDelimiterLabel.Text = "~LabelColumnDelimiter";
			// 
			// delimiterBox
			// 
			this.delimiterBox.Enabled = false;
			this.delimiterBox.Location = new System.Drawing.Point(145, 64);
			this.delimiterBox.Name = "delimiterBox";
			this.delimiterBox.Size = new System.Drawing.Size(76, 20);
			this.delimiterBox.TabIndex = 2;
			// 
			// optionConcat
			// 
			this.optionConcat.AutoSize = true;
			this.optionConcat.Location = new System.Drawing.Point(6, 42);
			this.optionConcat.Name = "optionConcat";
			this.optionConcat.Size = new System.Drawing.Size(97, 17);
			this.optionConcat.TabIndex = 1;
			this.optionConcat.Text = "~OptionConcat";
			this.optionConcat.UseVisualStyleBackColor = true;
			this.optionConcat.CheckedChanged += new System.EventHandler(this.optionConcat_CheckedChanged);
			// 
			// optionCombine
			// 
			this.optionCombine.AutoSize = true;
			this.optionCombine.Checked = true;
			this.optionCombine.Location = new System.Drawing.Point(6, 19);
			this.optionCombine.Name = "optionCombine";
			this.optionCombine.Size = new System.Drawing.Size(104, 17);
			this.optionCombine.TabIndex = 0;
			this.optionCombine.TabStop = true;
			this.optionCombine.Text = "~OptionCombine";
			this.optionCombine.UseVisualStyleBackColor = true;
			// 
			// ColumnCombinationDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(361, 176);
			this.Controls.Add(this.groupBoxCombinationMethod);
			this.Controls.Add(this.textBoxHeader);
			this.Controls.Add(this.labelColumnHeading);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ColumnCombinationDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "~CombineColumns";
			this.Load += new System.EventHandler(this.ColumnCombinationDialog_Load);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ColumnCombinationDialog_MouseClick);
			this.groupBoxCombinationMethod.ResumeLayout(false);
			this.groupBoxCombinationMethod.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label labelColumnHeading;
		private System.Windows.Forms.TextBox textBoxHeader;
		private System.Windows.Forms.GroupBox groupBoxCombinationMethod;
		private System.Windows.Forms.Label labelDelimiterLabel;
		private System.Windows.Forms.TextBox delimiterBox;
		private System.Windows.Forms.RadioButton optionConcat;
		private System.Windows.Forms.RadioButton optionCombine;
	}
}
