using System.Drawing;

namespace GalriVia
{
    // The names under which callers use the conversions and transforms of FTShapes.cs; each
    // forwards to the member declared there.
    public partial struct PointD
    {
        public PointF _f332a_() { return ToPointF(); }
        public Point _f3327_() { return ToPoint(); }
        public void _f332b_(PointD c, double angle) { RotateAt(c, angle); }
        public void _f332b_(PointD c, double angle, double sx, double sy) { RotateAt(c, angle, sx, sy); }
        public void _f332c_(PointD c, double angle, double sx, double sy) { RotateAt_IncludeScale(c, angle, sx, sy); }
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
