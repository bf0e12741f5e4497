/*
 * Keeps a System.Drawing.Size as a configuration option, with the constructor's size also serving
 * as the default. Size is a value type, so copying and Reset are plain assignment and the default
 * check compares width and height through Equals. IOptionVisitor<SizeOption> visitors receive a
 * typed callback.
 */
using System.Drawing;
using ValdeVan.FluidTools.Config.Base.IO;

namespace ValdeVan.FluidTools.Config.Base.Options
{
  public class SizeOption : GenericOption<Size>
  {
    public static readonly string TYPE_NAME = "size";
    /// <summary>
    /// This holds the same text as TYPE_NAME under a second name.
    /// </summary>
    public static readonly string Xml_option_type = TYPE_NAME;

    public SizeOption(string ident, Size value)
      : base(ident, value, value)
    {
    }

    public SizeOption(string ident, int width, int height)
      : base(ident, new Size(width, height), new Size(width, height))
    {
    }

    /// <summary>
    /// Size.Empty has a width and height of 0.
    /// </summary>
    internal SizeOption(string ident)
      : this(ident, Size.Empty)
    {
    }

    protected SizeOption(SizeOption copy)
      : base(copy)
    {
    }

    public override IOption CreateCopy()
    {
      return new SizeOption(this);
    }

    protected override Size CreateCopyOf(Size value)
    {
      return value;
    }

    public override void Accept(IOptionVisitor visitor)
    {
      if (visitor is IOptionVisitor<SizeOption> asSize)
        asSize.Visit(this);
      else
        base.Accept(visitor);
    }

    public override bool IsDefaultValue()
    {
      return Value.Equals(DefaultValue);
    }

    public override void Reset()
    {
        Value = DefaultValue;
    }

    public override string OptionTypeName()
    {
      return TYPE_NAME;
    }
  }
}
