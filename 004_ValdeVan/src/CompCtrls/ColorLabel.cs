/*
 * A user control that puts a text label on the left and a colour control anchored top right; both
 * are public, so the owner sets text and colour directly.
 */
using System.Windows.Forms;
using GalriVia;

namespace CompCtrls
{
    public class ColorLabel : UserControl
    {
        private System.ComponentModel.IContainer components;
        public LineCtrls.ColorControl colorControl;
        public System.Windows.Forms.Label label;

        public ColorLabel()
        {
            InitializeComponent();
        }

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
            this.colorControl = new LineCtrls.ColorControl();
            this.label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // colorControl
            // 
            this.colorControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.colorControl.color = System.Drawing.Color.Black;
            this.colorControl.Location = new System.Drawing.Point(100, 3);
            this.colorControl.Name = "colorControl";
            this.colorControl.Size = new System.Drawing.Size(141, 21);
            this.colorControl.TabIndex = 0;
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(3, 9);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(93, 13);
            this.label.TabIndex = 1;
            this.label.Text = "~LabelSignalColor";
            // 
            // ColorLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label);
            this.Controls.Add(this.colorControl);
            this.Name = "ColorLabel";
            this.Size = new System.Drawing.Size(249, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
