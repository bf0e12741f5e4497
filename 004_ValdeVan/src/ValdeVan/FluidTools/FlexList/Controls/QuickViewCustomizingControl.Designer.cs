namespace ValdeVan.FluidTools.FlexList.Controls
{
    partial class QuickViewCustomizingControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ValdeVan.FluidTools.Table.Base.CommandManager commandManager1 = new ValdeVan.FluidTools.Table.Base.CommandManager();
            this.panelMain = new System.Windows.Forms.Panel();
            this.tableView = new ValdeVan.FluidTools.Table.Controls.TableView();
            this.labelPreview = new System.Windows.Forms.Label();
            this.groupBoxLayoutOnSeveralPages = new System.Windows.Forms.GroupBox();
            this.panelLayoutOnSeveralPages = new System.Windows.Forms.Panel();
            this.numericUpDownLinesPerPage = new System.Windows.Forms.NumericUpDown();
            this.checkBoxLinesPerPages = new System.Windows.Forms.CheckBox();
            this.groupBoxSpacing = new System.Windows.Forms.GroupBox();
            this.panelSpacing = new System.Windows.Forms.Panel();
            this.labelAdditionalCellSpacing = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelAdditionalLineSpacing = new System.Windows.Forms.Label();
            this.numericUpDownAdditionalCellSpacing = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownAdditionalLineSpacing = new System.Windows.Forms.NumericUpDown();
            this.groupBoxTableProperties = new System.Windows.Forms.GroupBox();
            this.panelTableProperties = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.labelFontSize = new System.Windows.Forms.Label();
            this.numericUpDownFontSizeFactor = new System.Windows.Forms.NumericUpDown();
            this.panelMain.SuspendLayout();
            this.groupBoxLayoutOnSeveralPages.SuspendLayout();
            this.panelLayoutOnSeveralPages.SuspendLayout();
            this.groupBoxSpacing.SuspendLayout();
            this.panelSpacing.SuspendLayout();
            this.groupBoxTableProperties.SuspendLayout();
            this.panelTableProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.tableView);
            this.panelMain.Controls.Add(this.labelPreview);
            this.panelMain.Controls.Add(this.groupBoxLayoutOnSeveralPages);
            this.panelMain.Controls.Add(this.groupBoxSpacing);
            this.panelMain.Controls.Add(this.groupBoxTableProperties);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(550, 300);
            this.panelMain.TabIndex = 0;
            // 
            // tableView
            // 
            this.tableView.AllowDrop = true;
            this.tableView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tableView.AutoScroll = true;
            this.tableView.AutoScrollMinSize = new System.Drawing.Size(226, 266);
            this.tableView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableView.CommandManager = commandManager1;
            this.tableView.Editable = false;
            this.tableView.GridColor = System.Drawing.Color.LightGray;
            this.tableView.Location = new System.Drawing.Point(313, 19);
            this.tableView.MinimumSize = new System.Drawing.Size(100, 100);
            this.tableView.Name = "tableView";
            this.tableView.Size = new System.Drawing.Size(230, 270);
            this.tableView.TabIndex = 5;
            this.tableView.ShowGridLines = true;
            this.tableView.MarginLeft = 10;
            this.tableView.MarginTop = 10;
            this.tableView.ZoomKey = System.Windows.Forms.Keys.Control;
            // 
            // labelPreview
            // 
            this.labelPreview.AutoSize = true;
            this.labelPreview.Location = new System.Drawing.Point(313, 3);
            this.labelPreview.Name = "labelPreview";
            this.labelPreview.Size = new System.Drawing.Size(78, 13);
            this.labelPreview.TabIndex = 4;
            this.labelPreview.Text = "~LabelPreview";
            // 
            // groupBoxLayoutOnSeveralPages
            // 
            this.groupBoxLayoutOnSeveralPages.Controls.Add(this.panelLayoutOnSeveralPages);
            this.groupBoxLayoutOnSeveralPages.Location = new System.Drawing.Point(6, 158);
            this.groupBoxLayoutOnSeveralPages.Name = "groupBoxLayoutOnSeveralPages";
            this.groupBoxLayoutOnSeveralPages.Size = new System.Drawing.Size(301, 55);
            this.groupBoxLayoutOnSeveralPages.TabIndex = 3;
            this.groupBoxLayoutOnSeveralPages.TabStop = false;
            this.groupBoxLayoutOnSeveralPages.Text = "~LayoutOnSeveralPages";
            // 
            // panelLayoutOnSeveralPages
            // 
            this.panelLayoutOnSeveralPages.Controls.Add(this.numericUpDownLinesPerPage);
            this.panelLayoutOnSeveralPages.Controls.Add(this.checkBoxLinesPerPages);
            this.panelLayoutOnSeveralPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLayoutOnSeveralPages.Location = new System.Drawing.Point(3, 16);
            this.panelLayoutOnSeveralPages.Name = "panelLayoutOnSeveralPages";
            this.panelLayoutOnSeveralPages.Size = new System.Drawing.Size(295, 36);
            this.panelLayoutOnSeveralPages.TabIndex = 0;
            // 
            // numericUpDownLinesPerPage
            // 
            this.numericUpDownLinesPerPage.Enabled = false;
            this.numericUpDownLinesPerPage.Location = new System.Drawing.Point(208, 8);
            this.numericUpDownLinesPerPage.Name = "numericUpDownLinesPerPage";
            this.numericUpDownLinesPerPage.Size = new System.Drawing.Size(47, 20);
            this.numericUpDownLinesPerPage.TabIndex = 1;
            this.numericUpDownLinesPerPage.ValueChanged += new System.EventHandler(this.numericUpDownLinesPerPage_ValueChanged);
            // 
            // checkBoxLinesPerPages
            // 
            this.checkBoxLinesPerPages.AutoSize = true;
            this.checkBoxLinesPerPages.Location = new System.Drawing.Point(5, 9);
            this.checkBoxLinesPerPages.Name = "checkBoxLinesPerPages";
            this.checkBoxLinesPerPages.Size = new System.Drawing.Size(130, 17);
            this.checkBoxLinesPerPages.TabIndex = 0;
            this.checkBoxLinesPerPages.Text = "~OptionLinesPerPage";
            this.checkBoxLinesPerPages.UseVisualStyleBackColor = true;
            this.checkBoxLinesPerPages.CheckedChanged += new System.EventHandler(this.checkBoxLinesPerPages_CheckedChanged);
            // 
            // groupBoxSpacing
            // 
            this.groupBoxSpacing.Controls.Add(this.panelSpacing);
            this.groupBoxSpacing.Location = new System.Drawing.Point(6, 72);
            this.groupBoxSpacing.Name = "groupBoxSpacing";
            this.groupBoxSpacing.Size = new System.Drawing.Size(301, 80);
            this.groupBoxSpacing.TabIndex = 2;
            this.groupBoxSpacing.TabStop = false;
            this.groupBoxSpacing.Text = "~LabelLineandCellSpacing";
            // 
            // panelSpacing
            // 
            this.panelSpacing.Controls.Add(this.labelAdditionalCellSpacing);
            this.panelSpacing.Controls.Add(this.label2);
            this.panelSpacing.Controls.Add(this.label1);
            this.panelSpacing.Controls.Add(this.labelAdditionalLineSpacing);
            this.panelSpacing.Controls.Add(this.numericUpDownAdditionalCellSpacing);
            this.panelSpacing.Controls.Add(this.numericUpDownAdditionalLineSpacing);
            this.panelSpacing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSpacing.Location = new System.Drawing.Point(3, 16);
            this.panelSpacing.Name = "panelSpacing";
            this.panelSpacing.Size = new System.Drawing.Size(295, 61);
            this.panelSpacing.TabIndex = 0;
            // 
            // labelAdditionalCellSpacing
            // 
            this.labelAdditionalCellSpacing.AutoSize = true;
            this.labelAdditionalCellSpacing.Location = new System.Drawing.Point(3, 35);
            this.labelAdditionalCellSpacing.Name = "labelAdditionalCellSpacing";
            this.labelAdditionalCellSpacing.Size = new System.Drawing.Size(143, 13);
            this.labelAdditionalCellSpacing.TabIndex = 5;
            this.labelAdditionalCellSpacing.Text = "~AdditionalTableCellSpacing";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(261, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "%";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(261, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(15, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "%";
            // 
            // labelAdditionalLineSpacing
            // 
            this.labelAdditionalLineSpacing.AutoSize = true;
            this.labelAdditionalLineSpacing.Location = new System.Drawing.Point(3, 9);
            this.labelAdditionalLineSpacing.Name = "labelAdditionalLineSpacing";
            this.labelAdditionalLineSpacing.Size = new System.Drawing.Size(172, 13);
            this.labelAdditionalLineSpacing.TabIndex = 2;
            this.labelAdditionalLineSpacing.Text = "~LabelAdditionalTableLineSpacing";
            // 
            // numericUpDownAdditionalCellSpacing
            // 
            this.numericUpDownAdditionalCellSpacing.Location = new System.Drawing.Point(208, 33);
            this.numericUpDownAdditionalCellSpacing.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericUpDownAdditionalCellSpacing.Name = "numericUpDownAdditionalCellSpacing";
            this.numericUpDownAdditionalCellSpacing.Size = new System.Drawing.Size(47, 20);
            this.numericUpDownAdditionalCellSpacing.TabIndex = 1;
            this.numericUpDownAdditionalCellSpacing.ValueChanged += new System.EventHandler(this.numericUpDownAdditionalCellSpacing_ValueChanged);
            // 
            // numericUpDownAdditionalLineSpacing
            // 
            this.numericUpDownAdditionalLineSpacing.Location = new System.Drawing.Point(208, 7);
            this.numericUpDownAdditionalLineSpacing.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericUpDownAdditionalLineSpacing.Name = "numericUpDownAdditionalLineSpacing";
            this.numericUpDownAdditionalLineSpacing.Size = new System.Drawing.Size(47, 20);
            this.numericUpDownAdditionalLineSpacing.TabIndex = 0;
            this.numericUpDownAdditionalLineSpacing.ValueChanged += new System.EventHandler(this.numericUpDownAdditionalLineSpacing_ValueChanged);
            // 
            // groupBoxTableProperties
            // 
            this.groupBoxTableProperties.Controls.Add(this.panelTableProperties);
            this.groupBoxTableProperties.Location = new System.Drawing.Point(6, 14);
            this.groupBoxTableProperties.Name = "groupBoxTableProperties";
            this.groupBoxTableProperties.Size = new System.Drawing.Size(301, 52);
            this.groupBoxTableProperties.TabIndex = 0;
            this.groupBoxTableProperties.TabStop = false;
            this.groupBoxTableProperties.Text = "~LabelTableProperties";
            // 
            // panelTableProperties
            // 
            this.panelTableProperties.Controls.Add(this.label3);
            this.panelTableProperties.Controls.Add(this.labelFontSize);
            this.panelTableProperties.Controls.Add(this.numericUpDownFontSizeFactor);
            this.panelTableProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTableProperties.Location = new System.Drawing.Point(3, 16);
            this.panelTableProperties.Name = "panelTableProperties";
            this.panelTableProperties.Size = new System.Drawing.Size(295, 33);
            this.panelTableProperties.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(261, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(15, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "%";
            // 
            // labelFontSize
            // 
            this.labelFontSize.AutoSize = true;
            this.labelFontSize.Location = new System.Drawing.Point(3, 8);
            this.labelFontSize.Name = "labelFontSize";
            this.labelFontSize.Size = new System.Drawing.Size(81, 13);
            this.labelFontSize.TabIndex = 5;
            this.labelFontSize.Text = "~LabelFontSize";
            // 
            // numericUpDownFontSizeFactor
            // 
            this.numericUpDownFontSizeFactor.Location = new System.Drawing.Point(208, 6);
            this.numericUpDownFontSizeFactor.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericUpDownFontSizeFactor.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownFontSizeFactor.Name = "numericUpDownFontSizeFactor";
            this.numericUpDownFontSizeFactor.Size = new System.Drawing.Size(47, 20);
            this.numericUpDownFontSizeFactor.TabIndex = 4;
            this.numericUpDownFontSizeFactor.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDownFontSizeFactor.ValueChanged += new System.EventHandler(this.numericUpDownFontSizeFactor_ValueChanged);
            // 
            // QuickViewCustomizingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelMain);
            this.MinimumSize = new System.Drawing.Size(550, 300);
            this.Name = "QuickViewCustomizingControl";
            this.Size = new System.Drawing.Size(550, 300);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.groupBoxLayoutOnSeveralPages.ResumeLayout(false);
            this.panelLayoutOnSeveralPages.ResumeLayout(false);
            this.panelLayoutOnSeveralPages.PerformLayout();
            this.groupBoxSpacing.ResumeLayout(false);
            this.panelSpacing.ResumeLayout(false);
            this.panelSpacing.PerformLayout();
            this.groupBoxTableProperties.ResumeLayout(false);
            this.panelTableProperties.ResumeLayout(false);
            this.panelTableProperties.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.GroupBox groupBoxTableProperties;
        private System.Windows.Forms.Panel panelTableProperties;
        private System.Windows.Forms.GroupBox groupBoxLayoutOnSeveralPages;
        private System.Windows.Forms.Panel panelLayoutOnSeveralPages;
        private System.Windows.Forms.NumericUpDown numericUpDownLinesPerPage;
        private System.Windows.Forms.CheckBox checkBoxLinesPerPages;
        private System.Windows.Forms.GroupBox groupBoxSpacing;
        private System.Windows.Forms.Panel panelSpacing;
        private System.Windows.Forms.Label labelAdditionalCellSpacing;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelAdditionalLineSpacing;
        private System.Windows.Forms.NumericUpDown numericUpDownAdditionalCellSpacing;
        private System.Windows.Forms.NumericUpDown numericUpDownAdditionalLineSpacing;
        private ValdeVan.FluidTools.Table.Controls.TableView tableView;
        private System.Windows.Forms.Label labelPreview;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelFontSize;
        private System.Windows.Forms.NumericUpDown numericUpDownFontSizeFactor;
    }
}
