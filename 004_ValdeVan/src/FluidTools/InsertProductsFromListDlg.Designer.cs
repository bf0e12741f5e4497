namespace FluidTools
{
    partial class InsertProductsFromListDlg
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonInvertSelection = new System.Windows.Forms.Button();
            this.buttonSelectAll = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.checkBoxPneumatic = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonApplyToSelected = new System.Windows.Forms.Button();
            this.checkBoxPhoto = new System.Windows.Forms.CheckBox();
            this.checkBoxCatalog = new System.Windows.Forms.CheckBox();
            this.checkBox2DConstruction = new System.Windows.Forms.CheckBox();
            this.checkBoxElectric = new System.Windows.Forms.CheckBox();
            this.dataGridViewToolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column2});
            this.dataGridView1.Location = new System.Drawing.Point(12, 215);
            this.dataGridView1.MinimumSize = new System.Drawing.Size(100, 50);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.ShowCellToolTips = false;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.Size = new System.Drawing.Size(759, 326);
            this.dataGridView1.TabIndex = 7;
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellMouseEnter);
            this.dataGridView1.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellMouseLeave);
            this.dataGridView1.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseMove);
            this.dataGridView1.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.dataGridView1_CellToolTipTextNeeded);
            this.dataGridView1.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView1_ColumnHandler);
            this.dataGridView1.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView1_ColumnHandler);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(696, 547);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 29;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonInvertSelection
            // 
            this.buttonInvertSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonInvertSelection.Location = new System.Drawing.Point(161, 547);
            this.buttonInvertSelection.Name = "buttonInvertSelection";
            this.buttonInvertSelection.Size = new System.Drawing.Size(143, 23);
            this.buttonInvertSelection.TabIndex = 26;
            this.buttonInvertSelection.Text = "~ButtonInvertSelection";
            this.buttonInvertSelection.UseVisualStyleBackColor = true;
            this.buttonInvertSelection.Click += new System.EventHandler(this.buttonInvertSelection_Click);
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSelectAll.Location = new System.Drawing.Point(12, 547);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(143, 23);
            this.buttonSelectAll.TabIndex = 25;
            this.buttonSelectAll.Text = "~ButtonSelectAll";
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(615, 547);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 28;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(534, 547);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 27;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(553, 197);
            this.flowLayoutPanel1.TabIndex = 30;
            // 
            // checkBoxPneumatic
            // 
            this.checkBoxPneumatic.AutoSize = true;
            this.checkBoxPneumatic.Location = new System.Drawing.Point(6, 27);
            this.checkBoxPneumatic.Name = "checkBoxPneumatic";
            this.checkBoxPneumatic.Size = new System.Drawing.Size(141, 17);
            this.checkBoxPneumatic.TabIndex = 0;
            this.checkBoxPneumatic.Text = "~SymbolTypePneumatic";
            this.checkBoxPneumatic.UseVisualStyleBackColor = true;
            this.checkBoxPneumatic.CheckedChanged += new System.EventHandler(this.SymbolTypeClickHandler);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.buttonApplyToSelected);
            this.groupBox1.Controls.Add(this.checkBoxPhoto);
            this.groupBox1.Controls.Add(this.checkBoxCatalog);
            this.groupBox1.Controls.Add(this.checkBox2DConstruction);
            this.groupBox1.Controls.Add(this.checkBoxElectric);
            this.groupBox1.Controls.Add(this.checkBoxPneumatic);
            this.groupBox1.Location = new System.Drawing.Point(571, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 197);
            this.groupBox1.TabIndex = 32;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~LabelSymbolType";
            // 
            // buttonApplyToSelected
            // 
            this.buttonApplyToSelected.Location = new System.Drawing.Point(6, 168);
            this.buttonApplyToSelected.Name = "buttonApplyToSelected";
            this.buttonApplyToSelected.Size = new System.Drawing.Size(188, 23);
            this.buttonApplyToSelected.TabIndex = 6;
            this.buttonApplyToSelected.Text = "~ApplyToEntireList";
            this.buttonApplyToSelected.UseVisualStyleBackColor = true;
            this.buttonApplyToSelected.Click += new System.EventHandler(this.buttonApplyToSelected_Click);
            // 
            // checkBoxPhoto
            // 
            this.checkBoxPhoto.AutoSize = true;
            this.checkBoxPhoto.Location = new System.Drawing.Point(6, 135);
            this.checkBoxPhoto.Name = "checkBoxPhoto";
            this.checkBoxPhoto.Size = new System.Drawing.Size(119, 17);
            this.checkBoxPhoto.TabIndex = 5;
            this.checkBoxPhoto.Text = "~SymbolTypePhoto";
            this.checkBoxPhoto.UseVisualStyleBackColor = true;
            this.checkBoxPhoto.CheckedChanged += new System.EventHandler(this.SymbolTypeClickHandler);
            // 
            // checkBoxCatalog
            // 
            this.checkBoxCatalog.AutoSize = true;
            this.checkBoxCatalog.Location = new System.Drawing.Point(6, 108);
            this.checkBoxCatalog.Name = "checkBoxCatalog";
            this.checkBoxCatalog.Size = new System.Drawing.Size(127, 17);
            this.checkBoxCatalog.TabIndex = 3;
            this.checkBoxCatalog.Text = "~SymbolTypeCatalog";
            this.checkBoxCatalog.UseVisualStyleBackColor = true;
            this.checkBoxCatalog.CheckedChanged += new System.EventHandler(this.SymbolTypeClickHandler);
            // 
            // checkBox2DConstruction
            // 
            this.checkBox2DConstruction.AutoSize = true;
            this.checkBox2DConstruction.Location = new System.Drawing.Point(6, 81);
            this.checkBox2DConstruction.Name = "checkBox2DConstruction";
            this.checkBox2DConstruction.Size = new System.Drawing.Size(170, 17);
            this.checkBox2DConstruction.TabIndex = 2;
            this.checkBox2DConstruction.Text = "~SymbolType2DConstruction";
            this.checkBox2DConstruction.UseVisualStyleBackColor = true;
            this.checkBox2DConstruction.CheckedChanged += new System.EventHandler(this.SymbolTypeClickHandler);
            // 
            // checkBoxElectric
            // 
            this.checkBoxElectric.AutoSize = true;
            this.checkBoxElectric.Location = new System.Drawing.Point(6, 54);
            this.checkBoxElectric.Name = "checkBoxElectric";
            this.checkBoxElectric.Size = new System.Drawing.Size(126, 17);
            this.checkBoxElectric.TabIndex = 1;
            this.checkBoxElectric.Text = "~SymbolTypeElectric";
            this.checkBoxElectric.UseVisualStyleBackColor = true;
            this.checkBoxElectric.CheckedChanged += new System.EventHandler(this.SymbolTypeClickHandler);
            // 
            // dataGridViewToolTip
            // 
            this.dataGridViewToolTip.AutomaticDelay = 0;
            this.dataGridViewToolTip.OwnerDraw = true;
            this.dataGridViewToolTip.ShowAlways = true;
            this.dataGridViewToolTip.ToolTipTitle = "Test";
            this.dataGridViewToolTip.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.dataGridViewToolTip_Draw);
            this.dataGridViewToolTip.Popup += new System.Windows.Forms.PopupEventHandler(this.dataGridViewToolTip_Popup);
            // 
            // InsertProductsFromListDlg
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(783, 582);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonInvertSelection);
            this.Controls.Add(this.buttonSelectAll);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.dataGridView1);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "InsertProductsFromListDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "~TitleInsertProductsFromList";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InsertProductsFromListDlg_FormClosing);
            this.Load += new System.EventHandler(this.InsertProductsFromListDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }


        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        public System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonInvertSelection;
        private System.Windows.Forms.Button buttonSelectAll;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.CheckBox checkBoxPneumatic;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxCatalog;
        private System.Windows.Forms.CheckBox checkBox2DConstruction;
        private System.Windows.Forms.CheckBox checkBoxElectric;
        private System.Windows.Forms.CheckBox checkBoxPhoto;
        private System.Windows.Forms.ToolTip dataGridViewToolTip;
        private System.Windows.Forms.Button buttonApplyToSelected;
    }
}
