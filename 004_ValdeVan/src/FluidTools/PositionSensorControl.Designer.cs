namespace FluidTools
{
	partial class PositionSensorControl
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
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxSensor = new System.Windows.Forms.ComboBox();
			this.diagramControl = new CompCtrls.PositionSensorDiagramPanel();
			this.checkBoxDisplay = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 302);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "~PositionSensor";
			// 
			// comboBoxSensor
			// 
			this.comboBoxSensor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.comboBoxSensor.FormattingEnabled = true;
			this.comboBoxSensor.Location = new System.Drawing.Point(127, 299);
			this.comboBoxSensor.Name = "comboBoxSensor";
			this.comboBoxSensor.Size = new System.Drawing.Size(208, 21);
			this.comboBoxSensor.TabIndex = 2;
			this.comboBoxSensor.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSensor_SelectedIndexChanged);
			this.comboBoxSensor.TextChanged += new System.EventHandler(this.ComboBoxSensor_TextChanged);
			// 
			// diagramControl
			// 
			this.diagramControl.Location = new System.Drawing.Point(3, 3);
			this.diagramControl.Name = "diagramControl";
			this.diagramControl.Size = new System.Drawing.Size(520, 290);
			this.diagramControl.TabIndex = 0;
			// 
			// checkBoxDisplay
			// 
			this.checkBoxDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBoxDisplay.AutoSize = true;
			this.checkBoxDisplay.Location = new System.Drawing.Point(341, 301);
			this.checkBoxDisplay.Name = "checkBoxDisplay";
			this.checkBoxDisplay.Size = new System.Drawing.Size(81, 17);
			this.checkBoxDisplay.TabIndex = 3;
			this.checkBoxDisplay.Text = "~DoDisplay";
			this.checkBoxDisplay.UseVisualStyleBackColor = true;
			// 
			// PositionSensorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.checkBoxDisplay);
			this.Controls.Add(this.comboBoxSensor);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.diagramControl);
			this.Name = "PositionSensorControl";
			this.Size = new System.Drawing.Size(526, 327);
			this.Load += new System.EventHandler(this.Control_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public CompCtrls.PositionSensorDiagramPanel diagramControl;
		public System.Windows.Forms.Label label1;
		public System.Windows.Forms.ComboBox comboBoxSensor;
		public System.Windows.Forms.CheckBox checkBoxDisplay;
	}
}
