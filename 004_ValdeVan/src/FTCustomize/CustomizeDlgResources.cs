using System.Drawing;

namespace CustomizeDlg.Properties
{
    /// <summary>
    /// Images of the profile dialog. The image files are not part of the sources: each is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap passwordMask;

        /// <summary>
        /// The picture of the "show password" check boxes (blank placeholder, 16 x 16).
        /// </summary>
        internal static Bitmap password_mask
        {
            get { return passwordMask ?? (passwordMask = new Bitmap(16, 16)); }
        }
    }
}
