#region Using Directives


#endregion

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells
{
    /// <summary>
    /// Represents a combobox element.
    /// </summary>
    public class ComboBox : Cell
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComboBox"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        public ComboBox (string option, int colSpan) : base("combobox", option, colSpan)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComboBox"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        public ComboBox (string option) : this(option, 0)
        {
        }
    }
}
