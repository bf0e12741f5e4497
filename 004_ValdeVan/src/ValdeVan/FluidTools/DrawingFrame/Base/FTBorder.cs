/*
 * Describes a drawn border by visibility, thickness, line style and colour, and saves and loads it
 * as an XML child element. DefaultBorder holds the values Clear sets. Save compares against it to
 * write only the attributes that differ, and Load uses it to fill in missing ones. Line styles go
 * through a small string mapping in both directions. IsEqualTo compares all four fields, with a
 * tolerance on thickness.
 */
using ValdeVan.Common;
using ValdeVan.Common.Extensions;
using GalriVia;
using System;
using System.Drawing;
using System.Xml;

namespace ValdeVan.FluidTools.DrawingFrame.Base
{
    public class FTBorder : NotifyPropertyChangedBase
    {
        /// <summary>
        /// A static instance built through the constructor, so it always holds the Clear values:
        /// visible, 0.6, STY_STDLINE and black.
        /// </summary>
        private static readonly FTBorder DefaultBorder = new FTBorder();

        private bool isVisible;
        private double thickness;
        private LineStyle style;
        private Color color;

        /// <summary>
        /// Each setter goes through SetField with the property's name; Clear and Load write the
        /// backing fields directly instead.
        /// </summary>
        public bool IsVisible { get { return isVisible; } set { SetField(ref isVisible, value, "IsVisible"); } }
        public double Thickness { get { return thickness; } set { SetField(ref thickness, value, "Thickness"); } }
        public LineStyle Style { get { return style; } set { SetField(ref style, value, "Style"); } }
        public Color Color { get { return color; } set { SetField(ref color, value, "Color"); } }

        public FTBorder()
        {
            Clear();
        }

        public void Clear()
        {
            // The fields are assigned directly, so SetField is not called here.
            isVisible = true;
            thickness = 0.6;
            style = LineStyle.STY_STDLINE;
            color = Color.Black;
        }

        public void Save(XmlNode node, string nodeName)
        {
            try
            {
                // An XmlDocument passed as node has a null OwnerDocument, so nothing is written in
                // that case either.
                if (node == null || node.OwnerDocument == null)
                    return;
                XmlElement element = node.OwnerDocument.CreateElement(nodeName);
                // The visibility attribute is written only when it is false, since true is the
                // default.
                if (!IsVisible)
                    element.AddAttribute(XmlTags.Visible, IsVisible);
                // Only changes larger than 0.001 are saved, so 0.6005 is dropped and reloads as
                // 0.6.
                if (Math.Abs(Thickness - DefaultBorder.Thickness) > 0.001)
                    element.AddAttribute(XmlTags.Thickness, Thickness);
                if (Style != DefaultBorder.Style)
                    element.AddAttribute(XmlTags.Style, StyleToString(Style));
                // Colours are compared by ARGB value, so a named black and an ARGB black both
                // count as the default. A border with every value at its default saves as an empty
                // element.
                if (Color.ToArgb() != DefaultBorder.Color.ToArgb())
                    element.AddAttribute(XmlTags.Color, Color);
                node.AppendChild(element);
            }
            catch (Exception) { }
            return;
        }

        public bool Load(XmlNode parentNode, string nodeName)
        {
            try
            {
                // Reads only a direct child with the given name; if none is found, the fields stay
                // unchanged and the method returns false.
                XmlNode lineNode = parentNode.SelectSingleNode(nodeName);
                if (lineNode != null)
                {
                    // Each missing attribute falls back to the DefaultBorder value.
                    isVisible = lineNode.GetAttributeAsBool(XmlTags.Visible, DefaultBorder.IsVisible);
                    thickness = lineNode.GetAttributeAsDouble(XmlTags.Thickness, DefaultBorder.Thickness);
                    // A missing or unknown style string loads as STY_STDLINE.
                    style = StringToStyle(lineNode.GetAttributeAsString(XmlTags.Style, ""));
                    color = lineNode.GetAttributeAsColor(XmlTags.Color, DefaultBorder.Color);
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }

        private static string StyleToString(LineStyle style)
        {
            // Any style other than dash, dashdot or dot is written as "solid", which loads back as
            // STY_STDLINE.
            switch (style)
            {
                case LineStyle.STY_DASH: return XmlTags.Dash;
                case LineStyle.STY_DASHDOT: return XmlTags.DashDot;
                case LineStyle.STY_DOT: return XmlTags.Dot;
                default: return XmlTags.Solid;
            }
        }

        private static LineStyle StringToStyle(string style)
        {
            // The comparison is ordinal and case-sensitive, so "Dash" maps to STY_STDLINE.
            if (string.Equals(style, XmlTags.Dash, StringComparison.Ordinal))
                return LineStyle.STY_DASH;
            if (string.Equals(style, XmlTags.DashDot, StringComparison.Ordinal))
                return LineStyle.STY_DASHDOT;
            if (string.Equals(style, XmlTags.Dot, StringComparison.Ordinal))
                return LineStyle.STY_DOT;
            return LineStyle.STY_STDLINE;
        }

        public bool IsEqualTo(FTBorder other)
        {
            try
            {
                if (other == null)
                    return false;
                if (other == this)
                    return true;
                if (Math.Abs(Thickness - other.Thickness) > 0.001)
                    return false;
                if (IsVisible != other.IsVisible)
                    return false;
                if (Style != other.Style)
                    return false;
                // Comparing ARGB values treats named and unnamed colours with the same channels as
                // equal, which Color.Equals would not.
                if (Color.ToArgb() != other.Color.ToArgb())
                    return false;
                return true;
            }
            catch (Exception) { }
            return false;
        }
        /// <summary>
        /// Holds the XML attribute names and the style values used by Save, Load and the style
        /// mapping.
        /// </summary>
        private static class XmlTags
        {
            public const string Visible = "visible";
            public const string Thickness = "thickness";
            public const string Style = "style";
            public const string Color = "color";
            public const string Solid = "solid";
            public const string Dash = "dash";
            public const string Dot = "dot";
            public const string DashDot = "dashdot";
        }
    }
}
