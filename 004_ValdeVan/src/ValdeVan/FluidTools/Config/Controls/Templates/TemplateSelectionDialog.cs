/*
 * Puts one template-tree option into a new one-element collection and opens the management dialog
 * in selection mode with the select-template title, so a double-click accepts a template with OK,
 * and a single page hides the page list and import/export.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.FlexList.Base;

namespace ValdeVan.FluidTools.Config.Controls.Templates
{
    /// <summary>
    /// Template management dialog used to select a single template.
    /// </summary>
    public class TemplateSelectionDialog : TemplateManagementDialog
    {
        public TemplateSelectionDialog(Point location, IOption templateTreeOption, IFlexListObject rootObject, Int64 currentCircuitID, string basePath)
                    : base (location, new OptionsCollection() { templateTreeOption }, true, "~TitleSelectTemplate", rootObject, currentCircuitID, basePath)
        {
        }
    }
}
