using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder
{
    /// <summary>
    /// Represents the XML structure of a section in an options-dialog.
    /// </summary>
    /// <remarks>
    /// Each structure can contain a list with styles.
    /// Each structure can contain a list with pages.
    /// </remarks>
    public class XmlBuilder
    {
        /// <summary>
        /// Pages are written in the order they were added. Duplicate idents are not checked.
        /// </summary>
        private List<Page> _pages = new List<Page>();
        /// <summary>
        /// Styles are written in the order they were added, all inside one "styles" element placed
        /// before the pages.
        /// </summary>
        private List<Style> _styles = new List<Style>();

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlBuilder"/> class.
        /// </summary>
        public XmlBuilder()
        {
        }

        #endregion

        #region Control (Add...)

        /// <summary>
        /// Adds a page and returns the newly created element (if successful).
        /// </summary>
        /// <param name="ident">The unique id of the page.</param>
        /// <returns>If successful the page element (if not <c>NULL</c>)</returns>
        public Page AddPage(string ident)
        {
            // A page needs an ident, so a null or empty ident gives null and no page is added.
            if (string.IsNullOrEmpty(ident))
                return null;

            // Any exception is swallowed and reported as a null return.
            try
            {
                Page page = new Page(ident);
                _pages.Add(page);
                return page;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Adds the page to the internal page list.
        /// </summary>
        /// <param name="page">The page to add.</param>
        public void AddPage(Page page)
        {
            // A null page is ignored silently. Unlike the ident overload, nothing tells the caller
            // whether the page was added.
            if (page == null)
                return;

            try
            {
                _pages.Add(page);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds a style and returns the newly created element (if successful).
        /// </summary>
        /// <param name="ident">The unique id of the style.</param>
        /// <returns>If successful the style element (if not <c>NULL</c>)</returns>
        public Style AddStyle(string ident)
        {
            // A style needs an ident, so a null or empty ident gives null and no style is added.
            if (string.IsNullOrEmpty(ident))
                return null;

            try
            {
                Style style = new Style(ident);
                _styles.Add(style);
                return style;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Adds the style to the internal style list.
        /// </summary>
        /// <param name="style">The style to add.</param>
        public bool AddStyle(Style style)
        {
            // A style without an ident is refused with false, the same rule as the ident overload.
            if (style == null || string.IsNullOrEmpty(style.Ident))
                return false;

            try
            {
                _styles.Add(style);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        #endregion

        #region Output

        /// <summary>
        /// Writes the generated XML structure to the stream (and return success).
        /// </summary>
        /// <param name="stream">The stream to write the XML structure to.</param>
        /// <param name="xmlWriterSettings">The settings for the XML writer that will be used to write the XML structure to the stream.</param>
        /// <returns><c>True</c> if successful.</returns>
        public bool WriteToStream(Stream stream, XmlWriterSettings xmlWriterSettings = null)
        {
            // Returns false for a null stream or for any error while writing. Nothing is thrown.
            if (stream == null)
                return false;

            try
            {
                // With null settings the writer uses its defaults. XmlWriter.Create does not close
                // a stream it did not open unless CloseOutput is set, so the stream stays usable
                // after Close.
                XmlWriter writer = XmlWriter.Create(stream, xmlWriterSettings);
                WriteTo(writer);
                // Flush and Close push the buffered output into the stream before success is
                // reported.
                writer.Flush();
                writer.Close();
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Creates an XML representation.
        /// </summary>
        /// <param name="xmlWriterSettings">The settings for the XML writer.</param>
        /// <returns>The XML representation or <c>Null</c> on failure.</returns>
        public string CreateXmlString(XmlWriterSettings xmlWriterSettings = null)
        {
            try
            {
                // The memory stream must still be open after WriteToStream returns, so that it can
                // be rewound and read here.
                using (var stream = new MemoryStream())
                {
                    WriteToStream(stream, xmlWriterSettings);
                    // Rewind so the reader starts at the XML declaration and not at the end of the
                    // written data.
                    stream.Seek(0, SeekOrigin.Begin);
                    // The reader must use the same encoding as the writer. UTF-8 is assumed when
                    // no settings are given.
                    var encoding = System.Text.Encoding.UTF8;
                    if (xmlWriterSettings != null)
                        encoding = xmlWriterSettings.Encoding;
                    // Returns the whole document text. Any failure along the way gives null.
                    using (var reader = new StreamReader(stream, encoding))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// The element order is fixed: root with version, then section with type, then styles, then
        /// the pages. The styles element is written even when no style was added.
        /// </summary>
        internal void WriteTo(XmlWriter writer)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement(XmlTags.Root);
            writer.WriteAttributeString(XmlTags.Version, XmlTags.XmlVersioning);
            writer.WriteStartElement(XmlTags.Section);
            writer.WriteAttributeString(XmlTags.Type, XmlTags.ValueOptionDialogType);
            writer.WriteStartElement(XmlTags.Styles);
            foreach (var style in _styles)
            {
                writer.WriteStartElement(XmlTags.Style);
                // The style's ident goes into the "ident" attribute of its "style" element.
                style.WriteTo(writer, XmlTags.Ident);
                writer.WriteEndElement();
            }

            // Closes the "styles" element only. The section and root stay open so that the pages
            // end up inside them.
            writer.WriteEndElement();
            foreach (var page in _pages)
                page.WriteTo(writer, true);

            // WriteEndDocument closes every element still open, which here means the section and
            // the root.
            writer.WriteEndDocument();
        }

        #endregion

        #region Subclasses

        /// <summary>
        /// Contains some xml elements and attributes only needed inside this class.
        /// </summary>
        protected static class XmlTags
        {
            /// <summary>
            /// Element name for the root node.
            /// </summary>
            public static string Root = "fluidtools-options";

            /// <summary>
            /// Element name for the section node.
            /// </summary>
            public static string Section = "section";

            /// <summary>
            /// Attribute name for the type of the section.
            /// </summary>
            public static string Type = "type";

            /// <summary>
            /// The value of the type attribute for option dialog XML files.
            /// Defines the xml dialog should be used for the options dialog.
            /// </summary>
            public static string ValueOptionDialogType = "option-dialog";

            /// <summary>
            /// Attribute name for the version of the xml file.
            /// </summary>
            public static string Version = "version";

            /// <summary>
            /// The version value for the xml file.
            /// </summary>
            public static string XmlVersioning = "0.2";

            /// <summary>
            /// Element name of the pages.
            /// </summary>
            public static string Page = "page";

            /// <summary>
            /// Element name of the styles.
            /// </summary>
            public static string Styles = "styles";

            /// <summary>
            /// Element name of a style.
            /// </summary>
            public static string Style = "style";

            /// <summary>
            /// Attribute name for the id of the page or style.
            /// </summary>
            public static string Ident = "ident";
        }

        #endregion
    }
}
