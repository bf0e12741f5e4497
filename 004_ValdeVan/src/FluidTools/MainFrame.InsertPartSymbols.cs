/*
 * Inserts catalog parts as symbol clones, text labels or mapping-circuit components into a
 * circuit, links children to parents and ports, and lays the result out on the page.
 * InsertPartSymbols walks each part's symbol entries and places each clone at a running x/y
 * cursor. It records parents in core_parents and child_links, and collects every new object in
 * all_inserted_comps_and_texts, which is added to the circuit in one step after the loop.
 * ConnectChildSymbol sets a child's owner and points a named parent port at the child's virtual
 * connector, adding each circuit it touches to the shared updated set that InsertPartSymbols flags
 * at the end. LayoutInsertedClusters then re-packs the placed clones into rows. InsertChildSymbols
 * recursively adds the symbols that the part-number mapping places below a component, sharing the
 * caller's cursor through ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
    public partial class MainFrame : Form
    {
        /// <summary>
        /// Inserts the symbols of the parts in the result list into the specified circuit, places them from the given offset
        /// and connects child symbols to their parent components.
        /// After inserting the components the screen of the circuit is updated.
        /// </summary>
        /// <param name="circ">The circuit to insert into</param>
        /// <param name="start_comp_id">The component used as parent of inserted text labels</param>
        /// <param name="offset_x">Page X/pixel offset</param>
        /// <param name="offset_y">Page Y/pixel offset</param>
        /// <param name="lang">The current user language</param>
        /// <param name="res_list">A list with symbols to insert</param>
        /// <param name="reference_comp_id">Optional ID of a reference component to use for child components etc</param>
        /// <param name="reference_mapping">Optional mapping instructions for the reference component</param>
        /// <param name="connect_to_reference">Set to true to connect the parent component to the reference component.</param>
        /// <param name="link_to_reference">Set to true to link all parent components to the reference component</param>
        /// <param name="link_comp">The optional linked child component of the reference component</param>
        private void InsertPartSymbols(FTCircuit circ, long start_comp_id, double offset_x, double offset_y, string lang, List<XMLInOut.PartWithSymbols> res_list, long reference_comp_id, SharedResources.PartNoRemap.PartNoRemapEntry reference_mapping, bool connect_to_reference, bool link_to_reference, FTComponent link_comp, Dictionary<XMLInOut.PartWithSymbols, FTCircuit.ComponentList<FTComponent>> new_local_components = null)
        {
            // Any exception is swallowed by the outer catch, so steps that already ran, for
            // example objects already added to circ, stay as they are and nothing is reported.
            try
            {
                circ._f2fb2_();
                circ._ff61_();
                // prj may be null; the mapping-circuit, object-browser, position-number and
                // port-link steps below run only when it is set.
                GalriVia.FTProject prj = _f1456_(circ);
                // x and y form the placement cursor, added to offset_x/offset_y when a clone is
                // moved. row_height holds the tallest extent seen in the current row. The cursor
                // starts at 20,20 and returns to x = 10 on each row wrap.
                double x = 20, y = 20, row_height = 10;

                // The set is shared with ConnectChildSymbol, which adds the owning circuit of each
                // connector it unlinks; the final loop flags every entry other than circ and the
                // mapping circuit.
                HashSet<FTCircuit> updated = new() { circ };
                // ^^ all circuits that are updated with some inserted object

                FTCircuit.ComponentList<FTComponent> all_inserted_comps_and_texts = new();
                // Set from prj._f43b6_(true) in several branches and kept across parts, so the
                // value from the last such call receives parent_comp after each part's symbols are
                // done.
                FTCircuit mapping_circuit = null;
                // Ensures mapping_circuit._f2fb2_(false) runs only before the first parent
                // component is written to the mapping circuit, and tells the end of the method to
                // run _f3009_ on that circuit too.
                bool mapping_written = false;
                FTComponent reference_parent = null;

                // The pass loop runs from -1 up to iterations - 1, so this gives 3 passes without
                // the library file and 8 with it; only the final pass can build components.
                int iterations = 2;    // Number of iterations
                if (File.Exists(Path.Combine(SharedResources.inst_path, "sym\\sym5.lib")))
                { iterations = 7; }

                // Holds the IDs of ports already used for a redirected parent, so a second child
                // naming the same port moves on to the next inserted component that has that port.
                HashSet<long> linked_ports = new();        // To prevent double links
                // Collects parent components that go into the mapping circuit rather than circ;
                // they join the position numbering and have their symbol-name attribute removed at
                // the end.
                List<FTComponent> extra_components = new();

                FTComponent reference_comp = null;
                // An ID of zero or less means no reference component, and the key -1 entry is then
                // never seeded from it.
                if (reference_comp_id > 0)
                {
                    // Looks in circ first and falls back to the whole project.
                    reference_comp = circ.FindComponent(reference_comp_id);
                    if (reference_comp == null && prj != null)
                    {
                        reference_comp = prj.FindComponent(reference_comp_id, out FTCircuit _);
                    }

                    // Climbs the _f9de_ chain to the highest ancestor that can be found. Example:
                    // reference 5 has _f9de_ 3 and component 3 has _f9de_ 0, so reference_comp
                    // ends as 3. An ancestor that is in neither circ nor the project stops the
                    // climb at the last one found.
                    while (reference_comp != null && reference_comp._f9de_ > 0)
                    {
                        FTComponent p = circ.FindComponent(reference_comp._f9de_);
                        if (p == null && prj != null)
                        {
                            p = prj.FindComponent(reference_comp._f9de_, out FTCircuit _);
                        }
                        if (p == null) { break; }
                        reference_comp = p;
                    }
                }

                // One list per placed clone, handed to LayoutInsertedClusters after everything is
                // in the circuit.
                List<List<FTComponent>> inserted_clusters = new();

                foreach (XMLInOut.PartWithSymbols main_symbol in res_list)
                {
                    // parent_comp, browser_comp, core_parents and child_links start fresh for each
                    // part, so parent links never cross from one part to the next.
                    // reference_parent and mapping_circuit are declared outside the loop and keep
                    // their values.
                    FTComponent parent_comp = null;
                    FTComponent browser_comp = null;
                    // Maps a symbol's object ID to the component that later symbols of the same
                    // part attach to. The key -1 is special: the core-parent lookup accepts any
                    // negative key for every object ID.
                    Dictionary<int, FTComponent> core_parents = new();
                    // Maps a parent's ID to its child components, so ConnectChildSymbol can search
                    // those children when the parent itself has no port with the requested name.
                    Dictionary<long, List<FTComponent>> child_links = new();
                    if (reference_comp != null)
                    {
                        // With link_to_reference, the reference serves only as reference_parent,
                        // used when a ParentID names the reference mapping's object ID. Otherwise
                        // it is stored under key -1 and becomes the core parent of every symbol of
                        // this part.
                        if (link_to_reference)
                        {
                            reference_parent = reference_comp;
                        }
                        else
                        {
                            core_parents[-1] = reference_comp;
                        }
                    }

                    // A part without symbol entries gets one default entry, so it still passes
                    // through the symbol loop below once.
                    if (main_symbol.Symbols == null || main_symbol.Symbols.Count < 1)
                    {
                        main_symbol.Symbols = new() { new XMLInOut.PartWithSymbols.PartSymbol(new SharedResources.PartNoRemap.PartNoRemapEntry(null, null, false, "1", "0", "99", "MFS", false), null) };
                    }
                    foreach (XMLInOut.PartWithSymbols.PartSymbol symbol in main_symbol.Symbols)
                    {
                        // object_id is the key into core_parents. A sort_order of 0 chooses the
                        // mapping-circuit branch when there is no symbol circuit. parent_id has
                        // the form "objectID:port" and is split on ':' further down.
                        int object_id = symbol.PartNoRemapEntry.ObjectID_Value;
                        int sort_order = symbol.PartNoRemapEntry.SortOrder;
                        string parent_id = symbol.PartNoRemapEntry.ParentID;
                        // Without _f49cd_ there is no circuit to clone, and the final pass takes
                        // the branch that builds a mapping component or a text label instead.
                        FTCircuit symbol_circuit = symbol._f49cd_ != null ? new FTCircuit(_f132f_, symbol._f49cd_) : null;
                        bool inserted = false;
                        // Starts from the setting in _f1aa9_ and may be replaced for X_VARIANTS
                        // parts or by ident-code components before auto attributes are written.
                        string text_format = _f1aa9_._f2358_;

                        // Only the pass where pass + 1 equals iterations, and only while inserted
                        // is false, builds a component list. Earlier passes leave comps null and
                        // skip the whole block. Example: with iterations 2 the passes are -1, 0
                        // and 1, and only pass 1 builds.
                        for (int pass = -1; pass < iterations; pass++)
                        {
                            FTCircuit.ComponentList<FTComponent> comps = null;
                            if (pass + 1 == iterations && !inserted)
                            {
                                if (symbol_circuit != null && symbol_circuit.Components != null && symbol_circuit.Components.Count > 0)
                                {
                                    // The clone is what gets inserted, so the symbol circuit
                                    // itself is not changed by the edits below.
                                    comps = symbol_circuit.Clone(true, true, true);
                                    // X_VARIANTS parts with a type set switch to the DKI type text
                                    // format.
                                    if (main_symbol.DkiDbStruct.sym == "X_VARIANTS" && !string.IsNullOrEmpty(main_symbol.DkiDbStruct.type))
                                    {
                                        text_format = FTConst.DKIType;
                                    }
                                    try
                                    {
                                        // Split always returns at least one element, so filtering
                                        // runs whenever Domain is non-null; a null Domain throws
                                        // and the empty catch leaves comps unfiltered. Example:
                                        // Domain "A;B" keeps components whose domain is empty, A
                                        // or B, and an empty Domain removes every component with a
                                        // non-empty domain.
                                        HashSet<string> domains = new(symbol.PartNoRemapEntry.Domain.Split(new char[] { ';' }));
                                        if (domains.Count > 0)
                                        {
                                            // Iterates over an array copy because components are
                                            // removed from comps inside the loop.
                                            foreach (FTComponent domain_comp in comps.ToArray())
                                            {
                                                if (!string.IsNullOrEmpty(domain_comp.DKI.domain) && !domains.Contains(domain_comp.DKI.domain))
                                                {
                                                    comps.Remove(domain_comp);
                                                }
                                                else
                                                {
                                                    // Among the kept build-1 components, _f13db_ 1 or 2
                                                    // selects an ident-code format; a later match
                                                    // overwrites an earlier one.
                                                    if (domain_comp.DKI.build == 1)
                                                    {
                                                        if (domain_comp.DKI._f13db_ == 1)
                                                        {
                                                            text_format = FTConst.DKIIdentCode1;
                                                        }
                                                        else if (domain_comp.DKI._f13db_ == 2)
                                                        {
                                                            text_format = FTConst.DKIIdentCode2;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch { }
                                }
                                else
                                {
                                    // The parent component built here is not put into comps; it is
                                    // written to the mapping circuit after the part's symbol loop
                                    // if that circuit does not already hold it.
                                    if (sort_order == 0)
                                    {
                                        // Both a symbol name and a project are needed; otherwise
                                        // nothing is built and comps stays null for this symbol.
                                        if (!string.IsNullOrEmpty(symbol.PartNoRemapEntry.SymbolName) && prj != null)
                                        {
                                            mapping_circuit = prj._f43b6_(true);

                                            if (mapping_circuit != null)
                                            {
                                                parent_comp = new(FTObject.ObjectType.Component);
                                                parent_comp.designation = symbol.PartNoRemapEntry.SymbolName;
                                                parent_comp._f34d7_._f39ce_ = true;
                                                parent_comp._f34d7_._f39c9_ = symbol.PartNoRemapEntry.SymbolName;
                                                parent_comp.WriteCatalogAttributes(main_symbol.DkiDbStruct, lang, _f1aa9_._f22fe_);
                                                parent_comp.ApplyRemappedDesignation();
                                                // Registers the new parent under this entry's object
                                                // ID, so later symbols of the same part whose object
                                                // ID matches find it as their core parent.
                                                core_parents[object_id] = parent_comp;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Entries with a non-zero sort order and no symbol circuit
                                        // become a single 150 by 10 text label. Its attached
                                        // parent is the start_comp_id component, and its lines
                                        // come from GetPartsListTextLink.
                                        FTComponent text_comp = new FTComponent(FTObject.ObjectType.Text, circ.FindComponent(start_comp_id), true);
                                        FTComponent.ComponentGraphics.TextAlignHor h_align = FTComponent.ComponentGraphics.TextAlignHor.Center;
                                        FTComponent.ComponentGraphics.TextAlignVer v_align = FTComponent.ComponentGraphics.TextAlignVer.Top;
                                        text_comp.GraphProps.extent.Width = 150;
                                        text_comp.GraphProps.extent.Height = 10;
                                        string[] txts = GetPartsListTextLink(main_symbol.DkiDbStruct, text_comp);
                                        text_comp.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(txts, FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e199_, 0d, Color.Black, h_align, v_align, FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                                        // A one-element list in circ's basic unit, so the unit
                                        // change below has nothing to convert for it.
                                        comps = new(1, circ.basic_unit);
                                        comps.Add(text_comp);
                                    }
                                }
                            }
                            if (comps != null)
                            {
                                // Normalizes the comps for this circuit before the bounding origin
                                // is measured; the shared call keeps the clone consistent with
                                // circ.basic_unit.
                                FTCircuit.ChangeBasicUnit(comps, circ.basic_unit);
                                // max_width starts at 10, so each clone moves the cursor right by
                                // at least 30.
                                double max_width = 10;
                                bool data_set = false;
                                FTCircuit.ComponentList<FTComponent> texts = new();
                                // left and top end up as the minimum origin over the clone, so the
                                // offset below puts its top-left corner at the cursor. Example:
                                // origins (40,60) and (25,80) give left 25 and top 60; with x = 20
                                // and offset_x = 100, each X moves by 95, so 25 becomes 120.
                                double left = 0;
                                double top = 0;
                                if (comps != null && comps.Count > 0)
                                {
                                    left = comps[0].GraphProps.origin.X;
                                    top = comps[0].GraphProps.origin.Y;
                                }
                                foreach (FTComponent pos_comp in comps)
                                {
                                    if (pos_comp.GraphProps.origin.X < left)
                                    {
                                        left = pos_comp.GraphProps.origin.X;
                                    }
                                    if (pos_comp.GraphProps.origin.Y < top)
                                    {
                                        top = pos_comp.GraphProps.origin.Y;
                                    }
                                }
                                // A count above 1 sends the first eligible component down the
                                // detailed-designation path instead of the single-designation
                                // path.
                                int comp_count = CountMutiplePropertyFormat(comps);

                                bool moved_to_browser = false;
                                // When the clone's last component is Marked, the ObjectBrowser
                                // feature is on and there is a project, that component is taken
                                // out of the clone and placed in the mapping circuit as
                                // parent_comp.
                                if (comps.Count > 0 && comps.Last().Marked && SharedResources._f3369_(SharedResources._f3363_.ObjectBrowser) && prj != null)
                                {
                                    mapping_circuit = prj._f43b6_(true);
                                    if (mapping_circuit != null)
                                    {
                                        parent_comp = comps.Last();
                                        string old_designation = parent_comp.designation;
                                        comps.Remove(parent_comp);
                                        // The same _f2fc1_ call is made on the component before it
                                        // is added, as for circ's objects at the end, except with
                                        // the mapping circuit as target.
                                        mapping_circuit._f2fc1_(new() { parent_comp }, true, _f1aa9_._f10a7_, _f1aa9_._f22f8_, true, true, prj, true, true);
                                        mapping_circuit.Components.Add(parent_comp);

                                        // Re-points texts that linked to the old designation in
                                        // the mapping circuit. An ObjectID link gets the parent's
                                        // new ID and designation as its text. Any other attribute
                                        // link keeps the name after the last '.' and resolves its
                                        // ID through _f351b_. Example: a link name ending ".K.X"
                                        // keeps "X".
                                        foreach (FTComponent tc in comps)
                                        {
                                            try
                                            {
                                                // Only texts with exactly one link name are
                                                // re-pointed; a failure on one text is caught and
                                                // the loop goes on with the next.
                                                if (tc.IsLinkedText && tc.GraphProps.text_box != null && tc.GraphProps.text_box.LinkNames != null && tc.GraphProps.text_box.LinkNames.Length == 1)
                                                {
                                                    if (tc.GraphProps.text_box.LinkNames[0].EndsWith(mapping_circuit.description + "." + old_designation + "." + FTConst.ObjectID))
                                                    {
                                                        tc.GraphProps.text_box.LinkIds = new long[] { parent_comp.ID };
                                                        tc.GraphProps.text_box.TextLines[0] = parent_comp.designation;
                                                        tc._f9de_ = parent_comp.ID;
                                                        tc.GraphProps.text_box.LinkNames[0] = prj.circuit_tree._f4359_(mapping_circuit) + "." + parent_comp.designation + "." + FTConst.ObjectID;
                                                    }
                                                    else if (tc.GraphProps.text_box.LinkNames[0].Contains(mapping_circuit.description + "." + old_designation + "."))
                                                    {
                                                        int index = tc.GraphProps.text_box.LinkNames[0].LastIndexOf(".");
                                                        if (index > 0)
                                                        {
                                                            string val = tc.GraphProps.text_box.LinkNames[0].Substring(index + 1);
                                                            long id = parent_comp._f351b_(val);
                                                            tc.GraphProps.text_box.LinkIds = new long[] { id };
                                                            tc._f9de_ = parent_comp.ID;
                                                            tc.GraphProps.text_box.LinkNames[0] = prj.circuit_tree._f4359_(mapping_circuit) + "." + parent_comp.designation + "." + val;
                                                        }
                                                    }
                                                }
                                                // Components whose _f1d2b_ ends with the mapping
                                                // circuit's description and the old designation are
                                                // moved to the new parent's ID.
                                                if (tc._f35ad_ && tc._f34d7_ != null && tc._f34d7_._f1d2b_.EndsWith(mapping_circuit.description + "." + old_designation))
                                                {
                                                    tc._f34d7_._f14d8_ = parent_comp.ID;
                                                }
                                            }
                                            catch { }
                                        }
                                        // This flag stops the single-designation branch further
                                        // down from running for this clone.
                                        moved_to_browser = true;
                                    }
                                }
                                foreach (FTComponent comp in comps)
                                {
                                    // Every component of the clone gets the same shift, so its
                                    // internal layout is kept.
                                    comp.GraphProps.origin.Offset(x + offset_x - left, y + offset_y - top);
                                    if (comp.GraphProps.extent.Width > max_width)
                                    {
                                        max_width = comp.GraphProps.extent.Width;
                                    }
                                    if (comp.GraphProps.extent.Height > row_height)
                                    {
                                        row_height = comp.GraphProps.extent.Height;
                                    }

                                    // New objects are shown selected after insertion.
                                    comp.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
                                    // When _f2e4b_ is false, every new component is put on the
                                    // current layer; otherwise each keeps its own layer.
                                    if (!circ.DrawingLayers._f2e4b_) { comp.GraphProps.layer = circ.DrawingLayers.currentLayer; }

                                    // data_set limits the part data to the first eligible
                                    // component of each clone. Texts (attached_object set), components
                                    // flagged is_move_packed and build-2 components are skipped.
                                    if (comp.attached_object == null && !comp.is_move_packed && !data_set)
                                    {
                                        // Only the first component that is not a text, not
                                        // move-packed and not build 2 receives the part's catalog
                                        // data, designation and parent handling.
                                        if (comp.DKI == null || comp.DKI.build != 2)
                                        {
                                            data_set = true;
                                            comp.WriteCatalogAttributes(main_symbol.DkiDbStruct, lang, _f1aa9_._f22fe_);
                                            comp.AssignReferenceDesignation(main_symbol.DkiDbStruct);
                                            comp.ApplyRemappedDesignation();
                                            try
                                            {
                                                // When the component's symbol name equals the
                                                // mapping entry's symbol name, the entry's
                                                // designation replaces the computed one; a null DKI
                                                // or _f34d7_ throws and the designation is kept.
                                                if (comp._f3916_ && symbol.PartNoRemapEntry != null && comp.DKI.sym_name == symbol.PartNoRemapEntry.SymbolName)
                                                {
                                                    comp.designation = comp._f34d7_._f39c9_ = symbol.PartNoRemapEntry.Designation;
                                                }
                                            }
                                            catch { }
                                            // Auto attributes are added only to components without
                                            // their own text box. The new texts go into texts and
                                            // can enlarge max_width and row_height.
                                            if (comp.GraphProps.text_box == null)
                                            {
                                                InsertAllAutoAttributes(ref max_width, ref row_height, texts, comp, circ.DrawingLayers._f2e4b_ ? comp.GraphProps.layer : circ.DrawingLayers.currentLayer, text_format, lang, circ.FindCircuitAutoAttributeDisplay(prj));
                                            }
                                            if (comp_count > 1)
                                            {
                                                // Skipped entirely when _f22eb_ is set, so no
                                                // detailed designation is made.
                                                if (!_f1aa9_._f22eb_)
                                                {
                                                    if (SharedResources._f3369_(SharedResources._f3363_.ObjectBrowser) && prj != null)
                                                    {
                                                        mapping_circuit = prj._f43b6_(true);
                                                        // A browser parent is used only for _f3993_
                                                        // components without _f3a00_. The key -1 component
                                                        // is reused when it is already in the mapping
                                                        // circuit; otherwise a new empty component is made.
                                                        if (mapping_circuit != null && comp._f3993_ && string.IsNullOrEmpty(main_symbol.DkiDbStruct._f3a00_))
                                                        {
                                                            if (core_parents.ContainsKey(-1) && mapping_circuit.FindComponent(core_parents[-1].ID) != null)
                                                            {
                                                                parent_comp = core_parents[-1];
                                                            }
                                                            else
                                                            {
                                                                parent_comp = new(FTObject.ObjectType.Component);
                                                            }
                                                        }
                                                    }
                                                    if (string.IsNullOrEmpty(main_symbol.DkiDbStruct._f3a00_))
                                                    {
                                                        // The returned component is collected with the other
                                                        // new objects; a null result adds nothing.
                                                        browser_comp = InsertDetailedDesignation(comp, circ.GetDesignationFormat(prj), parent_comp);
                                                    }
                                                    if (browser_comp != null)
                                                    {
                                                        all_inserted_comps_and_texts.Add(browser_comp);
                                                    }
                                                }
                                            }
                                            else if (!moved_to_browser)
                                            {
                                                // Without the browser move, a component with a part
                                                // number gets UserDefined as its designating system
                                                // when undefined, and its current designation stored
                                                // in _f39c9_ once.
                                                if (inserted)
                                                {
                                                    CreateAutoSymbols(prj, all_inserted_comps_and_texts, comp);
                                                }
                                                else if (comp.DKI != null && !string.IsNullOrEmpty(comp.DKI.part_nr))
                                                {
                                                    if (comp._f34d7_.designating_system == FTComponent.DesignatingSystem.Undefined) { comp._f34d7_.designating_system = FTComponent.DesignatingSystem.UserDefined; }
                                                    if (!comp._f34d7_._f39ce_)
                                                    {
                                                        comp._f34d7_._f39c9_ = comp.designation;
                                                        comp._f34d7_._f39ce_ = true;
                                                    }
                                                }
                                            }
                                            // Takes the first key that is negative or equal to
                                            // this symbol's object ID, so a seeded key -1 wins
                                            // over a matching object ID when it comes first.
                                            FTComponent core_parent = null;
                                            foreach (int key in core_parents.Keys)
                                            {
                                                if (key < 0 || key == object_id)
                                                {
                                                    core_parent = core_parents[key];
                                                    break;
                                                }
                                            }
                                            // With _f1f1a_ set and no core parent yet, the first
                                            // eligible component among new_local_components for
                                            // this part becomes the core parent and is stored
                                            // under object_id.
                                            if (SharedResources._f1f1a_ && core_parent == null && new_local_components != null &&
                                                new_local_components.TryGetValue(main_symbol, out var new_symbol_comps))
                                            {
                                                List<FTComponent> all_new_comps = new_symbol_comps.ToList();
                                                try
                                                {
                                                    // Compare(b, a) sorts domains in descending,
                                                    // case-insensitive order, with a null domain treated
                                                    // as empty and placed last. Example: "B", "", "A"
                                                    // sort to "B", "A", "". A null DKI throws and the
                                                    // list stays unsorted.
                                                    all_new_comps.Sort((FTComponent a, FTComponent b) => { return String.Compare(b.DKI.domain ?? "", a.DKI.domain ?? "", true); });

                                                }
                                                catch { }
                                                foreach (FTComponent local_comp in all_new_comps)
                                                {
                                                    if (local_comp.attached_object == null && !local_comp.is_move_packed)
                                                    {
                                                        if (local_comp.DKI == null || local_comp.DKI.build != 2)
                                                        {
                                                            core_parent = local_comp;
                                                            core_parents[object_id] = local_comp;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            // Without a core parent, this symbol becomes the
                                            // parent for its own object ID and is then connected
                                            // to the parent named in its ParentID.
                                            if (core_parent == null)
                                            {
                                                // parent_comp takes the slot only for object IDs of
                                                // 1 or less. Example: with parent_comp set, object
                                                // ID 1 stores parent_comp and object ID 2 stores
                                                // comp.
                                                core_parents[object_id] = parent_comp != null && object_id <= 1 ? parent_comp : comp;
                                                if (!string.IsNullOrEmpty(parent_id))
                                                {
                                                    // Splits into parent object ID and port name
                                                    string[] parent_parts = parent_id.Split(new char[] { ':' });
                                                    int parent_key = -1;
                                                    // Example: ParentID "2:P" gives parent_key 2 and
                                                    // port "P". The key must already be in core_parents,
                                                    // or, with link_to_reference, must equal the
                                                    // reference mapping's object ID. A key that does not
                                                    // parse becomes 0 and fails the check.
                                                    if (parent_parts.Length > 0 && int.TryParse(parent_parts[0], out parent_key) && parent_key > 0 &&
                                                        (core_parents.ContainsKey(parent_key) || (link_to_reference && reference_parent != null && (reference_mapping != null && parent_key == reference_mapping.ObjectID_Value))))
                                                    {
                                                        // With link_to_reference the reference parent is
                                                        // used even when parent_key is also in core_parents.
                                                        FTComponent parent = link_to_reference ? reference_parent : core_parents[parent_key];
                                                        // Seeds link_comp as a child of the reference parent
                                                        // once per part, so the port search in
                                                        // ConnectChildSymbol also looks there.
                                                        if (reference_parent != null && link_comp != null && !child_links.ContainsKey(reference_parent.ID))
                                                        {
                                                            child_links[reference_parent.ID] = new() { link_comp };
                                                        }
                                                        try
                                                        {
                                                            // When the parent is parent_comp and a port is
                                                            // named, the child attaches instead to the first
                                                            // inserted component owned by parent_comp that has
                                                            // that port unused. Example: two children naming
                                                            // port P go to two different owned components.
                                                            if (parent_parts.Length > 1 && parent == parent_comp)
                                                            {
                                                                foreach (FTComponent linked_comp in all_inserted_comps_and_texts)
                                                                {
                                                                    if (linked_comp._f34d7_._f14d8_ == parent_comp.ID)
                                                                    {
                                                                        FTConnector linked_port = linked_comp.FindConnectorByIdent(parent_parts[1]);
                                                                        if (linked_port != null && !linked_ports.Contains(linked_port.ID))
                                                                        {
                                                                            parent = linked_comp;
                                                                            linked_ports.Add(linked_port.ID);
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch { }

                                                        // The parent's collected children, if any, are
                                                        // passed so that a port missing on the parent itself
                                                        // can be found on one of them.
                                                        ConnectChildSymbol(comp, parent_parts, parent, child_links.ContainsKey(parent.ID) ? child_links[parent.ID] : null, false, circ, prj, updated);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // The first symbol that meets an existing core
                                                // parent while connect_to_reference is set links the
                                                // reference side to comp, using the reference
                                                // mapping's ParentID. The flag is then cleared, so
                                                // this happens once per call, and comp replaces the
                                                // key -1 entry.
                                                if (connect_to_reference && reference_mapping != null)
                                                {
                                                    string[] parent_parts = reference_mapping.ParentID.Split(new char[] { ':' });
                                                    ConnectChildSymbol(core_parent, parent_parts, comp, child_links.ContainsKey(core_parent.ID) ? child_links[core_parent.ID] : null, true, circ, prj, updated);
                                                    connect_to_reference = false;
                                                    core_parents[-1] = comp;
                                                }
                                                else
                                                {
                                                    if (!child_links.ContainsKey(core_parent.ID))
                                                    {
                                                        child_links[core_parent.ID] = new() { comp };
                                                    }
                                                    else
                                                    {
                                                        child_links[core_parent.ID].Add(comp);
                                                    }
                                                    // Otherwise the component becomes a child of the
                                                    // core parent. child_links collects these children
                                                    // so that later port lookups in ConnectChildSymbol can search
                                                    // them.
                                                    comp._f9de_ = core_parent.ID;
                                                    comp.CopyCatalogDataFrom(core_parent, true);
                                                    comp._f127b_ = false;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Every component of the clone is collected, whether or not it
                                // received catalog data.
                                all_inserted_comps_and_texts.AddRange(comps);
                                // Side elements are built only when auto-attribute texts were made
                                // and a parent component exists.
                                if (texts.Count > 0 && parent_comp != null)
                                {
                                    CreateSideElement(ref row_height, all_inserted_comps_and_texts, ref parent_comp, browser_comp, text_format, comps, ref max_width, texts);
                                }
                                // Texts without an owner are inserted as standalone objects only
                                // when _f2357_ is set or a parent component exists. Otherwise
                                // owned texts are not collected, and the first owner attribute
                                // matching a text's single link has _f3970_ cleared, which ends
                                // the loop.
                                if (_f1aa9_._f2357_ || parent_comp != null)
                                {
                                    foreach (FTComponent new_text in texts)
                                    {
                                        if (new_text.attached_object == null)
                                        {
                                            all_inserted_comps_and_texts.Add(new_text);
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (FTComponent text in texts)
                                    {
                                        try
                                        {
                                            if (text.attached_object != null)
                                            {
                                                if (text.attached_object is FTComponent owner)
                                                {
                                                    // The `&` does not short-circuit, so a null LinkIds
                                                    // throws here, and the catch skips that text.
                                                    if (text.GraphProps.text_box.LinkIds != null & text.GraphProps.text_box.LinkIds.Length == 1)
                                                    {
                                                        FTComponent.ComponentAttribute attribute = owner.GetAttribute(text.GraphProps.text_box.LinkIds[0]);
                                                        if (attribute != null && text.GraphProps.text_box.LinkIds[0] == attribute.ID)
                                                        {
                                                            attribute._f3970_ = null;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                }
                                // A copy of the clone list, so the later layout moves exactly
                                // these components together with their related objects.
                                if (comps != null && comps.Count > 0)
                                {
                                    inserted_clusters.Add(new(comps));
                                }
                                // Wraps once x passes 500. Example: x = 20 and a width of 150 give
                                // 190, then 360, then 530, which wraps to x = 10 with y increased
                                // by the row height plus 20.
                                x = x + max_width + 20;
                                if (x > 500)
                                {
                                    x = 10;
                                    y = y + row_height + 20;
                                    row_height = 10;
                                }
                            }
                        }
                    }
                    // After the part's symbols are done, a parent component not yet in the mapping
                    // circuit is written there and marked changed. It is also added to
                    // extra_components for numbering.
                    if (parent_comp != null && mapping_circuit != null && mapping_circuit.FindComponent(parent_comp.ID) == null)
                    {
                        if (!mapping_written)
                        {
                            mapping_circuit._f2fb2_(false);
                        }
                        mapping_written = true;
                        // The same call as for the browser move, but with false as the last
                        // argument.
                        mapping_circuit._f2fc1_(new() { parent_comp }, true, _f1aa9_._f10a7_, _f1aa9_._f22f8_, true, true, prj, true, false);
                        mapping_circuit.Components.Add(parent_comp);
                        mapping_circuit.SetChangedFlag();
                        mapping_circuit._f2f49_ = true;
                        extra_components.Add(parent_comp);
                        try
                        {
                            // Build-2 EFS components that have no owner yet (_f14d8_ below 1) are
                            // given this part's parent component as owner.
                            foreach (FTComponent efs_comp in all_inserted_comps_and_texts)
                            {
                                if (parent_comp != null && efs_comp.ClassType == FTObject.ObjectType.Component &&
                                    efs_comp.DKI != null && efs_comp.DKI.build == 2 && efs_comp.DKI.domain == "EFS" &&
                                    efs_comp._f34d7_._f14d8_ < 1)
                                {
                                    efs_comp._f34d7_._f14d8_ = parent_comp.ID;
                                }
                            }
                        }
                        catch { }
                    }
                }
                // All new objects enter circ only here, after every part is processed, so the
                // lookups in circ during the loop do not find them.
                circ._f2fc1_(all_inserted_comps_and_texts, true, _f1aa9_._f10a7_, _f1aa9_._f22f8_, true, true, prj, true, true);
                circ.Components.AddRange(all_inserted_comps_and_texts);
                if (prj != null)
                {
                    // Position numbers are set over the inserted objects and the mapping-circuit
                    // parents together, through a project adapter.
                    List<FTComponent> project_comps = new(all_inserted_comps_and_texts);
                    project_comps.AddRange(extra_components);
                    prj.DeterminePositionNumbers(project_comps, new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateProjectAdapter(prj));

                    // Each child takes the catalog data of its _f9de_ parent: the reference
                    // component when the IDs match, else any matching component in project_comps.
                    // A parent in neither place leaves the child unchanged.
                    foreach (FTComponent child in all_inserted_comps_and_texts)
                    {
                        if (child._f9de_ > 0)
                        {
                            if (reference_comp != null && child._f9de_ == reference_comp.ID)
                            {
                                child.CopyCatalogDataFrom(reference_comp, false);
                            }
                            else
                            {
                                foreach (FTComponent candidate in project_comps)
                                {
                                    if (child._f9de_ == candidate.ID)
                                    {
                                        child.CopyCatalogDataFrom(candidate, false);
                                    }
                                }
                            }
                        }
                    }
                }
                AddMissingStandardAttributes(all_inserted_comps_and_texts, _f1aca_._fdac_);
                try
                {
                    foreach (FTComponent cc in all_inserted_comps_and_texts)
                    {
                        // Components with a symbol name get the named attribute set to that name.
                        // The others have it removed. Components without DKI data are skipped.
                        if (cc.DKI != null && !string.IsNullOrEmpty(cc.DKI.sym_name))
                        {
                            // Components with a symbol name get the DKISymbolName attribute with
                            // its localized label and that name; the others lose the attribute and
                            // their sym_name.
                            cc.DKI._f3a04_(FTConst.DKISymbolName, SharedResources._f343d_(FTConst.DKISymbolName, lang), cc.DKI.sym_name, "");
                        }
                        else if (cc.DKI != null)
                        {
                            cc.DKI._f3a06_(FTConst.DKISymbolName);
                            cc.DKI.sym_name = null;
                        }
                    }
                    // Parents placed in the mapping circuit always lose their symbol-name
                    // attribute and sym_name.
                    foreach (FTComponent cc in extra_components)
                    {
                        if (cc.DKI != null)
                        {
                            cc.DKI._f3a06_(FTConst.DKISymbolName);
                            cc.DKI.sym_name = null;
                        }
                    }
                }
                catch { }
                circ._f2fd9_(all_inserted_comps_and_texts, prj, true, true, false, false, (HashSet<string>)null, false);
                // Text links are refreshed only after every new object is in its circuit, so link
                // IDs set above can be resolved.
                FTCircuit.UpdateTextLinks(circ, prj, _f132f_);

                // Runs after the objects are in circ and moves each clone again, so the cursor
                // placement above only decides positions within each clone.
                LayoutInsertedClusters(offset_x, offset_y, inserted_clusters);
                // The mapping circuit and the other touched circuits get the same action name,
                // tied to circ._f3005_ or circ._f3011_.
                circ._f3009_("~ActionInsertObjects", true, false, -1, false, false);
                if (mapping_written)
                {
                    mapping_circuit._f3009_("~ActionInsertObjects", true, false, circ._f3005_, false, false);
                }
                circ.SetChangedFlag();
                foreach (FTCircuit changed in updated)
                {
                    // The circuits touched by port links in ConnectChildSymbol are marked changed here. circ
                    // and the mapping circuit are left out because they are handled above.
                    if (changed != circ && changed != mapping_circuit)
                    {
                        prj.SetChangedFlag(changed);
                        changed._f3009_("~ActionInsertObjects", true, false, circ._f3011_, false, false);
                    }
                }
                // Redraws all views of circ once all changes are in place.
                InvalidateAllViews(circ, false);
            }
            catch { }
        }

        /// <summary>
        /// Layout objects to maximize space usage on the insert page
        /// </summary>
        /// <param name="offset_x">Page X offset</param>
        /// <param name="offset_y">Page Y offset</param>
        /// <param name="inserted_clusters">The groups of inserted components</param>
        private static void LayoutInsertedClusters(double offset_x, double offset_y, List<List<FTComponent>> inserted_clusters)
        {
            // Layout errors are swallowed, and clusters already moved keep their new positions.
            try
            {
                // Clusters are packed left to right from offset + 10, with a gap of 32, and wrap
                // when x - offset_x passes 800.
                double x = offset_x + 10;
                double y = offset_y + 10;
                double row_height = 0;

                foreach (List<FTComponent> comps in inserted_clusters)
                {
                    // An empty cluster ends the whole layout, so later clusters are not moved;
                    // InsertPartSymbols adds only non-empty clusters.
                    if (comps.Count < 1) { return; }
                    // Attached components (GetAllRelatedComponents, _f3979_) move with their cluster. Components
                    // at the origin (-1,-1) are treated as unplaced and left out of both the
                    // bounds and the move.
                    List<FTComponent> over_all_comps = new(comps);
                    // The bounds start from the first component and grow over each component, its
                    // related components and its _f3979_ components, including attached objects.
                    RectangleD bounds = comps[0].GetExtentWithAttachedObjects();
                    foreach (FTComponent comp in comps)
                    {
                        bounds.Combine(comp.GetExtentWithAttachedObjects());
                        foreach (FTComponent cp in comp.GetAllRelatedComponents())
                        {
                            if (!over_all_comps.Contains(cp))
                            {
                                if (cp.GraphProps.origin.X != -1 || cp.GraphProps.origin.Y != -1)
                                {
                                    over_all_comps.Add(cp);
                                    bounds.Combine(cp.GetExtentWithAttachedObjects());
                                }
                            }
                        }
                        if (comp._f3979_ != null)
                        {
                            foreach (FTComponent cp in comp._f3979_)
                            {
                                if (!over_all_comps.Contains(cp))
                                {
                                    if (cp.GraphProps.origin.X != -1 || cp.GraphProps.origin.Y != -1)
                                    {
                                        over_all_comps.Add(cp);
                                        bounds.Combine(cp.GetExtentWithAttachedObjects());
                                    }
                                }
                            }
                        }
                    }
                    // row_height keeps the tallest cluster in the current row and is reset on
                    // wrap.
                    if (bounds.Height > row_height)
                    {
                        row_height = bounds.Height;
                    }
                    foreach (FTComponent cp in over_all_comps)
                    {
                        // Moves the cluster's bounding box so its top-left meets the cursor.
                        // Example: bounds left 130 and top 50 with the cursor at (110,60) give an
                        // offset of (-20,10).
                        cp.GraphProps.origin.Offset(x - bounds.Left, y - bounds.Top);
                    }
                    // The wrap check follows placement, so a wide cluster can reach past 800.
                    // Example: offset_x 0 and widths 400 and 400 give x = 442 and then 874, which
                    // wraps to x = 10 and y + row_height + 32.
                    x = x + bounds.Width + 32;
                    if (x - offset_x > 800)
                    {
                        x = offset_x + 10;
                        y = y + row_height + 32;
                        row_height = 0;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Connect a child symbol to a parent symbol and link it to the parent's port
        /// </summary>
        /// <param name="comp">The child component</param>
        /// <param name="parent_parts">The parent object ID and the optional port name</param>
        /// <param name="parent_comp">The parent component</param>
        /// <param name="sec_comps">Optional further components to search for the port</param>
        /// <param name="define_secondary_if_parent_exists">Set to true to parent the parent component to an existing parent of the child</param>
        /// <param name="circ">The circuit</param>
        /// <param name="prj">The project</param>
        /// <param name="updated">The circuits that are changed</param>
        private static void ConnectChildSymbol(FTComponent comp, string[] parent_parts, FTComponent parent_comp, List<FTComponent> sec_comps, bool define_secondary_if_parent_exists, FTCircuit circ, FTProject prj, HashSet<FTCircuit> updated)
        {
            // Any failure is swallowed, so a partly made link, such as an owner already set but no
            // port, can remain.
            try
            {
                // Only top-level components are linked; texts and move-packed components are left
                // unchanged.
                if (comp.attached_object == null && !comp.is_move_packed)
                {
                    bool found = false;
                    // When the child already has an owner and define_secondary_if_parent_exists is
                    // true, parent_comp is placed under that owner and takes its catalog data, and
                    // the child's owner is kept.
                    if (comp._f34d7_._f14d8_ > 0 & define_secondary_if_parent_exists)
                    {
                        FTComponent owner = circ.FindComponent(comp._f34d7_._f14d8_);
                        if (owner == null && prj != null)
                        {
                            owner = prj.FindComponent(comp._f34d7_._f14d8_, out FTCircuit _);
                        }
                        if (owner != null)
                        {
                            parent_comp._f9de_ = owner.ID;
                            parent_comp.CopyCatalogDataFrom(owner, true);
                            parent_comp._f127b_ = false;
                            found = true;
                        }
                    }
                    // Otherwise the child is owned by parent_comp.
                    if (!found)
                    {
                        comp._f34d7_._f14d8_ = parent_comp.ID;
                        comp._f127b_ = false;
                    }
                    // Link the parent core circuit to the secondary circuit
                    if (parent_parts.Length > 1)
                    {
                        // The port is looked up on parent_comp first, then on each of sec_comps in
                        // order; the first match is used.
                        string port_name = parent_parts[1];
                        FTConnector port = parent_comp.FindConnectorByIdent(port_name);
                        if (port == null && sec_comps != null)
                        {
                            foreach (FTComponent c in sec_comps)
                            {
                                port = c.FindConnectorByIdent(port_name);
                                if (port != null) { break; }
                            }
                        }
                        if (port != null)
                        {
                            // Without a virtual connector on the child, no port link is made,
                            // though the ownership above stays.
                            FTConnector conn = comp.GetVirtualConnector();
                            if (conn != null)
                            {
                                // The child connector's existing links are looked up in the
                                // project when there is one, else only in circ. Each linked
                                // connector then has its _f3a98_ fields cleared.
                                FTConnector[] linked = prj == null ? circ._f2fe0_(conn.ID) : prj._f2fe0_(conn.ID, out FTCircuit _);
                                if (linked != null)
                                {
                                    foreach (FTConnector linked_conn in linked)
                                    {
                                        FTCircuit owner_circ = null;
                                        // A circuit is added to updated, and gets _f2fb2_ and
                                        // SetChangedFlag, only the first time one of its
                                        // connectors is met.
                                        if (prj != null && prj.FindComponent(linked_conn.component.ID, out owner_circ) != null && !updated.Contains(owner_circ))
                                        {
                                            updated.Add(owner_circ);
                                            owner_circ._f2fb2_();
                                            owner_circ.SetChangedFlag();
                                        }
                                        if (linked_conn._f3a98_ == null)
                                        {
                                            linked_conn._f3a98_ = new();
                                        }
                                        linked_conn._f3a98_._f3a7c_ = 0;
                                        linked_conn._f3a98_._f110e_ = 0;
                                        linked_conn._f3a98_._f34fa_ = null;
                                    }
                                }
                                if (port._f3a98_ == null)
                                {
                                    port._f3a98_ = new();
                                }
                                // The port now records the child component's ID and its virtual
                                // connector's ID.
                                port._f3a98_._f3a7c_ = comp.ID;
                                port._f3a98_._f110e_ = conn.ID;
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs only with the ExtendedPartNumberMapping feature. It finds the first mapping entry
        /// with comp's symbol name and a positive sort order. Each entry whose ParentID starts with
        /// that entry's object ID is then cloned from the library and placed at the shared cursor.
        /// Each top-level clone component is owned by comp, linked to the named port, and expanded
        /// recursively.
        /// </summary>
        private void InsertChildSymbols(FTComponent comp, SharedResources.PartNoRemap mapping, FTCircuit.ComponentList<FTComponent> all_inserted_comps_and_texts, double left, double top, double offset_x, double offset_y, ref double x, ref double y, ref double max_width, ref double row_height)
        {
            // Insert the symbols that are mapped as children of the component and link them to its ports
            if (SharedResources._f3369_(SharedResources._f3363_.ExtendedPartNumberMapping))
            {
                try
                {
                    if (mapping != null && mapping.HasEntries)
                    {
                        // Stays empty when no entry matches, and then TryParse fails and nothing
                        // is inserted.
                        string oid = "";
                        foreach (SharedResources.PartNoRemap.PartNoRemapEntry map in mapping.Entries)
                        {
                            if (!string.IsNullOrEmpty(map.SymbolName) && map.SymbolName == comp.DKI.sym_name && map.SortOrder > 0)
                            {
                                oid = map.ObjectID;
                                break;
                            }
                        }
                        if (int.TryParse(oid, out int object_id) && object_id > 0)
                        {
                            foreach (SharedResources.PartNoRemap.PartNoRemapEntry map2 in mapping.Entries)
                            {
                                string[] parent_parts = map2.ParentID.Split(new char[] { ':' });
                                // The match compares strings, so ObjectID "3" matches ParentID
                                // "3:IN" or "3" but not "03:IN"; an entry with no port part is
                                // still inserted, just without a port link.
                                if (parent_parts.Length > 0 && parent_parts[0] == oid)
                                {
                                    if (!string.IsNullOrEmpty(map2.SymbolName) && map2.SortOrder > 0)
                                    {
                                        string sym_name = map2.SymbolName;
                                        // Symbol names missing from the library window are
                                        // skipped.
                                        FTCircuit sym_circ = libraryWindow.GetSymbolBySymName(sym_name, null);
                                        if (sym_circ != null)
                                        {
                                            // The cursor advances before placement here, unlike
                                            // InsertPartSymbols, which advances after. Example: x
                                            // = 190 and max_width 150 give 360 before the clone is
                                            // shifted.
                                            x = x + max_width + 20;
                                            if (x > 500) { x = 10; y = y + row_height + 20; row_height = 10; }
                                            // Each clone keeps its own layout and is shifted by
                                            // the same left and top as the parent clone.
                                            FTCircuit.ComponentList<FTComponent> comps = sym_circ.Clone(true, true, true);
                                            foreach (FTComponent c in comps)
                                            {
                                                c.GraphProps.origin.Offset(x + offset_x - left, y + offset_y - top);
                                                if (c.GraphProps.extent.Width > max_width)
                                                {
                                                    max_width = c.GraphProps.extent.Width;
                                                }
                                                if (c.GraphProps.extent.Height > row_height)
                                                {
                                                    row_height = c.GraphProps.extent.Height;
                                                }
                                                if (c.attached_object == null && !c.is_move_packed)
                                                {
                                                    // Only top-level components become owned by comp and
                                                    // can take the port link.
                                                    c._f34d7_._f14d8_ = comp.ID;
                                                    if (parent_parts.Length > 1)
                                                    {
                                                        string port_name = parent_parts[1];
                                                        FTConnector in_c = comp.FindConnectorByIdent(port_name);
                                                        if (in_c != null)
                                                        {
                                                            FTConnector conn = c.GetVirtualConnector();
                                                            if (conn != null)
                                                            {
                                                                // Creates the port's _f3a98_ when it has none yet.
                                                                if (in_c._f3a98_ == null)
                                                                {
                                                                    in_c._f3a98_ = new();
                                                                }
                                                                in_c._f3a98_._f3a7c_ = c.ID;
                                                                in_c._f3a98_._f110e_ = conn.ID;
                                                            }
                                                        }
                                                    }
                                                    // Recursion shares the ref cursor and extents, so
                                                    // nested children continue the same row flow; their
                                                    // components are added before this clone's.
                                                    InsertChildSymbols(c, mapping, all_inserted_comps_and_texts, left, top, offset_x, offset_y, ref x, ref y, ref max_width, ref row_height);
                                                }
                                            }
                                            // The whole clone, texts included, is collected for
                                            // insertion after its nested children.
                                            all_inserted_comps_and_texts.AddRange(comps);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
            }
        }
    }
}
