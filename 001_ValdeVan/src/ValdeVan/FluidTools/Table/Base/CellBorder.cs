/*
 * Colour and thickness of a table cell border, with copying, tolerant comparison and XML saving
 * and loading. Save writes a child element named by id and includes only the attributes that
 * differ from Default. Load reads that element back and falls back to Default for any missing
 * attribute, so a saved border loads with the same values. Errors are swallowed: Save writes
 * nothing, IsEqualTo returns false and Load returns null.
 */
using ValdeVan.Common.Extensions;
using System;
using System.Drawing;
using System.Xml;

namespace ValdeVan.FluidTools.Table.Base
{
    public class CellBorder
    {
        /// <summary>
        /// Reference values for Save and Load; note that the parameterless constructor uses
        /// thickness 0, not these values.
        /// </summary>
        public readonly static CellBorder Default = new CellBorder(Color.Transparent, 0.6f);
        public readonly static CellBorder NoBorder = new CellBorder(Color.Transparent, 0);

        public CellBorder()
            : this(Color.Transparent, 0)
        {
        }

        public Color Color { get; set; }
        public float Thickness { get; set; }

        public CellBorder(Color color, float thickness)
        {
            Color = color;
            Thickness = thickness;
        }

        protected CellBorder(CellBorder cellBorder)
            : this(cellBorder.Color, cellBorder.Thickness)
        {
        }

        public CellBorder CreateCopy()
        {
            return new CellBorder(this);
        }

        public bool IsEqualTo(CellBorder other)
        {
            try
            {
                if (other == null)
                    return false;

                if (other == this)
                    return true;

                // Compared by ARGB value, so a named colour equals an ARGB colour with the same
                // components.
                if (Color.ToArgb() != other.Color.ToArgb())
                    return false;

                // Thickness tolerance of 0.001: 0.6 and 0.6005 compare equal, 0.6 and 0.602 do
                // not.
                if (Math.Abs(Thickness - other.Thickness) > 0.001)
                    return false;

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public void Save(XmlNode node, string id)
        {
            try
            {
                if (node == null || node.OwnerDocument == null)
                    return;

                XmlElement thisNode = node.OwnerDocument.CreateElement(id);

                // A thickness of 0.6 writes no attribute, while 1.0 writes thickness="1".
                if (Math.Abs(Thickness - Default.Thickness) > 0.001)
                    thisNode.AddAttribute(XmlTags.Thickness, (double)Thickness);

                if (Color.ToArgb() != Default.Color.ToArgb())
                    thisNode.AddAttribute(XmlTags.Color, Color);

                node.AppendChild(thisNode);
            }
            catch (Exception)
            {
            }
        }

        public static CellBorder Load(XmlNode parentNode, string id)
        {
            try
            {
                // id is used as an XPath relative to parentNode; null is returned when no such
                // child exists.
                XmlNode thisNode = parentNode.SelectSingleNode(id);

                if (thisNode != null)
                {
                    // An element that has only a colour attribute loads with thickness 0.6 from
                    // Default.
                    return new CellBorder()
                    {
                        Thickness = (float)thisNode.GetAttributeAsDouble(XmlTags.Thickness, Default.Thickness),
                        Color = thisNode.GetAttributeAsColor(XmlTags.Color, Default.Color)
                    };
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        private static class XmlTags
        {
            public const string Thickness = "thickness";
            public const string Color = "color";
        }


    }
}
