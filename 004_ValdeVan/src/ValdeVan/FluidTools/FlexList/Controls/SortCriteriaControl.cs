/*
 * A WinForms user control edits an ordered list of sort criteria in a SourceGrid: one row per
 * criterion, with combo-box cells for the column, the direction and the sort type, and buttons to
 * add, copy, delete and reorder rows. Data moves into the grid through UpdateView and UpdateGrid,
 * which rebuild every row from SortCriteria. It moves back through UpdateData, which rebuilds
 * SortCriteria from the cell texts. Grid row r (r ≥ 1, because row 0 is the fixed header) stands
 * for list index r − 1, and every button handler depends on that mapping. The file also holds a
 * display-translation helper and a one-field text dialog.
 */
using ValdeVan.Common;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.FlexList.Controls.Dialogs;
using DevAge.ComponentModel;
using DevAge.Drawing;
using GalriVia;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Selection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SortCriterion = ValdeVan.FluidTools.FlexList.Base.FlexListSortInfo;
using SortType = ValdeVan.FluidTools.FlexList.Base.FlexListSortParameters;
using EditableMode = SourceGrid.Cells.Editors.EditableMode;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    public class SortCriteriaControl : UserControl
    {
        private IContentTranslator m_Translator;
        /// <summary>
        /// Stays false until OnLoad, so UpdateView ignores calls made before the control is loaded,
        /// such as setting Translator during setup.
        /// </summary>
        private bool viewReady = false;
        private FlexListSortCriteriaList m_sortCriteria;
        /// <summary>
        /// Column names offered in the first combo box; a criterion's ColumnIndex is an index into
        /// this list, and UpdateData maps names back to indexes with IndexOf on it.
        /// </summary>
        private List<string> m_viewColumns = new List<string>();

        /// <summary>
        /// Cell editors shared by all rows; CreateCellEditors replaces them, and AddCriteriaToGrid
        /// hands rows whichever instances are current at that moment.
        /// </summary>
        private SourceGrid.Cells.Editors.ComboBox stringComboBox;
        private SourceGrid.Cells.Editors.ComboBox bitComboBox;
        private SourceGrid.Cells.Editors.ComboBox sortOrderComboBox;

        private IContainer components;
        private Panel panelMain;
        private Button buttonMoveLayerDown;
        private Button buttonMoveLayerUp;
        private Button buttonCopySortingLayer;
        private Button buttonDeleteSortingLayer;
        private Button buttonAddSortingLayer;
        private SourceGrid.Grid grid;

        /// <summary>
        /// Index 0 means ascending and index 1 means descending; CreateSortOrderCell and
        /// GetCriteriaFromGrid both depend on this order.
        /// </summary>
        private readonly string[] m_SortOrder = new string[] { "A..Z", "Z..A" };

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FlexListSortCriteriaList SortCriteria
        {
            // Created lazily, so the getter never returns null even if nothing was assigned.
            get { return m_sortCriteria ?? (m_sortCriteria = new FlexListSortCriteriaList()); }
            set { m_sortCriteria = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IContentTranslator Translator
        {
            // Falls back to the nested translator, which goes through the program-language
            // resources only.
            get { return m_Translator ?? (m_Translator = new ProgramLanguageTranslator()); }
            set
            {
                m_Translator = value;
                // Re-renders so the column names pick up the new translator; before load the call
                // returns at once.
                UpdateView();
            }
        }

        public SortCriteriaControl()
        {
            // Must run before InitializeGrid, because the grid and the buttons are created here.
            InitializeComponent();
            SharedResources.TranslateControls(this);
            InitializeGrid();
            this.DoubleBuffered = true;
        }

        /// <summary>The sort criteria under the name the sorting dialog uses.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FlexListSortCriteriaList CriteriaList
        {
            get { return SortCriteria; }
            set { SortCriteria = value; }
        }

        /// <summary>The column headings offered as sort columns (SetViewProperties).</summary>
        public void SetExportColumnHeadings(IEnumerable<string> columnHeadings)
        {
            SetViewProperties(columnHeadings);
        }

        public void SetViewProperties(IEnumerable<string> viewColumns)
        {
            // A null argument keeps the previous column list rather than clearing it.
            if (viewColumns != null)
            {
                m_viewColumns = new List<string>(viewColumns);
                // Only the editors are rebuilt; rows already shown keep their cells until the next
                // UpdateView rebuilds them.
                CreateCellEditors();
            }
        }

        private void InitializeGrid()
        {
            try
            {
                grid.RowsCount = 1;
                grid.ColumnsCount = 4;
                grid.FixedRows = 1;
                grid.FixedColumns = 0;
                // Replaces the designer's EnableSort = true, because the order of the rows is
                // itself the sort priority and must not change by clicking a header.
                grid.EnableSort = false;
                // The first header spans two columns, covering the row-header column and the
                // column-name column.
                grid[0, 0] = CreateHeader("~LabelColumn", 2);
                grid[0, 2] = CreateHeader("~ColumnHeaderSortOrder");
                grid[0, 3] = CreateHeader("~ColumnHeaderSortMode");

                // At construction m_viewColumns is still empty, so the column combo starts without
                // entries until SetViewProperties is called.
                CreateCellEditors();

                grid.AutoSizeCells();
                grid.Columns[0].Width = 100;
                grid.Columns[1].Width = 200;
                grid.Columns[2].Width = 80;
                grid.Columns[3].Width = 100;
                // Scales the fixed widths for DPI, e.g. with dpi_scale 1.5 the widths 100, 200,
                // 80, 100 become 150, 300, 120, 150.
                if (SharedResources.dpi_scale != 1)
                {
                    for (int i = 0; i < grid.Columns.Count; i++)
                    {
                        grid.Columns[i].Width = (int)(grid.Columns[i].Width * SharedResources.dpi_scale);
                    }
                }
                grid.Controller.AddController(new SortCriteriaGridController(this));
                InitializeSelectionMode();
                // Keeps the enabled state of the buttons in step with the selected row.
                grid.Selection.SelectionChanged += new RangeRegionChangedEventHandler(Selection_SelectionChanged);
            }
            catch (Exception)
            { }
        }
        private SourceGrid.Cells.ColumnHeader CreateHeader(string textId, int columnSpan = 1)
        {
            // The text id is translated once, when the header is created.
            return new SourceGrid.Cells.ColumnHeader(SharedResources.TransProg(textId)) { ColumnSpan = columnSpan };
        }

        private void CreateCellEditors()
        {
            try
            {
                stringComboBox = new SourceGrid.Cells.Editors.ComboBox(typeof(string), m_viewColumns.ToArray(), true);
                stringComboBox.Control.FormattingEnabled = true;
                // The cell value stays the raw column name and only its displayed text is
                // translated, so GetCriteriaFromGrid can still find the value in m_viewColumns.
                stringComboBox.ConvertingValueToDisplayString += TranslateColumnName;
                stringComboBox.EditableMode = EditableMode.SingleClick | EditableMode.AnyKey;
                stringComboBox.Control.DropDownStyle = ComboBoxStyle.DropDownList;

                sortOrderComboBox = new SourceGrid.Cells.Editors.ComboBox(typeof(string), m_SortOrder, true);
                sortOrderComboBox.EditableMode = EditableMode.SingleClick | EditableMode.AnyKey;
                sortOrderComboBox.Control.DropDownStyle = ComboBoxStyle.DropDownList;

                List<string> sortTypeNames = new List<string>();
                // The sort-type cells hold DisplayName strings, which GetCriteriaFromGrid turns
                // back into a sort type with the explicit string conversion.
                foreach (SortType t in SortType.All)
                {
                    sortTypeNames.Add(t.DisplayName);
                }
                bitComboBox = new SourceGrid.Cells.Editors.ComboBox(typeof(string), sortTypeNames.ToArray(), true);
                bitComboBox.EditableMode = EditableMode.SingleClick | EditableMode.AnyKey | EditableMode.Focus;
                bitComboBox.Control.DropDownStyle = ComboBoxStyle.DropDownList;
                bitComboBox.Control.FormattingEnabled = true;
                bitComboBox.ConvertingValueToDisplayString += CellDisplayHelper.DisplayValueInProgramLanguage;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Null or empty values are left as they are, but the status is set to Completed in every
        /// case.
        /// </summary>
        private void TranslateColumnName(object sender, ConvertingObjectEventArgs e)
        {
            string str = e.Value as string;
            if (!string.IsNullOrEmpty(str))
            {
                e.Value = Translator.Translate(str);
            }
            e.ConvertingStatus = ConvertingStatus.Completed;
        }
        /// <summary>
        /// One row at a time is selected, and the selection border is hidden by setting its width
        /// to 0.
        /// </summary>
        private void InitializeSelectionMode()
        {
            grid.SelectionMode = GridSelectionMode.Row;
            grid.Selection.EnableMultSelection = false;
            SelectionBase selectionMode = grid.Selection as SelectionBase;
            if (selectionMode != null)
            {
                selectionMode.Border = selectionMode.Border.SetWidth(0);
            }
        }
        public void UpdateView()
        {
            if (this.IsDisposed || !viewReady)
            {
                return;
            }

            try
            {
                // Keeps the selected row number across the rebuild. E.g. with row 3 selected and 3
                // criteria, deleting one leaves RowsCount 3, so 3 < 3 fails and no row is
                // reselected.
                int selectedRow = GetSelectedRow();
                UpdateGrid();
                // Rejects the header row 0 and the -1 that GetSelectedRow returns when nothing is
                // selected.
                if (selectedRow > 0 && selectedRow < grid.RowsCount)
                {
                    grid.Selection.SelectRow(selectedRow, true);
                }
            }
            catch (Exception)
            { }
        }

        private void UpdateGrid()
        {
            try
            {
                // Cuts the grid down to the header row, removing every criterion row before they
                // are added again in list order.
                grid.RowsCount = grid.FixedRows;
                // With an empty list only the header remains and the DPI step is skipped.
                if (SortCriteria.Count == 0)
                    return;
                foreach (SortCriterion c in SortCriteria)
                    AddCriteriaToGrid(c);
                grid.Selection.EnableMultSelection = false;
                // Scales after AddCriteriaToGrid has added 2 pixels, e.g. a 20 px row becomes 22
                // and, with scale 1.25, then 27.
                if (SharedResources.dpi_scale != 1)
                {
                    for (int i = grid.FixedRows; i < grid.Rows.Count; i++)
                    {
                        grid.Rows[i].Height = (int)(grid.Rows[i].Height * SharedResources.dpi_scale);
                    }
                }
            }
            catch (Exception)
            { }
        }
        private void AddCriteriaToGrid(SortCriterion criterion)
        {
            try
            {
                // A null entry adds no row, so the rows after it are one position off from their
                // list index.
                if (criterion == null)
                    return;
                grid.RowsCount++;
                // The newly appended row is always the last one.
                int row = grid.RowsCount - 1;

                grid[row, 0] = CreateRowHeader(row);
                grid[row, 1] = CreateStringCell(criterion);
                grid[row, 2] = CreateSortOrderCell(criterion);
                grid[row, 3] = CreateBitCell(criterion);

                grid.Rows[grid.RowsCount - 1].Height += 2;
            }
            catch (Exception)
            { }
        }
        private RowHeader CreateRowHeader(int row)
        {
            RowHeader header = null;
            // Only the first criterion row is labelled as the primary sort key; every later row
            // gets the "then by" text.
            if (row == 1)
            {
                header = new RowHeader(SharedResources.TransProg("~LabelSortFirstBy"));
            }
            else
            {
                header = new RowHeader(SharedResources.TransProg("~LabelSortThenBy"));
            }
            // Lets a click on the row header select the whole row.
            header.AddController(new SourceGrid.Cells.Controllers.RowSelector());
            return header;
        }

        private SourceGrid.Cells.Cell CreateStringCell(SortCriterion criterion)
        {
            string stringValue = "";
            // A ColumnIndex at or beyond the column count shows an empty cell, which UpdateData
            // later drops because IndexOf finds no match.
            if (criterion != null && criterion.ColumnIndex < m_viewColumns.Count)
            {
                stringValue = m_viewColumns[criterion.ColumnIndex];
            }
            return new SourceGrid.Cells.Cell(stringValue, stringComboBox) { View = SourceGrid.Cells.Views.ComboBox.Default };
        }
        private ICell CreateSortOrderCell(SortCriterion criterion)
        {
            // Descending criteria show "Z..A" and all others show "A..Z".
            return new SourceGrid.Cells.Cell(criterion.Descending ? m_SortOrder[1] : m_SortOrder[0], sortOrderComboBox) { View = SourceGrid.Cells.Views.ComboBox.Default };
        }
        private ICell CreateBitCell(SortCriterion criterion)
        {
            return new SourceGrid.Cells.Cell(criterion.SortOrder.DisplayName, bitComboBox) { View = SourceGrid.Cells.Views.ComboBox.Default };
        }

        /// <summary>
        /// Clears the list first, so afterwards it holds only the rows that could be read back, in
        /// grid order.
        /// </summary>
        internal void UpdateData()
        {
            try
            {
                SortCriteria.Clear();
                for (int rowNr = grid.FixedRows; rowNr < grid.RowsCount; rowNr++)
                {
                    SortCriterion criterion = GetCriteriaFromGrid(rowNr);
                    if (criterion != null)
                    {
                        SortCriteria.Add(criterion);
                    }
                }
            }
            catch (Exception)
            { }
        }

        private SortCriterion GetCriteriaFromGrid(int row)
        {
            try
            {
                // The returned array is indexed by grid column: 1 is the column name, 2 the
                // direction, 3 the sort type.
                ICellVirtual[] cells = grid.GetCellsAtRow(row);

                string columnString = string.Empty;
                if (cells.Length > 1 && cells[1] != null)
                {
                    // Casts to Cell; a cell of another type throws, the catch below returns null,
                    // and the row is dropped.
                    columnString = (string)((SourceGrid.Cells.Cell)cells[1]).Value;
                }
                // Gives -1 for an empty or unknown name, which makes the row produce no criterion.
                int column = m_viewColumns.IndexOf(columnString);

                string isDesc = string.Empty;
                if (cells.Length > 2 && cells[2] != null)
                {
                    isDesc = (string)((SourceGrid.Cells.Cell)cells[2]).Value;
                }
                // Only a case-insensitive match with "Z..A" counts as descending; empty or any
                // other text means ascending.
                bool descending = m_SortOrder[1].Equals(isDesc, StringComparison.OrdinalIgnoreCase);

                string sortTypeString = string.Empty;
                if (cells.Length > 3 && cells[3] != null)
                {
                    sortTypeString = (string)((SourceGrid.Cells.Cell)cells[3]).Value;
                }
                // Relies on the explicit string conversion declared on the sort-type class; what
                // it returns for empty or unknown text decides the row's type, and if it throws
                // the row is dropped.
                SortType sortType = (SortType)sortTypeString;

                if (column != -1)
                {
                    return new SortCriterion(column, descending, sortType);
                }
            }
            catch (Exception)
            { }
            return null;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Must be set before UpdateView, otherwise this first render would be skipped as well.
            viewReady = true;
            UpdateView();
            base.OnLoad(e);
        }

        private void Selection_SelectionChanged(object sender, RangeRegionChangedEventArgs e)
        {
            try
            {
                int row = GetSelectedRow();
                // Only rows that stand for a criterion count. E.g. with 3 criteria and row 3
                // selected, move-down is disabled and move-up enabled; with row 1, move-up is
                // disabled.
                if (row > 0 && row <= SortCriteria.Count)
                {
                    if (row < SortCriteria.Count)
                    {
                        buttonMoveLayerDown.Enabled = true;
                    }
                    else
                    {
                        buttonMoveLayerDown.Enabled = false;
                    }
                    if (row > 1)
                    {
                        buttonMoveLayerUp.Enabled = true;
                    }
                    else
                    {
                        buttonMoveLayerUp.Enabled = false;
                    }
                    buttonCopySortingLayer.Enabled = true;
                    buttonDeleteSortingLayer.Enabled = true;
                }
                else
                {
                    buttonCopySortingLayer.Enabled = false;
                    buttonDeleteSortingLayer.Enabled = false;
                }
            }
            catch (Exception)
            { }
        }

        private void buttonAddSortingLayer_Click(object sender, EventArgs e)
        {
            try
            {
                // UpdateView then rebuilds the grid so the new criterion gets its own row.
                SortCriteria.Add(new SortCriterion(0));
                UpdateView();
            }
            catch (Exception)
            { }
        }

        private void buttonDeleteSortingLayer_Click(object sender, EventArgs e)
        {
            try
            {
                int row = GetSelectedRow();
                if (row > 0 && row <= SortCriteria.Count)
                {
                    // Grid row 2, for example, removes list index 1.
                    SortCriteria.RemoveAt(row - 1);
                    UpdateView();
                }
            }
            catch (Exception)
            { }
        }

        private void buttonCopySortingLayer_Click(object sender, EventArgs e)
        {
            try
            {
                int row = GetSelectedRow();
                if (row > 0 && row <= SortCriteria.Count)
                {
                    // The copy is inserted at the selected index, so the original moves one row
                    // down. UpdateView reselects the same row number, which now holds the copy.
                    SortCriteria.Insert(row - 1, SortCriteria[row - 1].CreateCopy());
                    UpdateView();
                }
            }
            catch (Exception)
            { }
        }

        private void buttonMoveLayerUp_Click(object sender, EventArgs e)
        {
            try
            {
                int row = GetSelectedRow();
                // Row 1 is excluded because it has nothing above it. E.g. row 3 swaps indexes 1
                // and 2, and row 2 is then selected so the selection follows the moved criterion.
                if (row > 1 && row <= SortCriteria.Count)
                {
                    SortCriterion criterion = SortCriteria[row - 2];
                    SortCriteria[row - 2] = SortCriteria[row - 1];
                    SortCriteria[row - 1] = criterion;
                    UpdateView();
                    grid.Selection.SelectRow(row - 1, true);
                }
            }
            catch (Exception)
            { }
        }

        private void buttonMoveLayerDown_Click(object sender, EventArgs e)
        {
            try
            {
                int row = GetSelectedRow();
                // row < Count makes sure a next criterion exists. E.g. row 1 swaps indexes 0 and
                // 1, and row 2 is then selected.
                if (row > 0 && row < SortCriteria.Count)
                {
                    SortCriterion criterion = SortCriteria[row - 1];
                    SortCriteria[row - 1] = SortCriteria[row];
                    SortCriteria[row] = criterion;
                    UpdateView();
                    grid.Selection.SelectRow(row + 1, true);
                }
            }
            catch (Exception)
            { }
        }

        private int GetSelectedRow()
        {
            try
            {
                // Takes the first selected row. With row selection and multi-selection off there
                // is at most one, and the header row gives 0, which callers reject.
                int[] rows = grid.Selection.GetSelectionRegion().GetRowsIndex();
                if (rows != null && rows.Length > 0)
                {
                    return rows[0];
                }
            }
            catch (Exception)
            { }
            // -1 stands for no selection, and also for a failure while reading the selection.
            return -1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: buttons across the top, the grid below anchored on all four sides, and
        /// the move buttons disabled at start. The designer's EnableSort and Cell selection mode
        /// are replaced later by InitializeGrid and InitializeSelectionMode.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(SortCriteriaControl));
            this.panelMain = new Panel();
            this.buttonMoveLayerDown = new Button();
            this.buttonMoveLayerUp = new Button();
            this.buttonCopySortingLayer = new Button();
            this.buttonDeleteSortingLayer = new Button();
            this.buttonAddSortingLayer = new Button();
            this.grid = new SourceGrid.Grid();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.grid);
            this.panelMain.Controls.Add(this.buttonMoveLayerDown);
            this.panelMain.Controls.Add(this.buttonMoveLayerUp);
            this.panelMain.Controls.Add(this.buttonCopySortingLayer);
            this.panelMain.Controls.Add(this.buttonDeleteSortingLayer);
            this.panelMain.Controls.Add(this.buttonAddSortingLayer);
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMain.Location = new Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(492, 137);
            this.panelMain.TabIndex = 0;
            // 
            // buttonMoveLayerDown
            // 
            this.buttonMoveLayerDown.Enabled = false;
            this.buttonMoveLayerDown.Image = (Image)resources.GetObject("buttonMoveLayerDown.Image");
            this.buttonMoveLayerDown.Location = new Point(437, 3);
            this.buttonMoveLayerDown.Name = "buttonMoveLayerDown";
            this.buttonMoveLayerDown.Size = new Size(50, 23);
            this.buttonMoveLayerDown.TabIndex = 4;
            this.buttonMoveLayerDown.UseVisualStyleBackColor = true;
            this.buttonMoveLayerDown.Click += new EventHandler(this.buttonMoveLayerDown_Click);
            // 
            // buttonMoveLayerUp
            // 
            this.buttonMoveLayerUp.Enabled = false;
            this.buttonMoveLayerUp.Image = (Image)resources.GetObject("buttonMoveLayerUp.Image");
            this.buttonMoveLayerUp.Location = new Point(381, 3);
            this.buttonMoveLayerUp.Name = "buttonMoveLayerUp";
            this.buttonMoveLayerUp.Size = new Size(50, 23);
            this.buttonMoveLayerUp.TabIndex = 3;
            this.buttonMoveLayerUp.UseVisualStyleBackColor = true;
            this.buttonMoveLayerUp.Click += new EventHandler(this.buttonMoveLayerUp_Click);
            // 
            // buttonCopySortingLayer
            // 
            this.buttonCopySortingLayer.Location = new Point(255, 3);
            this.buttonCopySortingLayer.Name = "buttonCopySortingLayer";
            this.buttonCopySortingLayer.Size = new Size(120, 23);
            this.buttonCopySortingLayer.TabIndex = 2;
            this.buttonCopySortingLayer.Text = "~ButtonCopySortingLayer";
            this.buttonCopySortingLayer.UseVisualStyleBackColor = true;
            this.buttonCopySortingLayer.Click += new EventHandler(this.buttonCopySortingLayer_Click);
            // 
            // buttonDeleteSortingLayer
            // 
            this.buttonDeleteSortingLayer.Location = new Point(129, 3);
            this.buttonDeleteSortingLayer.Name = "buttonDeleteSortingLayer";
            this.buttonDeleteSortingLayer.Size = new Size(120, 23);
            this.buttonDeleteSortingLayer.TabIndex = 1;
            this.buttonDeleteSortingLayer.Text = "~ButtonDeleteSortingLayer";
            this.buttonDeleteSortingLayer.UseVisualStyleBackColor = true;
            this.buttonDeleteSortingLayer.Click += new EventHandler(this.buttonDeleteSortingLayer_Click);
            // 
            // buttonAddSortingLayer
            // 
            this.buttonAddSortingLayer.Location = new Point(3, 3);
            this.buttonAddSortingLayer.Name = "buttonAddSortingLayer";
            this.buttonAddSortingLayer.Size = new Size(120, 23);
            this.buttonAddSortingLayer.TabIndex = 0;
            this.buttonAddSortingLayer.Text = "~ButtonAddSortingLayer";
            this.buttonAddSortingLayer.UseVisualStyleBackColor = true;
            this.buttonAddSortingLayer.Click += new EventHandler(this.buttonAddSortingLayer_Click);
            // 
            // grid
            // 
            this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grid.BorderStyle = BorderStyle.FixedSingle;
            this.grid.EnableSort = true;
            this.grid.Location = new Point(3, 32);
            this.grid.Name = "grid";
            this.grid.OptimizeMode = CellOptimizeMode.ForRows;
            this.grid.SelectionMode = GridSelectionMode.Cell;
            this.grid.Size = new Size(484, 100);
            this.grid.TabIndex = 5;
            this.grid.TabStop = true;
            this.grid.ToolTipText = "";
            // 
            // SortCriteriaControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelMain);
            this.MinimumSize = new Size(492, 137);
            this.Name = "SortCriteriaControl";
            this.Size = new Size(492, 137);
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Fallback translator used when none is assigned. It has no custom translations and passes
        /// text to SharedResources.TransProg; ResolveTextId always returns null and Reload does
        /// nothing.
        /// </summary>
        private class ProgramLanguageTranslator : IContentTranslator
        {
            public bool HasCustomTranslations
            {
                get { return false; }
            }

            public string ProgramLanguage
            {
                get { return SharedResources.language_program; }
            }

            public string CustomLanguage
            {
                get { return null; }
            }

            /// <summary>
            /// The explicit interface members forward to the public ones, so IsReady is always
            /// false and DkiLanguage gives the program language.
            /// </summary>
            bool ValdeVan.Common.IContentTranslator.IsReady { get { return HasCustomTranslations; } }
            string ValdeVan.Common.IContentTranslator.DkiLanguage { get { return ProgramLanguage; } }
            void ValdeVan.Common.IContentTranslator.LoadTranslationTableNow() { Reload(); }

            public string ResolveTextId(string textId)
            {
                return null;
            }

            public virtual string Translate(string text)
            {
                return TranslateTildeText(text);
            }

            public string TranslateTildeText(string text)
            {
                return SharedResources.TransProg(text, true);
            }

            public void Reload()
            {
            }
        }
    }
    /// <summary>
    /// Helpers for grid cells whose stored value differs from the text shown.
    /// </summary>
    internal class CellDisplayHelper
    {
        /// <summary>
        /// Same pattern as TranslateColumnName, but it calls SharedResources directly, so sort-type
        /// names ignore the control's Translator.
        /// </summary>
        internal static void DisplayValueInProgramLanguage(object sender, ConvertingObjectEventArgs e)
        {
            string str = e.Value as string;
            if (!string.IsNullOrEmpty(str))
            {
                e.Value = SharedResources.TransProg(str, true);
            }
            e.ConvertingStatus = ConvertingStatus.Completed;
        }
        /// <summary>
        /// A cell view whose back colour marks cells whose displayed text differs from their value.
        /// </summary>
        internal class ChangedValueView : SourceGrid.Cells.Views.Cell
        {
            private SourceGrid.Cells.Cell m_ParentCell;
            public ChangedValueView(SourceGrid.Cells.Cell parentCell)
            {
                m_ParentCell = parentCell;
                ChangeBackColor();
            }

            public void ChangeBackColor()
            {
                // A value that is not a string counts as different unless the display text is
                // null. E.g. the value "~X" shown as a translated word gets the Info colour. The
                // colour is set in the constructor and again only when ChangeBackColor is called.
                if (m_ParentCell != null && m_ParentCell.Value != null && !string.Equals(m_ParentCell.Value as string, m_ParentCell.DisplayText))
                {
                    BackColor = Color.FromKnownColor(KnownColor.Info);
                }
                else
                {
                    BackColor = SourceGrid.Cells.Views.ViewBase.DefaultBackColor;
                }
            }
        }
    }
}
namespace ValdeVan.FluidTools.FlexList.Controls.Dialogs
{
    /// <summary>
    /// Modal dialog that collects one piece of text, with OK enabled only while that text is
    /// non-empty.
    /// </summary>
    public class SortCriterionEditorForm : Form
    {
        private IContainer components;
        private Label labelAttributeName;
        private TextBox sortColumnTextBox;
        private Button buttonOK;
        private Button buttonCancel;

        public string SortColumnString
        {
            get { return sortColumnTextBox.Text; }
            set { sortColumnTextBox.Text = value; }
        }

        public SortCriterionEditorForm()
        {
            InitializeComponent();
            SharedResources.TranslateControls(this);
            // The box starts empty, so OK starts disabled. Setting SortColumnString raises
            // TextChanged, which checks again.
            ValidateData();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // On a form shown with ShowDialog, setting DialogResult closes it and returns this
            // value.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void sortColumnTextBox_TextChanged(object sender, EventArgs e)
        {
            ValidateData();
        }

        private void ValidateData()
        {
            if (string.IsNullOrEmpty(sortColumnTextBox.Text))
            {
                buttonOK.Enabled = false;
            }
            else
            {
                buttonOK.Enabled = true;
            }
        }

        private void sortColumnTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Return checks the text again and triggers OK only when it is allowed, so an empty
            // box never closes the dialog with OK.
            if (e.KeyCode == Keys.Return)
            {
                ValidateData();
                if (buttonOK.Enabled)
                {
                    buttonOK_Click(sender, EventArgs.Empty);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelAttributeName = new Label();
            this.sortColumnTextBox = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelAttributeName
            // 
            this.labelAttributeName.AutoSize = true;
            this.labelAttributeName.Location = new Point(12, 9);
            this.labelAttributeName.Name = "labelAttributeName";
            this.labelAttributeName.Size = new Size(107, 13);
            this.labelAttributeName.TabIndex = 0;
            this.labelAttributeName.Text = "~LabelAttributeName";
            // 
            // sortColumnTextBox
            // 
            this.sortColumnTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.sortColumnTextBox.Location = new Point(12, 25);
            this.sortColumnTextBox.Name = "sortColumnTextBox";
            this.sortColumnTextBox.Size = new Size(248, 20);
            this.sortColumnTextBox.TabIndex = 0;
            this.sortColumnTextBox.TextChanged += new EventHandler(this.sortColumnTextBox_TextChanged);
            this.sortColumnTextBox.KeyUp += new KeyEventHandler(this.sortColumnTextBox_KeyUp);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonOK.Location = new Point(104, 51);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "~ButtonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(185, 51);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "~ButtonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // SortCriterionEditorForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(272, 88);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.sortColumnTextBox);
            this.Controls.Add(this.labelAttributeName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(288, 126);
            this.Name = "SortCriterionEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "~TitleAddAttribute";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
