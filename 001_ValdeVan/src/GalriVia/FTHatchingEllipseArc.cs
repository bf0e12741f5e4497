/*
 * Models an elliptical arc used in hatching. It holds a center, two axis radii, and start and end
 * polar angles stored in radians. It reads and writes these as an XML element that uses degrees
 * and a flipped y axis. CalculateIntersectionPoints solves the line–ellipse equations relative to
 * Center and keeps only the crossings whose polar angle falls inside the arc. When _f2c0e_ is set,
 * it also intersects the line with closing edges built from GetPointAtAngle: a chord, or two radii
 * through Center when _f4408_ is also set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Globalization;

namespace GalriVia
{
    public partial class FTHatchingEllipseArc : FTHatchingShape
    {
        #region Attributes

        public const string XmlTagName = "ellipse-arc";

        #endregion

        #region Properties

        /// <summary>
        /// Every intersection is first computed relative to this point and then shifted back by it
        /// before being added to the caller's list.
        /// </summary>
        public System.Windows.Vector Center { get; set; }
        /// <summary>
        /// GetPointAtAngle chooses its formula by whether XRadius or YRadius is the larger of the
        /// two.
        /// </summary>
        public double XRadius { get; set; }
        public double YRadius { get; set; }
        /// <summary>
        /// These are polar angles in radians, measured at Center from the x axis. Both constructors
        /// convert them from degrees and ToXmlElement converts them back. They are stored without
        /// wrapping, so CalculateIntersectionPoints normalizes them before comparing.
        /// </summary>
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        /// <summary>
        /// When true, CalculateIntersectionPoints also intersects the closing edges. The XML
        /// constructor sets it, and the vector constructor leaves it at false.
        /// </summary>
        public bool _f2c0e_ { get; set; }
        /// <summary>
        /// Chooses which closing edges are used when _f2c0e_ is set. True gives two segments, start
        /// to Center and Center to end; false gives a single chord from start to end.
        /// </summary>
        public bool _f4408_ { get; set; }

        #endregion

        #region Constructor and Init

        public FTHatchingEllipseArc(System.Windows.Vector center, double xRadius, double yRadius,
            double startAngleDegrees, double endAngleDegrees)
        {
            Center = center;
            XRadius = xRadius;
            YRadius = yRadius;
            // Converts degrees to radians with no wrapping, so 90 gives π/2 and 450 stays 5π/2.
            StartAngle = Math.PI * startAngleDegrees / (double)180;
            EndAngle = Math.PI * endAngleDegrees / (double)180;
        }

        public FTHatchingEllipseArc(XmlNode circNode)
        {
            double x;
            GetAttributeValue(circNode, "cx", out x);
            double y;
            if (GetAttributeValue(circNode, "cy", out y))
            {
                // cy is negated only when it is present, and ToXmlElement negates it again on
                // write, so a load followed by a save writes back the same number.
                y = -y;
            }
            // Missing radii default to 1 and missing angles to 0. An element with neither start
            // nor end therefore gives a zero-width arc at angle 0.
            if (!GetAttributeValue(circNode, "rx", out double xRadius))
            {
                xRadius = 1;
            }
            if (!GetAttributeValue(circNode, "ry", out double yRadius))
            {
                yRadius = 1;
            }
            if (!GetAttributeValue(circNode, "start", out double startDegrees))
            {
                startDegrees = 0;
            }
            if (!GetAttributeValue(circNode, "end", out double endDegrees))
            {
                endDegrees = 0;
            }

            Center = new System.Windows.Vector(x, y);
            XRadius = xRadius;
            YRadius = yRadius;
            StartAngle = Math.PI * (startDegrees / (double)180);
            EndAngle = Math.PI * (endDegrees / (double)180);
            // Arcs read from XML always include closing edges. Since _f4408_ stays false, that
            // closing edge is a chord.
            _f2c0e_ = true;
        }

        #endregion

        #region Public methods

        public override System.Windows.Vector GetCenter()
        {
            // Returns the arc's start point on the ellipse, not Center.
            return GetPointAtAngle(StartAngle);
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
                double x1;
                double y1;
                double x2;
                double y2;
                // For a non-vertical line, write it as y = slope·x + b relative to Center and
                // substitute into x²/XRadius² + y²/YRadius² = 1. This gives A·x² +
                // 2·XRadius²·slope·b·x + XRadius²(b² − YRadius²) = 0, whose discriminant reduces
                // to XRadius²·YRadius²·(A − b²).
                if (line.direction.X != 0)
                {
                    double slope = line.direction.Y / line.direction.X;
                    double b = line.start.Y - Center.Y - (line.start.X - Center.X) * slope;
                    double A = YRadius * YRadius + XRadius * XRadius * slope * slope;
                    double dis = A - b * b;
                    // A zero dis is a tangent and a negative one is a miss. Both add no points and
                    // still return OK.
                    if (dis <= 0)
                    {
                        return IntersectionResult.OK;
                    }

                    double temp1 = -1 * XRadius * XRadius * slope * b / A;
                    double temp2 = XRadius * YRadius / A;
                    // Example: a unit circle at the origin and a horizontal line through it give
                    // slope 0, b 0, A 1, dis 1, temp1 0 and temp2 1, so x is −1 and 1 with y 0.
                    x1 = temp1 - temp2 * Math.Sqrt(dis);
                    x2 = temp1 + temp2 * Math.Sqrt(dis);
                    y1 = slope * x1 + b;
                    y2 = slope * x2 + b;
                }
                else
                {
                    // For a vertical line, x is fixed at dx and y² = YRadius²(1 − dx²/XRadius²). A
                    // tangent, where y² is 0, is skipped just like a miss.
                    double dx = line.start.X - Center.X;
                    double ySquared = (XRadius * XRadius * YRadius * YRadius - YRadius * YRadius * dx * dx) / (XRadius * XRadius);
                    if (ySquared <= 0)
                    {
                        return IntersectionResult.OK;
                    }

                    x1 = x2 = dx;
                    y1 = Math.Sqrt(ySquared);
                    y2 = -1 * y1;
                }

                // Atan2 of the offset from the center is moved into [0, 2π) so it can be compared
                // with the stored angles, which are moved into [0, 2π] the same way.
                double angle1 = Math.Atan2(y1, x1); // -pi to +pi
                if (angle1 < 0)
                {
                    angle1 += 2 * Math.PI;
                }

                double angle2 = Math.Atan2(y2, x2);
                if (angle2 < 0)
                {
                    angle2 += 2 * Math.PI;
                }

                double arcStart = FTHatchingArc.NormalizeRads(StartAngle);
                double arcEnd = FTHatchingArc.NormalizeRads(EndAngle);
                // When the normalized start lies past the end, the arc wraps through angle 0, so a
                // point passes if it is on either side of the wrap. For example, start 300° and
                // end 60° accept 10° and 350° but reject 180°. Both endpoints count as inside.
                if (arcStart <= arcEnd)
                {
                    if (angle1 >= arcStart && angle1 <= arcEnd)
                    {
                        intersections.Add(new System.Windows.Vector(x1 + Center.X, y1 + Center.Y));
                    }

                    if (angle2 >= arcStart && angle2 <= arcEnd)
                    {
                        intersections.Add(new System.Windows.Vector(x2 + Center.X, y2 + Center.Y));
                    }
                }
                else
                {
                    if (angle1 >= arcStart || angle1 <= arcEnd)
                    {
                        intersections.Add(new System.Windows.Vector(x1 + Center.X, y1 + Center.Y));
                    }

                    if (angle2 >= arcStart || angle2 <= arcEnd)
                    {
                        intersections.Add(new System.Windows.Vector(x2 + Center.X, y2 + Center.Y));
                    }
                }
                // The closing edges are tested against the same line. Points where they meet the
                // arc, such as at the arc's ends, are then merged within 0.001 by EraseDuplicates.
                if (_f2c0e_)
                {
                    System.Windows.Vector startPoint = GetPointAtAngle(StartAngle); // start point
                    System.Windows.Vector endPoint = GetPointAtAngle(EndAngle); // end point

                    if (_f4408_) 
                    {
                        FTHatchingShape line1 = new FTHatchingLineSegment(startPoint, Center);
                        FTHatchingShape line2 = new FTHatchingLineSegment(Center, endPoint);

                        List<System.Windows.Vector> list1 = new List<System.Windows.Vector>();
                        IntersectionResult result1 = line1.CalculateIntersectionPoints(line, list1);
                        List<System.Windows.Vector> list2 = new List<System.Windows.Vector>();
                        IntersectionResult result2 = line2.CalculateIntersectionPoints(line, list2);

                        // If the line runs along either radius, neither radius contributes points,
                        // but the arc crossings already added stay in the list.
                        if (result1 != IntersectionResult.UnlimitedIntersections &&
                            result2 != IntersectionResult.UnlimitedIntersections)
                        {
                            intersections.AddRange(list1);
                            intersections.AddRange(list2);
                        }
                    }
                    else
                    {
                        FTHatchingLineSegment line3 = new FTHatchingLineSegment(startPoint, endPoint);
                        // The chord's result code is not read, so a collinear chord still leads to
                        // OK being returned.
                        line3.CalculateIntersectionPoints(line, intersections);
                    }

                    FTHatchingShape.EraseDuplicates(intersections, 0.001);
                }

                return IntersectionResult.OK;
            }
            catch
            {
            }
            // Any exception ends up here, and points added before it stay in the caller's list.
            return IntersectionResult.ExceptionOccurred;
        }

        public override XmlElement ToXmlElement(XmlDocument doc)
        {
            if (doc == null)
            {
                // Without a document, a bare element with no attributes is created from a new,
                // separate document.
                XmlDocument doc_loc = new XmlDocument();
                return doc_loc.CreateElement(XmlTagName);
            }

            XmlElement circleElem = doc.CreateElement(XmlTagName);
            try
            {
                XmlAttribute cxAttrib = doc.CreateAttribute("cx");
                cxAttrib.Value = Center.X.ToString(CultureInfo.InvariantCulture);
                XmlAttribute cyAttrib = doc.CreateAttribute("cy");
                // Y is negated back to the XML convention and the angles go back to degrees.
                // InvariantCulture keeps '.' as the decimal mark. _f2c0e_ and _f4408_ are not
                // written, so reading the element back sets _f2c0e_ to true and _f4408_ to false.
                cyAttrib.Value = (Center.Y * -1).ToString(CultureInfo.InvariantCulture);
                XmlAttribute rxAttrib = doc.CreateAttribute("rx");
                rxAttrib.Value = XRadius.ToString(CultureInfo.InvariantCulture);
                XmlAttribute ryAttrib = doc.CreateAttribute("ry");
                ryAttrib.Value = YRadius.ToString(CultureInfo.InvariantCulture);

                XmlAttribute startAttrib = doc.CreateAttribute("start");
                startAttrib.Value = (StartAngle * (double)180 / Math.PI).ToString(CultureInfo.InvariantCulture);
                XmlAttribute endAttrib = doc.CreateAttribute("end");
                endAttrib.Value = (EndAngle * (double)180 / Math.PI).ToString(CultureInfo.InvariantCulture);

                // Attributes are appended only after all six have been built, so an exception
                // above leaves the element with none.
                circleElem.Attributes.Append(cxAttrib);
                circleElem.Attributes.Append(cyAttrib);
                circleElem.Attributes.Append(rxAttrib);
                circleElem.Attributes.Append(ryAttrib);
                circleElem.Attributes.Append(startAttrib);
                circleElem.Attributes.Append(endAttrib);
            }
            catch
            {
            }

            return circleElem;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Computes the polar-form radius from Center at the given angle. With a the larger radius,
        /// b the smaller and e the eccentricity, r = b / √(1 − e²·cos²θ), using sin² instead when
        /// YRadius is larger. Example: XRadius 2, YRadius 1 and θ 0 give e² 0.75 and r = 1/√0.25 =
        /// 2, so the point is Center + (2, 0); at θ = π/2, r is 1. A circle has e 0, so r equals
        /// its radius. The angle has the same polar meaning as in the arc test.
        /// </summary>
        private System.Windows.Vector GetPointAtAngle(double polarAngle)
        {
            double eccentricity, rFocus;
            if (XRadius >= YRadius)
            {
                eccentricity = Math.Sqrt(XRadius * XRadius - YRadius * YRadius) / XRadius;
                rFocus = YRadius / Math.Sqrt(1 - Math.Pow(eccentricity, 2) * Math.Pow(Math.Cos(polarAngle), 2));
                return new System.Windows.Vector(rFocus * Math.Cos(polarAngle), rFocus * Math.Sin(polarAngle)) + Center;
            }
            else
            {
                eccentricity = Math.Sqrt(YRadius * YRadius - XRadius * XRadius) / YRadius;
                rFocus = XRadius / Math.Sqrt(1 - Math.Pow(eccentricity, 2) * Math.Pow(Math.Sin(polarAngle), 2));
                return new System.Windows.Vector(rFocus * Math.Cos(polarAngle), rFocus * Math.Sin(polarAngle)) + Center;
            }
        }


        #endregion
    }
}
