/*
 * Service that works on template files by file name: validation, naming and renaming, preview
 * bitmaps, info collection and new-template creation.
 */
using System.Drawing;

namespace ValdeVan.FluidTools.Config.Base.Templates
{
    /// <summary>
    /// Interface for a service that belongs to a template item.
    /// </summary>
    public interface ITemplateItemService
    {
        #region "Methods"
        bool IsValidTemplate(string fileName);
        string GetTemplateName(string fileName);
        bool RenameTemplate(string fileName, string name);
        Bitmap CreatePreview(string fileName, Size size);
        TemplateInfo CollectTemplateInfo(string fileName);
        /// <summary>
        /// Lets a caller check whether RenameTemplate applies to a file. RenameTemplate itself also
        /// reports its outcome as a bool.
        /// </summary>
        bool Renamable(string fileName);
        bool CanCreateNewTemplate();
        TemplateFile CreateNewTemplate();
        #endregion
    }
}
