/*
 * A Spacing that only passes "margin" to its base constructor.
 */
namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder
{
    public class Margin : Spacing
    {
        public Margin() : base("margin")
        {
        }
    }
}
