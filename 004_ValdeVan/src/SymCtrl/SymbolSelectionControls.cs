using GalriVia;

namespace SymCtrl
{
    public delegate void CallBackDelegate(SymbolComboBox body);

    /// <summary>
    /// The symbol combo box under the names the cylinder configuration uses.
    /// </summary>
    public class SymbolSelectionControl : SymbolComboBox
    {
        public FTComponent SelectedSymbol { get { return SymDraw; } set { SymDraw = value; } }
        public CallBackDelegate CallBack { get { return Index_changed; } set { Index_changed = value; } }
    }

    /// <summary>
    /// The symbol combo box under the names the MecLab connector dialog uses.
    /// </summary>
    public class PropertiesBox : SymbolComboBox
    {
        public FTComponent SelectedItem { get { return SymDraw; } set { SymDraw = value; } }
        public CallBackDelegate CallBack { get { return Index_changed; } set { Index_changed = value; } }
    }
}

namespace SymCtrl
{
    /// <summary>
    /// Picks the terminator symbol of a connection; the old properties dialog holds one.
    /// </summary>
    public class TriConnectionCtrl : System.Windows.Forms.UserControl { }
}
