namespace TortaTro
{
    // The updater's members under the names the main window uses.
    public partial class AlroVor
    {
        public static string ParentFormDate { get { return _parentFormDate; } set { _parentFormDate = value; } }
        public bool IsBusy { get { return WebClientIsBusy; } }

        public bool IsDownloading { get { return WebClientIsBusy; } }

        /// <summary>Set while CheckUpdateAsync's check runs (until its completion handler).</summary>
        private volatile bool _checkRunning;

        /// <summary>An update check is running.</summary>
        public bool IsCheckRunning { get { return _checkRunning; } }

        /// <summary>The version of the program being updated, as text (GetActVersionString).</summary>
        public string GetCurrentVersionString() { return GetActVersionString(); }

        public partial class UpdateDownloadCompletedEventArgs
        {
            /// <summary>The download was cancelled (Canceled).</summary>
            public bool IsCanceled { get { return Canceled; } }

            /// <summary>The updater that downloaded (ALROVO).</summary>
            public AlroVor Updater { get { return ALROVO; } }
        }
        public object UpdaterLock { get { return LockObjectOfUpdater; } }
        public bool CheckInternetAccess(string url_template, string returnValues_template, out bool downloadLinkExe, out bool failed)
        {
            return HasInternetAccessPassed(url_template, returnValues_template, out downloadLinkExe, out failed);
        }
    }
}
