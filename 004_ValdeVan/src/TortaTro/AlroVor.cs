/*
 * Checks a web service for a newer version of a local executable, downloads the update file and
 * verifies it by MD5 checksum. CheckUpdateAsync runs CheckUpdate on a BackgroundWorker, and its
 * completion stores the resulting CUpdate in _update. When that result carries a download URL it
 * goes to DownloadUpdate, which either reuses a matching local copy or starts an asynchronous
 * WebClient download. A one-second WinForms timer cancels a stalled download and restarts it after
 * a pause. Shared state on _update is guarded by LockObject, and callers learn of results through
 * the three public events.
 */
using EvleNia;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Security.Cryptography;

namespace TortaTro
{
    public partial class AlroVor
    {
        #region sub Klasse
        public partial class UpdateDownloadCompletedEventArgs : EventArgs
        {
            /// <summary>
            /// True when the download ended with an exception, was cancelled, or produced a file
            /// whose checksum did not match.
            /// </summary>
            public bool Error;
            public bool Canceled;
            /// <summary>
            /// The updater that raised the event, so handlers can reach its Update and the local
            /// file path stored there.
            /// </summary>
            public AlroVor ALROVO;

            public UpdateDownloadCompletedEventArgs(bool error, bool canceled, AlroVor ftupd)
            {
                this.Error = error;
                this.Canceled = canceled;
                this.ALROVO = ftupd;
            }
        }
        #endregion

        #region Attribute
        #region private
        private Form _parentFormObject;
        /// <summary>
        /// Static, so one value is shared by every instance, and only the four-argument constructor
        /// sets it. CheckUpdate compares it as a string with the base file name of the executable
        /// download link to decide whether that link is still offered.
        /// </summary>
        public static string _parentFormDate;
        private cTranslator _translator;

        /// <summary>
        /// Only its GetResponse is used here, to send the version query.
        /// </summary>
        private EvleNia.QuabeCyrador credentials;

        /// <summary>
        /// The four parts major, minor, build and private of the local file. It stays null if the
        /// file could not be read, and CheckUpdate then gives up.
        /// </summary>
        private int[] actVersion = null;
        private frmAskForDownload _askForDownloadForm;
        private WebClient _wbClient;
        private CUpdate _update;

        /// <summary>
        /// Copied from the startDownload argument of CheckUpdateAsync; decides whether the
        /// completion handler downloads or only looks for an existing verified copy.
        /// </summary>
        private bool _update_need_download;
        /// <summary>
        /// Set by CancelDownload. When true, the completion handler treats a cancel as the user's
        /// choice and schedules no retry.
        /// </summary>
        private bool _triggeredManuallyCancel;
        /// <summary>
        /// Ticks every second on the UI thread and drives the stall detection and the automatic
        /// restart in _abortTimer_Tick.
        /// </summary>
        private System.Windows.Forms.Timer _abortTimer;
        private object LockObject = new object();
        /// <summary>
        /// Time of the last automatic or error cancel; the restart waits _timerMin minutes from
        /// here.
        /// </summary>
        private DateTime _startAbortTimer = DateTime.MinValue;
        /// <summary>
        /// Refreshed at download start and on every progress event. A download counts as stalled
        /// once no progress has arrived for _checkDownloadMin minutes.
        /// </summary>
        private DateTime _lastChange = DateTime.MinValue;
        private int _downloadCounter = 0;
        /// <summary>
        /// Set after a stall cancel or a failed download; the timer then restarts the download once
        /// the wait has passed.
        /// </summary>
        private bool _abortedAfterTimer = false;

        /// <summary>
        /// Minutes without progress before a running download is cancelled, kept between 1 and 60
        /// by CheckDownloadMin.
        /// </summary>
        private byte _checkDownloadMin = 1;
        /// <summary>
        /// Minutes to wait after such a cancel before the download is started again. It is not
        /// clamped, so 0 restarts on the next tick.
        /// </summary>
        private byte _timerMin = 1;

        #endregion

        #region public
        /* Adresse der zu aktualisierenden Datei */
        public string FilePathOfOriginalFile { get; set; }

        /// <summary>
        /// Target directory for downloads. DownloadUpdate creates it when missing and falls back to
        /// the temp directory when it is empty or cannot be created.
        /// </summary>
        public string NewDir { get; set; }

        public string CompareDate { get; set; }

        // Gibt zurück ob CheckUpate gestartet wurde.
        public bool TriggeredManuell { get; set; }

        /// <summary>
        /// Gates every informational dialog the updater shows: update found, already downloaded,
        /// downloaded, checksum mismatch and unreadable version.
        /// </summary>
        public bool ConfirmAfterErrorDownload { get; set; }

        /// <summary>
        /// When true, DownloadUpdate shows the progress dialog modally after starting a download.
        /// </summary>
        public bool ShowMessage { get; set; }
        public cTranslator Translator
        {
            get { return _translator; }
        }
        public int[] ActVersion
        {
            get { return actVersion; }
        }

        public WebClient WebClient
        {
            get { return _wbClient; }
        }

        public CUpdate Update
        {
            get { return _update; }
        }
        #endregion
        #endregion

        #region Events
        /// <summary>
        /// Raised at the end of the completion handler of each check, after Update has been set
        /// from the worker's result.
        /// </summary>
        public event EventHandler<System.ComponentModel.RunWorkerCompletedEventArgs> AlroVoCheckUpdateCompleted;


