/*
 * Finds the points where wires in a circuit cross and keeps cable components in step with the
 * wires drawn through them. FindWireCrossings sorts line segments into 100-unit grid cells and
 * tests only pairs that share a cell. It then fills four caller-owned dictionaries: two keyed by Y
 * and two keyed by X, each built from a differently sorted copy of the crossings. The main _f3225_
 * overload first gathers references and object IDs and maps cable components to designation data.
 * It then syncs cable-map tables and, for each cable, rebuilds its tick marks, wire list and wire
 * labels. Finally it hands the lines that crossed a cable to ResolveWireTargets and appends any
 * new label components. _f3216_ and _f3225_ report changes through a ref bool that they only ever
 * set to true, and both stop early when the BackgroundWorker asks to cancel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Caching;
using System.Linq;

namespace GalriVia
{
	public partial class FTCircuit
	{
        /// <summary>
        /// Returns true only when at least one crossing was kept. When nothing is found, or when
        /// any exception is thrown, all four dictionaries are set to null and it returns false.
        /// Dictionaries passed in non-null are appended to, not replaced. Allocation checks only
        /// rowsTopLeft, so callers should pass all four as null or all four as non-null.
        /// hasDirectLines is only ever set to true here, never reset.
        /// </summary>
        public bool FindWireCrossings(long scope, ref Dictionary<int, List<Point>> rowsTopLeft,
            ref Dictionary<int, List<Point>> rowsBottomLeft, ref Dictionary<int, List<Point>> columnsAscending,
            ref Dictionary<int, List<Point>> columnsDescending, ref bool hasDirectLines)
        {
            try
            {
                List<Point> list = new List<Point>();           // intersection points

                // collect all lines throughout the circuit components, put in grid buckets
                Dictionary<Point, List<Line>> lines = new Dictionary<Point, List<Line>>();

                // One list instance is handed to GetAllConnectors for every component in the loop.
                List<FTConnector> all_conn = new List<FTConnector>();

                foreach (FTComponent comp in Components)
                {
                    // Only components for which _feca_ returns true for the given scope contribute
                    // lines.
                    if (_feca_(comp, scope))
                    {
                        foreach (FTConnector conn in comp.GetAllConnectors(all_conn))
                        {
                            if (conn.line != null)
                            {
                                // With _f3525_ set, the line is treated as one straight line from
                                // this connector's center to its connection's center, and its
                                // stored points are not used.
                                if (conn.line.GraphProps._f3525_)
                                {
                                    hasDirectLines = true;
                                    // last part of interconnection - line directly from origin point to another connector
                                    Line line = new SegmentD(conn.Center, conn.connection.Center)._f3327_();
                                    // The bounding box of the line picks which grid cells it is
                                    // stored in. This box is not shrunk, unlike the segment case
                                    // below.
                                    int l, t, b, r;
                                    l = Math.Min(line.p1.X, line.p2.X);
                                    r = Math.Max(line.p1.X, line.p2.X);
                                    t = Math.Min(line.p1.Y, line.p2.Y);
                                    b = Math.Max(line.p1.Y, line.p2.Y);
                                    // Cell index is the coordinate divided by 100 with integer
                                    // division. For example, a line from (150,30) to (420,260)
                                    // spans x cells 1..4 and y cells 0..2, so it is added to 12
                                    // cells. Because division truncates toward zero, cell 0 covers
                                    // coordinates -99 through 99.
                                    for (int x = l / 100; x <= r / 100; x++)
                                    {
                                        for (int y = t / 100; y <= b / 100; y++)
                                        {
                                            Point area = new Point(x, y);
                                            if (!(lines.ContainsKey(area)))
                                            {
                                                lines.Add(area, new List<Line>());
                                            }
                                            lines[area].Add(line);
                                        }
                                    }
                                }
                                else
                                {
                                    // Walks segments by index, starting at 1 and stopping before
                                    // _f3540_, and fetches each one through _f354b_.
                                    for (int i = 1; i < conn.line._f3540_; i++)
                                    {
                                        // for each line segment create exact rect
                                        SegmentD seg = conn.line._f354b_(i);
                                        SegmentD rect = new SegmentD(seg.p1, seg.p2);

                                        // After converting to an integer Line, a segment whose
                                        // endpoints coincide has no extent on either axis and is
                                        // skipped.
                                        Line line = rect._f3327_();
                                        int x_diff = Math.Abs(line.p1.X - line.p2.X);
                                        int y_diff = Math.Abs(line.p1.Y - line.p2.Y);
                                        if (x_diff > 0 || y_diff > 0)
                                        {
                                            int l, t, b, r;
                                            l = Math.Min(line.p1.X, line.p2.X);
                                            r = Math.Max(line.p1.X, line.p2.X);
                                            t = Math.Min(line.p1.Y, line.p2.Y);
                                            b = Math.Max(line.p1.Y, line.p2.Y);

                                            // prevent adjacent vertical and horizontal lines from intersecting at the edges
                                            if (x_diff > 0)
                                            {
                                                // Shrinking by 2 on each axis that has extent pulls
                                                // the ends away from corners. For example, a
                                                // horizontal run 100..300 becomes 102..298, so it no
                                                // longer touches a vertical run that starts at
                                                // x=100.
                                                l += 2;
                                                r -= 2;
                                            }
                                            if (y_diff > 0)
                                            {
                                                t += 2;
                                                b -= 2;
                                            }

                                            // Rebuilds the line from the shrunk box while keeping
                                            // its slope direction. If X and Y change in the same
                                            // direction, it runs (l,t) to (r,b); otherwise it runs
                                            // (l,b) to (r,t). For example, (0,0)-(200,200) becomes
                                            // (2,2)-(198,198), and (0,200)-(200,0) becomes
                                            // (2,198)-(198,2).
                                            line = ((line.p1.X < line.p2.X) == (line.p1.Y < line.p2.Y)) ?
                                                new Line(l, t, r, b) : new Line(l, b, r, t);
                                            for (int x = l / 100; x <= r / 100; x++)
                                            {
                                                for (int y = t / 100; y <= b / 100; y++)
                                                {
                                                    Point area = new Point(x, y);
                                                    if (!(lines.ContainsKey(area)))
                                                    {
                                                        lines.Add(area, new List<Line>());
                                                    }
                                                    lines[area].Add(line);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Only lines that share a grid cell are compared, and each unordered pair is
                // tested once per cell. A pair that shares several cells is tested in each of
                // them, so the same point can be added more than once.
                foreach (Point area in lines.Keys)
                {
                    if (lines[area].Count > 1)
                    {
                        for (int i = 0; i < lines[area].Count; i++)
                        {
                            Line line1 = lines[area][i];
                            for (int j = i + 1; j < lines[area].Count; j++)
                            {
                                Line line2 = lines[area][j];
                                // The point returned by FTMath._f391d_ for the two lines is kept
                                // only if it lies inside the bounding boxes of both lines, which
                                // rejects points outside either segment's span.
                                PointD p = FTMath._f391d_(line1, line2);
                                if (p.X >= Math.Min(line1.p1.X, line1.p2.X) &&
                                    p.X <= Math.Max(line1.p1.X, line1.p2.X) &&
                                    p.Y >= Math.Min(line1.p1.Y, line1.p2.Y) &&
                                    p.Y <= Math.Max(line1.p1.Y, line1.p2.Y) &&
                                    p.X >= Math.Min(line2.p1.X, line2.p2.X) &&
                                    p.X <= Math.Max(line2.p1.X, line2.p2.X) &&
                                    p.Y >= Math.Min(line2.p1.Y, line2.p2.Y) &&
                                    p.Y <= Math.Max(line2.p1.Y, line2.p2.Y))
                                {
                                    // The point is converted to integer coordinates with _f3327_
                                    // before it is stored.
                                    list.Add(p._f3327_());
                                }
                            }
                        }
                    }
                }
                if (list.Count > 0)
                {
                    // Four copies are sorted with differently configured comparers. Each copy then
                    // fills one dictionary, so the order of points inside each bucket list follows
                    // that copy's comparer.
                    List<Point> listTL = new List<Point>(list);
                    List<Point> listBL = new List<Point>(list);
                    List<Point> listBR = new List<Point>(list);
                    listTL.Sort(new PointXYComparer(1, 1));
                    listBL.Sort(new PointXYComparer(-1, 1));
                    listBR.Sort(new PointYXComparer(1, 1));
                    list.Sort(new PointYXComparer(1, -1));
                    if (rowsTopLeft == null)
                    {
                        // Capacity is three times the crossing count. This is only an initial size
                        // hint for the dictionaries.
                        rowsTopLeft = new Dictionary<int, List<Point>>(list.Count * 3);
                        rowsBottomLeft = new Dictionary<int, List<Point>>(list.Count * 3);
                        columnsAscending = new Dictionary<int, List<Point>>(list.Count * 3);
                        columnsDescending = new Dictionary<int, List<Point>>(list.Count * 3);
                    }

                    // Rows are keyed by the point's Y, and the first point seen for a given Y
                    // creates that row's list.
                    foreach (Point p in listTL)
                    {
                        if (!(rowsTopLeft.ContainsKey(p.Y)))
                            rowsTopLeft[p.Y] = new List<Point>() { p };
                        else
                            rowsTopLeft[p.Y].Add(p);
                    }
                    foreach (Point p in listBL)
                    {
                        if (!(rowsBottomLeft.ContainsKey(p.Y)))
                            rowsBottomLeft[p.Y] = new List<Point>() { p };
                        else
                            rowsBottomLeft[p.Y].Add(p);
                    }
                    // Columns are keyed by the point's X. columnsAscending and columnsDescending
                    // differ only in the sorted copy they are filled from.
                    foreach (Point p in listBR)
                    {
                        if (!(columnsAscending.ContainsKey(p.X)))
                            columnsAscending[p.X] = new List<Point>() { p };
                        else
                            columnsAscending[p.X].Add(p);
                    }
                    foreach (Point p in list)
                    {
                        if (!(columnsDescending.ContainsKey(p.X)))
                            columnsDescending[p.X] = new List<Point>() { p };
                        else
                            columnsDescending[p.X].Add(p);
                    }

                    return true;
                }
            }
            catch { }
            // Reached when no crossing survived the checks or when any step threw an exception.
            rowsTopLeft = rowsBottomLeft = columnsAscending = columnsDescending = null;
            return false;
        }

        /// <summary>
        /// Returns comps unchanged when either _f2daf_ or _f2db1_ is set on ref_circ. Returns null
        /// if cancellation is requested during the loop, so callers must handle a null result.
        /// Otherwise it returns whatever _f1ba0_ produces from the list.
        /// </summary>
        static public FTCircuit.ComponentList<FTComponent> _f3216_(
            FTCircuit.ComponentList<FTComponent> comps,
            FTCircuit ref_circ, ref bool modified, BackgroundWorker worker)
        {
            if (ref_circ._f2daf_ || ref_circ._f2db1_)
                return comps;

            foreach (FTComponent comp in comps)
            {
                if (worker != null && worker.CancellationPending)
                    return null;

                // Components flagged _f3997_ or is_move_packed are skipped. For the rest, a true
                // result from ChangePageIfChanged, given ref_circ._f2edb_ and its description,
                // marks both the component and the caller's flag as changed.
                if (!comp._f3997_ && !comp.is_move_packed && comp.ChangePageIfChanged(ref_circ._f2edb_, ref_circ.description))
                {
                    modified = comp.changed = true;
                }
            }

            comps = _f1ba0_(comps, ref_circ);
            return comps;
        }


        /// <summary>
        /// The starting style comes from framed: Rect when true, None when false. Only the first
        /// auto-attribute display that matches ObjectID and is not a user attribute can override
        /// it. Any exception keeps whatever style was set before the failure.
        /// </summary>
        public FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle _f3224_(bool framed, FTProject prj)
        {
            FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle frame =
                framed ? FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect : 
                FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
            try
            {
                foreach (AutoAttributeDisplay at in FindCircuitAutoAttributeDisplay(prj))
                {
                    if (at._f2e_ == FTConst.ObjectID &&
                        at.IsUserAttribute == false)
                    {
                        // An explicit style on the matching entry wins. Default means fall back to
                        // the framed choice. Either way the scan stops at this first match.
                        frame = at._f2dd3_;
                        if (at._f2dd3_ != FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default)
                        {
                            break;
                        }
                        else
                        {
                            if (framed)
                                frame = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect;
                            else
                                frame = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
                            break;
                        }
                    }
                }
            }
            catch { }
            return frame;
        }

        /// <summary>
        /// Passes null IDs and references so the main overload collects them itself, along with a
        /// fresh tree that may be replaced there.
        /// </summary>
        static public FTCircuit.ComponentList<FTComponent> _f3225_(FTCircuit.ComponentList<FTComponent> comps,
            FTCircuit ref_circ, FTProject prj, FTComponent[] pot_tri_cons, ref bool modified, BackgroundWorker worker)
        {
            FTProject.ReferenceTree tree = new FTProject.ReferenceTree();
            return _f3225_(comps, ref_circ, prj, null, null, tree, pot_tri_cons, ref modified, worker);
        }

        /// <summary>
        /// Works on comps in place: label components are appended to the same list, and that list
        /// is returned. An early return on cancellation leaves earlier cables already updated.
        /// Exceptions are swallowed at several levels, so a failure skips only the part of the work
        /// inside the nearest try.
        /// </summary>
        static public FTCircuit.ComponentList<FTComponent> _f3225_(FTCircuit.ComponentList<FTComponent> comps,
            FTCircuit ref_circ, FTProject prj, Hashtable objectIds, FTObject.ReferenceDictionary references,
            FTProject.ReferenceTree ref_tree,
            FTComponent[] pot_tri_cons, ref bool modified, BackgroundWorker worker)
        {
            try
            {
                // In project mode, references and IDs are collected across the project's circuits,
                // but only when the caller did not supply both objectIds and references.
                if (prj != null && prj.circuit_tree != null && prj._f2e71_(ref_circ))
                {
                    if (objectIds == null || references == null)
                    {
                        prj.CollectReferences(ref_circ, out ref_tree, out references,
                            true, true, true, true, true, false, false, true, false);
                        objectIds = prj.CollectObjectIDs(ref_circ);
                    }
                }
                else
                {
                    // In circuit mode, any references, tree or IDs the caller passed are replaced
                    // with ones collected from ref_circ alone.
                    references = new FTObject.ReferenceDictionary();
                    ref_tree = new FTProject.ReferenceTree(SharedResources.TransProg("~AttributeTree"), 0, null, null);
                    ref_tree = FTTreeNode.AddCircuitReferences(ref_circ, null, "", references, ref_tree,
                        true, true, true, true, true, true, false, false, null, false);
                    objectIds = ref_circ.CollectObjectIDs();
                }

                // Maps each component of class _e16b_ to an array holding its circuit's
                // designation format and the three strings from _f2eff_, _f2f00_ and _f2f01_.
                // Hashtable.Add throws on a duplicate key. The outer catch would then end the
                // method early and return comps with no cable updates.
                Hashtable htCables = new Hashtable();

                if (prj != null && prj.circuit_tree != null && prj._f2e71_(ref_circ))
                {
                    foreach (FTCircuit circ in prj.circuit_tree)
                    {
                        // Circuits with _f2daf_ set contribute no entries.
                        if (circ._f2daf_ == false)
                        {
                            if (worker != null && worker.CancellationPending)
                                return comps;

                            if (circ.Components != null)
                            {
                                Object[] props = null;
                                foreach (FTComponent comp in circ.Components)
                                {
                                    if (comp.ClassType == FTObject.ObjectType._e16b_)
                                    {
                                        // The property array is built once per circuit and shared
                                        // by every matching component of that circuit.
                                        if (props == null)
                                        {
                                            DesignationFormat df = circ.GetDesignationFormat(prj);
                                            string sN1Name = circ._f2eff_(prj);
                                            string sN1Class = circ._f2f00_(prj);
                                            string sN1Type = circ._f2f01_(prj);
                                            props = new Object[] { df, sN1Name, sN1Class, sN1Type };
                                        }
                                        htCables.Add(comp, props);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // In circuit mode, only components in the passed list are mapped, and all of
                    // them share ref_circ's properties.
                    DesignationFormat df = ref_circ.GetDesignationFormat(prj);
                    string sN1Name = ref_circ._f2eff_(prj);
                    string sN1Class = ref_circ._f2f00_(prj);
                    string sN1Type = ref_circ._f2f01_(prj);
                    Object[] props = new Object[] { df, sN1Name, sN1Class, sN1Type };

                    foreach (FTComponent comp in comps)
                    {
                        if (comp.ClassType == FTObject.ObjectType._e16b_)
                        {
                            htCables.Add(comp, props);
                        }
                    }
                }

                List<FTComponent> cables = new List<FTComponent>();
                foreach (FTComponent comp in comps)
                {
                    if (worker != null && worker.CancellationPending)
                        return comps;

                    try
                    {
                        // Brings each cable-map table in line with its target. A known positive
                        // componentID refreshes the table's text from that component's
                        // designation. Otherwise, non-empty text is matched against cable
                        // designations and the matching ID is stored.
                        if (comp.ClassType == FTObject.ObjectType.Table &&
                            comp.GraphProps.text_box != null &&
                            comp.GraphProps.text_box.CableMap != null)
                        {
                            CableMapSettings tb_cab = comp.GraphProps.text_box.CableMap;
                            if (tb_cab.componentID > 0 &&
                                objectIds.ContainsKey(tb_cab.componentID))
                            {
                                // If the ID maps to something that is not an FTComponent, the text
                                // is left unchanged.
                                if (objectIds[tb_cab.componentID] is FTComponent)
                                {
                                    tb_cab.text = ((FTComponent)
                                        (objectIds[tb_cab.componentID])).designation;
                                }
                            }
                            else if (!String.IsNullOrEmpty(tb_cab.text))
                            {
                                // Hashtable key order is unspecified, so when several cables share
                                // a designation, the ID chosen among them is not predictable.
                                foreach (FTComponent cab in htCables.Keys)
                                {
                                    if (cab.designation == tb_cab.text)
                                    {
                                        tb_cab.componentID = cab.ID;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }

                // cons holds label components created below, which are appended to comps near the
                // end. dic records every line that crossed at least one cable.
                FTCircuit.ComponentList<FTComponent> cons = new FTCircuit.ComponentList<FTComponent>();
                List<FTLine> ls = new List<FTLine>();
                List<FTLine> ls_single = new List<FTLine>();
                Dictionary<FTLine, bool> dic = new Dictionary<FTLine, bool>();

                // collect all lines throughout the circuit components

                List<FTConnector> all_conn = new List<FTConnector>();

                foreach (FTComponent comp in comps)
                {
                    foreach (FTConnector conn in comp.GetAllConnectors(all_conn))
                    {
                        if (conn.line != null)
                        {
                            // Lines are split by connection type. Electric lines are checked for
                            // crossings and labels; single-pole lines only compete to become a
                            // cable's MainWire.
                            if (conn.ConnectionType == FTObject.SymbolType.Electric)
                                ls.Add(conn.line);
                            else if (conn.ConnectionType == FTObject.SymbolType.ElectricSinglePole)
                                ls_single.Add(conn.line);
                        }
                    }
                }

                foreach (FTComponent cab in comps)
                {
                    if (worker != null && worker.CancellationPending)
                        return comps;

                    // Every cable is updated inside its own try. A failure leaves that cable
                    // partly updated and moves on to the next one.
                    if (cab.ClassType == FTObject.ObjectType.Cable &&
                        cab.Cable != null)
                    {
                        try
                        {
                            HashSet<long> already_attached_to_cable = new HashSet<long>();
                            // The IDs of existing wires are remembered only for a hidden cable
                            // whose Count is 1, which is the state this method sets at its end.
                            if (!cab.Cable.Visible && cab.Cable.Count == 1 &&
                            cab.Cable.wires != null)
                            {
                                foreach (FTComponent.CableInfo.CableWireEntry wire in cab.Cable.wires)
                                {
                                    already_attached_to_cable.Add(wire._f19be_);
                                }
                            }

                            List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> burs = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>();
                            // The first primitive of layer 0 is taken as the cable outline and
                            // kept as the first entry of the new primitive list. A cable with no
                            // such primitive throws and is skipped.
                            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive bur = cab.GraphProps.Layers[0]._f37e1_[0];
                            burs.Add(bur);        // the big rectangle
                            double dRotation = cab.GraphProps.rotation;
                            // Each end of that primitive is passed through FTObject._f3595_ with
                            // the cable rotation, once with 1 and once with 0, then shifted by the
                            // cable center. The result, cab_drct_bnds, is the segment that wires
                            // are tested against.
                            double x1 = cab.GraphProps.center.X + FTObject._f3595_(1, dRotation, bur.x1, bur.y1);
                            double y1 = cab.GraphProps.center.Y + FTObject._f3595_(0, dRotation, bur.x1, bur.y1);

                            double x2 = cab.GraphProps.center.X + FTObject._f3595_(1, dRotation, bur.x2, bur.y2);
                            double y2 = cab.GraphProps.center.Y + FTObject._f3595_(0, dRotation, bur.x2, bur.y2);

                            SegmentD cab_drct_bnds = new SegmentD(x1, y1, x2, y2);

                            bool intersected_single = false;
                            foreach (FTLine lin in ls_single)
                            {
                                for (int pi = 1; pi < lin.GraphProps.point.Count; pi++)
                                {
                                    _ = lin.connector.Origin;
                                    PointD pd1 = lin._f354a_(pi - 1);
                                    PointD pd2 = lin._f354a_(pi);
                                    SegmentD dir_line = new SegmentD(pd1, pd2);
                                    // The first single-pole segment that hits the outline becomes
                                    // MainWire. For each end, a positive _f3a98_._f110e_ is
                                    // preferred over the connector's own ID.
                                    if (cab_drct_bnds.IntersectsWith(dir_line))
                                    {
                                        if (cab.Cable.MainWire == null)
                                        {
                                            cab.Cable.MainWire = new FTComponent.CableInfo.CableWireEntry();
                                        }
                                        cab.Cable.MainWire._f19be_ = lin.ID;
                                        cab.Cable.MainWire.StartId = lin.connector._f3a98_ != null && lin.connector._f3a98_._f110e_ > 0 ?
                                            lin.connector._f3a98_._f110e_ : lin.connector.ID;
                                        FTConnector conn = lin.connector.connection;
                                        cab.Cable.MainWire.EndId = conn._f3a98_ != null && conn._f3a98_._f110e_ > 0 ?
                                            conn._f3a98_._f110e_ : conn.ID;
                                        cab.Cable.MainWire.Name = lin.designation;
                                        intersected_single = true;
                                        break;
                                    }
                                }
                                if (intersected_single)
                                    break;
                            }
                            // When no single-pole line crosses, any previous MainWire is cleared.
                            if (!intersected_single)
                                cab.Cable.MainWire = null;

                            RectangleD cab_bnds = cab.GraphProps.GetRealExtent();
                            List<FTComponent.CableInfo.CableWireEntry> wires = new List<FTComponent.CableInfo.CableWireEntry>();
                            Dictionary<FTLine, FTComponent.CableInfo.CableWireEntry> lindic = new Dictionary<FTLine, FTComponent.CableInfo.CableWireEntry>();
                            int cable_no = 0;
                            // Each electric line contributes at most one crossing per cable: the
                            // break at the end of the hit branch stops its segment scan after the
                            // first intersecting segment.
                            foreach (FTLine ln in ls)
                            {
                                for (int pi = 1; pi < ln.GraphProps.point.Count; pi++)
                                {
                                    _ = ln.connector.Origin;
                                    PointD pd1 = ln._f354a_(pi - 1);
                                    PointD pd2 = ln._f354a_(pi);

                                    SegmentD l = new SegmentD(pd1, pd2);
                                    if (cab_drct_bnds.IntersectsWith(l))
                                    {
                                        PointD crossing;
                                        crossing = new PointD();
                                        try
                                        {
                                            // The crossing is shifted so the cable center is the
                                            // origin, and then x and y are rotated by the negative
                                            // cable rotation to place the tick in the cable's own
                                            // frame.
                                            crossing = FTMath._f391d_(l, cab_drct_bnds);
                                            crossing.Offset(-cab.GraphProps.center.X, -cab.GraphProps.center.Y);
                                            double x = FTObject._f3595_(1, -dRotation, crossing.X, crossing.Y);
                                            double y = FTObject._f3595_(0, -dRotation, crossing.X, crossing.Y);

                                            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive tri = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                                            // The tick is a diagonal stroke from (-sz,-sz) to
                                            // (sz,sz) around the crossing, rotated by the negative
                                            // cable rotation. Rotation keeps its length at 2 ×
                                            // 5.56777 × √2, about 15.75 units. It reuses the
                                            // outline's thickness and color.
                                            double sz = 5.567770;
                                            double dx1 = FTObject._f3595_(1, -dRotation, -sz, -sz);
                                            double dy1 = FTObject._f3595_(0, -dRotation, -sz, -sz);

                                            double dx2 = FTObject._f3595_(1, -dRotation, sz, sz);
                                            double dy2 = FTObject._f3595_(0, -dRotation, sz, sz);

                                            tri.AddLine(
                                                x + dx1, y + dy1, x + dx2, y + dy2,
                                                bur.thickness, bur.color, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                            burs.Add(tri);

                                            // Unlike MainWire, these entries take plain connector
                                            // IDs for both ends.
                                            FTComponent.CableInfo.CableWireEntry wi = new FTComponent.CableInfo.CableWireEntry();
                                            wi._f19be_ = ln.ID;
                                            wi.StartId = ln.connector.ID;
                                            wi.EndId = ln.connector.connection.ID;
                                            wi.Name = ln.designation;
                                            if (!cab.Cable.Visible && // explicit connectivity is not used
                                                cab.Cable.Count > 0 &&   // connectivity has been set
                                                    !already_attached_to_cable.Contains(ln.ID))  // not attached to cable yet
                                            {
                                                // only the first time connecting, so cable does not start moving along cable
                                                ln._f127b_ = false;
                                            }
                                            // Only the first entry per line is kept for this
                                            // cable.
                                            if (!lindic.ContainsKey(ln))
                                            {
                                                lindic.Add(ln, wi);
                                            }
                                        }
                                        catch { }

                                        try
                                        {
                                            // Only the shift was applied to crossing itself,
                                            // because the rotated values went into separate
                                            // variables. Adding the center back restores the
                                            // drawing-space point. If the try above failed early,
                                            // crossing is the default point shifted by the center.
                                            crossing.Offset(cab.GraphProps.center.X, cab.GraphProps.center.Y);
                                            // An existing label is repositioned only when it is in
                                            // comps and the line is not yet among the cable's
                                            // wires. A label that exists outside comps is left
                                            // alone, and no new label is made for it.
                                            FTComponent txt = ln._f34ef_;
                                            if (txt != null)
                                            {
                                                if (comps.Contains(txt))
                                                {
                                                    bool move = true;
                                                    // cab.Cable.wires must be non-null here. Otherwise
                                                    // the exception is caught and only this line's label
                                                    // step is skipped.
                                                    for (int wix = 0; wix < cab.Cable.wires.Count; wix++)
                                                    {
                                                        FTComponent.CableInfo.CableWireEntry w = cab.Cable.wires[wix];
                                                        if (ln.ID == w._f19be_)
                                                        {
                                                            move = false;
                                                            break;
                                                        }
                                                    }

                                                    if (move)
                                                    {
                                                        // move text to neutral position
                                                        FTComponent txt2 = txt;
                                                        RectangleD bndext = txt2.GraphProps.GetRect();
                                                        RectangleD rect = txt2.GraphProps.GetRealRect();
                                                        // Vertical segments place the label up and to the
                                                        // left of the crossing. Otherwise the label starts 5
                                                        // units right of the crossing. For example, a
                                                        // crossing at x=200 gives origin x=205.
                                                        if (l.IsVertical)
                                                        {
                                                            txt2.GraphProps.origin =
                                                                new PointD(
                                                                    crossing.X - bndext.Width / 2.0 - rect.Width / 2.0 + 2,
                                                                    crossing.Y - bndext.Height / 2.0 - rect.Height / 2.0 - 2);
                                                        }
                                                        else
                                                        {
                                                            txt2.GraphProps.origin =
                                                                new PointD(
                                                                    crossing.X + 5,
                                                                    crossing.Y - bndext.Height / 2.0 - rect.Height / 2.0 + 2);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // With no label yet, a 10×10 text component is
                                                // created next to the crossing. Its text is the line
                                                // designation plus the ObjectID token, it is rotated
                                                // 90 degrees on vertical segments, and it is linked
                                                // both ways with the line.
                                                bool framed = false;
                                                FTComponent ct = new FTComponent(FTObject.ObjectType.Text, ln.connector.component._f397e_, false);
                                                FTComponent.ComponentGraphics.TextAlignHor align = FTComponent.ComponentGraphics.TextAlignHor.Left;
                                                if (l.IsVertical)
                                                {
                                                    ct.GraphProps.origin = new PointD(crossing.X - 10.0, crossing.Y - 15.0);
                                                }
                                                else
                                                {
                                                    ct.GraphProps.origin = new PointD(crossing.X + 5, crossing.Y - 10.0);
                                                }
                                                ct.GraphProps.extent.Width = 10.0;
                                                ct.GraphProps.extent.Height = 10.0;

                                                // The label goes on the line's own layer when
                                                // _f2e4b_ is set, otherwise on the circuit's current
                                                // layer.
                                                ct.GraphProps.layer =
                                                    ref_circ.DrawingLayers._f2e4b_ ? ln.GraphProps.layer : ref_circ.DrawingLayers.currentLayer;
                                                if (l.IsVertical)
                                                {
                                                    ct.GraphProps.rotation = 90.0;
                                                }
                                                ct.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new string[] { ln.designation + "." + FTConst.ObjectID },
                                                    FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e196_, 0.0, System.Drawing.Color.Black,
                                                    align, FTComponent.ComponentGraphics.TextAlignVer.Center,
                                                    FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                                                // Because framed is false here, the label is
                                                // unframed unless a matching auto-attribute display
                                                // sets a non-Default style.
                                                ct.GraphProps.text_box._f2dd3_ = ref_circ._f3224_(framed, prj);
                                                ct.GraphProps.text_box.LinkIds = new long[] { ln.ID };
                                                cons.Add(ct);
                                                ln._f34ef_ = ct;
                                                ct.attached_object = ln;
                                            }
                                        }
                                        catch { }
                                        // Either way the segment scan for this line ends here, and
                                        // the line is recorded as having crossed a cable.
                                        if (dic.ContainsKey(ln))
                                            break;
                                        dic.Add(ln, true);
                                        break;
                                    }
                                }
                            }
                            List<FTLine> k1 = new List<FTLine>(lindic.Keys);
                            // Wires are ordered by LinePositionComparer, and the flag tells it
                            // whether the outline is narrower than it is tall. Lines with an empty
                            // designation or one starting with "?" are numbered in that order,
                            // from 1 for each cable. For example, three such lines become "1", "2"
                            // and "3".
                            k1.Sort(new LinePositionComparer((cab_bnds.Width < cab_bnds.Height)));
                            foreach (FTLine k in k1)
                            {
                                if (String.IsNullOrEmpty(k.designation) ||
                                     k.designation.StartsWith("?"))
                                    k.designation = (++cable_no).ToString();
                                wires.Add(lindic[k]);
                            }

                            // Layer 0's primitives are replaced by the outline followed by one
                            // tick per crossing, and then _f2e58_ is called on the cable.
                            cab.GraphProps.Layers[0]._f37e3_();
                            cab.GraphProps.Layers[0]._f37e4_(burs);
                            cab._f2e58_();

                            // Merges the old and new wire lists. Wires that still cross keep their
                            // previous order, new ones follow in sorted order, and wires that no
                            // longer cross are dropped. For example, old [A,B] and new [C,B] give
                            // [B,C].
                            List<FTComponent.CableInfo.CableWireEntry> wr = new List<FTComponent.CableInfo.CableWireEntry>(wires.Count);
                            foreach (FTComponent.CableInfo.CableWireEntry w1 in cab.Cable.wires)
                            {
                                foreach (FTComponent.CableInfo.CableWireEntry w2 in wires)
                                {
                                    if (w1._f19be_ == w2._f19be_)
                                    {
                                        wr.Add(w2);
                                        // Removing w2 from the inner list is followed at once by a
                                        // break, so that list's enumeration does not continue
                                        // after the change.
                                        wires.Remove(w2);
                                        break;
                                    }
                                }
                            }
                            wr.AddRange(wires);

                            // A change in wire count, or any position whose line ID or end IDs
                            // differ, marks the cable and the caller's flag as modified. Wire
                            // names are not compared.
                            if (cab.Cable.wires.Count != wr.Count)
                            {
                                modified = cab.changed = true;
                            }
                            else
                            {
                                for (int i = 0; i < cab.Cable.wires.Count; i++)
                                {
                                    FTComponent.CableInfo.CableWireEntry w1 = cab.Cable.wires[i];
                                    FTComponent.CableInfo.CableWireEntry w2 = wr[i];
                                    if (w1._f19be_ != w2._f19be_ ||
                                        w1.StartId != w2.StartId || w1.EndId != w2.EndId)  // wire order or ends changed
                                    {
                                        modified = cab.changed = true;
                                        break;
                                    }
                                }
                            }

                            cab.Cable.wires = wr;
                            // Setting Count to 1 is what enables the already-attached check on the
                            // next run for a hidden cable.
                            cab.Cable.Count = 1;
                        }
                        catch { }
                    }
                }

                FTLine[] lns = new FTLine[dic.Keys.Count];
                dic.Keys.CopyTo(lns, 0);
                // Only lines that crossed a cable are passed to ResolveWireTargets, along with
                // ref_circ._f2edb_. The labels created above are not in comps yet when it runs.
                ResolveWireTargets(comps, ref_circ, prj, objectIds, references, lns,
                    ref_circ._f2edb_, pot_tri_cons, ref modified, worker);

                if (cons.Count > 0)
                    comps.AddRange(cons);

                try
                {
                    // remove tri connectors in main lines
                    foreach (FTLine lin in ls)
                    {
                        // Lines that crossed no cable have both wire ends cleared: _f110e_ set to
                        // 0 and _f34fa_ set to null. An exception stops this loop for all
                        // remaining lines.
                        if (!dic.ContainsKey(lin))
                        {
                            lin.Wire._f34fe_._f110e_ = 0;
                            lin.Wire._f34fe_._f34fa_ = null;
                            lin.Wire._f34ff_._f110e_ = 0;
                            lin.Wire._f34ff_._f34fa_ = null;
                        }
                    }
                }
                catch
                { }
            }
            catch { }

            // Returns the same list instance that was passed in, including any labels appended
            // above.
            return comps;
        }
    }


}
