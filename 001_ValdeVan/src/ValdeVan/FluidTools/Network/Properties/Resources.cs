using System.Drawing;

namespace ValdeVan.FluidTools.Network.Properties
{
    /// <summary>
    /// Images of the network dialogs. The busy spinner is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap _zalleviaSpinner;

        internal static Bitmap zallevia_spinner
        {
            get { return _zalleviaSpinner ?? (_zalleviaSpinner = new Bitmap(32, 32)); }
        }
    }
}
