/*
 * Defines the hatching option, whose value is a HatchingStyle, and a TypeConverter that turns a
 * HatchingStyle into one semicolon-separated string and back. Constructing a Hatching registers
 * that converter on the HatchingStyle type through TypeDescriptor, so later TypeDescriptor
 * converter lookups for HatchingStyle return it. Copies of the option and of its style values are
 * built as new HatchingStyle objects, field by field. The string holds eleven fields in a fixed
 * order and always uses the invariant culture, whatever culture is passed in.
 */
using ValdeVan.Common.Generics;
using ValdeVan.FluidTools.Config.Base.Options;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace GalriVia.Options
{
    public class Hatching: GenericOption<HatchingStyle>
    {
        public static readonly string IDENT = "hatching";
        /// <summary>
        /// Both base arguments are fresh HatchingStyle objects, so a new option starts without
        /// sharing a style instance with any other.
        /// </summary>
        public Hatching(string ident) : 
            base(ident, new HatchingStyle(), new HatchingStyle())
        {
            // register the GenericHatchingStyleOptionConverter
            TypeDescriptor.AddAttributes(typeof(HatchingStyle), new TypeConverterAttribute(typeof(GenericHatchingStyleOptionConverter)));
        }
        protected Hatching(Hatching copy) : base(copy) { }
        public override IOption CreateCopy()
        {
            return new Hatching(this);
        }
        /// <summary>
        /// Builds a new HatchingStyle with all eleven properties copied, so edits to the copy leave
        /// the source value unchanged. A property added to HatchingStyle has to be added here too,
        /// or copies will not carry it.
        /// </summary>
        protected override HatchingStyle CreateCopyOf(HatchingStyle value)
        {
            return new HatchingStyle
            {
                Angle = value.Angle,
                Spacing = value.Spacing,
                LineStyle = value.LineStyle,
                LineColor = value.LineColor,
                UseFillPattern = value.UseFillPattern,
                FillPatternLineWidth = value.FillPatternLineWidth,
                FillPatternSpacing = value.FillPatternSpacing,
                FillPatternAngle = value.FillPatternAngle,
                FillPatternLineStyle = value.FillPatternLineStyle,
                FillPatternLineColor = value.FillPatternLineColor,
                FillOpacity = value.FillOpacity
            };
        }
        public override string GetOptionGroupIdent()
        {
            return IDENT;
        }
    }

    [TypeConverter(typeof(HatchingStyle))]
    public class GenericHatchingStyleOptionConverter : TypeConverter
    {
        /// <summary>
        /// Strings are accepted as a source in addition to whatever the base converter allows;
        /// CanConvertTo does the same for string output.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// ConvertTo and ConvertFrom must use the same separator; changing it makes stored strings
        /// fail the eleven-field check and load as defaults.
        /// </summary>
        private static string separator = ";";

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Starts from defaults, so any field that fails to parse keeps its default. A
                // string without exactly eleven fields returns this default style whole instead of
                // throwing.
                var ret = new HatchingStyle();
                var values = ((string)value).Split(new string[] { GenericHatchingStyleOptionConverter.separator }, StringSplitOptions.None);
                if (values.Length == 11)
                {
                    if (double.TryParse(values[0], NumberStyles.Number, CultureInfo.InvariantCulture, out double angle))
                    {
                        ret.Angle = angle;
                    }
                    if (double.TryParse(values[1], NumberStyles.Number, CultureInfo.InvariantCulture, out double spacing))
                    {
                        ret.Spacing = spacing;
                    }
                    // An unknown line style name keeps the property's current default value rather
                    // than falling back to STY_STDLINE.
                    ret.LineStyle = Parse(values[2], ret.LineStyle);
                    // The color is read as hex after dropping '#' and then used as 32-bit ARGB:
                    // "#FF0000FF" gives 0xFF0000FF, an opaque blue. Hex parsing into int accepts
                    // all eight digits, so an alpha above 7F gives a negative int, which FromArgb
                    // still reads bit for bit.
                    if (int.TryParse(values[3].Replace("#", ""), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int color))
                    {
                        ret.LineColor = System.Drawing.Color.FromArgb(color);
                    }
                    if (double.TryParse(values[4], NumberStyles.Number, CultureInfo.InvariantCulture, out double width))
                    {
                        ret.FillPatternLineWidth = width;
                    }
                    // Fields 6 to 10 are read only when field 5 parses as a bool (bool.TryParse
                    // ignores case), whether the fill pattern is on or off, as ConvertTo always
                    // writes them. Otherwise they keep their defaults.
                    if (bool.TryParse(values[5], out bool boolValue))
                    {
                        ret.UseFillPattern = boolValue;
                        if (double.TryParse(values[6], NumberStyles.Number, CultureInfo.InvariantCulture, out double spacing2))
                        {
                            ret.FillPatternSpacing = spacing2;
                        }
                        if (double.TryParse(values[7], NumberStyles.Number, CultureInfo.InvariantCulture, out double angle2))
                        {
                            ret.FillPatternAngle = angle2;
                        }
                        ret.FillPatternLineStyle = Parse(values[8], ret.FillPatternLineStyle);
                        if (int.TryParse(values[9].Replace("#", ""), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int color2))
                        {
                            ret.FillPatternLineColor = Color.FromArgb(color2);
                        }
                        if(double.TryParse(values[10], NumberStyles.Number, CultureInfo.InvariantCulture, out double fillOpacity))
                        {
                            ret.FillOpacity = fillOpacity;
                        }
                    }
                }
                return ret;
            }
            // Input that is not a string goes to the base converter, which throws for types it
            // cannot convert.
            return base.ConvertFrom( context, culture, value);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            HatchingStyle od = value as HatchingStyle;
            if (destinationType == typeof(string) && od != null)
            {
                // Placeholder {0} is the separator and {1} to {11} are the fields, in the order
                // ConvertFrom reads them. For example, a 45-degree hatch with spacing 2 and dashed
                // opaque black lines starts "45;2;STY_DASH;#FF000000;". The bool is written as
                // True or False, which bool.TryParse reads back.
                return string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}{0}{7}{0}{8}{0}{9}{0}{10}{0}{11}",
                    separator,
                    od.Angle.ToString(CultureInfo.InvariantCulture),
                    od.Spacing.ToString(CultureInfo.InvariantCulture),
                    Parse(od.LineStyle),
                    ConvertToInvariantString(od.LineColor),
                    od.FillPatternLineWidth.ToString(CultureInfo.InvariantCulture),
                    od.UseFillPattern.ToString(),
                    od.FillPatternSpacing.ToString(CultureInfo.InvariantCulture),
                    od.FillPatternAngle.ToString(CultureInfo.InvariantCulture),
                    Parse(od.FillPatternLineStyle),
                    ConvertToInvariantString(od.FillPatternLineColor),
                    od.FillOpacity.ToString(CultureInfo.InvariantCulture));
            }
            else
            { 
                return base.ConvertTo(context, culture, value, destinationType); 
            }
        }
        /// <summary>
        /// Writes alpha, red, green and blue as two uppercase hex digits each, giving the
        /// nine-character "#AARRGGBB" form that ConvertFrom parses back.
        /// </summary>
        protected string ConvertToInvariantString(System.Drawing.Color valueToConvert)
        {
            return $"#{valueToConvert.A:X2}{valueToConvert.R:X2}{valueToConvert.G:X2}{valueToConvert.B:X2}";
        }

        /// <summary>
        /// Maps each known style to its enum name. Any other value is written as "STY_STDLINE", so
        /// it reads back as the standard line.
        /// </summary>
        public string Parse(LineStyle style)
        {
            switch (style)
            {
                case LineStyle.STY_NOLINE: return "STY_NOLINE";
                case LineStyle.STY_STDLINE: return "STY_STDLINE";
                case LineStyle.STY_DASH: return "STY_DASH";
                case LineStyle.STY_DOT: return "STY_DOT";
                case LineStyle.STY_DASHDOT: return "STY_DASHDOT";
                case LineStyle.STY_XOR: return "STY_XOR";
                case LineStyle.STY_STD_END_CORRECTION: return "STY_STD_END_CORRECTION";
                case LineStyle.STY_NO_VALUE: return "STY_NO_VALUE";
            }
            return "STY_STDLINE";
        }

        /// <summary>
        /// Matching is exact and case-sensitive; null or any unknown name returns default_value.
        /// </summary>
        public static LineStyle Parse(string str, LineStyle default_value = LineStyle.STY_STDLINE)
        {
            switch (str)
            {
                case "STY_NOLINE": return LineStyle.STY_NOLINE;
                case "STY_STDLINE": return LineStyle.STY_STDLINE;
                case "STY_DASH": return LineStyle.STY_DASH;
                case "STY_DOT": return LineStyle.STY_DOT;
                case "STY_DASHDOT": return LineStyle.STY_DASHDOT;
                case "STY_XOR": return LineStyle.STY_XOR;
                case "STY_STD_END_CORRECTION": return LineStyle.STY_STD_END_CORRECTION;
                case "STY_NO_VALUE": return LineStyle.STY_NO_VALUE;
            }
            return default_value;
        }
    }
}
