/*
 * Models a bounded segment from A to B, read from and written to a "line" XML element with y
 * negated, and intersects it with either an infinite FTHatchingLine or another segment. Both
 * intersection methods solve the same 2×2 system by Cramer's rule as FTHatchingLine. They then
 * keep the point only when the segment's parameter, and for segment pairs the other segment's
 * parameter too, lies in [0, 1] within a small tolerance. FTHatchingArc and FTHatchingRectangle
 * build segments on the fly and use the UnlimitedIntersections result to detect a line running
 * along an edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;

namespace GalriVia
{
    public class FTHatchingLineSegment : FTHatchingShape
    {
        public Vector A
        {
            get;
            set;
        }
        public Vector B
        {
            get;
            set;
        }

        public const string XmlTagName = "line";

        public FTHatchingLineSegment(Vector a, Vector b)
        {
            this.A = a;
            this.B = b;
        }

        /// <summary>
        /// A missing x1 or y1 leaves 0; a missing x2 or y2 copies the first point's coordinate (y
        /// already negated), so a node with only x1 and y1 becomes a zero-length segment.
        /// </summary>
        public FTHatchingLineSegment(XmlNode circNode)
        {
            double x1, x2, y1, y2;

            GetAttributeValue(circNode, "x1", out x1);
            if (GetAttributeValue(circNode, "y1", out y1))
                y1 *= -1.0;

            if (!GetAttributeValue(circNode, "x2", out x2))
                x2 = x1;
            if (!GetAttributeValue(circNode, "y2", out y2))
                y2 = y1;
            else
                y2 *= -1.0;

            this.A = new Vector(x1, y1);
            this.B = new Vector(x2, y2);
        }

        public override Vector GetCenter()
        {

            // Returns the midpoint; for example, A (0,0) and B (4,2) give (2,1).
            return new Vector(A.X + (B.X - A.X) / 2.0, A.Y + (B.Y - A.Y) / 2.0);
        }


        public override CalculateIntersectionPointsReturnValue CalculateIntersectionPoints(FTHatchingLine line, List<Vector> intersectionList)
        {
            if (line == null) return CalculateIntersectionPointsReturnValue.InvalidArguments;
            if (intersectionList == null) return CalculateIntersectionPointsReturnValue.InvalidArguments;

            try
            {
                Vector p1 = A;
                // v1 is B − A and is not normalized, so x = 0 at A and x = 1 at B. The 0.01
                // determinant limit therefore scales with segment length, and a segment shorter
                // than 0.01 always takes the parallel branch.
                Vector v1 = B - A;
                Vector p2 = line.start;
                Vector v2 = line.direction;

                // Cramer's rule
                double determinant = v1.Y * v2.X - v1.X * v2.Y;

                // For a zero-length segment v1 is (0,0), so both this test and the collinearity
                // test below are 0 and the result is UnlimitedIntersections.
                if (Math.Abs(determinant) < 0.01)
                {
                    // lines parallel - no intersection (or overlapping)
                    if (Math.Abs((p1 - p2).X * v1.Y - (p1 - p2).Y * v1.X) < 0.01)
                        return CalculateIntersectionPointsReturnValue.UnlimitedIntersections;
                    else
                        return CalculateIntersectionPointsReturnValue.OK;
                }
                else
                {
                    Vector d = p2 - p1;

                    // solving x
                    double x = (d.Y * v2.X - d.X * v2.Y) / determinant;

                    // A tolerance of 1e−5 keeps endpoint hits. For example, A (0,0), B (4,0) and a
                    // line from (1,−1) along (0,1) give determinant −4 and x = (−1·0 − 1·1)/−4 =
                    // 0.25, so the point is (1,0).
                    if (x >= -0.00001 && x <= 1.00001)
                    {
                        Vector px = p1 + x * v1;
                        intersectionList.Add(px);
                    }
                    return CalculateIntersectionPointsReturnValue.OK;

                }
            }
            catch (Exception e)
            {
                return CalculateIntersectionPointsReturnValue.ExceptionOccurred;
            }
        }

        /// <summary>
        /// This segment-to-segment overload is not an override; both direction vectors are
        /// unnormalized, so the determinant scales with both lengths.
        /// </summary>
        public CalculateIntersectionPointsReturnValue CalculateIntersectionPoints(FTHatchingLineSegment line, List<Vector> intersectionList)
        {
            if (line == null) return CalculateIntersectionPointsReturnValue.InvalidArguments;
            if (intersectionList == null) return CalculateIntersectionPointsReturnValue.InvalidArguments;

            try
            {
                Vector p1 = A;
                Vector v1 = B - A;
                Vector p2 = line.A;
                Vector v2 = line.B - line.A;

                // Cramer's rule
                double determinant = v1.Y * v2.X - v1.X * v2.Y;

                // The collinearity test looks only at the infinite lines through the segments, so
                // collinear segments return UnlimitedIntersections whether or not they overlap.
                if (Math.Abs(determinant) < 0.01)
                {
                    // lines parallel - no intersection (or overlapping)
                    if (Math.Abs((p1 - p2).X * v1.Y - (p1 - p2).Y * v1.X) < 0.01)
                        return CalculateIntersectionPointsReturnValue.UnlimitedIntersections;
                    else
                        return CalculateIntersectionPointsReturnValue.OK;
                }
                else
                {
                    Vector d = p2 - p1;

                    // solving x and y
                    double x = (d.Y * v2.X - d.X * v2.Y) / determinant;
                    // y is the parameter along the other segment in p1 + x·v1 = p2 + y·v2; both x
                    // and y must lie in [0, 1] within 1e−4 for the point to count.
                    double y = (d.Y * v1.X - d.X * v1.Y) / determinant;

                    if (x >= -0.0001 && x <= 1.0001 && y >= -0.0001 && y <= 1.0001)
                    {
                        Vector px = p1 + x * v1;
                        intersectionList.Add(px);
                    }
                    return CalculateIntersectionPointsReturnValue.OK;

                }
            }
            catch (Exception e)
            {
                return CalculateIntersectionPointsReturnValue.ExceptionOccurred;
            }
        }

        public override XmlElement ToXmlElement(XmlDocument doc)
        {
            // A null document yields a bare element; swallowed exceptions can leave attributes
            // off.
            if (doc == null)
            {
                var dummy = new XmlDocument();
                return dummy.CreateElement(FTHatchingLineSegment.XmlTagName);
            }
            var element = doc.CreateElement(FTHatchingLineSegment.XmlTagName);
            try
            {
                var attrX1 = doc.CreateAttribute("x1");
                attrX1.Value = A.X.ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrY1 = doc.CreateAttribute("y1");
                // Y values are negated to match the XML constructor.
                attrY1.Value = (A.Y * -1.0).ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrX2 = doc.CreateAttribute("x2");
                attrX2.Value = B.X.ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrY2 = doc.CreateAttribute("y2");
                attrY2.Value = (B.Y * -1.0).ToString(System.Globalization.CultureInfo.InvariantCulture);

                element.Attributes.Append(attrX1);
                element.Attributes.Append(attrY1);
                element.Attributes.Append(attrX2);
                element.Attributes.Append(attrY2);
            }
            catch (Exception e)
            {
            }

            return element;

        }
    }
}
