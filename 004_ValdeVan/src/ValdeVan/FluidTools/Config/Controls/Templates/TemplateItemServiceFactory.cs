/*
 * Chooses a template item service by comparing a template tree option's Ident with the known
 * TemplateTreeOptions, then assigns it to the option's value. A null option or value, or an
 * unmatched Ident, leaves the existing service as it is, and any exception is swallowed.
 */
namespace ValdeVan.FluidTools.Config.Controls.Templates
{
    using System;
    using ValdeVan.FluidTools.Config.Base.Options;

    using GalriVia.Options;

    public abstract class TemplateItemServiceFactory
    {
        public static void CreateAndAssignServiceTo(TemplateTreeOption templateTreeOption)
        {
            try {
                if (templateTreeOption == null || templateTreeOption.Value == null) {
                    return;
                }

                if (templateTreeOption.Ident == TemplateTreeOptions.DrawingFrames.Ident) {
                    // For drawing frames the services are nested: a projects service is built
                    // around a drawing-frames service, which is built around the legacy-files
                    // service.
                    templateTreeOption.Value.TemplateItemService = new TemplateItemServiceForProjects(
                        new TemplateItemServiceForDrawingFrames(new TemplateItemServiceForLegacyFiles())
                    );
                }

                if (templateTreeOption.Ident == TemplateTreeOptions.ListTemplates.Ident) {
                    templateTreeOption.Value.TemplateItemService = new TemplateItemServiceForListDefinitions();
                }

                if (templateTreeOption.Ident == TemplateTreeOptions.ProjectTemplates.Ident) {
                    templateTreeOption.Value.TemplateItemService = new TemplateItemServiceForProjectTemplates();
                }
            }
            catch (Exception) { }
        }
    }
}
