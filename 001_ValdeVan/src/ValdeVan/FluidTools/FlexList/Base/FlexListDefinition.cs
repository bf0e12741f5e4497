/*
 * Holds one list definition: its ident, name and comment, a set of boolean output options, an
 * ordered collection of object selections, and a view that also serves as the table model. The
 * definition is stored as XML. Save wraps the element from ToXmlElement in a root element and two
 * sections. WriteTo emits only that element. Load(file) passes to Load(stream), which passes to
 * Load(XmlNode) on the first list-definition element found anywhere in the document. Adding to or
 * clearing the selection collection raises ObjectSelectionChanged, and so does every assignment to
 * SideBySide. Many members forward to View and return false or None when it is null, and most
 * public methods catch exceptions, write them to debug output and return false or an empty result.
 */
namespace ValdeVan.FluidTools.FlexList.Base
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Xml;
    using ValdeVan.Common;
    using ValdeVan.Common.Extensions;
    using ValdeVan.FluidTools.Table.Base;

    /// <summary>
    /// A copy made by CreateCopy gets its own view and its own object selections, each produced by
    /// that object's CreateCopy, so editing the copy does not touch this instance's collection or
    /// view.
    /// </summary>
    public class FlexListDefinition
    {
        /// <summary>
        /// Element and attribute names and fixed values shared by Save, ToXmlElement, Load and
        /// IsValidListDefinition, so writing and reading use the same spelling.
        /// </summary>
        private static class XmlTags
        {
            /// <summary>
            /// Name of the root element Save writes. Load does not check it, because it looks for
            /// the definition with a "//" search.
            /// </summary>
            public static string Fluidtools = "fluidtools2";
            public static string Creator = "creator";
            public static string Version = "version";
            /// <summary>
            /// Written as the creator and version attributes of the root element. Load never reads
            /// them back.
            /// </summary>
            public static string Creator_Value = "FluidTools Listdesigner";
            public static string Version_Value = "1.0";

            /// <summary>
            /// Section elements are told apart only by their type attribute: "list-definitions"
            /// holds the definition and "properties" is the second section.
            /// </summary>
            public static string Section = "section";
            public static string Type = "type";
            public static string ListDefinitions = "list-definitions";

            public static string ListDefinition = "list-definition";
            public static string Ident = "ident";
            public static string Name = "name";
            public static string Comment = "comment";
            public static string SideBySide = "side-by-side";
            public static string GroupResult = "group-result";
            public static string SortResult = "sort-result";
            public static string IncompleteSubSelections = "incomplete-sub-selections";
            public static string ObjectSelection = "object-selection";
            public static string View = "view";

            /// <summary>
            /// Type value of the second section, which Save always writes empty.
            /// </summary>
            public static string Properties = "properties";

            public static string SimplifiedQuickFilter = "simplified-quick-filter";
            public static string HidePageSelection = "hide-page-selection";

            /// <summary>
            /// The default-included-files attribute is written on every save, with the value
            /// all-files or current-file, mapping ShowAllFiles.
            /// </summary>
            public static string DefaultIncludedFiles = "default-included-files";
            public static string AllFiles = "all-files";
            public static string CurrentFile = "current-file";

            public static string ExcludeGlobalObjects = "exclude-global-objects";
        }

        #region Life Cycle

        /// <summary>
        /// Creates an empty view and hands it to the private constructor, which sets the defaults.
        /// </summary>
        public FlexListDefinition()
            : this(new FlexListView())
        {
            return;
        }

        /// <summary>
        /// Sets the defaults of a new definition: SimplifiedQuickFilter and ShowAllFiles start
        /// true. Load does not restore these defaults for missing attributes in the same way. A
        /// file with no simplified-quick-filter attribute sets that option to false, while a file
        /// with no default-included-files attribute keeps ShowAllFiles true.
        /// </summary>
        private FlexListDefinition(FlexListView view)
        {
            this.SimplifiedQuickFilter = true;

            this.ShowAllFiles = true;

            this.View = view;
            this.ObjectSelection = new FlexListObjectSelectionCollection();

            // From here on, every CollectionChanged of this collection is forwarded as
            // ObjectSelectionChanged, with this definition as the sender.
            this.ObjectSelection.CollectionChanged += new EventHandler(this.ObjectSelection_CollectionChanged);

            return;
        }

        /// <summary>
        /// The view is copied before this body runs, through the chained constructor, so the copy
        /// never shares the view with the source. Ident, name, comment, side-by-side and
        /// group-result go straight to the fields. As a result, no ObjectSelectionChanged is
        /// raised, and the group flag is taken over as it is, without the IsGroupable check the
        /// GroupResult setter would apply.
        /// </summary>
        protected FlexListDefinition(FlexListDefinition other)
            : this(other.View.CreateCopy())
        {
            try
            {
                this._ident = other.Ident;
                this._name = other.Name;
                this._comment = other.Comment;
                this._sideBySide = other.SideBySide;
                this._groupResult = other._groupResult;
                this._sortResult = other.SortResult;
                this.SimplifiedQuickFilter = other.SimplifiedQuickFilter;
                this.HidePageSelection = other.HidePageSelection;
                this.IncompleteSubSelections = other.IncompleteSubSelections;
                this.ExcludeGlobalObjects = other.ExcludeGlobalObjects;
                this.ShowAllFiles = other.ShowAllFiles;

                // The copy's event has no handlers yet, so the change notifications raised by
                // these Add calls reach nobody.
                for (int index = 0; index < other.ObjectSelection.Count; index++)
                {
                    this.ObjectSelection.Add(other.ObjectSelection[index].CreateCopy());
                }

            }
            catch (System.Exception ex)
            {
                // If an exception occurs, the copy is still returned, holding whatever was
                // assigned before the failure.
                System.Diagnostics.Debug.WriteLine("Exception in FlexListdefinition 4:" + ex.Message);
            }

            return;
        }

        /// <summary>
        /// Handlers attached to ObjectSelectionChanged are not carried over to the copy. Only data
        /// and settings are.
        /// </summary>
        public FlexListDefinition CreateCopy()
        {
            FlexListDefinition copy = new FlexListDefinition(this);

            return copy;
        }

        #endregion Life Cycle


        #region Properties


        /// <summary>
        /// Backing fields. The copy constructor writes several of them directly to bypass the logic
        /// in the SideBySide and GroupResult setters.
        /// </summary>
        private bool _sideBySide;
        private bool _sortResult;
        private string _ident;
        private string _name;
        private string _comment;
        private bool _groupResult;
        /// <summary>
        /// Filled by Load(Stream) from the out flag of the document load and passed on by the
        /// one-argument Save. A definition that was saved after loading therefore keeps the setting
        /// it was read with. It is false for a definition that was never loaded.
        /// </summary>
        private bool _writeDefinitionWithBom = false;

        /// <summary>
        /// The internal identification of the list definition.
        /// </summary>
        public string Ident
        {
            // A null value is replaced by "" on first read, so ToXmlElement, IsEqualTo and callers
            // never see null. The setter itself accepts null. The Name and Comment getters below
            // follow the same rule.
            get
            {
                if (_ident == null)
                {
                    _ident = "";
                }

                return _ident;
            }
            set
            {
                _ident = value;
            }
        }

        /// <summary>
        /// The name of the list definition, which is shown in the user interface.
        /// </summary>
        public string Name
        {
            get
            {
                if (_name == null)
                {
                    _name = "";
                }

                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// An additional comment for additional information.
        /// </summary>
        public string Comment
        {
            get
            {
                if (_comment == null)
                {
                    _comment = "";
                }

                return _comment;
            }
            set
            {
                _comment = value;
            }
        }

        /// <summary>
        /// The list has two separate lists (page) per page.
        /// </summary>
        public bool SideBySide
        {
            get
            {
                return _sideBySide;
            }
            // Each assignment raises ObjectSelectionChanged, even when the value does not change.
            // IsGroupable depends on this flag, but GroupResult is not re-evaluated here, so a
            // true GroupResult stays true after SideBySide is turned off.
            set
            {
                _sideBySide = value;

                this.OnObjectSelectionChanged();

                return;
            }
        }



        /// <summary>
        /// Written as an attribute only when true, and read back as false when the attribute is
        /// missing.
        /// </summary>
        public bool IncompleteSubSelections { get; set; }

        /// <summary>
        /// A collection of object selections.
        /// </summary>
        public FlexListObjectSelectionCollection ObjectSelection { get; protected set; }


        /// <summary>
        /// The view that is applied when the list is printed.
        /// </summary>
        public FlexListView View { get; set; }

        /// <summary>
        /// Gives callers the view through its table type. Null when there is no view.
        /// </summary>
        public TableModel Table2D
        {
            get
            {
                if (this.View == null)
                {
                    return null;
                }

                // The view is the table itself.
                return this.View;
            }
        }

        /// <summary>
        /// A true value is accepted only if IsGroupable holds at the moment of assignment.
        /// Otherwise the flag is forced to false, with no exception. Setting false always succeeds.
        /// </summary>
        public bool GroupResult
        {
            get
            {
                return this._groupResult;
            }
            set
            {
                if (value)
                {
                    if (this.IsGroupable)
                    {
                        this._groupResult = true;
                        return;
                    }
                }

                this._groupResult = false;
                return;
            }
        }

        /// <summary>
        /// True when SideBySide is set. Otherwise true when no object selection has any
        /// sub-selection, so an empty collection also counts as groupable. False as soon as one
        /// selection has sub-selections, or when an exception occurs.
        /// </summary>
        public bool IsGroupable
        {
            get
            {
                try
                {
                    if (this.SideBySide)
                    {
                        return true;
                    }

                    // The flag turns true at the first selection that has sub-selections. The loop
                    // then stops, and grouping is refused below.
                    bool allObjectSelectionsHaveNoSubSelections = false;
                    foreach (var objectSelection in this.ObjectSelection)
                    {
                        if (objectSelection.SubSelections.Count > 0)
                        {
                            allObjectSelectionsHaveNoSubSelections = true;
                            break;
                        }
                    }

                    if (!allObjectSelectionsHaveNoSubSelections)
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine("Exception in FlexListDefinition.IsGroupable:" + ex.Message);
                }

                return false;
            }
        }

        /// <summary>
        /// A plain flag. EnableSort also sets it, and in addition seeds a default sort level in the
        /// view.
        /// </summary>
        public bool SortResult
        {
            get
            {
                return this._sortResult;
            }
            set
            {
                this._sortResult = value;
            }
        }

        /// <summary>
        /// Starts as true in the constructor. Written only when true.
        /// </summary>
        public bool SimplifiedQuickFilter { get; set; }

        /// <summary>
        /// Written only when true, and read back as false when absent.
        /// </summary>
        public bool HidePageSelection { get; set; }

        /// <summary>
        /// Persisted through the default-included-files attribute rather than an attribute of its
        /// own name.
        /// </summary>
        public bool ShowAllFiles { get; set; }

        /// <summary>
        /// ShowAllFiles under the name the template preview uses (evaluate all circuits), and its
        /// reverse under the program's short name (the list covers the current file only).
        /// </summary>
        public bool _useAllCircuits { get { return ShowAllFiles; } }
        /// <summary>
        /// Read-only. Change it through ShowAllFiles.
        /// </summary>
        public bool CurrentFileOnly { get { return !ShowAllFiles; } }

        public bool ExcludeGlobalObjects { get; set; }

        /// <summary>
        /// The settings above under the names the list dialogs use.
        /// </summary>
        public bool AllowIncompleteSubSelection { get { return IncompleteSubSelections; } set { IncompleteSubSelections = value; } }
        /// <summary>
        /// These aliases read and write the same storage as the original properties. Setting
        /// IsGrouped therefore still goes through the IsGroupable check of GroupResult.
        /// </summary>
        public bool SimpleQuickFilter { get { return SimplifiedQuickFilter; } set { SimplifiedQuickFilter = value; } }
        public bool IsGrouped { get { return GroupResult; } set { GroupResult = value; } }
        /// <summary>
        /// Returns the collection instance itself, not a copy. Changes made through it raise
        /// ObjectSelectionChanged.
        /// </summary>
        public FlexListObjectSelectionCollection ListContext { get { return ObjectSelection; } }

        /// <summary>
        /// The display metrics (font size, line and cell spacing, lines per page) of the view.
        /// </summary>
        public TableDisplayProperties TableMetrics { get { return View == null ? null : View.DisplayProperties; } }

        /// <summary>
        /// The display metrics and the attribute column rename under the program's short names
        /// (the page update and the project tree use them).
        /// </summary>
        public TableDisplayProperties _f5f1e_ { get { return TableMetrics; } }

        /// <summary>
        /// Kept for the lists that are built in code (e.g. the internal list of the position
        /// numbers): the rows of branched objects stay visible.
        /// </summary>
        public bool AlwaysVisibleForked { get; set; }

        /// <summary>
        /// Kept for the lists that are built in code: the rows of single objects stay visible.
        /// </summary>
        public bool AlwaysVisibleSingularized { get; set; }

        #endregion Properties


        /// <summary>
        /// Raised by the SideBySide setter and by every change notification of the object selection
        /// collection.
        /// </summary>
        public event EventHandler ObjectSelectionChanged;

        /// <summary>
        /// Sends this definition as the sender, with empty event arguments. Nothing is raised when
        /// no handler is attached. Derived classes can override it to react before or instead of
        /// the handlers.
        /// </summary>
        protected virtual void OnObjectSelectionChanged()
        {
            if (this.ObjectSelectionChanged != null)
            {
                this.ObjectSelectionChanged(this, EventArgs.Empty);
            }

            return;
        }

        private void ObjectSelection_CollectionChanged(object sender, EventArgs e)
        {
            this.OnObjectSelectionChanged();

            return;
        }

        /// <summary>
        /// Uses the BOM setting remembered by the last Load(Stream), or false if nothing was
        /// loaded.
        /// </summary>
        public bool Save(string fileName)
        {
            return Save(fileName, this._writeDefinitionWithBom);
        }

        /// <summary>
        /// Builds the whole file in memory, in this order: declaration, root element with creator
        /// and version, a list-definitions section holding this definition, then an empty
        /// properties section. Only then does it write to the file. An exception at any step is
        /// caught, and the method returns false.
        /// </summary>
        public bool Save(string fileName, bool _writeWithBOM)
        {
            try
            {
                XmlDocument doc = new XmlDocument();

                // The declaration always names utf-8. Whether a byte order mark is written is
                // decided only by the flag passed on to the final save call.
                XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(xmldecl);

                // Root tag.
                XmlElement root = CreateRootElement(doc);
                doc.AppendChild(root);

                // List definition section.
                XmlElement definitionSection = CreateListDefinitionSection(doc);
                root.AppendChild(definitionSection);

                XmlElement definitionElement = this.ToXmlElement(doc);
                definitionSection.AppendChild(definitionElement);

                // Reserved section.
                XmlElement reservedSection = CreateReservedSection(doc);
                root.AppendChild(reservedSection);

                // The result of the document save is returned as the result of this method.
                return doc.Save(fileName, _writeWithBOM);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Exception in FlexListDefinition.Save:" + ex.Message);
            }

            return false;
        }

        private static XmlElement CreateRootElement(XmlDocument doc)
        {
            XmlElement root = doc.CreateElement(XmlTags.Fluidtools);
            root.AddAttribute(XmlTags.Creator, XmlTags.Creator_Value);
            root.AddAttribute(XmlTags.Version, XmlTags.Version_Value);

            return root;
        }

        private static XmlElement CreateListDefinitionSection(XmlDocument doc)
        {
            XmlElement section = doc.CreateElement(XmlTags.Section);
            section.AddAttribute(XmlTags.Type, XmlTags.ListDefinitions);

            return section;
        }

        private static XmlElement CreateReservedSection(XmlDocument doc)
        {
            XmlElement section = doc.CreateElement(XmlTags.Section);
            section.AddAttribute(XmlTags.Type, XmlTags.Properties);
            return section;
        }

        /// <param name="settings">The settings for the created XmlWriter. Must be an "UTF-16" encoded writer.</param>
        public bool WriteTo(System.IO.Stream stream, System.Xml.XmlWriterSettings settings = null)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

                XmlElement definitionElement = this.ToXmlElement(doc);

                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    definitionElement.WriteTo(writer);
                }

                return true;
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Exception in FlexListdefinition.WriteTo:" + ex.Message);
            }

            return false;
        }

        /// <param name="writer">Attention, the internal xml document selection is not compatible with the target writer.</param>
        public bool WriteTo(System.Xml.XmlWriter writer)
        {
            try
            {
                // The document only serves as a factory for the element. The element is never
                // attached to it.
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

                XmlElement definitionElement = this.ToXmlElement(doc);

                definitionElement.WriteTo(writer);

                return true;
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Exception in FlexListdefinition.WriteTo:" + ex.Message);
            }

            return false;
        }


        /// <summary>
        /// Creates the element in the given document but does not attach it; the caller must append
        /// it. Options are written as attributes only when they are true or non-empty, and Load
        /// restores missing ones as false or "". Children follow in a fixed order: comment, object
        /// selections, view. On an exception, the element is returned with whatever was added up to
        /// that point.
        /// </summary>
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement definitionNode = doc.CreateElement(XmlTags.ListDefinition);

            try
            {
                // The getter never returns null, so this check only skips the empty string.
                if (!string.IsNullOrEmpty(this.Ident))
                {
                    definitionNode.AddAttribute(XmlTags.Ident, this.Ident);
                }

                if (!string.IsNullOrEmpty(this.Name))
                {
                    definitionNode.AddAttribute(XmlTags.Name, this.Name);
                }

                if (this.SideBySide)
                {
                    definitionNode.AddAttribute(XmlTags.SideBySide, this.SideBySide);
                }

                if (this.GroupResult)
                {
                    definitionNode.AddAttribute(XmlTags.GroupResult, this.GroupResult);
                }
                if (SortResult)
                {
                    definitionNode.AddAttribute(XmlTags.SortResult, this.SortResult);
                }

                if (this.IncompleteSubSelections)
                {
                    definitionNode.AddAttribute(XmlTags.IncompleteSubSelections, this.IncompleteSubSelections);
                }

                if (this.SimplifiedQuickFilter)
                {
                    definitionNode.AddAttribute(XmlTags.SimplifiedQuickFilter, this.SimplifiedQuickFilter);
                }

                if (this.HidePageSelection)
                {
                    definitionNode.AddAttribute(XmlTags.HidePageSelection, this.HidePageSelection);
                }
                
                if (this.ExcludeGlobalObjects)
                {
                    definitionNode.AddAttribute(XmlTags.ExcludeGlobalObjects, this.ExcludeGlobalObjects);
                }

                // Unlike the other options, this attribute is written on every save, with one of
                // two values.
                if (this.ShowAllFiles)
                {
                    definitionNode.AddAttribute(XmlTags.DefaultIncludedFiles, XmlTags.AllFiles);
                }
                else
                {
                    definitionNode.AddAttribute(XmlTags.DefaultIncludedFiles, XmlTags.CurrentFile);
                }
                

                // Comment node.
                if (!string.IsNullOrEmpty(this.Comment))
                {
                    XmlElement commentNode = doc.CreateElement(XmlTags.Comment);
                    commentNode.InnerText = this.Comment;
                    definitionNode.AppendChild(commentNode);
                }

                // Object selections.
                if (this.ObjectSelection != null && this.ObjectSelection.Count > 0)
                {
                    // Each selection serializes itself, and the children keep the collection
                    // order. IsEqualTo and Load rely on that order.
                    foreach (FlexListObjectSelection objectSelection in this.ObjectSelection)
                    {
                        var objectSelectionNode = objectSelection.Save(doc);
                        definitionNode.AppendChild(objectSelectionNode);
                    }
                }

                // View node.
                if (this.View != null)
                {
                    // The view writes itself under the element name "view". A null result adds
                    // nothing, and a definition saved that way fails IsValidListDefinition.
                    XmlElement viewNode = this.View.ToXmlElement(doc, XmlTags.View);
                    if (viewNode != null)
                    {
                        definitionNode.AppendChild(viewNode);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Exception in FlexListDefinition.ToXmlElement:" + ex.Message);
            }

            return definitionNode;
        }


        /// <summary>
        /// Opens the file read-only and closes it after loading. A missing or locked file throws
        /// inside the try block and gives false.
        /// </summary>
        public bool Load(string fileName)
        {
            try
            {
                using (System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    return this.Load(fileStream);
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Exception in FlexListdefinition.FromFile:" + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// The document load reports success and fills _writeDefinitionWithBom. That field is
        /// updated even when no definition element is found later.
        /// </summary>
        public bool Load(System.IO.Stream stream)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

                if (!doc.Load(stream, out _writeDefinitionWithBom))
                {
                    return false;
                }

                // The "//" prefix searches the whole document. The first list-definition element
                // is used both in a full Save file, where it sits inside a section, and in WriteTo
                // output, where it is the root.
                string xPath = "//" + XmlTags.ListDefinition;
                System.Xml.XmlNode definitionNode = doc.SelectSingleNode(xPath);

                if (definitionNode != null)
                {
                    return this.Load(definitionNode);
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Exception in FlexListdefinition.FromFile:" + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Overwrites every option attribute, using false or "" for missing ones. The comment is
        /// replaced only if a comment child exists, so a previous comment otherwise survives. The
        /// same goes for the object selections, which are replaced only if at least one
        /// object-selection child exists. The view is loaded into the existing View instance. A
        /// null node gives false, and an exception gives false after a partial update.
        /// </summary>
        public bool Load(System.Xml.XmlNode definitionNode)
        {
            try
            {
                if (definitionNode != null)
                {
                    this.Ident = definitionNode.GetAttributeAsString(XmlTags.Ident, "");
                    this.Name = definitionNode.GetAttributeAsString(XmlTags.Name, "");
                    // Must come before GroupResult, because IsGroupable reads SideBySide. This
                    // assignment also raises ObjectSelectionChanged.
                    this.SideBySide = definitionNode.GetAttributeAsBool(XmlTags.SideBySide, false);
                    // IsGroupable still sees the selections held before this load, because they
                    // are replaced only further down. On a new, empty definition every true value
                    // is accepted.
                    this.GroupResult = definitionNode.GetAttributeAsBool(XmlTags.GroupResult, false);
                    this.SortResult = definitionNode.GetAttributeAsBool(XmlTags.SortResult, false);
                    this.IncompleteSubSelections = definitionNode.GetAttributeAsBool(XmlTags.IncompleteSubSelections, false);
                    this.SimplifiedQuickFilter = definitionNode.GetAttributeAsBool(XmlTags.SimplifiedQuickFilter, false);
                    this.HidePageSelection = definitionNode.GetAttributeAsBool(XmlTags.HidePageSelection, false);
                    this.ExcludeGlobalObjects = definitionNode.GetAttributeAsBool(XmlTags.ExcludeGlobalObjects, false);
                    // The comparison ignores case, and a missing attribute counts as all-files.
                    // For example, "Current-File" gives false, while "none" or any other value
                    // gives true.
                    if (string.Equals(definitionNode.GetAttributeAsString(XmlTags.DefaultIncludedFiles, XmlTags.AllFiles), XmlTags.CurrentFile, StringComparison.OrdinalIgnoreCase))
                    {
                        this.ShowAllFiles = false;
                    }
                    else
                    {
                        this.ShowAllFiles = true;
                    }


                    string commentXPath = XmlTags.Comment;
                    // A relative path, so only a direct child named comment is found.
                    System.Xml.XmlNode commentNode = definitionNode.SelectSingleNode(commentXPath);
                    if (commentNode != null)
                    {
                        this.Comment = commentNode.InnerText;
                    }

                    string ObjectSelectionXPath = XmlTags.ObjectSelection;
                    // Only direct children are matched. Selections whose own Load returns false
                    // are skipped, so the collection can end up shorter than the number of
                    // elements in the file.
                    System.Xml.XmlNodeList objectSelectionNodes = definitionNode.SelectNodes(ObjectSelectionXPath);
                    if (objectSelectionNodes != null && objectSelectionNodes.Count > 0)
                    {
                        this.ObjectSelection.Clear();

                        foreach (System.Xml.XmlNode node in objectSelectionNodes)
                        {
                            FlexListObjectSelection objectSelection = new FlexListObjectSelection();
                            if (objectSelection.Load(node))
                            {
                                this.ObjectSelection.Add(objectSelection);
                            }
                        }
                    }

                    string viewXPath = XmlTags.View;
                    System.Xml.XmlNode viewNode = definitionNode.SelectSingleNode(viewXPath);
                    if (viewNode != null)
                    {
                        // The result of the view's Load is ignored, and the method still reports
                        // success below.
                        this.View.Load(viewNode);
                    }

                    return true;
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Exception in FlexListdefinition.FromXmdlnodelement:" + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Returns false for a null or empty name and for a file that does not exist, before any
        /// attempt to open it. Otherwise the stream check decides.
        /// </summary>
        public static bool IsValidListDefinition(string fileName)
        {
            try
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    return false;
                }

                if (!System.IO.File.Exists(fileName))
                {
                    return false;
                }

                using (System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    return IsValidListDefinition(fileStream);
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Exception in FlexListDefinition.IsValidListDefinitionFile:" + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Accepts a document when its first list-definition element has at least one direct
        /// object-selection child and one view child. Attributes and contents are not checked. A
        /// definition saved with no object selections has no object-selection child, so its file is
        /// reported as invalid even though Load would read it.
        /// </summary>
        public static bool IsValidListDefinition(Stream stream)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // The BOM flag is needed by the load call but not used here.
                bool _writeWithBom;
                if (!doc.Load(stream, out _writeWithBom))
                {
                    return false;
                }

                string xPath = "//" + XmlTags.ListDefinition;
                System.Xml.XmlNode definitionNode = doc.SelectSingleNode(xPath);

                if (definitionNode != null)
                {
                    string objectSelectionXPath = XmlTags.ObjectSelection;
                    string viewXPath = XmlTags.View;
                    if (definitionNode.SelectSingleNode(objectSelectionXPath) != null && definitionNode.SelectSingleNode(viewXPath) != null)
                    {
                        return true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Exception in FlexListDefinition.IsValidListDefinition:" + ex.Message);
            }

            return false;
        }



        /// <summary>
        /// Compares the definitions field by field, using ordinal string comparison. A null other
        /// gives false, and the same reference gives true. Selections are compared pairwise by
        /// index, so the same selections in a different order are not equal. Event handlers, the
        /// BOM flag and the AlwaysVisible flags are not compared, and any exception gives false.
        /// </summary>
        public bool IsEqualTo(FlexListDefinition other)
        {
            try
            {
                if (other == null)
                {
                    return false;
                }

                if (object.ReferenceEquals(this, other))
                {
                    return true;
                }

                // The getters map null to "", so a null ident and an empty ident compare as equal.
                // The same holds for the name and the comment below.
                if (!string.Equals(this.Ident, other.Ident))
                {
                    return false;
                }

                if (!string.Equals(this.Name, other.Name))
                {
                    return false;
                }

                if (!string.Equals(this.Comment, other.Comment))
                {
                    return false;
                }

                if (this.SideBySide != other.SideBySide)
                {
                    return false;
                }

                if (this.GroupResult != other.GroupResult)
                {
                    return false;
                }

                if (this.SortResult != other.SortResult)
                {
                    return false;
                }

                if (this.IncompleteSubSelections != other.IncompleteSubSelections)
                {
                    return false;
                }

                if (this.SimplifiedQuickFilter != other.SimplifiedQuickFilter)
                {
                    return false;
                }

                if (this.HidePageSelection != other.HidePageSelection)
                {
                    return false;
                }

                if (this.ExcludeGlobalObjects != other.ExcludeGlobalObjects)
                {
                    return false;
                }

                if (this.ShowAllFiles != other.ShowAllFiles)
                {
                    return false;
                }

                if (this.ObjectSelection == null && other.ObjectSelection != null)
                {
                    return false;
                }

                if (this.ObjectSelection != null && other.ObjectSelection == null)
                {
                    return false;
                }

                // Reached only when both collections are present. A difference in count ends the
                // comparison before any element is compared.
                if (this.ObjectSelection.Count != other.ObjectSelection.Count)
                {
                    return false;
                }

                for (int index = 0; index < this.ObjectSelection.Count; index++)
                {
                    if (!this.ObjectSelection[index].IsEqualTo(other.ObjectSelection[index]))
                    {
                        return false;
                    }
                }

                if (this.View == null && other.View != null)
                {
                    return false;
                }

                if (this.View != null && other.View == null)
                {
                    return false;
                }

                // When this point is reached with a non-null view, other.View is non-null too,
                // because of the two checks above.
                if (this.View != null && !this.View.IsEqualTo(other.View))
                {
                    return false;
                }

                return true;
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Exception in FlexListdefinition.IsEqualTo: Compare list definition" + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// The flag is set first, so it stays true even if the view access below throws. When the
        /// view's sorting has no levels, level 0 gets a list holding one criterion built with 0.
        /// Existing sort levels are left unchanged.
        /// </summary>
        public void EnableSort()
        {
            try
            {
                this._sortResult = true;

                if (this.View.Sorting.IsEmpty)
                {
                    FlexListSortCriteriaList sortCriteriaLevel0 = new FlexListSortCriteriaList();
                    sortCriteriaLevel0.Add(new FlexListSortCriterion(0));

                    this.View.Sorting.Levels[0] = sortCriteriaLevel0;
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Exception in FlexListdefinition.EnableSort: Enable sorting in list" + ex.Message);
            }

            return;
        }


        /// <summary>
        /// Forwards to the view, or returns None when there is no view. The style and divider
        /// methods below follow the same pattern, with false as the result when there is no view.
        /// </summary>
        public ValdeVan.FluidTools.Table.Base.Table2D.PointOnEdgeResult PointOnEdge(System.Drawing.Point point, int epsilon)
        {
            if (this.View == null)
            {
                return ValdeVan.FluidTools.Table.Base.Table2D.PointOnEdgeResult.None;
            }

            return this.View.PointOnEdge(point, epsilon);
        }

        public bool MoveColumnDivider(Point point, int epsilon, int index, bool maintainTableWidth)
        {
            if (this.View == null)
            {
                return false;
            }

            return this.View.MoveColumnDivider(point, epsilon, index, maintainTableWidth);
        }

        public bool MoveRowDivider(Point point, int epsilon, int index, bool maintainHeightOfHeader)
        {
            if (this.View == null)
            {
                return false;
            }

            return this.View.MoveRowDivider(point, epsilon, index, maintainHeightOfHeader);
        }

        public bool ApplyUniformStyle(ValdeVan.FluidTools.Table.Base.TableStyleChangeParams styleChangeParams)
        {
            if (this.View == null)
            {
                return false;
            }

            return this.View.ApplyUniformStyle(styleChangeParams);
        }

        /// <summary>
        /// The collector is passed by reference, so the view may fill it or replace the caller's
        /// instance.
        /// </summary>
        public bool CollectUsedTableStyles(ref ValdeVan.FluidTools.Table.Base.UsedTableStyles usedTableStyles)
        {
            if (this.View == null)
            {
                return false;
            }

            return this.View.CollectUsedTableStyles(ref usedTableStyles);
        }

        public bool UnifyStyles()
        {
            if (this.View == null)
            {
                return false;
            }

            return this.View.UnifyStyles();
        }


        /// <summary>
        /// Collects all possible values of the given property name of all the objects by the given flexListObjectSelection object.
        /// </summary>
        /// <param name="flexListObjectSelection">The selected object.</param>
        /// <param name="rootObject">The root object of the list.</param>
        /// <param name="propertyName">The name of the property which is to be examined.</param>
        /// <returns>Collected string values of the property.</returns>
        public string[] CollectPropertyValues(FlexListObjectSelection flexListObjectSelection, IFlexListObject rootObject, string propertyName)
        {
            // The given selection is first resolved to the matching one inside this definition's
            // selection tree. Objects are then selected from the root object, and the named
            // property is read from the first object of each non-root node. The result holds
            // distinct, non-empty, sorted values. For example, the values B, A, B and "" give A
            // and B. A null or empty input gives an empty array, and so does any exception.
            try
            {
                if ((flexListObjectSelection == null) || string.IsNullOrEmpty(propertyName))
                {
                    return new string[] { };
                }

                // Get flexListObjectSelection object in the list object selection collection (including the sub selection collection of the object selection)
                FlexListObjectSelection selectionOfListDefinition = this.FindObjectSelectionInSelectionSubTree(flexListObjectSelection);

                if (selectionOfListDefinition == null)
                {
                    return new string[] { };
                }

                ISimpleTreeNode<IFlexListObject[]> selectedNodes = selectionOfListDefinition.SelectObjects(
                                                                                                            rootObject,
                                                                                                            false,
                                                                                                            false,
                                                                                                            null,
                                                                                                            false);
                if (selectedNodes == null)
                {
                    return new string[] { };
                }

                // Collecting the values in a hashed set for performance,
                // to prevent the slow find operation in a list with High times complexity
                var set = new System.Collections.Generic.HashSet<string>();
                // The order of the tree walk does not matter, because the final sort fixes the
                // order of the result.
                foreach (var node in selectedNodes)
                {
                    // The root node holds the list's root object, not a selected one.
                    if (!node.IsRoot)
                    {
                        // Only the first object in each node's data is read. Any other objects in
                        // that node do not contribute values.
                        string value = node.Data[0].GetPropertyValue(propertyName, null).GetValue();
                        if (string.IsNullOrEmpty(value) == false && !set.Contains(value))
                        {
                            set.Add(value);
                        }
                    }
                }

                // Move values from hashed set
                // to a list and sort them.
                var listOfValues = new System.Collections.Generic.List<string>(set);
                // List<string>.Sort uses the default comparer, so the order follows the current
                // culture, not ordinal order.
                listOfValues.Sort();

                return listOfValues.ToArray();
            }
            catch
            {
            }

            return new string[] { };
        }


        /// <summary>
        /// Scans the view's position row template once per column and records the index of each
        /// marker it finds. When a marker occurs in several columns, the last one wins. The result
        /// is true only when both the part-number marker and the supplier marker are found.
        /// Quantity and the two ident codes are optional and stay -1 when missing. For example,
        /// quantity in column 1, part number in 2 and supplier in 3 gives 2, 3 and 1, and true.
        /// </summary>
        internal bool IdentifyOnlineShoppingBasketColumns(out int indexOfPartNumber, out int indexOfSupplier, out int indexOfQuantityNumber, out int indexOfIdentCode1, out int indexOfIdentCode2)
        {
            // Every out value is set before the try block, so a caller gets -1 for everything on
            // an early return or an exception.
            indexOfPartNumber = -1;
            indexOfSupplier = -1;
            indexOfQuantityNumber = -1;
            indexOfIdentCode1 = -1;
            indexOfIdentCode2 = -1;

            try
            {
                if (this.View == null)
                {
                    return false;
                }

                string[] positionRowTemplate = this.View.GetPositionRowTemplate();

                for (int loopindex = 0; loopindex < this.View.Columns.Count; loopindex++)
                {
                    // The template is indexed by column number, so a template with fewer entries
                    // than there are columns throws, and the method returns false.
                    if (!string.IsNullOrEmpty(positionRowTemplate[loopindex]))
                    {
                        if (positionRowTemplate[loopindex].Contains("dki-attribute[~DKIPartNumber]"))
                        {
                            indexOfPartNumber = loopindex;
                        }
                        if (positionRowTemplate[loopindex].Contains("user-attribute[~DKISupplier]"))
                        {
                            indexOfSupplier = loopindex;
                        }
                        // The quantity marker needs an exact match, while the other markers match
                        // as substrings of the template entry.
                        if (positionRowTemplate[loopindex] == "quantity")
                        {
                            indexOfQuantityNumber = loopindex;
                        }
                        if (positionRowTemplate[loopindex].Contains("dki-attribute[~DKIIdentCode1]"))
                        {
                            indexOfIdentCode1 = loopindex;
                        }
                        if (positionRowTemplate[loopindex].Contains("dki-attribute[~DKIIdentCode2]"))
                        {
                            indexOfIdentCode2 = loopindex;
                        }
                    }
                }

                if (indexOfPartNumber > -1 && indexOfSupplier > -1)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Exception in FlexListdefinition.IdentifyOnlineShoppingBasketColumns: Unrecognized column" + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Discards the column indices and reports only whether the part-number column and the
        /// supplier column are both present.
        /// </summary>
        public bool IdentifyOnlineShoppingBasketColumns()
        {
            int indexOfPartNumber;
            int indexOfSupplier;
            int indexOfQuantityNumber;
            int indexOfIdentCode1;
            int indexOfIdentCode2;

            return this.IdentifyOnlineShoppingBasketColumns(out indexOfPartNumber, out indexOfSupplier, out indexOfQuantityNumber, out indexOfIdentCode1, out indexOfIdentCode2);
        }

        /// <summary>
        /// Works in two passes. Column headings equal to oldName, compared ordinally, are replaced
        /// by newName. Then every string cell has "attribute[oldName]" replaced by
        /// "attribute[newName]". The closing bracket keeps "Len" from matching "attribute[Length]".
        /// Because the replacement is a substring match, "user-attribute[Len]" is renamed too. A
        /// null view or an empty name does nothing.
        /// </summary>
        public void RenameAttribut(string oldName, string newName)
        {
            try
            {
                if (this.View == null)
                {
                    return;
                }

                if (string.IsNullOrEmpty(oldName))
                {
                    return;
                }
                if (string.IsNullOrEmpty(newName))
                {
                    return;
                }

                // Columns whose property object is of another type are skipped, and their headings
                // are left unchanged.
                foreach (IColumnProperties columnObject in this.View.Columns)
                {
                    FlexListColumnProperties MyColumnObject = columnObject as FlexListColumnProperties;

                    if (MyColumnObject != null)
                    {
                        if (string.Equals(MyColumnObject.Heading, oldName, StringComparison.Ordinal))
                        {
                            MyColumnObject.Heading = newName;
                        }
                    }
                }

                string oldFullName = string.Format("attribute[{0}]", oldName);
                string newFullName = string.Format("attribute[{0}]", newName);

                foreach (CellBase cell in this.View.Cells)
                {
                    // Cells whose content is not a string are left unchanged.
                    string cellContent = cell.Content as string;

                    if (cellContent != null)
                    {
                        cell.Content = cellContent.Replace(oldFullName, newFullName);
                    }
                }


            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Exception in FlexListdefinition.RenameAttribut: Rename allreday exiting column names" + ex.Message);
            }

            return;
        }

        public void CorrectInitialSelectionInCableAndTerminalstripReports(IFlexListObject rootObject)
        {

            // Every guard returns without changes. The method only acts when the first selection
            // is of class "cable" or "terminal-strip", has a non-empty filter, and that filter's
            // first criterion is a designation comparison with exactly one of the two values named
            // below. All comparisons are ordinal and case-sensitive.
            if (rootObject == null) return;

            if (this.ObjectSelection == null || this.ObjectSelection.Count == 0) return;
            if (this.ObjectSelection[0].Filter == null || this.ObjectSelection[0].Filter.IsEmpty) return;
            if (!string.Equals(this.ObjectSelection[0].ObjectClass, "cable") && !string.Equals(this.ObjectSelection[0].ObjectClass, "terminal-strip")) return;


            // Korrektion nur, wenn der gesuchte Selektionsfilter für die Objektklasse "cable" oder "terminal-strip" für
            // Kennzeichenblock ein Ausdruck der Haupt Kennzeichnung, also die Blockebene "1" ist:
            //   e.g.  "-W1" oder "-X1"
            // Ansonsten wird nichts getan.

            try
            {


                FlexListFilterCriterion criterion = this.ObjectSelection[0]?.Filter?.Criteria[0];

                if (criterion == null) return;

                if (!criterion.IsComparison) return;

                if (!string.Equals(criterion.Property, "designation")) return;

                if (!string.Equals(criterion.Value, "-W1") && !string.Equals(criterion.Value, "-X1")) return;


                // The selection is evaluated against the root object. If anything in this
                // evaluation throws, the empty catch leaves the definition unchanged.
                List<FlexListObjectSelection.SelectionData> subTreeCompileData = new List<FlexListObjectSelection.SelectionData>(this.ObjectSelection[0].SelectObjectsPublic(rootObject, null));

                if (subTreeCompileData == null || subTreeCompileData.Count == 0) return;
                if (subTreeCompileData[0].AcceptedObjects == null || subTreeCompileData[0].AcceptedObjects.Count == 0) return;

                foreach (FlexListObjectSelection.SelectionData selectedData in subTreeCompileData)
                {
                    // All elements of subTree all of same filter properties, therefore only the first one must be checked.
                    if (string.Equals(subTreeCompileData[0].FilterCriterion.Property, "designation"))
                    {
                        if (string.Equals(subTreeCompileData[0].FilterCriterion.Value, "-W1") || string.Equals(subTreeCompileData[0].FilterCriterion.Value, "-X1"))
                        {
                            // The first accepted entry replaces the filter value in place, so the
                            // definition itself changes, and a later Save writes the new value.
                            this.ObjectSelection[0].Filter.Criteria[0].Value = subTreeCompileData[0].AcceptedObjects[0];
                        }


                    }

                }
            }
            catch {}
        }


        /// <summary>
        /// Sums the column widths, each rounded up to a whole pixel, to get each column's right
        /// edge. It returns the index of the first column whose right edge lies within point.X ±
        /// epsilon. With widths 10.2, 20 and 30, the edges are 11, 31 and 61, so x = 30 with
        /// epsilon 2 gives column 1. It returns -1 for no view or columns, a negative epsilon, a
        /// point too far left or up, or no match.
        /// </summary>
        private int FindColumnIndexForPixelIndex(Point point, int epsilon)
        {
            if (this.View == null || this.View.Columns.Count == 0)
            {
                return -1;
            }

            if (epsilon < 0)
            {
                return -1;
            }

            if (point.X + epsilon < 0 || point.Y + epsilon < 0)
            {
                return -1;
            }

            int lowerLimit = (point.X - epsilon);
            int upperLimit = (point.X + epsilon);
            int columnWidth0 = Convert.ToInt32(Math.Ceiling(this.View.Columns[0].Width));

            int columnCounter = 1;
            while (columnCounter <= this.View.Columns.Count)
            {
                // Only right edges are tested. A point near x = 0 matches nothing unless the first
                // column is narrower than epsilon.
                if (lowerLimit <= columnWidth0 && columnWidth0 <= upperLimit)
                {
                    return (columnCounter - 1);
                }

                if (columnCounter < this.View.Columns.Count)
                {
                    columnWidth0 += Convert.ToInt32(Math.Ceiling(this.View.Columns[columnCounter].Width));
                }

                columnCounter++;
            }

            return -1;
        }

        /// <summary>
        /// Works like the column search, on the Y axis with row heights. After the last real row it
        /// keeps adding the last row's height, and any match there returns the last row index. With
        /// two rows of height 5, the edges are 5, 10, 15 and so on, so y = 15 with epsilon 1 gives
        /// 1. It returns -1 when the running edge reaches the upper limit without a match.
        /// </summary>
        private int FindRowIndexForPixelIndex(Point point, int epsilon)
        {
            if (this.View == null || this.View.Columns.Count == 0)
            {
                return -1;
            }

            if (epsilon < 0)
            {
                return -1;
            }

            if (point.X + epsilon < 0 || point.Y + epsilon < 0)
            {
                return -1;
            }

            int lowerLimit = (point.Y - epsilon);
            int upperLimit = (point.Y + epsilon);
            int rowHeight0 = Convert.ToInt32(Math.Ceiling(this.View.Rows[0].Height));

            int rowCounter = 1;
            // The do-while loop always tests at least the first edge before checking the end
            // condition.
            do
            {
                if (lowerLimit <= rowHeight0 && rowHeight0 <= upperLimit)
                {
                    if (rowCounter < this.View.Rows.Count)
                    {
                        return (rowCounter - 1);
                    }

                    return (this.View.Rows.Count - 1);
                }

                if (rowCounter < this.View.Rows.Count)
                {
                    rowHeight0 += Convert.ToInt32(Math.Ceiling(this.View.Rows[rowCounter].Height));
                }
                else
                {
                    rowHeight0 += Convert.ToInt32(Math.Ceiling(this.View.Rows[this.View.Rows.Count - 1].Height));
                }

                rowCounter++;
            }
            while (rowHeight0 < upperLimit);

            return -1;
        }

        /// <summary>
        /// Asks each top-level selection, in collection order, to search its own subtree, and
        /// returns the first selection found. It returns null when nothing matches or when there is
        /// no collection.
        /// </summary>
        internal FlexListObjectSelection FindObjectSelectionInSelectionSubTree(FlexListObjectSelection selectionToSearch)
        {
            if (this.ObjectSelection == null)
            {
                return null;
            }

            foreach (var objectSelection in this.ObjectSelection)
            {
                var foundObjectSelection = objectSelection.FindObjectSelectionInSelectionSubTree(selectionToSearch);
                if (foundObjectSelection != null)
                {
                    return foundObjectSelection;
                }
            }

            return null;
        }
    }
}
