using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrineVio
{
    /// <summary>
    /// Kind of an option cell. The page XML names it in the "type" attribute of a cell (see
    /// CellTypeParser).
    /// </summary>
    public enum CellType
    {
        None,
        LabelCell,
        HeaderCell,
        FSHeaderCell,
        TextBoxCell,
        NumTextBoxCell,
        NumberCell,
        PathTextBoxCell,
        FilePathCell,
        ComboBoxCell,
        CheckBoxCell,
        CheckboxCell = CheckBoxCell,
        ButtonCell,
        SpinCell,
        RadioButtonCell,
        PlaceHolderCell,
        CustomCell,
        UserControlCell,
        GroupBoxCell,
    }

    /// <summary>
    /// Maps the "type" attribute of a cell element to its CellType; unknown names give None.
    /// </summary>
    public static class CellTypeParser
    {
        public static CellType Parse(string type)
        {
            switch ((type ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "label": return CellType.LabelCell;
                case "header": return CellType.HeaderCell;
                case "textbox": return CellType.TextBoxCell;
                case "num-textbox": return CellType.NumberCell;
                case "path-textbox": return CellType.FilePathCell;
                case "combobox": return CellType.ComboBoxCell;
                case "checkbox": return CellType.CheckBoxCell;
                case "button": return CellType.ButtonCell;
                case "spin": return CellType.SpinCell;
                case "radio": return CellType.RadioButtonCell;
                case "placeholder": return CellType.PlaceHolderCell;
                case "custom": return CellType.CustomCell;
            }
            // The enum names themselves are accepted too, e.g. "TextBoxCell".
            CellType parsed;
            if (Enum.TryParse(type, true, out parsed))
                return parsed;
            return CellType.None;
        }
    }

    /// <summary>
    /// Sides of a cell that get a border line.
    /// </summary>
    [Flags]
    public enum CellBorder
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
        Vertical = Left | Right,
        Horizontal = Top | Bottom,
        All = Vertical | Horizontal,
    }

    /// <summary>
    /// How an OptionGroup shows its rows: under a header row, or inside a group box.
    /// </summary>
    public enum OptionGroupStyle
    {
        Header,
        Group,
    }

    /// <summary>
    /// A cell that can show the "mixed values" state of an option shared by several objects.
    /// </summary>
    public interface IIndeterminateCell
    {
        bool Indeterminate { get; set; }
    }

    /// <summary>
    /// A cell whose numeric input is limited to a range.
    /// </summary>
    public interface IMinMaxCell
    {
        double MinValue { get; set; }
        double MaxValue { get; set; }
    }

    /// <summary>
    /// A cell whose control edits its text in place, as in a grid.
    /// </summary>
    public interface IEditableGridCellControl
    {
        bool Indeterminate { get; set; }
    }

    /// <summary>
    /// A cell that checks its input before the value is taken.
    /// </summary>
    public interface IOptionValidCheck
    {
        bool HasValidInput { get; }
    }

    /// <summary>
    /// A cell whose control is handed in from outside, mostly by a page when the cell has been
    /// created. A control marked CellControlExtern belongs to the page: the dialog only detaches it
    /// and the cell does not dispose it.
    /// </summary>
    public class CustomCell : OptionCell
    {
        public CustomCell(string ident) : base(CellType.CustomCell)
        {
            Ident = ident;
        }

        public new Control CellControl
        {
            get { return _cellControl; }
            set { _cellControl = value; }
        }

        public bool CellControlExtern { get; set; }

        /// <summary>
        /// A custom cell shown in a grid view shows its control without the caption column.
        /// </summary>
        public bool HideCaptionInGridView { get; set; }

        public bool EnableDoubleClick { get; set; }

        public bool AcceptMinimalSize { get; set; }

        public int RowHeight { get; set; }

        public bool ShowAlwaysExpanded { get; set; }

        public int FixedHeight { get { return PreferredHeight; } set { PreferredHeight = value; } }

        public bool IsControlExternal { get { return CellControlExtern; } set { CellControlExtern = value; } }

        protected override void DisposeCellControl()
        {
            if (CellControlExtern)
                _cellControl = null;
            else
                base.DisposeCellControl();
        }
    }

    /// <summary>
    /// The custom cell (a grid or other control handed in by the page) under the name the older property dialog creates it by.
    /// </summary>
    public class Option_Cell_Grid : CustomCell
    {
        public Option_Cell_Grid(string ident) : base(ident)
        {
        }
    }

    /// <summary>
    /// A custom cell whose control belongs to the options dialog page that created it; the dialog
    /// detaches such controls before it disposes its cells.
    /// </summary>
    public class ControlCell : CustomCell
    {
        public ControlCell(string ident, Control control) : base(ident)
        {
            CellControl = control;
            CellControlExtern = true;
        }

        public bool BelongsToOptionsDialog { get { return CellControlExtern; } set { CellControlExtern = value; } }
    }

    /// <summary>
    /// The group box that frames the rows of an OptionGroup of style Group.
    /// </summary>
    public class GroupBoxCell : OptionCell
    {
        public GroupBoxCell(string text) : base(CellType.GroupBoxCell)
        {
            CellControl = new FSCGroupBox();
            CellControl.Text = text ?? string.Empty;
        }
    }

    /// <summary>
    /// Viewport of a header or footer table (IsMiddleRegion) or of the scrolling middle table.
    /// </summary>
    public class ScrollTablePanel : OptionTableViewport
    {
        public bool IsMiddleRegion { get; set; }
    }

    /// <summary>
    /// Spin box for a font size; Unit is the length unit the size is given in.
    /// </summary>
    public class FontSpinBox : ValdeVan.Common.Controls.SpinEditEx
    {
        public FontSpinBox(bool indeterminate)
        {
            DecimalPlaces = 1;
            // An indeterminate box starts without a shown value.
            if (indeterminate)
                Text = string.Empty;
        }

        public GalriVia.FTUnitLength Unit { get; set; }
    }
}
