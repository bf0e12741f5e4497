/*
 * Lets the user build and edit the column list of a FlexListDefinition's view. Properties from the
 * left list view are added through the buttons, a double-click or drag-and-drop, and each view
 * column appears as one row of the right grid. The grid is never edited in place; every change is
 * written to ListDefinition.View first, ColumnsChanged is raised, and UpdateView rebuilds the grid
 * and list from the view. Grid row r always stands for view column r - 1, because of the single
 * fixed header row. m_Updating is set while UpdateView runs so that the checkbox and selection
 * events it triggers do not change the definition or start another rebuild. Nothing is built
 * before OnLoad sets m_Initialized.
 */
using System;
using GalriVia;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevAge.ComponentModel;
using DevAge.Drawing;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Selection;
using System.Diagnostics;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.Table.Base;
using ValdeVan.Common;
using Position = SourceGrid.Position;
using Range = SourceGrid.Range;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    /// <summary>
    /// A control to customize grid columns
    /// </summary>
    public partial class ColumnSelectionControl : UserControl
    {
        #region Member variables

        /// <summary>
        /// Is the control fully initiated and ready to process events?
        /// </summary>
        private bool m_Initialized;

        /// <summary>
        /// List to use
        /// </summary>
        private FlexListDefinition m_ListDefinition;

        /// <summary>
        /// Object to use
        /// </summary>
        private IFlexListObject m_RootObject;

        /// <summary>
        /// Is the control updating controls?
        /// </summary>
        private bool m_Updating;

        /// <summary>
        /// ToolTip
        /// </summary>
        private readonly SourceGrid.Cells.Controllers.ToolTipText m_ToolTip = new SourceGrid.Cells.Controllers.ToolTipText();

        /// <summary>
        /// Cell editor for heading cells
        /// </summary>
        private EditorBase m_HeadingEditor;

        /// <summary>
        /// Cell editor for value cells
        /// </summary>
        private EditorBase m_ContentEditor;

        /// <summary>
        /// Cell editor for group function cells
        /// </summary>
        private SourceGrid.Cells.Editors.ComboBox m_GroupFunctionEditor;

        /// <summary>
        /// Stores the drop index of an ongoing drag-and-drop operation
        /// </summary>
        private int m_DropIndex;

        /// <summary>
        /// The translator to use
        /// </summary>
        private IContentTranslator m_Translator;

        /// <summary>
        /// The separator used when combining columns
        /// </summary>
        private string m_Separator = " ";

        /// <summary>
        /// Possible group functions
        /// </summary>
        private readonly string[] m_GroupFunctions = { "group", "list", "sum", "min", "max", "count" };
        /// <summary>
        /// Display strings of the possible group functions
        /// </summary>
        private readonly string[] groupFunctionDisplayStrings = {
            "~GroupFunctionGroup",
            "~GroupFunctionList",
            "~GroupFunctionSum",
            "~GroupFunctionMin",
            "~GroupFunctionMax",
            "~GroupFunctionCount"
        };

        /// <summary>
        /// Column index for headings in grid
        /// </summary>
        private readonly int HeadingColumn = 1;
        /// <summary>
        /// Column index for contents in grid
        /// </summary>
        private readonly int ContentColumn = 2;
        /// <summary>
        /// Column index for visibility in grid
        /// </summary>
        private readonly int VisibleColumn = 3;
        /// <summary>
        /// Column index for autowrap in grid
        /// </summary>
        private readonly int AutoWrapColumn = 4;
        /// <summary>
        /// Column index for group function in grid
        /// </summary>
        private readonly int GroupColumn = 5;
        #endregion Member variables

        #region Public properties

        /// <summary>
        /// The list definition to work with
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FlexListDefinition ListDefinition
        {
            get { return m_ListDefinition; }
            set
            {
                // The handler comes off the old definition before the field is replaced, so a
                // definition that is no longer shown cannot keep refreshing this control. Dispose
                // relies on this by assigning null.
                if (m_ListDefinition != null) {
                    m_ListDefinition.ObjectSelectionChanged -= m_ListDefinition_ObjectSelectionChanged;
                }
                m_ListDefinition = value;
                // The property list shares the same definition, so its used-column hiding matches
                // the grid. UpdateView does nothing until OnLoad has run, so values assigned
                // before loading are only shown from OnLoad on.
                listViewProperties.ListDefinition = m_ListDefinition;
                if (value != null) {
                    m_ListDefinition.ObjectSelectionChanged += m_ListDefinition_ObjectSelectionChanged;
                }
                UpdateView();
            }
        }

        /// <summary>
        /// The root object to work with
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFlexListObject RootObject
        {
            get { return m_RootObject; }
            set
            {
                m_RootObject = value;
                // Besides feeding the property list, the root object is passed to the multi-level
                // sorting dialog opened by buttonSorting_Click.
                listViewProperties.RootObject = m_RootObject;
                UpdateView();
            }
        }

        /// <summary>
        /// The translator to use
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IContentTranslator Translator
        {
            // Falls back to the project-less content translator and caches it when no translator has been
            // set.
            get { return m_Translator ?? (m_Translator = GalriVia.ListAndTables.ContentTranslatorFactory.GetTranslator((GalriVia.FTProject)null)); }
            // A new translator goes to the property list as well. Heading display and heading
            // width measurement read it through the getter, which falls back to the project-less
            // translator when the value is null.
            set
            {
                m_Translator = value;
                listViewProperties.Translator = value;
                UpdateView();
            }
        }
        #endregion Public properties

        #region Events

        /// <summary>
        /// Raised after the buttons, drag-and-drop, combining or moving change the view's columns.
        /// UpdateColumnWithGridData raises it only when a value really differs from what was stored
        /// before.
        /// </summary>
        public event EventHandler ColumnsChanged;

        /// <summary>
        /// Raises the ColumnsChanged event.
        /// </summary>
        protected virtual void OnColumnsChanged()
        {
            // The delegate is read into a local once, so the null test and the call use the same
            // delegate, even if a subscriber detaches in between.
            EventHandler handler = ColumnsChanged;
            if (handler != null) {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion Events

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnSelectionControl()
        {
            // The order matters. The designer controls must exist before their "~" text keys are
            // translated, and the grid headers and editors are built afterwards with their own
            // translated texts.
            InitializeComponent();
            SharedResources.TranslateControls(this);
            InitializeGrid();
            DoubleBuffered = true;
        }

        /// <summary>
        /// Disposes the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                components?.Dispose();
                // Assigning null goes through the setter, which unsubscribes from the definition's
                // ObjectSelectionChanged and clears the property list's definition.
                ListDefinition = null;
            }
            base.Dispose(disposing);
        }
        #endregion Constructors

        #region Initializing

        /// <summary>
        /// Initializes the grid.
        /// </summary>
        private void InitializeGrid()
        {
            // Any exception is swallowed, which leaves the grid partly set up but the control
            // usable.
            try {
                // Setup grid
                grid.RowsCount = 1;
                // Column 0 holds the row number. Columns 1 to 5 are reached through HeadingColumn,
                // ContentColumn, VisibleColumn, AutoWrapColumn and GroupColumn, so those constants
                // must stay below this count.
                grid.ColumnsCount = 6;
                grid.FixedRows = 1;
                grid.FixedColumns = 1;
                // This overrides the designer's EnableSort = true. Grid rows must keep the view's
                // column order, because every handler maps grid row r to column r - 1.
                grid.EnableSort = false;

                // Setup first row
                grid[0, 0] = CreateColumnHeader("~ColumnHeaderID");
                grid[0, HeadingColumn] = CreateColumnHeader("~ColumnHeading");
                grid[0, ContentColumn] = CreateColumnHeader("~ColumnHeaderContents");
                // Only the two 40 px checkbox columns repeat their header text as a tooltip
                // through the shared m_ToolTip controller.
                grid[0, VisibleColumn] = CreateColumnHeader("~DoDisplay", true);
                grid[0, AutoWrapColumn] = CreateColumnHeader("~DoWordWrap", true);
                grid[0, GroupColumn] = CreateColumnHeader("~ColumnHeaderFunction");

                // The editors exist before any data row is created, because AddColumnToGrid and
                // the create-cell helpers pass them into each cell. The fixed widths below then
                // overwrite whatever AutoSizeCells chose.
                CreateCellEditors();
                grid.AutoSizeCells();

                grid.Columns[0].Width = 30;
                grid.Columns[HeadingColumn].Width = 145;
                grid.Columns[ContentColumn].Width = 195;
                grid.Columns[VisibleColumn].Width = 40;
                grid.Columns[AutoWrapColumn].Width = 40;
                grid.Columns[GroupColumn].Width = 100;

                // Widths are scaled for high-DPI displays. For example, at a scale of 1.5 the
                // heading column grows from 145 to 217 px, since the cast to int truncates 217.5.
                if (SharedResources.dpi_scale != 1) {
                    for (int cntr = 0; cntr < grid.Columns.Count; cntr++) {
                        grid.Columns[cntr].Width = (int)(grid.Columns[cntr].Width * SharedResources.dpi_scale);
                    }
                }
                
                grid.Controller.AddController(new ColumnSelectionGridController(this));

                // The header row selects the whole rows
                InitializeSelection();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Create a column header
        /// </summary>
        /// <param name="textKey"></param>
        /// <param name="tooltip"></param>
        /// <returns></returns>
        private SourceGrid.Cells.ColumnHeader CreateColumnHeader(string textKey, bool tooltip = false)
        {
            // The key is translated to program text once, and the same text serves as both caption
            // and tooltip.
            string header = SharedResources.TransProg(textKey);
            SourceGrid.Cells.ColumnHeader cell = new SourceGrid.Cells.ColumnHeader(header);
            if (tooltip) {
                cell.ToolTipText = header;
                cell.AddController(m_ToolTip);
            }
            return cell;
        }

        /// <summary>
        /// Create the cell editors
        /// </summary>
        private void CreateCellEditors()
        {
            try {
                // Create editors
                m_HeadingEditor = Factory.Create(typeof(string));
                // Heading values are shown through m_CellDisplayText, so a stored heading key is
                // displayed translated while the cell value stays untranslated.
                m_HeadingEditor.ConvertingValueToDisplayString += m_CellDisplayText;
                m_ContentEditor = Factory.Create(typeof(string));
                // The combo offers the display keys, not the function names. Their order matches
                // m_GroupFunctions index by index, which CreateFunctionDisplay and
                // ExtractFunctionFromDisplay both depend on.
                m_GroupFunctionEditor = new SourceGrid.Cells.Editors.ComboBox(typeof(string),
                    groupFunctionDisplayStrings, true);
                m_GroupFunctionEditor.EditableMode = EditableMode.SingleClick | EditableMode.AnyKey;
                // With DropDownList the user can only pick listed entries, so the cell value is
                // always one of groupFunctionDisplayStrings and can be mapped back to a function
                // name.
                m_GroupFunctionEditor.Control.DropDownStyle = ComboBoxStyle.DropDownList;
                m_GroupFunctionEditor.Control.FormattingEnabled = true;
                // The display keys are shown in the program language by the shared handler of
                // AbstractControlTable.
                m_GroupFunctionEditor.ConvertingValueToDisplayString += AbstractControlTable.DisplayValueInProgramLanguage;
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Converting object handler. Translate.
        /// </summary>
        private void m_CellDisplayText(object sender, ConvertingObjectEventArgs e)
        {
            // Null or empty values are left as they are. Marking the conversion Completed makes
            // the editor use this result instead of running its own conversion.
            string s = e.Value as string;
            if (!string.IsNullOrEmpty(s)) {
                e.Value = Translator.Translate(s);
            }
            e.ConvertingStatus = ConvertingStatus.Completed;
        }

        /// <summary>
        /// Initializes things related to row selection.
        /// </summary>
        private void InitializeSelection()
        {
            // Row selection replaces the designer's Cell mode, so the selection region lists whole
            // grid rows, which GetSelectedColumns turns into column indices.
            grid.SelectionMode = GridSelectionMode.Row;
            SelectionBase selection = grid.Selection as SelectionBase;
            if (selection != null) {
                // Selection_SelectionChanged keeps the move, remove, delete and combine buttons in
                // step with each selection change.
                selection.Border = selection.Border.SetWidth(1);
                selection.SelectionChanged += Selection_SelectionChanged;
            }
        }
        #endregion Initializing

        #region Updating

        /// <summary>
        /// Updates the button states when the grid selection changes
        /// </summary>
        private void Selection_SelectionChanged(object sender, RangeRegionChangedEventArgs e)
        {
            try {
                // Exceptions are swallowed so that a selection change can never fail in the grid's
                // event code.
                UpdateButtonStates();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Updates the view
        /// </summary>
        public void UpdateView()
        {
            // Before OnLoad, or after disposal, no control is touched. The property setters call
            // this freely.
            if (IsDisposed || !m_Initialized) {
                return;
            }

            try {
                // While this is true, checkBoxGroup_CheckedChanged and the definition's selection
                // event return at once. Setting checkBoxGroup.Checked below would otherwise write
                // back into the definition and start another rebuild.
                m_Updating = true;

                // Group
                if (ListDefinition != null) {
                    // A definition that cannot be grouped forces the checkbox off and disabled.
                    // Otherwise the checkbox mirrors IsGrouped.
                    if (ListDefinition.IsGroupable) {
                        checkBoxGroup.Enabled = true;
                        checkBoxGroup.Checked = ListDefinition.IsGrouped;
                    }
                    else {
                        checkBoxGroup.Enabled = false;
                        checkBoxGroup.Checked = false;
                    }
                }

                // UpdateGrid cuts the grid down to its header and rebuilds the rows, which loses
                // the selection. The active cell is stored first and focused again afterwards, if
                // the rebuilt grid still has that row.
                Position activePos = grid.Selection.ActivePosition;
                UpdateGrid();
                if (activePos != Position.Empty) {
                    grid.Selection.Focus(activePos, true);
                }

                // Object variables selection list
                listViewProperties.HideUsedColumns = checkBoxHideUsedColumns.Checked;
                listViewProperties.ShowVariables = checkBoxShowVariable.Checked;
                listViewProperties.UpdateView();

                // Button enable states
                UpdateButtonStates();
            }
            catch (Exception) {
            }
            // This sits outside the try, so an exception anywhere above cannot leave m_Updating
            // set and block later events.
            m_Updating = false;
        }

        /// <summary>
        /// Updates the enable states of buttons.
        /// </summary>
        private void UpdateButtonStates()
        {
            // button ">" is enabled if there are selected items in the left list
            if ((listViewProperties.SelectedItems != null) && (listViewProperties.SelectedItems.Count > 0)) {
                // The same rule as in listViewProperties_SelectedIndexChanged, applied again here
                // after a rebuild.
                buttonAddSelectedColumns.Enabled = true;
            }
            else {
                buttonAddSelectedColumns.Enabled = false;
            }

            // button ">>" is enabled if there are items to select in the left list
            if (listViewProperties.Items.Count == 0) {
                buttonAddAllColumns.Enabled = false;
            }
            else {
                buttonAddAllColumns.Enabled = true;
            }

            // button "<<" is enabled if there are columns in the table
            if (grid.RowsCount == 1) {
                // One row means only the header row is left, so there is nothing to remove.
                buttonRemoveAllColumns.Enabled = false;
            }
            else {
                buttonRemoveAllColumns.Enabled = true;
            }

            // Single line buttons
            try {
                // The list is sorted, so the first and last checks below only test whether any
                // selected entry is the first or the last column.
                List<int> selectedColumns = GetSelectedColumns();

                // button combine multiple columns
                if (selectedColumns.Count > 1) {
                    buttonCombineColumns.Enabled = true;
                }
                else {
                    buttonCombineColumns.Enabled = false;
                }

                if (selectedColumns.Count > 0) {
                    buttonRemoveSelectedColumns.Enabled = true;
                    buttonDeleteColumns.Enabled = true;
                    // Column 0 is already at the top and cannot move up. If it is one of several
                    // selected columns, the whole block stays put.
                    if (selectedColumns.Contains(0)) {
                        buttonMoveColumnsUp.Enabled = false;
                    }
                    else {
                        buttonMoveColumnsUp.Enabled = true;
                    }

                    // The last column index is the data row count minus one. For example, 4
                    // columns give RowsCount 5 and index 5 - 1 - 1 = 3.
                    if (selectedColumns.Contains(grid.RowsCount - grid.FixedRows - 1)) {
                        buttonMoveColumnsDown.Enabled = false;
                    }
                    else {
                        buttonMoveColumnsDown.Enabled = true;
                    }
                }
                else {
                    buttonRemoveSelectedColumns.Enabled = false;
                    buttonDeleteColumns.Enabled = false;
                    buttonMoveColumnsUp.Enabled = false;
                    buttonMoveColumnsDown.Enabled = false;
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Updates the column selection grid
        /// </summary>
        private void UpdateGrid()
        {
            try {
                // Setting RowsCount to FixedRows drops every data row, including cells whose
                // borders grid_DragOver coloured. That is why the drag handlers call this to clear
                // their markers.
                grid.RowsCount = grid.FixedRows;
                if (ListDefinition == null || ListDefinition.View == null) {
                    return;
                }
                grid.RowsCount += ListDefinition.View.Columns.Count;
                // Content cells read the view's main cell in this position row. A negative or
                // invalid index leaves them empty through IsValidPosition in CreateContentCell.
                int positionRow = ListDefinition.View.GetPositionRowIndex();
                int row = 1;
                // Each column goes to the grid row one below its index, because row 0 is the
                // header.
                for (int column = 0; column < ListDefinition.View.Columns.Count; column++) {
                    AddColumnToGrid(row++, column, positionRow);
                }
                // The function column is shown only while grouping is switched on. Its cells are
                // still created and read back when it is hidden.
                if (checkBoxGroup.Checked) {
                    grid.Columns[GroupColumn].Visible = true;
                }
                else {
                    grid.Columns[GroupColumn].Visible = false;
                }

                // Only data rows are scaled. The header row keeps the height it got from
                // AutoSizeCells in InitializeGrid.
                if (SharedResources.dpi_scale != 1) {
                    for (int cntr = grid.FixedRows; cntr < grid.Rows.Count; cntr++) {
                        grid.Rows[cntr].Height = (int)(grid.Rows[cntr].Height * SharedResources.dpi_scale);
                    }
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Add a column to the grid.
        /// </summary>
        private void AddColumnToGrid(int row, int column, int positionRow)
        {
            try {
                // Row header
                RowHeader rowHeader = new RowHeader(column == -1 ? "+" : row.ToString());
                rowHeader.ResizeEnabled = false;
                // Removing the Unselectable controller lets the row header take part in the row
                // selection.
                rowHeader.RemoveController(SourceGrid.Cells.Controllers.Unselectable.Default);

                // Column properties
                FlexListColumnProperties columnProperties = null;
                // An index outside the view leaves columnProperties null, so the row gets an empty
                // heading, unchecked boxes and an empty function.
                if (ListDefinition.View.Columns.IsValidIndex(column)) {
                    columnProperties = (FlexListColumnProperties)ListDefinition.View.Columns[column];
                }

                // Add cells
                grid[row, 0] = rowHeader;
                grid[row, HeadingColumn] = CreateHeadingCell(columnProperties);
                grid[row, ContentColumn] = CreateContentCell(column, positionRow);
                grid[row, VisibleColumn] = new SourceGrid.Cells.CheckBox("", columnProperties != null && columnProperties.Visible);
                grid[row, AutoWrapColumn] = new SourceGrid.Cells.CheckBox("", columnProperties != null && columnProperties.AutoWrap);
                // The stored function name is turned into its display key. For example, "sum"
                // becomes "~GroupFunctionSum", and an empty or unknown name shows as the "group"
                // entry.
                grid[row, GroupColumn] = new Cell(
                    columnProperties == null ? "" : CreateFunctionDisplay(columnProperties.GroupFunction), m_GroupFunctionEditor);
                grid[row, GroupColumn].View = SourceGrid.Cells.Views.ComboBox.Default;
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Create cell for heading
        /// </summary>
        private ICell CreateHeadingCell(FlexListColumnProperties column)
        {
            // The heading editor shows the value translated, while the cell value stays the raw
            // heading.
            Cell cell = new Cell(column == null ? "" : column.Heading, m_HeadingEditor);
            cell.View = new AbstractControlTable.LayeredCellView(cell);
            return cell;
        }

        /// <summary>
        /// create cell for contents
        /// </summary>
        /// <param name="column"></param>
        /// <param name="positionRow"></param>
        /// <returns></returns>
        private ICell CreateContentCell(int column, int positionRow)
        {
            string value = "";
            // The content is the main cell's Content taken as a string. A non-string content shows
            // as null.
            if (ListDefinition.View.IsValidPosition(positionRow, column)) {
                value = ListDefinition.View.GetMainCell(positionRow, column).Content as string;
            }
            Cell cell = new Cell(value, m_ContentEditor);
            cell.View = new AbstractControlTable.LayeredCellView(cell);
            return cell;
        }

        /// <summary>
        /// Update a column with the grid data.
        /// </summary>
        /// <param name="row">Grid row</param>
        public void UpdateColumnWithGridData(int row)
        {
            try {
                // Get column
                if (row < 0 || row >= grid.RowsCount) {
                    return;
                }

                // Row r maps to view column r - 1. Row 0 is the header, so it gives -1 and is
                // rejected, as is a row beyond the view's columns.
                int column = row - 1;
                if (column < 0 || column >= ListDefinition.View.Columns.Count) {
                    return;
                }
                FlexListColumnProperties columnProperties = (FlexListColumnProperties)ListDefinition.View.Columns[column];
                // The snapshot taken before any write lets IsEqualTo below tell whether the user
                // actually changed something.
                IColumnProperties copy = columnProperties.CreateCopy();

                // Get cells for row
                ICellVirtual[] cells = grid.GetCellsAtRow(row);

                // Read values from cells
                if (cells.Length > HeadingColumn && cells[HeadingColumn] != null) {
                    // The checkbox cells hold bool values, while the heading, content and function
                    // cells hold strings, so each cast matches the cell type created in
                    // AddColumnToGrid.
                    columnProperties.Heading = (string)((Cell)cells[HeadingColumn]).Value;
                }
                if (cells.Length > VisibleColumn && cells[VisibleColumn] != null) {
                    columnProperties.Visible = (bool)((Cell)cells[VisibleColumn]).Value;
                }
                if (cells.Length > AutoWrapColumn && cells[AutoWrapColumn] != null) {
                    columnProperties.AutoWrap = (bool)((Cell)cells[AutoWrapColumn]).Value;
                }
                if (cells.Length > GroupColumn && cells[GroupColumn] != null) {
                    // The displayed key is mapped back to a function name. A blank or unknown
                    // display falls back to "group".
                    columnProperties.GroupFunction = ExtractFunctionFromDisplay((string)((Cell)cells[GroupColumn]).Value);
                }
                string oldContent = null;
                string content = null;
                int positionRow = ListDefinition.View.GetPositionRowIndex();
                // The content is written only when the view has a position row. A missing content
                // cell writes null into the main cell.
                if (positionRow >= 0) {
                    CellBase cell = ListDefinition.View.GetMainCell(positionRow, column);
                    oldContent = cell.Content as string;
                    if (cells.Length > ContentColumn && cells[ContentColumn] != null) {
                        content = (string)((Cell)cells[ContentColumn]).Value;
                    }
                    cell.Content = content;
                }

                // ColumnsChanged fires only when a property or the content really differs, so
                // committing an edit without changes raises nothing.
                if (!columnProperties.IsEqualTo(copy) || !string.Equals(oldContent, content)) {
                    OnColumnsChanged();
                }
            }
            catch (Exception) {
            }
        }
        #endregion Updating

        #region Event handlers

        /// <summary>
        /// Marks the control as fully loaded
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // From here on UpdateView works. This is the first time the grid is filled with data.
            m_Initialized = true;
            UpdateView();
            base.OnLoad(e);
        }

        /// <summary>
        /// The object selection changed.
        /// </summary>
        private void m_ListDefinition_ObjectSelectionChanged(object sender, EventArgs e)
        {
            try {
                // Events that arrive while this control is rebuilding are ignored.
                if (m_Updating) {
                    return;
                }
                UpdateView();
            }
            catch (Exception) {
            }
            UpdateView();
        }

        /// <summary>
        /// Changed the group checkbox
        /// </summary>
        private void checkBoxGroup_CheckedChanged(object sender, EventArgs e)
        {
            try {
                // The programmatic checkbox changes made during UpdateView are not treated as user
                // input.
                if (m_Updating) {
                    return;
                }
                if (ListDefinition != null) {
                    ListDefinition.IsGrouped = checkBoxGroup.Checked;
                    // When grouping is switched on, each column without a function gets the first
                    // one, "group", so no column is grouped with an empty function.
                    if (ListDefinition.IsGrouped) {
                        foreach (FlexListColumnProperties columnProperties in ListDefinition.View.Columns) {
                            if (string.IsNullOrEmpty(columnProperties.GroupFunction)) {
                                columnProperties.GroupFunction = m_GroupFunctions[0];
                            }
                        }
                    }
                    UpdateView();
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Invokes the dialog for defining sorting and grouping order.
        /// </summary>
        private void buttonSorting_Click(object sender, EventArgs e)
        {
            try {
                if (ListDefinition == null || ListDefinition.View == null) {
                    return;
                }
                // A groupable definition edits its view in the single-level sorting dialog.
                // Otherwise the multi-level dialog gets the definition and the root object. The
                // grid is not rebuilt afterwards.
                if (ListDefinition.IsGroupable) {
                    using (FlexListSortingDialog dialog = new FlexListSortingDialog(ListDefinition.View)
                    {
                        Translator = Translator
                    }) {
                        dialog.ShowDialog();
                    }
                }
                else {
                    using (FlexListSortingMultiLevelDialog dialog = new FlexListSortingMultiLevelDialog(ListDefinition, RootObject)
                    {
                        Translator = Translator
                    }) {
                        dialog.ShowDialog();
                    }
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Combine selected columns
        /// </summary>
        private void buttonCombineColumns_Click(object sender, EventArgs e)
        {
            try {
                if (ListDefinition == null || ListDefinition.View == null) {
                    return;
                }
                List<int> selectedColumns = GetSelectedColumns();
                if (selectedColumns.Count < 2) {
                    return;
                }

                // Dialog.
                string columnHeading = ListDefinition.View.GetColumnHeading(selectedColumns[0]);
                // The heading of the first, lowest-index selected column is offered as the
                // default. The separator used the last time is offered again.
                ColumnCombinationDialog dialog = new ColumnCombinationDialog {
                    ColumnHeading = columnHeading,
                    Separator = m_Separator,
                    Translator = Translator
                };
                // Cancelling leaves the columns and the remembered separator unchanged.
                if (dialog.ShowDialog() != DialogResult.OK) {
                    return;
                }
                // The remembered separator is updated only after OK and becomes the default for
                // the next combination.
                m_Separator = dialog.Separator;

                // Combine columns
                ListDefinition.View.CombineColumns(selectedColumns, dialog.ColumnHeading, 
                    dialog.CombinationMethod, dialog.Separator);
                OnColumnsChanged();
                UpdateView();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Add an empty column
        /// </summary>
        private void buttonAddColumn_Click(object sender, EventArgs e)
        {
            try {
                if (listViewProperties.SelectedItems == null) {
                    return;
                }
                if (ListDefinition == null || ListDefinition.View == null) {
                    return;
                }
                // The column gets a null heading and no property, so its content is filled in
                // later from the grid.
                ListDefinition.View.AddNewPropertyColumn(null, null);
                OnColumnsChanged();
                UpdateView();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Delete selected columns.
        /// </summary>
        private void buttonDeleteColumns_Click(object sender, EventArgs e)
        {
            // Deleting and removing selected columns do exactly the same thing.
            buttonRemoveSelectedColumns_Click(null, null);
        }

        private void listViewProperties_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click adds the whole current selection of the list, just like the ">"
            // button.
            buttonAddSelectedColumns_Click(sender, e);
        }

        private void listViewProperties_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This only affects the ">" button. The other buttons depend on the grid selection and
            // are handled by UpdateButtonStates.
            if ((listViewProperties.SelectedItems != null) && (listViewProperties.SelectedItems.Count > 0)) {
                buttonAddSelectedColumns.Enabled = true;
            }
            else {
                buttonAddSelectedColumns.Enabled = false;
            }
        }

        /// <summary>
        /// Add selected columns
        /// </summary>
        private void buttonAddSelectedColumns_Click(object sender, EventArgs e)
        {
            try {
                if (listViewProperties.SelectedItems == null) {
                    return;
                }
                if (ListDefinition == null || ListDefinition.View == null) {
                    return;
                }

                // Counts the columns appended, so the same number of bottom rows can be selected
                // after the rebuild.
                int added = 0;
                foreach (object item in listViewProperties.SelectedItems) {
                    ListViewItem listItem = (ListViewItem)item;
                    FlexListProperty property = listItem.Tag as FlexListProperty;
                    if (property != null) {
                        string groupFunction = null;
                        // A property named "quantity", in any letter case, starts with "sum" as
                        // its group function. All others get none.
                        if (string.Equals(property.Name, "quantity", StringComparison.OrdinalIgnoreCase)) {
                            // Default function for quantity is "sum"
                            groupFunction = "sum";
                        }
                        ListDefinition.View.AddNewPropertyColumn(property.DisplayName, property.Name, groupFunction);
                        // Each new column is last in the view, so its index is Count - 1 when its
                        // width and variable colour are set.
                        AdjustWidthToHeading(ListDefinition.View.Columns.Count - 1);
                        UpdateVariableProperty(property, ListDefinition.View.Columns.Count - 1);
                        added++;
                    }
                }
                OnColumnsChanged();
                UpdateView();
                // New columns end up in the bottom rows. For example, with 5 columns and 2 added,
                // RowsCount is 8 and rows 7 and 6 are selected.
                for (int cntr = 0; cntr < added; cntr++) {
                    grid.Selection.SelectRow(grid.RowsCount - 1 - cntr, true);
                }
                // Scrolls the grid so the last added row is visible.
                grid.ShowCell(new Position(grid.RowsCount - 1, 0), false);
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Add all columns
        /// </summary>
        private void buttonAddAllColumns_Click(object sender, EventArgs e)
        {
            try {
                if (listViewProperties.Items.Count == 0) {
                    return;
                }
                if (ListDefinition == null || ListDefinition.View == null) {
                    return;
                }

                // Every entry in the list is appended in list order, with the same "quantity"
                // default, width and colour handling as the ">" button.
                foreach (object item in listViewProperties.Items) {
                    ListViewItem listItem = (ListViewItem)item;
                    FlexListProperty property = listItem.Tag as FlexListProperty;
                    if (property != null) {
                        string groupFunction = null;
                        if (string.Equals(property.Name, "quantity", StringComparison.OrdinalIgnoreCase)) {
                            // Default function for quantity is "sum"
                            groupFunction = "sum";
                        }
                        ListDefinition.View.AddNewPropertyColumn(property.DisplayName, property.Name, groupFunction);
                        AdjustWidthToHeading(ListDefinition.View.Columns.Count - 1);
                        UpdateVariableProperty(property, ListDefinition.View.Columns.Count - 1);
                    }
                }
                OnColumnsChanged();
                UpdateView();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Remove the selected columns.
        /// </summary>
        private void buttonRemoveSelectedColumns_Click(object sender, EventArgs e)
        {
            try {
                if (ListDefinition == null || ListDefinition.View == null) {
                    return;
                }

                List<int> selectedColumns = GetSelectedColumns();
                // Columns are removed from the highest index down, so earlier removals do not
                // shift the indices still to come. For example, with [1, 3] column 3 goes first,
                // then column 1.
                for (int cntr = selectedColumns.Count - 1; cntr >= 0; cntr--) {
                    ListDefinition.View.Columns.RemoveAt(selectedColumns[cntr]);
                }
                OnColumnsChanged();
                UpdateView();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Remove all columns.
        /// </summary>
        private void buttonRemoveAllColumns_Click(object sender, EventArgs e)
        {
            try {
                if (ListDefinition == null || ListDefinition.View == null) {
                    return;
                }
                // A grid with only the header row means there is nothing to remove.
                if (grid.RowsCount == grid.FixedRows) {
                    return;
                }
                // The grid is not rebuilt inside the loop, so the count stays the number of data
                // rows. Removing index 0 that often empties the column list.
                for (int cntr = 0; cntr < grid.RowsCount - grid.FixedRows; cntr++) {
                    ListDefinition.View.Columns.RemoveAt(0);
                }
                OnColumnsChanged();
                UpdateView();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Allow drop on grid.
        /// </summary>
        private void grid_DragEnter(object sender, DragEventArgs e)
        {
            try {
                // Only a dragged FlexListProperty is accepted, and it is always copied, never
                // moved.
                if (e.Data.GetDataPresent(typeof(FlexListProperty))) {
                    e.Effect = DragDropEffects.Copy;
                }
                else {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Drag-drop onto grid.
        /// </summary>
        private void grid_DragDrop(object sender, DragEventArgs e)
        {
            try {
                FlexListProperty property = e.Data.GetData(typeof(FlexListProperty)) as FlexListProperty;
                if (property != null) {
                    string groupFunction = null;
                    if (string.Equals(property.Name, "quantity", StringComparison.OrdinalIgnoreCase)) {
                        // Default function for quantity is "sum"
                        groupFunction = "sum";
                    }
                    int position;
                    // m_DropIndex comes from grid_DragOver. Below the last row it equals RowsCount
                    // and the property is appended. For example, dropping on grid row 2 inserts it
                    // at column index 1, before the second column.
                    if (m_DropIndex == grid.RowsCount) {
                        ListDefinition.View.AddNewPropertyColumn(property.DisplayName, property.Name,
                            groupFunction);
                        position = ListDefinition.View.Columns.Count - 1;
                    }
                    else {
                        ListDefinition.View.InsertNewPropertyColumn(m_DropIndex - 1,
                            property.DisplayName, property.Name, groupFunction);
                        position = m_DropIndex - 1;
                    }
                    AdjustWidthToHeading(position);
                    UpdateVariableProperty(property, position);
                    OnColumnsChanged();
                    UpdateView();
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Show a line where the drop is going to happen.
        /// </summary>
        private void grid_DragOver(object sender, DragEventArgs e)
        {
            try {
                int oldDropIndex = m_DropIndex;
                // Screen coordinates are converted to grid client coordinates before the row
                // lookup.
                Point p = grid.PointToClient(new Point(e.X, e.Y));
                int? row = grid.Rows.RowAtPoint(p.Y);
                if (row != null) {
                    // A pointer over the header row counts as row 1, so the property is inserted
                    // at the top. Outside any row, RowsCount means append.
                    m_DropIndex = row != 0 ? (int)row : 1;
                }
                else {
                    m_DropIndex = grid.RowsCount;
                }
                // The grid is rebuilt only when the target row changes, because UpdateGrid drops
                // every row and its cells.
                if (m_DropIndex != oldDropIndex) {
                    UpdateGrid();
                    // The heading and content columns, 1 and 2, get a dark blue line above the
                    // target row. If no cell is found, no top line is drawn.
                    for (int cntr = grid.FixedColumns; cntr < grid.FixedColumns + 2; cntr++) {
                        ICellVirtual cell = grid.GetCell(m_DropIndex, cntr);
                        if (cell != null) {
                            RectangleBorder border = (RectangleBorder)cell.View.Border;
                            border.Top = new BorderLine(Color.DarkBlue, 1);
                            cell.View.Border = border;
                        }
                        // Below the first data row, the row above also gets a bottom line, so the
                        // drop gap shows on both sides.
                        if (m_DropIndex > grid.FixedRows) {
                            cell = grid.GetCell(m_DropIndex - 1, cntr);
                            RectangleBorder border = (RectangleBorder)cell.View.Border;
                            border.Bottom = new BorderLine(Color.DarkBlue, 1);
                            cell.View.Border = border;
                        }
                    }
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Restore drop cell for drop index.
        /// </summary>
        private void grid_DragLeave(object sender, EventArgs e)
        {
            // Rebuilding the grid removes the drop marker lines left by grid_DragOver.
            UpdateGrid();
        }

        /// <summary>
        /// Moves the selected columns up by one step.
        /// </summary>
        private void buttonMoveColumnsUp_Click(object sender, EventArgs e)
        {
            try {
                if (ListDefinition == null || ListDefinition.View == null) {
                    return;
                }
                RangeRegion selectedRange = grid.Selection.GetSelectionRegion();
                // If the first data row is selected, nothing moves, so a selected block keeps its
                // spacing.
                if (selectedRange.ContainsRow(grid.FixedRows)) {
                    // Already on top
                    return;
                }
                int[] rowsIndex = selectedRange.GetRowsIndex();
                if (rowsIndex.Length == 0) {
                    return;
                }

                // Rows are handled in ascending order, so adjacent selected rows move up together.
                // For example, columns 2 and 3 trade places with 1 and then with 2 and end up at 1
                // and 2.
                for (int cntr = 0; cntr < rowsIndex.Length; cntr++) {
                    // -1 for grid offset
                    int column = rowsIndex[cntr] - 1;
                    if (column > 0) {
                        ListDefinition.View.ExchangeColumns(column, column - 1);
                    }
                }
                OnColumnsChanged();
                UpdateView();
                // The selection is shifted one row up so it stays on the moved columns.
                RestoreSelection(selectedRange, -1);
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Moves the selected columns down by one step.
        /// </summary>
        private void buttonMoveColumnsDown_Click(object sender, EventArgs e)
        {
            try {
                if (ListDefinition == null || ListDefinition.View == null) {
                    return;
                }
                RangeRegion selectedRange = grid.Selection.GetSelectionRegion();
                // If the last data row is selected, nothing moves.
                if (selectedRange.ContainsRow(grid.RowsCount - grid.FixedRows)) {
                    // Already at bottom
                    return;
                }
                int[] rowsIndex = selectedRange.GetRowsIndex();
                if (rowsIndex.Length == 0) {
                    return;
                }

                // Rows are handled in descending order, so a block of adjacent rows moves down
                // without one selected column swapping with another.
                for (int cntr = rowsIndex.Length - 1; cntr >= 0; cntr--) {
                    // -1 for grid offset
                    int column = rowsIndex[cntr] - 1;
                    if (column < ListDefinition.View.Columns.Count - 1) {
                        ListDefinition.View.ExchangeColumns(column, column + 1);
                    }
                }
                OnColumnsChanged();
                UpdateView();
                // The selection is shifted one row down so it follows the moved columns.
                RestoreSelection(selectedRange, 1);
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Switch on/off "hide used columns".
        /// </summary>
        private void checkBoxHideUsedColumns_CheckedChanged(object sender, EventArgs e)
        {
            try {
                // The list is refreshed at once, so used properties disappear or reappear without
                // a full rebuild.
                listViewProperties.HideUsedColumns = checkBoxHideUsedColumns.Checked;
                listViewProperties.UpdateView();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Switch on/off "show variables".
        /// </summary>
        private void checkBoxShowVariable_CheckedChanged(object sender, EventArgs e)
        {
            try {
                // Only the property is set here. UpdateView copies the checkbox again on every
                // rebuild.
                listViewProperties.ShowVariables = checkBoxShowVariable.Checked;
            }
            catch (Exception) {
            }
        }
        #endregion Event handlers

        #region Public methods
        /// <summary>
        /// Remove the selected columns.
        /// </summary>
        public void RemoveSelectedColumns()
        {
            // Public entry point for removing the selected columns, used outside the control. It
            // runs the same code as the "<" button.
            buttonRemoveSelectedColumns_Click(null, null);
        }

        public void RemoveExistingColumn()
        {
            // Same as RemoveSelectedColumns.
            RemoveSelectedColumns();
        }
        #endregion Public methods

        #region Helper methods

        /// <summary>
        /// Restore cell selection to previous selection shifted by shift.
        /// </summary>
        private void RestoreSelection(RangeRegion selectedRange, int shift)
        {
            foreach (Range range in selectedRange) {
                Range movedRange = range;
                // Each selected range is moved to start shift rows away from its old start, in the
                // same column.
                movedRange.MoveTo(new Position(range.Start.Row + shift, range.Start.Column));
                grid.Selection.SelectRange(movedRange, true);
            }
        }

        /// <summary>
        /// Create representation of grouping function to display in center grid
        /// </summary>
        private string CreateFunctionDisplay(string textKey)
        {
            // An empty name shows as the first display key, "~GroupFunctionGroup".
            if (string.IsNullOrEmpty(textKey)) {
                return groupFunctionDisplayStrings[0];
            }
            for (int cntr = 0; cntr < m_GroupFunctions.Length; cntr++) {
                if (string.Equals(textKey, m_GroupFunctions[cntr], StringComparison.Ordinal)) {
                    return groupFunctionDisplayStrings[cntr];
                }
            }
            // An unknown name also falls back to the "group" display, so the combo cell always
            // holds a listed entry.
            return groupFunctionDisplayStrings[0];
        }

        /// <summary>
        /// Extract key from display string
        /// </summary>
        private string ExtractFunctionFromDisplay(string visible)
        {
            // The inverse of CreateFunctionDisplay. An empty display or one that is not listed
            // gives "group".
            if (string.IsNullOrEmpty(visible)) {
                return m_GroupFunctions[0];
            }
            for (int cntr = 0; cntr < m_GroupFunctions.Length; cntr++) {
                if (string.Equals(visible, groupFunctionDisplayStrings[cntr], StringComparison.Ordinal)) {
                    return m_GroupFunctions[cntr];
                }
            }
            return m_GroupFunctions[0];
        }

        /// <summary>
        /// Get the currently selected columns sorted by row index.
        /// </summary>
        private List<int> GetSelectedColumns()
        {
            // The selection region lists grid row indices. Each is turned into a view column index
            // by subtracting 1 for the header row.
            int[] selectedRows = grid.Selection.GetSelectionRegion().GetRowsIndex();
            if (selectedRows.Length == 0) {
                return new List<int>(0);
            }
            List<int> selectedColumns = new List<int>();
            for (int cntr = 0; cntr < selectedRows.Length; cntr++) {
                // -1 for grid offset
                selectedColumns.Add(selectedRows[cntr] - 1);
            }
            // Sorting ascending is what the reverse-order removal and the first and last checks in
            // UpdateButtonStates rely on.
            selectedColumns.Sort();
            return selectedColumns;
        }

        /// <summary>
        /// If the property is a variable, then give it a differnt foreground colour.
        /// </summary>
        private void UpdateVariableProperty(FlexListProperty property, int column)
        {
            try {
                if (property == null || property.Name == null) {
                    return;
                }
                // Only property names starting with "link[", in any letter case, are coloured.
                // Everything else is left as it is.
                if (!property.Name.StartsWith("link[", StringComparison.OrdinalIgnoreCase)) {
                    return;
                }
                if (!ListDefinition.View.Columns.IsValidIndex(column)) {
                    return;
                }
                // The blue colour is set on the view's main cell in the position row, so it
                // belongs to the list definition, not to this grid.
                ListDefinition.View.GetMainCell(ListDefinition.View.GetPositionRowIndex(), column).ForeColor = Color.Blue;
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Set width to heading text width + padding.
        /// </summary>
        private void AdjustWidthToHeading(int column)
        {
            try {
                if (!ListDefinition.View.Columns.IsValidIndex(column)) {
                    return;
                }
                // A view without header rows has no heading cell to measure, so the width is left
                // as it is.
                if (ListDefinition.View.GetNumberOfHeaderRows() == 0) {
                    return;
                }

                FlexListColumnProperties columnProperties = (FlexListColumnProperties)ListDefinition.View.Columns[column];
                // The translated heading is measured, because that is the text the list shows.
                string properHeading = Translator != null ? Translator.Translate(columnProperties.Heading) : columnProperties.Heading;
                // The measuring font is built from the effective style of the column's cell in row
                // 0 and disposed after measuring.
                CellStyle cellStyle = ListDefinition.View.GetMainCell(0, column).GetEffectiveCellStyle();
                using (Font font = new Font(cellStyle.FontFamily,
                        (float)cellStyle.FontSize, GraphicsUnit.Point)) {
                    Size textSize = TextRenderer.MeasureText(properHeading, font);
                    // Ten percent padding is added to the measured width. For example, a 80 px
                    // heading gives 88, and anything below ColumnProperties.MinimumWidth is raised
                    // to that minimum.
                    double width = textSize.Width * 1.1;
                    if (width < ColumnProperties.MinimumWidth) {
                        width = ColumnProperties.MinimumWidth;
                    }
                    columnProperties.Width = width;
                }
            }
            catch (Exception) {
            }
        }
        #endregion Helper methods
    }
}
