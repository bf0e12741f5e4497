/*
 * Writes typed values as XML attributes and reads them back, falling back to a default. Each
 * AddAttribute overload needs a node with an owner document and a non-empty name; it creates the
 * attribute through that document, appends it, and returns false on any exception. Numbers are
 * written and parsed with the invariant culture, booleans and enum names in lower case, and
 * colours as #AARRGGBB, so each GetAttributeAs method can read what its AddAttribute partner
 * wrote. Getters return the default when the node, its attribute collection or the attribute is
 * missing, when parsing fails, or on any exception.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace ValdeVan.Common.Extensions
{
    public static class XmlNodeExtensions
    {
        // Set Values
        public static bool AddAttribute(this XmlNode node, string name, string value)
        {
            // XmlAttributeCollection.Append removes an existing attribute with the same name, so
            // writing a name twice keeps only the newer value.
            if (node == null || node.OwnerDocument == null || string.IsNullOrEmpty(name)) return false;
            try
            {
                XmlAttribute attrNum = node.OwnerDocument.CreateAttribute(name);
                attrNum.Value = value;
                node.Attributes.Append(attrNum);
                return true;
            }
            catch (Exception)
            { }
            return false;
        }

        public static bool AddAttribute(this XmlNode node, string name, double value)
        {
            if (node == null || node.OwnerDocument == null || string.IsNullOrEmpty(name)) return false;
            try
            {
                XmlAttribute attrNum = node.OwnerDocument.CreateAttribute(name);
                // The invariant culture always writes a decimal point: 1.5 stays 1.5 even under a
                // culture that uses a comma.
                attrNum.Value = value.ToString(CultureInfo.InvariantCulture);
                node.Attributes.Append(attrNum);
                return true;
            }
            catch (Exception)
            { }
            return false;
        }

        public static bool AddAttribute(this XmlNode node, string name, int value)
        {
            if (node == null || node.OwnerDocument == null || string.IsNullOrEmpty(name)) return false;
            try
            {
                XmlAttribute attrNum = node.OwnerDocument.CreateAttribute(name);
                attrNum.Value = value.ToString(CultureInfo.InvariantCulture);
                node.Attributes.Append(attrNum);
                return true;
            }
            catch (Exception)
            { }
            return false;
        }

        public static bool AddAttribute(this XmlNode node, string name, bool value)
        {
            if (node == null || node.OwnerDocument == null || string.IsNullOrEmpty(name)) return false;
            try
            {
                XmlAttribute attrNum = node.OwnerDocument.CreateAttribute(name);
                // bool.ToString gives True or False; lower-casing turns that into true or false.
                attrNum.Value = value.ToString(CultureInfo.InvariantCulture).ToLower();
                node.Attributes.Append(attrNum);
                return true;
            }
            catch (Exception)
            { }
            return false;
        }

        public static bool AddAttribute(this XmlNode node, string name, Enum value)
        {
            if (node == null || node.OwnerDocument == null || string.IsNullOrEmpty(name)) return false;
            try
            {
                XmlAttribute attrNum = node.OwnerDocument.CreateAttribute(name);
                // Format "g" gives the member name, comma-joined names for a flags combination, or
                // the number when no name matches. The text is then lowered, so Left becomes left.
                // A null value throws on GetType and returns false.
                attrNum.Value = Enum.Format(value.GetType(), value, "g").ToLower();
                node.Attributes.Append(attrNum);
                return true;
            }
            catch (Exception)
            { }
            return false;
        }

        public static bool AddAttribute(this XmlNode node, String name, Color value)
        {
            if (node == null || node.OwnerDocument == null || String.IsNullOrEmpty(name)) return false;
            try
            {
                XmlAttribute attrNum = node.OwnerDocument.CreateAttribute(name);
                // Alpha comes first, so opaque red is written #FFFF0000.
                attrNum.Value = String.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", value.A, value.R, value.G, value.B);
                node.Attributes.Append(attrNum);
                return true;
            }
            catch (Exception)
            { }
            return false;
        }

        // Get Values
        public static String GetAttribute(this XmlNode node, String attribute, String defaultvalue)
        {
            try
            {
                if (node != null && node.Attributes != null && node.Attributes[attribute] != null)
                    return node.Attributes[attribute].Value;
            }
            catch (Exception)
            { }
            return defaultvalue;
        }

        public static String GetAttributeAsString(this XmlNode node, String attribute, String defaultvalue)
        {
            try
            {
                if (node != null && node.Attributes != null && node.Attributes[attribute] != null)
                    return node.Attributes[attribute].Value;
            }
            catch (Exception)
            { }
            return defaultvalue;
        }

        /// <summary>
        /// The attribute's text, or null when it is missing.
        /// </summary>
        public static String GetAttributeAsString(this XmlNode node, String attribute)
        {
            return GetAttributeAsString(node, attribute, null);
        }

        /// <summary>
        /// Because thousands separators are allowed, a comma-decimal value such as 1,5 reads as 15,
        /// not 1.5.
        /// </summary>
        public static double GetAttributeAsDouble(this XmlNode node, String attribute, double defaultvalue)
        {
            try
            {
                if (node != null && node.Attributes != null && node.Attributes[attribute] != null)
                {
                    double result;
                    // NumberStyles.Number accepts a sign, a decimal point and thousands
                    // separators, and AllowExponent adds the exponent. So "1,000.5" reads as 1000.5,
                    // and "1E-05" reads as 0.00001.
                    if (Double.TryParse(node.Attributes[attribute].Value, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out result))
                        return result;
                }
            }
            catch (Exception)
            { }
            return defaultvalue;
        }

        public static int GetAttributeAsInt(this XmlNode node, String attribute, int defaultvalue)
        {
            try
            {
                if (node != null && node.Attributes != null && node.Attributes[attribute] != null)
                {
                    int result;
                    // NumberStyles.Number accepts separators and a zero fraction: 1,000 reads as
                    // 1000 and 2.0 as 2. A value like 2.5 fails and gives the default.
                    if (Int32.TryParse(node.Attributes[attribute].Value, NumberStyles.Number, CultureInfo.InvariantCulture, out result))
                        return result;
                }
            }
            catch (Exception)
            { }
            return defaultvalue;
        }

        /// <summary>
        /// A missing or unreadable attribute reads as false.
        /// </summary>
        public static bool GetAttributeAsBool(this XmlNode node, String attribute)
        {
            return GetAttributeAsBool(node, attribute, false);
        }

        public static bool GetAttributeAsBool(this XmlNode node, String attribute, bool defaultvalue)
        {
            try
            {
                if (node != null && node.Attributes != null && node.Attributes[attribute] != null)
                {
                    bool result;
                    // Boolean.TryParse ignores case and surrounding white space, so True, true and
                    // " true " all parse, while 1 and 0 do not.
                    if (Boolean.TryParse(node.Attributes[attribute].Value, out result))
                        return result;
                }
            }
            catch (Exception)
            { }
            return defaultvalue;
        }

        /// <summary>
        /// Returns a boxed value of defaultvalue's enum type, or defaultvalue itself on failure.
        /// defaultvalue must not be null, because its type selects the enum. Parsing ignores case
        /// and also accepts numeric strings and comma lists of names.
        /// </summary>
        public static object GetAttributeAsEnum(this XmlNode node, String attribute, Enum defaultvalue)
        {
            try
            {
                if (node != null && node.Attributes != null && node.Attributes[attribute] != null)
                {
                    return Enum.Parse(defaultvalue.GetType(), node.Attributes[attribute].Value, true);
                }
            }
            catch (Exception)
            { }
            return defaultvalue;
        }

        public static Color GetAttributeAsColor(this XmlNode node, String attribute, Color defaultvalue)
        {
            try
            {
                if (node != null && node.Attributes != null && node.Attributes[attribute] != null)
                {
                    int result;
                    // Removes every # and parses the rest as hex. For example, #FFFF0000 becomes a
                    // negative int, which FromArgb turns back into opaque red. A six-digit value
                    // like #FF0000 has alpha 0, so it reads as fully transparent red.
                    if (Int32.TryParse(node.Attributes[attribute].Value.Replace("#", ""), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result))
                        return Color.FromArgb(result);
                }
            }
            catch (Exception)
            { }
            return defaultvalue;
        }
    }
}
