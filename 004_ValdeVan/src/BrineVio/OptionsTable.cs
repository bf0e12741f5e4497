/*
 * Wraps a WinForms ComboBox and a PlaceholderTextBox as option cells that keep base.Value in step
 * with what the control shows and report user edits through OnValueChanged with an
 * FSOptionEventArgs. The combo cell binds a BindingList of ListBoxItem (display text plus tag
 * value) through a BindingSource: reading Value copies the selected tag into base.Value, and
 * writing Value selects the matching item. In both cells an m_Updating flag is raised around
 * code-driven changes so control events don't report them as edits. An indeterminate cell shows an
 * empty value, and the combo also gets a blank first item. The text cell validates after each
 * reported change, turns the text red when invalid, and shows an ErrorProvider icon when focus
 * leaves. PlaceholderTextBox paints grey hint text over an empty box after the normal paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace BrineVio
{
    public class ComboBoxCell : OptionCell, IEditableGridCellControl
    {
        /// <summary>
        /// Raised while code changes the selection, so cellControl_SelectedIndexChanged skips
        /// raising a value-changed event for it.
        /// </summary>
        private bool m_Updating;
        /// <summary>
        /// When set, PopulateComboBoxItems puts a blank item first; the public Indeterminate only
        /// reports true while Value is also empty.
        /// </summary>
        private bool _indeterminate;

        public ComboBox CellControl
        {
            get { return _cellControl as ComboBox; }
            private set { _cellControl = value; }
        }

        public override string Value
        {
            // Reading syncs storage: if the selected item's tag differs from base.Value, ignoring
            // case, the tag is written back first. With "on" stored and tag "ON" selected, nothing
            // is written and "on" is returned.
            get
            {
                if (CellControl != null)
                {
                    ListBoxItem item = CellControl.SelectedItem as ListBoxItem;
                    if (item != null && !string.Equals(base.Value, item.Tag.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        base.Value = item.Tag.ToString();
                    }
                }
                return base.Value;
            }
            // Stores the string first, then moves the selection with m_Updating raised so no
            // change event fires. If no item matches, the selection stays put, and the next read
            // replaces the stored string with that item's tag.
            set
            {
                base.Value = value;
                m_Updating = true;
                SetSelectedItemTo(value);
                m_Updating = false;
            }
        }
        public new bool Indeterminate
        {
            get { return _indeterminate && Value == string.Empty; }
            // Repopulates so the blank entry appears or disappears, then selects the blank item or
            // reassigns the current Value so it is selected again in the rebuilt list.
            set
            {
                _indeterminate = value;
                PopulateComboBoxItems();
                if (value)
                {
                    Value = string.Empty;
                }
                else Value = Value;
            }
        }

        /// <summary>
        /// Tag values; _valueNames holds display texts matched to them by index.
        /// </summary>
        private List<string> m_ValueRange = new List<string>();
        public List<string> ValueRange => m_ValueRange;
        private List<string> _valueNames = new List<string>();
        public List<string> ValueNames => _valueNames;

        /// <summary>
        /// The order matters: the list must be bound before Value is assigned, because selection
        /// works through the DataSource, and the handler is attached last so setup raises no change
        /// event. DropDownList limits the user to listed items.
        /// </summary>
        public ComboBoxCell(string option, string value, string[] values, string[] valueNames, bool indeterminate)
            : base(CellType.ComboBoxCell)
        {
            this._ident = option;
            CellControl = new ComboBox();
            CellControl.DropDownStyle = ComboBoxStyle.DropDownList;
            CellControl.DisplayMember = "Text";
            CellControl.ValueMember = "Tag";
            SetValueRange(values, valueNames);
            PopulateComboBoxItems();
            Value = value;
            if (indeterminate) Indeterminate = indeterminate;
            CellControl.SelectedIndexChanged += cellControl_SelectedIndexChanged;
        }

        /// <summary>
        /// Replaces both lists and rebuilds through the Indeterminate setter, which repopulates and
        /// reselects the current value.
        /// </summary>
        public void PopulateComboBoxItems(string[] values, string[] valueNames, bool _indeterminate)
        {
            SetValueRange(values, valueNames);
            Indeterminate = _indeterminate;
        }

        private BindingList<ListBoxItem> _itemList = new BindingList<ListBoxItem>();
        /// <summary>
        /// Saves Value before unbinding, because the getter reads the selection, then rebuilds and
        /// reselects it. Names shorter than values fall back to the tag: values {"a","b","c"} with
        /// names {"Alpha"} give Alpha/a, b/b, c/c.
        /// </summary>
        public void PopulateComboBoxItems()
        {
            try
            {
                string tempValue = Value;
                m_Updating = true;
                CellControl.BeginUpdate(); // causes the control to wait until insertion is completed before any redrawing or reordering
                // Unbinds before _itemList is cleared and refilled, since the same list instance
                // is rebound each time.
                CellControl.DataSource = null;
                BindingSource dataSource = new BindingSource();
                _itemList.Clear();
                if (_indeterminate)
                {
                    _itemList.Add(new ListBoxItem(string.Empty, string.Empty));
                }
                for (int I = 0; I < m_ValueRange.Count; I++)
                {
                    string nextText = I < _valueNames.Count ? _valueNames[I] : m_ValueRange[I];
                    _itemList.Add(new ListBoxItem(nextText, m_ValueRange[I]));
                }
                dataSource.DataSource = _itemList;
                CellControl.DataSource = dataSource;
                SetSelectedItemTo(tempValue);
                m_Updating = false;
            }
            catch (Exception e)
            {

            }
            CellControl.EndUpdate(); // re-enables drawing, redrawing, and item reordering of commands
        }

        /// <summary>
        /// Width is the widest item text measured in the control's font plus one scroll bar width;
        /// the height comes from the base. Items of 40 and 72 px with a 17 px scroll bar give 89.
        /// </summary>
        protected override Size DetermineEffectiveControlSize(int maximum)
        {
            Size reducedSize = base.DetermineEffectiveControlSize(maximum);
            if (CellControl == null || CellControl.DataSource == null)
            {
                return reducedSize;
            }

            BindingSource dataSource = CellControl.DataSource as BindingSource;
            if (dataSource == null) { return reducedSize; }

            int largestWidth = 0;
            foreach (object obj in dataSource)
            {
                ListBoxItem item = obj as ListBoxItem;
                if (item != null && !string.IsNullOrEmpty(item.Text))
                {

                    Size itemSize = TextRenderer.MeasureText(item.Text, CellControl.Font);
                    int itemWidth = itemSize.Width;
                    if (itemWidth > largestWidth) { largestWidth = itemWidth; }
                }
            }
            return new Size(largestWidth + SystemInformation.VerticalScrollBarWidth, reducedSize.Height);
        }

        /// <summary>
        /// Adjusts the control size before the base layout runs; TextBoxCell does these two steps
        /// in the opposite order.
        /// </summary>
        protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
        {
            AdjustControlSizeToMaximum(width, height);
            base.CalcLayout(viewport, x, y, width, height);
        }

        private void cellControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips code-driven changes; reading Value below also copies the new selection into
            // base.Value before it is reported.
            if (m_Updating) return;
            ListBoxItem comboBoxItem = CellControl.SelectedItem as ListBoxItem;
            if (comboBoxItem != null)
            {
                OnValueChanged(this, new FSOptionEventArgs(_ident, Value, Indeterminate));
            }
        }

        /// <summary>
        /// Copies into new lists, null giving an empty one, so lists obtained earlier from
        /// ValueRange or ValueNames no longer reflect the cell.
        /// </summary>
        private void SetValueRange(string[] values, string[] valueNames)
        {
            if (values != null) m_ValueRange = new List<string>(values);
            else m_ValueRange = new List<string>();
            if (valueNames != null) _valueNames = new List<string>(valueNames);
            else _valueNames = new List<string>();
        }

        /// <summary>
        /// Matches by tag string or by display text, case-sensitively, and selects the first match
        /// by moving the BindingSource position. No match leaves the selection unchanged, and any
        /// exception is swallowed.
        /// </summary>
        private void SetSelectedItemTo(string value)
        {
            if (CellControl == null || CellControl.DataSource == null) return;
            try
            {
                BindingSource dataSource = CellControl.DataSource as BindingSource;
                if (dataSource == null) return;
                foreach (object obj in dataSource)
                {
                    ListBoxItem comboBoxItem = obj as ListBoxItem;
                    if (comboBoxItem != null && (comboBoxItem.Tag.ToString() == value || comboBoxItem.Text == value))
                    {
                        dataSource.Position = dataSource.IndexOf(comboBoxItem);
                        break;
                    }
                }
                return;
            }
            catch (Exception e)
            {
                return;
            }
        }

        /// <summary>
        /// Maps tag to display text in list order; with duplicate tags the first one wins, and the
        /// blank indeterminate entry is included too.
        /// </summary>
        internal Dictionary<string, string> GetComboBoxContent()
        {
            Dictionary<string, string> content = new Dictionary<string, string>();
            BindingSource dataSource = CellControl.DataSource as BindingSource;
            if (dataSource == null) return content;

            foreach (object obj in dataSource)
            {
                ListBoxItem comboBoxItem = obj as ListBoxItem;
                if (comboBoxItem != null)
                {
                    string key = (string)comboBoxItem.Tag;
                    if (key != null && !content.ContainsKey(key)) content.Add(key, comboBoxItem.Text);
                }
            }
            return content;
        }

        /// <summary>
        /// Bound row: Text is shown through DisplayMember and Tag is the value through ValueMember.
        /// </summary>
        private class ListBoxItem : IEquatable<ListBoxItem>
        {
            public object Tag { get; set; }
            public string Text { get; set; }
            public ListBoxItem(string text, object obj)
            {
                this.Text = text;
                this.Tag = obj;
            }
            public override string ToString()
            {
                return Text;
            }

            /// <summary>
            /// Equal when either tags or texts match, so BindingSource.IndexOf in SetSelectedItemTo
            /// returns the first item that is equal under this rule.
            /// </summary>
            public bool Equals(ListBoxItem other)
            {
                if (other.Tag.Equals(Tag) || other.Text == Text)
                {
                    return true;
                }

                return false;
            }
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
    }
    public class TextBoxCell : OptionCell, IEditableGridCellControl
    {
        #region Constructor
        /// <summary>
        /// When m_Delayed is true, each keystroke restarts this 500 ms timer, so the change is
        /// reported once typing pauses that long.
        /// </summary>
        private System.Timers.Timer m_Timer;
        private bool m_Delayed;
        private bool m_Updating;
        private bool _indeterminate;
        protected ErrorProvider m_ErrorProvider;
        /// <summary>
        /// Makes Dispose run only once, so the timer is stopped and disposed a single time.
        /// </summary>
        private bool m_ControlDisposed;

        public PlaceholderTextBox CellControl
        {
            get { return _cellControl as PlaceholderTextBox; }
            private set { _cellControl = value; }
        }

        public override string Value
        {
            // Copies the control text into base.Value when they differ, compared ordinally, so
            // case matters here, unlike the combo cell.
            get
            { return CellControl != null && !String.Equals(base.Value, CellControl.Text, StringComparison.Ordinal) ? base.Value = CellControl.Text : base.Value; }
            set
            {
                // The text is written with m_Updating raised so TextChanged reports nothing. The
                // input is then treated as valid, and the LostFocus handler is called directly to
                // clear any error icon.
                base.Value = value;
                m_Updating = true;
                CellControl.Text = value;
                m_ValidInput = true;
                SetControlForeColor();
                CellControl_LostFocus(null, null);
                m_Updating = false;
            }
        }
        public new bool Indeterminate
        {
            get { return _indeterminate && Value == string.Empty; }
            set
            {
                // Only true clears the text; setting false leaves the current text in place.
                _indeterminate = value;
                if (value)
                {
                    Value = string.Empty;
                }
            }
        }
        public override bool ReadOnly
        {
            get { return base.ReadOnly; }
            // Keeps the stored flag and the text box's ReadOnly equal.
            set { _readOnly = CellControl.ReadOnly = value; }
        }
        public virtual string ErrorMessage { get; set; }
        public string CueBanner { get { return PlaceholderText; } set { PlaceholderText = value; } }
        public string PlaceholderText
        {
            get
            {
                return CellControl != null ? CellControl.PlaceholderText : string.Empty;
            }
            set
            {
                if (CellControl != null)
                {
                    CellControl.PlaceholderText = value;
                }
            }
        }

        /// <summary>
        /// Value and Indeterminate are set before the handlers are attached, so the initial text
        /// raises no events. The error provider is created last, so the LostFocus call made by the
        /// Value setter returns early during construction. A negative padding equal to the scroll
        /// bar width draws the icon over the right end of the box.
        /// </summary>
        public TextBoxCell(string option, string value, bool indeterminate) : base(CellType.TextBoxCell)
        {
            Ident = option;
            CellControl = new PlaceholderTextBox();
            Value = value;
            Indeterminate = indeterminate;
            CellControl.TextChanged += cellControl_TextChanged;
            CellControl.LostFocus += CellControl_LostFocus;

            m_Timer = new System.Timers.Timer();
            m_Timer.Interval = 500;
            m_Timer.Elapsed += m_Timer_Elapsed;

            ErrorMessage = "The entered value is not valid.";
            m_ErrorProvider = new ErrorProvider();
            m_ErrorProvider.SetIconAlignment(CellControl, ErrorIconAlignment.MiddleRight);
            m_ErrorProvider.SetIconPadding(CellControl, -SystemInformation.VerticalScrollBarWidth);
        }
        public TextBoxCell(string option, string value) : this(option, value, false) { }
        #endregion Constructor

        protected override Size DetermineEffectiveControlSize(int maximum)
        {
            Size reducedSize = base.DetermineEffectiveControlSize(maximum);
            // The text box always takes the full maximum width.
            reducedSize.Width = maximum;
            return reducedSize;
        }

        protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
        {
            base.CalcLayout(viewport, x, y, width, height);
            AdjustControlSizeToMaximum(width, height);
        }

        protected override void SetControlForeColor()
        {
            if (m_ValidInput)
                CellControl.ForeColor = Style.ForeColor;
            else
                CellControl.ForeColor = System.Drawing.Color.Red;
        }

        /// <summary>
        /// Stops first so one pause yields one report, then reports and validates the same way as
        /// the immediate path in cellControl_TextChanged.
        /// </summary>
        private void m_Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            m_Timer.Stop();
            FSOptionEventArgs valueChangedArgs = new FSOptionEventArgs(Ident, Value, Indeterminate);
            OnValueChanged(this, valueChangedArgs);
            m_ValidInput = Validate(valueChangedArgs);
            SetControlForeColor();
        }
        protected virtual void cellControl_TextChanged(object sender, EventArgs e)
        {
            if (m_Updating) return;
            // Each keystroke restarts the countdown while delayed; otherwise the change is
            // reported at once.
            if (m_Delayed) { m_Timer.Stop(); m_Timer.Start(); return; }
            FSOptionEventArgs valueChangedArgs = new FSOptionEventArgs(Ident, Value, Indeterminate);
            OnValueChanged(this, valueChangedArgs);
            // Validation runs after OnValueChanged, so it reads Valid from the args as they stand
            // once the change has been reported.
            m_ValidInput = Validate(valueChangedArgs);
            SetControlForeColor();
        }
        protected virtual void CellControl_LostFocus(object sender, EventArgs e)
        {
            // The icon only changes here and in the Value setter, not on each keystroke; the text
            // colour signals invalid input while typing.
            if (m_ErrorProvider == null) { return; }
            if (!m_ValidInput)
            {
                m_ErrorProvider.SetError(CellControl, ErrorMessage);
            }
            else m_ErrorProvider.SetError(CellControl, string.Empty);
        }


        protected internal virtual bool Validate(FSOptionEventArgs valueChangedArgs)
        {
            // Null args count as valid; derived cells may override this check.
            if (valueChangedArgs == null) return true;
            return valueChangedArgs.Valid;
        }
        protected override void Dispose(bool disposing)
        {
            if (m_ControlDisposed) { return; }
            if (disposing)
            {
                m_Timer.Stop();
                m_Timer.Dispose();
            }
            m_ControlDisposed = true;
            base.Dispose(disposing);
        }
    }
    public class PlaceholderTextBox : TextBox
    {
        private string placeholderText;
        public string PlaceholderText
        {
            get { return placeholderText; }
            set
            {
                placeholderText = value;
                this.Invalidate(); // Force the control to redraw.
            }
        }
        public bool HideTextOnFocus { get; set; }

        /// <summary>
        /// Draws after the base paint so the hint sits on top. It is skipped when text exists or no
        /// hint is set, and while focused if HideTextOnFocus is on. A disabled box uses the Control
        /// colour as the background.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == 0xf) // WM_PAINT message
            {
                if (!HideTextOnFocus || !this.Focused)
                {
                    if (string.IsNullOrEmpty(this.Text) && !string.IsNullOrEmpty(PlaceholderText))
                    {
                        // The window message is handled directly, with no paint event Graphics, so
                        // a Graphics is created and disposed here.
                        using (Graphics g = this.CreateGraphics())
                        {
                            TextRenderer.DrawText(g, PlaceholderText, this.Font,
                                this.ClientRectangle, SystemColors.GrayText,
                                this.Enabled ? this.BackColor : SystemColors.Control,
                                TextFormatFlags.TextBoxControl);
                        }
                    }
                }
            }
        }

    }
}
