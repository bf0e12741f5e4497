using System;
using System.Windows.Forms;
using System.Drawing;
using ValdeVan.Common.Controls;

namespace ValdeVan.FluidTools.Config.Controls
{
    /// <summary>
    /// A combo box with all available font names, this means those on the system, one can use this combo box for setting the font name
    /// usefull for the options / settings dialog.
    /// </summary>
    public class FontComboBoxOptionCell : BrineVio.OptionCell
    {
        #region fields
        /// <summary>
        /// Indicates whether value change events of the control shall be ignored.
        /// </summary>
        private bool __ignoreChangeEvents = false;

        /// <summary>
        /// Indicates whether the control shall be able to display a no value.
        /// </summary>
        private bool __isNullable = false;
        #endregion fields

        #region properties
        /// <summary>
        /// Gets or sets the text that is displayed.
        /// </summary>
        public override string Value
        {
            get
            {
                if (this.CellControl != null)
                {
                    // The cell value is the font name as shown in the control's text, which need
                    // not match a list item.
                    if (!string.Equals(base.Value, this.CellControl.Text, StringComparison.Ordinal))
                    {
                        //Calling base because we do not need recursion
                        base.Value = this.CellControl.Text;
                    }
                }

                return base.Value;
            }
            set
            {
                //We cannot handle null-references
                base.Value = value;
                if (this.CellControl != null)
                {
                    this.__ignoreChangeEvents = true;
                    // Null and empty pass straight to the control text. An empty string is how the
                    // indeterminate state is shown.
                    this.CellControl.Text = value;
                    this.__ignoreChangeEvents = false;
                }
            }
        }

        /// <summary>
        /// Gets the control managed by this cell or sets the one to be used.
        /// </summary>
        public ValdeVan.Common.Controls.FontComboBox CellControl
        {
            get
            {
                return this._cellControl as ValdeVan.Common.Controls.FontComboBox;
            }
            private set
            {
                this._cellControl = value;
            }
        }
        #endregion properties

        #region fields
        /// <summary>
        /// The effective size which can be shared because of icons...
        /// </summary>
        private Size m_EffectiveSize = Size.Empty;
        #endregion fields

        #region construction
        /// <summary>
        /// Initializes a new instance of the <see cref="FontComboBoxOptionCell"/> class.
        /// </summary>
        /// <param name="ident">The identifier string.</param>
        /// <param name="value">The value string.</param>
        /// <param name="indeterminate">If both multiple files are selected the value is shown as indeterminate.</param>
        public FontComboBoxOptionCell(string ident, string value, bool indeterminate) : base(BrineVio.CellType.ComboBoxCell)
        {
            this.Ident = ident;

            //Create the combo box
            this.CellControl = new ValdeVan.Common.Controls.FontComboBox() { MaxDropDownItems = 12 };


            //Populate the combo box items
            this.CellControl.LoadFontFamilies();

            // Only cells created indeterminate ever report a blank value as indeterminate.
            this.__isNullable = indeterminate;

            // Only list selections raise ValueChanged. Typed text is picked up on the next read of
            // Value.
            this.Value = indeterminate ? string.Empty : value;

            //Add event handler
            this.CellControl.SelectedIndexChanged += new EventHandler(this.CellControl_ValueChanged);

            // Clears the text highlight when the control is resized while it has no focus.
            this.CellControl.Resize += (sender, e) =>
            {
                if (!this.CellControl.Focused)
                {
                    this.CellControl.SelectionLength = 0;
                }
            };
        }
        #endregion construction

        #region protected methods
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

            // Measured once and cached, so later changes to the items or font do not change the
            // size.
            if (m_EffectiveSize.IsEmpty)
            {
                //Determine the most wide string in the list of possible values
                int max = ret.Width;
                // max starts at the base width, so the result is never narrower than that plus the
                // scrollbar. Example: base 100, widest item 140, scrollbar 17 gives 157; a widest
                // item of 80 gives 117.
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

                //Extend the available size in height because of the icons inside the organizer...
                //Calculate an effective size and store as member to guarantee it will not be
                //recalculated each time the control shall be drawn.
                m_EffectiveSize = new Size(max + SystemInformation.VerticalScrollBarWidth, ret.Height);
            }

            return m_EffectiveSize;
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

            // A blank value counts as indeterminate only for nullable cells.
            this.OnValueChanged(this, new BrineVio.FSOptionEventArgs(this.Ident, this.Value, this.__isNullable && this.Value == string.Empty));
        }
        #endregion private methods
    }
}
