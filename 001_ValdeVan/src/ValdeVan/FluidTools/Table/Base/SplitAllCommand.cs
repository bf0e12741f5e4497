/*
 * Undoable edit commands for a Table2D. Each class is built through a static Create that checks
 * its inputs and returns null, rather than throwing, when they fail or when construction throws.
 * Execute returns true on success and false when an exception was swallowed, and Undo swallows its
 * exceptions too. Composite commands hold lists of smaller commands: SplitAllCommand holds
 * per-cell splits, AddBorderCommand holds per-side border changes, and DeleteContentCommand holds
 * content and link changes in a MacroCommand. The cell-level commands keep the table and a
 * position rather than a cell, and they look up the main cell again in Execute and Undo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace ValdeVan.FluidTools.Table.Base
{
	/// <summary>
	/// Splits every merged cell found in the current selection as one undoable step. Selected cells
	/// that are not merged give no sub-command, because SplitMergedCellCommand.Create returns null
	/// for them.
	/// </summary>
	public class SplitAllCommand : ICommand, IUndoable
	{
		/// <summary>
		/// Holds one split command per selected merged position, in the order of Selection.Cells.
		/// Execute and Undo both walk it front to back.
		/// </summary>
		private List<ICommand> m_SplitMergedCellCommandList;

		/// <summary>
		/// Returns null when the table is null or nothing is selected. It also returns null when
		/// the constructor throws, because that exception is caught here.
		/// </summary>
		public static SplitAllCommand Create(Table2D table)
		{
			try
			{
				if (table != null && !table.Selection.IsEmpty)
				{
					return new SplitAllCommand(table);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		private SplitAllCommand(Table2D table)
		{
			m_SplitMergedCellCommandList = new List<ICommand>();
			foreach (CellBase cell in table.Selection.Cells)
			{
				// The position is rebuilt from the cell's own Row and Column, so the split command
				// resolves the main cell from that position.
				ICommand command = SplitMergedCellCommand.Create(table, new Position(cell.Row, cell.Column));
				if (command != null)
				{
					m_SplitMergedCellCommandList.Add(command);
				}
			}
		}

		public bool Execute()
		{
			try
			{
				// The bool each split returns is not checked, so this returns true even when a
				// single split reported false.
				foreach (ICommand splitMergedCellCommand in m_SplitMergedCellCommandList)
				{
					splitMergedCellCommand.Execute();
				}
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				// Undo runs in the same forward order as Execute, and each split puts back its own
				// preserved copy.
				foreach (ICommand splitMergedCellCommand in m_SplitMergedCellCommandList)
				{
					splitMergedCellCommand.Undo();
				}
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Splits one merged cell and keeps a copy of the merged main cell so Undo can put it back.
	/// </summary>
	public class SplitMergedCellCommand : ICommand, IUndoable
	{
		private Table2D m_Table;

		private Position m_Position;

		/// <summary>
		/// Stays null until Execute runs, because the copy is taken at execute time rather than at
		/// construction.
		/// </summary>
		private CellBase m_PreservedCell;

		public static ICommand Create(Table2D table, Position position)
		{
			try
			{
				// Only a valid main-cell position whose main cell is merged qualifies. Any
				// exception from these lookups also ends in null.
				if (table != null && table.IsValidMainCell(position) && table.GetMainCell(position).IsMergedCell)
				{
					return new SplitMergedCellCommand(table, position);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		private SplitMergedCellCommand(Table2D table, Position position)
		{
			m_Table = table;
			m_Position = position;
		}

		public bool Execute()
		{
			try
			{
				// The copy is taken just before Split, so Undo restores the cell as it was when
				// the command ran, including edits made after Create.
				m_PreservedCell = m_Table.GetMainCell(m_Position).CreateCopy();
				m_Table.Split(m_Position, null);
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				// Writes the saved copy back at the same position, which relies on the table still
				// having that cell where the split left it.
				m_Table.SetCell(m_Position, m_PreservedCell);
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Turns a Borders flag mask over the selected ranges into four per-side position lists and one
	/// border command per list. For an outer edge it also marks the facing side of the neighbour
	/// just outside the range, so the shared edge is set from both cells. For example, a range over
	/// rows 2-3 and columns 1-4 with Borders.Left puts (2,1) and (3,1) in the left list, and puts
	/// (2,0) and (3,0) in the right list when column 0 exists.
	/// </summary>
	public class AddBorderCommand : ICommand, IUndoable
	{
		/// <summary>
		/// Holds at most eight commands. The first four paint the left, right, top and bottom lists
		/// with the given colour and thickness. The last four set the pruned positions to
		/// Transparent with thickness 0.
		/// </summary>
		private readonly List<ICommand> m_ChangeCellBorderCommandList;

		public static ICommand Create(Table2D table, Borders border, Color color, float thickness)
		{
			try
			{
				if (table != null && !table.Selection.IsEmpty)
				{
					return new AddBorderCommand(table, border, color, thickness);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		private AddBorderCommand(Table2D table, Borders border, Color color, float thickness)
		{
			m_ChangeCellBorderCommandList = new List<ICommand>();
			List<Position> leftPositions = new List<Position>();
			List<Position> rightPositions = new List<Position>();
			List<Position> topPositions = new List<Position>();
			List<Position> bottomPositions = new List<Position>();
			// Each range is handled on its own. A position covered by several ranges can therefore
			// appear more than once in a list, and ChangeCellBorderCommand keeps only its first
			// occurrence.
			foreach (Range range in table.Selection.Ranges)
			{
				foreach (Position position in range.Positions)
				{
					if ((border & Borders.Left) == Borders.Left && position.Column == range.Start.Column)
					{
						leftPositions.Add(position);
						Position leftNeighbour = new Position(position.Row, position.Column - 1);
						if (table.IsValidPosition(leftNeighbour))
						{
							rightPositions.Add(leftNeighbour);
						}
					}
					if ((border & Borders.Top) == Borders.Top && position.Row == range.Start.Row)
					{
						topPositions.Add(position);
						Position topNeighbour = new Position(position.Row - 1, position.Column);
						if (table.IsValidPosition(topNeighbour))
						{
							bottomPositions.Add(topNeighbour);
						}
					}
					if ((border & Borders.Right) == Borders.Right && position.Column == range.End.Column)
					{
						rightPositions.Add(position);
						Position rightNeighbour = new Position(position.Row, position.Column + 1);
						if (table.IsValidPosition(rightNeighbour))
						{
							leftPositions.Add(rightNeighbour);
						}
					}
					if ((border & Borders.Bottom) == Borders.Bottom && position.Row == range.End.Row)
					{
						bottomPositions.Add(position);
						Position bottomNeighbour = new Position(position.Row + 1, position.Column);
						if (table.IsValidPosition(bottomNeighbour))
						{
							topPositions.Add(bottomNeighbour);
						}
					}
					// Applies only when the range spans more than one column. Every column but the
					// last gets a right border and every column but the first gets a left one. For
					// columns 1-3, that gives column 1 right, column 2 left and right, and column
					// 3 left.
					if ((border & Borders.InnerVertical) == Borders.InnerVertical && range.Start.Column != range.End.Column)
					{
						if (position.Column < range.End.Column)
						{
							rightPositions.Add(position);
						}
						if (position.Column > range.Start.Column)
						{
							leftPositions.Add(position);
						}
					}
					// Does the same for inner rows. Because this is the last check in the loop,
					// continue only skips the inner-horizontal step.
					if ((border & Borders.InnerHorizontal) != Borders.InnerHorizontal || range.Start.Row == range.End.Row)
					{
						continue;
					}
					if (position.Row < range.End.Row)
					{
						bottomPositions.Add(position);
					}
					if (position.Row > range.Start.Row)
					{
						topPositions.Add(position);
					}
				}
			}
			// The four calls run in this order, and each one prunes the list passed as
			// positionsLeft. So the second call compares against the left list the first call
			// already pruned, and the fourth against the bottom list the third pruned. Example: a
			// Left border on (2,4) puts (2,3) in the right list. If (2,3) lies in a cell merged
			// over rows 2-4, the second call checks (2,4), (3,4) and (4,4) in the left list. (3,4)
			// is missing, so (2,3) moves to clearedRight and that right border is set transparent.
			List<Position> clearedLeftPositions = CleanSameColumnsIfMergedCellsInBetween(table, RightSide.Right, rightPositions, RightSide.Left, leftPositions);
			List<Position> clearedRightPositions = CleanSameColumnsIfMergedCellsInBetween(table, RightSide.Left, leftPositions, RightSide.Right, rightPositions);
			List<Position> clearedBottomPositions = CleanSameColumnsIfMergedCellsInBetween(table, RightSide.Top, topPositions, RightSide.Bottom, bottomPositions);
			List<Position> clearedTopPositions = CleanSameColumnsIfMergedCellsInBetween(table, RightSide.Bottom, bottomPositions, RightSide.Top, topPositions);
			// Create returns a command whenever the table and array are non-null, including for an
			// empty array. The null checks only drop commands whose construction threw.
			ICommand command = ChangeCellBorderCommand.Create(table, leftPositions.ToArray(), RightSide.Left, color, thickness);
			if (command != null)
			{
				m_ChangeCellBorderCommandList.Add(command);
			}
			command = ChangeCellBorderCommand.Create(table, rightPositions.ToArray(), RightSide.Right, color, thickness);
			if (command != null)
			{
				m_ChangeCellBorderCommandList.Add(command);
			}
			command = ChangeCellBorderCommand.Create(table, topPositions.ToArray(), RightSide.Top, color, thickness);
			if (command != null)
			{
				m_ChangeCellBorderCommandList.Add(command);
			}
			command = ChangeCellBorderCommand.Create(table, bottomPositions.ToArray(), RightSide.Bottom, color, thickness);
			if (command != null)
			{
				m_ChangeCellBorderCommandList.Add(command);
			}
			// The clearing commands come after the painting ones, so Execute paints first and then
			// resets the pruned sides to transparent with zero thickness.
			command = ChangeCellBorderCommand.Create(table, clearedLeftPositions.ToArray(), RightSide.Left, Color.Transparent, 0f);
			if (command != null)
			{
				m_ChangeCellBorderCommandList.Add(command);
			}
			command = ChangeCellBorderCommand.Create(table, clearedRightPositions.ToArray(), RightSide.Right, Color.Transparent, 0f);
			if (command != null)
			{
				m_ChangeCellBorderCommandList.Add(command);
			}
			command = ChangeCellBorderCommand.Create(table, clearedBottomPositions.ToArray(), RightSide.Bottom, Color.Transparent, 0f);
			if (command != null)
			{
				m_ChangeCellBorderCommandList.Add(command);
			}
			command = ChangeCellBorderCommand.Create(table, clearedTopPositions.ToArray(), RightSide.Top, Color.Transparent, 0f);
			if (command != null)
			{
				m_ChangeCellBorderCommandList.Add(command);
			}
		}

		/// <summary>
		/// rightSide selects the axis and direction. Right, Left or None checks the left or right
		/// neighbour over the merged rows, and Top or Bottom checks the row below or above over the
		/// merged columns. Returns the removed positions, which are also removed from
		/// positionsLeft.
		/// </summary>
		private List<Position> CleanSameColumnsIfMergedCellsInBetween(Table2D table, RightSide rightSide, List<Position> positionsRight, RightSide leftSide, List<Position> positionsLeft)
		{
			// Removals are collected first and applied after the scan, because removing from
			// positionsLeft while foreach walks it would throw. If anything throws, the positions
			// gathered so far are still returned, but they leave positionsLeft only if the scan
			// finished.
			List<Position> removedPositions = new List<Position>();
			try
			{
				foreach (Position position in positionsLeft)
				{
					if (!table.IsMergedCell(position))
					{
						continue;
					}
					CellBase mainCell = table.GetMainCell(position);
					if (rightSide == RightSide.Right || rightSide == RightSide.Left || rightSide == RightSide.None)
					{
						// A merged cell that spans a single row has no other rows whose neighbours
						// could be missing, so it is kept.
						if (mainCell.RowSpan <= 1)
						{
							continue;
						}
						bool allNeighboursIncluded = true;
						for (int row = mainCell.Row; row < mainCell.Row + mainCell.RowSpan; row++)
						{
							// For Right the neighbour is one column to the left and for Left one
							// column to the right. It uses the position's column, not the main
							// cell's, over every row of the merged span. Neighbours off the table
							// count as included.
							Position neighbour = ((rightSide != RightSide.Right) ? new Position(row, position.Column + 1) : new Position(row, position.Column - 1));
							if (table.IsValidPosition(neighbour) && !positionsRight.Contains(neighbour))
							{
								allNeighboursIncluded = false;
								break;
							}
						}
						if (!allNeighboursIncluded)
						{
							removedPositions.Add(position);
						}
					}
					else if (mainCell.ColSpan > 1)
					{
						bool allNeighboursIncluded = true;
						for (int column = mainCell.Column; column < mainCell.Column + mainCell.ColSpan; column++)
						{
							// For Top the neighbour is the row below and for Bottom the row above,
							// over every column of the merged span.
							Position neighbour = ((rightSide != RightSide.Bottom) ? new Position(position.Row + 1, column) : new Position(position.Row - 1, column));
							if (table.IsValidPosition(neighbour) && !positionsRight.Contains(neighbour))
							{
								allNeighboursIncluded = false;
								break;
							}
						}
						if (!allNeighboursIncluded)
						{
							removedPositions.Add(position);
						}
					}
				}
				foreach (Position removedPosition in removedPositions)
				{
					positionsLeft.Remove(removedPosition);
				}
			}
			catch (Exception)
			{
			}
			return removedPositions;
		}

		public bool Execute()
		{
			try
			{
				// Results of the sub-commands are ignored. Each one already captured its old
				// borders in its constructor, before any of them ran.
				foreach (ICommand changeCellBorderCommand in m_ChangeCellBorderCommandList)
				{
					changeCellBorderCommand.Execute();
				}
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				// Every sub-command restores the copies it took at construction, so undoing in
				// forward order still brings back the borders as they were before any change.
				foreach (ICommand changeCellBorderCommand in m_ChangeCellBorderCommandList)
				{
					changeCellBorderCommand.Undo();
				}
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Sets one side of the main cell behind each given position to a new border of fixed colour
	/// and thickness. It keeps a copy of each old border for Undo.
	/// </summary>
	public class ChangeCellBorderCommand : ICommand, IUndoable
	{
		private readonly Table2D m_Table;

		/// <summary>
		/// Keyed by position, and only the first occurrence of a position is kept. Positions inside
		/// one merged cell each store a copy of the same main cell's border.
		/// </summary>
		private readonly Dictionary<Position, CellBorder> m_PreservedBorderValues = new Dictionary<Position, CellBorder>();

		private readonly RightSide m_Side;

		private readonly Color m_Color;

		private readonly float m_Thickness;

		public static ICommand Create(Table2D table, Position[] positions, RightSide side, Color color, float thickness)
		{
			try
			{
				if (table != null && positions != null)
				{
					return new ChangeCellBorderCommand(table, positions, side, color, thickness);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// Old borders are copied here, at construction and not at Execute. Undo therefore returns
		/// each side to its state when the command was built. Invalid positions are skipped
		/// silently.
		/// </summary>
		private ChangeCellBorderCommand(Table2D table, Position[] positions, RightSide side, Color color, float thickness)
		{
			m_Table = table;
			m_Side = side;
			m_Color = color;
			m_Thickness = thickness;
			foreach (Position position in positions)
			{
				if (table.IsValidPosition(position) && !m_PreservedBorderValues.ContainsKey(position))
				{
					CellBase mainCell = table.GetMainCell(position);
					// Any side other than the four, such as None, throws out of the constructor.
					// Create turns that into a null result, but only when at least one valid
					// position forces the switch to run.
					CellBorder value = side switch
					{
						RightSide.Left => mainCell.Borders.Left.CreateCopy(), 
						RightSide.Top => mainCell.Borders.Top.CreateCopy(), 
						RightSide.Right => mainCell.Borders.Right.CreateCopy(), 
						RightSide.Bottom => mainCell.Borders.Bottom.CreateCopy(), 
						_ => throw new ArgumentOutOfRangeException("side", side, null), 
					};
					m_PreservedBorderValues.Add(position, value);
				}
			}
		}

		public bool Execute()
		{
			try
			{
				foreach (KeyValuePair<Position, CellBorder> preservedBorderValue in m_PreservedBorderValues)
				{
					CellBase mainCell = m_Table.GetMainCell(preservedBorderValue.Key);
					// A new CellBorder is made for each cell, so cells do not share one border
					// instance.
					CellBorder value = new CellBorder(m_Color, m_Thickness);
					switch (m_Side)
					{
					case RightSide.Left:
						mainCell.Borders.Left = value;
						break;
					case RightSide.Top:
						mainCell.Borders.Top = value;
						break;
					case RightSide.Right:
						mainCell.Borders.Right = value;
						break;
					case RightSide.Bottom:
						mainCell.Borders.Bottom = value;
						break;
					// Any stored entry already has one of the four sides, since the constructor's
					// switch would have thrown otherwise.
					default:
						throw new ArgumentOutOfRangeException();
					}
				}
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				foreach (KeyValuePair<Position, CellBorder> preservedBorderValue in m_PreservedBorderValues)
				{
					CellBase mainCell = m_Table.GetMainCell(preservedBorderValue.Key);
					switch (m_Side)
					{
					case RightSide.Left:
						mainCell.Borders.Left = preservedBorderValue.Value;
						break;
					case RightSide.Top:
						mainCell.Borders.Top = preservedBorderValue.Value;
						break;
					case RightSide.Right:
						mainCell.Borders.Right = preservedBorderValue.Value;
						break;
					case RightSide.Bottom:
						mainCell.Borders.Bottom = preservedBorderValue.Value;
						break;
					default:
						throw new ArgumentOutOfRangeException();
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Inserts a row at a fixed index and undoes it by removing the row at that same index. Undo
	/// therefore relies on the rows not having shifted in between.
	/// </summary>
	public class InsertRowCommand : ICommand, IUndoable
	{
		private readonly Table2D m_Table;

		private readonly int m_RowIndex;

		private readonly IRowProperties m_RowProperties;

		public static InsertRowCommand Create(Table2D table, int rowIndex, IRowProperties rowProperties)
		{
			try
			{
				// Equal to Rows.Count is allowed, so a row can be appended after the last one.
				if (table != null && rowIndex >= 0 && rowIndex <= table.Rows.Count)
				{
					return new InsertRowCommand(table, rowIndex, rowProperties);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		private InsertRowCommand(Table2D table, int rowIndex, IRowProperties rowProperties)
		{
			m_Table = table;
			m_RowIndex = rowIndex;
			if (rowProperties != null)
			{
				// Copied so that later changes to the caller's properties object do not affect the
				// inserted row. Null is passed to Rows.Insert unchanged.
				m_RowProperties = rowProperties.CreateCopy();
			}
		}

		public bool Execute()
		{
			try
			{
				m_Table.Rows.Insert(m_RowIndex, m_RowProperties);
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				m_Table.Rows.RemoveAt(m_RowIndex);
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Inserts a column with null properties at a fixed index. Undo removes the column at that same
	/// index.
	/// </summary>
	public class InsertColumnCommand : ICommand, IUndoable
	{
		private readonly Table2D m_Table;

		private readonly int m_ColumnIndex;

		public static InsertColumnCommand Create(Table2D table, int columnIndex)
		{
			try
			{
				// Equal to Columns.Count is allowed, which appends after the last column.
				if (table != null && columnIndex >= 0 && columnIndex <= table.Columns.Count)
				{
					return new InsertColumnCommand(table, columnIndex);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		private InsertColumnCommand(Table2D table, int columnIndex)
		{
			m_Table = table;
			m_ColumnIndex = columnIndex;
		}

		public bool Execute()
		{
			try
			{
				// The cast selects the Insert overload that takes column properties.
				m_Table.Columns.Insert(m_ColumnIndex, (IColumnProperties)null);
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				m_Table.Columns.RemoveAt(m_ColumnIndex);
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Deletes one row and keeps both its properties and the cells that RemoveAt reports, so Undo
	/// can reinsert them.
	/// </summary>
	public class DeleteRowCommand : ICommand, IUndoable
	{
		private readonly Table2D m_Table;

		private readonly int m_RowIndex;

		private IRowProperties m_DeletedRow;

		private Dictionary<Position, CellBase> m_PreservedCells;

		public static DeleteRowCommand Create(Table2D table, int rowIndex)
		{
			try
			{
				// The last remaining row can never be deleted.
				if (table != null && table.Rows.IsValidIndex(rowIndex) && table.Rows.Count > 1)
				{
					return new DeleteRowCommand(table, rowIndex);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		private DeleteRowCommand(Table2D table, int rowIndex)
		{
			m_Table = table;
			m_RowIndex = rowIndex;
		}

		public bool Execute()
		{
			try
			{
				// Rechecked at run time, because the table may have shrunk between Create and
				// Execute.
				if (m_Table.Rows.Count > 1 && m_RowIndex < m_Table.Rows.Count)
				{
					m_DeletedRow = m_Table.Rows[m_RowIndex];
					m_PreservedCells = new Dictionary<Position, CellBase>();
					// RemoveAt fills the new dictionary with the cells it takes out, and Undo
					// hands that dictionary back to Insert. Both fields stay null if Execute
					// returned false.
					m_Table.Rows.RemoveAt(m_RowIndex, m_PreservedCells);
					return true;
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				m_Table.Rows.Insert(m_RowIndex, m_DeletedRow, m_PreservedCells);
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Deletes one column and keeps its properties and the cells RemoveAt reports, for reinsertion
	/// on Undo. Like rows, the last column cannot be deleted.
	/// </summary>
	public class DeleteColumnCommand : ICommand, IUndoable
	{
		private readonly Table2D m_Table;

		private readonly int m_ColumnIndex;

		private IColumnProperties m_DeletedColumn;

		private Dictionary<Position, CellBase> m_PreservedCells;

		public static DeleteColumnCommand Create(Table2D table, int columnIndex)
		{
			try
			{
				if (table != null && table.Columns.IsValidIndex(columnIndex) && table.Columns.Count > 1)
				{
					return new DeleteColumnCommand(table, columnIndex);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		private DeleteColumnCommand(Table2D table, int columnIndex)
		{
			m_Table = table;
			m_ColumnIndex = columnIndex;
		}

		public bool Execute()
		{
			try
			{
				// Rechecked at run time, because the column count may have changed since Create.
				if (m_Table.Columns.Count > 1 && m_ColumnIndex < m_Table.Columns.Count)
				{
					m_DeletedColumn = m_Table.Columns[m_ColumnIndex];
					m_PreservedCells = new Dictionary<Position, CellBase>();
					m_Table.Columns.RemoveAt(m_ColumnIndex, m_PreservedCells);
					return true;
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				m_Table.Columns.Insert(m_ColumnIndex, m_DeletedColumn, m_PreservedCells);
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Pastes one table into another at a position. Undo pastes back the cells that the paste
	/// returned.
	/// </summary>
	public class InsertSubTableCommand : ICommand, IUndoable
	{
		private Table2D m_MasterTable;

		private Table2D m_SubTableToInsert;

		private Position m_InsertionPosition;

		private bool m_InsertContentOnly;

		private Table2D m_PreservedCells;

		public static ICommand Create(Table2D masterTable, Table2D subTableToInsert, Position insertionPosition, bool insertContentOnly)
		{
			try
			{
				if (masterTable != null && subTableToInsert != null && masterTable.IsValidPosition(insertionPosition))
				{
					return new InsertSubTableCommand(masterTable, subTableToInsert, insertionPosition, insertContentOnly);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		private InsertSubTableCommand(Table2D masterTable, Table2D subTableToInsert, Position insertionPosition, bool insertContentOnly)
		{
			m_MasterTable = masterTable;
			m_SubTableToInsert = subTableToInsert;
			m_InsertionPosition = insertionPosition;
			m_InsertContentOnly = insertContentOnly;
		}

		public bool Execute()
		{
			try
			{
				// A null return is treated as failure. Otherwise the returned table holds what was
				// at the target before the paste.
				m_PreservedCells = m_MasterTable.InsertSubTable(m_SubTableToInsert, m_InsertionPosition, m_InsertContentOnly);
				if (m_PreservedCells != null)
				{
					return true;
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				if (m_PreservedCells != null)
				{
					// The saved table goes back at the same position with the flag false, whatever
					// flag the original paste used.
					m_MasterTable.InsertSubTable(m_PreservedCells, m_InsertionPosition, false);
				}
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Clears the content of a set of positions, taken from the selection or passed in, as one
	/// macro. Each cell that is a link also gets its link flag switched off.
	/// </summary>
	public class DeleteContentCommand : ICommand, IUndoable
	{
		private readonly MacroCommand m_ChangeContentCommandMacro;

		public static DeleteContentCommand Create(Table2D table)
		{
			try
			{
				if (table != null && table.Selection != null && !table.Selection.IsEmpty)
				{
					return new DeleteContentCommand(table);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		public static DeleteContentCommand Create(Table2D table, Position[] positions)
		{
			try
			{
				if (table != null && positions != null && positions.Length != 0)
				{
					return new DeleteContentCommand(table, positions);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		private DeleteContentCommand(Table2D table)
		{
			List<ICommand> commandList = new List<ICommand>();
			foreach (Position position in table.Selection.Positions)
			{
				// The content command comes before the link switch for each position. The link
				// switch is added only when the main cell is currently a link, so
				// SwitchIsLinkCommand's precomputed state is false.
				commandList.Add(ChangeContentCommand.Create(table, position, null));
				if (table.GetMainCell(position).IsLink)
				{
					commandList.Add(SwitchIsLinkCommand.Create(table, position));
				}
			}
			ICommand[] commands = commandList.ToArray();
			m_ChangeContentCommandMacro = MacroCommand.Create(commands);
		}

		private DeleteContentCommand(Table2D table, Position[] positions)
		{
			List<ICommand> commandList = new List<ICommand>();
			foreach (Position position in positions)
			{
				commandList.Add(ChangeContentCommand.Create(table, position, null));
				if (table.GetMainCell(position).IsLink)
				{
					commandList.Add(SwitchIsLinkCommand.Create(table, position));
				}
			}
			ICommand[] commands = commandList.ToArray();
			m_ChangeContentCommandMacro = MacroCommand.Create(commands);
		}

		public bool Execute()
		{
			try
			{
				// Passes on the macro's own result.
				return m_ChangeContentCommandMacro.Execute();
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				m_ChangeContentCommandMacro.Undo();
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Replaces the content of one main cell. The old content is captured when the command is
	/// built.
	/// </summary>
	public class ChangeContentCommand : ICommand, IUndoable
	{
		private Table2D m_Table;

		private Position m_CellPosition;

		private object m_NewContent;

		private object m_OldContent;

		public static ChangeContentCommand Create(Table2D table, Position cellPosition, object newContent)
		{
			try
			{
				if (table != null && table.IsValidPosition(cellPosition))
				{
					return new ChangeContentCommand(table, cellPosition, newContent);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		private ChangeContentCommand(Table2D table, Position cellPosition, object newContent)
		{
			m_Table = table;
			m_CellPosition = cellPosition;
			m_NewContent = newContent;
			// Read at construction, so Undo restores the content as it was when the command was
			// created, not when it was executed.
			m_OldContent = table.GetMainCell(cellPosition).Content;
		}

		public bool Execute()
		{
			try
			{
				m_Table.GetMainCell(m_CellPosition).Content = m_NewContent;
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				m_Table.GetMainCell(m_CellPosition).Content = m_OldContent;
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Replaces the link references of one TextCell, capturing the old ones at construction.
	/// </summary>
	public class ChangeLinkReferencesCommand : ICommand, IUndoable
	{
		private Table2D m_Table;

		private Position m_CellPosition;

		private long[] m_NewLinkReferences;

		private long[] m_OldLinkReferences;

		public static ChangeLinkReferencesCommand Create(Table2D table, Position cellPosition, long[] newLinkReferences)
		{
			try
			{
				if (table != null && table.IsValidPosition(cellPosition) && table.GetMainCell(cellPosition) is TextCell)
				{
					return new ChangeLinkReferencesCommand(table, cellPosition, newLinkReferences);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		private ChangeLinkReferencesCommand(Table2D table, Position cellPosition, long[] newLinkReferences)
		{
			m_Table = table;
			m_CellPosition = cellPosition;
			m_NewLinkReferences = newLinkReferences;
			m_OldLinkReferences = ((TextCell)table.GetMainCell(cellPosition)).GetOptionalLinkReferences();
		}

		public bool Execute()
		{
			try
			{
				if (m_Table.GetMainCell(m_CellPosition) is TextCell textCell)
				{
					// Clears first and then writes the new references at indexes 0 to n-1. A null
					// or empty array therefore just leaves the cell with no references. If the
					// cell is no longer a TextCell, nothing changes but true is still returned.
					textCell.ClearLinkReferences();
					if (m_NewLinkReferences != null && m_NewLinkReferences.Length != 0)
					{
						for (int i = 0; i < m_NewLinkReferences.Length; i++)
						{
							textCell.SetLinkReference(i, m_NewLinkReferences[i]);
						}
					}
				}
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				if (m_Table.GetMainCell(m_CellPosition) is TextCell textCell)
				{
					textCell.ClearLinkReferences();
					if (m_OldLinkReferences != null && m_OldLinkReferences.Length != 0)
					{
						// Replays the saved references the same way Execute writes the new ones.
						for (int i = 0; i < m_OldLinkReferences.Length; i++)
						{
							textCell.SetLinkReference(i, m_OldLinkReferences[i]);
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Flips the link flag of one main cell.
	/// </summary>
	public class SwitchIsLinkCommand : ICommand, IUndoable
	{
		private readonly Table2D m_Table;

		private readonly Position m_CellPosition;

		private readonly bool m_NewState;

		public static ICommand Create(Table2D table, Position cellPosition)
		{
			try
			{
				if (table != null && table.IsValidPosition(cellPosition))
				{
					return new SwitchIsLinkCommand(table, cellPosition);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		private SwitchIsLinkCommand(Table2D table, Position cellPosition)
		{
			m_Table = table;
			m_CellPosition = cellPosition;
			// The target state is fixed at construction as the opposite of the current flag.
			// Execute sets that state rather than toggling, so running it twice gives the same
			// result, and Undo sets the opposite.
			m_NewState = !table.GetMainCell(cellPosition).IsLink;
		}

		public bool Execute()
		{
			try
			{
				m_Table.GetMainCell(m_CellPosition).IsLink = m_NewState;
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				m_Table.GetMainCell(m_CellPosition).IsLink = !m_NewState;
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Sets a cell's background image from a file path and keeps the previous image object for
	/// Undo.
	/// </summary>
	public class SetBackgroundImageCommand : ICommand, IUndoable
	{
		private readonly Table2D m_Table;

		private readonly Position m_CellPosition;

		private readonly string m_ImageFileName;

		private readonly CellImage m_OldBackgroundImage;

		public static ICommand Create(Table2D table, Position cellPosition, string imageFileName)
		{
			try
			{
				if (table == null)
				{
					return null;
				}
				if (!table.IsValidPosition(cellPosition))
				{
					return null;
				}
				if (string.IsNullOrEmpty(imageFileName))
				{
					return null;
				}
				// Null, empty and missing paths all yield null. File.Exists returns false, rather
				// than throwing, for paths it cannot check.
				if (!File.Exists(imageFileName))
				{
					return null;
				}
				return new SetBackgroundImageCommand(table, cellPosition, imageFileName);
			}
			catch (Exception)
			{
			}
			return null;
		}

		private SetBackgroundImageCommand(Table2D table, Position cellPosition, string imageFileName)
		{
			m_Table = table;
			m_CellPosition = cellPosition;
			m_ImageFileName = imageFileName;
			// Keeps a reference to the image present at construction, which may be null. Undo
			// assigns this reference back directly.
			m_OldBackgroundImage = table.GetMainCell(cellPosition).BackgroundImage;
		}

		public bool Execute()
		{
			try
			{
				m_Table.GetMainCell(m_CellPosition).SetBackgroundImage(m_ImageFileName);
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				m_Table.GetMainCell(m_CellPosition).BackgroundImage = m_OldBackgroundImage;
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Sets a background image from a file and then has the table's ImageManager turn it into an
	/// embedded image.
	/// </summary>
	public class SetAndEmbedBackgroundImageCommand : ICommand, IUndoable
	{
		private readonly Table2D m_Table;

		private readonly Position m_CellPosition;

		private readonly string m_ImageFileName;

		private readonly CellImage m_OldBackgroundImage;

		public static ICommand Create(Table2D table, Position cellPosition, string imageFileName)
		{
			try
			{
				if (table == null)
				{
					return null;
				}
				if (!table.IsValidPosition(cellPosition))
				{
					return null;
				}
				if (string.IsNullOrEmpty(imageFileName))
				{
					return null;
				}
				if (!File.Exists(imageFileName))
				{
					return null;
				}
				return new SetAndEmbedBackgroundImageCommand(table, cellPosition, imageFileName);
			}
			catch (Exception)
			{
			}
			return null;
		}

		private SetAndEmbedBackgroundImageCommand(Table2D table, Position cellPosition, string imageFileName)
		{
			m_Table = table;
			m_CellPosition = cellPosition;
			m_ImageFileName = imageFileName;
			m_OldBackgroundImage = table.GetMainCell(cellPosition).BackgroundImage;
		}

		public bool Execute()
		{
			try
			{
				m_Table.GetMainCell(m_CellPosition).SetBackgroundImage(m_ImageFileName);
				// Reads back the image that SetBackgroundImage just attached and passes that one
				// to ChangeToEmbeddedImage.
				m_Table.ImageManager.ChangeToEmbeddedImage(m_Table.GetMainCell(m_CellPosition).BackgroundImage);
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				// Undo only restores the previous image reference on the cell.
				m_Table.GetMainCell(m_CellPosition).BackgroundImage = m_OldBackgroundImage;
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Removes background images from one position or from every selected position. It keeps each
	/// old image, or null, by position for Undo.
	/// </summary>
	public class DeleteBackgroundImageCommand : ICommand, IUndoable
	{
		private readonly Table2D m_Table;

		private readonly Dictionary<Position, CellImage> m_PreservedCells;

		public static ICommand Create(Table2D table, Position cellPosition)
		{
			try
			{
				if (table != null && table.IsValidPosition(cellPosition))
				{
					List<Position> positionList = new List<Position>(1) { cellPosition };
					return new DeleteBackgroundImageCommand(table, positionList);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		public static ICommand Create(Table2D table)
		{
			try
			{
				if (table != null && table.Selection != null && !table.Selection.IsEmpty)
				{
					List<Position> positionList = new List<Position>(table.Selection.Positions);
					return new DeleteBackgroundImageCommand(table, positionList);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		private DeleteBackgroundImageCommand(Table2D table, List<Position> positionList)
		{
			m_Table = table;
			m_PreservedCells = new Dictionary<Position, CellImage>();
			foreach (Position position in positionList)
			{
				CellImage value = ((table.GetMainCell(position).BackgroundImage != null) ? table.GetMainCell(position).BackgroundImage : null);
				// Cells without an image are stored with null, so Undo assigns null back to them.
				// A repeated position makes Add throw, and Create then returns null.
				m_PreservedCells.Add(position, value);
			}
		}

		public bool Execute()
		{
			try
			{
				foreach (Position key in m_PreservedCells.Keys)
				{
					// Uses the dictionary's keys, so each position is handled once.
					m_Table.GetMainCell(key).RemoveBackgroundImage();
				}
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				foreach (KeyValuePair<Position, CellImage> preservedCell in m_PreservedCells)
				{
					m_Table.GetMainCell(preservedCell.Key).BackgroundImage = preservedCell.Value;
				}
			}
			catch (Exception)
			{
			}
		}
	}
	/// <summary>
	/// Switches an existing file-referenced background image to an embedded one, and Undo switches
	/// it back to a file reference.
	/// </summary>
	public class EmbedBackgroundImageCommand : ICommand, IUndoable
	{
		private readonly Table2D m_Table;

		private readonly Position m_CellPosition;

		public static ICommand Create(Table2D table, Position cellPosition)
		{
			try
			{
				if (table == null)
				{
					return null;
				}
				if (!table.IsValidPosition(cellPosition))
				{
					return null;
				}
				// Create returns null when the cell has no image or its image is already embedded,
				// so the command never starts from an embedded image.
				if (table.GetMainCell(cellPosition).BackgroundImage == null)
				{
					return null;
				}
				if (table.GetMainCell(cellPosition).BackgroundImage.IsEmbedded)
				{
					return null;
				}
				return new EmbedBackgroundImageCommand(table, cellPosition);
			}
			catch (Exception)
			{
			}
			return null;
		}

		private EmbedBackgroundImageCommand(Table2D table, Position cellPosition)
		{
			m_Table = table;
			m_CellPosition = cellPosition;
		}

		public bool Execute()
		{
			try
			{
				m_Table.ImageManager.ChangeToEmbeddedImage(m_Table.GetMainCell(m_CellPosition).BackgroundImage);
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void Undo()
		{
			try
			{
				// Converts whatever image the cell holds at undo time, not a saved reference.
				m_Table.ImageManager.ChangeToFileReferenceImage(m_Table.GetMainCell(m_CellPosition).BackgroundImage);
			}
			catch (Exception)
			{
			}
		}
	}
}
