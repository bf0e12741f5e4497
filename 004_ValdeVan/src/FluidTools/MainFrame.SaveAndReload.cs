namespace FluidTools {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using VeldeVio;
    using GalriVia;
    using Microsoft.Win32;

    public partial class MainFrame : Form {

        #region circuit and project handling

        private void _f1d40_(FTCircuit circ, FTProject prj) {
            try {
                if (circ == null && prj == null) {
                    return;
                }
                // An empty version string gives nothing to compare, so the file is left as it was
                // loaded.
                if (circ != null && string.IsNullOrEmpty(circ.creator_version)) {
                    return;
                }

                if (prj != null && string.IsNullOrEmpty(prj.creator_version)) {
                    return;
                }

                // save version for newly opened circuits
                string loaded_version = circ != null ? circ.creator_version : prj.creator_version;
                // The ternary picks the circuit's flag when a circuit is present. A project's flag
                // is used only for a project-only call.
                if ((circ != null ? circ._f2f28_ : prj._f2f28_) && FTCompare.CompareVersionString(loaded_version, "5.3.0.0") < 0) {
                    if (circ != null) {
                        circ.creator_version = this._f1a2e_;
                    }
                    if (prj != null) {
                        prj.creator_version = this._f1a2e_;
                    }
                    string msg = SharedResources.TransProg("~MessageWarningUseCurrentFluidDrawVersion"); // might have line foramatting for another file version might be used
                    msg = msg.Replace(". ", ".\n"); // here we override formatting issue
                    try {
                        // Both placeholders get the same fixed "5.3" text, not the _f1a2e_ value
                        // written above. A failed Replace leaves the message as translated.
                        msg = msg.Replace("#CurrentFluidDrawVersion#", "5.3");
                        msg = msg.Replace("#CurrentFluidSIMVersion#", "5.3");
                    } catch {
                    }
                    // The file name opens the message so the user can tell which of several loaded
                    // files was stamped.
                    this._fd00_((circ != null ? circ.file_name : prj.file_name) + "\n" + msg, MainFrame.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            } catch {
            }
        }

        /// <summary>
        /// Runs two independent exports, TIFF and then PDF, each enabled only by the presence of
        /// its own registry subkey under RegKeyCustomOptions. Each export reads its resolution and
        /// SaveProject options. It writes a file next to the circuit or project with the extension
        /// changed. A failure in the TIFF block is caught locally, so the PDF block still runs.
        /// </summary>
        private void AutoSaveTiff(FTCircuit circ, FTProject prj) {
            // With only a project given, the loop breaks after its first iteration, so the tree's
            // first circuit becomes the source of the extent and export settings.
            if (circ == null && prj != null && prj.circuit_tree != null) {
                foreach (FTCircuit circT in prj.circuit_tree) {
                    circ = circT;
                    break;
                }
            }
            FTProject project = prj;
            // A null key means the option was never configured, and the TIFF export is skipped
            // entirely.
            RegistryKey key = RegistryHelper.OpenSubKey(Path.Combine(MainFrame.RegKeyCustomOptions, "AutoSaveTiff"));
            if (key != null) {
                try {
                    int res = _f1b53_;
                    // The cast requires a DWORD registry value. A string or other type throws, and
                    // the catch skips this whole export. _f1b53_ is the default when the value is
                    // absent.
                    res = (int)key.GetValue("Resolution", (object)res);
                    // Clamps to 50..600. For example, 1200 becomes 600 and 30 becomes 50.
                    if (res < 50) {
                        res = 50;
                    }
                    if (res > 600) {
                        res = 600;
                    }

                    bool monochrome = false;
                    // The flag is stored as text. The default is false.ToString(), "False". Text
                    // that bool.Parse cannot read throws and skips the export.
                    monochrome = bool.Parse((string)key.GetValue("Monochrome", (object)monochrome.ToString()));

                    bool save_project = false;
                    save_project = bool.Parse((string)key.GetValue("SaveProject", (object)save_project.ToString()));
                    if (!save_project) {
                        // Setting prj to null here holds for the TIFF export only; the PDF block
                        // below starts again from the project passed in.
                        prj = null;
                    }

                    if (circ != null || prj != null) {
                        // The project's file name wins when the project is kept. For example, with
                        // SaveProject false, "x.ct" becomes "x.tif" from the circuit's file name.
                        string file_name = Path.ChangeExtension(prj != null ? prj.file_name : circ.file_name, ".tif");
                        FTComponent.ComponentGraphics.LayerInfo.ExtentOptions pars = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
                        pars._f37d4_ = true;
                        pars._f37c9_ = true;
                        pars._f37d8_ = circ._f2db5_; // override noncompatible settings to make symbols display OK
                        // The extent always comes from the single circuit chosen above, even when
                        // the whole project is exported.
                        RectangleD extent = circ.GetRealExtent(pars);
                        extent.Inflate(4d, 4d);
                        // The inflated extent's width and height, truncated to int, give the base
                        // pixel size that RecalculateSizes then scales with res.
                        VeldeVio.GraphicsExporter.ExportParams ce = new VeldeVio.GraphicsExporter.ExportParams((int)extent.Width, (int)extent.Height);
                        ce.res = res;
                        // Monochrome selects 1-bit output. Otherwise 24-bit colour is used.
                        ce.colorDepth = monochrome ? 1 : 24;
                        ce.format = "TIF";
                        ce.setScalePercent = true;
                        ce.RecalculateSizes(); // circuit array must not have pages filtered out, normal circuits put into project list
                        // The print_collection is rebuilt with one item per circuit in tree order,
                        // each with a null component. Its capacity is taken from
                        // AllCircuits.Count.
                        if (save_project && prj != null) {
                            ce.useProjectTree = true;
                            prj.print_collection = new List<FTCircuit.CircuitModuleItem>(prj.circuit_tree.AllCircuits.Count);
                            foreach (FTCircuit circT in prj.circuit_tree) {
                                FTComponent comp = null;
                                prj.print_collection.Add(new FTCircuit.CircuitModuleItem(circT, comp));
                            }
                        }
                        this.ExportCircuits(false, circ, pars, extent, prj, ce, file_name);
                    }
                } catch {
                }
            }
            // The PDF block repeats the TIFF setup without the monochrome option. It reads its own
            // SaveProject value.
            key = RegistryHelper.OpenSubKey(Path.Combine(MainFrame.RegKeyCustomOptions, "AutoSavePdf"));
            if (key != null) {
                try {
                    int res = _f1b53_;
                    res = (int)key.GetValue("Resolution", (object)res);
                    if (res < 50) {
                        res = 50;
                    }
                    if (res > 600) {
                        res = 600;
                    }

                    bool save_project = false;
                    save_project = bool.Parse((string)key.GetValue("SaveProject", (object)save_project.ToString()));
                    // prj is restored from the saved copy, so the TIFF block's SaveProject choice
                    // does not carry over.
                    prj = project;
                    if (!save_project) {
                        prj = null;
                    }

                    if (circ != null || prj != null) {
                        string file_name = Path.ChangeExtension(prj != null ? prj.file_name : circ.file_name, ".pdf");
                        FTComponent.ComponentGraphics.LayerInfo.ExtentOptions pars = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
                        pars._f37d4_ = true;
                        pars._f37c9_ = true;
                        pars._f37d8_ = circ._f2db5_; // override noncompatible settings to make symbols display OK
                        RectangleD extent = circ.GetRealExtent(pars);
                        extent.Inflate(4d, 4d);
                        VeldeVio.GraphicsExporter.ExportParams ce = new VeldeVio.GraphicsExporter.ExportParams((int)extent.Width, (int)extent.Height);
                        ce.res = res;
                        ce.format = "PDF";
                        ce.setScalePercent = true;
                        ce.RecalculateSizes(); // circuit array must not have pages filtered out, normal circuits put into project list
                        if (save_project && prj != null) {
                            ce.useProjectTree = true;
                            prj.print_collection = new List<FTCircuit.CircuitModuleItem>(prj.circuit_tree.AllCircuits.Count);
                            foreach (FTCircuit circT in prj.circuit_tree) {
                                FTComponent comp = null;
                                prj.print_collection.Add(new FTCircuit.CircuitModuleItem(circT, comp));
                            }
                        }
                        this.ExportCircuits(false, circ, pars, extent, prj, ce, file_name);
                        // The three static PDF fields in SharedResources are reset after each
                        // export, so nothing from this document stays in them.
                        SharedResources.pdf_doc = null;
                        SharedResources.PDFObjectRefPages = null;
                        SharedResources._f337e_ = false;
                    }
                } catch {
                }
            }
        }

        #endregion

        #region circuit drawing frame reset handling

        /// <summary>
        /// Returns each circuit once. Circuits open in views come first, then tree circuits from
        /// every project that are not already listed. Tree circuits with _f2daf_ set are left out,
        /// but a view of such a circuit still includes it. An exception stops collection and
        /// returns what was gathered so far.
        /// </summary>
        public List<FTCircuit> CollectAllCircuits() {
            List<FTCircuit> circs = new List<FTCircuit>();
            try {
                foreach (DrawingView win in this.DrawingViews) {
                    if (win._fdac_ != null && !circs.Contains(win._fdac_)) {
                        circs.Add(win._fdac_);
                    }
                }
                foreach (FTProject prj in this.Projects) {
                    if (prj != null && prj.circuit_tree != null) {
                        foreach (FTCircuit circ in prj.circuit_tree) {
                            if (circ != null && !circ._f2daf_ && !circs.Contains(circ)) {
                                circs.Add(circ);
                            }
                        }
                    }
                }
            } catch {
            }
            return circs;
        }
        /// <summary>
        /// Copies Projects and then appends at most one synthetic FTProject on a fresh root node.
        /// That project holds every viewed circuit for which _f1456_ returns null. It is created
        /// only when at least one such circuit exists, and it is not added to Projects itself.
        /// </summary>
        public List<FTProject> GetAllProjects() {
            List<FTProject> prjs = new List<FTProject>();
            foreach (FTProject prj in this.Projects) {
                prjs.Add(prj);
            }
            try {
                FTProject prj_all = null;
                foreach (DrawingView win in this.DrawingViews) {
                    // The synthetic project is created lazily on the first circuit without a
                    // project. Later ones are added to the same tree.
                    if (win._fdac_ != null && this._f1456_(win._fdac_) == null) {
                        if (prj_all == null) {
                            prj_all = new FTProject(new FTTreeNode(null));
                            prjs.Add(prj_all);
                        }
                        prj_all.AddCircuitToTree(win._fdac_);
                    }
                }
            } catch {
            }
            return prjs;
        }
        /// <summary>
        /// Finds every circuit whose drawing frame file matches f_circ.file_name
        /// case-insensitively, except the one with ID skip_circ_id. It offers them in
        /// dlgSaveChanges and, on OK, copies f_circ's frame components and frame data into each
        /// circuit left in update_arr. Returns true when at least one circuit was updated. The
        /// ArrayList's Contains check keeps a circuit that is both viewed and in a tree from being
        /// handled twice.
        /// </summary>
        private bool _f1d4a_(FTCircuit f_circ, long skip_circ_id) {
            bool updated_any = false;
            try {
                ArrayList update_arr = new ArrayList(this.DrawingViews.Count);
                foreach (DrawingView win in this.DrawingViews) {
                    // View circuits are matched on their own frame file name only. The
                    // inherited-frame lookup below applies only to project tree circuits.
                    if (win._fdac_ != null && !update_arr.Contains(win._fdac_) && win._fdac_.drawing_frame != null && win._fdac_.drawing_frame.file_name != null && string.Compare(f_circ.file_name, win._fdac_.drawing_frame.file_name, true) == 0 && win._fdac_.ID != skip_circ_id) {
                        update_arr.Add(win._fdac_);
                    }
                }
                foreach (FTProject prj in this.Projects) {
                    if (prj != null && prj.circuit_tree != null) {
                        foreach (FTCircuit circ in prj.circuit_tree) {
                            if (circ != null && !update_arr.Contains(circ) && circ.drawing_frame != null) {
                                string f_name = circ.drawing_frame.file_name;
                                // With an inherited frame, the file name is taken from the frame
                                // of the node that FTTreeNode._f237f_ returns for the circuit's
                                // folder. If FindFolderAndIndex finds no folder, the circuit's own
                                // frame name is kept.
                                if (circ.drawing_frame.inherit) { // under project main circuit context
                                    FTTreeNode atn = prj.circuit_tree.FindFolderAndIndex(circ);
                                    if (atn != null) {
                                        atn = FTTreeNode._f237f_(atn);
                                        f_name = atn.drawing_frame.file_name;
                                    }
                                }
                                if (f_name != null && string.Compare(f_circ.file_name, f_name, true) == 0 && circ.ID != skip_circ_id) {
                                    update_arr.Add(circ);
                                }
                            }
                        }
                    }
                }

                if (update_arr.Count > 0) {
                    dlgSaveChanges frm = new dlgSaveChanges(_f1b7e_, update_arr, "~TitleUpdateDrawingFrame", "~MessageDrawingFrameAffectsCircuits", "~ButtonUpdateSelected", "~ButtonUpdateNone");
                    if (frm.ShowDialog((IWin32Window)this) == DialogResult.OK) {
                        foreach (FTCircuit circ in update_arr) {
                            // SetDrawingFrameComponents returns the old frame rectangle. Its
                            // negated Left and Top shift the page division below. For example, an
                            // old frame at (10, 20) gives offsets -10 and -20.
                            RectangleD rect_old = circ.SetDrawingFrameComponents(f_circ.Components, f_circ.drawing_frame.frame_data);
                            circ.AddMissingFrameAttributes(f_circ.Components);

                            // Page division is copied only when the source differs from a default
                            // PageDivisionData and the target's divisionMode is _ecf_. Other
                            // targets keep their own division.
                            if (f_circ._f2edb_ != null && !FTCompare.SymbolPageFramesEqual(f_circ._f2edb_, new PageDivisionData())) {
                                if (circ._f2edb_.divisionMode == PageDivisionData.DivisionMode._ecf_) {
                                    circ._f2f64_(f_circ._f2edb_, f_circ.drawing_frame, -rect_old.Left, -rect_old.Top);
                                }
                            }

                            // Each updated circuit is marked changed and gets _f2f49_ set, then
                            // all its views are repainted.
                            circ.SetChangedFlag();
                            circ._f2f49_ = true;
                            this.InvalidateAllViews(circ, false);
                            updated_any = true;
                        }
                    }
                }
            } catch {
            }
            return updated_any;
        }

        #endregion
        #region recently used updating

        /// <summary>handle update touch for the currently active circuit or project when requested</summary>
        private void _f1d4c_(object sender, EventArgs e) {
            try {
                if (this._f1aca_ != null && this._f1aca_._fdac_ != null) {
                    FTProject prj = this._f1456_(this._f1aca_._fdac_);
                    // A circuit in a project with _f1e63_ set is not saved on its own. Only its
                    // project is saved. A circuit without a project is saved through _f1d38_.
                    if (prj == null || !prj._f1e63_) {
                        this._f1d38_(this._f1aca_._fdac_, false);
                    }

                    // A circuit in a project without _f1e63_ is saved first, then its project is
                    // saved as well.
                    if (prj != null && prj.circuit_tree != null) {
                        this.SaveProject(prj, false);
                    }
                } else if (this._f1a5f_ != null && this._f1a5f_.circuit_tree != null) {
                    this.SaveProject(this._f1a5f_, false);
                }
            } catch {
            }
        }

        /// <summary>save the currently active circuit or project under a new name</summary>
        private void MenuItemSaveFileAs_Click(object sender, EventArgs e) {
            try {
                if (this._f1aca_ != null && this._f1aca_._fdac_ != null) {
                    FTProject prj = this._f1456_(this._f1aca_._fdac_);
                    // Save As goes per circuit through _f1d34_ unless the circuit's project has
                    // _f1e63_ set. In that case the whole project goes through _f1d84_.
                    if (prj == null || !prj._f1e63_) {
                        this._f1d34_(this._f1aca_._fdac_);
                    } else if (prj != null && prj.circuit_tree != null) {
                        this._f1d84_(prj, null, false, false);
                    }
                } else if (this._f1a5f_ != null && this._f1a5f_.circuit_tree != null) {
                    this._f1d84_(this._f1a5f_, null, false, false);
                }
            } catch {
            }
        }

        private void MenuItemSelectAll_Click(object sender, EventArgs e) {
            // A failing SelectAll is ignored. The repaint and _f1aeb_ still run, so the display
            // matches whatever selection state resulted.
            if (this._f1aca_ != null && this._f1aca_._fdac_ != null) {
                try {
                    this._f1aca_.SelectAll();
                } catch {
                }
                this._f1aca_.InvalidateAllViews(false);
                this._f1aeb_();
            }
        }

        /// <summary>handle update print preview for the currently active circuit when requested</summary>
        private void _f1d4e_(object sender, EventArgs e) {
            // Only refreshes through _f1aeb_, with no other state change.
            this._f1aeb_();
        }

        #endregion

        #region reload file


        /// <summary>
        /// Compares on-disk write times of open projects and circuits with the times recorded at
        /// load. It asks, or auto-accepts when _f1aa9_._f258c_ is set, and reloads changed files.
        /// With reload_all false, only the active view's circuit and its siblings in its view list
        /// are considered. Returns true only when at least one circuit was reloaded. Project
        /// reloads and additions to updated_projects do not change the result.
        /// </summary>
        private bool _f1d4f_(bool reload_all, List<FTProject> updated_projects) {
            bool updated_files = false;

            #region local delegate

            // FILETIME values count 100 ns ticks, so 150,000,000 ticks is 15 s. For example, times
            // 120,000,000 apart (12 s) count as the same, and 200,000,000 apart (20 s) do not.
            bool IsSameFileTime(long k, long be) {
                // we have to use a custom treshold because the same file may differ even in last write time when saved on a different computer
                // (it may be because of window local time / time shift differences or times servers update)
                return Math.Abs(k - be) < 150000000L; // i.e.: about 15 seconds
            }

            #endregion

            // _f240_ blocks re-entry. A nested call, for example from a dialog shown below,
            // returns false immediately. The flag is cleared at the end even after an exception.
            if (!this._f240_) {
                this._f240_ = true;
                try {
                    Dictionary<FTCircuit, List<DrawingView>> circ_array = new Dictionary<FTCircuit, List<DrawingView>>();
                    HashSet<FTProject> prj_array = new HashSet<FTProject>();

                    #region collecting circuits and projects array to reload

                    foreach (DrawingView view in this.DrawingViews) {
                        // Circuits are keyed by reference in the dictionary. Each further view of
                        // the same circuit is appended to its list, and all of those views are
                        // retargeted after a reload.
                        if (reload_all || (object)view._fdac_ == (object)this._f1aca_._fdac_) {
                            if (view._fe64_() && view._fdac_ != null) {
                                FTProject circ_prj = this._f1456_(view._fdac_);
                                // Circuits of projects with _f1e63_ set are left out here. Their
                                // whole project file is reloaded in the project pass instead.
                                if (circ_prj == null || !circ_prj._f1e63_) {
                                    if (circ_array.ContainsKey(view._fdac_)) {
                                        circ_array[view._fdac_].Add(view);
                                    } else {
                                        circ_array.Add(view._fdac_, new List<DrawingView>(new DrawingView[] { view }));
                                    }
                                }
                            }
                        }
                    }
                    // A project with _f1e63_ set is queued only for reload_all. Circuits of other
                    // projects with _f2dcc_ equal to _ec6_ are queued with a null entry in place
                    // of a view.
                    foreach (FTProject prj in this.Projects) {
                        if (prj != null && prj.circuit_tree != null) {
                            if (prj._f1e63_) {
                                if (reload_all) {
                                    prj_array.Add(prj);
                                }
                            } else {
                                foreach (FTCircuit circ in prj.circuit_tree) {
                                    if (reload_all || (object)circ == (object)this._f1aca_._fdac_) {
                                        if (circ._f2dcc_ == FTCircuit._f2dcb_._ec6_) {
                                            if (circ_array.ContainsKey(circ)) {
                                                circ_array[circ].Add(null);
                                            } else {
                                                circ_array.Add(circ, new List<DrawingView>(new DrawingView[] { null }));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    #endregion

                    #region going through projects

                    bool cancel_reload = false;
                    // The project pass runs first, so a Cancel chosen here also affects the
                    // circuit pass through cancel_reload.
                    foreach (FTProject prj in prj_array) {
                        try {
                            bool f_exists = false;
                            // Requires a recorded load time (_f1e62_ > 0), an existing file and a
                            // tree. The inner test only repeats this with an added non-empty name
                            // check.
                            if (prj._f1e62_ > 0 && File.Exists(prj.file_name) && prj.circuit_tree != null) {
                                if (!string.IsNullOrEmpty(prj.file_name) && prj._f1e62_ > 0 && File.Exists(prj.file_name)) {
                                    f_exists = true;
                                }
                                if (f_exists) {
                                    this._f2160_(prj.file_name, false);
                                    DateTime prj_write_time = File.GetLastWriteTimeUtc(prj.file_name);
                                    long prj_write_time_l = prj_write_time.ToFileTime();

                                    // this test corrects the unsigned long time compare error (it can be also the same saved file, but date changed on disk by backup, so more sofisticated check is also used)
                                    if ((!reload_all && prj._f2f49_) || (!IsSameFileTime(prj_write_time_l, prj._f1e62_) && !IsSameFileTime(prj_write_time_l, prj._f2ecb_))) {
                                        // but normally:
                                        // we want to open the file only when it is newer than when it was loaded (otherwise it would open when files are the same)

                                        DialogResult dr = DialogResult.No;
                                        // After Cancel, dr stays No for every later changed file.
                                        // Each such file is then handled as a No answer, which
                                        // records its current time and sets _f2f49_, without
                                        // another dialog.
                                        if (!cancel_reload) {
                                            // With _f1aa9_._f258c_ set, the reload goes ahead
                                            // without any dialog.
                                            if (this._f1aa9_._f258c_) {
                                                dr = DialogResult.Yes;
                                            } else {
                                                // Button3 (Cancel) is the default. The message shows
                                                // the disk time and the load time both as dates and
                                                // as raw FILETIME numbers.
                                                dr = this._fd00_(this, SharedResources.TransProg("~QuestionReloadChangedFile") + "\n" + DateTime.FromFileTime(prj_write_time_l).ToString() + " : " + prj_write_time_l.ToString() + "\n" + DateTime.FromFileTime(prj._f1e62_).ToString() + " : " + prj._f1e62_.ToString() + "\n" + prj.circuit_tree.text + " (" + prj.file_name + ")", MainFrame.AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3);
                                            }
                                        }
                                        if (dr == DialogResult.Yes) {
                                            // The active circuit's file name is remembered only
                                            // when prj contains that circuit, so the circuit can
                                            // be reopened in the reloaded project.
                                            string act_circ_file_name = null;
                                            if (this._f1aca_ != null && this._f1aca_._fdac_ != null) {
                                                if (prj._f2e71_(this._f1aca_._fdac_)) {
                                                    act_circ_file_name = this._f1aca_._fdac_.file_name;
                                                }
                                            }

                                            // Save changes to the same file (we don't want to lose the current changes from exit dialog)
                                            XMLInOut xmlInOut = new XMLInOut(_f132f_);
                                            xmlInOut.creator_app = MainFrame.AppName;
                                            xmlInOut.creator_version = _f1a2e_; // store actual converter version

                                            try {
                                                this.progressDialog = new ProgressForm(SharedResources.TransProg("~TitleWaitWhileSaving"), null);
                                                this.progressDialog.Show((IWin32Window)this);
                                                this.progressDialog.SetValue(0);
                                                // The in-memory project is first written beside the
                                                // original as a .tmp file. The temp file is deleted
                                                // only when _c237_.CreateBackup returns true for it.
                                                // _f2f49_ is cleared only when the write succeeds.
                                                string dest_file = Path.ChangeExtension(prj.file_name, ".tmp");
                                                if (xmlInOut.WriteProjectFile(dest_file, prj, this._f1abb_, new ProgressForm.SetProgressBarValueDelegate(this.progressDialog.SetValue))) {
                                                    if (_c237_.CreateBackup(dest_file)) {
                                                        File.Delete(dest_file);
                                                    }
                                                    prj._f2f49_ = false;
                                                }
                                                this.progressDialog.SetValue(100);
                                                this.progressDialog.Close();
                                            } catch {
                                            }

                                            // The project is reopened from disk only when _f1dc5_
                                            // returns true for it. Otherwise it stays as loaded.
                                            if (this._f1dc5_(prj, true)) {
                                                // The second argument is true only when no active
                                                // circuit of this project was remembered. Otherwise
                                                // that circuit is found by file name and shown with
                                                // _f1a93_._f2450_.
                                                FTProject prj_reloaded = this.OpenProjectFile(prj.file_name, act_circ_file_name == null, true);
                                                if (prj_reloaded != null && prj_reloaded.circuit_tree != null && act_circ_file_name != null) {
                                                    FTCircuit act_circ = prj_reloaded.FindCircuit(act_circ_file_name);
                                                    if (act_circ != null) { // reopen circ of main graphic file too if it was opened
                                                        this.ShowCircuitWindow(act_circ, this._f1a93_._f2450_, true);
                                                    }
                                                }
                                            }
                                        } else if (dr == DialogResult.No) {
                                            // The fresh disk time goes into _f2ecb_. Under
                                            // reload_all, IsSameFileTime then matches and the file
                                            // is not raised again until it changes on disk.
                                            // Without reload_all, the set _f2f49_ makes the active
                                            // file be raised again.
                                            prj_write_time_l = File.GetLastWriteTimeUtc(prj.file_name).ToFileTime();
                                            prj._f2ecb_ = prj_write_time_l; // indicate that we have already asked about it
                                            prj._f2f49_ = true;
                                        } else if (dr == DialogResult.Cancel) {
                                            // Cancel stops dialogs for the rest of this call only.
                                            // It is not stored anywhere.
                                            cancel_reload = true;
                                        }
                                    }
                                }
                            }
                        } catch {
                        }
                    }

                    #endregion

                    #region going through circuits

                    foreach (FTCircuit circ in circ_array.Keys) {
                        try {
                            bool f_exists = false;
                            // A circuit with no name, no recorded load time or no file on disk is
                            // skipped without a dialog.
                            if (circ.file_name != null && circ._f1e62_ > 0 && File.Exists(circ.file_name)) {
                                f_exists = true;
                            }
                            if (f_exists) {
                                this._f2160_(circ.file_name, false);
                                DateTime circ_write_time = File.GetLastWriteTimeUtc(circ.file_name);
                                long circ_write_time_l = circ_write_time.ToFileTime();

                                // this test corrects the unsigned long time compare error (it can be also the same saved file, but date changed on disk by backup, so more sofisticated check is also used)
                                if ((!reload_all && circ._f2f49_) || (!IsSameFileTime(circ_write_time_l, circ._f1e62_) && !IsSameFileTime(circ_write_time_l, circ._f2ecb_))) {
                                    // but normally:
                                    // we want to open the file only when it is newer than when it was loaded (otherwise it would open when files are the same)

                                    DialogResult dr = DialogResult.No;
                                    if (!cancel_reload) {
                                        if (this._f1aa9_._f258c_) {
                                            dr = DialogResult.Yes;
                                        } else {
                                            // reload_all selects the reload question. A
                                            // single-file check uses the recover-last-version
                                            // text.
                                            dr = this._fd00_(this, SharedResources.TransProg(reload_all ? "~QuestionReloadChangedFile" : "~QuestionRecoverLastFileVersion") + "\n\n" + circ.description + " (" + circ.file_name + ")", MainFrame.AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3);
                                        }
                                    }
                                    if (dr == DialogResult.Yes) {
                                        List<_sc_> last_pos;
                                        // The file is read into a new FTCircuit. The old circuit
                                        // object then goes through _f2fb2_ and _f3009_, and the
                                        // new one takes data from it through _f2f1e_.
                                        FTCircuit f_circ = this.LoadCircuitDocument(ref circ.file_name, out last_pos);
                                        if (f_circ != null) {
                                            circ._f2fb2_();
                                            circ._f3009_("~ActionReloadFile", false, false, -1L, false, false);
                                            f_circ._f2f1e_(circ);
                                            updated_files = true;
                                            f_circ._f2f49_ = false;


                                            // Null entries stand for project circuits without a
                                            // queued view and are skipped. Each real view now
                                            // shows the new circuit object.
                                            foreach (DrawingView win in circ_array[circ]) {
                                                if (win != null) {
                                                    win._fdac_ = f_circ;
                                                }
                                            }



                                            // The old circuit is still the key in circ_array and
                                            // the one the project holds, so it is looked up and
                                            // swapped in the project through ReloadCircuit. Each
                                            // project is added to updated_projects once.
                                            FTProject prj = this._f1456_(circ);
                                            if (prj != null) {
                                                prj.ReloadCircuit(circ, f_circ, this._f132f_);
                                                if (!updated_projects.Contains(prj)) {
                                                    updated_projects.Add(prj);
                                                }
                                            }




                                            // Positions from the load are applied through _f1f47_
                                            // only when the first list entry is a real view. A
                                            // project-only circuit has a null first entry, so its
                                            // positions are not applied.
                                            if (last_pos != null && last_pos.Count > 0 && circ_array[circ].Count > 0) {
                                                DrawingView first_view = circ_array[circ][0];
                                                if (first_view != null && this._f1f47_(last_pos, first_view, false, true, true)) {
                                                    this.UpdateAfterPartsInserted();
                                                }
                                            }

                                            this.InvalidateAllViews(f_circ, false);
                                        }
                                    } else if (dr == DialogResult.No) {
                                        // Same bookkeeping as the project No branch, using the
                                        // circuit's fields.
                                        circ_write_time_l = File.GetLastWriteTimeUtc(circ.file_name).ToFileTime();
                                        circ._f2ecb_ = circ_write_time_l; // indicate that we have already asked about it
                                        circ._f2f49_ = true;
                                    } else if (dr == DialogResult.Cancel) {
                                        cancel_reload = true;
                                    }
                                }
                            }
                        } catch {
                        }
                    }

                    #endregion

                } catch {
                }
                this._f240_ = false;
            }
            // Returns false when the re-entry guard blocked the call.
            return updated_files;
        }

        #endregion

        #region editor window handling

        /// <summary>close all editor windows on specific file name, returns true when all editor windows for given file name were successfully closed, returns true even when they are not open, returns false when any window remains open, you must remove file from \ref Projects array yourself</summary>
        public bool CloseEditorWindows(string file_name) {
            try {
                DrawingView[] fr = this.FindWindowsByFileName(file_name);
                if (fr != null && fr.Length > 0) {
                    foreach (DrawingView view in fr) {
                        // Each view returned by FindWindowsByFileName is checked again with an
                        // invariant upper-case comparison, so only exact case-insensitive name
                        // matches are closed.
                        if (view._fdac_.file_name.ToUpperInvariant() == file_name.ToUpperInvariant()) {
                            // Close is run on the view's own thread through Invoke when called
                            // from another thread. The call blocks until it returns.
                            if (view.InvokeRequired) {
                                view.Invoke(new Action(() => {
                                    view.Close();
                                }));
                            } else {
                                view.Close();
                            }
                        }
                    }
                }
            } catch {
            }
            // The file lock is released whether or not every view closed.
            this.ReleaseFileLock(file_name);
            // The result is true only when the lookup returns null after closing.
            return (this.FindWindowsByFileName(file_name) == null);
        }

        /// <summary>close all editor windows on specific file name, returns true when all editor windows for given file name were successfully closed, returns true even when they are not open, returns false when any window remains open, you must remove file from \ref Projects array yourself</summary>
        public bool CloseEditorWindows(FTCircuit circ) {
            try {
                DrawingView[] fr = this.FindWindowsByCircuit(circ);
                if (fr != null && fr.Length > 0) {
                    foreach (DrawingView view in fr) {
                        // Every view of this circuit object is closed, with no name filter and no
                        // Invoke marshalling.
                        view.Close();
                    }
                }
            } catch {
            }
            this.ReleaseFileLock(circ.file_name);
            // circ.file_name is read after closing, so circ must not be null.
            return (this.FindWindowsByCircuit(circ) == null);
        }

        /// <summary>close all editor windows on specific file name except given one, returns true when all editor windows for given file name were successfully closed, returns true even when they are not open, returns false when any window remains open, you must remove file from \ref Projects array yourself</summary>
        public bool CloseEditorWindows(string file_name, FTCircuit except) {
            try {
                DrawingView[] fr = this.FindWindowsByFileName(file_name);
                if (fr != null && fr.Length > 0) {
                    foreach (DrawingView view in fr) {
                        // The view of except is compared by reference and left open. All other
                        // views on the name are closed.
                        if ((object)view._fdac_ != (object)except && view._fdac_.file_name.ToUpperInvariant() == file_name.ToUpperInvariant()) {
                            view.Close();
                        }
                    }
                }
            } catch {
            }
            this.ReleaseFileLock(file_name);
            return (this.FindWindowsByFileName(file_name) == null);
        }

        /// <summary>
        /// For circuits with _f2ecf_ set, loads a fresh copy from o_circ.file_name and swaps it
        /// into the owning project through ReloadCircuit, then passes the project to
        /// _f1a93_._f1d74_. Returns null when the circuit has no project, the load fails or the
        /// swap returns false. Other circuits come back unchanged.
        /// </summary>
        private FTCircuit _f1d57_(FTCircuit o_circ) {
            if (o_circ._f2ecf_) {//remote
                FTProject prj = this._f1456_(o_circ);
                if (prj == null) {
                    return null;
                }

                List<_sc_> last_pos;
                // The load can rewrite o_circ.file_name because it is passed by ref. The last_pos
                // output is not used here.
                FTCircuit f_circ = this.LoadCircuitDocument(ref o_circ.file_name, out last_pos);
                if (f_circ == null || !prj.ReloadCircuit(o_circ, f_circ, this._f132f_)) {
                    return null;
                }

                o_circ = f_circ;
                this._f1a93_._f1d74_(prj);
                return o_circ;
            }

            return o_circ;
        }

        /// <summary>show new circuit editor window, for evaluation mode use provided last edited position as a base for adding position offset (pass 0 for use of the current setup only), returns created drawing frame reference for further use in clients code (usable for function _f1d84_())</summary>
        public DrawingView ShowCircuitWindow(FTCircuit o_circ, long last_edit_pos, bool show_messages) {
            // The name is captured before o_circ may be replaced, so the failure message shows the
            // requested file.
            try {
                string name = o_circ.file_name;
                if (o_circ._f2ecf_) {
                    // download from networked WIP
                    if ((o_circ = this._f1d57_(o_circ)) == null) {
                        if (show_messages) {
                            string info = SharedResources.TransProg("~MessageFileNotFound");
                            // The file-not-found text is replaced when the file's format version
                            // is above XMLInOut.max_file_version.
                            if (XMLInOut.ReadFormatVersion(name) > XMLInOut.max_file_version) {
                                info = SharedResources.TransProg("~MessageFileIsFromNewerVersion");
                            }
                            try {
                                int ind = 0;
                                // Finds the second ". " and breaks the line after it. For example,
                                // "Not found. Check path. Retry." gives indexes 9 and then 21,
                                // producing "Not found. Check path." and "Retry." on two lines.
                                // With fewer than two matches, ind is -1 and the text stays
                                // unchanged.
                                for (int i = 0; i < 2; i++) {
                                    ind = info.IndexOf(". ", ind + 1);
                                }
                                if (ind > 0) {
                                    info = info.Substring(0, ind + 1) + Environment.NewLine + info.Substring(ind + 2);
                                }
                            } catch {
                            }
                            this._fd00_(name + "\n" + info, AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        return null;
                    }
                }

                bool found = false;
                DrawingView found_view = null;
                try {
                    // first find already existing view and set correct lateral position
                    foreach (DrawingView view in this.DrawingViews) {
                        // A view is reused only when both its circuit reference and its _fdd4_
                        // equal last_edit_pos. Every match is brought to front, and the last match
                        // is returned.
                        if ((object)view._fdac_ == (object)o_circ && view._fdd4_ == last_edit_pos) {
                            found_view = view;
                            if (this._f1aca_ != null && this._f1aca_.WindowState == FormWindowState.Maximized) {
                                view.WindowState = FormWindowState.Maximized;
                            }
                            view.BringToFront();
                            found = true;
                        }
                    }
                    if (found) {
                        return found_view;
                    }

                    // circuit not found, try to find it in projects
                    foreach (FTProject prj in this.Projects) {
                        // New views are created only for circuits found in some project tree. A
                        // circuit in no project falls through and null is returned.
                        if (prj.circuit_tree != null) {
                            foreach (FTCircuit circ in prj.circuit_tree) {
                                if ((object)circ == (object)o_circ) {
                                    DrawingView view = new DrawingView(this, circ);
                                    if (view._fdac_ != null) {
                                        this.DrawingViews.Add(view);
                                        view.SetCaption();
                                        // The zoom before Show is chosen by _f1aa9_._f25a7_ and
                                        // _fdb9_. After Show it is set again from the active
                                        // view's window state.
                                        if (this._f1aa9_._f25a7_ && view._fdb9_) {
                                            view.FitToWindow(1d);
                                        } else {
                                            view.ZoomToActualSize(); // set lateral position only
                                        }

                                        // show window first to get chance to update the display
                                        FTCircuit.DefaultView default_view = view._fdac_._f2ed9_;
                                        // _fdd4_ is overwritten only for a positive last_edit_pos.
                                        // A 0 keeps the position that the DrawingView constructor
                                        // set up.
                                        if (last_edit_pos > 0) {
                                            view._fdd4_ = last_edit_pos;
                                        }
                                        try {
                                            // _fdcf_ is true only while Show runs. The finally
                                            // block resets it even when Show throws.
                                            view._fdcf_ = true;
                                            if (this._f1aca_ != null && this._f1aca_.WindowState == FormWindowState.Maximized) {
                                                view.Show();
                                                view.WindowState = FormWindowState.Maximized;
                                            } else {
                                                view.Show();
                                            }
                                        } finally {
                                            view._fdcf_ = false;
                                        }
                                        if (this._f1aca_.WindowState == FormWindowState.Maximized) {
                                            view.FitToWindow(1d);
                                        } else {
                                            view.ZoomToActualSize();
                                        }
                                        // The default view is read before Show, and the view is
                                        // switched to _e48_ after layout.
                                        if (default_view == FTCircuit.DefaultView._ec8_) {
                                            view.SwitchView(DrawingView.ViewKind._e48_, false);
                                        }
                                        this._f1aeb_();

                                        // The non-short-circuit & still yields false when
                                        // show_messages is false. At most one message appears, in
                                        // order: unsupported components, read-only, then _f2dc5_.
                                        // The _f2dc5_ flag is cleared only when its message is
                                        // actually shown.
                                        if (view._fdac_._f2dc6_ & show_messages) {
                                            this._fd00_(o_circ.file_name + "\n" + SharedResources.TransProg("~MessageFileContainsUnsupportedComponents"), MainFrame.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        } else if (view._fdac_._f14_ & show_messages) {
                                            this._fd00_(o_circ.file_name + "\n" + SharedResources.TransProg("~MessageFileIsReadOnly"), MainFrame.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        } else if (view._fdac_._f2dc5_ & show_messages) {
                                            view._fdac_._f2dc5_ = false;
                                            this._fd00_(name + "\n" + SharedResources.TransProg("~MessageFileIsFromProfessionalVersion"), MainFrame.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        return view;
                                    }
                                }
                            }
                        }
                    }
                } catch {
                }
            } catch {
            }
            return null;
        }

        #endregion

        #region private functions

        /// <summary>
        /// wait while searching for TELDEVEL license servers
        /// </summary>
        private string _f1d59_(int timeout_seconds) {
            // Runs _f1d5a_ through _f1b88_ with the timeout and _f1a67_ as the server. Any
            // exception returns FTConst.StateReady. A non-string result becomes null through the
            // as cast.
            try {
                object[] par = new object[] { new MainFrame.WaitForTeldevelDelegate(_f1d5a_), timeout_seconds, this._f1a67_ };
                return _f1b88_(par, true, true, "~TitleWaitWhileSearchingLicenseServers") as string;
            } catch {
            }
            return FTConst.StateReady;
        }
        /// <summary>
        /// wait while searching for TELDEVEL license servers
        /// </summary>
        private string _f1d5a_(int timeout_seconds, string server, System.ComponentModel.BackgroundWorker worker) {
            // Polls _c273_.GetTeldevelInfo every 100 ms while the answer equals FTConst._f4015_ or
            // starts with "-". It returns null when cancellation is requested. It returns the last
            // answer when either the count limit or the wall-clock limit is passed.
            int delay_ms = 100;
            int delay_count = 0;
            DateTime start_of_wait = DateTime.Now;

            string result = _c273_.GetTeldevelInfo(SharedResources.bin_path, server, 1);
            while (result == FTConst._f4015_ || result.StartsWith("-")) {
                if (worker.CancellationPending) {
                    return null;
                }
                // For example, timeout_seconds 5 gives a limit of 50. The post-increment lets at
                // most 51 sleeps happen before the break, but the elapsed-time check usually ends
                // the loop first because each call also takes time.
                if (delay_count++ > timeout_seconds * 1000 / delay_ms) {
                    break;
                }
                TimeSpan time_elapsed = DateTime.Now - start_of_wait;
                if (time_elapsed.TotalSeconds > timeout_seconds) {
                    break;
                }
                System.Threading.Thread.Sleep(delay_ms);
                result = _c273_.GetTeldevelInfo(SharedResources.bin_path, server, 1);
            }

            return result;
        }
        /// <summary>wait while searching for TELDEVEL license for given license ID</summary>
        private int _f1d5c_(_c273_._f45f9_ lic, ref bool failed) {
            // Runs _f1d5d_ through _f1b88_ and unwraps a one-element array. Any other result sets
            // failed and returns -1. An exception returns -1 with failed left as the caller set
            // it.
            try {
                object[] par = new object[] { new MainFrame.WaitForGetTeldevelInfoDelegate(_f1d5d_), lic };
                if (_f1b88_(par, true, true, "~TitleWaitWhileSearchingLicenseServers") is int[] ret && ret.Length == 1) {
                    return ret[0];
                }
                failed = true;
            } catch {
            }
            return -1;
        }
        /// <summary>wait while searching for TELDEVEL license for given license ID</summary>
        private int[] _f1d5d_(_c273_._f45f9_ lic, System.ComponentModel.BackgroundWorker worker) {
            try {
                string user_no = SharedResources.bin_path;
                // The query number is 999999 minus the enum value. For example, an enum value of
                // 12 gives "999987".
                int sn = 999999 - (int)lic;
                string res = _c273_.GetTeldevelInfo(user_no, sn.ToString(), -2);
                // "ready" gives -1, and so does any negative integer answer. Any other text gives
                // 1. Exceptions also give -1.
                if (res != "ready") {
                    if (int.TryParse(res, out int code) && code < 0) {
                        return new int[] { -1 };
                    }
                    return new int[] { 1 };
                }
                return new int[] { -1 };
            } catch {
            }
            return new int[] { -1 }; // error
        }
        /// <summary>wait while searching for TELDEVEL license on server</summary>
        private int _f1d5e_(_c273_._f45f8_ lic, _c273_._f45f9_ lic6, out int total, out int used, ref bool failed) {
            // The outputs are zeroed first so they hold 0 on every failure path.
            used = total = 0;
            try {
                object[] par = new object[] { new MainFrame.WaitForGetLicenseInfoDelegate(_f1d5f_), lic, lic6 };
                // A valid result has exactly three elements: result, total and used, in the order
                // that _f1d5f_ fills them.
                if (_f1b88_(par, true, true, "~TitleWaitWhileSearchingLicenseServers") is int[] sr && sr.Length == 3) {
                    total = sr[1];
                    used = sr[2];
                    return sr[0];
                }
                failed = true;
            } catch {
            }
            return -1;
        }

        /// <summary>wait while searching for TELDEVEL license on server</summary>
        private static int[] _f1d5f_(_c273_._f45f8_ lic, _c273_._f45f9_ lic6, System.ComponentModel.BackgroundWorker worker) {
            int n = 0, max = 0;
            uint nRet = 0, nLastRet = 0;
            // The enums are passed as plain ints. Only the return code and the n and max outputs
            // are passed back.
            int ret = _c273_._f3d01_((int)lic, (int)lic6, null, out n, out max, out nRet, out nLastRet);
            return new int[] { ret, n, max };
        }
        #endregion
        /// <summary>
        /// Set and shown in the reload path while a project is written to its temp file, then
        /// closed there.
        /// </summary>
        public ProgressForm progressDialog;
        /// <summary>
        /// Re-entry guard for the file reload check. It is true only while that check runs.
        /// </summary>
        public bool _f240_;
    }

}
