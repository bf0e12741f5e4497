/*
 * Keeps a grid of table cells keyed by row and column. A merged cell is stored once at its
 * top-left position, and every other position it covers holds a SubCell that points back to it. A
 * second dictionary maps each stored cell back to its position, and AssignCellToArray keeps the
 * two in step. Named cell styles live in a dictionary in which one name marks the default style,
 * and embedded background images live in an ImageManager. On top of this grid the class copies and
 * inserts sub-tables, merges and splits cells, drags column and row dividers, unifies styles and
 * rewrites attribute links in cell text. It saves itself as an XML element with
 * display-properties, styles, binary-data and tables sections, loads the same layout back after
 * clearing itself, and in nearly every public operation catches all exceptions and reports failure
 * through false, null, an empty value or no effect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using ValdeVan.Common;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Table.Base
{
    public class Table2D : IDisposable, IVisitableByTableVisitor
    {
        /// <summary>
        /// Disposes the image manager on the first call only. The _isDisposed flag turns later
        /// calls, from Dispose or from the finalizer, into no-ops. The disposing flag is not
        /// checked, so both paths dispose the manager.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                this.ImageManager.Dispose();
                _isDisposed = true;
            }
        }
        /// <summary>
        /// dtor
        /// </summary>
        ~Table2D()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above
            Dispose(false);
        }
        /// <summary>
        /// required for finalization. Do not change
        /// </summary>
        public void Dispose()
        {
            // Runs the shared cleanup, then tells the garbage collector to skip the finalizer for
            // an object that has already been cleaned up.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #region fields

        /// <summary>
        /// Column property implementation handed to every ColumnCollection this table builds.
        /// Create and the copy constructor pass it on, so tables made from this one use the same
        /// kind of column properties.
        /// </summary>
        private readonly IColumnProperties m_ColumnPropertiesImplementation = null;            
        /// <summary>
        /// Row property object made by the constructor: either a fresh RowProperties bound to this
        /// table or the result of Create(this) on the caller's object. Every table built from it
        /// calls Create on it again and so gets its own instance.
        /// </summary>
        private readonly IRowProperties m_RowPropertiesImplementation = null;

        /// <summary>
        /// Set by the constructor. The Columns and Rows getters build an empty collection only when
        /// the field is null.
        /// </summary>
        private ColumnCollection m_Columns;
        private RowCollection m_Rows;
        /// <summary>
        /// Main store of cells by position. A position inside the grid with no entry counts as an
        /// empty main cell and gets a TextCell the first time GetMainCell reads it. Positions
        /// covered by a merged cell hold SubCell entries. Entries outside the current bounds can
        /// stay until RemoveNonAccessibleCells runs, which is why the enumerating properties filter
        /// with IsValidPosition.
        /// </summary>
        private Dictionary<Position, CellBase> m_Cells = new Dictionary<Position, CellBase>();
        /// <summary>
        /// Reverse lookup from a stored cell instance to its position, used by GetCellPosition.
        /// AssignCellToArray writes both dictionaries together and RemoveNonAccessibleCells removes
        /// from both, so code that stores cells should go through those methods.
        /// </summary>
        private Dictionary<CellBase, Position> m_CellPositionsHash = new Dictionary<CellBase, Position>();

        /// <summary>
        /// Builds CellBase objects from cell XML elements during LoadCells.
        /// </summary>
        private readonly CellReader m_CellReader;

        /// <summary>
        /// Verwaltung der eingebetteten Bilder
        /// </summary>
        private ImageManager m_ImageManager = new ImageManager();        

        /// <summary>
        /// Stays null until Ident is first read; the getter then replaces it with an empty string.
        /// </summary>
        private string m_Ident = null; //to be initialized by using property
        
        
        /// <summary>
        /// Dictionary of all CellStyles (name->CellStyle) used in table:
        /// </summary>
        private Dictionary<string, CellStyle> m_CellStyles = new Dictionary<string, CellStyle>();

        /// <summary>
        /// Name of default CellStyle. Default is "default".
        /// </summary>
        private string m_DefaultStyleName = "default";
        /// <summary>
        /// Set once Dispose(bool) has run, so the image manager is disposed at most once.
        /// </summary>
        private bool _isDisposed;

        #endregion


        #region public methods

        public string Ident
        {
            get
            {
                // Never yields null: reading turns a null backing value into an empty string.
                // ToXmlElement writes the ident attribute only when the value is not empty.
                return m_Ident ?? (m_Ident = "");
            }
            set
            {
                m_Ident = value;
            }
        }

        /// <summary>
        /// The constructor sets it to an empty string. Saving writes it as the table element's name
        /// attribute only when it is not empty, and loading reads an absent attribute back as an
        /// empty string.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gesamtbreite der Tabelle [in mm]
        /// </summary>
        public double Width => Columns.TotalWidth;

        /// <summary>
        /// Gesamthöhe der Tabelle [in mm]
        /// </summary>
        public double Height => Rows.Height;

        /// <summary>
        /// Gibt die Spalten der Tabelle zurück
        /// </summary>
        public ColumnCollection Columns => m_Columns ?? (m_Columns = new ColumnCollection(this, m_ColumnPropertiesImplementation, 0));

        /// <summary>
        /// Gibt die Zeilen der Tabelle zurück
        /// </summary>
        public RowCollection Rows => m_Rows ?? (m_Rows = new RowCollection(this, m_RowPropertiesImplementation, 0));

        /// <summary>
        /// Gibt den Handle auf die Selektion zurück/bzw. setzt diese
        /// </summary>
        public Selection Selection { get; private set; }

        /// <summary>
        /// Verwaltung der eingebetteten Bilder
        /// </summary>
        public ImageManager ImageManager
        {
            // Dispose acts on whichever manager is set here at that moment. The copy constructor
            // installs a copy of the source table's manager through the setter.
            get
            {
                return m_ImageManager;
            }
            set
            {
                m_ImageManager = value;
            }
        }

        /// <summary>
        /// Dieser Style entspricht dem internen Style with dem Namen "default".
        /// Solange der Name des Default-Styles nicht explizit geändert wird, gilt der Default-Style
        /// auch für alle Zellen, die keinen expliziten Style haben!
        /// </summary>
        public CellStyle CellStyle 
        {
            get
            {
                // Reading this property creates and registers the default style under
                // m_DefaultStyleName when it is missing, so even a getter call can add an entry to
                // m_CellStyles. InitializeDefaultCellStyle and IsEqualTo both go through this
                // path.
                return GetStyle(m_DefaultStyleName) ?? CreateStyle(m_DefaultStyleName);
            }
            set
            {
                // Null or unnamed styles are ignored. Otherwise the given instance, not a copy, is
                // stored under its name and that name becomes the default. A style that was the
                // default before stays in the dictionary under its own name.
                if (value == null || string.IsNullOrEmpty(value.Name))
                {
                    return;
                }

                AddOrUpdateStyle(value);
                m_DefaultStyleName = value.Name;
            }
        }

        /// <summary>
        /// All valid positions that hold a main cell
        /// </summary>
        public IEnumerable<Position> AllValidPositions
        {
            get
            {
                // Walks the stored entries lazily, so positions that were never materialized are
                // not yielded, and the order is the dictionary's. The walk runs over m_Cells
                // itself, so adding entries (for example through GetMainCell on an empty position)
                // during the iteration makes the enumerator throw.
                foreach (KeyValuePair<Position, CellBase> kvp in m_Cells)
                {
                    if (IsValidPosition(kvp.Key) && !(kvp.Value is SubCell))
                    {
                        yield return kvp.Key;
                    }
                }
            }
        }

        /// <summary>
        /// All main cells at valid positions (sub cells excluded)
        /// </summary>
        public IEnumerable<CellBase> AllMainCells
        {
            get
            {
                // Same filter as AllValidPositions but yields the cells. SubCells are dropped, so
                // each merged cell appears once.
                foreach (KeyValuePair<Position, CellBase> kvp in m_Cells)
                {
                    if (IsValidPosition(kvp.Key) && !(kvp.Value is SubCell))
                    {
                        yield return kvp.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Positions of all main cells that span at least one visible column, row by row and
        /// left to right within a row.
        /// </summary>
        public IEnumerable<Position> VisiblePositions
        {
            get
            {
                // Unlike the lazy properties, the matching positions are first copied into a list
                // and then sorted.
                List<Position> positions = new List<Position>();
                foreach (KeyValuePair<Position, CellBase> kvp in m_Cells)
                {
                    if (IsValidPosition(kvp.Key) && !(kvp.Value is SubCell) && IsVisibleCell(kvp.Value))
                    {
                        positions.Add(kvp.Key);
                    }
                }
                // Orders by row, then by column: (1,0), (0,2), (0,1) become (0,1), (0,2), (1,0).
                positions.Sort((a, b) => a.Row != b.Row ? a.Row.CompareTo(b.Row) : a.Column.CompareTo(b.Column));
                return positions;
            }
        }

        /// <summary>
        /// All main cells that span at least one visible column
        /// </summary>
        public IEnumerable<CellBase> AllVisibleCells
        {
            get
            {
                // Not sorted; cells come in the order of AllMainCells.
                foreach (CellBase cell in AllMainCells)
                {
                    if (IsVisibleCell(cell))
                    {
                        yield return cell;
                    }
                }
            }
        }

        /// <summary>
        /// The copy constructor, Clear and CopyDisplayPropertiesFrom each replace it with a fresh
        /// copy. Save and load read and write its fields directly.
        /// </summary>
        public TableDisplayProperties DisplayProperties { get; protected set; } = new TableDisplayProperties();

        /// <summary>
        /// The display properties under the program's short name.
        /// </summary>
        public TableDisplayProperties _f5f1e_ => DisplayProperties;

        /// <summary>
        /// All main cells (sub cells excluded).
        /// </summary>
        public IEnumerable<CellBase> Cells => AllMainCells;

        /// <summary>
        /// All main cells (sub cells excluded).
        /// </summary>
        public IEnumerable<CellBase> MainCells => AllMainCells;
        #endregion

        #region puplic constructors
        /// <summary>
        /// Generischer public Konstruktor
        /// </summary>
        /// <param name="rows">Zeilenzahl</param>
        /// <param name="columns">Spaltenzahl</param>
        public Table2D(int rows, int columns, IColumnProperties columnPropertiesImplementation, IRowProperties rowPropertiesImplementation)
        {
            // Reader for cell XML, used only when LoadCells restores cells.
            m_CellReader = new CellReader();
            // Without a column implementation a plain ColumnProperties is used; a given one is
            // kept as it is.
            m_ColumnPropertiesImplementation = columnPropertiesImplementation ?? new ColumnProperties();
            // Both collections must exist before the cell loop below, because GetMainCell checks
            // positions against them.
            m_Columns = new ColumnCollection(this, m_ColumnPropertiesImplementation, columns);

            // A given row object works as a factory: Create(this) makes the instance that is
            // actually stored, bound to this new table.
            m_RowPropertiesImplementation = rowPropertiesImplementation == null ? new RowProperties(this) : rowPropertiesImplementation.Create(this);            
            m_Rows = new RowCollection(this, m_RowPropertiesImplementation, rows);
            // Fills every position with a TextCell through GetMainCell's create-on-read behaviour.
            // A 2 x 3 table starts with six stored TextCells and no gaps.
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    GetMainCell(r, c); //to create actual text cells in table
                }
            }

            Name = "";

            // Creates the default style through the CellStyle getter and sets its built-in values.
            // This runs after the cells exist.
            InitializeDefaultCellStyle();
            // The selection is built last and only here, so the copy constructor gets a new empty
            // selection rather than the source's.
            Selection = new Selection(this);
        }

        /// <summary>
        /// Standard-Konstruktor, Tabelle wird erzeugt mit angegebener Zeilen- und Spaltenanzahl,
        /// Zellen sind mit leeren TextCells gefüllt
        /// </summary>
        /// <param name="rows"></param>
        /// <param name="columns"></param>
        public Table2D(int rows, int columns)
            : this(rows, columns, null,null)
        {
        }

        /// <summary>
        /// Empty Table
        /// </summary>
        public Table2D()
            : this(0, 0, null, null)
        {
        }

        /// <summary>
        /// Copy-Konstruktor (copy data only, selection not copied)
        /// </summary>
        /// <param name="table"></param>
        protected Table2D(Table2D table)
            : this(table.Rows.Count, table.Columns.Count, table.m_ColumnPropertiesImplementation, table.m_RowPropertiesImplementation)
        {
            // The chained constructor has already produced a table of the same size filled with
            // fresh TextCells. The remaining steps overwrite metadata, styles, geometry and cells
            // from the source.
            m_Ident = table.Ident;
            Name = table.Name;
            DisplayProperties = table.DisplayProperties.CreateCopy();
            // Goes through the CellStyle setter, so the copied default style is registered under
            // its name and that name becomes this table's default.
            CellStyle = table.CellStyle.CreateCopy();
            // Replaces the manager from the field initializer with a copy of the source's, so
            // embedded images referenced by copied cells resolve in this table too.
            ImageManager = table.ImageManager.CreateCopy();

            // Copies every named style. A name already present, including the default just set, is
            // overwritten by a fresh copy, and m_DefaultStyleName keeps the name set by the
            // CellStyle setter.
            CopyStylesFrom(table);

            for (int i = 0; i < Columns.Count; i++)
            {
                // Column and row properties are copied one by one into the slots the chained
                // constructor created, so widths, heights and visibility match the source.
                Columns[i] = table.Columns[i].CreateCopy();
            }

            for (int i = 0; i < Rows.Count; i++)
            {
                Rows[i] = table.Rows[i].CreateCopy();
            }

            foreach (KeyValuePair<Position, CellBase> kvp in table.m_Cells)
            {
                // SubCells are skipped because SetCell on the merged main cell recreates them over
                // its whole span.
                if (kvp.Value is SubCell)
                {
                    continue;
                }

                // SetCell stores its own copy of each cell, so the two tables share no cell
                // instances. Source entries outside the bounds are refused by SetCell's position
                // check.
                SetCell(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// Copy-Konstruktor (copy data only, selection not copied)
        /// </summary>
        public Table2D CreateCopy()
        {
            // Always dispatches to the protected copy constructor, so the result is a Table2D even
            // when called on a derived table.
            Table2D copy = new Table2D(this);
            return copy;            
        }
        #endregion

        #region public static methods

        public static Table2D CreateFromXmlFile(string filename)
        {
            // Starts from an empty 0 x 0 table with default property implementations. Any load
            // failure, whether returned or thrown, is ignored, and the table comes back in
            // whatever state Load left it, which may be cleared or only partly filled.
            Table2D table = new Table2D(0, 0);
            try
            {
                table.Load(filename);
            }
            catch (Exception) { }

            return table;
        }

        public Table2D CreateFromXmlString(string xml)
        {
            // Although this is an instance method, it builds a default 0 x 0 table and does not
            // use this table's property implementations. A null or empty string yields that empty
            // table, and XML that fails to parse is swallowed the same way.
            Table2D table = new Table2D(0, 0);
            try
            {
                if (!string.IsNullOrEmpty(xml))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    table.Load(doc.DocumentElement);
                }
            }
            catch (Exception) { }

            return table;
        }

        public Table2D CreateFromClipboardText(string text)
        {
            try
            {
                // Stays null for null or empty text, which is then returned as the result. Any
                // exception also yields null.
                Table2D table = null;
                if (!string.IsNullOrEmpty(text))
                {
                    // Text counts as a grid when it contains a tab or Environment.NewLine exactly;
                    // line breaks of another form are not treated as row separators.
                    if (text.Contains("\t") || text.Contains(Environment.NewLine))
                    {
                        // Leading and trailing CR and LF are trimmed first, so a final line break
                        // does not add an empty row. Each remaining line becomes one row.
                        string[] rows = text.Trim('\r', '\n').Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                        int numberOfRows = rows.Length;
                        int numberOfColumns = 1;
                        foreach (string row in rows)
                        {
                            // Counts tabs by comparing lengths and adds one. "a\tb\tc" has length
                            // 5, and 3 without tabs, so it gives 3 columns. The widest line sets
                            // the column count.
                            int columnsInRow = row.Length - row.Replace("\t", "").Length + 1;
                            if (columnsInRow > numberOfColumns)
                            {
                                numberOfColumns = columnsInRow;
                            }
                        }

                        // Create gives the new table this table's row and column implementations
                        // and fills it with empty TextCells, so short lines leave their trailing
                        // cells empty. For lines "a\tb" and "c" the table is 2 x 2 and (1,1) stays
                        // empty.
                        table = Create(numberOfRows, numberOfColumns);

                        for (int i = 0; i < rows.Length; i++)
                        {
                            string[] columns = rows[i].Split(new char[] { '\t' });
                            for (int j = 0; j < columns.Length; j++)
                            {
                                // Each field becomes a new TextCell; SetCell stores a copy of it.
                                TextCell itemToPaste = new TextCell { Content = columns[j] };
                                table.SetCell(i, j, itemToPaste);
                            }
                        }
                    }
                    else
                    {
                        // Plain text with neither a tab nor a line break becomes a 1 x 1 table
                        // holding the whole text.
                        table = Create(1, 1);
                        TextCell itemToPaste = new TextCell { Content = text };
                        table.SetCell(0, 0, itemToPaste);
                    }
                }

                return table;
            }
            catch (Exception) { }

            return null;
        }
        #endregion

        #region public non-static methods

        public Table2D Create(int rows, int columns)
        {
            try
            {
                // The new table is built from this table's column and row implementations. Its
                // constructor calls Create on the row implementation again, for the new table.
                return new Table2D(rows, columns, m_ColumnPropertiesImplementation, m_RowPropertiesImplementation);
            }
            catch (Exception) { }

            return null;
        }

        public bool IsValidPosition(int row, int column)
        {
            try
            {
                // Both indices are checked by the collections. An exception there counts as
                // invalid.
                return Rows.IsValidIndex(row) && Columns.IsValidIndex(column);
            }
            catch (Exception) { }

            return false;
        }

        public bool IsValidPosition(Position position)
        {
            return IsValidPosition(position.Row, position.Column);
        }

        public bool IsValidRange(Range range)
        {
            return IsValidRange(range.StartRow, range.StartColumn, range.EndRow, range.EndColumn);
        }

        public bool IsValidRange(int rowStart, int columnStart, int rowEnd, int columnEnd)
        {
            // Checks only the two corner positions of the range.
            return IsValidPosition(rowStart, columnStart) && IsValidPosition(rowEnd, columnEnd);
        }

        public bool IsValidMainCell(int row, int column)
        {
            return IsValidMainCell(new Position(row, column));
        }

        public bool IsValidMainCell(Position position)
        {
            try
            {
                if (!IsValidPosition(position))
                {
                    return false;
                }

                // A valid position without an entry counts as a main cell, because GetMainCell
                // would create a TextCell there.
                if (!m_Cells.ContainsKey(position))
                {
                    return true;                    
                }

                if (!(m_Cells[position] is SubCell))
                {
                    return true;                    
                }
            }
            catch (Exception) { }

            return false;
        }

        public bool IsSubCell(int row, int column)
        {
            return IsSubCell(new Position(row, column));
        }

        public bool IsSubCell(Position position)
        {
            try
            {
                // Does not check bounds. A stored SubCell outside the current grid still reports
                // true, and a position with no entry reports false.
                if (m_Cells.ContainsKey(position) && m_Cells[position] is SubCell)
                {
                    return true;
                }
            }
            catch (Exception) { }

            return false;
        }

        public bool IsMergedCell(int row, int column)
        {
            return IsMergedCell(new Position(row, column));
        }

        public bool IsMergedCell(Position position)
        {
            try
            {
                // Reports the stored cell's own IsMergedCell flag. A position without an entry is
                // not merged.
                if (m_Cells.ContainsKey(position) && m_Cells[position].IsMergedCell)
                {
                    return true;
                }
            }
            catch (Exception) { }

            return false;
        }
        /// <summary>
        /// A cell is considered visible as long as not all
        /// of the columns it spans are hidden.
        /// </summary>
        private bool IsVisibleCell(CellBase cell)
        {
            // Counts hidden columns among those the cell spans. A cell in column 2 with ColSpan 3
            // covers columns 2 to 4; if columns 2 and 4 are hidden the count is 2, not 3, so the
            // cell is visible.
            return Columns.GetNumberOfHiddenColumnsBetween(cell.Column, cell.Column + cell.ColSpan - 1) != cell.ColSpan;            
        }


        /// <summary>
        /// Gibt die Zelle. in der der angegebene Punkt liegt zurück
        /// Achtung: Wird diese Methode verwendet, wird eine leere Zelle erzeugt und im Array abgelegt, wenn der angegebene Punkt kein Inhalt hat
        /// </summary>
        /// <returns></returns>
        public CellBase GetMainCell(int row, int column)
        {
            return GetMainCell(new Position(row, column));
        }

        /// <summary>
        /// Achtung: Wird diese Methode verwendet, wird eine leere Zelle erzeugt und im Array abgelegt, wenn die angegebene Position kein Inhalt hat
        /// </summary>
        public CellBase GetMainCell(Position position)
        {
            try
            {
                // Outside the grid the result is null.
                if (!IsValidPosition(position))
                {
                    return null;
                }

                if (m_Cells.TryGetValue(position, out CellBase cell) && cell != null)
                {
                    // A SubCell position resolves to the merged cell it belongs to, so every
                    // position inside a merged area returns the same main cell.
                    return cell is SubCell subCell ? subCell.Parent : cell;
                }

                // A missing or null entry is filled with a new TextCell, which is stored. Even
                // read-only callers such as IsEqualTo or
                // CorrectRangeSoThatItFullyContainsMergedCells therefore materialize cells.
                cell = new TextCell();
                AssignCellToArray(position, cell);
                return cell;
            }
            catch (Exception) { }

            // On an exception the caller gets a SubCell with no parent that is not stored in the
            // table, rather than null.
            return new SubCell(null);
        }

        /// <summary>
        /// Setzt eine Zelle des Arrays auf den gegebenen Parameter "newCell"
        /// </summary>
        public bool SetCell(Position cellPosition, CellBase newCell)
        {
            try
            {
                // Refuses null cells, SubCells, positions outside the grid and merged cells whose
                // span would leave the grid. Each refusal returns false without changing anything.
                if (newCell == null)
                {                    
                    return false;
                }

                if (newCell is SubCell)
                {
                    return false;
                }

                if (!IsValidPosition(cellPosition))
                {
                    return false;
                }

                // A cell at (3,1) with RowSpan 2 and ColSpan 3 also needs (4,3) to be valid.
                if (newCell.IsMergedCell && !IsValidRange(cellPosition.Row, cellPosition.Column, cellPosition.Row + newCell.RowSpan - 1, cellPosition.Column + newCell.ColSpan - 1))
                {
                    return false;
                }

                // The table stores a copy, so later changes to newCell do not reach the table.
                // Callers that need the stored instance fetch it with GetMainCell.
                CellBase cell = newCell.CreateCopy();
                AssignCellToArray(cellPosition, cell);

                if (cell.IsMergedCell)
                {
                    // The span is filled with SubCells pointing at the stored copy. Whatever was
                    // stored at those positions is overwritten, and no preserved-cells dictionary
                    // is kept.
                    AssignSubcellsToArray(cell, null);
                }

                return true;
            }
            catch (Exception) { }

            return false;
        }

        public bool SetCell(int row, int column, CellBase newCell)
        {
            return SetCell(new Position(row, column), newCell);
        }

        private void AssignCellToArray(Position cellPosition, CellBase newCell)
        {
            try
            {
                // Sets the cell's back-reference first; GetCellPosition refuses cells whose Table
                // is a different table.
                newCell.Table = this;
                m_Cells[cellPosition] = newCell;

                // Removing before adding lets an instance that moves, as in SwapCells, update its
                // position instead of failing on a duplicate key.
                m_CellPositionsHash.Remove(newCell);
                m_CellPositionsHash.Add(newCell, cellPosition);
            }
            catch (Exception) { }
        }

        internal void RemoveNonAccessibleCells()
        {
            try
            {
                // Entries are collected first and removed afterwards, because a Dictionary cannot
                // be changed while it is being enumerated.
                List<KeyValuePair<Position, CellBase>> keysToRemove = new List<KeyValuePair<Position, CellBase>>();
                foreach (KeyValuePair<Position, CellBase> kvp in m_Cells)
                {
                    if (!IsValidPosition(kvp.Key))
                    {
                        keysToRemove.Add(kvp);
                    }
                }

                foreach (KeyValuePair<Position, CellBase> kvp in keysToRemove)
                {
                    m_Cells.Remove(kvp.Key);
                    // The matching reverse entry is dropped too, so GetCellPosition no longer
                    // finds cells that fell outside the grid.
                    m_CellPositionsHash.Remove(kvp.Value);
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Empty in this class; derived tables can override it to react after a column is removed.
        /// </summary>
        public virtual void AfterColumnRemoval(int columnIndexOfColumnThatWasRemoved)
        {
        }

        /// <summary>
        /// Empty in this class; derived tables can override it to react after a column is inserted.
        /// </summary>
        public virtual void AfterColumnInsertion(int columnIndexOfNewColumn)
        {
        }

        /// <summary>
        /// Exchanges the cells at two positions; a position without a cell moves as a gap. Used to
        /// shift the cells when a column is inserted or removed.
        /// </summary>
        internal void SwapCells(int row1, int column1, int row2, int column2)
        {
            Position first = new Position(row1, column1);
            Position second = new Position(row2, column2);
            // Nothing moves if either position is outside the grid.
            if (!IsValidPosition(first) || !IsValidPosition(second)) return;

            m_Cells.TryGetValue(first, out CellBase firstCell);
            m_Cells.TryGetValue(second, out CellBase secondCell);
            // Both entries are removed before they are reassigned so that a gap really moves. If
            // only the first position held a cell, afterwards the second holds it and the first
            // has no entry.
            m_Cells.Remove(first);
            m_Cells.Remove(second);
            if (secondCell != null) AssignCellToArray(first, secondCell);
            if (firstCell != null) AssignCellToArray(second, firstCell);
        }

        internal void HandleCellSplitOnCellRowsInsertion(int sourceRow, int sourceColumn, int targetRow, int targetColumn)
        {
            Position source = new Position(sourceRow, sourceColumn);
            Position target = new Position(targetRow, targetColumn);

            if (!IsValidPosition(source) || !IsValidPosition(target)) return;  //0000537: Exception on inserting a new header row in CIRC Table
            if (!m_Cells.ContainsKey(source)) return;                           //0002103: crash on doing double click on splitted symbol in circuit

            // Moves the source cell to the target, overwriting whatever the target held, and
            // leaves the source without an entry, so a later GetMainCell there creates a fresh
            // TextCell.
            AssignCellToArray(target, m_Cells[source]);
            m_Cells.Remove(source);
        }
              
        public bool GetCellPosition(CellBase cell, out Position position)
        {
            // The out value is (0,0) whenever the method returns false, so callers must check the
            // result rather than the position.
            position = new Position(0, 0);

            try
            {
                // Cells that belong to another table, or to none, are refused before the lookup.
                if (cell == null || cell.Table != this)
                {
                    return false;
                }

                return m_CellPositionsHash.TryGetValue(cell, out position);
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Liefert alle Texte von Textzellen (aktuell sind diese in einem Array zu liefern)
        /// </summary>
        public string[] GetAllFixedTexts()
        {
            try
            {
                // The dictionary serves only as a set that drops duplicate lines; its values are
                // never read.
                Dictionary<string, int> texts = new Dictionary<string, int>();
                foreach (CellBase cell in AllVisibleCells)
                {
                    // Link cells are skipped. Only string content counts; other content types are
                    // ignored.
                    if (cell.IsLink)
                    {
                        continue;
                    }

                    string content = cell.Content as string;
                    if (content == null)
                    {
                        continue;
                    }

                    // Only the whole content is trimmed before it is split at Environment.NewLine,
                    // with empty lines dropped, so inner lines keep their own leading or trailing
                    // spaces. Contents "A", newline, "B" in one cell and "B" in another yield A
                    // and B once each.
                    string[] tokens = content.Trim().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                    for (int j = 0; j < tokens.Length; j++)
                    {
                        string lineText = tokens[j];
                        if (!texts.ContainsKey(lineText))
                        {
                            texts.Add(lineText, 0);
                        }                        
                    }
                }

                string[] fixedTexts = new string[texts.Keys.Count];
                texts.Keys.CopyTo(fixedTexts, 0);
                return fixedTexts;
            }
            catch (Exception) { }

            // An exception yields an empty array, never null.
            return new string[0];
        }

        /// <summary>
        /// Removes the 'IsLink' flag from all empty cells
        /// </summary>
        public void RemoveIsLinkFlagFromEmptyCells()
        {
            try
            {
                foreach (CellBase cell in AllVisibleCells)
                {
                    if (!cell.IsLink)
                    {
                        continue;
                    }

                    // Only visible link cells are checked. Content that is not a string, or a
                    // string of only whitespace, counts as empty and clears the flag.
                    string text = cell.Content as string;
                    if (text == null || string.IsNullOrEmpty(text.Trim()))
                    {
                        cell.IsLink = false;
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Updates the Item-links of a symbol based upon the updatedItemInfos
        /// </summary>
        /// <param name="updatedAttributeInfoCollection"></param>
        /// <returns></returns>
        public void UpdateAttributeLinks(UpdatedAttributeLinkInfoCollection updatedAttributeInfoCollection, char multiTokenDelimiter = default)
        {
            try
            {
                // A null or empty update collection leaves every cell untouched.
                if (updatedAttributeInfoCollection == null) 
                {
                    return; 
                }
                
                if (updatedAttributeInfoCollection.IsEmpty) 
                {
                    return; 
                }

                //for each link cell:
                foreach (CellBase cell in AllMainCells)
                {
                    // Only main cells that are flagged as links, are TextCells and hold string
                    // content are processed. Unlike the other text helpers, cells in hidden
                    // columns are included.
                    if (!cell.IsLink) 
                    { 
                        continue; 
                    }

                    TextCell tCell = cell as TextCell;
                    if (tCell == null) 
                    { 
                        continue; 
                    }

                    string content = tCell.Content as string;
                    if (content == null) 
                    { 
                        continue; 
                    }

                    bool contentChanged = false;
                    // Lines are split without dropping empty ones, so index j matches the cell's
                    // per-line link reference slot.
                    string[] tokens = content.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                    for (int j = 0; j < tokens.Length; j++)
                    {
                        if (string.IsNullOrWhiteSpace(tokens[j]))
                        {
                            continue;
                        }

                        // With the default delimiter, the NUL character, a line normally contains
                        // no delimiter and is handled as one token.
                        if (!tokens[j].Contains(multiTokenDelimiter.ToString()))
                        {
                            // A stored reference above zero makes GetTokenWithUpdatedContent look
                            // up by object id; otherwise it looks up by the line text. The line is
                            // trimmed before the call, so an updated line is written back without
                            // its former surrounding whitespace.
                            long linkReference = tCell.GetLinkReference(j);
                            string newContent = GetTokenWithUpdatedContent(updatedAttributeInfoCollection, tokens[j].Trim(), ref linkReference, out bool linkUpdated);
                            if (linkUpdated)
                            {
                                tokens[j] = newContent;
                                tCell.SetLinkReference(j, linkReference);
                                contentChanged = true;
                            }
                        }
                        else
                        {
                            //add separate handling for multi token cells: e.g.: link-display formatting: "$capacity$ / $capacity$" or "(n = $capacity$ , Q = $lotSize$)" etc.
                            //separate by quotes (which may result from composing rule)
                            string[] partTokens = ValdeVan.Common.StringHelper.QuotedSplit(tokens[j], multiTokenDelimiter, StringSplitOptions.None);
                            // Each part has its own reference slot (j, k). Parts are passed
                            // untrimmed, so GetTokenWithUpdatedContent puts each part's leading
                            // and trailing whitespace back around its new text.
                            for (int k = 0; k < partTokens.Length; k++)
                            {
                                long linkReference = tCell.GetLinkReference(j, k);                                
                                string newContent = GetTokenWithUpdatedContent(updatedAttributeInfoCollection, partTokens[k], ref linkReference, out bool linkUpdated);
                                if (linkUpdated)
                                {
                                    partTokens[k] = newContent;
                                    tCell.SetLinkReference(j, k, linkReference);
                                    contentChanged = true;
                                }
                            }
                            // The parts are joined back with the same delimiter whether or not any
                            // of them changed; only contentChanged decides whether the cell is
                            // rewritten.
                            tokens[j] = string.Join(multiTokenDelimiter.ToString(), partTokens);
                        }
                    }
                    if (contentChanged)
                    {
                        // Content is written back only when at least one token changed, with the
                        // lines joined by Environment.NewLine.
                        cell.Content = string.Join(Environment.NewLine, tokens);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Liefert einen Bereich der Tabelle als neue Tabelle zurück
        /// </summary>
        public Table2D GetSubTable(int rowStart, int columnStart, int rowEnd, int columnEnd)
        {
            return GetSubTable(new Range(rowStart, columnStart, rowEnd, columnEnd));
        }

        /// <summary>
        /// Liefert einen Bereich der Tabelle als neue Tabelle zurück
        /// </summary>
        public Table2D GetSubTable(Range range)
        {
            try
            {
                // An invalid range yields null, and so does an exception.
                if (IsValidRange(range))
                {
                    // The range grows until no merged cell sticks out of it. If (1,1) lies inside
                    // a 2 x 2 merged cell rooted at (0,0), asking for (1,1)-(1,1) returns a 2 x 2
                    // sub-table starting at (0,0).
                    Range subTableRange = CorrectRangeSoThatItFullyContainsMergedCells(range);                    
                    // Create gives a table of the final size, filled with empty TextCells and
                    // using this table's property implementations.
                    Table2D subTable = Create(subTableRange.RowCount, subTableRange.ColumnCount);
                    
                    // Rows, columns, cells and then images are copied. Images come last because
                    // they are found through the main cells already placed in the sub-table.
                    CopyRowsFromTo(subTableRange, subTable);
                    CopyColumnsFromTo(subTableRange, subTable);
                    CopyMainCellsFromTable(subTableRange, subTable);                    
                    CopyImagesFromTable(subTable);

                    return subTable;
                }
            }
            catch (Exception) { }

            return null;
        }

        public Table2D InsertSubTable(Table2D subTable, Position insertionPosition, bool ignoreMergedCells = false)
        {
            try
            {
                Range insertionRange;                
                // Only a Success result goes ahead. Any other result, or an exception, returns
                // null without writing cell content.
                if (ValidateSubTableInsertion(subTable, insertionPosition, out insertionRange, out bool insertScalar) == SubTableInsertionResult.Success)
                {                    
                    // Snapshot of the target area before writing, which is returned to the caller.
                    // GetSubTable widens it to whole merged cells, so it can be larger than
                    // insertionRange.
                    Table2D tableBeforeInsert = GetSubTable(insertionRange);
                    
                    // Walks only the sub-table's stored main-cell positions, each offset from
                    // insertionPosition to find its target.
                    foreach (Position localInsertPosition in subTable.AllValidPositions)
                    {
                        //entscheidung auf ignoreMergedCells wird getroffen, ob das zu ersetzende bereich merged cells enthält.
                        //wenn ein bereich angeben wird (also == enthält merged cell), warte diesen grundsätzlich nicht und füge in den merged cell ein.
                        //wenn skalar eingefügt wird (insert-scalar) und wenn ein merged cell vorhanden ist wird ebenfalls in den merged cell eingefügt.
                        //wenn ein skalar eingefügt wird an einer stelle, wo kein merged cell ist, wird der wert an der stelle ersetzt.
                        if (ignoreMergedCells || insertScalar)
                        {
                            // Content-only mode: the target keeps its own formatting and span and
                            // takes only the content, the link flag and the background image.
                            // Targets outside the grid, or covered by another merged cell, are
                            // skipped because IsValidMainCell is false there.
                            if (IsValidMainCell(insertionPosition.Offset(localInsertPosition)))
                            {
                                CellBase source = subTable.GetMainCell(localInsertPosition);
                                CellBase target = this.GetMainCell(insertionPosition.Offset(localInsertPosition));
                                target.Content = source.CopyContent();
                                target.IsLink = source.IsLink;
                                target.BackgroundImage = source.BackgroundImage;
                            }
                        }
                        else
                        {
                            // Full mode replaces the target with a copy of the source cell, span
                            // included. SetCell refuses positions or spans that leave the grid.
                            this.SetCell(insertionPosition.Offset(localInsertPosition), subTable.GetMainCell(localInsertPosition));
                        }
                    }

                    // The snapshot is returned even if some individual writes were skipped.
                    return tableBeforeInsert;
                }
            }
            catch (Exception) { }

            return null;
        }
        /// <summary>
        /// Überprüft, ob das angegebene subTable in die Master-Tabelle an der angegebenen Position eingefügt werden kann
        /// </summary>
        /// <returns></returns>
        private SubTableInsertionResult ValidateSubTableInsertion(Table2D subTable, Position insertionPosition, out Range insertionRange, out bool insertScalar)
        {
            // Both out values are set before any check, so on failure callers see insertScalar
            // false and a one-cell range.
            insertScalar = false;
            insertionRange = new Range(insertionPosition, insertionPosition);
            if (subTable == null)
            {
                return SubTableInsertionResult.InvalidArguments;
            }

            if (!IsValidPosition(insertionPosition))
            {
                return SubTableInsertionResult.InvalidInsertionPosition;
            }

            // Counts the stored main cells of the sub-table. A count of 1 marks a single value,
            // which may be pasted where a block would not fit.
            var subTablePositionCount = 0;
            foreach (var position in subTable.AllValidPositions)
            {
                subTablePositionCount++;
            }

            // The target area has the sub-table's full size: a 2 x 3 sub-table at (5,0) covers
            // (5,0)-(6,2).
            insertionRange = new Range(insertionPosition, insertionPosition.Offset(subTable.Rows.Count - 1, subTable.Columns.Count - 1));

            // Widening the range shows whether the target area would cut through merged cells.
            // This call also stores TextCells at any positions in the area that had no entry.
            Range insertionRangeTemp = CorrectRangeSoThatItFullyContainsMergedCells(insertionRange);

            // A block that would cut merged cells is refused, while a single value becomes a
            // scalar paste into the cell at the insertion position.
            if (insertionRange != insertionRangeTemp)
            {
                //prüfen ob der bereich, der eingefügt werden soll, eine Kopie ist (numebr of one)
                if (subTablePositionCount == 1)
                {
                    insertScalar = true;
                }
                else 
                {
                    return SubTableInsertionResult.NotPossibleWithMergedCells;
                }
            }

            // The bounds check comes after the merge check. In a 6-row table the 2 x 3 block at
            // (5,0) needs row 6 and fails with NotEnoughSpaceAtTarget, whereas a single value
            // shrinks the range to the insertion cell.
            if (!IsValidRange(insertionRange))
            {
                if (subTablePositionCount == 1)
                {
                    insertionRange = new Range(insertionPosition, insertionPosition);
                    insertScalar = true;
                }
                else
                {
                    return SubTableInsertionResult.NotEnoughSpaceAtTarget;
                }

            }   //wenn position spalten oder zeilen merged cells hat im ziel skalar einfügen.

            return SubTableInsertionResult.Success;
        }

        /// <summary>
        /// Überprüft, ob das angegebene subTable in die Master-Tabelle an der angegebenen Position eingefügt werden kann
        /// </summary>
        /// <returns>
        ///  If <see cref="SubTableInsertionResult.Success"/> is returned, it is assured that
        ///  <see cref="Table2D.InsertSubTable(Table2D, Position, bool)"/> can be called with
        ///  <c>ignoreMergedCells</c> set to <c>false</c>.
        /// </returns>
        public SubTableInsertionResult CheckSubTableInsertion(Table2D subTable, Position insertionPosition)
        {
            // Runs the same validation as InsertSubTable, including its side effect of
            // materializing empty target cells, and discards the range and the scalar flag.
            return ValidateSubTableInsertion(subTable, insertionPosition, out _, out _);
        }

        /// <summary>
        /// Copiert die Zeilen aus dem angegebenen Bereich in das übergebene subTable
        /// </summary>
        /// <param name="range"></param>
        /// <param name="subTable"></param>
        private void CopyRowsFromTo(Range range, Table2D subTable)
        {
            // The local index is the source index minus the range start: with a range starting at
            // row 4, row 6 lands in row 2 of the sub-table.
            for (int rowToCopy = range.Start.Row; rowToCopy <= range.End.Row; rowToCopy++)
            {
                subTable.Rows[rowToCopy - range.Start.Row] = this.Rows[rowToCopy].CreateCopy();
            }
        }

        /// <summary>
        /// Copiert die Spalten aus dem angegebenen Bereich in das übergebene subTable
        /// </summary>
        /// <param name="range"></param>
        /// <param name="subTable"></param>
        private void CopyColumnsFromTo(Range range, Table2D subTable)
        {
            // Same mapping for columns: with a range starting at column 1, column 3 lands in
            // column 2.
            for (int columnToCopy = range.Start.Column; columnToCopy <= range.End.Column; columnToCopy++)
            {
                subTable.Columns[columnToCopy - range.Start.Column] = this.Columns[columnToCopy].CreateCopy();
            }
        }

        /// <summary>
        /// Kopiert die MainCells aus dem angegebenen Bereich in die übergebene subTable
        /// </summary>
        private void CopyMainCellsFromTable(Range subTableRange, Table2D subTable)
        {
            foreach (Position positionToCopy in subTableRange.Positions)
            {
                // SubCell positions are skipped; SetCell on the merged main cell recreates them in
                // the sub-table.
                if (!this.IsSubCell(positionToCopy))
                {
                    // Offsetting by minus the start moves positions to the sub-table's origin:
                    // (3,2) in a range starting at (2,1) becomes (1,1). The cell is copied here
                    // and again inside SetCell.
                    subTable.SetCell(positionToCopy.Offset(-subTableRange.Start), this.GetMainCell(positionToCopy).CreateCopy());
                }
            }
        }

        private void CopyImagesFromTable(Table2D subTable)
        {
            foreach (var mainCell in subTable.AllMainCells)
            {
                // Only embedded images are transferred. The image data is fetched from this
                // table's manager and registered under the same name in the sub-table's manager.
                if (mainCell.BackgroundImage != null && mainCell.BackgroundImage.IsEmbedded)
                {
                    subTable.ImageManager.InsertEmbeddedImage(this.ImageManager.GetImage(mainCell.BackgroundImage), mainCell.BackgroundImage.Name);
                }
            }
        }

        /// <summary>
        /// Erweitert den angegebenen Bereich so lange, bis er alle darin liegenden
        /// Merged Cells vollständig enthält, und gibt ihn zurück.
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public Range CorrectRangeSoThatItFullyContainsMergedCells(Range range)
        {
            try
            {
                int startRow = range.StartRow;
                int startColumn = range.StartColumn;
                int endRow = range.EndRow;
                int endColumn = range.EndColumn;

                // GetMainCell resolves SubCells to their merged parent, so any covered position
                // contributes the parent's full span. Positions outside the grid return null and
                // are skipped.
                foreach (Position position in range.Positions)
                {
                    CellBase cell = this.GetMainCell(position);
                    if (cell == null)
                    {
                        continue;
                    }

                    if (cell.Row < startRow)
                    {
                        startRow = cell.Row;
                    }
                    if (cell.Column < startColumn)
                    {
                        startColumn = cell.Column;
                    }
                    // A cell's bottom-right is at Row + RowSpan - 1 and Column + ColSpan - 1, so a
                    // cell at (1,1) spanning 2 x 3 reaches (2,3).
                    if ((cell.Row + cell.RowSpan - 1) > endRow)
                    {
                        endRow = cell.Row + cell.RowSpan - 1;
                    }
                    if ((cell.Column + cell.ColSpan - 1) > endColumn)
                    {
                        endColumn = cell.Column + cell.ColSpan - 1;
                    }
                }

                Range extendedRange = new Range(startRow, startColumn, endRow, endColumn);
                // Widening can bring new merged cells into the range, so the method repeats on the
                // wider range until a pass changes nothing.
                if (range.Equals(extendedRange))
                {
                    return extendedRange;
                }

                return CorrectRangeSoThatItFullyContainsMergedCells(extendedRange);
            }
            catch (Exception) { }

            // On an exception the original range is returned unchanged.
            return range;
        }


        /// <summary>
        /// Provides comparing with all items and all styles (order of styles neglected)
        /// </summary>
        public bool IsEqualTo(Table2D table)
        {
            try
            {
                if (table == null)
                {
                    return false;
                }

                // Reference equality short-circuits. After that the method compares name, display
                // properties, default style, every named style by key, rows, columns and finally
                // each cell, returning false at the first difference.
                if (table == this)
                {
                    return true;
                }

                if (!string.Equals(Name, table.Name, StringComparison.Ordinal))
                {
                    return false;
                }

                if (!DisplayProperties.IsEqualTo(table.DisplayProperties))
                {
                    return false;
                }

                // Reading CellStyle creates the default style in either table if it was missing,
                // and this happens before the style counts below are compared.
                if (CellStyle == null && table.CellStyle != null)
                {
                    return false;
                }

                if (CellStyle != null && !CellStyle.IsEqualTo(table.CellStyle))
                {
                    return false;
                }

                if (m_CellStyles.Count != table.m_CellStyles.Count)
                {
                    return false;
                }

                // Style order does not matter because styles are matched by name; equal counts
                // plus every key being found means both tables hold the same names.
                foreach (string key in m_CellStyles.Keys)
                {
                    if (!table.m_CellStyles.ContainsKey(key))
                    {
                        return false;
                    }

                    if (!m_CellStyles[key].IsEqualTo(table.m_CellStyles[key]))
                    {
                        return false;
                    }
                }

                if (!Rows.IsEqualTo(table.Rows))
                {
                    return false;
                }

                if (!Columns.IsEqualTo(table.Columns))
                {
                    return false;
                }

                // Cells are compared position by position through GetMainCell. Empty positions are
                // therefore materialized in both tables, and a merged cell is compared once for
                // each position it covers.
                for (int row = 0; row < Rows.Count; row++)
                {
                    for (int column = 0; column < Columns.Count; column++)
                    {
                        CellBase myCell = GetMainCell(row, column);

                        if (myCell != null)
                        {
                            if (!myCell.IsEqualTo(table.GetMainCell(row, column), true))
                            {
                                return false;
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Kopiert nur die Display Properties von anderer Tabelle
        /// </summary>
        /// <param name="other"></param>
        public void CopyDisplayPropertiesFrom(Table2D other)
        {
            try
            {
                if (other != null)
                {
                    // Takes a copy, so later changes in either table stay separate.
                    DisplayProperties = other.DisplayProperties.CreateCopy();
                }
            }
            catch (Exception) { }
        }

        public CellStyle CreateStyle(string name)
        {
            try
            {
                // A null or empty name yields null. Otherwise a fresh style replaces any existing
                // style of that name, so calling this for a name already in use discards that
                // style's settings.
                if (!string.IsNullOrEmpty(name))
                {
                    CellStyle newStyle = new CellStyle(name);

                    if (m_CellStyles == null)
                    {
                        m_CellStyles = new Dictionary<string, CellStyle>();
                    }

                    m_CellStyles[name] = newStyle;
                    return newStyle;
                }
            }
            catch (Exception) { }

            return null;
        }

        public CellStyle GetStyle(string name)
        {
            try
            {
                // Returns the stored instance itself, so changes to it affect the table directly.
                // Unknown, null or empty names yield null.
                if (!string.IsNullOrEmpty(name) && m_CellStyles != null && m_CellStyles.ContainsKey(name))
                {
                    return m_CellStyles[name];
                }
            }
            catch (Exception) { }

            return null;
        }

        public void AddOrUpdateStyle(CellStyle style)
        {
            try
            {
                if (m_CellStyles == null)
                {
                    m_CellStyles = new Dictionary<string, CellStyle>();
                }

                // Stores the given instance, not a copy, replacing any style with the same name.
                // Null or unnamed styles are ignored.
                if (style != null && !string.IsNullOrEmpty(style.Name))
                {
                    m_CellStyles[style.Name] = style;
                }
            }
            catch (Exception) { }
        }

        public void CopyStylesFrom(Table2D other)
        {
            try
            {
                // Adds copies of all of the other table's styles, replacing styles with the same
                // name; styles that only this table has are kept. A null other table ends in the
                // swallowed exception, and nothing changes.
                foreach (CellStyle style in other.m_CellStyles.Values)
                {
                    AddOrUpdateStyle(style.CreateCopy());
                }
            }
            catch (Exception) { }
        }

        public bool ApplyUniformStyle(TableStyleChangeParams styleChangeParams)
        {
            if (styleChangeParams == null)
            {
                return false;
            }

            try
            {
                bool styleChanged = false;

                // Snapshot of the default style, used after this block to decide whether anything
                // changed.
                CellStyle oldDefaultStyle = CellStyle.CreateCopy();

                // The default style takes each value from the parameters only when the matching
                // Apply flag is set.
                if (styleChangeParams.ApplyFontColor)
                {
                    CellStyle.FontColor = styleChangeParams.FontColor;
                }

                if (styleChangeParams.ApplyBorderColor)
                {
                    CellStyle.BorderColor = styleChangeParams.BorderColor;
                }

                if (styleChangeParams.ApplyFontFamily)
                {
                    CellStyle.FontFamily = styleChangeParams.FontFamily;
                }

                // The font size changes only when it differs from the current size by more than
                // 0.1.
                if (styleChangeParams.ApplyFontSize && Math.Abs(CellStyle.FontSize - styleChangeParams.FontSize) > 0.1)
                {
                    // Scale factor for the optional geometry scaling. Going from 10 to 12 points
                    // gives 1.2, so a 5 mm row becomes 6 mm and a 40 mm column becomes 48 mm.
                    double factor = styleChangeParams.FontSize / CellStyle.FontSize;

                    CellStyle.FontSize = styleChangeParams.FontSize;

                    if (styleChangeParams.ApplyScalingToTableGeometry)
                    {
                        foreach (IRowProperties row in Rows)
                        {
                            row.Height = row.Height * factor;
                        }

                        foreach (IColumnProperties column in Columns)
                        {
                            column.Width = column.Width * factor;
                        }
                    }
                }

                //eigenschaft im style geändert?
                if (!oldDefaultStyle.IsEqualTo(CellStyle))
                {
                    styleChanged = true;
                }

                //StyleNames holen
                foreach (KeyValuePair<string, CellStyle> kvp in m_CellStyles)
                {
                    //default Style bereits geändert
                    if (string.Equals(kvp.Key, m_DefaultStyleName, StringComparison.Ordinal))
                    {
                        continue;
                    }

                    // Every other named style is not set to the parameter values. Instead, for
                    // each Apply flag that is set, the matching attribute is reset to the value
                    // from CellStyle.DefaultStyle.
                    if (kvp.Value != null)
                    {
                        // A copy taken before the changes lets IsEqualTo detect whether this style
                        // actually changed.
                        CellStyle oldStyle = kvp.Value.CreateCopy();

                        if (styleChangeParams.ApplyFontColor)
                        {
                            kvp.Value.FontColor = CellStyle.DefaultStyle.FontColor;
                        }

                        if (styleChangeParams.ApplyBorderColor)
                        {
                            kvp.Value.BorderColor = CellStyle.DefaultStyle.BorderColor;
                        }

                        if (styleChangeParams.ApplyFontFamily)
                        {
                            kvp.Value.FontFamily = CellStyle.DefaultStyle.FontFamily;
                        }

                        if (styleChangeParams.ApplyFontSize)
                        {
                            kvp.Value.FontSize = CellStyle.DefaultStyle.FontSize;
                        }

                        if (!oldStyle.IsEqualTo(kvp.Value))
                        {
                            styleChanged = true;
                        }
                    }
                }

                //cell style holen
                foreach (CellBase cell in AllMainCells)
                {
                    // Cells with their own style get the same reset as the named styles, plus the
                    // font style from the parameters. They count as changed only if their style
                    // now differs from its snapshot.
                    if (cell.HasCellStyle)
                    {
                        CellStyle oldStyle = cell.CellStyle.CreateCopy();

                        if (styleChangeParams.ApplyFontColor)
                        {
                            cell.CellStyle.FontColor = CellStyle.DefaultStyle.FontColor;
                        }

                        if (styleChangeParams.ApplyBorderColor)
                        {
                            cell.CellStyle.BorderColor = CellStyle.DefaultStyle.BorderColor;
                        }

                        if (styleChangeParams.ApplyFontFamily)
                        {
                            cell.CellStyle.FontFamily = CellStyle.DefaultStyle.FontFamily;
                        }

                        if (styleChangeParams.ApplyFontSize)
                        {
                            cell.CellStyle.FontSize = CellStyle.DefaultStyle.FontSize;
                        }

                        if (styleChangeParams.ApplyCellFontStyle)
                        {
                            cell.CellStyle.FontStyle = styleChangeParams.FontStyle;
                        }

                        if (!oldStyle.IsEqualTo(cell.CellStyle))
                        {
                            styleChanged = true;
                        }
                    }
                    else
                    {
                        // For cells without their own style, the font style is written through
                        // cell.CellStyle and always counted as a change, without comparing old and
                        // new values.
                        if (styleChangeParams.ApplyCellFontStyle)
                        {
                            cell.CellStyle.FontStyle = styleChangeParams.FontStyle;
                            styleChanged = true;
                        }
                    }


                    // When border colour is applied, the border colours of every main cell are
                    // reset. ApplyDefaultBordersColor reports whether it changed anything.
                    if (styleChangeParams.ApplyBorderColor && cell.Borders.ApplyDefaultBordersColor())
                    {
                        styleChanged = true;
                    }
                }

                // True if the default style, any named style, any cell style or any border
                // changed. False is also returned when an exception interrupts, possibly after
                // some changes were already made.
                return styleChanged;
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Gets properties of the style(s) used in this table
        /// </summary>
        /// <param name="usedTableStyles">assures that entries contained in the contained-collections 
        /// will not be duplicated. I.e. all collections are checked already for containing the given values. 
        /// If the value given is contained already in the respective collection, the collection is unchanged.
        /// But if the value is not contained, it will be added to the respective collection.
        /// </param>
        /// <returns></returns>
        public bool CollectUsedTableStyles(ref UsedTableStyles usedTableStyles)
        {
            try
            {
                foreach (CellBase cell in AllMainCells)
                {
                    // The effective style of each main cell adds each of its values to the
                    // matching collection only if that value is not there yet. Cells with no
                    // effective style add nothing.
                    CellStyle cellStyle = cell.GetEffectiveCellStyle();
                    if (cellStyle != null)
                    {
                        if (!usedTableStyles.UsedFontColors.Contains(cellStyle.FontColor))
                        {
                            usedTableStyles.UsedFontColors.Add(cellStyle.FontColor);
                        }

                        if (!usedTableStyles.UsedBorderColors.Contains(cellStyle.BorderColor))
                        {
                            usedTableStyles.UsedBorderColors.Add(cellStyle.BorderColor);
                        }

                        if (!usedTableStyles.UsedFontFamilies.Contains(cellStyle.FontFamily))
                        {
                            usedTableStyles.UsedFontFamilies.Add(cellStyle.FontFamily);
                        }

                        double fontSize = Math.Round(cellStyle.FontSize, 2); //round to two digits in order to compensate for example: 10 - 10.0000000001
                        if (!usedTableStyles.UsedFontSizes.Contains(fontSize))
                        {
                            usedTableStyles.UsedFontSizes.Add(fontSize);
                        }

                        if (!usedTableStyles.UsedFontStyles.Contains(cellStyle.FontStyle))
                        {
                            usedTableStyles.UsedFontStyles.Add(cellStyle.FontStyle);
                        }
                        
                        //borders separatly!
                        foreach (Color borderColor in cell.Borders.GetUsedBorderColors())
                        {
                            // Colours used by the cell's individual borders go into the same list
                            // as the styles' border colours.
                            if (!usedTableStyles.UsedBorderColors.Contains(borderColor))
                            {
                                usedTableStyles.UsedBorderColors.Add(borderColor);
                            }
                        }

                        
                    }                                        
                }

                // True on completion. A null collection, or any other exception, gives false.
                return true;
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Versucht den Tabellen-Style einheitlich zu machen, falls möglich.
        /// Probiert alle Attribute aus.
        /// </summary>
        public bool UnifyStyles()
        {
            try
            {
                // Starts from empty collections so that only this table's values are counted.
                UsedTableStyles usedTableStyles = new UsedTableStyles();
                if (!CollectUsedTableStyles(ref usedTableStyles))
                {
                    return false;
                }

                // Geometry scaling is switched off, so unifying the font size never resizes rows
                // or columns.
                TableStyleChangeParams changeParams = new TableStyleChangeParams { ApplyScalingToTableGeometry = false };

                // An attribute is unified only when the main cells use exactly one distinct value
                // for it. If every cell is 10 pt, FontSize is set to 10; with both 10 and 12 in
                // use, the size parameter is left unset.
                if (usedTableStyles.UsedFontColors.Count == 1)
                {
                    changeParams.FontColor = usedTableStyles.UsedFontColors[0];
                }

                if (usedTableStyles.UsedBorderColors.Count == 1)
                {
                    changeParams.BorderColor = usedTableStyles.UsedBorderColors[0];
                }

                if (usedTableStyles.UsedFontFamilies.Count == 1)
                {
                    changeParams.FontFamily = usedTableStyles.UsedFontFamilies[0];
                }

                if (usedTableStyles.UsedFontSizes.Count == 1)
                {
                    changeParams.FontSize = usedTableStyles.UsedFontSizes[0];
                }

                // Returns ApplyUniformStyle's result, including its false when nothing changed.
                return ApplyUniformStyle(changeParams);
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Erase source path of embedded backgroun images (no need to write them into the file)
        /// </summary>
        public void EraseSourcePathsOfEmbeddedBackgroundImages()
        {
            try
            {
                // Only visible main cells are processed, so embedded images in cells whose columns
                // are all hidden keep their source path.
                foreach (CellBase cell in AllVisibleCells)
                {
                    if (cell.BackgroundImage != null && cell.BackgroundImage.IsEmbedded)
                    {
                        cell.BackgroundImage.SourcePath = null;
                    }
                }
            }    
            catch (Exception) { }    
        }
        #region Merge Methods

        /// <summary>
        /// Mergt die angegebenen Zellen
        /// </summary>
        /// <param name="range">Range welche die zu mergenden Zellen beschreibt</param>   
        public Dictionary<Position, CellBase> Merge(int rowStart, int columnStart, int rowEnd, int columnEnd)
        {
            return Merge(new Range(rowStart, columnStart, rowEnd, columnEnd));
        }

        /// <summary>
        /// Mergt die angegebenen Zellen
        /// </summary>
        /// <param name="range">Range welche die zu mergenden Zellen beschreibt</param>   
        public Dictionary<Position, CellBase> Merge(Range range)
        {
            // Collects the main cells that the merge overwrites, keyed by position; the dictionary
            // can be passed to Split to put them back. It is returned empty when nothing was
            // merged.
            Dictionary<Position, CellBase> preservedCells = new Dictionary<Position, CellBase>();

            try
            {
                // An invalid range returns the empty dictionary and changes nothing.
                if (!IsValidRange(range))
                {
                    return preservedCells;
                }

                // The root is the main cell at the range start. If the start lies inside an
                // existing merged cell, GetMainCell returns that cell's root instead, and that
                // root may lie outside the range.
                CellBase rootCell = GetMainCell(range.Start);
                if (rootCell == null)
                {
                    return preservedCells;
                }

                // The root keeps its left border only when the range is one row high, when its
                // height equals the root's current RowSpan, or when every cell in the first column
                // has the same left border; otherwise the border is cleared.
                if (!IsMergedVertically(range))
                {
                    rootCell.Borders.Left = null;
                }

                // The same rule applies to the top border, checked along the first row against the
                // root's ColSpan.
                if (!IsMergedHorizontally(range))
                {
                    rootCell.Borders.Top = null;
                }

                // When the whole last row shares one bottom border, the root takes the bottom-left
                // cell's bottom border; otherwise its bottom border is cleared. The right border
                // is handled the same way using the top-right cell and the last column.
                if (!IsSameBottomBorder(range))
                {
                    rootCell.Borders.Bottom = null;
                }
                else
                {
                    CellBase bottomLeftCell = GetMainCell(range.EndRow, range.StartColumn);
                    if (bottomLeftCell != null)
                    {
                        rootCell.Borders.Bottom = bottomLeftCell.Borders.Bottom;
                    }
                }

                if (!IsSameRightBorder(range))
                {
                    rootCell.Borders.Right = null;
                }
                else
                {
                    CellBase rightTopCell = GetMainCell(range.StartRow, range.EndColumn);
                    if (rightTopCell != null)
                    {
                        rootCell.Borders.Right = rightTopCell.Borders.Right;
                    }
                }

                // Resize sets the span before the SubCells are placed, because
                // AssignSubcellsToArray reads the root's Row, Column and spans to find the covered
                // area. Merging (0,0)-(1,1) puts SubCells at (0,1), (1,0) and (1,1), and their
                // former main cells go into preservedCells.
                rootCell.Resize(range.RowCount, range.ColumnCount);
                AssignSubcellsToArray(rootCell, preservedCells);                
            }
            catch (Exception) { }

            return preservedCells;
        }

        private bool IsMergedHorizontally(Range range)
        {
            // A single-column range, or one exactly as wide as the root's current ColSpan, passes
            // without any border check.
            if (range.ColumnCount == 1)
            {
                return true;
            }

            CellBase rootCell = GetMainCell(range.Start);
            if (rootCell == null)
            {
                return false;
            }

            if (range.ColumnCount == rootCell.ColSpan)
            {
                return true;
            }

            // The loop stops at the first main cell in the first row whose top border differs from
            // the root's. The method returns the negation of the flag, so true means every top
            // border matched.
            CellBorder topBorder = rootCell.Borders.Top;
            bool colSpanAllowed = false;

            foreach (Position position in range.FirstRowPositions)
            {
                CellBase cell = GetMainCell(position);
                if (cell != null && !cell.Borders.Top.IsEqualTo(topBorder))
                {
                    colSpanAllowed = true;
                    break;
                }
            }

            return !colSpanAllowed;
        }

        private bool IsMergedVertically(Range range)
        {
            if (range.RowCount == 1)
            {
                return true;
            }

            CellBase rootCell = GetMainCell(range.Start);
            if (rootCell == null)
            {
                return false;
            }

            if (range.RowCount == rootCell.RowSpan)
            {
                return true;
            }

            CellBorder borderLeft = rootCell.Borders.Left;
            bool rowSpanAllowed = false;

            // Same test as for the top border, applied to the left borders down the first column.
            foreach (Position position in range.FirstColumnPositions)
            {
                CellBase cell = GetMainCell(position);
                if (cell != null && !cell.Borders.Left.IsEqualTo(borderLeft))
                {
                    rowSpanAllowed = true;
                    break;
                }
            }

            return !rowSpanAllowed;
        }

        private bool IsSameBottomBorder(Range range)
        {
            if (range.ColumnCount == 1)
            {
                return true;
            }

            // The reference is the bottom-left cell. For a single-column range, or one exactly as
            // wide as that cell's ColSpan, the border counts as shared without any check.
            CellBase cell1 = GetMainCell(range.EndRow, range.StartColumn);
            if (cell1 == null)
            {
                return false;
            }

            if (range.ColumnCount == cell1.ColSpan)
            {
                return true;
            }

            CellBorder borderBottom = cell1.Borders.Bottom;
            bool colSpanAllowed = false;

            // Compares the bottom border of every main cell in the last row with the reference
            // border.
            foreach (Position position in range.LastRowPositions)
            {
                CellBase cell = GetMainCell(position);
                if (cell != null && !cell.Borders.Bottom.IsEqualTo(borderBottom))
                {
                    colSpanAllowed = true;
                    break;
                }
            }

            return !colSpanAllowed;
        }

        private bool IsSameRightBorder(Range range)
        {
            if (range.RowCount == 1)
            {
                return true;
            }

            // The reference is the top-right cell. Its right border is compared down the last
            // column, and the row count decides the shortcut.
            CellBase cell1 = GetMainCell(range.StartRow, range.EndColumn);
            if (cell1 == null)
            {
                return false;
            }

            if (range.RowCount == cell1.RowSpan)
            {
                return true;
            }

            CellBorder borderRight = cell1.Borders.Right;
            bool colSpanAllowed = false;

            foreach (Position position in range.LastColumnPositions)
            {
                CellBase cell = GetMainCell(position);
                if (cell != null && !cell.Borders.Right.IsEqualTo(borderRight))
                {
                    colSpanAllowed = true;
                    break;
                }
            }

            return !colSpanAllowed;
        }

        private void AssignSubcellsToArray(CellBase mergedCell, Dictionary<Position, CellBase> preservedCells)
        {            
            // The covered area comes from the merged cell's own Row, Column and spans, so the cell
            // must already report its position and final span.
            Range rangeToSubcell = new Range(mergedCell.Row, mergedCell.Column, mergedCell.Row + mergedCell.RowSpan - 1, mergedCell.Column + mergedCell.ColSpan - 1); //Bereich ohne Cell                        
            foreach (Position subCellPosition in rangeToSubcell.Positions)
            {
                if (subCellPosition != rangeToSubcell.Start) //Start-Position ist nicht SubCell, muss Cell := "mergedCell" bleiben.
                {   
                    // Only positions that still hold a main cell are recorded, and GetMainCell
                    // first creates a TextCell at an empty one. Positions that were already
                    // SubCells of an earlier merge are not recorded.
                    if (preservedCells != null && IsValidMainCell(subCellPosition))
                    {
                        preservedCells.Add(subCellPosition, GetMainCell(subCellPosition));
                    }
                    // Each covered position gets its own SubCell pointing to the merged cell,
                    // replacing whatever was stored there.
                    AssignCellToArray(subCellPosition, new SubCell(mergedCell));
                }    
            }
        }

        #endregion

        /// <summary>
        /// Setzt die SubCell an der angegebenen Position auf eine TextCell zurück
        /// </summary>
        /// <param name="position"></param>
        /// <param name="preservedCells">The SubCells will be replaced by <paramref name="preservedCells"/>, if given, otherwise by <see cref="TextCell"/>s.</param>

        public bool Split(Position position, Dictionary<Position, CellBase> preservedCells)
        {
            try
            {
                if (!IsValidPosition(position))
                {
                    return false;
                }

                // Every position inside a merged area resolves to the same root, so a split can be
                // requested from any covered position.
                CellBase rootCell = GetMainCell(position);
                // The full area of the merge is taken from the root before the root is resized.
                Range mergedFullRange = new Range(rootCell.Row, rootCell.Column, rootCell.Row + rootCell.RowSpan - 1, rootCell.Column + rootCell.ColSpan - 1);

                List<Position> subcellPositions = new List<Position>(mergedFullRange.Positions);
                subcellPositions.Remove(mergedFullRange.Start);
                // The root shrinks to 1 x 1 before the other positions are refilled, so it no
                // longer spans the positions that SetCell writes next.
                rootCell.Resize(1, 1);

                foreach (Position subPosition in subcellPositions)
                {
                    CellBase newMainCell;

                    // Preserved cells from Merge are used as they were. Positions not in the
                    // dictionary, or all positions when none is given, get an empty TextCell.
                    if (preservedCells != null && preservedCells.ContainsKey(subPosition))
                    {
                        newMainCell = preservedCells[subPosition];
                    }
                    else
                    {
                        newMainCell = new TextCell();
                    }

                    // Without preserved cells, each new cell inherits the root's background colour
                    // and the outer borders on the edges it lies on. For a 2 x 2 merge at (0,0),
                    // (0,1) gets top and right, (1,0) gets left and bottom, and (1,1) gets right
                    // and bottom.
                    if (preservedCells == null)
                    {
                        newMainCell.BackgroundColor = rootCell.BackgroundColor;

                        if (subPosition.Column == mergedFullRange.Start.Column && rootCell.Borders.HasLeftBorder)
                        {
                            newMainCell.Borders.Left = rootCell.Borders.Left;
                        }
                        if (subPosition.Column == mergedFullRange.End.Column && rootCell.Borders.HasRightBorder)
                        {
                            newMainCell.Borders.Right = rootCell.Borders.Right;
                        }
                        if (subPosition.Row == mergedFullRange.Start.Row && rootCell.Borders.HasTopBorder)
                        {
                            newMainCell.Borders.Top = rootCell.Borders.Top;
                        }
                        if (subPosition.Row == mergedFullRange.End.Row && rootCell.Borders.HasBottomBorder)
                        {
                            newMainCell.Borders.Bottom = rootCell.Borders.Bottom;
                        }
                    }

                    // SetCell stores a copy, so the preserved instances themselves are not placed
                    // in the table.
                    SetCell(subPosition, newMainCell);
                }

                if (preservedCells == null)
                {
                    // The root's bottom and right edges now belong to other cells, so those
                    // borders are removed when the merge spanned more than one row or column.
                    if (mergedFullRange.End.Row - mergedFullRange.Start.Row > 0)
                    {
                        rootCell.Borders.Bottom = null;
                    }

                    if (mergedFullRange.End.Column - mergedFullRange.Start.Column > 0)
                    {
                        rootCell.Borders.Right = null;
                    }
                }
                // A cell that was not merged still returns true: its area is 1 x 1, and nothing is
                // refilled.
                return true;
            }
            catch (Exception) { }

            return false;
        }
        #region Geometry Editing
		
		/// <summary>
        /// Checks whether given point is on or near an edge of this table.
        /// As Start and End are not always where they should be, we have to check the whole table-rect
        /// </summary>
        public virtual PointOnEdgeResult PointOnEdge(Point point, int epsilon)
        {
            try
            {
                // A negative tolerance, a point further than the tolerance to the left of or above
                // the origin, or a table without rows or columns reports None.
                if (epsilon < 0)
                {
                    return PointOnEdgeResult.None;
                }

                if (point.X + epsilon < 0 || point.Y + epsilon < 0)
                {
                    return PointOnEdgeResult.None;
                }

                if (Columns == null || Rows == null)
                {
                    return PointOnEdgeResult.None;
                }

                if (Columns.Count == 0 || Rows.Count == 0)
                {
                    return PointOnEdgeResult.None;
                }

                // Both flags can be set: a point that matches both a column edge and a row edge
                // gives NearVerticalEdge | NearHorizontalEdge, value 3.
                PointOnEdgeResult result = PointOnEdgeResult.None;
                if (Columns.GetColumnIndexAtPoint(point, epsilon) != -1)
                {
                    result = PointOnEdgeResult.NearVerticalEdge;
                }

                if (Rows.GetRowAtPosition(point, epsilon) != -1)
                {
                    result |= PointOnEdgeResult.NearHorizontalEdge;
                }

                return result;
            }
            catch (Exception) { }

            return PointOnEdgeResult.None;
        }

        /// <summary>
        /// Moves the vertical divider under point by width pixels
        /// </summary>
        /// <param name="point"></param>
        /// <param name="epsilon"></param>
        /// <param name="width">Change in width</param>
        /// <param name="maintainTableWidth">When true the neighbouring left column is changed to the opposite amount</param>
        /// <returns>True if operation winning, false if failed</returns>
        public virtual bool MoveColumnDivider(Point point, int epsilon, int width, bool maintainTableWidth)
        {
            try
            {
                int columnIndex = Columns.GetColumnIndexAtPoint(point, epsilon);
                if (columnIndex == -1)
                {
                    return false;
                }

                IColumnProperties col = Columns[columnIndex];
                double colWidth = col.Width;
                // The column must end up strictly wider than ColumnProperties.MinimumWidth;
                // otherwise nothing changes.
                if (colWidth + width <= ColumnProperties.MinimumWidth)
                {
                    return false;
                }

                // Hidden columns are skipped when looking for the neighbour that gives up width.
                int nextVisibleColumn = -1;
                for (int i = columnIndex + 1; i < Columns.Count; i++)
                {
                    if (Columns.IsValidIndex(i) && Columns[i].Visible)
                    {
                        nextVisibleColumn = i;
                        break;
                    }
                }

                // With maintainTableWidth and a visible neighbour, both widths change together or
                // not at all: widths 20 and 15 with a change of +5 become 25 and 10, provided 10
                // is not below the minimum. Without a visible neighbour the column changes alone,
                // so the table width changes even when the flag is set.
                if (maintainTableWidth && Columns.IsValidIndex(nextVisibleColumn))
                {
                    IColumnProperties nextCol = Columns[nextVisibleColumn];
                    double nextWidth = nextCol.Width;
                    if (nextWidth - width >= ColumnProperties.MinimumWidth)
                    {
                        col.Width = colWidth + width;
                        nextCol.Width = nextWidth - width;
                        return true;
                    }

                    return false;
                }

                col.Width = colWidth + width;
                return true;
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Moves the horizontal divider under point by height pixels
        /// </summary>
        /// <param name="point"></param>
        /// <param name="epsilon"></param>
        /// <param name="height"></param>
        /// <param name="maintainHeightOfHeader"></param>
        /// <returns>True if operation winning, false if failed</returns>
        public virtual bool MoveRowDivider(Point point, int epsilon, int height, bool maintainHeightOfHeader)
        {
            try
            {
                int rowIndex = Rows.GetRowAtPosition(point, epsilon);
                if (rowIndex == -1)
                {
                    return false;
                }

                IRowProperties row = Rows[rowIndex];
                double rowHeight = row.Height;
                // Same rules as MoveColumnDivider, using RowProperties.MinRowHeight. The dragged
                // row must end strictly above the minimum, and the next visible row, which takes
                // the opposite change when maintainHeightOfHeader is set, must stay at or above
                // it.
                if (rowHeight + height <= RowProperties.MinRowHeight)
                {
                    return false;
                }

                int nextVisibleRow = -1;
                for (int i = rowIndex + 1; i < Rows.Count; i++)
                {
                    if (Rows.IsValidIndex(i) && Rows[i].Visible)
                    {
                        nextVisibleRow = i;
                        break;
                    }
                }

                if (maintainHeightOfHeader && Rows.IsValidIndex(nextVisibleRow))
                {
                    IRowProperties nextRow = Rows[nextVisibleRow];
                    double nextHeight = nextRow.Height;
                    if (nextHeight - height >= RowProperties.MinRowHeight)
                    {
                        row.Height = rowHeight + height;
                        nextRow.Height = nextHeight - height;
                        return true;
                    }

                    return false;
                }

                row.Height = rowHeight + height;
                return true;
            }
            catch (Exception) { }

            return false;
        }

        #endregion

        #region Clear Logic

        protected virtual void Clear()
        {
            try
            {
                // Resets rows, columns, styles, cells and display properties. The image manager,
                // Ident, Name and the default style name keep their values.
                Rows.Clear();
                Columns.Clear();

                if (m_CellStyles != null)
                {
                    m_CellStyles.Clear();
                }
                else
                {
                    m_CellStyles = new Dictionary<string, CellStyle>();
                }
                // Recreates the default style under the current default name with the built-in
                // values, because the style dictionary was just emptied.
                InitializeDefaultCellStyle();

                // Both cell maps are emptied together so GetCellPosition finds nothing left over.
                m_Cells.Clear();
                m_CellPositionsHash.Clear();

                DisplayProperties = TableDisplayProperties.Default.CreateCopy();
            }
            catch (Exception) { }
        }

        private void InitializeDefaultCellStyle()
        {
            // Each assignment reads the CellStyle getter, so the first one creates the default
            // style if the dictionary lacks it.
            CellStyle.FillColor = Color.Transparent;
            CellStyle.FontColor = Color.Black;
            CellStyle.BorderColor = Color.Black;
            CellStyle.FontFamily = "Arial";
            CellStyle.FontSize = 10.0;
            CellStyle.FontStyle = FontStyle.Regular;
            CellStyle.IsWordwrapping = false;
        }

        #endregion

        #region helper functions
        private string GetTokenWithUpdatedContent(UpdatedAttributeLinkInfoCollection updatedAttributeInfoCollection, string token, ref long objID, out bool linkUpdated)
        {
            // linkUpdated stays false, and the token comes back unchanged, in every early return.
            linkUpdated = false;

            if (string.IsNullOrWhiteSpace(token))
            {
                return token;
            }

            // Measures the whitespace on both sides. For "  $x$ " the leading count is 2, the
            // trailing count is 1 and the trimmed text is "$x$".
            int lengthOfTokenIncomingValue = token.Length;
            string tokenTrimmedFromStartEnd = token.TrimStart();
            int lengthBeforeStartTrim = lengthOfTokenIncomingValue - tokenTrimmedFromStartEnd.Length;

            int lengthOfTokenLessStarttrim = tokenTrimmedFromStartEnd.Length;
            tokenTrimmedFromStartEnd = tokenTrimmedFromStartEnd.TrimEnd();

            int lengthAfterEndTrim = lengthOfTokenLessStarttrim - tokenTrimmedFromStartEnd.Length;

            if (tokenTrimmedFromStartEnd.StartsWith("\"") && tokenTrimmedFromStartEnd.EndsWith("\""))
            {
                return token; //keine link refresh wenn aurch "" eingeschlossen 
            }

            List<UpdatedAttributeLinkInfo> matchingEntries;
            // A known object id takes priority for the lookup; otherwise entries are searched by
            // the trimmed text.
            if (objID > 0)
            {
                matchingEntries = updatedAttributeInfoCollection.GetEntriesFor(objID);
            }
            else
            {
                matchingEntries = updatedAttributeInfoCollection.GetEntriesFor(tokenTrimmedFromStartEnd);
            }

            if (matchingEntries == null || matchingEntries.Count == 0)
            {
                return token;
            }

            //special handling for link path [LINK_NAME].[LINK_AUSPRAEGUNG].parametertyp or parameterundname
            //take first matching entry which matches the token matching rule
            UpdatedAttributeLinkInfo updatedInfo = null;

            // The first entry whose old link text ends the token and whose new text is not empty
            // wins. Because this is a suffix test, a token such as "a.b.x" matches the old link
            // "x".
            foreach (UpdatedAttributeLinkInfo entry in matchingEntries)
            {
                //note: returns true if token is equal.
                if (tokenTrimmedFromStartEnd.EndsWith(entry.OldTextualLink) && !string.IsNullOrEmpty(entry.NewTextualLink))
                {
                    updatedInfo = entry;
                    break;
                }
            }

            if (updatedInfo == null)
            {
                return token;
            }

            string newContent = updatedInfo.NewTextualLink;
            // The chosen entry's object id is passed back through objID, so the caller can store
            // it as the new link reference.
            objID = updatedInfo.ObjectID;
            linkUpdated = true;

            //Additional handling of white spaces
            if (lengthBeforeStartTrim > 0)
            {
                // The saved whitespace is put back around the new text, so "  $x$ " replaced by
                // "$y$" becomes "  $y$ ".
                newContent = newContent.PadLeft(newContent.Length + lengthBeforeStartTrim);
            }

            if (lengthAfterEndTrim > 0)
            {
                newContent = newContent.PadRight(newContent.Length + lengthAfterEndTrim);
            }

            return newContent;           
        }

        #endregion

        #endregion

        #region circs and exporting

        public string WriteToString()
        {
            try
            {
                // Full export with default options. An exception yields an empty string, not null.
                return CreateXml().OuterXml;
            }
            catch (Exception) { }

            return "";
        }

        public string WriteToString(bool excludeHiddenColumns, bool exportInternalLinkReferences)
        {
            try
            {
                int totalNumberOfRows;
                // Exports all rows (start 0, count -1) with no repeated header rows and includes
                // the binary-data section.
                return CreateXml(excludeHiddenColumns, false, 0, -1, 0, out totalNumberOfRows, exportInternalLinkReferences).OuterXml;
            }
            catch (Exception) { }

            return "";
        }

        public XmlDocument CreateXml()
        {
            int totalNumberOfRows;
            // Includes internal link references, whereas the WriteTo overloads default to leaving
            // them out.
            return CreateXml(false, false, 0, -1, 0, out totalNumberOfRows, true);
        }


        public XmlDocument CreateXml(bool excludeHiddenColumns, bool doNotExportBinaryDataSection, int rowStartToExport, int rowCountToExport, int numberOfTopRowsToRepeat, out int totalNumberOfRows, bool exportInternalLinkReferences)
        {
            totalNumberOfRows = 0;
            XmlDocument circDoc = new XmlDocument();
            try
            {
                // The document gets an XML declaration and a root element named by XmlTags.Root
                // that carries creator and version attributes. If building that element fails,
                // only the declaration remains.
                XmlDeclaration xmldecl = circDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                circDoc.AppendChild(xmldecl);
                XmlElement fluidToolsNode = ToXmlElement(circDoc, XmlTags.Root, excludeHiddenColumns, doNotExportBinaryDataSection, rowStartToExport, rowCountToExport, numberOfTopRowsToRepeat, out totalNumberOfRows, exportInternalLinkReferences);
                if (fluidToolsNode != null)
                {
                    fluidToolsNode.AddAttribute(XmlTags.Creator, XmlTags.FluidToolsTables);
                    fluidToolsNode.AddAttribute(XmlTags.Version, XmlTags.InitialVersion);

                    circDoc.AppendChild(fluidToolsNode);
                }
            }
            catch (Exception) { }

            return circDoc;
        }

        /// <summary>
        /// Einzelne Tabelle exportieren.
        /// Hierbei wird auch die Kopf umgebung der neuen Struktur zugefügt.
        /// </summary>
        public XmlElement ToXmlElement(XmlDocument doc, string tableNodeName)
        {
            // Exports every row, with images and without internal link references.
            return ToXmlElement(doc, tableNodeName, false);
        }

        /// <summary>
        /// Einzelne Tabelle exportieren.
        /// Hierbei wird auch die Kopf umgebung der neuen Struktur zugefügt.
        /// </summary>
        public XmlElement ToXmlElement(XmlDocument doc, string tableNodeName, bool exportInternalLinkReferences)
        {
            int totalNumberOfRows;
            return ToXmlElement(doc, tableNodeName, false, false, 0, -1, 0, out totalNumberOfRows, exportInternalLinkReferences);
        }

        private XmlElement ToXmlElement(XmlDocument doc, string tableNodeName, bool excludeHiddenColumns, bool doNotExportBinaryDataSection, int rowStartToExport, int rowCountToExport, int numberOfTopRowsToRepeat, out int totalNumberOfRows, bool exportInternalLinkReferences)
        {
            totalNumberOfRows = 0;
            try
            {
                if (doc == null || string.IsNullOrEmpty(tableNodeName))
                {
                    return null;
                }

                // Sections are appended in a fixed order: display properties, styles, binary data,
                // tables, then any added by AppendAdditionalSections. Load finds them by their
                // type attribute.
                XmlElement rootSchematicNode = doc.CreateElement(tableNodeName);
                if (!string.IsNullOrEmpty(Ident))
                {
                    rootSchematicNode.AddAttribute(XmlTags.Ident, Ident);
                }

                XmlElement displayPropertiesSection = CreateDisplayPropertiesSection(doc);
                if (displayPropertiesSection != null)
                {
                    rootSchematicNode.AppendChild(displayPropertiesSection);
                }

                XmlElement stylesSection = CreateStylesSection(doc);
                if (stylesSection != null)
                {
                    rootSchematicNode.AppendChild(stylesSection);
                }

                // The binary-data section can be left out, in which case embedded images
                // referenced by cells are not written.
                if (!doNotExportBinaryDataSection)
                {
                    XmlElement binaryDataSection = CreateBinaryDataSection(doc);
                    if (binaryDataSection != null)
                    {
                        rootSchematicNode.AppendChild(binaryDataSection);
                    }
                }

                XmlElement tablesSection = CreateTablesSection(doc, excludeHiddenColumns, rowStartToExport, rowCountToExport, numberOfTopRowsToRepeat, out totalNumberOfRows, exportInternalLinkReferences);
                if (tablesSection != null)
                {
                    rootSchematicNode.AppendChild(tablesSection);
                }

                AppendAdditionalSections(doc, rootSchematicNode, excludeHiddenColumns);

                return rootSchematicNode;
            }
            catch (Exception) { }

            // Null for a missing document or node name, and on any exception.
            return null;
        }

        /// <summary>
        /// Can be override to add addition sections to circ data.
        /// All elements that expose a schematic of a specific CIRC-object.
        /// </summary>
        protected virtual void AppendAdditionalSections(XmlDocument circDoc, XmlNode rootSchematicNode, bool excludeHiddenColumns)
        {
        }

        private XmlElement CreateDisplayPropertiesSection(XmlDocument circDoc)
        {
            try
            {
                if (circDoc != null)
                {
                    XmlElement sectionNode = circDoc.CreateElement(XmlTags.Section);
                    sectionNode.AddAttribute(XmlTags.Type, XmlTags.DisplayProperties);

                    // Only values that differ from TableDisplayProperties.Default are written. The
                    // loaders fall back to the same defaults, so omitted attributes read back as
                    // the same values.
                    if (DisplayProperties.DrawingLayer != TableDisplayProperties.Default.DrawingLayer)
                    {
                        sectionNode.AddAttribute(XmlTags.DrawingLayer, DisplayProperties.DrawingLayer);
                    }

                    XmlElement geometryNode = circDoc.CreateElement(XmlTags.Geometry);
                    FillGeometryNode(geometryNode);
                    // The geometry and appearance elements are added only when at least one
                    // attribute was written into them.
                    if (geometryNode.HasAttributes)
                    {
                        sectionNode.AppendChild(geometryNode);
                    }

                    XmlElement apperanceNode = circDoc.CreateElement(XmlTags.Apperance);
                    FillApperanceNode(apperanceNode);
                    if (apperanceNode.HasAttributes)
                    {
                        sectionNode.AppendChild(apperanceNode);
                    }

                    AppendAdditionalDisplayProperties(sectionNode);

                    return sectionNode;
                }
            }
            catch (Exception) { }

            return null;
        }

        protected virtual void FillGeometryNode(XmlNode geometryNode)
        {
            // Overridable. Each attribute is written only when it differs from the default, which
            // matches LoadGeometricProperties reading each one with the default as fallback.
            if (DisplayProperties.AnchorRight != TableDisplayProperties.Default.AnchorRight)
            {
                geometryNode.AddAttribute(XmlTags.AnchorRight, DisplayProperties.AnchorRight);
            }
            if (DisplayProperties.AnchorBottom != TableDisplayProperties.Default.AnchorBottom)
            {
                geometryNode.AddAttribute(XmlTags.AnchorBottom, DisplayProperties.AnchorBottom);
            }
            if (DisplayProperties.ScaleX != TableDisplayProperties.Default.ScaleX)
            {
                geometryNode.AddAttribute(XmlTags.ScaleX, DisplayProperties.ScaleX);
            }
            if (DisplayProperties.ScaleY != TableDisplayProperties.Default.ScaleY)
            {
                geometryNode.AddAttribute(XmlTags.ScaleY, DisplayProperties.ScaleY);
            }
            if (DisplayProperties.Rotation != TableDisplayProperties.Default.Rotation)
            {
                geometryNode.AddAttribute(XmlTags.Rotation, DisplayProperties.Rotation);
            }
        }

        protected virtual void FillApperanceNode(XmlNode apperanceNode)
        {
            // Same pattern for the appearance values, matching LoadApperanceProperties.
            if (DisplayProperties.NumberOfRows != TableDisplayProperties.Default.NumberOfRows)
            {
                apperanceNode.AddAttribute(XmlTags.NumberOfRows, DisplayProperties.NumberOfRows);
            }
            if (DisplayProperties.RowHeigthForExport != TableDisplayProperties.Default.RowHeigthForExport)
            {
                apperanceNode.AddAttribute(XmlTags.RowHeigthForExport, DisplayProperties.RowHeigthForExport);
            }
            if (DisplayProperties.RepeatRows != TableDisplayProperties.Default.RepeatRows)
            {
                apperanceNode.AddAttribute(XmlTags.RepeatRows, DisplayProperties.RepeatRows);
            }
            if (DisplayProperties.FontSizeFactor != TableDisplayProperties.Default.FontSizeFactor)
            {
                apperanceNode.AddAttribute(XmlTags.FontSizeFactor, DisplayProperties.FontSizeFactor);
            }
            if (DisplayProperties.AdditionalLineSpaceFactor != TableDisplayProperties.Default.AdditionalLineSpaceFactor)
            {
                apperanceNode.AddAttribute(XmlTags.AdditionalLineSpaceFactor, DisplayProperties.AdditionalLineSpaceFactor);
            }
            if (DisplayProperties.AdditionalCellSpaceFactor != TableDisplayProperties.Default.AdditionalCellSpaceFactor)
            {
                apperanceNode.AddAttribute(XmlTags.AdditionalCellSpaceFactor, DisplayProperties.AdditionalCellSpaceFactor);
            }
        }

        protected virtual void AppendAdditionalDisplayProperties(XmlNode displayPropertiesSection)
        {
            /* no additional display properties for Table */
        } 

        private XmlElement CreateStylesSection(XmlDocument circDoc)
        {
            try
            {
                if (circDoc != null)
                {
                    XmlElement stylesSectionNode = circDoc.CreateElement(XmlTags.Section);
                    stylesSectionNode.AddAttribute(XmlTags.Type, XmlTags.Styles);

                    //Styles:
                    foreach (CellStyle style in m_CellStyles.Values)
                    {
                        XmlElement styleNode = circDoc.CreateElement(XmlTags.Style);
                        // Styles whose Save reports failure are left out, but the section itself
                        // is still returned.
                        if (style.Save(styleNode))
                        {
                            stylesSectionNode.AppendChild(styleNode);
                        }
                    }

                    return stylesSectionNode;
                }
            }
            catch (Exception) { }

            return null;
        }

        private XmlElement CreateBinaryDataSection(XmlDocument circDoc)
        {
            try
            {
                if (circDoc != null)
                {
                    XmlElement binaryDataSectionNode = circDoc.CreateElement(XmlTags.Section);
                    binaryDataSectionNode.AddAttribute(XmlTags.Type, XmlTags.BinaryData);

                    List<string> validImageNames = new List<string>();
                    // Collects the names of embedded background images used by main cells, one
                    // entry per using cell, and hands them to the manager together with the
                    // section element.
                    foreach (CellBase cell in AllMainCells)
                    {
                        if (cell.BackgroundImage != null && cell.BackgroundImage.IsEmbedded)
                        {
                            validImageNames.Add(cell.BackgroundImage.Name);
                        }
                    }
                    ImageManager.AppendEmbeddedImages(binaryDataSectionNode, validImageNames.ToArray());

                    return binaryDataSectionNode;
                }
            }
            catch (Exception) { }

            return null;
        }

        private XmlElement CreateTablesSection(XmlDocument circDoc, bool excludeHiddenColumns, int rowStartToExport, int rowCountToExport, int numberOfTopRowsToRepeat, out int totalNumberOfRows, bool exportInternalLinkReferences)
        {
            totalNumberOfRows = 0;

            try
            {
                if (circDoc != null)
                {
                    XmlElement tablesSectionNode = circDoc.CreateElement(XmlTags.Section);
                    tablesSectionNode.AddAttribute(XmlTags.Type, XmlTags.Tables);

                    XmlElement tableNode = circDoc.CreateElement(XmlTags.Table);
                    // The table element carries the name and the default style's name when they
                    // are set. LoadTableData uses that style name to pick the default style again.
                    if (!string.IsNullOrEmpty(Name))
                    {
                        tableNode.AddAttribute(XmlTags.TableName, Name);
                    }
                    if (this.CellStyle != null && !string.IsNullOrEmpty(this.CellStyle.Name))
                    {
                        tableNode.AddAttribute(XmlTags.Style, this.CellStyle.Name);
                    }
                    tablesSectionNode.AppendChild(tableNode);

                    List<Range> rowsToExport = new List<Range>();
                    // Header rows to repeat come first, as their own range starting at row 0 and
                    // widened for merged cells.
                    if (numberOfTopRowsToRepeat > 0)
                    {
                        Range repeatedRowRange = DetermineEffectiveExportRange(0, numberOfTopRowsToRepeat, true);
                        if (Rows.IsValidIndex(repeatedRowRange.StartRow) && Rows.IsValidIndex(repeatedRowRange.EndRow))
                        {
                            rowsToExport.Add(repeatedRowRange);
                        }
                    }

                    // The requested rows follow. An invalid start makes
                    // DetermineEffectiveExportRange return row -1, so that range is dropped here.
                    Range newRangeToExport = DetermineEffectiveExportRange(rowStartToExport, rowCountToExport, false);
                    if (Rows.IsValidIndex(newRangeToExport.StartRow) && Rows.IsValidIndex(newRangeToExport.EndRow))
                    {
                        rowsToExport.Add(newRangeToExport);
                    }

                    AppendBorders(circDoc, tableNode);
                    // Columns are written before the rows element. Columns.Save receives the flag
                    // that drops hidden columns.
                    Columns.Save(tableNode, excludeHiddenColumns);

                    XmlElement rowsNode = circDoc.CreateElement(XmlTags.Rows);
                    tableNode.AppendChild(rowsNode);
                    // Each row is written once even when the header range and the requested range
                    // overlap. Header rows 0-1 plus range 1-3 write rows 0, 1, 2 and 3, and
                    // totalNumberOfRows ends at 4.
                    List<int> exportedRowIndices = new List<int>();
                    foreach (Range range in rowsToExport)
                    {
                        for (int r = range.StartRow; r <= range.EndRow; r++)
                        {
                            if (Rows.IsValidIndex(r) && !exportedRowIndices.Contains(r))
                            {
                                AppendRow(rowsNode, r, excludeHiddenColumns, exportInternalLinkReferences);
                                totalNumberOfRows++;
                                exportedRowIndices.Add(r);
                            }
                        }
                    }

                    // The hook receives only the requested range, not the repeated header rows,
                    // and gets -1 bounds when that range was invalid.
                    AppendAdditionalTableData(tableNode, newRangeToExport.StartRow, newRangeToExport.EndRow);

                    return tablesSectionNode;
                }
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Can be override to add additional table data for specific table.
        /// </summary>
        protected virtual void AppendAdditionalTableData(XmlNode tableNode, int rowStartToExport, int rowEndToExport)
        {
        }

        /// <summary>
        /// Method determines, if the rows, which have to be exported, contain merged cells, which have to be exported completely
        /// </summary>
        /// <param name="offset">the row, where the export starts</param>
        /// <param name="rowCountToExport">0, if the rest of the table is to be exported, else the number of rows to export</param>
        /// <returns></returns>
        protected virtual Range DetermineEffectiveExportRange(int offset, int rowCountToExport, bool areTopRowsToRepeat)
        {
            // An invalid start returns a range at row -1, which every later IsValidIndex check
            // rejects.
            if (!Rows.IsValidIndex(offset))
            {
                return new Range(-1, 0, -1, 0);
            }

            int newOffset = offset;
            int lastRow = Rows.Count - 1;
            // A positive count that fits inside the table ends the range after that many rows;
            // otherwise the range runs to the last row. With 20 rows and start 15, count 3 ends at
            // row 17, while count 10 or 0 ends at row 19.
            if (rowCountToExport > 0 && Rows.IsValidIndex(newOffset + rowCountToExport - 1))
            {
                lastRow = newOffset + rowCountToExport - 1;
            }
            // The range spans all columns and is then widened until no merged cell is cut, which
            // can move its start above offset or its end further down.
            Range rangeToExport = new Range(newOffset, 0, lastRow, (Columns.Count > 0) ? Columns.Count - 1 : 0);            
            return CorrectRangeSoThatItFullyContainsMergedCells(rangeToExport);
        }


        /// <summary>
        /// Method determines how the table will be printed, when
        /// using split and itemised printing of LET-Boxes
        /// </summary>
        /// <param name="rowCountToExport"></param>
        /// <returns></returns>
        public int[] CalculateStartRowsForExportOf(int rowCountToExport)
        {
            List<int> startRows = new List<int>();
            try
            {
                int offset = 0;
                if(DisplayProperties.RepeatRows > 0)
                {
                    // The header range is widened for merged cells, and its row count is written
                    // back into DisplayProperties.RepeatRows, so calling this method can change
                    // the table's settings.
                    Range rangeOfRepeatedRows = DetermineEffectiveExportRange(0, DisplayProperties.RepeatRows, true);
                    if (IsValidRange(rangeOfRepeatedRows))
                    {
                        DisplayProperties.RepeatRows = rangeOfRepeatedRows.RowCount;
                    }

                    // Pages start after the repeated header rows.
                    offset = DisplayProperties.RepeatRows;
                }

                // Each page starts right after the previous page's widened range. With 10 rows, 2
                // header rows and 3 rows per page, the starts are 2, 5 and 8; if a merged cell
                // spans rows 4 and 5, the first page grows to 2-5 and the starts become 2, 6 and
                // 9. A count of zero or less makes one page for the rest, and headers that cover
                // the whole table yield an empty array.
                do
                {
                    Range rangeToExport = DetermineEffectiveExportRange(offset, rowCountToExport, false);
                    if (!IsValidRange(rangeToExport))
                    {
                        break;
                    }

                    startRows.Add(offset);
                    offset = rangeToExport.EndRow + 1;
                }
                while (offset < Rows.Count);
            }
            catch (Exception) { }

            return startRows.ToArray();
        }

        private void AppendBorders(XmlDocument circDoc, XmlNode table)
        {
            try
            {
                if (circDoc != null)
                {
                }
            }
            catch (Exception) { }
        }

        private void AppendRow(XmlNode rowNode, int rowIndex, bool excludeHiddenColumns, bool exportInternalLinkReferences)
        {
            try
            {
                if (rowNode == null)
                {
                    return;
                }

                if (!Rows.IsValidIndex(rowIndex))
                {
                    return;
                }

                XmlElement row = rowNode.OwnerDocument.CreateElement(XmlTags.Row);

                // The row element is appended only if the row properties saved successfully;
                // otherwise the row and all its cells are left out.
                if (!Rows[rowIndex].Save(row))
                {
                    return;
                }

                rowNode.AppendChild(row);

                bool subColumnFound = false;
                for (int columnIndex = 0; columnIndex < Columns.Count; columnIndex++)
                {
                    Position position = new Position(rowIndex, columnIndex);
                    // A position without an entry is written as a parentless SubCell, so each row
                    // still lists one cell element per column.
                    if (!m_Cells.TryGetValue(position, out CellBase cell))
                    {
                        cell = new SubCell(null);
                    }

                    int columnOffset = 0;
                    // With hidden columns excluded, a spanning cell keeps its element but gets a
                    // negative column offset equal to the number of hidden columns it covers: a
                    // cell at column 1 with ColSpan 3 and column 2 hidden gets -1. Single-span
                    // cells in hidden columns are not written.
                    if (excludeHiddenColumns)
                    {
                        if (cell.ColSpan > 1)
                        {
                            int numberOfHiddenColumns = Columns.GetNumberOfHiddenColumnsBetween(columnIndex, (columnIndex + cell.ColSpan - 1));
                            if (numberOfHiddenColumns > 0)
                            {
                                columnOffset = -numberOfHiddenColumns;
                            }

                            // When a spanning cell begins in a hidden column the flag is set. The
                            // next single-span SubCell is then skipped once, and that clears the
                            // flag.
                            if (!Columns[columnIndex].Visible)
                            {
                                subColumnFound = true;
                            }
                        }
                        else
                        {
                            if (cell is SubCell && subColumnFound)
                            {
                                subColumnFound = false;
                                continue;
                            }
                            if (!Columns[columnIndex].Visible)
                            {
                                continue;
                            }
                        }
                    }

                    // Cells whose Save returns null add nothing to the row.
                    XmlElement cellNode = cell.Save(rowNode.OwnerDocument, columnOffset, exportInternalLinkReferences);
                    if (cellNode != null)
                    {
                        row.AppendChild(cellNode);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Load Table from xml file
        /// </summary>
        public bool Load(string fileName)
        {
            try
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    return false;
                }

                // The file is opened read-only and closed when loading ends. A missing file ends
                // in the swallowed exception and returns false.
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    return Load(fs);
                }
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Load Table from stream (eg memory stream)
        /// </summary>
        public bool Load(Stream stream)
        {
            try
            {
                XmlDocument doc = new XmlDocument();

                if (!doc.Load(stream, out bool isValid)) // System.Xml.XmlException is catched and fired on creating the XML document, e.g. unavailable or corrupt file
                {
                    return false;
                }

                //search content node                
                XmlNode tableDefinitionRoot = doc.SelectSingleNode("//table-definition");
                // An explicit table-definition element anywhere in the document takes precedence.
                // Otherwise the first element holding a tables section whose table has both
                // columns/column and rows/row is used.
                if (tableDefinitionRoot == null)
                {
                    tableDefinitionRoot = doc.SelectSingleNode("//*[section[@type='tables']/table[columns/column and rows/row]]"); //XPATH for all Morph Tables (inside circ_table):
                }

                // If neither node is found the stream is rejected and the table stays untouched,
                // since Clear runs only in Load(XmlNode).
                if (tableDefinitionRoot != null)
                {
                    return Load(tableDefinitionRoot);
                }
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Load circuit-file from specified node
        /// </summary>
        ///<param name="rootNode">XmlNode containing the schematic</param>
        public bool Load(XmlNode rootNode)
        {
            try
            {
                if (rootNode == null)
                {
                    return false;
                }

                // Clears the table first, so a failure in any later step leaves it cleared or
                // partly loaded rather than as it was.
                Clear();
                Ident = rootNode.GetAttributeAsString(XmlTags.Ident, "");
                
                // Styles load before the table data because LoadTableData looks up the table's
                // default style by name.
                if (!LoadDisplayProperties(rootNode))
                {
                    return false;
                }

                if (!LoadStyles(rootNode))
                {
                    return false;
                }

                // Images are searched for in the whole owner document, not just below rootNode.
                // Passing an XmlDocument itself as rootNode gives a null owner document here,
                // which fails the load.
                if (!LoadEmbeddedImages(rootNode.OwnerDocument))
                {
                    return false;
                }

                if (!LoadTableData(rootNode))
                {
                    return false;
                }

                if (!LoadAdditionalSections(rootNode))
                {
                    return false;
                }

                //Clear the selection
                if (this.Selection != null)
                {
                    // The selection is cleared only after every section has loaded; a failed load
                    // keeps the old selection.
                    this.Selection.Clear();
                }

                return true;
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Can be override to read additional circ-sections which are not part of the required sections.
        /// </summary>
        protected virtual bool LoadAdditionalSections(XmlNode rootNode)
        {
            // Returns true so that tables without extra sections load successfully. An override
            // that returns false makes Load fail.
            return true;
        }

        private bool LoadDisplayProperties(XmlNode rootSchematicNode)
        {
            try
            {
                string displayPropertiesXPath = string.Format("{0}[@{1}='{2}']", XmlTags.Section, XmlTags.Type, XmlTags.DisplayProperties);
                XmlNode displayPropertiesSectionNode = rootSchematicNode.SelectSingleNode(displayPropertiesXPath);
                // A missing section is not an error; the properties keep the defaults that Clear
                // just set.
                if (displayPropertiesSectionNode == null)
                {
                    return true;
                }

                // Each missing attribute falls back to the default value, mirroring the save side,
                // which omits default values.
                DisplayProperties.DrawingLayer = displayPropertiesSectionNode.GetAttributeAsInt(XmlTags.DrawingLayer, TableDisplayProperties.Default.DrawingLayer);

                XmlNode geometryNode = displayPropertiesSectionNode.SelectSingleNode(XmlTags.Geometry);
                LoadGeometricProperties(geometryNode);

                XmlNode apperanceNode = displayPropertiesSectionNode.SelectSingleNode(XmlTags.Apperance);
                LoadApperanceProperties(apperanceNode);
                               
                // The override's result decides success; the version in this class returns true.
                return LoadAdditionalDisplayProperties(displayPropertiesSectionNode);
            }
            catch (Exception) { }

            return false;
        }

        protected virtual void LoadGeometricProperties(XmlNode geometryNode)
        {
            // A missing geometry element leaves the current values in place.
            if (geometryNode == null)
            {
                return;
            }

            DisplayProperties.AnchorRight = geometryNode.GetAttributeAsBool(XmlTags.AnchorRight, TableDisplayProperties.Default.AnchorRight);
            DisplayProperties.AnchorBottom = geometryNode.GetAttributeAsBool(XmlTags.AnchorBottom, TableDisplayProperties.Default.AnchorBottom);
            DisplayProperties.ScaleX = geometryNode.GetAttributeAsDouble(XmlTags.ScaleX, TableDisplayProperties.Default.ScaleX);                        
            DisplayProperties.ScaleY = geometryNode.GetAttributeAsDouble(XmlTags.ScaleY, TableDisplayProperties.Default.ScaleY);
            DisplayProperties.Rotation = geometryNode.GetAttributeAsDouble(XmlTags.Rotation, TableDisplayProperties.Default.Rotation);
        }

        protected virtual void LoadApperanceProperties(XmlNode apperanceNode)
        {
            if (apperanceNode == null)
            {
                // A missing appearance element leaves the current values in place.
                return;
            }

            DisplayProperties.NumberOfRows = apperanceNode.GetAttributeAsInt(XmlTags.NumberOfRows, TableDisplayProperties.Default.NumberOfRows);
            DisplayProperties.RowHeigthForExport = apperanceNode.GetAttributeAsDouble(XmlTags.RowHeigthForExport, TableDisplayProperties.Default.RowHeigthForExport);
            DisplayProperties.RepeatRows = apperanceNode.GetAttributeAsInt(XmlTags.RepeatRows, TableDisplayProperties.Default.RepeatRows);
            DisplayProperties.FontSizeFactor = apperanceNode.GetAttributeAsDouble(XmlTags.FontSizeFactor, TableDisplayProperties.Default.FontSizeFactor);
            DisplayProperties.AdditionalLineSpaceFactor = apperanceNode.GetAttributeAsDouble(XmlTags.AdditionalLineSpaceFactor, TableDisplayProperties.Default.AdditionalLineSpaceFactor);
            DisplayProperties.AdditionalCellSpaceFactor = apperanceNode.GetAttributeAsDouble(XmlTags.AdditionalCellSpaceFactor, TableDisplayProperties.Default.AdditionalCellSpaceFactor);
        }

        /// <summary>
        /// Can be override to read additional display properties from XML.
        /// </summary>
        /// <param name="displayPropertiesNode"></param>
        protected virtual bool LoadAdditionalDisplayProperties(XmlNode displayPropertiesNode)
        {
            return true;
        }

        private bool LoadStyles(XmlNode rootSchematicNode)
        {
            try
            {
                string stylesSectionXPath = string.Format("{0}[@{1}='{2}']/{3}", XmlTags.Section, XmlTags.Type, XmlTags.Styles, XmlTags.Style);
                XmlNodeList styleNodeList = rootSchematicNode.SelectNodes(stylesSectionXPath);
                if (styleNodeList == null)
                {
                    return true;
                }

                foreach (XmlNode styleNode in styleNodeList)
                {
                    // Each style starts unnamed and takes its name from the XML. Styles that fail
                    // to load are skipped, and a later style with the same name replaces an
                    // earlier one.
                    CellStyle style = new CellStyle(null);
                    if (style.Load(styleNode))
                    {
                        AddOrUpdateStyle(style);
                    }
                }

                // Runs after all styles are in the dictionary, even when none were found.
                PerformStyleRelatedPostProcessing();

                return true;
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Can be overwritten to perform logic once all styles are loaded from xml
        /// </summary>
        protected virtual void PerformStyleRelatedPostProcessing()
        {

        }

        private bool LoadEmbeddedImages(XmlDocument doc)
        {
            try
            {
                if (doc == null)
                {
                    return false;
                }

                if (this.ImageManager == null)
                {
                    return false;
                }

                // Existing images are dropped before loading, so afterwards only the document's
                // images remain.
                this.ImageManager.Clear();

                string binaryDataSectionXPath = string.Format("//{0}[@{1}='{2}']", XmlTags.Section, XmlTags.Type, XmlTags.BinaryData);
                XmlNode binaryDataSectionNode = doc.SelectSingleNode(binaryDataSectionXPath);
                if (binaryDataSectionNode != null)
                {
                    return this.ImageManager.LoadEmbeddedImages(binaryDataSectionNode);
                }

                // A document without a binary-data section loads with an empty image manager.
                return true;
            }
            catch (Exception) { }

            return false;
        }

        private bool LoadTableData(XmlNode rootSchematicNode)
        {
            try
            {
                string tableSectionXPath = string.Format("{0}[@{1}='{2}']/{3}", XmlTags.Section, XmlTags.Type, XmlTags.Tables, XmlTags.Table);
                XmlNode tableNode = rootSchematicNode.SelectSingleNode(tableSectionXPath);
                // Without a table element the load still succeeds, and the table stays empty.
                if (tableNode != null)
                {
                    Name = tableNode.GetAttributeAsString(XmlTags.TableName, "");

                    // The style attribute names the default style. If that style exists, the
                    // CellStyle setter makes the stored instance the default and switches the
                    // default name; otherwise the current default style is reset to the built-in
                    // values.
                    CellStyle tableStyle = GetStyle(tableNode.GetAttributeAsString(XmlTags.Style, ""));
                    if (tableStyle != null)
                    {
                        this.CellStyle = tableStyle;
                    }
                    else 
                    {
                        InitializeDefaultCellStyle();
                    }


                    // Columns and rows load before the cells, because SetCell checks positions and
                    // spans against them.
                    if (!Columns.Load(tableNode))
                    {
                        return false;
                    }

                    if (!Rows.Load(tableNode))
                    {
                        return false;
                    }

                    if (!LoadCells(tableNode))
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception) { }

            return false;
        }

        private bool LoadCells(XmlNode rootNode)
        {
            try
            {
                XmlNodeList rowNodeList = rootNode.SelectNodes(string.Format("{0}/{1}", XmlTags.Rows, XmlTags.Row));
                // The n-th row element fills row n, and the n-th cell element in it fills column
                // n, so positions come from element order rather than from attributes.
                for (int row = 0; row < rowNodeList.Count; row++)
                {
                    XmlNode rowNode = rowNodeList[row];
                    string xp = string.Format("{0}", XmlTags.Cell);

                    XmlNodeList columnNodeList = rowNode.SelectNodes(xp);
                    if (columnNodeList != null && columnNodeList.Count > 0)
                    {
                        for (int column = 0; column < columnNodeList.Count; column++)
                        {
                            XmlNode cellNode = columnNodeList[column];
                            CellBase cell = m_CellReader.CreateFromXML(cellNode);
                            // Each cell goes through SetCell, which stores a copy and creates
                            // SubCells for merged cells. If the reader yields a SubCell or null
                            // for a placeholder element, SetCell refuses it, and the SubCell
                            // created by the preceding merged cell stays. Rows or cells beyond the
                            // loaded sizes are refused the same way.
                            SetCell(row, column, cell);
                        }
                    }
                }

                // Refused cells do not fail the load; only an exception does.
                return true;
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Checks if the given file contains at least one valid table definition.
        /// </summary>
        public static bool ContainsValidTableDefinition(string fileName)
        {
            try
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    return false;
                }

                // Existence is checked before opening, so a missing file returns false without an
                // exception.
                if (!File.Exists(fileName))
                {
                    return false;
                }

                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    return ContainsValidTableDefinition(fs);
                }
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Checks if the given stream contains at least one valid table definition.
        /// </summary>
        public static bool ContainsValidTableDefinition(Stream stream)
        {
            try
            {
                XmlDocument doc = new XmlDocument();

                if (!doc.Load(stream, out bool isValid))
                {
                    //System.Xml.XmlException is catched and fired on creating the XML document, e.g. unavailable or corrupt file
                    return false;
                }

                //Xpath to search for Morph Table:
                string xpath = "//*[section[@type='tables']/table[columns/column and rows/row]]";
                // Only the structural XPath is used here: an element holding a tables section
                // whose table has columns/column and rows/row. The table-definition lookup that
                // Load(Stream) tries first is not part of this test.
                XmlNode tableRootNode = doc.SelectSingleNode(xpath);
                if (tableRootNode == null)
                {
                    return false;
                }

                return true;
            }
            catch (Exception) { }

            return false;
        }

        public void Accept(ITableVisitor visitor)
        {
            // Passes this table to the visitor. A null visitor throws, because nothing here
            // catches the exception.
            visitor.Visit(this);
        }

        /// <summary>
        /// Exports the Table as C-File in classic FluidTools format
        /// 
        /// Used as a hook for the F.R.I.C.S Export
        /// To avoid compatibility issues Morph Table overwrite this implementation
        /// </summary>
        public virtual MemoryStream ToCirc(ref ToCircExportParams exportParams)
        {
            try
            {
                // Builds a TableExporter around this table and passes the caller's parameters by
                // reference together with fixed flags. Any exception yields null.
                TableExporter exporter = new TableExporter(this);
                return exporter.ExportAsClassicFTTableCirc(ref exportParams, true, false, true);
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Exports the circuit-scheme as CSV-datafile
        /// </summary>
        public virtual bool ToCsv(CsvExportParams exportParams)
        {
            try
            {
                // Returns the exporter's result, or false on any exception.
                TableExporter exporter = new TableExporter(this);
                return exporter.ExportAsCsv(exportParams);
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Write schematic to stream
        /// </summary>
        /// <param name="stream">Output stream</param>
        /// <param name="settings">Provide specific Settings or leave null</param>
        public bool WriteTo(Stream stream, XmlWriterSettings settings = null, bool exportInternalLinkReferences = false)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // Writes the bare table-definition element, without an XML declaration or the
                // fluidtools wrapper that CreateXml adds. Load(Stream) finds such an element
                // through its table-definition lookup.
                XmlElement root = ToXmlElement(doc, "table-definition", exportInternalLinkReferences);
                if (root != null)
                {
                    // Disposing the writer flushes it. With null settings XmlWriter uses its
                    // defaults, under which the stream is not closed and remains the caller's.
                    using (XmlWriter w = XmlWriter.Create(stream, settings))
                    {
                        root.WriteTo(w);
                    }

                    return true;
                }
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// write schematic to supplied XmlWriter
        /// </summary>
        /// <param name="writer">A XmlWriter</param>
        public bool WriteTo(XmlWriter writer, bool exportInternalLinkReferences = false)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement root = ToXmlElement(doc, "table-definition", exportInternalLinkReferences);
                if (root != null) 
                {
                    // The caller's writer is neither flushed nor closed here.
                    root.WriteTo(writer);
                    return true;
                }
            }
            catch (Exception) { }

            return false;
        }

        #endregion

        #region xml-tags (DO NOT CHANGE WITHOUT CHANGING ALL XML CODE IN TABLE CLASSES)
        /// <summary>
        /// Element and attribute names of the saved XML. Load(Stream) and
        /// ContainsValidTableDefinition repeat several of these names as literal XPath text, so a
        /// renamed value must be changed there as well.
        /// </summary>
        private static class XmlTags
        {
            public const string Root = "fluidtools";
            public const string FluidToolsTableNode = "table-definition";
            public const string Creator = "creator";
            public const string FluidToolsTables = "FluidTools Tables";
            public const string Version = "version";
            public const string InitialVersion = "1.0";
            public const string Section = "section";
            public const string Type = "type";
            public const string Styles = "styles";
            public const string Tables = "tables";
            public const string Table = "table";
            public const string TableName = "name";
            public const string Rows = "rows";
            public const string Row = "row";
            public const string Cell = "cell";
            public const string Style = "style";
            public const string Name = "name";
            public const string SymbolGraphics = "symbol-graphics";
            public const string Symbol = "symbol";
            public const string CircuitObjects = "circuit-objects";
            public const string Macro = "macro";
            public const string X1 = "x1";
            public const string Y1 = "y1";
            public const string Ident = "ident";
            public const string SymbolRef = "symbol-ref";
            public const string BinaryData = "binary-data";
            public const string TextBox = "text-box";
            public const string Value = "value";
            public const string Text = "text";
            public const string IsLink = "is-link";
            public const string Group = "group";
            public const string BackgroundImage = "bg-image";
            public const string Component = "component";
            public const string AutoSize = "auto-size";
            public const string Width = "width";
            public const string Height = "height";
            public const string Img = "img";
            public const string BinaryRef = "binary-ref";
            public const string Src = "src";
            public const string SymbolLayer = "symbol-layer";
            public const string BackgroundImageSizeMode = "bg-image-size-mode";
            public const string UserData = "user-data";
            public const string attribute = "attribute";
            public const string name = "name";
            public const string value = "value";

            internal static readonly string DisplayProperties = "display-properties";
            internal static readonly string DrawingLayer = "layer-ref";
            internal static readonly string Geometry = "geometry";
            internal static readonly string AnchorRight = "anchor-right";
            internal static readonly string AnchorBottom = "anchor-bottom";
            internal static readonly string ScaleX = "scale-x";
            internal static readonly string ScaleY = "scale-y";
            internal static readonly string Rotation = "rotation";
            internal static readonly string Apperance = "apperance";
            internal static readonly string NumberOfRows = "max-rows";
            internal static readonly string RowHeigthForExport = "row-height-for-export";
            internal static readonly string RepeatRows = "repeat-rows";
            internal static readonly string FontSizeFactor = "font-scale";
            internal static readonly string AdditionalLineSpaceFactor = "line-space";
            internal static readonly string AdditionalCellSpaceFactor = "cell-space";
        }
        #endregion
    
        /// <summary>
        /// Flags enum: PointOnEdge combines NearVerticalEdge and NearHorizontalEdge into 3 when a
        /// point lies near both a column edge and a row edge.
        /// </summary>
        [Flags]
        public enum PointOnEdgeResult
        {
            None = 0,
            NearVerticalEdge = 1,
            NearHorizontalEdge = 2
        }
    }
}
