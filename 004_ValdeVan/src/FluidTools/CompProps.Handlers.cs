/*
 * Event handlers for a component properties dialog. They keep the attribute grid, the label and
 * description text boxes, the line, fill and hatching controls and the assembly checkboxes
 * consistent with each other, and redraw a preview of the component. Each preview refresh looks
 * the component up again in circ by originalCompId and closes the form if it is no longer found.
 * CompProps_Load wires the child controls' callbacks to LockView and the UpdatePreviewBox
 * overloads. _updateFromUI is raised around modal dialogs and through LockView so CheckClipBoard
 * skips its work. dragging is raised while grid values are copied into text boxes so
 * GraphProps_Validated does not write them back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using GalriVia;
using CompCtrls;
using static GalriVia.FTComponent;
using static GalriVia.SharedResources;

namespace FluidTools
{
    public partial class CompProps : Form
    {
        /// <summary>
        /// Copies textBoxLabel.Text into the first grid row whose name cell is tagged
        /// FTConst._EXTERN. The label is always stored in the value cell's Tag. Only a non-empty
        /// label not starting with "~" also replaces the cell's Value before translate_cell runs.
        /// Otherwise the cell is translated only when it is editable. Every exception is swallowed,
        /// so a failed update leaves the grid as it was.
        /// </summary>
        void GraphProps_Validated(object sender, EventArgs e)
        {
            // While grid values are being pushed into the text boxes, skipping here stops those
            // same values from being written straight back into the grid.
            if (dragging) return;
            try
            {
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    if (row.Cells[0].Value == null) continue;
                    string val = row.Cells[0].Value.ToString();
                    if (row.Cells[0].Tag == null) continue;
                    string tag = row.Cells[0].Tag as string;
                    // Rows with no value, no tag or a tag other than _EXTERN are skipped; the
                    // braced block below runs for the first matching row only.
                    if (tag == null || tag != FTConst._EXTERN) continue;
                    {
                        DataGridViewCell cell = row.Cells[1];
                        cell.Tag = textBoxLabel.Text;
                        try
                        {
                            if (cell.Tag != null)
                            {
                                string tag2 = cell.Tag as string;
                                // The "~" prefix matches the form of the keys passed to TransProg
                                // and TranslateText in this file, so such a label is kept only in
                                // Tag and not shown as the value.
                                if (!string.IsNullOrEmpty(tag2) && !tag2.StartsWith("~"))
                                {
                                    cell.Value = (string)cell.Tag;
                                    translate_cell(cell);
                                    // Leaves the row loop, so a second _EXTERN row is never
                                    // touched.
                                    break;
                                }
                            }
                            if (!cell.ReadOnly) { translate_cell(cell); } // translate the value if needed
                        }
                        catch { }
                        // Reached when the label was empty or "~"-prefixed; the loop also stops
                        // here after the first match.
                        break;
                    }
                }
                return;
            }
            catch { }
        }

        void graphProps_ActivateCallBack(object sender, EventArgs e)
        {
            RefreshControls();
        }

        /// <summary>
        /// Rebuilds the preview from the live component; if it was removed from the circuit
        /// meanwhile, the dialog closes instead.
        /// </summary>
        private void previewSettings_Changed(object sender, EventArgs e)
        {
            FTComponent comp = circ.FindComponent(originalCompId);
            if (comp == null) { Close(); return; }
            UpdatePreviewBox(comp);
        }

        private void RefreshControls()
        {
        }

        /// <summary>
        /// When a cell in grid column 2 is clicked, mirrors the row's boolean value into
        /// checkBoxHide or checkBoxHideDescr, depending on the row's ComponentAttribute id or name.
        /// </summary>
        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // The column read below is not fixed. It starts at this value and is replaced from
                // the licence call's result; if that call or the character lookup throws, the
                // starting value is kept.
                int valueColumn = 1752;
                // In C# ^ is bitwise XOR, not a power; the request string joins three integers
                // with dashes.
                string request = string.Format("{0}-{1}-{2}", valueColumn, 2 ^ valueColumn, 156 ^ TeldevelLicense.LicenseSeed);
                try
                {
                    string info = TeldevelLicense.GetTeldevelInfo(request, 3);
                    // Subtracts the character code of the second character of the returned string
                    // from 69; a string shorter than two characters throws and is swallowed.
                    valueColumn = 69 - info.Substring(1).ToCharArray()[0];
                }
                catch
                {
                }
                // RowIndex -1 is the header row, so header clicks and clicks in other columns do
                // nothing.
                if (e.RowIndex >= 0 && e.ColumnIndex == 2)
                {
                    DataGridView grid = (DataGridView)sender;
                    // Any exception here, including an out-of-range column index, is swallowed by
                    // the outer catch.
                    DataGridViewCell cell = grid.Rows[e.RowIndex].Cells[valueColumn];
                    ComponentAttribute attr = (ComponentAttribute)grid.Rows[e.RowIndex].Tag;
                    try
                    {
                        // The checkbox shows the inverse of the cell: a null or false cell checks
                        // it, a true cell clears it. A non-bool value fails the cast and is
                        // ignored.
                        if (attr != null && attr.id == FTConst._HIDE)
                            checkBoxHide.Checked = cell.Value == null || !(bool)cell.Value;
                        if (attr != null && attr.name == FTConst._DESCR)
                            checkBoxHideDescr.Checked = cell.Value == null || !(bool)cell.Value;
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

        /// <summary>
        /// Fill settings and the shadow option are only editable while fill is on; the preview is
        /// redrawn through the Color overload, which ignores its argument.
        /// </summary>
        private void checkBoxFill_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                graphProps1.Enabled = checkBoxFill.Checked;
                checkBoxShadow.Enabled = checkBoxFill.Checked;
                UpdatePreviewBox(graphProps1.clr);
            }
            catch
            {
            }
        }

        private void checkBoxUseThickness_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The chained assignment enables or disables the hatching panel and the hatching
                // control together.
                panelHatching.Enabled = hatch.Enabled = checkBoxUseThickness.Checked;
                UpdatePreviewBoxHatchingSettings(hatch.HatchingSettings);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Target of the child controls' activate callbacks. While do_lock is true, CheckClipBoard
        /// returns without updating the toolbar.
        /// </summary>
        public void LockView(bool do_lock)
        {
            _updateFromUI = do_lock;
        }

        /// <summary>
        /// Each UpdatePreviewBox overload with a typed parameter ignores that parameter. They exist
        /// so their signatures match the delegate types assigned in CompProps_Load. Each one
        /// re-reads the whole component, so the preview reflects all current settings, not just the
        /// one that changed.
        /// </summary>
        public void UpdatePreviewBox(Color col)
        {
            FTComponent comp = circ.FindComponent(originalCompId);
            if (comp == null) { Close(); return; }
            UpdatePreviewBox(comp);
        }

        public void UpdatePreviewBoxEndCapType(LineEndCap cap)
        {
            FTComponent comp = circ.FindComponent(originalCompId);
            if (comp == null) { Close(); return; }
            UpdatePreviewBox(comp);
        }

        public void UpdatePreviewBoxHatchingSettings(HatchingParams hatchingSettings)
        {
            FTComponent comp = circ.FindComponent(originalCompId);
            if (comp == null) { Close(); return; }
            UpdatePreviewBox(comp);
        }

        public void UpdatePreviewBoxDoubles(double thickness)
        {
            FTComponent comp = circ.FindComponent(originalCompId);
            if (comp == null) { Close(); return; }
            UpdatePreviewBox(comp);
        }

        public void UpdatePreviewBoxStyle(LineStyle style)
        {
            FTComponent comp = circ.FindComponent(originalCompId);
            if (comp == null) { Close(); return; }
            UpdatePreviewBox(comp);
        }

        /// <summary>
        /// Resets the combo box to six entries, all of kind None with no name, one for each scope
        /// from None to Global, and selects the first. Nothing happens when the cylinder tab has
        /// been removed from the tab control. browseObjectButtonClick reads the Scope of the
        /// selected entry, so the entry order decides which index means Property.
        /// </summary>
        private void FillAttributeSourceList(ComboBox list)
        {
            try
            {
                if (!tabControl1.TabPages.Contains(tabPageCylinder)) return;
                list.Items.Clear();
                list.Items.Add(new FTComponent.AttributeRef(FTComponent.AttributeRef.RefKind.None, null, FTComponent.AttributeRef.RefScope.None));
                list.Items.Add(new FTComponent.AttributeRef(FTComponent.AttributeRef.RefKind.None, null, FTComponent.AttributeRef.RefScope.Property));
                list.Items.Add(new FTComponent.AttributeRef(FTComponent.AttributeRef.RefKind.None, null, FTComponent.AttributeRef.RefScope.Component));
                list.Items.Add(new FTComponent.AttributeRef(FTComponent.AttributeRef.RefKind.None, null, FTComponent.AttributeRef.RefScope.Circuit));
                list.Items.Add(new FTComponent.AttributeRef(FTComponent.AttributeRef.RefKind.None, null, FTComponent.AttributeRef.RefScope.Project));
                list.Items.Add(new FTComponent.AttributeRef(FTComponent.AttributeRef.RefKind.None, null, FTComponent.AttributeRef.RefScope.Global));
                list.SelectedIndex = 0;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Wires child-control callbacks, fills the assembly-mode list, scales the flow arrow
        /// images and sets default-button behaviour. The end log line is written even when a step
        /// throws, because the catch swallows the exception.
        /// </summary>
        private void CompProps_Load(object sender, EventArgs e)
        {
            SharedResources.LogInfo("CompProps_Load start", false);
            try
            {
                // Activation callbacks lock CheckClipBoard through LockView; colour, width, style,
                // hatching and end-cap callbacks all end in a preview refresh.
                graphProps1.activateCallBack = new LineCtrls.ActivateCallBackDelegate(LockView);
                graphProps1.colorCallBack = new LineCtrls.ColorCallBackDelegate(UpdatePreviewBox);
                graphPropsHatch.activateCallBack = new LineCtrls.ActivateCallBackDelegate(LockView);
                graphPropsHatch.colorCallBack = new LineCtrls.ColorCallBackDelegate(UpdatePreviewBox);
                thicknessBox.thicknessCallBack = new LineCtrls.LineWidthControl.WidthCallBackDelegate(UpdatePreviewBoxDoubles);
                styleBox.styleCallBack = new LineCtrls.LineStyleControl.StyleCallBackDelegate(UpdatePreviewBoxStyle);
                hatch.activateCallBack = new FTHatchingControl.ActivateCallBackDelegate(LockView);
                hatch.hatchingCallBack = new FTHatchingControl.HatchingCallBackDelegate(UpdatePreviewBoxHatchingSettings);
                picBoxEndCap1.lineEndCapCallBack = new LineCtrls.LineEndCapControl.LineEndCapCallBackDelegate(UpdatePreviewBoxEndCapType);
                picBoxEndCap2.lineEndCapCallBack = new LineCtrls.LineEndCapControl.LineEndCapCallBackDelegate(UpdatePreviewBoxEndCapType);

                // Only direct children of tabPageLabels are wired; IOLabel controls nested inside
                // other containers get no callbacks.
                foreach (Control ctrl in tabPageLabels.Controls)
                {
                    if (ctrl is LabelCtrl.IOLabel) {
                        LabelCtrl.IOLabel label = (LabelCtrl.IOLabel)ctrl;
                        label.activateCallBack = new LabelCtrl.ActivateCallBackDelegate(LockView);
                        label.updatePreviewCallback = new LabelCtrl.UpdatePreviewBoxCallbackDelegate(UpdatePreviewBox);
                        label.openCompPropsCallback = new LabelCtrl.OpenCompPropsDelegate(circuitview.OpenCompPropsDlg);
                        label.setCircuitViewCallback = new LabelCtrl.SetCircuitViewCallBackDelegate(circuitview.SelectComp);
                        label.ButtonApply_Click = new LabelCtrl.ButtonApply_ClickDelegate(ButtonApply_Click);
                    }
                }
                // The first end-cap box is marked reversed; both boxes report their changes
                // through the same preview callback.
                picBoxEndCap1.reverse = true;
                comboBoxAssemblyMode.Items.Clear();
                // The three translated texts are added in fixed order, so their indices 0, 1 and 2
                // are what the combo box's SelectedIndex reports.
                comboBoxAssemblyMode.Items.Add(SharedResources.TransProg("~PrimarySymbol"));
                comboBoxAssemblyMode.Items.Add(SharedResources.TransProg("~SecondarySymbol"));
                comboBoxAssemblyMode.Items.Add(SharedResources.TransProg("~SubSymbol"));

                // An arrow image more than 2 pixels shorter than its box is replaced by a square
                // bitmap of the box height. For example, a 24-pixel-high box with a 16-pixel image
                // gives 22 > 16, so a 24×24 copy is made; a 17-pixel image in that box is left as
                // is.
                if (pictureBoxFlowArrowRight.Image != null && pictureBoxFlowArrowRight.Height - 2 > pictureBoxFlowArrowRight.Image.Height)
                { pictureBoxFlowArrowRight.Image = new Bitmap(pictureBoxFlowArrowRight.Image, pictureBoxFlowArrowRight.Height, pictureBoxFlowArrowRight.Height); }
                if (pictureBoxFlowArrowLeft.Image != null && pictureBoxFlowArrowLeft.Height - 2 > pictureBoxFlowArrowLeft.Image.Height)
                { pictureBoxFlowArrowLeft.Image = new Bitmap(pictureBoxFlowArrowLeft.Image, pictureBoxFlowArrowLeft.Height, pictureBoxFlowArrowLeft.Height); }
                // Enter closes the dialog through OK only when the application setting allows it;
                // focus then starts on Cancel.
                if (circuitview.svapp.propsAcceptEnter) AcceptButton = ButtonOK;
                ButtonCancel.Focus();
            }
            catch
            {
            }
            SharedResources.LogInfo("CompProps_Load end", false);
        }

        /// <summary>
        /// Restores default values for thickness, fill, shadow, hatching, flow arrow, bounds, line
        /// thickness, style and end caps.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            try
            {
                textBoxThickness1.Text = "1";
                textBoxThickness2.Text = "1";
                textBoxThickness3.Text = "0";

                // When the hatch colour controls are visible the fill colour becomes black.
                // Otherwise it becomes transparent and fill is switched off; if fill was on, that
                // raises checkBoxFill_CheckedChanged, which disables graphProps1 and the shadow
                // option.
                if(graphPropsHatch.Visible) graphProps1.clr = System.Drawing.Color.Black;
                else {
                    graphProps1.clr = System.Drawing.Color.Transparent;
                    checkBoxFill.Checked = false;
                }

                checkBoxShadow.Checked = false;
                checkBoxUseThickness.Checked = false;
                pictureBoxFlowArrowRight.Checked = true;
                textBoxBoundsTop.Text = "0";
                textBoxBoundsBottom.Text = "0";
                thicknessBox.thickness = _defLineThickness;
                styleBox.style = LineStyle.STY_STDLINE;
                picBoxEndCap1.cap = LineEndCap.CAP_NONE;
                picBoxEndCap2.cap = LineEndCap.CAP_NONE;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the attribute browser seeded with the text box's current text and writes the
        /// chosen attribute name back into that text box.
        /// </summary>
        private void browseObjectButtonClick(TextBox textBoxClick, ComboBox comboBoxClick)
        {
            try
            {
                // Browsing objects is allowed for component property attributes only.
                bool isPropertyAttribs = comboBoxClick.SelectedIndex >= 0 && ((FTComponent.AttributeRef)comboBoxClick.SelectedItem).Scope == FTComponent.AttributeRef.RefScope.Property;
                // The property-scope flag is passed three times, so the browser's corresponding
                // options are all on or all off together.
                BrowseObjectsCtrl.BrowseAttribs browseObjectsDlg = new BrowseObjectsCtrl.BrowseAttribs (
                    prj,
                    circ,
                    circuitview.svapp.allowDotsInAttribs,
                    isPropertyAttribs,
                    isPropertyAttribs, isPropertyAttribs, false, false, textBoxClick.Text, -1L, null, null, false);
                if (browseObjectsDlg.ShowDialog(this) == DialogResult.OK)
                {
                    if (browseObjectsDlg.attribName != null)
                    {
                        // cut off class name if in it
                        int indexOfPoint = browseObjectsDlg.attribName.IndexOf('.');
                        // Drops everything up to and including the first dot. For example,
                        // "Valve.Diameter" has its dot at index 5, so Remove(0, 6) leaves
                        // "Diameter". A dot at index 0 is not stripped, because the check needs
                        // index > 0.
                        if (indexOfPoint > 0) browseObjectsDlg.attribName = browseObjectsDlg.attribName.Remove(0, indexOfPoint + 1);
                        textBoxClick.Text = browseObjectsDlg.attribName;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each browse handler holds _updateFromUI true while the modal browser is open so
        /// CheckClipBoard stays idle. browseObjectButtonClick catches its own exceptions, so the
        /// flag is always reset.
        /// </summary>
        private void buttonBrowseBacker_Click(object sender, EventArgs e)
        {
            _updateFromUI = true;
            this.browseObjectButtonClick(textBoxBacker, comboBoxBacker);
            _updateFromUI = false;
        }

        private void buttonBrowseBacker2_Click(object sender, EventArgs e)
        {
            _updateFromUI = true;
            this.browseObjectButtonClick(textBoxBacker2, comboBoxBacker2);
            _updateFromUI = false;
        }

        private void buttonBrowseAsmId_Click(object sender, EventArgs e)
        {
            _updateFromUI = true;
            this.browseObjectButtonClick(textBoxAsmId, comboBoxAsmId);
            _updateFromUI = false;
        }

        private void buttonBrowseBoundsMedia_Click(object sender, EventArgs e)
        {
            _updateFromUI = true;
            this.browseObjectButtonClick(textBoxBoundsMedia, comboBoxBoundsMedia);
            _updateFromUI = false;
        }

        private void buttonBrowseBoundsMedia2_Click(object sender, EventArgs e)
        {
            _updateFromUI = true;
            this.browseObjectButtonClick(textBoxBoundsMedia2, comboBoxBoundsMedia2);
            _updateFromUI = false;
        }

        private void checkBoxBorderImage_CheckedChanged(object sender, EventArgs e)
        {
            textBoxBorderImage.Enabled = checkBoxBorderImage.Checked;
        }

        /// <summary>
        /// Lets the user pick an image file, puts its path into textBoxBorderImage and refreshes
        /// the preview. If the component has been removed, the form closes before any dialog is
        /// shown.
        /// </summary>
        private void buttonImageFile_Click(object sender, EventArgs e)
        {
            try
            {
                FTComponent comp = circ.FindComponent(originalCompId);
                if (comp == null) { Close(); return; }

                // Set only after the component check, so the early return cannot leave the flag
                // raised.
                _updateFromUI = true;
                XMLFileBitmapDlg sx1 = new XMLFileBitmapDlg(xml.GetBitmapFromFile, false, GalriVia.SharedResources.TransProg("~TitleSelectFile"))
                                                            {
                                                                DialogPosition = GalriVia.Controls.DialogPlacement.Bottom,
                                                                openFileDialog1 = { AddExtension = true,
                                                                                    Filter = SharedResources.TransProg("~FileTypeImageFiles") + "|*.jpg;*.jpeg;*.jpe;*.bmp;*.gif;*.tif;*.tiff;*.png|" +
                                                                                             SharedResources.TransProg("~FileTypeAllFiles") + "|*.*"
                                                                                  }
                                                            };
                DialogResult result = sx1.ShowDialog(this);
                // Brings this form back in front after the modal file dialog closes.
                this.BringToFront();
                // FileName is read before Dispose so the path is still available afterwards.
                string file = sx1.openFileDialog1.FileName;
                sx1.Dispose();

                if (result == DialogResult.OK)
                {
                    textBoxBorderImage.Text = file;
                    UpdatePreviewBox(comp);
                }
            }
            catch
            {
            }
            // Placed after the catch so the flag is cleared even when the dialog throws.
            _updateFromUI = false;
        }

        /// <summary>
        /// File.Exists returns false rather than throwing for empty or malformed paths. An unknown
        /// path therefore turns the text red and disables checkBoxBorderImage.
        /// </summary>
        private void validateBorderImageFile(object sender, EventArgs e)
        {
            try
            {
                bool fileExists = File.Exists(textBoxBorderImage.Text);
                checkBoxBorderImage.Enabled = fileExists;
                if (fileExists)
                {
                    textBoxBorderImage.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
                }
                else
                {
                    textBoxBorderImage.ForeColor = Color.Red;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// With AcceptButton cleared, Enter no longer activates OK, so it can be used inside
        /// mainTextBox.
        /// </summary>
        private void validateBoxClick(object sender, EventArgs e)
        {
            this.AcceptButton = null;
            mainTextBox.Focus();
        }

        private void validateBoxClick1(object sender, EventArgs e)
        {
            // Restores OK as the default button regardless of the propsAcceptEnter setting checked
            // in CompProps_Load.
            this.AcceptButton = this.ButtonOK;
        }

        /// <summary>
        /// A1 and A3 exclude each other, and the options A2, A4 and A5 are enabled while either is
        /// checked. Their EnabledChanged handlers clear any option that becomes disabled.
        /// Unchecking A3 here raises A3's own handler, so the assembly preview can be rebuilt twice
        /// for one click.
        /// </summary>
        private void checkBoxA1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxA1.Checked) checkBoxA3.Checked = false;
            checkBoxA2.Enabled = checkBoxA1.Checked || checkBoxA3.Checked;
            checkBoxA4.Enabled = checkBoxA1.Checked || checkBoxA3.Checked;
            checkBoxA5.Enabled = checkBoxA1.Checked || checkBoxA3.Checked;

            // The show-flow-arrow checkbox depends on the assembly choice; disabling it also
            // unchecks it through checkBoxShowFlowArrow_EnabledChanged.
            checkBoxShowFlowArrow.Enabled = CheckBoxShowFlowArrowActivated();
            UpdateAssemblyPreview();
        }

        /// <summary>
        /// Mirror of the A1 handler: checking A3 clears A1, which runs A1's handler and its
        /// flow-arrow check.
        /// </summary>
        private void checkBoxA3_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxA3.Checked) checkBoxA1.Checked = false;
            checkBoxA2.Enabled = checkBoxA1.Checked || checkBoxA3.Checked;
            checkBoxA4.Enabled = checkBoxA1.Checked || checkBoxA3.Checked;
            checkBoxA5.Enabled = checkBoxA1.Checked || checkBoxA3.Checked;
            UpdateAssemblyPreview();
        }

        /// <summary>
        /// Flow1 and Flow2 follow the same pattern as A1 and A3: they exclude each other and
        /// together enable FlowOpt1 to FlowOpt3.
        /// </summary>
        private void checkBoxFlow1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxFlow1.Checked) checkBoxFlow2.Checked = false;
            checkBoxFlowOpt1.Enabled = checkBoxFlow1.Checked || checkBoxFlow2.Checked;
            checkBoxFlowOpt2.Enabled = checkBoxFlow1.Checked || checkBoxFlow2.Checked;
            checkBoxFlowOpt3.Enabled = checkBoxFlow1.Checked || checkBoxFlow2.Checked;

            checkBoxShowFlowArrow.Enabled = CheckBoxShowFlowArrowActivated();
            UpdateAssemblyPreview();
        }

        private void checkBoxFlow2_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxFlow2.Checked) checkBoxFlow1.Checked = false;
            checkBoxFlowOpt1.Enabled = checkBoxFlow1.Checked || checkBoxFlow2.Checked;
            checkBoxFlowOpt2.Enabled = checkBoxFlow1.Checked || checkBoxFlow2.Checked;
            checkBoxFlowOpt3.Enabled = checkBoxFlow1.Checked || checkBoxFlow2.Checked;
            UpdateAssemblyPreview();
        }

        /// <summary>
        /// A disabled option is never left checked, so a hidden choice cannot reach the assembly.
        /// </summary>
        private void checkBoxA2_EnabledChanged(object sender, EventArgs e)
        {
            if (!checkBoxA2.Enabled) checkBoxA2.Checked = false;
        }

        private void checkBoxFlowOpt1_EnabledChanged(object sender, EventArgs e)
        {
            if (!checkBoxFlowOpt1.Enabled) checkBoxFlowOpt1.Checked = false;
        }

        /// <summary>
        /// A4 and A5 exclude each other, but both may be unchecked; the same holds for FlowOpt2 and
        /// FlowOpt3.
        /// </summary>
        private void checkBoxA4_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxA4.Checked)
            {
                checkBoxA5.Checked = false;
            }
            UpdateAssemblyPreview();
        }

        private void checkBoxFlowOpt2_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxFlowOpt2.Checked)
            {
                checkBoxFlowOpt3.Checked = false;
            }
            UpdateAssemblyPreview();
        }

        private void checkBoxA5_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxA5.Checked)
            {
                checkBoxA4.Checked = false;
            }
            UpdateAssemblyPreview();
        }

        private void checkBoxFlowOpt3_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxFlowOpt3.Checked)
            {
                checkBoxFlowOpt2.Checked = false;
            }
            UpdateAssemblyPreview();
        }

        private void checkBoxA4_EnabledChanged(object sender, EventArgs e)
        {
            if (!checkBoxA4.Enabled) checkBoxA4.Checked = false;
        }

        private void checkBoxFlowOpt2_EnabledChanged(object sender, EventArgs e)
        {
            if (!checkBoxFlowOpt2.Enabled) checkBoxFlowOpt2.Checked = false;
        }

        private void checkBoxA5_EnabledChanged(object sender, EventArgs e)
        {
            if (!checkBoxA5.Enabled) checkBoxA5.Checked = false;
        }

        private void checkBoxFlowOpt3_EnabledChanged(object sender, EventArgs e)
        {
            if (!checkBoxFlowOpt3.Enabled) checkBoxFlowOpt3.Checked = false;
        }

        /// <summary>
        /// Unchecking clears and disables both default-arrow controls. Checking enables them and
        /// selects the default radio button only if the default checkbox is not already checked;
        /// otherwise nothing changes before the preview refresh.
        /// </summary>
        private void checkBoxshowFlowArrow_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxShowFlowArrow.Checked == false)
            {
                radioButtonFlowArrowDefault.Checked = checkBoxFlowArrowDefault.Checked = false;
                radioButtonFlowArrowDefault.Enabled = checkBoxFlowArrowDefault.Enabled = false;
            }
            else
            {
                if (checkBoxFlowArrowDefault.Checked == false)
                {
                    radioButtonFlowArrowDefault.Checked = true;
                    radioButtonFlowArrowDefault.Enabled = checkBoxFlowArrowDefault.Enabled = true;
                }
            }
            UpdateAssemblyPreview();
        }

        /// <summary>
        /// Clearing the check here raises checkBoxshowFlowArrow_CheckedChanged, which also resets
        /// the default-arrow controls.
        /// </summary>
        private void checkBoxShowFlowArrow_EnabledChanged(object sender, EventArgs e)
        {
            if (!checkBoxShowFlowArrow.Enabled) checkBoxShowFlowArrow.Checked = false;
        }

        /// <summary>
        /// Unchecking clears both direction radio buttons, and their enabled state follows this
        /// checkbox.
        /// </summary>
        private void checkBoxFlowArrow_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxFlowArrow.Checked)
            {
                radioButtonFlowArrowLeft.Checked = radioButtonFlowArrowRight.Checked = false;
            }
            radioButtonFlowArrowLeft.Enabled = radioButtonFlowArrowRight.Enabled = checkBoxFlowArrow.Checked;
            UpdatePreviewBox();
        }

        /// <summary>
        /// Builds the preview from a modified copy of the component so the assembly settings are
        /// never applied to the component in circ.
        /// </summary>
        private void UpdatePreviewBox()
        {
            // don't update when starting up, drawing the preview is not possible without a valid comp. object
            if (!this.Visible) return;

            FTComponent comp = circ.FindComponent(originalCompId);
            if (comp == null) { Close(); return; }
            FTComponent clone = comp.Clone(true, true, true);
            // Detaching the copy from its group and resetting rotation to 0 and both flips to 1.0
            // makes the preview show the symbol upright and unmirrored.
            clone.GroupParent = null; clone.GraphProps.rotation = 0.0; clone.GraphProps.flipHorz = clone.GraphProps.flipVert = 1.0;

            // The second argument is false for this preview build.
            AssembleCylinder(clone, false);

            UpdatePreviewBox(clone);
        }

        /// <summary>
        /// Shared handler for both direction radio buttons. Checking one clears the other;
        /// unchecking one leaves the other as it is.
        /// </summary>
        private void radioButtonFlowArrowX1_CheckedChanged(object sender, EventArgs e)
        {
            if (sender == radioButtonFlowArrowLeft && radioButtonFlowArrowLeft.Checked)
            {
                radioButtonFlowArrowRight.Checked = false;
            }
            else if (sender == radioButtonFlowArrowRight && radioButtonFlowArrowRight.Checked)
            {
                radioButtonFlowArrowLeft.Checked = false;
            }
            UpdatePreviewBox();

        }

        // RIGHT CLICK MENU ACTIONS
        // ========================

        private void toolStripMenuItemCut_Click(object sender, EventArgs e)
        {
            mainTextBox.Cut();
        }

        private void toolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            mainTextBox.Copy();
        }

        private void toolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            mainTextBox.Paste();
        }

        /// <summary>
        /// Removes the selected range by rebuilding Text. With an empty selection the text is
        /// unchanged.
        /// </summary>
        private void MenuItemDelete_Click(object sender, EventArgs e)
        {
            mainTextBox.Text = mainTextBox.Text.Remove(mainTextBox.SelectionStart, mainTextBox.SelectionLength);
        }

        private void menuItemSelectAll_Click(object sender, EventArgs e)
        {
            mainTextBox.SelectAll();
        }


        private void toolStripMenuItemUndo_Click(object sender, EventArgs e)
        {
            mainTextBox.Undo();
        }

        private void toolStripMenuItemRedo_Click(object sender, EventArgs e)
        {
            mainTextBox.Redo();
        }

        /// <summary>
        /// Each entry is enabled only when its action can do something now: cut, copy and delete
        /// need a selection, paste needs text on the clipboard, and undo and redo follow the box's
        /// own state.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MenuItemCut.Enabled = mainTextBox.SelectionLength > 0;
            MenuItemCopy.Enabled = mainTextBox.SelectionLength > 0;
            MenuItemDelete.Enabled = mainTextBox.SelectionLength > 0;
            MenuItemPaste.Enabled = mainTextBox.CanPaste(DataFormats.GetFormat(DataFormats.Text));
            MenuItemSelectAll.Enabled = mainTextBox.Text.Length > 0;
            MenuItemUndo.Enabled = mainTextBox.CanUndo;
            MenuItemRedo.Enabled = mainTextBox.CanRedo;
        }

        /// <summary>
        /// Opens the font view for the current font and, on OK, replaces the selection with the
        /// string it returns.
        /// </summary>
        private void menuItemFont_Click(object sender, EventArgs e)
        {
            try
            {
                int origSelStart = mainTextBox.SelectionStart;
                int origSelLength = mainTextBox.SelectionLength;
                FontView fontView = new FontView(mainTextBox.Font);
                DialogResult dialogResult = fontView.ShowDialog();
                // The selection is restored after the modal dialog, so the returned string
                // replaces exactly the range selected when the menu was used.
                mainTextBox.SelectionStart = origSelStart;
                mainTextBox.SelectionLength = origSelLength;
                if (dialogResult == DialogResult.OK)
                {
                    mainTextBox.SelectedText = fontView.fontStr;
                }
                mainTextBox.Focus();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces the current selection with str, or inserts it at the caret when nothing is
        /// selected, then gives focus back to the text box.
        /// </summary>
        internal void InsertCharacter(string str)
        {
            try
            {
                mainTextBox.SelectedText = str;
                mainTextBox.Focus();
            }
            catch
            {
            }
        }

        private void toolStripMenuItemSpecialSign_Click(object sender, EventArgs e)
        {
            InsertCharacter("Ø");
        }

        private void toolStripMenuItemPlusMinusSign_Click(object sender, EventArgs e)
        {
            InsertCharacter("±");
        }

        private void toolStripMenuItemOneQuarterSign_Click(object sender, EventArgs e)
        {
            InsertCharacter("¼");
        }

        private void toolStripMenuItemOneHalfSign_Click(object sender, EventArgs e)
        {
            InsertCharacter("½");
        }

        private void toolStripMenuItemThreeQuarterSign_Click(object sender, EventArgs e)
        {
            InsertCharacter("¾");
        }

        private void toolStripMenuItemMultiDotSign_Click(object sender, EventArgs e)
        {
            InsertCharacter("•");
        }

        private void toolStripMenuItemMultiSign_Click(object sender, EventArgs e)
        {
            InsertCharacter("×");
        }

        /// <summary>
        /// True when the attribute's id or name equals _CLASS or _INST. A null row throws inside
        /// the try and yields false.
        /// </summary>
        bool fluidToolsComponentDatagridRowIsFiltered(ComponentAttribute row)
        {
            try { 
            if (row.id == FTConst._CLASS) return true;
            if (row.id == FTConst._INST) return true;
            if (row.name == FTConst._CLASS) return true;
            if (row.name == FTConst._INST) return true;
            } catch { }
            return false;
        }

        /// <summary>
        /// Copies the _DESCR and _EXTERN attribute values from the grid into compName and
        /// textBoxLabel, with dragging raised the whole time.
        /// </summary>
        private void SetComponentTextsFromAttributesValues()
        {
            void SetComponentText(string attribName, TextBox text_box)
            {
                try
                {
                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        // The first row whose ComponentAttribute name matches wins. A string Tag
                        // on the value cell takes priority over the displayed Value, because Tag
                        // holds the untranslated text set by GraphProps_Validated.
                        if (row.Tag is ComponentAttribute && ((ComponentAttribute)row.Tag).name == attribName)
                        {
                            if (row.Cells[1].Tag is string tag)
                            {
                                text_box.Text = tag;
                            }
                            else
                            {
                                // A non-string Value fails the cast; the catch leaves the text box
                                // as it was before this row.
                                text_box.Text = (string)row.Cells[1].Value;
                            }
                            return;
                        }
                        // Each non-matching row before the match clears the box. If no row matches
                        // the box ends up empty, but with no rows at all it keeps its old text.
                        text_box.Text = "";
                    }
                }
                catch
                {
                }
            }
            dragging = true;
            try
            {
                SetComponentText(FTConst._DESCR, compName);
                SetComponentText(FTConst._EXTERN, textBoxLabel);
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                // Always cleared, even on an early return or exception, so later
                // GraphProps_Validated calls are not blocked.
                dragging = false;
            }
        }

        /// <summary>
        /// Refreshes the enabled state of the paste, copy, cut, delete and read toolbar items from
        /// the clipboard contents and the two grids' selections.
        /// </summary>
        private void CheckClipBoard()
        {
            try
            {
                SharedResources.LogInfo("CheckClipBoard start", false);
                // Skipped while a dialog or child control holds the lock, because a refresh is
                // unwanted until the lock is released.
                if (_updateFromUI)
                {
                    SharedResources.LogInfo("CheckClipBoard locked", false);
                    return;
                }
                bool isComponentText = false;
                if(System.Windows.Forms.Clipboard.ContainsData("FluidToolsAttributeData"))
                {
                    isComponentText = true;
                }
                // Plain text counts as pasteable only if every non-empty line, after leading tabs
                // are trimmed, has at least one tab between cells. For example, "Name\tValue"
                // gives 2 cells and passes, while a line "Name" gives 1 and disables paste. Empty
                // text never enables paste.
                if (!isComponentText && System.Windows.Forms.Clipboard.ContainsText())
                {
                    string tmp = System.Windows.Forms.Clipboard.GetText();
                    if (tmp.Length > 0)
                    {
                        isComponentText = true;
                        string[] rows = tmp.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string row in rows)
                        {
                            string[] cells = row.TrimStart('\t').Split('\t');
                            if (cells.Length < 2)
                            {
                                isComponentText = false;
                                break; // row must be a component text representation with at least size 2
                            }
                        }
                    }
                }
                toolStripButtonUserPaste.Enabled = isComponentText;
                // The selection counts if it has several rows, or one row that is not the new-row
                // placeholder. Row 0 is only read when Count > 0, so an empty selection cannot
                // throw.
                toolStripButtonUserCopy.Enabled = toolStripButtonUserCut.Enabled = toolStripButtonUserDelete.Enabled = dataGridView1.SelectedRows.Count > 0 && (dataGridView1.SelectedRows.Count > 1 || !dataGridView1.SelectedRows[0].IsNewRow);
                toolStripButtonQUATEREXCopy.Enabled = toolStripButtonQUATEREXCut.Enabled = toolStripButtonQUATEREXDelete.Enabled = browseComponentsDataGridView.SelectedRows.Count > 0 && (browseComponentsDataGridView.SelectedRows.Count > 1 || !browseComponentsDataGridView.SelectedRows[0].IsNewRow);
                // Read is offered only for exactly one selected row whose attribute is a class or
                // instance row, as decided by fluidToolsComponentDatagridRowIsFiltered.
                tsmiQUATEREXRead.Enabled = toolStripButtonQUATEREXCopy.Enabled && browseComponentsDataGridView.SelectedRows.Count == 1 && browseComponentsDataGridView.SelectedRows[0].Tag is ComponentAttribute && fluidToolsComponentDatagridRowIsFiltered((ComponentAttribute)browseComponentsDataGridView.SelectedRows[0].Tag);
            }
            catch {
                SharedResources.LogInfo("CheckClipBoard exception", false);
            }
            SharedResources.LogInfo("CheckClipBoard end", false);
        }

        /// <summary>
        /// The copy, cut and delete handlers act on dataGridView1 only while the IO attributes tab
        /// is selected. The second argument puts cells on the clipboard and the third removes them.
        /// The text boxes and toolbar are refreshed afterwards in any case.
        /// </summary>
        private void tsbnComponentsTextCopy_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabPageIOAttibs)
            {
                ComponentAttribute.CopyDataGridSelectedCellsToClipboard(dataGridView1, true, false);
            }
            SetComponentTextsFromAttributesValues();
            CheckClipBoard();
        }

        private void tsbnComponentsTextCut_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabPageIOAttibs)
            {
                ComponentAttribute.CopyDataGridSelectedCellsToClipboard(dataGridView1, true, true);
            }
            SetComponentTextsFromAttributesValues();
            CheckClipBoard();
        }

        private void tsbnComponentsTextDelete_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabPageIOAttibs)
            {
                ComponentAttribute.CopyDataGridSelectedCellsToClipboard(dataGridView1, false, true);
            }
            SetComponentTextsFromAttributesValues();
            CheckClipBoard();
        }

        /// <summary>
        /// After pasting, "~"-prefixed attribute names are translated into the project language,
        /// made read-only and shaded with one shared light-grey style.
        /// </summary>
        private void toolStripButtonUserPaste_Click(object sender, EventArgs e)
        {
            try
            {
                if (tabControl1.SelectedTab == tabPageIOAttibs)
                {
                    string lang = circ.ProjectLanguage(prj);
                    // Cells of user attributes readonly rows have LightGray color
                    DataGridViewCellStyle lightGrayStyle = new DataGridViewCellStyle();
                    lightGrayStyle.BackColor = Color.FromKnownColor(KnownColor.ControlLight);

                    ComponentAttribute.PasteUserAttributesFromClipboard(dataGridView1);

                    try
                    {
                        foreach (DataGridViewRow row in dataGridView1.Rows)
                        {
                            if (row.Cells[0].Value is string)
                            {
                                string val = row.Cells[0].Value.ToString();
                                if (val.StartsWith("~"))
                                {
                                    row.Cells[0].Value = SharedResources.TranslateText(
                                        val, lang, false);
                                    row.Cells[0].ReadOnly = true;
                                    row.Cells[0].Style = lightGrayStyle;
                                }
                            }
                            // Cells whose Tag holds a plain string show that string, translated;
                            // other editable cells are translated as they are. A failure in one
                            // cell does not stop the others.
                            foreach (DataGridViewCell cell in row.Cells)
                            {
                                try {
                                    if (cell.Tag != null)
                                    {
                                        string tag = cell.Tag as string;
                                        if (!string.IsNullOrEmpty(tag) && !tag.StartsWith("~"))
                                        {
                                            cell.Value = (string)cell.Tag;
                                            translate_cell(cell);
                                            continue;
                                        }
                                    }
                                    if (!cell.ReadOnly) { translate_cell(cell); } // translate the value if needed
                                } catch { }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                SetComponentTextsFromAttributesValues();
                CheckClipBoard();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The translation items are enabled only when the single selected row is the new-row
        /// placeholder. The table button then follows button30, and only when the project's
        /// translation has ids.
        /// </summary>
        private void dataGridView1_RowValidated(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows != null && dataGridView1.SelectedRows.Count == 1 && dataGridView1.SelectedRows[0].IsNewRow)
            {
                rightClickShowTranslation.Enabled = SharedResources.LoadedTranslations.Count > 0;
                SharedResources.Translation translation = SharedResources.ExistProject(circ, prj);
                if(translation != null && translation.ids.Count > 0) {
                    toolStripButtonShowTranslationTable.Enabled = button30.Enabled;
                }
                else {
                    toolStripButtonShowTranslationTable.Enabled = false;
                }
            }
            else
            {
                rightClickShowTranslation.Enabled = false;
                toolStripButtonShowTranslationTable.Enabled = false;
            }
            CheckClipBoard();
        }

        /// <summary>
        /// Mirrors edits in value column 1 into the matching text box or number box, using the
        /// attribute name in the row's name-cell Tag. dragging blocks GraphProps_Validated from
        /// writing the value straight back.
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if(e.RowIndex >= 0 && e.ColumnIndex == 1)
                {
                    var tag = dataGridView1.Rows[e.RowIndex].Cells[0].Tag;
                    if (tag is string) {
                        dragging = true;
                        string attribName = (string)dataGridView1.Rows[e.RowIndex].Cells[0].Tag;
                        string val = (string)dataGridView1.Rows[e.RowIndex].Cells[1].Value;
                        if (attribName == FTConst._EXTERN) textBoxLabel.Text = val;
                        else if (attribName == FTConst._DESCR) compName.Text = val;
                        else if (attribName == FTConst._NNUM && Int32.TryParse(val, out int num))
                        {
                            if ((decimal)num >= numericUpDownNNUM.Minimum && (decimal)num <= numericUpDownNNUM.Maximum)
                                numericUpDownNNUM.Value = (decimal)num;
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                dragging = false;
            }
            CheckClipBoard();
        }

        /// <summary>
        /// The QUATEREX copy, cut and delete handlers mirror the IO attribute ones but work on
        /// browseComponentsDataGridView and do not re-sync the text boxes.
        /// </summary>
        private void toolStripButtonQUATEREXCopy_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabPageQUATEREX)
            {
                ComponentAttribute.CopyDataGridSelectedCellsToClipboard(browseComponentsDataGridView, true, false);
            }
            CheckClipBoard();
        }

        private void toolStripButtonQUATEREXCut_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabPageQUATEREX)
            {
                ComponentAttribute.CopyDataGridSelectedCellsToClipboard(browseComponentsDataGridView, true, true);
            }
            CheckClipBoard();
        }

        private void toolStripButtonQUATEREXDelete_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabPageQUATEREX)
            {
                ComponentAttribute.CopyDataGridSelectedCellsToClipboard(browseComponentsDataGridView, false /* don't put selected cells to clipboard */, true);
            }
            CheckClipBoard();
        }

        /// <summary>
        /// Opens a text editor for each selected row that carries a ComponentAttribute, titled with
        /// the row's name cell. On OK the new text is stored in the value cell.
        /// </summary>
        private void tsmiQUATEREXManualInput_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow selectedRow in browseComponentsDataGridView.SelectedRows)
                {
                    DataGridViewCell cell = selectedRow.Cells[1];
                    // An empty value cell is edited as an empty string.
                    if (selectedRow.Tag is ComponentAttribute attr && attr != null)
                    {
                        EditComponentTextDlg componentTextDlg = new EditComponentTextDlg(cell.Value?.ToString() ?? "") { Text = selectedRow.Cells[0].Value.ToString() };
                        _updateFromUI = true;
                        if (componentTextDlg.ShowDialog(this) == DialogResult.OK)
                        {
                            cell.Value = componentTextDlg.view;
                        }
                        _updateFromUI = false;
                    }
                }
            }
            catch
            {
            }
        }

        private void dataGridView_StateChanged(object sender, EventArgs e)
        {
            CheckClipBoard();
        }

        private void dataGridView1_CellValueChanged_1(object sender, DataGridViewCellEventArgs e)
        {
            CheckClipBoard();
        }

        /// <summary>
        /// Switches to the connection tab only if that page has not been removed from the tab
        /// control.
        /// </summary>
        private void ShowConnectionPage(object sender, EventArgs e)
        {
            if (tabControl1.TabPages.Contains(tabPageConnection))
            {
                tabControl1.SelectedTab = tabPageConnection;
            }
        }

        /// <summary>
        /// Highlights the flashed component on each tick and counts flashCounter down. Ticks while
        /// the circuit is changed or locked do nothing and do not count. The counter is
        /// post-decremented, so with flashCounter = 2 the ticks see 2, 1 and 0, and the third tick
        /// stops the timer. The component was looked up before clearing, so that last tick still
        /// highlights it.
        /// </summary>
        public void FlashTimer_Tick(object state, EventArgs myEventArgs)
        {
            try
            {
                if (circFlasher != null && !circFlasher.Changed && !circFlasher.locked)
                {
                    FTComponent comp = circFlasher.FindComponent(compFlasherId);
                    if (flashCounter-- <= 0)
                    {
                        flashTimer.Stop();
                        circFlasher = null;
                        compFlasherId = 0;
                    }
                    if (comp != null)
                        comp.GraphProps.SetHighlight(FTComponent.ComponentGraphics.HighlightState.AnimatedHighlighted);
                }
            }
            catch { };
        }
        /// <summary>
        /// Set through LockView and around modal dialogs; while true, CheckClipBoard does nothing.
        /// </summary>
        private bool _updateFromUI;
        /// <summary>
        /// Id of the component FlashTimer_Tick highlights in circFlasher; reset to 0 when flashing
        /// ends.
        /// </summary>
        private int compFlasherId;
        /// <summary>
        /// True while grid values are being copied into the text boxes, so GraphProps_Validated
        /// ignores the resulting events.
        /// </summary>
        private bool dragging;
    }
}
