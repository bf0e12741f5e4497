/*
 * Shows a centred wait dialog with a marquee progress bar and a Cancel button that signals an
 * optional CancellationTokenSource supplied by the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using TBN;
using System.Threading;
using System.Text.Json;

namespace GalriVia
{
    public class OverlayForm : System.Windows.Forms.Form
    {
        private CancellationTokenSource TokenSource;

        private ProgressBar ProzessBalken;
        // Required designer variable.
        private System.ComponentModel.IContainer components;
        public Button Cancel;

        public OverlayForm(string _text, bool topmost, CancellationTokenSource token_source = null)
        {
            InitializeComponent();
            this.Text = _text;
            this.TopMost = topmost;

            // The source stays the caller's, and this form neither creates nor disposes it.
            TokenSource = token_source;
        }

        /// <summary>
        /// Because the button's DialogResult is Cancel, a click also closes the form when it is
        /// shown with ShowDialog, even with no source. Exceptions from Cancel are swallowed.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (TokenSource != null)
                    TokenSource.Cancel();

            }
            catch
            {

            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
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
            this.ProzessBalken = new System.Windows.Forms.ProgressBar();
            this.Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ProzessBalken
            // 
            this.ProzessBalken.Location = new System.Drawing.Point(12, 13);
            this.ProzessBalken.Name = "ProzessBalken";
            this.ProzessBalken.Size = new System.Drawing.Size(268, 23);
            this.ProzessBalken.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.ProzessBalken.TabIndex = 1;
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(205, 49);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 2;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // OverlayForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(292, 84);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.ProzessBalken);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OverlayForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Please wait...";
            this.ControlBox = false;
            this.ResumeLayout(false);

        }
        #endregion

    }
}
