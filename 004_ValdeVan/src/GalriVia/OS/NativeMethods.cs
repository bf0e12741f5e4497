using System.Runtime.InteropServices;

namespace GalriVia.OS
{
    /// <summary>
    /// Windows API functions the licence check and the main window call.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// The short (8.3) form of a path, written into shortPath; returns its length.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern int GetShortPathName(string longPath, [Out] char[] shortPath, int bufferLength);

        /// <summary>The enhanced metafile copy of a drawing put on the clipboard (the main window's copy), as 001 does it.</summary>
        internal static bool PushEnhMetafileToClipboard(System.IntPtr hWnd, System.Drawing.Imaging.Metafile mf)
        {
            return Win32InteropClipboard.PushEnhMetafileToClipboard(hWnd, mf);
        }
    }
}
