/*
 * Resolves symbols and ident codes against the symbol libraries loaded in the library window.
 * GetSymbolBySymName walks the library trees in a fixed priority order and returns the first
 * match. The IMX methods turn pairs of ident codes into component lists. They open mapping tables
 * from db_path and have PritaTo.IMX generate circuits. Each circuit is saved to a temporary .circ
 * file and read back through ReadImxCircuit, which relies on sym_lib_graphics being filled first.
 * IMXFileCache, keyed by "ident1\tident2", records the temporary files, a null entry marks a
 * failed pair, and _f13dc_ collects part numbers to retry later.
 */
using PritaTo;
using GalriVia;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Options = GalriVia.Options;

namespace FluidTools
{
    public partial class LibraryWindow : Form
    {
        /// <summary>
        /// Returns null at once for a null or empty name. When _f3a00_ is given, tab projects whose
        /// file name without extension equals it are searched first, using the overload that takes
        /// a circuit tree. After that the search goes through FullSymbolTree, the zalleviaTab
        /// project (only when the _f3369_ check passes), StandardSymbolTree and then every other
        /// tab project in tab order. The first non-null hit is returned.
        /// </summary>
        public FTCircuit GetSymbolBySymName(string symName, string _f3a00_ = null)
        {
            if (symName == null || symName.Length < 1)
                return null;

            // Collects every project already searched, so the closing tab loop does not search the
            // preferred project or the fixed libraries a second time.
            var already_processesed_projects = new HashSet<FTProject>();
            // An exception in the project-specific pass is swallowed, so the generic search below
            // still runs.
            try
            {
                if (!String.IsNullOrEmpty(_f3a00_))
                {
                    // project specific search first, then generic search
                    foreach (TabPage page in tabControlLibraries.TabPages)
                    {
                        if (page.Tag != null)
                        {
                            var proj = page.Tag as FTProject;
                            // Skips projects flagged by _f4375_ and projects already searched. It
                            // also skips projects that have no tree or no file name, because the
                            // name comparison below needs file_name.
                            if (proj != null && proj._f4375_ == false && !already_processesed_projects.Contains(proj) && proj.circuit_tree != null && proj.file_name != null)
                            {
                                var file_name_without_extension = Path.GetFileNameWithoutExtension(proj.file_name);
                                // The comparison is exact and case-sensitive. For example, _f3a00_
                                // "valves" matches a project file "valves.prj" but not
                                // "Valves.prj".
                                if (file_name_without_extension == _f3a00_)
                                {
                                    // The project is marked as searched even when it holds no
                                    // match, so the final loop skips it.
                                    already_processesed_projects.Add(proj);
                                    FTCircuit sym = GetSymbolBySymName(symName, proj.circuit_tree);
                                    if (sym != null)
                                        return sym;
                                }
                            }
                        }
                    }
                }
            }
            catch { }

            // Fixed libraries are searched in priority order. Each one is added to the set before
            // it is searched, so a tab tagged with the same project object is not searched again.
            if (FullSymbolTree != null)
            {
                already_processesed_projects.Add(FullSymbolTree);
                FTCircuit sym = GetSymbolBySymName(symName, FullSymbolTree.circuit_tree);
                if (sym != null)
                    return sym;
            }

            // The zalleviaTab project is only considered when the _f3369_ check passes. Unlike the
            // tab loops, this step does not check _f4375_.
            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7) && zalleviaTab != null)
            {
                FTProject proj = zalleviaTab.Tag as FTProject;
                if (proj != null)
                {
                    already_processesed_projects.Add(proj);
                    FTCircuit sym = GetSymbolBySymName(symName, proj.circuit_tree);
                    if (sym != null)
                        return sym;
                }
            }
            if (StandardSymbolTree != null)
            {
                already_processesed_projects.Add(StandardSymbolTree);
                FTCircuit sym = GetSymbolBySymName(symName, StandardSymbolTree.circuit_tree);
                if (sym != null)
                    return sym;
            }

