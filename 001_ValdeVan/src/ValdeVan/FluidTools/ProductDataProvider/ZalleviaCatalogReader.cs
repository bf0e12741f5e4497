using System.Collections.Generic;
using System.IO;
using GalriVia;
using static GalriVia.XMLInOut;

namespace ValdeVan.FluidTools.ProductDataProvider
{
    /// <summary>
    /// Reads the user's own product database: a file in the format of the catalogue files
    /// (xdki_*.db) in the user's data folder. Its entries give the user's own article number of a
    /// catalogue part and the line colours the user chose for a part. Without the file both lists
    /// are empty.
    /// </summary>
    public class ZalleviaCatalogReader
    {
        public const string UserDatabaseFileName = "xdki_user.db";

        public string DatabasePath { get; set; }

        public ZalleviaCatalogReader()
        {
            DatabasePath = Path.Combine(SharedResources.UserDataSubDirEnglish ?? "", UserDatabaseFileName);
        }

        private List<DkiDbStruct> ReadEntries()
        {
            if (string.IsNullOrEmpty(DatabasePath) || !File.Exists(DatabasePath))
                return new List<DkiDbStruct>();
            return new XMLInOut(null).XMLReadDkiDb(DatabasePath, true, false, (List<DkiDbStruct>)null, null) ?? new List<DkiDbStruct>();
        }

        /// <summary>
        /// One additional search key per entry with an article number of the user: the catalogue
        /// part number it leads to (AddKeyPartNo), the user's number as base and the entry's name
        /// as group name.
        /// </summary>
        public List<DkiDbStruct.AdditionalKey> ReadUserPartNumbers()
        {
            List<DkiDbStruct.AdditionalKey> keys = new List<DkiDbStruct.AdditionalKey>();
            foreach (DkiDbStruct entry in ReadEntries())
            {
                if (!string.IsNullOrEmpty(entry.partno) && !string.IsNullOrEmpty(entry.custNo))
                    keys.Add(new DkiDbStruct.AdditionalKey(entry.partno, entry.custNo, null, entry.name));
            }
            return keys;
        }

        /// <summary>
        /// The entries that set a line colour (any of the four colours not transparent). The
        /// colours do not depend on the language; lang is the catalogue language they are merged
        /// into.
        /// </summary>
        public List<DkiDbStruct> ReadUserLineColors(string lang)
        {
            return ReadEntries().FindAll(e => !string.IsNullOrEmpty(e.partno) &&
                (e.color.A != 0 || e.bg_color.A != 0 || e.color_s.A != 0 || e.bg_color_s.A != 0));
        }
    }
}
