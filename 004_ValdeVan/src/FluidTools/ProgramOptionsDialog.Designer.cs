using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using System.Data.OleDb;

using System.Globalization;

using GalriVia;

namespace FluidTools
{
    public class ProgramOptionsDialog : Form
    {
        public static NumberFormatInfo _f138_ = new CultureInfo("en-US", false).NumberFormat;

        public enum OptionsTab
        {
            _e5a_ = 0,
            _e70_ = 1,
            _e71_ = 2,
            _e72_ = 3,
            _e73_ = 4,
            _e74_ = 5,
            _e75_ = 6,
            _e76_ = 7,
            _e77_ = 8,
            _e78_ = 9,
            _e79_ = 10,
            _e7a_ = 11,
            _e7b_ = 12,
            _e7c_ = 13,
            _e7d_ = 14,
            _e7e_ = 15,
            _e7f_ = 16,
            _e80_ = 17,
            _e81_ = 18,
        }

        public int selectedTabIndex;

        MainFrame.UserOptions options;
        GalriVia.AdoDb.LanguageDef[] catalogLanguages, programLanguages;
        string[] translationFiles;

        public bool productSubsetLocked;
        bool folderWarningShown;

        MainFrame.CheckForUpdateDelegate updateCheck;
        MainFrame.CheckForSymbolUpdateDelegate symbolUpdateCheck;

        OptionsTab initialTab;

        internal const string sep_str = ": ";


        void RemovePage(TabPage page)
        {
            if (tabControl.TabPages.Contains(page))
            {
                tabControl.TabPages.Remove(page);

                if (!removedPages.Contains(page))
                {
                    removedPages.Add(page);
                }
            }
        }

        List<TabPage> removedPages = new List<TabPage>();

        public ProgramOptionsDialog(MainFrame.UserOptions opts, MainFrame.CheckForUpdateDelegate ftupd, MainFrame.CheckForSymbolUpdateDelegate checkForSymbolUpdate, AdoDb.LanguageDef[] plangs, AdoDb.LanguageDef[] dlangs, string[] trans_files,
            OptionsTab selected_tab)
        {
            InitializeComponent();

            GalriVia.SharedResources.TranslateControls(this);
            GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp, Options_HelpButtonClicked);

            comboBoxMouseWheel.Items.Clear();
            comboBoxMouseWheel.Items.Add(GalriVia.SharedResources.TransProg(GalriVia.FTConst.KeyNone));
            comboBoxMouseWheel.Items.Add(GalriVia.SharedResources.TransProg(GalriVia.FTConst.KeyControl));
            comboBoxMouseWheel.Items.Add(GalriVia.SharedResources.TransProg(GalriVia.FTConst.KeyShift));
            
            labelMouseWheel.Text += "  +";

            options = opts;
            updateCheck = ftupd;
            symbolUpdateCheck = checkForSymbolUpdate;
            programLanguages = plangs;
            catalogLanguages = dlangs;
            translationFiles = trans_files;
            initialTab = selected_tab;

            comboBoxGridUnit.Items.Add("M");

            checkBoxShowAllSettings.Visible = false;
        }

        void FillDimensionLayers(GalriVia.FTCircuit circ)
        {
            comboBoxDimensionLayer.SuspendLayout();
            comboBoxDimensionLayer.Items.Clear();

            comboBoxDimensionLayer.Items.Add(SharedResources.TransProg("~LabelDefaultLayer"));
            for (int a = 1; a < 256; a++)
                comboBoxDimensionLayer.Items.Add(a.ToString());

            int i = Math.Max(0, options._f2319_);
            if (i<0 || i > 255)
            {
                i = 0;
            }
            comboBoxDimensionLayer.SelectedIndex = i;

            comboBoxDimensionLayer.ResumeLayout();
        }

        void Options_Load(object sender, EventArgs e)
        {
            if (options._f2594_ == FTConst.KeyControl)
            {
                comboBoxMouseWheel.SelectedIndex = 1;
            }
            else if (options._f2594_ == FTConst.KeyShift)
            {
                comboBoxMouseWheel.SelectedIndex = 2;
            }
            else
            {
                comboBoxMouseWheel.SelectedIndex = 0;
            }

            checkBoxReverseWheel.Checked = options._f2595_;

            if (! SharedResources._f3369_(SharedResources._f3363_.Grafcet))
            {
                groupBoxGrafcetConnector.Visible = false;
                RemovePage(tabPageGrafcet);
            }
            

            RemovePage(tabPageSimulation);
            RemovePage(tabPageGrafcet);
            RemovePage(tabPagePhysicalEnvironment);
            RemovePage(tabPageFluidProperties);
            RemovePage(tabPageSound);
            RemovePage(tabPageDde);

            groupBoxHydraulicConnector.Visible = false;
            groupBoxDigitalConnector.Visible = false;
            checkBoxActuatedMakeContact.Visible = false;
            checkBoxShowContactNumber.Visible = false;

            DesignationFormatControl.ShowResetButton = true;
            referenceFormatControl.ShowResetButton = true;

            if (! SharedResources._f3369_(SharedResources._f3363_.Dimensioning))
            {
                RemovePage(tabPageDimension);
            }

            if (!SharedResources._f3369_(SharedResources._f3363_.ProductCatalog))
            {
                groupBoxCatalogue.Visible = false;
                labelProductCatalogue.Visible = false;
                comboBoxCatalogueLanguage.Visible = false;
            }

            if (!SharedResources._f3369_(SharedResources._f3363_.AdvancedPhysicalProperties))
            {
                RemovePage(tabPagePhysicalEnvironment);
                RemovePage(tabPageFluidProperties);
            }

            if (!SharedResources._f3369_(SharedResources._f3363_.CustomProductDataBase))
            {
                groupBoxDataBase.Visible = false;
            }

            if (!SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation))
            {
                RemovePage(tabPageDesignation);
            }

            if (!SharedResources._f3369_(SharedResources._f3363_.CrossReferences))
            {
                RemovePage(tabPageReferences);
            }

            if (!SharedResources._f3369_(SharedResources._f3363_._f3289_))
            {
                RemovePage(tabPageWarnings);
            }

            if (!SharedResources._f3369_(SharedResources._f3363_._f1808_))
            {
                RemovePage(tabPageUpdates);
            }

            if (!SharedResources._f3369_(SharedResources._f3363_.CustomLanguages))
            {
                groupBoxTranslation.Visible = false;
            }

            if (!SharedResources._f3369_(SharedResources._f3363_.AutoConnectComponents))
            {
                RemovePage(tabPageConnections);
            }

            if (!SharedResources._f3369_(SharedResources._f3363_.TextSizes))
            {
                RemovePage(tabPageTextSizes);
            }
			
			if (SharedResources._f3369_(SharedResources._f3363_.Dimensioning) || SharedResources._f336a_(SharedResources._f3363_.Dimensioning))
            {
                FillDimensionLayers(null);
            }

