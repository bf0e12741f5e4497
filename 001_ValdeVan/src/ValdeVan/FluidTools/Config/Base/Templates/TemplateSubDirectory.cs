/*
 * A directory node that is always fixed, read-only and visible; writes to ReadOnly and Hidden are
 * discarded. TemplateProject creates one for each nested circuits section, with the section name
 * as its path and no display name. Copying and comparison defer to the base directory logic once
 * the other item is known to be a TemplateSubDirectory or a subclass.
 */
using System;
using System.ComponentModel;
using ValdeVan.Common;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Config.Base.Templates
{
    public class TemplateSubDirectory : TemplateDirectory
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
                return true;
            }
            set
            {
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

        public TemplateSubDirectory(string path, string displayName)
            : base(path, displayName)
        {
        }
        protected TemplateSubDirectory(TemplateSubDirectory copy)
            : base(copy)
        {
        }
        public override ITemplateItem CreateCopy()
        {
            return new TemplateSubDirectory(this);
        }
        public override bool IsEqualTo(ITemplateItem other)
        {
            try
            {
                // Because of this type check, a plain directory with the same fields compares
                // unequal.
                TemplateSubDirectory templateSubDirectory = other as TemplateSubDirectory;
                if (templateSubDirectory == null)
                {
                    return false;
                }
                if (this == templateSubDirectory)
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
