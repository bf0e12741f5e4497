/*
 * Checks for and installs program and symbol updates: a check runs either asynchronously through
 * the AlroVor updater or synchronously on a background worker behind a modal wait form, and the
 * updater's completion event then offers an installer, starts a download, or passes a symbol
 * archive to a second worker. That worker extracts, stamps and packs the files and lists those
 * that differ from installed copies. Its completion handler asks the user, copies the files
 * (falling back to an elevated batch copy) and may close the form. The form also builds registry
 * paths from one root, tracks the current project and its last active view, focuses components
 * across projects, and turns 3D mouse messages into zoom and pan.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.Caching;

using GalriVia;
using TortaTro;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System.Net;
using System.Diagnostics;

namespace FluidTools
{
    public partial class MainFrame : Form
    {
        public void InitDevExpressUI()
        {
        }

        public void EnableMenuEntries()
        {
        }

        public string ProgramVersion
        {
            get { return _c8d_.AssemblyVersion; }
        }

        /// <summary>
        /// Resolves to an "autostart" subfolder under the configured custom profiles folder; the
        /// path is recomputed on every read, so a changed option takes effect at once, and nothing
        /// here creates the folder.
        /// </summary>
        public string AutostartFolder
        {
            get
            {
                return Path.Combine(GalriVia.Options.FTOptions.FolderLocationCustomProfiles.Value, "autostart");
            }
        }

        /// <summary>
        /// Chooses the registry root from the edition check on SharedResources; every RegKey
        /// property below appends its subkey to this root, so they all move together when the
        /// check's result changes.
        /// </summary>
        internal static string RegKeyRoot
        {
            get
                {
                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                    {
                    return @"SOFTWARE\ValdeVan\FluidDraw7";
                    }
                return @"SOFTWARE\ValdeVan\FluidDraw6";
                }
        }

        /// <summary>
        /// Each key path is rebuilt from RegKeyRoot on every access, e.g. RegKeyOptions yields the
        /// root followed by \Settings\Default; nothing is cached.
        /// </summary>
        internal static string RegKeyLRU { get { return RegKeyRoot + @"\LRU"; } }
        internal static string RegKeyLRUPrj { get { return RegKeyRoot + @"\LRUPRJ"; } }
        internal static string RegKeyLRUPjt { get { return RegKeyRoot + @"\LRUPJT"; } }
        internal static string RegKeyOpenPassedFiles { get { return RegKeyRoot + @"\Open"; } }
        internal static string RegKeyOptions { get { return RegKeyRoot + @"\Settings\Default"; } }
        internal static string RegKeyStartUp { get { return RegKeyRoot + @"\Settings\StartUp"; } }
        internal static string RegKeyOptionsProf { get { return RegKeyRoot + @"\Settings\Professional"; } }
        internal static string RegKeyCompLib { get { return RegKeyRoot + @"\Settings\ComponentLibrary"; } }
        internal static string RegKeyDataBase { get { return RegKeyRoot + @"\Settings\DataBase"; } }
        internal static string RegKeyExport { get { return RegKeyRoot + @"\Settings\Export"; } }
        internal static string RegKeyImport { get { return RegKeyRoot + @"\Settings\Import"; } }
        internal static string RegKeyTextReplacement { get { return RegKeyRoot + @"\Settings\TextReplacement"; } }
        internal static string RegKeyRecover { get { return RegKeyRoot + @"\Recover"; } }
        internal static string RegKeyWindowLayout { get { return RegKeyRoot + @"\Settings\WindowLayout"; } }
        internal static string RegKeyCustomOptions { get { return RegKeyRoot + @"\Settings\Custom"; } }
        internal static string RegKeyTeldevelServer { get { return RegKeyRoot + @"\TeldevelCodeMeter"; } }
        internal static string RegKeyDrawingLayers { get { return RegKeyRoot + @"\Settings\DrawingLayers"; } }
        internal static string RegKeyZallevia { get { return RegKeyRoot + @"\Settings\Zallevia"; } }

        /// <summary>
        /// Maps the stored zoom key setting to a modifier: Shift or None when it equals those
        /// constants, otherwise Control; an exception while reading the setting also falls back to
        /// Control.
        /// </summary>
        public Keys ZoomKey
        {
            get
            {
                Keys key = Keys.Control;
                try
                {
                    if (_f1aa9_._f2594_ == FTConst.KeyShift)
                        key = Keys.Shift;
                    if (_f1aa9_._f2594_ == FTConst.KeyNone)
                        key = Keys.None;
                }
                catch { }
                return key;
            }
        }

        /// <summary>
        /// Backing field exposed read-only through IsLoading.
        /// </summary>
        bool fd_loading = false;
        public bool IsLoading
        {
            get
            {
                return fd_loading;
            }
        }

        /// <summary>
        /// Bit set of selection filter types; starts empty (0).
        /// </summary>
        FTCircuit.SelectionFilterTypes special_elements = 0;
        /// <summary>
        /// True only when every bit in types is set, so passing several flags asks for all of them;
        /// passing 0 always yields true because (x &amp; 0) == 0.
        /// </summary>
        public bool HasSpecialElements(FTCircuit.SelectionFilterTypes types)
        {
            return ((special_elements & types) == types);
        }
        /// <summary>
        /// Replaces the whole set, unlike AddSpecialElements which ORs bits in.
        /// </summary>
        public void SetSpecialElements(FTCircuit.SelectionFilterTypes types)
        {
            special_elements = types;
        }
        public void AddSpecialElements(FTCircuit.SelectionFilterTypes types)
        {
            special_elements |= types;
        }
        public void RemoveSpecialElements(FTCircuit.SelectionFilterTypes types)
        {
            // Clears the given bits through an int round trip; e.g. a set holding A and B minus B
            // leaves A, and removing a bit that is not set changes nothing.
            special_elements = (FTCircuit.SelectionFilterTypes)((int)special_elements & ~((int)types));
        }

        /// <summary>
        /// Backing field for CurrentProject; it can still hold a project that has left Projects,
        /// which is why the getter rechecks membership.
        /// </summary>
        FTProject _cur_prj;

        public FTProject CurrentProject
        {
            // Returns the stored project only while Projects still contains it; otherwise, or if
            // the lookup throws, callers see null.
            get
            {
                try
                {
                    if (Projects.Contains(_cur_prj))
                        return _cur_prj;
                }
                catch { }
                return null;
            }

            // A value equal to the current one or not contained in Projects is ignored; an
            // accepted value is pushed into _f1a93_ and, when present, _f1a94_ before views are
            // rearranged.
            set
            {
                try
                {
                    if (_cur_prj != value)
                        if (Projects.Contains(value))
                        {
                            if (_cur_prj == value)
                                return;
                            _cur_prj = value;
                            _f1a93_._f244d_ = _cur_prj;
                            if (_f1a94_ != null)
                                _f1a94_._f244d_ = _cur_prj;
                            try
                            {
                                // When the active view _f1aca_ is missing or its circuit does not
                                // belong to the new project, a view of that project is brought
                                // forward: its remembered last active window if still in
                                // DrawingViews, otherwise the first view whose circuit the project
                                // claims.
                                if (_cur_prj != null && _cur_prj.circuit_tree != null)
                                {
                                    if (_f1aca_ == null || !_cur_prj._f2e71_(_f1aca_._fdac_))
                                        if (last_active_project_window.ContainsKey(_cur_prj) && DrawingViews.Contains(last_active_project_window[_cur_prj]))
                                        {
                                            // A window with _fdb6_ set stays where it is;
                                            // otherwise it takes the maximized state of the
                                            // current view so switching projects does not
                                            // un-maximize the layout.
                                            if (!last_active_project_window[_cur_prj]._fdb6_)
                                            {
                                                if (_f1aca_ != null && _f1aca_.WindowState == FormWindowState.Maximized)
                                                    last_active_project_window[_cur_prj].WindowState = FormWindowState.Maximized;
                                                last_active_project_window[_cur_prj].BringToFront();
                                            }
                                        }
                                        else
                                        {
                                            // Fallback when no remembered window exists; the loop
                                            // stops at the first matching view even when that view
                                            // is skipped because of _fdb6_.
                                            foreach (DrawingView wnd in DrawingViews)
                                                if (_cur_prj._f2e71_(wnd._fdac_))
                                                {
                                                    if (wnd._fdb6_)
                                                        break;
                                                    if (_f1aca_ != null && _f1aca_.WindowState == FormWindowState.Maximized)
                                                        wnd.WindowState = FormWindowState.Maximized;
                                                    wnd.BringToFront();
                                                    break;
                                                }
                                        }
                                }
                            }
                            catch { }
                            // Project tabs and library tabs are refreshed only when the project
                            // actually changed.
                            UpdateProjectTabs();
                            UpdateNestedProjectDocuments();
                        }
                }
                catch { }
                // Runs after every assignment, including rejected values and swallowed failures.
                _f1aeb_();
            }
        }

        /// <summary>
        /// Closes all nested project documents that do not belong to the current active project
        /// and shows the objects to be placed of the current active project.
        /// </summary>
        public void UpdateNestedProjectDocuments()
        {
            try
            {
                // The selected library is captured before any tab is closed so the selection can
                // be restored at the end.
                FTProject active = libraryWindow.GetSelectedLibrary();
                FTProject[] arr = libraryWindow._f135f_();
                // show holds only when the current project has a circuit tree, its _f1ecc_ flag is
                // set, and the active view's circuit belongs to it.
                bool show = _cur_prj != null && _cur_prj.circuit_tree != null && _cur_prj._f1ecc_ && _f1aca_ != null && _cur_prj._f2e71_(_f1aca_._fdac_);
                // Each listed library whose tree root differs from the current project's is
                // closed; when show is false every listed library is closed.
                if (arr != null && arr.Length > 0)
                    foreach (FTProject p in arr)
                        if (!show || _cur_prj.circuit_tree.Root != p.circuit_tree.Root)
                            libraryWindow._f135b_(p);

                if (_cur_prj != null && show)
                {
                    // The node from _f436f_ becomes a tab only if its text equals the
                    // objects-to-be-placed constant and it is not already shown, so repeated calls
                    // add no duplicate tab.
                    FTTreeNode fn = _cur_prj.circuit_tree._f436f_();
                    if (fn != null && fn.text == FTConst._ObjectsToBePlaced)
                    {
                        if (!libraryWindow.ContainsLibraryNode(fn))
                            libraryWindow.AddLibraryTab(fn, _cur_prj.file_name, true, false);  // Always show current active project
                    }
                }
                if (active != null)
                    libraryWindow.SelectLibrary(active);
            }
            catch { }
        }

        /// <summary>
        /// Records wnd as its project's last active window, which the CurrentProject setter later
        /// uses to bring it forward; a null window or a circuit with no owning project skips this
        /// bookkeeping but still refreshes the library tabs and layers.
        /// </summary>
        public void SetActiveProjectWindow(DrawingView wnd)
        {
            try
            {
                FTProject proj = wnd != null ? _f1456_(wnd._fdac_) : null;
                if (proj != null)
                {
                    last_active_project_window[proj] = wnd;
                    _f1a93_._f244d_ = proj;
                    // Copies the project's StaticPosNo attribute name onto the view's circuit, or
                    // null when the project has none.
                    wnd._fdac_._f2ee8_ = (proj.StaticPosNo == null) ? null : proj.StaticPosNo.AttributeName;  
                }
                UpdateNestedProjectDocuments();
                UpdateLayerControl();
            }
            catch { }
        }

        /// <summary>
        /// Called from another thread, it re-invokes itself on the UI thread through Invoke, which
        /// blocks until the value has been set.
        /// </summary>
        private void SetProgress(int val)
        {
            if (_f1a74_.InvokeRequired)
            {
                SetProgressBarValueDelegate d = new SetProgressBarValueDelegate(SetProgress);
                this.Invoke(d, new object[] { val });
            }
            else
            {
                _f1a74_.SetValue(val);
            }
        }
		
        /// <summary>
        /// Does nothing when no ss_downloader exists; exceptions from the check are swallowed.
        /// </summary>
        public void StartSymbolDownloader(bool auto_download)
        {
            try
            {
                if (ss_downloader != null)
                    ss_downloader.StartCheck(auto_download);
            }
            catch { }
        }

        /// <summary>
        /// Runs the synchronous check on the worker thread and appends to the shared list in a
        /// fixed order: found at index 0, failed at 1 and updateFlag at 2, which CheckForUpdates
        /// reads back by position. If the argument is not a List&lt;bool&gt;, the exception is
        /// swallowed and nothing is added.
        /// </summary>
        void UpdateCheckWorker_DoWork(object s, DoWorkEventArgs e)
        {
            try
            {
                List<bool> lst = e.Argument as List<bool>;
                bool updateFlag, failed;
                bool found = CheckForUpdate(false, false, out updateFlag, out failed);
                lst.Add(found);
                lst.Add(failed);
                lst.Add(updateFlag);
            }
            catch { }
        }
		
        /// <summary>
        /// Closes the wait form shown by CheckForUpdates, which ends its ShowDialog; a Cancel
        /// result tells that caller to discard the results.
        /// </summary>
        void UpdateCheckWorker_RunWorkerCompleted(object s, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (_f1a87_ != null)
                {
                    if (e.Cancelled)
                        _f1a87_.DialogResult = DialogResult.Cancel;
                    else
                        _f1a87_.DialogResult = DialogResult.OK;
                    _f1a87_.Close();
                }
            }
            catch { }
        }

        /// <summary>
        /// Fills the %LANG% and %CT% placeholders of the URL template, creates the updater and
        /// wires its three events on first use, then either starts an asynchronous check and
        /// returns false at once, with results arriving in OnUpdateCheckCompleted, or returns the
        /// result of CheckInternetAccess. failed starts as true, so an exception before that call
        /// reports failure.
        /// </summary>
        bool CheckForUpdate(bool auto_download, bool runAsync, out bool updateFlag, out bool failed)
        {
            updateFlag = false;
            failed = true;
            try
            {
                string url = ASUpdateURLTemplate;
                url = url.Replace("%LANG%", _f1aa9_.language_program);
                url = url.Replace("%CT%", SharedResources._f338b_.ToString());
                if (_f1a73_ == null)
                {
                    _f1a73_ = new AlroVor(this, System.Windows.Forms.Application.ExecutablePath, SharedResources.GetCredentialsTranstations(), SharedResources._f3351_);
                    _f1a73_.AlroVoCheckUpdateCompleted += new EventHandler<RunWorkerCompletedEventArgs>(OnUpdateCheckCompleted);
                    _f1a73_.AlroVoDownloadCompleted += new EventHandler<AlroVor.UpdateDownloadCompletedEventArgs>(OnUpdateDownloadCompleted);
                    _f1a73_.AlroVoProgressChanged += new EventHandler<DownloadProgressChangedEventArgs>(OnUpdateProgressChanged);
                }
                else
                    AlroVor.ParentFormDate = SharedResources._f3351_;
                // Later calls do not create a new updater; they only refresh the static
                // ParentFormDate from SharedResources._f3351_, which the first call passes to the
                // constructor.
                if (runAsync)
                    _f1a73_.CheckUpdateAsync(url, ASUpdateReturnTemplate, auto_download);
                else
                    return _f1a73_.CheckInternetAccess(url, ASUpdateReturnTemplate, out updateFlag, out failed);
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Overload that discards updateFlag.
        /// </summary>
        public bool CheckForUpdates(bool auto_download, bool runAsync, out bool failed)
        {
            bool updateFlag;
            return CheckForUpdates(auto_download, runAsync, out updateFlag, out failed);
        }

        /// <summary>
        /// Runs the runtime check first, then starts an update check only when no updater exists or
        /// the existing one is neither busy nor checking; otherwise it returns false with failed
        /// false.
        /// </summary>
        public bool CheckForUpdates(bool auto_download, bool runAsync, out bool updateFlag, out bool failed)
        {
            // check codemeter runtime
            try
            {
                // The runtime wizard runs only when _f33ba_ is false and no rlaBuildInHandler is
                // set; its failures are swallowed and never block the update check.
                if ( !SharedResources._f33ba_ && rlaBuildInHandler == null)
                {
                    using (var dlg = new VellaZo.WizardFrame())
                    {
                        dlg.StartLang = SharedResources.language_program;
                        dlg.CheckCodemeterRuntimeVersion(this, AppName);
                    }
                }

            }
            catch { }

            updateFlag = false;
            if (_f1a73_ == null || (!_f1a73_.IsBusy && !_f1a73_.IsCheckRunning))
            {
                failed = false;

                try
                {
                    // The asynchronous path returns false immediately; the real answer comes later
                    // through OnUpdateCheckCompleted.
                    if (runAsync)
                        return CheckForUpdate(auto_download, runAsync, out updateFlag, out failed);
                    else
                    {
                        // The synchronous path hands results to _f1b34_ and blocks in a modal wait
                        // form until the worker's completion handler closes it; the positional
                        // reads below match the order in which UpdateCheckWorker_DoWork appends.
                        List<bool> results = new List<bool>();
                        _f1b34_.RunWorkerAsync(results);
                        _f1a87_ = new PleaseWaitForm(SharedResources.TransProg("~TitlePleaseWait"), false, null);
                        _f1a87_.ShowDialog(this);
                        // A cancelled dialog empties the list, so the count check fails and the
                        // method returns false.
                        if (_f1a87_.DialogResult == DialogResult.Cancel)
                            results.Clear();

                        _f1a87_ = null;
                        // At least two entries are needed to read failed; e.g. the list [true,
                        // false, true] returns true with failed false and updateFlag true.
                        if (results.Count > 1)
                        {
                            failed = results[1];
                            if (results.Count > 2)
                                updateFlag = results[2];
                            return results[0];
                        }
                    }

                }
                catch
                {
                    // Drops the wait form reference on failure; failed keeps the false set above.
                    _f1a87_ = null;
                }
            }
            else
                failed = false;
            return false;
        }

        /// <summary>
        /// Unless the XML text already contains the _f3fb8_ marker, inserts the marker followed by
        /// the archive's file name without extension. Each match of attribute, read as a regular
        /// expression, gets that text placed before it; with no match, the &lt;fluidtools&gt; root
        /// tag receives it instead. The text is written back and packed to a sibling file with
        /// extension ext. Returns false if packing fails or anything throws.
        /// </summary>
        static bool StampAndConvertUpdateFile(CUpdate update, string file, string attribute, string ext)
        {
            try
            {
                string s = File.ReadAllText(file);
                if (!s.Contains(FTConst._f3fb8_))
                    if (s.Contains(attribute))
                        s = Regex.Replace(s, attribute, FTConst._f3fb8_ + Path.GetFileNameWithoutExtension(update._f1a80_) + "\" " + attribute);
                    else
                        s = Regex.Replace(s, "<fluidtools>", "<fluidtools " + FTConst._f3fb8_ + Path.GetFileNameWithoutExtension(update._f1a80_) + "\">");
                File.WriteAllText(file, s);
                if (!XMLInOut.PackXmlFile(file, Path.ChangeExtension(file, ext)))
                    return false;
                return true;
            }
            catch { }
            return false;
        }
		
        /// <summary>
        /// Runs on a background thread. It clears a fixed temp folder and extracts the archive at
        /// update._f1a80_ into it. XML files are stamped, packed to .db and deleted; .lib files are
        /// unpacked, stamped and repacked. A file becomes a copy entry, mapping source to target,
        /// only when an installed counterpart exists and differs. The result array holds, in order,
        /// the copy map, symbol dir, archive path and update dir.
        /// </summary>
        public void SymbolUpdateWorker_DoWork(object s, DoWorkEventArgs e)
        {
            string updateDir = Path.Combine(Path.GetTempPath(), "$fd6_update");
            try
            {
                CUpdate update = (CUpdate)e.Argument;
                Dictionary<string, string> filesToCopy = new Dictionary<string, string>();
				
                XMLInOut xml_reader = new XMLInOut(null);
                // Any folder left over from an earlier run is removed first so extraction starts
                // empty.
                if (Directory.Exists(updateDir)) // found: delete potential Update Folder
                    Directory.Delete(updateDir, true);
                string symbol_dir = xml_reader.extractPartsFromFTXMLZipFile(update._f1a80_, updateDir); //file updates in psm data archives 
                // If extraction yields no directory, e.Result stays null and the completion
                // handler does nothing.
                if (symbol_dir != null && Directory.Exists(symbol_dir))
                {
                    foreach (String file in Directory.GetFiles(symbol_dir, "*.xml"))
                    {
                        // A stamping failure returns with no result, so nothing is offered for
                        // installation.
                        if (!StampAndConvertUpdateFile(update, file, "generated=", "db"))
                            return;
                        File.Delete(file);
                    }
                    foreach (String file in Directory.GetFiles(symbol_dir, "*.db"))
                    {
                        // .db files are compared with the files in db_path; a target that does not
                        // exist yet is not added.
                        string nn = Path.Combine(SharedResources.db_path, Path.GetFileName(file));
                        if (File.Exists(nn) && !FTCompare.FileArrayEqual(file, nn))
                            filesToCopy[file] = nn;
                    }
                    foreach (String file in Directory.GetFiles(symbol_dir, "*.lib"))
                    {
                        // The .lib file is unpacked onto its own path before stamping, because
                        // stamping reads it as text.
                        XMLInOut.UnpackDataFile(file, Path.ChangeExtension(file, ".lib"));
                        if (!StampAndConvertUpdateFile(update, file, "file-id=", "lib"))
                            return;
                        string nn = Path.Combine(SharedResources.sym_path , Path.GetFileName(file));
                        if (File.Exists(nn) && !FTCompare.FileArrayEqual(file, nn))
                            filesToCopy[file] = nn;
                    }
                    e.Result = new object[] { filesToCopy, symbol_dir, update._f1a80_, updateDir };
                }
            }
            catch
            {
                // On any failure the result is cleared and the temp folder is removed on a
                // best-effort basis.
                e.Result = null;
                try
                {
                    if (updateDir != null && Directory.Exists(updateDir))
                        Directory.Delete(updateDir, true);
                }
                catch { }
            }
        }

        /// <summary>
        /// Unpacks the worker's result by position; with an empty copy map nothing is asked and the
        /// temp folder is left as it is.
        /// </summary>
        public void SymbolUpdateWorker_RunWorkerCompleted(object s, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Result != null)
                {
                    object[] ar = e.Result as object[];
                    if (ar != null)
                    {
                        Dictionary<string, string> filesToCopy = (Dictionary<string, string>)ar[0];
                        string symbolDir = (string)ar[1];  // symbol data directory
                        string archivePath = (string)ar[2];  // archive file
                        string updateDir = (string)ar[3]; // update directory
                        if (filesToCopy != null && filesToCopy.Count > 0)     // if symbols available
                        {
                            try
                            {
                                // Only a Yes installs; the symbol set name in
                                // SharedResources._f3351_ is switched to the archive's file name
                                // before copying and restored only when elevation fails.
                                if (this._fd00_(SharedResources.TransProg("~MessageNewSymbolUpdateAvailable") + "\n" + SharedResources.TransProg("~QuestionInstallNewUpdateNow"), "FluidDraw Professional " + _f1a73_.GetCurrentVersionString(), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                                {
                                    var prevSymbolSet = SharedResources._f3351_;
                                    SharedResources._f3351_ = Path.GetFileNameWithoutExtension(archivePath);
                                    try
                                    {
                                        foreach (string src in filesToCopy.Keys)
                                            File.Copy(src, filesToCopy[src], true);
                                    }
                                    catch
                                    {
                                        // try as admin using shell
                                        string cmds = "";
                                        // Builds one copy /Y line per file; percent signs are
                                        // doubled because batch files treat % as a variable
                                        // marker.
                                        foreach (string src in filesToCopy.Keys)
                                            cmds += "copy \"" + src.Replace("%", "%%") + "\" \"" + filesToCopy[src].Replace("%", "%%") + "\" /Y\n";
                                        string batch = Path.Combine(symbolDir, "copy.bat");
                                        File.WriteAllText(batch, cmds);
                                        // Shell execute with the runas verb requests elevation for
                                        // cmd /C running the batch, with the extraction folder as
                                        // working directory.
                                        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                                        startInfo.UseShellExecute = true;
                                        startInfo.WorkingDirectory = symbolDir;
                                        startInfo.FileName = "cmd.exe";
                                        startInfo.Verb = "runas";
                                        startInfo.Arguments = "/C \"" + batch + "\"";
                                        try
                                        {
                                            // Waits for the elevated copy. A declined elevation
                                            // prompt throws; the previous symbol set is kept and
                                            // no success message is shown.
                                            Process.Start(startInfo).WaitForExit();
                                        }
                                        catch (Exception)
                                        {
                                            SharedResources._f3351_ = prevSymbolSet;
                                            return;
                                        }
                                    }
                                    // The success prompt follows both the direct and the elevated
                                    // copy; a Yes sets _f1aa7_ and closes the form.
                                    if (this._fd00_(SharedResources.TransProg("~MessageUpdateSuccessfullyInstalled") + "\n" + SharedResources.TransProg("~QuestionRestartProgramNow"), AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                                    {
                                        _f1aa7_ = true;
                                        Close();
                                    }
                                }
                            }
                            catch { }
                            finally
                            {
                                // The extraction folder is removed whatever the answer, including
                                // after the early return on declined elevation, because finally
                                // still runs.
                                if (updateDir != null && Directory.Exists(updateDir))
                                    Directory.Delete(updateDir, true);
                            }
                        }
                    }
                }
            }
            catch { }
        }
		
        /// <summary>
        /// Acts under the updater's lock, and only when the result is a CUpdate without an error.
        /// With no URL but a non-empty local file at _f1a80_, the file goes to the symbol worker as
        /// a symbol archive. Other results are ignored.
        /// </summary>
        public void OnUpdateCheckCompleted(object s, RunWorkerCompletedEventArgs e)
        {
            if (_f1a73_ != null && e.Result is CUpdate)
                lock (_f1a73_.UpdaterLock)
                {
                    try
                    {
                        CUpdate update = (CUpdate)e.Result;
                        if (update.Error == null)
                        {
                            // A non-empty URL marks a program update. When _f4b53_ is unset, a
                            // download is offered only while the updater is idle and
                            // _f1aa9_._f2328_ is below 2.
                            if (!string.IsNullOrEmpty(update.URL))
                            {
                                if (update._f4b53_) // no in-app update possible, MSI installer only
                                {
                                    // On Yes the form closes with _f1aa6_ set, but only when the
                                    // file at _f4b4b_ exists; a No clears _f1aa6_.
                                    if (ShowUpdateMessageBox(SharedResources.TransProg("~MessageNewUpdateAvailable"), SharedResources.TransProg("~ButtonInstallNewUpdateNow"), "FluidDraw Professional " + System.Windows.Forms.Application.ProductVersion, MessageBoxButtons.YesNo, false) == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        if (File.Exists(update._f4b4b_))
                                        {
                                            _f1aa6_ = true;
                                            Close();
                                            return;
                                        }
                                    }
                                    else
                                        _f1aa6_ = false;
                                }
                                else if (!_f1a73_.IsBusy && _f1aa9_._f2328_ < 2)
                                {
                                    // download ?
                                    if (ShowUpdateMessageBox(SharedResources.TransProg("~MessageNewUpdateAvailable"), SharedResources.TransProg("~ButtonDownloadNewUpdateNow"), "FluidDraw Professional " + System.Windows.Forms.Application.ProductVersion, MessageBoxButtons.YesNo, false) == System.Windows.Forms.DialogResult.Yes)
                                        _f1a73_.DownloadUpdate();
                                }
                            }
                            else if (!string.IsNullOrEmpty(update._f1a80_) && File.Exists(update._f1a80_) && new FileInfo(update._f1a80_).Length > 0)
                            {
                                // The symbol worker is created and wired once and then reused;
                                // RunWorkerAsync throws if it is still busy, and the surrounding
                                // catch absorbs that.
                                if (_f1a7b_ == null)
                                {
                                    _f1a7b_ = new BackgroundWorker();
                                    _f1a7b_.DoWork += new DoWorkEventHandler(SymbolUpdateWorker_DoWork);
                                    _f1a7b_.RunWorkerCompleted += new RunWorkerCompletedEventHandler(SymbolUpdateWorker_RunWorkerCompleted);
                                }
                                _f1a7b_.RunWorkerAsync(update);
                            }
                        }
                        return;
                    }
                    catch { }
                    return;
                }
        }
		
        /// <summary>
        /// Hides the status bar progress and disposes the floating progress window first, so they
        /// disappear even on cancel or error. A cancelled download ends silently, an error shows a
        /// failure message, and otherwise the user is asked to install.
        /// </summary>
        void OnUpdateDownloadCompleted(object s, AlroVor.UpdateDownloadCompletedEventArgs e)
        {
            try
            {
                toolStripProgressBarUpdate.Visible = toolStripStatusLabelUpdate.Visible = false;
                if (_f1a8b_ != null)
                {
                    _f1a8b_.Close();
                    _f1a8b_.Dispose();
                    _f1a8b_ = null;
                }
                if (_f1a73_ != null)
                {
                    if (e.IsCanceled)
                        return;
                    if (e.Error)
                    {
                        this._fd00_(SharedResources.TransProg("~DownloadFailed"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    lock (e.Updater.UpdaterLock)
                    {
                        try
                        {
                            DialogResult result = System.Windows.Forms.DialogResult.Cancel;
                            // With AutomaticUpdates other than 2 a standard message box asks; with
                            // 2 ShowUpdateMessageBox is used. Either way a Yes closes the form
                            // with _f1aa6_ set, but only when the file at _f4b4b_ exists.
                            if (GalriVia.Options.FTOptions.AutomaticUpdates.Value != 2)
                                result = this._fd00_(SharedResources.TransProg("~MessageNewUpdateAvailable") + "\n" + SharedResources.TransProg("~QuestionInstallNewUpdateNow"), "FluidDraw Professional " + _f1a73_.GetCurrentVersionString(), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                            else
                                result = ShowUpdateMessageBox(SharedResources.TransProg("~MessageNewUpdateAvailable"), SharedResources.TransProg("~ButtonInstallNewUpdateNow"), "FluidDraw Professional " + System.Windows.Forms.Application.ProductVersion, MessageBoxButtons.YesNo, false);
                            if (result == System.Windows.Forms.DialogResult.Yes)
                            {
                                if (File.Exists(e.Updater.Update._f4b4b_))
                                {
                                    _f1aa6_ = true;
                                    Close();
                                    return;
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }
		
        /// <summary>
        /// Reports of 0% are ignored. Later reports update the status strip when it is visible and
        /// a floating tool window that is created on the first such report. The window's cancel
        /// flag is polled on each report, so a cancel takes effect at the next progress event.
        /// </summary>
        void OnUpdateProgressChanged(object s, DownloadProgressChangedEventArgs e)
        {
            if (_f1a73_ != null)
            {
                try
                {
                    string infotext = _f1a73_.Update._f4b4c_ + " (" + e.ProgressPercentage + "%)";
                    if (e.ProgressPercentage > 0)
                    {
                        if (statusStrip1.Visible)
                        {
                            toolStripStatusLabelUpdate.Text = SharedResources.TransProg("~MessageDownloadingUpdate") + ": " + infotext;
                            if (!toolStripProgressBarUpdate.Visible)
                                toolStripProgressBarUpdate.Visible = toolStripStatusLabelUpdate.Visible = true;
                            toolStripProgressBarUpdate.Value = e.ProgressPercentage;
                        }
                        if (_f1a8b_ == null)
                        {
                            _f1a8b_ = new UpdateProgressToolWnd(SharedResources.TransProg("~MessageDownloadingUpdate"));
                            // Aligns the window's right edge with the client area's right edge at
                            // its top, converted to screen coordinates.
                            _f1a8b_.Location = PointToScreen(new Point(ClientRectangle.Right - _f1a8b_.Width, ClientRectangle.Top));
                            _f1a8b_.Show(this);
                            //focus back to main frame
                            this.Focus();
                        }
                        _f1a8b_.progressBar.Value = e.ProgressPercentage;
                        _f1a8b_.label1.Text = infotext;
                        if (_f1a8b_.cancel)
                            _f1a73_.CancelDownload(true);
                    }
                }
                catch { 
                }
            }
        }

        /// <summary>
        /// Collects the expanded entries of every tab whose file name matches, exactly or ignoring
        /// case, so all matching tabs contribute; e.g. C:\A.lib matches a stored c:\a.lib, and a
        /// null name matches tabs whose name is null. Returns an empty list when nothing matches
        /// and null only on an exception.
        /// </summary>
        public List<string> GetStoredEntries(string file_name)
        {
            try
            {
                List<string> lst = new List<string>();
                foreach (TabSettings.TabFolderSettings s in _f1aae_.tabs)
                {
                    if (file_name == s.file_name)
                        lst.AddRange(s.expanded);
                    else if (file_name != null && s.file_name != null && file_name.ToUpperInvariant() == s.file_name.ToUpperInvariant())
                        lst.AddRange(s.expanded);
                }
                return lst;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Uses the same matching as GetStoredEntries but gathers the hidden entries.
        /// </summary>
        public List<string> GetStoredAltEntries(string file_name)
        {
            try
            {
                List<string> lst = new List<string>();
                foreach (TabSettings.TabFolderSettings s in _f1aae_.tabs)
                {
                    if (file_name == s.file_name)
                        lst.AddRange(s.hidden);
                    else if (file_name != null && s.file_name != null && file_name.ToUpperInvariant() == s.file_name.ToUpperInvariant())
                        lst.AddRange(s.hidden);
                }
                return lst;
            }
            catch { }
            return null;
        }

        bool GlobalFlagPrimary
        {
            get
            {
                return _f1aa9_._f2320_;
            }
        }
        bool GlobalFlagSecondary
        {
            get
            {
                return _f1aa9_._f2321_;
            }
        }

        /// <summary>
        /// For a circuit whose project has a circuit tree, returns the tree-wide _f2db_(true)
        /// result rather than only this circuit's; otherwise the circuit answers itself. Returns
        /// null on an exception.
        /// </summary>
        public FTComponent[] GetComponents(FTCircuit circ)
        {
            try
            {
                FTProject proj = _f1456_(circ);
                if (proj != null && proj.circuit_tree != null)
                    return proj.circuit_tree._f2db_(true);
                return circ._f2db_();
            }
            catch { }
            return null;
        }

        public void FocusComponent(FTComponent comp)
        {
            try
            {
                // Shorthand with no target circuit and no insert component.
                FocusComponent(comp, null, null);
            }
            catch { }
        }

        public void FocusConnector(FTConnector con)
        {
            try
            {
                // The component is focused first because FocusComponent calls _f3532_ on every
                // graphic in the circuit it opens; the connector and component highlights are set
                // afterwards so that pass does not affect them.
                FocusComponent(con.component);
                con.GraphProps._f352f_(FTConnector.ConnectorGraphics.SpecialState.AnimatedHighlighted);
                con.component.GraphProps._f3530_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
            }
            catch { }
        }

        public void FocusLine(FTLine line)
        {
            try
            {
                // Lines without a connector are ignored.
                if (line.connector != null)
                {
                    FocusComponent(line.connector.component);
                    line.GraphProps._f352f_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted);
                    line.connector.component.GraphProps._f3530_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                }
            }
            catch { }
        }

        /// <summary>
        /// Searches every project's circuits for the one holding comp. Terminal strips, and
        /// circuits with _f2db1_ set, open the properties dialog instead. Otherwise the document is
        /// opened and shown, text links are updated if it was not already open, every component,
        /// connector and line graphic passes through _f3532_, and comp is highlighted again. If no
        /// project holds comp, the active view's circuit is tried, and there the view is only
        /// fitted to the window.
        /// </summary>
        public void FocusComponent(FTComponent comp, FTCircuit target_circuit, FTComponent insert_comp)
        {
            try
            {
                // Highlighted up front as well, so a component found in no project still gets its
                // highlight.
                if (comp != null && comp.GraphProps.visible)
                    comp.GraphProps._f352f_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                bool found = false;
                foreach (FTProject p in Projects)
                {
                    if (p != null && p.circuit_tree != null)
                        foreach (FTCircuit fc in p.circuit_tree)
                        {
                            if (fc.Components.Contains(comp))
                            {
                                if (fc._f2db1_ || comp.ClassType == FTObject.ObjectType.TerminalStrip)
                                {
                                    OpenCompPropsDlg(fc, comp, ObjectPropertiesDialog.DialogTab._e5b_, target_circuit, insert_comp);
                                    return;
                                }
                                bool wasOpen;
                                OpenDocument(fc.file_name, out wasOpen, true, false, p);
                                ShowCircuit(fc);
                                if (!wasOpen)
                                    FTCircuit.UpdateTextLinks(fc, p, _f132f_);
                                // Locks the circuit while its graphics are reset, then marks it
                                // changed.
                                lock (fc)
                                {
                                    try
                                    {
                                        if (fc.Components != null)
                                            foreach (FTComponent c in fc.Components)
                                            {
                                                c.GraphProps._f3532_();
                                                foreach (FTConnector con in c.GetAllConnectors())
                                                {
                                                    con.GraphProps._f3532_();
                                                    if (con.line != null)
                                                        con.line.GraphProps._f3532_();
                                                }
                                            }
                                    }
                                    catch { }
                                    fc.SetChangedFlag();
                                }
                                if (comp.GraphProps.visible)
                                    comp.GraphProps._f352f_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                                found = true;
                                break;
                            }
                        }
                    // Leaves the outer loop after the first hit, so a component held by several
                    // circuits is focused only in the first one found.
                    if (found)
                        break;
                }
                if (!found && _f1aca_ != null && _f1aca_._fdac_ != null && _f1aca_._fdac_.Components.Contains(comp))
                {
                    if (comp.ClassType == FTObject.ObjectType.TerminalStrip)
                    {
                        OpenCompPropsDlg(_f1aca_._fdac_, comp, ObjectPropertiesDialog.DialogTab._e5b_, target_circuit, insert_comp);
                        return;
                    }
                    _f1aca_.FitToWindow();
                }
            }
            catch { }
        }

        /// <summary>
        /// One message with fixed parameters only sets _f1a91_ and still reaches the base handler.
        /// When _f1a3c_ is nonzero, messages above 1024 go to Handle3DEvent, which fills nine
        /// values. Handled 3D messages are not passed to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                bool bhandled = false;
                if (m.Msg == 6 && m.WParam == (IntPtr)11067 && m.LParam == (IntPtr)2265)
                    _f1a91_ = true;
                else if (_f1a3c_ != 0 && m.Msg > 1024)
                {
                    // 3D mouse input
                    try
                    {
                        int[] dat = new int[9];
                        // The message, wParam and lParam are masked to their low 24 bits before
                        // the call; a nonzero return counts as handled only when an active view
                        // exists.
                        if (Handle3DEvent(m.Msg & 0xffffff, (int)(m.WParam.ToInt64() & 0xffffff), (int)(m.LParam.ToInt64() & 0xffffff), dat) != 0 && _f1aca_ != null)
                        {
                            // Type 1 is motion with a dead zone of 20. A dat[2] beyond it zooms by
                            // 1 + dat[2]/10000, e.g. 500 gives a factor of 1.05, around a point
                            // from dat[0] and dat[1] when they also pass the dead zone. Otherwise
                            // dat[0] and dat[1] pan the view. Both are scaled by MaxLRUItems, with
                            // opposite signs for the zoom point and the pan offset.
                            if (dat[8] == 1)
                            {
                                if (Math.Abs(dat[2]) > 20)
                                {
                                    if (Math.Abs(dat[0]) > 20 || Math.Abs(dat[1]) > 20)
                                    {
                                        _f1aca_.Zoom(_f1aca_._fdb4_() * (1 + dat[2] / 10000.0), false, new PointD(dat[0] / MaxLRUItems, -dat[1] / MaxLRUItems));
                                    }
                                    else 
                                        _f1aca_.Zoom(_f1aca_._fdb4_() * (1 + dat[2] / 10000.0),false);
                                }
                                else if (Math.Abs(dat[0]) > 20 || Math.Abs(dat[1]) > 20)
                                    _f1aca_._fe7c_(new SizeD(-dat[0] / MaxLRUItems, dat[1] / MaxLRUItems));
                            }

                            // Type 3 is a button in dat[7]: 1 calls the overview window menu
                            // handler, 2 resets the zoom to 1 at the origin, and 31 fits the view;
                            // other values change nothing but still count as handled.
                            if (dat[8] == 3)
                            {
                                if (dat[7] == 1)
                                    MenuItemOverviewWindow_Click(null, new EventArgs());
                                else if (dat[7] == 2)
                                    _f1aca_.SetZoomAndOffset(1.0, new PointD(0.0, 0.0), true);
                                else if (dat[7] == 31)
                                    _f1aca_.FitToWindow(1.0);
                            }

                            // The view is repainted after every handled 3D message, even one that
                            // changed nothing.
                            _f1aca_.Update();

                            bhandled = true;
                        }
                    }
                    catch {}
                }
					
                if (!bhandled)
                    base.WndProc(ref m);
            }
            catch { }
        }
        /// <summary>
        /// Updater created lazily by CheckForUpdate; its events go to the handlers here, and its
        /// busy and checking flags gate new checks.
        /// </summary>
        public AlroVor _f1a73_;
        /// <summary>
        /// Symbol update worker, created and wired once in OnUpdateCheckCompleted.
        /// </summary>
        private BackgroundWorker _f1a7b_;
        /// <summary>
        /// Wait form of a synchronous check; it is non-null only while that dialog is up, so the
        /// worker completion handler knows whether to close it.
        /// </summary>
        private PleaseWaitForm _f1a87_;
        /// <summary>
        /// Floating download progress window, created on the first progress report above 0% and
        /// disposed when the download completes.
        /// </summary>
        private UpdateProgressToolWnd _f1a8b_;
        /// <summary>
        /// Set by WndProc when the specific message with fixed parameters arrives.
        /// </summary>
        private bool _f1a91_;
        /// <summary>
        /// Set just before closing when the user agrees to restart after a symbol install.
        /// </summary>
        public bool _f1aa7_;
    }
}
