using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;

namespace ValdeVan.FluidTools.Config.Base.OptionsPage
{
    /// <summary>
    /// This class represents a basic options page.
    /// </summary>
    public class OptionsPage : OptionsDataMixin, IOptionsDataGridCellEvents, IOptionsPageVisibility
    {
        /// <summary>
        /// The unique identifier of the options page. This is a mandatory parameter.
        /// </summary>
        public string Ident { get; private set; }

        /// <summary>
        /// The display name of the options page.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Identifier for the context help. When there are references available,
        /// a help button appears within the options page header area.
        /// </summary>
        public string HelpLinkRef { get; set; }

        /// <summary>
        /// HelpLinkRef under the name a page sets it by (the icon and help ident of the page).
        /// </summary>
        public string Image { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        public string _f5a33_ { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        // The other names the property pages set it by.
        public string iconIdent { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        public string ScrollViewIdent { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        public string SymbolDetails { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        public string Placeholder { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        protected string _dialogIdent { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        protected string _translatePrefix { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        protected string _Page_Ident { get { return HelpLinkRef; } set { HelpLinkRef = value; } }
        protected string _optionsPagePartIdentifier { get { return HelpLinkRef; } set { HelpLinkRef = value; } }

        /// <summary>
        /// XmlNode (the page definition) under the program's short name.
        /// </summary>
        public System.Xml.XmlNode _f5a47_ { get { return XmlNode; } set { XmlNode = value; } }
        // The other names the property pages keep their definition by.
        public System.Xml.XmlNode Xml { get { return XmlNode; } set { XmlNode = value; } }
        public System.Xml.XmlNode DataConnection { get { return XmlNode; } set { XmlNode = value; } }
        public System.Xml.XmlNode SymbolDetailsXmlNode { get { return XmlNode; } set { XmlNode = value; } }
        protected System.Xml.XmlNode m_xmlCreator { get { return XmlNode; } set { XmlNode = value; } }
        protected System.Xml.XmlNode optionPageXml { get { return XmlNode; } set { XmlNode = value; } }
        protected System.Xml.XmlNode _pageXml { get { return XmlNode; } set { XmlNode = value; } }
        protected System.Xml.XmlNode _Page_Xml { get { return XmlNode; } set { XmlNode = value; } }
        protected System.Xml.XmlNode _optionsXmlRoot { get { return XmlNode; } set { XmlNode = value; } }
        protected System.Xml.XmlNode _optionsPagePartElement { get { return XmlNode; } set { XmlNode = value; } }

        /// <summary>
        /// The XML definition of the options page
        /// </summary>
        public System.Xml.XmlNode XmlNode { get; set; }

        /// <summary>
        /// Determines whether the options page should be visible or not
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Creates a new options page with the specified <paramref name="ident"/>
        /// </summary>
        /// <param name="ident">The unique identifier of the options page</param>
        public OptionsPage(string ident)
        {
            // An identifier is not validated here, so Empty can use null.
            Ident = ident;
            // New pages start visible. Only the collection's visibility methods or callers switch
            // them off.
            Visible = true;
        }

        /// <summary>
        /// The <see cref="OptionsPage"/> class is the basic options page component that can be created from the XML definition.
        /// When you want to modify the visual aspects of an individual options page, you can derive a class from this one and
        /// override particular methods that will trigger upon the specific events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        public virtual void OptionCellCreated(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Handles the option clicked event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        public virtual void OptionClicked(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Override hook that is called after an option value has been changed. The base does
        /// nothing.
        /// </summary>
        public virtual void AfterOptionValueChanged(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Override hook for visibility changes of the page. The base does nothing.
        /// </summary>
        public virtual void BeforeOptionCellRemoved(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
        }

        /// <summary>
        /// The XML definition of the page.
        /// </summary>
        public System.Xml.XmlNode PageDefinition { get { return XmlNode; } }

        public virtual void OptionsPageVisibilityChanged(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Provides a special instance that represents an empty options page.
        /// This can be used by the host application. For instance, when searching an options page for an option identifier,
        /// then this instance would be a representation of an option page in which the option could not be found.
        /// </summary>
        public static readonly OptionsPage Empty = new OptionsPage(null) { Visible = false };
    }
}
