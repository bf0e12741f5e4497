/*
 * Places circuit labels, builds terminal strip designation lists, recomputes designations from the
 * page's designation format, and edits connections by joining selected components, terminal strips
 * or moved triangles onto existing lines. Designation updates make two passes over a component
 * list. The first copies tracked detail from linked components, found by ID in this circuit or
 * else in the project. The second builds each new designation through GetNewDesignation and
 * renames link names, connectors and fluid lines to match. Format, layer and part-number lookups
 * fall back from the page's own settings to its project tree node, then to shared defaults when no
 * project or node exists. Many public methods swallow exceptions and report failure only through
 * their return values.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalriVia
{
    public partial class FTCircuit
    {
        /// <summary>
        /// Starts a 100 by 30 box centred under component c, then pushes its top down below every
        /// component or connector line segment it overlaps, and returns the box's final top-centre
        /// point. The shift is capped at 200 below the start. Components are checked in list order
        /// in a single scan.
        /// </summary>
        public static PointD GetLabelLocation(FTCircuit.ComponentList<FTComponent> comps, FTComponent c, double scale, double spacing,
            double x_offset, double y_offset, int row, int column)
        {
            //  Get the real extent of this component in circuit coordinates (not canvas coordinates)...
            RectangleD ext = c.GraphProps.GetRealExtent();
            // Initialize the label location rectangle.
            double x = ext.X + ext.Width / 2;
            // x stays at c's horizontal centre in the returned point, so only the vertical
            // position is ever adjusted; y starts y_offset below c's bottom edge.
            double y = ext.Bottom + y_offset;
            double label_width = 100.0;      // Circuit label rectangle width, in mm
            double label_height = 30.0;     // Circuit label rectangle height, in mm
            // Example: if y is 50, the returned top is at most 250, however far down the
            // overlapping obstacles reach.
            double max_drop = 200.0;    // Max circuit label rectangle drop.
            RectangleD label_rect = new RectangleD(x - label_width / 2, y, label_width, label_height);

            List<FTConnector> cons = new List<FTConnector>(10);
            foreach (FTComponent comp in comps)
            {
                // Tables and layer-0 components are never treated as obstacles, and neither are
                // the connector lines reached through them.
                if (comp.ClassType == FTObject.ObjectType.Table)
                    continue;
                if (comp.GraphProps.layer == 0)
                    continue;
                RectangleD comp_rect = comp.GraphProps.GetRealExtent();   // get component extent in circuit coordinates (not canvas)...

                // See if the component itself intersects the label rectangle area...
                if (label_rect.IntersectsWith(comp_rect))
                {
                    // Moves the top to y_offset below the obstacle. The comparison means the top
                    // can only move down. Example: top 40, obstacle bottom 45, y_offset 5 gives a
                    // new top of 50.
                    if (comp_rect.Bottom + y_offset > label_rect.Top)
                        label_rect.Top = comp_rect.Bottom + y_offset;
                }

                // See if any of the lines that connect to this component intersect the label rectangle area...
                foreach (FTConnector con in comp.GetAllConnectors(cons))
                {
                    if (con.line != null)
                    {
                        PointD origin = con.Origin;
                        // Each consecutive pair of route points is one segment, so a line with n
                        // points yields n-1 segments and a line with fewer than two points yields
                        // none.
                        for (int j = 1; j < con.line.GraphProps.point.Count; j++)
                        {
                            PointD p0 = con.line.Point(j - 1);
                            PointD p1 = con.line.Point(j);

                            //  Get the line extent in circuit coordinates (not canvas)...
                            RectangleD line_rect = new RectangleD(origin.X + Math.Min(p0.X, p1.X) + 5, origin.Y + Math.Min(p0.Y, p1.Y) + 5,
                                                                  Math.Abs(p1.X - p0.X) + 1, Math.Abs(p1.Y - p0.Y) + 1);

                            // The segment box is the points' bounding box moved by the connector
                            // origin plus 5 on each axis, and widened by 1 so that a straight
                            // horizontal or vertical run still has area. Example: p0 (0,10), p1
                            // (40,10), origin (100,200) gives X 105, Y 215, width 41, height 1.
                            if (label_rect.IntersectsWith(line_rect))
                            {
                                if (line_rect.Bottom + y_offset > label_rect.Top)
                                    label_rect.Top = line_rect.Bottom + y_offset;
                            }
                        }
                    }
                }
            }
            // Clamps the accumulated drop so a crowded area cannot push the label arbitrarily far
            // below the component.
            if (label_rect.Top > y + max_drop)
                label_rect.Top = y + max_drop;
            return new PointD(x, label_rect.Top);
        }

        /// <summary>
        /// Appends the designation of each named terminal strip to designations and returns the
        /// index of the entry matching selected_designation, or -1. When prj._f2e71_(circ) holds,
        /// strips come project-wide from prj.circuit_tree._f30a5_(); otherwise only circ's
        /// TerminalStrip components are used. Duplicates are kept, so several entries can match.
        /// The first match is taken, and a later match replaces it only when its strip gives
        /// GetTerminalNumber(tsd_id) &gt;= 0. Example: X1, X2, X1 with selected X1, where only the
        /// second X1 holds tsd_id, returns 2.
        /// </summary>
        public static int GetTerminalStripDesignations(FTProject prj, FTCircuit circ, string selected_designation, long tsd_id, List<string> designations)
        {
            int ret = -1;
            try
            {
                List<FTComponent> terms = new List<FTComponent>();
                // A null prj or missing circuit tree drops to the local branch, which reads
                // circ.Components. A null circ there throws and the call returns -1.
                if (prj != null && prj.circuit_tree != null && prj._f2e71_(circ))
                {
                    //  Then get all terminal strips in the project, including those owned by other circuits...
                    FTComponent[] comps = prj.circuit_tree._f30a5_();
                    if (comps != null)
                        terms.AddRange(comps);
                }
                else
                {
                    foreach (FTComponent comp in circ.Components)
                    {
                        if (comp.ClassType == FTObject.ObjectType.TerminalStrip)
                            terms.Add(comp);
                    }
                }
                // count is the index among the entries this call adds, so it equals the list
                // position only when designations starts empty.
                int count = 0;
                foreach (FTComponent comp in terms)
                {
                    string designation = comp.designation;
                    // Strips with a null designation are neither listed nor counted. An empty
                    // string is still listed.
                    if (designation == null)       // Skip unnamed terminal strips.
                        continue;
                    designations.Add(designation);

                    if (selected_designation == designation)
                    {
                        // Once ret is set, a later strip with the same name only takes over if it
                        // actually contains tsd_id. Any exception ends the scan and returns the
                        // index found so far.
                        if (ret < 0 || comp.TerminalStrip.GetTerminalNumber(tsd_id) >= 0)
                            ret = count;            // The item at position ret in the list has been selected.
                    }
                    count++;
                }
            }
            catch
            {
            }
            return ret;   // -1 means not found in the list
        }

        //  Like GetTerminalStripDesignations, but without Terminal Strip Data IDs and without duplicate designations.
        public static int GetUniqueTerminalStripDesignations(FTProject prj, FTCircuit circ, string selected_designation, List<string> designations)
        {
            int ret = -1;
            try
            {
                List<FTComponent> terms = new List<FTComponent>();
                // The project-wide source here is prj.circuit_tree._f30a7_(), not the _f30a5_()
                // used by the non-unique variant.
                if (prj != null && prj.circuit_tree != null && prj._f2e71_(circ))
                {
                    //  Then get all terminal strips in the project, including those owned by other circuits...
                    FTComponent[] comps = prj.circuit_tree._f30a7_();
                    if (comps != null)
                        terms.AddRange(comps);
                }
                else
                {
                    foreach (FTComponent comp in circ.Components)
                    {
                        // The local branch filters on ObjectType._e16b_, not on TerminalStrip.
                        if (comp.ClassType == FTObject.ObjectType._e16b_)
                            terms.Add(comp);
                    }
                }
                int count = 0;
                {
                    // The dictionary records each designation already listed, so only the first
                    // strip with a given name is added and counted, and indices stay aligned with
                    // the list. Example: X1, X2, X1, X3 lists X1, X2, X3, and selecting X3 returns
                    // 2.
                    Dictionary<string, bool> added = new Dictionary<string, bool>(terms.Count);
                    foreach (FTComponent comp in terms)
                    {
                        string designation = comp.designation;
                        if (designation == null || added.ContainsKey(designation))
                            continue;
                        designations.Add(designation);
                        if (selected_designation == designation)
                            ret = count;            // The item at position ret in the list has been selected.
                        count++;
                        added.Add(designation, true);
                    }
                }
            }
            catch
            {
            }
            return ret;   // -1 means not found in the list
        }

        /// <summary>
        /// Pass one takes each component with _f35fc_ set, finds the component whose ID is its
        /// _f9de_, and mirrors that component's detail fields when it has _f34d7_._f39ce_, or only
        /// its designation otherwise. Pass two rebuilds the designation of each component with
        /// _f39ce_ and without _f3965_, then updates flagged connectors and fluid lines. The same
        /// comps list is returned. Null is returned if worker signals cancellation. changed reports
        /// any edit.
        /// </summary>
        public static FTCircuit.ComponentList<FTComponent> UpdateDesignations(FTCircuit.ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj, out bool changed, BackgroundWorker worker)
        {
            changed = false;
            try
            {
                // The circuit-level format, prefixes and suffix are read once. Pass two treats
                // them as defaults that a referenced strip or linked component may override per
                // component.
                DesignationFormat circuit_designation_format = ref_circ.GetDesignationFormat(prj);
                string first_prefix = ref_circ._f2eff_(prj);
                string second_prefix = ref_circ._f2f00_(prj);
                string suffix = ref_circ._f2f01_(prj);
                //  First update all prefixes and track swapped designations...
                foreach (FTComponent comp in comps)
                {
                    // Runs for every component, before the _f35fc_ filter, so each detail gets
                    // ref_circ._f2e30_ even when the rest of this pass skips it.
                    comp._f34d7_._f550_ = ref_circ._f2e30_;

                    if (!comp._f35fc_)
                        continue;
                    // Cancellation returns null rather than comps. Edits already made to earlier
                    // components stay in place.
                    if (worker != null && worker.CancellationPending)
                        return null;
                    FTCircuit owner = ref_circ;
                    // Looks in ref_circ first and falls back to a project-wide search. Without a
                    // project, a link to another circuit finds nothing and the component is left
                    // unchanged.
                    FTComponent new_comp = ref_circ.FindComponent(comp._f9de_);
                    if (new_comp == null && prj != null)
                        new_comp = prj.FindComponent(comp._f9de_, out owner);
                    if (new_comp == null)
                        continue;
                    if (new_comp._f34d7_._f39ce_)
                    {
                        FTCircuit dest_circ = ref_circ;
                        // _f14d8_ holds the ID of a referenced component. dest_circ starts as
                        // ref_circ and is replaced by whatever circuit the project lookup reports.
                        FTComponent dest_term = ref_circ.FindComponent(new_comp._f34d7_._f14d8_);
                        if (dest_term == null && prj != null)
                            dest_term = prj.FindComponent(new_comp._f34d7_._f14d8_, out dest_circ);
                        // dest_text defaults to the linked component's stored _f1d2b_. It is
                        // rebuilt through _f3260_ only when the referenced component is found.
                        string dest_text = new_comp._f34d7_._f1d2b_;
                        if (dest_term != null)
                        {
                            //  Avoid following circular term strip pointers that could hang the software... 
                            try
                            {
                                int count = 0;          // Counter to bail at 32 iterations.
                                FTComponent c = dest_term;
                                // Follows _f14d8_ IDs through the project while each component has
                                // _f39ce_ and a positive reference. Arriving back at new_comp, or
                                // finding a 34th component in the chain, is treated as a cycle.
                                // The reference and its text are then cleared on new_comp, changed
                                // is set, and the component is skipped.
                                while (c._f34d7_._f39ce_ && c._f34d7_._f14d8_ > 0)
                                {
                                    FTCircuit next_circ;
                                    c = prj.FindComponent(c._f34d7_._f14d8_, out next_circ);
                                    if (c != null)
                                    {
                                        // Example: new_comp A refers to B and B refers back to A.
                                        // Looking up B's reference yields A, whose ID equals
                                        // new_comp.ID, so A's reference is dropped.
                                        if (c.ID != new_comp.ID && count++ <= 32)
                                            continue;
                                        //  A circular pointer is found...
                                        new_comp._f34d7_._f14d8_ = 0;
                                        new_comp._f34d7_._f1d2b_ = null;
                                        dest_term = null;
                                        comp.changed = changed = true;
                                        break;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            if (dest_term == null)
                                continue;           // Avoiding a circular pointer.
                            string dest_designation = dest_term.designation;
                            // The stored destination text is replaced with one rebuilt from the
                            // found strip's designation and owning circuit, so the comparison
                            // below sees the current name.
                            dest_text = _f3260_(ref_circ, prj, dest_term, dest_circ, dest_designation);
                        }
                        // Every tracked field is compared first so that changed is only set when
                        // something really differs; dest_text is both compared and stored below.
                        if (!FTCompare.StringsEqual(comp._f34d7_._f39c9_, new_comp._f34d7_._f39c9_, true) ||
                            !FTCompare.StringsEqual(comp._f34d7_._f1292_, new_comp._f34d7_._f1292_, true) ||
                            !FTCompare.StringsEqual(comp._f34d7_._f1293_, new_comp._f34d7_._f1293_, true) ||
                            !FTCompare.StringsEqual(comp._f34d7_._f1294_, new_comp._f34d7_._f1294_, true) ||
                            comp._f34d7_._f39cb_ != new_comp._f34d7_._f39cb_ ||
                            comp._f34d7_._f39cc_ != new_comp._f34d7_._f39cc_ ||
                            comp._f34d7_._f39cd_ != new_comp._f34d7_._f39cd_ ||
                            comp._f34d7_._f14d8_ != new_comp._f34d7_._f14d8_ ||
                            comp._f34d7_._f1d2b_ != dest_text ||
                            comp._f34d7_._f9f9_ != new_comp._f34d7_._f9f9_)
                        {
                            // All ten fields are copied together so the component mirrors the
                            // linked one. _f1d2b_ takes dest_text rather than the linked
                            // component's stored value.
                            comp._f34d7_._f39c9_ = new_comp._f34d7_._f39c9_;
                            comp._f34d7_._f1292_ = new_comp._f34d7_._f1292_;
                            comp._f34d7_._f1293_ = new_comp._f34d7_._f1293_;
                            comp._f34d7_._f1294_ = new_comp._f34d7_._f1294_;
                            comp._f34d7_._f39cb_ = new_comp._f34d7_._f39cb_;
                            comp._f34d7_._f39cc_ = new_comp._f34d7_._f39cc_;
                            comp._f34d7_._f39cd_ = new_comp._f34d7_._f39cd_;
                            comp._f34d7_._f14d8_ = new_comp._f34d7_._f14d8_;
                            comp._f34d7_._f1d2b_ = dest_text;
                            comp._f34d7_._f9f9_ = new_comp._f34d7_._f9f9_;
                            comp.changed = changed = true;
                        }
                    }
                    else
                    {
                        // Linked components without _f39ce_ only pass on their plain designation.
                        // The string comparison is by value.
                        if (comp.designation != new_comp.designation)
                        {
                            comp.designation = new_comp.designation;
                            comp.changed = changed = true;
                        }
                    }
                }
                //  Then update all component designations...
                List<FTConnector> cons = new List<FTConnector>();
                // Pass two starts only after every pass-one copy, so recomputed names use the
                // updated detail fields and references.
                foreach (FTComponent comp in comps)
                {
                    // _f3965_ components keep their designation, but their connectors are still
                    // updated by the loop further below.
                    if (comp._f34d7_._f39ce_ && !comp._f3965_)
                    {
                        if (worker != null && worker.CancellationPending)
                            return null;
                        string comp_first_prefix = first_prefix;
                        string comp_second_prefix = second_prefix;
                        string comp_suffix = suffix;
                        string termination = ref_circ._f2e30_;
                        string strip_designation = null;
                        // A positive _f14d8_, with _f39e0_ false, points at a strip. A found strip
                        // with _f39ce_ supplies its designation, and, per the _f39cb_, _f39cd_ and
                        // _f39cc_ flags, its first prefix, second prefix and suffix. If the strip
                        // is missing or lacks _f39ce_, _f9f9_ and _f39c6_ keep their earlier
                        // values. Only the else branch clears them.
                        if (comp._f34d7_._f14d8_ > 0 && !comp._f39e0_(ref_circ, prj))
                        {
                            //  Get the referenced terminal strip...
                            FTCircuit ts_circ = ref_circ;
                            FTComponent ts = ref_circ.FindComponent(comp._f34d7_._f14d8_);
                            if (ts == null && prj != null)
                                ts = prj.FindComponent(comp._f34d7_._f14d8_, out ts_circ);
                            if (ts != null && ts._f34d7_._f39ce_)
                            {
                                // A tab is appended to the strip designation before it is stored
                                // in _f9f9_, which GetNewDesignation later passes to
                                // FillDesignationFormat.
                                strip_designation = ts.designation + "\t";
                                if (comp._f34d7_._f39cb_)
                                    comp_first_prefix = ts._f34e2_(ts_circ, prj);
                                if (comp._f34d7_._f39cd_)
                                    comp_second_prefix = ts._f34e3_(ts_circ, prj);
                                if (comp._f34d7_._f39cc_)
                                    comp_suffix = ts._f34e4_(ts_circ, prj);
                                comp._f34d7_._f9f9_ = strip_designation;
                                comp._f34d7_._f39c6_ = ts._f34d7_;
                            }
                        }
                        else
                        {
                            comp._f34d7_._f9f9_ = null;
                            comp._f34d7_._f39c6_ = null;
                        }
                        //  Use the prefixes and suffix from the connected component
                        //  (expecting this is a terminal strip) in the foreign designation...
                        if (comp._f35fc_)
                        {
                            // The linked component's values are applied after the strip's values,
                            // so they win when both exist. The termination also switches to the
                            // circuit that owns the linked component.
                            FTCircuit linked_circ = ref_circ;
                            FTComponent linked = ref_circ.FindComponent(comp._f9de_);
                            if (linked == null && prj != null)
                                linked = prj.FindComponent(comp._f9de_, out linked_circ);
                            if (linked != null)
                            {
                                if (comp._f34d7_._f39cb_)
                                    comp_first_prefix = linked._f34e2_(linked_circ, prj);
                                if (comp._f34d7_._f39cd_)
                                    comp_second_prefix = linked._f34e3_(linked_circ, prj);
                                if (comp._f34d7_._f39cc_)
                                    comp_suffix = linked._f34e4_(linked_circ, prj);
                                termination = linked_circ._f2e30_;
                            }
                        }
                        // GetNewDesignation also writes the chosen prefixes and suffix back into
                        // comp._f34d7_, so the detail keeps the values used for this name.
                        string new_designation = GetNewDesignation(ref_circ, circuit_designation_format,
                                                    comp._f34d7_, comp_first_prefix, comp_second_prefix, comp_suffix,
                                                    comp._f2f1_, termination);
                        if (new_designation != comp.designation)
                        {
                            try
                            {
                                // Link names that start with the old designation and a dot are
                                // rewritten. With old K1 and new K2, "K1.3" becomes "K2.3", while
                                // "K10.3" stays unchanged because it does not start with "K1.".
                                // The array is replaced only when something matched. An exception
                                // here skips the rename but not the designation update.
                                if (comp.GraphProps.text_box != null &&
                                    comp.GraphProps.text_box.LinkNames != null && comp.GraphProps.text_box.LinkNames.Length > 0)
                                {
                                    string[] lines = new string[comp.GraphProps.text_box.LinkNames.Length];
                                    int n = 0;
                                    bool found = false;
                                    foreach (string text in comp.GraphProps.text_box.LinkNames)
                                    {
                                        if (text.StartsWith(comp.designation + "."))
                                        {
                                            lines[n] = new_designation + text.Substring(comp.designation.Length);
                                            found = true;
                                        }
                                        else
                                            lines[n] = text;
                                        n++;
                                    }
                                    if (found)
                                        comp.GraphProps.text_box.LinkNames = lines;
                                }
                            }
                            catch
                            {
                            }
                            comp.designation = new_designation;
                            comp.changed = changed = true;
                        }
                    }

                    //  Update the designations of connectors and lines that use the
                    //  'use_comp_prefix' options (which basically indicates a 419-SCF-1A style connector)
                    foreach (FTConnector con in comp.GetAllConnectors(cons))
                    {
                        // Runs for every component in comps, whatever the filters above decided.
                        // Connectors whose _f3a98_ has _f3a79_ take the component's current
                        // designation. The changed mark goes on the connector's own component.
                        if (con._f3a98_ != null && con._f3a98_._f3a79_)
                        {
                            string name = comp.designation;
                            if (con.designation != name)
                            {
                                con.designation = name;
                                con.component.changed = changed = true;
                            }
                        }
                        // Behind this feature check, fluid lines with _f39ce_ are renamed. They
                        // use only the circuit-level prefixes and suffix, no component tag, and
                        // ref_circ's termination. Only the overall changed flag is set.
                        if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                        {
                            //  Fluid pipes now have designations...
                            if (con.line != null && con.line._f34d7_._f39ce_)
                            {
                                string line_first_prefix = first_prefix, line_second_prefix = second_prefix, line_suffix = suffix;
                                FTLine line = con.line;
                                string new_line_designation = GetNewDesignation(ref_circ, circuit_designation_format, line._f34d7_,
                                                            line_first_prefix, line_second_prefix, line_suffix, null, ref_circ._f2e30_);
                                if (new_line_designation != line.designation)
                                {
                                    line.designation = new_line_designation;
                                    changed = true;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // Any exception ends both passes early, and the list is still returned as partially
            // updated.
            return comps;
        }

        //  Returns new designation string
        private static string GetNewDesignation(FTCircuit ref_circ, DesignationFormat circuit_designation_format, FTComponent.DetailedDesignation detail,
            string first_prefix, string second_prefix, string suffix, string component_tag, string termination)
        {
            // Electric uses the electric format, UserDefined the general format, and every other
            // system, Fluidic included, the fluidic format.
            string format = circuit_designation_format.fluidic;
            if (detail.designating_system == FTComponent.DesignatingSystem.Electric)
                format = circuit_designation_format.electric;
            else if (detail.designating_system == FTComponent.DesignatingSystem.UserDefined)
                format = circuit_designation_format.general;
            // Each flag chooses between the passed-in value and the detail's stored one. The
            // choice is written back into the detail. Example: with _f39cb_ true and first_prefix
            // "=A1", _f1292_ becomes "=A1".
            string new_first = detail._f39cb_ ? first_prefix : detail._f1292_;
            string new_second = detail._f39cd_ ? second_prefix : detail._f1294_;
            string new_suffix = detail._f39cc_ ? suffix : detail._f1293_;
            detail._f1292_ = new_first;
            detail._f1294_ = new_second;
            detail._f1293_ = new_suffix;
            string strip_designation = detail._f9f9_;
            string name = detail._f39c9_;
            return FTComponent.DetailedDesignation.FillDesignationFormat(format, new_first, new_second, strip_designation, detail._f39c6_, detail.PrefixText, name,
                                                    detail._f39ca_, new_suffix, null, termination, component_tag);
        }

        /// <summary>
        /// Wraps the static update for this circuit's own components between _f2f44_(false) and
        /// _f2f46_(). Because the try swallows exceptions, the closing call always runs. No worker
        /// is passed, so no cancellation can occur. The returned list is this.Components itself, so
        /// it is not kept.
        /// </summary>
        public bool UpdateDesignations(FTProject prj)
        {
            bool changed = false;
            _f2f44_(false);
            try
            {
                UpdateDesignations(this.Components, this, prj, out changed, null);
            }
            catch
            {
            }
            _f2f46_();
            return changed;
        }

        /// <summary>
        /// Any sorting or list display that relies on ToString gets the translated,
        /// termination-prefixed DisplayName.
        /// </summary>
        public override string ToString()
        {
            //  For sortability, return a human readable designation...
            return DisplayName;
        }

        public void RefreshComponents()
        {
            foreach (FTComponent comp in Components)
                comp._f2e58_();
        }

        /// <summary>
        /// The comparison is strict. Example: 10.0 and 10.2 are not near, while 10.0 and 10.05 are.
        /// </summary>
        private bool IsNear(double x, double y)
        {
            return Math.Abs(x - y) < 0.1;
        }

        //  color is the line color and thickness is the line thickness
        public bool JoinSelectedComponents(Color color, double thickness, LineStyle style, out List<JoinedConnection> cons)
        {
            //  Examine all components to look for a horizontal line or single point between
            //  two terminal, connector, symbol, or jumper connections.
            //  If found, then replace that line with -COMP-LINE
            //  and delete the component that has no connections.
            bool ret = false;
            // cons stays null unless at least one join succeeds, so callers must handle a null
            // list.
            cons = null;
            try
            {
                // Maps each route segment, from _f354b_(j), to its line and segment index, for
                // connectors that have both a connection and a routed line. Equal segment keys
                // overwrite, so the last line added for a key wins.
                Hashtable segments = new Hashtable(this.Components.Count);

                //  Collect all horizontal lines in this circuit into a hashtable...
                List<FTConnector> all_cons = new List<FTConnector>();

                foreach (FTComponent comp in this.Components)
                {
                    foreach (FTConnector con in comp.GetAllConnectors(all_cons))
                    {
                        if (con.connection != null && con.line != null && con.line.GraphProps.point != null)
                        {
                            for (int j = 1; j < con.line.GraphProps.point.Count; j++)
                            {
                                segments[con.line._f354b_(j)] = new LineIndex(con.line, j);
                            }
                        }
                    }
                }

                //  Add symbol and jumper connectors for the currently selected component(s)...
                foreach (FTComponent comp in this.Components)
                {
                    //  Is this component selected
                    if (comp.GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected)
                        continue;

                    // Pass 0 groups the marked connectors by rounded X and pass 1 by rounded Y.
                    // Example: centres (10.4, 50) and (9.6, 80) both fall into group 10 in pass 0.
                    for (int i = 0; i < 2; i++)         // i == 0: horizontal,  i == 1: vertical
                    {
                        // The marked connectors are fetched again for each pass, so both passes
                        // start from the same set.
                        List<FTConnector> free_cons = comp.GetMarkedConnectors();  //  Selected components can have more than two free connectors...

                        //  If this component isn't connected on the same horizontal level as the previous component,
                        //  then try to join those two connectors with a link...
                        Dictionary<int, List<FTConnector>> levels = new Dictionary<int, List<FTConnector>>();
                        foreach (FTConnector free_con in free_cons)
                        {
                            double center = i == 1 ? free_con.Center.Y : free_con.Center.X;
                            int level = (int)Math.Round(center);
                            if (!levels.ContainsKey(level))
                            {
                                List<FTConnector> level_cons = new List<FTConnector>(2);
                                levels[level] = level_cons;
                            }
                            levels[level].Add(free_con);
                        }
                        foreach (List<FTConnector> conlist in levels.Values)
                        {
                            // Only groups holding exactly two connectors of the same
                            // ConnectionType are tried. Groups of one or of three or more are
                            // ignored.
                            if (conlist.Count == 2)
                            {
                                FTConnector con1 = conlist[0];
                                FTConnector con2 = conlist[1];
                                if (con1.ConnectionType == con2.ConnectionType)    // All else equal, link group the same connectors...
                                {
                                    PointD center1 = con1.Center;
                                    PointD center2 = con2.Center;
                                    //  Find a horizontal line that overlaps both connector locations
                                    LineIndex first_hit = new LineIndex(null, 0), second_hit = new LineIndex(null, 0);
                                    // Every segment is tested against both connector centres.
                                    // Horizontal segments need Y within 0.1 and X inside their
                                    // span. All other segments take the else branch, which needs X
                                    // within 0.1 and Y inside their span. Later matches overwrite
                                    // earlier hits, and the join test runs after each segment.
                                    foreach (SegmentD rec in segments.Keys)
                                    {
                                        //  A horizontal line has both points with the same y value...
                                        if (rec.IsHorizontal)
                                        {
                                            if (IsNear(rec.p1.Y, center1.Y) && center1.X >= Math.Min(rec.p1.X, rec.p2.X) && center1.X <= Math.Max(rec.p1.X, rec.p2.X))
                                            {
                                                first_hit = (LineIndex)segments[rec];
                                            }
                                            if (IsNear(rec.p1.Y, center2.Y) && center2.X >= Math.Min(rec.p1.X, rec.p2.X) && center2.X <= Math.Max(rec.p1.X, rec.p2.X))
                                            {
                                                second_hit = (LineIndex)segments[rec];
                                            }
                                        }
                                        //  Vertical lines have both points with the same x value...
                                        else
                                        {
                                            if (IsNear(rec.p1.X, center1.X) && center1.Y >= Math.Min(rec.p1.Y, rec.p2.Y) && center1.Y <= Math.Max(rec.p1.Y, rec.p2.Y))
                                            {
                                                first_hit = (LineIndex)segments[rec];
                                            }
                                            if (IsNear(rec.p1.X, center2.X) && center2.Y >= Math.Min(rec.p1.Y, rec.p2.Y) && center2.Y <= Math.Max(rec.p1.Y, rec.p2.Y))
                                            {
                                                second_hit = (LineIndex)segments[rec];
                                            }

                                        }
                                        // A join needs both hits on one line whose two end
                                        // components are both different from the selected comp,
                                        // and that line's connector type must match con1's.
                                        if (first_hit.line != null && second_hit.line != null && first_hit.line == second_hit.line &&
                                            first_hit.line.connector.component != comp &&
                                            first_hit.line.connector.connection.component != comp &&
                                            con1.ConnectionType == first_hit.line.connector.ConnectionType)       // Don't connect to the same type
                                        {
                                            //  Now join those two lines by creating a short link between the free connectors of
                                            //  the horizontal line that crosses the horizontal level of the free connector...
                                            //  And put this selected component 'on top of' this link...
                                            if (!first_hit.line.SplitAtComponent(this, comp, con1, con2, first_hit._fe11_, second_hit._fe11_, color, thickness, style))
                                                break;
                                            // SplitAtComponent receives the segment index of each
                                            // hit. A failed split has already broken out without
                                            // setting ret. A success is recorded and then breaks,
                                            // ending the segment scan for this group.
                                            ret = true;
                                            //  Collect the new lines so we can select them after completion of this code...
                                            if (cons == null)
                                                cons = new List<JoinedConnection>();
                                            cons.Add(new JoinedConnection()
                                            {
                                                con1 = con1,
                                                con2 = con2,
                                                line = first_hit.line
                                            });
                                            break;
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
            // This stage runs even if the join stage threw.
            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
            {
                try
                {
                    //  If a fluid pipe connector is linked to an open "LineEnd" component, then
                    //  steal the connection and eliminate the "LineEnd" component and its line...
                    List<FTConnector> tri_cons = new List<FTConnector>();
                    // Removals are deferred to a separate list so this.Components is not changed
                    // while it is being enumerated.
                    List<FTComponent> del_comps = new List<FTComponent>();
                    foreach (FTComponent tri in this.Components)
                    {
                        if (tri.GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected)
                            continue;
                        foreach (FTConnector con1 in tri.GetAllConnectors(tri_cons))
                        {
                            if (con1.connection == null)
                            {
                                List<FTConnector> cons1 = con1._f3aab_(this.Components);
                                // Only when _f3aab_ returns exactly two connectors is the first
                                // one checked. It must have the same type and belong to an
                                // unselected LineEnd.
                                if (cons1 != null && cons1.Count == 2)
                                {
                                    FTConnector con2 = cons1[0];
                                    if (con1.ConnectionType == con2.ConnectionType && (con2.component.ClassType == FTObject.ObjectType.LineEnd))
                                    {
                                        //  Found an open line end that is inline with a connector...
                                        //  Delete the open line end and its line, and use its other connector...
                                        if (con2.component.GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected)
                                        {
                                            // The LineEnd's partner connector and con1 are
                                            // connected to each other in both directions,
                                            // bypassing the LineEnd. Its connector's line is
                                            // cleared, and the LineEnd is queued for deletion.
                                            FTConnector other = con2.connection;
                                            other.connection = con1;
                                            con1.connection = other;
                                            con2.line = null;
                                            del_comps.Add(con2.component);
                                            ret = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (ret)
                    {
                        // ret is true whenever a LineEnd was queued, so every queued component is
                        // removed here.
                        foreach (FTComponent del_comp in del_comps)
                            this.Components.Remove(del_comp);
                    }
                }
                catch
                {
                }
            }
            return ret;
        }

        /// <summary>
        /// Under a lock on this circuit, a term on this page with exactly two connected connectors
        /// has them joined by _f3304_. Then every component from GetAllRelatedComponents and term
        /// itself are removed. Any other case, or an exception, returns false.
        /// </summary>
        public bool JoinTerminalStrip(FTComponent term)
        {
            try
            {
                lock (this)
                {
                    if (this.Components.Contains(term))      // Is this terminal strip on the current page?
                    {
                        //  Join the two in-line terminal strips together, delete the joining line and the clicked terminal strip.
                        List<FTConnector> free_cons = term.GetConnectedConnectors();
                        if (free_cons.Count == 2)
                        {
                            FTConnector con_a = free_cons[0];
                            FTConnector con_b = free_cons[1];
                            if (term._f3304_(con_a, con_b))  // Join the two connectors together.
                            {
                                List<FTComponent> lines = term.GetAllRelatedComponents();
                                foreach (FTComponent comp in lines)
                                    this.Components.Remove(comp);
                                this.Components.Remove(term);
                                return true;
                            }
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
        /// Rejects a non-horizontal target segment. It then picks the triangle's connectors whose
        /// GetLineDirection is 4 and 6, the last match of each winning, and joins them with
        /// _f3304_. The triangle is recentred at new_center, its connected lines are normalised,
        /// and the line is split at the given segment using the line's own colour, thickness and
        /// style.
        /// </summary>
        public bool MoveTriangle(FTComponent tri, PointD new_center, FTLine line, int segment)
        {
            try
            {
                lock (this)
                {
                    //  Reposition the two triangle terminations on this line
                    if (!line._f354b_(segment).IsHorizontal)
                        return false;
                    if (this.Components.Contains(tri))      // Is this component on the current page?
                    {
                        List<FTConnector> free_cons = tri.GetConnectedConnectors();
                        // At least two connected connectors are needed, but the join also needs
                        // one of each direction value.
                        if (free_cons.Count > 1)
                        {
                            FTConnector con_a = null;
                            FTConnector con_b = null;
                            foreach (FTConnector con in free_cons)
                            {
                                if (con.GetLineDirection() == 4)
                                    con_a = con;
                                else if (con.GetLineDirection() == 6)
                                    con_b = con;
                            }
                            if (con_a != null && con_b != null && tri._f3304_(con_a, con_b))  // Join the two connectors together.
                            {
                                // The origin is the requested centre minus half the extent.
                                // Example: centre (100,40) with extent 20 by 10 gives origin
                                // (90,35).
                                tri.GraphProps.origin = new PointD(new_center.X - tri.GraphProps.extent.Width / 2,
                                                new_center.Y - tri.GraphProps.extent.Height / 2);
                                //  Stretch the lines connected to the specified triangle...
                                foreach (FTConnector tri_con in free_cons)
                                {
                                    // The connector's own line is normalised if it has one;
                                    // otherwise the partner connector's line is.
                                    if (tri_con.line != null) tri_con.line.NormaliseRoute();
                                    else if (tri_con.connection != null && tri_con.connection.line != null) tri_con.connection.line.NormaliseRoute();
                                }
                                return line.SplitAtComponent(this, tri, con_a, con_b, segment, segment, line.GraphProps.color,
                                    line.GraphProps.thickness, line.GraphProps.style);
                            }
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
        /// Recomputes _f2a58_ from the project's profile when prj._f4381_ is set, from the global
        /// table when it holds _f2ecc_ as a key, or sets it to null. Returns whether the text
        /// changed. Example: with neither source usable and an earlier non-null text, it returns
        /// true. Exceptions return false.
        /// </summary>
        public bool UpdateTranslation(SharedResources.LanguageTable translations, FTProject prj)
        {
            try
            {
                string old_translation = _f2a58_;

                if (prj != null && prj._f4381_)
                {
                    // Decode using the profile file...
                    _f2a58_ = FTTreeNode.TranslateNodeText(prj, _f2ecc_, translations);
                }
                else if (!string.IsNullOrEmpty(_f2ecc_) && translations != null && translations.id_texts.ContainsKey(_f2ecc_))
                {
                    // Use the global language file...
                    _f2a58_ = translations.id_texts[_f2ecc_];
                }
                else
                {
                    _f2a58_ = null;
                }
                return old_translation != _f2a58_;
            }
            catch
            {
            }
            return false;
        }

        public string description
        {
            get
            {
                try
                {
                    // Uses _f2ecc_ when it is non-empty, otherwise the file name without folder or
                    // extension. If that throws, the raw file_name is returned.
                    return _f2ecc_ != null && _f2ecc_.Length > 0 ? _f2ecc_ : Path.GetFileNameWithoutExtension(file_name);
                }
                catch
                {
                    return file_name;
                }
            }
            // Setting the description also overwrites the translated text, so DisplayName shows
            // the new text until UpdateTranslation runs.
            set { _f2ecc_ = value; _f2a58_ = value; }
        }

        //  This is the display name used for Master Page navigation...
        public string DisplayName
        {
            get
            {
                // When _f2db1_ is set, the name is the TransProg text of _f2ecc_. Otherwise it is
                // the translated text with tabs trimmed from both ends, or the description when
                // there is no translated text. It is prefixed by _f2e30_ and two spaces. Example:
                // "3" and "Pump" give "3  Pump".
                if (this._f2db1_)
                    return SharedResources.TransProg(_f2ecc_);
                string name = !string.IsNullOrEmpty(_f2a58_) ? _f2a58_.Trim(new char[] { '\t' }) : description;
                if (!string.IsNullOrEmpty(_f2e30_))
                    name = _f2e30_ + "  " + name;
                return name;
            }
        }

        //  A unique key that can be used for a description in another language...
        public string TranslationKey
        {
            get
            {
                // _f2e30_ takes precedence over the description. An empty string is returned when
                // both are empty.
                if (!string.IsNullOrEmpty(_f2e30_))
                    return _f2e30_;
                if (!string.IsNullOrEmpty(description))
                    return description;
                return "";
            }
        }

        public string password
        {
            get
            {
                return _f2ed3_;
            }
            set
            {
                // While the current value equals SharedResources._f33c0_, assignments are ignored.
                if (this.password != SharedResources._f33c0_)
                    _f2ed3_ = value;
            }
        }

        public bool IsBaseCircuit   // true if this circuit matches the base circuit, else false
        {
            get
            {
                return string.IsNullOrEmpty(this._f22fb_);
            }
        }

        public double Scale
        {
            get
            {
                // With no component list, the scale reads as 1 and writes are dropped.
                if (this.Components == null) return 1;
                return this.Components.basic_unit;
            }
            set
            {
                if (this.Components != null)
                    this.Components.basic_unit = value;
            }
        }

        /// <summary>
        /// Registers this circuit under its ID, then lets each attribute and component add its own
        /// IDs. Hashtable indexer assignment overwrites, so a repeated ID keeps the last object
        /// registered.
        /// </summary>
        public void CollectObjectIDs(Hashtable ids)
        {
            ids[ID] = this;
            if (this.UserAttributes != null)
            {
                foreach (FTComponent.ComponentAttribute attribute in this.UserAttributes)
                {
                    attribute.CollectObjectIDs(ids, this);
                }
            }
            if (this.Components != null)
            {
                List<FTConnector> cons = new List<FTConnector>();
                foreach (FTComponent comp in this.Components)
                {
                    comp.CollectObjectIDs(ids, this, cons);
                }
            }
        }

        public Hashtable CollectObjectIDs()
        {
            // The table is presized with _f2eca_ before filling.
            Hashtable ht = new Hashtable(_f2eca_);
            CollectObjectIDs(ht);
            return ht;
        }

        /// <summary>
        /// Stage one lets each connected line adjust against rects through _f3553_. Stages two and
        /// three shift line ends, seen from each side of every connection, by the relative movement
        /// of the two connectors. Stage four normalises each line, moves bends off routing
        /// obstacles, normalises again and reapplies rects. Group members are then processed
        /// recursively. rects is only used while it holds fewer than 200 entries.
        /// </summary>
        public void StretchConnectionLines(List<RectangleD> rects, SetStatusTextDelegate set_status, FTComponent comp)
        {
            try
            {
                //  First recompute any offset from terminal strip changes...
                if (rects != null && rects.Count < 200 /* avoid too large a list and memory exceptions */)
                {
                    foreach (FTConnector con in comp.GetAllConnectors())
                    {
                        //  Don't stretch the link lines...
                        if (rects.Count >= 200)  // avoid too large a list and memory exceptions
                            continue;
                        if (con.connection != null && con.line != null && con.line.GraphProps.point != null)
                        {
                            //  Check for vertical or horizontal lines.  Those with a kink must not change...
                            con.line._f3553_(rects);
                        }
                    }
                }
                //  Get all affected lines connected to this component and fix their end coordinate if needed...
                foreach (FTConnector con1 in comp.GetAllConnectors())
                {
                    FTConnector con = con1;
                    if (con.connection != null && con.line != null && con.line.GraphProps.point != null)
                    {
                        //  Compensate for a change in the straight line ends based on the terminal strip spacing and offset values...
                        PointD offset1 = con1.OriginBeforeMove;
                        FTConnector other = con.connection;
                        PointD offset2 = other.OriginBeforeMove;
                        PointD p = con.line.GraphProps.point[con.line.GraphProps.point.Count - 1];
                        // dx is this connector's movement minus the partner's movement. Example:
                        // this connector moved +8 in X and its partner +3, so dx is 5.
                        double dx = -offset1.X + con1.Origin.X - (other.Origin.X - offset2.X);
                        double dy = -offset1.Y + con1.Origin.Y - (other.Origin.Y - offset2.Y);
                        p.Offset(con.Origin);           // Move it to real sheet coordinates.
                        // The end is adjusted only when the line's last point, moved into sheet
                        // coordinates, no longer matches the partner's origin.
                        if (!FTCompare._f3bf1_(p, other.Origin))
                        {
                            con.AdjustLineEnds(con1, dx, dy);
                        }
                    }
                }
                //  Then do the same for the other part of the component's lines...
                foreach (FTConnector other in comp.GetAllConnectors())
                {
                    // This mirrors the previous stage but works from the partner's side, using the
                    // partner connector's line.
                    FTConnector con = other.connection;
                    if (con != null && con.line != null && con.line.GraphProps.point != null)
                    {
                        PointD offset1 = other.OriginBeforeMove;
                        PointD offset2 = con.OriginBeforeMove;
                        PointD p = con.line.GraphProps.point[con.line.GraphProps.point.Count - 1];
                        double dx = -offset1.X + other.Origin.X - (con.Origin.X - offset2.X);
                        double dy = -offset1.Y + other.Origin.Y - (con.Origin.Y - offset2.Y);
                        p.Offset(con.Origin);       // Move it to real sheet coordinates.
                        if (!FTCompare._f3bf1_(p, other.Origin))
                        {
                            con.AdjustLineEnds(other, dx, dy);
                        }
                    }
                }
                //  Stretch each connection line to the overall extent of its two connected terminal strips...
                foreach (FTConnector con in comp.GetAllConnectors())
                {
                    if (con.connection != null && con.line != null && con.line.GraphProps.point != null)
                    {
                        con.line.NormaliseRoute();
                        // Components without _f397e_ pass 0 as the parent ID when routing
                        // obstacles are collected.
                        long parent_id = comp._f397e_ == null ? 0 : comp._f397e_.ID;
                        List<RectangleD> obstacles = this.CollectRoutingObstacles(con, false, false, parent_id);
                        con.MoveBendsOffObstacles(set_status, obstacles);
                        con.line.NormaliseRoute();     // stretch it after moving the connections

                        if (rects != null && rects.Count < 200)  // avoid too large a list and memory exceptions
                        {
                            con.line._f3553_(rects);
                        }
                    }
                }
                //  Then do it for any child components...
                if (comp.group_members != null && comp.group_members.Count > 0)
                {
                    foreach (FTComponent comp1 in comp.group_members)
                    {
                        StretchConnectionLines(rects, set_status, comp1);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Clears both dictionaries, then records each visible connector's origin and groups the
        /// connector by column index Math.Round(X / 16). Math.Round rounds halves to even, so X 8
        /// gives column 0 while X 24 and X 40 both give 2. Adding a connector twice throws, which
        /// ends collection with both dictionaries partly filled.
        /// </summary>
        public static void CollectConnectorColumns(FTCircuit.ComponentList<FTComponent> Components, ref Dictionary<int, List<FTConnector>> con_cols,
                                ref Dictionary<FTConnector, PointD> con_origins)
        {
            try
            {
                con_cols.Clear();
                con_origins.Clear();
                List<FTConnector> cons = new List<FTConnector>();
                foreach (FTComponent comp in Components)
                {
                    foreach (FTConnector con in comp.GetAllConnectors(cons))
                    {
                        if (con.GraphProps.visible)
                        {
                            PointD p = con.Origin;
                            con_origins.Add(con, p);
                            //  Assume all horizontal lines have one of the following 8x16 columns...
                            //  EU terminals: 0, 16, 32, 48, 64, 80,....
                            //  US terminals: 8, 24, 40, 56, 72, 88,....
                            int column = (int)Math.Round((p.X / 16));
                            if (con_cols.ContainsKey(column))
                                con_cols[column].Add(con);
                            else
                                con_cols[column] = new List<FTConnector>() { con };
                        }
                    }
                }
            }
            catch
            {
            }
        }

        //  Centralize the management of layer numbers so Master Page navigation still works when no project exists
        public FTCircuit.DrawingLayerSet GetDrawingLayers(FTProject prj)
        {
            // Page layers are used unless layer colours are enabled. Those come from the page's
            // tree node, or from the shared default when there is no project, tree or node.
            if (!this.DrawingLayers.useLayerColors) return this.DrawingLayers;
            if (prj == null || prj.circuit_tree == null) return SharedResources._f2584_;
            FTTreeNode page = prj.circuit_tree.FindFolderAndIndex(this);
            if (page == null) return SharedResources._f2584_;
            return page._f4343_;
        }

        public string GetDrawingLayerName(FTProject prj)
        {
            // When _f2dcf_ is not set, the page's own name is used; otherwise the tree node's,
            // falling back to the shared name.
            if (!this._f2dcf_) return this._f22f9_;
            if (prj == null || prj.circuit_tree == null) return SharedResources._f22f9_;
            FTTreeNode page = prj.circuit_tree.FindFolderAndIndex(this);
            if (page == null) return SharedResources._f22f9_;
            return page._f4344_;
        }

        public bool GetPartNumbersVisible(FTProject prj)
        {
            // Follows the same fallback chain as the layer name, using _f2585_ and the node's
            // _f4345_.
            if (!this._f2dcf_) return this._f2585_;
            if (prj == null || prj.circuit_tree == null) return SharedResources._f2585_;
            FTTreeNode page = prj.circuit_tree.FindFolderAndIndex(this);
            if (page == null) return SharedResources._f2585_;
            return page._f4345_;
        }

        public string GetDesignationFormatString(FTProject prj, FTComponent.DesignatingSystem system)
        {
            DesignationFormat page_designation_format = this.GetDesignationFormat(prj);
            // Unlike GetNewDesignation, systems other than Fluidic and Electric map to the general
            // format here.
            if (system == FTComponent.DesignatingSystem.Fluidic)
                return page_designation_format.fluidic;
            else if (system == FTComponent.DesignatingSystem.Electric)
                return page_designation_format.electric;
            else
                return page_designation_format.general;
        }

        public FTTreeNode GetInheritedFormatPage(FTProject prj)
        {
            // Returns null unless the format is inherited and a tree node is found; that node then
            // locates the format node.
            if (!this.designation_format.inherit) return null;
            if (prj == null || prj.circuit_tree == null) return null;
            FTTreeNode page = prj.circuit_tree.FindFolderAndIndex(this);
            if (page == null) return null;
            return page.FindDesignationFormatNode();
        }

        public DesignationFormat GetDesignationFormat(FTProject prj)
        {
            if (!this.designation_format.inherit) return this.designation_format;
            // A format that is inherited but cannot be resolved yields a fresh
            // DesignationFormat(true).
            if (prj == null || prj.circuit_tree == null) return new DesignationFormat(true);
            FTTreeNode page = prj.circuit_tree.FindFolderAndIndex(this);
            if (page == null) return new DesignationFormat(true);
            return page._f4346_;
        }
    }
}
