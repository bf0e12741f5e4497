/*
 * Represents an ellipse by its center and separate x and y radii. It reads and writes these as XML
 * with y negated and radii defaulting to 1, and answers line intersections by building a full 0 to
 * 360° FTHatchingEllipseArc and passing the call on. It follows the same XML conventions as
 * FTHatchingCircle, but uses rx and ry attributes in place of r.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;

namespace GalriVia
{
    public class FTHatchingEllipse : FTHatchingShape
    {
        public Vector Center
        {
            get;
            set;
        }
        public double xradius
        {
            get;
            set;
        }
        public double yradius
        {
            get;
            set;
        }

        public const string XmlTagName = "ellipse";

        public FTHatchingEllipse(Vector center, double xRadius, double yRadius)
        {
            this.Center = center;
            this.xradius = xRadius;
            this.yradius = yRadius;
        }

        /// <summary>
        /// A missing cx or cy leaves 0 and a missing rx or ry defaults to 1; cy flips sign so the
        /// stored center is in y-up coordinates.
        /// </summary>
        public FTHatchingEllipse(XmlNode circNode)
        {
            double cx, cy, rx, ry;

            GetAttributeValue(circNode, "cx", out cx);
            if (GetAttributeValue(circNode, "cy", out cy))
                cy *= -1.0;

            if (!GetAttributeValue(circNode, "rx", out rx))
                rx = 1.0;
            if (!GetAttributeValue(circNode, "ry", out ry))
                ry = 1.0;


            this.Center = new Vector(cx, cy);
            this.xradius = rx;
            this.yradius = ry;
        }

        public override Vector GetCenter()
        {
            return Center;
        }

        public override CalculateIntersectionPointsReturnValue CalculateIntersectionPoints(FTHatchingLine line, List<Vector> intersectionList)
        {
            // There is no null check here: the line and list go straight to FTHatchingEllipseArc,
            // and anything thrown on the way comes back as ExceptionOccurred.
            try
            {
                // Start and end are passed in degrees, 0 to 360, to cover the whole ellipse.
                FTHatchingEllipseArc arc = new FTHatchingEllipseArc(Center, this.xradius, this.yradius, 0.0, 360.0);

                return arc.CalculateIntersectionPoints(line, intersectionList);
            }
            catch (Exception e)
            {
                return CalculateIntersectionPointsReturnValue.ExceptionOccurred;
            }
        }
    

        public override XmlElement ToXmlElement(XmlDocument doc)
        {
            // A null document gives an attribute-less element; swallowed exceptions may leave
            // attributes missing.
            if (doc == null)
            {
                var dummy = new XmlDocument();
                return dummy.CreateElement(FTHatchingEllipse.XmlTagName);
            }
            var element = doc.CreateElement(FTHatchingEllipse.XmlTagName);
            try
            {
                var attrCX = doc.CreateAttribute("cx");
                attrCX.Value = this.Center.X.ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrCY = doc.CreateAttribute("cy");
                // Y is negated on write to mirror the read side.
                attrCY.Value = (this.Center.Y * -1.0).ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrXRadius = doc.CreateAttribute("rx");
                attrXRadius.Value = this.xradius.ToString(System.Globalization.CultureInfo.InvariantCulture);
                var attrYRadius = doc.CreateAttribute("ry");
                attrYRadius.Value = this.yradius.ToString(System.Globalization.CultureInfo.InvariantCulture);


                element.Attributes.Append(attrCX);
                element.Attributes.Append(attrCY);
                element.Attributes.Append(attrXRadius);
                element.Attributes.Append(attrYRadius);
            }
            catch (Exception e)
            {
            }

            return element;

        }
    }
}
