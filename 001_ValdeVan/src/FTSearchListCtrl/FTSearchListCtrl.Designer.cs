namespace FTSearchListCtrl
{
    partial class FTSearchListCtrl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbxInput = new System.Windows.Forms.TextBox();
            this.lblNumberOfFilesHint = new System.Windows.Forms.Label();
            this.dgvResult = new System.Windows.Forms.DataGridView();
            this.lblNumberOfFiles = new System.Windows.Forms.Label();
            this.backgroundWorkerIndex = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).BeginInit();
            this.SuspendLayout();
            // 
            // tbxInput
            // 
            this.tbxInput.Location = new System.Drawing.Point(3, 23);
            this.tbxInput.Name = "tbxInput";
            this.tbxInput.Size = new System.Drawing.Size(182, 20);
            this.tbxInput.TabIndex = 1;
            this.tbxInput.TextChanged += new System.EventHandler(this._OnTextInput);
            // 
            // lblNumberOfFilesHint
            // 
            this.lblNumberOfFilesHint.AutoSize = true;
            this.lblNumberOfFilesHint.Location = new System.Drawing.Point(0, 7);
            this.lblNumberOfFilesHint.Name = "lblNumberOfFilesHint";
            this.lblNumberOfFilesHint.Size = new System.Drawing.Size(103, 13);
            this.lblNumberOfFilesHint.TabIndex = 0;
            this.lblNumberOfFilesHint.Text = "Type in your search:";
            // 
            // dgvResult
            // 
            this.dgvResult.AllowUserToAddRows = false;
            this.dgvResult.AllowUserToDeleteRows = false;
            this.dgvResult.AllowUserToOrderColumns = true;
            this.dgvResult.AllowUserToResizeRows = false;
            this.dgvResult.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvResult.Location = new System.Drawing.Point(3, 54);
            this.dgvResult.Name = "dgvResult";
            this.dgvResult.ReadOnly = true;
            this.dgvResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvResult.Size = new System.Drawing.Size(294, 235);
            this.dgvResult.TabIndex = 3;
            this.dgvResult.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._OnDgvDoubleClicked);
            this.dgvResult.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvResult_ColumnHeaderMouseClick);
            this.dgvResult.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this._OnColWidthChanged);
            this.dgvResult.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this._OnDgvRowStateChanged);
            this.dgvResult.SelectionChanged += new System.EventHandler(this._OnDgvSelectedItemChanged);
            // 
            // lblNumberOfFiles
            // 
            this.lblNumberOfFiles.Location = new System.Drawing.Point(197, 38);
            this.lblNumberOfFiles.Name = "lblNumberOfFiles";
            this.lblNumberOfFiles.Size = new System.Drawing.Size(100, 13);
            this.lblNumberOfFiles.TabIndex = 2;
            this.lblNumberOfFiles.Text = "0";
            this.lblNumberOfFiles.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // backgroundWorkerIndex
            // 
            this.backgroundWorkerIndex.WorkerSupportsCancellation = true;
            this.backgroundWorkerIndex.DoWork += new System.ComponentModel.DoWorkEventHandler(this._OnSearchStart);
            this.backgroundWorkerIndex.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._OnSearchDone);
            // 
            // FTSearchListCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblNumberOfFiles);
            this.Controls.Add(this.dgvResult);
            this.Controls.Add(this.lblNumberOfFilesHint);
            this.Controls.Add(this.tbxInput);
            this.MinimumSize = new System.Drawing.Size(10, 10);
            this.Name = "FTSearchListCtrl";
            this.Size = new System.Drawing.Size(300, 292);
            this.Load += new System.EventHandler(this.wbsList_Load);
            this.Load += new System.EventHandler(this.FTSearchListCtrl_Load);
            this.SizeChanged += new System.EventHandler(this.wbsList_SizeChanged);
            this.Resize += new System.EventHandler(this.wbsList_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tbxInput;
        private System.Windows.Forms.Label lblNumberOfFilesHint;
        private System.Windows.Forms.DataGridView dgvResult;
        private System.Windows.Forms.Label lblNumberOfFiles;
        private System.ComponentModel.BackgroundWorker backgroundWorkerIndex;
    }
}
