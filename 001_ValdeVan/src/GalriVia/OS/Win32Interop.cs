/*
 * Collects the Win32 P/Invoke declarations used by the GUI: window lookup, enumeration, geometry,
 * messaging, capture and focus from user32, memory copy and short paths from kernel32, and stock
 * icons from shell32. Small helpers split packed message parameters into 16-bit words.
 * ConvertSysIcon swaps System.Drawing system icons for the matching shell stock icons, falling
 * back to the given icon when there is no match or the shell call fails.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using GalriVia.GUI;
using WindowFromPointFlags = GalriVia.OS.ChildWindowFromPointFlags;

namespace GalriVia.OS;

public static partial class Win32Interop
{
    // https://learn.microsoft.com/en-us/dotnet/standard/native-interop/best-practices

    public const int SW_RESTORE = 9;
    /// <summary>
    /// ShowWindow command for minimizing; SW_RESTORE above is the matching restore command for
    /// IsIconic windows.
    /// </summary>
    public const int SW_MINIMIZE = 6;
    /// <summary>
    /// Window message ids in decimal, used with PostMessage and SendMessage.
    /// </summary>
    public const int WM_MOUSEHWHEEL = 526;
    public const int WM_LBUTTONDOWN = 513;
    public const int WM_LBUTTONDBLCLK = 515;

    /// <summary>
    /// Callback for EnumWindows and EnumChildWindows; it receives each window handle plus the
    /// caller's lParam, and returning false stops the enumeration.
    /// </summary>
    public delegate bool EnumWindowsCallBack(IntPtr hWnd, int lParam);

    // From user32.dll
    [DllImport("user32.dll", EntryPoint = "GetParent", CharSet = CharSet.Auto)]
    public static extern IntPtr GetParent(IntPtr hWnd);
        
    [DllImport("user32.dll", EntryPoint = "GetDlgCtrlID")]
    public static extern int GetDlgCtrlID (IntPtr hWndCtl);

    /// <summary>
    /// Only a single POINT is passed by ref, so cPoints must be 1.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "MapWindowPoints", ExactSpelling = true, CharSet = CharSet.Auto)]
    public static extern int MapWindowPoints( IntPtr hWnd, IntPtr hWndTo, ref POINT pt, int cPoints );

    [DllImport("user32.dll", EntryPoint = "GetWindowInfo", SetLastError = true)]
    public static extern bool GetWindowInfo(IntPtr hWnd, out WINDOWINFO pwi);

    /// <summary>
    /// length is the StringBuilder's capacity in characters. The native return value is dropped, so
    /// the text read has to be taken from the builder.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetWindowText")]
    public static extern void GetWindowText(IntPtr hWnd, StringBuilder param, int length);

    [DllImport("user32.dll", EntryPoint = "GetClassName")]
    public static extern void GetClassName(IntPtr hWnd, StringBuilder param, int length);

    /// <summary>
    /// lParam is passed unchanged to every callback invocation.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "EnumChildWindows")]
    public static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsCallBack lpEnumFunc, int lParam);

    [DllImport("user32.dll", EntryPoint = "EnumWindows")]
    public static extern bool EnumWindows(EnumWindowsCallBack lpEnumFunc, int lParam);

    [DllImport("user32.dll", EntryPoint = "ReleaseCapture", CharSet = CharSet.Auto)]
    public static extern bool ReleaseCapture();
        
    [DllImport("user32.dll", EntryPoint = "SetCapture", CharSet = CharSet.Auto)]
    public static extern IntPtr SetCapture( IntPtr hWnd );
        
    [DllImport("user32.dll", EntryPoint = "ChildWindowFromPointEx", CharSet = CharSet.Auto)]
    public static extern IntPtr ChildWindowFromPointEx(IntPtr hParent, POINT pt, WindowFromPointFlags flags);

    /// <summary>
    /// Binds the ANSI entry point explicitly, so class and window names are marshalled as ANSI
    /// strings.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "FindWindowExA", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
    public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

    /// <summary>
    /// No CharSet is given, so strings use the DllImport default of ANSI.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError=true)]
    public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
    
    [DllImport("user32.dll", EntryPoint = "WindowFromPoint")]
    public static extern IntPtr WindowFromPoint(POINT point);

    [DllImport("user32.dll", EntryPoint = "SetParent")]
    public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

    /// <summary>
    /// The overloads differ only in how wParam and lParam are typed; the int forms pass them as
    /// 32-bit values.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto)]
    public static extern int PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
    [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto)]
    public static extern int PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);
    [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
    public static extern int SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
    [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
    public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
    /// <summary>
    /// The StringBuilder and char[] forms let messages that fill a text buffer write into managed
    /// memory; the buffer must be at least the size given in wParam.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
    public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, StringBuilder param);
    [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
    public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, char[] buffer);

    /// <summary>
    /// BeginDeferWindowPos, DeferWindowPos and EndDeferWindowPos form one batch: each
    /// DeferWindowPos returns the handle to pass to the next call, and EndDeferWindowPos applies
    /// all moves at once.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "BeginDeferWindowPos", CharSet = CharSet.Auto)]
    public static extern IntPtr BeginDeferWindowPos(int nNumWindows);
    [DllImport("user32.dll", EntryPoint = "DeferWindowPos", CharSet = CharSet.Auto)]
    public static extern IntPtr DeferWindowPos(IntPtr hWinPosInfo, IntPtr hWnd, IntPtr hWndInsertAfter,
        int x,int y, int Width, int Height, WindowPosFlags flags);

    [DllImport("user32.dll", EntryPoint = "EndDeferWindowPos", CharSet = CharSet.Auto)]
    public static extern bool EndDeferWindowPos(IntPtr hWinPosInfo);

    [DllImport("user32.dll", EntryPoint = "SetWindowPos", CharSet = CharSet.Auto)]
    public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter,
        int x,int y, int Width, int Height, WindowPosFlags flags);

    /// <summary>
    /// RECT here holds uint fields, so negative screen coordinates come back as large unsigned
    /// numbers.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
    public static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);

    [DllImport("user32.dll", EntryPoint = "GetClientRect")]
    public static extern bool GetClientRect(IntPtr hWnd, ref RECT rect);

    [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
    public static extern bool SetForegroundWindow(IntPtr hWnd);

    [DllImport("user32.dll", EntryPoint = "ShowWindow")]
    public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

    [DllImport("user32.dll", EntryPoint = "IsIconic")]
    public static extern bool IsIconic(IntPtr hWnd);

    [DllImport("user32.dll", EntryPoint = "GetFocus")]
    public static extern IntPtr GetFocus();

    // From kernel32.dll
    [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
    public static extern void CopyMemory( IntPtr Destination, IntPtr Source, uint Length );

    /// <summary>
    /// cchBuffer is the char array length; the return is the number of characters written, or the
    /// size needed when the buffer is too small, and 0 on failure.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GetShortPathName", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern uint GetShortPathName
    (
        [MarshalAs(UnmanagedType.LPTStr)]
        string lpszLongPath,
        [MarshalAs(UnmanagedType.LPTStr)]
        [Out] char[] lpszShortPath,
        int cchBuffer
    );

    /// <summary>
    /// Returns an HRESULT, which callers pass to Marshal.ThrowExceptionForHR.
    /// </summary>
    [DllImport("Shell32.dll", EntryPoint = "SHGetStockIconInfo")]
    public static extern int SHGetStockIconInfo(SHSTOCKICONID siid, SHGSI_FLAGS uFlags, ref SHSTOCKICONINFO psii);

    /// <summary>
    /// Unicode layout with a fixed 260-character path; cbSize must be set to Marshal.SizeOf of this
    /// struct before the call.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SHSTOCKICONINFO
    {
        public uint cbSize;
        public IntPtr hIcon;
        public int iSysImageIndex;
        public int iIcon;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szPath;
    }

    /// <summary>
    /// Only the stock icon ids mapped by ConvertSysIcon; other ids can still be passed through the
    /// uint overload by casting.
    /// </summary>
    public enum SHSTOCKICONID : uint
    {
        NONE = 0,
        QUESTION = 23,
        SHIELD = 77,
        WARNING = 78,
        INFO = 79,
        ERROR = 80,
    }

    /// <summary>
    /// SHGSI_ICONLOCATION and SHGSI_LARGEICON are zero, so combining them with other flags changes
    /// nothing and they act as defaults.
    /// </summary>
    [Flags]
    public enum SHGSI_FLAGS : uint
    {
        /// <summary> Get icon location </summary>
        SHGSI_ICONLOCATION = 0,
        /// <summary> Retrieve the handle of the icon. Get icon from system image list. Use destroyicon to destory </summary>
        SHGSI_ICON = 0x000000100,
        /// <summary> Get index in system image list </summary>
        SHGSI_SYSICONINDEX = 0x000004000,

        SHGSI_LINKOVERLAY = 0x000008000,
        SHGSI_SELECTED = 0x000010000,

        /// <summary> Get large icon </summary>
        SHGSI_LARGEICON = 0x000000000,
        /// <summary> Get small icon </summary>
        SHGSI_SMALLICON = 0x000000001,
        /// <summary> Get shell size icon </summary>
        SHGSI_SHELLICONSIZE = 0x000000004,
    }

    /// <summary>
    /// Takes bits 16 to 31 of the low 32 bits. For example, 0x00020001 gives 2 and LOWORD gives 1;
    /// on a 64-bit process the upper 32 bits are masked off first.
    /// </summary>
    public static int HIWORD( IntPtr value )
    {
        long l;
        if(Environment.Is64BitProcess) // WITHOUT THIS, WE GET EXCEPTIONS WHEN TRYING TO CONVERT 64 BIT HANDLES TO 32 BIT INT TYPES
            l = value.ToInt64() & uint.MaxValue;
        else
            l = value.ToInt32();
        // The mask keeps the result within 0 to 65535, even when the 32-bit value is negative.
        return (int)((l >> 16) & 0xffff);
    }

    public static int LOWORD( IntPtr value )
    {
        long l;
        if(Environment.Is64BitProcess) // WITHOUT THIS, WE GET EXCEPTIONS WHEN TRYING TO CONVERT 64 BIT HANDLES TO 32 BIT INT TYPES
            l = value.ToInt64() & uint.MaxValue;
        else
            l = value.ToInt32();
        return (int)(l & 0xffff);
    }
        
    /// <summary>
    /// Matches by reference against the SystemIcons properties, so only those instances map. Each
    /// pair of aliases (Exclamation and Warning, Information and Asterisk, Error and Hand) gives
    /// the same stock id. An unmatched icon or a failed shell call returns the input icon.
    /// </summary>
    public static Icon ConvertSysIcon(Icon sys_icon)
    {
        try
        {
            SHSTOCKICONID id = SHSTOCKICONID.NONE;
            if (ReferenceEquals(sys_icon, SystemIcons.Exclamation)) 
                id = SHSTOCKICONID.WARNING;
            if (ReferenceEquals(sys_icon, SystemIcons.Warning)) 
                id = SHSTOCKICONID.WARNING;
            if (ReferenceEquals(sys_icon, SystemIcons.Information)) 
                id = SHSTOCKICONID.INFO;
            if (ReferenceEquals(sys_icon, SystemIcons.Asterisk)) 
                id = SHSTOCKICONID.INFO;
            if (ReferenceEquals(sys_icon, SystemIcons.Error)) 
                id = SHSTOCKICONID.ERROR;
            if (ReferenceEquals(sys_icon, SystemIcons.Hand)) 
                id = SHSTOCKICONID.ERROR;
            if (ReferenceEquals(sys_icon, SystemIcons.Question)) 
                id = SHSTOCKICONID.QUESTION;
            if (ReferenceEquals(sys_icon, SystemIcons.Shield)) 
                id = SHSTOCKICONID.SHIELD;
                
            if (id != SHSTOCKICONID.NONE)
            {
                // cbSize tells the shell which struct version is being filled; without it the call
                // fails.
                SHSTOCKICONINFO shinfo = new()
                {
                    cbSize = (uint)Marshal.SizeOf(typeof(SHSTOCKICONINFO))
                };
                // SHGetStockIconInfo needs marshalled SHSTOCKICONINFO, Alloc/FreeHGlobal get messy, we use SHSTOCKICONINFO instead
                Marshal.ThrowExceptionForHR(
                    SHGetStockIconInfo(id, SHGSI_FLAGS.SHGSI_ICON, ref shinfo));
                return Icon.FromHandle(shinfo.hIcon);
            }
        }
        catch { }

        return sys_icon;
    }

    /// <summary>
    /// Passes any numeric id straight to the shell, so ids outside SHSTOCKICONID work too. On any
    /// failure it returns SystemIcons.Shield.
    /// </summary>
    public static Icon ConvertSysIcon(uint n)
    {
        try
        {
            var id = n;
            var shinfo = new SHSTOCKICONINFO
            {
                cbSize = (uint)Marshal.SizeOf(typeof(SHSTOCKICONINFO))
            };
            // SHGetStockIconInfo needs marshalled SHSTOCKICONINFO, Alloc/FreeHGlobal get messy, we use SHSTOCKICONINFO instead
            Marshal.ThrowExceptionForHR(
                SHGetStockIconInfo((SHSTOCKICONID)id, SHGSI_FLAGS.SHGSI_ICON, ref shinfo));
            return Icon.FromHandle(shinfo.hIcon);
        }
        catch { }
        return SystemIcons.Shield;
    }
}
