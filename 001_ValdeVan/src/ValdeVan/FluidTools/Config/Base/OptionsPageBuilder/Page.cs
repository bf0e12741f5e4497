/*
 * Builds one options page definition and turns it into the XML that OptionsPageCollection reads
 * back. A Page holds its ident, display name, help reference and column count, a list of styles,
 * lazily created header, body and footer groups, an optional visibility mapping and child pages.
 * WriteTo emits a page element with those attributes, then a styles block, then the header, body,
 * footer and option-mapping. When asked, it also emits the sub-pages nested inside it.
 * CreateXmlNode runs that writer into memory and loads the result into an XmlDocument, so callers
 * get an XmlNode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder
{
    public class Page
    {
        #region XML tags used by this class

        protected static class XmlTags
        {
            public static string Page = "page";

            public static string Ident = "ident";
            public static string DisplayName = "display-name";
            public static string HelpLinkRef = "help-link-ref";
            public static string Columns = "columns";

            public static string Styles = "styles";
            public static string Style = "style";
            public static string OptionMapping = "option-mapping";
            public static string Option = "option";
            public static string Visible = "visible";
        }
        #endregion

        /// <summary>
        /// A page can have sub-pages, which is what sets the _parentPage variable.
        /// </summary>
        private Page _parentPage = null;
        /// <summary>
        /// Always at least 1, because the Columns setter clamps it.
        /// </summary>
        private int _columns;

        public string Ident { get; protected set; }
        public string DisplayName { get; set; }
        public string HelpLinkRef { get; set; }

        /// <summary>
        /// HelpLinkRef under the names the property pages set it by (the help chapter of the page,
        /// e.g. "dialog-cable-props").
        /// </summary>
        public string Placeholder { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        /// <summary>
        /// All these names read and write the same HelpLinkRef, so setting any one of them
        /// overwrites the value seen through all the others and written as help-link-ref.
        /// </summary>
        public string PartIdentifier { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        public string Image { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        public string Details { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        public string HelpChapter { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        public string _translatePrefix { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        public string DialogIdent { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        public string IconIdent { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        public string Path { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        public string ScrollViewIdent { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        public string Name { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        public int Columns
        {
            get
            {
                return _columns;
            }
            set 
            { 
                // Values of 1 or less are clamped to 1. For example, 0 and -3 both store 1, while
                // 3 stores 3.
                if (value > 1)
                    _columns = value;
                else
                    _columns = 1;
            }
        }

        private PageHeader _pageHeader;
        public PageHeader Header
        {
            // Created on first read. Only a header that was read or assigned gets written, and
            // assigning null removes it from the output.
            get { return _pageHeader ?? (_pageHeader = new PageHeader()); }
            set { _pageHeader = value; }
        }

        private PageBody _pageBody;
        public PageBody Body
        {
            // Same lazy rule as the header. Touching Body once is enough for a page-body element
            // to be emitted.
            get { return _pageBody ?? (_pageBody = new PageBody()); }
            set { _pageBody = value; }
        }

        private PageFooter _pageFooter;
        public PageFooter Footer
        {
            // Same lazy rule as the header and body, written after them.
            get { return _pageFooter ?? (_pageFooter = new PageFooter()); }
            set { _pageFooter = value; }
        }

        /// <summary>
        /// Styles are written in insertion order, and duplicate idents are not rejected.
        /// </summary>
        private List<Style> _styles = new List<Style>();
        /// <summary>
        /// Written only when WriteTo is called with withSubPages set.
        /// </summary>
        private List<Page> _subPages = new List<Page>();
        /// <summary>
        /// Null by default. Each pair becomes an option element with ident set to the key and
        /// visible set to the value. OptionsPageInfo.CollectOptionMappingForVisibleProperty only
        /// picks up entries whose visible value is neither 'true' nor 'false'.
        /// </summary>
        public List<KeyValuePair<string, string>> VisibilityParameterMapping;

        public Page(string ident)
        {
            Ident = ident;
            // A new page starts with four columns.
            Columns = 4;
        }

        public Page AddSubPage(string ident)
        {
            // A null or empty ident gives null and adds nothing.
            if (string.IsNullOrEmpty(ident)) return null;

            try
            {
                Page page = new Page(ident);
                _subPages.Add(page);
                // Records the parent so that AddSubPage(Page) can detect cycles later.
                page._parentPage = this;

                return page;
            }
            catch (Exception)
            {
            }

            return null;
        }

        public bool AddSubPage(Page page)
        {
            if (page == null) return false;
            // The walk below starts at this page's parent and never compares this page to itself,
            // so self-insertion is rejected here instead.
            if (page == this) return false; // not allowed to add to itself, as this would crash in the next statement :-(

            // ensure that no self-referencing _parentPage trees are being build
            Page test = this;
            // Walks up the parent chain. If the page to add is already an ancestor of this one, it
            // is refused. For example, with B a sub-page of A, B.AddSubPage(A) finds A as B's
            // parent and returns false.
            do
            {
                test = test._parentPage;
                if (test == page)
                {
                    return false;
                }
            }
            while (test != null);

            try
            {
                _subPages.Add(page);
                page._parentPage = this;
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public Style AddStyle(string ident)
        {
            // A null or empty ident gives null and adds nothing.
            if (string.IsNullOrEmpty(ident)) return null;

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

        public bool AddStyle(Style style)
        {
            if (style == null) return false;
            // A style without an ident is refused.
            if (string.IsNullOrEmpty(style.Ident)) return false;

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

        public XmlNode CreateXmlNode(bool withSubPages = false)
        {
            try
            {
                // Fragment conformance lets the writer produce an element without a document-level
                // declaration.
                var readerWriterSettings = new XmlWriterSettings() { ConformanceLevel = ConformanceLevel.Fragment };
                XmlDocument doc = new XmlDocument();
                using (MemoryStream stream = new MemoryStream())
                {
                    using (XmlWriter writer = XmlWriter.Create(stream, readerWriterSettings))
                    {
                        // Passing false writes only this page, with no sub-pages.
                        WriteTo(writer, withSubPages);
                        writer.Flush();
                        // Flushing and closing first makes sure every byte is in the stream before
                        // it is rewound and parsed. By default an XmlWriter does not close its
                        // output stream, so the MemoryStream stays readable.
                        writer.Close();

                        // reset
                        stream.Seek(0, SeekOrigin.Begin);

                        // Parses the single page element back in, and it becomes DocumentElement.
                        doc.Load(stream);
                    }
                }

                return doc.DocumentElement;
            }
            catch (Exception)
            {
            }

            // Any writer or parse failure ends here and gives null.
            return null;
        }

        internal void WriteTo(XmlWriter writer, bool withSubPages)
        {
            if (writer == null) return;

            // All attributes are written before any child element, since the XmlWriter only
            // accepts attributes while the start tag is open.
            writer.WriteStartElement(XmlTags.Page);
            writer.WriteAttributeString(XmlTags.Ident, Ident);
            if (!string.IsNullOrEmpty(DisplayName))
            {
                writer.WriteAttributeString(XmlTags.DisplayName, DisplayName);
            }

            if (!string.IsNullOrEmpty(HelpLinkRef))
            {
                writer.WriteAttributeString(XmlTags.HelpLinkRef, HelpLinkRef);
            }

            // Written with the invariant culture, so the number never picks up culture-specific
            // formatting.
            writer.WriteAttributeString(XmlTags.Columns, Columns.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if ((_styles != null) && (_styles.Count > 0))
            {
                // Each style is wrapped in its own style element, and "ident" is the name passed
                // to the style's own writer. OptionsPageCollection copies this block like any
                // other non-page child.
                writer.WriteStartElement(XmlTags.Styles);

                foreach (Style style in _styles)
                {
                    writer.WriteStartElement(XmlTags.Style);
                    style.WriteTo(writer, XmlTags.Ident);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            // Child order is header, body, footer, option-mapping, and then sub-pages.
            WriteElementsTo(writer, withSubPages);

            writer.WriteEndElement();
        }

        internal void WriteElementsTo(XmlWriter writer, bool withSubPages)
        {
            if (writer == null) return;

            // Null only when the part was never read, or was set to null.
            if (_pageHeader != null)
            {
                _pageHeader.WriteTo(writer);
            }

            if (_pageBody != null)
            {
                _pageBody.WriteTo(writer);
            }

            if (_pageFooter != null)
            {
                _pageFooter.WriteTo(writer);
            }

            if ((VisibilityParameterMapping != null) && (VisibilityParameterMapping.Count > 0))
            {
                writer.WriteStartElement(XmlTags.OptionMapping);

                foreach (KeyValuePair<string, string> value in VisibilityParameterMapping)
                {
                    writer.WriteStartElement(XmlTags.Option);
                    writer.WriteAttributeString(XmlTags.Ident, value.Key);
                    writer.WriteAttributeString(XmlTags.Visible, value.Value);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            // Sub-pages are nested inside this page element and passed the same flag, so the whole
            // subtree is written. OptionsPageCollection rebuilds this nesting by recursing into
            // child page elements.
            if (withSubPages)
            {
                foreach (Page subPage in _subPages)
                {
                    // Each sub-page writes its own full page element, including its attributes and
                    // styles.
                    subPage.WriteTo(writer, withSubPages);
                }
            }
        }
    }
}
