/*
 * Persists the template options collection SystemOptionsBase.All in TemplateSettings.xml and shows
 * the template dialogs over it. Loading and saving mirror the program-option handling through the
 * same factory type. A successful load also fills in default user folders for the drawing frame,
 * list and project template trees from the matching FTOptions folder options. The management and
 * selection dialogs share ShowTemplateDialog, which on OK applies the edits, writes the XML file
 * at once and returns the selection in a TemplateManagementDialogResult. TemplateDatabaseName is
 * static state passed to that dialog and to every tree refresh.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using GalriVia;
using ValdeVan.FluidTools.Config.Base.IO;
using IIO = ValdeVan.FluidTools.Config.Base.IO.Settings;
using ValdeVan.FluidTools.Config.Base.Options;
using FluidTools;
using ValdeVan.FluidTools.FlexList.Base;
using System.IO;
using ValdeVan.FluidTools.Config.Controls.Templates;

namespace FluidTools
{
    /// <summary>
    /// Counterpart of GlobalOptionsHandling for the template options (SystemOptionsBase.All) stored in
    /// TemplateSettings.xml. It also shows the template dialogs and saves list definitions.
    /// </summary>
    public static class GlobalTemplateOptionsHandling
    {
        public delegate bool ProfileAllowsFeatureDelegate(GalriVia.XMLInOut.Profile.SettingType setting, bool defaultValue);


        /// <summary>
        /// Unlike GlobalOptionsHandling.SettingsFolder, this is a field: it is computed once when
        /// the class is initialized and can be replaced by callers. Both use the same folder
        /// formula.
        /// </summary>
        public static string SettingsFolder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), GalriVia.SharedResources._f346c_);

        /// <summary>
        /// Because the folder formula matches GlobalOptionsHandling, this file sits next to
        /// Settings.xml by default.
        /// </summary>
        public static string SettingsFileName = @"TemplateSettings.xml";

        /// <summary>The template settings file name as the main window names it (MainFrame.HelperClasses.cs).</summary>
        public static string globalfilename => SettingsFileName;


        /// <summary>
        /// A separate instance of the same factory type that GlobalOptionsHandling uses.
        /// </summary>
        private static IIO _optionsIO = new GalriVia.Options.FTSettingsReaderWriterFactory();

        /// <summary>
        /// Null until a caller sets it. RefreshAllTemplateTrees and ShowTemplateDialog pass it on
        /// unchanged.
        /// </summary>
        public static string TemplateDatabaseName 
        { 
            get; 
            set; 
        }

        public static bool LoadFTGlobalTemplateOptionsFromXml(string appName)
        {
            try
            {
                string filename = System.IO.Path.Combine(SettingsFolder, SettingsFileName);
                // Returns false without creating a reader when the file is missing.
                if (!System.IO.File.Exists(filename))
                    return false;

                ISettingsReader iod = _optionsIO.ReadFromXmlFile(filename);
                if (iod != null)
                    iod.AppName = appName;

                // The directory defaults below are applied only after LoadValues reports success.
                bool loaded = GalriVia.Options.SystemOptionsBase.All.LoadValues(iod);
                if (loaded)
                {
                    // Control if the used paths for template trees are available. If not, 
                    // set the defaults for the trees.
                    if (GalriVia.Options.SystemOptionsBase.DrawingFrames.Value.GetUserTemplateDirectory() == null)
                    {
                        GalriVia.Options.SystemOptionsBase.DrawingFrames.Value.SetUserTemplateDirectory(
                            GalriVia.Options.FTOptions.FolderLocationDrawingFrames.Value,
                            "*" + FileExtensionNames.DotFrm,
                            "~LabelUserFrames"
                            );
                    }
                    // The same rule applies to list templates with DotRpt and to project templates
                    // with DotPjt.
                    if (GalriVia.Options.SystemOptionsBase.ListTemplates.Value.GetUserTemplateDirectory() == null)
                    {
                        GalriVia.Options.SystemOptionsBase.ListTemplates.Value.SetUserTemplateDirectory(
                            GalriVia.Options.FTOptions.FolderLocationListsAndTables.Value,
                            "*" + FileExtensionNames.DotRpt,
                            "~UserDefinedReports"
                            );
                    }
                    if (GalriVia.Options.SystemOptionsBase.ProjectTemplates.Value.GetUserTemplateDirectory() == null)
                    {
                        GalriVia.Options.SystemOptionsBase.ProjectTemplates.Value.SetUserTemplateDirectory(
                            GalriVia.Options.FTOptions.FolderLocationProjectTemplates.Value,
                            "*" + FileExtensionNames.DotPjt,
                            "~LabelUserTemplates"
                            );
                    }
                }
                return loaded;

            }
            catch (Exception) { }
            return false;
        }


        /// <summary>
        /// Calls Refresh on every TemplateTreeOption in SystemOptionsBase.All that has a value,
        /// passing the worker on to each refresh.
        /// </summary>
        public static bool RefreshAllTemplateTrees(System.ComponentModel.BackgroundWorker worker)
        {
            try
            {
                foreach (IOption option in GalriVia.Options.SystemOptionsBase.All)
                {
                    // Cancellation is checked before each option, so a request stops the walk at
                    // the next option and returns false at once.
                    if (worker != null && worker.CancellationPending)
                        return false;
                    TemplateTreeOption ttOption = option as TemplateTreeOption;
                    if (ttOption != null && ttOption.Value != null)
                        ttOption.Value.Refresh(GlobalTemplateOptionsHandling.TemplateDatabaseName, worker);

                }
            }
            catch (Exception) { }
            // An exception also ends the walk, and the result then depends only on the
            // cancellation state; for example, with a null worker it is true.
            return worker == null || !worker.CancellationPending;
        }

        public static bool SaveFTGlobalTemplateOptionsToXml(string appName, string appVersion)
        {
            try
            {
                string filename = System.IO.Path.Combine(SettingsFolder, SettingsFileName);

                // The folder is created if missing, and appVersion goes into _f1a2e_, just as for
                // the program settings file.
                if (!System.IO.Directory.Exists(SettingsFolder))
                    System.IO.Directory.CreateDirectory(SettingsFolder);

                // Compression follows the program option FTOptions.CompressFiles, not a template
                // option.
                ISettingsWriter iod = _optionsIO.WriteToXmlFile(filename, GalriVia.Options.FTOptions.CompressFiles.Value);
                if (iod != null)
                {
                    iod.AppName = appName;
                    iod._f1a2e_ = appVersion;
                }
                return GalriVia.Options.SystemOptionsBase.All.SaveValues(iod, true);
            }
            catch (Exception) { }
            return false;
        }

        public static string GetFTGlobalTemplateOptionsXmlString(string appName, string appVersion)
        {
            try
            {
                using (System.IO.MemoryStream st = new MemoryStream())
                {
                    ISettingsWriter iod = _optionsIO.WriteToXmlStream(st);
                    if (iod != null)
                    {
                        iod.AppName = appName;
                        iod._f1a2e_ = appVersion;
                    }
                    // Unlike the program-option variant, the text that is read back is returned as
                    // is, without reparsing through XmlDocument.
                    if (GalriVia.Options.SystemOptionsBase.All.SaveValues(iod))
                    {
                        st.Position = 0;
                        string xmlContent = null;
                        using (StreamReader sr = new StreamReader(st))
                        {
                            xmlContent = sr.ReadToEnd();
                        }
                        return xmlContent;
                    }
                }
            }
            catch (Exception) { }
            return null;
        }

        public static TemplateManagementDialogResult ShowTemplateManagementDialog(Form parent, Dictionary<string, List<GalriVia.XMLInOut.DkiDbStruct>> zalleviaCatalog, GalriVia.FTProject project, GalriVia.FTCircuit circ,
            long currentCircuitID,
            string appName, string appVersion, ProfileAllowsFeatureDelegate featureAllowed, string selected_drawing_frame = null)
        {

            // The management dialog edits the whole SystemOptionsBase.All, with asSelectionDialog
            // set to false.
            return ShowTemplateDialog(false, GalriVia.Options.SystemOptionsBase.All, parent, zalleviaCatalog, project, circ,
                currentCircuitID,
                appName, appVersion, featureAllowed, selected_drawing_frame);
        }

        public static TemplateManagementDialogResult ShowTemplateSelectionDialog(
            TemplateTreeOption templateTreeOption, 
            Form parent, 
            Dictionary<string, List<GalriVia.XMLInOut.DkiDbStruct>> zalleviaCatalog, 
            GalriVia.FTProject project, 
            GalriVia.FTCircuit circ,
            long currentCircuitID,
            string appName, 
            string appVersion, 
            ProfileAllowsFeatureDelegate featureAllowed, 
            string selected_drawing_frame = null)
        {

            // The selection dialog works on a new collection that holds only the given tree
            // option, with asSelectionDialog set to true. On OK, its values are still applied to
            // SystemOptionsBase.All.
            return ShowTemplateDialog(true, new OptionsCollection() { templateTreeOption }, parent, zalleviaCatalog, project, circ,
                currentCircuitID,
                appName, appVersion, featureAllowed, selected_drawing_frame);
        }

        /// <summary>
        /// The management dialog under the name its callers use (it is declared before the selection dialog, _f1865_).
        /// </summary>
        public static TemplateManagementDialogResult _f1864_(Form parent, Dictionary<string, List<GalriVia.XMLInOut.DkiDbStruct>> zalleviaCatalog, GalriVia.FTProject project, GalriVia.FTCircuit circ,
            long currentCircuitID, string appName, string appVersion, ProfileAllowsFeatureDelegate featureAllowed, string selected_drawing_frame = null)
        {
            return ShowTemplateManagementDialog(parent, zalleviaCatalog, project, circ, currentCircuitID, appName, appVersion, featureAllowed, selected_drawing_frame);
        }

        /// <summary>
        /// The selection dialog under the name its callers use; without a feature check every template kind is offered.
        /// </summary>
        public static TemplateManagementDialogResult _f1865_(TemplateTreeOption templateTreeOption, Form parent, Dictionary<string, List<GalriVia.XMLInOut.DkiDbStruct>> zalleviaCatalog,
            GalriVia.FTProject project, GalriVia.FTCircuit circ, long currentCircuitID, string appName, string appVersion, ProfileAllowsFeatureDelegate featureAllowed = null, string selected_drawing_frame = null)
        {
            return ShowTemplateSelectionDialog(templateTreeOption, parent, zalleviaCatalog, project, circ, currentCircuitID, appName, appVersion, featureAllowed, selected_drawing_frame);
        }

        private static TemplateManagementDialogResult ShowTemplateDialog(bool asSelectionDialog, OptionsCollection options, Form Parent, Dictionary<string, List<GalriVia.XMLInOut.DkiDbStruct>> zalleviaCatalog, GalriVia.FTProject project, GalriVia.FTCircuit circ, long currentCircuitID, string appName, string appVersion, ProfileAllowsFeatureDelegate featureAllowed, string selected_drawing_frame)
        {
            // Starts as Cancel with the other fields unset, so a dialog that throws before showing
            // reports Cancel.
            TemplateManagementDialogResult settings = new TemplateManagementDialogResult();
            try
            {
                System.Drawing.Point dialogLocation = new System.Drawing.Point(int.MinValue, int.MinValue);


                // The project, circuit and catalog are wrapped into one flex-list adapter, which
                // the dialog receives.
                IFlexListObject obj = new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().
                    CreateProjectAdapter(project, circ, zalleviaCatalog);

                using (TemplateManagementDialog dialog = new TemplateManagementDialog(dialogLocation, options, asSelectionDialog, null, obj, currentCircuitID, TemplateDatabaseName))
                {
                    dialog.DefaultFileExt = FileExtensionNames.DotTpl;
                    dialog.AppName = appName;
                    dialog._f1a2e_ = appVersion;
                    dialog.RestoreSelection = true;
                    dialog.AddFileName(selected_drawing_frame);
                    // The dialog result is stored whatever it is. Only OK applies the edits, saves
                    // TemplateSettings.xml at once (ignoring that save's return value) and fills
                    // in the file name and selection.
                    if ((settings.DialogResult = dialog.ShowDialog(Parent)) == DialogResult.OK)
                    {
                        GalriVia.Options.SystemOptionsBase.All.ApplyNewValues(dialog.Options);

                        SaveFTGlobalTemplateOptionsToXml(appName, appVersion);

                        settings.FileName = dialog.FileName;
                        settings.SelectionType = dialog.UserSelection;
                        settings.SelectionPath = dialog.TemplateOptionIdent;
                    }
                }

            }
            catch (Exception) { }
            return settings;
        }

        /// <summary>
        /// Saves to fileName when one is given, otherwise asks for a target. After a failed save it
        /// warns and asks again, so it returns only on success (true), a cancelled prompt (false)
        /// or an exception (false).
        /// </summary>
        public static bool SaveListDefinition(FlexListDefinition listDefinition, string fileName)
        {
            try
            {
                string targetFile = null;

                if (!string.IsNullOrEmpty(fileName))
                {
                    targetFile = fileName;
                }
                bool saved = false;
                do
                {
                    // A null or empty target, whether at the start or after a failure, opens the
                    // save dialog.
                    if (string.IsNullOrEmpty(targetFile))
                    {
                        SaveFileDialog saveDialog = new SaveFileDialog()
                        {
                            Title = SharedResources.TransProg("~TitleSaveListTemplate"),
                            AddExtension = true,
                            CheckPathExists = true,
                            DefaultExt = @".xml",
                            Filter = SharedResources.TransProg("~FileTypeList") + @" (*.lst)|*.lst|" + 
                                     SharedResources.TransProg("~FileTypeAllFiles") + @" (*.*)|*.*",
                            ValidateNames = true,
                            RestoreDirectory = true,
                        };
                        // Cancelling the prompt leaves the loop and returns false.
                        if (saveDialog.ShowDialog() == DialogResult.OK)
                        {
                            targetFile = saveDialog.FileName;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    if (!string.IsNullOrEmpty(targetFile))
                    {
                        if (listDefinition.Save(targetFile, GalriVia.Options.FTOptions.CompressFiles.Value))
                        {
                            saved = true;
                            return true;
                        }
                        else
                        {
                            MessageBox.Show(SharedResources.TransProg("~MessageFailedToSaveFile"), "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // Clearing the target sends the next pass back to the save dialog; for
                            // example, a fileName argument that fails to save is tried once, and
                            // then the user is prompted.
                            targetFile = null;
                        }
                    }
                } while (!saved);

            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Returned by both template dialogs. FileName, SelectionType and SelectionPath are set
        /// only when the dialog ended with OK.
        /// </summary>
        public class TemplateManagementDialogResult
        {
            public DialogResult DialogResult
            {
                get;
                set;
            }

            public string FileName
            {
                get;
                set;
            }

            public TemplateManagementDialog.SelectionResult SelectionType
            {
                get;
                set;
            }

            public string SelectionPath
            {
                get;
                set;
            }

            public TemplateManagementDialogResult()
            {
                DialogResult = DialogResult.Cancel;
            }

            // The names the callers read the selection by (as the dialog's own UserSelection/TemplateOptionIdent).
            public TemplateManagementDialog.SelectionResult UserSelection { get { return SelectionType; } }
            public string TemplateOptionIdent { get { return SelectionPath; } }
        }
    }
}
