/*
 * Win32 constants and structs for customizing the common file dialog and for positioning and
 * styling windows. Enums are meant to be cast to numbers when passed to native calls or compared
 * with their results. Long bases keep values at or above 0x80000000 positive. Each struct with a
 * 64 suffix matches 64-bit notification layouts, so the caller must pick the variant that fits the
 * process bitness.
 */
using System;

namespace GalriVia.OS
{
    public enum FileDialogNotification : long
    {
        /// <summary>
        /// These codes are unsigned 32-bit values widened to long, so they equal NMHDR.code cast to
        /// long. The codes count down from CDN_FIRST, which shares its value with CDN_INITDONE.
        /// </summary>
        CDN_FIRST = 0xFFFFFDA7L,
        CDN_INITDONE = 0xFFFFFDA7L,
        CDN_SELCHANGE = 0xFFFFFDA6L,
        CDN_FOLDERCHANGE = 0xFFFFFDA5L,
        CDN_SHAREVIOLATION = 0xFFFFFDA4L,
        CDN_HELP = 0xFFFFFDA3L,
        CDN_FILEOK = 0xFFFFFDA2L,
        CDN_TYPECHANGE = 0xFFFFFDA1L
    }

    public enum FileDialogMessage
    {
        CDM_FIRST = 1124,
        CDM_GETSPEC = 1124,
        CDM_GETFILEPATH = 1125,
        CDM_GETFOLDERPATH = 1126,
        CDM_GETFOLDERIDLIST = 1127,
        CDM_SETCONTROLTEXT = 1128,
        CDM_HIDECONTROL = 1129,
        CDM_SETDEFEXT = 1130
    }

    public enum FileDialogExViewMode
    {
        Default = 28712,
        /// <summary>
        /// The later members are numbered implicitly: Icon is 28713, List 28715 and Details 28716,
        /// which equal the matching DefaultViewCommand values.
        /// </summary>
        Icon,
        SmallIcon,
        List,
        Details,
        Thumbnails,
        Title,
        Thumbstrip
    }

    public enum DefaultViewCommand
    {
        Icons = 28713,
        List = 28715,
        Details,
        Thumbnails,
        Tiles
    }

    public enum HwndInsertAfter
    {
        HWND_TOP,
        HWND_BOTTOM,
        HWND_TOPMOST = -1,
        HWND_NOTOPMOST = -2
    }

    public enum ComboBoxStyles : long
    {
        CBS_SIMPLE = 1L,
        /// <summary>
        /// CBS_DROPDOWN takes 2 by implicit numbering. CBS_DROPDOWNLIST is 3, which is SIMPLE |
        /// DROPDOWN, so the three kinds are values, not separate bits.
        /// </summary>
        CBS_DROPDOWN,
        CBS_DROPDOWNLIST = 3L,
        CBS_OWNERDRAWFIXED = 16L,
        CBS_OWNERDRAWVARIABLE = 32L,
        CBS_AUTOHSCROLL = 64L,
        CBS_OEMCONVERT = 128L,
        CBS_SORT = 256L,
        CBS_HASSTRINGS = 512L,
        CBS_NOINTEGRALHEIGHT = 1024L,
        CBS_DISABLENOSCROLL = 2048L,
        CBS_UPPERCASE = 8192L,
        CBS_LOWERCASE = 16384L
    }

