/*
 * Models an infinite hatching line as a start point and a unit direction built from an angle in
 * degrees, and intersects it with another such line using Cramer's rule. It is the argument type
 * of every shape's CalculateIntersectionPoints, so its start and direction feed all the other
 * intersection routines. For XML it writes two points, the start and one unit along the direction,
 * under the same "line" tag that FTHatchingLineSegment uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows;

namespace GalriVia
{
    public partial class FTHatchingLine : FTHatchingShape
    {

        public Vector start
        {
            get;
            set;
        }
        public Vector direction
        {
            get;
            set;
        }
        public const string XmlTagName = "line";
        /// <summary>
        /// Angle in degrees from East
        /// </summary>
        public FTHatchingLine(Vector startVector, double degrees)
        {
            start = startVector;
            // The four axis angles get exact components, because Math.Cos(π/2) is about 6e−17
            // rather than 0. Every branch gives a vector of length 1, which FTHatchingArc's circle
            // formula relies on.
            if (degrees == 0.0)
            {
                this.direction = new Vector(1.0, 0.0);
            }
            else if (degrees == 90.0)
            {
                this.direction = new Vector(0.0, 1.0);
            }
            else if (degrees == 180.0)
            {
                this.direction = new Vector(-1.0, 0.0);
            }
            else if (degrees == 270.0)
            {
                this.direction = new Vector(0.0, -1.0);
            }
            else
            {
                // Other angles go through cos and sin counter-clockwise from +X; for example, 45°
                // gives about (0.7071, 0.7071).
                double rads = Math.PI * degrees / 180.0;
                this.direction = new Vector(Math.Cos(rads), Math.Sin(rads));
            }

        }

        public override Vector GetCenter()
        {
            return start;
        }

        public override CalculateIntersectionPointsReturnValue CalculateIntersectionPoints(FTHatchingLine line, List<Vector> intersectionList)
        {
            if (line == null) return CalculateIntersectionPointsReturnValue.InvalidArguments;
            if (intersectionList == null) return CalculateIntersectionPointsReturnValue.InvalidArguments;

            try
            {
                Vector P1 = this.start;
                Vector V1 = this.direction;
                Vector P2 = line.start;
                Vector V2 = line.direction;

                // Cramer's rule
                double determinant = V1.Y * V2.X - V1.X * V2.Y;

                // With unit directions the determinant is the sine of the angle between the lines,
                // so 0.01 treats lines within about 0.57° of each other as parallel.
                if (Math.Abs(determinant) < 0.01)
                {
                    // lines parallel - no intersection (or overlapping)
                    if (Math.Abs((P1 - P2).X * V1.Y - (P1 - P2).Y * V1.X) < 0.01)
                        return CalculateIntersectionPointsReturnValue.UnlimitedIntersections;
                    else
                        return CalculateIntersectionPointsReturnValue.OK;
                }
                else
                {
                    // Solves P1 + x·V1 = P2 + t·V2 for x. For example, P1 (0,0), V1 (1,0), P2
                    // (2,−1), V2 (0,1): determinant −1, x = (−1·0 − 2·1)/−1 = 2, giving point
                    // (2,0). There is no range check on x because both lines are unbounded.
                    Vector d = P2 - P1;

                    // solving x
                    double x = (d.Y * V2.X - d.X * V2.Y) / determinant;

                    Vector pX = P1 + x * V1;

                    intersectionList.Add(pX);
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
            
            // A null document gives a bare element; exceptions while adding attributes are
            // swallowed.
            if (doc == null)
            {
                var dummy = new XmlDocument();
                return dummy.CreateElement(FTHatchingLine.XmlTagName);
            }
            var element = doc.CreateElement(FTHatchingLine.XmlTagName);

            try
            {
                var attrX1 = doc.CreateAttribute("x1");
                attrX1.Value = start.X.ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrY1 = doc.CreateAttribute("y1");
                // Y values are negated into the y-down XML convention.
                attrY1.Value = (start.Y*-1.0).ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrX2 = doc.CreateAttribute("x2");
                // The second point is start plus the unit direction, so x2/y2 describe a one-unit
                // segment; the angle itself is never written.
                attrX2.Value = (start + this.direction).X.ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrY2 = doc.CreateAttribute("y2");
                attrY2.Value = ((start + this.direction).Y * -1.0).ToString(System.Globalization.CultureInfo.InvariantCulture);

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


        public override string ToString()
        {
            // Prints the start point and direction vector, not the end point.
            return String.Format("line: {0} -> {1}", start, direction);
        }
    }
}
