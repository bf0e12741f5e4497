/*
 * Edits a parts-list configuration in a tabbed WinForms dialog and reports the results through
 * public fields. The constructor stores the configuration, circuit, optional placed object and
 * project, and PartsList_Load copies their state into the controls, unblocks PopulateList and
 * builds the attribute and layer lists. Change handlers keep the controls consistent and redraw a
 * preview through Update_, which lends the pending values to the shared configuration only while
 * it renders. OK copies control state into the public fields and lists. Whether a placed object
 * was passed decides which tabs are shown and which results are gathered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
    /// <summary>
    /// Settings dialog for a parts list. Only user_attribs_override_catalog_data and visible are
    /// written to pl; every other result is left in the public fields and lists for the caller to
    /// read after OK.
    /// </summary>
    public partial class PartsListDialog : Form
    {
        /// <summary>
        /// Circuit whose export table feeds the attribute list in this-circuit-only mode, and whose
        /// language and drawing layers the dialog reads; it must be non-null, since the constructor
        /// calls a method on it directly.
        /// </summary>
        private GalriVia.FTCircuit ref_circ;
        /// <summary>
        /// Configuration being edited. Load reads it, Update_ lends it to the preview renderer, and
        /// two settings are written back into it.
        /// </summary>
        private GalriVia.FTCircuit.PartsListConfiguration pl;
        private GalriVia.FTProject prj;
        /// <summary>
        /// Renderer that Update_ asks to draw pl into the preview bitmap.
        /// </summary>
        private PartsListCtrl.PartsListControl plf_ctrl;
        /// <summary>
        /// Placed parts-list object, or null. Non-null switches the dialog to drawing mode: the
        /// drawing-properties tab, layer list and lines-per-page stay, while the language tab and
        /// page header go.
        /// </summary>
        private GalriVia.FTComponent ref_pl_obj;
        /// <summary>
        /// IDs of checked circuits. PopulateList rebuilds it on each refresh, and OK rebuilds it
        /// only in selected-circuits mode, so in the other modes the caller reads the list from the
        /// last refresh (every listed circuit, or empty for this-circuit-only).
        /// </summary>
        public List<long> check_circ_ids;
        /// <summary>
        /// Filled only by OK in selected-circuits mode, in the same order as check_circ_ids;
        /// otherwise left as it was.
        /// </summary>
        public List<string> check_circ_names;
        /// <summary>
        /// Raw keys of the checked attributes (AttribListItem.str, not display text), in list
        /// order, set on OK.
        /// </summary>
        public List<string> check_attribs;
        /// <summary>
        /// Set from the font dialog; Load uses it to seed the dialog and Update_ uses it for the
        /// preview.
        /// </summary>
        public FontStyle plt_font_style;
        /// <summary>
        /// Lines of the page-header text box, or null on OK when the description is adopted
        /// instead.
        /// </summary>
        public string[] page_header;
        public bool align_right;
        public bool align_bottom;
        /// <summary>
        /// Set on OK only in drawing mode; 0 when the lines-per-page box is unchecked.
        /// </summary>
        public int lines_per_page;
        /// <summary>
        /// Degrees parsed on OK from the drawing tab; ParseScaleFloat keeps OK disabled unless the
        /// text lies within -360..360.
        /// </summary>
        public double rotation;
        /// <summary>
        /// Language ident from ref_circ._f2efc_(prj), used to translate attribute names and to
        /// preselect the language combo.
        /// </summary>
        private string lang;
        /// <summary>
        /// Result of the language tab: null when inheriting, else the chosen ident; untouched in
        /// drawing mode.
        /// </summary>
        public string selected_lang;
        /// <summary>
        /// Set by ParseScaleFloat when a scale or rotation box is invalid; ScaleOrRot_TextChanged
        /// clears it before it revalidates all three.
        /// </summary>
        private bool error;
        /// <summary>
        /// Languages offered in the combo; null leaves the combo empty.
        /// </summary>
        private GalriVia.AdoDb.LanguageDef[] avail_langs;
        /// <summary>
        /// Tab requested by the caller; Load honors only ListedAttributes and PrintOptions.
        /// </summary>
        private PartsListTab initial_tab;
        /// <summary>
        /// Fixed en-US format without user overrides, so scale and rotation text uses '.' as the
        /// decimal separator whatever the machine's culture.
        /// </summary>
        public static NumberFormatInfo number_format = new CultureInfo("en-US", false).NumberFormat;
        /// <summary>
        /// True until Load has seeded the controls, so radio-button events fired during setup do
        /// not rebuild the attribute list from half-set state.
        /// </summary>
        private bool suppress_update = true;

        /// <summary>
        /// Reads straight through to pl, so it follows the check box as soon as that changes, not
        /// only after OK.
        /// </summary>
        public bool user_attribs_override_catalog_data
        {
            get
            {
                return pl.user_attribs_override_catalog_data;
            }
        }

        /// <summary>
        /// Item of the attribute list box: it keeps the raw key in str and supplies the shown text
        /// through ToString.
        /// </summary>
        private class AttribListItem
        {
            public string str;
            private string lang;
            /// <summary>
            /// Three cases. The find-target column key shows a translated button label, and keys
            /// starting with '~' go through SharedResources._f343d_ with the item's language.
            /// Anything else is shown as the key plus a translated user-defined marker, so 'Color'
            /// appears as 'Color (&lt;translated marker&gt;)'.
            /// </summary>
            public override string ToString()
            {
                if (str == FTConst.ColumnHeaderFindTarget)
                {
                    return SharedResources.TransProg("~OptionFindTargetButton");
                }
                else if (str.StartsWith("~"))
                {
                    return SharedResources._f343d_(str, lang, false);
                }
                else
                {
                    return str + " (" + SharedResources.TransProg("~OptionUserDefinedAttribute") + ")";
                }
            }
            public AttribListItem(string s, string lang)
            {
                str = s;
                this.lang = lang;
            }
        }

        /// <summary>
        /// Tab to open first, passed to the constructor.
        /// </summary>
        public enum PartsListTab
        {
            TabPages,
            ListedAttributes,
            PrintOptions,
            DrawingProperties
        }

        #region tabpages

        /// <summary>
        /// Removes a page from the tab control and parks it in mTabPageRepository so FormClosed can
        /// dispose it. Calling it twice, or for a page already gone, does nothing.
        /// </summary>
        private void HideTabPage(TabPage page)
        {
            if (tabControlPartsList.TabPages.Contains(page))
            {
                tabControlPartsList.TabPages.Remove(page);
                if (!mTabPageRepository.Contains(page))
                {
                    mTabPageRepository.Add(page);
                }
            }
        }

        #endregion

        /// <summary>
        /// Load and Update_ read the font and preview settings below, so values a caller assigns
        /// before showing the dialog appear in the controls and preview; OK and the change handlers
        /// overwrite them.
        /// </summary>
        public string font_name = SharedResources.default_font;
        public double font_size = 10.0;

        public double line_spacing = 1.0;
        public double cell_spacing = 1.0;
        /// <summary>
        /// Grid color, where Color.Transparent means no grid. The default Black makes Load tick the
        /// grid box.
        /// </summary>
        public Color selected_color = Color.Black;
        public Color header_bg_color = Color.LightGray;
        public Color font_color = Color.Black;
        public bool repeat_column_header = true;
        public double scale_x = 1.0;
        public double scale_y = 1.0;
        public int layer = 1;

        /// <summary>
        /// Pages taken out by HideTabPage. They are no longer children of the tab control, so
        /// disposing the form does not reach them.
        /// </summary>
        private List<TabPage> mTabPageRepository = new List<TabPage>();

        /// <summary>
        /// Only stores its arguments and reads the layer and language; control state is seeded in
        /// PartsList_Load.
        /// </summary>
        public PartsListDialog(GalriVia.FTCircuit.PartsListConfiguration dpl, GalriVia.FTCircuit circuit, GalriVia.FTComponent pl_obj, GalriVia.FTProject project,
            PartsListCtrl.PartsListControl plf, GalriVia.AdoDb.LanguageDef[] dlangs, PartsListTab selected_tab)
        {
            InitializeComponent();
            // Needs the controls that InitializeComponent creates just before.
            SharedResources.TranslateControls(this);
            // Hands buttonHelp and the help handler to SharedResources.
            SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(this.PartListDialog_HelpButtonClicked));

            pl = dpl;
            ref_circ = circuit;
            prj = project;
            plf_ctrl = plf;
            ref_pl_obj = pl_obj;
            // The placed object's layer replaces the default of 1; OK later overwrites layer from
            // the combo.
            if (ref_pl_obj != null)
            {
                layer = ref_pl_obj.GraphProps.layer;
            }
            lang = ref_circ._f2efc_(prj);
            avail_langs = dlangs;
            initial_tab = selected_tab;
        }

        /// <summary>
        /// Rebuilds the attribute list from the checked circuits, or from ref_circ alone when only
        /// this circuit's components are included. It also replaces check_circ_ids with the IDs of
        /// the checked circuits. Keys in pl.attrib_list come first, checked and in that order; the
        /// other candidates follow, checked only when all attributes are listed.
        /// </summary>
        private void PopulateList()
        {
            // Returns early until Load clears the flag.
            if (suppress_update)
            {
                return;
            }
            checkedListBoxAttribs.SuspendLayout();
            checkedListBoxAttribs.Items.Clear();

            // Rebuilt from the circuit list's current checks.
            check_circ_ids = new List<long>(checkedListBoxCircuits.CheckedItems.Count);
            foreach (GalriVia.FTCircuit f in checkedListBoxCircuits.CheckedItems)
            {
                check_circ_ids.Add(f.ID);
            }

            // Candidate keys. The three fixed keys go first, then export-table keys, then the
            // find-target key.
            ArrayList al = new ArrayList();
            al.Add(FTConst.ObjectID);
            al.Add(FTConst.TitleLocation);
            al.Add(FTConst.TabConnectionLabels);
            Hashtable ht = new Hashtable();
            // Every mode but this-circuit-only scans the project circuits whose IDs are checked;
            // the else branch reads only ref_circ's export table.
            if (!radioButtonCircuitsDoShowNone.Checked)
            {
                if (prj != null && prj.circuit_tree != null)
                {
                    foreach (GalriVia.FTCircuit circ in prj.circuit_tree)
                    {
                        if (check_circ_ids.Contains(circ.ID) && circ.export_table.cells != null)
                        {
                            foreach (FTCircuit.ExportCell efql in circ.export_table.cells)
                            {
                                // A cell contributes _f2d_ when that is set, otherwise its text,
                                // and a key already in al is not added again.
                                if (efql._f2d_ != null)
                                {
                                    if (!al.Contains(efql._f2d_))
                                    {
                                        al.Add(efql._f2d_);
                                    }
                                }
                                else if ((!al.Contains(efql.text)) && (!ht.ContainsKey(efql.text)))
                                {
                                    al.Add(efql.text);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (ref_circ.export_table.cells != null)
                {
                    foreach (FTCircuit.ExportCell efqa in ref_circ.export_table.cells)
                    {
                        if (efqa._f2d_ != null)
                        {
                            if (!al.Contains(efqa._f2d_))
                            {
                                al.Add(efqa._f2d_);
                            }
                        }
                        else if ((!al.Contains(efqa.text)) && (!ht.ContainsKey(efqa.text)))
                        {
                            al.Add(efqa.text);
                        }
                    }
                }
            }

            // Appended after all circuit keys, so it is the last candidate.
            al.Add(FTConst.ColumnHeaderFindTarget);

            // for consistent ordering of attributes
            al.Insert(0, FTConst.ColumnHeaderNumberOfItems);
            // Inserting at 0 in reverse gives the order ColumnHeaderItemPos, ColumnHeaderNumberOfItems, ObjectID, TitleLocation,
            // TabConnectionLabels, the circuit attributes, then ColumnHeaderFindTarget. A circuit attribute equal to an
            // inserted key appears twice in al; added_attribs keeps the list box to one item.
            al.Insert(0, FTConst.ColumnHeaderItemPos);

            // Keys already placed in the list box. It keeps each key to one item even when al
            // holds it twice.
            Dictionary<string, bool> added_attribs = new Dictionary<string, bool>();
            // add attributes of this BOM by default
            if (pl.AttribCount() > 0)
            {
                // First pass: keys from pl.attrib_list that are still candidates, checked and in
                // pl's order.
                foreach (string att in pl.attrib_list)
                {
                    if (al.Contains(att) && !added_attribs.ContainsKey(att))
                    {
                        checkedListBoxAttribs.Items.Add(new AttribListItem(att, lang), true);
                        added_attribs[att] = true;
                        // With the override on, the key's SharedResources._f343d_ result is marked
                        // as well, so a candidate equal to that string is not listed a second
                        // time.
                        if (pl.user_attribs_override_catalog_data)
                        {
                            added_attribs[GalriVia.SharedResources._f343d_(att, lang, false)] = true;
                        }
                    }
                }
            }
            // Second pass: remaining candidates in al order, skipping any that pl.IsAttribSelected
            // reports. They start checked only in list-all mode.
            foreach (string att in al)
            {
                if (!pl.IsAttribSelected(att, lang) && !added_attribs.ContainsKey(att))
                {
                    checkedListBoxAttribs.Items.Add(new AttribListItem(att, lang), radioButtonAttribsAll.Checked);
                    added_attribs[att] = true;
                    if (pl.user_attribs_override_catalog_data)
                    {
                        added_attribs[GalriVia.SharedResources._f343d_(att, lang, false)] = true;
                    }
                }
            }

            checkedListBoxAttribs.ResumeLayout();
        }

        /// <summary>
        /// Fills the layer combo with layers 1 to 255, item index = layer - 1, and selects the
        /// placed object's layer. Without a placed object it hides the combo and its label.
        /// </summary>
        private void PopulateLayerList()
        {
            if (ref_pl_obj != null)
            {
                comboBoxDrawingLayer.SuspendLayout();
                comboBoxDrawingLayer.Items.Clear();
                for (int i = 1; i < 256; ++i)
                {
                    // Missing layer slots are created on ref_circ so each entry has a description
                    // to show; this writes into the circuit even if the dialog is cancelled.
                    if (ref_circ.DrawingLayers.Layers[i] == null)
                    {
                        ref_circ.DrawingLayers.Layers[i] = new FTCircuit.DrawingLayer();
                    }
                    string d = ref_circ.DrawingLayers.Layers[i].description != null ? ref_circ.DrawingLayers.Layers[i].description : "";
                    comboBoxDrawingLayer.Items.Add(i.ToString() + " " + d);
                }
                int l = ref_pl_obj.GraphProps.layer;
                // Values outside 0..255 fall back to layer 1. Layer 3, for example, selects index
                // 2.
                if (l < 0 || l > 255)
                {
                    l = 1;
                }
                comboBoxDrawingLayer.SelectedIndex = l - 1;
                comboBoxDrawingLayer.ResumeLayout();
            }
            else
            {
                comboBoxDrawingLayer.Visible = labelDrawingLayer.Visible = false;
            }
        }

        /// <summary>
        /// Seeds all controls from pl and the public fields, then turns on list updates and fills
        /// the lists. Setting the radio buttons here fires OptionSourceCheckedChanged, which leaves
        /// the attribute list alone while suppress_update is true.
        /// </summary>
        private void PartsList_Load(object sender, System.EventArgs e)
        {
            checkedListBoxCircuits.SuspendLayout();
            // The check box shows the inverse of pl.visible, and OK writes the inverse back.
            checkBoxHideGlobalObjects.Checked = !pl.visible;
            radioButtonCircuitsAll.Checked = pl._f2e6c_ == GalriVia.FTCircuit.PartsListConfiguration._f2e6b_.ShowAll;
            radioButtonCircuitsSelected.Checked = pl._f2e6c_ == GalriVia.FTCircuit.PartsListConfiguration._f2e6b_.ShowSelected;
            radioButtonCircuitsDoShowNone.Checked = pl._f2e6c_ == GalriVia.FTCircuit.PartsListConfiguration._f2e6b_.DontShow;
            // The circuit list is filled only when the project has a circuit tree and
            // prj._f2e71_(ref_circ) holds. Circuits flagged _f2daf_ or _f2db1_ are skipped.
            if (prj != null && prj.circuit_tree != null && prj._f2e71_(ref_circ))
            {
                foreach (GalriVia.FTCircuit circ in prj.circuit_tree)
                {
                    if (circ._f2daf_ || circ._f2db1_)
                    {
                        continue;
                    }
                    // A circuit starts checked in all-circuits mode, or when pl._f2e71_(circ, prj)
                    // says so.
                    checkedListBoxCircuits.Items.Add(circ, radioButtonCircuitsAll.Checked || pl._f2e71_(circ, prj));
                }
            }
            else
            {
                // Without a usable project tree, only this circuit can be the source, so the other
                // two modes are disabled.
                radioButtonCircuitsDoShowNone.Checked = true;
                radioButtonCircuitsAll.Enabled = radioButtonCircuitsSelected.Enabled = false;
            }
            checkedListBoxCircuits.Enabled = radioButtonCircuitsSelected.Checked;
            checkedListBoxCircuits.ResumeLayout();

            radioButtonAttribsAll.Checked = pl.connected_drawings == GalriVia.FTCircuit.PartsListConfiguration._f2ea5_.ListAllAttribs;
            radioButtonAttribsSelected.Checked = pl.connected_drawings == GalriVia.FTCircuit.PartsListConfiguration._f2ea5_.ListSelectedAttribs;
            checkBoxUseUserAttribsOnly.Checked = pl.user_attribs_override_catalog_data;

            // From here on PopulateList runs; the first call comes now that the radio buttons and
            // circuit checks are final.
            suppress_update = false;
            PopulateList();
            PopulateLayerList();
            fontDialogPartListSettings.Font = SharedResources.GetFont(null, font_name, font_size, plt_font_style);
            // Spacing factors are shown as whole percent: 1.0 shows as 100 and 1.255 as 125.
            // Setting the text fires the TextChanged handler, which parses it back and redraws.
            textBoxSpaceX.Text = string.Format("{0:D}", (int)(line_spacing * 100.0));
            textBoxSpaceY.Text = string.Format("{0:D}", (int)(cell_spacing * 100.0));

            // Any color but Transparent means the grid is on. Ticking the box fires
            // checkBoxGrid_CheckedChanged and a preview redraw.
            if (selected_color != Color.Transparent)
            {
                checkBoxGrid.Checked = true;
                colorControlGrid.color = selected_color;
            }
            colorControlGrid.Enabled = checkBoxGrid.Checked;
            // Color picks call back into the dialog to update the field and redraw.
            colorControlGrid.ColorCallBack = new LineCtrls.ColorCallBackDelegate(GridColorChanged);

            colorControlHeaderBackground.color = header_bg_color;
            colorControlHeaderBackground.ColorCallBack = new LineCtrls.ColorCallBackDelegate(HeaderBgColorChanged);

            // Drawing mode: the language tab and page-header controls go away, and lines per page
            // becomes available.
            if (ref_pl_obj != null)
            {
                HideTabPage(tabPageOptionsLanguage);
                tabPagePrintOptions.Text = SharedResources.TransProg("~TabPartsListAppearance");
                groupBoxPageHeader.Visible = false;
                checkBoxRepeatColumnHeader.Visible = false;
                // Shifts the lines-per-page pair left into the hidden repeat-header slot. With the
                // designer positions, off is 290 - 17 = 273, which moves the number field from 461
                // to 188.
                int off = checkBoxLinesPerPage.Left - checkBoxRepeatColumnHeader.Left;
                checkBoxLinesPerPage.Left = checkBoxRepeatColumnHeader.Left; // move checkbox to the left
                numericUpDownLinesPerPage.Left -= off; // keep the number field next to it

                // The designer limits the control to 0..10000. Setting it fires
                // numericUpDownLinesPerPage_ValueChanged, which ticks the box for a positive
                // count; the explicit check below gives the same result.
                numericUpDownLinesPerPage.Value = pl._f1227_;
                if (pl._f1227_ > 0)
                {
                    checkBoxLinesPerPage.Checked = true;
                }
                numericUpDownLinesPerPage.Enabled = checkBoxLinesPerPage.Checked;

                checkBoxLinesPerPage.Visible = numericUpDownLinesPerPage.Visible = true;

                // alignment options
                radioButtonHorizontalAlignmentLeft.Checked = !pl._f245_;
                radioButtonHorizontalAlignmentRight.Checked = pl._f245_;
                radioButtonVerticalAlignmentTop.Checked = !pl._f246_;
                radioButtonVerticalAlignmentBottom.Checked = pl._f246_;

                // parse scales
                textBoxScaleX.Text = string.Format(number_format, "{0:G}", ref_pl_obj.GraphProps._f247_);
                // Formatted with number_format, the same format that ParseScaleFloat and OK use to
                // read it back.
                textBoxScaleY.Text = string.Format(number_format, "{0:G}", ref_pl_obj.GraphProps._f248_);
                textBoxRotation.Text = string.Format(number_format, "{0:G}", ref_pl_obj.GraphProps.rotation);
            }
            else
            {
                // Schematic mode: the drawing tab is hidden, so OK skips alignment, scale and
                // rotation.
                HideTabPage(tabPageDrawingProperties);
                checkBoxRepeatColumnHeader.Checked = repeat_column_header;
                // The header text box is editable only while the description is not adopted.
                textBoxPartsListPageHeader.Enabled = !checkBoxPartsListAdoptDescription.Checked;

                // lines per page can only be set for a placed parts list
                checkBoxLinesPerPage.Visible = numericUpDownLinesPerPage.Visible = false;

                if (avail_langs != null)
                {
                    // This loop variable shadows the field, hence this.lang in the comparison
                    // below. Each entry is a new LanguageDef with display_text filled from
                    // SharedResources._f343d_, so the items in avail_langs are not modified.
                    foreach (GalriVia.AdoDb.LanguageDef lang in avail_langs)
                    {
                        GalriVia.AdoDb.LanguageDef t = new GalriVia.AdoDb.LanguageDef();
                        t.ident = lang.ident;
                        t.name_id = lang.name_id;
                        t.display_text = GalriVia.SharedResources._f343d_(lang.name_id, lang.ident, false);
                        comboBoxLanguage.Items.Add(t);
                        if (this.lang == t.ident)
                        {
                            comboBoxLanguage.SelectedItem = t;
                        }
                    }
                }

                // A circuit with no language of its own inherits one, so the inherit box starts
                // ticked, its handler reselects the combo, and the combo is disabled.
                if (ref_circ._f22fb_ == null)
                {
                    checkBoxInheritLanguge.Checked = true;
                    comboBoxLanguage.Enabled = false;
                }
            }

            // Only two tabs can be preselected, and only if they are still present; other requests
            // leave the first tab selected. Errors here are ignored.
            try
            {
                if (initial_tab == PartsListTab.ListedAttributes && tabControlPartsList.TabPages.Contains(tabPageListedAttribs))
                {
                    tabControlPartsList.SelectedTab = tabPageListedAttribs;
                }
                if (initial_tab == PartsListTab.PrintOptions && tabControlPartsList.TabPages.Contains(tabPagePrintOptions))
                {
                    tabControlPartsList.SelectedTab = tabPagePrintOptions;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Shared by all five source and attribute radio buttons. Outside selected-circuits mode
        /// the circuit checks are forced to match the mode (all checked or none) before
        /// PopulateList reads them, and outside list-selected mode the attribute checks are forced
        /// in the same way. A radio switch raises this for both buttons involved.
        /// </summary>
        private void OptionSourceCheckedChanged(object sender, System.EventArgs e)
        {
            checkedListBoxCircuits.Enabled = radioButtonCircuitsSelected.Checked;
            if (!radioButtonCircuitsSelected.Checked) // set check state
            {
                bool c = radioButtonCircuitsAll.Checked;
                for (int i = 0; i < checkedListBoxCircuits.Items.Count; ++i)
                {
                    checkedListBoxCircuits.SetItemChecked(i, c);
                }
            }

            PopulateList();

            // Attribute checks are editable only in list-selected mode.
            checkedListBoxAttribs.Enabled = radioButtonAttribsSelected.Checked;
            if (!radioButtonAttribsSelected.Checked) // set check state
            {
                bool c = radioButtonAttribsAll.Checked;
                for (int i = 0; i < checkedListBoxAttribs.Items.Count; ++i)
                {
                    checkedListBoxAttribs.SetItemChecked(i, c);
                }
            }
        }

        /// <summary>
        /// Switches to list-selected mode first, which rebuilds the list if the mode changed, then
        /// checks every item.
        /// </summary>
        private void buttonSelectAll_Click(object sender, System.EventArgs e)
        {
            radioButtonAttribsSelected.Checked = true;
            for (int i = 0; i < checkedListBoxAttribs.Items.Count; ++i)
            {
                checkedListBoxAttribs.SetItemChecked(i, true);
            }
        }

        private void buttonInvertSelection_Click(object sender, System.EventArgs e)
        {
            radioButtonAttribsSelected.Checked = true;
            for (int i = 0; i < checkedListBoxAttribs.Items.Count; ++i)
            {
                // Each index reads only its own state, so flipping earlier items does not affect
                // later ones.
                checkedListBoxAttribs.SetItemChecked(i, !checkedListBoxAttribs.CheckedIndices.Contains(i));
            }
        }

        /// <summary>
        /// Runs before the form closes with the DialogResult.OK set in the designer. It writes only
        /// two settings into pl; everything else goes to public fields.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            pl.user_attribs_override_catalog_data = checkBoxUseUserAttribsOnly.Checked;
            pl.visible = !checkBoxHideGlobalObjects.Checked;
            // Names and IDs are gathered together only in selected-circuits mode; otherwise
            // check_circ_ids keeps what PopulateList last built.
            if (radioButtonCircuitsSelected.Checked)
            {
                check_circ_ids = new List<long>(checkedListBoxCircuits.CheckedItems.Count);
                check_circ_names = new List<string>(checkedListBoxCircuits.CheckedItems.Count);
                foreach (GalriVia.FTCircuit circ in checkedListBoxCircuits.CheckedItems)
                {
                    check_circ_ids.Add(circ.ID);
                    if (prj != null && prj.circuit_tree != null)
                    {
                        // The name comes from the project tree when one exists, else from the
                        // reference circuit's _f2ed1_ for every entry.
                        check_circ_names.Add(prj.circuit_tree._f4358_(circ));
                    }
                    else
                    {
                        check_circ_names.Add(ref_circ._f2ed1_);
                    }
                }
            }
            check_attribs = new List<string>(checkedListBoxAttribs.CheckedItems.Count);
            foreach (AttribListItem item in checkedListBoxAttribs.CheckedItems)
            {
                check_attribs.Add(item.str);
            }

            try
            {
                // Same rule as the TextChanged handlers: the percent is divided by 100 and
                // accepted only below 10 in magnitude, so 250 gives 2.5 but 1000 gives 10.0 and
                // keeps the old value. Unparsable text leaves the value as it was, and a failure
                // on the first box also skips the second.
                double sx = double.Parse(textBoxSpaceX.Text) / 100.0;
                if (Math.Abs(sx) < 10.0)
                {
                    line_spacing = sx;
                }
                double sy = double.Parse(textBoxSpaceY.Text) / 100.0;
                if (Math.Abs(sy) < 10.0)
                {
                    cell_spacing = sy;
                }
            }
            catch (Exception) { }

            // Transparent tells the caller there is no grid.
            if (checkBoxGrid.Checked)
            {
                selected_color = colorControlGrid.color;
            }
            else
            {
                selected_color = Color.Transparent;
            }

            this.header_bg_color = colorControlHeaderBackground.color;
            repeat_column_header = checkBoxRepeatColumnHeader.Checked;
            // A null header means the description is adopted.
            this.page_header = !checkBoxPartsListAdoptDescription.Checked ? textBoxPartsListPageHeader.Lines : null;
            try
            {
                // Lines per page is reported only in drawing mode; elsewhere the field keeps its
                // value.
                if (ref_pl_obj != null)
                {
                    if (checkBoxLinesPerPage.Checked)
                    {
                        this.lines_per_page = (int)numericUpDownLinesPerPage.Value;
                    }
                    else
                    {
                        this.lines_per_page = 0;
                    }
                }
            }
            catch (Exception) { }

            try
            {
                // Alignment, scales and rotation are read only when the drawing tab is shown.
                // Commas become dots before parsing with number_format, so '1,5' reads as 1.5; if
                // one parse throws, the values after it keep their previous contents.
                if (tabControlPartsList.TabPages.Contains(tabPageDrawingProperties))
                {
                    this.align_right = radioButtonHorizontalAlignmentRight.Checked;
                    this.align_bottom = radioButtonVerticalAlignmentBottom.Checked;
                    scale_x = double.Parse(textBoxScaleX.Text.Replace(',', '.'), number_format);
                    scale_y = double.Parse(textBoxScaleY.Text.Replace(',', '.'), number_format);
                    rotation = double.Parse(textBoxRotation.Text.Replace(',', '.'), number_format);
                }
            }
            catch (Exception) { }

            // Turns the combo index back into a layer number: index 2 gives layer 3.
            layer = comboBoxDrawingLayer.SelectedIndex + 1;

            // The language result exists only in schematic mode. It starts as the circuit's own
            // setting, and inheriting sets null and returns, since this is the handler's last
            // step. Otherwise the selected combo item's ident wins, and with nothing selected the
            // circuit's own value stays.
            if (tabControlPartsList.TabPages.Contains(tabPageOptionsLanguage))
            {
                selected_lang = ref_circ._f22fb_;
                if (checkBoxInheritLanguge.Checked)
                {
                    selected_lang = null;
                    return;
                }

                if (comboBoxLanguage.SelectedItem != null && comboBoxLanguage.SelectedItem is GalriVia.AdoDb.LanguageDef)
                {
                    GalriVia.AdoDb.LanguageDef t = (GalriVia.AdoDb.LanguageDef)comboBoxLanguage.SelectedItem;
                    selected_lang = t.ident;
                }
            }
        }

        /// <summary>
        /// Captures name, size and style only when the font dialog returns OK, then redraws;
        /// exceptions are swallowed.
        /// </summary>
        private void buttonFont_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (fontDialogPartListSettings.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    font_name = fontDialogPartListSettings.Font.Name;
                    font_size = fontDialogPartListSettings.Font.Size;
                    plt_font_style = fontDialogPartListSettings.Font.Style;
                    Update_();
                }
            }
            catch (Exception) { }
        }

        private void checkBoxGrid_CheckedChanged(object sender, System.EventArgs e)
        {
            colorControlGrid.Enabled = checkBoxGrid.Checked;
            Update_();
        }

        /// <summary>
        /// The chosen color goes into font_color, which Update_ passes into pl for the preview.
        /// </summary>
        private void buttonColor_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (colorDialogPartListGrid.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    font_color = colorDialogPartListGrid.Color;
                    Update_();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Draws the preview into a fresh bitmap the size of PreviewBox. The dialog's pending
        /// values are copied into pl, plf_ctrl._f2ebf_ renders pl, and the saved originals are put
        /// back. An exception ends the redraw without a new image.
        /// </summary>
        private void Update_()
        {
            Graphics g = PreviewBox.CreateGraphics();
            try
            {
                int width = 0;
                int height = 0;
                Bitmap bmap = new Bitmap(PreviewBox.ClientRectangle.Width, PreviewBox.ClientRectangle.Height);
                Graphics tmp = Graphics.FromImage(bmap);
                tmp.Clear(Color.FromKnownColor(KnownColor.Window));

                // Saves each pl value that is overwritten below.
                string f = pl.font_name;
                double i = pl._f241_;
                FontStyle j = pl._f242_;
                Color k = pl._f243_;
                double h = pl._f2638_, v = pl._f2639_;
                Color l = pl._f263a_;
                Color m = pl.header_bg_color;
                bool n = pl._f263c_;
                bool p = pl.group_components;
                string[] q = pl._f263d_;

                pl.font_name = this.font_name;
                pl._f241_ = this.font_size;
                pl._f242_ = this.plt_font_style;
                pl._f243_ = this.font_color;
                pl._f2638_ = this.line_spacing;
                pl._f2639_ = this.cell_spacing;
                // The grid color follows the check box directly here, not only selected_color.
                pl._f263a_ = checkBoxGrid.Checked ? this.selected_color : Color.Transparent;
                pl.header_bg_color = this.header_bg_color;
                pl._f263c_ = this.repeat_column_header;
                // Same null rule for the header as OK uses.
                pl._f263d_ = checkBoxPartsListAdoptDescription.Checked ? null : this.page_header;
                // Accumulated mode sets group_components; the single-position button clears it.
                pl.group_components = radioButtonPartsListAccumulated.Checked;

                // Renders into the off-screen graphics at scale 1.0 within the preview's client
                // rectangle. Width and height come back by ref and are not read afterwards.
                plf_ctrl._f2ebf_(pl, ref_circ._f2ed1_, tmp, ref width, ref height, PreviewBox.ClientRectangle, 1.0, false);

                // Restores each field set above, pair by pair.
                pl.font_name = f;
                pl._f241_ = i;
                pl._f242_ = j;
                pl._f243_ = k;
                pl._f2638_ = h;
                pl._f2639_ = v;
                pl._f263a_ = l;
                pl.header_bg_color = m;
                pl._f263c_ = n;
                pl._f263d_ = q;
                pl.group_components = p;

                tmp.Dispose();
                // Hands the finished bitmap to the picture box; tmp was disposed first because
                // drawing is done.
                PreviewBox.Image = bmap;
            }
            catch (Exception) { }
            g.Dispose();
        }

        /// <summary>
        /// Callback from colorControlGrid: stores the color and redraws.
        /// </summary>
        public void GridColorChanged(Color color)
        {
            this.selected_color = color;
            this.Update_();
        }
        public void HeaderBgColorChanged(Color color)
        {
            this.header_bg_color = color;
            this.Update_();
        }

        /// <summary>
        /// Parses the percent text as typed, using the current culture. Magnitudes of 10.0 or more
        /// (text 1000 and up) and unparsable text keep the previous factor, but the preview is
        /// redrawn anyway.
        /// </summary>
        private void textBoxSpaceX_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                double sx = double.Parse(textBoxSpaceX.Text) / 100.0;
                if (Math.Abs(sx) < 10.0)
                {
                    line_spacing = sx;
                }
            }
            catch (Exception) { }
            Update_();
        }

        /// <summary>
        /// Same rule for cell spacing.
        /// </summary>
        private void textBoxSpaceY_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                double sy = double.Parse(textBoxSpaceY.Text) / 100.0;
                if (Math.Abs(sy) < 10.0)
                {
                    cell_spacing = sy;
                }
            }
            catch (Exception) { }
            Update_();
        }

        private void checkBoxRepeatColumnHeader_CheckedChanged(object sender, System.EventArgs e)
        {
            Update_();
        }

        /// <summary>
        /// Stores the lines as typed, so the preview and OK see the latest header.
        /// </summary>
        private void textBoxPartsListPageHeader_TextChanged(object sender, System.EventArgs e)
        {
            this.page_header = textBoxPartsListPageHeader.Lines;
            this.Update_();
        }

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            SharedResources.OpenHelp(this, "dialog-partslist-props");
        }

        /// <summary>
        /// Cancels the default help handling and opens the same help topic as the help button.
        /// </summary>
        private void PartListDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            this.buttonHelp_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Grouping shows only in the preview, so the redraw runs only while that tab is selected.
        /// </summary>
        private void radioButtonPartsListAccumulated_CheckedChanged(object sender, EventArgs e)
        {
            if (this.tabControlPartsList.SelectedTab == tabPagePrintOptions)
            {
                Update_();
            }
        }

        private void radioButtonPartsListSinglePosition_CheckedChanged(object sender, EventArgs e)
        {
            if (this.tabControlPartsList.SelectedTab == tabPagePrintOptions)
            {
                Update_();
            }
        }

        /// <summary>
        /// Clearing AcceptButton while the multiline header box has focus lets Enter add a line
        /// instead of triggering OK; Leave restores it.
        /// </summary>
        private void textBoxPartsListPageHeader_Enter(object sender, EventArgs e)
        {
            this.AcceptButton = null;
        }

        private void textBoxPartsListPageHeader_Leave(object sender, EventArgs e)
        {
            this.AcceptButton = this.ButtonOK;
        }

        /// <summary>
        /// Acts only in schematic mode, where the page-header controls are visible.
        /// </summary>
        private void checkBoxPartsListAdoptDescription_CheckedChanged(object sender, EventArgs e)
        {
            if (ref_pl_obj == null)
            {
                textBoxPartsListPageHeader.Enabled = !checkBoxPartsListAdoptDescription.Checked;
                if (!checkBoxPartsListAdoptDescription.Checked)
                {
                    this.page_header = textBoxPartsListPageHeader.Lines;
                }
                Update_();
            }
        }

        /// <summary>
        /// Setting the texts fires ScaleOrRot_TextChanged, which revalidates them and re-enables
        /// OK.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            textBoxScaleX.Text = "1";
            textBoxScaleY.Text = "1";
            textBoxRotation.Text = "0";
            radioButtonHorizontalAlignmentLeft.Checked = true;
            radioButtonVerticalAlignmentTop.Checked = true;
        }

        /// <summary>
        /// Validates one box, colors it red on failure and sets error. Scales need 0.01 &lt;= |f|
        /// &lt;= 100 and rotation |f| &lt;= 360; empty text counts as 0, which fails for a scale
        /// but passes for rotation. A scale of '0,005' parses as 0.005 and fails, while a rotation
        /// of '-360' passes.
        /// </summary>
        private void ParseScaleFloat(object sender)
        {
            TextBox tb = (TextBox)sender;
            try
            {
                double f = (tb.Text.Length < 1) ? (0.0) : (double.Parse(tb.Text.Replace(',', '.'), PartsListDialog.number_format));
                if (tb == textBoxScaleX || tb == textBoxScaleY)
                {
                    if (Math.Abs(f) < 0.01 || Math.Abs(f) > 100.0)
                    {
                        tb.ForeColor = Color.Red;
                        this.error = true;
                        return;
                    }
                }
                else
                {
                    if (tb == textBoxRotation)
                    {
                        if (Math.Abs(f) > 360.0)
                        {
                            tb.ForeColor = Color.Red;
                            this.error = true;
                            return;
                        }
                    }
                }
                // Valid input restores the default color, undoing an earlier red.
                tb.ForeColor = Control.DefaultForeColor;
            }
            catch (Exception)
            {
                tb.ForeColor = Color.Red;
                this.error = true;
                return;
            }
        }

        /// <summary>
        /// Re-checks all three boxes on any edit, because error is shared; OK is enabled only when
        /// none failed. Nothing runs in schematic mode, where the tab is hidden.
        /// </summary>
        private void ScaleOrRot_TextChanged(object sender, EventArgs e)
        {
            if (ref_pl_obj != null && tabControlPartsList.TabPages.Contains(tabPageDrawingProperties))
            {
                this.error = false;
                ParseScaleFloat(textBoxScaleX);
                ParseScaleFloat(textBoxScaleY);
                ParseScaleFloat(textBoxRotation);
                this.ButtonOK.Enabled = !this.error;
            }
        }

        /// <summary>
        /// Finds the language the circuit would resolve to with or without its own setting and
        /// selects it in the combo; 'ENUS' is used when there is no circuit.
        /// </summary>
        private void checkBoxInheritLanguge_CheckedChanged(object sender, EventArgs e)
        {
            if (tabControlPartsList.TabPages.Contains(tabPageOptionsLanguage))
            {
                // set default value
                string lang = "ENUS";
                if (ref_circ != null)
                {
                    // circuit's own lang
                    string own_lang = ref_circ._f22fb_;
                    // fake inheritance for %LANG% substitution
                    if (checkBoxInheritLanguge.Checked)
                    {
                        // Clearing the circuit's own value for the lookup makes _f2efc_ resolve as
                        // inherited; the next step puts the original back.
                        ref_circ._f22fb_ = null;
                    }
                    lang = ref_circ._f2efc_(prj);
                    // restore own circuit lang
                    ref_circ._f22fb_ = own_lang;
                }
                // No match leaves the current selection unchanged.
                foreach (GalriVia.AdoDb.LanguageDef t in comboBoxLanguage.Items)
                {
                    if (t.ident == lang)
                    {
                        comboBoxLanguage.SelectedItem = t;
                        break;
                    }
                }
                comboBoxLanguage.Enabled = !checkBoxInheritLanguge.Checked;
            }
        }

        private void checkBoxLinesPerPage_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownLinesPerPage.Enabled = checkBoxLinesPerPage.Checked;
        }

        /// <summary>
        /// A positive count ticks the box. Zero unticks it, which also disables the field through
        /// the box's CheckedChanged handler.
        /// </summary>
        private void numericUpDownLinesPerPage_ValueChanged(object sender, System.EventArgs e)
        {
            checkBoxLinesPerPage.Checked = numericUpDownLinesPerPage.Value > 0;
        }

        /// <summary>
        /// Disposes the pages that HideTabPage removed. Any page still shown is first dropped from
        /// the repository, because the tab control disposes its own pages along with the form.
        /// </summary>
        private void PartsListDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (TabPage tab in tabControlPartsList.TabPages)
            {
                if (mTabPageRepository.Contains(tab))
                {
                    mTabPageRepository.Remove(tab);
                }
            }
            foreach (TabPage tab in mTabPageRepository)
            {
                tab.Dispose();
            }
        }

        /// <summary>
        /// Written to pl at once, not on OK, because PopulateList reads the flag from pl to decide
        /// which extra keys it marks; the change stays in pl even if the dialog is cancelled.
        /// </summary>
        private void checkBoxUseUserAttribsOnly_CheckedChanged(object sender, EventArgs e)
        {
            pl.user_attribs_override_catalog_data = checkBoxUseUserAttribsOnly.Checked;
            PopulateList();
        }

        /// <summary>
        /// Designer dispose; hidden tab pages are handled in FormClosed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. It sets the OK and Cancel DialogResults, the form's accept and cancel
        /// buttons and the 0..10000 range for lines per page, and it wires the control events. The
        /// help-request and color callbacks are attached in the constructor and in Load instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkedListBoxCircuits = new System.Windows.Forms.CheckedListBox();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.radioButtonCircuitsDoShowNone = new System.Windows.Forms.RadioButton();
            this.radioButtonCircuitsAll = new System.Windows.Forms.RadioButton();
            this.radioButtonCircuitsSelected = new System.Windows.Forms.RadioButton();
            this.tabControlPartsList = new System.Windows.Forms.TabControl();
            this.tabPageIncludedCircuits = new System.Windows.Forms.TabPage();
            this.tabPageListedAttribs = new System.Windows.Forms.TabPage();
            this.checkBoxUseUserAttribsOnly = new System.Windows.Forms.CheckBox();
            this.buttonInvertSelection = new System.Windows.Forms.Button();
            this.buttonSelectAll = new System.Windows.Forms.Button();
            this.radioButtonAttribsSelected = new System.Windows.Forms.RadioButton();
            this.radioButtonAttribsAll = new System.Windows.Forms.RadioButton();
            this.checkedListBoxAttribs = new System.Windows.Forms.CheckedListBox();
            this.tabPagePrintOptions = new System.Windows.Forms.TabPage();
            this.checkBoxLinesPerPage = new System.Windows.Forms.CheckBox();
            this.numericUpDownLinesPerPage = new System.Windows.Forms.NumericUpDown();
            this.groupBoxColumnHeader = new System.Windows.Forms.GroupBox();
            this.colorControlHeaderBackground = new LineCtrls.ColorControl();
            this.labelBackgroundColor = new System.Windows.Forms.Label();
            this.groupBoxPageHeader = new System.Windows.Forms.GroupBox();
            this.checkBoxPartsListAdoptDescription = new System.Windows.Forms.CheckBox();
            this.textBoxPartsListPageHeader = new System.Windows.Forms.TextBox();
            this.PreviewBox = new System.Windows.Forms.PictureBox();
            this.buttonColor = new System.Windows.Forms.Button();
            this.checkBoxRepeatColumnHeader = new System.Windows.Forms.CheckBox();
            this.groupBoxTableLattice = new System.Windows.Forms.GroupBox();
            this.checkBoxGrid = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.colorControlGrid = new LineCtrls.ColorControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelPercentY = new System.Windows.Forms.Label();
            this.labelPercentX = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxSpaceX = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxSpaceY = new System.Windows.Forms.TextBox();
            this.buttonFont = new System.Windows.Forms.Button();
            this.tabPageDrawingProperties = new System.Windows.Forms.TabPage();
            this.buttonReset = new System.Windows.Forms.Button();
            this.groupBoxAnchorPosition = new System.Windows.Forms.GroupBox();
            this.groupBoxVerticalAlignment = new System.Windows.Forms.GroupBox();
            this.radioButtonVerticalAlignmentTop = new System.Windows.Forms.RadioButton();
            this.radioButtonVerticalAlignmentBottom = new System.Windows.Forms.RadioButton();
            this.groupBoxHorizontalAlignment = new System.Windows.Forms.GroupBox();
            this.radioButtonHorizontalAlignmentRight = new System.Windows.Forms.RadioButton();
            this.radioButtonHorizontalAlignmentLeft = new System.Windows.Forms.RadioButton();
            this.groupBoxScale = new System.Windows.Forms.GroupBox();
            this.labelScaleY = new System.Windows.Forms.Label();
            this.labelScaleX = new System.Windows.Forms.Label();
            this.textBoxScaleX = new System.Windows.Forms.TextBox();
            this.textBoxScaleY = new System.Windows.Forms.TextBox();
            this.labelDegrees = new System.Windows.Forms.Label();
            this.labelRotation = new System.Windows.Forms.Label();
            this.textBoxRotation = new System.Windows.Forms.TextBox();
            this.tabPageOptionsLanguage = new System.Windows.Forms.TabPage();
            this.groupBoxLanguageNote = new System.Windows.Forms.GroupBox();
            this.labelNoteLanguage = new System.Windows.Forms.Label();
            this.checkBoxInheritLanguge = new System.Windows.Forms.CheckBox();
            this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.labelLanguage = new System.Windows.Forms.Label();
            this.fontDialogPartListSettings = new System.Windows.Forms.FontDialog();
            this.colorDialogPartListGrid = new System.Windows.Forms.ColorDialog();
            this.radioButtonPartsListAccumulated = new System.Windows.Forms.RadioButton();
            this.radioButtonPartsListSinglePosition = new System.Windows.Forms.RadioButton();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.checkBoxSortAsNumber = new System.Windows.Forms.CheckBox();
            this.comboBoxDrawingLayer = new System.Windows.Forms.ComboBox();
            this.labelDrawingLayer = new System.Windows.Forms.Label();
            this.checkBoxHideGlobalObjects = new System.Windows.Forms.CheckBox();
            this.tabControlPartsList.SuspendLayout();
            this.tabPageIncludedCircuits.SuspendLayout();
            this.tabPageListedAttribs.SuspendLayout();
            this.tabPagePrintOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLinesPerPage)).BeginInit();
            this.groupBoxColumnHeader.SuspendLayout();
            this.groupBoxPageHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PreviewBox)).BeginInit();
            this.groupBoxTableLattice.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPageDrawingProperties.SuspendLayout();
            this.groupBoxAnchorPosition.SuspendLayout();
            this.groupBoxVerticalAlignment.SuspendLayout();
            this.groupBoxHorizontalAlignment.SuspendLayout();
            this.groupBoxScale.SuspendLayout();
            this.tabPageOptionsLanguage.SuspendLayout();
            this.groupBoxLanguageNote.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkedListBoxCircuits
            // 
            this.checkedListBoxCircuits.CheckOnClick = true;
            this.checkedListBoxCircuits.FormattingEnabled = true;
            this.checkedListBoxCircuits.Location = new System.Drawing.Point(3, 70);
            this.checkedListBoxCircuits.Name = "checkedListBoxCircuits";
            this.checkedListBoxCircuits.Size = new System.Drawing.Size(572, 259);
            this.checkedListBoxCircuits.TabIndex = 1;
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(442, 429);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 1;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(361, 429);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 0;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // radioButtonCircuitsDoShowNone
            // 
            this.radioButtonCircuitsDoShowNone.AutoSize = true;
            this.radioButtonCircuitsDoShowNone.Location = new System.Drawing.Point(6, 6);
            this.radioButtonCircuitsDoShowNone.Name = "radioButtonCircuitsDoShowNone";
            this.radioButtonCircuitsDoShowNone.Size = new System.Drawing.Size(246, 17);
            this.radioButtonCircuitsDoShowNone.TabIndex = 12;
            this.radioButtonCircuitsDoShowNone.TabStop = true;
            this.radioButtonCircuitsDoShowNone.Text = "~OptionDoIncludeThisCircuitsComponentsOnly";
            this.radioButtonCircuitsDoShowNone.UseVisualStyleBackColor = true;
            this.radioButtonCircuitsDoShowNone.CheckedChanged += new System.EventHandler(this.OptionSourceCheckedChanged);
            // 
            // radioButtonCircuitsAll
            // 
            this.radioButtonCircuitsAll.AutoSize = true;
            this.radioButtonCircuitsAll.Location = new System.Drawing.Point(6, 27);
            this.radioButtonCircuitsAll.Name = "radioButtonCircuitsAll";
            this.radioButtonCircuitsAll.Size = new System.Drawing.Size(177, 17);
            this.radioButtonCircuitsAll.TabIndex = 13;
            this.radioButtonCircuitsAll.TabStop = true;
            this.radioButtonCircuitsAll.Text = "~OptionDoIncludeAllProjectFiles";
            this.radioButtonCircuitsAll.UseVisualStyleBackColor = true;
            this.radioButtonCircuitsAll.CheckedChanged += new System.EventHandler(this.OptionSourceCheckedChanged);
            // 
            // radioButtonCircuitsSelected
            // 
            this.radioButtonCircuitsSelected.AutoSize = true;
            this.radioButtonCircuitsSelected.Location = new System.Drawing.Point(6, 48);
            this.radioButtonCircuitsSelected.Name = "radioButtonCircuitsSelected";
            this.radioButtonCircuitsSelected.Size = new System.Drawing.Size(175, 17);
            this.radioButtonCircuitsSelected.TabIndex = 14;
            this.radioButtonCircuitsSelected.TabStop = true;
            this.radioButtonCircuitsSelected.Text = "~OptionDoIncludeSelectedFiles";
            this.radioButtonCircuitsSelected.UseVisualStyleBackColor = true;
            this.radioButtonCircuitsSelected.CheckedChanged += new System.EventHandler(this.OptionSourceCheckedChanged);
            // 
            // tabControlPartsList
            // 
            this.tabControlPartsList.Controls.Add(this.tabPageIncludedCircuits);
            this.tabControlPartsList.Controls.Add(this.tabPageListedAttribs);
            this.tabControlPartsList.Controls.Add(this.tabPagePrintOptions);
            this.tabControlPartsList.Controls.Add(this.tabPageDrawingProperties);
            this.tabControlPartsList.Controls.Add(this.tabPageOptionsLanguage);
            this.tabControlPartsList.Location = new System.Drawing.Point(12, 62);
            this.tabControlPartsList.Name = "tabControlPartsList";
            this.tabControlPartsList.SelectedIndex = 0;
            this.tabControlPartsList.Size = new System.Drawing.Size(586, 361);
            this.tabControlPartsList.TabIndex = 15;
            // 
            // tabPageIncludedCircuits
            // 
            this.tabPageIncludedCircuits.Controls.Add(this.checkBoxHideGlobalObjects);
            this.tabPageIncludedCircuits.Controls.Add(this.radioButtonCircuitsDoShowNone);
            this.tabPageIncludedCircuits.Controls.Add(this.radioButtonCircuitsSelected);
            this.tabPageIncludedCircuits.Controls.Add(this.checkedListBoxCircuits);
            this.tabPageIncludedCircuits.Controls.Add(this.radioButtonCircuitsAll);
            this.tabPageIncludedCircuits.Location = new System.Drawing.Point(4, 22);
            this.tabPageIncludedCircuits.Name = "tabPageIncludedCircuits";
            this.tabPageIncludedCircuits.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageIncludedCircuits.Size = new System.Drawing.Size(578, 335);
            this.tabPageIncludedCircuits.TabIndex = 0;
            this.tabPageIncludedCircuits.Text = "~TabIncludedCircuitFiles";
            this.tabPageIncludedCircuits.UseVisualStyleBackColor = true;
            // 
            // tabPageListedAttribs
            // 
            this.tabPageListedAttribs.Controls.Add(this.checkBoxUseUserAttribsOnly);
            this.tabPageListedAttribs.Controls.Add(this.buttonInvertSelection);
            this.tabPageListedAttribs.Controls.Add(this.buttonSelectAll);
            this.tabPageListedAttribs.Controls.Add(this.radioButtonAttribsSelected);
            this.tabPageListedAttribs.Controls.Add(this.radioButtonAttribsAll);
            this.tabPageListedAttribs.Controls.Add(this.checkedListBoxAttribs);
            this.tabPageListedAttribs.Location = new System.Drawing.Point(4, 22);
            this.tabPageListedAttribs.Name = "tabPageListedAttribs";
            this.tabPageListedAttribs.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageListedAttribs.Size = new System.Drawing.Size(578, 335);
            this.tabPageListedAttribs.TabIndex = 1;
            this.tabPageListedAttribs.Text = "~TabListedAttributes";
            this.tabPageListedAttribs.UseVisualStyleBackColor = true;
            // 
            // checkBoxUseUserAttribsOnly
            // 
            this.checkBoxUseUserAttribsOnly.AutoSize = true;
            this.checkBoxUseUserAttribsOnly.Location = new System.Drawing.Point(6, 312);
            this.checkBoxUseUserAttribsOnly.Name = "checkBoxUseUserAttribsOnly";
            this.checkBoxUseUserAttribsOnly.Size = new System.Drawing.Size(229, 17);
            this.checkBoxUseUserAttribsOnly.TabIndex = 20;
            this.checkBoxUseUserAttribsOnly.Text = "~OptionUserAttributesOverrideCatalogData";
            this.checkBoxUseUserAttribsOnly.UseVisualStyleBackColor = true;
            this.checkBoxUseUserAttribsOnly.CheckedChanged += new System.EventHandler(this.checkBoxUseUserAttribsOnly_CheckedChanged);
            // 
            // buttonInvertSelection
            // 
            this.buttonInvertSelection.Location = new System.Drawing.Point(429, 23);
            this.buttonInvertSelection.Name = "buttonInvertSelection";
            this.buttonInvertSelection.Size = new System.Drawing.Size(143, 23);
            this.buttonInvertSelection.TabIndex = 19;
            this.buttonInvertSelection.Text = "~ButtonInvertSelection";
            this.buttonInvertSelection.UseVisualStyleBackColor = true;
            this.buttonInvertSelection.Click += new System.EventHandler(this.buttonInvertSelection_Click);
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Location = new System.Drawing.Point(280, 23);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(143, 23);
            this.buttonSelectAll.TabIndex = 18;
            this.buttonSelectAll.Text = "~ButtonSelectAll";
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            // 
            // radioButtonAttribsSelected
            // 
            this.radioButtonAttribsSelected.AutoSize = true;
            this.radioButtonAttribsSelected.Location = new System.Drawing.Point(6, 29);
            this.radioButtonAttribsSelected.Name = "radioButtonAttribsSelected";
            this.radioButtonAttribsSelected.Size = new System.Drawing.Size(179, 17);
            this.radioButtonAttribsSelected.TabIndex = 17;
            this.radioButtonAttribsSelected.TabStop = true;
            this.radioButtonAttribsSelected.Text = "~OptionDoListSelectedAttributes";
            this.radioButtonAttribsSelected.UseVisualStyleBackColor = true;
            this.radioButtonAttribsSelected.CheckedChanged += new System.EventHandler(this.OptionSourceCheckedChanged);
            // 
            // radioButtonAttribsAll
            // 
            this.radioButtonAttribsAll.AutoSize = true;
            this.radioButtonAttribsAll.Location = new System.Drawing.Point(6, 6);
            this.radioButtonAttribsAll.Name = "radioButtonAttribsAll";
            this.radioButtonAttribsAll.Size = new System.Drawing.Size(148, 17);
            this.radioButtonAttribsAll.TabIndex = 16;
            this.radioButtonAttribsAll.TabStop = true;
            this.radioButtonAttribsAll.Text = "~OptionDoListAllAttributes";
            this.radioButtonAttribsAll.UseVisualStyleBackColor = true;
            this.radioButtonAttribsAll.CheckedChanged += new System.EventHandler(this.OptionSourceCheckedChanged);
            // 
            // checkedListBoxAttribs
            // 
            this.checkedListBoxAttribs.CheckOnClick = true;
            this.checkedListBoxAttribs.FormattingEnabled = true;
            this.checkedListBoxAttribs.Location = new System.Drawing.Point(3, 55);
            this.checkedListBoxAttribs.Name = "checkedListBoxAttribs";
            this.checkedListBoxAttribs.Size = new System.Drawing.Size(572, 244);
            this.checkedListBoxAttribs.TabIndex = 0;
            // 
            // tabPagePrintOptions
            // 
            this.tabPagePrintOptions.Controls.Add(this.checkBoxLinesPerPage);
            this.tabPagePrintOptions.Controls.Add(this.numericUpDownLinesPerPage);
            this.tabPagePrintOptions.Controls.Add(this.groupBoxColumnHeader);
            this.tabPagePrintOptions.Controls.Add(this.groupBoxPageHeader);
            this.tabPagePrintOptions.Controls.Add(this.PreviewBox);
            this.tabPagePrintOptions.Controls.Add(this.buttonColor);
            this.tabPagePrintOptions.Controls.Add(this.checkBoxRepeatColumnHeader);
            this.tabPagePrintOptions.Controls.Add(this.groupBoxTableLattice);
            this.tabPagePrintOptions.Controls.Add(this.groupBox1);
            this.tabPagePrintOptions.Controls.Add(this.buttonFont);
            this.tabPagePrintOptions.Location = new System.Drawing.Point(4, 22);
            this.tabPagePrintOptions.Name = "tabPagePrintOptions";
            this.tabPagePrintOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePrintOptions.Size = new System.Drawing.Size(578, 335);
            this.tabPagePrintOptions.TabIndex = 2;
            this.tabPagePrintOptions.Text = "~TabPrintOptions";
            this.tabPagePrintOptions.UseVisualStyleBackColor = true;
            // 
            // checkBoxLinesPerPage
            // 
            this.checkBoxLinesPerPage.AutoSize = true;
            this.checkBoxLinesPerPage.Location = new System.Drawing.Point(290, 222);
            this.checkBoxLinesPerPage.Name = "checkBoxLinesPerPage";
            this.checkBoxLinesPerPage.Size = new System.Drawing.Size(130, 17);
            this.checkBoxLinesPerPage.TabIndex = 20;
            this.checkBoxLinesPerPage.Text = "~OptionLinesPerPage";
            this.checkBoxLinesPerPage.UseVisualStyleBackColor = true;
            this.checkBoxLinesPerPage.Visible = false;
            this.checkBoxLinesPerPage.CheckedChanged += new System.EventHandler(this.checkBoxLinesPerPage_CheckedChanged);
            // 
            // numericUpDownLinesPerPage
            // 
            this.numericUpDownLinesPerPage.Location = new System.Drawing.Point(461, 221);
            this.numericUpDownLinesPerPage.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownLinesPerPage.Name = "numericUpDownLinesPerPage";
            this.numericUpDownLinesPerPage.Size = new System.Drawing.Size(69, 20);
            this.numericUpDownLinesPerPage.TabIndex = 19;
            this.numericUpDownLinesPerPage.Visible = false;
            this.numericUpDownLinesPerPage.ValueChanged += new System.EventHandler(this.numericUpDownLinesPerPage_ValueChanged);
            // 
            // groupBoxColumnHeader
            // 
            this.groupBoxColumnHeader.Controls.Add(this.colorControlHeaderBackground);
            this.groupBoxColumnHeader.Controls.Add(this.labelBackgroundColor);
            this.groupBoxColumnHeader.Location = new System.Drawing.Point(11, 78);
            this.groupBoxColumnHeader.Name = "groupBoxColumnHeader";
            this.groupBoxColumnHeader.Size = new System.Drawing.Size(259, 44);
            this.groupBoxColumnHeader.TabIndex = 1;
            this.groupBoxColumnHeader.TabStop = false;
            this.groupBoxColumnHeader.Text = "~LabelColumnHeader";
            // 
            // colorControlHeaderBackground
            // 
            this.colorControlHeaderBackground.color = System.Drawing.Color.Black;
            this.colorControlHeaderBackground.Location = new System.Drawing.Point(129, 17);
            this.colorControlHeaderBackground.Name = "colorControlHeaderBackground";
            this.colorControlHeaderBackground.Size = new System.Drawing.Size(124, 21);
            this.colorControlHeaderBackground.TabIndex = 1;
            // 
            // labelBackgroundColor
            // 
            this.labelBackgroundColor.AutoSize = true;
            this.labelBackgroundColor.Location = new System.Drawing.Point(14, 21);
            this.labelBackgroundColor.Name = "labelBackgroundColor";
            this.labelBackgroundColor.Size = new System.Drawing.Size(122, 13);
            this.labelBackgroundColor.TabIndex = 0;
            this.labelBackgroundColor.Text = "~LabelBackgroundColor";
            // 
            // groupBoxPageHeader
            // 
            this.groupBoxPageHeader.Controls.Add(this.checkBoxPartsListAdoptDescription);
            this.groupBoxPageHeader.Controls.Add(this.textBoxPartsListPageHeader);
            this.groupBoxPageHeader.Location = new System.Drawing.Point(11, 203);
            this.groupBoxPageHeader.Name = "groupBoxPageHeader";
            this.groupBoxPageHeader.Size = new System.Drawing.Size(259, 104);
            this.groupBoxPageHeader.TabIndex = 3;
            this.groupBoxPageHeader.TabStop = false;
            this.groupBoxPageHeader.Text = "~LabelPageHeader";
            // 
            // checkBoxPartsListAdoptDescription
            // 
            this.checkBoxPartsListAdoptDescription.AutoSize = true;
            this.checkBoxPartsListAdoptDescription.Location = new System.Drawing.Point(17, 84);
            this.checkBoxPartsListAdoptDescription.Name = "checkBoxPartsListAdoptDescription";
            this.checkBoxPartsListAdoptDescription.Size = new System.Drawing.Size(145, 17);
            this.checkBoxPartsListAdoptDescription.TabIndex = 1;
            this.checkBoxPartsListAdoptDescription.Text = "~OptionAdoptDescription";
            this.checkBoxPartsListAdoptDescription.UseVisualStyleBackColor = true;
            this.checkBoxPartsListAdoptDescription.CheckedChanged += new System.EventHandler(this.checkBoxPartsListAdoptDescription_CheckedChanged);
            // 
            // textBoxPartsListPageHeader
            // 
            this.textBoxPartsListPageHeader.Location = new System.Drawing.Point(6, 19);
            this.textBoxPartsListPageHeader.Multiline = true;
            this.textBoxPartsListPageHeader.Name = "textBoxPartsListPageHeader";
            this.textBoxPartsListPageHeader.Size = new System.Drawing.Size(247, 59);
            this.textBoxPartsListPageHeader.TabIndex = 0;
            this.textBoxPartsListPageHeader.TextChanged += new System.EventHandler(this.textBoxPartsListPageHeader_TextChanged);
            this.textBoxPartsListPageHeader.Enter += new System.EventHandler(this.textBoxPartsListPageHeader_Enter);
            this.textBoxPartsListPageHeader.Leave += new System.EventHandler(this.textBoxPartsListPageHeader_Leave);
            // 
            // PreviewBox
            // 
            this.PreviewBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PreviewBox.Location = new System.Drawing.Point(279, 35);
            this.PreviewBox.Name = "PreviewBox";
            this.PreviewBox.Size = new System.Drawing.Size(293, 294);
            this.PreviewBox.TabIndex = 17;
            this.PreviewBox.TabStop = false;
            // 
            // buttonColor
            // 
            this.buttonColor.Location = new System.Drawing.Point(396, 6);
            this.buttonColor.Name = "buttonColor";
            this.buttonColor.Size = new System.Drawing.Size(111, 23);
            this.buttonColor.TabIndex = 6;
            this.buttonColor.Text = "~ButtonColor";
            this.buttonColor.UseVisualStyleBackColor = true;
            this.buttonColor.Click += new System.EventHandler(this.buttonColor_Click);
            // 
            // checkBoxRepeatColumnHeader
            // 
            this.checkBoxRepeatColumnHeader.AutoSize = true;
            this.checkBoxRepeatColumnHeader.Location = new System.Drawing.Point(17, 313);
            this.checkBoxRepeatColumnHeader.Name = "checkBoxRepeatColumnHeader";
            this.checkBoxRepeatColumnHeader.Size = new System.Drawing.Size(233, 17);
            this.checkBoxRepeatColumnHeader.TabIndex = 4;
            this.checkBoxRepeatColumnHeader.Text = "~OptionRepeatColumnHeaderOnEachPage";
            this.checkBoxRepeatColumnHeader.UseVisualStyleBackColor = true;
            this.checkBoxRepeatColumnHeader.CheckedChanged += new System.EventHandler(this.checkBoxRepeatColumnHeader_CheckedChanged);
            // 
            // groupBoxTableLattice
            // 
            this.groupBoxTableLattice.Controls.Add(this.checkBoxGrid);
            this.groupBoxTableLattice.Controls.Add(this.label3);
            this.groupBoxTableLattice.Controls.Add(this.colorControlGrid);
            this.groupBoxTableLattice.Location = new System.Drawing.Point(11, 128);
            this.groupBoxTableLattice.Name = "groupBoxTableLattice";
            this.groupBoxTableLattice.Size = new System.Drawing.Size(259, 69);
            this.groupBoxTableLattice.TabIndex = 2;
            this.groupBoxTableLattice.TabStop = false;
            this.groupBoxTableLattice.Text = "~LabelTableLattice";
            // 
            // checkBoxGrid
            // 
            this.checkBoxGrid.AutoSize = true;
            this.checkBoxGrid.Location = new System.Drawing.Point(17, 19);
            this.checkBoxGrid.Name = "checkBoxGrid";
            this.checkBoxGrid.Size = new System.Drawing.Size(135, 17);
            this.checkBoxGrid.TabIndex = 0;
            this.checkBoxGrid.Text = "~OptionDoDrawLattice";
            this.checkBoxGrid.UseVisualStyleBackColor = true;
            this.checkBoxGrid.CheckedChanged += new System.EventHandler(this.checkBoxGrid_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "~LabelColor";
            // 
            // colorControlGrid
            // 
            this.colorControlGrid.color = System.Drawing.Color.Black;
            this.colorControlGrid.Location = new System.Drawing.Point(129, 42);
            this.colorControlGrid.Name = "colorControlGrid";
            this.colorControlGrid.Size = new System.Drawing.Size(124, 21);
            this.colorControlGrid.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelPercentY);
            this.groupBox1.Controls.Add(this.labelPercentX);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.textBoxSpaceX);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textBoxSpaceY);
            this.groupBox1.Location = new System.Drawing.Point(11, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(259, 66);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~LabelLineandCellSpacing";
            // 
            // labelPercentY
            // 
            this.labelPercentY.AutoSize = true;
            this.labelPercentY.Location = new System.Drawing.Point(223, 42);
            this.labelPercentY.Name = "labelPercentY";
            this.labelPercentY.Size = new System.Drawing.Size(15, 13);
            this.labelPercentY.TabIndex = 5;
            this.labelPercentY.Text = "%";
            // 
            // labelPercentX
            // 
            this.labelPercentX.AutoSize = true;
            this.labelPercentX.Location = new System.Drawing.Point(223, 16);
            this.labelPercentX.Name = "labelPercentX";
            this.labelPercentX.Size = new System.Drawing.Size(15, 13);
            this.labelPercentX.TabIndex = 2;
            this.labelPercentX.Text = "%";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(172, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "~LabelAdditionalTableLineSpacing";
            // 
            // textBoxSpaceX
            // 
            this.textBoxSpaceX.Location = new System.Drawing.Point(176, 13);
            this.textBoxSpaceX.Name = "textBoxSpaceX";
            this.textBoxSpaceX.Size = new System.Drawing.Size(41, 20);
            this.textBoxSpaceX.TabIndex = 1;
            this.textBoxSpaceX.TextChanged += new System.EventHandler(this.textBoxSpaceX_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(143, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "~AdditionalTableCellSpacing";
            // 
            // textBoxSpaceY
            // 
            this.textBoxSpaceY.Location = new System.Drawing.Point(176, 39);
            this.textBoxSpaceY.Name = "textBoxSpaceY";
            this.textBoxSpaceY.Size = new System.Drawing.Size(41, 20);
            this.textBoxSpaceY.TabIndex = 4;
            this.textBoxSpaceY.TextChanged += new System.EventHandler(this.textBoxSpaceY_TextChanged);
            // 
            // buttonFont
            // 
            this.buttonFont.Location = new System.Drawing.Point(279, 6);
            this.buttonFont.Name = "buttonFont";
            this.buttonFont.Size = new System.Drawing.Size(111, 23);
            this.buttonFont.TabIndex = 5;
            this.buttonFont.Text = "~ButtonFont";
            this.buttonFont.UseVisualStyleBackColor = true;
            this.buttonFont.Click += new System.EventHandler(this.buttonFont_Click);
            // 
            // tabPageDrawingProperties
            // 
            this.tabPageDrawingProperties.Controls.Add(this.buttonReset);
            this.tabPageDrawingProperties.Controls.Add(this.groupBoxAnchorPosition);
            this.tabPageDrawingProperties.Controls.Add(this.groupBoxScale);
            this.tabPageDrawingProperties.Controls.Add(this.labelDegrees);
            this.tabPageDrawingProperties.Controls.Add(this.labelRotation);
            this.tabPageDrawingProperties.Controls.Add(this.textBoxRotation);
            this.tabPageDrawingProperties.Location = new System.Drawing.Point(4, 22);
            this.tabPageDrawingProperties.Name = "tabPageDrawingProperties";
            this.tabPageDrawingProperties.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDrawingProperties.Size = new System.Drawing.Size(578, 335);
            this.tabPageDrawingProperties.TabIndex = 3;
            this.tabPageDrawingProperties.Text = "~TabDrawingProperties";
            this.tabPageDrawingProperties.UseVisualStyleBackColor = true;
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(454, 306);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(118, 23);
            this.buttonReset.TabIndex = 15;
            this.buttonReset.Text = "~ButtonReset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // groupBoxAnchorPosition
            // 
            this.groupBoxAnchorPosition.Controls.Add(this.groupBoxVerticalAlignment);
            this.groupBoxAnchorPosition.Controls.Add(this.groupBoxHorizontalAlignment);
            this.groupBoxAnchorPosition.Location = new System.Drawing.Point(6, 6);
            this.groupBoxAnchorPosition.Name = "groupBoxAnchorPosition";
            this.groupBoxAnchorPosition.Size = new System.Drawing.Size(300, 102);
            this.groupBoxAnchorPosition.TabIndex = 0;
            this.groupBoxAnchorPosition.TabStop = false;
            this.groupBoxAnchorPosition.Text = "~LabelAnchorPosition";
            // 
            // groupBoxVerticalAlignment
            // 
            this.groupBoxVerticalAlignment.Controls.Add(this.radioButtonVerticalAlignmentTop);
            this.groupBoxVerticalAlignment.Controls.Add(this.radioButtonVerticalAlignmentBottom);
            this.groupBoxVerticalAlignment.Location = new System.Drawing.Point(152, 19);
            this.groupBoxVerticalAlignment.Name = "groupBoxVerticalAlignment";
            this.groupBoxVerticalAlignment.Size = new System.Drawing.Size(140, 74);
            this.groupBoxVerticalAlignment.TabIndex = 1;
            this.groupBoxVerticalAlignment.TabStop = false;
            this.groupBoxVerticalAlignment.Text = "~VerticalAlignment";
            // 
            // radioButtonVerticalAlignmentTop
            // 
            this.radioButtonVerticalAlignmentTop.AutoSize = true;
            this.radioButtonVerticalAlignmentTop.Location = new System.Drawing.Point(6, 19);
            this.radioButtonVerticalAlignmentTop.Name = "radioButtonVerticalAlignmentTop";
            this.radioButtonVerticalAlignmentTop.Size = new System.Drawing.Size(97, 17);
            this.radioButtonVerticalAlignmentTop.TabIndex = 0;
            this.radioButtonVerticalAlignmentTop.TabStop = true;
            this.radioButtonVerticalAlignmentTop.Text = "~TopAlignment";
            this.radioButtonVerticalAlignmentTop.UseVisualStyleBackColor = true;
            // 
            // radioButtonVerticalAlignmentBottom
            // 
            this.radioButtonVerticalAlignmentBottom.AutoSize = true;
            this.radioButtonVerticalAlignmentBottom.Location = new System.Drawing.Point(6, 43);
            this.radioButtonVerticalAlignmentBottom.Name = "radioButtonVerticalAlignmentBottom";
            this.radioButtonVerticalAlignmentBottom.Size = new System.Drawing.Size(111, 17);
            this.radioButtonVerticalAlignmentBottom.TabIndex = 1;
            this.radioButtonVerticalAlignmentBottom.TabStop = true;
            this.radioButtonVerticalAlignmentBottom.Text = "~BottomAlignment";
            this.radioButtonVerticalAlignmentBottom.UseVisualStyleBackColor = true;
            // 
            // groupBoxHorizontalAlignment
            // 
            this.groupBoxHorizontalAlignment.Controls.Add(this.radioButtonHorizontalAlignmentRight);
            this.groupBoxHorizontalAlignment.Controls.Add(this.radioButtonHorizontalAlignmentLeft);
            this.groupBoxHorizontalAlignment.Location = new System.Drawing.Point(6, 19);
            this.groupBoxHorizontalAlignment.Name = "groupBoxHorizontalAlignment";
            this.groupBoxHorizontalAlignment.Size = new System.Drawing.Size(140, 74);
            this.groupBoxHorizontalAlignment.TabIndex = 0;
            this.groupBoxHorizontalAlignment.TabStop = false;
            this.groupBoxHorizontalAlignment.Text = "~HorizontalAlignment";
            // 
            // radioButtonHorizontalAlignmentRight
            // 
            this.radioButtonHorizontalAlignmentRight.AutoSize = true;
            this.radioButtonHorizontalAlignmentRight.Location = new System.Drawing.Point(6, 43);
            this.radioButtonHorizontalAlignmentRight.Name = "radioButtonHorizontalAlignmentRight";
            this.radioButtonHorizontalAlignmentRight.Size = new System.Drawing.Size(103, 17);
            this.radioButtonHorizontalAlignmentRight.TabIndex = 1;
            this.radioButtonHorizontalAlignmentRight.TabStop = true;
            this.radioButtonHorizontalAlignmentRight.Text = "~RightAlignment";
            this.radioButtonHorizontalAlignmentRight.UseVisualStyleBackColor = true;
            // 
            // radioButtonHorizontalAlignmentLeft
            // 
            this.radioButtonHorizontalAlignmentLeft.AutoSize = true;
            this.radioButtonHorizontalAlignmentLeft.Location = new System.Drawing.Point(6, 19);
            this.radioButtonHorizontalAlignmentLeft.Name = "radioButtonHorizontalAlignmentLeft";
            this.radioButtonHorizontalAlignmentLeft.Size = new System.Drawing.Size(96, 17);
            this.radioButtonHorizontalAlignmentLeft.TabIndex = 0;
            this.radioButtonHorizontalAlignmentLeft.TabStop = true;
            this.radioButtonHorizontalAlignmentLeft.Text = "~LeftAlignment";
            this.radioButtonHorizontalAlignmentLeft.UseVisualStyleBackColor = true;
            // 
            // groupBoxScale
            // 
            this.groupBoxScale.Controls.Add(this.labelScaleY);
            this.groupBoxScale.Controls.Add(this.labelScaleX);
            this.groupBoxScale.Controls.Add(this.textBoxScaleX);
            this.groupBoxScale.Controls.Add(this.textBoxScaleY);
            this.groupBoxScale.Location = new System.Drawing.Point(6, 114);
            this.groupBoxScale.Name = "groupBoxScale";
            this.groupBoxScale.Size = new System.Drawing.Size(300, 46);
            this.groupBoxScale.TabIndex = 1;
            this.groupBoxScale.TabStop = false;
            this.groupBoxScale.Text = "~LabelScale";
            // 
            // labelScaleY
            // 
            this.labelScaleY.AutoSize = true;
            this.labelScaleY.Location = new System.Drawing.Point(150, 22);
            this.labelScaleY.Name = "labelScaleY";
            this.labelScaleY.Size = new System.Drawing.Size(12, 13);
            this.labelScaleY.TabIndex = 2;
            this.labelScaleY.Text = "y";
            // 
            // labelScaleX
            // 
            this.labelScaleX.AutoSize = true;
            this.labelScaleX.Location = new System.Drawing.Point(4, 22);
            this.labelScaleX.Name = "labelScaleX";
            this.labelScaleX.Size = new System.Drawing.Size(12, 13);
            this.labelScaleX.TabIndex = 0;
            this.labelScaleX.Text = "x";
            // 
            // textBoxScaleX
            // 
            this.textBoxScaleX.Location = new System.Drawing.Point(22, 19);
            this.textBoxScaleX.Name = "textBoxScaleX";
            this.textBoxScaleX.Size = new System.Drawing.Size(87, 20);
            this.textBoxScaleX.TabIndex = 1;
            this.textBoxScaleX.TextChanged += new System.EventHandler(this.ScaleOrRot_TextChanged);
            // 
            // textBoxScaleY
            // 
            this.textBoxScaleY.Location = new System.Drawing.Point(168, 19);
            this.textBoxScaleY.Name = "textBoxScaleY";
            this.textBoxScaleY.Size = new System.Drawing.Size(87, 20);
            this.textBoxScaleY.TabIndex = 3;
            this.textBoxScaleY.TextChanged += new System.EventHandler(this.ScaleOrRot_TextChanged);
            // 
            // labelDegrees
            // 
            this.labelDegrees.AutoSize = true;
            this.labelDegrees.Location = new System.Drawing.Point(250, 175);
            this.labelDegrees.Name = "labelDegrees";
            this.labelDegrees.Size = new System.Drawing.Size(90, 13);
            this.labelDegrees.TabIndex = 4;
            this.labelDegrees.Text = "~AngularDegrees";
            // 
            // labelRotation
            // 
            this.labelRotation.AutoSize = true;
            this.labelRotation.Location = new System.Drawing.Point(33, 175);
            this.labelRotation.Name = "labelRotation";
            this.labelRotation.Size = new System.Drawing.Size(80, 13);
            this.labelRotation.TabIndex = 2;
            this.labelRotation.Text = "~LabelRotation";
            // 
            // textBoxRotation
            // 
            this.textBoxRotation.Location = new System.Drawing.Point(157, 172);
            this.textBoxRotation.Name = "textBoxRotation";
            this.textBoxRotation.Size = new System.Drawing.Size(87, 20);
            this.textBoxRotation.TabIndex = 3;
            this.textBoxRotation.TextChanged += new System.EventHandler(this.ScaleOrRot_TextChanged);
            // 
            // tabPageOptionsLanguage
            // 
            this.tabPageOptionsLanguage.Controls.Add(this.groupBoxLanguageNote);
            this.tabPageOptionsLanguage.Controls.Add(this.checkBoxInheritLanguge);
            this.tabPageOptionsLanguage.Controls.Add(this.comboBoxLanguage);
            this.tabPageOptionsLanguage.Controls.Add(this.labelLanguage);
            this.tabPageOptionsLanguage.Location = new System.Drawing.Point(4, 22);
            this.tabPageOptionsLanguage.Name = "tabPageOptionsLanguage";
            this.tabPageOptionsLanguage.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOptionsLanguage.Size = new System.Drawing.Size(578, 335);
            this.tabPageOptionsLanguage.TabIndex = 4;
            this.tabPageOptionsLanguage.Text = "~TabOptionsLanguage";
            this.tabPageOptionsLanguage.UseVisualStyleBackColor = true;
            // 
            // groupBoxLanguageNote
            // 
            this.groupBoxLanguageNote.Controls.Add(this.labelNoteLanguage);
            this.groupBoxLanguageNote.Location = new System.Drawing.Point(6, 84);
            this.groupBoxLanguageNote.Name = "groupBoxLanguageNote";
            this.groupBoxLanguageNote.Size = new System.Drawing.Size(385, 141);
            this.groupBoxLanguageNote.TabIndex = 34;
            this.groupBoxLanguageNote.TabStop = false;
            // 
            // labelNoteLanguage
            // 
            this.labelNoteLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelNoteLanguage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNoteLanguage.Location = new System.Drawing.Point(6, 16);
            this.labelNoteLanguage.Name = "labelNoteLanguage";
            this.labelNoteLanguage.Size = new System.Drawing.Size(373, 122);
            this.labelNoteLanguage.TabIndex = 5;
            this.labelNoteLanguage.Text = "~NoteChangePartsListLanguage";
            // 
            // checkBoxInheritLanguge
            // 
            this.checkBoxInheritLanguge.AutoSize = true;
            this.checkBoxInheritLanguge.Location = new System.Drawing.Point(6, 22);
            this.checkBoxInheritLanguge.Name = "checkBoxInheritLanguge";
            this.checkBoxInheritLanguge.Size = new System.Drawing.Size(173, 17);
            this.checkBoxInheritLanguge.TabIndex = 33;
            this.checkBoxInheritLanguge.Text = "~OptionInheritFromParentNode";
            this.checkBoxInheritLanguge.UseVisualStyleBackColor = true;
            this.checkBoxInheritLanguge.CheckedChanged += new System.EventHandler(this.checkBoxInheritLanguge_CheckedChanged);
            // 
            // comboBoxLanguage
            // 
            this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLanguage.FormattingEnabled = true;
            this.comboBoxLanguage.Location = new System.Drawing.Point(97, 57);
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.comboBoxLanguage.Size = new System.Drawing.Size(165, 21);
            this.comboBoxLanguage.TabIndex = 32;
            // 
            // labelLanguage
            // 
            this.labelLanguage.AutoSize = true;
            this.labelLanguage.Location = new System.Drawing.Point(3, 60);
            this.labelLanguage.Name = "labelLanguage";
            this.labelLanguage.Size = new System.Drawing.Size(88, 13);
            this.labelLanguage.TabIndex = 31;
            this.labelLanguage.Text = "~LabelLanguage";
            // 
            // radioButtonPartsListAccumulated
            // 
            this.radioButtonPartsListAccumulated.AutoSize = true;
            this.radioButtonPartsListAccumulated.Checked = true;
            this.radioButtonPartsListAccumulated.Location = new System.Drawing.Point(22, 12);
            this.radioButtonPartsListAccumulated.Name = "radioButtonPartsListAccumulated";
            this.radioButtonPartsListAccumulated.Size = new System.Drawing.Size(165, 17);
            this.radioButtonPartsListAccumulated.TabIndex = 0;
            this.radioButtonPartsListAccumulated.TabStop = true;
            this.radioButtonPartsListAccumulated.Text = "~OptionAccumulatedPartsList";
            this.radioButtonPartsListAccumulated.UseVisualStyleBackColor = true;
            this.radioButtonPartsListAccumulated.CheckedChanged += new System.EventHandler(this.radioButtonPartsListAccumulated_CheckedChanged);
            // 
            // radioButtonPartsListSinglePosition
            // 
            this.radioButtonPartsListSinglePosition.AutoSize = true;
            this.radioButtonPartsListSinglePosition.Location = new System.Drawing.Point(22, 35);
            this.radioButtonPartsListSinglePosition.Name = "radioButtonPartsListSinglePosition";
            this.radioButtonPartsListSinglePosition.Size = new System.Drawing.Size(169, 17);
            this.radioButtonPartsListSinglePosition.TabIndex = 2;
            this.radioButtonPartsListSinglePosition.TabStop = true;
            this.radioButtonPartsListSinglePosition.Text = "~OptionSinglePositionPartsList";
            this.radioButtonPartsListSinglePosition.UseVisualStyleBackColor = true;
            this.radioButtonPartsListSinglePosition.CheckedChanged += new System.EventHandler(this.radioButtonPartsListSinglePosition_CheckedChanged);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(523, 429);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 4;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // checkBoxSortAsNumber
            // 
            this.checkBoxSortAsNumber.AutoSize = true;
            this.checkBoxSortAsNumber.Location = new System.Drawing.Point(233, 13);
            this.checkBoxSortAsNumber.Name = "checkBoxSortAsNumber";
            this.checkBoxSortAsNumber.Size = new System.Drawing.Size(132, 17);
            this.checkBoxSortAsNumber.TabIndex = 1;
            this.checkBoxSortAsNumber.Text = "~OptionSortAsNumber";
            this.checkBoxSortAsNumber.UseVisualStyleBackColor = true;
            // 
            // comboBoxDrawingLayer
            // 
            this.comboBoxDrawingLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDrawingLayer.FormattingEnabled = true;
            this.comboBoxDrawingLayer.Location = new System.Drawing.Point(349, 36);
            this.comboBoxDrawingLayer.Name = "comboBoxDrawingLayer";
            this.comboBoxDrawingLayer.Size = new System.Drawing.Size(249, 21);
            this.comboBoxDrawingLayer.TabIndex = 17;
            // 
            // labelDrawingLayer
            // 
            this.labelDrawingLayer.AutoSize = true;
            this.labelDrawingLayer.Location = new System.Drawing.Point(263, 39);
            this.labelDrawingLayer.Name = "labelDrawingLayer";
            this.labelDrawingLayer.Size = new System.Drawing.Size(66, 13);
            this.labelDrawingLayer.TabIndex = 16;
            this.labelDrawingLayer.Text = "~LabelLayer";
            // 
            // checkBoxHideGlobalObjects
            // 
            this.checkBoxHideGlobalObjects.AutoSize = true;
            this.checkBoxHideGlobalObjects.Location = new System.Drawing.Point(388, 7);
            this.checkBoxHideGlobalObjects.Name = "checkBoxHideGlobalObjects";
            this.checkBoxHideGlobalObjects.Size = new System.Drawing.Size(137, 17);
            this.checkBoxHideGlobalObjects.TabIndex = 15;
            this.checkBoxHideGlobalObjects.Text = "~ExcludeGlobalObjects";
            this.checkBoxHideGlobalObjects.UseVisualStyleBackColor = true;
            // 
            // PartsListDialog
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(610, 464);
            this.Controls.Add(this.comboBoxDrawingLayer);
            this.Controls.Add(this.labelDrawingLayer);
            this.Controls.Add(this.checkBoxSortAsNumber);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.radioButtonPartsListSinglePosition);
            this.Controls.Add(this.radioButtonPartsListAccumulated);
            this.Controls.Add(this.tabControlPartsList);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PartsListDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitlePartsListProperties";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PartsListDialog_FormClosed);
            this.Load += new System.EventHandler(this.PartsList_Load);
            this.tabControlPartsList.ResumeLayout(false);
            this.tabPageIncludedCircuits.ResumeLayout(false);
            this.tabPageIncludedCircuits.PerformLayout();
            this.tabPageListedAttribs.ResumeLayout(false);
            this.tabPageListedAttribs.PerformLayout();
            this.tabPagePrintOptions.ResumeLayout(false);
            this.tabPagePrintOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLinesPerPage)).EndInit();
            this.groupBoxColumnHeader.ResumeLayout(false);
            this.groupBoxColumnHeader.PerformLayout();
            this.groupBoxPageHeader.ResumeLayout(false);
            this.groupBoxPageHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PreviewBox)).EndInit();
            this.groupBoxTableLattice.ResumeLayout(false);
            this.groupBoxTableLattice.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPageDrawingProperties.ResumeLayout(false);
            this.tabPageDrawingProperties.PerformLayout();
            this.groupBoxAnchorPosition.ResumeLayout(false);
            this.groupBoxVerticalAlignment.ResumeLayout(false);
            this.groupBoxVerticalAlignment.PerformLayout();
            this.groupBoxHorizontalAlignment.ResumeLayout(false);
            this.groupBoxHorizontalAlignment.PerformLayout();
            this.groupBoxScale.ResumeLayout(false);
            this.groupBoxScale.PerformLayout();
            this.tabPageOptionsLanguage.ResumeLayout(false);
            this.tabPageOptionsLanguage.PerformLayout();
            this.groupBoxLanguageNote.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Designer container; Dispose releases it when set.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Items are the project's FTCircuit objects; OK and PopulateList cast the checked items
        /// back to FTCircuit.
        /// </summary>
        private System.Windows.Forms.CheckedListBox checkedListBoxCircuits;
        public System.Windows.Forms.Button ButtonCancel;
        /// <summary>
        /// ScaleOrRot_TextChanged disables it while any drawing value is invalid.
        /// </summary>
        public System.Windows.Forms.Button ButtonOK;
        public System.Windows.Forms.RadioButton radioButtonCircuitsDoShowNone;
        public System.Windows.Forms.RadioButton radioButtonCircuitsAll;
        public System.Windows.Forms.RadioButton radioButtonCircuitsSelected;
        private System.Windows.Forms.TabControl tabControlPartsList;
        private System.Windows.Forms.TabPage tabPageIncludedCircuits;
        private System.Windows.Forms.TabPage tabPageListedAttribs;
        private System.Windows.Forms.TabPage tabPagePrintOptions;
        /// <summary>
        /// Items are AttribListItem, and CheckOnClick is on.
        /// </summary>
        private System.Windows.Forms.CheckedListBox checkedListBoxAttribs;
        public System.Windows.Forms.RadioButton radioButtonAttribsSelected;
        public System.Windows.Forms.RadioButton radioButtonAttribsAll;
        private System.Windows.Forms.TextBox textBoxSpaceY;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxSpaceX;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonFont;
        private System.Windows.Forms.CheckBox checkBoxGrid;
        private LineCtrls.ColorControl colorControlGrid;
        private System.Windows.Forms.GroupBox groupBoxTableLattice;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxRepeatColumnHeader;
        private System.Windows.Forms.Label labelPercentY;
        private System.Windows.Forms.Label labelPercentX;
        private System.Windows.Forms.FontDialog fontDialogPartListSettings;
        private System.Windows.Forms.Button buttonColor;
        private System.Windows.Forms.ColorDialog colorDialogPartListGrid;
        private System.Windows.Forms.PictureBox PreviewBox;
        private System.Windows.Forms.Button buttonInvertSelection;
        private System.Windows.Forms.Button buttonSelectAll;
        public System.Windows.Forms.RadioButton radioButtonPartsListAccumulated;
        public System.Windows.Forms.RadioButton radioButtonPartsListSinglePosition;
        public System.Windows.Forms.Button buttonHelp;
        public System.Windows.Forms.CheckBox checkBoxSortAsNumber;
        private System.Windows.Forms.GroupBox groupBoxPageHeader;
        public System.Windows.Forms.TextBox textBoxPartsListPageHeader;
        public System.Windows.Forms.CheckBox checkBoxPartsListAdoptDescription;
        private System.Windows.Forms.TabPage tabPageDrawingProperties;
        private System.Windows.Forms.GroupBox groupBoxScale;
        private System.Windows.Forms.Label labelScaleY;
        private System.Windows.Forms.Label labelScaleX;
        private System.Windows.Forms.TextBox textBoxScaleX;
        private System.Windows.Forms.TextBox textBoxScaleY;
        private System.Windows.Forms.Label labelDegrees;
        private System.Windows.Forms.Label labelRotation;
        private System.Windows.Forms.TextBox textBoxRotation;
        private System.Windows.Forms.GroupBox groupBoxAnchorPosition;
        private System.Windows.Forms.GroupBox groupBoxVerticalAlignment;
        private System.Windows.Forms.RadioButton radioButtonVerticalAlignmentTop;
        private System.Windows.Forms.RadioButton radioButtonVerticalAlignmentBottom;
        private System.Windows.Forms.GroupBox groupBoxHorizontalAlignment;
        private System.Windows.Forms.RadioButton radioButtonHorizontalAlignmentRight;
        private System.Windows.Forms.RadioButton radioButtonHorizontalAlignmentLeft;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.GroupBox groupBoxColumnHeader;
        private LineCtrls.ColorControl colorControlHeaderBackground;
        private System.Windows.Forms.Label labelBackgroundColor;
        /// <summary>
        /// Lists layers 1..255; the selected index plus 1 is the layer OK reports.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxDrawingLayer;
        private System.Windows.Forms.Label labelDrawingLayer;
        private System.Windows.Forms.TabPage tabPageOptionsLanguage;
        private System.Windows.Forms.CheckBox checkBoxInheritLanguge;
        private System.Windows.Forms.ComboBox comboBoxLanguage;
        private System.Windows.Forms.Label labelLanguage;
        private System.Windows.Forms.GroupBox groupBoxLanguageNote;
        private System.Windows.Forms.Label labelNoteLanguage;
        private System.Windows.Forms.NumericUpDown numericUpDownLinesPerPage;
        private System.Windows.Forms.CheckBox checkBoxLinesPerPage;
        private System.Windows.Forms.CheckBox checkBoxUseUserAttribsOnly;
        /// <summary>
        /// Shows the inverse of pl.visible.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxHideGlobalObjects;
    }
}
