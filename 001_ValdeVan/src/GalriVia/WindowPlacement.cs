using System.Drawing;

namespace GalriVia
{
    /// <summary>
    /// Window placement helpers under the names the dialogs call them by.
    /// </summary>
    public static class WindowPlacement
    {
        /// <summary>
        /// A saved window position moved back onto a visible screen: kept when it lies on a
        /// screen, otherwise the working area of the first screen (SystemHelper.ForceToMainScreen).
        /// </summary>
        public static Point ForceToMainScreen(Point p)
        {
            return SystemHelper.ForceToMainScreen(p);
        }
    }

    /// <summary>
    /// File helpers under the names the save commands call them by.
    /// </summary>
    public static class _c237_
    {
        /// <summary>
        /// Keeps a backup copy (".bak", hidden) of a file before it is overwritten; true when done
        /// or when there is no file yet (FileHelper.CreateBackup).
        /// </summary>
        public static bool CreateBackup(string file_name)
        {
            return FileHelper.CreateBackup(file_name);
        }

        /// <summary>
        /// Splits a reference "file|entry" (a page inside a project file) into the file and the entry;
        /// true when both are there and the file exists (FileHelper.SplitFileReference).
        /// </summary>
        public static bool SplitFileReference(string file_name, out string filePath, out string entryName)
        {
            return FileHelper.SplitFileReference(file_name, out filePath, out entryName);
        }
    }

    /// <summary>
    /// Registry access of the database readers: keys below HKEY_CURRENT_USER.
    /// </summary>
    public static class RegistryAccess
    {
        /// <summary>The key of the current user at the path, for reading; null when it is missing or cannot be opened.</summary>
        public static Microsoft.Win32.RegistryKey OpenSubKey(string path)
        {
            try
            {
                return Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path);
            }
            catch
            {
                return null;
            }
        }
    }
}
