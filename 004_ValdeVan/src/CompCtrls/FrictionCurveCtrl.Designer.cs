using System.ComponentModel;
using System.Windows.Forms;

namespace CompCtrls
{
	public partial class FrictionCurveCtrl : UserControl
	{
		private IContainer components = null;

		public _c5a_ unitValueEditCtrlDamping;

		public TextBox tbCoordinateY;

		public TextBox tbCoordinateX;

		public _c5a_ unitValueEditCtrlV;

		public _c5a_ unitValueEditCtrlF;

		public _c5a_ unitValueEditCtrlMixedFriction;

		public _c5a_ unitValueEditCtrlBreakawayFriction;

		public CanvasProvider.CanvasProvider canvas1;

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
			this.tbCoordinateY = new System.Windows.Forms.TextBox();
			this.tbCoordinateX = new System.Windows.Forms.TextBox();
			this.unitValueEditCtrlDamping = new CompCtrls._c5a_();
			this.unitValueEditCtrlV = new CompCtrls._c5a_();
			this.unitValueEditCtrlF = new CompCtrls._c5a_();
			this.unitValueEditCtrlMixedFriction = new CompCtrls._c5a_();
			this.unitValueEditCtrlBreakawayFriction = new CompCtrls._c5a_();
			this.canvas1 = new CanvasProvider.CanvasProvider();
			base.SuspendLayout();
			this.tbCoordinateY.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.tbCoordinateY.Location = new System.Drawing.Point(469, 312);
			this.tbCoordinateY.Name = "tbCoordinateY";
			this.tbCoordinateY.ReadOnly = true;
			this.tbCoordinateY.Size = new System.Drawing.Size(69, 20);
			this.tbCoordinateY.TabIndex = 7;
			this.tbCoordinateX.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.tbCoordinateX.Location = new System.Drawing.Point(469, 286);
			this.tbCoordinateX.Name = "tbCoordinateX";
			this.tbCoordinateX.ReadOnly = true;
			this.tbCoordinateX.Size = new System.Drawing.Size(69, 20);
			this.tbCoordinateX.TabIndex = 6;
			this.unitValueEditCtrlDamping.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.unitValueEditCtrlDamping.Label = "~PhysicalViscousDamping";
			this.unitValueEditCtrlDamping._f901_ = true;
			this.unitValueEditCtrlDamping.Location = new System.Drawing.Point(3, 334);
			this.unitValueEditCtrlDamping.Margin = new System.Windows.Forms.Padding(0);
			this.unitValueEditCtrlDamping.Name = "unitValueEditCtrlDamping";
			this.unitValueEditCtrlDamping.Parameter = null;
			this.unitValueEditCtrlDamping.Size = new System.Drawing.Size(461, 24);
			this.unitValueEditCtrlDamping.TabIndex = 5;
			this.unitValueEditCtrlDamping._f903_ = true;
			this.unitValueEditCtrlDamping._f902_ = true;
			this.unitValueEditCtrlV.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.unitValueEditCtrlV.Label = "~PhysicalVelocity";
			this.unitValueEditCtrlV._f901_ = true;
			this.unitValueEditCtrlV.Location = new System.Drawing.Point(3, 283);
			this.unitValueEditCtrlV.Margin = new System.Windows.Forms.Padding(0);
			this.unitValueEditCtrlV.Name = "unitValueEditCtrlV";
			this.unitValueEditCtrlV.Parameter = null;
			this.unitValueEditCtrlV.Size = new System.Drawing.Size(461, 24);
			this.unitValueEditCtrlV.TabIndex = 3;
			this.unitValueEditCtrlV._f903_ = true;
			this.unitValueEditCtrlV._f902_ = true;
			this.unitValueEditCtrlF.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.unitValueEditCtrlF.Label = "~PhysicalForce";
			this.unitValueEditCtrlF._f901_ = true;
			this.unitValueEditCtrlF.Location = new System.Drawing.Point(3, 309);
			this.unitValueEditCtrlF.Margin = new System.Windows.Forms.Padding(0);
			this.unitValueEditCtrlF.Name = "unitValueEditCtrlF";
			this.unitValueEditCtrlF.Parameter = null;
			this.unitValueEditCtrlF.Size = new System.Drawing.Size(461, 24);
			this.unitValueEditCtrlF.TabIndex = 4;
			this.unitValueEditCtrlF._f903_ = true;
			this.unitValueEditCtrlF._f902_ = true;
			this.unitValueEditCtrlMixedFriction.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.unitValueEditCtrlMixedFriction.Label = "~PhysicalMixedFriction";
			this.unitValueEditCtrlMixedFriction._f901_ = true;
			this.unitValueEditCtrlMixedFriction.Location = new System.Drawing.Point(3, 30);
			this.unitValueEditCtrlMixedFriction.Margin = new System.Windows.Forms.Padding(0);
			this.unitValueEditCtrlMixedFriction.Name = "unitValueEditCtrlMixedFriction";
			this.unitValueEditCtrlMixedFriction.Parameter = null;
			this.unitValueEditCtrlMixedFriction.Size = new System.Drawing.Size(461, 24);
			this.unitValueEditCtrlMixedFriction.TabIndex = 1;
			this.unitValueEditCtrlMixedFriction._f903_ = true;
			this.unitValueEditCtrlMixedFriction._f902_ = true;
			this.unitValueEditCtrlBreakawayFriction.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.unitValueEditCtrlBreakawayFriction.Label = "~PhysicalBreakawayFriction";
			this.unitValueEditCtrlBreakawayFriction._f901_ = true;
			this.unitValueEditCtrlBreakawayFriction.Location = new System.Drawing.Point(3, 5);
			this.unitValueEditCtrlBreakawayFriction.Margin = new System.Windows.Forms.Padding(0);
			this.unitValueEditCtrlBreakawayFriction.Name = "unitValueEditCtrlBreakawayFriction";
			this.unitValueEditCtrlBreakawayFriction.Parameter = null;
			this.unitValueEditCtrlBreakawayFriction.Size = new System.Drawing.Size(461, 24);
			this.unitValueEditCtrlBreakawayFriction.TabIndex = 0;
			this.unitValueEditCtrlBreakawayFriction._f903_ = true;
			this.unitValueEditCtrlBreakawayFriction._f902_ = true;
			this.canvas1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.canvas1.Location = new System.Drawing.Point(3, 56);
			this.canvas1.SpacingX = 10u;
			this.canvas1.SpacingY = 10u;
			this.canvas1.Name = "canvas1";
			this.canvas1.Size = new System.Drawing.Size(535, 226);
			this.canvas1.TabIndex = 2;
			this.canvas1.LinearZoomX = true;
			this.canvas1.LogZoomRangeX = 0;
			this.canvas1._f11b_ = 0.0;
			this.canvas1._f11a_ = 0.0;
			this.canvas1.LinearZoomY = true;
			this.canvas1.LogZoomRangeY = 0;
			this.canvas1._f11d_ = 0.0;
			this.canvas1._f11c_ = 0.0;
			this.canvas1._f12c_ = false;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.unitValueEditCtrlDamping);
			base.Controls.Add(this.tbCoordinateY);
			base.Controls.Add(this.tbCoordinateX);
			base.Controls.Add(this.unitValueEditCtrlV);
			base.Controls.Add(this.unitValueEditCtrlF);
			base.Controls.Add(this.unitValueEditCtrlMixedFriction);
			base.Controls.Add(this.unitValueEditCtrlBreakawayFriction);
			base.Controls.Add(this.canvas1);
			base.Name = "FrictionCurveCtrl";
			base.Size = new System.Drawing.Size(541, 359);
			base.Load += new System.EventHandler(FrictionCurveCtrl_Load);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
