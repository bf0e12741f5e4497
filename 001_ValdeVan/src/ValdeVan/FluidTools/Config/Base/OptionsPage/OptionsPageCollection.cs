using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ValdeVan.Common;
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Config.Base.Options;

namespace ValdeVan.FluidTools.Config.Base.OptionsPage
{
    /// <summary>
    /// A collection of <see cref="ValdeVan.FluidTools.Config.Base.OptionsPage"/> objects.
    /// This collection has a simple tree structure consisting of an internal root node <see cref="OptionsPage.Empty"/> which has the hierarchical data being held.
    /// </summary>
    public class OptionsPageCollection : IEnumerable<ISimpleTreeNode<OptionsDataMixin>>
    {
        /// <summary>
        /// The root holds the shared Empty page, which is a sentinel and not a real page. Real
        /// pages are its children.
        /// </summary>
        private ISimpleTreeNode<OptionsDataMixin> _rootNode = new SimpleTreeNode<OptionsDataMixin>(OptionsPage.Empty);

        /// <summary>
        /// Returns <see langword="true"/> if there are no <see cref="ValdeVan.FluidTools.Config.Base.OptionsPage"/> objects in the collection or
        /// <see langword="false"/> if there are.
        /// </summary>
        public bool IsEmpty
        {
            // Only direct children are checked, so subpages alone do not make the collection
            // non-empty.
            get { return _rootNode == null || _rootNode.Children.Count == 0; }
        }

        /// <summary>
        /// Returns the root node of the tree.
        /// </summary>
        public ISimpleTreeNode<OptionsDataMixin> RootNode
        {
            get { return _rootNode; }
        }

        /// <summary>
        /// Gets the number of top-level pages, visible or not.
        /// </summary>
        public int Count
        {
            get { return _rootNode == null ? 0 : _rootNode.Children.Count; }
        }


        /// <summary>
        /// Gets the number of visible Tabs.
        /// </summary>
        public int NumberOfVisibleTabs
        {
            get
            {
                int retVal = 0;

                // Only top-level pages count as tabs. Visible subpages are not counted.
                foreach (ISimpleTreeNode<OptionsDataMixin> child in _rootNode.Children)
                {
                    if ((child.Data != null) && (child.Data.Visible))
                    {
                        retVal++;
                    }
                }

                return retVal;
            }
        }

