/*
 * Shows a fixed tool window with a marquee progress bar and a Cancel button. Cancel signals the
 * optional CancellationTokenSource, and the button's Cancel DialogResult also closes the form when
 * it is shown modally.
 */
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace GalriVia
{
    public class WaitingDialog : Form
    {
        private CancellationTokenSource TokenSource;
        private IContainer components;
        private ProgressBar progressBar;
        public Button cancelButton;

        public WaitingDialog(string title, bool topmost, CancellationTokenSource token_source = null)
        {
            InitializeComponent();
            // Set after InitializeComponent so the caller's title replaces the default "Please
            // wait...".
            Text = title;
            TopMost = topmost;
            TokenSource = token_source;
        }

        // Cancels the processing
        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            // Without a source, clicking Cancel only closes the dialog; exceptions, such as from
            // an already disposed source, are swallowed.
            try
            {
                if (TokenSource != null)
                    TokenSource.Cancel();
            }
            catch { }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            progressBar = new ProgressBar();
            cancelButton = new Button();
            SuspendLayout();
            // 
            // progressBar
            // 
            progressBar.Location = new Point(12, 13);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(268, 23);
            progressBar.Style = ProgressBarStyle.Marquee;
            progressBar.TabIndex = 1;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(205, 49);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 2;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new System.EventHandler(CancelButton_Click);
            // 
            // WaitingDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            ClientSize = new Size(292, 84);
            ControlBox = false;
            Controls.Add(cancelButton);
            Controls.Add(progressBar);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WaitingDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Please wait...";
            ResumeLayout(false);
        }
    }
}
