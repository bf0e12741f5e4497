/*
 * Builds the UserOptions settings object for MainFrame by loading the global options (and, when
 * asked, the template collections) and copying their values into its own fields and into
 * GalriVia.SharedResources. The constructor works in a fixed order: product information, global
 * options XML, templates and their item services, the version-5 user frames, the background
 * worker, culture-based language codes, registry values, and then a long run of copies from
 * GlobalOptions. Several steps also write back: the culture fills empty language options, a
 * registry value can replace the automatic-update mode, a user-defined unit system is replaced by
 * one chosen from the region, and DXF export options are overwritten from the registry.
 * SaveColorToRegistry writes a colour as an ARGB integer and, under the V6 host, also copies it
 * into the matching simulation colour option. The private properties at the end wrap backing
 * fields held elsewhere in the partial class.
 */
using ValdeVan.FluidTools.Config.Base.Options;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace FluidTools
{
    public partial class MainFrame : System.Windows.Forms.Form
    {
        public partial class UserOptions
        {
            /// <summary>
            /// reg_path selects the registry subkey read for folder locations and column layouts;
            /// null skips that whole block, including the layer settings. With generateUserSettings
            /// false, the template load and the background work are skipped, but every other option
            /// is still read, so the object still ends up holding the current GlobalOptions values.
            /// </summary>
            public UserOptions(MainFrame parent, string reg_path, bool generateUserSettings = true)
            {
                this.parent = parent;

                // Product information is loaded only when the V6 host launched the process; other
                // hosts go straight to the options.
                if (GalriVia.SharedResources.IsLaunchedFrom(GalriVia.SharedResources.LaunchHost.FluidDrawV6))
                {
                    GlobalOptionsHandling.LoadProductInformation();
                }

                // Value and DefaultValue are both set from the default display list (_f2dd5_).
                GalriVia.Options.GlobalOptions.AutoAttribDisplay.Value = GalriVia.FTCircuit.AutoAttributeDisplay._f2dd5_().ToArray();
                GalriVia.Options.GlobalOptions.AutoAttribDisplay.DefaultValue = GalriVia.FTCircuit.AutoAttributeDisplay._f2dd5_().ToArray();


                // Runs after both AutoAttribDisplay values are assigned and before any copy below;
                // every later read comes from GlobalOptions, so this load has to finish first.
                GlobalOptionsHandling.LoadFTGlobalOptionsFromXml(AppName);

                if (generateUserSettings)
                {
                    // Each template collection gets its item service only after the template XML
                    // has filled it, so the service is attached to the loaded items. The trees' install
                    // folders ("..\\lst") are found from the bin folder.
                    GlobalTemplateOptionsHandling.TemplateDatabaseName = GalriVia.SharedResources.bin_path;
                    GlobalTemplateOptionsHandling.LoadFTGlobalTemplateOptionsFromXml(AppName);
                    // The frames, list and project template collections each get their own
                    // service; only these three collections are handled here.
                    ValdeVan.FluidTools.Config.Controls.Templates.TemplateItemServiceFactory.CreateAndAssignServiceTo(GalriVia.Options.GlobalTemplateOptions.DrawingFrames);
                    ValdeVan.FluidTools.Config.Controls.Templates.TemplateItemServiceFactory.CreateAndAssignServiceTo(GalriVia.Options.GlobalTemplateOptions.ListTemplates);
                    ValdeVan.FluidTools.Config.Controls.Templates.TemplateItemServiceFactory.CreateAndAssignServiceTo(GalriVia.Options.GlobalTemplateOptions.ProjectTemplates);
                }
                try
                {
                    // The user frames file is frames.prj in the resolved drawing-frames folder,
                    // and it is added to the DrawingFrames list under a version-5 label. Any
                    // exception from resolving the folder or adding the file is swallowed, so the
                    // constructor goes on with the list as it was. This step runs whether or not
                    // generateUserSettings is set.
                    string user_framefile = Path.Combine(ResolveFolderLocation(GalriVia.Options.GlobalOptions.FolderLocationDrawingFrames.Value), "frames.prj");
                    ValdeVan.FluidTools.Config.Controls.Templates.Version5TemplateCatalogue.AddVersion5FramesProjectTo(GalriVia.Options.GlobalTemplateOptions.DrawingFrames.Value, user_framefile, "~LabelUserFrames(~FluidDrawVersion 5)", null);
                }
                catch { }



                // The handlers are attached in every case, but the work is started only when
                // generateUserSettings is set. They are attached before StartBackgroundWork, so
                // any work it starts on backgroundWorker already has them.
                backgroundWorker.WorkerSupportsCancellation = true;
                backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(BackgroundWorker_DoWork);
                backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
                if (generateUserSettings)
                {
                    StartBackgroundWork();
                }
                // The option value is copied first; the registry block below can replace it.
                defaultTextFontSize = GalriVia.Options.GlobalOptions.DefaultTextFontSize.Value;
                defaultTextFont = GalriVia.Options.GlobalOptions.DefaultTextFont.Value;
                // The stored number is cast to FontStyle, so its flag bits are taken as given: 1
                // is Bold, 3 is Bold with Italic, 0 is Regular.
                defaultTextFontStyle = (FontStyle)GalriVia.Options.GlobalOptions.DefaultTextFontStyle.Value;

                custom_designations = GalriVia.Options.GlobalOptions.CustomDesignations.Value;
                showLineJump = GalriVia.Options.GlobalOptions.ShowLineJump.Value;
                // The program language starts as ENUS and is chosen from the UI culture name in
                // upper case: "en-GB" gives ENGB, "de-AT" gives DE, "fr-CA" gives FR. "en-US",
                // "pt-BR" or a neutral name without a dash such as "de" all stay ENUS. Only EN-GB
                // is matched exactly; the others match by prefix.
                string program_language = "ENUS";
                string culture = System.Globalization.CultureInfo.CurrentUICulture.Name.ToUpper();
                if (culture == "EN-GB")
                {
                    program_language = "ENGB";
                }
                else if (culture.StartsWith("DE-"))
                {
                    program_language = "DE";
                }
                else if (culture.StartsWith("ES-"))
                {
                    program_language = "ES";
                }
                else if (culture.StartsWith("FR-"))
                {
                    program_language = "FR";
                }
                else if (culture.StartsWith("IT-"))
                {
                    program_language = "IT";
                }

                // The culture-derived code goes to both the fields and SharedResources now, but
                // only for the time being: further down, both are set again from the
                // LanguageProgram and LanguageProductCatalogue options.
                language_program = GalriVia.SharedResources.language_program = program_language;
                languageProductCatalogue = GalriVia.SharedResources.LanguageProductCatalogue = program_language;

                // The culture code is written into the options only when they are empty, so a
                // language already stored wins. With "ES" stored and a French UI, the fields end
                // up ES once the options are read back below.
                if (string.IsNullOrEmpty(GalriVia.Options.GlobalOptions.LanguageProgram.Value))
                {
                    GalriVia.Options.GlobalOptions.LanguageProgram.Value = program_language;
                }
                if (string.IsNullOrEmpty(GalriVia.Options.GlobalOptions.LanguageProductCatalogue.Value))
                {
                    GalriVia.Options.GlobalOptions.LanguageProductCatalogue.Value = program_language;
                }

                // Without a path, the registry block is skipped, and the column maps and search
                // columns keep whatever they held.
                if (reg_path != null)
                {
                    // Both keys are opened from the same path through RegistryHelper, one of them
                    // through its user variant. Each is used and closed only if it opened.
                    Microsoft.Win32.RegistryKey regKeyApp = GalriVia.RegistryHelper.OpenSubKey(reg_path);
                    Microsoft.Win32.RegistryKey regKeyAppUser = GalriVia.RegistryHelper.OpenUserSubKey(reg_path);
                    if (regKeyAppUser != null)
                    {
                        // The stored string has to parse as a bool such as "True" or "false". When
                        // the value is absent, the current forceFolderLocations is passed as text
                        // and parsed back, so the field keeps its value.
                        forceFolderLocations = bool.Parse((string)regKeyAppUser.GetValue(RegStringForceFolderLocations, forceFolderLocations.ToString()));
                        regKeyAppUser.Close();
                    }

                    // Layers are taken from the options only when reg_path is given.
                    layerSettings.Layers = GalriVia.Options.GlobalOptions.DrawingLayers.Value;

                    if (regKeyApp != null)
                    {
                        // The four column blocks below read from GlobalOptions, not from
                        // regKeyApp, yet they run only when regKeyApp opened. Each block has its
                        // own try, so a failure in one still lets the others run.
                        try
                        {
                            try
                            {
                                // The search columns are a tab-separated list with empty entries
                                // dropped: Name, two tabs, then Type gives the list Name, Type. If
                                // reading or splitting throws, the previous list is kept.
                                insertBoxSearchColumns = new List<string>(GalriVia.Options.GlobalOptions.InsertBoxSearchColumns.Value.Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
                            }
                            catch
                            {
                            }
                            try
                            {
                                // Both maps are cleared first, so keys missing from the stored
                                // dictionary do not carry over from an earlier load. Each value
                                // holds a width and an index separated by one tab: "120", tab, "3"
                                // gives width 120 and index 3. A value with any other number of
                                // parts is skipped. If only the index fails to parse, the width is
                                // already stored and that key has no index, and the loop moves on
                                // to the next key.
                                insertBoxListColumnWidth.Clear();
                                insertBoxListColumnIndex.Clear();
                                var dic = GalriVia.Options.GlobalOptions.InsertBoxListColumnHeaders.Value;
                                foreach (var key in dic.Keys)
                                {
                                    try
                                    {
                                        string[] xy = dic[key].Split(new char[] { '\t' });
                                        if (xy.Length == 2)
                                        {
                                            insertBoxListColumnWidth[key] = int.Parse(xy[0]);
                                            insertBoxListColumnIndex[key] = int.Parse(xy[1]);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                // Same layout as the list column headers: each value is a width, a
                                // tab and an index, and each bad entry is skipped on its own.
                                insertBoxSelectionColumnWidth.Clear();
                                insertBoxSelectionColumnIndex.Clear();
                                var dic = GalriVia.Options.GlobalOptions.InsertBoxSelectionColumnHeaders.Value;
                                foreach (var key in dic.Keys)
                                {
                                    try
                                    {
                                        string[] xy = dic[key].Split(new char[] { '\t' });
                                        if (xy.Length == 2)
                                        {
                                            insertBoxSelectionColumnWidth[key] = int.Parse(xy[0]);
                                            insertBoxSelectionColumnIndex[key] = int.Parse(xy[1]);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                // The file list columns use the same width-tab-index form and fill
                                // insert_list_window_column_width and
                                // insert_list_window_column_index.
                                insert_list_window_column_width.Clear();
                                insert_list_window_column_index.Clear();
                                var dic = GalriVia.Options.GlobalOptions.InsertBoxFileListColumnHeaders.Value;
                                foreach (var key in dic.Keys)
                                {
                                    try
                                    {
                                        string[] xy = dic[key].Split(new char[] { '\t' });
                                        if (xy.Length == 2)
                                        {
                                            insert_list_window_column_width[key] = int.Parse(xy[0]);
                                            insert_list_window_column_index[key] = int.Parse(xy[1]);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                // Shopping basket columns are parsed the same way; a dictionary
                                // with no valid entries leaves both maps empty after the clear.
                                insertBoxShoppingBasketColumnWidth.Clear();
                                insertBoxShoppingBasketColumnIndex.Clear();
                                var dic = GalriVia.Options.GlobalOptions.InsertBoxShoppingBasketColumnHeaders.Value;
                                foreach (var key in dic.Keys)
                                {
                                    try
                                    {
                                        string[] xy = dic[key].Split(new char[] { '\t' });
                                        if (xy.Length == 2)
                                        {
                                            insertBoxShoppingBasketColumnWidth[key] = int.Parse(xy[0]);
                                            insertBoxShoppingBasketColumnIndex[key] = int.Parse(xy[1]);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        catch
                        {
                        }
                        // Closed after all four blocks, even when one of them threw, since each
                        // block catches its own exceptions.
                        regKeyApp.Close();
                    }
                }
                // Each tool strip keeps its stored position as separate X and Y fields.
                toolStripFileEdit_pos_x = GalriVia.Options.GlobalOptions.ToolStripFileEdit.Value.X;
                toolStripFileEdit_pos_y = GalriVia.Options.GlobalOptions.ToolStripFileEdit.Value.Y;

                toolStripAlignTransform_pos_x = GalriVia.Options.GlobalOptions.ToolStripAlignTransform.Value.X;
                toolStripAlignTransform_pos_y = GalriVia.Options.GlobalOptions.ToolStripAlignTransform.Value.Y;

                toolStripView_pos_x = GalriVia.Options.GlobalOptions.ToolStripView.Value.X;
                toolStripView_pos_y = GalriVia.Options.GlobalOptions.ToolStripView.Value.Y;

                toolStripHelp_pos_x = GalriVia.Options.GlobalOptions.ToolStripHelp.Value.X;
                toolStripHelp_pos_y = GalriVia.Options.GlobalOptions.ToolStripHelp.Value.Y;

                toolStripDraw_pos_x = GalriVia.Options.GlobalOptions.ToolStripDraw.Value.X;
                toolStripDraw_pos_y = GalriVia.Options.GlobalOptions.ToolStripDraw.Value.Y;

                toolStripPenBrush_pos_x = GalriVia.Options.GlobalOptions.ToolStripPenBrush.Value.X;
                toolStripPenBrush_pos_y = GalriVia.Options.GlobalOptions.ToolStripPenBrush.Value.Y;

                toolStripDimension_pos_x = GalriVia.Options.GlobalOptions.ToolStripDimension.Value.X;
                toolStripDimension_pos_y = GalriVia.Options.GlobalOptions.ToolStripDimension.Value.Y;

                toolStripSnap_pos_x = GalriVia.Options.GlobalOptions.ToolStripSnap.Value.X;
                toolStripSnap_pos_y = GalriVia.Options.GlobalOptions.ToolStripSnap.Value.Y;

                toolStripLayer_pos_x = GalriVia.Options.GlobalOptions.ToolStripLayer.Value.X;
                toolStripLayer_pos_y = GalriVia.Options.GlobalOptions.ToolStripLayer.Value.Y;

                toolStripSimulate_pos_x = GalriVia.Options.GlobalOptions.ToolStripSimulate.Value.X;
                toolStripSimulate_pos_y = GalriVia.Options.GlobalOptions.ToolStripSimulate.Value.Y;

                toolStripDiagnosis_pos_x = GalriVia.Options.GlobalOptions.ToolStripDiagnosis.Value.X;
                toolStripDiagnosis_pos_y = GalriVia.Options.GlobalOptions.ToolStripDiagnosis.Value.Y;

                automaticUpdates = GalriVia.Options.GlobalOptions.AutomaticUpdates.Value;

                {
                    // Starts from the option value, so without a registry value the mode stays as
                    // loaded.
                    int autoupd = automaticUpdates;
                    try
                    {
                        // The local-machine key is opened read-only. If it is missing in the
                        // normal view, the path is tried again with WOW6432Node inserted after
                        // SOFTWARE, where 32-bit registry entries are kept on 64-bit Windows.
                        string RegKeyOptions = MainFrame.RegKeyOptions;
                        Microsoft.Win32.RegistryKey regKeyOptions = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegKeyOptions, false);
                        if (regKeyOptions == null)
                        {
                            RegKeyOptions = RegKeyOptions.Replace("SOFTWARE\\", "SOFTWARE\\WOW6432Node\\");
                            regKeyOptions = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegKeyOptions);
                        }
                        if (regKeyOptions != null)
                        {
                            // The value has to be stored as a DWORD; any other type makes the cast
                            // throw, the catch swallows it, and the mode stays unchanged. Only 0,
                            // 1 and 2 are taken: a stored 2 replaces both the field and the
                            // option, while a stored 5 or -1 is ignored. The key is closed before
                            // the range check.
                            autoupd = (int)regKeyOptions.GetValue(RegStringAutomaticUpdates, autoupd);
                            regKeyOptions.Close();
                            if (autoupd >= 0 && autoupd < 3)
                            {
                                GalriVia.Options.GlobalOptions.AutomaticUpdates.Value = automaticUpdates = autoupd;
                            }
                        }
                    }
                    catch
                    {
                    }

                    enableAddOns = GalriVia.Options.GlobalOptions.EnableAddOns.Value;

                    // Each chained assignment sets the field and SharedResources together, so code
                    // reading SharedResources sees the same format strings. These values come from
                    // GetValue rather than Value.
                    designationFormatStringFluidic = GalriVia.SharedResources.DesignationFormatStringFluidic = GalriVia.Options.GlobalOptions.DesignationFormatStringFluidic.GetValue();
                    designationFormatStringElectric = GalriVia.SharedResources.DesignationFormatStringElectric = GalriVia.Options.GlobalOptions.DesignationFormatStringElectric.GetValue();
                    designationFormatStringUserDefined = GalriVia.SharedResources.DesignationFormatStringUserDefined = GalriVia.Options.GlobalOptions.DesignationFormatStringUserDefined.GetValue();

                    autoDesignationEnumeration = GalriVia.Options.GlobalOptions.AutoDesignationEnumeration.Value;
                    autoDesignationConsiderProject = GalriVia.Options.GlobalOptions.AutoDesignationConsiderProject.Value;

                    referenceFormatString = GalriVia.SharedResources.ReferenceFormatString = GalriVia.Options.GlobalOptions.ReferenceFormatString.GetValue();
                    referenceSuppressInherited = GalriVia.SharedResources.ReferenceSuppressInherited = GalriVia.Options.GlobalOptions.ReferenceSuppressInherited.Value;

                    frameFluidicDesignationText = GalriVia.Options.GlobalOptions.FrameFluidicDesignationText.Value;
                    frameElectricDesignationText = GalriVia.Options.GlobalOptions.FrameElectricDesignationText.Value;
                    frameUserDefinedDesignationText = GalriVia.Options.GlobalOptions.FrameUserDefinedDesignationText.Value;

                    autoLineDirection = GalriVia.Options.GlobalOptions.AutoLineDirection.Value;
                    unplacedObjects = GalriVia.Options.GlobalOptions.UnplacedObjects.Value;
                    frameDesignationText = GalriVia.Options.GlobalOptions.FrameDesignationText.Value;
                    numberBeforeComponent = GalriVia.Options.GlobalOptions.NumberBeforeComponent.Value;

                    // These replace the culture-derived codes set above with the option values,
                    // which by now are either the stored ones or were filled from the culture.
                    language_program = GalriVia.SharedResources.language_program = GalriVia.Options.GlobalOptions.LanguageProgram.Value;
                    languageProductCatalogue = GalriVia.SharedResources.LanguageProductCatalogue = GalriVia.Options.GlobalOptions.LanguageProductCatalogue.Value;
                    languageCustom = GalriVia.SharedResources.LanguageCustom = GalriVia.Options.GlobalOptions.LanguageCustom.Value;
                    translationTable = GalriVia.SharedResources.TranslationTable = GalriVia.Options.GlobalOptions.TranslationTable.Value;
                    // The remaining display and editing flags are copied as stored, with no
                    // checks.
                    renderMode = GalriVia.Options.GlobalOptions.RenderMode.Value;

                    showRulers = GalriVia.Options.GlobalOptions.ShowRulers.Value;
                    showPageSplitters = GalriVia.Options.GlobalOptions.ShowPageSplitters.Value;

                    pasteStickToMouse = GalriVia.Options.GlobalOptions.PasteStickToMouse.Value;
                    showComponentTooltip = GalriVia.Options.GlobalOptions.ShowComponentTooltip.Value;

                    smartTextMove = GalriVia.Options.GlobalOptions.SmartTextMove.Value;
                    protectConnectorTexts = GalriVia.Options.GlobalOptions.ProtectConnectorTexts.Value;

                    autoReloadFile = GalriVia.Options.GlobalOptions.AutoReloadFile.Value;

                    autoScaleMode = GalriVia.Options.GlobalOptions.AutoScaleMode.Value;
                    closeTextboxOnEnter = GalriVia.Options.GlobalOptions.CloseTextboxOnEnter.Value;
                    autoScaleMinSize = GalriVia.Options.GlobalOptions.AutoScaleMinSize.Value;

                    // The scale comes from SharedResources, so it reflects whatever was set there
                    // before this constructor ran.
                    dpi_scale = GalriVia.SharedResources.dpi_scale;
                    // The dialog size is scaled only above 100 percent and only when both sides
                    // are positive. 400 by 300 at a scale of 1.5 becomes 600 by 450, truncated to
                    // whole pixels; at scale 1, or with a zero side, it stays as it is.
                    if (dpi_scale > 1 && dialogSize.Width > 0 && dialogSize.Height > 0) dialogSize = new System.Drawing.Size((int)(dialogSize.Width * dpi_scale), (int)(dialogSize.Height * dpi_scale));

                    // IDC only grows: with the option at 40 and SharedResources at 55 it stays 55,
                    // and with the option at 70 it becomes 70.
                    GalriVia.SharedResources.IDC = Math.Max(GalriVia.Options.GlobalOptions.IDC.Value, GalriVia.SharedResources.IDC);
                    GalriVia.SharedResources.ValveActPosCompat = GalriVia.Options.GlobalOptions.ValveActPosCompat.Value;
                    GalriVia.SharedResources.DefaultFont = GalriVia.Options.GlobalOptions.DefaultFont.Value;
                    // The option's pen width is multiplied by 6 before it is stored, so an option
                    // value of 2 gives 12 in both the field and SharedResources.
                    defaultPenWidth = GalriVia.SharedResources.DefaultPenWidth = GalriVia.Options.GlobalOptions.DefaultPenWidth.Value * 6;
                    GalriVia.SharedResources.ModelessDialogs = GalriVia.Options.GlobalOptions.ModelessDialogs.Value;
                    #region fix unit system during install
                    try
                    {
                        // Only a user-defined unit system is replaced. The region comes from the
                        // culture's LCID, or from its name when that throws; if neither gives a
                        // region, the unit system stays user-defined. This uses the thread's
                        // CurrentCulture, while the language above used CurrentUICulture, so the
                        // two can disagree.
                        if (GalriVia.Options.GlobalOptions.UnitSystem.Value == GalriVia.UnitSystem.UnitSystemUserDefined)
                        {
                            System.Globalization.CultureInfo currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                            System.Globalization.RegionInfo regionInfo = null;
                            try
                            {
                                regionInfo = new RegionInfo(currentCulture.LCID);
                            }
                            catch
                            {
                            }
                            if (regionInfo == null)
                            {
                                try
                                {
                                    regionInfo = new RegionInfo(currentCulture.Name);
                                }
                                catch
                                {
                                }
                            }
                            if (regionInfo != null)
                            {
                                // A metric region selects the metric MPa system, with
                                // RegionAndUnits 0 and imperial units off.
                                if (regionInfo.IsMetric)
                                {
                                    GalriVia.Options.GlobalOptions.UnitSystem.Value = GalriVia.UnitSystem.UnitSystemMetricMPa;
                                    GalriVia.SharedResources.ImperialUnits = false;
                                    GalriVia.Options.GlobalOptions.RegionAndUnits.Value = 0;
                                }
                                else
                                {
                                    // Among non-metric regions, only the exact name en-GB gives
                                    // the UK imperial system; en-US and any other give the US one.
                                    // Both set RegionAndUnits to 1 and imperial units on.
                                    if (currentCulture.Name == "en-GB")
                                        GalriVia.Options.GlobalOptions.UnitSystem.Value = GalriVia.UnitSystem.UnitSystemImperialUK;
                                    else
                                        GalriVia.Options.GlobalOptions.UnitSystem.Value = GalriVia.UnitSystem.UnitSystemImperialUS;
                                    GalriVia.SharedResources.ImperialUnits = true;
                                    GalriVia.Options.GlobalOptions.RegionAndUnits.Value = 1;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    #endregion

                    openFilesMaximized = GalriVia.Options.GlobalOptions.OpenFilesMaximized.Value;
                    showConnectorSnap = GalriVia.Options.GlobalOptions.ShowConnectorSnap.Value;
                    showPageBorders = GalriVia.Options.GlobalOptions.ShowPageBorders.Value;
                    snapToGrid = GalriVia.Options.GlobalOptions.SnapToGrid.Value;
                    gridWidth = GalriVia.Options.GlobalOptions.GridWidth.Value;
                    showGrid = GalriVia.Options.GlobalOptions.ShowGrid.Value;
                    // The grid style text maps Point to Dot and Cross to Cross. Any other text,
                    // including empty or null, gives Line. The match is case-sensitive, so "point"
                    // also gives Line.
                    switch (GalriVia.Options.GlobalOptions.GridStyle.Value)
                    {
                        case "Point":
                            gridStyle = GalriVia.LDataType.Dot;
                            break;
                        case "Cross":
                            gridStyle = GalriVia.LDataType.Cross;
                            break;
                        default:
                            gridStyle = GalriVia.LDataType.Line;
                            break;
                    }
                    {
                        string s = GalriVia.Options.GlobalOptions.GridUnit.Value;
                        // The grid unit is stored as text and turned into an FTUnitLength by
                        // GetFTUnitLength.
                        gridUnit = GalriVia.FTConvert.GetFTUnitLength(s);
                        snapToGrid = GalriVia.Options.GlobalOptions.SnapToGrid.Value;
                        snapToEndPoint = GalriVia.Options.GlobalOptions.SnapToEndPoint.Value;
                        snapToMidPoint = GalriVia.Options.GlobalOptions.SnapToMidPoint.Value;
                        snapToCenter = GalriVia.Options.GlobalOptions.SnapToCenter.Value;
                        snapToIntersection = GalriVia.Options.GlobalOptions.SnapToIntersection.Value;
                        snapToConnector = GalriVia.Options.GlobalOptions.SnapToConnector.Value;
                        // Each folder option is passed through ResolveFolderLocation, so the
                        // fields hold the resolved paths rather than the stored text.
                        folderCircuits = ResolveFolderLocation(GalriVia.Options.GlobalOptions.FolderLocationCircuits.Value);
                        folderProjects = ResolveFolderLocation(GalriVia.Options.GlobalOptions.FolderLocationProjects.Value);
                        folderProjectTemplates = ResolveFolderLocation(GalriVia.Options.GlobalOptions.FolderLocationProjectTemplates.Value);
                        folderLibraries = ResolveFolderLocation(GalriVia.Options.GlobalOptions.FolderLocationLibraries.Value);
                        folderDrawingFrames = ResolveFolderLocation(GalriVia.Options.GlobalOptions.FolderLocationDrawingFrames.Value);
                        folderListsAndTables = ResolveFolderLocation(GalriVia.Options.GlobalOptions.FolderLocationListsAndTables.Value);
                        folderCustomDataBases = ResolveFolderLocation(GalriVia.Options.GlobalOptions.FolderLocationCustomDataBases.Value);
                        folderCustomTranslationTables = ResolveFolderLocation(GalriVia.Options.GlobalOptions.FolderLocationCustomTranslationTables.Value);
                        compressFiles = GalriVia.Options.GlobalOptions.CompressFiles.Value;
                        createBackupFiles = GalriVia.Options.GlobalOptions.CreateBackupFiles.Value;
                        // VerifyFileWrite is also published to SharedResources; the other file
                        // options stay on this object only.
                        verifyFileWrite = GalriVia.SharedResources.VerifyFileWrite = GalriVia.Options.GlobalOptions.VerifyFileWrite.Value;
                        writeLockFiles = GalriVia.Options.GlobalOptions.WriteLockFiles.Value;
                        saveNewProjectAsSingleFile = GalriVia.Options.GlobalOptions.SaveNewProjectAsSingleFile.Value;
                        special_printer_props_dialog = GalriVia.Options.GlobalOptions.SpecialPrinterPropsDialog.Value;
                        createFolderForNewProjects = GalriVia.Options.GlobalOptions.CreateFolderForNewProjects.Value;
                        askFileNameForNewProjects = GalriVia.Options.GlobalOptions.AskFileNameForNewProjects.Value;
                        inheritFromGlobalOptions = GalriVia.Options.GlobalOptions.InheritFromGlobalOptions.Value;
                        // The online-services flag goes to SharedResources as well as to the
                        // field.
                        enableZalleviaOnlineServices = GalriVia.SharedResources.EnableZalleviaOnlineServices = GalriVia.Options.GlobalOptions.EnableZalleviaOnlineServices.Value;
                        fuzzySearch = GalriVia.Options.GlobalOptions.FuzzySearch.Value;

                        insertBoxMaximized = GalriVia.Options.GlobalOptions.InsertBoxMaximized.Value;
                        // Each stored rectangle is split into a location field and a size field.
                        insertBoxLocation = GalriVia.Options.GlobalOptions.InsertBox.Value.Location;
                        insertBoxSize = GalriVia.Options.GlobalOptions.InsertBox.Value.Size;
                        insertBoxShoppingBasketMaximized = GalriVia.Options.GlobalOptions.InsertBoxShoppingBasketMaximized.Value;
                        insertBoxShoppingBasketLocation = GalriVia.Options.GlobalOptions.InsertBoxShoppingBasket.Value.Location;
                        insertBoxShoppingBasketSize = GalriVia.Options.GlobalOptions.InsertBoxShoppingBasket.Value.Size;

                        searchBoxMaximized = GalriVia.Options.GlobalOptions.SearchBoxMaximized.Value;
                        searchBoxLocation = GalriVia.Options.GlobalOptions.SearchBox.Value.Location;
                        searchBoxSize = GalriVia.Options.GlobalOptions.SearchBox.Value.Size;

                        zoomKey = GalriVia.Options.GlobalOptions.ZoomKey.Value;
                        reverseMouseWheelDirection = GalriVia.Options.GlobalOptions.ReverseMouseWheelDirection.Value;
                        showInternalConnectorDesignation = GalriVia.Options.GlobalOptions.ShowInternalConnectorDesignation.Value;

                        autoInsertTypeString = GalriVia.Options.GlobalOptions.AutoInsertTypeString.Value;
                        setTypeAttribAsIdentCode = GalriVia.Options.GlobalOptions.SetTypeAttribAsIdentCode.Value;

                        // Both type options are hidden, and their values are overridden after
                        // being read. Whatever is stored, autoInsertTypeString ends up false and
                        // setTypeAttribAsIdentCode ends up true, and that true is what
                        // SharedResources receives.
                        GalriVia.Options.GlobalOptions.AutoInsertTypeString.Visible = false;
                        GalriVia.Options.GlobalOptions.SetTypeAttribAsIdentCode.Visible = false;
                        autoInsertTypeString = false;
                        setTypeAttribAsIdentCode = true;
                        GalriVia.SharedResources.SetTypeAttribAsIdentCode = setTypeAttribAsIdentCode;
                        ignoreLinkLabelCase = GalriVia.Options.GlobalOptions.IgnoreLinkLabelCase.Value;

                        // The auto-insert and product subset settings are copied as stored.
                        autoInsertMaxCount = GalriVia.Options.GlobalOptions.AutoInsertMaxCount.Value;
                        insertFluidDrawSymbolInsteadOfCatalogSymbol = GalriVia.Options.GlobalOptions.InsertFluidDrawSymbolInsteadOfCatalogSymbol.Value;
                        autoInsertAttribute = GalriVia.Options.GlobalOptions.AutoInsertAttribute.Value;
                        productSubSet = GalriVia.Options.GlobalOptions.ProductSubSet.Value;

                        // Printer margins are copied as stored, with no range check or unit
                        // conversion here.
                        printerMarginLeft = GalriVia.Options.GlobalOptions.PrinterMarginLeft.Value;
                        printerMarginTop = GalriVia.Options.GlobalOptions.PrinterMarginTop.Value;
                        printerMarginRight = GalriVia.Options.GlobalOptions.PrinterMarginRight.Value;
                        printerMarginBottom = GalriVia.Options.GlobalOptions.PrinterMarginBottom.Value;

                        partsListExportHeader = GalriVia.Options.GlobalOptions.PartsListExportHeader.Value;
                        partsListExportQuotation = GalriVia.Options.GlobalOptions.PartsListExportQuotation.Value;
                        // Only the first character of the stored delimiter is used; an empty
                        // string keeps the current delimiter.
                        if (!string.IsNullOrEmpty(GalriVia.Options.GlobalOptions.PartsListExportDelimiter.Value))
                            partsListExportDelimiter = GalriVia.Options.GlobalOptions.PartsListExportDelimiter.Value[0];

                        showDimensionUnit = GalriVia.Options.GlobalOptions.ShowDimensionUnit.Value;
                        autoDimensioning = GalriVia.Options.GlobalOptions.AutoDimensioning.Value;
                    }
                    {
                        string s = GalriVia.Options.GlobalOptions.DimensionUnit.Value;
                        // The dimension unit is parsed from its text the same way as the grid
                        // unit.
                        dimensionUnit = GalriVia.FTConvert.GetFTUnitLength(s);
                        dimensionDecimals = GalriVia.Options.GlobalOptions.DimensionDecimals.Value;
                        dimensionDefaultLayer = GalriVia.Options.GlobalOptions.DimensionDefaultLayer.Value;
                        dimensionScale = GalriVia.Options.GlobalOptions.DimensionScale.Value;

                        strictConnections = GalriVia.Options.GlobalOptions.StrictConnections.Value;

                        // The master flag and the horizontal and vertical flags for each
                        // connection kind are copied separately; they are not combined here.
                        enableAutoConnect = GalriVia.Options.GlobalOptions.EnableAutoConnect.Value;
                        autoConnectPneumaticHorizontal = GalriVia.Options.GlobalOptions.AutoConnectPneumaticHorizontal.Value;
                        autoConnectPneumaticVertical = GalriVia.Options.GlobalOptions.AutoConnectPneumaticVertical.Value;
                        autoConnectElectricHorizontal = GalriVia.Options.GlobalOptions.AutoConnectElectricHorizontal.Value;
                        autoConnectElectricVertical = GalriVia.Options.GlobalOptions.AutoConnectElectricVertical.Value;
                        autoConnectHydraulicHorizontal = GalriVia.Options.GlobalOptions.AutoConnectHydraulicHorizontal.Value;
                        autoConnectHydraulicVertical = GalriVia.Options.GlobalOptions.AutoConnectHydraulicVertical.Value;
                        autoConnectDigitalHorizontal = GalriVia.Options.GlobalOptions.AutoConnectDigitalHorizontal.Value;
                        autoConnectDigitalVertical = GalriVia.Options.GlobalOptions.AutoConnectDigitalVertical.Value;
                        autoConnectGrafcetHorizontal = GalriVia.Options.GlobalOptions.AutoConnectGrafcetHorizontal.Value;
                        autoConnectGrafcetVertical = GalriVia.Options.GlobalOptions.AutoConnectGrafcetVertical.Value;

                        // Font sizes for the generated lists and diagrams are copied as stored,
                        // with no range check.
                        partsListFontSize = GalriVia.Options.GlobalOptions.PartsListFontSize.Value;
                        terminalAssignmentDiagFontSize = GalriVia.Options.GlobalOptions.TerminalAssignmentDiagFontSize.Value;
                        cableMapFontSize = GalriVia.Options.GlobalOptions.CableMapFontSize.Value;
                        cableListFontSize = GalriVia.Options.GlobalOptions.CableListFontSize.Value;

                        tubeListFontSize = GalriVia.Options.GlobalOptions.TubeListFontSize.Value;
                        wiringListFontSize = GalriVia.Options.GlobalOptions.WiringListFontSize.Value;

                        contactImageFontSize = GalriVia.Options.GlobalOptions.ContactImageFontSize.Value;

                        // Each supply configuration takes its enabled flag from the first
                        // BoolOption whose Ident equals its text without the first character, so a
                        // text of "xPneumatic" matches the Ident "Pneumatic". A configuration with
                        // no matching option keeps its current flag. All options are scanned for
                        // each configuration.
                        foreach (GalriVia.FTCircuit.DesignCheck supCfg in supplyConfigurations._f3289_)
                        {
                            foreach (IOption im in GalriVia.Options.GlobalOptions.All)
                            {
                                if (im is BoolOption && im.Ident == supCfg.text.Substring(1))
                                {
                                    supCfg.enabled = ((BoolOption)im).Value;
                                    break;
                                }
                            }
                        }

                        enableBackgroundCheck = GalriVia.Options.GlobalOptions.EnableBackgroundCheck.Value;
                        #region FluidDraw Market
                        try
                        {
                            // This step writes rather than reads: the AllowMultipleAppInstances
                            // option is copied into the startup key under the current user, which
                            // CreateSubKey creates if it is missing. A bool passed to SetValue is
                            // stored as its text, True or False. A failure to open or write is
                            // swallowed.
                            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegKeyStartUp);
                            if (regKey != null)
                            {
                                regKey.SetValue("AllowMultipleAppInstances", GalriVia.Options.GlobalOptions.OptionAllowMultipleAppInstances.Value);
                                regKey.Close();
                            }
                        }
                        catch
                        {
                        }
                        #endregion
                        #region DXF Export
                        try
                        {
                            // The DXF export options are replaced by the registry values where
                            // present. An absent value returns the current option as the default,
                            // so that option stays unchanged. Each read has its own try, so a
                            // value of the wrong type skips only that one option.
                            Microsoft.Win32.RegistryKey regKey = GalriVia.RegistryHelper.OpenSubKey(RegKeyDxfExport);
                            if (regKey != null)
                            {
                                try
                                {
                                    GalriVia.Options.GlobalOptions.DXFExportTextLayer.Value = (string)regKey.GetValue("DXFTextLayer", GalriVia.Options.GlobalOptions.DXFExportTextLayer.Value);
                                }
                                catch
                                {
                                }
                                try
                                {
                                    // The scale and the width ratio have to be DWORDs; a string
                                    // stored there makes the int cast throw, and the option is
                                    // kept.
                                    GalriVia.Options.GlobalOptions.DXFExportTextScale.Value = (int)regKey.GetValue("DXFTextScale", GalriVia.Options.GlobalOptions.DXFExportTextScale.Value);
                                }
                                catch
                                {
                                }
                                try
                                {
                                    GalriVia.Options.GlobalOptions.DXFExportTextWidthRatio.Value = (int)regKey.GetValue("DXFTextWidthRatio", GalriVia.Options.GlobalOptions.DXFExportTextWidthRatio.Value);
                                }
                                catch
                                {
                                }
                                try
                                {
                                    // The offsets are kept as text, and the default is the current
                                    // value's ToString, which follows the current culture and may
                                    // contain a comma. Commas are replaced by dots before parsing
                                    // with SharedResources.FormatProvider, so "1,5" is read as
                                    // "1.5". X and Y share one try, so if X parses and Y fails,
                                    // only X is updated.
                                    GalriVia.Options.GlobalOptions.DXFExportTextInsertOffsetX.Value = double.Parse(((string)regKey.GetValue("DXFTextInsertOffsetX", GalriVia.Options.GlobalOptions.DXFExportTextInsertOffsetX.Value.ToString())).Replace(",", "."), GalriVia.SharedResources.FormatProvider);
                                    GalriVia.Options.GlobalOptions.DXFExportTextInsertOffsetY.Value = double.Parse(((string)regKey.GetValue("DXFTextInsertOffsetY", GalriVia.Options.GlobalOptions.DXFExportTextInsertOffsetY.Value.ToString())).Replace(",", "."), GalriVia.SharedResources.FormatProvider);
                                }
                                catch
                                {
                                }
                                try
                                {
                                    // TryParse accepts only True or False, in any case; any other
                                    // text keeps the option as it is.
                                    if (bool.TryParse((string)regKey.GetValue("DXFInsertBlockZScale", GalriVia.Options.GlobalOptions.DXFExportInsertBlockZScale.Value.ToString()), out var z_scale))
                                    {
                                        GalriVia.Options.GlobalOptions.DXFExportInsertBlockZScale.Value = z_scale;
                                    }
                                }
                                catch
                                {
                                }
                                regKey.Close();
                            }
                        }
                        catch
                        {
                        }
                        #endregion
                    }
                }
            }
            /// <summary>
            /// Under the V6 host, the colour is first copied into the simulation colour option
            /// whose name is the registry name with a Sim prefix; names not listed update no
            /// option. Under any host, the colour is then written as a signed ARGB integer, so
            /// opaque red, FF FF 00 00, is stored as -65536.
            /// </summary>
            private void SaveColorToRegistry(Microsoft.Win32.RegistryKey regKey, string RegString, System.Drawing.Color val)
            {
                if (GalriVia.SharedResources.IsLaunchedFrom(GalriVia.SharedResources.LaunchHost.FluidDrawV6))
                {
                    switch (RegString)
                    {
                        case "GrafcetColorActionActive": GalriVia.Options.GlobalOptions.SimGrafcetColorActionActive.Value = val; break;
                        case "GrafcetColorActionCondFalse": GalriVia.Options.GlobalOptions.SimGrafcetColorActionCondFalse.Value = val; break;
                        case "GrafcetColorActionWaiting": GalriVia.Options.GlobalOptions.SimGrafcetColorActionWaiting.Value = val; break;
                        case "GrafcetColorStepActive": GalriVia.Options.GlobalOptions.SimGrafcetColorStepActive.Value = val; break;
                        case "GrafcetColorTransitionEnabled": GalriVia.Options.GlobalOptions.SimGrafcetColorTransitionEnabled.Value = val; break;
                        case "LineColorDigiHi": GalriVia.Options.GlobalOptions.SimLineColorDigiHi.Value = val; break;
                        case "LineColorDigiLo": GalriVia.Options.GlobalOptions.SimLineColorDigiLo.Value = val; break;
                        case "LineColorElCurrent": GalriVia.Options.GlobalOptions.SimLineColorElCurrent.Value = val; break;
                        case "LineColorElNoCurrent": GalriVia.Options.GlobalOptions.SimLineColorElNoCurrent.Value = val; break;
                        case "LineColorHydNoPress": GalriVia.Options.GlobalOptions.SimLineColorHydNoPress.Value = val; break;
                        case "LineColorHydPress": GalriVia.Options.GlobalOptions.SimLineColorHydPress.Value = val; break;
                        case "LineColorHydVapor": GalriVia.Options.GlobalOptions.SimLineColorHydVapor.Value = val; break;
                        case "LineColorPneuNoPress": GalriVia.Options.GlobalOptions.SimLineColorPneuNoPress.Value = val; break;
                        case "LineColorPneuPress": GalriVia.Options.GlobalOptions.SimLineColorPneuPress.Value = val; break;
                        case "LineColorPneuVacuum": GalriVia.Options.GlobalOptions.SimLineColorPneuVacuum.Value = val; break;
                        default: break;
                    }
                }
                regKey.SetValue(RegString, val.ToArgb());
            }
            /// <summary>
            /// Stored in _f2357_; the constructor reads the option into it and then sets it to
            /// false.
            /// </summary>
            private bool autoInsertTypeString { get { return _f2357_; } set { _f2357_ = value; } }
            /// <summary>
            /// Stored in _f2328_; holds the automatic-update mode, which the constructor accepts
            /// from the registry only in the range 0 to 2.
            /// </summary>
            private int automaticUpdates { get { return _f2328_; } set { _f2328_ = value; } }
            /// <summary>
            /// Stored in _f22f0_; set from the numeric option by a cast to FontStyle.
            /// </summary>
            private FontStyle defaultTextFontStyle { get { return _f22f0_; } set { _f22f0_ = value; } }
            /// <summary>
            /// Scaled in the constructor by dpi_scale when both sides are positive and the scale is
            /// above 1.
            /// </summary>
            private Size dialogSize;
            private GalriVia.FTUnitLength dimensionUnit { get { return _f2314_; } set { _f2314_ = value; } }
            /// <summary>
            /// Keeps its field value unless the user registry key holds a parsable value.
            /// </summary>
            private bool forceFolderLocations;
            private GalriVia.FTUnitLength gridUnit { get { return _f2301_; } set { _f2301_ = value; } }
            private List<string> insertBoxSearchColumns { get { return _f2331_; } set { _f2331_ = value; } }
            /// <summary>
            /// Assigned first in the constructor, before any option is loaded.
            /// </summary>
            public MainFrame parent { get { return _f23f_; } set { _f23f_ = value; } }
            /// <summary>
            /// Stored in _f257b_; the constructor ends with it true, whatever the option holds.
            /// </summary>
            private bool setTypeAttribAsIdentCode { get { return _f257b_; } set { _f257b_ = value; } }
            /// <summary>
            /// Stored in _f25a4_; set together with SharedResources.VerifyFileWrite.
            /// </summary>
            private bool verifyFileWrite { get { return _f25a4_; } set { _f25a4_ = value; } }
        }

    }
}
