/*
 * Renders one label into a PDF document, an SVG string, or both, and also tests whether a string
 * has any characters other than spaces and tabs. DrawSvgPdfLabel first runs the text through
 * FTComponent.parse_grafcet_text, which fills index lists. It then takes one of three paths: a
 * single SVG text element when nothing extra is needed, one element per character when marks must
 * sit over characters, or grouped runs drawn partly in a 70% font when "_{"/"^{" markup is enabled
 * and present. Glyph boxes are measured on a 1×1 bitmap set to six times its resolution, then
 * scaled back and shifted by hand to match the label's alignment. Lines above character ranges and
 * up/down arrows are built from the index lists and mapped through o_matrix before drawing.
 */
using System;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using GalriVia;
using LantaLix;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Numerics;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Runtime.ConstrainedExecution;
using System.Net.Http;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.CompilerServices;

using PDFCanvas = System.Object;
using PDFFont = System.Object;

namespace GalriVia
{
    public partial class FTComponent : FTObject, System.Collections.IEnumerable
    {

        public partial class ComponentGraphics
        {
            public partial class LayerInfo
            {
                public partial struct LayerPrimitive
                {
                    private static void DrawSvgPdfLabel(LantaLix.FTPdfDoc pdf, StringBuilder svg_line, string text, Font font, string font_attributes, Color col, double x, double y, int h_align, int v_align, string anchor_attribute, string dominant_baseline, StringFormat string_format, double zoom_factor, string opacity_attribute, Matrix o_matrix, bool only_sub_super = false)
                    {
                        try
                        {
                            // Font.Height is the line spacing in the font's own units. It is
                            // passed to every GetCharRangeBox call, including those that measure
                            // with the smaller font.
                            double fontsize = font.Height;

                            // The lists are filled by parse_grafcet_text. indx1 and indx2 hold
                            // paired start and exclusive-end positions for lines drawn above
                            // ranges, and indx3h holds a height level for each pair. indx4 and
                            // indx5 hold single positions that get an upward or a downward arrow.
                            // indx3 is only passed to the parser.
                            List<int> indx1 = new List<int>();
                            List<int> indx2 = new List<int>();
                            List<int> indx3 = new List<int>();
                            List<int> indx3h = new List<int>();
                            List<int> indx4 = new List<int>();
                            List<int> indx5 = new List<int>();

                            // With only_sub_super set, the text is used unchanged and every list
                            // stays empty, so no lines or arrows are drawn further down.
                            if (!only_sub_super)
                                text = FTComponent.parse_grafcet_text(text, indx1, indx2, indx3h, indx4, indx5, indx3);

                            // Script layout needs both the shared switch and literal markup. With
                            // the switch on, "a_{1}" gives true and "a_1" gives false.
                            bool use_sub_super = SharedResources._f3354_ && (text.Contains("^{") || text.Contains("_{"));

                            // When there is no script markup, the PDF gets the whole string in one
                            // DrawText call with the caller's alignment codes. In the script case,
                            // PDF text is drawn per glyph further down, so only the colour and
                            // line width are prepared here.
                            if (!use_sub_super && pdf != null)
                            {
                                // Colour channels are divided by 255 to map 0–255 bytes onto 0–1.
                                // For example, R=255 gives 1.0 and A=128 gives about 0.502.
                                pdf.SetFillColor((double)col.R / 255, (double)col.G / 255, (double)col.B / 255, (double)col.A / 255);
                                pdf.DrawText(x, y, text, v_align, h_align);
                                // ResetGraphics clears the state the text was drawn with, so the
                                // colour and the 0.6×zoom line width are set again for the lines
                                // and arrows drawn later.
                                pdf.ResetGraphics();
                                pdf.SetFillColor((double)col.R / 255, (double)col.G / 255, (double)col.B / 255, (double)col.A / 255);
                                pdf.SetLineWidth(0.6 * zoom_factor);
                            }
                            else if (pdf != null)
                            {
                                pdf.SetFillColor((double)col.R / 255, (double)col.G / 255, (double)col.B / 255, (double)col.A / 255);
                                pdf.SetLineWidth(0.6 * zoom_factor);
                            }

                            using (var svg_steps_bmp = new Bitmap(1, 1))
                            {
                                double div = 6;
                                // Measuring at six times the bitmap resolution gives finer glyph
                                // positions. At 96 dpi this is 576 dpi, and every measured
                                // rectangle is divided by div again to return to label units.
                                // (Under Mono a new bitmap reports 0 dpi; its Graphics draws at 96.)
                                double div_res = (svg_steps_bmp.VerticalResolution > 0 ? svg_steps_bmp.VerticalResolution : 96) * div;

                                // https://stackoverflow.com/a/13737272
                                svg_steps_bmp.SetResolution((float)(int)div_res, (float)(int)div_res);

                                using (Graphics svg_steps_g = Graphics.FromImage(svg_steps_bmp))
                                {
                                    // Measurement takes whole-pixel origins. Each measured box is
                                    // later rebased on xi/yi, so the sub-pixel part of x/y does
                                    // not shift any glyph.
                                    int xi = (int)Math.Round(x);
                                    int yi = (int)Math.Round(y);

                                    // This is the full-text box, measured with the caller's own
                                    // format. Only its width is kept, and it is divided by div to
                                    // return to label units. For example, a measured width of 300
                                    // becomes 50, and 50 is the shift used below for right
                                    // alignment.
                                    RectangleF rc = GetCharRangeBox(svg_steps_g, text, font, xi, yi, string_format, fontsize, 0, text.Length - 1, false);
                                    float rc_width = rc.Width;
                                    rc_width /= (float)div;

                                    // Each glyph is measured with near/near alignment so that its
                                    // box is relative to the top-left origin. The caller's
                                    // alignment is then applied by hand using rc_width and
                                    // font.Size, because per-glyph text elements cannot use a
                                    // text-anchor for the whole string.
                                    var format = new StringFormat(string_format);
                                    format.Alignment = StringAlignment.Near;
                                    format.LineAlignment = StringAlignment.Near;

                                    // In the plain case, SVG does its own alignment through
                                    // anchor_attribute and dominant_baseline, and the coordinates
                                    // are the label point scaled by svg_scale.
                                    if (!use_sub_super && indx1.Count < 1 && indx4.Count < 1 && indx5.Count < 1)
                                    {
                                        if (svg_line != null)
                                            svg_line.AppendLine(String.Format(SharedResources._f138_, "<text x=\"{0:G}\" y=\"{1:G}\" {2}{3}dominant-baseline=\"{4}\" fill=\"{5}\"{6}{7}>{8}</text>",
                                                                x * SharedResources.svg_scale, y * SharedResources.svg_scale, font_attributes, anchor_attribute, dominant_baseline, DrawingCache.SvgColor(col), opacity_attribute, DrawingCache.SvgSpaceAttribute(text), DrawingCache.SvgEscape(text)));
                                    }
                                    else
                                    {
                                        // The anchor is dropped because every element emitted
                                        // below already has its aligned position computed.
                                        anchor_attribute = "";

                                        // Without script markup, this branch emits only SVG. The
                                        // PDF text was already drawn as a single string above.
                                        if (!use_sub_super)
                                        {
                                            if (svg_line != null)
                                            {
                                                // Each character gets its own text element, so the
                                                // marks drawn later line up with the same measured
                                                // glyph boxes.
                                                for (int j = 0; j < text.Length; j++)
                                                {
                                                    string t = text.Substring(j, 1);

                                                    RectangleF rc2 = GetCharRangeBox(svg_steps_g, text, font, xi, yi, format, fontsize, j, j, false);
                                                    // Only the offset from the origin is divided by div,
                                                    // not the absolute position. For example, with
                                                    // xi=100 and a measured left edge of 160, X becomes
                                                    // 100 + 60/6 = 110.
                                                    rc2 = new RectangleD(xi + (rc2.Left - xi) / div, yi + (rc2.Top - yi) / div, rc2.Width / div, rc2.Height / div).ToRectangleF();

                                                    // Far alignment shifts left by the full text width
                                                    // and Center by half of it. Vertically, the shift
                                                    // uses font.Size rather than the measured height.
                                                    // For example, with rc_width=50, X=110 becomes 60
                                                    // when right aligned and 85 when centred.
                                                    if (string_format.Alignment == StringAlignment.Far)
                                                        rc2.X -= rc_width;
                                                    if (string_format.Alignment == StringAlignment.Center)
                                                        rc2.X -= rc_width / 2;
                                                    if (string_format.LineAlignment == StringAlignment.Far)
                                                        rc2.Y -= font.Size;
                                                    if (string_format.LineAlignment == StringAlignment.Center)
                                                        rc2.Y -= font.Size / 2;

                                                    svg_line.AppendLine(String.Format(SharedResources._f138_, "<text x=\"{0:G}\" y=\"{1:G}\" {2}{3}dominant-baseline=\"{4}\" fill=\"{5}\"{6}{7}>{8}</text>",
                                                                        rc2.X * SharedResources.svg_scale, rc2.Y * SharedResources.svg_scale, font_attributes, anchor_attribute, dominant_baseline, DrawingCache.SvgColor(col), opacity_attribute, DrawingCache.SvgSpaceAttribute(t), DrawingCache.SvgEscape(t)));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The script path walks the text in runs. A run is one
                                            // character, a chain of adjacent script groups, or a
                                            // line-above range, and j advances by each run's
                                            // length.
                                            int j = 0;
                                            while (j < text.Length)
                                            {
                                                int len = 1;
                                                // From a "_{" or "^{", len grows until the character
                                                // just included is '}' and no further group follows
                                                // at once. For example, "_{a}^{b}c" at j=0 yields
                                                // len=8, covering "_{a}^{b}", and the next run
                                                // starts at "c".
                                                if ((j < text.Length - 2 && text.Substring(j).StartsWith("_{")) || text.Substring(j).StartsWith("^{"))
                                                {
                                                    while (j + len < text.Length && ((text[j + len - 1] != '}' || text.Substring(j + len).StartsWith("_{") || text.Substring(j + len).StartsWith("^{")))) len++;
                                                }

                                                // If a line-above range starts here, the run is
                                                // widened to that range's end, so the range is laid
                                                // out as one piece. Only the first matching start is
                                                // used.
                                                for (int k = 0; k < indx1.Count; k++)
                                                {
                                                    if (indx1[k] == j)
                                                    {
                                                        if ((indx2[k] - j) > len)
                                                            len = indx2[k] - j;
                                                        break;
                                                    }
                                                }

                                                string t1 = text.Substring(j, len);

                                                // The run is measured inside the whole text so that
                                                // its position includes the preceding characters.
                                                // use_sub_super is passed on so that the measurement
                                                // takes the markup into account.
                                                RectangleF rc3 = GetCharRangeBox(svg_steps_g, text, font, xi, yi, format, fontsize, j, j + len - 1, use_sub_super);
                                                rc3 = new RectangleD(xi + (rc3.Left - xi) / div, yi + (rc3.Top - yi) / div, rc3.Width / div, rc3.Height / div).ToRectangleF();

                                                if (string_format.Alignment == StringAlignment.Far)
                                                    rc3.X -= rc_width;
                                                if (string_format.Alignment == StringAlignment.Center)
                                                    rc3.X -= rc_width / 2;
                                                if (string_format.LineAlignment == StringAlignment.Far)
                                                    rc3.Y -= font.Size;
                                                if (string_format.LineAlignment == StringAlignment.Center)
                                                    rc3.Y -= font.Size / 2;

                                                bool font_with_space;
                                                // FmtLabels splits the run into lines of positioned
                                                // fragments. Each fragment's Location is added to
                                                // the run's box below, and its Y tells raised or
                                                // lowered parts from baseline parts.
                                                TextMeasure.LabelTextLine[] tokens = TextMeasure.FmtLabels(t1, font, out font_with_space);

                                                string f_line = font_attributes;
                                                string s_line = font_attributes;

                                                // s_line is the SVG font attribute string with
                                                // font-size scaled to 70%. For example,
                                                // font-size="12" becomes "8.4". The comma
                                                // replacement keeps a decimal point when ToString
                                                // follows a comma culture. If the attributes carry
                                                // no numeric font-size, the parse throws and the
                                                // catch ends the label.
                                                if (font_attributes != null)
                                                {
                                                    string fontsize1 = Regex.Match(font_attributes, "font-size=\"(?<size>[\\d\\.]+)\"").Groups["size"].ToString();
                                                    s_line = Regex.Replace(font_attributes, "font-size=\"(?<size>[\\d\\.]+)\"", "font-size=\"" + (double.Parse(fontsize1, SharedResources._f138_) * 0.7).ToString().Replace(",", ".") + "\"");
                                                }

                                                string pdf_font_name = null;
                                                double pdf_font_size = 0;

                                                // The PDF's current font family and size are read
                                                // once per run, so that each fragment can switch
                                                // between this size and 70% of it.
                                                if (pdf != null)
                                                {
                                                    pdf_font_name = pdf.CurrentFont.FontFamily.Name;
                                                    pdf_font_size = pdf.CurrentFont.Size;
                                                }

                                                double pdf_font2_size = pdf_font_size * 0.7;

                                                Font font2 = font;
                                                // font3 is the smaller font used to measure raised
                                                // or lowered fragments, at the same 0.7 ratio as the
                                                // SVG and PDF sizes.
                                                Font font3 = SharedResources.GetFont(null, font2.Name, font2.Size * 0.7, font2.Style);

                                                foreach (TextMeasure.LabelTextLine token in tokens)
                                                {
                                                    foreach (TextMeasure.LabelTextFragment cp in token.Positions)
                                                    {
                                                        // Fragments are placed from the run's aligned box,
                                                        // so the alignment shift applied to rc3 carries over
                                                        // to every glyph in the run.
                                                        double x1 = rc3.X;
                                                        double y1 = rc3.Y;

                                                        x1 += cp.Location.X;

                                                        // A fragment whose Y fails this check is treated as
                                                        // raised or lowered. It switches to the small font
                                                        // for SVG, measurement and PDF (the latter through
                                                        // SharedResources.pdf_doc), and its Y is moved by
                                                        // its offset less half the font size.
                                                        if (!FTCompare._f4083_(cp.Location.Y))
                                                        {
                                                            f_line = s_line;
                                                            font2 = font3;

                                                            if (pdf != null)
                                                                SharedResources.pdf_doc.UseFont(pdf_font_name, pdf_font2_size, 0, 0, 0, 0);

                                                            // Example: with font.Size=10 and Location.Y=3, y1
                                                            // moves by 3 − 5 = −2.
                                                            y1 += (float)cp.Location.Y - font.Size * 0.5f;
                                                        }
                                                        else
                                                        {
                                                            // Baseline fragments restore the full-size
                                                            // attributes, font and PDF size, because a previous
                                                            // fragment in the same run may have switched them.
                                                            f_line = font_attributes;
                                                            font2 = font;

                                                            if (pdf != null)
                                                                SharedResources.pdf_doc.UseFont(pdf_font_name, pdf_font_size, 0, 0, 0, 0);
                                                        }

                                                        for (int l = 0; l < cp.Text.Length; l++)
                                                        {
                                                            string t4 = cp.Text.Substring(l, 1);

                                                            // Each glyph is measured inside its fragment with
                                                            // the font chosen above, and rebased on the fragment
                                                            // origin in the same way as the other boxes.
                                                            RectangleF rc5 = GetCharRangeBox(svg_steps_g, cp.Text, font2, (int)x1, (int)y1, format, fontsize, l, l, use_sub_super);
                                                            rc5 = new RectangleD(x1 + (rc5.Left - x1) / div, y1 + (rc5.Top - y1) / div, rc5.Width / div, rc5.Height / div).ToRectangleF();

                                                            // The SVG y is the fragment's y1, not the glyph box
                                                            // top. The PDF call below uses the box's own top.
                                                            if (svg_line != null)
                                                            {
                                                                svg_line.AppendLine(String.Format(SharedResources._f138_, "<text x=\"{0:G}\" y=\"{1:G}\" {2}{3}dominant-baseline=\"{4}\" fill=\"{5}\"{6}{7}>{8}</text>",
                                                                rc5.X* SharedResources.svg_scale, y1 * SharedResources.svg_scale, f_line, anchor_attribute, dominant_baseline, DrawingCache.SvgColor(col), opacity_attribute, DrawingCache.SvgSpaceAttribute(t4), DrawingCache.SvgEscape(t4)));
                                                            }

                                                            if (pdf != null)
                                                            {
                                                                // The PDF glyph is drawn with fixed alignment codes
                                                                // 2 and 0 instead of the caller's v_align/h_align,
                                                                // since its position is already fully resolved.
                                                                pdf.DrawText((double)rc5.X, (double)rc5.Y, t4, 2, 0);
                                                            }
                                                        }
                                                    }
                                                }
                                                j += len;
                                            }
                                        }
                                    }

                                    // The lines above ranges are drawn after the text in all three
                                    // paths, using the same measurement, rebase and alignment
                                    // steps so that they match the glyphs.
                                    if (indx1.Count > 0)
                                    {
                                        for (int i = 0; i < indx1.Count; i++)
                                        {
                                            int in1 = indx1[i];
                                            // indx2 is exclusive, so 1 is subtracted to get the
                                            // last character. Empty or out-of-range pairs are
                                            // skipped.
                                            int in2 = indx2[i] - 1;

                                            if (in1 <= in2 && text.Length > in1 && text.Length > in2)
                                            {
                                                RectangleF rc2 = GetCharRangeBox(svg_steps_g, text, font, xi, yi, format, fontsize, in1, in2, use_sub_super);
                                                rc2 = new RectangleD(xi + (rc2.Left - xi) / div, yi + (rc2.Top - yi) / div, rc2.Width / div, rc2.Height / div).ToRectangleF();

                                                if (string_format.Alignment == StringAlignment.Far)
                                                    rc2.X -= rc_width;
                                                if (string_format.Alignment == StringAlignment.Center)
                                                    rc2.X -= rc_width / 2;
                                                if (string_format.LineAlignment == StringAlignment.Far)
                                                    rc2.Y -= font.Size;
                                                if (string_format.LineAlignment == StringAlignment.Center)
                                                    rc2.Y -= font.Size / 2;

                                                double h = rc2.Height * (1.8 + (0.333 * indx3h[i]));

                                                var pts = new PointF[] {
                                                new PointD(rc2.X, rc2.Y - h / 2)._f332a_(),
                                                new PointD(rc2.X + rc2.Width, rc2.Y - h / 2)._f332a_(),
                                            };

                                                // Only the mark geometry goes through o_matrix. The
                                                // text coordinates above are emitted untransformed.
                                                o_matrix.TransformPoints(pts);

                                                if (pdf != null)
                                                    pdf.DrawLine(pts[0].X, pts[0].Y, pts[1].X, pts[1].Y);

                                                // The SVG line is appended to SharedResources.SVG,
                                                // and only when a caller-supplied svg_line is
                                                // non-null.
                                                if (svg_line != null)
                                                    SharedResources.SVG.AppendLine(String.Format(SharedResources._f138_, "<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" stroke=\"{4}\" />",
                                                    pts[0].X * SharedResources.svg_scale, pts[0].Y * SharedResources.svg_scale, pts[1].X * SharedResources.svg_scale, pts[1].Y * SharedResources.svg_scale, DrawingCache.SvgColor(col)));
                                            }
                                        }
                                    }

                                    // Each indx4 position gets an upward arrow: a vertical shaft
                                    // plus two strokes meeting at its top.
                                    if (indx4.Count > 0)
                                    {
                                        for (int i = 0; i < indx4.Count; i++)
                                        {
                                            int in1 = indx4[i];

                                            // Only the upper bound is checked, so the stored
                                            // positions must not be negative.
                                            if (text.Length > in1)
                                            {
                                                RectangleF rc2 = GetCharRangeBox(svg_steps_g, text, font, xi, yi, format, fontsize, in1, in1, use_sub_super);
                                                rc2 = new RectangleD(xi + (rc2.Left - xi) / div, yi + (rc2.Top - yi) / div, rc2.Width / div, rc2.Height / div).ToRectangleF();

                                                if (string_format.Alignment == StringAlignment.Far)
                                                    rc2.X -= rc_width;
                                                if (string_format.Alignment == StringAlignment.Center)
                                                    rc2.X -= rc_width / 2;
                                                if (string_format.LineAlignment == StringAlignment.Far)
                                                    rc2.Y -= font.Size;
                                                if (string_format.LineAlignment == StringAlignment.Center)
                                                    rc2.Y -= font.Size / 2;

                                                // The arrow is centred on the glyph. It is 0.8 of
                                                // the glyph height tall and 1.6 of its width wide,
                                                // raised by a third of its height. For example, with
                                                // a box at Y=20, height 10 and width 5, h=8 and w=8,
                                                // the centre moves to 17.33, and the shaft runs from
                                                // 13.33 to 21.33.
                                                double cx = rc2.X + rc2.Width / 2;
                                                double h = rc2.Height * 0.8;
                                                double w = rc2.Width * 1.6;
                                                rc2.Y -= (float)h / 3;

                                                // Points are consumed in pairs: shaft top to bottom,
                                                // then the left and right head strokes from h/6
                                                // above the centre to the tip at the top.
                                                var pts = new PointF[] {
                                                new PointD(cx, rc2.Y - h / 2)._f332a_(),
                                                new PointD(cx, rc2.Y + h / 2)._f332a_(),
                                                new PointD(cx - w / 2, rc2.Y - h / 6)._f332a_(),
                                                new PointD(cx, rc2.Y - h / 2)._f332a_(),
                                                new PointD(cx + w / 2, rc2.Y - h / 6)._f332a_(),
                                                new PointD(cx, rc2.Y - h / 2)._f332a_(),
                                            };

                                                // The same o_matrix used for the range lines maps
                                                // all six points before either output draws them.
                                                o_matrix.TransformPoints(pts);

                                                if (pdf != null)
                                                {
                                                    pdf.DrawLine(pts[0].X, pts[0].Y, pts[1].X, pts[1].Y);
                                                    pdf.DrawLine(pts[2].X, pts[2].Y, pts[3].X, pts[3].Y);
                                                    pdf.DrawLine(pts[4].X, pts[4].Y, pts[5].X, pts[5].Y);
                                                }

                                                // The three segments are written as separate SVG
                                                // line elements, in the same pair order as the PDF
                                                // lines.
                                                if (svg_line != null)
                                                {
                                                    SharedResources.SVG.AppendLine(String.Format(SharedResources._f138_, "<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" stroke=\"{4}\" />",
                                                    pts[0].X * SharedResources.svg_scale, pts[0].Y * SharedResources.svg_scale, pts[1].X * SharedResources.svg_scale, pts[1].Y * SharedResources.svg_scale, DrawingCache.SvgColor(col)));
                                                    SharedResources.SVG.AppendLine(String.Format(SharedResources._f138_, "<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" stroke=\"{4}\" />",
                                                    pts[2].X * SharedResources.svg_scale, pts[2].Y * SharedResources.svg_scale, pts[3].X * SharedResources.svg_scale, pts[3].Y * SharedResources.svg_scale, DrawingCache.SvgColor(col)));
                                                    SharedResources.SVG.AppendLine(String.Format(SharedResources._f138_, "<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" stroke=\"{4}\" />",
                                                    pts[4].X * SharedResources.svg_scale, pts[4].Y * SharedResources.svg_scale, pts[5].X * SharedResources.svg_scale, pts[5].Y * SharedResources.svg_scale, DrawingCache.SvgColor(col)));
                                                }
                                            }
                                        }
                                    }

                                    // indx5 positions get the same arrow mirrored: the head
                                    // strokes start h/6 below the centre and meet at the shaft's
                                    // bottom end.
                                    if (indx5.Count > 0)
                                    {
                                        for (int i = 0; i < indx5.Count; i++)
                                        {
                                            int in1 = indx5[i];

                                            if (text.Length > in1)
                                            {
                                                RectangleF rc2 = GetCharRangeBox(svg_steps_g, text, font, xi, yi, format, fontsize, in1, in1, use_sub_super);
                                                rc2 = new RectangleD(xi + (rc2.Left - xi) / div, yi + (rc2.Top - yi) / div, rc2.Width / div, rc2.Height / div).ToRectangleF();

                                                if (string_format.Alignment == StringAlignment.Far)
                                                    rc2.X -= rc_width;
                                                if (string_format.Alignment == StringAlignment.Center)
                                                    rc2.X -= rc_width / 2;
                                                if (string_format.LineAlignment == StringAlignment.Far)
                                                    rc2.Y -= font.Size;
                                                if (string_format.LineAlignment == StringAlignment.Center)
                                                    rc2.Y -= font.Size / 2;

                                                double cx = rc2.X + rc2.Width / 2;
                                                double h = rc2.Height * 0.8;
                                                double w = rc2.Width * 1.6;
                                                rc2.Y -= (float)h / 3;

                                                // Only the head points differ from the upward arrow.
                                                // Their Y uses +h/6 and +h/2, so the tip sits at the
                                                // bottom.
                                                var pts = new PointF[] {
                                                new PointD(cx, rc2.Y - h / 2)._f332a_(),
                                                new PointD(cx, rc2.Y + h / 2)._f332a_(),
                                                new PointD(cx - w / 2, rc2.Y + h / 6)._f332a_(),
                                                new PointD(cx, rc2.Y + h / 2)._f332a_(),
                                                new PointD(cx + w / 2, rc2.Y + h / 6)._f332a_(),
                                                new PointD(cx, rc2.Y + h / 2)._f332a_(),
                                            };

                                                o_matrix.TransformPoints(pts);

                                                if (pdf != null)
                                                {
                                                    pdf.DrawLine(pts[0].X, pts[0].Y, pts[1].X, pts[1].Y);
                                                    pdf.DrawLine(pts[2].X, pts[2].Y, pts[3].X, pts[3].Y);
                                                    pdf.DrawLine(pts[4].X, pts[4].Y, pts[5].X, pts[5].Y);
                                                }

                                                // As with the other marks, these lines go to
                                                // SharedResources.SVG and are gated on svg_line.
                                                if (svg_line != null)
                                                {
                                                    SharedResources.SVG.AppendLine(String.Format(SharedResources._f138_, "<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" stroke=\"{4}\" />",
                                                    pts[0].X * SharedResources.svg_scale, pts[0].Y * SharedResources.svg_scale, pts[1].X * SharedResources.svg_scale, pts[1].Y * SharedResources.svg_scale, DrawingCache.SvgColor(col)));
                                                    SharedResources.SVG.AppendLine(String.Format(SharedResources._f138_, "<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" stroke=\"{4}\" />",
                                                    pts[2].X * SharedResources.svg_scale, pts[2].Y * SharedResources.svg_scale, pts[3].X * SharedResources.svg_scale, pts[3].Y * SharedResources.svg_scale, DrawingCache.SvgColor(col)));
                                                    SharedResources.SVG.AppendLine(String.Format(SharedResources._f138_, "<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" stroke=\"{4}\" />",
                                                    pts[4].X * SharedResources.svg_scale, pts[4].Y * SharedResources.svg_scale, pts[5].X * SharedResources.svg_scale, pts[5].Y * SharedResources.svg_scale, DrawingCache.SvgColor(col)));
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // This reset leaves the PDF graphics state clean for the caller. If an
                            // exception occurs, the empty catch skips it, and whatever was already
                            // drawn or appended stays.
                            if (pdf != null)
                            {
                                pdf.ResetGraphics();
                            }
                        }
                        catch { }
                    }

                    /// <summary>
                    /// Returns true for a string that contains any character other than a space or
                    /// a tab. Null, "", "  " and "\t" give false, while "\n" gives true because
                    /// only spaces and tabs are stripped.
                    /// </summary>
                    private static bool HasVisibleText(string str)
                    {
                        try
                        {
                            if (str != null && str != "")
                            {
                                if (str.Replace(" ", "").Replace("\t", "").Length > 0)
                                    return true;
                            }
                            return false;
                        }
                        catch
                        {
                            // Any exception yields false, so callers get no text rather than an
                            // error.
                            return false;
                        }
                    }
                }
            }
        }
    }
}
