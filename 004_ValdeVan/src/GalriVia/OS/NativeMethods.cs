using System.Runtime.InteropServices;

namespace GalriVia.OS
{
    /// <summary>
    /// Windows API functions the licence check calls.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// The short (8.3) form of a path, written into shortPath; returns its length.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern int GetShortPathName(string longPath, [Out] char[] shortPath, int bufferLength);
    }
}
