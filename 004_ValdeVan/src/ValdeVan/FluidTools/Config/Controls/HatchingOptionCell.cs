using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using ValdeVan.FluidTools.Config.Base;
using ValdeVan.FluidTools.Config.Base.Templates;
using ValdeVan.FluidTools.Config.Controls;
using FTHatchingControl;
using GalriVia.OS;

namespace ValdeVan.FluidTools.Config.Controls
{
    /// <summary>
    /// Constructs a <see cref="HatchingControl"/>.
    /// </summary>
    public class HatchingOptionCell : BrineVio.OptionCell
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

        /// <summary>
        /// Converts the hatching settings from and to an invariant string.
        /// </summary>
        private GalriVia.Options.HatchingSettingsConverter __invariantCultureConverter = new GalriVia.Options.HatchingSettingsConverter();
        #endregion fields

        #region properties

        /// <summary>
        /// Gets or sets the text that is displayed.
        /// </summary>
        public override string Value
        {
            get
            {
                // The converter turns the control's HatchingSettings into a culture-invariant
                // string, and that string is the cell value, refreshed on each read.
                if (this.CellControl != null && __invariantCultureConverter != null)
                {
                    string controlText = (string)__invariantCultureConverter.ConvertToInvariantString(this.CellControl.HatchingSettings);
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
                // A null value is stored in base only. The control keeps its settings, and the
                // next read replaces the null.
                if (this.CellControl != null && __invariantCultureConverter != null && value != null)
                {
                    // Programmatic updates set the flag so the resulting ValueChanged is not
                    // reported as a user edit.
                    this.__ignoreChangeEvents = true;
                    this.CellControl.HatchingSettings = (GalriVia.HatchingParameters)this.__invariantCultureConverter.ConvertFromInvariantString(value);
                    this.__ignoreChangeEvents = false;
                }
            }
        }

        /// <summary>
        /// Gets the control managed by this cell or sets the one to be used.
        /// </summary>
        public HatchingControl CellControl
        {
            get
            {
                return this._cellControl as HatchingControl;
            }
            private set
            {
                this._cellControl = value;
            }
        }

        /// <summary>Gets or sets the minimum height the control should have.</summary>
        /// <remarks>If the property <i>CellControl</i> is set and this does not return null, the
        /// initial height is used also when managed control is replaced.</remarks>
        public int MinimumControlHeight
        {
            get;
            set;
        }

        #endregion properties

        #region construction
        /// <summary>
        /// Initializes a new instance of the <see cref="HatchingOptionCell"/> class.
        /// </summary>
        /// <param name="ident">The identifier string.</param>
        /// <param name="value">The value string.</param>
        public HatchingOptionCell(string ident, string value) : base(BrineVio.CellType.UserControlCell)
        {
            // The size is taken from the freshly created control, before any settings are applied.
            this.Ident = ident;

            //Create the hatching control.
            this.CellControl = new HatchingControl();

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
            // The construction-time size is always returned, whatever labelWidth is.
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

            // Subscribers receive the settings re-read from the control as an invariant string.
            this.OnValueChanged(this, new BrineVio.FSOptionEventArgs(this.Ident, this.Value));
        }
        #endregion private methods
    }
}
