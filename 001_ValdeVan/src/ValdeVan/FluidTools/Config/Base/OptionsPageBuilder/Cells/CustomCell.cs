#region Using Directives


#endregion

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells
{
    /// <summary>
    /// Represents a custom cell element (see remarks for additional informations).
    /// </summary>
    /// <remarks>
    /// The child for this cell must be set on the native gui-side.
    /// This element is always SINGLE and cannot contain children!
    /// Additional variables (special width) can be added to the control (and implemented on the
    /// native gui-side).
    /// </remarks>
    public class CustomCell : Cell
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomCell"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        public CustomCell (string option, int colSpan) : base("custom", option, colSpan)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomCell"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        public CustomCell (string option) : this(option, 0)
        {
        }
    }
}
