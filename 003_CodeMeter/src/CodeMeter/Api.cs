using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Linq;

using CodeMeter.Managing;

namespace CodeMeter
{
    /// <summary>
    /// This namespace contains all data structures, classes, methods and constants for
    /// working with the CodeMeter API.
    /// Most Api methods return an errorCode. If there is a problem please call
    /// CmGetLastErrorCode() or CmGetLastErrorText(), to get more information.
    /// </summary>
    [ComVisible(true)]
    public class Api
    {
        /// <summary>
        /// One settings object is shared by every Api instance. ReadProfiling locks on it, so
        /// loading and overriding are serialized across threads.
        /// </summary>
        internal static readonly ServerConfig profiling = new ServerConfig();

        /// <summary>
        /// Size of a challenge in bytes.
        /// </summary>
        public const int ChallengeLength = 16;

        /// <summary>
        /// Size of a block for AES, in bytes.
        /// </summary>
        public const int BlockSize = 16;

        /// <summary>
        /// Key length for AES, in bytes.
        /// </summary>
        public const int BlockcipherKeyLength = 32;

        /// <summary>
        /// Length of a digest in bytes.
        /// </summary>
        public const int DigestLength = 32;

        /// <summary>
        /// Size of an IPv4-Address in bytes.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate")]
        public const int IpAddressLength = 8;

        /// <summary>
        /// Length of a private (secret) key in bytes.
        /// </summary>
        public const int PrivateKeyLength = 32;

        /// <summary>
        /// Length of a public (ECC) key in bytes.
        /// </summary>
        public const int PublicKeyLength = 64;

        /// <summary>
        /// Length of the session id.
        /// </summary>
        public const int SessionIdLength = 8;

        /// <summary>
        /// Size of the key properties as input to calculate a derived key in bytes.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate")]
        public const int TalkKeyInputLength = 80;

        /// <summary>
        /// Size of the transportable content of a CodeMeter box in bytes.
        /// </summary>
        public const int TvbLength = 16;

        /// <summary>
        /// The length of a validation in bytes.
        /// </summary>
        public const int ValidateLength = 24;

        /// <summary>
        /// The length of an RSA-1024 key in bytes.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate")]
        public const int Rsa1024KeyLength = 128;

        /// <summary>
        /// The length of an RSA-2048 key in bytes.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate")]
        public const int Rsa2048KeyLength = 256;

        /// <summary>
        /// Max number of bytes of Company string.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate")]
        public const int MaxCompanyLength = 32;

        /// <summary>
        /// Max number of bytes of description and remark strings.
        /// </summary>
        public const int MaxStringLength = 256;

        /// <summary>
        /// Max number of bytes of key string for signature.
        /// </summary>
        public const int MaxPasswordLength = 64;

        /// <summary>
        /// The maximal length of a symmetric key in bytes.
        /// </summary>
        public const int SymKeyLength = 16;

        /// <summary>
        /// The length of a CmAS signature in bytes.
        /// </summary>
        public const int SignatureLength = 64;

        /// <summary>
        /// The length of an ephemeral point for SigG1 in bytes.
        /// </summary>
        public const int EphemeralPointLength = 64;

        /// <summary>
        /// The length of a borrow server id in bytes.
        /// </summary>
        public const int BorrowServerIdLength = 8;

        /// <summary>
        /// The length of a product name in bytes.
        /// </summary>
        public const int ProductNameLength = 64;

        /// <summary>
        /// The length of the license text in bytes.
        /// </summary>
        public const int VendorTextLength = 128;

        /// <summary>
        /// The length of an activation code in bytes.
        /// </summary>
        public const int ActivationCodeLength = 64;

        /// <summary>
        /// The length of the extended license attribute data in bytes.
        /// </summary>
        public const int LicensorDataLength = 4096;

        /// <summary>
        /// The length of a plugin name in bytes.
        /// </summary>
        public const int PluginNameLength = 32;

        /// <summary>
        /// The length of a product serial number in bytes.
        /// </summary>
        public const int ProductSerialLength = 128;

        /// <summary>
        /// The length of the product id major name in bytes.
        /// </summary>
        public const int ProductIdMajorLength = 5;

        /// <summary>
        /// The size of own security key in number of bytes.
        /// </summary>
        public const int ClientSecKeyLength = 6;

        /// <summary>
        /// The length of a hash over the user defined firm item name in bytes.
        /// </summary>
        public const int NameHashLength = 20;


        /// <summary>
        /// Max number of maxNumProductDescriptions per PSC.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate")]
        public const int MaxNumProductDescriptions = 2000;

        /// <summary>
        ///   Max number of digests per PSC.
        /// </summary>
        public const int MaxNumDigests = 4;

        /// <summary>
        ///   Max number of Platforms.
        /// </summary>
        public const int MaxPlatforms = 10;


        /// <summary>
        /// The length of a Borrow Server ID in bytes.
        /// </summary>
        public const int BorrowServerIDLength = 8;

        /// <summary>
        /// The length of the update program sequence in bytes.
        /// </summary>
        public const int UpdateProgSeqLength = 32;

        /// <summary>
        /// The length of the name in bytes.
        /// </summary>
        public const int HostInfoNameLength = 24;

        /// <summary>
        /// The length of the fingerprint in bytes.
        /// </summary>
        public const int HostInfoFingerPrintLength = 4;

        /// <summary>
        /// The length of the device ID in bytes.
        /// </summary>
        public const int DeviceIDLength = 64;

        /// <summary>
        /// Max size of the CmAs::cloudUrl entry in bytes.
        /// </summary>
        public const int CloudUrlSize = 1024;

        private readonly ActivationClient IntApi = ActivationClient.GetInstance();

        /// <summary>
        ///   Default constructor of the CodeMeter scripting API. Every instance has an internally stored
        ///   error code, which can be retrieved with CmGetLastErrorCode() and CmGetLastErrorText() for error
        ///   messages. To work with a remote service, set IP address and port number as first and second
        ///   parameter. If the port number is 0, the default port 22350 is used. Otherwise the port number
        ///   is set to the port number used by the remote service.
        /// </summary>
        /// <param name="sIPAddress">IP address of a host, where the service CodeMeter is running.</param>
        /// <param name="sPortNo">port the server is listening on.</param>
        public Api(string sIPAddress, string sPortNo)
        {
            // Settings are loaded before the address check below, so an explicit address and port
            // passed in always override whatever shared memory, the INI file or the registry
            // supplied.
            ReadProfiling();

            // Both the address and the port must be non-empty for either to be applied; an address
            // without a port, or a port without an address, leaves the loaded settings untouched.
            if (sIPAddress != null && string.Empty != sIPAddress && sPortNo != null && sPortNo.Length != 0)
            {
                // profiling is static, so this address and port become the settings for every Api
                // instance in the process, not just this one.
                profiling.ParseIpAddress(sIPAddress);
                // ushort.Parse throws on text that is not a whole number in 0..65535, for example
                // "70000" or "abc"; the exception reaches the caller of the constructor. The
                // parsed value is stored as given, including 0.
                profiling.Port = ushort.Parse(sPortNo);
            }
        }   // public Api (string sIPAddress, string sPortNo)


        /// <summary>
        ///   Default constructor of the CodeMeter scripting API. Every instance has an internally stored
        ///   error code, which can be retrieved with CmGetLastErrorCode() and
        ///   CmGetLastErrorText() for error messages. To work with a remote service,
        ///   set IP address and port number as first and second parameter.
        ///   If the port number is 0, the default port 22350 is used. Otherwise the
        ///   port number is set to the port number used by the remote service.
        /// </summary>
        public Api() : this("", "")
        {
        }   // public Api ()

        /// <summary>
        /// Blocks the calling thread for a fixed 5 seconds; no condition is checked.
        /// </summary>
        private static void WaitForServerRunning()
        {
            Thread.Sleep(5000);
        }   // private static void WaitForServerRunning ()


        /// <summary>
        ///   Identifier of the shared memory block that holds the runtime's profiling settings.
        /// </summary>
        private static Guid SharedMem
        {
            get
            {
                // The identifier is derived from fixed arguments, so every instance and every call
                // resolve to the same shared memory block.
                return ProductGuids.BuildCtrlGuid((ushort)0, (short)0, "SharedMem", "CmRuntime", "CodeMeter");
            }
        }   // CodeMeter.Api.SharedMem

