/*
 * The top folder of a template tree, which also holds the tree's extension name, a version string,
 * a root path and an availability flag. It always reads as fixed, read-only and visible, whatever
 * is written. DefExt, OtherFileTypes and DefaultDirBase are second names for ExtensionName,
 * Version and RootPath and read and write the same values. Copies and equality cover ExtensionName
 * and Version on top of the folder state; RootPath and DefaultDirBaseAvailable are neither copied
 * nor compared.
 */
using System;
using System.ComponentModel;
using ValdeVan.Common;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Config.Base.Templates
{
    public class TemplateRootFolder : TemplateFolder
    {
        public string ExtensionName { get; set; }
        public string Version { get; set; }

        /// <summary>
        /// The default extension of the tree's templates ("*.xml"), given as the extension name.
        /// </summary>
        public string DefExt { get { return ExtensionName; } set { ExtensionName = value; } }

        /// <summary>
        /// Further file types ("name|pattern" pairs joined by '#'), given as the third argument.
        /// </summary>
        public string OtherFileTypes { get { return Version; } set { Version = value; } }

        /// <summary>
        /// The directory the tree's relative paths start from.
        /// </summary>
        public string RootPath { get; set; }

        /// <summary>
        /// Shares its value with RootPath.
        /// </summary>
        public string DefaultDirBase { get { return RootPath; } set { RootPath = value; } }

        /// <summary>
        /// Whether the base directory was found, as written with the tree.
        /// </summary>
        public string DefaultDirBaseAvailable { get; set; }
        /// <summary>
        /// Only the getter is overridden; the inherited setter already discards writes.
        /// </summary>
        public override bool Fixed
        {
            get
            {
                return true;
            }
        }
        public override bool Hidden
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        public override bool ReadOnly
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        public TemplateRootFolder(string displayName, string extensionName)
            : base(displayName)
        {
            ExtensionName = extensionName;
        }
        /// <summary>
        /// Version is set after the two-argument constructor has stored the name and extension.
        /// </summary>
        public TemplateRootFolder(string displayName, string extensionName, string version)
            : this(displayName, extensionName)
        {
            Version = version;
        }
        protected TemplateRootFolder(TemplateRootFolder copy)
            : base(copy)
        {
            ExtensionName = copy.ExtensionName;
            Version = copy.Version;
        }
        public override ITemplateItem CreateCopy()
        {
            return new TemplateRootFolder(this);
        }
        public override bool IsEqualTo(ITemplateItem other)
        {
            try
            {
                TemplateRootFolder templateRootFolder = other as TemplateRootFolder;
                if (templateRootFolder == null)
                {
                    return false;
                }
                if (this == templateRootFolder)
                {
                    return true;
                }
                // Extension names match regardless of case, so XML equals xml, while Version must
                // match exactly.
                if (!string.Equals(ExtensionName, templateRootFolder.ExtensionName, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                if (!string.Equals(Version, templateRootFolder.Version, StringComparison.Ordinal))
                {
                    return false;
                }
                return base.IsEqualTo(other);
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
