/*
 * Part of FTComponent that classifies a component by its Grafcet model name, summarises its
 * connections and extent, and draws its text labels and small markers. Label drawing funnels
 * through one full _f381d_ routine. The shorter overloads supply defaults and forward to it. That
 * routine mirrors alignment for negative scales, keeps rotated text readable, fills an optional
 * background, and then writes the text. When a DrawingCache painter is supplied, every drawing
 * method records into it instead of drawing on the Graphics directly, so the same code serves both
 * targets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GalriVia
{
    public partial class FTComponent : FTObject, IEnumerable
    {
        /// <summary>
        /// Each of these five flags is true only when _f34d1_.MoName equals that exact Grafcet type
        /// string; C# string == compares ordinally and case-sensitively, so "grafcet.step" would
        /// not match.
        /// </summary>
        public bool _f35d0_ { get { return _f34d1_.MoName != null && _f34d1_.MoName == "Grafcet.Step"; } }
        public bool is_grafcet_action { get { return _f34d1_.MoName != null && _f34d1_.MoName == "Grafcet.Action"; } }
        public bool _f35d2_ { get { return _f34d1_.MoName != null && _f34d1_.MoName == "Grafcet.Transition"; } }
        public bool _f35d3_ { get { return _f34d1_.MoName != null && _f34d1_.MoName == "Grafcet.SyncRule"; } }
        public bool _f35d4_ { get { return _f34d1_.MoName != null && _f34d1_.MoName == "Grafcet.SubGrafcet"; } }

        /// <summary>
        /// True as soon as any connector returned by GetAllConnectors reports _f3a9d_; an exception
        /// while enumerating is swallowed and yields false, the same as having no such connector.
        /// </summary>
        public bool _f35dc_
        {
            get
            {
                try
                {
                    foreach (FTConnector conn in GetAllConnectors())
                    {
                        if (conn._f3a9d_)
                            return true;
                    }
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// True when either _f9de_ is positive or _f1d2c_ is set; a zero or negative _f9de_ with a
        /// null _f1d2c_ gives false.
        /// </summary>
        public bool _f35fc_ { get { return _f9de_ > 0 || _f1d2c_ != null; } }

        /// <summary>
        /// Builds "designation (ID)" and appends the text box lines joined by "; " when there are
        /// any; for lines "A" and "B" the result is "designation (ID) : A; B".
        /// </summary>
        public override string ToString()
        {
            string s = designation.ToString() + " (" + ID.ToString() + ")";
            // Every link in the chain is checked, so components without graphics or text show only
            // the designation and ID.
            if (GraphProps != null && GraphProps.text_box != null && GraphProps.text_box.TextLines != null && GraphProps.text_box.TextLines.Length > 0)
                s += " : " + String.Join("; ", GraphProps.text_box.TextLines);
            return s;
        }

        /// <summary>
        /// Finalizer that releases the rich-text renderer's cached bitmap and clears the reference
        /// so it is not disposed twice.
        /// </summary>
        ~FTComponent()
        {
            if (GraphProps != null && GraphProps.text_box != null && GraphProps.text_box.rich_text_renderer != null &&
                GraphProps.text_box.rich_text_renderer.cached_bitmap != null)
            {
                GraphProps.text_box.rich_text_renderer.cached_bitmap.Dispose();
                GraphProps.text_box.rich_text_renderer.cached_bitmap = null;
            }
        }

        /// <summary>
        /// Reports the two texts of the single line this component is connected through; returns
        /// false with both outputs null unless exactly one connected connector exists and a line
        /// can be found, or when anything throws.
        /// </summary>
        public bool _f35fe_(out string firstText, out string secondText)
        {
            firstText = secondText = null;
            try
            {
                List<FTConnector> connectors = GetConnectedConnectors();
                if (connectors != null && connectors.Count == 1)
                {
                    // The line is taken from the connector itself, or failing that from the
                    // connector it is connected to.
                    FTLine line = connectors[0].line;
                    if (line == null)
                        line = connectors[0].connection.line;
                    if (line != null)
                    {
                        // Fluid lines keep their direction flag in GraphProps._f351f_, other lines
                        // in Wire._f28fd_.
                        bool reversed = line.IsFluid ? line.GraphProps._f351f_ : line.Wire._f28fd_;
                        // The cast to object forces a reference comparison; when the line belongs
                        // to this component's own connector the direction flag is read from the
                        // opposite end, so it is inverted.
                        if ((object)connectors[0].line == (object)line)
                            reversed = !reversed;
                        // Not reversed gives the _f34d3_/_f34d4_ pair, reversed gives the
                        // _f34d5_/_f34d6_ pair.
                        if (!reversed)
                        {
                            firstText = line._f34d3_;
                            secondText = line._f34d4_;
                        }
                        else
                        {
                            firstText = line._f34d5_;
                            secondText = line._f34d6_;
                        }
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Extent of the component's graphics widened by the real extent of each object hanging off
        /// a connector's _f3a9a_; connectors without one add nothing.
        /// </summary>
        public RectangleD GetExtentWithAttachedObjects()
        {
            const bool include_width = true;
            const bool include_height = true;
            ComponentGraphics.LayerInfo.ExtentOptions options = new ComponentGraphics.LayerInfo.ExtentOptions(
                true, true, true, true,
                include_width, include_height, true);
            // Set after construction because the ExtentOptions constructor does not take this
            // flag.
            options._f37cb_ = true;

            RectangleD rect = GraphProps.GetRealExtent(options);
            foreach (FTConnector conn in GetAllConnectors())
            {
                if (conn._f3a9a_ != null)
                {
                    rect.Combine(conn._f3a9a_.GraphProps.GetRealExtent());
                }
            }
            return rect;
        }

        /// <summary>
        /// Looks up an ARGB integer parameter named "color" followed by the state number, so
        /// enabled = 1 reads "color1"; a missing parameter or any exception returns fallback
        /// unchanged.
        /// </summary>
        public Color GetStateColor(int enabled, Color fallback)
        {
            try
            {
                int argb;
                if (_f34d1_.TryGetIntParameter("color" + enabled.ToString(), out argb))
                    return Color.FromArgb(argb);
            }
            catch { }

            return fallback;
        }

        /// <summary>
        /// Convenience overload: 7 * zoom font size, black text, flip_text_pos on, plain text and
        /// no border, forwarded to the full routine.
        /// </summary>
        void _f381d_(System.Drawing.Graphics g, DrawingCache painter, double zoom, double scale,
            Point origin,
            string text, PointD offset,
            ComponentGraphics.TextAlignHor align_x, ComponentGraphics.TextAlignVer align_y,
            Color back_color)
        {
            _f381d_(g, painter, zoom, scale, 7 * zoom,
                origin, text, offset,
                align_x, align_y, back_color, Color.Black, true, false, false);
        }

        /// <summary>
        /// Same defaults as the overload above, but with a caller-chosen text colour.
        /// </summary>
        void _f381d_(System.Drawing.Graphics g, DrawingCache painter, double zoom, double scale,
            Point origin,
            string text, PointD offset,
            ComponentGraphics.TextAlignHor align_x, ComponentGraphics.TextAlignVer align_y,
            Color back_color, Color fore_color)
        {
            _f381d_(g, painter, zoom, scale, 7 * zoom,
                origin, text, offset,
                align_x, align_y, back_color, fore_color, true, false, false);
        }

        /// <summary>
        /// Same defaults as the first overload, but the caller chooses the position flipping and
        /// rich-text handling.
        /// </summary>
        void _f381d_(System.Drawing.Graphics g, DrawingCache painter, double zoom, double scale,
            Point origin,
            string text, PointD offset,
            ComponentGraphics.TextAlignHor align_x, ComponentGraphics.TextAlignVer align_y,
            Color back_color,
            bool flip_text_pos, bool rich_text)
        {
            _f381d_(g, painter, zoom, scale, 7 * zoom,
                origin, text, offset,
                align_x, align_y, back_color, Color.Black, flip_text_pos, rich_text, false);
        }

        /// <summary>
        /// Draws text at a point fixed relative to origin, ignoring the component's center and
        /// rotation, while still mirroring the alignment when the component is flipped. A null
        /// Graphics returns at once even if a painter is given, because the text is measured
        /// through g.
        /// </summary>
        void _f381e_(System.Drawing.Graphics g, DrawingCache painter, double zoom, double scale, double font_size,
            Point origin,
            string text, PointD offset,
            ComponentGraphics.TextAlignHor align_x, ComponentGraphics.TextAlignVer align_y,
            Color back_color, Color fore_color)
        {
            if (g == null)
                return;

            try
            {
                // Offsets are given in unscaled units; scale converts them before zoom is applied
                // below.
                offset = new PointD(offset.X * scale, offset.Y * scale);

                StringFormat format = new StringFormat();
                // A negative horizontal scale mirrors the component, so Left and Right alignment
                // swap to keep the text on the same visual side; Center is unaffected.
                if (GraphProps._f247_ < 0)
                {
                    if (align_x == ComponentGraphics.TextAlignHor.Left)
                        align_x = ComponentGraphics.TextAlignHor.Right;
                    else if (align_x == ComponentGraphics.TextAlignHor.Right)
                        align_x = ComponentGraphics.TextAlignHor.Left;
                }
                if (GraphProps._f248_ < 0)
                {
                    if (align_y == ComponentGraphics.TextAlignVer.Top)
                        align_y = ComponentGraphics.TextAlignVer.Bottom;
                    else if (align_y == ComponentGraphics.TextAlignVer.Bottom)
                        align_y = ComponentGraphics.TextAlignVer.Top;
                }
                switch (align_x)
                {
                    case ComponentGraphics.TextAlignHor.Left:
                        format.Alignment = StringAlignment.Near;
                        break;
                    case ComponentGraphics.TextAlignHor.Right:
                        format.Alignment = StringAlignment.Far;
                        break;
                    default:
                        format.Alignment = StringAlignment.Center;
                        break;
                }
                switch (align_y)
                {
                    case ComponentGraphics.TextAlignVer.Top:
                        format.LineAlignment = StringAlignment.Near;
                        break;
                    case ComponentGraphics.TextAlignVer.Bottom:
                        format.LineAlignment = StringAlignment.Far;
                        break;
                    default:
                        format.LineAlignment = StringAlignment.Center;
                        break;
                }
                // Anchor point is origin plus the zoomed offset, then nudged down by one zoomed
                // unit.
                PointD text_pos = new PointD(offset.X * zoom + origin.X, offset.Y * zoom + origin.Y);
                text_pos.Offset(0, 1 * zoom);

                Font font = SharedResources.GetFont(g, SharedResources.default_font, font_size, FontStyle.Regular);
                SolidBrush brush = SharedResources.GetBrush(fore_color);
                Matrix transform = new Matrix();

                // Measured with the same StringFormat used for drawing so the background box
                // matches the rendered text.
                SizeF sz = g.MeasureString(text, font, text_pos._f332a_(), format);
                PointF loc = text_pos._f332a_();
                // The format aligns text around text_pos, so the background box's top-left is
                // shifted to match; for Center with a 30-pixel-wide string loc.X moves left by 15.
                if (align_x == ComponentGraphics.TextAlignHor.Center)
                    loc.X -= sz.Width / 2;
                else if (align_x == ComponentGraphics.TextAlignHor.Right)
                    loc.X -= sz.Width;
                if (align_y == ComponentGraphics.TextAlignVer.Center)
                    loc.Y -= sz.Height / 2;
                else if (align_y == ComponentGraphics.TextAlignVer.Bottom)
                    loc.Y -= sz.Height;

                // With a painter the background and text are queued in the cache; otherwise they
                // are drawn straight on g.
                if (painter != null)
                {
                    if (!FTCompare.ColorIsTransparent(back_color))
                    {
                        Rectangle rect = new Rectangle((int)loc.X, (int)loc.Y, (int)sz.Width, (int)sz.Height);
                        painter.FillRectangle(SharedResources.GetBrush(back_color), rect, transform);
                    }

                    painter.AddText(text, font, brush,
                        text_pos.X, text_pos.Y, format, transform, false);
                }
                else
                {
                    // The Graphics state is saved only when a real transform must be applied, and
                    // restored afterwards so later drawing is not affected.
                    GraphicsState state = null;
                    if (!transform.IsIdentity)
                    {
                        state = g.Save();
                        g.Transform = transform;
                    }

                    try
                    {
                        if (!FTCompare.ColorIsTransparent(back_color))
                        {
                            g.FillRectangle(SharedResources.GetBrush(back_color), new RectangleF(loc, sz));
                        }

                        g.DrawString(text, font, brush, text_pos._f332a_(), format);
                    }
                    catch { }

                    if (state != null)
                        g.Restore(state);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Full label routine. It takes the component's center, scale signs and rotation, works out
        /// the anchor point, text alignment and text rotation, then fills an optional background
        /// and border and draws plain or rich text. Any exception is swallowed, so a failed label
        /// leaves the rest of the drawing intact.
        /// </summary>
        void _f381d_(System.Drawing.Graphics g, DrawingCache painter, double zoom, double scale, double font_size,
            Point origin,
            string text, PointD offset,
            ComponentGraphics.TextAlignHor align_x, ComponentGraphics.TextAlignVer align_y,
            Color back_color, Color fore_color,
            bool flip_text_pos, bool rich_text, bool draw_border)
        {
            if (g == null && painter == null)
                return;

            // The requested alignment is kept before any mirroring because the background box
            // offsets below are computed from it and then sign-corrected separately.
            ComponentGraphics.TextAlignHor alignment_x = align_x;
            ComponentGraphics.TextAlignVer alignment_y = align_y;
            try
            {
                offset = new PointD(offset.X * scale, offset.Y * scale);

                StringFormat format = new StringFormat();
                // A negative scale mirrors the component, so Left/Right or Top/Bottom are swapped
                // to keep the label on the same visual side.
                if (GraphProps._f247_ < 0)
                {
                    if (align_x == ComponentGraphics.TextAlignHor.Left)
                        align_x = ComponentGraphics.TextAlignHor.Right;
                    else if (align_x == ComponentGraphics.TextAlignHor.Right)
                        align_x = ComponentGraphics.TextAlignHor.Left;
                }
                if (GraphProps._f248_ < 0)
                {
                    if (align_y == ComponentGraphics.TextAlignVer.Top)
                        align_y = ComponentGraphics.TextAlignVer.Bottom;
                    else if (align_y == ComponentGraphics.TextAlignVer.Bottom)
                        align_y = ComponentGraphics.TextAlignVer.Top;
                }

                double rotation = GraphProps.rotation;
                double actual_rotation = rotation;

                // Transitions drawn near vertical (between 45 and 135, or 225 and 315 degrees)
                // turn their text back by 90 degrees, so 90 gives unrotated text and 270 gives
                // 180, which is turned upright further down.
                if (_f35d2_)
                {
                    if ((rotation > 45 && rotation < 135) || (rotation > 225 && rotation < 315))
                    {
                        actual_rotation -= 90;
                        if (actual_rotation < 0)
                            actual_rotation += 360;
                        // A centred label on a vertical transition is moved beside it, choosing
                        // left or right from the rotation band and the sign of the vertical scale;
                        // side labels become centred above or below instead.
                        if (align_x == ComponentGraphics.TextAlignHor.Center)
                        {
                            align_y = ComponentGraphics.TextAlignVer.Center;
                            if ((rotation > 45 && rotation < 135))
                                align_x = GraphProps._f248_ > 0 ? ComponentGraphics.TextAlignHor.Left : ComponentGraphics.TextAlignHor.Right;
                            else
                                align_x = GraphProps._f248_ > 0 ? ComponentGraphics.TextAlignHor.Right : ComponentGraphics.TextAlignHor.Left;
                        }
                        else
                        {
                            if ((rotation > 45 && rotation < 135))
                                align_y = align_x == ComponentGraphics.TextAlignHor.Left ? ComponentGraphics.TextAlignVer.Bottom : ComponentGraphics.TextAlignVer.Top;
                            else
                                align_y = align_x == ComponentGraphics.TextAlignHor.Left ? ComponentGraphics.TextAlignVer.Top : ComponentGraphics.TextAlignVer.Bottom;
                            align_x = ComponentGraphics.TextAlignHor.Center;
                        }
                    }
                }
                // Text that would read upside down is turned a further half turn; 180 becomes 360,
                // which is then treated as no rotation.
                if (actual_rotation > 90 && actual_rotation < 270)
                    actual_rotation += 180;

                // For components turned upside down either the anchor point is swung a further 180
                // degrees around the center when flip_text_pos is set, or the alignments are
                // swapped so the text stays on the intended side.
                if (rotation > 90 && rotation < 270)
                {
                    if (flip_text_pos)
                    {
                        rotation += 180;
                    }
                    else
                    {
                        if (align_x == ComponentGraphics.TextAlignHor.Left)
                            align_x = ComponentGraphics.TextAlignHor.Right;
                        else if (align_x == ComponentGraphics.TextAlignHor.Right)
                            align_x = ComponentGraphics.TextAlignHor.Left;
                        if (align_y == ComponentGraphics.TextAlignVer.Top)
                            align_y = ComponentGraphics.TextAlignVer.Bottom;
                        else if (align_y == ComponentGraphics.TextAlignVer.Bottom)
                            align_y = ComponentGraphics.TextAlignVer.Top;
                    }
                }

                switch (align_x)
                {
                    case ComponentGraphics.TextAlignHor.Left:
                        format.Alignment = StringAlignment.Near;
                        break;
                    case ComponentGraphics.TextAlignHor.Right:
                        format.Alignment = StringAlignment.Far;
                        break;
                    default:
                        format.Alignment = StringAlignment.Center;
                        break;
                }
                switch (align_y)
                {
                    case ComponentGraphics.TextAlignVer.Top:
                        format.LineAlignment = StringAlignment.Near;
                        break;
                    case ComponentGraphics.TextAlignVer.Bottom:
                        format.LineAlignment = StringAlignment.Far;
                        break;
                    default:
                        format.LineAlignment = StringAlignment.Center;
                        break;
                }
                // The anchor starts at the zoomed component center, moves by the offset multiplied
                // by the signed scale factors, is rotated about the center by the (possibly
                // adjusted) rotation, and is then nudged down by one zoomed unit.
                PointD center = new PointD(GraphProps.center.X * zoom + origin.X, GraphProps.center.Y * zoom + origin.Y);
                PointD text_pos = center;
                text_pos.Offset(offset.X * GraphProps._f247_ * zoom, offset.Y * GraphProps._f248_ * zoom);
                text_pos.RotateAt(center, rotation);
                text_pos.Offset(0, 1 * zoom);

                Font font = SharedResources.GetFont(g, SharedResources.default_font, font_size, FontStyle.Regular);
                Color text_color;
                int enabled;
                SolidBrush brush;
                // Rich text on a transition takes its colour from the state: the integer "enabled"
                // parameter selects a "color" parameter through GetStateColor, and fore_color is
                // used when either lookup fails.
                if (rich_text && _f35d2_)
                {
                    text_color = fore_color;
                    enabled = 0;
                    if (_f34d1_.TryGetIntParameter("enabled", out enabled))
                    {
                        text_color = GetStateColor(enabled, text_color);
                    }
                    brush = SharedResources.GetBrush(text_color);
                }
                else
                {
                    brush = SharedResources.GetBrush(fore_color);
                }
                Matrix transform = new Matrix();
                // The text is rotated about the anchor point scaled by SharedResources.svg_scale,
                // opposite in sign to actual_rotation; when FTCompare._f4083_ holds for the angle
                // the transform stays identity.
                if (!FTCompare._f4083_(actual_rotation % 360))
                    transform.RotateAt(-(float)actual_rotation, new PointD(text_pos.X * SharedResources.svg_scale, text_pos.Y * SharedResources.svg_scale)._f332a_(), MatrixOrder.Append);

                SizeF sz = g.MeasureString(text, font, text_pos._f332a_(), format);
                PointF loc = text_pos._f332a_();
                double dx = 0;
                double dy = 0;
                // The box offset uses the original alignment, and both the offset and the box size
                // are multiplied by the scale's sign; with a negative horizontal scale and Center
                // alignment a 30-wide box is shifted right by 15 and given width -30, which covers
                // the same span once normalised.
                if (alignment_x == ComponentGraphics.TextAlignHor.Center)
                    dx = -sz.Width / 2;
                else if (alignment_x == ComponentGraphics.TextAlignHor.Right)
                    dx = -sz.Width;
                if (alignment_y == ComponentGraphics.TextAlignVer.Center)
                    dy = -sz.Height / 2;
                else if (alignment_y == ComponentGraphics.TextAlignVer.Bottom)
                    dy = -sz.Height;

                loc.X += (int)(Math.Sign(GraphProps._f247_) * dx);
                loc.Y += (int)(Math.Sign(GraphProps._f248_) * dy);
                Rectangle rect = new Rectangle((int)loc.X, (int)loc.Y,
                    (int)(Math.Sign(GraphProps._f247_) * sz.Width),
                        (int)(Math.Sign(GraphProps._f248_) * sz.Height));

                if (painter != null)
                {
                    if (!FTCompare.ColorIsTransparent(back_color))
                    {
                        // Unless FTCompare._f4083_ holds for the rotation, the box corners are
                        // rotated by _f3599_ and filled as a polygon; otherwise the rectangle is
                        // used directly.
                        if (!FTCompare._f4083_(rotation % 360))
                        {
                            Point[] pts = _f3599_(rect, text_pos, rotation);
                            painter.FillPolygon(SharedResources.GetBrush(back_color), pts);
                            if (draw_border)
                                painter.DrawPolygon(Pens.Black, pts);
                        }
                        else
                        {
                            // A negative width or height from a mirrored scale is normalised by
                            // moving the origin back by that amount and negating it, since
                            // rectangle fills expect positive sizes.
                            if (rect.Width < 0)
                            {
                                rect.Offset(rect.Width, 0);
                                rect.Width = -rect.Width;
                            }
                            if (rect.Height < 0)
                            {
                                rect.Offset(0, rect.Height);
                                rect.Height = -rect.Height;
                            }
                            painter.FillRectangle(SharedResources.GetBrush(back_color), rect, transform);
                            if (draw_border)
                                painter._f36e0_(Pens.Black, rect);
                        }
                    }

                    // The cache receives the anchor point, format and rotation transform and is
                    // told whether the text is rich.
                    painter.AddText(text, font, brush,
                        text_pos.X, text_pos.Y, format, transform, rich_text);
                }
                else
                {
                    // Direct drawing mirrors the cache branch: the background is drawn before the
                    // transform is applied, so the text rotation does not affect it.
                    if (!FTCompare.ColorIsTransparent(back_color))
                    {
                        if (!FTCompare._f4083_(rotation % 360))
                        {
                            Point[] pts = _f3599_(rect, text_pos, rotation);
                            g.FillPolygon(SharedResources.GetBrush(back_color), pts);
                            if (draw_border)
                                g.DrawPolygon(Pens.Black, pts);
                        }
                        else
                        {
                            if (rect.Width < 0)
                            {
                                rect.Offset(rect.Width, 0);
                                rect.Width = -rect.Width;
                            }
                            if (rect.Height < 0)
                            {
                                rect.Offset(0, rect.Height);
                                rect.Height = -rect.Height;
                            }
                            g.FillRectangle(SharedResources.GetBrush(back_color), rect);
                            if (draw_border)
                                g.DrawRectangle(Pens.Black, rect);
                        }
                    }

                    GraphicsState state = null;
                    if (!transform.IsIdentity)
                    {
                        state = g.Save();
                        g.Transform = transform;
                    }

                    try
                    {
                        // Rich text goes through DrawLabelText at the anchor rounded to whole
                        // pixels; plain text uses DrawString at the exact anchor.
                        if (rich_text)
                        {
                            ComponentGraphics.LayerInfo.LayerPrimitive.DrawLabelText(g, text, font, brush, (int)Math.Round(text_pos.X), (int)Math.Round(text_pos.Y), format);
                        }
                        else
                        {
                            g.DrawString(text, font, brush, text_pos._f332a_(), format);
                        }
                    }
                    catch { }

                    if (state != null)
                        g.Restore(state);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shortest overload: centred text on the system window colour, passed on through the
        /// ten-argument overload and so getting its defaults as well.
        /// </summary>
        void _f381d_(System.Drawing.Graphics g, DrawingCache painter, double zoom, double scale,
            Point origin,
            string text, PointD offset)
        {
            _f381d_(g, painter, zoom, scale,
              origin, text, offset,
              ComponentGraphics.TextAlignHor.Center, ComponentGraphics.TextAlignVer.Center,
              Color.FromKnownColor(KnownColor.Window));
        }

        /// <summary>
        /// Draws a short stem from a point on the component's box with a filled triangle whose
        /// corners t1 to t3 are offsets from the stem start, mirrored by the scale signs and
        /// rotated with the component about rect.Center.
        /// </summary>
        public void _f3821_(System.Drawing.Graphics g, DrawingCache painter, RectangleD rect,
            double abs_x_offset, double rel_y_offset, PointD t1, PointD t2, PointD t3, double zoom, Point origin, bool is_screen, bool is_printing)
        {
            double rotation = GraphProps.rotation;
            double scale_x = GraphProps._f247_;
            double sign_x = Math.Sign(scale_x);
            double scale_y = GraphProps._f248_;
            double sign_y = Math.Sign(scale_y);
            double x = rect.Center.X;
            double y = rect.Center.Y;

            bool rotated = !(FTCompare._f4083_(rotation));
            Pen pen = SharedResources.GetPen(Color.Black, SharedResources.default_line_width * zoom);
            SolidBrush brush = SharedResources.GetBrush(Color.Black);

            // The stem is 14 zoomed units long and points down for a non-negative rel_y_offset and
            // up for a negative one, reversed again when the vertical scale is negative.
            double y_offset_coeff = rel_y_offset < 0 ? -1 : 1;
            double x_offset = +abs_x_offset;
            // The stem starts abs_x_offset zoomed units in from the box's left edge (right edge
            // when mirrored), at rel_y_offset of the height from the center; with width 40, scale
            // 1, abs_x_offset 5 and zoom 1 it sits 15 left of center.
            PointD pt1 = new PointD(x - (rect.Width / 2) * scale_x + x_offset * sign_x * zoom,
                y + rect.Height * rel_y_offset * scale_y);
            PointD pt2 = new PointD(pt1.X, pt1.Y + y_offset_coeff * 14 * zoom * sign_y);
            PointD[] cond_pts = new PointD[3];
            // The three triangle offsets reduce to t1.Y, t2.Y and t3.Y times sign_y; each is
            // zoomed and added to the stem start.
            double cond_pt1_y_offset_rel = t1.Y * sign_y;
            double cond_pt2_y_offset_rel = cond_pt1_y_offset_rel + (t2.Y - t1.Y) * sign_y;
            double cond_pt3_y_offset_rel = cond_pt1_y_offset_rel + (t3.Y - t1.Y) * sign_y;
            cond_pts[0] = new PointD(pt1.X + t1.X * sign_x * zoom, pt1.Y + cond_pt1_y_offset_rel * zoom);
            cond_pts[1] = new PointD(pt1.X + t2.X * sign_x * zoom, pt1.Y + cond_pt2_y_offset_rel * zoom);
            cond_pts[2] = new PointD(pt1.X + t3.X * sign_x * zoom, pt1.Y + cond_pt3_y_offset_rel * zoom);
            // Rotation is applied to the finished points, so mirroring and zoom are already
            // included when they are turned about the box center.
            if (rotated)
            {
                cond_pts = _f3598_(cond_pts, rect.Center, rotation);
                PointD[] line_pts = _f359a_(pt1, pt2, rect.Center, rotation);
                pt1 = line_pts[0];
                pt2 = line_pts[1];
            }
            if (painter != null)
            {
                painter.AddLine(pen, pt1._f3327_(), pt2._f3327_());
            }
            else
            {
                g.DrawLine(pen, pt1._f3327_(), pt2._f3327_());
            }
            if (painter != null)
                painter.FillTriangle(brush, (int)Math.Round(cond_pts[0].X), (int)Math.Round(cond_pts[0].Y),
                    (int)Math.Round(cond_pts[1].X), (int)Math.Round(cond_pts[1].Y),
                    (int)Math.Round(cond_pts[2].X), (int)Math.Round(cond_pts[2].Y));
            else
            {
                // The direct path closes the triangle by repeating its first point in the polygon.
                Point[] pts = new Point[] { cond_pts[0]._f3327_(), cond_pts[1]._f3327_(), 
                    cond_pts[2]._f3327_(), cond_pts[0]._f3327_() };
                g.FillPolygon(brush, pts);
            }
        }

        /// <summary>
        /// Fills a black dot of radius r at a relative position in the component's box; pt1 is the
        /// top-left of the dot's bounding square, so with center X 100, width 40, rel_x1_offset
        /// 0.25, scale 1, r 3 and zoom 2 it is 104 and the 12-pixel dot is centred on 110.
        /// </summary>
        public void DrawDot(System.Drawing.Graphics g, DrawingCache painter, RectangleD rect,
            double rel_x1_offset, double rel_y1_offset, double r, double zoom, Point origin, bool is_screen, bool is_printing)
        {
            double rotation = GraphProps.rotation;
            double scale_x = GraphProps._f247_;
            double scale_y = GraphProps._f248_;
            double x = rect.Center.X;
            double y = rect.Center.Y;

            bool rotated = !(FTCompare._f4083_(rotation));
            SolidBrush brush = SharedResources.GetBrush(Color.Black);
            PointD pt1 = new PointD(x + rect.Width * rel_x1_offset * scale_x - r * zoom,
                y + rect.Height * rel_y1_offset * scale_y - r * zoom);
            // When the component is rotated, pt1 is turned about rect.Center before the dot is
            // drawn.
            if (rotated)
                pt1 = _f3598_(new PointD[] { pt1 }, rect.Center, rotation)[0];
            if (painter != null)
                painter.FillEllipse(brush, pt1._f3327_().X, pt1._f3327_().Y, (int)(2 * r * zoom), (int)(2 * r * zoom));
            else
                g.FillEllipse(brush, pt1._f3327_().X, pt1._f3327_().Y, (int)(2 * r * zoom), (int)(2 * r * zoom));
        }
    }
}
