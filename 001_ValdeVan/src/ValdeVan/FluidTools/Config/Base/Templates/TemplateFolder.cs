/*
 * Represents a grouping node in the template tree that carries only a display name and UI state.
 * It is always available, has no tooltip text and needs no availability check, so those members
 * are constants or do nothing. Copies go through the protected copy constructor behind CreateCopy.
 * IsEqualTo compares the name ordinally along with Expanded and the effective Fixed, ReadOnly and
 * Hidden values, which subclasses override.
 */
using System;
using System.ComponentModel;
using ValdeVan.Common;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Config.Base.Templates
{
    public class TemplateFolder : ITemplateItem
    {
        public string DisplayName { get; set; }
        /// <summary>
        /// Reads as true and ignores writes, so a folder never shows as missing.
        /// </summary>
        public bool Available
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        public bool Expanded { get; set; }
        public virtual bool ReadOnly { get; set; }
        /// <summary>
        /// Follows ReadOnly unless overridden; writes are discarded.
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
        public TemplateFolder(string displayName)
        {
            DisplayName = displayName;
        }
        protected TemplateFolder(TemplateFolder copy)
            : this(copy.DisplayName)
        {
            // Available is not copied because it is constant.
            Expanded = copy.Expanded;
            ReadOnly = copy.ReadOnly;
            Hidden = copy.Hidden;
        }
        public virtual ITemplateItem CreateCopy()
        {
            return new TemplateFolder(this);
        }
        public virtual bool IsEqualTo(ITemplateItem other)
        {
            try
            {
                TemplateFolder templateFolder = other as TemplateFolder;
                if (templateFolder == null)
                {
                    return false;
                }
                if (this == templateFolder)
                {
                    return true;
                }
                if (!string.Equals(DisplayName, templateFolder.DisplayName, StringComparison.Ordinal))
                {
                    return false;
                }
                // Expanded counts toward equality, so the same folder compares unequal when
                // collapsed versus expanded.
                if (Expanded != templateFolder.Expanded)
                {
                    return false;
                }
                if (Fixed != templateFolder.Fixed)
                {
                    return false;
                }
                if (ReadOnly != templateFolder.ReadOnly)
                {
                    return false;
                }
                if (Hidden != templateFolder.Hidden)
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
        /// Nothing to check, because availability is fixed at true.
        /// </summary>
        public void CheckAvailability(string basePath)
        {
        }
        public virtual string CreateToolTipInfo(string basePath)
        {
            return string.Empty;
        }
    }
}
