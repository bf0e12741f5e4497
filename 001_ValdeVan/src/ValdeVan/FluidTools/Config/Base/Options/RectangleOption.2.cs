using ValdeVan.FluidTools.Config.Base.IO;
using System.Drawing;

namespace ValdeVan.FluidTools.Config.Base.Options
{
    /// <summary>
    /// Option for a System.Drawing.Rectangle; as a value type it needs no deep copy.
    /// </summary>
    public class RectangleOption : GenericOption<Rectangle>
    {
        static public readonly string Xml_option_type = "rectangle";
        public RectangleOption(string ident, Rectangle value) : base( ident,value, value)
        {

        }
        public RectangleOption(string ident, int x, int y, int width, int height) : base( ident, new Rectangle(x, y, width, height), new Rectangle(x, y, width, height))
        {
        }
        internal RectangleOption(string ident) : this(ident, Rectangle.Empty)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="copy"></param>
        protected RectangleOption(RectangleOption copy) : base(copy)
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
            if (visitor is IRectangleXMLOptionVisitor)
            {
                ((IRectangleXMLOptionVisitor)visitor).Visit(this);
            }
            else
            {
                base.Accept(visitor);
            }
        }
        /// <summary>
        /// Struct comparison of position and size rather than text comparison.
        /// </summary>
        public override bool IsValueDefault()
        {
            return this.Value.Equals(this.DefaultValue);
        }

        public override void Reset()
        {
            Value = DefaultValue;
        }
        public override string GetOptionType()
        {
            return Xml_option_type;
        }
    }
}
