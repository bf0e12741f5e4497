// Stand-in for DevExpress.Utils.Svg (a commercial UI library that no registry serves): SVG images
// as part 004 uses them: loaded from a file or stream, cloned with changed colours, saved, and
// drawn to a bitmap by a small renderer of the basic shapes (rect, circle, ellipse, line, polyline,
// polygon, path) with fill, stroke and transforms. Gradients, text and filters are not drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace DevExpress.Utils.Svg
{
    public enum SvgImageRenderingMode { Default, HighQuality, HighSpeed }

    /// <summary>The inline style of an SVG element, as name/value pairs.</summary>
    public class SvgStyle
    {
        public Dictionary<string, string> Attributes { get; } = new Dictionary<string, string>();

        internal static SvgStyle Parse(string style)
        {
            var result = new SvgStyle();
            foreach (string part in (style ?? "").Split(';'))
            {
                int colon = part.IndexOf(':');
                if (colon > 0)
                    result.Attributes[part.Substring(0, colon).Trim()] = part.Substring(colon + 1).Trim();
            }
            return result;
        }

        public override string ToString()
        {
            return string.Join(";", Attributes.Select(a => a.Key + ":" + a.Value));
        }
    }

    /// <summary>One element of an SVG image. Fill and Stroke give the style value where the style sets one.</summary>
    public class SvgElement
    {
        internal readonly XElement Node;

        internal SvgElement(XElement node)
        {
            Node = node;
        }

        public string Name { get { return Node.Name.LocalName; } }
        public SvgStyle Style { get { return SvgStyle.Parse((string)Node.Attribute("style")); } }
        public string Fill { get { return Get("fill"); } }
        public string Stroke { get { return Get("stroke"); } }

        private string Get(string name)
        {
            if (Style.Attributes.TryGetValue(name, out string value))
                return value;
            return (string)Node.Attribute(name) ?? "";
        }
    }

    /// <summary>An SVG image held as its XML tree.</summary>
    public class SvgImage : ICloneable
    {
        internal readonly XElement Root;

        internal SvgImage(XElement root)
        {
            if (root == null || root.Name.LocalName != "svg")
                throw new FormatException("Not an SVG image.");
            Root = root;
        }

        public static SvgImage FromFile(string path)
        {
            using (Stream stream = File.OpenRead(path))
                return FromStream(stream);
        }

        public static SvgImage FromStream(Stream stream)
        {
            return new SvgImage(XDocument.Load(stream).Root);
        }

        internal IEnumerable<SvgElement> Elements
        {
            get { return Root.Descendants().Select(e => new SvgElement(e)); }
        }

        public object Clone()
        {
            return new SvgImage(new XElement(Root));
        }

        /// <summary>
        /// Copies the image; for each element the callback gets the element and a table of its
        /// "Fill", "Stroke" and "Style" values, and what it leaves in the table is set on the copy.
        /// </summary>
        public SvgImage Clone(Action<SvgElement, Dictionary<string, object>> change)
        {
            var copy = (SvgImage)Clone();
            if (change == null)
                return copy;
            List<XElement> source = Root.Descendants().ToList();
            List<XElement> target = copy.Root.Descendants().ToList();
            for (int i = 0; i < source.Count; i++)
            {
                var element = new SvgElement(source[i]);
                var table = new Dictionary<string, object> { { "Fill", element.Fill }, { "Stroke", element.Stroke }, { "Style", element.Style } };
                change(element, table);
                XElement node = target[i];
                foreach (var pair in table)
                {
                    string name = pair.Key.ToLowerInvariant();
                    string value = pair.Value?.ToString();
                    if (name == "style")
                        value = string.IsNullOrEmpty(value) ? null : value;
                    else if (value == "")
                        continue;
                    node.SetAttributeValue(name, value);
                }
            }
            return copy;
        }
    }

    /// <summary>A named colour of a palette; rendering draws this colour where the image names it.</summary>
    public class SvgColor
    {
        public SvgColor(string name, Color value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public Color Value { get; set; }
    }

    /// <summary>Colour replacements used when an SVG image is drawn.</summary>
    public class SvgPalette
    {
        public List<SvgColor> Colors { get; } = new List<SvgColor>();
    }

    /// <summary>Gives the palette of a skin element; the same palette is returned for the same element.</summary>
    public static class SvgPaletteHelper
    {
        private static readonly Dictionary<string, SvgPalette> palettes = new Dictionary<string, SvgPalette>();

        public static SvgPalette GetElementSvgPalette(object lookAndFeel, string state, Skins.SkinProductId product, string elementName)
        {
            string key = product + "/" + elementName + "/" + state;
            if (!palettes.TryGetValue(key, out SvgPalette palette))
                palettes[key] = palette = new SvgPalette();
            return palette;
        }

        internal static SvgPalette Find(Skins.SkinProductId product, string elementName, string state)
        {
            palettes.TryGetValue(product + "/" + elementName + "/" + state, out SvgPalette palette);
            return palette;
        }
    }

    /// <summary>Writes SVG images as XML.</summary>
    public static class SvgSerializer
    {
        public static void SaveSvgImageToXML(Stream stream, SvgImage image)
        {
            new XDocument(new XElement(image.Root)).Save(stream);
        }
    }

    /// <summary>An SVG image that can be drawn to bitmaps.</summary>
    public class SvgBitmap
    {
        public SvgBitmap(SvgImage image)
        {
            SvgImage = image ?? throw new ArgumentNullException(nameof(image));
        }

        public SvgImage SvgImage { get; }

        public static SvgBitmap FromFile(string path)
        {
            return new SvgBitmap(SvgImage.FromFile(path));
        }

        public static SvgBitmap FromStream(Stream stream)
        {
            return new SvgBitmap(SvgImage.FromStream(stream));
        }

        /// <summary>Draws the image scaled into a bitmap of the given size, keeping its aspect ratio.</summary>
        public Image Render(Size size, SvgPalette palette)
        {
            var bitmap = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = XtraEditors.WindowsFormsSettings.SvgImageRenderingMode == SvgImageRenderingMode.HighSpeed
                    ? SmoothingMode.HighSpeed : SmoothingMode.AntiAlias;
                new SvgRenderer(g, palette).Draw(SvgImage.Root, size);
            }
            return bitmap;
        }
    }

    /// <summary>Draws the basic SVG shapes with System.Drawing.</summary>
    internal class SvgRenderer
    {
        private readonly Graphics g;
        private readonly SvgPalette palette;

        public SvgRenderer(Graphics g, SvgPalette palette)
        {
            this.g = g;
            this.palette = palette;
        }

        public void Draw(XElement root, Size size)
        {
            float[] box = Numbers((string)root.Attribute("viewBox"));
            if (box.Length != 4)
                box = new[] { 0f, 0f, Length(root, "width", size.Width), Length(root, "height", size.Height) };
            if (box[2] <= 0 || box[3] <= 0)
                return;
            float scale = Math.Min(size.Width / box[2], size.Height / box[3]);
            var m = new Matrix();
            m.Translate((size.Width - box[2] * scale) / 2, (size.Height - box[3] * scale) / 2);
            m.Scale(scale, scale);
            m.Translate(-box[0], -box[1]);
            DrawChildren(root, m, new Dictionary<string, string> { { "fill", "black" }, { "stroke", "none" }, { "stroke-width", "1" } });
        }

        private void DrawChildren(XElement parent, Matrix m, Dictionary<string, string> inherited)
        {
            foreach (XElement e in parent.Elements())
            {
                string name = e.Name.LocalName;
                if (name == "defs" || name == "title" || name == "style" || name == "metadata" || (string)e.Attribute("display") == "none")
                    continue;
                var style = new Dictionary<string, string>(inherited);
                foreach (string key in new[] { "fill", "stroke", "stroke-width", "opacity", "fill-opacity" })
                    if (e.Attribute(key) != null)
                        style[key] = (string)e.Attribute(key);
                foreach (var pair in SvgStyle.Parse((string)e.Attribute("style")).Attributes)
                    style[pair.Key] = pair.Value;
                Matrix local = m.Clone();
                ApplyTransform(local, (string)e.Attribute("transform"));
                if (name == "g" || name == "svg")
                {
                    DrawChildren(e, local, style);
                    continue;
                }
                using (GraphicsPath path = Shape(e))
                {
                    if (path == null)
                        continue;
                    path.Transform(local);
                    Fill(path, style, local);
                }
            }
        }

        private void Fill(GraphicsPath path, Dictionary<string, string> style, Matrix m)
        {
            float opacity = Number(style, "opacity", 1) * Number(style, "fill-opacity", 1);
            if (ParseColor(style["fill"], opacity, out Color fill))
                using (var brush = new SolidBrush(fill))
                    g.FillPath(brush, path);
            if (ParseColor(style["stroke"], opacity, out Color stroke))
            {
                float width = Number(style, "stroke-width", 1) * (float)Math.Sqrt(Math.Abs(m.Elements[0] * m.Elements[3] - m.Elements[1] * m.Elements[2]));
                using (var pen = new Pen(stroke, Math.Max(width, 0.5f)))
                    g.DrawPath(pen, path);
            }
        }

        private bool ParseColor(string text, float opacity, out Color color)
        {
            color = Color.Empty;
            text = (text ?? "").Trim();
            if (text == "" || text == "none" || text.StartsWith("url("))
                return false;
            SvgColor replaced = palette?.Colors.FirstOrDefault(c => string.Equals(c.Name, text, StringComparison.OrdinalIgnoreCase));
            try
            {
                if (replaced != null)
                    color = replaced.Value;
                else if (text.StartsWith("#") && text.Length == 4)
                    color = ColorTranslator.FromHtml("#" + text[1] + text[1] + text[2] + text[2] + text[3] + text[3]);
                else if (text.StartsWith("rgb("))
                {
                    float[] v = Numbers(text.Substring(4).TrimEnd(')'));
                    color = Color.FromArgb((int)v[0], (int)v[1], (int)v[2]);
                }
                else
                    color = ColorTranslator.FromHtml(text);
            }
            catch (Exception)
            {
                return false;
            }
            color = Color.FromArgb((int)(color.A * Math.Max(0, Math.Min(1, opacity))), color);
            return true;
        }

        private static GraphicsPath Shape(XElement e)
        {
            var path = new GraphicsPath();
            switch (e.Name.LocalName)
            {
                case "rect":
                    float w = Length(e, "width", 0), h = Length(e, "height", 0);
                    if (w <= 0 || h <= 0)
                        return null;
                    path.AddRectangle(new RectangleF(Length(e, "x", 0), Length(e, "y", 0), w, h));
                    return path;
                case "circle":
                    float r = Length(e, "r", 0);
                    path.AddEllipse(Length(e, "cx", 0) - r, Length(e, "cy", 0) - r, 2 * r, 2 * r);
                    return path;
                case "ellipse":
                    float rx = Length(e, "rx", 0), ry = Length(e, "ry", 0);
                    path.AddEllipse(Length(e, "cx", 0) - rx, Length(e, "cy", 0) - ry, 2 * rx, 2 * ry);
                    return path;
                case "line":
                    path.AddLine(Length(e, "x1", 0), Length(e, "y1", 0), Length(e, "x2", 0), Length(e, "y2", 0));
                    return path;
                case "polyline":
                case "polygon":
                    float[] p = Numbers((string)e.Attribute("points"));
                    if (p.Length < 4)
                        return null;
                    path.AddLines(Enumerable.Range(0, p.Length / 2).Select(i => new PointF(p[2 * i], p[2 * i + 1])).ToArray());
                    if (e.Name.LocalName == "polygon")
                        path.CloseFigure();
                    return path;
                case "path":
                    AddPathData(path, (string)e.Attribute("d") ?? "");
                    return path;
            }
            path.Dispose();
            return null;
        }

        /// <summary>Adds SVG path data; arcs are drawn as straight lines to their end points.</summary>
        private static void AddPathData(GraphicsPath path, string d)
        {
            var tokens = new List<string>();
            foreach (System.Text.RegularExpressions.Match t in System.Text.RegularExpressions.Regex.Matches(d, @"[A-Za-z]|-?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?"))
                tokens.Add(t.Value);
            int i = 0;
            char cmd = 'M';
            PointF cur = PointF.Empty, start = PointF.Empty, ctrl = PointF.Empty;
            float N() => float.Parse(tokens[i++], CultureInfo.InvariantCulture);
            while (i < tokens.Count)
            {
                if (char.IsLetter(tokens[i][0]))
                    cmd = tokens[i++][0];
                bool rel = char.IsLower(cmd);
                PointF P(float x, float y) => rel ? new PointF(cur.X + x, cur.Y + y) : new PointF(x, y);
                switch (char.ToUpper(cmd))
                {
                    case 'M':
                        path.StartFigure();
                        cur = start = P(N(), N());
                        cmd = rel ? 'l' : 'L';
                        break;
                    case 'L':
                        PointF l = P(N(), N());
                        path.AddLine(cur, l);
                        cur = l;
                        break;
                    case 'H':
                        float hx = N();
                        PointF hp = new PointF(rel ? cur.X + hx : hx, cur.Y);
                        path.AddLine(cur, hp);
                        cur = hp;
                        break;
                    case 'V':
                        float vy = N();
                        PointF vp = new PointF(cur.X, rel ? cur.Y + vy : vy);
                        path.AddLine(cur, vp);
                        cur = vp;
                        break;
                    case 'C':
                        PointF c1 = P(N(), N()), c2 = P(N(), N()), ce = P(N(), N());
                        path.AddBezier(cur, c1, c2, ce);
                        ctrl = c2;
                        cur = ce;
                        break;
                    case 'S':
                        PointF s1 = new PointF(2 * cur.X - ctrl.X, 2 * cur.Y - ctrl.Y), s2 = P(N(), N()), se = P(N(), N());
                        path.AddBezier(cur, s1, s2, se);
                        ctrl = s2;
                        cur = se;
                        break;
                    case 'Q':
                    case 'T':
                        PointF q = char.ToUpper(cmd) == 'Q' ? P(N(), N()) : new PointF(2 * cur.X - ctrl.X, 2 * cur.Y - ctrl.Y);
                        PointF qe = P(N(), N());
                        path.AddBezier(cur, new PointF(cur.X + 2f / 3 * (q.X - cur.X), cur.Y + 2f / 3 * (q.Y - cur.Y)),
                            new PointF(qe.X + 2f / 3 * (q.X - qe.X), qe.Y + 2f / 3 * (q.Y - qe.Y)), qe);
                        ctrl = q;
                        cur = qe;
                        break;
                    case 'A':
                        N(); N(); N(); N(); N();
                        PointF ae = P(N(), N());
                        path.AddLine(cur, ae);
                        cur = ae;
                        break;
                    case 'Z':
                        path.CloseFigure();
                        cur = start;
                        break;
                    default:
                        i++;
                        break;
                }
                if ("CcSsQqTt".IndexOf(cmd) < 0)
                    ctrl = cur;
            }
        }

        private static void ApplyTransform(Matrix m, string transform)
        {
            if (string.IsNullOrWhiteSpace(transform))
                return;
            foreach (System.Text.RegularExpressions.Match t in System.Text.RegularExpressions.Regex.Matches(transform, @"(\w+)\s*\(([^)]*)\)"))
            {
                float[] v = Numbers(t.Groups[2].Value);
                switch (t.Groups[1].Value)
                {
                    case "translate": m.Translate(v[0], v.Length > 1 ? v[1] : 0); break;
                    case "scale": m.Scale(v[0], v.Length > 1 ? v[1] : v[0]); break;
                    case "rotate":
                        if (v.Length == 3) m.RotateAt(v[0], new PointF(v[1], v[2])); else m.Rotate(v[0]);
                        break;
                    case "matrix": m.Multiply(new Matrix(v[0], v[1], v[2], v[3], v[4], v[5])); break;
                }
            }
        }

        private static float Length(XElement e, string name, float fallback)
        {
            string text = ((string)e.Attribute(name) ?? "").Replace("px", "").Trim();
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : fallback;
        }

        private static float Number(Dictionary<string, string> style, string name, float fallback)
        {
            return style.TryGetValue(name, out string text) && float.TryParse((text ?? "").Replace("px", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : fallback;
        }

        private static float[] Numbers(string text)
        {
            return System.Text.RegularExpressions.Regex.Matches(text ?? "", @"-?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?")
                .Cast<System.Text.RegularExpressions.Match>().Select(x => float.Parse(x.Value, CultureInfo.InvariantCulture)).ToArray();
        }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>Application-wide editor settings.</summary>
    public static class WindowsFormsSettings
    {
        public static Utils.Svg.SvgImageRenderingMode SvgImageRenderingMode { get; set; }
    }
}
