/*
 * Describes one configured template folder and builds a tree of the templates found in it. The
 * path is stored with a leading %MyDocuments% token already expanded, and GetTildePath turns it
 * back into the token form. GetFullPath resolves a relative path against a caller-supplied base
 * path, and CheckAvailability records whether that resolved folder exists. FindTemplates relies on
 * that flag, then walks the folder recursively, adding TemplateSubFile leaves for valid matches
 * and TemplateSubDirectory nodes only for subfolders that contain some; a BackgroundWorker can
 * stop the walk early.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using ValdeVan.Common;

namespace ValdeVan.FluidTools.Config.Base.Templates
{
    public class TemplateDirectory : ITemplateItem
    {

        /// <summary>
        /// Explicit name; when it is null or empty, DisplayName falls back to the folder's leaf
        /// name.
        /// </summary>
        protected string m_DisplayName = null;

        /// <summary>
        /// Raw flag behind Fixed; Fixed also reads true whenever ReadOnly is set.
        /// </summary>
        protected bool m_Fixed;

        private string m_Path;

        public string Path
        {
            get { return m_Path; }
            set { m_Path = ReplaceFolderVariables(value); }
        }

        public string Pattern { get; set; }

        /// <summary>
        /// Gets or sets the entry display name. If no display name set it tries to get the leaf entry
        /// otherwise the whole path.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(m_DisplayName)) return m_DisplayName;
                try
                {
                    // DirectoryInfo.Name is the last path segment, e.g. C:\Templates\Letters shows
                    // as "Letters". A null or invalid Path throws here, and the raw Path is
                    // returned instead.
                    string leaf = new DirectoryInfo(Path).Name;
                    if (leaf != null) return leaf;
                }
                catch (Exception) { }
                return Path;
            }
            set { m_DisplayName = value; }
        }

        public bool IncludeSubdirectories { get; set; }

        /// <summary>
        /// Where the directory's templates come from, written with the tree.
        /// </summary>
        public string Src { get; set; }

        public bool SrcAbsolute { get; set; }

        public bool Available { get; set; }

        public bool Expanded { get; set; }

        public virtual bool Fixed
        {
            // ReadOnly forces Fixed to true, so clearing the stored flag has no visible effect on
            // a read-only entry.
            get { return ReadOnly || m_Fixed; }
            set { m_Fixed = value; }
        }

        public virtual bool ReadOnly { get; set; }

        public virtual bool Hidden { get; set; }

        public TemplateDirectory(string path, string pattern) : base()
        {
            Path = path;
            Pattern = pattern;
            IncludeSubdirectories = true;
        }

        protected TemplateDirectory(TemplateDirectory copy) : this(copy.Path, copy.Pattern)
        {
            DisplayName = copy.DisplayName;
            IncludeSubdirectories = copy.IncludeSubdirectories;
            Available = copy.Available;
            Expanded = copy.Expanded;
            ReadOnly = copy.ReadOnly;
            Hidden = copy.Hidden;
            // The raw field is copied rather than Fixed, so a Fixed value that comes only from
            // ReadOnly is not turned into an explicit flag in the copy.
            m_Fixed = copy.m_Fixed;
        }

        public virtual ITemplateItem CreateCopy()
        {
            return new TemplateDirectory(this);
        }

        /// <summary>
        /// Any TemplateDirectory, subclasses included, can match. DisplayName is compared through
        /// its getter, so an entry without its own name equals one whose explicit name matches the
        /// folder's leaf name.
        /// </summary>
        public virtual bool IsEqualTo(ITemplateItem other)
        {
            try
            {
                TemplateDirectory o = other as TemplateDirectory;
                if (o == null) return false;
                if (this == o) return true;
                if (!string.Equals(Path, o.Path, StringComparison.Ordinal)) return false;
                if (!string.Equals(Pattern, o.Pattern, StringComparison.Ordinal)) return false;
                if (!string.Equals(DisplayName, o.DisplayName, StringComparison.Ordinal)) return false;
                if (IncludeSubdirectories != o.IncludeSubdirectories) return false;
                if (Available != o.Available) return false;
                if (Expanded != o.Expanded) return false;
                if (Fixed != o.Fixed) return false;
                if (ReadOnly != o.ReadOnly) return false;
                if (Hidden != o.Hidden) return false;
                return true;
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Gets the full path using the base path if the directory path is relative.
        /// </summary>
        public virtual string GetFullPath(string basePath)
        {
            try
            {
                if (!string.IsNullOrEmpty(basePath) && !string.IsNullOrEmpty(Path))
                {
                    // For example, base C:\Data with Templates gives C:\Data\Templates, and with
                    // ..\Shared gives C:\Shared. An empty base or path, a rooted path, or a
                    // failure returns Path unchanged.
                    if (!System.IO.Path.IsPathRooted(Path) || Path.StartsWith("."))
                    {
                        return System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, Path));
                    }
                }
            }
            catch (Exception) { }
            return Path;
        }

        public string GetTildePath()
        {
            try
            {
                string tildePath = Path;
                if (!string.IsNullOrEmpty(Path))
                {
                    string myDocumentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    // Swaps the Documents folder back to the token, the reverse of
                    // ReplaceFolderVariables; e.g. <Documents>\Templates becomes
                    // %MyDocuments%\Templates.
                    if (Path.StartsWith(myDocumentsPath)) { tildePath = Path.Replace(myDocumentsPath, "%MyDocuments%"); }
                }
                return tildePath;
            }
            catch (Exception) { }
            return Path;
        }

        /// <summary>
        /// Determines whether the directory exists which depents on the base path.
        /// </summary>
        public virtual void CheckAvailability(string basePath)
        {
            try
            {
                Available = false;
                if (string.IsNullOrEmpty(Path)) return;
                if (Directory.Exists(GetFullPath(basePath))) Available = true;
            }
            catch (Exception) { }
        }

        public virtual string CreateToolTipInfo(string basePath)
        {
            try
            {
                return GetFullPath(basePath);
            }
            catch (Exception) { }
            return string.Empty;
        }


        public virtual List<SimpleTreeNode<ITemplateItem>> FindTemplates(string basePath, ITemplateItemService templateItemService, BackgroundWorker backgroundWorker)
        {
            try
            {
                // An entry already marked available skips the existence check. If that folder has
                // gone, enumeration in FindAndAddTemplates fails and its catch yields an empty
                // list.
                if (!Available) { CheckAvailability(basePath); }
                if (Available)
                {
                    DirectoryInfo startDirectory = new DirectoryInfo(GetFullPath(basePath));
                    return FindAndAddTemplates(startDirectory, Pattern, IncludeSubdirectories, ReadOnly, backgroundWorker, templateItemService);
                }
            }
            catch (Exception) { }
            return new List<SimpleTreeNode<ITemplateItem>>(0);
        }

        /// <summary>
        /// Enumerates all files matching the search pattern and adds them.
        /// </summary>
        private List<SimpleTreeNode<ITemplateItem>> FindAndAddTemplates(DirectoryInfo directory, string pattern, 
                bool searchInSubdirectories, bool readOnly, BackgroundWorker backgroundWorker, ITemplateItemService templateItemService)
        {
            // A missing directory or pattern yields an empty list, and every return path here
            // gives a list, never null.
            if (directory == null) return new List<SimpleTreeNode<ITemplateItem>>(0);
            if (string.IsNullOrEmpty(pattern)) return new List<SimpleTreeNode<ITemplateItem>>(0);
            List<SimpleTreeNode<ITemplateItem>> foundItems = new List<SimpleTreeNode<ITemplateItem>>();
            // Any exception other than UnauthorizedAccessException ends the scan of this directory
            // but keeps the items already collected.
            try
            {
                // Patterns are separated by ';', e.g. "*.tpl;*.xml" runs two searches; a file
                // matching both is added twice.
                string[] patterns = pattern.Split(';');
                foreach (string p in patterns)
                {
                    // A denied folder skips just this pattern, and the remaining patterns are
                    // still tried.
                    try
                    {
                        foreach (FileInfo file in directory.EnumerateFiles(p))
                        {
                            // Cancellation ends only the current pattern's loop. Later patterns
                            // stop at their first file, and the subdirectory walk below is
                            // skipped.
                            if (backgroundWorker != null && backgroundWorker.CancellationPending) break;
                            if (templateItemService.IsValidTemplate(file.FullName))
                            {
                                string displayName = templateItemService.GetTemplateName(file.FullName);
                                // Leaves take the directory's ReadOnly as both ReadOnly and Fixed,
                                // and are marked available because they were just found.
                                TemplateSubFile templateFile = new TemplateSubFile(file.FullName) { DisplayName = displayName, ReadOnly = readOnly, Fixed = readOnly, Available = true };
                                foundItems.Add(new SimpleTreeNode<ITemplateItem>(templateFile));
                            }
                        }
                    }
                    catch (UnauthorizedAccessException) { }
                }
                if (searchInSubdirectories)
                {
                    if (backgroundWorker == null || !backgroundWorker.CancellationPending)
                    {
                        try
                        {
                            // Recursion uses the same pattern and settings. A subfolder gets a
                            // node only if it or a deeper folder produced items, e.g. A\B\x.tpl
                            // with no match in A still yields A containing B containing x.
                            foreach (DirectoryInfo subDirectory in directory.EnumerateDirectories())
                            {
                                List<SimpleTreeNode<ITemplateItem>> subFoundItems = FindAndAddTemplates(subDirectory, pattern, searchInSubdirectories, readOnly, backgroundWorker, templateItemService);
                                if (subFoundItems.Count > 0)
                                {
                                    SimpleTreeNode<ITemplateItem> subResult = new SimpleTreeNode<ITemplateItem>(new TemplateSubDirectory(subDirectory.FullName, pattern) { Available = true });
                                    foreach (SimpleTreeNode<ITemplateItem> Item in subFoundItems)
                                    {
                                        subResult.Children.Add(Item);
                                        // Both links are set by hand so the tree can be walked
                                        // down and up; the nodes this method returns at top level
                                        // get no parent here.
                                        Item.Parent = subResult;
                                    }
                                    foundItems.Add(subResult);
                                }
                            }
                        }
                        catch (UnauthorizedAccessException) { }
                    }
                }
            }
            catch (Exception) { }
            return foundItems;
        }

        private string ReplaceFolderVariables(string value)
        {
            try
            {
                string tildePath = value;
                // Only a path that begins with the token is expanded, e.g. %MyDocuments%\Templates
                // becomes <Documents>\Templates; any other path, null or empty passes through.
                if (!string.IsNullOrEmpty(tildePath) && tildePath.StartsWith("%MyDocuments%"))
                {
                    tildePath = tildePath.Replace("%MyDocuments%", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                }
                return tildePath;
            }
            catch (Exception) { }
            return value;
        }

    }

}
