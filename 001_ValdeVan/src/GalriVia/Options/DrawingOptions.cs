using System;
using System.Collections.Generic;
using Microsoft.Win32;
using ValdeVan.FluidTools.Config.Base;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.IO;
using ValdeVan.FluidTools.Config.Base.Templates;

namespace GalriVia.Options
{
    #region ALL Options

    /// <summary>
    /// 'AllOptions'
    /// </summary>
    /// <remarks>
    /// GetEnumerator accesses all public fields of type IOption via reflection.
    /// </remarks>
    internal class AllOptions : IEnumerable<IOption>
    {
        #region IEnumerable<IOption> Members

        public IEnumerator<IOption> GetEnumerator()
        {
            // Only static fields of FTOptions are read, so GetValue gets a null target; every
            // public field other than an OptionsCollection must hold an IOption or the cast throws
            // while enumerating.
            Type t = typeof(FTOptions);
            foreach (System.Reflection.FieldInfo fi in t.GetFields())
            {
                // An OptionsCollection field is skipped because enumerating it would call back
                // into this enumerator and never end.
                if (fi.FieldType != typeof(OptionsCollection)) // prevent endless loop in case of recursive definition
                    yield return (IOption)fi.GetValue(null);
            }
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// The system settings (the template search trees for drawing frames, report lists and
    /// project templates) with their own collection All; the program reads them as
    /// Options.SystemOptionsBase (also SystemOptions).
    /// </summary>
    public abstract class SystemOptionsBase
    {
        /// <summary>
        /// The file extensions the template trees below filter on, as FileExtensions names them:
        /// projects (without dot), report templates and project templates (with dot).
        /// </summary>
        private static class Constants
        {
            public static readonly string FLUIDDRAW_EXTENSION = FileExtensions.fdprj;
            public static readonly string LIST_EXTENSION = FileExtensions.DotRpt;
            public static readonly string PROJECT_EXTENSION = FileExtensions.DotPjt;
        }

        /// <summary>
        /// Builds the frame search tree: the read-only install folder is added before the user
        /// folder, and that child order is the disk search order.
        /// </summary>
        private static TemplateTree Create_DrawingFrames()
        {
            TemplateTree root = new TemplateTree("~LabelDrawingFrames", "*.frm");
            // Entries are separated by '#', each being "label|patterns" with ';' between patterns,
            // so project and drawing files are also offered next to *.frm.
            root.RootData.OtherFileTypes = "~FileTypeProjectFiles|*."+Constants.FLUIDDRAW_EXTENSION+";*.prj" 
                + "#~FileTypeFluidDrawFiles (~FluidDrawVersion 5)|*.circ" ;
            root.RootData.Expanded = true;

            // The install path is relative ("..\\frm") and marked ReadOnly so bundled frames
            // cannot be overwritten from the tree.
            root.AddChild(new TemplateInstDirectory("..\\frm", "*.frm"){DisplayName="~LabelStandardFrames", Expanded = true, ReadOnly=true});
            root.AddChild(new TemplateUserDirectory(SharedResources.UserDataSubDirEnglish, "*.frm") {DisplayName="~LabelUserFrames"});

            return root;
        }
        /// <summary>
        /// Same layout as the frame tree, built for report files matched by LIST_EXTENSION.
        /// </summary>
        private static TemplateTree Create_ListTemplates()
        {
            TemplateTree root = new TemplateTree("~FileTypeReports", "*" + Constants.LIST_EXTENSION);
            root.RootData.Expanded = true;

            root.AddChild(new TemplateInstDirectory("..\\lst", "*" + Constants.LIST_EXTENSION) 
                { DisplayName = "~StandardReports", Expanded = true, ReadOnly = true });
            root.AddChild(new TemplateUserDirectory(SharedResources.UserDataSubDirEnglish, "*" + Constants.LIST_EXTENSION) 
                { DisplayName = "~UserDefinedReports" });

            return root;
        }
        /// <summary>
        /// Same layout again for project templates matched by PROJECT_EXTENSION.
        /// </summary>
        private static TemplateTree Create_ProjectTemplates()
        {
            TemplateTree root = new TemplateTree(
                "~LabelProjectTemplates",
                "*" + Constants.PROJECT_EXTENSION
            );
            root.RootData.Expanded = true;

            root.AddChild(new TemplateInstDirectory("..\\pjt", "*" + Constants.PROJECT_EXTENSION) 
                { DisplayName = "~LabelStandardTemplates", Expanded = true, ReadOnly = true });
            root.AddChild(new TemplateUserDirectory(SharedResources.UserDataSubDirEnglish, "*" + Constants.PROJECT_EXTENSION) 
               { DisplayName = "~LabelUserTemplates" });

            return root;
        }

        /// <summary>
        /// Drawing frames disk search order.
        /// </summary>
        public static readonly TemplateTreeOption DrawingFrames = new TemplateTreeOption("DrawingFrames", Create_DrawingFrames());
        /// <summary>
        /// Static initializers run in textual order, so these trees exist before All below is
        /// created.
        /// </summary>
        public static readonly TemplateTreeOption ListTemplates = new TemplateTreeOption("ListTemplates", Create_ListTemplates());
        public static readonly TemplateTreeOption ProjectTemplates = new TemplateTreeOption("ProjectTemplates", Create_ProjectTemplates());

        /// <summary>
        /// All options - provided by AllOptions object to enumerate all options that are defined here (e.g. for naming during XML group iterations).
        /// </summary>
        public static readonly OptionsCollection All = new OptionsCollection(new AllOptions());

        /// <summary>
        /// Same reflection scheme as the internal AllOptions, but over the public static fields of
        /// SystemOptionsBase, so a new public static IOption field here is picked up by All with no
        /// further change.
        /// </summary>
        private class AllOptions : IEnumerable<IOption>
        {
            public IEnumerator<IOption> GetEnumerator()
            {
                Type t = typeof(SystemOptionsBase);
                foreach (System.Reflection.FieldInfo fi in t.GetFields())
                {
                    // Skipping OptionsCollection keeps All from enumerating itself.
                    if (fi.FieldType != typeof(OptionsCollection)) // prevent endless loop in case of recursive definition
                        yield return (IOption)fi.GetValue(null);
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }


    #endregion
}
