using System.Collections.Generic;
using System.Drawing;

namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>
    /// The style values a table is given as a whole (Table2D.ApplyUniformStyle). Setting a value
    /// marks it to be applied.
    /// </summary>
    public class TableStyleChangeParams
    {
        private Color _fontColor;
        private Color _borderColor;
        private string _fontFamily;
        private double _fontSize;
        private FontStyle _fontStyle;

        public bool ApplyFontColor { get; set; }
        public bool ApplyBorderColor { get; set; }
        public bool ApplyFontFamily { get; set; }
        public bool ApplyFontSize { get; set; }
        public bool ApplyCellFontStyle { get; set; }

        /// <summary>
        /// Row heights and column widths are scaled with a changed font size.
        /// </summary>
        public bool ApplyScalingToTableGeometry { get; set; } = true;

        public Color FontColor
        {
            get { return _fontColor; }
            set { _fontColor = value; ApplyFontColor = true; }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; ApplyBorderColor = true; }
        }

        public string FontFamily
        {
            get { return _fontFamily; }
            set { _fontFamily = value; ApplyFontFamily = true; }
        }

        public double FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; ApplyFontSize = true; }
        }

        public FontStyle FontStyle
        {
            get { return _fontStyle; }
            set { _fontStyle = value; ApplyCellFontStyle = true; }
        }

        /// <summary>FontSize under the program's short name.</summary>
        public double _f62db_ { get { return FontSize; } set { FontSize = value; } }
    }

    /// <summary>
    /// The distinct style values found in one or more tables (Table2D.CollectUsedTableStyles).
    /// </summary>
    public class UsedTableStyles
    {
        public List<Color> UsedFontColors { get; } = new List<Color>();
        public List<Color> UsedBorderColors { get; } = new List<Color>();
        public List<string> UsedFontFamilies { get; } = new List<string>();
        public List<double> UsedFontSizes { get; } = new List<double>();
        public List<FontStyle> UsedFontStyles { get; } = new List<FontStyle>();

        // The lists above under the program's short names (the properties dialog reads them).
    }
}
