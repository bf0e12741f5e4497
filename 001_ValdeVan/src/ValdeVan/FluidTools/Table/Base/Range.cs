/*
 * Range is an immutable rectangle of table cells, given by inclusive start and end row and column
 * indexes. The constructors reorder the corners so that start never exceeds end on either axis.
 * Equality, hashing and the Contains checks all rely on that ordering. The Positions properties
 * lazily enumerate the whole area or one of its four edges as new Position values.
 */
using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.Table.Base
{
	/// <summary>
	/// default(Range) has all four bounds at zero, so it counts as one cell at 0/0 with RowCount
	/// and ColumnCount both 1.
	/// </summary>
	public struct Range : IEquatable<Range>
	{
		private readonly int m_StartRow;
		private readonly int m_StartColumn;
		private readonly int m_EndRow;
		private readonly int m_EndColumn;

		public int StartRow => m_StartRow;
		public int StartColumn => m_StartColumn;
		public int EndRow => m_EndRow;
		public int EndColumn => m_EndColumn;

		public Position Start => new Position(m_StartRow, m_StartColumn);
		public Position End => new Position(m_EndRow, m_EndColumn);

		/// <summary>
		/// Bounds are inclusive, hence the +1: rows 2 to 5 give 4.
		/// </summary>
		public int RowCount => m_EndRow - m_StartRow + 1;
		public int ColumnCount => m_EndColumn - m_StartColumn + 1;

		public Range(int startRow, int startColumn, int endRow, int endColumn)
		{
			int tmpStartRow;
			int tmpEndRow;

			// Each axis is sorted on its own: (5, 3, 2, 7) becomes rows 2 to 5 and columns 3 to 7.
			if (startRow <= endRow)
			{
				tmpStartRow = startRow;
				tmpEndRow = endRow;
			}
			else
			{
				tmpStartRow = endRow;
				tmpEndRow = startRow;
			}

			int tmpStartColumn;
			int tmpEndColumn;

			if (startColumn <= endColumn)
			{
				tmpStartColumn = startColumn;
				tmpEndColumn = endColumn;
			}
			else
			{
				tmpStartColumn = endColumn;
				tmpEndColumn = startColumn;
			}

			m_StartRow = tmpStartRow;
			m_StartColumn = tmpStartColumn;
			m_EndRow = tmpEndRow;
			m_EndColumn = tmpEndColumn;
		}

		public Range(Position Start, Position End)
			: this(Start.Row, Start.Column, End.Row, End.Column) { }

		/// <summary>
		/// Ranges built from swapped corners have been normalised alike, so they compare equal
		/// here.
		/// </summary>
		public bool Equals(Range other)
		{
			return m_StartRow == other.StartRow
			       && m_StartColumn == other.StartColumn
			       && m_EndRow == other.EndRow
			       && m_EndColumn == other.EndColumn;
		}

		public override bool Equals(object obj)
		{
			return obj is Range && Equals((Range)obj);
		}

		public override int GetHashCode()
		{
			// Field-wise 17/23 hash combination, consistent with Equals because both use the same
			// four normalised bounds.
			return (((unchecked(17 * 23) + StartRow.GetHashCode()) * 23
			                               + StartColumn.GetHashCode()) * 23
			                               + EndRow.GetHashCode()) * 23
			                               + EndColumn.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format("Range {0}/{1} - {2}/{3}", m_StartRow, m_StartColumn, m_EndRow, m_EndColumn);
		}

		/// <summary>
		/// Inclusive on all four sides, so the end row and end column lie inside the range.
		/// </summary>
		public bool Contains(Position position)
		{
			return position.Row >= m_StartRow
			       && position.Row <= m_EndRow
			       && position.Column >= m_StartColumn
			       && position.Column <= m_EndColumn;
		}

		public bool ContainsRow(int row)
		{
			return row >= m_StartRow && row <= m_EndRow;
		}

		public bool ContainsColumn(int column)
		{
			return column >= m_StartColumn && column <= m_EndColumn;
		}

		public static bool operator !=(Range left, Range right)
		{
			return !left.Equals(right);
		}

		public static bool operator ==(Range left, Range right)
		{
			return left.Equals(right);
		}

		/// <summary>
		/// Row-major order: every column of the start row, then the next row, and so on.
		/// </summary>
		public IEnumerable<Position> Positions
		{
			get
			{
				for (int row = m_StartRow; row <= m_EndRow; ++row)
					for (int column = m_StartColumn; column <= m_EndColumn; ++column)
						yield return new Position(row, column);

				yield break;
			}
		}

		/// <summary>
		/// For a single-row range this yields the same cells as LastRowPositions.
		/// </summary>
		public IEnumerable<Position> FirstRowPositions
		{
			get
			{
				for (int column = m_StartColumn; column <= m_EndColumn; ++column)
					yield return new Position(m_StartRow, column);

				yield break;
			}
		}

		public IEnumerable<Position> LastRowPositions
		{
			get
			{
				for (int column = m_StartColumn; column <= m_EndColumn; ++column)
					yield return new Position(m_EndRow, column);

				yield break;
			}
		}

		/// <summary>
		/// For a single-column range this yields the same cells as LastColumnPositions.
		/// </summary>
		public IEnumerable<Position> FirstColumnPositions
		{
			get
			{
				for (int row = m_StartRow; row <= m_EndRow; ++row)
					yield return new Position(row, m_StartColumn);

				yield break;
			}
		}

		public IEnumerable<Position> LastColumnPositions
		{
			get
			{
				for (int row = m_StartRow; row <= m_EndRow; ++row)
					yield return new Position(row, m_EndColumn);

				yield break;
			}
		}
	}
}
