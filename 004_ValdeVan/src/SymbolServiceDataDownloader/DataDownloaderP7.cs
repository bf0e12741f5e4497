/*
 * Keeps local database and symbol library files in step with a JSON index, fetched through the
 * SymbolService client or over HTTP from a web server. StartBackground runs
 * BackgroundWorker_DoWork on a worker thread, which downloads the index and, for each listed
 * folder, asks DownloadLibrary whether an XOR of the local files' MD5 hashes matches the index. In
 * automatic mode outdated archives are fetched by DownloadFile with retries and hash checks, then
 * unpacked with the index into an update folder, which CheckAndCopyUpdateFiles later moves into
 * place. Results reach callers only through the public properties the worker sets.
 */
namespace SymbolServiceDataDownloader
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Net;
    using System.Security.Cryptography;
    using System.Linq;

    using System.ComponentModel;
    using System.Web.Script.Serialization;
    using System.Runtime.CompilerServices;

    using ValdeVan.FluidTools.Network;
    using System.Text;
    using System.Threading.Tasks;
    
    /// <summary>
    /// State set by one run stays in the properties, so SymbolServiceOfflineMode or
    /// DataUpdateDownloaded, once true, also changes what any later run on the same instance does
    /// until the caller resets them.
    /// </summary>
    public class DataDownloaderP7
    {
        #region Public Properties
        
        /// <summary>
        /// Set by the worker to the index's version string or, when that is empty, to the index
        /// file's UTC creation date as a long date in the current culture.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Contents of version.txt, read before the libraries are checked; that file is written
        /// only by CheckAndCopyUpdateFiles when every remaining file matches the index.
        /// </summary>
        public string CurrentVersion { get; set; }

        /// <summary>
        /// Filled when initialisation fails or a SymbolService response reports an error; it is
        /// never cleared, so it may still hold a message from an earlier attempt.
        /// </summary>
        public string ErrorMessage { get; set; }

        public string ErrorResponseHtml { get; set; }

        /// <summary>
        /// Set true when no index is available, a check or download throws, or four download
        /// attempts fail; while true, the worker skips every library check and any extraction.
        /// </summary>
        public bool SymbolServiceOfflineMode { get; set; } = false;

        /// <summary>
        /// True only while BackgroundWorker_DoWork runs, so a caller can poll it to learn when the
        /// other properties are final.
        /// </summary>
        public bool DownloadInBackground { get; set; } = false;

        /// <summary>
        /// Set when at least one library was found outdated, in both check-only and automatic mode.
        /// </summary>
        public bool DataUpdateAvailable { get; set; } = false;

        /// <summary>
        /// Set once archives have been unpacked into the update folder; while true, later runs do
        /// not extract again.
        /// </summary>
        public bool DataUpdateDownloaded { get; set; } = false;

        /// <summary>
        /// Download data from symbol service (true) or web server (false)
        /// </summary>
        private bool DownloadToSymbolService { get; set; } = true;

        #endregion

        #region Private Properties

        /// <summary>
        /// File name of the JSON index, used for the remote request, the local copy under
        /// _app_data_settings and the copy moved into the update folder.
        /// </summary>
        private string _fluiddraw7_files_json_file { get; set; } = String.Empty;
        /// <summary>
        /// Base folder for the index, version.txt and downloaded archives; CheckAndCopyUpdateFiles
        /// keys its lookup by this folder joined with each index entry's relative path, so the db
        /// and sym folders must sit beneath it for their files to match.
        /// </summary>
        private string _app_data_settings { get; set; } = String.Empty;

        private string _local_db_path { get; set; } = String.Empty;
        private string _local_sym_path { get; set; } = String.Empty;
        /// <summary>
        /// Staging folder for extracted archives; the worker deletes and recreates it, and
        /// CheckAndCopyUpdateFiles deletes it after copying.
        /// </summary>
        private string _local_update_path { get; set; } = String.Empty;

        private string AppName {  get; set; } = string.Empty;
        private string AppVersion {  get; set; } = String.Empty;

        /// <summary>
        /// Task returns true -> Connection successful
        /// </summary>
        private Func<Task<bool>> InitializeSymbolService {  get; set; }= null;

        /// <summary>
        /// Execute check and download automatically
        /// </summary>
        private bool Mode_DownloadAutomatically { get; set; } = false;

        #endregion

        /// <summary>
        /// Its DoWork handler is attached once in the constructor; calling StartBackground while a
        /// run is still active makes RunWorkerAsync throw InvalidOperationException.
        /// </summary>
        private readonly BackgroundWorker BackgroundWorker = new BackgroundWorker();

        public DataDownloaderP7(
            bool DownloadDataFromSymbolService,
            string fluiddraw7_files_json_file,
            string app_data_settings,
            string local_db_path, 
            string local_sym_path,
            string local_update_path,
            string AppName, string AppVersion, 
            Func<Task<bool>> initializeSymbolService)
        {
            // Chooses the source for the index and every archive: SymbolService calls when true,
            // plain HTTP downloads from the fixed web server when false.
            DownloadToSymbolService = DownloadDataFromSymbolService;
            _fluiddraw7_files_json_file = fluiddraw7_files_json_file;
            _app_data_settings = app_data_settings;
            _local_db_path = local_db_path;
            _local_sym_path = local_sym_path;
            _local_update_path = local_update_path;
            this.AppName = AppName;
            this.AppVersion = AppVersion;
            // Invoked and waited on from the worker thread before the index is requested from
            // SymbolService.
            InitializeSymbolService = initializeSymbolService;
            BackgroundWorker.DoWork += BackgroundWorker_DoWork;
        }

        public void StartBackground(bool downloadAutomatically )
        {
            // Must be set before RunWorkerAsync because the worker reads it: false only reports
            // outdated libraries, true also downloads and extracts them.
            Mode_DownloadAutomatically = downloadAutomatically;
            BackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Copies only the top-level files of update_path, overwriting same-named files; returns
        /// false if the folder is absent or any copy throws, leaving files already copied in place.
        /// </summary>
        bool CopyUpdateFiles(string update_path, string _local_sym_path)
        {
            try
            {
                if (Directory.Exists(update_path))
                {
                    var files = Directory.GetFiles(update_path);
                    foreach(var file in files)
                    {
                        var new_file = Path.Combine(_local_sym_path, Path.GetFileName(file));
                        File.Copy(file, new_file, true);
                    }
                    return true;
                }

            } catch { }
            return false;
        }

        /// <summary>
        /// Reads the index from the update folder, copies the staged sym and db files into place,
        /// then checks every local file against the index. Returns true when any length differs or
        /// anything throws, and false only when all files match, in which case version.txt records
        /// the new version. The update folder must exist, because it is deleted at the end outside
        /// any catch.
        /// </summary>
        public bool CheckAndCopyUpdateFiles()
        {
            bool success = false;
            try
            {
                var json_text = File.ReadAllText(Path.Combine(_local_update_path, _fluiddraw7_files_json_file));
                var ser = new JavaScriptSerializer();
                var jsonFilesAndFolders = ser.Deserialize<JsonFoldersAndFiles>(json_text);

                Dictionary<string, JsonFoldersAndFiles.Files> fileInfo = new Dictionary<string, JsonFoldersAndFiles.Files>();
                foreach (var f in jsonFilesAndFolders.files)
                {
                    // Keys are absolute paths, compared case-sensitively with the paths
                    // Directory.GetFiles returns below; a later duplicate entry replaces an
                    // earlier one.
                    fileInfo[Path.Combine(_app_data_settings, f.file)] = f;
                }

                // Copying comes before the check so the staged files themselves are measured; a
                // missing staging subfolder is skipped without error.
                CopyUpdateFiles(Path.Combine(_local_update_path, "sym"), _local_sym_path);
                CopyUpdateFiles(Path.Combine(_local_update_path, "db"), _local_db_path);

                var files = new List<string>();
                files.AddRange(Directory.GetFiles(_local_db_path, "*.*"));
                files.AddRange(Directory.GetFiles(_local_sym_path, "*.*"));

                try
                {
                    foreach (var file in files)
                    {
                        // This file is never deleted or compared, whatever the index lists.
                        if (file.ToLower().EndsWith("guid_fd.db"))
                        {
                            continue;
                        }
                        if (!fileInfo.TryGetValue(file, out var fileInfoEntry))
                        {
                            // Files not listed in the index are removed, so the folders end up
                            // holding only indexed files.
                            File.Delete(file);
                        }
                        else if (fileInfoEntry.length != new FileInfo(file).Length)
                        {
                            // Length is the only test here, so a same-length file with different
                            // contents counts as matching; the loop continues, so later unlisted
                            // files are still deleted.
                            success = true;
                        }
                    }
                } catch 
                {
                    // An exception stops the loop part way and leaves later files unchecked.
                    success = true;
                }

                if (!success)
                {
                    // Written only on full success, so CurrentVersion reports the new version on a
                    // later run only when the files matched.
                    File.WriteAllText(Path.Combine(_app_data_settings, "version.txt"), jsonFilesAndFolders.version);
                }

            } catch
            {
                success = true;
            }


            // Runs after success and failure alike, so the staged update is discarded either way.
            Directory.Delete(_local_update_path, true);

            return success;
        }

        /// <summary>
        /// Download symbol and database files from webserver
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Cleared at the very end, outside the try, so it returns to false even after a
                // failure.
                DownloadInBackground = true;
                #region Download the JSON file
                List<string> FilesForExtraction = new List<string>();

                string WEBSERVER_URL = "https://downloads.vendor.example/test/";
                string ZIP_FLUID_DB_FILE = "fluiddraw7_db.zip";
                string ZIP_DBX_FILE = "fluiddraw7_dbx.zip";
                string ZIP_DBI_FILE = "fluiddraw7_dbi.zip";
                string ZIP_SYM_FILE = "fluiddraw7_sym.zip";
                string ZIP_SYMX_FILE = "fluiddraw7_symx.zip";

                string remoteJsonFilename = _fluiddraw7_files_json_file;
                string localJsonFilename = Path.Combine(_app_data_settings, remoteJsonFilename);
                string localVersionFilename = Path.Combine(_app_data_settings, "version.txt");

                Dictionary<string, string> folderToHash = new Dictionary<string, string>();

                if (DownloadToSymbolService)
                {
                    // Blocks the worker thread on the initialisation task; on failure no index is
                    // written, so the existence check below decides between an index left from an
                    // earlier run and offline mode.
                    if (InitializeSymbolService().Result == false)
                    {
                        ErrorMessage = "Connection to the Symbol Service could not be initialized. Please check your internet connection.";
                    }
                    else
                    {
                        // The index is requested as part 0 of the Index database file and decoded
                        // as UTF-8 text.
                        ApiResult<Stream> response = SymbolService.DownloadDatabaseFile(SymbolService.DatabaseFiles.Index, 0, AppName, AppVersion).Result;
                        if (response.IsSuccess)
                        {
                            using (Stream stream = response.Data)
                            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                            {
                                File.WriteAllText(localJsonFilename, reader.ReadToEnd());
                            }
                        }
                        else
                        {
                            // Any index file from an earlier run is left untouched when the
                            // service reports an error.
                            ErrorMessage = response.ErrorMessage;
                            ErrorResponseHtml = response.ErrorResponseHtml;
                        }
                    }
                }
                else
                {
                    using (var wc = new WebClient())
                    {
                        // A failed request throws to the outer catch, which sets offline mode and
                        // skips every check.
                        wc.DownloadFile(WEBSERVER_URL + remoteJsonFilename, localJsonFilename);
                    }
                }
                #endregion Download the JSON file

                #region Download Database and Symbol Files

                // An index file on disk, fresh or kept from an earlier run, is required for the
                // checks; without one the run ends in offline mode.
                if (File.Exists(localJsonFilename))
                {
                    if (File.Exists(localVersionFilename))
                    {
                        CurrentVersion = File.ReadAllText(localVersionFilename);
                    }

                    List<string> extractFilenames = new List<string>();

                    try
                    {
                        // You already have the file locally, but maybe it's outdated.
                        // Get the hash of the Database and the Symbol files and verifiy with the correct one.
                        string json = File.ReadAllText(localJsonFilename);

                        var ser = new JavaScriptSerializer();
                        JsonFoldersAndFiles jsonFilesAndFolders = ser.Deserialize<JsonFoldersAndFiles>(json);
                        if (!string.IsNullOrEmpty(jsonFilesAndFolders.version))
                        {
                            Description = jsonFilesAndFolders.version;
                        }
                        else
                        {
                            FileInfo info = new FileInfo(localJsonFilename);
                            Description = info.CreationTimeUtc.ToLongDateString();
                        }

                        // Maps each folder name (db, dbx, dbi, sym, symx) to the combined hash its
                        // local files must produce; a repeated folder keeps its last hash.
                        foreach (var folder in jsonFilesAndFolders.folders)
                        {
                            folderToHash[folder.folder] = folder.hash;
                        }

                        // With no folder hashes, e.Result stays unset and extractFilenames stays
                        // empty, so the index is deleted below.
                        if (folderToHash.Count > 0)
                        {
                            // Download only corrupt directories.
                            if (!SymbolServiceOfflineMode && folderToHash.ContainsKey("db"))
                            {
                                // Read all the hashes for the database archives.
                                var archive_hashes = new Dictionary<string, string>();
                                // Collects only archives whose names start with this library's zip
                                // name; with more than one, DownloadLibrary fetches them as parts
                                // and joins them, with exactly one it expects an entry keyed by
                                // the zip name itself.
                                if (jsonFilesAndFolders.archives != null)
                                {
                                    foreach (var archive in jsonFilesAndFolders.archives)
                                    {
                                        // A prefix test separates the libraries because their
                                        // names differ right after the shared stem, for example
                                        // "." in the db name against "x" in the dbx name.
                                        if (archive.archive.StartsWith(ZIP_FLUID_DB_FILE))
                                        {
                                            archive_hashes[archive.archive] = archive.hash;
                                        }
                                    }
                                }
                                // The db folder is hashed over all .db files except names
                                // containing "x_" or "img", which belong to the dbx and dbi checks
                                // that follow; .Result blocks until the download finishes.
                                if (DownloadLibrary(WEBSERVER_URL, ZIP_FLUID_DB_FILE, _local_db_path, "*.db", SymbolService.DatabaseFiles.Catalog, FilesForExtraction, folderToHash["db"], archive_hashes, "x_", "img").Result)
                                {
                                    extractFilenames.Add(Path.Combine(_app_data_settings, ZIP_FLUID_DB_FILE));
                                }
                            }

                            // Each check reads SymbolServiceOfflineMode again, so a failed
                            // download in an earlier library skips this and every later one. This
                            // check shares the db folder but hashes only the x_*.db files that the
                            // db check skipped.
                            if (!SymbolServiceOfflineMode && folderToHash.ContainsKey("dbx"))
                            {
                                var archive_hashes = new Dictionary<string, string>();
                                if (jsonFilesAndFolders.archives != null)
                                {
                                    foreach (var archive in jsonFilesAndFolders.archives)
                                    {
                                        if (archive.archive.StartsWith(ZIP_DBX_FILE))
                                        {
                                            archive_hashes[archive.archive] = archive.hash;
                                        }
                                    }
                                }

                                if (DownloadLibrary(WEBSERVER_URL, ZIP_DBX_FILE, _local_db_path, "x_*.db", SymbolService.DatabaseFiles.Tables, FilesForExtraction, folderToHash["dbx"], archive_hashes).Result)
                                {
                                    extractFilenames.Add(Path.Combine(_app_data_settings, ZIP_DBX_FILE));
                                }
                            }

                            if (!SymbolServiceOfflineMode && folderToHash.ContainsKey("dbi"))
                            {
                                var archive_hashes = new Dictionary<string, string>();
                                if (jsonFilesAndFolders.archives != null)
                                {
                                    foreach (var archive in jsonFilesAndFolders.archives)
                                    {
                                        if (archive.archive.StartsWith(ZIP_DBI_FILE))
                                        {
                                            archive_hashes[archive.archive] = archive.hash;
                                        }
                                    }
                                }

                                // Hashes only the img*.db files in the db folder.
                                if (DownloadLibrary(WEBSERVER_URL, ZIP_DBI_FILE, _local_db_path, "img*.db", SymbolService.DatabaseFiles.CatalogImages, FilesForExtraction, folderToHash["dbi"], archive_hashes).Result)
                                {
                                    extractFilenames.Add(Path.Combine(_app_data_settings, ZIP_DBI_FILE));
                                }
                            }

                            if (!SymbolServiceOfflineMode && folderToHash.ContainsKey("sym"))
                            {
                                var archive_hashes = new Dictionary<string, string>();
                                if (jsonFilesAndFolders.archives != null)
                                {
                                    foreach (var archive in jsonFilesAndFolders.archives)
                                    {
                                        if (archive.archive.StartsWith(ZIP_SYM_FILE))
                                        {
                                            archive_hashes[archive.archive] = archive.hash;
                                        }
                                    }
                                }

                                // The sym folder check covers every file except names containing
                                // "x_", which the symx check handles.
                                if (DownloadLibrary(WEBSERVER_URL, ZIP_SYM_FILE, _local_sym_path, "*.*", SymbolService.DatabaseFiles.Symbols, FilesForExtraction, folderToHash["sym"], archive_hashes, "x_").Result)
                                {
                                    extractFilenames.Add(Path.Combine(_app_data_settings, ZIP_SYM_FILE));
                                }
                            }

                            if (!SymbolServiceOfflineMode && folderToHash.ContainsKey("symx"))
                            {
                                var archive_hashes = new Dictionary<string, string>();
                                if (jsonFilesAndFolders.archives != null)
                                {
                                    foreach (var archive in jsonFilesAndFolders.archives)
                                    {
                                        if (archive.archive.StartsWith(ZIP_SYMX_FILE))
                                        {
                                            archive_hashes[archive.archive] = archive.hash;
                                        }
                                    }
                                }

                                // Hashes only the x_*.lib files in the sym folder.
                                if (DownloadLibrary(WEBSERVER_URL, ZIP_SYMX_FILE, _local_sym_path, "x_*.lib", SymbolService.DatabaseFiles.VariantSymbols, FilesForExtraction, folderToHash["symx"], archive_hashes).Result)
                                {
                                    extractFilenames.Add(Path.Combine(_app_data_settings, ZIP_SYMX_FILE));
                                }
                            }

                            e.Result = extractFilenames.ToArray();
                        }
                    }
                    catch(Exception ex)
                    {
                        // Any failure while parsing or checking discards every archive found so
                        // far, which leads to the index being deleted.
                        extractFilenames.Clear();
                    }

                    if (extractFilenames.Count < 1)
                    {
                        // With the index gone, the next run must fetch it again before anything is
                        // checked.
                        File.Delete(localJsonFilename);
                    }
                    else
                    {
                        // There are files for extraction only, if not up to date.
                        if (!SymbolServiceOfflineMode && !DataUpdateDownloaded)
                        {
                            // Without automatic mode these paths only mark outdated libraries, so
                            // nothing is extracted and DataUpdateAvailable alone reports the
                            // result.
                            if (Mode_DownloadAutomatically)
                            {
                                // Extract files to update path.
                                if (Directory.Exists(_local_update_path))
                                {
                                    // Starting from an empty staging folder matters because
                                    // ExtractToDirectory throws when a file it would write already
                                    // exists.
                                    Directory.Delete(_local_update_path, true);
                                }

                                Directory.CreateDirectory(_local_update_path);

                                foreach (var fileForExtraction in extractFilenames)
                                {
                                    ZipFile.ExtractToDirectory(fileForExtraction, _local_update_path);

                                    // Each archive is removed right after extraction, so a failure
                                    // part way leaves the remaining archives on disk.
                                    File.Delete(fileForExtraction);
                                }

                                // Move .json file to the update directory.
                                File.Move(Path.Combine(_app_data_settings, _fluiddraw7_files_json_file), Path.Combine(_local_update_path, _fluiddraw7_files_json_file));

                                DataUpdateDownloaded = true;
                            }

                            DataUpdateAvailable = true;
                        }
                    }
                }
                else
                {
                    SymbolServiceOfflineMode = true;
                }
                #endregion Download Database and Symbol Files
            } catch(Exception ex)
            {
                SymbolServiceOfflineMode = true;
            }
            DownloadInBackground = false;
        }

        /// <summary>
        /// Download the archive of a database or symbol library if the json check sum differs from the local files.
        /// </summary>
        private async Task<bool> DownloadLibrary(string url, string file_name, string local_path, string pattern, SymbolService.DatabaseFiles type, List<string> FilesForExtraction, string current_check_sum, Dictionary<string, string> archive_hashes, string exclude = null, string exclude2 = null)
        {
            try
            {
                // An empty folder hash means nothing is checked or downloaded and the result is
                // false.
                if (!string.IsNullOrEmpty(current_check_sum))
                {
                    string files_check_sum = "";
                    int prefix_index = _app_data_settings.Length + 1;
                    try
                    {
                        // Directory.GetFiles gives no guaranteed order, which is why the per-file
                        // hashes are combined by XOR below.
                        var files = new List<string>(Directory.GetFiles(local_path, pattern));
                        if (files.Count > 0)
                        {
                            // Starts as 16 zero bytes, the size of an MD5 hash.
                            byte[] hash = new byte[16];

                            using (var md5 = new MD5CryptoServiceProvider())
                            {
                                foreach (var file in files)
                                {
                                    if (file.ToLower().EndsWith("guid_fd.db"))
                                    {
                                        continue;
                                    }
                                    // Exclusions are matched against the lowercased file name, so
                                    // exclude strings must be lowercase to match.
                                    if (exclude != null && Path.GetFileName(file).ToLower().Contains(exclude))
                                    {
                                        continue;
                                    }
                                    if (exclude2 != null && Path.GetFileName(file).ToLower().Contains(exclude2))
                                    {
                                        continue;
                                    }
                                    byte[] file_content = File.ReadAllBytes(file);
                                    byte[] file_hash = md5.ComputeHash(file_content);
                                    // XOR makes the result independent of file order: first bytes
                                    // 0F and F0 give FF either way, and two identical files cancel
                                    // each other out.
                                    for (int i = 0; i < Math.Min(hash.Length, file_hash.Length); i++)
                                    {
                                        hash[i] ^= file_hash[i];
                                    }
                                }
                            }
                            // 32 uppercase hex digits without dashes; the value stays empty when
                            // no file matches or a read throws, and an empty value never equals
                            // the non-empty index hash, so the library then counts as outdated.
                            files_check_sum = BitConverter.ToString(hash).Replace("-", "").ToUpper();
                        }
                    } catch { }

                    if (current_check_sum.ToUpper() != files_check_sum)
                    {
                        // In check-only mode true just means outdated; nothing is fetched.
                        if (!Mode_DownloadAutomatically)
                        {
                            return true;
                        }
                        else
                        {
                            // The .tmp name keeps an unfinished download from replacing the last
                            // archive, which is swapped only after a hash-checked download.
                            string zipFilename = Path.Combine(_app_data_settings, file_name + ".tmp");
                            if (File.Exists(zipFilename))
                            {
                                File.Delete(zipFilename);
                            }

                            // More than one matching archive is treated as a split archive: each
                            // part is downloaded and hash-checked alone, then the parts are
                            // appended in the dictionary's enumeration order into one file.
                            if (archive_hashes.Count > 1)
                            {
                                // download packet of archive
                                List<byte> all_data = new List<byte>();
                                foreach (var zip in archive_hashes.Keys)
                                {
                                    string part_zipFilename = url + zip;
                                    // The part number is the last character of the archive name,
                                    // so names must end in a single digit; a name ending in 2
                                    // requests part 2. The URL is used only for web server
                                    // downloads.
                                    if (!await DownloadFile(part_zipFilename, int.Parse(zip.Last().ToString()), zipFilename, archive_hashes[zip], type))
                                    {
                                        return false;
                                    }
                                    byte[] piece_data = File.ReadAllBytes(zipFilename);
                                    File.Delete(zipFilename);
                                    all_data.AddRange(piece_data);
                                }
                                // Only the individual parts were hash-checked; the joined file is
                                // not checked again.
                                File.WriteAllBytes(zipFilename, all_data.ToArray());
                            }
                            else
                            {
                                // download single archive
                                if (!await DownloadFile(url + file_name, 0, zipFilename, archive_hashes[file_name], type))
                                {
                                    // A single archive needs an archive_hashes entry keyed by
                                    // file_name; without it the lookup throws and the catch below
                                    // sets offline mode.
                                    return false;
                                }
                            }

                            if (File.Exists(zipFilename))
                            {
                                string lastDataLibName = Path.Combine(_app_data_settings, file_name);
                                if (File.Exists(lastDataLibName))
                                {
                                    File.Delete(lastDataLibName);
                                }

                                // The finished archive replaces any earlier one under the plain
                                // zip name, which the worker then extracts.
                                File.Move(zipFilename, lastDataLibName);
                                return true;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any failure switches to offline mode, which makes the worker skip the remaining
                // libraries.
                SymbolServiceOfflineMode = true;
            }
            return false;
        }

        /// <summary>
        /// Try to download a file four times. The file download can fail due to disconnects or short packet timeouts.
        /// If download was successful return true
        /// </summary>
        private async Task<bool> DownloadFile(string file_url, int part, string zipFilename, string expected_checksum, SymbolService.DatabaseFiles type)
        {
            // Attempts follow one another with no delay; an exception in any attempt is swallowed
            // and the next one starts.
            const int MAX_RETRIES = 4;
            for (int i = 0; i < MAX_RETRIES; i++)
            {
                try
                {
                    if (DownloadToSymbolService)
                    {
                        // Download file from symbol service.
                        ApiResult<Stream> response = await SymbolService.DownloadDatabaseFile(type, part, AppName, AppVersion);
                        // The symbol service is asked by library type and part number; file_url is
                        // not used on this path.
                        if (response.IsSuccess)
                        {
                            using (Stream s = response.Data)
                            using (BinaryReader b = new BinaryReader(s))
                            {
                                // ReadBytes is given the stream's Length, so a stream that cannot
                                // report its length throws and the attempt is retried.
                                File.WriteAllBytes(zipFilename, b.ReadBytes((int)response.Data.Length));
                            }
                        }
                        else
                        {
                            // The error details are kept for the caller while the loop moves on to
                            // the next attempt.
                            ErrorMessage = response.ErrorMessage;
                            ErrorResponseHtml = response.ErrorResponseHtml;
                        }
                    }
                    else
                    {
                        // Download file from web server.
                        using (WebClient client = new WebClient())
                        {
                            // WebClient.DownloadFile overwrites zipFilename and throws on HTTP
                            // errors, which the catch turns into another attempt.
                            client.DownloadFile(file_url, zipFilename);
                        }
                    }

                    if (File.Exists(zipFilename))
                    {
                        byte[] file_content = File.ReadAllBytes(zipFilename);
                        MD5 md5 = new MD5CryptoServiceProvider();
                        byte[] hash = md5.ComputeHash(file_content);
                        string hash_str = BitConverter.ToString(hash).Replace("-", "").ToUpper();
                        // The comparison is case-sensitive against uppercase hex, so the index
                        // must give archive hashes in uppercase; a mismatch leaves the file to be
                        // overwritten by the next attempt.
                        if (hash_str == expected_checksum)
                        {
                            return true;
                        }
                    }
                }
                catch { }
            }
            // After four failed attempts the downloader goes offline, so the worker skips every
            // remaining library.
            SymbolServiceOfflineMode = true;
            return false;
        }
    }
}
