// Stand-in for the licence runtime's .NET API (the runtime always refuses): the parts of a CmAct
// licence's information and licence data that part 003's CmActLicenseInfo2, CmActLicenseData and LicenseRecord
// carry, with only the members they use.
using System;
using System.Runtime.InteropServices;

namespace CodeMeter
{
    public class CmBoxStatus
    {
        [Flags]
        public enum Flags : uint
        {
            None = 0
        }
    }

    public class CmSystem
    {
        /// <summary>A platform a licence may be used on, stored as a 32-bit value.</summary>
        public enum Option
        {
            None = 0
        }
    }

    /// <summary>One product of a CmAct licence as an 8-byte record.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public class CmActProductDescription
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Data = new byte[8];

        public int GetSize()
        {
            return Data.Length;
        }

        public byte[] Get()
        {
            return (byte[])Data.Clone();
        }
    }
}
