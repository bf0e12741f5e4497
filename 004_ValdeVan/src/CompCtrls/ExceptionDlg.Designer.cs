namespace CompCtrls
{
	partial class ExceptionDlg
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.linkLabelDetails = new System.Windows.Forms.LinkLabel();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.panelErrorDetails = new System.Windows.Forms.Panel();
			this.labelShortErrorDescription = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.buttonCopyfileToClipboard = new System.Windows.Forms.Button();
			this.panelErrorDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// linkLabelDetails
			// 
			this.linkLabelDetails.AutoSize = true;
			this.linkLabelDetails.Location = new System.Drawing.Point( 65, 66 );
			this.linkLabelDetails.Name = "linkLabelDetails";
			this.linkLabelDetails.Size = new System.Drawing.Size( 133, 13 );
			this.linkLabelDetails.TabIndex = 1;
			this.linkLabelDetails.TabStop = true;
			this.linkLabelDetails.Text = "~LabelClickHereForDetails";
			this.linkLabelDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.linkLabelDetails_LinkClicked );
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point( 326, 106 );
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size( 75, 23 );
			this.ButtonOK.TabIndex = 19;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			// 
			// panelErrorDetails
			// 
			this.panelErrorDetails.BackColor = System.Drawing.SystemColors.Window;
			this.panelErrorDetails.Controls.Add( this.labelShortErrorDescription );
			this.panelErrorDetails.Controls.Add( this.pictureBox1 );
			this.panelErrorDetails.Controls.Add( this.linkLabelDetails );
			this.panelErrorDetails.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelErrorDetails.Location = new System.Drawing.Point( 0, 0 );
			this.panelErrorDetails.Name = "panelErrorDetails";
			this.panelErrorDetails.Size = new System.Drawing.Size( 413, 92 );
			this.panelErrorDetails.TabIndex = 26;
			// 
			// labelShortErrorDescription
			// 
			this.labelShortErrorDescription.Location = new System.Drawing.Point( 65, 9 );
			this.labelShortErrorDescription.Name = "labelShortErrorDescription";
			this.labelShortErrorDescription.Size = new System.Drawing.Size( 336, 52 );
			this.labelShortErrorDescription.TabIndex = 0;
			this.labelShortErrorDescription.Text = "~MessageAnUnknownErrorHasOccurred";
			this.labelShortErrorDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point( 15, 26 );
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size( 32, 32 );
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 20;
			this.pictureBox1.TabStop = false;
			// 
			// buttonCopyfileToClipboard
			// 
			this.buttonCopyfileToClipboard.Location = new System.Drawing.Point( 12, 106 );
			this.buttonCopyfileToClipboard.Name = "buttonCopyfileToClipboard";
			this.buttonCopyfileToClipboard.Size = new System.Drawing.Size( 186, 23 );
			this.buttonCopyfileToClipboard.TabIndex = 27;
			this.buttonCopyfileToClipboard.Text = "~ButtonCopyToClipboard";
			this.buttonCopyfileToClipboard.UseVisualStyleBackColor = true;
			this.buttonCopyfileToClipboard.Click += new System.EventHandler( this.buttonCopyfileToClipboard_Click );
			// 
			// ExceptionDlg
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 413, 141 );
			this.Controls.Add( this.buttonCopyfileToClipboard );
			this.Controls.Add( this.panelErrorDetails );
			this.Controls.Add( this.ButtonOK );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExceptionDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FluidDraw Professional";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.ExceptionDlg_FormClosed );
			this.Load += new System.EventHandler( this.ExceptionDlg_Load );
			this.panelErrorDetails.ResumeLayout( false );
			this.panelErrorDetails.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout( false );

		}

		#endregion
		private System.Windows.Forms.LinkLabel linkLabelDetails;
		public System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.Panel panelErrorDetails;
		private System.Windows.Forms.Label labelShortErrorDescription;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button buttonCopyfileToClipboard;
	}
}
