/*
 * Part of MainFrame that switches the window between a ribbon interface and the classic menu, tool
 * strip and status strip, and prepares the ribbon's text. SetupRibbon builds the ribbon once into
 * _f1a54_ from the text returned by ReadRibbonDefinition, then calls TranslateRibbon, which
 * applies the dictionary built by GetRibbonTranslations. The definition comes from the customized
 * file at _f1a30_ (plain or GZip, with or without a UTF-8 byte order mark) or else from an
 * embedded GZip resource whose name is derived from that file's name. A failed build moves the
 * customized file aside so the next pass uses the embedded copy. GetRibbonVersion reads the
 * version attribute from either source, and FindMenuItem locates a menu entry by reference or by
 * text.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using System.Drawing.Printing;
using Softing.OPCToolbox.Client;
using Softing.OPCToolbox;
using DevExpress.XtraBars.Ribbon.Gallery;
using System.Collections.Generic;
using System.Reflection;
using GalriVia;
using RenlaRix;
using System.Security;
using System.Security.Principal;
using System.IO.Compression;

namespace FluidTools
{
    public partial class MainFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shows the ribbon user interface instead of the classic menu, or the classic menu
        /// instead of the ribbon.
        /// The ribbon is read from the customized ribbon file, if it exists and is valid,
        /// otherwise from the built-in definition.
        /// If the ribbon cannot be created, the customized file is moved to a backup file
        /// and the next trial uses the built-in definition.
        /// </summary>
        private void SetupRibbon()
        {
            // Every exception in this method is swallowed, so a failure part-way through leaves
            // the controls in whatever state had been reached.
            try
            {
                // Nothing below runs unless this check for FluidDrawV6 passes; otherwise the
                // method changes nothing.
                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
                {
                    // A false flag selects the ribbon branch and a true flag selects the classic
                    // menu branch.
                    if (!_f1aa9_._f257a_)
                    {
                        #region add a new ribbon or activate the menu
                        // Recorded before the loop because the loop only runs when no ribbon
                        // exists yet; a ribbon built on an earlier call is only made visible again
                        // by the block after the loop.
                        bool ribbonExisted = this._f1a54_ != null;
                        // The loop repeats until a ribbon exists. A failed attempt deletes the
                        // customized file, so the next pass reads the built-in definition instead;
                        // if that also fails, or the customized file cannot be removed, the loop ends.
                        while (this._f1a54_ == null)
                        {
                            // Any exception from reading, converting or inserting the ribbon is
                            // turned into a null ribbon, so the recovery code after this try
                            // handles it.
                            try
                            {                      
                                // Passing true prefers the customized file; the embedded
                                // definition is used only when that file is missing or could not
                                // be read.
                                RibbonConverter.ReadRibbonControl(ReadRibbonDefinition(true), out this._f1a54_);

                                // A wrapper without an inner Ribbon counts as a failure and is
                                // discarded in the else branch.
                                if (this._f1a54_ != null
                                  && this._f1a54_.Ribbon != null)
                                {
                                    // now activate the ribbon
                                    // hide the existing menu and toolstrip
                                    this.menuStrip1.Visible = false;
                                    // The classic controls are hidden, not removed, so the menu
                                    // branch can show them again later.
                                    this.toolStripContainer1.Visible = false;
                                    this.statusStrip1.Visible = false;

                                    // then insert the new ribbon (above the menu position)
                                    this._f1a54_.AddRibbonToControls(this.Controls,
                                      this.Controls.GetChildIndex(this.menuStrip1) - 1);
                                    // Events are attached only when the ribbon is first created; a
                                    // ribbon shown again later keeps these handlers, so they are
                                    // never subscribed twice.
                                    this._f1a54_.Ribbon.Dock = DockStyle.Top;
                                    this._f1a54_.RibbonEvent += new EventHandler<RibbonEventArgs>(RenlaRix_Clicked);
                                    this._f1a54_.EditorShowing += new EventHandler<string>(UpdateRibbonTileView_Handling);

                                    // then its status bar
                                    this._f1a54_.AddRibbonStatusBarToControls(this.Controls,
                                      this.Controls.GetChildIndex(this.statusStrip1));
                                    // The ribbon status bar is inserted at the status strip's
                                    // child index and docked at the bottom, where the hidden
                                    // status strip was.
                                    this._f1a54_.StatusBar.Dock = DockStyle.Bottom;

                                    // activate the Start page
                                    this._f1a54_.SetSelectedPage(ribbonPageStart);

                                    // translate ribbon strings
                                    this.TranslateRibbon();
                                    // TranslateRibbon returns early unless the ribbon is visible,
                                    // so this call only has an effect if the newly inserted ribbon
                                    // reports Visible.
                                    this.UpdateRibbonControlGroup();
                                }
                                else
                                {
                                    // Discarding a half-built wrapper keeps the loop condition and
                                    // the recovery path below consistent.
                                    this._f1a54_ = null;
                                }
                            }
                            catch
                            {
                                this._f1a54_ = null;
                            }
                            // Recovery path: the customized file is taken out of the way so that
                            // the next pass falls back to the embedded definition.
                            if (this._f1a54_ == null)
                            {
                                // Taken before the move, because the later break test needs to
                                // know whether a customized file was the source of the failed
                                // attempt.
                                bool customExisted = File.Exists(_f1a30_);
                                // the ribbon could not be created, therefore move the invalid customization file to a backup
                                try
                                {
                                    // The backup name is the customized path plus ".bak"; an older
                                    // backup is deleted first because File.Move throws when the
                                    // destination already exists.
                                    string filnam = _f1a30_ + ".bak";
                                    if (File.Exists(filnam))
                                    {
                                        File.Delete(filnam);
                                    }
                                    // When no customized file exists, Move throws and the empty
                                    // catch ignores it.
                                    File.Move(_f1a30_, filnam);
                                }
                                catch
                                {
                                }
                                try
                                {
                                    // Covers the case where the move failed, for example because
                                    // the old backup could not be deleted; File.Delete does not
                                    // throw for a missing file.
                                    File.Delete(_f1a30_);
                                }
                                catch
                                {
                                }
                                this._f1a54_ = null;
                                // Stop when the failing definition was not a customized file,
                                // because the embedded one would fail again, or when the
                                // customized file could not be removed, because it would be read
                                // again. Example: a corrupt custom file fails, is moved away, and
                                // the loop retries with the embedded copy; if that also fails,
                                // customExisted is false and the loop ends with no ribbon.
                                if (!customExisted || File.Exists(_f1a30_))
                                {
                                    break;
                                }
                            }
                        }

                        // if the ribbon already existed, show it again
                        if (ribbonExisted)
                        {
                            // An existing ribbon is only made visible again; TranslateRibbon is
                            // not called on this path.
                            this.menuStrip1.Visible = false;
                            this.toolStripContainer1.Visible = false;
                            this.statusStrip1.Visible = false;
                            this._f1a54_.Ribbon.Visible = true;
                            this._f1a54_.StatusBar.Visible = true;
                            this.UpdateRibbonControlGroup();
                        }
                        #endregion add ribbon
                    }
                    else
                    {
                        #region close ribbon and activate the menu
                        // The ribbon may never have been created, for instance when both
                        // definitions failed, so the null check lets the menu be restored anyway.
                        if (this._f1a54_ != null)
                        {
                            // The ribbon is hidden, not disposed, so a later switch back reuses it
                            // through the ribbonExisted path.
                            this._f1a54_.Ribbon.Visible = false;
                            this._f1a54_.StatusBar.Visible = false;
                        }
                        this.menuStrip1.Visible = true;
                        this.toolStripContainer1.Visible = true;
                        this.statusStrip1.Visible = true;
                        #endregion
                    }

                    #region set ribbon items
                    // These calls run after either branch, whether or not a ribbon could be
                    // created.
                    this._f1aeb_();
                    this._f1c87_();
                    this._f1c6f_();
                    this.AddDocumentMenuItemsLRUPjt();
                    this.AddDocumentMenuItemsLRUPrj();
                    #endregion set ribbon
                }
            }
            catch { }
        }
        #region version functions
        /// <summary>
        /// Returns the ribbon definition text, or null when neither the customized file (considered
        /// only if custom_if_exist is true) nor the embedded resource yields text.
        /// </summary>
        private string ReadRibbonDefinition(bool custom_if_exist)
        {
            // Null means that nothing has been read yet; it drives the fallback to the embedded
            // resource below.
            string rib = null;
            try
            {
                #region test, if a customized ribbon exists and if it is valid
                // Any failure while reading the customized file (an I/O error, bad GZip data, a
                // file that is too short) sets the result to null, so the embedded definition is
                // used instead.
                try
                {
                    if (custom_if_exist
                      && File.Exists(_f1a30_))
                    {
                        // open the file
                        using (Stream fstr = File.OpenRead(_f1a30_))
                        {
                            // Get the file header to see if the stream is compressed.
                            Stream str = fstr;
                            bool IsCompressedData = false;
                            byte[] Header = new byte[2];
                            //Read the first two bytes from the stream
                            fstr.Read(Header, 0, 2);
                            // Rewinds so that the two header bytes are read again, either by the
                            // GZip decoder or by the reader below.
                            fstr.Position = 0;
                            // Compare the header to the GZip constant
                            if (BitConverter.ToUInt16(Header, 0) == 0x8b1f)
                            {
                                // 0x8b1f is the GZip signature bytes 1F 8B read as a little-endian
                                // 16-bit value.
                                IsCompressedData = true;
                            }
                            // Apply the compression stream to the stream
                            if (IsCompressedData)
                            {
                                // leaveOpen is false, so disposing the GZip stream also closes the
                                // file stream.
                                str = new GZipStream(fstr, CompressionMode.Decompress, false);
                                IsCompressedData = true;
                            }

                            // Disposing the reader at the end of this block also closes str.
                            using (BinaryReader binr = new BinaryReader(str))
                            {
                                if (binr != null)
                                {
                                    // read in the bytes
                                    Header = binr.ReadBytes(2000000);
                                    // Checks for the UTF-8 byte order mark EF BB BF. A file with
                                    // fewer than three bytes throws here, and the catch falls back
                                    // to the embedded resource; for example, an empty file yields
                                    // an empty array and an index exception. ReadBytes stops at
                                    // 2,000,000 bytes, so longer content is truncated.
                                    if (Header[0] == 0xEF
                                      && Header[1] == 0xBB
                                      && Header[2] == 0xBF)
                                    {
                                        // Skips the three byte order mark bytes so they do not
                                        // appear as a character in the text.
                                        rib = UTF8Encoding.UTF8.GetString(Header, 3, Header.Length - 3);
                                    }
                                    else
                                    {
                                        rib = UTF8Encoding.UTF8.GetString(Header, 0, Header.Length);
                                    }
                                }
                            }

                            // Close the compression stream (if we have one).  This will also close the underlying stream
                            if (IsCompressedData)
                            {
                                // str has already been closed by the reader's disposal, so this
                                // close and dispose have no further effect on the data read.
                                if (str != null)
                                {
                                    str.Close();
                                }
                                str?.Dispose();
                            }
                        }
                    }
                }
                catch
                {
                    rib = null;
                }
                #endregion test
                #region read db file from assembly if customized ribbon does not exist or is invalid
                // Reached when the customized file was not requested, does not exist, or could not
                // be read.
                if (rib == null)
                {
                    // The resource name is the file name of _f1a30_ with a fixed prefix and ".db"
                    // appended; for a path ending in "a.xml" it becomes
                    // "FluidTools.ribbon_config.FluidDraw.a.xml.db". A missing resource returns a
                    // null stream.
                    using (Stream strm = Assembly.GetExecutingAssembly().GetManifestResourceStream("FluidTools.ribbon_config.FluidDraw." + Path.GetFileName(_f1a30_) + ".db"))
                    {
                        // Without a resource the result stays null, and callers must handle that.
                        if (strm != null)
                        {
                            // Apply the compression stream to the stream
                            using (GZipStream str = new GZipStream(strm, CompressionMode.Decompress))
                            {
                                if (str != null)
                                {
                                    using (BinaryReader binr = new BinaryReader(str))
                                    {
                                        if (binr != null)
                                        {
                                            // read in the bytes
                                            byte[] bytes = binr.ReadBytes(2000000);
                                            // The embedded data is always treated as GZip and its
                                            // first three bytes are always dropped as a byte order
                                            // mark; content shorter than three bytes throws, and
                                            // the outer catch returns null.
                                            rib = System.Text.UTF8Encoding.UTF8.GetString(bytes, 3, bytes.Length - 3);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion read from assembly
            }
            catch { }
            // Null when both sources failed, or when an exception occurred outside the inner try.
            return rib;
        }
        /// <summary>
        /// This function extracts the version number from the given ribbon string.
        /// If no string is given, the built-in ribbon definition is parsed.
        /// </summary>
        /// <returns>ribbon version number</returns>
        /// <param name="rib"></param>
        private int GetRibbonVersion(string rib)
        {
            // Result codes: the parsed version number, 0 when the text has no version attribute,
            // and -1 when no definition text is available or an exception occurs.
            try
            {
                // A null argument means the built-in definition; passing false to
                // ReadRibbonDefinition skips the customized file.
                if (rib == null)
                {
                    rib = ReadRibbonDefinition(false);
                }
                // The regular expression runs without Singleline, so the version attribute must be
                // on the same line as the opening ribbon-control tag. Example: <ribbon-control
                // name="x" version="12"> yields 12.
                if (rib != null)
                {
                    // just look for the version number in the string
                    System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(rib, @"<ribbon-control.*?version=""(\d+)""");
                    if (m.Success
                      && m.Groups.Count > 1)
                    {
                        // A number too large for int makes Parse throw, and the catch turns that
                        // into -1.
                        return int.Parse(m.Groups[1].ToString());
                    }
                    else
                    {
                        // no version found, ribbon file is completely invalid
                        return 0;
                    }
                }
            }
            catch { }
            return -1;
        }
        #endregion version functions
        /// <summary>
        /// Builds a map from ribbon element names to display texts. The names come from fields or
        /// string literals, and the texts come from TransProg resource keys or the current text of
        /// menu items. Trailing dots are removed from every text before it is returned.
        /// </summary>
        public Dictionary<string, string> GetRibbonTranslations()
        {
            // Assignment through the indexer overwrites, so if two key fields held the same name,
            // the later assignment wins.
            Dictionary<string, string> trans = new Dictionary<string, string>();
            // If anything throws, the partly filled dictionary is returned from the end of the
            // method, without the trailing dots removed.
            try
            {
                #region Translations for main ribbon tab pages
                // Several groups share one resource key, for example "~MenuItemManage" for the
                // project and page management groups, so they show the same caption.
                trans[ribbonPageStart] = SharedResources.TransProg("~MenuItemHome");
                trans[ribbonPageManagement] = SharedResources.TransProg("~MenuItemManage");
                trans[ribbonPageSimulation] = SharedResources.TransProg("~TabOptionsSimulation");
                trans["ribbonPageDisplayOptions"] = SharedResources.TransProg("~LabelDisplayOptions");
                #endregion
                #region Translations for ribbon groups
                trans[ribbonPageGroupClose] = SharedResources.TransProg("~MenuItemCloseFile");
                trans[ribbonPageGroupSettings] = SharedResources.TransProg("~LabelDataSources");
                trans[ribbonPageGroupHelp] = SharedResources.TransProg("~LabelUsersGuide");
                trans[ribbonPageGroupVersion] = SharedResources.TransProg("~FluidDrawVersion");
                trans[ribbonPageGroupProjektManage] = SharedResources.TransProg("~MenuItemManage");
                trans[ribbonPageGroupLibraryActive] = SharedResources.TransProg("~LabelActiveLibrary");
                trans[ribbonPageGroupLibraryDesignation] = SharedResources.TransProg("~TabIdentification");
                trans[ribbonPageGroupPageDrawing] = SharedResources.TransProg("~LabelDrawing");
                trans[ribbonPageGroupPageManage] = SharedResources.TransProg("~MenuItemManage");
                trans[ribbonPageGroupViewOptions] = SharedResources.TransProg("~TitleSwitchingElementsTablePropsProperties");
                trans[ribbonPageGroupViewHelpLine] = SharedResources.TransProg("~LabelDrawingTools");
                trans[ribbonPageGroupViewGrafcetOptions] = SharedResources.TransProg("~TabPageOptionsGrafcet");
                trans[ribbonPageGroupSnap] = SharedResources.TransProg("~LabelObjectSnap");
                trans[ribbonPageGroupPageNumbering] = SharedResources.TransProg("~LabelNumbering");
                trans[ribbonPageGroupProjectNumbering] = SharedResources.TransProg("~LabelNumbering");
                trans[ribbonPageGroupPageProperties] = SharedResources.TransProg("~LabelProperties");
                trans[ribbonPageGroupProjectProperties] = SharedResources.TransProg("~LabelProperties");
                trans[ribbonPageGroupInsertGeneral] = SharedResources.TransProg("~TextOrImageObject");
                // Entries like this copy the text currently shown by the matching menu item
                // instead of looking up a resource key.
                trans[ribbonPageGroupInsertDrawing] = MenuItemDraw.Text;
                trans[ribbonPageGroupInsertSymbol] = SharedResources.TransProg("~MenuItemInsertSymbol");
                trans[ribbonPageGroupInsertExtern] = SharedResources.TransProg("~SymbolCollection");
                trans[ribbonPageGroupInsertLink] = SharedResources.TransProg("~MenuItemLink");
                trans[ribbonPageGroupInsertElektric] = SharedResources.TransProg("~MenuItemInsertElectricSymbol");
                trans[ribbonPageGroupInsertList] = SharedResources.TransProg("~MenuItemInsertList");
                trans[ribbonPageGroupClipboard] = SharedResources.TransProg("~MenuItemClipboard");
                trans[ribbonPageGroupZoom] = SharedResources.TransProg("~TabOptionsZoom");
                trans[ribbonPageGroupDrawingLayers] = SharedResources.TransProg("~TitleDrawingLayers");
                trans[ribbonPageGroupDrawingLayersSelection] = SharedResources.TransProg("~TitleDrawingLayers");
                trans[ribbonPageGroupFilePrint] = SharedResources.TransProg("~TitlePrint");
                trans[ribbonPageGroupFileImExport] = SharedResources.TransProg("~TitleImportExport");
                trans[ribbonPageGroupLicenses] = SharedResources.TransProg("~LabelLicenses");
                trans[ribbonGroupSelectionGeneral] = SharedResources.TransProg("~TitleOptions");
                trans[ribbonGroupSelectionTypes] = SharedResources.TransProg("~LabelObjectTypes");
                trans[ribbonPageElectricalContact] = SharedResources.TransProg("~ColumnHeaderElectricContact");
                trans[ribbonPageGroupProjectPages] = _f21cf_.Text;
                trans[ribbonPageGroupAligment] = MenuItemAlign.Text;
                trans[ribbonPageGroupFileFiles] = MenuItemFile.Text;
                trans[ribbonPageGroupGrouping] = MenuItemGroup.Text;
                trans[ribbonPageGroupLibraryAdd] = MenuItemAddFile.Text;
                trans[ribbonPageGroupMeasuring] = MenuItemDimension.Text;
                trans[ribbonPageGroupMirror] = MenuItemMirror.Text;
                trans[ribbonPageGroupRotate] = MenuItemRotate.Text;
                trans[ribbonPageGroupSelection] = _f1a44_.Text;
                trans[ribbonPageGroupViewConnectorDescription] = MenuItemDisplayConnectorDescriptions.Text;
                trans[ribbonPageGroupViewTerminalDirection] = MenuItemDisplayTerminalDirections.Text;
                trans[ribbonPageGroupViewWindows] = MenuItemWindow.Text;
                trans[ribbonPageGroupOptions] = MenuItemOptions.Text;
                trans[ribbonPageGroupProfiles] = MenuItemProfiles.Text;
                trans[ribbonPageWindow] = MenuItemWindow.Text;
                trans[ribbonPageGroupToolWindows] = MenuItemWindow.Text;
                trans[ribbonGroupMessage] = SharedResources.TransProg("~MenuItemMessages");
                trans[ribbonGroupVirtualMeter] = SharedResources.TransProg("~MenuItemVirtualMeasuringInstrument");
                trans[ribbonGroupRepairMode] = SharedResources.TransProg("~TitleRepair");
                trans[ribbonPageGroupDidactics] = MenuItemDidactics.Text;
                trans[ribbonGroupFailureConfig] = SharedResources.TransProg("~LabelFailureModels");
                trans[ribbonGroupPresentation] = SharedResources.TransProg("~MenuItemPresentation");
                trans["ribbonPageGroupViewDisplayOptions"] = SharedResources.TransProg("~DoDisplay");
                trans["ribbonPageGroupUnits"] = SharedResources.TransProg("~PhysicalUnits");
                trans[ribbonGroupOPC] = SharedResources.TransProg("~OptionOPCConnection");
                #endregion
                #region Translations of Ribbon items
                // The exit group is labelled with the application name, not a translated string.
                trans[ribbonGroupExit] = AppName;
                trans["LabelColor"] = SharedResources.TransProg("~LabelColor");
                trans[barEditItemLineColor] = SharedResources.TransProg("~LabelLineColor");
                trans["ribbonPageDefaultStyle"] = SharedResources.TransProg("~LabelLineStyle");
                trans[barEditItemLineStyle] = SharedResources.TransProg("~LabelLineStyle");
                trans[barEditItemLineWidth] = SharedResources.TransProg("~LabelLineWidth");
                trans[barEditItemLineStart] = SharedResources.TransProg("~LineStart");
                trans[barEditItemLineEnd] = SharedResources.TransProg("~LineEnd");
                trans["T-Distributor"] = SharedResources.TransProg("~T-DistributorShortWord");
                trans["ConnectionLines"] = SharedResources.TransProg("~MenuItemSelectionConnectionLines");
                trans[barEditItemTriCon] = SharedResources.TransProg("~T-DistributorShortWord");
                trans[barEditItemDrawingLayers] = SharedResources.TransProg("~LabelLayer");
                trans[barEditItemProfiles] = SharedResources.TransProg("~MenuItemCustomProfile");
                trans[barEditItemFailureConfigurations] = SharedResources.TransProg("~TitleFailureConfiguration");
                trans[barEditItemWindows] = SharedResources.TransProg("~MenuItemWindowList");
                trans[barSubItemWindows] = SharedResources.TransProg("~MenuItemWindowList");
                trans["ribbonPage1"] = SharedResources.TransProg("~MenuItemFile");
                trans["backstageViewTabItemNew"] = SharedResources.TransProg("~MenuItemFileNew");
                trans["backstageViewTabItemOpen"] = SharedResources.TransProg("~MenuItemOpenFile");
                trans["backstageViewTabItemSave"] = SharedResources.TransProg("~MenuItemSaveFile");
                trans["backstageViewTabItemPrint"] = SharedResources.TransProg("~MenuItemPrintFile");
                trans["backstageViewButtonItemExit"] = SharedResources.TransProg("~MenuItemQuit");
                trans["backstageViewTabItemOpenRecentFiles"] = SharedResources.TransProg("~MenuItemRecentFiles");
                trans[barSubItemNew] = MenuItemNew.Text;
                trans[barButtonItemOpen] = SharedResources.TransProg("~MenuItemOpen");
                trans[barEditItemZoomText] = SharedResources.TransProg("~TabOptionsZoom");
                trans[barButtonItemRotate] = SharedResources.TransProg("~RotateCounterclockwise");
                trans[barButtonItemRotateRight] = SharedResources.TransProg("~RotateClockwise");
                trans[barButtonItemInsertTable] = SharedResources.TransProg("~TitleTable");
                trans[recentButtonItemOpenBrowse] = SharedResources.TransProg("~ButtonBrowse");
                trans[barButtonGroupAlignmentH] = SharedResources.TransProg("~HorizontalAlignment");
                trans[barButtonGroupAlignVertical] = SharedResources.TransProg("~VerticalAlignment");
                trans[barButtonItemCustomizeRibbon] = SharedResources.TransProg("~RibbonCustomizeFormCaption");
                trans[barButtonItemUndo] = SharedResources.TransProg("~MenuItemUndo");
                trans[barButtonItemRedo] = SharedResources.TransProg("~MenuItemRedo");
                trans[barButtonItemVirtualMeterX] = SharedResources.TransProg("~UniversalVirtualMeter");
                trans[barButtonItemVirtualMeterU] = SharedResources.TransProg("~ElectricVoltage");
                trans[barButtonItemVirtualMeterI] = SharedResources.TransProg("~ElectricCurrent");
                trans[barButtonItemVirtualMeterP] = SharedResources.TransProg("~PhysicalPressure");
                trans[barButtonItemVirtualMeterQ] = SharedResources.TransProg("~PhysicalFlowRate");
                trans[barButtonItemDidaSampleCircuits] = MenuItemSampleCircuits.Text;
                trans[barButtonItemidacticsMaterial] = MenuItemDidacticsMaterial.Text;
                // all other items are copied from a mapping of menu items to ribbon items
                foreach (string key in this.RibbonMenuMapping.Keys)
                {
                    // The per-key try means that one failing menu item cannot stop the remaining
                    // entries from being added.
                    try
                    {
                        // Entries set explicitly above take precedence; for example, a mapped undo
                        // item keeps the "~MenuItemUndo" text. The menu item's Text is passed
                        // through TransProg again.
                        if (!trans.ContainsKey(key)
                          && this.RibbonMenuMapping.ContainsKey(key))
                        {
                            // do not overwrite existing entries
                            trans[key] = GalriVia.SharedResources.TransProg(this.RibbonMenuMapping[key].Text);
                        }
                    }
                    catch { }
                }
                #endregion items
                #region remove trailing dots
                // Menu texts may end with dots, which are not wanted in the ribbon.
                // Therefore all strings are copied with TrimEnd of the dots.
                Dictionary<string, string> fin = new Dictionary<string, string>(trans.Count);
                // A null text would make TrimEnd throw here, and the catch would then return the
                // untrimmed dictionary.
                foreach (string key in trans.Keys)
                {
                    // TrimEnd removes every trailing dot, so "Open..." becomes "Open".
                    fin.Add(key, trans[key].TrimEnd('.'));
                }
                // A new dictionary is filled instead of editing trans in place, because a
                // dictionary cannot be modified while its keys are being enumerated.
                return fin;
                #endregion
            }
            catch { }
            return trans;
        }

        /// <summary>
        /// This function translates all ribbon accessable strings.
        /// </summary>
        public void TranslateRibbon()
        {
            // Calling this in menu mode, or before a ribbon exists, does nothing, because of the
            // visibility check below.
            try
            {
                if (this._f1a54_ == null
                  || this._f1a54_.Ribbon == null
                  || !this._f1a54_.Ribbon.Visible)
                {
                    return;
                }
                // The dictionary is rebuilt on every call, so it reflects the current language and
                // the current menu texts.
                Dictionary<string, string> trans = GetRibbonTranslations();
                // The wrapper applies the key-to-text map to the ribbon's elements.
                this._f1a54_.Translate(trans);
                return;
            }
            catch { }
            return;
        }


        /// <summary>
        /// This function tests if the item exists in the given menu.
        /// If not, then it searches the items of the menu for one with the same text.
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="item"></param>
        /// <returns>true, if item does definitly exist. This function may change item!</returns>
        private bool FindMenuItem(ToolStripMenuItem menu,
                            ref ToolStripMenuItem item)
        {
            // A null menu makes the first access throw, and the catch returns false.
            try
            {
                // An identity match in the direct drop-down items returns true and leaves item
                // unchanged.
                if (menu.DropDownItems.Contains(item))
                {
                    return true;
                }
                else
                {
                    // does not exist in the given menu, therefore search an item with the same text
                    foreach (ToolStripMenuItem mi in menu.DropDownItems.OfType<ToolStripMenuItem>())
                    {
                        // Only direct ToolStripMenuItem children are compared, so separators and
                        // nested submenus are ignored; the first item with equal text wins.
                        if (mi.Text == item.Text)
                        {
                            // Replaces the caller's reference with the matched item, so the caller
                            // then works on the instance that really belongs to this menu.
                            item = mi;
                            return true;
                        }
                    }
                }
            }
            catch { }
            // False when no item matches by reference or by text, or when an exception occurred.
            return false;
        }
    }
}
