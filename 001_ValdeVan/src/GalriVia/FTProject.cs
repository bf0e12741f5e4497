/*
 * Holds a project as a tree of folders and circuit pages and runs project-wide work over it:
 * searches by ID, designation or file name, change and dependency tracking, clean-up, position
 * numbers and tree edits from file system events. UpdateAutomaticData rebuilds the reference tree
 * and ID table, then reruns the per-page step chain of UpdateProjectCircuit until two passes in a
 * row change nothing, and then updates parts lists, text links and generation steps. Many methods
 * serialize on the static syncRoot lock, which every instance shares. Position numbers come from
 * the StaticPosNo provider and are written back through ApplyPositionNumberChanges, which also
 * handles undo and change flags.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace GalriVia
{
    public partial class FTProject
    {
        /// <summary>
        /// Path to the .proj file
        /// </summary>
        public string file_name;
        public bool _f4375_;
        public bool _f4376_;
        /// <summary>
        /// Root of the folder tree; enumerating it with foreach yields the FTCircuit pages, and
        /// almost every method below walks it that way. Members that test it for null return an
        /// empty, false or null result when it is missing.
        /// </summary>
        public FTTreeNode circuit_tree;
        public FTTreeNode __circuits__ { get { return circuit_tree; } }

        /// <summary>
        /// Has the project changed since the last save - only used internally
        /// </summary>
        private bool changed_since_save;

        /// <summary>
        /// Set by the project explorer to true when the user moves nodes in the tree
        /// </summary>
        public bool _f4379_;

        public bool _f14_;

        public bool _f437a_;
        public bool _f2e62_;
        public bool _f437b_;

        public System.Collections.Generic.List<FTCircuit.CircuitModuleItem> print_collection;
        public bool _fc83_;

        /// <summary>
        /// Buffers the circuits to use for reach data
        /// </summary>
        public System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<FTCircuit>> _f20e4_;

        public bool _f437c_;

        /// <summary>
        /// The full path of the structure tree .stru file
        /// </summary>
        public string creator_version;

        /// <summary>
        /// Name of the structure tree as displayed in the structure tree selection field
        /// </summary>
        public string creator_app;

        public bool _f437d_;

        /// <summary>
        /// Off by default; _f2f3c_ also stays false while it is off.
        /// </summary>
        public bool _f4381_ = false;

        public int _fed4_;

        /// <summary>
        /// When greater than zero, _f4383_ returns file_name unchanged instead of stripping the
        /// directory part.
        /// </summary>
        public long _f1e62_ = 0;
        public long _f2ecb_ = 0;

        /// <summary>
        /// Position number provider; when it is null, or its EvaluatePosNo is false,
        /// AssignUserPositionNumber and DeterminePositionNumbers write nothing and return false.
        /// </summary>
        public ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider StaticPosNo;

        /// <summary>
        /// True if this is a symbol library file
        /// </summary>
        public bool _f4389_ {
            get {
                // The suffix test lowercases file_name first, so "SYM5.LIB" matches as well; with
                // a null file_name only _f4376_ can make this true.
                return (_f4376_ || (file_name != null && file_name.ToLower().EndsWith("sym5.lib")));
            }
        }

        /// <summary>
        /// Sets/gets that the project has changed
        /// </summary>
        public bool _f2f49_ {
            set {
                // Only a reset to false has side effects: it stamps _f43a1_ with the local time
                // and, when _f1e63_ is set, clears the flag of each circuit. Setting true marks
                // only the project itself.
                changed_since_save = value;
                if (!changed_since_save)
                    _f43a1_ = System.DateTime.Now;

                // Reset also the tree flag
                try {
                    // The project field is already stored when this loop runs, so an exception
                    // while clearing circuit flags leaves the project reset and only some circuits
                    // cleared; the exception is swallowed.
                    if ((!changed_since_save) && _f1e63_ && circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            circ._f2f49_ = false;
                        }
                    }
                } catch { }
            } get {
                return changed_since_save;
            }
        }

        /// <summary>
        /// The character that splits a linked text of this project into its tokens (the project
        /// setting "character is used as delimiter"), or '\0' when the project uses none.
        /// </summary>
        /// <returns></returns>
        public char GetLinkDelimiter() {
            // This returns the delimiter only when _f4381_ is set. Otherwise it returns
            // '\0'.
            if (_f4381_)
                return _f4380_;
            return '\0';
        }

        /// <summary>
        /// Defaults to true; while false, resetting _f2f49_ leaves the circuits' own flags
        /// untouched.
        /// </summary>
        public bool _f1e63_ = true;
        /// <summary>
        /// Set when the instance is constructed; Clone copies the value along with every other
        /// field.
        /// </summary>
        public System.DateTime _f2ed6_ = System.DateTime.UtcNow;

        public bool _f1ecc_ = true;

        public bool _f437e_ = true;

        /// <summary>
        /// Index in the projects list - for quicker projects combo box sync match
        /// </summary>
        public int _f1dc6_ = -1;

        /// <summary>
        /// Delimiter character of linked texts; it applies only while _f4381_ is set.
        /// </summary>
        public char _f4380_ = FTConst.ConcatChar;

        public int _fed3_ = 1;
        public int _fed5_ = 1;

        public string _f2da8_ = "";

        /// <summary>
        /// Leaves file_name null, so ToString falls back to the tree text or an empty string and
        /// _f4389_ depends only on _f4376_.
        /// </summary>
        public FTProject(FTTreeNode tree) {
            circuit_tree = tree;
        }

        /// <summary>
        /// Leaves circuit_tree null; the members that check for a tree then give empty, false or
        /// null results until one is assigned.
        /// </summary>
        public FTProject(string file) {
            file_name = file;
        }

        /// <summary>
        /// Get the filename without path (but keep .circ ending)
        /// </summary>
        public string _f4383_ {
            get {
                try {
                    // Example: for "plans/a.circ" with _f1e62_ at 0 the result is "a.circ"; with
                    // _f1e62_ at 1 the whole string is returned. If Path.GetFileName throws, the
                    // catch returns file_name unchanged.
                    return (_f1e62_ > 0 ? file_name : System.IO.Path.GetFileName(file_name));
                }
                catch { }
                return file_name;
            }
        }

        /// <summary>
        /// Make a DEEP clone - this includes the whole tree
        /// </summary>
        /// <returns></returns>
        public FTProject Clone(bool new_ids) {
            // MemberwiseClone copies every field by reference, so lists, dictionaries and
            // StaticPosNo stay shared with the original; only the tree is replaced by its own
            // clone, with new_ids passed on to it.
            FTProject clone = (FTProject) MemberwiseClone();
            if (circuit_tree != null) {
                clone.circuit_tree = circuit_tree.Clone(new_ids);
            }
            return clone;
        }

        /// <summary>
        /// Path of the circuit in the tree, from the root down
        /// </summary>
        /// <param name="circ"></param>
        /// <returns></returns>
        public string[] GetCircuitPath(FTCircuit circ)
        {
        	try {
        		List<string> res = new System.Collections.Generic.List<string>();
        		
        		// The page entry comes first as "_f2ed1_:ID"; folders are then added from the one
        		// holding the page up to the root, and the reverse puts the root first. Example:
        		// page 42 in folder "Pumps" (ID 5) under root "Plant" (ID 1) gives "Plant:1",
        		// "Pumps:5" and then the page entry ending in ":42".
        		res.Add(circ._f2ed1_ + ":" + circ.ID.ToString());
        		
        		for (FTTreeNode par = circuit_tree.FindFolderAndIndex(circ); par != null; par = par.Parent) {
        			// A folder without text is labelled with its ID, so its entry reads "ID:ID".
        			res.Add((par.text ?? par.ID.ToString()) + ":" + par.ID.ToString());
        		}
        		
        		res.Reverse();
        		return res.ToArray();
        	}
        	catch {
        	}
        	// Any exception, for instance a null circ or a missing tree, yields null instead of a
        	// partial path.
        	return null;
        }

        /// <summary>
        /// Get the project name or the file name
        /// </summary>
        public override string ToString() {
            // The tree text wins when it is not empty; otherwise the file name is used, and an
            // empty string when both are missing, so the result is never null.
            if (circuit_tree == null || string.IsNullOrEmpty(circuit_tree.text))
                return file_name ?? "";
            return circuit_tree.text;
        }

        /// <summary>
        /// Get the next automatic circuit number based on an existing circuit of the node
        /// </summary>
        public string GetNextCircuitNumber(FTTreeNode node, string default_nr) {
            try {
                FTCircuit circ = null;

                // A node without pages borrows the node of the first regular page in the project
                // (_f43b1_ with false keeps empty pages), so numbering continues from there. If
                // the project has no such page, node keeps its empty list and the scan below finds
                // nothing.
                if (node.Circuits == null || node.Circuits.Count < 1) {
                    FTCircuit[] all = _f43b1_(false);
                    if (all != null && all.Length > 0) {
                        node = FindNodeOfCircuit(all[0]);
                    }
                }

                // Scans the node's pages from last to first and takes the first that is neither
                // _f2db1_ nor _f2daf_, so the latest regular page sets the pattern. A null node
                // starts the loop at -1 and skips it.
                for (int x = ((node != null && node.Circuits != null) ? (node.Circuits.Count - 1) : -1); x >= 0; x--) {
                    if (node.Circuits[x] != null) {
                        if ((!node.Circuits[x]._f2db1_) && (!node.Circuits[x]._f2daf_)) {
                            circ = node.Circuits[x];
                            break;
                        }
                    }
                }

                int nr_end;
                string prefix, suffix;
                int digits;
                if (circ != null) {
                    // The outputs are joined as prefix + zero-padded number + suffix; the number
                    // is raised by one per try until _f43b7_ finds no page with that text as its
                    // _f2e30_. Example: prefix "P", end 9, suffix "" and 3 digits give "P010", or
                    // "P011" when "P010" is taken.
                    if (circ.SplitSheetNumber(this, out nr_end, out prefix, out suffix, out digits)) {
                        string circ_id = "";
                        do {
                            nr_end++;
                            string circ_nr = nr_end.ToString();
                            while (circ_nr.Length < digits) {
                                circ_nr = "0" + circ_nr;
                            }
                            circ_id = prefix + circ_nr + suffix;
                        } while (_f43b7_(circ_id) != null);
                        return circ_id;
                    }
                }

                // Without a usable pattern the result is one above the highest purely numeric page
                // number. Example: pages "3", "7" and "B2" give "8"; a project with no numeric
                // page gives "1".
                return (GetHighestCircuitNumber() + 1).ToString();
            }
            catch { }
            // Reached only when an exception escapes the code above.
            return default_nr;
        }

        /// <summary>
        /// Generate a default filename
        /// </summary>
        /// <returns></returns>
        public string GenerateFileName() {
            // Counts up from 1 until _f2e71_ with ends_with true reports no page for
            // "nonameN.circ". Example: when noname1.circ and noname2.circ are reported as present,
            // the result is "noname3.circ".
            int nr = 1;
            while (_f2e71_("noname" + nr.ToString() + ".circ", true)) {
                nr++;
            }
            return ("noname" + nr.ToString() + ".circ");
        }

        #region -------------------- Generate the Pos. No. of the components -------------------

        /// <summary>
        /// Update all automatic data of the components of the project
        /// </summary>
        /// <param name="_f132f_"></param>
        /// <param name="_f229d_">All language translations and values attribute values pairs for this language (can be null)</param>
        public void UpdateAutomaticData(FTKB _f132f_, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<XMLInOut.DkiDbStruct>> _f229d_, GalriVia.ListAndTables.IFlexListAdapterFactory flexListAdapterFactory) {
            // Runs without the related-components step, cancellation or progress reporting;
            // parallel execution still follows the processor count.
            UpdateAutomaticData(_f132f_, _f229d_, false, null, null, default(System.Threading.CancellationToken), null, flexListAdapterFactory);
        }

        /// <summary>
        /// Update all automatic data of the components of the project
        /// </summary>
        /// <param name="_f132f_"></param>
        /// <param name="_f229d_">All language translations and values attribute values pairs for this language (can be null)</param>
        public void UpdateAutomaticData(FTKB _f132f_, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<XMLInOut.DkiDbStruct>> _f229d_, bool _f2591_, AddRelatedComponentsDelegate _f1069_, AddRelatedComponentsToUnplacedProjectDelegate _f1ecd_, System.Threading.CancellationToken token, ProgressForm.SetProgressBarValueDelegate set_progress_val, GalriVia.ListAndTables.IFlexListAdapterFactory flexListAdapterFactory) {
            // update_async becomes true on machines reporting more than two processors. In the
            // method below that flag selects batched parallel tasks; when false, all circuits go
            // to one background task that is waited for.
            UpdateAutomaticData(MachineInfo.GetProcessorCount() > 2, _f132f_, _f229d_, _f2591_, _f1069_, _f1ecd_, token, set_progress_val, flexListAdapterFactory);
        }

        /// <summary>
        /// Update all automatic data of the components of the project
        /// </summary>
        /// <param name="_f132f_"></param>
        /// <param name="_f229d_">All language translations and values attribute values pairs for this language (can be null)</param>
        private bool UpdateAutomaticData(bool update_async, FTKB _f132f_, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<XMLInOut.DkiDbStruct>> _f229d_, bool _f2591_, AddRelatedComponentsDelegate _f1069_, AddRelatedComponentsToUnplacedProjectDelegate _f1ecd_, System.Threading.CancellationToken token, ProgressForm.SetProgressBarValueDelegate set_progress_val, GalriVia.ListAndTables.IFlexListAdapterFactory flexListAdapterFactory) {
            // Phases run in a fixed order: repeated passes of UpdateProjectCircuit, then the
            // related-components step with parts lists, then text links, then generation steps,
            // then a reset of each circuit's changed flag. Later phases use the references,
            // reference tree and ID table left by the last pass. Any exception ends the update
            // silently, and false is returned on every path.
            if (circuit_tree != null) {
                try {
                    // build a list of all components in the loaded project
                    System.Collections.Generic.Dictionary<long, FTCircuit> comp_circs = GetComponentCircuits();

                    int full_work_load = this.GetAllCircuits().Length;

                    // come in loops to allow for items to have the same text and the possibility to trigger the cyclic recursive calls
                    int WORK_LOAD = full_work_load * 6;
                    // done_work_load is static, shared by every instance and by _f43b9_(), so it
                    // is set back to zero here before counting starts.
                    done_work_load = 0;

                    FTObject.ReferenceDictionary references = null;
                    FTProject.ReferenceTree ref_tree = null;
                    System.Collections.Hashtable ID_tbl = null;
                    // Remembers whether the previous pass reported no change; two quiet passes in
                    // a row end the loop.
                    bool unchanged_before = false;

                    System.Collections.Generic.Dictionary<long, FTComponent[]> circ_pot_tri_cons = new System.Collections.Generic.Dictionary<long, FTComponent[]>();
                    // The _f19c6_ result for each page is computed once, before any pass, and
                    // stored by circuit ID; the passes and the text-link phase look it up there
                    // instead of recomputing it.
                    foreach (FTCircuit circ in circuit_tree) {
                        circ_pot_tri_cons[circ.ID] = circ._f19c6_(FTObject.SymbolType.NA, false, -1, this);
                    }

                    // At most 12 passes. Example trace: pass 0 changed, pass 1 unchanged
                    // (unchanged_before becomes true), pass 2 unchanged, so the loop breaks after
                    // three passes. Only pass 0 gets do_all_updates, which adds four extra steps
                    // per page.
                    for (int it = 0; it < 12; it++) {
                        // References and the ID table are rebuilt at the start of each pass, so
                        // each pass works from the state the previous pass left behind. The empty
                        // FTCircuit built from _f132f_ is not part of the tree, so
                        // CollectReferences and CollectObjectIDs also add its own entries.
                        CollectReferences(new FTCircuit(_f132f_), out ref_tree, out references,
                            /* add_components */ true,
                            /* add_connectors */ true,
                            /* add_lines */ true,
                            /* add_attributes */ true,
                            /* add_attrib_links */ true,
                            /* add_labels */ false,
                            /* hierarchial_component_view */ false,
                            /* add_local_references */ false,
                            /* _f31_ */ false);

                        ID_tbl = CollectObjectIDs(new FTCircuit(_f132f_));

                        bool changed = false;
                        int circCounter = 0;

                        // When update_async is false every circuit goes to a single task that is
                        // waited for at once, so the work is done sequentially on a pool thread
                        // while the caller blocks.
                        if (!update_async)
                        {
                            var taskThask = System.Threading.Tasks.Task.Run(() => UpdateProjectCircuit(it == 0,
                                                 _f132f_,
                                                 _f229d_,
                                                 /* _f240d_ */ comp_circs,
                                                 references,
                                                 ref_tree,
                                                 ID_tbl,
                                                 circ_pot_tri_cons,
                                                 /* circ */ this.GetAllCircuits(),
                                                 WORK_LOAD, this, set_progress_val, token));
                            // Wait with the token throws OperationCanceledException when
                            // cancellation is requested, which the outer catch swallows, ending
                            // the update. The lambdas read the loop variable it, which stays
                            // stable because each pass waits for its tasks before it is
                            // incremented.
                            taskThask.Wait(token);
                            changed = taskThask.Result;
                        }
                        else
                        {
                            List<System.Threading.Tasks.Task<bool>> tasks = new System.Collections.Generic.List<System.Threading.Tasks.Task<bool>>();
                            List<FTCircuit> c_list = new List<FTCircuit>();
                            List<FTCircuit[]> d_list = new List<FTCircuit[]>();

                            int CrcsArrayLength = this.GetAllCircuits().Length;

                            // Circuits are grouped into batches of 16, each run as its own task.
                            // CrcsArrayLength counts the same tree enumeration, so the last,
                            // shorter batch is flushed at the final circuit. Example: 40 circuits
                            // give batches of 16, 16 and 8.
                            foreach (FTCircuit this2 in circuit_tree) {
                                token.ThrowIfCancellationRequested();

                                c_list.Add(this2);

                                circCounter++;

                                if (c_list.Count >= 16 || circCounter >= CrcsArrayLength)
                                {
                                    // Each batch gets its own array and c_list is replaced after
                                    // it, so a running task never sees the list being refilled for
                                    // the next batch.
                                    FTCircuit[] tmpTskCrcs = c_list.ToArray();
                                    d_list.Add(tmpTskCrcs);
                                    var taskThask = System.Threading.Tasks.Task.Run(() => UpdateProjectCircuit(it == 0,
                                                         _f132f_,
                                                         _f229d_,
                                                         /* _f240d_ */ comp_circs,
                                                         references,
                                                         ref_tree,
                                                         ID_tbl,
                                                         circ_pot_tri_cons,
                                                         /* circ */ tmpTskCrcs,
                                                         WORK_LOAD, this, set_progress_val, token));
                                    c_list = new List<FTCircuit>();
                                    tasks.Add(taskThask);
                                }
                            }

                            System.Threading.Tasks.Task[] taskAry = tasks.ToArray();
                            // WaitAll with the token throws when cancelled, which the outer catch
                            // turns into a silent stop; a batch that notices cancellation itself
                            // returns false.
                            System.Threading.Tasks.Task.WaitAll(taskAry, token);

                            // The pass counts as changed as soon as one batch reports a change.
                            foreach (System.Threading.Tasks.Task<bool> tsk in tasks)
                            {
                                if (tsk.Result) { changed = true; break; }
                            }
                        }

                        // stop after two passes without any change
                        if (!changed)
                        {
                            if (unchanged_before)
                                break;
                            unchanged_before = true;
                        }
                        else
                            unchanged_before = false;
                    }

                    // Passes report at most 90; the remaining range is split between text links
                    // (90 to 95) and generation steps (95 to 100).
                    if (set_progress_val != null) set_progress_val(90);

                    System.Collections.Generic.List<System.Threading.Tasks.Task> lang_tasks = new System.Collections.Generic.List<System.Threading.Tasks.Task>();
                    foreach (FTCircuit circ in circuit_tree) {
                        System.Collections.Generic.List<long> related_ids;

                        // are there additional data provided to create items that belong together
                        if (_f2591_ && _f1069_ != null && _f1ecd_ != null) {
                            try {
                                related_ids = new System.Collections.Generic.List<long>();
                                FTCircuit.RefreshPageLinks(SharedResources.SymbolSpecification, circ.Components, circ, related_ids, this, references, ref_tree, ID_tbl, null);

                                // was there something to route
                                if (related_ids.Count > 0) {
                                    _f1ecd_(this, circ.Components, related_ids);
                                }
                            }
                            catch { }
                        }

                        // Parts-list translations come from _f229d_ keyed by the page's _f2efc_
                        // name; a missing key leaves lang_db_list null, while the translation
                        // table is fetched for every page.
                        System.Collections.Generic.List<XMLInOut.DkiDbStruct> lang_db_list = null;
                        SharedResources.LanguageTable trans = null;
                        string circ_file_name = circ._f2efc_(this);
                        if (_f229d_ != null && _f229d_.ContainsKey(circ_file_name)) {
                            lang_db_list = _f229d_[circ_file_name];
                        }
                        trans = SharedResources.GetTranslationTable(circ, this);

                        // In the parallel case each page's parts list runs in its own task and all
                        // are waited for after the loop; the lambda captures the foreach variable
                        // circ, which C# creates afresh for each iteration.
                        if (update_async)
                        {
                            var task = System.Threading.Tasks.Task.Run(() => FTCircuit.UpdatePartsLists(circ.Components, circ, this, lang_db_list, trans, circ._f2efc_(this), null));

                            lang_tasks.Add(task);
                        }
                        else
                        {
                            string file_name = circ._f2efc_(this);
                            FTCircuit.UpdatePartsLists(circ.Components, circ, this, lang_db_list, trans, file_name, null);
                        }
                    }
                    // Waits for every parts-list task before the text-link phase works on the same
                    // component lists.
                    if (lang_tasks.Count > 0)
                        System.Threading.Tasks.Task.WaitAll(lang_tasks.ToArray());

                    // Update all text links
                    try {
                        // Text links are refreshed once more with the references of the last pass;
                        // pages without a stored _f19c6_ entry are skipped but still advance
                        // progress.
                        int links_work_load = this.GetAllCircuits().Length;
                        int links_done = 0;
                        System.Collections.Generic.List<System.Threading.Tasks.Task> link_tasks = new System.Collections.Generic.List<System.Threading.Tasks.Task>();
                        foreach (FTCircuit circ in circuit_tree) {
                            bool first_done_break;
                            FTComponent[] pot_tri_cons;
                            bool updt_updts = true;
                            bool comp_p_layer_has_changed = false;
                            if (circ_pot_tri_cons.ContainsKey(circ.ID)) {
                                pot_tri_cons = circ_pot_tri_cons[circ.ID];
                                if (update_async) {
                                    // Each task writes only its own page's Components, so no two
                                    // tasks replace the same component list.
                                    var task = System.Threading.Tasks.Task.Run(() => {
                                        bool links_changed;
                                        return circ.Components = FTCircuit.UpdateTextLinks(circ.Components, circ, this, references, ref_tree, ID_tbl, comp_circs, pot_tri_cons, _f132f_, out links_changed, out comp_p_layer_has_changed, out first_done_break, ref updt_updts, (System.ComponentModel.BackgroundWorker)null);
                                    });
                                    link_tasks.Add(task);
                                }
                                else {
                                    bool links_changed;
                                    circ.Components = FTCircuit.UpdateTextLinks(circ.Components, circ, this, references, ref_tree, ID_tbl, comp_circs, pot_tri_cons, _f132f_, out links_changed, out comp_p_layer_has_changed, out first_done_break, ref updt_updts, (System.ComponentModel.BackgroundWorker)null);
                                }
                            }
                            // Progress moves from 90 toward 95 in proportion to the pages done;
                            // links_done is raised after reporting, so the first report is 90.
                            // Example: with 10 pages the fourth page reports 90 + (int)(3 * 5 /
                            // 10) = 91.
                            if (set_progress_val != null) set_progress_val(System.Math.Min(100, 90 + (int)(links_done * 5f / links_work_load)));
                            links_done++;
                        }
                        // All link tasks finish before progress moves to 95, so the generation
                        // steps below start from the final component lists.
                        if (link_tasks.Count > 0)
                            System.Threading.Tasks.Task.WaitAll(link_tasks.ToArray());
                    }
                    catch { }

                    if (set_progress_val != null) set_progress_val(95);

                    // auto resize foils automatically
                    if (flexListAdapterFactory != null) {
                        try {
                            int temp_work_load = this.GetAllCircuits().Length;
                            int temp_full_work_load = 0;

                            FTComponent[] parts = circuit_tree._f30a8_(null, true);
                            if (parts == null) {
                                parts = new FTComponent[0];
                            }
                            foreach (FTCircuit circ in circuit_tree) {
                                bool resized;
                                // Runs page by page even in parallel mode; each page gets its
                                // translation table and the global contact image font size option.
                                circ.Components = FTCircuit.RunGenerationSteps(circ.Components, circ, this, parts, out resized, _f229d_, SharedResources.GetTranslationTable(circ, this), ID_tbl, GalriVia.Options.FTOptions.ContactImageFontSize.Value, null, flexListAdapterFactory);

                                if (set_progress_val != null) set_progress_val(System.Math.Min(100, 95 + (int)(temp_full_work_load * 5f / temp_work_load)));
                                temp_full_work_load++;
                            }
                        }
                        catch { }
                    }

                    // ResetChangedFlag runs for each page only after every earlier phase has
                    // finished.
                    foreach (FTCircuit circ in circuit_tree) {
                        circ.ResetChangedFlag();
                    }
                    if (set_progress_val != null) set_progress_val(100);
                }
                catch { }
            }
            return false;
        }

        /// <summary>
        /// Static lock shared by every FTProject instance; the collectors, ID lookups,
        /// CleanUpProject, ApplyPositionNumberChanges and the change-tracking methods take it.
        /// Nested calls on the same thread re-enter it, since a C# lock is a Monitor and Monitor is
        /// re-entrant.
        /// </summary>
        public static object syncRoot = new Object();

        /// <summary>
        /// Progress counter for the multi-pass update; reset at the start of each update and raised
        /// under a lock on the progress delegate.
        /// </summary>
        private static int done_work_load = 0;

        /// <summary>
        /// Runs the fixed chain of per-page steps for the given pages and reports whether any step
        /// changed something, which decides whether UpdateAutomaticData runs another pass. The
        /// method is marked async but contains no await, so it runs to completion on the calling
        /// thread and returns a finished task.
        /// </summary>
        private static async System.Threading.Tasks.Task<bool> UpdateProjectCircuit(bool do_all_updates, FTKB _f132f_, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<XMLInOut.DkiDbStruct>> _f229d_, System.Collections.Generic.Dictionary<long, FTCircuit> _f240d_,
                                                        FTObject.ReferenceDictionary references, FTProject.ReferenceTree ref_tree, System.Collections.Hashtable ID_tbl,
                                                        System.Collections.Generic.Dictionary<long, FTComponent[]> circ_pot_tri_cons,
                                                        FTCircuit[] circs, int WORK_LOAD, FTProject prj, ProgressForm.SetProgressBarValueDelegate set_progress_val, System.Threading.CancellationToken token) {
            bool changed = false;
            try
            {
                foreach (FTCircuit circ in circs) {
                    // Cancellation returns false at once, dropping any change already found in
                    // this batch.
                    if (token.IsCancellationRequested) { return false; }

                    // On the first pass only, the three _f32c*_ steps (also run by CleanUpProject
                    // after deleting components) and _f302b_ run once per page before the regular
                    // chain; they do not affect changed.
                    if (do_all_updates)
                    {
                        circ.Components = FTCircuit._f32c3_(circ.Components, null);
                        circ.Components = FTCircuit._f32c2_(circ.Components, circ._f132f_, null);
                        circ.Components = FTCircuit._f32c1_(circ.Components, null);
                        circ.Components = FTCircuit._f302b_(circ.Components, circ, circ._f132f_, null);
                    }
                    // Pages with _f2daf_ set skip the regular chain; they still took part in the
                    // first-pass steps above.
                    if (!circ._f2daf_) {
                        FTComponent[] pot_tri_cons = circ_pot_tri_cons.ContainsKey(circ.ID) ? circ_pot_tri_cons[circ.ID] : null;
                        System.Collections.Generic.List<XMLInOut.DkiDbStruct> lang_db_list = null;
                        SharedResources.LanguageTable trans = null;
                        string circ_file_name = circ._f2efc_(prj);
                        if (_f229d_ != null && _f229d_.ContainsKey(circ_file_name)) {
                            lang_db_list = _f229d_[circ_file_name];
                        }
                        trans = SharedResources.GetTranslationTable(circ, prj);

                        bool lang_changed;
                        // Each step receives the component list produced by the previous one, and
                        // its result is stored back into circ.Components before the next step
                        // runs, so the order of these calls decides what each step sees.
                        circ.Components = FTCircuit.ApplyCatalogDataAndTranslations(circ.Components, circ, prj, circ_file_name, lang_db_list, trans, out lang_changed, null);
                        if (lang_changed) changed = true;

                        // Steps taking changed by ref can only raise it; steps with their own out
                        // flag are folded in by the if that follows them.
                        circ.Components = FTCircuit._f30e4_(circ.Components, circ, SharedResources._f405_, prj, ID_tbl, ref changed, trans, null);
                        circ.Components = FTCircuit._f3206_(circ.Components, circ, SharedResources._f405_, prj, ID_tbl, ref changed, trans, null);

                        circ.Components = FTCircuit.ResolveConnectionLineEnds(circ.Components, circ, prj, ref changed, null);
                        circ.Components = FTCircuit._f3216_(circ.Components, circ, ref changed, null);
                        circ.Components = FTCircuit._f3225_(circ.Components, circ, prj, ID_tbl, references, ref_tree, pot_tri_cons, ref changed, (System.ComponentModel.BackgroundWorker)null);

                        bool ports_changed;
                        circ.Components = FTCircuit._f2e29_(circ.Components, circ, prj, out ports_changed, null);
                        if (ports_changed) changed = true;

                        bool updt_updts = true;
                        bool links_changed, comp_p_layer_has_changed, first_done_break;
                        circ.Components = FTCircuit.UpdateTextLinks(circ.Components, circ, prj, references, ref_tree, ID_tbl, _f240d_, pot_tri_cons, _f132f_, out links_changed, out comp_p_layer_has_changed, out first_done_break, ref updt_updts, (System.ComponentModel.BackgroundWorker)null);
                        if (links_changed) changed = true;
                        // A position-layer change only marks the page through circ._f2f49_; it
                        // does not count as a change and so does not by itself cause another pass.
                        if (comp_p_layer_has_changed) circ._f2f49_ = true; // if it has changed, indicate this (requires an apply pos. layer pass)

                        // _f3261_ and MarkPortClosures report no change flag, so they cannot cause
                        // another pass.
                        circ.Components = FTCircuit._f3261_(circ.Components, null);

                        bool changed_2;
                        circ.Components = FTCircuit._f328b_(circ.Components, out changed_2, null);
                        if (changed_2) changed = true;

                        bool changed_3;
                        circ.Components = FTCircuit.AnalyseEquipotentialTriConnectors(circ.Components, out changed_3, null);
                        if (changed_3) changed = true;

                        bool changed_4;
                        circ.Components = FTCircuit.UpdateTerminalJumpers(circ.Components, circ, prj, pot_tri_cons, null, out changed_4);
                        if (changed_4) changed = true;

                        circ.Components = FTCircuit.MarkPortClosures(circ.Components, circ.basic_unit, null);

                        // The export table is rebuilt last, after all component edits of this
                        // pass, and replaces the page's previous table.
                        circ.export_table = FTCircuit.BuildExportTable(circ.Components, circ, prj, references, ref_tree, _f240d_, circ.DrawingLayers.Layers, circ.DrawingLayers._f1b44_, (System.ComponentModel.BackgroundWorker)null);
                    }
                }

                if (set_progress_val != null) {
                    // The lock object is the progress delegate itself, which all batches of one
                    // update share, so their counter updates are serialized. Example: WORK_LOAD 60
                    // and done_work_load 32 report (32 * 100) / 60 = 53.
                    lock (set_progress_val)
                    {
                        done_work_load += circs.Length;
                        set_progress_val(System.Math.Min(90, ((done_work_load * 100) / WORK_LOAD)));
                    }
                }
            }
            catch { }
            // Exceptions in any step are swallowed and the change flag gathered so far is
            // returned.
            return changed;
        }

        /// <summary>
        /// Update the automatic data of all circuits of the project
        /// </summary>
        public async void _f43b9_() {
            System.Collections.Generic.Dictionary<long, FTCircuit> comp_circs = GetComponentCircuits();

            int full_work_load = this.GetAllCircuits().Length;

            // come in loops to allow for items to have the same text and the possibility to trigger the cyclic recursive calls
            int WORK_LOAD = full_work_load * 6;
            done_work_load = 0;

            FTObject.ReferenceDictionary references = null;
            FTProject.ReferenceTree ref_tree = null;
            System.Collections.Hashtable ID_tbl = null;

            System.Collections.Generic.Dictionary<long, FTComponent[]> circ_pot_tri_cons = new System.Collections.Generic.Dictionary<long, FTComponent[]>();
            foreach (FTCircuit circ in circuit_tree) {
                circ_pot_tri_cons[circ.ID] = circ._f19c6_(FTObject.SymbolType.NA, false, -1, this);
            }

            for (int it = 0; it < 12; it++) {
                // As in UpdateAutomaticData, references and IDs are rebuilt before each pass, here
                // against an empty page without a knowledge base.
                CollectReferences(new FTCircuit((FTKB)null), out ref_tree, out references, true, true, true, true, true, false, false, false, false);

                ID_tbl = CollectObjectIDs(new FTCircuit((FTKB)null));

                bool changed = await UpdateProjectCircuit(it == 0,
                                                 /* _f132f_ */ null,
                                                 /* _f229d_ */ null,
                                                 /* _f240d_ */ comp_circs,
                                                 references,
                                                 ref_tree,
                                                 ID_tbl,
                                                 circ_pot_tri_cons,
                                                 /* circ */ this.GetAllCircuits(),
                                                 WORK_LOAD, this, null, default(System.Threading.CancellationToken));
                if (!changed)
                    break;
            }
        }
        #endregion

        //
        // Project file
        //

        public struct _s47_ {
            /// <summary>
            /// A label and interval string pair; ReferenceTree keeps these in its _f438a_ list.
            /// </summary>
            public string label;
            public string interval;

            public _s47_(string lbl, string v) {
                label = lbl;
                interval = v;
            }
        }

        /// <summary>
        /// Receives the project, the inserted components and a list of IDs, and returns a success
        /// flag.
        /// </summary>
        public delegate bool AddRelatedComponentsDelegate(FTProject Project, FTCircuit.ComponentList<FTComponent> inserted_comps, System.Collections.Generic.List<long> _f1b4f_);
        /// <summary>
        /// UpdateAutomaticData calls this with a page's components and the IDs RefreshPageLinks
        /// collected for that page.
        /// </summary>
        public delegate void AddRelatedComponentsToUnplacedProjectDelegate(FTProject Project, FTCircuit.ComponentList<FTComponent> comp_copy, System.Collections.Generic.List<long> _f1b4f_);
        /// <summary>
        /// Node of the tree built by CollectReferences: a root node with the "~AttributeTree" text
        /// holds one subtree for the project tree, and for a page outside the tree
        /// FTTreeNode.AddCircuitReferences supplies the tree to continue with.
        /// </summary>
        public class ReferenceTree {
            public string text;
            public string _ff05_;
            public string parent_text;
            public string location;
            public string lang;
            public string _f2ed1_;

            public long ID;

            public System.Collections.Generic.List<FTComponent.ComponentAttribute> Attributes;

            public System.Collections.Generic.List<FTProject._s47_> _f438a_;

            public System.Collections.Generic.List<FTProject.ReferenceTree> SubTrees;

            public FTProject.ReferenceTree ParentNode;

            /// <summary>
            /// Every constructor creates the three lists, so Attributes, _f438a_ and SubTrees are
            /// never null on a new node; this one leaves the strings null and ID at 0, and
            /// CollectReferences returns such a node after a failure.
            /// </summary>
            public ReferenceTree() {
                Attributes = new System.Collections.Generic.List<FTComponent.ComponentAttribute>();
                _f438a_ = new System.Collections.Generic.List<FTProject._s47_>();
                SubTrees = new System.Collections.Generic.List<FTProject.ReferenceTree>();
            }

            /// <summary>
            /// An empty or null descr is stored as null, so readers can test _ff05_ for null alone.
            /// </summary>
            public ReferenceTree(string name, long id, string descr, string _lang) {
                text = name;
                if (!string.IsNullOrEmpty(descr))
                    _ff05_ = descr;
                else
                    _ff05_ = null;

                lang = _lang;
                _f2ed1_ = null;
                location = null;
                ID = id;

                Attributes = new System.Collections.Generic.List<FTComponent.ComponentAttribute>();
                _f438a_ = new System.Collections.Generic.List<FTProject._s47_>();
                SubTrees = new System.Collections.Generic.List<FTProject.ReferenceTree>();
            }

            /// <summary>
            /// Unlike the ID constructor, the tooltip is stored as given, an empty string included,
            /// and ID is always 0.
            /// </summary>
            public ReferenceTree(string name, string tooltip) {
                text = name;
                _ff05_ = tooltip;
                lang = null;
                location = null;
                _f2ed1_ = null;
                ID = 0;

                Attributes = new System.Collections.Generic.List<FTComponent.ComponentAttribute>();
                _f438a_ = new System.Collections.Generic.List<FTProject._s47_>();
                SubTrees = new System.Collections.Generic.List<FTProject.ReferenceTree>();
            }
        }

        #region User defined position numbers

        /// <summary>
        /// Question text for assigning a user defined position number, listing the product criteria
        /// </summary>
        public string _f4399_ {
            get {
                // The criteria list starts with a line break and puts each translated criterion on
                // its own line, indented by two spaces. In the translated question each "|"
                // becomes a line break and "#Attributes#" is replaced by that list. Without a
                // provider or criteria the list is a single line break; a failure while listing
                // keeps the lines already added.
                string attribute_list = System.Environment.NewLine;
                try {
                    if (StaticPosNo != null) {
                        foreach (ValdeVan.FluidTools.FlexList.Base.StaticPosNo.ProductCriterion criterion in StaticPosNo.ProductCriteria) {
                            attribute_list = attribute_list + "  " + SharedResources.TransProg(criterion.Attribute) + System.Environment.NewLine;
                        }
                    }
                }
                catch { }
                return SharedResources.TransProg("~QuestionAssignUserDefinedPosNo").Replace("|", System.Environment.NewLine).Replace("#Attributes#", attribute_list);
            }
        }

        /// <summary>
        /// Assign a user defined position number to the object and all same products
        /// </summary>
        public bool AssignUserPositionNumber(FTObject obj, string posNo, FTCircuit circ, ValdeVan.FluidTools.FlexList.Base.IFlexListObject _f36cd_) {
            try {
                // Returns false unless SharedResources._f3369_ accepts FixedPosNumbers; the
                // provider must also exist with EvaluatePosNo set.
                if (!SharedResources._f3369_(SharedResources._f3363_.FixedPosNumbers)) {
                    return false;
                }
                if (StaticPosNo != null && StaticPosNo.EvaluatePosNo) {
                    // The provider's result maps object IDs to the attribute to write; circ goes
                    // to _f43ab_ as the reference page, so undo buffers are opened only when circ
                    // is not null.
                    System.Collections.Generic.Dictionary<long, ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider.PosNoAttribute> pos_nos = StaticPosNo.IdentifySameProductsToSetUserDefinedPosNo(obj.ID, posNo, _f36cd_);
                    if (pos_nos != null && pos_nos.Count > 0) {
                        return _f43ab_(pos_nos, circ);
                    }
                }
            }
            catch { }
            return false;
        }

        public bool DeterminePositionNumbers(System.Collections.Generic.List<FTComponent> _f881_, ValdeVan.FluidTools.FlexList.Base.IFlexListObject _f36cd_) {
            // Passes null for the lines, which the main overload skips.
            return DeterminePositionNumbers(_f881_, null, _f36cd_);
        }

        public bool DeterminePositionNumbers(System.Collections.Generic.List<FTLine> Lines, ValdeVan.FluidTools.FlexList.Base.IFlexListObject _f36cd_) {
            // Passes null for the components, which the main overload skips.
            return DeterminePositionNumbers(null, Lines, _f36cd_);
        }

        public bool DeterminePositionNumbers(FTObject[] Objects, ValdeVan.FluidTools.FlexList.Base.IFlexListObject _f36cd_) {
            try {
                System.Collections.Generic.List<FTComponent> comps = new System.Collections.Generic.List<FTComponent>();
                System.Collections.Generic.List<FTLine> lines = new System.Collections.Generic.List<FTLine>();
                // Objects are split by type; a null array throws inside the try and gives false,
                // and an array with neither components nor lines returns false without asking the
                // provider.
                foreach (FTObject obj in Objects) {
                    if (obj is FTComponent) {
                        comps.Add(obj as FTComponent);
                    }
                    if (obj is FTLine) {
                        lines.Add(obj as FTLine);
                    }
                }
                if (comps.Count + lines.Count > 0) {
                    return DeterminePositionNumbers(comps, lines, _f36cd_);
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Determine new position numbers for the given components and lines
        /// </summary>
        public bool DeterminePositionNumbers(System.Collections.Generic.List<FTComponent> _f881_, System.Collections.Generic.List<FTLine> Lines, ValdeVan.FluidTools.FlexList.Base.IFlexListObject _f36cd_) {
            try {
                if (!SharedResources._f3369_(SharedResources._f3363_.FixedPosNumbers)) {
                    return false;
                }
                if (StaticPosNo != null && StaticPosNo.EvaluatePosNo) {
                    string pos_attribute = StaticPosNo.AttributeName;
                    System.Collections.Generic.List<long> ids = new System.Collections.Generic.List<long>();
                    if (_f881_ != null) {
                        foreach (FTComponent comp in _f881_) {
                            // Only components with _f9de_ below 1 take part, while every line
                            // does. A non-empty position attribute is blanked on each included
                            // object before the collected IDs go to the provider.
                            if (comp._f9de_ < 1) {
                                ids.Add(comp.ID);
                                if (!string.IsNullOrEmpty(pos_attribute) && !string.IsNullOrEmpty(comp.GetAttributeValue(pos_attribute))) {
                                    comp.SetAttribute(pos_attribute, "", "");
                                }
                            }
                        }
                    }
                    if (Lines != null) {
                        foreach (FTLine line in Lines) {
                            ids.Add(line.ID);
                            if (!string.IsNullOrEmpty(pos_attribute) && !string.IsNullOrEmpty(line.GetAttributeValue(pos_attribute))) {
                                line.SetAttribute(pos_attribute, "", "");
                            }
                        }
                    }

                    // _f43ab_ gets no reference page here, so it writes the attributes without
                    // opening undo buffers.
                    System.Collections.Generic.Dictionary<long, ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider.PosNoAttribute> pos_nos = StaticPosNo.DeterminePositionNumbersFor(ids.ToArray(), _f36cd_);
                    if (pos_nos != null && pos_nos.Count > 0) {
                        return _f43ab_(pos_nos, null);
                    }
                }
            }
            catch { }
            return false;
        }

        #endregion

        /// <summary>
        /// Clean up the project: remove duplicated components and optionally empty pages
        /// </summary>
        /// <param name="remove_empty_pages"></param>
        /// <param name="closed_circs">The pages that were removed</param>
        /// <returns>True if anything was changed</returns>
        public bool CleanUpProject(bool remove_empty_pages, out System.Collections.Generic.List<FTCircuit> closed_circs) {
            // closed_circs is created before anything else, so the caller gets an empty list even
            // when the tree is null or an exception occurs.
            closed_circs = new System.Collections.Generic.List<FTCircuit>();
            try {
                lock (syncRoot) {
                    if (circuit_tree != null) {
                        bool cleaned = false;
                        System.Collections.Generic.HashSet<FTCircuit> empty_circs = new System.Collections.Generic.HashSet<FTCircuit>();
                        // Pass one gathers the designations of placed components (layer above 0,
                        // neither _f3997_ nor _f3994_) on pages without _f2daf_. Pass two treats a
                        // placed _f3994_ component on a _f2db0_ page as a duplicate when its
                        // designation is in that set.
                        System.Collections.Generic.HashSet<string> placed_designations = new System.Collections.Generic.HashSet<string>();

                        foreach (FTCircuit circ in circuit_tree) {
                            if (!circ._f2daf_) {
                                foreach (FTComponent comp in circ.Components) {
                                    if (comp.GraphProps.layer > 0 && !comp._f3997_ && !comp._f3994_) {
                                        placed_designations.Add(comp.designation);
                                    }
                                }
                            }
                        }

                        foreach (FTCircuit circ in circuit_tree) {
                            if (!circ._f2daf_ && circ._f2db0_) {
                                // _f2f44_(false) here and the _f2f46_ call at the end of this
                                // block bracket the work on each page.
                                circ._f2f44_(false);
                                System.Collections.Generic.Dictionary<long, FTComponent> to_delete = new System.Collections.Generic.Dictionary<long, FTComponent>();
                                foreach (FTComponent comp in circ.Components) {
                                    if (comp.GraphProps.layer > 0 && !comp._f3997_ && comp._f3994_ && placed_designations.Contains(comp.designation)) {
                                        to_delete[comp.ID] = comp;
                                    }
                                }

                                // has_duplicates is fixed before the attached-object step widens
                                // to_delete. Components attached to a marked one are added next;
                                // then, on a page with duplicates, every _f3994_ component goes,
                                // otherwise only _f3994_ components with a connector joined to a
                                // component already marked.
                                bool has_duplicates = to_delete.Count > 0;
                                foreach (FTComponent comp in circ.Components) {
                                    if (comp.attached_object != null && to_delete.ContainsKey(comp.attached_object.ID)) {
                                        to_delete[comp.ID] = comp;
                                    }
                                }
                                foreach (FTComponent comp in circ.Components) {
                                    if (comp._f3994_) {
                                        if (has_duplicates) {
                                            to_delete[comp.ID] = comp;
                                        }
                                        else {
                                            foreach (FTConnector conc in comp.GetAllConnectors()) {
                                                if (conc.connection != null && conc.connection.component != null && to_delete.ContainsKey(conc.connection.component.ID)) {
                                                    to_delete[comp.ID] = comp;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                if (to_delete.Count > 0) {
                                    // _f2fb2_(true) runs before the first deletion; after
                                    // deleting, the three _f32c*_ steps run on what remains,
                                    // SetChangedFlag marks this page and the pages depending on
                                    // it, and _f3009_ is called with the clean-up menu text key.
                                    circ._f2fb2_(true);
                                    cleaned = true;
                                    foreach (FTComponent comp in to_delete.Values) {
                                        circ.Delete(comp);
                                    }
                                    circ.Components = FTCircuit._f32c3_(circ.Components, null);
                                    circ.Components = FTCircuit._f32c2_(circ.Components, circ._f132f_, null);
                                    circ.Components = FTCircuit._f32c1_(circ.Components, null);
                                    SetChangedFlag(circ);
                                    circ._f3009_("~MenuItemCleanUpProject", true, false, -1, false, false);
                                }

                                if (remove_empty_pages) {
                                    // A page is empty when none of its components sits on a layer
                                    // above 0 without _f3997_; deleted duplicates are already gone
                                    // when this is counted.
                                    int placed_count = 0;
                                    foreach (FTComponent comp in circ.Components) {
                                        if (comp.GraphProps.layer > 0 && !comp._f3997_) {
                                            placed_count++;
                                        }
                                    }
                                    if (placed_count < 1) {
                                        empty_circs.Add(circ);
                                    }
                                }
                                circ._f2f46_();
                            }
                        }

                        // Empty pages are removed only after the loop over circuit_tree has ended,
                        // so the tree is not changed while it is being enumerated. Each one has
                        // its flags cleared and reset first and is then handed back through
                        // closed_circs.
                        if (remove_empty_pages) {
                            foreach (FTCircuit circ in empty_circs) {
                                cleaned = true;
                                closed_circs.Add(circ);
                                circ._f2f49_ = false;
                                circ.ResetChangedFlag();
                                RemoveCircuitFromTree(circ);
                            }
                        }
                        // The project flag is only raised here, never cleared.
                        if (cleaned) {
                            _f2f49_ = true;
                        }
                        return cleaned;
                    }
                }
            }
            catch { }
            return false;
        }

        #region Circuit states

        /// <summary>
        /// Getters below that loop over pages return true as soon as one page reports the member of
        /// the same name; a missing tree or an exception gives false.
        /// </summary>
        public bool _f2f28_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f28_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f2f29_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f29_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f2f2e_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f2e_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f2f32_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f32_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f2f35_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f35_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f2f34_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f34_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f2f33_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f33_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f2f31_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f31_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f2f2d_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f2d_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f2f2c_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f2c_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// Highest value of all circuits, at least 2
        /// </summary>
        public int GetRequiredKBVersion(FTKB kb) {
            // Starts at 2 and keeps the largest page value. Example: pages needing 1 and 3 give 3;
            // an empty tree, or pages all below 2, give 2. An exception keeps the largest value
            // found so far.
            int result = 2;
            try {
                if (circuit_tree != null) {
                    foreach (FTCircuit circ in circuit_tree) {
                        int value = circ.GetRequiredKBVersion(kb);
                        if (value > result)
                            result = value;
                    }
                }
            }
            catch { }
            return result;
        }

        public bool _f439f_ {
            get {
                try {
                    // True when the provider differs from its defaults, when the root node has
                    // _f2f37_ without _f432b_, or when a direct child node of the root has
                    // _f2f37_; deeper folders are not checked here.
                    if (StaticPosNo != null && !StaticPosNo.HasDefaultSettings()) {
                        return true;
                    }
                    // circuit_tree is used here before it is checked for null. A null tree ends in the
                    // catch and returns false.
                    if (circuit_tree._f2f37_ && !circuit_tree._f432b_) {
                        return true;
                    }
                    if (circuit_tree != null && circuit_tree.TreeNodes != null) {
                        foreach (FTTreeNode node in circuit_tree.TreeNodes) {
                            if (node._f2f37_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f2f38_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f38_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f2f3c_ {
            get {
                try {
                    // Checked only when _f4381_ is set; each page is tested with the current
                    // delimiter _f4380_.
                    if (_f4381_ && circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f3c_(_f4380_)) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f2f39_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f39_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f2f3a_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f3a_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f2f3b_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f3b_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f330a_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f330a_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f2f3e_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f3e_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f2f3d_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2f3d_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        public bool _f43a0_ {
            get {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            // Unlike the other getters, this one reads each page's _f2dc7_.
                            if (circ._f2dc7_) return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// Time of the last reset of the changed flag
        /// </summary>
        public System.DateTime _f43a1_ { get; set; }

        /// <summary>
        /// Has no try block, so an exception during enumeration reaches the caller, unlike the
        /// state getters above.
        /// </summary>
        public bool _f43a2_() {
            if (circuit_tree != null) {
                foreach (FTCircuit circ in circuit_tree) {
                    if (circ._f2ecf_) return true;
                }
            }
            return false;
        }

        #endregion

        #region References

        /// <summary>
        /// Collect the IDs of all objects in the project and the reference circuit
        /// </summary>
        public System.Collections.Hashtable CollectObjectIDs(FTCircuit ref_circ) {
            lock (syncRoot) {
                // The capacity of 10000 is only the starting size. The tree's IDs go in first; the
                // reference page is collected only if its own ID is not yet present, so a page
                // already reached through the tree is not collected twice. A null ref_circ throws
                // after the tree was collected, and the partial table is returned.
                System.Collections.Hashtable ID_tbl = new System.Collections.Hashtable(10000);
                try {
                    if (circuit_tree != null) {
                        circuit_tree.CollectObjectIDs(ID_tbl);
                    }
                    if (!ID_tbl.Contains(ref_circ.ID)) {
                        ref_circ.CollectObjectIDs(ID_tbl);
                    }
                }
                catch { }
                return ID_tbl;
            }
        }

        /// <summary>
        /// Build the reference tree and the references of the project and the given circuit
        /// </summary>
        public void CollectReferences(FTCircuit circ, out FTProject.ReferenceTree ref_tree, out FTObject.ReferenceDictionary references, bool add_components, bool add_connectors, bool add_lines, bool add_attributes, bool add_attrib_links, bool add_labels, bool hierarchial_component_view, bool add_local_references, bool _f31_ = false) {
            lock (syncRoot) {
                try {
                    references = new FTObject.ReferenceDictionary();
                    // The root node uses the translated "~AttributeTree" text with ID 0; the
                    // project tree adds one subtree under it.
                    ref_tree = new FTProject.ReferenceTree(SharedResources.TransProg("~AttributeTree"), 0, null, null);
                    if (circuit_tree != null) {
                        bool added;
                        ref_tree.SubTrees.Add(circuit_tree.AddReferences(circ, this, circuit_tree.text, references, out added, add_components, add_connectors, add_lines, add_attributes, add_attrib_links, add_labels, hierarchial_component_view, add_local_references, _f31_));
                    }
                    // circ is collected on its own when it is not part of the tree;
                    // AddCircuitReferences returns the reference tree to continue with, which
                    // replaces ref_tree. The empty helper page of UpdateAutomaticData always takes
                    // this path.
                    if (circuit_tree == null || !_f2e71_(circ)) {
                        ref_tree = FTTreeNode.AddCircuitReferences(circ, this, "", references, ref_tree, add_local_references, add_components, add_connectors, add_lines, add_attributes, add_attrib_links, add_labels, hierarchial_component_view, null, _f31_);
                    }
                    return;
                }
                catch { }
                // After an exception both out values are reset: references becomes null and
                // ref_tree an empty node, so callers must handle a null dictionary.
                references = null;
                ref_tree = new FTProject.ReferenceTree();
            }
        }

        #endregion

        /// <summary>
        /// Update text links/update auto-links
        /// </summary>
        /// <param name="_f187a_"></param>
        public void UpdateTextLinks(FTKB _f187a_) {
            try {
                if (circuit_tree != null) {
                    // Each page gets its own update flag starting at true; the try surrounds the
                    // loop, so an error skips all remaining pages.
                    foreach (FTCircuit circ in circuit_tree) {
                        bool update = true;
                        bool links_changed;
                        bool layer_changed;
                        bool first_done_break;
                        FTCircuit.UpdateTextLinks(circ.Components, circ, this, null, _f187a_, out links_changed, out layer_changed, out first_done_break, ref update, null);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Make all circuit file names unique
        /// </summary>
        public void MakeCircuitFileNamesUnique() {
            try {
                if (circuit_tree != null) {
                    // names_tbl first collects every name in lowercase, so new names also avoid
                    // names of pages that come later; names_tbl2 tracks names already kept during
                    // the walk, so the first page with a name keeps it and later ones are renamed.
                    System.Collections.Hashtable names_tbl = new System.Collections.Hashtable();
                    foreach (FTCircuit circ in circuit_tree) {
                        string name_key = circ.file_name.ToLowerInvariant();
                        if (!names_tbl.ContainsKey(name_key))
                            names_tbl.Add(name_key, circ);
                    }

                    System.Collections.Hashtable names_tbl2 = new System.Collections.Hashtable();
                    foreach (FTCircuit circ in circuit_tree) {
                        string name_key = circ.file_name.ToLowerInvariant();
                        if (!names_tbl2.ContainsKey(name_key)) {
                            names_tbl2.Add(name_key, circ);
                        }
                        else {
                            // The project flag is set only when a rename actually happens.
                            _f2f49_ = true;

                            // Appends _1, _2 and so on before the extension until the lowercase
                            // result is unused in names_tbl. Example: two "Main.circ" pages while
                            // "main_1.circ" exists: the second becomes "Main_2.circ". The new name
                            // joins both tables, so later duplicates skip it too.
                            int nr = 1;
                            string new_file_name, new_file_name_key;
                            do {
                                new_file_name = System.IO.Path.GetFileNameWithoutExtension(circ.file_name) + "_" + nr.ToString() + System.IO.Path.GetExtension(circ.file_name);
                                new_file_name_key = new_file_name.ToLowerInvariant();
                                nr++;
                            } while (names_tbl.ContainsKey(new_file_name_key));

                            circ.file_name = new_file_name;
                            names_tbl2.Add(new_file_name_key, circ);
                            names_tbl.Add(new_file_name_key, circ);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Reload a circuit from a given file
        /// </summary>
        /// <param name="circ"></param>
        /// <param name="file_name"></param>
        /// <returns></returns>
        public bool ReloadCircuit(FTCircuit circ, string file_name, FTKB _f132f_) {
            if (circuit_tree != null) {
                int pos;
                // The page is taken out of its folder, the first page still in the tree whose name
                // matches file_name (ignoring case) is removed, and circ goes back at its old
                // index, or at the end when the folder has shrunk below it. A page not found in
                // the tree gives false and nothing changes.
                FTTreeNode par = circuit_tree.FindFolderAndIndex(circ, out pos);
                if (par != null) {
                    par.Circuits.Remove(circ);

                    RemoveFileFromTree(file_name);

                    if (pos <= par.Circuits.Count)
                        par.Circuits.Insert(pos, circ);
                    else
                        par.Circuits.Add(circ);

                    // circ is not null here, because FindFolderAndIndex found it in the tree.
                    return (circ != null);
                }
            }
            return false;
        }
        public bool ReloadCircuit(FTCircuit old_circ, FTCircuit _f4983_, FTKB _f132f_) {
            int pos;
            // Puts _f4983_ at old_circ's index in the same folder after removing old_circ and,
            // through RemoveFileFromTree, the first page with the old file name; the result tells
            // only whether _f4983_ was non-null.
            FTTreeNode par = circuit_tree.FindFolderAndIndex(old_circ, out pos);
            if (par != null) {
                par.Circuits.Remove(old_circ);

                RemoveFileFromTree(old_circ.file_name);

                par.Circuits.Insert(pos, _f4983_);

                return (_f4983_ != null);
            }
            return false;
        }
        public bool ReloadCircuit(string _f1d3a_, string _f17b8_, FTKB _f132f_) {
            // Matches the page by file name ignoring case and returns right after changing the
            // tree, so the foreach never continues over a modified collection.
            foreach (FTCircuit circ in circuit_tree) {
                if (_f1d3a_.ToUpperInvariant() == circ.file_name.ToUpperInvariant()) {
                    // remove
                    int pos;
                    FTTreeNode par = circuit_tree.FindFolderAndIndex(circ, out pos);
                    if (par != null) {
                        par.Circuits.Remove(circ);

                        RemoveFileFromTree(_f1d3a_);

                        // insert
                        XMLInOut xml_io = new XMLInOut(_f132f_);
                        // The new file is read relative to the project's directory; if reading
                        // yields nothing, an FTCircuit built from the path and knowledge base
                        // takes its place, so new_circ is never null at the insert.
                        FTCircuit new_circ = xml_io.ReadCircuitFile(_f17b8_, System.IO.Path.GetDirectoryName(file_name));
                        if (new_circ == null)
                            new_circ = new FTCircuit(_f17b8_, _f132f_);

                        // check insert
                        if (new_circ != null) {
                            par.Circuits.Insert(pos, new_circ);
                        }

                        return (new_circ != null);
                    }
                }
            }
            return false;
        }
        public bool ReloadCircuit(string file_name, FTKB _f132f_) {
            // Reloads a file in place: the same name finds the old page and is read as the new
            // one.
            return ReloadCircuit(file_name, file_name, _f132f_);
        }

        /// <summary>
        /// Remove a file from the tree
        /// </summary>
        /// <param name="file_name"></param>
        /// <returns></returns>
        public bool RemoveFileFromTree(string file_name) {
            if (circuit_tree != null) {
                foreach (FTCircuit circ in circuit_tree) {
                    // File names are compared upper-cased, so case is ignored; only the first
                    // match is removed, and returning right away ends the enumeration before it
                    // sees the change.
                    if (file_name.ToUpperInvariant() == circ.file_name.ToUpperInvariant()) {
                        circuit_tree.RemoveCircuitFromTree(circ);
                        return true;
                    }
                }
            }
            return (false);
        }

        /// <summary>
        /// Remove a file from the tree
        /// </summary>
        /// <param name="circ"></param>
        /// <returns></returns>
        public bool RemoveCircuitFromTree(FTCircuit circ) {
            // A page is removed only when the tree contains it and added only when it does not, so
            // these methods never add the same page twice.
            return circuit_tree != null && _f2e71_(circ) && circuit_tree.RemoveCircuitFromTree(circ);
        }

        /// <summary>
        /// Add a file to the tree
        /// </summary>
        /// <param name="circ"></param>
        /// <returns></returns>
        public bool AddCircuitToTree(FTCircuit circ) {
            return circuit_tree != null && !_f2e71_(circ) && circuit_tree.AddCircuitToTree(circ);
        }

        /// <summary>
        /// Remove a folder from the tree
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool RemoveFolder(FTTreeNode node) {
            // Folder membership is checked with the tree's _f4365_(node, true) before the tree's
            // own remove or add runs.
            return circuit_tree != null && circuit_tree._f4365_(node, true) && circuit_tree.RemoveFolder(node);
        }

        /// <summary>
        /// Add a folder
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool AddFolder(FTTreeNode node) {
            return circuit_tree != null && !circuit_tree._f4365_(node, true) && circuit_tree.AddFolder(node);
        }

        /// <summary>
        /// Collect an ID/circuit dictionary for all components and lines of all circuits
        /// </summary>
        public System.Collections.Generic.Dictionary<long, FTCircuit> GetObjectCircuits() {
            // Maps component IDs, and the IDs of lines reached through their connectors, to the
            // page holding them; an ID seen on two pages keeps the later page in tree order. An
            // exception leaves the map as filled so far.
            var circ_dict = new System.Collections.Generic.Dictionary<long, FTCircuit>(10000);
            lock (syncRoot)
            {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            foreach (FTComponent comp in circ.Components) {
                                circ_dict[comp.ID] = circ;
                                foreach (FTConnector conc in comp.GetAllConnectors()) {
                                    if (conc.line != null)
                                        circ_dict[conc.line.ID] = circ;
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            return circ_dict;
        }

        /// <summary>
        /// Collect an ID/circuit dictionary for all circuits, only for components not connectors and lines
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.Dictionary<long, FTCircuit> GetComponentCircuits() {
            // Like GetObjectCircuits but without lines; UpdateAutomaticData builds it once as
            // comp_circs.
            System.Collections.Generic.Dictionary<long, FTCircuit> circ_dict = new System.Collections.Generic.Dictionary<long, FTCircuit>(10000);
            lock (syncRoot) {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            foreach (FTComponent comp in circ.Components) {
                                circ_dict[comp.ID] = circ;
                            }
                        }
                    }
                }
                catch { }
            }
            return circ_dict;
        }

        public System.Collections.Generic.Dictionary<long, FTComponent> GetAllComponentIDs() {
            // The indexer overwrites, so for a repeated ID the later component in tree order wins.
            System.Collections.Generic.Dictionary<long, FTComponent> ID_components = new System.Collections.Generic.Dictionary<long, FTComponent>(10000);
            lock (syncRoot) {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            foreach (FTComponent comp in circ.Components) {
                                ID_components[comp.ID] = comp;
                            }
                        }
                    }
                }
                catch { }
            }
            return ID_components;
        }

        public System.Collections.Generic.Dictionary<long, FTLine> GetAllLineIDs() {
            // A line reached through several connectors is stored once under its ID.
            System.Collections.Generic.Dictionary<long, FTLine> ID_lines = new System.Collections.Generic.Dictionary<long, FTLine>(10000);
            lock (syncRoot) {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            foreach (FTComponent comp in circ.Components) {
                                foreach (FTConnector conc in comp.GetAllConnectors()) {
                                    if (conc.line != null)
                                        ID_lines[conc.line.ID] = conc.line;
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            return ID_lines;
        }

        public System.Collections.Generic.List<FTComponent> _f43a8_() {
            // Unlike GetAllComponentIDs, this keeps every component in tree order without merging
            // equal IDs.
            System.Collections.Generic.List<FTComponent> ID_components = new System.Collections.Generic.List<FTComponent>(10000);
            lock (syncRoot) {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            foreach (FTComponent comp in circ.Components) {
                                ID_components.Add(comp);
                            }
                        }
                    }
                }
                catch { }
            }
            return ID_components;
        }

        #region -------------------- Components for position number changes -------------------

        /// <summary>
        /// Change the data of all components/lines to assign new position numbers
        /// </summary>
        /// <param name="changes"></param>
        /// <param name="set_undo"></param>
        /// <param name="reference_undo_circ"></param>
        /// <param name="set_undo_for_ref_circ"></param>
        /// <returns></returns>
        public bool ApplyPositionNumberChanges(System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider.PosNoAttribute>> changes, bool force_pos_no_text,
                                bool set_undo, FTCircuit reference_undo_circ, bool set_undo_for_ref_circ) {
            try {

                // done_circs collects IDs of pages where an attribute was actually written or
                // removed; it decides the return value, which pages get flagged and which keep
                // their undo buffers.
                System.Collections.Generic.HashSet<long> done_circs = new System.Collections.Generic.HashSet<long>();
                if (changes != null && changes.Count > 0) {
                    System.Collections.Generic.HashSet<FTCircuit> used_circs = new System.Collections.Generic.HashSet<FTCircuit>();
                    lock (syncRoot) {
                        // These helpers take syncRoot again, which works because the lock is
                        // re-entrant on the same thread. IDs missing from ID_circs are skipped
                        // below.
                        System.Collections.Generic.Dictionary<long, FTComponent> ID_components = GetAllComponentIDs();
                        System.Collections.Generic.Dictionary<long, FTLine> ID_Lines = GetAllLineIDs();
                        System.Collections.Generic.Dictionary<long, FTCircuit> ID_circs = GetObjectCircuits();
                        System.Collections.Generic.Dictionary<FTCircuit, bool> was_valid = new System.Collections.Generic.Dictionary<FTCircuit, bool>();

                        foreach (System.Collections.Generic.KeyValuePair<long, System.Collections.Generic.List<ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider.PosNoAttribute>> kvp in changes) {
                            long ID = kvp.Key;
                            // find component
                            if (ID_circs.ContainsKey(ID)) {
                                FTCircuit circ = ID_circs[ID];
                                // The first change on a page records what _f2f44_(false) returned,
                                // flags the page and, when set_undo applies to it, opens an undo
                                // buffer with _f2fb2_(); later changes on the same page skip all
                                // of this.
                                if (!used_circs.Contains(circ)) {
                                    if (!was_valid.ContainsKey(circ)) {
                                        was_valid[circ] = circ._f2f44_(false);

                                        circ.SetChangedFlag();
                                    }

                                    used_circs.Add(circ);

                                    // make undo buffer
                                    if (set_undo && (circ != reference_undo_circ || set_undo_for_ref_circ)) {
                                        circ._f2fb2_();
                                    }
                                }
                                System.Collections.Generic.List<FTCircuit.AutoAttributeDisplay> auto_attributes = circ.FindCircuitAutoAttributeDisplay(this);

                                if (auto_attributes != null && StaticPosNo != null && !string.IsNullOrEmpty(StaticPosNo.AttributeName)) {
                                    foreach (FTCircuit.AutoAttributeDisplay item in auto_attributes) {
                                        if (item._f2e_ == StaticPosNo.AttributeName) {
                                            _ = item.pos;
                                            break;
                                        }
                                    }
                                }

                                System.Collections.Generic.List<ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider.PosNoAttribute> attributes_to_set = kvp.Value;

                                {
                                    FTCircuit ref_circ;
                                    // Components are looked up in the prebuilt table first and by
                                    // a full search otherwise; when no component matches, the ID
                                    // is tried as a line.
                                    FTComponent comp = ID_components.ContainsKey(ID) ? ID_components[ID] : FindComponent(ID, out ref_circ);
                                    if (comp != null) {
                                        // change_count gets a fresh value from
                                        // SharedResources.NewConnectId for each component reached,
                                        // even when no attribute ends up different.
                                        comp.change_count = SharedResources.NewConnectId;

                                        FTComponent.ComponentAttribute old_pos_attribute = null;
                                        FTComponent.ComponentAttribute new_pos_attribute = null;
                                        foreach (ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider.PosNoAttribute attribute in attributes_to_set) {
                                            // A null value removes the attribute and keeps it in
                                            // old_pos_attribute; a later entry in the same list
                                            // that writes an attribute then takes over the old ID
                                            // and, if it has none, the old _f3970_. Example:
                                            // removing "Pos" and then setting "Pos" to "12" leaves
                                            // "Pos" with its old ID and old _f3970_.
                                            if (attribute.Value == null) {   // delete attribute
                                                old_pos_attribute = comp._f34ec_(attribute.Name);

                                                if (comp._f3516_(attribute.Name)) {
                                                    done_circs.Add(circ.ID);
                                                }
                                            }
                                            else {
                                                // A write happens only when value or comment differ,
                                                // so writing the same number again does not mark the
                                                // page as done.
                                                if (comp.GetAttributeValue(attribute.Name) != attribute.Value || comp._f3519_(attribute.Name) != attribute.Comment) {
                                                    comp.SetAttribute(attribute.Name, attribute.Value, attribute.Comment);
                                                    done_circs.Add(circ.ID);
                                                }

                                                new_pos_attribute = comp._f34ec_(attribute.Name);

                                                if (old_pos_attribute != null) {
                                                    new_pos_attribute.ID = old_pos_attribute.ID;
                                                    if (old_pos_attribute._f3970_ != null && new_pos_attribute != null) {
                                                        // preserve old position
                                                        if (new_pos_attribute._f3970_ == null) {
                                                            new_pos_attribute._f3970_ = old_pos_attribute._f3970_;
                                                            old_pos_attribute._f3970_ = null;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else {
                                        FTCircuit ref_circ2;
                                        // Lines follow the same remove-then-write rule as
                                        // components.
                                        FTLine line = ID_Lines.ContainsKey(ID) ? ID_Lines[ID] : _ff5a_(ID, out ref_circ2);
                                        if (line != null) {

                                            FTComponent.ComponentAttribute old_pos_attribute = null;
                                            FTComponent.ComponentAttribute new_pos_attribute = null;
                                            foreach (ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider.PosNoAttribute attribute in attributes_to_set) {
                                                if (attribute.Value == null) {   // delete attribute
                                                    old_pos_attribute = line._f34ec_(attribute.Name);

                                                    if (line._f3516_(attribute.Name)) {
                                                        done_circs.Add(circ.ID);
                                                    }
                                                }
                                                else {
                                                    if (line.GetAttributeValue(attribute.Name) != attribute.Value || line._f3519_(attribute.Name) != attribute.Comment) {
                                                        line.SetAttribute(attribute.Name, attribute.Value, attribute.Comment);
                                                        done_circs.Add(circ.ID);
                                                    }

                                                    new_pos_attribute = line._f34ec_(attribute.Name);

                                                    if (old_pos_attribute != null) {
                                                        new_pos_attribute.ID = old_pos_attribute.ID;
                                                        if (old_pos_attribute._f3970_ != null && new_pos_attribute != null) {
                                                            // preserve old position
                                                            if (new_pos_attribute._f3970_ == null) {
                                                                new_pos_attribute._f3970_ = old_pos_attribute._f3970_;
                                                                old_pos_attribute._f3970_ = null;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        FTCircuit securing_circ = reference_undo_circ;
                        // With set_undo_for_ref_circ the reference page's undo step is closed
                        // first, so it becomes securing_circ, the step the other pages link to.
                        if (set_undo_for_ref_circ && reference_undo_circ != null) { reference_undo_circ._f3009_("~ActionRenumberPositionNumbers", true, false, -1, false, false); }

                        // For each used page: if something was written, SetChangedFlag marks it
                        // and its dependent pages, the first undo step becomes securing_circ and
                        // later ones pass its _f3011_, and _f2f46_ runs only where _f2f44_(false)
                        // had returned false. Untouched pages release the undo buffer opened for
                        // them.
                        foreach (FTCircuit circ in used_circs) {
                            if (done_circs.Contains(circ.ID)) {
                                SetChangedFlag(circ);

                                if (set_undo && (circ != reference_undo_circ || set_undo_for_ref_circ)) {
                                    if (securing_circ == null) {
                                        circ._f3009_("~ActionRenumberPositionNumbers", true, false, -1, false, false);
                                        securing_circ = circ;
                                    }
                                    else {
                                        circ._f3009_("~ActionRenumberPositionNumbers", true, false, securing_circ._f3011_, false, false);
                                    }
                                }

                                if (!was_valid[circ])
                                    circ._f2f46_();
                            }
                            else if (set_undo) {
                                circ._f3012_();   // release reference to undo if not used
                            }
                        }
                    }
                    // The project flag is set whenever changes were supplied, even if no attribute
                    // ended up different; the return value tells whether any did.
                    _f2f49_ = true;

                    return (done_circs.Count > 0);
                }
            }
            catch {
            }
            return (false);
        }

        /// <summary>
        /// Change the data of all components/lines to assign new position numbers
        /// </summary>
        /// <param name="posNoToAssign"></param>
        public bool _f43ab_(System.Collections.Generic.Dictionary<long, ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider.PosNoAttribute> posNoToAssign, FTCircuit reference_undo_circ) {
            // Wraps each attribute in a one-element list. Undo buffers are opened only when
            // reference_undo_circ is given, and never for that page itself, since
            // set_undo_for_ref_circ is false.
            System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider.PosNoAttribute>> changes = new System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider.PosNoAttribute>>();
            foreach (long key in posNoToAssign.Keys) {
                changes[key] = new System.Collections.Generic.List<ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider.PosNoAttribute>() { posNoToAssign[key] };
            }
            return ApplyPositionNumberChanges(changes, false, reference_undo_circ != null, reference_undo_circ, false);
        }

        #endregion

        #region Modification Flags

        /// <summary>
        /// Collect the IDs of all changed objects with their circuits
        /// </summary>
        /// <param name="changed_circ"></param>
        /// <returns></returns>
        public System.Collections.Generic.Dictionary<long, FTCircuit> GetChangedIDCircuits(FTCircuit changed_circ) {
            System.Collections.Generic.Dictionary<long, FTCircuit> ID_circs = new System.Collections.Generic.Dictionary<long, FTCircuit>(10000);
            lock (syncRoot) {
                try {
                    if (circuit_tree != null) {
                        System.Collections.Generic.Dictionary<long, long> components_ID_PAO = new System.Collections.Generic.Dictionary<long, long>();
                        System.Collections.Generic.List<FTConnector> last_components = new System.Collections.Generic.List<FTConnector>();

                        // With changed_circ null every page is scanned; otherwise only
                        // changed_circ and pages whose Changed is true. Each changed component
                        // adds its ID, its attributes, its connectors, their lines and the lines'
                        // attributes, all mapped to the page; the page's RemovedIDs are added as
                        // well.
                        foreach (FTCircuit circ in circuit_tree) {
                            if (changed_circ == null || changed_circ == circ || circ.Changed) {
                                foreach (FTComponent comp in circ.Components) {
                                    if (comp.changed) {
                                        ID_circs[comp.ID] = circ;

                                        if (components_ID_PAO.ContainsKey(comp.ID)) {
                                            ID_circs[components_ID_PAO[comp.ID]] = circ;
                                        }
                                        // notify all attributes as changed
                                        foreach (FTComponent.ComponentAttribute att in comp.AllAttributes) {
                                            ID_circs[att.ID] = circ;
                                        }
                                        foreach (FTConnector conc in comp.GetAllConnectors(last_components)) {
                                            ID_circs[conc.ID] = circ;
                                            if (conc.line != null) {
                                                ID_circs[conc.line.ID] = circ;
                                                // notify all attributes as changed
                                                foreach (FTComponent.ComponentAttribute att in conc.line.AllAttributes) {
                                                    ID_circs[att.ID] = circ;
                                                }
                                            }
                                        }
                                    }
                                }

                                // deleted objects
                                foreach (long ID in circ.Components.RemovedIDs) {
                                    ID_circs[ID] = circ;
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            return ID_circs;
        }

        /// <summary>
        /// Returns true if any circuit in the project has changed
        /// </summary>
        /// <returns></returns>
        public bool Changed() {
            // True as soon as one page has Changed set.
            lock (syncRoot) {
                try {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ.Changed) return true;
                        }
                    }
                }
                catch { }
            }
            return false;
        }

        /// <summary>
        /// Set the change flags for the project
        /// </summary>
        /// <param name="changed_circ"></param>
        /// <returns></returns>
        public void SetChangedFlag(FTCircuit changed_circ) {
            if (circuit_tree != null) {
                if (changed_circ != null) {
                    // GetDependentCircs reads each page's RemovedIDs through GetChangedIDCircuits,
                    // so RemovedIDs is cleared for every page only after the dependent pages are
                    // known. A null changed_circ flags the whole tree instead and leaves
                    // RemovedIDs untouched.
                    System.Collections.Generic.Dictionary<long, bool> circ_ids = GetDependentCircs(changed_circ);
                    if (circ_ids != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ_ids.ContainsKey(circ.ID))
                                circ.SetChangedFlag();

                            circ.Components.RemovedIDs.Clear();
                        }
                    }
                }
                else {
                    circuit_tree.SetChangedFlag();
                }
            }
        }

        /// <summary>
        /// Determine the IDs of all circuits depending on the changes
        /// </summary>
        /// <param name="changed_circ"></param>
        /// <returns></returns>
        public System.Collections.Generic.Dictionary<long, bool> GetDependentCircs(FTCircuit changed_circ) {
            // Builds, keyed by page ID, the pages to refresh after a change, from the map of
            // changed IDs to pages: pages of grouped potential targets, pages whose linked texts
            // point at changed IDs, cable pages sharing a changed cable's DefaultText, pages with
            // tables or lists, pages of cables whose _e16b_ owner changed, and pages whose
            // connected components changed.
            System.Collections.Generic.Dictionary<long, bool> ID_circs = new System.Collections.Generic.Dictionary<long, bool>();
            lock (syncRoot) {
                try {
                    if (circuit_tree != null) {
                        System.Collections.Generic.Dictionary<long, FTCircuit> orig_circ_from_id = GetChangedIDCircuits(changed_circ);

                        System.Collections.Generic.Dictionary<string, long> cable_indicating_components = new System.Collections.Generic.Dictionary<string, long>();
                        System.Collections.Generic.Dictionary<long, long> connected_change_counts = new System.Collections.Generic.Dictionary<long, long>();
                        // connected_change_counts keys on the _f9de_ target of each changed
                        // component and keeps its change_count for the comparison in the last
                        // pass. cable_indicating_components maps each changed cable's DefaultText
                        // to its component ID, later components overwriting earlier ones.
                        foreach (FTCircuit circ in circuit_tree) {
                            foreach (FTComponent comp in circ.Components) {
                                // store target components of connected components
                                if (comp.changed && comp._f9de_ > 0)
                                    connected_change_counts[comp._f9de_] = comp.change_count;

                                // remember changed cables by their indicating designation
                                if (comp.changed && comp.Cable != null && !string.IsNullOrEmpty(comp.Cable.DefaultText))
                                    cable_indicating_components[comp.Cable.DefaultText] = comp.ID;
                            }
                        }

                        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<long>> comps_by_attribute = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<long>>();
                        foreach (FTCircuit circ in circuit_tree) {
                            foreach (FTComponent comp in circ.Components) {
                                // Components sharing the same comment of FTConst.PotentialTarget are
                                // grouped. If any member of a group has a known page, that page is
                                // flagged. Components with _f35c2_ set are also added to the
                                // changed map.
                                if (comp._f35c2_) {
                                    string ID = comp._f3519_(FTConst.PotentialTarget);
                                    if (!string.IsNullOrEmpty(ID)) {
                                        if (!comps_by_attribute.ContainsKey(ID)) {
                                            comps_by_attribute.Add(ID, new System.Collections.Generic.List<long>(1));
                                        }
                                        comps_by_attribute[ID].Add(comp.ID);
                                        orig_circ_from_id[comp.ID] = circ;
                                    }
                                }
                            }
                        }
                        foreach (string ID in comps_by_attribute.Keys) {
                            foreach (long cbl_1 in comps_by_attribute[ID]) {
                                foreach (long cbl_2 in comps_by_attribute[ID]) {
                                    if (orig_circ_from_id.ContainsKey(cbl_2)) {
                                        FTCircuit circ = orig_circ_from_id[cbl_2];
                                        if (circ != null && !ID_circs.ContainsKey(circ.ID))
                                        {
                                            ID_circs[circ.ID] = true;
                                        }
                                    }
                                }
                            }
                        }

                        foreach (FTCircuit circ in circuit_tree) {
                            if (!ID_circs.ContainsKey(circ.ID)) {
                                bool found = false;
                                foreach (FTComponent comp in circ.Components) {
                                    // A page not yet flagged is flagged when a linked text box on
                                    // it lists a changed ID in LinkIds; the search on that page
                                    // stops at the first hit.
                                    if (comp.ClassType == FTObject.ObjectType.Text && comp.GraphProps.text_box != null && comp.GraphProps.text_box.IsLinkedText && comp.GraphProps.text_box.LinkIds != null) {
                                        foreach (long linked_id in comp.GraphProps.text_box.LinkIds) {
                                            if (orig_circ_from_id.ContainsKey(linked_id)) {
                                                ID_circs[circ.ID] = true;
                                                found = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (found)
                                        break;
                                }
                            }
                        }

                        // comp_deps maps a component ID to the IDs it depends on, such as cable
                        // extension cables, cable wires, terminals and voltage supply sources. It
                        // is searched below to a depth of 10. Cable extensions are the objects
                        // with cable-bundle data (_e16b_), voltage supplies those with terminal
                        // data (_e165_); a list whose scope is _ec2_ shows the current drawing only.
                        System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<long>> comp_deps = new System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<long>>();
                        // cab_comp_ID_dict maps each cable _fd4a_ listed by an _e16b_ object back
                        // to that object's ID, so the last pass can flag the page of a component
                        // whose ID is such a cable while its owner changed.
                        System.Collections.Generic.Dictionary<long, long> cab_comp_ID_dict = new System.Collections.Generic.Dictionary<long, long>();
                        foreach (FTCircuit circ in circuit_tree) {
                            foreach (FTComponent comp in circ.Components) {
                                if (comp.ClassType == FTObject.ObjectType._e16b_ && comp._e16b_ != null && comp._e16b_.cables != null) {
                                    if (!comp_deps.ContainsKey(comp.ID))
                                        comp_deps[comp.ID] = new System.Collections.Generic.List<long>(comp._e16b_.cables.Count);
                                    System.Collections.Generic.List<long> cond_deps = comp_deps[comp.ID];

                                    foreach (FTComponent.HarnessInfo.HarnessCable cable in comp._e16b_.cables) {
                                        if (cable._fd4a_ > 0) {
                                            cond_deps.Add(cable._fd4a_);
                                            cab_comp_ID_dict[cable._fd4a_] = comp.ID;
                                        }
                                    }
                                }
                                if (comp.ClassType == FTObject.ObjectType.Cable && comp.Cable != null) {
                                    // A cable whose DefaultText matches a changed cable's text
                                    // flags its page right away, before its dependencies are
                                    // recorded.
                                    if (!string.IsNullOrEmpty(comp.Cable.DefaultText) && cable_indicating_components.ContainsKey(comp.Cable.DefaultText)) {
                                        ID_circs[circ.ID] = true;
                                    }

                                    if (!comp_deps.ContainsKey(comp.ID))
                                        comp_deps[comp.ID] = new System.Collections.Generic.List<long>(comp.Cable.wires.Count);
                                    System.Collections.Generic.List<long> cond_deps = comp_deps[comp.ID];
                                    if (comp.Cable.wires != null) {
                                        foreach (FTComponent.CableInfo.CableWireEntry cond in comp.Cable.wires) {
                                            if (cond.EndId > 0)
                                                cond_deps.Add(cond.EndId);
                                            if (cond.StartId > 0)
                                                cond_deps.Add(cond.StartId);
                                        }
                                    }

                                    if (comp.Cable.MainWire != null) {
                                        if (comp.Cable.MainWire.EndId > 0)
                                            cond_deps.Add(comp.Cable.MainWire.EndId);
                                        if (comp.Cable.MainWire.StartId > 0)
                                            cond_deps.Add(comp.Cable.MainWire.StartId);
                                    }
                                }
                                if (comp.ClassType == FTObject.ObjectType.TerminalStrip && comp.TerminalStrip != null && comp.TerminalStrip.terminals != null) {
                                    if (!comp_deps.ContainsKey(comp.ID))
                                        comp_deps[comp.ID] = new System.Collections.Generic.List<long>(comp.TerminalStrip.terminals.Length);
                                    System.Collections.Generic.List<long> terms_deps = comp_deps[comp.ID];
                                    foreach (FTComponent.TerminalStripInfo.TerminalEntry term in comp.TerminalStrip.terminals) {
                                        if (term._fd4a_ > 0) {
                                            terms_deps.Add(term._fd4a_);
                                        }
                                    }
                                }
                                if (comp.ClassType == FTObject.ObjectType._e165_ && comp._e165_ != null) {
                                    // Only ends with an ID above 0 are recorded; an object with
                                    // neither gets no entry.
                                    if (comp._e165_._f34ff_._f110e_ > 0 || comp._e165_._f34fe_._f110e_ > 0) {
                                        if (!comp_deps.ContainsKey(comp.ID))
                                            comp_deps[comp.ID] = new System.Collections.Generic.List<long>(2);
                                        System.Collections.Generic.List<long> volt_deps = comp_deps[comp.ID];
                                        if (comp._e165_._f34ff_._f110e_ > 0)
                                            volt_deps.Add(comp._e165_._f34ff_._f110e_);
                                        if (comp._e165_._f34fe_._f110e_ > 0)
                                            volt_deps.Add(comp._e165_._f34fe_._f110e_);
                                    }
                                }
                            }
                        }

                        // The last pass visits only pages not yet flagged. A table with a CableMap
                        // or TerminalAssignmentDiagram flags its page when DependsOnChangedIDs
                        // finds a changed ID in the chain from its component ID; each break leaves
                        // the page's component loop once the page is flagged.
                        foreach (FTCircuit circ in circuit_tree) {
                            if (!ID_circs.ContainsKey(circ.ID)) {
                                foreach (FTComponent comp in circ.Components) {
                                    if (comp.ClassType == FTObject.ObjectType.Table && comp.GraphProps.text_box != null) {
                                        if (comp.GraphProps.text_box.CableMap != null) {
                                            long ID = comp.GraphProps.text_box.CableMap.componentID;
                                            if (DependsOnChangedIDs(orig_circ_from_id, comp_deps, ID, 0)) {
                                                ID_circs[circ.ID] = true;
                                                break;
                                            }
                                        }
                                        if (comp.GraphProps.text_box.TerminalAssignmentDiagram != null) {
                                            long ID = comp.GraphProps.text_box.TerminalAssignmentDiagram.componentID;
                                            if (DependsOnChangedIDs(orig_circ_from_id, comp_deps, ID, 0)) {
                                                ID_circs[circ.ID] = true;
                                                break;
                                            }
                                        }
                                        else if (comp.GraphProps.text_box.ConnectionList != null) {
                                            // For connection, cable and flex lists the scope picks
                                            // the branch: _ec2_ on changed_circ's own page, _ec4_
                                            // after calling scope._f2e71_ with changed_circ and
                                            // the project, or any other case; each of these
                                            // branches flags the page and leaves the component
                                            // loop.
                                            if (comp.GraphProps.text_box.ConnectionList.scope._f2e6c_ == FTCircuit.ListScope._f2e6b_._ec2_ && circ.ID == changed_circ.ID) {
                                                ID_circs[circ.ID] = true;
                                                break;
                                            }
                                            else if (comp.GraphProps.text_box.ConnectionList.scope._f2e6c_ == FTCircuit.ListScope._f2e6b_._ec4_) {
                                                comp.GraphProps.text_box.ConnectionList.scope._f2e71_(changed_circ, this);

                                                ID_circs[circ.ID] = true;
                                                break;
                                            }
                                            else { ID_circs[circ.ID] = true; break; }
                                        }
                                        else if (comp.GraphProps.text_box.CableList != null) {
                                            if (comp.GraphProps.text_box.CableList.scope._f2e6c_ == FTCircuit.ListScope._f2e6b_._ec2_ && circ.ID == changed_circ.ID) {
                                                ID_circs[circ.ID] = true;
                                                break;
                                            }
                                            else if (comp.GraphProps.text_box.CableList.scope._f2e6c_ == FTCircuit.ListScope._f2e6b_._ec4_) {
                                                comp.GraphProps.text_box.CableList.scope._f2e71_(changed_circ, this);

                                                ID_circs[circ.ID] = true;
                                                break;
                                            }
                                            else { ID_circs[circ.ID] = true; break; }
                                        }
                                        else if (comp.GraphProps.text_box.FlexList != null) {
                                            if (comp.GraphProps.text_box.FlexList.scope._f2e6c_ == FTCircuit.ListScope._f2e6b_._ec2_ && circ.ID == changed_circ.ID) {
                                                ID_circs[circ.ID] = true;
                                                break;
                                            }
                                            else if (comp.GraphProps.text_box.FlexList.scope._f2e6c_ == FTCircuit.ListScope._f2e6b_._ec4_) {
                                                comp.GraphProps.text_box.FlexList.scope._f2e71_(changed_circ, this);

                                                ID_circs[circ.ID] = true;
                                                break;
                                            }
                                            else { ID_circs[circ.ID] = true; break; }
                                        }
                                    }

                                    // Errors in these checks are swallowed per component, so the
                                    // scan continues with the next component. The page is flagged
                                    // when this component's ID is a cable listed by a changed
                                    // _e16b_ object, or when the terminal strip and _e16b_ checks
                                    // below match.
                                    try {
                                        if (cab_comp_ID_dict.ContainsKey(comp.ID) && orig_circ_from_id.ContainsKey(cab_comp_ID_dict[comp.ID])) {
                                            ID_circs[circ.ID] = true;
                                        }

                                        // ensure references to components are also an update from the component
                                        if (comp.ClassType == FTObject.ObjectType.TerminalStrip && comp.TerminalStrip != null && comp_deps.ContainsKey(comp.ID)) {
                                            foreach (FTComponent.TerminalStripInfo.TerminalEntry term in comp.TerminalStrip.terminals) {
                                                if (term._fd4a_ > 0 && comp_deps[comp.ID].Contains(term._fd4a_)) {
                                                    ID_circs[circ.ID] = true;
                                                    break;
                                                }
                                            }
                                        }
                                        if (comp.ClassType == FTObject.ObjectType._e16b_ && comp._e16b_ != null) {
                                            foreach (FTComponent.HarnessInfo.HarnessCable coas in comp._e16b_.cables) {
                                                if (coas._fd4a_ > 0 && comp_deps[comp.ID].Contains(coas._fd4a_)) {
                                                    ID_circs[circ.ID] = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    catch { }

                                    // _f9de_ pointing at a changed ID flags the page, and so does
                                    // a recorded change_count newer than the component's own.
                                    // Example: a changed component with _f9de_ 77 and change_count
                                    // 5 flags the page of component 77 while that component's
                                    // change_count is below 5.
                                    if (comp._f9de_ > 0 && orig_circ_from_id.ContainsKey(comp._f9de_)) // own connected component changed
                                        ID_circs[circ.ID] = true;
                                    if (connected_change_counts.ContainsKey(comp.ID) && connected_change_counts[comp.ID] > comp.change_count) // own connected component changed
                                        ID_circs[circ.ID] = true;
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            return ID_circs;
        }

        /// <summary>
        /// Depth-first search through comp_deps: the start ID, or any dependency found in
        /// changed_ids, gives true. depth grows by one per level and beyond 10 the search returns
        /// false, which also ends cycles in comp_deps. Example: a table points at cable 100
        /// depending on strip 200, which depends on 300; with 300 changed the result is true at
        /// depth 1.
        /// </summary>
        private static bool DependsOnChangedIDs(System.Collections.Generic.Dictionary<long, FTCircuit> changed_ids, System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<long>> comp_deps, long comp_id, int depth) {
            try {
                if (depth > 10)
                    return false;

                if (changed_ids.ContainsKey(comp_id))
                    return true;

                if (comp_deps.ContainsKey(comp_id)) {
                    foreach (long dep_id in comp_deps[comp_id]) {
                        if (changed_ids.ContainsKey(dep_id)) {
                            return true;
                        }
                        else if (comp_deps.ContainsKey(dep_id)) {
                            if (DependsOnChangedIDs(changed_ids, comp_deps, dep_id, depth + 1))
                                return true;
                        }
                    }
                }
            }
            catch { }
            return false;
        }
        #endregion


        #region Object searchers and Components

        /// <summary>
        /// Find a component with the given ID
        /// </summary>
        /// <param name="id"></param>
        /// <param name="ref_circ"></param>
        /// <returns></returns>
        public FTComponent FindComponent(long id, out FTCircuit ref_circ) {
            // Returns the first match in tree order with its page; ref_circ is null when nothing
            // matches or an exception occurs.
            try {
                if (circuit_tree != null) {
                    foreach (FTCircuit circ in circuit_tree) {
                        FTComponent comp = circ.FindComponent(id);
                        if (comp != null) {
                            ref_circ = circ;
                            return comp;
                        }
                    }
                }
            }
            catch { }
            ref_circ = null;
            return null;
        }
        public FTComponent FindComponent(string _f9dd_, out FTCircuit ref_circ) {
            try {
                if (circuit_tree != null) {
                    // Trailing tab characters are cut from the search text before the pages are
                    // searched.
                    _f9dd_ = _f9dd_.TrimEnd('\t');

                    foreach (FTCircuit circ in circuit_tree) {
                        FTComponent comp = circ.FindComponent(_f9dd_);
                        if (comp != null) {
                            ref_circ = circ;
                            return comp;
                        }
                    }
                }
            }
            catch { }
            ref_circ = null;
            return null;
        }

        /// <summary>
        /// Find a line with the given ID
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="ref_circ"></param>
        /// <returns></returns>
        public FTLine _ff5a_(long ID, out FTCircuit ref_circ) {
            // The first page in tree order that returns a line wins; this search has no try block,
            // so exceptions reach the caller.
            if (circuit_tree != null) {
                foreach (FTCircuit circ in circuit_tree) {
                    FTLine line = circ._ff5a_(ID);
                    if (line != null) {
                        ref_circ = circ;
                        return line;
                    }
                }
            }
            ref_circ = null;
            return null;
        }

        /// <summary>
        /// Find a first component connecting to a line or connector
        /// </summary>
        /// <param name="_fd4a_"></param>
        /// <param name="ref_circ"></param>
        /// <returns></returns>
        public FTComponent FindStripByTerminal(long _fd4a_, out FTCircuit ref_circ) {
            // Stops at the first page returning a component for _fd4a_; FindTerminalStrip and
            // FindHarnessByCable below follow the same pattern.
            if (circuit_tree != null) {
                foreach (FTCircuit circ in circuit_tree) {
                    FTComponent comp = circ.FindStripByTerminal(_fd4a_);
                    if (comp != null) {
                        ref_circ = circ;
                        return comp;
                    }
                }
            }
            ref_circ = null;
            return null;
        }

        public FTComponent FindTerminalStrip(string designation, out FTCircuit ref_circ) {
            if (circuit_tree != null) {
                foreach (FTCircuit circ in circuit_tree) {
                    // Unlike the ID-based searches, the page search also receives the project.
                    FTComponent comp = circ.FindTerminalStrip(designation, this);
                    if (comp != null) {
                        ref_circ = circ;
                        return comp;
                    }
                }
            }
            ref_circ = null;
            return null;
        }

        public System.Collections.Generic.Dictionary<string, bool> GetTerminalStripDesignations() {
            System.Collections.Generic.Dictionary<string, bool> designations = new System.Collections.Generic.Dictionary<string, bool>();

            try {
                FTComponent[] terminal_strips = null;
                // Each strip adds its designation and, when _f34d7_._f39ce_ is set, also
                // _f34d7_._f39c9_; the dictionary serves as a set, so repeated designations
                // collapse into one key.
                if (circuit_tree != null)
                    terminal_strips = circuit_tree._f30a5_();

                if (terminal_strips != null && terminal_strips.Length > 0) {
                    foreach (FTComponent strip in terminal_strips) {
                        // full
                        designations[strip.designation] = true;
                        // flatten
                        if (strip._f34d7_._f39ce_)
                            designations[strip._f34d7_._f39c9_] = true;
                    }
                }
            }
            catch { }

            return designations;
        }

        public System.Collections.Generic.Dictionary<string, bool> GetCableBundleDesignations() {
            System.Collections.Generic.Dictionary<string, bool> designations = new System.Collections.Generic.Dictionary<string, bool>();

            try {
                FTComponent[] bundles = null;
                // Same rule as GetTerminalStripDesignations, applied to the results of the tree's
                // _f30a7_.
                if (circuit_tree != null)
                    bundles = circuit_tree._f30a7_();

                if (bundles != null && bundles.Length > 0) {
                    foreach (FTComponent bundle in bundles) {
                        // full
                        designations[bundle.designation] = true;
                        // flatten
                        if (bundle._f34d7_._f39ce_)
                            designations[bundle._f34d7_._f39c9_] = true;
                    }
                }
            }
            catch { }

            return designations;
        }

        public FTComponent FindHarnessByCable(long _fd4a_, out FTCircuit ref_circ) {
            if (circuit_tree != null) {
                foreach (FTCircuit circ in circuit_tree) {
                    FTComponent comp = circ.FindHarnessByCable(_fd4a_);
                    if (comp != null) {
                        ref_circ = circ;
                        return comp;
                    }
                }
            }
            ref_circ = null;
            return null;
        }

        /// <summary>
        /// Find a component with the given designation
        /// </summary>
        /// <param name="designation"></param>
        /// <param name="ref_circ"></param>
        /// <returns></returns>
        public FTComponent FindHarness(string designation, out FTCircuit ref_circ) {
            ref_circ = null;
            try {
                // A null designation returns null before any search; ref_circ is set to null up
                // front, so it stays null on every failing path.
                if (designation == null)
                    return null;
                if (circuit_tree != null) {
                    foreach (FTCircuit circ in circuit_tree) {
                        FTComponent comp = circ.FindHarness(designation, this);
                        if (comp != null) {
                            ref_circ = circ;
                            return comp;
                        }
                    }
                }
            }
            catch { }
            return null;
        }


        public FTComponent[] FindHarnesses(string designation, out FTCircuit ref_circ) {
            // Collects matches from all pages in tree order; ref_circ names the first page that
            // had any. With no match the result is an empty array; null comes only after an
            // exception.
            ref_circ = null;
            try {
                System.Collections.Generic.List<FTComponent> found_comps = new System.Collections.Generic.List<FTComponent>();

                if (circuit_tree != null) {
                    foreach (FTCircuit circ in circuit_tree) {
                        FTComponent[] comps = circ.FindHarnesses(designation);
                        if (comps != null && comps.Length > 0) {
                            if (ref_circ == null) {
                                ref_circ = circ;
                            }
                            found_comps.AddRange(comps);
                        }
                    }
                }
                return found_comps.ToArray();
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Find an object with the given ID
        /// </summary>
        /// <param name="id"></param>
        /// <param name="ref_circ"></param>
        /// <returns></returns>
        public FTObject _f2fe1_(long id, out FTCircuit ref_circ) {
            // Returns the first object found with its page, or null with a null page.
            if (circuit_tree != null) {
                foreach (FTCircuit circ in circuit_tree) {
                    FTObject obj = circ._f2fe1_(id);
                    if (obj != null) {
                        ref_circ = circ;
                        return obj;
                    }
                }
            }
            ref_circ = null;
            return null;
        }

        /// <summary>
        /// Also hands back the owning object through ref_obj; both out values are null when no page
        /// has the attribute.
        /// </summary>
        public FTComponent.ComponentAttribute _f15a0_(long id, out FTObject ref_obj, out FTCircuit ref_circ) {
            if (circuit_tree != null) {
                foreach (FTCircuit circ in circuit_tree) {
                    FTComponent.ComponentAttribute attribute = circ._f15a0_(id, out ref_obj);
                    if (attribute != null) {
                        ref_circ = circ;
                        return attribute;
                    }
                }
            }
            ref_obj = null;
            ref_circ = null;
            return null;
        }
        public FTConnector[] _f2fe0_(long id, out FTCircuit ref_circ) {
            // Gathers connectors from every page; unlike the single-result searches, ref_circ ends
            // as the last page that returned a non-null array, and the result is null rather than
            // empty when nothing was found.
            ref_circ = null;
            try {
                if (circuit_tree != null) {
                    System.Collections.Generic.List<FTConnector> found = new System.Collections.Generic.List<FTConnector>();

                    foreach (FTCircuit circ in circuit_tree) {
                        FTConnector[] concs = circ._f2fe0_(id);
                        if (concs != null) {
                            found.AddRange(concs);
                            ref_circ = circ;
                        }
                    }
                    return (found.Count > 0 ? found.ToArray() : null);
                }
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Same search as the overload below, without reporting the page.
        /// </summary>
        public FTConnector _ff5e_(long id) {
            if (circuit_tree != null) {
                foreach (FTCircuit circ in circuit_tree) {
                    FTConnector conc = circ._ff5e_(id);
                    if (conc != null) {
                        return conc;
                    }
                }
            }
            return null;
        }
        public FTConnector _ff5e_(long id, out FTCircuit ref_circ) {
            if (circuit_tree != null) {
                foreach (FTCircuit circ in circuit_tree) {
                    FTConnector conc = circ._ff5e_(id);
                    if (conc != null) {
                        ref_circ = circ;
                        return conc;
                    }
                }
            }
            ref_circ = null;
            return null;
        }
        public FTComponent[] _f2fdf_(long id, out FTCircuit ref_circ) {
            // Same gathering rule as _f2fe0_, for components.
            ref_circ = null;
            try {
                if (circuit_tree != null) {
                    System.Collections.Generic.List<FTComponent> found = new System.Collections.Generic.List<FTComponent>();

                    foreach (FTCircuit circ in circuit_tree) {
                        FTComponent[] comps = circ._f2fdf_(id);
                        if (comps != null) {
                            found.AddRange(comps);
                            ref_circ = circ;
                        }
                    }
                    return (found.Count > 0 ? found.ToArray() : null);
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Make a list of position sensor labels of all circuits
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.List<string> GetPositionSensorLabels() {
            // Concatenates the labels of all pages in tree order without removing repeats; returns
            // null when there is no tree or an exception occurs.
            try {
                if (circuit_tree != null) {
                    System.Collections.Generic.List<string> labels = new System.Collections.Generic.List<string>();

                    foreach (FTCircuit circ in circuit_tree) {
                        System.Collections.Generic.List<string> circ_labels = circ.GetPositionSensorLabels();
                        if (circ_labels != null) {
                            labels.AddRange(circ_labels);
                        }
                    }
                    return labels;
                }
            }
            catch { }
            return null;
        }
        #endregion

        #region Tree helper functions
        #region Circuit functions
        /// <summary>
        /// Return an array of all circuits (in any level)
        /// </summary>
        /// <returns></returns>
        public FTCircuit[] GetAllCircuits() {
            // The order is the tree's enumeration order, which UpdateAutomaticData relies on when
            // it compares its running count with this array's length to flush the last batch.
            if (circuit_tree != null) {
                System.Collections.Generic.List<FTCircuit> circs = new System.Collections.Generic.List<FTCircuit> {
                };

                foreach (FTCircuit circ in circuit_tree) {
                    circs.Add(circ);
                }

                return circs.ToArray();
            }
            return new FTCircuit[] { };
        }
        /// <summary>
        /// Return the IDs of all objects in this project
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.HashSet<long> GetAllObjectIds() {
            // Each page adds its IDs into the shared set through _f3324_; an exception returns the
            // IDs gathered so far.
            System.Collections.Generic.HashSet<long> result = new System.Collections.Generic.HashSet<long>();
            try {
                if (circuit_tree != null) {
                    foreach (FTCircuit circ in circuit_tree) {
                        circ._f3324_(result);
                    }
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Return an array of all circuits (in any level) - but IGNORE _f2db1_ circuits
        /// </summary>
        /// <returns></returns>
        public FTCircuit[] _f43b1_(bool skip_empty = true) {
            // Pages with _f2db1_ or _f2daf_ are always left out; with skip_empty (the default)
            // pages without components are dropped too, while GetNextCircuitNumber passes false to
            // keep them.
            if (circuit_tree != null) {
                System.Collections.Generic.List<FTCircuit> circs = new System.Collections.Generic.List<FTCircuit> {
                };

                foreach (FTCircuit circ in circuit_tree) {
                    if (!circ._f2db1_ && !circ._f2daf_) {
                        if (skip_empty == false || circ.Components.Count > 0)
                            circs.Add(circ);
                    }
                }

                return circs.ToArray();
            }
            return new FTCircuit[] { };
        }
        /// <summary>
        /// Return an array of all circuits OUTSIDE of the tree
        /// </summary>
        /// <returns></returns>
        public FTCircuit[] _f4374_() {
            if (circuit_tree != null) {
                return circuit_tree._f4374_();
            }
            return new FTCircuit[] { };
        }
        /// <summary>
        /// Return an array of all circuits inside and outside of the tree
        /// </summary>
        /// <returns></returns>
        public FTCircuit[] GetCircuitsInAndOutsideTree() {
            try {
                // Tree pages come first, then those from _f4374_; repeats are not removed.
                System.Collections.Generic.List<FTCircuit> circs = new System.Collections.Generic.List<FTCircuit>(this.GetAllCircuits());
                circs.AddRange(this._f4374_());
                return circs.ToArray();
            }
            catch { }
            return new FTCircuit[] { };
        }
        /// <summary>
        /// Return an array of all circuit file names
        /// </summary>
        /// <returns></returns>
        public string[] GetCircuitFileNames() {
            // Returns null, not an empty array, when there is no tree.
            if (circuit_tree != null) {
                System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string> {
                };

                foreach (FTCircuit circ in circuit_tree) {
                    files.Add(circ.file_name);
                }

                return files.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Return the circuit with the given ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public FTCircuit FindCircuit(long id) {
            if (circuit_tree != null) {
                foreach (FTCircuit circ in circuit_tree) {
                    if (circ.ID == id)
                        return circ;
                }
            }
            return null;
        }
        /// <summary>
        /// Return the circuit with the given file name
        /// </summary>
        /// <param name="file_name"></param>
        public FTCircuit FindCircuit(string file_name) {
            try {
                if (circuit_tree != null) {
                    foreach (FTCircuit circ in circuit_tree) {
                        // Case is ignored through ToUpper; pages without a file name are skipped,
                        // and a null argument throws inside the try and gives null.
                        if (!string.IsNullOrEmpty(circ.file_name) && circ.file_name.ToUpper() == file_name.ToUpper()) {
                            return circ;
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        public bool ParkCircuit(FTCircuit circ) {
            if (circuit_tree != null) {
                return circuit_tree.ParkCircuit(circ);
            }
            return false;
        }
        public bool UnparkCircuit(FTCircuit circ) {
            if (circuit_tree != null) {
                return circuit_tree.UnparkCircuit(circ);
            }
            return false;
        }

        public FTCircuit _f43b6_(bool create) {
            try {
                // Works only when SharedResources._f3369_ accepts ObjectBrowser. The first page
                // with _f2db1_ set is returned; when there is none and create is set, a new page
                // is built under syncRoot and returned only if AddCircuitToTree accepts it.
                if (SharedResources._f3369_(SharedResources._f3363_.ObjectBrowser)) {
                    if (circuit_tree != null) {
                        foreach (FTCircuit circ in circuit_tree) {
                            if (circ._f2db1_) {
                                return circ;
                            }
                        }
                    }
                    if (create) {
                        lock (syncRoot) {
                            FTCircuit glob_circ = new FTCircuit((FTKB)null);
                            glob_circ.description = FTConst.VirtualObjects;
                            // The file name is "0_" followed by the FTConst.VirtualObjects
                            // description and ".circ"; the number _f2e30_ is set to an empty
                            // string.
                            glob_circ.file_name = "0_" + glob_circ.description + ".circ";
                            glob_circ._f2e30_ = "";
                            glob_circ._f1294_ = null;

                            if (AddCircuitToTree(glob_circ)) {
                                return (glob_circ);
                            }
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        public FTCircuit _f43b7_(string _fa93_) {
            if (circuit_tree != null) {
                foreach (FTCircuit circ in circuit_tree) {
                    // Exact, case-sensitive match on _f2e30_; GetNextCircuitNumber uses it to test
                    // whether a candidate number is taken.
                    if (circ._f2e30_ == _fa93_) {
                        return circ;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Determine the highest numeric circuit number
        /// </summary>
        /// <returns></returns>
        public int GetHighestCircuitNumber() {
            int result = 0;
            try {
                if (circuit_tree != null) {
                    foreach (FTCircuit circ in circuit_tree) {
                        int r;
                        // Only pages without _f2daf_ and _f2db1_ whose _f2e30_ parses as an int
                        // count. Example: "3", "7" and "B2" give 7, and no numeric page gives 0.
                        if (!circ._f2daf_ && !circ._f2db1_ && !string.IsNullOrEmpty(circ._f2e30_) && int.TryParse(circ._f2e30_, out r) && r > result)
                            result = r;
                    }
                }
            }
            catch { }
            return (result);
        }
        #endregion

        #region TreeNode

        /// <summary>
        /// Return a node with the given ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public FTTreeNode FindNode(long id) {
            if (circuit_tree != null) {
                return circuit_tree.FindNode(id);
            }
            return null;
        }

        /// <summary>
        /// Get the TreeNode with circuit circ
        /// </summary>
        /// <param name="circ"></param>
        /// <returns></returns>
        public FTTreeNode FindNodeOfCircuit(FTCircuit circ) {
            if (circuit_tree != null) {
                return circuit_tree.FindNodeOfCircuit(circ);
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Updates the project when a file event was reported by the
        /// filesystem watcher
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool _f43b9_(System.IO.FileSystemEventArgs e, FTKB ft_KB) {
            // ChangeType is tested as flags in the order Changed, Deleted, Created, and only the
            // first matching branch runs; renames are handled by the overload below. The result
            // tells whether the tree was changed.
            if (circuit_tree == null) return false;
            bool result = false;

            string full_path2 = System.IO.Path.GetDirectoryName(e.FullPath);

            // a file was changed
            if ((e.ChangeType & System.IO.WatcherChangeTypes.Changed) != 0) {
                // A change reloads the file in place under its full path; an event for a file that
                // no longer exists is ignored.
                if (System.IO.File.Exists(e.FullPath)) {
                    result = ReloadCircuit(e.FullPath, ft_KB);
                }
            }
            else if ((e.ChangeType & System.IO.WatcherChangeTypes.Deleted) != 0) {
                // A deleted path that is no page is looked up as a node relative to the project
                // file and removed from its parent's TreeNodes.
                result = RemoveFileFromTree(e.FullPath);
                if (!result) {
                    FTTreeNode node = circuit_tree.FindNodeByPath(e.FullPath, file_name);
                    if (node != null) {
                        result = node.Parent.TreeNodes.Remove(node);
                    }
                }
            }
            else if ((e.ChangeType & System.IO.WatcherChangeTypes.Created) != 0) {
                // A new file is added to the node matching its directory; a new directory only
                // raises _f2e62_, and nothing happens while the project has no file name.
                if (System.IO.File.Exists(e.FullPath) && file_name != null) {
                    FTTreeNode node = circuit_tree.FindNodeByPath(full_path2, file_name);
                    if (node != null) {
                        result = node.AddCircuitToTree(e.FullPath, ft_KB, null, null) != null;
                    }
                }
                else if (System.IO.Directory.Exists(e.FullPath) && file_name != null) {
                    _f2e62_ = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Updates the project when a file was renamed
        /// </summary>
        /// <returns></returns>
        public bool _f43b9_(string old_full_path, string new_full_path, FTKB ft_KB) {
            if (circuit_tree == null) return false;
            bool result = false;

            string full_path2 = System.IO.Path.GetDirectoryName(new_full_path);

            // When the new path is an existing file, the page with the old name is replaced by the
            // file read from the new path; in every other case, a failed reload included, _f2e62_
            // is raised and false returned.
            if (System.IO.File.Exists(new_full_path)) {
                result = ReloadCircuit(old_full_path, new_full_path, ft_KB);
            }

            if (!result) {
                _f2e62_ = true;
            }

            return result;
        }

        /// <summary>
        /// Recursively assign all circuits in a node and ALL subnodes to a new component list
        /// </summary>
        /// <param name="node"></param>
        /// <param name="components"></param>
        private void _f43bb_(FTTreeNode node, FTCircuit.ComponentList<FTComponent> components, PageDivisionData pd, FrameData fd) {
            // Pushes a part's components into each inheriting page of node as its drawing frame
            // and continues into inheriting subnodes; a subnode without inherit ends the descent
            // there. When page division data is present and differs from a new PageDivisionData,
            // pages in mode _ecf_ get _f2f64_ with the frame offset negated, others get _f2ee1_
            // set. Example: a frame at Left 10, Top 20 is passed as -10, -20.
            try {
                if (node.Circuits != null) {
                    foreach (FTCircuit circ in node.Circuits) {
                        if (circ.drawing_frame.inherit) {
                            RectangleD frame = circ.SetDrawingFrameComponents(components, fd.frame_data);
                            if (pd != null && !FTCompare.SymbolPageFramesEqual(pd, new PageDivisionData())) {
                                if (circ._f2edb_.divisionMode == PageDivisionData.DivisionMode._ecf_) {
                                    circ._f2f64_(pd, fd, -frame.Left, -frame.Top);
                                }
                                else {
                                    circ._f2ee1_ = true;
                                }
                            }
                        }
                    }
                }
                if (node.TreeNodes != null) {
                    foreach (FTTreeNode subnode in node.TreeNodes) {
                        if (subnode.drawing_frame.inherit) {
                            _f43bb_(subnode, components, pd, fd);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Recursively remove all circuits of a deleted part reference
        /// </summary>
        /// <param name="node"></param>
        private void RemovePartReferenceCircuits(FTTreeNode node) {
            // Removes the layer 0 components of each inheriting page and descends only into
            // inheriting subnodes.
            if (node.Circuits != null) {
                foreach (FTCircuit circ in node.Circuits) {
                    if (circ.drawing_frame.inherit) {
                        circ.RemoveComponentsOnLayer(0);
                    }
                }
            }
            if (node.TreeNodes != null) {
                foreach (FTTreeNode subnode in node.TreeNodes) {
                    if (subnode.drawing_frame.inherit) {
                        RemovePartReferenceCircuits(subnode);
                    }
                }
            }
        }


        /// <summary>
        /// Reloads/updates a node with the part data from its reference file
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public void _f43bb_(FTTreeNode node, FTKB _f132f_) {
            try {
                FTCircuit circ = null;

                // The node's frame file is loaded relative to the project directory; if that
                // yields nothing, an FTCircuit built from the path takes its place. Components
                // found are pushed into the node's inheriting pages; a node without a file name
                // has its part components removed, and a file giving no components leaves the
                // pages as they are.
                string file = node.drawing_frame.file_name;

                // load part
                circ = LoadPartReferenceCircuit(file, _f132f_, System.IO.Path.GetDirectoryName(file_name));

                if (circ == null) {
                    circ = new FTCircuit(file, _f132f_);
                }

                if (circ != null && circ.Components != null && circ.Components.Count > 0) {
                    PageDivisionData pd = null;
                    if (circ._f2edb_ != null) {
                        pd = circ._f2edb_;
                    }
                    _f43bb_(node, circ.Components, pd, circ.drawing_frame);
                }
                else if (file == null || file.Length < 1) {
                    // no reference - remove the part circuits
                    RemovePartReferenceCircuits(node);
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Load a circuit from a part reference file name
        /// </summary>
        /// <param name="_f105e_"></param>
        /// <param name="_f132f_"></param>
        /// <param name="_f1cf0_"></param>
        /// <returns></returns>
        public static FTCircuit LoadPartReferenceCircuit(string _f105e_, FTKB _f132f_, string _f1cf0_) {
            // Returns null for a null or empty reference. A reference containing "|" is read as
            // "project|circuit": the project file must exist and hold a page of that name, which
            // is taken from the loaded project. Other uses of "|" return null without trying a
            // plain file, unless an exception occurs there, which falls through to the plain file
            // check. Example: "plant.proj|page1.circ" returns page1.circ of plant.proj.
            if (string.IsNullOrEmpty(_f105e_)) {
                return null;
            }

            FTCircuit circ = null;

            try {
                XMLInOut xml_io = new XMLInOut(_f132f_);
                xml_io._f4886_ = true;

                // check for a "project|circuit" reference format
                try {
                    if (_f105e_.Contains("|")) {
                        string[] parts = _f105e_.Split('|');
                        if (parts.Length == 2) {
                            if (System.IO.File.Exists(parts[0])) {
                                FTProject project = xml_io.XMLReadProject(parts[0], null);
                                if (project != null && project.circuit_tree != null) {
                                    if (project._f2e71_(parts[1], false)) {
                                        circ = project.circuit_tree._f4363_(parts[1]);
                                        if (circ != null) {
                                            return circ;
                                        }
                                    }
                                }
                            }
                        }

                        return null;
                    }
                }
                catch {
                }

                // A plain reference must name an existing circuit file; _f1cf0_ is handed to
                // ReadCircuitFile together with it.
                if (_f105e_ != null && _f105e_.Length > 0 && System.IO.File.Exists(_f105e_)) {
                    circ = xml_io.ReadCircuitFile(_f105e_, _f1cf0_);
                    if (circ != null) {
                        return circ;
                    }
                }
            }
            catch {
            }

            return null;
        }

        /// <summary>
        /// Reload the node and its direct subnodes
        /// </summary>
        /// <param name="node"></param>
        private void ReloadPartReferences(FTTreeNode node, FTKB _f132f_) {
            try {
                if (node != null) {
                    _f43bb_(node, _f132f_);

                    if (node.TreeNodes != null) {
                        foreach (FTTreeNode subnode in node.TreeNodes) {
                            // Only direct subnodes without inherit are reloaded here. Subnodes
                            // with that flag were already updated by the recursive pass over this
                            // node.
                            if (!subnode.drawing_frame.inherit)
                                _f43bb_(subnode, _f132f_);
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Reload all parts from their references
        /// </summary>
        /// <param name="_f132f_"></param>
        public void ReloadPartReferences(FTKB _f132f_) {
            // Starts at the root node; with no tree the private overload receives null and does
            // nothing.
            ReloadPartReferences(circuit_tree, _f132f_);
        }




        /// <summary>
        /// Recursively update all circuits in a node and ALL subnodes to use a new translation DB
        /// </summary>
        /// <param name="node"></param>
        /// <param name="_f18a5_"></param>
        public void UpdateNodeTranslations(FTTreeNode node, System.Collections.Generic.List<XMLInOut.DkiDbStruct> _f18a5_, string _f263e_) {
            try {
                if (node != null) {
                    if (node.Circuits != null) {
                        foreach (FTCircuit circ in node.Circuits) {
                            // Pages and subnodes with _f22fb_ set are skipped, and a skipped
                            // subnode keeps its whole subtree out of this translation.
                            if (circ._f22fb_ == null) {
                                circ.TranslateTexts(_f18a5_, _f263e_);
                            }
                        }
                    }
                    if (node.TreeNodes != null) {
                        foreach (FTTreeNode subnode in node.TreeNodes) {
                            if (subnode._f22fb_ == null) {
                                UpdateNodeTranslations(subnode, _f18a5_, _f263e_);
                            }
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Recursively update all circuits in a node and ALL subnodes to use a new translation DB
        /// </summary>
        /// <param name="node"></param>
        /// <param name="translations"></param>
        public void UpdateNodeTranslations(FTTreeNode node, SharedResources.LanguageTable translations) {
            try {
                if (node != null) {
                    if (node.Circuits != null) {
                        foreach (FTCircuit circ in node.Circuits) {
                            // Same walk as the overload above, but the skip test uses _f22fc_.
                            if (circ._f22fc_ == null) {
                                circ.TranslateTexts(translations, this);
                            }
                        }
                    }
                    if (node.TreeNodes != null) {
                        foreach (FTTreeNode subnode in node.TreeNodes) {
                            if (subnode._f22fc_ == null) {
                                UpdateNodeTranslations(subnode, translations);
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Recursively apply to all circuits in a node and ALL subnodes
        /// </summary>
        /// <param name="node"></param>
        public void _f2e3c_(FTTreeNode node) {
            // Unlike the translation walks, this visits every page and subnode without any filter;
            // a null node does nothing.
            try {
                if (node != null) {
                    if (node.Circuits != null) {
                        foreach (FTCircuit circ in node.Circuits) {
                            circ._f2e3c_(this);
                        }
                    }
                    if (node.TreeNodes != null) {
                        foreach (FTTreeNode subnode in node.TreeNodes) {
                            _f2e3c_(subnode);
                        }
                    }
                }
            }
            catch { }
        }



        /// <summary>
        /// Build a circuit with copies of the global components referenced by the given components
        /// </summary>
        public FTCircuit BuildGlobalComponentsCircuit(FTCircuit ref_circ, FTCircuit.ComponentList<FTComponent> Components) {
            try {
                if (circuit_tree != null) {
                    // Requires ref_circ in the tree and an existing page from _f43b6_(false) other
                    // than ref_circ; nothing is created here. Each component is matched on that
                    // global page by the first rule that applies: _f35ad_ by _f34d7_._f14d8_,
                    // _f35fc_ by _f9de_, cables by harness DefaultText, _e165_ objects by terminal
                    // strip _f1080_, the last two only when the match lives on the global page.
                    if (_f2e71_(ref_circ)) {
                        FTCircuit glob_circ = _f43b6_(false);
                        if (glob_circ != null && glob_circ != ref_circ) {
                            // The HashSet keeps each global component once even when several
                            // components lead to it.
                            System.Collections.Generic.HashSet<FTComponent> found_comps = new System.Collections.Generic.HashSet<FTComponent>();
                            foreach (FTComponent comp in Components) {
                                if (comp._f35ad_) {
                                    FTComponent glob_comp = glob_circ.FindComponent(comp._f34d7_._f14d8_);
                                    if (glob_comp != null) {
                                        found_comps.Add(glob_comp);
                                    }
                                }
                                else if (comp._f35fc_) {
                                    FTComponent glob_comp = glob_circ.FindComponent(comp._f9de_);
                                    if (glob_comp != null) {
                                        found_comps.Add(glob_comp);
                                    }
                                }
                                else if (comp.ClassType == FTObject.ObjectType.Cable) {
                                    if (comp.Cable != null && !string.IsNullOrEmpty(comp.Cable.DefaultText)) {
                                        FTCircuit comp_circ;
                                        FTComponent glob_comp = FindHarness(comp.Cable.DefaultText, out comp_circ);
                                        if (glob_comp != null && comp_circ == glob_circ) {
                                            found_comps.Add(glob_comp);
                                        }
                                    }
                                }
                                else if (comp.ClassType == FTObject.ObjectType._e165_ && comp._e165_ != null && !string.IsNullOrEmpty(comp._e165_._f1080_)) {
                                    FTCircuit comp_circ;
                                    FTComponent glob_comp = FindTerminalStrip(comp._e165_._f1080_, out comp_circ);
                                    if (glob_comp != null && comp_circ == glob_circ) {
                                        found_comps.Add(glob_comp);
                                    }
                                }
                            }

                            if (found_comps.Count > 0) {
                                FTCircuit glob_circ2 = new FTCircuit(ref_circ._f132f_);
                                glob_circ2.description = glob_circ.description;
                                glob_circ2.Components = new FTCircuit.ComponentList<FTComponent>();

                                // The result is a separate circuit named "GLOBAL.circ" that holds
                                // copies marked with Marked. It is not added to the tree.
                                glob_circ2.file_name = "GLOBAL.circ";
                                foreach (FTComponent comp in found_comps) {
                                    // Each copy is made with Clone(true, false, true) and has
                                    // Marked set; when nothing was found the method returns null
                                    // instead.
                                    FTComponent comp_copy = comp.Clone(true, false, true);
                                    comp_copy.Marked = true;
                                    glob_circ2.Components.Add(comp_copy);
                                }
                                return glob_circ2;
                            }
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Is the circuit part of the project tree?
        /// </summary>
        /// <param name="circ"></param>
        public bool _f2e71_(FTCircuit circ) {
            // Membership test delegated to the tree; false when there is no tree.
            if (circuit_tree != null && circuit_tree._f2e71_(circ)) {
                return true;
            }
            return (false);
        }

        /// <summary>
        /// Is a circuit with the file name part of the project tree?
        /// </summary>
        /// <param name="file_name"></param>
        public bool _f2e71_(string file_name, bool ends_with = false) {
            // ends_with is handed to the tree's test; GenerateFileName passes true,
            // LoadPartReferenceCircuit false.
            if (circuit_tree != null && circuit_tree._f2e71_(file_name, ends_with)) {
                return true;
            }
            return (false);
        }

        /// <summary>
        /// Find the circuit with the given number and description
        /// </summary>
        /// <param name="_f2e30_"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public FTCircuit FindCircuit(string _f2e30_, string description) {
            try {
                // Number and description must both match exactly; the first page in tree order
                // wins, and null is returned otherwise or on an exception.
                foreach (FTCircuit circ in GetAllCircuits()) {
                    if (circ._f2e30_ == _f2e30_ && circ.description == description) {
                        return circ;
                    }
                }
            }
            catch { }
            return null;
        }
        #endregion
    }
}
