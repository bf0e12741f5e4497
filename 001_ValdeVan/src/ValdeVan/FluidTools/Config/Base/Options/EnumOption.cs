/*
 * Stores an enum value as a configuration option whose default is the value given at construction.
 */
using System;

namespace ValdeVan.FluidTools.Config.Base.Options
{
  public class EnumOption<TEnum> : GenericOption<TEnum> where TEnum : struct, IConvertible
  {
    public static readonly string TYPE_NAME = "enum";

    public EnumOption(string ident, TEnum value)
      : base(ident, value, value)
    {
    }
    protected EnumOption(EnumOption<TEnum> copy)
      : base(copy)
    {
    }

    public override IOption CreateCopy()
    {
      return new EnumOption<TEnum>(this);
    }

    /// <summary>
    /// Enums are value types, so returning the value already yields an independent copy. Reset and
    /// IsDefaultValue depend on the same value semantics.
    /// </summary>
    protected override TEnum CreateCopyOf(TEnum value)
    {
      return value;
    }

    public override bool IsDefaultValue()
    {
      return Value.Equals(DefaultValue);
    }

    public override void Reset()
    {
        Value = DefaultValue;
    }
  }
}
