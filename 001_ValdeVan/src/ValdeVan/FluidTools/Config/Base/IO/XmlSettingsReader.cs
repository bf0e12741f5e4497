/*
 * Reads application settings from an XML document and writes the values it finds into a collection
 * of option objects, using a visitor. LoadValuesInto picks the source (a stream the caller
 * supplies, or else a file it opens), and Load parses it into the shared m_InputDocument field.
 * Load then checks that the document's creator matches AppName and calls Accept on each option.
 * Accept calls back the Visit overload for that option's type. Each Visit method finds the
 * matching option element with FindValueNode and copies attributes and children into the option.
 * The static template-tree loaders rebuild a tree of template items recursively.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ValdeVan.Common;
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Config.Base.IO;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.Templates;

#endregion

namespace ValdeVan.FluidTools.Config.Base.IO
{
    /// <summary>
    /// Implements one Visit overload per option type, and each is reached through
    /// option.Accept(this). Every Visit returns without touching the option when no document is
    /// loaded or no option element matches its Ident, so the option keeps its current value.
    /// </summary>
    public class XmlSettingsReader : XmlSettingsTags, ISettingsReader, IOptionVisitor,
        IGenericOptionVisitor,
        IOptionVisitor<WindowStateListOption>,
        IOptionVisitor<ComponentLibraryStateListOption>,
        IOptionVisitor<DatabaseStateListOption>,
        IOptionVisitor<TranslationTableStateListOption>,
        IOptionVisitor<StringDictionaryOption>,
        IOptionVisitor<TemplateTreeOption>
    {
        #region Properties

        /// <summary>
        /// When set, only documents whose creator attribute starts with the same first word are
        /// accepted; when null or empty, the creator check is skipped.
        /// </summary>
        public string AppName { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// Read only when m_InputStream is null; a null or empty name means there is no file
        /// source.
        /// </summary>
        protected string m_InputFileName = null;
        /// <summary>
        /// Takes precedence over m_InputFileName, and this class never disposes it.
        /// </summary>
        protected Stream m_InputStream = null;
        /// <summary>
        /// Receives the out value from the XmlDocument.Load overload; nothing else in this class
        /// reads it.
        /// </summary>
        protected bool m_LoadFlag;

        /// <summary>
        /// Set by Load before any Visit runs; the Visit methods and FindValueNode all read it.
        /// </summary>
        protected XmlDocument m_InputDocument = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the two sources; nothing is opened or parsed until LoadValuesInto is called.
        /// </summary>
        protected internal XmlSettingsReader(string fileName, Stream stream)
        {
            m_InputFileName = fileName;
            m_InputStream = stream;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns true after a successful load, and also when neither a stream nor a file name was
        /// given, so "nothing to read" counts as success. Any exception, such as a missing file, is
        /// swallowed and yields false.
        /// </summary>
        public virtual bool LoadValuesInto(OptionsCollection options)
        {
            try
            {
                if (m_InputStream != null)
                {
                    return Load(m_InputStream, options);
                }
                else if (!string.IsNullOrEmpty(m_InputFileName))
                {
                    // Opens the file read-only only for the duration of Load; the using block
                    // closes it even if Load throws.
                    using (FileStream fs = new FileStream(m_InputFileName, FileMode.Open, FileAccess.Read))
                    {
                        return Load(fs, options);
                    }
                }

                return true;
            }
            catch (System.Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Returns false if parsing fails, if the creator check fails, or if anything throws while
        /// the options are visited. Options visited before an exception keep the values they
        /// already received.
        /// </summary>
        protected virtual bool Load(Stream stream, OptionsCollection options)
        {
            try
            {
                m_InputDocument = new XmlDocument();
                // The document is stored in the field before parsing so that the Visit methods,
                // called later from this method, can reach it.
                if (m_InputDocument.Load(stream, out m_LoadFlag) == false)
                {
                    return false;
                }

                string appName = this.AppName;

                if (!string.IsNullOrEmpty(appName))
                {
                    // Only the first space-delimited word is compared. For example, AppName "Foo
                    // Pro 6" becomes "Foo".
                    if (appName.Contains(" "))
                    {
                        appName = appName.Substring(0, appName.IndexOf(" "));
                    }

                    // If the root element has no creator attribute, the default string is used,
                    // and its first word is what gets compared.
                    string creator = m_InputDocument.DocumentElement.GetAttributeAsString(XmlTags.Creator, "FluidDraw Professional");

                    if (creator.Contains(" "))
                    {
                        creator = creator.Substring(0, creator.IndexOf(" "));
                    }

                    // The comparison is ordinal and case-sensitive. For example, the creator "Foo
                    // Lite" is cut to "Foo" and matches the AppName above, but "foo Lite" does
                    // not.
                    if (appName != creator)
                    {
                        return false;
                    }
                }

                foreach (IOption option in options)
                {
                    // Double dispatch: each option calls back the Visit overload that matches its
                    // own type.
                    option.Accept(this);
                }

                return true;
            }
            catch (System.Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Handles every option that has no specialised overload. The element's text and its unit
        /// attribute are both passed to SetNewValue as strings, with the unit first.
        /// </summary>
        public virtual void Visit<T>(GenericOption<T> option)
        {
            if (m_InputDocument == null)
            {
                return;
            }

            XmlNode optionNode = FindValueNode(option);
            if (optionNode == null)
            {
                return;
            }

            bool visible = optionNode.GetAttributeAsBool(XmlTags.Visible, true);
            // A missing visible attribute makes the option visible.
            option.Visible = visible;

            string unit = optionNode.GetAttributeAsString(XmlTags.Unit, string.Empty);
            // Runs only for a non-empty unit attribute. For example, an element with unit "mm" and
            // text "5" causes SetNewValue("mm") and then SetNewValue("5").
            if (!string.IsNullOrEmpty(unit))
            {
                option.SetNewValue(unit);
            }

            string val = optionNode.InnerText;

            // An empty element like <Option/> has no child nodes, so the current value is kept.
            // Text content is a child node, so any non-empty text is passed on.
            if (optionNode.HasChildNodes)
            {
                option.SetNewValue(val);
            }
        }

        /// <summary>
        /// Rebuilds the window list from the option element's children. An existing list is cleared
        /// in place rather than replaced, so holders of the same list instance see the new
        /// contents.
        /// </summary>
        public virtual void Visit(WindowStateListOption option)
        {
            if (m_InputDocument == null)
            {
                return;
            }

            XmlNode optionNode = FindValueNode(option);
            if (optionNode == null)
            {
                return;
            }

            bool visible = optionNode.GetAttributeAsBool(XmlTags.Visible, true);
            option.Visible = visible;

            if (option.Value == null)
            {
                option.Value = new List<WindowState>();
            }
            else
            {
                option.Value.Clear();
            }

            // Each child node yields one entry, whatever its name. Missing coordinates, sizes and
            // scroll values become 0, and a missing zoom becomes 100.
            foreach (XmlNode childNode in optionNode.ChildNodes)
            {
                WindowState windowState = new WindowState();
                windowState.FileName = childNode.GetAttributeAsString(XmlTags.FileName, "");
                windowState.Location = new Point(childNode.GetAttributeAsInt(XmlTags.X, 0), childNode.GetAttributeAsInt(XmlTags.Y, 0));
                windowState.Size = new Size(childNode.GetAttributeAsInt(XmlTags.Width, 0), childNode.GetAttributeAsInt(XmlTags.Height, 0));
                windowState.ScrollPosition = new Point(childNode.GetAttributeAsInt(XmlTags.ScrollX, 0), childNode.GetAttributeAsInt(XmlTags.ScrollY, 0));
                windowState.Minimized = childNode.GetAttributeAsBool(XmlTags.Minimized, false);
                windowState.Maximized = childNode.GetAttributeAsBool(XmlTags.Maximized, false);
                windowState.Zoom = childNode.GetAttributeAsInt(XmlTags.Zoom, 100);
                windowState.ShowIndex = childNode.GetAttributeAsInt(XmlTags.ShowIndex, 0);
                option.Value.Add(windowState);
            }
        }

        /// <summary>
        /// Rebuilds the library list. Each child gives one library state, and that child's own
        /// children can add folder filters.
        /// </summary>
        public virtual void Visit(ComponentLibraryStateListOption option)
        {
            if (m_InputDocument == null)
            {
                return;
            }

            XmlNode optionNode = FindValueNode(option);
            if (optionNode == null)
            {
                return;
            }

            bool visible = optionNode.GetAttributeAsBool(XmlTags.Visible, true);
            option.Visible = visible;

            if (option.Value == null)
            {
                option.Value = new List<ComponentLibraryState>();
            }
            else
            {
                option.Value.Clear();
            }

            foreach (XmlNode childNode in optionNode.ChildNodes)
            {
                ComponentLibraryState libraryState = new ComponentLibraryState();
                libraryState.FileName = childNode.GetAttributeAsString(XmlTags.FileName, "");

                if (childNode.HasChildNodes)
                {
                    foreach (XmlNode folderNode in childNode.ChildNodes)
                    {
                        // Only children whose name equals the folder tag exactly (ordinal,
                        // case-sensitive) count. Folders with empty text are skipped.
                        if (string.Equals(folderNode.Name, XmlTags.Folder, StringComparison.Ordinal))
                        {
                            string val = folderNode.InnerText;
                            if (!string.IsNullOrEmpty(val))
                            {
                                libraryState.Filter.Add(val);
                            }
                        }
                    }
                }

                option.Value.Add(libraryState);
            }
        }

        /// <summary>
        /// Each child gives one database state that carries only its file name attribute.
        /// </summary>
        public virtual void Visit(DatabaseStateListOption option)
        {
            if (m_InputDocument == null)
            {
                return;
            }

            XmlNode optionNode = FindValueNode(option);
            if (optionNode == null)
            {
                return;
            }

            bool visible = optionNode.GetAttributeAsBool(XmlTags.Visible, true);
            option.Visible = visible;

            if (option.Value == null)
            {
                option.Value = new List<DatabaseState>();
            }
            else
            {
                option.Value.Clear();
            }

            foreach (XmlNode childNode in optionNode.ChildNodes)
            {
                DatabaseState databaseState = new DatabaseState();
                databaseState.FileName = childNode.GetAttributeAsString(XmlTags.FileName, "");
                option.Value.Add(databaseState);
            }
        }

        /// <summary>
        /// Works the same way as the database list: one translation-table state per child, holding
        /// only the file name.
        /// </summary>
        public virtual void Visit(TranslationTableStateListOption option)
        {
            if (m_InputDocument == null)
            {
                return;
            }

            XmlNode optionNode = FindValueNode(option);
            if (optionNode == null)
            {
                return;
            }

            bool visible = optionNode.GetAttributeAsBool(XmlTags.Visible, true);
            option.Visible = visible;

            if (option.Value == null)
            {
                option.Value = new List<TranslationTableState>();
            }
            else
            {
                option.Value.Clear();
            }

            foreach (XmlNode childNode in optionNode.ChildNodes)
            {
                TranslationTableState databaseState = new TranslationTableState();
                databaseState.FileName = childNode.GetAttributeAsString(XmlTags.FileName, "");
                option.Value.Add(databaseState);
            }
        }

        /// <summary>
        /// Rebuilds a string dictionary from key and value attributes on the option element's
        /// children, clearing an existing dictionary in place.
        /// </summary>
        public void Visit(StringDictionaryOption option)
        {
            if (m_InputDocument == null)
            {
                return;
            }

            XmlNode optionNode = FindValueNode(option);
            if (optionNode == null)
            {
                return;
            }

            bool visible = optionNode.GetAttributeAsBool(XmlTags.Visible, true);
            option.Visible = visible;

            if (option.Value == null)
            {
                option.Value = new Dictionary<string, string>();
            }
            else
            {
                option.Value.Clear();
            }

            foreach (XmlNode childNode in optionNode.ChildNodes)
            {
                TranslationTableState databaseState = new TranslationTableState();
                string key = childNode.GetAttributeAsString(XmlTags.Key, "");
                string val = childNode.GetAttributeAsString(XmlTags.Value, "");
                // Children with an empty or missing key are ignored. For a duplicate key the first
                // occurrence is kept and later ones are dropped, so Add never throws.
                if (!string.IsNullOrEmpty(key) && !option.Value.ContainsKey(key))
                {
                    option.Value.Add(key, val);
                }
            }
        }

        /// <summary>
        /// Replaces the option's template tree with one parsed from the option element's first
        /// child. The previous tree's item service and root path are carried over onto the new
        /// tree.
        /// </summary>
        public void Visit(TemplateTreeOption option)
        {
            if (m_InputDocument == null)
            {
                return;
            }

            XmlNode optionNode = FindValueNode(option);
            if (optionNode == null)
            {
                return;
            }

            bool visible = optionNode.GetAttributeAsBool(XmlTags.Visible, true);
            option.Visible = visible;

            // Only the first child is parsed. If it is not a virtual root folder, or there is no
            // child at all, LoadTemplateTree returns null and the current tree is left as it is.
            TemplateTree templateTree = XmlSettingsReader.LoadTemplateTree(optionNode.FirstChild);
            if (templateTree != null)
            {
                // The service must be read before option.Value is replaced, because the old tree
                // is the only place it can come from.
                ITemplateItemService itemService = null;
                if (option.Value != null && option.Value.HasItemService)
                {
                    itemService = option.Value.ItemService;
                }

                // A root path already stored in the document wins. The previous path fills in only
                // when the loaded tree has none, which happens when the root path attribute is
                // missing, since its fallback is null.
                if (option.Value != null && option.Value.RootData != null && templateTree.RootData != null && templateTree.RootData.RootPath == null)
                {
                    templateTree.RootData.RootPath = option.Value.RootData.RootPath;
                }

                option.Value = templateTree;
                option.Value.ItemService = itemService;
            }
        }

        /// <summary>
        /// Accepts only a virtual-root-folder element, matched case-insensitively, and returns null
        /// otherwise. A null node or a failure inside the subtree is caught, and that also returns
        /// null rather than a partial tree.
        /// </summary>
        public static TemplateTree LoadTemplateTree(XmlNode xmlNode)
        {
            try
            {
                if (string.Equals(xmlNode.Name, XmlTags.VirtualRootFolder, StringComparison.OrdinalIgnoreCase))
                {
                    string displayName = xmlNode.GetAttributeAsString(XmlTags.DisplayName, "");
                    string rootIdent = xmlNode.GetAttributeAsString(XmlTags.RootIdent, "");
                    string rootPath = xmlNode.GetAttributeAsString(XmlTags.RootPath, null);
                    bool expanded = xmlNode.GetAttributeAsBool(XmlTags.Expanded, false);

                    TemplateTree tree = new TemplateTree(displayName, rootIdent, rootPath);
                    tree.RootData.Expanded = expanded;

                    // Each child is handed to LoadTemplateTreeNode with the tree's root as its
                    // parent, so top-level items hang directly under the root.
                    foreach (XmlNode childNode in xmlNode.ChildNodes)
                    {
                        LoadTemplateTreeNode(childNode, tree.Root);
                    }

                    return tree;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Adds at most one item for xmlTreeNode under parentTreeNode and recurses into directory
        /// and folder children. The three name checks are separate ifs. An element whose name
        /// matches none of them adds nothing, and its whole subtree is skipped.
        /// </summary>
        public static void LoadTemplateTreeNode(XmlNode xmlTreeNode, ISimpleTreeNode<ITemplateItem> parentTreeNode)
        {
            // File and sub-file elements are leaves: their children, if any, are never read.
            if (string.Equals(xmlTreeNode.Name, XmlTags.File, StringComparison.OrdinalIgnoreCase) || string.Equals(xmlTreeNode.Name, XmlTags.SubFile, StringComparison.OrdinalIgnoreCase))
            {
                string filePath = xmlTreeNode.GetAttributeAsString(XmlTags.Path, "");
                string displayName = xmlTreeNode.GetAttributeAsString(XmlTags.DisplayName, "");
                bool available = xmlTreeNode.GetAttributeAsBool(XmlTags.Available, false);
                bool isFixed = xmlTreeNode.GetAttributeAsBool(XmlTags.Fixed, false);
                bool readOnly = xmlTreeNode.GetAttributeAsBool(XmlTags.ReadOnly, false);
                bool hidden = xmlTreeNode.GetAttributeAsBool(XmlTags.Hidden, false);

                // A file element with an empty or missing path is dropped silently.
                if (!string.IsNullOrEmpty(filePath))
                {
                    TemplateFile templateFile;

                    // The sub-file tag picks the subclass; otherwise a plain TemplateFile is
                    // created.
                    if (string.Equals(xmlTreeNode.Name, XmlTags.SubFile, StringComparison.OrdinalIgnoreCase))
                    {
                        templateFile = new TemplateSubFile(filePath);
                    }
                    else
                    {
                        templateFile = new TemplateFile(filePath);
                    }

                    templateFile.DisplayName = displayName;
                    templateFile.Available = available;
                    templateFile.ReadOnly = readOnly;
                    templateFile.Fixed = isFixed;
                    templateFile.Hidden = hidden;

                    parentTreeNode.AddChild(templateFile);
                }
            }
            
            // Five tags map to directory-like items. The exact subclass is chosen in the chain
            // below, and the plain directory tag falls through to the base TemplateDirectory.
            if (string.Equals(xmlTreeNode.Name, XmlTags.Directory, StringComparison.OrdinalIgnoreCase) || 
                string.Equals(xmlTreeNode.Name, XmlTags.InstDirectory, StringComparison.OrdinalIgnoreCase)  || 
                string.Equals(xmlTreeNode.Name, XmlTags.UserDirectory, StringComparison.OrdinalIgnoreCase) || string.Equals(xmlTreeNode.Name, XmlTags.Project, StringComparison.OrdinalIgnoreCase) || string.Equals(xmlTreeNode.Name, XmlTags.SubDirectory, StringComparison.OrdinalIgnoreCase))
            {
                string filePath = xmlTreeNode.GetAttributeAsString(XmlTags.Path, "");
                string searchPattern = xmlTreeNode.GetAttributeAsString(XmlTags.SearchPattern, "");
                bool recursive = xmlTreeNode.GetAttributeAsBool(XmlTags.Recursive, false);
                string displayName = xmlTreeNode.GetAttributeAsString(XmlTags.DisplayName, "");
                bool expanded = xmlTreeNode.GetAttributeAsBool(XmlTags.Expanded, false);
                bool available = xmlTreeNode.GetAttributeAsBool(XmlTags.Available, false);
                bool isFixed = xmlTreeNode.GetAttributeAsBool(XmlTags.Fixed, false);
                bool readOnly = xmlTreeNode.GetAttributeAsBool(XmlTags.ReadOnly, false);
                bool hidden = xmlTreeNode.GetAttributeAsBool(XmlTags.Hidden, false);

                // An empty path drops the directory together with everything nested inside it.
                if (!string.IsNullOrEmpty(filePath))
                {
                    TemplateDirectory templateDirectory;

                    if (string.Equals(xmlTreeNode.Name, XmlTags.InstDirectory, StringComparison.OrdinalIgnoreCase))
                    {
                        templateDirectory = new TemplateInstDirectory(filePath, searchPattern);
                    }
                    else if (string.Equals(xmlTreeNode.Name, XmlTags.UserDirectory, StringComparison.OrdinalIgnoreCase))
                    {
                        templateDirectory = new TemplateUserDirectory(filePath, searchPattern);
                    }
                    else if (string.Equals(xmlTreeNode.Name, XmlTags.Project, StringComparison.OrdinalIgnoreCase))
                    {
                        // The project variant is built from the path alone, so any search pattern
                        // attribute is read but not passed on.
                        templateDirectory = new TemplateProject(filePath);
                    }
                    else if (string.Equals(xmlTreeNode.Name, XmlTags.SubDirectory, StringComparison.OrdinalIgnoreCase))
                    {
                        templateDirectory = new TemplateSubDirectory(filePath, searchPattern);
                    }
                    else
                    {
                        templateDirectory = new TemplateDirectory(filePath, searchPattern);
                    }

                    templateDirectory.IncludeSubdirectories = recursive;
                    templateDirectory.DisplayName = displayName;
                    templateDirectory.Expanded = expanded;
                    templateDirectory.Available = available;
                    templateDirectory.ReadOnly = readOnly;
                    templateDirectory.Fixed = isFixed;
                    templateDirectory.Hidden = hidden;

                    // AddChild returns the new tree node, and that node becomes the parent for the
                    // nested elements.
                    ISimpleTreeNode < ITemplateItem > node = parentTreeNode.AddChild(templateDirectory);

                    if (xmlTreeNode.HasChildNodes)
                    {
                        foreach (XmlNode childNode in xmlTreeNode.ChildNodes)
                        {
                            LoadTemplateTreeNode(childNode, node);
                        }
                    }
                }
            }

            // Virtual folders are grouping items that need no path, so unlike files and
            // directories they are never skipped.
            if (string.Equals(xmlTreeNode.Name, XmlTags.VirtualFolder, StringComparison.OrdinalIgnoreCase))
            {
                string displayName = xmlTreeNode.GetAttributeAsString(XmlTags.DisplayName, "");
                bool expanded = xmlTreeNode.GetAttributeAsBool(XmlTags.Expanded, false);
                bool isFixed = xmlTreeNode.GetAttributeAsBool(XmlTags.Fixed, false);
                bool readOnly = xmlTreeNode.GetAttributeAsBool(XmlTags.ReadOnly, false);
                bool hidden = xmlTreeNode.GetAttributeAsBool(XmlTags.Hidden, false);

                TemplateFolder templateFolder = new TemplateFolder(displayName);
                templateFolder.Expanded = expanded;
                templateFolder.ReadOnly = readOnly;
                templateFolder.Hidden = hidden;

                // Nested elements are loaded under the new folder node, which allows folders,
                // directories and files to nest to any depth.
                ISimpleTreeNode<ITemplateItem> node = parentTreeNode.AddChild(templateFolder);

                if (xmlTreeNode.HasChildNodes)
                {
                    foreach (XmlNode childNode in xmlTreeNode.ChildNodes)
                    {
                        LoadTemplateTreeNode(childNode, node);
                    }
                }
            }
        }

        /// <summary>
        /// Builds an XPath expression that finds, anywhere in the document, the option element
        /// whose ident attribute equals option.Ident, inside a section whose type attribute is the
        /// settings section type. SelectSingleNode returns the first match in document order, or
        /// null when there is none.
        /// </summary>
        protected virtual XmlNode FindValueNode(IOption option)
        {
            string xpath = "//" + XmlTags.Section + "[@" + XmlTags.Type + "='" + XmlTags.SectionType + "']/" + XmlTags.Option + "[@" + XmlTags.Ident + "='" + option.Ident + "']";
            return m_InputDocument.SelectSingleNode(xpath);
        }

        #endregion
    }
}
