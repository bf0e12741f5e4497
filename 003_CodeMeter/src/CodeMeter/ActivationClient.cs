/*
 * A process-wide singleton client that opens entries on a CodeMeter server through a ProbeSession
 * transport, and tracks the returned handles in a static HandleOrganisation shared by all
 * instances. GetInstance builds the one instance lazily under a static lock, and the constructor
 * reads the cached session flags once and initializes the transport. Open fills in an access
 * request, sends it, and passes the returned entry to RegisterHandle. It tries up to five times
 * while registration fails, then can check that the server version is new enough. Close resets the
 * transport and clears the singleton, so the next GetInstance builds a fresh one.
 */
using System;
using CodeMeter.Managing;
using System.Resources;
using System.Diagnostics;

namespace CodeMeter
{
  internal partial class ActivationClient : CodeMeterSession
  {
    public const uint ReadAccessFlag = 128;
    public const uint WriteAccessFlag = 131072u;
    private bool awaitingFirstServer;
    private byte cachedSessionType;
    private bool credentialsValid;
    private ushort cachedFlags;
    internal readonly BufferTable catalog;
    
    private static readonly object syncRoot = new object();
    private string[] names;
    private int retryCount;
    private readonly ProbeSession transport;
    
    private static readonly HandleOrganisation handles = new HandleOrganisation();
    private uint activeCount;
    protected static ActivationClient instance = null;
    private static ResourceManager errorTexts = null;
    /// <summary>
    /// Each thread has its own copy of this field, so the NoError initializer runs only on the
    /// thread that runs the static initializer; other threads start at the enum's default value.
    /// </summary>
    [ThreadStatic]
        private static ErrorCodes2 lastError = ErrorCodes2.NoError;
    private static readonly byte[] controlHeader = new byte[8]
    {
      161,
      178,
      195,
      212,
      229,
      242,
      8,
      25
    };
    private static readonly byte[] controlFileKey = new byte[8];
    private static readonly byte[] keyDataC = new byte[30];
    private const int TimeoutFlags = 67108864;
    private static readonly Guid AccessGuid = new Guid("00070000-0000-1100-8005-0000c06b5161");
    private static readonly Guid ProtocolGuid = new Guid("00040001-0000-1100-8002-0000c06b5161");
    private static readonly Guid StorageGuid = new Guid("00020006-0000-1100-8005-0000c06b5161");
    private static readonly Guid SessionGuid = new Guid("00020007-0000-1100-8005-0000c06b5161");
    private const string ServerClassId = "Guid={00070000-0000-1100-8005-0000C06B5161}";
    private const string AdminClassId = "Guid={00040001-0000-1100-8002-0000C06B5161}";
    private const string ProviderClassId = "Guid={00020006-0000-1100-8005-0000C06B5161}";
    private const string ServiceClassId = "Guid={00020007-0000-1100-8005-0000C06B5161}";
    private const string EventClassId = "Guid={00020007-0001-1100-8005-0000C06B5161}";
    private readonly object lockObject = new object();

    private ActivationClient()
    {
      this.activeCount = 0U;
      this.cachedSessionType = (byte) 0;
      // When this read succeeds, Open reuses cachedFlags as the session type instead of calling
      // GetSessionType on every call.
      this.credentialsValid = this.TryReadShortValue(out this.cachedFlags);
      ActivationClient.lastError = ErrorCodes2.NoError;
      ActivationClient.errorTexts = null;
      this.transport = new ProbeSession();
      this.transport.Initialize();
      this.awaitingFirstServer = false;
      this.names = new string[0];
      this.retryCount = 0;
      this.catalog = new BufferTable();
    }

    /// <summary>
    /// Double-checked locking: once the instance is built, the unlocked read returns it at once,
    /// and the second null check under syncRoot stops two racing threads from each creating an
    /// instance.
    /// </summary>
    public static ActivationClient GetInstance() {
        if (instance != null)
        {
            return instance;
        }
        lock (syncRoot)
        {
            if (instance == null)
            {
                instance = new ActivationClient();
            }
            return instance;
        }
    }

    public static ResourceManager GetResourceManager() {
        if (errorTexts != null)
        {
            return errorTexts;
        }
        // The constructor sets errorTexts back to null, so building a new instance forces this
        // manager to be created again.
        lock (syncRoot)
        {
            if (errorTexts == null)
            {
                errorTexts = new ResourceManager("CodeMeter.lang.ErrorTexts", typeof(ActivationClient).Assembly);
            }
            return errorTexts;
        }
    }

    internal void Close()
    {
      // This takes syncRoot, the same lock GetInstance takes before it creates an instance.
      lock (syncRoot)
      {
        ((ConnectionBase) this.transport).Reset();
        ResetInstance();
      }
    }

    internal static void ResetInstance()
    {
        instance = null;
    }

    internal void ReleaseHandles()
    {
        handles.DeleteAllHandles(this);
    }

