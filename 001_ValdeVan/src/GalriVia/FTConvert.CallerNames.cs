using System.Text;


namespace GalriVia
{
    // The names under which callers reach the conversions of FTConvert (each forwards to the
    // declared method of the same job).
    public static partial class FTConvert
    {
        public static string _f418a_(string s) => GetNaturalSortKey(s);
    }
}