        /// <summary>
        /// Raised once per finished download attempt, whether it succeeded, failed or was
        /// cancelled.
        /// </summary>
        public event EventHandler<UpdateDownloadCompletedEventArgs> AlroVoDownloadCompleted;

        public event EventHandler<System.Net.DownloadProgressChangedEventArgs> AlroVoProgressChanged;
        #endregion


        /// <summary>
        /// Exposes the same lock the updater holds around _update, so callers can read it
        /// consistently; it is recreated if it were ever null.
        /// </summary>
        public object LockObjectOfUpdater
        {
            get
            {
                if (LockObject == null)
                {
                    LockObject = new object();
                };
                return LockObject;
            }
        }

        public int DownloadCounter
        {
            get { return _downloadCounter; }
        }

        public byte CheckDownloadMin
        {
            get { return _checkDownloadMin; }
            set
            {
                // Clamped into 1..60: setting 0 stores 1 and setting 90 stores 60.
                if (value < 1)
                {
                    value = 1;
                }
                if (value > 60)
                {
                    value = 60;
                }
                _checkDownloadMin = value;
            }
        }

        public byte TimerMin
        {
            get { return _timerMin; }
            set { _timerMin = value; }
        }

        #region CTOR (Konstruktoren)
        /// <summary>
        /// Erstellt ein Updater-Objekt
        /// </summary>
        /// <param name="parentFormObject"></param>
        /// <param name="pathToFileNeedingUpdate"></param>
        /// <param name="dicTranslation"></param>
        /// <param name="update_date"></param>
        public AlroVor(Form parentFormObject, string pathToFileNeedingUpdate, Dictionary<string, string> dicTranslation, string update_date)
        {
            _parentFormObject = parentFormObject;
            // Overwrites the static value for all instances, not just this one.
            _parentFormDate = update_date;
            Initialisation(pathToFileNeedingUpdate, dicTranslation);
        }

        /// <summary>
        /// Erstellt ein Updaterobjekt
        /// </summary>
        /// <param name="parentFormObject"></param>
        /// <param name="pathToFileNeedingUpdate"></param>
        public AlroVor(System.Windows.Forms.Form parentFormObject, string pathToFileNeedingUpdate)
        {
            _parentFormObject = parentFormObject;
            // Without a translation table the built-in English texts from GetDictionary are used,
            // and _parentFormDate keeps whatever value it already had.
            Dictionary<string, string> dicTranslation = AlroVor.GetDictionary();
            Initialisation(pathToFileNeedingUpdate, dicTranslation);
        }

        /// <summary>
        /// Führt die Initialisierungen für den Updater aus
        /// </summary>
        private void Initialisation(string pathToFileNeedingUpdate, Dictionary<string, string> dicTranslation)
        {
            try
            {
                _translator = new cTranslator(dicTranslation);
                credentials = new EvleNia.QuabeCyrador(@"Software\Zallevia\Register", dicTranslation);
                _checkDownloadMin = 1;
                FilePathOfOriginalFile = pathToFileNeedingUpdate;
                // auf die Ausführungsdatei der Umgebung zugreifen
                if (!File.Exists(FilePathOfOriginalFile))
                {
                    // The exception is caught below, so for a missing file the timer is never
                    // started and actVersion stays null.
                    throw new Exception("Local file not found!");
                }
                int[] vs = GetVersion(pathToFileNeedingUpdate);
                // Only a four-part result is accepted as the current version.
                if (vs != null & vs.Length == 4)
                {
                    actVersion = vs;
                }

                // Started once per instance and never stopped here; it keeps ticking even when no
                // download runs.
                _abortTimer = new System.Windows.Forms.Timer();
                _abortTimer.Interval = 1000;
                _abortTimer.Tick += _abortTimer_Tick;
                _abortTimer.Start();
            }
            catch (Exception Ex)
            {
                ERROR("Initialisation: ", Ex.Message);
            }
        }


