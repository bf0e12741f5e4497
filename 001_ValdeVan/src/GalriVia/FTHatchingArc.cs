/*
 * Models a circular arc for hatching: it stores a center, a radius and start/end angles in
 * radians, reads and writes itself as an XML element with y negated and angles in degrees, and
 * finds where an infinite FTHatchingLine meets it. Intersection first solves the line against the
 * full circle, then keeps only points whose polar angle falls inside the arc's range. When
 * arcAccountsForTipsFanning is set, it also adds hits on the chord or on the two radii that close
 * the arc, and then removes near-duplicates. Only the XML constructor turns
 * arcAccountsForTipsFanning on, so arcs built from numbers, such as the one FTHatchingCircle
 * makes, report circle points alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;

namespace GalriVia
{
    public partial class FTHatchingArc : FTHatchingShape
    {
        public Vector Center
        {
            get;
            set;
        }
        public double Radius
        {
            get;
            set;
        }
        public double startRads
        {
            get;
            set;
        }
        public double endRads
        {
            get;
            set;
        }
        /// <summary>
        /// When true, CalculateIntersectionPoints also intersects the line with the edge or edges
        /// joining the arc tips; it is false unless set or loaded from XML.
        /// </summary>
        public bool arcAccountsForTipsFanning
        {
            get;
            set;
        }
        /// <summary>
        /// Chooses the closing edges used when arcAccountsForTipsFanning is true: two radii through
        /// the center if set, otherwise the single chord between the tips.
        /// </summary>
        public bool _ignoreTipsFanning
        {
            get;
            set;
        }
        public const string XmlTagName = "arc";

        /// <summary>
        /// Degrees become radians with no wrapping, so 90 gives π/2 and 360 stays 2π instead of 0.
        /// </summary>
        public FTHatchingArc(Vector center, double radius, double startAngleDegrees, double endAngleDegrees)
        {
            this.Center = center;
            this.Radius = radius;
            this.startRads = Math.PI * (startAngleDegrees / 180.0);
            this.endRads = Math.PI * (endAngleDegrees / 180.0);

        }
        /// <summary>
        /// A missing cx or cy leaves 0, and a missing r, start or end falls back to 1, 0 and 0; cy
        /// is negated so the XML's y-down value becomes y-up, mirroring the negation in
        /// ToXmlElement.
        /// </summary>
        public FTHatchingArc(XmlNode circNode)
        {
            double cx, cy, r, start, end;

            GetAttributeValue(circNode, "cx", out cx);
            if (GetAttributeValue(circNode, "cy", out cy))
                cy *= -1.0;

            if (!GetAttributeValue(circNode, "r", out r))
                r = 1.0;
            if (!GetAttributeValue(circNode, "start", out start))
                start = 0.0;
            if (!GetAttributeValue(circNode, "end", out end))
                end = 0.0;

            this.Center = new Vector(cx, cy);
            this.Radius = r;
            this.startRads = Math.PI * (start / 180.0);
            this.endRads = Math.PI * (end / 180.0);
            this.arcAccountsForTipsFanning = true;
        }

        /// <summary>
        /// Returns the point at the start angle, not the circle's center; for example, center
        /// (0,0), radius 2 and start 90° give about (0,2).
        /// </summary>
        public override Vector GetCenter()
        {
            return PointOnArc(this.startRads);
        }

        public override CalculateIntersectionPointsReturnValue CalculateIntersectionPoints(FTHatchingLine line, List<Vector> intersectionList)
        {
            if (line == null) return CalculateIntersectionPointsReturnValue.InvalidArguments;
            if (intersectionList == null) return CalculateIntersectionPointsReturnValue.InvalidArguments;

            try
            {
                Vector p1 = Center;
                double r = Radius;
                Vector p2 = line.start;
                Vector v = line.direction;

                // Solves |p2 + u·v − p1|² = r² for u, where * between Vectors is the dot product;
                // with a unit-length v, as FTHatchingLine's constructor makes, the roots are vp ±
                // √argsqrt.
                double vp = -((p2 - p1) * v);

                // This is the discriminant of that quadratic. For example, with center (0,0), r 1
                // and a line from (−2,0) along (1,0): vp = 2, argsqrt = 4 − (4 − 1) = 1, so u = 3
                // and u = 1 give (1,0) and (−1,0).
                double argsqrt = vp * vp - (p2 * p2 - 2.0 * (p2 * p1) + p1 * p1 - r * r);
                // A miss or an exact tangent (zero) returns here with nothing added, before the
                // tip edges are considered.
                if (argsqrt <= 0.0)
                {
                    return CalculateIntersectionPointsReturnValue.OK;
                }
                double u1 = vp + Math.Sqrt(argsqrt);
                double u2 = vp - Math.Sqrt(argsqrt);
                
                Vector P1 = p2 + u1 * v;
                Vector P2 = p2 + u2 * v;


                // check if the intersectionPoints are on the arc
                Vector dir1 = P1 - p1;
                Vector dir2 = P2 - p1;
                // Atan2 gives values in (−π, π]; adding 2π moves negatives into [0, 2π) to match
                // the normalized bounds, so direction (0,−1) becomes 3π/2.
                double angle1 = Math.Atan2(dir1.Y, dir1.X);
                if (angle1 < 0)
                    angle1 += Math.PI * 2.0;

                double angle2 = Math.Atan2(dir2.Y, dir2.X);
                if (angle2 < 0)
                    angle2 += Math.PI * 2.0;

                double arcStart = NormalizeRads(startRads);
                double arcEnd = NormalizeRads(endRads);
                // A non-wrapping arc accepts angles between its bounds; a full 0 to 360° arc stays
                // 0..2π here, so every point passes.
                if (arcStart <= arcEnd)
                {
                    if (angle1 >= arcStart && angle1 <= arcEnd)
                        intersectionList.Add(P1);
                    if (angle2 >= arcStart && angle2 <= arcEnd)
                        intersectionList.Add(P2);
                }
                else
                {
                    // Start above end means the arc crosses angle 0, so either side is accepted;
                    // for example, 270° to 90° keeps angles ≥ 3π/2 or ≤ π/2.
                    if (angle1 >= arcStart || angle1 <= arcEnd)
                        intersectionList.Add(P1);
                    if (angle2 >= arcStart || angle2 <= arcEnd)
                        intersectionList.Add(P2);
                }

                if (this.arcAccountsForTipsFanning)
                {
                    var start = PointOnArc(startRads);
                    var end = PointOnArc(endRads);
                    if (_ignoreTipsFanning)
                    {
                        // The two radii run from the start tip to the center and from the center
                        // to the end tip.
                        FTHatchingLineSegment sourceLineSegment = new FTHatchingLineSegment(start, Center);
                        FTHatchingLineSegment destinationLineSegment = new FTHatchingLineSegment(Center, end);


                        List<Vector> found1 = new List<Vector>();
                        var ret1 = sourceLineSegment.CalculateIntersectionPoints(line, found1);
                        List<Vector> found2 = new List<Vector>();
                        var ret2 = destinationLineSegment.CalculateIntersectionPoints(line, found2);
                        // If the line runs along either radius, no radius points are added; arc
                        // points found above stay in the list.
                        if (ret1 != CalculateIntersectionPointsReturnValue.UnlimitedIntersections &&
                            ret2 != CalculateIntersectionPointsReturnValue.UnlimitedIntersections)
                        {
                            intersectionList.AddRange(found1);
                            intersectionList.AddRange(found2);
                        }
                    }
                    else
                    {
                        // Chord hits go straight into the caller's list.
                        FTHatchingLineSegment lineSegment = new FTHatchingLineSegment(start, end);
                        lineSegment.CalculateIntersectionPoints(line, intersectionList);
                    }

                    // A per-axis tolerance of 0.001 merges a tip hit found both on the arc and on
                    // a closing edge; it scans the whole list, including points the caller had
                    // already added.
                    FTHatchingShape.EraseDuplicates(intersectionList, 0.001);
                }


                return CalculateIntersectionPointsReturnValue.OK;
            }
            catch (Exception e)
            {
                return CalculateIntersectionPointsReturnValue.ExceptionOccurred;
            }
        }

        public override XmlElement ToXmlElement(XmlDocument doc)
        {
            // Without a document, a bare element with no attributes is built from a throwaway
            // XmlDocument.
            if (doc == null)
            {
                var dummy = new XmlDocument();
                return dummy.CreateElement(FTHatchingArc.XmlTagName);
            }
            var element = doc.CreateElement(FTHatchingArc.XmlTagName);
            // Any exception in this block is swallowed, so the element may come back with some or
            // none of its attributes.
            try
            {
                var attrCX = doc.CreateAttribute("cx");
                attrCX.Value = this.Center.X.ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrCY = doc.CreateAttribute("cy");
                // Negated back to the y-down XML convention that the XML constructor undoes.
                attrCY.Value = (this.Center.Y * -1.0).ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrRadius = doc.CreateAttribute("r");
                attrRadius.Value = this.Radius.ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrStart = doc.CreateAttribute("start");
                // Radians are turned back into degrees, so a loaded arc writes back what was read,
                // up to floating-point rounding.
                attrStart.Value = (this.startRads * 180.0 / Math.PI).ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrEnd = doc.CreateAttribute("end");
                attrEnd.Value = (this.endRads * 180.0 / Math.PI).ToString(System.Globalization.CultureInfo.InvariantCulture);

                element.Attributes.Append(attrCX);
                element.Attributes.Append(attrCY);
                element.Attributes.Append(attrRadius);
                element.Attributes.Append(attrStart);
                element.Attributes.Append(attrEnd);
            }
            catch (Exception e)
            {
            }

            return element;

        }

        /// <summary>
        /// Returns the point at the given angle in radians, measured counter-clockwise from +X in
        /// y-up coordinates.
        /// </summary>
        private Vector PointOnArc(double angle)
        {
            return this.Radius * new Vector(Math.Cos(angle), Math.Sin(angle)) + this.Center;
        }

        /// <summary>
        /// Maps an angle into [0, 2π] and keeps 2π itself; for example, −π/2 becomes 3π/2 and 5π
        /// becomes π.
        /// </summary>
        internal static double NormalizeRads(double angle)
        {
            if (angle >= 0.0 && angle <= Math.PI * 2.0)
                return angle;
            angle %= Math.PI * 2.0;
            if (angle < 0)
                angle += Math.PI * 2.0;
            return angle;
        }
    }
}
