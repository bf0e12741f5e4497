/*
 * Defines a cell that hands the fixed string "font-combobox", the option name and a column to the
 * base Cell constructor; the shorter constructor uses column 0.
 */
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells;

namespace ValdeVan.FluidTools.Config.Controls.OptionsPageBuilder.Cells
{
    public class FontCell : Base.OptionsPageBuilder.Cells.Cell
    {
        #region Structors

        public FontCell(string option, int column)
            : base("font-combobox", option, column)
        {
        }

        public FontCell(string option)
            : this(option, 0)
        {
        }

        #endregion
    }
}
