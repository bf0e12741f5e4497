/*
 * A borderless, black, topmost, maximized window that shows its other controls letterboxed at 4:3
 * and closes on Escape. A zero-size button holds the keyboard focus, and a timer pulls focus back
 * to it every second, so key presses keep reaching its KeyPress handler. Controls present at Load
 * are fitted and centered there; when the form closes, the first of them is removed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
    public class TransparentForm : Form
    {
        private IContainer components;

        private Button button1;

        private Timer focusTimer;

        public TransparentForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fits each non-button control into the largest 4:3 area: a 1920×1080 form gives 1440×1080
        /// at (240, 0), and an 800×800 form gives 800×600 at (0, 100).
        /// </summary>
        private void TransparentForm_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (Control control in Controls)
                {
                    if (control != button1)
                    {
                        int width = Width;
                        int height = Height;
                        if (width * 3 / 4 > height)
                            width = height * 4 / 3;
                        else
                            height = width * 3 / 4;
                        control.Size = new Size(width, height);
                        control.Location = new Point((Width - width) / 2, (Height - height) / 2);
                    }
                }
            }
            catch
            {
            }
            // Shrunk to zero size, the button cannot be seen but can still take focus.
            button1.Size = new Size(0, 0);
            button1.Focus();
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void button1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 27 is the Escape character.
            if (e.KeyChar == 27)
            {
                Close();
            }
        }

        private void focusTimer_Tick(object sender, EventArgs e)
        {
            button1.Focus();
        }

        private void TransparentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                foreach (Control control in Controls)
                {
                    if (control != button1)
                    {
                        Controls.Remove(control);
                        // Only the first non-button control is removed; the loop stops right after
                        // it.
                        break;
                    }
                }
            }
            catch
            {
            }
        }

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
            components = new System.ComponentModel.Container();
            button1 = new System.Windows.Forms.Button();
            focusTimer = new System.Windows.Forms.Timer(components);
            SuspendLayout();
            button1.BackColor = System.Drawing.SystemColors.Window;
            button1.FlatAppearance.BorderSize = 0;
            button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button1.Location = new System.Drawing.Point(0, 0);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(20, 20);
            button1.TabIndex = 0;
            button1.UseVisualStyleBackColor = false;
            button1.Click += button1_Click;
            button1.KeyPress += new KeyPressEventHandler(button1_KeyPress);
            focusTimer.Enabled = true;
            focusTimer.Interval = 1000;
            focusTimer.Tick += focusTimer_Tick;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Black;
            ClientSize = new System.Drawing.Size(292, 266);
            Controls.Add(button1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TransparentForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "FluidSIM";
            TopMost = true;
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            Load += new System.EventHandler(TransparentForm_Load);
            FormClosing += new FormClosingEventHandler(TransparentForm_FormClosing);
            ResumeLayout(false);
        }
    }


}
