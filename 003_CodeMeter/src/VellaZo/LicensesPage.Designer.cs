namespace VellaZo
{
  partial class LicensesPage
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public System.Windows.Forms.DataGridView licensesGridView;
    private System.Windows.Forms.ProgressBar progressBar;
    private System.Windows.Forms.Label searchingServersLabel;
    private System.ComponentModel.BackgroundWorker waitingForServersWorker;
    private System.Windows.Forms.Label licencensesInfoLabel;
    private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
    private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
    private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
    private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
    private System.Windows.Forms.DataGridViewButtonColumn Column5;
    private System.Windows.Forms.DataGridViewButtonColumn Column6;
    private System.Windows.Forms.Panel panelColorActivated;
    private System.Windows.Forms.Label labelUnknown;
    private System.Windows.Forms.Panel panelColorContinue;
    private System.Windows.Forms.Label labelFree;
    private System.Windows.Forms.Panel panelColorFree;
    private System.Windows.Forms.Label labelActivated;
    private System.Windows.Forms.Label labelUnknownx;
    private System.Windows.Forms.Panel panelColorUnknown;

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
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
      this.licensesGridView = new System.Windows.Forms.DataGridView();
      this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column5 = new System.Windows.Forms.DataGridViewButtonColumn();
      this.Column6 = new System.Windows.Forms.DataGridViewButtonColumn();
      this.searchingServersLabel = new System.Windows.Forms.Label();
      this.progressBar = new System.Windows.Forms.ProgressBar();
      this.waitingForServersWorker = new System.ComponentModel.BackgroundWorker();
      this.licencensesInfoLabel = new System.Windows.Forms.Label();
      this.panelColorActivated = new System.Windows.Forms.Panel();
      this.labelActivated = new System.Windows.Forms.Label();
      this.labelFree = new System.Windows.Forms.Label();
      this.panelColorFree = new System.Windows.Forms.Panel();
      this.labelUnknown = new System.Windows.Forms.Label();
      this.panelColorContinue = new System.Windows.Forms.Panel();
      this.labelUnknownx = new System.Windows.Forms.Label();
      this.panelColorUnknown = new System.Windows.Forms.Panel();
      this.header.SuspendLayout();
      this.footer.SuspendLayout();
      this.infoPanel.SuspendLayout();
      this.mainPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.licensesGridView)).BeginInit();
      this.SuspendLayout();
      // 
      // mainPanel
      // 
      this.mainPanel.Controls.Add(this.labelUnknownx);
      this.mainPanel.Controls.Add(this.panelColorUnknown);
      this.mainPanel.Controls.Add(this.labelUnknown);
      this.mainPanel.Controls.Add(this.panelColorContinue);
      this.mainPanel.Controls.Add(this.labelFree);
      this.mainPanel.Controls.Add(this.panelColorFree);
      this.mainPanel.Controls.Add(this.labelActivated);
      this.mainPanel.Controls.Add(this.panelColorActivated);
      this.mainPanel.Controls.Add(this.licencensesInfoLabel);
      this.mainPanel.Controls.Add(this.progressBar);
      this.mainPanel.Controls.Add(this.searchingServersLabel);
      this.mainPanel.Controls.Add(this.licensesGridView);
      // 
      // previousButton
      // 
      this.previousButton.Text = "~ButtonPrevious";
      // 
      // licensesGridView
      // 
      this.licensesGridView.AllowUserToAddRows = false;
      this.licensesGridView.AllowUserToDeleteRows = false;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.licensesGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
      this.licensesGridView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.licensesGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.licensesGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.licensesGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
      this.licensesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.licensesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6});
      this.licensesGridView.Location = new System.Drawing.Point(12, 6);
      this.licensesGridView.MultiSelect = false;
      this.licensesGridView.Name = "licensesGridView";
      this.licensesGridView.ReadOnly = true;
      this.licensesGridView.RowHeadersVisible = false;
      this.licensesGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.licensesGridView.Size = new System.Drawing.Size(778, 170);
      this.licensesGridView.TabIndex = 0;
      this.licensesGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.licensesGridView_CellMouseClick);
      this.licensesGridView.SelectionChanged += new System.EventHandler(this.licensesGridView_SelectionChanged);
      // 
      // Column1
      // 
      this.Column1.HeaderText = "* LicenseName *";
      this.Column1.Name = "Column1";
      this.Column1.ReadOnly = true;
      this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // Column2
      // 
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.Column2.DefaultCellStyle = dataGridViewCellStyle3;
      this.Column2.HeaderText = "* LicenseCount *";
      this.Column2.Name = "Column2";
      this.Column2.ReadOnly = true;
      this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // Column3
      // 
      dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.Column3.DefaultCellStyle = dataGridViewCellStyle4;
      this.Column3.HeaderText = "* Container *";
      this.Column3.Name = "Column3";
      this.Column3.ReadOnly = true;
      this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // Column4
      // 
      dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.Column4.DefaultCellStyle = dataGridViewCellStyle5;
      this.Column4.HeaderText = "* Found Server *";
      this.Column4.Name = "Column4";
      this.Column4.ReadOnly = true;
      this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // Column5
      // 
      this.Column5.HeaderText = "* Action *";
      this.Column5.Name = "Column5";
      this.Column5.ReadOnly = true;
      // 
      // Column6
      // 
      this.Column6.HeaderText = "* Ticket *";
      this.Column6.Name = "Column6";
      this.Column6.ReadOnly = true;
      this.Column6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      // 
      // searchingServersLabel
      // 
      this.searchingServersLabel.AutoSize = true;
      this.searchingServersLabel.Location = new System.Drawing.Point(308, 267);
      this.searchingServersLabel.Name = "searchingServersLabel";
      this.searchingServersLabel.Size = new System.Drawing.Size(108, 13);
      this.searchingServersLabel.TabIndex = 1;
      this.searchingServersLabel.Text = "* Searching Servers *";
      this.searchingServersLabel.Visible = false;
      // 
      // progressBar
      // 
      this.progressBar.Location = new System.Drawing.Point(543, 262);
      this.progressBar.Name = "progressBar";
      this.progressBar.Size = new System.Drawing.Size(245, 18);
      this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      this.progressBar.TabIndex = 2;
      this.progressBar.Visible = false;
      // 
      // waitingForServersWorker
      // 
      this.waitingForServersWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.waitingForServersWorker_DoWork);
      this.waitingForServersWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.waitingForServersWorker_RunWorkerCompleted);
      // 
      // licencensesInfoLabel
      // 
      this.licencensesInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.licencensesInfoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.licencensesInfoLabel.Location = new System.Drawing.Point(308, 182);
      this.licencensesInfoLabel.Name = "licencensesInfoLabel";
      this.licencensesInfoLabel.Size = new System.Drawing.Size(482, 85);
      this.licencensesInfoLabel.TabIndex = 11;
      this.licencensesInfoLabel.Text = "* Info *";
      // 
      // panelColorActivated
      // 
      this.panelColorActivated.BackColor = System.Drawing.Color.White;
      this.panelColorActivated.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelColorActivated.Location = new System.Drawing.Point(13, 186);
      this.panelColorActivated.Name = "panelColorActivated";
      this.panelColorActivated.Size = new System.Drawing.Size(32, 19);
      this.panelColorActivated.TabIndex = 12;
      // 
      // labelActivated
      // 
      this.labelActivated.AutoSize = true;
      this.labelActivated.Location = new System.Drawing.Point(51, 189);
      this.labelActivated.Name = "labelActivated";
      this.labelActivated.Size = new System.Drawing.Size(150, 13);
      this.labelActivated.TabIndex = 13;
      this.labelActivated.Text = "~LicenseInfoLegendActivated";
      // 
      // labelFree
      // 
      this.labelFree.AutoSize = true;
      this.labelFree.Location = new System.Drawing.Point(51, 214);
      this.labelFree.Name = "labelFree";
      this.labelFree.Size = new System.Drawing.Size(126, 13);
      this.labelFree.TabIndex = 15;
      this.labelFree.Text = "~LicenseInfoLegendFree";
      // 
      // panelColorFree
      // 
      this.panelColorFree.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(202)))), ((int)(((byte)(61)))));
      this.panelColorFree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelColorFree.Location = new System.Drawing.Point(13, 211);
      this.panelColorFree.Name = "panelColorFree";
      this.panelColorFree.Size = new System.Drawing.Size(32, 19);
      this.panelColorFree.TabIndex = 14;
      // 
      // labelUnknown
      // 
      this.labelUnknown.AutoSize = true;
      this.labelUnknown.Location = new System.Drawing.Point(51, 239);
      this.labelUnknown.Name = "labelUnknown";
      this.labelUnknown.Size = new System.Drawing.Size(147, 13);
      this.labelUnknown.TabIndex = 17;
      this.labelUnknown.Text = "~LicenseInfoLegendContinue";
      // 
      // panelColorContinue
      // 
      this.panelColorContinue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(0)))));
      this.panelColorContinue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelColorContinue.Location = new System.Drawing.Point(13, 236);
      this.panelColorContinue.Name = "panelColorContinue";
      this.panelColorContinue.Size = new System.Drawing.Size(32, 19);
      this.panelColorContinue.TabIndex = 16;
      // 
      // labelUnknownx
      // 
      this.labelUnknownx.AutoSize = true;
      this.labelUnknownx.Location = new System.Drawing.Point(51, 264);
      this.labelUnknownx.Name = "labelUnknownx";
      this.labelUnknownx.Size = new System.Drawing.Size(152, 13);
      this.labelUnknownx.TabIndex = 19;
      this.labelUnknownx.Text = "~TitleUnknownTicketNumbers";
      // 
      // panelColorUnknown
      // 
      this.panelColorUnknown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(150)))), ((int)(((byte)(0)))));
      this.panelColorUnknown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelColorUnknown.Location = new System.Drawing.Point(13, 261);
      this.panelColorUnknown.Name = "panelColorUnknown";
      this.panelColorUnknown.Size = new System.Drawing.Size(32, 19);
      this.panelColorUnknown.TabIndex = 18;
      // 
      // LicensesPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(800, 444);
      this.Name = "LicensesPage";
      this.Text = "LicensesPage";
      this.Load += new System.EventHandler(this.LicensesPage_Load);
      this.VisibleChanged += new System.EventHandler(this.LicensesPage_VisibleChanged);
      this.header.ResumeLayout(false);
      this.header.PerformLayout();
      this.footer.ResumeLayout(false);
      this.footer.PerformLayout();
      this.infoPanel.ResumeLayout(false);
      this.mainPanel.ResumeLayout(false);
      this.mainPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.licensesGridView)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
