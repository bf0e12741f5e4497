using System;

namespace GalriVia
{
    public static partial class SharedResources
    {
        /// <summary>
        /// The licence runtime's answer to "is this feature licensed?". The host program, which
        /// talks to the licence runtime, hands it in at start. While it is not set, and whenever it
        /// refuses or fails, every licence and feature question (_f3369_ and the names below)
        /// answers "not licensed".
        /// </summary>
        public static Func<_f3363_, bool> LicenseRuntime = null;

        private static bool _f336b_(_f3363_ f)
        {
            try
            {
                Func<_f3363_, bool> runtime = LicenseRuntime;
                return runtime != null && runtime(f);
            }
            catch
            {
                return false;
            }
        }

        // The names other callers ask the same licence question under.
        public static bool IsFeatureEnabled(_f3363_ f) { return _f3369_(f); }
        public static bool checkLicense(_f3363_ f) { return _f3369_(f); }
        public static bool Has(_f3363_ f) { return _f3369_(f); }
    }
}
