/*
 * Abstract base for the builder elements that write themselves as one XML element. Attributes are
 * kept in a name-to-value dictionary through SetAttribute and GetAttribute, and an optional Style
 * is held alongside them. WriteTo emits, in this order, the start tag, every attribute with a
 * non-empty value, the style, whatever the subclass writes in WriteElements, and then the end tag.
 * Attributes must come before the style and child elements, because an XmlWriter accepts
 * attributes only while the start tag is still open.
 */
using System.Collections.Generic;
using System.Xml;

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder
{
    public abstract class OptionsLayoutBase
    {
        #region XML tags used by this class

        private static class XmlTags
        {
            public static string Style = "style";
        }

        #endregion

        private Style _style;
        public Style Style
        {
            get
            {
                // Creates the Style on first read. The Group constructors assign Style.Ident, so
                // every Group ends up with a non-null style that WriteTo will emit.
                return _style ?? (_style = new Style());
            }
            set
            {
                _style = value;
            }
        }

        /// <summary>
        /// Each attribute name is stored once, and setting it again overwrites the earlier value.
        /// </summary>
        private readonly Dictionary<string, string> _attributes = new Dictionary<string, string>(2);
        private readonly string _xmlElementName;

        protected OptionsLayoutBase(string xmlElementName)
        {
            _xmlElementName = xmlElementName;
        }

        internal void WriteTo(XmlWriter writer)
        {
            if (writer == null) return;
            // With no element name, nothing at all is written, not even the children.
            if (string.IsNullOrEmpty(_xmlElementName)) return;

            // write starting element
            writer.WriteStartElement(_xmlElementName);

            // write attributes
            foreach (KeyValuePair<string, string> kvp in _attributes)
            {
                // Null or empty values are skipped. Setting an attribute to null therefore drops
                // it from the output, which is how Group.RenderAsDialogBox = false removes type.
                if (!string.IsNullOrEmpty(kvp.Value))
                {
                    writer.WriteAttributeString(kvp.Key, kvp.Value);
                }
            }

            // write style
            if (_style != null)
            {
                // Only written when the Style property was read or assigned. "style" is passed as
                // the name for the base class's style output.
                _style.WriteTo(writer, XmlTags.Style);
            }

            // write elements
            WriteElements(writer);

            // write closing element
            writer.WriteEndElement();
        }

        /// <summary>
        /// Hook for children. It runs after the attributes and style and before the end tag, and
        /// Group overrides it to write its rows and sub-groups in insertion order.
        /// </summary>
        internal virtual void WriteElements(XmlWriter writer)
        {
        }

        protected void SetAttribute(string attribute, string value)
        {
            if (!string.IsNullOrEmpty(attribute))
            {
                // Last write wins. A null value is stored but is left out by WriteTo.
                _attributes[attribute] = value;
            }
        }

        protected string GetAttribute(string attribute)
        {
            if (!string.IsNullOrEmpty(attribute))
            {
                string value;
                if (_attributes.TryGetValue(attribute, out value))
                {
                    return value;
                }
            }

            // A missing name, an empty name and a stored null all give null here, so callers
            // cannot tell them apart.
            return null;
        }
    }
}
