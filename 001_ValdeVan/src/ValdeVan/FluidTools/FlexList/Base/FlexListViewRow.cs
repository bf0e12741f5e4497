/*
 * Captures one row of a FlexListView as a list of its main cells, one per column, taken when the
 * row object is created. Values are read and written through those cell objects as text. The
 * object IDs carried by result cells are gathered, cleared or appended to the text forms. Create
 * checks the view and the row index before the protected constructor fills the list.
 */
using System;
using System.Collections.Generic;
using ValdeVan.Common;
using ValdeVan.FluidTools.Table.Base;

namespace ValdeVan.FluidTools.FlexList.Base
{
	public class FlexListViewRow
    {
        private FlexListView _flexListView;
        protected List<CellBase> m_Cells;

		/// <summary>
		/// Derived from the first non-null cell rather than stored, so a row whose cells are all
		/// null reports -1.
		/// </summary>
		public int Row
		{
			get
			{
                if (m_Cells != null)
                {
                    // the first cell returns it's index otherwise -1
                    foreach (CellBase cell in m_Cells)
                    {
                        if (null != cell)
                        {
                            return cell.Row;
                        }
                    }
                }
				return -1;
			}
		}


        public int ColumnCount
        {
            get
            {
                if (m_Cells != null)
                {
                    return m_Cells.Count;
                }
                return -1;
            }
        }
        /// <summary>
        /// Returns null for a null view or for an index outside 0 to Rows.Count - 1, so the
        /// constructor only sees valid rows.
        /// </summary>
        public static FlexListViewRow Create(FlexListView flexListView, int row)
        {
            if (null == flexListView)
            {
                return null;
            }
            if ((row < 0) || (row >= flexListView.Rows.Count))
            {
                return null;
            }
            return new FlexListViewRow(flexListView, row);

        }
		protected FlexListViewRow(FlexListView flexListView, int row)
        {
            this._flexListView = flexListView;
            // Capacity matches the column count. Each GetMainCell result is stored as is, so
            // entries can be null, and GetCell then returns null for that column.
            this.m_Cells = new List<CellBase>(this._flexListView.Columns.Count);
            for (int col = 0; col < this._flexListView.Columns.Count; col++)
            {
                this.m_Cells.Add(flexListView.GetMainCell(row, col));
            }
        }

        /// <summary>
        /// Compares by reference, so a different view with equal content does not count.
        /// </summary>
        public bool BelongsTo(FlexListView flexListView)
        {
            return object.ReferenceEquals(this._flexListView, flexListView);
        }

        public CellBase GetCell(int column)
        {
            if (null == this.m_Cells)
            {
                return null;
            }
            if ((column < 0) || (column >= this.m_Cells.Count))
            {
                return null;
            }
            return m_Cells[column];
        }

        public string GetCellValue(int column)
        {
            CellBase cell = GetCell(column);
            if (null == cell)
            {
                return "";
            }
            // Non-string content reads as empty: a cell holding the integer 5 gives "", not "5".
            return (cell.Content as string) ?? "";
        }
        /// <summary>
        /// Does nothing for a column without a cell; otherwise it replaces that cell's content.
        /// </summary>
        public void SetCellValue(int column, string value)
        {
            CellBase cell = GetCell(column);
            if (null == cell)
            {
                return;
            }
            cell.Content = value;
        }
        /// <summary>
        /// The cache entries read and write the cells' text under these names.
        /// </summary>
        public string GetCellText(int column)
        {
            return GetCellValue(column);
        }
        public void SetCellText(int column, string value)
        {
            SetCellValue(column, value);
        }
        public string[] GetCellValues()
        {
            if (null == this.m_Cells)
            {
                return new string[0];
            }
            string[] result = new string[this.m_Cells.Count];
            for (int i= 0; i < this.m_Cells.Count; i++)
            {
                result[i] = this.GetCellValue(i);
            }
            return result;
        }
        public string GetCellValuesAsString()
        {
            if (null == this.m_Cells)
            {
                return string.Empty;
            }
            // Values are joined with "#|#" and the tag IDs are appended directly, separated by
            // spaces. For example, values "A","B" with tags 7 and 9 give "A#|#B7 9".
            string result = string.Join("#|#", this.GetCellValues());
			if (this.GetCellTags() != null && this.GetCellTags().Count > 0)
			{
				result += string.Join(" ", Array.ConvertAll(this.GetCellTags().ToArray(), item => item.ToString()));
			}
            return result;
        }

        /// <summary>
        /// Collects the IDs of FlexListResultCell cells without duplicates, in first-seen order;
        /// other cell types contribute nothing.
        /// </summary>
        public List<long> GetCellTags()
        {
            if (null == this.m_Cells)
            {
                return new List<long>(0);
            }
            List<long> result = new List<long>();
            foreach (CellBase cell in m_Cells)
            {
                FlexListResultCell flr_cell = cell as FlexListResultCell;
                if (flr_cell != null)
                {
                    if ((flr_cell.FlexListObjectIDs != null) && (flr_cell.FlexListObjectIDs.Length > 0))
                    {
                        foreach (long value in flr_cell.FlexListObjectIDs)
                        {
                            if (!result.Contains(value))
                            {
                                result.Add(value);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gives each result cell that had IDs an empty array; cells whose array is null keep it.
        /// </summary>
        public void ClearCellTags()
        {
            if (null == this.m_Cells)
            {
                return;
            }
            foreach (CellBase cell in m_Cells)
            {
                FlexListResultCell flr_cell = cell as FlexListResultCell;
                if (flr_cell != null)
                {
                    if ((flr_cell.FlexListObjectIDs != null) && (flr_cell.FlexListObjectIDs.Length > 0))
                    {
                        flr_cell.FlexListObjectIDs = new long[0];
                    }

                }
            }
        }
		/// <summary>
		/// Formats each content as null, '' or quoted text, then the tag IDs in braces, e.g.
		/// "Content: 'A',null,''{4}". Any exception while formatting yields an empty string.
		/// </summary>
		public override string ToString()
		{
            try
            {
                if(null == m_Cells)
                {
                    return "Content: null";
                }
                if (0 == m_Cells.Count)
                {
                    return "Content: empty";
                }

                string content = "";
                for (int c = 0; c < m_Cells.Count; c++)
                {
                    if (content.Length > 0)
                    {
                        content += ",";
                    }
                    if (null == m_Cells[c].Content)
                    {
                        content += "null";
                    }
                    else if (m_Cells[c].Content as string == string.Empty)
                    {
                        content += "''";
                    }
                    else
                    {
                        content += "'" + m_Cells[c].Content.ToString() + "'";
                    }
                }

                //Die Obids als Zusatzinformation bestücken
                content += "{";
                if (this.GetCellTags() != null && this.GetCellTags().Count > 0)
                {
                    content += string.Join(" ", Array.ConvertAll(this.GetCellTags().ToArray(), item => item.ToString()));
                }
                content += "}";

                return "Content: " + content;
            }
            catch (Exception)
            {
            }
            return "";
        }
	}
}
