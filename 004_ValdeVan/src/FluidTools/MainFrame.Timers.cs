/*
 * Timer handlers and helpers of the main window that run periodic work on the UI thread.
 * StatusTimer_Tick reports missing symbols and connectors, re-enables a ribbon element once a day,
 * and flags circuits that belong to more than one project. BackgroundTimer_Tick hands redraw jobs
 * to two workers: _f21c2_ gets jobs for the view in _f1aca_ and _f21c1_ gets jobs for other views.
 * It also passes changed circuits that no view shows to a worker pool (free ones in _f1a26_,
 * running ones in _f1a27_), runs autosave and starts the per-key worker _f1b33_. The activity
 * stamp _f1cd3_, set by NotifyUserActivity, throttles this work: ticks within 100 ms of it are
 * skipped, and autosave and pool jobs wait 4 s after it.
 */
using GalriVia;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using RenlaRix;

namespace FluidTools
{
    public partial class MainFrame : Form
    {
        #region Common

        #region Methods

        /// <summary>
        /// Each step runs in a fixed order and several steps end the tick early. The missing-symbol
        /// report, the missing-connector report, _f1cb8_ and the _f1aca_ check can each return
        /// before the orphaned-dialog cleanup and the project checks run.
        /// </summary>
        public void StatusTimer_Tick(object state, EventArgs myEventArgs)
        {
            try
            {
                // While _f1aa4_ is true the whole tick does nothing, including the missing-symbol
                // and missing-connector reports.
                if (_f1aa4_)
                    return;

                if (_f1a54_ != null)
                {
                    // Once the current time passes _f1a55_, the element is enabled and the
                    // deadline moves forward by exactly one day. After a long idle time it catches
                    // up one day per tick. For example, with a deadline of Monday 9:00 and a
                    // current time of Wednesday 10:00, the first tick moves it to Tuesday 9:00,
                    // the second to Wednesday 9:00, and the third tick finds it in the future.
                    if (DateTime.Now > _f1a55_)
                    {
                        RibbonElement elem1 = _f1a54_.GetRibbonElement(barEditItemDrawingLayers);
                        if (elem1 != null)
                        {
                            elem1.Enabled = true;
                        }
                        _f1a55_ += new TimeSpan(1, 0, 0, 0);
                    }
                }
            }
            catch { }

            // _f1cb7_ is set before the warning is shown, so the check runs once per window, even
            // if another tick fires while a dialog from it is open.
            if (!_f1cb7_)
            {
                _f1cb7_ = true;

                // A true result opens the program options through _f1f0c_ on tab _e5a_, pointed at
                // the InsertLegacyValveTerminalSymbols option.
                if (ShowLegacyValveTerminalWarning())
                {
                    _f1f0c_(this, ProgramOptionsDialog.OptionsTab._e5a_,
                        GalriVia.Options.FTOptions.InsertLegacyValveTerminalSymbols);
                }
            }

            // Only one report is shown per tick. The connector report is an else branch, so it
            // waits until a tick finds no missing symbols. _f1b67_ is stopped while the modal
            // message box is open and started again afterwards.
            if (SharedResources.symbols_missing.Count > 0)
            {
                _f1b67_.Stop();

                // The keys are copied out before the dictionary is cleared, so the message lists
                // exactly this batch. Names added after Clear appear in a later tick's report.
                string[] keys = new string[SharedResources.symbols_missing.Count];
                SharedResources.symbols_missing.Keys.CopyTo(keys, 0);

                SharedResources.symbols_missing.Clear();

                this._fd00_(this, "Folgende Symbole sind nicht vorhanden:\n\n"
                        + string.Join("\n", keys)
                        + "\n\nBitte prüfen Sie die Konfiguration und binden Sie ggf. den passenden Symbolordner ein.",
                        AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                _f1b67_.Start();
                return;
            }
            else if (SharedResources.connectors_missing.Count > 0)
            {
                _f1b67_.Stop();

                string[] keys = new string[SharedResources.connectors_missing.Count];
                SharedResources.connectors_missing.Keys.CopyTo(keys, 0);

                SharedResources.connectors_missing.Clear();

                this._fd00_(this, "Folgende Anschlüsse sind nicht vorhanden:\n\n"
                        + string.Join("\n", keys)
                        + "\n\nBitte prüfen Sie die Konfiguration und die Symbole.",
                        AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                _f1b67_.Start();
                return;
            }

            // A true result from _f1cb8_ ends the tick.
            if (rlaBuildInHandler != null)
            {
                if (_f1cb8_(rlaBuildInHandler))
                    return;
            }

            // When _f1aca_ holds a circuit but _fe64_() returns false, the remaining steps are
            // skipped for this tick.
            if (_f1aca_ != null)
            {
                if (_f1aca_._fdac_ != null
                    && !_f1aca_._fe64_())
                {
                    return;
                }
            }

            try
            {
                // Failures here are ignored so the project checks below still run.
                CloseOrphanedPropertyDialogs();
            }
            catch { }

            // adjust component symbols

            try
            {
                // The project synchronisation and the shared-circuit check run only while both
                // view workers are idle.
                if (!_f21c2_.IsBusy && !_f21c1_.IsBusy)
                {
                    List<FTProject> prj_list = new List<FTProject>();

                    // _f1d4f_ fills prj_list. Each listed project goes through _f1a93_._f1d74_,
                    // and _f1aeb_ is called once afterwards, only if _f1d4f_ returned true.
                    if (_f1d4f_(true, prj_list))
                    {
                        foreach (FTProject x in prj_list)
                        {
                            _f1a93_._f1d74_(x);
                        }

                        _f1aeb_();
                    }

                    // Check if a circuit is part of multiple projects
                    try
                    {
                        bool _circuitChanged = false;
                        // Circuits are grouped by lower-cased file name, so "A.xml" and "a.XML"
                        // fall into the same group. Circuits of library projects (_f1e63_) are
                        // never grouped, and their _f2ed0_ flag is cleared.
                        Dictionary<string, List<FTCircuit>> _circuitListByFileName = new Dictionary<string, List<FTCircuit>>();
                        foreach (FTProject item in Projects)
                        {
                            if (item.circuit_tree != null)
                            {
                                foreach (FTCircuit circ in item.circuit_tree)
                                {
                                    if (item._f1e63_)
                                    {
                                        // Never show warning/error for library projects
                                        if (circ._f2ed0_) { circ._f2ed0_ = false; _circuitChanged = true; }
                                        continue;
                                    }

                                    string key = circ.file_name.ToLower();
                                    if (!_circuitListByFileName.ContainsKey(key))
                                    {
                                        _circuitListByFileName.Add(key, new List<FTCircuit>());
                                    }
                                    _circuitListByFileName[key].Add(circ);
                                }
                            }
                        }

                        bool _warningShown = false;
                        List<String> _filesShared = new List<string>();
                        foreach (var _circuitList in _circuitListByFileName.Values)
                        {
                            // A group with two or more circuits lists its first circuit's file
                            // name once and sets _f2ed0_ on every circuit in it. A single circuit
                            // that still carries the flag has it cleared. For example, one file
                            // used in projects A and B gives one list entry and two flagged
                            // circuits.
                            if (_circuitList.Count > 1)
                            {
                                // Circuit exits multiple times across multiple projects
                                _filesShared.Add(_circuitList[0].file_name);
                                foreach (var circ in _circuitList)
                                {
                                    if (!circ._f2ed0_)
                                    {
                                        circ._f2ed0_ = true;
                                        _circuitChanged = true;
                                    }
                                }
                                _warningShown = true;
                            }
                            else if (_circuitList.Count == 1 && _circuitList[0]._f2ed0_)
                            {
                                _circuitList[0]._f2ed0_ = false;
                                _circuitChanged = true;
                            }
                        }
                        // Projects are refreshed and the warning is shown only on ticks where some
                        // flag actually flipped. A stable shared state does not repeat the message
                        // on every tick. However, any flag change re-shows the full list of shared
                        // files.
                        if (_circuitChanged)
                        {
                            foreach (FTProject item in Projects)
                            {
                                _f1a93_._f1d74_(item);
                            }

                            if (_warningShown)
                            {
                                this._fd00_(SharedResources.TransProg("~MessageWarningCircuitPartOfDifferentProjects") + Environment.NewLine + string.Join(Environment.NewLine, _filesShared.ToArray()), AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }

        /// <summary>
        /// If the view that the _f21c1_ job was built from has changed since, the running job is
        /// cancelled. Then every view is refreshed, and views with an animated highlight have all
        /// views of their circuit invalidated.
        /// </summary>
        public void ViewRefreshTimer_Tick(object state, EventArgs myEventArgs)
        {
            if (_f1b51_.view != null)
            {
                if (_f1b51_.view.Changed)
                {
                    if (_f21c1_.IsBusy)
                    {
                        _f21c1_.CancelAsync();
                    }
                }
            }

            try
            {
                foreach (DrawingView ctrl in DrawingViews)
                {
                    // _febd_(true) is called on each view in turn. An exception in any view stops
                    // the loop for the remaining views, because the catch is outside it.
                    ctrl._febd_(true);

                    if (ctrl.HasAnimatedHighlight())
                        InvalidateAllViews(ctrl._fdac_, false);
                }
            }
            catch { }
        }

        /// <summary>
        /// Stamps _f1cd3_, which BackgroundTimer_Tick reads. A tick within 100 ms of this stamp is
        /// skipped completely, and autosave and background pool jobs wait until more than 4 s have
        /// passed since it.
        /// </summary>
        public void NotifyUserActivity()
        {
            _f1cd3_ = DateTime.Now;

            // Start again calculation of symbols and interruption of drawing threads

            SuspendBackgroundWorkers();
        }

        /// <summary>
        /// _f1cd4_ feeds the isBusy test in BackgroundTimer_Tick. For 8 s after this call, the pool
        /// starts at most one job per tick, and only when no pool job is running.
        /// </summary>
        public void NotifyMessageProcessing()
        {
            // To prevent that circuit display creation is started directly again which was interrupted
            // by calling NotifyUserActivity() within BackgroundTimer_Tick() because of special windows message processing

            _f1cd4_ = DateTime.Now;
        }

        /// <summary>
        /// The flag makes the next BackgroundTimer_Tick that gets past its early checks call
        /// _f1aeb_ and return without doing any other work.
        /// </summary>
        public void OnLayerEyeSelectionChanged(DrawingView control)
        {
            // Called by eyes selection within FTPatternTabControl

            try
            {
                _f1a41_ = true;

                if (control != null)
                {
                    control.InvalidateAllViews(false);
                }
            }
            catch { }
        }

        /// <summary>
        /// Many steps return early, so a tick may stop after any one of them. In order:
        /// symbol-folder export and quit, the _f1a41_ refresh, opening passed files, the _fdb8_
        /// suspend, autosave, then redraw and pool dispatch and the _f1b33_ step.
        /// </summary>
        public void BackgroundTimer_Tick(object state, EventArgs myEventArgs)
        {
            DateTime NOW = DateTime.Now;
            TimeSpan diff = NOW.Subtract(_f1cd3_);

            // Example: activity 60 ms ago skips this tick entirely. At 100 ms or more the tick
            // proceeds.
            if (diff.TotalMilliseconds < 100)
                return;

            try
            {
                // While _f1d9b_ is busy, the return inside the try skips all later steps of the
                // tick.
                if (_f1d9b_.IsBusy)
                    return;

                // _f1cda_ is set even when the file is absent, so the write is tried only once. If
                // WriteSymbolInfo throws, the flag stays false and a later tick tries again.
                if (_f1cda_ == false)
                {
                    string filename = Path.Combine(SharedResources.folder_circuits, "IMX\\symbol_info.xml");
                    if (File.Exists(filename))
                    {
                        libraryWindow.WriteSymbolInfo(filename);
                    }

                    _f1cda_ = true;
                }
            }
            catch { }

            // Check for availability af FluidDraw symbol folder

            if (SharedResources.create_symbol_folder_requested)
            {
                // The request flag is cleared before the modal message, so a tick that fires while
                // the box is open does not export the domain-kb.xml statements a second time.
                // _f8fc_ is stopped before the window closes.
                libraryWindow.ShowFilterRow(false);

                GalriVia.XMLInOut rndctl = new GalriVia.XMLInOut(_f132f_);

                rndctl.exportNonFTCatalogStatements(Path.Combine(
                    SharedResources.create_symbol_folder, "domain-kb.xml"));

                SharedResources.create_symbol_folder_requested = false;

                _f8fc_.Stop();

                this._fd00_(this, SharedResources.create_symbol_folder + Environment.NewLine
                        + "Symbol folder has successfully been created. FluidDraw will now quit.",
                        "FluidDraw", MessageBoxButtons.OK, MessageBoxIcon.Information);

                Close();
            }

            // Consumes the flag set by OnLayerEyeSelectionChanged: one _f1aeb_ call, and nothing
            // else happens in this tick.
            if (_f1a41_)
            {
                _f1a41_ = false;

                _f1aeb_();
                return;
            }

            // The empty lock only waits until any other holder of _f1d75_ releases it. Nothing is
            // done while it is held.
            lock (_f1d75_)
            {
            }

            // The flag is cleared before OpenPassedFiles, so a tick that fires while files are
            // opening does not open them again.
            if (_f1a91_)
            {
                _f1a91_ = false;

                OpenPassedFiles();

                Activate();
                return;
            }

            // While the circuit of _f1aca_ has _fdb8_ set, every tick suspends the background
            // workers and stops here. Autosave and all job dispatch stay paused until _fdb8_
            // clears.
            if (_f1aca_ != null)
            {
                if (_f1aca_._fdac_ != null)
                {
                    if (_f1aca_._fdb8_)
                    {
                        // Stop calculation of symbols and interruption of drawing threads
                        SuspendBackgroundWorkers();
                        return;
                    }
                }
            }

            // The cache is cleared on every tick that reaches here while both view workers are
            // idle and no pool job is running (_f1a27_ empty).
            if (!_f21c2_.IsBusy && !_f21c1_.IsBusy && _f1a27_.Count < 1)
            {
                ClearGlobalReferenceCache();
            }

            // If doing something in pfd window, don't start calculation of other circuit windows

            try
            {
                // Renewing _f1cd3_ acts like user activity. It postpones autosave and pool jobs by
                // 4 s, and skips the next tick if that tick comes within 100 ms. This also covers
                // _f1aca_._fdb8_ when _f1aca_ has no circuit, a case the return above does not
                // catch.
                if (_fdb7_ || (_f1aca_ != null && _f1aca_._fdb8_))
                {
                    _f1cd3_ = DateTime.Now;
                }
            }
            catch { }

            try
            {
                // If the view of a running job has changed since the job was built, the job gets
                // stopRequested = 1 and its worker is cancelled. The dispatch below can then start
                // a fresh job from current data once the worker is no longer busy.
                if (_f1b50_.view != null)
                {
                    // Redrawing of a non-focussed, i.e. inactive cw is to be done.

                    if (_f1b50_.view.Changed)
                    {
                        // Stop drawing of requested cw drawing if started

                        if (_f21c2_.IsBusy)
                        {
                            _f1b50_.stopRequested = 1;

                            _f21c2_.CancelAsync();
                        }
                    }
                }

                if (_f1b51_.view != null)
                {
                    // Redrawing of a non-focussed, i.e. inactive cw is to be done.

                    if (_f1b51_.view.Changed)
                    {
                        // Stop drawing of requested cw drawing if started

                        if (_f21c1_.IsBusy)
                        {
                            _f1b51_.stopRequested = 1;

                            _f21c1_.CancelAsync();
                        }
                    }
                }
            }
            catch { }

            // Check if circuit is go to be checked for new FTComponent links from projects

            try
            {
                // Every circuit of every project that has neither _f2daf_ nor _f2db1_ set is
                // checked. The circuits shown in views are then checked again, so a shown circuit
                // may be checked twice in one tick.
                if (Projects != null)
                {
                    // Upon creation of new FTComponent objects, references to FTProjecs are wrong (null).

                    // Check all circuits in projects (not only active)

                    foreach (FTProject prj in Projects)
                    {
                        if (prj.circuit_tree != null)
                        {
                            foreach (FTCircuit circ in prj.circuit_tree)
                            {
                                if (!circ._f2daf_ && !circ._f2db1_)
                                {
                                    UpdateGeneratedDrawingLayers(circ);
                                }
                            }
                        }
                    }
                }

                if (_f1aca_ != null)
                {
                    foreach (DrawingView view in DrawingViews)
                    {
                        UpdateGeneratedDrawingLayers(view._fdac_);
                    }
                }
            }
            catch { }

            // _f1b52_ counts ticks that get this far. Every job started later in the tick copies
            // it as its jobNumber, so jobs started in the same tick share one number.
            _f1b52_++;

            // Check if a project shall (can) be exported according to configuration
            // This shall be tried regulary, so do not run this before status check above

            if (!_f21c2_.IsBusy && !_f21c1_.IsBusy && !_f1b33_.IsBusy)
            {
                // Export clean-up runs only while all three workers (_f21c2_, _f21c1_, _f1b33_)
                // are idle. It covers only projects whose tree returns a node from _f436f_(), and
                // it never forces deletion (delete_all false).
                foreach (FTProject prj in Projects)
                {
                    if (prj.circuit_tree != null)
                    {
                        if (prj.circuit_tree._f436f_() != null)
                        {
                            RemoveExportedDeletedCircuits(prj, false, true);
                        }
                    }
                }
            }

            #region AutoSave

            // The interval is in minutes, so overdue = seconds since the last save (_f43a1_) −
            // interval × 60. With a 5‑minute interval and a save 320 s ago, overdue is 20. If
            // activity was 2 s ago, the save waits, because 2 ≤ 4 and 20 ≤ 30. It runs once
            // activity is more than 4 s old or once overdue passes 30 s.
            if (GalriVia.Options.FTOptions.OptionAutoSaveProject.Value
                && GalriVia.Options.FTOptions.AutoSaveInterval.Value > 0)
            {
                try
                {
                    // Autosave is considered only when there is no _f1aca_ or its _fe64_() returns
                    // true. The library is checked first, then a project circuit.
                    if (_f1aca_ == null || _f1aca_._fe64_())
                    {
                        GalriVia.FTProject prj = null;

                        // Check library windows (if opened)

                        if (libraryWindow != null)
                        {
                            prj = libraryWindow.FindLibraryToAutoSave();
                            if (prj != null)
                            {
                                NOW = DateTime.Now;
                                diff = NOW.Subtract(prj._f43a1_);
                                double overdue = diff.TotalSeconds - GalriVia.Options.FTOptions.AutoSaveInterval.Value * 60;

                                if (overdue > 0)
                                {
                                    NOW = DateTime.Now;
                                    diff = NOW.Subtract(_f1cd3_);

                                    if (diff.TotalSeconds > 4 || overdue > 30) // at least 4s since last drawn, wait at most 30s when drawing
                                    {
                                        try
                                        {
                                            _f1c9f_(GalriVia.SharedResources.TransProg("~TitleWaitWhileSaving"));
                                            _f1aeb_();

                                            // A successful library save ends the tick. A failed
                                            // one falls through to the circuit check in the same
                                            // tick. In both cases the finally block resets the
                                            // status text.
                                            if (libraryWindow.SaveLibrary(prj, true))
                                                return;
                                        }
                                        finally
                                        {
                                            _f1c9f_(GalriVia.SharedResources.TransProg(""));
                                        }
                                    }
                                }
                            }
                        }

                        FTProject circ_prj;
                        // Only circuits flagged _f2f49_ in projects whose upper-cased extension
                        // equals FileExtensionNames.DotFDPRJ are found, and the first match wins.
                        FTCircuit circ = FindAutoSavedCircuit(out circ_prj);

                        // Check if circuit (other than library) ist to be saved

                        if (circ != null && circ_prj != null)
                        {
                            NOW = DateTime.Now;
                            diff = NOW.Subtract(circ_prj._f43a1_);
                            double overdue = diff.TotalSeconds - GalriVia.Options.FTOptions.AutoSaveInterval.Value * 60;

                            // Check if automatic save is required

                            if (overdue > 0)
                            {
                                NOW = DateTime.Now;
                                diff = NOW.Subtract(_f1cd3_);

                                if (diff.TotalSeconds > 4 || overdue > 30) // at least 4s since last drawn, wait at most 30s when drawing
                                {
                                    try
                                    {
                                        _f1c9f_(GalriVia.SharedResources.TransProg("~TitleWaitWhileSaving"));
                                        _f1aeb_();
                                        // The project is saved, and for non-library projects
                                        // _f1d38_ also runs on the circuit. The return skips
                                        // redraw dispatch on a tick that saved, and the finally
                                        // block still resets the status text.
                                        SaveProject(circ_prj, true);
                                        if (!circ_prj._f1e63_) _f1d38_(circ, true);
                                        return;
                                    }
                                    finally
                                    {
                                        _f1c9f_(GalriVia.SharedResources.TransProg(""));
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
            }

            #endregion

            // Check if a circuit window is to be recalculated

            try
            {
                // activeHandled becomes true whenever _f21c2_ is idle and the view in _f1aca_
                // needs work, even if no job is started. That keeps the other-view loop and the
                // pool from starting in this tick.
                bool activeHandled = false;

                if (_f1aca_ != null)
                {
                    if (_f1aca_._fdac_ != null
                        && _f1aca_._fe64_())
                    {
                        // A job is needed when the view has changed, has _fe65_ set, or when
                        // _f1a90_ is on and _f2f21_ of the circuit description returns something.
                        if (_f1aca_.Changed
                            || _f1aca_._fe65_
                            || (_f1a90_ && _f1aca_._fdac_._f2f21_(_f1aca_._fdac_.description) != null)
                            )
                        {
                            if (!_f21c2_.IsBusy)
                            {
                                activeHandled = true;

                                // If _f21c1_ is already busy with this same circuit, no second job
                                // is started for it.
                                if (!_f21c1_.IsBusy || _f1aca_._fdac_ != _f1b51_.ref_circ)
                                {
                                    try
                                    {
                                        // The job slot is reset before it is refilled. _f1b31_
                                        // counts every job started, whether by a view worker or
                                        // the pool.
                                        _f1b50_.Clear();

                                        _f1b50_.jobNumber = _f1b52_;
                                        _f1b31_++;
                                        _f1b50_.view = _f1aca_;

                                        FTCircuit _circ1_ = _f1b50_.view._fdac_;

                                        // Components are chosen by case. On a change, the worker
                                        // gets a clone made with the circuit's _f1b3c_ value,
                                        // which is also copied. With only _fe65_, it gets a clone
                                        // with all flags false and _f1b47_ set. With neither,
                                        // components stays null. The layer array is copied with
                                        // Array.Clone, which is shallow: the array is new, but its
                                        // elements are shared.
                                        if (_f1aca_.Changed)
                                        {
                                            var clone = _circ1_.Clone(
                                                _circ1_._f1b3c_, false, false);
                                            _f1b50_.components = clone;
                                            _f1b50_.Layers = (FTCircuit.DrawingLayer[])_circ1_.DrawingLayers.Layers.Clone();
                                            _f1b50_._f1b44_ = _circ1_.DrawingLayers._f1b44_;
                                            _f1b50_._f1b3c_ = _circ1_._f1b3c_;
                                        }
                                        else if (_f1aca_._fe65_)
                                        {
                                            var clone = _circ1_.Clone(
                                                false, false, false);
                                            _f1b50_.components = clone;
                                            _f1b50_.Layers = (FTCircuit.DrawingLayer[])_circ1_.DrawingLayers.Layers.Clone();
                                            _f1b50_._f1b44_ = _circ1_.DrawingLayers._f1b44_;
                                            _f1b50_._f1b47_ = true;
                                        }
                                        else
                                        {
                                            _f1b50_.components = null;
                                        }

                                        _f1b50_.ref_circ = _circ1_;
                                        _f1b50_.project = FindProject(_circ1_);

                                        // The designation format is worked out for the project
                                        // found for this circuit, and four of its values are
                                        // copied into the job.
                                        DesignationFormat desig_fmt = _circ1_.GetDesignationFormat(_f1b50_.project);

                                        _f1b50_._f404_ = desig_fmt._f404_;
                                        _f1b50_._f405_ = desig_fmt._f405_;
                                        _f1b50_._f1b45_ = desig_fmt._f1b45_;
                                        _f1b50_._f1b46_ = desig_fmt._f1b46_;

                                        if (_f1a90_)
                                        {
                                            _f1b50_._f1b40_ = _circ1_._f2f21_(_circ1_.description);
                                        }

                                        // The circuit's changed flag is reset before the worker
                                        // starts, so any edit after the clone sets it again and
                                        // can be picked up on a later tick.
                                        _circ1_.ResetChangedFlag();

                                        this._f21c2_.RunWorkerAsync(_f1b50_);
                                    }
                                    catch { }
                                }
                            }
                        }
                    }
                }

                // Check if an unvisible circuit window is to be recalculated

                if (!activeHandled && !_f21c1_.IsBusy)
                {
                    // Only views that are not _f1aca_ and do not show the same circuit are
                    // considered. The first view that needs work gets the single _f21c1_ job, and
                    // the loop breaks even if starting that job threw.
                    foreach (DrawingView view in DrawingViews)
                    {
                        if (view != _f1aca_)
                        {
                            if (_f1aca_ == null || view._fdac_ != _f1aca_._fdac_)
                            {
                                if (view._fe64_())
                                {
                                    if (view.Changed
                                        || view._fe65_
                                        || (_f1a90_ && view._fdac_._f2f21_(view._fdac_.description) != null)
                                        )
                                    {
                                        // A job may start while _f21c2_ is busy, but only if
                                        // _f21c2_'s job is for a different circuit.
                                        if (!_f21c2_.IsBusy || (_f1b50_.view != null && _f1b50_.view._fdac_ != view._fdac_))
                                        {
                                            try
                                            {
                                                _f1b51_.Clear();

                                                _f1b51_.jobNumber = _f1b52_;
                                                _f1b31_++;
                                                _f1b51_.view = view;

                                                FTCircuit _circ1_ = _f1b51_.view._fdac_;

                                                if (view.Changed)
                                                {
                                                    var clone = _circ1_.Clone(
                                                        _circ1_._f1b3c_, false, false);
                                                    _f1b51_.components = clone;
                                                    _f1b51_.Layers = (FTCircuit.DrawingLayer[])_circ1_.DrawingLayers.Layers.Clone();
                                                    _f1b51_._f1b44_ = _circ1_.DrawingLayers._f1b44_;
                                                    _f1b51_._f1b3c_ = _circ1_._f1b3c_;
                                                }
                                                else if (view._fe65_)
                                                {
                                                    var clone = _circ1_.Clone(
                                                        false, false, false);
                                                    _f1b51_.components = clone;
                                                    _f1b51_.Layers = (FTCircuit.DrawingLayer[])_circ1_.DrawingLayers.Layers.Clone();
                                                    _f1b51_._f1b44_ = _circ1_.DrawingLayers._f1b44_;
                                                    _f1b51_._f1b47_ = true;
                                                }
                                                else
                                                {
                                                    _f1b51_.components = null;
                                                }

                                                _f1b51_.ref_circ = _circ1_;
                                                _f1b51_.project = FindProject(_circ1_);

                                                DesignationFormat desig_fmt = _circ1_.GetDesignationFormat(_f1b51_.project);

                                                _f1b51_._f404_ = desig_fmt._f404_;
                                                _f1b51_._f405_ = desig_fmt._f405_;
                                                _f1b51_._f1b45_ = desig_fmt._f1b45_;
                                                _f1b51_._f1b46_ = desig_fmt._f1b46_;

                                                if (_f1a90_)
                                                {
                                                    _f1b51_._f1b40_ = _circ1_._f2f21_(_circ1_.description);
                                                }

                                                _circ1_.ResetChangedFlag();

                                                this._f21c1_.RunWorkerAsync(_f1b51_);
                                            }
                                            catch { }

                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The pool is only reached when no job was dispatched for _f1aca_ and _f21c1_
                    // was idle at the start of this block. It also needs more than 4 s since the
                    // last activity stamp.
                    NOW = DateTime.Now;
                    diff = NOW.Subtract(_f1cd3_);

                    // Check if a BUT-IN finding background task is to be started

                    if (diff.TotalSeconds > 4)  // at least 4s since last drawn
                    {
                        bool isBusy = false;

                        NOW = DateTime.Now;
                        diff = NOW.Subtract(_f1cd4_);

                        // Example: a message-processing stamp 5 s ago makes isBusy true. With
                        // isBusy true, at most one job starts, and only when no pool job is
                        // running.
                        if (diff.TotalSeconds < 8)
                        {
                            isBusy = true;
                        }

                        if (_f1a26_.Count > 0)
                        {
                            // When isBusy is false, jobs start regardless of how many pool jobs
                            // are already running.
                            if (_f1a27_.Count == 0 || !isBusy)
                            // does not really check sequence, but count
                            // will prevent wild flicker of several components computation from starting and stopping at the same time

                            {
                                // Circuits shown in any view are collected by ID and skipped,
                                // since the view workers draw those.
                                HashSet<long> ActiveCircuitIds = new HashSet<long>();
                                foreach (DrawingView view in DrawingViews)
                                {
                                    if (view._fdac_ != null)
                                    {
                                        ActiveCircuitIds.Add(view._fdac_.ID);
                                    }
                                }

                                bool _found = false;

                                foreach (FTProject prj in Projects)
                                {
                                    if (prj.circuit_tree != null)
                                    {
                                        FTCircuit[] circlst = prj.GetAllCircuits();

                                        // Each project's circuits are sorted ascending by _f2ee4_,
                                        // so smaller values get pool workers first.
                                        Array.Sort(circlst, (x, y) => (int)(x._f2ee4_ - y._f2ee4_));

                                        foreach (FTCircuit circ1 in circlst)
                                        {
                                            if (circ1.Changed)
                                            {
                                                if (!circ1._f2f45_)
                                                {
                                                    // A non-null _f1cd9_ limits the scan to that one
                                                    // circuit until it is matched. It is set to null
                                                    // again after the loop in any case, so it affects
                                                    // one pass only.
                                                    if (_f1cd9_ == null || circ1 == _f1cd9_)
                                                    {
                                                        if (_f1cd9_ != null) _f1cd9_ = null;

                                                        // Check if the circuit is currently displayed (active)

                                                        if (!ActiveCircuitIds.Contains(circ1.ID))
                                                        {
                                                            try
                                                            {
                                                                // The first free worker moves from _f1a26_ to
                                                                // _f1a27_ before it starts. The job has no view, and
                                                                // it uses the project being scanned directly instead
                                                                // of FindProject.
                                                                CircuitWorkerJob request = new CircuitWorkerJob(_f1b52_);

                                                                request.worker = _f1a26_[0];

                                                                _f1a26_.Remove(request.worker);
                                                                _f1a27_.Add(request.worker);

                                                                _f1b31_++;

                                                                request.view = null;

                                                                FTCircuit _circ1_ = circ1;

                                                                var clone = _circ1_.Clone(
                                                                    false, false, false);

                                                                request.components = clone;
                                                                request.Layers = (FTCircuit.DrawingLayer[])_circ1_.DrawingLayers.Layers.Clone();
                                                                request._f1b44_ = _circ1_.DrawingLayers._f1b44_;

                                                                request.ref_circ = _circ1_;
                                                                request.project = prj;

                                                                DesignationFormat desig_fmt = _circ1_.GetDesignationFormat(prj);

                                                                request._f404_ = desig_fmt._f404_;
                                                                request._f405_ = desig_fmt._f405_;
                                                                request._f1b45_ = desig_fmt._f1b45_;
                                                                request._f1b46_ = desig_fmt._f1b46_;

                                                                circ1.ResetChangedFlag();

                                                                request.worker.RunWorkerAsync(request);

                                                                _found = true;

                                                                // If isBusy, the scan stops after one job. Otherwise
                                                                // it keeps going until no free worker is left.
                                                                if (isBusy)
                                                                {
                                                                    break;
                                                                }
                                                            }
                                                            catch { }

                                                            // This check runs even when starting the job threw,
                                                            // so an empty pool always stops the scan.
                                                            if (_f1a26_.Count < 1)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // The project loop stops after the first project that produced
                                    // any job. With 3 free workers, 2 eligible circuits in project
                                    // A and 1 in project B, A gets 2 jobs and B waits for a later
                                    // tick.
                                    if (_found) break;
                                }

                                // Finding BUT-IN's in background

                                _f1cd9_ = null;
                            }
                        }
                    }
                }

                // When all three workers are idle, only the first view with _fe64_() true is
                // handled. If its key from _f2efc_ is not yet in _f229d_, _f1b33_ starts for that
                // key. If the key is there, _fe71_ runs, and a true result stops the loop.
                if (!_f21c2_.IsBusy && !_f21c1_.IsBusy && !_f1b33_.IsBusy)
                {
                    // Go through the views and process symbols of the first one that requires it

                    foreach (DrawingView view in DrawingViews)
                    {
                        if (view._fe64_())
                        {
                            string key = view._fdac_._f2efc_(FindProject(view._fdac_));

                            if (!_f229d_.ContainsKey(key))
                            {
                                _f1b33_.RunWorkerAsync(key);

                                break;
                            }
                            else
                            {
                                if (_fe71_(view._fdac_, false))
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// circ_prj is assigned only right before the match is returned, so on no match or an
        /// exception both results are null.
        /// </summary>
        private FTCircuit FindAutoSavedCircuit( out FTProject circ_prj )
        {
            circ_prj = null;

            // Locate automatically saved circuit

            try
            {
                foreach (FTProject prj in Projects)
                {
                    if (Path.GetExtension(prj.file_name).ToUpperInvariant()
                        == FileExtensionNames.DotFDPRJ)
                    {
                        if (prj.circuit_tree != null)
                        {
                            foreach (FTCircuit cw in prj.circuit_tree)
                            {
                                if (cw._f2f49_)
                                {
                                    circ_prj = prj;
                                    return cw;
                                }
                            }
                        }
                    }
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// The comparison comes first, so a circuit whose layers already match is left untouched.
        /// Only a real difference replaces the layers, clears highlighting, runs _f2e58_, and sets
        /// the changed flag. That flag makes the circuit eligible for a redraw or pool job on a
        /// later tick.
        /// </summary>
        private void UpdateGeneratedDrawingLayers(FTCircuit circ)
        {
             // Check generated circuit data which will not be (auto) saved

            try
            {
                if (circ.DrawingLayers.useLayerColors)
                {
                    FTCircuit.DrawingLayerSet layers;

                    layers = circ.GetDrawingLayers(FindProject(circ));

                    if (!FTCompare.SymbolGraphPropsEqual(circ.DrawingLayers, layers, false, false))
                    {
                        // A clone is stored rather than the layer set returned by
                        // GetDrawingLayers. useLayerColors is set to true on it explicitly.
                        circ.DrawingLayers = layers.Clone();
                        circ.DrawingLayers.useLayerColors = true;

                        circ.ClearHighlighting();
                        circ._f2e58_();

                        circ.SetChangedFlag();
                        InvalidateAllViews(circ, false);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Circuits under the _f436f_() node qualify when object_ref_id is below 1 and
        /// object_ref_name or _f2dae_ is non-empty. delete_all first sets every id to 0, so every
        /// circuit with either name qualifies. Removal happens in a second loop, so the node is not
        /// changed while it is being enumerated.
        /// </summary>
        private void RemoveExportedDeletedCircuits(FTProject prj, bool delete_all, bool update_lib_wnd)
        {
            try
            {
                if (prj == null)
                {
                    return;
                }

                FTTreeNode deleted_node = prj.circuit_tree._f436f_();

                if (deleted_node != null)
                {
                    List<FTCircuit> temp_circs = new List<FTCircuit>();

                    foreach (FTCircuit circ in deleted_node)
                    {
                        if (delete_all)
                        {
                            circ.object_ref_id = 0;
                        }

                        if (circ.object_ref_id < 1)
                        {
                            if (!string.IsNullOrEmpty(circ.object_ref_name)
                                || !string.IsNullOrEmpty(circ._f2dae_))
                            {
                                temp_circs.Add(circ);
                            }
                        }
                    }

                    foreach (FTCircuit circ in temp_circs)
                    {
                        // Remove export deleted circuit from deleted_node

                        deleted_node.RemoveCircuitFromTree(circ);

                        try
                        {
                            // The file is deleted only for non-library projects, circuits with
                            // _f2daf_ set, and files that exist and pass _f2161_. A failed delete
                            // is ignored and the next circuit is still processed.
                            if (!prj._f1e63_
                                && circ._f2daf_
                                && File.Exists(circ.file_name)
                                && _f2161_(circ.file_name))
                            {
                                // Delete temporary export file

                                File.Delete(circ.file_name);
                            }
                        }
                        catch { }
                    }

                    // The project is marked changed, and the library window is laid out again,
                    // only when at least one circuit was removed.
                    if (temp_circs.Count > 0)
                    {
                        prj.SetChangedFlag(null);

                        if (update_lib_wnd)
                        {
                            libraryWindow.LayoutLibrary();
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// The project in _f1a5f_ is tried first, then every project in order, and the first
        /// project whose _f2e71_ accepts the circuit is returned. No match or any exception gives
        /// null.
        /// </summary>
        public FTProject FindProject(FTCircuit circ)
        {
            try
            {
                var activeProject = _f1a5f_;
                if (null != activeProject && null != activeProject.circuit_tree && activeProject._f2e71_(circ))
                {
                    return activeProject;
                }

                foreach (FTProject prj in Projects)
                {
                    if (null != prj.circuit_tree && prj._f2e71_(circ))
                    {
                        return prj;
                    }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Matches by node ID through each project's tree. The first project whose FindNode finds
        /// the ID wins, and any exception, such as a null node, gives null.
        /// </summary>
        public FTProject FindProject(FTTreeNode node)
        {
            try
            {
                foreach( FTProject prj in Projects )
                {
                    if( prj.circuit_tree != null && prj.circuit_tree.FindNode(node.ID) != null )
                    {
                        return prj;
                    }
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Holding the circuit's own lock makes other code that locks the same circuit object wait
        /// while Components is replaced. The DKI list comes from _f229d_, the same cache the
        /// _f1b33_ step fills. If the key is not cached yet, null is passed.
        /// </summary>
        public void RecalculateComponents(FTCircuit circ)
        {
            try
            {
                lock (circ)
                {
                    // Circuit data should be locked during this code part

                    List<GalriVia.XMLInOut.DkiDbStruct> dki_list = null;

                    GalriVia.SharedResources.LanguageTable cat_no_calc = null;

                    FTProject prj = FindProject(circ);
                    string key = circ._f2efc_(prj);

                    if (_f229d_.ContainsKey(key))
                    {
                        dki_list = _f229d_[key];
                    }

                    cat_no_calc = SharedResources.GetTranslationTable(circ, prj);

                    // Components is replaced with the result of UpdatePartsLists, and then the
                    // changed flag is set, which can make the circuit eligible for redraw on a
                    // later tick.
                    circ.Components = FTCircuit.UpdatePartsLists(circ.Components,
                        circ, prj, dki_list, cat_no_calc, key, null);

                    circ.SetChangedFlag();
                }
            }
            catch { }
        }

        /// <summary>
        /// BackgroundTimer_Tick calls this on every tick where both view workers are idle and no
        /// pool job runs.
        /// </summary>
        public void ClearGlobalReferenceCache()
        {
            GlobalReferenceCache.Clear();
        }

        #endregion
        /// <summary>
        /// Set by OnLayerEyeSelectionChanged and cleared by the next BackgroundTimer_Tick that gets
        /// past its early checks.
        /// </summary>
        private bool _f1a41_;
        /// <summary>
        /// Makes the legacy valve terminal check in StatusTimer_Tick run only once.
        /// </summary>
        private bool _f1cb7_;
        /// <summary>
        /// Set after the first symbol-info attempt in BackgroundTimer_Tick, whether or not the file
        /// existed.
        /// </summary>
        private bool _f1cda_;
    }
}
