using System;
using System.Windows;

namespace GalriVia
{
    // The names under which the hatching and triangulation code (Structures.cs, FTTriangulate.cs,
    // FTHatchingEllipseArc.cs) uses the members of the hatching shapes; each forwards to the member
    // declared in the shape's own file.
    public abstract partial class FTHatchingShape
    {
        /// <summary>The point a hatch search starts from (GetCenter: a point on the outline for arcs).</summary>
        public Vector GetStartPoint() { return GetCenter(); }
    }

    public partial class FTHatchingLine
    {
        public Vector Direction { get { return direction; } set { direction = value; } }
        public Vector RefPoint { get { return start; } set { start = value; } }
    }

    public partial class FTHatchingPolyline
    {
        /// <summary>Ordering wish of the triangulation for the points (not used by the hatching).</summary>
        public bool m_SortClockwise { get; set; }

        public FTHatchingPolyline(Point2D[] points)
            : this(points != null ? Array.ConvertAll(points, p => (Vector)p) : null)
        {
        }

        public Vector vertex(int index) { return GetPoint(index); }
        public Vector[] Points { get { return _f2c1f_; } }
        public bool CloseShape { get { return _f2c0e_; } set { _f2c0e_ = value; } }
    }

    public partial class FTHatchingArc
    {
        public bool CloseShape { get { return arcAccountsForTipsFanning; } set { arcAccountsForTipsFanning = value; } }
        public bool ConnectEndPointsViaCenter { get { return _ignoreTipsFanning; } set { _ignoreTipsFanning = value; } }
    }

    public partial class FTHatchingEllipseArc
    {
        public bool CloseShape { get { return _f2c0e_; } set { _f2c0e_ = value; } }
        public bool ConnectEndPointsViaCenter { get { return _f4408_; } set { _f4408_ = value; } }
    }

    public partial struct Point2D
    {
        public static implicit operator Vector(Point2D p) { return new Vector(p.X, p.Y); }
        public static implicit operator Point2D(Vector v) { return new Point2D(v.X, v.Y); }
    }
}

namespace GalriVia
{
    public abstract partial class FTHatchingShape
    {
        /// <summary>As CalculateIntersectionPoints, collecting the points as PointD (Structures.cs works on PointD lists).</summary>
        public IntersectionResult CalculateIntersectionPoints(FTHatchingLine line, System.Collections.Generic.List<PointD> intersectionList)
        {
            System.Collections.Generic.List<System.Windows.Vector> found = new System.Collections.Generic.List<System.Windows.Vector>();
            IntersectionResult result = CalculateIntersectionPoints(line, found);
            foreach (System.Windows.Vector v in found)
                intersectionList.Add(v);
            return result;
        }

        /// <summary>EraseDuplicates on a PointD list.</summary>
        public static void EraseDuplicates(System.Collections.Generic.List<PointD> listWithDuplicates, double threshold)
        {
            System.Collections.Generic.List<System.Windows.Vector> list = listWithDuplicates.ConvertAll(p => (System.Windows.Vector)p);
            EraseDuplicates(list, threshold);
            listWithDuplicates.Clear();
            foreach (System.Windows.Vector v in list)
                listWithDuplicates.Add(v);
        }
    }

    /// <summary>PointDoubleComparer for PointD: orders by X, then Y, rounded to the given decimals.</summary>
    public class PointDComparer : System.Collections.Generic.IComparer<PointD>
    {
        private readonly PointDoubleComparer comparer;

        public PointDComparer(int decimals)
        {
            comparer = new PointDoubleComparer(decimals);
        }

        public int Compare(PointD a, PointD b)
        {
            return comparer.Compare(new PointDouble(a.X, a.Y), new PointDouble(b.X, b.Y));
        }
    }
}

namespace GalriVia
{
    /// <summary>
    /// Orders vectors like PointDoubleComparer: by X, then Y, after rounding to the given number
    /// of decimals, so points closer than that compare equal (FTHatchingPolyline uses 3).
    /// </summary>
    public class VectorRoundingComparer : System.Collections.Generic.IComparer<System.Windows.Vector>
    {
        private readonly PointDoubleComparer comparer;

        public VectorRoundingComparer(int decimals)
        {
            comparer = new PointDoubleComparer(decimals);
        }

        public int Compare(System.Windows.Vector a, System.Windows.Vector b)
        {
            return comparer.Compare(new PointDouble(a.X, a.Y), new PointDouble(b.X, b.Y));
        }
    }
}
