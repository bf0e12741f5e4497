using System.Windows.Forms;
namespace FTCustomize
{
    partial class EditProfileDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.Button ButtonHelp;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.TextBox textBoxTitle;
        private System.Windows.Forms.DataGridView gridSettings;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn columnSaveSetting;
        private System.Windows.Forms.DataGridViewCheckBoxColumn columnAllowUserChange;
        private System.Windows.Forms.GroupBox groupBoxTitle;
        private System.Windows.Forms.GroupBox groupBoxPassword;
        private System.Windows.Forms.CheckBox checkBoxEditPassword;
        private System.Windows.Forms.TextBox textBoxEditPassword;
        private System.Windows.Forms.CheckBox checkBoxUnloadPassword;
        private System.Windows.Forms.CheckBox checkBoxLoadPassword;
        private System.Windows.Forms.TextBox textBoxUnloadPassword;
        private System.Windows.Forms.TextBox textBoxLoadPassword;
        private System.Windows.Forms.CheckBox checkBoxShowEditPassword;
        private System.Windows.Forms.CheckBox checkBoxShowUnloadPassword;
        private System.Windows.Forms.CheckBox checkBoxShowLoadPassword;
        private System.Windows.Forms.GroupBox groupBoxFileName;
        private System.Windows.Forms.TextBox textBoxFileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn columnShowAll;
        private System.Windows.Forms.DataGridViewButtonColumn columnConfigure;
        private CheckBox checkBoxResetForWindowsUser;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonHelp = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.gridSettings = new System.Windows.Forms.DataGridView();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewCheckBoxColumn();
            columnShowAll = new DataGridViewCheckBoxColumn();
            columnConfigure = new DataGridViewButtonColumn();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.columnSaveSetting = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnAllowUserChange = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.groupBoxTitle = new System.Windows.Forms.GroupBox();
            this.groupBoxPassword = new System.Windows.Forms.GroupBox();
            this.checkBoxResetForWindowsUser = new System.Windows.Forms.CheckBox();
            this.checkBoxShowUnloadPassword = new System.Windows.Forms.CheckBox();
            this.checkBoxShowLoadPassword = new System.Windows.Forms.CheckBox();
            this.checkBoxShowEditPassword = new System.Windows.Forms.CheckBox();
            this.textBoxUnloadPassword = new System.Windows.Forms.TextBox();
            this.textBoxLoadPassword = new System.Windows.Forms.TextBox();
            this.checkBoxUnloadPassword = new System.Windows.Forms.CheckBox();
            this.checkBoxLoadPassword = new System.Windows.Forms.CheckBox();
            this.checkBoxEditPassword = new System.Windows.Forms.CheckBox();
            this.textBoxEditPassword = new System.Windows.Forms.TextBox();
            this.groupBoxFileName = new System.Windows.Forms.GroupBox();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridSettings)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBoxTitle.SuspendLayout();
            this.groupBoxPassword.SuspendLayout();
            this.groupBoxFileName.SuspendLayout();
            this.SuspendLayout();
            //
            // ButtonHelp
            //
            this.ButtonHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.ButtonHelp.Location = new System.Drawing.Point(610, 502);
            this.ButtonHelp.Name = "ButtonHelp";
            this.ButtonHelp.Size = new System.Drawing.Size(75, 23);
            this.ButtonHelp.TabIndex = 2;
            this.ButtonHelp.Text = "~ButtonHelp";
            this.ButtonHelp.UseVisualStyleBackColor = true;
            this.ButtonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            //
            // ButtonCancel
            //
            this.ButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(529, 502);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 1;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            //
            // ButtonOK
            //
            this.ButtonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(448, 502);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 0;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            //
            // textBoxTitle
            //
            this.textBoxTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTitle.Location = new System.Drawing.Point(6, 19);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(658, 20);
            this.textBoxTitle.TabIndex = 0;
            //
            // gridSettings
            //
            this.gridSettings.AllowUserToAddRows = false;
            this.gridSettings.AllowUserToDeleteRows = false;
            this.gridSettings.AllowUserToResizeColumns = false;
            this.gridSettings.AllowUserToResizeRows = false;
            this.gridSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridSettings.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridSettings.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.gridSettings.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridSettings.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.gridSettings.ColumnHeadersDefaultCellStyle = new DataGridViewCellStyle()
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                BackColor = System.Drawing.SystemColors.Control,
                Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))),
                ForeColor = System.Drawing.SystemColors.WindowText,
                SelectionBackColor = System.Drawing.SystemColors.Control,
                SelectionForeColor = System.Drawing.SystemColors.WindowText,
                WrapMode = DataGridViewTriState.True
            };
            this.gridSettings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridSettings.Columns.AddRange(new DataGridViewColumn[]
            {
                Column1,
                Column2,
                columnShowAll,
                columnConfigure
            });
            this.gridSettings.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle()
            {
                Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft,
                BackColor = System.Drawing.SystemColors.Window,
                Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))),
                ForeColor = System.Drawing.SystemColors.ControlText,
                SelectionBackColor = System.Drawing.SystemColors.Window,
                SelectionForeColor = System.Drawing.SystemColors.ControlText,
                WrapMode = System.Windows.Forms.DataGridViewTriState.False
            };
            this.gridSettings.Location = new System.Drawing.Point(6, 19);
            this.gridSettings.MultiSelect = false;
            this.gridSettings.Name = "gridSettings";
            this.gridSettings.RowHeadersVisible = false;
            this.gridSettings.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.gridSettings.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridSettings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridSettings.ShowCellErrors = false;
            this.gridSettings.ShowCellToolTips = false;
            this.gridSettings.ShowEditingIcon = false;
            this.gridSettings.ShowRowErrors = false;
            this.gridSettings.Size = new System.Drawing.Size(658, 210);
            this.gridSettings.TabIndex = 0;
            this.gridSettings.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridSettings_CellContentClick);
            //
            // Column1
            //
            Column1.HeaderText = "~ColumnHeaderProgramSetting";
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            Column2.HeaderText = "~OptionSaveWithProfile";
            Column2.Name = "Column2";
            Column2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            //
            // columnShowAll
            //
            columnShowAll.HeaderText = "~OptionEnableShowAllOption";
            columnShowAll.Name = "columnShowAll";
            columnShowAll.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // columnConfigure
            // 
            columnConfigure.HeaderText = "";
            columnConfigure.Name = "columnConfigure";
            //
            // groupBox1
            //
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.gridSettings);
            this.groupBox1.Location = new System.Drawing.Point(12, 134);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(673, 235);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~LabelProfileSettings";
            //
            // columnSaveSetting
            //
            this.columnSaveSetting.HeaderText = "~SaveSetting";
            this.columnSaveSetting.Name = "columnSaveSetting";
            this.columnSaveSetting.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnSaveSetting.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.columnSaveSetting.Width = 159;
            //
            // columnAllowUserChange
            //
            this.columnAllowUserChange.HeaderText = "~AllowUserChange";
            this.columnAllowUserChange.Name = "columnAllowUserChange";
            this.columnAllowUserChange.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnAllowUserChange.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.columnAllowUserChange.Width = 159;
            //
            // groupBoxTitle
            //
            this.groupBoxTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxTitle.Controls.Add(this.textBoxTitle);
            this.groupBoxTitle.Location = new System.Drawing.Point(12, 73);
            this.groupBoxTitle.Name = "groupBoxTitle";
            this.groupBoxTitle.Size = new System.Drawing.Size(673, 55);
            this.groupBoxTitle.TabIndex = 4;
            this.groupBoxTitle.TabStop = false;
            this.groupBoxTitle.Text = "~ColumnHeaderTitle";
            //
            // groupBoxPassword
            //
            this.groupBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxPassword.Controls.Add(this.checkBoxResetForWindowsUser);
            this.groupBoxPassword.Controls.Add(this.checkBoxShowUnloadPassword);
            this.groupBoxPassword.Controls.Add(this.checkBoxShowLoadPassword);
            this.groupBoxPassword.Controls.Add(this.checkBoxShowEditPassword);
            this.groupBoxPassword.Controls.Add(this.textBoxUnloadPassword);
            this.groupBoxPassword.Controls.Add(this.textBoxLoadPassword);
            this.groupBoxPassword.Controls.Add(this.checkBoxUnloadPassword);
            this.groupBoxPassword.Controls.Add(this.checkBoxLoadPassword);
            this.groupBoxPassword.Controls.Add(this.checkBoxEditPassword);
            this.groupBoxPassword.Controls.Add(this.textBoxEditPassword);
            this.groupBoxPassword.Location = new System.Drawing.Point(12, 375);
            this.groupBoxPassword.Name = "groupBoxPassword";
            this.groupBoxPassword.Size = new System.Drawing.Size(673, 121);
            this.groupBoxPassword.TabIndex = 6;
            this.groupBoxPassword.TabStop = false;
            this.groupBoxPassword.Text = "~LabelPassword";
            //
            // checkBoxResetForWindowsUser
            //
            this.checkBoxResetForWindowsUser.AutoSize = true;
            this.checkBoxResetForWindowsUser.Location = new System.Drawing.Point(6, 96);
            this.checkBoxResetForWindowsUser.Name = "checkBoxResetForWindowsUser";
            this.checkBoxResetForWindowsUser.Size = new System.Drawing.Size(226, 17);
            this.checkBoxResetForWindowsUser.TabIndex = 7;
            this.checkBoxResetForWindowsUser.Text = "~OptionEnableResetForThisWindowsUser";
            this.checkBoxResetForWindowsUser.UseVisualStyleBackColor = true;
            //
            // checkBoxShowUnloadPassword
            //
            this.checkBoxShowUnloadPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowUnloadPassword.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxShowUnloadPassword.AutoSize = true;
            this.checkBoxShowUnloadPassword.Image = global::CustomizeDlg.Properties.Resources.password_mask;
            this.checkBoxShowUnloadPassword.Location = new System.Drawing.Point(645, 69);
            this.checkBoxShowUnloadPassword.Name = "checkBoxShowUnloadPassword";
            this.checkBoxShowUnloadPassword.Size = new System.Drawing.Size(22, 22);
            this.checkBoxShowUnloadPassword.TabIndex = 8;
            this.checkBoxShowUnloadPassword.UseVisualStyleBackColor = true;
            this.checkBoxShowUnloadPassword.CheckedChanged += new System.EventHandler(this.checkBoxShowUnloadPassword_CheckedChanged);
            //
            // checkBoxShowLoadPassword
            //
            this.checkBoxShowLoadPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowLoadPassword.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxShowLoadPassword.AutoSize = true;
            this.checkBoxShowLoadPassword.Image = global::CustomizeDlg.Properties.Resources.password_mask;
            this.checkBoxShowLoadPassword.Location = new System.Drawing.Point(645, 43);
            this.checkBoxShowLoadPassword.Name = "checkBoxShowLoadPassword";
            this.checkBoxShowLoadPassword.Size = new System.Drawing.Size(22, 22);
            this.checkBoxShowLoadPassword.TabIndex = 7;
            this.checkBoxShowLoadPassword.UseVisualStyleBackColor = true;
            this.checkBoxShowLoadPassword.CheckedChanged += new System.EventHandler(this.checkBoxShowLoadPassword_CheckedChanged);
            //
            // checkBoxShowEditPassword
            //
            this.checkBoxShowEditPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowEditPassword.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxShowEditPassword.AutoSize = true;
            this.checkBoxShowEditPassword.Image = global::CustomizeDlg.Properties.Resources.password_mask;
            this.checkBoxShowEditPassword.Location = new System.Drawing.Point(645, 17);
            this.checkBoxShowEditPassword.Name = "checkBoxShowEditPassword";
            this.checkBoxShowEditPassword.Size = new System.Drawing.Size(22, 22);
            this.checkBoxShowEditPassword.TabIndex = 6;
            this.checkBoxShowEditPassword.UseVisualStyleBackColor = true;
            this.checkBoxShowEditPassword.CheckedChanged += new System.EventHandler(this.checkBoxShowEditPassword_CheckedChanged);
            //
            // textBoxUnloadPassword
            //
            this.textBoxUnloadPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxUnloadPassword.Location = new System.Drawing.Point(205, 71);
            this.textBoxUnloadPassword.Name = "textBoxUnloadPassword";
            this.textBoxUnloadPassword.Size = new System.Drawing.Size(434, 20);
            this.textBoxUnloadPassword.TabIndex = 5;
            this.textBoxUnloadPassword.UseSystemPasswordChar = true;
            //
            // textBoxLoadPassword
            //
            this.textBoxLoadPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLoadPassword.Location = new System.Drawing.Point(205, 45);
            this.textBoxLoadPassword.Name = "textBoxLoadPassword";
            this.textBoxLoadPassword.Size = new System.Drawing.Size(434, 20);
            this.textBoxLoadPassword.TabIndex = 4;
            this.textBoxLoadPassword.UseSystemPasswordChar = true;
            //
            // checkBoxUnloadPassword
            //
            this.checkBoxUnloadPassword.AutoSize = true;
            this.checkBoxUnloadPassword.Location = new System.Drawing.Point(6, 73);
            this.checkBoxUnloadPassword.Name = "checkBoxUnloadPassword";
            this.checkBoxUnloadPassword.Size = new System.Drawing.Size(127, 17);
            this.checkBoxUnloadPassword.TabIndex = 2;
            this.checkBoxUnloadPassword.Text = "~OptionUnloadProfile";
            this.checkBoxUnloadPassword.UseVisualStyleBackColor = true;
            this.checkBoxUnloadPassword.CheckedChanged += new System.EventHandler(this.checkBoxUnloadPassword_CheckedChanged);
            //
            // checkBoxLoadPassword
            //
            this.checkBoxLoadPassword.AutoSize = true;
            this.checkBoxLoadPassword.Location = new System.Drawing.Point(6, 47);
            this.checkBoxLoadPassword.Name = "checkBoxLoadPassword";
            this.checkBoxLoadPassword.Size = new System.Drawing.Size(133, 17);
            this.checkBoxLoadPassword.TabIndex = 1;
            this.checkBoxLoadPassword.Text = "~MenuItemLoadProfile";
            this.checkBoxLoadPassword.UseVisualStyleBackColor = true;
            this.checkBoxLoadPassword.CheckedChanged += new System.EventHandler(this.checkBoxLoadPassword_CheckedChanged);
            //
            // checkBoxEditPassword
            //
            this.checkBoxEditPassword.AutoSize = true;
            this.checkBoxEditPassword.Location = new System.Drawing.Point(6, 21);
            this.checkBoxEditPassword.Name = "checkBoxEditPassword";
            this.checkBoxEditPassword.Size = new System.Drawing.Size(127, 17);
            this.checkBoxEditPassword.TabIndex = 0;
            this.checkBoxEditPassword.Text = "~MenuItemEditProfile";
            this.checkBoxEditPassword.UseVisualStyleBackColor = true;
            this.checkBoxEditPassword.CheckedChanged += new System.EventHandler(this.checkBoxEditPassword_CheckedChanged);
            //
            // textBoxEditPassword
            //
            this.textBoxEditPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxEditPassword.Location = new System.Drawing.Point(205, 19);
            this.textBoxEditPassword.Name = "textBoxEditPassword";
            this.textBoxEditPassword.Size = new System.Drawing.Size(434, 20);
            this.textBoxEditPassword.TabIndex = 3;
            this.textBoxEditPassword.UseSystemPasswordChar = true;
            this.textBoxEditPassword.TextChanged += new System.EventHandler(this.textBoxEditPassword_TextChanged);
            //
            // groupBoxFileName
            //
            this.groupBoxFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxFileName.Controls.Add(this.textBoxFileName);
            this.groupBoxFileName.Location = new System.Drawing.Point(12, 12);
            this.groupBoxFileName.Name = "groupBoxFileName";
            this.groupBoxFileName.Size = new System.Drawing.Size(673, 55);
            this.groupBoxFileName.TabIndex = 3;
            this.groupBoxFileName.TabStop = false;
            this.groupBoxFileName.Text = "~LabelFileName";
            //
            // textBoxFileName
            //
            this.textBoxFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFileName.Location = new System.Drawing.Point(6, 19);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.ReadOnly = true;
            this.textBoxFileName.Size = new System.Drawing.Size(658, 20);
            this.textBoxFileName.TabIndex = 0;
            //
            // EditProfileDialog
            //
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(697, 537);
            this.Controls.Add(this.groupBoxFileName);
            this.Controls.Add(this.groupBoxPassword);
            this.Controls.Add(this.groupBoxTitle);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ButtonHelp);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditProfileDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~MenuItemEditProfile";
            this.Load += new System.EventHandler(this.EditProfileDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridSettings)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBoxTitle.PerformLayout();
            this.groupBoxPassword.ResumeLayout(false);
            this.groupBoxPassword.PerformLayout();
            this.groupBoxFileName.ResumeLayout(false);
            this.groupBoxFileName.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
