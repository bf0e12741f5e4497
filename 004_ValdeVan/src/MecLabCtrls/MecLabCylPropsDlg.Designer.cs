namespace MecLabCtrls
{
	partial class MecLabCylPropsDlg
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
			this.checkBoxDisplay = new System.Windows.Forms.CheckBox();
			this.textBoxComponentName = new System.Windows.Forms.TextBox();
			this.labelComponentName = new System.Windows.Forms.Label();
			this.buttonHelpX = new System.Windows.Forms.Button();
			this.ButtonApply = new System.Windows.Forms.Button();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.posSensorCtrl = new CompCtrls.PosSensorCtrl();
			this.SuspendLayout();
			// 
			// checkBoxDisplay
			// 
			this.checkBoxDisplay.AutoSize = true;
			this.checkBoxDisplay.Location = new System.Drawing.Point(227, 23);
			this.checkBoxDisplay.Name = "checkBoxDisplay";
			this.checkBoxDisplay.Size = new System.Drawing.Size(81, 17);
			this.checkBoxDisplay.TabIndex = 2;
			this.checkBoxDisplay.Text = "~DoDisplay";
			this.checkBoxDisplay.UseVisualStyleBackColor = true;
			// 
			// textBoxComponentName
			// 
			this.textBoxComponentName.Location = new System.Drawing.Point(121, 21);
			this.textBoxComponentName.Name = "textBoxComponentName";
			this.textBoxComponentName.Size = new System.Drawing.Size(100, 20);
			this.textBoxComponentName.TabIndex = 1;
			this.textBoxComponentName.TextChanged += new System.EventHandler(this.textBoxComponentName_TextChanged);
			// 
			// labelComponentName
			// 
			this.labelComponentName.AutoSize = true;
			this.labelComponentName.Location = new System.Drawing.Point(12, 24);
			this.labelComponentName.Name = "labelComponentName";
			this.labelComponentName.Size = new System.Drawing.Size(56, 13);
			this.labelComponentName.TabIndex = 0;
			this.labelComponentName.Text = "~ObjectID";
			// 
			// buttonHelpX
			// 
			this.buttonHelpX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonHelpX.Location = new System.Drawing.Point(409, 242);
			this.buttonHelpX.Name = "buttonHelpX";
			this.buttonHelpX.Size = new System.Drawing.Size(75, 23);
			this.buttonHelpX.TabIndex = 6;
			this.buttonHelpX.Text = "~ButtonHelp";
			this.buttonHelpX.UseVisualStyleBackColor = true;
			this.buttonHelpX.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// ButtonApply
			// 
			this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonApply.Location = new System.Drawing.Point(313, 242);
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
			this.ButtonCancel.Location = new System.Drawing.Point(232, 242);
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
			this.ButtonOK.Location = new System.Drawing.Point(151, 242);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 3;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// posSensorCtrl
			// 
			this.posSensorCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.posSensorCtrl.Location = new System.Drawing.Point(12, 47);
			this.posSensorCtrl.Name = "posSensorCtrl";
			this.posSensorCtrl.Size = new System.Drawing.Size(472, 189);
			this.posSensorCtrl.TabIndex = 7;
			// 
			// MecLabCylPropsDlg
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(496, 277);
			this.Controls.Add(this.posSensorCtrl);
			this.Controls.Add(this.checkBoxDisplay);
			this.Controls.Add(this.textBoxComponentName);
			this.Controls.Add(this.labelComponentName);
			this.Controls.Add(this.buttonHelpX);
			this.Controls.Add(this.ButtonApply);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MecLabCylPropsDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MecLabCylPropsDlg";
			this.Load += new System.EventHandler(this.MecLabCylPropsDlg_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckBox checkBoxDisplay;
		private System.Windows.Forms.TextBox textBoxComponentName;
		private System.Windows.Forms.Label labelComponentName;
	}
}
