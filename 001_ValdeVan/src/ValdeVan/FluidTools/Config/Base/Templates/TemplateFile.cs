/*
 * Represents a template file entry. Its path is stored with a leading %MyDocuments% token expanded
 * to the user's Personal folder, and ReplaceMyDocuments can turn it back for storage. The display
 * name falls back to the file's name and then to the raw path, and availability is a plain
 * existence check on that path. Copies go through the protected copy constructor behind
 * CreateCopy. IsEqualTo compares every state field ordinally, so subclasses that override Fixed,
 * ReadOnly or Hidden are compared by their effective values.
 */
using System;
using System.ComponentModel;
using System.IO;
using ValdeVan.Common;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Config.Base.Templates
{
    public class TemplateFile : ITemplateItem
    {
        /// <summary>
        /// Explicit display name; when it is null or empty, the DisplayName getter derives a name
        /// from FileName instead.
        /// </summary>
        protected string m_DisplayName;
        private string m_FileName;
        public string FileName
        {
            get
            {
                return m_FileName;
            }
            set
            {
                // Expansion happens on every set, so FileName always holds the expanded path; with
                // the Personal folder at D:\Docs, setting %MyDocuments%\t.xml stores
                // D:\Docs\t.xml.
                m_FileName = ReplaceFolderVariables(value);
            }
        }
        public string DisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(m_DisplayName))
                {
                    return m_DisplayName;
                }
                // FileInfo throws on a null, empty or malformed path; the exception is swallowed
                // and the raw FileName, possibly null, is returned instead. For C:\t\a.xml the
                // result is a.xml.
                try
                {
                    string name = new FileInfo(this.FileName).Name;
                    if (name != null)
                    {
                        return name;
                    }
                }
                catch (Exception)
                {
                }
                return this.FileName;
            }
            set
            {
                m_DisplayName = value;
            }
        }
        public bool Available { get; set; }
        /// <summary>
        /// Always reads as false and discards writes, since a file has no children to show.
        /// </summary>
        public bool Expanded
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        public virtual bool ReadOnly { get; set; }
        /// <summary>
        /// Follows ReadOnly here; subclasses override it, and the empty setter discards writes.
        /// </summary>
        public virtual bool Fixed
        {
            get
            {
                return ReadOnly;
            }
            set
            {
            }
        }
        public virtual bool Hidden { get; set; }
        public TemplateFile(string fileName)
        {
            FileName = fileName;
        }
        protected TemplateFile(TemplateFile copy)
            : this(copy.FileName)
        {
            // Reads the getter, so a derived name is copied as an explicit one; changing the
            // copy's FileName afterwards no longer changes its DisplayName.
            DisplayName = copy.DisplayName;
            Available = copy.Available;
            ReadOnly = copy.ReadOnly;
            Hidden = copy.Hidden;
        }
        public virtual ITemplateItem CreateCopy()
        {
            return new TemplateFile(this);
        }
        public virtual bool IsEqualTo(ITemplateItem other)
        {
            try
            {
                TemplateFile templateFile = other as TemplateFile;
                if (templateFile == null)
                {
                    return false;
                }
                if (this == templateFile)
                {
                    return true;
                }
                if (!string.Equals(FileName, templateFile.FileName, StringComparison.Ordinal))
                {
                    return false;
                }
                // Compares effective names, so an item with no explicit name equals one whose
                // explicit name matches the file's name.
                if (!string.Equals(DisplayName, templateFile.DisplayName, StringComparison.Ordinal))
                {
                    return false;
                }
                if (Available != templateFile.Available)
                {
                    return false;
                }
                // Fixed is compared separately from ReadOnly because subclasses can make the two
                // differ.
                if (Fixed != templateFile.Fixed)
                {
                    return false;
                }
                if (ReadOnly != templateFile.ReadOnly)
                {
                    return false;
                }
                if (Hidden != templateFile.Hidden)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// basePath is not used: File.Exists resolves a relative FileName against the process's
        /// current directory. Available is cleared first, so any exception leaves it false.
        /// </summary>
        public void CheckAvailability(string basePath)
        {
            try
            {
                Available = false;
                if (!string.IsNullOrEmpty(FileName) && File.Exists(FileName))
                {
                    Available = true;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Resolves relative names against basePath. With basePath C:\Base, sub\a.xml gives
        /// C:\Base\sub\a.xml and ..\b.xml gives C:\b.xml. Rooted paths, empty inputs, invalid
        /// characters or a failing GetFullPath all return FileName unchanged.
        /// </summary>
        public string CreateToolTipInfo(string basePath)
        {
            try
            {
                if (string.IsNullOrEmpty(basePath))
                {
                    return FileName;
                }
                if (string.IsNullOrEmpty(FileName))
                {
                    return FileName;
                }
                // Screening invalid characters first keeps Path.Combine and GetFullPath from
                // throwing on them.
                if (FileName.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                {
                    return FileName;
                }
                if (!string.IsNullOrEmpty(basePath) && !string.IsNullOrEmpty(FileName) && (!Path.IsPathRooted(FileName) || FileName.StartsWith(".")))
                {
                    return Path.GetFullPath(Path.Combine(basePath, FileName));
                }
            }
            catch (Exception)
            {
            }
            return FileName;
        }
        /// <summary>
        /// Inverse of ReplaceFolderVariables: with the Personal folder at D:\Docs, D:\Docs\t.xml
        /// becomes %MyDocuments%\t.xml, which the FileName setter expands back. Only the result
        /// changes; FileName keeps its value.
        /// </summary>
        public string ReplaceMyDocuments()
        {
            try
            {
                string result = FileName;
                if (!string.IsNullOrEmpty(FileName))
                {
                    string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    if (FileName.StartsWith(folderPath))
                    {
                        result = FileName.Replace(folderPath, "%MyDocuments%");
                    }
                }
                return result;
            }
            catch (Exception)
            {
            }
            return FileName;
        }
        /// <summary>
        /// Only a leading token is expanded; a path containing %MyDocuments% elsewhere is returned
        /// as given, and null or empty input comes back unchanged.
        /// </summary>
        private string ReplaceFolderVariables(string value)
        {
            try
            {
                string text = value;
                if (!string.IsNullOrEmpty(text) && text.StartsWith("%MyDocuments%"))
                {
                    text = text.Replace("%MyDocuments%", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                }
                return text;
            }
            catch (Exception)
            {
            }
            return value;
        }
    }
}
