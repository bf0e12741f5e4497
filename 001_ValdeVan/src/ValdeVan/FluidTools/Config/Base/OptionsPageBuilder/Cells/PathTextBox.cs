#region Using Directives


#endregion

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells
{
    /// <summary>
    /// Represents a path textbox element.
    /// </summary>
    public class PathTextBox : TextBox
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PathTextBox"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        public PathTextBox (string option, int colSpan) : base(option, colSpan)
        {
            // Overwrites the "textbox" type set by the TextBox base constructor.
            CellType = "path-textbox";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PathTextBox"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        public PathTextBox (string option) : this(option, 0)
        {
        }
    }
}
