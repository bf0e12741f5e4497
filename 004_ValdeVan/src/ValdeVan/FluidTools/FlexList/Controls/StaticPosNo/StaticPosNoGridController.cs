/*
 * Turns edits, clicks and key presses in a SourceGrid position-number grid into changes on the
 * StaticPosNoCacheEntry kept in each row header's Tag, or into actions on the parent control.
 * Value changes are routed by column. Editing the number column also rewrites that row's checkbox
 * while a flag makes OnValueChanged skip the change event this write raises. A click on the
 * top-left cell, or Ctrl+A, toggles selection of the whole non-fixed area, and Delete forwards to
 * the parent's remove handler.
 */
using System;
using System.Windows.Forms;
using GalriVia;

using SourceGrid;
using SourceGrid.Cells;

using ValdeVan.FluidTools.Table.Base;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.FlexList.Base.StaticPosNo;

namespace ValdeVan.FluidTools.FlexList.Controls.StaticPosNo
{
    internal class StaticPosNoGridController : SourceGrid.Cells.Controllers.ControllerBase
    {
        private readonly StaticPosNoControl m_ParentControl;
        /// <summary>
        /// True only while UpdateUserDefinedFlagInGrid writes the checkbox, so the value change
        /// raised by that write does not toggle UserDefined a second time.
        /// </summary>
        private bool m_IgnoreValueChanged;

        public StaticPosNoGridController(StaticPosNoControl parentControl)
        {
            m_ParentControl = parentControl;
        }

        public override void OnValueChanged(CellContext sender, EventArgs e)
        {
            base.OnValueChanged(sender, e);

            // The base handler still runs for ignored changes; only the cache update is skipped.
            if (m_IgnoreValueChanged)
            {
                return;
            }

            try
            {
                var cell = sender.Cell as Cell;
                var grid = sender.Grid as Grid;
                int row = sender.Position.Row;
                int column = sender.Position.Column;

                // Column 0 of a data row holds a RowHeader whose Tag is the row's cache entry;
                // rows lacking either, such as header rows, are left alone.
                var rowHeader = grid.GetCell(row, 0) as SourceGrid.Cells.RowHeader;
                if (rowHeader == null)
                {
                    return;
                }

                var cacheEntry = rowHeader.Tag as StaticPosNoCacheEntry;
                if (cacheEntry == null)
                {
                    return;
                }

                // The IsPosNoColumn column assigns a new number and resyncs the checkbox. The IsUserDefinedFlagColumn
                // column toggles the flag. Any other column passes an index counted from the first
                // non-fixed column: with 1 fixed column, grid column 3 gives 2.
                if (m_ParentControl.IsPosNoColumn(column, grid))
                {
                    string newPositionNumber = cell.Value as string;
                    m_ParentControl.AssignNewPositionNumber(cacheEntry, newPositionNumber);
                    UpdateUserDefinedFlagInGrid(grid, row, cacheEntry);
                }
                else if (m_ParentControl.IsUserDefinedFlagColumn(column, grid))
                {
                    // The flag is flipped instead of read from the cell, so cache and checkbox
                    // stay in step only because programmatic checkbox writes are ignored above.
                    cacheEntry.UserDefined = !cacheEntry.UserDefined;
                }
                else
                {
                    var value = cell.Value as string;
                    cacheEntry.SetCellValue(column - grid.FixedColumns, value);
                }
            }
            catch (Exception ex)
            {
            }
        }

        public override void OnClick(CellContext sender, EventArgs e)
        {
            base.OnClick(sender, e);
            try
            {
                int row = sender.Position.Row;
                int column = sender.Position.Column;

                // Only the corner cell where the fixed header row and column meet acts as the
                // select-all toggle.
                if (row == 0 && column == 0)
                {
                    ToggleSelectAll(sender.Grid);
                }
            }
            catch (Exception ex)
            {
            }
        }
        public override void OnKeyDown(CellContext sender, KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);
            try
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                {
                    // The cell context is passed as the sender; the Delete and Ctrl+A checks are
                    // independent, so both run on every key press.
                    m_ParentControl.buttonRemove_Click(sender, e);
                }

                if (e.Modifiers == System.Windows.Forms.Keys.Control && e.KeyCode == System.Windows.Forms.Keys.A)
                {
                    ToggleSelectAll(sender.Grid);
                }
            }
            catch (Exception ex)
            {
            }
        }
        private void ToggleSelectAll(SourceGrid.GridVirtual grid)
        {
            var currentRegion = grid.Selection.GetSelectionRegion();
            // Spans from the first non-fixed cell to the last cell: with 1 fixed row and column, 5
            // rows and 4 columns, rows 1 to 4 and columns 1 to 3.
            var completeRegion = new SourceGrid.Range(grid.FixedRows, grid.FixedColumns, grid.Rows.Count - 1, grid.Columns.Count - 1);
            // A partial selection is not contained in the full range, so it becomes a full
            // selection; only an already full selection is cleared.
            if (currentRegion.Contains(completeRegion))
            {
                grid.Selection.ResetSelection(true);
            }
            else
            {
                grid.Selection.SelectRange(completeRegion, true);
            }
        }
        private void UpdateUserDefinedFlagInGrid(Grid grid, int row, StaticPosNoCacheEntry cacheEntry)
        {
            m_IgnoreValueChanged = true;
            try
            {
                for (int i = 0; i < grid.ColumnsCount; i++)
                {
                    // Only the first IsUserDefinedFlagColumn column is updated; the loop stops there.
                    if (m_ParentControl.IsUserDefinedFlagColumn(i, grid))
                    {
                        var checkCell = grid[row, i] as SourceGrid.Cells.CheckBox;
                        if (checkCell == null)
                        {
                            // When the flag column holds no CheckBox in this row, nothing is
                            // written.
                            break;
                        }

                        checkCell.Checked = cacheEntry.UserDefined;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {

            }
            // Reset after the try and catch, so later user edits are handled again even when the
            // update above threw.
            m_IgnoreValueChanged = false;
        }
    }
}
