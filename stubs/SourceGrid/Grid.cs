// Stand-in for the grid library SourceGrid (served by no registry): the grid control, positions,
// ranges, rows and columns, with only the members part 004 uses, written from those callers.
// The grid is a Windows Forms control: it draws its cells with their views (fixed rows and columns
// stay in place while the rest scrolls), keeps a selection, edits cells with their editors and
// passes clicks, keys and value changes to the cell and grid controllers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Selection;

namespace SourceGrid
{
    public enum GridSelectionMode { Cell, Row, Column }

    public enum CellOptimizeMode { Both, ForRows, ForColumns }

    /// <summary>A cell position: row and column.</summary>
    public struct Position
    {
        public static readonly Position Empty = new Position(-1, -1);

        public Position(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; }
        public int Column { get; }

        public bool IsEmpty() { return this == Empty; }
        public static bool operator ==(Position a, Position b) { return a.Row == b.Row && a.Column == b.Column; }
        public static bool operator !=(Position a, Position b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Position p && p == this; }
        public override int GetHashCode() { return Row * 397 ^ Column; }
        public override string ToString() { return Row + ";" + Column; }
    }

    /// <summary>A rectangle of cells from Start to End, both included.</summary>
    public struct Range
    {
        public Range(int startRow, int startColumn, int endRow, int endColumn)
        {
            Start = new Position(Math.Min(startRow, endRow), Math.Min(startColumn, endColumn));
            End = new Position(Math.Max(startRow, endRow), Math.Max(startColumn, endColumn));
        }

        public Position Start { get; private set; }
        public Position End { get; private set; }

        /// <summary>Moves the range so that it starts at the position, keeping its size.</summary>
        public void MoveTo(Position start)
        {
            End = new Position(start.Row + End.Row - Start.Row, start.Column + End.Column - Start.Column);
            Start = start;
        }

        public bool Contains(Position p)
        {
            return p.Row >= Start.Row && p.Row <= End.Row && p.Column >= Start.Column && p.Column <= End.Column;
        }
    }

    /// <summary>A set of ranges.</summary>
    public class RangeRegion : IEnumerable<Range>
    {
        private readonly List<Range> ranges = new List<Range>();

        public RangeRegion() { }

        public RangeRegion(Range range)
        {
            ranges.Add(range);
        }

        public void Add(Range range) { ranges.Add(range); }
        public bool IsEmpty() { return ranges.Count == 0; }
        public bool Contains(Position p) { return ranges.Any(r => r.Contains(p)); }

        /// <summary>True when every cell of the range is in the region.</summary>
        public bool Contains(Range range)
        {
            for (int r = range.Start.Row; r <= range.End.Row; r++)
                for (int c = range.Start.Column; c <= range.End.Column; c++)
                    if (!Contains(new Position(r, c)))
                        return false;
            return true;
        }

        public bool ContainsRow(int row)
        {
            return ranges.Any(r => row >= r.Start.Row && row <= r.End.Row);
        }

        /// <summary>The rows that the region touches, ascending.</summary>
        public int[] GetRowsIndex()
        {
            return ranges.SelectMany(r => Enumerable.Range(r.Start.Row, r.End.Row - r.Start.Row + 1)).Distinct().OrderBy(i => i).ToArray();
        }

        internal void Remove(Range range) { ranges.Remove(range); }
        internal void Clear() { ranges.Clear(); }
        internal RangeRegion Copy() { var c = new RangeRegion(); c.ranges.AddRange(ranges); return c; }

        public IEnumerator<Range> GetEnumerator() { return ranges.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return ranges.GetEnumerator(); }
    }

    public class RangeRegionChangedEventArgs : EventArgs
    {
        public RangeRegionChangedEventArgs(RangeRegion added, RangeRegion removed)
        {
            AddedRange = added;
            RemovedRange = removed;
        }

        public RangeRegion AddedRange { get; }
        public RangeRegion RemovedRange { get; }
    }

    public delegate void RangeRegionChangedEventHandler(object sender, RangeRegionChangedEventArgs e);

    /// <summary>A column of the grid.</summary>
    public class ColumnInfo
    {
        private int width = 50;
        private bool visible = true;
        private readonly ColumnInfoCollection owner;

        internal ColumnInfo(ColumnInfoCollection owner)
        {
            this.owner = owner;
        }

