#region Using Directives

using System;
using System.Drawing;
using System.Globalization;
using System.Xml;

#endregion

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder
{
    /// <summary>
    /// Represents a xml element with styles.
    /// </summary>
    public class Style
    {
        /// <summary>
        /// Gets or sets the id to reference this style.
        /// </summary>
        /// <value>The id of the style.</value>
        public string Ident { get; set; }

        /// <summary>
        /// Created on first access to the Margin property. WriteTo checks this field, so a margin
        /// that was never touched is not written.
        /// </summary>
        private Margin _margin;
        /// <summary>
        /// Gets or sets the margin to use with this style.
        /// </summary>
        public Margin Margin { get { return _margin ?? (_margin = new Margin()); } set { _margin = value; } }

        /// <summary>
        /// Created on first access to the Padding property, like the margin field.
        /// </summary>
        private Padding _padding;
        /// <summary>
        /// Gets or sets the padding to use with this style.
        /// </summary>
        public Padding Padding { get { return _padding ?? (_padding = new Padding()); } set { _padding = value; } }

        /// <summary>
        /// Gets or sets the name of the font to use with this style.
        /// </summary>
        /// <value>The name of the font.</value>
        public string FontFamily { get; set; }

        /// <summary>
        /// Gets or sets the size of the font to use with this style.
        /// </summary>
        /// <value>The size of the font.</value>
        public double? FontSize { get; set; }

        /// <summary>
        /// Gets or sets the style of the font to use with this style.
        /// </summary>
        /// <value>The font style.</value>
        public FontStyle? FontStyle { get; set; }

        /// <summary>
        /// Gets or sets the text color to use with this style.
        /// </summary>
        /// <value>The text color.</value>
        public Color? Color { get; set; }

        /// <summary>
        /// Gets or sets the background color to use with this style.
        /// </summary>
        /// <value>The background color.</value>
        public Color? BackColor { get; set; }

        /// <summary>
        /// Gets or sets the border color to use with this style.
        /// </summary>
        /// <value>The border color.</value>
        public Color? BorderColor { get; set; }

        /// <summary>
        /// Gets or sets the size of the border to use with this style.
        /// </summary>
        /// <value>The size of the border.</value>
        public double? BorderSize { get; set; }

        /// <summary>
        /// Gets or sets the borders to draw for a table (only for the group border).
        /// </summary>
        /// <value>The borders to draw.</value>
        public CellBorder? BordersToDraw { get; set; }

        /// <summary>
        /// Gets or sets the content alignment for groups (align text to top, center or bottom) and labels &amp; images
        /// (align left, right or center).
        /// </summary>
        public ContentAlignment? ContentAlignment { get; set; }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Style"/> class.
        /// </summary>
        public Style () : this((string) null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Style"/> class.
        /// </summary>
        public Style (string ident)
        {
            // A null or empty ident is allowed here, but then WriteTo writes no ident attribute.
            Ident = ident;
        }

        #endregion


        /// <summary>
        /// Writes attributes only. The caller must have opened the element and closes it
        /// afterwards. Null properties are left out.
        /// </summary>
        internal virtual void WriteTo (XmlWriter writer, string attributeNameForIdent)
        {
            // A null writer writes nothing and does not throw.
            if (writer == null)
                return;

            // The ident attribute name is supplied by the caller and is written first, before any
            // style value.
            if (!string.IsNullOrEmpty(Ident))
                writer.WriteAttributeString(attributeNameForIdent, Ident);


            if (!string.IsNullOrEmpty(FontFamily))
                writer.WriteAttributeString(Style.XmlTags.FontFamily, FontFamily);

            // The invariant culture keeps the decimal point, so 9.5 is written as "9.5".
            if (FontSize != null)
                writer.WriteAttributeString(Style.XmlTags.FontSize, FontSize.Value.ToString(CultureInfo.InvariantCulture));
            // FontStyle is a flags enum, so combined values are written as a lowercased list. For
            // example, Bold | Italic becomes "bold, italic".
            if (FontStyle != null)
                writer.WriteAttributeString(Style.XmlTags.FontStyle, FontStyle.ToString().ToLowerInvariant());
            // Colors are written as #AARRGGBB, alpha first. For example, Color.Red becomes
            // "#FFFF0000".
            if (Color != null)
                writer.WriteAttributeString(Style.XmlTags.Color, ConvertColorToHexString(Color.Value));
            if (BackColor != null)
                writer.WriteAttributeString(Style.XmlTags.BackColor, ConvertColorToHexString(BackColor.Value));
            if (BorderColor != null)
                writer.WriteAttributeString(Style.XmlTags.BorderColor, ConvertColorToHexString(BorderColor.Value));
            if (BorderSize != null)
                writer.WriteAttributeString(Style.XmlTags.BorderSize, BorderSize.Value.ToString(CultureInfo.InvariantCulture));
            // Flags text is lowercased. Top | Left becomes "top, left", and a value equal to a
            // named composite such as All becomes "all".
            if (BordersToDraw != null)
                writer.WriteAttributeString(Style.XmlTags.Border, BordersToDraw.ToString().ToLowerInvariant());
            if (ContentAlignment != null)
                writer.WriteAttributeString(Style.XmlTags.ContentAlignment,
                    ContentAlignment.ToString().ToLowerInvariant());


            // Spacing goes last, after the plain style attributes. It uses the backing fields so
            // that it is not created just by being read here.
            if (_margin != null)
                _margin.WriteTo(writer);
            if (_padding != null)
                _padding.WriteTo(writer);
        }


        /// <summary>
        /// Converts the given color value to the hexadecimal representation (used inside the XML format).
        /// </summary>
        /// <param name="valueToConvert">The color value to convert.</param>
        protected string ConvertColorToHexString (Color valueToConvert)
        {
            //eg. black = #FF000000
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", valueToConvert.A, valueToConvert.R, valueToConvert.G,
                valueToConvert.B);
        }


        #region Subclasses

        /// <summary>
        /// Contains some xml elements and attributes only needed inside this class
        /// </summary>
        private static class XmlTags
        {
            /// <summary>
            /// Name of the attribute (xml-tag) that defines the style of the page (<c>font-family</c>)
            /// </summary>
            /// <remarks>
            /// The value inside this element must be a string (text)
            /// </remarks>
            public static string FontFamily = "font-family";

            /// <summary>
            /// Name of the attribute (xml-tag) that defines the size of the font (<c>font-size</c>)
            /// </summary>
            /// <remarks>
            /// The value inside this element must be a number.
            /// </remarks>
            public static string FontSize = "font-size";

            /// <summary>
            /// Name of the attribute (xml-tag) that defines the style of the text on the page (<c>font-style</c>)
            /// </summary>
            /// <remarks>
            /// The value inside this element must be a string (one value of the enumeration [D]Style.FontStyle) that
            /// will be used (for example) with this font family.
            /// </remarks>
            public static string FontStyle = "font-style";

            /// <summary>
            /// Defines the text (forecolor) of the group (<c>color</c>)
            /// </summary>
            /// <remarks>
            /// The value inside this element must be a string of a 4-byte representation (<c>0xAARRGGBB</c>:AA = Opacity, RR = RED, GG = GREEN, BB = BLUE
            ///     ranging from 00 to FF as hexadecimal) of the((direct) parent cell) text color.
            /// </remarks>
            public static string Color = "color";

            /// <summary>
            /// Defines the background color of the group (<c>back-color</c>)
            /// </summary>
            /// <remarks>
            /// The value inside this element must be a string of a 4-byte representation (<c>0xAARRGGBB</c>:AA = Opacity, RR = RED, GG = GREEN, BB = BLUE
            ///     ranging from 00 to FF as hexadecimal) of the((direct) parent cell) cell color.
            /// </remarks>
            public static string BackColor = "back-color";

            /// <summary>
            /// Defines the color of the border around the group (<c>border-color</c>)
            /// </summary>
            /// <remarks>
            /// The value inside this element must be a string of a 4-byte representation (<c>0xAARRGGBB</c>:AA = Opacity, RR = RED, GG = GREEN, BB = BLUE
            ///     ranging from 00 to FF as hexadecimal) of the((direct) parent cell) border color.
            /// </remarks>
            public static string BorderColor = "border-color";

            /// <summary>
            /// Defines the size of the border (<c>border-size</c>)
            /// </summary>
            /// <remarks>
            /// The value inside this element must be an number from 0 to 6.5.
            /// </remarks>
            public static string BorderSize = "border-size";

            /// <summary>
            /// Defines the border to draw when drawing tables (<c>border</c>)
            /// </summary>
            /// <remarks>
            /// The value must be a string (one value or multiple, delimited by ":", case insensitive 1 char per border is enough) of the enumeration Borders.
            /// </remarks>
            public static string Border = "border";

            /// <summary>
            /// Defines the content alignment of the group (<c>align</c>)
            /// </summary>
            /// <remarks>
            /// The value inside this element must be a string (one value, case insensitive).
            /// </remarks>
            public static string ContentAlignment = "align";
        }


        /// <summary>
        /// Defines which borders in a table should be drawn (if any).
        /// </summary>
        [Flags]
        public enum CellBorder
        {
            /// <summary>
            /// Don't draw the border.
            /// </summary>
            None = 0,

            /// <summary>
            /// Draw the top border for cells in the first row.
            /// </summary>
            Top = 1,

            /// <summary>
            ///  Draw the bottom border for cells in the last row.
            /// </summary>
            Bottom = 2,

            /// <summary>
            ///  Draw the left border for cells in the first column.
            /// </summary>
            Left = 4,

            /// <summary>
            ///  Draw the right border for cells in the last column.
            /// </summary>
            Right = 8,

            /// <summary>
            /// Draw the top and the bottom border for cells.
            /// </summary>
            Horizontal = Top | Bottom,

            /// <summary>
            /// Draw the left and the right border for cells.
            /// </summary>
            Vertical = Left | Right,

            /// <summary>
            /// Draw all borders for cells.
            /// </summary>
            All = Horizontal | Vertical
        } ;

        #endregion
    }
}
