using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;

namespace GalriVia
{
    // The names callers use for the image helpers of ImageUtils.cs.
    public static partial class ImageUtils
    {
        public static byte[] _f3c85_(Bitmap srcImage) { return GetPixelData(srcImage); }
        /// <summary>Gray copy (print preview without colour, the inactive close button of a tab).</summary>
        public static Bitmap _f3ca7_(Bitmap original) { return MakeGrayscale(original); }
        /// <summary>The V7 colour theme applied to an image (the project tree's images under FluidDrawV7).</summary>
        public static Bitmap _f3ca9_(Bitmap bmp) { return RecolorTheme(bmp); }
        /// <summary>A copy with one colour replaced by another (greys a disabled picture).</summary>
        public static Bitmap _f3cad_(Bitmap srcImage, Color col1, Color col2) { return ReplaceColor(srcImage, col1, col2); }
    }
}
