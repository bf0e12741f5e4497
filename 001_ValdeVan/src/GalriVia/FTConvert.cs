/*
 * Static helpers fall into two groups. The first binds native simulation functions by name from a
 * simcore DLL on first use and caches the resulting delegates. The second converts numbers between
 * units of many physical quantities. Every unit quantity follows one pattern: a display list, a
 * case-sensitive check, a trimmed case-insensitive parser with a fallback unit, a unit-to-text
 * mapping, and a pair of scalings to and from a fixed base unit that Value2Value chains together.
 * The native wrappers all switch the process-wide working directory to SharedResources.ASdir while
 * binding, restore it afterwards, and return 0.0 while nothing could be bound. Text helpers at the
 * end cover code page round trips, escape decoding, natural sort keys, hex and Base64.
 */
using static GalriVia.FTComponent;
using FTGauge;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;


namespace GalriVia
{
    public static partial class FTConvert
    {
        /// <summary>
        /// Lower bound used by ConvertCompareValueToRad when it clamps. Any value at or below
        /// -0.999 is replaced by this constant.
        /// </summary>
        public const double e_10 = -0.999;

        #region Stribeck function

        /// <summary>
        /// The same native export is imported from two differently named DLLs. P/Invoke loads a DLL
        /// only when its extern is first called, so the DLL for the other bitness is never touched
        /// as long as calls go through GetMoFnHandle.
        /// </summary>
        [DllImport("simcore64.dll", EntryPoint = "getMoFnHandle", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetMoFnHandle_64([MarshalAs(UnmanagedType.LPStr)] string moFnName);
        /// <summary>
        /// 32-bit twin of the import above. In both, the name is marshaled as a null-terminated
        /// ANSI char pointer because of LPStr.
        /// </summary>
        [DllImport("simcore32.dll", EntryPoint = "getMoFnHandle", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetMoFnHandle_32([MarshalAs(UnmanagedType.LPStr)] string moFnName);

        /// <summary>
        /// Returns the native address for a qualified function name; callers treat IntPtr.Zero as
        /// "not found". If the DLL itself cannot be loaded, P/Invoke throws DllNotFoundException
        /// (or EntryPointNotFoundException for a missing export), and that propagates here
        /// unchanged, to be swallowed by each wrapper's catch.
        /// </summary>
        static IntPtr GetMoFnHandle(string moFnName)
        {
            IntPtr fnPtr;
            // Process bitness decides, not OS bitness: a 32-bit process on a 64-bit Windows calls
            // simcore32.dll.
            if (Environment.Is64BitProcess)
            {
                fnPtr = GetMoFnHandle_64(moFnName);
            }
            else
            {
                fnPtr = GetMoFnHandle_32(moFnName);
            }
            return fnPtr;
        }

        /// <summary>
        /// Managed signature for the native friction function. The calling convention must match
        /// the export, and the parameter order here is exactly the order the native code receives.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate double StribeckFrictionFn(double v, double F_B, double F_M, double F_V, double v_M);
        /// <summary>
        /// Cached delegate; it stays null until a lookup succeeds. Nothing in this file resets it,
        /// so once bound it is used for every later call.
        /// </summary>
        private static StribeckFrictionFn StribeckFriction = null;

        /// <summary>
        /// Calls the native Stribeck friction function for speed v and the four parameters, binding
        /// it lazily. The fast path returns straight from the cache. Otherwise the lookup runs, and
        /// if it still fails the result is 0.0, which callers cannot tell apart from a real zero
        /// friction. Every later call then repeats the lookup until one succeeds.
        /// </summary>
        public static double StribeckFriction_v(double v, double F_B, double F_M, double F_V, double v_M)
        {
            if (StribeckFriction != null)
            {
                return StribeckFriction(v, F_B, F_M, F_V, v_M);
            }

            if (StribeckFriction == null)
            {
                // Saved so the process-wide working directory can be put back whether or not the
                // lookup throws.
                string currDir = Directory.GetCurrentDirectory();
                try
                {
                    // The current directory is shared by the whole process, so other threads see
                    // ASdir until the restore below. Windows' standard DLL search order includes
                    // the current directory, which affects where simcore and its dependencies are
                    // found on first load.
                    Directory.SetCurrentDirectory(SharedResources.ASdir);

                    // The name must match the export's qualified name inside the native library
                    // exactly. A zero handle leaves the cache null and falls through to the 0.0
                    // result.
                    IntPtr stribeckPtr = GetMoFnHandle("ASLIB.Functions.StribeckFriction");
                    if (stribeckPtr != IntPtr.Zero)
                    {
                        // GetDelegateForFunctionPointer wraps the raw address with the Cdecl
                        // signature. Storing the delegate in the static field is what lets the
                        // fast path hit on later calls.
                        StribeckFriction = (StribeckFrictionFn)Marshal.GetDelegateForFunctionPointer(stribeckPtr, typeof(StribeckFrictionFn));
                    }

                }
                catch { }
                // Runs after the catch-all, so the directory is restored even when ASdir is
                // missing or the DLL fails to load. An exception from this restore itself reaches
                // the caller.
                Directory.SetCurrentDirectory(currDir);
            }

            if (StribeckFriction != null)
            {
                return StribeckFriction(v, F_B, F_M, F_V, v_M);
            }

            // Fallback for a failed binding; the cache is still null, so the next call tries
            // again.
            return 0.0;
        }

        /// <summary>
        /// Signature for the F_V variant. It takes a force F first and has no F_V parameter, unlike
        /// StribeckFrictionFn, so the two are not interchangeable.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate double StribeckFrictionF_V(double F, double v, double F_B, double F_M, double v_M);
        /// <summary>
        /// Cache for the F_V variant, independent of StribeckFriction; one failing lookup does not
        /// affect the other.
        /// </summary>
        private static StribeckFrictionF_V F_V_V = null;

        /// <summary>
        /// Same lazy bind, call or 0.0 pattern as StribeckFriction_v, aimed at the
        /// StribeckFrictionF_V export. F, v, F_B, F_M and v_M are passed through in that order
        /// without any checks.
        /// </summary>
        public static double StribeckFriction_F_v(double F, double v, double F_B, double F_M, double v_M)
        {
            if (F_V_V != null)
            {
                return F_V_V(F, v, F_B, F_M, v_M);
            }

            if (F_V_V == null)
            {
                string currDir = Directory.GetCurrentDirectory();
                try
                {
                    Directory.SetCurrentDirectory(SharedResources.ASdir);

                    // Looked up under its own export name; a miss leaves F_V_V null and this
                    // method returns 0.0.
                    IntPtr stribeckPtr = GetMoFnHandle("ASLIB.Functions.StribeckFrictionF_V");

                    if (stribeckPtr != IntPtr.Zero)
                    {
                        F_V_V = (StribeckFrictionF_V)Marshal.GetDelegateForFunctionPointer(stribeckPtr, typeof(StribeckFrictionF_V));
                    }

                }
                catch { }
                Directory.SetCurrentDirectory(currDir);
            }

            if (F_V_V != null)
            {
                return F_V_V(F, v, F_B, F_M, v_M);
            }

            return 0.0;
        }

        #endregion

        #region Heuristic functions

        /// <summary>
        /// One-argument signature shared by seven cached functions in this file: the three F_B, F_M
        /// and F_V heuristics and the four pneumatic reference values further down.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate double F_BMV_heurFn(double d);
        /// <summary>
        /// Each heuristic has its own cache slot, so an export missing for one of them does not
        /// prevent the others from binding.
        /// </summary>
        private static F_BMV_heurFn F_B_heur = null;
        private static F_BMV_heurFn F_M_heur = null;
        private static F_BMV_heurFn F_V_heur = null;

        /// <summary>
        /// Evaluates the native F_B_heur at d. It binds on first call, caches the delegate and
        /// returns 0.0 while the export cannot be resolved.
        /// </summary>
        public static double F_B_heur_d(double d)
        {
            if (F_B_heur != null)
            {
                return F_B_heur(d);
            }

            if (F_B_heur == null)
            {
                string currDir = Directory.GetCurrentDirectory();
                try
                {
                    Directory.SetCurrentDirectory(SharedResources.ASdir);

                    // Export name for this wrapper. The three heuristic wrappers differ only in
                    // this string and in the field they fill.
                    IntPtr heurPtr = GetMoFnHandle("ASLIB.Functions.F_B_heur");
                    if (heurPtr != IntPtr.Zero)
                    {
                        F_B_heur = (F_BMV_heurFn)Marshal.GetDelegateForFunctionPointer(heurPtr, typeof(F_BMV_heurFn));
                    }

                }
                catch { }
                Directory.SetCurrentDirectory(currDir);
            }

            if (F_B_heur != null)
            {
                return F_B_heur(d);
            }

            return 0.0;
        }

        /// <summary>
        /// Same pattern for F_M_heur. A 0.0 result can mean either an unbound function or a genuine
        /// value of zero.
        /// </summary>
        public static double F_M_heur_d(double d)
        {
            if (F_M_heur != null)
            {
                return F_M_heur(d);
            }

            if (F_M_heur == null)
            {
                string currDir = Directory.GetCurrentDirectory();
                try
                {
                    Directory.SetCurrentDirectory(SharedResources.ASdir);

                    // Looked up separately from F_B_heur even though both live in the same
                    // library, so each binds on its own first use.
                    IntPtr heurPtr = GetMoFnHandle("ASLIB.Functions.F_M_heur");
                    if (heurPtr != IntPtr.Zero)
                    {
                        F_M_heur = (F_BMV_heurFn)Marshal.GetDelegateForFunctionPointer(heurPtr, typeof(F_BMV_heurFn));
                    }

                }
                catch { }
                Directory.SetCurrentDirectory(currDir);
            }

            if (F_M_heur != null)
            {
                return F_M_heur(d);
            }

            return 0.0;
        }

        /// <summary>
        /// Same pattern for F_V_heur, caching into the F_V_heur field.
        /// </summary>
        public static double F_V_heur_d(double d)
        {
            if (F_V_heur != null)
            {
                return F_V_heur(d);
            }

            if (F_V_heur == null)
            {
                string currDir = Directory.GetCurrentDirectory();
                try
                {
                    Directory.SetCurrentDirectory(SharedResources.ASdir);

                    // A missing F_V_heur export leaves only this wrapper returning 0.0; the other
                    // heuristics are unaffected.
                    IntPtr heurPtr = GetMoFnHandle("ASLIB.Functions.F_V_heur");
                    if (heurPtr != IntPtr.Zero)
                    {
                        F_V_heur = (F_BMV_heurFn)Marshal.GetDelegateForFunctionPointer(heurPtr, typeof(F_BMV_heurFn));
                    }

                }
                catch { }
                Directory.SetCurrentDirectory(currDir);
            }

            if (F_V_heur != null)
            {
                return F_V_heur(d);
            }

            return 0.0;
        }
        #endregion

        #region Hydraulic cylinder

        /// <summary>
        /// Public signature shared by the hydraulic and pneumatic cylinder mass functions. Delegate
        /// bool parameters are marshaled by default as 4-byte Win32 BOOL values and int as a 4-byte
        /// integer, so the native side must declare them with those sizes.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate double mass_cylFn(double d_piston, double d_rod, int cyl_type, bool double_acting, bool through_rod, double len);
        /// <summary>
        /// Cache for the hydraulic variant. The pneumatic one below has the same delegate type but
        /// a separate slot and export name.
        /// </summary>
        private static mass_cylFn mass_cyl_hyd = null;

        /// <summary>
        /// Forwards piston and rod diameters, cylinder type, the two flags and length to the native
        /// hydraulic mass function. It binds on first call and returns 0.0 when the export is
        /// unavailable.
        /// </summary>
        public static double mass_cyl_hyd_d(double d_piston, double d_rod, int cyl_type, bool double_acting, bool through_rod, double len)
        {
            if (mass_cyl_hyd != null)
            {
                return mass_cyl_hyd(d_piston, d_rod, cyl_type, double_acting, through_rod, len);
            }

            if (mass_cyl_hyd == null)
            {
                string currDir = Directory.GetCurrentDirectory();
                try
                {
                    Directory.SetCurrentDirectory(SharedResources.ASdir);

                    // Export name of the hydraulic mass function; it differs from the pneumatic
                    // one only in the suffix.
                    IntPtr massPtr = GetMoFnHandle("ASLIB.Functions.mass_cyl_hyd");
                    if (massPtr != IntPtr.Zero)
                    {
                        mass_cyl_hyd = (mass_cylFn)Marshal.GetDelegateForFunctionPointer(massPtr, typeof(mass_cylFn));
                    }

                }
                catch { }
                Directory.SetCurrentDirectory(currDir);
            }

            if (mass_cyl_hyd != null)
            {
                return mass_cyl_hyd(d_piston, d_rod, cyl_type, double_acting, through_rod, len);
            }

            return 0.0;
        }
        #endregion

        #region Pneumatic functions

        /// <summary>
        /// Six-double signature for pneumatic friction. The order v, v_ref, v_crit, dp_ref, F_ref,
        /// F_stat is what reaches the native code.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate double F_Friction_pneuFn(double v, double v_ref, double v_crit, double dp_ref, double F_ref, double F_stat);
        /// <summary>
        /// Cached pneumatic friction delegate, null until its first successful lookup.
        /// </summary>
        private static F_Friction_pneuFn F_Friction_pneu = null;

        /// <summary>
        /// Lazily binds and calls the native pneumatic friction function with the six values
        /// unchanged. Like the other wrappers, it returns 0.0 while binding keeps failing and
        /// retries on each call.
        /// </summary>
        public static double F_Friction_pneu_d(double v, double v_ref, double v_crit, double dp_ref, double F_ref, double F_stat)
        {
            if (F_Friction_pneu != null)
            {
                return F_Friction_pneu(v, v_ref, v_crit, dp_ref, F_ref, F_stat);
            }

            if (F_Friction_pneu == null)
            {
                string currDir = Directory.GetCurrentDirectory();
                try
                {
                    Directory.SetCurrentDirectory(SharedResources.ASdir);

                    IntPtr fricPtr = GetMoFnHandle("ASLIB.Functions.F_Friction_pneu");
                    if (fricPtr != IntPtr.Zero)
                    {
                        F_Friction_pneu = (F_Friction_pneuFn)Marshal.GetDelegateForFunctionPointer(fricPtr, typeof(F_Friction_pneuFn));
                    }

                }
                catch { }
                Directory.SetCurrentDirectory(currDir);
            }

            if (F_Friction_pneu != null)
            {
                return F_Friction_pneu(v, v_ref, v_crit, dp_ref, F_ref, F_stat);
            }

            return 0.0;
        }

        /// <summary>
        /// Separate cache from mass_cyl_hyd, so the two exports bind and fail independently even
        /// though they share mass_cylFn.
        /// </summary>
        private static mass_cylFn mass_cyl_pneu = null;

        /// <summary>
        /// Pneumatic counterpart of mass_cyl_hyd_d with an identical parameter list, bound to the
        /// mass_cyl_pneu export.
        /// </summary>
        public static double mass_cyl_pneu_d(double d_piston, double d_rod, int cyl_type, bool double_acting, bool through_rod, double len)
        {
            if (mass_cyl_pneu != null)
            {
                return mass_cyl_pneu(d_piston, d_rod, cyl_type, double_acting, through_rod, len);
            }

            if (mass_cyl_pneu == null)
            {
                string currDir = Directory.GetCurrentDirectory();
                try
                {
                    Directory.SetCurrentDirectory(SharedResources.ASdir);

                    IntPtr massPtr = GetMoFnHandle("ASLIB.Functions.mass_cyl_pneu");
                    if (massPtr != IntPtr.Zero)
                    {
                        mass_cyl_pneu = (mass_cylFn)Marshal.GetDelegateForFunctionPointer(massPtr, typeof(mass_cylFn));
                    }

                }
                catch { }
                Directory.SetCurrentDirectory(currDir);
            }

            if (mass_cyl_pneu != null)
            {
                return mass_cyl_pneu(d_piston, d_rod, cyl_type, double_acting, through_rod, len);
            }

            return 0.0;
        }

        /// <summary>
        /// Four more one-argument caches that reuse F_BMV_heurFn. Each one is filled only by its
        /// own wrapper below.
        /// </summary>
        private static F_BMV_heurFn F_Friction_pneu_dp_ref = null;
        private static F_BMV_heurFn F_Friction_pneu_F_stat = null;
        private static F_BMV_heurFn F_Friction_pneu_v_ref = null;
        private static F_BMV_heurFn F_Friction_pneu_F_ref = null;

        /// <summary>
        /// Evaluates the native dp_ref function at d, binding on first use; the result is 0.0 when
        /// the export cannot be resolved.
        /// </summary>
        public static double F_Friction_pneu_dp_ref_d(double d)
        {
            if (F_Friction_pneu_dp_ref != null)
            {
                return F_Friction_pneu_dp_ref(d);
            }

            if (F_Friction_pneu_dp_ref == null)
            {
                string currDir = Directory.GetCurrentDirectory();
                try
                {
                    Directory.SetCurrentDirectory(SharedResources.ASdir);

                    IntPtr heurPtr = GetMoFnHandle("ASLIB.Functions.F_Friction_pneu_dp_ref");
                    if (heurPtr != IntPtr.Zero)
                    {
                        F_Friction_pneu_dp_ref = (F_BMV_heurFn)Marshal.GetDelegateForFunctionPointer(heurPtr, typeof(F_BMV_heurFn));
                    }

                }
                catch { }
                Directory.SetCurrentDirectory(currDir);
            }

            if (F_Friction_pneu_dp_ref != null)
            {
                return F_Friction_pneu_dp_ref(d);
            }

            return 0.0;
        }

        /// <summary>
        /// Same lazy binding for the F_stat function. Its cache is independent of the dp_ref one.
        /// </summary>
        public static double F_Friction_pneu_F_stat_d(double d)
        {
            if (F_Friction_pneu_F_stat != null)
            {
                return F_Friction_pneu_F_stat(d);
            }

            if (F_Friction_pneu_F_stat == null)
            {
                string currDir = Directory.GetCurrentDirectory();
                try
                {
                    Directory.SetCurrentDirectory(SharedResources.ASdir);

                    IntPtr heurPtr = GetMoFnHandle("ASLIB.Functions.F_Friction_pneu_F_stat");
                    if (heurPtr != IntPtr.Zero)
                    {
                        F_Friction_pneu_F_stat = (F_BMV_heurFn)Marshal.GetDelegateForFunctionPointer(heurPtr, typeof(F_BMV_heurFn));
                    }

                }
                catch { }
                Directory.SetCurrentDirectory(currDir);
            }

            if (F_Friction_pneu_F_stat != null)
            {
                return F_Friction_pneu_F_stat(d);
            }

            return 0.0;
        }

        /// <summary>
        /// Same lazy binding for the v_ref function; a failure here returns 0.0 and leaves the
        /// other pneumatic caches as they are.
        /// </summary>
        public static double F_Friction_pneu_v_ref_d(double d)
        {
            if (F_Friction_pneu_v_ref != null)
            {
                return F_Friction_pneu_v_ref(d);
            }

            if (F_Friction_pneu_v_ref == null)
            {
                string currDir = Directory.GetCurrentDirectory();
                try
                {
                    Directory.SetCurrentDirectory(SharedResources.ASdir);

                    IntPtr heurPtr = GetMoFnHandle("ASLIB.Functions.F_Friction_pneu_v_ref");
                    if (heurPtr != IntPtr.Zero)
                    {
                        F_Friction_pneu_v_ref = (F_BMV_heurFn)Marshal.GetDelegateForFunctionPointer(heurPtr, typeof(F_BMV_heurFn));
                    }

                }
                catch { }
                Directory.SetCurrentDirectory(currDir);
            }

            if (F_Friction_pneu_v_ref != null)
            {
                return F_Friction_pneu_v_ref(d);
            }

            return 0.0;
        }

        /// <summary>
        /// Same lazy binding for the F_ref function, the last of the four one-argument pneumatic
        /// wrappers.
        /// </summary>
        public static double F_Friction_pneu_F_ref_d(double d)
        {
            if (F_Friction_pneu_F_ref != null)
            {
                return F_Friction_pneu_F_ref(d);
            }

            if (F_Friction_pneu_F_ref == null)
            {
                string currDir = Directory.GetCurrentDirectory();
                try
                {
                    Directory.SetCurrentDirectory(SharedResources.ASdir);

                    IntPtr heurPtr = GetMoFnHandle("ASLIB.Functions.F_Friction_pneu_F_ref");
                    if (heurPtr != IntPtr.Zero)
                    {
                        F_Friction_pneu_F_ref = (F_BMV_heurFn)Marshal.GetDelegateForFunctionPointer(heurPtr, typeof(F_BMV_heurFn));
                    }

                }
                catch { }
                Directory.SetCurrentDirectory(currDir);
            }

            if (F_Friction_pneu_F_ref != null)
            {
                return F_Friction_pneu_F_ref(d);
            }

            return 0.0;
        }
        #endregion

        #region Conversion functions

        /// <summary>
        /// With clamp, v is raised to at least e_10: -2 becomes -0.999 and 0.5 stays 0.5. NaN also
        /// becomes -0.999, because comparisons with NaN are false. Without clamp the value is only
        /// shifted down by one, so 0.5 becomes -0.5. No other scaling is applied in either branch.
        /// </summary>
        public static double ConvertCompareValueToRad(double v, bool clamp)
        {
            if (clamp)
            {
                v = v > e_10 ? v : e_10;
            }
            else
            {
                v -= 1.0;
            }
            return v;
        }

        /// <summary>
        /// Maps a language code to a code page encoding. The comparison is exact and
        /// case-sensitive, so "pl" or "PL " fall through to Default, which is returned as given and
        /// may be null. On .NET Core and later, GetEncoding throws for these code pages unless
        /// CodePagesEncodingProvider has been registered.
        /// </summary>
        public static Encoding GetEncodingByLang(string lang, Encoding Default)
        {
            Encoding encoding = Default;

            if (lang == "PL")
            {
                encoding = Encoding.GetEncoding(1250);
            }
            else if (lang == "ZHCN")
            {
                encoding = Encoding.GetEncoding("GB2312");
            }
            else if (lang == "ZHTW")
            {
                encoding = Encoding.GetEncoding("Big5");
            }
            else if (lang == "RU")
            {
                encoding = Encoding.GetEncoding(1251);
            }
            else if (lang == "KO")
            {
                encoding = Encoding.GetEncoding("euc-kr");
            }

            return encoding;
        }

        /// <summary>
        /// Converts a point size to 96-dpi pixels, rounds to whole pixels and converts back, so the
        /// result is a size that maps to an exact pixel count. Example: 10 gives 13.33 px, rounded
        /// to 13, which becomes 13 × 72 / 96 = 9.75. 12 gives exactly 16 px and stays 12.
        /// </summary>
        public static float GetDeviceFontSize(int size)
        {
            return (float)(Math.Round((Math.Round((size / 72.0) * 96.0)) * 72.0 / 96.0, 2));
        }

        /// <summary>
        /// Math.Round uses banker's rounding by default: 9.75 gives 10, 10.5 gives 10 and 11.5
        /// gives 12.
        /// </summary>
        public static int GetUserFontSize(float size)
        {
            return (int)(Math.Round(size));
        }


        /// <summary>
        /// Maps (px, py) about center using rot and returns the result through x and y. The point
        /// is made relative to center, passed with -rot to FTObject.CalcUx (index 1 gives the new
        /// x, index 0 the new y), and then moved back by adding the centre. When
        /// FTCompare.FuzzyZero treats rot as zero, the input comes back unchanged.
        /// </summary>
        public static void RotatePoint(double px, double py, double rot, PointD center, out double x, out double y)
        {
            // The outputs start as the input, so they are definitely assigned on the zero-rotation
            // path and after the swallowed exception path, which the out parameters require.
            x = px;
            y = py;
            try
            {
                if (!FTCompare.FuzzyZero(rot, 0))
                {
                    double c = center.X;
                    double d = center.Y;

                    x -= c;
                    y -= d;

                    // Both calls read the centre-relative x and y before either is overwritten;
                    // assigning x before computing v would feed the new x into the second call.
                    double u = FTObject.CalcUx(1, -rot, x, y) + c;
                    double v = FTObject.CalcUx(0, -rot, x, y) + d;

                    x = u;
                    y = v;
                }
            }
            catch { }
        }

        /// <summary>
        /// Shorter than GetAllUnitLengthList, with only mm, cm and in. UnitLengthCheck validates
        /// against the full list, not this one.
        /// </summary>
        public static string[] GetUnitLengthList()
        {
            return new string[] { "mm", "cm", "in" };
        }

        /// <summary>
        /// All accepted length symbols. "M" (Unit_Modul) is not among them, so UnitLengthCheck
        /// rejects it even though GetFTUnitLength parses it.
        /// </summary>
        public static string[] GetAllUnitLengthList()
        {
            return new string[] { "mm", "cm", "dm", "m", "in", "ft" };
        }

        /// <summary>
        /// Exact, case-sensitive match: "mm" passes, while "MM" and " mm" do not. A null unit
        /// returns false, because List.Contains accepts null.
        /// </summary>
        public static bool UnitLengthCheck(string unit)
        {
            List<string> list = new List<string>(GetAllUnitLengthList());
            return list.Contains(unit);
        }

        /// <summary>
        /// The exact names "Point" and "Cross" select those types. Anything else, including null or
        /// "point", yields Line.
        /// </summary>
        public static LDataType GetLDataType(string type_str)
        {
            LDataType lDataType = LDataType.Line;

            if (type_str == "Point")
            {
                lDataType = LDataType.Point;
            }
            else if (type_str == "Cross")
            {
                lDataType = LDataType.Cross;
            }
            else
            {
                lDataType = LDataType.Line;
            }

            return lDataType;
        }

        /// <summary>
        /// Trims the text, then checks for uppercase "M" before lowering it: "M" maps to
        /// Unit_Modul, while "m" maps to metres. Other units compare case-insensitively, so "MM"
        /// gives millimetres. Null or unknown text falls back to Unit_mm.
        /// </summary>
        public static FTUnitLength GetFTUnitLength(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim();
                // This check must stay ahead of ToLowerInvariant; after lowering, "M" would be
                // indistinguishable from metres.
                if (unit_str == "M")
                {
                    return FTUnitLength.Unit_Modul;
                }
                else
                {
                    unit_str = unit_str.ToLowerInvariant();
                    if (unit_str == "mm")
                    {
                        return FTUnitLength.Unit_mm;
                    }
                    else if (unit_str == "cm")
                    {
                        return FTUnitLength.Unit_cm;
                    }
                    else if (unit_str == "dm")
                    {
                        return FTUnitLength.Unit_dm;
                    }
                    else if (unit_str == "m")
                    {
                        return FTUnitLength.Unit_m;
                    }
                    else if (unit_str == "in")
                    {
                        return FTUnitLength.Unit_in;
                    }
                    else if (unit_str == "ft")
                    {
                        return FTUnitLength.Unit_ft;
                    }
                }
            }
            return FTUnitLength.Unit_mm;

        }

        /// <summary>
        /// Inverse of GetFTUnitLength for every unit it handles: each string returned here parses
        /// back to the same value, including "M" for Unit_Modul.
        /// </summary>
        public static string GetUnitLengthStr(FTUnitLength unit)
        {
            switch (unit)
            {
                case FTUnitLength.Unit_mm: return "mm";
                case FTUnitLength.Unit_cm: return "cm";
                case FTUnitLength.Unit_dm: return "dm";
                case FTUnitLength.Unit_m: return "m";
                case FTUnitLength.Unit_in: return "in";
                case FTUnitLength.Unit_ft: return "ft";
                case FTUnitLength.Unit_Modul: return "M";
                default: return "mm";
            }
        }

        /// <summary>
        /// Millimetres are the base for length. Example: 2 in gives 2 × 25.4 = 50.8 mm, and 1 ft
        /// gives 304.8 mm. Unit_Modul has no case and falls to the default, so its value passes
        /// through unscaled.
        /// </summary>
        public static double UnitLengthToMM(double value, FTUnitLength unit)
        {
            switch (unit)
            {
                case FTUnitLength.Unit_mm: return value;
                case FTUnitLength.Unit_cm: return value * 1e1;
                case FTUnitLength.Unit_dm: return value * 1e2;
                case FTUnitLength.Unit_m: return value * 1e3;
                case FTUnitLength.Unit_in: return value * 1 * 25.4;
                case FTUnitLength.Unit_ft: return value * 25.4 * 12;
                default: return value;
            }
        }

        /// <summary>
        /// Divides by the same factors UnitLengthToMM multiplies by, so the two are inverses up to
        /// floating-point rounding: 50.8 mm to inches gives 2. Unit_Modul again passes through.
        /// </summary>
        public static double UnitLengthFromMM(double value, FTUnitLength unit)
        {
            switch (unit)
            {
                case FTUnitLength.Unit_mm: return value;
                case FTUnitLength.Unit_cm: return value / 1e1;
                case FTUnitLength.Unit_dm: return value / 1e2;
                case FTUnitLength.Unit_m: return value / 1e3;
                case FTUnitLength.Unit_in: return value / 25.4;
                case FTUnitLength.Unit_ft: return value / 25.4 / 12;
                default: return value;
            }
        }

        /// <summary>
        /// The factors convert a value given in unit into inches: 1 ft gives 12, 25.4 mm gives 1,
        /// 2.54 cm gives 1 and 1 m gives about 39.37. Inches and unhandled units, Unit_Modul
        /// included, return the value unchanged.
        /// </summary>
        public static double UnitLengthFromIN(double value, FTUnitLength unit)
        {
            switch (unit)
            {
                case FTUnitLength.Unit_in: return value;
                case FTUnitLength.Unit_ft: return value * 12;
                case FTUnitLength.Unit_m: return value / 0.0254;
                case FTUnitLength.Unit_dm: return value / 0.2540;
                case FTUnitLength.Unit_cm: return value / 2.54;
                case FTUnitLength.Unit_mm: return value / 25.4;
                default: return value;
            }
        }

        /// <summary>
        /// Takes 4 pixels as 1 mm and then scales millimetres to the target unit: 40 px gives 10
        /// mm, 1 cm or about 0.3937 in. Unit_Modul falls to the default and returns the pixel count
        /// itself.
        /// </summary>
        public static double UnitLengthFromPX(double value, FTUnitLength unit)
        {
            switch (unit)
            {
                case FTUnitLength.Unit_mm: return value / 4.0;
                case FTUnitLength.Unit_cm: return value / 40.0;
                case FTUnitLength.Unit_dm: return value / 400.0;
                case FTUnitLength.Unit_m: return value / 4000.0;
                case FTUnitLength.Unit_in: return value / 4.0 / 25.4;
                case FTUnitLength.Unit_ft: return value / 4.0 / 25.4 / 12;
                default: return value;
            }
        }

        /// <summary>
        /// At 4 px per mm this is the inverse of UnitLengthFromPX for the fixed units; 2 cm gives
        /// 80 px. Unit_Modul is the only case that uses sca: value × sca × 1.5 × 4, so 2 with sca 3
        /// gives 36 px.
        /// </summary>
        public static double Value2PX(double value, FTUnitLength unit, double sca)
        {
            switch (unit)
            {
                case FTUnitLength.Unit_mm: return value * 4;
                case FTUnitLength.Unit_cm: return value * 40;
                case FTUnitLength.Unit_dm: return value * 400;
                case FTUnitLength.Unit_m: return value * 4000;
                case FTUnitLength.Unit_in: return value * 4 * 25.4;
                case FTUnitLength.Unit_ft: return value * 4 * 25.4 * 12;
                case FTUnitLength.Unit_Modul: return value * sca * 1.5 * 4;
                default: return value;
            }
        }

        /// <summary>
        /// Uses sca = 1, so a Unit_Modul value becomes value × 6 pixels while every other unit is
        /// unaffected by sca.
        /// </summary>
        public static double Value2PX(double value, FTUnitLength unit)
        {
            return Value2PX(value, unit, 1);
        }

        /// <summary>
        /// Converts through millimetres: 3 ft to m is 3 × 304.8 = 914.4 mm, then 0.9144 m. Equal
        /// units return val untouched, avoiding any rounding. A Unit_Modul on either side is passed
        /// through unscaled by the mm helpers.
        /// </summary>
        public static double Value2Value(double val, FTUnitLength src_unit, FTUnitLength dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitLengthFromMM(UnitLengthToMM(val, src_unit), dest_unit);
        }

        /// <summary>
        /// Parses dest_unit_str with GetFTUnitLength, so a null or unknown string converts to mm
        /// and "M" converts to Unit_Modul.
        /// </summary>
        public static double Value2Value(double val, FTUnitLength src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitLength(dest_unit_str));
        }

        #region FTUnitTime

        public static string[] GetUnitTimeList()
        {
            return new string[] { "s", "ms", "min", "h" };
        }

        /// <summary>
        /// Exact, case-sensitive match against s, ms, min and h after folding '²' to '2'; "S" or
        /// "Min" fail. Unlike the checks that call Contains directly, a null unit throws
        /// NullReferenceException from Replace.
        /// </summary>
        public static bool UnitTimeCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitTimeList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Trimmed and case-insensitive, so " MIN " gives Unit_min. Null or unknown text gives
        /// seconds.
        /// </summary>
        public static FTUnitTime GetFTUnitTime(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "s")
                {
                    return FTUnitTime.Unit_s;
                }
                else if (unit_str == "ms")
                {
                    return FTUnitTime.Unit_ms;
                }
                else if (unit_str == "min")
                {
                    return FTUnitTime.Unit_min;
                }
                else if (unit_str == "h")
                {
                    return FTUnitTime.Unit_h;
                }
            }
            return FTUnitTime.Unit_s;

        }

