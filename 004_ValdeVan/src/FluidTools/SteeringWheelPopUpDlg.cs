/*
 * A fixed tool window, placed by its caller, that holds a wheel control ranging from 0 to 100,
 * three labels and a timer. Losing activation turns the timer off. The load, display update, wheel
 * change and tick handlers have no statements, so the circuit, parameter and value fields are not
 * read or written by the code in this class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;

namespace FluidTools
{
	public class SteeringWheelPopUpDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fixed en-US format, so number text does not follow the user's culture settings.
		/// </summary>
		public static NumberFormatInfo numberFormat = new CultureInfo("en-US", false).NumberFormat;
		/// <summary>
		/// Math.Atan(1) * 4 is pi, so this is pi / 180, about 0.01745 radians per degree; 30
		/// degrees gives about 0.5236.
		/// </summary>
		private double degToRad = (Math.Atan(1) * 4 / 180);
		private double factor = 0.500;
		private int angleRange = 30;
		public SteeringWheelPopUpDlg()
		{
			InitializeComponent();
		}

		Point popupLocation;
		MainFrame mainFrame;
		GalriVia.FTCircuit circ;

		GalriVia.FTKB.KBClass.FTParameterReal parameter1;
		GalriVia.FTKB.KBClass.FTParameterReal parameter2;
		GalriVia.FTKB.KBClass.FTParameterReal parameter3;

		double currentValue = 0;

		private System.ComponentModel.IContainer components;
		private SteeringWheelCtrl._c2ba_ steeringWheel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label label1;

		private void SteeringWheelPopUpDlg_Deactivate(object sender, System.EventArgs e)
		{
			timer1.Enabled = false;
		}

		private void SteeringWheelPopUpDlg_Load(object sender, System.EventArgs e)
		{
		}

		void UpdateDisplay()
		{
		}

		private void steeringWheel_ValueChanged(object sender, System.EventArgs e)
		{
		}

		private void timer1_Tick(object sender, EventArgs e)
		{

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.steeringWheel = new SteeringWheelCtrl._c2ba_();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// steeringWheel
			// 
			this.steeringWheel._f4e10_ = false;
			this.steeringWheel.Debug = false;
			this.steeringWheel._f4e11_ = true;
			this.steeringWheel._f4e0e_ = System.Drawing.Color.Black;
			this.steeringWheel.Location = new System.Drawing.Point(19, 12);
			this.steeringWheel.Maximum = 100D;
			this.steeringWheel.Minimum = 0D;
			this.steeringWheel.Name = "steeringWheel";
			this.steeringWheel.Orientation = SteeringWheelCtrl._c2ba_._f4e03_.Clockwise;
			this.steeringWheel._f4e0f_ = 0D;
			this.steeringWheel.Size = new System.Drawing.Size(150, 150);
			this.steeringWheel.Style = SteeringWheelCtrl._c2ba_._f3e08_.Wheel;
			this.steeringWheel.TabIndex = 2;
			this.steeringWheel.Value = 0D;
			this.steeringWheel._f4e12_ = 0D;
			this.steeringWheel.ValueChanged += new System.EventHandler(this.steeringWheel_ValueChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(156, 53);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(35, 13);
			this.label3.TabIndex = 13;
			this.label3.Text = "label3";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(156, 31);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(35, 13);
			this.label2.TabIndex = 12;
			this.label2.Text = "label2";
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(156, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 14;
			this.label1.Text = "label1";
			// 
			// SteeringWheelPopUpDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(188, 175);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.steeringWheel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SteeringWheelPopUpDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "SteeringWheelPopUpDlg";
			this.Deactivate += new System.EventHandler(this.SteeringWheelPopUpDlg_Deactivate);
			this.Load += new System.EventHandler(this.SteeringWheelPopUpDlg_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
