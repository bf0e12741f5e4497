using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

using ValdeVan.Common.Extensions;


namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>
    /// A collection for columns.
    /// </summary>
    public class ColumnCollection : IList<IColumnProperties>
    {
        /// <summary>Our owner.</summary>
        private readonly Table2D m_OwnerTable;
        /// <summary>Implementation object, where ColumnProperties can be instantiated.</summary>
        private readonly IColumnProperties m_ColumnPropertiesImplementation;
        /// <summary>Our actual column collection.</summary>
        private readonly List<IColumnProperties> m_Columns = new List<IColumnProperties>();


        /// <summary>Constructor.</summary>
        /// <param name="ownerTable">our owner.</param>
        /// <param name="columnPropertiesImplementation">implementation object of type ColumnProperties, can be null.</param>
        /// <param name="initialSize">initial size.</param>
        public ColumnCollection(Table2D ownerTable, IColumnProperties columnPropertiesImplementation, int initialSize)
        {
            // The owner table is called for every cell shift, merge and notification during
            // insertion and removal.
            m_OwnerTable = ownerTable;
            // Used as a factory via Create(), so subclasses of ColumnProperties yield columns of
            // their own type.
            m_ColumnPropertiesImplementation = columnPropertiesImplementation ?? new ColumnProperties();

            for (int i = 0; i < initialSize; ++i)
            {
                m_Columns.Add(m_ColumnPropertiesImplementation.Create());
            }
        }

        /// <summary>Returns total column width.</summary>
        public double TotalWidth
        {
            get
            {
                double totalWidth = 0;

                foreach (IColumnProperties columnProperties in m_Columns)
                {
                    // Hidden columns add nothing, since their Width reads as 0.
                    totalWidth += columnProperties.Width;
                }

                return totalWidth;
            }
        }

        /// <summary>Returns true iff index is a valid column index.</summary>
        /// <param name="index">index to check</param>
        public bool IsValidIndex(int index)
        {
            return IsValid(index);
        }

        /// <summary>
        /// The index check under the program's short name.
        /// </summary>
        public bool _f62de_(int index)
        {
            return IsValidIndex(index);
        }

        /// <summary>
        /// Appends a new column, under the program's short name.
        /// </summary>
        public IColumnProperties _f62e0_()
        {
            return Insert();
        }

        /// <summary>Inserts a new column at the end of the table.</summary>
        public IColumnProperties Add()
        {
            return Insert();
        }

        /// <summary>Inserts a new column with default properties at a specified index.</summary>
        public IColumnProperties Insert(int index)
        {
            return Insert(index, (IColumnProperties)null, null);
        }

        public bool IsValid(int index)
        {
            return index >= 0 && index < m_Columns.Count;
        }

        /// <summary>Returns the index of a column properties object</summary>
        /// <param name="item">the object</param>
        public int IndexOf(IColumnProperties item)
        {
            return m_Columns.IndexOf(item);
        }

        /// <summary>Returns true iff the collection contains a column properties object</summary>
        /// <param name="item">the object</param>
        public bool Contains(IColumnProperties item)
        {
            return m_Columns.Contains(item);
        }

        /// <summary>Returns the number of columns (hidden or not)</summary>
        public int Count => m_Columns.Count;

        /// <summary>Returns false.</summary>
        public bool IsReadOnly => false;


        /// <summary>
        /// Gets the hidden columns between two columns (inclusive).
        /// </summary>
        /// <param name="startIndex">first index</param>
        /// <param name="endIndex">last index</param>
        public int GetNumberOfHiddenColumnsBetween(int startIndex, int endIndex)
        {
            try
            {
                // An invalid bound gives 0, not a partial count.
                if (!IsValid(startIndex)) return 0;
                if (!IsValid(endIndex)) return 0;

                int numberOfHiddenColumns = 0;

                for (int iCol = startIndex; iCol <= endIndex; ++iCol)
                {
                    if (!m_Columns[iCol].Visible)
                    {
                        numberOfHiddenColumns++;
                    }
                }

                return numberOfHiddenColumns;
            }
            catch (System.Exception)
            {

            }

            return 0;
        }

        /// <summary>
        /// Returns the column index at a point (based on columns "docked" to the left border of the table).
        /// </summary>
        public int GetColumnIndexAtPoint(Point point, int epsilon)
        {
            if (m_Columns == null || m_Columns.Count == 0) return -1;
            if (epsilon < 0) return -1;
            // Right edges are cumulative widths from the left border; the hit returns the first
            // column whose right edge lies within ±epsilon of point.X. With widths 100 and 50,
            // X=148 and epsilon 3 give column 1, whose edge is at 150.
            if (point.X + epsilon < 0 || point.Y + epsilon < 0) return -1;

            double leftBorderWithEpsilon = point.X - epsilon;
            double rightBorderWithEpsilon = point.X + epsilon;

            double currentColumnWidth = m_Columns[0].Width;
            int iCol = 1;

            do
            {
                // Hidden columns have width 0, so they share an edge with their left neighbour and
                // the leftmost of those columns wins.
                if (leftBorderWithEpsilon <= currentColumnWidth && currentColumnWidth <= rightBorderWithEpsilon)
                {
                    return iCol - 1;
                }

                if (iCol < m_Columns.Count)
                {
                    currentColumnWidth += m_Columns[iCol].Width;
                }

                ++iCol;
            }
            while (iCol <= m_Columns.Count);

            return -1;
        }


        /// <summary>Inserts a new column at the end of the table.</summary>
        public IColumnProperties Insert()
        {
            return Insert(m_Columns.Count, (IColumnProperties)null, null);
        }

        /// <summary>Inserts a new column at the end of the table.</summary>
        /// <param name="item">ColumnProperties item to be copied, may be null.</param>
        public void Add(IColumnProperties item)
        {
            Insert(m_Columns.Count, item);
        }

        /// <summary>Inserts a new column at a specified index.</summary>
        /// <param name="index">index at which to insert the column.</param>
        /// <param name="item">ColumnProperties item to be copied, may be null.</param>
        public void Insert(int index, IColumnProperties item)
        {
            Insert(index, item, null);
        }

        /// <summary>Inserts a new column at a specified index.</summary>
        /// <param name="index">position at which to insert the column.</param>
        /// <param name="preservedCells">existing cells to preserve.</param>
        /// <param name="columnProperties">column properties of the new column, can be null.</param>
        public IColumnProperties Insert(int index, IColumnProperties columnProperties, Dictionary<Position, CellBase> preservedCells)
        {
            try
            {
                // Order matters: the column is added to the list first so the shift sees the new
                // count, then cells move, merges are restored, and only then are the cells of the
                // new column filled.
                IColumnProperties newColumn = CreateNewColumnProperties(index, columnProperties);
                m_Columns.Insert(index, newColumn);
                ShiftCellsRightOfInsertionIndex(index);
                AutoMergeMergedCellsNearInsertionIndex(index);
                PreserveOrCreateCells(index, preservedCells);

                m_OwnerTable.AfterColumnInsertion(index);
                return newColumn;
            }
            catch (System.Exception)
            {

            }

            return null;
        }

        private IColumnProperties CreateNewColumnProperties(int index, IColumnProperties columnProperties)
        {
            // Specific properties are supplied:

            IColumnProperties newColumn;

            if (columnProperties != null)
            {
                newColumn = columnProperties.CreateCopy();
            }

            // No specific properties are supplied:

            else
            {
                newColumn = m_ColumnPropertiesImplementation.Create();

                // A new column inserted in between two columns has the width of the right column:

                if (IsValid(index))
                {
                    newColumn.Width = m_Columns[index].Width;
                }

                // A new column at the right has the width of the previous one:

                else if (IsValid(index - 1))
                {
                    newColumn.Width = m_Columns[index - 1].Width;
                }
            }

            return newColumn;
        }

        private void PreserveOrCreateCells(int index, Dictionary<Position, CellBase> preservedCells)
        {
            // Preserved cells, for example from a removal being undone, are put back as they were
            // instead of creating fresh cells.
            if (preservedCells != null && preservedCells.Count > 0)
            {
                // Restore existing cells:

                foreach (KeyValuePair<Position, CellBase> kvp in preservedCells)
                {
                    m_OwnerTable.SetCell(kvp.Key, kvp.Value);
                }
            }
            else
            {
                // Create new cells that occupy the newly inserted column:

                for (int row = 0; row < m_OwnerTable.Rows.Count; ++row)
                {
                    Position newCellPosition = new Position(row, index);

                    // Positions covered by a merged cell are skipped, so a merge that was restored
                    // keeps its area.
                    if(!m_OwnerTable.IsValidMainCell(newCellPosition))
                    {
                        continue;
                    }

                    CellBase newCell = new TextCell();

                    // Connect cell borders to the left or the right neighbor:

                    int neighborCellColumn = -1;

                    // The left neighbour is preferred; at index 0 the cell to the right is used.
                    if (index > 0)
                    {
                        neighborCellColumn = index - 1;                // left neighbor
                    }
                    else if(index < m_Columns.Count - 2)
                    {
                        neighborCellColumn = index + 1;                // right neighbor
                    }

                    if (neighborCellColumn >= 0)
                    {
                        CellBase neighborCell = m_OwnerTable.GetMainCell(row, neighborCellColumn);
                        newCell.AdoptBordersFrom(neighborCell);
                    }

                    // Set new cell:

                    m_OwnerTable.SetCell(row, index, newCell);
                }
            }
        }

        /// <summary>Shifts all cells right of "index" to the right.</summary>
        private void ShiftCellsRightOfInsertionIndex(int index)
        {
            // Appending at the end needs no shifting.
            if (index == m_Columns.Count - 1)
            {
                return;
            }

            for (int row = 0; row < m_OwnerTable.Rows.Count; ++row)
            {
                // Swapping from the right end down bubbles the empty cell from the last column to
                // the insertion index.
                for (int col = m_Columns.Count - 1; col > index; --col)
                {
                    m_OwnerTable.SwapCells(row, col - 1, row, col);
                }
            }
        }

        /// <summary>Inserting a column right of a merged cell splits the merged cell. This method auto-restores the merged cell, if possible.</summary>
        private void AutoMergeMergedCellsNearInsertionIndex(int index)
        {
            // Inserted colum will be at left border of table?

            if (index <= 0 || index >= m_Columns.Count - 1)
            {
                return;
            }

            // Walk through column left of inserted column

            int row = 0;

            do
            {
                CellBase neighborCell = m_OwnerTable.GetMainCell(row, index - 1);

                if (neighborCell != null)
                {
                    // neighbor cell is merged:

                    if (neighborCell.IsMergedCell && neighborCell.ColSpan > 1 &&
                        index < neighborCell.Column + neighborCell.ColSpan)
                    {
                        m_OwnerTable.Merge(new Range(neighborCell.Row, neighborCell.Column,
                            neighborCell.Row + neighborCell.RowSpan - 1,
                            neighborCell.Column + neighborCell.ColSpan));
                    }

                    // Jumping by RowSpan visits each merged cell only once.
                    row += neighborCell.RowSpan;
                }
                else
                {
                    ++row;
                }
            }
            while (row < m_OwnerTable.Rows.Count);
        }


        /// <summary>Removes a column.</summary>
        /// <param name="item">the item</param>
        public bool Remove(IColumnProperties item)
        {
            int indexToRemove = m_Columns.IndexOf(item);
            if (indexToRemove == -1)
            {
                return false;
            }

            RemoveAt(indexToRemove);
            return true;
        }

        /// <summary>Removes a column.</summary>
        /// <param name="index">index of column to remove.</param>
        public void RemoveAt(int index)
        {
            RemoveAt(index, null);
        }

        /// <summary>Removes a column.</summary>
        /// <param name="index">index of column to remove.</param>
        /// <param name="preservedCells">list of cells to preserve.</param>
        public void RemoveAt(int index, Dictionary<Position, CellBase> preservedCells)
        {
            try
            {
                // correct index?

                if (!IsValid(index))
                {
                    return;
                }

                // Order matters: cells are copied before merges are shrunk and before shifting
                // overwrites them.
                PreserveDeletedCells(index, preservedCells);
                ResizeMergedCellsIntersectingRemovedColumn(index);
                ShiftCellsRightOfRemovedColumnLeft(index);
                m_Columns.RemoveAt(index);
                m_OwnerTable.RemoveNonAccessibleCells();

                m_OwnerTable.AfterColumnRemoval(index);

                if (m_OwnerTable.Selection != null)
                {
                    m_OwnerTable.Selection.Validate();
                }
            }
            catch (System.Exception)
            {

            }
        }

        private void PreserveDeletedCells(int index, IDictionary<Position, CellBase> preservedCells)
        {
            // Nothing to preserve?

            if (preservedCells == null)
            {
                return;
            }

            // Assumes at least one row and a main cell at every row; a null cell throws, and the
            // exception is swallowed by RemoveAt.
            int row = 0;
            do
            {
                CellBase cell = m_OwnerTable.GetMainCell(row, index);
                // Keyed by each cell's own origin, so a merged cell starting left of the column is
                // stored at its start position.
                preservedCells.Add(new Position(cell.Row, cell.Column), cell.CreateCopy());
                row += cell.RowSpan;
            }
            while (row < m_OwnerTable.Rows.Count);
        }

        /// <summary>Resizes merged cells intersecting the column to be removed.</summary>
        /// <param name="index">the index of the column to be removed</param>
        private void ResizeMergedCellsIntersectingRemovedColumn(int index)
        {
            int row = 0;

            do
            {
                CellBase cell = m_OwnerTable.GetMainCell(row, index);

                if (cell.IsMergedCell && cell.ColSpan > 1)
                {
                    // Is this the first column of the merged cell?

                    if (cell.Column == index)
                    {
                        CellBase resizedCell = cell.CreateCopy();
                        resizedCell.Resize(cell.RowSpan, cell.ColSpan - 1);
                        m_OwnerTable.SetCell(cell.Row, index + 1, resizedCell);
                    }
                    else
                    {
                        // A merge that starts further left is shortened in place.
                        cell.Resize(cell.RowSpan, cell.ColSpan - 1);
                    }
                }

                row += cell.RowSpan;
            }
            while (row < m_OwnerTable.Rows.Count);
        }

        /// <summary>Shifts cells right of removed column one step to the left.</summary>
        /// <param name="index">index of column to be removed</param>
        private void ShiftCellsRightOfRemovedColumnLeft(int index)
        {
            for (int row = 0; row < m_OwnerTable.Rows.Count; ++row)
            {
                // ReSharper disable once ForCanBeConvertedToForeach
                for (int col = index; col < m_Columns.Count; ++col)
                {
                    // Runs while the column still exists in the list, so col + 1 reaches the old
                    // last column.
                    m_OwnerTable.SwapCells(row, col + 1, row, col);
                }
            }
        }

        /// <summary>Clears the collection.</summary>
        public void Clear()
        {
            // Only the column list is cleared; the table's cells are left as they are.
            m_Columns.Clear();
        }

        /// <summary>Allows getting and setting elements by index</summary>
        /// <param name="index">index</param>
        public IColumnProperties this[int index]
        {
            get => m_Columns[index];
            // Replaces the object directly, without any cell shifting or owner notification.
            set => m_Columns[index] = value;
        }

        /// <summary>Copies the elements to an array</summary>
        /// <param name="array">the target array</param>
        /// <param name="arrayIndex">the index at which copying begins</param>
        public void CopyTo(IColumnProperties[] array, int arrayIndex)
        {
            m_Columns.CopyTo(array, arrayIndex);
        }

        /// <summary>Gets the enumerator.</summary>
        /// <returns>the enumerator</returns>
        public IEnumerator<IColumnProperties> GetEnumerator()
        {
            return m_Columns.GetEnumerator();
        }

        /// <summary>Gets the enumerator.</summary>
        /// <returns>the enumerator</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }


        /// <summary>Saves the collection into a xml node.</summary>
        /// <param name="parentNode">node in which to save</param>
        /// <param name="excludeHiddenColumns">if true, hidden columns will not be saved</param>
        public void Save(XmlNode parentNode, bool excludeHiddenColumns)
        {
            try
            {
                // A null parent node or owner document throws, and the exception is swallowed, so
                // nothing is saved.
                XmlElement columnsNode = parentNode.OwnerDocument.CreateElement(XmlTags.Columns);
                parentNode.AppendChild(columnsNode);

                for (int i = 0; i < m_Columns.Count; ++i)
                {
                    // Excluding hidden columns changes the count that is saved, so column indexes
                    // after loading can differ from the source.
                    if (!excludeHiddenColumns || m_Columns[i].Visible)
                    {
                        XmlElement columnNode = parentNode.OwnerDocument.CreateElement(XmlTags.Column);
                        m_Columns[i].Save(columnNode);
                        columnsNode.AppendChild(columnNode);
                    }
                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>Loads the collection from a node.</summary>
        /// <param name="parentNode">the node</param>
        public bool Load(XmlNode parentNode)
        {
            try
            {
                XmlNodeList columnList = parentNode.SelectNodes(XmlTags.Columns + "/" + XmlTags.Column);

                // only clear if there are really columns that can be loaded:

                if (columnList != null && columnList.Count > 0)
                {
                    Clear();

                    // load:

                    foreach (XmlNode node in columnList)
                    {
                        // Columns that fail to load are skipped, so the loaded count can be lower
                        // than the number of nodes.
                        IColumnProperties column = m_ColumnPropertiesImplementation.Create();

                        if (column.Load(node))
                        {
                            // Add goes through Insert, which also shifts and creates cells in the
                            // owner table for each column.
                            Add(column);
                        }
                    }
                }

                return true;
            }
            catch (System.Exception)
            {

            }

            return false;
        }

        /// <summary>xml tags.</summary>
        private static class XmlTags
        {
            public const string Columns = "columns";
            public const string Column = "column";
        }

        /// <summary>Returns true if collection is equal to 'other'.</summary>
        /// <param name="other">collection to compare to</param>
        public bool IsEqualTo(ColumnCollection other)
        {
            try
            {
                if (other == null) return false;
                if (ReferenceEquals(this, other)) return true;
                if (m_Columns.Count != other.m_Columns.Count) return false;

                // ReSharper disable once ForCanBeConvertedToForeach
                for (int i = 0; i < m_Columns.Count; i++)
                {
                    if (!m_Columns[i].IsEqualTo(other.m_Columns[i])) return false;
                }

                return true;
            }
            catch (System.Exception)
            {
            }

            return false;
        }
    }
}
