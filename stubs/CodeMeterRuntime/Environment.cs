// Stand-in for the licence runtime's .NET API (the runtime always refuses): the platform and registry helpers
// and the licence constants that part 003's files use, with only the members they use.
using System;
using Microsoft.Win32;

namespace CodeMeter
{
    public static class LicenseEnvironment
    {
        public enum EnvironmentKind
        {
            Desktop,
            Unix,
            Embedded
        }

        /// <summary>Windows CE counts as embedded; Unix and macOS as Unix; any other Windows as desktop.</summary>
        public static EnvironmentKind Detect()
        {
            switch (Environment.OSVersion.Platform)
            {
                case PlatformID.WinCE:
                    return EnvironmentKind.Embedded;
                case PlatformID.Unix:
                case PlatformID.MacOSX:
                    return EnvironmentKind.Unix;
                default:
                    return EnvironmentKind.Desktop;
            }
        }
    }

    /// <summary>
    /// The runtime's settings live under the local machine key, in the 64-bit view first and the 32-bit
    /// view second.
    /// </summary>
    public static class RegistryRoots
    {
        public static RegistryKey GetPrimaryRoot()
        {
            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
        }

        public static RegistryKey GetSecondaryRoot()
        {
            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
        }

        /// <summary>Null when the subkey is missing or cannot be read.</summary>
        public static RegistryKey OpenKey(RegistryKey root, string subKeyPath)
        {
            try
            {
                return root.OpenSubKey(subKeyPath);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public static class CmActLicense
    {
        /// <summary>Bytes of one SHA-256 digest.</summary>
        public const int SHA256Length = 32;
    }
}