        /// <summary>
        /// The default branch returns "s", matching the parser's fallback, so an unhandled value
        /// still parses back to seconds.
        /// </summary>
        public static string GetUnitTimeStr(FTUnitTime unit)
        {
            switch (unit)
            {
                case FTUnitTime.Unit_s: return "s";
                case FTUnitTime.Unit_ms: return "ms";
                case FTUnitTime.Unit_min: return "min";
                case FTUnitTime.Unit_h: return "h";
                default: return "s";
            }
        }

        /// <summary>
        /// Seconds are the base: 90 s gives 90,000 ms, 1.5 min or 0.025 h.
        /// </summary>
        public static double UnitTimeFromBase(double value, FTUnitTime unit)
        {
            switch (unit)
            {
                case FTUnitTime.Unit_s: return value;
                case FTUnitTime.Unit_ms: return value * 1e3;
                case FTUnitTime.Unit_min: return value / 60;
                case FTUnitTime.Unit_h: return value / 60 / 60;
                default: return value;
            }
        }

        /// <summary>
        /// Reverses UnitTimeFromBase: 2 h gives 7200 s and 250 ms gives 0.25 s.
        /// </summary>
        public static double UnitTimeToBase(double value, FTUnitTime unit)
        {
            switch (unit)
            {
                case FTUnitTime.Unit_s: return value;
                case FTUnitTime.Unit_ms: return value / 1e3;
                case FTUnitTime.Unit_min: return value * 60;
                case FTUnitTime.Unit_h: return value * 60 * 60;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 30 min to h goes to 1800 s first, then to 0.5 h.
        /// </summary>
        public static double Value2Value(double val, FTUnitTime src_unit, FTUnitTime dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitTimeFromBase(UnitTimeToBase(val, src_unit), dest_unit);
        }

        /// <summary>
        /// A null or unrecognised destination string means seconds.
        /// </summary>
        public static double Value2Value(double val, FTUnitTime src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitTime(dest_unit_str));
        }

        #endregion

        #region FTUnitArea

        public static string[] GetUnitAreaList()
        {
            return new string[] { "mm2", "cm2", "in2" };
        }

        /// <summary>
        /// Accepts the superscript spelling by folding '²' to '2', so "cm²" passes as "cm2". Case
        /// still matters, so "CM2" fails, and a null unit throws from Replace.
        /// </summary>
        public static bool UnitAreaCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitAreaList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Accepts both the "2" and "²" spellings after trimming and lowering. Null or anything
        /// else gives mm².
        /// </summary>
        public static FTUnitArea GetFTUnitArea(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "mm²" || unit_str == "mm2")
                {
                    return FTUnitArea.Unit_mm2;
                }
                else if (unit_str == "cm²" || unit_str == "cm2")
                {
                    return FTUnitArea.Unit_cm2;
                }
                else if (unit_str == "in²" || unit_str == "in2")
                {
                    return FTUnitArea.Unit_in2;
                }
            }
            return FTUnitArea.Unit_mm2;

        }

