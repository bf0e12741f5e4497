using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using GalriVia;
using TriConStyle = GalriVia.FTComponent.ComponentGraphics.TriConStyle;

namespace CompCtrls
{
    /// <summary>
    /// The pictures of the T-connector (line junction) styles for the ribbon gallery and the
    /// tool-strip drop-down. The pictures are drawn here (black on transparent, 31 x 31), the
    /// menus recolour them as they need.
    /// Normal: T with a filled dot; Small: T with a small dot; None: T without a dot;
    /// Circle: T with an open circle; BRx: a crossing whose x-arm (S, N, E, W) hops over the other
    /// line; three-letter styles (e.g. SNW): arms toward the three directions, the first one
    /// ending in an arrow head. Undefined and the internal styles (INTx) have no picture (null).
    /// </summary>
    public class TriConDrawImageList
    {
        /// <summary>Edge length of a picture in pixels.</summary>
        public const int Size = 31;

        private readonly Dictionary<TriConStyle, Bitmap> cache = new Dictionary<TriConStyle, Bitmap>();

        /// <summary>The picture of <paramref name="style"/>, or null for styles without one.</summary>
        public Bitmap GetBitmap(TriConStyle style)
        {
            if (cache.TryGetValue(style, out Bitmap bmp))
                return bmp;
            bmp = Draw(style);
            cache[style] = bmp;
            return bmp;
        }

        private static Point End(char dir)
        {
            int c = Size / 2, m = 2;
            switch (dir)
            {
                case 'N': return new Point(c, m);
                case 'S': return new Point(c, Size - 1 - m);
                case 'W': return new Point(m, c);
                case 'E': return new Point(Size - 1 - m, c);
                default: return new Point(c, c);
            }
        }

        private static Bitmap Draw(TriConStyle style)
        {
            string name = style.ToString();
            if (style == TriConStyle.Undefined || name.StartsWith("INT", StringComparison.Ordinal))
                return null;

            var bmp = new Bitmap(Size, Size);
            using (Graphics g = Graphics.FromImage(bmp))
            using (var pen = new Pen(Color.Black, 1.5f))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(Color.Transparent);
                Point centre = new Point(Size / 2, Size / 2);

                switch (style)
                {
                    case TriConStyle.Normal:
                    case TriConStyle.Small:
                    case TriConStyle.None:
                    case TriConStyle.Circle:
                        g.DrawLine(pen, End('W'), End('E'));
                        g.DrawLine(pen, centre, End('S'));
                        int r = style == TriConStyle.Normal ? 4 : style == TriConStyle.Small ? 2 : 4;
                        var dot = new Rectangle(centre.X - r, centre.Y - r, 2 * r, 2 * r);
                        if (style == TriConStyle.Circle)
                        {
                            g.FillEllipse(Brushes.White, dot);
                            g.DrawEllipse(pen, dot);
                        }
                        else if (style != TriConStyle.None)
                        {
                            g.FillEllipse(Brushes.Black, dot);
                        }
                        break;
                    default:
                        if (name.Length == 3 && name.StartsWith("BR", StringComparison.Ordinal))
                        {
                            // A crossing: the straight line runs across the named arm's axis and the
                            // arm's line hops over it with a half circle.
                            char arm = name[2];
                            bool vertical = arm == 'N' || arm == 'S';
                            if (vertical)
                            {
                                g.DrawLine(pen, End('W'), End('E'));
                                g.DrawLine(pen, End('N'), new Point(centre.X, centre.Y - 5));
                                g.DrawLine(pen, new Point(centre.X, centre.Y + 5), End('S'));
                                g.DrawArc(pen, centre.X - 5, centre.Y - 5, 10, 10, arm == 'N' ? 90 : 270, 180);
                            }
                            else
                            {
                                g.DrawLine(pen, End('N'), End('S'));
                                g.DrawLine(pen, End('W'), new Point(centre.X - 5, centre.Y));
                                g.DrawLine(pen, new Point(centre.X + 5, centre.Y), End('E'));
                                g.DrawArc(pen, centre.X - 5, centre.Y - 5, 10, 10, arm == 'W' ? 0 : 180, 180);
                            }
                        }
                        else if (name.Length == 3)
                        {
                            foreach (char d in name)
                                g.DrawLine(pen, centre, End(d));
                            // Arrow head at the end of the first arm.
                            Point tip = End(name[0]);
                            float dx = Math.Sign(tip.X - centre.X), dy = Math.Sign(tip.Y - centre.Y);
                            var head = new[]
                            {
                                tip,
                                new PointF(tip.X - 5 * dx - 4 * dy, tip.Y - 5 * dy - 4 * dx),
                                new PointF(tip.X - 5 * dx + 4 * dy, tip.Y - 5 * dy + 4 * dx),
                            };
                            g.FillPolygon(Brushes.Black, new[] { new PointF(head[0].X, head[0].Y), head[1], head[2] });
                            g.FillEllipse(Brushes.Black, centre.X - 3, centre.Y - 3, 6, 6);
                        }
                        else
                        {
                            bmp.Dispose();
                            return null;
                        }
                        break;
                }
            }
            return bmp;
        }
    }

    /// <summary>The T-connector pictures under the name the view menu uses.</summary>
    public class ArrowBitmaps : TriConDrawImageList
    {
    }
}
