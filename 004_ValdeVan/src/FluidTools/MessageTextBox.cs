/*
 * Shows read-only text lines under a file name and a heading in a resizable dialog with a single
 * OK button. The constructor stores the caller's values, builds the controls and translates their
 * "~" keys. Load writes the stored values over those keys. FormClosed disposes the bitmap that
 * Load created.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
    public class MessageTextBox : Form
    {
        private System.ComponentModel.IContainer components;

        private TextBox textBoxMessage;
        public Button ButtonOK;
        private Label labelMessage;
        private PictureBox pictureBox1;
        private Label labelFile;
        private string title;
        /// <summary>
        /// Each element becomes one line in textBoxMessage; a null array makes string.Join throw in
        /// Load.
        /// </summary>
        private string[] lines;
        private string fileName;

        public MessageTextBox(string title, string file_name, string[] lines, MessageBoxIcon icon)
        {
            this.title = title;
            fileName = file_name;
            this.lines = lines;

            this.InitializeComponent();
            // The "~" keys are translated here. Load then sets the caller's title, file name and
            // lines over them.
            GalriVia.SharedResources.TranslateControls(this);
        }

        private void MessageTextBox_Load(object sender, EventArgs e)
        {
            this.Text = this.title;
            this.labelFile.Text = fileName;
            // Joined with Environment.NewLine so the multiline TextBox breaks the lines. An empty
            // array shows no text.
            this.textBoxMessage.Text = string.Join(Environment.NewLine, this.lines);
            // Sets the selection length to zero, so no text starts out highlighted.
            this.textBoxMessage.DeselectAll();

            this.pictureBox1.Image = GalriVia.OS.Win32Interop._f460f_(SystemIcons.Warning).ToBitmap();
        }

        private void MessageTextBox_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The bitmap is made in Load and owned by this form. If Load never ran, Image is
                // null and the exception is ignored.
                this.pictureBox1.Image.Dispose();
                this.pictureBox1.Image = null;
            }
            catch { }
        }

        protected override void Dispose(bool disposing)
        {
            // As in the designer pattern, components are disposed only when disposing is true.
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The text box is anchored on all four sides, so it grows with the window while OK stays
        /// at the bottom right. MinimumSize of 400 by 350 stops the dialog from shrinking below its
        /// designed layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxMessage = new TextBox();
            this.ButtonOK = new Button();
            this.labelMessage = new Label();
            this.pictureBox1 = new PictureBox();
            this.labelFile = new Label();

            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();

            this.textBoxMessage.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.textBoxMessage.BackColor = SystemColors.Window;
            this.textBoxMessage.Location = new Point(12, 82);
            this.textBoxMessage.Multiline = true;
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.ReadOnly = true;
            this.textBoxMessage.ScrollBars = ScrollBars.Vertical;
            this.textBoxMessage.Size = new Size(360, 189);
            this.textBoxMessage.TabIndex = 3;

            ButtonOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            ButtonOK.DialogResult = DialogResult.OK;
            ButtonOK.Location = new Point(297, 277);
            ButtonOK.Name = "ButtonOK";
            ButtonOK.Size = new Size(75, 23);
            ButtonOK.TabIndex = 0;
            ButtonOK.Text = "~ButtonOK";
            ButtonOK.UseVisualStyleBackColor = true;

            this.labelMessage.Location = new Point(60, 42);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new Size(312, 37);
            this.labelMessage.TabIndex = 2;
            this.labelMessage.Text = "~MessageWarningXMLValidationFailed";

            this.pictureBox1.Location = new Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(42, 42);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;

            this.labelFile.Location = new Point(60, 9);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new Size(312, 33);
            this.labelFile.TabIndex = 1;
            this.labelFile.Text = "File";

            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 312);
            this.Controls.Add(this.labelFile);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(ButtonOK);
            this.Controls.Add(this.textBoxMessage);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 350);
            this.Name = "MessageTextBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MessageTextBox";
            this.FormClosed += new FormClosedEventHandler(this.MessageTextBox_FormClosed);
            this.Load += new EventHandler(this.MessageTextBox_Load);

            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
