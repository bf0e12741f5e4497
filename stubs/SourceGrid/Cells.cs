// Stand-in for SourceGrid's cells, views, editors, controllers and selection (served by no
// registry), with only the members part 004 uses, written from those callers: cells hold a value,
// views draw them, editors (text box, combo box) change them, controllers react to the user, and
// the selection keeps the selected ranges and the focused cell.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevAge.ComponentModel;
using DevAge.Drawing;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;

namespace SourceGrid.Cells
{
    public interface ICellVirtual
    {
        IView View { get; set; }
        EditorBase Editor { get; set; }
    }

    public interface ICell : ICellVirtual
    {
        object Value { get; set; }
    }

    /// <summary>A cell: a value shown by a view and changed by an editor.</summary>
    public class Cell : ICell
    {
        private object value;
        internal readonly List<IController> Controllers = new List<IController>();

        public Cell() : this(null) { }

        public Cell(object value) : this(value, (EditorBase)null) { }

        public Cell(object value, EditorBase editor)
        {
            this.value = value;
            Editor = editor;
            View = Views.Cell.Default;
        }

        internal GridVirtual Grid { get; set; }
        public IView View { get; set; }
        public EditorBase Editor { get; set; }
        public object Tag { get; set; }
        public string ToolTipText { get; set; } = "";
        public Image Image { get; set; }
        public int ColumnSpan { get; set; } = 1;

        public object Value
        {
            get { return value; }
            set { this.value = value; Grid?.Invalidate(); }
        }

        /// <summary>The shown text: the editor's conversion of the value, else the value's text.</summary>
        public virtual string DisplayText
        {
            get { return Editor != null ? Editor.ValueToDisplayString(Value) : Value?.ToString() ?? ""; }
        }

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

    /// <summary>A header cell of a column; it cannot be selected.</summary>
    public class ColumnHeader : Cell
    {
        public ColumnHeader() : this(null) { }

        public ColumnHeader(object value) : base(value)
        {
            View = Views.Header.Default;
            AddController(Unselectable.Default);
        }
    }

    /// <summary>A header cell of a row; it cannot be selected unless Unselectable is removed.</summary>
    public class RowHeader : Cell
    {
        public RowHeader() : this(null) { }

        public RowHeader(object value) : base(value)
        {
            View = Views.Header.Default;
            AddController(Unselectable.Default);
        }

        public bool ResizeEnabled { get; set; } = true;
    }

    /// <summary>A check box cell: its value is a bool that a click or the space key toggles.</summary>
    public class CheckBox : Cell
    {
        public CheckBox(string caption, bool isChecked) : base(isChecked)
        {
            Caption = caption;
            View = Views.CheckBox.Default;
        }

        public string Caption { get; set; }
        internal bool Editable { get; set; } = true;

        public bool Checked
        {
            get { return Value is bool b && b; }
            set { Value = value; }
        }

        public override string DisplayText
        {
            get { return Caption ?? ""; }
        }
    }
}

namespace SourceGrid.Cells.Views
{
    /// <summary>How a cell is drawn.</summary>
    public interface IView
    {
        Color BackColor { get; set; }
        RectangleBorder Border { get; set; }
    }

    /// <summary>Draws a cell: back colour, image, text and border.</summary>
    public class ViewBase : IView
    {
        public static Color DefaultBackColor { get { return SystemColors.Window; } }

        public Color BackColor { get; set; } = DefaultBackColor;
        public Color ForeColor { get; set; } = SystemColors.WindowText;
        public Font Font { get; set; }
        public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleLeft;

        public RectangleBorder Border { get; set; } = new RectangleBorder
        {
            Right = new BorderLine(SystemColors.ControlLight, 1),
            Bottom = new BorderLine(SystemColors.ControlLight, 1)
        };

        internal virtual void DrawCell(Graphics g, Rectangle r, Cells.Cell cell, bool selected, Font font)
        {
            using (var back = new SolidBrush(selected ? SystemColors.Highlight : BackColor))
                g.FillRectangle(back, r);
            DrawContent(g, Rectangle.Inflate(r, -2, -1), cell, selected ? SystemColors.HighlightText : ForeColor, Font ?? font);
            Border.Draw(g, r);
        }

