/*
 * Declares the contract every hatching shape fulfils: a center, an XML form, and intersection with
 * an infinite FTHatchingLine that appends points to a caller's list and returns a status. It also
 * holds static helpers the shapes share for parsing numeric XML attributes and for removing
 * near-duplicate points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows;

namespace GalriVia
{
    public abstract partial class FTHatchingShape
    {
        /// <summary>
        /// Expected to return the center of the shape, even if it's an arc or a line
        /// </summary>
        public abstract Vector GetCenter();

        /// <summary>
        /// Forwards to GetCenter and returns whatever the concrete shape's override gives.
        /// </summary>
        public Vector _f2c03_() { return GetCenter(); }

        public abstract XmlElement ToXmlElement(XmlDocument doc);

        public abstract CalculateIntersectionPointsReturnValue CalculateIntersectionPoints(FTHatchingLine line, List <Vector> intersectionList);

        /// <summary>
        /// Keeps the first of any group of points and removes, in place, later ones within
        /// threshold on both X and Y of it. For example, with 0.001, the list (0,0),
        /// (0.0005,0.0008), (1,1) becomes (0,0), (1,1).
        /// </summary>
        public static void EraseDuplicates(List<Vector> listWithDuplicates, double threshold)
        {
            try
            {
                if (listWithDuplicates == null)
                    return;

                if (listWithDuplicates.Count == 0)
                    return;

                for (int i = 0; i < listWithDuplicates.Count; i++)
                {
                    // j advances only when nothing is removed, because RemoveAt shifts the next
                    // point into slot j.
                    for (int j = i+1; j < listWithDuplicates.Count;)
                    {
                        if (Math.Abs(listWithDuplicates[i].X - listWithDuplicates[j].X) <= threshold
                            && Math.Abs(listWithDuplicates[i].Y - listWithDuplicates[j].Y) <= threshold)
                        {
                            listWithDuplicates.RemoveAt(j);
                        }
                        else
                        {
                            j++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                return;
            }

        }

        /// <summary>
        /// Parses with NumberStyles.Any and the invariant culture, so "1.5" reads as 1.5 in any
        /// locale; a missing attribute, a null node or unparsable text gives a value of 0 and a
        /// result of false.
        /// </summary>
        public static bool GetAttributeValue(XmlNode node, string attribute, out double value)
        {
            try
            {
                if (node.Attributes != null)
                {
                    var attr = node.Attributes[attribute];
                    if (attr != null)
                        return double.TryParse(attr.Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out value);
                }
            }
            catch (Exception e)
            {
            }

            value = 0.0;
            return false;
        }
        /// <summary>
        /// This string variant returns the raw attribute text, or an empty string when the
        /// attribute or the node's attributes are absent.
        /// </summary>
        protected string GetAttributeValue(XmlNode node, string attribute)
        {
            try
            {
                if (node.Attributes != null)
                {
                    var attr = node.Attributes[attribute];
                    if (attr != null)
                        return attr.Value;
                }
            }
            catch (Exception e)
            {
            }

            return "";
        }


    }

}
