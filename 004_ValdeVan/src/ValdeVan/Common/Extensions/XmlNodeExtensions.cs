/*
 * Writes typed values into XML attributes and reads them back with fallbacks. Each AddAttribute
 * overload creates the attribute through the node's owner document, formats the value without
 * culture-dependent text, appends it and returns true. It returns false for a null node, a node
 * without an owner document, an empty name, or any exception, such as an invalid attribute name or
 * a node with no attribute collection. Each reader looks the attribute up by name, parses it, and
 * returns the caller's default when the node, the attribute or a valid parse is missing. The
 * readers accept the writers' formats, including lower-cased bools and enum names.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace ValdeVan.Common.Extensions
{
    public static class XmlNodeExtensions
    {

        public static bool AddAttribute(this XmlNode node, string name, string value)
        {
            if (node == null || node.OwnerDocument == null || string.IsNullOrEmpty(name))
            {
                return false;
            }

            try
            {
                XmlAttribute attribute = node.OwnerDocument.CreateAttribute(name);
                attribute.Value = value;
                // XmlAttributeCollection.Append replaces an existing attribute of the same name,
                // so writing a name twice keeps only the last value.
                node.Attributes.Append(attribute);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public static bool AddAttribute(this XmlNode node, string name, double value)
        {
            if (node == null || node.OwnerDocument == null || string.IsNullOrEmpty(name))
            {
                return false;
            }

            try
            {
                XmlAttribute attribute = node.OwnerDocument.CreateAttribute(name);
                // The invariant culture keeps '.' as the decimal separator, so 1.5 is written as
                // "1.5" under any thread culture. This matches the invariant parse in
                // GetAttributeAsDouble.
                attribute.Value = value.ToString(CultureInfo.InvariantCulture);
                node.Attributes.Append(attribute);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public static bool AddAttribute(this XmlNode node, string name, int value)
        {
            if (node == null || node.OwnerDocument == null || string.IsNullOrEmpty(name))
            {
                return false;
            }

            try
            {
                XmlAttribute attribute = node.OwnerDocument.CreateAttribute(name);
                attribute.Value = value.ToString(CultureInfo.InvariantCulture);
                node.Attributes.Append(attribute);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public static bool AddAttribute(this XmlNode node, string name, bool value)
        {
            if (node == null || node.OwnerDocument == null || string.IsNullOrEmpty(name))
            {
                return false;
            }

            try
            {
                XmlAttribute attribute = node.OwnerDocument.CreateAttribute(name);
                // A bool formats as "True" or "False". Lower-casing gives "true" or "false", which
                // bool.TryParse in GetAttributeAsBool reads regardless of case.
                attribute.Value = value.ToString(CultureInfo.InvariantCulture).ToLower();
                node.Attributes.Append(attribute);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public static bool AddAttribute(this XmlNode node, string name, Enum value)
        {
            if (node == null || node.OwnerDocument == null || string.IsNullOrEmpty(name))
            {
                return false;
            }

            try
            {
                XmlAttribute attribute = node.OwnerDocument.CreateAttribute(name);
                // The "g" format gives the member name, a comma-separated list for combined flags,
                // or the number for an undefined value. GetAttributeAsEnum parses all three back
                // despite the lower case.
                attribute.Value = Enum.Format(value.GetType(), value, "g").ToLower();
                node.Attributes.Append(attribute);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public static bool AddAttribute(this XmlNode node, string name, Color value)
        {            
            if (node == null || node.OwnerDocument == null || string.IsNullOrEmpty(name))
            {
                return false;
            }

            try
            {
                XmlAttribute attribute = node.OwnerDocument.CreateAttribute(name);
                // Writes all four channels as two hex digits each, alpha first. For example,
                // opaque red (A 255, R 255, G 0, B 0) becomes "#FFFF0000".
                attribute.Value = String.Format("#{0:X2}{1:X2}{2:X2}{3:X2}",value.A, value.R, value.G, value.B);
                node.Attributes.Append(attribute);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Gets the value of the specified attribute.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="attribute">The attribute.</param>
        /// <returns>The attribute value, or <paramref name="defaultValue"/> if the attribute is missing.</returns>
        public static string GetAttribute(this XmlNode node, string attribute, string defaultValue)
        {
            try
            {
                if (node != null && node.Attributes != null)
                {
                    // The lookup by name is case-sensitive, as XML names are.
                    XmlAttribute attr = node.Attributes[attribute];
                    if (attr != null)
                    {
                        return attr.Value;
                    }
                }
            }
            catch (Exception)
            {
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns the raw value exactly as GetAttribute does, including an empty string for an
        /// attribute that is present but empty.
        /// </summary>
        public static string GetAttributeAsString(this XmlNode node, string attribute, string defaultValue)
        {
            try
            {
                if (node != null && node.Attributes != null)
                {
                    XmlAttribute attr = node.Attributes[attribute];
                    if (attr != null)
                    {
                        return attr.Value;
                    }
                }
            }
            catch (Exception)
            {
            }

            return defaultValue;
        }

        public static double GetAttributeAsDouble(this XmlNode node, string attribute, double defaultValue)
        {
            try
            {
                if (node != null && node.Attributes != null)
                {
                    XmlAttribute attr = node.Attributes[attribute];
                    double returnValue;

                    // NumberStyles.Number allows a sign, a decimal point and thousands separators,
                    // and AllowExponent adds the exponent. "1,000.5" gives 1000.5, and "1e3" gives
                    // 1000.
                    if (attr != null && double.TryParse(attr.Value, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out returnValue))
                    {
                        return returnValue;
                    }
                }
            }
            catch (Exception)
            {
            }

            return defaultValue;
        }

        /// <summary>
        /// Gets the attribute as int.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="attribute">The attribute.</param>
        /// <returns></returns>
        public static int GetAttributeAsInt(this XmlNode node, string attribute, int defaultValue)
        {
            try
            {
                if (node != null && node.Attributes != null)
                {
                    XmlAttribute attr = node.Attributes[attribute];
                    int returnValue;

                    // NumberStyles.Number also accepts thousands separators and a decimal point
                    // whose fraction is zero: "1,000" gives 1000 and "7.0" gives 7. "7.5" fails
                    // and yields defaultValue, as does any value outside the int range.
                    if (attr != null && int.TryParse(attr.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out returnValue))
                    {
                        return returnValue;
                    }
                }
            }
            catch (Exception)
            {
            }

            return defaultValue;
        }
        /// <summary>
        /// Gets the attribute as bool.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="attribute">The attribute.</param>
        /// <returns></returns>
        public static bool GetAttributeAsBool(this XmlNode node, string attribute, bool defaultValue)
        {
            try
            {
                if (node != null && node.Attributes != null)
                {
                    XmlAttribute attr = node.Attributes[attribute];
                    bool returnValue;

                    // Only "true" or "false", in any case and with surrounding whitespace, parse.
                    // Values such as "1", "0" or "yes" give defaultValue.
                    if (attr != null && bool.TryParse(attr.Value, out returnValue))
                    {
                        return returnValue;
                    }
                }
            }
            catch (Exception)
            {
            }

            return defaultValue;
        }

        /// <summary>
        /// The target enum type comes from defaultValue, so a null default makes GetType throw and
        /// the method returns null. The result is boxed as object and must be cast by the caller.
        /// </summary>
        public static object GetAttributeAsEnum(this XmlNode node, string attribute, Enum defaultValue)
        {
            try
            {
                if (node != null && node.Attributes != null)
                {
                    XmlAttribute attr = node.Attributes[attribute];
                    if (attr != null)
                    {
                        // Parsing ignores case and also accepts numeric strings. An unknown name
                        // throws, and the catch returns defaultValue.
                        return Enum.Parse(defaultValue.GetType(), attr.Value, true);
                    }
                }
            }
            catch (Exception)
            {
            }

            return defaultValue;
        }

        public static Color GetAttributeAsColor(this XmlNode node, string attribute, Color defaultValue)
        {
            try
            {
                if (node != null && node.Attributes != null)
                {
                    XmlAttribute attr = node.Attributes[attribute];
                    int argb;

                    // Stripping '#' and parsing hex reverses AddAttribute's format: "#FF102030"
                    // gives A 255, R 16, G 32, B 48. Eight digits with a high first digit parse to
                    // a negative int, which FromArgb reads as the same bits. Six digits such as
                    // "#102030" leave alpha at 0, a fully transparent color.
                    if (attr != null && int.TryParse(attr.Value.Replace("#", ""), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
                    {
                        return Color.FromArgb(argb);
                    }
                }
            }
            catch (Exception)
            {
            }

            return defaultValue;
        }


    }
}
