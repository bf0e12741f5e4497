/*
 * Wraps a native licensing library, declaring each entry point once for the 32-bit and once for
 * the 64-bit library and picking one at run time by Environment.Is64BitProcess. The public query
 * methods switch the process-wide working directory to SharedResources.LicenseDllPath around the
 * native call and set the previous directory back afterwards, so other threads see the change
 * while a call runs. Exceptions and failed calls become null, an FTConst error string, 0, or -1
 * with zeroed outputs, depending on the method. Static state carries across calls: GetInfoChecked
 * with n below 1 sets infoMode, which changes how later calls with n equal to 1 query.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace GalriVia
{
	public static partial class _c273_
	{
		/// <summary>
		/// Each member is a single bit. GetEditionCode and GetLicenseKindCode test a combined value
		/// against masks built from these bits.
		/// </summary>
		public enum _f45f8_
		{
			LIC_OA_FLUIDDRAW_P5 = 1 << 0,
			LIC_OA_FLUIDSIM5_PRO = 1 << 1,
			LIC_OA_FLUIDSIM5_ENT = 1 << 2,
			LIC_OA_FLUIDSIM5_P = 1 << 3, /* SE Pro online activated */
			LIC_WK_FLUIDSIM5_P = 1 << 4, /* SE Pro floating WorkCopy */
			LIC_CM_FLUIDSIM5_P = 1 << 5, /* SE Pro floating connected */
			LIC_CMA_FLUIDSIM5_P = 1 << 6, /* SE Pro floating in Maintenance */
			LIC_HU_FLUIDSIM5_P = 1 << 19, /* SE Pro floating prohibited */

			LIC_OA_FLUIDSIM5_H = 1 << 7, /* SE Enterprise online activated */
			LIC_WK_FLUIDSIM5_H = 1 << 8, /* SE Enterprise floating WorkCopy */
			LIC_CM_FLUIDSIM5_H = 1 << 9, /* SE Enterprise floating connected */
			LIC_CMA_FLUIDSIM5_H = 1 << 10, /* SE Enterprise floating in Maintenance */
			LIC_HU_FLUIDSIM5_H = 1 << 20, /* SE Enterprise floating prohibited */

			LIC_OA_FLUIDSIM5_E = 1 << 11, /* SE Enterprise+ online activated */
			LIC_WK_FLUIDSIM5_E = 1 << 12, /* SE Enterprise+ floating WorkCopy */
			LIC_CM_FLUIDSIM5_E = 1 << 13, /* SE Enterprise+ floating connected */
			LIC_CMA_FLUIDSIM5_E = 1 << 14, /* SE Enterprise+ floating in Maintenance */
			LIC_HU_FLUIDSIM5_E = 1 << 21, /* SE Enterprise+ floating prohibited */

			LIC_OA_FLUIDSIM5_A = 1 << 15, /* Apprentice online activated */
			LIC_WK_FLUIDSIM5_A = 1 << 16, /* Apprentice floating WorkCopy */
			LIC_CM_FLUIDSIM5_A = 1 << 17, /* Apprentice floating connected */
			LIC_CMA_FLUIDSIM5_A = 1 << 18, /* Apprentice floating in Maintenance */
			LIC_HU_FLUIDSIM5_A = 1 << 22, /* Apprentice floating prohibited */

			LIC_OA_FLUIDDRAW_P5_EDU = 1 << 23, // EDU
			LIC_CM_FLUIDSIM_MECLAB = 1 << 24,
			LIC_HU_FLUIDSIM_MECLAB = 1 << 25
		}

		public enum _f45f9_
		{
			None = 0,
			PRODUCT_TYPE_365_UFC = 306,
			PRODUCT_TYPE_365_OLD_FC = 206,
			PRODUCT_TYPE_PERMANENT_7_UFC = 107,
			PRODUCT_TYPE_PERMANENT_7_OLD_FC = 7,
			PRODUCT_TYPE_TEST_UFC = 706,
			PRODUCT_TYPE_EDU_UFC = 506
		}

    #region 32bit_19
    /// <summary>
    /// get the information about the concrete license
    /// </summary>
    /// <param name="product"></param>
    /// <param name="versionAndProductType"></param>
    /// <returns></returns>
    [DllImport("ftprof32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetInfoT")]
		public static extern IntPtr GetInfoT_32(uint product, int versionAndProductType);
		[DllImport("ftprof32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetInfo")]
		private static extern IntPtr GetInfoDLL_32([MarshalAs(UnmanagedType.LPStr)] string str,
			[MarshalAs(UnmanagedType.LPStr)] string server, int n);
		[DllImport("ftprof32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetInfoW")]
		private static extern int GetInfoW2_32([MarshalAs(UnmanagedType.LPStr)] string str, int n,
			[Out] Byte[] buffer);

    /// <summary>
    /// Uses the same native GetInfo entry as GetInfoDLL_32 but marshals the first argument as a
    /// byte array passed in and out, so the native side can write into the caller's buffer.
    /// </summary>
    [DllImport("ftprof32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetInfo")]
    private static extern IntPtr GetInfo3Str_32([In, Out] Byte[] buffer,[MarshalAs(UnmanagedType.LPStr)] string server, int arg);

    [DllImport("ftprof32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "writeAllLicenseInfos")]
    public static extern int writeAllLicenseInfos_32(int product, [MarshalAs(UnmanagedType.LPStr)] string xml_path);

    [DllImport("ftprof32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "writeAllLicenseInfos2")]
    public static extern int writeAllLicenseInfos2_32(int product, int lic6, [MarshalAs(UnmanagedType.LPStr)] string xml_path);

    [DllImport("ftprof32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "getLicenseInfoQuick")]
		private static extern int GetLicenseInfoQuick_32(int product, int submodule, 
			[MarshalAs(UnmanagedType.LPStr)] string serverNameOrIp, out int totalLicenses, out int usedLicenses, 
			out uint errStatus, out uint Serial);
		//@int getLicenseInfoAll(int productCode, int submodule, const char* serverNameOrIp, int* totalLicenses, int* usedLicenses, int* errStatus, unsigned int* serial)
		[DllImport("ftprof32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "getLicenseInfoAll")]
		private static extern int GetLicenseInfoAll_32(int product, int submodule, 
			[MarshalAs(UnmanagedType.LPStr)] string serverNameOrIp, out int totalLicenses, out int usedLicenses, 
			out uint errStatus, out uint Serial);
		#endregion

		#region 64_bit
		/// <summary>
		/// These mirror the 32-bit declarations, because a process can load only a library of its
		/// own bitness; each wrapper below chooses one set at run time.
		/// </summary>
		[DllImport("ftprof64.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetInfoT")]
		public static extern IntPtr GetInfoT_64(uint product, int versionAndProductType);
		[DllImport("ftprof64.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetInfo")]
		private static extern IntPtr GetInfoDLL_64([MarshalAs(UnmanagedType.LPStr)] string str,
			[MarshalAs(UnmanagedType.LPStr)] string server, int n);
		[DllImport("ftprof64.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetInfoW")]
		private static extern int GetInfoW2_64([MarshalAs(UnmanagedType.LPStr)] string str, int n,
			[Out] Byte[] buffer);
		/// <summary>
		/// GetInfoW2 passes the string as UTF-16 (LPWStr) rather than ANSI; the GetInfoW2 wrapper
		/// tries it before the ANSI GetInfoW entry.
		/// </summary>
		[DllImport("ftprof32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetInfoW2")]
		public static extern int GetInfoW2w_32([MarshalAs(UnmanagedType.LPWStr)] string str, int n,
			[Out] Byte[] buffern);
		[DllImport("ftprof64.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetInfoW2")]
		public static extern int GetInfoW2w_64([MarshalAs(UnmanagedType.LPWStr)] string str, int n,
			[Out] Byte[] buffern);
    [DllImport("ftprof64.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetInfo")]
    private static extern IntPtr GetInfo3Str_64([In, Out] Byte[] buffer, [MarshalAs(UnmanagedType.LPStr)] string server, int arg);
    [DllImport("ftprof64.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "writeAllLicenseInfos")]
    public static extern int writeAllLicenseInfos_64(int product, [MarshalAs(UnmanagedType.LPStr)] string xml_path);
    [DllImport("ftprof64.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "writeAllLicenseInfos2")]
    public static extern int writeAllLicenseInfos2_64(int product, int lic6, [MarshalAs(UnmanagedType.LPStr)] string xml_path);
    [DllImport("ftprof64.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "getLicenseInfoQuick")]
		private static extern int GetLicenseInfoQuick_64(int product, int submodule,
			[MarshalAs(UnmanagedType.LPStr)] string serverNameOrIp, out int totalLicenses, out int usedLicenses,
			out uint errStatus, out uint Serial);
		//@int getLicenseInfoAll(int productCode, int submodule, const char* serverNameOrIp, int* totalLicenses, int* usedLicenses, int* errStatus, unsigned int* serial)
		[DllImport("ftprof64.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "getLicenseInfoAll")]
		private static extern int GetLicenseInfoAll_64(int product, int submodule,
			[MarshalAs(UnmanagedType.LPStr)] string serverNameOrIp, out int totalLicenses, out int usedLicenses,
			out uint errStatus, out uint Serial);
    #endregion


    private static int floatingLicenseCode = 103490; //  fluidDraw floating license
    /// <summary>
    /// Evaluates to 6002470. The Alt fields start equal to these codes, so each Alt id string
    /// matches its main id.
    /// </summary>
    private static int fdp5LicenseCode = 6002 * 1000 + 470; // FDP5
    private static int floatingLicenseCodeAlt = floatingLicenseCode;
    private static int fdp5LicenseCodeAlt = fdp5LicenseCode;
    public static string FloatingLicenseId = floatingLicenseCode.ToString();
		public static string Fdp5LicenseId = fdp5LicenseCode.ToString();
		public static string FloatingLicenseIdAlt = floatingLicenseCodeAlt.ToString();
		public static string Fdp5LicenseIdAlt = fdp5LicenseCodeAlt.ToString();
		public static string EduLicenseId = "EDU";

		private static int licenseValue1 = 0;
		private static int licenseValue2 = 0;
		private static int licenseValue3 = 0;

		/// <summary>
		/// Uses exact, case-sensitive string equality against the five id strings; a null ret
		/// matches none and gives false.
		/// </summary>
		public static bool IsKnownLicenseId(string ret, int mode)
		{
			return (ret == FloatingLicenseId || ret == Fdp5LicenseId || ret == EduLicenseId || ret == FloatingLicenseIdAlt || ret == Fdp5LicenseIdAlt);
		}

		public static int InfoKey64 = 57707;
		public static int InfoKey32 = 32424; // for 32 bit programs
		/// <summary>
		/// Chosen by process bitness. Callers XOR it with an index, as the buffer size in
		/// GetInfoBuffer and as the native argument in QueryLicenseInfo.
		/// </summary>
		public static int InfoKey
		{
			get
			{
				return Environment.Is64BitProcess ? InfoKey64 : InfoKey32;
			}
		}
		public static int InfoIndexMax = 7;
    public static bool SetLicenseFlag = false;
    public static bool SecureTransferDone = false;

		/// <summary>
		/// Returns null both when the native call yields a null pointer and when it throws, so
		/// callers cannot tell the two apart; the text is read as ANSI.
		/// </summary>
		public static string GetInfoT(uint product, int versionAndProductType)
		{
			try
			{
				var ptr = Environment.Is64BitProcess ?
					GetInfoT_64(product, versionAndProductType) : GetInfoT_32(product, versionAndProductType);
				if (ptr == IntPtr.Zero) return null;
				return Marshal.PtrToStringAnsi(ptr);
			}
			catch { }
			return null;
		}

		/// <summary>
		/// This wrapper and the others below it that take no directory switch only forward to the
		/// declaration matching the process bitness.
		/// </summary>
		private static IntPtr GetInfo(string str, string server, int n)
		{
			if (Environment.Is64BitProcess)
				return GetInfoDLL_64(str, server, n);
			return GetInfoDLL_32(str, server, n);
		}

		/// <summary>
		/// Tries the wide-string entry first and keeps its result only when it is positive and the
		/// native side wrote a nonzero first byte. Otherwise, or when that entry throws (for
		/// example because the loaded library lacks it), it calls the ANSI entry with the same
		/// arguments.
		/// </summary>
		private static int GetInfoW2(string str, int n, Byte[] buffer)
		{
			int rett = 0;
			try
			{
				try
				{
					if (Environment.Is64BitProcess)
						rett = GetInfoW2w_64(str, n, buffer);
					else
						rett = GetInfoW2w_32(str, n, buffer);
					if (rett > 0)
						if (buffer[0] > 0) return rett;
				}
				catch { }
				int ret;
				if (Environment.Is64BitProcess) ret = GetInfoW2_64(str, n, buffer);
				else ret = GetInfoW2_32(str, n, buffer);
				return ret;			
			}
			catch { }
			// Reached only if the ANSI fallback throws; it returns the wide attempt's result,
			// which is 0 if that attempt threw too.
			return rett;
		}

    private static IntPtr GetInfo3Str(Byte[] buffer, string server, int arg)
    {
      if (Environment.Is64BitProcess)
        return GetInfo3Str_64(buffer, server, arg);
      return GetInfo3Str_32(buffer, server, arg);
    }

    public static int writeAllLicenseInfos(int product, string xml_path)
    {
      if (Environment.Is64BitProcess) return writeAllLicenseInfos_64(product, xml_path);
      else return writeAllLicenseInfos_32(product, xml_path);
    }
    public static int writeAllLicenseInfos2(int product, int lic6, string xml_path)
    {
      if (Environment.Is64BitProcess) return writeAllLicenseInfos2_64(product, lic6, xml_path);
      else return writeAllLicenseInfos2_32(product, lic6, xml_path);
    }
    private static int GetLicenseInfoQuick(int product, int submodule,
			 string serverNameOrIp, out int totalLicenses, out int usedLicenses,
			 out uint errStatus, out uint Serial)
		{
			if (Environment.Is64BitProcess)
				return GetLicenseInfoQuick_64(product, submodule, serverNameOrIp, out totalLicenses, out usedLicenses, out errStatus, out Serial);
			return GetLicenseInfoQuick_32(product, submodule, serverNameOrIp, out totalLicenses, out usedLicenses, out errStatus, out Serial);
		}

		public static int LicenseValue1 { set { licenseValue1 = value; } }
		public static int LicenseValue2 { set { licenseValue2 = value; } }
		public static int LicenseValue3 { set { licenseValue3 = value; } }
		private static int infoMode = 0;
		/// <summary>
		/// Reads the native return as an ANSI string; whatever the native side writes into buffer
		/// stays with the caller.
		/// </summary>
		private static string GetInfo3(Byte[] buffer, string server, int arg)
		{
			IntPtr pstr = GetInfo3Str(buffer, server, arg);
			if (pstr == IntPtr.Zero) return null;
			return Marshal.PtrToStringAnsi(pstr);
		}

		private static string GetInfoString(string str, string server, int n)
		{
			IntPtr pstr = GetInfo(str, server, n);
			if (pstr == IntPtr.Zero) return null;
			return Marshal.PtrToStringAnsi(pstr);
		}

		/// <summary>
		/// With n equal to 1 the result must parse as a long; otherwise the exception is caught and
		/// the final call below queries again. An n below 1 first records a mode, and any other n
		/// goes straight to the final call.
		/// </summary>
		private static string GetInfoChecked(string str, string server, int n)
		{
			try
			{
				if (n == 1)
				{
					// A mode set by an earlier call with n below 1 makes this query pass
					// -infoMode; after a call with n = -3, this one asks with -3.
					if (infoMode > 0)
					{
						var ret1 = GetInfoString(str, server, -infoMode);
						// A result containing ";AD" is returned whole unless ShowFullLicenseId is
						// set. When it is set, only the text before the first ';' is kept and
						// validated.
						if (ret1 != null && ret1.Contains(";AD"))
						{
							if (!SharedResources.ShowFullLicenseId)
								return ret1;
							ret1 = ret1.Split(';')[0];
						}
						if (ret1 != FTConst.LicenseError)
						{
							// Parsed only to validate the digits; a non-numeric or null result
							// throws here and is retried by the final call.
							var conv = long.Parse(ret1);
							return ret1;
						}
						return ret1;
					}
					var ret = GetInfoString(str, server, n);
					if (ret != FTConst.LicenseError)
					{
						var conv = long.Parse(ret);
						return ret;
					}
					return ret;
				}
				// Records -n for later n = 1 calls and swaps str for the program language value; n
				// = 0 resets infoMode, so n = 1 calls go back to the plain query.
				if (n < 1)
				{
					str = SharedResources.language_program.ToString();
					infoMode = -n;
				}
			}
			catch { }
			// Reached for any n other than 1, and for n = 1 when validation threw; n is passed
			// unchanged.
			return GetInfoString(str, server, n);
		}

    private static int GetLicenseInfoAll(int product, int submodule,
			string serverNameOrIp, out int totalLicenses, out int usedLicenses,
			out uint errStatus, out uint Serial)
		{
			if (Environment.Is64BitProcess)
				return GetLicenseInfoAll_64(product, submodule, serverNameOrIp, out totalLicenses, out usedLicenses, out errStatus, out Serial);
			return GetLicenseInfoAll_32(product, submodule, serverNameOrIp, out totalLicenses, out usedLicenses, out errStatus, out Serial);
		}

		/// <summary>
		/// Three specific codes have their own names; every other value, including 0, gets the
		/// default name.
		/// </summary>
		public static string GetProductName(int num)
		{
			if (num == 8085497)
				return "FluidDraw 365 Subscription";
			if (num == 8085494)
				return "FluidDraw 365 Trial";
			if (num == 8085495)
				return "FluidDraw 365 Educational";
			return "FluidDraw P7";
		}
		/// <summary>
		/// Masks are tested in order and the first hit wins. For example, LIC_CM_FLUIDSIM5_H (1
		/// &lt;&lt; 9 = 0x200) misses 7 and 0x80078 but hits 0x100780, giving "H". Each of the next
		/// four masks covers one edition's online, work-copy, connected, maintenance and prohibited
		/// bits; the EDU bit alone gives "?".
		/// </summary>
		public static string GetEditionCode(int num)
		{
			if ((num & 7) > 0)
				return "FDP5";
			if ((num & 0x80078) > 0)
				return "P";
			if ((num & 0x100780) > 0)
				return "H";
			if ((num & 0x207800) > 0)
				return "E";
			if ((num & 0x478000) > 0)
				return "A";
			if ((num & 0x3000000) > 0)
				return "M";
			return "?";
		}
		/// <summary>
		/// Uses the same first-hit order. LIC_WK_FLUIDSIM5_E (1 &lt;&lt; 12 = 0x1000) misses 0x8889
		/// and hits 0x11110, giving "Wk". Bits outside all four masks, such as the maintenance
		/// bits, give "?".
		/// </summary>
		public static string GetLicenseKindCode(int num)
		{
			if ((num & 0x8889) > 0)
				return "OA";
			if ((num & 0x11110) > 0)
				return "Wk";
			if ((num & 0x1022222) > 0)
				return "CM";
			if ((num & 0x2780000) > 0)
				return "HU";
			return "?";
		}


		/// <summary>
		/// Ids containing '-' come back unchanged. Otherwise each of the first eight digits d
		/// becomes 9 - d, and the first eight digits read as a number, modulo 937, are appended:
		/// "12345678" gives "87654321" + "703". Characters after the eighth are dropped. A null,
		/// short or non-digit id throws inside the try, so the input is returned as given.
		/// </summary>
		public static string DecodeLicenseId(string licenseId)
		{
			try
			{
				if (!licenseId.Contains("-"))
				{
					string new_id = "";
					for (int i = 0; i < 8; i++)
					{
						new_id += (9 - int.Parse(licenseId[i] + "")).ToString();
					}
					new_id += (int.Parse(licenseId.Substring(0, 8)) % 937);
					licenseId = new_id;
				}
			}
			catch { }
			return licenseId;
		}

		/// <summary>
		/// Calls with n = 6 or 7 run in the current directory; all others switch to the license
		/// library folder first. Any exception, including one from the switch, returns
		/// FTConst.LicenseError, and the previous directory is restored in both cases.
		/// </summary>
		public static string GetTeldevelInfo(string str, int n)
		{
			string ret = "";
			string currdir = Directory.GetCurrentDirectory();
			try
			{
				if (n != 6 && n != 7)
					Directory.SetCurrentDirectory(SharedResources.LicenseDllPath);
				ret = GetInfoChecked(str, null, n);
			}
      catch
			{
				ret = FTConst.LicenseError;
			}
			Directory.SetCurrentDirectory(currdir);
			return ret;
		}

		/// <summary>
		/// Unlike the overload without a server, this one always switches directory and maps
		/// exceptions to FTConst.LicenseServerError.
		/// </summary>
		public static string GetTeldevelInfo(string str, string server, int n)
		{
			string ret = "";
			string currdir = Directory.GetCurrentDirectory();
			try
			{
				Directory.SetCurrentDirectory(SharedResources.LicenseDllPath);
				// An empty server name reaches the native side as a null pointer rather than an
				// empty string.
				if (String.IsNullOrEmpty(server))
					server = null;
				ret = GetInfoChecked(str, server, n);
      }
			catch
			{
				ret = FTConst.LicenseServerError;
			}
			Directory.SetCurrentDirectory(currdir);
			return ret;
		}

		public static Byte[] GetInfoBuffer(string str, int n)
		{
			// The length is InfoKey XOR n, allocated before the try, so an n that makes it
			// negative throws to the caller; n = 0 gives exactly InfoKey bytes.
			Byte[] buffer = new Byte[InfoKey ^ n];
			string currdir = Directory.GetCurrentDirectory();
			try
			{
				Directory.SetCurrentDirectory(SharedResources.LicenseDllPath);
				// The native result is XOR-ed with InfoKey. Below 1, the call is retried once with
				// the short path form of str from GetShortPathName, and the retry's result is not
				// checked.
				if ((GetInfoW2(str, n, buffer) ^ InfoKey) < 1)
				{
					char[] path_extended = new char[256];
					GalriVia.OS.NativeMethods.GetShortPathName(str, path_extended, path_extended.Length);
					str = new string(path_extended);
					GetInfoW2(str, n, buffer);
				}
			}
			catch { }
			Directory.SetCurrentDirectory(currdir);
			return buffer;
		}

    /// <summary>
    /// Retrieves the license info into the given buffer.
    /// </summary>
    /// <param name="buffer"> Out write </param>
    /// <param name="n"> the index </param>
    /// <returns></returns>
    public static Byte[] FillLicenseInfo(Byte[] buffer, int n)
    {
      // Fills the caller's buffer in place through the buffer-taking GetInfo entry with no server.
      // The returned string is discarded, and the same array comes back whether or not the call
      // succeeded.
      string currdir = Directory.GetCurrentDirectory();
      try
      {
        Directory.SetCurrentDirectory(SharedResources.LicenseDllPath);
        GetInfo3(buffer, null, n);
      }
      catch { }
      Directory.SetCurrentDirectory(currdir);
      return buffer;
    }

    /// <summary>
    /// The concrete information retrival: the type of license should be provided.
    /// </summary>
    /// <param name="product"></param>
    /// <param name="version"></param>
    /// <param name="serverNameOrIp"></param>
    /// <param name="totalLicenses"></param>
    /// <param name="usedLicenses"></param>
    /// <param name="errStatus"></param>
    /// <param name="Serial"></param>
    /// <returns></returns>
    public static int GetLicenseInfo(int product, int version, string serverNameOrIp,
			 out int totalLicenses, out int usedLicenses,
			 out uint errStatus, out uint Serial)
		{
			var currdir = Directory.GetCurrentDirectory();

			try
			{
				try
				{
					// The switch is attempted only when inst_path is set, and a failed switch is
					// ignored, so the query still runs in the current directory.
					if (SharedResources.inst_path != null)
						Directory.SetCurrentDirectory(SharedResources.LicenseDllPath);
				}
				catch { }
				// QueryAllLicenseInfo selects getLicenseInfoAll over getLicenseInfoQuick; both
				// take identical arguments.
				if (SharedResources.QueryAllLicenseInfo)
					return GetLicenseInfoAll(product, version, serverNameOrIp, out totalLicenses, out usedLicenses, out errStatus, out Serial);
				return GetLicenseInfoQuick(product, version, serverNameOrIp, out totalLicenses, out usedLicenses, out errStatus, out Serial);
			}
			catch
			{
				// Out parameters must be assigned on every path, so a failed call reports zeros
				// and returns -1.
				totalLicenses = 0;
				usedLicenses = 0;
				errStatus = 0;
				Serial = 0;
				return -1;
			}
			finally
			{
				// Restores the directory after a normal return and after the catch alike.
				Directory.SetCurrentDirectory(currdir);
			}
		}


    /// <summary>
    /// Real Retrieve of License Info
    /// </summary>
    /// <param name="str"></param>
    /// <param name="buffer"> the memory where the license encodung result to be saved</param>
    /// <param name="n"></param>
    /// <returns></returns>
    public static int QueryLicenseInfo(string str, Byte[] buffer, int n)
		{
			int ret = 0;
			var currdir = Directory.GetCurrentDirectory();
			try
			{
				Directory.SetCurrentDirectory(SharedResources.LicenseDllPath);
				// The index is sent as InfoKey XOR -n; for n = 1 that is InfoKey XOR -1, the
				// bitwise complement of InfoKey. The method returns the native result, or 0 if
				// anything throws.
				ret = GetInfoW2(str, InfoKey ^ -n, buffer);
			}
			catch { }
			Directory.SetCurrentDirectory(currdir);
			return ret;
		}
  }
}
