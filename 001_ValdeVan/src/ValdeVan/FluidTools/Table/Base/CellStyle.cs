using System;
using System.Drawing;
using System.Xml;

using ValdeVan.Common.Extensions;


namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>
    /// Cell style: defines how cells are to be drawn.
    /// </summary>
    public class CellStyle
    {
        /// <summary>
        /// An unset name reads back as an empty string, never null.
        /// </summary>
        private string _name;          // Name of cell style
        private string _fontFamily;    // Font name


        /// <summary>
        /// Style name.
        /// </summary>
        public string Name
        {
            // Lazily replaces null with an empty string, so Name is never null to callers.
            get => _name ?? (_name = "");
            protected set => _name = value ?? "";
        }


        /// <summary>
        /// Font color.
        /// </summary>
        public Color FontColor { get; set; }

        /// <summary>
        /// Fill color.
        /// </summary>
        public Color FillColor { get; set; }

        /// <summary>
        /// Border color.
        /// </summary>
        public Color BorderColor { get; set; }

        /// <summary>
        /// True to automatically wrap words.
        /// </summary>
        public bool IsWordwrapping { get; set; }

        /// <summary>
        /// Word wrapping under the program's short name.
        /// </summary>
        public bool _f5f16_ { get { return IsWordwrapping; } set { IsWordwrapping = value; } }

        /// <summary>
        /// Font name.
        /// </summary>
        public string FontFamily
        {
            // Same null-to-empty rule as Name, so comparisons with the default style never see
            // null.
            get => _fontFamily ?? (_fontFamily = "");
            set => _fontFamily = value ?? "";
        }

        /// <summary>
        /// Font height (in units).
        /// </summary>
        public double FontHeight { get; set; }

        /// <summary>
        /// The font size, the same as FontHeight.
        /// </summary>
        public double FontSize { get { return FontHeight; } set { FontHeight = value; } }

        /// <summary>
        /// FontHeight under the program's short name.
        /// </summary>
        public double _f62db_ { get { return FontHeight; } set { FontHeight = value; } }

        /// <summary>
        /// Font style.
        /// </summary>
        public FontStyle FontStyle { get; set; }


        /// <summary>
        /// Public constructor.
        /// </summary>
        public CellStyle()
        {
            // Transparent is the "not set" colour: Save and MergeStyles treat any colour equal in
            // ARGB to the default's Transparent as unset.
            FontColor = Color.Transparent;
            FillColor = Color.Transparent;
            BorderColor = Color.Transparent;
            FontStyle = FontStyle.Regular;
        }

        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="name">The name.</param>
        public CellStyle(string name)
            : this()
        {
            Name = name;
        }

        /// <summary>
        /// Creates a copy from a given instance.
        /// </summary>
        /// <param name="source">The source instance.</param>
        protected CellStyle(CellStyle source)
        {
            // Copies every property field by field; a new property must be added here too or
            // CreateCopy drops it.
            Name = source.Name;
            FontColor = source.FontColor;
            FillColor = source.FillColor;
            BorderColor = source.BorderColor;
            IsWordwrapping = source.IsWordwrapping;
            FontFamily = source.FontFamily;
            FontHeight = source.FontHeight;
            FontStyle = source.FontStyle;
        }

        /// <summary>
        /// Creates a deep copy of the instance.
        /// </summary>
        public CellStyle CreateCopy()
        {
            return new CellStyle(this);
        }


        /// <summary>
        /// Saves the cell style into a XML node.
        /// </summary>
        /// <returns>true if anything was saved, false otherwise.</returns>
        public bool Save(XmlNode node)
        {
            // Without an owner document no attributes can be created, so nothing is written.
            if (node == null || node.OwnerDocument == null)
            {
                return false;
            }

            try
            {
                bool saved = false;

                if (!string.IsNullOrEmpty(Name))
                {
                    node.AddAttribute(XmlTags.Name, Name);
                    saved = true;
                }

                // Only values that differ from DefaultStyle are written; Load fills missing
                // attributes back from DefaultStyle, so the round trip keeps them.
                if (!string.IsNullOrEmpty(FontFamily) && !FontFamily.Equals(DefaultStyle.FontFamily))
                {
                    node.AddAttribute(XmlTags.FontFamily, FontFamily);
                    saved = true;
                }

                // Heights within 0.001 of the default count as equal and are not written.
                if (Math.Abs(FontHeight - DefaultStyle.FontHeight) > 0.001)
                {
                    node.AddAttribute(XmlTags.FontHeight, FontHeight);
                    saved = true;
                }

                if (FontStyle != DefaultStyle.FontStyle)
                {
                    node.AddAttribute(XmlTags.FontStyle, FontStyle);
                    saved = true;
                }

                // Colours are compared by ARGB value, not by Color equality, so a named colour and
                // the same ARGB value count as equal.
                if (FontColor.ToArgb() != DefaultStyle.FontColor.ToArgb())
                {
                    node.AddAttribute(XmlTags.Color, FontColor);
                    saved = true;
                }

                if (BorderColor.ToArgb() != DefaultStyle.BorderColor.ToArgb())
                {
                    node.AddAttribute(XmlTags.GridColor, BorderColor);
                    saved = true;
                }

                if (FillColor.ToArgb() != DefaultStyle.FillColor.ToArgb())
                {
                    node.AddAttribute(XmlTags.FillColor, FillColor);
                    saved = true;
                }

                // Only true is written, since the default is false.
                if (IsWordwrapping)
                {
                    node.AddAttribute(XmlTags.WordWrap, IsWordwrapping);
                    saved = true;
                }

                // False here means everything matched the defaults and there was no name, not that
                // saving failed.
                return saved;
            }
            catch (Exception)
            {

            }

            return false;
        }

        /// <summary>
        /// Loads a cell style from the given XML node.
        /// </summary>
        public bool Load(XmlNode node)
        {
            try
            {
                // Missing attributes fall back to DefaultStyle, mirroring Save, which omits
                // default values.
                Name = node.GetAttributeAsString(XmlTags.Name, "");
                FontFamily = node.GetAttributeAsString(XmlTags.FontFamily, DefaultStyle.FontFamily);
                FontHeight = node.GetAttributeAsDouble(XmlTags.FontHeight, DefaultStyle.FontHeight);
                // The cast assumes the helper returns the enum boxed as an object of the default's
                // type.
                FontStyle = (FontStyle)node.GetAttributeAsEnum(XmlTags.FontStyle, DefaultStyle.FontStyle);

                FontColor = node.GetAttributeAsColor(XmlTags.Color, DefaultStyle.FontColor);
                BorderColor = node.GetAttributeAsColor(XmlTags.GridColor, DefaultStyle.BorderColor);
                FillColor = node.GetAttributeAsColor(XmlTags.FillColor, DefaultStyle.FillColor);

                IsWordwrapping = node.GetAttributeAsBool(XmlTags.WordWrap, DefaultStyle.IsWordwrapping);

                // Any parse error is swallowed and reported as false, leaving the properties set
                // before the failing attribute already changed.
                return true;
            }
            catch (Exception)
            {

            }

            return false;
        }

        /// <summary>
        /// XML tags.
        /// </summary>
        private static class XmlTags
        {
            public const string Name = "name";
            public const string Color = "color";
            public const string FillColor = "fill-color";
            public const string GridColor = "grid-color";
            public const string WordWrap = "auto-wrap";
            public const string FontFamily = "font";
            public const string FontHeight = "height";
            public const string FontStyle = "style";
        }


        /// <summary>
        /// Merges a given cell style with the current one. Properties that are set in "stylesToAdd" override the current ones.
        /// </summary>
        /// <param name="styleToAdd">the style that includes new properties.</param>
        public void MergeStyles(CellStyle styleToAdd)
        {
            // A null style leaves this one unchanged.
            if (styleToAdd == null)
            {
                return;
            }

            try
            {
                // Name is overwritten if set:

                if (!string.IsNullOrEmpty(styleToAdd.Name))
                {
                    Name = styleToAdd.Name;
                }

                // Font color:

                if (styleToAdd.FontColor.ToArgb() != DefaultStyle.FontColor.ToArgb())
                {
                    // Only non-default values override, so a style cannot use merging to reset a
                    // property back to the default.
                    FontColor = styleToAdd.FontColor;
                }

                // Fill color:

                if (styleToAdd.FillColor.ToArgb() != DefaultStyle.FillColor.ToArgb())
                {
                    FillColor = styleToAdd.FillColor;
                }

                // Border color:

                if (styleToAdd.BorderColor.ToArgb() != DefaultStyle.BorderColor.ToArgb())
                {
                    BorderColor = styleToAdd.BorderColor;
                }

                // Word wrapping

                if (styleToAdd.IsWordwrapping != DefaultStyle.IsWordwrapping)
                {
                    IsWordwrapping = styleToAdd.IsWordwrapping;
                }

                // Font family:

                if (!string.IsNullOrEmpty(styleToAdd.FontFamily))
                {
                    FontFamily = styleToAdd.FontFamily;
                }

                // Font height:

                if (Math.Abs(styleToAdd.FontHeight - DefaultStyle.FontHeight) > 0.001)
                {
                    FontHeight = styleToAdd.FontHeight;
                }

                // Font style:

                if (styleToAdd.FontStyle != DefaultStyle.FontStyle)
                {
                    FontStyle = styleToAdd.FontStyle;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Returns true iff instance is equal to "other".</summary>
        /// <param name="other">other instance</param>
        public bool IsEqualTo(CellStyle other)
        {
            try
            {
                if (other == null) return false;
                if (ReferenceEquals(this, other)) return true;

                // Names compare ordinally and case-sensitively, unlike ScaleMode.Parse.
                if (!string.Equals(Name, other.Name, StringComparison.Ordinal)) return false;

                if (FontColor.ToArgb() != other.FontColor.ToArgb()) return false;
                if (FillColor.ToArgb() != other.FillColor.ToArgb()) return false;
                if (BorderColor.ToArgb() != other.BorderColor.ToArgb()) return false;

                if (IsWordwrapping != other.IsWordwrapping) return false;

                if (!string.Equals(FontFamily, other.FontFamily, StringComparison.Ordinal)) return false;
                // Heights differing by 0.001 or less count as equal, the same tolerance used by
                // Save and MergeStyles.
                if (Math.Abs(FontHeight - other.FontHeight) > 0.001) return false;
                if (FontStyle != other.FontStyle) return false;

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }


        /// <summary>Default cell style.</summary>
        public static readonly CellStyle DefaultStyle = new CellStyle();
    }
}
