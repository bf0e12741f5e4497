/*
 * Merges every range of a table's selection as one undoable step, using one
 * MergeSingleRangeCommand per range built when the command is created. Ranges for which that
 * Create returns null are dropped. Execute runs the commands in list order, and Undo calls Undo on
 * each in the same order.
 */
using System;
using System.Collections.Generic;


namespace ValdeVan.FluidTools.Table.Base
{
    public class MacroMergeCommand : FormulaCommandBase, ICommand
    {
        private readonly List<FormulaCommandBase> m_SingleRangeCommandList;

        public static MacroMergeCommand Create(Table2D table)
        {
            try
            {
                // RangesCanBeMerged must hold in addition to a non-empty selection; otherwise null
                // is returned.
                if (table != null && !table.Selection.IsEmpty && table.Selection.RangesCanBeMerged)
                {
                    return new MacroMergeCommand(table);
                }
            }
            catch (Exception)
            { }

            return null;
        }

        private MacroMergeCommand(Table2D table)
        {
            m_SingleRangeCommandList = new List<FormulaCommandBase>();
            foreach (Range range in table.Selection.Ranges)
            {
                FormulaCommandBase rangeMergeCommand = MergeSingleRangeCommand.Create(table, range);
                if (rangeMergeCommand != null)
                {
                    m_SingleRangeCommandList.Add(rangeMergeCommand);
                }
            }
        }

        #region ICommand Members

        public bool Execute()
        {
            try
            {
                foreach (FormulaCommandBase cmd in m_SingleRangeCommandList)
                {
                    // Each single-range result is ignored, so true is returned unless one of them
                    // throws.
                    cmd.Execute();
                }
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
                foreach (FormulaCommandBase cmd in m_SingleRangeCommandList)
                {
                    cmd.Undo();
                }
            }
            catch (Exception)
            { }
        }

        #endregion
    }
}
