namespace ManageDataBase
{
    partial class FindCtrlSymbol
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.CheckBoxFuzzySearch = new System.Windows.Forms.CheckBox();
            this.TextBoxSearch = new System.Windows.Forms.TextBox();
            this.TreeViewSymbols = new System.Windows.Forms.TreeView();
            this.ListBoxSymbols = new System.Windows.Forms.ListBox();
            this.PreviewBox = new System.Windows.Forms.PictureBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.LabelCount = new System.Windows.Forms.Label();
            this.ButtonHelp = new System.Windows.Forms.Button();
            this.LabelSymbolName = new System.Windows.Forms.Label();
            this.TextBoxSymbolName = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PreviewBox)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(470, 551);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 5;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(389, 551);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 4;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.CheckBoxFuzzySearch);
            this.groupBox1.Controls.Add(this.TextBoxSearch);
            this.groupBox1.Location = new System.Drawing.Point(240, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(386, 86);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~LabelSearchItem";
            // 
            // CheckBoxFuzzySearch
            // 
            this.CheckBoxFuzzySearch.AutoSize = true;
            this.CheckBoxFuzzySearch.Location = new System.Drawing.Point(6, 60);
            this.CheckBoxFuzzySearch.Name = "CheckBoxFuzzySearch";
            this.CheckBoxFuzzySearch.Size = new System.Drawing.Size(120, 17);
            this.CheckBoxFuzzySearch.TabIndex = 1;
            this.CheckBoxFuzzySearch.Text = "~LabelFuzzySearch";
            this.CheckBoxFuzzySearch.UseVisualStyleBackColor = true;
            this.CheckBoxFuzzySearch.CheckedChanged += new System.EventHandler(this.CheckBoxFuzzySearch_CheckedChanged);
            // 
            // TextBoxSearch
            // 
            this.TextBoxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxSearch.Location = new System.Drawing.Point(6, 23);
            this.TextBoxSearch.Name = "TextBoxSearch";
            this.TextBoxSearch.Size = new System.Drawing.Size(374, 20);
            this.TextBoxSearch.TabIndex = 0;
            this.TextBoxSearch.TextChanged += new System.EventHandler(this.TextBoxSearch_TextChanged);
            // 
            // TreeViewSymbols
            // 
            this.TreeViewSymbols.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeViewSymbols.HideSelection = false;
            this.TreeViewSymbols.Location = new System.Drawing.Point(0, 0);
            this.TreeViewSymbols.Name = "TreeViewSymbols";
            this.TreeViewSymbols.ShowNodeToolTips = true;
            this.TreeViewSymbols.Size = new System.Drawing.Size(204, 368);
            this.TreeViewSymbols.TabIndex = 0;
            this.TreeViewSymbols.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewSymbols_AfterSelect);
            this.TreeViewSymbols.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TreeViewSymbols_MouseDoubleClick);
            // 
            // ListBoxSymbols
            // 
            this.ListBoxSymbols.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListBoxSymbols.FormattingEnabled = true;
            this.ListBoxSymbols.HorizontalScrollbar = true;
            this.ListBoxSymbols.Location = new System.Drawing.Point(0, 0);
            this.ListBoxSymbols.Name = "ListBoxSymbols";
            this.ListBoxSymbols.Size = new System.Drawing.Size(406, 368);
            this.ListBoxSymbols.TabIndex = 0;
            this.ListBoxSymbols.SelectedIndexChanged += new System.EventHandler(this.ListBoxSymbols_SelectedIndexChanged);
            this.ListBoxSymbols.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListBoxSymbols_MouseDoubleClick);
            // 
            // PreviewBox
            // 
            this.PreviewBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PreviewBox.Location = new System.Drawing.Point(12, 6);
            this.PreviewBox.Name = "PreviewBox";
            this.PreviewBox.Size = new System.Drawing.Size(222, 128);
            this.PreviewBox.TabIndex = 20;
            this.PreviewBox.TabStop = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(12, 140);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.TreeViewSymbols);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.ListBoxSymbols);
            this.splitContainer1.Size = new System.Drawing.Size(614, 368);
            this.splitContainer1.SplitterDistance = 204;
            this.splitContainer1.TabIndex = 21;
            // 
            // LabelCount
            // 
            this.LabelCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelCount.Location = new System.Drawing.Point(527, 524);
            this.LabelCount.Name = "LabelCount";
            this.LabelCount.Size = new System.Drawing.Size(99, 13);
            this.LabelCount.TabIndex = 3;
            this.LabelCount.Text = "0";
            this.LabelCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ButtonHelp
            // 
            this.ButtonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonHelp.Location = new System.Drawing.Point(551, 551);
            this.ButtonHelp.Name = "ButtonHelp";
            this.ButtonHelp.Size = new System.Drawing.Size(75, 23);
            this.ButtonHelp.TabIndex = 6;
            this.ButtonHelp.Text = "~ButtonHelp";
            this.ButtonHelp.UseVisualStyleBackColor = true;
            this.ButtonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // LabelSymbolName
            // 
            this.LabelSymbolName.AutoSize = true;
            this.LabelSymbolName.Location = new System.Drawing.Point(243, 9);
            this.LabelSymbolName.Name = "LabelSymbolName";
            this.LabelSymbolName.Size = new System.Drawing.Size(94, 13);
            this.LabelSymbolName.TabIndex = 1;
            this.LabelSymbolName.Text = "~DKISymbolName";
            // 
            // TextBoxSymbolName
            // 
            this.TextBoxSymbolName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxSymbolName.Location = new System.Drawing.Point(327, 6);
            this.TextBoxSymbolName.Name = "TextBoxSymbolName";
            this.TextBoxSymbolName.ReadOnly = true;
            this.TextBoxSymbolName.Size = new System.Drawing.Size(299, 20);
            this.TextBoxSymbolName.TabIndex = 2;
            // 
            // FindCtrlSymbol
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(638, 586);
            this.Controls.Add(this.TextBoxSymbolName);
            this.Controls.Add(this.LabelSymbolName);
            this.Controls.Add(this.ButtonHelp);
            this.Controls.Add(this.LabelCount);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.PreviewBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "FindCtrlSymbol";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleFindSymbol";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FindCtrlSymbol_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FindCtrlSymbol_FormClosed);
            this.Load += new System.EventHandler(this.FindCtrlSymbol_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PreviewBox)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox CheckBoxFuzzySearch;
        private System.Windows.Forms.TextBox TextBoxSearch;
        private System.Windows.Forms.PictureBox PreviewBox;
        private System.Windows.Forms.TreeView TreeViewSymbols;
        private System.Windows.Forms.ListBox ListBoxSymbols;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label LabelCount;
        public System.Windows.Forms.Button ButtonHelp;
        private System.Windows.Forms.Label LabelSymbolName;
        private System.Windows.Forms.TextBox TextBoxSymbolName;
    }
}
