/*
 * Defines a cell that hands the fixed string "fontsize-combobox", the option name and a column to
 * the base Cell constructor; the shorter constructor uses column 0.
 */
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells;

namespace ValdeVan.FluidTools.Config.Controls.OptionsPageBuilder.Cells
{
    public class FontSizeComboCell : Base.OptionsPageBuilder.Cells.Cell
    {
        #region Structors

        public FontSizeComboCell(string option, int column)
            : base("fontsize-combobox", option, column)
        {
        }

        public FontSizeComboCell(string option)
            : this(option, 0)
        {
        }

        #endregion
    }
}
