namespace TortaTro
{
    // The updater's members under the names the main window uses.
    public partial class AlroVor
    {
        public static string _f4b63_ { get { return _parentFormDate; } set { _parentFormDate = value; } }
        public bool _f4b7d_ { get { return WebClientIsBusy; } }

        public bool IsDownloading { get { return WebClientIsBusy; } }
        public object _f4b5e_ { get { return LockObjectOfUpdater; } }
        public bool _f4b78_(string url_template, string returnValues_template, out bool downloadLinkExe, out bool failed)
        {
            return HasInternetAccessPassed(url_template, returnValues_template, out downloadLinkExe, out failed);
        }
    }
}
