/*
 * Hooks the options dialog's click and value-change events so that a few options, matched by their
 * Ident, get special handling before or after the base controller's usual handling. The
 * constructor stores callbacks and data from the caller. The update checks and the designation
 * manager run when their entries are clicked. The database language list is used to rebuild the
 * custom-language combo box whenever the translation table option changes. A change to the drawing
 * layers option rewrites the names shown for the dimension default layer so that they follow the
 * layer descriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValdeVan.FluidTools.Config.Base;
using System.Windows.Forms;
using GalriVia;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using BrineVio;
using ComboBoxOption = ValdeVan.FluidTools.Config.Base.Options.StringOption;

namespace FluidTools
{
    /// <summary>
    /// Each ShowOptionsDialog call in GlobalOptionsHandling creates a new instance of this
    /// controller for its dialog.
    /// </summary>
    public class FTOptionsDialogController : ValdeVan.FluidTools.Config.Controls.OptionsDialogController
    {
        /// <summary>
        /// _checkForUpdate and _checkForSymbolUpdate may be null; their actions are then skipped.
        /// </summary>
        private MainFrame.CheckForUpdateDelegate _checkForUpdate;
        private MainFrame.CheckForSymbolUpdateDelegate _checkForSymbolUpdate;
        private MainFrame.ManageCustomDesignationsDelegateDelegate _manageCustomDesignations;
        /// <summary>
        /// Candidate languages that are handed to SharedResources._f3430_ together with the new
        /// translation table value.
        /// </summary>
        private GalriVia.AdoDb.LanguageDef[] _databaseLanguages;

        public FTOptionsDialogController(MainFrame.CheckForUpdateDelegate ftupd, MainFrame.CheckForSymbolUpdateDelegate checkForSymbolUpdate, MainFrame.ManageCustomDesignationsDelegateDelegate mdlg, GalriVia.AdoDb.LanguageDef[] dlangs)
        {
            _checkForUpdate = ftupd;
            _checkForSymbolUpdate = checkForSymbolUpdate;
            _manageCustomDesignations = mdlg;
            _databaseLanguages = dlangs;
        }

        public override void OptionCellCreated(object sender, OptionsPageEventArgs eventArgs)
        {
            base.OptionCellCreated(sender, eventArgs);
        }

        public override void OptionClicked(object sender, OptionsPageEventArgs eventArgs)
        {
            // The base handler runs first; the Ident is then compared with ordinal, case-sensitive
            // equality.
            base.OptionClicked(sender, eventArgs);
            if (string.Equals("Internal.CheckForUpdates", eventArgs.Ident, StringComparison.Ordinal) && _checkForUpdate != null)
            {
                bool checkForUpdateOnly, updateSuccessfull;
                // The first call passes false, false. Only if it returns true is the user asked,
                // and on Yes the delegate is called again with true, true. The out values of that
                // second call are not read.
                if (_checkForUpdate.Invoke(false, false, out checkForUpdateOnly, out updateSuccessfull))
                {
                    if (MainFrame.ShowUpdateMessageBox(SharedResources.TransProg("~MessageNewUpdateAvailable"), SharedResources.TransProg("~ButtonDownloadNewUpdateNow"), "FluidDraw Professional " + System.Windows.Forms.Application.ProductVersion.ToString(), System.Windows.Forms.MessageBoxButtons.YesNo, false) == DialogResult.Yes)
                    {
                        _checkForUpdate.Invoke(true, true, out checkForUpdateOnly, out updateSuccessfull);
                    }
                }
                else if (updateSuccessfull)
                {
                    System.Windows.Forms.MessageBox.Show(SharedResources.TransProg("~MessageNoInternetConnectionAvailable"), "FluidDraw Professional " + System.Windows.Forms.Application.ProductVersion.ToString(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(SharedResources.TransProg("~MessageNoUpdateAvailable"), "FluidDraw Professional " + System.Windows.Forms.Application.ProductVersion.ToString(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    // Any exception from the symbol check is swallowed, so it cannot escape
                    // OptionClicked.
                    try
                    {
                        // Check also if a FluidFLIP symbol update is available for download, if FluidDraw update is current
                        if (_checkForSymbolUpdate != null)
                        {
                            _checkForSymbolUpdate(false);
                        }
                    }
                    catch { }

                }
            }
            if (string.Equals("Internal.MaintainComponentLetterCodes", eventArgs.Ident, StringComparison.Ordinal))
            {
                // The returned value is written straight to FTOptions.CustomDesignations rather
                // than through eventArgs.Options.
                GalriVia.Options.FTOptions.CustomDesignations.Value = _manageCustomDesignations();
            }
        }


        public override void AfterOptionValueChanged(object sender, OptionsPageEventArgs eventArgs)
        {
            if (string.Equals(GalriVia.Options.FTOptions.TranslationTable.Ident, eventArgs.Ident, StringComparison.Ordinal))
            {
                // The rebuild only happens when the dialog has a ComboBoxCell for LanguageCustom;
                // otherwise nothing changes.
                ComboBoxCell comboCell = eventArgs.OptionsDialogControl.GetOptionCell(GalriVia.Options.FTOptions.LanguageCustom.Ident) as ComboBoxCell;
                if (comboCell != null)
                {
                    try
                    {
                        // The language list comes from the new translation table value. A null
                        // result leaves both lists empty, which clears the combo box.
                        GalriVia.AdoDb.LanguageDef[] languages = SharedResources._f3430_(eventArgs.Option.GetValue(), _databaseLanguages);

                        List<String> values = new List<string>();
                        List<String> names = new List<string>();
                        if (languages != null)
                        {
                            foreach (GalriVia.AdoDb.LanguageDef language in languages)
                            {
                                // Values are name_id and shown names are display_text at the same
                                // index; for example, name_id "x" with display_text "Y" adds "x"
                                // and "Y".
                                values.Add(language.name_id);
                                names.Add(language.display_text);
                            }
                        }
                        ComboBoxOption customLanguageOption = eventArgs.Options[GalriVia.Options.FTOptions.LanguageCustom.Ident] as ComboBoxOption;
                        customLanguageOption.ValueRange = values;
                        customLanguageOption.ValueNames = names;
                        comboCell.PopulateComboBoxItems(values.ToArray(), names.ToArray(), false);
                        // After repopulating, the option takes whatever the cell now holds, so the
                        // option and the cell agree. Any exception in this block is swallowed and
                        // can leave the old items in place.
                        customLanguageOption.Value = comboCell.Value;
                        comboCell.CellControl.Refresh();
                    }
                    catch (Exception) { }
                }
            }
            if (string.Equals(GalriVia.Options.FTOptions.DrawingLayers.Ident, eventArgs.Ident, StringComparison.Ordinal))
            {
                GalriVia.Options.DrawingLayersOption layers = eventArgs.Option as GalriVia.Options.DrawingLayersOption;
                if (layers != null)
                {
                    ValdeVan.FluidTools.Config.Base.Options.IntegerOption dimLayer = eventArgs.Options[GalriVia.Options.FTOptions.DimensionDefaultLayer.Ident] as ValdeVan.FluidTools.Config.Base.Options.IntegerOption;
                    if (dimLayer != null)
                    {
                        // Entry 0 keeps the existing first name, so ValueNames needs at least one
                        // element. Each later layer i gets "i  description" (two spaces) or just
                        // "i". For descriptions ["", "Walls", " "] the names become [old first, "1
                        // Walls", "2"].
                        List<string> names = new List<string> { dimLayer.ValueNames.First<string>() };
                        for (int i = 1; i < layers.Value.Length; i++)
                        {
                            if (!string.IsNullOrWhiteSpace(layers.Value[i].description))
                            {
                                names.Add(i.ToString() + "  " + layers.Value[i].description);
                            }
                            else
                            {
                                names.Add(i.ToString());
                            }
                        }
                        dimLayer.ValueNames = names;
                    }
                }
            }
            // The base handler runs only after both rebuilds, so it sees the updated ranges and
            // names.
            base.AfterOptionValueChanged(sender, eventArgs);
        }
    }
}
