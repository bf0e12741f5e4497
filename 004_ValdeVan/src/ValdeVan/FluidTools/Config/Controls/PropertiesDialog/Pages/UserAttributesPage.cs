/*
 * Builds and runs the user-defined attributes page of the component properties dialog. The page
 * has two rows: a tool strip and the shared user-data grid. The constructor emits the page layout
 * and hooks the grid events once. When the page builder later creates the custom cells,
 * OptionCellCreated builds the tool strip lazily and places it and the grid into them. Edits pass
 * through CellBeginEdit (restore the untranslated text and fill the text-buffer menu),
 * CellValueChanged (push part number and description into the component) and CellEndEdit
 * (translate again), while translate_cell keeps each cell's untranslated value in its Tag.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base;
using GalriVia;

// the context the component properties dialog hands its pages (the main window's services)
using UIChipListControlDataContext = ValdeVan.FluidTools.Config.Controls.PropertiesDialog.ComponentPropertiesContext;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    public class UserAttributesPage : BaseClassForAttributePages
    {
        /// <summary>
        /// Shared grid holder supplied by the dialog; it provides dataGridViewUserData, the
        /// IsTranslatingCell guard flag and the enable states the tool strip buttons follow.
        /// </summary>
        protected ComponentAttributeGridViews gridViews;

        #region OptionCell.Controls

        /// <summary>
        /// Stays null until the first "UserData.ToolStrip" cell is created, so it doubles as the
        /// marker that the tool strip has already been built.
        /// </summary>
        private Panel panelUserData;
        private ToolStrip toolStripUserData;
        private ToolStripButton toolStripButtonUserCut, toolStripButtonUserCopy, toolStripButtonUserPaste;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripButtonUserDelete;
        private ToolStripSeparator toolStripSeparatorTranslationTable;
        private ToolStripDropDownButton toolStripDropDownButtonTextBuffer;
        private ToolStripSeparator toolStripSeparatorTextBuffer;
        private ToolStripButton toolStripButtonShowTranslationTable;

        #endregion

        #region IMPORTANT.Variables
        /// <summary>
        /// Falls back in three steps: DKI.description when not null, then the component's own
        /// description attribute, then the DKI attribute, and null if all are empty. Example:
        /// DKI.description null and the component attribute "Valve" returns "Valve".
        /// </summary>
        public string Description
        {
            get { 
                if (CircuitDataItem.DKI.description != null) return CircuitDataItem.DKI.description;
                if (!String.IsNullOrEmpty(CircuitDataItem.GetAttributeValue(FTConst.DescriptionAttribName))) return CircuitDataItem.GetAttributeValue(FTConst.DescriptionAttribName);
                if (!String.IsNullOrEmpty(CircuitDataItem.DKI.GetAttributeValue(FTConst.DescriptionAttribName))) return CircuitDataItem.DKI.GetAttributeValue(FTConst.DescriptionAttribName);
                return null;
            }
            // Null is stored as an empty string, so after any assignment the first branch of the
            // getter always wins and the attribute fallbacks are no longer reached.
            set { CircuitDataItem.DKI.description = value ?? String.Empty; }
        }

        /// <summary>
        /// Same three-step fallback as Description: DKI.part_nr, then the component's part number
        /// attribute, then the DKI attribute; empty attribute values are skipped, so null means
        /// none of them holds text.
        /// </summary>
        public string PartNumber
        {
            get { 
                if (CircuitDataItem.DKI.part_nr != null) return CircuitDataItem.DKI.part_nr;
                if (!String.IsNullOrEmpty(CircuitDataItem.GetAttributeValue(FTConst.PartNumberAttribName))) return CircuitDataItem.GetAttributeValue(FTConst.PartNumberAttribName);
                if (!String.IsNullOrEmpty(CircuitDataItem.DKI.GetAttributeValue(FTConst.PartNumberAttribName))) return CircuitDataItem.DKI.GetAttributeValue(FTConst.PartNumberAttribName);
                return null;
            }
            // Storing an empty string instead of null keeps the getter on DKI.part_nr from now on,
            // even when the new value is blank.
            set { CircuitDataItem.DKI.part_nr = value ?? String.Empty; }
        }
        #endregion


        #region C'cyrador
        /// <summary>
        /// Returns null instead of a page when the component, its GraphProps or the grid views are
        /// missing, or when construction throws, so callers must check the result before adding the
        /// page.
        /// </summary>
        public static UserAttributesPage Create(List<Base.OptionsPageBuilder.Style> pageStyles, FTComponent c, FTCircuit circ, FTProject prj,
            UIChipListControlDataContext context, ComponentAttributeGridViews componentAttributeGridViews,
            Action updateQuickAccessControls, Action<bool> lockDialog, Func<bool> isDialogLocked)
        {
            try
            {
                if (c == null || c.GraphProps == null) return null;
                else if (componentAttributeGridViews == null) return null;
                else return new UserAttributesPage(pageStyles, c, circ, prj, context, componentAttributeGridViews, updateQuickAccessControls, lockDialog, isDialogLocked);
            }
            catch (Exception e){}
            return null;
        }

        /// <summary>
        /// Passes the fixed page ident "user-data" to the base; the grid views are stored first
        /// because both CreatePageXml's later cells and ConnectEventsToUI rely on them.
        /// </summary>
        protected UserAttributesPage(List<Base.OptionsPageBuilder.Style> pageStyles, FTComponent c, FTCircuit circ, FTProject prj,
            UIChipListControlDataContext context, ComponentAttributeGridViews componentAttributeGridViews,
            Action updateQuickAccessControls, Action<bool> lockDialog, Func<bool> isDialogLocked) : base("user-data",
                c, circ, prj, context, updateQuickAccessControls, lockDialog, isDialogLocked)
        {
            gridViews = componentAttributeGridViews;
            // DisplayName and ScrollViewIdent must be set before CreatePageXml, which copies both
            // into the generated page.
            DisplayName = "~LabelUserDefinedProperties";
            ScrollViewIdent = "dialog-comp-props-tab-user-attribs";
            // Produces the layout only; the actual controls are attached later in
            // OptionCellCreated, keyed by the custom cell idents used here.
            CreatePageXml(pageStyles, c);

            // Hooks the grid events; any exception from that is swallowed, leaving the page usable
            // without the handlers.
            SetOptionValues(); 
        }

        /// <summary>
        /// Builds a six-column page: a header, a row with the custom "UserData.ToolStrip" cell, and
        /// a row with the custom "UserData.Grid" cell, then stores the resulting XML in
        /// optionPageXml.
        /// </summary>
        private void CreatePageXml(List<Base.OptionsPageBuilder.Style> pageStyles, FTComponent c)
        {
            //Form neu aufbauen
            Base.OptionsPageBuilder.Page page = new Base.OptionsPageBuilder.Page(Ident)
            {
                DisplayName = DisplayName,
                ScrollViewIdent = ScrollViewIdent,
                Columns = 6
            };
            // A null style list is allowed and simply adds no styles.
            if (pageStyles != null)
                foreach (Base.OptionsPageBuilder.Style s in pageStyles)
                    page.AddStyle(s);

            //Ueberschrift
            page.Body.Text = DisplayName;
            page.Body.Style.Ident = "header";

            // The ident string must match the one tested in OptionCellCreated, or the tool strip
            // is never placed.
            page.Body.AddRow().AddCustom("UserData.ToolStrip");

            Base.OptionsPageBuilder.Row row = page.Body.AddRow();
            row.Height = 1;

            // Likewise matched in OptionCellCreated, which puts the shared user-data grid into
            // this cell.
            Base.OptionsPageBuilder.Cells.Cell c_padding = row.AddCustom("UserData.Grid");
            c_padding.Style.ContentAlignment = ContentAlignment.TopLeft;
            // Bottom margin of 30 leaves space below the grid in the page layout.
            c_padding.Style.Margin.Bottom = 30;

            optionPageXml = page.CreateXmlNode(false);
        }

        /// <summary>
        /// ConnectEventsToUI has its own guard, so calling this again does not add duplicate
        /// handlers.
        /// </summary>
        private void SetOptionValues()
        {
            try
            {
                ConnectEventsToUI();
            }
            catch (System.Exception ex)
            {

            }
        }
        #endregion

        /// <summary>
        /// Does nothing when the component, circuit or grid views are missing; otherwise the grid
        /// views write their contents back to the component themselves.
        /// </summary>
        public void ApplyValuesTo(FTComponent c, FTCircuit circ, FTProject prj)
        {
            if (c == null || circ == null) return;
            if (gridViews == null) return;
            gridViews.ApplyValuesToGridViews(c, circ, prj);           
        }

        public int MinimumQuantity { get; set; } = 1;
        public int MaximumQuantity { get; set; } = 100;

        /// <summary>
        /// Called by the page builder for each created cell; only the two custom idents from
        /// CreatePageXml are handled here, and all other cells keep the base handling.
        /// </summary>
        public override void OptionCellCreated(object sender, ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs)
        {
            base.OptionCellCreated(sender, eventArgs);

            BrineVio.CustomCell dialogControl = sender as BrineVio.CustomCell;
            if (dialogControl != null && dialogControl.Ident == "UserData.ToolStrip")
            {
                // The tool strip and panel are created only on the first call; later calls reuse
                // the same panel so the buttons and their handlers are not duplicated.
                if (panelUserData == null)
                {
                    #region Tool Strip
                    //Übersetzung
                    toolStripButtonUserCut = new ToolStripButton
                    {
                        DisplayStyle = ToolStripItemDisplayStyle.Image,
                        Image = global::ValdeVan.FluidTools.Config.Controls.Properties.Resources.Cut,
                        ImageTransparentColor = Color.Magenta,
                        Text = "~MenuItemCut"
                    };
                    toolStripButtonUserCut.Click += toolStripButtonUserCut_Click;

                    toolStripButtonUserCopy = new ToolStripButton
                    {
                        DisplayStyle = ToolStripItemDisplayStyle.Image,
                        Image = global::ValdeVan.FluidTools.Config.Controls.Properties.Resources.Copy,
                        ImageTransparentColor = Color.Magenta,
                        Text = "~MenuItemCopy"
                    };
                    toolStripButtonUserCopy.Click += toolStripButtonUserCopy_Click;
                    toolStripButtonUserPaste = new ToolStripButton
                    {
                        DisplayStyle = ToolStripItemDisplayStyle.Image,
                        Image = global::ValdeVan.FluidTools.Config.Controls.Properties.Resources.Paste,
                        ImageTransparentColor = Color.Magenta,
                        Text = "~MenuItemPaste"
                    };
                    toolStripButtonUserPaste.Click += new System.EventHandler(toolStripButtonUserPaste_Click);
                    toolStripSeparator4 = new ToolStripSeparator();
                    toolStripButtonUserDelete = new ToolStripButton
                    {
                        DisplayStyle = ToolStripItemDisplayStyle.Image,
                        Image = global::ValdeVan.FluidTools.Config.Controls.Properties.Resources.Delete,
                        ImageTransparentColor = Color.Magenta,
                        Text = "~MenuItemDelete"
                    };
                    toolStripButtonUserDelete.Click += toolStripButtonUserDelete_Click;
                    toolStripSeparatorTranslationTable = new ToolStripSeparator();
                    // The text-buffer drop-down starts disabled and is only enabled in
                    // CellBeginEdit when buffered texts exist for the edited cell.
                    toolStripDropDownButtonTextBuffer = new ToolStripDropDownButton
                    {
                        DisplayStyle = ToolStripItemDisplayStyle.Text,
                        Enabled = false,
                        ImageTransparentColor = Color.Magenta,
                        Text = "~MenuItemTextBuffer"
                    };
                    toolStripSeparatorTextBuffer = new ToolStripSeparator();
                    // Also starts disabled; CellBeginEdit enables it from
                    // gridViews.ShowLookupTableButton and CellEndEdit disables it again.
                    toolStripButtonShowTranslationTable = new ToolStripButton
                    {
                        DisplayStyle = ToolStripItemDisplayStyle.Text,
                        Enabled = false,
                        ImageTransparentColor = Color.Magenta,
                        Text = "~ButtonShowTranslationTable"
                    }; 
                    toolStripButtonShowTranslationTable.Click += new System.EventHandler(toolStripButtonShowTranslationTable_Click);
                    
                    toolStripUserData = new ToolStrip
                    {
                        GripStyle = ToolStripGripStyle.Hidden,
                        Dock = DockStyle.Fill,
                        RenderMode = ToolStripRenderMode.System
                    };
                    toolStripUserData.Items.AddRange(new ToolStripItem[]{toolStripButtonUserCut, toolStripButtonUserCopy,
toolStripButtonUserPaste, toolStripSeparator4, toolStripButtonUserDelete, toolStripSeparatorTranslationTable, 
toolStripDropDownButtonTextBuffer, toolStripSeparatorTextBuffer, toolStripButtonShowTranslationTable});

                    SharedResources.TranslateControls(toolStripUserData.Items);

                    // Must run after the items exist, because it hides or disables the translation
                    // and text-buffer items depending on the custom languages option.
                    CheckShowTranslationTableOptions();

                    panelUserData = new Panel() { AutoSize = true };
                    panelUserData.Controls.Add(toolStripUserData);
                    #endregion
                }
                dialogControl.CellControl = panelUserData;
                dialogControl.UseDefaultCellPresentation = true;
            }

            if (dialogControl != null && dialogControl.Ident == "UserData.Grid")
            {
                // PreferredHeight -1 is passed to the cell for the grid row, together with the
                // default cell presentation.
                dialogControl.PreferredHeight = -1;
                dialogControl.CellControl = gridViews.dataGridViewUserData;
                // Only set when no minimum size exists yet: a 400×300 grid gets a minimum of
                // 380×280, so it can shrink by 20 pixels per side but not further.
                if (dialogControl.CellControl.MinimumSize.IsEmpty) dialogControl.CellControl.MinimumSize = Size.Subtract(dialogControl.CellControl.Size, new Size(20, 20));
                dialogControl.UseDefaultCellPresentation = true;
            }
        }

        /// <summary>
        /// CopyGridRows takes two flags; copy passes (true, false), cut (true, true) and delete
        /// (false, true), so the first flag is set for copy and cut and the second for cut and
        /// delete.
        /// </summary>
        private void toolStripButtonUserCopy_Click(System.Object sender, System.EventArgs e)
        {
            GalriVia.FTComponent.ComponentAttribute.CopyGridRows(gridViews.dataGridViewUserData, true, false);
            // Refreshes the button states, since the clipboard content and the row selection may
            // both have changed.
            CheckClipBoard();
        }

        private void toolStripButtonUserCut_Click(System.Object sender, System.EventArgs e)
        {
            GalriVia.FTComponent.ComponentAttribute.CopyGridRows(gridViews.dataGridViewUserData, true, true);
            CheckClipBoard();
        }

        private void toolStripButtonUserDelete_Click(System.Object sender, System.EventArgs e)
        {
            GalriVia.FTComponent.ComponentAttribute.CopyGridRows(gridViews.dataGridViewUserData, false, true);
            CheckClipBoard();
        }

        /// <summary>
        /// Pastes rows into the user-data grid, then post-processes every row: names starting with
        /// "~" are translated through SharedResources.TranslateText with the ident from _f2efb_,
        /// locked against editing and shaded in ControlLight, and every cell is passed through
        /// translate_cell.
        /// </summary>
        private void toolStripButtonUserPaste_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The null-conditional call leaves translationIdent null when no circuit is set.
                string translationIdent = _circuit?._f2efb_(_project);
                // One style object is shared by all locked name cells in this paste.
                DataGridViewCellStyle cellstyle = new DataGridViewCellStyle();
                cellstyle.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
                FTComponent.ComponentAttribute.PasteGridRows(gridViews.dataGridViewUserData);
                // The inner try lets CheckClipBoard still run when processing a row fails after
                // the paste itself succeeded.
                try
                {
                    foreach (DataGridViewRow row in gridViews.dataGridViewUserData.Rows)
                    {
                        // Only string names are checked for the "~" prefix; other values skip
                        // straight to per-cell translation.
                        if (row.Cells[0].Value is string)
                        {
                            string name = row.Cells[0].Value.ToString();
                            if (name.StartsWith("~"))
                            {
                                row.Cells[0].Value = SharedResources.TranslateText(name, translationIdent, false);
                                row.Cells[0].ReadOnly = true;
                                row.Cells[0].Style = cellstyle;
                            }
                        }
                        foreach (DataGridViewCell cell in row.Cells)
                        {
                            translate_cell(cell);
                        }
                    }
                }catch
                {

                }
                CheckClipBoard();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Handles a text-buffer menu entry; it only acts while a cell is in edit mode, writing the
        /// chosen text into the editor.
        /// </summary>
        void toolStripMenuItemTextBuffer_Click(object sender, EventArgs e)
         {
            if (gridViews.dataGridViewUserData.EditingControl != null)
                try
                {
                    ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
                    gridViews.dataGridViewUserData.EditingControl.Text = menuItem.Text;

                    // The menu item's Tag holds the whole list it was built from in CellBeginEdit,
                    // so the buffer that the text came from is passed back together with the text.
                    SharedResources.PutStringInTextBuffers((List<string>)menuItem.Tag, menuItem.Text);
                }
                catch { }
        }

        /// <summary>
        /// Opens a modal search list for picking a translation, with the dialog locked for the
        /// whole time; it unlocks afterwards even when an exception was swallowed.
        /// </summary>
        private void toolStripButtonShowTranslationTable_Click(object sender, EventArgs e)
        {
            _lockDialog?.Invoke(true);
            try
            {
                string translationIdent = _circuit._f2efb_(_project);
                // A language table is preferred; the translation id list is only used when no
                // table is returned.
                SharedResources.LanguageTable tbi = SharedResources.GetTranslationTable(_circuit, _project);
                if (tbi is not null)
                {
                    FTSearchListCtrl.SearchList ctrl = new FTSearchListCtrl.SearchList(tbi, translationIdent, _context?.ProductDatabase);
                    // The chosen string is only written when the dialog returns OK with non-empty
                    // text and a cell is still in edit mode.
                    if (ctrl.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(ctrl.str))
                        if (gridViews.dataGridViewUserData.EditingControl is not null)
                            try
                            {
                                gridViews.dataGridViewUserData.EditingControl.Text = ctrl.str;
                            }
                            catch
                            {
                            }
                }
                else
                {
                    SharedResources.TranslationIdList ani = SharedResources.GetTranslationIdList(_circuit, _project);
                    if (ani is not null)
                    {
                        FTSearchListCtrl.SearchList ctrl = new FTSearchListCtrl.SearchList(ani, _context?.ProductDatabase, (string)null);
                        if (ctrl.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(ctrl.str))
                            if (gridViews.dataGridViewUserData.EditingControl is not null)
                                try
                                {
                                    gridViews.dataGridViewUserData.EditingControl.Text = ctrl.str;
                                }
                                catch
                                {
                                }
                        // Only the id list path can report changes; a modified list marks the
                        // context as changed through SetChangedFlag.
                        if (ctrl.modified) _context?.SetChangedFlag?.Invoke();
                    }
                }
            }
            catch (Exception)
            {

            }
            _lockDialog?.Invoke(false);
        }

        /// <summary>
        /// Prepares a cell for editing: it restores the untranslated text from the cell's Tag,
        /// enables the translation button as the grid views allow, and rebuilds the text-buffer
        /// menu for the edited column.
        /// </summary>
        private void dataGridViewUserData_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                DataGridView gridView = gridViews.dataGridViewUserData;
                if (gridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag != null && gridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag is string)
                {
                    // Tag holds the untranslated value saved by translate_cell, so the user edits
                    // the original text and not its translation.
                    gridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = (string)gridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag;
                }

                toolStripButtonShowTranslationTable.Enabled = gridViews.ShowLookupTableButton;

                toolStripDropDownButtonTextBuffer.DropDownItems.Clear();
                // Columns other than 1 and 3 offer the default attribute value list.
                List<string> bufferedValues = SharedResources.TextBufferAttribValueDefault;
                // Column 1 looks up buffered values by the lower-cased attribute name in column 0;
                // for a row named "Pressure" the key is "pressure". A missing name or key leaves
                // no entries.
                if (e.ColumnIndex == 1)                                              //Value
                {
                    bufferedValues = null;
                    if (gridView.Rows[e.RowIndex].Cells[0].Value is not null)
                        SharedResources.TextBufferAttribValue.TryGetValue(
                            gridView.Rows[e.RowIndex].Cells[0].Value.ToString().ToLower(), out bufferedValues);
                }
                else if (e.ColumnIndex == 3)                                         //Comment
                {
                    bufferedValues = null;
                    if (gridView.Rows[e.RowIndex].Cells[0].Value is not null)
                        SharedResources.TextBufferAttribComment.TryGetValue(
                            gridView.Rows[e.RowIndex].Cells[0].Value.ToString().ToLower(), out bufferedValues);
                }
                if (bufferedValues is not null)
                    foreach (string buffer in bufferedValues)
                    {
                        ToolStripMenuItem toolStripMenuItemTextBuffer = new();
                        toolStripMenuItemTextBuffer.Text = buffer;
                        // Each item keeps a reference to the list it came from, which
                        // toolStripMenuItemTextBuffer_Click hands back to PutStringInTextBuffers.
                        toolStripMenuItemTextBuffer.Tag = bufferedValues;
                        toolStripMenuItemTextBuffer.Click += toolStripMenuItemTextBuffer_Click;

                        toolStripDropDownButtonTextBuffer.DropDownItems.Add(toolStripMenuItemTextBuffer);
                    }
                // The drop-down is enabled only when at least one entry was added.
                toolStripDropDownButtonTextBuffer.Enabled = toolStripDropDownButtonTextBuffer.DropDownItems.Count > 0;
            }
            catch
            { }
            // Grid-level clipboard copy is turned off while a cell is edited; CellEndEdit turns it
            // back on.
            gridViews.dataGridViewUserData.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
        }

        /// <summary>
        /// Wired to both content click and content double-click; it only reacts to column 2 and
        /// reads the row's attribute from row.Tag.
        /// </summary>
        private void dataGridViewUserData_CellContentButtonClick(System.Object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            try
            {
                int userDataValueColumnNumber = 2;
                if (e.RowIndex >= 0 && e.ColumnIndex == userDataValueColumnNumber)
                {
                    DataGridViewRow row = ((DataGridView)sender).Rows[e.RowIndex];
                    DataGridViewCell cell = row.Cells[userDataValueColumnNumber];
                    FTComponent.ComponentAttribute attr = (FTComponent.ComponentAttribute)row.Tag;
                    try
                    {
                        if (false) // this model has no default-availability attribute
                        {
                            cell.Value = !(cell.Value != null && (bool)cell.Value);
                            _updateQuickAccessControls?.Invoke();
                        }
                        // For the description attribute row the cell is toggled as a bool: null or
                        // false becomes true, true becomes false, and the quick access controls
                        // are refreshed.
                        if (attr != null && attr.name == FTConst.DescriptionAttribName)
                        {
                            cell.Value = !(cell.Value != null && (bool)cell.Value);
                            _updateQuickAccessControls?.Invoke();
                        }
                    }catch
                    {

                    }
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Returns early while translate_cell is running, so edits it causes itself are not
        /// processed twice.
        /// </summary>
        private void dataGridViewUserData_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (gridViews!=null && gridViews.IsTranslatingCell) return;
            // nach Editierungsvorgang Zelle wieder übersetzen
            try
            {
                // Header clicks give negative indexes and are skipped; otherwise the edited cell
                // is translated again for display.
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                    translate_cell(gridViews.dataGridViewUserData.Rows[e.RowIndex].Cells[e.ColumnIndex]);
                // Both buttons only apply during an edit, so they are disabled as soon as it ends.
                toolStripButtonShowTranslationTable.Enabled = false;
                toolStripDropDownButtonTextBuffer.Enabled = false;
            }
            catch
            {

            }
            // Restores the clipboard copy mode that CellBeginEdit disabled, copying with header
            // text.
            gridViews.dataGridViewUserData.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithAutoHeaderText;
        }

        /// <summary>
        /// Carries value edits in column 1 into the component: the attribute key comes from column
        /// 0's Tag, because column 0's displayed text may be translated.
        /// </summary>
        private void dataGridViewUserData_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skipped while translate_cell writes translated text, so a displayed translation
            // never reaches PartNumber or Description.
            if (gridViews!=null && gridViews.IsTranslatingCell) return;
            try
            {
                DataGridView dataGridViewObj = sender as DataGridView;
                if (dataGridViewObj == null) return;
                if (e.RowIndex >= 0 && e.ColumnIndex == 1 && dataGridViewObj.Rows[e.RowIndex].Cells[0].Tag is string)
                {
                    string key = ((string)dataGridViewObj.Rows[e.RowIndex].Cells[0].Tag);
                    string str = (string)dataGridViewObj.Rows[e.RowIndex].Cells[1].Value;
                    // The new raw value becomes the cell's Tag, so translate_cell and the next
                    // CellBeginEdit treat it as the untranslated original.
                    dataGridViewObj.Rows[e.RowIndex].Cells[1].Tag = str;
                    if (key == FTConst.PartNumberAttribName)
                    {
                        PartNumber = str;
                    }
                    else if (key == FTConst.DescriptionAttribName)
                    {
                        Description = str;
                    }
                    // (a minimum-availability attribute, kept in the component's class option, does not exist in this model)
                    _updateQuickAccessControls?.Invoke();
                }
            }
            catch
            { }
            // Runs even when the change was ignored or failed, so the button states stay current.
            CheckClipBoard();
        }

        private void dataGridViewUserData_SelectionChanged(object sender, EventArgs e)
        {
            CheckClipBoard();
        }

        private void dataGridViewUserData_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Set once the grid handlers are attached; it stops repeated calls from subscribing the
        /// same handlers twice.
        /// </summary>
        bool IsDataGridViewConnected;
        private void ConnectEventsToUI()
        {
            if (IsDataGridViewConnected) return;

            gridViews.dataGridViewUserData.SelectionChanged += new EventHandler(dataGridViewUserData_SelectionChanged);
            gridViews.dataGridViewUserData.CellBeginEdit += new DataGridViewCellCancelEventHandler(dataGridViewUserData_CellBeginEdit);
            gridViews.dataGridViewUserData.CellEndEdit += new DataGridViewCellEventHandler(dataGridViewUserData_CellEndEdit);
            gridViews.dataGridViewUserData.CellValueChanged += new DataGridViewCellEventHandler(dataGridViewUserData_CellValueChanged);
            gridViews.dataGridViewUserData.KeyPress += new KeyPressEventHandler(dataGridViewUserData_KeyPress);
            gridViews.dataGridViewUserData.CellContentClick += dataGridViewUserData_CellContentButtonClick;
            gridViews.dataGridViewUserData.CellContentDoubleClick += dataGridViewUserData_CellContentButtonClick;

            IsDataGridViewConnected = true;
        }

        /// <summary>
        /// Without the custom languages option, the translation button, the text-buffer drop-down
        /// and both separators are hidden; with it, the translation button stays visible but
        /// disabled until an edit begins.
        /// </summary>
        private void CheckShowTranslationTableOptions()
        {
            try
            {
                if (!SharedResources.IsOptionSet(SharedResources.OptionFlags.CustomLanguages))
                {
                    toolStripButtonShowTranslationTable.Visible = false;
                    toolStripDropDownButtonTextBuffer.Visible = false;
                    toolStripSeparatorTranslationTable.Visible = false;
                    toolStripSeparatorTextBuffer.Visible = false;
                }
                else toolStripButtonShowTranslationTable.Enabled = false;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Paste follows the clipboard flag passed in, while copy, cut and delete all share
        /// gridViews.ToolStripButtonStateEnabled.
        /// </summary>
        protected override void UpdateToolStripButtonStates(bool clipBoardContainsPastableData)
        {
            toolStripButtonUserPaste.Enabled = clipBoardContainsPastableData;
            toolStripButtonUserCopy.Enabled = toolStripButtonUserCut.Enabled = toolStripButtonUserDelete.Enabled = gridViews.ToolStripButtonStateEnabled;
        }

        /// <summary>
        /// Replaces a cell's shown value with its translation when the grid's Tag holds a language
        /// table whose map contains the value. The untranslated text is kept in the cell's Tag.
        /// IsTranslatingCell is raised for the whole run so CellValueChanged and CellEndEdit ignore
        /// the writes made here.
        /// </summary>
        private void translate_cell(DataGridViewCell cell)
        {
            if (gridViews != null)
                gridViews.IsTranslatingCell = true;
            try
            {
                DataGridViewRow row = cell.OwningRow;
                DataGridView gridView = gridViews.dataGridViewUserData;
                bool translated = false;
                // the new value of the cell is either translated or unchanged
                // link to the original value in cell's Tag, in order to avoid overwrite with translated value
                if (cell.Tag == null)
                {
                    // A cell seen for the first time stores its current value as the original, so
                    // later calls and CellBeginEdit can get it back.
                    cell.Tag = cell.Value;
                }
                if (cell.Tag != null && cell.Tag is string && gridView.Tag != null && gridView.Tag is SharedResources.LanguageTable)
                {
                    SharedResources.LanguageTable textBufferInfos = (SharedResources.LanguageTable)gridView.Tag;
                    if (textBufferInfos != null)
                    {
                        string originalValue = (string)cell.Value;
                        // Lookup uses the shown value: with a map entry from "A" to "B", a cell
                        // showing "A" gets Tag "A" and shows "B".
                        if (textBufferInfos.map.ContainsKey(originalValue))
                        {
                            translated = true;
                            cell.Tag = originalValue;
                            cell.Value = textBufferInfos.map[originalValue];
                        }
                    }
                }
                // if translated, use the info colour as background, otherwise the original one
                if (translated)
                {
                    // Translated cells are shaded with the Info colour; for description and part
                    // number rows, the untranslated text from Tag is written back to the
                    // component.
                    cell.Style.BackColor = Color.FromKnownColor(KnownColor.Info);
                    if (row.Cells[0].Tag is string)
                    {
                        string cellName = (string)row.Cells[0].Tag;
                        if (cellName == FTConst.DescriptionAttribName) Description = (string)cell.Tag;
                        if (cellName == FTConst.PartNumberAttribName) PartNumber = (string)cell.Tag;
                    }
                }
                else
                {
                    // Untranslated cells get ControlLight when read-only, as for locked pasted
                    // names, and the grid's default background otherwise.
                    if (cell.ReadOnly)
                    {
                        cell.Style.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
                    }
                    else
                    {
                        cell.Style.BackColor = gridView.DefaultCellStyle.BackColor;
                    }
                }
            }
            catch (Exception)
            {

            }
            // Reset after the catch, so the guard flag is cleared even when translation throws.
            if (gridViews != null)
                gridViews.IsTranslatingCell = false;
        }
    }
}
