using System;

namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>
    /// Defines a command for changing the height of a row.
    /// </summary>
    public class RowResizeCommand : FormulaCommandBase, ICommand
    {
        private Table2D _m_Table;
        private int m_Row;
        private double m_PreviousHeight;
        private double m_NewHeight;

        /// <summary>
        /// Creates a new instance of the RowResizeCommand class. Null is returned
        /// if there is a problem.
        /// </summary>
        public static RowResizeCommand Create(Table2D table, int row, double height)
        {
            try
            {
                if (table == null)
                {
                    return null;
                }

                // Zero is accepted, so a row can be collapsed to height 0.
                if (height < 0)
                {
                    return null;
                }

                if (!table.Rows.IsValidIndex(row))
                {
                    return null;
                }

                // A change smaller than 0.01 counts as no change and gives null, so a no-op never
                // lands on the undo stack.
                if (Math.Abs(table.Rows[row].Height - height) < 0.01)
                {
                    return null;
                }

                return new RowResizeCommand(table, row, height);
            }
            catch (Exception)
            { }

            return null;
        }

        /// <summary>
        /// Initializes a new instance of the RowResizeCommand class.
        /// Do not use this ctor, use Create so that exceptions can be handled.
        /// </summary>
        private RowResizeCommand(Table2D table, int row, double height)
        {
            _m_Table = table;

            m_Row = row;
            // The old height is read when the command is built, not at Execute. Undo restores the
            // height seen at creation even if the row was resized in between.
            m_PreviousHeight = table.Rows[row].Height;
            m_NewHeight = height;
        }

        #region ICommand Members

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <returns>True if sucessful; otherwise false.</returns>
        public bool Execute()
        {
            try
            {
                // The row is found by index, so inserting or deleting rows after creation moves
                // the target to a different row.
                _m_Table.Rows[m_Row].Height = m_NewHeight;

                return true;
            }
            catch (Exception)
            { }

            return false;
        }

        /// <summary>
        /// Undoes the command.
        /// </summary>
        public void Undo()
        {
            try
            {
                _m_Table.Rows[m_Row].Height = m_PreviousHeight;
            }
            catch (Exception)
            { }
        }

        #endregion
    }


    /// <summary>
    /// Defines a command for changing the width of a column.
    /// </summary>
    public class ColumnResizeCommand : FormulaCommandBase, ICommand
    {
        private Table2D _m_Table;
        private int m_Column;
        private double m_PreviousWidth;
        private double m_NewWidth;

        /// <summary>
        /// Creates a new instance of the ColumnResizeCommand class. Null is returned
        /// if there is a problem.
        /// </summary>
        public static ColumnResizeCommand Create(Table2D table, int column, double width)
        {
            try
            {
                if (table == null)
                {
                    return null;
                }

                // Zero is accepted, so a column can be collapsed to width 0.
                if (width < 0)
                {
                    return null;
                }

                if (!table.Columns.IsValidIndex(column))
                {
                    return null;
                }

                // A change smaller than 0.01 counts as no change, for example 10.004 against 10.0,
                // and gives null.
                if (Math.Abs(table.Columns[column].Width - width) < 0.01)
                {
                    return null;
                }

                return new ColumnResizeCommand(table, column, width);
            }
            catch (Exception)
            { }

            return null;
        }

        /// <summary>
        /// Initializes a new instance of the ColumnResizeCommand class.
        /// Do not use this ctor, use Create so that exceptions can be handled.
        /// </summary>
        private ColumnResizeCommand(Table2D table, int column, double width)
        {
            _m_Table = table;

            m_Column = column;
            // The old width is read at construction, so Undo restores the width as it was when the
            // command was created.
            m_PreviousWidth = table.Columns[column].Width;
            m_NewWidth = width;
        }

        #region ICommand Members

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <returns>True if sucessful; otherwise false.</returns>
        public bool Execute()
        {
            try
            {
                _m_Table.Columns[m_Column].Width = m_NewWidth;

                return true;
            }
            catch (Exception)
            { }

            return false;
        }

        /// <summary>
        /// Undoes the command.
        /// </summary>
        public void Undo()
        {
            try
            {
                _m_Table.Columns[m_Column].Width = m_PreviousWidth;
            }
            catch (Exception)
            { }
        }

        #endregion
    }
}
