/*
 * Edits a copy of a two-dimensional table in a modal dialog and hands the edited copy back through
 * the Table property. The constructor loads the copy into tableView, and Table and every proxy
 * property read through that view, so no separate table reference is kept. Table changes, focus
 * changes, geometry edits, file pickers and link buttons all end in UpdateView, which copies the
 * table state back into the checkboxes, text box, layer combo box and lines-per-page field. While
 * UpdateView runs, isUpdatingView is set, and most control event handlers return at once, so
 * values written by UpdateView are not written back into the table. Clicking OK tidies the copy
 * before the form closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GalriVia;

namespace ValdeVan.FluidTools.Table.Controls
{
    public partial class EditTableDialog : Form
    {
        /// <summary>
        /// location uses int.MinValue in either coordinate to mean that the default centre-screen
        /// position from the designer is kept.
        /// </summary>
        public EditTableDialog(Point location, ValdeVan.FluidTools.Table.Base.Table2D table, FTProject currentProject, FTCircuit currentCircuit, string browseContext, string customLanguage, ManageDataBase.ManageProductDataBase manageTranslationsDialog, Action setChangedFlag)
        {
            InitializeComponent();

            // Help button replacement and translation run right after InitializeComponent, so they
            // see the controls as the designer built them and before any table data fills them.
            SharedResources.ReplaceHelpButton(this, buttonHelp, buttonHelp_Click);

            SharedResources.TranslateControls(this);

            // Set dialog location
            if (location.X != int.MinValue && location.Y != int.MinValue)
            {
                this.Location = location;
                // Without switching to Manual, the form would ignore Location and still centre
                // itself on screen.
                this.StartPosition = FormStartPosition.Manual;
            }

            // Fill layer combobox
            comboBoxDrawingLayer_FillItems(currentCircuit);

            this.ZoomKey = Keys.Control;
            this.currentProject = currentProject;
            this.currentCircuit = currentCircuit;
            this.browseContext = browseContext;
            this.customLanguage = customLanguage;
            this.manageTranslationsDialog = manageTranslationsDialog;
            this.setChangedFlag = setChangedFlag;
            // The view gets a copy, so edits made here and then cancelled leave the caller's table
            // untouched; the caller reads the result from Table after the dialog closes.
            this.tableView.LoadTable(table.CreateCopy(), true /*suppressCommandExecutedEvent*/);
            this.tableView.GridLinesShown = true;
            // The resolver and translator come from the same project and circuit passed in, so
            // links and text IDs resolve against that context.
            this.tableView.ReferencesResolver = GalriVia.ListAndTables.ReferenceResolverFactory.GetReferenceResolver(this.currentProject, this.currentCircuit);
            this.translator = new ContentTranslatorWrapper(GalriVia.ListAndTables.ContentTranslatorFactory.GetTranslator(this.currentCircuit, this.currentProject));
            // translationTableAvailable only enables the translation table button in UpdateView;
            // it is read once here and not refreshed later.
            if (translator != null) this.translationTableAvailable = translator.IsReady;

            // Initialize views
            geometricPropertiesControl.Table = this.Table;

            // Event handlers
            RegisterEventHandlers();
        }

        /// <summary>
        /// Set for the length of UpdateView; handlers check it so that values UpdateView writes
        /// into controls are not written back into the table.
        /// </summary>
        private bool isUpdatingView = false;
        /// <summary>
        /// Remembered after each picture pick so the next file dialog opens in the same folder;
        /// null means use My Pictures.
        /// </summary>
        private string lastPictureDirectory = null;

        private FTProject currentProject = null;
        private FTCircuit currentCircuit = null;
        private string browseContext = null;
        private string customLanguage = null;
        private ManageDataBase.ManageProductDataBase manageTranslationsDialog = null;
        private bool translationTableAvailable = false;
        private ValdeVan.Common.IContentTranslator translator = null;
        /// <summary>
        /// Called when the translation list dialog reports a change, so the caller can mark its own
        /// data as modified.
        /// </summary>
        private Action setChangedFlag = null;

        /// <summary>
        /// Layer numbers are 1-based: the combo box index is the layer minus one, as UpdateView and
        /// the combo box handler show.
        /// </summary>
        public int DrawingLayer
        {
            set
            {
                if (this.Table != null)
                {
                    this.Table._f5f1e_.DrawingLayer = value;
                }

                // Refreshes the controls so the combo box shows the new layer at once.
                UpdateView();
            }

            get
            {
                if (this.Table == null)
                {
                    // With no table loaded the layer reads as 1, which UpdateView maps to combo
                    // box index 0.
                    return 1;
                }
                return this.Table._f5f1e_.DrawingLayer;
            }
        }

        /// <summary>
        /// This property and the scale and rotation ones below store nothing here; each passes
        /// straight through to geometricPropertiesControl.
        /// </summary>
        public bool Anchor_Right
        {
            set
            {
                geometricPropertiesControl.Anchor_Right = value;
            }
            get
            {
                return geometricPropertiesControl.Anchor_Right;
            }
        }

        public bool Anchor_Bottom
        {
            set
            {
                geometricPropertiesControl.Anchor_Bottom = value;
            }
            get
            {
                return geometricPropertiesControl.Anchor_Bottom;
            }
        }

        public double ScaleX
        {
            set
            {
                geometricPropertiesControl.ScaleX = value;
            }
            get
            {
                return geometricPropertiesControl.ScaleX;
            }
        }

        public double ScaleY
        {
            set
            {
                geometricPropertiesControl.ScaleY = value;
            }
            get
            {
                return geometricPropertiesControl.ScaleY;
            }
        }

        public double RotationAngleDegrees
        {
            set
            {
                geometricPropertiesControl.RotationAngleDegrees = value;
            }
            get
            {
                return geometricPropertiesControl.RotationAngleDegrees;
            }
        }

        public Keys ZoomKey
        {
            set
            {
                // Passed through to tableView; the constructor sets it to Control.
                tableView.ZoomKey = value;
            }
            get
            {
                return tableView.ZoomKey;
            }
        }

        /// <summary>
        /// 0 means no lines-per-page limit; UpdateView unticks the checkbox and disables the number
        /// field for 0.
        /// </summary>
        public int NumberOfLinesPerPage
        {
            set
            {
                if (this.Table != null)
                {
                    this.Table._f5f1e_.NumberOfRows = value;
                }

                UpdateView();
            }

            get
            {
                if (this.Table != null)
                {
                    return this.Table._f5f1e_.NumberOfRows;
                }
                // No table reads as 0, which shows the limit as off.
                return 0;
            }
        }

        public ValdeVan.FluidTools.Table.Base.Table2D Table
        {
            get
            {
                // Everything else reaches the table through here, so it is the copy loaded in the
                // constructor, or whatever the view holds at the moment.
                return tableView.Table;
            }
        }

        /// <summary>
        /// Replaces the designer's fixed items 1 to 14 with one item per circuit layer, each
        /// labelled as the number plus its description when there is one.
        /// </summary>
        private void comboBoxDrawingLayer_FillItems(GalriVia.FTCircuit currentCircuit)
        {
            // With no circuit, the designer's fourteen items stay as they are.
            if (currentCircuit == null) return;
            try
            {
                comboBoxDrawingLayer.BeginUpdate();
                comboBoxDrawingLayer.Items.Clear();

                // Used when the circuit has no layer list: layers 1 to 255 are then offered, all
                // without descriptions.
                int numLayers = 256;

                if ((object)currentCircuit.DrawingLayers != null &&
                    (object)currentCircuit.DrawingLayers.Layers != null) numLayers = currentCircuit.DrawingLayers.Layers.Length;

                // The loop starts at 1, so layer array index 0 is never listed and item k shows
                // layer k+1; for example a Layers array of length 15 gives items "1 …" to "14 …".
                for (int layerIndex = 1; layerIndex < numLayers; layerIndex++)
                {
                    string description = "";
                    // Each level is checked, so a missing list, a short array, a null entry or an
                    // empty description falls back to a plain number.
                    if (    (object)currentCircuit.DrawingLayers != null &&
                            (object)currentCircuit.DrawingLayers.Layers != null &&
                            layerIndex < currentCircuit.DrawingLayers.Layers.Length &&
                            (object)currentCircuit.DrawingLayers.Layers[layerIndex] != null &&
                            !String.IsNullOrEmpty(currentCircuit.DrawingLayers.Layers[layerIndex].description))
                    {
                        description = currentCircuit.DrawingLayers.Layers[layerIndex].description;
                    }
                    comboBoxDrawingLayer.Items.Add(layerIndex.ToString() + " " + description);
                }
            }
            catch (Exception)
            { 
            }

            // Outside the try so that drawing resumes even when filling the list throws part way
            // through.
            comboBoxDrawingLayer.EndUpdate();
        }

        private void RegisterEventHandlers()
        {
            // Event handlers
            geometricPropertiesControl.Changed += new EventHandler(GeometricPropertiesControl_Changed);
            // Focus moves and executed commands both refresh the side controls, so that the link,
            // picture and text state follows the focused cell.
            this.tableView.FocusCellChanged += new TableView.FocusCellChangedHandler(TableView_FocusCellChanged);
            // Before each bitmap redraw the translator is made ready, so text IDs in cells show
            // translated text.
            this.tableView.BeforeUpdateTableBitmap += new EventHandler(TableView_BeforeUpdateTableBitmap);

            // Only the command notifications depend on CommandManager; without one, table edits
            // refresh the view only through focus changes and the other handlers.
            if (this.tableView.CommandManager != null)
            {
                this.tableView.CommandManager.CommandExecuted += new EventHandler(CommandManager_CommandExecuted);
            }
        }

        private void EditTableDialog_Load(object sender, EventArgs e)
        {
            // Publishes this form's window handle in shared state; the handle is created by the
            // time Load runs.
            GalriVia.SharedResources.global_dlg_handle = Handle;

            // Update views
            UpdateView();

            // Update layout
            UpdateTableViewLayout();

            // Moves the link checkbox out of its group box so that disabling the group box doesn't
            // disable the checkbox that re-enables it.
            AttachCheckBoxToGroupBox(checkBoxIsAttributeLink, groupBoxAttributeLink);

            // Select top-left cell
            if (tableView.Table != null)
            {
                // Focusing cell (0,0) at start gives the cell-bound controls a cell to work on.
                tableView.Table.Selection.SelectCell(0, 0);
            }

            // Set focus to Table View control
            tableView.Select();
        }

        /// <summary>
        /// buttonOK has DialogResult.OK from the designer, so the form closes after this handler;
        /// exceptions are swallowed so that the close still happens.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (tableView.Table != null )
                {
                    // Clean-up of link flags, styles and, depending on the options, image source
                    // paths runs only on OK, so the copy handed back through Table is already
                    // tidied.
                    tableView.Table.RemoveIsLinkFlagFromEmptyCells();
                    tableView.Table.UnifyStyles();

                    if (GalriVia.Options.FTOptions.SaveImageSourcePath.Value == false)
                    {
                        tableView.Table.EraseSourcePathsOfEmbeddedBackgroundImages();
                    }
                }
            }
            catch (Exception)
            { 
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                GalriVia.SharedResources.OpenHelp(this, "tbl-properties");
            }
            catch (Exception)
            { 
            }
        }
        
        /// <summary>
        /// The combo box index plus one is the layer number; for example index 2 stores layer 3.
        /// </summary>
        private void comboBoxDrawingLayer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isUpdatingView)
            {
                return;
            }

            try
            {
                if (this.Table != null)
                {
                    this.Table._f5f1e_.DrawingLayer = comboBoxDrawingLayer.SelectedIndex + 1;
                }
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// Refreshes so that buttonOK is disabled while the geometry control reports an invalid
        /// entry.
        /// </summary>
        private void GeometricPropertiesControl_Changed(object sender, EventArgs e)
        {
            if (isUpdatingView)
            {
                return;
            }
            UpdateView();
        }

        private void TableView_FocusCellChanged()
        {
            if (isUpdatingView)
            {
                return;
            }
            UpdateView();
        }

        private void CommandManager_CommandExecuted(object sender, EventArgs e)
        {
            if (isUpdatingView)
            {
                return;
            }
            UpdateView();
        }

        /// <summary>
        /// Runs on every bitmap update; the wrapper keeps tilde texts unchanged and reports no
        /// language names to the view.
        /// </summary>
        private void TableView_BeforeUpdateTableBitmap(object sender, EventArgs e)
        {
            if (translator != null)
            {
                translator.LoadTranslationTableNow();
                tableView.Translator = translator;
            }
        }

        /// <summary>
        /// Open dialog for selecting a predefined variable as cell content
        /// </summary>
        private void buttonPredefinedVariable_Click(object sender, EventArgs e)
        {
            try
            {
                ValdeVan.FluidTools.Common.Controls.PredefinedVariableSelectionDialog dlg = new ValdeVan.FluidTools.Common.Controls.PredefinedVariableSelectionDialog();
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string variableName = dlg.SelectedVariable;
                    if (!String.IsNullOrEmpty(variableName))
                    {
                        // Puts the variable name into the focused cell as a link with no link
                        // reference IDs.
                        tableView.ChangeCellContent(tableView.FocusedCell.Position, variableName, true /*asLink*/, null /*linkRef*/);
                    }
                }
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// Open dialog for selecting a cell content attribute link target
        /// </summary>
        private void buttonBrowseAttributeLink_Click(object sender, EventArgs e)
        {
            try
            {
                // -1 means no initial attribute; it is replaced only when the focused cell is a
                // text cell holding value references, and then only the first reference is used.
                string initialAttributeText = null;
                long initialAttributeId = -1;
                if (tableView.FocusedCell != null)
                {
                    initialAttributeText = tableView.FocusedCell.Content as string;
                    ValdeVan.FluidTools.Table.Base.TextCell textCell = tableView.FocusedCell as ValdeVan.FluidTools.Table.Base.TextCell;
                    if (textCell != null)
                    {
                        if (textCell.ContainsValueReferences)
                        {
                            initialAttributeId = textCell.GetLinkReference(0);
                        }
                    }
                }
                BrowseObjectsCtrl.BrowseAttribs browseDialog = new BrowseObjectsCtrl.BrowseAttribs(currentProject, currentCircuit, browseContext, true /*showDIs*/, true /*showVarGroups*/, true /*showVarTypeItems*/, true /*showProductAttributes*/, true /*showAttributesOfFinalsts*/, initialAttributeText, initialAttributeId, null, null, false);
                if (browseDialog.ShowDialog() == DialogResult.OK)
                {
                    string attributePath = browseDialog._f2e_;
                    if (!String.IsNullOrEmpty(attributePath))
                    {
                        // Drops everything up to and including the first dot when the dot is not
                        // the first character; for example "Circuit.Attr.Sub" becomes "Attr.Sub".
                        if (attributePath.IndexOf('.') > 0)
                        {
                            attributePath = attributePath.Remove(0, attributePath.IndexOf('.') + 1);
                        }
                        // A path that starts with a dot had IndexOf return 0 above, so the dot is
                        // removed here instead; ".Attr" becomes "Attr".
                        if (attributePath.StartsWith("."))
                        {
                            attributePath = attributePath.Substring(1);
                        }
                        // The chosen attribute's ID becomes the single link reference stored with
                        // the cell.
                        long[] temp1 = new long[] { browseDialog._f2d_ };
                        tableView.ChangeCellContent(tableView.FocusedCell.Position, attributePath, true /*asLink*/, temp1);
                    }
                }
            }
            catch (Exception)
            { 
            }
        }

        private void buttonSelectTextIdFromTranslationTable_Click(object sender, EventArgs e)
        {
            try
            {
                if (tableView.FocusedCell == null)
                {
                    return;
                }

                string textId = null;

                // A full language table is preferred; the plain ID list is only used when no
                // language table exists, and when neither exists no dialog is shown.
                FTSearchListCtrl.SearchListDialog frm = null;
                GalriVia.SharedResources.LanguageTable frmList = GalriVia.SharedResources.GetTranslationTable(currentCircuit, currentProject);
                if (frmList != null)
                {
                    frm = new FTSearchListCtrl.SearchListDialog(frmList, customLanguage, manageTranslationsDialog);
                }
                else
                {
                    GalriVia.SharedResources.TranslationIdList tableTextAttributes = GalriVia.SharedResources.GetTranslationIdList(currentCircuit, currentProject);
                    if (tableTextAttributes != null)
                    {
                        frm = new FTSearchListCtrl.SearchListDialog(tableTextAttributes, manageTranslationsDialog);
                    }
                }

                if (frm != null)
                {
                    if (frm.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(frm.str))
                    {
                        textId = frm.str;
                    }
                    // Checked even when the dialog was cancelled, so changes made inside it still
                    // reach the caller through setChangedFlag.
                    if (frm._f52d2_)
                    {
                        setChangedFlag?.Invoke();
                    }
                }

                if (!String.IsNullOrEmpty(textId))
                {
                    // A cell that already has a picture loses it in the same step, so the cell
                    // holds only the chosen text ID.
                    if (tableView.FocusedCell.BackgroundImage == null)
                    {
                        tableView.ChangeCellContent(tableView.FocusedCell.Position, textId);
                    }
                    else
                    {
                        tableView.RemoveBackgroundImageAndChangeCellContent(tableView.FocusedCell.Position, textId);
                    }
                }

                // Invalidate followed by Update repaints the view right away and does not wait for
                // the next idle paint.
                tableView.Invalidate();
                tableView.Update();
            }
            catch (Exception)
            { 
            }
        }

        private void buttonBrowseForPicture_Click(object sender, EventArgs e)
        {
            try
            {
                if (tableView.FocusedCell == null)
                {
                    // Nothing to attach a picture to, so the user is told and the file dialog
                    // never opens.
                    System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~MessagePleaseSelectCellFirst"));
                    return;
                }
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.CheckFileExists = true;
                openFileDialog.CheckPathExists = true;
                // The first filter entry lists the same four extensions that IsValidImageFile
                // accepts; the second allows any file.
                openFileDialog.Filter = GalriVia.SharedResources.TransProg("~FileTypeImageFiles") + " (*.bmp;*.jpg;*.png;*.gif)|*.bmp;*.jpg;*.png;*.gif|" + GalriVia.SharedResources.TransProg("~FileTypeAllFiles") + " (*.*)|*.*";
                openFileDialog.Multiselect = false;
                if (lastPictureDirectory == null)
                {
                    openFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
                }
                else
                {
                    openFileDialog.InitialDirectory = lastPictureDirectory;
                }
                openFileDialog.RestoreDirectory = true;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The embed choice comes from the global option here, while typing a path in
                    // textBoxCellContents always links without embedding.
                    tableView.SetBackgroundImage(tableView.FocusedCell.Position, openFileDialog.FileName, GalriVia.Options.FTOptions.EmbedImages.Value);
                    lastPictureDirectory = System.IO.Path.GetDirectoryName(openFileDialog.FileName);
                    UpdateView();
                }
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// The checkbox shows "not embedded", since UpdateView sets it to the negation of
        /// IsEmbedded, so ticking it detaches the picture and unticking it embeds the file again.
        /// </summary>
        private void checkBoxEmbedPictureFile_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (isUpdatingView)
                {
                    return;
                }
                if (tableView.FocusedCell == null)
                {
                    return;
                }
                if (checkBoxEmbedPictureFile.Checked)
                {
                    tableView.DetachEmbeddedBackgroundImage(tableView.FocusedCell.Position);
                }
                else
                {
                    tableView.EmbedBackgroundImage(tableView.FocusedCell.Position);
                }
                UpdateView();
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// A path is applied only once it has an accepted extension and exists on disk; until then
        /// the text turns red and the cell keeps its old picture.
        /// </summary>
        private void textBoxCellContents_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (isUpdatingView)
                {
                    return;
                }
                if (tableView.FocusedCell == null)
                {
                    return;
                }
                ValdeVan.FluidTools.Table.Base.CellBase cell = tableView.FocusedCell;
                string path = textBoxCellContents.Text;
                // The colour is reset on every keystroke, so red only stays while the current text
                // is not valid.
                textBoxCellContents.ForeColor = Control.DefaultForeColor;
                if (IsValidImageFile(path))
                {
                    tableView.SetBackgroundImage(cell.Position, path, false /*embed*/);
                }
                else
                {
                    textBoxCellContents.ForeColor = Color.Red;
                }
            }
            catch (Exception)
            { 
            }
        }

        private void tabControl1_Resize(object sender, EventArgs e)
        {
            try
            {
                UpdateTableViewLayout();
            }
            catch (Exception)
            { 
            }
        }

        private void checkBoxIsAttributeLink_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs before the guard so that the group box enabled state follows the checkbox
                // even when UpdateView sets it.
                AttachCheckBoxToGroupBox(checkBoxIsAttributeLink, groupBoxAttributeLink);

                if (isUpdatingView)
                {
                    return;
                }

                if (tableView.Table != null && tableView.FocusedCell != null)
                {
                    tableView.SwitchCellAttributeLinkState(tableView.FocusedCell.Position);
                    // A cell that has just become a link loses its picture and its content is set
                    // to null.
                    if (tableView.FocusedCell.IsLink && tableView.FocusedCell.BackgroundImage != null)
                    {
                        tableView.RemoveBackgroundImageAndChangeCellContent(tableView.FocusedCell.Position, null);
                    }
                }
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// No isUpdatingView guard here: UpdateView sets the number field before this checkbox, so
        /// the value written back is the one already stored.
        /// </summary>
        private void checkBoxNumberOfLinesPerPage_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                numericUpDownNumberOfLinesPerPage.Enabled = checkBoxNumberOfLinesPerPage.Checked;

                if (this.Table != null)
                {
                    if (checkBoxNumberOfLinesPerPage.Checked)
                    {
                        // Ticking applies the number currently in the field; unticking stores 0,
                        // meaning no limit.
                        this.Table._f5f1e_.NumberOfRows = (int)numericUpDownNumberOfLinesPerPage.Value;
                    }
                    else
                    {
                        this.Table._f5f1e_.NumberOfRows = 0;
                    }
                }
            }
            catch (Exception)
            { 
            }
        }

        private void numericUpDownNumberOfLinesPerPage_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (isUpdatingView)
                {
                    return;
                }
                this.NumberOfLinesPerPage = (int) numericUpDownNumberOfLinesPerPage.Value;
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// Copies table and focused-cell state into the controls; every write below can fire a
        /// handler, which the isUpdatingView flag holds back.
        /// </summary>
        public void UpdateView()
        {
            try
            {
                isUpdatingView = true;

                // Layer 3 with 14 items selects index 2; a layer above the item count selects
                // index 0.
                if (comboBoxDrawingLayer.Items.Count >= this.DrawingLayer)
                {
                    comboBoxDrawingLayer.SelectedIndex = this.DrawingLayer - 1;
                }
                else
                {
                    comboBoxDrawingLayer.SelectedIndex = 0;
                }

                if (geometricPropertiesControl.HasInvalidEntry)
                {
                    buttonOK.Enabled = false;
                }
                else
                {
                    buttonOK.Enabled = true;
                }

                // With no focused cell the link checkbox, picture group and text ID button are all
                // disabled.
                checkBoxIsAttributeLink.Enabled = (tableView.FocusedCell != null);
                checkBoxIsAttributeLink.Checked = (tableView.FocusedCell != null && tableView.FocusedCell.IsLink);
                groupBoxPicture.Enabled = (tableView.FocusedCell != null);
                buttonSelectTextIdFromTranslationTable.Enabled = (tableView.FocusedCell != null && translationTableAvailable);

                if (tableView.Table != null && tableView.FocusedCell != null)
                {
                    ValdeVan.FluidTools.Table.Base.CellBase cell = tableView.FocusedCell;
                    
                    if (cell.BackgroundImage != null)
                    {
                        textBoxCellContents.Text = cell.BackgroundImage.SourcePath;
                        textBoxCellContents.ForeColor = Control.DefaultForeColor;
                        // The checkbox can't be used without a source path, since a detached
                        // picture needs a file to point to.
                        checkBoxEmbedPictureFile.Enabled = !String.IsNullOrEmpty(cell.BackgroundImage.SourcePath);
                        checkBoxEmbedPictureFile.Checked = !cell.BackgroundImage.IsEmbedded;
                        // An embedded picture's path text box is read-only in effect, since typing
                        // there would set a linked file.
                        textBoxCellContents.Enabled = !cell.BackgroundImage.IsEmbedded;
                    }
                    else
                    {
                        textBoxCellContents.ForeColor = Control.DefaultForeColor;
                        textBoxCellContents.Enabled = true;
                        textBoxCellContents.Text = "";
                        checkBoxEmbedPictureFile.Checked = false;
                        checkBoxEmbedPictureFile.Enabled = false;
                    }
                }
                else
                {
                    textBoxCellContents.ForeColor = Control.DefaultForeColor;
                    textBoxCellContents.Enabled = true;
                    textBoxCellContents.Text = "";
                    checkBoxEmbedPictureFile.Checked = false;
                    checkBoxEmbedPictureFile.Enabled = false;
                }

                // The field's Maximum is 1000 from the designer, so a larger row count throws here
                // and is caught, leaving the checkbox as it was.
                numericUpDownNumberOfLinesPerPage.Value = this.NumberOfLinesPerPage;
                if (this.NumberOfLinesPerPage > 0)
                {
                    checkBoxNumberOfLinesPerPage.Checked = true;
                    numericUpDownNumberOfLinesPerPage.Enabled = true;
                }
                else
                {
                    checkBoxNumberOfLinesPerPage.Checked = false;
                    numericUpDownNumberOfLinesPerPage.Enabled = false;
                }

            }
            catch (Exception)
            { 
            }

            // Outside the try so that the flag is cleared even after an exception; otherwise every
            // guarded handler would stay silent for good.
            isUpdatingView = false;
        }

        /// <summary>
        /// Select a specific tabpage, see EditTableDialog.Pages
        /// </summary>
        /// <param name="page"></param>
        public void SelectPage(Pages page)
        {
            try
            {
                switch (page)
                {
                    case Pages.Contents: tabControl1.SelectedTab = tabPageContents; break;
                    case Pages.DrawingProperties: tabControl1.SelectedTab = tabPageDrawingProperties; break;
                }
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// The extension test ignores case, so "A.PNG" passes, but the file must also exist; a file
        /// that can't be checked counts as invalid.
        /// </summary>
        private static bool IsValidImageFile(string fileName)
        {
            try
            {
                return !String.IsNullOrEmpty(fileName)
                    && ((fileName.EndsWith(".bmp", StringComparison.OrdinalIgnoreCase)
                        || fileName.EndsWith(".png", StringComparison.OrdinalIgnoreCase)
                        || fileName.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase)
                        || fileName.EndsWith(".gif", StringComparison.OrdinalIgnoreCase))
                        && System.IO.File.Exists(fileName));
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// Fits tableView between the toolstrip and the picture group box, scaled for DPI; for
        /// example a toolstrip at Y 3 that is 27 high, a margin of 3 per side and scale 1 give a
        /// top of 33, a height of 256-33-6 = 217 and a width of 802-6 = 796.
        /// </summary>
        private void UpdateTableViewLayout()
        {
            int temp1 = tableFormattingToolstrip.Location.Y + tableFormattingToolstrip.Size.Height + (int)((double)DefaultMargin.Vertical / 2.0 * SharedResources.dpi_scale);
            int temp2 = groupBoxPicture.Location.Y - temp1 - (int)((double)DefaultMargin.Vertical * SharedResources.dpi_scale);
            int temp3 = tabPageContents.Width - (int)((double)DefaultMargin.Horizontal * SharedResources.dpi_scale);
            tableView.Location = new Point(tableView.Location.X, temp1);
            tableView.Size = new Size(temp3, temp2);
        }

        /// <summary>
        /// The first call reparents the checkbox to the group box's parent and turns group-box
        /// coordinates into parent coordinates; (6,0) inside a box at (6,256) becomes (12,256).
        /// Later calls only set the enabled state.
        /// </summary>
        private void AttachCheckBoxToGroupBox(CheckBox chk, GroupBox groupBox)
        {
            if (object.ReferenceEquals(chk.Parent, groupBox))
            {
                groupBox.Parent.Controls.Add(chk);
                chk.Location = new Point(chk.Left + groupBox.Left, chk.Top + groupBox.Top);
                // Keeps the moved checkbox drawn on top of the group box frame it now overlaps.
                chk.BringToFront();
            }
            groupBox.Enabled = chk.Checked;
        }

        /// <summary>
        /// Names the tabs for SelectPage; values outside these two leave the current tab selected.
        /// </summary>
        public enum Pages : int
        {
            Contents,
            DrawingProperties
        }

        /// <summary>
        /// Passes readiness, text ID lookup, translation and table loading through to the base
        /// translator. It reports no language names and returns tilde texts unchanged.
        /// </summary>
        private class ContentTranslatorWrapper : ValdeVan.Common.IContentTranslator
        {
            private ValdeVan.Common.IContentTranslator _baseTranslator;
            public ContentTranslatorWrapper(ValdeVan.Common.IContentTranslator baseTranslator)
            {
                this._baseTranslator = baseTranslator;
            }
            public bool IsReady
            {
                get
                {
                    return _baseTranslator.IsReady;
                }
            }
            public string DkiLanguage
            {
                get
                {
                    return null;
                }
            }

            public string CustomLanguage
            {
                get
                {
                    return null;
                }
            }

            public string ResolveTextId(string textId)
            {
                return _baseTranslator.ResolveTextId(textId);
            }

            public string Translate(string text)
            {
                return _baseTranslator.Translate(text);
            }

            public string TranslateTildeText(string text)
            {
                // Tilde texts are returned as given, so the table view shows them untranslated.
                return text;
            }

            public void LoadTranslationTableNow()
            {
                _baseTranslator.LoadTranslationTableNow();
            }
        }
    }
}
