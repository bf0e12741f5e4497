namespace GalriVia
{
    /// <summary>
    /// The memory sizes SystemInfo (_level6_.cs) reports, in bytes: the machine's total physical memory and the
    /// total virtual address space of the process (-1 when they cannot be read).
    /// </summary>
    public static class MemoryInfo
    {
        public static long GetTotalPhysicalMemory() { return OS.Win32InteropSystemStats.GetTotalPhysicalMemory(); }

        public static long GetTotalVirtualMemory()
        {
            try { return (long)new Microsoft.VisualBasic.Devices.ComputerInfo().TotalVirtualMemory; }
            catch { return -1; }
        }
    }
}