            // Last pass over every remaining tab project in tab order. A project is marked as
            // searched before its tree is checked for null.
            foreach (TabPage page in tabControlLibraries.TabPages)
            {
                if (page.Tag != null)
                {
                    var proj = page.Tag as FTProject;
                    // wenn die Projektdatei noch nicht existiert, die im Start gezeigte leere Zeichnung ignorieren
                    if (proj != null && proj._f4375_ == false && !already_processesed_projects.Contains(proj))
                    {
                        already_processesed_projects.Add(proj);
                        if (proj.circuit_tree != null)
                        {
                            FTCircuit sym = GetSymbolBySymName(symName, proj.circuit_tree);
                            if (sym != null)
                                return sym;
                        }
                    }
                }
            }
            // Reached only when no source holds the symbol, or when the name matched nothing in
            // any tree.
            return null;
        }
        /// <summary>
        /// Sorts circuits by name and child nodes by text, then recurses depth-first into each
        /// child. An exception stops the sort at that point and leaves the rest of the tree in its
        /// current order.
        /// </summary>
        private void SortTree(FTTreeNode tree)
        {
            try
            {
                if (tree.Circuits != null)
                {
                    tree.Circuits.Sort(new FTCircuit.CircuitNameComparer());
                }
                if (tree.TreeNodes != null)
                {
                    tree.TreeNodes.Sort(new FTTreeNode.TreeNodeTextComparer());
                    foreach (var subtree in tree.TreeNodes)
                    {
                        SortTree(subtree);
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Finds the first component with a positive _f3a50_. It checks the component itself, then
        /// its direct group members in order, and only then recurses into each member in turn. For
        /// example, a group A with members B(0) and C(0), where C holds D(5), fails both direct
        /// checks. The recursion then returns null for B and finds D through C. The result is null
        /// when nothing matches.
        /// </summary>
        private static FTComponent _f13d2_(FTComponent comp_g)
        {
            if (comp_g._f3a50_ > 0)
                return comp_g;

            FTComponent comp = null;
            if (comp_g.group_members != null)
            {
                foreach (var subcomp in comp_g.group_members)
                {
                    if (subcomp._f3a50_ > 0)
                    {
                        comp = subcomp;
                        break;
                    }
                }
                if (comp == null)
                {
                    foreach (var subcomp in comp_g.group_members)
                    {
                        comp = _f13d2_(subcomp);
                        if (comp != null)
                            break;
                    }
                }
            }
            return comp;
        }
        /// <summary>
        /// Builds a PritaToCode assembler once LoadDKIDBList succeeds for the library named by
        /// mainFrame._f1aa9_._f22fb_. It returns null when the load fails or anything throws.
        /// </summary>
        private PritaToCode CreateIdentCodeAssembler()
        {
            try
            {
                string symbol_lib = mainFrame._f1aa9_._f22fb_;
                if (mainFrame.LoadDKIDBList(symbol_lib))
                {
                    // Project order is FullSymbolTree, then StandardSymbolTree, then _f12eb_ (only
                    // when the _f3369_ check passes), then tab projects. Contains keeps a project
                    // from being listed twice when a tab carries the same object.
                    var projects = new List<FTProject>();
                    if (FullSymbolTree != null)
                        projects.Add(FullSymbolTree);
                    if (StandardSymbolTree != null)
                        projects.Add(StandardSymbolTree);
                    if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7) && _f12eb_ != null)
                        projects.Add(_f12eb_);
                    foreach (TabPage page in tabControlLibraries.TabPages)
                    {
                        if (page.Tag != null)
                        {
                            var proj = page.Tag as FTProject;
                            // wenn die Projektdatei noch nicht existiert, die im Start gezeigte leere Zeichnung ignorieren
                            if (proj != null && proj._f4375_ == false && !projects.Contains(proj))
                            {
                                projects.Add(proj);
                            }
                        }
                    }
                    // The assembler gets the knowledge base, the project list, the entry of
                    // mainFrame._f229d_ for the same library name, and the option for legacy valve
                    // terminal symbols.
                    PritaToCode ident_code = new PritaToCode(knowledgeBase, projects, mainFrame._f229d_[symbol_lib]
                       , Options.FTOptions.InsertLegacyValveTerminalSymbols.Value);

                    return ident_code;
                }
            }
            catch { }
            return null;
        }
        private MemoryStream OpenDbFile(string file)
        {
            try
            {
                // Table names are resolved to a ".db" file in db_path. A missing or unreadable
                // file gives null, which the using statements accept.
                string db_file = Path.ChangeExtension(Path.Combine(SharedResources.db_path, file), "db");
                // Path.ChangeExtension adds the extension to a bare table name. For example,
                // "X_DOCK" becomes "X_DOCK.db" inside db_path.
                if (File.Exists(db_file))
                {
                    // The whole file is read into a byte array, so the returned stream works on
                    // memory and not on the file.
                    return new MemoryStream(XMLInOut.ReadFileBytes(db_file, null));
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Fills sym_lib_graphics only when it is empty, keyed by the lowercase file name without
        /// extension. Sources are added in order: StandardSymbolTree, FullSymbolTree, _f12eb_ (when
        /// the _f3369_ check passes), then the projects from _f1351_. A later source replaces an
        /// earlier one with the same key. For example, "Valve.sym" in both Standard and Full ends
        /// up under "valve" with the Full entry.
        /// </summary>
        public void FillSymLibGraphics()
        {
            try
            {
                if (sym_lib_graphics.Count < 1)
                {
                    if (StandardSymbolTree != null)
                    {
                        foreach (FTCircuit fd3 in StandardSymbolTree.circuit_tree)
                        {
                            // Each symbol has its own try, so one bad file name does not stop the
                            // remaining entries from being added.
                            try
                            {
                                if (!String.IsNullOrWhiteSpace(fd3.file_name))
                                {
                                    var key = Path.GetFileNameWithoutExtension(fd3.file_name).ToLower();
                                    sym_lib_graphics[key] = fd3;
                                }
                            }
                            catch { }
                        }
                    }
                    if (FullSymbolTree != null)
                    {
                        foreach (FTCircuit fd3 in FullSymbolTree.circuit_tree)
                        {
                            try
                            {
                                if (!String.IsNullOrWhiteSpace(fd3.file_name))
                                {
                                    var key = Path.GetFileNameWithoutExtension(fd3.file_name).ToLower();
                                    sym_lib_graphics[key] = fd3;
                                }
                            }
                            catch { }
                        }
                    }
                    if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                    {
                        if (_f12eb_ != null)
                        {
                            foreach (FTCircuit sym in _f12eb_.circuit_tree)
                            {
                                try
                                {
                                    if (!String.IsNullOrWhiteSpace(sym.file_name))
                                    {
                                        var key = Path.GetFileNameWithoutExtension(sym.file_name).ToLower();
                                        sym_lib_graphics[key] = sym;
                                    }
                                }
                                catch { }
                            }
                        }
                    }

                    // Projects from _f1351_ are added last, skipping the two fixed trees and any
                    // project whose _f4376_ flag is not set.
                    var wnds = _f1351_();
                    foreach (FTProject fd in wnds)
                    {
                        try
                        {
                            if (fd == StandardSymbolTree || fd == FullSymbolTree) continue;
                            if (!fd._f4376_) continue;
                            var syms = fd.circuit_tree;
                            foreach (FTCircuit fd13 in syms)
                            {
                                try
                                {
                                    if (!String.IsNullOrWhiteSpace(fd13.file_name))
                                    {
                                        var key = Path.GetFileNameWithoutExtension(fd13.file_name).ToLower();
                                        sym_lib_graphics[key] = fd13;
                                    }
                                }
                                catch { }
                            }
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Clears the retry list _f13dc_ and deletes the temporary circuit file of every cached
        /// entry. Null entries, which mark failed pairs, are skipped. A file that cannot be deleted
        /// is ignored.
        /// </summary>
        public void ClearIdentCodeCache()
        {
            try
            {
                _f13dc_.Clear();
                foreach (var dict in IMXFileCache.Values)
                {
                    if (dict != null)
                    {
                        foreach (var f in dict.Values)
                        {
                            var file_name = f.file_name;
                            if (file_name != null && File.Exists(file_name))
                            {
                                try
                                {
                                    File.Delete(file_name);
                                }
                                catch { }
                            }
                        }
                    }
                }
            }
            catch { }
            // Placed outside the try, so the cache is emptied even when walking or deleting the
            // files throws.
            IMXFileCache.Clear();
        }
        /// <summary>
        /// Delegates to the static PritaToCode version, which works on the list passed in.
        /// </summary>
        bool DropObjectsWithoutGraphics(FTCircuit.ComponentList<FTComponent> comps)
        {
            return PritaToCode.DropObjectsWithoutGraphics(comps);
        }
        /// <summary>
        /// Fills the symbol graphics table first, because the static reader looks up symbols
        /// through sym_lib_graphics. Callers pass the previous bounding box bottom plus 144 as
        /// _f512_, and get the extent of this circuit back in bounding_box.
        /// </summary>
        private FTCircuit.ComponentList<FTComponent> ReadImxCircuit(string fileName, string domain, string fd_main, int build, int _f13db_, double _f512_, out RectangleD bounding_box)
        {
            FillSymLibGraphics();
            return PritaToCode.ReadImxCircuit(knowledgeBase, sym_lib_graphics, fileName, domain, fd_main, build, _f13db_, _f512_, out bounding_box);
        }
        /// <summary>
        /// Resolves one pair without showing any dialog and reports whether usable components were
        /// produced. When both codes are blank it returns false and caches nothing. A cached pair
        /// returns true only if its entry is non-null. On success the temporary files are cached;
        /// on failure a null entry is stored and the files are deleted.
        /// </summary>
        public async Task<bool> AssembleIdentCodeIMXBg(string ident1, string ident2, string partNo)
        {
            var tmp_circ_files = new Dictionary<string, _s8_>();
            FTCircuit.ComponentList<FTComponent> components_total = null;

            bool offline = false;

            if (ident1 == null)
                ident1 = "";
            if (ident2 == null)
                ident2 = "";
            if (!String.IsNullOrWhiteSpace(ident1) || !String.IsNullOrWhiteSpace(ident2))
            {
                // The cache key joins the two codes with a tab. For example, "A1" and "" give
                // "A1\t", which matches the keys built in AssembleIdentCodesIMX.
                string k = ident1 + "\t" + ident2;
                // element was resolved before, just return
                if (IMXFileCache.ContainsKey(k))
                    return (IMXFileCache[k] != null);

                // A default CancellationToken can never be cancelled, so the generation here runs
                // until IMX returns.
                var cancel = new CancellationToken();
                // The current directory is saved here and restored in the finally block, whatever
                // happens during generation.
                string working_directory = Directory.GetCurrentDirectory();
                try
                {
                    // perload tables
                    using (var st1 = OpenDbFile("X_CIRCTYPES"))
                    using (var st2 = OpenDbFile("X_CLASS2SYM"))
                    using (var st3 = OpenDbFile("X_MATID2SYM"))
                    using (var st4 = OpenDbFile("X_OBJ2MAIN"))
                    using (var st5 = OpenDbFile("X_SYM2CONN"))
                    using (var st6 = OpenDbFile("X_DOCK"))
                    using (var st7 = OpenDbFile("X_IMXPARTS"))
                    using (var st8 = OpenDbFile("X_SYMGROUPS"))
                    using (var st9 = new MemoryStream(UTF8Encoding.UTF8.GetBytes(GetSymbolInfoXml())))
                    using (var st10 = OpenDbFile("X_PART_NUMBER_MAPPING"))
                    {
                        // The ten streams go to FromMappingTables in a fixed order. The ninth
                        // holds the symbol info XML produced by GetSymbolInfoXml and is not read
                        // from a db file.
                        PritaTo.IMX imx = PritaTo.IMX.FromMappingTables(st1, st2, st3, st4, st5, st6,st7, st8, st9, st10);
                        var options = new Dictionary<string, string>();
                        options["caller-name"] = "FluidDraw Professional";
                        options["caller-version"] = ParentWnd._f1a2e_;
                        options["db-version"] = SharedResources._f3351_;
                        options["part-number"] = partNo;
                        PritaTo.IMX.CircuitGenerationResult ret = null;
                        // The third argument passed to CreateCircuitAsync is "ALL" when the
                        // _f3369_ check passes and "MFS" otherwise.
                        if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                        {
                            ret = await imx.CreateCircuitAsync(ident1 ?? "", ident2 ?? "", "ALL", cancel, options);
                        }
                        else
                        {
                            ret = await imx.CreateCircuitAsync(ident1 ?? "", ident2 ?? "", "MFS", cancel, options);
                        }
                        if (ret != null && ret.Error == PritaTo.IMX.GenerationError.NoError && ret.Circuits != null)
                        {
                            RectangleD bounding_box = new RectangleD();
                            foreach (var circuit in ret.Circuits)
                            {
                                var domain = circuit.Item1;
                                var fd_main = circuit.Item2;
                                var build = circuit.Item3;
                                // The key concatenates domain, main and build. For example, domain
                                // "D", main "M" and build 3 give "DM3". A repeated key replaces
                                // the earlier dictionary entry, but its components have already
                                // been added to the total.
                                var key = domain + fd_main + build;

                                tmp_circ_files[key] = new _s8_(mainFrame.GenerateFileName("imx" + key, "circ", Path.GetTempPath(), true, null), circuit.Item1, circuit.Item2, circuit.Item3, circuit.Item4, null);

                                // Each generated circuit is saved to its temporary file, which
                                // ReadImxCircuit then reads back.
                                circuit.Item5.Save(tmp_circ_files[key].file_name);

                                if (components_total == null)
                                    components_total = new FTCircuit.ComponentList<FTComponent>();
                                // Each circuit is placed 144 units below the bottom of the
                                // previous one. The out parameter updates bounding_box for the
                                // next pass, starting from a default RectangleD.
                                var components = ReadImxCircuit(tmp_circ_files[key].file_name, circuit.Item1, circuit.Item2, circuit.Item3, circuit.Item4, bounding_box.Bottom + 144, out bounding_box);
                                components_total.AddRange(components);
                            }
                        }
                    }
                }
                catch { }
                finally
                {
                    Directory.SetCurrentDirectory(working_directory);
                }
                // Success needs at least one component and at least one temporary file. Only then
                // is the pair cached with its files.
                if (components_total != null && components_total.Count > 0 && tmp_circ_files.Count > 0)
                {
                    IMXFileCache[k] = tmp_circ_files;
                    return true;
                }
                // timeout, no network available or not found
                if (offline)
                {
                    _f13dc_.Add(partNo);
                }
                // The null entry makes later calls for the same pair return false straight away.
                // The temporary files are deleted because nothing refers to them anymore.
                IMXFileCache[k] = null;
                try
                {
                    foreach (var circ in tmp_circ_files.Values)
                    {
                        if (circ.file_name != null)
                            File.Delete(circ.file_name);
                    }
                }
                catch { }
            }
            return false;
        }
        /// <summary>
        /// Wraps the three values in one-element arrays, passes SharedResources.language_program as
        /// the language, and returns the first list. It returns null when nothing was resolved, the
        /// dialog was aborted, or an exception occurred.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> AssembleIdentCodeIMX(string lang, string ident1, string ident2, string partNo, out bool retry, out bool failed)
        {
            retry = false;
            failed = false;
            try
            {
                var comps = AssembleIdentCodesIMX(SharedResources.language_program, new string[] { ident1 }, new string[] { ident2 }, new string[] { partNo }, out retry, out failed);
                if (comps != null && comps.Length != 0)
                    return comps[0];
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Returns one component list per index of ident_codes1. ident_codes2 and part_nos are
        /// indexed with the same range, so they must be at least as long. Cached pairs are loaded
        /// first. A progress dialog runs only if some pair is not yet cached. Collected failures
        /// are reported when fewer than two pairs were given. retry receives retry_later, and
        /// failed is set when the dialog does not end with OK.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent>[] AssembleIdentCodesIMX(string lang, string[] ident_codes1, string[] ident_codes2, string[] part_nos, out bool retry, out bool failed)
        {
            FTCircuit.ComponentList<FTComponent>[] ret_comps;
            HashSet<string> failed_ident_codes;
            bool retry_later;
            retry = false;
            failed = false;
            try
            {
                retry_later = false;
                failed_ident_codes = new HashSet<string>();
                // Entries stay null for blank pairs and for pairs that were not resolved.
                ret_comps = new FTCircuit.ComponentList<FTComponent>[ident_codes1.Length];
                string working_directory = Directory.GetCurrentDirectory();
                for (int i = 0; i < ident_codes1.Length; i++)
                {
                    string ident1 = ident_codes1[i];
                    string ident2 = ident_codes2[i];
                    if (ident1 == null)
                        ident1 = "";
                    if (ident2 == null)
                        ident2 = "";
                    // A pair is skipped only when both codes are empty or whitespace. For example,
                    // " " and "" give no lookup.
                    if (!String.IsNullOrWhiteSpace(ident1) || !String.IsNullOrWhiteSpace(ident2))
                    {
                        string k = ident1 + "\t" + ident2;
                        try
                        {
                            FTCircuit.ComponentList<FTComponent> components_total = null;
                            // element was resolved before, just return
                            if (IMXFileCache.ContainsKey(k))
                            {
                                ret_comps[i] = null;
                                // In symbol service mode, cached files are read back as clipboard
                                // data. Otherwise they are loaded again through ReadImxCircuit.
                                if (SharedResources._f1f1a_)
                                {
                                    if (IMXFileCache[k] != null)
                                    {
                                        // In this mode each cached file is parsed as clipboard
                                        // text. Each pass overwrites ret_comps[i], so the last
                                        // file that holds the assembled symbol type wins.
                                        foreach (var sym in IMXFileCache[k].Values)
                                        {
                                            var xMLInOut = new XMLInOut(ParentWnd._f132f_);
                                            xMLInOut.creator_app = "FluidDraw Professional";
                                            string clip_data = File.ReadAllText(sym.file_name);
                                            // _f4b00_ returns components grouped by type, and only
                                            // the list stored under AssembledSymbolType is used.
                                            var components = xMLInOut._f4b00_(1, clip_data);
                                            if (components != null && components.TryGetValue(PritaToCode.AssembledSymbolType, out FTCircuit.ComponentList<FTComponent> comps))
                                            {
                                                ret_comps[i] = comps;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (IMXFileCache[k] != null)
                                    {
                                        RectangleD bounding_box = new RectangleD();
                                        foreach (var sym in IMXFileCache[k].Values)
                                        {
                                            // Same vertical stacking as in AssembleIdentCodeIMXBg.
                                            // The cached domain, main, build and _f13db_ values
                                            // are passed back to the reader.
                                            var components = ReadImxCircuit(sym.file_name, sym.domain, sym.fd_main, sym.build, sym._f13db_, bounding_box.Bottom + 144, out bounding_box);
                                            if (components != null)
                                            {
                                                if (components_total == null)
                                                    components_total = new FTCircuit.ComponentList<FTComponent>();
                                                components_total.AddRange(components);
                                            }
                                        }
                                    }
                                    if (components_total != null)
                                    {
                                        // Objects without graphics are dropped before the list is
                                        // returned.
                                        DropObjectsWithoutGraphics(components_total);
                                        ret_comps[i] = components_total;
                                    }
                                    // Sets the retry flag when the part number was earlier
                                    // recorded in _f13dc_, even though the pair is cached.
                                    if (_f13dc_.Contains(part_nos[i]))
                                    {
                                        retry_later = true;
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
                try
                {
                    {
                        // The lookup runs with the current directory set to bin_path. The original
                        // directory is restored in the finally block below.
                        Directory.SetCurrentDirectory(SharedResources.bin_path);
                        // Runs inside the progress dialog. It writes its results into ret_comps,
                        // failed_ident_codes, IMXFileCache and retry_later, which are captured
                        // from the enclosing method. Its whole body is wrapped in a try, so an
                        // exception ends the work without a message.
                        Func<ValdeVan.Common.Controls.CancellableProgressDialog, CancellationToken, Task> func = async (ValdeVan.Common.Controls.CancellableProgressDialog dlg, CancellationToken cancel) =>
                        {
                            // Passed as the timeout argument to GetSymbolsFromSymbolServiceAsync
                            // for every pair.
                            double timeout = 1.0;
                            try
                            {
                                // The symbol service path requests every pair, whether or not
                                // IMXFileCache already holds it, and returns before the IMX path
                                // runs.
                                if (SharedResources._f1f1a_)
                                {
                                    bool no_errors = true;
                                    for (int i = 0; i < ident_codes1.Length; i++)
                                    {
                                        string ident1 = ident_codes1[i];
                                        string ident2 = ident_codes2[i];
                                        string partNo = part_nos[i];
                                        dlg.OperationName = ident1 + "\t" + ident2 + "\t" + partNo;
                                        (bool success, string failure_reason, var comps, string save_filename, bool cancelled) = await GetSymbolsFromSymbolServiceAsync(PritaToCode.AssembledSymbolType, ident1, ident2, partNo, null, timeout, lang, false, cancel, true);
                                        // On success, main-type symbols come first, other symbol
                                        // types are appended, and the saved file is copied to a
                                        // new temporary file that is then cached.
                                        if (success)
                                        {
                                            ret_comps[i] = PritaToCode.MainTypeSymbols(comps);
                                            ret_comps[i].AddRange(PritaToCode.OtherTypeSymbols(comps));
                                            var serviceName = "SymbolService";
                                            var tmp = new Dictionary<string, _s8_>();
                                            // The symbol service result is stored under one fixed
                                            // key, and the component list goes into _s8_ in place
                                            // of domain, main and build values. The temporary
                                            // dictionary is then written to IMXFileCache.
                                            tmp[serviceName] = new _s8_(mainFrame.GenerateFileName("imx" + serviceName, "circ", Path.GetTempPath(), true, null), "", "", 0, 0, ret_comps[i]);
                                            File.Copy(save_filename, tmp[serviceName].file_name);
                                            IMXFileCache[ident1 + "\t" + ident2] = tmp;
                                        }
                                        else
                                        {
                                            // A failure reason is collected whenever one is given.
                                            // Only a failure that was not cancelled clears
                                            // no_errors and asks for a later retry.
                                            if (!string.IsNullOrEmpty(failure_reason))
                                            {
                                                failed_ident_codes.Add(ident1 + ":" + ident2 + " : " + failure_reason);
                                            }
                                            if (!cancelled)
                                            {
                                                no_errors = false;
                                                retry_later = true;
                                            }
                                        }
                                    }
                                    // Collected reasons are shown only when every failure was a
                                    // cancellation. Invoke runs the message box on ParentWnd's
                                    // thread.
                                    if (no_errors)
                                    {
                                        if (failed_ident_codes.Count > 0)
                                        {
                                            string msg = SharedResources.TransProg("~MessageFailedToResolveIdentCode");
                                            msg += Environment.NewLine + string.Join(Environment.NewLine + Environment.NewLine, failed_ident_codes);
                                            ParentWnd.Invoke(new Func<DialogResult>(() =>
                                            {
                                                return ParentWnd._f1bbe_(msg);
                                            }));
                                        }
                                    }
                                    return;
                                }
                                using (var st1 = OpenDbFile("X_CIRCTYPES"))
                                using (var st2 = OpenDbFile("X_CLASS2SYM"))
                                using (var st3 = OpenDbFile("X_MATID2SYM"))
                                using (var st4 = OpenDbFile("X_OBJ2MAIN"))
                                using (var st5 = OpenDbFile("X_SYM2CONN"))
                                using (var st6 = OpenDbFile("X_DOCK"))
                                using (var st7 = OpenDbFile("X_IMXPARTS"))
                                using (var st8 = OpenDbFile("X_SYMGROUPS"))
                                using (var st9 = new MemoryStream(UTF8Encoding.UTF8.GetBytes(GetSymbolInfoXml())))
                                using (var st10 = OpenDbFile("X_PART_NUMBER_MAPPING"))
                                {
                                    PritaTo.IMX imx = PritaTo.IMX.FromMappingTables(st1, st2, st3, st4, st5, st6, st7, st8, st9, st10);
                                    var options = new Dictionary<string, string>();
                                    options["caller-name"] = "FluidDraw Professional";
                                    options["caller-version"] = ParentWnd._f1a2e_;
                                    options["db-version"] = SharedResources._f3351_;
                                    // The IMX path only generates pairs that have no cache entry
                                    // yet. Pairs cached as failed (null) are not tried again.
                                    for (int i = 0; i < ident_codes1.Length; i++)
                                    {
                                        string ident2 = ident_codes1[i];
                                        string ident1 = ident_codes2[i];
                                        string partNo = part_nos[i];
                                        // The cache key is built from ident_codes1 first and
                                        // ident_codes2 second, which is the same order used by the
                                        // checks before and after the dialog. The locals ident2
                                        // and ident1 are swapped here, so this key still matches
                                        // those lookups even though the variable names are
                                        // reversed.
                                        string k = ident2 + "\t" + ident1;
                                        // already resolved IMX?
                                        if (!IMXFileCache.ContainsKey(k))
                                        {
                                            dlg.OperationName = ident2 + " " + ident1;
                                            // The options dictionary is reused for all pairs, so
                                            // part-number is overwritten for each one.
                                            options["part-number"] = partNo;
                                            FTCircuit.ComponentList<FTComponent> components_total = null;
                                            IMX.CircuitGenerationResult ret = null;
                                            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                                            {
                                                // The swapped locals pass ident_codes1[i] first and
                                                // ident_codes2[i] second, which is the same argument
                                                // order AssembleIdentCodeIMXBg uses.
                                                ret = await imx.CreateCircuitAsync(ident2 ?? "", ident1 ?? "", "ALL", cancel, options);
                                            }
                                            else
                                            {
                                                ret = await imx.CreateCircuitAsync(ident2 ?? "", ident1 ?? "", "MFS", cancel, options);
                                            }
                                            var tmp = new Dictionary<string, _s8_>();
                                            bool part_not_found_nc = false;
                                            if (ret != null && ret.Error == IMX.GenerationError.NoError && ret.Circuits != null)
                                            {
                                                RectangleD bounding_box = new RectangleD();
                                                // The first circuit is placed at offset 144. If its
                                                // bottom is 500, the next one goes at 644. Only
                                                // circuits that produced components move the offset
                                                // on.
                                                double height_so_far = 0;
                                                foreach (var circuit in ret.Circuits)
                                                {
                                                    var domain = circuit.Item1;
                                                    var fd_main = circuit.Item2;
                                                    var build = circuit.Item3;
                                                    var key = domain + fd_main + build;
                                                    tmp[key] = new _s8_(mainFrame.GenerateFileName("imx" + key, "circ", Path.GetTempPath(), true, null), circuit.Item1, circuit.Item2, circuit.Item3, circuit.Item4, null);
                                                    circuit.Item5.Save(tmp[key].file_name);
                                                    if (components_total == null)
                                                        components_total = new FTCircuit.ComponentList<FTComponent>();
                                                    var c = ReadImxCircuit(tmp[key].file_name, circuit.Item1, circuit.Item2, circuit.Item3, circuit.Item4,height_so_far + 144, out bounding_box);
                                                    if (c != null && c.Count > 0)
                                                    {
                                                        components_total.AddRange(c);
                                                        height_so_far = bounding_box.Bottom;
                                                    }
                                                }
                                                // The list is assigned even when every circuit came
                                                // back empty, in which case it holds no components.
                                                ret_comps[i] = components_total;
                                            }
                                            else if (ret.Error == IMX.GenerationError.NoImxPartNumber || ret.Error == IMX.GenerationError.ServerProhibitsImx)
                                            {
                                                // These two errors count as "retry later": the part
                                                // number goes to _f13dc_ and the pair gets a null
                                                // cache entry.
                                                part_not_found_nc = true;
                                            }
                                            else if (ident_codes1.Length == 1)
                                            {
                                                // For a single pair the error is shown right away.
                                                // Both unexpected-error kinds use the no-connection
                                                // message, and any server message is appended in
                                                // parentheses.
                                                string msg = SharedResources.TransProg("~MessageFailedToResolveIdentCode");
                                                if (ret.Error == IMX.GenerationError.UnexpectedException || ret.Error == IMX.GenerationError.UnexpectedError)
                                                {
                                                    msg = SharedResources.TransProg("~MessageNoInternetConnectionAvailable");
                                                }
                                                if (!String.IsNullOrEmpty(ret.ErrorMessage))
                                                    msg += Environment.NewLine + "(" + ret.ErrorMessage + ")";

                                                ParentWnd.Invoke(new Func<DialogResult>(() =>
                                                {
                                                    return ParentWnd._f1bbe_(msg);
                                                }));
                                            }
                                            else
                                            {
                                                // With several pairs, failures are collected and
                                                // reported only after the dialog closes, if fewer
                                                // than two pairs were passed.
                                                failed_ident_codes.Add(ident2 + ":" + ident1 + " : " + ret.ErrorMessage);
                                            }
                                            // A pair is cached only when it produced components.
                                            // Otherwise it gets a null entry and its temporary
                                            // files are deleted.
                                            if (components_total != null && components_total.Count > 0 && tmp.Count > 0)
                                            {
                                                IMXFileCache[k] = tmp;
                                                DropObjectsWithoutGraphics(components_total);
                                            }
                                            else
                                            {
                                                if (part_not_found_nc)
                                                {
                                                    retry_later = true;
                                                    _f13dc_.Add(partNo);
                                                }
                                                IMXFileCache[k] = null;
                                                try
                                                {
                                                    foreach (var circ in tmp.Values)
                                                    {
                                                        if (circ.file_name != null)
                                                            File.Delete(circ.file_name);
                                                    }
                                                }
                                                catch { }
                                            }
                                            components_total = null;
                                        }
                                    }
                                }
                            }
                            catch { }
                        };
                        // The dialog is shown as soon as any pair lacks a cache entry. For
                        // example, with three pairs of which two are cached, the dialog still
                        // runs.
                        bool try_offline = false;
                        for (int i = 0; i < ident_codes1.Length; i++)
                        {
                            string ident1 = ident_codes1[i];
                            string ident2 = ident_codes2[i];
                            string part_no = part_nos[i];

                            string k = ident1 + "\t" + ident2;
                            if (!IMXFileCache.ContainsKey(k))
                            {
                                try_offline = true;
                                break;
                            }
                        }
                        if (try_offline)
                        {
                            using (var dlg = new ValdeVan.Common.Controls.CancellableProgressDialog(
                                // title: 
                                "FluidDraw Professional",
                                // cancel_button_text
                                SharedResources.TransProg("~ButtonCancel"),
                                // action: 
                                func,
                                // max_progress: 
                                100,
                                // marquee: 
                                System.Windows.Forms.ProgressBarStyle.Marquee)
                            )

                            {
                                // A single pair shows both its codes as the operation name before
                                // work starts.
                                if (ident_codes1.Length == 1)
                                    dlg.OperationName = ident_codes1[0] + " " + ident_codes2[0];
                                dlg.InfoText = SharedResources.TransProg("~TitleWaitWhileLoading");
                                // Allows 30 seconds per pair, capped at 120. One pair gives 30
                                // seconds, three give 90, and five or more give 120.
                                dlg.CancelDelay = new TimeSpan(0, 0, Math.Min(120, 30 * ident_codes1.Length));
                                try
                                {
                                    // Any result other than OK counts as aborted. The caller gets
                                    // null and failed set to true, and the finally block still
                                    // restores the working directory and the retry flag.
                                    if (dlg.ShowDialog(this) != DialogResult.OK)
                                    // aborted
                                    {
                                        failed = true;
                                        return null;
                                    }
                                }
                                catch { }
                            }
                        }
                        // The collected failures go into one message, with the entries separated
                        // by blank lines.
                        if (failed_ident_codes.Count > 0)
                        {
                            if (ident_codes1 == null || ident_codes1.Length < 2)
                            {
                                string msg = SharedResources.TransProg("~MessageFailedToResolveIdentCode");
                                msg += Environment.NewLine + string.Join(Environment.NewLine + Environment.NewLine, failed_ident_codes);
                                ParentWnd.Invoke(new Func<DialogResult>(() =>
                                {
                                    return ParentWnd._f1bbe_(msg);
                                }));
                            }
                        }
                        // Returns the array even when some entries are still null, so callers must
                        // check each index.
                        return ret_comps;
                    }
                }
                catch { }
                finally
                {
                    // Assigned in finally, so the retry flag also reaches the caller on the early
                    // return after an aborted dialog.
                    retry = retry_later;
                    // The working directory is changed to bin_path for the lookup, so it has to be
                    // restored on every exit path.
                    Directory.SetCurrentDirectory(working_directory);
                }
            }
            catch { }
            // Reached when the outer code throws. For example, a null ident_codes1 fails when the
            // array is created, and the caller gets null with retry and failed both false.
            return null;
        }
    }

}
