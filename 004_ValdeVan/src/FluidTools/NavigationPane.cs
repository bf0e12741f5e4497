/*
 * Shows a scaled-down picture of the page held by the main window's _f1aca_ view, with a filled
 * rectangle marking the part that view currently shows, and lets the user click or drag a
 * rectangle to set that view's zoom and offset. DrawPane caches the page rendering in paneBuffer
 * and recomputes scale, offsetX and offsetY only when the buffer is missing or RefreshBuffer is
 * set, then draws the camera rectangle and the bitmap through a BufferedGraphics. The mouse
 * handlers depend on the scale, offsets and cameraRect left by the last DrawPane call, and do
 * nothing while there is no view or scale is zero.
 */
using GalriVia;
using static GalriVia.FTComponent.ComponentGraphics;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace FluidTools
{
    public class NavigationPane : Form
    {
        private System.ComponentModel.IContainer components;

        private MainFrame mainFrame;

        /// <summary>
        /// Public so other code can force the cached page bitmap to be rebuilt on the next paint;
        /// DrawPane clears it after regenerating, and Resize sets it.
        /// </summary>
        public bool RefreshBuffer = true;//refresh buffer
        /// <summary>
        /// Page rendering at pane size, reused across paints; the old bitmap is disposed whenever a
        /// new one replaces it.
        /// </summary>
        private System.Drawing.Bitmap paneBuffer; // pane buffer
        /// <summary>
        /// Diagram-to-pane mapping set by DrawPane: a diagram x becomes pane pixel (x - offsetX) *
        /// scale, and likewise for y. scale is set to 0 when the page extent is empty, which
        /// disables the mouse handlers.
        /// </summary>
        private double offsetX;
        private double offsetY;
        private double scale;// scale
        /// <summary>
        /// Visible area of the view in pane pixels, recomputed on each DrawPane; MouseUp uses its
        /// size for click zooming and for the aspect ratio.
        /// </summary>
        private Rectangle cameraRect;// camera rectangle
        /// <summary>
        /// Pane-pixel corners of the rubber-band selection; dragEnd follows every mouse move, even
        /// when no button is held.
        /// </summary>
        private Point dragStart;
        private Point dragEnd;
        private bool dragging;

        public NavigationPane(MainFrame mainFrame)
        {
            this.InitializeComponent();
            // InitializeComponent runs first so the title and settings it sets exist before
            // TranslateControls is applied to the form.
            SharedResources.TranslateControls(this);

            this.mainFrame = mainFrame;
        }

        private void NavigationPane_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left-button press on a pane with a drawn page starts a drag.
            if(mainFrame._f1aca_ == null || scale == 0) return;
            if(e.Button != MouseButtons.Left) return;
            dragging = true;
            this.dragStart = e.Location;
        }

        private void NavigationPane_MouseMove(object sender, MouseEventArgs e)
        {
            if(mainFrame._f1aca_ == null || scale == 0) return;
            this.dragEnd = e.Location;
            if(dragging && this.dragging)
            {
                // Draws straight onto the form rather than through Paint: the pane is redrawn to
                // erase the previous rubber band, then the new one is outlined from the normalized
                // corners, e.g. start (50,40) and end (20,70) give a rectangle at (20,40) sized
                // 30x30.
                var g = this.CreateGraphics();
                try
                {
                    this.DrawPane(g);

                    Point p1 = dragStart;
                    Point p2 = this.dragEnd;
                    double w = p2.X - p1.X;
                    double h = p2.Y - p1.Y;
                    if(w < 0) w  =  -w;
                    if(h < 0) h  =  -h;
                    g.DrawRectangle(SharedResources._fee2_, Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), (float)w, (float)h);
                }
                catch { }
                // Drawing exceptions are swallowed, and the Graphics is still disposed afterwards.
                g.Dispose();
            }
        }

        private void NavigationPane_MouseUp(object sender, MouseEventArgs e)
        {
            if(mainFrame._f1aca_ == null || scale == 0) return;
            if(e.Button != MouseButtons.Left) return;
            var d_1 = mainFrame._f1aca_;
            if(d_1 != null)
            {
                try
                {
                    // Clearing the flag and redrawing removes the rubber band and refreshes
                    // cameraRect, which the steps below read.
                    this.dragging = false;
                    using(var g = this.CreateGraphics())
                    {
                        this.DrawPane(g);
                    }

                    // Normalized selection in pane pixels, with both corners clamped so neither is
                    // negative.
                    PointD s = new PointD(Math.Min(dragStart.X, dragEnd.X), Math.Min(dragStart.Y, dragEnd.Y));
                    s.X = Math.Max(0, s.X);
                    s.Y = Math.Max(0, s.Y);

                    PointD e1 = new PointD(Math.Max(dragStart.X, dragEnd.X), Math.Max(dragStart.Y, dragEnd.Y));
                    e1.X = Math.Max(0, e1.X);
                    e1.Y = Math.Max(0, e1.Y);

                    RectangleD f = new RectangleD(s, new SizeD(e1.X - s.X, e1.Y - s.Y));

                    LayerInfo.ExtentOptions g1 = new LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
                    g1._f37d0_ = false;
                    g1._f37cf_ = false;
                    g1._f37ce_ = false;

                    // min size
                    if(f.Width < 2 && f.Height < 2)
                    {
                        // A click, or a drag under 2 pixels both ways, becomes a camera-sized
                        // rectangle centered on that point, so the view pans there at roughly its
                        // current zoom; e.g. a click at (100,80) with a 60x40 camera gives
                        // (70,60,60,40).
                        f.X -= this.cameraRect.Width / 2;
                        f.Y -= this.cameraRect.Height / 2;
                        f.Width = this.cameraRect.Width;
                        f.Height = this.cameraRect.Height;
                    }

                    // preserve point aspect
                    double dw = f.Height / cameraRect.Height * cameraRect.Width - f.Width;
                    // The narrower side is widened, centered, to match the camera's aspect ratio;
                    // e.g. camera 60x40 and selection 30x40 give dw = 30 and dh = -20, so the
                    // selection becomes 60 wide starting 15 pixels further left.
                    double dh = f.Width / cameraRect.Width * cameraRect.Height - f.Height;
                    if(dw > 0)
                    {
                        f.X -= dw / 2;
                        f.Width += dw;
                    }
                    if(dh > 0)
                    {
                        f.Y -= dh / 2;
                        f.Height += dh;
                    }

                    // selected area in diagram coordinates
                    RectangleD v = new RectangleD(
                        (f.X / scale) - offsetX,
                        (f.Y / scale) - offsetY,
                        f.Width / scale,
                        f.Height / scale);

                    // Fit zoom is the view's client size divided by the selection size in diagram
                    // units (f / scale), with the current zoom used for a side under 2 units; the
                    // smaller fit wins so the whole selection stays visible, then it is clamped to
                    // _fdad_.._fdae_.
                    double zl = d_1._fdb4_();
                    double k;
                    if(v.Width >= 2)
                        k = d_1.ClientRectangle.Width / v.Width;
                    else
                        k = zl;

                    double z;
                    if(v.Height >= 2)
                        z = d_1.ClientRectangle.Height / v.Height;
                    else
                        z = zl;

                    double nz = Math.Min(k, z);
                    if(nz < d_1._fdad_) nz = d_1._fdad_;
                    if(nz > d_1._fdae_) nz = d_1._fdae_;
                    // The offset passed is the selection's top-left in diagram units (f / scale +
                    // offset) multiplied by the new zoom.
                    d_1.SetZoomAndOffset(nz,
                        new PointD((offsetX + f.X / scale) * nz, (offsetY + f.Y / scale) * nz),
                        true);

                    // Repaint so the camera rectangle follows the new view.
                    this.Invalidate();
                }
                catch { }
            }
        }

        private void NavigationPane_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            this.DrawPane(g);
        }

        private void DrawPane(Graphics g)
        {
            var d_1 = mainFrame._f1aca_;
            if(d_1 != null)
            {
                try
                {
                    // All drawing goes to an off-screen buffer covering the client area and
                    // reaches g in one Render call at the end.
                    BufferedGraphics buffer_g = BufferedGraphicsManager.Current.Allocate(g, this.ClientRectangle);
                    buffer_g.Graphics.Clear(Color.FromKnownColor(KnownColor.Control));

                    if(paneBuffer == null || RefreshBuffer)
                    {
                        // generate screen buffer bitmap
                        LayerInfo.ExtentOptions g1 = new LayerInfo.ExtentOptions(true, true, true, true, true, true, true);

                        if(paneBuffer != null) paneBuffer.Dispose();
                        RefreshBuffer = false;
                        paneBuffer = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height, buffer_g.Graphics);
                        using(var g2 = Graphics.FromImage(paneBuffer))
                        {
                            // print rectangle
                            RectangleD rect = d_1._fdac_.GetRealExtent(d_1._fdd4_);
                            if(rect.Width > 0 && rect.Height > 0)
                            {
                                // scale to fit free area
                                Rectangle prec = this.ClientRectangle;
                                // Fits the extent into the client area less 2 pixels per side:
                                // 247x229 gives 243x225, and a 1000x500 extent gives scale
                                // min(0.243, 0.45) = 0.243. An extent under 1 unit in either
                                // direction keeps scale at 1.
                                prec.Inflate(-2, -2);
                                scale = 1;
                                if(rect.Height >= 1 && rect.Width >= 1) // check do not want extream ratio
                                {
                                    double d1 = (double)prec.Width / (double)rect.Width;
                                    double d2 = (double)prec.Height / (double)rect.Height;
                                    if(d1 < d2)
                                        scale = d1;
                                    else
                                        scale = d2;
                                }
                                // Places the extent 2 pixels in plus half the unused space; with
                                // the numbers above its left edge lands at pane x 2 and its top at
                                // 2 + (225 - 121.5) / 2 = 53.75.
                                offsetX = rect.Left - 2 / scale - (prec.Width - rect.Width * scale) / 2 / scale;
                                offsetY = rect.Top - 2 / scale - (prec.Height - rect.Height * scale) / 2 / scale;

                                g2.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                                d_1._fdac_.DrawPage(g2, d_1._fdd4_, new SizeD(offsetX, offsetY), scale, true, true, null);
                            }
                            else
                                scale = 0;
                        }
                    }

                    if(scale > 0)
                    {
                        // draw camera area
                        double zoom = d_1._fdb4_();

                        // The view's _fe61_ divided by zoom and negated gives its top-left in
                        // diagram units, which the stored mapping turns into pane pixels; the
                        // view's client size divided by zoom gives the width and height.
                        this.cameraRect = new Rectangle(
                            (int)((-d_1._fe61_.X / zoom - offsetX) * scale),
                            (int)((-d_1._fe61_.Y / zoom - offsetY) * scale),
                            (int)(d_1.ClientRectangle.Width / zoom * scale),
                            (int)(d_1.ClientRectangle.Height / zoom * scale));
                        buffer_g.Graphics.FillRectangle(SharedResources.white_brush, this.cameraRect);
                        buffer_g.Graphics.DrawRectangle(SharedResources._fee2_, this.cameraRect);
                    }

                    // The page bitmap is drawn after, and so over, the camera rectangle.
                    buffer_g.Graphics.DrawImage(paneBuffer, 0, 0);
                    buffer_g.Render();
                    buffer_g.Dispose();
                }
                catch { }
            }
            else
            {
                // With no view, the pane is only cleared to the control color.
                g.FillRectangle(SharedResources.GetBrush(Color.FromKnownColor(KnownColor.Control)), this.ClientRectangle);
            }
        }

        private void NavigationPane_Resize(object sender, EventArgs e)
        {
            if(mainFrame == null || mainFrame._f1aca_ == null) return;
            // The bitmap must be rebuilt at the new client size, which also recomputes scale and
            // offsets.
            RefreshBuffer = true;
            this.Invalidate();
        }

        private void NavigationPane_FormClosed(object sender, FormClosedEventArgs e)
        {
            if(this.paneBuffer != null) this.paneBuffer.Dispose();
            // Releases the cached bitmap and tells the main window the pane has closed.
            mainFrame.CloseOverviewWindow();
        }

        private void NavigationPane_MouseLeave(object sender, EventArgs e)
        {
            // Hands focus back to the main window when the pointer leaves a focused pane.
            if(this.Focused)
                this.mainFrame.Activate();
        }

        /// <summary>
        /// Disposes the designer's component container; paneBuffer is released in FormClosed, not
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up a double-buffered tool window kept out of the taskbar and limited to between
        /// 32x32 and 512x512 pixels, and wires every event handler in this class.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(247, 229);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MaximumSize = new Size(512, 512);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(32, 32);
            this.Name = "NavigationPane";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "~TitleNavigationPane";
            this.FormClosed += new FormClosedEventHandler(this.NavigationPane_FormClosed);
            this.Paint += new PaintEventHandler(this.NavigationPane_Paint);
            this.Resize += new EventHandler(this.NavigationPane_Resize);
            this.MouseUp += new MouseEventHandler(this.NavigationPane_MouseUp);
            this.MouseLeave += new EventHandler(this.NavigationPane_MouseLeave);
            this.MouseMove += new MouseEventHandler(this.NavigationPane_MouseMove);
            this.MouseDown += new MouseEventHandler(this.NavigationPane_MouseDown);

            this.ResumeLayout(false);
        }

      // the name the main window uses for this member
    }
}
