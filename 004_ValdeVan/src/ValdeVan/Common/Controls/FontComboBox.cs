using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace ValdeVan.Common.Controls
{
    /// <summary>
    /// Combo box of font family names.
    /// </summary>
    public class FontComboBox : ComboBox
    {
        /// <summary>
        /// Fills the list with the font families installed on this machine, sorted by name; the
        /// current text is kept.
        /// </summary>
        public void LoadFontFamilies()
        {
            string text = Text;
            BeginUpdate();
            try
            {
                Items.Clear();
                using (InstalledFontCollection fonts = new InstalledFontCollection())
                    foreach (FontFamily family in fonts.Families)
                        Items.Add(family.Name);
            }
            finally
            {
                EndUpdate();
            }
            Text = text;
        }
    }
}
