/*
 * Implements a Windows Forms control that draws a rotary knob as a wheel, a lever or a stick and
 * keeps a value in radians, clamped to Minimum..Maximum. The value changes through the Value
 * setter, mouse drags, the mouse wheel and double-clicks, and each path raises ValueChanged. A
 * drag adds the angle between mouse moves to steeringWheelAngle, so several full turns add up;
 * displayAngle holds that angle modulo 2π for drawing. With Animate on, a 20 ms timer eases the
 * angle toward a stored target instead of jumping. Painting draws the chosen shape four times,
 * from wide and light to thin and dark, to give it shading.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
#pragma warning disable 1591

namespace SteeringWheelCtrl
{
	/// <summary>
	/// Summary description for steeringWheel.
	/// </summary>
	public class steeringWheel : System.Windows.Forms.UserControl
	{
		public enum DIRECTION {Clockwise, Anticlockwise};
		public event System.EventHandler ValueChanged;
		public enum STYLE { none, Wheel, lever };
		/// <summary>
		/// Total turned angle, not wrapped, so it can pass 2π when Maximum allows more than one
		/// turn; Value reads it directly.
		/// </summary>
		double steeringWheelAngle=0;	//radians

		/// <summary>
		/// Mouse angle minus displayAngle at press time; MouseMove subtracts it so the point
		/// grabbed stays under the cursor.
		/// </summary>
		double mouseDownAngle;
		/// <summary>
		/// steeringWheelAngle % 2π; C# keeps the sign of the dividend, so a negative total gives a
		/// value in (-2π, 0].
		/// </summary>
		double displayAngle;
		/// <summary>
		/// displayAngle after the last mouse event, used to find the change per move.
		/// </summary>
		double previousAngle;
		/// <summary>
		/// Angle drawn instead of displayAngle when ScrollEnabled is true; set only through
		/// PreviewAngle.
		/// </summary>
		double steeringWheelPreDiff;

		/// <summary>
		/// Clamped goal the animation timer moves steeringWheelAngle toward.
		/// </summary>
		double steeringWheelTargetAngle;

		bool animate=false;
		bool Scrollable=false;
		bool debug=false;
		bool test=false;


		double minimum=0;
		double maximum=100;
		double offset=0;

		bool interacting=false;

		Timer tmrSWAnimate;

		Color wheelColor = Color.Black;
		/// <summary>
		/// Flips both drawing and mouse angles; -1 matches the default Clockwise orientation, so a
		/// rising value turns the shape clockwise on screen.
		/// </summary>
		double directionSign = -1;

		DIRECTION orientation = DIRECTION.Clockwise;
		STYLE style = STYLE.Wheel;

        private Timer tmrScroll;

        public bool IsInteracting
		{
			// True during a drag, for 500 ms after a scroll step when scrolling is on, or whenever
			// test is set.
			get{ return test || interacting; }
		}

		#region Scroll Handler
		protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Marks the control busy and restarts the one-shot tmrScroll; its tick clears the flag
            // unless a drag has since captured the mouse.
            if(Scrollable && !Capture)
            {
                interacting = true;
                tmrScroll.Interval = 500;
                tmrScroll.Enabled=true;
            }
            // Each delta unit adds 0.2°; one standard notch of 120 adds 24°, about 0.419 rad. This
            // runs even when scrolling is off, and the setter clamps it.
            this.Value = steeringWheelAngle + e.Delta * (0.2 * System.Math.PI / 180);
		}
        #endregion

        #region Public properties	
        public Color WheelColor
		{	
			get{ return wheelColor; }
			set{ wheelColor = value; }
		}

		public double Minimum
		{
			get{ return minimum; }
			set{ minimum = value; }
		}

		public double Maximum
		{
			get{ return maximum; }
			set{ maximum = value; }
		}

		public double Offset
		{
			get{ return offset; }
			set{ offset = value; }
		}

		public bool Animate
		{
			get{ return animate; }
			set{ animate = value; }
		}

		public bool ScrollEnabled
		{
			get{ return Scrollable; }
			set{ Scrollable = value; }
		}

		public DIRECTION Orientation
		{
			get{ return orientation; }
			set
			{
				orientation = value;
				// Anticlockwise gives +1, which keeps the screen's counter-clockwise math angle;
				// Clockwise gives -1, which mirrors it.
				directionSign = (orientation == DIRECTION.Anticlockwise) ? 1 : -1;
			}
		}

		public double Value
		{
			// During animation this returns the current angle, not the last value assigned.
			get{ return steeringWheelAngle; }
			set
			{
				steeringWheelTargetAngle = value;
				// Clamps before both branches, so the animation target is never out of range.
				if(steeringWheelTargetAngle < Minimum) steeringWheelTargetAngle = Minimum;
				if(steeringWheelTargetAngle > Maximum) steeringWheelTargetAngle = Maximum;
				if(animate)
				{
					if(steeringWheelTargetAngle < Minimum) steeringWheelTargetAngle = Minimum;
					if(steeringWheelTargetAngle > Maximum) steeringWheelTargetAngle = Maximum;
					// The angle stays put here; tmrSWAnimate_Tick moves it and raises ValueChanged
					// on each step.
					tmrSWAnimate.Start(); 
				}
				else
				{
					steeringWheelAngle = steeringWheelTargetAngle;
					displayAngle = steeringWheelAngle % (2 * System.Math.PI);
					Invalidate();
					// Update paints at once, so the control is redrawn before handlers of
					// ValueChanged run.
					Update();
					if(ValueChanged != null)
						ValueChanged(this, new System.EventArgs());
				}
			}
		}

		public double PreviewAngle
		{
			get{ return steeringWheelPreDiff; }
			set
			{
				// Repaints only for a change larger than 1e-6 rad; the new value is stored before
				// the queued paint runs.
				if(System.Math.Abs(steeringWheelPreDiff - value) > 0.000001) Invalidate();
					steeringWheelPreDiff = value;
			}
		}
		public STYLE Style
		{
			get{ return style; }
			set{ style=value; }
		}

		public bool Debug
		{
			get{ return debug; }
			set{ debug = value; }
		}
		#endregion

		#region
		public steeringWheel()
		{
			InitializeComponent();
		}
		#endregion

		/// <summary>
		/// Draws a rim inset 3 px, a hub disk, three spokes 120° apart and a gray cap. exp widens
		/// the pen (5 + 2·exp) and the hub; only the last pass, exp = -2, adds the red dot on the
		/// first spoke that marks the zero position.
		/// </summary>
		private void DrawWheel(System.Drawing.Graphics g, double steeringWheelAngle, int w, int h, int cx, int cy, System.Drawing.Color col, int exp)
		{
			try
			{
				using (Pen pen = new Pen(col, 5 + 2 * exp))
				{
					g.DrawEllipse(pen, new Rectangle(cx - w / 2 + 3, cy - h / 2 + 3, w - 6, h - 6));

					using (SolidBrush brush = new SolidBrush(col))
					{
						g.FillEllipse(brush, new Rectangle(cx - w / 10 - exp, cy - h / 10 - exp, w / 5 + 2 * exp, h / 5 + 2 * exp));
					}

					double angleStep = 2 * System.Math.PI / 3 * directionSign;
					bool markFirst = true;
					// Adding π/2 puts the first spoke straight up at value 0; screen y runs down,
					// so y uses -Sin.
					double angle = steeringWheelAngle * directionSign + System.Math.PI / 2;

					for (int i = 0; i < 3; i++)
					{
						double x1 = System.Math.Cos(angle) * (w - 2) / 2;
						double y1 = -System.Math.Sin(angle) * (h - 2) / 2;
						g.DrawLine(pen, cx, cy, cx + (int)System.Math.Round(x1), cy + (int)System.Math.Round(y1));

						if (markFirst && exp == -2)
						{
							// Moving back 4 px centres the 8×8 dot on a point 3 px inside the rim.
							x1 = System.Math.Cos(angle) * (w - 6) / 2 - 4;
							y1 = -System.Math.Sin(angle) * (h - 6) / 2 - 4;

							using (SolidBrush brush = new SolidBrush(Color.Red))
							{
								g.FillEllipse(brush, new Rectangle(cx + (int)System.Math.Round(x1), cy + (int)System.Math.Round(y1), 8, 8));
							}

							markFirst = false;
						}

						angle += angleStep;
					}

					using (SolidBrush brush = new SolidBrush(Color.Gray))
					{
						g.FillEllipse(brush, new Rectangle(cx - w / 20, cy - h / 20, w / 10 - 1, h / 10 - 1));
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Draws ten spokes 36° apart that reach past the rim, then covers them with a gray disk
		/// inset 6 px and a dark disk of half size, so only the spoke tips show as ridges around
		/// the knob edge.
		/// </summary>
		private void DrawLever(System.Drawing.Graphics g, double steeringWheelAngle, int w, int h, int cx, int cy, System.Drawing.Color col, int exp)
		{
			try
			{
				using (Pen pen = new Pen(col, 9 + 2 * exp))
				{
					using (SolidBrush brush = new SolidBrush(col))
					{
						g.FillEllipse(brush, new Rectangle(cx - w / 2 + 1, cy - h / 2 + 1, w - 2, h - 2));
					}

					using (SolidBrush brush = new SolidBrush(col))
					{
						g.FillEllipse(brush, new Rectangle(cx - w / 10 - exp, cy - h / 10 - exp, w / 5 + 2 * exp, h / 5 + 2 * exp));
					}

					double angleStep = 2 * System.Math.PI / 10 * directionSign;
					bool markFirst = true;
					double angle = steeringWheelAngle * directionSign + System.Math.PI / 2;

					for (int i = 0; i < 10; i++)
					{
						double x1 = System.Math.Cos(angle) * (w + 2) / 2;
						double y1 = -System.Math.Sin(angle) * (h + 2) / 2;
						g.DrawLine(pen, cx, cy, cx + (int)System.Math.Round(x1), cy + (int)System.Math.Round(y1));

						if (markFirst && exp == -2)
						{
							x1 = System.Math.Cos(angle) * (w - 6) / 2 - 3;
							y1 = -System.Math.Sin(angle) * (h - 6) / 2 - 3;

							using (SolidBrush brush = new SolidBrush(Color.Red))
							{
								g.FillEllipse(brush, new Rectangle(cx + (int)System.Math.Round(x1), cy + (int)System.Math.Round(y1), 6, 6));
							}

							markFirst = false;
						}

						angle += angleStep;
					}

					using (SolidBrush brush = new SolidBrush(Color.Gray))
					{
						g.FillEllipse(brush, new Rectangle(cx - w / 2 + 6, cy - h / 2 + 6, w / 1 - 12, h / 1 - 12));
					}

					using (SolidBrush brush = new SolidBrush(Color.FromArgb(64, 64, 64)))
					{
						g.FillEllipse(brush, new Rectangle(cx - w / 4, cy - h / 4, w / 2, h / 2));
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Draws a line from the pivot plus a four-point polygon along the same direction, 0.25 to
		/// 0.5 of the size out, wider at the outer end (1/18 against 1/22 of the height each side).
		/// </summary>
		private void DrawStick(System.Drawing.Graphics g, double steeringWheelAngle, int w, int h, int cx, int cy, System.Drawing.Color col, int exp)
		{
			try
			{
				using (Pen pen = new Pen(col, 5 + 2 * exp))
				{
					double ang = steeringWheelAngle * directionSign + System.Math.PI / 2;
					double x = System.Math.Cos(ang) * (w - 2) / 2;
					double y = -System.Math.Sin(ang) * (h - 2) / 2;

					g.DrawLine(pen, cx, cy, cx + (int)System.Math.Round(x), cy + (int)System.Math.Round(y));

					//Draws stick
					PointF[] pPlus90DEG = new PointF[4];
					pPlus90DEG[0] = new PointF(0.5F, -(1F / 18) - 2 * exp / (float)h);
					pPlus90DEG[1] = new PointF(0.5F, (1F / 18) + 2 * exp / (float)h);
					pPlus90DEG[2] = new PointF(0.25F, (1F / 22) + 2 * exp / (float)h);
					pPlus90DEG[3] = new PointF(0.25F, -(1F / 22) - 2 * exp / (float)h);

					for (int i = 0; i < pPlus90DEG.Length; i++)
					{
						// Rotates each local point by ang: X runs along the stick and Y across it,
						// scaled by w-2 and h-2, with screen y flipped.
						pPlus90DEG[i] = new PointF(
							(int)System.Math.Round(cx + ((System.Math.Cos(ang) * pPlus90DEG[i].X * (w - 2)) + (System.Math.Sin(ang) * pPlus90DEG[i].Y * (w - 2)))),
							(int)System.Math.Round(cy - (System.Math.Sin(ang) * pPlus90DEG[i].X * (h - 2)) + (System.Math.Cos(ang) * pPlus90DEG[i].Y * (h - 2))));
					}

					using (var brush = new SolidBrush(col))
					{
						g.FillPolygon(brush, pPlus90DEG);
					}

					using (SolidBrush brush = new SolidBrush(Color.Gray))
					{
						g.FillEllipse(brush, new Rectangle(cx - w / 20, cy - h / 20, w / 10 - 1, h / 10 - 1));
					}
				}
			}
			catch { }
		}
        private void Draw(System.Drawing.Graphics g, double angle, int w, int h, int cx, int cy, System.Drawing.Color col, int exp)
        {
            try
            {
                if (style == STYLE.Wheel)
                {
                    DrawWheel(g, angle, w, h, cx, cy, col, exp);
                }
                else if (style == STYLE.lever)
                {
                    DrawLever(g, angle, w, h, cx, cy, col, exp);
                }
                else
                {
                    // The stick's pivot sits 15 px above the bottom edge, so a height of
                    // 2·Height-40 lets the upright stick reach almost to the top.
                    w = this.Width - 40;
                    h = 2 * this.Height - 40;
                    DrawStick(g, angle, w, h, cx, cy, col, exp);
                }
            }
            catch { }
        }
        #region Paint

        private System.Drawing.Color Lighten
            (System.Drawing.Color col, int per)
        {
            // Raises each channel by (100-per)% of 255, capped at 255. per = 100 leaves the colour
            // as it is; per = 50 adds 127.
            int R = col.R + (100 - per) * 255 / 100;
            int G = col.G + (100 - per) * 255 / 100;
            int B = col.B + (100 - per) * 255 / 100;
            R = System.Math.Min(R, 255); G = System.Math.Min(G, 255); B = System.Math.Min(B, 255);
            System.Drawing.Color c = System.Drawing.Color.FromArgb(R, G, B);
            return c;
        }

        private Point Center
        {
            get
            {
                if (style == STYLE.Wheel || style == STYLE.lever)
                {
                    return new Point(this.Width / 2, this.Height / 2);
                }
                else
                {
                    // Pivot point of the stick style, 15 px above the bottom centre.
                    return new Point(this.Width / 2, this.Height - 15);
                }
            }
        }

        private void steeringWheel_Paint
            (object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                // When scrolling is on, the drawing follows PreviewAngle, not the value.
                double angle = (Scrollable ? steeringWheelPreDiff : displayAngle);
                int w = Width - 20, h = Height - 20;
                int cx = Center.X, cy = Center.Y;
                int weakness = 1;
                // When disabled, the percentages halve, so the four passes add 191, 173, 153 and
                // 127 to each channel instead of 127, 89, 51 and 0, which draws a faded shape.
                if (!Enabled) weakness = 2;
                
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                // Passes go from widest and lightest (exp 1, pen 7) to thinnest at full colour
                // (exp -2, pen 1), and each covers the middle of the one before.
                Draw(e.Graphics, angle, w, h, cx, cy, Lighten(WheelColor, 50 / weakness), 1);
                Draw(e.Graphics, angle, w, h, cx, cy, Lighten(WheelColor, 65 / weakness), 0);
                Draw(e.Graphics, angle, w, h, cx, cy, Lighten(WheelColor, 80 / weakness), -1);
                Draw(e.Graphics, angle, w, h, cx, cy, Lighten(WheelColor, 100 / weakness), -2);
                if (debug)
                {
                    e.Graphics.DrawString(System.Math.Round(steeringWheelAngle, 2).ToString(), this.Font, System.Drawing.Brushes.Black, 30, 0);
                    double temp = steeringWheelAngle % (2 * System.Math.PI);
                    e.Graphics.DrawString(System.Math.Round(temp, 2).ToString(), this.Font, System.Drawing.Brushes.Black, (float)(w - 30), 0);
                }
            }
            catch { }
        }
        #endregion

        #region Mouse handlers

        private void CalcMouseAngle
            (MouseEventArgs e, int cx, int cy)
        {
            try
            {
                //calc angle between (centerX,centerY) and (Mouse X and Mouse Y)
                mouseDownAngle = System.Math.Atan2(cy - e.Location.Y,
                    e.Location.X - cx) * directionSign - displayAngle;
            }
            catch { }
        }

        private void steeringWheel_MouseDown(object sender,
            System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                int cx = Center.X;
                int cy = Center.Y;

                Capture = true;
                interacting = true;
                CalcMouseAngle(e, cx, cy);

                // Maps the grab angle into [0, 2π), the same range MouseMove uses for the cursor
                // angle.
                if (mouseDownAngle < 0) mouseDownAngle = 2 * System.Math.PI + mouseDownAngle;
				previousAngle = displayAngle;
            }
            catch{}
        }

        private void steeringWheel_MouseUp(object sender,
            System.Windows.Forms.MouseEventArgs e)
        {
			// With test set, the control stays captured and busy after release.
			if(test) return;
			Capture = false;
			interacting = false;
		}

		private void steeringWheel_MouseMove(object sender,
			System.Windows.Forms.MouseEventArgs e)
        {
			if(Capture == true)
			{
				try
				{
					int cx = Center.X;
					int cy = Center.Y;
					double x1 = System.Math.Atan2(cy - e.Location.Y,
						e.Location.X - cx) * directionSign;
					// Maps into [0, 2π), so the angle jumps by 2π where it crosses from just below
					// 2π to just above 0.
					if(x1 < 0) x1 = 2 * System.Math.PI + x1;

					//angle difference

					displayAngle = (x1 - mouseDownAngle);

					double ax1 = displayAngle - previousAngle;
					// Undoes that jump: going from 6.2 to 0.1 gives -6.1, and adding 2π turns it
					// into about +0.18 rad. Any step larger than π is taken as a crossing of the
					// seam.
					if(System.Math.Abs(ax1) > System.Math.PI)
					{
						if(ax1 < 0) 	ax1 = 2 * System.Math.PI + ax1;
						else 								ax1 -= 2 * System.Math.PI;
					}
					steeringWheelAngle += ax1;

					if(steeringWheelAngle < Minimum) 
					{
						steeringWheelAngle = Minimum;
						displayAngle = steeringWheelAngle % (2 * System.Math.PI);
						// After clamping, recomputes the grab angle from the cursor so the wheel
						// stays at the limit. Further moves then count from here, not from where
						// the cursor first crossed the limit.
						CalcMouseAngle(e, cx, cy);
					}
                  
                    if(steeringWheelAngle > Maximum)
					{
						steeringWheelAngle = Maximum;
						displayAngle = steeringWheelAngle % (2 * System.Math.PI);
						CalcMouseAngle(e, cx, cy);
					}

					previousAngle = displayAngle;

					if(ValueChanged != null)
						ValueChanged(this, new System.EventArgs());

					Invalidate();
					Update();
				}
				catch{}
			}
		}

		private void steeringWheel_MouseDoubleClick
			(object sender,
			System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// Offset is written straight into both fields, not through the Value setter, so
				// neither clamping nor animation applies.
				steeringWheelAngle = displayAngle = Offset;
				if(ValueChanged != null)
					ValueChanged(this, new System.EventArgs());
			}
			catch { }
			this.Invalidate();
		}
		#endregion

        #region Timer handlers

        private void tmrSWAnimate_Tick
			(object sender,
			System.EventArgs e)
		{
			try
			{
				// Each 20 ms tick covers a quarter of the remaining gap and snaps once within 0.01
				// rad. Going from 0 to 1 leaves 0.75ⁿ, which falls below 0.01 after 17 ticks,
				// about 340 ms.
				double error = 0.01;
				double rate = 0.25;

				if(System.Math.Abs(steeringWheelTargetAngle - Value) > 0.00001)
				{
					if(steeringWheelAngle < steeringWheelTargetAngle && steeringWheelAngle < steeringWheelTargetAngle - error)
					{
						steeringWheelAngle += (steeringWheelTargetAngle - steeringWheelAngle) * rate;
						if(steeringWheelAngle < steeringWheelTargetAngle)
						{
							UpdateAnimationStep();
							return;
						}
					}

					if(steeringWheelAngle > steeringWheelTargetAngle && steeringWheelAngle > steeringWheelTargetAngle + error)
					{
						steeringWheelAngle -= (steeringWheelAngle - steeringWheelTargetAngle) * rate;
						if(steeringWheelAngle > steeringWheelTargetAngle)
						{
							UpdateAnimationStep();
							return;
						}
					}
					
					// The snap branch is the only place the timer stops; it is reached once a step
					// would come within error of the target.
					steeringWheelAngle = steeringWheelTargetAngle;
					displayAngle = steeringWheelAngle % (2 * System.Math.PI);
					tmrSWAnimate.Stop();
				}

				Invalidate();
				Update();
				if(ValueChanged != null)
					ValueChanged(this, new System.EventArgs());
			}
			catch {}
		}

		private void UpdateAnimationStep()
        {
            try
            {
                // Keeps displayAngle in step with each intermediate angle so the frame shows the
                // animated position.
                displayAngle = steeringWheelAngle % (2 * System.Math.PI);
                Invalidate();
                Update();
                if(ValueChanged != null)
                    ValueChanged(this, new System.EventArgs());
            }
			catch{}
		}

		private void tmrScroll_Tick
			(object sender,
			System.EventArgs e)
		{
            // Runs once per scroll burst; OnMouseWheel starts the timer again on every step, so
            // busy ends 500 ms after the last one.
            tmrScroll.Enabled=false;
            if (!Capture)
            {
                interacting = false;
            }
        }
		#endregion
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				// components holds both timers, so disposing it stops and frees them.
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Builds the two timers inside components and wires the paint and mouse handlers. Double
        /// buffering keeps the Invalidate and Update calls made on each mouse move from flickering.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrSWAnimate = new System.Windows.Forms.Timer(this.components);
            this.tmrScroll = new System.Windows.Forms.Timer(this.components);

            this.SuspendLayout();
            // 
            // tmrSWAnimate
            // 
            this.tmrSWAnimate.Interval = 20;
            this.tmrSWAnimate.Tick += new System.EventHandler(this.tmrSWAnimate_Tick);
            // 
            // tmrScroll
            //
            this.tmrScroll.Interval = 500;
            this.tmrScroll.Tick += new System.EventHandler(this.tmrScroll_Tick);
            // 
            // steeringWheel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "steeringWheel";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.steeringWheel_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.steeringWheel_MouseMove);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.steeringWheel_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.steeringWheel_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.steeringWheel_MouseUp);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
