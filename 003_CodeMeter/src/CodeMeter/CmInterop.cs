/*
 * Binds a native library's functions for the current operating system and pointer width, and wraps
 * each call so that failures become stored error codes rather than exceptions. Each native entry
 * point is declared once per library constant. A Get... method picks one of those declarations on
 * first use, checks it with Marshal.Prelink and caches it as a delegate in a static field. The
 * internal wrappers invoke that delegate, then pass the result of FetchLastErrorCode to
 * ActivationClient.SetLastError, so callers read the outcome from the return value and the detail
 * from the last error. A CodeMeterException raised while binding is caught by the wrappers,
 * recorded the same way, and turned into 0 or the default enum value.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace CodeMeter
{
    /// <summary>
    /// Has no instance state. The cached delegates below are the only shared state, and every
    /// wrapper reaches the native code through them.
    /// </summary>
    internal static class CmInterop
    {
        /// <summary>
        /// Passed unchanged as the option argument of both CmListRemoteUpdateBuffer calls in
        /// ReadRemoteSerialsBuffer.
        /// </summary>
        private const int RemoteListOption = 256;

        /// <summary>
        /// Every import uses this one convention. If it did not match the native exports, calls
        /// from a 32-bit process would leave the stack unbalanced.
        /// </summary>
        private const CallingConvention NativeCallingConvention = CallingConvention.Cdecl;

        /// <summary>
        /// On Windows the getters choose between this name and the 64-bit one by
        /// IsPlatformSupported: the 64-bit name when the process kind is X64, this one otherwise.
        /// </summary>
        private const string Win32Library = "TeldevelCm32.dll";

        private const string Win64Library = "TeldevelCm64.dll";

        /// <summary>
        /// On Linux the getters make the same X64 test to choose between the Linux32 and Linux64
        /// declarations.
        /// </summary>
        private const string Linux32Library = "libwibucm.so";

        private const string Linux64Library = "libwibucm.so";

        /// <summary>
        /// macOS has a single library name, and it is chosen without checking the platform kind.
        /// </summary>
        private const string MacLibrary = "TeldevelCmMacX";

        /// <summary>
        /// The delegate fields are filled on first use and reset only if binding fails. Two threads racing the
        /// first call may each build a delegate, but both bind the same entry point.
        /// </summary>
        private static ListRemoteUpdateDelegate listRemoteUpdate;

        private static ListRemoteUpdateBufferDelegate listRemoteUpdateBuffer;

        private static ListRemoteUpdateBufferBytesDelegate listRemoteUpdateBufferBytes;

        private static GetLastErrorCodeDelegate getLastErrorCode;

        private static CryptEciesDelegate cryptEcies;

        private static CheckEventsDelegate checkEvents;

        /// <summary>
        /// Each entry point is declared five times, once per library constant. A library is loaded
        /// only when its declaration is prelinked or called, so libraries for other platforms do
        /// not need to be present.
        /// </summary>
        [DllImport(Win32Library, EntryPoint = "CmListRemoteUpdate", CallingConvention = NativeCallingConvention)]
        private static extern int ListRemoteUpdateWin32(string serverName, byte[] buffer, uint count);

        [DllImport(Win64Library, EntryPoint = "CmListRemoteUpdate", CallingConvention = NativeCallingConvention)]
        private static extern int ListRemoteUpdateWin64(string serverName, byte[] buffer, uint count);

        [DllImport(Linux32Library, EntryPoint = "CmListRemoteUpdate", CallingConvention = NativeCallingConvention)]
        private static extern int ListRemoteUpdateLinux32(string serverName, byte[] buffer, uint count);

        [DllImport(Linux64Library, EntryPoint = "CmListRemoteUpdate", CallingConvention = NativeCallingConvention)]
        private static extern int ListRemoteUpdateLinux64(string serverName, byte[] buffer, uint count);

        [DllImport(MacLibrary, EntryPoint = "CmListRemoteUpdate", CallingConvention = NativeCallingConvention)]
        private static extern int ListRemoteUpdateMac(string serverName, byte[] buffer, uint count);

        /// <summary>
        /// Overload with a raw pointer buffer. ReadRemoteSerialsBuffer uses it when the caller
        /// supplies no slots, so that it can pass IntPtr.Zero.
        /// </summary>
        [DllImport(Win32Library, EntryPoint = "CmListRemoteUpdateBuffer", CallingConvention = NativeCallingConvention)]
        private static extern int ListRemoteUpdateBufferWin32(uint option, byte[] serverName, uint serverNameLength, IntPtr buffer, uint count);

        [DllImport(Win64Library, EntryPoint = "CmListRemoteUpdateBuffer", CallingConvention = NativeCallingConvention)]
        private static extern int ListRemoteUpdateBufferWin64(uint option, byte[] serverName, uint serverNameLength, IntPtr buffer, uint count);

        [DllImport(Linux32Library, EntryPoint = "CmListRemoteUpdateBuffer", CallingConvention = NativeCallingConvention)]
        private static extern int ListRemoteUpdateBufferLinux32(uint option, byte[] serverName, uint serverNameLength, IntPtr buffer, uint count);

        [DllImport(Linux64Library, EntryPoint = "CmListRemoteUpdateBuffer", CallingConvention = NativeCallingConvention)]
        private static extern int ListRemoteUpdateBufferLinux64(uint option, byte[] serverName, uint serverNameLength, IntPtr buffer, uint count);

        [DllImport(MacLibrary, EntryPoint = "CmListRemoteUpdateBuffer", CallingConvention = NativeCallingConvention)]
        private static extern int ListRemoteUpdateBufferMac(uint option, byte[] serverName, uint serverNameLength, IntPtr buffer, uint count);

        /// <summary>
        /// Same entry point with a managed byte array. A byte array is blittable, so records the
        /// native side writes into it are visible in the array after the call.
        /// </summary>
        [DllImport(Win32Library, EntryPoint = "CmListRemoteUpdateBuffer", CallingConvention = NativeCallingConvention)]
        private static extern int ListRemoteUpdateBufferWin32(uint option, byte[] serverName, uint serverNameLength, byte[] buffer, uint count);

        [DllImport(Win64Library, EntryPoint = "CmListRemoteUpdateBuffer", CallingConvention = NativeCallingConvention)]
        private static extern int ListRemoteUpdateBufferWin64(uint option, byte[] serverName, uint serverNameLength, byte[] buffer, uint count);

        [DllImport(Linux32Library, EntryPoint = "CmListRemoteUpdateBuffer", CallingConvention = NativeCallingConvention)]
        private static extern int ListRemoteUpdateBufferLinux32(uint option, byte[] serverName, uint serverNameLength, byte[] buffer, uint count);

        [DllImport(Linux64Library, EntryPoint = "CmListRemoteUpdateBuffer", CallingConvention = NativeCallingConvention)]
        private static extern int ListRemoteUpdateBufferLinux64(uint option, byte[] serverName, uint serverNameLength, byte[] buffer, uint count);

        [DllImport(MacLibrary, EntryPoint = "CmListRemoteUpdateBuffer", CallingConvention = NativeCallingConvention)]
        private static extern int ListRemoteUpdateBufferMac(uint option, byte[] serverName, uint serverNameLength, byte[] buffer, uint count);

        /// <summary>
        /// Takes no arguments. The wrappers call it right after each native call so that the code
        /// read belongs to that call.
        /// </summary>
        [DllImport(Win32Library, EntryPoint = "CmGetLastErrorCode", CallingConvention = NativeCallingConvention)]
        private static extern int GetLastErrorCodeWin32();

        [DllImport(Win64Library, EntryPoint = "CmGetLastErrorCode", CallingConvention = NativeCallingConvention)]
        private static extern int GetLastErrorCodeWin64();

        [DllImport(Linux32Library, EntryPoint = "CmGetLastErrorCode", CallingConvention = NativeCallingConvention)]
        private static extern int GetLastErrorCodeLinux32();

        [DllImport(Linux64Library, EntryPoint = "CmGetLastErrorCode", CallingConvention = NativeCallingConvention)]
        private static extern int GetLastErrorCodeLinux64();

        [DllImport(MacLibrary, EntryPoint = "CmGetLastErrorCode", CallingConvention = NativeCallingConvention)]
        private static extern int GetLastErrorCodeMac();

        /// <summary>
        /// Both arrays are passed with their lengths, because the native side receives only
        /// pointers.
        /// </summary>
        [DllImport(Win32Library, EntryPoint = "CmCryptEcies", CallingConvention = NativeCallingConvention)]
        private static extern int CryptEciesWin32(byte[] keyData, uint keyLength, byte[] buffer, uint bufferLength);

        [DllImport(Win64Library, EntryPoint = "CmCryptEcies", CallingConvention = NativeCallingConvention)]
        private static extern int CryptEciesWin64(byte[] keyData, uint keyLength, byte[] buffer, uint bufferLength);

        [DllImport(Linux32Library, EntryPoint = "CmCryptEcies", CallingConvention = NativeCallingConvention)]
        private static extern int CryptEciesLinux32(byte[] keyData, uint keyLength, byte[] buffer, uint bufferLength);

        [DllImport(Linux64Library, EntryPoint = "CmCryptEcies", CallingConvention = NativeCallingConvention)]
        private static extern int CryptEciesLinux64(byte[] keyData, uint keyLength, byte[] buffer, uint bufferLength);

        [DllImport(MacLibrary, EntryPoint = "CmCryptEcies", CallingConvention = NativeCallingConvention)]
        private static extern int CryptEciesMac(byte[] keyData, uint keyLength, byte[] buffer, uint bufferLength);

        [DllImport(Win32Library, EntryPoint = "CmCheckEvents", CallingConvention = NativeCallingConvention)]
        private static extern int CheckEventsWin32(uint option);

        [DllImport(Win64Library, EntryPoint = "CmCheckEvents", CallingConvention = NativeCallingConvention)]
        private static extern int CheckEventsWin64(uint option);

        [DllImport(Linux32Library, EntryPoint = "CmCheckEvents", CallingConvention = NativeCallingConvention)]
        private static extern int CheckEventsLinux32(uint option);

        [DllImport(Linux64Library, EntryPoint = "CmCheckEvents", CallingConvention = NativeCallingConvention)]
        private static extern int CheckEventsLinux64(uint option);

        [DllImport(MacLibrary, EntryPoint = "CmCheckEvents", CallingConvention = NativeCallingConvention)]
        private static extern int CheckEventsMac(uint option);

        /// <summary>
        /// Each delegate type mirrors its import signature exactly, so the method group of either
        /// pointer width converts to it. There are two buffer delegates because one entry point is
        /// declared with two buffer types.
        /// </summary>
        private delegate int ListRemoteUpdateDelegate(string serverName, byte[] buffer, uint count);

        private delegate int ListRemoteUpdateBufferDelegate(uint option, byte[] serverName, uint serverNameLength, IntPtr buffer, uint count);

        private delegate int ListRemoteUpdateBufferBytesDelegate(uint option, byte[] serverName, uint serverNameLength, byte[] buffer, uint count);

        private delegate int GetLastErrorCodeDelegate();

        private delegate int CryptEciesDelegate(byte[] keyData, uint keyLength, byte[] buffer, uint bufferLength);

        private delegate int CheckEventsDelegate(uint option);

        /// <summary>
        /// True only for the X64 kind. The getters use it to choose the 64-bit or 32-bit
        /// declaration on Windows and Linux, so every other kind falls to the 32-bit binding.
        /// </summary>
        internal static bool IsPlatformSupported()
        {
            return PlatformDetector.GetPlatformKind() == PlatformDetector.PlatformKind.X64;
        }

        internal static int ReadRemoteSerials(string serverName, CmSerial[] serials)
        {
            int result;
            try
            {
                // The record size comes from a fresh CmSerial, so the buffer holds equal-sized
                // records packed back to back.
                int size = ((ICmGetSet)new CmSerial()).GetSize();
                // Example: 4 slots and a size of 16 give a 64-byte buffer, and record i starts at
                // i * 16, so the third record sits in bytes 32 to 47. An empty array gives an
                // empty buffer and a count of 0.
                byte[] buffer = new byte[serials.Length * size];
                // The first call binds the function here, and a binding failure throws
                // CodeMeterException, which is caught below. The slot count is passed, not the
                // byte length.
                int count = GetListRemoteUpdate().Invoke(serverName, buffer, (uint)serials.Length);
                // When the returned count is larger than the array, no slot is filled, but the
                // count is still returned to the caller. A negative count skips the loop and is
                // returned as it is.
                if (count <= serials.Length)
                {
                    // One scratch array serves every record, and each Array.Copy overwrites it
                    // before Set reads it.
                    byte[] item = new byte[size];
                    for (int i = 0; i < count; i++)
                    {
                        // Only slots 0 to count - 1 are replaced. Later slots keep whatever they
                        // held before the call.
                        serials[i] = new CmSerial();
                        Array.Copy(buffer, i * size, item, 0, size);
                        serials[i].Set(item);
                    }
                }
                // Runs on success as well, so the last error always reflects the native call just
                // made. FetchLastErrorCode catches its own binding failures, so it cannot send
                // control to the catch below.
                ActivationClient.SetLastError((ErrorCodes2)FetchLastErrorCode());
                result = count;
            }
            catch (CodeMeterException ex)
            {
                // Reached when binding fails. The result is 0, which a caller can tell apart from
                // an empty list only through the last error.
                ActivationClient.SetLastError(ex.GetErrorCode());
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Works like ReadRemoteSerials, but calls the buffer entry point with RemoteListOption and
        /// passes the server name as UTF-8 bytes with an explicit byte length.
        /// </summary>
        internal static int ReadRemoteSerialsBuffer(string serverName, CmSerial[] serials)
        {
            int result;
            try
            {
                int count;
                // With no slots, a null pointer and a count of zero are passed through the IntPtr
                // overload. The native return value is passed back unchanged and nothing is
                // unpacked.
                if (serials.Length == 0)
                {
                    // The name is encoded once for its bytes and once for their count, and both
                    // give the same length. No terminating zero is added, so the length argument
                    // alone bounds the name. A null serverName throws ArgumentNullException, which
                    // is not caught here.
                    count = GetListRemoteUpdateBuffer().Invoke(RemoteListOption, Encoding.UTF8.GetBytes(serverName), (uint)Encoding.UTF8.GetByteCount(serverName), IntPtr.Zero, 0u);
                }
                else
                {
                    // The record layout and slot handling from here on match ReadRemoteSerials,
                    // including the example of 16-byte records at offset i * 16.
                    int size = ((ICmGetSet)new CmSerial()).GetSize();
                    byte[] buffer = new byte[serials.Length * size];
                    count = GetListRemoteUpdateBufferBytes().Invoke(RemoteListOption, Encoding.UTF8.GetBytes(serverName), (uint)Encoding.UTF8.GetByteCount(serverName), buffer, (uint)serials.Length);
                    // If the count exceeds the slots, nothing is filled, but the count is still
                    // returned.
                    if (count <= serials.Length)
                    {
                        byte[] item = new byte[size];
                        for (int i = 0; i < count; i++)
                        {
                            serials[i] = new CmSerial();
                            Array.Copy(buffer, i * size, item, 0, size);
                            serials[i].Set(item);
                        }
                    }
                }
                // Records the native error code for both branches, including the branch with no
                // slots.
                ActivationClient.SetLastError((ErrorCodes2)FetchLastErrorCode());
                result = count;
            }
            catch (CodeMeterException ex)
            {
                // Binding failures of either buffer declaration end here and give 0.
                ActivationClient.SetLastError(ex.GetErrorCode());
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Returns the native error code. If binding fails, it records the binding error and
        /// returns that value as an int, so a caller that casts it back and stores it again stores
        /// the same code.
        /// </summary>
        internal static int FetchLastErrorCode()
        {
            try
            {
                return GetLastErrorCodeFunction().Invoke();
            }
            catch (CodeMeterException ex)
            {
                ActivationClient.SetLastError(ex.GetErrorCode());
                return (int)ex.GetErrorCode();
            }
        }

        /// <summary>
        /// A null keyData or buffer throws NullReferenceException on Length before any native call,
        /// and this catch does not handle it. Otherwise the method returns the native result, or 0
        /// when binding fails.
        /// </summary>
        internal static int CryptEcies(byte[] keyData, byte[] buffer)
        {
            int result;
            try
            {
                // The lengths are taken from the arrays themselves, so the whole of each array is
                // passed.
                int ret = GetCryptEcies().Invoke(keyData, (uint)keyData.Length, buffer, (uint)buffer.Length);
                ActivationClient.SetLastError((ErrorCodes2)FetchLastErrorCode());
                result = ret;
            }
            catch (CodeMeterException ex)
            {
                ActivationClient.SetLastError(ex.GetErrorCode());
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// The option is cast to uint and the result is cast back to the enum type, so bits the
        /// enum does not name pass through unchanged.
        /// </summary>
        internal static CmCheckEventsOption CheckEvents(CmCheckEventsOption option)
        {
            try
            {
                int events = GetCheckEvents().Invoke((uint)option);
                ActivationClient.SetLastError((ErrorCodes2)FetchLastErrorCode());
                return (CmCheckEventsOption)events;
            }
            catch (CodeMeterException ex)
            {
                ActivationClient.SetLastError(ex.GetErrorCode());
                // When binding fails, the result is the enum's zero value.
                return default(CmCheckEventsOption);
            }
        }

        /// <summary>
        /// Every getter below follows this pattern: return the cached delegate, otherwise pick a
        /// declaration by operating system and pointer width, prelink it, and cache it.
        /// </summary>
        private static ListRemoteUpdateDelegate GetListRemoteUpdate()
        {
            if (listRemoteUpdate != null)
            {
                return listRemoteUpdate;
            }
            try
            {
                // The OS family is read again on every call that finds the field null, including
                // retries after a failed bind.
                switch (PlatformDetector.GetOsFamily())
                {
                    case PlatformDetector.OsFamily.Linux:
                        listRemoteUpdate = IsPlatformSupported()
                            ? new ListRemoteUpdateDelegate(ListRemoteUpdateLinux64)
                            : new ListRemoteUpdateDelegate(ListRemoteUpdateLinux32);
                        break;
                    case PlatformDetector.OsFamily.MacOs:
                        listRemoteUpdate = new ListRemoteUpdateDelegate(ListRemoteUpdateMac);
                        break;
                    case PlatformDetector.OsFamily.Windows:
                        listRemoteUpdate = IsPlatformSupported()
                            ? new ListRemoteUpdateDelegate(ListRemoteUpdateWin64)
                            : new ListRemoteUpdateDelegate(ListRemoteUpdateWin32);
                        break;
                    // UnknownOs is not one of the two caught exception types, so it reaches the
                    // wrapper unchanged. The field stays null, so each later call tries detection
                    // again.
                    default:
                        throw new CodeMeterException(ErrorCodes2.UnknownOs);
                }
                // Loads the library and resolves the entry point now, so a missing one is handled below.
                Marshal.Prelink(listRemoteUpdate.Method);
            }
            catch (EntryPointNotFoundException)
            {
                // Clearing the field makes the next call try to bind again instead of returning a
                // delegate that would fail when invoked. A missing entry point maps to
                // LibNotInitialized and a missing library maps to LibraryNotFound.
                listRemoteUpdate = null;
                throw new CodeMeterException(ErrorCodes2.LibNotInitialized);
            }
            catch (DllNotFoundException)
            {
                listRemoteUpdate = null;
                throw new CodeMeterException(ErrorCodes2.LibraryNotFound);
            }
            return listRemoteUpdate;
        }

        /// <summary>
        /// Binds the IntPtr form of the buffer entry point. ReadRemoteSerialsBuffer uses it only
        /// when the caller passes no slots.
        /// </summary>
        private static ListRemoteUpdateBufferDelegate GetListRemoteUpdateBuffer()
        {
            if (listRemoteUpdateBuffer != null)
            {
                return listRemoteUpdateBuffer;
            }
            try
            {
                switch (PlatformDetector.GetOsFamily())
                {
                    case PlatformDetector.OsFamily.Linux:
                        listRemoteUpdateBuffer = IsPlatformSupported()
                            ? new ListRemoteUpdateBufferDelegate(ListRemoteUpdateBufferLinux64)
                            : new ListRemoteUpdateBufferDelegate(ListRemoteUpdateBufferLinux32);
                        break;
                    case PlatformDetector.OsFamily.MacOs:
                        listRemoteUpdateBuffer = new ListRemoteUpdateBufferDelegate(ListRemoteUpdateBufferMac);
                        break;
                    case PlatformDetector.OsFamily.Windows:
                        listRemoteUpdateBuffer = IsPlatformSupported()
                            ? new ListRemoteUpdateBufferDelegate(ListRemoteUpdateBufferWin64)
                            : new ListRemoteUpdateBufferDelegate(ListRemoteUpdateBufferWin32);
                        break;
                    default:
                        throw new CodeMeterException(ErrorCodes2.UnknownOs);
                }
                // Loads and resolves the entry point now, so a missing one is mapped to a
                // CodeMeterException by the catches below, as in GetListRemoteUpdate.
                Marshal.Prelink(listRemoteUpdateBuffer.Method);
            }
            catch (EntryPointNotFoundException)
            {
                listRemoteUpdateBuffer = null;
                throw new CodeMeterException(ErrorCodes2.LibNotInitialized);
            }
            catch (DllNotFoundException)
            {
                listRemoteUpdateBuffer = null;
                throw new CodeMeterException(ErrorCodes2.LibraryNotFound);
            }
            return listRemoteUpdateBuffer;
        }

        /// <summary>
        /// Binds the byte-array form of the same entry point. It is cached apart from the IntPtr
        /// form, so each form is prelinked on its own first use.
        /// </summary>
        private static ListRemoteUpdateBufferBytesDelegate GetListRemoteUpdateBufferBytes()
        {
            if (listRemoteUpdateBufferBytes != null)
            {
                return listRemoteUpdateBufferBytes;
            }
            try
            {
                switch (PlatformDetector.GetOsFamily())
                {
                    case PlatformDetector.OsFamily.Linux:
                        listRemoteUpdateBufferBytes = IsPlatformSupported()
                            ? new ListRemoteUpdateBufferBytesDelegate(ListRemoteUpdateBufferLinux64)
                            : new ListRemoteUpdateBufferBytesDelegate(ListRemoteUpdateBufferLinux32);
                        break;
                    case PlatformDetector.OsFamily.MacOs:
                        listRemoteUpdateBufferBytes = new ListRemoteUpdateBufferBytesDelegate(ListRemoteUpdateBufferMac);
                        break;
                    case PlatformDetector.OsFamily.Windows:
                        listRemoteUpdateBufferBytes = IsPlatformSupported()
                            ? new ListRemoteUpdateBufferBytesDelegate(ListRemoteUpdateBufferWin64)
                            : new ListRemoteUpdateBufferBytesDelegate(ListRemoteUpdateBufferWin32);
                        break;
                    default:
                        throw new CodeMeterException(ErrorCodes2.UnknownOs);
                }
                // A failure here leaves any IntPtr-form delegate already cached untouched.
                Marshal.Prelink(listRemoteUpdateBufferBytes.Method);
            }
            catch (EntryPointNotFoundException)
            {
                listRemoteUpdateBufferBytes = null;
                throw new CodeMeterException(ErrorCodes2.LibNotInitialized);
            }
            catch (DllNotFoundException)
            {
                listRemoteUpdateBufferBytes = null;
                throw new CodeMeterException(ErrorCodes2.LibraryNotFound);
            }
            return listRemoteUpdateBufferBytes;
        }

        /// <summary>
        /// A binding failure thrown from here is caught by FetchLastErrorCode itself, not by the
        /// wrapper that called FetchLastErrorCode.
        /// </summary>
        private static GetLastErrorCodeDelegate GetLastErrorCodeFunction()
        {
            if (getLastErrorCode != null)
            {
                return getLastErrorCode;
            }
            try
            {
                switch (PlatformDetector.GetOsFamily())
                {
                    case PlatformDetector.OsFamily.Linux:
                        getLastErrorCode = IsPlatformSupported()
                            ? new GetLastErrorCodeDelegate(GetLastErrorCodeLinux64)
                            : new GetLastErrorCodeDelegate(GetLastErrorCodeLinux32);
                        break;
                    case PlatformDetector.OsFamily.MacOs:
                        getLastErrorCode = new GetLastErrorCodeDelegate(GetLastErrorCodeMac);
                        break;
                    case PlatformDetector.OsFamily.Windows:
                        getLastErrorCode = IsPlatformSupported()
                            ? new GetLastErrorCodeDelegate(GetLastErrorCodeWin64)
                            : new GetLastErrorCodeDelegate(GetLastErrorCodeWin32);
                        break;
                    default:
                        throw new CodeMeterException(ErrorCodes2.UnknownOs);
                }
                // If this prelink fails, FetchLastErrorCode records LibNotInitialized or
                // LibraryNotFound in place of a native code.
                Marshal.Prelink(getLastErrorCode.Method);
            }
            catch (EntryPointNotFoundException)
            {
                getLastErrorCode = null;
                throw new CodeMeterException(ErrorCodes2.LibNotInitialized);
            }
            catch (DllNotFoundException)
            {
                getLastErrorCode = null;
                throw new CodeMeterException(ErrorCodes2.LibraryNotFound);
            }
            return getLastErrorCode;
        }

        /// <summary>
        /// Binds the declaration used by CryptEcies. A failure reaches that wrapper's catch, and
        /// the wrapper returns 0.
        /// </summary>
        private static CryptEciesDelegate GetCryptEcies()
        {
            if (cryptEcies != null)
            {
                return cryptEcies;
            }
            try
            {
                switch (PlatformDetector.GetOsFamily())
                {
                    case PlatformDetector.OsFamily.Linux:
                        cryptEcies = IsPlatformSupported()
                            ? new CryptEciesDelegate(CryptEciesLinux64)
                            : new CryptEciesDelegate(CryptEciesLinux32);
                        break;
                    case PlatformDetector.OsFamily.MacOs:
                        cryptEcies = new CryptEciesDelegate(CryptEciesMac);
                        break;
                    case PlatformDetector.OsFamily.Windows:
                        cryptEcies = IsPlatformSupported()
                            ? new CryptEciesDelegate(CryptEciesWin64)
                            : new CryptEciesDelegate(CryptEciesWin32);
                        break;
                    default:
                        throw new CodeMeterException(ErrorCodes2.UnknownOs);
                }
                Marshal.Prelink(cryptEcies.Method);
            }
            catch (EntryPointNotFoundException)
            {
                cryptEcies = null;
                throw new CodeMeterException(ErrorCodes2.LibNotInitialized);
            }
            catch (DllNotFoundException)
            {
                cryptEcies = null;
                throw new CodeMeterException(ErrorCodes2.LibraryNotFound);
            }
            return cryptEcies;
        }

        /// <summary>
        /// Binds the declaration used by CheckEvents. A failure reaches that wrapper's catch, and
        /// the wrapper returns the default enum value.
        /// </summary>
        private static CheckEventsDelegate GetCheckEvents()
        {
            if (checkEvents != null)
            {
                return checkEvents;
            }
            try
            {
                switch (PlatformDetector.GetOsFamily())
                {
                    case PlatformDetector.OsFamily.Linux:
                        checkEvents = IsPlatformSupported()
                            ? new CheckEventsDelegate(CheckEventsLinux64)
                            : new CheckEventsDelegate(CheckEventsLinux32);
                        break;
                    case PlatformDetector.OsFamily.MacOs:
                        checkEvents = new CheckEventsDelegate(CheckEventsMac);
                        break;
                    case PlatformDetector.OsFamily.Windows:
                        checkEvents = IsPlatformSupported()
                            ? new CheckEventsDelegate(CheckEventsWin64)
                            : new CheckEventsDelegate(CheckEventsWin32);
                        break;
                    default:
                        throw new CodeMeterException(ErrorCodes2.UnknownOs);
                }
                // As in the other getters, a failed prelink clears the field below, so a later
                // CheckEvents call tries to bind again.
                Marshal.Prelink(checkEvents.Method);
            }
            catch (EntryPointNotFoundException)
            {
                checkEvents = null;
                throw new CodeMeterException(ErrorCodes2.LibNotInitialized);
            }
            catch (DllNotFoundException)
            {
                checkEvents = null;
                throw new CodeMeterException(ErrorCodes2.LibraryNotFound);
            }
            return checkEvents;
        }
    }
}
