/*
 * Merges one range of a Table2D and undoes the merge by writing cells back. Execute snapshots a
 * copy of the range's start cell and keeps the position-to-cell dictionary that Merge returns.
 * Undo restores the start cell first, then each returned entry.
 */
using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.Table.Base
{
    public class MergeSingleRangeCommand : FormulaCommandBase, ICommand
    {
        private readonly Table2D _m_Table;
        private readonly Range m_Range;
        private CellBase m_PreviousMainCell;
        private Dictionary<Position, CellBase> m_PreservedCells;

        public static FormulaCommandBase Create(Table2D table, Range range)
        {
            try
            {
                // A range whose Start equals End covers a single cell and yields null.
                if (table != null && range.Start != range.End)
                {
                    return new MergeSingleRangeCommand(table, range);
                }
            }
            catch (Exception)
            { }

            return null;
        }

        private MergeSingleRangeCommand(Table2D table, Range range)
        {
            _m_Table = table;
            m_Range = range;
        }

        public bool Execute()
        {
            try
            {
                // The copy is taken before Merge runs, so whatever Merge does to that cell does
                // not reach the snapshot.
                m_PreviousMainCell = _m_Table.GetMainCell(m_Range.Start).CreateCopy();

                m_PreservedCells = _m_Table.Merge(m_Range);

                return true;
            }
            catch (Exception)
            { }

            return false;
        }

        public void Undo()
        {
            try
            {
                _m_Table.SetCell(m_Range.Start, m_PreviousMainCell);

                foreach (KeyValuePair<Position, CellBase> pair in m_PreservedCells)
                {
                    _m_Table.SetCell(pair.Key, pair.Value);
                }
            }
            catch (Exception)
            { }
        }
    }
}
