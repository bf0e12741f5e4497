using System;

namespace TortaTro
{
    /// <summary>
    /// What an update check found: the offered version, where to get it and, after the download, where it lies.
    /// </summary>
    public class CUpdate
    {
        /// <summary>Stamp sent with the request; the server's answer must echo it.</summary>
        public long timestamp = DateTime.Now.Ticks;
        public Exception Error;
        public string text;
        public string VersionVersion;
        public string version_str;
        public string version_date;
        public string FileName;
        public string URL;
        public string Checksum;
        public string downloadLinkExe;
        public string downloadLinkApplication;
        public string localFile;
        public string localFileExe;
        public bool updateAvalible;

        /// <summary>The downloaded installer on this machine (localFile).</summary>
        public string _f4b4b_ { get { return localFile; } set { localFile = value; } }

        /// <summary>The update's text shown with the download progress (text).</summary>
        public string _f4b4c_ { get { return text; } set { text = value; } }

        /// <summary>The installer of the update is downloaded and checked (updateAvalible): the main window offers to close and
        /// run it (_f4b4b_) instead of downloading.</summary>
        public bool _f4b53_ { get { return updateAvalible; } set { updateAvalible = value; } }

        /// <summary>The file fetched from downloadLinkExe (localFileExe): with no program URL, the symbol data archive the main
        /// window unpacks; its name (a date) stamps the updated files.</summary>
        public string _f1a80_ { get { return localFileExe; } set { localFileExe = value; } }
    }

    /// <summary>
    /// The download progress dialog (Dialog_Progress) under the name the updater shows it by.
    /// </summary>
    public class frmAskForDownload : Dialog_Progress
    {
        public frmAskForDownload(AlroVor updater) : base(updater) { }

        public object LockObject { get { return SyncRoot; } }

        public int _localValue { get { return ProgressValue; } set { ProgressValue = value; } }
    }

    /// <summary>
    /// The updater's message box (cMessageBox) under the name the updater shows it by.
    /// </summary>
    public class frmMessage : cMessageBox
    {
        public frmMessage(string formText, string message, string details) : base(formText, message, details) { }
    }

    /// <summary>
    /// Tells whether an installer location can be started: a web address or an existing file.
    /// </summary>
    public static class FTUrlChecker
    {
        public static bool _IsUrlOrExists(string location)
        {
            if (string.IsNullOrEmpty(location))
                return false;
            Uri uri;
            if (Uri.TryCreate(location, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                return true;
            return System.IO.File.Exists(location);
        }
    }

    /// <summary>
    /// The arguments of the background update check.
    /// </summary>
    public class CheckUpdateArguments
    {
        public string url_template;
        public string returnValues_template;
        public bool startDownload;

        public CheckUpdateArguments(string url_template, string returnValues_template, bool startDownload)
        {
            this.url_template = url_template;
            this.returnValues_template = returnValues_template;
            this.startDownload = startDownload;
        }
    }
}
