/*
 * Displays a preview bitmap in a scrollable panel with zooming, fit-to-window, drag panning and
 * mouse-wheel zoom, and places two page splitter rulers along its top and left edges. Every zoom
 * path (toolbar buttons, the zoom combo box, the wheel, FitToWindow and resizing) ends in the
 * ZoomFactor setter. That setter clamps the value, updates the buttons and combo text, recomputes
 * the panel's AutoScrollMinSize, repaints and passes the zoom on to the splitters. The Paint
 * handler draws the bitmap at the margin offset, scaled by zoom times DPI scaling, with optional
 * dimension marks. Stop changes on the splitters are raised again as this control's own events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ValdeVan.Common.Controls;
using ValdeVan.FluidTools.Common.Controls;
using FTControls;
using GalriVia;

namespace ValdeVan.FluidTools.Common.Controls
{
    /// <summary>
    /// Shows the circ-preview bitmap. 
    /// </summary>
    public partial class CircPreviewControl : UserControl
    {
        #region Fields

        /// <summary>
        /// True only while the ZoomFactor setter runs, so comboBoxZoom_SelectedIndexChanged ignores
        /// changes caused by the setter writing comboZoom.Text instead of parsing and setting the
        /// zoom again.
        /// </summary>
        private bool inZoomFactor = false;
        /// <summary>
        /// Kept within 0.1 to 5.0 by the ZoomFactor setter; drawn sizes use it multiplied by
        /// _initialScaling.
        /// </summary>
        private double zoomFactor = 1.0;
        private Bitmap bitmapCircPreview = null;
        private Pen circPreviewDimPen = null;
        private Font m_PreviewFont = null;
        private Brush circPreviewDimBrush = null;
        private bool _showPageSplitters = false;
        private Padding m_CircPreviewMargin = new Padding(0, 0, 0, 0);
        /// <summary>
        /// Screen DPI relative to 96, e.g. 144 DPI gives 1.5; bitmap sizes, fit-to-window and
        /// splitter zoom are all multiplied by it.
        /// </summary>
        private double _initialScaling = 1;
        /// <summary>
        /// Thickness of the splitter rulers, which is also the offset of the picture box; the
        /// constructor replaces it with the designer height of the horizontal splitter.
        /// </summary>
        private int _pageSplittersHeight = 20;
        /// <summary>
        /// Last mouse position in panel content coordinates (mouse position plus
        /// AutoScrollPosition), set on mouse down and moved along while dragging.
        /// </summary>
        Point point;

        #endregion

        #region Constructor, Destructor
        public CircPreviewControl()
        {
            // Must run first, because every later step uses the designer-created controls.
            InitializeComponent();
            SharedResources.TranslateControls(this);
            // ToolStrip items are not part of the Controls collection, so they are translated in a
            // separate call.
            SharedResources.TranslateControls(toolStrip1.Items);

            // Scale the toolstrip icons according to the screen resolution ----------------------------------------
            double dpiScale;
            using(Graphics gfx=this.CreateGraphics())
            {
                // Float division, so 120 DPI gives 1.25 and dpiScale 1.5625. Because of the 1.25
                // factor, dpiScale is above 1 from about 77 DPI up, so icons are enlarged even at
                // 96 DPI (e.g. 16×16 becomes 20×20).
                _initialScaling = Math.Max(gfx.DpiX, gfx.DpiY) / 96;
                dpiScale = 1.25 * _initialScaling;

                if (dpiScale > 1)
                {
                    Size imgSize = toolStrip1.ImageScalingSize;
                    toolStrip1.ImageScalingSize = new Size((int)(imgSize.Width * dpiScale), (int)(imgSize.Height * dpiScale));
                    toolStrip1.AutoSize = false;
                }
            }
            // Read after InitializeComponent so the splitter thickness follows the designer
            // layout; ShowPageSplitters below depends on it.
            _pageSplittersHeight = this.splitterHorizontal.Size.Height;
            this.DoubleBuffered = true;

            // zoomFactor is already 1.0, so no rescroll or repaint happens, but the setter still
            // enables both zoom buttons and writes "100%" into the combo box.
            this.ZoomFactor = 1;
            // Removing before adding keeps the handler from being attached twice.
            this.pictureBoxPreview.MouseWheel -= MousWheelEventHandler;
            this.pictureBoxPreview.MouseWheel += MousWheelEventHandler;
            circPreviewDimPen = new Pen(Color.White);
            circPreviewDimBrush = new SolidBrush(Color.White);
            m_PreviewFont = new Font(FontFamily.GenericSansSerif, 12);

            // Positions the splitters and the picture box; must follow the reading of
            // _pageSplittersHeight.
            this.ShowPageSplitters = true;

            this.splitterHorizontal.StopChangedCallback -= this.HorizontalSplitterChangedEventHandler;
            this.splitterHorizontal.StopChangedCallback += this.HorizontalSplitterChangedEventHandler;
            this.splitterVertical.StopChangedCallback -= this.VerticalSplitterChangedEventHandler;
            this.splitterVertical.StopChangedCallback += this.VerticalSplitterChangedEventHandler;
        }

        /// <summary>
        /// Destruktor to dispose any created Pen.
        /// </summary>
        ~CircPreviewControl()
        {
            // Releases the pen, brush and font made in the constructor; the designer's
            // Dispose(bool) only disposes the components container.
            if (this.circPreviewDimPen != null)
                this.circPreviewDimPen.Dispose();
            if (this.circPreviewDimBrush != null)
                this.circPreviewDimBrush.Dispose();
            if (m_PreviewFont != null)
                m_PreviewFont.Dispose();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The circ-preview bitmap to show in the picture box.
        /// </summary>
        [Description("The circ-preview bitmap to show in the picture box.")]
        public Bitmap CircPreviewBitmap
        {
            get { return bitmapCircPreview; }
            set
            {
                // With auto-fit the zoom is recomputed for the new image; otherwise only the
                // scroll area is resized for it at the current zoom.
                bitmapCircPreview = value;
                if (AutoFit)
                {
                    FitToWindow();
                }
                else
                {
                    AdjustAutoScrollMinSize();
                }

                // Repaints even when the zoom did not change, since the image itself may be
                // different.
                pictureBoxPreview.Invalidate();
            }
        }

        /// <summary>
        /// The margin around the preview image inside the panel.
        /// </summary>
        [Description("The margin around the preview image inside the panel.")]
        public Padding CircPreviewMargin
        {
            get
            {
                return m_CircPreviewMargin;
            }
            set
            {
                // Shifts the rulers by the margin so their origin lines up with the image edge,
                // e.g. thickness 20 and left margin 30 put the horizontal splitter at x = 50. This
                // setter does not repaint or resize the scroll area.
                m_CircPreviewMargin = value;
                if (_showPageSplitters)
                {
                    this.splitterHorizontal.Height = _pageSplittersHeight;
                    this.splitterHorizontal.Location = new Point(_pageSplittersHeight + m_CircPreviewMargin.Left, 0);
                    this.splitterVertical.Width = _pageSplittersHeight;
                    this.splitterVertical.Location = new Point(0, _pageSplittersHeight + m_CircPreviewMargin.Top);
                }
            }
        }

        /// <summary>
        /// Defines the tab stops for the horizontal page splitter at 100% zoom. All values are pixel values. The first value defines the left margin.
        /// </summary>
        [Description("Defines the tab stops for the horizontal page splitter at 100% zoom. All values are pixel values. The first value defines the left margin.")]
        public double[] HorizontalPageSettings
        {
            get
            {
                return this.splitterHorizontal.StopsInPixel;
            }
            set
            {
                this.splitterHorizontal.StopsInPixel = value;
            }
        }

        /// <summary>
        /// Defines the texts for the horizontal page splitter.
        /// </summary>
        [Description("Defines the texts for the horizontal page splitter.")]
        public string[] HorizontalPageTexts
        {
            get
            {
                return this.splitterHorizontal.Texts;
            }
            set
            {
                this.splitterHorizontal.Texts = value;
            }
        }

        /// <summary>
        /// Defines the tab stops for the vertical page splitter at 100% zoom. All values are pixel values. The first value defines the top margin.
        /// </summary>
        [Description("Defines the tab stops for the vertical page splitter at 100% zoom. All values are pixel values. The first value defines the top margin.")]
        public double[] VerticalPageSettings
        {
            get
            {
                return this.splitterVertical.StopsInPixel;
            }
            set
            {
                this.splitterVertical.StopsInPixel = value;
            }
        }

        /// <summary>
        /// Defines the texts for the vertical page splitter.
        /// </summary>
        [Description("Defines the texts for the vertical page splitter.")]
        public string[] VerticalPageTexts
        {
            get
            {
                return this.splitterVertical.Texts;
            }
            set
            {
                this.splitterVertical.Texts = value;
            }
        }

        /// <summary>
        /// Defines, if the dimensions should be shown in the margin area around the preview image.
        /// </summary>
        [Description("Defines, if the dimensions should be shown in the margin area around the preview image.")]
        [DefaultValue(false)]
        public bool ShowDimensions { get; set; }

        /// <summary>
        /// Defines, if page splitters to adjust the page division should be shown in the margin area around the preview image.
        /// </summary>
        [Description("Defines, if page splitters to adjust the page division should be shown in the margin area around the preview image.")]
        [DefaultValue(true)]
        public bool ShowPageSplitters
        {
            get
            {
                return _showPageSplitters;
            }
            set
            {
                _showPageSplitters = value;
                // The picture box is moved right and down by the ruler thickness so it sits beside
                // both rulers.
                if (value)
                {
                    splitterHorizontal.Visible = true;
                    splitterVertical.Visible = true;
                    this.splitterHorizontal.Height = _pageSplittersHeight;
                    this.splitterHorizontal.Location = new Point(_pageSplittersHeight + m_CircPreviewMargin.Left, 0);
                    this.splitterVertical.Width = _pageSplittersHeight;
                    this.splitterVertical.Location = new Point(0, _pageSplittersHeight + m_CircPreviewMargin.Top);
                    this.pictureBoxPreview.Location = new Point(_pageSplittersHeight, _pageSplittersHeight);
                }
                else
                {
                    // When hidden, the picture box moves to the origin and grows by the ruler
                    // thickness in both directions to cover the freed strips.
                    splitterHorizontal.Visible = false;
                    splitterVertical.Visible = false;
                    this.pictureBoxPreview.Location = new Point(0, 0);
                    this.pictureBoxPreview.Size = new Size(pictureBoxPreview.Size.Width + _pageSplittersHeight, pictureBoxPreview.Size.Height + _pageSplittersHeight);
                }
            }
        }

        /// <summary>
        /// The width dimension text to show in the margin area.
        /// </summary>
        [Description("The width dimension text to show in the margin area.")]
        [DefaultValue("")]
        public string CircPreviewDimWidthText
        {
            get;
            set;
        }

        /// <summary>
        /// The height dimension text to show in the margin area.
        /// </summary>
        [Description("The height dimension text to show in the margin area.")]
        [DefaultValue("")]
        public string CircPreviewDimHeightText
        {
            get;
            set;
        }

        /// <summary>
        /// Defines the key that must be pressed to zoom with the mouse wheel.
        /// </summary>
        [Description("Defines the key that must be pressed to zoom with the mouse wheel.")]
        [DefaultValue(Keys.Control)]
        public Keys ZoomKey
        {
            get;
            set;
        } = Keys.Control;

        /// <summary>
        /// The zoom factor of the image.
        /// </summary>
        [Description("The zoom factor of the image.")]
        [DefaultValue(1)]
        public double ZoomFactor
        {
            get
            {
                return zoomFactor;
            }
            set
            {
                inZoomFactor = true;
                try
                {
                    bool zoomOutEnabled = true;
                    bool zoomInEnabled = true;
                    double oldZoomFactor = zoomFactor;
                    // Clamping, e.g. 0.05 becomes 0.1 and disables zoom-out, 6.0 becomes 5.0 and
                    // disables zoom-in; exactly 0.1 or 5.0 leaves both buttons enabled.
                    if (value < 0.1)
                    {
                        zoomFactor = 0.1;
                        zoomOutEnabled = false;
                    }
                    else if (value > 5.0)
                    {
                        zoomFactor = 5.0;
                        zoomInEnabled = false;
                    }
                    else
                        zoomFactor = value;

                    this.toolStripButtonZoomOut.Enabled = zoomOutEnabled;
                    this.toolStripButtonZoomIn.Enabled = zoomInEnabled;
                    // Truncates toward zero, e.g. 0.666 shows "66%".
                    comboZoom.Text = string.Format("{0}%", (int)(zoomFactor * 100));
                    // Scroll size, repaint and splitter zoom are only updated when the clamped
                    // value actually changed.
                    if (oldZoomFactor != zoomFactor)
                    {
                        this.AdjustAutoScrollMinSize();
                        this.pictureBoxPreview.Invalidate();
                        if (this._showPageSplitters)
                        {
                            // Splitters get zoom times DPI scaling so their stops stay aligned
                            // with the drawn image pixels.
                            this.splitterHorizontal.Zoom = this.ZoomFactor * _initialScaling;
                            this.splitterVertical.Zoom = this.ZoomFactor * _initialScaling;
                        }
                    }
                }
                catch (Exception)
                {
                }
                // Placed after the try/catch so the flag is cleared even when an exception was
                // swallowed.
                inZoomFactor = false;
            }
        }

        public bool AutoFit
        {
            get
            {
                // Auto-fit state is stored only in the checked state of the fit-to-window button.
                return this.toolStripButtonFitToWindow.Checked;
            }
            set
            {
                if (value)
                {
                    // Setting true checks the button and fits immediately; setting false only
                    // unchecks it and leaves the zoom as it is.
                    ToolStripButtonFitToWindowClick(null, null);
                }
                else
                {
                    toolStripButtonFitToWindow.Checked = false;
                }
            }
        }
        #endregion

        #region Menu commands

        private void toolStripButtonZoomIn_Click(object sender, EventArgs e)
        {
            // Steps by 0.25, e.g. 1.0 becomes 1.25. Any manual zoom ends auto-fit so a later
            // resize does not override it.
            this.ZoomFactor = this.ZoomFactor + 0.25;
            if (this.AutoFit)
            {
                toolStripButtonFitToWindow.Checked=false;
            }
        }

        private void toolStripButtonZoomOut_Click(object sender, EventArgs e)
        {
            this.ZoomFactor = this.ZoomFactor - 0.25;
            if (this.AutoFit)
            {
                toolStripButtonFitToWindow.Checked = false;
            }
        }

        private void ToolStripButtonFitToWindowClick(object sender, EventArgs e)
        {
            if (this.toolStripButtonFitToWindow.Checked == false)
            {
                this.toolStripButtonFitToWindow.Checked = true;
            }
            // Fits on every click, even when the button was already checked.
            FitToWindow();
        }

        /// <summary>
        /// Makes the whole image fit into the available space.
        /// </summary>
        public void FitToWindow()
        {
            try
            {
                if (this.CircPreviewBitmap != null)
                {
                 
                    Size controlSize = this.panelPicture.Size;
                    // Available space divided by the scaled image size, e.g. panel 283×195, no
                    // margin, bitmap 500×300, scaling 1: 0.566 and 0.65, so the smaller 0.566 is
                    // used and shown as "56%". The setter still clamps the result to 0.1–5.0.
                    double horizontalZoom = (double)(controlSize.Width - this.CircPreviewMargin.Horizontal) / (double)(CircPreviewBitmap.Width * this._initialScaling);
                    double verticalZoom = (double)(controlSize.Height - this.CircPreviewMargin.Vertical) / (double)(CircPreviewBitmap.Height * this._initialScaling);
                    double newZoom = Math.Min(horizontalZoom, verticalZoom);
                    this.ZoomFactor = newZoom;
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Event Callbacks

        private void pictureBoxPreview_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // The picture box has no Image assigned, so everything is drawn here, starting
                // with a clear in the control's background color.
                e.Graphics.Clear(BackColor);
                if (this.CircPreviewBitmap != null)
                {
                    int x = this.CircPreviewMargin.Left;
                    int y = this.CircPreviewMargin.Top;
                    // Same size formula as AdjustAutoScrollMinSize, so the drawn image and the
                    // scroll area match.
                    int width = (int)(this.CircPreviewBitmap.Width * this.zoomFactor * _initialScaling);
                    int height = (int)(this.CircPreviewBitmap.Height * this.zoomFactor * _initialScaling);
                    e.Graphics.DrawImage(this.CircPreviewBitmap, x, y, width, height);
                    // Top margin: extension lines at the image's left and right edges from 1/6 to
                    // 5/6 of the margin height, plus dimension line pieces over the outer thirds
                    // of the width at half the margin height, with the width text centered in the
                    // gap. E.g. top margin 30 gives extension lines from y = 5 to 25 and the
                    // dimension line at y = 15. The left margin repeats this vertically for the
                    // height.
                    if (this.ShowDimensions)
                    {
                        SizeF textWidthSize = e.Graphics.MeasureString(this.CircPreviewDimWidthText, this.m_PreviewFont);
                        SizeF textHeightSize = e.Graphics.MeasureString(this.CircPreviewDimHeightText, this.m_PreviewFont);
                        {
                            // Upper margin
                            Padding margin = this.CircPreviewMargin;
                            e.Graphics.DrawLine(this.circPreviewDimPen, margin.Left, margin.Top / 6,
                                                                        margin.Left, margin.Top - margin.Top/6);
                            e.Graphics.DrawLine(this.circPreviewDimPen, margin.Left + width, margin.Top / 6,
                                                                        margin.Left + width, margin.Top - margin.Top / 6);
                            e.Graphics.DrawLine(this.circPreviewDimPen, margin.Left, margin.Top / 2, margin.Left + (width / 3), margin.Top / 2);
                            e.Graphics.DrawLine(this.circPreviewDimPen, margin.Left + width - (width / 3), margin.Top / 2, margin.Left + width, margin.Top / 2);
                            e.Graphics.DrawString(this.CircPreviewDimWidthText, m_PreviewFont, circPreviewDimBrush, margin.Left + (width / 2) - textWidthSize.Width / 2.0f, (margin.Top - textWidthSize.Height) / 2.0f);
                            // left margin
                            e.Graphics.DrawLine(this.circPreviewDimPen, margin.Left / 6, margin.Top, margin.Left - margin.Left / 6, margin.Top);
                            e.Graphics.DrawLine(this.circPreviewDimPen, margin.Left / 6, margin.Top + height, margin.Left - margin.Left / 6, margin.Top + height);
                            e.Graphics.DrawLine(this.circPreviewDimPen, margin.Left / 2, margin.Top, margin.Left / 2, margin.Top + (height / 3));
                            e.Graphics.DrawLine(this.circPreviewDimPen, margin.Left / 2, margin.Top + height - (height / 3), margin.Left / 2, margin.Top + height);
                            // After a 270° rotation a drawing point (x, y) lands at device (y,
                            // -x), so the negated x becomes the vertical position and the text
                            // runs upward; adding half the text width centers it. Nothing is drawn
                            // after the rotation.
                            e.Graphics.RotateTransform(270);
                            e.Graphics.DrawString(this.CircPreviewDimHeightText, m_PreviewFont, circPreviewDimBrush, -(margin.Left + (height / 2) + textHeightSize.Width / 2.0f), (margin.Top - textHeightSize.Height) / 2.0f);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Adjusts the AutoScrollMinSize to the size of the preview image depending on the zoom factor.
        /// </summary>
        private void AdjustAutoScrollMinSize()
        {
            try
            {
                if (this.CircPreviewBitmap != null)
                {
                    // E.g. bitmap 500×300 at zoom 1.5, scaling 1 and a margin of 10 on each side
                    // gives a minimum scroll size of 770×470.
                    int width = (int)(this.CircPreviewBitmap.Width * this.zoomFactor * _initialScaling);
                    int height = (int)(this.CircPreviewBitmap.Height * this.zoomFactor * _initialScaling);
                    Size size = new Size(width + this.CircPreviewMargin.Horizontal, height + this.CircPreviewMargin.Vertical);
                    this.panelPicture.AutoScrollMinSize = size;
                    // Whether dragging is possible depends on the new scroll size, so the cursor
                    // is updated here.
                    CursorHandCheck();
                }
            }
            catch (Exception)
            {
            }
        }

        private void CursorHandCheck()
        {
            try
            {
                // Loads the grab cursor only while the cursor is still the default, so it is not
                // recreated on every call; falls back to the hand cursor if the resource is
                // missing.
                if (CheckHandledMove())
                {
                    if (this.pictureBoxPreview.Cursor == Cursors.Default)
                    {
                        using(Stream stream = this.GetEmbeddedResourceStream("CursorGrab.cur"))
                        {
                            if(stream!=null)
                                this.pictureBoxPreview.Cursor = new Cursor(stream);
                            else
                                this.pictureBoxPreview.Cursor = Cursors.Hand;
                        }

                    }
                    // Keeps the grab cursor; both the not-draggable case and any exception fall
                    // through to the default cursor below.
                    return;
                }
            }
            catch (Exception)
            {
            }
            this.pictureBoxPreview.Cursor = Cursors.Default;
        }

        private Stream GetEmbeddedResourceStream(string resourceFileName)
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                var resources = assembly.GetManifestResourceNames();
                // Manifest names carry a namespace and folder prefix, so the first name ending
                // with the file name is used. Returns null when nothing matches or on error; the
                // caller owns and disposes the stream.
                foreach (var resource in resources)
                {
                    if (resource.EndsWith(resourceFileName))
                    {
                        return assembly.GetManifestResourceStream(resource);
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        private void pictureBoxPreview_MouseDown(object sender, MouseEventArgs e)
        {
            // Focus lets the picture box receive mouse wheel events.
            pictureBoxPreview.Focus();
            // AutoScrollPosition is zero or negative, so this is the mouse position in scrolled
            // content coordinates.
            this.point.X = this.panelPicture.AutoScrollPosition.X + e.X;
            this.point.Y = this.panelPicture.AutoScrollPosition.Y + e.Y;
        }

        private void pictureBoxPreview_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Middle) ||
                (e.Button == MouseButtons.Left))
            { 
                // Dragging only pans when the scaled image is larger than the panel in at least
                // one direction.
                if (CheckHandledMove())
                {
                    
                    Point current = new Point(this.panelPicture.AutoScrollPosition.X + e.X, this.panelPicture.AutoScrollPosition.Y + e.Y);
                    if ((current.X == this.point.X) && (current.Y == this.point.Y))
                    { // No movement occured
                        return;
                    }

                    // The getter returns negative values while the setter expects positive ones,
                    // hence the negation. E.g. position (-100, -50) and a drag of 10 pixels to the
                    // right sets (90, 50), so the content follows the mouse.
                    Point autoscroll = new Point(-this.panelPicture.AutoScrollPosition.X - (current.X - this.point.X), -this.panelPicture.AutoScrollPosition.Y - (current.Y - this.point.Y));
                    this.panelPicture.AutoScrollPosition = autoscroll;
                    this.point = current;
                    pictureBoxPreview.Invalidate();
                }
            }

        }

        private void MousWheelEventHandler(object sender, MouseEventArgs e)
        {
            // Zooms when the held modifiers equal ZoomKey, or when ZoomKey is None and neither
            // Control nor Shift alone is held.
            if (Control.ModifierKeys == this.ZoomKey || this.ZoomKey==Keys.None && Control.ModifierKeys!=Keys.Control && Control.ModifierKeys != Keys.Shift)
            {
                // Mouse position relative to the image's top-left corner, which ZoomWithMouse uses
                // to keep that point under the cursor.
                Point mouseOnImage = new Point(e.Location.X - this.m_CircPreviewMargin.Left, e.Location.Y - this.m_CircPreviewMargin.Top);
                // One wheel notch (delta 120) changes the zoom by 0.12; scrolling down gives a
                // negative step.
                ZoomWithMouse(mouseOnImage, Math.Round((double)e.Delta / 1000, 2));
                ((HandledMouseEventArgs)e).Handled = true;
                if (this.AutoFit)
                    this.AutoFit = false;
            }
            else if ((this.ZoomKey == Keys.None && Control.ModifierKeys == Keys.Shift)||
                (ZoomKey==Keys.Control && Control.ModifierKeys==Keys.Shift) ||
                (ZoomKey == Keys.Shift && Control.ModifierKeys == Keys.Control)
                )
            {
                // Shift (or Control when ZoomKey is Shift) scrolls horizontally; a delta of -120
                // from X = 0 scrolls right to 120, and the vertical position is kept.
                Point autoScroll = panelPicture.AutoScrollPosition;
                panelPicture.AutoScrollPosition = new Point(-autoScroll.X - e.Delta, - autoScroll.Y);
                ((HandledMouseEventArgs)e).Handled = true;
            }
        }

        public void ZoomWithMouse(Point mouse, double factor)
        {
            // Negated so it can be set again as a positive scroll position.
            Point autoScroll = panelPicture.AutoScrollPosition;
            autoScroll.X = -autoScroll.X;
            autoScroll.Y = -autoScroll.Y;
            var oldZoom = ZoomFactor;
            ZoomFactor += factor;
            // Relative change compared with the old zoom, e.g. old zoom 1.0, step 0.12 and mouse
            // at (200, 100) scroll by (24, 12), so the point under the cursor stays roughly in
            // place.
            double aenderung = factor / oldZoom;
            int posX = (int)(aenderung * mouse.X);
            int posY = (int)(aenderung * mouse.Y);
            panelPicture.AutoScrollPosition = new Point(autoScroll.X + posX, autoScroll.Y + posY);
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams p = base.CreateParams;
                // 0x02000000 is WS_EX_COMPOSITED, which makes Windows paint the control and its
                // children double-buffered from the bottom up, reducing flicker during scrolling
                // and zooming.
                p.ExStyle |= 0x02000000;
                return p;
            }
        }

        #endregion

        #region Private methods

        private void comboBoxZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped while the ZoomFactor setter is writing the combo text.
            if (!this.inZoomFactor)
            {
                ParseAndSetZoomFactor(this.comboZoom.Text);
            }
        }

        private void comboBoxZoom_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter applies typed text; text that cannot be parsed turns red until a valid
                // value is entered.
                if (ParseAndSetZoomFactor(this.comboZoom.Text))
                {
                    this.comboZoom.ForeColor = Control.DefaultForeColor;
                }
                else
                {
                    this.comboZoom.ForeColor = Color.Red;
                }
                // Keeps the Enter key from being passed on as a key press.
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Parses a string and sets the zoom factor to the parsed value.
        /// </summary>
        /// <param name="zoomFactorInPercent">A string with a zoom factor in percent. For instance ' 75 %' is parsed to 75%.</param>
        /// <returns>Returns true, if string was parsed successfully, otherwise false.</returns>
        private bool ParseAndSetZoomFactor(string zoomFactorInPercent)
        {
            try
            {
                if (string.IsNullOrEmpty(zoomFactorInPercent))
                    return false;
                int newZoomInPercent;
                // '%' becomes a space and int.TryParse accepts surrounding whitespace, so " 75 %"
                // gives 0.75, while "12.5%" fails. Values outside 0.1–5.0 are clamped by the
                // setter (e.g. "1000%" gives 5.0) and still return true.
                if (int.TryParse(zoomFactorInPercent.Replace('%', ' '), out newZoomInPercent))
                {
                    ZoomFactor = ((double)newZoomInPercent / 100);
                    if (this.AutoFit)
                        this.toolStripButtonFitToWindow.Checked=false;
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Checks, if the image is bigger than the window area. If this is true, we can handly move the image.
        /// </summary>
        /// <returns>Returns true, if the image is bigger than the window.</returns>
        private bool CheckHandledMove()
        {
            // True when the scroll size exceeds the panel in either direction, e.g. 770×470 in a
            // 283×195 panel.
            return !((this.panelPicture.AutoScrollMinSize.Width <= this.panelPicture.Size.Width) &&
                     (this.panelPicture.AutoScrollMinSize.Height <= this.panelPicture.Size.Height));
        }



        private void pictureBoxPreview_MouseEnter(object sender, EventArgs e)
        {
        }

        private void cirPreviewControl_Resize(object sender, EventArgs e)
        {
            // Only refits under auto-fit; otherwise resizing keeps the current zoom.
            if (this.AutoFit)
            {
                FitToWindow();
            }
        }

        /// <summary>
        /// The new stops array is not passed on; subscribers read it from HorizontalPageSettings or
        /// VerticalPageSettings.
        /// </summary>
        private void HorizontalSplitterChangedEventHandler(object sender, double[] e)
        {
            this.OnHorizontalSplitterChanged();
        }

        private void VerticalSplitterChangedEventHandler(object sender, double[] e)
        {
            this.OnVerticalSplitterChanged();
        }

        public event EventHandler HorizontalSplitterChanged;

        protected virtual void OnHorizontalSplitterChanged()
        {
            EventHandler handler = HorizontalSplitterChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler VerticalSplitterChanged;

        protected virtual void OnVerticalSplitterChanged()
        {
            EventHandler handler = VerticalSplitterChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
