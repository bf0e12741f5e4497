/*
 * A pop-up form with two side-by-side joystick controls, each paired with a text box and a "%"
 * label. InitializeComponent builds this layout and wires the Load, Deactivate, TextChanged and
 * ValueChanged handlers. On Load the form places itself around anchorPoint, gives both joysticks a
 * scaled percent range, and fills each text box from paramValue1 or paramValue2. When the form
 * loses activation, it hands itself to the ClosePopUpDialog delegate.
 */
namespace CompCtrls
{
    using GalriVia;
    using static GalriVia.FTKB;
    using SteeringWheelCtrl;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using FTParameters = GalriVia.FTKB.KBClass;

    public class DoubleJoystickPopUpDlg : Form
    {
        private Point anchorPoint;
        private Form ownerForm;
        private FTCircuit circ;
        private FTComponent comp;
        private ClosePopUpDialogDelegate ClosePopUpDialog;
        private FTParameters.FTParameterReal paramValue1;
        private FTParameters.FTParameterReal param1;
        private FTParameters.FTParameterReal paramA1;
        private FTParameters.FTParameterReal paramB1;
        private FTParameters.FTParameterReal paramC1;
        private FTParameters.FTParameterReal paramD1;
        private FTParameters.FTParameterReal paramValue2;
        private FTParameters.FTParameterReal param2;
        private FTParameters.FTParameterReal paramA2;
        private FTParameters.FTParameterReal paramB2;
        private FTParameters.FTParameterReal paramC2;
        private FTParameters.FTParameterReal paramD2;
        private IContainer components;
        private SteeringWheelCtrl.JoystickControl joystick1;
        private SteeringWheelCtrl.JoystickControl joystick2;
        private TextBox textBox1;
        private TextBox textBox2;
        private Label label1;
        private Label label2;
        /// <summary>
        /// Each joystick's Minimum and Maximum become minPercent and maxPercent multiplied by this
        /// factor, not the raw percentages.
        /// </summary>
        private double scaleFactor = 0.015707962851830046;
        private double minPercent = -100.0;
        private double maxPercent = 100.0;
        /// <summary>
        /// Uses en-US number formatting with user overrides turned off, so the decimal separator
        /// does not follow the machine's settings.
        /// </summary>
        public static NumberFormatInfo UsNumberFormat = new System.Globalization.CultureInfo("en-US", false).NumberFormat;

        public DoubleJoystickPopUpDlg()
        {
        }

        private void joystick1_ValueChanged(object sender, EventArgs e)
        {
        }

        private void joystick2_ValueChanged(object sender, EventArgs e)
        {
        }

        private void UpdateFromJoystick(TextBox textBox, SteeringWheelCtrl.JoystickControl js, FTParameters.FTParameterReal pi, FTParameters.FTParameterReal pi1a, FTParameters.FTParameterReal pi1, FTParameters.FTParameterReal pi11, FTParameters.FTParameterReal pi2, FTParameters.FTParameterReal pi21)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {
        }

        private void DoubleJoystickPopUpDlg_Deactivate(object sender, EventArgs e)
        {
            // Closing is left to whoever supplied the delegate, which receives this form as its
            // argument.
            this.ClosePopUpDialog.Invoke(this);
        }

