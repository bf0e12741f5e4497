/*
 * Lets the user edit the settings of either a circuit (circ) or a tree node (node): drawing frame,
 * designations, page numbering, company codes, scale, task assignments and more, spread over tabs.
 * The load handler hides tabs according to rights and fixed properties, adjusts anchors and then
 * calls SetupDialog, after which the event handlers keep controls, preview and model in step. The
 * drawing-frame path box may hold a path followed by "|" and a second part; UpdatePreview renders
 * the frame together with a clone of the circuit, and the edit handler can write an embedded frame
 * to a temporary file tracked in temp_drawing_frame_file_path and removed by
 * DropTempDrawingFrameFile. Several handlers briefly change a property on circ or node, read the
 * inherited value through a GetOverwritten getter and then restore the property, so the model ends
 * as it was. On close, a cancelled dialog restores auto_attrib_display, and hidden tab pages that
 * are no longer in the tab control are disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using GalriVia;
using ValdeVan.FluidTools.Config.Controls.Templates;
using ValdeVan.FluidTools.DrawingFrame.Controls;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars;

namespace FluidTools
{
    public partial class CirctIdOptionsDialog : Form
    {
        /// <summary>
        /// Wires the grid handlers, hides tabs by rights and fixed properties, adjusts layout and
        /// finally fills the controls through SetupDialog. The Task column's NullValue makes cells
        /// without a value show the translated delete caption padded with spaces.
        /// </summary>
        private void CirctIdOptionsDialog_Load(object sender, EventArgs e)
        {
            // Any exception ends setup silently, so SetupDialog is skipped if an earlier step
            // throws.
            try
            {
                this.Task.DefaultCellStyle.NullValue = " " + SharedResources.TransProg("~ButtonDelete") + " ";
                this.tableComponentTaskAssignment.CellValueChanged += tableComponentTaskAssignment_CellValueChanged;
                this.tableComponentTaskAssignment.CurrentCellDirtyStateChanged += tableComponentTaskAssignment_CurrentCellDirtyStateChanged;
                this.tableComponentTaskAssignment.CellClick += tableComponentTaskAssignment_CellClick;

                // Project settings and archive tabs disappear when any rights restriction is
                // active or when the edited circuit or node has fixed properties.
                if (SharedResources.IsAnyRightsRestriction || (circ != null && circ._fixed_properties) || (node != null && node._fixed_properties))
                {
                    this._HideTab(tabPageProjectSettings);
                    this._HideTab(tabPageProjectArchive);
                }
                if (!SharedResources._RightsAvailable(SharedResources.Rights.BasicUnitLength))
                    this._HideTab(tabPageBasicUnitLength);
                // The project settings tab is also hidden when the encryption right is missing, so
                // either condition alone is enough to hide it.
                if (!SharedResources._RightsAvailable(SharedResources.Rights.Encryption))
                    this._HideTab(tabPageProjectSettings);

                // Adding Right or Bottom to the anchor makes these controls stretch with the form
                // when it is resized.
                this.groupBoxFD.Anchor |= AnchorStyles.Right;
                this.comboBoxDDUSCity.Anchor |= AnchorStyles.Right;
                this.comboBoxDDUSCountry.Anchor |= AnchorStyles.Right;
                this.comboBoxDDUSState.Anchor |= AnchorStyles.Right;
                this.tableComponentTaskAssignment.Anchor |= AnchorStyles.Bottom;
                this.buttonHelp.Anchor |= AnchorStyles.Bottom;
                this.panelPreview.Dock = DockStyle.Fill;
                this.buttonApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                // Left plus Right anchoring makes the OK button widen with the form, while Apply
                // and Cancel keep their size and stay at the bottom left.
                this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                this.splitLine2.Visible = false;
                this.label23.Visible = false;

                // Called after the grid handlers are attached, so value changes SetupDialog makes
                // in the grid can already reach those handlers.
                SetupDialog();
            }
            catch { }
        }

        /// <summary>
        /// Switching the frame source only re-renders the preview; the path text itself is left as
        /// it is.
        /// </summary>
        private void radioButtonDrawingFrameFilePath_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                UpdatePreview();
            }
            catch { }
        }

        /// <summary>
        /// Renders the preview: it strips any "|" suffix from the path, colours the box red for a
        /// missing file, enables the two frame links and then draws either the external frame with
        /// the circuit on top or the circuit clone alone. When nothing can be drawn the image is
        /// cleared.
        /// </summary>
        private void UpdatePreview()
        {
            try
            {
                string cd_file_path = textBoxDrawingFrame.Text;
                // Only a text that splits into exactly two parts is shortened to its first part;
                // for example "C:\f\a.circ|Frame" becomes "C:\f\a.circ", while a text with two
                // bars is kept whole.
                if (cd_file_path.Contains("|"))
                {
                    string[] str_array = cd_file_path.Split('|');
                    if (str_array.Length == 2)
                    {
                        cd_file_path = str_array[0];
                        string file_name = str_array[1];
                    }
                }

                // if not existing: highlight red
                if (cd_file_path != null && cd_file_path.Length > 0 && !File.Exists(cd_file_path))
                    this.textBoxDrawingFrame.ForeColor = System.Drawing.Color.Red;
                else
                    this.textBoxDrawingFrame.ForeColor = Color.FromKnownColor(KnownColor.WindowText);

                // check if existing
                try { linkCommandEditDrawingFrame.Enabled = File.Exists(cd_file_path) || !using_default_drawing_frame && circ != null && circ.drawing_frame.embedded_drawing_frame_template != null; }
                catch { linkCommandEditDrawingFrame.Enabled = false; }
                // The properties link needs a file on disk, whereas the edit link above also
                // accepts an embedded template on a circuit that does not use the default frame.
                try { linkCommandDrawingFrameProps.Enabled = File.Exists(cd_file_path); }
                catch { linkCommandDrawingFrameProps.Enabled = false; }

                // An empty path falls back to the temporary file holding the embedded frame, so
                // the preview can show a frame being edited from the embedded template.
                if (string.IsNullOrEmpty(cd_file_path) && !string.IsNullOrEmpty(temp_drawing_frame_file_path))
                    cd_file_path = temp_drawing_frame_file_path;

                // A fresh circuit whose Components, when circ is set, become a deep clone of the
                // edited circuit; with no circ they stay null and only a frame file can be shown.
                GalriVia.FTCircuit drawing_frame = new GalriVia.FTCircuit(user_or_system_language);
                drawing_frame.Components = null;
                if (circ != null)
                {
                    drawing_frame.Components = circ.Clone(true, true, true);
                    // && binds tighter than ||, so the groups are removed when the file exists,
                    // when the default frame is used, or when the path is empty and no embedded
                    // template exists.
                    if (File.Exists(cd_file_path) || using_default_drawing_frame
                        || cd_file_path.Length < 1 && string.IsNullOrEmpty(circ.drawing_frame.embedded_drawing_frame_template))
                    {  // only preview the drawing frame
                        // remove all other object except for the drawing frame
                        drawing_frame.RemoveAllComponentGroups(0);
                    }
                }
                try
                {
                    // The lookup in the application folder gets the full text box content
                    // including any "|" part; only if it finds nothing is the stripped path loaded
                    // directly.
                    if (cd_file_path != null && cd_file_path.Length > 0)
                    {
                        // load the original file for preview
                        GalriVia.FTCircuit orig_drawing_frame = GalriVia.FTProject.SearchDrawingFrameInApplicationFolder(this.textBoxDrawingFrame.Text, null, null);
                        if (orig_drawing_frame == null)
                            orig_drawing_frame = new GalriVia.FTCircuit(cd_file_path, user_or_system_language);
                        if (orig_drawing_frame != null)
                        {
                            // Every frame component is shifted by the extent's Left and Top so the
                            // frame starts at the origin; with Left 10 and Top 20 an origin of
                            // (15, 25) becomes (5, 5). All are also put on layer 0.
                            GalriVia.RectangleD re = orig_drawing_frame.GetRealExtent();
                            foreach (GalriVia.FTComponent comp in orig_drawing_frame.Components)
                            {
                                comp.GraphProps.origin.X -= re.Left;
                                comp.GraphProps.origin.Y -= re.Top;
                                comp.GraphProps.layer = 0;
                            }
                            // The circuit clone is appended after the frame components, so it is
                            // drawn over the frame.
                            if (drawing_frame != null && drawing_frame.Components != null)
                                orig_drawing_frame.Components.AddRange(drawing_frame.Components);
                            // The bitmap is sized to the picture box client area; if rendering
                            // throws, the box is left empty instead.
                            using (Graphics gr = this.pictureBoxPreview.CreateGraphics()) { try { this.pictureBoxPreview.Image = (Image)orig_drawing_frame.GetBitmap(gr, this.pictureBoxPreview.ClientRectangle.Width, this.pictureBoxPreview.ClientRectangle.Height, 0.0, true); } catch { this.pictureBoxPreview.Image = null; } }
                        }
                        // Returns after the file branch; if loading the file throws, the catch
                        // below falls through to drawing the circuit clone on its own.
                        return;
                    }
                }
                catch { }
                // there is no file, preview the circuit's own frame
                if (drawing_frame != null && drawing_frame.Components != null)
                {
                    // Shows the circuit clone with its own frame when no frame file could be used.
                    using (Graphics gr = this.pictureBoxPreview.CreateGraphics()) { try { this.pictureBoxPreview.Image = (Image)drawing_frame.GetBitmap(gr, this.pictureBoxPreview.ClientRectangle.Width, this.pictureBoxPreview.ClientRectangle.Height, 0.0, true); } catch { this.pictureBoxPreview.Image = null; } }
                    return;
                }
            }
            catch { }
            // Reached only when neither branch drew anything or the outer code threw.
            this.pictureBoxPreview.Image = null;
        }

        /// <summary>
        /// Opens a file dialog with image preview for circuit files and, on OK, puts the chosen
        /// path into the text box and passes it to UpdateDrawingFrame.
        /// </summary>
        private void buttonDrawingFrameBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                GalriVia.Control_FileDialog drawing_frame_file_dialog =
                    new Control_FileDialog(new GalriVia.XMLInOut.GetBitmapFromFileDelegate(xml.GetBitmapFromFile), false,
                    SharedResources.TransProg("~TitleOpenDrawingFrame"));
                drawing_frame_file_dialog._hPlacementOfImagePanel = GalriVia.Controls._EPlacementOfDialogControl.Bottom;
                drawing_frame_file_dialog._open_file_dialog.AddExtension = true;
                // The filter pairs a translated label with its pattern, offering .circ and .ct
                // files first and all files second.
                drawing_frame_file_dialog._open_file_dialog.Filter = SharedResources.TransProg("~FileTypeCircuitFiles") + " (*.circ;*.ct)|*.circ;*.ct|" + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";
                DialogResult result = drawing_frame_file_dialog.ShowDialog(this);
                // The file name is read before Dispose because the dialog object is not used
                // afterwards; it is disposed whatever the result was.
                string drawing_frame_file_name = drawing_frame_file_dialog._open_file_dialog.FileName;
                drawing_frame_file_dialog.Dispose();
                if (result == DialogResult.OK)
                {
                    this.textBoxDrawingFrame.Text = drawing_frame_file_name;
                    UpdateDrawingFrame(drawing_frame_file_name);
                }
            }
            catch { }
        }

        /// <summary>
        /// Removes blank task-assignment rows: a row goes when column 3 is unset or false and both
        /// column 1 (name) and column 4 (value) are null or empty. The new-row placeholder is never
        /// touched.
        /// </summary>
        private void buttonLocalizeTaskAssignment_Click(object sender, EventArgs e)
        {
            try
            {
                // Rows are collected first and removed afterwards, because changing Rows inside
                // the foreach would break the enumeration.
                List<DataGridViewRow> remove_rows = new List<DataGridViewRow>();
                foreach (DataGridViewRow row in this.tableComponentTaskAssignment.Rows)
                {
                    if (!row.IsNewRow)
                    {
                        if (row.Cells[3].Value == null || !(bool)row.Cells[3].Value)
                        {
                            string name = row.Cells[1].Value == null ? "" : row.Cells[1].Value.ToString();
                            string value = row.Cells[4].Value == null ? "" : row.Cells[4].Value.ToString();
                            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(value))
                                remove_rows.Add(row);
                        }
                    }
                }
                foreach (DataGridViewRow row in remove_rows)
                    this.tableComponentTaskAssignment.Rows.Remove(row);
            }
            catch { }
            // Outside the try, so the frame is updated even if the cleanup loop threw.
            UpdateDrawingFrame(this.textBoxDrawingFrame.Text);
        }

        /// <summary>
        /// Clears the path and marks both the default frame and the template as in use; with an
        /// empty path and using_default_drawing_frame set, UpdatePreview then strips all component
        /// groups from the preview clone.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            try
            {
                this.textBoxDrawingFrame.Text = "";
                using_default_drawing_frame = using_drawing_frame_template = true;
                UpdatePreview();
            }
            catch { }
        }

        /// <summary>
        /// Selecting the inherited option locks the path box, the source radios, reset and browse,
        /// and shows the frame file of the node above.
        /// </summary>
        private void radioButtonLayerTouchedInherited_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.textBoxDrawingFrame.Enabled = !this.radioButtonLayerTouchedInherited.Checked;
                this.radioButtonDrawingFrameFile.Enabled = this.radioButtonDrawingFrameFilePath.Enabled = this.buttonReset.Enabled = this.buttonDrawingFrameBrowse.Enabled = !this.radioButtonLayerTouchedInherited.Checked;
                // Only the part before the first "|" is tested for existence; an embedded template
                // on circ also enables the link, but never while the inherited option is checked.
                try { linkCommandEditDrawingFrame.Enabled = !this.radioButtonLayerTouchedInherited.Checked && (File.Exists(this.textBoxDrawingFrame.Text.Split('|')[0]) || circ != null && circ.drawing_frame.embedded_drawing_frame_template != null); }
                catch { linkCommandEditDrawingFrame.Enabled = false; }
                if (this.radioButtonLayerTouchedInherited.Checked)
                {
                    // With a circuit the search starts at node itself, otherwise at its parent, so
                    // a node does not inherit from itself.
                    GalriVia.FTTreeNode n = GetNodeAbove(circ != null ? node : node.Parent);
                    // The text box is only overwritten when that node has a frame file name;
                    // otherwise the previous text stays.
                    if (n != null && n.drawing_frame.file_name != null)
                        this.textBoxDrawingFrame.Text = n.drawing_frame.file_name;
                }
            }
            catch { }
        }

        /// <summary>
        /// Shows in the designation format control the style that would apply with the checkbox
        /// state, by briefly setting the inherit flag, reading the style and restoring the flag.
        /// </summary>
        private void checkBoxOverwriteCompanyInformation_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                DesignationFormat format = new DesignationFormat();
                if (circ != null)
                {
                    bool preserve_inherited_setting = circ.codes_settings.inherit;
                    circ.codes_settings.inherit = this.checkBoxOverwriteCompanyInformation.Checked;
                    // For a circuit the effective style is computed against the project; for a
                    // node its text_format is read directly.
                    format = circ.GetOverwrittenStyle(prj);
                    circ.codes_settings.inherit = preserve_inherited_setting;
                }
                else if (node != null)
                {
                    bool preserve_inherited_setting = node.codes_settings.inherit;
                    node.codes_settings.inherit = this.checkBoxOverwriteCompanyInformation.Checked;
                    format = node.text_format;
                    node.codes_settings.inherit = preserve_inherited_setting;
                }
                this.DesignationFormatControl.SelectStyle(format, false);
                // The format control can only be edited while the checkbox is cleared.
                this.DesignationFormatControl.Enabled = !this.checkBoxOverwriteCompanyInformation.Checked;
            }
            catch { }
        }

        /// <summary>
        /// Builds a new array of twelve standard paper sizes on each call, six in millimetres and
        /// six in inches, each given as width then height with the smaller side first.
        /// </summary>
        private static FTStandardDrawingSizeItem[] get_standard_paper_sizes()
        {
            List<FTStandardDrawingSizeItem> list = new List<FTStandardDrawingSizeItem>();
            try
            {
                // Names keep the leading "~" of the keys passed to SharedResources.TransProg in
                // this class.
                list.Add(new FTStandardDrawingSizeItem("~DIN A5", 148.0, 210.0, GalriVia.FTUnitLength.Unit_mm));
                list.Add(new FTStandardDrawingSizeItem("~DIN A4", 210.0, 297.0, GalriVia.FTUnitLength.Unit_mm));
                list.Add(new FTStandardDrawingSizeItem("~DIN A3", 297.0, 420.0, GalriVia.FTUnitLength.Unit_mm));
                list.Add(new FTStandardDrawingSizeItem("~DIN A2", 420.0, 594.0, GalriVia.FTUnitLength.Unit_mm));
                list.Add(new FTStandardDrawingSizeItem("~DIN A1", 594.0, 841.0, GalriVia.FTUnitLength.Unit_mm));
                list.Add(new FTStandardDrawingSizeItem("~DIN A0", 841.0, 1189.0, GalriVia.FTUnitLength.Unit_mm));
                list.Add(new FTStandardDrawingSizeItem("~US A (Letter)", 8.5, 11.0, GalriVia.FTUnitLength.Unit_in));
                list.Add(new FTStandardDrawingSizeItem("~Legal", 8.5, 14.0, GalriVia.FTUnitLength.Unit_in));
                list.Add(new FTStandardDrawingSizeItem("~US B", 11.0, 17.0, GalriVia.FTUnitLength.Unit_in));
                list.Add(new FTStandardDrawingSizeItem("~US C", 17.0, 22.0, GalriVia.FTUnitLength.Unit_in));
                list.Add(new FTStandardDrawingSizeItem("~US D", 22.0, 34.0, GalriVia.FTUnitLength.Unit_in));
                list.Add(new FTStandardDrawingSizeItem("~US E", 34.0, 44.0, GalriVia.FTUnitLength.Unit_in));
            }
            catch { }
            return list.ToArray();
        }

        /// <summary>
        /// Runs the template manager in a loop so the user can create or edit frames and return to
        /// the list before choosing one; the final choice is stored in the text box and passed to
        /// UpdateDrawingFrame.
        /// </summary>
        private void linkCommandEditDrawingFrame_Click(object sender, EventArgs e)
        {
            try
            {
                GlobalTemplateOptionsHandling.TemplateDialogResult dialog;
                // After an Edit selection the loop always goes round again, whatever the editor
                // returns; it ends only by return (result not OK or file missing) or by break (an
                // OK selection that is neither CreateNew nor Edit).
                while (true)
                {
                    dialog = GlobalTemplateOptionsHandling.ManageDrawingFrameTemplates(
                        GalriVia.Options.LocalAppData.DrawingFrames, this, circuit_view.main_form, this.prj, circ, circ != null ? circ.ID : -1, "FluidDraw Professional", circuit_view.drawing_frame_template_state_guid, null,
                        this.textBoxDrawingFrame.Text /* selected file */);
                    string file_name = dialog.FileName;
                    // A name with "|" is split into file and archive parts; only the file part is
                    // kept here and used for the existence check below.
                    if (file_name != null && file_name.Contains("|"))
                    {
                        string zip_file_name = null;
                        GalriVia.TemplateFileName.ParseDrawingFrameTemplateFileName(file_name, out file_name, out zip_file_name);
                    }

                    if (dialog.DialogResult == DialogResult.OK &&
                        dialog.selection == ValdeVan.FluidTools.Config.Controls.Templates.TemplateManagementDialog.SelectionResult.CreateNew)
                    {
                        // CreateNew opens an empty frame editor; on OK the new file goes into the
                        // text box and into the recently added list.
                        ValdeVan.FluidTools.DrawingFrame.Controls.DrawingFrameEditor form = FormNewDrawingFrame.ShowDialog_NewPage(circuit_view.control, null, true);
                        if (form.ShowDialog(this) == DialogResult.OK)
                        {
                            this.textBoxDrawingFrame.Text = form.FileName;
                            GalriVia.Options.LocalAppData.DrawingFrames.Value.AddNewRecentlyAddedItem(form.FileName, null);
                        }
                        // Goes back to the template manager so the newly created frame can be
                        // picked from it.
                        continue;
                    }
                    if (dialog.DialogResult != DialogResult.OK || !File.Exists(file_name))
                        return;
                    if (dialog.selection != ValdeVan.FluidTools.Config.Controls.Templates.TemplateManagementDialog.SelectionResult.Edit)
                        break;
                    if (SharedResources._RightsAvailable(SharedResources.Rights.DrawingFrameEditor))
                    {
                        // The editor only opens when the file loads; a cancelled editor continues
                        // the loop, and so does an accepted one.
                        ValdeVan.FluidTools.DrawingFrame.Controls.DrawingFrameEditor form = FormNewDrawingFrame.ShowDialog_NewPage(circuit_view.control, dialog.FileName, false);
                        if (form.LoadDrawingFrame(dialog.FileName, true))
                        {
                            if (form.ShowDialog(this) != DialogResult.OK)
                                continue;
                        }
                    }
                }
                // Reached only through break; dialog.FileName is used as returned, so any "|" part
                // stays in the text box.
                this.using_drawing_frame_template = true;
                this.textBoxDrawingFrame.Text = dialog.FileName;
                UpdateDrawingFrame(dialog.FileName);
            }
            catch { }

        }

        /// <summary>
        /// Writes the page numbering mode directly to circ: the pages radio turns continuous
        /// numbering off, any other state turns it on. Nodes are not changed here.
        /// </summary>
        private void radioButtonNPConsecutive_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.circ != null)
                {
                    if (radioButtonNPPages.Checked)
                        this.circ.page_numbering._continuous_page_numbering = false; // false
                    else
                        this.circ.page_numbering._continuous_page_numbering = true;  // true 
                }
                _UpdatePreviewDesignationText();
            }
            catch { }
        }

        /// <summary>
        /// Page-wise designation enables the page field and disables the specific-name controls;
        /// project-wise does the reverse. The only-once checkbox then overrides both and disables
        /// all designation and numbering controls.
        /// </summary>
        private void radioButtonDDPageWise_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (radioButtonDDPageWise.Checked)
                {
                    this.comboBoxDDPageField.Enabled = true;
                    this.radioButtonDDSpecificName.Enabled = this.textBoxDDSpecificName.Enabled = this.labelDDSpecificName.Enabled = false;
                    // With no field selected yet, index 1 is chosen, which the trailing comment
                    // marks as page.
                    if (this.comboBoxDDPageField.SelectedIndex < 0)
                        this.comboBoxDDPageField.SelectedIndex = 1; // page
                }
                else if (radioButtonDDProjectWise.Checked)
                {
                    this.comboBoxDDPageField.Enabled = false;
                    this.radioButtonDDSpecificName.Enabled = this.textBoxDDSpecificName.Enabled = this.labelDDSpecificName.Enabled = true;
                }
                if (this.checkBoxDDOnlyOnceWithinFrame.Checked)
                {
                    this.radioButtonDDSpecificName.Enabled = false;
                    this.textBoxDDSpecificName.Enabled = false;
                    this.labelDDSpecificName.Enabled = false;
                    this.comboBoxDDPageField.Enabled = false;
                    this.radioButtonDDPageWise.Enabled = false;
                    this.radioButtonDDProjectWise.Enabled = false;
                    this.radioButtonNPConsecutive.Enabled = false;
                    this.radioButtonNPPages.Enabled = false;
                }
                else
                {
                    this.radioButtonDDPageWise.Enabled = true;
                    this.radioButtonDDProjectWise.Enabled = true;
                    this.radioButtonNPConsecutive.Enabled = true;
                    this.radioButtonNPPages.Enabled = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Keeps the focus in the scale box unless its text parses as a number strictly between 0
        /// and 10000; "0" and "10000" are rejected, "1" is accepted. double.Parse uses the current
        /// culture.
        /// </summary>
        private void textBoxScale_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = false;
            TextBox tb = (TextBox)sender;
            try
            {
                double scale = double.Parse(tb.Text);
                if (scale <= 0 || scale >= 10000)
                    e.Cancel = true;
            }
            catch
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Gives live feedback with the same range rule as the Validating handler, turning the text
        /// red while the value would be rejected; both checks need to change together.
        /// </summary>
        private void textBoxScale_TextChanged(object sender, EventArgs e)
        {
            bool error = false;
            TextBox tb = (TextBox)sender;
            try
            {
                double scale = double.Parse(tb.Text);
                if (scale <= 0 || scale >= 10000)
                    error = true;
            }
            catch
            {
                error = true;
            }
            if (error)
                tb.ForeColor = System.Drawing.Color.Red;
            else
                tb.ForeColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.WindowText);
        }

        /// <summary>
        /// Selects country, state and city in the combo boxes according to the effective values of
        /// circ or node. With the overwrite checkbox checked, the own values are briefly nulled so
        /// the getters return inherited ones, then restored.
        /// </summary>
        private void comboBoxDDPageField_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Default values, used only when neither circ nor node is set.
                string ident = "ENUS";
                string branch = "";
                string description = "";
                if (circ != null)
                {
                    string preserve_user_ident = circ.user_ident;
                    string preserve_user_branch = circ.branch;
                    string preserve_user_name = circ.user_name;
                    if (checkBoxDDUSOverwriteCompanyInformation.Checked)
                    {
                        circ.user_ident = null;
                        circ.branch = null;
                        circ.user_name = null;
                    }
                    ident = circ.GetOverwrittenIdent(prj);
                    branch = circ.GetOverwrittenBranch(prj);
                    description = circ.GetOverwrittenDescription(prj);
                    circ.user_ident = preserve_user_ident;
                    circ.branch = preserve_user_branch;
                    circ.user_name = preserve_user_name;
                }
                else if (node != null)
                {
                    string preserve_user_ident = node.user_ident;
                    string preserve_user_branch = node.branch;
                    string preserve_user_name = node.user_name;
                    if (checkBoxDDUSOverwriteCompanyInformation.Checked)
                    {
                        node.user_ident = null;
                        node.branch = null;
                        node.user_name = null;
                    }
                    ident = node.GetOverwrittenIdent();
                    branch = node.GetOverwrittenBranch();
                    description = node.GetOverwrittenDescription();
                    node.user_ident = preserve_user_ident;
                    node.branch = preserve_user_branch;
                    node.user_name = preserve_user_name;
                }
                // Country items match by ident, state items by branch; the first match is selected
                // and no match clears the selection to -1.
                bool found = false;
                foreach (GalriVia.AdoDb.DataSetCode item in this.comboBoxDDUSCountry.Items)
                    if (item.ident == ident)
                    {
                        this.comboBoxDDUSCountry.SelectedItem = item;
                        found = true;
                        break;
                    }
                if (!found)
                    this.comboBoxDDUSCountry.SelectedIndex = -1;
                found = false;
                foreach (GalriVia.AdoDb.DataSetCode item in this.comboBoxDDUSState.Items)
                    if (item.branch == branch)
                    {
                        this.comboBoxDDUSState.SelectedItem = item;
                        found = true;
                        break;
                    }
                if (!found)
                    this.comboBoxDDUSState.SelectedIndex = -1;
                found = false;
                // City items are compared as strings, case-insensitively through ToUpper; a null
                // description never matches and so clears the selection.
                foreach (string item in this.comboBoxDDUSCity.Items)
                    if (description != null && item.ToUpper() == description.ToUpper())
                    {
                        this.comboBoxDDUSCity.SelectedItem = item;
                        found = true;
                        break;
                    }
                if (!found)
                    this.comboBoxDDUSCity.SelectedIndex = -1;
                this.comboBoxDDUSCountry.Enabled = !this.checkBoxDDUSOverwriteCompanyInformation.Checked;
                // The state box stays disabled when it has no items, even with the checkbox
                // cleared.
                this.comboBoxDDUSState.Enabled = !this.checkBoxDDUSOverwriteCompanyInformation.Checked && this.comboBoxDDUSState.Items.Count > 0;
                this.comboBoxDDUSCity.Enabled = !this.checkBoxDDUSOverwriteCompanyInformation.Checked;
            }
            catch { }
        }

        /// <summary>
        /// Opens the help topic that belongs to the selected tab; a tab not listed opens nothing.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.tabControlDialog.SelectedTab == this.tabPageDrawingSize)
                    SharedResources.OpenHelp(this, "dlg-drawing-size");
                else if (this.tabControlDialog.SelectedTab == this.tabPageComponentTaskAssignment)
                    SharedResources.OpenHelp(this, "dlg-node-attributes");
                else if (this.tabControlDialog.SelectedTab == this.tabPageBasicUnitLength)
                    SharedResources.OpenHelp(this, "dlg-node-basic-unit-length");
                else if (this.tabControlDialog.SelectedTab == this.tabPageOptionsLanguage)
                    SharedResources.OpenHelp(this, "dlg-node-options-language");
                else if (this.tabControlDialog.SelectedTab == this.tabPageProjectSettings)
                    SharedResources.OpenHelp(this, "dlg-node-encryption");
                else if (this.tabControlDialog.SelectedTab == this.tabPageDesignationFormat)
                    SharedResources.OpenHelp(this, "dlg-node-page-designation");
                else if (this.tabControlDialog.SelectedTab == this.tabPageDesignationOfEquipments)
                    SharedResources.OpenHelp(this, "dialog-options-tab-page-references");
                else if (this.tabControlDialog.SelectedTab == this.tabPageProjectArchive)
                    SharedResources.OpenHelp(this, "dialog-node-props-project-archiving");
                else if (this.tabControlDialog.SelectedTab == this.tabPagePageDividers)
                    SharedResources.OpenHelp(this, "dialog-page-dividers");
                else if (this.tabControlDialog.SelectedTab == this.tabPageDrawingFrame)
                    SharedResources.OpenHelp(this, "dialog-frame");
                else if (this.tabControlDialog.SelectedTab == this.tabPageLineJumps)
                    SharedResources.OpenHelp(this, "line-jumps");
                else if (this.tabControlDialog.SelectedTab == this.tabPageLayerTouched)
                    SharedResources.OpenHelp(this, "dialog-layer-props");
                else if (this.tabControlDialog.SelectedTab == this.tabPageCircuitCorrespondence)
                    SharedResources.OpenHelp(this, "dlg-display-attributes");
            }
            catch { }
        }

        /// <summary>
        /// Cancelling stops the default context-help mode of the title bar help button and opens
        /// the same tab-specific help as the help button.
        /// </summary>
        private void CirctIdOptionsDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Shows a save dialog for a .circ file, prefilled with the circuit's file name, and on OK
        /// copies the chosen path into the preserve-circuit box; circ must be set, as its file name
        /// is read first.
        /// </summary>
        private void linkCommandBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                GalriVia.Control_FileDialog save_file_dialog = new Control_FileDialog(new GalriVia.XMLInOut.GetBitmapFromFileDelegate(new XMLInOut(user_or_system_language).GetBitmapFromFile), true, "");
                save_file_dialog._save_file_dialog.FileName = circ.file_name;
                save_file_dialog._hPlacementOfImagePanel = GalriVia.Controls._EPlacementOfDialogControl.Bottom;
                save_file_dialog._save_file_dialog.AddExtension = true;
                save_file_dialog._save_file_dialog.DefaultExt = "circ";
                save_file_dialog._save_file_dialog.Filter = SharedResources.TransProg("~FileTypeCircuitFiles") + " (.circ)|*.circ|" + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";
                DialogResult result = save_file_dialog.ShowDialog(this);
                string file_name = save_file_dialog._save_file_dialog.FileName;
                save_file_dialog.Dispose();
                if (result == DialogResult.OK)
                {
                    this.textBoxPreserveCircuit.Text = file_name;
                }
            }
            catch { }
        }

        /// <summary>
        /// While the task assignment tab is shown and exactly one row is selected, highlights every
        /// visible layer-0 component whose first text box value equals the row's item name.
        /// </summary>
        private void tableComponentTaskAssignment_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (this.tabControlDialog.SelectedTab == this.tabPageComponentTaskAssignment)
                {
                    if (this.tableComponentTaskAssignment.SelectedRows != null && this.tableComponentTaskAssignment.SelectedRows.Count == 1)
                    {
                        DataGridViewRow row = this.tableComponentTaskAssignment.SelectedRows[0];
                        string name = _lTaskAssignmentItemName(row);
                        if (circ != null)
                        {
                            foreach (FTComponent comp in circ.Components)
                            {
                                // Text boxes are reorganized before they are tested, so the test
                                // sees the current text box state.
                                comp.GraphProps.ReorganizeTextBoxes();
                                if (comp.GraphProps.layer == 0 && comp.GraphProps.text_box != null && comp.GraphProps.text_box.visible &&
                                    comp.GraphProps.text_box.value != null && comp.GraphProps.text_box.value.Length > 0 && comp.GraphProps.text_box.value[0] == name)
                                {
                                    comp.GraphProps.ChangeFormat(GalriVia.FTComponent.ComponentGraphics.Format.AnimatedHighlighted);
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// On cancel restores the attribute display setting saved in ori_auto_attrib_display on
        /// circ, or on node when there is no circ; the changed flag is set on circ whatever the
        /// result.
        /// </summary>
        private void CirctIdOptionsDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (DialogResult == DialogResult.Cancel)
                {
                    if (circ != null)
                        circ.auto_attrib_display = ori_auto_attrib_display;
                    else if (node != null)
                        node.auto_attrib_display = ori_auto_attrib_display;
                }
                if (circ != null)
                    circ.SetChangedFlag();
                // Pages still inside the tab control are taken off the list, because the control
                // disposes them with the form; only pages hidden from it are disposed by hand.
                foreach (TabPage page in tabControlDialog.TabPages)
                    if (removed_tab_pages.Contains(page))
                        removed_tab_pages.Remove(page);
                foreach (TabPage page in removed_tab_pages)
                    page.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Colours the preserve path red unless it is empty, or its folder exists and its file name
        /// has no invalid characters.
        /// </summary>
        private void textBoxPreserveCircuit_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string cd_file_path = this.textBoxPreserveCircuit.Text;
                if (cd_file_path == null || cd_file_path.Length <= 0 || Directory.Exists(Path.GetDirectoryName(cd_file_path)) && Path.GetFileName(cd_file_path).IndexOfAny(Path.GetInvalidFileNameChars()) < 0)
                    this.textBoxPreserveCircuit.ForeColor = Color.FromKnownColor(KnownColor.WindowText);
                else
                    this.textBoxPreserveCircuit.ForeColor = Color.Red;

                // If the circuit's description equals its file name without extension, the shown
                // initial description follows the new path; with file "Pump.circ", description
                // "Pump" and new path "C:\d\Valve.circ" the label shows "Valve".
                if (circ != null && circ.description == Path.GetFileNameWithoutExtension(circ.file_name))
                    this.labelInitialValueDescription.Text = Path.GetFileNameWithoutExtension(cd_file_path);
            }
            catch { }
        }

        /// <summary>
        /// Reorganizes the text boxes of every component of circ and redraws all its views.
        /// </summary>
        private void circuitPropsDialog_Closed(object sender, EventArgs e)
        {
            try
            {
                if (circ != null)
                {
                    foreach (FTComponent comp in circ.Components)
                    {
                        comp.GraphProps.ReorganizeTextBoxes();
                        if (comp.GraphProps.layer == 0 && comp.GraphProps.text_box != null && comp.GraphProps.text_box.visible)
                            comp.GraphProps.ReorganizeTextBoxes();
                    }
                    circuit_view.InvalidateAllViews(circ, false);
                }
            }
            catch { }
        }
        /// <summary>
        /// Deletes the temporary frame file if it exists; the field is cleared even when the delete
        /// fails, so the file is not used again.
        /// </summary>
        private void DropTempDrawingFrameFile()
        {
            try
            {
                if (!string.IsNullOrEmpty(temp_drawing_frame_file_path) && File.Exists(temp_drawing_frame_file_path))
                    File.Delete(temp_drawing_frame_file_path);
            }
            catch { }
            temp_drawing_frame_file_path = null;
        }
        /// <summary>
        /// Opens the frame editor for the external file or, when none is usable, for the circuit's
        /// embedded frame written to a temporary file. Without editor rights or an editable file,
        /// it applies the settings and closes the dialog with OK.
        /// </summary>
        private void ButtonEditDrawingFrame_Click(object sender, EventArgs e)
        {
            try
            {
                string cd_file_path = this.textBoxDrawingFrame.Text;
                if (cd_file_path.Contains("|"))
                {
                    string[] str_array = cd_file_path.Split('|');
                    if (str_array.Length == 2)
                    {
                        cd_file_path = str_array[0];
                        string file_name = str_array[1];
                    }
                }
                string initial_drawing_frame = cd_file_path;
                bool has_editable_file = File.Exists(cd_file_path);
                // The embedded frame counts as present only for a circuit with a non-empty
                // template string.
                bool has_embedded_frame = circ != null && !string.IsNullOrEmpty(circ.drawing_frame.embedded_drawing_frame_template);
                bool temporary_file_created = false;
                string app_dir = Path.Combine(SharedResources.inst_path, "frm");
                // True for a node whose frame file exists under the installation's "frm" folder;
                // the comparison ignores case.
                bool editing_embedded_frame = (node != null && has_editable_file && cd_file_path.ToLower().StartsWith(app_dir.ToLower()));

                if (SharedResources._RightsAvailable(SharedResources.Rights.DrawingFrameEditor))
                {
                    // With both an external file and an embedded frame the user chooses in a
                    // dialog; the option text differs for files under the installation folder,
                    // which also mark the edit as embedded.
                    if (has_editable_file && has_embedded_frame)
                    {
                        string exp = "~OptionEditExternalDrawingFrameTemplate";
                        if (cd_file_path.ToLower().StartsWith(app_dir.ToLower()))
                        {
                            exp = "~OptionCreateCopyAndEditDrawingFrame";
                            editing_embedded_frame = true;
                        }

                        DialogEditDrawingFrame dlg = new DialogEditDrawingFrame("FluidDraw Professional", exp);
                        if (dlg.ShowDialog() != DialogResult.OK)
                            return;
                        // Clearing the path makes the code below fall back to the embedded frame.
                        if (dlg.option_delete_embedded)
                            cd_file_path = this.textBoxDrawingFrame.Text = "";
                    }
                    else if (!string.IsNullOrEmpty(cd_file_path) && !has_editable_file && has_embedded_frame)
                    {
                        // A set path to a missing file with an embedded frame asks whether to edit
                        // the embedded frame instead; No stops here.
                        if (MessageBox.Show(SharedResources.TransProg("~QuestionDrawingFrameNotFoundEditEmbeddedInstead"), "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            cd_file_path = this.textBoxDrawingFrame.Text = "";
                        }
                        else
                            return;
                    }

                    if (!File.Exists(cd_file_path) && has_embedded_frame)
                    {
                        // The temporary file is written only once and reused while it still
                        // exists; it holds a clone of the circuit carrying the embedded template,
                        // saved with sub components stripped.
                        if (string.IsNullOrEmpty(temp_drawing_frame_file_path) || !File.Exists(temp_drawing_frame_file_path))
                        {
                            XMLInOut xml_io = new XMLInOut(this.circ.user_or_system_language);
                            string temp_file = SharedResources.GetTempFileName();
                            FTCircuit comp = new FTCircuit(this.circ.user_or_system_language, this.circ.Clone(true, true, true));
                            comp.drawing_frame.embedded_drawing_frame_template = this.circ.drawing_frame.embedded_drawing_frame_template;
                            xml_io.strip_sub_components = true;
                            xml_io.SaveComponent(temp_file, comp, null, true, false);
                            // Any older temporary file is deleted before the new path is stored.
                            DropTempDrawingFrameFile();
                            temp_drawing_frame_file_path = temp_file;
                            editing_embedded_frame = false;
                        }
                        cd_file_path = temp_drawing_frame_file_path;
                        // Marks the temporary path so the confirmation question below is skipped.
                        temporary_file_created = true;
                    }
                }
                if (File.Exists(cd_file_path))
                {
                    DialogResult result = DialogResult.Yes;
                    // Editing an external file is confirmed first; the default Yes applies for a
                    // temporary file.
                    if (!temporary_file_created)
                        result = MessageBox.Show(SharedResources.TransProg("~QuestionConfirmEditDrawingFrame"), "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result == DialogResult.Yes)
                    {
                        if (SharedResources._RightsAvailable(SharedResources.Rights.DrawingFrameEditor) && ValdeVan.FluidTools.DrawingFrame.Controls.DrawingFrameEditor.IsEditable(cd_file_path))
                        {
                            ValdeVan.FluidTools.DrawingFrame.Controls.DrawingFrameEditor form = FormNewDrawingFrame.ShowDialog_NewPage(circuit_view.control, null, false);
                            // The second argument is the opposite of editing_embedded_frame, which
                            // the temporary-file branch sets to false.
                            form.LoadDrawingFrame(cd_file_path, !editing_embedded_frame);
                            DialogResult dialog_result = form.ShowDialog(this);
                            string preserve_cd_file_path = this.textBoxDrawingFrame.Text.ToLower();
                            if (dialog_result == DialogResult.OK)
                            {
                                try
                                {
                                    if (this.textBoxDrawingFrame.Text.ToLower() == preserve_cd_file_path)
                                        UpdatePreview();
                                }
                                catch { }

                                // The text box takes the editor's file name only when no temporary
                                // file is in use, so editing the embedded frame leaves the path
                                // box as it was.
                                cd_file_path = form.FileName;
                                if (temp_drawing_frame_file_path == null)
                                    this.textBoxDrawingFrame.Text = cd_file_path;
                                UpdateDrawingFrame(cd_file_path);
                                // After a successful edit the frame counts as a template and the
                                // embedded template is flagged as needed.
                                this.changes_made_by_circuit_properties_dialog = false;
                                this.using_drawing_frame_template = true;
                                this.embedded_drawing_frame_template_needed = true;
                            }
                            else if (temp_drawing_frame_file_path != null)
                            {
                                // A cancelled edit of the embedded frame restores the original
                                // path and deletes the temporary file.
                                this.textBoxDrawingFrame.Text = initial_drawing_frame;
                                DropTempDrawingFrameFile();
                            }
                        }
                        else
                        {
                            // Without rights or with a file the editor cannot open, the settings
                            // are applied and the dialog closes with OK, leaving
                            // changes_made_by_circuit_properties_dialog true.
                            this.DialogResult = DialogResult.OK;
                            buttonApply_Click(sender, e);
                            this.changes_made_by_circuit_properties_dialog = true;
                            this.Close();
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// The shared drawing size group and its link are usable only while apply-for-all is
        /// checked.
        /// </summary>
        private void checkBoxPaperSizeApplyForAll_CheckedChanged(object sender, EventArgs e)
        {
            groupBoxDrawingSizeForAll.Enabled = checkBoxPaperSizeApplyForAll.Checked;
            linkCommandDrawingSizeUseForAll.Enabled = checkBoxPaperSizeApplyForAll.Checked;
        }

        /// <summary>
        /// Shows the company order code that applies with the checkbox state: when checked, the own
        /// code is briefly nulled so the getter returns the inherited value, then restored.
        /// </summary>
        private void checkBoxOverwriteICO_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                string overwritten_company_order_code = "";
                if (circ != null)
                {
                    string cached_company_order_code = circ.company_order_code;
                    if (checkBoxOverwriteICO.Checked)
                        circ.company_order_code = null;
                    overwritten_company_order_code = circ.GetOverwrittenCompanyOrderCode(prj);
                    circ.company_order_code = cached_company_order_code;
                }
                else if (node != null)
                {
                    string cached_company_order_code = node.company_order_code;
                    if (checkBoxOverwriteICO.Checked)
                        node.company_order_code = null;
                    overwritten_company_order_code = node.GetOverwrittenCompanyOrderCode();
                    node.company_order_code = cached_company_order_code;
                }

                // A null result is shown as an empty text; the box can be edited only while the
                // checkbox is cleared.
                textBoxOverwrittenCompanyOrderCode.Text = overwritten_company_order_code == null ? "" : overwritten_company_order_code;
                textBoxOverwrittenCompanyOrderCode.Enabled = !checkBoxOverwriteICO.Checked;
            }
            catch { }
        }

        /// <summary>
        /// Same scheme for the customer documentation code: null the own code when checked, read
        /// the effective value, restore the own code.
        /// </summary>
        private void checkBoxOverwriteIDL_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                string overwritten_customer_documentation_code = "";
                if (circ != null)
                {
                    string cached_customer_documentation_code = circ.customer_documentation_code;
                    if (checkBoxOverwriteIDL.Checked)
                        circ.customer_documentation_code = null;
                    overwritten_customer_documentation_code = circ.GetOverwrittenCustomerDocumentationCode(prj);
                    circ.customer_documentation_code = cached_customer_documentation_code;
                }
                else if (node != null)
                {
                    string cached_customer_documentation_code = node.customer_documentation_code;
                    if (checkBoxOverwriteIDL.Checked)
                        node.customer_documentation_code = null;
                    overwritten_customer_documentation_code = node.GetOverwrittenCustomerDocumentationCode();
                    node.customer_documentation_code = cached_customer_documentation_code;
                }

                textBoxOverwrittenCustomerDocumentationCode.Text = overwritten_customer_documentation_code == null ? "" : overwritten_customer_documentation_code;
                textBoxOverwrittenCustomerDocumentationCode.Enabled = !checkBoxOverwriteIDL.Checked;
            }
            catch { }
        }
        /// <summary>
        /// Set true when editing a frame ends in applying and closing the dialog, and false after a
        /// successful edit in the frame editor.
        /// </summary>
        public bool changes_made_by_circuit_properties_dialog;
        /// <summary>
        /// Set true after the frame editor was confirmed.
        /// </summary>
        public bool embedded_drawing_frame_template_needed;
        /// <summary>
        /// Path of the temporary file written from the embedded frame; UpdatePreview uses it when
        /// the path box is empty, and DropTempDrawingFrameFile deletes it and sets it to null.
        /// </summary>
        private string temp_drawing_frame_file_path;
        /// <summary>
        /// Set true by reset, by a template chosen in the template manager and after a successful
        /// edit.
        /// </summary>
        public bool using_drawing_frame_template;
    }
}
