/*
 * Grid cell controller that forwards edits and deletions to the parent SortCriteriaControl. After
 * a cell value changes, or after a row is removed with the Delete key, it calls the parent's
 * UpdateData. Exceptions from that call are swallowed.
 */
using System;

using ValdeVan.FluidTools.FlexList.Base;

using SourceGrid.Cells.Controllers;

using System.Windows.Forms;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    /// <summary>
    /// Define the value changed event for SortCriteriaWindow
    /// </summary>
    internal class SortCriteriaGridController : ControllerBase
    {
        #region Fields
        private readonly SortCriteriaControl m_ParentControl;
        #endregion

        #region Methods
        public SortCriteriaGridController(SortCriteriaControl parentControl)
        {
            this.m_ParentControl = parentControl;
        }

        public override void OnValueChanged(SourceGrid.CellContext sender, EventArgs e)
        {
            base.OnValueChanged(sender, e);

            try
            {
                this.m_ParentControl.UpdateData();
            }
            catch (Exception)
            {
                // Not much to do here
            }
        }

        public override void OnKeyDown(SourceGrid.CellContext sender, KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);

            try
            {
                // The last grid row is never removed. For example, in a 4-row grid, Delete on row
                // 3 is ignored, while Delete on rows 0 to 2 removes that row.
                if (e.KeyCode == Keys.Delete && sender.Position.Row != (sender.Grid.Rows.Count - 1))
                {
                    ((SourceGrid.Grid)sender.Grid).Rows.Remove(sender.Position.Row);
                    this.m_ParentControl.UpdateData();
                }
            }
            catch (Exception)
            {
                // Not much to do here
            }
        }
        #endregion
    }
}
