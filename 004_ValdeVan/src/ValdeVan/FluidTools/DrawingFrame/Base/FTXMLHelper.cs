using System;
using System.Xml;

using ValdeVan.Common;
using ValdeVan.Common.Extensions;

using GalriVia;
using System.Globalization;

namespace ValdeVan.FluidTools.DrawingFrame.Base
{
    /// <summary>
    /// Converts between typed values and XML attribute strings. Numbers use the invariant culture,
    /// so files read the same under any locale.
    /// </summary>
    internal static class FTXMLHelper
    {
        #region Xml tags

        private static class XmlTags
        {
            internal static readonly string LettersUpper = "capital-letters";
            internal static readonly string LettersLower = "lower-letters";
            internal static readonly string numbers = "numbers";
            internal static readonly string solid = "solid";
            internal static readonly string dash = "dash";
            internal static readonly string dot = "dot";
            internal static readonly string dashdot = "dashdot";
        }

        #endregion Xml tags


        #region Xml export support

        /// <summary>
        /// Creates a new attribute with the specified name and value
        /// </summary>
        /// <param name="doc">the xml document necessary to create the attribute</param>
        /// <param name="name">the name of the attribute</param>
        /// <param name="value">the value of the attribute</param>
        /// <returns>the new attribute</returns>
        public static XmlAttribute CreateAttribute(XmlDocument doc, string name, string value)
        {
            // If doc is null, CreateAttribute throws outside the try. Only the value assignment is
            // guarded.
            XmlAttribute attribute = doc.CreateAttribute(name);
            try
            {
                attribute.Value = value;
            }
            catch (Exception)
            {
            }

            return attribute;
        }

        /// <summary>
        /// Creates a new attribute with the specified name and value
        /// </summary>
        /// <param name="doc">the xml document necessary to create the attribute</param>
        /// <param name="name">the name of the attribute</param>
        /// <param name="value">the value of the attribute</param>
        /// <returns>the new attribute</returns>
        public static XmlAttribute CreateAttribute(XmlDocument doc, string name, double value)
        {
            XmlAttribute attribute = doc.CreateAttribute(name);
            try
            {
                attribute.Value = value.ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
            }

            return attribute;
        }

        /// <summary>
        /// Creates a new attribute with the specified name and value
        /// </summary>
        /// <param name="doc">the xml document necessary to create the attribute</param>
        /// <param name="name">the name of the attribute</param>
        /// <param name="value">the value of the attribute</param>
        /// <returns>the new attribute</returns>
        public static XmlAttribute CreateAttribute(XmlDocument doc, string name, int value)
        {
            XmlAttribute attribute = doc.CreateAttribute(name);
            try
            {
                attribute.Value = value.ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
            }

            return attribute;
        }

        /// <summary>
        /// Creates a new attribute with the specified name and value
        /// </summary>
        /// <param name="doc">the xml document necessary to create the attribute</param>
        /// <param name="name">the name of the attribute</param>
        /// <param name="value">the value of the attribute</param>
        /// <returns>the new attribute</returns>
        public static XmlAttribute CreateAttribute(XmlDocument doc, string name, bool value)
        {
            XmlAttribute attribute = doc.CreateAttribute(name);
            try
            {
                // Gives "true" or "false", which bool.TryParse in the reader accepts.
                attribute.Value = value.ToString(CultureInfo.InvariantCulture).ToLower();
            }
            catch (Exception)
            {
            }

            return attribute;
        }

        /// <summary>
        /// Creates a new attribute with the specified name and value
        /// </summary>
        /// <param name="doc">the xml document necessary to create the attribute</param>
        /// <param name="name">the name of the attribute</param>
        /// <param name="value">the value of the attribute</param>
        /// <returns>the new attribute</returns>
        public static XmlAttribute CreateAttribute(XmlDocument doc, string name, FTUnitLength unit)
        {
            XmlAttribute attribute = doc.CreateAttribute(name);
            try
            {
                attribute.Value = FTConvert.GetUnitLengthStr(unit);
            }
            catch (Exception)
            {
            }

            return attribute;
        }

        /// <summary>
        /// Creates a new attribute with the specified name and value
        /// </summary>
        /// <param name="doc">the xml document necessary to create the attribute</param>
        /// <param name="name">the name of the attribute</param>
        /// <param name="value">the value of the attribute</param>
        /// <returns>the new attribute</returns>
        public static XmlAttribute CreateAttribute(XmlDocument doc, string name, PageDivisionData.DividerCountMode numberingScheme)
        {
            XmlAttribute attribute = doc.CreateAttribute(name);
            try
            {
                // Any mode outside the listed cases is written as "numbers".
                switch (numberingScheme)
                {
                    case PageDivisionData.DividerCountMode.LetterLower:
                        attribute.Value = XmlTags.LettersLower;
                        break;
                    case PageDivisionData.DividerCountMode.LetterUpper:
                        attribute.Value = XmlTags.LettersUpper;
                        break;
                    case PageDivisionData.DividerCountMode.Number:
                        attribute.Value = XmlTags.numbers;
                        break;
                    default:
                        attribute.Value = XmlTags.numbers;
                        break;
                }
            }
            catch (Exception)
            {
            }

            return attribute;
        }

