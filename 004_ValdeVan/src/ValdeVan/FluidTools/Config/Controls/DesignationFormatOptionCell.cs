using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using ValdeVan.FluidTools.Config.Base;
using ValdeVan.FluidTools.Config.Base.Templates;
using ValdeVan.FluidTools.Config.Controls;
using GalriVia.Options;

namespace ValdeVan.FluidTools.Config.Controls
{
    /// <summary>
    /// Option cell hosting a DesignationFormatControl. The control's DesignationFormat string is
    /// the cell value.
    /// </summary>
    public class DesignationFormatOptionCell : BrineVio.OptionCell
    {
        #region fields
        /// <summary>
        /// The initial size of the cell control.
        /// </summary>
        private Size m_InitialControlSize;

        /// <summary>
        /// Indicates whether value change events of the control shall be ignored.
        /// </summary>
        private bool __ignoreChangeEvents;
        #endregion fields

        #region properties

        /// <summary>
        /// Gets or sets the text that is displayed.
        /// </summary>
        public override string Value
        {
            get
            {
                // Each read copies the control's text into base.Value, so edits in the control are
                // seen even without a change event. The ordinal check skips rewriting an equal
                // string.
                if (this.CellControl != null)
                {
                    string controlText = this.CellControl.DesignationFormat;
                    if (!string.Equals(base.Value, controlText, StringComparison.Ordinal))
                    {
                        base.Value = controlText;
                    }
                }

                return base.Value;
            }
            set
            {
                base.Value = value;
                // A null value is stored in base only. The control keeps its text, and the next
                // read replaces the null with that text.
                if (this.CellControl != null && value != null)
                {
                    // Suppresses ValueChanged while the value is pushed into the control, so only
                    // user edits are reported to subscribers.
                    this.__ignoreChangeEvents = true;
                    this.CellControl.DesignationFormat = value;
                    this.__ignoreChangeEvents = false;
                }
            }
        }

        public DesignationFormatControl CellControl
        {
            get
            {
                return this._cellControl as DesignationFormatControl;
            }
            private set
            {
                this._cellControl = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the editor value is in a valid state or not.
        /// </summary>
        public override bool HasValidInput
        {
            get
            {
                return this.CellControl.HasValidInput;
            }
        }
        #endregion properties

        #region construction
        /// <summary>
        /// Initializes a new instance of the <see cref="DesignationFormatOptionCell"/> class.
        /// </summary>
        /// <param name="ident">The identifier string.</param>
        /// <param name="value">The value string.</param>
        public DesignationFormatOptionCell(string ident, string value, string[] itemLabels, string[] itemValues) : base(BrineVio.CellType.UserControlCell)
        {
            this.Ident = ident;

            //Create the completly configured control.
            this.CellControl = new DesignationFormatControl()
            {
                BackColor = SystemColors.Window
            };

            // Items are filled before the value is applied, so the value is set against the final
            // item list.
            this.CellControl.PopulateComboBoxItems(itemLabels, itemValues);

            //Store the initial size the control should have. Usefull for setting it to a well known size later
            this.m_InitialControlSize = this.CellControl.Size;

            //Set value so that the control is updated
            this.Value = value;

            //React on value changes made by user
            this.CellControl.ValueChanged += new EventHandler(this.CellControl_ValueChanged);
        }
        #endregion construction

        #region protected methods
        /// <summary>
        /// Determines the size the cell control should have.
        /// </summary>
        /// <param name="labelWidth">The label width.</param>
        /// <returns>
        /// The control size the label should have or <see cref="Size.Empty"/> if none was detected.
        /// </returns>
        protected override Size DetermineEffectiveControlSize(int labelWidth)
        {
            // The size captured at construction is always returned. labelWidth has no effect on
            // it.
            return this.m_InitialControlSize;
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
            // Resize first so the base layout places the control at its adjusted size.
            this.AdjustControlSizeToNeededSize(width, height);

            base.CalcLayout(viewport, x, y, width, height);
        }
        #endregion protected methods

        #region private methods
        /// <summary>
        /// Handles the ValueChanged event of the CellControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CellControl_ValueChanged(object sender, EventArgs e)
        {
            if (this.__ignoreChangeEvents)
            {
                return;
            }

            this.OnValueChanged(this, new BrineVio.FSOptionEventArgs(this.Ident, this.Value));
        }
        #endregion private methods
    }
}
