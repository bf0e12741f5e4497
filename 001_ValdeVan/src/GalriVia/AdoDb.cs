using System;

namespace GalriVia
{
    /// <summary>
    /// Access to the product catalogue database. Its language entries (LanguageDef) name the languages
    /// that the string tables and catalogues come in: ident is the language code, name_id the
    /// string id of its display name, display_text the text shown in selection lists.
    /// </summary>
    public class AdoDb
    {
        // The start (004 MainFrame.FormLoad.cs) asks the catalogue database for three things when it
        // rebuilds the per-language product databases (xdki_<LANG>.db) from lang.xml: the
        // database version it hands to the device-data reader (DataBaseReader), the catalogue's languages
        // and the index of the catalogue's default language. That database is read through ADO in
        // the original program; neither the reader nor the database's layout is part of this
        // source. So these report "nothing in the catalogue": no version, no languages, no
        // default. The start then rebuilds only the language-neutral database and keeps its own
        // language list, and its loop over the languages (which does not check for null) runs
        // zero times.

        /// <summary>The catalogue database's version: unknown here, so null.</summary>
        public string GetDbVersion()
        {
            return null;
        }

        /// <summary>The catalogue's languages: none are readable here, so an empty list.</summary>
        public LanguageDef[] GetLanguages()
        {
            return new LanguageDef[0];
        }

        /// <summary>The index of the catalogue's default language, or -1 when there is none.</summary>
        public int GetDefaultLanguageIndex()
        {
            return -1;
        }

        public struct LanguageDef
        {
            public string ident;
            public string name_id;
            public string display_text;

            /// <summary>
            /// Orders entries by ident, so a sorted array can be searched by language code.
            /// </summary>
            public static int Compare(LanguageDef a, LanguageDef b)
            {
                return string.CompareOrdinal(a.ident, b.ident);
            }

            public override string ToString()
            {
                return display_text ?? name_id ?? ident;
            }
        }
    }
}
