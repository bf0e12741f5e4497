using System.Drawing;
using System.Windows.Forms;

namespace BrineVio
{
    /// <summary>
    /// Used to display a value using a CheckBox
    /// </summary>
    public class CheckBoxCell : OptionCell, IIndeterminateCell
    {
        /// <summary>
        /// Gets the control of this cell
        /// </summary>
        public CheckBox CellControl
        {
            // The control is kept in the shared base field, so this property casts it back to its
            // concrete type.
            get { return _cellControl as CheckBox; }
            private set { _cellControl = value; }
        }

        /// <summary>
        /// Set while the code changes the check state itself, so programmatic changes do not raise
        /// ValueChanged.
        /// </summary>
        private bool _suppressEvents;

        /// <summary>
        /// Gets or sets the value (checked state) of the checkbox.
        /// </summary>
        /// <value>The value.</value>
        public override string Value
        {
            get
            {
                // The UI state wins: the stored string is brought in sync with the current check
                // state every time it is read.
                if (CellControl != null)
                {
                    // necessary because the value could have been changed through the UI
                    bool checkRes = CellControl.Checked;
                    string checkVal = checkRes.ToString();
                    if (!string.Equals(base.Value, checkVal, System.StringComparison.OrdinalIgnoreCase))
                    {
                        base.Value = checkVal;
                    }
                }

                return base.Value;
            }
            set
            {
                bool val;
                // Text that is not a valid bool is ignored and keeps the previous value. The
                // control must already exist, because the constructor creates it before assigning
                // Value.
                if (bool.TryParse(value, out val))
                {
                    _suppressEvents = true;
                    CellControl.Checked = val;
                    _suppressEvents = false;
                    // Stores the caller's spelling, e.g. "true". The getter then compares ignoring
                    // case, so it does not rewrite it to "True".
                    base.Value = value;
                }
            }
        }

        /// <summary>
        /// True if this checkbox displays an indeterminate state
        /// </summary>
        public bool Indeterminate
        {
            get { return CellControl != null && CellControl.CheckState == CheckState.Indeterminate; }
            set
            {
                if (CellControl != null)
                {
                    _suppressEvents = true;
                    if (value)
                    {
                        // ThreeState must be enabled before the indeterminate state can be set.
                        CellControl.ThreeState = true;
                        CellControl.CheckState = CheckState.Indeterminate;
                    }
                    else
                    {
                        // Turning three-state off leaves the Checked value as it is.
                        CellControl.ThreeState = false;
                        if (CellControl.CheckState == CheckState.Indeterminate)
                        {
                            CellControl.CheckState = CellControl.Checked ? CheckState.Checked : CheckState.Unchecked;
                        }
                    }
                    _suppressEvents = false;
                }
            }
        }

        /// <summary>
        /// Creates a new instance of the CheckBoxCell class
        /// </summary>
        public CheckBoxCell(string option, string controlText, string value, bool indeterminate) : base(CellType.CheckBoxCell)
        {
            this.Ident = option;
            // The handler is attached only after Value and Indeterminate are set, so building the
            // cell raises no change events.
            this.CellControl = new CheckBox { AutoSize = false, BackColor = Color.Transparent };
            this.Text = controlText;
            this.Value = value;
            this.Indeterminate = indeterminate;
            this.CellControl.CheckStateChanged += OnCheckBoxValueChanged;
        }

        /// <summary>
        /// Determines the needed size for the cell control
        /// </summary>
        protected override Size DetermineEffectiveControlSize(int controlWidth)
        {
            // Measures at unlimited width to get the single-line size, including the box glyph,
            // before any wrapping.
            var neededSize = base.DetermineEffectiveControlSize(int.MaxValue);
            var availSize = new Size(controlWidth, int.MaxValue);
            if (!string.IsNullOrEmpty(Text))
            {
                if (!availSize.Width.Equals(int.MaxValue))
                {
                    // Subtracting the single-line text size leaves the size of the non-text part,
                    // e.g. the check glyph. The text is then measured again with word wrap in the
                    // remaining width.
                    var nonTextSize = neededSize - TextRenderer.MeasureText(Text, CellControl.Font);
                    var availTextSize = availSize - nonTextSize;
                    neededSize = nonTextSize + TextRenderer.MeasureText(Text, CellControl.Font, availTextSize, TextFormatFlags.WordBreak);
                }
            }
            return neededSize;
        }

        #region IDrawingContainerItem Members

        /// <summary>
        /// Calculates that layout of this cell
        /// </summary>
        protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
        {
            // The control is sized before the base layout so that the base positions a control
            // that already has its final size.
            this.AdjustControlSizeToNeededSize(width, height);
            base.CalcLayout(viewport, x, y, width, height);
        }
        #endregion

        #region splendids

        /// <summary>
        /// Called when the checkbox changes its checked state.
        /// </summary>
        void OnCheckBoxValueChanged(object sender, System.EventArgs e)
        {
            if (!this._suppressEvents)
            {
                // Reads Value here, which syncs the stored value from the checkbox before the
                // event is raised.
                this.OnValueChanged(this, new FSOptionEventArgs(_ident, this.Value, this.Indeterminate));
            }
        }

        #endregion
    }
}
