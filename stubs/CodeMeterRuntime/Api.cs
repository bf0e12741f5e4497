// Stand-in for the licence runtime's .NET API (CodeMeter.Api), which always refuses: the runtime service is
// not on this machine, so this answers as a runtime that runs but holds no licence and no container.
// Written from the calls of part 003 (PelmeZa.CodeMeterWrapper); only those members exist.
using System;
using System.Collections.Generic;
using System.Reflection;

// The version the stand-in runtime reports through CmGetVersion.
[assembly: AssemblyVersion("8.0.0.0")]

namespace CodeMeter
{
    /// <summary>
    /// Each instance keeps the error code of its last call, as CmGetLastErrorCode2 reports it. The
    /// runtime's sub-system can always be opened; every access to a container or a licence entry,
    /// every read of a container's context and every update is refused with the API's error codes.
    /// </summary>
    public class Api
    {
        private static readonly object sync = new object();
        private static readonly Dictionary<uint, HCMSysEntry> openHandles = new Dictionary<uint, HCMSysEntry>();
        private static uint lastHandle;

        private ErrorCodes2 lastError = ErrorCodes2.NoError;

        public Api() : this("", "")
        {
        }

        /// <summary>
        /// The address and port of a remote runtime are kept by no one: the stand-in is this computer's
        /// runtime, and CmAccess2 finds no server by name.
        /// </summary>
        public Api(string sIPAddress, string sPortNo)
        {
        }

        public ErrorCodes2 CmGetLastErrorCode2()
        {
            return lastError;
        }

        private bool Fail(ErrorCodes2 error)
        {
            lastError = error;
            return false;
        }

        private T Refuse<T>(ErrorCodes2 error) where T : class
        {
            lastError = error;
            return null;
        }

        private static bool IsThisComputer(string server)
        {
            return string.IsNullOrWhiteSpace(server) || server == "127.0.0.1" || server == "::1"
                || string.Equals(server, "localhost", StringComparison.OrdinalIgnoreCase)
                || string.Equals(server, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Only the sub-system opens (on this computer). A box named by mask or serial is not found,
        /// and without one the firm/product code names an entry that does not exist.
        /// </summary>
        public HCMSysEntry CmAccess2(CmAccessOption Ctrl, CmAccess2 Acc)
        {
            if (Acc == null)
                return Refuse<HCMSysEntry>(ErrorCodes2.InvalidParameter);
            if (Ctrl != CmAccessOption.Local && !IsThisComputer(Acc.Servername))
                return Refuse<HCMSysEntry>(ErrorCodes2.ServerNotFound);
            if ((Acc.Ctrl & CmAccess.Option.SubSystem) == 0)
                return Refuse<HCMSysEntry>(Acc.BoxMask != 0 || Acc.SerialNumber != 0 ? ErrorCodes2.BoxNotFound : ErrorCodes2.EntryNotFound);
            lock (sync)
            {
                HCMSysEntry entry = new HCMSysEntry();
                entry.handle = ++lastHandle;
                openHandles[entry.handle] = entry;
                lastError = ErrorCodes2.NoError;
                return entry;
            }
        }

        private bool IsOpen(HCMSysEntry hcmse)
        {
            lock (sync)
            {
                if (hcmse != null && openHandles.ContainsKey(hcmse.handle))
                    return true;
            }
            return Fail(ErrorCodes2.InvalidHandle);
        }

        public bool CmRelease(HCMSysEntry hcmse)
        {
            if (!IsOpen(hcmse))
                return false;
            lock (sync)
                openHandles.Remove(hcmse.handle);
            lastError = ErrorCodes2.NoError;
            return true;
        }

        /// <summary>
        /// The sub-system answers its status (running as a service); every other piece of information
        /// belongs to a container entry, which a sub-system handle is not.
        /// </summary>
        public object CmGetInfo(HCMSysEntry hcmse, CmGetInfoOption Ctrl)
        {
            if (!IsOpen(hcmse))
                return null;
            if (Ctrl == CmGetInfoOption.SystemStatus)
            {
                lastError = ErrorCodes2.NoError;
                return new CmSystemStatus { Status = CmSystemStatus.StatusFlags.RunningAsService };
            }
            return Refuse<object>(ErrorCodes2.WrongHandleType);
        }

        /// <summary>No container is plugged in or installed.</summary>
        public CmBoxInfo[] CmGetBoxes(HCMSysEntry hcmse, CmGetBoxesOption Port)
        {
            if (!IsOpen(hcmse))
                return null;
            lastError = ErrorCodes2.NoError;
            return new CmBoxInfo[0];
        }

        /// <summary>No licence server is known in the network.</summary>
        public string[] CmGetServers(CmGetServersOption Ctrl)
        {
            lastError = ErrorCodes2.NoError;
            return new string[0];
        }

        public Version CmGetVersion(HCMSysEntry hcmse)
        {
            if (!IsOpen(hcmse))
                return null;
            lastError = ErrorCodes2.NoError;
            return typeof(Api).Assembly.GetName().Version;
        }

        /// <summary>A context belongs to a container; the sub-system has none to read.</summary>
        public bool CmGetRemoteContextBuffer(HCMSysEntry hcmBox, CmGetContextFileOption Ctrl, uint[] FirmCodes, out string Buffer)
        {
            Buffer = null;
            if (!IsOpen(hcmBox))
                return false;
            return Fail(ErrorCodes2.WrongHandleType);
        }

        /// <summary>
        /// The update is refused and no container is written, so no ticket comes back.
        /// </summary>
        public bool CmExecuteRemoteUpdate(HCMSysEntry hcmse, CmExecuteRemoteUpdateOption Ctrl, byte[] Buffer, CmFas[] CmFasSelect, out CmFas[] CmFasResult)
        {
            CmFasResult = new CmFas[0];
            if (!IsOpen(hcmse))
                return false;
            if (Buffer == null || Buffer.Length == 0)
                return Fail(ErrorCodes2.InvalidParameter);
            return Fail(ErrorCodes2.UpdateFailed);
        }
    }
}
