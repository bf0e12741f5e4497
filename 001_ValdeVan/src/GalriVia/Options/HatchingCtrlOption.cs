using System;
using System.ComponentModel;
using System.Globalization;
using ValdeVan.FluidTools.Config.Base.Options;

namespace GalriVia.Options;

/// <summary>
/// The hatching of the selected objects as an option of the properties dialog (a "hatching" cell). The value is a
/// copy of the layer's hatching; the dialog writes it back.
/// </summary>
public class HatchingCtrlOption : GenericOption<HatchingParameters>
{
    public HatchingCtrlOption(string ident)
        : base(ident, new HatchingParameters(), new HatchingParameters())
    {
        TypeDescriptor.AddAttributes(typeof(HatchingParameters), new TypeConverterAttribute(typeof(HatchingSettingsConverter)));
    }

    protected HatchingCtrlOption(HatchingCtrlOption copy)
        : base(copy)
    {
    }

    public override IOption CreateCopy()
    {
        return new HatchingCtrlOption(this);
    }

    /// <summary>Every setting is a value, enum or string, so the member-wise clone is independent.</summary>
    protected override HatchingParameters CreateCopyOf(HatchingParameters value)
    {
        return value == null ? null : value.Clone();
    }
}

/// <summary>
/// Writes hatching settings as one invariant string, the fields separated by ';' in the order of HatchingParameters
/// (colours as "#AARRGGBB", line styles by their code, numbers in the invariant culture), and reads it back;
/// fields that are missing or do not parse keep their defaults.
/// </summary>
public class HatchingSettingsConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
        return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
        return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        string s = value as string;
        if (s == null) return base.ConvertFrom(context, culture, value);
        string[] f = ValdeVan.Common.DelimitedString.Split(s, ';', StringSplitOptions.None);
        var p = new HatchingParameters();
        string Field(int i) { return i < f.Length ? f[i] : null; }
        System.Drawing.Color color;
        if (TryColor(Field(0), out color)) p.LineColor = color;
        if (TryColor(Field(1), out color)) p.LineColor2 = color;
        if (Field(2) != null) p.LineStyle = LineStyleCode.Parse(Field(2), p.LineStyle);
        if (Field(3) != null) p.LineStyle2 = LineStyleCode.Parse(Field(3), p.LineStyle2);
        double d;
        if (TryNumber(Field(4), out d)) p.LineWidth = d;
        if (TryNumber(Field(5), out d)) p.LineWidth2 = d;
        if (TryNumber(Field(6), out d)) p.Angle = d;
        if (TryNumber(Field(7), out d)) p.Angle2 = d;
        if (TryNumber(Field(8), out d)) p.Spacing = d;
        if (TryNumber(Field(9), out d)) p.Spacing2 = d;
        if (!string.IsNullOrEmpty(Field(10))) p.SpacingUnit = Field(10);
        if (!string.IsNullOrEmpty(Field(11))) p.SpacingUnit2 = Field(11);
        bool b;
        if (bool.TryParse(Field(12), out b)) p.CrossHatching = b;
        return p;
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        HatchingParameters p = value as HatchingParameters;
        if (destinationType != typeof(string) || p == null) return base.ConvertTo(context, culture, value, destinationType);
        return ValdeVan.Common.DelimitedString.Join(';', new[] {
            Color(p.LineColor), Color(p.LineColor2), LineStyleCode.Format(p.LineStyle), LineStyleCode.Format(p.LineStyle2),
            p.LineWidth.ToString(CultureInfo.InvariantCulture), p.LineWidth2.ToString(CultureInfo.InvariantCulture),
            p.Angle.ToString(CultureInfo.InvariantCulture), p.Angle2.ToString(CultureInfo.InvariantCulture),
            p.Spacing.ToString(CultureInfo.InvariantCulture), p.Spacing2.ToString(CultureInfo.InvariantCulture),
            p.SpacingUnit ?? string.Empty, p.SpacingUnit2 ?? string.Empty, p.CrossHatching.ToString() });
    }

    private static string Color(System.Drawing.Color c)
    {
        return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", c.A, c.R, c.G, c.B);
    }

    private static bool TryColor(string s, out System.Drawing.Color color)
    {
        color = System.Drawing.Color.Empty;
        if (s == null || !int.TryParse(s.Replace("#", ""), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int argb)) return false;
        color = System.Drawing.Color.FromArgb(argb);
        return true;
    }

    private static bool TryNumber(string s, out double d)
    {
        return double.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out d);
    }
}
