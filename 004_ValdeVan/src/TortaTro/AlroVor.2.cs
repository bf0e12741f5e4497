namespace TortaTro
{
    // The updater's members under the names the main window uses.
    public partial class AlroVor
    {
        public static string _f4b63_ { get { return _parentFormDate; } set { _parentFormDate = value; } }
        public bool _f4b7d_ { get { return WebClientIsBusy; } }

        public bool IsDownloading { get { return WebClientIsBusy; } }

        /// <summary>Set while CheckUpdateAsync's check runs (until its completion handler).</summary>
        private volatile bool _checkRunning;

        /// <summary>An update check is running.</summary>
        public bool _f4b5c_ { get { return _checkRunning; } }

        /// <summary>The version of the program being updated, as text (GetActVersionString).</summary>
        public string _f4b86_() { return GetActVersionString(); }

        public partial class UpdateDownloadCompletedEventArgs
        {
            /// <summary>The download was cancelled (Canceled).</summary>
            public bool _f4b8a_ { get { return Canceled; } }

            /// <summary>The updater that downloaded (ALROVO).</summary>
            public AlroVor _f4b8b_ { get { return ALROVO; } }
        }
        public object _f4b5e_ { get { return LockObjectOfUpdater; } }
        public bool _f4b78_(string url_template, string returnValues_template, out bool downloadLinkExe, out bool failed)
        {
            return HasInternetAccessPassed(url_template, returnValues_template, out downloadLinkExe, out failed);
        }
    }
}
