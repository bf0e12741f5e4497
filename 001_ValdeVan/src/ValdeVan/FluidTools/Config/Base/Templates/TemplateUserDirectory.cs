/*
 * A directory node for user templates that is fixed but writable: ReadOnly always reads false and
 * ignores writes. It starts expanded and exposes its search pattern under a second name. Copying
 * and comparison defer to the base directory logic after a type check.
 */
using System;
using System.ComponentModel;
using ValdeVan.Common;

namespace ValdeVan.FluidTools.Config.Base.Templates
{
    public class TemplateUserDirectory : TemplateDirectory
    {
        public override bool Fixed
        {
            get
            {
                return true;
            }
        }
        public override bool ReadOnly
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        /// <summary>
        /// The file type of the templates the user directory holds, its search pattern.
        /// </summary>
        public string CacheFileType { get { return Pattern; } set { Pattern = value; } }

        /// <summary>
        /// Expanded is set only here; the copy constructor leaves it to the base copy.
        /// </summary>
        public TemplateUserDirectory(string path, string displayName)
            : base(path, displayName)
        {
            Expanded = true;
        }
        protected TemplateUserDirectory(TemplateUserDirectory copy)
            : base(copy)
        {
        }
        public override ITemplateItem CreateCopy()
        {
            return new TemplateUserDirectory(this);
        }
        public override bool IsEqualTo(ITemplateItem other)
        {
            try
            {
                // The as cast admits subclasses, but other directory types compare unequal.
                TemplateUserDirectory templateUserDirectory = other as TemplateUserDirectory;
                if (templateUserDirectory == null)
                {
                    return false;
                }
                if (this == templateUserDirectory)
                {
                    return true;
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
