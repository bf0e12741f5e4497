// Stand-in for the licence runtime's .NET API (the runtime always refuses): the handle, access structures,
// options, information records and error codes that part 003 uses, with only the members it uses.
using System;

namespace CodeMeter
{
    /// <summary>A handle the runtime hands out; 0 is no handle.</summary>
    public class HCMSysEntry
    {
        public uint handle;
    }

    /// <summary>Where an access looks for the runtime.</summary>
    public enum CmAccessOption : uint
    {
        Local = 0,
        Lan = 1,
        LanLocal = 2
    }

    public class CmAccess
    {
        [Flags]
        public enum Option : uint
        {
            None = 0,
            Force = 0x1,
            NoUserLimit = 0x2,
            SubSystem = 0x4
        }
    }

    /// <summary>What to open: the sub-system, or an entry by box (mask, serial) and firm/product code.</summary>
    public class CmAccess2
    {
        public CmAccess.Option Ctrl;
        public ushort BoxMask;
        public uint SerialNumber;
        public uint FirmCode;
        public uint ProductCode;
        public string Servername = "";
    }

    public enum CmGetInfoOption : uint
    {
        SystemStatus,
        CmActLicenseInfo2,
        EntryInfo2,
        NetInfoCluster
    }

    public class CmSystemStatus
    {
        [Flags]
        public enum StatusFlags : uint
        {
            None = 0,
            RunningAsService = 0x1
        }

        public StatusFlags Status;
    }

    public enum CmGetBoxesOption : uint
    {
        AllPorts = 0
    }

    public class CmBoxInfo
    {
        public ushort BoxMask;
        public uint SerialNumber;
    }

    public class CmBoxEntry2
    {
        public uint LicenseQuantity;
    }

    public class CmNetInfoCluster
    {
        public ushort Mask;
        public uint Serial;
        public uint FirmCode;
        public uint ProductCode;
        public uint TotalLicenses;
        public uint UsedLicenses;
    }

    [Flags]
    public enum CmGetServersOption : uint
    {
        SortByIPAddress = 0x1,
        WithoutLocal = 0x2
    }

    public enum CmGetContextFileOption : uint
    {
        Overwrite = 0
    }

    public enum CmExecuteRemoteUpdateOption : uint
    {
        CmdUpdate = 0
    }

    /// <summary>The container (mask, serial) an update was written to.</summary>
    public class CmFas
    {
        public ushort Mask;
        public uint Serial;
    }

    /// <summary>The runtime's answer to the last call; NoError is success.</summary>
    public enum ErrorCodes2 : uint
    {
        NoError = 0,
        InvalidParameter,
        InvalidHandle,
        WrongHandleType,
        ServerNotFound,
        BoxNotFound,
        EntryNotFound,
        UpdateFailed,
        CmActVirtualMachineNotAllowed
    }
}
