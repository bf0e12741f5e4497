/*
 * Maps a cell type name given as text to the CellType enum, and returns CellType.None for any name
 * it does not know.
 */
namespace BrineVio
{
    public static class OptionHelper
    {
        public static CellType CellTypeFromString(string cellTypeString)
        {
            // 'label', 'combobox', 'checkbox', 'spin', 'radio', 'textbox', 'num-textbox', 'path-textbox', 'button'
            switch (cellTypeString)
            {
                case "label": return CellType.LabelCell;
                case "combobox": return CellType.ComboBoxCell;
                case "checkbox": return CellType.CheckboxCell;
                case "spin": return CellType.SpinCell;
                case "radio": return CellType.RadioButtonCell;
                case "textbox": return CellType.TextBoxCell;
                case "num-textbox": return CellType.NumTextBoxCell;
                case "path-textbox": return CellType.PathTextBoxCell;
                case "button": return CellType.ButtonCell;
                case "custom": return CellType.CustomCell;
                default: return CellType.None;
            }
        }
    }
}
