/*
 * Builds rendered cable-list tables for a circuit, and provides a helper that follows potential
 * links from one component to another. BuildCableLists first collects the connection components of
 * type _e16b_ and the cable-map tables. It takes them from ref_circ and, when
 * prj._f2e71_(ref_circ) holds, from the other circuits in the project tree. For each component in
 * comps whose text box carries a cable list, it syncs the list's scope IDs and names, builds
 * tab-separated rows, and pages them. It then merges the rows into the cable-list.xml template,
 * renders that XML and reads it back as a circuit, which it hands to _f3054_.
 * FollowPotentialJunctions reports its result only through its two ref parameters.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections;
namespace GalriVia
{
    public partial class FTCircuit
    {
        /// <summary>
        /// Returns comps with the collected cable-list output appended. It returns null only when
        /// the background worker asks to cancel. Every exception is swallowed: a failure in one
        /// list drops that list, and a failure outside the per-component loop returns comps without
        /// any additions. object_table must map each object ID to its object, and each connection
        /// ID, negated, to its circuit.
        /// </summary>
        private static FTCircuit.ComponentList<FTComponent> BuildCableLists(FTCircuit.ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj,
            Hashtable object_table, SharedResources.LanguageTable translations, System.ComponentModel.BackgroundWorker background_worker)
        {
            try
            {
                // The colour is read once as an ARGB integer. It becomes the fill colour of the
                // wire-number and used-wire-number cells of any row whose warning flag is set.
                var clr = SharedResources._fee3_.Color;
                int clr_n = clr.ToArgb();

                // all_connects maps each connection component's ID to the circuit that holds it.
                // all_connectsCable maps a component ID to the circuit holding a cable-map table
                // that refers to it. That circuit's title is shown in the last column of the list.
                var all_connects = new Dictionary<long, FTCircuit>();
                var all_connectsCable = new Dictionary<long, FTCircuit>();
                // Other circuits are scanned only when prj._f2e71_(ref_circ) is true. Otherwise
                // only ref_circ's own components are collected. ref_circ is skipped inside this
                // loop because the loop after it adds ref_circ's components.
                if (prj != null && prj.circuit_tree != null && prj._f2e71_(ref_circ))
                {
                    foreach (FTCircuit circ_ in prj.circuit_tree)
                    {
                        if (circ_ == ref_circ)
                        {
                            continue;
                        }
                        foreach (FTComponent comp in circ_.Components)
                        {
                            // A component counts as a connection only when its class type is
                            // _e16b_ and its _e16b_ part is present, because the row builder below
                            // reads that part's cables and Count.
                            if (comp.ClassType == FTObject.ObjectType._e16b_ && comp._e16b_ != null)
                            {
                                all_connects.Add(comp.ID, circ_);
                            }
                            else if (comp.ClassType == FTObject.ObjectType.Table
                                && comp.GraphProps.text_box.text_type == FTComponent.ComponentGraphics.FTTextBox.TextType.CableMap
                                && comp.GraphProps.text_box.CableMap != null && comp.GraphProps.text_box.CableMap.componentID > 0
                                && !all_connectsCable.ContainsKey(comp.GraphProps.text_box.CableMap.componentID))
                            {
                                // The ContainsKey guard keeps the first table found for a
                                // component ID. The tree is scanned before ref_circ, so a
                                // cable-map table in another circuit takes precedence over one in
                                // ref_circ for the same component. Maps with componentID 0 or
                                // below are ignored.
                                all_connectsCable.Add(comp.GraphProps.text_box.CableMap.componentID, circ_);
                            }
                        }
                    }
                }
                foreach (FTComponent comp in ref_circ.Components)
                {
                    if (comp.ClassType == FTObject.ObjectType._e16b_ && comp._e16b_ != null)
                    {
                        all_connects.Add(comp.ID, ref_circ);
                    }
                    else if (comp.ClassType == FTObject.ObjectType.Table
                        && comp.GraphProps.text_box.text_type == FTComponent.ComponentGraphics.FTTextBox.TextType.CableMap
                        && comp.GraphProps.text_box.CableMap != null && comp.GraphProps.text_box.CableMap.componentID > 0
                        && !all_connectsCable.ContainsKey(comp.GraphProps.text_box.CableMap.componentID))
                    {
                        all_connectsCable.Add(comp.GraphProps.text_box.CableMap.componentID, ref_circ);
                    }
                }
                // The IDs are copied into an array so that SortIdsByDesignation can order them without touching
                // the dictionary.
                long[] all_connects_IDs = new long[all_connects.Keys.Count];
                // The array holds the IDs in the dictionary's key order. The order of the rows
                // comes only from SortIdsByDesignation.
                all_connects.Keys.CopyTo(all_connects_IDs, 0);
                // The output is gathered here and appended to comps only after the loop, so comps
                // is never extended while the foreach over it is running.
                var CableListComps = new ComponentList<FTComponent>();
                foreach (FTComponent comp in comps)
                {
                    // Any exception while building one list is caught here. That list then
                    // contributes nothing, and the remaining components are still processed.
                    try
                    {
                        // Only text boxes whose _f3694_ flag is set and which carry a CableList
                        // are turned into tables. All other components pass through unchanged.
                        if (comp.GraphProps.text_box == null || !comp.GraphProps.text_box._f3694_ || comp.GraphProps.text_box.CableList == null)
                        {
                            continue;
                        }
                        if (background_worker != null)
                        {
                            // Cancellation is checked once per cable-list component, before any
                            // work on it. The method then returns null rather than comps, so the
                            // caller must tell the two apart.
                            if (background_worker.CancellationPending)
                            {
                                return null;
                            }
                        }
                        // The scope keeps both a list of circuit IDs (_f2e6d_) and a list of
                        // circuit names (_f2e6e_). When IDs exist they are the source, and the
                        // names are rebuilt from them. When only names exist, the IDs are rebuilt
                        // from the names.
                        if (comp.GraphProps.text_box.CableList.scope._f2e6d_ != null)
                        {
                            // The names list is reused or cleared, so that after this block it
                            // holds only names derived from the current IDs.
                            if (comp.GraphProps.text_box.CableList.scope._f2e6e_ == null)
                                comp.GraphProps.text_box.CableList.scope._f2e6e_ = new List<string>();
                            else
                                comp.GraphProps.text_box.CableList.scope._f2e6e_.Clear();
                            if (prj != null && prj.circuit_tree != null)
                            {
                                foreach (FTCircuit circ_ in prj.circuit_tree)
                                {
                                    // Each circuit gets its own try, so a circuit whose _f4358_
                                    // name cannot be produced is left out without stopping the
                                    // others.
                                    try
                                    {
                                        if (comp.GraphProps.text_box.CableList.scope._f2e6d_.Contains(circ_.ID))
                                        {
                                            comp.GraphProps.text_box.CableList.scope._f2e6e_.Add(prj.circuit_tree._f4358_(circ_));
                                        }
                                    }
                                    catch { }
                                }
                            }
                            try
                            {
                                // ref_circ is matched by ID here only when prj is null or
                                // prj._f2e71_(ref_circ) is false, that is, when it was not part of
                                // the tree loop above. Its name is then taken from _f2ed1_.
                                if (prj == null || !prj._f2e71_(ref_circ))
                                {
                                    if (comp.GraphProps.text_box.CableList.scope._f2e6d_.Contains(ref_circ.ID))
                                    {
                                        comp.GraphProps.text_box.CableList.scope._f2e6e_.Add(ref_circ._f2ed1_);
                                    }
                                }
                            }
                            catch { }
                        }
                        else if (comp.GraphProps.text_box.CableList.scope._f2e6e_ != null)
                        {
                            // The IDs list is replaced with a new one, so any stale contents are
                            // dropped before matching.
                            comp.GraphProps.text_box.CableList.scope._f2e6d_ = new List<long>();
                            if (prj != null && prj.circuit_tree != null)
                            {
                                foreach (FTCircuit circ_ in prj.circuit_tree)
                                {
                                    try
                                    {
                                        // A circuit matches when the scope names contain either
                                        // its _f4358_ or its _f4359_ text. The else-if adds its ID
                                        // at most once even when both texts are listed.
                                        if (comp.GraphProps.text_box.CableList.scope._f2e6e_.Contains(prj.circuit_tree._f4358_(circ_)))
                                        {
                                            comp.GraphProps.text_box.CableList.scope._f2e6d_.Add(circ_.ID);
                                        }
                                        else if (comp.GraphProps.text_box.CableList.scope._f2e6e_.Contains(prj.circuit_tree._f4359_(circ_)))
                                        {
                                            comp.GraphProps.text_box.CableList.scope._f2e6d_.Add(circ_.ID);
                                        }
                                    }
                                    catch { }
                                }
                            }
                            try
                            {
                                if (prj == null || !prj._f2e71_(ref_circ))
                                {
                                    // Outside the tree, ref_circ is matched by its _f2ed1_ text or
                                    // its description.
                                    if (comp.GraphProps.text_box.CableList.scope._f2e6e_.Contains(ref_circ._f2ed1_)
                                    || comp.GraphProps.text_box.CableList.scope._f2e6e_.Contains(ref_circ.description))
                                    {
                                        comp.GraphProps.text_box.CableList.scope._f2e6d_.Add(ref_circ.ID);
                                    }
                                }
                            }
                            catch { }
                        }
                        {
                            var CableList = comp.GraphProps.text_box.CableList;
                            // CableList_lines, CableList_attrs and CableList_wrn are kept in step:
                            // index i in each describes the same row. ln_num starts at 1 and keeps
                            // counting across all connections of this one list.
                            var CableList_lines = new List<string>();
                            var CableList_attrs = new List<Dictionary<string, string>>(all_connects.Count);
                            var CableList_wrn = new List<bool>();
                            int ln_num = 1;
                            // SortIdsByDesignation decides the order of the connections. Each connection
                            // component is stored in object_table under its ID, and its circuit under
                            // the negated ID.
                            foreach (long connect_comp_id in SortIdsByDesignation(all_connects_IDs, object_table))
                            {
                                FTComponent connect_comp = (FTComponent)object_table[connect_comp_id];
                                // When a connection ID has no circuit entry, connect_circ is null.
                                // Under the default scope it then differs from ref_circ and is
                                // skipped.
                                FTCircuit connect_circ = (FTCircuit)object_table[-connect_comp_id];
                                // Under the default scope value, only connections from ref_circ
                                // itself are listed.
                                if (CableList.scope._f2e6c_ == default(ListScope._f2e6b_) && connect_circ != ref_circ)
                                {
                                    continue;
                                }
                                // With scope value _ec4_, the scope's own _f2e71_ decides for each
                                // connection's circuit. Any other scope value lists every
                                // collected connection.
                                if (CableList.scope._f2e6c_ == ListScope._f2e6b_._ec4_ && !CableList.scope._f2e71_(connect_circ, prj))
                                {
                                    continue;
                                }
                                // The attribute dictionary is attached only to the first row a
                                // connection produces. Later rows get an empty one.
                                var attrs = new Dictionary<string, string>();
                                if (connect_comp != null && connect_comp.designation != null)
                                {
                                    // The key is the attribute id, or its name when the id is
                                    // null. If two attributes give the same key, the first value
                                    // is kept.
                                    foreach (FTComponent.ComponentAttribute attr in connect_comp.AllAttributes)
                                    {
                                        if (attr.id != null)
                                        {
                                            if (!attrs.ContainsKey(attr.id))
                                            {
                                                attrs.Add(attr.id, attr.value);
                                            }
                                        }
                                        else if (!attrs.ContainsKey(attr.name))
                                        {
                                            attrs.Add(attr.name, attr.value);
                                        }
                                    }
                                    // The title comes from the circuit that holds the component's
                                    // cable-map table. It tries _f2e30_, then the description,
                                    // then an empty string, so the value is never null.
                                    string ln_circ_title = "";
                                    if (all_connectsCable.ContainsKey(connect_comp.ID))
                                    {
                                        FTCircuit ln_circ1 = all_connectsCable[connect_comp.ID];
                                        if (ln_circ1 != null)
                                        {
                                            ln_circ_title = ln_circ1._f2e30_;
                                            if (string.IsNullOrEmpty(ln_circ_title))
                                            {
                                                ln_circ_title = ln_circ1.description;
                                            }
                                            if (string.IsNullOrEmpty(ln_circ_title))
                                            {
                                                ln_circ_title = "";
                                            }
                                        }
                                    }
                                    // Counts the wires whose _f19be_ points at a real FTLine
                                    // across all cables of this connection. This is the used count
                                    // that is set against Count below.
                                    int comps_connected = 0;
                                    // Only the cable's wires collection is counted here; its
                                    // MainWire is not. A cable entry whose _fd4a_ does not resolve
                                    // to an FTComponent adds nothing.
                                    foreach (FTComponent.HarnessInfo.HarnessCable ln_conn in connect_comp._e16b_.cables)
                                    {
                                        if (object_table.ContainsKey(ln_conn._fd4a_) && object_table[ln_conn._fd4a_] is FTComponent)
                                        {
                                            FTComponent ln_comp = (FTComponent)object_table[ln_conn._fd4a_];
                                            if (ln_comp.Cable != null && ln_comp.Cable.wires != null)
                                            {
                                                foreach (FTComponent.CableInfo.CableWireEntry ln_wire in ln_comp.Cable.wires)
                                                {
                                                    if (ln_wire._f19be_ > 0 && object_table.ContainsKey(ln_wire._f19be_) && object_table[ln_wire._f19be_] is FTLine)
                                                    {
                                                        comps_connected++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // first marks the first row emitted for this connection. Only
                                    // that row carries the designation, the counts, the
                                    // description and the circuit title.
                                    bool first = true;
                                    // The key is the far-end pin text, a tab, then the near-end
                                    // pin text. Wires with the same key share one entry, so they
                                    // yield at most one row.
                                    var conductors = new Dictionary<string, List<FTComponent.CableInfo.CableWireEntry>>();
                                    foreach (FTComponent.HarnessInfo.HarnessCable ln_conn in connect_comp._e16b_.cables)
                                    {
                                        if (object_table.ContainsKey(ln_conn._fd4a_) && object_table[ln_conn._fd4a_] is FTComponent)
                                        {
                                            FTComponent ln_comp = (FTComponent)object_table[ln_conn._fd4a_];
                                            // line and pins2 are set once per cable, not per wire.
                                            // When a wire's pin lookup returns null, the value
                                            // from the previous wire of the same cable stays in
                                            // place.
                                            string line = "";
                                            string pins2 = "";
                                            if (ln_comp.Cable != null)
                                            {
                                                // MainWire is an extra wire record that is listed
                                                // together with the ordinary wires. A cable that has
                                                // only this record still produces rows.
                                                if (ln_comp.Cable.wires != null || ln_comp.Cable.MainWire != null)
                                                {
                                                    // The wires are copied into a new list, so that
                                                    // appending MainWire never changes the cable's own
                                                    // wires collection.
                                                    var ln_wires = ln_comp.Cable.wires != null
                                                        ? new List<FTComponent.CableInfo.CableWireEntry>(ln_comp.Cable.wires)
                                                        : new List<FTComponent.CableInfo.CableWireEntry>();
                                                    if (ln_comp.Cable.MainWire != null)
                                                    {
                                                        ln_wires.Add(ln_comp.Cable.MainWire);
                                                    }
                                                    foreach (FTComponent.CableInfo.CableWireEntry ln_wire in ln_wires)
                                                    {
                                                        // A wire takes part only when _f19be_ is a positive
                                                        // ID of an FTLine in object_table.
                                                        if (ln_wire._f19be_ > 0
                                                            && object_table.ContainsKey(ln_wire._f19be_)
                                                            && object_table[ln_wire._f19be_] is FTLine)
                                                        {
                                                            var ln_conn2 = (FTLine)object_table[ln_wire._f19be_];
                                                            if (ln_conn2.Wire != null)
                                                            {
                                                                // The starting near-end component depends on the
                                                                // wire's _f28fd_ flag. When it is set, the line's
                                                                // own connector's component is taken; otherwise the
                                                                // component behind that connector's connection is
                                                                // taken.
                                                                FTComponent ln_comp2 = ln_conn2.Wire._f28fd_ ? ln_conn2.connector.component : ln_conn2.connector.connection.component;
                                                                if (ln_conn2.Wire._f28fd_)
                                                                {
                                                                    // The wire's StartId overrides the starting
                                                                    // component when it names a different connector. The
                                                                    // override happens only if the ID exists in
                                                                    // object_table and is an FTConnector.
                                                                    if (ln_wire.StartId != ln_conn2.connector.ID && object_table.ContainsKey(ln_wire.StartId))
                                                                    {
                                                                        FTConnector pcon = object_table[ln_wire.StartId] as FTConnector;
                                                                        if (pcon != null)
                                                                        {
                                                                            ln_comp2 = pcon.component;
                                                                        }
                                                                    }
                                                                }
                                                                else if (ln_wire.EndId != ln_conn2.connector.connection.ID && object_table.ContainsKey(ln_wire.EndId))
                                                                {
                                                                    FTConnector pcon = object_table[ln_wire.EndId] as FTConnector;
                                                                    if (pcon != null)
                                                                    {
                                                                        ln_comp2 = pcon.component;
                                                                    }
                                                                }
                                                                // When is_move_packed is set, _f399d_ is used to step from
                                                                // this component to another one before its pin is
                                                                // read.
                                                                if (ln_comp2.is_move_packed)
                                                                {
                                                                    ln_comp2 = ln_comp2._f399d_();
                                                                }
                                                                // _f34fe_._f110e_ is honoured only when it appears
                                                                // in _f34fe_._f34fb_. In that case its connector's
                                                                // component replaces every choice made above, and it
                                                                // is also stepped through _f399d_ when packed.
                                                                bool found = false;
                                                                if (ln_conn2.Wire._f34fe_._f34fb_ != null)
                                                                {
                                                                    foreach (long id in ln_conn2.Wire._f34fe_._f34fb_)
                                                                    {
                                                                        if (ln_conn2.Wire._f34fe_._f110e_ == id)
                                                                        {
                                                                            found = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                                if (found && object_table.ContainsKey(ln_conn2.Wire._f34fe_._f110e_))
                                                                {
                                                                    FTConnector pcon = object_table[ln_conn2.Wire._f34fe_._f110e_] as FTConnector;
                                                                    if (pcon != null)
                                                                    {
                                                                        ln_comp2 = pcon.component;
                                                                        if (ln_comp2.is_move_packed)
                                                                        {
                                                                            ln_comp2 = ln_comp2._f399d_();
                                                                        }
                                                                    }
                                                                }
                                                                if (ln_comp2 != null)
                                                                {
                                                                    // The pin text becomes the near-end part of the
                                                                    // conductor key. A null result leaves pins2
                                                                    // unchanged.
                                                                    string pin = ln_comp2._f399c_();
                                                                    if (pin != null)
                                                                    {
                                                                        pins2 = pin;
                                                                    }
                                                                }
                                                                // This mirrors the pins2 lookup for the near end,
                                                                // line, with the roles of StartId and EndId
                                                                // swapped.
                                                                FTComponent ln_comp3 = ln_conn2.Wire._f28fd_ ? ln_conn2.connector.connection.component : ln_conn2.connector.component;
                                                                if (ln_conn2.Wire._f28fd_)
                                                                {
                                                                    if (ln_wire.EndId != ln_conn2.connector.connection.ID && object_table.ContainsKey(ln_wire.EndId))
                                                                    {
                                                                        FTConnector pcon = object_table[ln_wire.EndId] as FTConnector;
                                                                        if (pcon != null)
                                                                        {
                                                                            ln_comp3 = pcon.component;
                                                                        }
                                                                    }
                                                                }
                                                                else if (ln_wire.StartId != ln_conn2.connector.ID && object_table.ContainsKey(ln_wire.StartId))
                                                                {
                                                                    FTConnector pcon = object_table[ln_wire.StartId] as FTConnector;
                                                                    if (pcon != null)
                                                                    {
                                                                        ln_comp3 = pcon.component;
                                                                    }
                                                                }
                                                                if (ln_comp3.is_move_packed)
                                                                {
                                                                    ln_comp3 = ln_comp3._f399d_();
                                                                }
                                                                // found is reset so the far end's check does not
                                                                // reuse the near end's result. The far end reads
                                                                // _f34ff_ instead of _f34fe_.
                                                                found = false;
                                                                if (ln_conn2.Wire._f34ff_._f34fb_ != null)
                                                                {
                                                                    foreach (long id in ln_conn2.Wire._f34ff_._f34fb_)
                                                                    {
                                                                        if (ln_conn2.Wire._f34ff_._f110e_ == id)
                                                                        {
                                                                            found = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                                if (found && object_table.ContainsKey(ln_conn2.Wire._f34ff_._f110e_))
                                                                {
                                                                    FTConnector pcon = object_table[ln_conn2.Wire._f34ff_._f110e_] as FTConnector;
                                                                    if (pcon != null)
                                                                    {
                                                                        ln_comp3 = pcon.component;
                                                                        if (ln_comp3.is_move_packed)
                                                                        {
                                                                            ln_comp3 = ln_comp3._f399d_();
                                                                        }
                                                                    }
                                                                }
                                                                if (ln_comp3 != null)
                                                                {
                                                                    string pin = ln_comp3._f399c_();
                                                                    if (pin != null)
                                                                    {
                                                                        // The far-end pin text becomes the first part of the
                                                                        // conductor key.
                                                                        line = pin;
                                                                    }
                                                                }
                                                                // For example, a far pin "P1" and a near pin "Q3"
                                                                // give the key "P1\tQ3". A second wire with the same
                                                                // two pins is added to the same list instead of
                                                                // producing a new entry.
                                                                if (!conductors.ContainsKey(line + "\t" + pins2))
                                                                    conductors[line + "\t" + pins2] = new List<FTComponent.CableInfo.CableWireEntry>(1);
                                                                conductors[line + "\t" + pins2].Add(ln_wire);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Keys are walked in the dictionary's enumeration order. A
                                    // part equal to the last differing value of that column is
                                    // blanked, so repeats appear once. For example, the keys
                                    // "P1\tA", "P1\tB" and "P2\tB" give the rows (P1, A), ("", B)
                                    // and (P2, "").
                                    string last_line = "", last_pins2 = "", line_num = "";
                                    foreach (string conductor in conductors.Keys)
                                    {
                                        var line = conductor.Split('\t');
                                        string line1 = line[0], line2 = line[1];
                                        if (line1 == last_line)
                                            line1 = "";
                                        else
                                            last_line = line[0];
                                        if (line2 == last_pins2)
                                            line2 = "";
                                        else
                                            last_pins2 = line[1];
                                        // A row is dropped when both parts end up empty. This
                                        // happens for the key "\t", and also for "\tB" right after
                                        // "P1\tB": line1 differs from P1 but is itself empty, and
                                        // B repeats.
                                        if (!string.IsNullOrEmpty(line1) || !string.IsNullOrEmpty(line2))
                                        {
                                            // The D8 format pads the counter to eight digits, so
                                            // the twelfth row gets "00000012".
                                            line_num = string.Format("{0:D8}", ln_num++);
                                            // Fields by index: 0 row number, 1 designation, 2 the
                                            // connection's Count, 3 the used-wire count, 4 the
                                            // translated description, 5 far-end pin, 6 near-end
                                            // pin, 7 the XML-escaped circuit title. TrimTabs is
                                            // applied to the designation and the description,
                                            // which could otherwise add extra tab-separated
                                            // fields.
                                            CableList_lines.Add(line_num + "\t" +
                                                (first ? TrimTabs(connect_comp.designation) : "") + "\t" +
                                                (first ? connect_comp._e16b_.Count.ToString() : "") + "\t" +
                                                (first ? comps_connected.ToString() : "") + "\t" +
                                                (first ? TrimTabs(connect_comp.DKI.GetDescription(translations)) : "") + "\t" +
                                                line1 + "\t" + line2 + "\t" +
                                                (first ? System.Security.SecurityElement.Escape(ln_circ_title) : "")
                                                );
                                            CableList_attrs.Add(attrs);
                                            // Every row of a connection gets the same flag. For
                                            // example, with Count 4 and five connected wires, each
                                            // of its rows is flagged and coloured. With five and
                                            // five, none is.
                                            CableList_wrn.Add(comps_connected > connect_comp._e16b_.Count);
                                            first = false;
                                            // Later rows of the same connection get an empty
                                            // attribute set, so "~" template cells stay blank on
                                            // them.
                                            attrs = new Dictionary<string, string>();
                                        }
                                    }
                                }
                                else
                                {
                                    string title = "-";
                                    // A connection with no designation gives a two-field
                                    // placeholder row. It is numbered 99999999 with a "zz" prefix
                                    // so that it sorts after the real rows. It adds a cleared
                                    // warning flag, so CableList_wrn stays in step with
                                    // CableList_lines.
                                    CableList_lines.Add(string.Format("zz{0:D8}", 99999999) + "\t" + title);
                                    // attrs is still the empty dictionary created above, because
                                    // it is filled only when a designation exists. With only two
                                    // fields, this row fills the cable-ident cell with "-" and
                                    // blanks every cell that needs more than seven fields.
                                    CableList_attrs.Add(attrs);
                                    CableList_wrn.Add(false);
                                }
                            }
                            bool skip_vars = false;
                            // _f2e63_ records the full row count before any paging removes rows.
                            comp.GraphProps.text_box.CableList._f2e63_ = CableList_lines.Count;
                            // When _f1227_ is n > 0, the list is cut to one page of n rows. With
                            // _fc94_ = k > 0, the first k*n rows are skipped first.
                            if (comp.GraphProps.text_box.CableList._f1227_ > 0)
                            {
                                if (ref_circ._fc94_ > 0)
                                {
                                    // For example, with 25 rows and n = 10: k = 2 gives si = 20
                                    // and leaves 5 rows. k = 3 gives si = 30, which exceeds 25, so
                                    // the rows are cleared. Either way skip_vars marks a paged
                                    // result.
                                    int si = ref_circ._fc94_ * comp.GraphProps.text_box.CableList._f1227_;
                                    if (si > CableList_lines.Count)
                                    {
                                        CableList_lines.Clear();
                                    }
                                    else
                                    {
                                        CableList_lines.RemoveRange(0, si);
                                        CableList_attrs.RemoveRange(0, si);
                                        CableList_wrn.RemoveRange(0, si);
                                    }
                                    skip_vars = true;
                                }
                                // The page is trimmed to its first n rows. For example, with k = 0
                                // and 25 rows, rows 10 to 24 are removed and 10 remain.
                                if (CableList_lines.Count > comp.GraphProps.text_box.CableList._f1227_)
                                {
                                    int ti = CableList_lines.Count;
                                    int ui = comp.GraphProps.text_box.CableList._f1227_;
                                    CableList_lines.RemoveRange(ui, ti - ui);
                                    CableList_attrs.RemoveRange(ui, ti - ui);
                                }
                            }
                            // Only the magnitudes of the component's scale factors are used, so a
                            // negative scale still gives a positive table scale.
                            double glob_scale_x = Math.Abs(comp.GraphProps._f247_);
                            double glob_scale_y = Math.Abs(comp.GraphProps._f248_);
                            // The template is read again for each cable-list component, and it is
                            // processed one text line at a time.
                            var tmplPath = Path.Combine(SharedResources.tpl_path, "cable-list.xml");
                            // circ stays null if rendering or reading fails. Then this component
                            // adds nothing to CableListComps.
                            FTCircuit circ = null;
                            string page_path = ref_circ._f2efc_(prj);
                            // CableListPartIndex holds the index just before the row template, or
                            // -1 until that row is found. loop_ind is the data row being written,
                            // or -1 outside the row loop.
                            int CableListPartIndex = -1;
                            int line_start_ind = 0;
                            int loop_ind = -1;
                            var tmplLines = SharedResources.ReadInstallFileLines(tmplPath);
                            using (var ms = new MemoryStream())
                            using (var writer = new StreamWriter(ms))
                            {
                                bool skip_styles = false;
                                // The loop ends only when line_start_ind passes the end of the
                                // template. An empty template fails on the first read and is
                                // absorbed by the per-component catch.
                                while (true)
                                {
                                    string tline = tmplLines[line_start_ind];
                                    // Everything from a line opening the template's styles section
                                    // up to its "</section>" line is dropped, both lines included.
                                    // The styles are generated from the list's own settings
                                    // instead.
                                    if (skip_styles && tline.Contains("</section>"))
                                    {
                                        skip_styles = false;
                                        line_start_ind++;
                                        continue;
                                    }
                                    if (skip_styles || tline.Contains("<section type=\"styles\""))
                                    {
                                        skip_styles = true;
                                        line_start_ind++;
                                        continue;
                                    }
                                    // process PROJECT variables
                                    if (tline.Contains("~") && !tline.Contains("content=\"~"))
                                    {
                                        // Only the first "~" token on a line is resolved through
                                        // _f343d_ with the page path, but Replace swaps every
                                        // occurrence of that token. Lines with content="~" are
                                        // left alone, because their tokens name component
                                        // attributes.
                                        var match = System.Text.RegularExpressions.Regex.Match(tline, @"(~\w*)");
                                        if (match.Success)
                                        {
                                            if (match.Groups.Count > 1)
                                            {
                                                tline = tline.Replace(match.Groups[1].ToString(), SharedResources._f343d_(match.Groups[1].ToString(), page_path, false));
                                            }
                                        }
                                    }
                                    // The generated styles section is written just before the
                                    // tables section, so both styles exist before any table refers
                                    // to them.
                                    if (tline.Contains("<section type=\"tables\""))
                                    {
                                        writer.WriteLine("<section type=\"styles\">");
                                        var sb = new System.Text.StringBuilder();
                                        writer.Write("<style name=\"head\" ");
                                        sb.Append("font=\"" + CableList.font_name + "\" ");
                                        sb.Append("height=\"8\" ");
                                        sb.Append("style=\"" + XMLInOut.FontStyleToString(CableList._f242_) + "\" ");
                                        // ToArgb gives alpha first, so opaque red is written as
                                        // "#FFFF0000".
                                        sb.Append("color=\"" + string.Format("#{0:X8}", CableList._f243_.ToArgb()) + "\" ");
                                        sb.Append("fill-color=\"" + string.Format("#{0:X8}", CableList.header_bg_color.ToArgb()) + "\" ");
                                        sb.Append("grid-color=\"" + string.Format("#{0:X8}", CableList._f263a_.ToArgb()) + "\" ");
                                        sb.Append("auto-wrap=\"true\" ");
                                        writer.Write(sb);
                                        writer.WriteLine("/>");
                                        sb = new System.Text.StringBuilder();
                                        writer.Write("<style name=\"default\" ");
                                        sb.Append("font=\"" + CableList.font_name + "\" ");
                                        sb.Append("height=\"8\" ");
                                        sb.Append("style=\"" + XMLInOut.FontStyleToString(CableList._f242_) + "\" ");
                                        sb.Append("color=\"" + string.Format("#{0:X8}", CableList._f243_.ToArgb()) + "\" ");
                                        sb.Append("grid-color=\"" + string.Format("#{0:X8}", CableList._f263a_.ToArgb()) + "\" ");
                                        sb.Append("auto-wrap=\"true\" ");
                                        writer.Write(sb);
                                        writer.WriteLine("/>");
                                        writer.WriteLine("</section>");

                                        writer.WriteLine(tline);
                                        line_start_ind++;
                                        continue;
                                    }
                                    if (tline.Contains("<table "))
                                    {
                                        // Fonts are styled at a fixed height of 8, so the table
                                        // scale is multiplied by _f241_ / 8. For example, _f241_ =
                                        // 4 with a component scale of 1 gives exp-scale 0.5. Both
                                        // spacing factors are multiplied by _f241_. The numbers
                                        // are formatted with SharedResources._f138_ as the format
                                        // provider.
                                        var cell_size = new SizeF((float)CableList._f241_, (float)CableList._f241_);
                                        double cell_space_x = CableList._f2639_ * cell_size.Width;
                                        double cell_space_y = CableList._f2638_ * cell_size.Height;
                                        double k = CableList._f241_ / 8.0;
                                        tline = tline.Replace("<table ", "<table " + string.Format(SharedResources._f138_,
                                            "exp-scale-x=\"{0}\" exp-scale-y=\"{1}\" line-space=\"{2}\" cell-space=\"{3}\" ",
                                            glob_scale_x * k, glob_scale_y * k, cell_space_y, cell_space_x));
                                        writer.WriteLine(tline);
                                        line_start_ind++;
                                        continue;
                                    }
                                    if (CableListPartIndex < 0)
                                    {
                                        // The row loop starts only at the first line marked
                                        // template="cable-list", and only when there is at least
                                        // one row. An empty list writes that part of the template
                                        // once, with its var attributes stripped.
                                        if (tline.Contains("template=\"cable-list\"") && CableList_lines != null && CableList_lines.Count > 0)
                                        {
                                            loop_ind = 0;
                                            // The index before the template line is stored
                                            // because, after a jump back, the ++ at the end of the
                                            // loop moves to the template line itself. That line is
                                            // then read again for the next row.
                                            CableListPartIndex = line_start_ind - 1;
                                        }
                                    }
                                    // At each closing row tag the row index moves on. If rows
                                    // remain, the template part is replayed. After the last row,
                                    // loop_ind becomes -1, so the closing tag of the last row is
                                    // written outside the loop.
                                    if (loop_ind >= 0 && tline.Contains("</row"))
                                    {
                                        if (++loop_ind >= CableList_lines.Count)
                                        {
                                            loop_ind = -1;
                                        }
                                        else
                                        {
                                            line_start_ind = CableListPartIndex;
                                        }
                                    }
                                    if (loop_ind >= 0)  //process LINES
                                    {
                                        // Split on tabs gives eight fields for a real row and two
                                        // for the placeholder row.
                                        var line_vars = CableList_lines[loop_ind].Split('\t');
                                        if (line_vars.Length > 1)   // this is a line
                                        {
                                            var line_var_name = "#";    //default var="#"
                                            if (tline.Contains("var=\""))
                                            {
                                                // The var attribute names the placeholder text
                                                // inside the cell that is replaced with the value.
                                                var match = System.Text.RegularExpressions.Regex.Match(tline, @"var\s*=\s*""(.*?)""");
                                                if (match.Success)
                                                {
                                                    if (match.Groups.Count > 1)
                                                    {
                                                        line_var_name = match.Groups[1].ToString();
                                                    }
                                                }
                                            }
                                            if (tline.Contains("content=\""))
                                            {
                                                if (tline.Contains("content=\"cable-ident\""))
                                                {
                                                    // cable-ident reads field 1: the designation, empty
                                                    // on follow-on rows, or "-" for the placeholder.
                                                    tline = tline.Replace(line_var_name, line_vars[1]);
                                                }
                                                else if (tline.Contains("content=\"~"))
                                                {
                                                    string var_value = "";
                                                    var var_attrs = CableList_attrs[loop_ind];
                                                    // The whole content value, including its leading
                                                    // "~", is used as the attribute key. Only the first
                                                    // row of each connection carries attributes, so
                                                    // other rows get an empty value.
                                                    var match = System.Text.RegularExpressions.Regex.Match(tline, @"content\s*=\s*""(.*?)""");
                                                    if (match.Success)
                                                    {
                                                        if (match.Groups.Count > 1)
                                                        {
                                                            var attr_name = match.Groups[1].ToString();
                                                            if (var_attrs.ContainsKey(attr_name))
                                                            {
                                                                var_value = var_attrs[attr_name];
                                                            }
                                                        }
                                                    }
                                                    tline = tline.Replace(line_var_name, var_value);
                                                }
                                                else if (line_vars.Length > 7)
                                                {
                                                    if (tline.Contains("content=\"wire-number\""))
                                                    {
                                                        tline = tline.Replace(line_var_name, line_vars[2]);
                                                        // Flagged rows insert a fill colour into the text
                                                        // element, which marks connections that have more
                                                        // connected wires than their Count.
                                                        if (CableList_wrn[loop_ind])
                                                        {
                                                            tline = tline.Replace("<text ", string.Format("<text fill-color=\"#{0:X8}\" ", clr_n));
                                                        }
                                                    }
                                                    if (tline.Contains("content=\"used-wire-number\""))
                                                    {
                                                        tline = tline.Replace(line_var_name, line_vars[3]);
                                                        if (CableList_wrn[loop_ind])
                                                        {
                                                            tline = tline.Replace("<text ", string.Format("<text fill-color=\"#{0:X8}\" ", clr_n));
                                                        }
                                                    }
                                                    if (tline.Contains("content=\"comp-descr\""))
                                                    {
                                                        tline = tline.Replace(line_var_name, line_vars[4]);
                                                    }
                                                    if (tline.Contains("content=\"ext-comp-ident\""))
                                                    {
                                                        tline = tline.Replace(line_var_name, line_vars[5]);
                                                    }
                                                    if (tline.Contains("content=\"int-comp-ident\""))
                                                    {
                                                        tline = tline.Replace(line_var_name, line_vars[6]);
                                                    }
                                                    if (tline.Contains("content=\"page-path\""))
                                                    {
                                                        tline = tline.Replace(line_var_name, line_vars[7]);
                                                    }
                                                }
                                                else
                                                {
                                                    // An unrecognised content type on a real row gets an
                                                    // empty value.
                                                    tline = tline.Replace(line_var_name, "");
                                                }
                                                // After substitution, the var attribute is removed
                                                // so it does not reach the renderer.
                                                tline = System.Text.RegularExpressions.Regex.Replace(tline, @"var\s*=\s*""(.*?)""", "");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Outside the row loop, content cells keep their
                                        // placeholder text, but their var attribute is still
                                        // removed.
                                        if (tline.Contains("content=\""))
                                        {
                                            tline = System.Text.RegularExpressions.Regex.Replace(tline, @"var\s*=\s*""(.*?)""", "");
                                        }
                                    }
                                    writer.WriteLine(tline);
                                    if (++line_start_ind >= tmplLines.Length)
                                    {
                                        break;
                                    }
                                }
                                // The writer is flushed and the stream rewound, so the renderer
                                // reads all the written XML from its start.
                                writer.Flush();
                                ms.Position = 0;

                                var renderer = new FTTable.TableRenderer();
                                // A null result from the renderer leaves circ null, and this list
                                // then adds no output.
                                var res = renderer._f6754_(ms, false);
                                if (res != null)
                                {
                                    var xio = new XMLInOut(null);
                                    xio._f4886_ = true;
                                    if (xio.OpenInputFromData(res))
                                    {
                                        circ = xio.ReadCircuitFile(null, null);
                                    }
                                }
                            }
                            if (circ != null)
                            {
                                // When paging left no rows, the rendered circuit's components are
                                // replaced by a group holding one new plain component, so the
                                // result has no table content.
                                if (skip_vars && CableList_lines.Count < 1)
                                {
                                    var cr_main = new FTComponent(FTObject.ObjectType._e166_);
                                    cr_main._f3993_ = true;
                                    var comp_main = new FTComponent(FTObject.ObjectType.Component);
                                    cr_main.group_members = new ComponentList<FTComponent>(1, comps.basic_unit);
                                    cr_main.group_members.Add(comp_main);
                                    comp_main.GroupParent = cr_main;
                                    circ.Components = new ComponentList<FTComponent>(2, comps.basic_unit);
                                    circ.Components.Add(comp_main);
                                    circ.Components.Add(cr_main);
                                }
                                // CableListComps is passed in here. Whatever it holds once the
                                // loop ends is appended to comps.
                                _f3054_(ref_circ, CableListComps, comp, glob_scale_x, glob_scale_y, circ, false);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // Output is appended only after every list is processed. Because it happens inside
                // the outer try, an earlier exception skips it.
                if (CableListComps.Count > 0)
                {
                    comps.AddRange(CableListComps);
                }
            }
            catch
            {
            }
            // comps is the same list that was passed in, possibly extended. It is returned even
            // when processing stopped on an exception.
            return comps;
        }
        /// <summary>
        /// Moves con and comp forward along a chain of _f35c2_ components, each linked to exactly
        /// one partner through its PotentialTarget text. On an exception, any values already
        /// written through the ref parameters remain.
        /// </summary>
        private static void FollowPotentialJunctions(Dictionary<string, List<FTComponent>> all_potentials, ref FTConnector con, ref FTComponent comp)
        {
            try
            {
                var visited = new Dictionary<long, FTComponent>(); // prevent circular references with existence check
                // The visited check stops cycles. For example, for A, then B, then A again, the
                // walk ends when A comes back. When a step leaves comp unchanged, the next check
                // finds it visited and ends the loop.
                while (comp._f35c2_ && !visited.ContainsKey(comp.ID))
                {
                    visited.Add(comp.ID, comp);
                    // The PotentialTarget text is the key into all_potentials. An empty text ends
                    // the walk.
                    string line = comp._f3519_(FTConst.PotentialTarget);
                    if (string.IsNullOrEmpty(line))
                    {
                        break;
                    }
                    // A step is taken only when exactly two components share the key and comp is
                    // one of them. If the key is missing or has another count, comp stays the same
                    // and the loop ends on the visited check.
                    if (all_potentials.ContainsKey(line) && all_potentials[line].Count == 2)
                    {
                        if (all_potentials[line][0] == comp && all_potentials[line][1] != comp)
                        {
                            comp = all_potentials[line][1];
                        }
                        else if (all_potentials[line][1] == comp && all_potentials[line][0] != comp)
                        {
                            comp = all_potentials[line][0];
                        }
                        else
                        {
                            // The walk stops when neither entry is a different component from
                            // comp, for example when both entries are comp.
                            break;
                        }
                        // The first connector that has a connection is followed, stepping through
                        // _f399d_ when is_move_packed is set. The loop then checks the new component.
                        foreach (FTConnector comp_con in comp.GetAllConnectors())
                        {
                            // If the partner has no connected connector, comp becomes the partner
                            // but con is unchanged, and the walk goes on from the partner.
                            if (comp_con.connection != null)
                            {
                                con = comp_con.connection;
                                comp = con.component;
                                if (!comp.is_move_packed)
                                {
                                    break;
                                }
                                comp = comp._f399d_();
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
