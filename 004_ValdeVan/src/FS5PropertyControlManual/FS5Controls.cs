using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FS5PropertyControlManual
{
    /// <summary>How a parameter's value is entered (from the kind of its value cell).</summary>
    public enum LayoutStyle
    {
        /// <summary>A text box (free entry).</summary>
        TextBox,
        /// <summary>A combo box (one of a fixed list).</summary>
        ComboBox,
        /// <summary>A set of radio buttons (one of a fixed list).</summary>
        DropDown,
        /// <summary>A check box.</summary>
        CheckBox,
        /// <summary>Shown only.</summary>
        Label,
    }

    /// <summary>
    /// The parameter table control: shows the rows of parameters built from the parameter XML
    /// (MultiParamTable) and reports the user's changes through its events. It enumerates its
    /// parameters; FindParameter finds one by ident.
    /// </summary>
    public class ParameterTable : UserControl, IEnumerable<TableParameter>
    {
        internal readonly MultiParamTable Table;

        public ParameterTable()
        {
            AutoScroll = true;
            Table = new MultiParamTable(this);
        }

        /// <summary>
        /// Set while the cells' controls are updated from code: the change events those updates
        /// cause are not reported.
        /// </summary>
        public bool UpdatingControls { get; set; }

        /// <summary>Builds the table from the parameter XML; false when it cannot be built.</summary>
        public bool BuildFromXml(string xmlText) => Table.BuildFromXml(xmlText, this);

        /// <summary>Takes new values, ranges and flags for the built parameters from the XML.</summary>
        public bool SetValuesFromXml(string xmlText, bool resetFlags) => Table.SetValuesFromXml(xmlText, resetFlags);

        /// <summary>The parameter with the ident, or null.</summary>
        public TableParameter FindParameter(string ident) => ident == null ? null : Table[ident];

        public event EventHandler<ParameterButtonClickedEventArgs> ButtonClicked;
        public event EventHandler<ParameterValueChangedEventArgs> ValueChanged;
        public event EventHandler<ParameterUnitChangedEventArgs> UnitChanged;
        public event EventHandler<ParameterShowChangedEventArgs> ShowChecked;

        /// <summary>A parameter's button was clicked.</summary>
        internal void RaiseButtonClicked(object sender, ParameterButtonClickedEventArgs e) => ButtonClicked?.Invoke(this, e);
        /// <summary>A parameter's value was changed.</summary>
        internal void RaiseValueChanged(object sender, ParameterValueChangedEventArgs e) => ValueChanged?.Invoke(this, e);
        /// <summary>A parameter's unit was changed.</summary>
        internal void RaiseUnitChanged(object sender, ParameterUnitChangedEventArgs e) => UnitChanged?.Invoke(this, e);
        /// <summary>A parameter's "show" box was (un)checked.</summary>
        internal void RaiseShowChecked(object sender, ParameterShowChangedEventArgs e) => ShowChecked?.Invoke(this, e);

        public IEnumerator<TableParameter> GetEnumerator() => Table.ParameterProperties.Values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// One parameter of the table: a view on the six cells of its row (description, value,
    /// min/max, unit, show, button). Reading and writing its properties reads and writes the
    /// cells; the cells' change events are reported as the parameter's events.
    /// </summary>
    public class TableParameter
    {
        private readonly ParameterCell description, value, minMax, unit, show, button;
        private bool valid = true;

        internal TableParameter(string ident, ParameterCell description, ParameterCell value, ParameterCell minMax, ParameterCell unit, ParameterCell show, ParameterCell button)
        {
            Ident = ident;
            this.description = description;
            this.value = value;
            this.minMax = minMax;
            this.unit = unit;
            this.show = show;
            this.button = button;
            foreach (ParameterCell cell in Cells)
                cell.CellEvent += OnCellEvent;
        }

        private IEnumerable<ParameterCell> Cells
        {
            get
            {
                foreach (var cell in new[] { description, value, minMax, unit, show, button })
                    if (cell != null)
                        yield return cell;
            }
        }

        public string Ident { get; }

        public string Description { get => description?.Value; set { if (description != null) description.Value = value; } }
        public string Value { get => value?.Value; set { if (this.value != null) this.value.Value = value; } }
        public string MinMax { get => minMax?.Value; set { if (minMax != null) minMax.Value = value; } }
        public string Unit { get => unit?.Value; set { if (unit != null) unit.Value = value; } }
        public string Button { get => button?.Value; set { if (button != null) button.Value = value; } }

        /// <summary>The "show" box of the row (the parameter is shown on the drawing).</summary>
        public bool Show
        {
            get => show != null && bool.TryParse(show.Value, out bool b) && b;
            set { if (show != null) show.Value = value.ToString(); }
        }

        /// <summary>The values the value cell offers (combo box, radio buttons).</summary>
        public List<string> ValueRange { get => value?.ValueRange ?? new List<string>(); set { if (this.value != null) this.value.ValueRange = value; } }

        /// <summary>The display names of ValueRange.</summary>
        public List<string> ValueNames { get => value?.ValueNames ?? new List<string>(); set { if (this.value != null) this.value.ValueNames = value; } }

        /// <summary>The units the unit cell offers.</summary>
        public List<string> UnitRange { get => unit?.ValueRange ?? new List<string>(); set { if (unit != null) unit.ValueRange = value; } }

        /// <summary>The value can be edited.</summary>
        public bool Enabled
        {
            get => value == null || value.enabled;
            set { foreach (ParameterCell cell in Cells) cell.SetEnabled(value); }
        }

        /// <summary>The value's editor is enabled (the value is not taken automatically).</summary>
        public bool EnabledNew
        {
            get => value == null || value.enabledNew;
            set { foreach (ParameterCell cell in Cells) cell.SetEnabledNew(value); }
        }

        /// <summary>The value is valid (an invalid value is shown red).</summary>
        public bool Valid
        {
            get => valid;
            set { valid = value; this.value?.ShowValid(value); }
        }

        public bool Visible
        {
            get => value == null || value.Visible;
            set { foreach (ParameterCell cell in Cells) cell.Visible = value; }
        }

        /// <summary>How the value is entered.</summary>
        public LayoutStyle LayoutStyle
        {
            get
            {
                switch (value?.Type ?? CellKind.None)
                {
                    case CellKind.ComboBoxCell: return LayoutStyle.ComboBox;
                    case CellKind.RadioButtonCell: return LayoutStyle.DropDown;
                    case CellKind.CheckBoxCell: return LayoutStyle.CheckBox;
                    case CellKind.TextBoxCell: return LayoutStyle.TextBox;
                    default: return LayoutStyle.Label;
                }
            }
        }

        /// <summary>Sets the column span of the row's cell with the role; true when it changed.</summary>
        internal bool SetColumnSpan(CellRole role, int span)
        {
            foreach (ParameterCell cell in Cells)
            {
                if (cell.Role == role)
                {
                    if (cell.ColumnSpan == span)
                        return false;
                    cell.ColumnSpan = span;
                    return true;
                }
            }
            return false;
        }

        public event EventHandler<ParameterButtonClickedEventArgs> ButtonClicked;
        public event EventHandler<ParameterValueChangedEventArgs> ValueChanged;
        public event EventHandler<ParameterUnitChangedEventArgs> UnitChanged;
        public event EventHandler<ParameterShowChangedEventArgs> ShowChecked;

        private void OnCellEvent(object sender, CellValueChangedEventArgs e)
        {
            ParameterCell cell = e.Cell;
            if (cell == button || (cell == value && e.FromValueButton))
                ButtonClicked?.Invoke(this, new ParameterButtonClickedEventArgs(this));
            else if (cell == value)
                ValueChanged?.Invoke(this, new ParameterValueChangedEventArgs(this, Value));
            else if (cell == unit)
                UnitChanged?.Invoke(this, new ParameterUnitChangedEventArgs(this, Unit));
            else if (cell == show)
                ShowChecked?.Invoke(this, new ParameterShowChangedEventArgs(this, Show));
        }
    }

    /// <summary>The combo box of a combo-box cell.</summary>
    internal class CellComboBox : ComboBox
    {
        /// <summary>Clears the selection before the items are refilled.</summary>
        internal void ClearSelection()
        {
            SelectedIndex = -1;
            Text = string.Empty;
        }
    }

    /// <summary>
    /// The panel of a parameter group nested in another group (PropertyPanel cell), with the
    /// inner distances of its cell. A group with a title draws its border through PaintGroupBorder.
    /// </summary>
    internal class NestedGroupPanel : Panel
    {
        private readonly ParameterCell cell;

        public NestedGroupPanel(ParameterCell cell)
        {
            this.cell = cell;
            DoubleBuffered = true;
        }

        public int PaddingBottom { get; set; } = 2; // bottom
        public int PaddingTop { get; set; } = 2; // top
        public int PaddingLeft { get; set; } = 2; // left
        public int PaddingRight { get; set; } = 2; // right

        /// <summary>Paints the group border of a cell (the table's PaintGroupBorder).</summary>
        public Func<ParameterCell, PaintEventArgs, bool> PaintGroupBorder { get; set; }

        /// <summary>The panel is a group with a border.</summary>
        public bool IsBorderedGroup { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (IsBorderedGroup && cell != null)
                PaintGroupBorder?.Invoke(cell, e);
        }
    }

    /// <summary>
    /// The panel of a panel cell (the root group of a form, or the radio buttons of a value);
    /// a root group with a border draws it through PaintGroupBorder.
    /// </summary>
    internal class CellPanel : Panel
    {
        private readonly ParameterCell cell;

        public CellPanel() { }

        public CellPanel(ParameterCell cell)
        {
            this.cell = cell;
            DoubleBuffered = true;
        }

        /// <summary>Paints the group border of a cell (the table's PaintGroupBorder).</summary>
        public Func<ParameterCell, PaintEventArgs, bool> PaintGroupBorder { get; set; }

        /// <summary>The panel is a group with a border.</summary>
        public bool IsBorderedGroup { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (IsBorderedGroup && cell != null)
                PaintGroupBorder?.Invoke(cell, e);
        }
    }

    /// <summary>A cell's value changed (or its value button was clicked).</summary>
    internal class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(ParameterCell cell) : this(cell, false) { }

        public CellValueChangedEventArgs(ParameterCell cell, bool fromValueButton)
        {
            Cell = cell;
            FromValueButton = fromValueButton;
        }

        public ParameterCell Cell { get; }

        /// <summary>The event comes from the value button ("...") of a text-box value.</summary>
        public bool FromValueButton { get; }
    }

    /// <summary>A parameter's button was clicked.</summary>
    public class ParameterButtonClickedEventArgs : EventArgs
    {
        public ParameterButtonClickedEventArgs(TableParameter parameter) { Parameter = parameter; }
        public TableParameter Parameter { get; }
    }

    /// <summary>A parameter's value changed.</summary>
    public class ParameterValueChangedEventArgs : EventArgs
    {
        public ParameterValueChangedEventArgs(TableParameter parameter, string value) { Parameter = parameter; Value = value; }
        public TableParameter Parameter { get; }
        public string Value { get; }
    }

    /// <summary>A parameter's unit changed.</summary>
    public class ParameterUnitChangedEventArgs : EventArgs
    {
        public ParameterUnitChangedEventArgs(TableParameter parameter, string unit) { Parameter = parameter; Unit = unit; }
        public TableParameter Parameter { get; }
        public string Unit { get; }
    }

    /// <summary>A parameter's "show" box was (un)checked.</summary>
    public class ParameterShowChangedEventArgs : EventArgs
    {
        public ParameterShowChangedEventArgs(TableParameter parameter, bool show) { Parameter = parameter; Show = show; }
        public TableParameter Parameter { get; }
        public bool Show { get; }
    }
}
