using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;

namespace GalriVia
{
    // The names callers use for the image helpers of ImageUtils.cs.
    public static partial class ImageUtils
    {
        public static byte[] _f3c85_(Bitmap srcImage) { return GetPixelData(srcImage); }
    }
}
