using System;
using System.Collections.Generic;
using System.Drawing;

namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>
    /// Selected ranges of a Table2D, kept in the order they were added, plus the focused cell.
    /// Listeners are told through SelectionChanged and FocusCellChanged.
    /// </summary>
    public class Selection
    {
        #region Private members
        private readonly Table2D m_OwnerTable;
        private readonly List<Range> m_Ranges = new List<Range>();
        private CellBase m_FocusedCell;
        #endregion


        #region Properties
        
        public Pen FocusPen { get; set; }
        public Color SelectionBoxColor { get; set; }
        
        public CellBase FocusedCell
        {
            get
            {
                // A focused cell whose position is no longer valid reads as null. The field still
                // holds it until Validate, Clear or a new selection replaces it.
                if (m_OwnerTable != null && m_FocusedCell != null)
                {
                    if (!m_OwnerTable.IsValidPosition(m_FocusedCell.Position))
                    {
                        return null;
                    }
                }
                return m_FocusedCell;
            }
            private set
            {
                // The event is raised only when the reference changes, so refocusing the same cell
                // stays silent.
                bool isFocusedCellChanged = m_FocusedCell != value;
                m_FocusedCell = value;
                if (isFocusedCellChanged)
                {
                    RaiseFocusCellChanged();
                }
            }
        }
        public Range[] Ranges
        {
            // Returns a copy, so callers cannot add or remove ranges through it.
            get { return m_Ranges.ToArray(); }
        }
        /// <summary>
        /// The start of the first selected range; row and column 0 when nothing is selected (see
        /// IsEmpty).
        /// </summary>
        public Position FirstSelectedPosition
        {
            get { return m_Ranges.Count > 0 ? m_Ranges[0].Start : new Position(0, 0); }
        }
        public bool IsEmpty
        {
            get { return m_Ranges.Count == 0; }
        }
        /// <summary>
        /// True when no cell of a range also lies in a later range, so no two ranges overlap. An
        /// empty or single-range selection gives true.
        /// </summary>
        public bool RangesCanBeMerged
        {
            get
            {
                try
                {
                    bool result = true;
                    for (int idx1 = 0; idx1 < m_Ranges.Count - 1; idx1++)
                    {
                        Range range = m_Ranges[idx1];
                        // Check main cell
                        foreach (Position p in range.Positions)
                        {
                            // Check if this cell is covered by others
                            for (int idx2 = idx1 + 1; idx2 < m_Ranges.Count; idx2++)
                            {
                                range = m_Ranges[idx2];
                                if (range.Contains(p))
                                {
                                    result = false;
                                }
                            }
                        }
                    }
                    return result;
                }
                catch (Exception) {}
                return false;
            }
        }

        #endregion


        #region Contruction

        public Selection(Table2D ownerTable)
        {
            m_OwnerTable = ownerTable;
            SelectionBoxColor = Color.FromArgb(100, Color.Gray);
            FocusPen = new Pen(Color.Blue, 2);
        }

        #endregion


        #region Events

        public event EventHandler FocusCellChanged;
        public void RaiseFocusCellChanged()
        {
            FocusCellChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler SelectionChanged;
        public void RaiseSelectionChanged()
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion


        #region Methods

        /// <summary>
        /// Get selected cells
        /// </summary>
        public IEnumerable<CellBase> Cells
        {
            get
            {
                // A cell inside several overlapping ranges is yielded once per range. Only
                // positions the table accepts as main cells are yielded.
                foreach (Range range in m_Ranges)
                    for (int row = range.StartRow; row <= range.EndRow; row++)
                        for (int column = range.StartColumn; column <= range.EndColumn; column++)
                            if (m_OwnerTable.IsValidMainCell(row, column))
                            {
                                yield return m_OwnerTable.GetMainCell(row, column);
                            }
            }
        }
        /// <summary>
        /// Get selected cell positions, there may be duplicates
        /// </summary>
        public IEnumerable<Position> Positions
        {
            get
            {
                    foreach (Range range in m_Ranges)
                        foreach (Position position in range.Positions)
                            yield return position;
            }
        }


        public void SelectRange(int startRow, int startColumn, int endRow, int endColumn, bool addToExistingSelection = false)
        {
            try
            {
                // Clearing happens before the range is checked. An invalid range therefore still
                // empties the selection, and no event is raised in that case.
                if (!addToExistingSelection)
                {
                    Clear();
                }

                // Is table empty or is is a "double click" gone "wrong", we return
                if (m_OwnerTable == null)
                {
                    return;
                }
                if (!m_OwnerTable.IsValidRange(startRow, startColumn, endRow, endColumn))
                {
                    return;
                }

                // Always add a range in normal orientation
                // If the first cell should be the cell which is clicked, it could be swapped (like when selecting bottom-right to top-left with the mouse)
                // Furthermore, it will be checked that the complete range is valid (will add default rows and columns if needed)
                Range correctedRange = m_OwnerTable.CorrectRangeSoThatItFullyContainsMergedCells(new Range(startRow, startColumn, endRow, endColumn));
                // The corrected range may be larger than the one requested, so that merged cells
                // lie fully inside it.
                m_Ranges.Add(correctedRange);

                // Always focus the first cell
                FocusedCell = m_OwnerTable.GetMainCell(startRow, startColumn);

                RaiseSelectionChanged();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Select cell, optionally adding it to existing selection
        /// </summary>
        public void SelectCell(Position position, bool addToExistingSelection = false)
        {
            SelectRange(position.Row, position.Column, position.Row, position.Column, addToExistingSelection);
        }
        /// <summary>
        /// Select cell, optionally adding it to existing selection
        /// </summary>
        public void SelectCell(int row, int column, bool addToExistingSelection = false)
        {
            SelectRange(row, column, row, column, addToExistingSelection);
        }
        /// <summary>
        /// Select range, optionally adding it to existing selection
        /// </summary>
        public void SelectRange(Range range, bool addToExistingSelection = false)
        {
            SelectRange(range.StartRow, range.StartColumn, range.EndRow, range.EndColumn, addToExistingSelection);
        }
        /// <summary>
        /// Clears the seleciton
        /// </summary>
        public void Clear()
        {
            // The field is set directly, so neither FocusCellChanged nor SelectionChanged is
            // raised.
            m_FocusedCell = null;
            m_Ranges.Clear();
        }
        /// <summary>
        /// Get all selected rows sorted
        /// </summary>
        public List<int> GetSelectedRows()
        {
            // Rows repeated across overlapping ranges are listed once. An empty selection or an
            // error gives an empty list.
            List<int> rows = new List<int>();
            try
            {
                if (!IsEmpty)
                {
                    foreach (Position position in Positions)
                    {
                        if (!rows.Contains(position.Row))
                        {
                            rows.Add(position.Row);
                        }
                    }
                    rows.Sort();
                }
            }
            catch (Exception) { }
            return rows;
        }
        /// <summary>
        /// Get all selected columns sorted
        /// </summary>
        public List<int> GetSelectedColumns()
        {
            List<int> columns = new List<int>();
            try
            {
                if (!IsEmpty)
                {
                    foreach (Position position in Positions)
                    {
                        if (!columns.Contains(position.Column))
                        {
                            columns.Add(position.Column);
                        }
                    }
                    columns.Sort();
                }
            }
            catch (Exception) { }
            return columns;
        }
        public void ReplaceLastSelectedRange(int startRow, int startColumn, int endRow, int endColumn)
        {
            try
            {
                // Is table empty or is is a "double click" gone "wrong", we return
                if (m_OwnerTable != null && m_OwnerTable.IsValidRange(startRow, startColumn, endRow, endColumn))
                {
                    // Remove last selection
                    if (m_Ranges != null && m_Ranges.Count > 0)
                    {
                        m_Ranges.RemoveAt(m_Ranges.Count - 1);
                    }
                    // Select it again
                    SelectRange(startRow, startColumn, endRow, endColumn, true);
                }
            }
            catch (Exception) { }
        }
        public void ReplaceLastSelectedRange(Position start, Position end)
        {
            ReplaceLastSelectedRange(start.Row, start.Column, end.Row, end.Column);
        }
        public void Validate()
        {
            if (IsEmpty)
            {
                return;
            }
            try
            {
                int rangeIdx = 0;
                int n = 0;
                // The index advances only when a range is kept, because a removal shifts the next
                // range into the same slot. After 100 passes the remaining ranges stay unchecked.
                do // Tolerate invalid table of positions
                {
                    if (m_OwnerTable != null 
                        && m_OwnerTable.IsValidRange(m_Ranges[rangeIdx]))
                    {
                        rangeIdx++;
                    }
                    else
                    {
                        m_Ranges.RemoveAt(rangeIdx);
                    }
                    n++;
                } while ((rangeIdx < (m_Ranges.Count)) && (n < 100));
                // Preventing "ghost"-border when selecting too many cells: back to top-left cell
                if (IsEmpty
                    || (m_FocusedCell != null && m_OwnerTable != null && !m_OwnerTable.IsValidPosition(m_FocusedCell.Position)))
                {
                    FocusedCell = null;
                }
            } catch (Exception) { }
        }

        #endregion
    }
}
