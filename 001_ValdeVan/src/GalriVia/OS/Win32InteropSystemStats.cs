using System.Runtime.InteropServices;

namespace GalriVia.OS;

public class Win32InteropSystemStats
{
    /// <summary>
    /// The field order and sizes must match the native MEMORYSTATUSEX, and dwLength must be set to
    /// its size before the call.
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
    /// Total physical memory does not change while the process runs, so the first positive result
    /// is cached. -1 means it has not been read yet.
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
            pArrayInfo.dwLength = sizeof (MEMORYSTATUSEX);
                
            // The return value is not checked, so a failed call leaves the fields at 0. A 0 total
            // is not cached, so the next call tries again.
            GlobalMemoryStatusEx(ref pArrayInfo);

            return _totalPhysicalMemory = pArrayInfo.ullTotalPhys;
        }
        catch{}
        
        return -1;
    }

    public static unsafe long GetAvailablePhysicalMemory()
    {
        try
        {
            MEMORYSTATUSEX pArrayInfo = new();
            pArrayInfo.dwLength = sizeof (MEMORYSTATUSEX);
                
            GlobalMemoryStatusEx(ref pArrayInfo);

            return pArrayInfo.ullAvailPhys;
        }
        catch{}
        
        // -1 is the failure value for callers.
        return -1;
    }
}
