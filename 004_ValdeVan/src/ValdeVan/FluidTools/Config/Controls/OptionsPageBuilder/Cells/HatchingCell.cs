/*
 * Defines a cell that hands the fixed string "hatching", the option name and a column to the base
 * Cell constructor; the shorter constructor uses column 0.
 */
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells;

namespace ValdeVan.FluidTools.Config.Controls.OptionsPageBuilder.Cells
{
    public class HatchingCell : Base.OptionsPageBuilder.Cells.Cell
    {
        #region Structors

        public HatchingCell(string option, int column)
            : base("hatching", option, column)
        {
        }

        public HatchingCell(string option)
            : this(option, 0)
        {
        }

        #endregion
    }
}
