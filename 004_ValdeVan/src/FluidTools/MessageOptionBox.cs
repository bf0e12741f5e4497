/*
 * Shows a modal Yes/No dialog with the caller's title and message and a "do not show this message
 * again" check box. The constructor builds the controls and translates their "~" keys. Load then
 * sets the caller's text and the picture. FormClosed copies the check box state into
 * DoNotShowAgain and releases the bitmap, so callers read DialogResult and DoNotShowAgain after
 * ShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
    public class MessageOptionBox : Form
    {
        private System.ComponentModel.IContainer components;

        private PictureBox pictureBox1;
        private Label labelMessage;
        public Button ButtonYes;
        public Button ButtonNo;

        private string title;
        private string Message;
        /// <summary>
        /// Stays false until the form closes; only FormClosed sets it, from the check box.
        /// </summary>
        public bool DoNotShowAgain;
        private CheckBox checkBoxDoNotShowAgain;
        private Panel panelMessage;

        /// <summary>
        /// Title and message are applied in Load, after TranslateControls has replaced the "~"
        /// keys, so the caller's text is not overwritten by the translation.
        /// </summary>
        public MessageOptionBox(string title, string message, MessageBoxIcon icon)
        {
            this.title = title;
            Message = message;

            this.InitializeComponent();
            GalriVia.SharedResources.TranslateControls(this);
        }

        void MessageOptionBox_Load(object sender, EventArgs e)
        {
            this.Text = this.title;
            this.labelMessage.Text = Message;

            // A new Bitmap is created each time Load runs, and FormClosed disposes it.
            this.pictureBox1.Image = GalriVia.OS.Win32Interop._f460f_(SystemIcons.Warning).ToBitmap();
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not from the finalizer
            // path.
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void MessageOptionBox_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Read before the image is disposed, so a failure there cannot lose it. Callers
                // read DoNotShowAgain after ShowDialog returns.
                DoNotShowAgain = checkBoxDoNotShowAgain.Checked;

                // If Load never ran, Image is null and this throws; DoNotShowAgain has already
                // been set, and the catch ignores the failure.
                pictureBox1.Image.Dispose();
                pictureBox1.Image = null;
            }
            catch { }
        }

        /// <summary>
        /// AcceptButton and CancelButton let Enter choose Yes and Escape choose No, and each closes
        /// the dialog with that DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            pictureBox1 = new PictureBox();
            labelMessage = new Label();
            this.ButtonYes = new Button();
            this.ButtonNo = new Button();
            checkBoxDoNotShowAgain = new CheckBox();
            panelMessage = new Panel();

            ((ISupportInitialize)(pictureBox1)).BeginInit();
            panelMessage.SuspendLayout();
            this.SuspendLayout();

            pictureBox1.BackColor = SystemColors.Window;
            pictureBox1.BackgroundImageLayout = ImageLayout.Center;
            pictureBox1.Location = new Point(24, 16);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(42, 42);
            pictureBox1.TabIndex = 9;
            pictureBox1.TabStop = false;

            labelMessage.BackColor = SystemColors.Window;
            labelMessage.Location = new Point(66, 16);
            labelMessage.Name = "labelMessage";
            labelMessage.Size = new Size(307, 145);
            labelMessage.TabIndex = 8;
            labelMessage.Text = "~MessageWarningLegacyValveTerminalSymbols";

            ButtonYes.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            ButtonYes.DialogResult = DialogResult.Yes;
            ButtonYes.Location = new Point(217, 171);
            ButtonYes.Name = "ButtonYes";
            ButtonYes.Size = new Size(75, 23);
            ButtonYes.TabIndex = 7;
            ButtonYes.Text = "~ButtonYes";
            ButtonYes.UseVisualStyleBackColor = true;

            this.ButtonNo.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.ButtonNo.DialogResult = DialogResult.No;
            this.ButtonNo.Location = new Point(298, 171);
            this.ButtonNo.Name = "ButtonNo";
            this.ButtonNo.Size = new Size(75, 23);
            this.ButtonNo.TabIndex = 10;
            this.ButtonNo.Text = "~ButtonNo";
            this.ButtonNo.UseVisualStyleBackColor = true;

            checkBoxDoNotShowAgain.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
            checkBoxDoNotShowAgain.AutoSize = true;
            checkBoxDoNotShowAgain.Location = new System.Drawing.Point(12, 197);
            checkBoxDoNotShowAgain.Name = "checkBoxDoNotShowAgain";
            checkBoxDoNotShowAgain.Size = new System.Drawing.Size(212, 17);
            checkBoxDoNotShowAgain.TabIndex = 11;
            checkBoxDoNotShowAgain.Text = "~OptionDoNotShowThisMessageAgain";
            checkBoxDoNotShowAgain.UseVisualStyleBackColor = true;

            panelMessage.BackColor = SystemColors.Window;
            panelMessage.Controls.Add(labelMessage);
            panelMessage.Controls.Add(pictureBox1);
            panelMessage.Dock = DockStyle.Top;
            panelMessage.Location = new Point(0, 0);
            panelMessage.Name = "panelMessage";
            panelMessage.Size = new Size(385, 161);
            panelMessage.TabIndex = 12;

            this.AcceptButton = this.ButtonYes;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.ButtonNo;
            this.ClientSize = new Size(385, 226);
            this.Controls.Add(checkBoxDoNotShowAgain);
            this.Controls.Add(this.ButtonNo);
            this.Controls.Add(this.ButtonYes);
            this.Controls.Add(panelMessage);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageOptionBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MessageOptionBox";
            this.FormClosed += new FormClosedEventHandler(this.MessageOptionBox_FormClosed);
            this.Load += new EventHandler(this.MessageOptionBox_Load);

            ((ISupportInitialize)(pictureBox1)).EndInit();
            panelMessage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
