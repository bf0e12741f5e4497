/*
 * Keeps a System.Drawing.Rectangle as a configuration option, using the constructor's rectangle as
 * the default too. Because Rectangle is a value type, copying and resetting are plain assignment
 * and the default check is Equals. Visitors implementing IOptionVisitor<RectangleOption> receive a
 * typed callback.
 */
using System.Drawing;
using ValdeVan.FluidTools.Config.Base.IO;

namespace ValdeVan.FluidTools.Config.Base.Options
{
  public partial class RectangleOption : GenericOption<Rectangle>
  {
    public static readonly string TYPE_NAME = "rectangle";

    public RectangleOption(string ident, Rectangle value)
      : base(ident, value, value)
    {
    }

    public RectangleOption(string ident, int x, int y, int width, int height)
      : base(ident, new Rectangle(x, y, width, height), new Rectangle(x, y, width, height))
    {
    }

    /// <summary>
    /// Rectangle.Empty has position and size all zero.
    /// </summary>
    internal RectangleOption(string ident)
      : this(ident, Rectangle.Empty)
    {
    }

    protected RectangleOption(RectangleOption copy)
      : base(copy)
    {
    }

    public override IOption CreateCopy()
    {
      return new RectangleOption(this);
    }

    protected override Rectangle CreateCopyOf(Rectangle value)
    {
      return value;
    }

    public override void Accept(IOptionVisitor visitor)
    {
      if (visitor is IOptionVisitor<RectangleOption> asRectangle)
        asRectangle.Visit(this);
      else
        base.Accept(visitor);
    }

    public override bool IsDefaultValue()
    {
      // Rectangle.Equals compares X, Y, Width and Height, so a rectangle moved by one pixel is no
      // longer the default.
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
