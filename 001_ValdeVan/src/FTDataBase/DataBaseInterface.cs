/*
 * Loads the product data list for a language from XML database files in the program data folder,
 * then updates the loaded entries. When a language is given, a common file is read first and the
 * language file is merged into it. After that, three independent steps run: one attaches extra
 * part-number keys from a text file beside a registered search program (only when _f3369_ holds
 * for _f3363_.FluidDrawV7), one attaches user part numbers from the catalog reader, and one
 * overwrites line colours from user data. The steps share one dictionary from part number to
 * entry, built by the first step that has data to apply. Each step runs in its own try block, so a
 * failure ends only that step and keeps the changes it already made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using GalriVia;
using ValdeVan.FluidTools.ProductDataProvider;
using static GalriVia.XMLInOut;
using static GalriVia.SharedResources;

namespace FTDataBase
{
    // Data Base Interface for FluidTools
    public class DataBaseInterface
    {
        // Application Name
        string AppName;
        string AppDir;
        string DbVersion;
        bool Flag;

        public string DbName;

        /// <summary>
        /// Reads the ExePath value of a current-user registry key and returns the path of
        /// AdditionalSearchkey.txt in that program's folder if the file exists. A missing key,
        /// folder or file, or any exception, gives null.
        /// </summary>
        static string GetAdditionalSearchKeyFile()
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Zallevia\QuickSearch");
                if (rk != null)
                {
                    string exe_path = (string)rk.GetValue("ExePath", "");
                    rk.Close();
                    if (Directory.Exists(Path.GetDirectoryName(exe_path)))
                    {
                        string addkeyfile = Path.Combine(Path.GetDirectoryName(exe_path), "AdditionalSearchkey.txt");
                        if (File.Exists(addkeyfile))
                        {
                            return addkeyfile;
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        // constructor
        public DataBaseInterface(string an, string appdir, string dbv, bool flag)
        {
            AppName = an;
            AppDir = appdir;
            DbVersion = dbv;
            Flag = flag;
        }

        /// <summary>
        /// Reads with a null destination path and save_lang_common_data set to false.
        /// </summary>
        public List<DkiDbStruct> ReadDkiDb(string lang)
        {
            return ReadDkiDb(lang, null);
        }
        public List<DkiDbStruct> ReadDkiDb(string lang, string dest_path, bool save_lang_common_data = false)
        {
            // Returns null without reading anything when _f3369_ is false for
            // _f3363_.ProductCatalog.
            if (!_f3369_(_f3363_.ProductCatalog))
            {
                return null;
            }

            List<DkiDbStruct> dki_db_list = null;
            XMLInOut xml = new XMLInOut(null);
            xml.AppName = AppName;
            xml.AppDir = AppDir;

            // A null language selects the accessory file; otherwise the language code is embedded
            // in the name, so "de" gives "xdki_de.db".
            string dki_filename = (lang == null) ? "xdkiacc.db" : "xdki_" + lang + ".db";

            RegistryKey user_xdki_key = RegistryAccess.OpenSubKey(@"SOFTWARE\Zallevia\xDKI\App");

            // Medien- und Spannungsdatenbankdaten auslesen
            if (dki_db_list == null)
            {
                if (lang != null)
                {
                    // Xml-Database from Program Data
                    dki_db_list = xml.XMLReadDkiDb(System.IO.Path.Combine(SharedResources.ProgramDataPath, "xdki_xx.db"), true, false, (List<DkiDbStruct>)null, null);
                }
                // The second argument is true only when no list exists yet. With a language, the
                // common data read above is passed in and the language file is merged into it;
                // without a language, this is the only read.
                dki_db_list = xml.XMLReadDkiDb(Path.Combine(SharedResources.ProgramDataPath, dki_filename), (dki_db_list == null), false, dki_db_list, null);
            }

            if (lang != null)
            {
                Dictionary<string, DkiDbStruct> dki_db_lookup = null;

                // Add-In-Entries: Part numbers for allocation to the product ID
                if (_f3369_(_f3363_.FluidDrawV7))
                {
                    try
                    {
                        string addkeyfile = GetAdditionalSearchKeyFile();
                        // File.Exists returns false for null, so when no search program is
                        // registered this step is skipped.
                        if (File.Exists(addkeyfile))
                        {
                            string[] lines = File.ReadAllLines(addkeyfile);
                            if ((lines != null) && (lines.Length > 0))
                            {
                                if (dki_db_lookup == null)
                                {
                                    // Built once and reused by the later steps; for duplicate part
                                    // numbers, the first entry in the list wins. If the list is
                                    // null, Count throws and the step ends in its catch.
                                    dki_db_lookup = new Dictionary<string, DkiDbStruct>(dki_db_list.Count);
                                    foreach (DkiDbStruct dkiptr in dki_db_list)
                                    {
                                        if (!dki_db_lookup.ContainsKey(dkiptr.partno))
                                        {
                                            dki_db_lookup.Add(dkiptr.partno, dkiptr);
                                        }
                                    }
                                }
                                foreach (string ln in lines)
                                {
                                    // A line such as "P1=P2;G;Name" splits into four fields: base
                                    // part number, additional part number, group id and group
                                    // name. Lines with fewer fields are skipped, and extra fields
                                    // are ignored.
                                    string[] parameters = ln.Split(new char[] { '=', ';' });
                                    if (parameters.Length > 3)
                                    {
                                        string base_partno = parameters[0];
                                        string addkey_partno = parameters[1];
                                        string group_id = parameters[2];
                                        string groupname = parameters[3];
                                        DkiDbStruct.AdditionalKey addkey = new DkiDbStruct.AdditionalKey(addkey_partno, base_partno, group_id, groupname);
                                        DkiDbStruct dki_ptr;
                                        // The key is attached to the entry whose part number
                                        // equals the additional part number (the second field),
                                        // not the base one. Unknown numbers are ignored.
                                        if (dki_db_lookup.TryGetValue(addkey_partno, out dki_ptr))
                                        {
                                            if (dki_ptr.AdditionalKeys == null)
                                            {
                                                dki_ptr.AdditionalKeys = new List<DkiDbStruct.AdditionalKey>();
                                            }
                                            dki_ptr.AdditionalKeys.Add(addkey);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }

                // User-Specific-Entries: Part numbers for allocation to the product ID
                try
                {
                    new AdoDb();
                    var rdr = new ZalleviaCatalogReader();
                    var user_partnos = rdr.ReadUserPartNumbers();
                    if((user_partnos != null) && (user_partnos.Count > 0))
                    {
                        if (dki_db_lookup == null)
                        {
                            dki_db_lookup = new Dictionary<string, DkiDbStruct>(dki_db_list.Count);
                            foreach (DkiDbStruct dkiptr in dki_db_list)
                            {
                                if (!dki_db_lookup.ContainsKey(dkiptr.partno))
                                {
                                    dki_db_lookup.Add(dkiptr.partno, dkiptr);
                                }
                            }
                        }
                        // Each user part number is attached to the entry that matches its
                        // AddKeyPartNo, and the key list is created on first use. Numbers with no
                        // matching entry are ignored.
                        foreach (var pn in user_partnos)
                        {
                            if (dki_db_lookup.ContainsKey(pn.AddKeyPartNo))
                            {
                                DkiDbStruct xdki_ptr = dki_db_lookup[pn.AddKeyPartNo];
                                if (xdki_ptr != null)
                                {
                                    if (xdki_ptr.AdditionalKeys == null)
                                    {
                                        xdki_ptr.AdditionalKeys = new List<DkiDbStruct.AdditionalKey>();
                                    }
                                    xdki_ptr.AdditionalKeys.Add(pn);
                                }
                            }
                        }                            
                    }
                }
                catch { }

                // Line Color From User-DB
                try
                {
                    var rdr = new ZalleviaCatalogReader();
                    var user_colors = rdr.ReadUserLineColors(lang);
                    if ((user_colors != null) && (user_colors.Count > 0))
                    {
                        if (dki_db_lookup == null)
                        {
                            dki_db_lookup = new Dictionary<string, DkiDbStruct>(dki_db_list.Count);
                            foreach (DkiDbStruct dkiptr in dki_db_list)
                            {
                                if (!dki_db_lookup.ContainsKey(dkiptr.partno))
                                {
                                    dki_db_lookup.Add(dkiptr.partno, dkiptr);
                                }
                            }
                        }
                        // A matching entry takes all six colour and info fields from the user
                        // data, replacing the values the XML files supplied.
                        foreach (var xdki in user_colors)
                        {
                            if (dki_db_lookup.ContainsKey(xdki.partno))
                            {
                                DkiDbStruct xdki_ptr = dki_db_lookup[xdki.partno];
                                if (xdki_ptr != null)
                                {
                                    xdki_ptr.color = xdki.color;
                                    xdki_ptr.bg_color = xdki.bg_color;
                                    xdki_ptr.info_id = xdki.info_id;
                                    xdki_ptr.color_s = xdki.color_s;
                                    xdki_ptr.bg_color_s = xdki.bg_color_s;
                                    xdki_ptr.info_id_s = xdki.info_id_s;
                                }
                            }
                        }
                    }

                }
                catch { }

            }

            return dki_db_list;

        }
    }
}
