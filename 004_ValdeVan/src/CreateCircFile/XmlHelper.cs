/*
 * Reads and writes typed values as XML attribute text, so that numbers, booleans, line styles and
 * colors round-trip through a document. The writers turn each value into culture-invariant text:
 * lower-case booleans, style words from the shared tag table, and #AARRGGBB colors. They then
 * update an existing attribute or create and append a new one. The readers parse that same text
 * back. Failures come back as false, null or empty text instead of exceptions, so callers must
 * check results. Child elements and attributes added to a node are created from that node's owner
 * document, so they belong to the same document.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;
namespace CreateCircFile
{
    static class XmlHelper
    {
        /// <summary>
        /// Returns null instead of throwing when no document is given, which is how AddChildNode
        /// detects a parent with no owner.
        /// </summary>
        public static XmlNode CreateElement(XmlDocument doc, string name)
        {
            if (doc == null)
            {
                return null;
            }

            return doc.CreateElement(name);
        } //CreateElement

        /// <summary>
        /// For callers that only need success or failure; the created node is discarded.
        /// </summary>
        public static bool AddChildNode(XmlNode parentNode, string name)
        {
            XmlNode tmpNode;
            return AddChildNode(parentNode, name, out tmpNode);
        }

        /// <summary>
        /// A parent that is itself an XmlDocument has a null OwnerDocument, so CreateElement
        /// returns null and this returns false; a document's root therefore cannot be added here.
        /// </summary>
        public static bool AddChildNode(XmlNode parentNode, string name, out XmlNode nodeNew)
        {
            nodeNew = null;
            if (parentNode == null)
            {
                return false;
            }

            XmlDocument doc = parentNode.OwnerDocument;        
            nodeNew = CreateElement(doc, name);
            if (nodeNew == null)
            {
                return false;
            }

            // AppendChild can throw, for example when adding a second root element; the method
            // then returns false, but nodeNew still holds the created, unattached element.
            try
            {
                parentNode.AppendChild(nodeNew);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shared words for line styles; both the writers and the reader of CircLineStyle compare
        /// against these, so changing one changes the file format in both directions.
        /// </summary>
        private class XmlTags
        {
            public static string solid = "solid";
            public static string dash = "dash";
            public static string dot = "dot";
            public static string dashdot = "dashdot";
        }
        #region SetAttribute

        #region Element
        /// <summary>
        /// Sets the attribute or creates it; the out parameter receives the attribute node in
        /// either case.
        /// </summary>
        public static bool SetAttribute(XmlElement parentNode, string name, string value, out XmlAttribute attNew)
        {
            attNew = null;
            if (parentNode == null || parentNode.OwnerDocument == null)
            {
                return false;
            }

            XmlDocument doc = parentNode.OwnerDocument;

            // An existing attribute is updated in place, so setting a name twice never produces a
            // duplicate.
            if (parentNode.HasAttribute(name))
            {
                attNew = parentNode.GetAttributeNode(name);
                attNew.Value = value;
            }
            else
            {
                // OwnerDocument was checked above, so CreateAttribute receives a document here and
                // does not return null.
                attNew = CreateAttribute(doc, name, value);
                try
                {
                    parentNode.Attributes.Append(attNew);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool SetAttribute(XmlElement parentNode, string name, string value)
        {
            XmlAttribute att;
            return SetAttribute(parentNode, name, value, out att);
        }

        /// <summary>
        /// The typed overloads write invariant-culture text, so 2.5 is always written as "2.5",
        /// never "2,5".
        /// </summary>
        public static bool SetAttribute(XmlElement parentNode, string name, double value, out XmlAttribute attNew)
        {
            return SetAttribute(parentNode, name, value.ToString(CultureInfo.InvariantCulture), out attNew);
        }

        public static bool SetAttribute(XmlElement parentNode, string name, int value, out XmlAttribute attNew)
        {
            return SetAttribute(parentNode, name, value.ToString(CultureInfo.InvariantCulture), out attNew);
        }

        /// <summary>
        /// bool.ToString gives "True" or "False"; lowering gives "true" or "false", which the bool
        /// reader accepts.
        /// </summary>
        public static bool SetAttribute(XmlElement parentNode, string name, bool value, out XmlAttribute attNew)
        {
            return SetAttribute(parentNode, name, value.ToString(CultureInfo.InvariantCulture).ToLower(), out attNew);
        }

        /// <summary>
        /// Any style other than Dash, DashDot or Dot, including Solid, is written as "solid".
        /// </summary>
        public static bool SetAttribute(XmlElement parentNode, string name, CircLineStyle style, out XmlAttribute attNew)
        {
            string attString;
            switch (style)
            {
                case CircLineStyle.Dash: attString = XmlTags.dash; break;
                case CircLineStyle.DashDot: attString = XmlTags.dashdot; break;
                case CircLineStyle.Dot: attString = XmlTags.dot; break;
                default: attString = XmlTags.solid; break;
            }
            return SetAttribute(parentNode, name, attString, out attNew);
        }

        public static bool SetAttribute(XmlElement parentNode, string name, Color color, out XmlAttribute attNew)
        {
            // Each channel is written as two upper-case hex digits in A, R, G, B order, e.g.
            // A=255, R=16, G=32, B=48 gives "#FF102030".
            string value = string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
            return SetAttribute(parentNode, name, value, out attNew);
        }
        #endregion

        #region ChildNode

        /// <summary>
        /// These mirror the overloads above for callers that do not need the attribute node.
        /// </summary>
        public static bool SetAttribute(XmlElement parentNode, string name, double value)
        {
            return SetAttribute(parentNode, name, value.ToString(CultureInfo.InvariantCulture));
        }

        public static bool SetAttribute(XmlElement parentNode, string name, int value)
        {
            return SetAttribute(parentNode, name, value.ToString(CultureInfo.InvariantCulture));
        }

        public static bool SetAttribute(XmlElement parentNode, string name, bool value)
        {
            return SetAttribute(parentNode, name, value.ToString(CultureInfo.InvariantCulture).ToLower());
        }

        public static bool SetAttribute(XmlElement parentNode, string name, CircLineStyle style)
        {
            string attString;
            switch (style)
            {
                case CircLineStyle.Dash: attString = XmlTags.dash; break;
                case CircLineStyle.DashDot: attString = XmlTags.dashdot; break;
                case CircLineStyle.Dot: attString = XmlTags.dot; break;
                default: attString = XmlTags.solid; break;
            }
            return SetAttribute(parentNode, name, attString);
        }

        public static bool SetAttribute(XmlElement parentNode, string name, Color color)
        {
            string value = string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
            return SetAttribute(parentNode, name, value);
        }


        #endregion

        #region XmlNode
        /// <summary>
        /// Creates a detached attribute; the caller must append it to an element.
        /// </summary>
        public static XmlAttribute CreateAttribute(XmlDocument doc, string name, string value)
        {
            if (doc == null)
            {
                return null;
            }
            XmlAttribute att = doc.CreateAttribute(name);
            // A failure while setting the value is ignored, and the attribute is still returned.
            try
            {
                att.Value = value;
            }
            catch (Exception)
            { }
            return att;
        }
        public static XmlAttribute CreateAttribute(XmlDocument doc, string name, double value)
        {
            return CreateAttribute(doc, name, value.ToString(CultureInfo.InvariantCulture));
        }
        public static XmlAttribute CreateAttribute(XmlDocument doc, string name, int value)
        {
            return CreateAttribute(doc, name, value.ToString(CultureInfo.InvariantCulture));
        }
        public static XmlAttribute CreateAttribute(XmlDocument doc, string name, bool value)
        {
            return CreateAttribute(doc, name, value.ToString(CultureInfo.InvariantCulture).ToLower());
        }
        public static XmlAttribute CreateAttribute(XmlDocument doc, string name, CircLineStyle style)
        {
            string attString;
            switch (style)
            {
                case CircLineStyle.Dash: attString = XmlTags.dash; break;
                case CircLineStyle.DashDot: attString = XmlTags.dashdot; break;
                case CircLineStyle.Dot: attString = XmlTags.dot; break;
                default: attString = XmlTags.solid; break;
            }
            return CreateAttribute(doc, name, attString);
        }
        public static XmlAttribute CreateAttribute(XmlDocument doc, string name, Color color)
        {
            string value = string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
            return CreateAttribute(doc, name, value);
        }
        #endregion

        /// <summary>
        /// A null node makes node.Attributes throw; the catch turns that, like a missing attribute,
        /// into empty text.
        /// </summary>
        public static string GetAttribute(XmlNode node, string attribute)
        {
            // A missing attribute and an attribute with an empty value both give "", so callers
            // cannot tell them apart.
            try
            {
                if (node.Attributes != null)
                {
                    XmlAttribute att = node.Attributes[attribute];
                    if (att != null)
                    {
                        return att.Value;
                    }
                }
            }
            catch (Exception)
            {
                return "";
            }

            return "";
        }
        /// <summary>
        /// Returns false and leaves value at 0 when the node, the attribute or a parsable number is
        /// missing.
        /// </summary>
        public static bool GetAttribute(XmlNode node, string attribute, out double value)
        {
            value = 0;
            try
            {
                if (node.Attributes != null)
                {
                    XmlAttribute att = node.Attributes[attribute];
                    if (att != null)
                    {
                        // NumberStyles.Number allows a sign, a decimal point and thousands
                        // separators, but no exponent.
                        if (double.TryParse(att.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out var tmpValue))
                        {
                            value = tmpValue;
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }
        /// <summary>
        /// Same contract as the double reader, with 0 as the fallback.
        /// </summary>
        public static bool GetAttribute(XmlNode node, string attribute, out int value)
        {
            value = 0;
            try
            {
                if (node.Attributes != null)
                {
                    XmlAttribute att = node.Attributes[attribute];
                    if (att != null)
                    {
                        // With NumberStyles.Number, "1,000" parses as 1000.
                        if (int.TryParse(att.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out var tmpValue))
                        {
                            value = tmpValue;
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }
        /// <summary>
        /// Same contract as the other readers, with false as the fallback.
        /// </summary>
        public static bool GetAttribute(XmlNode node, string attribute, out bool value)
        {
            value = false;
            try
            {
                if (node.Attributes != null)
                {
                    XmlAttribute att = node.Attributes[attribute];
                    if (att != null)
                    {
                        // bool.TryParse ignores case, so "true", "True" and "TRUE" all parse.
                        if (bool.TryParse(att.Value, out var tmpValue))
                        {
                            value = tmpValue;
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }
        /// <summary>
        /// Matches the stored text to the tag words, ignoring case, so "DASH" reads as Dash.
        /// </summary>
        public static bool GetAttribute(XmlNode node, string attribute, out CircLineStyle style)
        {
            style = CircLineStyle.Solid;
            try
            {
                if (node.Attributes != null)
                {
                    XmlAttribute att = node.Attributes[attribute];
                    if (att != null)
                    {
                        if (att.Value.Equals(XmlTags.solid, StringComparison.InvariantCultureIgnoreCase))
                        {
                            style = CircLineStyle.Solid;
                        }
                        if (att.Value.Equals(XmlTags.dash, StringComparison.InvariantCultureIgnoreCase))
                        {
                            style = CircLineStyle.Dash;
                        }
                        if (att.Value.Equals(XmlTags.dot, StringComparison.InvariantCultureIgnoreCase))
                        {
                            style = CircLineStyle.Dot;
                        }
                        if (att.Value.Equals(XmlTags.dashdot, StringComparison.InvariantCultureIgnoreCase))
                        {
                            style = CircLineStyle.DashDot;
                        }
                        // Returns true once the attribute exists, even when its text matches no
                        // tag word; style then stays Solid.
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }
        /// <summary>
        /// Returns false with Color.Black when the attribute is missing or its text is not a hex
        /// number.
        /// </summary>
        public static bool GetAttribute(XmlNode node, string attribute, out Color color)
        {
            color = Color.Black;
            try
            {
                if (node.Attributes != null)
                {
                    XmlAttribute att = node.Attributes[attribute];
                    if (att != null)
                    {
                        // After removing "#", the text is read as one 32-bit ARGB value:
                        // "#FF102030" gives A=255, R=16, G=32, B=48, while six digits such as
                        // "#102030" give alpha 0.
                        Color tmpColor = Color.FromArgb(int.Parse(att.Value.Replace("#", ""), NumberStyles.HexNumber));
                        color = tmpColor;
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }


        #endregion
    }
}
