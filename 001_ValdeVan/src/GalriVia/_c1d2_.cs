using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

namespace GalriVia
{
    /// <summary>
    /// Drawing cache of a text box or of the whole view (SharedResources.global_drawing_cache).
    /// While a cache is set, the primitive drawers record their calls here instead of drawing;
    /// Draw replays them onto a Graphics, shifted by the given position, until Clear empties it.
    /// zoom, scales, rotation and colour tell what the recorded content was made for, so a
    /// caller can see whether it still fits.
    /// </summary>
    public class _c1d2_
    {
        private readonly List<Action<Graphics>> items = new List<Action<Graphics>>();

        public double zoom = 1.0;
        public Color color = Color.Black;
        public double _f1518_;
        public double _f1519_ = 1.0;
        public double _f151a_ = 1.0;
        public double _f3b09_ = 1.0;
        public double l_scale_y = 1.0;
        public double l_rot;
        public int reference_x;
        public int reference_y;

        public int Count { get { return items.Count; } }

        /// <summary>
        /// Forgets the recorded calls; with all set the stored zoom, scales and rotation go back to
        /// their defaults too.
        /// </summary>
        public void Clear(bool all)
        {
            items.Clear();
            if (all)
            {
                zoom = 1.0;
                _f1518_ = 0.0;
                _f1519_ = _f151a_ = _f3b09_ = l_scale_y = 1.0;
                l_rot = 0.0;
                reference_x = reference_y = 0;
            }
        }

