/*
 * Gives a UTC time read from the precise Windows system clock when Kernel32 exports that call, and
 * from DateTime.UtcNow otherwise. The static constructor probes the export once and caches the
 * answer in IsAvailable.
 */
using System;
using System.Runtime.InteropServices;

namespace EvsaZa
{
    public static class HighResolutionDateTime
    {
        public static bool IsAvailable { get; private set; }

        public static DateTime UtcNow
        {
            get
            {
                if (!IsAvailable)
                {
                    return DateTime.UtcNow;
                }

                GetSystemTimePreciseAsFileTime(out long filetime);
                // The value counts 100-nanosecond intervals since 1601 UTC.
                return DateTime.FromFileTimeUtc(filetime);
            }
        }

        static HighResolutionDateTime()
        {
            try
            {
#pragma warning disable CA2285 // "Entry points can not have new implementation. However, this is OK for the intent - to test entry point availability"
                // The probe's value is thrown away; a missing export throws
                // EntryPointNotFoundException, which is caught below.
                GetSystemTimePreciseAsFileTime(out long _);
#pragma warning restore
                IsAvailable = true;
            }
            catch (EntryPointNotFoundException)
            {
                IsAvailable = false;
            }
        }

        [DllImport("Kernel32.dll")]
        private static extern void GetSystemTimePreciseAsFileTime(out long filetime);
    }
}
