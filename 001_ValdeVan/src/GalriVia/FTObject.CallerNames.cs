using System.Drawing;

namespace GalriVia
{
    // The names under which callers use the members of FTObject.cs; each forwards to the member
    // declared at the same place there.
    public abstract partial class FTObject
    {
        public FTObject _f358d_
        {
            get { return parent; }
            set { parent = value; }
        }

        public string _f358e_
        {
            get { return name; }
            set { name = value; }
        }

        public ObjectType ClassType
        {
            get { return classtype; }
            set { classtype = value; }
        }

        public bool _f3590_ { get { return IsWire; } }

        public static string _f3593_(ObjectType objStructType, SymbolType domain) { return GetEplanMultiPinName(objStructType, domain); }
        public static double _f3595_(int which, double rot, double x, double y) { return RotX(which, rot, x, y); }
        public static PointD _f3597_(double rot, PointD p) { return RotX(rot, p); }
        public static PointD _f3597_(double rot, PointD p, PointD center_point) { return RotX(rot, p, center_point); }
        public static PointD[] _f3598_(PointD[] srcPoints, PointD center_point, double rot) { return RotX(srcPoints, center_point, rot); }
        public static PointD[] _f3599_(RectangleD rect, RectangleD center_rect, double rot) { return RotX(rect, center_rect, rot); }
        public static PointD[] _f3599_(RectangleD rect, double rot) { return RotX(rect, rot); }
        public static Point[] _f3599_(Rectangle rect, PointD c, double rot) { return RotX(rect, c, rot); }
        public static PointD[] _f3599_(RectangleD rect, PointD c, double rot) { return RotX(rect, c, rot); }
        public static PointD[] _f3599_(RectangleD rect, double rot, PointD c, PointD offset) { return RotX(rect, rot, c, offset); }
        public static Point[] _f3599_(Rectangle rect, Rectangle center_rect, double rot) { return RotX(rect, center_rect, rot); }
        public static Point[] _f3599_(Rectangle rect, double rot) { return RotX(rect, rot); }
        public static double RotateArc(int which, double rot, double x, double y) { return RotX(which, rot, x, y); }
        public static double Rotate(int which, double rot, double x, double y) { return RotX(which, rot, x, y); }
        public static double TransPointCoord(int which, double rot, double x, double y) { return RotX(which, rot, x, y); }
        public static double CalcUx(int which, double rot, double x, double y) { return RotX(which, rot, x, y); }
        public static double rotate_x_or_y(int which, double rot, double x, double y) { return RotX(which, rot, x, y); }
        public static double rotate_point(int which, double rot, double x, double y) { return RotX(which, rot, x, y); }
        public static PointD[] RotatePoints(PointD[] srcPoints, PointD center_point, double rot) { return RotX(srcPoints, center_point, rot); }
        public static PointD[] _f359a_(PointD p1, PointD p2, double rot) { return RotX(p1, p2, rot); }
        public static PointD[] _f359a_(PointD p1, PointD p2, PointD center_point, double rot) { return RotX(p1, p2, center_point, rot); }
    }
}