        /// <summary>Replays the recorded calls with their origin moved to (x, y).</summary>
        public void Draw(Graphics g, int x, int y)
        {
            if (g == null)
                return;
            GraphicsState state = g.Save();
            try
            {
                g.TranslateTransform(x - reference_x, y - reference_y, MatrixOrder.Prepend);
                foreach (Action<Graphics> item in items)
                {
                    try
                    {
                        item(g);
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
            if (clip.Width <= 0 || clip.Height <= 0)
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

        private void Add(Matrix transform, Action<Graphics> draw)
        {
            Matrix m = transform != null && !transform.IsIdentity ? transform.Clone() : null;
            if (m == null)
            {
                items.Add(draw);
                return;
            }
            items.Add(g =>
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
            });
        }

        private static Pen Keep(Pen pen) { return pen != null ? (Pen)pen.Clone() : null; }

        private static Brush Keep(Brush brush) { return brush != null ? (Brush)brush.Clone() : null; }

        /// <summary>A bitmap placed with its top-left corner at (x, y).</summary>
        public void _f3b1d_(Bitmap bmp, int x, int y)
        {
            if (bmp == null)
                return;
            Bitmap b = (Bitmap)bmp.Clone();
            items.Add(g => g.DrawImage(b, x, y));
        }

        public void AddLine(Pen pen, double x1, double y1, double x2, double y2)
        {
            AddLine(pen, x1, y1, x2, y2, null);
        }

        public void AddLine(Pen pen, double x1, double y1, double x2, double y2, Matrix transform)
        {
            Pen p = Keep(pen);
            Add(transform, g => g.DrawLine(p, (float)x1, (float)y1, (float)x2, (float)y2));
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
            _f3b12_(brush, rect, null);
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
            Add(transform, g =>
            {
                if (sf != null)
                    g.DrawString(text, f, b, (float)x, (float)y, sf);
                else
                    g.DrawString(text, f, b, (float)x, (float)y);
            });
        }

        /// <summary>Rectangle outline.</summary>
        public void _f36e0_(Pen pen, Rectangle rect)
        {
            Pen p = Keep(pen);
            items.Add(g => g.DrawRectangle(p, rect));
        }

        /// <summary>Rectangle outline of a drawing rectangle (004's paint handler passes RectangleD).</summary>
        public void _f36e0_(Pen pen, RectangleD rect)
        {
            _f36e0_(pen, rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height);
        }

        /// <summary>Rectangle outline given by two corners.</summary>
        public void _f36e0_(Pen pen, double x1, double y1, double x2, double y2)
        {
            Pen p = Keep(pen);
            float l = (float)Math.Min(x1, x2), t = (float)Math.Min(y1, y2);
            float w = (float)Math.Abs(x2 - x1), h = (float)Math.Abs(y2 - y1);
            items.Add(g => g.DrawRectangle(p, l, t, w, h));
        }

        /// <summary>Ellipse outline in the box (x, y, width, height).</summary>
        public void _f36e2_(Pen pen, double x, double y, double width, double height)
        {
            Pen p = Keep(pen);
            items.Add(g => g.DrawEllipse(p, (float)x, (float)y, (float)width, (float)height));
        }

        /// <summary>Arc of the ellipse in the box (x, y, width, height); angles in degrees.</summary>
        public void _f36e4_(Pen pen, double x, double y, double width, double height, double start_angle, double sweep_angle)
        {
            Pen p = Keep(pen);
            if (width <= 0 || height <= 0)
                return;
            items.Add(g => g.DrawArc(p, (float)x, (float)y, (float)width, (float)height, (float)start_angle, (float)sweep_angle));
        }

        /// <summary>Open polyline.</summary>
        public void _f3b0a_(Pen pen, Point[] points)
        {
            if (points == null || points.Length < 2)
                return;
            Pen p = Keep(pen);
            Point[] pts = (Point[])points.Clone();
            items.Add(g => g.DrawLines(p, pts));
        }

        public void _f3b0a_(Pen pen, PointF[] points)
        {
            if (points == null || points.Length < 2)
                return;
            Pen p = Keep(pen);
            PointF[] pts = (PointF[])points.Clone();
            items.Add(g => g.DrawLines(p, pts));
        }

        /// <summary>Open polyline from separate x and y arrays, read pairwise over the x array.</summary>
        public void _f3b0a_(Pen pen, double[] x_points, double[] y_points)
        {
            if (x_points == null || y_points == null)
                return;
            PointF[] pts = new PointF[x_points.Length];
            for (int i = 0; i < x_points.Length; i++)
                pts[i] = new PointF((float)x_points[i], (float)y_points[i]);
            _f3b0a_(pen, pts);
        }

        /// <summary>Closed polygon outline.</summary>
        public void _f3b0c_(Pen pen, Point[] points)
        {
            if (points == null || points.Length < 2)
                return;
            Pen p = Keep(pen);
            Point[] pts = (Point[])points.Clone();
            items.Add(g => g.DrawPolygon(p, pts));
        }

        public void _f3b0c_(Pen pen, PointF[] points)
        {
            if (points == null || points.Length < 2)
                return;
            Pen p = Keep(pen);
            PointF[] pts = (PointF[])points.Clone();
            items.Add(g => g.DrawPolygon(p, pts));
        }

        /// <summary>Filled triangle.</summary>
        public void _f3b0d_(Brush brush, int x1, int y1, int x2, int y2, int x3, int y3)
        {
            _f3b16_(brush, new Point[] { new Point(x1, y1), new Point(x2, y2), new Point(x3, y3) });
        }

        /// <summary>Rectangle between two corners filled with a linear gradient.</summary>
        public void _f3b10_(Color col1, Color col2, LinearGradientMode mode, int x1, int y1, int x2, int y2, Matrix transform)
        {
            Rectangle r = Rectangle.FromLTRB(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2));
            if (r.Width <= 0 || r.Height <= 0)
                return;
            Add(transform, g =>
            {
                using (LinearGradientBrush b = new LinearGradientBrush(r, col1, col2, mode))
                    g.FillRectangle(b, r);
            });
        }

        /// <summary>Filled rectangle.</summary>
        public void _f3b12_(Brush brush, Rectangle rect)
        {
            _f3b12_(brush, rect, null);
        }

        public void _f3b12_(Brush brush, RectangleD rect)
        {
            Brush b = Keep(brush);
            RectangleF r = rect.ToRectangleF();
            items.Add(g => g.FillRectangle(b, r));
        }

        public void _f3b12_(Brush brush, Rectangle rect, Matrix transform)
        {
            Brush b = Keep(brush);
            Add(transform, g => g.FillRectangle(b, rect));
        }

        /// <summary>Filled rectangle between two corners.</summary>
        public void _f3b12_(Brush brush, int x1, int y1, int x2, int y2, Matrix transform)
        {
            _f3b12_(brush, Rectangle.FromLTRB(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2)), transform);
        }

        /// <summary>Polygon filled with a linear gradient over bounds at the given angle (degrees).</summary>
        public void _f3b14_(Color col1, Color col2, PointF[] points, RectangleD bounds, double angle)
        {
            if (points == null || points.Length < 3 || bounds.Width <= 0 || bounds.Height <= 0)
                return;
            PointF[] pts = (PointF[])points.Clone();
            RectangleF r = new RectangleF((float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height);
            items.Add(g =>
            {
                using (LinearGradientBrush b = new LinearGradientBrush(r, col1, col2, (float)angle))
                    g.FillPolygon(b, pts);
            });
        }

        /// <summary>Filled polygon.</summary>
        public void _f3b16_(Brush brush, Point[] points)
        {
            if (points == null || points.Length < 3)
                return;
            Brush b = Keep(brush);
            Point[] pts = (Point[])points.Clone();
            items.Add(g => g.FillPolygon(b, pts));
        }

        public void _f3b16_(Brush brush, PointF[] points)
        {
            if (points == null || points.Length < 3)
                return;
            Brush b = Keep(brush);
            PointF[] pts = (PointF[])points.Clone();
            items.Add(g => g.FillPolygon(b, pts));
        }

        public void _f3b16_(Brush brush, PointD[] points)
        {
            if (points == null || points.Length < 3)
                return;
            PointF[] pts = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
                pts[i] = new PointF((float)points[i].X, (float)points[i].Y);
            _f3b16_(brush, pts);
        }

        /// <summary>Filled polygon given as separate x and y coordinate arrays.</summary>
        public void _f3b16_(Brush brush, double[] x, double[] y)
        {
            if (x == null || y == null)
                return;
            int n = Math.Min(x.Length, y.Length);
            PointF[] pts = new PointF[n];
            for (int i = 0; i < n; i++)
                pts[i] = new PointF((float)x[i], (float)y[i]);
            _f3b16_(brush, pts);
        }

        /// <summary>Filled ellipse in the box (x, y, width, height).</summary>
        public void _f3b1a_(Brush brush, double x, double y, double width, double height)
        {
            Brush b = Keep(brush);
            items.Add(g => g.FillEllipse(b, (float)x, (float)y, (float)width, (float)height));
        }

        /// <summary>A colour as SVG writes it: #rrggbb.</summary>
        public static string _f3b22_(Color col)
        {
            return "#" + col.R.ToString("x2") + col.G.ToString("x2") + col.B.ToString("x2");
        }

        /// <summary>Text as the content of an SVG element, with &amp;, &lt;, &gt; and quotes escaped.</summary>
        public static string _f3b23_(string text)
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
        public static string _f3b24_(string text)
        {
            if (!string.IsNullOrEmpty(text) && (text.StartsWith(" ") || text.EndsWith(" ") || text.Contains("  ")))
                return " xml:space=\"preserve\"";
            return "";
        }
    }
}
