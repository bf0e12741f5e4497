using System;
using System.ComponentModel;
using ValdeVan.Common;
using ValdeVan.Common.Extensions;
using ValdeVan.Fluid;

namespace ValdeVan.FluidTools.Config.Base.Templates
{
    /// <summary>
    /// Fixed top-level node for an extension; always read-only, always visible, and identified also
    /// by extension name and version.
    /// </summary>
    public class TemplateRootFolder : TemplateFolder
    {
        public string ExtensionName { get; set; }
        public string Version { get; set; }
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
                // Extension names match without regard to case, versions must match exactly.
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
