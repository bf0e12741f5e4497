namespace FluidTools
{
	partial class AmbientConditionsControl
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
			this.buttonReset = new System.Windows.Forms.Button();
			this.paramAtmosphericPressure = new CompCtrls._c5a_();
			this.paramAmbientTemperature = new CompCtrls._c5a_();
			this.SuspendLayout();
			// 
			// buttonReset
			// 
			this.buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonReset.Location = new System.Drawing.Point(411, 80);
			this.buttonReset.Name = "buttonReset";
			this.buttonReset.Size = new System.Drawing.Size(96, 23);
			this.buttonReset.TabIndex = 10;
			this.buttonReset.Text = "~ButtonReset";
			this.buttonReset.UseVisualStyleBackColor = true;
			// 
			// paramAtmosphericPressure
			// 
			this.paramAtmosphericPressure.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.paramAtmosphericPressure.AutoSize = true;
			this.paramAtmosphericPressure.Label = "~AtmosphericPressure";
			this.paramAtmosphericPressure.Location = new System.Drawing.Point(0, 30);
			this.paramAtmosphericPressure.Margin = new System.Windows.Forms.Padding(0);
			this.paramAtmosphericPressure.Name = "paramAtmosphericPressure";
			this.paramAtmosphericPressure.Parameter = null;
			this.paramAtmosphericPressure.Size = new System.Drawing.Size(507, 24);
			this.paramAtmosphericPressure.TabIndex = 1;
			this.paramAtmosphericPressure._f903_ = true;
			this.paramAtmosphericPressure._f902_ = true;
			// 
			// paramAmbientTemperature
			// 
			this.paramAmbientTemperature.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.paramAmbientTemperature.AutoSize = true;
			this.paramAmbientTemperature.Label = "~AmbientTemperature";
			this.paramAmbientTemperature.Location = new System.Drawing.Point(0, 2);
			this.paramAmbientTemperature.Margin = new System.Windows.Forms.Padding(0);
			this.paramAmbientTemperature.Name = "paramAmbientTemperature";
			this.paramAmbientTemperature.Parameter = null;
			this.paramAmbientTemperature.Size = new System.Drawing.Size(507, 24);
			this.paramAmbientTemperature.TabIndex = 0;
			this.paramAmbientTemperature._f903_ = true;
			this.paramAmbientTemperature._f902_ = true;
			// 
			// AmbientConditionsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonReset);
			this.Controls.Add(this.paramAtmosphericPressure);
			this.Controls.Add(this.paramAmbientTemperature);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "AmbientConditionsControl";
			this.Size = new System.Drawing.Size(511, 106);
			this.Load += new System.EventHandler(this.Control_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public System.Windows.Forms.Button buttonReset;
		public CompCtrls._c5a_ paramAmbientTemperature;
		public CompCtrls._c5a_ paramAtmosphericPressure;
	}
}
