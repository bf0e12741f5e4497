/*
 * Persists the program options collection FTOptions.All and drives its options dialog. Every load
 * and save goes through the single _optionsIO factory, which yields a reader or writer for a
 * registry key, for Settings.xml in the per-user settings folder, or for a memory stream.
 * FTOptions.All then loads from or saves into that reader or writer. ShowOptionsDialog first fills
 * the value lists of the language options, then takes the page layout from a user file or an
 * embedded resource, shows the dialog with an FTOptionsDialogController and applies the edited
 * values on OK. Most methods swallow exceptions, so callers see failure only as false, null or
 * Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using GalriVia;
using ValdeVan.FluidTools.Config.Base.IO;
using IIO = ValdeVan.FluidTools.Config.Base.IO.Settings;
using ValdeVan.FluidTools.Config.Base.Options;
using System.Xml;
using FluidTools;
using ValdeVan.FluidTools.FlexList.Base;
using System.IO;
using ComboBoxOption = ValdeVan.FluidTools.Config.Base.Options.StringOption;

namespace FluidTools
{
    /// <summary>
    /// Loads and saves the program options (FTOptions.All) through the registry, Settings.xml and an
    /// embedded page layout, and shows the options dialog.
    /// </summary>
    public static class GlobalOptionsHandling
    {
        public delegate bool ProfileAllowsFeatureDelegate(GalriVia.XMLInOut.Profile.SettingType setting, bool defaultValue);

        /// <summary>
        /// Both registry paths and the embedded layout name choose between two fixed strings by
        /// what SharedResources._f3369_ returns for an _f3363_ member. They are evaluated on every
        /// access.
        /// </summary>
        public static string SettingsRegistryKey => (!GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV7)) ? @"Software\ValdeVan\FluidDraw 6\Settings" : @"Software\ValdeVan\FluidDraw 7\Settings";

        public static string LegacySettingsRegistryKey => (!GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV7)) ? @"Software\ValdeVan\FluidDraw\Settings" : @"Software\ValdeVan\FluidDraw7\Settings";

        /// <summary>
        /// Built from the per-user application data folder and SharedResources._f346c_. The XML
        /// load and save methods both combine it with SettingsFileName.
        /// </summary>
        public static string SettingsFolder => System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), GalriVia.SharedResources._f346c_);

        /// <summary>
        /// A public static field, so assigning it changes the file used by every later load and
        /// save.
        /// </summary>
        public static string SettingsFileName = @"Settings.xml";

        public static string OptionsDialogResourceName => (!GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV7)) ? @"OptionDialog_FluidDraw.xml" : @"OptionDialog_FluidDraw7.xml";

        /// <summary>The settings file name and the options dialog definition under the names the main window uses (MainFrame.HelperClasses.cs, MainFrame.PartsSearchAndTemplates.cs).</summary>
        public static string globalfilename => SettingsFileName;

        /// <summary>
        /// Shared by every method here. It only creates the readers and writers; FTOptions.All does
        /// the actual loading and saving.
        /// </summary>
        private static IIO _optionsIO = new GalriVia.Options.FTSettingsReaderWriterFactory();

        /// <summary>
        /// Feeds the embedded dialog layout to FTOptions.All.LoadProductformation and returns its
        /// result. A missing resource or any exception gives false, and the using block disposes
        /// the stream even when loading throws.
        /// </summary>
        public static bool LoadProductInformation()
        {
            try
            {
                using (System.IO.Stream resourceStream = GetResourceStream(OptionsDialogResourceName))
                {
                    if (resourceStream != null)
                    {
                        return GalriVia.Options.FTOptions.All.LoadProductformation(resourceStream);
                    }
                }
            }
            catch (System.Exception) { }
            return false;
        }

        /// <summary>
        /// The registry loaders and the registry save have no try block, so exceptions from the
        /// reader, writer, LoadValues or SaveValues reach the caller.
        /// </summary>
        public static bool LoadLegacyOptionsFromRegistry()
        {
            return GalriVia.Options.FTOptions.All.LoadValues(_optionsIO.ReadLegacySettingsFromRegistry(LegacySettingsRegistryKey));
        }

        public static bool LoadOptionsFromRegistry()
        {
            return GalriVia.Options.FTOptions.All.LoadValues(_optionsIO.ReadFromRegistry(SettingsRegistryKey));
        }

        /// <summary>
        /// The second argument true is passed here and by the file save, but not by
        /// GetFTGlobalOptionsXmlString.
        /// </summary>
        public static bool SaveOptionsToRegistry()
        {
            return GalriVia.Options.FTOptions.All.SaveValues(_optionsIO.WriteToRegistry(SettingsRegistryKey), true);
        }

        public static bool LoadFTGlobalOptionsFromXml(string appName)
        {
            try
            {
                string filename = System.IO.Path.Combine(SettingsFolder, SettingsFileName);
                // A missing file returns false before any reader is created, so the current option
                // values are left as they are.
                if (!System.IO.File.Exists(filename))
                    return false;
                ISettingsReader iod = _optionsIO.ReadFromXmlFile(filename);
                // AppName is set only when the factory returns a reader, but LoadValues is called
                // in both cases.
                if (iod != null)
                    iod.AppName = appName;
                return GalriVia.Options.FTOptions.All.LoadValues(iod);
            }
            catch (Exception) { }
            return false;
        }

        public static bool SaveFTGlobalOptionsToXml(string appName, string appVersion)
        {
            try
            {
                string filename = System.IO.Path.Combine(SettingsFolder, SettingsFileName);

                // The folder is created on first save; Directory.CreateDirectory also creates any
                // missing parent folders.
                if (!System.IO.Directory.Exists(SettingsFolder))
                    System.IO.Directory.CreateDirectory(SettingsFolder);

                // The CompressFiles option decides how the file is written, and appVersion is
                // stored in the writer's _f1a2e_ property.
                ISettingsWriter iod = _optionsIO.WriteToXmlFile(filename, GalriVia.Options.FTOptions.CompressFiles.Value);
                if (iod != null)
                {
                    iod.AppName = appName;
                    iod._f1a2e_ = appVersion;
                }
                return GalriVia.Options.FTOptions.All.SaveValues(iod, true);
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Produces the same option content as the file save, but in memory, and returns it as a
        /// string, or null on any failure.
        /// </summary>
        public static string GetFTGlobalOptionsXmlString(string appName, string appVersion)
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
                    if (GalriVia.Options.FTOptions.All.SaveValues(iod))
                    {
                        // Rewinding to 0 makes the reader start at the first written byte rather
                        // than at the current position.
                        st.Position = 0;
                        string xmlContent = null;
                        using (StreamReader sr = new StreamReader(st))
                        {
                            xmlContent = sr.ReadToEnd();
                        }
                        // Reparsing through XmlDocument requires well-formed markup; a parse error
                        // lands in the catch and null is returned.
                        XmlDocument xdoc = new System.Xml.XmlDocument();
                        xdoc.LoadXml(xmlContent);
                        return xdoc.InnerXml;
                    }
                }
            }
            catch (Exception) { }
            return null;
        }


        /// <summary>
        /// Prepares the language lists, then shows the dialog over the global options. On OK the
        /// new values are applied to FTOptions.All. Returns Cancel if showing the dialog throws.
        /// </summary>
        public static DialogResult ShowOptionsDialog(Form Parent, GalriVia.AdoDb.LanguageDef[] plangs, GalriVia.AdoDb.LanguageDef[] dlangs, global::ManageDataBase.DataBaseOptions dataBase,
            MainFrame.CheckForUpdateDelegate ftupd, MainFrame.CheckForSymbolUpdateDelegate checkForSymbolUpdate, MainFrame.ManageCustomDesignationsDelegateDelegate mdlg,
            IOption optionToShowInDialog, string appName, string appVersion,
            Action<OptionsCollection> optionsAppliedHandler,
            ProfileAllowsFeatureDelegate FeatureAllowed)
        {
            try
            {
                // When SharedResources._f33bd_ is true, two file-related options are hidden, and
                // nothing in this method makes them visible again.
                if (SharedResources._f33bd_)
                {
                    GalriVia.Options.FTOptions.CompressFiles.Visible = false;
                    GalriVia.Options.FTOptions.SaveNewProjectAsSingleFile.Visible = false;

                }

                // Program languages use ident as the value. The shown name combines two texts: if
                // TransProg(name_id) gives "A" and _f343d_ gives "B", the entry is "A - B"; if
                // both give "A", it is just "A".
                if (plangs != null)
                {
                    List<string> values = new List<string>();
                    List<string> names = new List<string>();
                    foreach (GalriVia.AdoDb.LanguageDef language in plangs)
                    {
                        values.Add(language.ident);
                        if (GalriVia.SharedResources.TransProg(language.name_id) !=
                            GalriVia.SharedResources._f343d_(language.name_id, language.ident, false))
                        {
                            names.Add(GalriVia.SharedResources.TransProg(language.name_id) + " - " + GalriVia.SharedResources._f343d_(language.name_id, language.ident, false));
                        }
                        else
                        {
                            names.Add(GalriVia.SharedResources.TransProg(language.name_id));
                        }
                    }
                    GalriVia.Options.FTOptions.LanguageProgram.ValueRange = values;
                    GalriVia.Options.FTOptions.LanguageProgram.ValueNames = names;
                }

                // Catalogue and custom languages are prepared only when _f3369_ returns true for
                // _f3363_.ProductCatalog; otherwise their existing lists stay as they were.
                if (SharedResources._f3369_(GalriVia.SharedResources._f3363_.ProductCatalog))
                {
                    if (dlangs != null)
                    {
                        List<string> values = new List<string>();
                        List<string> names = new List<string>();
                        foreach (GalriVia.AdoDb.LanguageDef language in dlangs)
                        {
                            values.Add(language.ident);
                            if (GalriVia.SharedResources.TransProg(language.name_id) !=
                                GalriVia.SharedResources._f343d_(language.name_id, language.ident, false))
                            {
                                names.Add(GalriVia.SharedResources.TransProg(language.name_id) + " - " + GalriVia.SharedResources._f343d_(language.name_id, language.ident, false));
                            }
                            else
                            {
                                names.Add(GalriVia.SharedResources.TransProg(language.name_id));
                            }
                        }
                        GalriVia.Options.FTOptions.LanguageProductCatalogue.ValueRange = values;
                        GalriVia.Options.FTOptions.LanguageProductCatalogue.ValueNames = names;
                    }

                    try
                    {
                        GalriVia.AdoDb.LanguageDef[] customLanguages = null;
                        // Custom languages are looked up only when the translation table value is
                        // set and is listed in dataBase._f1ab0_. Otherwise customLanguages stays
                        // null and both LanguageCustom lists are set to null.
                        if (GalriVia.Options.FTOptions.TranslationTable.Value != null &&
                            dataBase._f1ab0_ != null && dataBase._f1ab0_.Contains(GalriVia.Options.FTOptions.TranslationTable.Value)
                            )
                        {
                            customLanguages = SharedResources._f3430_(GalriVia.Options.FTOptions.TranslationTable.Value, dlangs);
                        }
                        if (customLanguages != null)
                        {
                            List<string> values = new List<string>();
                            List<string> names = new List<string>();
                            foreach (GalriVia.AdoDb.LanguageDef language in customLanguages)
                            {
                                // Values use name_id, as in FTOptionsDialogController, so both
                                // list builders produce the same values.
                                values.Add(language.name_id);
                                if (GalriVia.SharedResources.TransProg(language.name_id) !=
                                    GalriVia.SharedResources._f343d_(language.name_id, language.ident, false))
                                {
                                    names.Add(GalriVia.SharedResources.TransProg(language.name_id) + " - " + GalriVia.SharedResources._f343d_(language.name_id, language.ident, false));
                                }
                                else
                                {
                                    names.Add(GalriVia.SharedResources.TransProg(language.name_id));
                                }
                            }
                            GalriVia.Options.FTOptions.LanguageCustom.ValueRange = values;
                            GalriVia.Options.FTOptions.LanguageCustom.ValueNames = names;
                        }
                        else
                        {
                            GalriVia.Options.FTOptions.LanguageCustom.ValueRange = null;
                            GalriVia.Options.FTOptions.LanguageCustom.ValueNames = null;
                        }
                    }
                    catch { }

                    // Because failures while building the custom languages are caught separately,
                    // this call still runs after them. An exception in an earlier step of the
                    // outer block skips it, but the dialog is still shown.
                    dataBase._f4d59_();
                }
            }
            catch { }

            OptionsPageCollection pages = null;



            // Stays Cancel unless ShowDialog is reached and returns a result.
            DialogResult result = DialogResult.Cancel;
            try
            {
                // A user OptionsDialog.xml in user_data_path takes precedence over the embedded layout.
                // If reading it throws, no dialog is shown and Cancel is returned.
                string customOptPageFile = System.IO.Path.Combine(GalriVia.SharedResources.user_data_path, "OptionsDialog.xml");
                pages = System.IO.File.Exists(customOptPageFile) ? OptionsPageCollection.ReadFromFile(customOptPageFile) : null;

                // Without a usable user file, the embedded layout is read. If neither source gives
                // a layout, pages stays null and is passed to the dialog as is.
                if (pages == null)
                    using (Stream resourceStream = GetResourceStream(OptionsDialogResourceName))
                        if (resourceStream != null)
                            pages = OptionsPageCollection.ReadFromStream(resourceStream);

                {
                    // This flag is taken before the shift check. If either option is hidden on
                    // entry, both are hidden again after the dialog, whether or not shift revealed
                    // them.
                    bool resetAutoFlags =
                        !GalriVia.Options.FTOptions.AutoInsertTypeString.Visible || !GalriVia.Options.FTOptions.SetTypeAttribAsIdentCode.Visible;

                    // With holding the shift key pressed, opens the dialog page with the hidden options 
                    if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                    {
                        GalriVia.Options.FTOptions.AutoInsertTypeString.Visible = true;
                        GalriVia.Options.FTOptions.SetTypeAttribAsIdentCode.Visible = true;
                    }

                    // The dialog edits FTOptions.All with the loaded pages. The controller
                    // receives the update callbacks, the designation manager and the database
                    // languages dlangs.
                    using (ValdeVan.FluidTools.Config.Controls.OptionsDialog.OptionsDialog optwnd =
                        new ValdeVan.FluidTools.Config.Controls.OptionsDialog.OptionsDialog(GalriVia.Options.FTOptions.All, pages, new FTOptionsDialogController(ftupd, checkForSymbolUpdate, mdlg, dlangs)))
                    {
                        optwnd.DefaultFileExt = FileExtensionNames.DotCfg;
                        optwnd.AppName = appName;
                        optwnd._f1a2e_ = appVersion;
                        // optionToShowInDialog picks the starting page, and optionsAppliedHandler
                        // is attached only when one is given.
                        optwnd.SelectPage(optionToShowInDialog);
                        if (optionsAppliedHandler != null)
                            optwnd.CustomizeCallback = optionsAppliedHandler;
                        if ((result = optwnd.ShowDialog(Parent)) == DialogResult.OK)
                        {
                            // On OK the edited values go into FTOptions.All. The LanguageCustom
                            // range and names are then taken from optwnd.Options, where
                            // FTOptionsDialogController may have rebuilt them.
                            GalriVia.Options.FTOptions.All.ApplyNewValues(optwnd.Options);

                            GalriVia.Options.FTOptions.LanguageCustom.ValueRange = (optwnd.Options[GalriVia.Options.FTOptions.LanguageCustom.Ident] as ComboBoxOption).ValueRange;
                            GalriVia.Options.FTOptions.LanguageCustom.ValueNames = (optwnd.Options[GalriVia.Options.FTOptions.LanguageCustom.Ident] as ComboBoxOption).ValueNames;
                        }
                    }

                    if (resetAutoFlags)
                    {
                        GalriVia.Options.FTOptions.AutoInsertTypeString.Visible = false;
                        GalriVia.Options.FTOptions.SetTypeAttribAsIdentCode.Visible = false;

                    }
                }

            }
            catch (Exception) { }
            return result;
        }

        /// <summary>
        /// Returns the first manifest resource in the GalriVia options assembly whose name ends with
        /// resourceName. Returns null for an empty name, no match or an error. The caller disposes
        /// the stream.
        /// </summary>
        private static Stream GetResourceStream(string resourceName)
        {
            if (string.IsNullOrEmpty(resourceName))
                return null;
            try
            {
                // Searches the assembly that defines FTOptions. The first resource name that ends
                // with resourceName wins; for example, "a.b.Layout.xml" matches "Layout.xml".
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(typeof(GalriVia.Options.FTOptions));
                foreach (string name in assembly.GetManifestResourceNames())
                {
                    if (name.EndsWith(resourceName))
                        return assembly.GetManifestResourceStream(name);

                }
            }
            catch { }
            return null;
        }
    }
}
