using System.Drawing;

namespace ValdeVan.FluidTools.Common.Controls.Properties
{
    /// <summary>
    /// Tool button images of the preview and text formatting controls. The image files are not part of the sources:
    /// each is a blank placeholder (16 x 16).
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap ZoomIn { get { return Blank(); } }
        internal static Bitmap ZoomOut { get { return Blank(); } }
        internal static Bitmap FitToWindow { get { return Blank(); } }
        internal static Bitmap Fill { get { return Blank(); } }
        internal static Bitmap Bold { get { return Blank(); } }
    }
}
