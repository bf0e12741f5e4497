/*
 * Treats a two-dimensional table as a list layout: rows carrying the "head" cell style are header
 * rows, and the first row without it is the position row, whose cells hold per-column templates
 * such as "column[1]". Inserting, removing, exchanging and combining columns keep the "column[n]"
 * references in non-header cells and the indices held by the sort criteria in step with the new
 * column order. Sorting is created lazily, copied along with the view, and stored as an XML
 * section of type "sorting". Most public members catch every exception and fall back to false, 0,
 * -1, null or an empty collection. Row heights drive both dragging of row dividers and limiting of
 * the export range.
 */
namespace ValdeVan.FluidTools.FlexList.Base
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Xml;

	using ValdeVan.Common.Extensions;

	using ValdeVan.FluidTools.Table.Base;

	/// <summary>
	/// Represents a FlexList. Derived from Table2D (i.e. a Table with 2 dimensions).
	/// 
	/// The "position row" is not represented by a row. It is the first row which does not have the header Cell Style.
	/// It is used to describe how information items are generated for items.
	/// </summary>
	public class FlexListView : Table2D
	{
		/// <summary>
		/// Used to control sorting.
		/// </summary>
		private FlexListSorting _sorting;

		#region "Style strings"

		// It is contained in the table stylesheet, i.e. the table XML file.
		public string HeaderStyleName
		{
			// Every header test in this class and the style built by the constructors use this
			// name, so they agree only while it returns the same string.
			get
			{
				return "head";
			}
		}

		#endregion

		#region "Additional properties"

		/// <summary>
		/// Used to control sorting and columns.
		/// </summary>
		public FlexListSorting Sorting
		{
			get
			{
				// Creates an empty FlexListSorting on first read, so the getter never returns
				// null; members that read _sorting directly still see null until that first read.
				return
					this._sorting ??
					(this._sorting = new FlexListSorting());
			}
			set
			{
				this._sorting = value;
			}
		}

		#endregion

		/// <summary>
		/// Default layout is 2 rows by 1 column: row 0 gets the header style from the other
		/// constructor, so row 1 becomes the position row holding "row-id", while the header cell
		/// above it shows the 1-based reference "column[1]".
		/// </summary>
		public FlexListView()
			: this(2, 1)
		{
			this.GetMainCell(0, 0).Content = "column[1]";
			this.GetMainCell(1, 0).Content = "row-id";
			(this.Columns[0] as FlexListColumnProperties).Heading = "~ColumnHeaderItemPos";
		}

		/// <summary>
		/// Only row 0 gets the header style; with rows of 0 or less no header exists and
		/// GetPositionRowIndex returns -1.
		/// </summary>
		public FlexListView(int rows, int columns)
			: base(rows, columns, new FlexListColumnProperties(), null)
		{
			if (rows > 0)
			{
				this.Rows[0].CellStyle =
					new CellStyle(this.HeaderStyleName)
					{
						FillColor = Color.LightGray
					};
			}
		}

		/// <summary>
		/// The copy gets the result of Sorting.CreateCopy rather than the source's sorting
		/// instance.
		/// </summary>
		protected FlexListView(FlexListView flexListView)
			: base(flexListView)
		{
			if (flexListView.Sorting != null)
			{
				this.Sorting = flexListView.Sorting.CreateCopy();
			}
		}

		/// <summary>
		/// Copies this instance.
		/// Will be used by <see cref="ValdeVan.FluidTools.FlexList.Base.FlexListFormat.CreateCopy"/> if the format is assigned to a block.
		/// </summary>
		/// <returns>New instance (table)</returns>
		public FlexListView CreateCopy()
		{
			return new FlexListView(this);
		}

		/// <summary>
		/// Does not use the current instance; any exception thrown while constructing yields null
		/// instead.
		/// </summary>
		public FlexListView Create(
			int rows,
			int columns)
		{
			try
			{
				return new FlexListView(rows, columns);
			}
			catch (Exception)
			{ }
			return null;
		}

		/// <summary>
		/// True only when Rows exists, Rows._f6312_ accepts the index and that row has the header
		/// style; any exception gives false.
		/// </summary>
		public bool IsHeaderRow(int rowIndex)
		{
			try
			{
				if (this.Rows != null && this.Rows._f6312_(rowIndex) && this.Rows[rowIndex].HasCellStyle(this.HeaderStyleName))
				{
					return true;
				}
			}
			catch (Exception)
			{ }
			return false;
		}

		/// <summary>
		/// Creates a new instance of a header row cell style.
		/// </summary>
		/// <summary>
		/// The style of a new header row.
		/// </summary>
		public CellStyle CreateDefaultHeaderStyle()
		{
			return CreateHeaderRowCellStyle();
		}

		public CellStyle CreateHeaderRowCellStyle()
		{
			// Builds a new instance on each call, with the same name and fill colour the
			// constructor gives row 0, so callers can change it without touching another table's
			// style.
			return new CellStyle(this.HeaderStyleName)
			{
				FillColor = Color.LightGray
			};
		}

		/// <summary>
		/// Scans from the top and returns the first non-header row; for rows [head, head, plain,
		/// plain] the result is 2. It returns -1 for an empty table or one made only of header
		/// rows.
		/// </summary>
		public int GetPositionRowIndex()
		{
			try
			{
				for (int a = 0; a < this.Rows.Count; ++a)
				{
					if (!this.Rows[a].HasCellStyle(this.HeaderStyleName))
					{
						return a;
					}
				}
			}
			catch (Exception)
			{ }
			return -1;
		}

		/// <summary>
		/// Returns 0 when there is no position row; MoveRowDivider divides by this value.
		/// </summary>
		public double GetPositionRowHeight()
		{
			try
			{
				int index = this.GetPositionRowIndex();
				if (index >= 0)
				{
					return this.Rows[index].Height;
				}
			}
			catch (Exception)
			{ }
			return 0;
		}

		/// <summary>
		/// The array has one slot per column; slots stay null where IsValidMainCell rejects the
		/// position, and non-string content makes the cast throw, which yields an empty array.
		/// </summary>
		public string[] GetPositionRowTemplate()
		{
			try
			{
				int positionRowIndex = this.GetPositionRowIndex();
				if (positionRowIndex >= 0)
				{
					string[] template = new string[this.Columns.Count];
					for (int a = 0; a < this.Columns.Count; ++a)
					{
						if (this.IsValidMainCell(positionRowIndex, a))
						{
							template[a] = (string)this.GetMainCell(positionRowIndex, a).Content;
						}
					}
					return template;
				}
			}
			catch (Exception)
			{ }
			return new string[0];
		}

		/// <summary>
		/// Cells are copied, so result cells can be changed without altering the template; non-text
		/// cells leave null slots, and each column's _f5f16_ is carried into its result cell's
		/// style.
		/// </summary>
		public FlexListResultCell[] GetPositionRowCells()
		{
			try
			{
				int positionRowIndex = this.GetPositionRowIndex();
				if (positionRowIndex >= 0)
				{
					FlexListResultCell[] resultCells = new FlexListResultCell[this.Columns.Count];
					for (int a = 0; a < this.Columns.Count; ++a)
					{
						if (this.IsValidMainCell(positionRowIndex, a))
						{
							TextCell cell = this.GetMainCell(positionRowIndex, a).CreateCopy() as TextCell;
							if (cell != null)
							{
								resultCells[a] = new FlexListResultCell(cell);
								FlexListColumnProperties columnProperties = this.Columns[a] as FlexListColumnProperties;
								if (columnProperties != null)
								{
									resultCells[a].CellStyle._f5f16_ = columnProperties._f5f16_;
								}
							}
						}
					}
					return resultCells;
				}
			}
			catch (Exception)
			{ }
			return new FlexListResultCell[0];
		}

		/// <summary>
		/// Get the headings for all columns
		/// </summary>
		public List<string> GetAllColumnHeadings()
		{
			try
			{
				List<string> allHeadings = new List<string>();
				for (int i = 0; i < this.Columns.Count; ++i)
				{
					string heading = "";
					FlexListColumnProperties columnProperties = this.Columns[i] as FlexListColumnProperties;
					if (columnProperties != null)
					{
						heading = columnProperties.Heading;
					}

					if (string.IsNullOrEmpty(heading))
					{
						// Empty headings fall back to a letter name, e.g. column index 2 gives
						// "~LabelColumn C".
						heading = "~LabelColumn " + this.GetColumnName(i);
					}

					allHeadings.Add(heading);
				}
				return allHeadings;
			}
			catch (Exception)
			{ }
			return new List<string>(0);
		}

		/// <summary>
		/// Get the group functions for all columns.
		/// </summary>
		public string[] GetGroupFunctions()
		{
			try
			{
				// Slots stay null for columns whose properties are not FlexListColumnProperties.
				string[] groupFunctions = new string[this.Columns.Count];
				for (int i = 0; i < this.Columns.Count; ++i)
				{
					FlexListColumnProperties columnProperties = this.Columns[i] as FlexListColumnProperties;
					if (columnProperties != null)
					{
						groupFunctions[i] = columnProperties.GroupFunction;
					}
				}
				return groupFunctions;
			}
			catch (Exception)
			{ }
			return new string[0];
		}

		/// <summary>
		/// Returns the number of header rows of the FlexList.
		/// 
		/// Note: Header rows are always on top. The header rows are repeated on every page.
		/// </summary>
		public int GetNumberOfHeaderRows()
		{
			try
			{
				// Counts every header-styled row wherever it sits, not just a leading block.
				int numberOfHeaderRows = 0;
				for (int i = 0; i < this.Rows.Count; ++i)
				{
					if (this.Rows[i].HasCellStyle(this.HeaderStyleName))
					{
						++numberOfHeaderRows;
					}
				}
				return numberOfHeaderRows;
			}
			catch (Exception)
			{ }
			return 0;
		}

		/// <summary>
		/// Returns the accumulated height of all header rows of the FlexList table.
		/// 
		/// Note: Only the header Cell Style is considered.
		/// </summary>
		public double GetHeightOfHeaderRows()
		{
			try
			{
				double heightOfHeaderRows = 0;
				for (int i = 0; i < this.Rows.Count; ++i)
				{
					if (this.Rows[i].HasCellStyle(this.HeaderStyleName))
					{
						heightOfHeaderRows += this.Rows[i].Height;
					}
				}
				return heightOfHeaderRows;
			}
			catch (Exception)
			{ }
			return 0;
		}

		public override void AfterColumnRemoval(int columnIndexOfColumnThatWasRemoved)
		{
			// References are 1-based while the index is 0-based, so removing index 1 turns
			// "column[3]" into "column[2]"; sort criteria are then adjusted by the same shift.
			this.ShiftColumnReferences(columnIndexOfColumnThatWasRemoved, -1);
			this.ShiftSortCriteria(columnIndexOfColumnThatWasRemoved, -1);
		}

		public override void AfterColumnInsertion(int columnIndexOfNewColumn)
		{
			try
			{
				// Inserting at index 1 turns "column[2]" into "column[3]", following the old
				// column that moved right; then the row just above the position row gets the new
				// column's 1-based label, which is skipped when the position row is row 0.
				this.ShiftColumnReferences(columnIndexOfNewColumn, 1);
				this.ShiftSortCriteria(columnIndexOfNewColumn, 1);
				int positionRowIndex = this.GetPositionRowIndex();
				Position position = new Position(positionRowIndex - 1, columnIndexOfNewColumn);
				if (this.IsValidPosition(position))
				{
					this.GetMainCell(position).Content = string.Format("column[{0}]", columnIndexOfNewColumn + 1);
				}
			}
			catch (Exception)
			{ }
		}

		public void AddNewPropertyColumn(
			string heading,
			string content)
		{
			this.AddNewPropertyColumn(heading, content, null);
		}

		public void AddNewPropertyColumn(
			string heading,
			string content,
			string groupFunction)
		{
			try
			{
				// Initializes the last column, at Count - 1, once Columns._f62e0_() has run.
				this.Columns._f62e0_();
				this.InitializePropertyColumn(this.Columns.Count - 1, heading, content, groupFunction);
			}
			catch (Exception)
			{ }
		}

		public void InsertNewPropertyColumn(
			int columnIndex,
			string heading,
			string content)
		{
			this.InsertNewPropertyColumn(columnIndex, heading, content, null);
		}

		public void InsertNewPropertyColumn(
			int columnIndex,
			string heading,
			string content,
			string groupFunction)
		{
			try
			{
				// Out-of-range indices are clamped to 0..Count, so a too-large index appends at
				// the end.
				if (columnIndex < 0)
				{
					columnIndex = 0;
				}
				else if (columnIndex > this.Columns.Count)
				{
					columnIndex = this.Columns.Count;
				}
				this.Columns.Insert(columnIndex, null);
				this.InitializePropertyColumn(columnIndex, heading, content, groupFunction);
			}
			catch (Exception)
			{ }
		}

		private void InitializePropertyColumn(
			int columnIndex,
			string heading,
			string content,
			string groupFunction)
		{
			// Returns silently when Columns._f62de_ rejects the index; the cast throws if the
			// column is not FlexListColumnProperties, which the callers' catch absorbs.
			if (!this.Columns._f62de_(columnIndex))
			{
				return;
			}
			FlexListColumnProperties column = (FlexListColumnProperties)this.Columns[columnIndex];
			column.Heading = heading;
			column.GroupFunction = groupFunction;
			this.SetColumnContent(columnIndex, content);
		}

		private void ShiftColumnReferences(int columnIndex, int shift)
		{
			try
			{
				// Only non-header cells are rewritten; cells with null, empty or non-string
				// content are left alone.
				foreach (CellBase cell in this.GetNonHeaderCells())
				{
					string content = cell.Content as string;
					if (!String.IsNullOrEmpty(content))
					{
						cell.Content = ReplaceColumnReference(content, columnIndex, shift);
					}
				}
			}
			catch (Exception)
			{ }
		}

		private void ShiftSortCriteria(int columnIndex, int shift)
		{
			try
			{
				// Reads the field rather than the property, so no sorting object is created just
				// to shift indices.
				if (this._sorting != null)
				{
					foreach (FlexListSortCriteriaList criteriaList in this._sorting.Levels.Values)
					{
						int i = 0;
						// On removal, criteria pointing at the removed column are dropped unless
						// only one criterion is left in the list.
						do
						{
							if (criteriaList[i].ColumnIndex == columnIndex && shift == -1 && criteriaList.Count > 1)
							{
								criteriaList.RemoveAt(i);
							}
							else
							{
								++i;
							}
						} while (i < criteriaList.Count);
						// Criteria above the index move by shift, and on insertion one equal to
						// the index moves right too: inserting at 2 turns [1, 2, 4] into [1, 3,
						// 5]; removing 1 turns [1, 3] into [2].
						foreach (FlexListSortInfo criterion in criteriaList)
						{
							if (criterion.ColumnIndex > columnIndex)
							{
								criterion.ColumnIndex += shift;
							}
							if (criterion.ColumnIndex == columnIndex && shift == 1)
							{
								++criterion.ColumnIndex;
							}
						}
					}
				}
			}
			catch (Exception)
			{ }
		}

		public IEnumerable<CellBase> GetNonHeaderCells()
		{
			// Cells are yielded lazily while the list remembers those already returned, so a cell
			// that GetMainCell returns for several positions is yielded once; callers may change
			// cell content during iteration.
			List<CellBase> cells = new List<CellBase>();
			for (int i = 0; i < this.Rows.Count; ++i)
			{
				if (!this.Rows[i].HasCellStyle(this.HeaderStyleName))
				{
					for (int j = 0; j < this.Columns.Count; ++j)
					{
						CellBase cell = this.GetMainCell(i, j);
						if (!cells.Contains(cell))
						{
							cells.Add(cell);
							yield return cell;
						}
					}
				}
			}
		}

		/// <summary>
		/// Shifts all references that are above the threshold value by "shift".
		/// 
		/// E.g., "column[2]" becomes "column[12]" if threshold is 1 and shift is 10.
		/// </summary>
		public static string ReplaceColumnReference(
			string text,
			int threshold,
			int shift)
		{
			// Null or empty text is returned as is; an exception during scanning returns null.
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}
			string content = text;
			try
			{
				int idx = 0;
				while (idx != -1 && idx < content.Length)
				{
					// Each pass finds the next "column[" and the first "]" after it; the text
					// between must parse as an int for the reference to be considered.
					idx = content.IndexOf("column[", idx);
					if (idx != -1)
					{
						int end = content.IndexOf("]", idx);
						int number;
						string prefix, substr;
						if (end != -1 && int.TryParse((substr = content.Substring((idx + "column".Length + 1), (end - idx) - "column".Length - 1)), out number))
						{
							// Only numbers above the threshold change: "column[2]+column[5]" with
							// threshold 3 and shift -1 becomes "column[2]+column[4]".
							if (number > threshold)
							{
								int newNumber = number + shift;
								string reference = "column[" + newNumber.ToString() + "]";
								content =
									(prefix = content.Substring(0, idx)) +
									reference +
									content.Substring(end + 1);
								// Moves end to the closing bracket of the rewritten reference, so
								// scanning resumes after it even when the new number has a
								// different digit count.
								end = idx + reference.Length - 1;
							}
						}
						// With no closing bracket the scan stops; otherwise it continues after the
						// bracket.
						idx = end == -1 ? -1 : end + 1;
					}
				}
				return content;
			}
			catch (Exception)
			{ }
			return null;
		}

		/// <summary>
		/// Swaps the column property objects, the position-row contents and the sort criteria
		/// indices; "column[n]" references in other cells are not rewritten.
		/// </summary>
		public void ExchangeColumns(int firstColumnIndex, int secondColumnIndex)
		{
			try
			{
				if (!this.Columns._f62de_(firstColumnIndex))
				{
					return;
				}
				if (!this.Columns._f62de_(secondColumnIndex))
				{
					return;
				}
				IColumnProperties columnProperties = this.Columns[secondColumnIndex];
				this.Columns[secondColumnIndex] = this.Columns[firstColumnIndex];
				this.Columns[firstColumnIndex] = columnProperties;
				int positionRowIndex = this.GetPositionRowIndex();
				object cachedContent = this.GetMainCell(positionRowIndex, secondColumnIndex).Content;
				this.GetMainCell(positionRowIndex, secondColumnIndex).Content = this.GetMainCell(positionRowIndex, firstColumnIndex).Content;
				this.GetMainCell(positionRowIndex, firstColumnIndex).Content = cachedContent;
				if (this._sorting != null)
				{
					foreach (FlexListSortCriteriaList criteriaList in this._sorting.Levels.Values)
					{
						foreach (FlexListSortInfo criterion in criteriaList)
						{
							if (criterion.ColumnIndex == firstColumnIndex)
							{
								criterion.ColumnIndex = secondColumnIndex;
							}
							else if (criterion.ColumnIndex == secondColumnIndex)
							{
								criterion.ColumnIndex = firstColumnIndex;
							}
						}
					}
				}
			}
			catch (Exception)
			{ }
		}

		public enum CombinationMethod
		{
			/// <summary>
			/// Produces "combine(a;b)" from the column templates.
			/// </summary>
			CombineFunction,
			/// <summary>
			/// Joins the templates with the separator wrapped in double quotes between them.
			/// </summary>
			ConcatenationWithSeparator
		}

		/// <summary>
		/// The first column is replaced by the new function - the other columns are deleted.
		/// 
		/// Note: Only the non-empty contents of the columns to combine are used.
		/// </summary>
		/// <param name="columnsToCombine"></param>
		/// <param name="newColumnHeading"></param>
		/// <param name="combinationMethod"></param>
		/// <param name="separatorForConcatenation"></param>
		public void CombineColumns(
			List<int> columnsToCombine,
			string newColumnHeading,
			CombinationMethod combinationMethod,
			string separatorForConcatenation)
		{
			try
			{
				// Needs at least two columns in the table and at least two indices to combine.
				if (this.Columns == null || this.Columns.Count < 2)
				{
					return;
				}
				if (columnsToCombine == null || columnsToCombine.Count < 2)
				{
					return;
				}

				// Sorts the caller's list in place; the lowest index receives the combined
				// content.
				columnsToCombine.Sort();

				if (!string.IsNullOrEmpty(newColumnHeading))
				{
					((FlexListColumnProperties)this.Columns[columnsToCombine[0]]).Heading = newColumnHeading;
				}

				List<string> columnDefinitions = new List<string>();
				string[] template = this.GetPositionRowTemplate();
				for (int i = 0; i < columnsToCombine.Count; ++i)
				{
					int index = columnsToCombine[i];
					// Indices outside the template and columns with empty templates are skipped.
					if (index >= 0 && index < template.Length && !string.IsNullOrEmpty(template[index]))
					{
						columnDefinitions.Add(template[index]);
					}
				}

				string content;
				if (combinationMethod == CombinationMethod.CombineFunction)
				{
					// Templates "column[1]" and "row-id" give "combine(column[1];row-id)".
					content = string.Format("combine({0})", string.Join(";", columnDefinitions.ToArray()));
				}
				else
				{
					content = "";
					for (int i = 0; i < columnDefinitions.Count; ++i)
					{
						content += columnDefinitions[i];
						if (i < columnDefinitions.Count - 1)
						{
							// With separator "-" the result is column[1]"-"row-id.
							content += "\"" + separatorForConcatenation + "\"";
						}
					}
				}

				this.SetColumnContent(columnsToCombine[0], content);
				// Removes from the highest index down, so each removal leaves the lower indices
				// still to be removed unchanged.
				for (int i = columnsToCombine.Count - 1; i > 0; --i)
				{
					this.Columns.RemoveAt(columnsToCombine[i]);
				}
			}
			catch (Exception)
			{ }
		}

		public string GetColumnHeading(int columnIndex)
		{
			try
			{
				// Returns null for a missing column list or an index Columns._f62de_ rejects.
				if (this.Columns == null)
				{
					return null;
				}
				if (!this.Columns._f62de_(columnIndex))
				{
					return null;
				}
				return ((FlexListColumnProperties)this.Columns[columnIndex]).Heading;
			}
			catch (Exception)
			{ }
			return null;
		}

		/// <summary>
		/// Returns the content of the cell of the position row at the given column.
		/// </summary>
		public string GetColumnContent(int columnIndex)
		{
			try
			{
				if (this.Columns != null)
				{
					if (this.Columns._f62de_(columnIndex))
					{
						// Reads from the position row; with no position row the position is
						// invalid and null is returned.
						int positionRowIndex = this.GetPositionRowIndex();
						Position position = new Position(positionRowIndex, columnIndex);
						if (this.IsValidPosition(position))
						{
							return this.GetMainCell(position).Content as string;
						}
					}
				}
			}
			catch (Exception)
			{ }
			return null;
		}

		public void SetColumnContent(int columnIndex, string content)
		{
			try
			{
				// With no position row, row -1 is an invalid position and nothing is written.
				int positionRowIndex = this.GetPositionRowIndex();
				Position position = new Position(positionRowIndex, columnIndex);
				if (this.IsValidPosition(position))
				{
					this.GetMainCell(position).Content = content;
				}
			}
			catch (Exception)
			{ }
		}

		public override bool ToCsv(CsvExportParams exportParams)
		{
			try
			{
				// The exporter starts at the position row when header names are not exported.
				return new FlexListViewExporter(this).ExportAsCsv(exportParams);
			}
			catch (Exception)
			{ }
			return false;
		}

		public override bool MoveRowDivider(
			Point point,
			int epsilon,
			int offset,
			bool maintainHeightOfHeader)
		{
			try
			{
				// When Rows._f5f3f_ finds no divider, points inside the header area are refused;
				// below it, the row is estimated by assuming each row has the position row's
				// height, e.g. header height 20, position height 15, Y 50 gives floor(30 / 15) =
				// 2.
				int rowIndex = this.Rows._f5f3f_(point, epsilon);
				if (rowIndex == -1)
				{
					double heightOfHeaderRows = this.GetHeightOfHeaderRows();
					if (point.Y <= heightOfHeaderRows)
					{
						return false;
					}
					double positionRowHeight = this.GetPositionRowHeight();
					rowIndex = (int)Math.Floor((point.Y - heightOfHeaderRows) / positionRowHeight);
				}
				double delta = offset;
				// A row past the last one applies a divided offset to the last row: with 3 rows,
				// index 4 gives factor 3, so offset 30 becomes delta 10 on row 2.
				if (rowIndex > this.Rows.Count - 1)
				{
					double factor = rowIndex - this.Rows.Count + 2;
					delta /= factor;
					rowIndex = this.Rows.Count - 1;
				}
				int index = rowIndex;
				IRowProperties row = this.Rows[index];
				double oldHeight = row.Height;
				// Heights must stay above 10.
				if (oldHeight + delta <= 10)
				{
					return false;
				}
				// Finds the next visible row after the one being resized.
				int winnerIndex = -1;
				for (int j = rowIndex + 1; j < this.Rows.Count; ++j)
				{
					if (this.Rows._f6312_(j) && this.Rows[j].Visible == true)
					{
						winnerIndex = j;
						break;
					}
				}
				// When the header height is kept and that next row lies within the header count,
				// it shrinks by the same delta so the header total stays unchanged; it must remain
				// at least 10, otherwise nothing changes.
				if (maintainHeightOfHeader && this.Rows._f6312_(winnerIndex) && winnerIndex < this.GetNumberOfHeaderRows())
				{
					int winnningIndex = winnerIndex;
					IRowProperties winningRow = this.Rows[winnningIndex];
					double winningHeight = winningRow.Height;
					if (winningHeight - delta >= 10)
					{
						row.Height = oldHeight + delta;
						winningRow.Height = winningHeight - delta;
					}
					else
					{
						return false;
					}
				}
				else
				{
					row.Height = oldHeight + delta;
				}
				return true;
			}
			catch (Exception)
			{ }
			return false;
		}

		public bool IsEqualTo(FlexListView other)
		{
			try
			{
				// Null is unequal and the same instance is equal; then sorting, _f5f1e_ and the
				// base table are compared in turn, and reading Sorting creates an empty one on
				// either side if missing.
				if (other == null)
				{
					return false;
				}
				if (other == this)
				{
					return true;
				}
				if (!this.Sorting.IsEqualTo(other.Sorting))
				{
					return false;
				}
				if (!this._f5f1e_.IsEqualTo(other._f5f1e_))
				{
					return false;
				}
				return base.IsEqualTo(other);
			}
			catch (Exception)
			{ }
			return false;
		}

		private static class XmlTags
		{
			public static string Section = "section";
			public static string Type = "type";
			public static string Sorting = "sorting";

			public static string Links = "links";
			public static string Link = "link";
			public static string Plug = "plug";
			public static string Cable = "cable";

			public static string Level = "level";
			public static string Positions = "positions";
		}

		protected override void AppendAdditionalSections(
			XmlDocument circDoc,
			XmlNode parentNode,
			bool excludeHiddenColumns)
		{
			try
			{
				if (circDoc == null || parentNode == null)
				{
					return;
				}
				if (this.Sorting == null)
				{
					return;
				}
				// The sorting is written as a "section" element with type "sorting", appended only
				// when Save reports success.
				XmlNode sortingSection = circDoc.CreateElement(XmlTags.Section);
				sortingSection.AddAttribute(XmlTags.Type, XmlTags.Sorting);
				if (this.Sorting.Save(sortingSection))
				{
					parentNode.AppendChild(sortingSection);
				}
			}
			catch (Exception)
			{ }
		}

		protected override bool LoadAdditionalSections(XmlNode parentNode)
		{
			try
			{
				// Selects section[@type='sorting'] below parentNode; a missing section or a failed
				// Load keeps the current sorting, and only an exception returns false.
				string sortingSectionPath = XmlTags.Section + "[@" + XmlTags.Type + "='" + XmlTags.Sorting + "']";
				XmlNode sortingSectionNode = parentNode.SelectSingleNode(sortingSectionPath);
				if (sortingSectionNode != null)
				{
					FlexListSorting sorting = new FlexListSorting();
					if (sorting.Load(sortingSectionNode))
					{
						this.Sorting = sorting;
					}
				}
				return true;
			}
			catch (Exception)
			{ }
			return false;
		}

		protected override void AppendAdditionalTableData(
			XmlNode tableNode,
			int startRow,
			int endRow)
		{
			try
			{
				// Link information is gathered from startRow onward, and the links node is
				// appended only when it has children.
				TerminalLinkHelper terminalLinkHelper = new TerminalLinkHelper(this);
				terminalLinkHelper.CollectTerminalLinkInformation(startRow);
				XmlNode terminalLinkSection = terminalLinkHelper.CreateLinksNode(tableNode.OwnerDocument, startRow, endRow);
				if (terminalLinkSection != null && terminalLinkSection.HasChildNodes)
				{
					tableNode.AppendChild(terminalLinkSection);
				}
			}
			catch (Exception)
			{ }
		}

		protected override void PerformStyleRelatedPostProcessing()
		{
			try
			{
				// When the loaded styles lack the header style, a copy is taken from a freshly
				// constructed default view.
				if (this.GetStyle(HeaderStyleName) == null)
				{
					FlexListView defaultView = new FlexListView();
					this.AddOrUpdateStyle(defaultView.GetStyle(defaultView.HeaderStyleName).CreateCopy());
				}
			}
			catch (Exception)
			{ }
		}

		/// <summary>
		/// Spreadsheet-style letters: 0 gives "A", 25 "Z", 26 "AA", 52 "BA"; negative indices or
		/// 702 and above index past the alphabet, and the caught exception leaves an empty name.
		/// </summary>
		private string GetColumnName(int index)
		{
			string columnName = "";
			try
			{
				const string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
				if (index >= alphabet.Length)
				{
					columnName += alphabet[index / alphabet.Length - 1];
				}
				columnName += alphabet[index % alphabet.Length];
			}
			catch (Exception)
			{ }
			return columnName;
		}

		/// <summary>
		/// Same as in the base class - however, if the top rows are not repeated and a row height
		/// is set, the range is limited to the rows that fit into the available height.
		/// </summary>
		protected override Range DetermineEffectiveExportRange(
			int topRowIndex,
			int maxRows,
			bool areTopRowsToRepeat)
		{
			// Applies only when top rows are not repeated, maxRows is positive and a positive
			// export row height is set; otherwise the base behaviour is used.
			if (!areTopRowsToRepeat && maxRows > 0 && this._f5f1e_.RowHeigthForExport > 0)
			{
				if (!this.Rows._f6312_(topRowIndex))
				{
					// An invalid top row yields an empty range starting at row -1.
					return new Range(-1, 0, -1, 0);
				}
				int startRow = topRowIndex;
				int endRow = this.Rows.Count - 1;
				if (maxRows > 0 && this.Rows._f6312_(startRow + maxRows - 1))
				{
					endRow = startRow + maxRows - 1;
				}
				// Example: maxRows 3 and export row height 20 allow 60; three rows of 30 measure
				// 90, so endRow drops once and 60 fits, giving two rows.
				double availableHeight = maxRows * this._f5f1e_.RowHeigthForExport;
				bool done = false;
				Range newRange, correctedRange;
				do
				{
					newRange = new Range(startRow, 0, endRow, this.Columns.Count > 0 ? this.Columns.Count - 1 : 0);
					// Height is measured on the range widened to whole merged cells, and that
					// widened range is what is returned.
					correctedRange = this.CorrectRangeSoThatItFullyContainsMergedCells(newRange);
					if (endRow == startRow)
					{
						// Shrinking stops at one row even if that row is taller than the available
						// height.
						done = true; // one row is the minimum
					}
					else if (GetRangeHeight(correctedRange) > availableHeight)
					{
						--endRow;
					}
					else
					{
						done = true;
					}
				}
				while (!done);
				return correctedRange;
			}
			return base.DetermineEffectiveExportRange(topRowIndex, maxRows, areTopRowsToRepeat);
		}

		private double GetRangeHeight(Range range)
		{
			double height = 0;
			// Sums the heights of rows StartRow through EndRow inclusive, skipping indices
			// Rows._f6312_ rejects.
			for (int rowIndex = range.StartRow; rowIndex <= range.EndRow; ++rowIndex)
			{
				if (this.Rows._f6312_(rowIndex))
				{
					height += this.Rows[rowIndex].Height;
				}
			}
			return height;
		}
	}
}