        private void DoubleJoystickPopUpDlg_Load(object sender, EventArgs e)
        {
            // Any exception during placement or setup is swallowed, and the joysticks are still
            // activated below.
            try
            {
                // The form goes 32 pixels below the anchor if it fits in the working area,
                // otherwise 32 pixels above it. For example, with anchor Y=600, form height 150
                // and working height 768, 600+150+32=782 is not below 768, so Y=600-150-32=418. In
                // both cases the form is centred horizontally on the anchor.
                if (this.anchorPoint.Y + base.Height + 0x20 < Screen.GetWorkingArea(this.anchorPoint).Height)
                {
                    base.Location = new Point(this.anchorPoint.X - base.Size.Width / 2, this.anchorPoint.Y + 0x20);
                }
                else
                {
                    base.Location = new Point(this.anchorPoint.X - base.Size.Width / 2, (this.anchorPoint.Y - base.Height) - 0x20);
                }
                // This overrides the 0 to 100 range set in InitializeComponent.
                this.joystick1.Minimum = this.minPercent * this.scaleFactor;
                this.joystick1.Maximum = this.maxPercent * this.scaleFactor;
                // The value is rounded to 4 decimals, and any comma is turned into a point so the
                // text always shows a dot separator.
                this.textBox1.Text = Math.Round(this.paramValue1.GetValue(null), 4 ).ToString().Replace(",", ".");

                this.joystick2.Minimum = this.minPercent * this.scaleFactor;
                this.joystick2.Maximum = this.maxPercent * this.scaleFactor;
                this.textBox2.Text = Math.Round(this.paramValue2.GetValue(null), 4 ).ToString().Replace(",", ".");
            }
            catch
            {
            }
            // This stays outside the try block, so the joysticks become active even if setup
            // failed. InitializeComponent creates them inactive.
            joystick1.IsActive = true;
            joystick2.IsActive = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// StartPosition is set to Manual, so the Location assigned in the Load handler is used as
        /// given.
        /// </summary>
        private void InitializeComponent()
        {
            this.joystick1 = new SteeringWheelCtrl.JoystickControl();
            this.joystick2 = new SteeringWheelCtrl.JoystickControl();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            base.SuspendLayout();
            this.joystick1.IsActive = false;
            this.joystick1.Debug = false;
            this.joystick1.ShowTicks = false;
            this.joystick1.NeedleColor = Color.Black;
            this.joystick1.Location = new Point(12, 0x26);
            this.joystick1.Maximum = 100.0;
            this.joystick1.Minimum = 0.0;
            this.joystick1.Name = "joystick1";
            this.joystick1.Orientation = JoystickControl.RotationDirection.Clockwise;
            this.joystick1.Offset = 0.0;
            this.joystick1.Size = new Size(150, 0x4b);
            this.joystick1.Style = JoystickControl.JoystickStyle.Default;
            this.joystick1.TabIndex = 1;
            this.joystick1.Value = 0.0;
            this.joystick1.CenterValue = 0.0;
            this.joystick1.ValueChanged += new EventHandler(this.joystick1_ValueChanged);
            this.joystick2.IsActive = false;
            this.joystick2.Debug = false;
            this.joystick2.ShowTicks = false;
            this.joystick2.NeedleColor = Color.Black;
            this.joystick2.Location = new Point(0xa8, 0x26);
            this.joystick2.Maximum = 100.0;
            this.joystick2.Minimum = 0.0;
            this.joystick2.Name = "joystick2";
            this.joystick2.Orientation = JoystickControl.RotationDirection.Clockwise;
            this.joystick2.Offset = 0.0;
            this.joystick2.Size = new Size(150, 0x4b);
            this.joystick2.Style = JoystickControl.JoystickStyle.Default;
            this.joystick2.TabIndex = 3;
            this.joystick2.Value = 0.0;
            this.joystick2.CenterValue = 0.0;
            this.joystick2.ValueChanged += new EventHandler(this.joystick2_ValueChanged);
            this.textBox1.Location = new Point(0x25, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(80, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextAlign = HorizontalAlignment.Right;
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            this.textBox2.Location = new Point(0xc1, 12);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(80, 20);
            this.textBox2.TabIndex = 2;
            this.textBox2.TextAlign = HorizontalAlignment.Right;
            this.textBox2.TextChanged += new EventHandler(this.textBox2_TextChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x7b, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(15, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "%";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0x117, 15);
            this.label2.Name = "label2";
            this.label2.Size = new Size(15, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "%";
            base.AutoScaleDimensions = new SizeF(6.0f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(330, 0x7c);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.textBox2);
            base.Controls.Add(this.textBox1);
            base.Controls.Add(this.joystick2);
            base.Controls.Add(this.joystick1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "DoubleJoystickPopUpDlg";
            base.StartPosition = FormStartPosition.Manual;
            this.Text = "DoubleJoystickPopUpDlg";
            base.Deactivate += new EventHandler(this.DoubleJoystickPopUpDlg_Deactivate);
            base.Load += new EventHandler(this.DoubleJoystickPopUpDlg_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
