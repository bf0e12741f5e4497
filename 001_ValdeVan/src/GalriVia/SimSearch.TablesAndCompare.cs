using System.ComponentModel;

namespace GalriVia
{
    public partial class SimSearch
    {
        private static readonly object tables_lock = new object();

        /// <summary>
        /// Sets up the shared similarity tables once. Similar but different characters (the
        /// one-byte table pval) and character groups (the table cv, probed by a hash of both
        /// groups) score what the tables give them, equal characters always score 100 each. The
        /// program's equivalence tables are not part of this source, so the tables start empty:
        /// only equal characters count as similar, and the search finds words that start with
        /// or contain a search word, or differ from it in a few characters.
        /// </summary>
        private void Initialize()
        {
            lock (tables_lock)
            {
                if (pval_d == null)
                    pval_d = new byte[256, 256];
                if (pval_e == null)
                    pval_e = new byte[256, 256];
                // The probe starts at (a * b) % 64013 and runs while entries have a value, so the
                // table has room past the last start slot for the terminating empty entry.
                if (cv_d == null)
                    cv_d = new cval[64013 + 8];
                if (cv_e == null)
                    cv_e = new cval[64013 + 8];
            }
            pval = pval_d;
            cv = cv_d;
        }

        /// <summary>Finds the words of the dictionary similar to each search word (SearchItems).</summary>
        public string[][] _f174e_(string[] dictionary, string[] search_list, int max_result)
        {
            return SearchItems(dictionary, search_list, max_result);
        }

        /// <summary>The same with the dictionary read from a file, on several threads (SearchItems).</summary>
        public string[][] _f174e_(string dic_file, string[] search_list, int max_result, BackgroundWorker cancelflag)
        {
            return SearchItems(dic_file, search_list, max_result, cancelflag);
        }

        private partial class searchdata
        {
            /// <summary>
            /// How well the search word si matches the word str, on the scale 0..100: the best sum
            /// of the character scores (100 per equal character, see the eight-argument Compare)
            /// divided by the length of the search word.
            /// </summary>
            private unsafe float Compare(string si, string str)
            {
                if (string.IsNullOrEmpty(si) || string.IsNullOrEmpty(str))
                    return 0;
                fixed (char* p1 = si)
                fixed (char* p2 = str)
                {
                    // The memo slot of the whole comparison, keyed like the inner ones by the
                    // remaining lengths.
                    int hval = ((si.Length << 8) | str.Length) % 65536;
                    float total = Compare(p1, si.Length, p2, str.Length, 0, 0, 0, hval);
                    return total / si.Length;
                }
            }
        }
    }
}
