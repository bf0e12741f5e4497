/*
 * Supplies baseline template behaviour: any existing file counts as a template and is named by its
 * file name without extension. Info is an empty TemplateInfo, and previews, renaming and template
 * creation are all refused. Only the file-based members are virtual, so subclasses can override
 * those but not IsRenewable, CanCreateNewTemplate or CreateNewTemplate.
 */
using System;
using System.Drawing;
using System.IO;

namespace ValdeVan.FluidTools.Config.Base.Templates
{
    public class DefaultTemplateItemService : ITemplateItemService
    {
        public virtual TemplateInfo CollectTemplateInfo(string fileName)
        {
            return new TemplateInfo();
        }

        public virtual Bitmap CreatePreview(string fileName, Size size)
        {
            return null;
        }

        public virtual string GetTemplateName(string fileName)
        {
            try
            {
                // For example, a path ending in "Letter.tpl" yields "Letter"; if the call throws,
                // null is returned.
                return Path.GetFileNameWithoutExtension(fileName);
            }
            catch (Exception) { }
            return null;
        }

        public virtual bool IsValidTemplate(string fileName)
        {
            try
            {
                if (File.Exists(fileName)) return true;
            }
            catch (Exception) { }
            return false;
        }

        public virtual bool Renamable(string fileName)
        {
            return false;
        }

        public virtual bool RenameTemplate(string fileName, string name)
        {
            return false;
        }

        public bool IsRenewable()
        {
            return false;
        }

        public bool CanCreateNewTemplate()
        {
            return false;
        }

        public TemplateFile CreateNewTemplate()
        {
            return null;
        }
    }
}
