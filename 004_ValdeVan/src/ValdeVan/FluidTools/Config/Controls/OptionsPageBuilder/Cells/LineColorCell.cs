/*
 * Defines a cell that hands the fixed string "line-color", the option name and a column to the
 * base Cell; column defaults to 0.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells;

namespace ValdeVan.FluidTools.Config.Controls.OptionsPageBuilder.Cells
{
    public class LineColorCell : Base.OptionsPageBuilder.Cells.Cell
    {
        public LineColorCell(string option, int column)
            : base("line-color", option, column)
        {
        }

        public LineColorCell(string option)
            : this(option, 0)
        {
        }
    }
}
