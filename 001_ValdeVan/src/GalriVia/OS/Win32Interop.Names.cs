using System;
using System.Drawing;

namespace GalriVia.OS;

// The helpers of Win32Interop under the names the main window and its dialogs call them by.
public static partial class Win32Interop
{

    /// <summary>
    /// The low word of a message parameter as a signed 16-bit value (GET_X_LPARAM): the key flags
    /// of a wheel message, or the x coordinate of a pointer message, which may be negative on a
    /// screen left of the primary one.
    /// </summary>
    public static short _f4608_(IntPtr value) { return unchecked((short)LOWORD(value)); }

    /// <summary>The current shell icon for a system icon (ConvertSysIcon).</summary>
    public static Icon _f460f_(Icon sys_icon) { return ConvertSysIcon(sys_icon); }
}
