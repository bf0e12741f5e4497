using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BrineVio
{
    /// <summary>
    /// Used to display several mutual exclusive options using RadioButtons
    /// </summary>
    public class RadioButtonCell : OptionCell, IIndeterminateCell
    {
        /// <summary>
        /// Impl class which is a specialization of a FlowLayoutPanel to prevent the flickering prblem for winform
        /// </summary>
        public class UIImpl : FlowLayoutPanel
        {
            /// <summary>
            /// Creates a new instance of the UIImpl class
            /// </summary>
            public UIImpl()
            {
                // Together with WS_EX_COMPOSITED below, this reduces flicker in the panel.
                SetStyle(ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            }

            // To prevent flickering when scrolling
            protected override void OnScroll(ScrollEventArgs se)
            {
                // Repaints the whole panel when it scrolls.
                this.Invalidate();
                base.OnScroll(se);
            }

            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams createParams = base.CreateParams;

                    // This is the WS_EX_COMPOSITED extended window style.
                    createParams.ExStyle |= 0x02000000;
                    // WS_EX_COMPOSITED
                    // Prevents flickering when resizing and updating.
                    return createParams;
                }
            }
        }

        private bool _suppressEvents;

        /// <summary>
        /// Gets the control of this cell
        /// </summary>
        public FlowLayoutPanel CellControl
        {
            get { return _cellControl as FlowLayoutPanel; }
            private set { _cellControl = value; }
        }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public override string Value
        {
            get { return base.Value; }
            set
            {
                // Starts from empty, so a value that matches no button leaves Value empty and
                // nothing checked. Events are suppressed while the check states change.
                base.Value = string.Empty;
                _suppressEvents = true;
                foreach (RadioButton rb in CellControl.Controls)
                {
                    // The match is an exact string comparison against the raw range entry stored
                    // in Tag.
                    if ((rb.Tag != null) && (rb.Tag.ToString() == value))
                    {
                        rb.Checked = true;
                        base.Value = value;
                    }
                    else
                    {
                        rb.Checked = false;
                    }
                }
                _suppressEvents = false;
            }
        }
        
        /// <summary>
        /// True if no value is set
        /// </summary>
        public bool Indeterminate
        {
            get
            {
                if (CellControl != null)
                {
                    foreach (var contr in CellControl.Controls)
                    {
                        // Every child is assumed to be a RadioButton; this cast throws if another
                        // kind of control has been added.
                        if (((RadioButton)contr).Checked)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            set
            {
                // Setting false does nothing, because there is no value to restore.
                if (value && CellControl != null)
                {
                    foreach (var contr in CellControl.Controls)
                    {
                        ((RadioButton)contr).Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the value range
        /// </summary>
        public List<string> ValueRange
        {
            get { return _valueRange; }
            set 
            { 
                _valueRange = value;
                // Handlers are removed before the old buttons are cleared, so a detached button is
                // not left subscribed.
                DetachCheckedChangedHandlers();
                CellControl.Controls.Clear();
                foreach (var val in _valueRange)
                {
                    RadioButton rb = new RadioButton {AutoSize = true};
                    CellControl.Controls.Add(rb);
                    rb.Tag = val;
                    // Re-selects the current Value if it is still in the new range.
                    if (!string.IsNullOrEmpty(Value) && Value == val)
                    {
                        rb.Checked = true;
                    }
                    else
                    {
                        rb.Checked = false;
                    }
                }
                // Handlers are attached after the initial check states are set, so building the
                // buttons raises no events.
                AttachCheckedChangedHandlers();
            }
        }
        private List<string> _valueRange;

        /// <summary>
        /// Gets or sets the value names
        /// </summary>
        public List<string> ValueNames
        {
            get { return _valueNames; }
            set 
            { 
                _valueNames = value;
                foreach (RadioButton rb in CellControl.Controls)
                {
                    var val = rb.Tag as string;
                    if (!string.IsNullOrEmpty(val))
                    {
                        var index = ValueRange.IndexOf(val);
                        // Stops at the first value that has no name. This button and the ones
                        // after it keep their previous text.
                        if (index == -1 || index > _valueNames.Count - 1)
                        {
                            return;
                        }
                        rb.Text = _valueNames[index];
                    }
                }
            }
        }
        private List<string> _valueNames;
        
        /// <summary>
        /// Creates a new instance of the RadioButtonCell class
        /// </summary>
        public RadioButtonCell(string option) : base(CellType.ComboBoxCell)
        {
            this._ident = option;
            CellControl = new UIImpl();
            CellControl.FlowDirection = FlowDirection.TopDown;
            CellControl.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Creates a new instance of the RadioButtonCell class
        /// </summary>
        public RadioButtonCell(string option, string value, string[] valueRange, string[] valueNames, bool indeterminate) : this(option)
        {
            // The range must be set before the names, because the names are looked up by the index
            // of each value in the range.
            ValueRange = valueRange != null ? new List<string>(valueRange) : new List<string>();
            ValueNames = valueNames != null ? new List<string>(valueNames) : new List<string>();
            // An indeterminate cell never takes the given value, so no button is checked.
            if (!indeterminate)
            {
                Value = value;
            }
        }

        #region  IDrawingContainerItem Members

        /// <summary>
        /// Calculates the composition layout
        /// </summary>
        protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
        {
            // The panel fills all available space so the buttons can flow within it.
            AdjustControlSizeToMaximum(width, height);
            base.CalcLayout(viewport, x, y, width, height);
        }
        #endregion

        #region splendids

        // Gets called when the user checks a radiobutton in the cell
        void OnRadioButtonCheckedChanged(object sender, System.EventArgs e)
        {
            if (_suppressEvents)
            {
                return;
            }
            var rb = sender as RadioButton;
            // Both the unchecked button and the newly checked one raise this event; only the
            // checked one reports a value. The backing field is set directly to avoid the Value
            // setter.
            if (rb.Checked)
            {
                _value = rb.Tag as string;
                this.OnValueChanged(this, new FSOptionEventArgs(this.Ident, _value, Indeterminate));
            }
        }

        // Deactivates the CheckedChanged eventhandler of all radiobuttons contained in the cell
        private void DetachCheckedChangedHandlers()
        {
            foreach (RadioButton rb in CellControl.Controls)
            {
                rb.CheckedChanged -= new System.EventHandler(OnRadioButtonCheckedChanged);
            }
        }

        // Activates the CheckedChanged eventhandler of all radiobuttons contained in the cell
        private void AttachCheckedChangedHandlers()
        {
            foreach (RadioButton rb in CellControl.Controls)
            {
                rb.CheckedChanged += new System.EventHandler(OnRadioButtonCheckedChanged);
            }
        }

        /// <summary>
        /// Sets the button size
        /// </summary>
        /// <param name="value">the value the button of which's size should be set</param>
        /// <param name="size">the specific size to be used. use Size.Empty to return to automatic sizing</param>
        public void SetButtonSizeForValue(string value, Size size)
        {
            try
            {
                foreach (RadioButton rButton in CellControl.Controls)
                {
                    if (string.Equals(rButton.Tag as string, value, StringComparison.Ordinal))
                    {
                        // Size.Empty switches back to automatic sizing.
                        if (size != Size.Empty)
                        {
                            rButton.AutoSize = false;
                            rButton.Size = size;
                        }
                        else
                        {
                            rButton.AutoSize = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                /* ignore */
            }
        }

        /// <summary>
        /// Assigns an image to a button
        /// </summary>
        /// <param name="value">the value (and button) the image should be assigned to</param>
        /// <param name="image">the image which should be assigned to the button</param>
        /// <param name="scaleImage">true if the image should be scaled to fit to the button's height</param>
        public void AssignImageToValue(string value, Image image, bool scaleImage)
        {
            try
            {
                foreach (RadioButton rButton in CellControl.Controls)
                {
                    if (string.Equals(rButton.Tag as string, value, StringComparison.Ordinal))
                    {
                        // An image is only scaled down when it is at least two pixels smaller than
                        // the button height. Example: a 32x16 image on a 24-pixel button becomes
                        // 48x24.
                        if (scaleImage && image != null && rButton.Height - 2 > image.Height)
                        {
                            // Creates a new Bitmap that the button now holds.
                            rButton.Image = new Bitmap(image, image.Width * rButton.Height / image.Height, rButton.Height);
                        }
                        else
                        {
                            rButton.Image = image;
                        }
                        // The text is cleared so only the image shows.
                        rButton.Text = null;
                    }
                }
            }
            catch (Exception)
            {
                /* ignore */
            }
        }
        #endregion

        #region IDisposable Members

        private bool _disposed = false;

        protected override void Dispose(bool disposing)
        {
            // Guards against disposing twice.
            if (this._disposed)
            {
                return;
            }

            if (disposing)
            {
                // Iterates in reverse because disposing a child control removes it from the
                // Controls collection.
                for (int i = CellControl.Controls.Count - 1; i >= 0; i--)
                {
                    CellControl.Controls[i].Dispose();
                }
            }
            this._disposed = true;
            base.Dispose(disposing);
        }
        #endregion
    }
}
