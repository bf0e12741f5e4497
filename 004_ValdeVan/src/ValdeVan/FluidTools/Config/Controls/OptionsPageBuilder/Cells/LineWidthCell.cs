/*
 * Defines a cell that hands the fixed string "line-width", the option name and a column to the
 * base Cell; column defaults to 0.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells;
namespace ValdeVan.FluidTools.Config.Controls.OptionsPageBuilder.Cells
{
    public class LineWidthCell : Base.OptionsPageBuilder.Cells.Cell
    {
        public LineWidthCell(string option, int column)
            : base("line-width", option, column)
        {
        }

        public LineWidthCell(string option)
            : this(option, 0)
        {
        }
    }
}
