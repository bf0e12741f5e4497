using ValdeVan.FluidTools.Config.Base.IO;
using System.Drawing;

namespace ValdeVan.FluidTools.Config.Base.Options
{
    /// <summary>
    /// Option for a System.Drawing.Rectangle; as a value type it needs no deep copy.
    /// The constructors, copies, visit and reset are in RectangleOption.cs.
    /// </summary>
    public partial class RectangleOption : GenericOption<Rectangle>
    {
        static public readonly string Xml_option_type = "rectangle";

        /// <summary>
        /// Struct comparison of position and size rather than text comparison.
        /// </summary>
        public override bool IsValueDefault()
        {
            return this.Value.Equals(this.DefaultValue);
        }

        public override string GetOptionType()
        {
            return Xml_option_type;
        }
    }
}
