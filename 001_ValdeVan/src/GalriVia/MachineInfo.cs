using System;

namespace GalriVia
{
    /// <summary>
    /// What the loaders ask about the machine: the number of processors (to size worker pools) and
    /// the total physical memory in bytes (-1 when it cannot be read).
    /// </summary>
    public static class MachineInfo
    {
        public static int GetProcessorCount() { return Environment.ProcessorCount; }

        public static long GetTotalPhysicalMemory() { return OS.Win32InteropSystemStats.GetTotalPhysicalMemory(); }
    }
}
