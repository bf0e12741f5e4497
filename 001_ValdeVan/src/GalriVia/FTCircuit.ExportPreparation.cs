/*
 * Prepares a circuit's component list for export, then builds the export table from it. The public
 * steps take a `ComponentList`, change it in place and return the same list. They remove
 * connectors that lie outside their component, add designation components for unconnected label
 * connectors, drop user attributes named like `DKI` attributes, remove hidden traces that sit at
 * their computed position, and remove invisible objects along with references that point outside
 * the list. The private helpers fill designation and terminal dictionaries, test geometric hits
 * against a component's layers, and join connector designations. Most steps check the
 * `BackgroundWorker` for cancellation and return the list early, so it may be only partly
 * processed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.Concurrent;

namespace GalriVia
{
    /// <summary>
    /// Circuit
    /// </summary>
    public partial class FTCircuit
    {
        /// <summary>
        /// find and add attached lines to circuits designations
        /// </summary>
        /// <param name="comp"></param>
        /// <param name="designations"></param>
        /// <param name="connector_buffer"></param>
        private static void AddLineDesignations(FTComponent comp, Dictionary<string, List<FTLine>> designations, List<FTConnector> connector_buffer, HashSet<long> circ_lines = null)
        {
            // Only visible components whose class is not `_e166_` and whose `_f3a50_` is positive
            // add lines; any other component leaves the dictionary and set untouched.
            if (comp.GraphProps.visible && comp.ClassType != FTObject.ObjectType._e166_ && comp._f3a50_ > 0)
            {
                // The caller's `connector_buffer` is passed to every `GetAllConnectors` call.
                foreach (FTConnector c in comp.GetAllConnectors(connector_buffer))
                {
                    // A line counts only if the connector is connected, has a line, and that
                    // line's `_f34d7_` exists with `_f39ce_` set.
                    if (c.connection != null && c.line != null && c.line._f34d7_ != null && c.line._f34d7_._f39ce_)
                    {
                        // The set of line IDs is optional; a null `circ_lines` only skips
                        // recording IDs, not the designation collection.
                        if (circ_lines != null)
                        {
                            circ_lines.Add(c.line.ID);
                        }
                        // The key is the designation after `AdjustLabelCase`, so designations that
                        // it maps to the same string share one list.
                        string d = AdjustLabelCase(c.line.designation);
                        // No duplicate check is made, so a line reached through several connectors
                        // is appended once per connector.
                        if (!designations.ContainsKey(d))
                        {
                            designations[d] = new List<FTLine>() { c.line };
                        }
                        else
                        {
                            designations[d].Add(c.line);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// intersection of other cpmponent with triangle
        /// </summary>
        /// <param name="tri"></param>
        /// <param name="comp"></param>
        /// <returns></returns>
        private static bool IntersectsComponent(FTComponent tri, FTComponent comp)
        {
            try
            {
                // Only components of class `_e164_` are tested; any other class falls through and
                // returns false.
                if (tri.ClassType == FTObject.ObjectType._e164_)
                {
                    // A default `LayerPrimitive` stands for "no hit"; any other result of
                    // `FindHitPrimitive` counts as an intersection.
                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive crossings = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                    FTComponent.ComponentGraphics.LayerInfo.ExtentOptions require = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(false, false, false, false, false, false, false);
                    // Hit tolerance passed to every layer test.
                    double hline_height = 5.0;
                    foreach (FTComponent.ComponentGraphics.LayerInfo l in comp.GraphProps.Layers)
                    {
                        // The point is rebuilt from the triangle's centre on each layer, so the
                        // transform below is applied once per layer and does not build up across
                        // layers.
                        PointD p1 = new PointD(tri.GraphProps.center.X, tri.GraphProps.center.Y);
                        // The point is moved into the component's own frame only when rotation is
                        // non-zero or either scale differs from 1. For example, rotation 0 with
                        // both scales 1 uses the centre as it is.
                        if (!FTCompare._f4083_(comp.GraphProps.rotation) || !FTCompare._f3bf1_(comp.GraphProps._f247_, 1f) || !FTCompare._f3bf1_(comp.GraphProps._f248_, 1f))
                        {
                            p1.RotateAt_IncludeScale(comp.GraphProps.center, comp.GraphProps.rotation, comp.GraphProps._f247_, comp.GraphProps._f248_);
                        }
                        // The first layer that reports a hit ends the search with true.
                        if (!l.FindHitPrimitive(p1, comp.GraphProps.center, out _, out _, hline_height, require).Equals(crossings))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// SegmentD intersects with component `comp`
        /// </summary>
        /// <param name="l"></param>
        /// <param name="comp"></param>
        /// <returns></returns>
        private static bool IntersectsComponent(SegmentD l, FTComponent comp)
        {
            try
            {
                // As in the triangle overload, a default `LayerPrimitive` means that nothing was
                // hit.
                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive crossings = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                FTComponent.ComponentGraphics.LayerInfo.ExtentOptions require = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(false, false, false, false, false, false, false);
                double hline_height = 5.0;
                List<SegmentD> rotatedSegments = new List<SegmentD>();
                foreach (FTComponent.ComponentGraphics.LayerInfo l2 in comp.GraphProps.Layers)
                {
                    // Both endpoints are taken again from `l` on every layer, so each layer sees
                    // the segment transformed only once.
                    PointD p1 = l.p1;
                    PointD p2 = l.p2;
                    // Rotation and scale are applied around the component centre only when they
                    // differ from the identity, using the same test as the point overload.
                    if (!FTCompare._f4083_(comp.GraphProps.rotation) || !FTCompare._f3bf1_(comp.GraphProps._f247_, 1f) || !FTCompare._f3bf1_(comp.GraphProps._f248_, 1f))
                    {
                        p1.RotateAt_IncludeScale(comp.GraphProps.center, comp.GraphProps.rotation, comp.GraphProps._f247_, comp.GraphProps._f248_);
                        p2.RotateAt_IncludeScale(comp.GraphProps.center, comp.GraphProps.rotation, comp.GraphProps._f247_, comp.GraphProps._f248_);
                    }
                    rotatedSegments.Clear();
                    SegmentD l3 = new SegmentD(p1, p2);
                    // The transformed endpoints form the segment passed to the layer's segment hit
                    // test, together with the same tolerance and all-false extent options as the
                    // point test.
                    if (!l2.FindHitPrimitive(l3, comp.GraphProps.center, out _, out _, true, 1, hline_height, require).Equals(crossings))
                    {
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// process a component for further designation reference lists
        /// </summary>
        /// <param name="designations"></param>
        /// <param name="terminal_references"></param>
        /// <param name="comp"></param>
        private static void CollectDesignations(Dictionary<string, FTCircuit.ComponentList<FTComponent>> designations, Dictionary<long, FTCircuit.ComponentList<FTComponent>> terminal_references, FTComponent comp)
        {
            // Terminal strips also feed the terminal reference dictionary, whether or not they
            // carry a designation.
            if (comp.ClassType == FTObject.ObjectType.TerminalStrip)
            {
                CollectTerminalReferences(comp, terminal_references);
            }
            // A component with a null or empty designation adds nothing to `designations`.
            if (!string.IsNullOrEmpty(comp.designation))
            {
                string d = AdjustLabelCase(comp.designation);
                {
                    // Components are collected under their converted designation and without
                    // duplicates; their connectors' designations only where the designation is
                    // the detailed one (the one the exported connector designations carry).
                    if (comp._f127b_ || !comp._f35fc_)
                    {
                        // A key's list is created the first time that designation is seen.
                        if (!designations.ContainsKey(d))
                        {
                            designations.Add(d, new FTCircuit.ComponentList<FTComponent>());
                        }
                        FTCircuit.ComponentList<FTComponent> designated_comps = designations[d];
                        // The `Contains` check keeps each component at most once per designation
                        // key.
                        if (!designated_comps.Contains(comp))
                        {
                            designated_comps.Add(comp);
                        }
                        // Connector designations are added only when the component's `_f34d7_` has
                        // `_f39ce_` set.
                        if (comp._f34d7_._f39ce_)
                        {
                            foreach (FTConnector c in comp.GetAllConnectors())
                            {
                                // A connector counts when its `_f3a98_` exists, its designation is
                                // non-empty and `_f3a7b_` is false. Its designation is used as the
                                // key without `AdjustLabelCase`, unlike the component's own key.
                                if (c._f3a98_ != null && !string.IsNullOrEmpty(c.designation) && !c._f3a98_._f3a7b_)
                                {
                                    if (!designations.ContainsKey(c.designation))
                                    {
                                        designations.Add(c.designation, new FTCircuit.ComponentList<FTComponent>());
                                    }
                                    // `designated_comps` is reused here to point at the connector
                                    // designation's list, which then receives the owning
                                    // component.
                                    designated_comps = designations[c.designation];
                                    if (!designated_comps.Contains(comp))
                                    {
                                        designated_comps.Add(comp);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// process terminal strips for terminal references
        /// <br/>
        /// - terminal strip terminals are collected in dictionary
        /// </summary>
        /// <param name="comp"></param>
        /// <param name="terminal_references"></param>
        private static void CollectTerminalReferences(FTComponent comp, Dictionary<long, FTCircuit.ComponentList<FTComponent>> terminal_references)
        {
            try
            {
                // Only terminal strips with a `TerminalStrip` object and a terminals list are
                // processed; anything else returns without change.
                if (comp.ClassType == FTObject.ObjectType.TerminalStrip && comp.TerminalStrip != null && comp.TerminalStrip.terminals != null)
                {
                    foreach (FTComponent.TerminalStripInfo.TerminalEntry ts_terminal in comp.TerminalStrip.terminals)
                    {
                        // Terminals whose `_fd4a_` is zero or negative are skipped; the positive
                        // value is the dictionary key.
                        if (ts_terminal._fd4a_ > 0L)
                        {
                            if (!terminal_references.ContainsKey(ts_terminal._fd4a_))
                            {
                                terminal_references.Add(ts_terminal._fd4a_, new FTCircuit.ComponentList<FTComponent>());
                            }
                            // Several terminals with the same key on one strip still list that
                            // strip only once.
                            FTCircuit.ComponentList<FTComponent> terminals_component_list = terminal_references[ts_terminal._fd4a_];
                            if (!terminals_component_list.Contains(comp))
                            {
                                terminals_component_list.Add(comp);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// remove unconnected connectors lying outside the component extent
        /// </summary>
        /// <param name="comps"></param>
        /// <returns></returns>
        public static FTCircuit.ComponentList<FTComponent> RemoveOuterConnectors(FTCircuit.ComponentList<FTComponent> comps, BackgroundWorker worker)
        {
            // One buffer is shared by the connector queries of every component in the loop.
            List<FTConnector> connector_buffer = new List<FTConnector>();
            foreach (FTComponent comp in comps)
            {
                try
                {
                    // On cancellation the list is returned with the components handled so far
                    // already changed.
                    if (worker != null && worker.CancellationPending)
                    {
                        return comps;
                    }
                    {
                        // Connectors to remove are gathered first and removed after the scan, so
                        // the connector sequence being enumerated is not changed mid-loop.
                        List<FTConnector> lcs = new List<FTConnector>(100);
                        foreach (FTConnector c in comp.GetAllConnectors(connector_buffer))
                        {
                            // Only connectors with no connection are candidates, and mechanical
                            // connectors are always kept.
                            if (c.connection == null && c.ConnectionType != FTObject.SymbolType.Mechanical)
                            {
                                // The connector position is its layer reference plus its own
                                // offset, compared per axis in absolute value against the full
                                // extent width or height. For example, a reference x of 40 plus an
                                // offset of 15 gives 55, which exceeds a width of 50, so the
                                // connector is removed.
                                if (Math.Abs(c.layer.reference_x + c.GraphProps._f3a8a_.X) > comp.GraphProps.extent.Width ||
                                    Math.Abs(c.layer.reference_y + c.GraphProps._f3a8a_.Y) > comp.GraphProps.extent.Height)
                                {
                                    lcs.Add(c);
                                }
                            }
                        }
                        foreach (FTConnector c in lcs)
                        {
                            comp.RemoveConnector(c);
                            // Each removed connector's ID is recorded in the list's `RemovedIDs`.
                            comps.RemovedIDs.Add(c.ID);
                        }
                    }
                }
                catch
                {
                }
            }
            return comps;
        }

        /// <summary>
        /// set designations for unconnected labels
        /// </summary>
        /// <param name="comps"></param>
        /// <param name="ref_circ"></param>
        /// <returns></returns>
        public static FTCircuit.ComponentList<FTComponent> SetLabelDesignations(FTCircuit.ComponentList<FTComponent> comps, FTCircuit ref_circ, ref bool any_changed, BackgroundWorker worker, bool first_option, bool second_option)
        {
            try
            {
                // New label components are gathered here and added to `comps` only after the loop,
                // because `comps` is being enumerated.
                FTCircuit.ComponentList<FTComponent> label_comps = new FTCircuit.ComponentList<FTComponent>();
                List<FTConnector> connector_buffer = new List<FTConnector>();
                foreach (FTComponent comp in comps)
                {
                    try
                    {
                        if (worker != null && worker.CancellationPending)
                        {
                            // On cancellation `comps` is returned without the labels created so
                            // far, although `any_changed` may already be true.
                            return comps;
                        }
                        foreach (FTConnector c in comp.GetAllConnectors(connector_buffer))
                        {
                            // Only unconnected connectors of the two electric label types get a
                            // designation component.
                            if (c.connection == null)
                            {
                                if (c.ConnectionType == FTObject.SymbolType.ElectricLabel || c.ConnectionType == FTObject.SymbolType.PropElectricLabel)
                                {
                                    // A label gets one only when its `_f3a98_` exists with
                                    // `_f3a79_` false, its designation is non-empty and `_f3a9a_`
                                    // is still null.
                                    if (c._f3a98_ != null && !c._f3a98_._f3a79_ && !string.IsNullOrEmpty(c.designation) && c._f3a9a_ == null)
                                    {
                                        bool fset_iscurc = true;

                                        // A separate `MemberwiseClone` of `ref_circ` is made for
                                        // each label, with its undo snapshots and page bitmap
                                        // cleared, and is used as the circuit context for
                                        // creation.
                                        FTCircuit circuit = (FTCircuit)ref_circ.MemberwiseClone();
                                        circuit.undo_snapshots = null;
                                        circuit.page_view.bmp = null;

                                        // The clone's component list is built from `comps` as it
                                        // is now, so labels created earlier in this loop are not
                                        // in it.
                                        circuit.Components = new ComponentList<FTComponent>(comps);

                                        // The designation is created without a text frame and with
                                        // `fset_iscurc` true; the two options are passed through
                                        // unchanged.
                                        FTComponent new_comp = FTComponent.CreateConnectorDesignation(circuit, c, c.designation, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None, fset_iscurc, first_option, second_option, 0.0);
                                        if (new_comp != null)
                                        {
                                            label_comps.Add(new_comp);
                                            // `any_changed` is only ever set to true here, so a
                                            // caller's false becomes true after the first created
                                            // label and is never reset.
                                            new_comp.changed = any_changed = true;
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
                // Labels are appended only after the whole enumeration has finished.
                if (label_comps != null && label_comps.Count > 0)
                {
                    comps.AddRange(label_comps);
                }
            }
            catch
            {
            }
            return comps;
        }

        /// <summary>
        /// remove visibility of planning attributes
        /// </summary>
        /// <param name="comps"></param>
        /// <returns></returns>
        public static FTCircuit.ComponentList<FTComponent> HidePlanningAttributes(FTCircuit.ComponentList<FTComponent> comps, BackgroundWorker worker)
        {
            try
            {
                foreach (FTComponent comp in comps)
                {
                    // The dictionary works as a set of the ids of the component's `DKI`
                    // attributes; a component without `DKI` attributes keeps all its user
                    // attributes.
                    Dictionary<string, bool> planning_attributes = new Dictionary<string, bool>();
                    if (comp.DKI != null && comp.DKI.Attributes != null)
                    {
                        foreach (FTComponent.ComponentAttribute p in comp.DKI.Attributes)
                        {
                            planning_attributes.Add(p.id, true);
                        }
                    }
                    if (planning_attributes.Count > 0)
                    {
                        List<FTComponent.ComponentAttribute> delete_list = new List<FTComponent.ComponentAttribute>();
                        if (comp.UserAttributes != null)
                        {
                            foreach (FTComponent.ComponentAttribute a in comp.UserAttributes)
                            {
                                // A user attribute is removed when its name equals one of those
                                // ids.
                                if (planning_attributes.ContainsKey(a.name))
                                {
                                    delete_list.Add(a);
                                }
                            }
                            // Removal happens after the scan so that `UserAttributes` is not
                            // changed while it is being enumerated.
                            foreach (FTComponent.ComponentAttribute a in delete_list)
                            {
                                comp.UserAttributes.Remove(a);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return comps;
        }

        /// <summary>
        /// clear references to pointers 
        /// </summary>
        /// <param name="comps"></param>
        /// <returns></returns>
        public static FTCircuit.ComponentList<FTComponent> ClearHiddenTraceReferences(FTCircuit.ComponentList<FTComponent> comps, FTKB kb, BackgroundWorker worker)
        {
            try
            {
                // Traces to drop are gathered and removed from `comps` after the loop, because
                // `comps` is being enumerated.
                FTCircuit.ComponentList<FTComponent> removed_traces = new FTCircuit.ComponentList<FTComponent>();

                List<FTConnector> connector_buffer = new List<FTConnector>();
                foreach (FTComponent comp in comps)
                {
                    try
                    {
                        // Only components of class `Component` are examined, and cancellation is
                        // checked only for them.
                        if (comp.ClassType == FTObject.ObjectType.Component)
                        {
                            if (worker != null && worker.CancellationPending)
                            {
                                return comps;
                            }
                            foreach (FTConnector c in comp.GetAllConnectors(connector_buffer))
                            {
                                // Reference equality picks out the group terminal connector
                                // itself.
                                if (comp._f35d2_ && (object)c == (object)comp.GetGroupTerminalConnector() && c.connection == null)
                                {
                                    c.GraphProps.visible = false;   // remove visble inner connectors for unconnected optimised connectors
                                }
                                // Label connectors are skipped; they are handled by
                                // `SetLabelDesignations`.
                                if (c.ConnectionType != FTObject.SymbolType.ElectricLabel && c.ConnectionType != FTObject.SymbolType.PropElectricLabel)
                                {
                                    {
                                        // Connectors whose `_f3a98_` has `_f3a79_` set keep their
                                        // trace reference.
                                        if (c._f3a98_ == null || !c._f3a98_._f3a79_)
                                        {
                                            // Only a trace that is invisible and does not have
                                            // `flag1` set is a candidate for removal.
                                            if (c._f3a9a_ != null && !c._f3a9a_.GraphProps.visible && !c._f3a9a_.GraphProps.flag1)
                                            {
                                                FTComponent trace = c._f3a9a_;
                                                // `dx` and `dy` start as the offset of the trace
                                                // origin from the connector centre. They are then
                                                // moved by the text alignment, a full extent for
                                                // right or bottom and half for centre. For example,
                                                // an origin x of 120, a connector centre x of 100, a
                                                // width of 30 and right alignment give `dx` = 50.
                                                double dx = trace.GraphProps.origin.X - c.Center.X;
                                                double dy = trace.GraphProps.origin.Y - c.Center.Y;
                                                if (trace.GraphProps.text_box._f2ff8_ == FTComponent.ComponentGraphics.TextAlignHor.Right)
                                                {
                                                    dx += trace.GraphProps.extent.Width;
                                                }
                                                if (trace.GraphProps.text_box._f2ff8_ == FTComponent.ComponentGraphics.TextAlignHor.Center)
                                                {
                                                    dx += trace.GraphProps.extent.Width / 2d;
                                                }
                                                if (trace.GraphProps.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Bottom)
                                                {
                                                    dy += trace.GraphProps.extent.Height;
                                                }
                                                if (trace.GraphProps.text_box._f2ff7_ == FTComponent.ComponentGraphics.TextAlignVer.Center)
                                                {
                                                    dy += trace.GraphProps.extent.Height / 2d;
                                                }

                                                FTComponent.ComponentGraphics.TextAlignHor position_x = FTComponent.ComponentGraphics.TextAlignHor.Right;
                                                FTComponent.ComponentGraphics.TextAlignVer position_y = FTComponent.ComponentGraphics.TextAlignVer.Center;
                                                // `"?"` is the starting value handed by reference to
                                                // `_f353c_`, which may replace it.
                                                string designation = "?";
                                                // `_f353c_` computes the position and alignment it
                                                // would give this connector's trace, in the list's
                                                // basic unit.
                                                PointD trace_position = comp._f353c_(kb, c, out position_x, out position_y, ref designation, false, comps.basic_unit);
                                                // The computed position is shifted by 10 for right
                                                // or bottom alignment and by 5 for centre alignment;
                                                // left and top add nothing.
                                                if (position_x == FTComponent.ComponentGraphics.TextAlignHor.Right)
                                                {
                                                    trace_position.X += 10d;
                                                }
                                                else if (position_x == FTComponent.ComponentGraphics.TextAlignHor.Center)
                                                {
                                                    trace_position.X += 5d;
                                                }
                                                if (position_y == FTComponent.ComponentGraphics.TextAlignVer.Bottom)
                                                {
                                                    trace_position.Y += 10d;
                                                }
                                                else if (position_y == FTComponent.ComponentGraphics.TextAlignVer.Center)
                                                {
                                                    trace_position.Y += 5d;
                                                }
                                                // Both sides are compared after rounding. For
                                                // example, a computed x of 140 plus 10 gives 150,
                                                // and `dx` 50 plus a centre of 100 also gives 150,
                                                // so x matches. When x and y both match, the trace
                                                // is dropped and the connector's reference is
                                                // cleared.
                                                if (Math.Round(trace_position.X) == Math.Round(dx + c.Center.X) &&
                                                    Math.Round(trace_position.Y) == Math.Round(dy + c.Center.Y))
                                                {
                                                    c._f3a9a_ = null;
                                                    removed_traces.Add(trace);
                                                }
                                            }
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
                // Removal from `comps` happens only after the enumeration is complete.
                if (removed_traces.Count > 0)
                {
                    foreach (FTComponent comp in removed_traces)
                    {
                        comps.Remove(comp);
                    }
                }
            }
            catch
            {
            }
            return comps;
        }

        /// <summary>
        /// remove objects completely invisible
        /// </summary>
        /// <param name="comps"></param>
        /// <returns></returns>
        public static FTCircuit.ComponentList<FTComponent> RemoveInvisibleObjects(FTCircuit.ComponentList<FTComponent> comps, BackgroundWorker worker)
        {
            try
            {
                // `comp_check` is a set of the listed components, `create_id_as_key` maps ID to
                // component, and `line_check` is a set of lines reached through any connector. All
                // three describe the list before anything is removed.
                ComponentList<FTComponent> remove_comps = new ComponentList<FTComponent>();
                Hashtable comp_check = new Hashtable(comps.Count);
                Dictionary<long, FTComponent> create_id_as_key = new Dictionary<long, FTComponent>();
                Hashtable line_check = new Hashtable(comps.Count * 4);

                List<FTConnector> connector_buffer = new List<FTConnector>();
                foreach (FTComponent c in comps)
                {
                    // The indexer is used, so when IDs repeat, the last component with that ID is
                    // kept.
                    create_id_as_key[c.ID] = c;
                    comp_check.Add(c, true);
                    foreach (FTConnector conn in c.GetAllConnectors(connector_buffer))
                    {
                        if (conn.line != null)
                        {
                            line_check[conn.line] = true;
                        }
                    }
                }

                foreach (FTComponent comp in comps)
                {
                    if (worker != null && worker.CancellationPending)
                    {
                        return comps;
                    }
                    {
                        bool check_trace = false;
                        // An attachment is cleared when it points outside the list. That covers a
                        // component not in the list, a connector with no component or with a
                        // component not in the list, and a line that no listed connector uses.
                        if (comp.attached_object != null)
                        {
                            if (comp.attached_object is FTComponent && !comp_check.ContainsKey((FTComponent)comp.attached_object))
                            {
                                comp.attached_object = null;
                            }
                            else if (comp.attached_object is FTConnector && ((FTConnector)comp.attached_object).component == null)
                            {
                                comp.attached_object = null;
                            }
                            else if (comp.attached_object is FTConnector && !comp_check.ContainsKey(((FTConnector)comp.attached_object).component))
                            {
                                comp.attached_object = null;
                            }
                            else if (comp.attached_object is FTLine && !line_check.ContainsKey((FTLine)comp.attached_object))
                            {
                                comp.attached_object = null;
                            }
                            // `check_trace` is true only when an attachment existed and was just
                            // cleared; such a component is removed even if it is visible.
                            if (comp.attached_object == null)
                            {
                                check_trace = true;
                            }
                        }
                        // References in `_f3978_`, `_f397e_` and `_f34ef_` to components outside
                        // the list are cleared.
                        if (comp._f3978_ != null && comp._f3978_ != null && !comp_check.ContainsKey(comp._f3978_))
                        {
                            comp._f3978_ = null;
                        }
                        if (comp._f397e_ != null && comp._f397e_ != null && !comp_check.ContainsKey(comp._f397e_))
                        {
                            comp._f397e_ = null;
                        }
                        if (comp._f34ef_ != null && !comp_check.ContainsKey(comp._f34ef_))
                        {
                            comp._f34ef_ = null;
                        }
                        // Attribute references in `_f3970_` to components outside the list are
                        // cleared on the component's attributes and on the attributes of its
                        // connectors' lines.
                        foreach (FTComponent.ComponentAttribute att in comp.AllAttributes)
                        {
                            if (att._f3970_ != null && !comp_check.ContainsKey(att._f3970_))
                            {
                                att._f3970_ = null;
                            }
                        }

                        foreach (FTConnector c in comp.GetAllConnectors(connector_buffer))
                        {
                            // A connector's `_f3a9a_` component outside the list is cleared, just
                            // as `ClearHiddenTraceReferences` clears it for hidden traces.
                            if (c._f3a9a_ != null && !comp_check.ContainsKey(c._f3a9a_))
                            {
                                c._f3a9a_ = null;
                            }
                            if (c.line != null)
                            {
                                foreach (FTComponent.ComponentAttribute att in c.line.AllAttributes)
                                {
                                    if (att._f3970_ != null && !comp_check.ContainsKey(att._f3970_))
                                    {
                                        att._f3970_ = null;
                                    }
                                }
                            }
                        }

                        // This test runs after the clearing above, so a `_f397e_` that was just
                        // cleared no longer protects the component. Terminal strips and `_e16b_`
                        // objects are kept even when invisible.
                        if (!comp.GraphProps.visible && comp.attached_object == null && comp.ClassType != FTObject.ObjectType.TerminalStrip && comp.ClassType != FTObject.ObjectType._e16b_ && comp._f397e_ == null)
                        {
                            remove_comps.Add(comp);
                        }
                        else if (check_trace)
                        {
                            remove_comps.Add(comp);
                        }
                    }
                }
                // Removal happens after the enumeration. Each removed component is also taken out
                // of its group parent's members first.
                foreach (FTComponent comp in remove_comps)
                {
                    if (comp.GroupParent != null)
                    {
                        comp.GroupParent.group_members.Remove(comp);
                    }
                    // When `_f397a_` is positive and names a component in the list, the removed
                    // component is also taken out of that component's `_f3979_` collection.
                    if (comp._f397a_ > 0L && create_id_as_key.ContainsKey(comp._f397a_))
                    {
                        FTComponent parent_of_child_trace = create_id_as_key[comp._f397a_];
                        if (parent_of_child_trace._f3979_ != null)
                        {
                            parent_of_child_trace._f3979_.Remove(comp);
                        }
                    }
                    comps.Remove(comp);
                }
            }
            catch
            {
            }
            return comps;
        }

        /// <summary>
        /// convert ncc circuit to xml circuit
        /// </summary>
        public static ExportTableData ConvertToXmlCircuit(FTCircuit.ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj, FTCircuit.DrawingLayer[] Layers, bool layer_option, BackgroundWorker worker)
        {
            FTProject.ReferenceTree reference_tree;
            FTObject.ReferenceDictionary kb_skip_list;
            // References are collected on a new circuit built from `ref_circ._f132f_`, yielding
            // the reference tree and skip list that the table builder needs.
            prj.CollectReferences(new FTCircuit(ref_circ._f132f_), out reference_tree, out kb_skip_list,
                true, true, true, true, true, false, false, false, false);

            // The table is built by `BuildExportTable`, which also receives the project's
            // component circuits, the drawing layers and the layer option.
            return BuildExportTable(comps, ref_circ, prj, kb_skip_list, reference_tree, prj.GetComponentCircuits(), Layers, layer_option, worker);
        }

        private static string JoinConnectorDesignations(FTComponent c)
        {
            // Connector designations are joined with ", ", so designations "X1" and "X2" give "X1,
            // X2".
            List<string> list = new List<string>();
            try
            {
                foreach (FTConnector a in c.GetAllConnectors())
                {
                    // Only connectors whose `_f3a98_` exists with `_f3a79_` false contribute; a
                    // null designation joins as an empty string.
                    if (a._f3a98_ != null && !a._f3a98_._f3a79_)
                    {
                        list.Add(a.designation);
                    }
                }
                if (list.Count > 0)
                {
                    return string.Join(", ", list.ToArray());
                }
            }
            catch
            {
            }
            // With no matching connector, or after an exception, the result is a single space.
            return " ";
        }

        private static void AddHeaderEntry(FTCircuit.ExportCell id_header_entry, List<FTCircuit.ExportCell> header_entries, Dictionary<string, bool> added_header_strings)
        {
            // The cell is always appended, even when its strings were seen before.
            header_entries.Add(id_header_entry);
            if (id_header_entry._f2d_ != null)
            {
                // Both `_f2d_` and `text` are marked as used, when present. The indexer is used,
                // so a string seen twice, or the same string in both fields, does not throw.
                added_header_strings[id_header_entry._f2d_] = true;
            }
            if (id_header_entry.text != null)
            {
                added_header_strings[id_header_entry.text] = true;
            }
        }
    }
}
