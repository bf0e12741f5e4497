/*
 * A file entry inside a project; TemplateProject creates these for both embedded entries and
 * referenced files. Fixed is an independent, settable flag that starts at true instead of
 * following ReadOnly, and Hidden is always false.
 */
using System;
using ValdeVan.Common;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Config.Base.Templates
{
    public class TemplateSubFile : TemplateFile
    {
        /// <summary>
        /// A stored property here cuts the base link between Fixed and ReadOnly.
        /// </summary>
        public override bool Fixed { get; set; } = true;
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
        public TemplateSubFile(string fileName)
            : base(fileName)
        {
        }
        protected TemplateSubFile(TemplateFile copy)
            : base(copy)
        {
            // copy.Fixed is read through the virtual property, so copying a plain TemplateFile
            // takes its ReadOnly value as Fixed.
            Fixed = copy.Fixed;
        }
        public override ITemplateItem CreateCopy()
        {
            return new TemplateSubFile(this);
        }
        public override bool IsEqualTo(ITemplateItem other)
        {
            try
            {
                TemplateSubFile templateFile = other as TemplateSubFile;
                if (templateFile == null)
                {
                    return false;
                }
                if (this == templateFile)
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
