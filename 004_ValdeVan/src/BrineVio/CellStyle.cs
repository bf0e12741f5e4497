/*
 * Holds the visual settings of a cell (colors, border, margin, padding, alignment, font) and fills
 * them from the attributes of an XML element. A new instance starts from the constructor defaults,
 * and CreateCopy clones every property into a new instance. Load overlays only the attributes it
 * can parse, so calling Load on a copy of a shared style layers per-cell settings on top of it.
 * The static ScaleFactor is read during Load and multiplies border size, margin and padding, so it
 * must be set before styles are loaded to have any effect; font size is not scaled.
 * EffectiveMargin derives the space each side needs from DrawBorder and BorderSize.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace BrineVio
{
    /// <summary>
    /// Defines the styling of cells
    /// </summary>
    public partial class CellStyle
    {
        /// <summary>
        /// Defines the scalable factor to upscale a DrawDialog into a visualization which is better (HiDPI) readable. A value of 1, 2, or 3 indicates
        /// upscaling by factor 1, 2, or 3, respectively.
        /// </summary>
        public static double ScaleFactor = 1;

        /// <summary>
        /// Defines the default style for cells without a specific style
        /// </summary>
        public static readonly CellStyle DefaultStyle = new CellStyle();

        #region properties
        /// <summary>
        /// Gets or sets the margin.
        /// </summary>
        public Padding Margin { get; set; }

        /// <summary>
        /// Gets the effective margin of this cell, i.e., the original margin of the cell plus additional space, e.g., for cell borders.
        /// </summary>
        public Padding EffectiveMargin
        {
            // Returns only the border thickness per side; the Margin property is not added in.
            // Each side is tested by equality against specific CellBorder members, so a side gets
            // BorderSize only when DrawBorder equals one of the listed values. Example: DrawBorder
            // = Vertical with BorderSize = 2 gives Left 2, Right 2, Top 0 and Bottom 0; DrawBorder
            // = None gives all zeros.
            get
            {
                var eMargin = new Padding();

                if (DrawBorder == CellBorder.Left || DrawBorder == CellBorder.Vertical || DrawBorder == CellBorder.All)
                {
                    eMargin.Left = BorderSize;
                }

                if (DrawBorder == CellBorder.Right || DrawBorder == CellBorder.Vertical || DrawBorder == CellBorder.All)
                {
                    eMargin.Right = BorderSize;
                }

                if (DrawBorder == CellBorder.Top || DrawBorder == CellBorder.Horizontal || DrawBorder == CellBorder.All)
                {
                    eMargin.Top = BorderSize;
                }

                if (DrawBorder == CellBorder.Bottom || DrawBorder == CellBorder.Horizontal || DrawBorder == CellBorder.All)
                {
                    eMargin.Bottom = BorderSize;
                }

                return eMargin;
            }
        }

        /// <summary>
        /// Gets the padding.
        /// </summary>
        public Padding Padding { get; set; }

        /// <summary>
        /// Gets the border size.
        /// </summary>
        public int BorderSize { get; set; }

        /// <summary>
        /// Gets the content alignment.
        /// </summary>
        public ContentAlignment ContentAlignment { get; set; }

        /// <summary>
        /// Gets the background color.
        /// </summary>
        public Color BackColor { get; set; }

        /// <summary>
        /// Gets the foreground color.
        /// </summary>
        public Color ForeColor { get; set; }

        /// <summary>
        /// Gets the border color.
        /// </summary>
        public Color BorderColor { get; set; }

        /// <summary>
        /// Gets which part of the border should be drawn.
        /// </summary>
        public CellBorder DrawBorder { get; set; }

        /// <summary>
        /// Stores font family name
        /// </summary>
        private string fontFamily;

        /// <summary>
        /// Gets or sets font family name
        /// </summary>
        public string FontFamily
        {
            // Replaces a null backing field with an empty string on first read, so callers never
            // get null; a style whose family was never set reports "".
            get { return (fontFamily ?? (fontFamily = "")); }
            set
            {
                // Null or empty assignments are ignored, so once a family is set it cannot be
                // cleared through this setter. Copying a style with no family therefore leaves the
                // new backing field null, which the getter then reports as "".
                if (!string.IsNullOrEmpty(value))
                {
                    this.fontFamily = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the font size.
        /// </summary>
        public float FontSize { get; set; }

        /// <summary>
        /// Gets or sets the font style.
        /// </summary>
        public FontStyle FontStyle { get; set; }

        #endregion

        #region construction

        /// <summary>
        /// Initializes a new instance of the <see cref="CellStyle"/> class.
        /// </summary>
        public CellStyle()
        {
            // Margin, Padding and FontSize keep their zero defaults, and FontFamily reads as
            // empty. BorderSize starts at 1, but while DrawBorder is None, EffectiveMargin stays
            // zero until a border side is chosen.
            this.ContentAlignment = ContentAlignment.MiddleLeft;
            this.BackColor = Color.Transparent;
            this.ForeColor = SystemColors.ControlText;
            this.BorderSize = 1;
            this.BorderColor = Color.Empty;
            this.DrawBorder = CellBorder.None;
            this.FontStyle = FontStyle.Regular;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CellStyle"/> class by copying another cell style.
        /// </summary>
        protected CellStyle(CellStyle copy)
        {
            // Every property is a value type or a string, so the new instance shares no mutable
            // state with the source, and later changes to either one do not affect the other.
            this.BackColor = copy.BackColor;
            this.ForeColor = copy.ForeColor;
            this.BorderColor = copy.BorderColor;
            this.Margin = copy.Margin;
            this.Padding = copy.Padding;
            this.BorderSize = copy.BorderSize;
            this.DrawBorder = copy.DrawBorder;
            this.ContentAlignment = copy.ContentAlignment;
            this.FontFamily = copy.FontFamily;
            this.FontSize = copy.FontSize;
            this.FontStyle = copy.FontStyle;
        }

        /// <summary>
        /// Creates a copy of this cell
        /// </summary>
        public CellStyle CreateCopy()
        {
            return new CellStyle(this);
        }
        #endregion

        #region serialization

        /// <summary>
        /// Loads the specified cell description.
        /// </summary>
        /// <param name="cellStyleElem">The cell description element.</param>
        internal bool Load(XmlElement cellStyleElem)
        {
            try
            {
                // A null element yields false without touching any property.
                if (cellStyleElem == null)
                {
                    return false;
                }

                int color;
                // A missing attribute reads as an empty string, which fails to parse and leaves
                // the current color unchanged. The text is read as hex after any '#' is dropped,
                // and Color.FromArgb(int) takes the top byte as alpha. So "#FF0000" parses to
                // 0x00FF0000, a red with alpha 0 (fully transparent), while "FFFF0000" gives
                // opaque red; that parsed int is negative, which FromArgb accepts.
                if (int.TryParse(cellStyleElem.GetAttribute("color").Replace("#", ""), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out color))
                {
                    this.ForeColor = Color.FromArgb(color);
                }

                if (int.TryParse(cellStyleElem.GetAttribute("back-color").Replace("#", ""), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out color))
                {
                    this.BackColor = Color.FromArgb(color);
                }

                if (int.TryParse(cellStyleElem.GetAttribute("border-color").Replace("#", ""), NumberStyles.HexNumber,
                    CultureInfo.InvariantCulture, out color))
                {
                    this.BorderColor = Color.FromArgb(color);
                }

                double att;
                // Sizes are scaled and then rounded up: border-size="1.5" with ScaleFactor 2 gives
                // Ceiling(3.0) = 3, and with ScaleFactor 1 gives Ceiling(1.5) = 2.
                if (Double.TryParse(cellStyleElem.GetAttribute("border-size"), NumberStyles.Any, CultureInfo.InvariantCulture, out att))
                {
                    this.BorderSize = (int)Math.Ceiling(att * ScaleFactor);
                }

                // The shorthand is applied before the per-side attributes, so the sides override
                // it: margin="4" with margin-top="1" (ScaleFactor 1) ends with Top 1 and Left,
                // Right and Bottom 4. Padding is a struct, so each step copies it, changes one
                // field and assigns it back; changing the property's return value directly would
                // not compile.
                if (Double.TryParse(cellStyleElem.GetAttribute("margin"), NumberStyles.Any, CultureInfo.InvariantCulture, out att))
                {
                    Padding marg = this.Margin;
                    marg.All = (int)Math.Ceiling(att * ScaleFactor);
                    this.Margin = marg;
                }
                if (Double.TryParse(cellStyleElem.GetAttribute("margin-top"), NumberStyles.Any, CultureInfo.InvariantCulture, out att))
                {
                    Padding marg = this.Margin;
                    marg.Top = (int)Math.Ceiling(att * ScaleFactor);
                    this.Margin = marg;
                }
                if (Double.TryParse(cellStyleElem.GetAttribute("margin-left"), NumberStyles.Any, CultureInfo.InvariantCulture, out att))
                {
                    Padding marg = this.Margin;
                    marg.Left = (int)Math.Ceiling(att * ScaleFactor);
                    this.Margin = marg;
                }
                if (Double.TryParse(cellStyleElem.GetAttribute("margin-right"), NumberStyles.Any, CultureInfo.InvariantCulture, out att))
                {
                    Padding marg = this.Margin;
                    marg.Right = (int)Math.Ceiling(att * ScaleFactor);
                    this.Margin = marg;
                }
                if (Double.TryParse(cellStyleElem.GetAttribute("margin-bottom"), NumberStyles.Any, CultureInfo.InvariantCulture, out att))
                {
                    Padding marg = this.Margin;
                    marg.Bottom = (int)Math.Ceiling(att * ScaleFactor);
                    this.Margin = marg;
                }

                // Padding uses the same shorthand-then-sides order and the same copy, modify and
                // assign pattern as the margin block above.
                if (Double.TryParse(cellStyleElem.GetAttribute("padding"), NumberStyles.Any, CultureInfo.InvariantCulture, out att))
                {
                    Padding padd = this.Padding;
                    padd.All = (int)Math.Ceiling(att * ScaleFactor);
                    this.Padding = padd;
                }
                if (Double.TryParse(cellStyleElem.GetAttribute("padding-top"), NumberStyles.Any, CultureInfo.InvariantCulture, out att))
                {
                    Padding padd = this.Padding;
                    padd.Top = (int)Math.Ceiling(att * ScaleFactor);
                    this.Padding = padd;
                }
                if (Double.TryParse(cellStyleElem.GetAttribute("padding-left"), NumberStyles.Any, CultureInfo.InvariantCulture, out att))
                {
                    Padding padd = this.Padding;
                    padd.Left = (int)Math.Ceiling(att * ScaleFactor);
                    this.Padding = padd;
                }
                if (Double.TryParse(cellStyleElem.GetAttribute("padding-right"), NumberStyles.Any, CultureInfo.InvariantCulture, out att))
                {
                    Padding padd = this.Padding;
                    padd.Right = (int)Math.Ceiling(att * ScaleFactor);
                    this.Padding = padd;
                }
                if (Double.TryParse(cellStyleElem.GetAttribute("padding-bottom"), NumberStyles.Any, CultureInfo.InvariantCulture, out att))
                {
                    Padding padd = this.Padding;
                    padd.Bottom = (int)Math.Ceiling(att * ScaleFactor);
                    this.Padding = padd;
                }

                var alignmentStr = cellStyleElem.GetAttribute("align");
                // This inner catch keeps an unknown alignment name from aborting Load. The
                // alignment stays as it was and parsing continues; matching ignores case.
                try
                {
                    if (!string.IsNullOrEmpty(alignmentStr))
                    {
                        this.ContentAlignment = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), alignmentStr, true);
                    }
                }
                catch (ArgumentException)
                {
                    /* unknown enum value, ignore */
                }

                var fontfamily = cellStyleElem.GetAttribute("font-family");
                if (!String.IsNullOrEmpty(fontfamily))
                {
                    this.FontFamily = fontfamily;
                }

                float fontsize;
                // Font size is taken as given and, unlike the sizes above, is not multiplied by
                // ScaleFactor.
                if (float.TryParse(cellStyleElem.GetAttribute("font-size"), NumberStyles.Any, CultureInfo.InvariantCulture, out fontsize))
                {
                    this.FontSize = fontsize;
                }

                var fontstircing = cellStyleElem.GetAttribute("font-style");
                if (!String.IsNullOrEmpty(fontstircing))
                {
                    var style = FontStyle.Regular;
                    // Comma-separated names are parsed without regard to case and OR-ed together,
                    // starting from Regular; for example, "bold,italic" gives Bold | Italic.
                    // Unlike align, an unknown name throws out to the outer catch. Load then
                    // returns false, the earlier attributes stay applied and the border attribute
                    // is skipped.
                    foreach (var styleStr in fontstircing.Split(','))
                    {
                        style |= (FontStyle)Enum.Parse(typeof(FontStyle), styleStr, true);
                    }
                    this.FontStyle = style;
                }

                var borderStr = cellStyleElem.GetAttribute("border");
                if (!String.IsNullOrEmpty(borderStr))
                {
                    var border = CellBorder.None;
                    // Border sides combine the same way, so "left,top" ORs both values. The
                    // combined value feeds EffectiveMargin, which recognises only exact member
                    // values. An unknown name again ends Load with false.
                    foreach (var styleStr in borderStr.Split(','))
                    {
                        border |= (CellBorder)Enum.Parse(typeof(CellBorder), styleStr, true);
                    }
                    this.DrawBorder = border;
                }

                // True means every attribute was applied, absent or skipped without throwing.
                // False means the element was null or an exception stopped parsing partway.
                return true;
            }
            catch (Exception)
            {
                /* ignore any error and return false */
            }
            return false;
        }
        #endregion
    }
}
