/*
 * Defines a cell that hands the fixed string "color", an option name and a column to the base Cell
 * constructor; column defaults to 0.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells;

namespace ValdeVan.FluidTools.Config.Controls.OptionsPageBuilder.Cells
{
    public class ColorCell : Base.OptionsPageBuilder.Cells.Cell
    {
        public ColorCell(string option, int column)
            : base("color", option, column)
        {
        }

        public ColorCell(string option)
            : this(option, 0)
        {
        }
    }
}
