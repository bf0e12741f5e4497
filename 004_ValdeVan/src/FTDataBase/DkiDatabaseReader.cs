/*
 * Loads part entries from XML database files through XMLInOut and returns them as a list, or null
 * when the ProductCatalog module is not licensed. With a language given, the language-independent
 * file is read first and the language file is then read on top of it. The entries are then
 * enriched by part number from three sources: a connection text file found through the registry,
 * user part numbers and user line colors. A dictionary keyed by part number is built once from the
 * list and shared by all three steps, and each step ignores its own failures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace FTDataBase
{
    public class DkiDatabaseReader
    {
        private string AppName;
        private string application;
        private string dbVersion;
        private bool dbFlag;
        public string ExtraInfo;

        /// <summary>
        /// Reads ExePath from the current user's registry key and returns the path of
        /// AdditionalSearchkey.txt in that executable's folder, but only if both the folder and the
        /// file exist. A missing key, a missing or empty value, or any exception gives null.
        /// </summary>
        private static string GetAdditionalSearchKeyFile()
        {
            try
            {
                RegistryKey regkey_reply = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Zallevia\QuickSearch");
                if (regkey_reply != null)
                {
                    string path = (string)regkey_reply.GetValue("ExePath", "");
                    regkey_reply.Close();
                    if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(path)))
                    {
                        string pathname = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), "AdditionalSearchkey.txt");
                        if (System.IO.File.Exists(pathname))
                        {
                            return pathname;
                        }
                    }
                }
            }
            catch
            {
                //** Nothing to do
            }
            return null;
        }
        /// <summary>
        /// Of these values, only an and app are used in the shown code, where they are handed to
        /// XMLInOut in ReadDkiDb.
        /// </summary>
        public DkiDatabaseReader(string an, string app, string dbv, bool flag)
        {
            AppName = an;
            application = app;
            dbVersion = dbv;
            dbFlag = flag;

        }

        /// <summary>
        /// Reads without a destination path and without saving language-common data.
        /// </summary>
        public List<GalriVia.XMLInOut.DkiDbStruct> ReadDkiDb(string lang)
        {
            return ReadDkiDb(lang, null, false);
        }

        /// <summary>
        /// With lang null, only xdkiacc.db is read and none of the enrichment below runs.
        /// </summary>
        public List<GalriVia.XMLInOut.DkiDbStruct> ReadDkiDb(string lang, string dest_path, bool save_lang_common_data = false)
        {
            if (!GalriVia.SharedResources.HasModuleLicensed(GalriVia.SharedResources.Modules.ProductCatalog))
            {
                return null;
            }
            List<GalriVia.XMLInOut.DkiDbStruct> dki_db_list = null;

            // Captures dki_db_list, so it can only be called after the list is loaded. When a part
            // number occurs more than once, the first entry keeps the key and later duplicates are
            // skipped, which leaves the later ones out of all enrichment.
            Dictionary<string, GalriVia.XMLInOut.DkiDbStruct> SetupDbHash()
            {
                Dictionary<string, GalriVia.XMLInOut.DkiDbStruct> hash = new Dictionary<string, GalriVia.XMLInOut.DkiDbStruct>(dki_db_list.Count);
                foreach (GalriVia.XMLInOut.DkiDbStruct entry in dki_db_list)
                {
                    if (!hash.ContainsKey(entry.partno))
                    {
                        hash.Add(entry.partno, entry);
                    }
                }
                return hash;
            }

            GalriVia.XMLInOut xmlio = new GalriVia.XMLInOut(null);
            xmlio.AppName = AppName;
            xmlio.Application = application;


            // For example, lang "de" gives "xdki_de.db" and null gives "xdkiacc.db".
            string db_name = (lang == null) ? "xdkiacc.db" : "xdki_" + lang + ".db";

            RegistryKey regkey_xdki = GalriVia.RegistryAccess.OpenSubKey(@"SOFTWARE\Zallevia\xDKI\App");

            if (dki_db_list == null)
            {
                if (lang != null)
                {
                    // FTCDD-2877
                    // language independent data goes to the language database
                    // it will be overwritten by language specific data later
                    dki_db_list = xmlio.XMLReadDkiDb(Path.Combine(GalriVia.SharedResources.DatabaseFolder, "xdki_xx.db"), true, false, null, null);
                }
                // The second argument is true only when nothing has been read yet. When the
                // language-independent read returned a list, that list is passed in so the
                // language file builds on it.
                dki_db_list = xmlio.XMLReadDkiDb(Path.Combine(GalriVia.SharedResources.DatabaseFolder, db_name), (dki_db_list == null), false, dki_db_list, null);
            }
            // Every step below changes entries found through dki_hash, and the hash is built
            // lazily by whichever step first has data to apply.
            if (lang != null)
            {
                Dictionary<string, GalriVia.XMLInOut.DkiDbStruct> dki_hash = null;

                //** Try to get additional connection info from quick search configuration.
                if (GalriVia.SharedResources.HasModuleLicensed(GalriVia.SharedResources.Modules.FluidDrawV7))
                {
                    // Any failure while reading or applying the file leaves the entries as they
                    // are.
                    try
                    {
                        string search_key_file = GetAdditionalSearchKeyFile();
                        // File.Exists returns false for null, so a null result from
                        // GetAdditionalSearchKeyFile simply skips this block.
                        if (System.IO.File.Exists(search_key_file))
                        {
                            string[] lines = System.IO.File.ReadAllLines(search_key_file);
                            if (lines != null && lines.Length > 0)
                            {
                                if (dki_hash == null)
                                {
                                    dki_hash = SetupDbHash();
                                }
                                foreach (string conn in lines)
                                {
                                    // Splits on both '=' and ';'. For example, "A=123;p1;p2" gives
                                    // ["A","123","p1","p2"]: connection name A, part number 123
                                    // and parameters p1 and p2. Lines with fewer than four fields
                                    // are skipped, and fields after the fourth are ignored.
                                    string[] pd = conn.Split('=', ';');
                                    if (pd.Length > 3)
                                    {
                                        string conn_name = pd[0];
                                        string partno = pd[1];
                                        string conn_param1 = pd[2];
                                        string conn_param2 = pd[3];

                                        GalriVia.XMLInOut.DkiDbStruct.ConnInfo conn_inf = new GalriVia.XMLInOut.DkiDbStruct.ConnInfo(partno, conn_name, conn_param1, conn_param2);

                                        GalriVia.XMLInOut.DkiDbStruct dki_entry;
                                        // Part numbers that are not in the database are dropped
                                        // silently.
                                        if (dki_hash.TryGetValue(partno, out dki_entry))
                                        {
                                            if (dki_entry.conn_infos == null)
                                            {
                                                dki_entry.conn_infos = new List<GalriVia.XMLInOut.DkiDbStruct.ConnInfo>();
                                            }
                                            dki_entry.conn_infos.Add(conn_inf);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        //** Nothing to do
                    }
                }


                try
                {
                    GalriVia.AdoDb ado_db = new GalriVia.AdoDb();
                    
                    var fest_dbq = new ValdeVan.FluidTools.ProductDataProvider.ZalleviaCatalogReader();
                    // Each returned item is itself a connection info carrying a partno, and it is
                    // appended to the matching entry as it is.
                    var user_pn_list = fest_dbq.ReadUserPartNumbers();
                    if (user_pn_list != null && user_pn_list.Count > 0)
                    {
                        if (dki_hash == null)
                        {
                            dki_hash = SetupDbHash();
                        }
                        foreach (var user_conn_inf in user_pn_list)
                        {
                            // User part numbers with no database entry are ignored.
                            if (dki_hash.ContainsKey(user_conn_inf.partno))
                            {
                                GalriVia.XMLInOut.DkiDbStruct dki_entry = dki_hash[user_conn_inf.partno];
                                if (dki_entry != null)
                                {
                                    // if user connection point already exists in conn list, add it anyway (append it after original ones)
                                    if (dki_entry.conn_infos == null)
                                    {
                                        dki_entry.conn_infos = new List<GalriVia.XMLInOut.DkiDbStruct.ConnInfo>();
                                    }
                                    dki_entry.conn_infos.Add(user_conn_inf);
                                }
                            }
                        }
                    }
                }
                catch
                {
                    //** Nothing to do; ignore user database
                }

                // Load the user's own line colors
                try
                {
                    var fest_dbq = new ValdeVan.FluidTools.ProductDataProvider.ZalleviaCatalogReader();
                    // The colors are read for the requested language. Each match overwrites all
                    // six style fields of the entry; when a part number appears more than once,
                    // the last one wins.
                    var user_pn_list = fest_dbq.ReadUserLineColors(lang);
                    if (user_pn_list != null && user_pn_list.Count > 0)
                    {
                        if (dki_hash == null)
                        {
                            dki_hash = SetupDbHash();
                        }
                        foreach (var user_conn_inf in user_pn_list)
                        {
                            if (dki_hash.ContainsKey(user_conn_inf.partno))
                            {
                                GalriVia.XMLInOut.DkiDbStruct dki_entry = dki_hash[user_conn_inf.partno];
                                if (dki_entry != null)
                                {
                                    dki_entry.color = user_conn_inf.color;
                                    dki_entry.bg_color = user_conn_inf.bg_color;
                                    dki_entry.dash_pattern = user_conn_inf.dash_pattern;
                                    dki_entry.color_s = user_conn_inf.color_s;
                                    dki_entry.bg_color_s = user_conn_inf.bg_color_s;
                                    dki_entry.info_id_s = user_conn_inf.info_id_s;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    //** Nothing to do; ignore user colors
                }

            }
            return dki_db_list;
        }
    }
}
