/*
 * Fills a WinForms properties dialog from either a circuit (`circ`) or a tree node (`node`),
 * together with the project `prj`, and keeps drawing-layer settings in step between the form and
 * the model. `SetupDialog` is the entry point. It hides tab pages according to feature flags, then
 * takes one of two branches: one for a circuit, one for a node. Along the way it calls
 * `NavigationTabProject`, `SetupLanguages` and `ShowLayers`, and it ends by lining up controls and
 * selecting the tab named by `tab`. `WriteLayers` is the reverse of `ShowLayers`: it copies the
 * layer controls back into the model and reapplies them. Most helpers swallow their own
 * exceptions, so a failing step leaves its controls as they were.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using GalriVia;

namespace FluidTools
{
	public partial class ReportDialog : System.Windows.Forms.Form
	{
        #region Layout

        /// <summary>
        /// Populates every tab from `circ` when it is set, otherwise from `node`. All work runs
        /// between `SuspendLayout` and a final `PerformLayout`. Any exception from the outer try is
        /// shown in a message box after layout is resumed, so the dialog still opens partly filled.
        /// </summary>
        public void SetupDialog()
        {
            try
            {
                // Layout stays suspended while controls are filled and resized. Both the normal
                // path and the catch call `ResumeLayout(false)` to balance this call.
                SuspendLayout();

                // Clearing the grid first means the dialog starts with no rows from an earlier
                // setup.
                grdCrossRef.Rows.Clear();

                ArrayList alUser = null;
                int cCount = 0; // count of user columns
                // Receives `circ.prect` or `node.prect` from whichever branch runs, and is read by
                // the report section further down.
                GalriVia.FTReportData nfo = null;
                // Each feature flag that is off hides the tab page serving that feature before any
                // values are loaded.
                if (!GalriVia.SharedResources.IsFeatureEnabled(GalriVia.SharedResources.Features.CustomLanguages))
                {
                    HideTabPage(tabpLangMain);
                }
                if (!GalriVia.SharedResources.IsFeatureEnabled(GalriVia.SharedResources.Features.DetailedDesignation))
                {
                    HideTabPage(tabpDes);
                }
                if (!GalriVia.SharedResources.IsFeatureEnabled(GalriVia.SharedResources.Features.CrossReferences))
                {
                    HideTabPage(tabpCF);
                }
                if (!GalriVia.SharedResources.IsFeatureEnabled(GalriVia.SharedResources.Features.AdvancedPhysicalProperties))
                {
                    HideTabPage(tabpLabel);
                    HideTabPage(tabpPatch);
                }
                HideTabPage(tabpLegacyRepresentation);
                HideTabPage(tabpLegacyArchive);
                HideTabPage(tabpLegacyPaper);
                HideTabPage(tabpLabel);
                HideTabPage(tabpPatch);
                HideTabPage(tabpLegacyLabel);
                lblDialogTitle.Text = GalriVia.SharedResources.TransProg("~MenuItemProject / ~MenuItemCircuitPage / ~TitleReport", true);
                // `bAllowColor` is true unless one of two cases holds. Case one: there is no
                // circuit and the node is a root, meaning it has no parent. Case two: a circuit is
                // given but is not a library circuit of a project that has a `main_node`. This one
                // flag also gates the colour radio buttons, `chkEncCustom` and the custom report
                // checkbox.
                bool bAllowColor = true;
                if (circ == null && node.Parent == null)
                {
                    bAllowColor = false;
                }
                if (circ != null)
                {
                    if (prj == null || prj.main_node == null || !prj.IsLibrary(circ)) bAllowColor = false;
                }
                // Cross-references are set up from the circuit's file and page when a circuit is
                // given, otherwise from the node's.
                if (GalriVia.SharedResources.IsFeatureEnabled(GalriVia.SharedResources.Features.CrossReferences))
                {
                    if (circ != null)
                    {
                        circXReferences.Setup(circ.full_file_name, circ.page);
                    }
                    else
                    {
                        circXReferences.Setup(node.full_file_name, node.page);
                    }
                }
                if (GalriVia.SharedResources.IsFeatureEnabled(GalriVia.SharedResources.Features.CustomLanguages))
                {
                    // initialize custom COMBO pin lists
                    SetupLanguages();
                }
                // Circuit branch: every value below is read from `circ`, and `prj` may be null.
                if (circ != null)
                {
                    tabProject.Visible = false;

                    NavigationTabProject();
                    if (prj != null)
                    {
                        // A circuit that is part of a library project keeps its file path fixed:
                        // the text box becomes read-only and the browse button is disabled.
                        if (prj.main_node != null && prj.is_library && prj.IsLibrary(circ))
                        {
                            txtFile.ReadOnly = true;
                            btnFile.Enabled = false;
                        }
                    }

                    HideTabPage(tabpArchive);

                    // The argument control receives the project, the circuit's argument group and
                    // whether user categories exist for this circuit in this project.
                    ccCircArgs.Setup(prj, circ.ArgGroup(prj), GalriVia.SharedResources.HasUserCategories(circ, prj));

                    ShowBlockVariables(circ.OwnEditable);
                    chkTextEditable.Checked = circ.OwnEditable;
                    chkUseVarsInPlot.Checked = circ.use_vars_in_plot;
                    chkUseMsgVars.Checked = circ.UseMsgVars(prj, false);
                    // The message-variables checkbox can only be changed while `use_vars_in_plot`
                    // is off.
                    chkUseMsgVars.Enabled = !circ.use_vars_in_plot;

                    txtCircuitInfo.Text = circ.description;
                    cbKeywordChanged();
                    lblFileId.Text = circ.file_id_string;

                    // The file name is shown only for circuits outside a library project. Library
                    // circuits keep whatever `txtFile` already holds.
                    if (prj == null || prj.main_node == null || !prj.is_library || !prj.IsLibrary(circ))
                    {
                        txtFile.Text = circ.file_name;
                    }

                    cCount = circ.UserAttributes != null ? circ.UserAttributes.Count : 0;
                    if (node != null)
                    {
                        // User attributes of the enclosing tree node are collected as well, and
                        // `alUser` is later passed to `SetupUserAttributes`.
                        alUser = GetTreeUserAttributes(node);
                        cCount += alUser.Count;
                    }


                    nfo = circ.prect;
                    // Each category is copied into a new object before it goes into the combo box,
                    // so the list items are separate from the entries in `squares`.
                    if (squares != null)
                    {
                        string s = circ.ArgGroup(prj);
                        foreach (GalriVia.AdoDb.TDBCategories cat in squares)
                        {
                            GalriVia.AdoDb.TDBCategories catTemp = new GalriVia.AdoDb.TDBCategories();
                            catTemp.ident = cat.ident;
                            catTemp.cname = cat.cname;
                            string s1 = SharedResources.TransProg(cat.cname);
                            string s2 = SharedResources.GetTreeName(cat.cname, cat.ident, false);
                            // The display text is the translated name alone when it matches the
                            // tree name, otherwise both joined. For example, "Pumps" and "P1"
                            // become "Pumps - P1".
                            if (s1 == s2)
                            {
                                catTemp.class_string = s1;
                            }
                            else
                            {
                                catTemp.class_string = s1 + " - " + s2;
                            }
                            cbCircCategory.Items.Add(catTemp);
                            // The entry whose `ident` equals the circuit's argument group becomes
                            // the selection. With duplicate idents, the last match wins.
                            if (s == catTemp.ident)
                            {
                                cbCircCategory.SelectedItem = catTemp;
                            }
                        }
                    }
                    // A null `margin_circuits` shows as "no margin" and locks the category choice.
                    if (circ.margin_circuits == null)
                    {
                        chkNoMargin.Checked = true;
                        cbCircCategory.Enabled = false;
                    }

                    // Values are rounded to two decimals before `G` formatting, so for example
                    // 7.126 is shown as 7.13.
                    eFieldHeight.Text = string.Format("{0:G}", Math.Round(circ.page_data.m_offset, 2));
                    eNoOfRows.Text = string.Format("{0:G}", Math.Round(circ.page_data.FirstRowPos, 2));

                    // EField Unit
                    if (circ.page_data.unit == GalriVia.FTUnitLength.Unit_mm)
                    {
                        // Units map to indices as follows: mm to 0, cm to 1, in to 2. Any other
                        // unit leaves the combo selection unchanged.
                        cbUnit.SelectedIndex = 0;
                    }
                    else if (circ.page_data.unit == GalriVia.FTUnitLength.Unit_cm)
                    {
                        cbUnit.SelectedIndex = 1;
                    }
                    else if (circ.page_data.unit == GalriVia.FTUnitLength.Unit_in)
                    {
                        cbUnit.SelectedIndex = 2;
                    }
                    
                    // Sizes are compared with `FTCompare.EQ` rather than `==`, since the stored
                    // values are doubles. The first six cases test `Width` and `Height`.
                    if (GalriVia.FTCompare.EQ(circ.page_data.Width, 148) && GalriVia.FTCompare.EQ(circ.page_data.Height, 210))
                    {	// A5
                        cbPaperSize.SelectedIndex = 0;
                    }
                    else if (GalriVia.FTCompare.EQ(circ.page_data.Width, 210) && GalriVia.FTCompare.EQ(circ.page_data.Height, 297))
                    {	// A4 Hochformat
                        cbPaperSize.SelectedIndex = 1;
                    }
                    else if (GalriVia.FTCompare.EQ(circ.page_data.Width, 297) && GalriVia.FTCompare.EQ(circ.page_data.Height, 420))
                    {	// A3
                        cbPaperSize.SelectedIndex = 2;
                    }
                    else if (GalriVia.FTCompare.EQ(circ.page_data.Width, 420) && GalriVia.FTCompare.EQ(circ.page_data.Height, 594))
                    {	// A2
                        cbPaperSize.SelectedIndex = 3;
                    }
                    else if (GalriVia.FTCompare.EQ(circ.page_data.Width, 594) && GalriVia.FTCompare.EQ(circ.page_data.Height, 841))
                    {	// A1
                        cbPaperSize.SelectedIndex = 4;
                    }
                    else if (GalriVia.FTCompare.EQ(circ.page_data.Width, 841) && GalriVia.FTCompare.EQ(circ.page_data.Height, 1189))
                    {	// A0
                        cbPaperSize.SelectedIndex = 5;
                    }
                    else if (GalriVia.FTCompare.EQ(circ.page_data.height_A, 8.5)
                        && GalriVia.FTCompare.EQ(circ.page_data.width_A, 11))
                    {	// letter quer
                        // From index 6 upward the test uses `height_A` and `width_A` instead of
                        // `Width` and `Height`.
                        cbPaperSize.SelectedIndex = 6;
                    }
                    else if (GalriVia.FTCompare.EQ(circ.page_data.height_A, 8.5)
                        && GalriVia.FTCompare.EQ(circ.page_data.width_A, 14))
                    {	// legal quer
                        cbPaperSize.SelectedIndex = 7;
                    }
                    else if (GalriVia.FTCompare.EQ(circ.page_data.height_A, 11)
                        && GalriVia.FTCompare.EQ(circ.page_data.width_A, 17))
                    {
                        // Indices 8 to 11 follow the same pattern, each with a larger
                        // `height_A`/`width_A` pair than the one before.
                        cbPaperSize.SelectedIndex = 8;
                    }
                    else if (GalriVia.FTCompare.EQ(circ.page_data.height_A, 17)
                        && GalriVia.FTCompare.EQ(circ.page_data.width_A, 22))
                    {
                        cbPaperSize.SelectedIndex = 9;
                    }
                    else if (GalriVia.FTCompare.EQ(circ.page_data.height_A, 22)
                        && GalriVia.FTCompare.EQ(circ.page_data.width_A, 34))
                    {
                        cbPaperSize.SelectedIndex = 10;
                    }
                    else if (GalriVia.FTCompare.EQ(circ.page_data.height_A, 34)
                        && GalriVia.FTCompare.EQ(circ.page_data.width_A, 44))
                    {
                        cbPaperSize.SelectedIndex = 11;
                    }
                    // If no size matched and the combo had no selection, `SelectedIndex` stays -1,
                    // and the custom paper option is chosen below.
                    if (cbPaperSize.SelectedIndex >= 0)
                    {
                        rbtnPaperStd.Checked = true;
                        rbtnPaperCustom.Checked = false;
                        // Selecting any size at index 6 or above also switches the unit combo to
                        // inches, overriding the unit chosen above.
                        if (cbPaperSize.SelectedIndex >= 6)
                        {	// imperial
                            cbUnit.SelectedIndex = 2; // in
                        }
                    }
                    else
                    {	// benutzerdefiniert
                        rbtnPaperStd.Checked = false;
                        rbtnPaperCustom.Checked = true;
                    }
                    // Only the portrait case is set here. Landscape relies on the other radio
                    // button's existing state.
                    if (circ.page_data.portrait) 
                    {
                        rbtnCircuitPlaneVertical.Checked = true;
                    }
                    // Both radio buttons are driven by the single `cb_kepal` flag, so exactly one
                    // of them ends up checked.
                    rbtnCircuitPlaneSize.Checked = circ.page_data.cb_kepal;
                    rbtnCircuitPlaneFit.Checked = !circ.page_data.cb_kepal;

                    // PAGE DIALOG - BASIC
                    NavigationTabBasic();
                    // The basic unit uses the same index mapping as the page unit: mm 0, cm 1, in
                    // 2.
                    if (circ.basic_unit == GalriVia.FTUnitLength.Unit_mm)
                    {
                        cbPageSizeUnitBaseLength.SelectedIndex = 0;
                    }
                    else if (circ.basic_unit == GalriVia.FTUnitLength.Unit_cm)
                    {
                        cbPageSizeUnitBaseLength.SelectedIndex = 1;
                    }
                    else if (circ.basic_unit == GalriVia.FTUnitLength.Unit_in)
                    {
                        cbPageSizeUnitBaseLength.SelectedIndex = 2;
                    }
                    // When the preferred unit is inches, the labels switch to inch values and
                    // every `m_kepal` comparison below is scaled by `inchFactor`.
                    double inchFactor = 1.0;
                    if (GalriVia.SharedResources.IsPreferredUnitInch)
                    {
                        inchFactor = 1.016;
                        tbPageSizeS.Text = string.Format("M = {0} in", 0.06);
                        tbPageSizeM.Text = string.Format("M = {0} in", 0.08);
                        tbPageSizeL.Text = string.Format("M = {0} in", 0.10);
                    }
                    else
                    {
                        tbPageSizeS.Text = string.Format("M = {0} mm", 1.5);
                        tbPageSizeM.Text = string.Format("M = {0} mm", 2);
                        tbPageSizeL.Text = string.Format("M = {0} mm", 2.5);
                    }
                    // The preset size buttons match `m_kepal` values of 1, 4/3 and 5/3, each times
                    // `inchFactor`. Multiplied by 1.5 these give 1.5, 2 and 2.5, which are the mm
                    // values on the labels. Any other value selects the custom button.
                    if (GalriVia.FTCompare.EQ(circ.m_kepal, 1 * inchFactor))
                    {
                        tbPageSizeS.Checked = true;
                    }
                    else if (GalriVia.FTCompare.EQ(circ.m_kepal, 4.0 / 3 * inchFactor))
                    {
                        tbPageSizeM.Checked = true;
                    }
                    else if (GalriVia.FTCompare.EQ(circ.m_kepal, 1.6666666666666665 * inchFactor))
                    {
                        tbPageSizeL.Checked = true;
                    }
                    else
                    {
                        tbPageSizeCustom.Checked = true;
                    }
                    if (!tbPageSizeCustom.Checked)
                    {
                        // A chained assignment disables both the length box and its unit combo
                        // whenever a preset size is selected, so these can only be edited for a
                        // custom size.
                        tbPageSizeBaseLength.Enabled = cbPageSizeUnitBaseLength.Enabled = false;
                    }
                    // The displayed base length is `m_kepal * 1.5`, converted into the circuit's
                    // basic unit and rounded to four decimals. For example, an `m_kepal` of 4/3 in
                    // mm is shown as 2.
                    tbPageSizeBaseLength.Text = string.Format("{0}", Math.Round(GalriVia.FTConvert.Length_Internal_to_Unit(circ.m_kepal*1.5, circ.basic_unit), 4));

                    // `chkEncCustom` is disabled only when `cb_page` is off and colours are not
                    // allowed. When `cb_page` is on, the box is checked, and its enabled state is
                    // left as it was.
                    if (!circ.cb_page && !bAllowColor)
                    {
                        chkEncCustom.Enabled = false;
                    }
                    else if (circ.cb_page)
                    {
                        chkEncCustom.Checked = true;
                    }

                    // Holding Shift while the dialog is being set up passes `false` as the second
                    // argument to `ShowFormat`.
                    DesignationFormatControl.ShowFormat(circ.GetDesignationFormat(prj), !(ModifierKeys == Keys.Shift));

                    chkInheritFormat.Checked = circ.drw_format.inherit;
                    // The format control can only be edited when the format is not inherited.
                    DesignationFormatControl.Enabled = !circ.drw_format.inherit;

                    // Each of the PC, SC and CC pairs works the same way. A stored text fills its
                    // text box. Without a text, and only when colours are allowed, the matching
                    // colour radio is checked. That radio is then enabled only if `bAllowColor` is
                    // true.
                    if (circ.pc_text != null)
                    {
                        tbPC.Text = circ.pc_text;
                    }
                    else if (bAllowColor)
                    {
                        rbtnColorPC.Checked = true;
                    }
                    rbtnColorPC.Enabled = bAllowColor;
                    if (circ.sc_text != null)
                    {
                        tbSC.Text = circ.sc_text;
                    }
                    else if (bAllowColor)
                    {
                        rbtnColorSC.Checked = true;
                    }
                    rbtnColorSC.Enabled = bAllowColor;
                    if (circ.cc_text != null)
                    {
                        tbCC.Text = circ.cc_text;
                    }
                    else if (bAllowColor)
                    {
                        rbtnColorCC.Checked = true;
                    }
                    rbtnColorCC.Enabled = bAllowColor;

                    chkInheritDotShape.Checked = circ.inherit_dot_shape;
                    circXReferences.Enabled = !circ.inherit_dot_shape;

                    // Circuits in a library project cannot take their own password. They get a
                    // note instead, and the encryption controls are disabled.
                    if (GalriVia.SharedResources.IsFeatureEnabled(GalriVia.SharedResources.Features.Encryption))
                    {
                        if (prj == null || prj.main_node == null || !prj.is_library || !prj.IsLibrary(circ))
                        {
                            panEnforceEnc.Visible = false;
                            // An empty password counts the same as no password: the checkbox is
                            // cleared and the password box is disabled.
                            if (circ.password != null && circ.password.Length > 0)
                            {
                                tbPassword.Text = circ.password;
                                chkEncryption.Checked = true;
                                tbPassword.Enabled = true;
                            }
                            else
                            {
                                chkEncryption.Checked = false;
                                tbPassword.Enabled = false;
                            }
                        }
                        else
                        {
                            lblPasswordNote.Text = GalriVia.SharedResources.TransProg("~NoteEncryptCircuit");
                            chkEncryption.Checked = false;
                            chkEncryption.Enabled = false;
                            tbPassword.Enabled = false;
                        }
                    }
                    if (GalriVia.SharedResources.IsFeatureEnabled(GalriVia.SharedResources.Features.PageDivider))
                    {
                        // Page division settings are cached in `_c` fields, which `ShowPageOffset`
                        // then reads. Without the page divider feature, its tab is hidden instead.
                        _cPrefixVertical = circ.page_division_data.numbering == PageDivisionData.Numbering.VERTICAL;
                        _cVPagesFront = circ.page_division_data.sz_verts_front.Length;
                        _cVPagesFrontRoman = PageDivisionData._is_roman(circ.page_division_data.sz_verts_front);
                        _cVPagesFrontReverse = circ.page_division_data.front_reverse;
                        // The "first" front label is the last array entry when `front_reverse` is
                        // set, otherwise entry 0. An empty array gives "". For example,
                        // {"i","ii","iii"} reversed gives "iii".
                        _cVPagesFrontFirst = _cVPagesFront > 0 ? _cVPagesFrontReverse ? circ.page_division_data.sz_verts_front[_cVPagesFront - 1] : circ.page_division_data.sz_verts_front[0] : "";
                        _cVPagesBack = circ.page_division_data.sz_verts_back.Length;
                        _cVPagesBackRoman = PageDivisionData._is_roman(circ.page_division_data.sz_verts_back);
                        _cVPagesBackReverse = circ.page_division_data.back_reverse;
                        // The back labels follow the same rule as the front ones, using
                        // `sz_verts_back` and `back_reverse`.
                        _cVPagesBackFirst = _cVPagesBack > 0 ? _cVPagesBackReverse ? circ.page_division_data.sz_verts_back[_cVPagesBack - 1] : circ.page_division_data.sz_verts_back[0] : "";
                        _cPageOffsetAppLetter = circ.page_division_data.page_offset_with_letter;
                        ShowPageOffset();
                    }
                    else
                        HideTabPage(tabpPage);
                    ShowLayers(circ.DrawingLayers);
                    chkShowUnusedLayers.Checked = circ.show_unused;
                    // The checkbox is checked for any cross-reference medium other than
                    // `XREFS_NONE`.
                    chkShowXRef.Checked = circ.GetXRefsMedium(prj) != GalriVia.FTXRefsMedium.XREFS_NONE;
                    // This block only runs for a circuit with no project.
                    if (  prj == null )
                    {   // if no project is selected all settings must be shown
                        // With `CircAtt` set, every inherit and attribute checkbox is shown.
                        // Otherwise each checkbox stays visible only if it is already checked, so
                        // options that are off are hidden.
                        if (ftOptions.DesForm.CircAtt)
                        {
                            chkInheritFormat.Visible = true;
                            chkInheritDotShape.Visible = true;
                            chkNoMargin.Visible = true;
                            chkInheritPageSize.Visible = true;
                            chkInheritPageDivision.Visible = true;
                            chkInheritLanguage.Visible = true;
                            chkInheritBasicUnit.Visible = true;
                            chkShowLayerName.Visible = true;
                            chkShowUnusedLayers.Visible = true;
                            chkTextEditable.Visible = true;
                            chkUseVarsInPlot.Visible = true;
                        }
                        else
                        {
                            chkInheritFormat.Visible = chkInheritFormat.Checked;
                            chkInheritDotShape.Visible = chkInheritDotShape.Checked;
                            chkNoMargin.Visible = chkNoMargin.Checked;
                            chkInheritPageSize.Visible = chkInheritPageSize.Checked;
                            chkInheritPageDivision.Visible = chkInheritPageDivision.Checked;
                            chkInheritLanguage.Visible = chkInheritLanguage.Checked;
                            chkInheritBasicUnit.Visible = chkInheritBasicUnit.Checked;
                            chkShowLayerName.Visible = chkShowLayerName.Checked;
                            chkShowUnusedLayers.Visible = chkShowUnusedLayers.Checked;
                            chkTextEditable.Visible = chkTextEditable.Checked;
                            chkUseVarsInPlot.Visible = chkUseVarsInPlot.Checked;
                        }
                    }
                }
                else if (node != null)
                {
                    // Node branch: settings come from the tree node and its project. Page division
                    // and paper tabs are hidden here, and `prj` is dereferenced without a circuit
                    // to fall back on.
                    if (prj.is_library) HideTabPage(tabpArchive);
                    HideTabPage(tabpPage);
                    ccCircArgs.Setup(prj, node.ArgGroup(), GalriVia.SharedResources.HasUserCategories(node, prj));
                    
                    ShowBlockVariables(node.OwnEditable);
                    chkTextEditable.Checked = node.OwnEditable;
                    chkUseMsgVars.Checked = node.UseMsgVars(false);
                    chkUseMsgVars.Enabled = !node.use_vars_in_plot;

                    chkUseVarsInPlot.Checked = node.use_vars_in_plot;
                    chkUseVarsInPlot.Enabled = bAllowColor;
                    // A root node cannot change the text-editable flag, so the checkbox is hidden.
                    if (node.Parent == null) chkTextEditable.Visible = false;
                    txtFile.ReadOnly = true;
                    btnFile.Enabled = false;
                    // An empty node text is replaced in the model itself by the project file name
                    // without its extension. For example, "Plant.prj" gives "Plant".
                    if (node.text == null || node.text.Length < 1)
                    {
                        node.text = System.IO.Path.GetFileNameWithoutExtension(prj.file_name);
                    }
                    txtCircuitInfo.Text = node.text;
                    cbKeywordChanged();
                    lblFileId.Visible = false;
                    lblFileIDSurename.Visible = false;
                    // The file-id labels are hidden for nodes, so the description box is widened
                    // to end where `lblFileId` ends.
                    txtCircuitInfo.Width = lblFileId.Right - txtCircuitInfo.Left;
                    txtFile.Text = prj.path_name;

                    cCount = node.UserAttributes != null ? node.UserAttributes.Count : 0;
                    // Only a non-root node adds the user attributes of its parent.
                    if (node.Parent != null)
                    {
                        alUser = GetTreeUserAttributes(node.Parent);
                        cCount += alUser.Count;
                    }
                    nfo = node.prect;
                    // The `tabpCheck` page is kept only for the root node.
                    if (node.Parent != null) HideTabPage(tabpCheck);
                    HideTabPage(tabpPaper);
                    NavigationTabProject();
                    if (squares != null)
                    {
                        string s = node.ArgGroup();
                        foreach (GalriVia.AdoDb.TDBCategories cat in squares)
                        {
                            GalriVia.AdoDb.TDBCategories catTemp = new GalriVia.AdoDb.TDBCategories();
                            catTemp.ident = cat.ident;
                            catTemp.cname = cat.cname;
                            // Unlike the circuit branch, category text here is always the tree
                            // name alone.
                            catTemp.class_string = GalriVia.SharedResources.GetTreeName(cat.cname, cat.ident, false);
                            cbCircCategory.Items.Add(catTemp);
                            if (s == catTemp.ident)
                            {
                                cbCircCategory.SelectedItem = catTemp;
                            }
                        }
                    }
                    if (node.margin_circuits == null)
                    {
                        chkNoMargin.Checked = true;
                        cbCircCategory.Enabled = false;
                    }

                    // Without `CircAtt`, a root node that already has margin circuits hides the
                    // no-margin checkbox.
                    if (!ftOptions.DesForm.CircAtt && node.margin_circuits != null && node.Parent == null)
                        chkNoMargin.Visible = false;

                    // The archive tab stays only for the project's main node, and the archive path
                    // box is enabled only when the archive box is checked.
                    if (prj != null && node == prj.main_node)
                    {
                        chkEnableArchive.Checked = prj.is_library;
                        txtCircArgDefPath.Enabled = chkEnableArchive.Checked;
                    }
                    else
                        HideTabPage(tabpArchive);

                    // The basic-length settings follow the same preset matching as in the circuit
                    // branch. The difference is that the node branch does this only when the
                    // `BasicUnitLength` feature is on, and it also hides `lblM`.
                    if (GalriVia.SharedResources.IsFeatureEnabled(GalriVia.SharedResources.Features.BasicUnitLength))
                    {
                        // PAGE DIALOG - BASIC
                        if (node.basic_unit == GalriVia.FTUnitLength.Unit_mm)
                        {
                            cbPageSizeUnitBaseLength.SelectedIndex = 0;
                        }
                        else if (node.basic_unit == GalriVia.FTUnitLength.Unit_cm)
                        {
                            cbPageSizeUnitBaseLength.SelectedIndex = 1;
                        }
                        else if (node.basic_unit == GalriVia.FTUnitLength.Unit_in)
                        {
                            cbPageSizeUnitBaseLength.SelectedIndex = 2;
                        }
                        double inchFactor = 1.0;
                        if (GalriVia.SharedResources.IsPreferredUnitInch)
                        {
                            tbPageSizeS.Text = string.Format("M = {0} in", 0.06);
                            tbPageSizeM.Text = string.Format("M = {0} in", 0.08);
                            tbPageSizeL.Text = string.Format("M = {0} in", 0.10);
                            inchFactor = 1.016;
                        }
                        else
                        {
                            tbPageSizeS.Text = string.Format("M = {0} mm", 1.5);
                            tbPageSizeM.Text = string.Format("M = {0} mm", 2);
                            tbPageSizeL.Text = string.Format("M = {0} mm", 2.5);
                        }
                        if (GalriVia.FTCompare.EQ(node.m_kepal, 1 * inchFactor))
                        {
                            tbPageSizeS.Checked = true;
                        }
                        else if (GalriVia.FTCompare.EQ(node.m_kepal, 4.0 / 3 * inchFactor))
                        {
                            tbPageSizeM.Checked = true;
                        }
                        else if (GalriVia.FTCompare.EQ(node.m_kepal, 1.6666666666666665 * inchFactor))
                        {
                            tbPageSizeL.Checked = true;
                        }
                        else
                        {
                            tbPageSizeCustom.Checked = true;
                        }
                        if (!tbPageSizeCustom.Checked)
                        {
                            tbPageSizeBaseLength.Enabled = cbPageSizeUnitBaseLength.Enabled = false;
                        }
                        tbPageSizeBaseLength.Text = string.Format("{0}", Math.Round(GalriVia.FTConvert.Length_Internal_to_Unit(node.m_kepal*1.5, node.basic_unit), 4));
                        lblM.Visible = false;
                        // For nodes, `chkEncCustom` is disabled when `cb_page` is off on a root
                        // node, rather than when colours are disallowed.
                        if (!node.cb_page && node.Parent == null)
                        {
                            chkEncCustom.Enabled = false;
                        }
                        else if (node.cb_page)
                            chkEncCustom.Checked = true;
                    }

                    // The format is shown from the node returned by `GetDesignationFormatNode`,
                    // falling back to this node when that call returns null.
                    GalriVia.FTTreeNode formatNode = node.GetDesignationFormatNode();
                    if (formatNode == null) formatNode = node;
                    DesignationFormatControl.ShowFormat(formatNode.drw_format, !(ModifierKeys == Keys.Shift));

                    // Without `CircAtt`, a root node with its own, non-inherited format hides the
                    // inherit checkbox. The same rule is repeated below for dot shape, layer names
                    // and unused layers.
                    if (!ftOptions.DesForm.CircAtt && !node.drw_format.inherit && node.Parent == null)
                        chkInheritFormat.Visible = false;

                    chkInheritFormat.Checked = node.drw_format.inherit;
                    DesignationFormatControl.Enabled = !node.drw_format.inherit;

                    if (node.pc_text != null)
                    {
                        tbPC.Text = node.pc_text;
                    }
                    else if (bAllowColor)
                    {
                        rbtnColorPC.Checked = true;
                    }
                    rbtnColorPC.Enabled = bAllowColor;
                    if (node.sc_text != null)
                    {
                        tbSC.Text = node.sc_text;
                    }
                    else if (bAllowColor)
                    {
                        rbtnColorSC.Checked = true;
                    }
                    rbtnColorSC.Enabled = bAllowColor;
                    if (node.cc_text != null)
                    {
                        tbCC.Text = node.cc_text;
                    }
                    else if (bAllowColor)
                    {
                        rbtnColorCC.Checked = true;
                    }
                    rbtnColorCC.Enabled = bAllowColor;

                    if (!ftOptions.DesForm.CircAtt && !node.inherit_dot_shape && node.Parent == null)
                        chkInheritDotShape.Visible = false;

                    chkInheritDotShape.Checked = node.inherit_dot_shape;
                    circXReferences.Enabled = !node.inherit_dot_shape;

                    if (GalriVia.SharedResources.IsFeatureEnabled(GalriVia.SharedResources.Features.Encryption))
                    {
                        // For nodes the project encryption note is always shown, and the password
                        // controls follow whether a non-empty password is stored.
                        lblPasswordNote.Text = GalriVia.SharedResources.TransProg("~NoteEncryptProject");
                        if (node.password != null && node.password.Length > 0)
                        {
                            tbPassword.Text = node.password;
                            chkEncryption.Checked = true;
                            tbPassword.Enabled = true;
                        }
                        else
                        {
                            chkEncryption.Checked = false;
                            tbPassword.Enabled = false;
                        }
                    }
                    ShowLayers(node.DrawingLayers);
                    if (!ftOptions.DesForm.CircAtt && !node.DrawingLayers.show_layername && node.Parent == null)
                        chkShowLayerName.Visible = false;

                    chkShowUnusedLayers.Checked = node.show_unused;
                    chkShowXRef.Checked = node.get_xrefs_medium() != GalriVia.FTXRefsMedium.XREFS_NONE;
                    if (!ftOptions.DesForm.CircAtt && !node.show_unused && node.Parent == null)
                        chkShowUnusedLayers.Visible = false;
                }
                // When colours are not allowed, `use_custom` is cleared in the report data itself,
                // not only in the form, and the checkbox is disabled and hidden.
                if (!bAllowColor)
                {
                    nfo.use_custom = chkCustomReport.Checked = false;
                    chkCustomReport.Enabled = false;
                    chkCustomReport.Visible = chkCustomReport.Enabled;
                }
                // A custom report is shown as checked. Otherwise a stored report file name fills
                // the text box, and if there is none, `UpdatePreview` is called.
                if (nfo.use_custom && bAllowColor)
                {
                    chkCustomReport.Checked = true;
                }
                else
                {
                    if (!bAllowColor)
                    {
                        chkCustomReport.Enabled = false;
                    }
                    if (nfo.file_name != null && nfo.file_name.Length > 0)
                    {
                        txtReportFile.Text = nfo.file_name;
                    }
                    else
                    {
                        UpdatePreview();
                    }
                }
                try
                {
                    btnReportView.Enabled = false;
                    if (!chkCustomReport.Checked)
                    {
                        // Only the part of `txtReportFile` before the first '|' is tested as a
                        // path. For example, "a.rpt|x" tests "a.rpt". The view button is also
                        // enabled when the circuit's report has a layout, even if no file exists.
                        btnReportView.Enabled = System.IO.File.Exists(txtReportFile.Text.Split('|')[0])
                            || (circ != null && circ.prect.layout != null);
                    }
                }
                catch
                {
                    btnReportView.Enabled = false;
                }

                try
                {
                    // The clear button is enabled exactly when that first path part names an
                    // existing file. An exception leaves the button disabled.
                    btnCustomReportClear.Enabled = System.IO.File.Exists(txtReportFile.Text.Split('|')[0]);
                }
                catch
                {
                    btnCustomReportClear.Enabled = false;
                }

                #region Attributes

                // Collects the attribute names that `SetupUserAttributes` records while it fills
                // the user attributes from the circuit, the node and the parent attributes.
                Dictionary<string, bool> userAttributeNames = new Dictionary<string, bool>();
                SetupUserAttributes(circ, node, alUser, userAttributeNames);

                int dy = this.Height;

                Point ptInc = ButtonOK.Location;
                int yOffset = dy - ptInc.Y;

                ButtonOK.Location = new Point(ButtonOK.Location.X, this.Height - yOffset);
                ButtonCancel.Location = new Point(ButtonCancel.Location.X, this.Height - yOffset);
                
                // The grid fills the tab height, minus the toolstrip and the grid's bottom margin
                // counted twice.
                grdCrossRef.Height = tabCrossRef.Height - grdCrossRef.Margin.Bottom - toolStrip1.Height - toolStrip1.Margin.Bottom - grdCrossRef.Margin.Bottom;

                // The title label and link checkbox are pinned to the tab's bottom edge first. The
                // show-all checkbox is then placed just above the label, and the layer control
                // stretches down to the link checkbox. Reordering these lines would make each one
                // read a `Top` value that has not been updated yet.
                lblUserAttTitle.Top = tabCrossRef.Height - lblUserAttTitle.Height - lblUserAttTitle.Margin.Bottom;
                chkCircuitLinkUserAtt.Top = tabCrossRef.Height - chkCircuitLinkUserAtt.Height - lblUserAttTitle.Margin.Bottom;
                chkShowAllLayers.Top = lblUserAttTitle.Top - chkShowAllLayers.Height - chkShowAllLayers.Margin.Bottom - lblUserAttTitle.Margin.Top;
                layerControl.Height = chkCircuitLinkUserAtt.Top - layerControl.Top - layerControl.Margin.Bottom - chkCircuitLinkUserAtt.Margin.Top;
                #endregion

                // Set only once every control above has been filled and positioned.
                formLoaded = true;

                // `false` resumes layout without running it. The explicit `PerformLayout` call at
                // the end does the layout pass.
                ResumeLayout(false);

                try
                {
                    // Selects the tab page named by the `tab` field. Values with no matching
                    // branch keep the current page, and any error while selecting is ignored.
                    if (tab == Tabs.TabPaperSize)
                    {
                        tabControl.SelectedTab = tabpPaper;
                    }
                    else if (tab == Tabs.TabLanguage)
                    {
                        tabControl.SelectedTab = tabpLangMain;
                    }
                    else if (tab == Tabs.TabDesignationFormat)
                    {
                        tabControl.SelectedTab = tabpDes;
                    }
                    else if (tab == Tabs.TabPageDivider)
                    {
                        tabControl.SelectedTab = tabpPage;
                    }
                    else if (tab == Tabs.TabProject)
                    {
                        tabControl.SelectedTab = tabCrossRef;
                    }
                    else if (tab == Tabs.TabArchive)
                    {
                        tabControl.SelectedTab = tabpArchive;
                    }
                    else if (tab == Tabs.TabBasicUnitLength)
                    {
                        tabControl.SelectedTab = tabpBasicUnit;
                    }
                    else if (tab == Tabs.TabEncryption)
                    {
                        tabControl.SelectedTab = tabpCheck;
                    }
                    else if (tab == Tabs.TabReferences)
                    {
                        tabControl.SelectedTab = tabpCF;
                    }
                    else if (tab == Tabs.TabCircData)
                    {
                        tabControl.SelectedTab = tabCircuit;
                    }
                    else if (tab == Tabs.TabRepresentation)
                    {
                        tabControl.SelectedTab = tabpRepresentation;
                    }
                }
                catch
                {
                }

                // Any exception in the try is reported by the outer catch. The dialog then opens
                // with whatever was filled up to that point.
                PerformLayout();
            }
            catch (Exception ex)
            {
                ResumeLayout(false);
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sets up the argument definition controls on the project tab. It is called from both
        /// branches of `SetupDialog`, and every exception is swallowed.
        /// </summary>
        private void NavigationTabProject()
        {
            try
            {
                // The archive-arguments checkbox is enabled only for a root node when no circuit
                // is given. The title is visible in every other case.
                chkArchiveArg.Enabled = (circ == null) && (node != null) && (node.Parent == null);
                tbTitleArgValues.Visible = (circ != null) || (node == null) || (node.Parent != null);
                cbCircArgDef.Enabled = false;
                chkCircArgsAtt.Enabled = false;
                if (prj != null)
                {
                    // Selects the first combo entry whose text equals the project's
                    // `CircArgDefPath`. With no match, the selection is left unchanged.
                    for (int i = 0; i < cbCircArgDef.Items.Count; i++)
                    {
                        if (prj.CircArgDefPath.ToString() == cbCircArgDef.Items[i].ToString())
                        {
                            cbCircArgDef.SelectedIndex = i;
                            break;
                        }
                    }
                    chkArchiveArg.Checked = prj.use_archive_args;
                }
                else
                {
                    tbTitleArgValues.Visible = false;
                    chkArchiveArg.Visible = false;
                    chkCircArgsAtt.Visible = false;
                    cbCircArgDef.Visible = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads a drawing-layers object into the layer controls. `WriteLayers` performs the
        /// reverse mapping.
        /// </summary>
        private void ShowLayers(GalriVia.FTCircuit.FTDrawingLayers DrawingLayers)
        {
            try
            {
                SetupLayerControl(DrawingLayers.Layers);
                // The model's `selected` is 1-based while the combo is 0-based, so for example a
                // stored 3 selects index 2. A stored 0 gives -1, which means no selection.
                cbSelectedDrawingLayer.SelectedIndex = DrawingLayers.selected - 1;
                rbIterateLayerSystem.Checked = DrawingLayers.continuous_sub;
                rbIterateLayerBlock.Checked = !DrawingLayers.continuous_sub;
                // The layer combo is editable only in per-block iteration mode. The two click
                // handlers below keep this in step when the user switches modes.
                cbSelectedDrawingLayer.Enabled = !DrawingLayers.continuous_sub;
                chkShowAllLayers.Checked = DrawingLayers.show_all_layers;
                chkShowLayerName.Checked = DrawingLayers.show_layername;
            }
            catch
            {
            }
        }

        private void rbIterateLayerSystem_Click(object sender, EventArgs e)
        {
            try
            {
                cbSelectedDrawingLayer.Enabled = false;
            }
            catch
            {
            }
        }

        private void rbIterateLayerBlock_Click(object sender, EventArgs e)
        {
            try
            {
                cbSelectedDrawingLayer.Enabled = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the layer controls back into `DrawingLayers`, converting the 0-based combo index
        /// back to the 1-based `selected`. It then reapplies layers, either to `circ` alone or to
        /// every circuit the node enumerates.
        /// </summary>
        private void WriteLayers(GalriVia.FTCircuit.FTDrawingLayers DrawingLayers)
        {
            try
            {
                DrawingLayers.Layers = layerControl.Layers;
                DrawingLayers.selected = cbSelectedDrawingLayer.SelectedIndex + 1;
                DrawingLayers.continuous_sub = rbIterateLayerSystem.Checked;
                DrawingLayers.show_all_layers = chkShowAllLayers.Checked;
                DrawingLayers.show_layername = chkShowLayerName.Checked;
            }
            catch
            {
            }
            // The apply step is outside the try block, so it still runs after a failed copy, and
            // its own exceptions reach the caller.
            if (circ != null)
            {
                circ.ApplyDrawingLayers();
                return;
            }
            // The node is enumerated as a plain `IEnumerable` whose items are cast to `FTCircuit`,
            // so each enumerated item must be a circuit.
            foreach (GalriVia.FTCircuit circuit in (IEnumerable)node)
            {
                circuit.ApplyDrawingLayers();
            }
        }
        #endregion

        #region Language

        /// <summary>
        /// Fills the label-file combo and selects the custom label and field of the circuit, or of
        /// the node when there is no circuit. Nothing is done when `labelFiles` is null.
        /// </summary>
        private void SetupLanguages()
        {
            try
            {
                cbPinlistField.Enabled = false;
                if (labelFiles != null)
                {
                    // A leading empty item lets "no label" be chosen.
                    cbLangRFIDLabel.Items.Add("");
                    // custom label
                    string file_name = circ != null ? circ.UserDefinedLabel(prj) : node.UserDefinedLabel();

                    try
                    {
                        // A label path that does not exist as given is tried in turn against the
                        // directories of the circuit file, the project file and the node file.
                        // Each directory that holds the file replaces `file_name`, and file-system
                        // errors are ignored.
                        if (!System.IO.File.Exists(file_name))
                        {
                            if (circ != null && !string.IsNullOrEmpty(circ.file_name) && file_name != null)
                            {
                                string file_name2 = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(circ.file_name), file_name);
                                if (System.IO.File.Exists(file_name2))
                                {
                                    file_name = file_name2;
                                }
                            }
                            if (prj != null && !string.IsNullOrEmpty(prj.file_name) && file_name != null)
                            {
                                string file_name2 = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(prj.file_name), file_name);
                                if (System.IO.File.Exists(file_name2))
                                {
                                    file_name = file_name2;
                                }
                            }
                            if (node != null && !string.IsNullOrEmpty(node.file_name) && file_name != null)
                            {
                                string file_name2 = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(node.file_name), file_name);
                                if (System.IO.File.Exists(file_name2))
                                {
                                    file_name = file_name2;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    // Label names are compared case-insensitively by upper-casing both sides. If
                    // several entries match, the last one stays selected.
                    foreach (string rfidlabel in labelFiles)
                    {
                        cbLangRFIDLabel.Items.Add(rfidlabel);
                        if (!string.IsNullOrEmpty(file_name) && file_name.ToUpper() == rfidlabel.ToUpper())
                        {
                            cbLangRFIDLabel.SelectedItem = rfidlabel;
                        }
                    }
                    // A label that is not in `labelFiles` is appended and selected, so the stored
                    // value is still shown.
                    if (!string.IsNullOrEmpty(file_name) && cbLangRFIDLabel.SelectedItem == null)
                    {	// unlisted
                        cbLangRFIDLabel.Items.Add(file_name);
                        cbLangRFIDLabel.SelectedItem = file_name;
                    }


                    // custom field
                    string field_name = circ != null ? circ.UserDefinedField(prj) : node.UserDefinedField();
                    // The field combo is searched for the category whose `cname` equals the stored
                    // field name. The first match is selected, and every item must be a
                    // `TDBCategories` for the cast to succeed.
                    if (!string.IsNullOrEmpty(field_name))
                    {
                        foreach (GalriVia.AdoDb.TDBCategories cat in cbPinlistField.Items)
                        {
                            if (cat.cname == field_name)
                            {
                                cbPinlistField.SelectedItem = cat;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
