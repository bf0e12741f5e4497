/*
 * Holds a tree of template items under a root folder item and keeps it in step with the file
 * system and with user actions. The refresh methods walk a snapshot of the nodes from AllNodes and
 * rebuild directory nodes from each directory's FindTemplates result, which goes through the item
 * service. AddNode_RecentlyAdded places a newly used file beneath the user template directory, or
 * else in a "~LabelRecentlyAdded" folder. Many methods take one private lock and swallow
 * exceptions, returning null, false or an empty string instead. TemplateTreeConverter turns a tree
 * into Base64-encoded UTF-16 XML text and back for string-based settings storage.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using ValdeVan.Common;
using ValdeVan.FluidTools.Config.Base.IO;

namespace ValdeVan.FluidTools.Config.Base.Templates {
    /// <summary>
    /// A TemplateTree contains the Data (of its root nodes) and a list of its sub items.
    /// It also provides methods for searching or expanding by querying operation system information (via
    /// TemplateDirectory) or user defined templates.
    /// </summary>
    [TypeConverterAttribute(typeof(TemplateTreeConverter))]
    public class TemplateTree {

        /// <summary>
        /// Shared by every tree whose service was never set. Because it is static, all such trees
        /// use this same instance.
        /// </summary>
        protected static readonly ITemplateItemService m_DefaultItemService = new DefaultTemplateItemService();

        private ITemplateItemService m_ItemService;
        public ITemplateItemService ItemService {
            // Falls back to the shared default, so the getter never returns null. Assigning null
            // restores the fallback.
            get { return m_ItemService ?? m_DefaultItemService; }
            set { m_ItemService = value; }
        }

        /// <summary>
        /// ItemService under the name the template dialogs set it by.
        /// </summary>
        public ITemplateItemService TemplateItemService {
            get { return ItemService; }
            set { ItemService = value; }
        }

        public bool HasItemService {
            // True only after a service was assigned explicitly; the default fallback does not
            // count, and Renamable depends on this distinction.
            get { return m_ItemService != null; }
        }

        #region private data member variables
        /// <summary>
        /// Starts with null data, which the constructors replace with a TemplateRootFolder.
        /// SetUserTemplateDirectory can swap in a whole new node, so nodes taken from Root before
        /// that call are no longer part of the tree.
        /// </summary>
        private SimpleTreeNode<ITemplateItem> m_root = new SimpleTreeNode<ITemplateItem>(null);
        /// <summary>
        /// Guards tree walks and rebuilds. C# lock is reentrant, so methods that already hold it
        /// can still call AllNodes, which takes it again.
        /// </summary>
        private readonly object _treeNodeAccessLock = new object();

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of a TemplateTree.
        /// </summary>
        public TemplateTree(string tempTitle, string defExt) {
            m_root.Data  = new TemplateRootFolder(tempTitle, defExt);
        }
        /// <summary>
        /// Initializes a new instance of a TemplateTree.
        /// </summary>
        public TemplateTree(string tempTitle, string defExt, string otherFiles) {
            m_root.Data = new TemplateRootFolder(tempTitle, defExt, otherFiles);
        }

        /// <summary>
        /// Inits new instance of a TemplateTree as copy of another.
        /// </summary>
        protected TemplateTree(TemplateTree copy) {
            // copy item service reference by value as well
            ItemService     = copy.ItemService;

            // copy m_root manually
            m_root.Data     = copy.Root.Data.CreateCopy();

            // copy tree structure
            foreach (var item in copy.Children) {
                // Each top-level subtree is deep-copied, so the new tree shares no nodes or items
                // with the source.
                CopyRecursive(m_root, item);
            }
        }

        /// <summary>
        /// Copies child's data through CreateCopy, attaches it under parent with AddChild, then
        /// recurses depth-first into child's children in enumeration order. It takes no lock of its
        /// own.
        /// </summary>
        public void CopyRecursive(ISimpleTreeNode<ITemplateItem> parent, ISimpleTreeNode<ITemplateItem> child) {
            ISimpleTreeNode<ITemplateItem> newChild = parent.AddChild(child.Data.CreateCopy());

            foreach (var item in child.Children) {
                CopyRecursive(newChild, item);
            }
        }

        public TemplateTree CreateCopy() {
            return new TemplateTree(this);
        }
        #endregion

        #region properties

        /// <summary>
        /// The root node of the template tree.
        /// </summary>
        public ISimpleTreeNode<ITemplateItem> Root {
            get {
                return m_root;
            }
        }

        /// <summary>
        /// Data of the tree from root node for faster access.
        /// </summary>
        public TemplateRootFolder RootData {
            get {
                // Null when the root data is not a TemplateRootFolder; the filter and extension
                // methods then throw inside their try blocks and return an empty string.
                return m_root.Data as TemplateRootFolder;
            }
        }

        /// <summary>
        /// List of sub items below.
        /// </summary>
        public ICollection<ISimpleTreeNode<ITemplateItem>> Children {
            get {
                return m_root.Children;
            }
            set {
                // Replaces the root's child collection outright without taking the lock.
                m_root.Children = value;
            }
        }
        /// <summary>
        /// Insert a node as a child node of m_root node
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ISimpleTreeNode<ITemplateItem> AddChild(ITemplateItem data) {
            // Adds at top level, directly under the root, without taking the lock.
            return m_root.AddChild(data);
        }
        #endregion

        #region public interface
        /// <summary>
        /// Returns all nodes of the tree in a new list. This list does no longer refer to this tree!
        /// </summary>
        /// <returns></returns>
        public IList<ISimpleTreeNode<ITemplateItem>> AllNodes {
            // Walks the root's enumeration into a fresh list, skipping the root node itself.
            // Callers can then change the tree while iterating over the snapshot. Returns null if
            // the walk throws.
            get {
                try {
                    lock (_treeNodeAccessLock) {
                        var nodes = new List<ISimpleTreeNode<ITemplateItem>>();
                        foreach(var node in m_root) {
                            if(!node.IsRoot) nodes.Add(node);
                        }
                        return nodes;
                    }
                }
                catch(Exception) {
                }

                return null;
            }
        }

        /// <summary>
        /// Compares the root data, then both flattened node lists position by position on Level and
        /// item equality, so the two trees must enumerate in the same order. Example: with the same
        /// three items and one of them moved one level deeper, that position has a Level mismatch
        /// and the result is false.
        /// </summary>
        public bool IsEqualTo(TemplateTree other) {
            try {
                // handle null-or-null pairs
                if (other == null)
                    return false;

                // quick check for same object instance
                if (this == other)
                    return true;

                // root data
                if (Root.Data != null && !Root.Data.IsEqualTo(other.Root.Data))
                    return false;

                // If either snapshot is null, this constructor throws and the catch below turns
                // that into false.
                var myNodes     = new List<ISimpleTreeNode<ITemplateItem>>(AllNodes);
                var otherNodes  = new List<ISimpleTreeNode<ITemplateItem>>(other.AllNodes);

                if (myNodes.Count != otherNodes.Count)
                    return false;

                // compare all nodes
                for (int i = 0; i < myNodes.Count; i++) {
                    // same hierarchy level and data?
                    if(myNodes[i].Level != otherNodes[i].Level)
                        return false;
                    // A null item matches only another null item; this check and the next cover
                    // the two mixed pairings.
                    if(myNodes[i].Data == null && otherNodes[i].Data != null)
                        return false;
                    if(myNodes[i].Data != null && otherNodes[i].Data == null)
                        return false;
                    if(myNodes[i].Data != null && !myNodes[i].Data.IsEqualTo(otherNodes[i].Data))
                        return false;
                    }
                return true;
                }
            catch(Exception) {
                }

            return false;
            }

        /// <summary>
        /// Searchs any directory declared in the tree for templates and puts them in the tree of templates.
        /// </summary>
        /// <param name="basePath"></param>
        /// <returns></returns>
        public void Refresh(string basePath, BackgroundWorker worker) {
            // Visits the AllNodes snapshot: every item that is neither TemplateSubDirectory nor
            // TemplateSubFile gets its availability checked against basePath and is then offered
            // for a rebuild. Nodes created by a rebuild during the walk are not in the snapshot,
            // so they are not visited. An exception ends the walk, leaving earlier nodes refreshed
            // and later ones untouched.
            try {
                lock (_treeNodeAccessLock) {
                    foreach (ISimpleTreeNode<ITemplateItem> node in AllNodes) {
                        // Cancellation is checked between nodes here; FindTemplates also receives
                        // the worker.
                        if (worker != null && worker.CancellationPending)
                            break;
                        // Sub items are skipped. For other non-directory items only the
                        // availability check has an effect, because RefreshAndExpandDirectory
                        // ignores anything that is not a TemplateDirectory or is a
                        // TemplateSubDirectory.
                        if (node.Data != null && !(node.Data is TemplateSubDirectory) && !(node.Data is TemplateSubFile)) {
                            node.Data.CheckAvailability(basePath);
                            RefreshAndExpandDirectory(node, basePath, worker);
                        }
                    }
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Rebuilds only the first TemplateUserDirectory found in enumeration order and returns
        /// right after it. Nothing happens if the tree has none.
        /// </summary>
        public void RefreshUserTemplateDirectory(string basePath, BackgroundWorker worker) {
            try {
                lock (_treeNodeAccessLock) {
                    foreach (ISimpleTreeNode<ITemplateItem> node in AllNodes) {
                        if (worker != null && worker.CancellationPending)
                            break;
                        if (node.Data is TemplateUserDirectory) {
                            RefreshAndExpandDirectory(node, basePath, worker);
                            return;
                        }
                    }
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Only non-sub TemplateDirectory items are rebuilt. The old children are cleared first,
        /// then each node returned by FindTemplates gets both a Children entry and a Parent link.
        /// If FindTemplates throws partway, the node keeps only the children added so far.
        /// </summary>
        public void RefreshAndExpandDirectory(ISimpleTreeNode<ITemplateItem> directoryTreeNode, string basePath, BackgroundWorker worker) {
            try {
                var directory = directoryTreeNode.Data as TemplateDirectory;
                if(directory != null && !(directory is TemplateSubDirectory)) {
                    lock (_treeNodeAccessLock) {
                        // remove all old children
                        directoryTreeNode.Children.Clear();

                        // add all new children as result of find templates operation
                        foreach(var item in directory.FindTemplates(basePath, ItemService, worker)) {
                            directoryTreeNode.Children.Add(item);
                            item.Parent = directoryTreeNode;
                        }
                    }
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Same as AddNode_RecentlyAdded, but the returned node is discarded.
        /// </summary>
        public void AddNewRecentlyAddedItem(string fileName, string templateDisplayName) {
            AddNode_RecentlyAdded(fileName, templateDisplayName);
        }

        /// <summary>
        /// Registers a file the user just used and returns its node. It first looks in the user
        /// template directory's subtree for a file with the same name, ignoring case; if one is
        /// found, only its display name is updated. Otherwise, when the file lies under that
        /// directory's Path, it is added as a TemplateSubFile beneath matching sub directory nodes,
        /// which are created as needed. Any other file goes into a top-level "~LabelRecentlyAdded"
        /// folder. Returns null on failure.
        /// </summary>
        public ISimpleTreeNode<ITemplateItem> AddNode_RecentlyAdded(string fileName, string templateDisplayName) {
            try {
                lock (_treeNodeAccessLock) {
                    // 1st -> User Directory (templates location)
                    ISimpleTreeNode<ITemplateItem> userTemplateDirNode = GetUserTemplateDirectoryNode();
                    if(userTemplateDirNode != null) {
                        var userTemplateDir = userTemplateDirNode.Data as TemplateUserDirectory;
                        if(userTemplateDir != null && !string.IsNullOrEmpty(userTemplateDir.Path) && !string.IsNullOrEmpty(fileName)) {
                            // 2nd -> search for item in this directory
                            foreach(var userDirNode in userTemplateDirNode) {
                                if(userDirNode.Data != null) {
                                    var tempFile = userDirNode.Data as TemplateFile;
                                    if(tempFile != null && string.Equals(fileName, tempFile.FileName, StringComparison.OrdinalIgnoreCase)) {
                                        // 3rd -> check display name
                                        if(!string.Equals(templateDisplayName, tempFile.DisplayName)) {
                                            // Only the display name changes and the node stays
                                            // where it is, so adding the same file again does not
                                            // duplicate it.
                                            tempFile.DisplayName = templateDisplayName;
                                            }

                                        // found
                                        return userDirNode;
                                        }
                                    }
                                }

                            // 4th -> choose parent node in tree of template user directory
                            var filePath = Path.GetDirectoryName(fileName);

                            // 5th -> relative path?
                            if(filePath.StartsWith(userTemplateDir.Path)) {
                                // The prefix test above is case-sensitive. Example: Path "C:\T"
                                // and fileName "C:\T\a\b\x.tpl" give the directory "C:\T\a\b" and
                                // the remainder "\a\b". A file directly in "C:\T" gives an empty
                                // remainder and is appended straight under the user directory
                                // node.
                                var relatFilePath   = filePath.Substring(userTemplateDir.Path.Length);

                                // append at the end?
                                if(string.IsNullOrEmpty(relatFilePath)) {
                                    // append item
                                    return userTemplateDirNode.AddChild(new TemplateSubFile(fileName) { DisplayName = templateDisplayName, Fixed = false, Available = true });
                                    }

                                // 6th search for final TemplateDirectorySub with basePath
                                var relatFilePathArray  = relatFilePath.Split(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
                                if(relatFilePathArray != null && relatFilePathArray.Length > 0) {
                                    var lastNode = userTemplateDirNode;
                                    // Continuing the example, "\a\b" splits into "", "a" and "b".
                                    // The empty leading part is skipped, and "a" and "b" are each
                                    // matched or created, descending one level per part.
                                    for(int i = 0; i < relatFilePathArray.Length; i++) {
                                        if(!string.IsNullOrEmpty(relatFilePathArray[i])) {
                                            // search for next directory lvl in hierarchy
                                            bool childExist = false;
                                            foreach(var child in lastNode.Children) {
                                                var subDir = child.Data as TemplateSubDirectory;
                                                // Sub directories are matched by display name with a
                                                // case-sensitive comparison, and only among the
                                                // current node's direct children.
                                                if(subDir != null && string.Equals(relatFilePathArray[i], subDir.DisplayName)) {
                                                    lastNode = child;
                                                    childExist = true;
                                                    break;
                                                    }
                                                }

                                            // add if not existing
                                            if(!childExist) {
                                                // New levels take the user directory's
                                                // CacheFileType.
                                                lastNode = lastNode.AddChild(new TemplateSubDirectory(relatFilePathArray[i], userTemplateDir.CacheFileType));
                                                }

                                            // node is collapsed?
                                            if(!lastNode.Data.Expanded) {
                                                // Each level on the path is set to expanded, so
                                                // every ancestor of the new file ends up expanded.
                                                lastNode.Data.Expanded = true;
                                                }
                                            }
                                        }

                                    // add item
                                    return lastNode.AddChild(new TemplateSubFile(fileName) { DisplayName = templateDisplayName, Fixed = false, Available = true });
                                    }
                                }
                            }
                        }

                    /////////// -------- no match -> default recently added list
                    // search for "~LabelRecentlyAdded" folder
                    ISimpleTreeNode<ITemplateItem> recentlyAddedNode = null;
                    // The search covers the whole tree and does not break on a match, so when
                    // several folders carry this display name the last one in enumeration order is
                    // used. The name is compared ordinally and case-sensitively.
                    foreach(var node in AllNodes) {
                        var folder = node.Data as TemplateFolder;
                        if(folder != null && string.Equals(folder.DisplayName, "~LabelRecentlyAdded", StringComparison.Ordinal)) {
                            recentlyAddedNode = node;
                            }
                        }

                    // create "~LabelRecentlyAdded" folder if not existing
                    if(recentlyAddedNode == null) {
                        // Created at top level through AddChild on the root.
                        recentlyAddedNode = AddChild(new TemplateFolder("~LabelRecentlyAdded"));
                        }
                    else {
                        // search for item in this directory
                        foreach(var recent in recentlyAddedNode) {
                            if(recent.Data != null) {
                                var tempFile = recent.Data as TemplateFile;
                                if(tempFile != null && string.Equals(fileName, tempFile.FileName, StringComparison.OrdinalIgnoreCase)) {

                                    // check display name
                                    if(!string.Equals(templateDisplayName, tempFile.DisplayName)) {
                                        tempFile.DisplayName = templateDisplayName;
                                        }

                                    // found
                                    return recent;
                                    }
                                }
                            }
                        }

                    // add new entry
                    var ret = recentlyAddedNode.AddChild(new TemplateFile(fileName) { DisplayName = templateDisplayName, Available = true });

                    // expand
                    if(!recentlyAddedNode.Data.Expanded) {
                        // Expanded so that the folder holding the new entry is open.
                        recentlyAddedNode.Data.Expanded = true;
                        }

                    return ret;
                    }
                }
            catch(Exception) {
                }

            return null;
        }

        /// <summary>
        /// Checks run in order: read-only items give false, folders give true, and files give true
        /// only when they are available and an explicitly set item service agrees. Any other item
        /// kind gives false, as does a null item, whose property access throws.
        /// </summary>
        public bool Renamable(ITemplateItem templateItem) {
            try {
                // can not rename, if readonly
                if (templateItem.ReadOnly)
                    return false;

                // folders can be renamed...
                if (templateItem is TemplateFolder)
                    return true;

                // files can be renamed, if available and service allows it
                var file = templateItem as TemplateFile;
                if (file != null) {
                    if (!file.Available)
                        return false;

                    // The default service is never asked, so files stay non-renamable until a
                    // service is assigned.
                    if (m_ItemService == null)
                        return false;

                    return m_ItemService.Renamable(file.FileName);
                    }
                }
            catch (Exception) {
                }

            return false;
        }

        /// <summary>
        /// True if any item enumerated from the node, meaning its subtree, is Hidden. A null node
        /// or a failure gives false.
        /// </summary>
        public bool ContainsHiddenItems(ISimpleTreeNode<ITemplateItem> directoryNode) {
            try {
                if(directoryNode != null) {
                    foreach (var node in directoryNode) {
                        if (node.Data != null && node.Data.Hidden)
                            return true;
                        }
                    }
                }
            catch(Exception) {
                }

            return false;
        }

        public string CreateSaveFileDialogFilterString() {
            try {
                // Builds a file dialog filter made of description|pattern pairs. Example:
                // DisplayName "Designs" and DefExt "*.dsn" give "Designs
                // (*.dsn)|*.dsn|~FileTypeAllFiles (*.*)|*.*".
                return string.Format("{0} ({1})|{1}|{2} (*.*)|*.*", RootData.DisplayName, RootData.DefExt, "~FileTypeAllFiles");
                }
            catch(Exception) {
                }

            return string.Empty;
            }

        public string CreateOpenFileDialogFilterString() {
            try {
                var ret = CreateSaveFileDialogFilterString();

                if (!string.IsNullOrEmpty(RootData.OtherFileTypes)) {
                    var s_other = "";

                    // OtherFileTypes holds '#'-separated "description|pattern" entries. Entries
                    // with fewer than two parts are dropped, and parts after the second are
                    // ignored. Example: "Old|*.old#Text|*.txt" yields "Old (*.old)|*.old|Text
                    // (*.txt)|*.txt|".
                    var array_other = RootData.OtherFileTypes.Split(new char[] { '#' });
                    foreach (var item in array_other) {
                        if (!string.IsNullOrEmpty(item)) {
                            var pair = item.Split(new char[] { '|' });
                            if (pair.Length >= 2)
                                s_other += string.Format("{0} ({1})|{1}|", pair[0], pair[1]);
                            }
                        }

                    if (!string.IsNullOrEmpty(s_other)) {
                        // The extra pairs go between the default pair and the all-files pair,
                        // located by searching for "~FileTypeAllFiles".
                        ret = ret.Insert(ret.IndexOf("~FileTypeAllFiles"), s_other);
                        }
                    }

                return ret;
                }
            catch (Exception) {
                }

            return string.Empty;
            }

        public string GetDefaultExt() {
            try {
                if (string.IsNullOrEmpty(RootData.DefExt))
                    return string.Empty;
                // Takes the first ';'-separated pattern and strips every '*'. Example:
                // "*.dsn;*.dsx" gives ".dsn". A DefExt made only of separators gives an empty
                // string.
                var pair = RootData.DefExt.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                if(pair.Length > 0) {
                    return pair[0].Replace("*", "");
                    }
                }
            catch(Exception) {
                }

            return string.Empty;
            }


        /// <summary>
        /// Returns the first TemplateUserDirectory item in enumeration order, or null when there is
        /// none or the search fails.
        /// </summary>
        public TemplateUserDirectory GetUserTemplateDirectory() {
            try {
                lock (_treeNodeAccessLock) {
                    // get user template directory node
                    foreach(var node in AllNodes) {
                        var templateDir = node.Data as TemplateUserDirectory;
                        if (templateDir != null) {
                            return templateDir;
                            }
                        }
                    }
                }
            catch (Exception) {
                }

            return null;
        }

        public void SetUserTemplateDirectory(string directoryPath, string cacheFileType, string displayName) {
            try {
                // if alreaydy existing -> simply modify
                var existing    = GetUserTemplateDirectory();
                if (existing != null) {
                    // when to path is defined, then change path of existing
                    if (!string.IsNullOrWhiteSpace(directoryPath)) {
                        existing.Path = directoryPath;
                        }
                    // when to cache file type is defined, then change cache file type of existing
                    if (!string.IsNullOrWhiteSpace(cacheFileType)) {
                        existing.CacheFileType = cacheFileType;
                        }
                    // when display name is defined, then change display name
                    if(!string.IsNullOrWhiteSpace(displayName)) {
                        existing.DisplayName = displayName;
                    }
                    return;
                    }

                lock (_treeNodeAccessLock) {
                    // define template directory
                    var templateDir = new TemplateUserDirectory(directoryPath, cacheFileType) { DisplayName = displayName };

                    // insert always before instances
                    bool added = false;
                    // The rebuild deep-copies every existing item. Once m_root is swapped, item
                    // and node references obtained earlier, including those from Root, Children or
                    // AllNodes, no longer belong to the tree.
                    var newRoot = new SimpleTreeNode<ITemplateItem>(m_root.Data.CreateCopy());
                    foreach (var node in m_root.Children) {
                        CopyRecursive(newRoot, node);
                        // The new item goes directly after a top-level TemplateInstDirectory
                        // child, or last when there is none. Only direct children of the root are
                        // checked.
                        if (node.Data is TemplateInstDirectory) {
                            newRoot.AddChild(templateDir);
                            added = true;
                            }
                        }

                    if (!added) {
                        newRoot.AddChild(templateDir);
                        }

                    m_root = newRoot;
                    }
                }
            catch (Exception) {
                }
            }

        /// <summary>
        /// Collects TemplateFile items from each TemplateInstDirectory subtree, hidden ones
        /// included. Unlike most methods here, it does not catch exceptions.
        /// </summary>
        public IList<TemplateFile> GetInstantiatedTemplates() {
            lock (_treeNodeAccessLock) {
                var retList = new List<TemplateFile>();

                // instanced directory (user defined)
                foreach(var node in AllNodes) {
                    if(node.Data is TemplateInstDirectory) {
                        foreach(var sub in node) {
                            var file = sub.Data as TemplateFile;
                            if(file != null) {
                                retList.Add(file);
                                }
                            }
                        }
                    }

                return retList;
                }
            }

        public IList<TemplateFile> GetAllTemplates() {
            lock (_treeNodeAccessLock) {
                // The lazy iterator is drained into a list while the lock is held, so the walk
                // itself runs under the lock rather than whenever the caller iterates.
                return new List<TemplateFile>(_findAllTemplates(m_root));
                }
            }

        /// <summary>
        /// True when some other file has exactly this display name (case-sensitive) but a full path
        /// that differs from dir, compared ignoring case. So dir is compared as a full file path,
        /// and a file matching both counts as the same item. Blank names give false, and exceptions
        /// from GetFullPath are not caught.
        /// </summary>
        public bool ContainsDisplayNameInAssociatedItem(string templateName, string dir) {
            if (string.IsNullOrWhiteSpace(templateName))
                return false;

            lock (_treeNodeAccessLock) {
                foreach (var node in AllNodes) {
                    var templateFile = node.Data as TemplateFile;

                    // check displayname and template path.
                    // Because Files might have the same displayname and different Template
                    if (templateFile != null && string.Equals(templateFile.DisplayName, templateName) 
                        && !string.Equals(Path.GetFullPath(templateFile.FileName), dir, StringComparison.OrdinalIgnoreCase)) {
                        return true;
                        }
                    }
                }

            return false;
            }
        #endregion

        #region private helper methods
        /// <summary>
        /// Takes no lock itself, though AllNodes does; AddNode_RecentlyAdded calls it while already
        /// holding the lock.
        /// </summary>
        private ISimpleTreeNode<ITemplateItem> GetUserTemplateDirectoryNode() {
            try {
                foreach(var node in AllNodes) {
                    if (node.Data is TemplateUserDirectory) {
                        return node;
                        }
                    }
                }
            catch (Exception) {
                }

            return null;
        }

        /// <summary>
        /// Same first-match search as the user directory helper, here for the TemplateInstDirectory
        /// node.
        /// </summary>
        private ISimpleTreeNode<ITemplateItem> GetInstTemplateDirectoryNode() {
            try {
                foreach(var node in AllNodes) {
                    if(node.Data is TemplateInstDirectory) {
                        return node;
                        }
                    }
                }
            catch (Exception) {            
            }

            return null;
            }

        /// <summary>
        /// Depth-first and pre-order: a node's file comes before its children's. A Hidden item
        /// stops the walk for its whole subtree, so files below a hidden folder are never returned.
        /// </summary>
        private IEnumerable<TemplateFile> _findAllTemplates(ISimpleTreeNode<ITemplateItem> node) {
            if (node == null)
                yield break;

            if (node.Data != null && node.Data.Hidden)
                yield break;

            // only post template files
            var file = node.Data as TemplateFile;
            if(file != null) {
                yield return file;
                }

            // go through child nodes
            if(node.Children != null) {
                foreach(var nextNode in node.Children) {
                    foreach(var template in _findAllTemplates(nextNode)) {
                        yield return template;
                        }
                    }
                }

            yield break;
            }
        #endregion
        }


    /// <summary>
    /// TemplateTreeConverter is a custom TypeConverter used for automatic datamediator/registry to/from string
    /// operations.
    /// </summary>
    public class TemplateTreeConverter : TypeConverter {
        #region TypeConverter implementation
        /// <summary>
        /// Only string is handled in either direction; other types go to the base converter.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
            }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            if (destinationType == typeof(string)) {
                return true;
                }

            return base.CanConvertTo(context, destinationType);
            }

        /// <summary>
        /// Decodes the Base64 text into an XML document and passes the first child of the wrapping
        /// "template-tree" element, which is the serialized root item, to XmlSettingsReader.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            var s = value as string;
            if (s == null)
                return base.ConvertFrom(context, culture, value);

            // convert
            return XmlSettingsReader.LoadTemplateTree(ConvertUStringToXmlDocument(s).DocumentElement.FirstChild);
            }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
            var templateTree = value as TemplateTree;
            // Targets other than string, and values that are not a TemplateTree, go to the base
            // converter.
            if(destinationType != typeof(string) || templateTree == null)
                return base.ConvertTo(context, culture, value, destinationType);

            // convert
            return ConvertUISerializeXmlDocument(ConvertTemplateTreeToXmlDocument(templateTree));
            }
        #endregion

        #region helper methods
        private static string ConvertUISerializeXmlDocument(XmlDocument doc) {
            StringBuilder sb = new StringBuilder();
            var settings = new XmlWriterSettings();
            using(XmlWriter writer = XmlWriter.Create(sb, settings)) {
                doc.WriteContentTo(writer);
                }

            // The XML text is encoded as UTF-16 little-endian bytes and then as Base64, so the
            // stored string contains only Base64 characters.
            return Convert.ToBase64String(new UnicodeEncoding().GetBytes(sb.ToString()));
            }

        private static XmlDocument ConvertTemplateTreeToXmlDocument(TemplateTree templateTree) {
            var doc             = new XmlDocument();
            var elTemplateTree  = doc.CreateElement("template-tree");
            // The root item and its children are written inside a "template-tree" wrapper, which
            // ConvertFrom strips by reading DocumentElement.FirstChild.
            XmlSettingsWriter.AppendTemplateItem(elTemplateTree, templateTree.Root, true, true);
            doc.AppendChild(elTemplateTree);
            return doc;
            }

        private static XmlDocument ConvertUStringToXmlDocument(string base64Input) {
            var doc = new XmlDocument();
            using (var s = new MemoryStream(Convert.FromBase64String(base64Input))) {
                // XmlDocument.Load reads the decoded bytes from the stream and detects their
                // encoding itself.
                doc.Load(s);
                }
            return doc;
            }
        #endregion
        }
    }
