/*
 * Represents an axis-aligned rectangle stored as a top-left corner plus width and height in y-up
 * coordinates, so it extends right by Width and down by Height. Line intersections are found by
 * building the four edges as FTHatchingLineSegments and collecting their hits in a temporary list.
 * That list is copied to the caller only if no edge is collinear with the line. XML uses x1, y1,
 * width and height attributes, with y negated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;

namespace GalriVia
{
    public class FTHatchingRectangle : FTHatchingShape
    {
        public Vector TopLeft
        {
            get;
            set;
        }
        public double Width
        {
            get;
            set;
        }
        public double Height
        {
            get;
            set;
        }

        public const string XmlTagName = "rect";

        public FTHatchingRectangle(Vector topLeft, double width, double height)
        {
            this.TopLeft = topLeft;
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// A missing x1 or y1 leaves 0 and a missing width or height defaults to 1; y1 flips sign
        /// into y-up coordinates.
        /// </summary>
        public FTHatchingRectangle(XmlNode circNode)
        {
            double x, y, w, h;

            GetAttributeValue(circNode, "x1", out x);
            if (GetAttributeValue(circNode, "y1", out y))
                y *= -1.0;

            if (!GetAttributeValue(circNode, "width", out w))
                w = 1.0;
            if (!GetAttributeValue(circNode, "height", out h))
                h = 1.0;

            this.TopLeft = new Vector(x, y);
            this.Width = w;
            this.Height = h;
        }

        public override Vector GetCenter()
        {
            // Y decreases downward from TopLeft; for example, TopLeft (0,10), width 4 and height 2
            // give (2,9).
            return new Vector(this.TopLeft.X + this.Width / 2.0, this.TopLeft.Y - this.Height / 2.0);
        }

        public override CalculateIntersectionPointsReturnValue CalculateIntersectionPoints(FTHatchingLine line, List<Vector> intersectionList)
        {
            if (line == null) return CalculateIntersectionPointsReturnValue.InvalidArguments;
            if (intersectionList == null) return CalculateIntersectionPointsReturnValue.InvalidArguments;

            try
            {
                List<FTHatchingLineSegment> lines = new List<FTHatchingLineSegment>();
                // The edges go bottom, right, top, left, each ending where the next one starts.
                lines.Add(new FTHatchingLineSegment(new Vector(this.TopLeft.X, this.TopLeft.Y - this.Height), new Vector(this.TopLeft.X + this.Width, this.TopLeft.Y - this.Height)));
                lines.Add(new FTHatchingLineSegment(new Vector(this.TopLeft.X + this.Width, this.TopLeft.Y - this.Height), new Vector(this.TopLeft.X + this.Width, this.TopLeft.Y)));
                lines.Add(new FTHatchingLineSegment(new Vector(this.TopLeft.X + this.Width, this.TopLeft.Y), new Vector(this.TopLeft.X, this.TopLeft.Y)));
                lines.Add(new FTHatchingLineSegment(new Vector(this.TopLeft.X, this.TopLeft.Y), new Vector(this.TopLeft.X, this.TopLeft.Y - this.Height)));

                // Hits gather here first, so an early UnlimitedIntersections return leaves the
                // caller's list untouched.
                List<Vector> intersectionPoints = new List<Vector>();
                foreach (var l in lines)
                {
                    // A line along any edge ends the call; with zero width or height, an edge has
                    // length 0 and always reports UnlimitedIntersections.
                    if (l.CalculateIntersectionPoints(line, intersectionPoints) == CalculateIntersectionPointsReturnValue.UnlimitedIntersections)
                        return CalculateIntersectionPointsReturnValue.UnlimitedIntersections;
                }

                // Duplicates are not removed, so a line through a corner hits both adjoining edges
                // within tolerance and the corner is added twice.
                foreach (var ip in intersectionPoints)
                {
                    intersectionList.Add(ip);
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
            // A null document gives an attribute-less element; exceptions during attribute
            // creation are swallowed.
            if (doc == null)
            {
                var dummy = new XmlDocument();
                return dummy.CreateElement(FTHatchingRectangle.XmlTagName);
            }
            var element = doc.CreateElement(FTHatchingRectangle.XmlTagName);

            try
            {
                var attrX1 = doc.CreateAttribute("x1");
                attrX1.Value = this.TopLeft.X.ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrY1 = doc.CreateAttribute("y1");
                attrY1.Value = (this.TopLeft.Y * -1.0).ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrWidth = doc.CreateAttribute("width");
                attrWidth.Value = this.Width.ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrHeight = doc.CreateAttribute("height");
                attrHeight.Value = this.Height.ToString(System.Globalization.CultureInfo.InvariantCulture);

                element.Attributes.Append(attrX1);
                element.Attributes.Append(attrY1);
                element.Attributes.Append(attrWidth);
                element.Attributes.Append(attrHeight);
            }
            catch (Exception e)
            {
            }

            return element;

        }
    }
}
