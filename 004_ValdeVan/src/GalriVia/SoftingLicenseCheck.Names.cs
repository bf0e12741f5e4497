namespace GalriVia
{
    // The licence check (file SoftingLicenseCheck.cs; its flags are _f45f8_, its product types
    // _f45f9_) under the member names the main window uses. Nothing here changes what the checks
    // answer.
    public static partial class _c273_
    {
        public static bool _f45e9_(string ret, int mode) { return IsKnownLicenseId(ret, mode); }
        public static int _f45ed_ { get { return InfoKey; } }
        public static int _f45ee_ { get { return InfoIndexMax; } }
        public static bool _f45ef_ { get { return SetLicenseFlag; } set { SetLicenseFlag = value; } }
        public static bool _f45f0_ { get { return SecureTransferDone; } set { SecureTransferDone = value; } }
        public static int _f3d01_(int product, int version, string serverNameOrIp, out int totalLicenses, out int usedLicenses, out uint errStatus, out uint Serial)
        {
            return GetLicenseInfo(product, version, serverNameOrIp, out totalLicenses, out usedLicenses, out errStatus, out Serial);
        }
    }
}
