using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;
using ValdeVan.FluidTools.Config.Controls.OptionsPageBuilder.Cells;

namespace ValdeVan.FluidTools.Config.Controls.OptionsPageBuilder
{
    // Extension methods to Row -> for adding cells of special types
    public static class RowExtensions
    {
        // Adds Cell with combobox for line cap element into the <b>row</b>.
        public static LineCapCell AddLineCap(
            this Row row, string option, int column)
        {
            // Every AddXxx helper follows the same rule: the cell is built first and returned only
            // if Row.AddCell accepts it, otherwise the caller gets null.
            LineCapCell line =
                new LineCapCell(option, column);
            // When AddCell refuses the cell, it is dropped, so callers must null-check before
            // setting properties such as Reverse.
            if (row.AddCell(line))
                return line;
            return null;
        }

        // Adds Cell with combobox for line cap element into the <b>row</b>.
        public static LineCapCell AddLineCap(
            this Row row, string option)
        {
            // The one-argument overloads always place the cell in column 0.
            return AddLineCap(row, option, 0);
        }

        // Adds Cell with combobox for line color element into the <b>row</b>.
        public static LineColorCell AddLineColor(
            this Row row, string option, int column)
        {
            LineColorCell line =
                new LineColorCell(option, column);
            // A null result means the row rejected the cell; nothing was added.
            if (row.AddCell(line))
                return line;
            return null;
        }

        // Adds Cell with combobox for line color element into the <b>row</b>.
        public static LineColorCell AddLineColor(
            this Row row, string option)
        {
            return AddLineColor(row, option, 0);
        }

        // Adds Cell with combobox for line style element into the <b>row</b>.
        public static LineStyleCell AddLineStyle(
            this Row row, string option, int column)
        {
            LineStyleCell line =
                new LineStyleCell(option, column);
            // The same null-on-rejection rule applies to line style cells.
            if (row.AddCell(line))
                return line;
            return null;
        }

        // Adds Cell with combobox for line style element into the <b>row</b>.
        public static LineStyleCell AddLineStyle(
            this Row row, string option)
        {
            return AddLineStyle(row, option, 0);
        }

        // Adds Cell with combobox for line width element into the <b>row</b>.
        public static LineWidthCell AddLineWidth(
            this Row row, string option, int column)
        {
            LineWidthCell line =
                new LineWidthCell(option, column);
            // The same null-on-rejection rule applies to line width cells.
            if (row.AddCell(line))
                return line;
            return null;
        }

        // Adds Cell with combobox for line width element into the <b>row</b>.
        public static LineWidthCell AddLineWidth(
            this Row row, string option)
        {
            return AddLineWidth(row, option, 0);
        }

        // Adds Cell with combobox for color element into the <b>row</b>.
        public static ColorCell AddColor(
            this Row row, string option, int column)
        {
            ColorCell color =
                new ColorCell(option, column);
            // The same null-on-rejection rule applies to color cells.
            if (row.AddCell(color))
                return color;
            return null;
        }

        // Adds Cell with combobox for color element into the <b>row</b>.
        public static ColorCell AddColor(
            this Row row, string option)
        {
            return AddColor(row, option, 0);
        }

        // Adds Cell with combobox for hatching element into the <b>row</b>.
        public static HatchingCell AddHatching(
            this Row row, string option, int column)
        {
            HatchingCell hatching =
                new HatchingCell(option, column);
            // The same null-on-rejection rule applies to hatching cells.
            if (row.AddCell(hatching))
                return hatching;
            return null;
        }

        // Adds Cell with combobox for hatching element into the <b>row</b>.
        public static HatchingCell AddHatching(
            this Row row, string option)
        {
            return AddHatching(row, option, 0);
        }

        // Adds Cell with combobox for font element into the <b>row</b>.
        public static FontCell AddFont(
            this Row row, string option, int column)
        {
            FontCell font =
                new FontCell(option, column);
            // The same null-on-rejection rule applies to font cells.
            if (row.AddCell(font))
                return font;
            return null;
        }

        // Adds Cell with combobox for font element into the <b>row</b>.
        public static FontCell AddFont(
            this Row row, string option)
        {
            return AddFont(row, option, 0);
        }

        // Adds Cell with combobox for font size element into the <b>row</b>.
        public static FontSizeComboCell AddFontSizeCombo(
            this Row row, string option, int column)
        {
            FontSizeComboCell cboFontsize =
                new FontSizeComboCell(option, column);
            // This is the combobox variant of font size; AddFontSizeSpin adds the spin variant,
            // which uses a different type string.
            if (row.AddCell(cboFontsize))
                return cboFontsize;
            return null;
        }

        // Adds Cell with combobox for font size element into the <b>row</b>.
        public static FontSizeComboCell AddFontSizeCombo(
            this Row row, string option)
        {
            return AddFontSizeCombo(row, option, 0);
        }

        // Adds Cell with font size spin element into the <b>row</b>.
        public static FontSizeSpinCell AddFontSizeSpin(
            this Row row, string option, int column)
        {
            FontSizeSpinCell fntsize =
                new FontSizeSpinCell(option, column);
            // The same null-on-rejection rule applies to spin cells.
            if (row.AddCell(fntsize))
                return fntsize;
            return null;
        }

        // Adds Cell with font size spin element into the <b>row</b>.
        public static FontSizeSpinCell AddFontSizeSpin(
            this Row row, string option)
        {
            return AddFontSizeSpin(row, option, 0);
        }

        // Adds Cell with RichTextBox input (string) element into the <b>row</b>.
        public static RichTextBoxCell AddRichTextBox(
            this Row row, string option, int column)
        {
            RichTextBoxCell rtbox =
                new RichTextBoxCell(option, column);
            // Callers set ReadOnly or MinHeight on the returned cell, so they must check it for
            // null first.
            if (row.AddCell(rtbox))
                return rtbox;
            return null;
        }

        // Adds Cell with RichTextBox input (string) element into the <b>row</b>.
        public static RichTextBoxCell AddRichTextBox(
            this Row row, string option)
        {
            return AddRichTextBox(row, option, 0);
        }
    }
}
