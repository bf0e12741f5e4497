namespace GalriVia
{
    // The names under which callers (ComponentGraphics, FTComponent.10/16/20/23, DxfConverter,
    // FTCircuit.8/23) use the members of FTMath.cs (as FTMath); each forwards to the member
    // declared at the same place there.
    public partial class FTMath
    {
        public static PointD _f391d_(LineSegment l1, LineSegment l2) { return Intersect(l1, l2); }
        public static PointD _f391d_(Line l1, Line l2) { return Intersect(l1, l2); }
        public static int _f391d_(LineSegment line, PointD center, double radius, out PointD pi1, out PointD pi2) { return Intersect(line, center, radius, out pi1, out pi2); }
        public static int _f391d_(LineSegment line, PointD center, double rx, double ry, out PointD pi1, out PointD pi2) { return Intersect(line, center, rx, ry, out pi1, out pi2); }
    }
}