        public int Index { get { return owner.IndexOf(this); } }
        public object Tag { get; set; }
        public int MinimalWidth { get; set; } = 5;

        public int Width
        {
            get { return width; }
            set
            {
                value = Math.Max(value, MinimalWidth);
                if (width == value)
                    return;
                width = value;
                owner.OnWidthChanged(this);
            }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; owner.Grid.LayoutChanged(); }
        }
    }

    public class ColumnInfoEventArgs : EventArgs
    {
        public ColumnInfoEventArgs(ColumnInfo column)
        {
            Column = column;
        }

        public ColumnInfo Column { get; }
    }

    public delegate void ColumnInfoEventHandler(object sender, ColumnInfoEventArgs e);

    public class ColumnInfoCollection : IEnumerable<ColumnInfo>
    {
        private readonly List<ColumnInfo> list = new List<ColumnInfo>();

        internal ColumnInfoCollection(GridVirtual grid)
        {
            Grid = grid;
        }

        internal GridVirtual Grid { get; }
        public int Count { get { return list.Count; } }
        public ColumnInfo this[int index] { get { return list[index]; } }
        public event ColumnInfoEventHandler ColumnWidthChanged;

        public int IndexOf(ColumnInfo column) { return list.IndexOf(column); }

        internal void SetCount(int count)
        {
            while (list.Count < count)
                list.Add(new ColumnInfo(this));
            if (list.Count > count)
                list.RemoveRange(count, list.Count - count);
        }

        internal void OnWidthChanged(ColumnInfo column)
        {
            Grid.LayoutChanged();
            ColumnWidthChanged?.Invoke(this, new ColumnInfoEventArgs(column));
        }

        public IEnumerator<ColumnInfo> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>A row of the grid.</summary>
    public class RowInfo
    {
        private int height = 20;
        private readonly RowInfoCollection owner;

        internal RowInfo(RowInfoCollection owner)
        {
            this.owner = owner;
        }

        public int Height
        {
            get { return height; }
            set { height = Math.Max(1, value); owner.Grid.LayoutChanged(); }
        }
    }

    public class RowInfoCollection : IEnumerable<RowInfo>
    {
        private readonly List<RowInfo> list = new List<RowInfo>();

        internal RowInfoCollection(GridVirtual grid)
        {
            Grid = grid;
        }

        internal GridVirtual Grid { get; }
        public int Count { get { return list.Count; } }
        public RowInfo this[int index] { get { return list[index]; } }

        public int IndexOf(RowInfo row) { return list.IndexOf(row); }

        /// <summary>Removes the row and its cells.</summary>
        public void Remove(int index)
        {
            Grid.RemoveRowAt(index);
        }

        /// <summary>The row at a y coordinate of the grid's client area, or null below the last row.</summary>
        public int? RowAtPoint(int y)
        {
            int row = Grid.RowAt(y);
            return row < 0 ? (int?)null : row;
        }

        internal void RemoveAt(int index) { list.RemoveAt(index); }

        internal void SetCount(int count)
        {
            while (list.Count < count)
                list.Add(new RowInfo(this));
            if (list.Count > count)
                list.RemoveRange(count, list.Count - count);
        }

        public IEnumerator<RowInfo> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>A cell together with its grid and position, as handed to controllers.</summary>
    public class CellContext
    {
        public CellContext(GridVirtual grid, Position position, ICellVirtual cell)
        {
            Grid = grid;
            Position = position;
            Cell = cell;
        }

        public GridVirtual Grid { get; }
        public Position Position { get; }
        public ICellVirtual Cell { get; }
    }

    /// <summary>Controllers that get the events of every cell of a grid.</summary>
    public class GridController
    {
        internal readonly List<IController> Controllers = new List<IController>();

        public void AddController(IController controller)
        {
            if (controller != null && !Controllers.Contains(controller))
                Controllers.Add(controller);
        }

        public void RemoveController(IController controller)
        {
            Controllers.Remove(controller);
        }
    }

    /// <summary>The grid control: layout, drawing, mouse and keys, editing.</summary>
    public abstract class GridVirtual : Panel
    {
        private int fixedRows, fixedColumns;
        private GridSelectionMode selectionMode;
        private Position hovered = Position.Empty;
        private readonly ToolTip toolTip = new ToolTip();
        private EditorBase activeEditor;
        private Position editPosition = Position.Empty;

        protected GridVirtual()
        {
            DoubleBuffered = true;
            AutoScroll = true;
            TabStop = true;
            BackColor = SystemColors.Window;
            SetStyle(ControlStyles.Selectable | ControlStyles.ResizeRedraw, true);
            Rows = new RowInfoCollection(this);
            Columns = new ColumnInfoCollection(this);
            Selection = new SelectionBase(this);
        }

        public RowInfoCollection Rows { get; }
        public ColumnInfoCollection Columns { get; }
        public SelectionBase Selection { get; }
        public GridController Controller { get; } = new GridController();
        public bool EnableSort { get; set; }
        public CellOptimizeMode OptimizeMode { get; set; }
        public string ToolTipText { get; set; } = "";

        public int FixedRows
        {
            get { return fixedRows; }
            set { fixedRows = Math.Max(0, value); LayoutChanged(); }
        }

        public int FixedColumns
        {
            get { return fixedColumns; }
            set { fixedColumns = Math.Max(0, value); LayoutChanged(); }
        }

        public GridSelectionMode SelectionMode
        {
            get { return selectionMode; }
            set { selectionMode = value; Selection.ResetSelection(false); }
        }

        public abstract ICellVirtual GetCell(int row, int column);

        public ICellVirtual GetCell(Position position)
        {
            return GetCell(position.Row, position.Column);
        }

        /// <summary>The cells of one row, one entry per column.</summary>
        public ICellVirtual[] GetCellsAtRow(int row)
        {
            return Enumerable.Range(0, Columns.Count).Select(c => GetCell(row, c)).ToArray();
        }

        internal abstract void RemoveRowAt(int index);

        /// <summary>Fits the columns to their widest text and the rows to their highest content.</summary>
        public void AutoSizeCells()
        {
            using (Graphics g = CreateGraphics())
            {
                for (int c = 0; c < Columns.Count; c++)
                {
                    int width = 20;
                    for (int r = 0; r < Rows.Count; r++)
                        if (GetCell(r, c) is Cell cell && cell.ColumnSpan <= 1)
                            width = Math.Max(width, Measure(g, cell).Width);
                    Columns[c].Width = width;
                }
                for (int r = 0; r < Rows.Count; r++)
                {
                    int height = Font.Height + 6;
                    for (int c = 0; c < Columns.Count; c++)
                        if (GetCell(r, c) is Cell cell)
                            height = Math.Max(height, Measure(g, cell).Height);
                    Rows[r].Height = height;
                }
            }
        }

        private Size Measure(Graphics g, Cell cell)
        {
            Size text = TextRenderer.MeasureText(g, cell.DisplayText, Font);
            int imageWidth = cell.Image != null ? cell.Image.Width + 4 : 0;
            int imageHeight = cell.Image?.Height ?? 0;
            return new Size(text.Width + imageWidth + 8, Math.Max(text.Height, imageHeight) + 6);
        }

        /// <summary>Scrolls the cell into view.</summary>
        public void ShowCell(Position position, bool ignorePartial)
        {
            if (position.Row < 0 || position.Row >= Rows.Count || position.Column < 0 || position.Column >= Columns.Count)
                return;
            Point scroll = new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y);
            if (position.Column >= FixedColumns)
            {
                int left = Offset(position.Column, true) - FixedWidth, right = left + Columns[position.Column].Width;
                int view = ClientSize.Width - FixedWidth;
                if (left < scroll.X) scroll.X = left;
                else if (right > scroll.X + view) scroll.X = right - view;
            }
            if (position.Row >= FixedRows)
            {
                int top = Offset(position.Row, false) - FixedHeight, bottom = top + Rows[position.Row].Height;
                int view = ClientSize.Height - FixedHeight;
                if (top < scroll.Y) scroll.Y = top;
                else if (bottom > scroll.Y + view) scroll.Y = bottom - view;
            }
            AutoScrollPosition = scroll;
            Invalidate();
        }

        #region Geometry

        private int FixedWidth { get { return Offset(Math.Min(FixedColumns, Columns.Count), true); } }
        private int FixedHeight { get { return Offset(Math.Min(FixedRows, Rows.Count), false); } }

        /// <summary>The unscrolled left edge of a column or top edge of a row.</summary>
        private int Offset(int index, bool column)
        {
            int sum = 0;
            for (int i = 0; i < index; i++)
                sum += column ? (Columns[i].Visible ? Columns[i].Width : 0) : Rows[i].Height;
            return sum;
        }

        /// <summary>The client rectangle of a cell (including its column span).</summary>
        internal Rectangle CellRectangle(Position p)
        {
            int x = Offset(p.Column, true) + (p.Column >= FixedColumns ? AutoScrollPosition.X : 0);
            int y = Offset(p.Row, false) + (p.Row >= FixedRows ? AutoScrollPosition.Y : 0);
            int span = (GetCell(p) as Cell)?.ColumnSpan ?? 1;
            int width = 0;
            for (int c = p.Column; c < Math.Min(Columns.Count, p.Column + Math.Max(1, span)); c++)
                width += Columns[c].Visible ? Columns[c].Width : 0;
            return new Rectangle(x, y, width, Rows[p.Row].Height);
        }

        internal int RowAt(int y)
        {
            for (int r = 0; r < Rows.Count; r++)
            {
                int top = Offset(r, false) + (r >= FixedRows ? AutoScrollPosition.Y : 0);
                if (r >= FixedRows && top + Rows[r].Height <= FixedHeight)
                    continue;
                if (y >= top && y < top + Rows[r].Height)
                    return r;
            }
            return -1;
        }

        private int ColumnAt(int x)
        {
            for (int c = 0; c < Columns.Count; c++)
            {
                if (!Columns[c].Visible)
                    continue;
                int left = Offset(c, true) + (c >= FixedColumns ? AutoScrollPosition.X : 0);
                if (c >= FixedColumns && left + Columns[c].Width <= FixedWidth)
                    continue;
                if (x >= left && x < left + Columns[c].Width)
                    return c;
            }
            return -1;
        }

        /// <summary>The position of the cell at a client point (the start of a spanning cell), or Empty.</summary>
        public Position PositionAtPoint(Point point)
        {
            int row = RowAt(point.Y), column = ColumnAt(point.X);
            if (row < 0 || column < 0)
                return Position.Empty;
            for (int c = column; c >= 0; c--)
                if (GetCell(row, c) is Cell cell && c + Math.Max(1, cell.ColumnSpan) > column)
                    return new Position(row, c);
            return new Position(row, column);
        }

        internal void LayoutChanged()
        {
            AutoScrollMinSize = new Size(Offset(Columns.Count, true), Offset(Rows.Count, false));
            if (activeEditor != null && editPosition.Row < Rows.Count && editPosition.Column < Columns.Count)
                activeEditor.EditControl.Bounds = CellRectangle(editPosition);
            Invalidate();
        }

        #endregion

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int fixedWidth = FixedWidth, fixedHeight = FixedHeight;
            // scrolled cells first, then fixed rows, fixed columns and the corner over them
            Paint(g, new Rectangle(fixedWidth, fixedHeight, ClientSize.Width, ClientSize.Height), r => r >= FixedRows, c => c >= FixedColumns);
            Paint(g, new Rectangle(fixedWidth, 0, ClientSize.Width, fixedHeight), r => r < FixedRows, c => c >= FixedColumns);
            Paint(g, new Rectangle(0, fixedHeight, fixedWidth, ClientSize.Height), r => r >= FixedRows, c => c < FixedColumns);
            Paint(g, new Rectangle(0, 0, fixedWidth, fixedHeight), r => r < FixedRows, c => c < FixedColumns);
            if (BorderStyle == BorderStyle.None && Focused)
                ControlPaint.DrawFocusRectangle(g, ClientRectangle);
        }

        private void Paint(Graphics g, Rectangle clip, Func<int, bool> rows, Func<int, bool> columns)
        {
            if (clip.Width <= 0 || clip.Height <= 0)
                return;
            g.SetClip(clip);
            for (int r = 0; r < Rows.Count; r++)
            {
                if (!rows(r))
                    continue;
                for (int c = 0; c < Columns.Count; c++)
                {
                    if (!columns(c) || !Columns[c].Visible)
                        continue;
                    var p = new Position(r, c);
                    ICellVirtual cell = GetCell(p);
                    Rectangle rect = CellRectangle(p);
                    if (cell is Cell real && real.ColumnSpan > 1)
                        c += real.ColumnSpan - 1;
                    if (!rect.IntersectsWith(clip))
                        continue;
                    bool selected = r >= FixedRows && c >= FixedColumns && Selection.IsSelected(p);
                    var view = cell?.View as Cells.Views.ViewBase ?? Cells.Views.Cell.Default;
                    view.DrawCell(g, rect, cell as Cell, selected, Font);
                    if (p == Selection.ActivePosition && Focused)
                        Selection.Border.Draw(g, rect);
                }
            }
            g.ResetClip();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            EndEdit(true);
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            EndEdit(true);
            base.OnMouseWheel(e);
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        #endregion

        #region Mouse and keys

        private IEnumerable<IController> ControllersOf(ICellVirtual cell)
        {
            var own = (cell as Cell)?.Controllers ?? Enumerable.Empty<IController>();
            return own.Concat(Controller.Controllers).ToList();
        }

        internal CellContext Context(Position p)
        {
            return new CellContext(this, p, GetCell(p));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            Position p = PositionAtPoint(e.Location);
            if (p == Position.Empty || e.Button != MouseButtons.Left)
                return;
            EndEdit(true);
            var cell = GetCell(p) as Cell;
            if (cell != null && !cell.Controllers.Contains(Unselectable.Default))
            {
                if ((ModifierKeys & Keys.Control) != 0 && Selection.EnableMultSelection)
                    Selection.ToggleCell(p);
                else if ((ModifierKeys & Keys.Shift) != 0 && Selection.EnableMultSelection && Selection.ActivePosition != Position.Empty)
                    Selection.ExtendTo(p);
                else
                    Selection.Focus(p, true);
            }
            if (cell is Cells.CheckBox box && box.Editable)
            {
                box.Checked = !box.Checked;
                RaiseValueChanged(p);
            }
            else if (cell?.Editor != null && (cell.Editor.EditableMode & (EditableMode.SingleClick | EditableMode.Focus)) != 0)
                BeginEdit(p, null);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Position p = PositionAtPoint(e.Location);
            if (p != Position.Empty && e.Button == MouseButtons.Left)
                foreach (IController c in ControllersOf(GetCell(p)))
                    c.OnClick(Context(p), e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Position p = PositionAtPoint(e.Location);
            if (p != Position.Empty && GetCell(p) is Cell cell && cell.Editor != null && (cell.Editor.EditableMode & EditableMode.DoubleClick) != 0)
                BeginEdit(p, null);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Position p = PositionAtPoint(e.Location);
            if (p == hovered)
                return;
            if (hovered != Position.Empty && hovered.Row < Rows.Count && hovered.Column < Columns.Count)
                foreach (IController c in ControllersOf(GetCell(hovered)))
                    c.OnMouseLeave(Context(hovered), e);
            hovered = p;
            if (p != Position.Empty)
                foreach (IController c in ControllersOf(GetCell(p)))
                    c.OnMouseEnter(Context(p), e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (hovered != Position.Empty && hovered.Row < Rows.Count && hovered.Column < Columns.Count)
                foreach (IController c in ControllersOf(GetCell(hovered)))
                    c.OnMouseLeave(Context(hovered), e);
            hovered = Position.Empty;
        }

        internal void ShowToolTip(string text)
        {
            toolTip.SetToolTip(this, string.IsNullOrEmpty(text) ? ToolTipText : text);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.Home: case Keys.End:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Position p = Selection.ActivePosition;
            if (p != Position.Empty && p.Row < Rows.Count && p.Column < Columns.Count)
            {
                foreach (IController c in ControllersOf(GetCell(p)))
                    c.OnKeyDown(Context(p), e);
                if (e.Handled)
                    return;
            }
            p = Selection.ActivePosition;
            int row = p.Row, column = p.Column;
            switch (e.KeyCode)
            {
                case Keys.Up: row--; break;
                case Keys.Down: row++; break;
                case Keys.Left: column--; break;
                case Keys.Right: column++; break;
                case Keys.F2:
                    if (GetCell(p) is Cell cell && cell.Editor != null && (cell.Editor.EditableMode & EditableMode.F2) != 0)
                        BeginEdit(p, null);
                    return;
                case Keys.Space:
                    if (GetCell(p) is Cells.CheckBox box && box.Editable)
                    {
                        box.Checked = !box.Checked;
                        RaiseValueChanged(p);
                    }
                    return;
                default:
                    return;
            }
            if (p == Position.Empty)
            {
                row = FixedRows;
                column = FixedColumns;
            }
            row = Math.Max(FixedRows, Math.Min(Rows.Count - 1, row));
            column = Math.Max(FixedColumns, Math.Min(Columns.Count - 1, column));
            if (row >= 0 && column >= 0 && row < Rows.Count && column < Columns.Count)
            {
                Selection.Focus(new Position(row, column), true);
                e.Handled = true;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            Position p = Selection.ActivePosition;
            if (!char.IsControl(e.KeyChar) && p != Position.Empty && GetCell(p) is Cell cell && cell.Editor != null
                && (cell.Editor.EditableMode & EditableMode.AnyKey) != 0)
            {
                BeginEdit(p, e.KeyChar);
                e.Handled = true;
            }
        }

        /// <summary>Tells the controllers of a cell and of the grid that its value was changed by the user.</summary>
        internal void RaiseValueChanged(Position p)
        {
            Invalidate();
            foreach (IController c in ControllersOf(GetCell(p)))
                c.OnValueChanged(Context(p), EventArgs.Empty);
        }

        #endregion

        #region Editing

        /// <summary>Opens the cell's editor over the cell.</summary>
        internal void BeginEdit(Position p, char? firstKey)
        {
            if (!(GetCell(p) is Cell cell) || cell.Editor == null)
                return;
            EndEdit(true);
            activeEditor = cell.Editor;
            editPosition = p;
            activeEditor.Owner = this;
            Control control = activeEditor.EditControl;
            if (control.Parent != this)
                Controls.Add(control);
            control.Bounds = CellRectangle(p);
            activeEditor.SetEditValue(cell.Value);
            control.Visible = true;
            control.Focus();
            activeEditor.OnEditStarted(firstKey);
        }

        /// <summary>Closes the open editor; with commit its value goes into the cell.</summary>
        internal void EndEdit(bool commit)
        {
            EditorBase editor = activeEditor;
            Position p = editPosition;
            if (editor == null)
                return;
            activeEditor = null;
            editPosition = Position.Empty;
            bool hadFocus = editor.EditControl.ContainsFocus;
            editor.EditControl.Visible = false;
            if (hadFocus)
                Focus();
            if (!commit || p.Row >= Rows.Count || p.Column >= Columns.Count || !(GetCell(p) is Cell cell) || cell.Editor != editor)
                return;
            object value;
            try { value = editor.GetEditedValue(); }
            catch (Exception) { return; }
            if (Equals(value, cell.Value))
                return;
            cell.Value = value;
            RaiseValueChanged(p);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A grid that holds its cells: grid[row, column].</summary>
    public class Grid : GridVirtual
    {
        private readonly List<List<ICell>> cells = new List<List<ICell>>();

        public ICell this[int row, int column]
        {
            get { return cells[row][column]; }
            set
            {
                cells[row][column] = value;
                if (value is Cell cell)
                    cell.Grid = this;
                Invalidate();
            }
        }

        public int RowsCount
        {
            get { return cells.Count; }
            set
            {
                EndEdit(false);
                value = Math.Max(0, value);
                while (cells.Count < value)
                    cells.Add(new List<ICell>(new ICell[ColumnsCount]));
                if (cells.Count > value)
                    cells.RemoveRange(value, cells.Count - value);
                Rows.SetCount(value);
                Selection.Clip();
                LayoutChanged();
            }
        }

        public int ColumnsCount
        {
            get { return Columns.Count; }
            set
            {
                EndEdit(false);
                value = Math.Max(0, value);
                foreach (List<ICell> row in cells)
                {
                    while (row.Count < value)
                        row.Add(null);
                    if (row.Count > value)
                        row.RemoveRange(value, row.Count - value);
                }
                Columns.SetCount(value);
                Selection.Clip();
                LayoutChanged();
            }
        }

        public override ICellVirtual GetCell(int row, int column)
        {
            if (row < 0 || row >= cells.Count || column < 0 || column >= Columns.Count)
                return null;
            return cells[row][column];
        }

        internal override void RemoveRowAt(int index)
        {
            if (index < 0 || index >= cells.Count)
                return;
            EndEdit(false);
            cells.RemoveAt(index);
            Rows.RemoveAt(index);
            Selection.Clip();
            LayoutChanged();
        }
    }
}
