namespace MecLabCtrls
{
	partial class MecLabPneuConnector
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
			this.buttonHelpX = new System.Windows.Forms.Button();
			this.ButtonApply = new System.Windows.Forms.Button();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.groupBoxTerminator = new System.Windows.Forms.GroupBox();
			this.radioButtonBottom = new System.Windows.Forms.RadioButton();
			this.radioButtonLeft = new System.Windows.Forms.RadioButton();
			this.radioButtonRight = new System.Windows.Forms.RadioButton();
			this.radioButtonTop = new System.Windows.Forms.RadioButton();
			this.propertiesBoxTerminator = new SymCtrl.PropertiesBox();
			this.textBoxComponentName = new System.Windows.Forms.TextBox();
			this.checkBoxDisplay = new System.Windows.Forms.CheckBox();
			this.labelComponentName = new System.Windows.Forms.Label();
			this.groupBoxTerminator.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonHelpX
			// 
			this.buttonHelpX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonHelpX.Location = new System.Drawing.Point(271, 195);
			this.buttonHelpX.Name = "buttonHelpX";
			this.buttonHelpX.Size = new System.Drawing.Size(75, 23);
			this.buttonHelpX.TabIndex = 23;
			this.buttonHelpX.Text = "~ButtonHelp";
			this.buttonHelpX.UseVisualStyleBackColor = true;
			this.buttonHelpX.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// ButtonApply
			// 
			this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonApply.Location = new System.Drawing.Point(175, 195);
			this.ButtonApply.Name = "ButtonApply";
			this.ButtonApply.Size = new System.Drawing.Size(90, 23);
			this.ButtonApply.TabIndex = 22;
			this.ButtonApply.Text = "~ButtonApply";
			this.ButtonApply.UseVisualStyleBackColor = true;
			this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(94, 195);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.ButtonCancel.TabIndex = 21;
			this.ButtonCancel.Text = "~ButtonCancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(13, 195);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 20;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// groupBoxTerminator
			// 
			this.groupBoxTerminator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBoxTerminator.Controls.Add(this.radioButtonBottom);
			this.groupBoxTerminator.Controls.Add(this.radioButtonLeft);
			this.groupBoxTerminator.Controls.Add(this.radioButtonRight);
			this.groupBoxTerminator.Controls.Add(this.radioButtonTop);
			this.groupBoxTerminator.Controls.Add(this.propertiesBoxTerminator);
			this.groupBoxTerminator.Location = new System.Drawing.Point(77, 57);
			this.groupBoxTerminator.Name = "groupBoxTerminator";
			this.groupBoxTerminator.Size = new System.Drawing.Size(204, 113);
			this.groupBoxTerminator.TabIndex = 27;
			this.groupBoxTerminator.TabStop = false;
			this.groupBoxTerminator.Text = "~ConnectionTerminator";
			// 
			// radioButtonBottom
			// 
			this.radioButtonBottom.AutoSize = true;
			this.radioButtonBottom.Location = new System.Drawing.Point(95, 81);
			this.radioButtonBottom.Name = "radioButtonBottom";
			this.radioButtonBottom.Size = new System.Drawing.Size(14, 13);
			this.radioButtonBottom.TabIndex = 3;
			this.radioButtonBottom.TabStop = true;
			this.radioButtonBottom.UseVisualStyleBackColor = true;
			this.radioButtonBottom.CheckedChanged += new System.EventHandler(this.radioButtonPosition_CheckedChanged);
			// 
			// radioButtonLeft
			// 
			this.radioButtonLeft.AutoSize = true;
			this.radioButtonLeft.Location = new System.Drawing.Point(48, 50);
			this.radioButtonLeft.Name = "radioButtonLeft";
			this.radioButtonLeft.Size = new System.Drawing.Size(14, 13);
			this.radioButtonLeft.TabIndex = 4;
			this.radioButtonLeft.TabStop = true;
			this.radioButtonLeft.UseVisualStyleBackColor = true;
			this.radioButtonLeft.CheckedChanged += new System.EventHandler(this.radioButtonPosition_CheckedChanged);
			// 
			// radioButtonRight
			// 
			this.radioButtonRight.AutoSize = true;
			this.radioButtonRight.Location = new System.Drawing.Point(142, 50);
			this.radioButtonRight.Name = "radioButtonRight";
			this.radioButtonRight.Size = new System.Drawing.Size(14, 13);
			this.radioButtonRight.TabIndex = 2;
			this.radioButtonRight.TabStop = true;
			this.radioButtonRight.UseVisualStyleBackColor = true;
			this.radioButtonRight.CheckedChanged += new System.EventHandler(this.radioButtonPosition_CheckedChanged);
			// 
			// radioButtonTop
			// 
			this.radioButtonTop.AutoSize = true;
			this.radioButtonTop.Location = new System.Drawing.Point(95, 18);
			this.radioButtonTop.Name = "radioButtonTop";
			this.radioButtonTop.Size = new System.Drawing.Size(14, 13);
			this.radioButtonTop.TabIndex = 1;
			this.radioButtonTop.TabStop = true;
			this.radioButtonTop.UseVisualStyleBackColor = true;
			this.radioButtonTop.CheckedChanged += new System.EventHandler(this.radioButtonPosition_CheckedChanged);
			// 
			// propertiesBoxTerminator
			// 
			this.propertiesBoxTerminator.Location = new System.Drawing.Point(68, 37);
			this.propertiesBoxTerminator.Name = "propertiesBoxTerminator";
			this.propertiesBoxTerminator.SelectedItem = null;
			this.propertiesBoxTerminator.Size = new System.Drawing.Size(68, 38);
			this.propertiesBoxTerminator.TabIndex = 0;
			// 
			// textBoxComponentName
			// 
			this.textBoxComponentName.Location = new System.Drawing.Point(114, 18);
			this.textBoxComponentName.Name = "textBoxComponentName";
			this.textBoxComponentName.Size = new System.Drawing.Size(79, 20);
			this.textBoxComponentName.TabIndex = 25;
			this.textBoxComponentName.TextChanged += new System.EventHandler(this.textBoxComponentName_TextChanged);
			// 
			// checkBoxDisplay
			// 
			this.checkBoxDisplay.AutoSize = true;
			this.checkBoxDisplay.Location = new System.Drawing.Point(200, 20);
			this.checkBoxDisplay.Name = "checkBoxDisplay";
			this.checkBoxDisplay.Size = new System.Drawing.Size(81, 17);
			this.checkBoxDisplay.TabIndex = 26;
			this.checkBoxDisplay.Text = "~DoDisplay";
			this.checkBoxDisplay.UseVisualStyleBackColor = true;
			// 
			// labelComponentName
			// 
			this.labelComponentName.AutoSize = true;
			this.labelComponentName.Location = new System.Drawing.Point(12, 21);
			this.labelComponentName.Name = "labelComponentName";
			this.labelComponentName.Size = new System.Drawing.Size(56, 13);
			this.labelComponentName.TabIndex = 24;
			this.labelComponentName.Text = "~ObjectID";
			// 
			// MecLabPneuConnector
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(358, 230);
			this.Controls.Add(this.groupBoxTerminator);
			this.Controls.Add(this.textBoxComponentName);
			this.Controls.Add(this.checkBoxDisplay);
			this.Controls.Add(this.labelComponentName);
			this.Controls.Add(this.buttonHelpX);
			this.Controls.Add(this.ButtonApply);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MecLabPneuConnector";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "~PneumaticConnector";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MecLabPneuConnector_FormClosed);
			this.Load += new System.EventHandler(this.MecLabPneuConnector_Load);
			this.groupBoxTerminator.ResumeLayout(false);
			this.groupBoxTerminator.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		public System.Windows.Forms.Button buttonHelpX;
		public System.Windows.Forms.Button ButtonApply;
		public System.Windows.Forms.Button ButtonCancel;
		public System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.GroupBox groupBoxTerminator;
		private System.Windows.Forms.RadioButton radioButtonBottom;
		private System.Windows.Forms.RadioButton radioButtonLeft;
		private System.Windows.Forms.RadioButton radioButtonRight;
		private System.Windows.Forms.RadioButton radioButtonTop;
		private SymCtrl.PropertiesBox propertiesBoxTerminator;
		private System.Windows.Forms.TextBox textBoxComponentName;
		private System.Windows.Forms.CheckBox checkBoxDisplay;
		private System.Windows.Forms.Label labelComponentName;


	}
}
