/*
 * RowCollection keeps the row property objects of a Table2D and keeps the owner table's cells in
 * step when rows are added or removed. Inserting shifts existing cells down, widens merged cells
 * that span the gap and fills the new row. Removing may keep copies of the deleted cells, shrinks
 * or re-anchors merged cells and shifts the cells below up. Every step of both paths runs only
 * after the row list has grown, or before it shrinks, so Count in the helpers includes the
 * affected row. Save and Load map the rows to a "rows" element holding one "row" child per row.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace ValdeVan.FluidTools.Table.Base
{
	public class RowCollection : IList<IRowProperties>
	{
		#region Fields
		private static class XmlTags
		{
			public const string Rows = "rows";
			public const string Row = "row";
		}

		private readonly Table2D m_OwnerTable;
		private readonly List<IRowProperties> m_Rows = new List<IRowProperties>();
		/// <summary>
		/// Prototype whose Create builds every new row; a RowProperties is used when none is passed
		/// in.
		/// </summary>
		private readonly IRowProperties m_RowPropertiesImplementation;
		#endregion

		#region Constructor
		public RowCollection(Table2D ownerTable, IRowProperties rowPropertiesImplementation, int initialSize)
		{			
			this.m_OwnerTable = ownerTable;
			m_RowPropertiesImplementation = rowPropertiesImplementation ?? new RowProperties(ownerTable);

			for (int i = 0; i < initialSize; i++)
			{
				this.m_Rows.Add(m_RowPropertiesImplementation.Create(this.m_OwnerTable));
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Sum of all row heights; 0 for an empty collection.
		/// </summary>
		public double Height
		{
			get
			{
				double height = 0;

				foreach (IRowProperties row in this.m_Rows)
				{
					height += row.Height;
				}

				return height;
			}
		}

		/// <summary>
		/// Whether the row is a header row of the owning list view; rows of other tables are none.
		/// </summary>
		public bool IsHeaderRow(int index)
		{
			ValdeVan.FluidTools.FlexList.Base.FlexListView view = m_OwnerTable as ValdeVan.FluidTools.FlexList.Base.FlexListView;
			return view != null && view.IsHeaderRow(index);
		}

		public bool IsValidIndex(int index)
		{
			return ValidIndex(index);
		}

		/// <summary>
		/// The index check under the program's short name.
		/// </summary>
		public bool _f6312_(int index)
		{
			return ValidIndex(index);
		}

		/// <summary>
		/// The row whose bottom border lies at the point, under the program's short name.
		/// </summary>
		public int _f5f3f_(Point point, int epsilon)
		{
			return GetRowAtPosition(point, epsilon);
		}

		public bool ValidIndex(int index)
		{
			return (index >= 0 && index < m_Rows.Count);
		}

		#region IList<IRowProperties> implementation
		public int IndexOf(IRowProperties item)
		{
			return this.m_Rows.IndexOf(item);
		}

		public bool Contains(IRowProperties item)
		{
			return this.m_Rows.Contains(item);
		}
		#endregion

		#region ICollection<IRowProperties> Members
		#region Properties
		public int Count
		{
			get
			{
				return this.m_Rows.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		#endregion

		/// <summary>
		/// Returns the index of the row whose bottom edge, the running sum of heights from row 0,
		/// lies within epsilon of point.Y; X only takes part in the guard. With heights 20 and 30,
		/// Y 49 and epsilon 2 the window is 47 to 51: 20 misses, 50 hits, so row 1 is returned.
		/// </summary>
		public int GetRowAtPosition(Point point, int epsilon)
		{
			if (m_Rows == null || m_Rows.Count == 0)
			{
				return -1;
			}

			if (epsilon < 0)
			{
				return -1;
			}

			// Prüfe ob Punkt und epsilon negativ sind. Wenn ja, Abbruch, weil sowohl x als auch y nur Werte >= 0 haben können.
			if ((point.X + epsilon < 0) || (point.Y + epsilon < 0))
			{
				return -1;
			}

			double lowerBorder = point.Y - epsilon;
			double upperBorder = point.Y + epsilon;
			double actualHeight = this.m_Rows[0].Height;
			int index = 1;
			do
			{
				if (lowerBorder <= actualHeight && actualHeight <= upperBorder)
				{
					return index - 1;
				}
				else
				{
					if (index < this.m_Rows.Count)
					{
						actualHeight += this.m_Rows[index].Height;
					}
					else
					{
						actualHeight += this.m_Rows[this.m_Rows.Count - 1].Height;
					}
				}
				index++;
			} while (actualHeight < upperBorder);

			return -1;
		}

		/// <summary>
		/// Goes through Insert, so the new row gets a neighbour's height and new cells in the owner
		/// table.
		/// </summary>
		public void Add()
		{
			this.Insert(this.m_Rows.Count, null);
		}

		public void Add(IRowProperties item)
		{
			this.Insert(this.m_Rows.Count, item);
		}

		public void Insert(int index, IRowProperties item)
		{
			Insert(index, item, null);
		}

		/// <summary>
		/// The row list is updated before the cell shifts because the helpers read Count as the new
		/// row count. Any exception is caught here, so a failure part-way leaves the steps already
		/// done in place.
		/// </summary>
		public void Insert(int index, IRowProperties rowProperties, Dictionary<Position, CellBase> preservedCells)
		{
			try
			{
				IRowProperties row = GetRow(index, rowProperties);
				row.OwnerTable = this.m_OwnerTable;
				this.m_Rows.Insert(index, row);
				MoveRightExistingCells(index);
				MoveDownExistingMergedCells(index);
				InsertNewEmptyCells(index, preservedCells);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// A given row is copied, never stored itself. A new row takes the height of the row it
		/// pushes down, or else of the row before it when appending.
		/// </summary>
		private IRowProperties GetRow(int index, IRowProperties rowProperties)
		{
			IRowProperties row;
			if (rowProperties != null)
			{
				row = rowProperties.CreateCopy();
			}
			else
			{
				row = m_RowPropertiesImplementation.Create(m_OwnerTable);

				if (ValidIndex(index))
					row.Height = m_Rows[index].Height;
				else if (ValidIndex(index - 1))
					row.Height = m_Rows[index - 1].Height;
			}

			return row;
		}

		/// <summary>
		/// Preserved cells, such as those kept by RemoveAt, are put back at their own keys in place
		/// of new text cells. Otherwise each valid main cell of the new row gets a TextCell with
		/// borders taken from the row above. At index 0 the borders come from the row below, but
		/// only when the collection holds at least three rows.
		/// </summary>
		private void InsertNewEmptyCells(int index, Dictionary<Position, CellBase> preservedCells)
		{
			if (preservedCells != null && preservedCells.Count > 0)
			{
				foreach (var cellToInsert in preservedCells)
				{
					m_OwnerTable.SetCell(cellToInsert.Key, cellToInsert.Value);
				}
			}
			else
			{
				for (int column = 0; column < m_OwnerTable.Columns.Count; column++)
				{
					var position = new Position(index, column);
					if (m_OwnerTable.IsValidMainCell(position))
					{
						CellBase cell = new TextCell();

						int sourceRow = -1;
						if (index > 0)
						{
							sourceRow = index - 1;
						}
						else if (index < this.m_Rows.Count - 2)
						{
							sourceRow = index + 1;
						}

						if (sourceRow >= 0)
						{
							CellBase neighbourCell = m_OwnerTable.GetMainCell(sourceRow, column);
							cell.AdoptBordersFrom(neighbourCell);
						}

						this.m_OwnerTable.SetCell(index, column, cell);
					}
				}
			}
		}

		/// <summary>
		/// Runs from the bottom row up to just below the new row, passing each cell one row above
		/// as the source. Working bottom-up means a source is handled before anything targets its
		/// row. An appended row has nothing below it, so the loop is skipped.
		/// </summary>
		private void MoveRightExistingCells(int index)
		{
			if (index == this.m_Rows.Count - 1)
			{
				return;
			}

			// Existierende Zellen nach rechts verschieben.
			for (int i = this.m_Rows.Count - 1; i > index; i--)
			{
				for (int j = 0; j < this.m_OwnerTable.Columns.Count; j++)
				{
					this.m_OwnerTable.HandleCellSplitOnCellRowsInsertion(i - 1, j, i, j);
				}
			}
		}

		/// <summary>
		/// Walks the main cells of the row above the new one, stepping by ColSpan. A merged cell
		/// that reaches past the insertion point is merged again one row taller. Example: a cell at
		/// row 2 with RowSpan 3 covers rows 2 to 4; inserting at 3 gives 3 &lt; 5, so rows 2 to 5
		/// are merged.
		/// </summary>
		private void MoveDownExistingMergedCells(int index)
		{
			if (index <= 0 || index >= this.m_Rows.Count - 1)
			{
				return;
			}

			int j = 0;
			do
			{
				CellBase cell = this.m_OwnerTable.GetMainCell(index - 1, j);
				if (cell != null)
				{
					if (cell.IsMergedCell && cell.RowSpan > 1 && index < cell.Row + cell.RowSpan)
					{
						this.m_OwnerTable.Merge(new Range(cell.Row, cell.Column, cell.Row + cell.RowSpan, cell.Column + cell.ColSpan - 1));
					}
					j += cell.ColSpan;
				}
				else
				{
					j++;
				}
			}
			while (j < this.m_OwnerTable.Columns.Count);
		}

		public bool Remove(IRowProperties item)
		{
			int index = this.IndexOf(item);
			if (index == -1)
			{
				return false;
			}
			this.RemoveAt(index);
			return true;
		}

		public void RemoveAt(int index)
		{
			RemoveAt(index, null);
		}

		/// <summary>
		/// The order matters. Cells are copied before anything changes, merged cells are adjusted
		/// before the shift, and the row leaves the list last so MoveCellsUp still sees the old
		/// Count.
		/// </summary>
		public void RemoveAt(int index, Dictionary<Position, CellBase> preservedCells)
		{
			try
			{
				if (!ValidIndex(index))
				{
					return;
				}

				PreserveDeletedCells(index, preservedCells);
				ResizeMergedCells(index);
				MoveCellsUp(index);
				this.m_Rows.RemoveAt(index);
				this.m_OwnerTable.RemoveNonAccessibleCells();

				if (this.m_OwnerTable.Selection != null)
				{
					this.m_OwnerTable.Selection.Validate();
				}
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Keys are each main cell's own Row and Column, which for a merged cell may lie above the
		/// deleted row. Dictionary.Add throws on a key already present. That exception is caught in
		/// RemoveAt before anything has changed, so the row stays.
		/// </summary>
		private void PreserveDeletedCells(int index, IDictionary<Position, CellBase> preservedCells)
		{
			if (preservedCells == null)
				return;

			int column = 0;
			do
			{
				CellBase cell = this.m_OwnerTable.GetMainCell(index, column);
				preservedCells.Add(new Position(cell.Row, cell.Column), cell.CreateCopy());
				column += cell.ColSpan;
			} while (column < this.m_OwnerTable.Columns.Count);
		}

		/// <summary>
		/// A merged cell that starts in the deleted row gets a copy one row shorter at index + 1,
		/// which MoveCellsUp then brings back to index. Example: start row 4 with RowSpan 3 becomes
		/// a span of 2 covering rows 4 and 5. A merged cell that starts above simply shrinks in
		/// place.
		/// </summary>
		private void ResizeMergedCells(int index)
		{
			int column = 0;
			do
			{
				CellBase cell = this.m_OwnerTable.GetMainCell(index, column);

				// Merged: remove one Row
				if (cell.IsMergedCell && cell.RowSpan > 1)
				{
					if (cell.Row == index)
					{
						//create new cell in the line behind index-th row
						CellBase newMergedCell = cell.CreateCopy();
						newMergedCell.Resize(cell.RowSpan - 1, cell.ColSpan);
						m_OwnerTable.SetCell(index + 1, cell.Column, newMergedCell);
					}
					else
					{
						cell.Resize(cell.RowSpan - 1, cell.ColSpan);
					}
				}

				column += cell.ColSpan;
			} while (column < this.m_OwnerTable.Columns.Count);
		}

		/// <summary>
		/// Each row from the deleted index down takes the row below it as source.
		/// </summary>
		private void MoveCellsUp(int index)
		{
			for (int i = index; i < this.m_Rows.Count; i++)
			{
				for (int j = 0; j < this.m_OwnerTable.Columns.Count; j++)
				{
					this.m_OwnerTable.HandleCellSplitOnCellRowsInsertion(i + 1, j, i, j);
				}
			}
		}
		

		/// <summary>
		/// Only the row list is emptied; cells held by the owner table are left as they are.
		/// </summary>
		public void Clear()
		{
			this.m_Rows.Clear();
		}

		public IRowProperties this[int index]
		{
			get
			{
				return this.m_Rows[index];
			}
			// Setting a row adopts it into the owner table; a null entry is stored unchanged.
			set
			{
				this.m_Rows[index] = value;
				if (this.m_Rows[index] != null)
				{
					this.m_Rows[index].OwnerTable = this.m_OwnerTable;
				}
			}
		}

		#region ICollection<IRowProperties> Members
		public void CopyTo(IRowProperties[] array, int arrayIndex)
		{
			this.m_Rows.CopyTo(array, arrayIndex);
		}
		#endregion
		#endregion

		#region IEnumerable<IRowProperties> Members

		public IEnumerator<IRowProperties> GetEnumerator()
		{
			return this.m_Rows.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion
		#region Save/Load
		/// <summary>
		/// On an empty collection the last index is -1, so only an empty "rows" element is written.
		/// </summary>
		public void Save(XmlNode parentNode)
		{
			try
			{
				Save(parentNode, 0, this.m_Rows.Count - 1);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Both bounds must be valid indexes; otherwise the "rows" element is still appended but
		/// stays empty.
		/// </summary>
		public void Save(XmlNode parentNode, int rowIndexFirst, int rowIndexLast)
		{
			try
			{
				XmlElement rowsNode = parentNode.OwnerDocument.CreateElement(XmlTags.Rows);
				parentNode.AppendChild(rowsNode);

				if (ValidIndex(rowIndexFirst) && ValidIndex(rowIndexLast))
				{
					for (int i = rowIndexFirst; i <= rowIndexLast; i++)
					{
						XmlElement rowNode = parentNode.OwnerDocument.CreateElement(XmlTags.Row);
						this.m_Rows[i].Save(rowNode);
						rowsNode.AppendChild(rowNode);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// When no "rows/row" nodes exist the current rows are kept and the result is still true.
		/// Each row that loads goes through Add, so a copy is stored and cells are created in the
		/// owner table. Rows whose Load fails are skipped. False comes back only when an exception
		/// escapes.
		/// </summary>
		public bool Load(XmlNode parentNode)
		{
			try
			{
				XmlNodeList rowNodes = parentNode.SelectNodes(XmlTags.Rows + "/" + XmlTags.Row);

				if (rowNodes != null && rowNodes.Count > 0)
				{
					this.Clear();
					for (int i = 0; i < rowNodes.Count; i++)
					{
						XmlNode rowNode = rowNodes[i];
						IRowProperties row = m_RowPropertiesImplementation.Create(m_OwnerTable);
						if (row.Load(rowNode))
						{
							this.Add(row);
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
		#endregion
		#region Clone/Copy
		/// <summary>
		/// Equal means the same count and pairwise IsEqualTo in the same order.
		/// </summary>
		public bool IsEqualTo(RowCollection other)
		{
			try
			{
				if (other == null)
				{
					return false;
				}
				else if (this == other)
				{
					return true;
				}

				// Vergleiche Anzahl Zeilen und dann die Zeilen selbst
				if (this.m_Rows.Count != other.m_Rows.Count)
				{
					return false;
				}

				for (int i = 0; i < this.m_Rows.Count; i++)
				{
					if (!this.m_Rows[i].IsEqualTo(other.m_Rows[i]))
					{
						return false;
					}
				}

				return true;
			}
			catch (Exception)
			{
			}

			return false;
		}
		#endregion
		#endregion
	}
}
