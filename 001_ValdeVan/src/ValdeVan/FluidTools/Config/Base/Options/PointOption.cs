/*
 * Holds a System.Drawing.Point. As a value type it is copied by assignment, so CreateCopyOf
 * returns its argument. Text parsing comes from the base TypeConverter path, while default checks
 * compare the points directly.
 */
using System;
using System.Drawing;
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Config.Base.IO;

namespace ValdeVan.FluidTools.Config.Base.Options
{
    public class PointOption : GenericOption<Point>
    {      
        static public readonly string Xml_option_type = "point";

        public PointOption(string ident, Point value) : base( ident, value, value)
        {                        
        }
      
        public PointOption(string ident, int x, int y)
            : base(ident, new Point(x, y), new Point(x, y))
        {
        }
        /// <summary>
        /// Point.Empty is (0, 0).
        /// </summary>
        internal PointOption(string ident)
            : this(ident, Point.Empty)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="copy"></param>
        protected PointOption(PointOption copy)
            : base(copy)
        {                    
            
        }

        public override IOption CreateCopy()
        {
            return new PointOption(this);
        }

        protected override Point CreateCopyOf(Point value)
        {
            return value;
        }
        public override void Accept(IOptionVisitor visitor)
        {
            if (visitor is IOptionVisitor<PointOption>)
            {
                ((IOptionVisitor<PointOption>)visitor).Visit(this);
            }
            else
            {
                base.Accept(visitor);
            }
        }
        public override bool IsValueDefault()
        {
            // Point equality compares X and Y rather than the invariant texts.
            return this.Value.Equals(this.DefaultValue);
        }

        public override void Reset()
        {
            // Bypasses SetNewValue, so no conversion or ValueRange check is made.
            Value = DefaultValue;
        }
        public override string GetOptionType()
        {
            return Xml_option_type;
        }

    }
}
