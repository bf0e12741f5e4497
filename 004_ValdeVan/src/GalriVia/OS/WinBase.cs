using System.Drawing;
using SystemInformation = System.Windows.Forms.SystemInformation;

namespace GalriVia.OS
{
    /// <summary>
    /// Icons of the operating system for the program's message dialogs.
    /// </summary>
    public static class WinBase
    {
        /// <summary>
        /// The standard icon (SystemIcons.Warning, ...) in the size the system draws it at.
        /// </summary>
        public static Icon LoadIconFromNativeStdIcon(Icon stdIcon)
        {
            return new Icon(stdIcon, SystemInformation.IconSize);
        }
    }
}
