namespace ValdeVan.FluidTools.Config.Base.OptionsPage
{
    /// <summary>
    /// Base of the handlers that give option cells their program-specific behaviour.
    /// </summary>
    public class OptionEventHandlerBase
    {
    }
}
