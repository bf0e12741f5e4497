/*
 * Shows a circuit bitmap in a resizable preview window by forwarding the bitmap, zoom factor and
 * zoom key to one embedded preview control. When the form loads, that control fits the image to
 * the window. When the user closes the form it is only hidden, so the same instance can be shown
 * again. Restore brings back a minimized window through the Win32 ShowWindow call.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System;

using ValdeVan.Common;
using ValdeVan.FluidTools.Common.Controls;

namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
	public class DrawingFramePreviewForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private ValdeVan.FluidTools.Common.Controls.CircPreviewControl previewControl;
		[DllImport("user32.dll")]
		private static extern int ShowWindow(IntPtr hWnd, uint Msg);
		/// <summary>
		/// Win32 show command that returns a minimized window to its previous size and position.
		/// </summary>
		const uint SW_RESTORE = 9;

		public Bitmap PreviewBitmap
		{
			get { return previewControl.CircuitBitmap; }
			set { previewControl.CircuitBitmap = value; }
		}

		public double ZoomFactor
		{
			get { return previewControl.ZoomFactor; }
			set { previewControl.ZoomFactor = value; }
		}

		public Keys ZoomKey
		{
			get { return previewControl.ZoomKey; }
			set { previewControl.ZoomKey = value; }
		}

		public DrawingFramePreviewForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent, so this translated title replaces the designer's
			// placeholder Text.
			this.Text = GalriVia.SharedResources.TransProg( "~DrawingFrameWindowTitle" ) + " - " + GalriVia.SharedResources.TransProg( "~LabelPreview" );

			GalriVia.SharedResources.TranslateControls( this );
		}

		private void PreviewForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Only a user close is turned into hiding; other close reasons, such as shutdown or an
			// owner closing, still close the form.
			if( e.CloseReason == CloseReason.UserClosing )
			{
				this.Visible = false;
				e.Cancel = true;
			}
		}

		private void PreviewForm_Load(object sender, System.EventArgs e)
		{
			// Runs once before the form is first shown, so the preview starts scaled to the client
			// area instead of at the designer zoom of 1.
			previewControl.FitToWindow();
		}


		public void Restore()
		{
			// A normal or maximized window is left unchanged, so a maximized preview is not
			// shrunk.
			if( this.WindowState == FormWindowState.Minimized )
				ShowWindow( this.Handle, SW_RESTORE );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.previewControl = new ValdeVan.FluidTools.Common.Controls.CircPreviewControl();
			this.SuspendLayout();
			// 
			// previewControl
			// 
			this.previewControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.previewControl.BackColor = System.Drawing.SystemColors.ControlDark;
			this.previewControl.CircuitBitmap = null;
			this.previewControl.ColumnSplitters = new double[] {
                                            20,
                                            80,
                                            160};
			this.previewControl.ColumnTexts = new string[] {
                                           "1",
                                           "2",
                                           "3",
                                           "4",
                                           "5"};
			this.previewControl.PreviewMargin = new System.Windows.Forms.Padding(0);
			this.previewControl.RowSplitters = new double[] {
                                            0,
                                            40,
                                            80};
			this.previewControl.RowTexts = new string[] {
                                           "A",
                                           "B",
                                           "C",
                                           "D",
                                           "E"};
			this.previewControl.DimensionHeightText = null;
			this.previewControl.Location = new System.Drawing.Point(0, 0);
			this.previewControl.Name = "previewControl";
			this.previewControl.PageSplittersShown = false;
			this.previewControl.Size = new System.Drawing.Size(577, 336);
			this.previewControl.TabIndex = 0;
			this.previewControl.DimensionWidthText = null;
			this.previewControl.ZoomFactor = 1;
			this.previewControl.ZoomKey = System.Windows.Forms.Keys.Control;
			// 
			// DrawingFramePreviewForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(578, 337);
			this.Controls.Add(this.previewControl);
			this.DoubleBuffered = true;
			this.MinimumSize = new System.Drawing.Size(300, 200);
			this.Name = "DrawingFramePreviewForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "DrawingFramePreviewWindow";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PreviewForm_FormClosing);
			this.Load += new System.EventHandler(this.PreviewForm_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
