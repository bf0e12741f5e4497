namespace ValdeVan.FluidTools.Table.Controls
{
    partial class EditTableDialog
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageContents = new System.Windows.Forms.TabPage();
            this.buttonSelectTextIdFromTranslationTable = new System.Windows.Forms.Button();
            this.groupBoxPicture = new System.Windows.Forms.GroupBox();
            this.panelPicture = new System.Windows.Forms.Panel();
            this.textBoxCellContents = new System.Windows.Forms.TextBox();
            this.checkBoxEmbedPictureFile = new System.Windows.Forms.CheckBox();
            this.buttonBrowseForPicture = new System.Windows.Forms.Button();
            this.groupBoxAttributeLink = new System.Windows.Forms.GroupBox();
            this.checkBoxIsAttributeLink = new System.Windows.Forms.CheckBox();
            this.buttonPredefinedVariable = new System.Windows.Forms.Button();
            this.buttonBrowseAttributeLink = new System.Windows.Forms.Button();
            this.tableView = new TableView();
            this.tableFormattingToolstrip = new TableFormattingToolstrip();
            this.tabPageDrawingProperties = new System.Windows.Forms.TabPage();
            this.geometricPropertiesControl = new GeometricPropertiesControl();
            this.labelDrawingLayer = new System.Windows.Forms.Label();
            this.comboBoxDrawingLayer = new System.Windows.Forms.ComboBox();
            this.checkBoxNumberOfLinesPerPage = new System.Windows.Forms.CheckBox();
            this.numericUpDownNumberOfLinesPerPage = new System.Windows.Forms.NumericUpDown();
            this.tabControl1.SuspendLayout();
            this.tabPageContents.SuspendLayout();
            this.groupBoxPicture.SuspendLayout();
            this.panelPicture.SuspendLayout();
            this.groupBoxAttributeLink.SuspendLayout();
            this.tabPageDrawingProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(747, 427);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 14;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(585, 427);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 13;
            this.buttonOK.Text = "~ButtonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(666, 427);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "~ButtonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPageContents);
            this.tabControl1.Controls.Add(this.tabPageDrawingProperties);
            this.tabControl1.Location = new System.Drawing.Point(12, 39);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(810, 382);
            this.tabControl1.TabIndex = 15;
            this.tabControl1.Resize += new System.EventHandler(this.tabControl1_Resize);
            // 
            // tabPageContents
            // 
            this.tabPageContents.Controls.Add(this.buttonSelectTextIdFromTranslationTable);
            this.tabPageContents.Controls.Add(this.groupBoxPicture);
            this.tabPageContents.Controls.Add(this.groupBoxAttributeLink);
            this.tabPageContents.Controls.Add(this.tableView);
            this.tabPageContents.Controls.Add(this.tableFormattingToolstrip);
            this.tabPageContents.Location = new System.Drawing.Point(4, 22);
            this.tabPageContents.Name = "tabPageContents";
            this.tabPageContents.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageContents.Size = new System.Drawing.Size(802, 356);
            this.tabPageContents.TabIndex = 0;
            this.tabPageContents.Text = "~TabContents";
            this.tabPageContents.UseVisualStyleBackColor = true;
            // 
            // buttonSelectTextIdFromTranslationTable
            // 
            this.buttonSelectTextIdFromTranslationTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSelectTextIdFromTranslationTable.Location = new System.Drawing.Point(12, 320);
            this.buttonSelectTextIdFromTranslationTable.Name = "buttonSelectTextIdFromTranslationTable";
            this.buttonSelectTextIdFromTranslationTable.Size = new System.Drawing.Size(179, 23);
            this.buttonSelectTextIdFromTranslationTable.TabIndex = 43;
            this.buttonSelectTextIdFromTranslationTable.Text = "~ButtonShowTranslationTable";
            this.buttonSelectTextIdFromTranslationTable.UseVisualStyleBackColor = true;
            this.buttonSelectTextIdFromTranslationTable.Click += new System.EventHandler(this.buttonSelectTextIdFromTranslationTable_Click);
            // 
            // groupBoxPicture
            // 
            this.groupBoxPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxPicture.AutoSize = true;
            this.groupBoxPicture.Controls.Add(this.panelPicture);
            this.groupBoxPicture.Location = new System.Drawing.Point(387, 256);
            this.groupBoxPicture.Name = "groupBoxPicture";
            this.groupBoxPicture.Size = new System.Drawing.Size(401, 94);
            this.groupBoxPicture.TabIndex = 42;
            this.groupBoxPicture.TabStop = false;
            this.groupBoxPicture.Text = "~ImagePicture";
            // 
            // panelPicture
            // 
            this.panelPicture.AutoSize = true;
            this.panelPicture.Controls.Add(this.textBoxCellContents);
            this.panelPicture.Controls.Add(this.checkBoxEmbedPictureFile);
            this.panelPicture.Controls.Add(this.buttonBrowseForPicture);
            this.panelPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPicture.Location = new System.Drawing.Point(3, 16);
            this.panelPicture.Name = "panelPicture";
            this.panelPicture.Size = new System.Drawing.Size(395, 75);
            this.panelPicture.TabIndex = 4;
            // 
            // textBoxCellContents
            // 
            this.textBoxCellContents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCellContents.Location = new System.Drawing.Point(4, 3);
            this.textBoxCellContents.Multiline = true;
            this.textBoxCellContents.Name = "textBoxCellContents";
            this.textBoxCellContents.Size = new System.Drawing.Size(387, 37);
            this.textBoxCellContents.TabIndex = 0;
            this.textBoxCellContents.TextChanged += new System.EventHandler(this.textBoxCellContents_TextChanged);
            // 
            // checkBoxEmbedPictureFile
            // 
            this.checkBoxEmbedPictureFile.AutoSize = true;
            this.checkBoxEmbedPictureFile.Location = new System.Drawing.Point(236, 52);
            this.checkBoxEmbedPictureFile.Name = "checkBoxEmbedPictureFile";
            this.checkBoxEmbedPictureFile.Size = new System.Drawing.Size(99, 17);
            this.checkBoxEmbedPictureFile.TabIndex = 2;
            this.checkBoxEmbedPictureFile.Text = "~IsExternalLink";
            this.checkBoxEmbedPictureFile.UseVisualStyleBackColor = true;
            this.checkBoxEmbedPictureFile.CheckedChanged += new System.EventHandler(this.checkBoxEmbedPictureFile_CheckedChanged);
            // 
            // buttonBrowseForPicture
            // 
            this.buttonBrowseForPicture.Location = new System.Drawing.Point(71, 49);
            this.buttonBrowseForPicture.Name = "buttonBrowseForPicture";
            this.buttonBrowseForPicture.Size = new System.Drawing.Size(159, 23);
            this.buttonBrowseForPicture.TabIndex = 3;
            this.buttonBrowseForPicture.Text = "~ButtonChoosePicture";
            this.buttonBrowseForPicture.UseVisualStyleBackColor = true;
            this.buttonBrowseForPicture.Click += new System.EventHandler(this.buttonBrowseForPicture_Click);
            // 
            // groupBoxAttributeLink
            // 
            this.groupBoxAttributeLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxAttributeLink.Controls.Add(this.checkBoxIsAttributeLink);
            this.groupBoxAttributeLink.Controls.Add(this.buttonPredefinedVariable);
            this.groupBoxAttributeLink.Controls.Add(this.buttonBrowseAttributeLink);
            this.groupBoxAttributeLink.Location = new System.Drawing.Point(6, 256);
            this.groupBoxAttributeLink.Name = "groupBoxAttributeLink";
            this.groupBoxAttributeLink.Size = new System.Drawing.Size(375, 56);
            this.groupBoxAttributeLink.TabIndex = 5;
            this.groupBoxAttributeLink.TabStop = false;
            // 
            // checkBoxIsAttributeLink
            // 
            this.checkBoxIsAttributeLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxIsAttributeLink.AutoSize = true;
            this.checkBoxIsAttributeLink.Location = new System.Drawing.Point(6, 0);
            this.checkBoxIsAttributeLink.Name = "checkBoxIsAttributeLink";
            this.checkBoxIsAttributeLink.Size = new System.Drawing.Size(100, 17);
            this.checkBoxIsAttributeLink.TabIndex = 5;
            this.checkBoxIsAttributeLink.Text = "~IsAttributeLink";
            this.checkBoxIsAttributeLink.UseVisualStyleBackColor = true;
            this.checkBoxIsAttributeLink.CheckedChanged += new System.EventHandler(this.checkBoxIsAttributeLink_CheckedChanged);
            // 
            // buttonPredefinedVariable
            // 
            this.buttonPredefinedVariable.Location = new System.Drawing.Point(6, 19);
            this.buttonPredefinedVariable.Name = "buttonPredefinedVariable";
            this.buttonPredefinedVariable.Size = new System.Drawing.Size(179, 23);
            this.buttonPredefinedVariable.TabIndex = 3;
            this.buttonPredefinedVariable.Text = "~ButtonPredefinedVariable";
            this.buttonPredefinedVariable.UseVisualStyleBackColor = true;
            this.buttonPredefinedVariable.Click += new System.EventHandler(this.buttonPredefinedVariable_Click);
            // 
            // buttonBrowseAttributeLink
            // 
            this.buttonBrowseAttributeLink.Location = new System.Drawing.Point(191, 19);
            this.buttonBrowseAttributeLink.Name = "buttonBrowseAttributeLink";
            this.buttonBrowseAttributeLink.Size = new System.Drawing.Size(172, 23);
            this.buttonBrowseAttributeLink.TabIndex = 4;
            this.buttonBrowseAttributeLink.Text = "~ButtonBrowse";
            this.buttonBrowseAttributeLink.UseVisualStyleBackColor = true;
            this.buttonBrowseAttributeLink.Click += new System.EventHandler(this.buttonBrowseAttributeLink_Click);
            // 
            // tableView
            // 
            this.tableView.AdditionalCellSpaceFactor = 0D;
            this.tableView.AdditionalLineSpaceFactor = 0D;
            this.tableView.AllowDrop = true;
            this.tableView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableView.AutoScroll = true;
            this.tableView.AutoScrollMinSize = new System.Drawing.Size(792, 206);
            this.tableView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableView.AllowEditing = true;
            this.tableView.FontSizeFactor = 0D;
            this.tableView.GridColor = System.Drawing.Color.LightGray;
            this.tableView.Location = new System.Drawing.Point(3, 39);
            this.tableView.MinimumSize = new System.Drawing.Size(100, 100);
            this.tableView.Name = "tableView";
            this.tableView.Size = new System.Drawing.Size(796, 210);
            this.tableView.TabIndex = 2;
            this.tableView.GridLinesShown = true;
            this.tableView.TableLeft = 10;
            this.tableView.TableTop = 10;
            // 
            // tableFormattingToolstrip
            // 
            this.tableFormattingToolstrip.TargetView = this.tableView;
            this.tableFormattingToolstrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.tableFormattingToolstrip.Location = new System.Drawing.Point(3, 3);
            this.tableFormattingToolstrip.Name = "tableFormattingToolstrip";
            this.tableFormattingToolstrip.Size = new System.Drawing.Size(796, 27);
            this.tableFormattingToolstrip.TabIndex = 1;
            this.tableFormattingToolstrip.Text = "tableFormattingToolstrip1";
            // 
            // tabPageDrawingProperties
            // 
            this.tabPageDrawingProperties.Controls.Add(this.geometricPropertiesControl);
            this.tabPageDrawingProperties.Location = new System.Drawing.Point(4, 22);
            this.tabPageDrawingProperties.Name = "tabPageDrawingProperties";
            this.tabPageDrawingProperties.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDrawingProperties.Size = new System.Drawing.Size(802, 356);
            this.tabPageDrawingProperties.TabIndex = 1;
            this.tabPageDrawingProperties.Text = "~TabDrawingProperties";
            this.tabPageDrawingProperties.UseVisualStyleBackColor = true;
            // 
            // geometricPropertiesControl
            // 
            this.geometricPropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.geometricPropertiesControl.Location = new System.Drawing.Point(3, 3);
            this.geometricPropertiesControl.MinimumSize = new System.Drawing.Size(550, 300);
            this.geometricPropertiesControl.Name = "geometricPropertiesControl";
            this.geometricPropertiesControl.Size = new System.Drawing.Size(796, 350);
            this.geometricPropertiesControl.TabIndex = 0;
            // 
            // labelDrawingLayer
            // 
            this.labelDrawingLayer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDrawingLayer.AutoSize = true;
            this.labelDrawingLayer.Location = new System.Drawing.Point(483, 15);
            this.labelDrawingLayer.Name = "labelDrawingLayer";
            this.labelDrawingLayer.Size = new System.Drawing.Size(66, 13);
            this.labelDrawingLayer.TabIndex = 17;
            this.labelDrawingLayer.Text = "~LabelLayer";
            // 
            // comboBoxDrawingLayer
            // 
            this.comboBoxDrawingLayer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDrawingLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDrawingLayer.FormattingEnabled = true;
            this.comboBoxDrawingLayer.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14"});
            this.comboBoxDrawingLayer.Location = new System.Drawing.Point(601, 12);
            this.comboBoxDrawingLayer.Name = "comboBoxDrawingLayer";
            this.comboBoxDrawingLayer.Size = new System.Drawing.Size(221, 21);
            this.comboBoxDrawingLayer.TabIndex = 16;
            this.comboBoxDrawingLayer.SelectedIndexChanged += new System.EventHandler(this.comboBoxDrawingLayer_SelectedIndexChanged);
            // 
            // checkBoxNumberOfLinesPerPage
            // 
            this.checkBoxNumberOfLinesPerPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxNumberOfLinesPerPage.AutoSize = true;
            this.checkBoxNumberOfLinesPerPage.Location = new System.Drawing.Point(16, 431);
            this.checkBoxNumberOfLinesPerPage.Name = "checkBoxNumberOfLinesPerPage";
            this.checkBoxNumberOfLinesPerPage.Size = new System.Drawing.Size(130, 17);
            this.checkBoxNumberOfLinesPerPage.TabIndex = 18;
            this.checkBoxNumberOfLinesPerPage.Text = "~OptionLinesPerPage";
            this.checkBoxNumberOfLinesPerPage.UseVisualStyleBackColor = true;
            this.checkBoxNumberOfLinesPerPage.CheckedChanged += new System.EventHandler(this.checkBoxNumberOfLinesPerPage_CheckedChanged);
            // 
            // numericUpDownNumberOfLinesPerPage
            // 
            this.numericUpDownNumberOfLinesPerPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.numericUpDownNumberOfLinesPerPage.Enabled = false;
            this.numericUpDownNumberOfLinesPerPage.Location = new System.Drawing.Point(168, 429);
            this.numericUpDownNumberOfLinesPerPage.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownNumberOfLinesPerPage.Name = "numericUpDownNumberOfLinesPerPage";
            this.numericUpDownNumberOfLinesPerPage.Size = new System.Drawing.Size(58, 20);
            this.numericUpDownNumberOfLinesPerPage.TabIndex = 19;
            this.numericUpDownNumberOfLinesPerPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownNumberOfLinesPerPage.ValueChanged += new System.EventHandler(this.numericUpDownNumberOfLinesPerPage_ValueChanged);
            // 
            // EditTableDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(834, 462);
            this.Controls.Add(this.numericUpDownNumberOfLinesPerPage);
            this.Controls.Add(this.checkBoxNumberOfLinesPerPage);
            this.Controls.Add(this.labelDrawingLayer);
            this.Controls.Add(this.comboBoxDrawingLayer);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.MinimumSize = new System.Drawing.Size(800, 500);
            this.Name = "EditTableDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleEditTable";
            this.Load += new System.EventHandler(this.EditTableDialog_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPageContents.ResumeLayout(false);
            this.tabPageContents.PerformLayout();
            this.groupBoxPicture.ResumeLayout(false);
            this.groupBoxPicture.PerformLayout();
            this.panelPicture.ResumeLayout(false);
            this.panelPicture.PerformLayout();
            this.groupBoxAttributeLink.ResumeLayout(false);
            this.groupBoxAttributeLink.PerformLayout();
            this.tabPageDrawingProperties.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageContents;
        private System.Windows.Forms.TabPage tabPageDrawingProperties;
        private System.Windows.Forms.Label labelDrawingLayer;
        private System.Windows.Forms.ComboBox comboBoxDrawingLayer;
        private GeometricPropertiesControl geometricPropertiesControl;
        private TableFormattingToolstrip tableFormattingToolstrip;
        private TableView tableView;
        private System.Windows.Forms.Button buttonPredefinedVariable;
        private System.Windows.Forms.Button buttonBrowseAttributeLink;
        private System.Windows.Forms.GroupBox groupBoxAttributeLink;
        private System.Windows.Forms.GroupBox groupBoxPicture;
        private System.Windows.Forms.Panel panelPicture;
        private System.Windows.Forms.TextBox textBoxCellContents;
        private System.Windows.Forms.CheckBox checkBoxEmbedPictureFile;
        private System.Windows.Forms.Button buttonBrowseForPicture;
        private System.Windows.Forms.CheckBox checkBoxIsAttributeLink;
        private System.Windows.Forms.CheckBox checkBoxNumberOfLinesPerPage;
        private System.Windows.Forms.NumericUpDown numericUpDownNumberOfLinesPerPage;
        private System.Windows.Forms.Button buttonSelectTextIdFromTranslationTable;
    }
}
