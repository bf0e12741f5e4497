using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
namespace ValdeVan.FluidTools.ProductDataProvider
{
    public partial class OnlineShopLoginDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel;
        private Label labelUserName;
        private Label labelPassword;
        public TextBox m_textBoxPassword;
        public TextBox m_textBoxUsername;
        public CheckBox m_checkBoxRememberCredentials;
        private Button buttonCancel;
        private Button buttonOK;
        private Label label1;

        private void InitializeComponent()
        {
            this.tableLayoutPanel = new TableLayoutPanel();
            this.labelUserName = new Label();
            this.labelPassword = new Label();
            this.m_textBoxPassword = new TextBox();
            this.m_textBoxUsername = new TextBox();
            this.m_checkBoxRememberCredentials = new CheckBox();
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.label1 = new Label();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.labelUserName, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.labelPassword, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.m_textBoxPassword, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.m_textBoxUsername, 1, 0);
            this.tableLayoutPanel.Location = new Point(12, 56);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.Size = new Size(330, 52);
            this.tableLayoutPanel.TabIndex = 11;
            // 
            // labelUserName
            // 
            this.labelUserName.Anchor = AnchorStyles.Right;
            this.labelUserName.AutoSize = true;
            this.labelUserName.Location = new Point(3, 6);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new Size(90, 13);
            this.labelUserName.TabIndex = 0;
            this.labelUserName.Text = "~LabelUserName";
            this.labelUserName.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelPassword
            // 
            this.labelPassword.Anchor = AnchorStyles.Right;
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new Point(7, 32);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new Size(86, 13);
            this.labelPassword.TabIndex = 2;
            this.labelPassword.Text = "~LabelPassword";
            this.labelPassword.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // m_textBoxPassword
            // 
            this.m_textBoxPassword.Anchor =  AnchorStyles.Left | AnchorStyles.Right;
            this.m_textBoxPassword.Location = new Point(99, 29);
            this.m_textBoxPassword.Name = "m_textBoxPassword";
            this.m_textBoxPassword.Size = new Size(228, 20);
            this.m_textBoxPassword.TabIndex = 3;
            this.m_textBoxPassword.UseSystemPasswordChar = true;
            // 
            // m_textBoxUsername
            // 
            this.m_textBoxUsername.Anchor =  AnchorStyles.Left | AnchorStyles.Right;
            this.m_textBoxUsername.Location = new Point(99, 3);
            this.m_textBoxUsername.Name = "m_textBoxUsername";
            this.m_textBoxUsername.Size = new Size(228, 20);
            this.m_textBoxUsername.TabIndex = 1;
            // 
            // m_checkBoxRememberCredentials
            // 
            this.m_checkBoxRememberCredentials.AutoSize = true;
            this.m_checkBoxRememberCredentials.Location = new Point(12, 114);
            this.m_checkBoxRememberCredentials.Name = "m_checkBoxRememberCredentials";
            this.m_checkBoxRememberCredentials.Size = new Size(136, 17);
            this.m_checkBoxRememberCredentials.TabIndex = 8;
            this.m_checkBoxRememberCredentials.Text = "~RememberCredentials";
            this.m_checkBoxRememberCredentials.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor =  AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(264, 134);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "~ButtonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor =  AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Location = new Point(183, 134);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "~ButtonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label1
            // 
            this.label1.BackColor = SystemColors.Window;
            this.label1.Dock = DockStyle.Top;
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(354, 53);
            this.label1.TabIndex = 12;
            this.label1.Text = "~MessagePleaseEnterYourCredentialsForTheZalleviaOnlineShop";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // OnlineShopLoginDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(354, 169);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.m_checkBoxRememberCredentials);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(370, 207);
            this.Name = "OnlineShopLoginDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "~TitleLoginToZalleviaOnlineShop";
            this.FormClosing += new FormClosingEventHandler(this.OnlineShopLoginDialog_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnlineShopLoginDialog_KeyDown);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