        /// <summary>
        /// Works in two phases. While a download runs with no progress for _checkDownloadMin
        /// minutes, it is cancelled as automatic. Once _timerMin minutes have passed since that
        /// cancel, DownloadUpdate restarts it. Example with both at 1: progress stops at 10:00, the
        /// tick at 10:01 cancels, and a tick about one minute later restarts.
        /// </summary>
        private void _abortTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // erst prüfen ob der _wbClient läuft:
                if (WebClientIsBusy)
                {
                    // berechne, wieviel Minuten vergangen sind, seit dem letzten Bytes wurden herunter geladen sind:
                    if (DateTime.Now.Subtract(_lastChange).TotalMinutes >= _checkDownloadMin)
                    {
                        // Reset so the next running download is measured from now rather than
                        // cancelled again on the following tick.
                        _lastChange = DateTime.Now;
                        // false marks the cancel as automatic, so the completion handler also arms
                        // the retry.
                        CancelDownload(false);
                        _abortedAfterTimer = true;
                    }
                }
                if (_abortedAfterTimer)
                {
                    // wenn der Client nicht mehr läuft, dann wird noch eine Weile gewartet:
                    if (DateTime.Now.Subtract(_startAbortTimer).TotalMinutes >= _timerMin)
                    {
                        // Clearing the flag before restarting prevents a restart on every
                        // following tick.
                        _startAbortTimer = DateTime.MinValue;
                        _abortedAfterTimer = false;
                        // Restarts only if _update still has a URL; otherwise nothing happens.
                        DownloadUpdate();
                    }
                }
            }
            catch (Exception Ex)
            {
                ERROR("Timer_Elapsed: ", Ex.Message);
            }
        }

        #endregion

        #region GetVersion

        private int[] GetVersion(string pathToFileNeedingUpdate)
        {
            int[] result = null;
            try
            {
                if (!string.IsNullOrEmpty(pathToFileNeedingUpdate) && File.Exists(pathToFileNeedingUpdate))
                {
                    FileVersionInfo vi = FileVersionInfo.GetVersionInfo(pathToFileNeedingUpdate);
                    result = new int[4];
                    result[0] = vi.FileMajorPart;
                    result[1] = vi.FileMinorPart;
                    result[2] = vi.FileBuildPart;
                    result[3] = vi.FilePrivatePart;
                }
            }
            catch (Exception Ex)
            {
                ERROR("GetVersion: " + Ex.Message);
            }
            return result;
        }
        #endregion


        #region CheckUpdateAsync

        /// <summary>
        /// Starts a version check in the background and returns at once; the outcome arrives
        /// through AlroVoCheckUpdateCompleted. startDownload decides whether a found update is
        /// downloaded or only checked against a local copy. If the local file has vanished it
        /// returns without ever raising the event.
        /// </summary>
        public void CheckUpdateAsync(string url_template, string returnValues_template, bool startDownload)
        {
            try
            {
                if (!File.Exists(FilePathOfOriginalFile))
                {
                    return;
                }
                _update_need_download = startDownload;
                // Resets the count of download attempts for this check.
                _downloadCounter = 0;
                BackgroundWorker bgwWorker = new BackgroundWorker();
                bgwWorker.DoWork += new DoWorkEventHandler(bgwCheckUpdate_DoWork);
                // BackgroundWorker runs this handler through the synchronization context current
                // at RunWorkerAsync, normally the UI thread when called from a form.
                bgwWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwCheckUpdate_RunWorkerCompleted);
                // Cleared again first thing in the completion handler.
                _checkRunning = true;
                bgwWorker.RunWorkerAsync(new CheckUpdateArguments(url_template, returnValues_template, startDownload));
            }
            catch (Exception Ex)
            {
                ERROR("CheckUpdate: ", Ex.Message);
            }
        }
        #endregion

        #region bgwCheckUpdate_DoWork
        /// <summary>
        /// Runs on a worker thread. e.Result receives the CUpdate from CheckUpdate, or a new one
        /// carrying the exception in Error. It is null only when CheckUpdate returned null after
        /// the timestamp echo succeeded.
        /// </summary>
        private void bgwCheckUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            CUpdate update = null;

            try
            {
                CheckUpdateArguments args = null;
                if (e.Argument is CheckUpdateArguments)
                {
                    args = (CheckUpdateArguments)e.Argument;
                };

                // True for the duration of a check; the completion handler resets it.
                lock (LockObject)
                {
                    TriggeredManuell = true;
                };
                bool failed = false;
                // failed stays true unless the server echoed the request timestamp. Any missing,
                // unmatched or unreadable reply is therefore turned into the exception below and
                // stored in the update's Error.
                update = CheckUpdate(args.url_template, args.returnValues_template, out failed);
                if (failed)
                {
                    throw new Exception("No Internet Connection!");
                }
            }
            catch (Exception Ex)
            {
                if (update == null)
                {
                    // A failure before any result still hands the caller a CUpdate, so Error can
                    // be inspected.
                    update = new CUpdate();
                }
                update.Error = Ex;
                ERROR("bgwCheckUpdate_DoWork: ", Ex.Message);
            }

            e.Result = update;
        }
        #endregion

        #region bgwCheckUpdate_RunWorkerCompleted
        /// <summary>
        /// Runs when the worker finishes. A valid result is stored in _update, and if it carries a
        /// URL it goes to DownloadUpdate. Otherwise an executable download link, if present, is
        /// fetched synchronously into the temp directory. TriggeredManuell is cleared and the
        /// completion event is raised on every path that does not throw.
        /// </summary>
        private void bgwCheckUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _checkRunning = false;
            try
            {

                // A failed worker, a cancelled worker or a null result skips straight to clearing
                // the flag and raising the event.
                if (e.Error == null && !e.Cancelled && e.Result is CUpdate)
                {
                    // The whole decision runs under LockObject, including the download start and
                    // any dialog it shows; the lock is re-entrant, so the nested locks in
                    // DownloadUpdate do not block.
                    lock (LockObject)
                    {
                        _update = (CUpdate)e.Result;

                        if (_update != null && _update.Error == null)
                        {
                            if (!string.IsNullOrEmpty(_update.URL))
                            {
                                // USER CONTROL TO UPDATE
                                DownloadUpdate(_update, _update_need_download);
                                // In check-only mode the user is told an update exists, shown with
                                // version and date, or empty strings where the server sent none.
                                if (!_update_need_download && ConfirmAfterErrorDownload)
                                {
                                    string date = "";
                                    if (!string.IsNullOrEmpty(_update.version_date))
                                    {
                                        date = _update.version_date;
                                    }
                                    string sVersion = "";
                                    if (!string.IsNullOrEmpty(_update.version_str))
                                    {
                                        sVersion = _update.version_str;
                                    }
                                    MessageBoxInfo(_translator.GetMessageText("~ApplicationName"), _translator.GetMessageText("~MsgFoundUpdate")
                                        , _translator.GetMessageText("~Version") + ": " + sVersion + Environment.NewLine + _translator.GetMessageText("~Date") + ": " + date);
                                }
                            }
                            else
                            {
                                // Download Link für die EXE Datei von der FTUpdaer-EXE herunterladen, wenn möglich.
                                try
                                {
                                    if (!string.IsNullOrEmpty(_update.downloadLinkExe))
                                    {
                                        // The temp file name is the last path segment of the link,
                                        // and an existing file of that name is reused without any
                                        // checksum test.
                                        string _f = Path.GetFileName(_update.downloadLinkExe);
                                        string localFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), _f);
                                        if (!File.Exists(localFile))
                                        {
                                            // A blocking download, executed while LockObject is
                                            // held.
                                            WebClient w = new WebClient();
                                            Uri u = new Uri(_update.downloadLinkExe);
                                            w.DownloadFile(u, localFile);
                                            w.Dispose();
                                        }
                                        if (File.Exists(localFile))
                                        {
                                            // Set only when the file really exists after the
                                            // attempt.
                                            _update.localFileExe = localFile;

                                        };
                                    }

                                }
                                catch
                                {
                                    // Dieser Zusatzcode darf die weiteren Aktionen im Updater nicht abbrechen lassen.
                                    // Darum werden die Fehler dann ignoriert.
                                }
                            };

                        };
                    };

                };

                lock (LockObject)
                {
                    TriggeredManuell = false;
                };
                UpdateCheckedCompleted(this, e);
            }
            catch (Exception Ex)
            {
                ERROR("bgwCheckUpdate_RunWorkerCompleted: ", Ex.Message);
            }

        }
        #endregion

        #region CheckUpdate

        /// <summary>
        /// Runs a synchronous check to test the connection. It returns true when a result without
        /// Error came back. downloadLinkExe is true when only an executable link remained with no
        /// URL. failed mirrors CheckUpdate's timestamp echo test, and any exception or null result
        /// gives false.
        /// </summary>
        public bool HasInternetAccessPassed(string url_template, string returnValues_template, out bool downloadLinkExe, out bool failed)
        {
            downloadLinkExe = false;
            failed = true;
            try
            {
                CUpdate update = CheckUpdate(url_template, returnValues_template, out failed);
                if (update != null)
                {
                    if (update.URL == null && update.downloadLinkExe != null)
                    {
                        downloadLinkExe = true;
                    }
                    return (update.Error == null);
                }

            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Prüft, ob FluidDraw installiert ist
        /// </summary>
        /// <returns></returns>
        private static bool _IsFluidDrawInstalled()
        {
            // True only when the ExePathP7 value under HKEY_LOCAL_MACHINE names an existing file.
            // It is looked up first in the plain key and then in its WOW6432Node counterpart, the
            // 32-bit registry view on 64-bit Windows. Any registry error counts as not found.
            bool success = false;
            try
            {
                // first case: 32 Bit
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Zallevia\FluidDraw");
                if (key != null)
                {
                    try
                    {
                        string _exe = (string)key.GetValue(@"ExePathP7", "");
                        if (!string.IsNullOrEmpty(_exe) && File.Exists(_exe))
                        {
                            success = true;
                        }
                    }
                    catch
                    {

                    }
                    key.Close();
                }

                if (success)
                {
                    return true;
                }

                // second case: Win 64 bit
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Zallevia\FluidDraw");
                if (key != null)
                {
                    try
                    {
                        string _exe = (string)key.GetValue(@"ExePathP7", "");
                        if (!string.IsNullOrEmpty(_exe) && File.Exists(_exe))
                        {
                            success = true;
                        }
                    }
                    catch
                    {
                    }
                    key.Close();
                }
            }
            catch
            {

            }
            return success;
        }


        /// <summary>
        /// CheckUpdate erzeugt ein CUpdate-Objekt, initialisiert es mit den Version-Werten und trägt dann eine
        /// Update-URL ein, insofern eine Aktualisierung möglich ist.
        /// </summary>
        private CUpdate CheckUpdate(string url_template, string returnValues_template, out bool failed)
        {
            // The new CUpdate supplies the timestamp sent as {4} and expected back in v7.
            CUpdate result = new CUpdate();
            failed = true;
            try
            {


                // Erstellen der Request-URL. Die URL-Vorlage = url_template
                string url = "";
                if (ActVersion != null && ActVersion.Length > 3)
                {
                    url = string.Format(url_template, ActVersion[0], ActVersion[1], ActVersion[2], ActVersion[3], result.timestamp);
                }
                else
                {

                    if (ConfirmAfterErrorDownload)
                    {
                        MessageBoxInfo(_translator.GetMessageText("~Error"), _translator.GetMessageText("~ErrorFailedReadingVersion"), "");
                    }
                    return null;
                }

                HttpWebResponse response = null;
                bool needClickButton = true;
                try
                {
                    // A thrown exception is stored in result.Error, but because response stays
                    // null the method then returns null.
                    response = credentials.GetResponse(url, "GET", 0, null, null);
                }
                catch (Exception e)
                {
                    response = null;
                    result.Error = e;
                }
                if (response != null)
                {
                    // Decoded with the system default code page, not with the charset declared by
                    // the response.
                    StreamReader reader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.Default);
                    string text = reader.ReadToEnd();

                    // An empty reply or a bare OK means no update data and gives null.
                    if (!string.IsNullOrEmpty(text) && text != "OK")
                    {
                        // Each {n} in the reply template becomes a lazy named group vn, and the
                        // whole pattern is anchored. Example: {0};{1};{2} becomes
                        // (?<v0>.*?);(?<v1>.*?);(?<v2>.*?), and the reply a;b;c yields v0=a, v1=b,
                        // v2=c. Other template characters act as regex syntax, not as literal
                        // text.
                        string template = System.Text.RegularExpressions.Regex.Replace(returnValues_template, @"{(\d+)}", @"(?<v$1>.*?)");
                        System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(text, "^" + template + "$");
                        // Group 0 is always present, so this block also runs for a reply that did
                        // not match; the named groups then have empty values.
                        if (m.Groups != null && m.Groups.Count > 0)
                        {
                            // es wird eine neue Version erwartet:
                            // prüfen dieser Vorgabe:
                            if (m.Groups["v2"] != null)
                            {
                                result.version_str = m.Groups["v2"].Value;
                                if (!string.IsNullOrEmpty(result.version_str))
                                {
                                    result.version_str = System.Text.RegularExpressions.Regex.Replace(result.version_str, "[()]", "");
                                    try
                                    {
                                        System.Version newVersion = new System.Version(result.version_str);

                                        // ist das neuere als das aktuelle?
                                        if (new System.Version(GetVersionString(ActVersion)) >= newVersion)
                                        {
                                            needClickButton = false;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        ERROR("CheckUpdateAsync", ex.Message);
                                        needClickButton = false;
                                    }
                                }
                                else
                                {
                                    needClickButton = false;
                                }
                            }
                            else
                            {
                                needClickButton = false;
                            }

                            // so kurzer Fimmel, damit der Anwender, auch ein "update detail" sehen kann.
                            // Darum ist hier der IF-Block nicht als "true" markiert
                            if (m.Groups["v0"] != null)
                            {
                                // v0 is stored for display only and does not affect the decision.
                                result.VersionVersion = m.Groups["v0"].ToString();
                            }

                            // eigentlich steht hier ein Datum.. aber aus unterschiedlich gründen liegt ist das 
                            // hier im string-Format, siehe CheckUpdate-Abschluss
                            if (m.Groups["v1"] != null)
                            {
                                // v1 is the release date, kept as a string.
                                result.version_date = m.Groups["v1"].Value;
                            }
                            else
                            {
                                needClickButton = false;
                            }
                            if (m.Groups["v4"] != null)
                            {
                                // v4 is the update's file name.
                                result.FileName = m.Groups["v4"].Value;
                            }
                            else
                            {
                                needClickButton = false;
                            }
                            if (m.Groups["v5"] != null)
                            {
                                // v5 is the download URL that DownloadUpdate later fetches.
                                result.URL = m.Groups["v5"].Value;
                            }
                            else
                            {
                                needClickButton = false;
                            }
                            if (m.Groups["v6"] != null)
                            {
                                // v6 is the expected MD5 checksum, compared with GetChecksum's
                                // lowercase hex output.
                                result.Checksum = m.Groups["v6"].Value;
                            }
                            else
                            {
                                needClickButton = false;
                            }
                            // v7 must repeat the timestamp sent as {4}, and only then does failed
                            // become false. A reply that does not belong to this request is
                            // treated as a failure.
                            if (m.Groups["v7"] != null && (m.Groups["v7"].Value).ToString() == result.timestamp.ToString())
                            {
                                failed = false;
                            }
                            else
                            {
                                needClickButton = false;
                            }
                            if (m.Groups["v8"] != null)
                            {
                                // v8 is an optional executable link, used when no regular update
                                // applies.
                                result.downloadLinkExe = m.Groups["v8"].Value;
                            }
                            if (m.Groups["v9"] != null)
                            {
                                // nur wenn Fluid-Draw noch nicht installiert ist, soll der User darauf hingewiesen werden.
                                if (!_IsFluidDrawInstalled())
                                {
                                    // v9 is kept only when the ExePathP7 registry check finds no
                                    // installed executable.
                                    result.downloadLinkApplication = m.Groups["v9"].Value;
                                }
                            }
                            // Without a newer version, the result survives only for the optional
                            // links, always with URL cleared so no download starts. An executable
                            // link is kept when _parentFormDate is empty or sorts before the
                            // link's base file name, e.g. stored abc against file abd.exe.
                            // Otherwise the result survives only if an application link exists;
                            // with neither, it is null.
                            if (!needClickButton)
                            {
                                if (!string.IsNullOrEmpty(result.downloadLinkExe))
                                {
                                    string _f = Path.GetFileName(result.downloadLinkExe);
                                    if (string.IsNullOrEmpty(_parentFormDate) || string.Compare(_parentFormDate, Path.GetFileNameWithoutExtension(_f)) < 0)
                                    {
                                        result.URL = null;
                                    }
                                    else
                                    {

                                        if (!string.IsNullOrEmpty(result.downloadLinkApplication))
                                        {
                                            result.URL = null;
                                        }
                                        else
                                        {
                                            result = null;
                                        }
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(result.downloadLinkApplication))
                                    {
                                        result.URL = null;
                                    }
                                    else
                                    {
                                        result = null;
                                    }
                                }
                            }
                        }

                        if (result != null)
                        {
                            // Reset for every surviving result; DownloadUpdate fills localFile and
                            // updateAvalible later, and text keeps the raw reply.
                            result.localFile = "";
                            result.updateAvalible = false;
                            result.text = text;
                        }

                        reader.Close();
                    }
                    else
                    {
                        result = null;
                    }
                    response.Close();
                }
                else
                {
                    result = null;
                }
            }
            catch (WebException ex)
            {
                result.Error = ex;
                ERROR("CheckUpdateAsync: WebException", ex.Message);
            }
            catch (Exception Ex)
            {
                result.Error = Ex;
                ERROR("CheckUpdateAsync: ", Ex.Message);
            }
            return result;
        }
        #endregion

        #region Überprüfen, ob Updates zur Verfügung stehen - Download
        /// <summary>
        /// Gibt an, ob ein Download gerade läuft
        /// </summary>
        public bool WebClientIsBusy
        {
            get
            {
                // False once the completion handler has cleared _wbClient.
                return (_wbClient != null && _wbClient.IsBusy);
            }
        }

        /// <summary>
        /// DownloadUpdate
        /// </summary>
        public void DownloadUpdate()
        {
            // Used by the timer restart: repeats the last found update with downloading enabled.
            if (_update != null && !string.IsNullOrEmpty(_update.URL))
            {
                DownloadUpdate(_update, true);
            }
        }

        /// <summary>
        /// DownloadUpdate
        /// </summary>
        /// <param name="update">Updateobjekt, in dem die URL zur heruterzuladenden Datei gespeichert ist.</param>
        public void DownloadUpdate(CUpdate update, bool downloadIfNotAlreadyLocal)
        {
            // Works in two modes. With downloadIfNotAlreadyLocal false it only detects an existing
            // verified copy. With true it deletes any unverified file and starts an asynchronous
            // download. It returns at once for a missing update or URL.
            if (update == null || string.IsNullOrEmpty(update.URL))
            {
                return;
            }

            try
            {
                string path = null;
                lock (LockObject)
                {
                    // The destination is NewDir, created if needed, or the temp directory when
                    // NewDir is empty or cannot be created.
                    if (!string.IsNullOrEmpty(NewDir))
                    {
                        if (Directory.Exists(NewDir))
                        {
                            path = NewDir;
                        }
                        else
                        {
                            try
                            {
                                if (Directory.CreateDirectory(NewDir) != null)
                                {
                                    path = NewDir;
                                }
                                else
                                {
                                    path = System.IO.Path.GetTempPath();
                                }
                            }
                            catch
                            {
                                path = System.IO.Path.GetTempPath();
                            }

                        }
                    }
                    else
                    {
                        path = System.IO.Path.GetTempPath();
                    }
                }



                // wurde die Datei nicht erkannt?:
                string _f = Path.GetFileName(update.URL);
                // Example: a URL ending in /setup.msi with NewDir empty gives setup.msi inside the
                // temp directory.
                string destinationFile = System.IO.Path.Combine(path, _f);
                // A file already there whose MD5 equals the expected checksum counts as
                // downloaded, so no network traffic happens.
                if (CheckIfDownloadAlreadyExists(destinationFile, update.Checksum))
                {
                    if (_update != null)
                    {
                        lock (LockObject)
                        {
                            _update.localFile = destinationFile;
                            _update.updateAvalible = true;
                        }
                    }
                    // The message appears only when a real download was requested and dialogs are
                    // enabled.
                    if (ConfirmAfterErrorDownload & downloadIfNotAlreadyLocal)
                    {
                        MessageBoxInfo(_translator.GetMessageText("~ApplicationName"), _translator.GetMessageText("~MsgAlreadyDownloaded"), destinationFile);
                    }
                    return;
                }
                else
                {

                    // erst einmal die evtl bereits heruntergeladene Datei löschen:
                    if (!downloadIfNotAlreadyLocal)
                    {
                        return;
                    }
                    try
                    {
                        // A stale or partial file must go first; if it cannot be deleted, the
                        // download is not attempted.
                        if (File.Exists(destinationFile))
                        {
                            File.Delete(destinationFile);
                        }
                    }
                    catch (Exception Ex)
                    {
                        ERROR("DownloadUpdate (tried deleting file part):", Ex.Message);
                        return;
                    }


                    // A new client for each attempt. The completion handler drops it again, and
                    // WebClientIsBusy and the stall timer see that.
                    _wbClient = new WebClient();

                    _wbClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(wbClient_DownloadFileCompleted);
                    _wbClient.DownloadProgressChanged += _wbClient_DownloadProgressChanged;

                    Uri uri = new Uri(update.URL);

                    if (_update != null)
                    {
                        lock (LockObject)
                        {
                            _update.localFile = destinationFile;
                        }
                    }

                    // Counts attempts since the last CheckUpdateAsync, including timer restarts.
                    _downloadCounter++;
                    // Starts the stall clock now, so the new download gets the full
                    // _checkDownloadMin minutes before its first progress event.
                    _lastChange = DateTime.Now;
                    // Reset so a user cancel from an earlier attempt does not suppress the retry
                    // of this one.
                    _triggeredManuallyCancel = false;
                    _wbClient.DownloadFileAsync(uri, destinationFile);
                    if (ShowMessage)
                    {
                        if (_askForDownloadForm == null)
                        {
                            _askForDownloadForm = new frmAskForDownload(this);
                        }
                        // ShowDialog blocks here until the form closes; the completion handler
                        // hides it when the download ends.
                        _askForDownloadForm.ShowDialog(_parentFormObject);
                    }
                }

            }
            catch (Exception Ex)
            {
                // After a failure localFile is cleared, so the path of a half-written file is not
                // taken as the download.
                if (_update != null)
                {
                    lock (LockObject)
                    {
                        _update.localFile = "";
                    }
                }
                ERROR("DownloadUpdate: ", Ex.Message);
            }

        }

        /// <summary>
        /// True only when the file exists and its MD5 hex string equals expectedChecksum exactly.
        /// Since GetChecksum returns lowercase, an uppercase expected value never matches. Any
        /// error gives false.
        /// </summary>
        private bool CheckIfDownloadAlreadyExists(string fullPathDownload, string expectedChecksum)
        {
            try
            {
                ASSERT(!string.IsNullOrEmpty(expectedChecksum), "CheckIfDownloadAlreadyExists: Checksum is null or empty");
                // prüfe die lokal existierende Downloaddatei auf seine Existens:
                if (File.Exists(fullPathDownload))
                {
                    string checksum = GetChecksum(fullPathDownload);
                    if (checksum == expectedChecksum)
                    {
                        return true;
                    }
                }
            }
            catch (Exception Ex)
            {
                ERROR("CheckIfDownloadAlreadyExists: ", Ex.Message);
            }
            return false;
        }


        /// <summary>
        /// Wenn ein Download läuft, kann er mit dieser Funktion abgebrochen werden
        /// </summary>
        public void CancelDownload(bool triggeredByCancelButton)
        {
            try
            {
                // Only a running client is cancelled; otherwise nothing changes.
                if (_wbClient != null && _wbClient.IsBusy)
                {
                    // Records who cancelled, so wbClient_DownloadFileCompleted can tell a user
                    // cancel from an automatic one.
                    _triggeredManuallyCancel = triggeredByCancelButton;
                    // Also starts the wait before the timer's automatic restart.
                    _startAbortTimer = DateTime.Now;
                    _wbClient.CancelAsync();
                }
            }
            catch (Exception Ex)
            {
                ERROR("CancelDownload: ", Ex.Message);
            }
        }

        /// <summary>
        /// Merkt sich den Zeitpunkt der letzten Fortschrittsänderung und leitet den Fortschritt weiter
        /// </summary>
        private void _wbClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Any progress event counts as activity and resets the stall clock.
            _lastChange = DateTime.Now;
            UpdateDownloadProgressChanged(sender, e);
        }

        /// <summary>
        /// Handles the end of every download attempt. Transfer errors and cancels not made by the
        /// user arm the timer restart. A finished file is accepted only if its checksum matches;
        /// then updateAvalible is set and version_str is replaced by the version read from the file
        /// itself. On all paths the dialog is hidden, the client released and
        /// AlroVoDownloadCompleted raised.
        /// </summary>
        private void wbClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                // Überprüfung, ob Download erfolgreich
                bool error = (e.Error != null);
                if (error || e.Cancelled)
                {
                    if (_update != null)
                    {
                        lock (LockObject)
                        {
                        }
                    }

                    if (e.Cancelled)
                    {
                        if (_triggeredManuallyCancel)
                        {
                            ERROR("DownloadFileCompleted", "User canceled process by click on cancel button!");
                        }
                        else
                        {
                            ERROR("DownloadFileCompleted", "Process was canceled because of an error.");
                            // Arms the retry: the timer restarts the download _timerMin minutes
                            // from now.
                            _startAbortTimer = DateTime.Now;
                            _abortedAfterTimer = true;
                        }
                    }
                    else
                    {
                        ERROR("DownloadFileCompleted", e.Error.Message);
                        _startAbortTimer = DateTime.Now;
                        _abortedAfterTimer = true;
                    }

                }
                else if (_update != null)
                {
                    // Verifies the file just written against the expected checksum.
                    if (CheckIfDownloadAlreadyExists(_update.localFile, _update.Checksum))
                    {
                        lock (LockObject)
                        {
                            if (_update != null)
                            {
                                _update.updateAvalible = true;
                            }
                        };
                        if (!string.IsNullOrEmpty(_update.localFile))
                            {
                                try
                                {
                                    // The downloaded file's own version resource replaces the
                                    // version text that came from the server.
                                    int[] version = GetVersion(_update.localFile);
                                    string s = GetVersionString(version);

                                    _update.version_str = s;
                                }
                                catch (Exception Ex)
                                {
                                    ERROR("wbClient_DownloadFileCompleted (trying getting version): ", Ex.Message);
                                }
                            }
                        if (ConfirmAfterErrorDownload)
                        {
                            string _path = "";
                            if (_update != null && !string.IsNullOrEmpty(_update.localFile))
                            {
                                _path = _update.localFile;
                            }


                            MessageBoxInfo(_translator.GetMessageText("~ApplicationName"), _translator.GetMessageText("~MsgDownloadedUpdate"), _path);
                        }
                    }
                    else
                    {
                        // A checksum mismatch is reported as an error in the completion event even
                        // though the transfer itself finished.
                        error = true;
                        if (ConfirmAfterErrorDownload)
                        {
                            MessageBoxInfo(_translator.GetMessageText("~ApplicationName"), _translator.GetMessageText("~Error"), _translator.GetMessageText("~ErrorChecksumNotTheExpected"));
                        }
                    }
                }

                try
                {
                    if (_askForDownloadForm != null)
                    {
                        _askForDownloadForm.Hide();
                    }
                }
                catch { }

                lock (LockObject)
                {
                    // Clearing these lets the next DownloadUpdate create a fresh client and
                    // dialog.
                    _wbClient = null;
                    _askForDownloadForm = null;
                }
                // Ergebnis-Event auslösen (Erfolgreich abgeschlossen, Abgebrochen)
                UpdateDownloadCompleted(error, e.Cancelled);

            }
            catch (Exception Ex)
            {
                ERROR("wbClient_DownloadFileCompleted: ", Ex.Message);
            }
        }

        #endregion

        #region Herunterladene Datei starten (um Updatevorgang zu beginnen)
        /// <summary>
        /// Hier wird eine URL (urlFile, z.B. ".msi"-App) und optionale Argumente e(Aguments) übergeben. Die Datei wird
        /// mit den Argumenten gestartet.
        /// Die variable UserShellexecute (Process.Start(ProcessStartInfo) steuert, ob das Programm 
        /// im User-Kontext oder im ggf. erweiterten-Systemadmin-Kontext gestartet wird. Default: true
        /// </summary>
        public void StartInstallation(string urlFile, string args, bool UseShellExecute = true)
        {
            try
            {
                // Nothing is started unless FTUrlChecker._IsUrlOrExists accepts urlFile; an
                // exception there also aborts silently.
                if (!FTUrlChecker._IsUrlOrExists(urlFile))
                {
                    return;
                }
            }
            catch
            {
                return;
            }
            try
            {
                // With UseShellExecute true, the shell opens urlFile, so a URL or a document
                // launches its associated handler; with false, urlFile must be an executable.
                ProcessStartInfo info = new ProcessStartInfo
                {
                    FileName = urlFile,
                    Arguments = args,
                    UseShellExecute = UseShellExecute
                };

                Process.Start(info);
            }
            catch (Exception Ex)
            {
                ERROR("StartInstallation: ", Ex.Message);
            }

        }
        #endregion

        #region Anzeige Messagebox
        /// <summary>
        /// Shows the text modally and blocks the calling thread until the user closes the form.
        /// </summary>
        private static void MessageBoxInfo(string formText, string message, string details)
        {
            var view = new frmMessage(formText, message, details);
            view.ShowDialog();
        }

        #endregion

        #region Versionswert zu String übersetzen
        public string GetVersionString(int[] version)
        {
            string result = "";
            try
            {
                if (version != null && version.Length == 4)
                {
                    result = version[0].ToString() + "." + version[1].ToString() + "." + version[2].ToString() + "." + version[3].ToString();
                }
            }
            catch (Exception Ex)
            {
                ERROR("GetVersionString: ", Ex.Message);
            }
            return result;
        }

        public string GetActVersionString()
        {
            return GetVersionString(ActVersion);
        }
        #endregion

        #region XMLPARAMS

        /// <summary>
        /// Default English texts keyed by the ~ names passed to GetMessageText; used when no
        /// translation table is supplied.
        /// </summary>
        public static Dictionary<string, string> GetDictionary()
        {
            return new Dictionary<string, string> { { "~btnCancel", "Cancel" }, { "~ErrorWhileTryingConnecting", "Error while trying connecting." }, { "~ErrorWhileGettingWebMessage", "Error while trying getting web message." }, { "~ErrorChecksumNotTheExpected", "The Checksum of downloaded file is not the expected." }, { "~ErrorWebException", "WebException" }, { "~Error", "Error" }, { "~Date", "Date" }, { "~Version", "Version" }, { "~Location", "Location" }, { "~MsgFoundUpdate", "A new update was found!" }, { "~MsgDownloadedUpdate", "An Update was downloaded!" }, { "~MsgAlreadyDownloaded", "The Update was already downloaded!" }, { "~ErrorWhileDownloading", "Error while downloading" }, { "~ProgressLabel", "Downloading! Please wait..." }, { "~ProgressCancelButton", "Cancel" }, { "~ApplicationName", "AlroVor" } };
        }


        #endregion


        /// <summary>
        /// Returns the MD5 of the file as lowercase hexadecimal with no separators, so a hash
        /// starting with bytes 0xAB 0x01 gives a string starting ab01. It returns null when the
        /// file cannot be read.
        /// </summary>
        public static string GetChecksum(string File)
        {
            try
            {
                using (FileStream stream = System.IO.File.OpenRead(File))
                using (MD5 md5 = new MD5CryptoServiceProvider())
                    return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLower();
            }
            catch
            {

            }
            return null;
        }


        #region Events auslösen

        private void UpdateCheckedCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The event is raised with this updater as sender rather than the worker.
            if (AlroVoCheckUpdateCompleted != null)
            {
                AlroVoCheckUpdateCompleted(this, e);
            }
        }

        private void UpdateDownloadCompleted(bool error, bool canceled)
        {
            if (AlroVoDownloadCompleted != null)
            {
                AlroVoDownloadCompleted(this, new UpdateDownloadCompletedEventArgs(error, canceled, this));
            }
        }

        /// <summary>
        /// Forwards progress to subscribers and copies the percentage into the progress dialog,
        /// under the dialog's own lock.
        /// </summary>
        private void UpdateDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (AlroVoProgressChanged != null)
            {
                AlroVoProgressChanged(sender, e);
            }
            if (_askForDownloadForm != null)
            {
                lock (_askForDownloadForm.LockObject)
                {
                    _askForDownloadForm._localValue = e.ProgressPercentage;
                }
            }
        }
        #endregion


        public static void ERROR(string msg)
        { // do nix
        }

        public static void ERROR(string head, string msg)
        { // do nix
        }

        public static void ASSERT(bool condition)
        {
            // do nix
        }

        public static void ASSERT(bool condition, string msg)
        { // do nix
        }
    }
}
