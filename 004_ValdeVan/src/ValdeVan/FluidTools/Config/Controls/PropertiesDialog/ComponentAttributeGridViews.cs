/*
 * Builds and fills two WinForms grids for a component's properties dialog: DKIAttributes, a
 * catalogue grid filled from the component's DKI attributes, and CADAttributes, a user grid filled
 * from its user attributes. The constructor creates the columns and then calls SetupAttributes,
 * which fills both grids from m_Component. SetupAttributes(FTComponent) and the Update methods
 * refill the grids after another component's attributes have been copied in. SetDKIAnnotation and
 * SetUserAnnotation pass a grid to the circuit's Apply methods and then rebuild it. For battery or
 * terminal-strip components the display checkbox column is removed and rows are built without a
 * checkbox cell, so cell indexes past the value column depend on the component type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalriVia;
using FTProject = GalriVia.FTProject;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog
{
    public class ComponentAttributeGridViews : IDisposable
    {
        /// <summary>
        /// Component whose attributes are shown; SetupAttributes(FTComponent) replaces it only when
        /// there is none yet or the new one has the same ID.
        /// </summary>
        protected FTComponent m_Component;
        /// <summary>
        /// Used for symbol lookups, the DKI language and the translation table; may be null, and
        /// each use either goes through ?. or is checked for null first.
        /// </summary>
        protected FTCircuit m_Circuit;
        protected FTProject m_Project;

        /// <summary>
        /// True for a component whose type prints as "Battery" or whose type is TerminalStrip; such
        /// components get no display checkbox column or cell in either grid. Without a component it
        /// is false.
        /// </summary>
        protected bool isBatterie {
            get
            {
                if (m_Component == null)
                    return false;
                if (m_Component.Type.ToString() == "Battery") // this model has no battery object type
                    return true;
                if (m_Component.Type == FTObject.ObjectType.TerminalStrip)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// User grid with the columns name, value, display checkbox and comment. Its Tag holds the
        /// language table or null, and the row builders read it.
        /// </summary>
        public DataGridView CADAttributes { get; private set; }
        /// <summary>
        /// Catalogue grid with read-only name and value columns and a display checkbox. Each row's
        /// Tag is the ComponentAttribute the row was built from.
        /// </summary>
        public DataGridView DKIAttributes { get; private set; }
        /// <summary>The grid of the user attributes (CADAttributes).</summary>
        public DataGridView dataGridViewUserAttributes => CADAttributes;
        public DataGridView dataGridViewUserData => CADAttributes;
        /// <summary>The grid of the catalogue attributes (DKIAttributes).</summary>
        public DataGridView AttributeGrid => DKIAttributes;
        /// <summary>Set by the user attributes page while it writes a translated text into a cell.</summary>
        public bool IsTranslatingCell { get; set; }
        /// <summary>
        /// True while UpdateDescription, UpdatePartNumber and UpdateNumberOfWires rewrite cells.
        /// Each of them swallows exceptions before resetting it, so it returns to false even when a
        /// write throws.
        /// </summary>
        public bool RebuildingAttributes { get; set; }

        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Works out to true when the catalogue grid exists and has at least one selected row.
        /// </summary>
        public bool CanAddAttribute
        {
            get
            {
                if (DKIAttributes == null)
                {
                    return false;
                }
                return DKIAttributes.SelectedRows.Count > 0 && (DKIAttributes.SelectedRows.Count > 0 ||
                            !DKIAttributes.SelectedRows[0].IsNewRow);
            }
        }

        /// <summary>
        /// True when more than one user row is selected, or when the single selected row is not the
        /// grid's new-row placeholder; the user grid keeps the default setting that allows adding
        /// rows.
        /// </summary>
        public bool CanDeleteAttribute
        {
            get
            {
                return CADAttributes.SelectedRows.Count > 0 && (CADAttributes.SelectedRows.Count > 1 ||
                            !CADAttributes.SelectedRows[0].IsNewRow);
            }
        }

        /// <summary>
        /// Needs exactly one selected catalogue row whose Tag is a ComponentAttribute;
        /// IsEditableAttribute then admits only the part-number id.
        /// </summary>
        public bool CanEdit
        {
            get
            {
                if (DKIAttributes == null)
                {
                    return false;
                }

                if (DKIAttributes.SelectedRows.Count == 1)
                {
                    FTComponent.ComponentAttribute att =
                        DKIAttributes.SelectedRows[0].Tag as FTComponent.ComponentAttribute;
                    if (att != null)
                    {
                        return IsEditableAttribute(att.id);
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Tag is non-null only when SetupUserAttributes has attached a language table.
        /// </summary>
        public bool CanGridsScroll
        {
            get { return CADAttributes != null && CADAttributes.Tag != null; }
        }

        /// <summary>
        /// The grids must exist before they are filled, because the Setup methods index their
        /// columns and rows.
        /// </summary>
        public ComponentAttributeGridViews(FTComponent component, FTCircuit circuit, FTProject project)
        {
            m_Component = component;
            m_Circuit = circuit;
            m_Project = project;

            InitializeGrids();
            SetupAttributes();
        }

        /// <summary>
        /// Each grid is created only once. The "~" header texts go through
        /// SharedResources.TransProg after the columns have been added.
        /// </summary>
        protected void InitializeGrids()
        {
            if (CADAttributes == null)
            {
                CADAttributes = new DataGridView();
                CADAttributes.AllowUserToResizeRows = false;
                CADAttributes.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                CADAttributes.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                CADAttributes.BackgroundColor = System.Drawing.SystemColors.Window;
                CADAttributes.BorderStyle = BorderStyle.None;
                CADAttributes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                CADAttributes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

                CADAttributes.Columns.AddRange(new DataGridViewColumn[] {
                    new DataGridViewTextBoxColumn() {
                    HeaderText = "~ColumnHeaderAttribute",
                    Name = "UserAttribute",
                    Width = 148},
                    new DataGridViewTextBoxColumn() {
                    HeaderText = "~ColumnHeaderValue",
                    Name = "UserValue",
                    Width = 136},
                    new DataGridViewCheckBoxColumn() {
                    HeaderText = "~DoDisplay",
                    Name = "DisplayUserItem",
                    Resizable = DataGridViewTriState.True,
                    SortMode = DataGridViewColumnSortMode.Automatic,
                    Width = 87},
                    new DataGridViewTextBoxColumn() {
                    HeaderText = "~ColumnHeaderComment",
                    Name = "UserComment",
                    Width = 153
                }
                });
                SharedResources.TransProg(CADAttributes.Columns);
            }
            if (DKIAttributes == null)
            {
                DKIAttributes = new DataGridView();
                // Without user-added rows the catalogue grid has no new-row placeholder, so every
                // row carries a ComponentAttribute Tag.
                DKIAttributes.AllowUserToAddRows = false;
                DKIAttributes.AllowUserToResizeRows = false;
                DKIAttributes.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                DKIAttributes.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                DKIAttributes.BackgroundColor = System.Drawing.SystemColors.Window;
                DKIAttributes.BorderStyle = BorderStyle.None;
                DKIAttributes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                // The name and value columns are read-only, so in this grid only the checkbox
                // column takes edits.
                DKIAttributes.EditMode = DataGridViewEditMode.EditOnEnter;
                DKIAttributes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

                DKIAttributes.Columns.AddRange(new DataGridViewColumn[] {
                    new DataGridViewTextBoxColumn() {
                    DefaultCellStyle = new DataGridViewCellStyle() {
                    BackColor = System.Drawing.SystemColors.ControlLight,
                    ForeColor = System.Drawing.SystemColors.WindowText,
                    SelectionBackColor = System.Drawing.SystemColors.Highlight,
                    SelectionForeColor = System.Drawing.SystemColors.HighlightText},
                    HeaderText = "~ColumnHeaderAttribute",
                    ReadOnly = true,
                    Width = 148},
                    new DataGridViewTextBoxColumn() {
                    DefaultCellStyle = new DataGridViewCellStyle() {
                    BackColor = System.Drawing.SystemColors.ControlLight,
                    ForeColor = System.Drawing.SystemColors.WindowText,
                    SelectionBackColor = System.Drawing.SystemColors.Highlight,
                    SelectionForeColor = System.Drawing.SystemColors.HighlightText},
                    HeaderText = "~ColumnHeaderValue",
                    ReadOnly = true,
                    Width = 136},
                    new DataGridViewCheckBoxColumn() {
                    HeaderText = "~DoDisplay",
                    Width = 68}
                });

                SharedResources.TransProg(DKIAttributes.Columns);
            }
        }
        /// <summary>
        /// Clears and rebuilds the catalogue rows from DKI, one row per attribute. When
        /// restore_boxes is set, checkbox states are saved by attribute name before the clear and
        /// put back on rows with the same name. Otherwise each checkbox is worked out from the
        /// attribute's symbol. A row that throws is skipped, and a null DKI throws in the foreach
        /// after the clear, which leaves the grid empty.
        /// </summary>
        private void SetupDKIAttributes(FTComponent.DkiInfo DKI, bool restore_boxes)
        {
            try
            {
                if (isBatterie)
                {
                    // Index 2 is the display checkbox. The count check keeps a second call from
                    // removing another column.
                    if (DKIAttributes.ColumnCount > 2)
                    { 
                        DKIAttributes.Columns.RemoveAt(2);
                    }
                }


                Dictionary<string, bool> checkbox_states = new Dictionary<string, bool>();
                try
                {
                #region save state of displayed attributes in gridview
                    if (restore_boxes && DKIAttributes.Rows.Count > 0)
                    {
                        foreach (DataGridViewRow r in DKIAttributes.Rows)
                        {
                            // If a name appears twice, the first row's state is kept. A checkbox
                            // value that is not a bool makes the cast throw, and the empty catch
                            // then ends saving with the states gathered so far.
                            if (r.Cells[2] is DataGridViewCheckBoxCell && r.Cells[0].Value != null
                                && !checkbox_states.ContainsKey(r.Cells[0].Value.ToString()))
                            {
                                checkbox_states.Add(r.Cells[0].Value.ToString(), (bool)r.Cells[2].Value);
                            }
                        }
                    }
                #endregion
                }
                catch { }
                
                DKIAttributes.Rows.Clear();
                foreach (FTComponent.ComponentAttribute att in DKI)
                {
                    try
                    {
                        // Row height grows by one line per 100 characters of value. A
                        // 250-character value gives 250/100+1 = 3, so the row is three times as
                        // tall, while a value of exactly 100 characters keeps one line.
                        int maxrows = 1;

                        #region create grid view row
                        DataGridViewTextBoxCell cell1 = new DataGridViewTextBoxCell();
                        cell1.Value = att.name.ToString();
                        cell1.Tag = att.id;
                        cell1.ToolTipText = att.name;

                        DataGridViewTextBoxCell cell2 = new DataGridViewTextBoxCell();
                        string value = (att.value == null) ? "" : att.value;
                        cell2.Value = value;
                        cell2.ToolTipText = value;
                        if (value.Length > 100)
                            maxrows = Math.Max(maxrows, value.Length / 100 + 1);

                        DataGridViewCheckBoxCell cell3 = new DataGridViewCheckBoxCell();
                        if (restore_boxes && cell1.Value != null && checkbox_states.ContainsKey(cell1.Value.ToString()))
                        {
                            cell3.Value = checkbox_states[cell1.Value.ToString()];
                        }
                        else
                        {
                            // Checked only when the attribute has a symbol, the symbol is visible
                            // and the circuit finds a component with the symbol's ID; a null
                            // circuit gives false.
                            cell3.Value = (att.Symbol != null && att.Symbol.GraphProps.visible && m_Circuit?.FindComponent(att.Symbol.ID) != null);
                        }

                        DataGridViewRow row = new DataGridViewRow();
                        row.Tag = att;
                        row.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                        if (maxrows > 1)
                            row.Height *= maxrows;
                        row.Cells.Add(cell1);
                        row.Cells.Add(cell2);
                        // Battery rows get two cells, to match the two columns left after the
                        // checkbox column is removed.
                        if (!isBatterie)
                        {
                            row.Cells.Add(cell3);
                        }
                        #endregion
                        DKIAttributes.Rows.Add(row);
                    }
                    catch { }
                }
            }
            catch { }
        }

        /// <summary>
        /// Works in two modes. With setup_custom_db_attribs_only set, every attribute is skipped,
        /// so the call only refreshes the grid's Tag and leaves the rows alone. Otherwise it clears
        /// the user grid and adds one row per attribute, leaving out attributes flagged _f3972_. A
        /// row that fails is skipped.
        /// </summary>
        private void SetupUserAttributes(List<FTComponent.ComponentAttribute> attribs, bool setup_custom_db_attribs_only)
        {
            try
            {
                if (isBatterie)
                {
                    // The user grid has four columns, and index 2 is its display checkbox.
                    // Requiring more than three columns means the checkbox is removed only once.
                    if (CADAttributes.ColumnCount > 3)
                    {
                        CADAttributes.Columns.RemoveAt(2);
                    }
                }
                // Null when there is no circuit; the row builder passes it to the translation
                // calls.
                string dkiLanguage = m_Circuit?.GetDKILanguage(m_Project);

                // Clearing the Tag first means a table from an earlier call does not survive when
                // custom languages are off or there is no circuit.
                CADAttributes.Tag = null;
                if (SharedResources._f3369_(SharedResources._f3363_.CustomLanguages) && m_Circuit != null)
                {
                    SharedResources.LanguageTable lang = SharedResources.GetTranslationTable(this.m_Circuit, m_Project);
                    CADAttributes.Tag = lang;
                }

                if (!setup_custom_db_attribs_only)
                {
                    CADAttributes.Rows.Clear();
                }
                // A null list leaves the user grid empty when it was cleared above.
                if (attribs == null)
                    return;
                foreach (FTComponent.ComponentAttribute att in attribs)
                {
                    try
                    {
                        // Optimize performance by splitting up attributes into CAD attributes and custom DB attributes.
                        if (setup_custom_db_attribs_only) // this model keeps no custom-DB attributes
                        { 
                            continue;    
                        }
                        if (att._f3972_)
                        {
                            continue;
                        }
                        bool visible = att.Symbol != null && att.Symbol.GraphProps.visible && m_Circuit?.FindComponent(att.Symbol.ID) != null;

                        // A null value becomes an empty string, while a null comment is passed
                        // through unchanged.
                        DataGridViewRow row = CreateNewUserAttributeGridRow(att.name, (att.value == null) ? "" : att.value.ToString(), visible, att.comment, dkiLanguage);
                        row.Tag = att;
                        if (false) // custom-DB attributes: none in this model
                        {
                            row.Cells.RemoveAt(row.Cells.Count - 1);// Remove display checkbox on the left.
                            DKIAttributes.Rows.Add(row);// Add to right grid view that does support checkboxes and values display.
                        }
                        else
                        {
                            CADAttributes.Rows.Add(row);// Add to grid view that does not support values display.
                        }
                        
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Fills the catalogue grid, then runs the Tag-only pass and then the full rebuild of the
        /// user grid. Without a component it does nothing.
        /// </summary>
        public void SetupAttributes()
        {
            if (m_Component == null)
                return;
            SetupDKIAttributes(m_Component.DKI, false);
            SetupUserAttributes(m_Component.UserAttributes, true);
            SetupUserAttributes(m_Component.UserAttributes, false);
        }

        public void ReloadAttributes() => SetupAttributes();
        /// <summary>The catalogue page's names: its grid holds rows to select, one selected row is editable, and its values are written back.</summary>
        public bool ContainsSelectableAttributes => DKIAttributes != null && DKIAttributes.Rows.Count > 0;
        public bool CanEditSelectedAttribute => CanEdit;
        public void ApplyValuesTo(FTComponent c, FTCircuit circ, FTProject prj) => SetDKIAnnotation(c, circ, prj);
        /// <summary>The user-data page's names: its edits are written back, the translation-table button is offered with the user grid, and cut/copy/delete need a selected row.</summary>
        public void ApplyValuesToGridViews(FTComponent c, FTCircuit circ, FTProject prj) => SetUserAnnotation(c, circ, prj);
        /// <summary>
        /// True until Dispose has set the user grid to null.
        /// </summary>
        public bool ShowLookupTableButton => CADAttributes != null;
        public bool ToolStripButtonStateEnabled => CanDeleteAttribute;
        public void LoadAttributes(FTComponent newComponent) => SetupAttributes(newComponent);
        public bool GetUserCommentDisplayChecked() => GetUserCommentDisplayAttributeCheckBox();
        public void SetPartNumber(string partNumber, string dkiLanguage) => UpdatePartNumber(partNumber, dkiLanguage);

        /// <summary>
        /// A null component is ignored. Both Update calls rebuild the grids from m_Component,
        /// whichever component it ends up being.
        /// </summary>
        public void SetupAttributes(FTComponent newComponent)
        {
            if (newComponent == null)
                return;

            // With no current component, the one passed in is taken as is, and the Update methods
            // then compare it with itself and copy nothing.
            if (m_Component == null || newComponent.ID == m_Component.ID)
                m_Component = newComponent;
            // Swaps in the new component when its ID matches; otherwise copies its catalogue and
            // user attributes onto the current component.
            UpdateDKIAttributes(newComponent);
            UpdateUserAttributes(newComponent);
        }

        /// <summary>
        /// The circuit reads the catalogue grid as it stands. The grid is then rebuilt from
        /// m_Component, which first takes a clone of c's DKI when the IDs differ. Any exception,
        /// including one from a null circuit, is swallowed, and the grid is then left unchanged.
        /// </summary>
        public void SetDKIAnnotation(FTComponent c, FTCircuit circ, FTProject prj)
        {
            try
            {
                circ.ApplyAutoAttributes(c, DKIAttributes, -1, prj);
                UpdateDKIAttributes(c);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The order of steps matters. Catalogue rows whose attributes are not in the component's
        /// DKI are first copied into the user grid, and the _f3972_ attributes are added back as
        /// rows. Only then does the circuit read the user grid, after which the user grid is
        /// rebuilt. SetupUserAttributes leaves _f3972_ attributes out of the grid, so skipping the
        /// second step would hand the circuit a grid without them.
        /// </summary>
        public void SetUserAnnotation(FTComponent c, FTCircuit circ, FTProject prj)
        {
            try
            {
                MoveParamDisplayAttribsFromUserAttributesToBackTemp();
                AddAllParamDisplayAttribsToUserGrid();
                circ.ApplyUserAttributes(c, CADAttributes, -1, prj);
                UpdateUserAttributes(c);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Only the part-number attribute id counts as editable.
        /// </summary>
        private bool IsEditableAttribute(string id)
        {
            if (id == FTConst.PartNumberAttribName)
            {
                return true;
            }
            if (false) // this model has no placing-date attribute
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks for the first row whose name cell Tag equals the description attribute name,
        /// checking the user grid first and then the catalogue grid, and returns that row's
        /// checkbox value. A match whose checkbox is not a bool, no match at all, an exception or a
        /// battery component all give false. User rows are matched on the attribute name and
        /// catalogue rows on the attribute id, because those are what the builders put into the
        /// name cell Tag.
        /// </summary>
        public bool GetUserCommentDisplayAttributeCheckBox()
        {
            if (isBatterie) 
            {
                return false;
            }

            try
            {
                foreach (DataGridViewRow row in CADAttributes.Rows)
                {
                    if (row.Cells[0].Tag != null)
                    {
                        string tagValue = row.Cells[0].Tag as string;
                        if (tagValue != null && string.Equals(tagValue, FTConst.DescriptionAttribName))
                        {
                            object value = row.Cells[2].Value;
                            if (value is bool)
                            {
                                bool retVal = (bool)value;
                                return retVal;
                            }

                            return false;//Checkbox Invalid.
                        }
                    }
                }

                foreach (DataGridViewRow row in DKIAttributes.Rows)
                {
                    if (row.Cells[0].Tag != null)
                    {
                        string tagValue = row.Cells[0].Tag as string;
                        if (tagValue != null && string.Equals(tagValue, FTConst.DescriptionAttribName))
                        {
                            object value = row.Cells[2].Value;
                            if (value is bool)
                            {
                                bool retVal = (bool)value;
                                return retVal;
                            }

                            return false;//Checkbox Invalid.
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Every matching user row is updated, not only the first. The value cell Tag keeps the
        /// untranslated description, while its Value shows the language-table entry with an Info
        /// back colour. A null or empty description clears both. The catalogue grid is searched
        /// only when the user grid has no match, and a new row is appended only when neither grid
        /// has one.
        /// </summary>
        public void UpdateDescription(string description, bool checkBox, string dkiLanguage)
        {
            RebuildingAttributes = true;
            try
            {
                bool foundPlaceholderForProjectComment = false;

                foreach (DataGridViewRow row in CADAttributes.Rows)
                {
                    if (row.Cells[0].Tag != null)
                    {
                        string tagValue = row.Cells[0].Tag as string;
                        if (tagValue != null && string.Equals(tagValue, FTConst.DescriptionAttribName))//For containers and placeholder: Normal Comment
                        {
                            DataGridViewCell commentNameCEll = row.Cells[1];
                            if (string.IsNullOrEmpty(description))
                            {
                                commentNameCEll.Value = string.Empty;
                                commentNameCEll.Tag = string.Empty;

                            }
                            else
                            {
                                commentNameCEll.Tag = description;
                                SharedResources.LanguageTable langChanger = CADAttributes.Tag as SharedResources.LanguageTable;
                                if (langChanger != null && langChanger.map.ContainsKey(description))
                                {
                                    description = langChanger.map[description];
                                    commentNameCEll.Style.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Info);
                                }
                                commentNameCEll.Value = description;
                            }

                            // In battery rows index 2 is the comment cell, so writing the bool
                            // there would overwrite the comment.
                            if (!this.isBatterie)
                            {
                                row.Cells[2].Value = (bool)checkBox;
                                row.Cells[2].Tag = (bool)checkBox;
                            }
                            foundPlaceholderForProjectComment = true;
                        }
                    }
                }

                if (!foundPlaceholderForProjectComment)
                {
                    foreach (DataGridViewRow row in DKIAttributes.Rows)
                    {
                        if (row.Cells[0].Tag != null)
                        {
                            string tagValue = row.Cells[0].Tag as string;
                            if (tagValue != null && string.Equals(tagValue, FTConst.DescriptionAttribName))//For placeholder: Comment in Title Box will disappear if in Language translation.
                            {
                                DataGridViewCell commentNameCEll = row.Cells[1];
                                // Catalogue rows are written as given, without going through the
                                // language table.
                                commentNameCEll.Value = description ?? string.Empty;
                                commentNameCEll.Tag = description ?? string.Empty;

                                if (!this.isBatterie)
                                {
                                    row.Cells[2].Value = (bool)checkBox;
                                    row.Cells[2].Tag = (bool)checkBox;
                                }
                                foundPlaceholderForProjectComment = true;
                            }
                        }
                    }
                }

                if (!foundPlaceholderForProjectComment)
                {
                    // The appended row has no ComponentAttribute in its Tag; its name cell Tag
                    // holds the description attribute name.
                    DataGridViewRow commentRow = CreateNewUserAttributeGridRow(FTConst.DescriptionAttribName, description ?? string.Empty, checkBox, string.Empty, dkiLanguage);
                    CADAttributes.Rows.Add(commentRow);
                }

            }
            catch (Exception) { }
            RebuildingAttributes = false;
        }

        /// <summary>
        /// Searches the grids in the same order as UpdateDescription, but without translation and
        /// without touching checkboxes. A newly appended part-number row starts with its display
        /// checkbox cleared.
        /// </summary>
        public void UpdatePartNumber(string partNumber, string dkiLanguage)
        {
            RebuildingAttributes = true;
            try
            {
                bool foundPlaceholderForProjectComment = false;

                foreach (DataGridViewRow row in CADAttributes.Rows)
                {
                    if (row.Cells[0].Tag != null)
                    {
                        string tagValue = row.Cells[0].Tag as string;
                        if (tagValue != null && string.Equals(tagValue, FTConst.PartNumberAttribName))
                        {
                            DataGridViewCell partNumberCell = row.Cells[1];
                            partNumberCell.Value = partNumber ?? string.Empty;
                            partNumberCell.Tag = partNumber ?? string.Empty;

                            foundPlaceholderForProjectComment = true;
                        }
                    }
                }

                if (!foundPlaceholderForProjectComment)
                {
                    foreach (DataGridViewRow row in DKIAttributes.Rows)
                    {
                        if (row.Cells[0].Tag != null)
                        {
                            string tagValue = row.Cells[0].Tag as string;
                            if (tagValue != null && string.Equals(tagValue, FTConst.PartNumberAttribName))
                            {
                                DataGridViewCell partNumberCEll = row.Cells[1];
                                partNumberCEll.Value = partNumber ?? string.Empty;
                                partNumberCEll.Tag = partNumber ?? string.Empty;

                                foundPlaceholderForProjectComment = true;
                            }
                        }
                    }
                }

                if (!foundPlaceholderForProjectComment)
                {
                    DataGridViewRow commentRow = CreateNewUserAttributeGridRow(FTConst.PartNumberAttribName, partNumber ?? string.Empty, false, string.Empty, dkiLanguage);
                    CADAttributes.Rows.Add(commentRow);
                }

            }
            catch (Exception) { }
            RebuildingAttributes = false;
        }

        /// <summary>
        /// Only rows already in the user grid are updated; nothing is added when no row matches.
        /// </summary>
        public void UpdateNumberOfWires(string numberOfWires)
        {
            RebuildingAttributes = true;
            try
            {
                foreach (DataGridViewRow row in CADAttributes.Rows)
                {
                    if (row.Cells[0].Tag != null)
                    {
                        string tagValue = row.Cells[0].Tag as string;
                        if (tagValue != null && string.Equals(tagValue, FTConst.LabelNumberOfWires))
                        {
                            DataGridViewCell numberOfWiresCell = row.Cells[1];
                            numberOfWiresCell.Value = numberOfWires ?? string.Empty;
                            numberOfWiresCell.Tag = numberOfWires ?? string.Empty;
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            RebuildingAttributes = false;
        }

        /// <summary>
        /// m_Component must be set, since its ID is read first. After the copy the catalogue grid
        /// is rebuilt and the user grid's Tag is refreshed, but its rows are left as they are.
        /// </summary>
        private void UpdateDKIAttributes(FTComponent c)
        {
            if (c.ID != m_Component.ID)
            {// Update dki of current component with dki of component defined as archetype.
                if (c.DKI != null) {
                    m_Component.DKI = c.DKI.Clone(false);// False as we ignore the events.
                } else {
                    m_Component.DKI = null;
                }
            }
            SetupDKIAttributes(m_Component.DKI, false);
            SetupUserAttributes(m_Component.UserAttributes, true);
        }

        /// <summary>
        /// When the IDs differ, the current component gets a new list holding a Clone(false) of
        /// each attribute in c's list, or null if c has none. The full user-grid rebuild then
        /// follows, and a null list leaves the grid empty.
        /// </summary>
        private void UpdateUserAttributes(FTComponent c)
        {
            if (c.ID != m_Component.ID)
            {
                if (c.UserAttributes != null)
                {
                    // Update attributes of current component with attributes (user attribs) of component defined as archetype.
                    m_Component.UserAttributes = new List<FTComponent.ComponentAttribute>(c.UserAttributes.Count);
                    foreach (FTComponent.ComponentAttribute att in c.UserAttributes)
                    {
                        m_Component.UserAttributes.Add(att.Clone(false));
                    }
                }
                else
                {
                    m_Component.UserAttributes = null;
                }
            }
            SetupUserAttributes(m_Component.UserAttributes, false);
        }

        /// <summary>
        /// Builds one user-grid row and returns null if anything throws; callers pass that null to
        /// Rows.Add, which throws inside their own catch blocks. A null name fails at StartsWith
        /// and so returns null.
        /// </summary>
        private DataGridViewRow CreateNewUserAttributeGridRow(string name, string value, bool checkBox, string comment, string dkiLanguage)
        {
            try
            {
                bool isGlobalized = false;
                int maxrows = 1;

                #region Create column for user attributes that are part of DB data. E.g.: comment, part number or symbol name.
                DataGridViewCellStyle greyStyle = new DataGridViewCellStyle();
                greyStyle.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlLight);
                SharedResources.LanguageTable lang = this.CADAttributes.Tag as SharedResources.LanguageTable;

                DataGridViewTextBoxCell NameCell = new DataGridViewTextBoxCell();
                string nameStr = name;
                SharedResources.TranslateText(nameStr, dkiLanguage);

                // A name starting with "~" is resolved by TransValue, shown on a grey background
                // and made read-only further down.
                if (nameStr.StartsWith("~"))//External DB text and tolerance for older syntax.
                {
                    nameStr = SharedResources.TransValue(nameStr, dkiLanguage, false);
                    NameCell.Style = greyStyle;
                    isGlobalized = true;
                }

                // The Tag keeps the name as passed in, which is what the Update methods and
                // GetUserCommentDisplayAttributeCheckBox compare against.
                NameCell.Tag = name;

                // A language-table entry replaces the shown text and turns the cell's back colour
                // to Info.
                if (lang != null && lang.map.ContainsKey(nameStr))
                {
                    nameStr = lang.map[nameStr];
                    NameCell.Style.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Info);
                }
                NameCell.Value = nameStr;
                #endregion

                #region Create column for corresponding values in the first column.
                DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                string valueStr = value;
                SharedResources.TranslateText(valueStr, dkiLanguage);
                // The Tag keeps the value from before the table lookup, and Value shows the
                // translated text.
                cell.Tag = valueStr;

                if (lang != null && lang.map.ContainsKey(valueStr))
                {
                    valueStr = lang.map[valueStr];
                    cell.Style.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Info);
                }
                cell.Value = valueStr;

                // Values add a line per 80 characters and comments one per 50 characters, and the
                // larger count wins. A 170-character value gives 170/80+1 = 3, and a 120-character
                // comment also gives 120/50+1 = 3, so the row is three lines tall.
                if (valueStr != null && valueStr.Length > 80)
                    maxrows = Math.Max(maxrows, valueStr.Length / 80 + 1);
                #endregion

                #region Create column for display attribute checkbox.
                DataGridViewCheckBoxCell cell3 = new DataGridViewCheckBoxCell();
                cell3.Value = (bool)checkBox;
                #endregion

                #region Create column for comment next to the above values.
                DataGridViewTextBoxCell cell4 = new DataGridViewTextBoxCell();
                cell4.Value = comment;
                SharedResources.TranslateText(comment, dkiLanguage);

                if (comment != null && comment.Length > 50)
                    maxrows = Math.Max(maxrows, comment.Length / 50 + 1);
                #endregion

                #region Add columns to row.
                DataGridViewRow row = new DataGridViewRow();
                row.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                if (maxrows > 1)
                    row.Height *= maxrows;
                row.Cells.Add(NameCell);
                row.Cells.Add(cell);
                // Battery rows have three cells, name, value and comment, to match the three
                // columns left after the checkbox column is removed.
                if (!this.isBatterie)
                {
                    row.Cells.Add(cell3);
                }
                row.Cells.Add(cell4);
                #endregion

                if (isGlobalized)
                {
                    NameCell.ReadOnly = true;
                }

                return row;
            }
            catch(Exception) { }
            return null;
        }

        /// <summary>
        /// Uses the same cell layout as CreateNewUserAttributeGridRow, but without translation,
        /// styling, wrapping, height scaling or a name Tag.
        /// </summary>
        private DataGridViewRow CreateNewUserAttributeGridRowForParameter(string name, string value, bool checkBox, string comment)
        {
            try
            {
                #region Create column for user attributes that are part of DB data. E.g.: comment, part number or symbol name.
                DataGridViewTextBoxCell cell1 = new DataGridViewTextBoxCell();
                cell1.Value = name;
                #endregion

                #region Create column for corresponding values in the first column.
                DataGridViewTextBoxCell cell2 = new DataGridViewTextBoxCell();
                cell2.Value = value;
                #endregion

                #region Create column for display attribute checkbox.
                DataGridViewCheckBoxCell cell3 = new DataGridViewCheckBoxCell();
                cell3.Value = checkBox;
                #endregion

                #region Create column for comment next to the above values.
                DataGridViewTextBoxCell cell4 = new DataGridViewTextBoxCell();
                cell4.Value = comment;
                #endregion

                #region Add columns to row.
                DataGridViewRow row = new DataGridViewRow();
                row.Cells.Add(cell1);
                row.Cells.Add(cell2);
                if (!this.isBatterie)
                {
                    row.Cells.Add(cell3);
                }
                row.Cells.Add(cell4);
                #endregion

                return row;
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Copies each catalogue row whose attribute id DKI.Find does not return into a new
        /// user-grid row with an empty comment. The catalogue row itself stays where it is. A row
        /// whose Tag is not a ComponentAttribute throws on the cast and is skipped.
        /// </summary>
        private void MoveParamDisplayAttribsFromUserAttributesToBackTemp()
        {
            foreach (DataGridViewRow row in DKIAttributes.Rows)
            {
                try
                {
                    string attributeId = ((FTComponent.ComponentAttribute)row.Tag).id;
                    if (m_Component.DKI.Find(attributeId) == null)
                    {// Parameter display attribute. We move the param display attribs to the left grid view to avoid an overwrite.
                        DataGridViewTextBoxCell cell1 = new DataGridViewTextBoxCell();
                        cell1.Value = row.Cells[0].Value;
                        cell1.Tag = row.Cells[0].Tag;

                        DataGridViewTextBoxCell cell2 = new DataGridViewTextBoxCell();
                        cell2.Value = row.Cells[1].Value;
                        cell2.Tag = row.Cells[1].Tag;

                        DataGridViewCheckBoxCell cell3 = new DataGridViewCheckBoxCell();
                        if (row.Cells.Count > 2)
                        {
                            cell3.Value = row.Cells[2].Value;
                            cell3.Tag = row.Cells[2].Tag;
                        }

                        DataGridViewTextBoxCell cell4 = new DataGridViewTextBoxCell();
                        cell4.Value = "";

                        DataGridViewRow movedRow = new DataGridViewRow();
                        movedRow.Cells.Add(cell1);
                        movedRow.Cells.Add(cell2);
                        // The checkbox and comment cells are added only when the catalogue grid
                        // has its third column, that is, for components that are not batteries.
                        if (DKIAttributes.ColumnCount > movedRow.Cells.Count)
                        { 
                            movedRow.Cells.Add(cell3);
                            movedRow.Cells.Add(cell4);
                        }

                        movedRow.Tag = row.Tag;
                        CADAttributes.Rows.Add(movedRow);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// One exception ends the whole loop, so any attributes after it are not added.
        /// </summary>
        private void AddAllParamDisplayAttribsToUserGrid()
        {
            if (m_Component.UserAttributes == null)
            {
                return;
            }

            if (CADAttributes == null)
            {
                return;
            }
            try
            { 
                foreach (FTComponent.ComponentAttribute att in m_Component.UserAttributes)
                {
                    if (att._f3972_)
                    {// Parameter display attribute. We add the param display attribs to the user grid view as we lose them when refreshing.
                        string attComment = att.comment;
                        bool isDisplayed = false;
                        // The "~DoDisplay" marker in a comment sets the display checkbox and is
                        // removed from the shown text. For example, "note~DoDisplay" becomes a
                        // checked row with the comment "note".
                        if (attComment != null && attComment.Contains("~DoDisplay"))
                        {
                            isDisplayed = true;
                            attComment = attComment.Replace("~DoDisplay", string.Empty);
                        }
                        DataGridViewRow userAttributeRow = CreateNewUserAttributeGridRowForParameter(att.name, att.value, isDisplayed, attComment);
                        if (userAttributeRow != null)
                        {
                            CADAttributes.Rows.Add(userAttributeRow);
                        }
                    }
                }
            }
            catch(Exception)
            {

            }
        }

        /// <summary>
        /// Disposes both grids and sets them to null. After that CanAddAttribute, CanEdit and
        /// ShowLookupTableButton give false. IsDisposed makes repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                if (disposing)
                {
                    if (DKIAttributes != null)
                    {
                        DKIAttributes.Dispose();
                        DKIAttributes = null;
                    }

                    if (CADAttributes != null)
                    {
                        CADAttributes.Dispose();
                        CADAttributes = null;
                    }
                }

                IsDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
