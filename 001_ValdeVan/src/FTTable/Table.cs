/*
 * Holds a grid of cells as a TableCell that can itself sit inside another table's grid, and loads,
 * edits, lays out, draws and saves that grid. Cells live in m_succs in row-major order, so
 * cellAt(row, column) reads index row * m_columns + column, and every insert, delete and move
 * keeps that order and keeps m_rows and m_columns in step with it. Loading runs loadTable,
 * readGroup, readTable and the read helpers, then applyColumnWidths, fixTable and expandContacts.
 * Edits change sizes or cells and then rerun fixTable on the root or parent table, which places
 * cells, re-merges spans and fits nested tables. Styles and the links read from a file are kept on
 * the root table that getRootTable finds, while contacts stay on the table that read them.
 * writeTable saves the same XML layout that readGroup reads, and exportAsCircuit writes the drawn
 * primitives as layered symbols plus text boxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Xml;

namespace FTTable
{
    /// <summary>
    /// A table is itself a TableCell, so a sub-table occupies one slot of its parent's m_succs and
    /// reaches its parent through ParentTable. Row-level data such as name, style and visibility
    /// sits on each row's column 0 cell, not on the table.
    /// </summary>
    public class Table : TableCell
    {
        /// <summary>
        /// Stays Default unless readTable sees type="full-contact-image", which sets _e228_.
        /// writeTable writes that value back, and expandContacts turns contacts into rows only for
        /// _e228_ tables with three columns.
        /// </summary>
        public enum TableType : int { Default, _e228_ }

        /// <summary>
        /// Starts as Default; readTable is what sets it.
        /// </summary>
        Table.TableType m_type;
        /// <summary>
        /// Column count used in every index computation. While loading it starts at 0 and
        /// readColumn adds one per column element, so the columns section sets the grid width
        /// before applyColumnWidths runs.
        /// </summary>
        private int m_columns;
        /// <summary>
        /// Row count. readRows adds one after each row element it reads, and insertRow and
        /// deleteRow change it around their list edits.
        /// </summary>
        private int m_rows;
        /// <summary>
        /// Presence and color of the lines between columns; null means RebuildPrimitives draws no
        /// inner vertical lines at all.
        /// </summary>
        TableCell.Border m_borderInnerVert;
        /// <summary>
        /// Presence and color of the lines between rows, read from the inside-horizontal element.
        /// </summary>
        TableCell.Border m_borderInnerHor;
        /// <summary>
        /// Copied from the table's line-space attribute without a NaN check and exposed as
        /// VerticalOffset.
        /// </summary>
        public double verticalOffset;
        /// <summary>
        /// Copied from the cell-space attribute in the same way and exposed as HorizontalOffset.
        /// </summary>
        public double horizontalOffset;

        /// <summary>
        /// Set from the id attribute; stays empty when the file has none.
        /// </summary>
        private String m_id = "";
        /// <summary>
        /// Read from exp-scale-x; stays 1.0 when that attribute is absent or parses to NaN.
        /// </summary>
        public double relativeWidth = 1.0;
        /// <summary>
        /// Read from exp-scale-y, with the same NaN rule as relativeWidth.
        /// </summary>
        public double relativeHeight = 1.0;

        /// <summary>
        /// Raw width strings, one per column element, filled by readColumn and consumed by
        /// applyColumnWidths. An "r" or "R" prefix marks a relative weight; anything else is read
        /// as an absolute width.
        /// </summary>
        List<String> m_colWidths = new List<string>();

        /// <summary>
        /// Maps style name to TableCell.Style. getStyle and setStyle always use the root table's
        /// map, so this map matters only on a root table or when reached through _f5a48_. It stays
        /// null until the first setStyle.
        /// </summary>
        private System.Collections.Hashtable m_styles;

        /// <summary>
        /// Height that readRow uses when the row has no height attribute, or has one that is not
        /// above 0.001.
        /// </summary>
        private double m_defaultRowHeight = 20.0;

        /// <summary>
        /// Created on the first addLink. readLink adds to the root table's list, so after loading,
        /// a sub-table's list stays null unless addLink is called on it directly.
        /// </summary>
        private List<LineDefinition> m_links;
        /// <summary>
        /// Starts at 4 and only grows. addLink raises it to the highest Level of a _f5fc8_ link, so
        /// links of levels 2 and 6 leave it at 6, while levels 1 and 3 leave it at 4.
        /// </summary>
        private int m_maxPlugLevel = 4;
        /// <summary>
        /// Counts every link added whose type is not _f5fc8_.
        /// </summary>
        private int m_cableCount = 0;

        /// <summary>
        /// Created on the first addContact. readContact fills it on the table being read, and
        /// expandContacts then turns the entries into rows.
        /// </summary>
        private List<PinConnection> m_contacts;
        /// <summary>
        /// Raised by one on each addContact.
        /// </summary>
        private int m_contactCount = 0;

        /// <summary>
        /// Starts a table for loadTable(Stream) with no cells and _f66f0_ set to 200.0. readTable
        /// may replace _f66f0_ from the width attribute, and applyColumnWidths then shares it among
        /// the columns.
        /// </summary>
        private Table()
        {
            _f66f0_ = 200.0;
        }
        /// <summary>
        /// Builds a full grid of equal TextBoxCells through create. width and height are the
        /// totals, so 4 rows and 2 columns at 250 by 200 give cells 125 wide and 50 high.
        /// </summary>
        public Table(int rows, int columns, double width, double height)
        {
            this.m_rows = rows;
            m_columns = columns;

            _f66f0_ = width;
            m_height = height;

            create();
        }

        /// <summary>
        /// Used by readSubTable. Sets only the slot in the parent grid and the height; m_rows and
        /// m_columns start at 0 and grow while readTable reads the nested table's columns and rows.
        /// </summary>
        public Table(int row, int column, double height)
        {
            Row = row;
            Column = column;
            m_height = height;
        }


        /// <summary>
        /// Same as the four-argument constructor with a total of 250 by 250.
        /// </summary>
        public Table(int rows, int columns)
            : this(rows, columns, 250.0, 250.0)
        {
        }


        /// <summary>
        /// Creates a sub-table in place of the parent's cell at (row, column). It takes that cell's
        /// Properties and position, and takes the parent's column width and row height as its own
        /// size; create then splits that size into subRows by subColumns cells. The caller must
        /// check that row and column lie inside the parent, as insertSubTable does.
        /// </summary>
        public Table(int rows, int columns, Table parentTable, int row, int column)
        {
            this.m_rows = rows;
            m_columns = columns;

            _f66f0_ = parentTable.getColumnWidth(column);
            m_height = parentTable.getRowHeight(row);

            TableCell cell = parentTable.cellAt(row, column);
            Properties = cell.Properties;
            X = cell.X;
            Y = cell.Y;
            // The index uses the parent's column count, because the slot is in the parent's
            // m_succs.
            int i = row * parentTable.Columns + column;
            // Same replace step as clearCell and setContactCell: _f6701_ at the slot's index, then
            // _f6700_ with this table at that same index.
            parentTable._f6701_(i);
            parentTable._f6700_(i, this);

            // create runs after the size is set, because it divides Width and Height by the new
            // row and column counts.
            create();
        }

        /// <summary>
        /// Returns null when the file cannot be opened or when any exception escapes parsing. The
        /// stream is closed either on the normal path or in the finally block.
        /// </summary>
        public static Table loadTable(String filename)
        {
            Table result = null;
            FileStream fs = null;
            try
            {
                fs = new FileStream(filename, FileMode.Open, FileAccess.Read);

                result = loadTable(fs);
                fs.Close();
                // Cleared after closing so the finally block does not close the stream a second
                // time.
                fs = null;
                if (result == null)
                    return null;
            }
            catch { }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            return result;
        }

        /// <summary>
        /// Follows ParentTable links until one is null; a table with no parent returns itself.
        /// Styles and file-read links go through this call, so every nested table shares its root's
        /// styles.
        /// </summary>
        public Table getRootTable()
        {
            Table result = this;

            while (true)
            {
                Table parent = result.ParentTable;

                if (parent == null)
                    break;

                result = parent;
            }

            return result;
        }


        // The names the renderer (TableRenderer), the link and contact cells and the table export use.
        public static Table Load(Stream stream) { return loadTable(stream); }
        /// <summary>
        /// Identical to Load: both call loadTable(Stream).
        /// </summary>
        public static Table tableFromStreamWithoutParenting(Stream stream) { return loadTable(stream); }
        /// <summary>
        /// Produces the symbol and circuit export of exportAsCircuit, not the table XML of
        /// writeTable. outputEmptyText also exports text boxes whose text is blank.
        /// </summary>
        public int saveAsCircuit(Stream stream, bool outputEmptyText) { return exportAsCircuit(stream, outputEmptyText); }
        /// <summary>
        /// Relative: a factor of 0.25 makes every row a quarter taller; see addLineSpace.
        /// </summary>
        public void setAdditionalRowSpaceFactor(double factor) { addLineSpace(factor); }
        /// <summary>
        /// Relative widening of every column; see addCellSpace.
        /// </summary>
        public void setAdditionalCellSpaceFactor(double factor) { addCellSpace(factor); }
        /// <summary>
        /// Multiplies every text cell's font height; see scaleFontHeight.
        /// </summary>
        public void setFontSizeFactor(double factor) { scaleFontHeight(factor); }
        /// <summary>
        /// Same export as saveAsCircuit.
        /// </summary>
        public int Save(Stream stream, bool outputEmptyText) { return exportAsCircuit(stream, outputEmptyText); }
        public double RelativeWidth => relativeWidth;
        public double RelativeHeight => relativeHeight;
        public double VerticalOffset => verticalOffset;
        public double HorizontalOffset => horizontalOffset;
        /// <summary>
        /// Absolute: adds addHeight to every row of this table and of nested tables; see
        /// addRowHeight. Positions are not recomputed until fixTable runs.
        /// </summary>
        public void ShiftVertical(double addHeight) { addRowHeight(addHeight); }
        /// <summary>
        /// Absolute widening of every column; see addColumnWidth.
        /// </summary>
        public void ShiftHorizontal(double addWidth) { addColumnWidth(addWidth); }
        /// <summary>
        /// The as cast returns null when the cell in that slot is not a Cell.
        /// </summary>
        public Cell GetCell(int row, int column) { return cellAt(row, column) as Cell; }
        public TableCell getCell(int row, int column) { return cellAt(row, column); }
        public TableCell.Style GetStyle(string name) { return getStyle(name); }
        public double GetColumnWidth(int column) { return getColumnWidth(column); }
        public double GetRowHeight(int row) { return getRowHeight(row); }
        /// <summary>
        /// Returns the root table, which holds the links read from a file.
        /// </summary>
        public Table GetConnectionTable() { return getRootTable(); }
        /// <summary>
        /// Returns m_maxPlugLevel through _f5fee_, which is the highest plug level seen and at
        /// least 4, not a number of links.
        /// </summary>
        public int TerminalLinksInTable => _f5fee_;
        /// <summary>
        /// Counts the links added to this table whose type is not _f5fc8_.
        /// </summary>
        public int WiresInTable => cableCount;

        public Table.TableType Type
        {
            get { return m_type; }
        }

        /// <summary>
        /// Reads and replaces this table's own map directly, without going to the root as getStyle
        /// and setStyle do.
        /// </summary>
        public System.Collections.Hashtable _f5a48_
        {
            get { return m_styles; }
            set { m_styles = value; }
        }

        /// <summary>
        /// Looks the name up in the root's map. A null name, a missing map or an unknown name all
        /// give null, because a Hashtable indexer returns null for a missing key.
        /// </summary>
        public TableCell.Style getStyle(String name)
        {
            Table table = getRootTable();

            if (table.m_styles != null && name != null)
            {
                return (TableCell.Style)table.m_styles[name];
            }
            return null;
        }

        /// <summary>
        /// Stores the style in the root's map and replaces any style of the same name; calling
        /// Remove before Add keeps Hashtable.Add from throwing on a duplicate key. A null name
        /// throws, since Hashtable rejects null keys.
        /// </summary>
        public void setStyle(String name, TableCell.Style style)
        {
            Table table = getRootTable();

            if (table.m_styles == null)
                table.m_styles = new System.Collections.Hashtable();
            else
                table.m_styles.Remove(name);
            table.m_styles.Add(name, style);
        }


        /// <summary>
        /// Never null: without links it returns a fresh empty list, so adding to the result does
        /// not add a link. Use addLink instead.
        /// </summary>
        public List<LineDefinition> Links
        {
            get { return m_links != null ? m_links : new List<LineDefinition>(0); }
        }

        /// <summary>
        /// Appends the link and updates the counters read by _f5fee_ and cableCount.
        /// </summary>
        public void addLink(LineDefinition link)
        {
            if (m_links == null)
                m_links = new List<LineDefinition>();
            m_links.Add(link);

            // Only _f5fc8_ links carry a level that counts; every other type is counted as a
            // cable.
            if (link._f5fa1_ == LineDefinition.Type._f5fc8_)
            {
                if (link.Level > m_maxPlugLevel)
                    m_maxPlugLevel = link.Level;
            }
            else
                m_cableCount++;
        }

        public int _f5fee_
        {
            get { return m_maxPlugLevel; }
        }

        public int cableCount
        {
            get { return m_cableCount; }
        }


        /// <summary>
        /// Null until the first addContact, unlike Links.
        /// </summary>
        public List<PinConnection> pinConnections
        {
            get { return m_contacts; }
        }

        /// <summary>
        /// Appends the contact without checking for duplicates.
        /// </summary>
        public void addContact(PinConnection contact)
        {
            if (m_contacts == null)
                m_contacts = new List<PinConnection>();

            m_contacts.Add(contact);

            m_contactCount++;
        }

        /// <summary>
        /// Fills an empty grid with equal TextBoxCells. h and w split the table's Height and Width,
        /// x restarts at 0 for each row, and y moves down by h. Cells go to _f66ff_ in row-major
        /// order, which is the order cellAt's index formula expects.
        /// </summary>
        void create()
        {
            double h = this.Height / m_rows;
            double w = this.Width / m_columns;
            double x = 0.0, y = 0;

            for (int r = 0; r < m_rows; ++r)
            {
                x = 0;
                for (int c = 0; c < m_columns; ++c)
                {
                    TableCell cell = new TextBoxCell(r, c);

                    _f66ff_(cell);

                    cell.X = x;
                    cell.Y = y;
                    cell.Height = h;
                    cell.Width = w;

                    x += w;
                }
                y += h;
            }
            // Calls the base version directly, so the inner grid lines and the DrawBorders step of
            // the override below are not drawn here. fixTable(true) or RebuildPrimitives draws
            // them.
            base.RebuildPrimitives();
        }

        public int Columns
        {
            get { return m_columns; }
        }

        public int Rows
        {
            get { return m_rows; }
        }

        public string Id
        {
            get { return (m_id); }
        }

        /// <summary>
        /// Row data hangs on the column 0 cell. _f67e1_ is the value readRow takes from the
        /// template attribute and writeTable writes back.
        /// </summary>
        public String getRowName(int row)
        {
            TableCell.RowProperties rowProps = cellAt(row, 0).RowProps;

            return rowProps != null ? rowProps._f67e1_ : null;
        }

        /// <summary>
        /// Creates the row's RowProperties on first use, so a name can be set on a row that was
        /// read without any.
        /// </summary>
        public void setRowName(int row, String value)
        {
            TableCell.RowProperties rowProps = cellAt(row, 0).RowProps;

            if (rowProps == null)
            {
                rowProps = new TableCell.RowProperties();
                cellAt(row, 0).RowProps = rowProps;
            }

            rowProps._f67e1_ = value;
        }

        /// <summary>
        /// Returns null when the row has no properties or no style.
        /// </summary>
        public TableCell.Style getRowStyle(int row)
        {
            TableCell.RowProperties rowProps = cellAt(row, 0).RowProps;

            return rowProps != null ? rowProps._f67e2_ : null;
        }

        /// <summary>
        /// Creates RowProperties on first use, in the same way as setRowName.
        /// </summary>
        public void setRowStyle(int row, TableCell.Style style)
        {
            TableCell.RowProperties rowProps = cellAt(row, 0).RowProps;

            if (rowProps == null)
            {
                rowProps = new TableCell.RowProperties();
                cellAt(row, 0).RowProps = rowProps;
            }

            rowProps._f67e2_ = style;
        }

        /// <summary>
        /// Can return null; getRowHeight treats null as a visible row.
        /// </summary>
        public TableCell.RowProperties getRowProperties(int row)
        {
            return cellAt(row, 0).RowProps;
        }


        public TableCell.Border innerVerticalBorder
        {
            get { return m_borderInnerVert; }
            set { m_borderInnerVert = value; }
        }

        public TableCell.Border innerHorizontalBorder
        {
            get { return m_borderInnerHor; }
            set { m_borderInnerHor = value; }
        }

        /// <summary>
        /// Does no bounds check. The index is row * m_columns + column, so a column past the end
        /// lands in the next row: in a 3-column table, cellAt(0, 5) returns the cell at (1, 2).
        /// Callers that take outside input check ranges first.
        /// </summary>
        public TableCell cellAt(int row, int column)
        {
            return (TableCell)m_succs[row * m_columns + column];
        }

        /// <summary>
        /// A row whose properties have _f67e3_ set to false reports 0, so fixTable stacks the next
        /// row at the same y and writeTable writes height 0. Otherwise the height is the m_height
        /// of the row's column 0 cell; the other cells in the row are assumed to match, which
        /// setRowHeight keeps true.
        /// </summary>
        public double getRowHeight(int row)
        {
            TableCell.RowProperties rp = getRowProperties(row);

            if (rp != null && rp._f67e3_ == false)
                return 0.0;

            return ((TableCell)m_succs[row * m_columns]).m_height;
        }

        /// <summary>
        /// Reads _f66f0_ of the row 0 cell in that column; setColumnWidth writes the same value
        /// down the whole column.
        /// </summary>
        public double getColumnWidth(int column)
        {
            return ((TableCell)m_succs[column])._f66f0_;
        }

        /// <summary>
        /// Collects the row's cells left to right, so moveRow can reinsert them after taking them
        /// out of m_succs.
        /// </summary>
        private List<TableCell> getRowCells(int row)
        {
            List<TableCell> rowList = new List<TableCell>();
            for (int j = 0; j < m_columns; j++)
                rowList.Add(cellAt(row, j));

            return rowList;
        }

        /// <summary>
        /// Collects the column's cells top to bottom, for moveColumn.
        /// </summary>
        private List<TableCell> getColumnCells(int column)
        {
            List<TableCell> columnList = new List<TableCell>();
            for (int i = 0; i < m_rows; i++)
                columnList.Add(cellAt(i, column));

            return columnList;
        }

        /// <summary>
        /// Scales columns and rows so they fill this table's own Width and Height, then lays the
        /// table out. A table 300 wide with two columns of 100 gets a factor of 1.5 and two columns
        /// of 150. Factors within 0.001 of 1 are left alone, so repeated layouts do not keep
        /// rewriting sizes. fixTable calls this on each nested table after the parent has set its
        /// slot.
        /// </summary>
        void fitToParent()
        {
            double totalWidth = 0.0;

            for (int j = 0; j < Columns; ++j)
                totalWidth += getColumnWidth(j);

            double factor = this.Width / totalWidth;

            if (Math.Abs(factor - 1.0) > 0.001)
            {
                for (int j = 0; j < Columns; ++j)
                    setColumnWidth(j, factor * getColumnWidth(j));
            }

            double totalHeight = 0.0;

            for (int i = 0; i < Rows; ++i)
                totalHeight += getRowHeight(i);

            factor = this.Height / totalHeight;

            if (Math.Abs(factor - 1.0) > 0.001)
            {
                for (int i = 0; i < Rows; ++i)
                    setRowHeight(i, factor * getRowHeight(i));
            }

            fixTable(false);
        }

        /// <summary>
        /// Lays out the grid from the column widths and row heights. It normalises spans, writes
        /// each cell's Row, Column, X and Y from running sums, and sets the table's own size. Then,
        /// for each child, it re-marks merges, fits nested tables and places text boxes inside
        /// their margins. updatePrimitives only decides whether RebuildPrimitives runs at the end.
        /// </summary>
        public void fixTable(bool updatePrimitives)
        {
            var x = 0.0;
            var y = 0.0;
            y = 0.0;

            TableCell cell = null;

            for (int i = 0; i < Rows; ++i)
            {
                x = 0.0;

                for (int j = 0; j < Columns; ++j)
                {
                    cell = cellAt(i, j);

                    // A span of 0 marks a cell covered by another cell's merge. Covered cells are
                    // reset to 1 by 1 here, and the anchors re-mark them through mergeCells below,
                    // so merges follow their anchors after rows or columns have moved.
                    if (cell.RowSpan == 0)
                    {
                        cell.RowSpan = 1;
                        cell._f62c0_ = 1;
                    }
                    else
                    {
                        // Spans are clipped to the grid: in a 5-row table, a cell at row 3 with
                        // RowSpan 4 keeps a RowSpan of 2.
                        if (cell.RowSpan > Rows - i)
                            cell.RowSpan = Rows - i;
                        if (cell._f62c0_ > Columns - j)
                            cell._f62c0_ = Columns - j;
                    }

                    cell.Row = i;
                    cell.Column = j;

                    cell.X = x;
                    cell.Y = y;

                    // Hidden rows add 0 through getRowHeight, so the rows below close up.
                    x += getColumnWidth(j);
                }

                y += getRowHeight(i);
            }

            // The root table takes its size from the sums. A nested table takes the parent's
            // column width and row height at its own Column and Row, which fitToParent then fills.
            if (ParentTable == null)
            {
                _f66f0_ = x;
                m_height = y;
            }
            else
            {
                _f66f0_ = ParentTable.getColumnWidth(Column);
                m_height = ParentTable.getRowHeight(Row);

            }

            foreach (TableCell cell_ in _f66f3_)
            {
                if (cell_.RowSpan > 1 || cell_._f62c0_ > 1)
                {
                    // Passes false so mergeCells does not rebuild primitives for every merged
                    // cell.
                    mergeCells(cell_.Row, cell_.Column, cell_.RowSpan, cell_._f62c0_, false);
                }

                // fitToParent ends in fixTable(false), so nested tables are laid out recursively.
                if (cell_ is Table)
                {
                    ((Table)cell_).fitToParent();
                }
                else if (cell_ is TextBoxCell)
                {
                    FTools.GraphicObject.TableTextShape text = ((TextBoxCell)cell_)._f67b8_;
                    TableCell.Style style = cell_._f67e2_;

                    // determine text-box bounds
                    double width = cell_.Width;
                    double height = cell_.Height;

                    // Each margin comes from the cell when above -0.5, else from the style when
                    // above -0.5, else 0: a cell value of -1 with a style value of 2 gives 2. The
                    // style is read only when the cell's margin is unset, and in that case it must
                    // not be null.
                    double marginTop = cell_._f362d_ > -0.5 ? cell_._f362d_ :
                        style._f362d_ > -0.5 ? style._f362d_ : 0.0;
                    double marginLeft = cell_._f67de_ > -0.5 ? cell_._f67de_ :
                        style._f67de_ > -0.5 ? style._f67de_ : 0.0;
                    double marginRight = cell_._f362c_ > -0.5 ? cell_._f362c_ :
                        style._f362c_ > -0.5 ? style._f362c_ : 0.0;
                    double marginBottom = cell_._f362e_ > -0.5 ? cell_._f362e_ :
                        style._f362e_ > -0.5 ? style._f362e_ : 0.0;

                    // When the margins leave 5 units or less, the text box shrinks to 1 by 1 at
                    // the cell origin instead of getting a negative size. A cell 12 high with
                    // margins of 4 and 4 has 8 > 7 and is collapsed.
                    if (marginTop + marginBottom > height - 5.0 ||
                        marginLeft + marginRight > width - 5.0)
                    {
                        text.X = 0.0;
                        text.Y = 0.0;
                        text.Width = 1.0;
                        text.Height = 1.0;
                    }
                    else
                    {
                        // Text box coordinates are relative to the cell.
                        text.X = marginLeft;
                        text.Y = marginTop;
                        text.Width = cell_.Width - marginLeft - marginRight;
                        text.Height = cell_.Height - marginTop - marginBottom;
                    }
                }
            }

            if (updatePrimitives)
                RebuildPrimitives();
        }

        /// <summary>
        /// Turns the contact list into rows, once, right after loading. Only a one-row table with
        /// contacts is expanded, and only when its type is _e228_ and it has three columns; in
        /// every other case the table is only redrawn.
        /// </summary>
        private void expandContacts()
        {
            if (m_contacts == null || m_contacts.Count == 0 || Rows != 1)
            {
                RebuildPrimitives();
                return;
            }

            int row = 0;

            if (Type == TableType._e228_ && Columns == 3)
            {
                // If cell (0, 0) holds the text "link", contacts go to column 2 and the link text
                // to column 0; otherwise contacts go to column 0 and the link text to column 2.
                // Cell (0, 0) must be a TextBoxCell for the cast to succeed.
                int col = ((TextBoxCell)cellAt(0, 0))._f671a_ == "link" ? 2 : 0;
                int c2 = col == 0 ? 2 : 0;

                foreach (PinConnection contact in m_contacts)
                {
                    // Each contact gets a new row below the previous one, so three contacts fill
                    // rows 1, 2 and 3 with the template row 0 still on top. insertRow copies the
                    // height of the row above and relays out the root or parent table each time.
                    insertRow(++row);
                    setContactCell(contact, row, col, false);
                    TextBoxCell textBox = (TextBoxCell)cellAt(row, c2);
                    // The opposite cell shows the contact's Link text, takes _f6764_ as its
                    // Reference, and gets _f671d_ set to true.
                    textBox._f671a_ = contact.Link;
                    textBox.Reference = contact._f6764_;
                    textBox._f671d_ = true;
                }

                // updatePrimitives is false here because RebuildPrimitives runs once at the end.
                deleteRow(0, false);
            }

            RebuildPrimitives();
        }

        /// <summary>
        /// Returns null when row or column lies outside the grid; otherwise the constructor has
        /// already put the new table in place of the cell. subRows and subColumns are not checked,
        /// and fixTable is not run here.
        /// </summary>
        public Table insertSubTable(int row, int column, int subRows, int subColumns)
        {
            if (row < 0 || row >= m_rows || column >= m_columns || column < 0)
                return null;

            Table table = new Table(subRows, subColumns, this, row, column);

            RebuildPrimitives();
            return table;
        }


        /// <summary>
        /// Replaces whatever cell sits in the slot with an empty TextBoxCell that has the same
        /// Properties, position and slot size. Returns -1 when out of range and 0 otherwise; a
        /// hidden row gives the new cell a height of 0.
        /// </summary>
        public int clearCell(int row, int column)
        {
            if (row < 0 || row >= m_rows || column >= m_columns || column < 0)
                return -1;

            // replace the existing cell by an empty text cell
            TableCell cell = cellAt(row, column);

            TextBoxCell textcell = new TextBoxCell(row, column);
            textcell.Properties = cell.Properties;
            textcell.X = cell.X;
            textcell.Y = cell.Y;
            textcell.Height = getRowHeight(row);
            textcell.Width = getColumnWidth(column);

            int i = row * Columns + column;
            _f6701_(i);

            // place the text cell instead of the old cell in the m_succs-array
            _f6700_(i, textcell);

            RebuildPrimitives();
            return 0;
        }

        /// <summary>
        /// Replaces the cell at (row, column) with a ConnectionCell that shows contact, and returns
        /// it; returns null when out of range. Properties, position and size are copied from the
        /// slot as in clearCell. expandContacts passes false and rebuilds once at the end.
        /// </summary>
        public ConnectionCell setContactCell(PinConnection contact, int row, int column, bool updatePrimitives)
        {
            if (row < 0 || row >= m_rows || column >= m_columns || column < 0)
                return null;

            TableCell cell = cellAt(row, column);

            ConnectionCell linkCell = new ConnectionCell(contact);
            linkCell.Row = row;
            linkCell.Column = column;
            linkCell.Properties = cell.Properties;
            linkCell.X = cell.X;
            linkCell.Y = cell.Y;
            linkCell.Height = getRowHeight(row);
            linkCell.Width = getColumnWidth(column);

            int offset = row * Columns + column;
            _f6701_(offset);

            // place the link-indicator instead of the cell in the m_succs-array
            _f6700_(offset, linkCell);

            if (updatePrimitives)
                RebuildPrimitives();

            return linkCell;
        }

        /// <summary>
        /// Makes (row, column) the anchor of a rowspan by colspan block: the anchor gets the spans,
        /// and every other cell in the block gets 0 and 0. Returns -1 for an anchor outside the
        /// grid, -2 or -3 for spans below 1 or past the grid, -4 when a cell in the block is still
        /// covered by another merge, and 0 otherwise. mergeCells(1, 1, 2, 2) anchors (1, 1) and
        /// zeroes (1, 2), (2, 1) and (2, 2).
        /// </summary>
        public int mergeCells(int row, int column, int rowspan, int colspan, bool updatePrimitives)
        {
            if (row < 0 || row >= m_rows || column >= m_columns || column < 0)
                return -1;

            if (rowspan < 1 || rowspan > m_rows - row)
                return -2;

            if (colspan < 1 || colspan > m_columns - column)
                return -3;

            int result = 0;

            for (int i = 0; i < rowspan; ++i)
            {
                for (int j = 0; j < colspan; ++j)
                {
                    TableCell cell = cellAt(row + i, column + j);

                    // Grid flags are reset to All on every block cell first, so lines cleared by
                    // an earlier merge come back before the new interior is cleared.
                    cell.Properties._f67dd_ = TableCell.Flags.All;

                    // A cell above the block's last row keeps only the _f67af_ bits, the ones
                    // hasVerticalLine tests, so nextHorizontalSegment finds no line under it.
                    if (i < rowspan - 1)
                        cell.Properties._f67dd_ &= TableCell.Flags._f67af_;
                    // A cell left of the block's last column keeps only the _f67b1_ bits, so no
                    // vertical line is drawn on its right. A cell that meets both tests keeps only
                    // the bits common to both.
                    if (j < colspan - 1)
                        cell.Properties._f67dd_ &= TableCell.Flags._f67b1_;

                    // A block cell that already anchors its own merge has that old block reset to
                    // 1 by 1 first. The inner loops leave cell pointing at another slot, hence the
                    // second lookup afterwards.
                    if (cell.RowSpan > 1 || cell._f62c0_ > 1)
                    {
                        int savedRowCount = cell.RowSpan;
                        int savedColumnCount = cell._f62c0_;

                        for (int k = 0; k < savedRowCount; ++k)
                        {
                            for (int l = 0; l < savedColumnCount; ++l)
                            {
                                cell = cellAt(row + i + k, column + j + l);

                                cell.RowSpan = 1;
                                cell._f62c0_ = 1;
                            }
                        }

                        cell = cellAt(row + i, column + j);
                    }

                    // A span of 0 left after that step means the cell belongs to a merge anchored
                    // outside this block. The method stops with -4, and the block cells visited
                    // before it stay changed.
                    if (cell.RowSpan == 0 || cell._f62c0_ == 0)
                        return -4;

                    if (i == 0 && j == 0)
                    {
                        cell.RowSpan = rowspan;
                        cell._f62c0_ = colspan;
                    }
                    else
                    {
                        cell.RowSpan = 0;
                        cell._f62c0_ = 0;
                    }
                }
            }

            if (updatePrimitives)
                RebuildPrimitives();

            return result;
        }


        /// <summary>
        /// Inserts a row of empty TextBoxCells at index row; nothing checks row, which must lie
        /// from 0 to Rows. The new row copies the height of the row above, or of row 0 when
        /// inserting at the top, and takes each column's width. It always returns 0. For a
        /// sub-table the parent's layout pass calls fitToParent, which scales the rows back into
        /// the slot, so two rows of 50 in a slot 100 high become three rows of about 33.3.
        /// </summary>
        public int insertRow(int row)
        {
            List<TableCell> rowCells = new List<TableCell>();

            double h = getRowHeight(Math.Max(row - 1, 0));

            int j = 0;
            for (; j < Columns; ++j)
            {
                TableCell newCell = new TextBoxCell(row, j);
                newCell.Height = h;
                newCell.Width = getColumnWidth(j);
                rowCells.Add(newCell);
            }

            // m_rows is raised before the cells go in, so the layout that follows already sees the
            // new size.
            m_rows++;

            j = 0;
            foreach (TableCell cell in rowCells)
            {
                // The cells go in at row * Columns + j, left to right, so they end up as the new
                // row ahead of the old one.
                _f6700_(row * Columns + j, cell);
                j++;
            }

            (ParentTable == null ? this : ParentTable).fixTable(true);

            return 0;
        }


        /// <summary>
        /// Lifts the row properties off each row's column 0 cell, clears them there, and indexes
        /// them by row. Column inserts, deletes and moves change which cell sits in column 0, and
        /// attachRowProperties puts the properties back on whatever cell is there afterwards. Rows
        /// must not change in between, since the array has exactly Rows entries.
        /// </summary>
        TableCell.RowProperties[] detachRowProperties()
        {
            TableCell.RowProperties[] props = new TableCell.RowProperties[Rows];

            for (int row = 0; row < Rows; ++row)
            {
                TableCell cell = cellAt(row, 0);
                props[row] = cell.RowProps;
                cell.RowProps = null;
            }

            return props;
        }

        /// <summary>
        /// Inverse of detachRowProperties; props needs at least Rows entries.
        /// </summary>
        void attachRowProperties(TableCell.RowProperties[] props)
        {
            for (int row = 0; row < Rows; ++row)
            {
                TableCell cell = cellAt(row, 0);
                cell.RowProps = props[row];
            }
        }

        /// <summary>
        /// Inserts a column of empty TextBoxCells at index column, one per row, with the width of
        /// the column to its left, or of column 0 when inserting at the left edge. Nothing checks
        /// column, which must lie from 0 to Columns. It always returns 0, and the root or parent
        /// table is laid out again as in insertRow.
        /// </summary>
        public int insertColumn(int column)
        {
            TableCell.RowProperties[] props = detachRowProperties();

            List<TableCell> colCells = new List<TableCell>();

            double w = getColumnWidth(Math.Max(column - 1, 0));

            int j = 0;
            for (; j < Rows; ++j)
            {
                TableCell newCell = new TextBoxCell(j, column);
                newCell.Width = w;
                newCell.Height = getRowHeight(j);
                colCells.Add(newCell);
            }

            // m_columns is raised first, so j * Columns + column already uses the new column
            // count.
            m_columns++;

            j = 0;
            foreach (TableCell cell in colCells)
            {
                // In a 2 by 2 grid of a, b / c, d, inserting at column 1 puts N0 at index 1 and N1
                // at 1 * 3 + 1 = 4, giving a, N0, b / c, N1, d.
                _f6700_(j++ * Columns + column, cell);
            }

            attachRowProperties(props);
            (ParentTable == null ? this : ParentTable).fixTable(true);
            return 0;
        }

        /// <summary>
        /// Removes one row and lays out the root or parent table again; returns -1 when fewer than
        /// 2 rows exist, else 0. row is not checked. Row properties on the removed column 0 cell go
        /// with it, and fixTable clips or resets merges that reached into the row.
        /// </summary>
        public int deleteRow(int row, bool updatePrimitives)
        {
            if (Rows < 2)
                return -1;

            int cols = Columns;
            int pos = row * cols;

            // The row's cells follow one another in m_succs, so _f6701_ is called Columns times at
            // the row's first index.
            for (int j = 0; j < cols; ++j)
                _f6701_(pos);

            m_rows--;

            (ParentTable == null ? this : ParentTable).fixTable(updatePrimitives);

            return 0;
        }

        /// <summary>
        /// Removes one column; returns -1 when fewer than 2 columns exist, else 0. Row properties
        /// are detached first, as column 0 may be the one removed.
        /// </summary>
        public int deleteColumn(int column, bool updatePrimitives)
        {
            if (Columns < 2)
                return -1;

            TableCell.RowProperties[] props = detachRowProperties();

            int cols = Columns;

            // Works from the bottom row up and uses the old column count, so removing at a higher
            // index leaves the lower ones in place. With 3 columns and 2 rows, deleting column 1
            // removes index 4 and then index 1.
            for (int i = m_rows - 1; i >= 0; --i)
                _f6701_(i * cols + column);

            m_columns--;

            attachRowProperties(props);
            (ParentTable == null ? this : ParentTable).fixTable(updatePrimitives);

            return 0;
        }

        /// <summary>
        /// Writes the width into every cell of the column; X positions stay stale until fixTable
        /// runs.
        /// </summary>
        void setColumnWidth(int column, double width)
        {
            for (int j = 0; j < m_rows; ++j)
            {
                cellAt(j, column).Width = width;
            }
        }

        /// <summary>
        /// Multiplies every column width by factor, so 0.5 halves the table width. Layout and
        /// redraw happen only when updatePrimitives is true, and the method always returns 0.
        /// </summary>
        public int setTableWidthRel(double factor, bool updatePrimitives)
        {
            for (int j = 0; j < m_columns; ++j)
            {
                setColumnWidth(j, factor * getColumnWidth(j));
            }

            if (updatePrimitives)
                fixTable(true);

            return (0);
        }


        /// <summary>
        /// Adds a constant amount to every row height, first in each nested table found in _f66f3_
        /// and then in this table, never going below 1.0. Half the amount goes to the top margin
        /// and half to the bottom margin of each text cell, clamped at 0, so a row 20 high with
        /// addHeight 4 becomes 24 and its text keeps the same height. Nothing is laid out here;
        /// fixTable must run afterwards.
        /// </summary>
        public void addRowHeight(double addHeight)
        {
            foreach (TableCell cell in _f66f3_)
            {
                if (cell is Table)
                    ((Table)cell).addRowHeight(addHeight);
            }

            for (int i = 0; i < m_rows; ++i)
            {
                double ch = getRowHeight(i);
                setRowHeight(i, Math.Max(1.0, ch + addHeight));

                for (int j = 0; j < m_columns; ++j)
                {
                    TableCell cell = cellAt(i, j);
                    if (cell is TextBoxCell)
                    {
                        TextBoxCell textCell = (TextBoxCell)cell;
                        // A margin that was unset (negative) counts as set once the sum reaches 0
                        // or more: -1 plus 2 gives 1, which fixTable then uses instead of the
                        // style's margin.
                        textCell._f362d_ += 0.5 * addHeight;
                        if (textCell._f362d_ < 0.0)
                            textCell._f362d_ = 0.0;
                        textCell._f362e_ += 0.5 * addHeight;
                        if (textCell._f362e_ < 0.0)
                            textCell._f362e_ = 0.0;
                    }
                }
            }
        }

        /// <summary>
        /// Horizontal counterpart of addRowHeight: every column width grows by addWidth to at least
        /// 1.0, and each text cell's left and right margins take half each.
        /// </summary>
        public void addColumnWidth(double addWidth)
        {
            foreach (TableCell cell in _f66f3_)
            {
                if (cell is Table)
                    ((Table)cell).addColumnWidth(addWidth);
            }

            for (int j = 0; j < m_columns; ++j)
            {
                double cw = getColumnWidth(j);
                setColumnWidth(j, Math.Max(1.0, cw + addWidth));

                for (int i = 0; i < m_rows; ++i)
                {
                    TableCell cell = cellAt(i, j);
                    if (cell is TextBoxCell)
                    {
                        TextBoxCell textCell = (TextBoxCell)cell;
                        textCell._f67de_ += 0.5 * addWidth;
                        if (textCell._f67de_ < 0.0)
                            textCell._f67de_ = 0.0;
                        textCell._f362c_ += 0.5 * addWidth;
                        if (textCell._f362c_ < 0.0)
                            textCell._f362c_ = 0.0;
                    }
                }
            }
        }

        /// <summary>
        /// Sets one column's width and returns 0, -1 for a width of 0 or less, or -2 when the width
        /// exceeds what the mode allows. Default takes the difference from the next column,
        /// ShiftNext changes only this column so the table grows, and ResizeNextProp spreads the
        /// difference over all following columns by their share. Apart from the ResizeNextProp case
        /// handled first, the last column always uses Default, which has no limit.
        /// </summary>
        public int changeColumnWidth(int column, double width, TableCell.CellResizeMode resizeMode)
        {
            double dw = width - getColumnWidth(column);

            // In a sub-table, resizing the last column is passed to the parent's column at the
            // right edge of this table's span, Column + _f62c0_ - 1, which grows by the same
            // difference. Other columns cannot use ShiftNext there, because the sub-table's width
            // is set by its slot.
            if (ParentTable != null)
            {
                if (column == m_columns - 1)
                {
                    return ParentTable.changeColumnWidth(Column + _f62c0_ - 1,
                        ParentTable.getColumnWidth(Column + _f62c0_ - 1) + dw, resizeMode);
                }

                if (resizeMode == TableCell.CellResizeMode.ShiftNext)
                    resizeMode = TableCell.CellResizeMode.Default;
            }


            int result = 0;

            // ResizeNextProp on the last column rescales the whole table. Width 300 with a last
            // column of 100 set to 150 gives a factor of 350 / 300, so every column grows by about
            // 16.7 percent, the last one becomes about 116.7, and the table becomes 350 wide.
            if (resizeMode == TableCell.CellResizeMode.ResizeNextProp &&
                    column == m_columns - 1)
            {
                double totalWidth = this.Width;
                double factor = (totalWidth - getColumnWidth(column) + width) / totalWidth;

                for (int j = 0; j < m_columns; ++j)
                    setColumnWidth(j, factor * getColumnWidth(j));

                fixTable(true);
                return result;
            }

            if (width <= 0)
                return -1;

            double maxWidth = double.MaxValue;

            if (column == (m_columns - 1))
                resizeMode = TableCell.CellResizeMode.Default;
            else
            {
                // Default keeps at least 1.0 for the next column: widths of 100 and 80 allow up to
                // 179.
                if (resizeMode == TableCell.CellResizeMode.Default)
                    maxWidth = getColumnWidth(column) + getColumnWidth(column + 1) - 1.0;
                else if (resizeMode == TableCell.CellResizeMode.ResizeNextProp)
                {
                    // ResizeNextProp allows this column and all following columns together, minus
                    // 1.0; starting the sum at -1.0 does the subtraction.
                    maxWidth = -1.0;

                    for (int j = column; j < m_columns; ++j)
                        maxWidth += getColumnWidth(j);
                }
            }

            if (width > maxWidth)
                return -2;

            if (resizeMode == TableCell.CellResizeMode.Default)
            {
                // Columns of 100 and 80 with a new width of 130 give dw = 30, so the next column
                // drops to 50 and the table width stays the same.
                setColumnWidth(column, width);

                if (column != (m_columns - 1))
                    setColumnWidth(column + 1, getColumnWidth(column + 1) - dw);
            }
            else
            {
                if (resizeMode == TableCell.CellResizeMode.ShiftNext)
                    setColumnWidth(column, width);
                else if (resizeMode == TableCell.CellResizeMode.ResizeNextProp)
                {
                    setColumnWidth(column, width);

                    double sumWidth = 0.0;

                    for (int j = column + 1; j < m_columns; ++j)
                        sumWidth += getColumnWidth(j);

                    // Each following column gives up a share of dw in proportion to its width.
                    // Setting column 0 from 100 to 160 with followers of 60 and 120 (sum 180)
                    // shrinks them to 40 and 80, keeping the total.
                    for (int j = column + 1; j < m_columns; ++j)
                    {
                        double w = getColumnWidth(j);
                        double d = w - w * dw / sumWidth;
                        setColumnWidth(j, d);
                    }
                }
            }

            fixTable(true);
            return result;
        }

        /// <summary>
        /// Relative version of addRowHeight: each row grows by its own height times the factor, so
        /// a factor of 0.2 turns a row of 30 into 36, with 3 more on both the top and bottom
        /// margins. Nested tables are handled first; rows never go below 1.0 and margins never
        /// below 0. No layout is run.
        /// </summary>
        public void addLineSpace(double addLineSpaceFactor)
        {
            foreach (TableCell cell in _f66f3_)
            {
                if (cell is Table)
                    ((Table)cell).addLineSpace(addLineSpaceFactor);
            }

            for (int i = 0; i < m_rows; ++i)
            {
                double ch = getRowHeight(i);
                double addHeight = ch * addLineSpaceFactor;
                setRowHeight(i, Math.Max(1.0, ch + addHeight));

                for (int j = 0; j < m_columns; ++j)
                {
                    TextBoxCell cell = cellAt(i, j) as TextBoxCell;
                    if (cell != null)
                    {
                        cell._f362d_ += 0.5 * addHeight;
                        if (cell._f362d_ < 0.0)
                            cell._f362d_ = 0.0;
                        cell._f362e_ += 0.5 * addHeight;
                        if (cell._f362e_ < 0.0)
                            cell._f362e_ = 0.0;
                    }
                }
            }
        }

        /// <summary>
        /// Relative version of addColumnWidth: each column grows by its own width times the factor,
        /// and the growth is shared between the left and right margins.
        /// </summary>
        public void addCellSpace(double addCellSpaceFactor)
        {
            foreach (TableCell cell in _f66f3_)
            {
                if (cell is Table)
                    ((Table)cell).addCellSpace(addCellSpaceFactor);
            }

            for (int j = 0; j < m_columns; ++j)
            {
                double cw = getColumnWidth(j);
                double addWidth = cw * addCellSpaceFactor;

                setColumnWidth(j, Math.Max(1.0, cw + addWidth));

                for (int i = 0; i < m_rows; ++i)
                {
                    TextBoxCell cell = cellAt(i, j) as TextBoxCell;

                    if (cell != null)
                    {
                        cell._f67de_ += 0.5 * addWidth;
                        if (cell._f67de_ < 0.0)
                            cell._f67de_ = 0.0;
                        cell._f362c_ += 0.5 * addWidth;
                        if (cell._f362c_ < 0.0)
                            cell._f362c_ = 0.0;
                    }
                }
            }
        }

        /// <summary>
        /// Multiplies the effective font height of every text cell that has a _f67b8_, nested
        /// tables included. The height is the cell's own value when above -0.5, else the style's,
        /// and if that is negative, TableTextShape.FONT_HEIGHT_DEFAULT; the result is stored on the
        /// cell. A cell without its own height, with a style height of 10 and a factor of 1.5, gets
        /// 15. The style is read only when the cell has no height, and in that case it must not be
        /// null.
        /// </summary>
        public void scaleFontHeight(double factor)
        {
            foreach (TableCell cell in _f66f3_)
            {
                if (cell is Table)
                    ((Table)cell).scaleFontHeight(factor);
                else if (cell is TextBoxCell)
                {
                    TextBoxCell textCell = (TextBoxCell)cell;

                    if (textCell._f67b8_ != null)
                    {
                        TableCell.Style style = textCell._f67e2_;
                        double fontHeight =
                            textCell.FontHeight > -0.5 ? textCell.FontHeight :
                            style.FontHeight;

                        if (fontHeight < 0.0)
                            fontHeight = FTools.GraphicObject.TableTextShape.FONT_HEIGHT_DEFAULT;

                        textCell.FontHeight = fontHeight * factor;
                    }
                }
            }
        }

        /// <summary>
        /// Multiplies every row height and every font height by factor. On a root table the
        /// "conn-descr" style is created if missing and its font height is scaled too, starting
        /// from the default when unset. Each call scales again, so two calls with 2 give 4 times
        /// the original. It always returns 0, and layout runs only when updatePrimitives is true.
        /// </summary>
        public int setTableHeightRel(double factor, bool updatePrimitives)
        {
            for (int i = 0; i < m_rows; ++i)
                setRowHeight(i, factor * getRowHeight(i));

            scaleFontHeight(factor);

            if (ParentTable == null)
            {
                TableCell.Style style = getStyle("conn-descr");

                if (style == null)
                {
                    style = new TableCell.Style("conn-descr");
                    setStyle("conn-descr", style);
                }
                if (style.FontHeight < 0.0)
                    style.FontHeight = FTools.GraphicObject.TableTextShape.FONT_HEIGHT_DEFAULT;
                style.FontHeight *= factor;
            }


            if (updatePrimitives)
                fixTable(true);

            return (0);
        }

        /// <summary>
        /// Writes the height into every cell of the row; getRowHeight reads it back from column 0.
        /// </summary>
        private void setRowHeight(int row, double height)
        {
            for (int j = 0; j < m_columns; ++j)
                cellAt(row, j).Height = height;
        }

        /// <summary>
        /// Row counterpart of changeColumnWidth, with the same return codes and modes. In Default,
        /// rows of 40 and 60 with a new height of 70 give dh = 30, the next row drops to 30, and
        /// the limit is 40 + 60 - 1 = 99.
        /// </summary>
        public int changeRowHeight(int row, double height, TableCell.CellResizeMode resizeMode)
        {
            double dh = height - getRowHeight(row);

            if (ParentTable != null)
            {
                // The last row of a sub-table is passed to the parent row at the bottom of this
                // table's span, Row + RowSpan - 1.
                if (row == m_rows - 1)
                {
                    return ParentTable.changeRowHeight(Row + RowSpan - 1,
                        ParentTable.getRowHeight(Row + RowSpan - 1) + dh, resizeMode);
                }

                if (resizeMode == TableCell.CellResizeMode.ShiftNext)
                    resizeMode = TableCell.CellResizeMode.Default;
            }

            int result = 0;

            // ResizeNextProp on the last row rescales all rows, so the table height changes by the
            // difference.
            if (resizeMode == TableCell.CellResizeMode.ResizeNextProp &&
                    row == m_rows - 1)
            {
                double totalHeight = this.Height;
                double factor = (totalHeight - getRowHeight(row) + height) / totalHeight;

                for (int i = 0; i < m_rows; ++i)
                    setRowHeight(i, factor * getRowHeight(i));

                fixTable(true);
                return result;
            }

            if (height <= 0)
                return -1;

            double maxHeight = double.MaxValue;

            if (row == (m_rows - 1))
                resizeMode = TableCell.CellResizeMode.Default;
            else
            {
                if (resizeMode == TableCell.CellResizeMode.Default)
                    maxHeight = getRowHeight(row) + getRowHeight(row + 1) - 1.0;
                else if (resizeMode == TableCell.CellResizeMode.ResizeNextProp)
                {
                    // The limit is the sum of this row and every following row, minus 1.0.
                    maxHeight = -1.0;

                    for (int i = row; i < m_rows; ++i)
                    {
                        maxHeight += getRowHeight(i);
                    }
                }
            }

            if (height > maxHeight)
                return -2;

            if (resizeMode == TableCell.CellResizeMode.Default)
            {
                setRowHeight(row, height);

                if (row != (m_rows - 1))
                    setRowHeight(row + 1, getRowHeight(row + 1) - dh);
            }
            else
            {
                if (resizeMode == TableCell.CellResizeMode.ShiftNext)
                {
                    setRowHeight(row, height);
                }
                else if (resizeMode == TableCell.CellResizeMode.ResizeNextProp)
                {
                    setRowHeight(row, height);

                    double thx = 0.0;

                    for (int i = row + 1; i < m_rows; ++i)
                        thx += getRowHeight(i);

                    for (int i = row + 1; i < m_rows; ++i)
                    {
                        double ch = getRowHeight(i);
                        // Each following row shrinks in proportion to its own height, so the table
                        // height stays as it was.
                        double thy = ch - ch * dh / thx;
                        setRowHeight(i, thy);
                    }
                }
            }

            fixTable(true);
            return result;
        }

        /// <summary>
        /// Moves a row to (rowFrom + offset) wrapped around Rows: in 4 rows, offset 1 from row 3
        /// goes to row 0. offset must be at least -Rows, since C#'s % keeps the sign of a negative
        /// sum. The target counts in the list after removal, so rows A, B, C, D with moveRow(0, 2)
        /// become B, C, A, D. Row properties travel with their column 0 cell. Unlike insertRow,
        /// this lays out this table rather than its parent.
        /// </summary>
        public int moveRow(int rowFrom, int offset, bool updatePrimitives)
        {
            int rowTo = (rowFrom + offset + Rows) % Rows;
            if (rowTo == rowFrom)
                return 0;

            List<TableCell> nextRow = getRowCells(rowFrom);

            int pos = rowFrom * Columns;
            for (int i = 0; i < Columns; ++i)
                _f6701_(pos);

            pos = rowTo * Columns;
            foreach (TableCell cell in nextRow)
                _f6700_(pos++, cell);

            fixTable(updatePrimitives);
            return 0;
        }

        /// <summary>
        /// Moves a column in the same way, with row properties detached first because column 0 may
        /// change. For 2 rows of a, b, c / d, e, f, moveColumn(0, 1) gives b, a, c / e, d, f.
        /// Unlike moveRow, fixTable runs only when updatePrimitives is true.
        /// </summary>
        public int moveColumn(int columnFrom, int offset, bool updatePrimitives)
        {
            int columnTo = (columnFrom + offset + Columns) % Columns;
            if (columnTo == columnFrom)
                return 0;

            TableCell.RowProperties[] props = detachRowProperties();

            List<TableCell> nextColumn = getColumnCells(columnFrom);

            // Removal goes from the bottom row up, using the old column count, so the indices
            // above are not shifted.
            int pos = (Rows - 1) * Columns + columnFrom;

            for (int i = 0; i < Rows; ++i)
            {
                _f6701_(pos);
                pos -= Columns;
            }

            pos = columnTo;

            foreach (TableCell cell in nextColumn)
            {
                // Inserting at columnTo and then every Columns further works because each earlier
                // insert has already restored the length of the row above.
                _f6700_(pos, cell);
                pos += Columns;
            }

            attachRowProperties(props);

            if (updatePrimitives)
                fixTable(true);
            return 0;
        }

        /// <summary>
        /// True when the cell's flags include any _f67af_ bit; mergeCells keeps only the _f67b1_
        /// bits on cells left of a merge's last column.
        /// </summary>
        private bool hasVerticalLine(int row, int column)
        {
            return (cellAt(row, column).Properties._f67dd_ &
                TableCell.Flags._f67af_) != 0;
        }

        /// <summary>
        /// Finds the next run of rows, from row downward, whose cells in column have a vertical
        /// line. Rows without one push y1 down by their height; the run then extends y2 over every
        /// following row that has a line, and row ends just after the run. Returns false when no
        /// rows remain. With rows 20 high and lines in rows 0, 1 and 3, the first call gives 0 to
        /// 40; after the caller sets y1 to 40, the next call gives 60 to 80.
        /// </summary>
        private bool nextVerticalSegment(ref int row, int column, ref double y1, ref double y2)
        {
            while (row < m_rows)
            {
                if (hasVerticalLine(row, column))
                    break;

                y1 += getRowHeight(row);

                ++row;
            }

            if (row == m_rows)
                return false;

            y2 = y1 + getRowHeight(row);
            ++row;

            while (row < m_rows)
            {
                if (!hasVerticalLine(row, column))
                    break;

                y2 += getRowHeight(row);
                ++row;
            }

            return true;
        }

        /// <summary>
        /// True when the cell's flags include any _f67b1_ bit.
        /// </summary>
        private bool hasHorizontalLine(int row, int column)
        {
            return (cellAt(row, column).Properties._f67dd_ &
                TableCell.Flags._f67b1_) != 0;
        }

        /// <summary>
        /// Horizontal counterpart of nextVerticalSegment along a row, with x1 and x2 built from
        /// column widths.
        /// </summary>
        private bool nextHorizontalSegment(int row, ref int column, ref double x1, ref double x2)
        {
            while (column < m_columns)
            {
                if (hasHorizontalLine(row, column))
                    break;

                x1 += getColumnWidth(column);

                ++column;
            }

            if (column == m_columns)
                return false;

            x2 = x1 + getColumnWidth(column);
            ++column;

            while (column < m_columns)
            {
                if (!hasHorizontalLine(row, column))
                    break;

                x2 += getColumnWidth(column);
                ++column;
            }

            return true;

        }

		#region overrides
		/// <summary>
		/// Redraws the table. _f6703_ runs first, and a table covered by another cell's merge (span
		/// 0) draws nothing more. The base drawing comes next, then the inner vertical and
		/// horizontal grid lines as segments that skip merged areas, then DrawBorders with the
		/// table's style.
		/// </summary>
		public override void RebuildPrimitives()
		{
			_f6703_();

            if (RowSpan == 0 || _f62c0_ == 0)
                return;

			base.RebuildPrimitives();
			TableCell.Style rowStyle = _f67e2_;

            if (m_borderInnerVert != null)
            {
                // A border color of Black counts as not set and falls back to the style's
                // GridColor, so _f67e2_ must not be null in that case; Transparent turns the lines
                // off.
                Color color = m_borderInnerVert._f675a_ != Color.Black ?
                    m_borderInnerVert._f675a_ : rowStyle.GridColor;

                if (color != Color.Transparent)
                {
                    double xPos = 0.0;

                    for (int i = 0; i < m_columns - 1; ++i)
                    {
                        int row = 0;
                        double y1;
                        double y2;
                        y2 = y1 = 0;

                        // xPos is the right edge of column i, where the line between columns i and
                        // i + 1 runs.
                        xPos += getColumnWidth(i);

                        while (nextVerticalSegment(ref row, i, ref y1, ref y2))
                        {
                            _f6704_(xPos, y1, xPos, y2, 1.0, System.Drawing.Drawing2D.DashStyle.Solid, color, 2);
                            // The next search starts where the drawn segment ended; row has
                            // already moved past it.
                            y1 = y2;
                        }
                    }
                }
            }
            if (m_borderInnerHor != null)
            {
                // Same color rule as for the vertical lines.
                Color color = m_borderInnerHor._f675a_ != Color.Black ?
                    m_borderInnerHor._f675a_ : rowStyle.GridColor;

                if (color != Color.Transparent)
                {
                    double yPos = 0.0;

                    for (int i = 0; i < m_rows - 1; ++i)
                    {
                        int column = 0;
                        double x1;
                        double x2;
                        x2 = x1 = 0;

                        // yPos is the bottom edge of row i; hidden rows add 0 to it.
                        yPos += getRowHeight(i);

                        while (nextHorizontalSegment(i, ref column, ref x1, ref x2))
                        {
                            _f6704_(x1, yPos, x2, yPos, 1.0, System.Drawing.Drawing2D.DashStyle.Solid, color, 2);
                            x1 = x2;
                        }
                    }
                }
            }

			DrawBorders(rowStyle);
		}

        #endregion
		#region helper methods
		#region xml-file handling

		/// <summary>
		/// Accepts only an empty element, such as a top element that has just a color attribute.
		/// Content makes it return -1, which every caller passes up, so the load stops. A new
		/// Border is created even without a color, so the element alone switches the border on; a
		/// missing or blank color leaves the Border's own default.
		/// </summary>
		int readBorder(ref TableCell.Border border, XmlReader reader)
		{
			if (!reader.IsEmptyElement)
				return -1;

			border = new TableCell.Border();

			string color = reader.GetAttribute("color");
			if (color != null)
			{
				color = color.Trim();
				if (color != "")
					border._f675a_ = FTools.Tools.string2Color(color);
			}

			return 0;
		}

        /// <summary>
        /// Reads the table's borders element: top, left, bottom and right go to Properties, and the
        /// inside ones go to the inner border fields; other child elements are ignored. Returns 0
        /// at the matching end tag and -1 if the input ends first.
        /// </summary>
        int readBorders(XmlReader reader)
        {
            int result = 0;

            if (reader.IsEmptyElement)
                return result;

            int depth = reader.Depth;

            while (reader.Read())
            {
                // An end tag at the starting depth is this element's own end; deeper end tags
                // belong to its children.
                if (reader.NodeType == XmlNodeType.EndElement &&
                    depth == reader.Depth)
                    return 0;

                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "top")
                    {
                        result = readBorder(ref Properties.topBorder, reader);

                        if (result != 0)
                            return result;
                    }
                    else if (reader.Name == "left")
                    {
                        result = readBorder(ref Properties.leftBorder, reader);

                        if (result != 0)
                            return result;
                    }
                    else if (reader.Name == "bottom")
                    {
                        result = readBorder(ref Properties.bottomBorder, reader);

                        if (result != 0)
                            return result;
                    }
                    else if (reader.Name == "right")
                    {
                        result = readBorder(ref Properties.rightBorder, reader);

                        if (result != 0)
                            return result;
                    }
                    else if (reader.Name == "inside-vertical")
                    {
                        result = readBorder(ref m_borderInnerVert, reader);

                        if (result != 0)
                            return result;
                    }
                    else if (reader.Name == "inside-horizontal")
                    {
                        result = readBorder(ref m_borderInnerHor, reader);

                        if (result != 0)
                            return result;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Each column must be an empty element; a missing width becomes "r1", one relative share.
        /// </summary>
        int readColumn(XmlReader reader)
        {
            if (!reader.IsEmptyElement)
                return -1;

            m_columns++;

            string width = reader.GetAttribute("width");

            if (width == null)
                m_colWidths.Add("r1");
            else
                m_colWidths.Add(width);

            return 0;
        }

        /// <summary>
        /// Collects column elements until the matching end tag; returns -1 if the input ends first.
        /// </summary>
        int readColumns(XmlReader reader)
        {
            int result = 0;

            if (reader.IsEmptyElement)
                return result;

            int depth = reader.Depth;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement &&
                    depth == reader.Depth)
                    return 0;

                if (reader.NodeType == XmlNodeType.Element &&
                    reader.Name == "column")
                {
                    result = readColumn(reader);

                    if (result != 0)
                        return result;
                }
            }

            return -1;
        }


        /// <summary>
        /// Builds a TextBoxCell and passes it to _f66ff_ before reading attributes. An empty text
        /// element honours only background-image, and in that case sets the text to "." and the
        /// font to Arial, so the cell is not blank and its text box is exported. Otherwise each
        /// attribute is applied when present, the element's text becomes the cell text, and the
        /// reader moves on to the element's own end tag.
        /// </summary>
        int readTextCell(ref TableCell cell, int column, int row, double height, int colspan, int rowspan, XmlReader reader)
        {
            int depth = reader.Depth;
            cell = new TextBoxCell(row, column);
            TextBoxCell cellText = (TextBoxCell)cell;
            cell.RowSpan = rowspan;
            cell._f62c0_ = colspan;
            _f66ff_(cell);
            cell.Height = height;

            if (reader.IsEmptyElement)
            {
                string backgroundImage = reader.GetAttribute("background-image");

                if (backgroundImage != null && !string.IsNullOrEmpty(backgroundImage))
                {
                    cellText._f67b8_.BackgroundImage = backgroundImage;
                    cellText._f671a_ = ".";
                    cellText.FontName = "Arial";
                }

                return 0;
            }

            string setting = reader.GetAttribute("font");
            if (setting != null)
            {
                setting = setting.Trim();
                // A blank font attribute falls back to Arial rather than an empty name.
                if (setting == "")
                    setting = "Arial";
                cellText.FontName = setting;
            }
            setting = reader.GetAttribute("height");
            if (setting != null)
            {
                double height2 = FTools.Tools.string2Double(setting);
                // Heights of 0 or less are ignored, leaving the cell's height unset.
                if (height2 > 0.0)
                    cellText.FontHeight = height2;
            }

            setting = reader.GetAttribute("style");
            if (setting != null)
            {
                setting = setting.Trim();
                if (setting != "")
                    cellText.FontStyle = FTools.Tools.string2FontStyle(setting);
            }
            setting = reader.GetAttribute("color");
            if (setting != null)
            {
                setting = setting.Trim();
                if (setting != "")
                    cellText.FontColor = FTools.Tools.string2Color(setting);
            }

            setting = reader.GetAttribute("fill-color");
            if (setting != null)
            {
                setting = setting.Trim();
                if (setting != "")
                    cellText.FillColor = FTools.Tools.string2Color(setting);
            }

            setting = reader.GetAttribute("halign");
            if (setting != null)
            {
                setting = setting.Trim();

                // Alignments are ORed into _f671b_, so halign and valign combine; unknown values
                // add nothing.
                if (setting == "left")
                    cellText._f67b8_._f671b_ |= FTools.GraphicObject.TableTextShape.Alignment.Left;
                else if (setting == "center")
                    cellText._f67b8_._f671b_ |= FTools.GraphicObject.TableTextShape.Alignment.CenterH;
                else if (setting == "right")
                    cellText._f67b8_._f671b_ |= FTools.GraphicObject.TableTextShape.Alignment.Right;
            }
            setting = reader.GetAttribute("valign");
            if (setting != null)
            {
                setting = setting.Trim();

                if (setting == "top")
                    cellText._f67b8_._f671b_ |= FTools.GraphicObject.TableTextShape.Alignment.Top;
                else if (setting == "center")
                    cellText._f67b8_._f671b_ |= FTools.GraphicObject.TableTextShape.Alignment.CenterV;
                else if (setting == "bottom")
                    cellText._f67b8_._f671b_ |= FTools.GraphicObject.TableTextShape.Alignment.Bottom;
            }

            setting = reader.GetAttribute("auto-wrap");
            // Flags are set only for a case-insensitive "true"; any other value leaves them as
            // they were.
            if (setting != null && setting.ToLower() == "true")
                cellText._f67b8_._f671c_ = true;

            setting = reader.GetAttribute("auto-size");
            if (setting != null && setting.ToLower() == "true")
                cellText._f67b8_._f671d_ = true;

            setting = reader.GetAttribute("is-link");
            if (setting != null && setting.ToLower() == "true")
                cellText._f67b8_.IsLink = true;

            // the background image
            setting = reader.GetAttribute("background-image");
            if (setting != null && !string.IsNullOrEmpty(setting))
                cellText._f67b8_.BackgroundImage = setting;

            // string2Double runs even when the attribute is absent. A margin is stored only when
            // the result is above -0.5, the same "set" test that fixTable uses.
            double margin = FTools.Tools.string2Double(reader.GetAttribute("margin-top"));
            if (margin > -0.5)
                cellText._f362d_ = margin;
            margin = FTools.Tools.string2Double(reader.GetAttribute("margin-left"));
            if (margin > -0.5)
                cellText._f67de_ = margin;
            margin = FTools.Tools.string2Double(reader.GetAttribute("margin-right"));
            if (margin > -0.5)
                cellText._f362c_ = margin;
            margin = FTools.Tools.string2Double(reader.GetAttribute("margin-bottom"));
            if (margin > -0.5)
                cellText._f362e_ = margin;

            setting = reader.GetAttribute("content");
            if (setting != null)
                cellText.DataKey = setting;
            setting = reader.GetAttribute("var");
            if (setting != null)
                cellText.DataValue = setting;

            setting = reader.GetAttribute("object-ids");
            if (setting != null && !string.IsNullOrEmpty(setting))
                cellText._f67b8_.ObjectIds = setting;

            setting = reader.GetAttribute("content-info");
            if (setting != null && !string.IsNullOrEmpty(setting))
                cellText._f67b8_.ContentInfo = setting;

            // XmlReader.ReadString joins the element's text and stops at the next markup, leaving
            // the reader positioned there.
            setting = reader.ReadString();
            if (setting != null)
                cellText._f671a_ = setting;

            // Skips anything left inside the text element; returns -1 if the input ends before its
            // end tag.
            while (true)
            {
                if (reader.NodeType == XmlNodeType.EndElement &&
                    depth == reader.Depth)
                    return 0;

                if (reader.Read() == false)
                    return -1;
            }
        }

        /// <summary>
        /// Reads a nested table element into a new Table placed at row and column with the row's
        /// height. The sub-table reads its own columns and rows, then applyColumnWidths shares its
        /// width among them; later, fixTable fits it into the parent's slot through fitToParent. A
        /// negative code from readTable is returned at once, and cell stays unset.
        /// </summary>
        int readSubTable(ref TableCell cell, int column, int row, double height, int colspan, int rowspan, XmlReader reader)
        {
            Table subtab = new Table(row, column, height);
            subtab.RowSpan = rowspan;
            subtab._f62c0_ = colspan;

            _f66ff_(subtab);

            int result = subtab.readTable(reader);

            if (result < 0)
                return result;

            result = subtab.applyColumnWidths();

            cell = subtab;
            return result;
        }

        /// <summary>
        /// Reads borders the same way as readBorders, but into the cell's own CellProperties and
        /// without the inside borders.
        /// </summary>
        int readCellBorders(XmlReader reader, TableCell.CellProperties cellProps)
        {
            int result = 0;

            if (reader.IsEmptyElement)
                return result;

            int depth = reader.Depth;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement &&
                    depth == reader.Depth)
                    return 0;

                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "top")
                    {
                        result = readBorder(ref cellProps.topBorder, reader);

                        if (result != 0)
                            return result;
                    }
                    else if (reader.Name == "left")
                    {
                        result = readBorder(ref cellProps.leftBorder, reader);

                        if (result != 0)
                            return result;
                    }
                    else if (reader.Name == "bottom")
                    {
                        result = readBorder(ref cellProps.bottomBorder, reader);

                        if (result != 0)
                            return result;
                    }
                    else if (reader.Name == "right")
                    {
                        result = readBorder(ref cellProps.rightBorder, reader);

                        if (result != 0)
                            return result;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Creates a LinkCell of type _f5fc8_ when type is "plug", and Cable otherwise, placed and
        /// sized like a text cell; any content is skipped.
        /// </summary>
        int readLinkCell(ref TableCell cell, int column, int row, double height, int colspan, int rowspan, XmlReader reader)
        {
            int result = 0;
            string type = reader.GetAttribute("type");
            cell = new LinkCell(type != null && type.Trim() == "plug" ?
                LineDefinition.Type._f5fc8_ : LineDefinition.Type.Cable);
            cell.Row = row;
            cell.Column = column;
            cell.RowSpan = rowspan;
            cell._f62c0_ = colspan;
            _f66ff_(cell);
            cell.Height = height;

            if (reader.IsEmptyElement)
                return result;

            int depth = reader.Depth;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement &&
                    depth == reader.Depth)
                    return 0;
            }

            return -1;
        }

        int readContacts(XmlReader reader)
        {
            int result = 0;

            if (reader.IsEmptyElement)
                return result;

            int depth = reader.Depth;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement &&
                    depth == reader.Depth)
                    return 0;

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "contact")
                {
                    result = readContact(reader);

                    if (result != 0)
                        return result;
                }
            }

            return -1;
        }

        /// <summary>
        /// Builds one PinConnection from the contact element and adds it to this table. A type of
        /// "make" or "break" picks that type; any other value, or none, gives ChangeOver. An empty
        /// pin or link attribute becomes "\0" while an absent one stays null, so the two cases stay
        /// distinct; link-refs is taken as it is.
        /// </summary>
        int readContact(XmlReader reader)
        {
            int result = 0;
            string type = reader.GetAttribute("type");
            string pin1 = reader.GetAttribute("pin1");
            if (pin1 == "")
                pin1 = "\0";

            string pin2 = reader.GetAttribute("pin2");
            if (pin2 == "")
                pin2 = "\0";

            string pin3 = reader.GetAttribute("pin3");
            if (pin3 == "")
                pin3 = "\0";

            string link = reader.GetAttribute("link");
            if (link == "")
                link = "\0";

            string linkRefs = reader.GetAttribute("link-refs");

            PinConnection contact = new PinConnection(type == "make" ? PinConnection.Type.Make :
                type == "break" ? PinConnection.Type.Break : PinConnection.Type.ChangeOver,
                pin1, pin2, pin3, link, linkRefs);

            // The contact is added before the element's content is skipped.
            addContact(contact);
            if (reader.IsEmptyElement)
                return result;

            int depth = reader.Depth;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement &&
                    depth == reader.Depth)
                    return 0;
            }

            return -1;
        }

        /// <summary>
        /// Reads one cell element and advances column by one. Only positive colspan and rowspan
        /// values are accepted, so a saved covered cell, written with spans of 0, comes back as 1
        /// by 1 and is covered again when fixTable re-merges its anchor. The content element
        /// decides the cell type; with no content, an empty TextBoxCell fills the slot, so every
        /// grid position exists. Borders are collected separately and copied onto the cell
        /// afterwards, since the borders element may come before the content.
        /// </summary>
        int readCell(int row, ref int column, double height, TableCell.RowProperties rowProps, XmlReader reader)
        {
            int result = 0;

            int colspan = 1;
            int rowspan = 1;

            String strSpan = reader.GetAttribute("colspan");
            if (strSpan != null)
            {
                int count = FTools.Tools.string2Int(strSpan);

                if (count > 0)
                    colspan = count;
            }
            strSpan = reader.GetAttribute("rowspan");
            if (strSpan != null)
            {
                int count = FTools.Tools.string2Int(strSpan);

                if (count > 0)
                    rowspan = count;
            }

            TableCell cell = null;

            TableCell.CellProperties props = new TableCell.CellProperties();

            if (!reader.IsEmptyElement)
            {
                int depth = reader.Depth;
                bool closed = false;

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.EndElement &&	depth == reader.Depth)
                    {
                        closed = true;
                        break;
                    }

                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == "text")
                        {
                            result = readTextCell(ref cell, column, row, height, colspan, rowspan, reader);
                            if (result != 0)
                                return result;
                        }
                        else if (reader.Name == "table")
                        {
                            result = readSubTable(ref cell, column, row, height, colspan, rowspan, reader);
                            if (result != 0)
                                return result;
                        }
                        else if (reader.Name == "borders")
                        {
                            result = readCellBorders(reader, props);
                            if (result != 0)
                                return result;
                        }
                        else if (reader.Name == "link-cell")
                        {
                            result = readLinkCell(ref cell, column, row, height, colspan, rowspan, reader);
                            if (result != 0)
                                return result;
                        }
                    }
                }

                if (!closed)
                    return -1;
            }

            if (cell == null)
            {
                cell = new TextBoxCell(row, column);
                cell.RowSpan = rowspan;
                cell._f62c0_ = colspan;
                _f66ff_(cell);
                cell.Height = height;
            }

            if (props.topBorder != null)
                cell.Properties.topBorder = props.topBorder;
            if (props.leftBorder != null)
                cell.Properties.leftBorder = props.leftBorder;
            if (props.rightBorder != null)
                cell.Properties.rightBorder = props.rightBorder;
            if (props.bottomBorder != null)
                cell.Properties.bottomBorder = props.bottomBorder;
            // Row properties hang only on the column 0 cell, which is where getRowProperties reads them.
            if (column == 0)
                cell.RowProps = rowProps;

            // Advances by one per cell element regardless of colspan, because files list every
            // grid position, covered ones included.
            column++;

            return 0;
        }

        /// <summary>
        /// Reads a row element, which must have content, and each cell element inside it. rowProps
        /// is created only when the row has a known style, visible="false" or a template, and only
        /// the column 0 cell receives it. Height falls back to m_defaultRowHeight. Returns 0 both
        /// at the end tag and when the input ends.
        /// </summary>
        int readRow(ref int row, XmlReader reader)
        {
            if (reader.IsEmptyElement)
                return -1;

            TableCell.RowProperties rowProps = null;

            TableCell.Style style = null;
            string strStyle = reader.GetAttribute("style");

            if (strStyle != null)
            {
                strStyle = strStyle.Trim();

                // An unknown style name gives null, and then no row properties are made for it.
                style = getStyle(strStyle);

                if (style != null)
                {
                    rowProps = new TableCell.RowProperties();
                    rowProps._f67e2_ = style;
                }
            }

            strStyle = reader.GetAttribute("visible");

            if (strStyle != null)
            {
                strStyle = strStyle.Trim();

                if (strStyle == "false")
                {
                    if (rowProps == null)
                        rowProps = new TableCell.RowProperties();

                    rowProps._f67e3_ = false;
                }
            }

            double height = m_defaultRowHeight;
            strStyle = reader.GetAttribute("height");
            if (strStyle != null)
            {
                double h = FTools.Tools.string2Double(strStyle);

                if (h > 0.001)
                    height = h;
            }

            strStyle = reader.GetAttribute("template");

            if (strStyle != null)
            {
                if (rowProps == null)
                    rowProps = new TableCell.RowProperties();

                rowProps._f67e1_ = strStyle;
            }

            int result = 0;
            int column = 0;
            int depth = reader.Depth;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement &&
                    depth == reader.Depth)
                {
                    return 0;
                }

                if (reader.NodeType == XmlNodeType.Element &&
                    reader.Name == "cell")
                {
                    result = readCell(row, ref column, height, rowProps, reader);

                    if (result != 0)
                        return result;
                }
            }

            return 0;
        }

        /// <summary>
        /// Reads row elements until the matching end tag and adds one to m_rows per row read. row
        /// is never advanced here, so cells are created with row 0 and get their real Row from
        /// fixTable. The grid position comes only from the order of cells, so each row must hold
        /// exactly as many cell elements as there are column elements.
        /// </summary>
        int readRows(XmlReader reader)
        {
            int result = 0;

            if (reader.IsEmptyElement)
                return result;

            int row = 0;
            int depth = reader.Depth;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement &&
                    depth == reader.Depth)
                    return 0;

                if (reader.NodeType == XmlNodeType.Element &&
                    reader.Name == "row")
                {
                    result = readRow(ref row, reader);

                    if (result != 0)
                        return result;

                    ++m_rows;
                }
            }

            return -1;
        }

        /// <summary>
        /// Reads one link element and adds it to the root table. A type of "plug" gives _f5fc8_
        /// with a level (0 when absent, 1 when negative); any other type gives a Cable with no
        /// level. positions is split on FTools.Tools.POSITION_DELIMITERS with empty entries
        /// dropped, and a link is created only when at least one position remains. Color defaults
        /// to Black, which writeLink also leaves out.
        /// </summary>
        int readLink(XmlReader reader)
        {
            int result = 0;

            LineDefinition.Type type = LineDefinition.Type.Cable;
            int level = 0;

            string strType = reader.GetAttribute("type");
            if (strType != null && strType.Trim() == "plug")
                type = LineDefinition.Type._f5fc8_;

            string strLevel = reader.GetAttribute("level");

            if (strLevel != null && strLevel.Trim() != "")
            {
                level = FTools.Tools.string2Int(strLevel);
                if (level < 0)
                    level = 1;
            }

            Color color = Color.Black;
            string strColor = reader.GetAttribute("color");
            if (strColor != null && strColor.Trim() != "")
                color = FTools.Tools.string2Color(strColor);

            string strPos = reader.GetAttribute("positions");
            if (strPos != null)
            {
                string[] tokens = strPos.Split(FTools.Tools.POSITION_DELIMITERS, StringSplitOptions.RemoveEmptyEntries);
                List<int> positions = null;

                foreach (string tok in tokens)
                {
                    if (positions == null)
                        positions = new List<int>(tokens.Length);
                    positions.Add(FTools.Tools.string2Int(tok));
                }
                if (positions != null)
                {
                    LineDefinition link = type == LineDefinition.Type.Cable ?
                        new LineDefinition(color, positions) :
                        new LineDefinition(level, color, positions);

                    getRootTable().addLink(link);
                }
            }

            if (reader.IsEmptyElement)
                return result;

            int depth = reader.Depth;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement &&
                    depth == reader.Depth)
                {
                    return 0;
                }
            }

            return -1;
        }

        int readLinks(XmlReader reader)
        {
            int result = 0;

            if (reader.IsEmptyElement)
                return result;

            int depth = reader.Depth;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement &&
                    depth == reader.Depth)
                    return 0;

                if (reader.NodeType == XmlNodeType.Element &&
                    reader.Name == "link")
                {
                    result = readLink(reader);

                    if (result != 0)
                        return result;
                }
            }

            return -1;
        }

        /// <summary>
        /// Reads one style element; a style without a name is skipped, but its content is still
        /// consumed. The style is registered on the root through setStyle before its attributes are
        /// filled, replacing any style of that name, and the attributes are stored as parsed, with
        /// no range checks.
        /// </summary>
        int readStyle(XmlReader reader)
        {
            TableCell.Style style = null;

            string name = reader.GetAttribute("name");

            if (name != null)
            {
                name = name.Trim();

                style = new TableCell.Style(name);
                setStyle(name, style);

                name = reader.GetAttribute("font");
                if (name != null)
                    style.FontName = name;
                name = reader.GetAttribute("height");
                if (name != null)
                    style.FontHeight = FTools.Tools.string2Double(name);
                name = reader.GetAttribute("style");
                if (name != null)
                    style.FontStyle = FTools.Tools.string2FontStyle(name);
                name = reader.GetAttribute("color");
                if (name != null)
                    style.FontColor = FTools.Tools.string2Color(name);
                name = reader.GetAttribute("margin-top");
                if (name != null)
                    style._f362d_ = FTools.Tools.string2Double(name);
                name = reader.GetAttribute("margin-left");
                if (name != null)
                    style._f67de_ = FTools.Tools.string2Double(name);
                name = reader.GetAttribute("margin-right");
                if (name != null)
                    style._f362c_ = FTools.Tools.string2Double(name);
                name = reader.GetAttribute("margin-bottom");
                if (name != null)
                    style._f362e_ = FTools.Tools.string2Double(name);
                name = reader.GetAttribute("line-space");
                if (name != null)
                    style.VerticalSpacing = FTools.Tools.string2Double(name);
                name = reader.GetAttribute("cell-space");
                if (name != null)
                    style.HorizontalSpacing = FTools.Tools.string2Double(name);
                name = reader.GetAttribute("grid-color");
                if (name != null)
                    style.GridColor = FTools.Tools.string2Color(name);
                name = reader.GetAttribute("fill-color");
                if (name != null)
                    style.FillColor = FTools.Tools.string2Color(name);
                name = reader.GetAttribute("halign");
                if (name != null)
                {
                    name = name.Trim();

                    if (name == "left")
                        style.Alignment |= FTools.GraphicObject.TableTextShape.Alignment.Left;
                    else if (name == "center")
                        style.Alignment |= FTools.GraphicObject.TableTextShape.Alignment.CenterH;
                    else if (name == "right")
                        style.Alignment |= FTools.GraphicObject.TableTextShape.Alignment.Right;
                }
                name = reader.GetAttribute("valign");
                if (name != null)
                {
                    name = name.Trim();

                    if (name == "top")
                        style.Alignment |= FTools.GraphicObject.TableTextShape.Alignment.Top;
                    else if (name == "center")
                        style.Alignment |= FTools.GraphicObject.TableTextShape.Alignment.CenterV;
                    else if (name == "bottom")
                        style.Alignment |= FTools.GraphicObject.TableTextShape.Alignment.Bottom;
                }
                name = reader.GetAttribute("auto-wrap");
                if (name != null && name.ToLower() == "true")
                    style._f671c_ = true;
            }

            if (reader.IsEmptyElement)
                return 0;

            int depth = reader.Depth;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement &&
                    depth == reader.Depth)
                    return 0;
            }

            return -1;
        }

        /// <summary>
        /// Reads style elements up to the section's end tag; returns -1 if the input ends first.
        /// </summary>
        int readStyles(XmlReader reader)
        {
            int result = 0;

            int depth = reader.Depth;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement &&
                    depth == reader.Depth)
                    return 0;

                if (reader.NodeType == XmlNodeType.Element &&
                    reader.Name == "style")
                {
                    result = readStyle(reader);

                    if (result != 0)
                        return result;
                }
            }

            return -1;
        }

        /// <summary>
        /// Reads the table's attributes, then its child elements in any order until the matching
        /// end tag: borders, columns, rows, links and contacts; other child elements are ignored.
        /// Styles are looked up while reading, so the styles section must come before the table in
        /// the file, which writeTable ensures. Returns 0 at the end tag, the first nonzero code of
        /// a section, or -1 if the input ends first.
        /// </summary>
        int readTable(XmlReader reader)
        {
            int result = 0;
            string strTmp = reader.GetAttribute("style");
            if (strTmp != null)
            {
                strTmp = strTmp.Trim();

                TableCell.Style style = getStyle(strTmp);
                // An unknown style name sets _f67e2_ to null.
                _f67e2_ = style;
            }
            strTmp = reader.GetAttribute("id");
            if (strTmp != null)
            {
                m_id = strTmp;
            }
            strTmp = reader.GetAttribute("type");
            if (strTmp != null && strTmp == "full-contact-image")
                m_type = Table.TableType._e228_;

            strTmp = reader.GetAttribute("width");
            double dTmp;

            if (strTmp != null)
            {
                dTmp = FTools.Tools.string2Double(strTmp);
                // A width that parses to NaN keeps the current _f66f0_.
                if (!double.IsNaN(dTmp))
                    _f66f0_ = dTmp;
            }

            strTmp = reader.GetAttribute("exp-scale-x");

            if (strTmp != null)
            {
                dTmp = FTools.Tools.string2Double(strTmp);
                if (!double.IsNaN(dTmp))
                    relativeWidth = dTmp;
            }

            strTmp = reader.GetAttribute("exp-scale-y");

            if (strTmp != null)
            {
                dTmp = FTools.Tools.string2Double(strTmp);
                if (!double.IsNaN(dTmp))
                    relativeHeight = dTmp;
            }

            strTmp = reader.GetAttribute("line-space");

            if (strTmp != null)
            {
                dTmp = FTools.Tools.string2Double(strTmp);
                verticalOffset = dTmp;
            }

            strTmp = reader.GetAttribute("cell-space");

            if (strTmp != null)
            {
                dTmp = FTools.Tools.string2Double(strTmp);
                horizontalOffset = dTmp;
            }

            int depth = reader.Depth;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && depth == reader.Depth)
                {
                    return 0;
                }

                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "borders")
                    {
                        result = readBorders(reader);

                        if (result != 0)
                            return result;
                    }
                    else if (reader.Name == "columns")
                    {
                        result = readColumns(reader);

                        if (result != 0)
                            return result;
                    }
                    else if (reader.Name == "rows")
                    {
                        result = readRows(reader);

                        if (result != 0)
                            return result;
                    }
                    else if (reader.Name == "links")
                    {
                        result = readLinks(reader);

                        if (result != 0)
                            return result;
                    }
                    else if (reader.Name == "contacts")
                    {
                        result = readContacts(reader);

                        if (result != 0)
                            return result;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Turns m_colWidths into column widths. Entries starting with r or R are weights, and a
        /// weight of 0.01 or less becomes 1; other numbers above 0.1 are absolute widths; anything
        /// else, and blank entries, weigh 1. Relative columns share _f66f0_ minus the absolute sum,
        /// with _f66f0_ raised to at least that sum plus 20; without relative columns, the table
        /// width becomes the absolute sum. Width 300 with "50", "r1", "r2" gives 50, 83.3 and
        /// 166.7, while width 60 with "50", "r1" becomes 70 and gives 50 and 20. Rows must already
        /// exist, since setColumnWidth writes into every row's cell.
        /// </summary>
        int applyColumnWidths()
        {
            double free = 0.0;
            double widthSum = 0;
            double[] colWidths = new double[m_columns];
            int column = 0;

            foreach (string withForRes in m_colWidths)
            {
                string wcol = withForRes.Trim();
                if (wcol != null && wcol.Length > 0)
                {
                    double width;

                    if (wcol[0] == 'r' || wcol[0] == 'R')
                    {
                        width = FTools.Tools.string2Double(wcol.Substring(1));
                        width = width > 0.01 ? width : 1.0;
                        // Relative widths are kept negative until the share per unit is known.
                        colWidths[column] = -width;
                        widthSum += width;

                    }
                    else
                    {
                        width = FTools.Tools.string2Double(wcol);

                        if (width > 0.1)
                        {
                            free += width;
                            colWidths[column] = width;
                        }
                        else
                        {
                            widthSum += 1.0;
                            colWidths[column] = -1;
                        }
                    }
                }
                else
                {
                    widthSum += 1.0;
                    colWidths[column] = -1.0;
                }
                column++;
            }

            if (widthSum > 0.001)
            {
                if (_f66f0_ < free + 20)
                    _f66f0_ = free + 20;

                double dwidth = (_f66f0_ - free) / widthSum;
                column = 0;
                for (; column < m_columns; ++column)
                {
                    if (colWidths[column] < 0.0)
                        colWidths[column] = -colWidths[column] * dwidth;
                }
            }
            else
                _f66f0_ = free;

            column = 0;
            for (; column < m_columns; ++column)
            {
                setColumnWidth(column, colWidths[column]);
            }
            return 0;
        }

        /// <summary>
        /// Walks the document from the current node. A section with type "styles" is read, other
        /// sections are stepped into so their children are scanned, and the first table element is
        /// read and its column widths applied, after which the method returns. Any other element is
        /// also stepped into. Later tables are ignored, and 0 is returned when no table is found.
        /// </summary>
        int readGroup(XmlReader reader)
        {
            int result = 0;

            while (!reader.EOF)
            {
                // MoveToContent skips whitespace, comments and processing instructions to reach
                // the next content node.
                if (reader.MoveToContent() != XmlNodeType.Element)
                {
                    reader.Read();
                    continue;
                }

                if (reader.Name == "section")
                {
                    String type = reader.GetAttribute("type");

                    if (type == null || type.Trim() != "styles")
                    {
                        reader.Read();
                        continue;
                    }

                    result = readStyles(reader);

                    if (result != 0)
                        return result;
                }
                else if (reader.Name == "table")
                {
                    result = readTable(reader);

                    if (result != 0)
                        return result;

                    result = applyColumnWidths();

                    return result;
                }
                else
                    reader.Read();
            }
            return 0;
        }

        /// <summary>
        /// Parses one table from the stream, lays it out with fixTable and expands its contacts.
        /// Any exception gives null. The return code of readGroup is not checked, so a negative
        /// parse code still returns the partly read table. The XmlReader is closed, but with
        /// default settings it leaves the stream open.
        /// </summary>
        public static Table loadTable(Stream stream)
        {
            Table result = new Table();
            XmlReader reader = null;
            try
            {
                reader = XmlReader.Create(stream);

                result.readGroup(reader);
                result.fixTable(false);
                result.expandContacts();
            }
            catch
            {
                result = null;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return result;
        }

        /// <summary>
        /// Writes nothing for a null border. A Black color is left out, matching readBorder, which
        /// keeps the default when no color is given.
        /// </summary>
        void writeBorder(XmlWriter writer, TableCell.Border border, string pos)
        {
            if (border != null)
            {
                writer.WriteStartElement(pos);
                if (border._f675a_ != Color.Black)
                    writer.WriteAttributeString("color", FTools.Tools.color2String(border._f675a_));
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes only the values that are set: font height, margins and spacings when above -0.5,
        /// colors when not Transparent, and font style when not Regular.
        /// </summary>
        void writeStyle(XmlWriter writer, TableCell.Style style)
        {
            writer.WriteStartElement("style");

            writer.WriteAttributeString("name", style.Name);

            if (style.FontName != null)
                writer.WriteAttributeString("font", style.FontName);
            if (style.FontHeight > -0.5)
                writer.WriteAttributeString("height", FTools.Tools.double2String(style.FontHeight));
            if (style.FontStyle != FontStyle.Regular)
                writer.WriteAttributeString("style", FTools.Tools.fontStyle2String(style.FontStyle));
            if (style.FontColor != Color.Transparent)
                writer.WriteAttributeString("color", FTools.Tools.color2String(style.FontColor));

            if (style._f362d_ > -0.5)
                writer.WriteAttributeString("margin-top", FTools.Tools.double2String(style._f362d_));
            if (style._f67de_ > -0.5)
                writer.WriteAttributeString("margin-left", FTools.Tools.double2String(style._f67de_));
            if (style._f362c_ > -0.5)
                writer.WriteAttributeString("margin-right", FTools.Tools.double2String(style._f362c_));
            if (style._f362e_ > -0.5)
                writer.WriteAttributeString("margin-bottom", FTools.Tools.double2String(style._f362e_));

            if (style.VerticalSpacing > -0.5)
                writer.WriteAttributeString("line-space", FTools.Tools.double2String(style.VerticalSpacing));
            if (style.HorizontalSpacing > -0.5)
                writer.WriteAttributeString("cell-space", FTools.Tools.double2String(style.HorizontalSpacing));

            if (style.GridColor != Color.Transparent)
                writer.WriteAttributeString("grid-color", FTools.Tools.color2String(style.GridColor));
            if (style.FillColor != Color.Transparent)
                writer.WriteAttributeString("fill-color", FTools.Tools.color2String(style.FillColor));

            if ((style.Alignment & FTools.GraphicObject.TableTextShape.Alignment.Left) != 0)
                writer.WriteAttributeString("halign", "left");
            if ((style.Alignment & FTools.GraphicObject.TableTextShape.Alignment.CenterH) != 0)
                writer.WriteAttributeString("halign", "center");
            if ((style.Alignment & FTools.GraphicObject.TableTextShape.Alignment.Right) != 0)
                writer.WriteAttributeString("halign", "right");
            if ((style.Alignment & FTools.GraphicObject.TableTextShape.Alignment.Top) != 0)
                writer.WriteAttributeString("valign", "top");
            if ((style.Alignment & FTools.GraphicObject.TableTextShape.Alignment.CenterV) != 0)
                writer.WriteAttributeString("valign", "center");
            if ((style.Alignment & FTools.GraphicObject.TableTextShape.Alignment.Bottom) != 0)
                writer.WriteAttributeString("valign", "bottom");
            if (style._f671c_)
                writer.WriteAttributeString("auto-wrap", "true");

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes every style in the map inside a styles section; Hashtable enumeration does not
        /// follow insertion order.
        /// </summary>
        void writeStyles(XmlWriter writer)
        {
            writer.WriteStartElement("section");
            writer.WriteAttributeString("type", "styles");

            foreach (System.Collections.DictionaryEntry entry in m_styles)
            {
                writeStyle(writer, (TableCell.Style)entry.Value);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Cable links get type "cable"; other links get type "plug" with their Level. Positions
        /// are joined with semicolons, so 3, 7 and 12 become "3;7;12", and the attribute is left
        /// out when there are no positions.
        /// </summary>
        void writeLink(XmlWriter writer, LineDefinition link)
        {
            writer.WriteStartElement("link");

            if (link._f5fa1_ == LineDefinition.Type.Cable)
                writer.WriteAttributeString("type", "cable");
            else
            {
                writer.WriteAttributeString("type", "plug");
                writer.WriteAttributeString("level", link.Level.ToString());
            }

            if (link.Color != Color.Black)
                writer.WriteAttributeString("color", FTools.Tools.color2String(link.Color));

            String positions = null;

            foreach (int pos in link._f675b_)
            {
                if (positions == null)
                    positions = pos.ToString();
                else
                    positions += ";" + pos.ToString();
            }
            if (positions != null)
                writer.WriteAttributeString("positions", positions);

            writer.WriteEndElement();
        }

        /// <summary>
        /// m_links must not be null; writeTable checks this before calling.
        /// </summary>
        void writeLinks(XmlWriter writer)
        {
            writer.WriteStartElement("links");

            foreach (LineDefinition link in m_links)
            {
                writeLink(writer, link);
            }

            writer.WriteEndElement();
        }


        /// <summary>
        /// Every contact gets a type: "break", "make", or "changeover" for all other types. Null
        /// strings are skipped, but a "\0" read from an empty attribute is written as it is.
        /// </summary>
        void writeContact(XmlWriter writer, PinConnection contact)
        {
            writer.WriteStartElement("contact");

            writer.WriteAttributeString("type", contact._f6760_ == PinConnection.Type.Break ? "break" :
                contact._f6760_ == PinConnection.Type.Make ? "make" : "changeover");

            if (contact._f6761_ != null)
                writer.WriteAttributeString("pin1", contact._f6761_);

            if (contact._f6762_ != null)
                writer.WriteAttributeString("pin2", contact._f6762_);

            if (contact._f6763_ != null)
                writer.WriteAttributeString("pin3", contact._f6763_);

            if (contact.Link != null)
                writer.WriteAttributeString("link", contact.Link);

            if (contact._f6764_ != null)
                writer.WriteAttributeString("link-refs", contact._f6764_);

            writer.WriteEndElement();
        }

        void writeContacts(XmlWriter writer)
        {
            writer.WriteStartElement("contacts");

            foreach (PinConnection contact in m_contacts)
            {
                writeContact(writer, contact);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes this table as a table element. A root table also opens the root element, a styles
        /// section when it has styles, and a tables section, which is the layout readGroup expects.
        /// Nested tables are written inside their cell through a recursive call with no id, parent
        /// or width. Columns are written with absolute widths, so a reloaded table has no relative
        /// columns and its width becomes their sum. Every grid cell, covered ones included, gets a
        /// cell element, with any span other than 1 written out.
        /// </summary>
        public int writeTable(XmlWriter writer, string id, string parent, double width)
        {
            bool isBase = ParentTable == null;

            if (isBase)
            {
                writer.WriteStartElement("fluidtools");

                if (m_styles != null && m_styles.Count > 0)
                    writeStyles(writer);

                writer.WriteStartElement("section");
                writer.WriteAttributeString("type", "tables");
            }

            writer.WriteStartElement("table");
            if (m_type == TableType._e228_)
                writer.WriteAttributeString("type", "full-contact-image");
            // Uses m_style's name, and writes no attribute when it has none.
            if (m_style != null && m_style.Name != null)
                writer.WriteAttributeString("style", m_style.Name);
            if (id != null)
                writer.WriteAttributeString("id", id);
            if (parent != null)
                writer.WriteAttributeString("parent", parent);
            if (width > 0.0)
                writer.WriteAttributeString("width", FTools.Tools.double2String(width));


            // Links and contacts are written only on the tables that hold them; links loaded from
            // a file sit on the root.
            if (m_links != null)
                writeLinks(writer);

            if (m_contacts != null)
                writeContacts(writer);

            if (Properties.topBorder != null || Properties.leftBorder != null || Properties.rightBorder != null || Properties.bottomBorder != null || m_borderInnerVert != null || m_borderInnerHor != null)
            {
                writer.WriteStartElement("borders");
                writeBorder(writer, Properties.topBorder, "top");
                writeBorder(writer, Properties.leftBorder, "left");
                writeBorder(writer, Properties.bottomBorder, "bottom");
                writeBorder(writer, Properties.rightBorder, "right");
                writeBorder(writer, m_borderInnerVert, "inside-vertical");
                writeBorder(writer, m_borderInnerHor, "inside-horizontal");
                writer.WriteEndElement();
            }

            writer.WriteStartElement("columns");

            for (int j = 0; j < Columns; ++j)
            {
                writer.WriteStartElement("column");
                writer.WriteAttributeString("width", FTools.Tools.double2String(getColumnWidth(j)));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("rows");

            for (int i = 0; i < Rows; ++i)
            {
                string template = getRowName(i);
                TableCell.Style style = getRowStyle(i);
                TableCell.RowProperties rowProps = getRowProperties(i);

                writer.WriteStartElement("row");
                if (style != null)
                    writer.WriteAttributeString("style", style.Name);
                // A hidden row writes 0 here. readRow does not accept heights up to 0.001, so the
                // row is read back with m_defaultRowHeight and visible="false".
                writer.WriteAttributeString("height", FTools.Tools.double2String(getRowHeight(i)));
                if (template != null)
                    writer.WriteAttributeString("template", template);

                if (rowProps != null && rowProps._f67e3_ == false)
                    writer.WriteAttributeString("visible", "false");

                for (int j = 0; j < Columns; ++j)
                {
                    writer.WriteStartElement("cell");

                    TableCell cell = cellAt(i, j);

                    if (cell._f62c0_ != 1)
                        writer.WriteAttributeString("colspan", cell._f62c0_.ToString());
                    if (cell.RowSpan != 1)
                        writer.WriteAttributeString("rowspan", cell.RowSpan.ToString());

                    if (cell is Table)
                        ((Table)cell).writeTable(writer, null, null, -1.0);
                    else if (cell is TextBoxCell)
                    {
                        TextBoxCell textCell = ((TextBoxCell)cell);
                        TableCell.CellProperties props = textCell.Properties;

                        if (props.topBorder != null || props.leftBorder != null || props.rightBorder != null || props.bottomBorder != null)
                        {
                            writer.WriteStartElement("borders");
                            writeBorder(writer, props.topBorder, "top");
                            writeBorder(writer, props.leftBorder, "left");
                            writeBorder(writer, props.bottomBorder, "bottom");
                            writeBorder(writer, props.rightBorder, "right");
                            writer.WriteEndElement();
                        }

                        // write the contents
                        writer.WriteStartElement("text");

                        if (textCell.FontName != null)
                            writer.WriteAttributeString("font", textCell.FontName);
                        if (textCell.FontHeight > -0.5)
                            writer.WriteAttributeString("height", FTools.Tools.double2String(textCell.FontHeight));
                        if (textCell.FontStyle != FontStyle.Regular)
                            writer.WriteAttributeString("style", FTools.Tools.fontStyle2String(textCell.FontStyle));
                        if (textCell.FontColor != Color.Transparent)
                            writer.WriteAttributeString("color", FTools.Tools.color2String(textCell.FontColor));
                        if (textCell.FillColor != Color.Transparent)
                            writer.WriteAttributeString("fill-color", FTools.Tools.color2String(textCell.FillColor));
                        if (textCell.DataKey != null && textCell.DataKey != "")
                            writer.WriteAttributeString("content", textCell.DataKey);
                        if (textCell.DataValue != null && textCell.DataValue != "")
                            writer.WriteAttributeString("var", textCell.DataValue);


                        FTools.GraphicObject.TableTextShape.Alignment align = textCell.Alignment;

                        // Horizontal and vertical alignment each write only the first set bit, in
                        // the order shown.
                        if ((align & FTools.GraphicObject.TableTextShape.Alignment.Left) != 0)
                            writer.WriteAttributeString("halign", "left");
                        else if ((align & FTools.GraphicObject.TableTextShape.Alignment.CenterH) != 0)
                            writer.WriteAttributeString("halign", "center");
                        else if ((align & FTools.GraphicObject.TableTextShape.Alignment.Right) != 0)
                            writer.WriteAttributeString("halign", "right");
                        if ((align & FTools.GraphicObject.TableTextShape.Alignment.Top) != 0)
                            writer.WriteAttributeString("valign", "top");
                        else if ((align & FTools.GraphicObject.TableTextShape.Alignment.CenterV) != 0)
                            writer.WriteAttributeString("valign", "center");
                        else if ((align & FTools.GraphicObject.TableTextShape.Alignment.Bottom) != 0)
                            writer.WriteAttributeString("valign", "bottom");

                        if (textCell._f671c_)
                            writer.WriteAttributeString("auto-wrap", "true");

                        if (textCell._f671d_)
                            writer.WriteAttributeString("auto-size", "true");

                        if (textCell.IsLink)
                            writer.WriteAttributeString("is-link", "true");

                        if (textCell._f362d_ > -0.5)
                            writer.WriteAttributeString("margin-top", FTools.Tools.double2String(textCell._f362d_));

                        if (textCell._f67de_ > -0.5)
                            writer.WriteAttributeString("margin-left", FTools.Tools.double2String(textCell._f67de_));

                        if (textCell._f362c_ > -0.5)
                            writer.WriteAttributeString("margin-right", FTools.Tools.double2String(textCell._f362c_));

                        if (textCell._f362e_ > -0.5)
                            writer.WriteAttributeString("margin-bottom", FTools.Tools.double2String(textCell._f362e_));

                        if (textCell.BackgroundImage != null)
                            writer.WriteAttributeString("background-image", textCell.BackgroundImage);

                        // The cell text becomes the element's text content, which readTextCell
                        // reads back with ReadString.
                        writer.WriteValue(textCell._f671a_);
                        writer.WriteEndElement();
                    }
                    else if (cell is LinkCell)
                    {
                        writer.WriteStartElement("link-cell");
                        // Only the type is written; position and size come from the slot.
                        writer.WriteAttributeString("type", ((LinkCell)cell).Type == LineDefinition.Type.Cable ? "cable" : "plug");
                        writer.WriteEndElement();
                    }
                    else if (cell is ConnectionCell)
                    {
                        // Written as a contact element whose type is the enum name in lower case,
                        // with pins and link-refs only when not blank; Link is not written here,
                        // unlike in writeContact.
                        PinConnection contact = ((ConnectionCell)cell)._f67c3_;

                        writer.WriteStartElement("contact");

                        writer.WriteAttributeString("type", contact._f6760_.ToString().ToLower());

                        if (contact._f6761_ != null && contact._f6761_ != "")
                            writer.WriteAttributeString("pin1", contact._f6761_);

                        if (contact._f6762_ != null && contact._f6762_ != "")
                            writer.WriteAttributeString("pin2", contact._f6762_);

                        if (contact._f6763_ != null && contact._f6763_ != "")
                            writer.WriteAttributeString("pin3", contact._f6763_);

                        if (contact._f6764_ != null && contact._f6764_ != "")
                            writer.WriteAttributeString("link-refs", contact._f6764_);

                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                } //for cells

                writer.WriteEndElement();	// -- row
            } // for rows

            writer.WriteEndElement();	// -- rows

            writer.WriteEndElement();	// -- table

            if (isBase)
            {
                writer.WriteEndElement();	// -- section

                writer.WriteEndElement();	// -- fluidtools
            }
            return 0;
        }

        /// <summary>
        /// Saves the table XML to the stream with indentation; the root table writes its own Width
        /// as the width attribute.
        /// </summary>
        public int writeTable(Stream stream)
        {
            int result = 0;
            XmlWriter writer = null;
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                // With CheckCharacters off, the writer does not check characters against the XML
                // character range, such as the "\0" values readContact stores.
                settings.CheckCharacters = false;
                settings.CloseOutput = true;

                writer = XmlWriter.Create(stream, settings);

                // The stream is closed along with the writer. An error gives the result -1.
                result = writeTable(writer, null, null, Width);

                writer.Close();
            }
            catch { result = -1; }
            finally
            {
                if (writer != null)
                    writer.Close();
            }

            return result;
        }
        #endregion
        #endregion

        #region FluidTools 1.9 xml-export

        /// <summary>
        /// Opens a symbol element and leaves it open for layer elements. writeSymbolEnd closes it,
        /// and every start needs exactly one end.
        /// </summary>
        static void writeSymbolStart(XmlWriter writer, double width, double height, string symbolIdent)
        {
            writer.WriteStartElement("symbol");
            writer.WriteAttributeString("ident", symbolIdent);
            writer.WriteAttributeString("width", FTools.Tools.double2String(width));
            writer.WriteAttributeString("height", FTools.Tools.double2String(height));
        }

        static void writeSymbolEnd(XmlWriter writer)
        {
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the primitives of obj and all its descendants that sit on the current layer,
        /// children first, at positions shifted by the summed X and Y of their ancestors. Along the
        /// way it records in nextLayer the smallest layer above the current one and in layerMax the
        /// largest layer seen, which exportAsCircuit uses to choose the next pass. Text shapes are
        /// left to writeTextSymbols.
        /// </summary>
        static void writeSymbolGraphics(XmlWriter writer, FTools.GraphicObject obj, double offsetX, double offsetY, ref int layer, ref int nextLayer, ref int layerMax)
        {
            offsetX += obj.X;
            offsetY += obj.Y;

            foreach (FTools.GraphicObject pum in obj._f66f3_)
                writeSymbolGraphics(writer, pum, offsetX, offsetY, ref layer, ref nextLayer, ref layerMax);

            foreach (FTools.GraphicObject.IShapeExport prim in obj._f66f4_)
            {
                if (prim is FTools.GraphicObject.TableTextShape)
                    continue;

                if (layer == prim._f3ec4_)
                    prim._f66f8_(writer, offsetX, offsetY);
                else
                {
                    if (prim._f3ec4_ > layerMax)
                        layerMax = prim._f3ec4_;

                    if (prim._f3ec4_ > layer && prim._f3ec4_ < nextLayer)
                        nextLayer = prim._f3ec4_;
                }
            }

        }

        /// <summary>
        /// Writes one symbol per text shape in depth-first order, children first, naming them sym1,
        /// sym2 and so on through symbolNo. Blank texts are skipped unless outputEmptyText is set.
        /// Each symbol takes the owning object's size, with the text written at 0, 0.
        /// </summary>
        static void writeTextSymbols(XmlWriter writer, FTools.GraphicObject obj, ref int symbolNo, bool outputEmptyText = false)
        {
            foreach (FTools.GraphicObject pum in obj._f66f3_)
                writeTextSymbols(writer, pum, ref symbolNo, outputEmptyText);

            foreach (FTools.GraphicObject.IShapeExport prim in obj._f66f4_)
            {
                if (prim is FTools.GraphicObject.TableTextShape == false)
                    continue;

                FTools.GraphicObject.TableTextShape text = (FTools.GraphicObject.TableTextShape)prim;

                if (outputEmptyText == false && (text._f671a_ == null || text._f671a_.Trim() == ""))
                    continue;

                writeSymbolStart(writer, obj.Width, obj.Height, "sym" + symbolNo++);
                writer.WriteStartElement("symbol-layer");
                prim._f66f8_(writer, 0.0, 0.0);
                writer.WriteEndElement();	// -- symbol-layer

                writeSymbolEnd(writer);
            }
        }

        /// <summary>
        /// Writes a text-box element for each text shape, walking the tree in the same order and
        /// with the same blank test as writeTextSymbols, so that counting symbolNo from 1 again
        /// makes each symbol-ref name the symbol written for the same shape. Positions add the
        /// ancestors' X and Y to the shape's own, starting from 0 rather than from the centred
        /// offset used for the graphics.
        /// </summary>
        static void writeTextBoxes(XmlWriter writer, FTools.GraphicObject obj, double offsetX, double offsetY, ref int objNo, ref int symbolNo, bool outputEmptyText = false)
        {
            offsetX += obj.X;
            offsetY += obj.Y;

            foreach (FTools.GraphicObject inner in obj._f66f3_)
                writeTextBoxes(writer, inner, offsetX, offsetY, ref objNo, ref symbolNo, outputEmptyText);

            foreach (FTools.GraphicObject.IShapeExport prim in obj._f66f4_)
            {
                if (prim is FTools.GraphicObject.TableTextShape == false)
                    continue;

                FTools.GraphicObject.TableTextShape text = (FTools.GraphicObject.TableTextShape)prim;

                if (outputEmptyText == false && (text._f671a_ == null || text._f671a_.Trim() == ""))
                    continue;

                writer.WriteStartElement("text-box");
                // Object names start at O3, after the macro O1 and the component O2 written by
                // exportAsCircuit.
                writer.WriteAttributeString("ident", "O" + objNo++);
                writer.WriteAttributeString("x1", FTools.Tools.double2String(offsetX + text.X));
                writer.WriteAttributeString("y1", FTools.Tools.double2String(offsetY + text.Y));
                writer.WriteAttributeString("width", FTools.Tools.double2String(text.Width));
                writer.WriteAttributeString("height", FTools.Tools.double2String(text.Height));
                writer.WriteAttributeString("symbol-ref", "sym" + symbolNo++);
                writer.WriteAttributeString("auto-size", text._f671d_ ? "true" : "false");
                writer.WriteAttributeString("is-link", text.IsLink ? "true" : "false");
                if (text._f671c_)
                    writer.WriteAttributeString("auto-wrap", "true");

                if (text.BackgroundImage != null)
                    writer.WriteAttributeString("bg-image", text.BackgroundImage);

                writer.WriteAttributeString("parts-list", "false");
                if (text.LinkRefs != null && text.LinkRefs != "")
                    writer.WriteAttributeString("link-refs", text.LinkRefs);

                // user-data is written only when object ids or content info exist, each as a named
                // attribute element.
                if (!(string.IsNullOrEmpty(text.ObjectIds) && string.IsNullOrEmpty(text.ContentInfo)))
                {
                    writer.WriteStartElement("user-data");

                    if (!string.IsNullOrEmpty(text.ObjectIds))
                    {
                        writer.WriteStartElement("attribute");
                        writer.WriteAttributeString("name", "link-refs");
                        writer.WriteAttributeString("value", text.ObjectIds);
                        writer.WriteEndElement();
                    }

                    if (!string.IsNullOrEmpty(text.ContentInfo))
                    {
                        writer.WriteStartElement("attribute");
                        writer.WriteAttributeString("name", "content-info");
                        writer.WriteAttributeString("value", text.ContentInfo);
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }



                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the drawn table in the circuit format. A symbol-graphics section holds the table
        /// graphics as symbol sym0 plus one symbol per text, and a circuit-objects section holds a
        /// macro containing a component for sym0 and a text box per text. _f6709_ and
        /// RebuildPrimitives run first, so the primitives match the current layout. Returns 0, or
        /// -1 when anything throws. CloseOutput stays at its default, so the stream remains open.
        /// </summary>
        public int exportAsCircuit(Stream stream, bool outputEmptyText = false)
        {
            int result = 0;
            XmlWriter writer = null;
            double x = X;
            double y = Y;

            try
            {
                _f6709_();
                RebuildPrimitives();
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.CheckCharacters = false;

                writer = XmlWriter.Create(stream, settings);
                writer.WriteStartElement("fluidtools");
                writer.WriteAttributeString("creator", "FluidTools-Table-Module");

                writer.WriteStartElement("section");
                writer.WriteAttributeString("type", "symbol-graphics");

                // The table is moved to the origin for the export and put back afterwards, also
                // when an exception is thrown.
                X = 0.0;
                Y = 0.0;

                writeSymbolStart(writer, Width, Height, "sym0");

                // Layers are written in ascending order, one symbol-layer per pass, up to the pass
                // for layerMax: primitives on layers 1, 2 and 5 give passes l1, l2 and l5. Layers
                // below 1 are never written, and when nothing lies above layer 1 there is a single
                // pass.
                int layer = 1;
                int nextLayer = int.MaxValue;
                int layerMax = 1;

                for (; ; )
                {
                    nextLayer = int.MaxValue;
                    writer.WriteStartElement("symbol-layer");
                    writer.WriteAttributeString("ident", "l" + layer);
                    // Offsets of half the size put the centre of the table at 0, 0 in the symbol.
                    writeSymbolGraphics(writer, this, -Width / 2.0, -Height / 2.0, ref layer, ref nextLayer, ref layerMax);
                    writer.WriteEndElement();	// -- symbol-layer

                    if (layer == layerMax)
                        break;

                    layer = nextLayer;
                }

                writeSymbolEnd(writer);

                int symbolNo = 1;
                writeTextSymbols(writer, this, ref symbolNo, outputEmptyText);

                writer.WriteEndElement();	// -- section(symbol-graphics)

                writer.WriteStartElement("section");
                writer.WriteAttributeString("type", "circuit-objects");
                writer.WriteStartElement("macro");
                writer.WriteAttributeString("ident", "O1");
                writer.WriteAttributeString("x1", "0");
                writer.WriteAttributeString("y1", "0");
                writer.WriteAttributeString("width", FTools.Tools.double2String(Width));
                writer.WriteAttributeString("height", FTools.Tools.double2String(Height));
                writer.WriteStartElement("component");
                writer.WriteAttributeString("ident", "O2");
                writer.WriteAttributeString("x1", "0");
                writer.WriteAttributeString("y1", "0");
                writer.WriteAttributeString("width", FTools.Tools.double2String(Width));
                writer.WriteAttributeString("height", FTools.Tools.double2String(Height));
                writer.WriteAttributeString("symbol-ref", "sym0");
                writer.WriteEndElement();	// -- component

                int objNo = 3;
                // Restarts at 1 so the text box references line up with the symbols written by
                // writeTextSymbols.
                symbolNo = 1;
                writeTextBoxes(writer, this, 0.0, 0.0, ref objNo, ref symbolNo, outputEmptyText);

                writer.WriteEndElement();	// -- macro

                writer.WriteEndElement();	// -- section(circuit-objects)

                writer.WriteEndElement();	// -- fluidtools

                writer.Close();

                X = x;
                Y = y;
            }

            catch
            {
                X = x;
                Y = y;
                result = -1;
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }

            return result;
        }
        #endregion
    }
}
