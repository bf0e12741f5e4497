/*
 * Represents a full circle for hatching by its center and radius. It loads and saves these as an
 * XML element with y negated, and answers line intersections by building a 0 to 360° FTHatchingArc
 * and delegating to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;

namespace GalriVia
{
    public class FTHatchingCircle : FTHatchingShape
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

        public const string XmlTagName = "circle";

        public FTHatchingCircle(Vector center, double radius)
        {
            this.Center = center;
            this.Radius = radius;
        }

        /// <summary>
        /// A missing cx or cy leaves 0 and a missing r gives 1; cy is negated only when present,
        /// which makes no difference because a missing one is already 0.
        /// </summary>
        public FTHatchingCircle(XmlNode circNode)
        {
            double x, y, r;

            GetAttributeValue(circNode, "cx", out x);
            if (GetAttributeValue(circNode, "cy", out y))
                y *= -1.0;

            if (!GetAttributeValue(circNode, "r", out r))
                r = 1.0;

            this.Center = new Vector(x, y);
            this.Radius = r;
        }

        public override Vector GetCenter()
        {
            return Center;
        }

        public override CalculateIntersectionPointsReturnValue CalculateIntersectionPoints(FTHatchingLine line, List<Vector> intersectionList)
        {
            if (line == null) return CalculateIntersectionPointsReturnValue.InvalidArguments;
            if (intersectionList == null) return CalculateIntersectionPointsReturnValue.InvalidArguments;
            try
            {
                // Built with the numeric constructor, so arcAccountsForTipsFanning stays false and
                // only circle points, at most two, are added. Here 360° becomes 2π, which
                // NormalizeRads keeps, so the angle filter accepts every angle.
                FTHatchingArc arc = new FTHatchingArc(Center, Radius, 0.0, 360.0);

                return arc.CalculateIntersectionPoints(line, intersectionList);
            }
            catch (Exception e)
            {
                return CalculateIntersectionPointsReturnValue.ExceptionOccurred;
            }
        }

        public override XmlElement ToXmlElement(XmlDocument doc)
        {
            // A null document yields an attribute-less element from a new XmlDocument; exceptions
            // during attribute creation are swallowed and can leave attributes off.
            if (doc == null)
            {
                var dummy = new XmlDocument();
                return dummy.CreateElement(FTHatchingCircle.XmlTagName);
            }
            var element = doc.CreateElement(FTHatchingCircle.XmlTagName);
            try
            {
                var attrCX = doc.CreateAttribute("cx");
                attrCX.Value = this.Center.X.ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrCY = doc.CreateAttribute("cy");
                // Negated to match the y flip in the XML constructor.
                attrCY.Value = (this.Center.Y * -1.0).ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrRadius = doc.CreateAttribute("r");
                attrRadius.Value = this.Radius.ToString(System.Globalization.CultureInfo.InvariantCulture);

                element.Attributes.Append(attrCX);
                element.Attributes.Append(attrCY);
                element.Attributes.Append(attrRadius);

            }
            catch (Exception e)
            {
            }

            return element;

        }
    }
}
