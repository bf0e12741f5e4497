/*
 * Tests whether both coordinates equal int.MaxValue, or both equal int.MinValue.
 */
using System.Drawing;

namespace RenlaRix.Extensions
{
    public static class PointExtensions
    {
        public static bool IsMaxPoint(this Point p)
        {
            return p.X == p.Y && (p.X == int.MaxValue || p.X == int.MinValue);
        }
    }
}
