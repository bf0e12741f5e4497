using System.Drawing;

namespace GalriVia
{
    // The names under which callers use the conversions and transforms of FTShapes.cs; each
    // forwards to the member declared there.
    public partial struct PointD
    {
        public PointF _f332a_() { return ToPointF(); }
        public Point _f3327_() { return ToPoint(); }

        /// <summary>Length of the point taken as a vector from the origin.</summary>
        public double Length { get { return System.Math.Sqrt(X * X + Y * Y); } }

        /// <summary>Scales the point, taken as a vector, to length 1 (a zero vector stays zero).</summary>
        public void Normalize()
        {
            double l = Length;
            if (l > 0)
            {
                X /= l;
                Y /= l;
            }
        }

        /// <summary>Multiplies both coordinates by f.</summary>
        public void Scale(double f) { X *= f; Y *= f; }

        public static implicit operator System.Windows.Vector(PointD p) { return new System.Windows.Vector(p.X, p.Y); }
        public static implicit operator PointD(System.Windows.Vector v) { return new PointD(v.X, v.Y); }
    }

    public partial struct SegmentD
    {
        public Line _f3327_() { return ToLine(); }
    }

    public partial struct SizeD
    {
        public SizeF _f332a_() { return ToSizeF(); }
        public Size _f3327_() { return ToSize(); }
    }

    public partial struct RectangleD
    {
        public RectangleF _f332a_() { return ToRectangleF(); }
        public Rectangle _f3327_() { return ToRectangle(); }
    }
}
