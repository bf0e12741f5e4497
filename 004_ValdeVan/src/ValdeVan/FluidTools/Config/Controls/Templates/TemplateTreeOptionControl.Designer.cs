namespace ValdeVan.FluidTools.Config.Controls.Templates
{
    partial class TemplateTreeOptionControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.templateTreeView = new TemplateTreeView();
            this.drawingPictureBox = new System.Windows.Forms.PictureBox();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.NewTemplateButton = new System.Windows.Forms.Button();
            this.EditTemplateButton = new System.Windows.Forms.Button();
            this.buttonAddFolder = new System.Windows.Forms.Button();
            this.CopyTemplateButton = new System.Windows.Forms.Button();
            this.buttonAddNewFolder = new System.Windows.Forms.Button();
            this.buttonAddFiles = new System.Windows.Forms.Button();
            this.buttonRename = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.templateInfoControl1 = new TemplateInfoControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.drawingPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer1.Size = new System.Drawing.Size(750, 500);
            this.splitContainer1.SplitterDistance = 366;
            this.splitContainer1.SplitterWidth = 8;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.templateTreeView);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.AutoScroll = true;
            this.splitContainer2.Panel2.Controls.Add(this.drawingPictureBox);
            this.splitContainer2.Size = new System.Drawing.Size(750, 366);
            this.splitContainer2.SplitterDistance = 280;
            this.splitContainer2.SplitterWidth = 8;
            this.splitContainer2.TabIndex = 0;
            this.splitContainer2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer2_SplitterMoved);
            this.splitContainer2.DoubleClick += new System.EventHandler(this.splitContainer2_DoubleClick);
            // 
            // templateTreeView
            // 
            this.templateTreeView.AllowDrop = true;
            this.templateTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.templateTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.templateTreeView.HideSelection = false;
            this.templateTreeView.ImageIndex = 0;
            this.templateTreeView.Location = new System.Drawing.Point(0, 0);
            this.templateTreeView.Name = "templateTreeView";
            this.templateTreeView.SelectedImageIndex = 0;
            this.templateTreeView.ShowNodeToolTips = true;
            this.templateTreeView.Size = new System.Drawing.Size(278, 364);
            this.templateTreeView.TabIndex = 0;
            this.templateTreeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.templateTreeView_NodeMouseDoubleClick);
            // 
            // drawingPictureBox
            // 
            this.drawingPictureBox.Location = new System.Drawing.Point(0, 0);
            this.drawingPictureBox.Name = "drawingPictureBox";
            this.drawingPictureBox.Size = new System.Drawing.Size(450, 360);
            this.drawingPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.drawingPictureBox.TabIndex = 0;
            this.drawingPictureBox.TabStop = false;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.IsSplitterFixed = true;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.NewTemplateButton);
            this.splitContainer3.Panel1.Controls.Add(this.EditTemplateButton);
            this.splitContainer3.Panel1.Controls.Add(this.buttonAddFolder);
            this.splitContainer3.Panel1.Controls.Add(this.CopyTemplateButton);
            this.splitContainer3.Panel1.Controls.Add(this.buttonAddNewFolder);
            this.splitContainer3.Panel1.Controls.Add(this.buttonAddFiles);
            this.splitContainer3.Panel1.Controls.Add(this.buttonRename);
            this.splitContainer3.Panel1.Controls.Add(this.buttonRemove);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.templateInfoControl1);
            this.splitContainer3.Size = new System.Drawing.Size(750, 126);
            this.splitContainer3.SplitterDistance = 280;
            this.splitContainer3.SplitterWidth = 8;
            this.splitContainer3.TabIndex = 0;
            // 
            // NewTemplateButton
            // 
            this.NewTemplateButton.Location = new System.Drawing.Point(169, 90);
            this.NewTemplateButton.Name = "NewTemplateButton";
            this.NewTemplateButton.Size = new System.Drawing.Size(104, 23);
            this.NewTemplateButton.TabIndex = 13;
            this.NewTemplateButton.Text = "~ButtonNew";
            this.NewTemplateButton.UseVisualStyleBackColor = true;
            this.NewTemplateButton.Visible = false;
            // 
            // EditTemplateButton
            // 
            this.EditTemplateButton.Location = new System.Drawing.Point(169, 3);
            this.EditTemplateButton.Name = "EditTemplateButton";
            this.EditTemplateButton.Size = new System.Drawing.Size(104, 23);
            this.EditTemplateButton.TabIndex = 12;
            this.EditTemplateButton.Text = "~ButtonEdit";
            this.EditTemplateButton.UseVisualStyleBackColor = true;
            this.EditTemplateButton.Visible = false;
            // 
            // buttonAddFolder
            // 
            this.buttonAddFolder.Location = new System.Drawing.Point(3, 3);
            this.buttonAddFolder.Name = "buttonAddFolder";
            this.buttonAddFolder.Size = new System.Drawing.Size(149, 23);
            this.buttonAddFolder.TabIndex = 6;
            this.buttonAddFolder.Text = "~ButtonAddFolder";
            this.buttonAddFolder.UseVisualStyleBackColor = true;
            this.buttonAddFolder.Visible = false;
            // 
            // CopyTemplateButton
            // 
            this.CopyTemplateButton.Location = new System.Drawing.Point(3, 90);
            this.CopyTemplateButton.Name = "CopyTemplateButton";
            this.CopyTemplateButton.Size = new System.Drawing.Size(149, 23);
            this.CopyTemplateButton.TabIndex = 11;
            this.CopyTemplateButton.Text = "~ButtonCreateCopy";
            this.CopyTemplateButton.UseVisualStyleBackColor = true;
            // 
            // buttonAddNewFolder
            // 
            this.buttonAddNewFolder.Location = new System.Drawing.Point(3, 61);
            this.buttonAddNewFolder.Name = "buttonAddNewFolder";
            this.buttonAddNewFolder.Size = new System.Drawing.Size(149, 23);
            this.buttonAddNewFolder.TabIndex = 8;
            this.buttonAddNewFolder.Text = "~NewFolder";
            this.buttonAddNewFolder.UseVisualStyleBackColor = true;
            this.buttonAddNewFolder.Visible = false;
            // 
            // buttonAddFiles
            // 
            this.buttonAddFiles.Location = new System.Drawing.Point(3, 32);
            this.buttonAddFiles.Name = "buttonAddFiles";
            this.buttonAddFiles.Size = new System.Drawing.Size(149, 23);
            this.buttonAddFiles.TabIndex = 7;
            this.buttonAddFiles.Text = "~ButtonAddFiles";
            this.buttonAddFiles.UseVisualStyleBackColor = true;
            this.buttonAddFiles.Visible = false;
            // 
            // buttonRename
            // 
            this.buttonRename.Location = new System.Drawing.Point(169, 32);
            this.buttonRename.Name = "buttonRename";
            this.buttonRename.Size = new System.Drawing.Size(104, 23);
            this.buttonRename.TabIndex = 10;
            this.buttonRename.Text = "~ButtonRename";
            this.buttonRename.UseVisualStyleBackColor = true;
            this.buttonRename.Visible = false;
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(169, 61);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(104, 23);
            this.buttonRemove.TabIndex = 9;
            this.buttonRemove.Text = "~ButtonRemove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Visible = false;
            // 
            // templateInfoControl1
            // 
            this.templateInfoControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.templateInfoControl1.FootNoteText = "~MessageThisFileCannotBeModifiedWithTheDrawingframeEditor";
            this.templateInfoControl1.FootNoteIcon = null;
            this.templateInfoControl1.Location = new System.Drawing.Point(0, 0);
            this.templateInfoControl1.Margin = new System.Windows.Forms.Padding(6);
            this.templateInfoControl1.MinimumSize = new System.Drawing.Size(30, 30);
            this.templateInfoControl1.Name = "templateInfoControl1";
            this.templateInfoControl1.ShowProtectionWarning = false;
            this.templateInfoControl1.Size = new System.Drawing.Size(462, 126);
            this.templateInfoControl1.TabIndex = 0;
            // 
            // TemplateTreeOptionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "TemplateTreeOptionControl";
            this.Size = new System.Drawing.Size(750, 500);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.drawingPictureBox)).EndInit();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private TemplateTreeView templateTreeView;
        private System.Windows.Forms.PictureBox drawingPictureBox;
        private System.Windows.Forms.Button buttonRename;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonAddNewFolder;
        private System.Windows.Forms.Button buttonAddFiles;
        private System.Windows.Forms.Button buttonAddFolder;
        private System.Windows.Forms.Button CopyTemplateButton;
        private System.Windows.Forms.Button EditTemplateButton;
        private TemplateInfoControl templateInfoControl1;
        private System.Windows.Forms.Button NewTemplateButton;
    }
}