        /// <summary>
        /// Fills the shared settings from the first source that answers: shared memory first, then
        /// the INI file, and the registry only when both of those return false. When Verbose is
        /// already set, none of the sources is read.
        /// </summary>
        private void ReadProfiling()
        {
            var profiling = Api.profiling;
            // lockTaken is passed by ref so the finally block exits the monitor only if Enter
            // actually acquired it.
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)profiling, ref lockTaken);
                if (!profiling.Verbose)
                {
                    // A successful shared-memory or INI read returns from inside the try, so the
                    // 128 KiB floor below is skipped for those two sources. The finally block
                    // still releases the lock.
                    if (ProfilingUseSharedMemory() || ProfilingUseIniFile())
                        return;
                    ProfilingUseRegistry();
                }
                // Raises MaxMessageSize to at least 131072 bytes (128 KiB). This runs after a
                // registry read or when Verbose is set; a larger value such as the registry
                // default of 67108864 (64 MiB) is kept unchanged.
                if (profiling.MaxMessageSize < 131072U)
                    profiling.MaxMessageSize = 131072U;
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)profiling);
            }
        }   // private void ReadProfiling ()


        /// <summary>
        /// Reads every setting from the registry, using the given default for any value that is
        /// absent.
        /// </summary>
        private static void ProfilingUseRegistry()
        {
            var safeRegistryKey = new RegistryStore("Software\\TELDEVEL-SYSTEMS\\CodeMeter\\Server\\CurrentVersion");

            // A missing value counts as 1, so the service is enabled unless the value is stored as
            // 0.
            profiling.Enabled = safeRegistryKey.GetInt("StartAlways", 1) != 0;
            // The path is built by plain concatenation. With no ExePath value the result is
            // "\CodeMeter.exe", with no directory in front.
            profiling.ExecutablePath(safeRegistryKey.GetString("ExePath", "") + "\\CodeMeter.exe");
            // The stored integer is truncated to 16 bits; 22350 is used when the value is absent.
            profiling.Port = (ushort)safeRegistryKey.GetInt("NetworkPort", 22350);
            profiling.TimeoutSeconds = (uint)safeRegistryKey.GetInt("NetworkTimeout", 100);
            // The stored value is multiplied by 1000 before it is assigned. With the default of
            // 300 this gives 300000.
            profiling.PollIntervalMs = 1000UL * (uint)safeRegistryKey.GetInt("SystemStartThreshold", 300);
            // Also multiplied by 1000, in int arithmetic. The default of 120 gives 120000.
            profiling.SessionTimeoutSeconds = 1000 * safeRegistryKey.GetInt("WaitForServiceAfterSystemStart", 120);
            // Defaults to the IPv4 loopback address when no bind address is stored.
            profiling.ParseIpAddress(safeRegistryKey.GetString("BindAddress", "127.0.0.1"));
            // The default is 67108864 bytes (64 MiB), which is already above the floor that
            // ReadProfiling applies.
            profiling.MaxMessageSize = (uint)safeRegistryKey.GetInt("MaxMessageLen", 67108864);
            // The key is closed only when the reads above complete without an exception.
            safeRegistryKey.Close();
        }   // private static void ProfilingUseRegistry ()

        /// <summary>
        /// Returns true only when an INI file was found and could be read. A false return lets
        /// ReadProfiling fall through to the registry.
        /// </summary>
        private static bool ProfilingUseIniFile()
        {
            // An assembly loaded from the Global Assembly Cache never reads the INI file; its
            // settings come from shared memory or the registry.
            if (Assembly.GetCallingAssembly().GlobalAssemblyCache)
            {
                return false;
            }
            // Only a Unix environment yields a real path. Any other environment gets a file that
            // does not exist, so this method returns false.
            var installationDirectoryFileInfo = GetIniFile();
            if (!installationDirectoryFileInfo.Exists)
            {
                return false;
            }
            ControlFile cmIni = new ControlFile(HexTransportBase.Mode.Primary);
            // The file is loaded with the two flag bits shown before any value is read. The
            // "General" entry is then removed before the readability check.
            cmIni.SaveChecked(installationDirectoryFileInfo.FullName, ControlFile.FlagBit0 | ControlFile.FlagBit13, false);
            cmIni.DeleteEntry("General");
            if (!cmIni.CanRead())
            {
                return false;
            }
            int pbValue = 0;
            // Enabled becomes true only when StartAlways is present and non-zero. A missing value
            // disables the service here, whereas the registry path treats a missing value as
            // enabled.
            profiling.Enabled = cmIni.TryReadValue<int>("StartAlways", ref pbValue, 1) && pbValue != 0;
            string lpDefault = "";
            // The same variable serves as the output for both ExePath and BindAddress, so each
            // value is used only when its TryGetText call succeeds.
            if (cmIni.TryGetText("ExePath", ref lpDefault))
                profiling.ExecutablePath(lpDefault);
            // Each TryReadValue writes straight into the shared field, with the multiplier given
            // as the last argument. A value that is absent leaves the field as it was.
            cmIni.TryReadValue<ushort>("NetworkPort", ref profiling.Port, 1);
            cmIni.TryReadValue<uint>("NetworkTimeout", ref profiling.TimeoutSeconds, 1);
            // Uses a multiplier of 1000, matching the registry path. A stored value of 300 gives
            // 300000.
            cmIni.TryReadValue<ulong>("SystemStartThreshold", ref profiling.PollIntervalMs, 1000);
            // Also uses a multiplier of 1000, matching the registry path.
            cmIni.TryReadValue<int>("WaitForServiceAfterSystemStart", ref profiling.SessionTimeoutSeconds, 1000);
            if (cmIni.TryGetText("BindAddress", ref lpDefault))
                profiling.ParseIpAddress(lpDefault);
            cmIni.TryReadValue<uint>("MaxMessageLen", ref profiling.MaxMessageSize, 1);
            return true;
        }   // private static bool ProfilingUseIniFile ()


        /// <summary>
        /// On Unix the INI file is looked for next to this assembly; on any other environment the
        /// returned FileInfo never exists.
        /// </summary>
        private static FileInfo GetIniFile()
        {
            if (LicenseEnvironment.Detect() == LicenseEnvironment.EnvironmentKind.Unix)
            {
                return new FileInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetCallingAssembly().Location), "CodeMeter.ini"));
            }
            return new FileInfo("nonexistingfile");
        }   // private static FileInfo GetIniFile ()

        /// <summary>
        /// Returns true only when the shared memory block could be read. In that case the port,
        /// timeout, path, bind address and message size all come from the block, and Enabled is
        /// forced to true.
        /// </summary>
        private static bool ProfilingUseSharedMemory()
        {
            byte[] abSharedMem;
            SharedMemoryBlock sharedMemoryLayout;
            string str1;

            // The reader is sized to the exact layout size, and the same size is passed to the
            // decryption below.
            SharedMemoryReader sharedMemoryChunk = new SharedMemoryReader(SharedMem, SharedMemoryBlock.GetSize());
            if (sharedMemoryChunk.TryRead(out abSharedMem))
            {
                uint Size = SharedMemoryBlock.GetSize();
                // placeholder for the shared memory key
                byte[] sharedMemoryKey = new byte[16];
                AesCipher cipher = new AesCipher();
                cipher.DeriveKeyIv(sharedMemoryKey, (uint)sharedMemoryKey.Length);
                // Decrypts the buffer in place. Size is passed by ref and may be updated by the
                // call; the deserialization below reads from the same buffer.
                cipher.DecryptEcb(abSharedMem, 0, ref Size);
                // The byte layout must match SharedMemoryBlock exactly; any change to that struct
                // changes how every field below is read.
                sharedMemoryLayout = (SharedMemoryBlock)Managing.Serializer.FromByteArray(typeof(SharedMemoryBlock), abSharedMem);
                profiling.Port = sharedMemoryLayout.NetworkPort;
                profiling.TimeoutSeconds = sharedMemoryLayout.NetworkTimeout;
                string str2 = Encoding.UTF8.GetString(sharedMemoryLayout.ExePath);
                // The fixed-size byte fields are padded with NUL characters, so the string is cut
                // at the first '\0'. A field with no NUL is used whole.
                profiling.ExecutablePath(str2.Contains<char>('\0') ? str2.Substring(0, str2.IndexOf('\0')) : str2);
                str1 = Encoding.UTF8.GetString(sharedMemoryLayout.BindAddress);
                // The bind address is trimmed the same way as the path above before it is parsed.
                profiling.ParseIpAddress(str1.Contains<char>('\0') ? str1.Substring(0, str1.IndexOf('\0')) : str1);
                profiling.MaxMessageSize = sharedMemoryLayout.MaxMessageLen;
                // Enabled is set to true whenever shared memory is present, whatever the block
                // contains.
                profiling.Enabled = true;
                return true;
            }
            return false;
        }   // private static bool ProfilingUseSharedMemory ()

        /// <summary>
        ///   This method can be used to get the version of CodeMeter API as a 32-bit integer.
        /// </summary>
        /// <param name="major">The major version.</param>
        /// <param name="minor">The minor version.</param>
        /// <param name="build">The build version.</param>
        /// <returns>A version integer.</returns>
        public static int CmSetVersion(int major, int minor, int build)
        {
            // Packs the version into one 32-bit value: major in bits 24..31, minor in bits 16..23,
            // build in bits 0..15. For example, 6, 90, 5123 gives 0x065A1403. Higher bits of each
            // part are dropped, so a build of 70000 is stored as 4464.
            return (major & (int)byte.MaxValue) << 24 | (minor & (int)byte.MaxValue) << 16 | build & (int)ushort.MaxValue;
        }   // public static int CmSetVersion (int major, int minor, int build)

        /// <summary>
        ///   This method can be used to get the version of CodeMeter API as a 32-bit integer.
        /// </summary>
        /// <param name="major">The major version.</param>
        /// <param name="minor">The minor version.</param>
        /// <param name="build">The build version.</param>
        /// <returns>A version.</returns>
        public static uint CmSetVersion(uint major, uint minor, uint build)
        {
            // The uint values are reinterpreted as int and then packed. Because of the masks,
            // values above int.MaxValue lose their high bits instead of throwing.
            return (uint)CodeMeter.Api.CmSetVersion((int)major, (int)minor, (int)build);
        }   // public static uint CmSetVersion (uint major, uint minor, uint build)

        /// <summary>
        ///   This method can be used to get the CodeMeter API version from a <see cref="T:System.Version"/>
        ///               object as a 32-bit integer. A negative build number is treated as 0.
        /// </summary>
        /// <param name="aVersion"> The <see cref="T:System.Version"/> object.</param>
        /// <returns>A version.</returns>
        public static uint CmSetVersion(System.Version aVersion)
        {
            // Version.Build is -1 when the version has no build component; it is clamped to 0 here
            // so the uint cast does not produce 0xFFFFFFFF.
            return CodeMeter.Api.CmSetVersion((uint)aVersion.Major, (uint)aVersion.Minor, (uint)(aVersion.Build < 0 ? 0 : aVersion.Build));
        }   // public static uint CmSetVersion (Version aVersion)

        /// <summary>
        ///   This method can be used to get the CodeMeter API version as a <see cref="T:System.Version"/> object.
        /// </summary>
        /// <param name="combinedVersion">The version as returned by CmGetVersion or
        ///     CmGetSdkVersion.</param>
        /// <returns>A <see cref="T:System.Version"/>.</returns>
        public static System.Version CmGetVersion(uint combinedVersion)
        {
            // This is the inverse of CmSetVersion. 0x065A1403 gives 6.90.5123. The major needs no
            // mask because a uint shifted right by 24 has only 8 bits left.
            return new System.Version((int)(combinedVersion >> 24), (int)(combinedVersion >> 16 & (uint)byte.MaxValue), (int)(combinedVersion & (uint)ushort.MaxValue));
        }   // public static Version CmGetVersion (uint combinedVersion)

        /// <summary>
        ///   Returns true if the program is not running either as a 64bit process or under WOW64. This
        ///   property is
        ///   only for specific cases in which a test for 32bit is necessary.
        /// </summary>
        public static bool Is32Bit
        {
            get
            {
                // Always the negation of Is64Bit; both properties come from the same check.
                return !CmInterop.IsPlatformSupported();
            }
        }   // public static bool Is32Bit { get; }

        /// <summary>
        ///   Returns true only if the program is running in a 64bit process. This property is only for
        ///   specific cases in which a test for 64bit is necessary.
        /// </summary>
        public static bool Is64Bit
        {
            get
            {
                return CmInterop.IsPlatformSupported();
            }
        }   // public static bool Is64Bit { get; }

        /// <summary>
        /// Convert an IPv4 address to a byte array.
        /// </summary>
        public static bool IPv4AdrToByteArray(IPAddress ipAdr, ref byte[] ipBytes)
        {
            // An address whose text has no dot, such as a plain IPv6 address, is rejected before
            // anything is parsed.
            if (ipAdr.ToString().IndexOf(".") < 0)
            {
                return false;
            }
            string[] strArray = ipAdr.ToString().Split(new char[1]
            {
                '.'
            });
            // Fewer than four dot-separated parts fails. Parts after the fourth are ignored.
            if (strArray.Length < 4)
            {
                return false;
            }
            // ipBytes must have room for at least four bytes. byte.Parse throws on any part that
            // is not a number in 0..255.
            for (int index = 0; index < 4; ++index)
                ipBytes[index] = byte.Parse(strArray[index]);
            return true;
        }   // public static bool IPv4AdrToByteArray (IPAddress ipAdr, ref byte[] ipBytes)


        /// <summary>
        ///   Grant access to any local or remote CodeMeter Box or CodeMeter Certificate that is accessible.
        /// </summary>
        /// <param name="Ctrl">An access option</param>
        /// <param name="Acc">Accessed FirmCode and ProductCode</param>
        /// <returns></returns>
        public HCMSysEntry CmAccess(CmAccessOption Ctrl, CmAccess Acc)
        {
            return this.IntApi.Open(Ctrl, Acc);
        }   // public HCMSysEntry CmAccess (CmAccessOption Ctrl, CmAccess Acc)


        /// <summary>
        ///   Grant access to any local or remote CodeMeter Box or CodeMeter Certificate that is accessible.
        ///   In case ProductData is specified partial remote access to CodeMeter Box or CodeMeter
        ///   Certificate is
        ///   granted. Error CmDONGLE_PARTNER_INVALID is returned if at least one of the entry
        ///   specifications
        ///   with two 4 byte integers each does not target an existing entry in the CodeMeter Box. For
        ///   audit
        ///   certification purposes error CmDONGLE_FIRM_INVALID is returned if the CmDONGLE contains at
        ///   least one
        ///   specified ProductFirmItem but does not contain all the FirmItems that are needed per entry
        ///   specification.
        ///
        ///   Using option SI_KEYBOX_CMCT_ONLY can be used like a system firmcode alternative. The first
        ///   CodeMeter
        ///   Certificate with matching schema will be accessed.
        /// </summary>
        /// <param name="Ctrl">An access option</param>
        /// <param name="Acc">Accessed FirmCode and ProductCode</param>
        /// <returns></returns>
        public HCMSysEntry CmAccess2(CmAccessOption Ctrl, CmAccess2 Acc)
        {
            return this.IntApi.AcquireEntry(Ctrl, Acc);
        }   // public HCMSysEntry CmAccess2 (CmAccessOption Ctrl, CmAccess2 Acc)

        /// <summary>
        /// Release a handle obtained by CmAccess() or CmAccess2().
        /// </summary>
        /// <param name="hcmse">any handle obtained by CmAccess() etc.</param>
        /// <returns>True upon success.</returns>
        public bool CmRelease(HCMSysEntry hcmse)
        {
            return this.IntApi.ReleaseEntry(hcmse);
        }   // public bool CmRelease (HCMSysEntry hcmse)


        /// <summary>
        ///   This function can be used to force a check for insert or remove events of any locally
        ///   available CodeMeter Box or Card, denoted hardware device in this context.
        /// </summary>
        /// <param name="hcmse">system handle (obtained from CmAccess!),or zero</param>
        /// <returns>0 in case of error, else non-zero</returns>
        public bool CmCheckBox(HCMSysEntry hcmse)
        {
            return this.IntApi.RejectUnsupported(hcmse);
        }   // public bool CmCheckBox(HCMSysEntry hcmse)

        /// <summary>
        /// Check for available (new) events.
        /// </summary>
        /// <param name="Events">Events to wait for new events for</param>
        /// <returns>New events (zero if error occured, call CmGetLastErrorCode for detail)</returns>
        public CmCheckEventsOption CmCheckEvents(CmCheckEventsOption Events)
        {
            return this.IntApi.CheckEvents(Events);
        }   // public CmCheckEventsOption CmCheckEvents(CmCheckEventsOption Events)

        /// <summary>
        ///   <para>Encrypt or decrypt a block (AES, ECC) of any size or a stream (AES only) of data. All
        ///   arguments must specify the same area in Src and Dest. CmC_START with CmC_CONTINUE may not be
        ///   used
        ///   together and CmC_STOP with CmC_CLEAR may not be used together.</para>
        ///   <para>After successful processing of a sequence of CmCrypt commands 'CmCrypt.SequenceNumber'
        ///   contains
        ///   the last sequence number used. You may increase this number for each following CmCrypt command
        ///   to
        ///   ensure the right order of the command lines.</para>
        ///   <para>To encrypt/decrypt streams use CmC_START flag followed by several calls with
        ///   CmC_CONTINUE
        ///   and a final call using CmC_STOP. A stream cipher may be valid over many connect/disconnect
        ///   cycles
        ///   and several applications as long CmC_CLEAR is not used.</para>
        ///   <para>To auto-detect the cipher mode used with stream cipher encryption you may start the
        ///   encryption
        ///   further on with CmC_START | CmC_DONTKNOW. The correct cipher mode is determined
        ///   automatically
        ///   after some bytes of more than zero bytes length have been processed. To ensure correct
        ///   auto-detection,
        ///   the subsequent calls of CmCrypt must be CmC_START | CmC_DONTKNOW and / or CmC_CONTINUE.</para>
        ///   <para>Please note: In case of a plaintext without any kind of redundancy for the message, the
        ///   ciphertext or the
        ///   stream cipher, it is not possible to reason the correct cipher mode is CFB from those values.
        ///   With other words: There is a unavoidable chance to detect the wrong cipher mode CTR in this
        ///   degenerate case.
        ///   Therefore, this should be avoided with some provisions to add some redundancy to the
        ///   content.</para>
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        /// <param name="Ctrl">Defines handling of the encryption/decryption.</param>
        /// <param name="Crypt">Definitions of a cipher mode.</param>
        /// <param name="Dest">Source for en/decryption.</param>
        /// <returns>True upon success.</returns>
        public bool CmCrypt(HCMSysEntry hcmse, CmCryptOption Ctrl, CmCrypt Crypt, byte[] Dest)
        {
            // The null check comes first so the InvalidParameter error code is set; a null array
            // would otherwise throw on Dest.Length.
            if (Dest == null)
            {
                this.IntApi.ReportError(ErrorCodes2.InvalidParameter);
                return false;
            }
            // Success means that exactly Dest.Length bytes were processed. A partial result also
            // returns false.
            return (long)this.IntApi.Process(hcmse, Ctrl, Crypt, Dest, 0, (uint)Dest.Length) == (long)Dest.Length;
        }

        /// <summary>
        ///   <para>Encrypt or decrypt a block (AES, ECC) of any size or a stream (AES only) of data. All
        ///   arguments must specify the same area in Src and Dest. CmC_START with CmC_CONTINUE may not be
        ///   used
        ///   together and CmC_STOP with CmC_CLEAR may not be used together.</para>
        ///   <para>After successful processing of a sequence of CmCrypt commands 'CmCrypt.SequenceNumber'
        ///   contains
        ///   the last sequence number used. You may increase this number for each following CmCrypt command
        ///   to
        ///   ensure the right order of the command lines.</para>
        ///   <para>To encrypt/decrypt streams use CmC_START flag followed by several calls with
        ///   CmC_CONTINUE
        ///   and a final call using CmC_STOP. A stream cipher may be valid over many connect/disconnect
        ///   cycles
        ///   and several applications as long CmC_CLEAR is not used.</para>
        ///   <para>To auto-detect the cipher mode used with stream cipher encryption you may start the
        ///   encryption
        ///   further on with CmC_START | CmC_DONTKNOW. The correct cipher mode is determined
        ///   automatically
        ///   after some bytes of more than zero bytes length have been processed. To ensure correct
        ///   auto-detection,
        ///   the subsequent calls of CmCrypt must be CmC_START | CmC_DONTKNOW and / or CmC_CONTINUE.</para>
        ///   <para>Please note: In case of a plaintext without any kind of redundancy for the message, the
        ///   ciphertext or the
        ///   stream cipher, it is not possible to reason the correct cipher mode is CFB from those values.
        ///   With other words: There is a unavoidable chance to detect the wrong cipher mode CTR in this
        ///   degenerate case.
        ///   Therefore, this should be avoided with some provisions to add some redundancy to the
        ///   content.</para>
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        /// <param name="Ctrl">Defines handling of the encryption/decryption.</param>
        /// <param name="Crypt">Definitions of a cipher mode.</param>
        /// <param name="Dest">Source for en/decryption.</param>
        /// <param name="StartIndex">offset in Dest</param>
        /// <param name="DestLen">number of bytes to en/decrypt</param>
        /// <returns>True upon success.</returns>
        public bool CmCrypt(HCMSysEntry hcmse, CmCryptOption Ctrl, CmCrypt Crypt, byte[] Dest, int StartIndex, uint DestLen)
        {
            // This overload does not check for null; StartIndex and DestLen must describe a range
            // inside Dest. Success means all DestLen bytes were processed.
            return this.IntApi.Process(hcmse, Ctrl, Crypt, Dest, StartIndex, DestLen) == (long)DestLen;
        }   // public bool CmCrypt (HCMSysEntry hcmse, CmCryptOption Ctrl, CmCrypt Crypt, byte [] Dest, int StartIndex, uint DestLen)


        /// <summary>
        ///   <para>Encrypt or decrypt a block (AES, ECC) of any size or a stream (AES only) of data. All
        ///   arguments must specify the same area in Src and Dest. CmC_START with CmC_CONTINUE may not be
        ///   used
        ///   together and CmC_STOP with CmC_CLEAR may not be used together.</para>
        ///   <para>After successful processing of a sequence of CmCrypt commands 'CmCrypt.SequenceNumber'
        ///   contains
        ///   the last sequence number used. You may increase this number for each following CmCrypt command
        ///   to
        ///   ensure the right order of the command lines.</para>
        ///   <para>To encrypt/decrypt streams use CmC_START flag followed by several calls with
        ///   CmC_CONTINUE
        ///   and a final call using CmC_STOP. A stream cipher may be valid over many connect/disconnect
        ///   cycles
        ///   and several applications as long CmC_CLEAR is not used.</para>
        ///   <para>To auto-detect the cipher mode used with stream cipher encryption you may start the
        ///   encryption
        ///   further on with CmC_START | CmC_DONTKNOW. The correct cipher mode is determined
        ///   automatically
        ///   after some bytes of more than zero bytes length have been processed. To ensure correct
        ///   auto-detection,
        ///   the subsequent calls of CmCrypt must be CmC_START | CmC_DONTKNOW and / or CmC_CONTINUE.</para>
        ///   <para>Please note: In case of a plaintext without any kind of redundancy for the message, the
        ///   ciphertext or the
        ///   stream cipher, it is not possible to reason the correct cipher mode is CFB from those values.
        ///   With other words: There is a unavoidable chance to detect the wrong cipher mode CTR in this
        ///   degenerate case.
        ///   Therefore, this should be avoided with some provisions to add some redundancy to the
        ///   content.</para>
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        /// <param name="Ctrl">Defines handling of the encryption/decryption.</param>
        /// <param name="Crypt">Definitions of a cipher mode.</param>
        /// <param name="Dest">Source for en/decryption.</param>
        /// <returns>True upon success.</returns>
        public bool CmCrypt2(HCMSysEntry hcmse, CmCryptOption Ctrl, CmCrypt2 Crypt, byte[] Dest)
        {
            if (Dest == null)
            {
                this.IntApi.ReportError(ErrorCodes2.InvalidParameter);
                return false;
            }
            // Same pattern as CmCrypt: a null buffer is reported as InvalidParameter, and success
            // means the whole buffer was processed.
            return (long)this.IntApi.ProcessCrypt(hcmse, Ctrl, Crypt, Dest, 0, (uint)Dest.Length) == (long)Dest.Length;
        }   // public bool CmCrypt2 (HCMSysEntry hcmse, CmCryptOption Ctrl, CmCrypt2 Crypt, byte [] Dest)


        /// <summary>
        ///   <para>Encrypt or decrypt a block (AES, ECC) of any size or a stream (AES only) of data. All
        ///   arguments must specify the same area in Src and Dest. CmC_START with CmC_CONTINUE may not be
        ///   used
        ///   together and CmC_STOP with CmC_CLEAR may not be used together.</para>
        ///   <para>After successful processing of a sequence of CmCrypt commands 'CmCrypt.SequenceNumber'
        ///   contains
        ///   the last sequence number used. You may increase this number for each following CmCrypt command
        ///   to
        ///   ensure the right order of the command lines.</para>
        ///   <para>To encrypt/decrypt streams use CmC_START flag followed by several calls with
        ///   CmC_CONTINUE
        ///   and a final call using CmC_STOP. A stream cipher may be valid over many connect/disconnect
        ///   cycles
        ///   and several applications as long CmC_CLEAR is not used.</para>
        ///   <para>To auto-detect the cipher mode used with stream cipher encryption you may start the
        ///   encryption
        ///   further on with CmC_START | CmC_DONTKNOW. The correct cipher mode is determined
        ///   automatically
        ///   after some bytes of more than zero bytes length have been processed. To ensure correct
        ///   auto-detection,
        ///   the subsequent calls of CmCrypt must be CmC_START | CmC_DONTKNOW and / or CmC_CONTINUE.</para>
        ///   <para>Please note: In case of a plaintext without any kind of redundancy for the message, the
        ///   ciphertext or the
        ///   stream cipher, it is not possible to reason the correct cipher mode is CFB from those values.
        ///   With other words: There is a unavoidable chance to detect the wrong cipher mode CTR in this
        ///   degenerate case.
        ///   Therefore, this should be avoided with some provisions to add some redundancy to the
        ///   content.</para>
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        /// <param name="Ctrl">Defines handling of the encryption/decryption.</param>
        /// <param name="Crypt">Definitions of a cipher mode.</param>
        /// <param name="Dest">Source for en/decryption.</param>
        /// <param name="StartIndex">offset in Dest</param>
        /// <param name="DestLen">number of bytes to en/decrypt</param>
        /// <returns>True upon success.</returns>
        public bool CmCrypt2(HCMSysEntry hcmse, CmCryptOption Ctrl, CmCrypt2 Crypt, byte[] Dest, int StartIndex, uint DestLen)
        {
            // No null check; the given range must lie within Dest.
            return this.IntApi.ProcessCrypt(hcmse, Ctrl, Crypt, Dest, StartIndex, DestLen) == (long)DestLen;
        }   // public bool CmCrypt2 (HCMSysEntry hcmse, CmCryptOption Ctrl, CmCrypt2 Crypt, byte [] Dest, int StartIndex, uint DestLen)

        /// <summary>
        ///   Encrypt or decrypt a block (AES, ECC) of any size or a stream (AES only) of data. All
        ///   arguments
        ///   must specify the same area in Src and Dest. CmC_START with CmC_CONTINUE may not be used
        ///   together
        ///   and CmC_STOP with CmC_CLEAR may not be used together.
        ///   After successful processing of a sequence of CmCryptSim commands
        ///   'CmCryptSim.SimSequenceNumber'
        ///   contains the last sequence number used. You may increase this number for each following
        ///   CmCryptSim
        ///   command to ensure the right order of the command lines.
        ///   To encrypt/decrypt streams use CmC_START flag followed by several calls with CmC_CONTINUE and a
        ///   final
        ///   call using CmC_STOP. A stream cipher may be valid over many connect/disconnect cycles and
        ///   several
        ///   applications as long CmC_CLEAR is not used.
        ///   To auto-detect the cipher mode used with stream cipher encryption you may start the encryption
        ///   further
        ///   on with CmC_START | CmC_DONTKNOW. The correct cipher mode is determined automatically after
        ///   some
        ///   bytes of more than zero bytes length have been processed. To ensure correct auto-detection, the
        ///   subsequent calls of CmCryptSim must be CmC_START | CmC_DONTKNOW and / or CmC_CONTINUE.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license. This must specify a special mode that allows
        ///     simulation of encryption (e.g. SE_SWCJET).</param>
        /// <param name="Ctrl">Defines handling of the encryption/decryption</param>
        /// <param name="CryptSim">Definitions of a cipher mode</param>
        /// <param name="Dest">Source for en/decryption</param>
        /// <returns>True upon success.</returns>
        public bool CmCryptSim(HCMSysEntry hcmse, CmCryptOption Ctrl, CmCryptSim CryptSim, byte[] Dest)
        {
            if (Dest == null)
            {
                this.IntApi.ReportError(ErrorCodes2.InvalidParameter);
                return false;
            }
            // A null buffer is reported as InvalidParameter; success means the whole buffer was
            // processed.
            return (long)this.IntApi.ProcessData(hcmse, Ctrl, CryptSim, Dest, 0, (uint)Dest.Length) == (long)Dest.Length;
        }   // public bool CmCryptSim (HCMSysEntry hcmse, CmCryptOption Ctrl, CmCryptSim CryptSim, byte [] Dest)

        /// <summary>
        ///   Encrypt or decrypt a block (AES, ECC) of any size or a stream (AES only) of data. All
        ///   arguments
        ///   must specify the same area in Src and Dest. CmC_START with CmC_CONTINUE may not be used
        ///   together
        ///   and CmC_STOP with CmC_CLEAR may not be used together.
        ///   After successful processing of a sequence of CmCryptSim commands
        ///   'CmCryptSim.SimSequenceNumber'
        ///   contains the last sequence number used. You may increase this number for each following
        ///   CmCryptSim
        ///   command to ensure the right order of the command lines.
        ///   To encrypt/decrypt streams use CmC_START flag followed by several calls with CmC_CONTINUE and a
        ///   final
        ///   call using CmC_STOP. A stream cipher may be valid over many connect/disconnect cycles and
        ///   several
        ///   applications as long CmC_CLEAR is not used.
        ///   To auto-detect the cipher mode used with stream cipher encryption you may start the encryption
        ///   further
        ///   on with CmC_START | CmC_DONTKNOW. The correct cipher mode is determined automatically after
        ///   some
        ///   bytes of more than zero bytes length have been processed. To ensure correct auto-detection, the
        ///   subsequent calls of CmCryptSim must be CmC_START | CmC_DONTKNOW and / or CmC_CONTINUE.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license. This must specify a special mode that allows
        ///     simulation of encryption (e.g. SE_SWCJET).</param>
        /// <param name="Ctrl">Defines handling of the encryption/decryption</param>
        /// <param name="CryptSim">Definitions of a cipher mode</param>
        /// <param name="Dest">Source for en/decryption</param>
        /// <param name="StartIndex">offset in Dest</param>
        /// <param name="DestLen">number of bytes to en/decrypt</param>
        /// <returns>True upon success.</returns>
        public bool CmCryptSim(HCMSysEntry hcmse, CmCryptOption Ctrl, CmCryptSim CryptSim, byte[] Dest, int StartIndex, uint DestLen)
        {
            // No null check; the given range must lie within Dest.
            return this.IntApi.ProcessData(hcmse, Ctrl, CryptSim, Dest, StartIndex, DestLen) == (long)DestLen;
        }   // public bool CmCryptSim (HCMSysEntry hcmse, CmCryptOption Ctrl, CmCryptSim CryptSim, byte [] Dest, int StartIndex, uint DestLen)


        /// <summary>
        ///   Encrypt or decrypt a block (AES, ECC) of any size or a stream (AES only) of data. All arguments
        ///   must
        ///   specify the same area in Src and Dest. CmC_START with CmC_CONTINUE may not be used together and
        ///   CmC_STOP with CmC_CLEAR may not be used together.
        ///   After successful processing of a sequence of CmCryptSim commands 'CmCrypt.SequenceNumber'
        ///   contains the
        ///   last sequence number used. You may increase this number for each following CmCryptSim command
        ///   to ensure
        ///   the right order of the command lines.
        ///   To encrypt/decrypt streams use CmC_START flag followed by several calls with CmC_CONTINUE and a
        ///   final
        ///   call using CmC_STOP. A stream cipher may be valid over many connect/disconnect cycles and
        ///   several
        ///   applications as long CmC_CLEAR is not used.
        ///   To auto-detect the cipher mode used with stream cipher encryption you may start the encryption
        ///   further
        ///   on with CmC_START | CmC_DONTKNOW. The correct cipher mode is determined automatically after some
        ///   bytes of
        ///   more than zero bytes length have been processed. To ensure correct auto-detection, the
        ///   subsequent
        ///   calls of CmCryptSim must be CmC_START | CmC_DONTKNOW and / or CmC_CONTINUE.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license. This must specify a special mode that allows
        ///     simulation of encryption (e.g. SE_SWCJET).</param>
        /// <param name="Ctrl">Defines handling of the encryption/decryption</param>
        /// <param name="CryptSim">Definitions of a cipher mode</param>
        /// <param name="Dest">Data for en/decryption</param>
        /// <returns>True upon success.</returns>
        public bool CmCryptSim2(HCMSysEntry hcmse, CmCryptOption Ctrl, CmCryptSim2 CryptSim, byte[] Dest)
        {
            if (Dest == null)
            {
                this.IntApi.ReportError(ErrorCodes2.InvalidParameter);
                return false;
            }
            // This reuses ProcessCrypt, the same call that CmCrypt2 makes, but with a CmCryptSim2
            // argument.
            return (long)this.IntApi.ProcessCrypt(hcmse, Ctrl, CryptSim, Dest, 0, (uint)Dest.Length) == (long)Dest.Length;
        }   // public bool CmCryptSim2 (HCMSysEntry hcmse, CmCryptOption Ctrl, CmCryptSim2 CryptSim, byte [] Dest)


        /// <summary>
        ///   Encrypt or decrypt a block (AES, ECC) of any size or a stream (AES only) of data. All arguments
        ///   must
        ///   specify the same area in Src and Dest. CmC_START with CmC_CONTINUE may not be used together and
        ///   CmC_STOP with CmC_CLEAR may not be used together.
        ///   After successful processing of a sequence of CmCryptSim commands 'CmCrypt.SequenceNumber'
        ///   contains the
        ///   last sequence number used. You may increase this number for each following CmCryptSim command
        ///   to ensure
        ///   the right order of the command lines.
        ///   To encrypt/decrypt streams use CmC_START flag followed by several calls with CmC_CONTINUE and a
        ///   final
        ///   call using CmC_STOP. A stream cipher may be valid over many connect/disconnect cycles and
        ///   several
        ///   applications as long CmC_CLEAR is not used.
        ///   To auto-detect the cipher mode used with stream cipher encryption you may start the encryption
        ///   further
        ///   on with CmC_START | CmC_DONTKNOW. The correct cipher mode is determined automatically after some
        ///   bytes of
        ///   more than zero bytes length have been processed. To ensure correct auto-detection, the
        ///   subsequent
        ///   calls of CmCryptSim must be CmC_START | CmC_DONTKNOW and / or CmC_CONTINUE.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license. This must specify a special mode that allows
        ///     simulation of encryption (e.g. SE_SWCJET).</param>
        /// <param name="Ctrl">Defines handling of the encryption/decryption</param>
        /// <param name="CryptSim">Definitions of a cipher mode</param>
        /// <param name="Dest">Data for en/decryption</param>
        /// <param name="StartIndex">offset in Dest</param>
        /// <param name="DestLen">number of bytes to en/decrypt</param>
        /// <returns>True upon success.</returns>
        public bool CmCryptSim2(HCMSysEntry hcmse, CmCryptOption Ctrl, CmCryptSim2 CryptSim, byte[] Dest, int StartIndex, uint DestLen)
        {
            // No null check; the given range must lie within Dest.
            return this.IntApi.ProcessCrypt(hcmse, Ctrl, CryptSim, Dest, StartIndex, DestLen) == (long)DestLen;
        }   // public bool CmCryptSim2 (HCMSysEntry hcmse, CmCryptOption Ctrl, CmCryptSim2 CryptSim, byte [] Dest, int StartIndex, uint DestLen)

        /// <summary>
        ///   Encrypt data with ECC (Elliptic Curve Cryptography).
        /// </summary>
        /// <param name="PublicKey">64 byte public key.</param>
        /// <param name="Data">data to encrypt.</param>
        /// <returns>True upon success.</returns>
        public bool CmCryptEcies(byte[] PublicKey, byte[] Data)
        {
            // Only Data is checked for null; PublicKey is passed on unchecked.
            if (Data == null)
            {
                this.IntApi.ReportError(ErrorCodes2.InvalidParameter);
                return false;
            }
            // Success means the returned count equals the length of Data.
            return this.IntApi.ComputeCrc(PublicKey, Data) == Data.Length;
        }   // public bool CmCryptEcies (byte [] PublicKey, byte [] Data)

        /// <summary>
        /// Calculates PioCK.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter Box.</param>
        /// <param name="PioCK">Pio serial numbers to create core key.</param>
        /// <param name="abPioCK">Is set to Pio core key.</param>
        /// <returns>False in case of error, else non-zero.</returns>
        public bool CmCalculatePioCoreKey(HCMSysEntry hcmse, CmPioCk PioCK, out byte[] abPioCK)
        {
            // Success requires exactly 16 bytes; any other count returns false, even if abPioCK
            // was filled.
            return this.IntApi.ReadProtectedData(hcmse, PioCK, out abPioCK) == 16;
        }   // public bool CmCalculatePioCoreKey (HCMSysEntry hcmse, CmPioCk PioCK, out byte [] abPioCK)

        /// <summary>
        /// <para>Retrieves information on result of secure data retrieval via <see cref="P:CodeMeter.CmSecureData.Option" /> for specified HCMSysEntry. For more information about secure data retrieval see <see cref="P:CodeMeter.CmSecureData.Option" />.</para>
        /// <para>Must be executed immediately after CmAccess and before any other permission changing function.</para>
        /// </summary>
        /// <param name="hcmse">HCMSysEntry retrieved by <see cref="M:CodeMeter.Api.CmAccess(CodeMeter.CmAccessOption,CodeMeter.CmAccess)" /> or <see cref="M:CodeMeter.Api.CmAccess2(CodeMeter.CmAccessOption,CodeMeter.CmAccess2)" />.</param>
        /// <param name="SecureData">Specifies how CmAccess treats secure data.</param>
        /// <param name="EntryData">Information on result of secure data retrieval.</param>
        /// <returns> 0 in case of error (successful execution of function does not mean that any secure data could be retrieved), else non-zero.</returns>
        public int CmGetSecureData(HCMSysEntry hcmse, CmSecureData SecureData, out CmEntryData EntryData)
        {
            return this.IntApi.ReadSecureEntry(hcmse, SecureData, out EntryData);
        }   // public int CmGetSecureData (HCMSysEntry hcmse, CmSecureData SecureData, out CmEntryData EntryData)

        /// <summary>
        /// Calculate data key for en/decrypting Pio data.
        /// </summary>
        /// <param name="abPiodkDest">Destination buffer for data key. Length is 16 bytes.</param>
        /// <param name="abPioCk">Source of core key. Length must be 16 bytes.</param>
        /// <param name="abPioEk">Source of enabling key. Length must be 16 bytes.</param>
        /// <returns>True if ok, false if core or enabling key cannot be en/decrypted.</returns>
        public bool CmGetPioDataKey(out byte[] abPiodkDest, byte[] abPioCk, byte[] abPioEk)
        {
            // The out parameter must be assigned on every return path, so each failure path gives
            // it an array.
            if (abPioCk == null || abPioEk == null)
            {
                this.IntApi.ReportError(ErrorCodes2.InvalidParameter);
                abPiodkDest = new byte[0];
                return false;
            }
            // The error code is cleared here, so a later failure in this method sets a new code
            // and success leaves NoError.
            this.IntApi.ReportError(ErrorCodes2.NoError);
            // Both keys must be exactly 16 bytes, one AES block; any other length fails without
            // attempting encryption.
            if (abPioCk.Length != 16 || abPioEk.Length != 16)
            {
                this.IntApi.ReportError(ErrorCodes2.InvalidParameter);
                abPiodkDest = new byte[0];
                return false;
            }
            try
            {
                BoxCipher.EncryptBlock(out abPiodkDest, abPioCk, abPioEk);
            }
            catch (Exception)
            {
                this.IntApi.ReportError(ErrorCodes2.CryptionFailed);
                // On a cipher failure the caller receives 16 zero bytes, not an empty array as on
                // a parameter error, so the length of the result does not tell success apart from
                // failure.
                abPiodkDest = new byte[16];
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decrypt an array of bytes using an initialized CoreKey and EnableKey.
        /// </summary>
        /// <param name="abDest">Block of data to encrypt or decrypt.</param>
        /// <param name="abPiodkDest">Data key for en/decryption of Pio data.</param>
        /// <returns>True if ok, false if error.</returns>
        public bool CmDecryptPioData(byte[] abDest, byte[] abPiodkDest)
        {
            // Both arrays are checked before the error code is cleared.
            if (abDest == null || abPiodkDest == null)
            {
                this.IntApi.ReportError(ErrorCodes2.InvalidParameter);
                return false;
            }
            this.IntApi.ReportError(ErrorCodes2.NoError);
            // The data must be a whole number of 16-byte blocks; an empty array passes this check.
            // The key must be exactly 16 bytes.
            if (abDest.Length % 16 != 0 || abPiodkDest.Length != 16)
            {
                this.IntApi.ReportError(ErrorCodes2.InvalidParameter);
                return false;
            }
            try
            {
                // Decrypts abDest in place.
                BoxCipher.DecryptBlock(abDest, abPiodkDest);
            }
            catch (Exception)
            {
                this.IntApi.ReportError(ErrorCodes2.CryptionFailed);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Marked obsolete with error=true, so compiled calls are rejected. Late-bound and COM
        /// callers still reach this body, which always fails with ObsoleteFunction.
        /// </summary>
        [Obsolete("This method is obsolete and will be removed in a future version. The CmTalk-API is no longer supported.", true)]
        public bool CmAgreeTalkKey(CmBoxInfo BoxInfo, CmTalkKeyInputLicensor TalkKeyInputLicensor, out CmTalkKey TalkKey)
        {
            // The out value is a new, empty key, so callers that ignore the false return still
            // receive an object.
            this.IntApi.ReportError(ErrorCodes2.ObsoleteFunction);
            TalkKey = new CmTalkKey();
            return false;
        }

        [Obsolete("This method is obsolete and will be removed in a future version. The CmTalk-API is no longer supported.", true)]
        public bool CmCreateTalkKeyInput(HCMSysEntry hcmse, CmTalkKeyOption Ctrl, ref CmTalkKeyInputUser TalkKeyInputUser, out CmTalkKeyInputLicensor TalkKeyInputLicensor)
        {
            // Always fails with ObsoleteFunction and returns an empty licensor input.
            this.IntApi.ReportError(ErrorCodes2.ObsoleteFunction);
            TalkKeyInputLicensor = new CmTalkKeyInputLicensor();
            return false;
        }   // public bool CmCreateTalkKeyInput (HCMSysEntry hcmse, CmTalkKeyOption Ctrl, ref CmTalkKeyInputUser TalkKeyInputUser, out CmTalkKeyInputLicensor TalkKeyInputLicensor)

        [Obsolete("This method is obsolete and will be removed in a future version. The CmTalk-API is no longer supported.", true)]
        public CmTalkKey CmGetTalkKey(HCMSysEntry hcmse, CmTalkKeyOption Ctrl, CmTalkKeyInputUser TalkKeyInput)
        {
            // Always fails with ObsoleteFunction and returns an empty key.
            this.IntApi.ReportError(ErrorCodes2.ObsoleteFunction);
            return new CmTalkKey();
        }   // public CmTalkKey CmGetTalkKey (HCMSysEntry hcmse, CmTalkKeyOption Ctrl, CmTalkKeyInputUser TalkKeyInput)


        /// <summary>
        ///   Send data to a CmDongle.
        /// </summary>
        /// <param name="hcmse">Handle to CodeMeter License.</param>
        /// <param name="InBuffer">Input data to be sent.</param>
        /// <param name="InBufferLen">Length of InBuffer.</param>
        /// <param name="OutBuffer">Output data to be received.</param>
        /// <returns>Returns 0 if function fails.</returns>
        public bool CmBoxIoControl(HCMSysEntry hcmse, byte[] InBuffer, uint InBufferLen, out byte[] OutBuffer)
        {
            return this.IntApi.TryReadData(hcmse, InBuffer, InBufferLen, out OutBuffer);
        }   // public bool CmBoxIoControl (HCMSysEntry hcmse, byte [] InBuffer, uint InBufferLen, out byte [] OutBuffer)

        /// <summary>
        /// Check the version of a CodeMeter certificate.
        /// <para>If the number specifies a Teldevel-Key, CodeMeter Stick, or similar device, then it is treated like a product number.</para>
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        /// <param name="Version">Version number.</param>
        /// <returns>True if CodeMeter Certificate version is less or equal.</returns>
        public bool CmCheckVersion(HCMSysEntry hcmse, CmVersion Version)
        {
            return this.IntApi.CheckVersion(hcmse, Version);
        }   // public bool CmCheckVersion (HCMSysEntry hcmse, CmVersion Version)


        private int CmControl(HCMSysEntry hcmse, int Ctrl, byte[] Src, byte[] Dest)
        {
            // Ctrl is passed as a raw integer, not an enum, so the valid values are not checked
            // here.
            return this.IntApi.GetSystemInfo(hcmse, Ctrl, Src, Dest);
        }   // private int CmControl (HCMSysEntry hcmse, int Ctrl, byte [] Src, byte [] Dest)


        /// <summary>
        ///   Retrieve entry list from a CodeMeter Box or CodeMeter Certificate.
        ///   If the number of entries returned is zero, use CmGetLastErrorCode to obtain more information about the error that occurred.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license</param>
        /// <param name="Ctrl">Specifies the data to return</param>
        /// <param name="FirmCode">FirmCode</param>
        /// <param name="BoxInfo"></param>
        public CmBoxEntry[] CmGetBoxContents(HCMSysEntry hcmse, CmGetBoxContentsOption Ctrl, uint FirmCode, CmBoxInfo BoxInfo)
        {
            return this.IntApi.GetBoxEntries(hcmse, Ctrl, FirmCode, BoxInfo);
        }   // public CmBoxEntry [] CmGetBoxContents (HCMSysEntry hcmse, CmGetBoxContentsOption Ctrl, uint FirmCode, CmBoxInfo BoxInfo)


        /// <summary>
        ///   Retrieve entry list from a local or remote CodeMeter Box or CodeMeter Certificate.
        ///   If the number of entries returned is zero, use CmGetLastErrorCode to obtain more information about the error that occurred.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license</param>
        /// <param name="Ctrl">Specifies the data to return</param>
        /// <param name="FirmCode">FirmCode</param>
        /// <param name="BoxInfo">If not null, a remote access is performed. BoxInfo specifies the CodeMeter Box or
        ///   CodeMeter Certificate information to return</param>
        public CmBoxEntry2[] CmGetBoxContents2(HCMSysEntry hcmse, CmGetBoxContentsOption Ctrl, uint FirmCode, CmBoxInfo BoxInfo)
        {
            return this.IntApi.GetBoxEntriesDirect(hcmse, Ctrl, FirmCode, BoxInfo);
        }   // public CmBoxEntry2 [] CmGetBoxContents2 (HCMSysEntry hcmse, CmGetBoxContentsOption Ctrl, uint FirmCode, CmBoxInfo BoxInfo)

        /// <summary>
        ///   Returns info of all product and firm items with a valid license in current license context. Use
        ///   CM_CONTEXT_SELF to get currently installed product and firm items.
        ///   If the number of entries returned is zero, use CmGetLastErrorCode to obtain more information
        ///   about the error that occurred.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        public CmLicenseInfo[] CmGetLicenseInfo(HCMSysEntry hcmse)
        {
            return this.IntApi.GetLicenseInfos(hcmse);
        }   // public CmLicenseInfo [] CmGetLicenseInfo (HCMSysEntry hcmse)


        /// <summary>
        ///   Retrieve box info list from CodeMeter services.
        /// </summary>
        /// <param name="hcmse">The system handle obtained from CmAccess(0, 0).</param>
        /// <param name="Port">Switch port to access all boxes of given service only. &lt;firm code&gt; =&gt;
        ///     remote port.</param>
        /// <returns>Array of structures filled with information to accessible CodeMeter Boxes and CodeMeter Certificates.</returns>
        public CmBoxInfo[] CmGetBoxes(HCMSysEntry hcmse, CmGetBoxesOption Port)
        {
            return this.IntApi.GetBoxes(hcmse, Port);
        }   // public CmBoxInfo [] CmGetBoxes (HCMSysEntry hcmse, CmGetBoxesOption Port)

        /// <summary>
        ///   Retrieves information on used system or a HCMSysEntry. Use system handle (CmAccess(0,0)) as input to retrieve information on used system. Use a handle retrieved by CmAccess to retrieve information on a provided HCMSysEntry.
        ///   If the method fails to retrieve requested information, it returns null. Use CmGetLastErrorCode etc. to get more information on the error that occurred.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license or the result of CmAccess(0,0) to get system info.</param>
        /// <param name="Ctrl">Specifies which information to return.</param>
        /// <returns>Object containing the requested information or null if not successful.</returns>
        public object CmGetInfo(HCMSysEntry hcmse, CmGetInfoOption Ctrl)
        {
            return this.IntApi.GetInfo(hcmse, Ctrl);
        }   // public object CmGetInfo (HCMSysEntry hcmse, CmGetInfoOption Ctrl)


        /// <summary>
        /// Retrieve a list with all known server IP addresses.
        /// </summary>
        /// <param name="Ctrl">A control flag.</param>
        public string[] CmGetServers(CmGetServersOption Ctrl)
        {
            int NumberOfServers;
            // The server count is discarded; the length of the returned array is all the caller
            // gets.
            return this.IntApi.GetServers(Ctrl, out NumberOfServers);
        }   // public string [] CmGetServers (CmGetServersOption Ctrl)

        /// <summary>
        /// Retrieve a list with all known server IP addresses.
        /// </summary>
        /// <param name="Ctrl">A control flag.</param>
        /// <param name="NumberOfServers">The number of servers in the list.</param>
        public string[] CmGetServers(CmGetServersOption Ctrl, out int NumberOfServers)
        {
            return this.IntApi.GetServers(Ctrl, out NumberOfServers);
        }   // public string [] CmGetServers (CmGetServersOption Ctrl, out int NumberOfServers)

        /// <summary>
        ///   Retrieve CodeMeter API version of used CodeMeter License Server.
        /// </summary>
        /// <param name="hcmse">The system handle obtained from CmAccess(0, 0).</param>
        /// <returns>A version object.</returns>
        public System.Version CmGetVersion(HCMSysEntry hcmse)
        {
            return this.IntApi.GetVersion(hcmse);
        }   // public Version CmGetVersion (HCMSysEntry hcmse)


        /// <summary>
        ///   Retrieve last error code.
        /// </summary>
        /// <returns>The last error code. Until a new CodeMeter Runtime API function is called, the error code
        ///   is valid for subsequent CodeMeter Runtime API function calls.</returns>
        [Obsolete("This method is obsolete. Please use GetLastErrorCode2().", false)]
        public ErrorCodes CmGetLastErrorCode()
        {
            // The extended error code is fetched once and converted below.
            ErrorCodes2 num = this.IntApi.GetLastError();

            // Codes above 65535 do not fit the legacy 16-bit enum, so they are all collapsed to
            // ErrorCodeTooLarge and the actual value is lost.
            if ((uint)num > ushort.MaxValue)
            {
                return ErrorCodes.ErrorCodeTooLarge;
            }
            return (ErrorCodes)(ushort)num;
        }   // public ErrorCodes CmGetLastErrorCode ()


        /// <summary>
        ///   Retrieve last error code.
        /// </summary>
        /// <returns>The last error code. Until a new CodeMeter API function is called, the error code is valid for subsequent CodeMeter API function calls.</returns>
        public ErrorCodes2 CmGetLastErrorCode2()
        {
            return this.IntApi.GetLastError();
        }   // public ErrorCodes2 CmGetLastErrorCode2 ()


        /// <summary>
        /// Retrieve error message for last error.
        /// </summary>
        public string CmGetLastErrorText()
        {
            return this.IntApi.GetLastErrorText(CmGetLastErrorTextOption.ErrorText);
        }   // public string CmGetLastErrorText ()


        /// <summary>
        /// Retrieve error message for last error.
        /// </summary>
        /// <param name="Ctrl">Error text option.</param>
        public string CmGetLastErrorText(CmGetLastErrorTextOption Ctrl)
        {
            return this.IntApi.GetLastErrorText(Ctrl);
        }   // public string CmGetLastErrorText (CmGetLastErrorTextOption Ctrl)

        /// <summary>This method is obsolete. Please use CmSetLastErrorCode2().</summary>
        [Obsolete("This method is obsolete. Please use CmSetLastErrorCode2().", false)]
        public void CmSetLastErrorCode(ErrorCodes Error)
        {
            // Legacy codes are widened unchanged into the extended enum.
            this.IntApi.ReportError((ErrorCodes2)Error);
        }

        [Obsolete("This method is obsolete. Please use SetLastErrorCode2Vb().", false)]
        public void CmSetLastErrorCodeVb(short ErrorCode)
        {
            // The short is cast to ushort first so a negative value maps into 0..65535 instead of
            // being sign-extended. For example, -1 becomes 65535.
            this.IntApi.ReportError((ErrorCodes2)(ushort)ErrorCode);
        }

        /// <summary>
        /// Set last error code.
        /// </summary>
        /// <param name="Error">Error code.</param>
        public void CmSetLastErrorCode2(ErrorCodes2 Error)
        {
            this.IntApi.ReportError(Error);
        }   // public void CmSetLastErrorCode2 (ErrorCodes2 Error)


        /// <summary>
        /// Integer version of CmSetLastErrorCode2.
        /// </summary>
        /// <param name="ErrorCode"></param>
        public void CmSetLastErrorCode2Vb(int ErrorCode)
        {
            // The int is cast directly, with no range check.
            this.IntApi.ReportError((ErrorCodes2)ErrorCode);
        }


        /// <summary>
        /// This function can be used to query the items reserved for a particular FirmCode.
        /// FirmItems are grouped into sections of 1000 FirmItems each.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        /// <param name="FirmCode">Specifies the company to request again the 1000 reserved FirmItems.</param>
        /// <param name="ReserveFi">Structure receiving number of FirmItems that have already been requested from range [FirmCode*1000, (FirmCode+1)*1000[.</param>
        /// <returns>True if successful.</returns>
        public bool CmReserveFirmItem(HCMSysEntry hcmse, uint FirmCode, out CmReserveFi ReserveFi)
        {
            return this.IntApi.TryReserve(hcmse, FirmCode, out ReserveFi);
        }   // public bool CmReserveFirmItem (HCMSysEntry hcmse, uint FirmCode, out CmReserveFi ReserveFi)

        /// <summary>
        ///   This function can be used to query the product items reserved for a particular FirmCode. ProductItems are grouped into sections of 1000 ProductItems each.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        /// <param name="Ctrl">This function must be called with <see cref="P:CodeMeter.CmCreateProductItemOptionOption.CmCpioDefault"/> or <see cref="P:CodeMeter.CmCreateProductItemOptionOption.CmCpioLongProductSerial"/>. Defines usage of Pio.</param>
        /// <param name="Pio">Contains global programming options info.
        ///       ProductItem specifies the product to request another 1000 ProductItems.
        ///       ProductSerial is a unique string to identify one or several Pios.
        ///       ProductSerialLong is a unique string to identify one or several Pios.
        /// </param>
        /// <returns>True if successful.</returns>
        public bool CmCreateProductItemOption(HCMSysEntry hcmse, CmCreateProductItemOptionOption Ctrl, object Pio)
        {
            return this.IntApi.TryCreateProductItem(hcmse, Ctrl, Pio);
        }   // public bool CmCreateProductItemOption (HCMSysEntry hcmse, CmCreateProductItemOptionOption Ctrl, object Pio)


        /// <summary>
        ///   Creates a CmPio or CmPiom containing Pio options, i.e. data, counters, licenses, or modification licencses.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        /// <param name="Option">This function must be called with CmCO_BOX_SERIAL or CmCO_PIO_SERIAL. Only CmPio is generated.</param>
        /// <param name="CreateItem">Specifies program options.</param>
        /// <param name="Ctrl">Ctrl data for Pio generation.</param>
        /// <returns>Pio if success, null otherwise.</returns>
        public byte[] CmCreateSequence(HCMSysEntry hcmse, GlobalProgrammingOption Option, ref CmCreateItem CreateItem, object Ctrl)
        {
            return this.IntApi.BuildProgrammingData(hcmse, Option, ref CreateItem, Ctrl);
        }   // public byte [] CmCreateSequence (HCMSysEntry hcmse, GlobalProgrammingOption Option, ref CmCreateItem CreateItem, object Ctrl)


        /// <summary>
        /// This function can be used to program a Pro (Proxy, Pro, Proxy/Pro) to contain counters (counters and meters) or licenses on the target outside a CodeMeter box.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        /// <param name="Option">Specifies program options.</param>
        /// <param name="Ctrl">Ctrl data to program a CodeMeter Box.</param>
        /// <param name="Verify">Verify data to check that the programming was correctly executed.</param>
        /// <returns>true if successfully created containers, false if not.</returns>
        public bool CmProgram(HCMSysEntry hcmse, GlobalProgrammingOption Option, byte[] Ctrl, out byte[] Verify)
        {
            return this.IntApi.ProgramItem(hcmse, Option, Ctrl, out Verify);
        }   // public bool CmProgram (HCMSysEntry hcmse, GlobalProgrammingOption Option, byte [] Ctrl, out byte [] Verify)


        /// <summary>
        ///   This function can be used to program a Pro (Proxy, Pro, Proxy/Pro) to contain counters (counters and meters) or licenses on the target outside a CodeMeter box.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        /// <param name="Option">Specifies program options.</param>
        /// <param name="Ctrl">Ctrl data to program a CodeMeter Box.</param>
        public bool CmProgram(HCMSysEntry hcmse, GlobalProgrammingOption Option, byte[] Ctrl)
        {
            byte[] Verify;
            // The verification data is discarded; only the boolean result is returned.
            return this.IntApi.ProgramItem(hcmse, Option, Ctrl, out Verify);
        }   // public bool CmProgram (HCMSysEntry hcmse, GlobalProgrammingOption Option, byte [] Ctrl)


        /// <summary>
        ///   To activate new or updated data in the CodeMeter Box or CodeMeter Certificate.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box or CodeMeter Certificate system handle.</param>
        /// <param name="Ctrl">Defines how CmValidateEntry should behave.</param>
        /// <param name="BoxInfo">Contains info of a box that can be used to remotely validate a CodeMeter Box or CodeMeter Certificate with a CodeMeter Box</param>
        /// <param name="Validate">Data to validate a CodeMeter Box</param>
        public bool CmValidateEntry(HCMSysEntry hcmse, CmValidateEntryOption Ctrl, CmBoxInfo BoxInfo, byte[] Validate)
        {
            return this.IntApi.ValidateEntry(hcmse, Ctrl, BoxInfo, Validate);
        }   // public bool CmValidateEntry (HCMSysEntry hcmse, CmValidateEntryOption Ctrl, CmBoxInfo BoxInfo, byte [] Validate)

        /// <summary>
        /// To activate new or updated data in a CodeMeter Box.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box or CodeMeter Certificate system handle.</param>
        /// <param name="Ctrl">Defines how CmValidateEntry should behave.</param>
        /// <param name="BoxInfo">Contains info of a box that can be used to remotely validate a CodeMeter Box or CodeMeter Certificate with a CodeMeter Box</param>
        /// <param name="Validate">Data to validate a CodeMeter Box</param>
        /// <param name="SignedListKeyInfo">Returns instance of struct CmSignedListKeyInfo.</param>
        public bool CmValidateEntry2(HCMSysEntry hcmse, CmValidateEntryOption Ctrl, CmBoxInfo BoxInfo, byte[] Validate, out CmSignedListKeyInfo SignedListKeyInfo)
        {
            return this.IntApi.ValidateSignedListEntry(hcmse, Ctrl, BoxInfo, Validate, out SignedListKeyInfo);
        }   // public bool CmValidateEntry2 (HCMSysEntry hcmse, CmValidateEntryOption Ctrl, CmBoxInfo BoxInfo, byte [] Validate, out CmSignedListKeyInfo SignedListKeyInfo)

        /// <summary>
        /// To create a license update file.
        /// </summary>
        /// <param name="hcmse">CmDongle handle.</param>
        /// <param name="LicenseInfo">Contains license info that is used to create a CodeMeter Certificate.</param>
        /// <param name="FirmKey">Firmbox key that is written into the CodeMeter Certificate.</param>
        public bool CmCreateLicenseFile(HCMSysEntry hcmse, CmLicenseInfo LicenseInfo, byte[] FirmKey)
        {
            return this.IntApi.ApplyLicense(hcmse, LicenseInfo, FirmKey);
        }   // public bool CmCreateLicenseFile (HCMSysEntry hcmse, CmLicenseInfo LicenseInfo, byte [] FirmKey)

        /// <summary>
        ///   Retrieve a RaC-file that contains the current licensing state. This state remains untouched.
        /// </summary>
        /// <param name="hcmse">CmDongle handle.</param>
        /// <param name="RacFile">File name of RaC.</param>
        /// <param name="Ctrl">Retrieve option.</param>
        /// <param name="FirmCodes">Firm codes list.</param>
        public bool CmGetRemoteContext(HCMSysEntry hcmse, string RacFile, CmGetContextFileOption Ctrl, uint[] FirmCodes)
        {
            // Primary mode treats RacFile as a file name. The value is passed by ref and may be
            // changed by the call, but the change is not visible to the caller.
            return this.IntApi.ReadContextFile(ref RacFile, Ctrl, hcmse, FirmCodes, HexTransportBase.Mode.Primary);
        }   // public bool CmGetRemoteContext (HCMSysEntry hcmse, String RacFile, CmGetContextFileOption Ctrl, uint [] FirmCodes)

        /// <summary>
        ///   Retrieve a RaC buffer that contains the current licensing state (as Base64 string). This state
        ///   remains untouched.
        ///   If  the number of entries returned is zero, use CmGetLastErrorCode to obtain more
        ///   information
        ///   about the error that occurred.
        /// </summary>
        /// <param name="hcmBox">CmDongle handle.</param>
        /// <param name="Ctrl">Retrieve option - Buffer.</param>
        /// <param name="FirmCodes">Firm codes list.</param>
        /// <param name="Buffer">A variable to be set with contents of a RaC-file, if the method is
        ///               successful.</param>
        public bool CmGetRemoteContextBuffer(HCMSysEntry hcmBox, CmGetContextFileOption Ctrl, uint[] FirmCodes, out string Buffer)
        {
            // Buffer is assigned before the call because it is passed by ref and must have a value
            // on every path, including failure.
            Buffer = "";
            // Secondary mode means the data goes to an in-memory string instead of a file.
            return this.IntApi.ReadContextFile(ref Buffer, Ctrl, hcmBox, FirmCodes, HexTransportBase.Mode.Secondary);
        }   // public bool CmGetRemoteContextBuffer (HCMSysEntry hcmBox, CmGetContextFileOption Ctrl, uint [] FirmCodes, out String Buffer)

        /// <summary>
        /// To apply a RaU-file in a CodeMeter Box.
        /// </summary>
        /// <param name="hcmse">CmDongle handle.</param>
        /// <param name="RauFile">File name of RaU.</param>
        public bool CmSetRemoteUpdate(HCMSysEntry hcmse, string RauFile)
        {
            byte[] abData = null;
            // Passing a file name with no byte array selects the file form. A non-zero result
            // means success.
            return this.IntApi.ApplyUpdateFile(RauFile, abData, hcmse, HexTransportBase.Mode.Primary, false) != 0;
        }   // public bool CmSetRemoteUpdate (HCMSysEntry hcmse, string RauFile)

        /// <summary>
        /// To apply a RaU-file in a CodeMeter Box.
        /// </summary>
        /// <param name="hcmse">CmDongle handle.</param>
        /// <param name="RauFile">File name of RaU.</param>
        /// <param name="LegacyMode">Allow Pro/Standard/Basic binary and CmContainer in RaU</param>
        [Obsolete("This method will be removed in a future version. Use CmSetRemoteUpdate(HCMSysEntry,string) instead.", false)]
        public bool CmSetRemoteUpdate(HCMSysEntry hcmse, string RauFile, bool LegacyMode)
        {
            byte[] abData = null;
            // The same as the overload above, except that LegacyMode is passed through.
            return this.IntApi.ApplyUpdateFile(RauFile, abData, hcmse, HexTransportBase.Mode.Primary, LegacyMode) != 0;
        }   // public bool CmSetRemoteUpdate (HCMSysEntry hcmse, string RauFile, bool LegacyMode)

        /// <summary>
        /// To apply a RaU-Buffer in a CodeMeter Box.
        /// </summary>
        /// <param name="hcmBox">The CmDongle handle.</param>
        /// <param name="Buffer">RaU buffer (as Base64 string).</param>
        public bool CmSetRemoteUpdateBuffer(HCMSysEntry hcmBox, string Buffer)
        {
            // Secondary mode treats the string as the update content itself, not as a file name.
            return this.IntApi.ApplyUpdateFile(Buffer, null, hcmBox, HexTransportBase.Mode.Secondary, false) != 0;
        }

        /// <summary>
        ///   To apply a RaU-Buffer in a CodeMeter Box.
        /// </summary>
        /// <param name="hcmBox">The system handle obtained from CmAccess().</param>
        /// <param name="Buffer">RaU buffer (as raw binary byte array).</param>
        public bool CmSetRemoteUpdateBuffer(HCMSysEntry hcmBox, byte[] Buffer)
        {
            // The raw bytes are the input, so the string argument is left empty.
            return this.IntApi.ApplyUpdateFile("", Buffer, hcmBox, HexTransportBase.Mode.Secondary, false) != 0;
        }

        /// <summary>
        /// To apply a RaU-Buffer in a CodeMeter Box.
        /// </summary>
        /// <param name="hcmBox">The CmDongle handle.</param>
        /// <param name="Buffer">RaU buffer (as Base64 string).</param>
        /// <param name="LegacyMode">Allow Pro/Standard/Basic binary and CmContainer in RaU</param>
        [Obsolete("This method will be removed in a future version. Use CmSetRemoteUpdateBuffer(HCMSysEntry,string) instead.", false)]
        public bool CmSetRemoteUpdateBuffer(HCMSysEntry hcmBox, string Buffer, bool LegacyMode)
        {
            byte[] abData = (byte[])null;
            // The same as the Base64 overload, with LegacyMode passed through.
            return this.IntApi.ApplyUpdateFile(Buffer, abData, hcmBox, HexTransportBase.Mode.Secondary, LegacyMode) != 0;
        }   // public bool CmSetRemoteUpdateBuffer (HCMSysEntry hcmBox, string Buffer, bool LegacyMode)

        /// <summary>
        /// To get the containers included in a certain remote update.
        /// </summary>
        /// <param name="RauFile">The file name of RaU.</param>
        /// <param name="Serials">Serials included in the RaU</param>
        public bool CmListRemoteUpdate(string RauFile, out CmSerial[] Serials)
        {
            // Primary mode reads the update from a file; the buffer overload below uses Secondary
            // mode for a string.
            return this.IntApi.EnumerateSerials(RauFile, out Serials, HexTransportBase.Mode.Primary);
        }   // public bool CmListRemoteUpdate (string RauFile, out CmSerial [] Serials)

        /// <summary>
        ///   To get the containers included in a certain remote update.
        /// </summary>
        /// <param name="Buffer">The buffer containing RaU buffer (as Base64 string).</param>
        /// <param name="Serials">serials included in the RaU</param>
        public bool CmListRemoteUpdateBuffer(string Buffer, out CmSerial[] Serials)
        {
            return this.IntApi.EnumerateSerials(Buffer, out Serials, HexTransportBase.Mode.Secondary);
        }   // public bool CmListRemoteUpdateBuffer (string Buffer, out CmSerial [] Serials)

        /// <summary>
        /// To apply a RaU-file in a CodeMeter Box.
        /// </summary>
        /// <param name="hcmSubSystem">The CmDongle handle.</param>
        /// <param name="Buffer">RaU buffer.</param>
        /// <param name="CmFasSelect">CmFAS array of firmcodes, versions/application numbers for which to deliver a file with a workorder token.</param>
        /// <param name="CmFasResult">CmFasResult array, contains returned file with a workorder token for the specified firmcode and version. Has to be same length as CmFasSelect array.</param>
        /// <param name="Ctrl">Control for <paramref name="Buffer" />.</param>
        public bool CmExecuteRemoteUpdate(HCMSysEntry hcmSubSystem, CmExecuteRemoteUpdateOption Ctrl, byte[] Buffer, CmFas[] CmFasSelect, out CmFas[] CmFasResult)
        {
            return this.IntApi.ExecuteRemoteUpdate(hcmSubSystem, Ctrl, Buffer, CmFasSelect, out CmFasResult);
        }   // public bool CmExecuteRemoteUpdate (HCMSysEntry hcmSubSystem, CmExecuteRemoteUpdateOption Ctrl, byte [] Buffer, CmFas [] CmFasSelect, out CmFas [] CmFasResult)

        /// <summary>
        /// To apply a RaU-file in a CodeMeter Box.
        /// </summary>
        /// <param name="hcmSubSystem">The CmDongle handle.</param>
        /// <param name="Buffer">RaU buffer (as Base64 string).</param>
        /// <param name="CmFasSelect">CmFAS array of firmcodes, versions/application numbers for which to deliver a file with a workorder token.</param>
        /// <param name="CmFasResult">CmFasResult array, contains returned file with a workorder token for the specified firmcode and version. Has to be same length as CmFasSelect array.</param>
        /// <param name="Ctrl">Control for <paramref name="Buffer" />.</param>
        public bool CmExecuteRemoteUpdate(HCMSysEntry hcmSubSystem, CmExecuteRemoteUpdateOption Ctrl, string Buffer, CmFas[] CmFasSelect, out CmFas[] CmFasResult)
        {
            return this.IntApi.ExecuteRemoteUpdate(hcmSubSystem, Ctrl, Buffer, CmFasSelect, out CmFasResult);
        }   // public bool CmExecuteRemoteUpdate (HCMSysEntry hcmSubSystem, CmExecuteRemoteUpdateOption Ctrl, string Buffer, CmFas [] CmFasSelect, out CmFas [] CmFasResult)

        /// <summary>
        ///   This method can be used to read and set the application key for the enabling feature.
        /// </summary>
        /// <param name="Option">Control value.</param>
        /// <param name="Ctrl">Data that belongs to the control value.</param>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        public int CmEnablingWriteApplicationKey(HCMSysEntry hcmse, CmEnablingWriteApplicationKeyOption Option, object Ctrl)
        {
            return this.IntApi.WriteApplicationKey(hcmse, Option, Ctrl);
        }   // public int CmEnablingWriteApplicationKey (HCMSysEntry hcmse, CmEnablingWriteApplicationKeyOption Option, Object Ctrl)

        /// <summary>
        ///   This method can be used to get the application counter.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        /// <param name="AppContext">Counts the number of the offending application in order of how often CmEnablingGetApplicationContext() is used in a particular execution.</param>
        public bool CmEnablingGetApplicationContext(HCMSysEntry hcmse, out CmEnablingAppContext AppContext)
        {
            return this.IntApi.TryGetAppContext(hcmse, out AppContext);
        }   // public bool CmEnablingGetApplicationContext (HCMSysEntry hcmse, out CmEnablingAppContext AppContext)


        /// <summary>
        ///   This method can be used to create the challenge.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        /// <param name="AppContext">Encodes the number of the offending application.</param>
        /// <param name="Challenge">Contains the random number.</param>
        public bool CmEnablingGetChallenge(HCMSysEntry hcmse, CmEnablingAppContext AppContext, out byte[] Challenge)
        {
            // The challenge length is fixed at 16 bytes, the value of ChallengeLength.
            return this.IntApi.ReadEnabling(hcmse, AppContext, out Challenge, 16U);
        }   // public bool CmEnablingGetChallenge (HCMSysEntry hcmse, CmEnablingAppContext AppContext, out byte[] Challenge)

        /// <summary>
        ///   This method can be used to send the response.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        /// <param name="AppContext">Encodes the number of the offending application.</param>
        /// <param name="Response">Encodes the answer to the Challenge of CmEnablingGetChallenge() for the determined application.</param>
        public bool CmEnablingSendResponse(HCMSysEntry hcmse, CmEnablingAppContext AppContext, byte[] Response)
        {
            return this.IntApi.WriteEnabling(hcmse, AppContext, Response);
        }   // public bool CmEnablingSendResponse (HCMSysEntry hcmse, CmEnablingAppContext AppContext, byte[] Response)

        /// <summary>
        ///   This method can be used to send a signal which invalidates the access right for the determined
        ///   application. The signal is resistant against discontinuation of the application. This method
        ///   can
        ///   be applied usefully only after activating CmEnablingGetApplicationContext() and before CmRelease().
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        /// <param name="AppContext">Encodes the number of the offending application.</param>
        [Obsolete("This method is obsolete and will be removed in a future version.", true)]
        public bool CmEnablingWithdrawAccessRights(HCMSysEntry hcmse, CmEnablingAppContext AppContext)
        {
            // Marked obsolete with error=true; only late-bound callers still reach this body.
            return this.IntApi.RejectObsoleteEnable(hcmse, AppContext);
        }   // public bool CmEnablingWithdrawAccessRights (HCMSysEntry hcmse, CmEnablingAppContext AppContext)

        /// <summary>
        /// To update the external real time clock in a CmDongle.
        /// </summary>
        /// <param name="hcmse">A handle to a CodeMeter license.</param>
        /// <param name="CtcsServer">A string containing an IP address of a certified time stamp server, this parameter can be NULL for standard time stamp server.</param>
        /// <returns>True if the clock is updated, false if any error occurred .</returns>
        public bool CmSetCertifiedTimeUpdate(HCMSysEntry hcmse, string CtcsServer)
        {
            return this.IntApi.ApplyEntryValue(hcmse, CtcsServer);
        }   // public bool CmSetCertifiedTimeUpdate (HCMSysEntry hcmse, string CtcsServer)

        /// <summary>
        /// To calculate a 32 byte SHA256 digest.
        /// </summary>
        /// <param name="Input">Message of variable length as an array of bytes.</param>
        /// <param name="Digest">Digest is a return parameter and contains the SHA256 hash.</param>
        public bool CmCalculateDigest(byte[] Input, out byte[] Digest)
        {
            return this.IntApi.ComputeSha256(Input, out Digest);
        }   // public bool CmCalculateDigest (byte [] Input, out byte [] Digest)

        /// <summary>
        /// To calculate a 32 byte SHA256 digest.
        /// </summary>
        /// <param name="Input">Message of variable length as an array of bytes.</param>
        /// <param name="CmAuth">The Digest part of the CmAuth will be updated with the calculated digest.</param>
        public bool CmCalculateDigest(byte[] Input, CmAuthenticate CmAuth)
        {
            byte[] Digest;
            // The digest is written into CmAuth only on success, so a failure leaves the previous
            // Digest in place.
            bool result = this.IntApi.ComputeSha256(Input, out Digest);
            if (result)
                CmAuth.Digest = Digest;
            return result;
        }   // public bool CmCalculateDigest (byte[] Input, CmAuthenticate CmAuth)


        /// <summary>
        /// To create a CmAS-Signature.
        /// </summary>
        /// <param name="hcmse">Handle to a CodeMeter license.</param>
        /// <param name="Auth">CmAuth is defines the signature scheme. Please note in case of CmActSsSigG1 or CmActSsSigRSA204 that a valid CmAS-Id is required in the license context. A Blob file has to be used or it has to be created with CmCreateLicenseFile.</param>
        /// <param name="Signature">CmAS-Signature.</param>
        public bool CmCalculateSignature(HCMSysEntry hcmse, CmAuthenticate Auth, out byte[] Signature)
        {
            return this.IntApi.ReadAuthentication(hcmse, Auth, out Signature);
        }   // public bool CmCalculateSignature (HCMSysEntry hcmse, CmAuthenticate Auth, out byte[] Signature)

        /// <summary>
        /// To retrieve a public key associated with a CmAS
        /// </summary>
        /// <param name="hcmse">An access handle to a CmDongle.</param>
        /// <param name="Auth">Defines the signature scheme by passing CmActSsSigRSA112Key or CmActSsSigRSA204Key as a CmON_SIGNATURE option and an empty Key property.</param>
        /// <param name="PubKey">The byte array will be filled with the public key after a successful operation.</param>
        public bool CmGetPublicKey(HCMSysEntry hcmse, CmAuthenticate Auth, out byte[] PubKey)
        {
            return this.IntApi.IsEntryValid(hcmse, Auth, out PubKey);
        }   // public bool CmGetPublicKey (HCMSysEntry hcmse, CmAuthenticate Auth, out byte [] PubKey)

        /// <summary>
        /// To validate a given signature with a provided public key. The digest has to be part of the CmAuthenticate input parameter.
        /// </summary>
        /// <param name="Auth">The Digest for the signature needs to be calculated with e.g. CmCalculateDigest. Defines the signature scheme by passing CmActSsSigRSA112Key or CmActSsSigRSA204Key as a CmON_SIGNATURE option and an empty Key property.</param>
        /// <param name="Signature">RSA signature to validate.</param>
        /// <param name="PubKey">RSA public key.</param>
        public bool CmValidateSignature(CmAuthenticate Auth, byte[] Signature, byte[] PubKey)
        {
            return this.IntApi.VerifyAuthentication(Auth, Signature, PubKey);
        }   // public bool CmValidateSignature (CmAuthenticate Auth, byte [] Signature, byte [] PubKey)

        /// <summary>
        ///   To parametrize, activate or deactivate a license. One prerequisite is that the license to
        ///   activate
        ///   has been transferred using CmValidateEntry or compatible methods.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box handle.</param>
        /// <param name="Ctrl">Defines the actions to be executed. </param>
        /// <param name="Data">Data for parametrization. </param>
        public bool CmActLicenseControl(HCMSysEntry hcmse, CmActLicenseControlOption Ctrl, object Data)
        {
            // The returned bytes are discarded; only the boolean result is returned.
            return this.IntApi.SendControlRequest(hcmse, Ctrl, Data, out byte[] _);
        }   // public  bool CmActLicenseControl (HCMSysEntry hcmse, CmActLicenseControlOption Ctrl, object Data)

        /// <summary>
        ///   To parametrize, activate or deactivate a license. One prerequisite is that the license to
        ///   activate
        ///   has been transferred using CmValidateEntry or compatible methods.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box handle.</param>
        /// <param name="Ctrl">Defines the actions to be executed. </param>
        /// <param name="Data">Data for parametrization. </param>
        public bool CmActLicenseControl(HCMSysEntry hcmse, CmActLicenseControlOption Ctrl, byte[] Data)
        {
            // The result object is discarded; the typed overloads below keep it.
            return this.IntApi.ReceiveControlResponse(hcmse, Ctrl, Data, out object _);
        }   // public  bool CmActLicenseControl (HCMSysEntry hcmse, CmActLicenseControlOption Ctrl, byte [] Data)
        /// <summary>
        ///   To parametrize, activate or deactivate a license. One prerequisite is that the license to
        ///   activate
        ///   has been transferred using CmValidateEntry or compatible methods.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box handle.</param>
        /// <param name="Ctrl">Defines the actions to be executed. </param>
        /// <param name="Data">Data for parametrization. </param>
        /// <param name="Return">Returns a byte array.</param>
        public bool CmActLicenseControl(HCMSysEntry hcmse, CmActLicenseControlOption Ctrl, object Data, out byte[] Return)
        {
            return this.IntApi.SendControlRequest(hcmse, Ctrl, Data, out Return);
        }   // public  bool CmActLicenseControl (HCMSysEntry hcmse, CmActLicenseControlOption Ctrl, object Data, out byte[] Return)

        /// <summary>
        ///   To parametrize, activate or deactivate a license. One prerequisite is that the license to
        ///   activate
        ///   has been transferred using CmValidateEntry or compatible methods.
        ///   CmAs filenames must be specified with an *.i(nsert) ending.
        ///   CmAu filenames must be specified with an *.u(pdate) ending.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box handle.</param>
        /// <param name="Ctrl">Defines the actions to be executed. </param>
        /// <param name="Data">Data for parametrization. </param>
        /// <param name="FileInfo">Is set to Fileinfo.</param>
        public bool CmActLicenseControl(HCMSysEntry hcmse, CmActLicenseControlOption Ctrl, byte[] Data, out CmActFileInfo FileInfo)
        {
            // The out value starts as null. A call that succeeds but returns a different type
            // still returns true, with FileInfo left null.
            FileInfo = (CmActFileInfo)null;
            if (!this.IntApi.ReceiveControlResponse(hcmse, Ctrl, Data, out var Result))
                return false;
            if (Result is CmActFileInfo)
                FileInfo = (CmActFileInfo)Result;
            return true;
        }   // public  bool CmActLicenseControl (HCMSysEntry hcmse, CmActLicenseControlOption Ctrl, byte [] Data, out CmActFileInfo FileInfo)

        /// <summary>
        ///   To parametrize, activate or deactivate a license. One prerequisite is that the license to
        ///   activate
        ///   has been transferred using CmValidateEntry or compatible methods.
        ///   CmAs filenames must be specified with an *.i(nsert) ending.
        ///   CmAu filenames must be specified with an *.u(pdate) ending.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box handle.</param>
        /// <param name="Ctrl">Defines the actions to be executed. </param>
        /// <param name="Data">Data for parametrization. </param>
        /// <param name="FileInfo2">Is set to FileInfo2.</param>
        public bool CmActLicenseControl(HCMSysEntry hcmse, CmActLicenseControlOption Ctrl, byte[] Data, out CmActFileInfo2 FileInfo2)
        {
            // The same rule applies: a true return with a null FileInfo2 means the result had a
            // different type.
            FileInfo2 = (CmActFileInfo2)null;
            if (!this.IntApi.ReceiveControlResponse(hcmse, Ctrl, Data, out var Result))
                return false;
            if (Result is CmActFileInfo2)
                FileInfo2 = (CmActFileInfo2)Result;
            return true;
        }   // public  bool CmActLicenseControl (HCMSysEntry hcmse, CmActLicenseControlOption Ctrl, byte [] Data, out CmActFileInfo2 FileInfo2)

        /// <summary>
        ///   To parametrize, activate or deactivate a license. One prerequisite is that the license to
        ///   activate
        ///   has been transferred using CmValidateEntry or compatible methods.
        ///   CmAs filenames must be specified with an *.i(nsert) ending.
        ///   CmAu filenames must be specified with an *.u(pdate) ending.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box handle.</param>
        /// <param name="Ctrl">Defines the actions to be executed. </param>
        /// <param name="Data">Data for parametrization. </param>
        /// <param name="SymKey">Contains the binary SymKey.</param>
        public bool CmActLicenseControl(HCMSysEntry hcmse, CmActLicenseControlOption Ctrl, byte[] Data, out CmActSymKey SymKey)
        {
            // A true return can come with a null SymKey when the result has another type.
            SymKey = (CmActSymKey)null;
            if (!this.IntApi.ReceiveControlResponse(hcmse, Ctrl, Data, out var Result))
                return false;
            if (Result is CmActSymKey)
                SymKey = (CmActSymKey)Result;
            return true;
        }   // public  bool CmActLicenseControl (HCMSysEntry hcmse, CmActLicenseControlOption Ctrl, byte [] Data, out CmActSymKey SymKey)

        /// <summary>
        ///   To parametrize, activate or deactivate a license. One prerequisite is that the license to
        ///   activate
        ///   has been transferred using CmValidateEntry or compatible methods.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box handle.</param>
        /// <param name="Ctrl">Defines the actions to be executed.</param>
        /// <param name="Data">Data for parametrization.</param>
        /// <param name="Digest">Is set to Digest.</param>
        public bool CmActLicenseControl(HCMSysEntry hcmse, CmActLicenseControlOption Ctrl, byte[] Data, out CmActDigest Digest)
        {
            // A true return can come with a null Digest when the result has another type.
            Digest = (CmActDigest)null;
            if (!this.IntApi.ReceiveControlResponse(hcmse, Ctrl, Data, out var Result))
                return false;
            if (Result is CmActDigest)
                Digest = (CmActDigest)Result;
            return true;
        }   // public  bool CmActLicenseControl (HCMSysEntry hcmse, CmActLicenseControlOption Ctrl, byte [] Data, out CmActDigest Digest)

        /// <summary>
        ///   Used to create a CmAS file which can be used to remotely activating a CmAC in another CmContainer.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box handle.</param>
        /// <param name="Ctrl">CmAS creations options.</param>
        /// <param name="Data">CmAS creation arguments.</param>
        /// <param name="Return">Is set to the latest Activation state.</param>
        public bool CmActLicenseControl(HCMSysEntry hcmse, CmActLicenseControlOption Ctrl, CmActActivation Data, out CmActActivation Return)
        {
            Return = (CmActActivation)null;
            // The activation is serialized into a message before the call, so the byte-array path
            // is used for sending.
            byte[] byteArray = Managing.Serializer.ToByteArray(new ActActivationMessage(Data));
            if (!this.IntApi.ReceiveControlResponse(hcmse, Ctrl, byteArray, out var Result))
                return false;
            // Return stays null unless the result is a CmActActivation, even when the call
            // succeeds.
            if (Result is CmActActivation)
                Return = (CmActActivation)Result;
            return true;
        }   // public  bool CmActLicenseControl (HCMSysEntry hcmse, CmActLicenseControlOption Ctrl, CmActActivation Data, out CmActActivation Return)

        /// <summary>
        ///   This method is used to manually revalidate given CodeMeter Box. Depending on the setting the CmActLicense CmACF_REVALIDATION might cause that a CodeMeter Box would not validate.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box handle.</param>
        /// <param name="Ctrl">Revalidate option.</param>
        [Obsolete("This method is obsolete and will be removed in a future version.", false)]
        public bool CmRevalidateBox(HCMSysEntry hcmse, uint Ctrl)
        {
            return this.IntApi.SendActivationRequest(hcmse, Ctrl);
        }   // public bool CmRevalidateBox (HCMSysEntry hcmse, uint Ctrl)

        /// <summary>
        ///   This method is used to manually revalidate given CodeMeter Box. Depending on the setting the CmActLicense CmACF_REVALIDATION might cause that a CodeMeter Box would not validate.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box handle.</param>
        /// <param name="Ctrl">Revalidate option.</param>
        public bool CmRevalidateBox(HCMSysEntry hcmse, CmRevalidateOption Ctrl)
        {
            // The enum is passed as its underlying integer, the same call the obsolete uint
            // overload makes.
            return this.IntApi.SendActivationRequest(hcmse, (uint)Ctrl);
        }   // public bool CmRevalidateBox (HCMSysEntry hcmse, CmRevalidateOption Ctrl)

        /// <summary>
        ///   To read the profiling entries of the CmRuntime without executing CmAccess().
        /// </summary>
        /// <param name="hcmse">A system handle or zero.</param>
        /// <param name="Ctrl">Should be set to CmRE_REVALIDATION.</param>
        /// <param name="EntryName">The name of the entry to read. This parameter must not be null.</param>
        /// <param name="Value">Is set to the value of the entry.</param>
        /// <returns>False in case the given EntryName is unknown otherwise true and the Value parameter set.</returns>
        public bool CmReadProfilingEntry(HCMSysEntry hcmse, uint Ctrl, string EntryName, out string Value)
        {
            return this.IntApi.ExchangeLicenseUpdate(hcmse, Ctrl, EntryName, out Value);
        }   // public bool CmReadProfilingEntry (HCMSysEntry hcmse, uint Ctrl, String EntryName,out string Value)

        /// <summary>
        /// This function can be used to access a license from an individual firmitem, or the first found license for a firmcode, or access preferred licenses. 
        /// It can also be used to borrow or release licenses in a network.
        ///   Information on the FirmCode can be found in the box info. The ProductCode property is not
        ///   checked in this case.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box or CodeMeter Certificate system handle. </param>
        /// <param name="flCtrl">Access option flags. </param>
        /// <param name="server">Only used together with CmAO_BORROWACCESS or CmAO_BORROWVALIDATE.
        ///   &lt;server name&gt; | &lt;server ip&gt; | NULL</param>
        public bool CmBorrow(HCMSysEntry hcmse, CmAccess.Option flCtrl, string server)
        {
            // Delegates with a borrow time of 0, so the validation below still applies.
            return this.CmBorrow(hcmse, flCtrl, 0u, server);
        }   // public bool CmBorrow (HCMSysEntry hcmse, CmAccess.Option flCtrl, string server)


        /// <summary>
        /// This function can be used to access a license from an individual firmitem, or the first found license for a firmcode, or access preferred licenses.
        /// It can also be used to borrow or release licenses in a network.
        ///   Information on the FirmCode can be found in the box info. The ProductCode property is not
        ///   checked in this case.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box or CodeMeter Certificate system handle. </param>
        /// <param name="flCtrl">Access option flags. </param>
        /// <param name="BorrowTime">Only used together with <see cref="F:CodeMeter.CmAccess.Option.BorrowAccess" />. Minutes.</param>
        /// <param name="server">Only used together with <see cref="F:CodeMeter.CmAccess.Option.BorrowAccess" /> or <see cref="F:CodeMeter.CmAccess.Option.BorrowValidate" />.
        ///   &lt;server name&gt; | &lt;server ip&gt; | NULL</param>
        public bool CmBorrow(HCMSysEntry hcmse, CmAccess.Option flCtrl, uint BorrowTime, string server)
        {
            // At least one of BorrowAccess, BorrowRelease or BorrowValidate must be set; otherwise
            // the call fails with OptionInvalid before anything is sent.
            if ((CodeMeter.CmAccess.Option.BorrowAccess & flCtrl) != CodeMeter.CmAccess.Option.BorrowAccess
                && (CodeMeter.CmAccess.Option.BorrowRelease & flCtrl) != CodeMeter.CmAccess.Option.BorrowRelease
                && (CodeMeter.CmAccess.Option.BorrowValidate & flCtrl) != CodeMeter.CmAccess.Option.BorrowValidate)
            {
                this.IntApi.ReportError(ErrorCodes2.OptionInvalid);
                return false;
            }
            // A null server is accepted, but an empty string is rejected as InvalidParameter.
            if (server != null && server.Length == 0)
            {
                this.IntApi.ReportError(ErrorCodes2.InvalidParameter);
                return false;
            }
            // The flags are passed as their raw integer value.
            return this.IntApi.TryInvokeEntry(hcmse, (uint)flCtrl, BorrowTime, server);
        }   // public bool CmBorrow (HCMSysEntry hcmse, CmAccess.Option flCtrl, uint BorrowTime, string server)

        /// <summary>
        /// This function can be used to access a license from an individual firmitem, or the first found license for a firmcode, or access preferred licenses.
        /// It can also be used to borrow or release licenses in a network.
        ///   Information on the FirmCode can be found in the box info. The ProductCode property is not
        ///   checked in this case.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box or CodeMeter Certificate system handle. </param>
        /// <param name="flCtrl">Access option flags. </param>
        /// <param name="BorrowTime">Only used together with <see cref="F:CodeMeter.CmAccess.Option.BorrowAccess" />. Borrow time.</param>
        /// <param name="server">Only used together with <see cref="F:CodeMeter.CmAccess.Option.BorrowAccess" /> or <see cref="F:CodeMeter.CmAccess.Option.BorrowValidate" />.
        ///   &lt;server name&gt; | &lt;server ip&gt; | NULL</param>
        public bool CmBorrow(HCMSysEntry hcmse, CmAccess.Option flCtrl, TimeSpan BorrowTime, string server)
        {
            // TotalMinutes is truncated toward zero by the cast, so 90 seconds becomes 1 minute
            // and anything under a minute becomes 0.
            return this.CmBorrow(hcmse, flCtrl, (uint)BorrowTime.TotalMinutes, server);
        }   // public bool CmBorrow (HCMSysEntry hcmse, CmAccess.Option flCtrl, TimeSpan BorrowTime, string server)


        /// <summary>
        ///   To create a profile of the license context to which client is to be transferred.
        ///   Please observe the different behavior for RACV2 and SFX contexts depending on the use of the CmLtCreateContext-parameter flag CmLTflags.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box or CodeMeter Certificate system handle. Set NULL if not needed.</param>
        /// <param name="Ctrl">CmLT flags.</param>
        /// <param name="LtRequest">Optional CmLtRequest to apply certain license context restrictions.</param>
        /// <param name="ContextForPull">Optional byte array containing context data that defines which containers to transfer.</param>
        /// <param name="Context">Contains license context for live transfer or serialization.</param>
        public bool CmLtCreateContext(HCMSysEntry hcmse, CmLtFlags Ctrl, CmLtRequest LtRequest, byte[] ContextForPull, out byte[] Context)
        {
            return this.IntApi.TryProcessLicenseRequest(hcmse, Ctrl, LtRequest, ContextForPull, out Context);
        }   // public bool CmLtCreateContext (HCMSysEntry hcmse, CmLtFlags Ctrl, CmLtRequest LtRequest, byte [] ContextForPull, out byte [] Context)


        /// <summary>
        /// Create an update for the client including a transfer code for server to pull.
        ///   Please observe the different behavior for RACV2 and SFX contexts depending on the use of the CmLtDoTransfer-parameter flag CmLTflags.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box or CodeMeter Certificate system handle.</param>
        /// <param name="Ctrl">CmLT flags.</param>
        /// <param name="LtTransfer">CmLtRequest to apply certain license context transfering.<br />
        ///   Applies the retrieved tranferData from CmLtTransfer to the license context of the hcmse passed to CmLtCreateContext.
        /// </param>
        /// <param name="Request">Request from CmLtCreatecontext. It has two usages:<br />
        ///         Contains context data. The resulting update only contains licenses and containers present in the given context. If CmLT_DOTRANSFER_STRICT is specified, the context must not be NULL. <br />
        ///         If CmLT_DOTRANSFER_WITHDRAW_ACTIVATION is specified, activation states are withdrawn without before providing new update.
        /// </param>
        /// <param name="Update">Create license update for a given context. Needs to be imported with the unchanged container context. Do not modify this parameter, if you want to use CmLtLiveTransfer or a combination of CmLtDoTransfer and CmLtLiveTransfer.</param>
        public bool CmLtDoTransfer(HCMSysEntry hcmse, CmLtFlags Ctrl, CmLtTransfer LtTransfer, byte[] Request, out byte[] Update)
        {
            return this.IntApi.ExchangeTransfer(hcmse, Ctrl, LtTransfer, Request, out Update);
        }   // public bool CmLtDoTransfer (HCMSysEntry hcmse, CmLtFlags Ctrl, CmLtTransfer LtTransfer, byte [] Request, out byte [] Update)

        /// <summary>
        /// To update a CodeMeter Box and enforcement context with an update
        /// </summary>
        /// <param name="hcmse">CodeMeter Box or CodeMeter Certificate system handle.</param>
        /// <param name="Ctrl">CmLT flags. CmLT_START_REQUIRE_HASP_HL is the exception. Use it to start with license context HASP HL.</param>
        /// <param name="Update">Containers with license contexts which can be transferred into a CodeMeter Box.</param>
        public bool CmLtImportUpdate(HCMSysEntry hcmse, CmLtFlags Ctrl, byte[] Update)
        {
            return this.IntApi.SendPayload(hcmse, Ctrl, Update);
        }   // public bool CmLtImportUpdate (HCMSysEntry hcmse, CmLtFlags Ctrl, byte [] Update)

        /// <summary>
        ///   To create a receipt for the asynchronous license transfer (mode CmLT_TRANSFERMODE_ASYNC
        ///   required)
        /// </summary>
        /// <param name="hcmse">Optional system handle in case you need to specify CmLT_TRESHOLD_INTERVALL_LOW. Otherwise set to NULL.</param>
        /// <param name="Ctrl">CmLT flags.</param>
        /// <param name="LtRequest">The received request obtained from license transfer server.</param>
        /// <param name="Acknowledge">Contains a license transfer info in a format that the pull client can use.</param>
        public bool CmLtCreateReceipt(HCMSysEntry hcmse, CmLtFlags Ctrl, CmLtRequest LtRequest, out byte[] Acknowledge)
        {
            return this.IntApi.ReceiveResponse(hcmse, Ctrl, LtRequest, out Acknowledge);
        }   // public bool CmLtCreateReceipt (HCMSysEntry hcmse, CmLtFlags Ctrl, CmLtRequest LtRequest, out byte [] Acknowledge)

        /// <summary>
        ///   To confirm client that the pull was performed correctly.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box or CodeMeter Certificate system handle.</param>
        /// <param name="Ctrl">CmLT flags.</param>
        /// <param name="Acknowledge">Acknowledge obtained from the server.</param>
        public bool CmLtConfirmTransfer(HCMSysEntry hcmse, CmLtFlags Ctrl, byte[] Acknowledge)
        {
            return this.IntApi.SendRecord(hcmse, Ctrl, Acknowledge);
        }   // public bool CmLtConfirmTransfer (HCMSysEntry hcmse, CmLtFlags Ctrl, byte [] Acknowledge)

        /// <summary>
        /// To cleanup local or system transfer library context in case of errors.
        /// </summary>
        /// <param name="hcmse">CodeMeter Box or CodeMeter Certificate system handle.</param>
        /// <param name="Ctrl">CmLT flags.</param>
        public bool CmLtCleanup(HCMSysEntry hcmse, CmLtCleanupOption Ctrl)
        {
            return this.IntApi.CleanupEntry(hcmse, Ctrl);
        }   // public bool CmLtCleanup (HCMSysEntry hcmse, CmLtCleanupOption Ctrl)

        /// <summary>
        ///   To process a live transfer.
        /// </summary>
        /// <param name="hcmseFrom">CodeMeter Box or CodeMeter Certificate system handle. The source of the license transfer.</param>
        /// <param name="hcmseTo">CodeMeter Box or CodeMeter Certificate system handle. The license transfer destination.</param>
        /// <param name="Ctrl">CmLT flags.</param>
        /// <param name="LtTransfer">Private area to encapsulate transfer spec.</param>
        public bool CmLtLiveTransfer(HCMSysEntry hcmseFrom, HCMSysEntry hcmseTo, CmLtFlags Ctrl, CmLtTransfer LtTransfer)
        {
            return this.IntApi.TransferBetween(hcmseFrom, hcmseTo, Ctrl, LtTransfer);
        }   // public bool CmLtLiveTransfer (HCMSysEntry hcmseFrom, HCMSysEntry hcmseTo, CmLtFlags Ctrl, CmLtTransfer LtTransfer)

    }   // public class Api
}   // namespace CodeMeter
