namespace ValdeVan.FluidTools.Network.Rla
{
    partial class FluidDrawLoginDialog
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxLicenseKey = new System.Windows.Forms.TextBox();
            this.checkBoxSavePwd = new System.Windows.Forms.CheckBox();
            this.buttonLogin = new System.Windows.Forms.Button();
            this.labelMessage = new System.Windows.Forms.Label();
            this.pictureBoxSpinner = new System.Windows.Forms.PictureBox();
            this.buttonShowDetails = new System.Windows.Forms.Button();
            this.panelMessageBackground = new System.Windows.Forms.Panel();
            this.pictureBoxActivity = new System.Windows.Forms.PictureBox();
            this.buttonBack = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSpinner)).BeginInit();
            this.panelMessageBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivity)).BeginInit();
            this.SuspendLayout();

            this.tableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.labelName, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.textBoxLicenseKey, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.checkBoxSavePwd, 1, 1);
            this.tableLayoutPanel.Location = new System.Drawing.Point(12, 91);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(450, 50);
            this.tableLayoutPanel.TabIndex = 11;

            this.labelName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(3, 6);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(81, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "~TicketNumber";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.textBoxLicenseKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLicenseKey.Location = new System.Drawing.Point(90, 3);
            this.textBoxLicenseKey.Name = "textBoxLicenseKey";
            this.textBoxLicenseKey.Size = new System.Drawing.Size(357, 20);
            this.textBoxLicenseKey.TabIndex = 1;

            this.checkBoxSavePwd.AutoSize = true;
            this.checkBoxSavePwd.Location = new System.Drawing.Point(90, 29);
            this.checkBoxSavePwd.Name = "checkBoxSavePwd";
            this.checkBoxSavePwd.Size = new System.Drawing.Size(136, 17);
            this.checkBoxSavePwd.TabIndex = 8;
            this.checkBoxSavePwd.Text = "~RememberCredentials";
            this.checkBoxSavePwd.UseVisualStyleBackColor = true;
            this.checkBoxSavePwd.CheckedChanged += new System.EventHandler(this.checkBoxSavePwd_CheckedChanged);

            this.buttonLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLogin.Location = new System.Drawing.Point(296, 156);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new System.Drawing.Size(80, 23);
            this.buttonLogin.TabIndex = 9;
            this.buttonLogin.Text = "~ButtonLogIn";
            this.buttonLogin.UseVisualStyleBackColor = true;
            this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);

            this.labelMessage.BackColor = System.Drawing.SystemColors.Window;
            this.labelMessage.Location = new System.Drawing.Point(76, 3);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(385, 70);
            this.labelMessage.TabIndex = 12;
            this.labelMessage.Text = "~MessagePleaseEnterYourFluidDrawLicenseKeyForOnlineLicensing";
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.pictureBoxSpinner.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxSpinner.Image = global::ValdeVan.FluidTools.Network.Properties.Resources.zallevia_spinner;
            this.pictureBoxSpinner.Location = new System.Drawing.Point(120, 17);
            this.pictureBoxSpinner.Name = "pictureBoxSpinner";
            this.pictureBoxSpinner.Size = new System.Drawing.Size(279, 40);
            this.pictureBoxSpinner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxSpinner.TabIndex = 13;
            this.pictureBoxSpinner.TabStop = false;
            this.pictureBoxSpinner.Visible = false;

            this.buttonShowDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonShowDetails.Location = new System.Drawing.Point(98, 156);
            this.buttonShowDetails.Name = "buttonShowDetails";
            this.buttonShowDetails.Size = new System.Drawing.Size(100, 23);
            this.buttonShowDetails.TabIndex = 14;
            this.buttonShowDetails.Text = "~ButtonShowDetails";
            this.buttonShowDetails.UseVisualStyleBackColor = true;
            this.buttonShowDetails.Visible = false;
            this.buttonShowDetails.Click += new System.EventHandler(this.buttonShowDetails_Click);

            this.panelMessageBackground.BackColor = System.Drawing.SystemColors.Window;
            this.panelMessageBackground.Controls.Add(this.pictureBoxActivity);
            this.panelMessageBackground.Controls.Add(this.labelMessage);
            this.panelMessageBackground.Controls.Add(this.pictureBoxSpinner);
            this.panelMessageBackground.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMessageBackground.Location = new System.Drawing.Point(0, 0);
            this.panelMessageBackground.Name = "panelMessageBackground";
            this.panelMessageBackground.Size = new System.Drawing.Size(474, 75);
            this.panelMessageBackground.TabIndex = 15;

            this.pictureBoxActivity.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBoxActivity.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxActivity.Name = "pictureBoxActivity";
            this.pictureBoxActivity.Size = new System.Drawing.Size(70, 75);
            this.pictureBoxActivity.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxActivity.TabIndex = 13;
            this.pictureBoxActivity.TabStop = false;

            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.Location = new System.Drawing.Point(12, 156);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(80, 23);
            this.buttonBack.TabIndex = 17;
            this.buttonBack.Text = "~ButtonPrevious";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);

            this.button1.Location = new System.Drawing.Point(387, 156);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 18;
            this.button1.Text = "~ButtonCancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);

            this.AcceptButton = this.buttonLogin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(474, 191);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.panelMessageBackground);
            this.Controls.Add(this.buttonShowDetails);
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.buttonLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(490, 230);
            this.Name = "FluidDrawLoginDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~OnlineLicenses";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnlineShopLoginDialog_FormClosing);
            this.Load += new System.EventHandler(this.FluidDrawLoginDialog_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnlineShopLoginDialog_KeyDown);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSpinner)).EndInit();
            this.panelMessageBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivity)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label labelName;
        public System.Windows.Forms.TextBox textBoxLicenseKey;
        public System.Windows.Forms.CheckBox checkBoxSavePwd;
        private System.Windows.Forms.Button buttonLogin;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.PictureBox pictureBoxSpinner;
        private System.Windows.Forms.Button buttonShowDetails;
        private System.Windows.Forms.Panel panelMessageBackground;
        private System.Windows.Forms.PictureBox pictureBoxActivity;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.Button button1;
    }
}
