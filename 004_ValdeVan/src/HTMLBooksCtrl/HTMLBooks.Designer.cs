namespace HTMLBooksCtrl
{
    partial class HTMLBooks
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(HTMLBooks));
            this.tlb = new System.Windows.Forms.CheckedListBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInvertSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.SearchTextBox = new System.Windows.Forms.TextBox();
            this.searchButton = new System.Windows.Forms.Button();
            this.HTMLTreeView = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.contextMenuStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlb
            // 
            this.tlb.CheckOnClick = true;
            this.tlb.ContextMenuStrip = this.contextMenuStrip1;
            this.tlb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlb.Location = new System.Drawing.Point(0, 3);
            this.tlb.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.tlb.Name = "tlb";
            this.tlb.Size = new System.Drawing.Size(237, 214);
            this.tlb.TabIndex = 18;
            this.tlb.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.tlb_ItemCheck);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSelectAll,
            this.toolStripMenuItemInvertSelection});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(197, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // toolStripMenuItemSelectAll
            // 
            this.toolStripMenuItemSelectAll.Name = "toolStripMenuItemSelectAll";
            this.toolStripMenuItemSelectAll.Size = new System.Drawing.Size(196, 22);
            this.toolStripMenuItemSelectAll.Text = "~ButtonSelectAll";
            this.toolStripMenuItemSelectAll.Click += new System.EventHandler(this.toolStripMenuItemSelectAll_Click);
            // 
            // toolStripMenuItemInvertSelection
            // 
            this.toolStripMenuItemInvertSelection.Name = "toolStripMenuItemInvertSelection";
            this.toolStripMenuItemInvertSelection.Size = new System.Drawing.Size(196, 22);
            this.toolStripMenuItemInvertSelection.Text = "~ButtonInvertSelection";
            this.toolStripMenuItemInvertSelection.Click += new System.EventHandler(this.toolStripMenuItemInvertSelection_Click);
            // 
            // SearchTextBox
            // 
            this.SearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchTextBox.Location = new System.Drawing.Point(6, 600);
            this.SearchTextBox.Margin = new System.Windows.Forms.Padding(6);
            this.SearchTextBox.Name = "SearchTextBox";
            this.SearchTextBox.Size = new System.Drawing.Size(225, 20);
            this.SearchTextBox.TabIndex = 17;
            this.SearchTextBox.TextChanged += new System.EventHandler(this.searchTextBox_TextChanged);
            this.SearchTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.searchtextBox_KeyPress);
            // 
            // searchButton
            // 
            this.searchButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.searchButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.searchButton.Location = new System.Drawing.Point(6, 632);
            this.searchButton.Margin = new System.Windows.Forms.Padding(6);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(225, 20);
            this.searchButton.TabIndex = 16;
            this.searchButton.Text = "~ButtonSearch";
            this.searchButton.UseVisualStyleBackColor = true;
            this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // HTMLTreeView
            // 
            this.HTMLTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.HTMLTreeView.Location = new System.Drawing.Point(0, 217);
            this.HTMLTreeView.Margin = new System.Windows.Forms.Padding(0);
            this.HTMLTreeView.Name = "HTMLTreeView";
            this.HTMLTreeView.Size = new System.Drawing.Size(237, 377);
            this.HTMLTreeView.TabIndex = 15;
            this.HTMLTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.HTMLTreeView_BeforeSelect);
            this.HTMLTreeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeViewHelp_AfterCollapse);
            this.HTMLTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.HTMLTreeView_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            if (this.imageList1.Images.Count == 0) for (int i = 0; i < 6; i++) this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16)); // the tree's pictures are not shipped: blank placeholders
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "tvfo0.bmp");
            this.imageList1.Images.SetKeyName(1, "tvfo1.bmp");
            this.imageList1.Images.SetKeyName(2, "tvfi0.bmp");
            this.imageList1.Images.SetKeyName(3, "tvfi1.bmp");
            this.imageList1.Images.SetKeyName(4, "tvan0.bmp");
            this.imageList1.Images.SetKeyName(5, "tvan1.bmp");
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.HTMLTreeView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tlb, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.SearchTextBox, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.searchButton, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(237, 658);
            this.tableLayoutPanel1.TabIndex = 19;
            // 
            // HTMLBooks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "HTMLBooks";
            this.Size = new System.Drawing.Size(237, 658);
            this.Load += new System.EventHandler(this.HTMLBooks_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckedListBox tlb;
        private System.Windows.Forms.TextBox SearchTextBox;
        private System.Windows.Forms.Button searchButton;
        private System.Windows.Forms.TreeView HTMLTreeView;
        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemInvertSelection;
    }
}
