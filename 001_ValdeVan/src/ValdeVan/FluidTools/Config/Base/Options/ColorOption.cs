/*
 * Stores a System.Drawing.Color setting under the option type name "color". Reset restores
 * DefaultValue, copies just return the value because Color is a struct, and the invariant text
 * form is an #AARRGGBB hex string.
 */
using System.Drawing;

namespace ValdeVan.FluidTools.Config.Base.Options
{
  public class ColorOption : GenericOption<Color>
  {
    public static readonly string TYPE_NAME = "color";

    public ColorOption(string ident, Color value)
      : base(ident, value, value)
    {
    }

    internal ColorOption(string ident)
      : this(ident, Color.Transparent)
    {
    }
    protected ColorOption(ColorOption copy)
      : base(copy)
    {
    }

    public override IOption CreateCopy()
    {
      return new ColorOption(this);
    }

    protected override Color CreateCopyOf(Color value)
    {
      return value;
    }

    public override bool IsDefaultValue()
    {
      // Comparing ARGB integers makes a named colour equal an ARGB-built colour with the same
      // components; Color's own equality also compares names.
      return Value.ToArgb() == DefaultValue.ToArgb();
    }

    public override void Reset()
    {
        Value = DefaultValue;
    }

    public override string OptionTypeName()
    {
      return TYPE_NAME;
    }

    protected override string ConvertToInvariantString(Color valueToConvert)
    {
      // Example: opaque red (A=255, R=255, G=0, B=0) becomes "#FFFF0000".
      return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", valueToConvert.A, valueToConvert.R, valueToConvert.G, valueToConvert.B);
    }
  }
}
