namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder
{
    /// <summary>
    /// Spacing element written under the name "padding".
    /// </summary>
    public class Padding : Spacing
    {
        public Padding() : base("padding")
        {
        }
    }
}