    public enum WindowStyles : long
    {
        WS_OVERLAPPED = 0x0,
        /// <summary>
        /// WS_POPUP, 0x80000000, exceeds the int range; it still fits the uint dwStyle.
        /// </summary>
        WS_POPUP = 2147483648L,
        WS_CHILD = 1073741824L,
        WS_MINIMIZE = 536870912L,
        WS_VISIBLE = 268435456L,
        WS_DISABLED = 134217728L,
        WS_CLIPSIBLINGS = 67108864L,
        WS_CLIPCHILDREN = 33554432L,
        WS_MAXIMIZE = 16777216L,
        WS_CAPTION = 12582912L,
        WS_BORDER = 8388608L,
        WS_DLGFRAME = 4194304L,
        WS_VSCROLL = 2097152L,
        WS_HSCROLL = 1048576L,
        WS_SYSMENU = 524288L,
        WS_THICKFRAME = 262144L,
        WS_GROUP = 131072L,
        WS_TABSTOP = 65536L,
        /// <summary>
        /// WS_MINIMIZEBOX equals WS_GROUP and WS_MAXIMIZEBOX equals WS_TABSTOP. WS_ICONIC,
        /// WS_SIZEBOX and WS_TILED also repeat other members, so a value cannot be mapped back to
        /// one name.
        /// </summary>
        WS_MINIMIZEBOX = 131072L,
        WS_MAXIMIZEBOX = 65536L,
        WS_TILED = 0x0,
        WS_ICONIC = 536870912L,
        WS_SIZEBOX = 262144L,
        /// <summary>
        /// WS_POPUPWINDOW is POPUP | BORDER | SYSMENU, 2147483648 + 8388608 + 524288.
        /// WS_OVERLAPPEDWINDOW combines CAPTION, SYSMENU, THICKFRAME and both box styles.
        /// </summary>
        WS_POPUPWINDOW = 2156396544L,
        WS_OVERLAPPEDWINDOW = 13565952L,
        WS_TILEDWINDOW = 13565952L,
        WS_CHILDWINDOW = 1073741824L
    }

    public enum ChildWindowFromPointFlags
    {
        CWP_ALL = 0,
        CWP_SKIPINVISIBLE = 1,
        CWP_SKIPDISABLED = 2,
        CWP_SKIPTRANSPARENT = 4
    }

    public struct WINDOWINFO
    {
        public uint cbSize;

        public RECT rcWindow;

        public RECT rcClient;

        public uint dwStyle;

        public uint dwExStyle;

        public uint dwWindowStatus;

        public uint cxWindowBorders;

        public uint cyWindowBorders;

        public ushort atomWindowType;

        public ushort wCreatorVersion;
    }

    public struct NCCALCSIZE_PARAMS
    {
        public RECT rgrc0;

        public RECT rgrc1;

        public RECT rgrc2;

        public IntPtr lppos;
    }

    public struct NMHDR
    {
        public IntPtr hwndFrom;

        public uint idFrom;

        public uint code;
    }

    public struct NMHDR64
    {
        public IntPtr hwndFrom;

        /// <summary>
        /// A ulong idFrom matches the 8-byte UINT_PTR of 64-bit processes and shifts the offset of
        /// code.
        /// </summary>
        public ulong idFrom;

        public uint code;
    }

    public struct OFNOTIFY
    {
        public NMHDR hdr;

        public IntPtr lpOFN;

        public IntPtr pszFile;
    }

    public struct OFNOTIFY64
    {
        public NMHDR64 hdr;

        public IntPtr lpOFN;

        public IntPtr pszFile;
    }

    /// <summary>
    /// The SWP_* flags of the Win32 SetWindowPos and DeferWindowPos calls.
    /// </summary>
    [Flags]
    public enum WindowPosFlags : uint
    {
        /// <summary>
        /// Members combine with |, e.g. SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER is 0x0007.
        /// </summary>
        SWP_NOSIZE = 0x0001,
        SWP_NOMOVE = 0x0002,
        SWP_NOZORDER = 0x0004,
        SWP_NOREDRAW = 0x0008,
        SWP_NOACTIVATE = 0x0010,
        SWP_FRAMECHANGED = 0x0020,
        SWP_SHOWWINDOW = 0x0040,
        SWP_HIDEWINDOW = 0x0080,
        SWP_NOCOPYBITS = 0x0100,
        SWP_NOOWNERZORDER = 0x0200,
        SWP_NOSENDCHANGING = 0x0400
    }
}
