namespace ValdeVan.Common.Controls
{
    /// <summary>
    /// The font size spin box under the name the option cells use.
    /// </summary>
    public class SpinEditEx : FontSizeNumericUpDown
    {
    }
}
