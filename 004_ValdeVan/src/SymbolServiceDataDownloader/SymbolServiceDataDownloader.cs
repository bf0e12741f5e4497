using System;
using System.Threading.Tasks;

namespace SymbolServiceDataDownloader
{
    /// <summary>
    /// The symbol-service data downloader (DataDownloaderP7) under the name the main window keeps
    /// it by, with the member names the main window calls.
    /// </summary>
    public class SymbolServiceDataDownloader : DataDownloaderP7
    {
        public SymbolServiceDataDownloader(bool DownloadDataFromSymbolService, string fluiddraw7_files_json_file,
            string app_data_settings, string local_db_path, string local_sym_path, string local_update_path,
            string AppName, string AppVersion, Func<Task<bool>> initializeSymbolService)
            : base(DownloadDataFromSymbolService, fluiddraw7_files_json_file, app_data_settings, local_db_path,
                   local_sym_path, local_update_path, AppName, AppVersion, initializeSymbolService)
        {
        }

        /// <summary>Starts the background check (StartBackground).</summary>
        public void StartCheck(bool downloadAutomatically) => StartBackground(downloadAutomatically);

        /// <summary>Installs a staged update (CheckAndCopyUpdateFiles); true when the result is bad.</summary>
        public bool InstallStagedUpdate() => CheckAndCopyUpdateFiles();

        /// <summary>A data update is available (DataUpdateAvailable).</summary>
        public bool IsDataUpdateAvailable => DataUpdateAvailable;

        /// <summary>The check or download failed, the service is offline (SymbolServiceOfflineMode).</summary>
        public bool IsOffline => SymbolServiceOfflineMode;

        /// <summary>The same flags under the clear names of the update messages.</summary>
        public bool update_available { get => DataUpdateAvailable; set => DataUpdateAvailable = value; }
        public bool download_complete { get => DataUpdateDownloaded; set => DataUpdateDownloaded = value; }
        public bool download_failed { get => SymbolServiceOfflineMode; set => SymbolServiceOfflineMode = value; }

        /// <summary>The version the symbol service offers (Description: the version of its index).</summary>
        public string CurrentVersion2 => Description;

        /// <summary>Why the check or download failed (ErrorMessage).</summary>
        public string return_reason => ErrorMessage;

        /// <summary>The service's own answer to a failed request (ErrorResponseHtml), shown to the user.</summary>
        public string imx_xml_message => ErrorResponseHtml;

        /// <summary>The check was stopped on purpose: this downloader always runs to its end, so a failure is always reported.</summary>
        public bool return_halted => false;

        /// <summary>Checks again and, with download, fetches the update files (StartBackground).</summary>
        public void InstallSymbols(bool download) => StartBackground(download);
    }

    /// <summary>The downloader under the name the main window creates it by.</summary>
    public class SymbolServiceDownloader : SymbolServiceDataDownloader
    {
        public SymbolServiceDownloader(bool DownloadDataFromSymbolService, string fluiddraw7_files_json_file,
            string app_data_settings, string local_db_path, string local_sym_path, string local_update_path,
            string AppName, string AppVersion, Func<Task<bool>> initializeSymbolService)
            : base(DownloadDataFromSymbolService, fluiddraw7_files_json_file, app_data_settings, local_db_path,
                   local_sym_path, local_update_path, AppName, AppVersion, initializeSymbolService)
        {
        }
    }
}