            if (SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation) || SharedResources._f336a_(SharedResources._f3363_.DetailedDesignation))
            {
                DesignationFormatControl.SetFormat(new DesignationFormat(options._f22f5_, options._f22f6_,
                    options._f22f7_, options._f404_, options._f405_, options._f235a_, options._f235b_,
                    options._f25d4_), false);
            }

            if (SharedResources._f3369_(SharedResources._f3363_.CrossReferences) || SharedResources._f336a_(SharedResources._f3363_.CrossReferences))
            {
                referenceFormatControl._f998_(options._f22f9_, options._f2585_);
            }

            if (SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation) || SharedResources._f336a_(SharedResources._f3363_.DetailedDesignation))
            {
                checkBoxEnumerate.Checked = options._f10a7_;
                checkBoxConsiderAllProjectFiles.Checked = options._f22f8_;
                checkBoxConsiderAllProjectFiles.Enabled = checkBoxEnumerate.Checked;
            }

            if (SharedResources._f3369_(SharedResources._f3363_._f3289_) || SharedResources._f336a_(SharedResources._f3363_._f3289_))
            {
                foreach (FTCircuit.DesignCheck ch in options._f1753_._f3289_)
                {
                    checkedListBoxWarnings.Items.Add(ch, ch.enabled);
                }
            }

            checkBoxBackgroundCheck.Checked = options._f2300_;


            if (options._f25a8_)
            {
                textBoxCircuitFiles.Enabled = button1.Enabled = false;
                textBoxDrawingFrames.Enabled = button3.Enabled = false;
                textBoxLibraryFiles.Enabled = button2.Enabled = false;
                textBoxProjectFiles.Enabled = buttonBrowseFrames.Enabled = false;
                textBoxProjectTemplates.Enabled = buttonBrowseTemplates.Enabled = false;
            }

            textBoxCircuitFiles.Text = options._f231a_;

            textBoxProjectFiles.Text = options._f231b_;
            textBoxProjectTemplates.Text = options._f25a0_;
            textBoxLibraryFiles.Text = options._f231c_;
            textBoxDrawingFrames.Text = options._f231d_;
            textBoxDataBase.Text = options._f231e_;
            checkBoxCreateUnplacedObjects.Checked = options._f2591_;

            if (SharedResources._f3369_(SharedResources._f3363_._f1808_) || SharedResources._f336a_(SharedResources._f3363_._f1808_))
            {
                radioButtonNoUpdateCheck.Checked = options._f2328_ < 1;
                radioButtonNotifyUpdates.Checked = options._f2328_ == 1;
                radioButtonDownloadUpdates.Checked = options._f2328_ > 1;
            }

            checkBoxCompressFiles.Checked = options._f2320_;
            checkBoxCreateBackup.Checked = options._f2321_;
            checkBoxSaveAsSingleFile.Checked = options._f2322_;

            if (SharedResources._f33bd_)
            {
                checkBoxSaveAsSingleFile.Enabled = false;
                checkBoxCompressFiles.Enabled = false;
            }

            checkBoxCreateProjectFolder.Checked = options._f2323_;
            checkBoxConnectorSnapRadius.Checked = options._fef3_;

            if (SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation) || SharedResources._f336a_(SharedResources._f3363_.DetailedDesignation))
            {
                checkBoxFrameDesignation.Visible = false;

                DesignationFormatControl.FluidicsAutomatic = options._f404_;
                DesignationFormatControl.ElectricAutomatic = options._f405_;
                DesignationFormatControl.UserDefinedAutomatic = options._f235a_;
                DesignationFormatControl.FreeInputAutomatic = options._f235b_;
                DesignationFormatControl.NumberBeforeComponent = options._f25d4_;

            }
            else
            {
                checkBoxFrameDesignation.Visible = true;
                checkBoxFrameDesignation.Checked = options._f235b_;
            }

            checkBoxSnapToGrid.Checked = options._f230a_;
            textBoxGridWidth.Text = string.Format("{0:G}", Math.Round(options._f1198_, 2));


            if (options._f2301_ == FTUnitLength.Unit_mm)
                comboBoxGridUnit.SelectedIndex = 0;
            else if (options._f2301_ == FTUnitLength.Unit_cm)
                comboBoxGridUnit.SelectedIndex = 1;
            else if (options._f2301_ == FTUnitLength.Unit_in)
                comboBoxGridUnit.SelectedIndex = 2;
            else if (options._f2301_ == FTUnitLength.Unit_Modul)
                comboBoxGridUnit.SelectedIndex = 3;

            comboBoxGridStyle.Items.Add(SharedResources.TransProg("~LabelGridStylePoint"));
            comboBoxGridStyle.Items.Add(SharedResources.TransProg("~LabelGridStyleCross"));
            comboBoxGridStyle.Items.Add(SharedResources.TransProg("~LabelGridStyleLine"));

            if (options._f2302_ == GalriVia.LDataType.Point)
                comboBoxGridStyle.SelectedIndex = 0;
            else if (options._f2302_ == GalriVia.LDataType.Cross)
                comboBoxGridStyle.SelectedIndex = 1;
            else
                comboBoxGridStyle.SelectedIndex = 2;

            checkBoxAutoTypeDisplay.Checked = options._f2357_;
            checkBoxInsertOwnSymbol.Checked = options._f25ce_;

            textBoxAutoInsertFontSize.Text = Math.Round(GalriVia.Options.FTOptions.AutoInsertFontSize.Value, 1).ToString();

            try
            {
                numericMaxTextFields.Value = options._f2359_;
            }
            catch
            {
            }

            textBoxAutoInsertFontSize.Enabled = checkBoxAutoTypeDisplay.Checked;

            if (SharedResources._f3369_(SharedResources._f3363_.ProductCatalog))
            {
                try
                {
                    comboBoxProductSubSet.Items.Clear();
                    comboBoxProductSubSet.Items.Add(SharedResources.TransProg("~OptionDKIcatalogueRangeWorld"));
                    comboBoxProductSubSet.Items.Add(SharedResources.TransProg("~OptionDKIcatalogueRangeEurope"));
                    if (options._f235f_ < 2)
                    {
                        comboBoxProductSubSet.SelectedIndex = options._f235f_;
                    }
                    else
                    {
                        comboBoxProductSubSet.Text = options._f235f_.ToString();
                    }
                }
                catch
                {
                    comboBoxProductSubSet.SelectedIndex = 0;
                }

                if (productSubsetLocked)
                {
                    comboBoxProductSubSet.Enabled = false;
                    groupBoxProductSubSet.MouseDoubleClick += GroupBoxProductSubSet_MouseDoubleClick;
                }

            }

            if (programLanguages != null)
            {
                foreach (AdoDb.LanguageDef lang in programLanguages)
                {
                    AdoDb.LanguageDef lang2 = new AdoDb.LanguageDef();
                    lang2.ident = lang.ident;
                    lang2.name_id = lang.name_id;

                    string label = GalriVia.SharedResources.TransProg(lang.name_id);
                    string file_name = GalriVia.SharedResources._f343d_(lang.name_id, lang.ident, false);

                    if  (label == file_name)
                        lang2.display_text = label;
                    else
                        lang2.display_text = label + " - " + file_name;

                    comboBoxProgramLanguage.Items.Add(lang2);

                    if (options.language_program == lang2.ident)
                    {
                        comboBoxProgramLanguage.SelectedItem = lang2;
                    }
                }
            }

            comboBoxPartsListLanguage.Items.Add(SharedResources.TransProg("~LanguageEnglish"));
            comboBoxPartsListLanguage.Items.Add(SharedResources.TransProg("~LanguageGerman"));

            if (options._f22fa_ == "ENUS")
            {
                comboBoxPartsListLanguage.SelectedIndex = 0;
            }
            else
            {
                comboBoxPartsListLanguage.SelectedIndex = 1;
            }

            if (SharedResources._f3369_(SharedResources._f3363_.ProductCatalog))
            {
                if (catalogLanguages != null)
                {
                    foreach (AdoDb.LanguageDef lang in catalogLanguages)
                    {
                        AdoDb.LanguageDef lang2 = new AdoDb.LanguageDef();
                        lang2.ident = lang.ident;
                        lang2.name_id = lang.name_id;

                        string label2 = GalriVia.SharedResources.TransProg(lang.name_id);
                        string file_name2 = GalriVia.SharedResources._f343d_(lang.name_id, lang.ident, false);

                        if (label2 == file_name2)
                            lang2.display_text = label2;
                        else
                            lang2.display_text = label2 + " - " + file_name2;

                        comboBoxCatalogueLanguage.Items.Add(lang2);

                        if (options._f22fb_ == lang2.ident)
                        {
                            comboBoxCatalogueLanguage.SelectedItem = lang2;
                        }
                    }
                }
            }

            if (SharedResources._f3369_(SharedResources._f3363_.CustomLanguages))
            {
                comboBoxCustomTranslation.Enabled = false;

                if (translationFiles != null)
                {
                    comboBoxTranslationFile.Items.Add("");
                    foreach (string file in translationFiles)
                    {
                        comboBoxTranslationFile.Items.Add(file);

                        if (file.ToUpper() == options._f22fd_?.ToUpper())
                        {
                            comboBoxTranslationFile.SelectedItem = file;
                        }
                    }
                }

                if (options._f22fc_ != null && options._f22fc_.Length > 0)
                {
                    foreach (AdoDb.LanguageDef lang in comboBoxCustomTranslation.Items)
                    {
                        if (lang.name_id == options._f22fc_)
                        {
                            comboBoxCustomTranslation.SelectedItem = lang;
                            break;
                        }
                    }
                }
            }

            string xx_s = FTConvert.GetUnitLengthStr(options._f2314_);

            foreach (string ss in comboBoxDimensionUnit.Items)
            {
                if (string.Compare(ss, xx_s, true) == 0)
                {
                    comboBoxDimensionUnit.SelectedItem = ss;
                }
            }

            checkBoxDisplayUnit.Checked = options._f2315_;
            checkBoxAutoDimensioning.Checked = options._f2318_;
            textBoxDimensionFontSize.Text = Math.Round(GalriVia.Options.FTOptions.DimensionFontSize.Value, 1).ToString();
            numericDecimals.Value = options._f2316_;
            textBoxScaleFactor.Text = Math.Round(options._f2317_, 6).ToString();

            try
            {
                if (initialTab == OptionsTab._e5a_ && selectedTabIndex >= 0 && selectedTabIndex < tabControl.TabPages.Count)
                {
                    tabControl.SelectedIndex = selectedTabIndex;
                }
                if (initialTab == OptionsTab._e76_ && tabControl.TabPages.Contains(tabPageConnections))
                {
                    tabControl.SelectedTab = tabPageConnections;
                }

                if (initialTab == OptionsTab._e75_ && tabControl.TabPages.Contains(tabPageReferences))
                {
                    tabControl.SelectedTab = tabPageReferences;
                }

                if (initialTab == OptionsTab._e7b_ && tabControl.TabPages.Contains(tabPageDde))
                {
                    tabControl.SelectedTab = tabPageDde;
                }

                if (initialTab == OptionsTab._e80_ && tabControl.TabPages.Contains(tabPageDesignation))
                {
                    tabControl.SelectedTab = tabPageDesignation;
                }

                if (initialTab == OptionsTab._e74_ && tabControl.TabPages.Contains(tabPageDimension))
                {
                    tabControl.SelectedTab = tabPageDimension;
                }

                if (initialTab == OptionsTab._e7c_ && tabControl.TabPages.Contains(tabPagePhysicalEnvironment))
                {
                    tabControl.SelectedTab = tabPagePhysicalEnvironment;
                }

                if (initialTab == OptionsTab._e7d_ && tabControl.TabPages.Contains(tabPageFluidProperties))
                {
                    tabControl.SelectedTab = tabPageFluidProperties;
                }

                if (initialTab == OptionsTab._e7a_ && tabControl.TabPages.Contains(tabPageGrafcet))
                {
                    tabControl.SelectedTab = tabPageGrafcet;
                }

                if (initialTab == OptionsTab._e73_ && tabControl.TabPages.Contains(tabPageLanguage))
                {
                    tabControl.SelectedTab = tabPageLanguage;
                }

                if (initialTab == OptionsTab._e72_ && tabControl.TabPages.Contains(tabPageFolders))
                {
                    tabControl.SelectedTab = tabPageFolders;
                }

                if (initialTab == OptionsTab._e70_ && tabControl.TabPages.Contains(tabPageGeneral))
                {
                    tabControl.SelectedTab = tabPageGeneral;
                }

                if (initialTab == OptionsTab._e71_ && tabControl.TabPages.Contains(tabPageSave))
                {
                    tabControl.SelectedTab = tabPageSave;
                }

                if (initialTab == OptionsTab._e79_ && tabControl.TabPages.Contains(tabPageSimulation))
                {
                    tabControl.SelectedTab = tabPageSimulation;
                }

                if (initialTab == OptionsTab._e7e_ && tabControl.TabPages.Contains(tabPageSound))
                {
                    tabControl.SelectedTab = tabPageSound;
                }

                if (initialTab == OptionsTab._e7f_ && tabControl.TabPages.Contains(tabPageTextSizes))
                {
                    tabControl.SelectedTab = tabPageTextSizes;
                }

                if (initialTab == OptionsTab._e78_ && tabControl.TabPages.Contains(tabPageUpdates))
                {
                    tabControl.SelectedTab = tabPageUpdates;
                }

                if (initialTab == OptionsTab._e77_ && tabControl.TabPages.Contains(tabPageWarnings))
                {
                    tabControl.SelectedTab = tabPageWarnings;
                }

                if (initialTab == OptionsTab._e81_ && tabControl.TabPages.Contains(tabPageDrawingLayers))
                {
                    tabControl.SelectedTab = tabPageDrawingLayers;
                }
            }
            catch
            {
                tabControl.SelectedIndex = 0;
            }

            if (SharedResources._f3369_(SharedResources._f3363_.AutoConnectComponents))
            {
                checkBoxSameTypeOnly.Checked = options._fed2_;
                checkBoxPneumaticHorizontal.Checked = options._f2310_;
                checkBoxPneumaticVertical.Checked = options._f2311_;
                checkBoxElectricHorizontal.Checked = options._f2312_;
                checkBoxElectricVertical.Checked = options._f2313_;
                checkBoxHydraulicHorizontal.Checked = options._f2597_;
                checkBoxHydraulicVertical.Checked = options._f2598_;
                checkBoxDigitalHorizontal.Checked = options._f2599_;
                checkBoxDigitalVertical.Checked = options._f259a_;
                checkBoxGrafcetHorizontal.Checked = options._f259b_;
                checkBoxGrafcetVertical.Checked = options._f259c_;
            }

            if (SharedResources._f3369_(SharedResources._f3363_.TextSizes) || SharedResources._f336a_(SharedResources._f3363_.TextSizes))
            {
                textBoxAutoInsertFontSize.Visible = false;
                labelAutoInsertFontSize.Visible = false;


                try { numericPartsList.Value = (int)Math.Round(options._f2351_); } catch { }
                try { numericTerminalDiagram.Value = (int)Math.Round(options._f2352_); } catch { }
                try { numericCableMap.Value = (int)Math.Round(options._f2353_); } catch { }
                try { numericCableList.Value = (int)Math.Round(options._f2354_); } catch { }
                try { numericContactImage.Value = (int)Math.Round(options._f2355_); } catch { }
            }

            drawingLayerControl.Layers = options._f2584_.Layers;
            drawingLayerControl.CellEndEdit += DrawingLayers_CellEndEdit;
            LoadDrawingLayers(options._f2584_);
        }

        void ButtonOK_Click(object sender, EventArgs e)
        {
            selectedTabIndex = tabControl.SelectedIndex;
            if (!Check(folderWarningShown==false))
            {
                if (folderWarningShown == false)
                {
                    folderWarningShown = true;
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            if (comboBoxMouseWheel.SelectedIndex == 1)
            {
                options._f2594_ = GalriVia.FTConst.KeyControl;
            }
            else if (comboBoxMouseWheel.SelectedIndex == 2)
            {
                options._f2594_ = GalriVia.FTConst.KeyShift;
            }
            else
            {
                options._f2594_ = GalriVia.FTConst.KeyNone;
            }

            options._f2595_ = checkBoxReverseWheel.Checked;

            if (SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation) || SharedResources._f336a_(SharedResources._f3363_.DetailedDesignation))
            {
                options._f22f5_ = DesignationFormatControl.GetFluidicFormat();
                options._f22f6_ = DesignationFormatControl.GetElectricFormat();
                options._f22f7_ = DesignationFormatControl.GetUserDefinedFormat();
                options._f10a7_ = checkBoxEnumerate.Checked;
                options._f22f8_ = checkBoxConsiderAllProjectFiles.Checked;
            }

            if (SharedResources._f3369_(SharedResources._f3363_.CrossReferences) || SharedResources._f336a_(SharedResources._f3363_.CrossReferences))
            {
                options._f22f9_ = referenceFormatControl.BuildFormat();
                options._f2585_ = referenceFormatControl._f4dea_();
            }

            if (SharedResources._f3369_(SharedResources._f3363_._f1808_) || SharedResources._f336a_(SharedResources._f3363_._f1808_))
            {
                if (radioButtonDownloadUpdates.Checked)
                {
                    options._f2328_ = 2;
                }
                else if (radioButtonNotifyUpdates.Checked)
                {
                    options._f2328_ = 1;
                }
                else
                {
                    options._f2328_ = 0;
                }
            }

            options._f2591_ = checkBoxCreateUnplacedObjects.Checked;

            if (SharedResources._f3369_(SharedResources._f3363_._f3289_) || SharedResources._f336a_(SharedResources._f3363_._f3289_))
            {
                foreach (FTCircuit.DesignCheck ch in checkedListBoxWarnings.Items)
                {
                    ch.enabled = checkedListBoxWarnings.CheckedItems.Contains(ch);
                }

                options._f2300_ = checkBoxBackgroundCheck.Checked;
            }

            if (textBoxCircuitFiles.Text.Length > 0)
                options._f231a_ = textBoxCircuitFiles.Text;
            else
                options._f231a_ = SharedResources.folder_circuits;


            if (textBoxProjectFiles.Text.Length > 0)
                options._f231b_ = textBoxProjectFiles.Text;
            else
                options._f231b_ = SharedResources.folder_projects;

            if (textBoxProjectTemplates.Text.Length > 0)
                options._f25a0_ = textBoxProjectTemplates.Text;
            else
                options._f25a0_ = SharedResources.folder_project_templates;

            if (textBoxLibraryFiles.Text.Length > 0)
                options._f231c_ = textBoxLibraryFiles.Text;
            else
                options._f231c_ = SharedResources.folder_libraries;

            if (textBoxDrawingFrames.Text.Length > 0)
                options._f231d_ = textBoxDrawingFrames.Text;
            else
                options._f231d_ = SharedResources.folder_drawing_frames;

            if (SharedResources._f3369_(SharedResources._f3363_.CustomProductDataBase))
            {
                if (textBoxDataBase.Text.Length > 0)
                    options._f231e_ = textBoxDataBase.Text;
                else
                    options._f231e_ = SharedResources.folder_custom_databases;


                if (textBoxDataBase.Text.Length > 0)
                    options._f231f_ = textBoxDataBase.Text;
                else
                    options._f231f_ = SharedResources.folder_custom_translation_tables;
            }

            options._f2320_ = checkBoxCompressFiles.Checked;
            options._f2321_ = checkBoxCreateBackup.Checked;
            options._f2322_ = checkBoxSaveAsSingleFile.Checked;
            options._f2323_ = checkBoxCreateProjectFolder.Checked;
            options._fef3_ = checkBoxConnectorSnapRadius.Checked;

            if (SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation) || SharedResources._f336a_(SharedResources._f3363_.DetailedDesignation))
            {
                options._f404_ = DesignationFormatControl.FluidicsAutomatic;
                options._f405_ = DesignationFormatControl.ElectricAutomatic;
                options._f235a_ = DesignationFormatControl.UserDefinedAutomatic;
                options._f235b_ = DesignationFormatControl.FreeInputAutomatic;
                options._f25d4_ = DesignationFormatControl.NumberBeforeComponent;
            }
            else
            {
                options._f235b_ = checkBoxFrameDesignation.Checked;
            }

            options._f230a_ = checkBoxSnapToGrid.Checked;

            if (comboBoxGridStyle.SelectedIndex == 0)
                options._f2302_ = GalriVia.LDataType.Point;
            else if (comboBoxGridStyle.SelectedIndex == 1)
                options._f2302_ = GalriVia.LDataType.Cross;
            else
                options._f2302_ = GalriVia.LDataType.Line;

            try
            {
                options._f1198_ = double.Parse(textBoxGridWidth.Text.Replace(',', '.'), _f138_);
            }
            catch
            {
            }

            if (comboBoxGridUnit.SelectedIndex == 0)
                options._f2301_ = GalriVia.FTUnitLength.Unit_mm;
            else if (comboBoxGridUnit.SelectedIndex == 1)
                options._f2301_ = GalriVia.FTUnitLength.Unit_cm;
            else if (comboBoxGridUnit.SelectedIndex == 2)
                options._f2301_ = GalriVia.FTUnitLength.Unit_in;
            else if (comboBoxGridUnit.SelectedIndex == 3)
                options._f2301_ = GalriVia.FTUnitLength.Unit_Modul;

            options._f2357_ = checkBoxAutoTypeDisplay.Checked;
            options._f25ce_ = checkBoxInsertOwnSymbol.Checked;

            try
            {
                options._f2359_ = (int)numericMaxTextFields.Value;
            }
            catch
            {
            }

            try
            {
                if (int.TryParse(comboBoxProductSubSet.Text, out int x))
                {
                    options._f235f_ = x;
                }
                else if (comboBoxProductSubSet.SelectedIndex >= 0)
                {
                    options._f235f_ = comboBoxProductSubSet.SelectedIndex;
                }
            }
            catch
            {
            }

            if (comboBoxProgramLanguage.SelectedItem != null && comboBoxProgramLanguage.SelectedItem is AdoDb.LanguageDef)
            {
                AdoDb.LanguageDef lang = (AdoDb.LanguageDef)comboBoxProgramLanguage.SelectedItem;
                options.language_program = lang.ident;
            }

            if (comboBoxPartsListLanguage.SelectedIndex == 0)
            {
                options._f22fa_ = "ENUS";
            }
            else
            {
                options._f22fa_ = "DE";
            }

            if (SharedResources._f3369_(SharedResources._f3363_.ProductCatalog))
            {
                if (comboBoxCatalogueLanguage.SelectedItem != null && comboBoxCatalogueLanguage.SelectedItem is AdoDb.LanguageDef)
                {
                    AdoDb.LanguageDef lang = (AdoDb.LanguageDef)comboBoxCatalogueLanguage.SelectedItem;
                    options._f22fb_ = lang.ident;
                }
            }

            if (SharedResources._f3369_(SharedResources._f3363_.CustomLanguages))
            {
                if (comboBoxCustomTranslation.SelectedItem != null && comboBoxCustomTranslation.SelectedItem is AdoDb.LanguageDef)
                {
                    AdoDb.LanguageDef lang = (AdoDb.LanguageDef)comboBoxCustomTranslation.SelectedItem;

                    options._f22fc_ = lang.name_id;
                }

                if (comboBoxTranslationFile.SelectedItem != null && comboBoxTranslationFile.SelectedItem is string)
                {
                    string ss = (string)comboBoxTranslationFile.SelectedItem;
                    options._f22fd_ = ss;
                }
                else
                {
                    options._f22fd_ = "";
                }
            }

            if (SharedResources._f3369_(SharedResources._f3363_.Dimensioning) || SharedResources._f336a_(SharedResources._f3363_.Dimensioning))
            {
                options._f2314_ = FTConvert.GetFTUnitLength((string)comboBoxDimensionUnit.SelectedItem);
                options._f2318_ = checkBoxAutoDimensioning.Checked;
                options._f2315_ = checkBoxDisplayUnit.Checked;

                options._f2319_ = comboBoxDimensionLayer.SelectedIndex;

                if (options._f2319_ < 1)
                {
                    options._f2319_ = -1;
                }
            }

            try
            {
                options._f2317_ = double.Parse(textBoxScaleFactor.Text);
            }
            catch
            {
            }

            try
            {
                options._f2316_ = (int)numericDecimals.Value;
            }
            catch
            {
            }

            if (SharedResources._f3369_(SharedResources._f3363_.AutoConnectComponents) || SharedResources._f336a_(SharedResources._f3363_.AutoConnectComponents))
            {
                options._fed2_ = checkBoxSameTypeOnly.Checked;
                options._f2310_ = checkBoxPneumaticHorizontal.Checked;
                options._f2311_ = checkBoxPneumaticVertical.Checked;
                options._f2312_ = checkBoxElectricHorizontal.Checked;
                options._f2313_ = checkBoxElectricVertical.Checked;

                options._f2597_ = checkBoxHydraulicHorizontal.Checked;
                options._f2598_ = checkBoxHydraulicVertical.Checked;
                options._f2599_ = checkBoxDigitalHorizontal.Checked;
                options._f259a_ = checkBoxDigitalVertical.Checked;
                options._f259b_ = checkBoxGrafcetHorizontal.Checked;
                options._f259c_ = checkBoxGrafcetVertical.Checked;
            }

            if (SharedResources._f3369_(SharedResources._f3363_.TextSizes) || SharedResources._f336a_(SharedResources._f3363_.TextSizes))
            {
                options._f2351_ = (double)numericPartsList.Value;
                options._f2352_ = (double)numericTerminalDiagram.Value;
                options._f2353_ = (double)numericCableMap.Value;
                options._f2354_ = (double)numericCableList.Value;
                options._f2355_ = (double)numericContactImage.Value;
            }

            SaveDrawingLayers();
        }

        void SaveDrawingLayers()
        {
            try
            {
                options._f2584_.Layers = drawingLayerControl.Layers;

                options._f2584_.currentLayer = comboBoxDefaultLayer.SelectedIndex + 1;
                options._f2584_._f2e4b_ = radioButtonPreserveLayer.Checked;
                options._f2584_._f1b44_ = checkBoxDisplayHiddenObjects.Checked;
            }
            catch { }
        }

        void LoadDrawingLayers(GalriVia.FTCircuit.DrawingLayerSet DrawingLayers)
        {
            FillDefaultLayers(DrawingLayers.Layers);

            comboBoxDefaultLayer.SelectedIndex = DrawingLayers.currentLayer - 1;
            
            radioButtonPreserveLayer.Checked = DrawingLayers._f2e4b_;
            radioButtonDefaultLayer.Checked = ! DrawingLayers._f2e4b_;
            comboBoxDefaultLayer.Enabled = !DrawingLayers._f2e4b_;
            
            checkBoxDisplayHiddenObjects.Checked = DrawingLayers._f1b44_;
        }

        void FillDefaultLayers(GalriVia.FTCircuit.DrawingLayer[] layers)
        {
            int sel_index = comboBoxDefaultLayer.SelectedIndex;

            comboBoxDefaultLayer.SuspendLayout();
            try
            {
                comboBoxDefaultLayer.Items.Clear();

                for (int a = 1; a < layers.Length; a++)
                {
                    String s = ( layers[a] == null || layers[a].description == null) ? "" : layers[a].description;
                    if (s.StartsWith("~"))
                    {
                        s = GalriVia.SharedResources.TransProg(s);
                    }
                    comboBoxDefaultLayer.Items.Add(a.ToString() + sep_str + s);
                }

                comboBoxDefaultLayer.SelectedIndex = sel_index;
            }
            catch
            {
            }
            comboBoxDefaultLayer.ResumeLayout();
        }

        void DrawingLayers_CellEndEdit(object sender, DrawingLayerCtrl.DrawingLayerControl.LayerCellEndEditEventArgs e)
        {
            try
            {
                if (e.RowIndex > 0)
                {
                    if (e.Name == "LayerDescription")
                    {
                        String s;
                        if (e.Text != null)
                            s = e.RowIndex.ToString() + sep_str + e.Text;
                        else
                            s = e.RowIndex.ToString();

                        String s2 = comboBoxDefaultLayer.Items[e.RowIndex-1].ToString();
                        if (s != s2)
                        {
                            FillDefaultLayers(drawingLayerControl.Layers);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        bool Check(bool showMessage)
        {
            bool ret = true;

            if (! CheckFolder(textBoxCircuitFiles))
                ret = false;

            if (! CheckFolder(textBoxProjectFiles))
                ret = false;

            if (! CheckFolder(textBoxProjectTemplates))
                ret = false;

            if (! CheckFolder(textBoxLibraryFiles))
                ret = false;

            if (! CheckFolder(textBoxDrawingFrames))
                ret = false;

            if (! CheckFolder(textBoxDataBase))
                ret = false;

            if (ret == false && showMessage)
            {
                tabControl.SelectedTab = tabPageFolders;

                string s = SharedResources.TransProg("~MessageFolderNotFound");
                try
                {
                    int a = 0;
                    for (int b = 0; b < 2; b++)
                        a = s.IndexOf(". ", a + 1);

                    if (a > 0)
                        s = s.Substring(0, a + 1) + System.Environment.NewLine + s.Substring(a + 2);
                }
                catch
                {
                }
                MessageBox.Show(s, "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return ret;
        }

        bool CheckFolder(TextBox text_box)
        {
            bool ret = true;

            if (text_box.Text.Length > 0 && !Directory.Exists(text_box.Text))
            {
                text_box.ForeColor = Color.Red;
                ret = false;
            }
            else
            {
                text_box.ForeColor = TextBox.DefaultForeColor;
            }
            return ret;
        }

        private void ButtonBrowseCircuits_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.SelectedPath = textBoxCircuitFiles.Text;
            folderBrowserDialog.Description = groupBoxCircuitFiles.Text;

            if (folderBrowserDialog.ShowDialog()== DialogResult.OK)
            {
                textBoxCircuitFiles.Text = folderBrowserDialog.SelectedPath;
                Check(true);
            }
        }

        private void ButtonBrowseProjects_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.SelectedPath = textBoxProjectFiles.Text;
            folderBrowserDialog.Description = groupBoxProjectFiles.Text;

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxProjectFiles.Text = folderBrowserDialog.SelectedPath;
                Check(true);
            }
        }

        private void ButtonBrowseLibrary_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.SelectedPath = textBoxLibraryFiles.Text;
            folderBrowserDialog.Description = groupBoxLibraryFiles.Text;

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxLibraryFiles.Text = folderBrowserDialog.SelectedPath;
                Check(true);
            }
        }

        private void ButtonBrowseFrames_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.SelectedPath = textBoxDrawingFrames.Text;
            folderBrowserDialog.Description = groupBoxDrawingFrames.Text;

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxDrawingFrames.Text = folderBrowserDialog.SelectedPath;
                Check(true);
            }
        }

        private void ButtonBrowseDataBase_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.SelectedPath = textBoxDataBase.Text;
            folderBrowserDialog.Description = groupBoxDataBase.Text;

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxDataBase.Text = folderBrowserDialog.SelectedPath;
                Check(true);
            }
        }

        private void ButtonBrowseTemplates_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.SelectedPath = textBoxProjectTemplates.Text;
            folderBrowserDialog.Description = groupBoxProjectTemplates.Text;

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxProjectTemplates.Text = folderBrowserDialog.SelectedPath;
                Check(true);
            }
        }

        private void FolderText_TextChanged(object sender, EventArgs e)
        {
            Check(false);
        }

        void ButtonResetFolders_Click(object sender, EventArgs e)
        {
            textBoxCircuitFiles.Text = GalriVia.SharedResources.folder_circuits;

            textBoxProjectFiles.Text = GalriVia.SharedResources.folder_projects;
            textBoxProjectTemplates.Text = GalriVia.SharedResources.folder_project_templates;

            textBoxLibraryFiles.Text = GalriVia.SharedResources.folder_libraries;

            textBoxDrawingFrames.Text = GalriVia.SharedResources.folder_drawing_frames;

            textBoxDataBase.Text = GalriVia.SharedResources.folder_custom_databases;
        }

        private void CheckBoxAutoTypeDisplay_CheckedChanged(object sender, EventArgs e)
        {
            textBoxAutoInsertFontSize.Enabled = checkBoxAutoTypeDisplay.Checked;
        }

        private void GroupBoxProductSubSet_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            comboBoxProductSubSet.Enabled = true;
        }

        private void CheckBoxEnumerate_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxConsiderAllProjectFiles.Enabled = checkBoxEnumerate.Checked;
        }

        private void ComboBoxTranslationFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            string x = comboBoxCustomTranslation.Text;

            comboBoxCustomTranslation.Items.Clear();

            string file = comboBoxTranslationFile.Text;

            try
            {
                AdoDb.LanguageDef[] existingLanguages = GalriVia.SharedResources._f3430_(file, catalogLanguages);

                if (existingLanguages != null)
                {
                    foreach (AdoDb.LanguageDef lang in existingLanguages)
                    {
                        comboBoxCustomTranslation.Items.Add(lang);

                        if (x == lang.ToString())
                        {
                            comboBoxCustomTranslation.SelectedItem = lang;
                        }
                    }

                    if (comboBoxCustomTranslation.SelectedIndex < 0)
                    {
                        comboBoxCustomTranslation.SelectedIndex = 0;
                    }
                }
            }
            catch
            {
            }

            comboBoxCustomTranslation.Enabled = comboBoxCustomTranslation.Items.Count > 0;
        }

        void ButtonCheckForUpdates_Click(object sender, EventArgs e)
        {
            if (updateCheck != null)
            {
                bool updated, b;
                if (updateCheck(false, false, out updated, out b))
                {
                    if (MainFrame.ShowUpdateMessageBox(SharedResources.TransProg("~MessageNewUpdateAvailable"),
                        SharedResources.TransProg("~ButtonDownloadNewUpdateNow"),
                        "FluidDraw Professional " + Application.ProductVersion.ToString(),
                        MessageBoxButtons.YesNo, false) == DialogResult.Yes)
                    {
                        updateCheck(true, true, out updated, out b);
                    }
                }
                else
                {
                    if (b)
                    {
                        MessageBox.Show(SharedResources.TransProg("~MessageNoInternetConnectionAvailable"),
                            "FluidDraw Professional " + Application.ProductVersion.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show(SharedResources.TransProg("~MessageNoUpdateAvailable"),
                            "FluidDraw Professional " + Application.ProductVersion.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        try
                        {
                            if (symbolUpdateCheck != null)
                            {
                                symbolUpdateCheck(false);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        void buttonHelp_Click(object sender, EventArgs e)
        {
            if (tabControl.SelectedTab == tabPageGeneral)
            {
                GalriVia.SharedResources.OpenHelp(this, "dialog-options-tab-general");
            }
            else if (tabControl.SelectedTab == tabPageSave)
            {
                GalriVia.SharedResources.OpenHelp(this, "dialog-options-tab-save");

            }
            else if (tabControl.SelectedTab == tabPageFolders)
            {
                GalriVia.SharedResources.OpenHelp(this, "dialog-options-tab-folders");

            }
            else if (tabControl.SelectedTab == tabPageLanguage)
            {
                GalriVia.SharedResources.OpenHelp(this, "dialog-options-tab-langs");
            }
            else if (tabControl.SelectedTab == tabPageReferences)
            {
                GalriVia.SharedResources.OpenHelp(this, "dialog-options-tab-page-references");
            }
            else if (tabControl.SelectedTab == tabPageConnections)
            {
                GalriVia.SharedResources.OpenHelp(this, "dialog-options-tab-page-connections");
            }
            else if (tabControl.SelectedTab == tabPageDesignation)
            {
                GalriVia.SharedResources.OpenHelp(this, "dialog-options-tab-page-designation");
            }
            else if (tabControl.SelectedTab == tabPageDimension)
            {
                GalriVia.SharedResources.OpenHelp(this, "dialog-options-tab-dimension");

            }
            else if (tabControl.SelectedTab == tabPageWarnings)
            {
                GalriVia.SharedResources.OpenHelp(this, "dialog-options-tab-page-drawing-warnings");

            }
            else if (tabControl.SelectedTab == tabPageUpdates)
            {
                GalriVia.SharedResources.OpenHelp(this, "dialog-options-tab-page-automatic-updates");

            }
            else if (tabControl.SelectedTab == tabPageTextSizes)
            {
                GalriVia.SharedResources.OpenHelp(this, "dialog-options-tab-fonts");
            }
        }

        private void ButtonResetTextSizes_Click(object sender, EventArgs e)
        {
            MainFrame.UserOptions options1 = new MainFrame.UserOptions();

            try { numericPartsList.Value = (int)Math.Round(options1._f2351_); } catch { }
            try { numericTerminalDiagram.Value = (int)Math.Round(options1._f2352_); } catch { }
            try { numericCableMap.Value = (int)Math.Round(options1._f2353_); } catch { }
            try { numericCableList.Value = (int)Math.Round(options1._f2354_); } catch { }
            try { numericContactImage.Value = (int)Math.Round(options1._f2355_); } catch { }
        }

        private void Options_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (TabPage page in tabControl.TabPages)
            {
                if (removedPages.Contains(page))
                {
                    removedPages.Remove(page);
                }
            }

            foreach (TabPage page in removedPages)
            {
                page.Dispose();
            }
        }

        void Options_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            e.Cancel = true;

            buttonHelp_Click(sender, new EventArgs());
        }

        private void checkBoxShowAllSettings_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void RadioButtonPreserveLayer_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxDefaultLayer.Enabled = false;
        }

        private void RadioButtonDefaultLayer_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxDefaultLayer.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            FTCircuit.DrawingLayer[] defaultLayers = new FTCircuit.DrawingLayer[256];
            for (int layer = 0; layer < defaultLayers.Length; layer++)
            {
                defaultLayers[layer] = new FTCircuit.DrawingLayer();
            }

            ButtonCancel = new Button();
            ButtonOK = new Button();
            comboBoxPartsListLanguage = new ComboBox();
            label3 = new Label();
            labelProductCatalogue = new Label();
            comboBoxProgramLanguage = new ComboBox();
            label1 = new Label();
            checkBoxConnectorSnapRadius = new CheckBox();
            checkBoxAutoTypeDisplay = new CheckBox();
            comboBoxGridUnit = new ComboBox();
            textBoxGridWidth = new TextBox();
            labelGridWidth = new Label();
            checkBoxSnapToGrid = new CheckBox();
            groupBoxView = new GroupBox();
            checkBoxShowContactNumber = new CheckBox();
            checkBoxElectricFrameDesignation = new CheckBox();
            checkBoxFrameDesignation = new CheckBox();
            groupBoxGrid = new GroupBox();
            labelGridStyle = new Label();
            comboBoxGridStyle = new ComboBox();
            groupBoxCatalogue = new GroupBox();
            checkBoxInsertOwnSymbol = new CheckBox();
            groupBoxProductSubSet = new GroupBox();
            comboBoxProductSubSet = new ComboBox();
            groupBox1 = new GroupBox();
            labelLimitMaxCount = new Label();
            numericMaxTextFields = new NumericUpDown();
            textBoxAutoInsertFontSize = new TextBox();
            labelAutoInsertFontSize = new Label();
            buttonResetFolders = new Button();
            groupBoxProjectFiles = new GroupBox();
            button3 = new Button();
            textBoxProjectFiles = new TextBox();
            groupBoxLibraryFiles = new GroupBox();
            button2 = new Button();
            textBoxLibraryFiles = new TextBox();
            groupBoxCircuitFiles = new GroupBox();
            button1 = new Button();
            textBoxCircuitFiles = new TextBox();
            folderBrowserDialog = new FolderBrowserDialog();
            tabControl = new TabControl();
            tabPageGeneral = new TabPage();
            checkBoxCreateUnplacedObjects = new CheckBox();
            checkBoxActuatedMakeContact = new CheckBox();
            groupBoxZoom = new GroupBox();
            checkBoxReverseWheel = new CheckBox();
            labelMouseWheel = new Label();
            comboBoxMouseWheel = new ComboBox();
            tabPageSave = new TabPage();
            checkBoxCreateProjectFolder = new CheckBox();
            checkBoxSaveAsSingleFile = new CheckBox();
            checkBoxCreateBackup = new CheckBox();
            checkBoxCompressFiles = new CheckBox();
            tabPageFolders = new TabPage();
            groupBoxDataBase = new GroupBox();
            buttonBrowseDataBase = new Button();
            textBoxDataBase = new TextBox();
            groupBoxDrawingFrames = new GroupBox();
            buttonBrowseFrames = new Button();
            textBoxDrawingFrames = new TextBox();
            tabPageLanguage = new TabPage();
            groupBoxTranslation = new GroupBox();
            comboBoxTranslationFile = new ComboBox();
            labelCustomTranslations = new Label();
            comboBoxCustomTranslation = new ComboBox();
            comboBoxCatalogueLanguage = new ComboBox();
            tabPageDesignation = new TabPage();
            checkBoxConsiderAllProjectFiles = new CheckBox();
            groupBoxDesignation = new GroupBox();
            DesignationFormatControl = new DsgnCtrl.DesignationFormatCtrl();
            checkBoxEnumerate = new CheckBox();
            tabPageReferences = new TabPage();
            groupBoxReferences = new GroupBox();
            referenceFormatControl = new RefCtrl._c2b9_();
            tabPageConnections = new TabPage();
            groupBoxConnectAutomatically = new GroupBox();
            groupBoxGrafcetConnector = new GroupBox();
            checkBoxGrafcetHorizontal = new CheckBox();
            checkBoxGrafcetVertical = new CheckBox();
            groupBoxDigitalConnector = new GroupBox();
            checkBoxDigitalHorizontal = new CheckBox();
            checkBoxDigitalVertical = new CheckBox();
            groupBoxHydraulicConnector = new GroupBox();
            checkBoxHydraulicHorizontal = new CheckBox();
            checkBoxHydraulicVertical = new CheckBox();
            groupBoxElectricConnector = new GroupBox();
            checkBoxElectricHorizontal = new CheckBox();
            checkBoxElectricVertical = new CheckBox();
            groupBoxPneumaticConnector = new GroupBox();
            checkBoxPneumaticHorizontal = new CheckBox();
            checkBoxPneumaticVertical = new CheckBox();
            checkBoxSameTypeOnly = new CheckBox();
            tabPageTextSizes = new TabPage();
            groupBoxTextSizes = new GroupBox();
            groupBoxLabelAndAttribute = new GroupBox();
            numericDimension = new NumericUpDown();
            labelComponentIdentification = new Label();
            labelConnectorDescription = new Label();
            numericLineIdentification = new NumericUpDown();
            numericComponentIdentification = new NumericUpDown();
            labelAttributeValue = new Label();
            numericTextObject = new NumericUpDown();
            numericConnectorDescription = new NumericUpDown();
            numericCrossReference = new NumericUpDown();
            numericTerminalStrip = new NumericUpDown();
            labelDimension = new Label();
            labelCrossReference = new Label();
            labelTextObject = new Label();
            numericAttributeValue = new NumericUpDown();
            labelTerminalStrip = new Label();
            labelLineIdentification = new Label();
            buttonResetTextSizes = new Button();
            groupBoxListAndTable = new GroupBox();
            numericCableList = new NumericUpDown();
            labelTerminalDiagram = new Label();
            numericContactImage = new NumericUpDown();
            labelPartsListSize = new Label();
            numericPartsList = new NumericUpDown();
            labelCableMap = new Label();
            numericCableMap = new NumericUpDown();
            labelCableList = new Label();
            numericTerminalDiagram = new NumericUpDown();
            labelContactImage = new Label();
            tabPageDimension = new TabPage();
            groupBoxDimension = new GroupBox();
            comboBoxDimensionLayer = new ComboBox();
            labelDimensionLayer = new Label();
            textBoxDimensionFontSize = new TextBox();
            labelDimensionFontSize = new Label();
            comboBoxDimensionUnit = new ComboBox();
            checkBoxDisplayUnit = new CheckBox();
            labelUnit = new Label();
            textBoxScaleFactor = new TextBox();
            checkBoxAutoDimensioning = new CheckBox();
            labelScaleFactor = new Label();
            numericDecimals = new NumericUpDown();
            labelDecimals = new Label();
            tabPageWarnings = new TabPage();
            checkBoxBackgroundCheck = new CheckBox();
            groupBoxWarnings = new GroupBox();
            checkedListBoxWarnings = new CheckedListBox();
            tabPageUpdates = new TabPage();
            buttonCheckForUpdates = new Button();
            groupBoxUpdates = new GroupBox();
            radioButtonNoUpdateCheck = new RadioButton();
            radioButtonNotifyUpdates = new RadioButton();
            radioButtonDownloadUpdates = new RadioButton();
            tabPageSimulation = new TabPage();
            simulationOptionsControl = new SimulationOptionsControl();
            tabPageGrafcet = new TabPage();
            grafcetOptionsControl = new GrafcetOptionsControl();
            tabPagePhysicalEnvironment = new TabPage();
            physicalEnvironmentControl = new AmbientConditionsControl();
            tabPageFluidProperties = new TabPage();
            fluidPropertiesControl = new FluidPropertiesPanel();
            tabPageSound = new TabPage();
            soundOptionsControl = new SoundOptionsControl();
            tabPageDde = new TabPage();
            checkBoxEnableDde = new CheckBox();
            textBoxDdeServerName = new TextBox();
            label2 = new Label();
            tabPageDrawingLayers = new TabPage();
            groupBoxDefaultLayer = new GroupBox();
            comboBoxDefaultLayer = new ComboBox();
            groupBoxInsertObjects = new GroupBox();
            radioButtonPreserveLayer = new RadioButton();
            radioButtonDefaultLayer = new RadioButton();
            checkBoxDisplayHiddenObjects = new CheckBox();
            drawingLayerControl = new DrawingLayerCtrl.DrawingLayerControl();
            buttonHelp = new Button();
            checkBoxShowAllSettings = new CheckBox();
            groupBoxProjectTemplates = new GroupBox();
            buttonBrowseTemplates = new Button();
            textBoxProjectTemplates = new TextBox();
            groupBoxView.SuspendLayout();
            groupBoxGrid.SuspendLayout();
            groupBoxCatalogue.SuspendLayout();
            groupBoxProductSubSet.SuspendLayout();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)numericMaxTextFields).BeginInit();
            groupBoxProjectFiles.SuspendLayout();
            groupBoxLibraryFiles.SuspendLayout();
            groupBoxCircuitFiles.SuspendLayout();
            tabControl.SuspendLayout();
            tabPageGeneral.SuspendLayout();
            groupBoxZoom.SuspendLayout();
            tabPageSave.SuspendLayout();
            tabPageFolders.SuspendLayout();
            groupBoxDataBase.SuspendLayout();
            groupBoxDrawingFrames.SuspendLayout();
            tabPageLanguage.SuspendLayout();
            groupBoxTranslation.SuspendLayout();
            tabPageDesignation.SuspendLayout();
            groupBoxDesignation.SuspendLayout();
            tabPageReferences.SuspendLayout();
            groupBoxReferences.SuspendLayout();
            tabPageConnections.SuspendLayout();
            groupBoxConnectAutomatically.SuspendLayout();
            groupBoxGrafcetConnector.SuspendLayout();
            groupBoxDigitalConnector.SuspendLayout();
            groupBoxHydraulicConnector.SuspendLayout();
            groupBoxElectricConnector.SuspendLayout();
            groupBoxPneumaticConnector.SuspendLayout();
            tabPageTextSizes.SuspendLayout();
            groupBoxTextSizes.SuspendLayout();
            groupBoxLabelAndAttribute.SuspendLayout();
            ((ISupportInitialize)numericDimension).BeginInit();
            ((ISupportInitialize)numericLineIdentification).BeginInit();
            ((ISupportInitialize)numericComponentIdentification).BeginInit();
            ((ISupportInitialize)numericTextObject).BeginInit();
            ((ISupportInitialize)numericConnectorDescription).BeginInit();
            ((ISupportInitialize)numericCrossReference).BeginInit();
            ((ISupportInitialize)numericTerminalStrip).BeginInit();
            ((ISupportInitialize)numericAttributeValue).BeginInit();
            groupBoxListAndTable.SuspendLayout();
            ((ISupportInitialize)numericCableList).BeginInit();
            ((ISupportInitialize)numericContactImage).BeginInit();
            ((ISupportInitialize)numericPartsList).BeginInit();
            ((ISupportInitialize)numericCableMap).BeginInit();
            ((ISupportInitialize)numericTerminalDiagram).BeginInit();
            tabPageDimension.SuspendLayout();
            groupBoxDimension.SuspendLayout();
            ((ISupportInitialize)numericDecimals).BeginInit();
            tabPageWarnings.SuspendLayout();
            groupBoxWarnings.SuspendLayout();
            tabPageUpdates.SuspendLayout();
            groupBoxUpdates.SuspendLayout();
            tabPageSimulation.SuspendLayout();
            tabPageGrafcet.SuspendLayout();
            tabPagePhysicalEnvironment.SuspendLayout();
            tabPageFluidProperties.SuspendLayout();
            tabPageSound.SuspendLayout();
            tabPageDde.SuspendLayout();
            tabPageDrawingLayers.SuspendLayout();
            groupBoxDefaultLayer.SuspendLayout();
            groupBoxInsertObjects.SuspendLayout();
            groupBoxProjectTemplates.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonCancel
            // 
            ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ButtonCancel.DialogResult = DialogResult.Cancel;
            ButtonCancel.Location = new Point(459, 479);
            ButtonCancel.Name = "ButtonCancel";
            ButtonCancel.Size = new Size(75, 23);
            ButtonCancel.TabIndex = 5;
            ButtonCancel.Text = "~ButtonCancel";
            ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ButtonOK.DialogResult = DialogResult.OK;
            ButtonOK.Location = new Point(378, 479);
            ButtonOK.Name = "ButtonOK";
            ButtonOK.Size = new Size(75, 23);
            ButtonOK.TabIndex = 4;
            ButtonOK.Text = "~ButtonOK";
            ButtonOK.UseVisualStyleBackColor = true;
            ButtonOK.Click += new EventHandler(ButtonOK_Click);
            // 
            // comboBoxPartsListLanguage
            // 
            comboBoxPartsListLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxPartsListLanguage.FormattingEnabled = true;
            comboBoxPartsListLanguage.Location = new Point(152, 236);
            comboBoxPartsListLanguage.Name = "comboBoxPartsListLanguage";
            comboBoxPartsListLanguage.Size = new Size(300, 21);
            comboBoxPartsListLanguage.TabIndex = 6;
            comboBoxPartsListLanguage.Visible = false;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(6, 239);
            label3.Name = "label3";
            label3.Size = new Size(80, 13);
            label3.TabIndex = 5;
            label3.Text = "~LabelPartsList";
            label3.Visible = false;
            // 
            // labelProductCatalogue
            // 
            labelProductCatalogue.AutoSize = true;
            labelProductCatalogue.Location = new Point(6, 50);
            labelProductCatalogue.Name = "labelProductCatalogue";
            labelProductCatalogue.Size = new Size(125, 13);
            labelProductCatalogue.TabIndex = 2;
            labelProductCatalogue.Text = "~LabelProductCatalogue";
            // 
            // comboBoxProgramLanguage
            // 
            comboBoxProgramLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxProgramLanguage.FormattingEnabled = true;
            comboBoxProgramLanguage.Location = new Point(152, 20);
            comboBoxProgramLanguage.Name = "comboBoxProgramLanguage";
            comboBoxProgramLanguage.Size = new Size(300, 21);
            comboBoxProgramLanguage.TabIndex = 1;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(6, 23);
            label1.Name = "label1";
            label1.Size = new Size(99, 13);
            label1.TabIndex = 0;
            label1.Text = "~LabelThisProgram";
            // 
            // checkBoxConnectorSnapRadius
            // 
            checkBoxConnectorSnapRadius.AutoSize = true;
            checkBoxConnectorSnapRadius.Location = new Point(6, 19);
            checkBoxConnectorSnapRadius.Name = "checkBoxConnectorSnapRadius";
            checkBoxConnectorSnapRadius.Size = new Size(228, 17);
            checkBoxConnectorSnapRadius.TabIndex = 0;
            checkBoxConnectorSnapRadius.Text = "~OptionViewDisplayConnectorSnapRadius";
            checkBoxConnectorSnapRadius.UseVisualStyleBackColor = true;
            // 
            // checkBoxAutoTypeDisplay
            // 
            checkBoxAutoTypeDisplay.AutoSize = true;
            checkBoxAutoTypeDisplay.Location = new Point(6, 19);
            checkBoxAutoTypeDisplay.Name = "checkBoxAutoTypeDisplay";
            checkBoxAutoTypeDisplay.Size = new Size(169, 17);
            checkBoxAutoTypeDisplay.TabIndex = 0;
            checkBoxAutoTypeDisplay.Text = "~OptionAutomaticTypeDisplay";
            checkBoxAutoTypeDisplay.UseVisualStyleBackColor = true;
            checkBoxAutoTypeDisplay.CheckedChanged += new EventHandler(CheckBoxAutoTypeDisplay_CheckedChanged);
            // 
            // comboBoxGridUnit
            // 
            comboBoxGridUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxGridUnit.FormattingEnabled = true;
            comboBoxGridUnit.Items.AddRange(new object[] { "mm", "cm", "in" });
            comboBoxGridUnit.Location = new Point(206, 42);
            comboBoxGridUnit.Name = "comboBoxGridUnit";
            comboBoxGridUnit.Size = new Size(108, 21);
            comboBoxGridUnit.TabIndex = 3;
            // 
            // textBoxGridWidth
            // 
            textBoxGridWidth.Location = new Point(142, 42);
            textBoxGridWidth.Name = "textBoxGridWidth";
            textBoxGridWidth.Size = new Size(58, 20);
            textBoxGridWidth.TabIndex = 2;
            // 
            // labelGridWidth
            // 
            labelGridWidth.AutoSize = true;
            labelGridWidth.Location = new Point(8, 45);
            labelGridWidth.Name = "labelGridWidth";
            labelGridWidth.Size = new Size(87, 13);
            labelGridWidth.TabIndex = 1;
            labelGridWidth.Text = "~LabelGridWidth";
            // 
            // checkBoxSnapToGrid
            // 
            checkBoxSnapToGrid.AutoSize = true;
            checkBoxSnapToGrid.Location = new Point(6, 19);
            checkBoxSnapToGrid.Name = "checkBoxSnapToGrid";
            checkBoxSnapToGrid.Size = new Size(121, 17);
            checkBoxSnapToGrid.TabIndex = 0;
            checkBoxSnapToGrid.Text = "~OptionSnapToGrid";
            checkBoxSnapToGrid.UseVisualStyleBackColor = true;
            // 
            // groupBoxView
            // 
            groupBoxView.Controls.Add(checkBoxShowContactNumber);
            groupBoxView.Controls.Add(checkBoxElectricFrameDesignation);
            groupBoxView.Controls.Add(checkBoxFrameDesignation);
            groupBoxView.Controls.Add(checkBoxConnectorSnapRadius);
            groupBoxView.Location = new Point(6, 6);
            groupBoxView.Name = "groupBoxView";
            groupBoxView.Size = new Size(261, 110);
            groupBoxView.TabIndex = 0;
            groupBoxView.TabStop = false;
            groupBoxView.Text = "~TabOptionsView";
            // 
            // checkBoxShowContactNumber
            // 
            checkBoxShowContactNumber.AutoSize = true;
            checkBoxShowContactNumber.Location = new Point(6, 42);
            checkBoxShowContactNumber.Name = "checkBoxShowContactNumber";
            checkBoxShowContactNumber.Size = new Size(200, 17);
            checkBoxShowContactNumber.TabIndex = 1;
            checkBoxShowContactNumber.Text = "~OptionShowElectricContactNumber";
            checkBoxShowContactNumber.UseVisualStyleBackColor = true;
            // 
            // checkBoxElectricFrameDesignation
            // 
            checkBoxElectricFrameDesignation.AutoSize = true;
            checkBoxElectricFrameDesignation.Location = new Point(6, 88);
            checkBoxElectricFrameDesignation.Name = "checkBoxElectricFrameDesignation";
            checkBoxElectricFrameDesignation.Size = new Size(269, 17);
            checkBoxElectricFrameDesignation.TabIndex = 3;
            checkBoxElectricFrameDesignation.Text = "~OptionViewFrameElectricDesignationAutomatically";
            checkBoxElectricFrameDesignation.UseVisualStyleBackColor = true;
            checkBoxElectricFrameDesignation.Visible = false;
            // 
            // checkBoxFrameDesignation
            // 
            checkBoxFrameDesignation.AutoSize = true;
            checkBoxFrameDesignation.Location = new Point(6, 65);
            checkBoxFrameDesignation.Name = "checkBoxFrameDesignation";
            checkBoxFrameDesignation.Size = new Size(234, 17);
            checkBoxFrameDesignation.TabIndex = 2;
            checkBoxFrameDesignation.Text = "~OptionViewFrameDesignationAutomatically";
            checkBoxFrameDesignation.UseVisualStyleBackColor = true;
            // 
            // groupBoxGrid
            // 
            groupBoxGrid.Controls.Add(labelGridStyle);
            groupBoxGrid.Controls.Add(comboBoxGridStyle);
            groupBoxGrid.Controls.Add(checkBoxSnapToGrid);
            groupBoxGrid.Controls.Add(labelGridWidth);
            groupBoxGrid.Controls.Add(comboBoxGridUnit);
            groupBoxGrid.Controls.Add(textBoxGridWidth);
            groupBoxGrid.Location = new Point(6, 143);
            groupBoxGrid.Name = "groupBoxGrid";
            groupBoxGrid.Size = new Size(526, 100);
            groupBoxGrid.TabIndex = 2;
            groupBoxGrid.TabStop = false;
            groupBoxGrid.Text = "~TabOptionsGrid";
            // 
            // labelGridStyle
            // 
            labelGridStyle.AutoSize = true;
            labelGridStyle.Location = new Point(8, 72);
            labelGridStyle.Name = "labelGridStyle";
            labelGridStyle.Size = new Size(82, 13);
            labelGridStyle.TabIndex = 4;
            labelGridStyle.Text = "~LabelGridStyle";
            // 
            // comboBoxGridStyle
            // 
            comboBoxGridStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxGridStyle.FormattingEnabled = true;
            comboBoxGridStyle.Location = new Point(142, 69);
            comboBoxGridStyle.Name = "comboBoxGridStyle";
            comboBoxGridStyle.Size = new Size(172, 21);
            comboBoxGridStyle.TabIndex = 5;
            // 
            // groupBoxCatalogue
            // 
            groupBoxCatalogue.Controls.Add(checkBoxInsertOwnSymbol);
            groupBoxCatalogue.Controls.Add(groupBoxProductSubSet);
            groupBoxCatalogue.Controls.Add(groupBox1);
            groupBoxCatalogue.Controls.Add(textBoxAutoInsertFontSize);
            groupBoxCatalogue.Controls.Add(labelAutoInsertFontSize);
            groupBoxCatalogue.Controls.Add(checkBoxAutoTypeDisplay);
            groupBoxCatalogue.Location = new Point(6, 249);
            groupBoxCatalogue.Name = "groupBoxCatalogue";
            groupBoxCatalogue.Size = new Size(526, 121);
            groupBoxCatalogue.TabIndex = 3;
            groupBoxCatalogue.TabStop = false;
            groupBoxCatalogue.Text = "~TabOptionsDKI";
            // 
            // checkBoxInsertOwnSymbol
            // 
            checkBoxInsertOwnSymbol.AutoSize = true;
            checkBoxInsertOwnSymbol.Location = new Point(6, 42);
            checkBoxInsertOwnSymbol.Name = "checkBoxInsertOwnSymbol";
            checkBoxInsertOwnSymbol.Size = new Size(256, 17);
            checkBoxInsertOwnSymbol.TabIndex = 1;
            checkBoxInsertOwnSymbol.Text = "~InsertFluidDrawSymbolInsteadOfCatalogSymbol";
            checkBoxInsertOwnSymbol.UseVisualStyleBackColor = true;
            // 
            // groupBoxProductSubSet
            // 
            groupBoxProductSubSet.Controls.Add(comboBoxProductSubSet);
            groupBoxProductSubSet.Location = new Point(306, 42);
            groupBoxProductSubSet.Name = "groupBoxProductSubSet";
            groupBoxProductSubSet.Size = new Size(140, 46);
            groupBoxProductSubSet.TabIndex = 5;
            groupBoxProductSubSet.TabStop = false;
            groupBoxProductSubSet.Text = "~LabelProductSubSet";
            // 
            // comboBoxProductSubSet
            // 
            comboBoxProductSubSet.FormattingEnabled = true;
            comboBoxProductSubSet.Location = new Point(6, 18);
            comboBoxProductSubSet.MaxLength = 8;
            comboBoxProductSubSet.Name = "comboBoxProductSubSet";
            comboBoxProductSubSet.Size = new Size(128, 21);
            comboBoxProductSubSet.TabIndex = 0;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(labelLimitMaxCount);
            groupBox1.Controls.Add(numericMaxTextFields);
            groupBox1.Location = new Point(6, 65);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(294, 46);
            groupBox1.TabIndex = 2;
            groupBox1.TabStop = false;
            groupBox1.Text = "~LabelTextFieldsForAccessories";
            // 
            // labelLimitMaxCount
            // 
            labelLimitMaxCount.AutoSize = true;
            labelLimitMaxCount.Location = new Point(6, 21);
            labelLimitMaxCount.Name = "labelLimitMaxCount";
            labelLimitMaxCount.Size = new Size(122, 13);
            labelLimitMaxCount.TabIndex = 0;
            labelLimitMaxCount.Text = "~LabelLimitMaxCountTo";
            // 
            // numericMaxTextFields
            // 
            numericMaxTextFields.Location = new Point(234, 19);
            numericMaxTextFields.Minimum = new decimal(1);
            numericMaxTextFields.Name = "numericMaxTextFields";
            numericMaxTextFields.Size = new Size(51, 20);
            numericMaxTextFields.TabIndex = 1;
            numericMaxTextFields.Value = new decimal(1);
            // 
            // textBoxAutoInsertFontSize
            // 
            textBoxAutoInsertFontSize.Location = new Point(297, 17);
            textBoxAutoInsertFontSize.Name = "textBoxAutoInsertFontSize";
            textBoxAutoInsertFontSize.Size = new Size(51, 20);
            textBoxAutoInsertFontSize.TabIndex = 4;
            // 
            // labelAutoInsertFontSize
            // 
            labelAutoInsertFontSize.AutoSize = true;
            labelAutoInsertFontSize.Location = new Point(210, 20);
            labelAutoInsertFontSize.Name = "labelAutoInsertFontSize";
            labelAutoInsertFontSize.Size = new Size(81, 13);
            labelAutoInsertFontSize.TabIndex = 3;
            labelAutoInsertFontSize.Text = "~LabelFontSize";
            // 
            // buttonResetFolders
            // 
            buttonResetFolders.Location = new Point(362, 0);
            buttonResetFolders.Name = "buttonResetFolders";
            buttonResetFolders.Size = new Size(96, 23);
            buttonResetFolders.TabIndex = 4;
            buttonResetFolders.Text = "~ButtonReset";
            buttonResetFolders.UseVisualStyleBackColor = true;
            buttonResetFolders.Visible = false;
            buttonResetFolders.Click += new EventHandler(ButtonResetFolders_Click);
            // 
            // groupBoxProjectFiles
            // 
            groupBoxProjectFiles.Controls.Add(button3);
            groupBoxProjectFiles.Controls.Add(textBoxProjectFiles);
            groupBoxProjectFiles.Location = new Point(6, 62);
            groupBoxProjectFiles.Name = "groupBoxProjectFiles";
            groupBoxProjectFiles.Size = new Size(526, 50);
            groupBoxProjectFiles.TabIndex = 1;
            groupBoxProjectFiles.TabStop = false;
            groupBoxProjectFiles.Text = "~FileTypeProjectFiles";
            // 
            // button3
            // 
            button3.Location = new Point(424, 17);
            button3.Name = "button3";
            button3.Size = new Size(96, 23);
            button3.TabIndex = 1;
            button3.Text = "~ButtonBrowse";
            button3.UseVisualStyleBackColor = true;
            button3.Click += new EventHandler(ButtonBrowseProjects_Click);
            // 
            // textBoxProjectFiles
            // 
            textBoxProjectFiles.Location = new Point(6, 19);
            textBoxProjectFiles.Name = "textBoxProjectFiles";
            textBoxProjectFiles.Size = new Size(412, 20);
            textBoxProjectFiles.TabIndex = 0;
            textBoxProjectFiles.TextChanged += new EventHandler(FolderText_TextChanged);
            // 
            // groupBoxLibraryFiles
            // 
            groupBoxLibraryFiles.Controls.Add(button2);
            groupBoxLibraryFiles.Controls.Add(textBoxLibraryFiles);
            groupBoxLibraryFiles.Location = new Point(6, 118);
            groupBoxLibraryFiles.Name = "groupBoxLibraryFiles";
            groupBoxLibraryFiles.Size = new Size(526, 50);
            groupBoxLibraryFiles.TabIndex = 2;
            groupBoxLibraryFiles.TabStop = false;
            groupBoxLibraryFiles.Text = "~FileTypeLibraryFiles";
            // 
            // button2
            // 
            button2.Location = new Point(424, 17);
            button2.Name = "button2";
            button2.Size = new Size(96, 23);
            button2.TabIndex = 1;
            button2.Text = "~ButtonBrowse";
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(ButtonBrowseLibrary_Click);
            // 
            // textBoxLibraryFiles
            // 
            textBoxLibraryFiles.Location = new Point(6, 19);
            textBoxLibraryFiles.Name = "textBoxLibraryFiles";
            textBoxLibraryFiles.Size = new Size(412, 20);
            textBoxLibraryFiles.TabIndex = 0;
            textBoxLibraryFiles.TextChanged += new EventHandler(FolderText_TextChanged);
            // 
            // groupBoxCircuitFiles
            // 
            groupBoxCircuitFiles.Controls.Add(button1);
            groupBoxCircuitFiles.Controls.Add(textBoxCircuitFiles);
            groupBoxCircuitFiles.Location = new Point(6, 6);
            groupBoxCircuitFiles.Name = "groupBoxCircuitFiles";
            groupBoxCircuitFiles.Size = new Size(526, 50);
            groupBoxCircuitFiles.TabIndex = 0;
            groupBoxCircuitFiles.TabStop = false;
            groupBoxCircuitFiles.Text = "~FileTypeCircuitFiles";
            // 
            // button1
            // 
            button1.Location = new Point(424, 19);
            button1.Name = "button1";
            button1.Size = new Size(96, 23);
            button1.TabIndex = 1;
            button1.Text = "~ButtonBrowse";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(ButtonBrowseCircuits_Click);
            // 
            // textBoxCircuitFiles
            // 
            textBoxCircuitFiles.Location = new Point(6, 21);
            textBoxCircuitFiles.Name = "textBoxCircuitFiles";
            textBoxCircuitFiles.Size = new Size(412, 20);
            textBoxCircuitFiles.TabIndex = 0;
            textBoxCircuitFiles.TextChanged += new EventHandler(FolderText_TextChanged);
            // 
            // tabControl
            // 
            tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabControl.Controls.Add(tabPageGeneral);
            tabControl.Controls.Add(tabPageSave);
            tabControl.Controls.Add(tabPageFolders);
            tabControl.Controls.Add(tabPageLanguage);
            tabControl.Controls.Add(tabPageDesignation);
            tabControl.Controls.Add(tabPageReferences);
            tabControl.Controls.Add(tabPageConnections);
            tabControl.Controls.Add(tabPageTextSizes);
            tabControl.Controls.Add(tabPageDimension);
            tabControl.Controls.Add(tabPageWarnings);
            tabControl.Controls.Add(tabPageUpdates);
            tabControl.Controls.Add(tabPageSimulation);
            tabControl.Controls.Add(tabPageGrafcet);
            tabControl.Controls.Add(tabPagePhysicalEnvironment);
            tabControl.Controls.Add(tabPageFluidProperties);
            tabControl.Controls.Add(tabPageSound);
            tabControl.Controls.Add(tabPageDde);
            tabControl.Controls.Add(tabPageDrawingLayers);
            tabControl.Location = new Point(12, 12);
            tabControl.Multiline = true;
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new Size(603, 453);
            tabControl.SizeMode = TabSizeMode.FillToRight;
            tabControl.TabIndex = 11;
            // 
            // tabPageGeneral
            // 
            tabPageGeneral.Controls.Add(checkBoxCreateUnplacedObjects);
            tabPageGeneral.Controls.Add(checkBoxActuatedMakeContact);
            tabPageGeneral.Controls.Add(groupBoxZoom);
            tabPageGeneral.Controls.Add(groupBoxView);
            tabPageGeneral.Controls.Add(groupBoxCatalogue);
            tabPageGeneral.Controls.Add(groupBoxGrid);
            tabPageGeneral.Location = new Point(4, 76);
            tabPageGeneral.Name = "tabPageGeneral";
            tabPageGeneral.Padding = new Padding(3);
            tabPageGeneral.Size = new Size(595, 373);
            tabPageGeneral.TabIndex = 0;
            tabPageGeneral.Text = "~TabOptionsGeneral";
            tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // checkBoxCreateUnplacedObjects
            // 
            checkBoxCreateUnplacedObjects.AutoSize = true;
            checkBoxCreateUnplacedObjects.Location = new Point(273, 78);
            checkBoxCreateUnplacedObjects.Name = "checkBoxCreateUnplacedObjects";
            checkBoxCreateUnplacedObjects.Size = new Size(177, 17);
            checkBoxCreateUnplacedObjects.TabIndex = 5;
            checkBoxCreateUnplacedObjects.Text = "~OptionCreateUnplacedObjects";
            checkBoxCreateUnplacedObjects.UseVisualStyleBackColor = true;
            // 
            // checkBoxActuatedMakeContact
            // 
            checkBoxActuatedMakeContact.AutoSize = true;
            checkBoxActuatedMakeContact.Location = new Point(12, 120);
            checkBoxActuatedMakeContact.Name = "checkBoxActuatedMakeContact";
            checkBoxActuatedMakeContact.Size = new Size(282, 17);
            checkBoxActuatedMakeContact.TabIndex = 4;
            checkBoxActuatedMakeContact.Text = "~OptionDisplayActuatedMakeContactAsBreakContact";
            checkBoxActuatedMakeContact.UseVisualStyleBackColor = true;
            checkBoxActuatedMakeContact.Visible = false;
            // 
            // groupBoxZoom
            // 
            groupBoxZoom.Controls.Add(checkBoxReverseWheel);
            groupBoxZoom.Controls.Add(labelMouseWheel);
            groupBoxZoom.Controls.Add(comboBoxMouseWheel);
            groupBoxZoom.Location = new Point(273, 6);
            groupBoxZoom.Name = "groupBoxZoom";
            groupBoxZoom.Size = new Size(259, 66);
            groupBoxZoom.TabIndex = 1;
            groupBoxZoom.TabStop = false;
            groupBoxZoom.Text = "~TabOptionsZoom";
            // 
            // checkBoxReverseWheel
            // 
            checkBoxReverseWheel.AutoSize = true;
            checkBoxReverseWheel.Location = new Point(17, 42);
            checkBoxReverseWheel.Name = "checkBoxReverseWheel";
            checkBoxReverseWheel.Size = new Size(166, 17);
            checkBoxReverseWheel.TabIndex = 2;
            checkBoxReverseWheel.Text = "~ReverseDirectionOfRotation";
            checkBoxReverseWheel.UseVisualStyleBackColor = true;
            // 
            // labelMouseWheel
            // 
            labelMouseWheel.AutoSize = true;
            labelMouseWheel.Location = new Point(14, 20);
            labelMouseWheel.Name = "labelMouseWheel";
            labelMouseWheel.Size = new Size(103, 13);
            labelMouseWheel.TabIndex = 1;
            labelMouseWheel.Text = "~LabelMouseWheel";
            // 
            // comboBoxMouseWheel
            // 
            comboBoxMouseWheel.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxMouseWheel.FormattingEnabled = true;
            comboBoxMouseWheel.Items.AddRange(new object[] { "~KeyNone", "~KeyControl", "~KeyShift" });
            comboBoxMouseWheel.Location = new Point(131, 17);
            comboBoxMouseWheel.Name = "comboBoxMouseWheel";
            comboBoxMouseWheel.Size = new Size(122, 21);
            comboBoxMouseWheel.TabIndex = 0;
            // 
            // tabPageSave
            // 
            tabPageSave.Controls.Add(checkBoxCreateProjectFolder);
            tabPageSave.Controls.Add(checkBoxSaveAsSingleFile);
            tabPageSave.Controls.Add(checkBoxCreateBackup);
            tabPageSave.Controls.Add(checkBoxCompressFiles);
            tabPageSave.Location = new Point(4, 76);
            tabPageSave.Name = "tabPageSave";
            tabPageSave.Padding = new Padding(3);
            tabPageSave.Size = new Size(595, 373);
            tabPageSave.TabIndex = 3;
            tabPageSave.Text = "~TabOptionsSave";
            tabPageSave.UseVisualStyleBackColor = true;
            // 
            // checkBoxCreateProjectFolder
            // 
            checkBoxCreateProjectFolder.AutoSize = true;
            checkBoxCreateProjectFolder.Location = new Point(6, 92);
            checkBoxCreateProjectFolder.Name = "checkBoxCreateProjectFolder";
            checkBoxCreateProjectFolder.Size = new Size(241, 17);
            checkBoxCreateProjectFolder.TabIndex = 6;
            checkBoxCreateProjectFolder.Text = "~OptionAutomaticallyCreateNewProjectFolder";
            checkBoxCreateProjectFolder.UseVisualStyleBackColor = true;
            // 
            // checkBoxSaveAsSingleFile
            // 
            checkBoxSaveAsSingleFile.AutoSize = true;
            checkBoxSaveAsSingleFile.Location = new Point(6, 69);
            checkBoxSaveAsSingleFile.Name = "checkBoxSaveAsSingleFile";
            checkBoxSaveAsSingleFile.Size = new Size(206, 17);
            checkBoxSaveAsSingleFile.TabIndex = 5;
            checkBoxSaveAsSingleFile.Text = "~OptionSaveNewProjectsAsSingleFile";
            checkBoxSaveAsSingleFile.UseVisualStyleBackColor = true;
            // 
            // checkBoxCreateBackup
            // 
            checkBoxCreateBackup.AutoSize = true;
            checkBoxCreateBackup.Location = new Point(6, 46);
            checkBoxCreateBackup.Name = "checkBoxCreateBackup";
            checkBoxCreateBackup.Size = new Size(167, 17);
            checkBoxCreateBackup.TabIndex = 4;
            checkBoxCreateBackup.Text = "~OptionDoCreateBackupFiles";
            checkBoxCreateBackup.UseVisualStyleBackColor = true;
            // 
            // checkBoxCompressFiles
            // 
            checkBoxCompressFiles.AutoSize = true;
            checkBoxCompressFiles.Location = new Point(6, 23);
            checkBoxCompressFiles.Name = "checkBoxCompressFiles";
            checkBoxCompressFiles.Size = new Size(145, 17);
            checkBoxCompressFiles.TabIndex = 3;
            checkBoxCompressFiles.Text = "~OptionDoCompressFiles";
            checkBoxCompressFiles.UseVisualStyleBackColor = true;
            // 
            // tabPageFolders
            // 
            tabPageFolders.Controls.Add(groupBoxProjectTemplates);
            tabPageFolders.Controls.Add(groupBoxDataBase);
            tabPageFolders.Controls.Add(groupBoxDrawingFrames);
            tabPageFolders.Controls.Add(buttonResetFolders);
            tabPageFolders.Controls.Add(groupBoxCircuitFiles);
            tabPageFolders.Controls.Add(groupBoxProjectFiles);
            tabPageFolders.Controls.Add(groupBoxLibraryFiles);
            tabPageFolders.Location = new Point(4, 76);
            tabPageFolders.Name = "tabPageFolders";
            tabPageFolders.Padding = new Padding(3);
            tabPageFolders.Size = new Size(595, 373);
            tabPageFolders.TabIndex = 1;
            tabPageFolders.Text = "~TabFileFolderLocations";
            tabPageFolders.UseVisualStyleBackColor = true;
            // 
            // groupBoxDataBase
            // 
            groupBoxDataBase.Controls.Add(buttonBrowseDataBase);
            groupBoxDataBase.Controls.Add(textBoxDataBase);
            groupBoxDataBase.Location = new Point(6, 230);
            groupBoxDataBase.Name = "groupBoxDataBase";
            groupBoxDataBase.Size = new Size(526, 50);
            groupBoxDataBase.TabIndex = 5;
            groupBoxDataBase.TabStop = false;
            groupBoxDataBase.Text = "~FileTypeDataBaseFiles";
            // 
            // buttonBrowseDataBase
            // 
            buttonBrowseDataBase.Location = new Point(424, 17);
            buttonBrowseDataBase.Name = "buttonBrowseDataBase";
            buttonBrowseDataBase.Size = new Size(96, 23);
            buttonBrowseDataBase.TabIndex = 1;
            buttonBrowseDataBase.Text = "~ButtonBrowse";
            buttonBrowseDataBase.UseVisualStyleBackColor = true;
            buttonBrowseDataBase.Click += new EventHandler(ButtonBrowseDataBase_Click);
            // 
            // textBoxDataBase
            // 
            textBoxDataBase.Location = new Point(6, 19);
            textBoxDataBase.Name = "textBoxDataBase";
            textBoxDataBase.Size = new Size(412, 20);
            textBoxDataBase.TabIndex = 0;
            textBoxDataBase.TextChanged += new EventHandler(FolderText_TextChanged);
            // 
            // groupBoxDrawingFrames
            // 
            groupBoxDrawingFrames.Controls.Add(buttonBrowseFrames);
            groupBoxDrawingFrames.Controls.Add(textBoxDrawingFrames);
            groupBoxDrawingFrames.Location = new Point(6, 174);
            groupBoxDrawingFrames.Name = "groupBoxDrawingFrames";
            groupBoxDrawingFrames.Size = new Size(526, 50);
            groupBoxDrawingFrames.TabIndex = 3;
            groupBoxDrawingFrames.TabStop = false;
            groupBoxDrawingFrames.Text = "~FileTypeDrawingFrames";
            // 
            // buttonBrowseFrames
            // 
            buttonBrowseFrames.Location = new Point(424, 17);
            buttonBrowseFrames.Name = "buttonBrowseFrames";
            buttonBrowseFrames.Size = new Size(96, 23);
            buttonBrowseFrames.TabIndex = 1;
            buttonBrowseFrames.Text = "~ButtonBrowse";
            buttonBrowseFrames.UseVisualStyleBackColor = true;
            buttonBrowseFrames.Click += new EventHandler(ButtonBrowseFrames_Click);
            // 
            // textBoxDrawingFrames
            // 
            textBoxDrawingFrames.Location = new Point(6, 19);
            textBoxDrawingFrames.Name = "textBoxDrawingFrames";
            textBoxDrawingFrames.Size = new Size(412, 20);
            textBoxDrawingFrames.TabIndex = 0;
            textBoxDrawingFrames.TextChanged += new EventHandler(FolderText_TextChanged);
            // 
            // tabPageLanguage
            // 
            tabPageLanguage.Controls.Add(groupBoxTranslation);
            tabPageLanguage.Controls.Add(comboBoxCatalogueLanguage);
            tabPageLanguage.Controls.Add(comboBoxPartsListLanguage);
            tabPageLanguage.Controls.Add(label1);
            tabPageLanguage.Controls.Add(label3);
            tabPageLanguage.Controls.Add(comboBoxProgramLanguage);
            tabPageLanguage.Controls.Add(labelProductCatalogue);
            tabPageLanguage.Location = new Point(4, 76);
            tabPageLanguage.Name = "tabPageLanguage";
            tabPageLanguage.Padding = new Padding(3);
            tabPageLanguage.Size = new Size(595, 373);
            tabPageLanguage.TabIndex = 2;
            tabPageLanguage.Text = "~TabOptionsLanguage";
            tabPageLanguage.UseVisualStyleBackColor = true;
            // 
            // groupBoxTranslation
            // 
            groupBoxTranslation.Controls.Add(comboBoxTranslationFile);
            groupBoxTranslation.Controls.Add(labelCustomTranslations);
            groupBoxTranslation.Controls.Add(comboBoxCustomTranslation);
            groupBoxTranslation.Location = new Point(6, 74);
            groupBoxTranslation.Name = "groupBoxTranslation";
            groupBoxTranslation.Size = new Size(526, 88);
            groupBoxTranslation.TabIndex = 4;
            groupBoxTranslation.TabStop = false;
            groupBoxTranslation.Text = "~LabelTranslationTable";
            // 
            // comboBoxTranslationFile
            // 
            comboBoxTranslationFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxTranslationFile.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxTranslationFile.FormattingEnabled = true;
            comboBoxTranslationFile.Location = new Point(6, 19);
            comboBoxTranslationFile.Name = "comboBoxTranslationFile";
            comboBoxTranslationFile.Size = new Size(440, 21);
            comboBoxTranslationFile.TabIndex = 0;
            comboBoxTranslationFile.SelectedIndexChanged += new EventHandler(ComboBoxTranslationFile_SelectedIndexChanged);
            // 
            // labelCustomTranslations
            // 
            labelCustomTranslations.AutoSize = true;
            labelCustomTranslations.Location = new Point(6, 55);
            labelCustomTranslations.Name = "labelCustomTranslations";
            labelCustomTranslations.Size = new Size(132, 13);
            labelCustomTranslations.TabIndex = 1;
            labelCustomTranslations.Text = "~LabelCustomTranslations";
            // 
            // comboBoxCustomTranslation
            // 
            comboBoxCustomTranslation.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxCustomTranslation.FormattingEnabled = true;
            comboBoxCustomTranslation.Location = new Point(146, 52);
            comboBoxCustomTranslation.Name = "comboBoxCustomTranslation";
            comboBoxCustomTranslation.Size = new Size(300, 21);
            comboBoxCustomTranslation.TabIndex = 2;
            // 
            // comboBoxCatalogueLanguage
            // 
            comboBoxCatalogueLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxCatalogueLanguage.FormattingEnabled = true;
            comboBoxCatalogueLanguage.Location = new Point(152, 47);
            comboBoxCatalogueLanguage.Name = "comboBoxCatalogueLanguage";
            comboBoxCatalogueLanguage.Size = new Size(300, 21);
            comboBoxCatalogueLanguage.TabIndex = 3;
            // 
            // tabPageDesignation
            // 
            tabPageDesignation.Controls.Add(checkBoxConsiderAllProjectFiles);
            tabPageDesignation.Controls.Add(groupBoxDesignation);
            tabPageDesignation.Controls.Add(checkBoxEnumerate);
            tabPageDesignation.Location = new Point(4, 76);
            tabPageDesignation.Name = "tabPageDesignation";
            tabPageDesignation.Padding = new Padding(3);
            tabPageDesignation.Size = new Size(595, 373);
            tabPageDesignation.TabIndex = 7;
            tabPageDesignation.Text = "~TabPageDesignation";
            tabPageDesignation.UseVisualStyleBackColor = true;
            // 
            // checkBoxConsiderAllProjectFiles
            // 
            checkBoxConsiderAllProjectFiles.AutoSize = true;
            checkBoxConsiderAllProjectFiles.Location = new Point(41, 269);
            checkBoxConsiderAllProjectFiles.Name = "checkBoxConsiderAllProjectFiles";
            checkBoxConsiderAllProjectFiles.Size = new Size(170, 17);
            checkBoxConsiderAllProjectFiles.TabIndex = 10;
            checkBoxConsiderAllProjectFiles.Text = "~OptionConsiderAllProjectFiles";
            checkBoxConsiderAllProjectFiles.UseVisualStyleBackColor = true;
            // 
            // groupBoxDesignation
            // 
            groupBoxDesignation.Controls.Add(DesignationFormatControl);
            groupBoxDesignation.Location = new Point(6, 6);
            groupBoxDesignation.Name = "groupBoxDesignation";
            groupBoxDesignation.Size = new Size(526, 233);
            groupBoxDesignation.TabIndex = 9;
            groupBoxDesignation.TabStop = false;
            groupBoxDesignation.Text = "~LabelDefaultSettings";
            // 
            // DesignationFormatControl
            // 
            DesignationFormatControl.ElectricAutomatic = false;
            DesignationFormatControl.FluidicsAutomatic = false;
            DesignationFormatControl.FreeInputAutomatic = false;
            DesignationFormatControl.UserDefinedAutomatic = false;
            DesignationFormatControl.Location = new Point(6, 15);
            DesignationFormatControl.Margin = new Padding(0);
            DesignationFormatControl.Name = "DesignationFormatControl";
            DesignationFormatControl.Size = new Size(327, 215);
            DesignationFormatControl.TabIndex = 0;
            // 
            // checkBoxEnumerate
            // 
            checkBoxEnumerate.AutoSize = true;
            checkBoxEnumerate.Location = new Point(25, 246);
            checkBoxEnumerate.Name = "checkBoxEnumerate";
            checkBoxEnumerate.Size = new Size(177, 17);
            checkBoxEnumerate.TabIndex = 8;
            checkBoxEnumerate.Text = "~OptionEnumerateAutomatically";
            checkBoxEnumerate.UseVisualStyleBackColor = true;
            checkBoxEnumerate.CheckedChanged += new EventHandler(CheckBoxEnumerate_CheckedChanged);
            // 
            // tabPageReferences
            // 
            tabPageReferences.Controls.Add(groupBoxReferences);
            tabPageReferences.Location = new Point(4, 76);
            tabPageReferences.Name = "tabPageReferences";
            tabPageReferences.Padding = new Padding(3);
            tabPageReferences.Size = new Size(595, 373);
            tabPageReferences.TabIndex = 10;
            tabPageReferences.Text = "~TabPageReferences";
            tabPageReferences.UseVisualStyleBackColor = true;
            // 
            // groupBoxReferences
            // 
            groupBoxReferences.Controls.Add(referenceFormatControl);
            groupBoxReferences.Location = new Point(6, 6);
            groupBoxReferences.Name = "groupBoxReferences";
            groupBoxReferences.Size = new Size(526, 271);
            groupBoxReferences.TabIndex = 1;
            groupBoxReferences.TabStop = false;
            groupBoxReferences.Text = "~LabelDefaultSettings";
            // 
            // referenceFormatControl
            // 
            referenceFormatControl.Location = new Point(6, 19);
            referenceFormatControl.Name = "referenceFormatControl";
            referenceFormatControl.Size = new Size(331, 246);
            referenceFormatControl.TabIndex = 0;
            // 
            // tabPageConnections
            // 
            tabPageConnections.Controls.Add(groupBoxConnectAutomatically);
            tabPageConnections.Controls.Add(checkBoxSameTypeOnly);
            tabPageConnections.Location = new Point(4, 76);
            tabPageConnections.Name = "tabPageConnections";
            tabPageConnections.Padding = new Padding(3);
            tabPageConnections.Size = new Size(595, 373);
            tabPageConnections.TabIndex = 11;
            tabPageConnections.Text = "~TabPageConnections";
            tabPageConnections.UseVisualStyleBackColor = true;
            // 
            // groupBoxConnectAutomatically
            // 
            groupBoxConnectAutomatically.Controls.Add(groupBoxGrafcetConnector);
            groupBoxConnectAutomatically.Controls.Add(groupBoxDigitalConnector);
            groupBoxConnectAutomatically.Controls.Add(groupBoxHydraulicConnector);
            groupBoxConnectAutomatically.Controls.Add(groupBoxElectricConnector);
            groupBoxConnectAutomatically.Controls.Add(groupBoxPneumaticConnector);
            groupBoxConnectAutomatically.Location = new Point(6, 43);
            groupBoxConnectAutomatically.Name = "groupBoxConnectAutomatically";
            groupBoxConnectAutomatically.Size = new Size(526, 235);
            groupBoxConnectAutomatically.TabIndex = 1;
            groupBoxConnectAutomatically.TabStop = false;
            groupBoxConnectAutomatically.Text = "~LabelConnectAutomatically";
            // 
            // groupBoxGrafcetConnector
            // 
            groupBoxGrafcetConnector.Controls.Add(checkBoxGrafcetHorizontal);
            groupBoxGrafcetConnector.Controls.Add(checkBoxGrafcetVertical);
            groupBoxGrafcetConnector.Location = new Point(6, 163);
            groupBoxGrafcetConnector.Name = "groupBoxGrafcetConnector";
            groupBoxGrafcetConnector.Size = new Size(254, 66);
            groupBoxGrafcetConnector.TabIndex = 4;
            groupBoxGrafcetConnector.TabStop = false;
            groupBoxGrafcetConnector.Text = "~OptionGrafcetConnector";
            // 
            // checkBoxGrafcetHorizontal
            // 
            checkBoxGrafcetHorizontal.AutoSize = true;
            checkBoxGrafcetHorizontal.Location = new Point(6, 19);
            checkBoxGrafcetHorizontal.Name = "checkBoxGrafcetHorizontal";
            checkBoxGrafcetHorizontal.Size = new Size(126, 17);
            checkBoxGrafcetHorizontal.TabIndex = 0;
            checkBoxGrafcetHorizontal.Text = "~HorizontalAlignment";
            checkBoxGrafcetHorizontal.UseVisualStyleBackColor = true;
            // 
            // checkBoxGrafcetVertical
            // 
            checkBoxGrafcetVertical.AutoSize = true;
            checkBoxGrafcetVertical.Location = new Point(6, 42);
            checkBoxGrafcetVertical.Name = "checkBoxGrafcetVertical";
            checkBoxGrafcetVertical.Size = new Size(114, 17);
            checkBoxGrafcetVertical.TabIndex = 1;
            checkBoxGrafcetVertical.Text = "~VerticalAlignment";
            checkBoxGrafcetVertical.UseVisualStyleBackColor = true;
            // 
            // groupBoxDigitalConnector
            // 
            groupBoxDigitalConnector.Controls.Add(checkBoxDigitalHorizontal);
            groupBoxDigitalConnector.Controls.Add(checkBoxDigitalVertical);
            groupBoxDigitalConnector.Location = new Point(266, 91);
            groupBoxDigitalConnector.Name = "groupBoxDigitalConnector";
            groupBoxDigitalConnector.Size = new Size(254, 66);
            groupBoxDigitalConnector.TabIndex = 3;
            groupBoxDigitalConnector.TabStop = false;
            groupBoxDigitalConnector.Text = "~OptionDigitalConnector";
            // 
            // checkBoxDigitalHorizontal
            // 
            checkBoxDigitalHorizontal.AutoSize = true;
            checkBoxDigitalHorizontal.Location = new Point(6, 19);
            checkBoxDigitalHorizontal.Name = "checkBoxDigitalHorizontal";
            checkBoxDigitalHorizontal.Size = new Size(126, 17);
            checkBoxDigitalHorizontal.TabIndex = 0;
            checkBoxDigitalHorizontal.Text = "~HorizontalAlignment";
            checkBoxDigitalHorizontal.UseVisualStyleBackColor = true;
            // 
            // checkBoxDigitalVertical
            // 
            checkBoxDigitalVertical.AutoSize = true;
            checkBoxDigitalVertical.Location = new Point(6, 42);
            checkBoxDigitalVertical.Name = "checkBoxDigitalVertical";
            checkBoxDigitalVertical.Size = new Size(114, 17);
            checkBoxDigitalVertical.TabIndex = 1;
            checkBoxDigitalVertical.Text = "~VerticalAlignment";
            checkBoxDigitalVertical.UseVisualStyleBackColor = true;
            // 
            // groupBoxHydraulicConnector
            // 
            groupBoxHydraulicConnector.Controls.Add(checkBoxHydraulicHorizontal);
            groupBoxHydraulicConnector.Controls.Add(checkBoxHydraulicVertical);
            groupBoxHydraulicConnector.Location = new Point(266, 19);
            groupBoxHydraulicConnector.Name = "groupBoxHydraulicConnector";
            groupBoxHydraulicConnector.Size = new Size(254, 66);
            groupBoxHydraulicConnector.TabIndex = 2;
            groupBoxHydraulicConnector.TabStop = false;
            groupBoxHydraulicConnector.Text = "~OptionHydraulicConnector";
            // 
            // checkBoxHydraulicHorizontal
            // 
            checkBoxHydraulicHorizontal.AutoSize = true;
            checkBoxHydraulicHorizontal.Location = new Point(6, 19);
            checkBoxHydraulicHorizontal.Name = "checkBoxHydraulicHorizontal";
            checkBoxHydraulicHorizontal.Size = new Size(126, 17);
            checkBoxHydraulicHorizontal.TabIndex = 0;
            checkBoxHydraulicHorizontal.Text = "~HorizontalAlignment";
            checkBoxHydraulicHorizontal.UseVisualStyleBackColor = true;
            // 
            // checkBoxHydraulicVertical
            // 
            checkBoxHydraulicVertical.AutoSize = true;
            checkBoxHydraulicVertical.Location = new Point(6, 42);
            checkBoxHydraulicVertical.Name = "checkBoxHydraulicVertical";
            checkBoxHydraulicVertical.Size = new Size(114, 17);
            checkBoxHydraulicVertical.TabIndex = 1;
            checkBoxHydraulicVertical.Text = "~VerticalAlignment";
            checkBoxHydraulicVertical.UseVisualStyleBackColor = true;
            // 
            // groupBoxElectricConnector
            // 
            groupBoxElectricConnector.Controls.Add(checkBoxElectricHorizontal);
            groupBoxElectricConnector.Controls.Add(checkBoxElectricVertical);
            groupBoxElectricConnector.Location = new Point(6, 91);
            groupBoxElectricConnector.Name = "groupBoxElectricConnector";
            groupBoxElectricConnector.Size = new Size(254, 66);
            groupBoxElectricConnector.TabIndex = 1;
            groupBoxElectricConnector.TabStop = false;
            groupBoxElectricConnector.Text = "~OptionElectricConnector";
            // 
            // checkBoxElectricHorizontal
            // 
            checkBoxElectricHorizontal.AutoSize = true;
            checkBoxElectricHorizontal.Location = new Point(6, 19);
            checkBoxElectricHorizontal.Name = "checkBoxElectricHorizontal";
            checkBoxElectricHorizontal.Size = new Size(126, 17);
            checkBoxElectricHorizontal.TabIndex = 0;
            checkBoxElectricHorizontal.Text = "~HorizontalAlignment";
            checkBoxElectricHorizontal.UseVisualStyleBackColor = true;
            // 
            // checkBoxElectricVertical
            // 
            checkBoxElectricVertical.AutoSize = true;
            checkBoxElectricVertical.Location = new Point(6, 42);
            checkBoxElectricVertical.Name = "checkBoxElectricVertical";
            checkBoxElectricVertical.Size = new Size(114, 17);
            checkBoxElectricVertical.TabIndex = 1;
            checkBoxElectricVertical.Text = "~VerticalAlignment";
            checkBoxElectricVertical.UseVisualStyleBackColor = true;
            // 
            // groupBoxPneumaticConnector
            // 
            groupBoxPneumaticConnector.Controls.Add(checkBoxPneumaticHorizontal);
            groupBoxPneumaticConnector.Controls.Add(checkBoxPneumaticVertical);
            groupBoxPneumaticConnector.Location = new Point(6, 19);
            groupBoxPneumaticConnector.Name = "groupBoxPneumaticConnector";
            groupBoxPneumaticConnector.Size = new Size(254, 66);
            groupBoxPneumaticConnector.TabIndex = 0;
            groupBoxPneumaticConnector.TabStop = false;
            groupBoxPneumaticConnector.Text = "~OptionPneumaticConnector";
            // 
            // checkBoxPneumaticHorizontal
            // 
            checkBoxPneumaticHorizontal.AutoSize = true;
            checkBoxPneumaticHorizontal.Location = new Point(6, 19);
            checkBoxPneumaticHorizontal.Name = "checkBoxPneumaticHorizontal";
            checkBoxPneumaticHorizontal.Size = new Size(126, 17);
            checkBoxPneumaticHorizontal.TabIndex = 0;
            checkBoxPneumaticHorizontal.Text = "~HorizontalAlignment";
            checkBoxPneumaticHorizontal.UseVisualStyleBackColor = true;
            // 
            // checkBoxPneumaticVertical
            // 
            checkBoxPneumaticVertical.AutoSize = true;
            checkBoxPneumaticVertical.Location = new Point(6, 42);
            checkBoxPneumaticVertical.Name = "checkBoxPneumaticVertical";
            checkBoxPneumaticVertical.Size = new Size(114, 17);
            checkBoxPneumaticVertical.TabIndex = 1;
            checkBoxPneumaticVertical.Text = "~VerticalAlignment";
            checkBoxPneumaticVertical.UseVisualStyleBackColor = true;
            // 
            // checkBoxSameTypeOnly
            // 
            checkBoxSameTypeOnly.AutoSize = true;
            checkBoxSameTypeOnly.Location = new Point(18, 16);
            checkBoxSameTypeOnly.Name = "checkBoxSameTypeOnly";
            checkBoxSameTypeOnly.Size = new Size(242, 17);
            checkBoxSameTypeOnly.TabIndex = 0;
            checkBoxSameTypeOnly.Text = "~OptionAllowConnectionsWithSameTypeOnly";
            checkBoxSameTypeOnly.UseVisualStyleBackColor = true;
            // 
            // tabPageTextSizes
            // 
            tabPageTextSizes.Controls.Add(groupBoxTextSizes);
            tabPageTextSizes.Location = new Point(4, 76);
            tabPageTextSizes.Name = "tabPageTextSizes";
            tabPageTextSizes.Padding = new Padding(3);
            tabPageTextSizes.Size = new Size(595, 373);
            tabPageTextSizes.TabIndex = 12;
            tabPageTextSizes.Text = "~TabTextSizes";
            tabPageTextSizes.UseVisualStyleBackColor = true;
            // 
            // groupBoxTextSizes
            // 
            groupBoxTextSizes.Controls.Add(groupBoxLabelAndAttribute);
            groupBoxTextSizes.Controls.Add(buttonResetTextSizes);
            groupBoxTextSizes.Controls.Add(groupBoxListAndTable);
            groupBoxTextSizes.Location = new Point(6, 6);
            groupBoxTextSizes.Name = "groupBoxTextSizes";
            groupBoxTextSizes.Size = new Size(526, 280);
            groupBoxTextSizes.TabIndex = 0;
            groupBoxTextSizes.TabStop = false;
            groupBoxTextSizes.Text = "~LabelDefaultSettings";
            // 
            // groupBoxLabelAndAttribute
            // 
            groupBoxLabelAndAttribute.Controls.Add(numericDimension);
            groupBoxLabelAndAttribute.Controls.Add(labelComponentIdentification);
            groupBoxLabelAndAttribute.Controls.Add(labelConnectorDescription);
            groupBoxLabelAndAttribute.Controls.Add(numericLineIdentification);
            groupBoxLabelAndAttribute.Controls.Add(numericComponentIdentification);
            groupBoxLabelAndAttribute.Controls.Add(labelAttributeValue);
            groupBoxLabelAndAttribute.Controls.Add(numericTextObject);
            groupBoxLabelAndAttribute.Controls.Add(numericConnectorDescription);
            groupBoxLabelAndAttribute.Controls.Add(numericCrossReference);
            groupBoxLabelAndAttribute.Controls.Add(numericTerminalStrip);
            groupBoxLabelAndAttribute.Controls.Add(labelDimension);
            groupBoxLabelAndAttribute.Controls.Add(labelCrossReference);
            groupBoxLabelAndAttribute.Controls.Add(labelTextObject);
            groupBoxLabelAndAttribute.Controls.Add(numericAttributeValue);
            groupBoxLabelAndAttribute.Controls.Add(labelTerminalStrip);
            groupBoxLabelAndAttribute.Controls.Add(labelLineIdentification);
            groupBoxLabelAndAttribute.Location = new Point(6, 19);
            groupBoxLabelAndAttribute.Name = "groupBoxLabelAndAttribute";
            groupBoxLabelAndAttribute.Padding = new Padding(6);
            groupBoxLabelAndAttribute.Size = new Size(254, 231);
            groupBoxLabelAndAttribute.TabIndex = 0;
            groupBoxLabelAndAttribute.TabStop = false;
            groupBoxLabelAndAttribute.Text = "~TitleLabelAndAttribute";
            // 
            // numericDimension
            // 
            numericDimension.Location = new Point(192, 199);
            numericDimension.Maximum = new decimal(48);
            numericDimension.Minimum = new decimal(4);
            numericDimension.Name = "numericDimension";
            numericDimension.Size = new Size(53, 20);
            numericDimension.TabIndex = 15;
            numericDimension.Value = new decimal(8);
            // 
            // labelComponentIdentification
            // 
            labelComponentIdentification.AutoSize = true;
            labelComponentIdentification.Location = new Point(9, 19);
            labelComponentIdentification.Name = "labelComponentIdentification";
            labelComponentIdentification.Size = new Size(154, 13);
            labelComponentIdentification.TabIndex = 0;
            labelComponentIdentification.Text = "~LabelComponentIdentification";
            // 
            // labelConnectorDescription
            // 
            labelConnectorDescription.AutoSize = true;
            labelConnectorDescription.Location = new Point(9, 71);
            labelConnectorDescription.Name = "labelConnectorDescription";
            labelConnectorDescription.Size = new Size(142, 13);
            labelConnectorDescription.TabIndex = 4;
            labelConnectorDescription.Text = "~LabelConnectorDescription";
            // 
            // numericLineIdentification
            // 
            numericLineIdentification.Location = new Point(192, 43);
            numericLineIdentification.Maximum = new decimal(48);
            numericLineIdentification.Minimum = new decimal(4);
            numericLineIdentification.Name = "numericLineIdentification";
            numericLineIdentification.Size = new Size(53, 20);
            numericLineIdentification.TabIndex = 3;
            numericLineIdentification.Value = new decimal(8);
            // 
            // numericComponentIdentification
            // 
            numericComponentIdentification.Location = new Point(192, 17);
            numericComponentIdentification.Maximum = new decimal(48);
            numericComponentIdentification.Minimum = new decimal(4);
            numericComponentIdentification.Name = "numericComponentIdentification";
            numericComponentIdentification.Size = new Size(53, 20);
            numericComponentIdentification.TabIndex = 1;
            numericComponentIdentification.Value = new decimal(10);
            // 
            // labelAttributeValue
            // 
            labelAttributeValue.AutoSize = true;
            labelAttributeValue.Location = new Point(9, 123);
            labelAttributeValue.Name = "labelAttributeValue";
            labelAttributeValue.Size = new Size(106, 13);
            labelAttributeValue.TabIndex = 8;
            labelAttributeValue.Text = "~LabelAttributeValue";
            // 
            // numericTextObject
            // 
            numericTextObject.Location = new Point(192, 147);
            numericTextObject.Maximum = new decimal(48);
            numericTextObject.Minimum = new decimal(4);
            numericTextObject.Name = "numericTextObject";
            numericTextObject.Size = new Size(53, 20);
            numericTextObject.TabIndex = 11;
            numericTextObject.Value = new decimal(10);
            // 
            // numericConnectorDescription
            // 
            numericConnectorDescription.Location = new Point(192, 69);
            numericConnectorDescription.Maximum = new decimal(48);
            numericConnectorDescription.Minimum = new decimal(4);
            numericConnectorDescription.Name = "numericConnectorDescription";
            numericConnectorDescription.Size = new Size(53, 20);
            numericConnectorDescription.TabIndex = 5;
            numericConnectorDescription.Value = new decimal(10);
            // 
            // numericCrossReference
            // 
            numericCrossReference.Location = new Point(192, 173);
            numericCrossReference.Maximum = new decimal(48);
            numericCrossReference.Minimum = new decimal(4);
            numericCrossReference.Name = "numericCrossReference";
            numericCrossReference.Size = new Size(53, 20);
            numericCrossReference.TabIndex = 13;
            numericCrossReference.Value = new decimal(8);
            // 
            // numericTerminalStrip
            // 
            numericTerminalStrip.Location = new Point(192, 95);
            numericTerminalStrip.Maximum = new decimal(48);
            numericTerminalStrip.Minimum = new decimal(4);
            numericTerminalStrip.Name = "numericTerminalStrip";
            numericTerminalStrip.Size = new Size(53, 20);
            numericTerminalStrip.TabIndex = 7;
            numericTerminalStrip.Value = new decimal(10);
            // 
            // labelDimension
            // 
            labelDimension.AutoSize = true;
            labelDimension.Location = new Point(9, 201);
            labelDimension.Name = "labelDimension";
            labelDimension.Size = new Size(83, 13);
            labelDimension.TabIndex = 14;
            labelDimension.Text = "~TitleDimension";
            // 
            // labelCrossReference
            // 
            labelCrossReference.AutoSize = true;
            labelCrossReference.Location = new Point(9, 175);
            labelCrossReference.Name = "labelCrossReference";
            labelCrossReference.Size = new Size(110, 13);
            labelCrossReference.TabIndex = 12;
            labelCrossReference.Text = "~TitleCrossReference";
            // 
            // labelTextObject
            // 
            labelTextObject.AutoSize = true;
            labelTextObject.Location = new Point(9, 149);
            labelTextObject.Name = "labelTextObject";
            labelTextObject.Size = new Size(92, 13);
            labelTextObject.TabIndex = 10;
            labelTextObject.Text = "~LabelTextObject";
            // 
            // numericAttributeValue
            // 
            numericAttributeValue.Location = new Point(192, 121);
            numericAttributeValue.Maximum = new decimal(48);
            numericAttributeValue.Minimum = new decimal(4);
            numericAttributeValue.Name = "numericAttributeValue";
            numericAttributeValue.Size = new Size(53, 20);
            numericAttributeValue.TabIndex = 9;
            numericAttributeValue.Value = new decimal(10);
            // 
            // labelTerminalStrip
            // 
            labelTerminalStrip.AutoSize = true;
            labelTerminalStrip.Location = new Point(9, 97);
            labelTerminalStrip.Name = "labelTerminalStrip";
            labelTerminalStrip.Size = new Size(161, 13);
            labelTerminalStrip.TabIndex = 6;
            labelTerminalStrip.Text = "~LabelTerminalStripIdentification";
            // 
            // labelLineIdentification
            // 
            labelLineIdentification.AutoSize = true;
            labelLineIdentification.Location = new Point(9, 45);
            labelLineIdentification.Name = "labelLineIdentification";
            labelLineIdentification.Size = new Size(120, 13);
            labelLineIdentification.TabIndex = 2;
            labelLineIdentification.Text = "~LabelLineIdentification";
            // 
            // buttonResetTextSizes
            // 
            buttonResetTextSizes.Location = new Point(424, 251);
            buttonResetTextSizes.Name = "buttonResetTextSizes";
            buttonResetTextSizes.Size = new Size(96, 23);
            buttonResetTextSizes.TabIndex = 2;
            buttonResetTextSizes.Text = "~ButtonReset";
            buttonResetTextSizes.UseVisualStyleBackColor = true;
            buttonResetTextSizes.Click += new EventHandler(ButtonResetTextSizes_Click);
            // 
            // groupBoxListAndTable
            // 
            groupBoxListAndTable.Controls.Add(numericCableList);
            groupBoxListAndTable.Controls.Add(labelTerminalDiagram);
            groupBoxListAndTable.Controls.Add(numericContactImage);
            groupBoxListAndTable.Controls.Add(labelPartsListSize);
            groupBoxListAndTable.Controls.Add(numericPartsList);
            groupBoxListAndTable.Controls.Add(labelCableMap);
            groupBoxListAndTable.Controls.Add(numericCableMap);
            groupBoxListAndTable.Controls.Add(labelCableList);
            groupBoxListAndTable.Controls.Add(numericTerminalDiagram);
            groupBoxListAndTable.Controls.Add(labelContactImage);
            groupBoxListAndTable.Location = new Point(266, 19);
            groupBoxListAndTable.Name = "groupBoxListAndTable";
            groupBoxListAndTable.Padding = new Padding(6);
            groupBoxListAndTable.Size = new Size(254, 152);
            groupBoxListAndTable.TabIndex = 1;
            groupBoxListAndTable.TabStop = false;
            groupBoxListAndTable.Text = "~TitleListAndTable";
            // 
            // numericCableList
            // 
            numericCableList.Location = new Point(192, 95);
            numericCableList.Maximum = new decimal(48);
            numericCableList.Minimum = new decimal(4);
            numericCableList.Name = "numericCableList";
            numericCableList.Size = new Size(53, 20);
            numericCableList.TabIndex = 7;
            numericCableList.Value = new decimal(10);
            // 
            // labelTerminalDiagram
            // 
            labelTerminalDiagram.AutoSize = true;
            labelTerminalDiagram.Location = new Point(9, 45);
            labelTerminalDiagram.Name = "labelTerminalDiagram";
            labelTerminalDiagram.Size = new Size(219, 13);
            labelTerminalDiagram.TabIndex = 2;
            labelTerminalDiagram.Text = "~MenuItemDrawTerminalAssignmentDiagram";
            // 
            // numericContactImage
            // 
            numericContactImage.Location = new Point(192, 121);
            numericContactImage.Maximum = new decimal(48);
            numericContactImage.Minimum = new decimal(4);
            numericContactImage.Name = "numericContactImage";
            numericContactImage.Size = new Size(53, 20);
            numericContactImage.TabIndex = 9;
            numericContactImage.Value = new decimal(10);
            // 
            // labelPartsListSize
            // 
            labelPartsListSize.AutoSize = true;
            labelPartsListSize.Location = new Point(9, 19);
            labelPartsListSize.Name = "labelPartsListSize";
            labelPartsListSize.Size = new Size(126, 13);
            labelPartsListSize.TabIndex = 0;
            labelPartsListSize.Text = "~MenuItemDrawPartsList";
            // 
            // numericPartsList
            // 
            numericPartsList.Location = new Point(192, 17);
            numericPartsList.Maximum = new decimal(48);
            numericPartsList.Minimum = new decimal(4);
            numericPartsList.Name = "numericPartsList";
            numericPartsList.Size = new Size(53, 20);
            numericPartsList.TabIndex = 1;
            numericPartsList.Value = new decimal(10);
            // 
            // labelCableMap
            // 
            labelCableMap.AutoSize = true;
            labelCableMap.Location = new Point(9, 71);
            labelCableMap.Name = "labelCableMap";
            labelCableMap.Size = new Size(169, 13);
            labelCableMap.TabIndex = 4;
            labelCableMap.Text = "~MenuItemDrawElectricCableMap";
            // 
            // numericCableMap
            // 
            numericCableMap.Location = new Point(192, 69);
            numericCableMap.Maximum = new decimal(48);
            numericCableMap.Minimum = new decimal(4);
            numericCableMap.Name = "numericCableMap";
            numericCableMap.Size = new Size(53, 20);
            numericCableMap.TabIndex = 5;
            numericCableMap.Value = new decimal(10);
            // 
            // labelCableList
            // 
            labelCableList.AutoSize = true;
            labelCableList.Location = new Point(9, 97);
            labelCableList.Name = "labelCableList";
            labelCableList.Size = new Size(164, 13);
            labelCableList.TabIndex = 6;
            labelCableList.Text = "~MenuItemDrawElectricCableList";
            // 
            // numericTerminalDiagram
            // 
            numericTerminalDiagram.Location = new Point(192, 43);
            numericTerminalDiagram.Maximum = new decimal(48);
            numericTerminalDiagram.Minimum = new decimal(4);
            numericTerminalDiagram.Name = "numericTerminalDiagram";
            numericTerminalDiagram.Size = new Size(53, 20);
            numericTerminalDiagram.TabIndex = 3;
            numericTerminalDiagram.Value = new decimal(10);
            // 
            // labelContactImage
            // 
            labelContactImage.AutoSize = true;
            labelContactImage.Location = new Point(9, 123);
            labelContactImage.Name = "labelContactImage";
            labelContactImage.Size = new Size(106, 13);
            labelContactImage.TabIndex = 8;
            labelContactImage.Text = "~LabelContactImage";
            // 
            // tabPageDimension
            // 
            tabPageDimension.Controls.Add(groupBoxDimension);
            tabPageDimension.Location = new Point(4, 76);
            tabPageDimension.Name = "tabPageDimension";
            tabPageDimension.Padding = new Padding(3);
            tabPageDimension.Size = new Size(595, 373);
            tabPageDimension.TabIndex = 4;
            tabPageDimension.Text = "~TabPageDimension";
            tabPageDimension.UseVisualStyleBackColor = true;
            // 
            // groupBoxDimension
            // 
            groupBoxDimension.Controls.Add(comboBoxDimensionLayer);
            groupBoxDimension.Controls.Add(labelDimensionLayer);
            groupBoxDimension.Controls.Add(textBoxDimensionFontSize);
            groupBoxDimension.Controls.Add(labelDimensionFontSize);
            groupBoxDimension.Controls.Add(comboBoxDimensionUnit);
            groupBoxDimension.Controls.Add(checkBoxDisplayUnit);
            groupBoxDimension.Controls.Add(labelUnit);
            groupBoxDimension.Controls.Add(textBoxScaleFactor);
            groupBoxDimension.Controls.Add(checkBoxAutoDimensioning);
            groupBoxDimension.Controls.Add(labelScaleFactor);
            groupBoxDimension.Controls.Add(numericDecimals);
            groupBoxDimension.Controls.Add(labelDecimals);
            groupBoxDimension.Location = new Point(6, 6);
            groupBoxDimension.Name = "groupBoxDimension";
            groupBoxDimension.Size = new Size(526, 185);
            groupBoxDimension.TabIndex = 0;
            groupBoxDimension.TabStop = false;
            groupBoxDimension.Text = "~LabelDefaultSettings";
            // 
            // comboBoxDimensionLayer
            // 
            comboBoxDimensionLayer.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxDimensionLayer.FormattingEnabled = true;
            comboBoxDimensionLayer.Location = new Point(113, 19);
            comboBoxDimensionLayer.Name = "comboBoxDimensionLayer";
            comboBoxDimensionLayer.Size = new Size(249, 21);
            comboBoxDimensionLayer.TabIndex = 1;
            // 
            // labelDimensionLayer
            // 
            labelDimensionLayer.AutoSize = true;
            labelDimensionLayer.Location = new Point(6, 22);
            labelDimensionLayer.Name = "labelDimensionLayer";
            labelDimensionLayer.Size = new Size(66, 13);
            labelDimensionLayer.TabIndex = 0;
            labelDimensionLayer.Text = "~LabelLayer";
            // 
            // textBoxDimensionFontSize
            // 
            textBoxDimensionFontSize.Location = new Point(113, 148);
            textBoxDimensionFontSize.Name = "textBoxDimensionFontSize";
            textBoxDimensionFontSize.Size = new Size(51, 20);
            textBoxDimensionFontSize.TabIndex = 11;
            textBoxDimensionFontSize.Visible = false;
            // 
            // labelDimensionFontSize
            // 
            labelDimensionFontSize.AutoSize = true;
            labelDimensionFontSize.Location = new Point(6, 151);
            labelDimensionFontSize.Name = "labelDimensionFontSize";
            labelDimensionFontSize.Size = new Size(81, 13);
            labelDimensionFontSize.TabIndex = 10;
            labelDimensionFontSize.Text = "~LabelFontSize";
            labelDimensionFontSize.Visible = false;
            // 
            // comboBoxDimensionUnit
            // 
            comboBoxDimensionUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxDimensionUnit.FormattingEnabled = true;
            comboBoxDimensionUnit.Items.AddRange(new object[] { "mm", "cm", "in" });
            comboBoxDimensionUnit.Location = new Point(113, 69);
            comboBoxDimensionUnit.Name = "comboBoxDimensionUnit";
            comboBoxDimensionUnit.Size = new Size(100, 21);
            comboBoxDimensionUnit.TabIndex = 4;
            // 
            // checkBoxDisplayUnit
            // 
            checkBoxDisplayUnit.AutoSize = true;
            checkBoxDisplayUnit.Location = new Point(240, 71);
            checkBoxDisplayUnit.Name = "checkBoxDisplayUnit";
            checkBoxDisplayUnit.Size = new Size(117, 17);
            checkBoxDisplayUnit.TabIndex = 5;
            checkBoxDisplayUnit.Text = "~OptionDisplayUnit";
            checkBoxDisplayUnit.UseVisualStyleBackColor = true;
            // 
            // labelUnit
            // 
            labelUnit.AutoSize = true;
            labelUnit.Location = new Point(6, 72);
            labelUnit.Name = "labelUnit";
            labelUnit.Size = new Size(59, 13);
            labelUnit.TabIndex = 3;
            labelUnit.Text = "~LabelUnit";
            // 
            // textBoxScaleFactor
            // 
            textBoxScaleFactor.Location = new Point(113, 122);
            textBoxScaleFactor.Name = "textBoxScaleFactor";
            textBoxScaleFactor.Size = new Size(132, 20);
            textBoxScaleFactor.TabIndex = 9;
            // 
            // checkBoxAutoDimensioning
            // 
            checkBoxAutoDimensioning.AutoSize = true;
            checkBoxAutoDimensioning.Location = new Point(9, 46);
            checkBoxAutoDimensioning.Name = "checkBoxAutoDimensioning";
            checkBoxAutoDimensioning.Size = new Size(149, 17);
            checkBoxAutoDimensioning.TabIndex = 2;
            checkBoxAutoDimensioning.Text = "~OptionAutoDimensioning";
            checkBoxAutoDimensioning.UseVisualStyleBackColor = true;
            // 
            // labelScaleFactor
            // 
            labelScaleFactor.AutoSize = true;
            labelScaleFactor.Location = new Point(6, 125);
            labelScaleFactor.Name = "labelScaleFactor";
            labelScaleFactor.Size = new Size(97, 13);
            labelScaleFactor.TabIndex = 8;
            labelScaleFactor.Text = "~LabelScaleFactor";
            // 
            // numericDecimals
            // 
            numericDecimals.Location = new Point(113, 96);
            numericDecimals.Maximum = new decimal(10);
            numericDecimals.Name = "numericDecimals";
            numericDecimals.Size = new Size(64, 20);
            numericDecimals.TabIndex = 7;
            // 
            // labelDecimals
            // 
            labelDecimals.AutoSize = true;
            labelDecimals.Location = new Point(6, 98);
            labelDecimals.Name = "labelDecimals";
            labelDecimals.Size = new Size(131, 13);
            labelDecimals.TabIndex = 6;
            labelDecimals.Text = "~LabelNumberOfDecimals";
            // 
            // tabPageWarnings
            // 
            tabPageWarnings.Controls.Add(checkBoxBackgroundCheck);
            tabPageWarnings.Controls.Add(groupBoxWarnings);
            tabPageWarnings.Location = new Point(4, 76);
            tabPageWarnings.Name = "tabPageWarnings";
            tabPageWarnings.Padding = new Padding(3);
            tabPageWarnings.Size = new Size(595, 373);
            tabPageWarnings.TabIndex = 8;
            tabPageWarnings.Text = "~TabPageDrawingWarnings";
            tabPageWarnings.UseVisualStyleBackColor = true;
            // 
            // checkBoxBackgroundCheck
            // 
            checkBoxBackgroundCheck.AutoSize = true;
            checkBoxBackgroundCheck.Location = new Point(18, 268);
            checkBoxBackgroundCheck.Name = "checkBoxBackgroundCheck";
            checkBoxBackgroundCheck.Size = new Size(186, 17);
            checkBoxBackgroundCheck.TabIndex = 1;
            checkBoxBackgroundCheck.Text = "~OptionEnableBackgroundCheck";
            checkBoxBackgroundCheck.UseVisualStyleBackColor = true;
            // 
            // groupBoxWarnings
            // 
            groupBoxWarnings.Controls.Add(checkedListBoxWarnings);
            groupBoxWarnings.Location = new Point(6, 6);
            groupBoxWarnings.Name = "groupBoxWarnings";
            groupBoxWarnings.Size = new Size(526, 256);
            groupBoxWarnings.TabIndex = 0;
            groupBoxWarnings.TabStop = false;
            groupBoxWarnings.Text = "~LabelShowDrawingWarnings";
            // 
            // checkedListBoxWarnings
            // 
            checkedListBoxWarnings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            checkedListBoxWarnings.CheckOnClick = true;
            checkedListBoxWarnings.FormattingEnabled = true;
            checkedListBoxWarnings.Location = new Point(12, 19);
            checkedListBoxWarnings.Margin = new Padding(9, 3, 9, 3);
            checkedListBoxWarnings.Name = "checkedListBoxWarnings";
            checkedListBoxWarnings.Size = new Size(502, 229);
            checkedListBoxWarnings.TabIndex = 0;
            // 
            // tabPageUpdates
            // 
            tabPageUpdates.Controls.Add(buttonCheckForUpdates);
            tabPageUpdates.Controls.Add(groupBoxUpdates);
            tabPageUpdates.Location = new Point(4, 76);
            tabPageUpdates.Name = "tabPageUpdates";
            tabPageUpdates.Padding = new Padding(3);
            tabPageUpdates.Size = new Size(595, 373);
            tabPageUpdates.TabIndex = 9;
            tabPageUpdates.Text = "~TabPageAutomaticUpdates";
            tabPageUpdates.UseVisualStyleBackColor = true;
            // 
            // buttonCheckForUpdates
            // 
            buttonCheckForUpdates.Location = new Point(6, 120);
            buttonCheckForUpdates.Name = "buttonCheckForUpdates";
            buttonCheckForUpdates.Size = new Size(323, 23);
            buttonCheckForUpdates.TabIndex = 1;
            buttonCheckForUpdates.Text = "~ButtonCheckForUpdatesNow";
            buttonCheckForUpdates.UseVisualStyleBackColor = true;
            buttonCheckForUpdates.Click += new EventHandler(ButtonCheckForUpdates_Click);
            // 
            // groupBoxUpdates
            // 
            groupBoxUpdates.Controls.Add(radioButtonNoUpdateCheck);
            groupBoxUpdates.Controls.Add(radioButtonNotifyUpdates);
            groupBoxUpdates.Controls.Add(radioButtonDownloadUpdates);
            groupBoxUpdates.Location = new Point(6, 6);
            groupBoxUpdates.Name = "groupBoxUpdates";
            groupBoxUpdates.Size = new Size(526, 108);
            groupBoxUpdates.TabIndex = 0;
            groupBoxUpdates.TabStop = false;
            groupBoxUpdates.Text = "~LabelCheckForUpdatesAtStartup";
            // 
            // radioButtonNoUpdateCheck
            // 
            radioButtonNoUpdateCheck.AutoSize = true;
            radioButtonNoUpdateCheck.Location = new Point(6, 19);
            radioButtonNoUpdateCheck.Name = "radioButtonNoUpdateCheck";
            radioButtonNoUpdateCheck.Size = new Size(180, 17);
            radioButtonNoUpdateCheck.TabIndex = 0;
            radioButtonNoUpdateCheck.TabStop = true;
            radioButtonNoUpdateCheck.Text = "~OptionDoNotCheckForUpdates";
            radioButtonNoUpdateCheck.UseVisualStyleBackColor = true;
            // 
            // radioButtonNotifyUpdates
            // 
            radioButtonNotifyUpdates.AutoSize = true;
            radioButtonNotifyUpdates.Location = new Point(6, 42);
            radioButtonNotifyUpdates.Name = "radioButtonNotifyUpdates";
            radioButtonNotifyUpdates.Size = new Size(194, 17);
            radioButtonNotifyUpdates.TabIndex = 1;
            radioButtonNotifyUpdates.TabStop = true;
            radioButtonNotifyUpdates.Text = "~OptionOnlyNotifyAvailableUpdates";
            radioButtonNotifyUpdates.UseVisualStyleBackColor = true;
            // 
            // radioButtonDownloadUpdates
            // 
            radioButtonDownloadUpdates.AutoSize = true;
            radioButtonDownloadUpdates.Location = new Point(6, 65);
            radioButtonDownloadUpdates.Name = "radioButtonDownloadUpdates";
            radioButtonDownloadUpdates.Size = new Size(201, 17);
            radioButtonDownloadUpdates.TabIndex = 2;
            radioButtonDownloadUpdates.TabStop = true;
            radioButtonDownloadUpdates.Text = "~OptionDownLoadAndNotifyUpdates";
            radioButtonDownloadUpdates.UseVisualStyleBackColor = true;
            // 
            // tabPageSimulation
            // 
            tabPageSimulation.Controls.Add(simulationOptionsControl);
            tabPageSimulation.Location = new Point(4, 76);
            tabPageSimulation.Name = "tabPageSimulation";
            tabPageSimulation.Size = new Size(595, 373);
            tabPageSimulation.TabIndex = 13;
            tabPageSimulation.Text = "~TabOptionsSimulation";
            tabPageSimulation.UseVisualStyleBackColor = true;
            // 
            // simulationOptionsControl
            // 
            simulationOptionsControl.Location = new Point(3, 3);
            simulationOptionsControl.Name = "simulationOptionsControl";
            simulationOptionsControl.Size = new Size(522, 313);
            simulationOptionsControl.TabIndex = 0;
            // 
            // tabPageGrafcet
            // 
            tabPageGrafcet.Controls.Add(grafcetOptionsControl);
            tabPageGrafcet.Location = new Point(4, 76);
            tabPageGrafcet.Name = "tabPageGrafcet";
            tabPageGrafcet.Size = new Size(595, 373);
            tabPageGrafcet.TabIndex = 14;
            tabPageGrafcet.Text = "~TabPageOptionsGrafcet";
            tabPageGrafcet.UseVisualStyleBackColor = true;
            // 
            // grafcetOptionsControl
            // 
            grafcetOptionsControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grafcetOptionsControl.AutoSize = true;
            grafcetOptionsControl.Location = new Point(3, 7);
            grafcetOptionsControl.Name = "grafcetOptionsControl";
            grafcetOptionsControl.Size = new Size(590, 773);
            grafcetOptionsControl.TabIndex = 0;
            // 
            // tabPagePhysicalEnvironment
            // 
            tabPagePhysicalEnvironment.Controls.Add(physicalEnvironmentControl);
            tabPagePhysicalEnvironment.Location = new Point(4, 76);
            tabPagePhysicalEnvironment.Name = "tabPagePhysicalEnvironment";
            tabPagePhysicalEnvironment.Size = new Size(595, 373);
            tabPagePhysicalEnvironment.TabIndex = 15;
            tabPagePhysicalEnvironment.Text = "~TabPhysicalEnvironmentParameters";
            tabPagePhysicalEnvironment.UseVisualStyleBackColor = true;
            // 
            // physicalEnvironmentControl
            // 
            physicalEnvironmentControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            physicalEnvironmentControl.Location = new Point(4, 22);
            physicalEnvironmentControl.Margin = new Padding(0);
            physicalEnvironmentControl.Name = "physicalEnvironmentControl";
            physicalEnvironmentControl.Size = new Size(584, 592);
            physicalEnvironmentControl.TabIndex = 0;
            // 
            // tabPageFluidProperties
            // 
            tabPageFluidProperties.Controls.Add(fluidPropertiesControl);
            tabPageFluidProperties.Location = new Point(4, 76);
            tabPageFluidProperties.Name = "tabPageFluidProperties";
            tabPageFluidProperties.Size = new Size(595, 373);
            tabPageFluidProperties.TabIndex = 16;
            tabPageFluidProperties.Text = "~TabFluidProperties";
            tabPageFluidProperties.UseVisualStyleBackColor = true;
            // 
            // fluidPropertiesControl
            // 
            fluidPropertiesControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            fluidPropertiesControl.Location = new Point(0, 12);
            fluidPropertiesControl.Margin = new Padding(0);
            fluidPropertiesControl.Name = "fluidPropertiesControl";
            fluidPropertiesControl.Size = new Size(586, 676);
            fluidPropertiesControl.TabIndex = 0;
            // 
            // tabPageSound
            // 
            tabPageSound.Controls.Add(soundOptionsControl);
            tabPageSound.Location = new Point(4, 76);
            tabPageSound.Name = "tabPageSound";
            tabPageSound.Size = new Size(595, 373);
            tabPageSound.TabIndex = 17;
            tabPageSound.Text = "~TabOptionsSound";
            tabPageSound.UseVisualStyleBackColor = true;
            // 
            // soundOptionsControl
            // 
            soundOptionsControl.AutoSize = true;
            soundOptionsControl.Location = new Point(3, 3);
            soundOptionsControl.Name = "soundOptionsControl";
            soundOptionsControl.Size = new Size(328, 247);
            soundOptionsControl.TabIndex = 0;
            // 
            // tabPageDde
            // 
            tabPageDde.Controls.Add(checkBoxEnableDde);
            tabPageDde.Controls.Add(textBoxDdeServerName);
            tabPageDde.Controls.Add(label2);
            tabPageDde.Location = new Point(4, 76);
            tabPageDde.Name = "tabPageDde";
            tabPageDde.Size = new Size(595, 373);
            tabPageDde.TabIndex = 18;
            tabPageDde.Text = "~TabPageDDEConnection";
            tabPageDde.UseVisualStyleBackColor = true;
            // 
            // checkBoxEnableDde
            // 
            checkBoxEnableDde.AutoSize = true;
            checkBoxEnableDde.Location = new Point(22, 50);
            checkBoxEnableDde.Name = "checkBoxEnableDde";
            checkBoxEnableDde.Size = new Size(120, 17);
            checkBoxEnableDde.TabIndex = 2;
            checkBoxEnableDde.Text = "~OptionEnableDDE";
            checkBoxEnableDde.UseVisualStyleBackColor = true;
            // 
            // textBoxDdeServerName
            // 
            textBoxDdeServerName.Location = new Point(121, 24);
            textBoxDdeServerName.Name = "textBoxDdeServerName";
            textBoxDdeServerName.Size = new Size(192, 20);
            textBoxDdeServerName.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(19, 27);
            label2.Name = "label2";
            label2.Size = new Size(96, 13);
            label2.TabIndex = 0;
            label2.Text = "~DDEServerName";
            // 
            // tabPageDrawingLayers
            // 
            tabPageDrawingLayers.Controls.Add(groupBoxDefaultLayer);
            tabPageDrawingLayers.Controls.Add(groupBoxInsertObjects);
            tabPageDrawingLayers.Controls.Add(checkBoxDisplayHiddenObjects);
            tabPageDrawingLayers.Controls.Add(drawingLayerControl);
            tabPageDrawingLayers.Location = new Point(4, 76);
            tabPageDrawingLayers.Name = "tabPageDrawingLayers";
            tabPageDrawingLayers.Size = new Size(595, 373);
            tabPageDrawingLayers.TabIndex = 19;
            tabPageDrawingLayers.Text = "~TitleDrawingLayers";
            tabPageDrawingLayers.UseVisualStyleBackColor = true;
            // 
            // groupBoxDefaultLayer
            // 
            groupBoxDefaultLayer.Controls.Add(comboBoxDefaultLayer);
            groupBoxDefaultLayer.Location = new Point(324, 324);
            groupBoxDefaultLayer.Name = "groupBoxDefaultLayer";
            groupBoxDefaultLayer.Size = new Size(233, 46);
            groupBoxDefaultLayer.TabIndex = 5;
            groupBoxDefaultLayer.TabStop = false;
            groupBoxDefaultLayer.Text = "~LabelDefaultLayer";
            // 
            // comboBoxDefaultLayer
            // 
            comboBoxDefaultLayer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxDefaultLayer.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxDefaultLayer.FormattingEnabled = true;
            comboBoxDefaultLayer.Location = new Point(6, 19);
            comboBoxDefaultLayer.Name = "comboBoxDefaultLayer";
            comboBoxDefaultLayer.Size = new Size(221, 21);
            comboBoxDefaultLayer.TabIndex = 0;
            // 
            // groupBoxInsertObjects
            // 
            groupBoxInsertObjects.Controls.Add(radioButtonPreserveLayer);
            groupBoxInsertObjects.Controls.Add(radioButtonDefaultLayer);
            groupBoxInsertObjects.Location = new Point(3, 301);
            groupBoxInsertObjects.Name = "groupBoxInsertObjects";
            groupBoxInsertObjects.Size = new Size(315, 69);
            groupBoxInsertObjects.TabIndex = 7;
            groupBoxInsertObjects.TabStop = false;
            groupBoxInsertObjects.Text = "~OnInsertObjectsToPage";
            // 
            // radioButtonPreserveLayer
            // 
            radioButtonPreserveLayer.AutoSize = true;
            radioButtonPreserveLayer.Location = new Point(6, 19);
            radioButtonPreserveLayer.Name = "radioButtonPreserveLayer";
            radioButtonPreserveLayer.Size = new Size(162, 17);
            radioButtonPreserveLayer.TabIndex = 0;
            radioButtonPreserveLayer.TabStop = true;
            radioButtonPreserveLayer.Text = "~OptionPreserveObjectLayer";
            radioButtonPreserveLayer.UseVisualStyleBackColor = true;
            radioButtonPreserveLayer.CheckedChanged += new EventHandler(RadioButtonPreserveLayer_CheckedChanged);
            // 
            // radioButtonDefaultLayer
            // 
            radioButtonDefaultLayer.AutoSize = true;
            radioButtonDefaultLayer.Location = new Point(6, 42);
            radioButtonDefaultLayer.Name = "radioButtonDefaultLayer";
            radioButtonDefaultLayer.Size = new Size(200, 17);
            radioButtonDefaultLayer.TabIndex = 1;
            radioButtonDefaultLayer.TabStop = true;
            radioButtonDefaultLayer.Text = "~OptionPlaceObjectsOnDefaultLayer";
            radioButtonDefaultLayer.UseVisualStyleBackColor = true;
            radioButtonDefaultLayer.CheckedChanged += new EventHandler(RadioButtonDefaultLayer_CheckedChanged);
            // 
            // checkBoxDisplayHiddenObjects
            // 
            checkBoxDisplayHiddenObjects.AutoSize = true;
            checkBoxDisplayHiddenObjects.Location = new Point(324, 301);
            checkBoxDisplayHiddenObjects.Name = "checkBoxDisplayHiddenObjects";
            checkBoxDisplayHiddenObjects.Size = new Size(222, 17);
            checkBoxDisplayHiddenObjects.TabIndex = 6;
            checkBoxDisplayHiddenObjects.Text = "~OptionDisplayHiddenObjectsInPartsLists";
            checkBoxDisplayHiddenObjects.UseVisualStyleBackColor = true;
            // 
            // drawingLayerControl
            // 
            drawingLayerControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            drawingLayerControl.Layers = defaultLayers;
            drawingLayerControl.Location = new Point(3, 3);
            drawingLayerControl.Name = "drawingLayerControl";
            drawingLayerControl.Size = new Size(589, 292);
            drawingLayerControl.TabIndex = 0;
            // 
            // buttonHelp
            // 
            buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonHelp.Location = new Point(540, 479);
            buttonHelp.Name = "_f5c_";
            buttonHelp.Size = new Size(75, 23);
            buttonHelp.TabIndex = 12;
            buttonHelp.Text = "~ButtonHelp";
            buttonHelp.UseVisualStyleBackColor = true;
            buttonHelp.Click += new EventHandler(buttonHelp_Click);
            // 
            // checkBoxShowAllSettings
            // 
            checkBoxShowAllSettings.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            checkBoxShowAllSettings.AutoSize = true;
            checkBoxShowAllSettings.Location = new Point(16, 483);
            checkBoxShowAllSettings.Name = "checkBoxShowAllSettings";
            checkBoxShowAllSettings.Size = new Size(140, 17);
            checkBoxShowAllSettings.TabIndex = 13;
            checkBoxShowAllSettings.Text = "~OptionShowAllSettings";
            checkBoxShowAllSettings.UseVisualStyleBackColor = true;
            checkBoxShowAllSettings.CheckedChanged += new EventHandler(checkBoxShowAllSettings_CheckedChanged);
            // 
            // groupBoxProjectTemplates
            // 
            groupBoxProjectTemplates.Controls.Add(buttonBrowseTemplates);
            groupBoxProjectTemplates.Controls.Add(textBoxProjectTemplates);
            groupBoxProjectTemplates.Location = new Point(6, 286);
            groupBoxProjectTemplates.Name = "groupBoxProjectTemplates";
            groupBoxProjectTemplates.Size = new Size(526, 50);
            groupBoxProjectTemplates.TabIndex = 6;
            groupBoxProjectTemplates.TabStop = false;
            groupBoxProjectTemplates.Text = "~FileTypeProjectTemplates";
            // 
            // buttonBrowseTemplates
            // 
            buttonBrowseTemplates.Location = new Point(424, 17);
            buttonBrowseTemplates.Name = "buttonBrowseTemplates";
            buttonBrowseTemplates.Size = new Size(96, 23);
            buttonBrowseTemplates.TabIndex = 1;
            buttonBrowseTemplates.Text = "~ButtonBrowse";
            buttonBrowseTemplates.UseVisualStyleBackColor = true;
            buttonBrowseTemplates.Click += new EventHandler(ButtonBrowseTemplates_Click);
            // 
            // textBoxProjectTemplates
            // 
            textBoxProjectTemplates.Location = new Point(6, 19);
            textBoxProjectTemplates.Name = "textBoxProjectTemplates";
            textBoxProjectTemplates.Size = new Size(412, 20);
            textBoxProjectTemplates.TabIndex = 0;
            // 
            // ProgramOptionsDialog
            // 
            AcceptButton = ButtonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            CancelButton = ButtonCancel;
            ClientSize = new Size(627, 514);
            this.Controls.Add(checkBoxShowAllSettings);
            this.Controls.Add(buttonHelp);
            this.Controls.Add(tabControl);
            this.Controls.Add(ButtonCancel);
            this.Controls.Add(ButtonOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = "_c104_";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            this.Text = "~TitleOptions";
            FormClosed += new FormClosedEventHandler(Options_FormClosed);
            Load += new EventHandler(Options_Load);
            groupBoxView.ResumeLayout(false);
            groupBoxView.PerformLayout();
            groupBoxGrid.ResumeLayout(false);
            groupBoxGrid.PerformLayout();
            groupBoxCatalogue.ResumeLayout(false);
            groupBoxCatalogue.PerformLayout();
            groupBoxProductSubSet.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((ISupportInitialize)numericMaxTextFields).EndInit();
            groupBoxProjectFiles.ResumeLayout(false);
            groupBoxProjectFiles.PerformLayout();
            groupBoxLibraryFiles.ResumeLayout(false);
            groupBoxLibraryFiles.PerformLayout();
            groupBoxCircuitFiles.ResumeLayout(false);
            groupBoxCircuitFiles.PerformLayout();
            tabControl.ResumeLayout(false);
            tabPageGeneral.ResumeLayout(false);
            tabPageGeneral.PerformLayout();
            groupBoxZoom.ResumeLayout(false);
            groupBoxZoom.PerformLayout();
            tabPageSave.ResumeLayout(false);
            tabPageSave.PerformLayout();
            tabPageFolders.ResumeLayout(false);
            groupBoxDataBase.ResumeLayout(false);
            groupBoxDataBase.PerformLayout();
            groupBoxDrawingFrames.ResumeLayout(false);
            groupBoxDrawingFrames.PerformLayout();
            tabPageLanguage.ResumeLayout(false);
            tabPageLanguage.PerformLayout();
            groupBoxTranslation.ResumeLayout(false);
            groupBoxTranslation.PerformLayout();
            tabPageDesignation.ResumeLayout(false);
            tabPageDesignation.PerformLayout();
            groupBoxDesignation.ResumeLayout(false);
            tabPageReferences.ResumeLayout(false);
            groupBoxReferences.ResumeLayout(false);
            tabPageConnections.ResumeLayout(false);
            tabPageConnections.PerformLayout();
            groupBoxConnectAutomatically.ResumeLayout(false);
            groupBoxGrafcetConnector.ResumeLayout(false);
            groupBoxGrafcetConnector.PerformLayout();
            groupBoxDigitalConnector.ResumeLayout(false);
            groupBoxDigitalConnector.PerformLayout();
            groupBoxHydraulicConnector.ResumeLayout(false);
            groupBoxHydraulicConnector.PerformLayout();
            groupBoxElectricConnector.ResumeLayout(false);
            groupBoxElectricConnector.PerformLayout();
            groupBoxPneumaticConnector.ResumeLayout(false);
            groupBoxPneumaticConnector.PerformLayout();
            tabPageTextSizes.ResumeLayout(false);
            groupBoxTextSizes.ResumeLayout(false);
            groupBoxLabelAndAttribute.ResumeLayout(false);
            groupBoxLabelAndAttribute.PerformLayout();
            ((ISupportInitialize)numericDimension).EndInit();
            ((ISupportInitialize)numericLineIdentification).EndInit();
            ((ISupportInitialize)numericComponentIdentification).EndInit();
            ((ISupportInitialize)numericTextObject).EndInit();
            ((ISupportInitialize)numericConnectorDescription).EndInit();
            ((ISupportInitialize)numericCrossReference).EndInit();
            ((ISupportInitialize)numericTerminalStrip).EndInit();
            ((ISupportInitialize)numericAttributeValue).EndInit();
            groupBoxListAndTable.ResumeLayout(false);
            groupBoxListAndTable.PerformLayout();
            ((ISupportInitialize)numericCableList).EndInit();
            ((ISupportInitialize)numericContactImage).EndInit();
            ((ISupportInitialize)numericPartsList).EndInit();
            ((ISupportInitialize)numericCableMap).EndInit();
            ((ISupportInitialize)numericTerminalDiagram).EndInit();
            tabPageDimension.ResumeLayout(false);
            groupBoxDimension.ResumeLayout(false);
            groupBoxDimension.PerformLayout();
            ((ISupportInitialize)numericDecimals).EndInit();
            tabPageWarnings.ResumeLayout(false);
            tabPageWarnings.PerformLayout();
            groupBoxWarnings.ResumeLayout(false);
            tabPageUpdates.ResumeLayout(false);
            groupBoxUpdates.ResumeLayout(false);
            groupBoxUpdates.PerformLayout();
            tabPageSimulation.ResumeLayout(false);
            tabPageGrafcet.ResumeLayout(false);
            tabPageGrafcet.PerformLayout();
            tabPagePhysicalEnvironment.ResumeLayout(false);
            tabPageFluidProperties.ResumeLayout(false);
            tabPageSound.ResumeLayout(false);
            tabPageSound.PerformLayout();
            tabPageDde.ResumeLayout(false);
            tabPageDde.PerformLayout();
            tabPageDrawingLayers.ResumeLayout(false);
            tabPageDrawingLayers.PerformLayout();
            groupBoxDefaultLayer.ResumeLayout(false);
            groupBoxInsertObjects.ResumeLayout(false);
            groupBoxInsertObjects.PerformLayout();
            groupBoxProjectTemplates.ResumeLayout(false);
            groupBoxProjectTemplates.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components;
        public Button ButtonCancel;
        public Button ButtonOK;
        private ComboBox comboBoxPartsListLanguage;
        private Label label3;
        private Label labelProductCatalogue;
        private ComboBox comboBoxProgramLanguage;
        private Label label1;
        private CheckBox checkBoxConnectorSnapRadius;
        private CheckBox checkBoxAutoTypeDisplay;
        private CheckBox checkBoxSnapToGrid;
        private ComboBox comboBoxGridUnit;
        private TextBox textBoxGridWidth;
        private Label labelGridWidth;
        private GroupBox groupBoxView;
        private GroupBox groupBoxGrid;
        private GroupBox groupBoxCatalogue;
        private Label labelGridStyle;
        private ComboBox comboBoxGridStyle;
        private GroupBox groupBoxCircuitFiles;
        private GroupBox groupBoxProjectFiles;
        private Button button3;
        private TextBox textBoxProjectFiles;
        private GroupBox groupBoxLibraryFiles;
        private Button button2;
        private TextBox textBoxLibraryFiles;
        private Button button1;
        private TextBox textBoxCircuitFiles;
        private FolderBrowserDialog folderBrowserDialog;
        private Button buttonResetFolders;
        private TabControl tabControl;
        private TabPage tabPageGeneral;
        private TabPage tabPageFolders;
        private TabPage tabPageLanguage;
        private ComboBox comboBoxCatalogueLanguage;
        public Button buttonHelp;
        private TextBox textBoxAutoInsertFontSize;
        private Label labelAutoInsertFontSize;
        private CheckBox checkBoxFrameDesignation;
        private TabPage tabPageSave;
        private CheckBox checkBoxSaveAsSingleFile;
        private CheckBox checkBoxCreateBackup;
        private CheckBox checkBoxCompressFiles;
        private Label labelLimitMaxCount;
        private NumericUpDown numericMaxTextFields;
        private GroupBox groupBox1;
        private GroupBox groupBoxDrawingFrames;
        private Button buttonBrowseFrames;
        private TextBox textBoxDrawingFrames;
        private TabPage tabPageDimension;
        private Label labelUnit;
        private ComboBox comboBoxDimensionUnit;
        private CheckBox checkBoxDisplayUnit;
        private TextBox textBoxScaleFactor;
        private Label labelScaleFactor;
        private Label labelDecimals;
        private NumericUpDown numericDecimals;
        private CheckBox checkBoxAutoDimensioning;
        private GroupBox groupBoxDimension;
        private TextBox textBoxDimensionFontSize;
        private Label labelDimensionFontSize;
        private ComboBox comboBoxDimensionLayer;
        private Label labelDimensionLayer;
        private GroupBox groupBoxProductSubSet;
        private ComboBox comboBoxProductSubSet;
        private GroupBox groupBoxDataBase;
        private Button buttonBrowseDataBase;
        private TextBox textBoxDataBase;
        private TabPage tabPageDesignation;
        private DsgnCtrl.DesignationFormatCtrl DesignationFormatControl;
        private CheckBox checkBoxEnumerate;
        private GroupBox groupBoxDesignation;
        private CheckBox checkBoxConsiderAllProjectFiles;
        private TabPage tabPageWarnings;
        private GroupBox groupBoxWarnings;
        private CheckBox checkBoxBackgroundCheck;
        private ComboBox comboBoxCustomTranslation;
        private Label labelCustomTranslations;
        private ComboBox comboBoxTranslationFile;
        private TabPage tabPageUpdates;
        private RadioButton radioButtonNotifyUpdates;
        private RadioButton radioButtonDownloadUpdates;
        private RadioButton radioButtonNoUpdateCheck;
        private GroupBox groupBoxUpdates;
        private Button buttonCheckForUpdates;
        private GroupBox groupBoxTranslation;
        private TabPage tabPageReferences;
        private GroupBox groupBoxReferences;
        private RefCtrl._c2b9_ referenceFormatControl;
        private TabPage tabPageConnections;
        private GroupBox groupBoxConnectAutomatically;
        private CheckBox checkBoxSameTypeOnly;
        private CheckBox checkBoxElectricVertical;
        private CheckBox checkBoxElectricHorizontal;
        private CheckBox checkBoxPneumaticVertical;
        private CheckBox checkBoxPneumaticHorizontal;
        private GroupBox groupBoxElectricConnector;
        private GroupBox groupBoxPneumaticConnector;
        private CheckBox checkBoxCreateProjectFolder;
        private TabPage tabPageTextSizes;
        private NumericUpDown numericLineIdentification;
        private Label labelConnectorDescription;
        private NumericUpDown numericConnectorDescription;
        private Label labelAttributeValue;
        private NumericUpDown numericComponentIdentification;
        private Label labelComponentIdentification;
        private NumericUpDown numericTerminalStrip;
        private Label labelTextObject;
        private Label labelPartsListSize;
        private NumericUpDown numericAttributeValue;
        private Label labelCableList;
        private Label labelCableMap;
        private Label labelTerminalDiagram;
        private NumericUpDown numericContactImage;
        private NumericUpDown numericPartsList;
        private NumericUpDown numericCableMap;
        private NumericUpDown numericTerminalDiagram;
        private NumericUpDown numericTextObject;
        private NumericUpDown numericCrossReference;
        private Label labelCrossReference;
        private Label labelContactImage;
        private Label labelTerminalStrip;
        private Label labelLineIdentification;
        private GroupBox groupBoxListAndTable;
        private NumericUpDown numericCableList;
        private GroupBox groupBoxLabelAndAttribute;
        private NumericUpDown numericDimension;
        private Label labelDimension;
        private Button buttonResetTextSizes;
        private GroupBox groupBoxTextSizes;
        private CheckedListBox checkedListBoxWarnings;
        private GroupBox groupBoxZoom;
        private Label labelMouseWheel;
        private ComboBox comboBoxMouseWheel;
        private TabPage tabPageSimulation;
        private GroupBox groupBoxGrafcetConnector;
        private CheckBox checkBoxGrafcetHorizontal;
        private CheckBox checkBoxGrafcetVertical;
        private GroupBox groupBoxDigitalConnector;
        private CheckBox checkBoxDigitalHorizontal;
        private CheckBox checkBoxDigitalVertical;
        private GroupBox groupBoxHydraulicConnector;
        private CheckBox checkBoxHydraulicHorizontal;
        private CheckBox checkBoxHydraulicVertical;
        private TabPage tabPageGrafcet;
        private GrafcetOptionsControl grafcetOptionsControl;
        private SimulationOptionsControl simulationOptionsControl;
        private TabPage tabPagePhysicalEnvironment;
        private AmbientConditionsControl physicalEnvironmentControl;
        private TabPage tabPageFluidProperties;
        private FluidPropertiesPanel fluidPropertiesControl;
        private CheckBox checkBoxActuatedMakeContact;
        private TabPage tabPageSound;
        private SoundOptionsControl soundOptionsControl;
        private CheckBox checkBoxElectricFrameDesignation;
        private TabPage tabPageDde;
        private CheckBox checkBoxEnableDde;
        private TextBox textBoxDdeServerName;
        private Label label2;
        private CheckBox checkBoxCreateUnplacedObjects;
        private CheckBox checkBoxReverseWheel;
        private CheckBox checkBoxShowAllSettings;
        private CheckBox checkBoxShowContactNumber;
        private CheckBox checkBoxInsertOwnSymbol;
        private TabPage tabPageDrawingLayers;
        private DrawingLayerCtrl.DrawingLayerControl drawingLayerControl;
        private GroupBox groupBoxDefaultLayer;
        private ComboBox comboBoxDefaultLayer;
        private GroupBox groupBoxInsertObjects;
        private RadioButton radioButtonPreserveLayer;
        private RadioButton radioButtonDefaultLayer;
        private CheckBox checkBoxDisplayHiddenObjects;
        private GroupBox groupBoxProjectTemplates;
        private Button buttonBrowseTemplates;
        private TextBox textBoxProjectTemplates;
    }
}
