/*
 * Moves enhanced metafiles between GDI+ Metafile objects and the Win32 clipboard, using clipboard
 * format 14 both to write and to read the handle. Both directions retry opening the clipboard
 * briefly, because another process may hold it. Writing copies the metafile handle and hands the
 * copy to the clipboard; reading copies the clipboard's handle into a new Metafile.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace GalriVia.OS;

public class Win32InteropClipboard
{
    [DllImport("user32.dll", EntryPoint = "OpenClipboard")]
    private static extern bool OpenClipboard(IntPtr hWndNewOwner);
    
    [DllImport("user32.dll", EntryPoint = "EmptyClipboard")]
    private static extern bool EmptyClipboard();
    
    [DllImport("user32.dll", EntryPoint = "SetClipboardData")]
    private static extern IntPtr SetClipboardData(uint uFormat, IntPtr hMem);
    
    [DllImport("user32.dll", EntryPoint = "GetClipboardData")]
    private static extern IntPtr GetClipboardData(uint format);
    
    [DllImport("user32.dll", EntryPoint = "CloseClipboard")]
    private static extern bool CloseClipboard();

    [DllImport("gdi32.dll", EntryPoint = "TextOut")]
    public static extern bool TextOut(IntPtr hdc, int x, int y, string text, int length);
    
    [DllImport("gdi32.dll", EntryPoint = "CopyEnhMetaFile")]
    private static extern IntPtr CopyEnhMetaFile(IntPtr hemfSrc, IntPtr hNULL);
    
    [DllImport("gdi32.dll", EntryPoint = "DeleteEnhMetaFile")]
    private static extern bool DeleteEnhMetaFile(IntPtr hemf);

    [DllImport("gdiplus.dll", EntryPoint = "GdipCreateBitmapFromGdiDib", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    private static extern int GdipCreateBitmapFromGdiDib(IntPtr bminfo, IntPtr pixdat, ref IntPtr image);
    
    /// <summary>
    /// Returns true only when SetClipboardData hands back the same handle it was given. Opening is
    /// tried up to 11 times with 10 ms sleeps between tries; if it never opens, the function
    /// returns false.
    /// </summary>
    public static bool PushEnhMetafileToClipboard(IntPtr hWnd, Metafile mf)
    {
        var result = false;
        
        // GetHenhmetafile gives a handle that this method deletes below, after taking its own copy
        // with CopyEnhMetaFile.
        var henh_metafile = mf.GetHenhmetafile();
        if (!henh_metafile.Equals(new IntPtr(0)))
        {
            var henh = CopyEnhMetaFile(henh_metafile, new IntPtr(0)); 
            if (!henh.Equals(new IntPtr(0)))
            {
                var i=0;
                var opened = false;
                while (!(opened = OpenClipboard(hWnd)) && i++<10) System.Threading.Thread.Sleep(10);
  
                if (opened)
                {
                    // The copy, not the original, goes to the clipboard.
                    result = SetClipboardData(14, henh).Equals(henh);

                    CloseClipboard(); 
                }
            }

            // The original handle is deleted whether or not the clipboard accepted the copy.
            DeleteEnhMetaFile(henh_metafile);
        }
        
        return result;
    }
    
    /// <summary>
    /// Uses the same retry loop as the push, then reads format 14; the clipboard is closed in the
    /// finally block even if the Metafile constructor throws.
    /// </summary>
    public static Metafile GetEnhMetafileFromClipboard(IntPtr hWnd)
    {
        var i=0;
        while (!OpenClipboard(hWnd) && i++<10) System.Threading.Thread.Sleep(10);
        var henh = GetClipboardData(14);
        Metafile mf;
        try
        {
            // The clipboard owns henh, so the Metafile gets a copy; the second argument makes the
            // Metafile delete that copy when it is disposed.
            mf = new(CopyEnhMetaFile(henh, new IntPtr(0)), true);
        }
        finally
        {
            CloseClipboard();
        }
        return mf;
    }
}
