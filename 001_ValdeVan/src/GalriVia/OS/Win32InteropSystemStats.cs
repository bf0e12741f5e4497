/*
 * Reports total and available physical memory in bytes. It first asks kernel32's
 * GlobalMemoryStatusEx and falls back to /proc/meminfo when that call throws or yields no positive
 * value. -1 means neither source gave a positive figure. The total is cached after the first
 * success, while the available figure is read fresh on each call.
 */
using System;
using System.Runtime.InteropServices;

namespace GalriVia.OS;

public class Win32InteropSystemStats
{
    /// <summary>
    /// Field order and sizes follow the native struct; dwLength must be set to its byte size before
    /// each call.
    /// </summary>
    private struct MEMORYSTATUSEX
    {
        public int dwLength;
        public int dwMemoryLoad;
        public long ullTotalPhys;
        public long ullAvailPhys;
        public long ullTotalPageFile;
        public long ullAvailPageFile;
        public long ullTotalVirtual;
        public long ullAvailVirtual;
        public long ullAvailExtendedVirtual;
    }
    
    /// <summary>
    /// -1 means not known yet; only positive results are stored, so a failed lookup is retried on
    /// the next call.
    /// </summary>
    private static long _totalPhysicalMemory = -1;
    [DllImport("kernel32.dll", EntryPoint="GlobalMemoryStatusEx")]
    private static extern int GlobalMemoryStatusEx(ref MEMORYSTATUSEX status);

    public static unsafe long GetTotalPhysicalMemory()
    {
        if (_totalPhysicalMemory > 0)
            return _totalPhysicalMemory;
            
        try
        {
            MEMORYSTATUSEX pArrayInfo = new();
            // sizeof on this struct needs an unsafe context, which is why both public methods are
            // marked unsafe.
            pArrayInfo.dwLength = sizeof (MEMORYSTATUSEX);
                
            // The native return value is ignored; success is judged by a positive field. Where
            // kernel32 cannot be loaded the call throws, and the catch leads to the fallback.
            GlobalMemoryStatusEx(ref pArrayInfo);

            if (pArrayInfo.ullTotalPhys > 0)
                return _totalPhysicalMemory = pArrayInfo.ullTotalPhys;
        }
        catch{}

        // Without kernel32 (Mono on Linux) the kernel's memory table gives the same figure.
        long total = ReadMemInfo("MemTotal:");
        if (total > 0)
            return _totalPhysicalMemory = total;

        return -1;
    }

    /// <summary>
    /// A value of /proc/meminfo in bytes (the file gives kB), or -1 where the file or the entry
    /// is missing.
    /// </summary>
    private static long ReadMemInfo(string key)
    {
        try
        {
            if (!System.IO.File.Exists("/proc/meminfo"))
                return -1;
            foreach (string line in System.IO.File.ReadAllLines("/proc/meminfo"))
            {
                if (!line.StartsWith(key, StringComparison.Ordinal))
                    continue;
                // For "MemTotal:       16318480 kB" the first token after the key is 16318480,
                // which becomes 16710123520 bytes.
                string[] parts = line.Substring(key.Length).Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                long kb;
                if (parts.Length > 0 && long.TryParse(parts[0], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out kb))
                    return kb * 1024;
            }
        }
        catch{}
        return -1;
    }

    /// <summary>
    /// Same two-step lookup as the total, but it uses the MemAvailable entry and nothing is cached.
    /// </summary>
    public static unsafe long GetAvailablePhysicalMemory()
    {
        try
        {
            MEMORYSTATUSEX pArrayInfo = new();
            pArrayInfo.dwLength = sizeof (MEMORYSTATUSEX);
                
            GlobalMemoryStatusEx(ref pArrayInfo);

            if (pArrayInfo.ullAvailPhys > 0)
                return pArrayInfo.ullAvailPhys;
        }
        catch{}

        long available = ReadMemInfo("MemAvailable:");
        if (available > 0)
            return available;

        return -1;
    }
}
