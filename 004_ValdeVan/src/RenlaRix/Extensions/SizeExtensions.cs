/*
 * Tests whether width and height both equal int.MaxValue, or both equal int.MinValue.
 */
using System.Drawing;

namespace RenlaRix.Extensions
{
    public static class SizeExtensions
    {
        public static bool IsMaxSize(this Size s)
        {
            return s.Width == s.Height && (s.Width == int.MaxValue || s.Width == int.MinValue);
        }
    }
}