        /// <summary>
        /// Returns only the ASCII spelling, never the superscript one, so the output always passes
        /// UnitAreaCheck.
        /// </summary>
        public static string GetUnitAreaStr(FTUnitArea unit)
        {
            switch (unit)
            {
                case FTUnitArea.Unit_mm2: return "mm2";
                case FTUnitArea.Unit_cm2: return "cm2";
                case FTUnitArea.Unit_in2: return "in2";
                default: return "mm2";
            }
        }

        /// <summary>
        /// Square millimetres are the base, and the factors are squared length factors: 645.16 mm²
        /// gives 1 in² after two divisions by 25.4, and 500 mm² gives 5 cm².
        /// </summary>
        public static double UnitAreaFromBase(double value, FTUnitArea unit)
        {
            switch (unit)
            {
                case FTUnitArea.Unit_mm2: return value;
                case FTUnitArea.Unit_cm2: return value / 1e1 / 1e1;
                case FTUnitArea.Unit_in2: return value / 25.4 / 25.4;
                default: return value;
            }
        }

        /// <summary>
        /// Multiplies by the same squared factors: 2 cm² gives 200 mm², and 1 in² gives 645.16 mm².
        /// </summary>
        public static double UnitAreaToBase(double value, FTUnitArea unit)
        {
            switch (unit)
            {
                case FTUnitArea.Unit_mm2: return value;
                case FTUnitArea.Unit_cm2: return value * 1e1 * 1e1;
                case FTUnitArea.Unit_in2: return value * 25.4 * 25.4;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 1 in² to cm² is 645.16 mm², then 6.4516 cm².
        /// </summary>
        public static double Value2Value(double val, FTUnitArea src_unit, FTUnitArea dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitAreaFromBase(UnitAreaToBase(val, src_unit), dest_unit);
        }

        /// <summary>
        /// The string overload parses with GetFTUnitArea, so an unknown destination means mm².
        /// </summary>
        public static double Value2Value(double val, FTUnitArea src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitArea(dest_unit_str));
        }

        #endregion

        #region FTUnitVolume

        /// <summary>
        /// Contains the mixed-case entries "US gal" and "UK gal", so UnitVolumeCheck needs that
        /// exact casing while the parser does not.
        /// </summary>
        public static string[] GetUnitVolumeList()
        {
            return new string[] { "l", "cm3", "dm3", "US gal", "UK gal", "in3", "ft3" };
        }

        /// <summary>
        /// Exact match with no superscript folding, so "cm³" fails here although GetFTUnitVolume
        /// accepts it; a null unit returns false.
        /// </summary>
        public static bool UnitVolumeCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitVolumeList());
            return list.Contains(unit);
        }

        /// <summary>
        /// Compares the lowered text, so "US GAL" works. cm and dm accept "3" or "³", while in3 and
        /// ft3 accept only the digit form. Null or unknown gives litres.
        /// </summary>
        public static FTUnitVolume GetFTUnitVolume(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "l")
                {
                    return FTUnitVolume.Unit_l;
                }
                else if (unit_str == "cm3" || unit_str == "cm³")
                {
                    return FTUnitVolume.Unit_cm3;
                }
                else if (unit_str == "dm3" || unit_str == "dm³")
                {
                    return FTUnitVolume.Unit_dm3;
                }
                else if (unit_str == "us gal")
                {
                    return FTUnitVolume.Unit_US_gal;
                }
                else if (unit_str == "uk gal")
                {
                    return FTUnitVolume.Unit_UK_gal;
                }
                else if (unit_str == "in3")
                {
                    return FTUnitVolume.Unit_in3;
                }
                else if (unit_str == "ft3")
                {
                    return FTUnitVolume.Unit_ft3;
                }
            }
            return FTUnitVolume.Unit_l;

        }

        /// <summary>
        /// The strings match the GetUnitVolumeList entries exactly, including the capitalised
        /// gallon names, so they always pass UnitVolumeCheck.
        /// </summary>
        public static string GetUnitVolumeStr(FTUnitVolume unit)
        {
            switch (unit)
            {
                case FTUnitVolume.Unit_l: return "l";
                case FTUnitVolume.Unit_cm3: return "cm3";
                case FTUnitVolume.Unit_dm3: return "dm3";
                case FTUnitVolume.Unit_US_gal: return "US gal";
                case FTUnitVolume.Unit_UK_gal: return "UK gal";
                case FTUnitVolume.Unit_in3: return "in3";
                case FTUnitVolume.Unit_ft3: return "ft3";
                default: return "l";
            }
        }

        /// <summary>
        /// Litres are the base, and dm³ is numerically identical to it. 2 l gives 2000 cm³, about
        /// 0.528 US gal or about 122.05 in³.
        /// </summary>
        public static double UnitVolumeFromBase(double value, FTUnitVolume unit)
        {
            switch (unit)
            {
                case FTUnitVolume.Unit_l: return value;
                case FTUnitVolume.Unit_cm3: return value * 1e3;
                case FTUnitVolume.Unit_dm3: return value;
                case FTUnitVolume.Unit_US_gal: return value * 0.2641720523581484;
                case FTUnitVolume.Unit_UK_gal: return value * 0.219969;
                case FTUnitVolume.Unit_in3: return value * 61.02374409473229;
                case FTUnitVolume.Unit_ft3: return value * 0.03531466672148859;
                default: return value;
            }
        }

        /// <summary>
        /// Divides by the same factors: 1 US gal gives 1 / 0.26417 ≈ 3.785 l, and 500 cm³ gives 0.5
        /// l.
        /// </summary>
        public static double UnitVolumeToBase(double value, FTUnitVolume unit)
        {
            switch (unit)
            {
                case FTUnitVolume.Unit_l: return value;
                case FTUnitVolume.Unit_cm3: return value / 1e3;
                case FTUnitVolume.Unit_dm3: return value;
                case FTUnitVolume.Unit_US_gal: return value / 0.2641720523581484;
                case FTUnitVolume.Unit_UK_gal: return value / 0.219969;
                case FTUnitVolume.Unit_in3: return value / 61.02374409473229;
                case FTUnitVolume.Unit_ft3: return value / 0.03531466672148859;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 1 ft³ to cm³ is 1 / 0.0353147 ≈ 28.317 l, then about 28,317 cm³. l and dm³
        /// convert to each other unchanged.
        /// </summary>
        public static double Value2Value(double val, FTUnitVolume src_unit, FTUnitVolume dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitVolumeFromBase(UnitVolumeToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitVolume src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitVolume(dest_unit_str));
        }

        #endregion

        #region FTUnitAngle

        public static string[] GetUnitAngleList()
        {
            return new string[] { "deg", "rad" };
        }

        /// <summary>
        /// Only lowercase "deg" or "rad" pass. "°" is not in the list, although the parser accepts
        /// it.
        /// </summary>
        public static bool UnitAngleCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitAngleList());
            return list.Contains(unit);
        }

        /// <summary>
        /// "°", "deg" and "rad" are recognised after trimming and lowering. Everything else,
        /// including null, means degrees.
        /// </summary>
        public static FTUnitAngle GetFTUnitAngle(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "°")
                {
                    return FTUnitAngle.Unit_deg;

                }
                else if (unit_str == "deg")
                {
                    return FTUnitAngle.Unit_deg;

                }
                else if (unit_str == "rad")
                {
                    return FTUnitAngle.Unit_rad;

                }
            }
            return FTUnitAngle.Unit_deg;

        }

        /// <summary>
        /// Degrees always come back as "deg", never "°", so the output passes UnitAngleCheck.
        /// </summary>
        public static string GetUnitAngleStr(FTUnitAngle unit)
        {
            switch (unit)
            {
                case FTUnitAngle.Unit_deg: return "deg";
                case FTUnitAngle.Unit_rad: return "rad";
                default: return "deg";
            }
        }

        /// <summary>
        /// Degrees are the base: π rad gives 180.
        /// </summary>
        public static double UnitAngleToDeg(double value, FTUnitAngle unit)
        {
            switch (unit)
            {
                case FTUnitAngle.Unit_deg: return value;
                case FTUnitAngle.Unit_rad: return value * 180 / Math.PI;
                default: return value;
            }
        }

        /// <summary>
        /// 90 deg gives π / 2 ≈ 1.5708 rad.
        /// </summary>
        public static double UnitAngleFromDeg(double value, FTUnitAngle unit)
        {
            switch (unit)
            {
                case FTUnitAngle.Unit_deg: return value;
                case FTUnitAngle.Unit_rad: return value * Math.PI / 180;
                default: return value;
            }
        }

        /// <summary>
        /// Equal units return val unchanged. A deg/rad pair goes through one multiplication, e.g. 1
        /// rad gives about 57.2958 deg.
        /// </summary>
        public static double Value2Value(double val, FTUnitAngle src_unit, FTUnitAngle dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitAngleFromDeg(UnitAngleToDeg(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitAngle src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitAngle(dest_unit_str));
        }

        #endregion

        #region FTUnitVelocity

        public static string[] GetUnitVelocityList()
        {
            return new string[] { "m/s", "km/h", "in/s", "ft/s", "mph" };
        }

        /// <summary>
        /// Case-sensitive: "M/S" fails here, while the parser would accept it. A null unit returns
        /// false.
        /// </summary>
        public static bool UnitVelocityCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitVelocityList());
            return list.Contains(unit);
        }

        /// <summary>
        /// Trimmed and lowered before comparing, so "KM/H" works. Null or unknown text means m/s.
        /// </summary>
        public static FTUnitVelocity GetFTUnitVelocity(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "m/s")
                {
                    return FTUnitVelocity.Unit_m_s;
                }
                else if (unit_str == "km/h")
                {
                    return FTUnitVelocity.Unit_km_h;
                }
                else if (unit_str == "in/s")
                {
                    return FTUnitVelocity.Unit_in_s;
                }
                else if (unit_str == "ft/s")
                {
                    return FTUnitVelocity.Unit_ft_s;
                }
                else if (unit_str == "mph")
                {
                    return FTUnitVelocity.Unit_mph;
                }
            }
            return FTUnitVelocity.Unit_m_s;

        }

        /// <summary>
        /// Output strings match the list exactly, so they pass UnitVelocityCheck and parse back to
        /// the same unit.
        /// </summary>
        public static string GetUnitVelocityStr(FTUnitVelocity unit)
        {
            switch (unit)
            {
                case FTUnitVelocity.Unit_m_s: return "m/s";
                case FTUnitVelocity.Unit_km_h: return "km/h";
                case FTUnitVelocity.Unit_in_s: return "in/s";
                case FTUnitVelocity.Unit_ft_s: return "ft/s";
                case FTUnitVelocity.Unit_mph: return "mph";
                default: return "m/s";
            }
        }

        /// <summary>
        /// Metres per second are the base: 10 m/s gives 36 km/h, about 393.7 in/s, 32.81 ft/s or
        /// 22.37 mph.
        /// </summary>
        public static double UnitVelocityFromBase(double value, FTUnitVelocity unit)
        {
            switch (unit)
            {
                case FTUnitVelocity.Unit_m_s: return value;
                case FTUnitVelocity.Unit_km_h: return value * 60 * 60 / 1e3;
                case FTUnitVelocity.Unit_in_s: return value * 39.37007874;
                case FTUnitVelocity.Unit_ft_s: return value * 3.280839895;
                case FTUnitVelocity.Unit_mph: return value * 2.23694;
                default: return value;
            }
        }

        /// <summary>
        /// 100 km/h gives 100 × 1000 / 3600 ≈ 27.78 m/s. The other units divide by the factors
        /// UnitVelocityFromBase multiplies by.
        /// </summary>
        public static double UnitVelocityToBase(double value, FTUnitVelocity unit)
        {
            switch (unit)
            {
                case FTUnitVelocity.Unit_m_s: return value;
                case FTUnitVelocity.Unit_km_h: return value * 1e3 / 60 / 60;
                case FTUnitVelocity.Unit_in_s: return value / 39.37007874;
                case FTUnitVelocity.Unit_ft_s: return value / 3.280839895;
                case FTUnitVelocity.Unit_mph: return value / 2.23694;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 60 mph to km/h is 60 / 2.23694 ≈ 26.82 m/s, then about 96.56 km/h.
        /// </summary>
        public static double Value2Value(double val, FTUnitVelocity src_unit, FTUnitVelocity dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitVelocityFromBase(UnitVelocityToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitVelocity src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitVelocity(dest_unit_str));
        }

        #endregion

        #region FTUnitAcceleration

        public static string[] GetUnitAccelerationList()
        {
            return new string[] { "m/s2", "in/s2", "ft/s2" };
        }

        /// <summary>
        /// Folds '²' first, so "m/s²" passes as "m/s2". The rest must match exactly, and a null
        /// unit throws from Replace.
        /// </summary>
        public static bool UnitAccelerationCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitAccelerationList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Accepts both the digit and the superscript spellings of the three units after lowering.
        /// Null or unknown text gives m/s².
        /// </summary>
        public static FTUnitAcceleration GetFTUnitAcceleration(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "m/s2")
                {
                    return FTUnitAcceleration.Unit_m_s2;
                }
                else if (unit_str == "in/s2")
                {
                    return FTUnitAcceleration.Unit_in_s2;
                }
                else if (unit_str == "ft/s2")
                {
                    return FTUnitAcceleration.Unit_ft_s2;
                }
                else if (unit_str == "m/s²")
                {
                    return FTUnitAcceleration.Unit_m_s2;
                }
                else if (unit_str == "in/s²")
                {
                    return FTUnitAcceleration.Unit_in_s2;
                }
                else if (unit_str == "ft/s²")
                {
                    return FTUnitAcceleration.Unit_ft_s2;
                }
            }
            return FTUnitAcceleration.Unit_m_s2;

        }

        public static string GetUnitAccelerationStr(FTUnitAcceleration unit)
        {
            switch (unit)
            {
                case FTUnitAcceleration.Unit_m_s2: return "m/s2";
                case FTUnitAcceleration.Unit_in_s2: return "in/s2";
                case FTUnitAcceleration.Unit_ft_s2: return "ft/s2";
                default: return "m/s2";
            }
        }

        /// <summary>
        /// m/s² is the base: 9.81 gives about 386.2 in/s² or 32.19 ft/s².
        /// </summary>
        public static double UnitAccelerationFromBase(double value, FTUnitAcceleration unit)
        {
            switch (unit)
            {
                case FTUnitAcceleration.Unit_m_s2: return value;
                case FTUnitAcceleration.Unit_in_s2: return value * 39.37007874;
                case FTUnitAcceleration.Unit_ft_s2: return value * 3.280839895;
                default: return value;
            }
        }

        /// <summary>
        /// 32.174 ft/s² gives about 9.807 m/s², and 386.1 in/s² gives about 9.807 m/s².
        /// </summary>
        public static double UnitAccelerationToBase(double value, FTUnitAcceleration unit)
        {
            switch (unit)
            {
                case FTUnitAcceleration.Unit_m_s2: return value;
                case FTUnitAcceleration.Unit_in_s2: return value / 39.37007874;
                case FTUnitAcceleration.Unit_ft_s2: return value / 3.280839895;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 12 in/s² to ft/s² is about 0.3048 m/s², then about 1 ft/s².
        /// </summary>
        public static double Value2Value(double val, FTUnitAcceleration src_unit, FTUnitAcceleration dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitAccelerationFromBase(UnitAccelerationToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitAcceleration src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitAcceleration(dest_unit_str));
        }

        #endregion

        #region FTUnitForce

        public static string[] GetUnitForceList()
        {
            return new string[] { "N", "lbf", "kN" };
        }

        /// <summary>
        /// Only the list's casing passes: "N", "lbf" and "kN"; "kn" and "KN" fail.
        /// </summary>
        public static bool UnitForceCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitForceList());
            return list.Contains(unit);
        }

        /// <summary>
        /// Lowering makes "kN" compare as "kn". Null or unknown text gives newtons.
        /// </summary>
        public static FTUnitForce GetFTUnitForce(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "n")
                {
                    return FTUnitForce.Unit_N;
                }
                else if (unit_str == "lbf")
                {
                    return FTUnitForce.Unit_lbf;
                }
                else if (unit_str == "kn")
                {
                    return FTUnitForce.Unit_kN;
                }
            }
            return FTUnitForce.Unit_N;

        }

        public static string GetUnitForceStr(FTUnitForce unit)
        {
            switch (unit)
            {
                case FTUnitForce.Unit_N: return "N";
                case FTUnitForce.Unit_lbf: return "lbf";
                case FTUnitForce.Unit_kN: return "kN";
                default: return "N";
            }
        }

        /// <summary>
        /// Newtons are the base: 1000 N gives 1 kN or about 224.81 lbf.
        /// </summary>
        public static double UnitForceFromBase(double value, FTUnitForce unit)
        {
            switch (unit)
            {
                case FTUnitForce.Unit_N: return value;
                case FTUnitForce.Unit_kN: return value / 1e3;
                case FTUnitForce.Unit_lbf: return value / 4.448222;
                default: return value;
            }
        }

        /// <summary>
        /// 10 lbf gives 44.48222 N, and 2 kN gives 2000 N.
        /// </summary>
        public static double UnitForceToBase(double value, FTUnitForce unit)
        {
            switch (unit)
            {
                case FTUnitForce.Unit_N: return value;
                case FTUnitForce.Unit_kN: return value * 1e3;
                case FTUnitForce.Unit_lbf: return value * 4.448222;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 1 kN to lbf is 1000 N, then about 224.81 lbf.
        /// </summary>
        public static double Value2Value(double val, FTUnitForce src_unit, FTUnitForce dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitForceFromBase(UnitForceToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitForce src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitForce(dest_unit_str));
        }

        #endregion

        #region FTUnitMass

        public static string[] GetUnitMassList()
        {
            return new string[] { "kg", "g", "lbs" };
        }

        /// <summary>
        /// Exact match against kg, g and lbs; "lb" and "KG" fail.
        /// </summary>
        public static bool UnitMassCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitMassList());
            return list.Contains(unit);
        }

        /// <summary>
        /// Case-insensitive, so "LBS" works. "lb" is not recognised and falls back to kilograms, as
        /// does null.
        /// </summary>
        public static FTUnitMass GetFTUnitMass(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "kg")
                {
                    return FTUnitMass.Unit_kg;
                }
                else if (unit_str == "g")
                {
                    return FTUnitMass.Unit_g;
                }
                else if (unit_str == "lbs")
                {
                    return FTUnitMass.Unit_lbs;
                }
            }
            return FTUnitMass.Unit_kg;

        }

        public static string GetUnitMassStr(FTUnitMass unit)
        {
            switch (unit)
            {
                case FTUnitMass.Unit_kg: return "kg";
                case FTUnitMass.Unit_g: return "g";
                case FTUnitMass.Unit_lbs: return "lbs";
                default: return "kg";
            }
        }

        /// <summary>
        /// Kilograms are the base: 2 kg gives 2000 g or about 4.409 lbs.
        /// </summary>
        public static double UnitMassFromBase(double value, FTUnitMass unit)
        {
            switch (unit)
            {
                case FTUnitMass.Unit_kg: return value;
                case FTUnitMass.Unit_g: return value * 1e3;
                case FTUnitMass.Unit_lbs: return value * 2.204622622;
                default: return value;
            }
        }

        /// <summary>
        /// 1 lbs gives about 0.45359 kg, and 250 g gives 0.25 kg.
        /// </summary>
        public static double UnitMassToBase(double value, FTUnitMass unit)
        {
            switch (unit)
            {
                case FTUnitMass.Unit_kg: return value;
                case FTUnitMass.Unit_g: return value / 1e3;
                case FTUnitMass.Unit_lbs: return value / 2.204622622;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 500 g to lbs is 0.5 kg, then about 1.102 lbs.
        /// </summary>
        public static double Value2Value(double val, FTUnitMass src_unit, FTUnitMass dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitMassFromBase(UnitMassToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitMass src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitMass(dest_unit_str));
        }

        #endregion

        #region FTUnitPress

        /// <summary>
        /// The list starts with bar, but the conversion base is MPa; list order has no effect on
        /// the conversions.
        /// </summary>
        public static string[] GetUnitPressList()
        {
            return new string[] { "bar", "hPa", "kPa", "MPa", "psi", "inHg", "mmHg" };
        }

        /// <summary>
        /// Exact, case-sensitive match, so "mpa" or "PSI" fail. A null unit returns false.
        /// </summary>
        public static bool UnitPressCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitPressList());
            return list.Contains(unit);
        }

        /// <summary>
        /// Lowering merges "MPa" and "mPa", and both map to Unit_MPa. Null or unknown text means
        /// bar, which is not the MPa conversion base.
        /// </summary>
        public static FTUnitPress GetFTUnitPress(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "bar")
                {
                    return FTUnitPress.Unit_bar;
                }
                else if (unit_str == "hpa")
                {
                    return FTUnitPress.Unit_hPa;
                }
                else if (unit_str == "kpa")
                {
                    return FTUnitPress.Unit_kPa;
                }
                else if (unit_str == "mpa")
                {
                    return FTUnitPress.Unit_MPa;
                }
                else if (unit_str == "psi")
                {
                    return FTUnitPress.Unit_psi;
                }
                else if (unit_str == "inhg")
                {
                    return FTUnitPress.Unit_inHg;
                }
                else if (unit_str == "mmhg")
                {
                    return FTUnitPress.Unit_mmHg;
                }
            }
            return FTUnitPress.Unit_bar;

        }

        /// <summary>
        /// Output strings keep the list's casing, so they pass UnitPressCheck and parse back to the
        /// same unit.
        /// </summary>
        public static string GetUnitPressStr(FTUnitPress unit)
        {
            switch (unit)
            {
                case FTUnitPress.Unit_bar: return "bar";
                case FTUnitPress.Unit_hPa: return "hPa";
                case FTUnitPress.Unit_kPa: return "kPa";
                case FTUnitPress.Unit_MPa: return "MPa";
                case FTUnitPress.Unit_psi: return "psi";
                case FTUnitPress.Unit_inHg: return "inHg";
                case FTUnitPress.Unit_mmHg: return "mmHg";
                default: return "bar";
            }
        }

        /// <summary>
        /// MPa is the base: 0.1 MPa gives 1 bar, 100 kPa, 1000 hPa or about 14.504 psi.
        /// </summary>
        public static double UnitPressFromBase(double value, FTUnitPress unit)
        {
            switch (unit)
            {
                case FTUnitPress.Unit_MPa: return value;
                case FTUnitPress.Unit_bar: return value * 1e1;
                case FTUnitPress.Unit_hPa: return value * 1e4;
                case FTUnitPress.Unit_kPa: return value * 1e3;
                case FTUnitPress.Unit_psi: return value * 145.03773773;
                case FTUnitPress.Unit_inHg: return value * 295.2998307144475;
                case FTUnitPress.Unit_mmHg: return value * 7500.616827041697;
                default: return value;
            }
        }

        /// <summary>
        /// 1 bar gives 0.1 MPa, and 100 psi gives about 0.6895 MPa.
        /// </summary>
        public static double UnitPressToBase(double value, FTUnitPress unit)
        {
            switch (unit)
            {
                case FTUnitPress.Unit_MPa: return value;
                case FTUnitPress.Unit_bar: return value / 1e1;
                case FTUnitPress.Unit_hPa: return value / 1e4;
                case FTUnitPress.Unit_kPa: return value / 1e3;
                case FTUnitPress.Unit_psi: return value / 145.03773773;
                case FTUnitPress.Unit_inHg: return value / 295.2998307144475;
                case FTUnitPress.Unit_mmHg: return value / 7500.616827041697;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 30 psi to bar is 30 / 145.0377 ≈ 0.20684 MPa, then about 2.0684 bar.
        /// </summary>
        public static double Value2Value(double val, FTUnitPress src_unit, FTUnitPress dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitPressFromBase(UnitPressToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitPress src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitPress(dest_unit_str));
        }

        #endregion

        #region FTUnitFlow (l/min)

        /// <summary>
        /// Pneumatic mode drops "cfm" and adds "g/s" and "scfm"; the first three entries are the
        /// same in both lists.
        /// </summary>
        public static string[] GetUnitFlowList(bool pneu_units)
        {
            if (pneu_units)
            {
                return new string[] { "l/min", "US gal/min", "UK gal/min", "g/s", "scfm" };
            }
            else
            {
                return new string[] { "l/min", "US gal/min", "UK gal/min", "cfm" };
            }
        }

        /// <summary>
        /// Validates against the pneumatic list only, so "g/s" and "scfm" pass and "cfm" does not,
        /// although GetFTUnitFlow parses all six.
        /// </summary>
        public static bool UnitFlowCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitFlowList(true));
            return list.Contains(unit);
        }

        /// <summary>
        /// Case-insensitive after trimming, so "US GAL/MIN" works. Null or unknown text means
        /// l/min.
        /// </summary>
        public static FTUnitFlow GetFTUnitFlow(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "l/min")
                {
                    return FTUnitFlow.Unit_l_min;
                }
                else if (unit_str == "us gal/min")
                {
                    return FTUnitFlow.Unit_US_gal_min;
                }
                else if (unit_str == "uk gal/min")
                {
                    return FTUnitFlow.Unit_UK_gal_min;
                }
                else if (unit_str == "cfm")
                {
                    return FTUnitFlow.Unit_cfm;
                }
                else if (unit_str == "g/s")
                {
                    return FTUnitFlow.Unit_g_s;
                }
                else if (unit_str == "scfm")
                {
                    return FTUnitFlow.Unit_scfm;
                }
            }
            return FTUnitFlow.Unit_l_min;

        }

        /// <summary>
        /// Output strings match the list entries exactly, including "US gal/min" and "UK gal/min"
        /// casing.
        /// </summary>
        public static string GetUnitFlowStr(FTUnitFlow unit)
        {
            switch (unit)
            {
                case FTUnitFlow.Unit_l_min: return "l/min";
                case FTUnitFlow.Unit_US_gal_min: return "US gal/min";
                case FTUnitFlow.Unit_UK_gal_min: return "UK gal/min";
                case FTUnitFlow.Unit_cfm: return "cfm";
                case FTUnitFlow.Unit_g_s: return "g/s";
                case FTUnitFlow.Unit_scfm: return "scfm";
                default: return "l/min";
            }
        }

        /// <summary>
        /// Litres per minute are the base. scfm applies the g/s factor and then a second factor:
        /// 100 l/min gives about 2.155 g/s and about 3.747 scfm, while cfm gives about 3.531.
        /// </summary>
        public static double UnitFlowFromBase(double value, FTUnitFlow unit)
        {
            switch (unit)
            {
                case FTUnitFlow.Unit_l_min: return value;
                case FTUnitFlow.Unit_US_gal_min: return value * 0.2641720523581484;
                case FTUnitFlow.Unit_UK_gal_min: return value * 0.219969;
                case FTUnitFlow.Unit_cfm: return value * 0.03531466672148859;
                case FTUnitFlow.Unit_g_s: return value * 0.02154932191573377;
                case FTUnitFlow.Unit_scfm: return value * 0.02154932191573377 * 1.738744957414918;
                default: return value;
            }
        }

        /// <summary>
        /// Divides by the same products, so g/s and scfm round-trip with l/min: 3.747 scfm gives
        /// back about 100 l/min.
        /// </summary>
        public static double UnitFlowToBase(double value, FTUnitFlow unit)
        {
            switch (unit)
            {
                case FTUnitFlow.Unit_l_min: return value;
                case FTUnitFlow.Unit_US_gal_min: return value / 0.2641720523581484;
                case FTUnitFlow.Unit_UK_gal_min: return value / 0.219969;
                case FTUnitFlow.Unit_cfm: return value / 0.03531466672148859;
                case FTUnitFlow.Unit_g_s: return value / 0.02154932191573377;
                case FTUnitFlow.Unit_scfm: return value / 0.02154932191573377 / 1.738744957414918;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 10 US gal/min to l/min is 10 / 0.264172 ≈ 37.854, returned directly since l/min
        /// is the base.
        /// </summary>
        public static double Value2Value(double val, FTUnitFlow src_unit, FTUnitFlow dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitFlowFromBase(UnitFlowToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitFlow src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitFlow(dest_unit_str));
        }

        #endregion

        #region FTUnitRotSpeed

        /// <summary>
        /// "1/min" and "rpm" are separate entries that convert identically.
        /// </summary>
        public static string[] GetUnitRotSpeedList()
        {
            return new string[] { "1/min", "rpm", "1/s", "rad/s" };
        }

        /// <summary>
        /// Exact match; "RPM" or "Rad/s" fail. A null unit returns false.
        /// </summary>
        public static bool UnitRotSpeedCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitRotSpeedList());
            return list.Contains(unit);
        }

        /// <summary>
        /// Trimmed and lowered before comparing. Null or unknown text means 1/min.
        /// </summary>
        public static FTUnitRotSpeed GetFTUnitRotSpeed(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "1/min")
                {
                    return FTUnitRotSpeed.Unit_1_min;
                }
                else if (unit_str == "rpm")
                {
                    return FTUnitRotSpeed.Unit_rpm;
                }
                else if (unit_str == "1/s")
                {
                    return FTUnitRotSpeed.Unit_1_s;
                }
                else if (unit_str == "rad/s")
                {
                    return FTUnitRotSpeed.Unit_rad_s;
                }
            }
            return FTUnitRotSpeed.Unit_1_min;

        }

        public static string GetUnitRotSpeedStr(FTUnitRotSpeed unit)
        {
            switch (unit)
            {
                case FTUnitRotSpeed.Unit_1_min: return "1/min";
                case FTUnitRotSpeed.Unit_rpm: return "rpm";
                case FTUnitRotSpeed.Unit_1_s: return "1/s";
                case FTUnitRotSpeed.Unit_rad_s: return "rad/s";
                default: return "1/min";
            }
        }

        /// <summary>
        /// 1/min is the base, and rpm equals it. 120 1/min gives 2 1/s or 4π ≈ 12.566 rad/s.
        /// </summary>
        public static double UnitRotSpeedFromBase(double value, FTUnitRotSpeed unit)
        {
            switch (unit)
            {
                case FTUnitRotSpeed.Unit_1_min: return value;
                case FTUnitRotSpeed.Unit_rpm: return value;
                case FTUnitRotSpeed.Unit_1_s: return value / 60;
                case FTUnitRotSpeed.Unit_rad_s: return value * 2 * Math.PI / 60;
                default: return value;
            }
        }

        /// <summary>
        /// 2π rad/s gives 60 1/min, and 5 1/s gives 300.
        /// </summary>
        public static double UnitRotSpeedToBase(double value, FTUnitRotSpeed unit)
        {
            switch (unit)
            {
                case FTUnitRotSpeed.Unit_1_min: return value;
                case FTUnitRotSpeed.Unit_rpm: return value;
                case FTUnitRotSpeed.Unit_1_s: return value * 60;
                case FTUnitRotSpeed.Unit_rad_s: return value / 2 / Math.PI * 60;
                default: return value;
            }
        }

        /// <summary>
        /// Between rpm and 1/min there is no scaling, so the value comes back unchanged even though
        /// the equal-unit shortcut does not apply.
        /// </summary>
        public static double Value2Value(double val, FTUnitRotSpeed src_unit, FTUnitRotSpeed dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitRotSpeedFromBase(UnitRotSpeedToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitRotSpeed src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitRotSpeed(dest_unit_str));
        }

        #endregion

        #region FTUnitCurrent

        public static string[] GetUnitCurrentList()
        {
            return new string[] { "A", "mA", "uA" };
        }

        /// <summary>
        /// Folds 'µ' to 'u', so "µA" passes as "uA". Other case differences still fail, and a null
        /// unit throws from Replace.
        /// </summary>
        public static bool UnitCurrentCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitCurrentList());
            return list.Contains(unit.Replace('µ', 'u'));
        }

        /// <summary>
        /// Accepts "ua" and "µa" after lowering. "MA" also lowers to "ma" and so means milliamps.
        /// </summary>
        public static FTUnitCurrent GetFTUnitCurrent(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "a")
                {
                    return FTUnitCurrent.Unit_A;
                }
                else if (unit_str == "ma")
                {
                    return FTUnitCurrent.Unit_mA;
                }
                else if (unit_str == "ua" || unit_str == "µa")
                {
                    return FTUnitCurrent.Unit_uA;
                }
            }
            return FTUnitCurrent.Unit_A;

        }

        /// <summary>
        /// The micro unit always comes back as "uA", not "µA".
        /// </summary>
        public static string GetUnitCurrentStr(FTUnitCurrent unit)
        {
            switch (unit)
            {
                case FTUnitCurrent.Unit_A: return "A";
                case FTUnitCurrent.Unit_mA: return "mA";
                case FTUnitCurrent.Unit_uA: return "uA";
                default: return "A";
            }
        }

        /// <summary>
        /// Amperes are the base: 0.02 A gives 20 mA or 20,000 uA.
        /// </summary>
        public static double UnitCurrentFromBase(double value, FTUnitCurrent unit)
        {
            switch (unit)
            {
                case FTUnitCurrent.Unit_A: return value;
                case FTUnitCurrent.Unit_mA: return value * 1e3;
                case FTUnitCurrent.Unit_uA: return value * 1e6;
                default: return value;
            }
        }

        /// <summary>
        /// 250 mA gives 0.25 A, and 500,000 uA gives 0.5 A.
        /// </summary>
        public static double UnitCurrentToBase(double value, FTUnitCurrent unit)
        {
            switch (unit)
            {
                case FTUnitCurrent.Unit_A: return value;
                case FTUnitCurrent.Unit_mA: return value / 1e3;
                case FTUnitCurrent.Unit_uA: return value / 1e6;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 1500 uA to mA is 0.0015 A, then 1.5 mA.
        /// </summary>
        public static double Value2Value(double val, FTUnitCurrent src_unit, FTUnitCurrent dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitCurrentFromBase(UnitCurrentToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitCurrent src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitCurrent(dest_unit_str));
        }

        #endregion

        #region FTUnitVoltage

        public static string[] GetUnitVoltageList()
        {
            return new string[] { "V", "mV", "uV" };
        }

        /// <summary>
        /// Like the current check, 'µ' is folded to 'u' before an exact, case-sensitive match.
        /// </summary>
        public static bool UnitVoltageCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitVoltageList());
            return list.Contains(unit.Replace('µ', 'u'));
        }

        /// <summary>
        /// "MV" lowers to "mv" and so means millivolts. Null or unknown text gives volts.
        /// </summary>
        public static FTUnitVoltage GetFTUnitVoltage(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "v")
                {
                    return FTUnitVoltage.Unit_V;
                }
                else if (unit_str == "mv")
                {
                    return FTUnitVoltage.Unit_mV;
                }
                else if (unit_str == "uv" || unit_str == "µv")
                {
                    return FTUnitVoltage.Unit_uV;
                }
            }
            return FTUnitVoltage.Unit_V;

        }

        public static string GetUnitVoltageStr(FTUnitVoltage unit)
        {
            switch (unit)
            {
                case FTUnitVoltage.Unit_V: return "V";
                case FTUnitVoltage.Unit_mV: return "mV";
                case FTUnitVoltage.Unit_uV: return "uV";
                default: return "V";
            }
        }

        /// <summary>
        /// Volts are the base: 0.5 V gives 500 mV or 500,000 uV.
        /// </summary>
        public static double UnitVoltageFromBase(double value, FTUnitVoltage unit)
        {
            switch (unit)
            {
                case FTUnitVoltage.Unit_V: return value;
                case FTUnitVoltage.Unit_mV: return value * 1e3;
                case FTUnitVoltage.Unit_uV: return value * 1e6;
                default: return value;
            }
        }

        /// <summary>
        /// 3300 mV gives 3.3 V.
        /// </summary>
        public static double UnitVoltageToBase(double value, FTUnitVoltage unit)
        {
            switch (unit)
            {
                case FTUnitVoltage.Unit_V: return value;
                case FTUnitVoltage.Unit_mV: return value / 1e3;
                case FTUnitVoltage.Unit_uV: return value / 1e6;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 2500 mV to V is 2.5, returned as the base value itself.
        /// </summary>
        public static double Value2Value(double val, FTUnitVoltage src_unit, FTUnitVoltage dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitVoltageFromBase(UnitVoltageToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitVoltage src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitVoltage(dest_unit_str));
        }

        #endregion

        #region FTUnitResistance

        public static string[] GetUnitResistanceList()
        {
            return new string[] { "Ohm", "kOhm", "MOhm" };
        }

        /// <summary>
        /// "ohm" in lower case fails, because the list spells "Ohm".
        /// </summary>
        public static bool UnitResistanceCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitResistanceList());
            return list.Contains(unit);
        }

        /// <summary>
        /// Lowering makes "MOhm" compare as "mohm". There is no milliohm unit, so "mohm" in any
        /// casing means megaohm here.
        /// </summary>
        public static FTUnitResistance GetFTUnitResistance(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "ohm")
                {
                    return FTUnitResistance.Unit_Ohm;
                }
                else if (unit_str == "kohm")
                {
                    return FTUnitResistance.Unit_kOhm;
                }
                else if (unit_str == "mohm")
                {
                    return FTUnitResistance.Unit_MOhm;
                }
            }
            return FTUnitResistance.Unit_Ohm;

        }

        public static string GetUnitResistanceStr(FTUnitResistance unit)
        {
            switch (unit)
            {
                case FTUnitResistance.Unit_Ohm: return "Ohm";
                case FTUnitResistance.Unit_kOhm: return "kOhm";
                case FTUnitResistance.Unit_MOhm: return "MOhm";
                default: return "Ohm";
            }
        }

        /// <summary>
        /// Ohms are the base: 4700 Ohm gives 4.7 kOhm or 0.0047 MOhm.
        /// </summary>
        public static double UnitResistanceFromBase(double value, FTUnitResistance unit)
        {
            switch (unit)
            {
                case FTUnitResistance.Unit_Ohm: return value;
                case FTUnitResistance.Unit_kOhm: return value / 1e3;
                case FTUnitResistance.Unit_MOhm: return value / 1e6;
                default: return value;
            }
        }

        /// <summary>
        /// 4.7 kOhm gives 4700 Ohm, and 1 MOhm gives 1,000,000 Ohm.
        /// </summary>
        public static double UnitResistanceToBase(double value, FTUnitResistance unit)
        {
            switch (unit)
            {
                case FTUnitResistance.Unit_Ohm: return value;
                case FTUnitResistance.Unit_kOhm: return value * 1e3;
                case FTUnitResistance.Unit_MOhm: return value * 1e6;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 2.2 MOhm to kOhm is 2,200,000 Ohm, then 2200 kOhm.
        /// </summary>
        public static double Value2Value(double val, FTUnitResistance src_unit, FTUnitResistance dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitResistanceFromBase(UnitResistanceToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitResistance src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitResistance(dest_unit_str));
        }

        #endregion

        #region FTUnitCapacity

        public static string[] GetUnitCapacityList()
        {
            return new string[] { "F", "mF", "uF", "nF" };
        }

        /// <summary>
        /// 'µ' is folded to 'u', so "µF" passes as "uF"; "NF" still fails.
        /// </summary>
        public static bool UnitCapacityCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitCapacityList());
            return list.Contains(unit.Replace('µ', 'u'));
        }

        /// <summary>
        /// "MF" lowers to "mf" and is read as millifarads. "µf" and "uf" both give microfarads.
        /// </summary>
        public static FTUnitCapacity GetFTUnitCapacity(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "f")
                {
                    return FTUnitCapacity.Unit_F;
                }
                else if (unit_str == "mf")
                {
                    return FTUnitCapacity.Unit_mF;
                }
                else if (unit_str == "uf" || unit_str == "µf")
                {
                    return FTUnitCapacity.Unit_uF;
                }
                else if (unit_str == "nf")
                {
                    return FTUnitCapacity.Unit_nF;
                }
            }
            return FTUnitCapacity.Unit_F;

        }

        public static string GetUnitCapacityStr(FTUnitCapacity unit)
        {
            switch (unit)
            {
                case FTUnitCapacity.Unit_F: return "F";
                case FTUnitCapacity.Unit_mF: return "mF";
                case FTUnitCapacity.Unit_uF: return "uF";
                case FTUnitCapacity.Unit_nF: return "nF";
                default: return "F";
            }
        }

        /// <summary>
        /// Farads are the base: 0.000001 F gives 1 uF or 1000 nF.
        /// </summary>
        public static double UnitCapacityFromBase(double value, FTUnitCapacity unit)
        {
            switch (unit)
            {
                case FTUnitCapacity.Unit_F: return value;
                case FTUnitCapacity.Unit_mF: return value * 1e3;
                case FTUnitCapacity.Unit_uF: return value * 1e6;
                case FTUnitCapacity.Unit_nF: return value * 1e9;
                default: return value;
            }
        }

        /// <summary>
        /// 100 nF gives 1e-7 F, and 10 mF gives 0.01 F.
        /// </summary>
        public static double UnitCapacityToBase(double value, FTUnitCapacity unit)
        {
            switch (unit)
            {
                case FTUnitCapacity.Unit_F: return value;
                case FTUnitCapacity.Unit_mF: return value / 1e3;
                case FTUnitCapacity.Unit_uF: return value / 1e6;
                case FTUnitCapacity.Unit_nF: return value / 1e9;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 470 nF to uF is 4.7e-7 F, then 0.47 uF.
        /// </summary>
        public static double Value2Value(double val, FTUnitCapacity src_unit, FTUnitCapacity dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitCapacityFromBase(UnitCapacityToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitCapacity src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitCapacity(dest_unit_str));
        }

        #endregion

        #region FTUnitInductivity

        public static string[] GetUnitInductivityList()
        {
            return new string[] { "H", "mH", "uH" };
        }

        /// <summary>
        /// 'µ' is folded to 'u' before an exact match, so "µH" passes and "MH" fails.
        /// </summary>
        public static bool UnitInductivityCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitInductivityList());
            return list.Contains(unit.Replace('µ', 'u'));
        }

        /// <summary>
        /// Lowering turns "mH" into "mh", and "µh" and "uh" both give microhenries. Null or unknown
        /// text gives henries.
        /// </summary>
        public static FTUnitInductivity GetFTUnitInductivity(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "h")
                {
                    return FTUnitInductivity.Unit_H;
                }
                else if (unit_str == "mh")
                {
                    return FTUnitInductivity.Unit_mH;
                }
                else if (unit_str == "uh" || unit_str == "µh")
                {
                    return FTUnitInductivity.Unit_uH;
                }
            }
            return FTUnitInductivity.Unit_H;

        }

        public static string GetUnitInductivityStr(FTUnitInductivity unit)
        {
            switch (unit)
            {
                case FTUnitInductivity.Unit_H: return "H";
                case FTUnitInductivity.Unit_mH: return "mH";
                case FTUnitInductivity.Unit_uH: return "uH";
                default: return "H";
            }
        }

        /// <summary>
        /// Henries are the base: 0.01 H gives 10 mH or 10,000 uH.
        /// </summary>
        public static double UnitInductivityFromBase(double value, FTUnitInductivity unit)
        {
            switch (unit)
            {
                case FTUnitInductivity.Unit_H: return value;
                case FTUnitInductivity.Unit_mH: return value * 1e3;
                case FTUnitInductivity.Unit_uH: return value * 1e6;
                default: return value;
            }
        }

        /// <summary>
        /// 330 uH gives 0.00033 H.
        /// </summary>
        public static double UnitInductivityToBase(double value, FTUnitInductivity unit)
        {
            switch (unit)
            {
                case FTUnitInductivity.Unit_H: return value;
                case FTUnitInductivity.Unit_mH: return value / 1e3;
                case FTUnitInductivity.Unit_uH: return value / 1e6;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 330 uH to mH is 0.00033 H, then 0.33 mH.
        /// </summary>
        public static double Value2Value(double val, FTUnitInductivity src_unit, FTUnitInductivity dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitInductivityFromBase(UnitInductivityToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitInductivity src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitInductivity(dest_unit_str));
        }

        #endregion

        #region FTUnitFrequency

        public static string[] GetUnitFrequencyList()
        {
            return new string[] { "Hz", "kHz" };
        }

        /// <summary>
        /// Exact match, so "hz" or "KHz" fail. A null unit returns false.
        /// </summary>
        public static bool UnitFrequencyCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitFrequencyList());
            return list.Contains(unit);
        }

        /// <summary>
        /// Lowered before comparing, so "KHZ" means kHz. Null or unknown text gives Hz.
        /// </summary>
        public static FTUnitFrequency GetFTUnitFrequency(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "hz")
                {
                    return FTUnitFrequency.Unit_Hz;
                }
                else if (unit_str == "khz")
                {
                    return FTUnitFrequency.Unit_kHz;
                }
            }
            return FTUnitFrequency.Unit_Hz;

        }

        public static string GetUnitFrequencyStr(FTUnitFrequency unit)
        {
            switch (unit)
            {
                case FTUnitFrequency.Unit_Hz: return "Hz";
                case FTUnitFrequency.Unit_kHz: return "kHz";
                default: return "Hz";
            }
        }

        /// <summary>
        /// Hertz are the base: 2500 Hz gives 2.5 kHz.
        /// </summary>
        public static double UnitFrequencyFromBase(double value, FTUnitFrequency unit)
        {
            switch (unit)
            {
                case FTUnitFrequency.Unit_Hz: return value;
                case FTUnitFrequency.Unit_kHz: return value / 1e3;
                default: return value;
            }
        }

        /// <summary>
        /// 2.5 kHz gives 2500 Hz.
        /// </summary>
        public static double UnitFrequencyToBase(double value, FTUnitFrequency unit)
        {
            switch (unit)
            {
                case FTUnitFrequency.Unit_Hz: return value;
                case FTUnitFrequency.Unit_kHz: return value * 1e3;
                default: return value;
            }
        }

        /// <summary>
        /// Equal units return val unchanged; Hz and kHz differ only by the factor 1000.
        /// </summary>
        public static double Value2Value(double val, FTUnitFrequency src_unit, FTUnitFrequency dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitFrequencyFromBase(UnitFrequencyToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitFrequency src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitFrequency(dest_unit_str));
        }

        #endregion

        #region FTUnitPower

        public static string[] GetUnitPowerList()
        {
            return new string[] { "W", "kW", "mW" };
        }

        /// <summary>
        /// Folding '²' leaves these symbols as they are, so the match is exact and case-sensitive.
        /// A null unit throws from Replace.
        /// </summary>
        public static bool UnitPowerCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitPowerList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// "MW" lowers to "mw" and maps to milliwatts. Null or unknown text gives watts.
        /// </summary>
        public static FTUnitPower GetFTUnitPower(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "w")
                {
                    return FTUnitPower.Unit_W;
                }
                else if (unit_str == "kw")
                {
                    return FTUnitPower.Unit_kW;
                }
                else if (unit_str == "mw")
                {
                    return FTUnitPower.Unit_mW;
                }
            }
            return FTUnitPower.Unit_W;

        }

        public static string GetUnitPowerStr(FTUnitPower unit)
        {
            switch (unit)
            {
                case FTUnitPower.Unit_W: return "W";
                case FTUnitPower.Unit_kW: return "kW";
                case FTUnitPower.Unit_mW: return "mW";
                default: return "W";
            }
        }

        /// <summary>
        /// Watts are the base. kW divides and mW multiplies, so 1.5 W gives 0.0015 kW and 1500 mW.
        /// </summary>
        public static double UnitPowerFromBase(double value, FTUnitPower unit)
        {
            switch (unit)
            {
                case FTUnitPower.Unit_W: return value;
                case FTUnitPower.Unit_kW: return value / 1e3;
                case FTUnitPower.Unit_mW: return value * 1e3;
                default: return value;
            }
        }

        /// <summary>
        /// 2 kW gives 2000 W, and 250 mW gives 0.25 W.
        /// </summary>
        public static double UnitPowerToBase(double value, FTUnitPower unit)
        {
            switch (unit)
            {
                case FTUnitPower.Unit_W: return value;
                case FTUnitPower.Unit_kW: return value * 1e3;
                case FTUnitPower.Unit_mW: return value / 1e3;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 2 kW to mW is 2000 W, then 2,000,000 mW.
        /// </summary>
        public static double Value2Value(double val, FTUnitPower src_unit, FTUnitPower dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }
            return UnitPowerFromBase(UnitPowerToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitPower src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitPower(dest_unit_str));
        }

        #endregion

        #region FTUnitApparentElectricPower

        public static string[] GetUnitApparentElectricPowerList()
        {
            return new string[] { "VA", "kVA" };
        }

        /// <summary>
        /// Exact match against "VA" and "kVA"; "va" fails and a null unit throws from Replace.
        /// </summary>
        public static bool UnitApparentElectricPowerCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitApparentElectricPowerList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Case-insensitive after trimming. Null or unknown text gives VA.
        /// </summary>
        public static FTUnitApparentElectricPower GetFTUnitApparentElectricPower(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "va")
                {
                    return FTUnitApparentElectricPower.Unit_VA;
                }
                else if (unit_str == "kva")
                {
                    return FTUnitApparentElectricPower.Unit_kVA;
                }
            }
            return FTUnitApparentElectricPower.Unit_VA;

        }

        public static string GetUnitApparentElectricPowerStr(FTUnitApparentElectricPower unit)
        {
            switch (unit)
            {
                case FTUnitApparentElectricPower.Unit_VA: return "VA";
                case FTUnitApparentElectricPower.Unit_kVA: return "kVA";
                default: return "VA";
            }
        }

        /// <summary>
        /// VA is the base: 1500 VA gives 1.5 kVA.
        /// </summary>
        public static double UnitApparentElectricPowerFromBase(double value, FTUnitApparentElectricPower unit)
        {
            switch (unit)
            {
                case FTUnitApparentElectricPower.Unit_VA: return value;
                case FTUnitApparentElectricPower.Unit_kVA: return value / 1e3;
                default: return value;
            }
        }

        /// <summary>
        /// 1.5 kVA gives 1500 VA.
        /// </summary>
        public static double UnitApparentElectricPowerToBase(double value, FTUnitApparentElectricPower unit)
        {
            switch (unit)
            {
                case FTUnitApparentElectricPower.Unit_VA: return value;
                case FTUnitApparentElectricPower.Unit_kVA: return value * 1e3;
                default: return value;
            }
        }

        /// <summary>
        /// Equal units return val unchanged; otherwise the result goes through VA.
        /// </summary>
        public static double Value2Value(double val, FTUnitApparentElectricPower src_unit, FTUnitApparentElectricPower dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitApparentElectricPowerFromBase(UnitApparentElectricPowerToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitApparentElectricPower src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitApparentElectricPower(dest_unit_str));
        }

        #endregion

        #region FTUnitReactiveElectricPower

        public static string[] GetUnitReactiveElectricPowerList()
        {
            return new string[] { "var", "kvar" };
        }

        /// <summary>
        /// Exact match against lowercase "var" and "kvar"; "VAR" fails.
        /// </summary>
        public static bool UnitReactiveElectricPowerCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitReactiveElectricPowerList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Null or unrecognised text returns Unit_kvar, whereas GetUnitReactiveElectricPowerStr's
        /// default branch returns "var".
        /// </summary>
        public static FTUnitReactiveElectricPower GetFTUnitReactiveElectricPower(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "var")
                {
                    return FTUnitReactiveElectricPower.Unit_var;
                }
                else if (unit_str == "kvar")
                {
                    return FTUnitReactiveElectricPower.Unit_kvar;
                }
            }
            return FTUnitReactiveElectricPower.Unit_kvar;

        }

        /// <summary>
        /// Both handled units map to their list spelling; the default branch answers "var".
        /// </summary>
        public static string GetUnitReactiveElectricPowerStr(FTUnitReactiveElectricPower unit)
        {
            switch (unit)
            {
                case FTUnitReactiveElectricPower.Unit_var: return "var";
                case FTUnitReactiveElectricPower.Unit_kvar: return "kvar";
                default: return "var";
            }
        }

        /// <summary>
        /// var is the base: 2500 var gives 2.5 kvar.
        /// </summary>
        public static double UnitReactiveElectricPowerFromBase(double value, FTUnitReactiveElectricPower unit)
        {
            switch (unit)
            {
                case FTUnitReactiveElectricPower.Unit_var: return value;
                case FTUnitReactiveElectricPower.Unit_kvar: return value / 1e3;
                default: return value;
            }
        }

        /// <summary>
        /// 2.5 kvar gives 2500 var.
        /// </summary>
        public static double UnitReactiveElectricPowerToBase(double value, FTUnitReactiveElectricPower unit)
        {
            switch (unit)
            {
                case FTUnitReactiveElectricPower.Unit_var: return value;
                case FTUnitReactiveElectricPower.Unit_kvar: return value * 1e3;
                default: return value;
            }
        }

        /// <summary>
        /// An unknown destination string parses as kvar, so Value2Value(2500, var, "x") gives 2.5.
        /// </summary>
        public static double Value2Value(double val, FTUnitReactiveElectricPower src_unit, FTUnitReactiveElectricPower dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitReactiveElectricPowerFromBase(UnitReactiveElectricPowerToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitReactiveElectricPower src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitReactiveElectricPower(dest_unit_str));
        }

        #endregion

        #region FTUnitTorque

        /// <summary>
        /// The list uses dotted spellings only; the undotted forms are accepted by the parser but
        /// fail UnitTorqueCheck.
        /// </summary>
        public static string[] GetUnitTorqueList()
        {
            return new string[] { "N.m", "dN.m", "in.lb", "ft.lb" };
        }

        /// <summary>
        /// Exact match after '²' folding, so "Nm" fails here although GetFTUnitTorque accepts it.
        /// </summary>
        public static bool UnitTorqueCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitTorqueList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Accepts both dotted and undotted spellings: "Nm" and "N.m" both give Unit_Nm. Null or
        /// unknown text gives N.m.
        /// </summary>
        public static FTUnitTorque GetFTUnitTorque(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "n.m" || unit_str == "nm")
                {
                    return FTUnitTorque.Unit_Nm;
                }
                else if (unit_str == "dn.m" || unit_str == "dnm")
                {
                    return FTUnitTorque.Unit_dNm;
                }
                else if (unit_str == "in.lb" || unit_str == "inlb")
                {
                    return FTUnitTorque.Unit_inlb;
                }
                else if (unit_str == "ft.lb" || unit_str == "ftlb")
                {
                    return FTUnitTorque.Unit_ftlb;
                }
            }
            return FTUnitTorque.Unit_Nm;

        }

        /// <summary>
        /// Always returns the dotted spelling, matching the list.
        /// </summary>
        public static string GetUnitTorqueStr(FTUnitTorque unit)
        {
            switch (unit)
            {
                case FTUnitTorque.Unit_Nm: return "N.m";
                case FTUnitTorque.Unit_dNm: return "dN.m";
                case FTUnitTorque.Unit_inlb: return "in.lb";
                case FTUnitTorque.Unit_ftlb: return "ft.lb";
                default: return "N.m";
            }
        }

        /// <summary>
        /// N.m is the base, and the imperial units divide by their size in N.m: 1 N.m gives 10
        /// dN.m, about 8.8507 in.lb or about 0.73756 ft.lb.
        /// </summary>
        public static double UnitTorqueFromBase(double value, FTUnitTorque unit)
        {
            switch (unit)
            {
                case FTUnitTorque.Unit_Nm: return value;
                case FTUnitTorque.Unit_dNm: return value * 1e1;
                case FTUnitTorque.Unit_inlb: return value / .1129848290276167;
                case FTUnitTorque.Unit_ftlb: return value / 1.3558179483314003;
                default: return value;
            }
        }

        /// <summary>
        /// 12 in.lb gives about 1.3558 N.m, the same as 1 ft.lb; 5 dN.m gives 0.5 N.m.
        /// </summary>
        public static double UnitTorqueToBase(double value, FTUnitTorque unit)
        {
            switch (unit)
            {
                case FTUnitTorque.Unit_Nm: return value;
                case FTUnitTorque.Unit_dNm: return value / 1e1;
                case FTUnitTorque.Unit_inlb: return value * .1129848290276167;
                case FTUnitTorque.Unit_ftlb: return value * 1.3558179483314003;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 1 ft.lb to in.lb is about 1.3558 N.m, then about 12 in.lb.
        /// </summary>
        public static double Value2Value(double val, FTUnitTorque src_unit, FTUnitTorque dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitTorqueFromBase(UnitTorqueToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitTorque src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitTorque(dest_unit_str));
        }

        #endregion

        #region FTUnitTemp

        /// <summary>
        /// Degree units carry the '°' sign, so the check needs it too; "C" alone fails.
        /// </summary>
        public static string[] GetUnitTempList()
        {
            return new string[] { "K", "°F", "°C" };
        }

        /// <summary>
        /// Exact match after folding, so "°c" fails while "°C" passes.
        /// </summary>
        public static bool UnitTempCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitTempList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Recognises "k", "°f" and "°c" after lowering. "C" without '°' falls back to kelvin, as
        /// does null.
        /// </summary>
        public static FTUnitTemp GetFTUnitTemp(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "k")
                {
                    return FTUnitTemp.Unit_K;
                }
                else if (unit_str == "°f")
                {
                    return FTUnitTemp.Unit_F;
                }
                else if (unit_str == "°c")
                {
                    return FTUnitTemp.Unit_C;
                }
            }
            return FTUnitTemp.Unit_K;
        }

        /// <summary>
        /// Output keeps the '°' sign for Celsius and Fahrenheit, matching the list.
        /// </summary>
        public static string GetUnitTempStr(FTUnitTemp unit)
        {
            switch (unit)
            {
                case FTUnitTemp.Unit_K: return "K";
                case FTUnitTemp.Unit_F: return "°F";
                case FTUnitTemp.Unit_C: return "°C";
                default: return "K";
            }
        }

        /// <summary>
        /// Kelvin is the base, and this conversion uses offsets, not just scaling: 373.15 K gives
        /// 100 °C and 212 °F.
        /// </summary>
        public static double UnitTempFromBase(double value, FTUnitTemp unit)
        {
            switch (unit)
            {
                case FTUnitTemp.Unit_K: return value;
                case FTUnitTemp.Unit_C: return value - 273.15;
                case FTUnitTemp.Unit_F: return (value - 273.15) * 1.8 + 32;
                default: return value;
            }
        }

        /// <summary>
        /// 32 °F gives (32 − 32) / 1.8 + 273.15 = 273.15 K, and 25 °C gives 298.15 K.
        /// </summary>
        public static double UnitTempToBase(double value, FTUnitTemp unit)
        {
            switch (unit)
            {
                case FTUnitTemp.Unit_K: return value;
                case FTUnitTemp.Unit_C: return value + 273.15;
                case FTUnitTemp.Unit_F: return (value - 32) / 1.8 + 273.15;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 100 °C to °F is 373.15 K, then 212 °F. Because of the offsets, a zero input
        /// here generally does not give zero.
        /// </summary>
        public static double Value2Value(double val, FTUnitTemp src_unit, FTUnitTemp dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitTempFromBase(UnitTempToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitTemp src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitTemp(dest_unit_str));
        }

        #endregion

        #region FTUnitPerc

        public static string[] GetUnitPercList()
        {
            return new string[] { "%" };
        }

        /// <summary>
        /// Only "%" passes; a null unit returns false.
        /// </summary>
        public static bool UnitPercCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitPercList());
            return list.Contains(unit);
        }

        /// <summary>
        /// Every input, null included, yields Unit_perc, since the fallback is the same single
        /// unit.
        /// </summary>
        public static FTUnitPerc GetFTUnitPerc(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "%")
                {
                    return FTUnitPerc.Unit_perc;
                }
            }
            return FTUnitPerc.Unit_perc;

        }

        /// <summary>
        /// Ignores its argument and always returns "%".
        /// </summary>
        public static string GetUnitPercStr(FTUnitPerc unit)
        {
            return "%";
        }

        /// <summary>
        /// Identity: a percentage has one unit, so nothing is scaled.
        /// </summary>
        public static double UnitPercFromBase(double value, FTUnitPerc unit)
        {
            return value;
        }

        public static double UnitPercToBase(double value, FTUnitPerc unit)
        {
            return value;
        }

        /// <summary>
        /// With a single unit both paths return val unchanged.
        /// </summary>
        public static double Value2Value(double val, FTUnitPerc src_unit, FTUnitPerc dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitPercFromBase(UnitPercToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitPerc src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitPerc(dest_unit_str));
        }

        #endregion

        #region FTUnitDensity

        public static string[] GetUnitDensityList()
        {
            return new string[] { "lb/ft3", "kg/m3" };
        }

        /// <summary>
        /// Exact match after '²' folding; "kg/m³" fails because '³' is not folded.
        /// </summary>
        public static bool UnitDensityCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitDensityList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Accepts both the "3" and "³" spellings. Null or unknown text gives kg/m³.
        /// </summary>
        public static FTUnitDensity GetFTUnitDensity(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "kg/m3" || unit_str == "kg/m³")
                {
                    return FTUnitDensity.Unit_kg_m3;
                }
                else if (unit_str == "lb/ft3" || unit_str == "lb/ft³")
                {
                    return FTUnitDensity.Unit_lb_ft3;
                }
            }
            return FTUnitDensity.Unit_kg_m3;

        }

        public static string GetUnitDensityStr(FTUnitDensity unit)
        {
            switch (unit)
            {
                case FTUnitDensity.Unit_kg_m3: return "kg/m3";
                case FTUnitDensity.Unit_lb_ft3: return "lb/ft3";
                default: return "kg/m3";
            }
        }

        /// <summary>
        /// kg/m³ is the base: 1000 kg/m³ gives about 62.43 lb/ft³.
        /// </summary>
        public static double UnitDensityFromBase(double value, FTUnitDensity unit)
        {
            switch (unit)
            {
                case FTUnitDensity.Unit_kg_m3: return value;
                case FTUnitDensity.Unit_lb_ft3: return value / 16.01846337396;
                default: return value;
            }
        }

        /// <summary>
        /// 1 lb/ft³ gives about 16.018 kg/m³.
        /// </summary>
        public static double UnitDensityToBase(double value, FTUnitDensity unit)
        {
            switch (unit)
            {
                case FTUnitDensity.Unit_kg_m3: return value;
                case FTUnitDensity.Unit_lb_ft3: return value * 16.01846337396;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 62.43 lb/ft³ to kg/m³ returns about 1000 directly, since kg/m³ is the base.
        /// </summary>
        public static double Value2Value(double val, FTUnitDensity src_unit, FTUnitDensity dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitDensityFromBase(UnitDensityToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitDensity src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitDensity(dest_unit_str));
        }

        #endregion

        #region FTUnitViscosityDyn

        public static string[] GetUnitViscosityDynList()
        {
            return new string[] { "cSt", "ft2/s", "mm2/s", "m2/s", "in2/s" };
        }

        /// <summary>
        /// '²' is folded, so "mm²/s" passes as "mm2/s"; "cst" fails because the list spells "cSt".
        /// </summary>
        public static bool UnitViscosityDynCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitViscosityDynList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Accepts digit and superscript forms. "cSt" has no superscript variant. Null or unknown
        /// gives m²/s, although the list starts with "cSt".
        /// </summary>
        public static FTUnitViscosityDyn GetFTUnitViscosityDyn(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "m2/s" || unit_str == "m²/s")
                {
                    return FTUnitViscosityDyn.Unit_m2_s;
                }
                else if (unit_str == "mm2/s" || unit_str == "mm²/s")
                {
                    return FTUnitViscosityDyn.Unit_mm2_s;
                }
                else if (unit_str == "ft2/s" || unit_str == "ft²/s")
                {
                    return FTUnitViscosityDyn.Unit_ft2_s;
                }
                else if (unit_str == "in2/s" || unit_str == "in²/s")
                {
                    return FTUnitViscosityDyn.Unit_in2_s;
                }
                else if (unit_str == "cst")
                {
                    return FTUnitViscosityDyn.Unit_cSt;
                }
            }
            return FTUnitViscosityDyn.Unit_m2_s;

        }

        public static string GetUnitViscosityDynStr(FTUnitViscosityDyn unit)
        {
            switch (unit)
            {
                case FTUnitViscosityDyn.Unit_m2_s: return "m2/s";
                case FTUnitViscosityDyn.Unit_mm2_s: return "mm2/s";
                case FTUnitViscosityDyn.Unit_ft2_s: return "ft2/s";
                case FTUnitViscosityDyn.Unit_in2_s: return "in2/s";
                case FTUnitViscosityDyn.Unit_cSt: return "cSt";
                default: return "m2/s";
            }
        }

        /// <summary>
        /// m²/s is the base. cSt and mm²/s share one factor, so 1e-5 m²/s gives 10 of either.
        /// </summary>
        public static double UnitViscosityDynFromBase(double value, FTUnitViscosityDyn unit)
        {
            switch (unit)
            {
                case FTUnitViscosityDyn.Unit_m2_s: return value;
                case FTUnitViscosityDyn.Unit_mm2_s: return value / 1e-6;
                case FTUnitViscosityDyn.Unit_cSt: return value / 1e-6;
                case FTUnitViscosityDyn.Unit_ft2_s: return value / 9.290304e-2;
                case FTUnitViscosityDyn.Unit_in2_s: return value / 6.4516e-4;
                default: return value;
            }
        }

        /// <summary>
        /// 46 cSt gives 4.6e-5 m²/s, and 1 ft²/s gives 0.09290304 m²/s.
        /// </summary>
        public static double UnitViscosityDynToBase(double value, FTUnitViscosityDyn unit)
        {
            switch (unit)
            {
                case FTUnitViscosityDyn.Unit_m2_s: return value;
                case FTUnitViscosityDyn.Unit_mm2_s: return value * 1e-6;
                case FTUnitViscosityDyn.Unit_cSt: return value * 1e-6;
                case FTUnitViscosityDyn.Unit_ft2_s: return value * 9.290304e-2;
                case FTUnitViscosityDyn.Unit_in2_s: return value * 6.4516e-4;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 1 in²/s to cSt is 6.4516e-4 m²/s, then 645.16 cSt. cSt and mm²/s convert to
        /// each other unchanged.
        /// </summary>
        public static double Value2Value(double val, FTUnitViscosityDyn src_unit, FTUnitViscosityDyn dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitViscosityDynFromBase(UnitViscosityDynToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitViscosityDyn src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitViscosityDyn(dest_unit_str));
        }

        #endregion

        #region FTUnitSpecSpeed

        public static string[] GetUnitSpecSpeedList()
        {
            return new string[] { "kJ/(kg.K)", "btu/(lb.R)", "J/(kg.K)" };
        }

        /// <summary>
        /// The entries contain parentheses and dots and must match exactly, casing included.
        /// </summary>
        public static bool UnitSpecSpeedCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitSpecSpeedList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Compares the lowered text including parentheses and dots, so spacing differences fail.
        /// Null or unknown text gives J/(kg.K).
        /// </summary>
        public static FTUnitSpecSpeed GetFTUnitSpecSpeed(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "j/(kg.k)")
                {
                    return FTUnitSpecSpeed.Unit_J_kgK;
                }
                else if (unit_str == "kj/(kg.k)")
                {
                    return FTUnitSpecSpeed.Unit_kJ_kgK;
                }
                else if (unit_str == "btu/(lb.r)")
                {
                    return FTUnitSpecSpeed.Unit_btu_lbR;
                }
            }
            return FTUnitSpecSpeed.Unit_J_kgK;

        }

        public static string GetUnitSpecSpeedStr(FTUnitSpecSpeed unit)
        {
            switch (unit)
            {
                case FTUnitSpecSpeed.Unit_J_kgK: return "J/(kg.K)";
                case FTUnitSpecSpeed.Unit_kJ_kgK: return "kJ/(kg.K)";
                case FTUnitSpecSpeed.Unit_btu_lbR: return "btu/(lb.R)";
                default: return "J/(kg.K)";
            }
        }

        /// <summary>
        /// J/(kg.K) is the base: 4186.8 gives 4.1868 kJ/(kg.K) or 1 btu/(lb.R).
        /// </summary>
        public static double UnitSpecSpeedFromBase(double value, FTUnitSpecSpeed unit)
        {
            switch (unit)
            {
                case FTUnitSpecSpeed.Unit_J_kgK: return value;
                case FTUnitSpecSpeed.Unit_kJ_kgK: return value / 1e3;
                case FTUnitSpecSpeed.Unit_btu_lbR: return value / 4186.8;
                default: return value;
            }
        }

        /// <summary>
        /// 1 btu/(lb.R) gives 4186.8 J/(kg.K), and 2 kJ/(kg.K) gives 2000.
        /// </summary>
        public static double UnitSpecSpeedToBase(double value, FTUnitSpecSpeed unit)
        {
            switch (unit)
            {
                case FTUnitSpecSpeed.Unit_J_kgK: return value;
                case FTUnitSpecSpeed.Unit_kJ_kgK: return value * 1e3;
                case FTUnitSpecSpeed.Unit_btu_lbR: return value * 4186.8;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 1 btu/(lb.R) to kJ/(kg.K) is 4186.8, then 4.1868.
        /// </summary>
        public static double Value2Value(double val, FTUnitSpecSpeed src_unit, FTUnitSpecSpeed dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitSpecSpeedFromBase(UnitSpecSpeedToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitSpecSpeed src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitSpecSpeed(dest_unit_str));
        }

        #endregion

        #region FTUnitVISC_FRIC

        public static string[] GetUnitViscFricList()
        {
            return new string[] { "MPa.min2/l2", "bar.min2/l2", "psi.min2/US gal2", "psi.min2/UK gal2" };
        }

        /// <summary>
        /// Folding turns "min²/l²" into "min2/l2". The gallon entries still need their exact
        /// "US"/"UK" casing.
        /// </summary>
        public static bool UnitViscFricCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitViscFricList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Accepts digit and superscript spellings after lowering. Null or unknown text gives
        /// MPa.min2/l2.
        /// </summary>
        public static FTUnitVISC_FRIC GetFTUnitViscFric(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "mpa.min2/l2" || unit_str == "mpa.min²/l²")
                {
                    return FTUnitVISC_FRIC.Unit_MPa_min2_l2;
                }
                else if (unit_str == "bar.min2/l2" || unit_str == "bar.min²/l²")
                {
                    return FTUnitVISC_FRIC.Unit_bar_min2_l2;
                }
                else if (unit_str == "psi.min2/us gal2" || unit_str == "psi.min²/us gal²")
                {
                    return FTUnitVISC_FRIC.Unit_psi_min2_USgal2;
                }
                else if (unit_str == "psi.min2/uk gal2" || unit_str == "psi.min²/uk gal²")
                {
                    return FTUnitVISC_FRIC.Unit_psi_min2_UKgal2;
                }
            }
            return FTUnitVISC_FRIC.Unit_MPa_min2_l2;

        }

        public static string GetUnitViscFricStr(FTUnitVISC_FRIC unit)
        {
            switch (unit)
            {
                case FTUnitVISC_FRIC.Unit_MPa_min2_l2: return "MPa.min2/l2";
                case FTUnitVISC_FRIC.Unit_bar_min2_l2: return "bar.min2/l2";
                case FTUnitVISC_FRIC.Unit_psi_min2_USgal2: return "psi.min2/US gal2";
                case FTUnitVISC_FRIC.Unit_psi_min2_UKgal2: return "psi.min2/UK gal2";
                default: return "MPa.min2/l2";
            }
        }

        /// <summary>
        /// MPa.min2/l2 is the base: 1 gives 10 bar.min2/l2, about 2106.4 psi.min2/US gal2 or about
        /// 3038.0 psi.min2/UK gal2.
        /// </summary>
        public static double UnitViscFricFromBase(double value, FTUnitVISC_FRIC unit)
        {
            switch (unit)
            {
                case FTUnitVISC_FRIC.Unit_MPa_min2_l2: return value;
                case FTUnitVISC_FRIC.Unit_bar_min2_l2: return value * 1e1;
                case FTUnitVISC_FRIC.Unit_psi_min2_USgal2: return value * 2106.41333475507;
                case FTUnitVISC_FRIC.Unit_psi_min2_UKgal2: return value * 3038.04619897917;
                default: return value;
            }
        }

        /// <summary>
        /// 10 bar.min2/l2 gives 1 MPa.min2/l2; the psi forms divide by the same factors used above.
        /// </summary>
        public static double UnitViscFricToBase(double value, FTUnitVISC_FRIC unit)
        {
            switch (unit)
            {
                case FTUnitVISC_FRIC.Unit_MPa_min2_l2: return value;
                case FTUnitVISC_FRIC.Unit_bar_min2_l2: return value / 1e1;
                case FTUnitVISC_FRIC.Unit_psi_min2_USgal2: return value / 2106.41333475507;
                case FTUnitVISC_FRIC.Unit_psi_min2_UKgal2: return value / 3038.04619897917;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 2106.41 psi.min2/US gal2 to bar.min2/l2 is about 1 MPa.min2/l2, then about 10.
        /// </summary>
        public static double Value2Value(double val, FTUnitVISC_FRIC src_unit, FTUnitVISC_FRIC dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitViscFricFromBase(UnitViscFricToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitVISC_FRIC src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitViscFric(dest_unit_str));
        }

        #endregion

        #region FTUnitVISC_VISC

        public static string[] GetUnitViscViscList()
        {
            return new string[] { "N.s/m", "lbf.s/in", "lbf.s/ft" };
        }

        /// <summary>
        /// Exact match of the dotted forms, so "Ns/m" or "N.S/M" fail.
        /// </summary>
        public static bool UnitViscViscCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitViscViscList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Lowered comparison of the dotted forms only. Null or unknown text gives N.s/m.
        /// </summary>
        public static FTUnitVISC_VISC GetFTUnitViscVisc(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "n.s/m")
                {
                    return FTUnitVISC_VISC.Unit_Ns_m;
                }
                else if (unit_str == "lbf.s/in")
                {
                    return FTUnitVISC_VISC.Unit_lbfs_in;
                }
                else if (unit_str == "lbf.s/ft")
                {
                    return FTUnitVISC_VISC.Unit_lbfs_ft;
                }
            }
            return FTUnitVISC_VISC.Unit_Ns_m;

        }

        public static string GetUnitViscViscStr(FTUnitVISC_VISC unit)
        {
            switch (unit)
            {
                case FTUnitVISC_VISC.Unit_Ns_m: return "N.s/m";
                case FTUnitVISC_VISC.Unit_lbfs_in: return "lbf.s/in";
                case FTUnitVISC_VISC.Unit_lbfs_ft: return "lbf.s/ft";
                default: return "N.s/m";
            }
        }

        /// <summary>
        /// N.s/m is the base: 175.13 N.s/m gives 1 lbf.s/in, and 14.594 gives 1 lbf.s/ft.
        /// </summary>
        public static double UnitViscViscFromBase(double value, FTUnitVISC_VISC unit)
        {
            switch (unit)
            {
                case FTUnitVISC_VISC.Unit_Ns_m: return value;
                case FTUnitVISC_VISC.Unit_lbfs_in: return value / 175.1268352464764;
                case FTUnitVISC_VISC.Unit_lbfs_ft: return value / 14.593902937206364;
                default: return value;
            }
        }

        /// <summary>
        /// 1 lbf.s/in gives about 175.127 N.s/m.
        /// </summary>
        public static double UnitViscViscToBase(double value, FTUnitVISC_VISC unit)
        {
            switch (unit)
            {
                case FTUnitVISC_VISC.Unit_Ns_m: return value;
                case FTUnitVISC_VISC.Unit_lbfs_in: return value * 175.1268352464764;
                case FTUnitVISC_VISC.Unit_lbfs_ft: return value * 14.593902937206364;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 1 lbf.s/in to lbf.s/ft is about 175.127 N.s/m, then about 12.
        /// </summary>
        public static double Value2Value(double val, FTUnitVISC_VISC src_unit, FTUnitVISC_VISC dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitViscViscFromBase(UnitViscViscToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitVISC_VISC src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitViscVisc(dest_unit_str));
        }

        #endregion

        #region FTUnitVISC_FLOW

        public static string[] GetUnitViscFlowList()
        {
            return new string[] { "l/(min.bar)", "US gal/(min.psi)", "UK gal/(min.psi)" };
        }

        /// <summary>
        /// Exact match, including the space and parentheses in the gallon forms.
        /// </summary>
        public static bool UnitViscFlowCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitViscFlowList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Lowered comparison, so "US GAL/(MIN.PSI)" works. Null or unknown text gives l/(min.bar).
        /// </summary>
        public static FTUnitVISC_FLOW GetFTUnitViscFlow(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "l/(min.bar)")
                {
                    return FTUnitVISC_FLOW.Unit_l_min_bar;
                }
                else if (unit_str == "us gal/(min.psi)")
                {
                    return FTUnitVISC_FLOW.Unit_USgal_min_psi;
                }
                else if (unit_str == "uk gal/(min.psi)")
                {
                    return FTUnitVISC_FLOW.Unit_UKgal_min_psi;
                }
            }
            return FTUnitVISC_FLOW.Unit_l_min_bar;

        }

        public static string GetUnitViscFlowStr(FTUnitVISC_FLOW unit)
        {
            switch (unit)
            {
                case FTUnitVISC_FLOW.Unit_l_min_bar: return "l/(min.bar)";
                case FTUnitVISC_FLOW.Unit_USgal_min_psi: return "US gal/(min.psi)";
                case FTUnitVISC_FLOW.Unit_UKgal_min_psi: return "UK gal/(min.psi)";
                default: return "l/(min.bar)";
            }
        }

        /// <summary>
        /// l/(min.bar) is the base: 54.9028 gives 1 US gal/(min.psi), and 65.9355 gives 1 UK
        /// gal/(min.psi).
        /// </summary>
        public static double UnitViscFlowFromBase(double value, FTUnitVISC_FLOW unit)
        {
            switch (unit)
            {
                case FTUnitVISC_FLOW.Unit_l_min_bar: return value;
                case FTUnitVISC_FLOW.Unit_USgal_min_psi: return value / 54.90275848735496;
                case FTUnitVISC_FLOW.Unit_UKgal_min_psi: return value / 65.93546371539998;
                default: return value;
            }
        }

        /// <summary>
        /// 1 US gal/(min.psi) gives about 54.90 l/(min.bar).
        /// </summary>
        public static double UnitViscFlowToBase(double value, FTUnitVISC_FLOW unit)
        {
            switch (unit)
            {
                case FTUnitVISC_FLOW.Unit_l_min_bar: return value;
                case FTUnitVISC_FLOW.Unit_USgal_min_psi: return value * 54.90275848735496;
                case FTUnitVISC_FLOW.Unit_UKgal_min_psi: return value * 65.93546371539998;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 1 UK gal/(min.psi) to US gal/(min.psi) is about 65.935 l/(min.bar), then about
        /// 1.2009.
        /// </summary>
        public static double Value2Value(double val, FTUnitVISC_FLOW src_unit, FTUnitVISC_FLOW dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitViscFlowFromBase(UnitViscFlowToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitVISC_FLOW src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitViscFlow(dest_unit_str));
        }

        #endregion

        #region FTUnitVISC_TORS

        public static string[] GetUnitViscTorsList()
        {
            return new string[] { "N.m.s/rad", "dN.m.s/rad", "in.lb.s/rad", "ft.lb.s/rad" };
        }

        /// <summary>
        /// Exact match of the dotted forms; a null unit throws from Replace.
        /// </summary>
        public static bool UnitViscTorsCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitViscTorsList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Only dotted spellings are recognised; unlike the torque parser, there are no undotted
        /// aliases. Null or unknown text gives N.m.s/rad.
        /// </summary>
        public static FTUnitVISC_TORS GetFTUnitViscTors(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "n.m.s/rad")
                {
                    return FTUnitVISC_TORS.Unit_Nms_rad;
                }
                else if (unit_str == "dn.m.s/rad")
                {
                    return FTUnitVISC_TORS.Unit_dNms_rad;
                }
                else if (unit_str == "in.lb.s/rad")
                {
                    return FTUnitVISC_TORS.Unit_inlbs_rad;
                }
                else if (unit_str == "ft.lb.s/rad")
                {
                    return FTUnitVISC_TORS.Unit_ftlbs_rad;
                }
            }
            return FTUnitVISC_TORS.Unit_Nms_rad;

        }

        public static string GetUnitViscTorsStr(FTUnitVISC_TORS unit)
        {
            switch (unit)
            {
                case FTUnitVISC_TORS.Unit_Nms_rad: return "N.m.s/rad";
                case FTUnitVISC_TORS.Unit_dNms_rad: return "dN.m.s/rad";
                case FTUnitVISC_TORS.Unit_inlbs_rad: return "in.lb.s/rad";
                case FTUnitVISC_TORS.Unit_ftlbs_rad: return "ft.lb.s/rad";
                default: return "N.m.s/rad";
            }
        }

        /// <summary>
        /// Uses the same factors as torque: 1 N.m.s/rad gives 10 dN.m.s/rad, about 8.8507
        /// in.lb.s/rad or about 0.73756 ft.lb.s/rad.
        /// </summary>
        public static double UnitViscTorsFromBase(double value, FTUnitVISC_TORS unit)
        {
            switch (unit)
            {
                case FTUnitVISC_TORS.Unit_Nms_rad: return value;
                case FTUnitVISC_TORS.Unit_dNms_rad: return value * 1e1;
                case FTUnitVISC_TORS.Unit_inlbs_rad: return value / .1129848290276167;
                case FTUnitVISC_TORS.Unit_ftlbs_rad: return value / 1.3558179483314003;
                default: return value;
            }
        }

        /// <summary>
        /// 12 in.lb.s/rad gives about 1.3558 N.m.s/rad.
        /// </summary>
        public static double UnitViscTorsToBase(double value, FTUnitVISC_TORS unit)
        {
            switch (unit)
            {
                case FTUnitVISC_TORS.Unit_Nms_rad: return value;
                case FTUnitVISC_TORS.Unit_dNms_rad: return value / 1e1;
                case FTUnitVISC_TORS.Unit_inlbs_rad: return value * .1129848290276167;
                case FTUnitVISC_TORS.Unit_ftlbs_rad: return value * 1.3558179483314003;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 1 ft.lb.s/rad to in.lb.s/rad is about 1.3558 N.m.s/rad, then about 12.
        /// </summary>
        public static double Value2Value(double val, FTUnitVISC_TORS src_unit, FTUnitVISC_TORS dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitViscTorsFromBase(UnitViscTorsToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitVISC_TORS src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitViscTors(dest_unit_str));
        }

        #endregion

        #region FTUnitInertia

        public static string[] GetUnitInertiaList()
        {
            return new string[] { "kg.m2", "lb.ft2" };
        }

        /// <summary>
        /// '²' is folded, so "kg.m²" passes as "kg.m2".
        /// </summary>
        public static bool UnitInertiaCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitInertiaList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Only the digit forms are compared, so "lb.ft²" is not recognised here and falls back to
        /// kg.m2, as do null and unknown text.
        /// </summary>
        public static FTUnitInertia GetFTUnitInertia(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "kg.m2")
                {
                    return FTUnitInertia.Unit_kgm2;
                }
                else if (unit_str == "lb.ft2")
                {
                    return FTUnitInertia.Unit_lbft2;
                }
            }
            return FTUnitInertia.Unit_kgm2;

        }

        public static string GetUnitInertiaStr(FTUnitInertia unit)
        {
            switch (unit)
            {
                case FTUnitInertia.Unit_kgm2: return "kg.m2";
                case FTUnitInertia.Unit_lbft2: return "lb.ft2";
                default: return "kg.m2";
            }
        }

        /// <summary>
        /// kg.m2 is the base: 1 kg.m2 gives about 23.73 lb.ft2.
        /// </summary>
        public static double UnitInertiaFromBase(double value, FTUnitInertia unit)
        {
            switch (unit)
            {
                case FTUnitInertia.Unit_kgm2: return value;
                case FTUnitInertia.Unit_lbft2: return value / .0421401100938048;
                default: return value;
            }
        }

        /// <summary>
        /// 1 lb.ft2 gives about 0.04214 kg.m2.
        /// </summary>
        public static double UnitInertiaToBase(double value, FTUnitInertia unit)
        {
            switch (unit)
            {
                case FTUnitInertia.Unit_kgm2: return value;
                case FTUnitInertia.Unit_lbft2: return value * .0421401100938048;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 10 lb.ft2 to kg.m2 is about 0.4214, returned directly since kg.m2 is the base.
        /// </summary>
        public static double Value2Value(double val, FTUnitInertia src_unit, FTUnitInertia dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitInertiaFromBase(UnitInertiaToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitInertia src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitInertia(dest_unit_str));
        }

        #endregion

        #region FTUnitAcceleration2

        public static string[] GetUnitAcceleration2List()
        {
            return new string[] { "ms2" };
        }

        /// <summary>
        /// After '²' folding only "ms2" passes, so "ms²" is accepted as well.
        /// </summary>
        public static bool UnitAcceleration2Check(string unit)
        {
            List<string> list = new List<string>(GetUnitAcceleration2List());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// There is only one unit, so every input, null included, yields Unit_ms2.
        /// </summary>
        public static FTUnitAcceleration2 GetFTUnitAcceleration2(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "ms2")
                {
                    return FTUnitAcceleration2.Unit_ms2;
                }
            }
            return FTUnitAcceleration2.Unit_ms2;

        }

        /// <summary>
        /// Ignores its argument and always returns "ms2".
        /// </summary>
        public static string GetUnitAcceleration2Str(FTUnitAcceleration2 unit)
        {
            return "ms2";
        }

        /// <summary>
        /// Identity scaling; the single unit is its own base.
        /// </summary>
        public static double UnitAcceleration2FromBase(double value, FTUnitAcceleration2 unit)
        {
            return value;
        }

        public static double UnitAcceleration2ToBase(double value, FTUnitAcceleration2 unit)
        {
            return value;
        }

        /// <summary>
        /// With one unit both paths return val unchanged.
        /// </summary>
        public static double Value2Value(double val, FTUnitAcceleration2 src_unit, FTUnitAcceleration2 dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitAcceleration2FromBase(UnitAcceleration2ToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitAcceleration2 src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitAcceleration2(dest_unit_str));
        }

        #endregion

        #region FTUnitConductivity

        public static string[] GetUnitConductivityList()
        {
            return new string[] { "Ohm.mm2/m", "uOhm.m" };
        }

        /// <summary>
        /// '²' is folded, so "Ohm.mm²/m" passes; "µOhm.m" fails because 'µ' is not folded here.
        /// </summary>
        public static bool UnitConductivityCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitConductivityList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Recognises "ohm.mm2/m" and "uohm.m" after lowering. Null or unknown text gives
        /// Ohm.mm2/m.
        /// </summary>
        public static FTUnitConductivity GetFTUnitConductivity(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "ohm.mm2/m")
                {
                    return FTUnitConductivity.Unit_Ohm_mm2_m;
                }
                else if (unit_str == "uohm.m")
                {
                    return FTUnitConductivity.Unit_uOhm_m;
                }
            }
            return FTUnitConductivity.Unit_Ohm_mm2_m;

        }

        public static string GetUnitConductivityStr(FTUnitConductivity unit)
        {
            switch (unit)
            {
                case FTUnitConductivity.Unit_Ohm_mm2_m: return "Ohm.mm2/m";
                case FTUnitConductivity.Unit_uOhm_m: return "uOhm.m";
                default: return "Ohm.mm2/m";
            }
        }

        /// <summary>
        /// Both units return the value unscaled, the second one through the default branch, so
        /// converting between them leaves the number as it is.
        /// </summary>
        public static double UnitConductivityFromBase(double value, FTUnitConductivity unit)
        {
            switch (unit)
            {
                case FTUnitConductivity.Unit_Ohm_mm2_m: return value;
                default: return value;
            }
        }

        /// <summary>
        /// Mirrors UnitConductivityFromBase: no scaling for either unit.
        /// </summary>
        public static double UnitConductivityToBase(double value, FTUnitConductivity unit)
        {
            switch (unit)
            {
                case FTUnitConductivity.Unit_Ohm_mm2_m: return value;
                default: return value;
            }
        }

        /// <summary>
        /// Whatever the units, the result equals val.
        /// </summary>
        public static double Value2Value(double val, FTUnitConductivity src_unit, FTUnitConductivity dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitConductivityFromBase(UnitConductivityToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitConductivity src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitConductivity(dest_unit_str));
        }

        #endregion

        #region FTUnitSlewRate

        public static string[] GetUnitSlewRateList()
        {
            return new string[] { "V/us" };
        }

        /// <summary>
        /// Only '²' is folded, not 'µ', so "V/µs" fails and only "V/us" passes.
        /// </summary>
        public static bool UnitSlewRateCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitSlewRateList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// One unit: every input, including null and "v/µs", yields Unit_V_us.
        /// </summary>
        public static FTUnitSlewRate GetFTUnitSlewRate(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "v/us")
                {
                    return FTUnitSlewRate.Unit_V_us;
                }
            }
            return FTUnitSlewRate.Unit_V_us;

        }

        /// <summary>
        /// Ignores its argument and always returns "V/us".
        /// </summary>
        public static string GetUnitSlewRateStr(FTUnitSlewRate unit)
        {
            return "V/us";
        }

        /// <summary>
        /// Identity scaling for the single slew-rate unit.
        /// </summary>
        public static double UnitSlewRateFromBase(double value, FTUnitSlewRate unit)
        {
            return value;
        }

        public static double UnitSlewRateToBase(double value, FTUnitSlewRate unit)
        {
            return value;
        }

        /// <summary>
        /// The result always equals val.
        /// </summary>
        public static double Value2Value(double val, FTUnitSlewRate src_unit, FTUnitSlewRate dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitSlewRateFromBase(UnitSlewRateToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitSlewRate src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitSlewRate(dest_unit_str));
        }

        #endregion

        #region FTUnitElectricEnergy

        public static string[] GetUnitElectricEnergyList()
        {
            return new string[] { "Wh", "kWh", "Ws", "J", "kJ" };
        }

        /// <summary>
        /// Exact match against Wh, kWh, Ws, J and kJ; "kwh" fails.
        /// </summary>
        public static bool UnitElectricEnergyCheck(string unit)
        {
            List<string> list = new List<string>(GetUnitElectricEnergyList());
            return list.Contains(unit.Replace('²', '2'));
        }

        /// <summary>
        /// Null or unrecognised text returns Unit_kWh, whereas GetUnitElectricEnergyStr's default
        /// branch returns "Wh".
        /// </summary>
        public static FTUnitElectricEnergy GetFTUnitElectricEnergy(string unit_str)
        {
            if (unit_str != null)
            {
                unit_str = unit_str.Trim().ToLowerInvariant();
                if (unit_str == "wh")
                {
                    return FTUnitElectricEnergy.Unit_Wh;
                }
                else if (unit_str == "kwh")
                {
                    return FTUnitElectricEnergy.Unit_kWh;
                }
                else if (unit_str == "ws")
                {
                    return FTUnitElectricEnergy.Unit_Ws;
                }
                else if (unit_str == "j")
                {
                    return FTUnitElectricEnergy.Unit_J;
                }
                else if (unit_str == "kj")
                {
                    return FTUnitElectricEnergy.Unit_kJ;
                }
            }
            return FTUnitElectricEnergy.Unit_kWh;

        }

        /// <summary>
        /// Output keeps the list's casing, so every returned string passes UnitElectricEnergyCheck.
        /// </summary>
        public static string GetUnitElectricEnergyStr(FTUnitElectricEnergy unit)
        {
            switch (unit)
            {
                case FTUnitElectricEnergy.Unit_Wh: return "Wh";
                case FTUnitElectricEnergy.Unit_kWh: return "kWh";
                case FTUnitElectricEnergy.Unit_Ws: return "Ws";
                case FTUnitElectricEnergy.Unit_J: return "J";
                case FTUnitElectricEnergy.Unit_kJ: return "kJ";
                default: return "Wh";
            }
        }

        /// <summary>
        /// Wh is the base. Ws and J share the factor 3600: 2 Wh gives 0.002 kWh, 7200 Ws or J, and
        /// 7.2 kJ.
        /// </summary>
        public static double UnitElectricEnergyFromBase(double value, FTUnitElectricEnergy unit)
        {
            switch (unit)
            {
                case FTUnitElectricEnergy.Unit_Wh: return value;
                case FTUnitElectricEnergy.Unit_kWh: return value / 1000;
                case FTUnitElectricEnergy.Unit_Ws: return value * 60 * 60;
                case FTUnitElectricEnergy.Unit_J: return value * 60 * 60;
                case FTUnitElectricEnergy.Unit_kJ: return value * 60 * 60 / 1000;
                default: return value;
            }
        }

        /// <summary>
        /// 3600 J gives 1 Wh, 3.6 kJ gives 1 Wh, and 0.5 kWh gives 500 Wh.
        /// </summary>
        public static double UnitElectricEnergyToBase(double value, FTUnitElectricEnergy unit)
        {
            switch (unit)
            {
                case FTUnitElectricEnergy.Unit_Wh: return value;
                case FTUnitElectricEnergy.Unit_kWh: return value * 1000;
                case FTUnitElectricEnergy.Unit_Ws: return value / 60 / 60;
                case FTUnitElectricEnergy.Unit_J: return value / 60 / 60;
                case FTUnitElectricEnergy.Unit_kJ: return value * 1000 / 60 / 60;
                default: return value;
            }
        }

        /// <summary>
        /// Example: 1 kWh to J is 1000 Wh, then 3,600,000 J.
        /// </summary>
        public static double Value2Value(double val, FTUnitElectricEnergy src_unit, FTUnitElectricEnergy dest_unit)
        {
            if (src_unit == dest_unit)
            {
                return val;
            }

            return UnitElectricEnergyFromBase(UnitElectricEnergyToBase(val, src_unit), dest_unit);
        }

        public static double Value2Value(double val, FTUnitElectricEnergy src_unit, string dest_unit_str)
        {
            return Value2Value(val, src_unit, GetFTUnitElectricEnergy(dest_unit_str));
        }

        #endregion

        #endregion

        /// <summary>
        /// Encodes str into Encoding.Default bytes and decodes them with the same encoding.
        /// Characters that Default cannot represent are replaced by that encoding's fallback
        /// output, so the result equals str only when every character fits. Encoding.Default is the
        /// system ANSI code page on .NET Framework and UTF-8 on .NET Core and later.
        /// </summary>
        public static string ConvertToDefaultEncoding(string str)
        {
            Encoding enc_default = Encoding.Default;
            Encoding enc_unicode = Encoding.Unicode;

            byte[] bytes = enc_unicode.GetBytes(str);
            byte[] dest_bytes = Encoding.Convert(enc_unicode, enc_default, bytes);

            return Encoding.Default.GetString(dest_bytes);
        }

        /// <summary>
        /// Encodes into code page 1251 bytes but decodes them with Encoding.Default, so the result
        /// is the 1251 bytes read as Default characters. Example: with Default on code page 1252,
        /// "Ж" becomes byte 0xC6 and comes back as "Æ". With a UTF-8 Default, bytes of 0x80 and
        /// above decode to U+FFFD.
        /// </summary>
        public static string ConvertToCyrillicEncoding(string str)
        {
            Encoding enc_default = Encoding.GetEncoding(1251);
            Encoding enc_unicode = Encoding.Unicode;

            byte[] bytes = enc_unicode.GetBytes(str);
            byte[] dest_bytes = Encoding.Convert(enc_unicode, enc_default, bytes);

            return Encoding.Default.GetString(dest_bytes);
        }

        /// <summary>
        /// Performs exactly the same steps as ConvertToDefaultEncoding.
        /// </summary>
        public static string ConvertToLocalEncoding(string str)
        {
            Encoding enc_default = Encoding.Default;
            Encoding enc_unicode = Encoding.Unicode;

            byte[] bytes = enc_unicode.GetBytes(str);
            byte[] dest_bytes = Encoding.Convert(enc_unicode, enc_default, bytes);

            return Encoding.Default.GetString(dest_bytes);
        }

        /// <summary>
        /// Encodes into code page 10081 and reads the bytes back with Encoding.Default; characters
        /// outside ASCII usually map to different characters, depending on which code page Default
        /// is.
        /// </summary>
        public static string ConvertToMacTurkishEncoding(string str)
        {
            Encoding enc_default = Encoding.GetEncoding(10081);
            Encoding enc_unicode = Encoding.Unicode;

            byte[] bytes = enc_unicode.GetBytes(str);
            byte[] dest_bytes = Encoding.Convert(enc_unicode, enc_default, bytes);

            return Encoding.Default.GetString(dest_bytes);
        }

        /// <summary>
        /// Encodes into code page 936, where many characters take two bytes, and reads the bytes
        /// back with Encoding.Default. With a single-byte Default, each such character therefore
        /// comes back as two characters.
        /// </summary>
        public static string ConvertToChineseEncoding(string str)
        {
            Encoding enc_default = Encoding.GetEncoding(936);
            Encoding enc_unicode = Encoding.Unicode;

            byte[] bytes = enc_unicode.GetBytes(str);
            byte[] dest_bytes = Encoding.Convert(enc_unicode, enc_default, bytes);

            return Encoding.Default.GetString(dest_bytes);
        }

        /// <summary>
        /// Lookup string for GetExtendedAsciiChar; the character at index i is returned for byte
        /// 0x80 + i.
        /// </summary>
        private static string table = "ÇüéâäàåçêëèïîìÄÅÉæÆôöòûùÿÖÜø£Ø×ƒáíóúñÑªº¿®¬½¼¡«»¦¦¦¦¦ÁÂÀ©¦¦++¢¥++--+-+ãÃ++--¦-+¤ðÐÊËÈiÍÎÏ++¦_¦Ì¯ÓßÔÒõÕµþÞÚÛÙýÝ¯´\u00AD±=¾¶§÷¸°¨·¹³²¦";

        /// <summary>
        /// Byte arithmetic wraps: 0x80 maps to index 0 and 0x81 to 1, while a byte below 0x80 wraps
        /// to 0x80 or above. The length check then decides between a table character and "?".
        /// </summary>
        public static string GetExtendedAsciiChar(byte c)
        {
            c -= 0x80;
            if ((c >= 0) && (c < table.Length))
                return table[c].ToString();
            else
                return "?";
        }

        /// <summary>
        /// Decodes the %1…%9 escapes into %, ', ", &lt;, &gt;, &amp;, ;, = and ,. Each Replace runs
        /// over the result of the previous one, so the order of this chain decides the output
        /// whenever one replacement produces text a later pattern matches. Single-digit codes only;
        /// a null str throws.
        /// </summary>
        public static string UnescapeSpecialChars(string str)
        {
            return str.Replace("%1", "%").Replace("%2", "'").Replace("%3", "\"").
                Replace("%4", "<").Replace("%5", ">").Replace("%6", "&").Replace("%7", ";").Replace("%8", "=").Replace("%9", ",");
        }

        /// <summary>
        /// Decodes five hex character references into &amp;, ", ', &lt; and &gt;. String.Replace is
        /// ordinal and case-sensitive, so lowercase forms such as "&amp;#x3c;" stay as they are.
        /// Decimal references are not handled.
        /// </summary>
        public static string DecodeXmlHexEntities(string str)
        {
            return str.Replace("&#x26;", "&").Replace("&#x22;", "\"").Replace("&#x27;", "'").Replace("&#x3C;", "<").Replace("&#x3E;", ">");
        }

        /// <summary>
        /// Builds a key whose ordinal order sorts embedded numbers by value: every digit run is
        /// replaced by its value padded to eight digits, so "file9" gives "file00000009" and
        /// "file10" gives "file00000010". Values above 99,999,999 produce longer runs and lose the
        /// fixed width. Null or empty input gives an empty string.
        /// </summary>
        public static string GetNaturalSortKey(string s)
        {
            try
            {
                if (string.IsNullOrEmpty(s))
                    return string.Empty;

                // Capacity hint only; the builder grows if the padded digits need more room.
                var sb = new StringBuilder(s.Length * 8);

                // \d* and \D* also produce empty matches. Every digit run becomes one digit match
                // and each non-digit character one empty match, and symmetrically for the word
                // matches, plus one empty match at the end. For "ab12c" the digit matches are "",
                // "", "12", "", "" and the word matches are "ab", "", "", "c", "".
                MatchCollection matchesDigit = Regex.Matches(s, @"\d*");
                MatchCollection matchesWord = Regex.Matches(s, @"\D*");
                int len1 = matchesDigit.Count;
                int len2 = matchesWord.Count;
                int cd = 0, cw = 0;
                // Each pass consumes at least one whole run, so s.Length is enough passes; the
                // loop ends early through break once both current matches are empty, which happens
                // at the final end-of-string matches.
                for (int i = 0; i < s.Length; i++)
                {
                    // A non-empty digit match at cd means the next run in the text is numeric;
                    // otherwise the word match at cw must hold the next run.
                    if (cd < len1 && matchesDigit[cd].Length > 0)
                    {
                        // "D8" pads to at least eight digits: "12" becomes "00000012". Int32.Parse
                        // throws for runs above 2,147,483,647, which sends control to the catch
                        // below.
                        sb.Append(Int32.Parse(matchesDigit[cd].Value).ToString("D8"));
                        // A digit run of length n lines up with n empty word matches, so cw skips
                        // them to reach the next real word run. In "ab12c", after "12", cw moves
                        // from 1 to 3, where "c" sits.
                        cw += matchesDigit[cd].Value.Length;
                        cd++;
                    }
                    else
                    {
                        if (cw < len2 && matchesWord[cw].Length > 0)
                        {
                            sb.Append(matchesWord[cw].Value);
                            // Symmetrically, a word run of length n lines up with n empty digit
                            // matches, so cd skips past them; after "ab", cd moves from 0 to 2,
                            // where "12" sits.
                            cd += matchesWord[cw].Value.Length;
                            cw++;
                        }
                        else
                            break;
                    }
                }

                return sb.ToString();
            }
            catch
            {
                // Any exception returns s itself, for example an overflowing digit run, or a
                // non-ASCII digit that \d matches but Int32.Parse rejects.
                return s;
            }
        }

        /// <summary>
        /// Returns the UTF-8 bytes of str as lowercase hex, two characters per byte: "A" gives "41"
        /// and "é" gives "c3a9". A null str throws inside the try and is returned as null.
        /// </summary>
        public static string StringToHex(string str)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
                foreach (byte b in byStr)
                    sb.Append(b.ToString("X2"));

                return (sb.ToString()).ToLower();
            }
            catch { }

            return str;
        }

        /// <summary>
        /// Reverses StringToHex: "c3a9" gives "é". Each pair of characters is parsed as one byte,
        /// and an odd trailing character is ignored because the length is halved. On a non-hex pair
        /// the catch returns the input already converted to upper case, and invalid UTF-8 sequences
        /// decode to U+FFFD.
        /// </summary>
        public static string HexToString(string hex)
        {
            try
            {
                hex = hex.ToUpper();
                byte[] Original = new byte[hex.Length / 2];
                for (int i = 0; i < Original.Length; i++)
                {
                    Original[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
                }
                return System.Text.Encoding.UTF8.GetString(Original);
            }
            catch { }

            return hex;
        }

        /// <summary>
        /// Reverses UTF-16 code units, so surrogate pairs and combining marks come out in reversed
        /// order. A null s throws inside the try and null is returned.
        /// </summary>
        public static string Reverse(string s)
        {
            try
            {
                char[] carray = s.ToCharArray();
                Array.Reverse(carray);
                return new string(carray);
            }
            catch { }

            return s;
        }

        /// <summary>
        /// Near maps to Left and Far to Right; Center and any other value map to Center.
        /// </summary>
        internal static ComponentGraphics.TextAlignHor TextHorAlignment(StringAlignment alignment)
        {
            if (alignment == StringAlignment.Near) return ComponentGraphics.TextAlignHor.Left;
            if (alignment == StringAlignment.Far) return ComponentGraphics.TextAlignHor.Right;
            return ComponentGraphics.TextAlignHor.Center;
        }

        /// <summary>
        /// Near maps to Top and Far to Bottom; everything else maps to Center.
        /// </summary>
        internal static ComponentGraphics.TextAlignVer TextVerAlignment(StringAlignment alignment)
        {
            if (alignment == StringAlignment.Near) return ComponentGraphics.TextAlignVer.Top;
            if (alignment == StringAlignment.Far) return ComponentGraphics.TextAlignVer.Bottom;
            return ComponentGraphics.TextAlignVer.Center;
        }

        /// <summary>
        /// Encodes str as ASCII bytes before Base64: "Hi" gives "SGk=". The ASCII encoder replaces
        /// each non-ASCII character with '?', so such text does not round-trip. A null argument
        /// throws.
        /// </summary>
        public static string EncodeToBase64(string toEncode)
        {
            byte[] toEncodeAsBytes = System.Text.ASCIIEncoding.ASCII.GetBytes(toEncode);
            string returnValue = System.Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }

        /// <summary>
        /// Convert.FromBase64String throws FormatException on malformed input, and nothing here
        /// catches it. Decoded bytes of 0x80 and above turn into '?' under the ASCII decoder.
        /// </summary>
        public static string DecodeFromBase64(string encodedData)
        {
            byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);
            string returnValue = System.Text.ASCIIEncoding.ASCII.GetString(encodedDataAsBytes);
            return returnValue;
        }
    }
}
