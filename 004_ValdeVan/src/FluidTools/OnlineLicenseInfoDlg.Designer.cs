using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
    partial class OnlineLicenseInfoDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTop = new Panel();
            this.pictureBox1 = new PictureBox();
            this.textBoxInfo = new TextBox();
            this.buttonDeleteCredentials = new Button();
            this.ButtonOK = new Button();
            this.panelTop.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BackColor = SystemColors.Window;
            this.panelTop.Controls.Add(this.pictureBox1);
            this.panelTop.Controls.Add(this.textBoxInfo);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Location = new Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new Size(345, 107);
            this.panelTop.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = SystemColors.Window;
            this.pictureBox1.Location = new Point(15, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(48, 48);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 24;
            this.pictureBox1.TabStop = false;
            // 
            // textBoxInfo
            // 
            this.textBoxInfo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.textBoxInfo.BackColor = SystemColors.Window;
            this.textBoxInfo.BorderStyle = BorderStyle.None;
            this.textBoxInfo.Location = new Point(69, 12);
            this.textBoxInfo.Multiline = true;
            this.textBoxInfo.Name = "textBoxInfo";
            this.textBoxInfo.ReadOnly = true;
            this.textBoxInfo.Size = new Size(264, 86);
            this.textBoxInfo.TabIndex = 0;
            this.textBoxInfo.Text = "Text1";
            // 
            // buttonDeleteCredentials
            // 
            this.buttonDeleteCredentials.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.buttonDeleteCredentials.Location = new Point(15, 113);
            this.buttonDeleteCredentials.Name = "buttonDeleteCredentials";
            this.buttonDeleteCredentials.Size = new Size(318, 23);
            this.buttonDeleteCredentials.TabIndex = 0;
            this.buttonDeleteCredentials.Text = "~DeleteSavedCredentials";
            this.buttonDeleteCredentials.UseVisualStyleBackColor = true;
            this.buttonDeleteCredentials.Click += new System.EventHandler(this.buttonDeleteCredentials_Click);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.ButtonOK.DialogResult = DialogResult.OK;
            this.ButtonOK.Location = new Point(258, 151);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new Size(75, 23);
            this.ButtonOK.TabIndex = 1;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            // 
            // OnlineLicenseInfoDlg
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(345, 179);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.buttonDeleteCredentials);
            this.Controls.Add(this.panelTop);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OnlineLicenseInfoDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "OnlineLicenseInfoDlg";
            this.Load += new System.EventHandler(this.OnlineLicenseInfoDlg_Load);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Panel panelTop;
        private Button buttonDeleteCredentials;
        private PictureBox pictureBox1;
        private TextBox textBoxInfo;
        /// <summary>
        /// Closes the dialog through its DialogResult of OK and has no Click handler.
        /// </summary>
        public Button ButtonOK;
    }
}
