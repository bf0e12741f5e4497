/*
 * Lays out the graphics of circuit components. PreGraph sets each component's bounding box from
 * its real extent. Graph works only on BINARY_SIGNAL components and holds FTProject.syncRoot for
 * the whole pass. For each one it resets every connector offset to zero and then, from the
 * buffer_style and the side the connected point lies on, pushes the offset out by 6 units and
 * builds short stub or arrow line primitives. When an offset moves, the attached wire is shifted
 * to follow, and layer 0 is rewritten only when the new primitives differ from the stored ones.
 * Both passes return null as soon as the background worker asks to cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace GalriVia
{
    public partial class FTCircuit
    {
        #region Texts
        /// <summary>
        /// Fires when name holds the two-character escape backslash-n or text already has several
        /// entries. It replaces text with the lines of name and resizes the fontname and size
        /// arrays to one entry per line. Returns true only in that case; any exception is swallowed
        /// and gives false.
        /// </summary>
        private static bool split_if_multi_lines(FTComponent comp, ref string[] text, string name)
        {
            try
            {
                // With text holding several entries but name holding no newline, the split yields
                // one element, so text shrinks to that single entry.
                if (name.Contains("\\n") || text.Length > 1)
                {
                    // The escaped sequence becomes a real newline first, so "A\\nB" splits into
                    // ["A", "B"].
                    string[] splitted = name.Replace("\\n", "\n").Split("\n".ToCharArray());
                    text = splitted;

                    // store font name
                    string fontName = comp.GraphProps.text_box.fontname[0];
                    // Every line gets a copy of the first font name, so for two lines with font f
                    // the array becomes [f, f]. Any other entries that were there before are
                    // dropped.
                    string[] fontnames = new string[splitted.Length];
                    for (int i = 0; i < splitted.Length; i++)
                    {
                        fontnames[i] = fontName;
                    }
                    comp.GraphProps.text_box.fontname = fontnames;

                    // store font size
                    long fontSize = comp.GraphProps.text_box.size[0];
                    // Font sizes follow the same rule: each line copies size[0].
                    long[] fontsizes = new long[splitted.Length];
                    for (int i = 0; i < splitted.Length; i++)
                    {
                        fontsizes[i] = fontSize;
                    }
                    comp.GraphProps.text_box.size = fontsizes;

                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
        #endregion

        #region Labels
        private static string label_prefix(FTCircuit ref_circ, FTProject prj, FTComponent c, FTCircuit c_circ, string label)
        {
            // The object casts force a reference comparison. A component in the reference circuit,
            // or one with no circuit, keeps its bare label.
            if (c_circ == null || (object)c_circ == (object)ref_circ) return label;
            // Labels from other circuits get that circuit's position in the project list as a
            // prefix, so index 2 and label "X" give "2.X".
            return System.Array.IndexOf(prj.GetAllCircuits(), c_circ) + "." + label;
        }
        #endregion

        public static ComponentList<FTComponent> PreGraph(ComponentList<FTComponent> comps, System.ComponentModel.BackgroundWorker _bw)
        {
            // This first loop only polls for cancellation, so a cancel here returns null before
            // any bounding box has been touched.
            foreach (FTComponent c in comps)
            {
                // (the binary gates this pass graphed first in another version have no counterpart in this model)
                if (_bw != null && _bw.CancellationPending)
                    return null;
            }
            // All seven extent flags are switched on for the extent measurement.
            FTComponent.ComponentGraphics.LayerInfo.ExtentOptions data
                = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);

            // Cancellation is checked after each component. A cancel part way through leaves the
            // earlier components updated and still returns null.
            foreach (FTComponent c in comps)
            {
                c.GraphProps.SetBoundingBox(c.GraphProps.GetRealExtent(data));
                if (_bw != null && _bw.CancellationPending)
                    return null;
            }
            return comps;
        }

        /// <summary>
        /// Both intervals are first put in low-high order, so endpoint order does not matter. They
        /// count as overlapping only when they share more than 3 units. With [0,10] and [8,20], 10
        /// &lt;= 8+3, so the result is false. With [0,10] and [5,20], neither test holds, so the
        /// result is true.
        /// </summary>
        private static bool intersects(double p1, double p2, double q1, double q2)
        {
            double a1 = p1 < p2 ? p1 : p2;
            double a2 = p1 > p2 ? p1 : p2;
            double b1 = q1 < q2 ? q1 : q2;
            double b2 = q1 > q2 ? q1 : q2;
            if (a2 <= b1 + 3 || a1 >= b2 - 3)
                return false;
            return true;
        }

        /// <summary>
        /// Appends one thin black line, 12 units long, through the component origin, with an arrow
        /// cap on its end point. INTL draws from (6,0) to (-6,0), INTR the reverse, INTT from (0,6)
        /// to (0,-6), and INTB the reverse. Callers in this file pass only these four styles.
        /// </summary>
        private static void _create_line(List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> prim, FTComponent.ComponentGraphics.TriConStyle style)
        {
            double x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            if (style == FTComponent.ComponentGraphics.TriConStyle.INTL)
                { x1 = 6; x2 = -6; }
            if (style == FTComponent.ComponentGraphics.TriConStyle.INTR)
                { x1 = -6; x2 = 6; }
            if (style == FTComponent.ComponentGraphics.TriConStyle.INTT)
                { y1 = 6; y2 = -6; }
            if (style == FTComponent.ComponentGraphics.TriConStyle.INTB)
                { y1 = -6; y2 = 6; }

            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive s;

            s = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
            s.AddLine(x1, y1, x2, y2, SharedResources.LineWidthThin, Color.Black,
                LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_ARROW3);
            prim.Add(s);
            return;
        }

        /// <summary>
        /// The changed flag is set only when some connector offset moves. An exception in one
        /// component is swallowed so the rest are still processed. The input list is returned, or
        /// null on cancellation.
        /// </summary>
        public static ComponentList<FTComponent> Graph(
            ComponentList<FTComponent> comps, out bool changed,
            System.ComponentModel.BackgroundWorker _bw)
        {
            changed = false;
            // One primitive list is reused for every component and cleared before each use.
            List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> prims
                = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>(2);
            try
            {
                // Offsets, wire points and layers are all edited while this project-wide lock is
                // held.
                lock (FTProject.syncRoot)
                {
                    // One relations list is created for the pass and passed to every
                    // GetAllConnectors call.
                    List<FTConnector> relations = new List<FTConnector>();
                    foreach (FTComponent c in comps)
                    {
                        // Returning from inside the lock statement still releases the lock.
                        if (_bw != null && _bw.CancellationPending)
                            return null;
                        try
                        {
                            // BINARY_SIGNALs are treated differently
                            if (c.Type != FTObject.ObjectType.BINARY_SIGNAL)
                                continue;
                            // Cleared here so one component's primitives never carry over to the
                            // next.
                            prims.Clear();

                            // If no layers found
                            if (c.GraphProps.Layers.Length < 1)
                            { c.GraphProps.AddLayer("default"); }

                            // get connections
                            foreach (FTConnector connector in c.GetAllConnectors(relations))
                            {
                                // store default positions
                                int xo = (int)Math.Round(c.GraphProps.center.X);
                                // The component centre is rounded to whole units before it is
                                // compared with the rounded connector position.
                                int yo = (int)Math.Round(c.GraphProps.center.Y);

                                // The offset is replaced by a fresh zero point, so oldOffset keeps
                                // the previous value for the change test further down.
                                PointD oldOffset = connector.GraphProps.offset;
                                connector.GraphProps.offset = new PointD(0, 0);
                                FTComponent.ComponentGraphics.TriConStyle style
                                    = c.GraphProps.buffer_style;

                                // An unconnected connector keeps its zero offset. It counts as a
                                // change only if its old offset was not zero. The four INT styles
                                // still get their arrow line.
                                if (connector.connection == null)
                                {
                                    if (!FTCompare.AreEqual(oldOffset, connector.GraphProps.offset))
                                    {
                                        changed = c.changed = true;
                                    }

                                    // If intermediate node
                                    if (style == FTComponent.ComponentGraphics.TriConStyle.INTL
                                     || style == FTComponent.ComponentGraphics.TriConStyle.INTR
                                     || style == FTComponent.ComponentGraphics.TriConStyle.INTT
                                     || style == FTComponent.ComponentGraphics.TriConStyle.INTB)
                                    {
                                        _create_line(prims, style);
                                    }
                                }
                                else
                                {
                                    // The position of the connected point is rounded in the same
                                    // way as the centre.
                                    PointD p = connector._get_pos();
                                    int xg0 = (int)Math.Round(p.X);
                                    int yg0 = (int)Math.Round(p.Y);

                                    // Adjustment happens only when the connected point, plus the
                                    // old offset, lies more than 6 units from the centre on either
                                    // axis. With xo=100 and old offset 0, xg0=90 gives 10 and is
                                    // adjusted, while xg0=96 gives 4 and leaves the offset at zero
                                    // with no stub.
                                    if (Math.Abs(xg0 + oldOffset.X - xo) > 6
                                        || Math.Abs(yg0 + oldOffset.Y - yo) > 6)
                                    {
                                        // These are the stub line's end points relative to the
                                        // centre. They stay zero unless a style and side below
                                        // match.
                                        double x11 = 0, y11 = 0, x22 = 0, y22 = 0;
                                        // The next eight styles each react to only one horizontal
                                        // side. A match sets the X offset to ±6 and a stub from
                                        // (0,±6) to (±6,0). For example, SNW with the connection
                                        // to the left gives offset X=-6 and a stub from (0,6) to
                                        // (-6,0). A connection on the other side leaves everything
                                        // at zero.
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.SNW && xg0 < xo)
                                        {
                                            connector.GraphProps.offset.X = -6;
                                            y11 = 6; x22 = -6;
                                        }
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.SNE && xg0 > xo)
                                        {
                                            connector.GraphProps.offset.X = 6;
                                            y11 = 6; x22 = 6;
                                        }
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.SWE && xg0 > xo)
                                        {
                                            connector.GraphProps.offset.X = 6;
                                            y11 = 6; x22 = 6;
                                        }
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.SEW && xg0 < xo)
                                        {
                                            connector.GraphProps.offset.X = -6;
                                            y11 = 6; x22 = -6;
                                        }
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.NSW && xg0 < xo)
                                        {
                                            connector.GraphProps.offset.X = -6;
                                            y11 = -6; x22 = -6;
                                        }
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.NSE && xg0 > xo)
                                        {
                                            connector.GraphProps.offset.X = 6;
                                            y11 = -6; x22 = 6;
                                        }
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.NWE && xg0 > xo)
                                        {
                                            connector.GraphProps.offset.X = 6;
                                            y11 = -6; x22 = 6;
                                        }
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.NEW && xg0 < xo)
                                        {
                                            connector.GraphProps.offset.X = -6;
                                            y11 = -6; x22 = -6;
                                        }
                                        // These eight styles mirror the ones above on the vertical
                                        // axis. WES with the connection below the centre (yg0 >
                                        // yo) gives offset Y=6 and a stub from (-6,0) to (0,6).
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.WES && yg0 > yo)
                                        {
                                            connector.GraphProps.offset.Y = 6;
                                            x11 = -6; y22 = 6;
                                        }
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.WEN && yg0 < yo)
                                        {
                                            connector.GraphProps.offset.Y = -6;
                                            x11 = -6; y22 = -6;
                                        }
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.WSN && yg0 < yo)
                                        {
                                            connector.GraphProps.offset.Y = -6;
                                            x11 = -6; y22 = -6;
                                        }
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.WNS && yg0 > yo)
                                        {
                                            connector.GraphProps.offset.Y = 6;
                                            x11 = -6; y22 = 6;
                                        }
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.EWS && yg0 > yo)
                                        {
                                            connector.GraphProps.offset.Y = 6;
                                            x11 = 6; y22 = 6;
                                        }
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.EWN && yg0 < yo)
                                        {
                                            connector.GraphProps.offset.Y = -6;
                                            x11 = 6; y22 = -6;
                                        }
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.ESN && yg0 < yo)
                                        {
                                            connector.GraphProps.offset.Y = -6;
                                            x11 = 6; y22 = -6;
                                        }
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.ENS && yg0 > yo)
                                        {
                                            connector.GraphProps.offset.Y = 6;
                                            x11 = 6; y22 = 6;
                                        }
                                        // INT styles move the offset toward whichever side the
                                        // connected point lies on, but they leave the stub
                                        // coordinates at zero. That sends them to the arrow branch
                                        // further down. When xg0 equals xo the offset stays zero.
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.INTL
                                            || style == FTComponent.ComponentGraphics.TriConStyle.INTR)
                                        {
                                            if (xg0 < xo) connector.GraphProps.offset.X = -6;
                                        }
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.INTL
                                            || style == FTComponent.ComponentGraphics.TriConStyle.INTR)
                                        {
                                            if (xg0 > xo) connector.GraphProps.offset.X = 6;
                                        }
                                        // The vertical INT styles follow the same rule on Y.
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.INTT
                                            || style == FTComponent.ComponentGraphics.TriConStyle.INTB)
                                        {
                                            if (yg0 < yo) connector.GraphProps.offset.Y = -6;
                                        }
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.INTT
                                            || style == FTComponent.ComponentGraphics.TriConStyle.INTB)
                                        {
                                            if (yg0 > yo) connector.GraphProps.offset.Y = 6;
                                        }
                                        // BRS sets the X offset by side and the Y offset to 6
                                        // whenever yg0 differs from yo, so both axes can move at
                                        // once. The stub runs from (±6,0) to (0,6). If xg0 equals
                                        // xo, no stub coordinate is set.
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.BRS)
                                        {
                                            if (xg0 < xo) { connector.GraphProps.offset.X = -6; x11 = -6; y22 = 6; }
                                            if (xg0 > xo) { connector.GraphProps.offset.X = 6; x11 = 6; y22 = 6; }
                                            if (yg0 > yo || yg0 < yo) connector.GraphProps.offset.Y = 6;
                                        }
                                        // BRN is BRS with the Y offset and stub end at -6.
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.BRN)
                                        {
                                            if (xg0 < xo) { connector.GraphProps.offset.X = -6; x11 = -6; y22 = -6; }
                                            if (xg0 > xo) { connector.GraphProps.offset.X = 6; x11 = 6; y22 = -6; }
                                            if (yg0 > yo || yg0 < yo) connector.GraphProps.offset.Y = -6;
                                        }
                                        // BRE swaps the axes: the Y offset and stub start follow
                                        // the vertical side, and the X offset becomes 6 whenever
                                        // xg0 differs from xo.
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.BRE)
                                        {
                                            if (yg0 < yo) { connector.GraphProps.offset.Y = -6; y11 = -6; x22 = 6; }
                                            if (yg0 > yo) { connector.GraphProps.offset.Y = 6; y11 = 6; x22 = 6; }
                                            if (xg0 > xo || xg0 < xo) connector.GraphProps.offset.X = 6;
                                        }
                                        // BRW is BRE with the X offset and stub end at -6.
                                        if (style == FTComponent.ComponentGraphics.TriConStyle.BRW)
                                        {
                                            if (yg0 < yo) { connector.GraphProps.offset.Y = -6; y11 = -6; x22 = -6; }
                                            if (yg0 > yo) { connector.GraphProps.offset.Y = 6; y11 = 6; x22 = -6; }
                                            if (xg0 > xo || xg0 < xo) connector.GraphProps.offset.X = -6;
                                        }
                                        // A plain stub with no end caps is added only if some
                                        // coordinate was set. Otherwise the INT styles fall
                                        // through to the arrow line.
                                        if (!FTCompare.IsZero(x11) || !FTCompare.IsZero(y11) || !FTCompare.IsZero(x22) || !FTCompare.IsZero(y22))
                                        {
                                            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive s;
                                            s = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                                            s.AddLine(x11, y11, x22, y22, SharedResources.LineWidthThin, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                            prims.Add(s);
                                        }
                                        else if (style == FTComponent.ComponentGraphics.TriConStyle.INTL
                                            || style == FTComponent.ComponentGraphics.TriConStyle.INTR
                                            || style == FTComponent.ComponentGraphics.TriConStyle.INTT
                                            || style == FTComponent.ComponentGraphics.TriConStyle.INTB)
                                        {
                                            _create_line(prims, style);
                                        }
                                    }

                                    // update connection if it is changed
                                    if (!FTCompare.AreEqual(oldOffset, connector.GraphProps.offset))
                                    {
                                        double difx = oldOffset.X - connector.GraphProps.offset.X;
                                        double dify = oldOffset.Y - connector.GraphProps.offset.Y;

                                        // On the connector's own line, every point from index 1 on
                                        // is shifted by the difference and the first point is left
                                        // where it is. _reset_linepos is called after the points
                                        // are edited.
                                        if (connector.line != null)
                                        {
                                            for (int i = 1; i < connector.line.GraphProps.point.Count; i++)
                                            {
                                                connector.line.GraphProps.point[i] = new PointD(
                                                    connector.line.GraphProps.point[i].X + difx,
                                                    connector.line.GraphProps.point[i].Y + dify);
                                            }
                                            connector.line._reset_linepos();
                                        }
                                        else
                                        {
                                            // Without its own line, the connector edits the
                                            // connected partner's line instead. Only the last
                                            // point moves, and by the opposite sign: with difx=6
                                            // its X drops by 6.
                                            int __idx = connector.connection.line.GraphProps.point.Count - 1;
                                            connector.connection.line.GraphProps.point[__idx] = new PointD(
                                                connector.connection.line.GraphProps.point[__idx].X - difx,
                                                connector.connection.line.GraphProps.point[__idx].Y - dify);
                                            connector.connection.line._reset_linepos();
                                        }
                                        // Both the pass flag and the component's own flag are set,
                                        // because a wire was moved.
                                        changed = c.changed = true;
                                    }
                                }
                            }

                            // check if c changed or not
                            {
                                // The new primitives are compared with layer 0 by count and then
                                // one by one. Only a difference rewrites the layer (or clears it
                                // when the list is empty) and calls SetRegion. A difference in
                                // primitives alone does not set changed or c.changed. Layer 0 is
                                // used because AddLayer was called earlier when the component had
                                // no layers.
                                bool changed2 = false;
                                if (prims.Count != c.GraphProps.Layers[0].get_prim_count)
                                {
                                    changed2 = true;
                                }
                                else
                                {
                                    for (int i = 0; i < prims.Count; i++)
                                    {
                                        if (!FTCompare.AreEqual(
                                            prims[i],
                                            c.GraphProps.Layers[0].prim[i]))
                                        {
                                            changed2 = true;
                                            break;
                                        }
                                    }
                                }
                                if (changed2)
                                {
                                    if (prims.Count > 0)
                                        c.GraphProps.Layers[0].SetPrimitives(prims);
                                    else
                                        c.GraphProps.Layers[0].ClearPrimitives();
                                    c.SetRegion();
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
            catch { }
            // The components are returned even when exceptions were swallowed along the way, so a
            // true changed flag may cover only part of the list.
            return comps;
        }
    }
}
