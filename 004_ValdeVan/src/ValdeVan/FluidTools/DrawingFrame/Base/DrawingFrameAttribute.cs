/*
 * Holds one named text attribute of a drawing frame and moves it to and from an XML element. The
 * three string properties never hand out null, because each getter turns a null field into "" and
 * each setter stores "" in place of null. Save builds an element from the properties, Load fills
 * them back from such an element, and IsEqualTo compares two instances field by field.
 */
using System;
using System.Xml;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.DrawingFrame.Base
{
    public class DrawingFrameAttribute
    {
        #region Member Usage
        private string m_Ident;
        private string m_Name;
        private string m_Value;
        private bool m_UserDefined;   //Whether this is a user defined attribute
        #endregion //Member Usage

        #region Properties
        public string Ident
        {
            get => m_Ident ?? (m_Ident = "");
            set => m_Ident = (value == null) ? "" : value;
        }

        public string Name
        {
            get => m_Name ?? (m_Name = "");
            set => m_Name = (value == null) ? "" : value;
        }
        
        public string Value
        {
            get => m_Value ?? (m_Value = "");
            set => m_Value = (value == null) ? "" : value;
        }

        public bool UserDefined
        {
            get
            {
                return m_UserDefined;
            }
            set
            {
                m_UserDefined = value;
            }
        }
        #endregion //Properties

        public System.Xml.XmlElement Save(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement(XmlTags.Attribute);

            // If adding an attribute throws, the exception is swallowed and the element comes back
            // with only the attributes added before the failure.
            try
            {
                // An empty ident is left out of the element. Load then reads the missing attribute
                // with the default "", so Ident "" survives a round trip. Name and Value are
                // written even when they are empty.
                if (string.IsNullOrEmpty(Ident) == false)
                {
                    element.AddAttribute(XmlTags.Ident, Ident);
                }
                element.AddAttribute(XmlTags.Name, Name);
                element.AddAttribute(XmlTags.Value, Value);
            }
            catch (Exception)
            {
            }

            return element;
        }

        public bool Load(XmlNode attributeNode)
        {
            try
            {
                // A null node returns false and leaves the properties as they were. A node lacking
                // any of the three attributes still loads and sets that property to "".
                if (attributeNode != null)
                {
                    Ident = attributeNode.GetAttributeAsString(XmlTags.Ident, "");
                    Name = attributeNode.GetAttributeAsString(XmlTags.Name, "");
                    Value = attributeNode.GetAttributeAsString(XmlTags.Value, "");
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        } //Load()

        public bool IsEqualTo(DrawingFrameAttribute other)
        {
            try
            {
                if (other == null)
                    return false;

                if (other == this)
                    return true;

                // The comparisons are ordinal, so "Valve" and "valve" differ. UserDefined must
                // match as well.
                if (string.Equals(Ident, other.Ident, StringComparison.Ordinal) == false)
                    return false;
                if (string.Equals(Name, other.Name, StringComparison.Ordinal) == false)
                    return false;
                if (string.Equals(Value, other.Value, StringComparison.Ordinal) == false)
                    return false;
                if (UserDefined != other.UserDefined)
                    return false;

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        } //IsEqualTo()

        #region static class XmlTags
        /// <summary>
        /// Element and attribute names shared by Save and Load; both must use the same constants
        /// for a round trip to work.
        /// </summary>
        private static class XmlTags
        {
            public const string Attribute = "attribute";
            public const string Ident = "user-ident";
            public const string Name = "name";
            public const string Value = "value";
            public const string UserDefined = "user-defined";
        } //XmlTags
        #endregion //XmlTags
    } // class DrawingFrameAttribute
}
