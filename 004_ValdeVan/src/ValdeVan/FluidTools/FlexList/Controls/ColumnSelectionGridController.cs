/*
 * Connects a SourceGrid grid to the ColumnSelectionControl that owns it. When a cell value
 * changes, it closes any open TextBoxEditor drop-down and asks the parent to update from that row.
 * When Delete is pressed on any row except the last, it asks the parent to remove a column. Both
 * handlers swallow every exception.
 */
using System;

namespace ValdeVan.FluidTools.FlexList.Controls
{
	using System.Windows.Forms;

	using SourceGrid;
	using SourceGrid.Cells;
	using SourceGrid.Cells.Controllers;
	using SourceGrid.Cells.Editors;

	internal class ColumnSelectionGridController : ControllerBase
	{
		private readonly ColumnSelectionControl m_ParentControl;

		//******************************************************************************

		public ColumnSelectionGridController(ColumnSelectionControl parentControl)
		{
			// The parent control is fixed at construction and is never replaced, so it is the only
			// place grid events are forwarded to.
			m_ParentControl = parentControl;
		}

		//******************************************************************************

		public override void OnValueChanged(CellContext sender, EventArgs e)
		{
			base.OnValueChanged(sender, e);

			try
			{
				// hide drop down list TextBoxEditor binary bug
				Cell cell = sender.Cell as Cell;
				if (cell != null)
				{
					TextBoxEditor textBoxEditor = cell.View as TextBoxEditor;
					if (textBoxEditor != null)
					{
						textBoxEditor.HideDropDown();
					}
				}

				// update control
				int row = sender.Position.Row;
				// Only the row index is passed on; any exception thrown by the parent's update is
				// swallowed by the empty catch below.
				m_ParentControl.UpdateColumnWithGridData(row);
			}
			catch (Exception)
			{
			}
		}

		//******************************************************************************

		public override void OnKeyDown(CellContext sender, KeyEventArgs e)
		{
			base.OnKeyDown(sender, e);
			try
			{
				if (e.KeyCode == Keys.Delete)
				{
					// Rows are zero-based, so the last row is Count - 1. With 5 rows, Delete on
					// row 4 does nothing and Delete on rows 0 to 3 reaches the parent.
					if (sender.Position.Row != sender.Grid.Rows.Count - 1)
					{
						Grid grid = (Grid)sender.Grid;
						m_ParentControl.RemoveExistingColumn();
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