        internal virtual void DrawContent(Graphics g, Rectangle r, Cells.Cell cell, Color fore, Font font)
        {
            if (cell == null)
                return;
            if (cell.Image != null)
            {
                g.DrawImage(cell.Image, r.X, r.Y + (r.Height - cell.Image.Height) / 2, cell.Image.Width, cell.Image.Height);
                r = new Rectangle(r.X + cell.Image.Width + 2, r.Y, Math.Max(0, r.Width - cell.Image.Width - 2), r.Height);
            }
            TextFormatFlags align = TextAlignment == ContentAlignment.MiddleCenter ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left;
            TextRenderer.DrawText(g, cell.DisplayText, font, r, fore, align | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>The plain cell view.</summary>
    public class Cell : ViewBase
    {
        public static readonly Cell Default = new Cell();
    }

    /// <summary>A cell view with a drop-down arrow, for cells edited by a combo box.</summary>
    public class ComboBox : Cell
    {
        public new static readonly ComboBox Default = new ComboBox();

        internal override void DrawContent(Graphics g, Rectangle r, Cells.Cell cell, Color fore, Font font)
        {
            int arrow = Math.Min(16, r.Height);
            base.DrawContent(g, new Rectangle(r.X, r.Y, Math.Max(0, r.Width - arrow), r.Height), cell, fore, font);
            if (r.Width > arrow)
                ControlPaint.DrawComboButton(g, new Rectangle(r.Right - arrow, r.Y + (r.Height - arrow) / 2, arrow, arrow), ButtonState.Flat);
        }
    }

    /// <summary>The view of header cells: a raised button face with centred text.</summary>
    internal class Header : Cell
    {
        internal new static readonly Header Default = new Header { BackColor = SystemColors.Control, TextAlignment = ContentAlignment.MiddleCenter };

        internal override void DrawCell(Graphics g, Rectangle r, Cells.Cell cell, bool selected, Font font)
        {
            using (var back = new SolidBrush(BackColor))
                g.FillRectangle(back, r);
            ControlPaint.DrawBorder3D(g, r, Border3DStyle.Etched, Border3DSide.Right | Border3DSide.Bottom);
            DrawContent(g, Rectangle.Inflate(r, -2, -1), cell, SystemColors.ControlText, Font ?? font);
        }
    }

    /// <summary>The view of check box cells: the box, then the caption.</summary>
    internal class CheckBox : Cell
    {
        internal new static readonly CheckBox Default = new CheckBox();

        internal override void DrawContent(Graphics g, Rectangle r, Cells.Cell cell, Color fore, Font font)
        {
            var box = cell as Cells.CheckBox;
            int size = Math.Min(13, r.Height);
            ControlPaint.DrawCheckBox(g, new Rectangle(r.X + 1, r.Y + (r.Height - size) / 2, size, size),
                (box?.Checked ?? false ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
            base.DrawContent(g, new Rectangle(r.X + size + 4, r.Y, Math.Max(0, r.Width - size - 4), r.Height), cell, fore, font);
        }
    }
}

namespace SourceGrid.Cells.Editors
{
    [Flags]
    public enum EditableMode { None = 0, Focus = 1, SingleClick = 2, DoubleClick = 4, AnyKey = 8, F2 = 16, Default = DoubleClick | AnyKey | F2 }

    /// <summary>Edits a cell value with a control that the grid places over the cell.</summary>
    public abstract class EditorBase : Validator
    {
        protected EditorBase(Type valueType)
        {
            ValueType = valueType ?? typeof(string);
        }

        public EditableMode EditableMode { get; set; } = EditableMode.Default;

        internal GridVirtual Owner { get; set; }
        internal abstract Control EditControl { get; }
        internal abstract void SetEditValue(object value);
        internal abstract object GetEditedValue();
        internal virtual void OnEditStarted(char? firstKey) { }

        /// <summary>Enter takes the value, Escape drops it, leaving the control takes it.</summary>
        protected void HookKeys(Control control)
        {
            control.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
                {
                    e.Handled = e.SuppressKeyPress = true;
                    Owner?.EndEdit(e.KeyCode == Keys.Enter);
                }
            };
            control.Leave += (s, e) => Owner?.EndEdit(true);
        }

        /// <summary>Converts the edited text to the value type.</summary>
        protected object FromText(string text)
        {
            if (ValueType == typeof(string) || ValueType == typeof(object))
                return text;
            return Convert.ChangeType(text, ValueType, System.Globalization.CultureInfo.CurrentCulture);
        }
    }

    /// <summary>A text box editor.</summary>
    public class TextBoxEditor : EditorBase
    {
        public TextBoxEditor(Type valueType) : base(valueType)
        {
            Control = new TextBox { BorderStyle = BorderStyle.FixedSingle, Visible = false };
            HookKeys(Control);
        }

        public TextBox Control { get; }
        internal override Control EditControl { get { return Control; } }

        internal override void SetEditValue(object value)
        {
            Control.Text = value?.ToString() ?? "";
            Control.SelectAll();
        }

        internal override object GetEditedValue()
        {
            return FromText(Control.Text);
        }

        internal override void OnEditStarted(char? firstKey)
        {
            if (firstKey.HasValue)
            {
                Control.Text = firstKey.Value.ToString();
                Control.SelectionStart = Control.Text.Length;
            }
        }

        /// <summary>The text box editor opens no drop-down list, so there is nothing to close.</summary>
        public void HideDropDown()
        {
        }
    }

    /// <summary>A combo box editor over a list of values, shown through ValueToDisplayString.</summary>
    public class ComboBox : EditorBase
    {
        public ComboBox(Type valueType, ICollection standardValues, bool standardValuesExclusive) : base(valueType)
        {
            StandardValues = standardValues;
            StandardValuesExclusive = standardValuesExclusive;
            Control = new System.Windows.Forms.ComboBox { Visible = false, DropDownStyle = standardValuesExclusive ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown };
            Control.Format += (s, e) => e.Value = ValueToDisplayString(e.ListItem);
            Control.SelectionChangeCommitted += (s, e) =>
            {
                if (Control.DropDownStyle == ComboBoxStyle.DropDownList)
                    Owner?.EndEdit(true);
            };
            HookKeys(Control);
        }

        public System.Windows.Forms.ComboBox Control { get; }
        internal override Control EditControl { get { return Control; } }

        internal override void SetEditValue(object value)
        {
            Control.Items.Clear();
            if (StandardValues != null)
                foreach (object item in StandardValues)
                    Control.Items.Add(item);
            int index = Control.Items.IndexOf(value);
            if (index < 0 && value != null)
                index = Control.Items.Cast<object>().ToList().FindIndex(i => Equals(i?.ToString(), value.ToString()));
            Control.SelectedIndex = index;
            if (index < 0 && Control.DropDownStyle != ComboBoxStyle.DropDownList)
                Control.Text = ValueToDisplayString(value);
        }

        internal override object GetEditedValue()
        {
            if (Control.SelectedIndex >= 0)
                return Control.SelectedItem;
            if (StandardValuesExclusive)
                throw new InvalidOperationException("No value chosen.");
            return FromText(Control.Text);
        }

        internal override void OnEditStarted(char? firstKey)
        {
            if (Control.DropDownStyle == ComboBoxStyle.DropDownList)
                Control.DroppedDown = true;
        }
    }

    /// <summary>Makes the default editor for a value type.</summary>
    public static class Factory
    {
        public static EditorBase Create(Type type)
        {
            return new TextBoxEditor(type);
        }
    }
}

namespace SourceGrid.Cells.Controllers
{
    /// <summary>Reacts to what the user does with a cell.</summary>
    public interface IController
    {
        void OnClick(CellContext sender, EventArgs e);
        void OnKeyDown(CellContext sender, KeyEventArgs e);
        void OnValueChanged(CellContext sender, EventArgs e);
        void OnMouseEnter(CellContext sender, EventArgs e);
        void OnMouseLeave(CellContext sender, EventArgs e);
    }

    /// <summary>A controller that does nothing; derived controllers override what they need.</summary>
    public class ControllerBase : IController
    {
        public virtual void OnClick(CellContext sender, EventArgs e) { }
        public virtual void OnKeyDown(CellContext sender, KeyEventArgs e) { }
        public virtual void OnValueChanged(CellContext sender, EventArgs e) { }
        public virtual void OnMouseEnter(CellContext sender, EventArgs e) { }
        public virtual void OnMouseLeave(CellContext sender, EventArgs e) { }
    }

    /// <summary>Marks a cell that a click does not select.</summary>
    public class Unselectable : ControllerBase
    {
        public static readonly Unselectable Default = new Unselectable();
    }

    /// <summary>A click on the cell selects its whole row.</summary>
    public class RowSelector : ControllerBase
    {
        public override void OnClick(CellContext sender, EventArgs e)
        {
            int row = sender.Position.Row;
            GridVirtual grid = sender.Grid;
            if (row < grid.FixedRows || row >= grid.Rows.Count)
                return;
            grid.Selection.Focus(new Position(row, Math.Min(grid.FixedColumns, grid.Columns.Count - 1)), true);
            grid.Selection.SelectRow(row, true);
        }
    }

    /// <summary>Shows the cell's ToolTipText while the mouse is over it.</summary>
    public class ToolTipText : ControllerBase
    {
        public override void OnMouseEnter(CellContext sender, EventArgs e)
        {
            sender.Grid.ShowToolTip((sender.Cell as Cell)?.ToolTipText);
        }

        public override void OnMouseLeave(CellContext sender, EventArgs e)
        {
            sender.Grid.ShowToolTip(null);
        }
    }
}

namespace SourceGrid.Selection
{
    /// <summary>
    /// The selected ranges of a grid and its focused cell. In row selection mode a selection always
    /// covers whole rows.
    /// </summary>
    public class SelectionBase
    {
        private readonly GridVirtual grid;
        private readonly RangeRegion region = new RangeRegion();

        internal SelectionBase(GridVirtual grid)
        {
            this.grid = grid;
            Border = new RectangleBorder(new BorderLine(SystemColors.Highlight, 2));
        }

        public RectangleBorder Border { get; set; }
        public bool EnableMultSelection { get; set; } = true;
        public Position ActivePosition { get; private set; } = Position.Empty;
        public event RangeRegionChangedEventHandler SelectionChanged;

        public RangeRegion GetSelectionRegion()
        {
            return region.Copy();
        }

        public bool IsEmpty()
        {
            return region.IsEmpty();
        }

        internal bool IsSelected(Position p)
        {
            return region.Contains(p);
        }

        public void SelectRange(Range range, bool select)
        {
            range = Widen(range);
            if (select)
            {
                if (!EnableMultSelection)
                    region.Clear();
                region.Add(range);
                Changed(new RangeRegion(range), new RangeRegion());
            }
            else
            {
                RangeRegion removed = new RangeRegion();
                foreach (Range r in region.Where(r => Overlaps(r, range)).ToList())
                {
                    region.Remove(r);
                    removed.Add(r);
                }
                Changed(new RangeRegion(), removed);
            }
        }

        public void SelectRow(int row, bool select)
        {
            SelectRange(new Range(row, 0, row, Math.Max(0, grid.Columns.Count - 1)), select);
        }

        public void ResetSelection(bool mantainFocus)
        {
            RangeRegion removed = region.Copy();
            region.Clear();
            if (!mantainFocus)
                ActivePosition = Position.Empty;
            Changed(new RangeRegion(), removed);
        }

        /// <summary>Makes the cell the focused one and scrolls to it; resetSelection makes it the only selected one.</summary>
        public bool Focus(Position position, bool resetSelection)
        {
            if (position.Row < 0 || position.Row >= grid.Rows.Count || position.Column < 0 || position.Column >= grid.Columns.Count)
                return false;
            ActivePosition = position;
            RangeRegion removed = new RangeRegion();
            if (resetSelection)
            {
                removed = region.Copy();
                region.Clear();
            }
            Range range = Widen(new Range(position.Row, position.Column, position.Row, position.Column));
            region.Add(range);
            grid.ShowCell(position, true);
            Changed(new RangeRegion(range), removed);
            return true;
        }

        internal void ToggleCell(Position p)
        {
            Range range = Widen(new Range(p.Row, p.Column, p.Row, p.Column));
            ActivePosition = p;
            SelectRange(range, !region.Contains(p));
        }

        internal void ExtendTo(Position p)
        {
            Position start = ActivePosition;
            RangeRegion removed = region.Copy();
            region.Clear();
            Range range = Widen(new Range(start.Row, start.Column, p.Row, p.Column));
            region.Add(range);
            Changed(new RangeRegion(range), removed);
        }

        /// <summary>Drops ranges and focus that lie outside the grid after rows or columns were removed.</summary>
        internal void Clip()
        {
            if (ActivePosition.Row >= grid.Rows.Count || ActivePosition.Column >= grid.Columns.Count)
                ActivePosition = Position.Empty;
            foreach (Range r in region.Where(r => r.End.Row >= grid.Rows.Count || r.End.Column >= grid.Columns.Count).ToList())
                region.Remove(r);
        }

        private Range Widen(Range range)
        {
            int lastColumn = Math.Max(0, grid.Columns.Count - 1), lastRow = Math.Max(0, grid.Rows.Count - 1);
            if (grid.SelectionMode == GridSelectionMode.Row)
                return new Range(range.Start.Row, 0, range.End.Row, lastColumn);
            if (grid.SelectionMode == GridSelectionMode.Column)
                return new Range(0, range.Start.Column, lastRow, range.End.Column);
            return range;
        }

        private static bool Overlaps(Range a, Range b)
        {
            return a.Start.Row <= b.End.Row && b.Start.Row <= a.End.Row && a.Start.Column <= b.End.Column && b.Start.Column <= a.End.Column;
        }

        private void Changed(RangeRegion added, RangeRegion removed)
        {
            grid.Invalidate();
            SelectionChanged?.Invoke(this, new RangeRegionChangedEventArgs(added, removed));
        }
    }
}
