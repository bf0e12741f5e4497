/*
 * Gathers small static helpers for a Windows Forms program that query the host and the Windows
 * registry. They place a window point on a visible screen, detect right-to-left characters by
 * walking code points against fixed Unicode ranges, count usable processors and cap reported
 * memory. SystemInfo reads an optional setting through RegistryHelper.OpenSubKey, which falls back
 * from the current user's hive to HKEY_USERS\.DEFAULT for some paths. Most helpers swallow
 * exceptions and return a fixed fallback instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using GalriVia.OS;
using Microsoft.Win32;

namespace GalriVia
{
    /// <summary>
    /// Each method body is empty, so a call evaluates its argument and returns without doing
    /// anything.
    /// </summary>
    public static class DebugHelper
    {
        public static void Assert(bool cond)
        {

        }

        public static void Verify(bool cond)
        {

        }

        public static void Error(string msg)
        {
        }

        public static void Trace(string msg)
        {
        }
    }

    public static class SystemHelper
    {
        public static Point ForceToMainScreen(Point p) // force to main screen
        {
            try
            {
                // A 200 by 32 box at p stands in for a window, so a point just off a screen edge
                // still counts if part of the box overlaps.
                Rectangle rect = new Rectangle(p, new Size(200, 32));
                foreach (Screen s in Screen.AllScreens)
                {
                    if (s.Bounds.IntersectsWith(rect))
                    {
                        // Allows the point to sit up to 10 scaled pixels above the screen top;
                        // with dpi_scale 1 and top 0, Y of -5 is kept but Y of -20 is rejected.
                        if (p.Y >= s.Bounds.Top - 10 * SharedResources.dpi_scale)
                        {
                            return p;
                        }
                    }
                }
                // Falls back to the working-area corner of the first entry in Screen.AllScreens
                // when no screen accepts the point.
                return Screen.AllScreens[0].WorkingArea.Location;
            }
            catch
            {

            }
            // Reached only when enumerating screens throws.
            return new Point(10, 10);
        }

        public static string GetCurrentUserId()
        {
            // Passes the current Windows account's security identifier string through
            // HashHelper.ToMd5Hex, so the result is stable per account.
            return HashHelper.ToMd5Hex(WindowsIdentity.GetCurrent().User.ToString());
        }

        /// <summary>
        /// Returns true only if a process with this name runs in the caller's own session, so
        /// copies in other users' sessions are ignored; any exception gives false.
        /// </summary>
        public static bool IsProcessRunningInSession(string process_name)
        {
            try
            {
                Process[] p = Process.GetProcessesByName(process_name);
                if (p.Length > 0)
                {
                    int session_id = Process.GetCurrentProcess().SessionId;
                    foreach(Process pp in p)
                    {
                        if (pp.SessionId == session_id)
                            return true;
                    }
                }
            }
            catch { }
            return false;
        }
    }

    public static class TextDirection
    {
        /// <summary>
        /// Scans by code point and returns true at the first one IsCharRightToLeft accepts.
        /// </summary>
        public static bool IsAnyCharacterRightToLeft(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }
            try
            {
                int i = 0;
                while (i < s.Length)
                {
                    // ConvertToUtf32 throws on a lone surrogate, which the catch turns into false,
                    // ending the scan.
                    if (IsCharRightToLeft(char.ConvertToUtf32(s, i)))
                        return true;
                    // Steps two chars over a surrogate pair so characters above U+FFFF are tested
                    // whole and their halves are never tested alone.
                    i += (char.IsSurrogatePair(s, i) ? 2 : 1);
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        // https://blogs.msdn.microsoft.com/text/2009/10/22/understanding-the-unicode-character-ranges/
        // https://unicode.org/Public/UCD/latest/ucd/PropList.txt   <- Bidi_Control
        // https://unicode.org/Public/UCD/latest/ucd/DerivedBidiClass.txt   R and AL
        // https://docs.microsoft.com/en-us/dotnet/api/system.globalization.bidicategory?view=netframework-4.8
        // https://www.unicode.org/Public/UCD/latest/ucd/UnicodeData.txt
        private static bool IsCharRightToLeft(int u)
        {
            bool rightToLeft = false;
            // The outer range bounds the lowest and highest listed code point, so anything outside
            // is rejected with one comparison.
            if (u >= 1470 /* 05be */ && u <= 68479 /* 10b7f */)
            {
                // 2142 is 0x85e, the last code point of the first group of ranges.
                if (u <= 2142)
                {
                    if (u == 0x5be || u == 0x5c0 || u == 0x5c3 || u == 0x5c6 || (u >= 0x5d0 && u <= 0x5ea) || (u >= 0x5f0 && u <= 0x5f4) || u == 0x608 || u == 0x60b || u == 0x60d || u == 0x61b || (u >= 0x61e && u <= 0x64a) || (u >= 0x66d && u <= 0x66f) || (u >= 0x671 && u <= 0x6d5) || (u >= 0x6e5 && u <= 0x6e6) || u == 0x6ee || u == 0x6ef || (u >= 0x6fa && u <= 0x70d) || u == 0x710 || (u >= 0x712 && u <= 0x72f) || (u >= 0x74d && u <= 0x7a5) || u == 0x7b1 || (u >= 0x7c0 && u <= 0x7ea) || (u >= 0x7f4 && u <= 0x7f5) || u == 0x7fa || (u >= 0x800 && u <= 0x815) || u == 0x81a || u == 0x824 || u == 0x828 || (u >= 0x830 && u <= 0x83e) || (u >= 0x840 && u <= 0x858) || u == 0x85e)
                    {
                        rightToLeft = true;
                    }
                }
                else if (u == 0x200f)
                {
                    rightToLeft = true;
                }
                else if (u >= 0xfb1d)
                {
                    if (u == 0xfb1d || (u >= 0xfb1f && u <= 0xfb28) || (u >= 0xfb2a && u <= 0xfb36) || (u >= 0xfb38 && u <= 0xfb3c) || u == 0xfb3e || (u >= 0xfb40 && u <= 0xfb41) || (u >= 0xfb43 && u <= 0xfb44) || (u >= 0xfb46 && u <= 0xfbc1) || (u >= 0xfbd3 && u <= 0xfd3d) || (u >= 0xfd50 && u <= 0xfd8f) || (u >= 0xfd92 && u <= 0xfdc7) || (u >= 0xfdf0 && u <= 0xfdfc) || (u >= 0xfe70 && u <= 0xfe74) || (u >= 0xfe76 && u <= 0xfefc) || (u >= 0x10800 && u <= 0x10805) || u == 0x10808 || (u >= 0x1080a && u <= 0x10835) || (u >= 0x10837 && u <= 0x10838) || u == 0x1083c || (u >= 0x1083f && u <= 0x10855) || (u >= 0x10857 && u <= 0x1085f) || (u >= 0x10900 && u <= 0x1091b) || (u >= 0x10920 && u <= 0x10939) || u == 0x1093f || u == 0x10a00 || (u >= 0x10a10 && u <= 0x10a13) || (u >= 0x10a15 && u <= 0x10a17) || (u >= 0x10a19 && u <= 0x10a33) || (u >= 0x10a40 && u <= 0x10a47) || (u >= 0x10a50 && u <= 0x10a58) || (u >= 0x10a60 && u <= 0x10a7f) || (u >= 0x10b00 && u <= 0x10b35) || (u >= 0x10b40 && u <= 0x10b55) || (u >= 0x10b58 && u <= 0x10b72) || (u >= 0x10b78 && u <= 0x10b7f))
                    {
                        rightToLeft = true;
                    }
                }
            }
            return rightToLeft;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The setting is read from the current user's hive through RegistryHelper.OpenSubKey.
        /// </summary>
        public const string RegKeyMT = @"Software\ValdeVan\FluidDraw\Settings";

        public static int GetNumberOfCores()
        {
            RegistryKey MTKey = RegistryHelper.OpenSubKey(RegKeyMT);
            if (MTKey != null)
            {
                bool mt = true;
                // The value is cast to string, and a missing value defaults to "True"; TryParse
                // sets mt to false when parsing fails, so any unparsable text also forces one
                // core.
                bool.TryParse((string)MTKey.GetValue("MT", mt.ToString()), out mt);
                MTKey.Close();
                if (mt == false)
                {
                    return 1;
                }
            }

            int num_cores = 0;
            try
            {
                IntPtr pa = System.Diagnostics.Process.GetCurrentProcess().ProcessorAffinity;
                // Counts set bits in the affinity mask; mask 0b1011 gives 3 usable processors.
                for (ulong value = (ulong)pa.ToInt64(); value > 0; value >>= 1)
                {
                    if ((value & 1) == 1)
                    {
                        num_cores++;
                    }
                }
            }
            catch { }

            // Guarantees at least 1, also when reading the affinity threw and the count stayed 0.
            if (num_cores < 1) num_cores = 1;
            return num_cores;
        }

        public static long GetPhysicalMemory()
        {
            long mem = MemoryInfo.GetTotalPhysicalMemory();

            // Caps the reported total; 8,000,000,000 bytes comes back as 3,500,000,000.
            if (mem > 3500000000)
            {
                mem = 3500000000;
            }
            return mem;
        }

        /// <summary>
        /// Same cap as GetPhysicalMemory, applied to the total virtual memory.
        /// </summary>
        public static long GetVirtualMemory()
        {
            long mem = MemoryInfo.GetTotalVirtualMemory();
            if (mem > 3500000000)
            {
                mem = 3500000000;
            }
            return mem;
        }
    }

    public static class RegistryHelper
    {
        /// <summary>
        /// Opens read-only under HKEY_CURRENT_USER and returns null when neither hive has the key;
        /// callers must close a returned key.
        /// </summary>
        public static RegistryKey OpenSubKey(string key_str)
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(key_str);
            // ToLower makes the suffix test case-insensitive; only paths ending in "default" or
            // "professional" try HKEY_USERS\.DEFAULT\key_str.
            if ((rk == null) && key_str.ToLower().EndsWith("default"))
            {
                rk = Registry.Users.OpenSubKey(Path.Combine(".DEFAULT", key_str));
            }
            else if ((rk == null) && key_str.ToLower().EndsWith("professional"))
            {
                rk = Registry.Users.OpenSubKey(Path.Combine(".DEFAULT", key_str));
            }
            return rk;
        }

        /// <summary>The current user's key (OpenSubKey under the name 004's MainFrame.37 uses).</summary>
        public static RegistryKey OpenUserSubKey(string key_str) { return OpenSubKey(key_str); }

        /// <summary>Copies from_key with its values and subkeys under root to to_key (CopyKey).</summary>
        public static bool CopySubTree(RegistryKey root, string from_key, string to_key) { return CopyKey(root, from_key, to_key); }

        public static RegistryKey OpenDefaultUserSubKey(string key_str)
        {
            // Unlike OpenSubKey, reads only the default-user hive, read-only, with no current-user
            // lookup.
            return Registry.Users.OpenSubKey(Path.Combine(".DEFAULT", key_str), false);
        }
        /// <summary>
        /// Copies keyNameToCopy under parentKey into newKeyName, returning false when the source is
        /// missing or any step outside the recursion throws.
        /// </summary>
        public static bool CopyKey(RegistryKey parentKey, string keyNameToCopy, string newKeyName)
        {
            try
            {
                // Create new destination key
                using (RegistryKey destinationKey = parentKey.CreateSubKey(newKeyName))
                {
                    // Open the sourceKey we are copying from
                    using (RegistryKey sourceKey = parentKey.OpenSubKey(keyNameToCopy))
                    {
                        if (sourceKey == null)
                            return false;
                        // RecurseCopyKey catches its own exceptions, so a partial copy still
                        // returns true here.
                        RecurseCopyKey(sourceKey, destinationKey);
                    }
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Copies values first, then each subkey depth-first; an exception stops the rest of that
        /// one key, and its parent carries on with the next sibling.
        /// </summary>
        static void RecurseCopyKey(RegistryKey sourceKey, RegistryKey destinationKey)
        {
            try
            {
                //copy all the values
                foreach (var valueName in sourceKey.GetValueNames())
                {
                    // GetValue expands environment variables in expandable strings by default, so
                    // the expanded text is what gets written back under the original kind.
                    object objValue = sourceKey.GetValue(valueName);
                    RegistryValueKind valKind = sourceKey.GetValueKind(valueName);
                    destinationKey.SetValue(valueName, objValue, valKind);
                }
                 
                //For Each subKey 
                //Create a new subKey on destinationKey 
                //Call myself 
                foreach (var sourceSubKeyName in sourceKey.GetSubKeyNames())
                {
                    // Both subkeys are disposed after each recursive call, so open handles never
                    // exceed two per level of depth.
                    using (RegistryKey sourceSubKey = sourceKey.OpenSubKey(sourceSubKeyName))
                    using (RegistryKey destSubKey = destinationKey.CreateSubKey(sourceSubKeyName))
                        RecurseCopyKey(sourceSubKey, destSubKey);
                }
            }
            catch { }
        }
    }
}
