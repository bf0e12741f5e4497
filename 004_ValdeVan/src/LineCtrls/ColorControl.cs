/*
 * Shows a colour swatch and a button that opens a colour dialog; a chosen colour is stored,
 * painted into the swatch, and reported through ColorCallBack and ValueChanged. While the control
 * is disabled the swatch is painted transparent, but the stored colour is kept and shown again on
 * re-enabling. ActivateCallBack brackets the dialog with true and false.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GalriVia;

namespace LineCtrls
{
    public class ColorControl : System.Windows.Forms.UserControl
    {
        public ColorCallBackDelegate ColorCallBack;
        public ActivateCallBackDelegate ActivateCallBack;
        /// <summary>
        /// Extra property names for the same ActivateCallBack field; setting any one replaces the
        /// delegate seen through all of them.
        /// </summary>
        public ActivateCallBackDelegate _f2bd1_ { get { return ActivateCallBack; } set { ActivateCallBack = value; } }
        public ActivateCallBackDelegate activateCBK { get { return ActivateCallBack; } set { ActivateCallBack = value; } }
        public ActivateCallBackDelegate activate_callback { get { return ActivateCallBack; } set { ActivateCallBack = value; } }
        /// <summary>
        /// Another name for the ColorCallBack field.
        /// </summary>
        public ColorCallBackDelegate color_callback { get { return ColorCallBack; } set { ColorCallBack = value; } }
        Color _color = Color.Black;
        /// <summary>
        /// Setting it raises neither ValueChanged nor ColorCallBack; only a dialog choice does.
        /// </summary>
        public Color color
        {
            get
            {
                return _color;
            }
            set 
            { 
                _color = value;
                if (!this.Enabled)                            
                    panelColor.BackColor = Color.Transparent;
                else    
                    panelColor.BackColor = _color;
            }

        }
        public event EventHandler ValueChanged;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelColor;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.ColorDialog colorDialog;
        public ColorControl()
        {
            InitializeComponent();
        }
        private void ColorControl_Load(object sender, EventArgs e)
        {
            if (!this.Enabled)
                panelColor.BackColor = Color.Transparent;
            else
                panelColor.BackColor = _color;
            // The button is moved to the right edge and the swatch fills the space left of it,
            // less the two margins.
            buttonSelect.Left = this.Width - buttonSelect.Width;
            panelColor.Width = buttonSelect.Left - panelColor.Margin.Right - buttonSelect.Margin.Left;
        }
        private void buttonSelect_Click(object sender, EventArgs e)
        {
            // The dialog opens on the stored colour, even while the swatch shows transparent.
            colorDialog.Color = _color;
            if (ActivateCallBack != null)
                ActivateCallBack(true);
            // Cancelling keeps the colour and raises nothing, but ActivateCallBack(false) still
            // runs.
            if (colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                _color = colorDialog.Color;
                panelColor.BackColor = _color;
                if (ColorCallBack != null)
                    ColorCallBack(_color);
                if (ValueChanged != null)
                    ValueChanged(this, new EventArgs());
            }
            if (ActivateCallBack != null)
                ActivateCallBack(false);
        }
        private void ColorControl_EnabledChanged(object sender, EventArgs e)
        {
            if (!this.Enabled)
                panelColor.BackColor = Color.Transparent;
            else
                panelColor.BackColor = _color;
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
            this.panelColor = new System.Windows.Forms.Panel();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.SuspendLayout();
            // 
            // panelColor
            // 
            this.panelColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelColor.Location = new System.Drawing.Point(0, 0);
            this.panelColor.Name = "panelColor";
            this.panelColor.Size = new System.Drawing.Size(85, 21);
            this.panelColor.TabIndex = 0;
            // 
            // buttonSelect
            // 
            this.buttonSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelect.Location = new System.Drawing.Point(91, 0);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(37, 21);
            this.buttonSelect.TabIndex = 1;
            this.buttonSelect.Text = "...";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // ColorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.panelColor);
            this.Name = "ColorControl";
            this.Size = new System.Drawing.Size(128, 21);
            this.Load += new System.EventHandler(this.ColorControl_Load);
            this.EnabledChanged += new System.EventHandler(this.ColorControl_EnabledChanged);
            this.ResumeLayout(false);

        }
    }
}
