/*
 * Runs a series of design checks over the components of one circuit and marks each problem it
 * finds by passing the matching state from the warnings settings to `_f352f_` on a component's,
 * connector's or line's GraphProps. A first pass indexes every connector by its integer point and
 * by ID. A second pass clears the states left by an earlier run and tests each connector.
 * Independent blocks follow, each gated by its own enabled flag, and several widen their scope
 * through prj.circuit_tree. The BackgroundWorker is polled throughout: cancellation returns null,
 * and every other exit, including one caused by an exception, returns comps.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using TBN48;
using static GalriVia.FTObject;

namespace GalriVia
{
    public partial class FTCircuit
    {
        /// <summary>
        /// Returns the same comps list it was given, with states applied in place, or null if the
        /// background worker asks to cancel. background_worker and prj may be null: cancellation
        /// polling is then skipped, and only the circuit itself is used for the scope-dependent
        /// checks. A null kb skips the external rule check under duplicated_ids. _f53ed_ serves
        /// only as the bounds of the drawing area in the objects_outside check. Any exception
        /// thrown inside the outer try, for example from a null ref_circ or warnings, ends the run
        /// and returns comps.
        /// </summary>
        public static ComponentList<FTComponent> RunDesignChecks(ComponentList<FTComponent> comps, FTCircuit ref_circ, TelriBex.ConnectionRules kb, SizeD _f53ed_, FTProject prj, DesignCheckSettings warnings, BackgroundWorker background_worker)
        {
            // Builds a key from both end names of a line, independent of their order.
            string _f32b7_(FTLine line)
            {
                // A null end name is treated as an empty string, so a line with one missing end
                // still gets a key, such as ":K1".
                String  cn1 = line._f34d3_ != null ? line._f34d3_ : "";
                String  cn2 = line._f34d5_ != null ? line._f34d5_ : "";
                // The two names are ordered with CompareTo before joining, so a line from "X1" to
                // "K2" and a line from "K2" to "X1" both give "K2:X1". The duplicate-line check
                // uses this to tell lines that share a designation and join the same two ends
                // apart from lines that join different ends.
                return (cn1.CompareTo(cn2) <= 0) ? (cn1 + ":" + cn2) : (cn2 + ":" + cn1);
            }

            try
            {
                // When the page format has the WBT_NOEDIT bit set, the method returns before doing
                // anything, so states from any earlier run are left on the objects as they are.
                if ((ref_circ._f26b1_.pageFormat & _f34b1_.WBT_NOEDIT) != 0) return comps;

                // Build list of components grouped by connection points.
                var cons_org = new Dictionary<Point, List<FTConnector>>(comps.Count);   // pneumatic and hydraulic connection points
                var cons_elec = new Dictionary<Point, List<FTConnector>>(comps.Count);  // electric, single pole and digital connection points
                // Every visible connector is listed under its rounded position, so the
                // near-connector check below can find its neighbours through this map.
                var conn_warn = new Dictionary<Point, List<FTConnector>>(comps.Count);  // all connectors
                // gid_org and gid_org_p are filled for every connector of every component,
                // whatever its visibility or connection, so later lookups by a connector ID from
                // comps find an entry. Dictionary.Add throws on a repeated connector ID, and the
                // outer catch then ends the whole run.
                var gid_org = new Dictionary<long, Point>(comps.Count);                 // original integer connection points
                var gid_org_p = new Dictionary<long, PointD>(comps.Count);              // original double connection points
                // Each loop that calls GetAllConnectors passes its own list. The nested loops in
                // the line-crossing checks use temp_l, temp_l1 and temp_l2, so an inner call never
                // gets the list of the loop around it.
                var temp = new List<FTConnector>();
                var temp2 = new List<FTConnector>();
                var temp3 = new List<FTConnector>();
                var tempa1 = new List<FTConnector>();
                var temp_a = new List<FTConnector>();
                var temp_sd = new List<FTConnector>();
                var temp_l = new List<FTConnector>();
                var temp_l1 = new List<FTConnector>();
                var temp_l2 = new List<FTConnector>();
                // ids maps a designation to the components that carry it and is filled by
                // `_f32bc_`. lmids maps a key to lines and is filled by `_f32b9_`. Both are read
                // again by the duplicate-line check near the end, so they must stay in scope for
                // the whole method.
                var ids = new Dictionary<string, ComponentList<FTComponent>>();
                var lmids = new Dictionary<String, List<FTLine>>();
                foreach (var c in comps)
                {
                    // Cancellation returns null, not comps, so a caller can tell an aborted run
                    // from a finished one.
                    if (background_worker != null && background_worker.CancellationPending) return null;

                    foreach (FTConnector con in c.GetAllConnectors(temp))
                    {
                        PointD orig_p = con.Origin;
                        Point csp = orig_p._f3327_();
                        gid_org_p.Add(con.ID, orig_p);
                        gid_org.Add(con.ID, csp);
                        // A connector goes into cons_org or cons_elec only when it is visible, has
                        // no connection and its component is not of class `_e164_`. The
                        // open-connector checks below apply the same test, so a connector they
                        // examine is always present in its own point's list.
                        if (con.GraphProps.visible && con.connection == null &&
                          c.ClassType != ObjectType._e164_)
                        {
                            if (con.ConnectionType == SymbolType.Pneumatic || con.ConnectionType == SymbolType.Hydraulic)
                            {
                                // Connectors that share the same integer point end up in one list.
                                // For example, two unconnected pneumatic connectors whose origins
                                // round to (40, 60) both sit in cons_org[(40, 60)], and that
                                // shared list is how the checks later recognise them as joined.
                                List<FTConnector> conlist;
                                if (cons_org.ContainsKey(csp))
                                    conlist = cons_org[csp];
                                else
                                {
                                    conlist = new List<FTConnector>();
                                    cons_org.Add(csp, conlist);
                                }
                                conlist.Add(con);
                            }
                            else if (con.ConnectionType == SymbolType.Electric || con.ConnectionType == SymbolType.ElectricSinglePole || con.ConnectionType == SymbolType.Digital)
                            {
                                if (!cons_elec.ContainsKey(csp))
                                    cons_elec.Add(csp, new List<FTConnector>());
                                cons_elec[csp].Add(con);
                            }
                        }
                        // Only the first connector at a point creates the entry; every visible
                        // connector is then added to it.
                        if (con.GraphProps.visible)
                        {
                            if (!conn_warn.ContainsKey(csp))
                                conn_warn.Add(csp, new List<FTConnector>());
                            conn_warn[csp].Add(con);
                        }
                    }
                }
                // The second pass visits every connector again. The per-connector checks read the
                // maps built above, so this pass must come after the first one has finished for
                // all components.
                foreach (var c in comps)
                {
                    if (background_worker != null && background_worker.CancellationPending) return null;

                    // Clear out any warning flags in case this routine was run before.
                    if (c.GraphProps._f352d_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted))
                    {
                        c.GraphProps._f3532_();
                        c.GraphProps._f352f_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                    }
                    else
                    {
                        c.GraphProps._f3532_();
                    }
                    foreach (var con in c.GetAllConnectors(temp2))
                    {
                        if (con.GraphProps._f352d_(FTConnector.ConnectorGraphics.SpecialState.AnimatedHighlighted))
                        {
                            con.GraphProps._f3532_();
                            con.GraphProps._f352f_(FTConnector.ConnectorGraphics.SpecialState.AnimatedHighlighted);
                        }
                        else
                        {
                            con.GraphProps._f3532_();
                        }
                        // The connector's line is reset here as well, because several checks below
                        // apply line states. Without this, line warnings from an earlier run would
                        // remain.
                        if (con.line != null)
                        {
                            if (con.line.GraphProps._f352d_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted))
                            {
                                con.line.GraphProps._f3532_();
                                con.line.GraphProps._f352f_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted);
                            }
                            else
                            {
                                con.line.GraphProps._f3532_();
                            }     
                        }      

                        // Check for open pneumatic leads 
                        if (warnings.open_pneumatic_connectors.enabled || warnings.open_hydraulic_connectors.enabled)
                        {
                            // The condition matches the one used when cons_org was built. It also
                            // keeps hidden connectors and connectors of `_e164_` components out of
                            // the open-lead check.
                            if (con.GraphProps.visible && con.connection == null &&
                              c.ClassType != ObjectType._e164_)
                            {
                                // Connectors with `_f3a9d_` set are skipped, as are connectors
                                // whose `_f3a98_` is present but has `_f3a7f_` false. These are
                                // never reported as open, even when they have no connection.
                                if (con.ConnectionType == SymbolType.Pneumatic || con.ConnectionType == SymbolType.Hydraulic)
                                {
                                    // Active, but not connected, pneumatic check.
                                    if (con._f3a9d_ || (con._f3a98_ != null && !con._f3a98_._f3a7f_))
                                        continue;

                                    // OK turns true only when at least one other connector sits at
                                    // the same integer point and every such other connector has
                                    // the same type and no connection. A connector alone at its
                                    // point keeps OK false and is flagged. A pneumatic connector
                                    // sharing its point with a hydraulic one hits the break and is
                                    // flagged too, even if a second pneumatic connector is also
                                    // there.
                                    Point csp = gid_org[con.ID];
                                    bool OK = false;
                                    if (cons_org.ContainsKey(csp))
                                    {
                                        foreach (FTConnector c2 in cons_org[csp])
                                        {
                                            if (c2 != con)
                                            {
                                                if (c2 != null && con.ConnectionType == c2.ConnectionType && c2.connection == null)
                                                    OK = true;
                                                else
                                                {
                                                    OK = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // The type decides which of the two settings applies. With
                                    // only the hydraulic warning enabled, an open pneumatic
                                    // connector reaches this point but is not marked.
                                    if (!OK)
                                    {
                                        if (warnings.open_pneumatic_connectors.enabled && con.ConnectionType == SymbolType.Pneumatic)
                                            con.GraphProps._f352f_(warnings.open_pneumatic_connectors.con_state);
                                        if (warnings.open_hydraulic_connectors.enabled && con.ConnectionType == SymbolType.Hydraulic)
                                            con.GraphProps._f352f_(warnings.open_hydraulic_connectors.con_state);
                                    }
                                }
                            }
                        }

                        // Check for open electric leads
                        if (warnings.open_electric_connectors.enabled || warnings.open_digital_connectors.enabled )
                        {
                            if (con.GraphProps.visible && con.connection == null &&
                              c.ClassType != ObjectType._e164_)
                            {
                                // Electric leads are looked up in cons_elec, which groups the
                                // unconnected electric, single pole and digital connectors by
                                // their rounded point.
                                if (con.ConnectionType == SymbolType.Electric || con.ConnectionType == SymbolType.ElectricSinglePole || con.ConnectionType == SymbolType.Digital)
                                {
                                    // This uses the same rule as the pneumatic case, but against
                                    // cons_elec. Electric and ElectricSinglePole count as
                                    // different types here, so an unconnected Electric and an
                                    // unconnected ElectricSinglePole at the same point flag each
                                    // other.
                                    Point csp = gid_org[con.ID];
                                    bool OK = false;
                                    if (cons_elec.ContainsKey(csp))
                                    {
                                        foreach (FTConnector c2 in cons_elec[csp])
                                        {
                                            if (c2 != con)
                                            {
                                                if (c2 != null && con.ConnectionType == c2.ConnectionType && c2.connection == null)
                                                    OK = true;
                                                else
                                                {
                                                    OK = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // ElectricSinglePole connectors are governed by the
                                    // open_electric_connectors flag and state. Only Digital
                                    // connectors use open_digital_connectors.
                                    if (!OK)
                                    {
                                        if (warnings.open_electric_connectors.enabled && con.ConnectionType == SymbolType.Electric)
                                            con.GraphProps._f352f_(warnings.open_electric_connectors.con_state);
                                        if (warnings.open_electric_connectors.enabled && con.ConnectionType == SymbolType.ElectricSinglePole)
                                            con.GraphProps._f352f_(warnings.open_electric_connectors.con_state);
                                        if (warnings.open_digital_connectors.enabled && con.ConnectionType == SymbolType.Digital)
                                            con.GraphProps._f352f_(warnings.open_digital_connectors.con_state);
                                    }
                                }
                            }
                        }

                        // Check for mismatched connector types
                        if (warnings.incompatible_connections.enabled)
                        {
                            // A connected, visible connector fails when its partner has another
                            // connection type, for example a pneumatic connector joined to a
                            // hydraulic one.
                            bool OK1 = true;
                            if (con.GraphProps.visible && con.connection != null &&
                              con.ConnectionType != con.connection.ConnectionType)
                            {
                                OK1 = false;
                            }
                            // An unconnected connector is compared only with the pneumatic and
                            // hydraulic connectors listed at its point. An unconnected electric
                            // connector placed exactly on an open pneumatic connector therefore
                            // fails, because the two types differ. This branch does not test
                            // visibility.
                            if (con.connection == null)
                            {
                                Point csp = gid_org[con.ID];
                                if (cons_org.ContainsKey(csp))
                                {
                                    foreach (FTConnector c2 in cons_org[csp])
                                    {
                                        if (c2 != con && c2 != null && con.ConnectionType != c2.ConnectionType)
                                        {
                                            OK1 = false;
                                            break;
                                        }
                                    }
                                }
                            }
                            // The failing connector is marked, then its own line and the line on
                            // the partner's side, so both ends of a mismatched link are marked.
                            if (!OK1)
                            {
                                con.GraphProps._f352f_(warnings.incompatible_connections.con_state);
                                if (con.line != null)
                                    con.line.GraphProps._f352f_(warnings.incompatible_connections.line_state);
                                if (con.connection != null && con.connection.line != null)
                                    con.connection.line.GraphProps._f352f_(warnings.incompatible_connections.line_state);
                            }
                        }

                        // Check for close connectors
                        if (warnings.superimposed_objects.enabled && con.GraphProps.visible)
                        {
                            // The neighbour search is skipped for a connector that is joined at
                            // its point, meaning it sits in cons_org together with at least one
                            // other connector. Every other visible connector, connected or not, is
                            // compared with the connectors around it.
                            var OK2 = true;
                            PointD orig_p = con.Origin;
                            Point csp = orig_p._f3327_();
                            if (!cons_org.ContainsKey(csp) || !cons_org[csp].Contains(con) || cons_org[csp].Count < 2)
                            {
                                // The two loops visit the integer points of the 15 by 15 square
                                // centred on csp, leave out csp itself, and keep those closer than
                                // 10. For csp = (100, 100), the point (107, 93) is examined. The
                                // point (109, 100) is not, because it lies outside the square.
                                for (int xco = csp.X - 7; xco <= csp.X + 7; xco++)
                                {
                                    for (int yco = csp.Y - 7; yco <= csp.Y + 7; yco++)
                                    {
                                        Point p = new Point(xco, yco);
                                        if (p != csp)
                                        {
                                            if (FTCompare.Distance(new PointD(xco, yco), new PointD(csp.X, csp.Y)) < 10)
                                            {
                                                if (conn_warn.ContainsKey(p))
                                                {
                                                    foreach (FTConnector c2 in conn_warn[p])
                                                    {
                                                        // A nearby connector counts only when it belongs to
                                                        // another component on the same `_f397e_`, is not
                                                        // this connector's partner, and `_f39b6_` returns
                                                        // false for the pair. temp3 is the list passed to
                                                        // that call.
                                                        if (
                                                          (c != c2.component) &&
                                                          (c._f397e_ == c2.component._f397e_) &&
                                                          (con.connection != c2) &&
                                                          !c._f39b6_(c2.component, temp3))
                                                        {

                                                            PointD orig_p2 = c2.Origin;
                                                            Point cp = orig_p2._f3327_();   // original int connection point
                                                            // The neighbour is exempt under the same
                                                            // joined-at-its-point rule as the connector itself.
                                                            // The neighbour and its component are marked from
                                                            // this side, and OK2 records that this connector
                                                            // must be marked as well.
                                                            if (!cons_org.ContainsKey(cp) || !cons_org[cp].Contains(c2) || cons_org[cp].Count < 2)
                                                            {
                                                                // Connectors of `_e164_` components never receive
                                                                // the connector state, but their component still
                                                                // receives the component state.
                                                                if (c2.component.ClassType != ObjectType._e164_)
                                                                    c2.GraphProps._f352f_(warnings.superimposed_objects.con_state);
                                                                c2.component.GraphProps._f352f_(warnings.superimposed_objects.comp_state);
                                                                OK2 = false;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (!OK2)
                            {
                                if (c.ClassType != ObjectType._e164_)
                                    con.GraphProps._f352f_(warnings.superimposed_objects.con_state);
                                c.GraphProps._f352f_(warnings.superimposed_objects.comp_state);
                            }
                        }
                    }
                }

                // Check for SIDMs with continuation jumpers to SIDMs that are in different graphs
                if (warnings.ambiguous_label_links.enabled)
                {
                    // The ID map is built only when the first connector that needs it appears, so
                    // a circuit without such connectors never pays for it. It holds comps first,
                    // then the project components returned for ref_circ.ID, which replace entries
                    // with the same ID.
                    var sidm_by_id = (Dictionary<long, FTComponent>)null;
                    foreach (var c in comps)
                    {
                        try
                        {
                            if (background_worker != null && background_worker.CancellationPending) return null;
                            foreach (var con in c.GetVisibleReferenceConnectors())
                            {
                                // Only reference connectors whose `_f3a98_` has both `_f110e_` and
                                // `_f3a7c_` greater than zero are checked. `_f3a7c_` is the ID
                                // looked up in the map.
                                if (con._f3a98_ != null && con._f3a98_._f110e_ > 0 && con._f3a98_._f3a7c_ > 0)
                                {
                                    if (sidm_by_id == null)
                                    {
                                        sidm_by_id = new Dictionary<long, FTComponent>(comps.Count);
                                        foreach (var co in comps)
                                            sidm_by_id[co.ID] = co;
                                        if (prj?.circuit_tree != null)
                                        {
                                            var comps1 = prj.circuit_tree._f435e_(ref_circ.ID);
                                            if (comps1 != null)
                                                foreach (var co in comps1)
                                                    sidm_by_id[co.ID] = co;
                                        }
                                    }
                                    if (sidm_by_id.ContainsKey(con._f3a98_._f3a7c_))
                                    {
                                        var sidm = sidm_by_id[con._f3a98_._f3a7c_];
                                        // `_f9de_` is used when it is positive, otherwise the
                                        // component's own ID. The target's `_f34d7_._f14d8_` is
                                        // accepted when it equals either value.
                                        long this_sidm_id = c._f9de_ > 0 ? c._f9de_ : c.ID;
                                        // The connector and its component are marked when the
                                        // target found by ID has `_f39ce_` set and a positive
                                        // `_f14d8_` that matches neither this_sidm_id nor c.ID.
                                        if (sidm != null && sidm._f34d7_._f39ce_ && sidm._f34d7_._f14d8_ > 0 &&
                                            sidm._f34d7_._f14d8_ != this_sidm_id &&
                                            sidm._f34d7_._f14d8_ != c.ID)
                                        {
                                            c.GraphProps._f352f_(warnings.ambiguous_label_links.comp_state);
                                            con.GraphProps._f352f_(warnings.ambiguous_label_links.con_state);
                                        }

                                    }
                                }
                            }
                        }
                        catch
                        {
                            // Do not let this error out here.
                        }
                    }
                }

                // Build list of duplicate designations.
                if (warnings.duplicated_ids.enabled || warnings.ambiguous_terminal_references.enabled)
                {
                    // comps_by_id holds every component of comps. Later checks use it to decide
                    // whether a component belongs to this circuit before marking it. Add throws on
                    // a repeated component ID, and that ends the run through the outer catch.
                    var comps_by_id = new Dictionary<long, FTComponent>(comps.Count);
                    var comps1 = new ComponentList<FTComponent>();
                    var comps_by_grp_id = new Dictionary<long, ComponentList<FTComponent>>();
                    foreach (var c in comps)
                    {
                        comps_by_id.Add(c.ID, c);
                        // Components that have an attached object, are cross-reference or
                        // named-root objects, are of class `_e16c_`, or are move-packed never
                        // enter comps1 or the designation maps.
                        if (c.attached_object == null && !c.is_cross_reference_object &&
                          !c.is_named_root_obj && c.ClassType != ObjectType._e16c_ &&
                          !c.is_move_packed)
                        {
                            comps1.Add(c);
                            _f32bc_(ids, comps_by_grp_id, c);
                        }
                    }
                    // Project components are added to the maps only when they are not already in
                    // comps. They count toward duplicates without being checked themselves in the
                    // loop below. A project component can still be collected at the designation
                    // step, because it shares a list in ids with a local one.
                    if (prj?.circuit_tree != null)
                    {
                        var prjcomps = prj.circuit_tree._f435e_();
                        if (prjcomps != null)
                            foreach (var c in prjcomps)
                            {
                                if (background_worker != null && background_worker.CancellationPending) return null;
                                if (!comps_by_id.ContainsKey(c.ID) && c.attached_object == null && !c.is_cross_reference_object && !c.is_named_root_obj && c.ClassType != ObjectType._e16c_ && !c.is_move_packed)
                                    _f32bc_(ids, comps_by_grp_id, c);
                            }
                    }
                    if (warnings.duplicated_ids.enabled)
                    {
                        // ids_comp1 serves as a set. Because of the ContainsKey test, each
                        // component is collected once, even when several designations point to it.
                        var ids_comp1 = new Dictionary<FTComponent, bool>(comps1.Count);
                        foreach (var c1 in comps1)
                        {
                            if (background_worker != null && background_worker.CancellationPending) return null;

                            // Check designation
                            if (!string.IsNullOrEmpty(c1.designation))
                            {
                                // The designation is normalised by AdjustLabelCase before lookup, but the
                                // connector designations below are looked up as they are.
                                var dsg1 = AdjustLabelCase(c1.designation);
                                // When the designation is shared by more than one entry, every
                                // holder is collected, including holders that came from elsewhere
                                // in the project. For example, two components both named "K1" in
                                // different circuits of the project are both collected. Connector
                                // designations are examined only when the component designation
                                // did not already clash.
                                if (ids.ContainsKey(dsg1) && ids[dsg1].Count > 1)
                                {
                                    foreach (var c2 in ids[dsg1])
                                        if (!ids_comp1.ContainsKey(c2))
                                            ids_comp1.Add(c2, true);
                                }
                                else
                                {
                                    // Check connector designation (only if not matching the component designation).
                                    foreach (var ind2 in c1.GetAllConnectors(tempa1))
                                    {
                                        // Only connectors that have `_f3a98_` set are looked up,
                                        // using their designation as it is.
                                        if (ind2._f3a98_ != null && !string.IsNullOrEmpty(ind2.designation))
                                            if (ids.ContainsKey(ind2.designation) && ids[ind2.designation].Count > 1)
                                            {
                                                foreach (var c2 in ids[ind2.designation])
                                                    if (!ids_comp1.ContainsKey(c2))
                                                        ids_comp1.Add(c2, true);
                                            }
                                    }
                                }
                            }
                        }
                        // The collected components are handed to the external check only when kb
                        // is present and at least one component was collected. An exception
                        // anywhere in this block is swallowed by the empty catch, which skips only
                        // the rest of this block.
                        if (kb != null && ids_comp1.Count > 0)
                        {
                            try
                            {
                                var exporter = new XMLInOut(null);
                                var mstream = exporter.XMLWriteComponentConnectors(new List<FTComponent>(ids_comp1.Keys).ToArray(), background_worker);
                                // A null stream from the writer returns comps at once. Every check
                                // that follows in this method is then not run for this call.
                                if (mstream == null)
                                    return comps;
                                mstream.Position = 0;

                                // Writing labels.xml happens under the lock on
                                // `SharedResources._f334c_`, and only when the Modeling folder
                                // exists under inst_path. FileMode.Create replaces any earlier
                                // file. Position is set back to 0 afterwards so that intitialize
                                // reads the stream from its start.
                                lock (SharedResources._f334c_)
                                {
                                    String mpath = Path.Combine(SharedResources.inst_path, "Modeling");
                                    if (Directory.Exists(mpath))
                                    {
                                        using (FileStream out_stream = new FileStream(Path.Combine(mpath, "labels.xml"), FileMode.Create, FileAccess.Write))
                                        {
                                            mstream.WriteTo(out_stream);
                                            out_stream.Close();
                                        }
                                        mstream.Position = 0;
                                    }

                                }
                                var kd = new TelriBex.ConnectionCheckSet();
                                // The two result arrays are used only when intitialize returns 0.
                                if (kd.intitialize(mstream) == 0)
                                {
                                    var ht = new Dictionary<long, FTComponent>();
                                    // The first array holds connector IDs. They are matched
                                    // against a map of all connectors of comps1. Add on that map
                                    // throws if two connectors share an ID, which ends this block
                                    // through its catch.
                                    long[] comp_ids = kd._f555f_(kb);
                                    if (comp_ids != null && comp_ids.Length > 0)
                                    {
                                        var gis = new Dictionary<long, FTConnector>();
                                        // Build a list of all component connectors and then make
                                        // a dictionary of all connectors by their ID.
                                        foreach (var c2 in comps1)
                                            foreach (var ind_c in c2.GetAllConnectors(temp_a))
                                                gis.Add(ind_c.ID, ind_c);
                                        foreach (var id in comp_ids)
                                        {
                                            if (gis.ContainsKey(id))
                                            {
                                                var ind2 = gis[id];
                                                if (ind2 != null)
                                                {
                                                    // When the connector's `_f3a98_` has `_f3a79_` set,
                                                    // the owning component is marked instead of the
                                                    // connector.
                                                    if (ind2._f3a98_ != null && ind2._f3a98_._f3a79_)
                                                        ind2.component.GraphProps._f352f_(warnings.duplicated_ids.comp_state);
                                                    else
                                                        ind2.GraphProps._f352f_(warnings.duplicated_ids.con_state);
                                                }
                                            }
                                        }
                                    }
                                    // The second array holds component IDs. ht is filled with the
                                    // components of comps1 on first use and then maps each
                                    // returned ID back to a component to be marked.
                                    comp_ids = kd._f5567_(kb);
                                    if (comp_ids != null && comp_ids.Length > 0)
                                    {
                                        if (ht.Count < 1)
                                        {
                                            foreach (var c2 in comps1)
                                                ht.Add(c2.ID, c2);
                                        }
                                        foreach (var id in comp_ids)
                                        {
                                            if (ht.ContainsKey(id))
                                            {
                                                var c5 = ht[id];
                                                if (c5 != null)
                                                {
                                                    c5.GraphProps._f352f_(warnings.duplicated_ids.comp_state);
                                                }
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

                    // Check for duplicate cross reference pieces of DT
                    if (warnings.ambiguous_terminal_references.enabled)
                    {
                        // A group with more than one member is marked. The component whose ID is
                        // the group key is marked too, if it is in comps. Members that came from
                        // other circuits of the project are not marked, because they are absent
                        // from comps_by_id.
                        foreach (long id in comps_by_grp_id.Keys)
                        {
                            ComponentList<FTComponent> group = comps_by_grp_id[id];
                            if (group.Count > 1)
                            {
                                try
                                {
                                    if (comps_by_id.ContainsKey(id))
                                        comps_by_id[id].GraphProps._f352f_(warnings.ambiguous_terminal_references.comp_state);
                                    foreach (FTComponent c in group)
                                    {
                                        if (comps_by_id.ContainsKey(c.ID))
                                            c.GraphProps._f352f_(warnings.ambiguous_terminal_references.comp_state);
                                    }
                                }
                                catch
                                {

                                }
                            }
                        }
                    }

                    // Find Digital PLCs with duplicate address numbers.
                    try
                    {
                        // This block has no flag of its own. It runs whenever the enclosing block
                        // runs, that is, when either duplicated_ids or
                        // ambiguous_terminal_references is enabled, and it applies the
                        // duplicated_ids component state.
                        foreach (FTComponent comp in comps)
                        {
                            // Each component with is_logo_box set is checked on its own, so the same
                            // address in two different such components is not a clash.
                            if (comp.is_logo_box && comp._f397b_ != null)
                            {
                                Dictionary<int, List<FTComponent>> I_by_addr = new Dictionary<int, List<FTComponent>>();
                                Dictionary<int, List<FTComponent>> Q_by_addr = new Dictionary<int, List<FTComponent>>();
                                foreach (FTComponent cc in comp._f397b_)
                                {
                                    if (cc._f34d1_ != null && cc._f34d1_.MoName != null)
                                    {
                                        // Only children of type Switch or OutputQ are examined,
                                        // and each one through its connector with ident "A".
                                        if (cc._f34d1_.MoName == "Digital.Logo.Switch" || cc._f34d1_.MoName == "Digital.Logo.OutputQ")
                                        {
                                            FTConnector con = cc.FindConnectorByIdent("A");
                                            if (con != null && !string.IsNullOrEmpty(con.label) && con.label.Length > 1)
                                            {
                                                int index;
                                                if (con.label.Substring(0, 1) == "I" && int.TryParse(con.label.Substring(1), out index))
                                                {
                                                    if (!I_by_addr.ContainsKey(index))
                                                        I_by_addr.Add(index, new List<FTComponent>());
                                                    I_by_addr[index].Add(cc);
                                                }
                                                if (con.label.Substring(0, 1) == "Q" && int.TryParse(con.label.Substring(1), out index))
                                                {
                                                    if (!Q_by_addr.ContainsKey(index))
                                                        Q_by_addr.Add(index, new List<FTComponent>());
                                                    Q_by_addr[index].Add(cc);

                                                }
                                            }
                                        }
                                    }
                                }
                                foreach (int ii in I_by_addr.Keys)
                                    if (I_by_addr[ii].Count > 1)
                                    {
                                        comp.GraphProps._f352f_(warnings.duplicated_ids.comp_state);
                                        foreach (FTComponent cc in I_by_addr[ii])
                                            cc.GraphProps._f352f_(warnings.duplicated_ids.comp_state);

                                    }
                                foreach (int ii in Q_by_addr.Keys)
                                    if (Q_by_addr[ii].Count > 1)
                                    {
                                        comp.GraphProps._f352f_(warnings.duplicated_ids.comp_state);
                                        foreach (FTComponent cc in Q_by_addr[ii])
                                            cc.GraphProps._f352f_(warnings.duplicated_ids.comp_state);

                                    }

                            }
                        }
                    }
                    catch
                    {

                    }
                }

                if (warnings.missing_translations.enabled)
                {
                    foreach (FTComponent comp in comps)
                    {
                        if (background_worker != null && background_worker.CancellationPending) return null;

                        try
                        {
                            // The check runs only when the current lines and `_f367e_` have the
                            // same length, so that lines can be paired by index.
                            if (comp.GraphProps.text_box != null && comp.GraphProps.text_box._f367e_ != null && comp.GraphProps.visible)
                                if (comp.GraphProps.text_box.TextLines != null && comp.GraphProps.text_box.TextLines.Length == comp.GraphProps.text_box._f367e_.Length)
                                {
                                    for (int txtoff = 0; txtoff < comp.GraphProps.text_box.TextLines.Length; txtoff++)
                                        if (comp.GraphProps.text_box.TextLines[txtoff] != null && comp.GraphProps.text_box.TextLines[txtoff].EndsWith("\t") && comp.GraphProps.text_box.TextLines[txtoff].TrimEnd('\t') == comp.GraphProps.text_box._f367e_[txtoff])
                                        {
                                            comp.GraphProps._f352f_(warnings.missing_translations.comp_state);
                                            break;
                                        }

                                }
                        }
                        catch
                        {

                        }
                    }
                }

                if (warnings.translated_numbers.enabled)
                {
                    foreach (FTComponent comp in comps)
                    {
                        if (background_worker != null && background_worker.CancellationPending) return null;

                        try
                        {
                            if (comp.GraphProps.text_box != null && comp.GraphProps.text_box._f367e_ != null && comp.GraphProps.visible)
                                if (comp.GraphProps.text_box.TextLines != null && comp.GraphProps.text_box.TextLines.Length == comp.GraphProps.text_box._f367e_.Length)
                                {
                                    for (int txtoff = 0; txtoff < comp.GraphProps.text_box.TextLines.Length; txtoff++)
                                    {
                                        // Unlike the check above, any difference from the original
                                        // counts here, with one exception: originals that
                                        // FTCompare.SkipComponentForComparison accepts are left
                                        // alone.
                                        String org = comp.GraphProps.text_box._f367e_[txtoff];
                                        // Any text that differs from a non-empty original is
                                        // flagged, unless SkipComponentForComparison accepts the original.
                                        if (comp.GraphProps.text_box.TextLines[txtoff] != org && !string.IsNullOrEmpty(org) && !FTCompare.SkipComponentForComparison(org))
                                        {
                                            comp.GraphProps._f352f_(warnings.translated_numbers.comp_state);
                                            break;
                                        }
                                    }

                                }
                        }
                        catch
                        {

                        }
                    }
                }

                if (warnings.unresolved_links.enabled)
                {
                    foreach (FTComponent comp in comps)
                    {
                        if (background_worker != null && background_worker.CancellationPending) return null;

                        try
                        {
                            // For linked text, every line that starts with "<" and ends with ">"
                            // marks the component. There is no break, so several such lines apply
                            // the same state again.
                            if (comp.GraphProps.text_box != null && comp.GraphProps.text_box.IsLinkedText)
                            {
                                if (comp.GraphProps.visible)
                                    if (comp.GraphProps.text_box.TextLines != null)
                                    {
                                        for (int txtoff = 0; txtoff < comp.GraphProps.text_box.TextLines.Length; txtoff++)
                                            if (comp.GraphProps.text_box.TextLines[txtoff] != null)
                                                if (comp.GraphProps.text_box.TextLines[txtoff].StartsWith("<") && comp.GraphProps.text_box.TextLines[txtoff].EndsWith(">"))
                                                {
                                                    comp.GraphProps._f352f_(warnings.unresolved_links.comp_state);
                                                }
                                    }
                            }
                            else if (comp.ClassType == ObjectType.Bitmap &&
                              comp.GraphProps.Layers[0].get_prim_count > 0 &&
                              comp.GraphProps.Layers[0]._f37e1_[0].is_linked &&
                              comp.GraphProps.Layers[0]._f37e1_[0].image_link != null)
                            {
                                String lkstr = comp.GraphProps.Layers[0]._f37e1_[0].image_link;
                                // A link starting with exactly one backslash is resolved against
                                // inst_path. For example, "\pics\a.bmp" becomes inst_path combined
                                // with "pics\a.bmp". A link starting with two backslashes, or any
                                // other link, is passed to File.Exists unchanged.
                                if (lkstr != null && lkstr.Length > 2 && lkstr[0] == '\\' && lkstr[1] != '\\')
                                    lkstr = Path.Combine(SharedResources.inst_path, comp.GraphProps.Layers[0]._f37e1_[0].image_link.Substring(1));
                                if (!File.Exists(lkstr))
                                    comp.GraphProps._f352f_(warnings.unresolved_links.comp_state);
                            }
                        }
                        catch
                        {

                        }
                    }
                }

                if (warnings.cyclic_references.enabled)
                {
                    foreach (FTComponent comp in comps)
                    {
                        if (background_worker != null && background_worker.CancellationPending) return null;

                        try
                        {
                            // The component is marked if either `_f39e0_` or `_f39e1_` returns
                            // true for ref_circ and prj. An exception for one component only skips
                            // that component.
                            if (comp._f39e0_(ref_circ, prj) || comp._f39e1_(ref_circ, prj))
                            {
                                comp.GraphProps._f352f_(warnings.cyclic_references.comp_state);
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // bbox_holder caches GetRect per component ID. The objects_outside check, the
                // overlap check and the line-crossing check all fill and read it, so each
                // rectangle is computed at most once.
                var bbox_holder = new Dictionary<long, RectangleD>(comps.Count);
                if (warnings.objects_outside.enabled)
                {
                    foreach (var c in comps)
                    {
                        if (background_worker != null && background_worker.CancellationPending) return null;

                        // Check for objects that are out of range of the drawing area
                        if (((c.GraphProps.styleFlags & (FTComponent.ComponentGraphics.StyleFlags.Static)) == 0) && c.GraphProps.visible)
                        {
                            // A component with a text box is tested only when the first text line
                            // is non-empty, so blank text boxes placed off the page are not
                            // reported.
                            if (c.GraphProps.text_box == null ||
                                (c.GraphProps.text_box.TextLines != null && c.GraphProps.text_box.TextLines.Length >= 1 &&
                                !string.IsNullOrEmpty(c.GraphProps.text_box.TextLines[0])))
                            {
                                RectangleD bbox;
                                if (bbox_holder.ContainsKey(c.ID))
                                    bbox = bbox_holder[c.ID];
                                else
                                    bbox_holder.Add(c.ID, bbox = c.GraphProps.GetRect());
                                // Components on a layer above 0 shrink by 1 on each axis. Those on
                                // layer 0 shrink by half their size, capped at 20. For a box 100
                                // wide and 30 high, the amounts are -20 and -15.
                                if (c.GraphProps.layer > 0)
                                    bbox.Inflate(-1, -1);
                                else
                                    bbox.Inflate(-Math.Min(Math.Abs(bbox.Width / 2), 20), -Math.Min(Math.Abs(bbox.Height / 2), 20));
                                PointD[] rect_pts = null;
                                // For a rotation other than 0, the rotated corners from `_f3599_`
                                // are tested one by one against 0 and the width and height of
                                // _f53ed_. Otherwise the box's edges are compared directly.
                                if (!FTCompare._f3bf1_(c.GraphProps.rotation, 0))
                                {
                                    rect_pts = FTObject._f3599_(bbox, c.GraphProps.rotation);
                                }
                                bool is_outside = false;
                                if (rect_pts == null)
                                {
                                    is_outside = bbox.Left < 0 || bbox.Top < 0 || bbox.Left + bbox.Width > _f53ed_.Width ||
                                      bbox.Top + bbox.Height > _f53ed_.Height;
                                }
                                else
                                {
                                    foreach (var p in rect_pts)
                                        if (p.X < 0 || p.Y < 0 || p.X > _f53ed_.Width || p.Y > _f53ed_.Height)
                                        {
                                            is_outside = true;
                                            break;
                                        }
                                }
                                if (is_outside)
                                {
                                    // The state goes to the object returned by `_f399d_()` and not
                                    // to c itself.
                                    c._f399d_().GraphProps._f352f_(warnings.objects_outside.comp_state);
                                }
                            }
                        }
                    }
                }

                // Check for component scope lines that have the "component scope" 
                // property cleared - this indicates a bug that should be fixed
                if (warnings.unassigned_terminals.enabled)
                {
                    foreach (FTComponent comp in comps)
                    {
                        if (background_worker != null && background_worker.CancellationPending) return null;

                        // Only components of class `_e165_` with a `_e165_` object are checked.
                        // Such a component is marked when position is below 1 or designation is
                        // empty.
                        if (comp.ClassType == ObjectType._e165_ && comp._e165_ != null)
                        {
                            if (comp._e165_.position < 1 ||
                              string.IsNullOrEmpty(comp._e165_.designation))
                            {
                                comp.GraphProps._f352f_(warnings.unassigned_terminals.comp_state);
                            }
                        }
                    }
                }

                // Check for unconnected shield membership in cables
                if (warnings.unassigned_cables.enabled)
                {
                    // When prj has a circuit tree and `_f2e71_` is true for ref_circ, both arrays
                    // come from the project tree. Otherwise they come from ref_circ alone. The two
                    // arrays use the same choice.
                    FTComponent[] conn_comps = null;
                    FTComponent[] cable_comps = null;
                    if (prj?.circuit_tree != null && prj._f2e71_(ref_circ))
                        conn_comps = prj.circuit_tree._f30a7_();
                    else
                        conn_comps = ref_circ._f30a7_();
                    if (prj?.circuit_tree != null && prj._f2e71_(ref_circ))
                        cable_comps = prj.circuit_tree._f30a8_(null, true);
                    else
                        cable_comps = ref_circ._f30a8_();
                    // lostlink maps each cable component's ID to the component. The loop below
                    // looks up `_fd4a_` of each cable entry there, and not_lost collects the cable
                    // IDs that a connector component links to.
                    var lostlink = new Hashtable();
                    if (cable_comps != null)
                    {
                        foreach (var c in cable_comps)
                            lostlink[c.ID] = c;
                    }

                    var not_lost = new Hashtable();
                    if (conn_comps != null && lostlink.Count > 0)
                    {
                        // Components whose `_e16b_` is null, or whose linked wire total exceeds
                        // `_e16b_.Count`, are collected in pots_linked.
                        var pots_linked = new List<FTComponent>();
                        foreach (var c1 in conn_comps)
                        {
                            int number_shield_connectors_linked = 0;

                            if (c1._e16b_?.cables != null)
                            {
                                foreach (var cbl in c1._e16b_.cables)
                                {
                                    if (lostlink.ContainsKey(cbl._fd4a_))
                                    {
                                        var hs = (FTComponent)lostlink[cbl._fd4a_];
                                        if (hs.Cable?.wires != null)
                                        {
                                            not_lost[cbl._fd4a_] = true;
                                            // Each cable a connector references adds its wire
                                            // count. A connector passes only if that total stays
                                            // at or below Count. For example, 2 cables with 3
                                            // wires each against a limit of 4 fails.
                                            number_shield_connectors_linked += hs.Cable.wires.Count;
                                        }
                                    }
                                }
                            }

                            // A component without `_e16b_` lands in pots_linked, though its cable
                            // loop above added nothing to not_lost.
                            if (c1._e16b_ == null || number_shield_connectors_linked > c1._e16b_.Count)
                                pots_linked.Add(c1);
                        }

                        // Cables linked to connectors without a fitting connection count do not count as linked.
                        if (pots_linked != null && pots_linked.Count > 0)
                        {
                            // Every cable referenced by a collected component is taken out of
                            // not_lost again, even when another component also links to it.
                            foreach (var c1 in pots_linked)
                            {
                                if (c1._e16b_?.cables != null)
                                {
                                    foreach (var cbl in c1._e16b_.cables)
                                    {
                                        if (not_lost.ContainsKey(cbl._fd4a_))
                                            not_lost.Remove(cbl._fd4a_);
                                    }
                                }
                            }
                        }
                    }

                    foreach (var c in comps)
                    {
                        if (background_worker != null && background_worker.CancellationPending) return null;

                        // Only components of class Cable whose Cable object is present are
                        // examined, and only those with Visible false.
                        if (c.ClassType == ObjectType.Cable && c.Cable != null && !c.Cable.Visible)
                        {
                            // A cable is flagged when DefaultText is empty or when no passing
                            // connector links to it. Cables with Visible set are skipped.
                            if (string.IsNullOrEmpty(c.Cable.DefaultText) || !not_lost.ContainsKey(c.ID))
                            {
                                c.GraphProps._f352f_(warnings.unassigned_cables.comp_state);
                            }
                        }
                    }
                }

                // Check for components that overlap with each other.
                if (warnings.superimposed_objects.enabled)
                {
                    // Each unordered pair is compared once, because k starts at j + 1. The cost
                    // grows with the square of the number of components.
                    for (int j = 0; j < comps.Count; j++)
                    {
                        FTComponent c = comps[j];
                        if (!c.GraphProps.visible) continue;
                        if (background_worker != null && background_worker.CancellationPending) return null;

                        // Components of class `_e166_` with `_f3993_` false, move-packed
                        // components and components with no connections are excluded on both sides
                        // of the pair.
                        if (c.ClassType == ObjectType._e166_ && !c._f3993_) continue;
                        if (c.is_move_packed || !c.AnyConnections) continue;

                        RectangleD bbox1;
                        if (bbox_holder.ContainsKey(c.ID))
                            bbox1 = bbox_holder[c.ID];
                        else
                            bbox_holder.Add(c.ID, bbox1 = c.GraphProps.GetRect());
                        // Boxes of `_e164_` components shrink by 6 on each axis and other boxes by
                        // 1, so objects that only touch at their edges do not count as
                        // overlapping.
                        if (c.ClassType == ObjectType._e164_)
                            bbox1.Inflate(-6, -6);
                        else
                            bbox1.Inflate(-1, -1);
                        PointD[] rect_pts1 = null;
                        if (!FTCompare._f3bf1_(c.GraphProps.rotation, 0))
                        {
                            rect_pts1 = FTObject._f3599_(bbox1, c.GraphProps.rotation);
                        }

                        for (int k = j + 1; k < comps.Count; k++)
                        {
                            FTComponent c2 = comps[k];
                            if (!c2.GraphProps.visible) continue;

                            if (background_worker != null && background_worker.CancellationPending) return null;

                            // Only components on the same `_f397e_` are compared.
                            if (c._f397e_ != c2._f397e_) continue;
                            if (c2.ClassType == ObjectType._e166_ && !c2._f3993_) continue;
                            if (c2.is_move_packed || !c2.AnyConnections) continue;
                            RectangleD bbox2;
                            if (bbox_holder.ContainsKey(c2.ID))
                                bbox2 = bbox_holder[c2.ID];
                            else
                                bbox_holder.Add(c2.ID, bbox2 = c2.GraphProps.GetRect());
                            if (c2.ClassType == ObjectType._e164_)
                                bbox2.Inflate(-6, -6);
                            else
                                bbox2.Inflate(-1, -1);
                            PointD[] rect_pts2 = null;
                            if (!FTCompare._f3bf1_(c2.GraphProps.rotation, 0))
                            {
                                rect_pts2 = FTObject._f3599_(bbox2, c2.GraphProps.rotation);
                            }
                            bool int_c = false;
                            // Each pair uses the cheapest test that fits: rectangle against
                            // rectangle when neither is rotated, the corner test for two rotated
                            // boxes, and the polygon-against-rectangle test when only one is
                            // rotated.
                            if (rect_pts1 == null && rect_pts2 == null)
                            {
                                int_c = bbox1.IntersectsWith(bbox2);
                            }
                            else if (rect_pts1 != null && rect_pts2 != null)
                            {
                                int_c = FTCompare.RectangleIntersectsRect(rect_pts1, rect_pts2);
                            }
                            else if (rect_pts1 != null && rect_pts2 == null)
                            {
                                int_c = FTCompare.PolygonIntersectsRect(rect_pts1, bbox2);
                            }
                            else if (rect_pts1 == null && rect_pts2 != null)
                            {
                                int_c = FTCompare.PolygonIntersectsRect(rect_pts2, bbox1);
                            }
                            // If one object is _e164_ and the other is a plain component with
                            // layers, IntersectsComponent checks the real shapes so that bounding boxes alone
                            // do not cause a false alarm.
                            if (int_c && !c._f39b6_(c2, temp_sd))
                            {
                                if (c.ClassType == ObjectType._e164_ && c2.ClassType == ObjectType.Component &&
                                  c2.GraphProps.Layers != null)
                                {
                                    int_c = IntersectsComponent(c, c2);
                                }
                                else if (c2.ClassType == ObjectType._e164_ && c.ClassType == ObjectType.Component &&
                                  c.GraphProps.Layers != null)
                                {
                                    int_c = IntersectsComponent(c2, c);
                                }
						
                                if (int_c)
                                {
                                    // Both components are marked unless both have `_f35ad_` set
                                    // and `_f399d_()` returns the same object for each.
                                    if (!c._f35ad_ || !c2._f35ad_ ||
                                      c._f399d_() != c2._f399d_())
                                    {
                                        c.GraphProps._f352f_(warnings.superimposed_objects.comp_state);
                                        c2.GraphProps._f352f_(warnings.superimposed_objects.comp_state);
                                    }
                                }
                            }
                        }
                    }
                }

                // Check for lines with duplicate designations.
                if (warnings.duplicated_ids.enabled)
                {
                    try
                    {
                        // Project components of ref_circ.ID pass a null related set, so their
                        // lines only add to lmids. The components of comps pass relatedLines, so
                        // only lines reached from this circuit can be marked, while project lines
                        // still count toward duplicates.
                        List<FTConnector> temp_cons = new List<FTConnector>();
                        HashSet<long> relatedLines = new HashSet<long>();
                        if (prj?.circuit_tree != null)
                        {
                            FTComponent[] prjComps = prj.circuit_tree._f435e_(ref_circ.ID);
                            if (prjComps != null && prjComps.Length > 0)
                            {
                                foreach(var item in prjComps)
                                {
                                    if (background_worker != null && background_worker.CancellationPending) return null;
                                    _f32b9_(item, lmids, temp_cons, null);
                                }
                            }
                        }
                        foreach (FTComponent c in comps)
                        {
                            if (background_worker != null && background_worker.CancellationPending) return null;
                            _f32b9_(c, lmids, temp_cons, relatedLines);
                        }

                        foreach (var im in lmids.Keys)
                        {
                            if (background_worker != null && background_worker.CancellationPending) return null;
                            // Under a key shared by several lines, a related line is marked only
                            // when another line under the same key has a different end-name key.
                            // Two lines under one key that both join "X1" and "K2", in either
                            // order, give equal keys and are not marked. An exception while
                            // building a key marks the line.
                            if (lmids[im].Count > 1)
                            {
                                
                                foreach (var l in lmids[im])
                                {
                                    if (relatedLines.Contains(l.ID))
                                    {
                                        bool foundItem = false;
                                        try
                                        {
                                            String mind = _f32b7_(l);
                                            foreach (var item in lmids[im])
                                                if ((l != item))
                                                {
                                                    String mind2 = _f32b7_(item);
                                                    if (mind != mind2)
                                                    {
                                                        foundItem = true;
                                                        break;
                                                    }
                                                }
                                        }
                                        catch
                                        {
                                            foundItem = true;
                                        }
                                        if (foundItem)
                                            l.GraphProps._f352f_(warnings.duplicated_ids.line_state);
                                    }
                                }
                            }
                            // When the key also appears as a component designation in ids, every
                            // related line under it is marked. Components with that designation
                            // are marked only when ref_circ.FindComponent finds them.
                            if (ids.ContainsKey(im))
                            {
                                foreach (var l in lmids[im])
                                {
                                    if (relatedLines.Contains(l.ID))
                                    {
                                        l.GraphProps._f352f_(warnings.duplicated_ids.line_state);
                                    }
                                }
                                foreach (var item in ids[im])
                                {
                                    if (ref_circ.FindComponent(item.ID) != null)
                                    {
                                        item.GraphProps._f352f_(warnings.duplicated_ids.comp_state);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // do nothing
                    }
                }
                foreach (var c in comps)
                {
                    if (c.GraphProps.visible)
                    {
                        if (background_worker != null && background_worker.CancellationPending) return null;

                        // Line crossings are tested only for visible components whose class is not
                        // `_e166_` and whose `_f3a50_` is positive, and only through connectors
                        // that are connected and whose line has points.
                        if (c.ClassType != ObjectType._e166_ && c._f3a50_ > 0)
                        {
                            foreach (var con in c.GetAllConnectors(temp_l))
                            {
                                if (background_worker != null && background_worker.CancellationPending) return null;

                                if (con.connection != null && con.line != null && con.line.GraphProps.point != null)
                                {
                                    // rorig and nw_rorig are the integer and the exact origins of
                                    // this connector. Line points are added to them to get drawing
                                    // positions. adjs lists the unconnected pneumatic and
                                    // hydraulic connectors at the same point and is null when
                                    // there are none.
                                    Point rorig = gid_org[con.ID];
                                    PointD nw_rorig = gid_org_p[con.ID];
                                    List<FTConnector> adjs = null;
                                    if (cons_org.ContainsKey(rorig))
                                        adjs = cons_org[rorig];
                                    // Each segment from point k-1 to point k is tested. When
                                    // `_f3525_` is set, the first and last points form a single
                                    // segment instead, and the break at the end of the loop stops
                                    // after that one pass.
                                    for (int k = 1; k < con.line.GraphProps.point.Count; k++)
                                    {
                                        PointD rpt1 = con.line.Point(k - 1);
                                        PointD rpt2 = con.line.Point(k);
                                        if (con.line.GraphProps._f3525_)
                                        {
                                            rpt1 = con.line.Point(0);
                                            rpt2 = con.line.Point(con.line.GraphProps.point.Count - 1);
                                        }

                                        if (FTCompare.Distance(rpt1, rpt2) > .9)   // Don't detect one point lines.
                                        {
                                            // The box spans the segment after an offset of origin
                                            // + 5 on each axis. For origin (100, 200) and points
                                            // (0, 0) to (0, 40), the box starts at (105, 205) and
                                            // is 1 wide and 41 high. The +1 keeps straight
                                            // segments from having zero size.
                                            RectangleD linebox = new RectangleD(
                                                nw_rorig.X + Math.Min(rpt1.X, rpt2.X) + 5,
                                                nw_rorig.Y + Math.Min(rpt1.Y, rpt2.Y) + 5,
                                                Math.Abs(rpt2.X - rpt1.X) + 1,
                                                Math.Abs(rpt2.Y - rpt1.Y) + 1);
                                            foreach (var c3 in comps)
                                            {
                                                if (background_worker != null && background_worker.CancellationPending) return null;

                                                // Only components that meet the same visibility,
                                                // class and `_f3a50_` filter as the line's owner, on
                                                // the same `_f397e_`, are tested against the
                                                // segment.
                                                if (c3.GraphProps.visible && c3.ClassType != ObjectType._e166_ && c3._f3a50_ > 0 && c._f397e_ == c3._f397e_)
                                                {
                                                    // The line's own component and the component at its
                                                    // far end are excluded, so a line is never reported
                                                    // for touching the parts it joins.
                                                    if (warnings.superimposed_objects.enabled && c != c3 && con.connection.component != c3)
                                                    {
                                                        RectangleD c3box;
                                                        if (bbox_holder.ContainsKey(c3.ID))
                                                            c3box = bbox_holder[c3.ID];
                                                        else
                                                            bbox_holder.Add(c3.ID, c3box = c3.GraphProps.GetRect());
                                                        // The box of the other component shrinks by 2.
                                                        // Rotations of 0 and 180 use the plain rectangle,
                                                        // and any other angle uses the rotated corners.
                                                        c3box.Inflate(-2, -2);
                                                        bool intersects = false;
                                                        if (!FTCompare._f3bf1_(c3.GraphProps.rotation, 0) && !FTCompare._f3bf1_(c3.GraphProps.rotation, 180))
                                                        {
                                                            intersects = FTCompare.PolygonIntersectsRect(FTObject._f3599_(c3box, c3.GraphProps.rotation), linebox);
                                                        }
                                                        else
                                                        {
                                                            intersects = c3box.IntersectsWith(linebox);
                                                        }
                                                        if (intersects)
                                                        {
                                                            // When `_f3525_` is set, the box hit is confirmed
                                                            // with the exact segment, because the box of a
                                                            // diagonal segment covers much more than the segment
                                                            // itself.
                                                            if (con.line.GraphProps._f3525_)
                                                            {
                                                                SegmentD l_testrect = new SegmentD(
                                                                    nw_rorig.X + rpt1.X + 5,
                                                                    nw_rorig.Y + rpt1.Y + 5,
                                                                    nw_rorig.X + rpt2.X + 5,
                                                                    nw_rorig.Y + rpt2.Y + 5);
                                                                if (!FTCompare._f3bf1_(c3.GraphProps.rotation, 0) && !FTCompare._f3bf1_(c3.GraphProps.rotation, 180))
                                                                {
                                                                    PointD[] rect_pts = FTObject._f3599_(c3box, c3.GraphProps.rotation);
                                                                    intersects = l_testrect.IntersectsWith(rect_pts);
                                                                }
                                                                else
                                                                {
                                                                    intersects = l_testrect.IntersectsWith(c3box);
                                                                }
                                                            }
                                                            if (intersects)
                                                            {
                                                                // Plain components with layers get a final test of
                                                                // segment k against their shapes through
                                                                // IntersectsComponent. Other classes rely on the box
                                                                // test alone.
                                                                if (c3.ClassType == ObjectType.Component &&
                                                                  c3.GraphProps.Layers != null)
                                                                {
                                                                    intersects = IntersectsComponent(con.line._f354b_(k), c3);
                                                                }
                                                                if (intersects)
                                                                {
                                                                    con.line.GraphProps._f352f_(warnings.superimposed_objects.line_state);
                                                                    c3.GraphProps._f352f_(warnings.superimposed_objects.comp_state);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    if (warnings.lines_through_connectors.enabled)
                                                    {
                                                        foreach (var con2 in c3.GetAllConnectors(temp_l1))
                                                        {
                                                            // Another connector counts only if it is visible, is
                                                            // not this connector or its partner, and belongs
                                                            // neither to an `_e164_` nor to a LineEnd component.
                                                            if (con != con2 && con2.GraphProps.visible && con.connection != con2 &&
                                                              c3.ClassType != ObjectType._e164_ && c3.ClassType != ObjectType.LineEnd)
                                                            {
                                                                // Connectors in adjs, at this connector's own point,
                                                                // are skipped. So are those listed in cons_org at
                                                                // the partner's point, so the ends of this line's
                                                                // own link are never reported as crossed.
                                                                if (adjs == null || !adjs.Contains(con2))
                                                                {
                                                                    bool conected = false;
                                                                    Point csp = gid_org[con.connection.ID];
                                                                    if (cons_org.ContainsKey(csp))
                                                                    {
                                                                        conected = cons_org[csp].Contains(con2);
                                                                    }
                                                                    if (!conected)
                                                                    {
                                                                        var org = gid_org_p[con2.ID];   // original double connection point
                                                                        // A 10 by 10 box at the other connector's exact
                                                                        // origin is tested against the segment box. With
                                                                        // `_f3525_` set, the exact segment is tested
                                                                        // instead. A hit marks both this line and the other
                                                                        // connector.
                                                                        RectangleD c1_rec = new RectangleD(org.X, org.Y, 10, 10);
                                                                        bool isinside = c1_rec.IntersectsWith(linebox);
                                                                        if (isinside && con.line.GraphProps._f3525_)
                                                                        {
                                                                            SegmentD l_testrect = new SegmentD(
                                                                                nw_rorig.X + rpt1.X + 5,
                                                                                nw_rorig.Y + rpt1.Y + 5,
                                                                                nw_rorig.X + rpt2.X + 5,
                                                                                nw_rorig.Y + rpt2.Y + 5);
                                                                            isinside = l_testrect.IntersectsWith(c1_rec);
                                                                        }
                                                                        if (isinside)
                                                                        {
                                                                            con.line.GraphProps._f352f_(warnings.lines_through_connectors.line_state);
                                                                            con2.GraphProps._f352f_(warnings.lines_through_connectors.con_state);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    if (warnings.superimposed_lines.enabled)
                                                    {
                                                        foreach (var con2 in c3.GetAllConnectors(temp_l2))
                                                        {
                                                            // Only other connected lines without `_f3525_` are
                                                            // compared. Each of their segments is tested against
                                                            // the current segment of this line.
                                                            if (con != con2 && con2.connection != null && con2.line != null &&
                                                              con2.line.GraphProps.point != null && !con2.line.GraphProps._f3525_)
                                                            {
                                                                var nw_org = gid_org_p[con2.ID];
                                                                for (int l = 1; l < con2.line.GraphProps.point.Count; l++)
                                                                {
                                                                    PointD rpt11 = con2.line.Point(l - 1);
                                                                    PointD rpt21 = con2.line.Point(l);
                                                                    if (FTCompare.Distance(rpt11, rpt21) > .9)   // Don't detect one point lines.
                                                                    {
                                                                        // Two segments count as lying on top of each other
                                                                        // when both are vertical, their X positions differ
                                                                        // by less than 1, and `_f3263_` accepts their Y
                                                                        // ranges. The same holds for horizontal segments
                                                                        // with X and Y swapped. The break stops at the first
                                                                        // such segment of the other line.
                                                                        if ((FTCompare._f3bf1_(rpt1.X, rpt2.X) && FTCompare._f3bf1_(rpt11.X, rpt21.X) &&
                                                                          Math.Abs(rorig.X + rpt1.X - (nw_org.X + rpt11.X)) < 1 &&
                                                                          _f3263_(rorig.Y + rpt1.Y, rorig.Y + rpt2.Y, nw_org.Y + rpt11.Y, nw_org.Y + rpt21.Y)) ||
                                                                          (FTCompare._f3bf1_(rpt1.Y, rpt2.Y) && FTCompare._f3bf1_(rpt11.Y, rpt21.Y) &&
                                                                          Math.Abs(rorig.Y + rpt1.Y - (nw_org.Y + rpt11.Y)) < 1 &&
                                                                          _f3263_(rorig.X + rpt1.X, rorig.X + rpt2.X, nw_org.X + rpt11.X, nw_org.X + rpt21.X)))
                                                                        {
                                                                            con.line.GraphProps._f352f_(warnings.superimposed_lines.line_state);
                                                                            con2.line.GraphProps._f352f_(warnings.superimposed_lines.line_state);
                                                                            break;
                                                                        }
                                                                    }
                                                                }

                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // For lines with `_f3525_` set, only the first pass,
                                        // covering the segment from first to last point, is
                                        // needed.
                                        if (con.line.GraphProps._f3525_)
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                // Build list of duplicate cross references if requested. 
                if (warnings.duplicated_cross_references.enabled)
                {
                    var objs = (FTComponent[])null;
                    // The scope choice matches the cable check: the project tree when prj has one
                    // and `_f2e71_` accepts ref_circ, otherwise ref_circ alone.
                    if (prj?.circuit_tree != null && prj._f2e71_(ref_circ))
                        objs = prj.circuit_tree._f2db_(true);
                    else
                        objs = ref_circ._f2db_();
                    var cross_b = new Dictionary<String, List<long>>();  // Key is a cross reference ID, item is the cross reference lists of objects with matchng cross reference IDs.
                    if (objs != null && objs.Length != 0)
                    {
                        foreach (var c in objs)
                        {
                            // Objects are grouped by `_f35c0_`, and those with an empty or null
                            // value are left out. Each list holds the IDs of the objects sharing
                            // one value.
                            if (!string.IsNullOrEmpty(c._f35c0_))
                            {
                                if (!cross_b.ContainsKey(c._f35c0_))
                                    cross_b.Add(c._f35c0_, new List<long>(1));
                                cross_b[c._f35c0_].Add(c.ID);
                            }
                        }
                    }
                    var comps_ha = new Dictionary<long, FTComponent>(comps.Count);
                    foreach (var comp_i in comps)
                        comps_ha.Add(comp_i.ID, comp_i);
                    foreach (var lst in cross_b.Values)
                    {
                        // A value shared by exactly two objects is a proper pair and is not
                        // marked. Three or more marks each member that is in comps. A single
                        // object receives LostLink instead of a warning state.
                        if (lst.Count > 2)  // Check for any cross reference with more than two objects.
                        {
                            foreach (var comp_id in lst)
                                if (comps_ha.ContainsKey(comp_id))
                                    comps_ha[comp_id].GraphProps._f352f_(warnings.duplicated_cross_references.comp_state);
                        }
                        else if (lst.Count == 1)
                        {
                            // Check for cross references that do not have a counter part.
                            foreach (var comp_id in lst)
                                if (comps_ha.ContainsKey(comp_id))
                                    comps_ha[comp_id].GraphProps._f352f_(FTComponent.ComponentGraphics.SpecialState.LostLink);
                        }

                    }
                }
                if (warnings.unresolved_links.enabled)
                {
                    // The set is filled from the same scope choice as above. Each component with a
                    // positive `_f9de_` that is missing from the set receives LostLink.
                    var link_ids = new HashSet<long>();
                    if (prj?.circuit_tree != null && prj._f2e71_(ref_circ))
                        prj.circuit_tree._f2e06_(link_ids);
                    else
                        ref_circ._f2e06_(link_ids);
                    if (link_ids != null)
                    {
                        foreach (var comp_i in comps)
                        {
                            if (comp_i._f9de_ > 0 && !link_ids.Contains(comp_i._f9de_))
                                comp_i.GraphProps._f352f_(FTComponent.ComponentGraphics.SpecialState.LostLink);
                        }
                    }
                }
            }
            catch
            {
            }
            // This point is reached after a full run and after any exception caught by the outer
            // catch. In the second case the states applied before the exception remain.
            return comps;
        }
    }
}
