/*
 * Defines a cell that hands the fixed string "fontsize-spin", the option name and a column to the
 * base Cell constructor; the shorter constructor uses column 0.
 */
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells;

namespace ValdeVan.FluidTools.Config.Controls.OptionsPageBuilder.Cells
{
    public class FontSizeSpinCell : Base.OptionsPageBuilder.Cells.Cell
    {
        #region Structors

        public FontSizeSpinCell(string option, int column)
            : base("fontsize-spin", option, column)
        {
        }

        public FontSizeSpinCell(string option)
            : this(option, 0)
        {
        }

        #endregion
    }
}
