/*
 * An immutable row/column pair used as a value key. Equality and hashing use both coordinates, and
 * ordering is row-major, so positions sort row by row and left to right within a row.
 */
using System;

namespace ValdeVan.FluidTools.Table.Base
{
    public struct Position : IEquatable<Position>, IComparable<Position>
    {
        public int Row
        {
            get { return this.m_Row; }
        }

        public int Column
        {
            get { return this.m_Column; }
        }

        public Position(int row, int column)
        {
            this.m_Row = row;
            this.m_Column = column;
        }

        public bool Equals(Position other)
        {
            return this.Row == other.Row && this.Column == other.Column;
        }

        public override bool Equals(object obj)
        {
            return obj is Position && this.Equals((Position)obj);
        }

        /// <summary>
        /// Unchecked arithmetic lets overflow wrap instead of throwing. The order matters: (0,1)
        /// hashes to 8994 while (1,0) hashes to 9016.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int result = 17;
                result = result * 23 + this.Row.GetHashCode();
                result = result * 23 + this.Column.GetHashCode();

                return result;
            }
        }

        public static bool operator !=(Position left, Position right)
        {
            return !left.Equals(right);
        }

        public static bool operator ==(Position left, Position right)
        {
            return left.Equals(right);
        }

        /// <summary>
        /// Negates both coordinates, for example (2,-3) becomes (-2,3), so p.Offset(-q) moves p
        /// back by q.
        /// </summary>
        public static Position operator -(Position right)
        {
            return new Position(-right.Row, -right.Column);
        }

        public override string ToString()
        {
            return $"Position {this.Row}/{this.Column}";
        }

        public Position Offset(Position offset)
        {
            return new Position(this.Row + offset.Row, this.Column + offset.Column);
        }

        public Position Offset(int rowOffset, int columnOffset)
        {
            return new Position(this.Row + rowOffset, this.Column + columnOffset);
        }

        /// <summary>
        /// Rows decide first and columns only break ties. For example, (1,5) compared with (2,0)
        /// gives -1, and (3,2) compared with (3,7) also gives -1.
        /// </summary>
        public int CompareTo(Position other)
        {
            if (this.m_Row == other.m_Row)
            {
                if (this.m_Column < other.m_Column)
                    return -1;

                if (this.m_Column == other.Column)
                    return 0;

                if (this.m_Column > other.Column)
                    return 1;
            }
            else
            {
                if (this.m_Row < other.m_Row)
                    return -1;

                return 1;
            }

            return 0;
        }

        #region [ private -> Members                     ]/*======================================*/

        private readonly int m_Row;
        private readonly int m_Column;

        #endregion
    }
}
