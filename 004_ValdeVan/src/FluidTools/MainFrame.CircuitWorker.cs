/*
 * Runs the background processing of a circuit and applies its outcome once the worker finishes.
 * CircuitWorker_DoWork takes a CircuitWorkerJob and loads the catalog databases into shared caches
 * behind per-key locks. It then reuses or builds the project reference data in
 * GlobalReferenceCache and pushes the job's component list through a fixed chain of FTCircuit
 * passes; each pass returns the list for the next one and may raise flags on the job. Afterwards
 * it can write circuit and project snapshot files, and it hands the job back through e.Result.
 * CircuitWorker_RunWorkerCompleted returns the worker to the idle list and, unless the run was
 * cancelled or _f1aa4_ is set, checks under FTProject.syncRoot that the circuit still matches the
 * job before it swaps in the new list, installs the export table, registers the snapshot for
 * recovery and refreshes the views. The caches are shared between concurrently running workers,
 * which is why their creation is wrapped in locks.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using ValdeVan.FluidTools.FlexList.Adapter;
using GalriVia;
using FTDataBase;
using Microsoft.Win32;


namespace FluidTools
{
    public partial class MainFrame : Form
    {
        /// <summary>
        /// Background work: updates the components of a circuit (database data, cross references,
        /// signal rules, text links) and creates the recovery snapshot files when requested.
        /// </summary>
        private void CircuitWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The same worker object is handed into every pass so the passes can poll for
            // cancellation themselves, and this method checks its CancellationPending flag again
            // between the steps.
            BackgroundWorker worker = sender as BackgroundWorker;
            // The job carries the inputs and collects every output flag and list. The cast sits
            // outside the try, so a wrong argument type is not swallowed by the empty catch below
            // but reaches the completed handler as e.Error.
            CircuitWorkerJob fin = (CircuitWorkerJob)e.Argument;
            try
            {
                // With no component list the whole processing is skipped, and control falls
                // straight through to the snapshot block at the exit label.
                if (fin.components != null)
                {
                    // The count is taken before any pass changes the list. The completed handler
                    // compares it with the circuit's live count and drops the result when they
                    // differ; for example, a job started with 120 components is discarded if the
                    // editor now holds 121.
                    fin.componentCount = fin.components.Count;

                    List<XMLInOut.DkiDbStruct> db = null;
                    SharedResources.LanguageTable db_diag = null;
                    // This key, computed from the circuit and the project, names both the lock
                    // object in ReadDBLock and the cached database list in _f229d_, so every
                    // circuit with the same key shares one database read.
                    string db_circ_tile = fin.ref_circ._f2efc_(fin.project);
                    // The outer lock makes the check-and-add on ReadDBLock atomic between workers,
                    // and the nested lock on _f3401_ makes sure the accessory database is created
                    // only once.
                    lock (ReadDBLock)
                    {
                        if (!ReadDBLock.ContainsKey(db_circ_tile)) ReadDBLock.Add(db_circ_tile, new object());
                        lock (SharedResources._f3401_)
                        {
                            // The first worker to get here reads the accessory database for the
                            // whole process; every later worker finds it non-null and skips the
                            // read.
                            if (SharedResources.DKIAccessoryDB == null)
                            {
                                DataBaseReader dtb = new DataBaseReader(AppName, _f1a2e_, _f1b7b_, _f1aa9_._f22fe_);
                                SharedResources.DKIAccessoryDB = dtb.ReadDkiDb(null, null, false);
                            }
                        }
                    }
                    // A separate lock for each key means two jobs with the same key never read the
                    // same database twice at once, while jobs with different keys can read in
                    // parallel.
                    lock (ReadDBLock[db_circ_tile])
                    {
                        // If a previous read returned null, nothing was cached, so the next job
                        // with this key tries the read again.
                        if (!_f229d_.ContainsKey(db_circ_tile))
                        {
                            DataBaseReader dtb = new DataBaseReader(AppName, _f1a2e_, _f1b7b_, _f1aa9_._f22fe_);
                            List<XMLInOut.DkiDbStruct> tmp = dtb.ReadDkiDb(db_circ_tile);
                            if (tmp != null)
                            {
                                // The key is checked again under the dictionary's own lock,
                                // because another path may have added the same key between the
                                // first check and this point.
                                lock (_f229d_) { if (!_f229d_.ContainsKey(db_circ_tile)) _f229d_.Add(db_circ_tile, tmp); }
                            }
                        }
                    }
                    // db stays null when the read failed, and the passes below then receive null
                    // as their database.
                    if (_f229d_.ContainsKey(db_circ_tile)) db = _f229d_[db_circ_tile];
                    // The translation table is fetched on every run and is not cached by this
                    // method.
                    db_diag = SharedResources.GetTranslationTable(fin.ref_circ, fin.project);

                    FTProject.ReferenceTree ref_tree;
                    FTObject.ReferenceDictionary ref_comps;
                    Hashtable ref_cross;
                    Dictionary<long, FTCircuit> common_comp_circs;

                    // In this mode only the parts lists, the generation steps and _f3261_ run, and
                    // then control jumps to exit. The reference cache is not read or built, and
                    // the completed handler does not update the circuit's _f2ee4_ timestamp for
                    // such jobs.
                    if (fin._f1b47_)
                    {
                        fin.components = FTCircuit.UpdatePartsLists(fin.components, fin.ref_circ, fin.project, db, db_diag,
                        db_circ_tile, worker);
                        // Jumping to entry skips the snapshot block but still stores the job in
                        // e.Result; with e.Cancel set, the completed handler applies nothing.
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        // This path hands RunGenerationSteps a null cross-reference table, whereas
                        // the full chain below passes the ref_cross it has loaded.
                        Hashtable cross_ref_ptor_or_actr = null;
                        fin.components = FTCircuit.RunGenerationSteps(fin.components, fin.ref_circ, fin.project, null,
                        out bool cross_ref_table_updated, _f229d_, db_diag, cross_ref_ptor_or_actr, _f1aa9_._f2355_,
                        worker, new FlexListAdapterFactory());

                        // The out flag can only raise _f1b4b_ and never clears it, so a true value
                        // set earlier in the job is kept.
                        if (cross_ref_table_updated)
                            fin._f1b4b_ = true;
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        fin.components = FTCircuit._f3261_(fin.components, worker);
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        // Control skips the reference-data and full pass chain and goes straight
                        // to the snapshot block.
                        goto exit; // no other processing
                    }
                    if (worker.CancellationPending) { e.Cancel = true; goto entry; }
                    // One lock serializes every lookup and rebuild of GlobalReferenceCache, so two
                    // workers for the same project never build its reference data at the same
                    // time.
                    lock (global_ref_data_lock)
                    {
                        // A cached entry is reused when its job number is at least this job's
                        // number. For example, data built by job 7 serves jobs 5 and 7, while job
                        // 8 rebuilds the data and overwrites the entry. A null project never
                        // matches and always builds fresh data.
                        if (fin.project != null && GlobalReferenceCache.ContainsKey(fin.project) &&
                        GlobalReferenceCache[fin.project].jobNumber >= fin.jobNumber)
                        {
                            // The four reference structures are taken from the entry as they are
                            // and shared with every other job of the same project.
                            _cf3_ ref_data = GlobalReferenceCache[fin.project];
                            // ref_data has been initialized for the given fin.jobNumber
                            ref_tree = ref_data._f1ce7_;
                            ref_comps = ref_data._f1ce8_;
                            ref_cross = ref_data._f1ce9_;
                            common_comp_circs = ref_data.common_comp_circs;
                        }
                        else
                        {
                            // When the cache holds more entries than there are open projects,
                            // ClearGlobalReferenceCache is called before the new entry is added.
                            if (GlobalReferenceCache.Count > Projects.Count)
                                ClearGlobalReferenceCache();
                            // reference data has not been initialized for the given fin.jobNumber)
                            // so build up globally shared reference data now
                            FTCircuit._f3244_(fin.ref_circ, fin.project, out ref_tree, out ref_comps, out ref_cross, out common_comp_circs, false);
                            // Data built without a project is used for this run only and is not
                            // stored, because the cache is keyed by project.
                            if (fin.project != null)
                            {
                                // The job number goes into the new entry so that the comparison
                                // above can decide later whether it is recent enough.
                                _cf3_ store = new _cf3_(fin.jobNumber);
                                store._f1ce7_ = ref_tree;
                                store._f1ce8_ = ref_comps;
                                store._f1ce9_ = ref_cross;
                                store.common_comp_circs = common_comp_circs;
                                // Assigning through the indexer replaces any older entry for the
                                // same project instead of throwing on a duplicate key.
                                GlobalReferenceCache[fin.project] = store;
                            }
                        }
                    }

                    // This component array is computed once and then shared by _f3225_, both
                    // UpdateTextLinks calls and UpdateTerminalJumpers.
                    FTComponent[] this_fin_com_ptr = fin.ref_circ._f19c6_(FTObject.SymbolType.NA, false, -1, fin.project);

                    // The body runs exactly once, with while_num equal to 0; it provides a block
                    // and no repetition.
                    for (int while_num = 0; while_num < 1; while_num++)
                    {
                        // _f3031_ runs only in division mode _ed0_; in any other mode _f1b4d_
                        // keeps the value the job arrived with.
                        if (fin.ref_circ._f2edb_.divisionMode == PageDivisionData.DivisionMode._ed0_)
                        {
                            fin._f1b4d_ = FTCircuit._f3031_(fin.components, fin.ref_circ, worker);
                            if (worker.CancellationPending) { e.Cancel = true; goto entry; }
                        }
                        // Each pass takes the list returned by the previous one, so the order of
                        // these calls decides which changes later passes can see.
                        fin.components = FTCircuit._f302b_(fin.components, fin.ref_circ, _f132f_, worker);
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }
                        fin.components = FTCircuit._f32c3_(fin.components, worker);
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }
                        fin.components = FTCircuit._f32c2_(fin.components, _f132f_, worker);
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }
                        fin.components = FTCircuit._f32c1_(fin.components, worker);
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }
                        // The conflict flag is read from the job here and again before the text
                        // link pass, which takes it by ref and may change it.
                        bool net_name_conflict_pres = fin._f1b3c_;
                        bool net_name_conflict_chg = false;

                        // sr_updated is shared by the following passes, which set it through ref
                        // or out; after each pass, the flags on the job are raised from its value.
                        bool sr_updated = false;
                        // The out flag db_updated only raises _f1b4b_, which the completed handler
                        // uses to mark the circuit as changed.
                        fin.components = FTCircuit.ApplyCatalogDataAndTranslations(fin.components, fin.ref_circ, fin.project, db_circ_tile,
                        db, db_diag, out bool db_updated, worker);
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }
                        if (db_updated)
                            fin._f1b4b_ = true;
                        fin.components = FTCircuit._f30e4_(fin.components, fin.ref_circ,
                        fin._f405_, fin.project, ref_cross, ref sr_updated, db_diag, worker);
                        // changed_flag and _f1b4b_ are only ever set to true here, never cleared, so one
                        // step that changes something is enough to mark the whole run as changed.
                        if (sr_updated)
                            fin.changed_flag = true;
                        if (sr_updated)
                            fin._f1b4b_ = true;
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        // The flag is reset so that this pass reports only its own changes.
                        sr_updated = false;
                        fin.components = FTCircuit._f3206_(fin.components, fin.ref_circ, fin._f405_,
                        fin.project, ref_cross, ref sr_updated, db_diag, worker);
                        if (sr_updated)
                            fin.changed_flag = true;
                        if (sr_updated)
                            fin._f1b4b_ = true;
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        // The flags raised after this pass are the same two as after the signal
                        // passes above: changed_flag and _f1b4b_.
                        fin.components = FTCircuit.ResolveConnectionLineEnds(fin.components, fin.ref_circ, fin.project, ref sr_updated, worker);
                        if (sr_updated)
                            fin.changed_flag = true;
                        if (sr_updated)
                            fin._f1b4b_ = true;
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        // A change found by this pass raises changed_flag only, not _f1b4b_.
                        fin.components = FTCircuit._f32bf_(fin.components, fin.ref_circ, ref sr_updated, worker, _f1aa9_._f404_, _f1aa9_._f405_);
                        if (sr_updated)
                            fin.changed_flag = true;

                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        fin.components = FTCircuit._f3216_(fin.components, fin.ref_circ, ref sr_updated, worker);
                        // The chained assignment sets changed_flag and _f1b4c_ together; _f1b4c_
                        // later makes the completed handler call SetChangedFlag on the project for
                        // this circuit.
                        if (sr_updated) fin.changed_flag = fin._f1b4c_ = true;
                        if (sr_updated)
                            fin._f1b4b_ = true;
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        // This pass is handed every piece of reference data: the cross references,
                        // the component dictionary, the tree and the shared component array.
                        fin.components = FTCircuit._f3225_(fin.components, fin.ref_circ,
                            fin.project, ref_cross, ref_comps, ref_tree, this_fin_com_ptr, ref sr_updated, worker);
                        if (sr_updated) fin.changed_flag = fin._f1b4c_ = true;
                        if (sr_updated)
                            fin._f1b4b_ = true;
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        sr_updated = false;
                        // A change here also raises _f1b49_, which the completed handler turns
                        // into _f2f49_ on the circuit. No cancellation check follows until after
                        // _f2e29_.
                        fin.components = FTCircuit.CopyMasterFunctionData(fin.components, fin.ref_circ, fin.project,
                        ref_cross, ref sr_updated, worker);
                        if (sr_updated) fin.changed_flag = fin._f1b49_ =
                        fin._f1b4c_ = true;

                        sr_updated = false;

                        // This pass raises the same three flags as CopyMasterFunctionData when it
                        // changes something.
                        fin.components = FTCircuit.ReorientCableWires(fin.components, fin.ref_circ, fin.project,
                        ref_cross, ref sr_updated, worker);
                        if (sr_updated) fin.changed_flag = fin._f1b49_ =
                        fin._f1b4c_ = true;

                        // Because sr_updated is an out argument here, it is overwritten whatever
                        // its earlier value was.
                        fin.components = FTCircuit._f2e29_(fin.components, fin.ref_circ, fin.project,
                        out sr_updated, worker);
                        if (sr_updated) fin.changed_flag = true;
                        if (sr_updated)
                            fin._f1b4b_ = true;
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        // The flag is read from the job again because UpdateTextLinks takes it by
                        // ref and may change it.
                        net_name_conflict_pres = fin._f1b3c_;
                        sr_updated = false;

                        // Of the three out flags, sr_updated raises changed_flag and _f1b4b_,
                        // net_name_conflict_chg raises _f1b49_, and net_name_conflict_link raises
                        // _f1b4c_.
                        fin.components = FTCircuit.UpdateTextLinks(fin.components, fin.ref_circ, fin.project, ref_comps,
                        ref_tree, ref_cross, common_comp_circs, this_fin_com_ptr, _f132f_, out sr_updated,
                        out net_name_conflict_chg, out bool net_name_conflict_link, ref net_name_conflict_pres, worker);

                        if (sr_updated) fin.changed_flag = true;
                        if (net_name_conflict_chg) fin._f1b49_ = true;
                        if (sr_updated)
                            fin._f1b4b_ = true;
                        if (net_name_conflict_link) fin._f1b4c_ = true;
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        sr_updated = false;
                        // Any change to the terminal jumpers raises _f1b4b_ and _f1b4c_ together;
                        // the net-name check repeats the result of the text link pass.
                        fin.components = FTCircuit.UpdateTerminalJumpers(fin.components, fin.ref_circ, fin.project, this_fin_com_ptr, worker, out sr_updated);
                        if (sr_updated) fin.changed_flag = true;
                        if (net_name_conflict_chg) fin._f1b49_ = true;
                        if (sr_updated) fin._f1b4b_ = fin._f1b4c_ = true;
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        // The parts lists and the generation steps run again after the link
                        // passes, in the same order as in the short path above.
                        fin.components = FTCircuit.UpdatePartsLists(fin.components, fin.ref_circ, fin.project, db, db_diag,
                        db_circ_tile, worker);
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        // Unlike the short path, this call receives the cached ref_cross table.
                        fin.components = FTCircuit.RunGenerationSteps(fin.components, fin.ref_circ, fin.project, null,
                        out sr_updated, _f229d_, db_diag, ref_cross,
                        _f1aa9_._f2355_, worker, new FlexListAdapterFactory());

                        if (sr_updated)
                            fin._f1b4b_ = true;
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        // The second text link pass discards its out flags. The following check
                        // reads sr_updated left over from RunGenerationSteps, not from this call.
                        fin.components = FTCircuit.UpdateTextLinks(fin.components, fin.ref_circ, fin.project, ref_comps,
                        ref_tree, ref_cross, common_comp_circs, this_fin_com_ptr, _f132f_, out bool _,
                        out bool _, out bool _, ref net_name_conflict_pres, worker);
                        if (sr_updated)
                            fin._f1b4b_ = true;
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        // _f3261_ comes after the generation steps here, just as it does in the
                        // short path.
                        fin.components = FTCircuit._f3261_(fin.components, worker);
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        // The out flags of this pass and the next one only raise _f1b4b_.
                        fin.components = FTCircuit._f328b_(fin.components, out sr_updated, worker);
                        if (sr_updated)
                            fin._f1b4b_ = true;
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        fin.components = FTCircuit.AnalyseEquipotentialTriConnectors(fin.components, out sr_updated, worker);
                        if (sr_updated)
                            fin._f1b4b_ = true;
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        // The circuit's basic_unit is passed to this pass together with the list.
                        fin.components = FTCircuit.MarkPortClosures(fin.components, fin.ref_circ.basic_unit, worker);
                        if (worker.CancellationPending) { e.Cancel = true; goto entry; }

                        // Page links are refreshed only when option _f2591_ is on and the project
                        // has a circuit tree. The fresh _f1b4f_ list collects the IDs that the
                        // completed handler passes to _f1ecd_ when the list is not empty.
                        if (_f1aa9_._f2591_ &&
                        fin.project != null && fin.project.circuit_tree != null)
                        {
                            fin._f1b4f_ = new List<long>();
                            if (FTCircuit.RefreshPageLinks(FTSymbolSpecs, fin.components, fin.ref_circ,
                            fin._f1b4f_, fin.project, ref_comps,
                            ref_tree, ref_cross, worker))
                            {
                                // A successful refresh is the only place that sets _f1b4e_; it
                                // also raises _f1b4b_ and _f1b4c_.
                                fin._f1b4e_ = fin._f1b4b_ = fin._f1b4c_ = true;
                            }
                        }

                        // Depending on the option, components are either updated through RunDesignChecks
                        // or handed to _f2fb3_, which does not return a new list.
                        if (_f1aa9_._f2300_)
                        {
                            // The design checks receive the page size of the circuit and option
                            // _f1753_.
                            fin.components = FTCircuit.RunDesignChecks(fin.components, fin.ref_circ, _f401_,
                                fin.ref_circ._f26b1_.GetPageSize(), fin.project, _f1aa9_._f1753_, worker);
                            if (worker.CancellationPending)
                                { e.Cancel = true; goto entry; }
                        }
                        else
                        {
                            FTCircuit._f2fb3_(fin.components, true);
                            if (worker.CancellationPending)
                                {
                                e.Cancel = true;
                                goto entry;}
                        }

                        // The export table is stored on the job. The completed handler installs it
                        // only when its _f2e54_ is set and it has lines.
                        fin._f1b43_ = FTCircuit.BuildExportTable(fin.components, fin.ref_circ, fin.project, ref_comps, ref_tree,
                        common_comp_circs, fin.Layers, fin._f1b44_, worker);
                        if (worker.CancellationPending)
                            { e.Cancel = true; goto entry; }
                    }
                }

            // The snapshot block is reached after the short path, after the full chain, or when
            // there was no component list; cancelled runs jump past it. It runs only when _f1b40_
            // holds components and _f107e_ is 0 or more, so a negative level skips it.
            exit:
                if (fin._f1b40_ != null && fin._f1b40_.components != null && fin._f1b40_._f107e_ >= 0)
                {
                    // snapshots are created right at the end
                    XMLInOut serializer = new XMLInOut(null);
                    // The creator name and version are set on the serializer before any file is
                    // written.
                    serializer.creator_app = AppName;
                    serializer.creator_version = _f1a2e_;
                    // A new circuit is built from the captured components, with a null FTKB, and
                    // receives the captured description, unit, layers and other fields, so the
                    // file is written from that data rather than from the live circuit.
                    FTCircuit copy = new FTCircuit((FTKB)null, fin._f1b40_.components);
                    copy.description = fin._f1b40_.description;
                    copy.basic_unit = fin._f1b40_._f1cde_;
                    copy._f2ee8_ = fin._f1b40_._f2ee8_;
                    copy._f2db2_ = fin._f1b40_._f2f18_;
                    copy.DrawingLayers._f2e4b_ = fin._f1b40_._f2e4b_;

                    if (worker.CancellationPending)
                    { e.Cancel = true; goto entry; }

                    // The temp name is kept on the job as well as on the copy, so the completed
                    // handler can register the file for recovery or delete it.
                    fin.circuit_temp_file = copy.file_name = SharedResources.GetTempFileName();
                    serializer.WriteCircuitFile(copy.file_name, copy, null, false, true, true, worker, true);
                    if (worker.CancellationPending)
                    {
                        // A half-written circuit file is removed when the run is cancelled; errors
                        // from the deletion are ignored.
                        try { if (copy.file_name != null && File.Exists(copy.file_name)) File.Delete(copy.file_name); }
                        catch { }
                        e.Cancel = true; goto entry;
                    }

                    if (fin._f1b40_._f2f20_ != null)
                    {
                        // The project snapshot is built from data captured in _f1b40_, and _f1e63_
                        // is set on the copy before it is written.
                        FTProject copy2 = new FTProject(fin._f1b40_._f2f20_);
                        copy2._f1e63_ = true;
                        if (worker.CancellationPending)
                        {
                            // At this point only the circuit file exists, so only that file is
                            // removed.
                            try { if (copy.file_name != null && File.Exists(copy.file_name)) File.Delete(copy.file_name); }
                            catch { }
                            e.Cancel = true; goto entry;
                        }

                        copy2.file_name = fin.project_temp_file = SharedResources.GetTempFileName();
                        // The project snapshot is written only when project data was captured. Its
                        // file goes into project_temp_file, next to the circuit file in circuit_temp_file.
                        serializer.WriteProjectFile(copy2.file_name, copy2, true, null);

                        // After a cancelled project write, both snapshot files are removed. No
                        // jump is needed, because control reaches entry next anyway.
                        if (worker.CancellationPending)
                        {
                            try
                            {
                                if (copy.file_name != null && File.Exists(copy.file_name)) File.Delete(copy.file_name);
                                if (copy2.file_name != null && File.Exists(copy2.file_name)) File.Delete(copy2.file_name);
                            }
                            catch { }
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch
            {
            }
        // Every path ends here, including runs whose exception was swallowed by the empty catch
        // above, so e.Result always holds the job, possibly with only part of its passes done.
        entry:;
            e.Result = fin;
        }
        /// <summary>
        /// Runs when a worker thread has completed. Returns the worker to the pool of idle workers and
        /// applies its results to the circuit and the views, unless the work was cancelled or the
        /// application is being closed.
        /// </summary>
        private void CircuitWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Any exception in this handler ends in the outer catch, which clears _f1b50_ and
            // _f1b51_ whatever circuit they refer to.
            try
            {
                if (sender is BackgroundWorker)
                {
                    BackgroundWorker worker = (BackgroundWorker)sender;

                    // The worker moves from the busy list _f1a27_ to the idle list _f1a26_. The
                    // loop stops right after Remove, so the enumeration does not continue over the
                    // changed collection.
                    foreach (BackgroundWorker wrk in _f1a27_)
                        if (wrk == worker)
                        {
                            _f1a27_.Remove(worker);
                            _f1a26_.Add(worker);
                            break;
                        }
                }

                // Reading e.Result for a cancelled run throws InvalidOperationException, so the
                // Cancelled check must come before the job is read.
                if (!e.Cancelled && !_f1aa4_)
                {
                    // The project sync lock is held for the whole time the results are applied.
                    lock (FTProject.syncRoot)
                    {
                        CircuitWorkerJob fin = (CircuitWorkerJob)e.Result;
                        DrawingView aview = fin.view; // may be null for output
                        FTCircuit ref_circ = fin.ref_circ;
                        FTProject ref_project = fin.project;

                        if (e.Error == null)
                        {
                            // A job with a view is applied only while that view is still listed in
                            // DrawingViews; if it is not, control moves straight to the cleanup at
                            // error.
                            if (aview == null || DrawingViews.Contains(aview))
                            {
                                // Results are applied only while the circuit's _f2dcc_ is Off.
                                if (ref_circ._f2dcc_ == FTCircuit._f2dcb_.Off) //NA
                                {
                                    try
                                    {
                                        FTCircuit.ComponentList<FTComponent> components1 = fin.components;
                                        FTCircuit.ExportTableData lines = fin._f1b43_;
                                        // Results are applied only if the view is in the right
                                        // state and has no unsaved edits; without a view, only if
                                        // the circuit is neither frozen nor changed since the
                                        // request (it may have been opened and edited meanwhile).
                                        // Otherwise the snapshot files are deleted further below.
                                        if (aview == null ? !ref_circ._f2f45_ && !ref_circ.Changed : (aview._fe64_() && !aview.Changed))
                                        {
                                            if (components1 != null)
                                            {
                                                // The circuit is locked while its component list is
                                                // compared and swapped.
                                                lock (ref_circ)
                                                {
                                                    FTCircuit.ComponentList<FTComponent> components2 = ref_circ.Components;
                                                    // A different count means the circuit changed while
                                                    // the job was running, so the result is dropped.
                                                    if (components2.Count != fin.componentCount)
                                                        return;

                                                    try
                                                    {
                                                        // The live draw state of each component is copied by
                                                        // ID onto the new list, so the swap keeps the
                                                        // current display state. A duplicate ID makes Add
                                                        // throw, and the empty catch then leaves the states
                                                        // only partly copied.
                                                        Dictionary<long, FTComponent.ComponentGraphics.DrawState> dico = new Dictionary<long, FTComponent.ComponentGraphics.DrawState>(components2.Count);
                                                        foreach (FTComponent com in components2)
                                                            dico.Add(com.ID, com.GraphProps.state);
                                                        foreach (FTComponent com in components1)
                                                        {
                                                            if (dico.ContainsKey(com.ID))
                                                            {
                                                                if (com.GraphProps.state != dico[com.ID])
                                                                    //tell the module graphics code state has changed
                                                                    com.GraphProps.state = dico[com.ID];
                                                            }
                                                            else
                                                            {
                                                                _ = com._f399d_()._f3997_;
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }

                                                    try
                                                    {
                                                        // Each ID's potential-target value in the new list
                                                        // is compared with the live one. Any difference, for
                                                        // example "A" live and "B" in the job, jumps to
                                                        // error and drops the result. An exception in this
                                                        // block is swallowed and the swap still goes ahead.
                                                        Dictionary<long, string> dico = new Dictionary<long, string>();
                                                        foreach (FTComponent com in components2)
                                                            dico.Add(com.ID, com._f3519_(FTConst.PotentialTarget));
                                                        foreach (FTComponent com in components1)
                                                        {
                                                            if (dico.ContainsKey(com.ID))
                                                            {
                                                                if (com._f3519_(FTConst.PotentialTarget) != dico[com.ID])
                                                                    goto error;
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                    // _f2ee1_ is cleared just before the list is
                                                    // replaced.
                                                    ref_circ._f2ee1_ = false;
                                                    ref_circ.Components = components1;

                                                    if (fin._f1b49_) // must be called after components as been set
                                                        ref_circ._f2f49_ = true;

                                                    // The _f2ee4_ timestamp is updated only for full
                                                    // runs, not for runs in the _f1b47_ mode.
                                                    if (!fin._f1b47_)
                                                        ref_circ._f2ee4_ = DateTime.UtcNow.Ticks;
                                                    RepaintOverviewWindow(true);

                                                    // The export table is replaced only when the new one
                                                    // is flagged and has lines. A different line count,
                                                    // for example 10 old lines and 12 new ones, also
                                                    // marks the circuit changed; the same count with
                                                    // different content does not.
                                                    if (lines._f2e54_ && lines.lines != null)
                                                    {
                                                        if (ref_circ.export_table.lines != null && ref_circ.export_table.lines.Length != lines.lines.Length)
                                                            ref_circ.SetChangedFlag();
                                                        ref_circ.export_table = lines;
                                                    }

                                                    // _f1b4e_ is set only when the page link refresh
                                                    // succeeded in DoWork.
                                                    if (fin._f1b4e_)
                                                    {
                                                        // propagate the CompoIDs to other open diagrams
                                                        if (fin._f1b4f_.Count > 0)
                                                        {
                                                            _f1ecd_(ref_project, ref_circ.Components, fin._f1b4f_);
                                                        }
                                                        libraryWindow.LayoutLibrary();
                                                    }
                                                    // If _f1b4c_ is set, the project is marked changed
                                                    // for this circuit; otherwise every other circuit in
                                                    // the tree with _f2f2c_ set gets its views
                                                    // invalidated.
                                                    if (ref_project != null)
                                                    {
                                                        if (ref_project.circuit_tree != null)
                                                        {
                                                            if (fin._f1b4c_)
                                                            {
                                                                ref_project.SetChangedFlag(ref_circ);
                                                                // The field records which circuit most recently
                                                                // caused its project to be marked changed.
                                                                _f1cd9_ = ref_circ;
                                                            }
                                                            else
                                                            {
                                                                foreach (FTCircuit ci in ref_project.circuit_tree)
                                                                {
                                                                    if (ref_circ != ci && ci._f2f2c_)
                                                                        InvalidateAllViews(ci, false);
                                                                }

                                                            }
                                                        }
                                                    }
                                                    // set all components to have not changed
                                                    ref_circ.Components.RemovedIDs.Clear();
                                                    // Every component's changed flag is cleared,
                                                    // together with the RemovedIDs list, after the swap.
                                                    foreach (FTComponent c in ref_circ.Components) c.changed = false;
                                                }

                                                // _f1b4b_ marks the circuit changed. _f1b3d_
                                                // additionally sets the circuit's _f1b3c_, and
                                                // _f1a93_ is informed about the project when both it
                                                // and the project exist.
                                                if (fin._f1b4b_ && !_f1aa4_)
                                                {
                                                    ref_circ.SetChangedFlag();
                                                    if (fin._f1b3d_) ref_circ._f1b3c_ = true;
                                                    if (_f1a93_ != null && ref_project != null)
                                                        _f1a93_._f1d74_(ref_project);
                                                }
                                            }
                                            // The snapshot is registered whether or not a new
                                            // component list was applied. The undo level _f107e_
                                            // is moved to the temp files, and a value named after
                                            // the circuit's file name, holding the temp path, is
                                            // written under the current user's RegKeyRecover key;
                                            // registry errors are ignored.
                                            if (fin.circuit_temp_file != null)
                                            {
                                                ref_circ.MoveUndoLevelToDisk(fin._f1b40_._f107e_, fin.circuit_temp_file, fin.project_temp_file, fin._f1b40_._f1cde_);
                                                try
                                                {
                                                    RegistryKey key = Registry.CurrentUser.CreateSubKey(RegKeyRecover);
                                                    if (key != null)
                                                    {
                                                        key.SetValue(ref_circ.file_name, fin.circuit_temp_file);
                                                        key.Close();
                                                    }
                                                }
                                                catch (Exception) { }
                                            }

                                            // The working area, the project view (when the object
                                            // browser is open) and every view of this circuit are
                                            // refreshed after the swap.
                                            UpdateWorkingArea(ref_circ);

                                            if (SharedResources._f3369_(SharedResources._f3363_.ObjectBrowser))
                                            {
                                                UpdateProjectView(fin.project);
                                            }

                                            InvalidateAllViews(ref_circ, false);

                                            if (aview != null)
                                            {
                                                // When SetCaption returns true, _f1c87_ and
                                                // UpdateProjectTabs refresh the surrounding captions
                                                // and tabs.
                                                if (aview.SetCaption())
                                                {
                                                    _f1c87_();
                                                    UpdateProjectTabs();
                                                }
                                                // mouse has been moved into this editor
                                                // and OnMouseEnter has not been called yet.
                                                Point mouse_pt = this.PointToClient(Cursor.Position);

                                                // Only when the cursor is over this view is its
                                                // position converted into view coordinates, shifted
                                                // by _fe61_ and passed to _ffdc_, so the view reacts
                                                // to a pointer that entered it before OnMouseEnter
                                                // was raised.
                                                if (FindDrawingViewAtPoint(System.Windows.Forms.Cursor.Position) == aview)
                                                {
                                                    mouse_pt = aview._fe0c_.PointToClient(Cursor.Position);
                                                    Control cntrl = null;
                                                    if (cntrl == null) mouse_pt.Offset(-aview._fe61_.X, -aview._fe61_.Y);

                                                    aview._ffdc_(mouse_pt, (Panel)cntrl, true);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // delete the file generated for a recovery operation, when it's not used
                                            // file was created in a worker thread
                                            if (fin.circuit_temp_file != null && File.Exists(fin.circuit_temp_file))
                                                File.Delete(fin.circuit_temp_file);
                                            // delete the file generated for a recovery operation, when it's not used
                                            // file was created in a worker thread
                                            if (fin.project_temp_file != null && File.Exists(fin.project_temp_file))
                                                File.Delete(fin.project_temp_file);
                                        }
                                    }
                                    catch (Exception) { }
                                }
                            }
                        }
                    // This label is reached both by falling through after the results are applied
                    // and by the jump taken when the potential targets differ.
                    error: ;

                        // _f1b50_ and _f1b51_ are cleared only if they refer to the circuit this
                        // job worked on.
                        if (_f1b50_.ref_circ != null && _f1b50_.ref_circ == ref_circ)
                            _f1b50_.Clear();
                        if (_f1b51_.ref_circ != null && _f1b51_.ref_circ == ref_circ)
                            _f1b51_.Clear();

                        // Clearing the job and dropping its references keeps the view, circuit,
                        // project and list from being held after the job ends.
                        fin.Clear(); // for the garbage collector
                        // the editor may have gone away at next invocation:
                        fin.view = null;
                        fin.ref_circ = null;
                        fin.project = null;
                        fin.components = null;
                    }
                }
            }
            catch
            {
                _f1b50_.Clear();
                _f1b51_.Clear();
            }
        }

        /// <summary>
        /// Applies an undo operation.
        /// </summary>
        private void UndoToLevel(FTCircuit circ, int level)
        {
            // The undo is carried out by _f1cef_, which receives the circuit, the target level and
            // the Undo action.
            _f1cef_(circ, level, UndoRedoAction.Undo);
        }

        /// <summary>
        /// Applies an redo operation.
        /// </summary>
        private void RedoToLevel(FTCircuit circ, int level)
        {
            // The redo goes through the same _f1cef_ path as undo, with the Redo action.
            _f1cef_(circ, level, UndoRedoAction.Redo);
        }

        /// <summary>
        /// The completed handler sets this to the circuit whose project it has just marked as
        /// changed.
        /// </summary>
        private FTCircuit _f1cd9_;
    }

}
