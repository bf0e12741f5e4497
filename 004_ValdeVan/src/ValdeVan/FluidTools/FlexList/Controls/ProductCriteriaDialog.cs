/*
 * Lets the user choose, on a copy of a StaticPosNoProvider, which product criteria form its
 * columns, in what order, and which of them are mandatory. The constructor copies the provider and
 * asks the copy which criteria may be picked for the edited object. The grid is set up there but
 * filled only on Load, and UpdateView rebuilds it after each add, delete and move. Each criterion
 * row keeps its provider column id in the Tag of its row header, and every handler maps selected
 * rows back to ids through that Tag before calling the provider.
 * ProductCriteriaDialogGridController writes cell edits straight into the copy, which is exposed
 * through Criterions and Provider.
 */
using ValdeVan.FluidTools.FlexList.Base.StaticPosNo;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    using ValdeVan.FluidTools.FlexList.Base;
    using ValdeVan.Common;
    using static DevAge.ComponentModel.Validator;
    using SourceGrid;
    using SourceGrid.Cells;
    using SourceGrid.Cells.Controllers;
    using SourceGrid.Cells.Editors;
    using SourceGrid.Cells.Views;
    using SourceGrid.Selection;
    using DevAge.ComponentModel;

    using Button = System.Windows.Forms.Button;
    using Cell = SourceGrid.Cells.Cell;
    using CheckBox = SourceGrid.Cells.CheckBox;
    using ColumnHeader = SourceGrid.Cells.ColumnHeader;
    using ComboBox = SourceGrid.Cells.Editors.ComboBox;
    using RowHeader = SourceGrid.Cells.RowHeader;

    /// <summary>
    /// The OK and Cancel buttons only set DialogResult. Nothing resets Criterions, so it holds
    /// every edit made, however the form was closed.
    /// </summary>
    public class ProductCriteriaDialog : Form
    {
        /// <summary>The edited provider under the name the position-number control reads.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StaticPosNoProvider Provider { get { return this.Criterions; } }

        /// <summary>
        /// Moves a criterion one place: the criteria of the two columns change places (with their
        /// mandatory flags and widths).
        /// </summary>
        internal static void SwapCriteria(StaticPosNoProvider provider, int column, int otherColumn)
        {
            // Both criteria are read before either write, so the second write still puts the
            // original first criterion into otherColumn.
            ProductCriterion a = provider.GetProductCriterion(column);
            ProductCriterion b = provider.GetProductCriterion(otherColumn);
            // Does nothing, without any signal, when either column holds no criterion or both ids
            // are the same.
            if (a == null || b == null || column == otherColumn)
            {
                return;
            }
            provider.ChangeProductCriterionColumn(column, b);
            provider.ChangeProductCriterionColumn(otherColumn, a);
        }

        /// <summary>
        /// Marks the criterion of a column as mandatory or optional. False when the column holds
        /// no criterion.
        /// </summary>
        internal static bool ChangeMandatoryState(StaticPosNoProvider provider, int column, bool mandatory)
        {
            ProductCriterion criterion = provider.GetProductCriterion(column);
            if (criterion == null)
            {
                return false;
            }
            // The flag is set on the fetched object and then written back, so the change reaches
            // the provider even if GetProductCriterion returns a copy.
            criterion.Required = mandatory;
            provider.ChangeProductCriterionColumn(column, criterion);
            // Reads the state back from the provider instead of trusting the write. The grid
            // controller flips the check box back when this returns false.
            return provider.IsRequiredProductCriterion(column) == mandatory;
        }

        /// <summary>
        ///     The index of the grid column that shows the attribute of a criterion.
        /// </summary>
        public static readonly int AttributeColumn = 1;

        /// <summary>
        /// Index of the grid column that holds the mandatory check box. Column 0 is the row header,
        /// which carries the criterion id.
        /// </summary>
        public static readonly int MandatoryColumn = 2;

        /// <summary>
        /// The criteria offered in every attribute combo box, computed once in the constructor. It
        /// is null when no provider was passed, and adding is then disabled.
        /// </summary>
        private readonly ProductCriterion[] availableProductCriterions;
        private IContainer components;

        private Button helpButton;

        private Button cancelButton;

        private Button okButton;

        private Button deleteColumnsButton;

        private Button buttonAddColumn;

        private Button buttonMoveColumnsDown;

        private Button buttonMoveColumnsUp;
        /// <summary>
        /// The grid has one fixed header row and one fixed header column. Each row r from 1 on
        /// shows the criterion whose column id is stored in the Tag of cell (r, 0).
        /// </summary>
        private SourceGrid.Grid grid;

        // The editable copy of the collection of criterions
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StaticPosNoProvider Criterions { get; protected set; }

        // Translator to override the translations of attribute names.
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IContentTranslator ContextTranslator { get; protected set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ProductCriteriaDialog" /> class.
        /// </summary>
        /// <param name="staticPosNoProvider">The collection of all criterions.</param>
        /// <param name="rootObject">The object that is to be edited.</param>
        /// <param name="contentTranslator">The context of the current document translation.</param>
        public ProductCriteriaDialog(StaticPosNoProvider staticPosNoProvider, IFlexListObject rootObject, IContentTranslator contentTranslator)
        {
            // The designer controls must exist before the help button is replaced, the texts are
            // translated and the grid is configured.
            this.InitializeComponent();

            this.ReplaceHelpButton();

            // Runs after InitializeComponent so that the designer's texts, such as ~ButtonOK, are
            // in place to be translated.
            GalriVia.SharedResources.TranslateControls(this);

            this.ContextTranslator = contentTranslator;

            // With a null provider, Criterions and availableProductCriterions both stay null.
            // Every handler checks for this, and the grid then shows only its header.
            if (staticPosNoProvider != null)
            {
                // All later edits in the dialog go to the result of CreateCopy and never to
                // staticPosNoProvider directly.
                this.Criterions = staticPosNoProvider.CreateCopy();
                this.availableProductCriterions = this.Criterions.DeterminePossibleProductCriteria(rootObject, contentTranslator);
            }

            // Sets up only the columns and headers. The rows are added when Load calls UpdateView.
            this.InitializeGrid();
        }


        private void ReplaceHelpButton()
        {
            GalriVia.SharedResources.ReplaceHelpButton(this, this.helpButton, new CancelEventHandler(this.buttonHelp_Click));
        }

        private void InitializeGrid()
        {
            try
            {
                // One header row and three columns: the row header, the attribute and the
                // mandatory flag.
                this.grid.RowsCount = 1;
                this.grid.ColumnsCount = 3;

                this.grid.FixedRows = 1;
                this.grid.FixedColumns = 1;

                // Overrides the designer's EnableSort = true. This keeps the rows in the
                // provider's column order, which the move buttons assume when they swap a row with
                // its neighbour.
                this.grid.EnableSort = false;
            
                this.grid[0, 0] = this.CreateColumnHeader("");
                this.grid[0, ProductCriteriaDialog.AttributeColumn] = this.CreateColumnHeader("~ColumnHeaderAttribute");
                this.grid[0, ProductCriteriaDialog.MandatoryColumn] = this.CreateColumnHeader("~ColumnHeaderMandatoryField");

                this.grid.AutoSizeCells();

                // Base widths in pixels, before DPI scaling. With a dpi_scale of 1.5 they become
                // 45, 375 and 150.
                this.grid.Columns[0].Width = 30;
                this.grid.Columns[ProductCriteriaDialog.AttributeColumn].Width = 250;
                this.grid.Columns[ProductCriteriaDialog.MandatoryColumn].Width = 100;

                if (GalriVia.SharedResources.dpi_scale != 1)
                {
                    for (int i = 0; i < this.grid.Columns.Count; i++)
                    {
                        this.grid.Columns[i].Width = (int)(this.grid.Columns[i].Width * GalriVia.SharedResources.dpi_scale);
                    }
                }

                // Adds the controller that writes cell edits back into Criterions and handles the
                // Delete key. It is added next to the grid's existing controllers.
                ProductCriteriaDialogGridController controller = new ProductCriteriaDialogGridController(this);
                this.grid.Controller.AddController(controller);

                // The selection hook set up here keeps the button states in step with the
                // selection.
                this.InitializeSelectionForEntireRows();
            }
            catch (Exception)
            {
            }
        }

        private ColumnHeader CreateColumnHeader(string headerText, int columnSpan = 1)
        {
            // Every header text goes through TransProg as a translation key, including the corner
            // cell's text.
            ColumnHeader header = new ColumnHeader(GalriVia.SharedResources.TransProg(headerText));
            header.ColumnSpan = columnSpan;
            return header;
        }

        private void InitializeSelectionForEntireRows()
        {
            // Whole-row selection lets all handlers work with row indexes alone.
            grid.SelectionMode = GridSelectionMode.Row;
            SelectionBase selection = grid.Selection as SelectionBase;
            // The border and the change hook are applied only when the grid's selection is a
            // SelectionBase. Otherwise the buttons are refreshed only by UpdateView.
            if (selection != null)
            {
                selection.Border = selection.Border.SetWidth(1);
                selection.SelectionChanged += this.Selection_SelectionChanged;
            }
        }

        private void ProductCriteriaDialog_Load(object sender, EventArgs e)
        {
            // Fills the criterion rows and sets the button states for the first time.
            this.UpdateView();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Any failure while opening help is swallowed so that the dialog stays usable.
                GalriVia.SharedResources.OpenHelp(this, "static-position-edit-criteria");
            }
            catch (Exception)
            {
            }
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Only Escape with no modifier is handled here. With Shift, Ctrl or Alt held, or for
            // any other key, processing passes to the base form.
            if (Control.ModifierKeys == Keys.None && keyData == Keys.Escape)
            {
                //Close and Cancel
                this.Close();
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        ///     Event handler for the button to add a column.
        /// </summary>
        private void buttonAddColumn_Click(object sender, EventArgs e)
        {
            if (this.Criterions == null)
            {
                return;
            }

            // Adding needs at least one available criterion, because GetUnusedCriterion falls back
            // to element 0.
            if (this.availableProductCriterions == null || this.availableProductCriterions.Length == 0)
            {
                return;
            }

            try
            {
                // determine the new unused criteria
                ProductCriterion criterionToAdd = this.GetUnusedCriterion();
                // The new column starts as not mandatory and takes the chosen criterion's
                // attribute, default-value formula and width.
                this.Criterions.InsertProductCriterionColumn(criterionToAdd.Attribute, criterionToAdd.DefaultValueFormula, false, criterionToAdd.ColumnWidth);
                this.UpdateView();
                // After the rebuild, moves focus to the attribute cell of the last grid row.
                this.grid.Selection.Focus(new Position(this.grid.RowsCount - 1, AttributeColumn), true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the first available criterion that equals no criterion already in use, compared
        /// with IsEqualTo(..., true). For example, if A, B and C are available and A and C are in
        /// use, it returns B. When every available criterion is in use, it falls back to the first
        /// one, so the same criterion can then appear twice. It requires a non-empty
        /// availableProductCriterions.
        /// </summary>
        private ProductCriterion GetUnusedCriterion()
        {
            List<ProductCriterion> usedCriterions = new List<ProductCriterion>();
            // ProductCriterionColumns yields the ids of the current columns, and each is resolved
            // to its criterion for the comparison.
            foreach (int i in this.Criterions.ProductCriterionColumns)
            {
                usedCriterions.Add(this.Criterions.GetProductCriterion(i));
            }

            foreach (ProductCriterion available in this.availableProductCriterions)
            {
                bool isUsed = false;
                foreach (ProductCriterion used in usedCriterions)
                {
                    if (used.IsEqualTo(available, true))
                    {
                        isUsed = true;
                        break;
                    }
                }

                if (!isUsed)
                {
                    return available;
                }
            }

            return this.availableProductCriterions[0];
        }

        /// <summary>
        ///     Event handler for the button to delete a column.
        /// </summary>
        public void buttonDeleteColumns_Click(object sender, EventArgs e)
        {
            // This handler is public so that the grid controller can call it for the Delete key.
            if (this.Criterions == null)
            {
                return;
            }

            try
            {
                // The rows come back sorted in ascending order.
                List<int> selectedRows = this.GetSelectedRows();
                if (selectedRows == null || selectedRows.Count == 0)
                {
                    return;
                }

                // Removes from the highest row down. The ids come from row-header Tags set by the
                // last rebuild and are not refreshed during the loop. If removing a column
                // renumbers the columns after it, the lower ids still to be removed stay valid.
                for (int i = selectedRows.Count - 1; i >= 0; i--)
                {
                    int criterionId = this.GetCriterionIndexFromRow(selectedRows[i]);
                    this.Criterions.RemoveProductCriterionColumn(criterionId);
                }

                this.UpdateView();
                // Focuses the first removed row, limited to the new last row. For example, with
                // criterion rows 1 to 5 and rows 4 and 5 deleted, RowsCount becomes 4. Since 4 is
                // not below 3, row 3 gets the focus.
                this.grid.Selection.Focus(new Position(selectedRows[0] < this.grid.RowsCount - 1 ? selectedRows[0] : this.grid.RowsCount - 1, ProductCriteriaDialog.AttributeColumn), true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the criterion column id stored in the Tag of the row header. It returns -1 when
        /// cell (row, 0) is not a RowHeader, as in the header row, which holds a ColumnHeader.
        /// </summary>
        private int GetCriterionIndexFromRow(int row)
        {
            RowHeader header = this.grid.GetCell(row, 0) as RowHeader;
            if (header == null)
            {
                return -1;
            }

            // The cast assumes the Tag is the int that AddColumnToGrid stored.
            return (int)header.Tag;
        }

        /// <summary>
        ///     Event handler for the button to move column up.
        /// </summary>
        private void buttonMoveColumnsUp_Click(object sender, EventArgs e)
        {
            if (this.Criterions == null)
            {
                return;
            }

            try
            {
                RangeRegion selectedRange = this.grid.Selection.GetSelectionRegion();
                // FixedRows is the first criterion row, so a selection that touches it cannot move
                // up.
                if (selectedRange.ContainsRow(this.grid.FixedRows))
                {
                    return;
                }

                int[] selectedIndexes = selectedRange.GetRowsIndex();
                if (selectedIndexes.Length == 0)
                {
                    return;
                }

                // Each row swaps contents with the row above it. A swap exchanges the criteria
                // between two column ids while the ids stay with their rows, so the Tags read from
                // the grid remain correct without a rebuild between swaps. For rows 2 and 3 given
                // in ascending order, row 2 swaps with row 1, then row 3 swaps with the new row 2,
                // so the block moves up one place.
                for (int i = 0; i < selectedIndexes.Length; i++)
                {
                    int movingCriterionId = this.GetCriterionIndexFromRow(selectedIndexes[i]);
                    int otherCriterionId = this.GetCriterionIndexFromRow(selectedIndexes[i] - 1);
                    SwapCriteria(this.Criterions, movingCriterionId, otherCriterionId);
                }

                this.UpdateView();
                // Shifts each selected range up one row so that the moved criteria stay selected.
                this.RestoreSelection(selectedRange, -1);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///     Event handler for the button to move column down.
        /// </summary>
        private void buttonMoveColumnsDown_Click(object sender, EventArgs e)
        {
            if (this.Criterions == null)
            {
                return;
            }

            try
            {
                RangeRegion selectedRange = this.grid.Selection.GetSelectionRegion();
                // RowsCount - FixedRows is the last row only because FixedRows is 1. With a header
                // and three criteria, that is row 3.
                if (selectedRange.ContainsRow(this.grid.RowsCount - this.grid.FixedRows))
                {
                    return;
                }

                int[] selectedIndexes = selectedRange.GetRowsIndex();
                if (selectedIndexes.Length == 0)
                {
                    return;
                }

                // Walks from the bottom, so the lowest row moves first and a block shifts down as
                // one. This mirrors the move-up case.
                for (int i = selectedIndexes.Length - 1; i >= 0; i--)
                {
                    int movingCriterionId = this.GetCriterionIndexFromRow(selectedIndexes[i]);
                    int otherCriterionId = this.GetCriterionIndexFromRow(selectedIndexes[i] + 1);
                    SwapCriteria(this.Criterions, movingCriterionId, otherCriterionId);
                }

                this.UpdateView();
                // Shifts the selection down one row to follow the moved criteria.
                this.RestoreSelection(selectedRange, 1);
            }
            catch (Exception)
            {
            }
        }

        private void Selection_SelectionChanged(object sender, RangeRegionChangedEventArgs e)
        {
            try
            {
                // Keeps the add, delete and move buttons in step with each selection change.
                this.UpdateButtonStates();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///     Updates the grid view.
        /// </summary>
        public void UpdateView()
        {
            // Guards against calls that arrive after the form has been disposed.
            if (this.IsDisposed)
            {
                return;
            }

            try
            {
                // The active position is captured before the rows are rebuilt and focused again at
                // the same row and column index afterwards. That cell may now show a different
                // criterion.
                Position activePosition = this.grid.Selection.ActivePosition;
                this.UpdateGrid();
                if (activePosition != Position.Empty)
                {
                    this.grid.Selection.Focus(activePosition, true);
                }

                this.UpdateButtonStates();
            }
            catch (Exception)
            {
            }
        }

        private void UpdateButtonStates()
        {
            try
            {
                // Adding stays enabled even when the available list is empty. The click handler
                // then returns without making any change.
                if (this.Criterions == null || this.availableProductCriterions == null)
                {
                    this.buttonAddColumn.Enabled = false;
                }
                else
                {
                    this.buttonAddColumn.Enabled = true;
                }

                List<int> selectedRows = this.GetSelectedRows();
                if (selectedRows.Count > 0)
                {
                    // Delete needs at least two criterion rows, so the button cannot remove the
                    // last remaining criterion.
                    if (this.grid.RowsCount > this.grid.FixedRows + 1)
                    {
                        this.deleteColumnsButton.Enabled = true;
                    }
                    else
                    {
                        this.deleteColumnsButton.Enabled = false;
                    }

                    // Up is disabled whenever the first criterion row is part of the selection.
                    if (selectedRows.Contains(this.grid.FixedRows))
                    {
                        this.buttonMoveColumnsUp.Enabled = false;
                    }
                    else
                    {
                        this.buttonMoveColumnsUp.Enabled = true;
                    }

                    // Down is disabled whenever the last row is selected, using the same index as
                    // the check in buttonMoveColumnsDown_Click.
                    if (selectedRows.Contains(this.grid.RowsCount - this.grid.FixedRows))
                    {
                        this.buttonMoveColumnsDown.Enabled = false;
                    }
                    else
                    {
                        this.buttonMoveColumnsDown.Enabled = true;
                    }
                }
                else
                {
                    // With nothing selected, no row-based action is possible.
                    this.deleteColumnsButton.Enabled = false;
                    this.buttonMoveColumnsUp.Enabled = false;
                    this.buttonMoveColumnsDown.Enabled = false;
                }
            }
            catch (Exception)
            {
            }
        }

        private void UpdateGrid()
        {
            try
            {
                // Drops all criterion rows and keeps only the fixed header row before rebuilding
                // from scratch.
                this.grid.RowsCount = this.grid.FixedRows;

                if (this.Criterions == null)
                {
                    return;
                }

                // One row per column id, in the order of ProductCriterionColumns, which is the
                // order that the move buttons change.
                this.grid.RowsCount += this.Criterions.ProductCriterionColumns.Length;

                int i = this.grid.FixedRows;
                for (int index = 0; index < this.Criterions.ProductCriterionColumns.Length; index++)
                {
                    this.AddColumnToGrid(i++, this.Criterions.ProductCriterionColumns[index]);
                }

                if (GalriVia.SharedResources.dpi_scale != 1)
                {
                    for (int row = this.grid.FixedRows; row < this.grid.Rows.Count; row++)
                    {
                        // Applies dpi_scale to the criterion row heights. For example, a 20-pixel
                        // row becomes 30 pixels at 1.5.
                        this.grid.Rows[row].Height = (int)(this.grid.Rows[row].Height * GalriVia.SharedResources.dpi_scale);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void AddColumnToGrid(int row, int criterionId)
        {
            try
            {
                RowHeader headerCell = new RowHeader();
                // The Tag is how every handler and the grid controller find the criterion column
                // behind a row.
                headerCell.Tag = criterionId;
                headerCell.ResizeEnabled = false;
                // Removing the Unselectable controller lets a click on the row header select the
                // whole row.
                headerCell.RemoveController(Unselectable.Default);
                this.grid[row, 0] = headerCell;

                ProductCriterion criterion = this.Criterions.GetProductCriterion(criterionId);
                this.grid[row, ProductCriteriaDialog.AttributeColumn] = this.CreateAttributeCell(criterion);
                this.grid[row, ProductCriteriaDialog.MandatoryColumn] = this.CreateMandatoryCell(criterionId);
            }
            catch (Exception)
            {
            }
        }

        private Cell CreateAttributeCell(ProductCriterion criterion)
        {
            // The editor's value type is ProductCriterion and its list is
            // availableProductCriterions, so every attribute cell offers the same choices.
            ComboBox comboBoxEditor = new ComboBox(typeof(ProductCriterion), this.availableProductCriterions, true)
            {
                // Changes made with a single click to the valid value, and to change a part of the content, 
                // for example spin part of a date editor, you have to press a button.
                EditableMode = EditableMode.SingleClick | EditableMode.AnyKey
            };

            // DropDownList limits the editor to the listed criteria, so no free text can be typed.
            comboBoxEditor.Control.DropDownStyle = ComboBoxStyle.DropDownList;
            // Doubles the drop-down width and then applies DPI scaling. For example, 120 becomes
            // 300 at a scale of 1.25.
            comboBoxEditor.Control.DropDownWidth = (int)(comboBoxEditor.Control.DropDownWidth * 2 * GalriVia.SharedResources.dpi_scale);

            if (this.availableProductCriterions != null)
            {
                // create a list of displayed strings for the attributes
                List<string> attributeNames = new List<string>();

                foreach (ProductCriterion p in this.availableProductCriterions)
                {
                    string originalAttributeName = p.Attribute;
                    if (originalAttributeName.EndsWith(" "))
                    {
                        // artificially marked space at the end is cut -> we need to add another whitespace to show it
                        originalAttributeName = "'" + originalAttributeName + "'";
                    }

                    // if a context translator has been supplied, we want to display a possible translated attribute
                    // name instead of its ID
                    if (this.ContextTranslator != null)
                    {
                        // The translation is looked up on the unquoted attribute. Attributes that
                        // the translator returns unchanged keep their raw, possibly quoted, name.
                        string translate = this.ContextTranslator.Translate(p.Attribute);
                        if (!string.Equals(p.Attribute, translate, StringComparison.Ordinal))
                        {
                            string name;
                            if (p.Attribute.StartsWith("~"))
                            {
                                name = "~OptionPredefinedAttribute";
                            }
                            else
                            {
                                name = "~TextID";
                            }

                            // The shown text is the translation followed by a translated marker in
                            // angle brackets. The marker is ~OptionPredefinedAttribute for
                            // attributes starting with ~ and ~TextID for all others.
                            originalAttributeName = string.Format("{0} <{1}>", translate, this.ContextTranslator.Translate(name));
                        }
                    }

                    // Adds exactly one display string per available criterion, at the same index,
                    // which the value mapping relies on.
                    attributeNames.Add(originalAttributeName);
                }

                comboBoxEditor.Control.FormattingEnabled = true;

                // create a value mapping so the combo box shows the displayed strings for the passed ProductCriterions.
                ValueMapping attributeDisplayMapping = new ValueMapping();
                // ValueMapping pairs DisplayStringList and ValueList by position, so the combo box
                // shows the string while the cell value stays the ProductCriterion.
                attributeDisplayMapping.DisplayStringList = attributeNames;
                attributeDisplayMapping.ValueList = this.availableProductCriterions;
                attributeDisplayMapping.BindValidator(comboBoxEditor);
                // Set after binding. It keeps values that are not in the list, such as a null cell
                // value, from being reported as errors.
                attributeDisplayMapping.ThrowErrorIfNotFound = false;
            }

            // Retrieve the criterion from the list of available ones which is equal to the one we want to display.
            ProductCriterion matchingCriterion = null;
            if (this.availableProductCriterions != null)
            {
                foreach (ProductCriterion p in this.availableProductCriterions)
                {
                    // Matches on DefaultValueFormula alone. The first available criterion with an
                    // equal formula is shown, and when nothing matches, the cell value stays null.
                    if (p.DefaultValueFormula == criterion.DefaultValueFormula)
                    {
                        matchingCriterion = p;
                        break;
                    }
                }
            }

            // create a cell that shows a ComboBox with the available criterions for the criterion in this row.
            Cell comboBoxCell = new Cell(matchingCriterion, comboBoxEditor);
            comboBoxCell.View = SourceGrid.Cells.Views.ComboBox.Default;

            return comboBoxCell;
        }

        private Cell CreateMandatoryCell(int critId)
        {
            // create a cell that shows a checkbox indicating whether the criterion is marked as required or not.
            Cell checkBoxCell = new CheckBox(string.Empty, this.Criterions.IsRequiredProductCriterion(critId));
            return checkBoxCell;
        }


        /// <summary>
        ///     Gets a list of the indexes of all selected grid rows.
        /// </summary>
        /// <returns>The list of row indexes.</returns>
        private List<int> GetSelectedRows()
        {
            // Returns an empty list, never null, when nothing is selected. Otherwise it returns
            // the row indexes sorted in ascending order.
            int[] selectedIndexes = this.grid.Selection.GetSelectionRegion().GetRowsIndex();
            if (selectedIndexes.Length == 0)
            {
                return new List<int>(0);
            }

            List<int> selectedRows = new List<int>(selectedIndexes);
            selectedRows.Sort();
            return selectedRows;
        }

        private void RestoreSelection(RangeRegion selectedRange, int shift)
        {
            foreach (Range region in selectedRange)
            {
                // Each range keeps its size and columns and is moved by shift rows before it is
                // selected again. The shift is -1 after moving up and +1 after moving down.
                region.MoveTo(new Position(region.Start.Row + shift, region.Start.Column));
                this.grid.Selection.SelectRange(region, true);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }


        /// #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.helpButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.deleteColumnsButton = new System.Windows.Forms.Button();
            this.buttonAddColumn = new System.Windows.Forms.Button();
            this.buttonMoveColumnsDown = new System.Windows.Forms.Button();
            this.buttonMoveColumnsUp = new System.Windows.Forms.Button();
            this.grid = new SourceGrid.Grid();
            this.SuspendLayout();
            // 
            // helpButton
            // 
            this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.helpButton.Location = new System.Drawing.Point(404, 326);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(75, 23);
            this.helpButton.TabIndex = 9;
            this.helpButton.Text = "~ButtonHelp";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(323, 326);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 8;
            this.cancelButton.Text = "~ButtonCancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(242, 326);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "~ButtonOK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // deleteColumnsButton
            // 
            this.deleteColumnsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deleteColumnsButton.Enabled = false;
            this.deleteColumnsButton.Location = new System.Drawing.Point(103, 271);
            this.deleteColumnsButton.Name = "deleteColumnsButton";
            this.deleteColumnsButton.Size = new System.Drawing.Size(85, 23);
            this.deleteColumnsButton.TabIndex = 13;
            this.deleteColumnsButton.Text = "~ButtonDelete";
            this.deleteColumnsButton.UseVisualStyleBackColor = true;
            this.deleteColumnsButton.Click += new System.EventHandler(this.buttonDeleteColumns_Click);
            // 
            // buttonAddColumn
            // 
            this.buttonAddColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAddColumn.Location = new System.Drawing.Point(12, 271);
            this.buttonAddColumn.Name = "buttonAddColumn";
            this.buttonAddColumn.Size = new System.Drawing.Size(85, 23);
            this.buttonAddColumn.TabIndex = 11;
            this.buttonAddColumn.Text = "~ButtonAdd";
            this.buttonAddColumn.UseVisualStyleBackColor = true;
            this.buttonAddColumn.Click += new System.EventHandler(this.buttonAddColumn_Click);
            // 
            // buttonMoveColumnsDown
            // 
            this.buttonMoveColumnsDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveColumnsDown.Enabled = false;
            this.buttonMoveColumnsDown.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonMoveColumnsDown.Location = new System.Drawing.Point(435, 143);
            this.buttonMoveColumnsDown.Name = "buttonMoveColumnsDown";
            this.buttonMoveColumnsDown.Size = new System.Drawing.Size(38, 38);
            this.buttonMoveColumnsDown.TabIndex = 14;
            this.buttonMoveColumnsDown.Text = "ê";
            this.buttonMoveColumnsDown.UseVisualStyleBackColor = true;
            this.buttonMoveColumnsDown.Click += new System.EventHandler(this.buttonMoveColumnsDown_Click);
            // 
            // buttonMoveColumnsUp
            // 
            this.buttonMoveColumnsUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveColumnsUp.Enabled = false;
            this.buttonMoveColumnsUp.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonMoveColumnsUp.Location = new System.Drawing.Point(435, 99);
            this.buttonMoveColumnsUp.Name = "buttonMoveColumnsUp";
            this.buttonMoveColumnsUp.Size = new System.Drawing.Size(38, 38);
            this.buttonMoveColumnsUp.TabIndex = 12;
            this.buttonMoveColumnsUp.Text = "é";
            this.buttonMoveColumnsUp.UseVisualStyleBackColor = true;
            this.buttonMoveColumnsUp.Click += new System.EventHandler(this.buttonMoveColumnsUp_Click);
            // 
            // grid
            // 
            this.grid.AllowDrop = true;
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.BackColor = System.Drawing.SystemColors.Window;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid.EnableSort = true;
            this.grid.Location = new System.Drawing.Point(12, 12);
            this.grid.Name = "grid";
            this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grid.SelectionMode = SourceGrid.GridSelectionMode.Cell;
            this.grid.Size = new System.Drawing.Size(417, 253);
            this.grid.TabIndex = 10;
            this.grid.TabStop = true;
            this.grid.ToolTipText = "";
            // 
            // ProductCriteriaDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(489, 361);
            this.Controls.Add(this.deleteColumnsButton);
            this.Controls.Add(this.buttonAddColumn);
            this.Controls.Add(this.buttonMoveColumnsDown);
            this.Controls.Add(this.buttonMoveColumnsUp);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "ProductCriteriaDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "~TitleCriteriaForSameProducts";
            this.Load += new System.EventHandler(this.ProductCriteriaDialog_Load);
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    ///     Handles events of the grid used to edit the list of criterions.
    /// </summary>
    internal class ProductCriteriaDialogGridController : ControllerBase
    {
        /// <summary>
        ///     A reference to the parent criterions list dialog.
        /// </summary>
        private readonly ProductCriteriaDialog m_ParentControl;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ProductCriteriaDialogGridController" /> class.
        /// </summary>
        /// <param name="parentControl">The criterions list dialog which uses the grid.</param>
        public ProductCriteriaDialogGridController(ProductCriteriaDialog parentControl)
        {
            // The dialog whose Criterions this controller edits. The Tags of its rows give the
            // column ids.
            this.m_ParentControl = parentControl;
        }

        /// <inheritdoc />
        /// <summary>
        ///     A value of an editable cell has been changed. Performs validation on attribute
        ///     changes and updates the corresponding criterions in the parent control.
        /// </summary>
        public override void OnValueChanged(CellContext sender, EventArgs e)
        {
            // Base handling runs first. The rest writes the new cell value into the dialog's
            // provider copy.
            base.OnValueChanged(sender, e);
            try
            {
                int columnIndex = sender.Position.Column;
                int rowIndex = sender.Position.Row;
                if (columnIndex == 0)
                {
                    return; // index column changed, is just a GUI reference; validation not needed
                }

                // Rows without a RowHeader in column 0, such as the header row, are ignored.
                RowHeader rowHeader = sender.Grid.GetCell(rowIndex, 0) as RowHeader;
                if (rowHeader == null)
                {
                    return;
                }

                Cell currentCell = sender.Cell as Cell;
                if (currentCell == null)
                {
                    return;
                }

                int criterionId = (int)rowHeader.Tag;

                if (columnIndex == ProductCriteriaDialog.MandatoryColumn)
                {
                    // When the provider does not end up in the requested state, the check box is
                    // flipped back so that it shows the stored flag.
                    if (!ProductCriteriaDialog.ChangeMandatoryState(this.m_ParentControl.Criterions, criterionId, (bool)currentCell.Value))
                    {
                        currentCell.Value = !(bool)currentCell.Value;
                    }
                }

                if (columnIndex == ProductCriteriaDialog.AttributeColumn)
                {
                    ProductCriterion newCriterion = currentCell.Value as ProductCriterion;
                    if (newCriterion == null)
                    {
                        return;
                    }

                    bool isMandatory = this.m_ParentControl.Criterions.IsRequiredProductCriterion(criterionId);
                    // Keeps the row's current mandatory flag and replaces the attribute, formula
                    // and width with those of the picked criterion. The grid is not rebuilt here.
                    this.m_ParentControl.Criterions.ChangeProductCriterionColumn(criterionId, newCriterion.Attribute, newCriterion.DefaultValueFormula, isMandatory, newCriterion.ColumnWidth);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <inheritdoc />
        /// <summary>
        ///     Reacts to key down events on the grid.
        /// </summary>
        public override void OnKeyDown(CellContext sender, KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);

            try
            {
                // Delete runs the same removal as the delete button over the whole current
                // selection. It does not run when the focused cell is in the last grid row.
                if (e.KeyCode == Keys.Delete && sender.Position.Row != sender.Grid.Rows.Count - 1)
                {
                    this.m_ParentControl.buttonDeleteColumns_Click(null, null);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