        /// <summary>
        /// Creates a new attribute with the specified name and value
        /// </summary>
        /// <param name="doc">the xml document necessary to create the attribute</param>
        /// <param name="name">the name of the attribute</param>
        /// <param name="value">the value of the attribute</param>
        /// <returns>the new attribute</returns>
        public static XmlAttribute CreateAttribute(XmlDocument doc, string name, LineStyle style)
        {
            XmlAttribute attribute = doc.CreateAttribute(name);
            try
            {
                // STY_STDLINE and any unlisted style are written as "solid".
                switch(style)
                {
                    case LineStyle.STY_DASH:
                        attribute.Value = XmlTags.dash;
                        break;
                    case LineStyle.STY_DASHDOT:
                        attribute.Value = XmlTags.dashdot;
                        break;
                    case LineStyle.STY_DOT:
                        attribute.Value = XmlTags.dot;
                        break;
                    default:
                        attribute.Value = XmlTags.solid;
                        break;
                }
            }
            catch (Exception)
            {
            }

            return attribute;
        }

        /// <summary>
        /// Creates a new attribute with the specified name and value
        /// </summary>
        /// <param name="doc">the xml document necessary to create the attribute</param>
        /// <param name="name">the name of the attribute</param>
        /// <param name="value">the value of the attribute</param>
        /// <returns>the new attribute</returns>
        public static XmlAttribute CreateAttribute(XmlDocument doc, string name, System.Drawing.Color color)
        {
            XmlAttribute attribute = doc.CreateAttribute(name);
            try
            {
                // Writes eight hex digits in ARGB order. For example, opaque red becomes
                // "#FFFF0000". The color reader parses this back.
                attribute.Value = String.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
            }
            catch (Exception)
            {
            }

            return attribute;
        }

        #endregion Xml export support

        #region Xml import support

        /// <summary>
        /// get an attritubes value from a xml node and specified attribute name.
        /// </summary>
        /// <param name="node">the node containing the attribute</param>
        /// <param name="attribute">the attribute name</param>
        /// <returns>the value as string object, or empty string if translation failed</returns>
        public static string GetAttribute(XmlNode node, string attribute)
        {
            // Returns "" both when the attribute is missing and when it is present but empty, so
            // callers cannot tell the two cases apart.
            try
            {
                if (node.Attributes != null)
                {
                    XmlAttribute attr = node.Attributes[attribute];
                    if (attr != null)
                        return attr.Value;
                }
            }
            catch (Exception)
            {
            }

            return "";
        }

