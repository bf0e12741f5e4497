using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace ValdeVan.Common.Controls
{
    /// <summary>
    /// A tool strip combo box listing the font families installed on the system.
    /// </summary>
    public class ToolStripFontFamilyComboBox : ToolStripComboBox
    {
        public ToolStripFontFamilyComboBox()
        {
            AutoCompleteSource = AutoCompleteSource.ListItems;
            using (var fonts = new InstalledFontCollection())
            {
                foreach (FontFamily family in fonts.Families)
                    Items.Add(family.Name);
            }
        }
    }
}

namespace ValdeVan.Common.Controls
{
    /// <summary>
    /// The font family combo box under the name the text formatting tool strip uses.
    /// </summary>
    public class ToolStripFontComboBox : ToolStripFontFamilyComboBox
    {
    }
}
