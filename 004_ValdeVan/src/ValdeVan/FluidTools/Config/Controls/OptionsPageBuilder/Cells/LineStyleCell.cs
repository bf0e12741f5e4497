/*
 * Defines a cell that hands the fixed string "line-style", the option name and a column to the
 * base Cell; column defaults to 0.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells;

namespace ValdeVan.FluidTools.Config.Controls.OptionsPageBuilder.Cells
{
    public class LineStyleCell : Base.OptionsPageBuilder.Cells.Cell
    {
        public LineStyleCell(string option, int column)
            : base("line-style", option, column)
        {
        }

        public LineStyleCell(string option)
            : this(option, 0)
        {
        }
    }
}
