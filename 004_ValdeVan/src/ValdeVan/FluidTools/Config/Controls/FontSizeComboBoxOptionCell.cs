using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using ValdeVan.Common.Controls;

namespace ValdeVan.FluidTools.Config.Controls
{
    /// <summary>
    /// A combo box with integer values used for font size.
    /// </summary>
    public class FontSizeComboBoxOptionCell : BrineVio.OptionCell, BrineVio.IIndeterminateCell
    {
        #region fields
        /// <summary>
        /// Indicates whether value change events of the control shall be ignored.
        /// </summary>
        private bool __ignoreChangeEvents = false;

        /// <summary>
        /// Indicates if empty value is handled via adding empty item to list of selectable items.
        /// </summary>
        private bool __allowEmptyValue = false;
        #endregion fields

        #region properties
        /// <summary>
        /// Gets or sets the text that is displayed.
        /// </summary>
        public override string Value
        {
            get
            {
                // Reads format the control's FontSize with the invariant culture, so the value is
                // always dot-based: 10.5 gives "10.5". An empty text reads as empty while empty
                // values are allowed.
                if (this.CellControl != null && this.__allowEmptyValue && this.CellControl.Text == string.Empty)
                {
                    base.Value = string.Empty;
                }
                else if (this.CellControl != null)
                {
                    //Update the base values if needed
                    if (!string.Equals(base.Value, this.CellControl.FontSize.ToString(CultureInfo.InvariantCulture), StringComparison.Ordinal))
                    {
                        //Calling base because we do not need recursion
                        base.Value = this.CellControl.FontSize.ToString(CultureInfo.InvariantCulture);
                    }
                }

                return base.Value;
            }
            set
            {
                //We cannot handle null-references
                base.Value = value;
                if (this.CellControl != null && value != null)
                {
                    //Detect special case: empty value
                    if (this.__allowEmptyValue && value == string.Empty)
                    {
                        this.CellControl.Text = string.Empty;
                        return;
                    }
                    double numValue;
                    // Commas become dots, so "10,5" and "10.5" both parse to 10.5 whatever the
                    // user culture. Text that does not parse leaves the control as it is.
                    if (double.TryParse(value.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out numValue))
                    {
                        this.__ignoreChangeEvents = true;
                        this.CellControl.FontSize = numValue;
                        this.__ignoreChangeEvents = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true or sets if the value is empty because of multible different values.
        /// </summary>
        public bool Indeterminate
        {
            get
            {
                // True only when empty values are allowed and the current value is empty.
                return __allowEmptyValue && Value == string.Empty;
            }
            set
            {
                // The flag must be set before repopulating, because it decides whether the empty
                // item is inserted.
                this.__allowEmptyValue = value;

                //Update available selectable items
                PopulateComboBoxItems();

                if (value)
                {
                    // Relies on the empty item that PopulateComboBoxItems has just inserted.
                    this.Value = string.Empty;
                }
                else
                {
                    // Reads the value from the control and writes it back, so the control shows
                    // its numeric size again.
                    this.Value = this.Value;
                }
            }
        }

        /// <summary>
        /// Gets the control managed by this cell or sets the one to be used.
        /// </summary>
        public ValdeVan.Common.Controls.FontSizeComboBox CellControl
        {
            get
            {
                return this._cellControl as ValdeVan.Common.Controls.FontSizeComboBox;
            }
            private set
            {
                this._cellControl = value;
            }
        }

        /// <summary>
        /// Gets the value range. Used in the property grid when you click on the combobox arrow
        /// </summary>
        public List<string> ValueRange
        {
            get
            {
                if (this.CellControl != null && this.CellControl.ValueRange != null)
                {
                    // A copy is returned, so callers cannot change the control's range through
                    // this list.
                    return new List<string>(this.CellControl.ValueRange);
                }

                return null;
            }
        }


        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        public double MinValue
        {
            get
            {
                if (this.CellControl == null)
                {
                    // The defaults 1 and 1638 apply only while no control exists. Setting a bound
                    // without a control is ignored.
                    return 1;
                }

                return this.CellControl.MinValue;
            }
            set
            {
                if (this.CellControl == null)
                {
                    return;
                }

                // The control takes whole numbers, so fractions are truncated: 8.9 becomes 8.
                this.CellControl.MinValue = (int)value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        public double MaxValue
        {
            get
            {
                if (this.CellControl == null)
                {
                    return 1638;
                }

                return this.CellControl.MaxValue;
            }
            set
            {
                if (this.CellControl == null)
                {
                    return;
                }

                this.CellControl.MaxValue = (int)value;
            }
        }
        #endregion properties

        #region construction
        /// <summary>
        /// Initializes a new instance of the <see cref="FontSizeComboBoxOptionCell"/> class.
        /// </summary>
        /// <param name="ident">The identifier string.</param>
        /// <param name="value">The value string.</param>
        /// <param name="itemLabels">The labels for the list items.</param>
        /// <param name="indeterminate">If both multiple files are selected the value is shown as indeterminate.</param>
        public FontSizeComboBoxOptionCell(string ident, string value, string[] itemLabels, bool indeterminate) : base(BrineVio.CellType.ComboBoxCell)
        {
            this.Ident = ident;

            //Create the combo box
            this.CellControl = new ValdeVan.Common.Controls.FontSizeComboBox();
            

            // A null or empty label array keeps the control's own range.
            if (itemLabels != null && itemLabels.Length > 0)
            {
                this.CellControl.ValueRange = itemLabels;
            }
            // Applied before Indeterminate, so turning indeterminate on blanks it and turning it
            // off keeps it.
            this.Value = value;

            //If multiple files are selected the value is shown as indeterminate
            this.Indeterminate = indeterminate;

            //Add event handler
            this.CellControl.SelectedIndexChanged += new EventHandler(this.CellControl_ValueChanged);
            // Both events are handled so both picking a list item and typing a size are reported.
            // The flag keeps programmatic changes out.
            this.CellControl.TextChanged += new EventHandler(this.CellControl_ValueChanged);
        }
        #endregion construction

        #region protected methods
        /// <summary>
        /// Populates the combo box item.
        /// </summary>
        public void PopulateComboBoxItems()
        {
            if (CellControl == null)
            {
                return;
            }

            try
            {
                //Store current value
                string curVal = this.Value;

                //Update items
                this.__ignoreChangeEvents = true;
                // Replacing the items may change the shown text, so the value read before is
                // restored afterwards with change events suppressed.
                this.CellControl.PopulateItems();

                if (this.__allowEmptyValue)
                {
                    // The empty item goes first, so the indeterminate state sits at the top of the
                    // list.
                    this.CellControl.Items.Insert(0, string.Empty);
                }
                this.Value = curVal;
                this.__ignoreChangeEvents = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Determines the size the cell control should have.
        /// </summary>
        /// <param name="labelWidth">The label width.</param>
        /// <returns>The control size the label should have or <see cref="Size.Empty"/> if none was detected.</returns>
        protected override Size DetermineEffectiveControlSize(int labelWidth)
        {
            Size ret = base.DetermineEffectiveControlSize(labelWidth);

            //Do nothing if the control is not available
            if (this.CellControl == null || this.CellControl.Items.Count == 0)
            {
                return ret;
            }

            //Determine the most wide string in the list of possible values
            int max = 0;
            // Width is the widest non-empty item plus the scrollbar width; height comes from base.
            // Example: a 40 px item and a 17 px scrollbar give 57 px.
            foreach (object val in CellControl.Items)
            {
                if (!string.IsNullOrEmpty(val.ToString()))
                {
                    Size size = TextRenderer.MeasureText(val.ToString(), this.CellControl.Font);
                    int cur = size.Width;
                    if (cur > max)
                    {
                        max = cur;
                    }
                }
            }

            // Return the calculated size plus the width of the scrollbar because it
            // is visible all the time inside the project or organizer tree.
            return new Size(max + SystemInformation.VerticalScrollBarWidth, ret.Height);
        }

        /// <summary>
        /// Calculates the layout of all belonging controls but does not render it.
        /// </summary>
        /// <param name="viewport">The parent where the cell control shall belong to.</param>
        /// <param name="x">The x coordinate for the upper left corner.</param>
        /// <param name="y">The y coordinate for the upper left corner.</param>
        /// <param name="width">The width of the cell.</param>
        /// <param name="height">The maximum height of the cell.</param>
        protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
        {
            // Grow to the cell maximum before the base lays the control out.
            this.AdjustControlSizeToMaximum(width, height);

            base.CalcLayout(viewport, x, y, width, height);
        }
        #endregion protected methods

        #region private methods

        /// <summary>
        /// Handles the <see cref="E:ValueChanged" /> event
        /// by delegating it to its subscribers.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CellControl_ValueChanged(object sender, EventArgs e)
        {
            if (this.__ignoreChangeEvents)
            {
                return;
            }

            // Indeterminate is passed along so subscribers can tell a blank value from a real
            // size.
            this.OnValueChanged(this, new BrineVio.FSOptionEventArgs(this.Ident, this.Value, this.Indeterminate));
        }
        #endregion private methods
    }
}
