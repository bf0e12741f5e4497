/*
 * Shows a block of message text next to an exclamation icon in a fixed-caption dialog that the
 * user closes with an OK button. The constructor builds the controls, passes the form to
 * SharedResources.TranslateControls, then sets the caption and the message. The Load handler fills
 * the icon and clears the text selection, and the FormClosed handler disposes that icon image.
 * Because keyboard shortcuts are turned off in the read-only text box, a separate button copies
 * the whole message.
 */
using GalriVia;
using System;
using System.Windows.Forms;

namespace FluidTools {
    public class ShowIMXMessagesDlg : Form {

        private System.ComponentModel.IContainer components;
        private TextBox textBoxMessages;
        public Button ButtonOK;
        private Button buttonCopyToClipboard;
        private Panel panelBackground;
        private PictureBox pictureBox1;

        public ShowIMXMessagesDlg(string msg) {
            InitializeComponent();

            SharedResources.TranslateControls(this);
            // Set after the translate call, so this caption takes the place of whatever text the
            // form had before.
            Text = "FluidDraw Professional";

            textBoxMessages.Text = msg;
        }

        /// <summary>
        /// Selects everything and copies it, then collapses the selection to the start so no text
        /// is left highlighted.
        /// </summary>
        private void ButtonCopyToClipboard_Click(object sender, System.EventArgs e) {
            textBoxMessages.SelectAll();
            textBoxMessages.Copy();
            textBoxMessages.SelectionStart = 0;
            textBoxMessages.SelectionLength = 0;
        }

        //------------------------------------------------------------------------
        void ShowIMXMessagesDlg_Load(object sender, System.EventArgs e) {
            try {
                // If building the icon throws, the exception is swallowed and the dialog opens
                // with an empty picture box.
                pictureBox1.Image = GalriVia.OS.Win32Interop._f460f_(System.Drawing.SystemIcons.Exclamation).ToBitmap();
            } catch {
            }
            textBoxMessages.SelectionStart = 0;
            textBoxMessages.SelectionLength = 0;
        }

        //------------------------------------------------------------------------
        void ShowIMXMessagesDlg_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
            try {
                // When Load failed, Image is null here and the resulting exception is ignored by
                // the empty catch.
                pictureBox1.Image.Dispose();
                pictureBox1.Image = null;
            } catch {
            }
        }

        //------------------------------------------------------------------------
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //------------------------------------------------------------------------
        private void InitializeComponent() {
            textBoxMessages = new TextBox();
            ButtonOK = new Button();
            buttonCopyToClipboard = new Button();
            panelBackground = new Panel();
            pictureBox1 = new PictureBox();
            panelBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // textBoxMessages
            // 
            textBoxMessages.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
            textBoxMessages.BackColor = System.Drawing.SystemColors.Window;
            textBoxMessages.BorderStyle = BorderStyle.None;
            textBoxMessages.Location = new System.Drawing.Point(56, 12);
            textBoxMessages.Multiline = true;
            textBoxMessages.Name = "textBoxMessages";
            textBoxMessages.ReadOnly = true;
            textBoxMessages.ScrollBars = ScrollBars.Vertical;
            textBoxMessages.ShortcutsEnabled = false;
            textBoxMessages.Size = new System.Drawing.Size(479, 244);
            textBoxMessages.TabIndex = 0;
            // 
            // ButtonOK
            // 
            ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ButtonOK.DialogResult = DialogResult.OK;
            ButtonOK.Location = new System.Drawing.Point(460, 274);
            ButtonOK.Name = "ButtonOK";
            ButtonOK.Size = new System.Drawing.Size(75, 23);
            ButtonOK.TabIndex = 1;
            ButtonOK.Text = "~ButtonOK";
            ButtonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCopyToClipboard
            // 
            buttonCopyToClipboard.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonCopyToClipboard.Location = new System.Drawing.Point(12, 274);
            buttonCopyToClipboard.Name = "buttonCopyToClipboard";
            buttonCopyToClipboard.Size = new System.Drawing.Size(186, 23);
            buttonCopyToClipboard.TabIndex = 2;
            buttonCopyToClipboard.Text = "~ButtonCopyToClipboard";
            buttonCopyToClipboard.UseVisualStyleBackColor = true;
            buttonCopyToClipboard.Click += ButtonCopyToClipboard_Click;
            // 
            // panelBackground
            // 
            panelBackground.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
            panelBackground.BackColor = System.Drawing.SystemColors.Window;
            panelBackground.Controls.Add(pictureBox1);
            panelBackground.Location = new System.Drawing.Point(0, 0);
            panelBackground.Margin = new Padding(0, 0, 0, 6);
            panelBackground.Name = "panelBackground";
            panelBackground.Padding = new Padding(0, 0, 0, 6);
            panelBackground.Size = new System.Drawing.Size(547, 265);
            panelBackground.TabIndex = 3;
            // 
            // pictureBox1
            // 
            pictureBox1.Location = new System.Drawing.Point(15, 15);
            pictureBox1.Margin = new Padding(6);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(32, 32);
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 21;
            pictureBox1.TabStop = false;
            // 
            // ShowIMXMessagesDlg
            // 
            AcceptButton = ButtonOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(547, 309);
            Controls.Add(textBoxMessages);
            Controls.Add(buttonCopyToClipboard);
            Controls.Add(ButtonOK);
            Controls.Add(panelBackground);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(200, 200);
            Name = "ShowIMXMessagesDlg";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "ShowIMXMessagesDlg";
            FormClosed += ShowIMXMessagesDlg_FormClosed;
            Load += ShowIMXMessagesDlg_Load;
            panelBackground.ResumeLayout(false);
            panelBackground.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
