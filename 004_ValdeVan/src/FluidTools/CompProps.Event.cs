/*
 * Event handlers for the component properties form, each working on the component found in circ by
 * uidToChange. Most handlers look that component up again and close the form if it no longer
 * exists, then push the form's current values back through SetParameters. internal_changes_flag is
 * held true while the form changes the component itself, through modal sub-dialogs or the
 * attribute clean-up, and Activated skips SetupDialog while it is set. The geometry text boxes are
 * range-checked by ac_textBox_DoubleChecked, which sets error; customControlPropertyChanged resets
 * error, runs all the checks and uses the result to gate Apply, OK and SetParameters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using GalriVia;
using GalriVia.Com;
using GalriVia.Canvas;
using FS5PropertyControlManual;

namespace FluidTools
{
    public partial class CompProps : System.Windows.Forms.Form
    {
        #region Event Handling

        /// <summary>
        /// Does the one-time setup on the first activation only: every later activation just stops
        /// the timer and returns, because first_activate is cleared before the setup starts.
        /// </summary>
        void CompProps_Activated(object sender, EventArgs e)
        {
            SharedResources.LogTrace("CompProps_Activated start", false);
            StopTimer();
            if (first_activate == false)
                return;
            // Cleared before the setup runs, so an Activated event raised while the setup is still
            // in progress also returns early.
            first_activate = false;
            // ResumeLayout comes after the catch, so it still runs when any setup step throws,
            // because the empty catch swallows the exception.
            this.SuspendLayout();
            try
            {
                lock (this)
                {
                    FTComponent comp = circ.FindComponent(uidToChange);
                    if (comp == null)
                    {
                        this.Close();
                        return;
                    }
                    // The parameter text is captured before the translation calls and written back
                    // after them, so translating the form's controls cannot leave a changed text
                    // in this box.
                    string parameterText = richTextBoxParameterText.Text;
                    SharedResources.TranslateControls(this);
                    SharedResources.TranslateControls(comboBoxErrorTime.Items);
                    SharedResources.TransProg(dataGridViewOPC.Columns);
                    SharedResources.TransProg(_dataGridViewSimulation.Columns);
                    SharedResources.TransProg(_dataGridViewMCSSimulation.Columns);
                    SharedResources.TransProg(_dataGridViewMCSDataSet.Columns);
                    SharedResources.TranslateControls(contextMenuStripTestStand.Items);
                    SharedResources.TranslateControls(_contextMenuLegacyUnits.Items);
                    SharedResources.TranslateControls(toolStrip3.Items);
                    // The suffix is added only when it is missing, so the button never ends up
                    // with the dots twice.
                    if (!buttonBrowseTextFieldModelParameter.Text.EndsWith("..."))
                    {
                        buttonBrowseTextFieldModelParameter.Text += "...";
                    }
                    // Each variant entry is replaced only if it exists, so a list with fewer than
                    // three items gets only the names it has room for.
                    if (comboBoxSymbolVariant.Items.Count > 0)
                        comboBoxSymbolVariant.Items[0] = SharedResources.TransProg("~PrimarySymbol");
                    if (comboBoxSymbolVariant.Items.Count > 1)
                        comboBoxSymbolVariant.Items[1] = SharedResources.TransProg("~SecondarySymbol");
                    if (comboBoxSymbolVariant.Items.Count > 2)
                        comboBoxSymbolVariant.Items[2] = SharedResources.TransProg("~SubSymbol");
                    richTextBoxParameterText.Text = parameterText;
                    // SetupDialog is skipped while the form itself is changing the component.
                    if (!internal_changes_flag)
                        SetupDialog(false);

                    SetupCompProperties(comp);
                    // The selection is cleared, and the component is then selected only if its
                    // graphics are visible; all views are redrawn so the new selection shows.
                    circ.ClearSelection();
                    if (comp.GraphProps.visible)
                        comp.SelectObject();
                    CheckClipBoard();
                    studioInstance.InvalidateAllViews(circ, true);
                }
            }
            catch { }
            this.ResumeLayout();
            // Cancel gets the focus unless the extended tab is present and the parameter text is
            // empty; only when both hold is the focus left where it is.
            if (!tabControlting.TabPages.Contains(tabPageExtended) || !string.IsNullOrEmpty(richTextBoxParameterText.Text))
                ButtonCancel.Focus();
            SharedResources.LogTrace("CompProps_Activated end", false);
        }

        /// <summary>
        /// Unregisters the form from TopForms and updates the simulation status. It then disposes
        /// the pages in all_pages that are not currently shown, unhooks the animation timer and
        /// reactivates the main form.
        /// </summary>
        private void CompProps_FormClosed(object sender, FormClosedEventArgs e)
        {
            SharedResources.LogTrace("CompProps_FormClosed", false);
            SharedResources.LogTrace(null, false);

            // delete content of TopForms store var
            studioInstance.TopForms.Remove(this);
            circ.SetSimulationStatus();
            // Pages still in the tab control are first removed from all_pages, so the loop below
            // disposes only the pages that are not shown.
            foreach (TabPage tp in tabControlting.TabPages)
            {
                if (all_pages.Contains(tp))
                    all_pages.Remove(tp);
            }
            foreach (TabPage tp in all_pages)
            {
                tp.Dispose();
            }
            // Detached so that a later tick no longer calls timerSymbol_Tick on this closed form.
            timerSymbolAnimation.Tick -= new EventHandler(timerSymbol_Tick);
            // reactivate main form
            if (parentMainForm != null)
            {
                parentMainForm.Activate();
                parentMainForm.BringToFront();
            }
        }

        /// <summary>
        /// Applies the pending edits and fetches the database rows for the component's dki_1 and
        /// the project's part-number path. It then lets the user choose rows in a clean-up dialog
        /// and rebuilds the component's attributes from each chosen row, keeping the ident values
        /// and temporary parts where it can. Finally it refreshes the attribute grids.
        /// </summary>
        private void toolStripButtonCleanUnlockedAttributes_Click(object sender, EventArgs e)
        {
            // Apply runs first so the form's edits are stored in the component before its
            // attributes are rebuilt from the database.
            ButtonApply_Click(sender, e);
            internal_changes_flag = true;
            FTComponent comp = circ.FindComponent(uidToChange);
            if (comp == null)
            {
                internal_changes_flag = false;
                this.Close();
                return;
            }
            string productPath = circ.GetProjectPartNumberPath(prj);
            int attributeDataBaseIndex = 0;
            string dki1 = null;
            dki1 = comp.DKI.dki_1;
            GalriVia.XMLInOut.DkiDbRow[] dkis = studioInstance.GetDkiDbRow1(dki1, productPath, out attributeDataBaseIndex);
            if (dkis != null)
            {
                // When the component has no dki_1, the currently selected database index is used
                // instead of the one returned by GetDkiDbRow1.
                if (String.IsNullOrEmpty(dki1))
                {
                    attributeDataBaseIndex = studioInstance.SelectedDataBaseIndex;
                }
                circ.StartUndo(false);
                string[] onlyThisWithoutOption = null;
                // When an extended part number is set and its component has a part number, that
                // number's model series and size go to the dialog as onlyThisWithoutOption;
                // otherwise the dialog gets null.
                if (newExtendedPartNumber > 0)
                {
                    FTComponent fito = circ.FindComponent(newExtendedPartNumber);
                    if ((fito != null) && (fito.DKI != null) && (!string.IsNullOrEmpty(fito.DKI.part_nr)))
                    {
                        onlyThisWithoutOption = FTCircuit.GetModelSeriesAndSize(fito.DKI.part_nr);
                    }
                }
                int pneu_hyd = comp.GetObjectMedium(FTObject.Medium.Pneumatic);
                List<GalriVia.XMLInOut.DkiDbStruct> dkiList = null;
                DialogResult dr;
                // The feature flag decides which clean-up dialog is shown; both paths give a list
                // of DkiDbStruct only when the user confirms with OK.
                if (SharedResources.IsFeatureEnabled(SharedResources.Feature.ExtendedPartNumberMapping))
                {
                    CleanUpAttributesForm cs = new CleanUpAttributesForm(null, dkis, attributeDataBaseIndex, comp.DKI.sym_name != null ? comp.DKI.sym_name : "", pneu_hyd, textBoxPartNr.Text, comp.Model?.MoName, studioInstance.ActiveDataBaseIndex, productPath, studioInstance, onlyThisWithoutOption, circ, false);
                    dr = cs.ShowDialog();
                    if (dr == DialogResult.OK)
                    {
                        // With no dki_1, confirming also switches the selected database index to
                        // FreeParDataBaseIndex.
                        if (string.IsNullOrEmpty(dki1))
                        {
                            studioInstance.SelectedDataBaseIndex = studioInstance.FreeParDataBaseIndex;
                        }
                        dkiList = new List<GalriVia.XMLInOut.DkiDbStruct>();
                        foreach (GalriVia.XMLInOut.DataBaseEntry dbe in cs.res_list)
                        {
                            dkiList.Add(dbe.DkiDbStruct);
                        }
                    }
                }
                else
                {
                    CleanUpFormV2 cs = new CleanUpFormV2(dkis, attributeDataBaseIndex, comp.DKI.sym_name != null ? comp.DKI.sym_name : "", pneu_hyd, textBoxPartNr.Text, comp.Model?.MoName, studioInstance.ActiveDataBaseIndex, productPath, studioInstance, onlyThisWithoutOption, circ);
                    dr = cs.ShowDialog();
                    if (dr == DialogResult.OK)
                        dkiList = cs.res_list;
                }
                // dkiList stays null when the dialog is not confirmed, and then only EndUndoFrame
                // and the final refresh run.
                if (dkiList != null)
                {
                    // The component is looked up again after the modal dialog; if it no longer
                    // exists, the flag is reset and the form closes.
                    comp = circ.FindComponent(uidToChange);
                    if (comp == null)
                    {
                        internal_changes_flag = false;
                        this.Close();
                        return;
                    }
                    // An empty confirmed list means no product matched, and only a warning is
                    // shown.
                    if (dkiList.Count > 0)
                    {   //is database with size selection, delete attibutes set in last setSize
                        circ.Freeze();
                        circ.BeginUndoFrame("~ActionEditComponentProperties", true, false, -1, false, false);
                        // For the primary symbol variant (index 0), the default-symbol button is
                        // checked; use-as-default is also checked, but only when no project is
                        // being restored.
                        if (comboBoxSymbolVariant.SelectedIndex == 0)
                        {
                            if (!circ.restore_project)
                                toolStripButtonUseAsDefault.Checked = true;
                            toolStripButtonDefaultSymbol.Checked = true;
                        }
                        comp.RemoveOldSetSizeApply();
                        // Temporary parts are keyed by attribute name before the attributes are
                        // cleared; for duplicate names the first one found wins. They are
                        // reattached after the database rows have been applied.
                        Dictionary<string, FTComponent> tempPartsDict = new Dictionary<string, FTComponent>();
                        try
                        {
                            // remember the temporary parts of the attributes
                            if (comp.DKI != null && comp.DKI.attributes != null)
                                foreach (FTComponent.ComponentAttribute ca in comp.DKI.attributes)
                                {
                                    if (ca.temp_part != null && !string.IsNullOrEmpty(ca.name) && !tempPartsDict.ContainsKey(ca.name))
                                        tempPartsDict.Add(ca.name, ca.temp_part);
                                }
                        }
                        catch { }
                        // For every selected row the attribute list is cleared and then filled
                        // again by SetDataBaseRow, and the circuit is marked as changed each time.
                        foreach (GalriVia.XMLInOut.DkiDbStruct dkiStruct in dkiList)
                        {
                            if (comp.DKI.attributes != null)
                            {
                                // The ident values are read before Clear, because clearing removes
                                // the attributes that hold them.
                                string originalIdent1Value = comp.DKI.GetAttributeValue(FTConst.IDENT1);
                                string originalIdent2Value = comp.DKI.GetAttributeValue(FTConst.IDENT2);

                                comp.DKI.attributes.Clear();
                                // set description from clean up form
                                if (!string.IsNullOrEmpty(dkiStruct.Description) && !string.IsNullOrEmpty(comp.GetAttributeValue(FTConst.DESCRIPTION)))
                                    comp.DKI.description = null;
                                // set ident 1 and 2 back
                                try
                                {
                                    // The old idents are restored only when the new row has no
                                    // ident1, an old ident1 existed, and the database description
                                    // for the old idents matches the row's part number once
                                    // upper-cased. For example, the description "ab12" becomes
                                    // "AB12", which matches part_number "AB12", so both idents are
                                    // written back.
                                    if (string.IsNullOrEmpty(dkiStruct.ident1) && !string.IsNullOrEmpty(originalIdent1Value))
                                    {
                                        string tabName;
                                        string description = studioInstance.GetDescriptionFromDataBase(originalIdent1Value, originalIdent2Value, out tabName);
                                        // When no description is found but a tab name comes back,
                                        // ShowInfo is called with that tab name instead.
                                        if (!string.IsNullOrEmpty(description))
                                        {
                                            if (description.ToUpper() == dkiStruct.part_number)
                                            {
                                                comp.DKI.SetAttribute(FTConst.IDENT1, SharedResources.GetAttributeDescription(FTConst.IDENT1, productPath, false), originalIdent1Value, "");
                                                if (!string.IsNullOrEmpty(originalIdent2Value))
                                                {
                                                    comp.DKI.SetAttribute(FTConst.IDENT2, SharedResources.GetAttributeDescription(FTConst.IDENT2, productPath, false), originalIdent2Value, "");
                                                }
                                            }
                                        }
                                        else if (!string.IsNullOrEmpty(tabName))
                                            studioInstance.ShowInfo(tabName, 1000, false);
                                    }
                                }
                                catch { }
                            }
                            comp.SetDataBaseRow(dkiStruct, productPath, studioInstance.Settings.AttributeCopyMode);
                            circ.SetChangedFlag();
                        }
                        try
                        {
                            // Only attributes that have no temporary part and whose name was
                            // recorded get the saved part back.
                            if (comp.DKI != null && comp.DKI.attributes != null && tempPartsDict.Count > 0)
                            {
                                foreach (FTComponent.ComponentAttribute ca in comp.DKI.attributes)
                                {
                                    if (ca.temp_part == null && !string.IsNullOrEmpty(ca.name) && tempPartsDict.ContainsKey(ca.name))
                                        ca.temp_part = tempPartsDict[ca.name];
                                }
                            }
                        }
                        catch { }
                        // The name tag takes the DKI description, then the component's DESCRIPTION
                        // attribute, then the DKI's DESCRIPTION attribute; if all three are empty,
                        // the text box keeps its old value.
                        textBoxPartNr.Text = comp.DKI.part_nr;
                        if (!string.IsNullOrEmpty(comp.DKI.description))
                            textBoxNameTag.Text = comp.DKI.description;
                        else if (!string.IsNullOrEmpty(comp.GetAttributeValue(FTConst.DESCRIPTION)))
                            textBoxNameTag.Text = comp.GetAttributeValue(FTConst.DESCRIPTION);
                        else if (!string.IsNullOrEmpty(comp.DKI.GetAttributeValue(FTConst.DESCRIPTION)))
                            textBoxNameTag.Text = comp.DKI.GetAttributeValue(FTConst.DESCRIPTION);
                        // The DKI and user attribute grids are rebuilt from the changed component,
                        // and the configuration tab is brought to the front.
                        SetupDKIAttributes(comp.DKI, true);
                        SetupUserAttributes(comp.UserAttributes, false);
                        tabControlting.SelectedTab = tabPageConfiguration;
                    }
                    else
                    {
                        MessageBox.Show(SharedResources.TransProg("~MessageProductNotFound"), "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                // Reached whenever database rows were found, whether or not the dialog was
                // confirmed.
                circ.EndUndoFrame();
            }
            // The flag is cleared before SetParameters writes the form's values into the
            // component.
            internal_changes_flag = false;
            SetParameters(comp);
            CheckClipBoard();
            ButtonOK.Focus();
        }

        /// <summary>
        /// Shows the font dialog and applies the chosen font's name and style to the parameter
        /// text. The size is always 12, whatever size was picked. internal_changes_flag is set
        /// during the dialog, and the empty catch ensures it is always reset.
        /// </summary>
        private void selectBasicFontButton_Click(object sender, EventArgs e)
        {
            FTComponent comp = circ.FindComponent(uidToChange);
            if (comp == null)
            {
                this.Close();
                return;
            }
            internal_changes_flag = true;
            try
            {
                if (fontDialogFS.ShowDialog(this) == DialogResult.OK)
                {
                    richTextBoxParameterText.Font = SharedResources.GetFont(null, fontDialogFS.Font.Name, 12, fontDialogFS.Font.Style);
                    SetParameters(comp);
                }
            }
            catch { }
            internal_changes_flag = false;
        }

        /// <summary>
        /// Shows the product picker modally, with internal_changes_flag set, and writes the form
        /// back into the component only when the user confirms with OK.
        /// </summary>
        private void toolStripButtonProductPicker_Click(object sender, EventArgs e)
        {
            FTComponent comp = circ.FindComponent(uidToChange);
            if (comp == null)
            {
                this.Close();
                return;
            }
            internal_changes_flag = true;
            try
            {
                if (state_picker.ShowDialog(this) == DialogResult.OK)
                {
                    SetParameters(comp);
                }
            }
            catch { }
            internal_changes_flag = false;
        }

        /// <summary>
        /// Shows the unit configuration dialog under the same flag handling as the product picker,
        /// and writes the form back only when the user confirms with OK.
        /// </summary>
        private void toolStripButtonUnitConfig_Click(object sender, EventArgs e)
        {
            FTComponent comp = circ.FindComponent(uidToChange);
            if (comp == null)
            {
                this.Close();
                return;
            }
            internal_changes_flag = true;
            try
            {
                if (form_unit_conf.ShowDialog(this) == DialogResult.OK)
                {
                    SetParameters(comp);
                }
            }
            catch { }
            internal_changes_flag = false;
        }

        private void customCheckBoxAutomaticMode_CheckedChanged(object sender, EventArgs e)
        {
            panelAutomaticMode.Enabled = customCheckBoxAutomaticMode.Checked;
        }

        /// <summary>
        /// Opens the attribute browser for the line under the caret in the parameter text, and
        /// inserts the chosen attribute through AppendLine.
        /// </summary>
        private void toolStripButtonFormula_Click(object sender, EventArgs e)
        {
            internal_changes_flag = true;
            FTProject prjUsedForUserAttrib = null;
            if (prj != null)
            {
                prjUsedForUserAttrib = prj;
            }
            else
            {
                // Without a project, a new FTProject is created so that the browser always
                // receives a project.
                prjUsedForUserAttrib = new FTProject("");
            }
            long senderId = -1;
            // s starts as the whole text; it is replaced by the caret's line only when that line
            // index falls within the split result, and any exception keeps the whole text.
            string s = richTextBoxParameterText.Text;
            try
            {
                int pos = richTextBoxParameterText.SelectionStart;
                if (pos >= 0)
                {
                    int line = richTextBoxParameterText.GetLineFromCharIndex(pos);
                    string[] lines = richTextBoxParameterText.Text.Split(System.Environment.NewLine.ToCharArray());
                    if (line >= 0 && line < lines.Length)
                    {
                        s = lines[line];
                    }
                }
            }
            catch { }
            // A line that is not a key in AttribLinkIDs gives senderId -1.
            if (AttribLinkIDs.ContainsKey(s))
                senderId = AttribLinkIDs[s];

            int oldSelStart = richTextBoxParameterText.SelectionStart;
            BrowseObjectsCtrl.BrowseAttribs dlg = new BrowseObjectsCtrl.BrowseAttribs(prjUsedForUserAttrib, circ, studioInstance.Settings.DataBaseIndex, true, true, true, true, false, s, senderId, null, null, false);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                if (dlg.text != null)
                {
                    // Everything up to and including the first dot is removed, so "A.B.C" becomes
                    // "B.C". A dot at index 0 is not matched by indx > 0, so ".B" is handled by
                    // the next step and becomes "B".
                    int indx = dlg.text.IndexOf('.');
                    if (indx > 0)
                        dlg.text = dlg.text.Remove(0, indx + 1);
                    if (dlg.text.StartsWith("."))
                        dlg.text = dlg.text.Substring(1);
                    // The caret is put back where it was before the dialog, so AppendLine works
                    // from the original position.
                    richTextBoxParameterText.SelectionStart = oldSelStart;
                    AppendLine(dlg.text, dlg.id);
                }
            }
            internal_changes_flag = false;
        }

        /// <summary>
        /// When the visual control is disposed, the form's values are written back into the
        /// component.
        /// </summary>
        void visual_ctrl_Disposed(object sender, EventArgs e)
        {
            FTComponent comp = circ.FindComponent(uidToChange);
            if (comp == null)
            {
                this.Close();
                return;
            }
            SetParameters(comp);
        }

        /// <summary>
        /// Ctrl+V and Shift+Insert insert only the clipboard's plain text. Handled is set even when
        /// nothing can be pasted, which stops the control's own paste from handling the key.
        /// </summary>
        private void richTextBoxParameterText_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (((e.Control == true) && (e.KeyCode == Keys.V)) || ((e.Shift == true) && (e.KeyCode == Keys.Insert)))
                {
                    if (richTextBoxParameterText.CanPaste(DataFormats.GetFormat(DataFormats.Text)))
                    {
                        richTextBoxParameterText.SelectedText = Clipboard.GetText();
                    }
                    e.Handled = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// After the plugin control finishes starting up, the form's values are written back into
        /// the component.
        /// </summary>
        void pluginCtrl_StartupFinished(object sender, EventArgs e)
        {
            FTComponent comp = circ.FindComponent(uidToChange);
            if (comp == null)
            {
                this.Close();
                return;
            }
            SetParameters(comp);
        }

        /// <summary>
        /// The frame text box is editable only while the frame check box is checked.
        /// </summary>
        private void checkBoxFrameText_CheckedChanged(object sender, EventArgs e)
        {
            FTComponent comp = circ.FindComponent(uidToChange);
            if (comp == null)
            {
                this.Close();
                return;
            }
            textBoxFrameText.Enabled = customCheckBoxFrameText.Checked;
            SetParameters(comp);
        }

        /// <summary>
        /// Any value change in the attribute control is written straight back into the component.
        /// </summary>
        void ac_ValuesChanged(object sender, EventArgs e)
        {
            FTComponent comp = circ.FindComponent(uidToChange);
            if (comp == null)
            {
                this.Close();
                return;
            }
            SetParameters(comp);
        }

        /// <summary>
        /// The symbol selection box and the pick button follow the simple-symbol check box, and the
        /// port list is refreshed before the values are applied.
        /// </summary>
        void ac_IsSymbolHiddenChanged(object sender, EventArgs e)
        {
            FTComponent comp = circ.FindComponent(uidToChange);
            if (comp == null)
            {
                this.Close();
                return;
            }
            comboBoxSymbolSelection.Enabled = customControlCheckBoxSymbolSimple.Checked;
            buttonPickSymbol.Enabled = customControlCheckBoxSymbolSimple.Checked;
            UpdatePortList();
            SetParameters(comp);
        }

        /// <summary>
        /// Range-checks one geometry text box, and only while the geometry tab is shown. An
        /// out-of-range or unparsable value turns the text red and sets error; a valid value
        /// restores the default colour. This method never resets error, because the caller does
        /// that.
        /// </summary>
        void ac_textBox_DoubleChecked(object sender, bool isLinejerk)
        {
            if (tabControlting.TabPages.Contains(tabPageGeometry))
            {
                TextBox tb = (TextBox)sender;
                try
                {
                    // Empty text counts as 0, and a comma is read as a decimal point. An empty
                    // scale box therefore gives 0, which is below 0.01 and is flagged.
                    double val = tb.Text.Length < 1 ? 0.0 : double.Parse(tb.Text.Replace(',', '.'), N_FORMAT);
                    if (tb == textBoxScaleX || tb == textBoxScaleY) // scaling
                    {
                        if (Math.Abs(val) < 0.01 || Math.Abs(val) > 100) { tb.ForeColor = Color.Red; error = true; return; }
                    }
                    else if (tb == coordCx1 || tb == coordCy1) // coords
                    {
                        if (Math.Abs(val) > 100000) { tb.ForeColor = Color.Red; error = true; return; }
                    }
                    else if (tb == coordCx2 || tb == coordCy2)
                    {
                        // For a line jerk the second point is a coordinate like the first;
                        // otherwise its value must lie between 0.01 and 100000.
                        if (isLinejerk)
                        {
                            if (Math.Abs(val) > 100000) { tb.ForeColor = Color.Red; error = true; return; }
                        }
                        else
                        {
                            if (val < 0.01 || val > 100000) { tb.ForeColor = Color.Red; error = true; return; }
                        }
                    }
                    else if (tb == textBoxSymbolAngle || tb == textBoxAngleValue || tb == textBoxArcAngle) // angle stuff
                    {
                        if (Math.Abs(val) > 360) { tb.ForeColor = Color.Red; error = true; return; }
                    }
                    tb.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
                }
                catch { tb.ForeColor = Color.Red; error = true; }
            }
        }

        /// <summary>
        /// Resets error, checks all nine geometry boxes and, for a line jerk, keeps the end points
        /// and the angle in step. Apply and OK follow the error flag, and the component is updated
        /// only when every box is valid.
        /// </summary>
        private void customControlPropertyChanged(object sender, EventArgs e)
        {
            FTComponent comp = circ.FindComponent(uidToChange);
            if (comp == null)
            {
                this.Close();
                return;
            }
            error = false;
            bool isLinejerk = comp.ObjType == FTObject.ObjectType.eLINEJERK;
            ac_textBox_DoubleChecked(textBoxScaleX, isLinejerk);
            ac_textBox_DoubleChecked(textBoxScaleY, isLinejerk);
            ac_textBox_DoubleChecked(textBoxSymbolAngle, isLinejerk);
            ac_textBox_DoubleChecked(textBoxAngleValue, isLinejerk);
            ac_textBox_DoubleChecked(textBoxArcAngle, isLinejerk);
            ac_textBox_DoubleChecked(coordCx1, isLinejerk);
            ac_textBox_DoubleChecked(coordCy1, isLinejerk);
            ac_textBox_DoubleChecked(coordCx2, isLinejerk);
            ac_textBox_DoubleChecked(coordCy2, isLinejerk);

            if (isLinejerk)
            {
                try
                {
                    double x1 = StringFromUnit2Value(coordCx1.Text, leftX);
                    double y1 = StringFromUnit2Value(coordCy1.Text, cpR1X);
                    double x2 = StringFromUnit2Value(coordCx2.Text, cpR2X);
                    double y2 = StringFromUnit2Value(coordCy2.Text, cpR1L);
                    double cenX = (x1 + x2) / 2.0;
                    double cenY = (y1 + y2) / 2.0;
                    double dx = x2 - x1;
                    double dy = y2 - y1;
                    double w = Math.Sqrt(dx * dx + dy * dy);
                    // While the angle box is being edited, the two end points are set again to a
                    // segment of the same length w, centred on the old midpoint and rotated by the
                    // typed angle.
                    if (sender == textBoxSymbolAngle && textBoxSymbolAngle.Focused)
                    {
                        double va = double.Parse(textBoxSymbolAngle.Text.Replace(',', '.'), N_FORMAT);
                        double ax1 = cenX + FTObject.RotateCoordinate(1, va, -w / 2.0, 0);
                        double ay1 = cenY + FTObject.RotateCoordinate(0, va, -w / 2.0, 0);
                        double ax2 = cenX + FTObject.RotateCoordinate(1, va, w / 2.0, 0);
                        double ay2 = cenY + FTObject.RotateCoordinate(0, va, w / 2.0, 0);
                        coordCx1.Text = StringFromValue2Unit(ax1, cpR2X);
                        coordCy1.Text = StringFromValue2Unit(ay1, cpR2X);
                        coordCx2.Text = StringFromValue2Unit(ax2, cpR2X);
                        coordCy2.Text = StringFromValue2Unit(ay2, cpR2X);
                    }
                    else if (!textBoxSymbolAngle.Focused)
                    {
                        // Otherwise the angle is worked out from the end points and brought into 0
                        // to 360 degrees. For example, dx 0 and dy 10 give atan2(-10, 0) = -90,
                        // which becomes 270.
                        double a = Math.Atan2(-dy, dx) / Math.PI * 180.0;
                        if (a < 0) a += 360.0;
                        textBoxSymbolAngle.Text = string.Format(N_FORMAT, FORM_STRING_HUNDRETH, a); // eng angle
                    }
                }
                catch { }
            }

            // Both buttons stay disabled while any box is invalid.
            ButtonApply.Enabled = ButtonOK.Enabled = !error;

            if (!error)
            {
                SetParameters(comp);
            }
        }

        void ac_IsFreqCharDepChanged(object sender, EventArgs e)
        {
            FTComponent comp = circ.FindComponent(uidToChange);
            if (comp == null)
            {
                this.Close();
                return;
            }
            SetParameters(comp);
        }

        /// <summary>
        /// Stops the timer and reacts to the newly selected tab: the OPC tab starts browsing, and
        /// the simulation tab sets the track bar and restarts the timer. The parameters tab copies
        /// workDone into the xStart parameter. Because the timer is started again only for the
        /// simulation tab, switching to any other tab leaves it stopped.
        /// </summary>
        private void tabControlting_SelectedIndexChanged(object sender, EventArgs e)
        {
            StopTimer();
            FTComponent comp = circ.FindComponent(uidToChange);
            if (comp == null)
            {
                this.Close();
                return;
            }

            if (((TabControl)sender).SelectedTab == tabPageOPC)
            {
                FactBrowse();
            }
            else if (((TabControl)sender).SelectedTab == tabPageSimulation)
            {
                try
                {
                    // A percentage of 0 or less leaves the track bar unchanged and avoids a
                    // division by zero. For example, workDone 30 and percentage 120 give 0.25,
                    // which is 25 on a track bar whose maximum is 100.
                    if(percentage>0.0)
                    {
                        double perc = this.workDone / this.percentage;
                        if (perc < 0.0)
                            perc = 0.0;
                        if (perc > 1.0)
                            perc = 1.0;
                        trackBar.Value =(int)((double)this.trackBar.Maximum * perc);
                    }
                }
                catch { }
                StartTimer();
            }
            else if (((TabControl)sender).SelectedTab == tabPageParameters)
            {
                try
                {
                    // With a rod control present, xStart is converted from the model's base length
                    // unit to the control's unit. It is rounded to 4 decimals and formatted with
                    // G5, so 12.345678 becomes 12.3457 and then "12.346".
                    if (currRod != null)
                    {
                        if (comp.IsRod || comp.IsTek || comp.IsLowLosses)
                        {
                            FS5PropertyControlManual.FS5ObjectParameter op = GetParameterByName("xStart", out FS5PropertyControlManual.ParameterControl pc);
                            if (op != null)
                            {
                                GalriVia.FTKB.FTLibraryEntry.FTKBParameter kbp = comp.Model.GetParameterByName("xStart");
                                double val = FTConvert.Value2Value(workDone, FTConvert.GetFTUnitLength(kbp.baseUnit.GetUnitString()), FTConvert.GetFTUnitLength(op.Unit));
                                op.Value = string.Format(N_FORMAT, "{0:G5}", Math.Round(val, 4));
                                pc.ValueToControl(op);
                            }
                        }
                    }
                    else
                    {
                        // Without a rod control, workDone goes into the value cell of the first
                        // grid row whose tag is the real parameter named xStart.
                        if (dataGridViewParameters.RowCount > 0)
                        {
                            foreach (DataGridViewRow dgrow in dataGridViewParameters.Rows)
                            {
                                if (dgrow.Tag is GalriVia.FTKB.FTLibraryEntry.FTParameterReal && ((GalriVia.FTKB.FTLibraryEntry.FTParameterReal)dgrow.Tag).name == "xStart")
                                {
                                    dgrow.Cells[1].Value = string.Format(N_FORMAT, "{0:G5}", Math.Round(workDone, 4));
                                    break;
                                }
                            }
                        }

                    }
                }
                catch { }
                SetParameters(comp);
            }
            else
            {
                SetParameters(comp);
            }
            CheckClipBoard();
        }

        /// <summary>
        /// Copies the name tag into the DESCRIPTION row of the simulation grid, unless
        /// user_setting_prod_nr is set. Only the first row whose first-cell tag equals DESCRIPTION
        /// is changed. If the text box had the focus, the caret and selection are put back after an
        /// update.
        /// </summary>
        private void textBoxNameTag_TextChanged(object sender, EventArgs e)
        {
            if (user_setting_prod_nr)
                return;
            try
            {
                int oldPos = -1;
                int oldLength = -1;
                bool bupd = false;
                if (textBoxNameTag.Focused)
                {
                    oldPos = textBoxNameTag.SelectionStart;
                    oldLength = textBoxNameTag.SelectionLength;
                }
                foreach (DataGridViewRow dgrow in _dataGridViewSimulation.Rows)
                {
                    if (dgrow.Cells[0].Value != null)
                    {
                        if (dgrow.Cells[0].Tag != null)
                        {
                            string tag = dgrow.Cells[0].Tag as string;
                            if (tag != null && tag == FTConst.DESCRIPTION)
                            {
                                DataGridViewCell valCell = dgrow.Cells[1];
                                valCell.Tag = textBoxNameTag.Text;
                                try
                                {
                                    if (valCell.Tag != null)
                                    {
                                        string tagname = valCell.Tag as string;
                                        // A non-empty text that does not start with "~" becomes
                                        // the cell's value before it is translated; otherwise the
                                        // cell is translated only when it is not read-only.
                                        if (tagname != null && !string.IsNullOrEmpty(tagname) && !tagname.StartsWith("~"))
                                        {
                                            // cell is not empty and tag starts not with "~"
                                            valCell.Value = (string)valCell.Tag;
                                            translate_cell(valCell);
                                            bupd = true;
                                            break;
                                        }
                                    }
                                    // cell is empty or tag starts with "~"
                                    if (!valCell.ReadOnly)
                                    {
                                        translate_cell(valCell);
                                        bupd = true;
                                    }
                                }
                                catch { }
                                break;
                            }
                        }
                    }
                }
                if (bupd && oldPos >= 0)
                {
                    textBoxNameTag.SelectionStart = oldPos;
                    textBoxNameTag.SelectionLength = oldLength;
                }
            }
            catch { }
        }
        #endregion
        /// <summary>
        /// Set by ac_textBox_DoubleChecked when a geometry value is invalid; it is reset only at
        /// the start of customControlPropertyChanged.
        /// </summary>
        private bool error;
        /// <summary>
        /// Makes CompProps_Activated run its setup only once.
        /// </summary>
        private bool first_activate;
        /// <summary>
        /// True while the form itself is changing the component; CompProps_Activated skips
        /// SetupDialog while it is set.
        /// </summary>
        private bool internal_changes_flag;
    }
}
