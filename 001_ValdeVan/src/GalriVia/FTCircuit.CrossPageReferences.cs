/*
 * Static FTCircuit helpers keep wire and cable connection data consistent between the circuits of
 * a project. ReorientCableWires and CopyMasterFunctionData first scan every circuit in
 * prj.circuit_tree, or only ref_circ when prj is null, while holding FTProject.syncRoot, and then
 * update the components in comps. ResolveWireTargets fills each wire end's candidate list and
 * chosen target. It builds reference strings with BuildCrossPageReference and resolves stored ones
 * with ResolveReferenceConnector. RefreshPageLinks relinks circuits to the component or connector
 * they reference and collects free required connectors. The update methods look objects up in
 * id_map by ID, where a negated ID maps to a circuit, and stop when worker reports a pending
 * cancellation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Linq;

namespace GalriVia
{
    public partial class FTCircuit
    {
        /// <summary>
        /// Returns true when both connectors have the same ConnectionType, or when one is
        /// ElectricLabel and the other ElectricSinglePole, in either order. For example, label with
        /// single pole gives true, while label with any other different type gives false. A null
        /// connector throws inside the try and so yields false.
        /// </summary>
        private static bool _f3231_(FTConnector con1, FTConnector con2)
        {
            try
            {
                if (con1.ConnectionType == con2.ConnectionType)
                {
                    return true;
                }
                if(con1.ConnectionType == FTObject.SymbolType.ElectricLabel && con2.ConnectionType == FTObject.SymbolType.ElectricSinglePole)
                {
                    return true;
                }
                if(con1.ConnectionType == FTObject.SymbolType.ElectricSinglePole && con2.ConnectionType == FTObject.SymbolType.ElectricLabel)
                {
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Works in two passes. The first pass builds, per cable type (the cable's DefaultText), a
        /// map from each component any cable of that type reaches to the best score among those
        /// cables. It also records which component each cable reaches. The second pass visits only
        /// the cables in comps. When another component of the same cable type has a higher score
        /// than this cable's own target, the wire ending on that component is reversed and changed
        /// is set. The comps instance is returned unchanged in identity; every edit is made in
        /// place on wires and cable flags.
        /// </summary>
        public static FTCircuit.ComponentList<FTComponent> ReorientCableWires(FTCircuit.ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj, Hashtable id_map, ref bool changed, System.ComponentModel.BackgroundWorker worker)
        {
            List<FTCircuit> circs_to_check = new List<FTCircuit>();
            // The lock is held for both passes, so any other code that locks FTProject.syncRoot
            // waits until all reversals are done.
            lock(FTProject.syncRoot)
            {
                try
                {
                    // Without a project only ref_circ is scanned, so scores and targets come from
                    // that one circuit.
                    if (prj != null)
                    {
                        foreach (FTCircuit circ in prj.circuit_tree)
                        {
                            circs_to_check.Add(circ);
                        }
                    }
                    else // add just the current circuit
                    {
                        circs_to_check.Add(ref_circ);
                    }

                    // run through all cable components in all circuits to record all needed wire references.
                    Dictionary<string, Dictionary<long, long>> cable_comp_dict = new Dictionary<string, Dictionary<long, long>>(); // Cable Type -> (Component ID, wire pos)
                    // The first map is filled only from cables that have a single MainWire wire
                    // reference. The last map is filled only from cables that are walked wire by
                    // wire. A cable therefore appears in at most one of them per pass.
                    Dictionary<long, long> cables2comp_first_dict = new Dictionary<long, long>(); // cable component ID -> target component ID
                    Dictionary<long, long> cables2comp_last_dict = new Dictionary<long, long>(); // cable component ID -> target component ID

                    // The first pass only reads, so cancelling here returns before any wire is
                    // reversed or any IsBundled flag is cleared.
                    foreach (FTCircuit circ in circs_to_check)
                    {
                        foreach (FTComponent comp in circ.Components)
                        {
                            if (worker != null && worker.CancellationPending)
                            {
                                return comps;
                            }

                            // Only components of class Cable that carry Cable info contribute
                            // scores or targets.
                            if (comp.ClassType == FTObject.ObjectType.Cable)
                            {
                                if (comp.Cable != null)
                                {
                                    // get the cable type
                                    string ctype = comp.Cable.DefaultText;
                                    // A cable with an empty DefaultText is never put into either
                                    // target map, so the second pass never reorients it.
                                    if (!string.IsNullOrEmpty(ctype))
                                    {
                                        // create an empty list of components if it's not there
                                        if (!cable_comp_dict.ContainsKey(ctype))
                                        {
                                            cable_comp_dict[ctype] = new Dictionary<long, long>();
                                        }
                                        Dictionary<long, long> list = cable_comp_dict[ctype];
                                        // A cable with a positive MainWire reference is handled
                                        // through that one wire. Any other cable is handled
                                        // through its wires list, one wire at a time.
                                        if (comp.Cable.MainWire != null && comp.Cable.MainWire._f19be_ > 0)
                                        {
                                            long line_id = comp.Cable.MainWire._f19be_;
                                            if (line_id > 0 && id_map.ContainsKey(line_id))
                                            {
                                                FTLine line = id_map[line_id] as FTLine;
                                                if (line != null)
                                                {
                                                    // The Wire._f28fd_ flag of the referenced line
                                                    // decides which end ID of MainWire is looked up:
                                                    // StartId when it is set and EndId otherwise. That
                                                    // ID must map to an FTConnector.
                                                    long conn_id = line.Wire._f28fd_ ? comp.Cable.MainWire.StartId : comp.Cable.MainWire.EndId;
                                                    if (conn_id > 0 && id_map.ContainsKey(conn_id))
                                                    {
                                                        FTConnector conn = id_map[conn_id] as FTConnector;
                                                        if (conn != null)
                                                        {
                                                            // The component that owns the chosen connector
                                                            // becomes this cable's target and gets the cable's
                                                            // score.
                                                            long conn_comp_id = conn.component.ID;
                                                            // A cable with IsBundled set scores -1, so it never
                                                            // beats an unflagged cable, whose score is change_count.
                                                            // When several cables reach one component, the
                                                            // highest score is kept. For example, scores 3 and 7
                                                            // give 7.
                                                            long surpr_val = comp.Cable.IsBundled ? -1 : comp.change_count;
                                                            if (list.ContainsKey(conn_comp_id))
                                                            {
                                                                list[conn_comp_id] = Math.Max(list[conn_comp_id], surpr_val);
                                                            }
                                                            else
                                                            {
                                                                list[conn_comp_id] = surpr_val;
                                                            }

                                                            cables2comp_first_dict[comp.ID] = conn_comp_id;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Every wire with a positive _f19be_ that maps to an
                                            // FTLine adds a score for the component at its end.
                                            if (comp.Cable.wires != null)
                                            {
                                                foreach (FTComponent.CableInfo.CableWireEntry wire in comp.Cable.wires)
                                                {
                                                    if (wire._f19be_ > 0)
                                                    {
                                                        long line_id = wire._f19be_;

                                                        if (line_id > 0 && id_map.ContainsKey(line_id))
                                                        {
                                                            FTLine line = id_map[line_id] as FTLine;
                                                            if (line != null)
                                                            {
                                                                // With _f28fd_ set, the component of the line's own
                                                                // connector is taken. Otherwise the component of the
                                                                // connector's connection is taken.
                                                                long conn_comp_id = (line.Wire._f28fd_ ? line.connector.component : line.connector.connection.component).ID;
                                                                long surpr_val = comp.Cable.IsBundled ? -1 : comp.change_count;
                                                                if (list.ContainsKey(conn_comp_id))
                                                                {
                                                                    list[conn_comp_id] = Math.Max(list[conn_comp_id], surpr_val);
                                                                }
                                                                else
                                                                {
                                                                    list[conn_comp_id] = surpr_val;
                                                                }

                                                                // Each wire overwrites the recorded target, so the
                                                                // last resolvable wire decides it, while every wire
                                                                // still adds a score. For example, wires reaching
                                                                // components 10 and then 20 record 20 and score
                                                                // both.
                                                                cables2comp_last_dict[comp.ID] = conn_comp_id;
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
                    }

                    // The second pass covers only comps, not every scanned circuit.
                    foreach (FTComponent comp in comps)
                    {
                        // An exception for one component skips only that component. It also skips
                        // clearing that component's IsBundled flag.
                        try
                        {
                            // Target maps are keyed by cable component ID, so only cables scanned
                            // in the first pass can match here.
                            if (cables2comp_first_dict.ContainsKey(comp.ID))
                            {
                                long otherId = cables2comp_first_dict[comp.ID];

                                string ct1 = comp.Cable.DefaultText;
                                if (cable_comp_dict.ContainsKey(ct1))
                                {
                                    Dictionary<long, long> list1 = cable_comp_dict[ct1];

                                    // go through all the components and test for a better fit on the end of this cable
                                    foreach (long n in list1.Keys)
                                    {
                                        // A reversal is considered only when some other component
                                        // has a strictly higher score than the current target. For
                                        // example, with scores {5: 3, 8: 7} and target 5,
                                        // component 8 qualifies. With target 8, nothing does, and
                                        // equal scores never trigger.
                                        if (n != otherId && list1.ContainsKey(otherId) && list1[n] > list1[otherId])
                                        {
                                            // we found a better component, so we will check out which wire ends on it.
                                            long wire_id = comp.Cable.MainWire._f19be_;
                                            // The line is searched only among the connectors of
                                            // comps, and if it is not there this cable is left as
                                            // it is.
                                            FTLine line = _ff5a_(comps, wire_id);
                                            if (line == null) break;
                                            // Stays -1 when the chosen connector has no _f3a98_
                                            // data, and in that case the comparison below stops
                                            // the search without reversing.
                                            long connector_conn_comp_id = -1;
                                            FTConnector connector = line.connector;
                                            // The far-end component ID is read from
                                            // _f3a98_._f3a7c_ of the direct connector when _f28fd_
                                            // is clear, and of its connection when it is set.
                                            if (!line.Wire._f28fd_)
                                            {
                                                if(line.connector._f3a98_ != null)
                                                {
                                                    connector_conn_comp_id = line.connector._f3a98_._f3a7c_;
                                                }
                                            }
                                            else
                                            {
                                                if (line.connector.connection != null && line.connector.connection._f3a98_ != null)
                                                {
                                                    connector_conn_comp_id = line.connector.connection._f3a98_._f3a7c_;
                                                }
                                            }

                                            // Only the first higher-scoring component in key order
                                            // is tested. Whether it matches or not, the loop ends,
                                            // so at most one reversal happens per cable.
                                            if (connector_conn_comp_id != n)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                // it's this wire, reverse it
                                                line.Wire.Reverse();
                                                // Tells the caller that at least one wire direction
                                                // was flipped.
                                                changed = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            if (cables2comp_last_dict.ContainsKey(comp.ID))
                            {
                                long otherId = cables2comp_last_dict[comp.ID];
                                string ct1 = comp.Cable.DefaultText;
                                if (cable_comp_dict.ContainsKey(ct1))
                                {
                                    Dictionary<long, long> list1 = cable_comp_dict[ct1];

                                    // go through all the components and test for a better fit on the end of this cable
                                    foreach (long n in list1.Keys)
                                    {
                                        // For wire-walked cables, the first higher-scoring
                                        // component triggers a check of every wire of the cable.
                                        // Each wire ending on that component is reversed, so
                                        // several wires can flip in one pass.
                                        if (n != otherId && list1.ContainsKey(otherId) && list1[n] > list1[otherId])
                                        {
                                            // we found a better component, so we will check out which wire ends on it.
                                            foreach (FTComponent.CableInfo.CableWireEntry wire in comp.Cable.wires)
                                            {
                                                long wire_id = wire._f19be_;
                                                FTLine line = _ff5a_(comps, wire_id);
                                                if (line != null)
                                                {
                                                    // With _f28fd_ set, the connection's component is
                                                    // tested against n. Otherwise the direct connector's
                                                    // component is tested.
                                                    FTConnector tconn = line.Wire._f28fd_ ? line.connector.connection : line.connector;
                                                    if (tconn.component.ID == n)
                                                    {
                                                        line.Wire.Reverse();
                                                        changed = true;
                                                    }
                                                }
                                            }
                                            // Stops after the first qualifying component, even if
                                            // no wire ended on it.
                                            break;
                                        }
                                    }
                                }
                            }

                            // reset the cable flag
                            if (comp.Cable != null)
                            {
                                // The IsBundled flag is cleared only for components in comps, after
                                // they have been evaluated. Cables in other circuits keep their
                                // flag for their own pass.
                                comp.Cable.IsBundled = false;
                            }
                        }
                        catch { }
                    }
                }
                catch { }
            }

            // The same list that was passed in is returned. The result and the changed flag are
            // the only outputs.
            return comps;
        }

        /// <summary>
        /// Scans every connector of every component in comps for one whose line has the given ID,
        /// and returns null when none has it. The break leaves only the inner loop, so the scan
        /// goes on, and a match in a later component replaces an earlier one.
        /// </summary>
        private static FTLine _ff5a_(FTCircuit.ComponentList<FTComponent> comps, long line_id)
        {
            FTLine res = null;
            foreach (FTComponent comp in comps)
            {
                foreach (FTConnector conn in comp.GetAllConnectors())
                {
                    if (conn.line != null)
                    {
                        if (conn.line.ID == line_id)
                        {
                            res = conn.line;
                            break;
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Copies newer data from master functions (_f9de_ positive ID) and from region functions
        /// onto components in comps. A copy happens only when the source's change_count is larger than
        /// the target's. Returns comps, and sets changed when CopyCatalogDataFrom reports a change.
        /// </summary>
        public static FTCircuit.ComponentList<FTComponent> CopyMasterFunctionData(
            FTCircuit.ComponentList<FTComponent> comps,
            FTCircuit ref_circ,
            FTProject prj,
            Hashtable id_map,
            ref bool changed,
            System.ComponentModel.BackgroundWorker worker)
        {
            // Filled under the lock, then read after the lock is released.
            List<FTCircuit> circs_to_check = new List<FTCircuit>();
            // Keyed by _f9de_. Each value is a clone of the first matching component, later
            // brought up to date from newer ones.
            Dictionary<long, FTComponent> region_funcs = new Dictionary<long, FTComponent>();

            lock(FTProject.syncRoot)
            {
                try
                {
                    if (prj != null)
                    {
                        foreach (FTCircuit circ in prj.circuit_tree)
                        {
                            circs_to_check.Add(circ);
                        }
                    }
                    else // add just the current circuit
                    {
                        circs_to_check.Add(ref_circ);
                    }

                    // Cancelling during collection returns before any copy is applied to comps.
                    foreach (FTCircuit circ in circs_to_check)
                    {
                        foreach (FTComponent comp in circ.Components)
                        {
                            if (worker != null && worker.CancellationPending)
                            {
                                return comps;
                            }

                            // A component qualifies when its _f9de_ is positive and id_map maps
                            // the negated value to the very ref_circ instance. For example, _f9de_
                            // 42 qualifies only when id_map[-42] is ref_circ.
                            if (comp._f9de_ > 0)
                            {
                                if (id_map.ContainsKey(-comp._f9de_) && id_map[-comp._f9de_] == ref_circ)
                                {
                                    if (!region_funcs.ContainsKey(comp._f9de_))
                                    {
                                        // The first component seen for a key seeds the entry, and
                                        // later components only replace its catalog data when
                                        // their change_count is higher.
                                        region_funcs[comp._f9de_] = comp.Clone(true, true, true);
                                    }
                                    else if (region_funcs[comp._f9de_].change_count < comp.change_count)
                                    {
                                        // When several components share a _f9de_, the clone takes
                                        // the data of the one with the highest change_count seen so
                                        // far.
                                        region_funcs[comp._f9de_].CopyCatalogDataFrom(comp, true);
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
            }

            // This apply step runs after the lock is released, and its own try means a failure
            // stops the remaining components.
            try
            {
                foreach (FTComponent comp in comps)
                {
                    // A _f35fc_ component with a positive _f9de_ pulls from the component that
                    // id_map holds at that ID. Any other component is matched by its own ID
                    // against the region keys.
                    if (comp._f35fc_ && comp._f9de_ > 0L)
                    {
                        if (id_map.ContainsKey(comp._f9de_) && id_map[comp._f9de_] is FTComponent)
                        {
                            FTComponent compSub = (FTComponent)id_map[comp._f9de_];
                            // CopyCatalogDataFrom runs only when the source is newer, because &&
                            // short-circuits. Its return value decides whether the component is
                            // flagged as changed.
                            if (compSub.change_count > comp.change_count && comp.CopyCatalogDataFrom(compSub, true))
                            {
                                comp.changed = true;
                                changed = true;
                            }
                        }
                    }
                    else if (region_funcs.ContainsKey(comp.ID) && comp.change_count < region_funcs[comp.ID].change_count && comp.CopyCatalogDataFrom(region_funcs[comp.ID], true))
                    {
                        comp.changed = true;
                        changed = true;
                    }
                }
            }
            catch { }

            // The result is the same list instance, and changed reports whether any catalog copy
            // took effect.
            return comps;
        }

        /// <summary>
        /// For each wire line, both ends are examined. The end's connector list is the connector
        /// itself for ordinary components, or the result of _f30c3_ for components of class _e164_.
        /// A non-empty list is written to one side of the wire (_f34ff_ or _f34fe_) as its
        /// selection array, and a chosen connector is stored with its designation and reference
        /// string. An empty list clears that side's selection and target. changed is set only when
        /// a selection array entry differs.
        /// </summary>
        public static FTCircuit.ComponentList<FTComponent> ResolveWireTargets(FTCircuit.ComponentList<FTComponent> comps, FTCircuit circ, FTProject prj, Hashtable id_map, FTObject.ReferenceDictionary references, FTLine[] wire_lines, PageDivisionData divider, FTComponent[] pot_tri_cons, ref bool changed, System.ComponentModel.BackgroundWorker worker)
        {
            try
            {
                // One dictionary is reused across all lines and cleared for each line, so _f30c3_
                // starts each line with an empty one.
                Dictionary<long, List<FTConnector>> connectors = new Dictionary<long, List<FTConnector>>(comps.Count);
                for (int wq_it = 0; wq_it < wire_lines.Length; wq_it++)
                {
                    FTLine line = wire_lines[wq_it];
                    // Cancelling stops at a line boundary, and lines already processed keep their
                    // updates.
                    if (worker != null && worker.CancellationPending)
                    {
                        break;
                    }

                    connectors.Clear();
                    List<FTConnector> cons = new List<FTConnector>(2);
                    FTConnector directConnector = line.connector;
                    cons.Add(directConnector);
                    // The list always has exactly two ends: the line's connector, then the
                    // connector it connects to.
                    cons.Add(directConnector.connection);
                    int it = 0;

                    // The counter picks the side for each end. With _f28fd_ set it runs -1 then 0,
                    // so the first end goes to _f34fe_ and the second to _f34ff_. Otherwise it
                    // runs 0 then 1, so the first end goes to _f34ff_ and the second to _f34fe_.
                    if (line.Wire._f28fd_)
                    {
                        it = -1;
                    }

                    foreach (FTConnector con in cons)
                    {
                        List<FTConnector> con_comp;

                        // Components of any class other than _e164_ are their own target, so the
                        // candidate list holds just this connector.
                        if (con.component.ClassType != FTObject.ObjectType._e164_)
                        {
                            // direct connection
                            con_comp = new List<FTConnector>(1);
                            con_comp.Add(con);
                        }
                        else
                        {
                            // indirect connection

                            // prepare the needed variables
                            Dictionary<string, bool> drawn = new Dictionary<string, bool>();
                            // Groups potential target components by their _f3519_(PotentialTarget)
                            // value, rebuilt for each indirect end.
                            Dictionary<string, List<FTComponent>> con_to_comp = new Dictionary<string, List<FTComponent>>();

                            // The parameter is reassigned, so the search for candidates runs at
                            // most once per call and is reused for all later lines.
                            if (pot_tri_cons == null)
                            {
                                pot_tri_cons = circ._f19c6_(FTObject.SymbolType.NA, false, -1L, prj);
                            }

                            if (pot_tri_cons != null)
                            {
                                foreach (FTComponent clac in pot_tri_cons)
                                {
                                    // Components with an empty value are left out of the grouping.
                                    string detType = clac._f3519_(FTConst.PotentialTarget);
                                    if (!string.IsNullOrEmpty(detType))
                                    {
                                        List<FTComponent> comp_list = null;
                                        if (con_to_comp.ContainsKey(detType))
                                        {
                                            comp_list = con_to_comp[detType];
                                        }
                                        else
                                        {
                                            con_to_comp.Add(detType, comp_list = new List<FTComponent>(1));
                                        }
                                        comp_list.Add(clac);
                                    }
                                }
                            }

                            // The far side of the indirect end is passed on, and the returned list
                            // replaces the single-entry list used for direct ends.
                            con_comp = _f30c3_(con.connection, connectors, drawn, con_to_comp, null, false, false, false, true);
                        }

                        if (con_comp.Count > 0)
                        {
                            // Orientation is normalized only while neither side holds a reference
                            // string. The dominant axis decides. For example, with connector (10,
                            // 50) and connection (12, 5), the vertical gap 45 beats the horizontal
                            // 2, and since 50 > 5 _f34f7_(true) is called. This runs inside the
                            // loop over both ends, so it can be called for both ends of one line.
                            if (line.Wire._f34fe_._f34fa_ == null && line.Wire._f34ff_._f34fa_ == null)
                            {
                                if (Math.Abs(line.connector.Center.Y - line.connector.connection.Center.Y) > Math.Abs(line.connector.Center.X - line.connector.connection.Center.X))
                                {
                                    if (line.connector.Center.Y > line.connector.connection.Center.Y)
                                    {
                                        // reverse the wire
                                        line.Wire._f34f7_(true);
                                    }
                                }
                                else
                                {
                                    if (line.connector.Center.X > line.connector.connection.Center.X)
                                    {
                                        // reverse the wire
                                        line.Wire._f34f7_(true);
                                    }
                                }
                            }

                            // The first-side branch writes _f34ff_, and the else branch writes
                            // _f34fe_ with the same steps.
                            if (it == 0)
                            {
                                // we have a sender
                                if (line.Wire._f34ff_._f34fb_ == null || line.Wire._f34ff_._f34fb_.Length != con_comp.Count)
                                {
                                    // The array is replaced only when it is missing or of another
                                    // size. A fresh array holds zeros, so each nonzero candidate
                                    // ID written into it sets changed.
                                    line.Wire._f34ff_._f34fb_ = new long[con_comp.Count];
                                }

                                FTConnector detCon = null;

                                // write up the selection list from the temporary list and test for a preferred selection
                                for (int fsa = 0; fsa < line.Wire._f34ff_._f34fb_.Length; fsa++)
                                {
                                    // Slots are compared one by one, so the same candidates in a
                                    // new order also count as a change.
                                    if (line.Wire._f34ff_._f34fb_[fsa] != con_comp[fsa].ID)
                                    {
                                        changed = true;
                                        line.Wire._f34ff_._f34fb_[fsa] = con_comp[fsa].ID;
                                    }

                                    // A stored _f110e_ that is still among the candidates keeps
                                    // that candidate as the choice.
                                    if (line.Wire._f34ff_._f110e_ == con_comp[fsa].ID)
                                    {
                                        detCon = con_comp[fsa];
                                    }
                                }

                                // if there is a singular component endpoint it is for sure the selected one
                                if (con_comp.Count == 1)
                                {
                                    // One candidate always wins, even over a different stored
                                    // choice.
                                    detCon = con_comp[0];
                                }

                                // there is no preferred selection
                                if (detCon == null && !string.IsNullOrEmpty(line.Wire._f34ff_._f34fa_))
                                {
                                    // With no choice yet, the stored reference string is resolved.
                                    // The result can be a connector outside the candidate list.
                                    detCon = ResolveReferenceConnector(id_map, references, line.Wire._f34ff_._f34fa_, con_comp);
                                }
                                
                                // there was a match
                                if (detCon != null)
                                {
                                    // target starts as the connector designation and is replaced
                                    // by the _e165_ designation when the component is of class
                                    // _e165_ and has one.
                                    line.Wire._f34ff_._f110e_ = detCon.ID;
                                    line.Wire._f34ff_.target = detCon.designation;

                                    if (detCon.component.ClassType == FTObject.ObjectType._e165_ && detCon.component._e165_ != null &&
                                        !string.IsNullOrEmpty(detCon.component._e165_.designation))
                                    {
                                        line.Wire._f34ff_.target = detCon.component._e165_.designation;
                                    }

                                    // Reference string and page fields are rewritten only when
                                    // id_map maps the negated connector ID to a circuit. Otherwise
                                    // the old values stay.
                                    if (id_map.ContainsKey(-detCon.ID) && id_map[-detCon.ID] is FTCircuit)
                                    {
                                        FTCircuit circ_det = (FTCircuit)id_map[-detCon.ID];
                                        // A target on another page gets a project-wide reference
                                        // from BuildCrossPageReference. A target on the same page gets the local
                                        // form "O<componentID>.<_f2e1f_>".
                                        if (circ_det != circ)
                                        {
                                            line.Wire._f34ff_._f34fa_ = BuildCrossPageReference(prj, detCon, circ_det);
                                        }
                                        else
                                        {
                                            line.Wire._f34ff_._f34fa_ = "O" + detCon.component.ID.ToString() + "." + detCon._f2e1f_;
                                        }

                                        // Both page fields are read from the target's own circuit,
                                        // not from circ.
                                        line.Wire._f34ff_._f34f8_ = GetColumnDivisionLabel(detCon.component, circ_det._f2edb_);
                                        line.Wire._f34ff_._f34f9_ = circ_det._f2ed2_;
                                    }
                                }
                            }
                            else
                            {
                                // we have a receiver
                                if (line.Wire._f34fe_._f34fb_ == null || line.Wire._f34fe_._f34fb_.Length != con_comp.Count)
                                {
                                    // Same allocation rule as the first side, applied to the
                                    // _f34fe_ selection array.
                                    line.Wire._f34fe_._f34fb_ = new long[con_comp.Count];
                                }

                                FTConnector detCon = null;

                                // write up the selection list from the temporary list and test for a preferred selection
                                for (int fsa = 0; fsa < line.Wire._f34fe_._f34fb_.Length; fsa++)
                                {
                                    // Same slot-by-slot comparison as the first side, so
                                    // reordering also sets changed.
                                    if (line.Wire._f34fe_._f34fb_[fsa] != con_comp[fsa].ID)
                                    {
                                        changed = true;
                                        line.Wire._f34fe_._f34fb_[fsa] = con_comp[fsa].ID;
                                    }

                                    if (line.Wire._f34fe_._f110e_ == con_comp[fsa].ID)
                                    {
                                        detCon = con_comp[fsa];
                                    }
                                }

                                // if there is a singular component endpoint it is for sure the selected one
                                if (con_comp.Count == 1)
                                {
                                    // As on the first side, a single candidate overrides any
                                    // stored choice.
                                    detCon = con_comp[0];
                                }

                                // there is no preferred selection
                                if (detCon == null && !string.IsNullOrEmpty(line.Wire._f34fe_._f34fa_))
                                {
                                    // Fallback through the stored _f34fe_ reference string, with
                                    // the same lookup as the first side.
                                    detCon = ResolveReferenceConnector(id_map, references, line.Wire._f34fe_._f34fa_, con_comp);
                                }

                                // there was a match
                                if (detCon != null)
                                {
                                    // Same updates as the first side, written to _f34fe_.
                                    line.Wire._f34fe_._f110e_ = detCon.ID;
                                    line.Wire._f34fe_.target = detCon.designation;

                                    if (detCon.component.ClassType == FTObject.ObjectType._e165_ && detCon.component._e165_ != null &&
                                        !string.IsNullOrEmpty(detCon.component._e165_.designation))
                                    {
                                        line.Wire._f34fe_.target = detCon.component._e165_.designation;
                                    }

                                    if (id_map.ContainsKey(-detCon.ID) && id_map[-detCon.ID] is FTCircuit)
                                    {
                                        FTCircuit circ_det = (FTCircuit)id_map[-detCon.ID];

                                        // Another page gets the project-wide form, and the same
                                        // page gets the "O<componentID>.<_f2e1f_>" form.
                                        if (circ_det != circ)
                                        {
                                            line.Wire._f34fe_._f34fa_ = BuildCrossPageReference(prj, detCon, circ_det);
                                        }
                                        else
                                        {
                                            line.Wire._f34fe_._f34fa_ = "O" + detCon.component.ID.ToString() + "." + detCon._f2e1f_;
                                        }

                                        line.Wire._f34fe_._f34f8_ = GetColumnDivisionLabel(detCon.component, circ_det._f2edb_);
                                        line.Wire._f34fe_._f34f9_ = circ_det._f2ed2_;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With no candidates, only the selection array and target are cleared.
                            // _f110e_ and the reference string remain, and changed is not set.
                            if (it == 0)
                            {
                                line.Wire._f34ff_._f34fb_ = null;
                                line.Wire._f34ff_.target = null;
                            }
                            else
                            {
                                line.Wire._f34fe_._f34fb_ = null;
                                line.Wire._f34fe_.target = null;
                            }
                        }
                        // Moves on to the other side for the second end.
                        it++;
                    }
                }
            }
            catch { }

            // Any exception ends processing for all remaining lines, and edits already made stay
            // in place.
            return comps;

        }

        /// <summary>
        /// Builds a cross-page reference: page key, component designation, then the connector
        /// designation when the component has no _e165_ object and the connector has a designation.
        /// Then DotObjectID is added, followed by _f2e1f_ when no connector designation was used.
        /// Returns null when prj is null or on any exception.
        /// </summary>
        public static string BuildCrossPageReference(FTProject prj, FTConnector tcon, FTCircuit target_circ)
        {
            try
            {
                if (prj != null)
                {
                    // For example, with page key P, component K1 and connector designation 13 on a
                    // component without _e165_, the result is "P.K1.13" followed by DotObjectID.
                    // With _e165_ present, the result is "P.K1", then DotObjectID, then "." and
                    // _f2e1f_.
                    string tempId = prj.circuit_tree._f4359_(target_circ) + "." + tcon.component.designation;
                    if (tcon.component._e165_ == null && !string.IsNullOrEmpty(tcon.designation))
                    {
                        tempId += "." + tcon.designation;
                    }

                    tempId += FTConst.DotObjectID;

                    // This is exactly the case where the connector designation was not appended,
                    // so one connector part is always present.
                    if (tcon.component._e165_ != null || (tcon.component._e165_ == null && string.IsNullOrEmpty(tcon.designation)))
                    {
                        tempId += "." + tcon._f2e1f_;
                    }
                    return tempId;
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Resolves a reference string to a connector. When the full name is unknown but contains
        /// the DotObjectID separator before its end, the text up to and including the separator is
        /// looked up as a component. The text after the separator and one more character is looked
        /// up as that component's connector. Otherwise the first connector of the reference that is
        /// also among the candidates wins, and failing that the first connector of the reference.
        /// Returns null on any exception.
        /// </summary>
        private static FTConnector ResolveReferenceConnector(Hashtable id_map, FTObject.ReferenceDictionary references, string ref_name, List<FTConnector> candidates)
        {
            FTConnector conn = null;
            try
            {
                // A direct entry for the full name always takes the candidate path below. Without
                // one and without the separator, the result is null.
                Dictionary<long, string> target = references.GetValue(ref_name);
                if (target == null && !ref_name.EndsWith(FTConst.DotObjectID) && ref_name.Contains(FTConst.DotObjectID))
                {
                    // try to resolve differently
                    int indx = ref_name.IndexOf(FTConst.DotObjectID);
                    // The slice keeps the separator, because component references are registered
                    // with it. _f3260_ callers also append DotObjectID before lookup.
                    string desig = ref_name.Substring(0, indx + FTConst.DotObjectID.Length);
                    // Skips the separator plus the single character after it. For example, "K1" +
                    // DotObjectID + ".13" gives desig "K1" + DotObjectID and conn_desc "13".
                    string conn_desc = ref_name.Substring(indx + FTConst.DotObjectID.Length + 1);

                    target = references.GetValue(desig);
                    if (target != null && target.Count > 0)
                    {
                        foreach (long id in target.Keys)
                        {
                            // check if the value at the ID is a component
                            if (id_map.ContainsKey(id) && id_map[id] is FTComponent)
                            {
                                // The first component in key order whose connector search succeeds
                                // decides the result.
                                conn = ((FTComponent)id_map[id]).FindConnectorByIdent(conn_desc);
                                if (conn != null)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (target != null && target.Count > 0)
                    {
                        // scan through the found connectors
                        // check if we have a connector with an equal parent component in the list
                        if (candidates != null)
                        {
                            // Candidates are checked by reference in key order, so the first
                            // reference connector that is also a candidate is returned at once.
                            foreach (long id in target.Keys)
                            {
                                // check if the value at the ID is a connector
                                if (id_map.ContainsKey(id) && id_map[id] is FTConnector)
                                {
                                    // the collected list contains a connector with an equal parent
                                    if (candidates.Contains((FTConnector)id_map[id]))
                                    {
                                        conn = (FTConnector)id_map[id];
                                        return conn;
                                    }
                                }
                            }
                        }

                        // the collected list doesn't contain any connector with an equal parent so just take the first one in the row
                        foreach (long id in target.Keys)
                        {
                            // check if the value at the ID is a connector
                            if (id_map.ContainsKey(id) && id_map[id] is FTConnector)
                            {
                                // Falls back to the first FTConnector in key order, whether or not
                                // it is a candidate.
                                conn = (FTConnector)id_map[id];
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                conn = null;
            }

            return conn;
        }

        /// <summary>
        /// Returns true when any circuit link, connector back-reference or scheduled connector
        /// changed. It works in three steps. First, every circuit under the tree root gets its
        /// object_ref_id re-resolved when stale, and its description and object_ref_name rebuilt.
        /// Second, back-references from connectors in comps are cleared where the other connector
        /// already points back. Third, free required connectors of symbols are appended to
        /// related_comps_to_be_added. A ref_circ with _f2daf_ set returns false without any change.
        /// </summary>
        public static bool RefreshPageLinks(Dictionary<string, SymbolSpec> specs, FTCircuit.ComponentList<FTComponent> comps, FTCircuit ref_circ, List<long> related_comps_to_be_added, FTProject prj, FTObject.ReferenceDictionary references, FTProject.ReferenceTree ref_tree, Hashtable id_map, System.ComponentModel.BackgroundWorker worker)
        {
            bool cleanIt = false;
            if (ref_circ._f2daf_)
            {
                return false;
            }

            try
            {
                if (prj != null && prj.circuit_tree != null)
                {
                    // When either lookup is missing both are rebuilt for ref_circ. Only the local
                    // parameters change, not the caller's variables.
                    if (references == null || id_map == null)
                    {
                        // recollect all the needed infos
                        prj.CollectReferences(ref_circ, out ref_tree, out references, true, true, true, true, true, false, false, true, false);
                        id_map = prj.CollectObjectIDs(ref_circ);
                    }

                    // Records each connector ID the first time a circuit claims it. Later circuits
                    // with the same connector are not relinked, and claimed connectors are not
                    // scheduled later.
                    Dictionary<long, FTCircuit> buffer_cons_to_obj_name = new Dictionary<long, FTCircuit>();

                    FTTreeNode root = prj.circuit_tree._f436f_();
                    if (root != null)
                    {
                        foreach (FTCircuit circ in root)
                        {
                            // test if we have a Stop event
                            if (worker != null && worker.CancellationPending)
                            {
                                return false;
                            }

                            string old_ref = circ.object_ref_name;
                            // && binds tighter than ||, so the final part means the object is
                            // neither a component nor a connector. Stale or unresolved IDs are
                            // looked up again by name.
                            if (circ.object_ref_id <= 0 || !id_map.ContainsKey(circ.object_ref_id) || !(id_map[circ.object_ref_id] is FTComponent) && !(id_map[circ.object_ref_id] is FTConnector))
                            {
                                if (!string.IsNullOrEmpty(circ.object_ref_name))
                                {
                                    // try getting the connector and refresh the ID
                                    Dictionary<long, string> target = references.GetValue(circ.object_ref_name + FTConst.DotObjectID);
                                    // Component entries are registered under the name followed by
                                    // DotObjectID.
                                    if (target != null && target.Count > 0)
                                    {
                                        foreach (long id in target.Keys)
                                        {
                                            // check if the value at the ID is a component
                                            if (id_map.ContainsKey(id) && id_map[id] is FTComponent)
                                            {
                                                FTComponent linked_comp = (FTComponent)id_map[id];
                                                if (linked_comp != null)
                                                {
                                                    // try to pinpoint the connectors if wanted
                                                    if (!string.IsNullOrEmpty(circ._f2dae_))
                                                    {
                                                        // With _f2dae_ set, the link points at that
                                                        // connector. If it is not found, the search stops
                                                        // and the stale ID stays for the checks below.
                                                        FTConnector conn = linked_comp.FindConnectorByIdent(circ._f2dae_);
                                                        if (conn == null)
                                                        {
                                                            break;
                                                        }
                                                        circ.object_ref_id = conn.ID;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        circ.object_ref_id = linked_comp.ID;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // A valid ID now gets its names refreshed, and an unresolved one is
                            // reset to 0.
                            if (circ.object_ref_id > 0L && id_map.ContainsKey(circ.object_ref_id))
                            {
                                string name = null;
                                if (id_map[circ.object_ref_id] is FTComponent)
                                {
                                    // connected with a component
                                    FTComponent linked_comp = (FTComponent)id_map[circ.object_ref_id];
                                    // Linking to a _f35fc_ component drops the link by zeroing the
                                    // ID.
                                    if (linked_comp._f35fc_) // ignore proper functions
                                    {
                                        circ.object_ref_id = 0L;
                                    }
                                    else
                                    {
                                        name = linked_comp.designation;

                                        // Rewrites only when no reference name exists yet or the
                                        // designation changed. For example, description "K1" with
                                        // designation now "K2" triggers the rewrite.
                                        if (string.IsNullOrEmpty(circ.object_ref_name) || circ.description != name)
                                        {
                                            circ.description = name;
                                            FTCircuit objc1 = (FTCircuit)id_map[-linked_comp.ID];
                                            circ.object_ref_name = _f3260_(circ, prj, linked_comp, objc1, name);
                                            cleanIt = true;

                                            // set full update flag
                                            lock (circ)
                                            {
                                                circ._f2f49_ = true;
                                            }
                                        }
                                    }
                                }
                                else if (id_map[circ.object_ref_id] is FTConnector && !buffer_cons_to_obj_name.ContainsKey(circ.object_ref_id))
                                {
                                    buffer_cons_to_obj_name.Add(circ.object_ref_id, circ);

                                    FTConnector conn = (FTConnector)id_map[circ.object_ref_id];

                                    // test if the connector's reference is already resolved
                                    if (conn._f3a98_ != null && conn._f3a98_._f110e_ > 0L && id_map.ContainsKey(conn._f3a98_._f110e_))
                                    {
                                        circ.object_ref_id = 0L;
                                    }
                                    else
                                    {
                                        FTComponent parent_comp = conn.component;
                                        if (parent_comp._f35fc_) // ignore proper functions
                                        {
                                            circ.object_ref_id = 0L;
                                        }
                                        else
                                        {
                                            // Falls back to _f2e1f_ when the connector has no
                                            // designation.
                                            name = conn.designation;
                                            if (string.IsNullOrEmpty(name))
                                            {
                                                name = conn._f2e1f_;
                                            }

                                            // cut off the component name
                                            if (!string.IsNullOrEmpty(parent_comp.designation) && !string.IsNullOrEmpty(name))
                                            {
                                                // For example, parent "K1" and name "K1.13" leave
                                                // ".13", which is trimmed to "13" and written back
                                                // to conn.designation. When the name equals the
                                                // designation, the rest is empty and nothing is
                                                // changed.
                                                if (name.StartsWith(parent_comp.designation))
                                                {
                                                    string rest = name.Substring(parent_comp.designation.Length);
                                                    // search for divider chars
                                                    if (rest.IndexOfAny(".-:_,;*+/\\|".ToCharArray()) >= 0)
                                                    {
                                                        rest = rest.TrimStart(".-:_,;*+/\\|".ToCharArray());
                                                    }
                                                    if (rest.Length > 0)
                                                    {
                                                        conn.designation = name = rest;
                                                    }
                                                }
                                            }

                                            FTCircuit objc1 = (FTCircuit)id_map[-parent_comp.ID];

                                            string full_name = parent_comp.designation + "." + name;
                                            try
                                            {
                                                // With _f34d7_._f39ce_ set and a known circuit, the
                                                // name is formatted through the circuit's electric
                                                // designation format. Non-word characters are
                                                // removed first, so "A-1" becomes "A1".
                                                if (parent_comp._f34d7_._f39ce_ && objc1 != null)
                                                {
                                                    string pref = objc1.GetDesignationFormatString(prj, FTComponent.DesignatingSystem.Electric);
                                                    name = System.Text.RegularExpressions.Regex.Replace(name, @"[\W]", "");
                                                    full_name = FTComponent.DetailedDesignation.FillDesignationFormat(pref, "", "", parent_comp.designation, parent_comp._f34d7_, "\0", name, "\0", "", null, "", null);
                                                }
                                            }
                                            catch
                                            {
                                                // A failing format call falls back to the plain
                                                // "designation.name" form.
                                                full_name = parent_comp.designation + "." + name;
                                            }

                                            if (string.IsNullOrEmpty(circ.object_ref_name) || circ.description != full_name)
                                            {
                                                if (!string.IsNullOrEmpty(full_name))
                                                {
                                                    circ.description = full_name;
                                                    // The parent designation is passed, not full_name,
                                                    // so the reference name follows the component while
                                                    // description holds the connector detail.
                                                    circ.object_ref_name = _f3260_(circ, prj, parent_comp, objc1, parent_comp.designation);
                                                    cleanIt = true;

                                                    // set full update flag
                                                    lock (circ)
                                                    {
                                                        circ.SetChangedFlag();
                                                        circ._f2f49_ = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // An empty full name is stored without touching the
                                                    // reference name or the update flags.
                                                    circ.description = full_name;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                circ.object_ref_id = 0L;
                            }

                            // A circuit left unlinked whose reference name differs from the value
                            // at the start of its iteration is also marked for a full update.
                            if (circ.object_ref_id < 1L && old_ref != circ.object_ref_name)
                            {
                                cleanIt = true;
                                // set full update flag
                                lock (circ)
                                {
                                    circ._f2f49_ = true;
                                }
                            }
                        }
                    }

                    // ###################################
                    // Update the component references
                    // ###################################

                    List<FTConnector> cons = new List<FTConnector>();

                    foreach (FTComponent comp in comps)
                    {
                        // test if we have a Stop event
                        if (worker != null && worker.CancellationPending)
                        {
                            return false;
                        }

                        // The list is passed to GetAllConnectors for every component of comps.
                        foreach (FTConnector conn in comp.GetAllConnectors(cons))
                        {
                            // For example, if connector 100 has _f3a7d_ 200 and connector 200's
                            // _f110e_ is 100, then 100's _f3a7d_ is set to 0. The other
                            // connector's circuit is flagged changed whenever it is not ref_circ,
                            // even when no clear happens.
                            if (conn._f3a98_ != null && conn._f3a98_._f3a7d_ > 0L && id_map.ContainsKey(conn._f3a98_._f3a7d_) && id_map[conn._f3a98_._f3a7d_] is FTConnector)
                            {
                                FTConnector other = (FTConnector)id_map[conn._f3a98_._f3a7d_];
                                if (other._f3a98_ != null)
                                {
                                    try
                                    {
                                        // A failed circuit lookup is caught here, so the
                                        // back-reference check still runs.
                                        FTCircuit other_circ = (FTCircuit)id_map[-conn._f3a98_._f3a7d_];
                                        if (other_circ != ref_circ)
                                        {
                                            other_circ.SetChangedFlag();
                                        }
                                    }
                                    catch { }

                                    if (other._f3a98_._f110e_ == conn.ID)
                                    {
                                        conn._f3a98_._f3a7d_ = 0L;
                                        cleanIt = true;
                                    }
                                }
                            }
                        }
                    }
                    foreach (FTComponent comp in comps)
                    {
                        // test if we have a Stop event
                        if (worker != null && worker.CancellationPending)
                        {
                            return false;
                        }

                        // Only components that are not _f35fc_ and have a symbol name are checked
                        // for required connectors.
                        if (!comp._f35fc_ && comp.DKI != null && !string.IsNullOrEmpty(comp.DKI.sym_name))
                        {
                            // specs is looked up with the upper-cased symbol name, so entries
                            // stored under any other case never match.
                            string sym_key = comp.DKI.sym_name.ToUpper();
                            SymbolSpec specc = null;

                            // Requirements attached to the component take precedence over the
                            // shared specs entry.
                            if (comp._f3a3c_ != null && comp._f3a3c_._f3968_ != null)
                            {
                                specc = new SymbolSpec() { requirements = comp._f3a3c_._f3968_ };
                            }
                            else if (specs.ContainsKey(sym_key))
                            {
                                specc = specs[sym_key];
                            }

                            if (specc != null && specc.requirements != null && specc.requirements.Count > 0)
                            {

                                foreach (Requirement requi in specc.requirements)
                                {
                                    if (!string.IsNullOrEmpty(requi.connector))
                                    {
                                        FTConnector conn = comp.FindConnectorByIdent(requi.connector);

                                        // The compatibility key uses the symbol name as it is, not
                                        // upper-cased, joined to the requirement's connector with
                                        // ".".
                                        if (conn == null && SymbolSpec.CompatConnectionMapping.ContainsKey(comp.DKI.sym_name + "." + requi.connector))
                                        {
                                            // compatibility mapping of the connectors
                                            conn = comp.FindConnectorByIdent(SymbolSpec.CompatConnectionMapping[comp.DKI.sym_name + "." + requi.connector]);
                                        }

                                        if (conn != null && conn._f3a98_ != null)
                                        {
                                            // test if it's connected
                                            if (conn._f3a98_._f110e_ < 1 || !id_map.ContainsKey(conn._f3a98_._f110e_))
                                            {
                                                // the connector is free, schedule it for insertion
                                                if (!buffer_cons_to_obj_name.ContainsKey(conn.ID))
                                                {
                                                    related_comps_to_be_added.Add(conn.ID);
                                                    cleanIt = true;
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
            catch { }

            // An exception at any point returns the flag as accumulated so far.
            return cleanIt;
        }
    }
}
