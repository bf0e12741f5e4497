namespace CompCtrls
{
	partial class DoubleJoystickExternalPopUpDlg
	{
		//
		// DoubleJoystickExternalPopUpDlg.Designer.cs includes all UI form designer code part that is used to display
		// all elements on the user-interface including all controls
		//

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxForce2 = new System.Windows.Forms.TextBox();
			this.textBoxForce1 = new System.Windows.Forms.TextBox();
			this.ctrlForce2 = new SteeringWheelCtrl._c2ba_();
			this.ctrlForce1 = new SteeringWheelCtrl._c2ba_();
			this.updateTimer = new System.Windows.Forms.Timer( this.components );
			this.checkBoxUserHold = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point( 279, 15 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 15, 13 );
			this.label2.TabIndex = 13;
			this.label2.Text = "%";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point( 123, 15 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 15, 13 );
			this.label1.TabIndex = 12;
			this.label1.Text = "%";
			// 
			// textBoxForce2
			// 
			this.textBoxForce2.Location = new System.Drawing.Point( 193, 12 );
			this.textBoxForce2.Name = "textBoxForce2";
			this.textBoxForce2.ReadOnly = true;
			this.textBoxForce2.Size = new System.Drawing.Size( 80, 20 );
			this.textBoxForce2.TabIndex = 10;
			this.textBoxForce2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxForce2.TextChanged += new System.EventHandler( this.textBoxForce2_TextChanged );
			// 
			// textBoxForce1
			// 
			this.textBoxForce1.Location = new System.Drawing.Point( 37, 12 );
			this.textBoxForce1.Name = "textBoxForce1";
			this.textBoxForce1.ReadOnly = true;
			this.textBoxForce1.Size = new System.Drawing.Size( 80, 20 );
			this.textBoxForce1.TabIndex = 8;
			this.textBoxForce1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxForce1.TextChanged += new System.EventHandler( this.textBoxForce1_TextChanged );
			// 
			// ctrlForce2
			// 
			this.ctrlForce2._f4e10_ = false;
			this.ctrlForce2.Debug = false;
			this.ctrlForce2._f4e11_ = true;
			this.ctrlForce2._f4e0e_ = System.Drawing.Color.Black;
			this.ctrlForce2.Location = new System.Drawing.Point( 168, 38 );
			this.ctrlForce2.Maximum = 100;
			this.ctrlForce2.Minimum = 0;
			this.ctrlForce2.Name = "ctrlForce2";
			this.ctrlForce2.Orientation = SteeringWheelCtrl._c2ba_._f4e03_.Clockwise;
			this.ctrlForce2._f4e0f_ = 0;
			this.ctrlForce2.Size = new System.Drawing.Size( 150, 75 );
			this.ctrlForce2.Style = SteeringWheelCtrl._c2ba_._f3e08_.lever;
			this.ctrlForce2.TabIndex = 11;
			this.ctrlForce2.Value = 0;
			this.ctrlForce2._f4e12_ = 0;
			this.ctrlForce2.ValueChanged += new System.EventHandler( this.ctrlForce2_ValueChanged );
			// 
			// ctrlForce1
			// 
			this.ctrlForce1._f4e10_ = false;
			this.ctrlForce1.Debug = false;
			this.ctrlForce1._f4e11_ = true;
			this.ctrlForce1._f4e0e_ = System.Drawing.Color.Black;
			this.ctrlForce1.Location = new System.Drawing.Point( 12, 38 );
			this.ctrlForce1.Maximum = 100;
			this.ctrlForce1.Minimum = 0;
			this.ctrlForce1.Name = "ctrlForce1";
			this.ctrlForce1.Orientation = SteeringWheelCtrl._c2ba_._f4e03_.Clockwise;
			this.ctrlForce1._f4e0f_ = 0;
			this.ctrlForce1.Size = new System.Drawing.Size( 150, 75 );
			this.ctrlForce1.Style = SteeringWheelCtrl._c2ba_._f3e08_.lever;
			this.ctrlForce1.TabIndex = 9;
			this.ctrlForce1.Value = 0;
			this.ctrlForce1._f4e12_ = 0;
			this.ctrlForce1.ValueChanged += new System.EventHandler( this.ctrlForce1_ValueChanged );
			// 
			// updateTimer
			// 
			this.updateTimer.Tick += new System.EventHandler( this.updateTimer_Tick );
			// 
			// checkBoxUserHold
			// 
			this.checkBoxUserHold.AutoSize = true;
			this.checkBoxUserHold.Location = new System.Drawing.Point( 12, 119 );
			this.checkBoxUserHold.Name = "checkBoxUserHold";
			this.checkBoxUserHold.Size = new System.Drawing.Size( 151, 17 );
			this.checkBoxUserHold.TabIndex = 14;
			this.checkBoxUserHold.Text = "~OptionHoldJoystickValue";
			this.checkBoxUserHold.UseVisualStyleBackColor = true;
			this.checkBoxUserHold.CheckedChanged += new System.EventHandler( this.checkBoxUserHold_CheckedChanged );
			// 
			// DoubleJoystickExternalPopUpDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 330, 147 );
			this.Controls.Add( this.checkBoxUserHold );
			this.Controls.Add( this.label2 );
			this.Controls.Add( this.label1 );
			this.Controls.Add( this.textBoxForce2 );
			this.Controls.Add( this.textBoxForce1 );
			this.Controls.Add( this.ctrlForce2 );
			this.Controls.Add( this.ctrlForce1 );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DoubleJoystickExternalPopUpDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "DoubleJoystickExternalPopUpDlg";
			this.Deactivate += new System.EventHandler( this.DoubleJoystickExternalPopUpDlg_Deactivate );
			this.Load += new System.EventHandler( this.DoubleJoystickExternalPopUpDlg_Load );
			this.ResumeLayout( false );
			this.PerformLayout();

		}


		#endregion

		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxForce2;
		private System.Windows.Forms.TextBox textBoxForce1;
		private SteeringWheelCtrl._c2ba_ ctrlForce2;
		private SteeringWheelCtrl._c2ba_ ctrlForce1;
		private System.Windows.Forms.Timer updateTimer;
		private System.Windows.Forms.CheckBox checkBoxUserHold;
	}
}
