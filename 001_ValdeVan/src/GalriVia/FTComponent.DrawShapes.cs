/*
 * Static helpers draw layer primitives (rectangles, gradient rectangles and polygons, ellipses,
 * pies, arcs and text) either into SharedResources.global_drawing_cache when one is set or
 * straight onto a GDI+ Graphics; FillPie, the segmented DrawEllipse and box text always go to the
 * Graphics. Most shape methods first turn a negative width or height into a shifted origin with a
 * positive size, and the pie and arc methods also mirror their angles. Each direct GDI+ call sits
 * in an empty catch, so a failing draw is skipped rather than stopping the render. Text flows from
 * DrawString, which either shrinks or truncates box text, or sets a mirroring transform and asks
 * MeasureCharacterWidths for per-character widths and a spreading factor before DrawSpacedText
 * places the characters. The ellipse, pie, arc and full text methods return at once while _f3376_
 * is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Web;
using System.Net.Http;
using System.Runtime.Caching;

namespace GalriVia
{
    public partial class FTComponent : FTObject, IEnumerable
    {
        public partial class ComponentGraphics
        {
            public partial class LayerInfo
            {
                public partial struct LayerPrimitive
                {
                    /// <summary>
                    /// Outlines a rectangle given by a corner and a signed size. Negative sizes are
                    /// flipped first, for example x = 50 with width = -20 becomes x = 30 with width
                    /// = 20, so both the cache and GDI+ receive a top-left corner with a
                    /// non-negative extent.
                    /// </summary>
                    public static void DrawRectangle(System.Drawing.Graphics e, Pen pen,
                    double x, double y, double width, double height)
                    {
                        if (width < 0)
                        {
                            x += width;
                            width = -width;
                        }
                        if (height < 0)
                        {
                            y += height;
                            height = -height;
                        }
                        // With a drawing cache present, the rectangle is passed as rounded left,
                        // top, right and bottom edges rather than position and size. Because each
                        // edge is rounded on its own, two shapes that share an edge coordinate
                        // land on the same pixel.
                        if (SharedResources.global_drawing_cache != null)
                        {
                            // Sizes strictly between 0 and 1 are raised to 1 so that a hairline
                            // shape does not round away to nothing; a size of exactly 0 stays 0.
                            // For example, width 0.3 becomes 1, so x = 10.2 yields edges 10 and
                            // 11.
                            if (width > 0 && width < 1) width = 1;
                            if (height > 0 && height < 1) height = 1;
                            SharedResources.global_drawing_cache._f36e0_(pen, (int)Math.Round(x), (int)Math.Round(y), (int)Math.Round(x + width), (int)Math.Round(y + height));
                            return;
                        }
                        try // to avoid bad point exceptions
                        {
                            // The direct GDI+ path rounds position and size separately, so its
                            // right edge is round(x) + round(width) rather than the cache's
                            // round(x + width).
                            e.DrawRectangle(pen,
                         (float)Math.Round(x),
                         (float)Math.Round(y),
                         (float)Math.Round(width),
                         (float)Math.Round(height));
                        }
                        catch
                        {
                        }
                    }

                    /// <summary>
                    /// Forwards the RectangleD's position and size to the numeric overload, so the
                    /// same sign normalization and cache routing apply.
                    /// </summary>
                    public static void DrawRectangle(System.Drawing.Graphics e, Pen pen,
                    RectangleD rect)
                    {
                        DrawRectangle(e, pen, rect.X, rect.Y, rect.Width, rect.Height);
                    }

                    /// <summary>
                    /// Forwards Left, Top, Width and Height to the numeric FillRectangle, which
                    /// normalizes signs and picks the cache or GDI+.
                    /// </summary>
                    public static void FillRectangle(Graphics e, SolidBrush brush, RectangleD r)
                    {
                        FillRectangle(e, brush, r.Left, r.Top, r.Width, r.Height);
                    }

                    /// <summary>
                    /// Fills a rectangle with the same normalization and cache routing as
                    /// DrawRectangle. In addition, the cache receives the current e.Transform,
                    /// which the outline call does not pass.
                    /// </summary>
                    public static void FillRectangle(System.Drawing.Graphics e,
                    SolidBrush brush,
                    double x, double y, double width, double height)
                    {
                        if (width < 0)
                        {
                            x += width;
                            width = -width;
                        }
                        if (height < 0)
                        {
                            y += height;
                            height = -height;
                        }
                        if (SharedResources.global_drawing_cache != null)
                        {
                            if (width > 0 && width < 1) width = 1;
                            if (height > 0 && height < 1) height = 1;
                            // The cache gets rounded edges, not width and height, matching
                            // DrawRectangle's cache call.
                            SharedResources.global_drawing_cache.FillRectangle(brush, (int)Math.Round(x), (int)Math.Round(y), (int)Math.Round(x + width), (int)Math.Round(y + height), e.Transform);
                            return;
                        }
                        try // to avoid bad point exceptions
                        {
                            // The direct fill keeps fractional coordinates, unlike DrawRectangle's
                            // direct path, which rounds them.
                            e.FillRectangle(brush, (float)x, (float)y, (float)width, (float)height);
                        }
                        catch
                        {
                        }
                    }

                    /// <summary>
                    /// Fills a rectangle with a two-colour linear gradient in the given
                    /// LinearGradientMode, after the same size normalization as the other rectangle
                    /// methods. The cache gets both colours, the mode, the rounded edges and the
                    /// current transform.
                    /// </summary>
                    public static void _f36fc_(System.Drawing.Graphics e, Color fill_col1, Color fill_col2,
                        LinearGradientMode mode,
                    double x, double y, double width, double height)
                    {
                        if (width < 0)
                        {
                            x += width;
                            width = -width;
                        }
                        if (height < 0)
                        {
                            y += height;
                            height = -height;
                        }
                        if (SharedResources.global_drawing_cache != null)
                        {
                            if (width > 0 && width < 1) width = 1;
                            if (height > 0 && height < 1) height = 1;
                            SharedResources.global_drawing_cache.FillGradientRectangle(fill_col1, fill_col2, mode, (int)Math.Round(x), (int)Math.Round(y), (int)Math.Round(x + width), (int)Math.Round(y + height), e.Transform);
                            return;
                        }
                        try
                        {
                            // In the direct path every size below 1, zero included, is raised to
                            // 1. The rectangle handed to the gradient brush therefore has at least
                            // one unit of width and height before conversion.
                            if (width < 1) width = 1;
                            if (height < 1) height = 1;

                            var g = new RectangleD(x, y, width, height);
                            // The brush spans the same rectangle that is filled, so the colour
                            // runs from fill_col1 on one side to fill_col2 on the opposite side.
                            // The using block disposes the brush after the fill.
                            using (var brush = new LinearGradientBrush(g.ToRectangle(), fill_col1, fill_col2, mode))
                            {
                                e.FillRectangle(brush, (float)x, (float)y, (float)width, (float)height);
                            }
                        }
                        catch
                        {
                        }
                    }

                    /// <summary>
                    /// Fills a polygon with a gradient whose direction follows the shape's
                    /// rotation. The brush rectangle is the axis-aligned bounding box of the
                    /// points, and the angle passed on is the negated sum of rotation and p_rot;
                    /// for example, rotation 30 with p_rot 15 gives a gradient angle of -45.
                    /// </summary>
                    public static void _f36fd_(System.Drawing.Graphics e, Color fill_col1,
                        Color fill_col2, PointF[] points, double p_rot, double rotation)
                    {
                        try
                        {
                            // The bounds start at the opposite extremes, so the first point sets
                            // each of them.
                            var minx = float.MaxValue; var miny = float.MaxValue; var maxx = float.MinValue; var maxy = float.MinValue;
                            var corners = new PointD[points.Length];
                            var i = 0;
                            foreach(var p in points)
                            {
                                corners[i++] = new PointD(p);
                                if(p.X < minx) minx = p.X;
                                if(p.Y < miny) miny = p.Y;
                                if(p.X > maxx)maxx = p.X;
                                if (p.Y > maxy) maxy = p.Y;
                            }
                            // Example: points (2,3), (8,1) and (5,9) give a box at (2,1) that is 6
                            // wide and 8 high.
                            var bounds = new RectangleD(minx, miny, maxx-minx, maxy-miny);
                            rotation += p_rot;
                            // The cache receives the original points together with the bounding
                            // box and the negated combined angle.
                            if (SharedResources.global_drawing_cache != null)
                            {
                                SharedResources.global_drawing_cache.FillGradientPolygon(fill_col1, fill_col2, points, bounds, -rotation);
                                return;
                            }
                            // Any exception from building the brush or filling, such as one caused
                            // by a bounding box without area, ends in the empty catch and nothing
                            // is drawn.
                            using (var brush = new LinearGradientBrush(bounds.ToRectangle(), fill_col1, fill_col2, -(float)rotation))
                            {
                                e.FillPolygon(brush, points);
                            }
                        }
                        catch
                        {
                        }
                    }

                    /// <summary>
                    /// Outlines the axis-aligned ellipse inscribed in the given box, after the same
                    /// sign normalization as the rectangles. Nothing is drawn while _f3376_ is set.
                    /// </summary>
                    public static void DrawEllipse(System.Drawing.Graphics e,
                    Pen pen, double x, double y, double width, double height)
                    {
                        if (_f3376_) return;
                        if (width < 0)
                        {
                            x += width;
                            width = -width;
                        }
                        if (height < 0)
                        {
                            y += height;
                            height = -height;
                        }
                        if (SharedResources.global_drawing_cache != null)
                        {

                            if (width > 0 && width < 1) width = 1;
                            if (height > 0 && height < 1) height = 1;
                            // Unlike the rectangle cache calls, this one passes rounded width and
                            // height rather than right and bottom edges.
                            SharedResources.global_drawing_cache._f36e2_(pen, (int)Math.Round(x), (int)Math.Round(y), (int)Math.Round(width), (int)Math.Round(height));
                            return;
                        }
                        try // to avoid bad point exception
                        {
                            e.DrawEllipse(pen, (float)x, (float)y, (float)width, (float)height);
                        }
                        catch
                        {
                        }
                    }

                    /// <summary>
                    /// Draws an ellipse around (x, y) as a closed line of segments. Each point is turned
                    /// by angle_deg, scaled by the layer, turned by the layer's rotation and scaled by
                    /// the component, in the order DrawPrimitive's DevicePoint uses.
                    /// </summary>
                    public static void DrawEllipse(System.Drawing.Graphics e, Pen pen, double x, double y,
                        double rx, double ry, double angle_deg, double l_rot,
                               double c_scal_x, double c_scal_y, double l_scal_x, double l_scal_y)
                    {
                        if (_f3376_)
                            return;
                        // The ellipse is sampled at SharedResources.curve_resolution evenly spaced
                        // parameter angles. A resolution of 36, for example, gives a step of 10
                        // degrees and an array of 37 points.
                        int segments = SharedResources.curve_resolution;
                        double step = 2 * Math.PI / segments;
                        // One extra slot holds a copy of the first point, so DrawLines closes the
                        // outline.
                        PointF[] p = new PointF[segments + 1];
                        double angle = 0;
                        for (int i = 0; i < segments; i++)
                        {
                            // This is the point on the untransformed ellipse at the current
                            // parameter angle, relative to the centre (x, y).
                            double ex = rx * Math.Cos(angle), ey = ry * Math.Sin(angle);
                            // tx keeps the x value before it is overwritten, so both _f3595_ calls
                            // of a pair see the same input point. Without it, the y result would
                            // be computed from the already transformed x.
                            double tx = ex;
                            ex = _f3595_(1, angle_deg, tx, ey) * l_scal_x;
                            ey = _f3595_(0, angle_deg, tx, ey) * l_scal_y;
                            tx = ex;
                            // The second pair works on the output of the first pair, again saving
                            // x in tx before it changes.
                            ex = _f3595_(1, l_rot, tx, ey) * c_scal_x;
                            ey = _f3595_(0, l_rot, tx, ey) * c_scal_y;
                            p[i].X = (float)(x + ex);
                            p[i].Y = (float)(y + ey);
                            angle += step;
                        }
                        // Copying the first point, rather than computing the angle 2π again, makes
                        // the last segment end exactly where the first begins.
                        p[segments] = p[0];
                        try // to avoid bad point exception
                        {
                            e.DrawLines(pen, p);
                        }
                        catch
                        {
                        }
                    }

                    /// <summary>
                    /// Fills the ellipse inscribed in the box, with the same early return, sign
                    /// normalization and cache routing as the box-based DrawEllipse.
                    /// </summary>
                    public static void FillEllipse(System.Drawing.Graphics e, SolidBrush brush,
                    double x, double y, double width, double height)
                    {
                        if (_f3376_)
                            return;
                        if (width < 0)
                        {
                            x += width;
                            width = -width;
                        }
                        if (height < 0)
                        {
                            y += height;
                            height = -height;
                        }
                        if (SharedResources.global_drawing_cache != null)
                        {
                            if (width > 0 && width < 1) width = 1;
                            if (height > 0 && height < 1) height = 1;
                            SharedResources.global_drawing_cache.FillEllipse(brush, (int)Math.Round(x), (int)Math.Round(y), (int)Math.Round(width), (int)Math.Round(height));
                            return;
                        }
                        try // to avoid bad point exception
                        {
                            e.FillEllipse(brush, (float)x, (float)y, (float)width, (float)height);
                        }
                        catch
                        {
                        }
                    }

                    /// <summary>
                    /// Fills a pie slice of the ellipse inscribed in the box, drawing straight to
                    /// GDI+. A negative width mirrors the slice: the start becomes 180 minus start
                    /// and the sweep changes sign. So start 30 with sweep 60 becomes start 150 with
                    /// sweep -60, covering 90 to 150, which is the mirror of 30 to 90.
                    /// </summary>
                    public static void FillPie(System.Drawing.Graphics e, Brush brush,
                    double x, double y, double width, double height, double startAngle, double sweepAngle)
                    {
                        if (_f3376_) return;
                        // Only start angles at or above 360 are reduced here; a negative start
                        // passes through unchanged unless a flip below adds 360.
                        while (startAngle >= 360.0)
                            startAngle -= 360.0;
                        if (width < 0)
                        {
                            x += width;
                            width = -width;
                            sweepAngle = -sweepAngle;
                            startAngle = 180.0 - startAngle;
                            while (startAngle < 0)
                                startAngle += 360.0;
                        }
                        // A vertical flip maps each angle a to 360 minus a: start 30 with sweep 60
                        // becomes start 330 with sweep -60, covering 270 to 330. When both sizes
                        // are negative, the two flips combine into start 180 plus start with the
                        // original sweep, which is a half-turn.
                        if (height < 0)
                        {
                            y += height;
                            height = -height;
                            sweepAngle = -sweepAngle;
                            startAngle = 360.0 - startAngle;
                            while (startAngle < 0)
                                startAngle += 360.0;
                        }
                        try // to avoid bad point exception
                        {
                            e.FillPie(brush, (float)x, (float)y, (float)width, (float)height, (float)startAngle, (float)sweepAngle);
                        }
                        catch
                        {
                        }
                    }

                    /// <summary>
                    /// Outlines an arc of the ellipse inscribed in the box, using the same angle
                    /// reduction and mirroring as FillPie. Unlike FillPie, it goes to the cache
                    /// when one is set.
                    /// </summary>
                    public static void DrawArc(System.Drawing.Graphics e, Pen pen, double x, double y,
                    double width, double height, double startAngle, double sweepAngle)
                    {
                        if (_f3376_) return;
                        while (startAngle >= 360.0)
                            startAngle -= 360.0;
                        if (width < 0)
                        {
                            x += width;
                            width = -width;
                            sweepAngle = -sweepAngle;
                            startAngle = 180.0 - startAngle;
                            while (startAngle < 0)
                                startAngle += 360.0;
                        }
                        if (height < 0)
                        {
                            y += height;
                            height = -height;
                            sweepAngle = -sweepAngle;
                            startAngle = 360.0 - startAngle;
                            while (startAngle < 0)
                                startAngle += 360.0;
                        }
                        if (SharedResources.global_drawing_cache != null)
                        {
                            if (width > 0 && width < 1) width = 1;
                            if (height > 0 && height < 1) height = 1;
                            // The cache receives rounded position and size plus the already
                            // mirrored start and sweep angles.
                            SharedResources.global_drawing_cache._f36e4_(pen, (int)Math.Round(x), (int)Math.Round(y), (int)Math.Round(width), (int)Math.Round(height), startAngle, sweepAngle);
                            return;
                        }
                        try // to avoid bad point exception
                        {
                            e.DrawArc(pen, (float)x, (float)y, (float)width, (float)height, (float)startAngle, (float)sweepAngle);
                        }
                        catch
                        {
                        }
                    }

                    // measures the advance width of every character and returns the scaling factor
                    // that spreads the characters over the given width
                    private static double MeasureCharacterWidths(Graphics e, double w, ComponentGraphics.TextAlignHor align,
                        string text, Font drawFont, StringFormat format, SizeF layoutSize,
                    double scaleX,  // scaling factor in x direction, negative means from right to left
                    out double[] charWidths
                        )
                    {
                        // For empty text there is nothing to measure: the Substring calls in the
                        // try block below throw, the catch sets edge to 0, and the result then
                        // depends only on the zero inner width and scaleX.
                        var l = text.Length;
                        var total = 0.0;
                        var edge = 0.0;
                        charWidths = new double[l];
                        // The measured range skips the character whose full width is taken
                        // separately below: the last one for left alignment and the first one for
                        // right alignment, while centred text measures every character. For a
                        // five-letter word, left alignment measures indices 0 to 3, right
                        // alignment 1 to 4 and centre 0 to 4.
                        int start = 0, end = l - 1;
                        if(align == ComponentGraphics.TextAlignHor.Right)
                        {
                            start++;
                            end++;
                        } else
                        if (align == ComponentGraphics.TextAlignHor.Center)
                            end++;
                        for (int i = start; i < end; i++)
                        {
                            // Measuring the character doubled and quadrupled, then halving the
                            // difference, cancels the fixed padding MeasureString adds around any
                            // string. Example: if two copies measure 20 and four copies measure
                            // 34, the advance is (34 - 20) / 2 = 7.
                            var sstr = text.Substring(i, 1);
                            var dstr = sstr + sstr;
                            var qstr = dstr + dstr;
                            var h = e.MeasureString(dstr, drawFont, layoutSize,  // measures two characters
                            format);
                            var q = e.MeasureString(qstr, drawFont, layoutSize,  // measures four characters
                            format);
                            // the difference of two characters is their advance width without outer padding
                            var t = (q.Width - h.Width) / 2;
                            total += t;
                            charWidths[i] = t;
                        }
                        try
                        {
                            SizeF s;
                            // The character at the aligned edge is measured alone, padding
                            // included, and becomes edge. It is counted outside the range that
                            // gets spread.
                            if (align == ComponentGraphics.TextAlignHor.Left)
                            {
                                s = e.MeasureString(text.Substring(l - 1, 1), drawFont, layoutSize,
                                format);
                                edge = charWidths[l - 1] = s.Width; // no additional space on the left side
                            } else
                            if (align == ComponentGraphics.TextAlignHor.Right)
                            {
                                s = e.MeasureString(text.Substring(0, 1), drawFont, layoutSize,
                                format);
                                edge = charWidths[0] = s.Width; // no additional space on right side
                            } else
                            {
                                s = e.MeasureString(text.Substring(0, 1), drawFont, layoutSize,
                                format);
                                var h = s.Width;
                                s = e.MeasureString(text.Substring(l - 1, 1), drawFont, layoutSize,
                                format);
                                var d = s.Width;
                                // For centred text, half the advances of the first and last
                                // characters are removed from total, so only the distance between
                                // their centres is spread. Their stored widths are moved halfway
                                // toward their single measured widths; with one character, only
                                // index 0 is adjusted.
                                total -= (charWidths[0] + charWidths[l - 1]) / 2;
                                edge = (h + d) / 2; // half of the first and last letter lies outside the spaced range
                                charWidths[0] += (h - charWidths[0]) / 2;
                                if (l > 1)
                                    charWidths[l - 1] += (d - charWidths[l - 1]) / 2;
                            }
                        }
                        catch // something wrong with graphics, didn't work whilst generating pdf
                        {
                            edge = 0;
                        }

                        total += edge;
                        var inner = total - edge; // width between center of first and last character
                        double factor;
                        // Example: w = 100, edge = 10, inner = 45 and scaleX = -1 give factor (100
                        // - 10) / 45 / 1 = 2. When FTCompare._f4083_ holds for inner, the factor
                        // is just the magnitude of scaleX.
                        if (FTCompare._f4083_(inner))
                        {
                            factor = Math.Abs(scaleX);
                        }
                        else
                        {
                            factor = ((Math.Abs(w) - edge) / inner) / Math.Abs(scaleX);
                        }

                        return factor;
                    }

                    /// <summary>
                    /// Places text at (x1, y1) using the widths from MeasureCharacterWidths, in one
                    /// of three ways: the whole string in a single call, a script-aware layout from
                    /// TextMeasure.FmtLabels, or one call per character. In the per-character case
                    /// each step is the character width minus a uniform squeeze. Each draw goes to
                    /// the cache when one is set, and otherwise to e.
                    /// </summary>
                    private static void DrawSpacedText(Graphics e, SolidBrush brush,
                    double x1, double y1,
                    double box_w, // width of the box
                    double w, // resulting width
                    ComponentGraphics.TextAlignHor align, string text, Font drawFont,
                    StringFormat format,
                    double[] charWidths, // character advance widths
                    double scale) // scaling factor
                    {
                        try
                        {
                            if (drawFont.Size < 0.1) return; // this happens if the font is very small
                            var i = text.Length;
                            var pos = x1;
                            // c becomes the sum of all character widths. Empty text fails at
                            // charWidths[0] and ends in the outer catch with nothing drawn.
                            var c = charWidths[0];
                            var hasScripts = false;
                            // Script markup is honoured only when SharedResources._f3354_ is set;
                            // otherwise "^{" and "_{" are drawn as ordinary characters.
                            if (SharedResources._f3354_ && (text.Contains("^{") || text.Contains("_{")))
                                hasScripts = true;
                            for (int j = 1; j < i; j++)
                                c += charWidths[j];
                            // The surplus of measured width over the target is shared among i + 1
                            // gaps and subtracted from each step. Example: c = 110, w = 100 and
                            // nine characters give squeeze 1, so each character sits one unit
                            // closer to the previous one. A negative squeeze spreads the text
                            // instead.
                            var squeeze = (c - w) / (i + 1);
                            // While SharedResources.SVG is set, text is only ever squeezed, never
                            // spread beyond its measured width.
                            if (squeeze <= 0 && SharedResources.SVG != null) squeeze = 0;
                            bool ok = false;
                            if (!hasScripts)
                            {
                                // Right-to-left text is also drawn whole, because the
                                // per-character loops advance in storage order from left to right.
                                if (Math.Abs(squeeze * i) < 1 || TextDirection.IsAnyCharacterRightToLeft(text))
                                {
                                    // draw all text at one position if the characters are compressed less than one pixel width
                                    if (SharedResources.global_drawing_cache != null)
                                        SharedResources.global_drawing_cache.AddText(text, drawFont, brush, (float)pos,
                                            (float)y1, format, e.Transform);
                                    else
                                        e.DrawString(text, drawFont, brush,
                  (float)pos, (float)y1, format);
                                    ok = true;
                                }
                            }

                            if (hasScripts)
                            {
                                // Alignment and line alignment are saved because the script layout
                                // forces both to Near on the shared StringFormat. The finally
                                // block puts them back even when drawing throws, so the caller's
                                // format is unchanged afterwards.
                                StringAlignment templ = format.Alignment;
                                StringAlignment oldla = format.LineAlignment;

                                try
                                {
                                    List<TextDrawItem> parts = new List<TextDrawItem>();
                                    var oldf = drawFont;
                                    // Sub- and superscript pieces use the same font name and style
                                    // at 70 percent of the size.
                                    var scriptFont = SharedResources.GetFont(null, drawFont.Name, oldf.Size * 0.7f, oldf.Style);

                                    if (hasScripts)
                                    {
                                        // With Near forced below, y1 is moved from the centre or
                                        // bottom reference up to the top of the line, using the
                                        // font height.
                                        if (format.LineAlignment == StringAlignment.Center)
                                            y1 -= drawFont.Height / 2;
                                       else
                                        if (format.LineAlignment == StringAlignment.Far)
                                            y1 -= drawFont.Height;
                                        format.LineAlignment = StringAlignment.Near;
                                        format.Alignment = StringAlignment.Near;

                                    }
                                    double extent = 0;
                                    bool flag;
                                    foreach (var l in TextMeasure.FmtLabels(e, text, drawFont, out flag))
                                    {
                                        // Each label is fitted to box_w: scale is box_w divided by
                                        // the label width, limited to the range -1 to 1, so labels
                                        // are compressed but never stretched. This replaces the
                                        // incoming scale argument.
                                        scale = box_w / l.Width;
                                        if (scale > 1)
                                            scale = 1;
                                        if (scale < -1)
                                            scale = -1;

                                        foreach (var p in l.Positions)
                                        {
                                            // Positions for which FTCompare._f4083_ does not hold
                                            // on the vertical offset use the script font; the
                                            // others use drawFont.
                                            if (!FTCompare._f4083_(p.Location.Y))
                                                oldf = scriptFont;
                                            else
                                                oldf = drawFont;
                                            // Pieces are collected first because the alignment
                                            // shift depends on the total extent, which is known
                                            // only after every piece is positioned. Each piece
                                            // also stores the current transform for the cache.
                                            parts.Add(new TextDrawItem() { str = p.Text, font = oldf, _ff06_ = brush, x = (float)((pos + p.Location.X * scale)),
                                                y = (float)(y1 + p.Location.Y), _f28ae_ = format, m=e.Transform});
                                            // extent tracks the right end of the farthest piece:
                                            // its scaled offset plus its unscaled width.
                                            extent = Math.Max(extent, p.Location.X * scale + p.Width);
                                       } // foreach
                                    }
                                    {
                                        float dx = 0;

                                        // Right alignment moves every piece left by the full
                                        // extent, so the text ends at x1; centre alignment moves
                                        // it by half. With extent 80, for example, right-aligned
                                        // text spans x1 - 80 to x1.
                                        if (align == ComponentGraphics.TextAlignHor.Right)
                                            dx = (float)(-extent);
                                        if (align == ComponentGraphics.TextAlignHor.Center)
                                            dx = (float)(-extent / 2);

                                        foreach (var j in parts)
                                        {
                                            if (SharedResources.global_drawing_cache != null)
                                                SharedResources.global_drawing_cache.AddText(j.str, j.font, j._ff06_, (float)(j.x + dx), (float)j.y, j._f28ae_, j.m);
                                            else
                                                e.DrawString(j.str, j.font, j._ff06_, j.x + dx, j.y, j._f28ae_);
                                        }
                                    }

                                    ok = true;
                                }
                                finally
                                {
                                    // reset settings
                                    format.Alignment = templ;
                                    format.LineAlignment = oldla;
                                }
                            }
                            // Per-character placement runs only when neither whole-string path has
                            // drawn.
                            if (!ok)
                            {
                                // Left: each character starts where the previous advance ended,
                                // less the squeeze. Widths 7, 5 and 6 with squeeze 1 put the
                                // characters at x1, x1 + 6 and x1 + 10.
                                if (align == ComponentGraphics.TextAlignHor.Left)
                                {
                                    for (int j = 0; j < i; j++)
                                    {
                                        if (SharedResources.global_drawing_cache != null)
                                            SharedResources.global_drawing_cache.AddText(text.Substring(j, 1), drawFont,
                                            brush,(float)pos, (float)y1, format, e.Transform);
                                        else
                                        e.DrawString(text.Substring(j, 1), drawFont, brush,
                                        (float)pos, (float)y1, format);
                                        pos += charWidths[j] - squeeze;
                                    }
                                }
                                else if (align == ComponentGraphics.TextAlignHor.Right)
                                {
                                    // Right: characters are drawn from last to first while pos
                                    // walks leftward from x1, using the Far alignment that
                                    // DrawString sets for right alignment, so the last character
                                    // ends at x1.
                                    for (int j = i - 1; j >= 0; j--)
                                    {
                                        if (SharedResources.global_drawing_cache != null)
                                            SharedResources.global_drawing_cache.AddText(text.Substring(j, 1), drawFont, brush,                                    (float)pos,
                                  (float)y1, format, e.Transform);
                                        else
                                        e.DrawString(text.Substring(j, 1), drawFont, brush,
                                        (float)pos, (float)y1, format);
                                        pos -= charWidths[j] - squeeze;
                                    }
                                }
                                else
                                {
                                    // Centre: pos is moved left by half the scaled total width,
                                    // corrected by half the first width, so that the first
                                    // character is centred there. Each later step is the mean of
                                    // two neighbouring widths minus the squeeze. With widths 6 and
                                    // 8, scale 1 and no squeeze, pos starts at x1 - 4 and the
                                    // second character is drawn at x1 + 3, so the text spans x1 -
                                    // 7 to x1 + 7.
                                    pos -= (Math.Abs(c * scale) / 2) - (charWidths[0] / 2) * scale;

                                    for (int j = 0; j < i; j++)
                                    {
                                        if (SharedResources.global_drawing_cache != null)
                                            SharedResources.global_drawing_cache.AddText(text.Substring(j, 1), drawFont, brush,                                    (float)pos,
          (float)y1, format, e.Transform);
                                        else
                                        e.DrawString(text.Substring(j, 1), drawFont, brush,
                                        (float)pos, (float)y1, format);
                                        // No step follows the last character, so index j + 1 never
                                        // passes the end of the array.
                                        if (j < (i - 1))
                                            pos += (charWidths[j] + charWidths[j + 1]) / 2  - squeeze;
                                    }
                                }
                            }
                        }
                        catch // cannot display text, but still has to continue
                        {
                        }
                    }


                    /// <summary>
                    /// Adapts a StringFormat-based call. Only the two alignments of format are
                    /// kept. TextRenderer's measured width is used when w is not positive, and its
                    /// height becomes the box height. The font size is multiplied by
                    /// SharedResources.dpi_scale, and the text is drawn as non-box text without a
                    /// base matrix.
                    /// </summary>
                    public static void DrawString(System.Drawing.Graphics g, string str, Font font, SolidBrush brush, double x, double y, double w, StringFormat format)
                    {
                        FTComponent.ComponentGraphics.TextAlignHor horAlign = FTConvert.TextHorAlignment(format.Alignment);
                        FTComponent.ComponentGraphics.TextAlignVer verAlign = FTConvert.TextVerAlignment(format.LineAlignment);

                        Size size = TextRenderer.MeasureText(g, str, font);

                        DrawString(g, null, brush, (double)x, (double)y, w > 0 ? (double)w : size.Width, (double)size.Height, font.Name, font.Size * SharedResources.dpi_scale, horAlign, verAlign, font.Style, str, false, false);
                    }

                    /// <summary>
                    /// Draws a string into a box with given attributes. Rotation and perspective has been 
                    /// partially implemented.
                    /// </summary>
                    public static void DrawString(System.Drawing.Graphics e, 
                        System.Drawing.Drawing2D.Matrix myMatrix,
                        SolidBrush brush,
                    double x1, double y1, double w, double h,
                        string font_name,
                    double height,
                    FTComponent.ComponentGraphics.TextAlignHor horAlign,
                    FTComponent.ComponentGraphics.TextAlignVer verAlign, FontStyle attribs,
                    string text, bool is_boxtext, bool ldots)
                    {
                        // Returns without drawing while _f3376_ is set, when FTCompare._f3bf1_
                        // holds for height, w or h against 0, or when text is null.
                        if (_f3376_) return;
                        if (FTCompare._f3bf1_(height, 0) || FTCompare._f3bf1_(w, 0) ||
                        FTCompare._f3bf1_(h, 0))
                            return;
                        if (text == null)
                            return;
                        float inv = 1;
                        // A negative font height asks for vertically mirrored text: the size is
                        // made positive and inv = -1 later flips the y axis through the transform.
                        if (height < 0)
                        {
                            height = -height;
                            inv = -1f;
                        }

                        try
                        {
                            Font drawFont = SharedResources.GetFont(e, font_name, height, attribs);
                            StringFormat sf = new StringFormat();
                            // Right-to-left text gets the DirectionRightToLeft flag. The
                            // alignments map Left and Top to Near, Right and Bottom to Far, and
                            // anything else to Center.
                            if(TextDirection.IsAnyCharacterRightToLeft(text))
                                sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                            if (horAlign == TextAlignHor.Left)
                                sf.Alignment = StringAlignment.Near;
                            else
                                if (horAlign == TextAlignHor.Right)
                                sf.Alignment = StringAlignment.Far;
                            else
                                sf.Alignment = StringAlignment.Center;
                            if (verAlign == TextAlignVer.Top)
                                sf.LineAlignment = StringAlignment.Near;
                            else
                                if (verAlign == TextAlignVer.Bottom)
                                sf.LineAlignment = StringAlignment.Far;
                            else
                                sf.LineAlignment = StringAlignment.Center;
                            if (is_boxtext)
                            {
                                // Box text shrinks the font in steps of 0.5 from its starting size
                                // until the measured text fits w by h or the size reaches 0.5. The
                                // layout area of ten times the box keeps the box itself from
                                // limiting the measurement.
                                double h_txt = drawFont.Size; // text height
                                SizeF sfo = new SizeF((float)Math.Abs(w)*10, (float)Math.Abs(h)*10); // reference to remain unscaled

                                while (true)
                                {
                                    SizeF sf2 = e.MeasureString(text, drawFont, sfo, sf);
                                    if (!ldots)
                                    {
                                        if (((sf2.Width > w) || (sf2.Height > h)) && (drawFont.Size > 0.5))
                                            drawFont = SharedResources.GetFont(e, font_name, h_txt -= 0.5, attribs);
                                        else break;
                                    }
                                    else
                                    {
                                        // With ldots, only excess height shrinks the font. Text
                                        // that is too wide and has at least four characters is cut
                                        // instead, with its last four characters replaced by
                                        // "...", making it one character shorter per pass:
                                        // "Temperature" becomes "Tempera...", then "Temper...".
                                        // Text with fewer than four characters is left as it is.
                                        if (sf2.Height > h)
                                        {
                                            if (drawFont.Size <= 0.5) break;
                                            drawFont = SharedResources.GetFont(e, font_name, h_txt -= 0.5, attribs);
                                        }
                                        else
                                        if (sf2.Width > w && text.Length>=4)
                                        {
                                            text = text.Remove(text.Length - 4) + "...";
                                        } else break;
                                    }
                                }

                                // Box text is drawn into the rounded box rectangle straight onto
                                // e, with the StringFormat alignment doing the placement. It does
                                // not use the drawing cache or the spacing code.
                                e.DrawString(text, drawFont, // draw the text
                                brush, new Rectangle((int)Math.Round(x1), (int)Math.Round(y1),
                                (int)Math.Round(w), (int)Math.Round(h)), sf);
                            }
                            else
                            {
                                sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces; // added to ensure that leading / trailing space required for micro typo can stick out
                                var sfo = new SizeF((float)Math.Abs(w)*10, (float)Math.Abs(h)*10);
                                var sz = e.MeasureString(text, drawFont);
                                GraphicsState state = null;
                                bool ownMatrix = false;
                                // r takes the sign of w relative to the measured width, so a
                                // negative w mirrors the text horizontally. It is further
                                // multiplied by SharedResources._f3398_ unless FTCompare._f3bf1_
                                // holds for that value and 1.
                                double r = Math.Sign(w / (double)sz.Width);
                                if (!FTCompare._f3bf1_(SharedResources._f3398_, 1))
                                    r *= SharedResources._f3398_;
                                // A transform is set only when r or inv differ from 1 by
                                // FTCompare._f3bf1_. The prepended translate, scale, translate act
                                // on points in reverse order: (x1, y1) times svg_scale is moved to
                                // the origin, scaled by r and inv, moved back, and then the base
                                // matrix applies. With r = -1, x1 = 10 and svg_scale 1, x = 15
                                // maps to 5, mirroring around x = 10.
                                if (!FTCompare._f3bf1_(r, 1) || !FTCompare._f3bf1_(inv, 1))
                                {
                                    Matrix matrix;
                                    if(myMatrix==null)
                                    {
                                        matrix = new Matrix();
                                        ownMatrix = true;
                                    } else
                                        matrix = myMatrix.Clone(); // matrix must only be cloned once
                                    r = Math.Sign(w / (double)sz.Width);
                                    if (!FTCompare._f3bf1_(SharedResources._f3398_, 1))
                                        r *= SharedResources._f3398_;
                                    matrix.Translate((float)(x1 * SharedResources.svg_scale), (float)(y1 * SharedResources.svg_scale), MatrixOrder.Prepend);
                                    matrix.Scale((float)r, inv, MatrixOrder.Prepend);
                                    matrix.Translate((float)(-x1 * SharedResources.svg_scale), (float)(-y1 * SharedResources.svg_scale), MatrixOrder.Prepend);
                                    // The graphics state is saved only for a newly created matrix;
                                    // with a caller matrix, the finally block resets e.Transform
                                    // to that matrix instead.
                                    if (ownMatrix)
                                        state = e.Save();
                                    e.Transform = matrix;
                                }
                                try // to catch graphics exception that can occur by not knowing the transformation
                                {

                                    double[] charWidths;
                                    // Character widths are measured under the transform just set.
                                    // The returned factor is used only when FTCompare._f3bf1_
                                    // holds for SharedResources._f3398_ against 1.
                                    var factor = MeasureCharacterWidths(e, w,
                                    horAlign, text, drawFont, sf, sfo, r, out charWidths);
                                    // Otherwise w and every character width are divided by
                                    // _f3398_, and a fixed scale of 0.9 is passed in place of the
                                    // factor.
                                    if (!FTCompare._f3bf1_(SharedResources._f3398_, 1))
                                    {
                                        w /= SharedResources._f3398_;
                                        for (var i = 0; i < charWidths.Length; i++)
                                            charWidths[i] /= SharedResources._f3398_;
                                        DrawSpacedText(e, brush,
                                        x1, y1,
                        w, w, horAlign, text, drawFont, sf, charWidths, 0.9);
                                    } else
                                        DrawSpacedText(e, brush,
                                        x1, y1,
                        w, w, horAlign, text, drawFont, sf, charWidths, factor);
                                } catch
                                {
                                }
                                finally
                                {
                                    // When no state was saved and there is no caller matrix, the
                                    // transform is left alone, since none was assigned in that
                                    // case.
                                    if (state != null)
                                    {
                                        e.Restore(state);
                                    }
                                    else
                                        if (myMatrix != null)
                                        e.Transform = myMatrix;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
    }
}