        /// <summary>
        /// Creates an <see cref="OptionsPageCollection"/>, reads it's definition from the specified file
        /// and returns the <see cref="OptionsPageCollection"/> that represents the data.
        /// </summary>
        /// <param name="fileName">The OptionsPage definition file which must exist</param>
        /// <returns>Returns a <see cref="OptionsPageCollection"/> that contains the data
        /// or <see langword="null"/> if the file doesn't exist or is invalid or if the service itself is broken</returns>
        public static OptionsPageCollection ReadFromFile(string fileName)
        {
            try
            {
                OptionsPageCollection optionPages = new OptionsPageCollection();

                // A null or empty file name gives an empty collection, not null.
                if (!string.IsNullOrEmpty(fileName))
                {
                    using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        // The result of Load is ignored. A partly loaded collection is returned
                        // even when a page failed to load.
                        optionPages.Load(stream);
                    }
                }

                return optionPages;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Creates an <see cref="OptionsPageCollection"/> from the specified stream <paramref name="stream"/>.
        /// </summary>
        /// <param name="stream">The stream which must exist</param>
        /// <returns>Returns an <see cref="OptionsPageCollection"/>
        /// or <see langword="null"/> if the stream is invalid or if the service is broken</returns>
        public static OptionsPageCollection ReadFromStream(Stream stream)
        {
            try
            {
                OptionsPageCollection optionPages = new OptionsPageCollection();

                if (stream != null)
                {
                    optionPages.Load(stream);
                }

                return optionPages;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Inits the options page collection
        /// </summary>
        public OptionsPageCollection()
        {
        }

        /// <summary>
        /// Adds a new <see cref="ValdeVan.FluidTools.Config.Base.OptionsPage"/> to the collection.
        /// If there is a invalid prerequisite (e.g. the <see cref="ValdeVan.FluidTools.Config.Base.OptionsPage"/> is null), then null is returned.
        /// </summary>
        /// <param name="page">The options page to add. This argument must be valid. Otherwise null is returned.</param>
        /// <returns>Returns an <see cref="ISimpleTreeNode"/> if the options page could be added, or null otherwise</returns>
        public ISimpleTreeNode<OptionsDataMixin> Add(OptionsDataMixin page)
        {
            if ((page != null) && (this.RootNode != null))
            {
                // The page is always added at top level, directly under the root.
                return this.RootNode.AddChild(page);
            }

            return null;
        }

        /// <summary>
        /// Allows access to a <see cref="ISimpleTreeNode"/> from the index on (with a specified ident <paramref name="ident"/>).
        /// If <see cref="OptionsPage"/> could not be found, <see cref="OptionsPage.Empty"/> is returned, that means: is Data.Ident for the return
        /// value is empty.
        /// Modifications made to these <see cref="OptionsPage"/> will automatically affect the internal <see cref="ISimpleTreeNode"/> representation.
        /// </summary>
        /// <param name="ident">The options page identifier to search for.</param>
        public ISimpleTreeNode<OptionsDataMixin> this[string ident]
        {
            get
            {
                // argument checks
                if (string.IsNullOrEmpty(ident))
                {
                    // A fresh node wrapping Empty is returned, so callers can always read Data
                    // without a null check.
                    return new SimpleTreeNode<OptionsDataMixin>(OptionsPage.Empty);
                }

                // find page
                try
                {
                    // This enumerates only visible pages, so a hidden page is never found by its
                    // identifier.
                    foreach (ISimpleTreeNode<OptionsDataMixin> node in this)
                    {
                        if (node.Data != null)
                        {
                            // The match is case-sensitive here, while SetVisibilityFor ignores
                            // case.
                            if (string.Equals(ident, node.Data.Ident, StringComparison.Ordinal))
                            {
                                return node;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                // return empty options page on error
                return new SimpleTreeNode<OptionsDataMixin>(OptionsPage.Empty);
            }
        }

        /// <summary>
        /// Finds the first options page that is associated with the option <paramref name="option"/> specified and
        /// returns the respective node from the <see cref="OptionsPageCollection"/> for that specific <see cref="OptionsPage"/>.
        /// </summary>
        /// <param name="option">The option object for which you want the associated options page</param>
        /// <returns>Returns the first matching node containing an associted options page - or a node holding <see cref="OptionsPage.Empty"/> if nothing could be found</returns>
        public ISimpleTreeNode<OptionsDataMixin> FindFirstPageWith(IOption option)
        {
            // argument checks
            if ((option == null) || (string.IsNullOrEmpty(option.Ident)))
            {
                return new SimpleTreeNode<OptionsDataMixin>(OptionsPage.Empty);
            }

            // find page
            try
            {
                foreach (ISimpleTreeNode<OptionsDataMixin> node in this)
                {
                    if (node.Data != null)
                    {
                        // Contains searches only the subtree of the page's node, so each search
                        // covers only that page.
                        if (OptionsPageInfo.Contains(node.Data.XmlNode, option.Ident))
                        {
                            return node;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // return empty options page on error
            return new SimpleTreeNode<OptionsDataMixin>(OptionsPage.Empty);
        }

        /// <summary>
        /// This method allows the class to be enumerated.
        /// </summary>
        /// <returns>Returns the enumerated <see cref="ValdeVan.FluidTools.Config.Base.OptionsPage"/> object of the collection</returns>
        public IEnumerator<ISimpleTreeNode<OptionsDataMixin>> GetEnumerator()
        {
            if (this.IsEmpty)
            {
                yield break;
            }

            foreach (ISimpleTreeNode<OptionsDataMixin> node in _rootNode)
            {
                // The root sentinel and invisible pages are skipped. Whether this walk includes
                // subpages depends on how the root node enumerates.
                if ((node.IsRoot == false) && (node.Data != null) && (node.Data.Visible))
                {
                    yield return node;
                }
            }
        }

        /// <summary>
        /// In addition to the strongly typed enumeration method returning <see cref="IEnumerator{ISimpleTreeNode}"/>, we also need to return an
        /// <see cref="System.Collections.IEnumerator"/> in case someone needs or wants to use this for non-generic enumerators.
        /// </summary>
        /// <returns>Returns the enumerated <see cref="ValdeVan.FluidTools.Config.Base.OptionsPage"/> object of the collection</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Change visibility of a specific <see cref="ValdeVan.FluidTools.Config.Base.OptionsPage"/>
        /// </summary>
        /// <param name="pageIdent">Identifier of the page to update</param>
        /// <param name="visible">Visibility condition</param>
        public void SetVisibilityFor(string pageIdent, bool visible)
        {
            try
            {
                // Every matching node is updated, and the search is case-insensitive.
                foreach (ISimpleTreeNode<OptionsDataMixin> node in _rootNode)
                {
                    if (node.Data != null)
                    {
                        if (string.Equals(node.Data.Ident, pageIdent, StringComparison.OrdinalIgnoreCase))
                        {
                            node.Data.Visible = visible;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A page becomes visible when at least one option it references, other than those starting
        /// with "Internal", is visible or is a ConfigOption. Pages with no such option become
        /// hidden. Pages without an XML definition keep their current state.
        /// </summary>
        public void UpdatePageVisibilityBasedOn(OptionsCollection options)
        {
            if (options == null)
            {
                return;
            }

            try
            {
                foreach (ISimpleTreeNode<OptionsDataMixin> node in _rootNode)
                {
                    if ((node.Data != null) && (node.Data.XmlNode != null))
                    {
                        bool visible = false;

                        // Only option references in rows and groups, directly on the page or under
                        // page-body, are counted. References in headers and footers are ignored.
                        string searchXPath = "./row//*[@option] | ./group//*[@option] | ./page-body/row//*[@option] | ./page-body/group//*[@option]";

                        foreach (System.Xml.XmlNode xmlNode in node.Data.XmlNode.SelectNodes(searchXPath))
                        {
                            string optionIdent = xmlNode.GetAttributeAsString("option", string.Empty);
                            if (optionIdent != null && optionIdent.StartsWith("Internal"))
                            {
                                continue;
                            }

                            IOption option = options[optionIdent];
                            // The loop assumes the options collection returns an object for every
                            // identifier. Any exception stops the whole update at that point.
                            if (option.Visible || option is ConfigOption)
                            {
                                visible = true;
                                break;
                            }
                        }

                        node.Data.Visible = visible;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #region private methods

        /// <summary>
        /// Load the options page definition
        /// </summary>
        /// <param name="stream">The stream which contains the options page definition</param>
        /// <returns>Returns <see langword="true"/> if it worked, otherwise <see langword="false"/></returns>
        private bool Load(Stream stream)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                bool emptyDocument;
                // Load with an out parameter is an extension from the project's own library.
                if (xmlDoc.Load(stream, out emptyDocument) == false)
                {
                    return false;
                }

                // get styles defined in section
                string sectionXPath = "//" + XmlTags.Section + "[@" + XmlTags.Type + "='" + XmlTags.OptionDialogType + "']/" + XmlTags.Styles;
                XmlNode stylesXmlNode = xmlDoc.SelectSingleNode(sectionXPath); // search for: //section[@type='option-dialog']/styles

                // find all options pages
                string searchXPath = "//" + XmlTags.Section + "[@" + XmlTags.Type + "='" + XmlTags.OptionDialogType + "']/" + XmlTags.Page;

                foreach (XmlNode pageXmlNode in xmlDoc.SelectNodes(searchXPath))   // search for: //section[@type='option-dialog']/page
                {
                    // The first page that fails to load ends the load. Pages added before it stay
                    // in the collection.
                    if (!this.CreateAndAppendPageFromXmlDefinition(this.RootNode, pageXmlNode, stylesXmlNode))
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Create an <see cref="ISimpleTreeNode"/> containing an <see cref="ValdeVan.FluidTools.Config.Base.OptionsPage"/> from the <see cref="XmlNode"/> and appends it to the specified <paramref name="parentNode"/>.
        /// </summary>
        /// <param name="parentNode">The parent node to which to append the new <see cref="OptionsPage"/></param>
        /// <param name="xmlNode">The XML representation of the <see cref="OptionsPage"/></param>
        /// <param name="stylesNode">The XML representation of the styles</param>
        /// <returns>Returns <see langword="true"/> if it worked, otherwise <see langword="false"/></returns>
        private bool CreateAndAppendPageFromXmlDefinition(ISimpleTreeNode<OptionsDataMixin> parentNode, XmlNode xmlNode, XmlNode stylesNode)
        {
            // argument checks
            if (xmlNode == null) return false;

            try
            {
                string ident = xmlNode.GetAttributeAsString(XmlTags.Ident, string.Empty);
                if (string.IsNullOrEmpty(ident))
                {
                    return false;
                }

                OptionsPage optionsPage = new OptionsPage(ident);
                optionsPage.DisplayName = xmlNode.GetAttributeAsString(XmlTags.DisplayName, string.Empty);
                optionsPage.HelpLinkRef = xmlNode.GetAttributeAsString(XmlTags.HelpLinkRef, string.Empty);

                // A shallow clone copies the element and its attributes without children. Children
                // are added below, apart from subpages, so the page's XML does not contain its
                // subpages.
                optionsPage.XmlNode = xmlNode.CloneNode(false);

                if (stylesNode != null)
                {
                    // Each page gets its own copy of the shared styles, so style lookups work on
                    // the page's XML alone.
                    optionsPage.XmlNode.AppendChild(stylesNode.CloneNode(true));
                }

                // The page is added before its subpages are parsed. If a subpage then fails, the
                // parent stays in the tree.
                ISimpleTreeNode<OptionsDataMixin> node = parentNode.AddChild(optionsPage);

                // examine any subpages
                foreach (XmlNode subChild in xmlNode.ChildNodes)
                {
                    if (subChild.LocalName == XmlTags.Page)
                    {
                        if (!this.CreateAndAppendPageFromXmlDefinition(node, subChild, stylesNode))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        optionsPage.XmlNode.AppendChild(subChild.CloneNode(true));
                    }
                }

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        #endregion

        #region Xml readonly constants

        protected static class XmlTags
        {
            public static string Section = "section";
            public static string Type = "type";
            public static string OptionDialogType = "option-dialog";
            public static string Version = "version";
            public static string View = "view";

            public static string Page = "page";
            public static string Styles = "styles";

            public static string Ident = "ident";
            public static string DisplayName = "display-name";
            public static string HelpLinkRef = "help-link-ref";

            public static string Option = "option";
            public static string Group = "group";
            public static string Row = "row";
        }

        #endregion
    }
}
