/*
 * Holds an ordered vertex list as an open or closed polyline used in hatching. It reads and writes
 * the list as an XML points attribute with a flipped y axis, and intersects a hatching line with
 * it edge by edge. _f2c0e_ decides whether the edge from the last vertex back to the first exists,
 * and every edge walk here honors it. GetNextInnerIntersection and CalculateIntersection find two
 * edges of the polyline that cross each other. ReplaceNextPolygonIntersectionWithPoints inserts
 * that crossing into both edges, and ReplaceAllIntersectionsWithPolygonPoints repeats this under a
 * pass cap.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace GalriVia
{
    public partial class FTHatchingPolyline : FTHatchingShape
    {
        #region Attributes

        public const string XmlTagName = "polyline";

        /// <summary>
        /// This is the vertex store shared by every method. The self-crossing methods insert into
        /// it in place, which shifts the indices of later vertices.
        /// </summary>
        private List<System.Windows.Vector> _points;

        #endregion

        #region Properties

        /// <summary>
        /// Returns a new array on each call, so changing the array leaves the polyline unchanged.
        /// </summary>
        public System.Windows.Vector[] _f2c1f_ { get { return _points.ToArray(); } }

        /// <summary>
        /// When true, edge walks add a closing edge from the last vertex to the first, unless those
        /// two vertices are exactly equal. The XML constructor sets it.
        /// </summary>
        public bool _f2c0e_ { get; set; }

        #endregion

        #region Constructor and Init

        public FTHatchingPolyline(System.Windows.Vector[] points)
        {
            _points = new List<System.Windows.Vector>();
            // A null array gives an empty polyline; otherwise the vectors are copied into a new
            // list.
            if (points != null)
            {
                foreach (System.Windows.Vector p in points)
                {
                    _points.Add(p);
                }
            }
        }

        public FTHatchingPolyline Clone()
        {
            // The clone gets its own vertex list and the same _f2c0e_ value.
            return new FTHatchingPolyline(_f2c1f_) { _f2c0e_ = _f2c0e_ };
        }

        public FTHatchingPolyline(XmlNode circNode)
        {
            _points = new List<System.Windows.Vector>();

            string s = GetAttributeValue(circNode, "points");
            // Expects space-separated "x,y" pairs, and any token without exactly one comma is
            // dropped. For example, "10,20  30,-5" yields two vertices, (10,−20) and (30,5), and
            // the empty token from the double space is skipped.
            string[] points = s.Split(' ');
            if (points.Length > 0)
            {
                foreach (string point in points)
                {
                    string[] coordinates = point.Split(',');
                    if (coordinates.Length == 2)
                    {
                        double x, y;
                        if (!double.TryParse(coordinates[0], NumberStyles.Any,
                            CultureInfo.InvariantCulture, out x))
                        {
                            // A coordinate that fails to parse becomes 0, and only a y that parses
                            // is negated.
                            x = 0;
                        }
                        if (!double.TryParse(coordinates[1], NumberStyles.Any,
                            CultureInfo.InvariantCulture, out y))
                        {
                            y = 0;
                        }
                        else
                        {
                            y = -y;
                        }

                        _points.Add(new System.Windows.Vector(x, y));
                    }
                }
            }

            _f2c0e_ = true;
        }

        #endregion

        #region Public methods

        public System.Windows.Vector GetPoint(int index)
        {
            // An out-of-range index returns the zero vector instead of throwing.
            if (_points != null && index >= 0 && index < _points.Count)
            {
                return _points[index];
            }
            return new System.Windows.Vector();
        }

        public override System.Windows.Vector GetCenter()
        {
            // Returns the first vertex, or the zero vector when there are none.
            if (_points != null && _points.Count > 0)
            {
                return _points[0];
            }
            return new System.Windows.Vector();
        }

        public override IntersectionResult CalculateIntersectionPoints(FTHatchingLine line, List<System.Windows.Vector> intersections)
        {
            if (line == null)
            {
                return IntersectionResult.InvalidArguments;
            }

            if (intersections == null)
            {
                return IntersectionResult.InvalidArguments;
            }

            try
            {
                List<FTHatchingLineSegment> lines = new List<FTHatchingLineSegment>();
                // Builds one edge per pair of consecutive vertices, so fewer than two vertices
                // give no edges.
                for (int i = 0; i < _points.Count - 1; i++)
                {
                    lines.Add(new FTHatchingLineSegment(_points[i], _points[i + 1]));
                }
                // With no vertices and _f2c0e_ set, the index −1 lookup throws and the catch
                // returns ExceptionOccurred.
                if (_f2c0e_)
                {
                    if (_points[_points.Count - 1].X != _points[0].X ||
                        _points[_points.Count - 1].Y != _points[0].Y)
                    {
                        lines.Add(new FTHatchingLineSegment(_points[_points.Count - 1], _points[0]));
                    }
                }

                // Hits from all edges are gathered first and then appended, and no duplicates are
                // removed here.
                List<System.Windows.Vector> points = new List<System.Windows.Vector>();
                IntersectionResult result = IntersectionResult.OK;
                foreach (FTHatchingLineSegment line_loc in lines)
                {
                    // A single collinear edge marks the whole result as UnlimitedIntersections,
                    // but hits from the other edges are still returned.
                    if (line_loc.CalculateIntersectionPoints(line, points) == IntersectionResult.UnlimitedIntersections)
                    {
                        result = IntersectionResult.UnlimitedIntersections;
                    }
                }
                foreach (System.Windows.Vector point in points)
                {
                    intersections.Add(point);
                }

                return result;
            }
            catch
            {
            }

            // Reached only when an exception occurs while edges are tested; the caller's list is
            // left untouched because points are appended only after all edges are done.
            return IntersectionResult.ExceptionOccurred;
        }

        public override XmlElement ToXmlElement(XmlDocument doc)
        {
            if (doc == null)
            {
                XmlDocument doc_loc = new XmlDocument();
                return doc_loc.CreateElement(XmlTagName);
            }

            XmlElement pointsElem = doc.CreateElement(XmlTagName);
            try
            {
                // Writes "x,−y" pairs joined by single spaces, the inverse of the XML constructor.
                // An empty polyline still gets a points attribute, just with no pairs.
                XmlAttribute pointsElemAttrib = doc.CreateAttribute("points");
                if (_points != null && _points.Count > 0)
                {
                    bool first = true;
                    foreach (System.Windows.Vector point in _points)
                    {
                        if (!first)
                        {
                            pointsElemAttrib.Value += " ";
                        }
                        pointsElemAttrib.Value += point.X.ToString(CultureInfo.InvariantCulture)
                            + "," + (-point.Y).ToString(CultureInfo.InvariantCulture);
                        first = false;
                    }
                }
                pointsElem.Attributes.Append(pointsElemAttrib);
            }
            catch
            {
            }

            return pointsElem;
        }

        #endregion

        #region Private methods

        public bool ReplaceAllIntersectionsWithPolygonPoints()
        {
            bool replaced = false;
            try
            {
                // Caps the passes at ten times the starting vertex count, so 5 vertices allow 50
                // passes. The count is taken once, before insertions grow the list.
                int n = _points.Count * 10; // guvenlik amacli
                // Returns true if at least one pass inserted a crossing point. An exception stops
                // the loop and keeps the flag gathered so far.
                for (int i = 0; ReplaceNextPolygonIntersectionWithPoints() && i < n; i++)
                {
                    replaced = true;
                }
            }
            catch
            {
            }
            return replaced;
        }

        /// <summary>
        /// Only a FTHatchingLineSegment is searched, and any other shape gives false. The first
        /// crossed edge found from vertex 0 fills index1 and index2. The second search starts at
        /// index2, so it begins with the edge after the first one. On false, the out values may
        /// still hold indices from the last edge examined.
        /// </summary>
        public bool IdentifyIntersectingEdges(FTHatchingShape hatchingLine, out int index1, out int index2, out int nextIndex1, out int nextIndex2)
        {
            index1 = index2 = nextIndex1 = nextIndex2 = 0;

            try
            {
                if (hatchingLine is FTHatchingLineSegment)
                {
                    FTHatchingLineSegment line = hatchingLine as FTHatchingLineSegment;
                    int startIndex = 0;
                    System.Windows.Vector intersectionPoint;
                    if (CalculateIntersection(line, startIndex, out index1, out index2, out intersectionPoint))
                    {
                        // If the first hit is the closing edge, index2 is 0 and no later edge
                        // exists, so false is returned.
                        if (index2 != 0)
                        {
                            startIndex = index2;
                        }
                        else
                        {
                            return false;
                        }
                        if (CalculateIntersection(line, startIndex, out nextIndex1, out nextIndex2, out intersectionPoint))
                        {
                            double a = line._f2c03_().X - _points[index1].X;
                            double b = line._f2c03_().Y - _points[index1].Y;
                            double c = _points[index2].X - _points[index1].X;
                            double d = _points[index2].Y - _points[index1].Y;
                            // c·b − d·a is the z component of the cross product of the edge vector
                            // (c, d) with the vector from the edge's first vertex to
                            // line._f2c03_(). A negative value swaps the pair so that this point
                            // lies left of index1→index2 or on its line. Example: edge (0,0)→(1,0)
                            // and point (0,−1) give −1, so the edge is reversed to (1,0)→(0,0),
                            // which gives +1.
                            if (c * b - d * a < 0)
                            {
                                int temp = index1;
                                index1 = index2;
                                index2 = temp;
                            }

                            // Applies the same orientation rule to the second edge.
                            a = line._f2c03_().X - _points[nextIndex1].X;
                            b = line._f2c03_().Y - _points[nextIndex1].Y;
                            c = _points[nextIndex2].X - _points[nextIndex1].X;
                            d = _points[nextIndex2].Y - _points[nextIndex1].Y;
                            if (c * b - d * a < 0)
                            {
                                int temp = nextIndex1;
                                nextIndex1 = nextIndex2;
                                nextIndex2 = temp;
                            }

                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Inserts one self-crossing point p into both crossing edges. The search guarantees the
        /// second edge ends after secondIndex or is the closing edge, so the first insertion shifts
        /// it by one, which offset records. Example: edges 0→1 and 2→3 of [v0,v1,v2,v3], with p on
        /// neither checked vertex, first give [v0,p,v1,v2,v3] and then p inserted at 3+1 = 4,
        /// giving [v0,p,v1,v2,p,v3].
        /// </summary>
        private bool ReplaceNextPolygonIntersectionWithPoints()
        {
            try
            {
                int firstIndex, secondIndex, otherFirstIndex, otherSecondIndex;
                System.Windows.Vector intersectionPoint;

                if (GetNextInnerIntersection(out firstIndex, out secondIndex, out otherFirstIndex, out otherSecondIndex, out intersectionPoint))
                {
                    VectorRoundingComparer comparer = new VectorRoundingComparer(3);

                    int offset = 0;
                    // Nothing is inserted here when p matches the first edge's start vertex under
                    // VectorRoundingComparer(3).
                    if (comparer.Compare(_points[firstIndex], intersectionPoint) != 0)
                    {
                        _points.Insert(secondIndex, intersectionPoint);
                        offset = 1;
                    }

                    if (comparer.Compare(_points[otherSecondIndex], intersectionPoint) != 0)
                    {
                        // A second edge ending at index 0 is the closing edge, so p is appended at
                        // the end of the list, between the last and first vertices.
                        if (otherSecondIndex != 0)
                        {
                            _points.Insert(otherSecondIndex + offset, intersectionPoint);
                        }
                        else
                        {
                            _points.Add(intersectionPoint);
                        }
                    }

                    return true;
                }

                return false;
            }
            catch
            {
                // An exception counts as finding no further crossing, which ends the loop in
                // ReplaceAllIntersectionsWithPolygonPoints.
                return false;
            }
        }
        private bool GetNextInnerIntersection(out int index1, out int index2, out int nextIndex1, out int nextIndex2, out System.Windows.Vector intersectionPoint)
        {
            index1 = index2 = nextIndex1 = nextIndex2 = 0;
            intersectionPoint = new System.Windows.Vector();

            // Fewer than four vertices return false without any search.
            if (_points.Count < 4)
            {
                return false;
            }

            try
            {
                // Pairs each open edge i→i+1 with the edges from vertex i+1 onward, including the
                // closing edge when _f2c0e_ allows it, and the first accepted pair wins. The next
                // edge shares vertex i+1 with edge i, and any hit on that shared vertex goes
                // through CalculateIntersection's vertex filter.
                for (int i = 0; i < _points.Count - 1; i++)
                {
                    FTHatchingLineSegment line = new FTHatchingLineSegment(_points[i], _points[i + 1]);
                    index1 = i;
                    index2 = i + 1;
                    if (CalculateIntersection(line, i + 1, out nextIndex1, out nextIndex2, out intersectionPoint))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Scans edges from startIndex and returns the first one that crosses line at exactly one
        /// point with result OK. index1 and index2 then name that edge, and intersectionPoint holds
        /// the crossing point. Collinear edges and misses are skipped.
        /// </summary>
        private bool CalculateIntersection(FTHatchingLineSegment line, int startIndex,
            out int index1, out int index2, out System.Windows.Vector intersectionPoint)
        {
            index1 = index2 = 0;
            intersectionPoint = new System.Windows.Vector();
            try
            {
                for (int i = startIndex; i < _points.Count; i++)
                {
                    FTHatchingLineSegment line2 = null;
                    // For the last index, the edge wraps to vertex 0 only when _f2c0e_ is set and
                    // the two ends differ. Otherwise line2 stays null and that index is skipped.
                    if (i < _points.Count - 1)
                    {
                        line2 = new FTHatchingLineSegment(_points[i], _points[i + 1]);
                        index1 = i;
                        index2 = i + 1;
                    }
                    else if (_f2c0e_)
                    {
                        if (_points[_points.Count - 1].X != _points[0].X ||
                            _points[_points.Count - 1].Y != _points[0].Y)
                        {
                            line2 = new FTHatchingLineSegment(_points[_points.Count - 1], _points[0]);
                            index1 = _points.Count - 1;
                            index2 = 0;
                        }
                    }

                    if (line2 != null)
                    {
                        List<System.Windows.Vector> foundPoints = new List<System.Windows.Vector>();
                        if (line.CalculateIntersectionPoints(line2, foundPoints) == IntersectionResult.OK)
                        {
                            if (foundPoints.Count == 1)
                            {
                                // flag marks a hit that lies on any polygon vertex under
                                // VectorRoundingComparer(3). Such a hit is rejected unless one of
                                // the two cases below clears the flag.
                                bool flag = false;
                                VectorRoundingComparer comparer = new VectorRoundingComparer(3);

                                foreach (System.Windows.Vector point in _points)
                                {
                                    if (comparer.Compare(point, foundPoints[0]) == 0)
                                    {
                                        flag = true;
                                        break;
                                    }
                                }
                                if (flag)
                                {
                                    // The hit is kept when it equals line.A but none of line.B,
                                    // line2.A or line2.B.
                                    if (comparer.Compare(line.A, foundPoints[0]) == 0)
                                    {
                                        if (comparer.Compare(line.B, foundPoints[0]) != 0)
                                        {
                                            if (comparer.Compare(line2.A, foundPoints[0]) != 0)
                                            {
                                                if (comparer.Compare(line2.B, foundPoints[0]) != 0)
                                                {
                                                    flag = false;
                                                }
                                            }
                                        }
                                    }
                                    // The hit is also kept when it equals line2.B but none of
                                    // line2.A, line.A or line.B.
                                    if (comparer.Compare(line2.B, foundPoints[0]) == 0)
                                    {
                                        if (comparer.Compare(line2.A, foundPoints[0]) != 0)
                                        {
                                            if (comparer.Compare(line.A, foundPoints[0]) != 0)
                                            {
                                                if (comparer.Compare(line.B, foundPoints[0]) != 0)
                                                {
                                                    flag = false;
                                                }
                                            }
                                        }
                                    }
                                }

                                if (!flag)
                                {
                                    intersectionPoint = foundPoints[0];
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // Reached when no edge qualifies or after an exception. index1 and index2 then keep
            // the last edge examined, or 0 if none was, and intersectionPoint stays the zero
            // vector.
            return false;
        }

        #endregion
    }
}
