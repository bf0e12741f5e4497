/*
 * A directory node that always reports itself as fixed and read-only; writes to ReadOnly are
 * discarded. Copying and comparison defer to the base directory logic after a type check.
 */
using System;
using System.ComponentModel;
using ValdeVan.Common;

namespace ValdeVan.FluidTools.Config.Base.Templates
{
    public class TemplateInstDirectory : TemplateDirectory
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
        public TemplateInstDirectory(string path, string displayName)
            : base(path, displayName)
        {
        }
        protected TemplateInstDirectory(TemplateInstDirectory copy)
            : base(copy)
        {
        }
        public override ITemplateItem CreateCopy()
        {
            return new TemplateInstDirectory(this);
        }
        public override bool IsEqualTo(ITemplateItem other)
        {
            try
            {
                // The as cast also admits subclasses, but any other directory type compares
                // unequal even when its fields are identical.
                TemplateInstDirectory templateInstDirectory = other as TemplateInstDirectory;
                if (templateInstDirectory == null)
                {
                    return false;
                }
                if (this == templateInstDirectory)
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
