/*
 * Draws a text label with GDI+ and adds extra marks around chosen characters: lines over index
 * ranges, up and down arrows, and red error marks. DrawLabelText lets parse_grafcet_text rewrite
 * the text and fill index lists, then draws the text in one of three ways. If no marks and no "^{"
 * or "_{" groups are present, it makes one DrawString call. If marks are present it draws
 * character by character, and if script groups are present it draws segment by segment. Mark
 * positions come from GetCharRangeBox, which uses MeasureCharRange unless the text holds script
 * groups. DrawLabelToPdf and DrawLabelToSvg forward to DrawSvgPdfLabel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms.VisualStyles;
using System.Xml.Linq;
using LantaLix;
namespace GalriVia
{
    // graphics
    public partial class FTComponent
    {
        public partial class ComponentGraphics
        {
            public partial class LayerInfo
            {
                // String drawing function
                public partial struct LayerPrimitive
                {
                    /// <summary>
                    /// Every failure inside is swallowed by the outer catch, so a label may be left
                    /// partly drawn. The caller's StringFormat is only copied, never changed.
                    /// </summary>
                    public static void DrawLabelText(Graphics e, string text, Font font, SolidBrush _ff06_, int x, int y, StringFormat string_format)
                    {
                        try
                        {
                            // The font height in pixels is the scale for every offset below: the
                            // zoom/8 nudge to the left, the pen widths, and the layout box in
                            // MeasureCharRange.
                            double zoom = font.Height;

                            // These three lists run in parallel and share the index j. subend is
                            // used as an exclusive end, so subbeg 2 with subend 5 covers
                            // characters 2 to 4.
                            List<int> subbeg = new List<int>();
                            List<int> subend = new List<int>();
                            List<int> hijibegin = new List<int>();

                            // Each entry is a single character index into the parsed text.
                            List<int> upArrows = new List<int>();
                            List<int> downArrows = new List<int>();

                            List<int> errorMarks = new List<int>();

                            // If parsing throws, text keeps its unparsed value while the lists
                            // keep whatever was added before the throw. The loops further down
                            // skip indices that fall past the end of the text.
                            try
                            {
                                text = parse_grafcet_text(text, subbeg, subend, hijibegin, upArrows, downArrows, errorMarks);
                            }
                            catch
                            {
                            }

                            // Script groups get their own layout only when SharedResources._f3354_
                            // is set. Otherwise "^{" and "_{" are drawn as plain characters.
                            bool hasSubSuper = SharedResources._f3354_ && (text.Contains("^{") || text.Contains("_{"));

                            // The fast path is taken only when there are no script groups, no
                            // ranges, no arrows and no error marks.
                            if (!hasSubSuper && subbeg.Count < 1 && upArrows.Count < 1 && downArrows.Count < 1 && errorMarks.Count < 1)
                            {
                                e.DrawString(text, font, errorMarks.Count < 1 ? ((Brush)_ff06_) : SharedResources.GetBrush(Color.Red), x, y, string_format);
                            }
                            else
                            {

                                // Placement is computed by hand from measured boxes, so this copy
                                // is forced to Near. That keeps DrawString from aligning a second
                                // time.
                                StringFormat o_format = new StringFormat(string_format);
                                o_format.Alignment = StringAlignment.Near;

                                if (!hasSubSuper)
                                {
                                    // draw character by character
                                    RectangleF rct_0 = GetCharRangeBox(e, text, font, x, y, string_format, zoom, 0, text.Length - 1);
                                    // The whole string is measured with the caller's alignment,
                                    // but only its width is kept. That width is used to shift each
                                    // character box.
                                    float fullwidth = rct_0.Width;
                                    for (int k = 0; k < text.Length; k++)
                                    {
                                        string ch = text.Substring(k, 1);
                                        RectangleF rect = GetCharRangeBox(e, text, font, x, y, o_format, zoom, k, k);
                                        // Example: with Far alignment, a fullwidth of 60 and a
                                        // character box at x+10, the character is drawn at x-50.
                                        // The string then ends at x.
                                        if (string_format.Alignment == StringAlignment.Far) rect.X -= fullwidth;
                                        if (string_format.Alignment == StringAlignment.Center) rect.X -= fullwidth / 2;
                                        // Only x is taken from the box. y is passed through
                                        // unchanged and o_format's LineAlignment places it
                                        // vertically.
                                        e.DrawString(ch, font, errorMarks.Count < 1 ? ((Brush)_ff06_) : SharedResources.GetBrush(Color.Red), (int)(rect.X - zoom / 8), y, o_format);
                                    }
                                }
                                else
                                {
                                    // draw string group by group first.
                                    // so force LineAlignment to Near 
                                    o_format.LineAlignment = StringAlignment.Near;
                                    // for calculate maximal rectangle
                                    RectangleF rct_0 = GetCharRangeBox(e, text, font, x, y, o_format, zoom, 0, text.Length - 1);
                                    // o_format now has both alignments set to Near, so rct_0 gives
                                    // the full block size. The loop below uses it to apply the
                                    // caller's Far or Center alignment.
                                    float fullwidth = rct_0.Width;
                                    float fullheight = rct_0.Height;

                                    // then draw subs_super script and underlines.
                                    int pos = 0;
                                    // pos always advances by m, which is never below 1, so the
                                    // loop ends.
                                    while (pos < text.Length)
                                    {
                                        int m = 1;
                                        // Because && binds tighter than ||, the pos < text.Length
                                        // - 2 limit applies only to "_{". A "^{" is matched at any
                                        // position.
                                        bool isScript = (pos < text.Length - 2 && text.Substring(pos).StartsWith("_{")) || text.Substring(pos).StartsWith("^{");
                                        if (isScript)
                                        {
                                            // The group grows until the last character taken is
                                            // '}' and the next text does not open another group.
                                            // Adjacent groups therefore stay together. Example:
                                            // for "X_{ab}Y" at pos 1, m reaches 5 and the segment
                                            // is "_{ab}".
                                            while (pos + m < text.Length)
                                            {
                                                m++;
                                                if (m >= text.Length || (text[pos + m - 1] == '}' && !text.Substring(pos + m).StartsWith("_{") && !text.Substring(pos + m).StartsWith("^{")))
                                                    break;
                                            }
                                        }
                                        // If a marked range starts at pos and is longer than m,
                                        // the whole range becomes one segment. Only the first
                                        // matching entry is checked.
                                        for (int j = 0; j < subbeg.Count; j++)
                                        {
                                            if (subbeg[j] == pos)
                                            {
                                                if (subend[j] - pos <= m)
                                                    break;
                                                m = subend[j] - pos;
                                                break;
                                            }
                                        }
                                        string segment = text.Substring(pos, m);
                                        // The box is measured on the full text, so script groups
                                        // earlier in the string shift the start of this segment.
                                        RectangleF segRect = GetCharRangeBox(e, text, font, x, y, o_format, zoom, pos, pos + m - 1);
                                        // In GetCharRangeBox, Near places Y half a line below y.
                                        // Subtracting half the height here puts the segment back
                                        // at its top edge.
                                        segRect.Y -= segRect.Height / 2;
                                        if (string_format.Alignment == StringAlignment.Far) segRect.X -= fullwidth;
                                        if (string_format.Alignment == StringAlignment.Center) segRect.X -= fullwidth / 2;

                                        // The caller's vertical alignment is applied by hand,
                                        // using the height of the whole block.
                                        if (string_format.LineAlignment == StringAlignment.Far) segRect.Y -= fullheight;
                                        if (string_format.LineAlignment == StringAlignment.Center) segRect.Y -= fullheight / 2;

                                        // This DrawString overload takes the measured segment
                                        // width along with the position.
                                        DrawString(e, segment, font, errorMarks.Count < 1 ? _ff06_ : SharedResources.GetBrush(Color.Red),
                                            (int)(segRect.X - zoom / 8), segRect.Y,
                                            segRect.Width, o_format);

                                        pos += m;
                                    }
                                }
                            }

                            // The line width scales with font height and with the device DpiX
                            // against _f3600_. It turns red whenever any error mark exists.
                            Pen pen = SharedResources.GetPen(errorMarks.Count < 1 ? _ff06_.Color : Color.Red, (zoom / 12) / 2 * e.DpiX / _f3600_);

                            // raw strings are finished.
                            // draw underlines
                            if (subbeg.Count > 0)
                            {
                                // for MeasureString
                                StringFormat n_format = new StringFormat(string_format);
                                n_format.Alignment = StringAlignment.Near;
                                // This measure uses the caller's alignment. Only its width is
                                // used, for the same Far or Center shift as the text.
                                RectangleF rct_0 = GetCharRangeBox(e, text, font, x, y, string_format, zoom, 0, text.Length - 1);
                                float fullwidth = rct_0.Width;


                                for (int j = 0; j < subbeg.Count; j++)
                                {
                                    int ubeg = subbeg[j];
                                    // subend is exclusive, so its last character is subend-1.
                                    // Empty ranges and ranges that reach past the text are
                                    // skipped.
                                    int uend = subend[j] - 1;
                                    if (ubeg > uend) continue;
                                    if (text.Length <= ubeg) continue;
                                    if (text.Length <= uend) continue;

                                    RectangleF r_seg = GetCharRangeBox(e, text, font, x, y, n_format, zoom, ubeg, uend);

                                    if (string_format.Alignment == StringAlignment.Far) r_seg.X -= fullwidth;
                                    if (string_format.Alignment == StringAlignment.Center) r_seg.X -= fullwidth / 2;

                                    double lineHeight = r_seg.Height * (1.3 + (0.333 * (double)hijibegin[j]));

                                    // The line spans the full width of the measured range, at the
                                    // same height from start to end.
                                    e.DrawLine(pen,
                                        new PointD(r_seg.X, r_seg.Y - lineHeight / 2)._f3327_(),
                                        new PointD(r_seg.X + r_seg.Width, r_seg.Y - lineHeight / 2)._f3327_());
                                }
                            }
                            // draw up arrows
                            if (upArrows.Count > 0)
                            {
                                StringFormat n_format = new StringFormat(string_format);
                                n_format.Alignment = StringAlignment.Near;
                                // The same width measure and shift are repeated here for arrow
                                // positions.
                                RectangleF rct_0 = GetCharRangeBox(e, text, font, x, y, string_format, zoom, 0, text.Length - 1);
                                float fullwidth = rct_0.Width;

                                for (int j = 0; j < upArrows.Count; j++)
                                {
                                    int idx = upArrows[j];
                                    if (text.Length <= idx) continue;

                                    RectangleF r_seg = GetCharRangeBox(e, text, font, x, y, n_format, zoom, idx, idx);
                                    if (string_format.Alignment == StringAlignment.Far) r_seg.X -= fullwidth;
                                    if (string_format.Alignment == StringAlignment.Center) r_seg.X -= fullwidth / 2;
                                    // The shaft sits at the left edge of the character and spans
                                    // 0.8 of its height, centred on Y. The head is 1.6 character
                                    // widths across.
                                    double ax = r_seg.X;
                                    double ah = r_seg.Height * 0.8;
                                    double w = r_seg.Width * 1.6;

                                    // vertical line
                                    e.DrawLine(pen, new PointD(ax, r_seg.Y - ah / 2)._f3327_(), new PointD(ax, r_seg.Y + ah / 2)._f3327_());
                                    // 上向きの矢印
                                    e.DrawLine(pen, new PointD(ax - w / 2, r_seg.Y - ah / 6)._f3327_(), new PointD(ax, r_seg.Y - ah / 2)._f3327_());
                                    // Both head strokes meet at the top of the shaft. Their outer
                                    // ends are a third of the shaft height lower, at Y - ah/6.
                                    e.DrawLine(pen, new PointD(ax + w / 2, r_seg.Y - ah / 6)._f3327_(), new PointD(ax, r_seg.Y - ah / 2)._f3327_());
                                }
                            }
                            // draw down arrows
                            if (downArrows.Count > 0)
                            {
                                StringFormat n_format = new StringFormat(string_format);
                                n_format.Alignment = StringAlignment.Near;
                                RectangleF rct_0 = GetCharRangeBox(e, text, font, x, y, string_format, zoom, 0, text.Length - 1);
                                float fullwidth = rct_0.Width;

                                for (int j = 0; j < downArrows.Count; j++)
                                {
                                    int idx = downArrows[j];
                                    // Down arrows mirror the up arrows. The head strokes meet at
                                    // the bottom of the shaft, and their outer ends lie at Y +
                                    // ah/6.
                                    if (text.Length <= idx) continue;

                                    RectangleF r_seg = GetCharRangeBox(e, text, font, x, y, n_format, zoom, idx, idx);
                                    if (string_format.Alignment == StringAlignment.Far) r_seg.X -= fullwidth;
                                    if (string_format.Alignment == StringAlignment.Center) r_seg.X -= fullwidth / 2;
                                    double ax = r_seg.X;
                                    double ah = r_seg.Height * 0.8;
                                    double w = r_seg.Width * 1.6;

                                    // vertical line
                                    e.DrawLine(pen, new PointD(ax, r_seg.Y - ah / 2)._f3327_(), new PointD(ax, r_seg.Y + ah / 2)._f3327_());
                                    // 下向きの矢印
                                    e.DrawLine(pen, new PointD(ax - w / 2, r_seg.Y + ah / 6)._f3327_(), new PointD(ax, r_seg.Y + ah / 2)._f3327_());
                                    e.DrawLine(pen, new PointD(ax + w / 2, r_seg.Y + ah / 6)._f3327_(), new PointD(ax, r_seg.Y + ah / 2)._f3327_());
                                }
                            }
                            // draw error marks
                            if (errorMarks.Count > 0)
                            {
                                StringFormat n_format = new StringFormat(string_format);
                                n_format.Alignment = StringAlignment.Near;
                                RectangleF rct_0 = GetCharRangeBox(e, text, font, x, y, string_format, zoom, 0, text.Length - 1);
                                float fullwidth = rct_0.Width;

                                for (int j = 0; j < errorMarks.Count; j++)
                                {
                                    int idx = errorMarks[j];
                                    if (text.Length <= idx) continue;

                                    RectangleF r_seg = GetCharRangeBox(e, text, font, x, y, n_format, zoom, idx, idx);
                                    if (string_format.Alignment == StringAlignment.Far) r_seg.X -= fullwidth;
                                    if (string_format.Alignment == StringAlignment.Center) r_seg.X -= fullwidth / 2;
                                    // The mark lies 0.65 line heights below Y, under the
                                    // character, while range lines go above it.
                                    double ah = r_seg.Height * 1.3;

                                    // This pen is always red and thicker than the shared pen.
                                    // Example: with zoom 24 the width is 3.
                                    e.DrawLine(SharedResources.GetPen(Color.Red, zoom / 12 + 1),
                                        new PointD(r_seg.X, r_seg.Y + ah / 2)._f3327_(),
                                        new PointD(r_seg.X + r_seg.Width, r_seg.Y + ah / 2)._f3327_());
                                }
                            }

                        }
                        catch
                        {
                        }
                    }

                    /// <summary>
                    /// Returns the box of characters begin_pos to end_pos. Its Y is a mid-line
                    /// reference rather than a top edge. Text with script groups is measured by
                    /// stepping hwy over each index, because GDI+ range measurement would count the
                    /// group markers as drawn glyphs.
                    /// </summary>
                    private static RectangleF GetCharRangeBox(Graphics e, string text, Font font, int x, int y, StringFormat format, double zoom, int begin_pos, int end_pos, bool fore_sub_super_script = false)
                    {
                        // o gathers the text, graphics, font and end_pos, and is passed by ref to
                        // hwy for every index.
                        awa o;
                        o.text = text;
                        o.e = e;
                        o.font = font;
                        o.end_pos = end_pos;

                        // Text without groups is measured by GDI+ directly, unless
                        // fore_sub_super_script forces the stepping path.
                        if (!fore_sub_super_script && !o.text.Contains("_{") && !o.text.Contains("^{"))
                        {
                            return MeasureCharRange(o.e, o.text, o.font, x, y, format, zoom, begin_pos, o.end_pos);
                        }
                        // This loop runs once, so the catch can fall through to the empty
                        // rectangle at the end.
                        for (int k = 0; k < 1; k++)
                        {
                            try
                            {
                                double lx = x;
                                double ly = y;

                                double hhgt = 0;
                                double h = 1;
                                double h0 = 0;
                                double h1 = 0;
                                double sscri0 = 0;
                                double sscri1 = 0;

                                int i;

                                // hhgt builds up across all three loops and is never reset. After
                                // this first loop it holds the advance before begin_pos.
                                for (i = 0; i < begin_pos; i++)
                                    hwy(i, ref hhgt, ref h, ref h0, ref h1,
                                        ref sscri0, ref sscri1, ref o);

                                lx = x + hhgt;

                                // The per-run state is cleared between ranges, with h set back to
                                // 1. Script state from before begin_pos therefore does not carry
                                // into the measured range.
                                h = h0 = h1 =
                                sscri0 = sscri1 = 0;
                                h = 1;

                                for (i = begin_pos; i <= o.end_pos; i++)
                                    hwy(i, ref hhgt, ref h, ref h0, ref h1,
                                        ref sscri0, ref sscri1, ref o);

                                // The range width is the growth of hhgt over the second loop.
                                // Example: if hhgt is 30 after the first loop and 55 after the
                                // second, the width is 25.
                                double width = hhgt - (lx - x);

                                // The rest of the text is stepped only so that hhgt ends as the
                                // total width. The Center shift below needs that total.
                                if (o.end_pos < o.text.Length - 1)
                                {
                                    h = h0 = h1 =
                                    sscri0 = sscri1 = 0;
                                    h = 1;

                                    for (i = o.end_pos + 1; i < o.text.Length; i++)
                                        hwy(i, ref hhgt, ref h, ref h0, ref h1,
                                            ref sscri0, ref sscri1, ref o);
                                }

                                // Only Center shifts the box here. Far is left to callers, which
                                // subtract the full width themselves.
                                if (format.Alignment == StringAlignment.Center)
                                    lx -= hhgt / 2;

                                // The height is one line of the font, whatever the range holds.
                                SizeF rr = o.e.MeasureString("#", o.font);
                                double height = rr.Height;
                                // Example: with a height of 20 and y = 100, Near gives ly = 110,
                                // Far gives 90 and Center keeps 100.
                                if (format.LineAlignment == StringAlignment.Far)
                                {
                                    ly -= height / 2;
                                }
                                else if (format.LineAlignment == StringAlignment.Near)
                                {
                                    ly += height / 2;
                                }

                                RectangleD result = new RectangleD(lx, ly, width, height);


                                return result.ToRectangleF();
                            }
                            catch
                            {
                            }
                        }

                        return new RectangleF();
                    }
                    /// <summary>
                    /// Uses GDI+ range measurement. Bounds for the chosen range and for the whole
                    /// text are taken in one call, and the range box is then moved so it lines up
                    /// with the same x and y the drawing code uses.
                    /// </summary>
                    private static RectangleF MeasureCharRange(Graphics e, string text, Font font, int x, int y, StringFormat format, double zoom, int begin_pos, int end_pos)
                    {
                        // The transform is reset below, so the caller's state is saved here and
                        // restored on both the success and the failure path.
                        var o_state = e.Save();
                        for (int k = 0; k < 1; k++)
                        {
                            try
                            {
                                var fm = new StringFormat(format);
                                // Range 0 is the requested span and range 1 the whole text. Only
                                // the whole text's height is used.
                                var r = new CharacterRange[] {
                                new CharacterRange(begin_pos, end_pos - begin_pos + 1),
                                new CharacterRange(0, text.Length)
                                };
                                fm.SetMeasurableCharacterRanges(r);
                                fm.Alignment = format.Alignment;
                                fm.LineAlignment = format.LineAlignment;
                                // With an identity transform the bounds come back in untransformed
                                // coordinates, matching the x and y passed in.
                                e.Transform = new Matrix();
                                // The layout box is large enough that the text should not wrap.
                                // Example: with zoom 12 and 5 characters it is 1200 by 1200.
                                var z = new RectangleD(x, y, 20 * zoom * text.Length, 20 * zoom * text.Length);
                                var rect = z.ToRectangleF();
                                var rg = e.MeasureCharacterRanges(text, font, rect, fm);
                                var b1 = rg[0].GetBounds(e);
                                var b2 = rg[1].GetBounds(e);
                                // Far and Center place the text inside the oversized box. Moving
                                // left by the box width, or half of it, anchors the text at x
                                // instead.
                                if (format.Alignment != StringAlignment.Near)
                                {
                                    if (format.Alignment == StringAlignment.Far)
                                        b1.Offset(-rect.Width, 0);
                                    else if (format.Alignment == StringAlignment.Center)
                                        b1.Offset(-rect.Width / 2, 0);
                                }
                                // Lowering by half the full text height puts Y at the line's
                                // middle, like the Near case in GetCharRangeBox.
                                b1.Offset(0, b2.Height / 2);

                                // The vertical alignment is undone in the same way, using the box
                                // height.
                                if (format.LineAlignment == StringAlignment.Far)
                                    b1.Offset(0, -rect.Height);
                                if (format.LineAlignment == StringAlignment.Center)
                                    b1.Offset(0, -rect.Height / 2);

                                e.Restore(o_state);

                                return b1;
                            }
                            catch
                            {
                            }

                        }
                        // Reached only after an exception; the state is restored and an empty
                        // rectangle is returned.
                        e.Restore(o_state);
                        return new RectangleF();
                    }

                    /// <summary>
                    /// Forwards to DrawSvgPdfLabel with a null SVG builder and null SVG attribute
                    /// strings, passing the PDF alignment codes.
                    /// </summary>
                    public static void DrawLabelToPdf(FTPdfDoc pdf,
                        string text, Font font,
                        Color col,
                        double x, double y, int h_align,
                        int v_align,
                        StringFormat string_format,
                        double zoom_factor, Matrix o_matrix, bool only_sub_super = false)
                    {
                        DrawSvgPdfLabel(pdf, null, text, font, null, col, x, y, h_align, v_align,
                            null, null, string_format, zoom_factor, null, o_matrix, only_sub_super);
                    }

                    /// <summary>
                    /// Forwards to DrawSvgPdfLabel with a null PDF document. The SVG anchor and
                    /// baseline strings replace the numeric alignments, which are passed as 0.
                    /// </summary>
                    public static void DrawLabelToSvg(StringBuilder svg_line, string text, Font font, string font_attributes,
                        Color col, double x,
                        double y, string anchor_attribute, string dominant_baseline,
                        StringFormat string_format, double zoom_factor, string opacity_attribute, Matrix o_matrix,
                        bool only_sub_super = false)
                    {
                        DrawSvgPdfLabel(null, svg_line, text, font, font_attributes, col, x, y, 0, 0,
                            anchor_attribute, dominant_baseline, string_format, zoom_factor, opacity_attribute, o_matrix, only_sub_super);
                    }
                }
            }
        }
    }
}
