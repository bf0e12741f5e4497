/*
 * Hosts a Canvas.Canvas together with two track bars that set the zoom and two scroll bars that
 * set the pan, and keeps the canvas's visible section in step with them. Each scroll bar's scale
 * stands for the data range RangeMin..RangeMax, its LargeChange for the width of the visible
 * window and its Value for the window's start; the Y bar runs the other way, so that higher data
 * values sit at the top. Zoom changes from the track bars or the mouse wheel flow through
 * UpdateControls, which resizes and moves the scroll windows and then calls UpdateImageSections to
 * write SectionMin/Max into the canvas. SetSection runs the reverse path, from a section in data
 * units back to track bar and scroll values. The flags zoomFactorIsInit and scrollEventIsChanging
 * are raised while code itself sets control values, so the ValueChanged handlers return early
 * instead of re-entering this cycle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CanvasProvider
{
    public partial class CanvasProvider : UserControl
    {
        /// <summary>
        /// A point in data units, not pixels; UpdateControls takes it as the point that stays in
        /// place while the window length changes.
        /// </summary>
        public class PointD
        {
            public double X;
            public double Y;

            public PointD(double x, double y)
            {
                X = x; Y = y;
            }

            public override string ToString()
            {
                return X.ToString() + ", " + Y.ToString();
            }
        }

        private const string TRACE_METHOD = "CanvasProviderA";
        private uint spacingX = 10;
        private uint spacingY = 10;
        /// <summary>
        /// Set while code writes track bar values or a whole section, so TrackBarX/Y_ValueChanged
        /// return without acting.
        /// </summary>
        private bool zoomFactorIsInit;
        /// <summary>
        /// Set while code writes scroll bar values, so the scroll ValueChanged handlers return
        /// without recomputing the sections.
        /// </summary>
        private bool scrollEventIsChanging;

        private int scrollValueX, scrollValueY;
        private int logTrackMinimum, logRangeX, logRangeY, logTrackValue;
        /// <summary>
        /// Cached zoom factors: 1 shows the full data range, 0.5 half of it.
        /// </summary>
        private double zoomFactorX = 1.0, zoomFactorY = 1.0;
        private bool linearZoomX = true;
        private bool linearZoomY = true;
        public TrackBar trackBarX;
        public TrackBar trackBarY;
        public HScrollBar scrollBarX;
        public VScrollBar scrollBarY;

        private int logTickFrequency = 1;// x-trackbar ticks freq
        private int logLargeChange = 1;// x-trackbar largechange
        private int logSmallChange = 1;// x-trackbar small change
        /// <summary>
        /// Track bar settings used in linear mode; they match the built-in bars' 1..1000 scale, and
        /// linearValue 1 is the track bar minimum, which means no zoom.
        /// </summary>
        private int linearMinimum = 1;
        private int linearMaximum = 1000;
        private int linearValue = 1;
        private int linearTickFrequency = 10;
        private int linearLargeChange = 1;
        private int linearSmallChange = 1;

        /// <summary>
        /// Scales the pixel margins of the canvas panel in Load and Resize.
        /// </summary>
        private double dpi_scale = 1;

        private double epsilon = Math.Pow(10.0, -4.0);

        private IContainer components;
        /// <summary>
        /// Built-in bars created in InitializeComponent; they are used whenever no bar is supplied
        /// and are hidden while a supplied one is in use.
        /// </summary>
        private TrackBar defaultTrackBarX;
        private HScrollBar defaultScrollBarX;
        private VScrollBar defaultScrollBarY;
        private TrackBar defaultTrackBarY;
        public Canvas.Canvas canvas;

        #region Public property
        public static void ERROR(string msgTitle, string msgText)
        {
        }
        public static void ERROR(string msg)
        {
        }
        /// <summary>
        /// Switching mode reloads the track bar's range, steps and Value from the linear* or log*
        /// fields, so the zoom returns to that mode's stored value (with the defaults, Value 1 in
        /// linear mode, the full view); the windows and sections are then rebuilt.
        /// </summary>
        public bool LinearZoomX
        {
            get { return linearZoomX; }
            set
            {
                linearZoomX = value;
                if (trackBarX != null)
                {
                    if (linearZoomX)
                    {
                        trackBarX.Minimum = linearMinimum;
                        trackBarX.Maximum = linearMaximum;
                        trackBarX.TickFrequency = linearTickFrequency;
                        trackBarX.SmallChange = linearSmallChange;
                        trackBarX.LargeChange = linearLargeChange;
                        trackBarX.Value = linearValue;

                    }
                    else
                    {
                        // Log mode uses ten track bar steps per decade: LogZoomRangeX 3 gives
                        // Maximum 30, so the window can shrink to 10^-3 of the range. A negative
                        // range leaves the previous Maximum.
                        if (LogZoomRangeX >= 0)
                        {
                            trackBarX.Maximum = (LogZoomRangeX * 10);
                        }
                        trackBarX.Minimum = logTrackMinimum;
                        trackBarX.TickFrequency = logTickFrequency;
                        trackBarX.SmallChange = logSmallChange;
                        trackBarX.LargeChange = logLargeChange;
                        trackBarX.Value = Math.Min(logTrackValue, 1000000);
                    }
                }

                UpdateControls();
                UpdateImageSections();
            }
        }
        public bool LinearZoomY
        {
            get { return linearZoomY; }
            set
            {
                linearZoomY = value;
                if (trackBarY != null)
                {
                    if (linearZoomY)
                    {
                        trackBarY.Minimum = linearMinimum;
                        trackBarY.Maximum = linearMaximum;
                        trackBarY.TickFrequency = linearTickFrequency;
                        trackBarY.SmallChange = linearSmallChange;
                        trackBarY.LargeChange = linearLargeChange;
                        trackBarY.Value = linearValue;
                    }
                    else
                    {
                        if (LogZoomRangeY >= 0)
                        {
                            trackBarY.Maximum = (LogZoomRangeY * 10);
                        }
                        trackBarY.Minimum = logTrackMinimum;
                        trackBarY.TickFrequency = logTickFrequency;
                        trackBarY.SmallChange = logSmallChange;
                        trackBarY.LargeChange = logLargeChange;
                        trackBarY.Value = Math.Min(logTrackValue, 1000000);
                    }
                }

                UpdateControls();
                UpdateImageSections();
            }

        }
        /// <summary>
        /// Number of decades of zoom for log mode. The value is stored in either mode but is
        /// applied at once only while log mode is on, by running the LinearZoomX setter again.
        /// </summary>
        public int LogZoomRangeX
        {
            get { return logRangeX; }
            set
            {
                logRangeX = value;
                if (!LinearZoomX)
                {
                    LinearZoomX = false;
                }
            }
        }
        public int LogZoomRangeY
        {
            get { return logRangeY; }
            set
            {
                logRangeY = value;
                if (!LinearZoomY)
                {
                    LinearZoomY = false;
                }
            }
        }
        /// <summary>
        /// Returns an empty array in place of null, so callers can iterate without a check.
        /// </summary>
        public Canvas.BearPoint[] GetBearPoints()
        {
            Canvas.BearPoint[] bps = canvas.GetBearPoints();
            if (bps != null)
            {
                return bps;
            }
            else
            {
                return new Canvas.BearPoint[0];
            }
        }

        /// <summary>
        /// The list is handed to canvas._f10c_ as is.
        /// </summary>
        public void SetBearPoints(List<Canvas.BearPoint> bearPoints)
        {
            canvas._f10c_(bearPoints);
        }
        /// <summary>
        /// Stores the value and invalidates the control, which queues a repaint.
        /// </summary>
        public uint SpacingX
        {
            get { return spacingX; }
            set
            {
                spacingX = value;
                Invalidate();
            }
        }
        public uint SpacingY
        {

            get { return spacingY; }
            set
            {
                spacingY = value;
                Invalidate();
            }


        }

        public bool CanvasOption
        {
            get { return canvas._f12c_; }
            set { canvas._f12c_ = value; }
        }
        /// <summary>
        /// Fraction of the full data range shown on the X axis, recomputed from the track bar on
        /// each get and cached in zoomFactorX; without a track bar the cached value is returned.
        /// With the 1..1000 bar: Value 1 (the minimum) gives 1, Value 250 gives 0.75, Value 900
        /// gives 0.1.
        /// </summary>
        public double ZoomFactorX
        {
            get
            {
                if (trackBarX != null)
                {
                    if (trackBarX.Value == trackBarX.Minimum)
                    {
                        zoomFactorX = 1;
                    }
                    else
                    {
                        zoomFactorX = 1.0 - ((double)trackBarX.Value / (double)trackBarX.Maximum);
                        // At the top of a linear bar the formula yields 0, an empty window, so the
                        // factor is taken from one step lower and divided by 5: Value 1000 of 1000
                        // gives (1 - 999/1000) / 5 = 0.0002.
                        if (LinearZoomX && zoomFactorX == 0 && trackBarX.Value == trackBarX.Maximum && trackBarX.Value > 1)
                        {
                            //最後10%特殊化，注意最大只能100%
                            zoomFactorX = (1.0 - ((trackBarX.Value - 1.0) / trackBarX.Maximum)) / 5;
                        }
                    }
                }
                return zoomFactorX;
            }
        }
        /// <summary>
        /// Same computation as ZoomFactorX, for the Y track bar.
        /// </summary>
        public double ZoomFactorY
        {
            get
            {
                if (trackBarY != null)
                {
                    if (trackBarY.Value == trackBarY.Minimum)
                    {
                        zoomFactorY = 1;
                    }
                    else
                    {
                        zoomFactorY = 1.0 - ((double)trackBarY.Value / (double)trackBarY.Maximum);
                        if (LinearZoomY && zoomFactorY == 0 && trackBarY.Value == trackBarY.Maximum && trackBarY.Value > 1)
                        {
                            zoomFactorY = (1.0 - ((trackBarY.Value - 1.0) / trackBarY.Maximum)) / 5;
                        }
                    }
                }
                return zoomFactorY;
            }
        }
        /// <summary>
        /// The four Range properties read and write the canvas's full data range, which every
        /// scroll scale maps onto: min and max X as _f11a_ and _f11b_, min and max Y as _f11c_ and
        /// _f11d_.
        /// </summary>
        public double RangeMinX
        {
            get
            {
                return canvas._f11a_;
            }
            set
            {
                canvas._f11a_ = value;
            }
        }
        public double RangeMaxX
        {
            get
            {
                return canvas._f11b_;
            }
            set
            {
                canvas._f11b_ = value;
            }
        }
        public double RangeMinY
        {
            get
            {
                return canvas._f11c_;
            }
            set
            {
                canvas._f11c_ = value;
            }
        }
        public double RangeMaxY
        {
            get
            {
                return canvas._f11d_;
            }
            set
            {
                canvas._f11d_ = value;
            }
        }
        public TrackBar TrackBarX
        {
            get
            {
                return trackBarX;
            }
            set
            {
                // A null value falls back to the built-in bar; UpdateControls then rebuilds the X
                // window for the new bar's Value.
                trackBarX = (value != null ? value : defaultTrackBarX);
                if (trackBarX != null)
                {
                    trackBarX.ValueChanged += TrackBarX_ValueChanged;
                }
                UpdateControls();
            }
        }
        public TrackBar TrackBarY
        {
            get
            {
                return trackBarY;
            }
            set
            {
                trackBarY = (value != null ? value : defaultTrackBarY);
                if (trackBarY != null)
                {
                    // The Y handler is attached to Scroll, which WinForms raises when the user
                    // moves the slider, not when Value is set from code.
                    trackBarY.Scroll += TrackBarY_ValueChanged;
                }
                UpdateControls();
            }
        }

        public HScrollBar HorizontalScrollBar
        {
            get
            {
                return scrollBarX;
            }
            set
            {
                scrollBarX = (value != null ? value : defaultScrollBarX);
                if (scrollBarX != null)
                {
                    try
                    {
                        // A supplied bar receives the built-in bar's scale, steps and position, so
                        // the arithmetic in UpdateControls and UpdateImageSections, which works on
                        // that scale, carries over unchanged.
                        if (scrollBarX != defaultScrollBarX)
                        {
                            scrollBarX.Minimum = defaultScrollBarX.Minimum;
                            scrollBarX.Maximum = defaultScrollBarX.Maximum;
                            scrollBarX.SmallChange = defaultScrollBarX.SmallChange;
                            scrollBarX.LargeChange = defaultScrollBarX.LargeChange;
                            scrollBarX.Value = defaultScrollBarX.Value;
                        }
                        scrollBarX.ValueChanged += ScrollBarX_ValueChanged;
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // Exceptions from these assignments are swallowed, and the flag is cleared
                        // whatever happened.
                        scrollEventIsChanging = false;
                    }
                }
                UpdateControls();
            }
        }
        public VScrollBar VerticalScrollBar
        {
            get
            {
                return scrollBarY;
            }
            set
            {
                scrollBarY = (value != null ? value : defaultScrollBarY);
                if (scrollBarY != null)
                {
                    try
                    {
                        // Raised while the copied settings are written, so ScrollBarY_ValueChanged
                        // ignores the events they cause.
                        scrollEventIsChanging = true;
                        if (scrollBarY != defaultScrollBarY)
                        {
                            scrollBarY.Minimum = defaultScrollBarY.Minimum;
                            scrollBarY.Maximum = defaultScrollBarY.Maximum;
                            scrollBarY.SmallChange = defaultScrollBarY.SmallChange;
                            scrollBarY.LargeChange = defaultScrollBarY.LargeChange;
                            scrollBarY.Value = defaultScrollBarY.Value;
                        }
                        scrollBarY.ValueChanged += ScrollBarY_ValueChanged;
                    }
                    catch
                    {
                    }
                    finally
                    {
                        scrollEventIsChanging = false;
                    }
                }
                UpdateControls();
            }
        }
        #endregion Public property


        /// <summary>
        /// Builds the child controls, reads the DPI factor, and sends the built-in bars through the
        /// public setters so that their handlers are attached and the scroll windows get their
        /// first layout.
        /// </summary>
        public CanvasProvider()
        {
            InitializeComponent();
            // The screen's DPI / 96 (1.0 at 96 DPI, 1.5 at 144 DPI), as the main window measured it at start
            // (Control.DeviceDpi, which gives the same, does not exist under Mono).
            dpi_scale = GalriVia.SharedResources.dpi_scale;
            TrackBarX = defaultTrackBarX;
            TrackBarY = defaultTrackBarY;
            HorizontalScrollBar = defaultScrollBarX;
            VerticalScrollBar = defaultScrollBarY;

            // Rectangle zoom on the canvas leads to SetSection, and the mouse wheel leads to
            // UpdateControls with the mouse point.
            canvas.EventZoomByDrawedRectangle +=
                canvas_EventZoomByDrawedRectangle;
            canvas.EventMouseWheel +=
                new EventHandler<MouseEventArgs>(canvas1_EventMouseWheel);

            // Gives the Y track bar, whose Minimum is 0 after InitializeComponent, the linear
            // settings, so both axes share the 1..1000 scale.
            LinearZoomY = true;

        }

        private void CanvasProvider_Load(object sender, EventArgs e)
        {
            // PanelLeft grows with dpi_scale (100 at 1.0, 125 at 1.5); _f124_ and _f123_ get what
            // remains of the canvas after PanelLeft or PanelTop and a DPI-scaled 20-pixel gap.
            canvas.PanelLeft = 50 + (int)Math.Round(50.0 * dpi_scale);
            canvas._f124_ = canvas.Width - canvas.PanelLeft - (int)Math.Round(20.0 * dpi_scale);
            canvas._f123_ = canvas.Height - canvas.PanelTop - (int)Math.Round(20.0 * dpi_scale);

            UpdateControls();

        }

        /// <summary>
        /// Maps d from the span sectionMin..sectionMax onto 0..scrollSize; cur reduces to d -
        /// sectionMin. Example: span 10..30, d 15, scrollSize 1000 gives 250. A zero-width span
        /// gives 0, and a d outside the span gives a result outside 0..scrollSize.
        /// </summary>
        public double ScaleToScroll(double d, double sectionMin, double sectionMax, int scrollSize)
        {
            double value = 0;
            double total = sectionMax - sectionMin;
            double cur = total - (sectionMax - d);
            if (total != 0)
            {
                value = scrollSize * cur / total;
            }

            return value;
        }

        /// <summary>
        /// Full refresh: zoom and scroll windows are recomputed, and the point kept in place is
        /// chosen from the current section.
        /// </summary>
        private void UpdateControls()
        {
            UpdateControls(true, null);
        }
        //isChange zomm track bar  &  scroll bar
        public void UpdateControls(bool handleZoom, PointD pntD)
        {
            // With handleZoom set, each axis's window length is derived from its track bar, the
            // start is shifted so that pntD (or a point taken from the current section) stays
            // where it is on screen, and Value, LargeChange and SmallChange are written; with
            // handleZoom false the bars keep their values. In both cases the sections, each bar's
            // Enabled state and the visibility of the built-in bars are refreshed afterwards.
            // Exceptions are caught and passed to ERROR.
            int min = 0;
            int total = 0;
            double num4 = 0;
            double realStart = 0;
            double min0 = 0;
            double value = 0;
            double left = 0;
            double center = 0;
            double right = 0;
            try
            {
                if (handleZoom)
                {
                    if (scrollBarX != null)
                    {
                        min = scrollBarX.Minimum;
                        // The count includes both ends (0..1,000,000,000 gives 1,000,000,001
                        // positions); the new window length total is this count times the zoom
                        // factor, so factor 0.5 gives about 500,000,000.
                        int barTotalPxWidth = scrollBarX.Maximum - min + 1;
                        double factor = 1;
                        // Linear mode uses ZoomFactorX; log mode takes 10^(-Value/10), so each 10
                        // track bar steps shrink the window tenfold and Value 20 gives 0.01 of the
                        // full width.
                        if (LinearZoomX)
                        {
                            factor = ZoomFactorX;
                        }
                        else
                        {
                            //注意本項的階數
                            factor = Math.Pow(10, (trackBarX.Value / 10.0) * -1);
                        }

                        //依比例轉換 pixel to value
                        total = (int)Math.Round((barTotalPxWidth * factor) + 0);

                        //以下開始調整游標放大的位置
                        num4 = RangeMaxX - RangeMinX;
                        realStart = canvas.SectionMinX - RangeMinX;
                        // value starts as the scroll position of the current left edge: with
                        // RangeMinX 0, RangeMaxX 100 and SectionMinX 20 it is a fifth of
                        // barTotalPxWidth.
                        value = barTotalPxWidth * realStart / num4;

                        //處理：滑入
                        min0 = 0;
                        // Point to keep in place: the mouse position when given, otherwise
                        // SectionMinX when the window lies wholly above zero, SectionMaxX when it
                        // lies wholly below zero, and 0 when it spans zero.
                        if (pntD != null)
                        {
                            min0 = pntD.X;
                        }
                        else if (canvas.SectionMinX > 0)
                        {
                            min0 = canvas.SectionMinX;
                        }
                        else if (canvas.SectionMaxX < 0)
                        {
                            min0 = canvas.SectionMaxX;
                        }

                        // left is where the point sits inside the old window (old LargeChange) and
                        // center where it would sit inside the new one (total); adding the
                        // difference moves the start so the point keeps its place. Example: old
                        // length 1000, new 500, point at 40%: left 400, center 200, so the start
                        // moves right by 200 and the point stays at start + 400.
                        left = ScaleToScroll(min0, canvas.SectionMinX, canvas.SectionMaxX, scrollBarX.LargeChange);
                        center = ScaleToScroll(min0, canvas.SectionMinX, canvas.SectionMaxX, total);
                        value += (left - center);
                        //處理：滑出

                        scrollValueX = Math.Max(scrollBarX.Minimum, Math.Min(scrollBarX.Maximum, (int)Math.Round(value)));
                        // After the first clamp into Minimum..Maximum, ClampScrollValue pulls the
                        // start back so that start plus the new length does not pass Maximum.
                        ClampScrollValue(scrollBarX, scrollValueX, total, out scrollValueX);
                        // LargeChange doubles as the window length read by UpdateImageSections, so
                        // it is kept at least 1; SmallChange is 2% of it but at least 2, e.g.
                        // 10,000,000 for a length of 500,000,000.
                        scrollBarX.LargeChange = Math.Max(total, 1);
                        scrollBarX.SmallChange = Math.Max(2, (scrollBarX.LargeChange * 2) / 100);
                        scrollBarX.Value = scrollValueX;
                    }

                    if (scrollBarY != null)
                    {
                        min = scrollBarY.Minimum;
                        // The Y scale uses Maximum - Minimum without the +1 of the X side,
                        // matching the Y part of UpdateImageSections.
                        int numY = scrollBarY.Maximum - min;
                        double factor = 1;
                        if (LinearZoomY)
                        {
                            factor = ZoomFactorY;
                        }
                        else
                        {
                            //注意本項的階數 10
                            factor = Math.Pow(10, (trackBarY.Value / 10.0) * -1);
                        }

                        total = (int)Math.Round((numY * factor) + 0);

                        num4 = RangeMaxY - RangeMinY;
                        realStart = canvas.SectionMinY - RangeMinY;
                        value = numY * realStart / num4;
                        // The bottom edge's offset is flipped because the Y bar counts its window
                        // from the upper end of the data: with Maximum 1,000,000,000, offset 0 and
                        // total 250,000,000 the Value is 750,000,000, the thumb's lowest position.
                        value = scrollBarY.Maximum - value - total;

                        //處理：滑入
                        min0 = 0;
                        if (pntD != null)
                        {
                            min0 = pntD.Y;
                        }
                        else if (canvas.SectionMinY > 0)
                        {
                            min0 = canvas.SectionMinY;
                        }
                        else if (canvas.SectionMaxY < 0)
                        {
                            min0 = canvas.SectionMaxY;
                        }

                        left = ScaleToScroll(min0, canvas.SectionMinY, canvas.SectionMaxY, scrollBarY.LargeChange);
                        center = ScaleToScroll(min0, canvas.SectionMinY, canvas.SectionMaxY, total);
                        // The shift is subtracted because the Y scroll value runs against the data
                        // axis.
                        value -= (left - center);
                        //處理：滑出

                        scrollValueY = Math.Max(scrollBarY.Minimum, Math.Min(scrollBarY.Maximum, (int)Math.Round(value)));
                        ClampScrollValue(scrollBarY, scrollValueY, total, out scrollValueY);
                        scrollBarY.LargeChange = Math.Max(total, 1);
                        scrollBarY.SmallChange = Math.Max(2, (scrollBarY.LargeChange * 2) / 100);
                        scrollBarY.Value = scrollValueY;//下(+)上(-)封底
                    }
                }
                //以下以上述 zoom 計算結果為基礎

                //在捲動關聯區計算截面上極限值
                UpdateImageSections();

                if (scrollBarX != null)
                {
                    // A window that covers the whole scale leaves nothing to scroll, so the bar is
                    // disabled.
                    scrollBarX.Enabled = (scrollBarX.LargeChange < scrollBarX.Maximum);
                }

                if (scrollBarY != null)
                {
                    scrollBarY.Enabled = (scrollBarY.LargeChange < scrollBarY.Maximum);
                }

                // Built-in bars are shown only while they are the ones in use, so a supplied bar
                // replaces them on screen.
                defaultScrollBarX.Visible = (scrollBarX == defaultScrollBarX);
                defaultScrollBarY.Visible = (scrollBarY == defaultScrollBarY);
                defaultTrackBarX.Visible = (trackBarX == defaultTrackBarX);
                defaultTrackBarY.Visible = (trackBarY == defaultTrackBarY);

            }
            catch (Exception exception)
            {
                ERROR("UpdateControls", exception.Message);
            }
        }
        /// <summary>
        /// Turns each scroll bar's Value and LargeChange into the canvas's visible section in data
        /// units, leaving the zoom alone. For X, start = RangeMinX + range·Value/scrollRange and
        /// length = range·LargeChange/scrollRange; with range 0..100, about 1e9 positions, Value
        /// 5e8 and LargeChange 2.5e8 the section is 50..75.
        /// </summary>
        public void UpdateImageSections()
        {
            double ratio = 0;
            double d = 0;
            double sectionLength = 0;
            double sectionStart = 0;
            int scrollRange = 0;
            int scrollLength = 0;
            try
            {
                if (scrollBarX != null)
                {
                    scrollRange = scrollBarX.Maximum - scrollBarX.Minimum;
                    scrollRange++;
                    scrollLength = scrollBarX.LargeChange;
                    if (scrollRange != 0)
                    {
                        ratio = (double)scrollLength / (double)scrollRange;
                        d = (double)scrollBarX.Value / (double)scrollRange;
                    }
                    double range = RangeMaxX - RangeMinX;
                    sectionLength = range * ratio;
                    sectionStart = range * d;
                    sectionStart = RangeMinX + sectionStart;


                    canvas.SectionMinX = sectionStart;
                    canvas.SectionMaxX = sectionStart + sectionLength;


                }

                if (scrollBarY != null)
                {
                    scrollRange = scrollBarY.Maximum - scrollBarY.Minimum;
                    scrollLength = scrollBarY.LargeChange;
                    if (scrollRange != 0)
                    {
                        ratio = (double)scrollLength / (double)scrollRange;
                        // The Y offset counts from the upper end: Value 0 with LargeChange 2.5e8
                        // on a 0..1e9 bar gives d = 0.75, so the window is the top quarter of the
                        // range, e.g. 75..100 of 0..100.
                        d = (double)(scrollBarY.Maximum - scrollLength - scrollBarY.Value) / (double)scrollRange;
                    }

                    double range = RangeMaxY - RangeMinY;
                    sectionLength = range * ratio;
                    sectionStart = range * d;
                    sectionStart = RangeMinY + sectionStart;

                    canvas.SectionMinY = sectionStart;
                    canvas.SectionMaxY = sectionStart + sectionLength;
                }
            }
            catch (Exception exception)
            {
                ERROR("UpdateImageSections", exception.Message);
            }
        }
        /// <summary>
        /// move and size, passive <----<---<--< move
        /// </summary>
        /// <param name="xStartReal"></param>
        /// <param name="xEndReal"></param>
        /// <param name="yStartReal"></param>
        /// <param name="yEndReal"></param>
        public void SetSection(double xStartReal, double xEndReal, double yStartReal, double yEndReal)
        {
            // Each axis gets a scroll position and length on the bar's scale, a track bar value
            // that reproduces that length, and clamped bar values. Both flags are raised first so
            // the ValueChanged events these writes cause are ignored; the finally block lowers
            // them and calls UpdateControls(false, ...), so the canvas section is read back from
            // the bars without the zoom being derived again.
            try
            {
                zoomFactorIsInit = true;
                scrollEventIsChanging = true;

                double realRange = 0;
                double realRangPartX = 0;
                double realRangPartY = 0;
                double maxRangeX = 0;
                int scrollValue = 0;
                int scrollLength = 0;

                if (scrollBarX != null)
                {
                    realRange = RangeMaxX - RangeMinX;
                    maxRangeX = scrollBarX.Maximum - scrollBarX.Minimum;
                    maxRangeX++;

                    realRangPartX = xStartReal - RangeMinX;
                    realRangPartY = xEndReal - RangeMinX;

                    // Example: range 0..100 on 1,000,000,001 positions and a section 20..45 give
                    // scroll_pos about 200,000,000 and scroll_length about 250,000,000.
                    double scroll_pos = maxRangeX * realRangPartX / realRange;
                    double scroll_length = maxRangeX * realRangPartY / realRange - scroll_pos;

                    //track_bar_value
                    if (trackBarX != null)
                    {
                        double val;
                        if (LinearZoomX)
                        {
                            // Inverse of ZoomFactorX: fraction 0.25 with Maximum 1000 gives (1 -
                            // 0.25)·1000 = 750, and ZoomFactorX then reads 1 - 750/1000 = 0.25
                            // back.
                            val = -1.0 * (((scroll_length / maxRangeX) - 1.0) * trackBarX.Maximum);
                        }
                        else
                        {
                            // Inverse of the log factor 10^(-Value/10): fraction 0.01 gives
                            // round(log10(100)·10) = 20.
                            val = Math.Round(Math.Log10(maxRangeX / scroll_length) * 10);
                        }

                        // The cast truncates, and the clamp keeps the result inside the bar, so a
                        // section wider than the full range or narrower than the smallest step is
                        // shown at the nearest reachable zoom.
                        int val2 = Math.Max(trackBarX.Minimum, Math.Min(trackBarX.Maximum, (int)val));
                        trackBarX.Value = val2;
                    }


                    scrollValue = (int)Math.Round(scroll_pos);
                    scrollLength = (int)Math.Round(scroll_length);
                    // ClampScrollValue fits start plus length under Maximum before the values
                    // reach the bar.
                    ClampScrollValue(scrollBarX, scrollValue, scrollLength, out scrollValue);
                    scrollBarX.Value = scrollValue;
                    scrollBarX.LargeChange = Math.Max(scrollLength, 1);
                    scrollBarX.SmallChange = Math.Max(2, (scrollBarX.LargeChange * 2) / 100);

                }

                if (scrollBarY != null)
                {
                    realRange = RangeMaxY - RangeMinY;

                    maxRangeX = scrollBarY.Maximum - scrollBarY.Minimum;
                    maxRangeX++;
                    realRangPartX = yStartReal - RangeMinY;
                    realRangPartY = yEndReal - RangeMinY;

                    double scroll_pos = maxRangeX * realRangPartX / realRange;
                    double scroll_length = maxRangeX * realRangPartY / realRange - scroll_pos;
                    // Flips to the Y bar's top-down count, as in UpdateControls: Maximum - start -
                    // length.
                    scroll_pos = scrollBarY.Maximum - scroll_pos - scroll_length;

                    //track_bar_value
                    if (trackBarY != null)
                    {
                        double val;
                        if (LinearZoomY)
                        {
                            val = -1.0 * (((scroll_length / maxRangeX) - 1.0) * trackBarY.Maximum);
                        }
                        else
                        {
                            val = Math.Round(Math.Log10(maxRangeX / scroll_length) * 10);
                        }

                        int val2 = Math.Max(trackBarY.Minimum, Math.Min(trackBarY.Maximum, (int)val));
                        trackBarY.Value = val2;
                    }

                    scrollValue = (int)Math.Round(scroll_pos);
                    scrollLength = (int)Math.Round(scroll_length);
                    ClampScrollValue(scrollBarY, scrollValue, scrollLength, out scrollValue);
                    scrollBarY.Value = scrollValue;
                    scrollBarY.LargeChange = Math.Max(scrollLength, 1);
                    scrollBarY.SmallChange = Math.Max(2, (scrollBarY.LargeChange * 2) / 100);
                }
            }
            catch (Exception exception)
            {
                ERROR("SetSection", exception.Message);
            }
            finally
            {
                zoomFactorIsInit = false;
                scrollEventIsChanging = false;
                UpdateControls(false, null);
            }
        }

        /// <summary>
        /// Fits a window of length scrollBarLengthNew onto the bar: the start is first pulled back
        /// so the window ends at Maximum, then raised to Minimum, so Minimum wins when the length
        /// exceeds the whole scale. Example: Maximum 1000, start 900, length 200 gives 800. With a
        /// null bar the value passes through unchanged.
        /// </summary>
        private void ClampScrollValue(ScrollBar scrBar, int scrollBarValueNew, int scrollBarLengthNew, out int scrollBarValueOutNew)
        {
            scrollBarValueOutNew = scrollBarValueNew;
            if (scrBar != null)
            {
                if ((scrollBarValueOutNew + scrollBarLengthNew) > scrBar.Maximum)
                {
                    scrollBarValueOutNew = scrBar.Maximum - scrollBarLengthNew;
                }
                if (scrollBarValueOutNew < scrBar.Minimum)
                {
                    scrollBarValueOutNew = scrBar.Minimum;
                }
            }
        }
        #region track bar - zoom factor

        /// <summary>
        /// Runs for track bar moves not made by this code; it caches the new factor and calls
        /// UpdateControls without a point, so the point kept in place is chosen from the current
        /// section.
        /// </summary>
        private void TrackBarX_ValueChanged(object sender, EventArgs e)
        {
            if (zoomFactorIsInit)
            {
                return;
            }

            //track_bar_value
            if (trackBarX.Value == trackBarX.Minimum)
            {
                zoomFactorX = 1;
            }
            else
            {
                zoomFactorX = 1.0 - ((double)trackBarX.Value / (double)trackBarX.Maximum);
            }
            UpdateControls();
        }
        private void TrackBarY_ValueChanged(object sender, EventArgs e)
        {
            if (zoomFactorIsInit)
            {
                return;
            }
            if (trackBarY.Value == trackBarY.Minimum)
            {
                zoomFactorY = 1;
            }
            else
            {
                zoomFactorY = 1.0 - ((double)trackBarY.Value / (double)trackBarY.Maximum);
            }

            UpdateControls();

        }
        #endregion
        #region scroll bar - move factor
        /// <summary>
        /// Panning only: the window length is unchanged, so only the sections are recomputed from
        /// the new Value.
        /// </summary>
        private void ScrollBarX_ValueChanged(object sender, EventArgs e)
        {
            if (scrollEventIsChanging)
            {
                return;
            }
            if (scrollBarX != null)
            {
                scrollValueX = scrollBarX.Value;
            }

            UpdateImageSections();
        }
        private void ScrollBarY_ValueChanged(object sender, EventArgs e)
        {
            if (scrollEventIsChanging)
            {
                return;
            }

            if (scrollBarY != null)
            {
                scrollValueY = scrollBarY.Value;
            }

            UpdateImageSections();

        }
        #endregion

        /// <summary>
        /// A click on the control's own surface, outside its child controls, clears the canvas
        /// selection.
        /// </summary>
        private void CanvasProvider_MouseClick(object sender, MouseEventArgs e)
        {
            canvas.ClearSelection();
        }

        /// <summary>
        /// Zooms both axes together about the mouse position while Canvas.Canvas.IsKeyPressed
        /// reports the Control key; other wheel events are ignored.
        /// </summary>
        private void canvas1_EventMouseWheel(object sender, MouseEventArgs e)
        {
            //CHK CTRL
            if (!Canvas.Canvas.IsKeyPressed(Keys.ControlKey))
            {
                return;
            }
            try
            {
                int mouseX = e.X;
                int mouseY = e.Y;
                // The mouse position is converted to data units, the Y value passing through
                // InvertY first; as pntD it lets UpdateControls keep this point under the cursor.
                double realX = canvas.DisplayToRealX(mouseX);
                double realY = canvas.DisplayToRealY(canvas.InvertY(mouseY));
                PointD pnt = new PointD(realX, realY);//display id focus point of mouse
                //try set values of zoom
                int trackBarTempValue = 0;
                int trackBarTempValue2 = 0;

                // Step per notch: 5 of 1000 in linear mode and 1 in log mode, where one step
                // scales the window by 10^0.1, about 1.26.
                int mouseStep = LinearZoomX ? 5 : 1;
                int mouseStep2 = LinearZoomY ? 5 : 1;

                // Raised so the track bar ValueChanged handlers do not run their own
                // UpdateControls without the mouse point; the finally block lowers it.
                zoomFactorIsInit = true;
                if (trackBarX != null && trackBarY != null)
                {
                    trackBarTempValue = trackBarX.Value;
                    trackBarTempValue2 = trackBarY.Value;
                    // A positive Delta raises the values and so narrows the window; no step is
                    // taken once a bar is at its end, and the clamp below pulls back a step that
                    // overshoots.
                    if (e.Delta > 0)
                    {
                        if (trackBarTempValue < trackBarX.Maximum)
                        {
                            trackBarTempValue += mouseStep;
                        }

                        if (trackBarTempValue2 < trackBarY.Maximum)
                        {
                            trackBarTempValue2 += mouseStep2;
                        }
                    }
                    else
                    {
                        if (trackBarTempValue > trackBarX.Minimum)
                        {
                            trackBarTempValue -= mouseStep;
                        }

                        if (trackBarTempValue2 > trackBarY.Minimum)
                        {
                            trackBarTempValue2 -= mouseStep2;
                        }
                    }

                    // The track bars change only when both exist; UpdateControls(true, pnt) then
                    // rebuilds the scroll windows around the mouse point in either case.
                    trackBarX.Value = Math.Max(Math.Min(trackBarTempValue, trackBarX.Maximum), trackBarX.Minimum);
                    trackBarY.Value = Math.Max(Math.Min(trackBarTempValue2, trackBarY.Maximum), trackBarY.Minimum);
                }

                //try resize image
                UpdateControls(true, pnt);

            }
            catch (Exception exx)
            {
                ERROR("canvas1_EventMouseWheel", exx.Message);
            }
            finally
            {
                zoomFactorIsInit = false;
            }
        }
        //genarate custom image - zoom in
        private void canvas_EventZoomByDrawedRectangle(object sender, Canvas.Canvas.OnUserZoomedByDrawingSquare e)
        {
            try
            {
                zoomFactorIsInit = true;
                // Applies the rectangle dragged on the canvas as the new section; SetSection
                // lowers zoomFactorIsInit in its own finally block, and this handler lowers it
                // again and refreshes the controls.
                SetSection(e.NewSectionXMin, e.NewSectionXMax, e.NewSectionYMin, e.NewSectionYMax);
            }
            catch (Exception ex)
            {
                ERROR("EventZoomByDrawedRectangle", ex.Message);
            }
            finally
            {
                zoomFactorIsInit = false;
                UpdateControls(false, null);
            }

        }
        public void ResetCanvas()
        {
            canvas.Destructor();
        }
        public void RefreshCanvas()
        {
            canvas.RefreshPanel();
        }

        /// <summary>
        /// Lays out the canvas and the bars: the canvas takes the control's size less the margins
        /// and the thickness of each bar present, the X bars stack beneath it (scroll bar, then
        /// track bar) and the Y bars sit to its right in the same order.
        /// </summary>
        private void CanvasProvider_Resize(object sender, EventArgs e)
        {
            int num = Height - 2 * Margin.Bottom;
            int num2 = Width - 2 * Margin.Right;
            if (scrollBarX != null)
            {
                num -= scrollBarX.Height + Margin.Bottom;
            }

            if (trackBarX != null)
            {
                num -= trackBarX.Height + Margin.Bottom;
            }

            if (scrollBarY != null)
            {
                num2 -= scrollBarY.Width + Margin.Right;
            }

            if (trackBarY != null)
            {
                num2 -= trackBarY.Width + Margin.Right;
            }

            canvas.Width = num2;
            canvas.Height = num;

            // Recomputed on every size change so the panel measures follow the new canvas size; at
            // dpi_scale 1 and canvas width 445, PanelLeft is 100 and _f124_ is 445 - 100 - 20 =
            // 325.
            canvas.PanelLeft = 50 + (int)Math.Round(50.0 * dpi_scale);
            canvas._f124_ = canvas.Width - canvas.PanelLeft - (int)Math.Round(20.0 * dpi_scale);
            canvas._f123_ = canvas.Height - canvas.PanelTop - (int)Math.Round(20.0 * dpi_scale);

            if (scrollBarX != null)
            {
                // The X bars start at PanelLeft and span _f124_, and the Y bars start at PanelTop and
                // span _f123_, so they line up with the same pixels inside the canvas.
                scrollBarX.Left = canvas.Left + canvas.PanelLeft;
                scrollBarX.Width = canvas._f124_;
                scrollBarX.Top = canvas.Bottom + Margin.Bottom;
            }

            if (trackBarX != null)
            {
                trackBarX.Left = canvas.Left + canvas.PanelLeft;
                trackBarX.Width = canvas._f124_;
                if (scrollBarX != null)
                {
                    trackBarX.Top = scrollBarX.Bottom + Margin.Bottom;
                }
                else
                {
                    trackBarX.Top = canvas.Bottom + Margin.Bottom;
                }
            }

            if (scrollBarY != null)
            {
                scrollBarY.Top = canvas.Top + canvas.PanelTop;
                scrollBarY.Height = canvas._f123_;
                scrollBarY.Left = canvas.Right + Margin.Right;
            }

            if (trackBarY != null)
            {
                trackBarY.Top = canvas.Top + canvas.PanelTop;
                trackBarY.Height = canvas._f123_;
                if (scrollBarY != null)
                {
                    trackBarY.Left = scrollBarY.Right + Margin.Right;
                }
                else
                {
                    trackBarY.Left = canvas.Right + Margin.Right;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the built-in bars and the canvas with their starting settings. The scroll bars
        /// run 0..1,000,000,000, which gives window starts and lengths a fine resolution; the X
        /// track bar runs 1..1000, while the Y one starts at 0..1000 until the constructor switches
        /// it to linear mode. The canvas's range and section values all start at 0.
        /// </summary>
        private void InitializeComponent()
        {
            defaultTrackBarX = new TrackBar();
            defaultScrollBarX = new HScrollBar();
            defaultScrollBarY = new VScrollBar();
            defaultTrackBarY = new TrackBar();
            canvas = new Canvas.Canvas();
            ((ISupportInitialize)defaultTrackBarX).BeginInit();
            ((ISupportInitialize)defaultTrackBarY).BeginInit();
            SuspendLayout();
            // defaultTrackBarX
            defaultTrackBarX.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            defaultTrackBarX.AutoSize = false;
            defaultTrackBarX.LargeChange = 1;
            defaultTrackBarX.Location = new Point(49, 186);
            defaultTrackBarX.Maximum = 1000;
            defaultTrackBarX.Minimum = 1;
            defaultTrackBarX.Name = "defaultTrackBarX";
            defaultTrackBarX.Size = new Size(383, 20);
            defaultTrackBarX.TabIndex = 1;
            defaultTrackBarX.TickFrequency = 10;
            defaultTrackBarX.Value = 1;
            defaultTrackBarX.ValueChanged += new EventHandler(TrackBarX_ValueChanged);
            // defaultScrollBarX
            defaultScrollBarX.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            defaultScrollBarX.Location = new Point(49, 166);
            defaultScrollBarX.Maximum = 1000000000;
            defaultScrollBarX.Name = "defaultScrollBarX";
            defaultScrollBarX.RightToLeft = RightToLeft.No;
            defaultScrollBarX.Size = new Size(383, 17);
            defaultScrollBarX.SmallChange = 2;
            defaultScrollBarX.TabIndex = 2;
            // defaultScrollBarY
            defaultScrollBarY.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            defaultScrollBarY.Location = new Point(448, 12);
            defaultScrollBarY.Maximum = 1000000000;
            defaultScrollBarY.Name = "defaultScrollBarY";
            defaultScrollBarY.Size = new Size(17, 127);
            defaultScrollBarY.SmallChange = 2;
            defaultScrollBarY.TabIndex = 5;
            // defaultTrackBarY
            defaultTrackBarY.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            defaultTrackBarY.AutoSize = false;
            defaultTrackBarY.LargeChange = 1;
            defaultTrackBarY.Location = new Point(468, 12);
            defaultTrackBarY.Maximum = 1000;
            defaultTrackBarY.Name = "defaultTrackBarY";
            defaultTrackBarY.Orientation = Orientation.Vertical;
            defaultTrackBarY.Size = new Size(20, 127);
            defaultTrackBarY.TabIndex = 6;
            defaultTrackBarY.TickFrequency = 10;
            defaultTrackBarY.ValueChanged += new EventHandler(TrackBarY_ValueChanged);
            // canvas
            canvas.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            canvas.xName = null;
            canvas.yName = null;
            canvas.LabelColor = Color.Black;
            canvas.BackColor = SystemColors.Control;
            canvas.BearPointBorderColor = Color.FromArgb(132, 172, 221);
            canvas.MarkerSizeNormal = 3;
            canvas.BearPointFixedBorderColor = Color.Black;
            canvas.HitRadius = 6;
            canvas.MarkerSize = 5;
            canvas.BearPointSelectedBorderColor = Color.FromArgb(132, 172, 221);
            canvas.MarkerSizeSelected = 5;
            canvas.BorderColor = Color.Gray;
            canvas.BorderVisible = true;
            canvas.BorderWidth = 2;
            canvas.LineSelectionBrush = null;
            canvas.SelectionRectangleBorderColor = Color.FromArgb(51, 153, 255);
            canvas.LineSelectionColor = Color.Blue;
            canvas.panelColor = Color.White;
            canvas.xLableFont = new Font("Microsoft Sans Serif", 8f);
            canvas.yLableFont = new Font("Microsoft Sans Serif", 10f);
            canvas.axisNameFont = new Font("Microsoft Sans Serif", 12f);
            canvas.PenLimit2Color = Color.Blue;
            canvas.PenLimit2Width = 1;
            canvas.MultiSelectKey1 = Keys.ControlKey;
            canvas.MultiSelectKey2 = Keys.ControlKey;
            canvas.Location = new Point(0, 3);
            canvas.Name = "canvas";
            canvas.panelBackColor = Color.Gainsboro;
            canvas._f123_ = 130;
            canvas.PanelLeft = 50;
            canvas.PanelTop = 10;
            canvas._f124_ = 385;
            canvas.GridColor = Color.LightGray;
            canvas.GridWidth = 1;
            canvas.GridXVisible = true;
            canvas.GridYVisible = true;
            canvas.SelectionRectangleColor = Color.FromArgb(51, 153, 255);
            canvas.MinDragDistanceX = 4;
            canvas.MinDragDistanceY = 4;
            canvas.SectionMaxX = 0;
            canvas.SectionMaxY = 0;
            canvas.SectionMinX = 0;
            canvas.SectionMinY = 0;
            canvas.SelectionRectangleWidth = 2;
            canvas.Size = new Size(445, 160);
            canvas.TabIndex = 10;
            canvas.dispStepMax = 80;
            canvas.dispStepMin = 30;
            canvas._f11b_ = 0;
            canvas._f11a_ = 0;
            canvas.XLabelsVisible = true;
            canvas.dispStepMaxY = 40;
            canvas.dispStepMinY = 13;
            canvas._f11d_ = 0;
            canvas._f11c_ = 0;
            canvas.YLabelsVisible = true;
            canvas._f12c_ = false;
            canvas.LineSelectionWidth = 2;
            // CanvasProvider
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(defaultTrackBarY);
            Controls.Add(defaultScrollBarY);
            Controls.Add(defaultScrollBarX);
            Controls.Add(defaultTrackBarX);
            Controls.Add(canvas);
            Name = "CanvasProvider";
            Size = new Size(491, 209);
            Load += new EventHandler(CanvasProvider_Load);
            MouseClick += new MouseEventHandler(CanvasProvider_MouseClick);
            Resize += new EventHandler(CanvasProvider_Resize);
            ((ISupportInitialize)defaultTrackBarX).EndInit();
            ((ISupportInitialize)defaultTrackBarY).EndInit();
            ResumeLayout(false);
        }
    }
}
