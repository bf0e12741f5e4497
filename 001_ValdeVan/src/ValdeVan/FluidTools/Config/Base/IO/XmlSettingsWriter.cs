/*
 * Turns a sequence of IOption objects into an XML settings document and sends it to one of three
 * targets: a caller-supplied XmlWriter, a Stream, or a file path. SaveValuesFrom picks the target,
 * and each WriteTo method builds a fresh XmlDocument through ToXmlElement. ToXmlElement creates
 * the root element with creator metadata and one default section, stores that section in
 * m_OutputRootNode, and hands the writer to every option's Accept. The Visit overloads then read
 * m_OutputRootNode, so it must be set before any Visit runs; each writes an XML comment describing
 * the option, followed by an option element holding its value. Failures are caught at every level
 * and show up only as a false result or a shorter document.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.Templates;

namespace ValdeVan.FluidTools.Config.Base.IO
{
    /// <summary>
    /// Acts as the visitor for options: every Visit overload appends into the section held in
    /// m_OutputRootNode, using the tag names from XmlTags.
    /// </summary>
    public class XmlSettingsWriter : XmlSettingsTags, IXmlSettingsWriter
    {
        #region Fields

        /// <summary>
        /// Target used by WriteToStream when no XmlWriter was supplied; this class writes to it but
        /// never closes it directly.
        /// </summary>
        protected Stream m_Stream;
        /// <summary>
        /// Passed to XmlWriter.Create in WriteToStream, where a null value gives default settings;
        /// its CloseOutput flag decides whether disposing the created writer also closes m_Stream.
        /// </summary>
        protected XmlWriterSettings m_XmlWriterSettings;

        /// <summary>
        /// Caller-owned writer; when set it takes priority over m_Stream and m_FileName, and
        /// WriteToXmlWriter neither flushes nor disposes it.
        /// </summary>
        protected XmlWriter m_XmlWriter;
        /// <summary>
        /// Used only when both m_XmlWriter and m_Stream are null.
        /// </summary>
        protected String m_FileName;

        /// <summary>
        /// Section element the Visit overloads append to; ToXmlElement replaces it on every save,
        /// and while it is null every Visit returns without writing anything.
        /// </summary>
        protected XmlNode m_OutputRootNode;

        /// <summary>
        /// Passed as the second argument of doc.Save in WriteToFile; the stream and writer paths
        /// ignore it.
        /// </summary>
        protected Boolean m_SaveCompressed;
        #endregion


        #region Properties

        /// <summary>
        /// Gets and sets the name of the application that has created the output data file.
        /// </summary>
        public String AppName { get; set; }

        /// <summary>
        /// Gets and sets a comment of the tool, written as an XML comment at the start of the output data file.
        /// </summary>
        public String ToolCommentInDataFile { get; set; }

        /// <summary>
        /// Gets and sets the version of the application that has created the output data file.
        /// </summary>
        public String CreatorVersion { get; set; }
        /// <summary>
        /// Reads and writes CreatorVersion, so both names share one value.
        /// </summary>
        public String _f1a2e_ { get { return CreatorVersion; } set { CreatorVersion = value; } }

        /// <summary>
        /// Gets and sets the name of the application-domain, defining the object-model of the output data file.
        /// </summary>
        public String Domain { get; set; }

        /// <summary>
        /// Gets and sets the version of the application-domain.
        /// </summary>
        public String FileVersion { get; set; }

        public bool SaveCompressedIfSupported { get; set; }

        public bool SaveOnlyOptionsWithoutDefaultValue { get; set; }

        #endregion


        #region Constructors

        /// <summary>
        /// Stores all three possible targets; SaveValuesFrom decides later which one is used, in
        /// the order writer, stream, file name. FileVersion starts as "0.3" and can be overwritten
        /// or emptied before saving; an empty value drops the version attribute from the root.
        /// </summary>
        protected internal XmlSettingsWriter(String fileName, Stream stream, XmlWriter xmlWriter, XmlWriterSettings xmlWriterSettings, Boolean saveCompressed)
        {
            m_FileName = fileName;
            m_Stream = stream;
            m_XmlWriter = xmlWriter;
            m_XmlWriterSettings = xmlWriterSettings;
            m_SaveCompressed = saveCompressed;
            FileVersion = "0.3";
        }

        #endregion


        #region Methods

        /// <summary>
        /// Returns true only when the chosen target method reports success. Targets are tried in a
        /// fixed priority, and only the first non-null one is used: given both a stream and a file
        /// name, for example, only the stream is written and the file is left untouched. With no
        /// target at all, or if anything throws, the result is false.
        /// </summary>
        public virtual Boolean SaveValuesFrom(IEnumerable<IOption> options)
        {
            try
            {
                if (m_XmlWriter != null)
                {
                    return WriteToXmlWriter(options);
                }

                if (m_Stream != null)
                {
                    return WriteToStream(options);
                }

                if (!String.IsNullOrEmpty(m_FileName))
                {
                    return WriteToFile(options);
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Builds the root element and writes it through a temporary XmlWriter over m_Stream; the
        /// using block disposes that writer, which flushes the output before true is returned.
        /// Unlike WriteToFile, no declaration node is created here, and the root is never appended
        /// to doc, only serialized from it.
        /// </summary>
        protected virtual Boolean WriteToStream(IEnumerable<IOption> options)
        {
            try
            {
                var doc = new XmlDocument();
                var xRoot = ToXmlElement(doc, options);
                using (var xWriter = XmlWriter.Create(m_Stream, m_XmlWriterSettings))
                {
                    xRoot.WriteTo(xWriter);
                }

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Writes the root element straight into the caller's writer at its current position and
        /// leaves flushing and closing to the caller, so the element lands inside whatever the
        /// caller is already writing.
        /// </summary>
        protected virtual Boolean WriteToXmlWriter(IEnumerable<IOption> options)
        {
            try
            {
                var doc = new XmlDocument();
                var xRoot = ToXmlElement(doc, options);
                xRoot.WriteTo(m_XmlWriter);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// The only path that builds a complete XmlDocument. A version 1.0 UTF-8 declaration is
        /// appended first and the root second; this order is required because XmlDocument accepts a
        /// declaration only as its first node. The result of doc.Save, called with
        /// m_SaveCompressed, becomes the return value.
        /// </summary>
        protected virtual Boolean WriteToFile(IEnumerable<IOption> options)
        {
            try
            {
                var doc = new XmlDocument();
                var xmlDecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(xmlDecl);
                var xRoot = ToXmlElement(doc, options);
                doc.AppendChild(xRoot);

                return doc.Save(m_FileName, m_SaveCompressed);
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Produces the root element in doc, which callers then serialize or append. Metadata
        /// attributes are added only for non-empty properties. One section typed as the default
        /// section is then appended and stored in m_OutputRootNode before the options are visited,
        /// so every Visit writes into it in the order the sequence yields the options. If an Accept
        /// call throws, the loop stops and the root is returned with the options written so far.
        /// </summary>
        protected virtual XmlElement ToXmlElement(XmlDocument doc, IEnumerable<IOption> options)
        {
            var root = doc.CreateElement(XmlTags.Root);

            try
            {
                // Appended before the section, so the tool comment becomes the root's first child.
                if (!String.IsNullOrEmpty(ToolCommentInDataFile))
                {
                    root.AppendChild(doc.CreateComment(ToolCommentInDataFile));
                }

                if (!String.IsNullOrEmpty(AppName))
                {
                    root.AddAttribute(XmlTags.Creator, AppName);
                }

                if (!String.IsNullOrEmpty(CreatorVersion))
                {
                    root.AddAttribute(XmlTags.CreatorVersion, CreatorVersion);
                }

                if (!String.IsNullOrEmpty(Domain))
                {
                    root.AddAttribute(XmlTags.Domain, Domain);
                }

                if (!String.IsNullOrEmpty(FileVersion))
                {
                    root.AddAttribute(XmlTags.Version, FileVersion);
                }

                // create default segment with option
                var defaultSection = doc.CreateElement(XmlTags.Section);
                defaultSection.AddAttribute(XmlTags.Type, XmlTags.DefaultSectionType);
                root.AppendChild(defaultSection);

                // Must happen before the loop below, because each Visit checks this field and
                // writes nothing while it is null.
                m_OutputRootNode = defaultSection;

                // Each option's Accept is given this writer; the Visit overloads below are the
                // callbacks that write into the section.
                foreach (var option in options)
                {
                    option.Accept(this);
                }
            }
            catch (Exception)
            {
            }

            return root;
        }

        /// <summary>
        /// Creates an option element with the ident attribute, a visible attribute only when
        /// visible is false, and value as its text, then appends it to xmlNode and returns it so
        /// callers can add items or attributes. Returns null without writing when xmlNode or its
        /// document is missing or ident is empty. List visitors pass null as value to get an
        /// element without text, then add item children.
        /// </summary>
        protected virtual XmlNode AppendOption(XmlNode xmlNode, String ident, String value, Boolean visible)
        {
            if (xmlNode == null || xmlNode.OwnerDocument == null || String.IsNullOrEmpty(ident))
            {
                return null;
            }

            var option = xmlNode.OwnerDocument.CreateElement(XmlTags.Option);

            option.AddAttribute(XmlTags.Ident, ident);

            if (!visible)
            {
                // don't write visible, when it is visible
                option.AddAttribute(XmlTags.Visible, visible);
            }

            option.InnerText = value;

            xmlNode.AppendChild(option);

            return option;
        }

        /// <summary>
        /// Writes a comment built from ident and type, default value and any value range, then the
        /// option element holding GetValue(). For an option with ident "Mode" and default "A" and
        /// no range, the comment reads ' Mode type="&lt;type&gt;" default-value="A" '. The null
        /// checks come first because m_OutputRootNode is set only inside ToXmlElement.
        /// </summary>
        public virtual void Visit<T>(GenericOption<T> option)
        {
            if ((m_OutputRootNode == null) ||
                (m_OutputRootNode.OwnerDocument == null))
            {
                return;
            }

            try
            {
                var comment = CreateOptionIdentAndTypeInfo(option);
                comment += CreateDefaultValueInfo(option);
                comment += CreateValueRangeInfo(option);

                m_OutputRootNode.AppendChild(
                    m_OutputRootNode.OwnerDocument.CreateComment(comment));

                AppendOption(m_OutputRootNode, option.Ident, option.GetValue(), option.Visible);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same output as the generic overload, with min and max appended by CreateConstraintInfo.
        /// Both bounds are always written here, whereas the integer and double overloads write each
        /// bound only when it exists.
        /// </summary>
        public virtual void Visit<T>(ConstrainedGenericOption<T> option) where T : IComparable<T>
        {
            if ((m_OutputRootNode == null) ||
                (m_OutputRootNode.OwnerDocument == null))
            {
                return;
            }

            try
            {
                var comment = CreateOptionIdentAndTypeInfo(option);
                comment += CreateDefaultValueInfo(option);
                comment += CreateValueRangeInfo(option);
                comment += CreateConstraintInfo(option);

                m_OutputRootNode.AppendChild(
                    m_OutputRootNode.OwnerDocument.CreateComment(comment));

                AppendOption(m_OutputRootNode, option.Ident, option.GetValue(), option.Visible);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Comment text comes from CreateIntegerOptionInfoString, and the option element then holds
        /// GetValue().
        /// </summary>
        public virtual void Visit(IntegerOption option)
        {
            if ((m_OutputRootNode == null) ||
                (m_OutputRootNode.OwnerDocument == null))
            {
                return;
            }

            try
            {
                var comment = CreateIntegerOptionInfoString(option);

                m_OutputRootNode.AppendChild(
                    m_OutputRootNode.OwnerDocument.CreateComment(comment));

                AppendOption(m_OutputRootNode, option.Ident, option.GetValue(), option.Visible);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same shape as the integer overload, with the comment built by
        /// CreateDoubleOptionInfoString.
        /// </summary>
        public virtual void Visit(DoubleOption option)
        {
            if ((m_OutputRootNode == null) ||
                (m_OutputRootNode.OwnerDocument == null))
            {
                return;
            }

            try
            {
                var comment = CreateDoubleOptionInfoString(option);

                m_OutputRootNode.AppendChild(
                    m_OutputRootNode.OwnerDocument.CreateComment(comment));

                AppendOption(m_OutputRootNode, option.Ident, option.GetValue(), option.Visible);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The value is formatted with the invariant culture, so 12.5 is written as "12.5" even
        /// where the current culture uses a decimal comma. The unit goes into a separate unit
        /// attribute on the returned option element, not into its text.
        /// </summary>
        public virtual void Visit(MeasureOption option)
        {
            if ((m_OutputRootNode == null) ||
                (m_OutputRootNode.OwnerDocument == null))
            {
                return;
            }

            try
            {
                var comment = CreateUnitOptionInfoString(option);

                m_OutputRootNode.AppendChild(
                    m_OutputRootNode.OwnerDocument.CreateComment(comment));

                AppendOption(m_OutputRootNode, option.Ident, option.Value.Value.ToString(CultureInfo.InvariantCulture), option.Visible)
                    .AddAttribute(XmlTags.Unit, option.Value.Unit);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes a comment with ident and type only, then a text-less option element with one item
        /// child per window state, in the order of option.Value. Each item carries the file name,
        /// location, size, scroll position, minimized and maximized flags, zoom and show index as
        /// attributes.
        /// </summary>
        public virtual void Visit(WindowStateListOption option)
        {
            if ((m_OutputRootNode == null) ||
                (m_OutputRootNode.OwnerDocument == null))
            {
                return;
            }

            try
            {
                var comment = CreateOptionIdentAndTypeInfo(option);

                m_OutputRootNode.AppendChild(
                    m_OutputRootNode.OwnerDocument.CreateComment(comment));

                var optionElement = AppendOption(m_OutputRootNode, option.Ident, null, option.Visible);

                foreach (var ws in option.Value)
                {
                    var item = m_OutputRootNode.OwnerDocument.CreateElement(XmlTags.Item);

                    item.AddAttribute(XmlTags.FileName, ws.FileName);
                    item.AddAttribute(XmlTags.X, ws.Location.X);
                    item.AddAttribute(XmlTags.Y, ws.Location.Y);
                    item.AddAttribute(XmlTags.Width, ws.Size.Width);
                    item.AddAttribute(XmlTags.Height, ws.Size.Height);
                    item.AddAttribute(XmlTags.ScrollX, ws.ScrollPosition.X);
                    item.AddAttribute(XmlTags.ScrollY, ws.ScrollPosition.Y);
                    item.AddAttribute(XmlTags.Minimized, ws.Minimized);
                    item.AddAttribute(XmlTags.Maximized, ws.Maximized);
                    item.AddAttribute(XmlTags.Zoom, ws.Zoom);
                    item.AddAttribute(XmlTags.ShowIndex, ws.ShowIndex);

                    optionElement.AppendChild(item);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each library becomes an item with its file name. When Filter is non-null, every
        /// non-empty path in it becomes a folder child of that item, and null or empty paths are
        /// dropped. An empty Value gives an option element with no items.
        /// </summary>
        public virtual void Visit(ComponentLibraryStateListOption option)
        {
            if ((m_OutputRootNode == null) ||
                (m_OutputRootNode.OwnerDocument == null))
            {
                return;
            }

            try
            {
                var comment = CreateOptionIdentAndTypeInfo(option);

                m_OutputRootNode.AppendChild(
                    m_OutputRootNode.OwnerDocument.CreateComment(comment));

                var optionElement = AppendOption(m_OutputRootNode, option.Ident, null, option.Visible);

                foreach (var cl in option.Value)
                {
                    var item = m_OutputRootNode.OwnerDocument.CreateElement(XmlTags.Item);

                    item.AddAttribute(XmlTags.FileName, cl.FileName);

                    if (cl.Filter != null)
                    {
                        foreach (var path in cl.Filter)
                        {
                            if (!String.IsNullOrEmpty(path))
                            {
                                var directory = m_OutputRootNode.OwnerDocument.CreateElement(XmlTags.Folder);

                                directory.InnerText = path;

                                item.AppendChild(directory);
                            }
                        }
                    }

                    optionElement.AppendChild(item);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each database in Value is written as an item carrying only its file name.
        /// </summary>
        public virtual void Visit(DatabaseStateListOption option)
        {
            if ((m_OutputRootNode == null) ||
                (m_OutputRootNode.OwnerDocument == null))
            {
                return;
            }

            try
            {
                var comment = CreateOptionIdentAndTypeInfo(option);

                m_OutputRootNode.AppendChild(
                    m_OutputRootNode.OwnerDocument.CreateComment(comment));

                var optionElement = AppendOption(m_OutputRootNode, option.Ident, null, option.Visible);

                foreach (var db in option.Value)
                {
                    var item = m_OutputRootNode.OwnerDocument.CreateElement(XmlTags.Item);

                    item.AddAttribute(XmlTags.FileName, db.FileName);

                    optionElement.AppendChild(item);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each translation table in Value is written as an item carrying only its file name.
        /// </summary>
        public virtual void Visit(TranslationTableStateListOption option)
        {
            if ((m_OutputRootNode == null) ||
                (m_OutputRootNode.OwnerDocument == null))
            {
                return;
            }

            try
            {
                var comment = CreateOptionIdentAndTypeInfo(option);

                m_OutputRootNode.AppendChild(
                    m_OutputRootNode.OwnerDocument.CreateComment(comment));

                var optionElement = AppendOption(m_OutputRootNode, option.Ident, null, option.Visible);

                foreach (var tt in option.Value)
                {
                    var item = m_OutputRootNode.OwnerDocument.CreateElement(XmlTags.Item);

                    item.AddAttribute(XmlTags.FileName, tt.FileName);

                    optionElement.AppendChild(item);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each key/value pair becomes an item with key and value attributes; items follow the
        /// dictionary's enumeration order.
        /// </summary>
        public void Visit(StringDictionaryOption option)
        {
            if ((m_OutputRootNode == null) ||
                (m_OutputRootNode.OwnerDocument == null))
            {
                return;
            }

            try
            {
                var comment = CreateOptionIdentAndTypeInfo(option);

                m_OutputRootNode.AppendChild(
                    m_OutputRootNode.OwnerDocument.CreateComment(comment));

                var optionElement = AppendOption(m_OutputRootNode, option.Ident, null, option.Visible);

                foreach (var kvp in option.Value)
                {
                    var item = m_OutputRootNode.OwnerDocument.CreateElement(XmlTags.Item);

                    item.AddAttribute(XmlTags.Key, kvp.Key);
                    item.AddAttribute(XmlTags.Value, kvp.Value);

                    optionElement.AppendChild(item);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Passes "Variable" as the detail argument to both the default-value text and GetValue, so
        /// the comment and the element are both derived with that same detail.
        /// </summary>
        public virtual void Visit(PathOption option)
        {
            if ((m_OutputRootNode == null) ||
                (m_OutputRootNode.OwnerDocument == null))
            {
                return;
            }

            try
            {
                var comment = CreateOptionIdentAndTypeInfo(option);
                comment += CreateDefaultValueInfo(option, "Variable");

                m_OutputRootNode.AppendChild(
                    m_OutputRootNode.OwnerDocument.CreateComment(comment));

                AppendOption(
                    m_OutputRootNode,
                    option.Ident,
                    option.GetValue("Variable"),
                    option.Visible);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Serializes the tree from its root node with both flags off. No available attributes are
        /// written, and directories appear without their children. Folders still recurse, since
        /// AppendTemplateItem walks folder children whatever the flags say.
        /// </summary>
        public virtual void Visit(TemplateTreeOption option)
        {
            if ((m_OutputRootNode == null) ||
                (m_OutputRootNode.OwnerDocument == null))
            {
                return;
            }

            try
            {
                var comment = CreateOptionIdentAndTypeInfo(option);

                m_OutputRootNode.AppendChild(
                    m_OutputRootNode.OwnerDocument.CreateComment(comment));

                AppendTemplateItem(
                    AppendOption(m_OutputRootNode, option.Ident, null, option.Visible),
                    option.Value.Root,
                    false,
                    false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Appends the element for node under optionNode and recurses into children where the node
        /// type allows it. The three type checks are separate if statements, so each one that
        /// matches appends its own element. Boolean flags are written only when true, so a missing
        /// attribute stands for false; the exception is the recursive attribute of directories.
        /// Returns without writing when optionNode, node or node.Data is null.
        /// </summary>
        public static void AppendTemplateItem(
            XmlNode optionNode, 
            ValdeVan.Common.ISimpleTreeNode<ITemplateItem> node,
            Boolean includeAvailablility, Boolean includeSubDirsAndSubFiles)
        {
            if (optionNode == null)
            {
                return;
            }

            if (node == null)
            {
                return;
            }

            if (node.Data == null)
            {
                return;
            }

            if (node.Data is TemplateFile file)
            {
                XmlNode xFile;

                // A TemplateSubFile gets the sub-file tag, and any other file gets the plain file
                // tag.
                if (file is TemplateSubFile)
                {
                    xFile = optionNode.OwnerDocument.CreateElement(XmlTags.SubFile);
                }
                else
                {
                    xFile = optionNode.OwnerDocument.CreateElement(XmlTags.File);
                }

                xFile.AddAttribute(XmlTags.Path, file.FileName);
                xFile.AddAttribute(XmlTags.DisplayName, file.DisplayName);

                // The available attribute needs both the caller's flag and a true value.
                if (includeAvailablility && file.Available)
                {
                    xFile.AddAttribute(XmlTags.Available, file.Available);
                }

                if (file.ReadOnly)
                {
                    xFile.AddAttribute(XmlTags.ReadOnly, file.ReadOnly);
                }

                if (file.Hidden)
                {
                    xFile.AddAttribute(XmlTags.Hidden, file.Hidden);
                }

                if (file.Fixed)
                {
                    xFile.AddAttribute(XmlTags.Fixed, file.Fixed);
                }

                optionNode.AppendChild(xFile);
            }

            if (node.Data is TemplateDirectory directory)
            {
                XmlNode xDirectory;

                // Checked in this order, and the first matching type picks the tag; only a
                // directory matching none of them gets the plain directory tag.
                if (directory is TemplateSubDirectory)
                {
                    xDirectory = optionNode.OwnerDocument.CreateElement(XmlTags.SubDirectory);
                }
                else if (directory is TemplateInstDirectory)
                {
                    xDirectory = optionNode.OwnerDocument.CreateElement(XmlTags.InstDirectory);
                }
                else if (directory is TemplateUserDirectory)
                {
                    xDirectory = optionNode.OwnerDocument.CreateElement(XmlTags.UserDirectory);
                }
                else if (directory is TemplateProject)
                {
                    xDirectory = optionNode.OwnerDocument.CreateElement(XmlTags.Project);
                }
                else
                {
                    xDirectory = optionNode.OwnerDocument.CreateElement(XmlTags.Directory);
                }

                xDirectory.AddAttribute(XmlTags.Path, directory.Path);
                xDirectory.AddAttribute(XmlTags.Src, directory.Src);
                xDirectory.AddAttribute(XmlTags.SearchPattern, directory.Pattern);
                // Written for true and false alike, unlike the other directory flags.
                xDirectory.AddAttribute(XmlTags.Recursive, directory.IncludeSubdirectories);
                if (directory.SrcAbsolute)
                {
                    xDirectory.AddAttribute(XmlTags.SrcAbsolute, directory.SrcAbsolute);
                }

                xDirectory.AddAttribute(XmlTags.DisplayName, directory.DisplayName);

                if (directory.Expanded)
                {
                    xDirectory.AddAttribute(XmlTags.Expanded, directory.Expanded);
                }

                if (includeAvailablility && directory.Available)
                {
                    xDirectory.AddAttribute(XmlTags.Available, directory.Available);
                }

                // Nested directories (not sub directory) and not define in node
                if (directory.Fixed && !(directory is TemplateSubDirectory))
                {
                    xDirectory.AddAttribute(XmlTags.Fixed, directory.Fixed);
                }

                // Nested directories (not sub directory) and not declared readonly in node
                if (directory.ReadOnly && !(directory is TemplateSubDirectory))
                {
                    xDirectory.AddAttribute(XmlTags.ReadOnly, directory.ReadOnly);
                }

                if (directory.Hidden)
                {
                    xDirectory.AddAttribute(XmlTags.Hidden, directory.Hidden);
                }

                optionNode.AppendChild(xDirectory);

                // Directory children are written only when the caller asks for them; with the flag
                // off, everything below a directory node is left out.
                if (includeSubDirsAndSubFiles)
                {
                    if ((node.Children != null) && (node.Children.Count > 0))
                    {
                        foreach (var child in node.Children)
                        {
                            AppendTemplateItem(xDirectory, child, includeAvailablility, includeSubDirsAndSubFiles);
                        }
                    }
                }
            }

            if (node.Data is TemplateFolder folder)
            {
                XmlNode xFolder;

                // A root folder writes its display name, base directory, the available base
                // directory (only with the flag set and a non-empty value) and the expanded state,
                // but no read-only or hidden attributes. Other folders write their display name
                // plus expanded, read-only and hidden flags.
                if (folder is TemplateRootFolder rootFolder)
                {
                    xFolder = optionNode.OwnerDocument.CreateElement(XmlTags.VirtualRootFolder);

                    xFolder.AddAttribute(XmlTags.DisplayName, rootFolder.DisplayName);
                    xFolder.AddAttribute(XmlTags.DefaultDirBase, rootFolder.DefaultDirBase);

                    if (includeAvailablility && !String.IsNullOrEmpty(rootFolder.DefaultDirBaseAvailable))
                    {
                        xFolder.AddAttribute(XmlTags.DefaultDirBaseAvailable, rootFolder.DefaultDirBaseAvailable);
                    }

                    if (folder.Expanded)
                    {
                        xFolder.AddAttribute(XmlTags.Expanded, folder.Expanded);
                    }
                }
                else
                {
                    xFolder = optionNode.OwnerDocument.CreateElement(XmlTags.VirtualFolder);

                    xFolder.AddAttribute(XmlTags.DisplayName, folder.DisplayName);

                    if (folder.Expanded)
                    {
                        xFolder.AddAttribute(XmlTags.Expanded, folder.Expanded);
                    }

                    if (folder.ReadOnly)
                    {
                        xFolder.AddAttribute(XmlTags.ReadOnly, folder.ReadOnly);
                    }

                    if (folder.Hidden)
                    {
                        xFolder.AddAttribute(XmlTags.Hidden, folder.Hidden);
                    }
                }

                optionNode.AppendChild(xFolder);

                // Folder children are always visited, whatever includeSubDirsAndSubFiles says, and
                // the flags are passed on unchanged, so a directory below a folder still honors
                // them.
                if ((node.Children != null) && (node.Children.Count > 0))
                {
                    foreach (var child in node.Children)
                    {
                        AppendTemplateItem(xFolder, child, includeAvailablility, includeSubDirsAndSubFiles);
                    }
                }
            }
        }

        /// <summary>
        /// Starts every option comment: ident "Width" gives ' Width type="&lt;type&gt;" '. The
        /// leading space separates the text from the comment opener, and the trailing space
        /// separates it from the next piece; every helper below also ends with a space.
        /// </summary>
        protected String CreateOptionIdentAndTypeInfo(IOption option)
        {
            return String.Format(" {0} type=\"{1}\" ", option.Ident, option.GetOptionType());
        }

        /// <summary>
        /// detail is forwarded to GetDefaultValueAsString; in this class only Visit(PathOption)
        /// passes one.
        /// </summary>
        protected String CreateDefaultValueInfo(IOption option, String detail = null)
        {
            return String.Format("default-value=\"{0}\" ", option.GetDefaultValueAsString(detail));
        }

        /// <summary>
        /// Adds ident, type and default value, then min and max (each only when the option has that
        /// bound), then the value range. With a default of 5 and only a minimum of 0, the text ends
        /// with 'default-value="5" min="0" ', followed by any range part.
        /// </summary>
        protected String CreateIntegerOptionInfoString(IntegerOption option)
        {
            var comment = CreateOptionIdentAndTypeInfo(option);
            comment += CreateDefaultValueInfo(option);

            if (option.HasMin())
            {
                comment += String.Format("min=\"{0}\" ", option.GetMin());
            }

            if (option.HasMax())
            {
                comment += String.Format("max=\"{0}\" ", option.GetMax());
            }

            comment += CreateValueRangeInfo(option);

            return comment;
        }

        /// <summary>
        /// Same sequence as the integer version, applied to DoubleOption.
        /// </summary>
        protected String CreateDoubleOptionInfoString(DoubleOption option)
        {
            var comment = CreateOptionIdentAndTypeInfo(option);
            comment += CreateDefaultValueInfo(option);

            if (option.HasMin())
            {
                comment += String.Format("min=\"{0}\" ", option.GetMin());
            }

            if (option.HasMax())
            {
                comment += String.Format("max=\"{0}\" ", option.GetMax());
            }

            comment += CreateValueRangeInfo(option);

            return comment;
        }

        /// <summary>
        /// Same sequence as the integer version for MeasureOption; Visit(MeasureOption) writes the
        /// unit as an attribute of the element, not into this comment.
        /// </summary>
        protected String CreateUnitOptionInfoString(MeasureOption option)
        {
            var comment = CreateOptionIdentAndTypeInfo(option);
            comment += CreateDefaultValueInfo(option);

            if (option.HasMin())
            {
                comment += String.Format("min=\"{0}\" ", option.GetMin());
            }

            if (option.HasMax())
            {
                comment += String.Format("max=\"{0}\" ", option.GetMax());
            }

            comment += CreateValueRangeInfo(option);

            return comment;
        }

        /// <summary>
        /// Returns the empty string when the option has no range text, so callers can append the
        /// result without checking it.
        /// </summary>
        protected String CreateValueRangeInfo<T>(GenericOption<T> option)
        {
            var valueRange = option.GetValueRangeAsCommaSeparatedString();
            if (!String.IsNullOrEmpty(valueRange))
            {
                return String.Format("value-range=\"{0}\" ", valueRange);
            }

            return String.Empty;
        }

        /// <summary>
        /// Always emits both bounds, taken from GetMin and GetMax, each followed by a space like
        /// the other comment pieces.
        /// </summary>
        protected String CreateConstraintInfo<T>(ConstrainedGenericOption<T> option) where T : IComparable<T>
        {
            var comment = String.Empty;
            comment += String.Format("min=\"{0}\" ", option.GetMin());
            comment += String.Format("max=\"{0}\" ", option.GetMax());

            return comment;
        }

        #endregion
    }
}
