using System;

namespace GalriVia
{
    /// <summary>
    /// Access to the product catalogue database. Its language entries (_s15_) name the languages
    /// that the string tables and catalogues come in: ident is the language code, _f2d67_ the
    /// string id of its display name, _f2d68_ the text shown in selection lists.
    /// </summary>
    public class AdoDb
    {
        public struct _s15_
        {
            public string ident;
            public string _f2d67_;
            public string _f2d68_;

            /// <summary>
            /// Orders entries by ident, so a sorted array can be searched by language code.
            /// </summary>
            public static int Compare(_s15_ a, _s15_ b)
            {
                return string.CompareOrdinal(a.ident, b.ident);
            }

            public override string ToString()
            {
                return _f2d68_ ?? _f2d67_ ?? ident;
            }
        }
    }
}
