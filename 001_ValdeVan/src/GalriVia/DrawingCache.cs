using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace GalriVia
{
    /// <summary>
    /// Drawing cache of a text box or of the whole view (SharedResources.global_drawing_cache).
    /// While a cache is set, the primitive drawers record their calls here instead of drawing;
    /// Draw replays them onto a Graphics, shifted by the given position, until Clear empties it.
    /// While an SVG buffer (SharedResources.SVG) or a PDF document (SharedResources.pdf_doc) is
    /// being written, Draw writes the recorded calls there instead. zoom, scales, rotation and
    /// colour tell what the recorded content was made for, so a caller can see whether it still
    /// fits.
    /// </summary>
    public class DrawingCache
    {
        /// <summary>
        /// One recorded call: its replay onto a Graphics, and what the SVG and PDF writers need:
        /// a shape (path outlined with pen or filled with brush), a text or an image, under an
        /// optional transform.
        /// </summary>
        private sealed class Item
        {
            public Action<Graphics> draw;
            public Matrix transform;
            public GraphicsPath path;
            public Pen pen;
            public Brush brush;
            public string text;
            public Font font;
            public StringFormat format;
            public double x, y;
            public Bitmap image;
        }

        private readonly List<Item> items = new List<Item>();

        /// <summary>The zoom the recorded content was made for; 0 while nothing is recorded, which no zoom matches.</summary>
        public double zoom;
        public Color color = Color.Black;
        public double comp_rot;
        public double comp_scale_x = 1.0;
        public double comp_scale_y = 1.0;
        public double l_scale_x = 1.0;
        public double l_scale_y = 1.0;
        public double l_rot;
        public int reference_x;
        public int reference_y;

        public int Count { get { return items.Count; } }

        /// <summary>
        /// Forgets the recorded calls; with all set the stored zoom goes back to 0 (made for no zoom, so
        /// the next draw records anew) and the scales and rotation to their defaults.
        /// </summary>
        public void Clear(bool all)
        {
            items.Clear();
            if (all)
            {
                zoom = 0.0;
                comp_rot = 0.0;
                comp_scale_x = comp_scale_y = l_scale_x = l_scale_y = 1.0;
                l_rot = 0.0;
                reference_x = reference_y = 0;
            }
        }

        /// <summary>Replays the recorded calls with their origin moved to (x, y).</summary>
        public void Draw(Graphics g, int x, int y)
        {
            if (g == null)
                return;
            if (SharedResources.pdf_doc != null || SharedResources.SVG != null)
            {
                Export(g, x - reference_x, y - reference_y);
                return;
            }
            GraphicsState state = g.Save();
            try
            {
                // Replays in the smoothing the layer records with, as a later paint's Graphics has its own.
                if (SharedResources._f339d_ && SharedResources.dpi_scale < 1.5)
                    g.SmoothingMode = SmoothingMode.HighQuality;
                g.TranslateTransform(x - reference_x, y - reference_y, MatrixOrder.Prepend);
                foreach (Item item in items)
                {
                    try
                    {
                        item.draw(g);
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                g.Restore(state);
            }
        }

        /// <summary>As Draw; a non-empty clip rectangle limits the replay to that area.</summary>
        public void Draw(Graphics g, int x, int y, RectangleD clip)
        {
            if (g == null)
                return;
            if (clip.Width <= 0 || clip.Height <= 0 || SharedResources.pdf_doc != null || SharedResources.SVG != null)
            {
                Draw(g, x, y);
                return;
            }
            Region old = g.Clip;
            try
            {
                g.SetClip(clip.ToRectangle(), CombineMode.Intersect);
                Draw(g, x, y);
            }
            finally
            {
                g.Clip = old;
            }
        }

        private Item Add(Matrix transform, Action<Graphics> draw)
        {
            Matrix m = transform != null && !transform.IsIdentity ? transform.Clone() : null;
            Item item = new Item { transform = m };
            item.draw = m == null ? draw : g =>
            {
                GraphicsState state = g.Save();
                try
                {
                    g.MultiplyTransform(m);
                    draw(g);
                }
                finally
                {
                    g.Restore(state);
                }
            };
            items.Add(item);
            return item;
        }

        /// <summary>A shape: the path outlined with pen, or filled with brush when pen is null.</summary>
        private void AddShape(Matrix transform, GraphicsPath path, Pen pen, Brush brush)
        {
            Pen p = Keep(pen);
            Brush b = p == null ? Keep(brush) : null;
            Item item = Add(transform, g =>
            {
                if (p != null)
                    g.DrawPath(p, path);
                else if (b != null)
                    g.FillPath(b, path);
            });
            item.path = path;
            item.pen = p;
            item.brush = b;
        }

        private static Pen Keep(Pen pen) { return pen != null ? (Pen)pen.Clone() : null; }

        private static Brush Keep(Brush brush) { return brush != null ? (Brush)brush.Clone() : null; }

        private static GraphicsPath Path(Action<GraphicsPath> build)
        {
            GraphicsPath path = new GraphicsPath();
            build(path);
            return path;
        }

        /// <summary>A bitmap placed with its top-left corner at (x, y).</summary>
        public void DrawImage(Bitmap bmp, int x, int y)
        {
            if (bmp == null)
                return;
            Bitmap b = (Bitmap)bmp.Clone();
            Item item = Add(null, g => g.DrawImage(b, x, y));
            item.image = b;
            item.x = x;
            item.y = y;
        }

        public void AddLine(Pen pen, double x1, double y1, double x2, double y2)
        {
            AddLine(pen, x1, y1, x2, y2, null);
        }

        public void AddLine(Pen pen, double x1, double y1, double x2, double y2, Matrix transform)
        {
            AddShape(transform, Path(p => p.AddLine((float)x1, (float)y1, (float)x2, (float)y2)), pen, null);
        }

        public void AddLine(Pen pen, Point p1, Point p2)
        {
            AddLine(pen, p1.X, p1.Y, p2.X, p2.Y, null);
        }

        public void AddLine(Pen pen, PointF p1, PointF p2)
        {
            AddLine(pen, p1.X, p1.Y, p2.X, p2.Y, null);
        }

        public void AddRectangle(Brush brush, Rectangle rect)
        {
            FillRectangle(brush, rect, null);
        }

        public void AddText(string text, Font font, Brush brush, double x, double y, StringFormat format, Matrix transform)
        {
            AddText(text, font, brush, x, y, format, transform, false);
        }

        /// <summary>
        /// Text at (x, y); rich_text marks text with raised and lowered parts, drawn here as plain
        /// text.
        /// </summary>
        public void AddText(string text, Font font, Brush brush, double x, double y, StringFormat format, Matrix transform, bool rich_text)
        {
            if (string.IsNullOrEmpty(text) || font == null)
                return;
            Font f = (Font)font.Clone();
            Brush b = Keep(brush);
            StringFormat sf = format != null ? (StringFormat)format.Clone() : null;
            Item item = Add(transform, g =>
            {
                if (sf != null)
                    g.DrawString(text, f, b, (float)x, (float)y, sf);
                else
                    g.DrawString(text, f, b, (float)x, (float)y);
            });
            item.text = text;
            item.font = f;
            item.brush = b;
            item.format = sf;
            item.x = x;
            item.y = y;
        }

        /// <summary>Rectangle outline.</summary>
        public void _f36e0_(Pen pen, Rectangle rect)
        {
            AddShape(null, Path(p => p.AddRectangle(rect)), pen, null);
        }

        /// <summary>Rectangle outline of a drawing rectangle (004's paint handler passes RectangleD).</summary>
        public void _f36e0_(Pen pen, RectangleD rect)
        {
            _f36e0_(pen, rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height);
        }

        /// <summary>Rectangle outline given by two corners.</summary>
        public void _f36e0_(Pen pen, double x1, double y1, double x2, double y2)
        {
            float l = (float)Math.Min(x1, x2), t = (float)Math.Min(y1, y2);
            float w = (float)Math.Abs(x2 - x1), h = (float)Math.Abs(y2 - y1);
            AddShape(null, Path(p => p.AddRectangle(new RectangleF(l, t, w, h))), pen, null);
        }

        /// <summary>Ellipse outline in the box (x, y, width, height).</summary>
        public void _f36e2_(Pen pen, double x, double y, double width, double height)
        {
            AddShape(null, Path(p => p.AddEllipse((float)x, (float)y, (float)width, (float)height)), pen, null);
        }

        /// <summary>Arc of the ellipse in the box (x, y, width, height); angles in degrees.</summary>
        public void _f36e4_(Pen pen, double x, double y, double width, double height, double start_angle, double sweep_angle)
        {
            if (width <= 0 || height <= 0)
                return;
            AddShape(null, Path(p => p.AddArc((float)x, (float)y, (float)width, (float)height, (float)start_angle, (float)sweep_angle)), pen, null);
        }

        /// <summary>Open polyline.</summary>
        public void DrawLines(Pen pen, Point[] points)
        {
            if (points == null || points.Length < 2)
                return;
            Point[] pts = (Point[])points.Clone();
            AddShape(null, Path(p => p.AddLines(pts)), pen, null);
        }

        public void DrawLines(Pen pen, PointF[] points)
        {
            if (points == null || points.Length < 2)
                return;
            PointF[] pts = (PointF[])points.Clone();
            AddShape(null, Path(p => p.AddLines(pts)), pen, null);
        }

        /// <summary>Open polyline from separate x and y arrays, read pairwise over the x array.</summary>
        public void DrawLines(Pen pen, double[] x_points, double[] y_points)
        {
            if (x_points == null || y_points == null)
                return;
            PointF[] pts = new PointF[x_points.Length];
            for (int i = 0; i < x_points.Length; i++)
                pts[i] = new PointF((float)x_points[i], (float)y_points[i]);
            DrawLines(pen, pts);
        }

        /// <summary>Closed polygon outline.</summary>
        public void DrawPolygon(Pen pen, Point[] points)
        {
            if (points == null || points.Length < 2)
                return;
            Point[] pts = (Point[])points.Clone();
            AddShape(null, Path(p => p.AddPolygon(pts)), pen, null);
        }

        public void DrawPolygon(Pen pen, PointF[] points)
        {
            if (points == null || points.Length < 2)
                return;
            PointF[] pts = (PointF[])points.Clone();
            AddShape(null, Path(p => p.AddPolygon(pts)), pen, null);
        }

        /// <summary>Filled triangle.</summary>
        public void FillTriangle(Brush brush, int x1, int y1, int x2, int y2, int x3, int y3)
        {
            FillPolygon(brush, new Point[] { new Point(x1, y1), new Point(x2, y2), new Point(x3, y3) });
        }

        /// <summary>Rectangle between two corners filled with a linear gradient.</summary>
        public void FillGradientRectangle(Color col1, Color col2, LinearGradientMode mode, int x1, int y1, int x2, int y2, Matrix transform)
        {
            Rectangle r = Rectangle.FromLTRB(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2));
            if (r.Width <= 0 || r.Height <= 0)
                return;
            using (LinearGradientBrush b = new LinearGradientBrush(r, col1, col2, mode))
                AddShape(transform, Path(p => p.AddRectangle(r)), null, b);
        }

        /// <summary>Filled rectangle.</summary>
        public void FillRectangle(Brush brush, Rectangle rect)
        {
            FillRectangle(brush, rect, null);
        }

        public void FillRectangle(Brush brush, RectangleD rect)
        {
            RectangleF r = rect.ToRectangleF();
            AddShape(null, Path(p => p.AddRectangle(r)), null, brush);
        }

        public void FillRectangle(Brush brush, Rectangle rect, Matrix transform)
        {
            AddShape(transform, Path(p => p.AddRectangle(rect)), null, brush);
        }

        /// <summary>Filled rectangle between two corners.</summary>
        public void FillRectangle(Brush brush, int x1, int y1, int x2, int y2, Matrix transform)
        {
            FillRectangle(brush, Rectangle.FromLTRB(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2)), transform);
        }

        /// <summary>Polygon filled with a linear gradient over bounds at the given angle (degrees).</summary>
        public void FillGradientPolygon(Color col1, Color col2, PointF[] points, RectangleD bounds, double angle)
        {
            if (points == null || points.Length < 3 || bounds.Width <= 0 || bounds.Height <= 0)
                return;
            PointF[] pts = (PointF[])points.Clone();
            RectangleF r = new RectangleF((float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height);
            using (LinearGradientBrush b = new LinearGradientBrush(r, col1, col2, (float)angle))
                AddShape(null, Path(p => p.AddPolygon(pts)), null, b);
        }

        /// <summary>Filled polygon.</summary>
        public void FillPolygon(Brush brush, Point[] points)
        {
            if (points == null || points.Length < 3)
                return;
            Point[] pts = (Point[])points.Clone();
            AddShape(null, Path(p => p.AddPolygon(pts)), null, brush);
        }

        public void FillPolygon(Brush brush, PointF[] points)
        {
            if (points == null || points.Length < 3)
                return;
            PointF[] pts = (PointF[])points.Clone();
            AddShape(null, Path(p => p.AddPolygon(pts)), null, brush);
        }

        public void FillPolygon(Brush brush, PointD[] points)
        {
            if (points == null || points.Length < 3)
                return;
            PointF[] pts = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
                pts[i] = new PointF((float)points[i].X, (float)points[i].Y);
            FillPolygon(brush, pts);
        }

        /// <summary>Filled polygon given as separate x and y coordinate arrays.</summary>
        public void FillPolygon(Brush brush, double[] x, double[] y)
        {
            if (x == null || y == null)
                return;
            int n = Math.Min(x.Length, y.Length);
            PointF[] pts = new PointF[n];
            for (int i = 0; i < n; i++)
                pts[i] = new PointF((float)x[i], (float)y[i]);
            FillPolygon(brush, pts);
        }

        /// <summary>Filled ellipse in the box (x, y, width, height).</summary>
        public void FillEllipse(Brush brush, double x, double y, double width, double height)
        {
            AddShape(null, Path(p => p.AddEllipse((float)x, (float)y, (float)width, (float)height)), null, brush);
        }

        #region SVG and PDF output

        /// <summary>
        /// Writes the recorded calls, moved by (dx, dy) device pixels, into the SVG buffer and the
        /// PDF document that are being written. The recorded coordinates are device pixels of g:
        /// the SVG takes them times SharedResources.svg_scale, the PDF in its own resolution (OldDPI),
        /// which the export sets to the one the page is rendered at. A call that fails is left out.
        /// </summary>
        private void Export(Graphics g, double dx, double dy)
        {
            LantaLix.FTPdfDoc pdf = SharedResources.pdf_doc;
            StringBuilder svg = SharedResources.SVG;
            double s = SharedResources.svg_scale;
            foreach (Item item in items)
            {
                // The item's transform is applied first, then the shift, as the replay does.
                float[] m = item.transform != null ? item.transform.Elements : new float[] { 1, 0, 0, 1, 0, 0 };
                double[] t = { m[0], m[1], m[2], m[3], m[4] + dx, m[5] + dy };
                try
                {
                    if (svg != null)
                        ExportSvg(svg, g, item, t, s);
                }
                catch
                {
                }
                try
                {
                    if (pdf != null)
                        ExportPdf(pdf, g, item, t);
                }
                catch
                {
                }
                finally
                {
                    if (pdf != null)
                        pdf.ResetTransformationMatrix();
                }
            }
        }

        private static Color BrushColor(Brush brush)
        {
            if (brush is SolidBrush)
                return ((SolidBrush)brush).Color;
            if (brush is LinearGradientBrush)
            {
                // A gradient is written as the colour halfway between its two ends.
                Color[] c = ((LinearGradientBrush)brush).LinearColors;
                return Color.FromArgb((c[0].A + c[1].A) / 2, (c[0].R + c[1].R) / 2, (c[0].G + c[1].G) / 2, (c[0].B + c[1].B) / 2);
            }
            return Color.Black;
        }

        /// <summary>The dash pattern of a pen in multiples of its width, or null for a solid line.</summary>
        private static float[] Dashes(Pen pen)
        {
            switch (pen.DashStyle)
            {
                case DashStyle.Dash: return new float[] { 3, 1 };
                case DashStyle.Dot: return new float[] { 1, 1 };
                case DashStyle.DashDot: return new float[] { 3, 1, 1, 1 };
                case DashStyle.DashDotDot: return new float[] { 3, 1, 1, 1, 1, 1 };
                case DashStyle.Custom: return pen.DashPattern;
            }
            return null;
        }

        /// <summary>Device pixels per image pixel, as DrawImage scales (an image without a resolution is taken as is).</summary>
        private static double Dpi(float device_dpi, float image_dpi)
        {
            return image_dpi > 0 ? device_dpi / image_dpi : 1;
        }

        private static string Num(double v)
        {
            return Math.Round(v, 3).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private static string Opacity(string name, Color c)
        {
            return c.A < 255 ? " " + name + "=\"" + Num(c.A / 255.0) + "\"" : "";
        }

        private static void ExportSvg(StringBuilder svg, Graphics g, Item item, double[] t, double s)
        {
            bool moved = t[0] != 1 || t[1] != 0 || t[2] != 0 || t[3] != 1;
            // Without rotation or scaling the shift is added to the points; else it goes into a group.
            double ox = moved ? 0 : t[4], oy = moved ? 0 : t[5];
            if (moved)
                svg.AppendLine("<g transform=\"matrix(" + Num(t[0]) + " " + Num(t[1]) + " " + Num(t[2]) + " " + Num(t[3]) + " " + Num(t[4] * s) + " " + Num(t[5] * s) + ")\">");
            if (item.path != null && item.path.PointCount > 0)
            {
                PointF[] pts = item.path.PathPoints;
                byte[] types = item.path.PathTypes;
                StringBuilder d = new StringBuilder();
                for (int i = 0; i < pts.Length; i++)
                {
                    int type = types[i] & 7;
                    string xy = Num((pts[i].X + ox) * s) + "," + Num((pts[i].Y + oy) * s);
                    if (type == 0)
                        d.Append("M" + xy);
                    else if (type == 3 && i + 2 < pts.Length)
                    {
                        d.Append(" C" + xy);
                        d.Append(" " + Num((pts[i + 1].X + ox) * s) + "," + Num((pts[i + 1].Y + oy) * s));
                        i += 2;
                        d.Append(" " + Num((pts[i].X + ox) * s) + "," + Num((pts[i].Y + oy) * s));
                    }
                    else
                        d.Append(" L" + xy);
                    if ((types[i] & 0x80) != 0)
                        d.Append(" Z");
                }
                if (item.pen != null)
                {
                    string dash = "";
                    float[] pattern = Dashes(item.pen);
                    if (pattern != null)
                    {
                        List<string> parts = new List<string>();
                        foreach (float f in pattern)
                            parts.Add(Num(f * Math.Max(item.pen.Width, 1) * s));
                        dash = " stroke-dasharray=\"" + string.Join(" ", parts) + "\"";
                    }
                    Color c = item.pen.Color;
                    svg.AppendLine("<path d=\"" + d + "\" fill=\"none\" stroke=\"" + SvgColor(c) + "\"" + Opacity("stroke-opacity", c) +
                        " stroke-width=\"" + Num(Math.Max(item.pen.Width, 1) * s) + "\" stroke-linecap=\"round\" stroke-linejoin=\"round\"" + dash + " />");
                }
                else
                {
                    Color c = BrushColor(item.brush);
                    svg.AppendLine("<path d=\"" + d + "\" fill=\"" + SvgColor(c) + "\"" + Opacity("fill-opacity", c) + " stroke=\"none\" />");
                }
            }
            else if (item.text != null)
            {
                StringFormat sf = item.format ?? StringFormat.GenericDefault;
                Font f = item.font;
                // The text height in device pixels of g, the unit of the recorded coordinates.
                double px = f.SizeInPoints * g.DpiY / 72.0;
                string font = "font-family=\"" + SvgEscape(f.Name) + "\" font-size=\"" + Num(px * s) + "\" " +
                    (f.Bold ? "font-weight=\"bold\" " : "") + (f.Italic ? "font-style=\"italic\" " : "") +
                    (f.Underline ? "text-decoration=\"underline\" " : "");
                string anchor = sf.Alignment == StringAlignment.Far ? "text-anchor=\"end\" " : sf.Alignment == StringAlignment.Center ? "text-anchor=\"middle\" " : "";
                string baseline = sf.LineAlignment == StringAlignment.Far ? "text-after-edge" : sf.LineAlignment == StringAlignment.Center ? "central" : "text-before-edge";
                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLabelToSvg(svg, item.text, f, font, BrushColor(item.brush), item.x + ox, item.y + oy,
                    anchor, baseline, sf, 1.0, Opacity("fill-opacity", BrushColor(item.brush)), new Matrix());
            }
            else if (item.image != null)
            {
                using (MemoryStream png = new MemoryStream())
                {
                    item.image.Save(png, ImageFormat.Png);
                    double w = item.image.Width * Dpi(g.DpiX, item.image.HorizontalResolution);
                    double h = item.image.Height * Dpi(g.DpiY, item.image.VerticalResolution);
                    svg.AppendLine("<image x=\"" + Num((item.x + ox) * s) + "\" y=\"" + Num((item.y + oy) * s) + "\" width=\"" + Num(w * s) + "\" height=\"" + Num(h * s) +
                        "\" xlink:href=\"data:image/png;base64," + Convert.ToBase64String(png.ToArray()) + "\" />");
                }
            }
            if (moved)
                svg.AppendLine("</g>");
        }

        private static void ExportPdf(LantaLix.FTPdfDoc pdf, Graphics g, Item item, double[] t)
        {
            pdf.SetTransformationMatrix(new double[] { t[0], t[1], 0, t[2], t[3], 0, t[4], t[5], 1 });
            if (item.path != null && item.path.PointCount > 0)
            {
                Color c = item.pen != null ? item.pen.Color : BrushColor(item.brush);
                pdf.SetStrokeColor(c);
                if (item.pen != null)
                {
                    pdf.SetLineWidth(item.pen.Width);
                    float[] pattern = Dashes(item.pen);
                    if (pattern == null || item.pen.DashStyle != DashStyle.Custom)
                        pdf.SetLineDash(item.pen.DashStyle);
                    else
                    {
                        double[] dash = new double[pattern.Length];
                        for (int i = 0; i < pattern.Length; i++)
                            dash[i] = pattern[i] * item.pen.Width * 72.0 / pdf.OldDPI;
                        pdf.SetCustomLineDash(dash, 0);
                    }
                    pdf.SetFillColor(Color.Transparent);
                }
                else
                {
                    pdf.SetLineWidth(0);
                    pdf.SetLineDash(DashStyle.Solid);
                    pdf.SetFillColor(c);
                }
                // Curves go out as short straight pieces; each figure as a polyline, or as a
                // polygon when it is closed or filled.
                using (GraphicsPath flat = (GraphicsPath)item.path.Clone())
                {
                    flat.Flatten();
                    PointF[] pts = flat.PathPoints;
                    byte[] types = flat.PathTypes;
                    int start = 0;
                    for (int i = 0; i < pts.Length; i++)
                    {
                        bool last = i + 1 == pts.Length || (types[i + 1] & 7) == 0;
                        if (!last)
                            continue;
                        int n = i - start + 1;
                        if (n >= 2)
                        {
                            double[] xy = new double[n * 2];
                            for (int k = 0; k < n; k++)
                            {
                                xy[2 * k] = pts[start + k].X;
                                xy[2 * k + 1] = pts[start + k].Y;
                            }
                            if ((types[i] & 0x80) != 0 || item.pen == null)
                                pdf.DrawPolygon(xy);
                            else
                                pdf.DrawPolyline(xy);
                        }
                        start = i + 1;
                    }
                }
            }
            else if (item.text != null)
            {
                StringFormat sf = item.format ?? StringFormat.GenericDefault;
                Font f = item.font;
                // The text height in device pixels of g, given to the document in points of its resolution.
                pdf.UseFont(f.Name, f.SizeInPoints * g.DpiY / pdf.OldDPI, f.Bold ? 1 : 0, f.Italic ? 1 : 0, f.Underline ? 1 : 0, f.Strikeout ? 1 : 0);
                int h_align = sf.Alignment == StringAlignment.Far ? 2 : sf.Alignment == StringAlignment.Center ? 1 : 0;
                int v_align = sf.LineAlignment == StringAlignment.Far ? 2 : sf.LineAlignment == StringAlignment.Center ? 1 : 0;
                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLabelToPdf(pdf, item.text, f, BrushColor(item.brush), item.x, item.y, h_align, v_align, sf, 1.0, new Matrix());
            }
            else if (item.image != null)
            {
                pdf.DrawImage(item.image, item.x, item.y, item.image.Width * Dpi(g.DpiX, item.image.HorizontalResolution), item.image.Height * Dpi(g.DpiY, item.image.VerticalResolution));
            }
        }

        #endregion

        /// <summary>A colour as SVG writes it: #rrggbb.</summary>
        public static string SvgColor(Color col)
        {
            return "#" + col.R.ToString("x2") + col.G.ToString("x2") + col.B.ToString("x2");
        }

        /// <summary>Text as the content of an SVG element, with &amp;, &lt;, &gt; and quotes escaped.</summary>
        public static string SvgEscape(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                switch (c)
                {
                    case '&': sb.Append("&amp;"); break;
                    case '<': sb.Append("&lt;"); break;
                    case '>': sb.Append("&gt;"); break;
                    case '"': sb.Append("&quot;"); break;
                    case '\'': sb.Append("&apos;"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The attribute an SVG text element needs so that its blanks stay as they are: set when
        /// the text starts or ends with a blank or holds two in a row, else empty.
        /// </summary>
        public static string SvgSpaceAttribute(string text)
        {
            if (!string.IsNullOrEmpty(text) && (text.StartsWith(" ") || text.EndsWith(" ") || text.Contains("  ")))
                return " xml:space=\"preserve\"";
            return "";
        }
    }
}
