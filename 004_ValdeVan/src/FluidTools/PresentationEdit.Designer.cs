namespace FluidTools
{
    partial class PresentationEdit
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose (bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components. Dispose ( );
            }
            base .Dispose (disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ( )
        {
            System .ComponentModel .ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager (typeof (PresentationEdit ) );
            this.buttonHelp = new System .Windows. Forms .Button ( );
            this .ButtonCancel = new System .Windows. Forms .Button ( );
            this .ButtonOK = new System .Windows. Forms .Button ( );
            this.buttonAdd = new System .Windows. Forms .Button ( );
            this.listBoxAvailable = new System .Windows. Forms .ListBox ( );
            this.listBoxPresentation = new System .Windows. Forms .ListBox ( );
            this.backgroundWorker = new System .ComponentModel. BackgroundWorker ( );
            this .groupBox1 = new System .Windows. Forms .GroupBox ( );
            this.textBoxDescription = new System .Windows. Forms .TextBox ( );
            this .toolStrip4 = new System .Windows. Forms .ToolStrip ( );
            this .toolStripSeparator1 = new System .Windows. Forms .ToolStripSeparator ( );
            this .toolStripButtonWiresRowsUp = new System .Windows. Forms .ToolStripButton ( );
            this .toolStripSeparator10 = new System .Windows. Forms .ToolStripSeparator ( );
            this .toolStripButtonWiresRowsDown = new System .Windows. Forms .ToolStripButton ( );
            this.pictureBoxPresentation = new System .Windows. Forms .PictureBox ( );
            this.buttonRemove = new System .Windows. Forms .Button ( );
            this.pictureBoxAvailable = new System .Windows. Forms .PictureBox ( );
            this.splitContainer = new System .Windows. Forms .SplitContainer ( );
            this.treeViewAvailable = new System .Windows. Forms .TreeView ( );
            this .groupBox1 .SuspendLayout ( );
            this .toolStrip4 .SuspendLayout ( );
            ( (System .ComponentModel. ISupportInitialize)(this.pictureBoxPresentation ) ).BeginInit ( );
            ( (System .ComponentModel. ISupportInitialize)(this.pictureBoxAvailable ) ).BeginInit ( );
            this.splitContainer .Panel1 .SuspendLayout ( );
            this.splitContainer .Panel2 .SuspendLayout ( );
            this.splitContainer .SuspendLayout ( );
            this .SuspendLayout ( );
            // 
            // buttonHelp
            // 
            this.buttonHelp .Anchor = ( (System .Windows. Forms .AnchorStyles)((System .Windows. Forms .AnchorStyles .Bottom | System .Windows. Forms .AnchorStyles .Right ) ) );
            this.buttonHelp .Location = new System .Drawing. Point (607, 459);
            this.buttonHelp .Name = "buttonHelp";
            this.buttonHelp .Size = new System .Drawing. Size (75, 23);
            this.buttonHelp .TabIndex = 8;
            this.buttonHelp .Text = "~ButtonHelp";
            this.buttonHelp .UseVisualStyleBackColor = true;
            this.buttonHelp .Click += new System .EventHandler (buttonHelp_Click );
            // 
            // ButtonCancel
            // 
            this .ButtonCancel .Anchor = ( (System .Windows. Forms .AnchorStyles)((System .Windows. Forms .AnchorStyles .Bottom | System .Windows. Forms .AnchorStyles .Right ) ) );
            this .ButtonCancel .DialogResult = System .Windows. Forms .DialogResult .Cancel;
            this .ButtonCancel .Location = new System .Drawing. Point (526, 459);
            this .ButtonCancel. Name = "ButtonCancel";
            this .ButtonCancel .Size = new System .Drawing. Size (75, 23);
            this .ButtonCancel .TabIndex = 7;
            this .ButtonCancel .Text = "~ButtonCancel";
            this .ButtonCancel .UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this .ButtonOK .Anchor = ( (System .Windows. Forms .AnchorStyles)((System .Windows. Forms .AnchorStyles .Bottom | System .Windows. Forms .AnchorStyles .Right ) ) );
            this .ButtonOK .DialogResult = System .Windows. Forms .DialogResult .OK;
            this .ButtonOK .Location = new System .Drawing. Point (445, 459);
            this .ButtonOK. Name = "ButtonOK";
            this .ButtonOK .Size = new System .Drawing. Size (75, 23);
            this .ButtonOK .TabIndex = 6;
            this .ButtonOK .Text = "~ButtonOK";
            this .ButtonOK .UseVisualStyleBackColor = true;
            this .ButtonOK .Click += new System .EventHandler (buttonOK_Click );
            // 
            // buttonAdd
            // 
            this.buttonAdd .Anchor = System .Windows. Forms .AnchorStyles .Bottom;
            this.buttonAdd .Location = new System .Drawing. Point (256, 330);
            this.buttonAdd .Name = "buttonAdd";
            this.buttonAdd .Size = new System .Drawing. Size (160, 23);
            this.buttonAdd .TabIndex = 3;
            this.buttonAdd .Text = "~ButtonAdd";
            this.buttonAdd .UseVisualStyleBackColor = true;
            this.buttonAdd .Click += new System .EventHandler (buttonAdd_Click );
            // 
            // listBoxAvailable
            // 
            this.listBoxAvailable .FormattingEnabled = true;
            this.listBoxAvailable .HorizontalScrollbar = true;
            this.listBoxAvailable .Location = new System .Drawing. Point (12, 459);
            this.listBoxAvailable .Name = "listBoxAvailable";
            this.listBoxAvailable .Size = new System .Drawing. Size (317, 30);
            this.listBoxAvailable .TabIndex = 1;
            this.listBoxAvailable .Visible = false;
            this.listBoxAvailable .SelectedIndexChanged += new System .EventHandler (listBox_SelectedIndexChanged );
            this.listBoxAvailable .MouseDoubleClick += new System .Windows. Forms .MouseEventHandler (listBoxAvailable_MouseDoubleClick );
            // 
            // listBoxPresentation
            // 
            this.listBoxPresentation .AllowDrop = true;
            this.listBoxPresentation .Dock = System .Windows. Forms .DockStyle. Fill;
            this.listBoxPresentation .FormattingEnabled = true;
            this.listBoxPresentation .HorizontalScrollbar = true;
            this.listBoxPresentation .Location = new System .Drawing. Point (0, 0);
            this.listBoxPresentation .Name = "listBoxPresentation";
            this.listBoxPresentation .Size = new System .Drawing. Size (319, 215);
            this.listBoxPresentation .TabIndex = 2;
            this.listBoxPresentation .SelectedIndexChanged += new System .EventHandler (listBox_SelectedIndexChanged );
            this.listBoxPresentation .DragDrop += new System .Windows. Forms .DragEventHandler (listBoxPresentation_DragDrop );
            this.listBoxPresentation .DragEnter += new System .Windows. Forms .DragEventHandler (listBoxPresentation_DragEnter );
            // 
            // backgroundWorker
            // 
            this.backgroundWorker .WorkerSupportsCancellation = true;
            this.backgroundWorker .DoWork += new System .ComponentModel. DoWorkEventHandler (backgroundWorker_DoWork );
            this.backgroundWorker .RunWorkerCompleted += new System .ComponentModel. RunWorkerCompletedEventHandler (backgroundWorker_RunWorkerCompleted );
            // 
            // groupBox1
            // 
            this .groupBox1 .Anchor = ( (System .Windows. Forms .AnchorStyles)((( System .Windows. Forms .AnchorStyles .Top | System .Windows. Forms .AnchorStyles .Left )
                        | System .Windows. Forms .AnchorStyles .Right ) ) );
            this .groupBox1 .Controls. Add (this.textBoxDescription );
            this .groupBox1. Location = new System .Drawing. Point (12, 12);
            this .groupBox1 .Name = "groupBox1";
            this .groupBox1. Size = new System .Drawing. Size (648, 47);
            this .groupBox1. TabIndex = 0;
            this .groupBox1. TabStop = false;
            this .groupBox1. Text = "~LabelDescription";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription .Anchor = ( (System .Windows. Forms .AnchorStyles)((( System .Windows. Forms .AnchorStyles .Top | System .Windows. Forms .AnchorStyles .Left )
                        | System .Windows. Forms .AnchorStyles .Right ) ) );
            this.textBoxDescription .Location = new System .Drawing. Point (6, 19);
            this.textBoxDescription .Name = "textBoxDescription";
            this.textBoxDescription. Size = new System .Drawing. Size (636, 20);
            this.textBoxDescription. TabIndex = 0;
            // 
            // toolStrip4
            // 
            this .toolStrip4 .Anchor = ( (System .Windows. Forms .AnchorStyles)((System .Windows. Forms .AnchorStyles .Right ) ) );
            this .toolStrip4 .Dock = System .Windows. Forms .DockStyle. None;
            this .toolStrip4 .GripStyle = System .Windows. Forms .ToolStripGripStyle. Hidden;
            this .toolStrip4 .Items .AddRange (new System .Windows. Forms .ToolStripItem[] {
            this .toolStripSeparator1,
            this .toolStripButtonWiresRowsUp,
            this .toolStripSeparator10,
            this .toolStripButtonWiresRowsDown} );
            this .toolStrip4 .LayoutStyle = System .Windows. Forms .ToolStripLayoutStyle. VerticalStackWithOverflow;
            this .toolStrip4. Location = new System .Drawing. Point (661, 126);
            this .toolStrip4. Name = "toolStrip4";
            this .toolStrip4. RenderMode = System .Windows. Forms .ToolStripRenderMode. System;
            this .toolStrip4. Size = new System .Drawing. Size (24, 60);
            this .toolStrip4. TabIndex = 16;
            this .toolStrip4. Text = "toolStrip4";
            // 
            // toolStripSeparator1
            // 
            this .toolStripSeparator1. Name = "toolStripSeparator1";
            this .toolStripSeparator1. Size = new System .Drawing. Size (22, 6);
            // 
            // toolStripButtonWiresRowsUp
            // 
            this .toolStripButtonWiresRowsUp .DisplayStyle = System .Windows. Forms .ToolStripItemDisplayStyle. Image;
            this .toolStripButtonWiresRowsUp .Image = ( (System .Drawing. Image)(resources .GetObject ("toolStripButtonWiresRowsUp.Image" )));
            this .toolStripButtonWiresRowsUp .ImageTransparentColor = System .Drawing. Color. Magenta;
            this .toolStripButtonWiresRowsUp .Name = "toolStripButtonWiresRowsUp";
            this .toolStripButtonWiresRowsUp. Size = new System .Drawing. Size (22, 20);
            this .toolStripButtonWiresRowsUp .Text = "~ButtonUp";
            this .toolStripButtonWiresRowsUp .Click += new System .EventHandler (toolStripButtonWiresRowsUp_Click );
            // 
            // toolStripSeparator10
            // 
            this .toolStripSeparator10. Name = "toolStripSeparator10";
            this .toolStripSeparator10. Size = new System .Drawing. Size (22, 6);
            // 
            // toolStripButtonWiresRowsDown
            // 
            this .toolStripButtonWiresRowsDown .DisplayStyle = System .Windows. Forms .ToolStripItemDisplayStyle. Image;
            this .toolStripButtonWiresRowsDown .Image = ( (System .Drawing. Image)(resources .GetObject ("toolStripButtonWiresRowsDown.Image" )));
            this .toolStripButtonWiresRowsDown .ImageTransparentColor = System .Drawing. Color. Magenta;
            this .toolStripButtonWiresRowsDown .Name = "toolStripButtonWiresRowsDown";
            this .toolStripButtonWiresRowsDown. Size = new System .Drawing. Size (22, 20);
            this .toolStripButtonWiresRowsDown .Text = "~ButtonDown";
            this .toolStripButtonWiresRowsDown .Click += new System .EventHandler (toolStripButtonWiresRowsDown_Click );
            // 
            // pictureBoxPresentation
            // 
            this.pictureBoxPresentation .Anchor = ( (System .Windows. Forms .AnchorStyles)((System .Windows. Forms .AnchorStyles .Bottom | System .Windows. Forms .AnchorStyles .Right ) ) );
            this.pictureBoxPresentation .BorderStyle = System .Windows. Forms .BorderStyle. Fixed3D;
            this.pictureBoxPresentation .Location = new System .Drawing. Point (460, 294);
            this.pictureBoxPresentation .Margin = new System .Windows. Forms .Padding(6, 6, 3, 6);
            this.pictureBoxPresentation .Name = "pictureBoxPresentation";
            this.pictureBoxPresentation. Size = new System .Drawing. Size (200, 150);
            this.pictureBoxPresentation. SizeMode = System .Windows. Forms .PictureBoxSizeMode. Zoom;
            this.pictureBoxPresentation. TabIndex = 15;
            this.pictureBoxPresentation. TabStop = false;
            // 
            // buttonRemove
            // 
            this.buttonRemove .Anchor = System .Windows. Forms .AnchorStyles .Bottom;
            this.buttonRemove .Image = global::FluidTools.Properties.Resources. delete;
            this.buttonRemove .Location = new System .Drawing. Point (284, 359);
            this.buttonRemove .Name = "buttonRemove";
            this.buttonRemove .Size = new System .Drawing. Size (132, 23);
            this.buttonRemove .TabIndex = 4;
            this.buttonRemove .Text = "~ButtonRemove";
            this.buttonRemove .TextImageRelation = System .Windows. Forms .TextImageRelation. TextBeforeImage;
            this.buttonRemove .UseVisualStyleBackColor = true;
            this.buttonRemove .Click += new System .EventHandler (buttonRemove_Click );
            // 
            // pictureBoxAvailable
            // 
            this.pictureBoxAvailable .Anchor = ( (System .Windows. Forms .AnchorStyles)((System .Windows. Forms .AnchorStyles .Bottom | System .Windows. Forms .AnchorStyles .Left ) ) );
            this.pictureBoxAvailable .BorderStyle = System .Windows. Forms .BorderStyle. Fixed3D;
            this.pictureBoxAvailable .Location = new System .Drawing. Point (12, 298);
            this.pictureBoxAvailable .Margin = new System .Windows. Forms .Padding(3, 6, 6, 6);
            this.pictureBoxAvailable .Name = "pictureBoxAvailable";
            this.pictureBoxAvailable. Size = new System .Drawing. Size (200, 150);
            this.pictureBoxAvailable. SizeMode = System .Windows. Forms .PictureBoxSizeMode. Zoom;
            this.pictureBoxAvailable. TabIndex = 9;
            this.pictureBoxAvailable. TabStop = false;
            // 
            // splitContainer
            // 
            this.splitContainer .Anchor = ( (System .Windows. Forms .AnchorStyles)((((System .Windows. Forms .AnchorStyles .Top | System .Windows. Forms .AnchorStyles .Bottom )
                        | System .Windows. Forms .AnchorStyles .Left )
                        | System .Windows. Forms .AnchorStyles .Right ) ) );
            this.splitContainer .Location = new System .Drawing. Point (12, 65);
            this.splitContainer .Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer .Panel1 .Controls. Add (this.treeViewAvailable );
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer .Panel2 .Controls. Add (this.listBoxPresentation );
            this.splitContainer .Size = new System .Drawing. Size (646, 215);
            this.splitContainer .SplitterDistance = 323;
            this.splitContainer .TabIndex = 17;
            // 
            // treeViewAvailable
            // 
            this.treeViewAvailable .Dock = System .Windows. Forms .DockStyle. Fill;
            this.treeViewAvailable. HideSelection = false;
            this.treeViewAvailable. Location = new System .Drawing. Point (0, 0);
            this.treeViewAvailable. Name = "treeViewAvailable";
            this.treeViewAvailable. Size = new System .Drawing. Size (323, 215);
            this.treeViewAvailable. TabIndex = 18;
            this.treeViewAvailable .AfterSelect += new System .Windows. Forms. TreeViewEventHandler (treeViewAvailable_AfterSelect );
            this.treeViewAvailable. NodeMouseDoubleClick += new System .Windows. Forms .TreeNodeMouseClickEventHandler (treeViewAvailable_NodeMouseDoubleClick );
            // 
            // PresentationEdit
            // 
            this .AcceptButton = this .ButtonOK;
            this .AutoScaleDimensions = new System .Drawing. SizeF (6F, 13F);
            this .AutoScaleMode = System .Windows. Forms .AutoScaleMode. Font;
            this .CancelButton = this .ButtonCancel;
            this .ClientSize = new System .Drawing. Size (694, 494);
            this .Controls. Add (this.splitContainer );
            this .Controls. Add (this.listBoxAvailable );
            this .Controls. Add (this .toolStrip4 );
            this .Controls. Add (this .groupBox1 );
            this .Controls. Add (this.pictureBoxPresentation );
            this .Controls. Add (this.buttonHelp );
            this .Controls. Add (this .ButtonCancel );
            this .Controls. Add (this .ButtonOK );
            this .Controls. Add (this.buttonRemove );
            this .Controls. Add (this.buttonAdd );
            this .Controls. Add (this.pictureBoxAvailable );
            this .MinimizeBox = false;
            this .MinimumSize = new System .Drawing. Size (630, 434);
            this .Name = "PresentationEdit";
            this .ShowIcon = false;
            this .ShowInTaskbar = false;
            this .StartPosition = System .Windows. Forms .FormStartPosition. CenterParent;
            this .Text = "~ButtonEditPresentation";
            this .FormClosing += new System .Windows. Forms .FormClosingEventHandler (PresentationEdit_FormClosing );
            this .FormClosed += new System .Windows. Forms .FormClosedEventHandler (PresentationEdit_FormClosed );
            this .Load += new System .EventHandler (PresentationEdit_Load );
            this .Resize += new System .EventHandler (PresentationEdit_Resize );
            this .groupBox1 .ResumeLayout (false);
            this .groupBox1 .PerformLayout ( );
            this .toolStrip4 .ResumeLayout (false);
            this .toolStrip4 .PerformLayout ( );
            ( (System .ComponentModel. ISupportInitialize)(this.pictureBoxPresentation ) ).EndInit ( );
            ( (System .ComponentModel. ISupportInitialize)(this.pictureBoxAvailable ) ).EndInit ( );
            this.splitContainer .Panel1 .ResumeLayout (false);
            this.splitContainer .Panel2 .ResumeLayout (false);
            this.splitContainer .ResumeLayout (false);
            this .ResumeLayout (false);
            this .PerformLayout ( );

        }

        #endregion
        public System .Windows. Forms .Button buttonHelp ;
        public System .Windows. Forms .Button ButtonCancel;
        public System .Windows. Forms .Button ButtonOK;
        private System .Windows. Forms .Button buttonRemove ;
        private System .Windows. Forms .Button buttonAdd ;
        private System .Windows. Forms.PictureBox pictureBoxAvailable ;
        private System .Windows. Forms .ListBox listBoxAvailable ;
        private System .Windows. Forms .ListBox listBoxPresentation ;
        private System .Windows. Forms.PictureBox pictureBoxPresentation ;
        private System .ComponentModel. BackgroundWorker backgroundWorker ;
        private System .Windows. Forms .GroupBox groupBox1 ;
        private System .Windows. Forms .TextBox textBoxDescription ;
        private System .Windows. Forms .ToolStrip toolStrip4 ;
        private System .Windows. Forms .ToolStripSeparator toolStripSeparator10 ;
        private System .Windows. Forms .ToolStripButton toolStripButtonWiresRowsUp ;
        private System .Windows. Forms .ToolStripButton toolStripButtonWiresRowsDown ;
        private System .Windows. Forms .ToolStripSeparator toolStripSeparator1 ;
        private System .Windows. Forms .SplitContainer splitContainer ;
        private System .Windows. Forms .TreeView treeViewAvailable ;
    }
}