        /// <summary>
        /// get an attritubes value from a xml node and specified attribute name.
        /// </summary>
        /// <param name="node">the node containing the attribute</param>
        /// <param name="attribute">the attribute name</param>
        /// <param name="value">the translated value</param>
        /// <returns>true if value could be determined, false if value is unchanged</returns>
        public static bool GetAttribute(XmlNode node, string attribute, out double value)
        {
            // The out value is 0.0 on failure, not the caller's previous value.
            value = 0.0;

            try
            {
                if (node.Attributes != null)
                {
                    XmlAttribute attr = node.Attributes[attribute];
                    double newvalue;
                    // NumberStyles.Number allows thousands separators, so "1,234.5" parses as
                    // 1234.5.
                    if (attr != null && double.TryParse(attr.Value,
                                                       NumberStyles.Number,
                                                       CultureInfo.InvariantCulture,
                                                       out newvalue))
                    {
                        value = newvalue;
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// get an attritubes value from a xml node and specified attribute name.
        /// </summary>
        /// <param name="node">the node containing the attribute</param>
        /// <param name="attribute">the attribute name</param>
        /// <param name="value">the translated value</param>
        /// <returns>true if value could be determined, false if value is unchanged</returns>
        public static bool GetAttribute(XmlNode node, string attribute, out int value)
        {
            // NumberStyles.Number accepts "1,000", but a value with a fractional part such as
            // "1.5" fails the parse.
            value = 0;

            try
            {
                if (node.Attributes != null)
                {
                    XmlAttribute attr = node.Attributes[attribute];
                    int newvalue;
                    if (attr != null && int.TryParse(attr.Value,
                                                    NumberStyles.Number,
                                                    CultureInfo.InvariantCulture,
                                                    out newvalue))
                    {
                        value = newvalue;
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// get an attritubes value from a xml node and specified attribute name.
        /// </summary>
        /// <param name="node">the node containing the attribute</param>
        /// <param name="attribute">the attribute name</param>
        /// <param name="value">the translated value</param>
        /// <returns>true if value could be determined, false if value is unchanged</returns>
        public static bool GetAttribute(XmlNode node, string attribute, out bool value)
        {
            value = false;

            try
            {
                if (node.Attributes != null)
                {
                    XmlAttribute attr = node.Attributes[attribute];
                    bool newvalue;
                    if (attr != null && bool.TryParse(attr.Value, out newvalue))
                    {
                        value = newvalue;
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// get an attritubes value from a xml node and specified attribute name.
        /// </summary>
        /// <param name="node">the node containing the attribute</param>
        /// <param name="attribute">the attribute name</param>
        /// <param name="value">the translated value</param>
        /// <returns>true if value could be determined, false if value is unchanged</returns>
        public static bool GetAttribute(XmlNode node, string attribute, out FTUnitLength unit)
        {
            unit = FTUnitLength.Unit_mm;

            try
            {
                if (node.Attributes != null)
                {
                    XmlAttribute attr = node.Attributes[attribute];
                    if (attr != null)
                    {
                        // Returns true whenever the attribute exists. The result then depends
                        // entirely on FTConvert.GetFTUnitLength.
                        unit = FTConvert.GetFTUnitLength(attr.Value);
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// get an attritubes value from a xml node and specified attribute name.
        /// </summary>
        /// <param name="node">the node containing the attribute</param>
        /// <param name="attribute">the attribute name</param>
        /// <param name="value">the translated value</param>
        /// <returns>true if value could be determined, false if value is unchanged</returns>
        public static bool GetAttribute(XmlNode node, string attribute, out PageDivisionData.DividerCountMode unit)
        {
            unit = PageDivisionData.DividerCountMode.Number;

            try
            {
                if (node.Attributes != null)
                {
                    XmlAttribute attr = node.Attributes[attribute];
                    if (attr != null)
                    {
                        // The comparisons ignore case. An unrecognised text keeps Number but still
                        // returns true.
                        if (attr.Value.Equals(XmlTags.LettersUpper, StringComparison.InvariantCultureIgnoreCase))
                            unit = PageDivisionData.DividerCountMode.LetterUpper;
                        if (attr.Value.Equals(XmlTags.LettersLower, StringComparison.InvariantCultureIgnoreCase))
                            unit = PageDivisionData.DividerCountMode.LetterLower;
                        if (attr.Value.Equals(XmlTags.numbers, StringComparison.InvariantCultureIgnoreCase))
                            unit = PageDivisionData.DividerCountMode.Number;
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// get an attritubes value from a xml node and specified attribute name.
        /// </summary>
        /// <param name="node">the node containing the attribute</param>
        /// <param name="attribute">the attribute name</param>
        /// <param name="value">the translated value</param>
        /// <returns>true if value could be determined, false if value is unchanged</returns>
        public static bool GetAttribute(XmlNode node, string attribute, out LineStyle style)
        {
            style = LineStyle.STY_STDLINE;

            try
            {
                if (node.Attributes != null)
                {
                    XmlAttribute attr = node.Attributes[attribute];
                    if (attr != null)
                    {
                        // An unrecognised text keeps STY_STDLINE but still returns true.
                        if (attr.Value.Equals(XmlTags.solid, StringComparison.InvariantCultureIgnoreCase))
                            style = LineStyle.STY_STDLINE;
                        if (attr.Value.Equals(XmlTags.dash, StringComparison.InvariantCultureIgnoreCase))
                            style = LineStyle.STY_DASH;
                        if (attr.Value.Equals(XmlTags.dot, StringComparison.InvariantCultureIgnoreCase))
                            style = LineStyle.STY_DOT;
                        if (attr.Value.Equals(XmlTags.dashdot, StringComparison.InvariantCultureIgnoreCase))
                            style = LineStyle.STY_DASHDOT;
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// get an attritubes value from a xml node and specified attribute name.
        /// </summary>
        /// <param name="node">the node containing the attribute</param>
        /// <param name="attribute">the attribute name</param>
        /// <param name="value">the translated value</param>
        /// <returns>true if value could be determined, false if value is unchanged</returns>
        public static bool GetAttribute(XmlNode node, string attribute, out System.Drawing.Color color)
        {
            color = System.Drawing.Color.Black;

            try
            {
                if (node.Attributes != null)
                {
                	XmlAttribute attr = node.Attributes[attribute];
                	if(attr != null)
                	{
                		// A six-digit value such as "#FF0000" gives alpha 0, which is fully
                		// transparent. A value that is not hex throws, and the catch returns false
                		// with the color left Black.
                		System.Drawing.Color c = System.Drawing.Color.FromArgb(
                			int.Parse(attr.Value.Replace("#", ""), System.Globalization.NumberStyles.HexNumber)
                			);
                		
                		color = c;
                		
                		return true;
                	}
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        #endregion Xml import support
    }
}
