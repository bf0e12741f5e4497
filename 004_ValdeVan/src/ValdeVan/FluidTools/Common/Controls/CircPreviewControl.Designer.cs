using ValdeVan.Common.Controls;
using FTControls;

namespace ValdeVan.FluidTools.Common.Controls
{
    partial class CircPreviewControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonZoomIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomOut = new System.Windows.Forms.ToolStripButton();
            this.comboZoom = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButtonFitToWindow = new System.Windows.Forms.ToolStripButton();
            this.panelPicture = new ValdeVan.Common.Controls.BufferedPanel();
            this.splitterVertical = new FTControls.PageSplitter();
            this.splitterHorizontal = new FTControls.PageSplitter();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.toolStrip1.SuspendLayout();
            this.panelPicture.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonZoomIn,
            this.toolStripButtonZoomOut,
            this.comboZoom,
            this.toolStripButtonFitToWindow});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(283, 31);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonZoomIn
            // 
            this.toolStripButtonZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomIn.Image = global::ValdeVan.FluidTools.Common.Controls.Properties.Resources.ZoomIn;
            this.toolStripButtonZoomIn.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonZoomIn.Name = "toolStripButtonZoomIn";
            this.toolStripButtonZoomIn.Size = new System.Drawing.Size(28, 28);
            this.toolStripButtonZoomIn.Text = "~MenuItemViewZoomIn";
            this.toolStripButtonZoomIn.Click += new System.EventHandler(this.toolStripButtonZoomIn_Click);
            // 
            // toolStripButtonZoomOut
            // 
            this.toolStripButtonZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomOut.Image = global::ValdeVan.FluidTools.Common.Controls.Properties.Resources.ZoomOut;
            this.toolStripButtonZoomOut.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonZoomOut.Name = "toolStripButtonZoomOut";
            this.toolStripButtonZoomOut.Size = new System.Drawing.Size(28, 28);
            this.toolStripButtonZoomOut.Text = "~MenuItemViewZoomOut";
            this.toolStripButtonZoomOut.Click += new System.EventHandler(this.toolStripButtonZoomOut_Click);
            // 
            // comboZoom
            // 
            this.comboZoom.Items.AddRange(new object[] {
            "25%",
            "50%",
            "75%",
            "100%",
            "125%",
            "150%",
            "200%",
            "500%"});
            this.comboZoom.Name = "comboZoom";
            this.comboZoom.Size = new System.Drawing.Size(75, 31);
            this.comboZoom.SelectedIndexChanged += new System.EventHandler(this.comboBoxZoom_SelectedIndexChanged);
            this.comboZoom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxZoom_KeyDown);
            // 
            // toolStripButtonFitToWindow
            // 
            this.toolStripButtonFitToWindow.Checked = true;
            this.toolStripButtonFitToWindow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButtonFitToWindow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFitToWindow.Image = global::ValdeVan.FluidTools.Common.Controls.Properties.Resources.FitToWindow;
            this.toolStripButtonFitToWindow.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonFitToWindow.Name = "toolStripButtonFitToWindow";
            this.toolStripButtonFitToWindow.Size = new System.Drawing.Size(28, 28);
            this.toolStripButtonFitToWindow.Text = "~MenuItemViewFitToWindow";
            this.toolStripButtonFitToWindow.Click += new System.EventHandler(this.ToolStripButtonFitToWindowClick);
            // 
            // panelPicture
            // 
            this.panelPicture.AutoScroll = true;
            this.panelPicture.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelPicture.Controls.Add(this.splitterVertical);
            this.panelPicture.Controls.Add(this.splitterHorizontal);
            this.panelPicture.Controls.Add(this.pictureBoxPreview);
            this.panelPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPicture.Location = new System.Drawing.Point(0, 31);
            this.panelPicture.Name = "panelPicture";
            this.panelPicture.Size = new System.Drawing.Size(283, 195);
            this.panelPicture.TabIndex = 2;
            // 
            // splitterVertical
            // 
            this.splitterVertical.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.splitterVertical.TextColor = System.Drawing.SystemColors.ControlText;
            this.splitterVertical.TextFontSize = 8.25;
            this.splitterVertical.TextFontName = "Microsoft Sans Serif";
            this.splitterVertical.TextFontStyle = System.Drawing.FontStyle.Regular;
            this.splitterVertical.Horizontal = false;
            this.splitterVertical.Location = new System.Drawing.Point(0, 20);
            this.splitterVertical.Margin = new System.Windows.Forms.Padding(0);
            this.splitterVertical.Name = "splitterVertical";
            this.splitterVertical.Offset = 0D;
            this.splitterVertical.Size = new System.Drawing.Size(18, 175);
            this.splitterVertical.StopsInPixel = new double[] {
        0D,
        40D,
        80D};
            this.splitterVertical.TabIndex = 2;
            this.splitterVertical.Texts = new string[] {
        "A",
        "B",
        "C",
        "D",
        "E"};
            this.splitterVertical.Zoom = 1D;
            this.splitterVertical.ShowMarkers = false;
            this.splitterVertical.ShowTicks = false;
            // 
            // splitterHorizontal
            // 
            this.splitterHorizontal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitterHorizontal.TextColor = System.Drawing.SystemColors.ControlText;
            this.splitterHorizontal.TextFontSize = 8.25;
            this.splitterHorizontal.TextFontName = "Microsoft Sans Serif";
            this.splitterHorizontal.TextFontStyle = System.Drawing.FontStyle.Regular;
            this.splitterHorizontal.Horizontal = true;
            this.splitterHorizontal.Location = new System.Drawing.Point(20, 0);
            this.splitterHorizontal.Margin = new System.Windows.Forms.Padding(0);
            this.splitterHorizontal.Name = "splitterHorizontal";
            this.splitterHorizontal.Offset = 0D;
            this.splitterHorizontal.Size = new System.Drawing.Size(283, 20);
            this.splitterHorizontal.StopsInPixel = new double[] {
        20D,
        80D,
        160D};
            this.splitterHorizontal.TabIndex = 1;
            this.splitterHorizontal.Texts = new string[] {
        "1",
        "2",
        "3",
        "4",
        "5"};
            this.splitterHorizontal.Zoom = 1D;
            this.splitterHorizontal.ShowMarkers = false;
            this.splitterHorizontal.ShowTicks = false;
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxPreview.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxPreview.Location = new System.Drawing.Point(20, 20);
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size(263, 175);
            this.pictureBoxPreview.TabIndex = 0;
            this.pictureBoxPreview.TabStop = false;
            this.pictureBoxPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPreview_Paint);
            this.pictureBoxPreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxPreview_MouseDown);
            this.pictureBoxPreview.MouseEnter += new System.EventHandler(this.pictureBoxPreview_MouseEnter);
            this.pictureBoxPreview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxPreview_MouseMove);
            // 
            // CircPreviewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this.panelPicture);
            this.Controls.Add(this.toolStrip1);
            this.Name = "CircPreviewControl";
            this.Size = new System.Drawing.Size(283, 226);
            this.Resize += new System.EventHandler(this.cirPreviewControl_Resize);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelPicture.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomIn;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomOut;
        private System.Windows.Forms.ToolStripComboBox comboZoom;
        private System.Windows.Forms.ToolStripButton toolStripButtonFitToWindow;
        private System.Windows.Forms.PictureBox pictureBoxPreview;
        private ValdeVan.Common.Controls.BufferedPanel panelPicture;
        private FTControls.PageSplitter splitterHorizontal;
        private FTControls.PageSplitter splitterVertical;
    }
}
