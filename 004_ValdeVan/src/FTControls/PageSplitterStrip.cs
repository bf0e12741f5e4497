/*
 * Draws and edits a strip of stops for a PageSplitter. The splitter holds the stop positions,
 * zoom, offset, labels and the plus, minus and source buttons; the strip holds only drag state and
 * its shade colors. A stop becomes a screen coordinate along the splitter's axis as (stop +
 * Offset) * Zoom. OnMouseDown picks what to drag and clones Stops into _dragStops. OnMouseMove
 * reshapes that copy through MoveStop and redraws it through RebuildPrimitives, and OnMouseUp
 * writes the copy back to Stops and calls StopChangedCallback. Escape, or a release less than 1.5
 * pixels from the start, drops the copy and leaves Stops unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using FTools;
using System.Drawing.Drawing2D;

namespace FTControls
{
    public class PageSplitterStrip : GraphicObject
    {
        /// <summary>
        /// Creates a PageSplitterStrip object.
        /// </summary>
        /// <param name="splitter">The PageSplitter splitter.</param>
        public PageSplitterStrip(PageSplitter splitter)
        {
            _splitter = splitter;
            // The four shades are built by adding fixed offsets to ControlDark. If any channel
            // plus its offset would pass 255, all three channels are first scaled down by the same
            // factor k, which keeps the hue. For white (255,255,255), k = 255/309 ≈ 0.825, so each
            // channel becomes 210. The caps then lower this to 201, 201 and 203, which gives a
            // light shade of (255,255,255).
            int r = SystemColors.ControlDark.R, g = SystemColors.ControlDark.G, b = SystemColors.ControlDark.B;
            double k = 255.0 / (r + 54);
            k = Math.Min(k, 255.0 / (g + 54));
            k = Math.Min(k, 255.0 / (b + 52));
            if (k < 1.0)
            {
                r = (int)(k * r);
                g = (int)(k * g);
                b = (int)(k * b);
            }
            // These caps hold r+54, g+54 and b+52 at or below 255 even after the integer
            // truncation, so every Color.FromArgb call below stays in range.
            r = Math.Min(201, r);
            g = Math.Min(201, g);
            b = Math.Min(203, b);
            _shadeLight = Color.FromArgb(r + 54, g + 54, b + 52);
            _shadeMiddle = Color.FromArgb(r + 42, g + 42, b + 51);
            _shadeDark = Color.FromArgb(r + 31, g + 31, b + 31);
            _separatorColor = Color.FromArgb(r + 27, g + 29, b + 25);
        }

        /// <summary>
        /// These colors are set only in the constructor, so a later change to the system colors
        /// does not reach them.
        /// </summary>
        private Color _shadeLight, _shadeMiddle, _shadeDark, _separatorColor;

        /// <summary>
        /// Passes straight through to the splitter, so the strip keeps no copy of this flag. When
        /// set, a press between the first and last stop drags all stops together (drag index -1).
        /// </summary>
        public bool _f2b52_
        {
            get
            {
                return _splitter._f2b52_;
            }
            set
            {
                _splitter._f2b52_ = value;
            }
        }

        /// <summary>
        /// Passes straight through to the splitter. When set, the first and last stops and the
        /// handle past the buttons can be dragged. It also turns off the clamping that keeps
        /// dragged stops 8 units inside the end stops.
        /// </summary>
        public bool _f2b54_
        {
            get
            {
                return _splitter._f2b54_;
            }
            set
            {
                _splitter._f2b54_ = value;
            }
        }

        /// <summary>
        /// Another name for _f2b52_.
        /// </summary>
        public bool AdjustStopsOnPageSource { get { return _f2b52_; } set { _f2b52_ = value; } }

        /// <summary>
        /// Another name for _f2b54_.
        /// </summary>
        public bool RedrawOnPageSource { get { return _f2b54_; } set { _f2b54_ = value; } }

        /// <summary>
        /// Tells the strip that the splitter's stops or texts changed.
        /// </summary>
        public void ComponentsChanged()
        {
            // Draws _dragStops when a drag is in progress, and the splitter's Stops otherwise.
            RebuildPrimitives();
        }

        public PageSplitter Splitter
        {
            get
            {
                return _splitter;
            }
        }

        /// <summary>
        /// Moves the stop at the given index (all stops for a negative index) to the given position.
        /// Returns false when the position had to be limited.
        /// </summary>
        public bool MoveStop(int index, double position)
        {
            // _dragStops must already be allocated at least as long as Stops; OnMouseDown and
            // OnMouseUp clone it before calling here. Only _dragStops is written; Stops is left
            // alone.
            double[] t = _splitter.Stops;
            bool b = true;
            int j = t.Length - 1;
            // A negative index shifts every stop by position, which is an offset here and not a
            // target. The shift is limited so the first stop does not go below 0. For stops
            // [10,50,90] and position -15, the offset becomes -10, giving [0,40,80] and a return
            // of false.
            if (index < 0)
            {
                if (t[0] + position < 0.0)
                {
                    b = false;
                    position = -t[0];
                }
                for (int i = 0; i <= j; i++)
                {
                    _dragStops[i] = t[i] + position;
                }
                return b;
            }
            // The index one past the last stop is the handle past the buttons. Callers pass it as
            // the last stop plus ButtonsLength() + 8, so taking that amount off turns it into a
            // move of the last stop.
            if (index == t.Length)
            {
                --index;
                position -= ButtonsLength() + 8;
            }
            // Moving the first stop keeps the last stop fixed and rescales each gap by (last -
            // position) / (last - first), with no gap below MinStopDistance. The stops are then
            // rebuilt as running sums from the new first stop. For [10,50,90] and position 30, the
            // ratio is 0.75, the gaps become 30 and 30, and the result is [30,60,90].
            if (index == 0)
            {
                if (position < 0.0)
                {
                    b = false;
                    position = 0;
                }
                double ratio = (t[j] - position) / (t[j] - t[0]);
                for (int i = j; i > 0; --i)
                {
                    _dragStops[i] = ratio * (t[i] - t[i - 1]);
                    if (_dragStops[i] < MinStopDistance)
                    {
                        _dragStops[i] = MinStopDistance;
                    }
                }
                _dragStops[0] = position;
                for (int i = 1; i <= j; ++i)
                {
                    _dragStops[i] += _dragStops[i - 1];
                }
            }
            else if (index == j)
            {
                t.CopyTo(_dragStops, 0);
                double ratio = (position - t[0]) / (t[j] - t[0]);
                for (int i = j; i > 0; --i)
                {
                    _dragStops[i] = ratio * (t[i] - t[i - 1]);
                    if (_dragStops[i] < MinStopDistance)
                    {
                        _dragStops[i] = MinStopDistance;
                    }
                }
                if (position < t[0] + (j) * MinStopDistance)
                {
                    _dragStops[0] = position - (j) * MinStopDistance;
                    if (_dragStops[0] < 0.0)
                    {
                        b = false;
                        _dragStops[0] = 0.0;
                    }
                }
                for (int i = 1; i <= j; ++i)
                {
                    _dragStops[i] += _dragStops[i - 1];
                }
            }
            else
            {
                // Moving an inner stop first pushes earlier stops down to keep MinStopDistance
                // before it, then limits the first stop to 0. Last, it pushes later stops up to
                // keep 4 units after each one. For [10,50,90,130], moving index 2 to 52 pulls stop
                // 1 to 48, giving [10,48,52,130].
                t.CopyTo(_dragStops, 0);
                _dragStops[index] = position;
                for (int i = index - 1; i >= 0; --i)
                {
                    if (_dragStops[i] + MinStopDistance > _dragStops[i + 1])
                    {
                        _dragStops[i] = _dragStops[i + 1] - MinStopDistance;
                    }
                }
                if (_dragStops[0] < 0.0)
                {
                    _dragStops[0] = 0.0;
                    b = false;
                }
                for (int i = 1; i <= j; ++i)
                {
                    if (_dragStops[i - 1] + 4 > _dragStops[i])
                    {
                        _dragStops[i] = _dragStops[i - 1] + 4;
                    }
                }
                return b;
            }
            return b;
        }

        /// <summary>
        /// Searches for the stop lying within the tolerance of the given coordinate.
        /// </summary>
        private bool HitTestStop(ref double z, out int i, double tolerance)
        {
            // On a miss, i ends as -1 when there are no stops and as Stops.Length otherwise.
            // Callers must not read it after a false return.
            i = -1;
            var endpoints = _splitter.Stops;
            if (endpoints == null)
                return false;
            double zoom = _splitter.Zoom;
            double offset = _splitter.Offset;
            for (i = 0; i < endpoints.Length; ++i)
            {
                // The first stop whose screen coordinate lies within tolerance wins, and z is
                // snapped to that coordinate.
                var endpoint = (endpoints[i] + offset) * zoom;
                if (Math.Abs(endpoint - z) <= tolerance)
                {
                    z = endpoint;
                    return true;
                }
            }
            return false;
        }

        private const double MinStopDistance = 4.0;
        private PageSplitter _splitter;
        private double[] _dragStops;
        private int _dragIndex = -1;

        /// <summary>
        /// This is the along-axis length of the source panel. The plus and minus buttons are sized
        /// square to the strip's thickness in RebuildPrimitives, and three separator widths are
        /// added. With Height 20 and a separator width of 6, it is 2*20 + 3*6 = 58.
        /// </summary>
        private double ButtonsLength()
        {
            double r = 0;
            if (_splitter.Horizontal)
            {
                r = 2 * Height + 3 * _splitter.toolStripSeparatorSource.Size.Width;
            }
            else
            {
                r = 2 * Width + 3 * _splitter.toolStripSeparatorSource.Size.Height;
            }

            return r;
        }

        public override void RebuildPrimitives()
        {
            _f6703_();
            // During a drag the preview copy is drawn, so the strip follows the mouse before Stops
            // changes.
            var endpoints = _dragStops ?? _splitter.Stops;
            if (endpoints == null)
                return;
            int n = endpoints.Length;
            double zoom = _splitter.Zoom;
            double offset = _splitter.Offset;
            var label = _splitter.StopTexts;
            var labelsFont = _splitter.StopsFontName;
            var labelsFontSize = _splitter.StopsFontSize;
            var labelsFontStyle = _splitter.StopsFontStyle;
            var labelsColor = _splitter.StopsFontColor;
            double a, b;
            if (_splitter.Horizontal)
            {
                a = (endpoints[0] + offset) * zoom;
                b = (endpoints[n - 1] + offset) * zoom;
                // The body spans the first to the last stop's screen coordinate. The three shade
                // lines sit 4, 3 and 2 pixels above the bottom edge.
                _f6705_(a, 0, b - a, Height - 1, DashStyle.Solid, SystemColors.ControlDark, Color.Transparent, 1);
                _f6705_(a + 1, 2, b - a - 2, Height - 7, DashStyle.Solid, SystemColors.Control, SystemColors.Control, 1);
                _f6704_(a + 1, 1, b - 1, 1, 1, DashStyle.Solid, Color.White, 1);
                _f6704_(a + 1, Height - 4, b - 1, Height - 4, 1, DashStyle.Solid, _shadeLight, 1);
                _f6704_(a + 1, Height - 3, b - 1, Height - 3, 1, DashStyle.Solid, _shadeMiddle, 1);
                _f6704_(a + 1, Height - 2, b - 1, Height - 2, 1, DashStyle.Solid, _shadeDark, 1);
                _f6705_(b + 1, 0, 3, Height, DashStyle.Solid, SystemColors.Control, SystemColors.Control, 1);
                // Each label i-1 fills the span between stop i-1 and stop i, so n stops take up to
                // n-1 labels, and missing labels are skipped. Separator lines are drawn only at
                // inner stops.
                for (int i = 1; i < n; ++i)
                {
                    a = (endpoints[i] + offset) * zoom;
                    if (i != n - 1)
                    {
                        _f6704_(a - 1, 5, a - 1, Height - 6, 1, DashStyle.Solid, _separatorColor, 1);
                        _f6704_(a, 5, a, Height - 6, 1, DashStyle.Solid, Color.White, 1);
                    }
                    if (i > 0)
                    {
                        b = (endpoints[i - 1] + offset) * zoom;
                        if (label != null && label.Length > i - 1)
                        {
                            _f6707_(b, 0, a - b, Height, label[i - 1], labelsFont, labelsFontSize, labelsFontStyle, TableTextShape.Alignment.Center, false, labelsColor, Color.Transparent, 1, false, false, null);
                        }
                    }
                }
                _splitter.plusButton.Size = new Size((int)Height, (int)Height);
                _splitter.minusButton.Size = _splitter.plusButton.Size;
                // The source panel starts 5 pixels past the last stop and is ButtonsLength() long.
                // Its far end plus 3 is last + ButtonsLength() + 8, which is where the mouse
                // handlers look for the handle.
                b = 5 + (endpoints[n - 1] + offset) * zoom;
                a = ButtonsLength();
                _splitter.panelSource.Location = new Point((int)Math.Round(b), 0);
                _splitter.panelSource.Size = new Size((int)a, (int)Height);
                _f6705_(b + a, 0, 3, Height, DashStyle.Solid, SystemColors.Control,SystemColors.Control,1);
            }
            else
            {
                // Mirrors the horizontal layout with x and y swapped, using Width as the strip
                // thickness.
                a = (endpoints[0] + offset) * zoom;
                b = (endpoints[n - 1] + offset) * zoom;
                _f6705_(0, a, Width - 1, b - a, DashStyle.Solid, SystemColors.ControlDark, Color.Transparent, 1);
                _f6705_(2, a + 1, Width - 7, b - a - 2, DashStyle.Solid, SystemColors.Control, SystemColors.Control, 1);
                _f6704_(1, a + 1, 1, b - 1, 1, DashStyle.Solid, Color.White, 1);
                _f6704_(Width - 4, a + 1, Width - 4, b - 1, 1, DashStyle.Solid, _shadeLight, 1);
                _f6704_(Width - 3, a + 1, Width - 3, b - 1, 1, DashStyle.Solid, _shadeMiddle, 1);
                _f6704_(Width - 2, a + 1, Width - 2, b - 1, 1, DashStyle.Solid, _shadeDark, 1);
                _f6705_(0, b + 1, Width, 3, DashStyle.Solid, SystemColors.Control,SystemColors.Control,1);
                for (int i = 1; i < n; ++i)
                {
                    a = (endpoints[i] + offset) * zoom;
                    if (i != n - 1)
                    {
                        _f6704_(5, a - 1, Width - 6, a - 1, 1, DashStyle.Solid, _separatorColor, 1);
                        _f6704_(5, a, Width - 6, a, 1, DashStyle.Solid, Color.White, 1);
                    }
                    if (i > 0)
                    {
                        b = (endpoints[i - 1] + offset) * zoom;
                        if (label != null && label.Length > i - 1)
                        {
                            _f6707_(0, b, Width, a - b, label[i - 1], labelsFont, labelsFontSize, FontStyle.Regular, TableTextShape.Alignment.Center, false, labelsColor, Color.Transparent, 1, false, false, null);
                        }
                    }
                }
                // The panel is set to a vertical stack so the buttons line up along the vertical
                // strip.
                _splitter.panel.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
                _splitter.plusButton.Size = new Size((int)Width, (int)Width);
                _splitter.minusButton.Size = _splitter.plusButton.Size;
                b = 5 + (endpoints[n - 1] + offset) * zoom;
                a = ButtonsLength();
                _splitter.panelSource.Location = new Point(0, (int)Math.Round(b));
                _splitter.panelSource.Size = new Size((int)Width, (int)a);
                _f6705_(0, b + a, Width, 3, DashStyle.Solid, SystemColors.Control, SystemColors.Control,1);
            }
            // The plus button works only while there are fewer than 100 stops, and the minus
            // button only while there are more than 2.
            _splitter.plusButton.Enabled = (n < 100);
            _splitter.minusButton.Enabled = (n > 2);
            base.RebuildPrimitives();
        }

        public override int OnMouseDown_(MouseEventArgs args, ref bool handled)
        {
            if (args.Button != MouseButtons.Left)
                return 0;
            // Drops any preview left from an earlier press before deciding on a new drag.
            _dragStops = null;
            var hitPoint = getPositions(args.X, args.Y, 0);
            if ((hitPoint & (FTools.GraphicObject.Positions.Inside)) == 0)
            {
                return 0;
            }
            _f66f2_ = Mode._e225_;
            // Only the coordinate along the splitter's axis is used for hit tests.
            double a = _splitter.Horizontal ? args.X : args.Y;
            var f = _f6733_;
            var endpoints = _splitter.Stops;
            if (endpoints == null)
                return 0;
            double zoom = _splitter.Zoom;
            double offset = _splitter.Offset;
            // A stop within 3 pixels is tried first. Inner stops can always be dragged, but the
            // first and last only when _f2b54_ is set. A hit on a stop that cannot be dragged
            // clears the copy and returns 0 without trying the other cases.
            if (HitTestStop(ref a, out _dragIndex, 3))
            {
                _dragStops = (double[])endpoints.Clone();
                if (_f2b54_ || ((_dragIndex > 0) && (_dragStops.Length - 1 != _dragIndex)))
                {
                    _f66fe_(args.X, args.Y, hitPoint);
                    Dragging = true;
                    return 1;
                }
                _dragStops = null;
            }
            else if (Math.Abs(ButtonsLength() + (endpoints[endpoints.Length - 1] + offset) * zoom + 8 - a) < 3)
            {
                if (_f2b54_)
                {
                    _dragIndex = endpoints.Length;
                    _dragStops = (double[])endpoints.Clone();
                    _f66fe_(args.X, args.Y, hitPoint);
                    Dragging = true;
                    return 1;
                }

            }
            else if (endpoints != null && a >= (endpoints[0] + offset) * zoom && a <= (endpoints[endpoints.Length - 1] + offset) * zoom)
            {
                // Dragging the whole strip is stored as index -1, so MoveStop treats later
                // positions as offsets.
                if (_f2b52_)
                {
                    f.Cursor = _splitter.Horizontal ? Cursors.NoMoveHoriz : Cursors.NoMoveVert;
                    _dragIndex = -1;
                    _dragStops = (double[])endpoints.Clone();
                    _f66fe_(args.X, args.Y, hitPoint);
                    Dragging = true;
                    return 1;
                }
            }
            return 0;
        }

        public override int OnMouseUp_(MouseEventArgs args, ref bool handled)
        {
            if (_f66f2_ == Mode._e225_)
            {
                _f66f2_ = Mode.Default;
            }
            double x, y;
            FTools.GraphicObject.Positions hitPoint;
            // Only a drag begun by this strip is finished here; x and y are where it started.
            var f = getDraggedObject(out x, out y, out hitPoint);
            if (!object.ReferenceEquals(f, this))
            {
                return 0;
            }
            double p = 0, a;
            if (_splitter.Horizontal)
            {
                a = x;
                // For a whole-strip drag p is the offset from the start. For a stop or handle drag
                // p is the current coordinate and a is the start, so p - a is the offset.
                if (_dragIndex < 0)
                {
                    p = args.X - x;
                }
                else
                {
                    p = args.X;
                }
            }
            else
            {
                a = y;
                if (_dragIndex < 0)
                {
                    p = args.Y - y;
                }
                else
                {
                    p = args.Y;
                }
            }
            // Without _f2b52_, a whole-strip drag is treated as a click by making the offset zero.
            if (!_f2b52_ && _dragIndex < 0)
            {
                a = p;
            }
            // Less than 1.5 screen pixels of movement counts as a click. The preview is dropped
            // and Stops is left unchanged.
            if (Math.Abs(a - p) < 1.5)
            {
                _f66fd_();
                _dragStops = null;
                _f6733_.Cursor = Cursors.Default;
                RebuildPrimitives();
                Dragging = false;
                return 1;
            }
            // Dividing by Zoom turns the screen offset into stop units. The Offset cancels because
            // only p - a is used. With zoom 2, a start at 100 and a release at 140, stop 50 moves
            // to 70.
            p /= _splitter.Zoom;
            a /= _splitter.Zoom;
            // Without _f2b54_ only inner stops are dragged, and each is limited to 8 units inside
            // the first and last stops.
            if (!_f2b54_ && _dragIndex >= 0 && _dragIndex < _splitter.Stops.Length)
            {
                double min = _splitter.Stops[0] + 8;
                double max = _splitter.Stops[_splitter.Stops.Length - 1] - 8;
                double newPosition = _splitter.Stops[_dragIndex] + p - a;
                if (newPosition < min)
                    newPosition = min;
                if (newPosition > max)
                    newPosition = max;
                MoveStop(_dragIndex, newPosition);
            }
            else if (_dragIndex < 0)
            {
                MoveStop(_dragIndex, p);
            }
            else if (_dragIndex >= _splitter.Stops.Length)
            {
                // The last stop plus ButtonsLength() + 8 is the handle's position, and MoveStop
                // takes that amount off again.
                MoveStop(_dragIndex, _splitter.Stops[_dragIndex - 1] + (ButtonsLength() + 8) + p - a);
            }
            else
            {
                MoveStop(_dragIndex, _splitter.Stops[_dragIndex] + p - a);
            }
            // A clone is stored, so clearing _dragStops next does not touch the committed stops.
            _splitter.Stops = (double[])_dragStops.Clone();
            if (_splitter.StopChangedCallback != null)
            {
                _splitter.StopChangedCallback(_splitter, _splitter.Stops);
            }
            _f66fd_();
            _dragStops = null;
            _f6733_.Cursor = Cursors.Default;
            RebuildPrimitives();
            Dragging = false;
            return 1;
        }

        public override int OnMouseMove_(double x, double y, ref bool handled)
        {
            double startX, startY;
            FTools.GraphicObject.Positions hitPoint;
            var f = getDraggedObject(out startX, out startY, out hitPoint);
            double a = 0;
            bool c;
            Cursor cc = null, d = null;
            double tg;
            if (_splitter.Horizontal)
            {
                a = x;
                tg = startX;
                cc = Cursors.VSplit;
                d = Cursors.NoMoveHoriz;
            }
            else
            {
                a = y;
                tg = startY;
                cc = Cursors.HSplit;
                d = Cursors.NoMoveVert;
            }
            var f2 = _f6733_;
            var endpoints = _splitter.Stops;
            // While this strip is dragging, each move recomputes the preview from the original
            // Stops plus the full offset since the press. Offsets are therefore never added twice.
            if (object.ReferenceEquals(f, this))
            {
                a /= _splitter.Zoom;
                tg /= _splitter.Zoom;
                if (_dragIndex < 0)
                {
                    if (!_f2b52_)
                        return 0;
                    // The cursor shows "No" whenever MoveStop had to limit the position.
                    bool v = MoveStop(_dragIndex, a - tg);
                    RebuildPrimitives();
                    if (v)
                    {
                        if (f2.Cursor != d)
                        {
                            f2.Cursor = d;
                        }
                    }
                    else
                    {
                        if (f2.Cursor != Cursors.No)
                        {
                            f2.Cursor = Cursors.No;
                        }
                    }
                    return 1;
                }
                else
                {
                    if (_dragIndex >= _splitter.Stops.Length)
                    {
                        c = MoveStop(_dragIndex, _splitter.Stops[_dragIndex - 1] + (ButtonsLength() + 8) + a - tg);
                    }
                    else
                    {
                        // This uses the same 8-unit limits as OnMouseUp, so the preview matches
                        // what a release would commit.
                        if (!_f2b54_ && _splitter.Stops[_dragIndex] + a - tg < _splitter.Stops[0] + 8)
                        {
                            c = MoveStop(_dragIndex, _splitter.Stops[0] + 8);
                        }
                        else
                        {
                            if (!_f2b54_ && _splitter.Stops[_dragIndex] + a - tg > _splitter.Stops[_splitter.Stops.Length - 1] - 8)
                            {
                                c = MoveStop(_dragIndex, _splitter.Stops[_splitter.Stops.Length - 1] - 8);
                            }
                            else
                            {
                                c = MoveStop(_dragIndex, _splitter.Stops[_dragIndex] + a - tg);
                            }
                        }
                    }
                    RebuildPrimitives();
                    if (c)
                    {
                        if (f2.Cursor != cc)
                        {
                            f2.Cursor = cc;
                        }
                    }
                    else
                    {
                        if (f2.Cursor != Cursors.No)
                        {
                            f2.Cursor = Cursors.No;
                        }
                    }
                    return 1;
                }
            }
            // With no drag in progress, the cursor only hints at stops and the handle. It returns
            // 0 so the move is not consumed.
            int i;
            if (HitTestStop(ref a, out i, 3))
            {
                if (f2.Cursor != cc)
                {
                    f2.Cursor = cc;
                }
            }
            else
            {
                if (endpoints != null && Math.Abs(ButtonsLength() + (endpoints[endpoints.Length - 1] + _splitter.Offset) * _splitter.Zoom + 8 - a) < 3)
                {
                    if (f2.Cursor != cc)
                    {
                        f2.Cursor = cc;
                    }
                }
                else
                {
                    if (f2.Cursor != Cursors.Default)
                    {
                        f2.Cursor = Cursors.Default;
                    }
                }

            }
            return 0;
        }

        /// <summary>
        /// Ends the drag and drops the preview; Stops keeps its committed values.
        /// </summary>
        public override void OnAbort()
        {
            _f66fd_();
            _dragStops = null;
        }

        public override int OnKeyPress_(KeyPressEventArgs e, ref bool handled)
        {
            // Only Escape (character 27) is handled, and only while this strip is the dragged
            // object.
            if (e.KeyChar != (char)27)
                return 0;
            double startX, startY;
            FTools.GraphicObject.Positions hitPoint;
            var f = getDraggedObject(out startX, out startY, out hitPoint);
            if (object.ReferenceEquals(f, this))
            {
                // Cancelling discards _dragStops without writing to Stops, so the redraw shows the
                // stops as they were before the press.
                _f66fd_();
                _dragStops = null;
                _f6733_.Cursor = Cursors.Default;
                RebuildPrimitives();
                Dragging = false;
                return 1;
            }
            return 0;
        }
    }
}