    /// <summary>
    /// Only handles from 1 to 65535 pass. Null, zero, or any value wider than 16 bits (for example
    /// 0x10001) reports BadHandle and returns false.
    /// </summary>
    private bool IsValidEntry(HCMSysEntry entry)
    {
      if (entry == null)
      {
        this.ReportError(ErrorCodes2.BadHandle);
        return false;
      }
      if (entry.handle == 0U)
      {
        this.ReportError(ErrorCodes2.BadHandle);
        return false;
      }
      if (entry.handle > ushort.MaxValue)
      {
        this.ReportError(ErrorCodes2.BadHandle);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Returns true for a null entry or one the handle table accepts. Otherwise it queries the
    /// server about the low 16 bits of the handle. If that query fails or returns no state, it
    /// deletes the local handle and tries SetHandle once more. Any path still unregistered sends a
    /// SysEntryItem and returns false, so Open retries.
    /// </summary>
    private bool RegisterHandle(HCMSysEntry entry)
    {
      if (entry == null)
        return true;
      if (handles.SetHandle(entry))
      {
        ++this.activeCount;
        return true;
      }
      // Splits the handle, for example 0x00030005 gives highBits 0x00030000 and a masked handle of
      // 5.
      uint highBits = (uint) (entry.handle & 4294901760ul);
      HCMSysEntry hcmSysEntry = new HCMSysEntry(entry);
      hcmSysEntry.handle &= ushort.MaxValue;
      LicenseInfoProvider2 metaType = new LicenseInfoProvider2();
      uint tHandle = handles.GetTHandle(hcmSysEntry);
      metaType.ConfigureEntry(hcmSysEntry, 8203u, -1, tHandle);
      bool flag = this.transport.Probe(metaType, 16u, 28u);
      object state = metaType.GetState();
      if (!flag || state == null)
      {
        this.ReportError(ErrorCodes2.NoError);
        handles.DeleteHandle(hcmSysEntry);
        if (handles.SetHandle(entry))
        {
          ++this.activeCount;
          return true;
        }
      }
      SysEntryItem item = new SysEntryItem();
      item.SetSysEntry(hcmSysEntry, highBits);
      this.transport.Probe(item, (uint) Serializer.SizeOf(typeof (CodeMeterSession.SysEntryRequest)), (uint) Serializer.SizeOf(typeof (CodeMeterSession.ValueResponse)));
      item.GetState();
      return false;
    }

    private void FillDomain(CmAccess2 access)
    {
      // An unset USERDOMAIN becomes an empty string, and a longer domain is cut to its first 15
      // characters.
      access.Credential.Domain = Environment.GetEnvironmentVariable("USERDOMAIN");
      if (access.Credential.Domain == null)
        access.Credential.Domain = string.Empty;
      if (access.Credential.Domain.Length <= 15)
        return;
      access.Credential.Domain = access.Credential.Domain.Substring(0, 15);
    }

    private void FillUsername(CmAccess2 access)
    {
      access.Credential.Username = Environment.UserName;
      // A user name longer than 31 characters keeps only its first 31.
      if (access.Credential.Username.Length <= 31)
        return;
      access.Credential.Username = access.Credential.Username.Substring(0, 31);
    }

    public HCMSysEntry Open(CmAccessOption option, CmAccess access)
    {
      // Returns null after a null argument, a transport failure, five failed registrations or a
      // failed version check.
      if (access == null)
      {
        this.ReportError(ErrorCodes2.InvalidParameter);
        return null;
      }
      AccessItem request = new AccessItem();
      try
      {
        // If the process id cannot be read, 0 is sent instead of failing the open.
        access.ProcessId = (uint) Process.GetCurrentProcess().Id;
      }
      catch (Exception)
      {
        access.ProcessId = 0U;
      }
      request.SetAccess((uint) option, access);
      ushort session = this.credentialsValid ? this.cachedFlags : this.GetSessionType();
      request.SetSession(session);
      HCMSysEntry entry = null;
      bool flag = false;
      int num = 0;
      // Each attempt holds lockObject, so the probe and the handle registration run together with
      // respect to other Open calls on this instance.
      while (num < 5)
      {
        lock (this.lockObject)
        {
          if (!this.transport.ProbeWithRetry(request, (uint) Serializer.SizeOf(typeof (CodeMeterSession.AccessRequest)), (uint) Serializer.SizeOf(typeof (CodeMeterSession.SysEntryResponse)), true))
            return null;
          entry = request.GetState();
          flag = this.RegisterHandle(entry);
          if (flag)
          {
            // A successful caller only ever sees the low 16 bits of the handle.
            if (entry != null)
              entry.handle &= ushort.MaxValue;
            break;
          }
        }
        ++num;
      }
      if (!flag)
      {
        this.ReportError(ErrorCodes2.HandleInconsistency);
        return null;
      }
      // A UsedRuntimeVersion of 0 skips the version check.
      if (entry == null || access.UsedRuntimeVersion == 0U)
        return entry;
      Version version = this.GetVersion(entry);
      if (version == null)
      {
        // The error is captured before ReleaseEntry, so the release cannot overwrite the reported
        // error.
        ErrorCodes2 error = this.GetLastError();
        this.ReleaseEntry(entry);
        this.ReportError(error);
        return null;
      }
      // The major, minor and build numbers are packed into one value that is compared with
      // UsedRuntimeVersion; a result of zero or a smaller value counts as too old.
      uint num1 = (uint) Api.CmSetVersion(version.Major, version.Minor, version.Build);
      if (num1 == 0U || num1 < access.UsedRuntimeVersion)
      {
        this.ReleaseEntry(entry);
        this.ReportError(ErrorCodes2.ServerVersionTooOld);
        return null;
      }
      return entry;
    }
  }
}
