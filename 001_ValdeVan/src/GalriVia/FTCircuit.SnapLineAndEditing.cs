/*
 * Snaps a line or point being drawn to nearby connectors, connector line segments and the drawing
 * grid, and also handles undo snapshots, selection and highlight resets, and detaching the
 * selected components from the circuit. The line overload of fit_drawn_extent measures distances
 * to targets on visible layers. It moves the caller's ref offsets by the chosen shift and returns
 * guide segments for display. The point overload wraps the point in a temporary component and
 * passes it to a list-based overload. The three-argument duplicate_selection cuts every checked
 * reference that leads out of the selection, and can leave LineEnd components through
 * convert_line_to_end or merge lines across removed parts. The two-argument duplicate_selection
 * then takes those components, and the components that own their cable wires, out of Components.
 */
namespace GalriVia {
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public partial class FTCircuit {

        /// <summary>
        /// Snaps a vertical or horizontal drawn line on each axis separately, within a radius. Each
        /// axis takes two passes over the components. The first pass finds the smallest distance to
        /// a connector origin or a matching connector segment, and then the grid may beat it. The
        /// second pass collects every target within that distance to build guide lines and to set
        /// the shift. A diagonal line matches neither axis, so nothing changes and the method
        /// returns false.
        /// </summary>
        public bool fit_drawn_extent(LineD line, ref double OriginalOffsetX, ref double OriginalOffsetY, out LineD[] justified_lines1, out LineD[] justified_lines2, double drawinggridextent, double drawingsnapextent, out bool guide_ready, GuidesMode fit_mode) {
            // Both outputs start null and stay null for an axis that had no connector or segment
            // target.
            justified_lines2 = justified_lines1 = null;
            // Only the two grid tests increment this, at most once per axis, so it ends at 0, 1 or
            // 2.
            int num_matches = 0;
            try {
                List<FTConnector> conlist = new List<FTConnector>();
                // The search radius is the snap extent, or the grid extent when the Grid bit is
                // set; both axes start from it.
                double offsetextent = drawingsnapextent;
                if ((fit_mode & GuidesMode.Grid) == GuidesMode.Grid) {
                    offsetextent = drawinggridextent;
                }
                // These shrink to the nearest distance found; if one is still equal to
                // offsetextent, nothing closer was found on that axis.
                double minxoffset = offsetextent;
                double minyoffset = offsetextent;
                double xoffset = 0;
                double yoffset = 0;
                // Equal X means vertical (or a single point, which also runs the horizontal
                // branch), so the snap adjusts X.
                if (GalriVia.FTCompare.equal(line.p1.X, line.p2.X)) {
                    Dictionary<double, double> ymins = new Dictionary<double, double>();
                    Dictionary<double, double> ymaxs = new Dictionary<double, double>();
                    // Adds the offset accumulated so far and subtracts 5 to put the line in the
                    // same frame as connector origins; guide lines add the 5 back.
                    double offsetx = line.p1.X + OriginalOffsetX - 5;
                    // The drawn line's vertical span in that frame, so that every guide built
                    // below covers at least the drawn line.
                    double minypos = Math.Min(line.p1.Y, line.p2.Y) - 5;
                    double maxypos = Math.Max(line.p1.Y, line.p2.Y) - 5;
                    foreach (FTComponent comp in this.Components) {
                        int layer = comp.is_move_packed ? comp._f399e_().GraphProps.layer : comp.GraphProps.layer;
                        // Only components on a layer index 0..255 whose layer entry is null or
                        // visible, and which are not of Drawing type, give targets; every pass
                        // repeats this filter.
                        if (layer >= 0 && layer <= 0xff && (DrawingLayers.Layers[layer] == null || DrawingLayers.Layers[layer].visible) && comp.cType != FTObject.ObjectType.Drawing) {
                            double distance;
                            foreach (FTConnector thisConn in comp.GetAllConnectors(conlist)) {
                                // The first pass only measures; the <= keeps the minimum when a
                                // later target is equally near.
                                if ((distance = Math.Abs(thisConn.Origin.X - offsetx)) <= minxoffset) {
                                    minxoffset = distance;
                                }
                            }
                            foreach (FTConnector thisConn in comp.GetAllConnectors(conlist)) {
                                if (thisConn.line != null) {
                                    foreach (LineD thisLine in thisConn.line) {
                                        // Each segment is shifted by the connector origin plus 5
                                        // and tested there; only vertical segments that
                                        // IsPointOnLineX accepts are measured, after the 5 is
                                        // taken off again.
                                        thisLine.Offset(thisConn.Origin + new SizeD(5, 5));
                                        if (GalriVia.FTCompare.equal(thisLine.p1.X, thisLine.p2.X) && thisConn.line.IsPointOnLineX(thisLine.p1.X)) {
                                            thisLine.Offset(-5, -5);
                                            if ((distance = Math.Abs(thisLine.p1.X - offsetx)) <= minxoffset) {
                                                minxoffset = distance;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Grid candidate: the distance from the line's real X (offsetx + 5) to the
                    // nearest multiple of the grid extent.
                    if ((fit_mode & GuidesMode.Grid) == GuidesMode.Grid && drawinggridextent > 0) {
                        double grid_x_offset = offsetx + 5;
                        // Example: grid 10 and X 23 give round(2.3) = 2, remainder 3 and a shift
                        // of -3, which lands the line on 20.
                        int xgridnum = (int)Math.Round(grid_x_offset / drawinggridextent);
                        double xgridoffset = grid_x_offset - xgridnum * drawinggridextent;
                        double distance;
                        // The comparison is strict, so the grid wins only when it is closer than
                        // every connector target; a win counts a match and becomes the provisional
                        // shift.
                        if ((distance = Math.Abs(xgridoffset)) < minxoffset) {
                            num_matches++;
                            minxoffset = distance;
                            xoffset = -xgridoffset;
                        }
                    }
                    // The second pass runs only when some target, grid or connector, came closer
                    // than the radius.
                    if (minxoffset < offsetextent) {
                        // The small tolerance lets targets at exactly the minimum distance pass
                        // the <= tests despite floating rounding.
                        minxoffset += 0.000001;
                        foreach (FTComponent comp in this.Components) {
                            int layer = comp.is_move_packed ? comp._f399e_().GraphProps.layer : comp.GraphProps.layer;
                            if (layer >= 0 && layer <= 0xff && (DrawingLayers.Layers[layer] == null || DrawingLayers.Layers[layer].visible) && comp.cType != FTObject.ObjectType.Drawing) {
                                foreach (FTConnector thisConn in comp.GetAllConnectors(conlist)) {
                                    // Rounding to 15 decimals makes nearly equal X values share
                                    // one dictionary key, giving one guide per column.
                                    double x = Math.Round(thisConn.Origin.X, 15);
                                    if (Math.Abs(x - offsetx) <= minxoffset) {
                                        // Each qualifying target overwrites xoffset, so the last
                                        // one found sets the shift, replacing a grid shift set
                                        // earlier.
                                        xoffset = x - offsetx;
                                        // The column's span grows to take in the drawn line and
                                        // every target at that X.
                                        if (!ymins.ContainsKey(x) || thisConn.Origin.Y < (double)ymins[x]) {
                                            ymins[x] = Math.Min(minypos, thisConn.Origin.Y);
                                        }
                                        if (!ymaxs.ContainsKey(x) || thisConn.Origin.Y > (double)ymaxs[x]) {
                                            ymaxs[x] = Math.Max(maxypos, thisConn.Origin.Y);
                                        }
                                    }
                                }
                                foreach (FTConnector thisConn in comp.GetAllConnectors(conlist)) {
                                    if (thisConn.line != null) {
                                        double x = Math.Round(thisConn.Origin.X, 15);
                                        double y = Math.Round(thisConn.Origin.Y, 15);
                                        foreach (LineD thisLine in thisConn.line) {
                                            thisLine.Offset(thisConn.Origin + new SizeD(5, 5));
                                            if (GalriVia.FTCompare.equal(thisLine.p1.X, thisLine.p2.X) && thisConn.line.IsPointOnLineX(thisLine.p1.X)) {
                                                thisLine.Offset(-5, -5);
                                                // For segments the column key comes from the
                                                // segment's own X, not from the connector origin
                                                // read above.
                                                x = Math.Round(thisLine.p1.X, 15);
                                                if (Math.Abs(x - offsetx) <= minxoffset) {
                                                    double linemin = Math.Min(thisLine.p1.Y, thisLine.p2.Y);
                                                    double linemax = Math.Max(thisLine.p1.Y, thisLine.p2.Y);
                                                    xoffset = x - offsetx;
                                                    if (!ymins.ContainsKey(x) || linemin < (double)ymins[x]) {
                                                        ymins[x] = Math.Min(minypos, linemin);
                                                    }
                                                    if (!ymaxs.ContainsKey(x) || linemax > (double)ymaxs[x]) {
                                                        ymaxs[x] = Math.Max(maxypos, linemax);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Guides come only from connector and segment targets; a grid-only snap
                        // leaves justified_lines2 null but still shifts the offset.
                        if (ymins.Count > 0) {
                            justified_lines2 = new LineD[ymins.Count];
                            int seg = 0;
                            foreach (double x in ymins.Keys) {
                                // Adds the 5 back, so that guides are in the caller's frame.
                                justified_lines2[seg++] = new LineD(new PointD(x + 5, (double)ymins[x] + 5), new PointD(x + 5, (double)ymaxs[x] + 5));
                            }
                        }
                        // Example with snap extent 8 and no grid: a line at X 40 with offset 0
                        // gives offsetx 35, and a connector at 33 lies 2 away. xoffset is -2, so
                        // the line moves to 38, where the guide is drawn.
                        OriginalOffsetX += xoffset;
                    }
                }
                // Horizontal branch: the same two passes on Y, with guides returned in
                // justified_lines1.
                if (GalriVia.FTCompare.equal(line.p1.Y, line.p2.Y)) {
                    Dictionary<double, double> xmins = new Dictionary<double, double>();
                    Dictionary<double, double> xmaxs = new Dictionary<double, double>();
                    // Same frame shift of -5 as on the X axis.
                    double offsety = line.p1.Y + OriginalOffsetY - 5;
                    double minxpos = Math.Min(line.p1.X, line.p2.X) - 5;
                    double maxxpos = Math.Max(line.p1.X, line.p2.X) - 5;
                    foreach (FTComponent comp in this.Components) {
                        int layer = comp.is_move_packed ? comp._f399e_().GraphProps.layer : comp.GraphProps.layer;
                        if (layer >= 0 && layer <= 0xff && (DrawingLayers.Layers[layer] == null || DrawingLayers.Layers[layer].visible) && comp.cType != FTObject.ObjectType.Drawing) {
                            double distance;
                            foreach (FTConnector thisConn in comp.GetAllConnectors(conlist)) {
                                if ((distance = Math.Abs(thisConn.Origin.Y - offsety)) <= minyoffset) {
                                    minyoffset = distance;
                                }
                            }
                            foreach (FTConnector thisConn in comp.GetAllConnectors(conlist)) {
                                if (thisConn.line != null) {
                                    foreach (LineD thisLine in thisConn.line) {
                                        thisLine.Offset(thisConn.Origin + new SizeD(5, 5));
                                        if (GalriVia.FTCompare.equal(thisLine.p1.Y, thisLine.p2.Y) && thisConn.line.IsPointOnLineY(thisLine.p1.Y)) {
                                            thisLine.Offset(-5, -5);
                                            if ((distance = Math.Abs(thisLine.p1.Y - offsety)) <= minyoffset) {
                                                minyoffset = distance;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Grid test on Y; it reuses the X variable name but works on the Y remainder.
                    if ((fit_mode & GuidesMode.Grid) == GuidesMode.Grid && drawinggridextent > 0) {
                        double grid_y_offset = offsety + 5;
                        int xgridnum = (int)Math.Round(grid_y_offset / drawinggridextent);
                        double ygridoffset = grid_y_offset - xgridnum * drawinggridextent;
                        double distance;
                        if ((distance = Math.Abs(ygridoffset)) < minyoffset) {
                            num_matches++;
                            minyoffset = distance;
                            yoffset = -ygridoffset;
                        }
                    }
                    // As on X, the second pass runs only when something beat the radius, with the
                    // same tolerance added.
                    if (minyoffset < offsetextent) {
                        minyoffset += 0.000001;
                        foreach (FTComponent comp in this.Components) {
                            int layer = comp.is_move_packed ? comp._f399e_().GraphProps.layer : comp.GraphProps.layer;
                            if (layer >= 0 && layer <= 0xff && (DrawingLayers.Layers[layer] == null || DrawingLayers.Layers[layer].visible) && comp.cType != FTObject.ObjectType.Drawing) {
                                foreach (FTConnector thisConn in comp.GetAllConnectors(conlist)) {
                                    double y = Math.Round(thisConn.Origin.Y, 15);
                                    if (Math.Abs(y - offsety) <= minyoffset) {
                                        // The last qualifying target sets the Y shift.
                                        yoffset = y - offsety;
                                        if (!xmins.ContainsKey(y) || thisConn.Origin.X < (double)xmins[y]) {
                                            xmins[y] = Math.Min(minxpos, thisConn.Origin.X);
                                        }
                                        if (!xmaxs.ContainsKey(y) || thisConn.Origin.X > (double)xmaxs[y]) {
                                            xmaxs[y] = Math.Max(maxxpos, thisConn.Origin.X);
                                        }
                                    }
                                }
                                foreach (FTConnector thisConn in comp.GetAllConnectors(conlist)) {
                                    if (thisConn.line != null) {
                                        // x and y are read here, but the row key below is taken
                                        // from the segment's Y.
                                        double x = Math.Round(thisConn.Origin.X, 15);
                                        double y = Math.Round(thisConn.Origin.Y, 15);
                                        foreach (LineD thisLine in thisConn.line) {
                                            thisLine.Offset(thisConn.Origin + new SizeD(5, 5));
                                            if (GalriVia.FTCompare.equal(thisLine.p1.Y, thisLine.p2.Y) && thisConn.line.IsPointOnLineY(thisLine.p1.Y)) {
                                                thisLine.Offset(-5, -5);
                                                y = Math.Round(thisLine.p1.Y, 15);
                                                if (Math.Abs(y - offsety) <= minyoffset) {
                                                    double linemin = Math.Min(thisLine.p1.X, thisLine.p2.X);
                                                    double linemax = Math.Max(thisLine.p1.X, thisLine.p2.X);
                                                    yoffset = y - offsety;
                                                    if (!xmins.ContainsKey(y) || linemin < (double)xmins[y]) {
                                                        xmins[y] = Math.Min(minxpos, linemin);
                                                    }
                                                    if (!xmaxs.ContainsKey(y) || linemax > (double)xmaxs[y]) {
                                                        xmaxs[y] = Math.Max(maxxpos, linemax);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // One horizontal guide for each distinct row key, spanning the widest X
                        // range found.
                        if (xmins.Count > 0) {
                            justified_lines1 = new LineD[xmins.Count];
                            int seg = 0;
                            foreach (double y in xmins.Keys) {
                                justified_lines1[seg++] = new LineD(new PointD((double)xmins[y] + 5, y + 5), new PointD((double)xmaxs[y] + 5, y + 5));
                            }
                        }
                        // The ref offset carries the Y shift back to the caller.
                        OriginalOffsetY += yoffset;
                    }
                }
            } catch {
            }
            // Any exception is discarded, and the outputs keep what was set before it. guide_ready
            // is true only when both axes snapped to the grid.
            guide_ready = num_matches > 1;
            // True when a guide was produced on either axis or a grid snap happened.
            return justified_lines1 != null || justified_lines2 != null || num_matches > 0;
        }

        /// <summary>
        /// Snaps a single screen point. The point is turned into a temporary 12 by 12 component
        /// centred on it, with one 10 by 10 connector. That component goes to the list-based
        /// overload, and the ref offsets are then trimmed to four decimals of the point.
        /// </summary>
        public bool fit_drawn_extent(double x, double y, double zoom, ref double OriginalOffsetX, ref double OriginalOffsetY, out LineD[] justified_lines1, out LineD[] justified_lines2, double drawinggridextent, double drawingsnapextent, out bool guide_ready, GuidesMode fit_mode, long syncid, List<PointD> polypoints = null) {
            // Dividing by zoom converts screen coordinates to drawing coordinates.
            PointD pt = new PointD(x / zoom, y / zoom);
            // The temporary component is never added to Components; it exists only for the snap
            // call.
            FTComponent smallcomp = new FTComponent(FTObject.ObjectType.NA);
            smallcomp.GraphProps._f3646_("default");
            smallcomp.GraphProps.Layers[0].connector = new FTConnector[1];
            FTConnector con = smallcomp.GraphProps.Layers[0].connector[0] = new FTConnector(FTObject.SymbolType.NA);
            con.component = smallcomp;
            con.layer = smallcomp.GraphProps.Layers[0];
            con.GraphProps.cOrigin = new PointD(0, 0);
            con.GraphProps.extent = new SizeD(10, 10);
            // Centring: the origin is the point minus half the extent, so (50,40) gives an origin
            // of (44,34).
            smallcomp.GraphProps.origin = pt;
            smallcomp.GraphProps.extent = new SizeD(12, 12);
            smallcomp.GraphProps.origin.Offset(-smallcomp.GraphProps.extent.Width / 2.0, -smallcomp.GraphProps.extent.Height / 2.0);
            // The placed state is also the state before the move, which the snap reads.
            smallcomp.GraphProps.SaveStateBeforeMove();

            List<FTComponent> combined_comp_list = new List<FTComponent>(1);
            combined_comp_list.Add(smallcomp);
            // The list overload sees the temporary component and does the actual snapping.
            bool result = this.fit_drawn_extent(combined_comp_list, ref OriginalOffsetX, ref OriginalOffsetY, out justified_lines1, out justified_lines2, drawinggridextent, drawingsnapextent, out guide_ready, fit_mode, syncid, polypoints);

            // Removes the digits of the point beyond four decimals from the offset. For example,
            // 12.34567 gives 123456.7 - 123456 = 0.7, which divides to 0.00007. The (int) cast
            // truncates toward zero, so for negative coordinates the term is negative.
            OriginalOffsetX -= (x / zoom * 10000 - (int)(x / zoom * 10000)) / 10000;
            OriginalOffsetY -= (y / zoom * 10000 - (int)(y / zoom * 10000)) / 10000;
            return result;
        }

        /// <summary>
        /// Takes an undo snapshot of the circuit as pending_undo_data, a single slot that each
        /// successful call replaces.
        /// </summary>
        public void PushUndo(bool deep_copy) {
            try {
                // Nothing is stored unless _f2dcc_ equals _f2dcb_.File.
                if (_f2dcc_ != _f2dcb_.File) {
                    return;
                }
                // Clone's deep_copy flag selects the snapshot depth; if cloning throws, the
                // exception is discarded and the previous pending data stays.
                pending_undo_data = new PendingUndoData(Clone(deep_copy, false, true), basic_unit, _f2ee8_, _f2db2_, _f2db3_);
            } catch {
            }
        }

        /// <summary>
        /// Convenience form that takes the snapshot without deep copy.
        /// </summary>
        public void PushUndo() {
            PushUndo(deep_copy: false);
        }

        /// <summary>
        /// Returns the components, their connectors and the connectors' lines to the normal
        /// (unselected) state. The animated highlight flag is kept with keep_animated and cleared
        /// otherwise.
        /// </summary>
        public static void DeselectComps(ComponentList<FTComponent> comps, bool keep_animated = true) {
            // The same list instance is passed to every GetAllConnectors call in the loop.
            List<FTConnector> conlist = new List<FTConnector>();

            foreach (FTComponent thisComp in comps) {
                thisComp.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Normal;
                if (!keep_animated) {
                    thisComp.GraphProps._f3530_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                }
                foreach (FTConnector thisConn in thisComp.GetAllConnectors(conlist)) {
                    if (thisConn.line != null) {
                        thisConn.line.GraphProps.state = FTLine.LineGraphics.State.Normal;
                        if (!keep_animated) {
                            thisConn.line.GraphProps._f3530_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted);
                        }
                    }
                    thisConn.GraphProps.state = FTConnector.ConnectorGraphics.State.Normal;
                    if (!keep_animated) {
                        thisConn.GraphProps._f3530_(FTConnector.ConnectorGraphics.SpecialState.AnimatedHighlighted);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the static overload to this circuit's own Components.
        /// </summary>
        public void DeselectComps(bool keep_animated = true) {
            DeselectComps(comps: Components, keep_animated: keep_animated);
        }

        /// <summary>
        /// Calls ResetPosition on every component's graphics, in Components order.
        /// </summary>
        public void ResetAllCompPositions() {
            foreach (FTComponent thisComp in Components) {
                thisComp.GraphProps.ResetPosition();
            }
        }

        /// <summary>
        /// Calls align_to_grid on every component's graphics.
        /// </summary>
        public void AlignAllCompsToGrid() {
            foreach (FTComponent thisComp in Components) {
                thisComp.GraphProps.align_to_grid();
            }
        }

        /// <summary>
        /// Ends line l, which starts at connector con, with a new LineEnd component. The end is
        /// placed at the line's last point, squared to the last segment's direction, and wired to
        /// con through one of its two new connectors. Returns the new component, or null if any
        /// step throws.
        /// </summary>
        public FTComponent convert_line_to_end(FTLine l, FTConnector con, long syncid) {
            try {
                // At least two points are needed; with fewer, Point throws and the method returns
                // null.
                int lastpt = l.GraphProps.point.Count;
                PointD p1 = l.Point(lastpt - 2);
                PointD p2 = l.Point(lastpt - 1);
                // A duplicate last point is dropped so that the direction comes from a real
                // segment; a line of only two points keeps both.
                if (GalriVia.FTCompare.equal(p1, p2) && lastpt > 2) {
                    l.GraphProps.point.RemoveAt(lastpt - 1);
                    lastpt = l.GraphProps.point.Count;
                    p1 = l.Point(lastpt - 2);
                    p2 = l.Point(lastpt - 1);
                }
                // The new component is added to Components before it is positioned.
                FTComponent lineend = new FTComponent(FTObject.ObjectType.LineEnd, this.FindComponent(syncid), true);
                Components.Add(lineend);
                // A segment counts as vertical when its X difference is under 1 unit; rotation 180
                // points up and 0 points down.
                if (Math.Abs(p1.X - p2.X) < 1) {
                    if (p2.Y < p1.Y) {
                        lineend.GraphProps.rotation = 180;
                    } else {
                        lineend.GraphProps.rotation = 0;
                    }
                    // Example: con origin (100,50), p1 (0,0), p2 (0.4,30). This is vertical,
                    // rotation 0, and the origin is (99,79).
                    lineend.GraphProps.origin = new PointD(con.Origin.X + p1.X - 1, con.Origin.Y + p2.Y - 1);
                } else if (Math.Abs(p1.Y - p2.Y) < 1) {
                    // Horizontal case: the end takes p2's X and p1's Y, with rotation 270 pointing
                    // left and 90 pointing right. If neither test holds, origin and rotation stay
                    // as the constructor left them.
                    lineend.GraphProps.origin = new PointD(con.Origin.X + p2.X - 1, con.Origin.Y + p1.Y - 1);
                    if (p2.X < p1.X) {
                        lineend.GraphProps.rotation = 270;
                    } else {
                        lineend.GraphProps.rotation = 90;
                    }
                }
                // Appends the end's position relative to con, with the -1 undone. In the example
                // above this is (0,30), which makes the last segment exactly vertical.
                l.GraphProps.point.Add(new PointD(lineend.GraphProps.origin.X - con.Origin.X + 1, lineend.GraphProps.origin.Y - con.Origin.Y + 1));
                lineend.GraphProps.extent = new SizeD(12, 12);
                FTConnector lcon = new FTConnector(con.connType);
                FTConnector rcon = new FTConnector(con.connType);
                // A "connectors" layer is created when the component has none, since the
                // connectors go on layer 0.
                if (lineend.GraphProps.Layers.Length < 1) {
                    lineend.GraphProps._f3646_("connectors");
                }

                lineend.AddConnector(lineend.GraphProps.Layers[0], lcon);
                lineend.AddConnector(lineend.GraphProps.Layers[0], rcon);
                // Connector indices 0 and 1 of con's type are assigned only when _f132f_ is set.
                if (_f132f_ != null) {
                    lcon.connectorIndex = FindConnectorIndex(con.connType, 0);
                    rcon.connectorIndex = FindConnectorIndex(con.connType, 1);
                }
                lcon.GraphProps.cOrigin = rcon.GraphProps.cOrigin = new PointD(0, 0);
                lcon.GraphProps.extent = rcon.GraphProps.extent = new SizeD(10, 10);
                // Only lcon is linked, in both directions, to the line's start connector; rcon is
                // left unconnected.
                lcon.connection = con;
                con.connection = lcon;
                return lineend;
            } catch { }
            // Reached only after an exception.
            return null;
        }

        /// <summary>
        /// Prepares the selected components for removal. References that lead outside the selection
        /// are cut, and the same component objects are returned, changed in place. Depending on the
        /// flags, lines to outside components are kept with LineEnd caps, or opposite connections
        /// are merged. Returns null when nothing is selected.
        /// </summary>
        public ComponentList<FTComponent> duplicate_selection(bool combine_tri_lines, bool keep_lines, bool include_logo_box_comps) {
            ComponentList<FTComponent> dupl_comps = Components_GetSelected();
            if (dupl_comps.Count < 1) {
                return null;
            }
            List<FTConnector> conlist = new List<FTConnector>();
            // Holds the IDs of every selected component, its connectors and their lines; below, it
            // serves only as a membership test for "inside the selection".
            Dictionary<FTObject, long> removed_ids = new Dictionary<FTObject, long>();


            foreach (FTComponent thisComp in dupl_comps) {
                removed_ids[thisComp] = thisComp.ID;
                foreach (FTConnector thisConn in thisComp.GetAllConnectors(conlist)) {
                    removed_ids[thisConn] = thisConn.ID;
                    if (thisConn.line != null) {
                        removed_ids[thisConn.line] = thisConn.line.ID;
                    }
                }
            }
            try {
                // Lines are kept only when this shared flag, the keep_lines argument and the
                // KeepLinesOnDeleteComponentV7 option all hold.
                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7)) {
                    if (keep_lines && Options.FTOptions.KeepLinesOnDeleteComponentV7.Value) {
                        foreach (FTComponent thisComp in dupl_comps) {
                            if (thisComp.cType == FTObject.ObjectType.Component) {
                                foreach (FTConnector thisConn in thisComp.connectors()) {
                                    FTConnector thatConn = thisConn.connection;
                                    // A connector with no connection makes thatConn null here, and
                                    // it is skipped.
                                    if (thatConn != null && !removed_ids.ContainsKey(thatConn.component)) {

                                        // A line owned by the selected side is handed over to the
                                        // outside connector, so it survives the removal.
                                        FTLine thisLine = thisConn.line;
                                        if (thisLine != null) {
                                            List<PointD> newPoints = new List<PointD>();

                                            // Points are reversed so the line now starts at
                                            // thatConn, and are rebased to thatConn's centre.
                                            for (int pt = thisLine.Count - 1; pt >= 0; pt--) {
                                                PointD lp = thisLine.AbsPoint(pt);
                                                newPoints.Add(lp - thatConn.Center); // Reverse order
                                            }
                                            thisLine.GraphProps.point = newPoints;
                                            thisLine.connector = thatConn;
                                            thatConn.line = thisLine;
                                            thisConn.line = null;
                                        } else {
                                            // Otherwise the outside connector may already own the
                                            // line.
                                            thisLine = thatConn.line;
                                        }


                                        if (thisLine != null) {
                                            // The kept line gets a LineEnd; -1 is passed as
                                            // syncid.
                                            FTComponent lineend = this.convert_line_to_end(thisLine, thatConn, -1);
                                            if (lineend != null) {
                                                // The selected connector lets go of its partner only
                                                // when the LineEnd was created; the new end is
                                                // selected.
                                                thisConn.connection = null;
                                                lineend.SelectObject();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } catch { }

            // Merging: connectors of a removed component that lie on one vertical or horizontal
            // line are treated as a pass-through pair.
            if (combine_tri_lines) {
                foreach (FTComponent thisComp in dupl_comps) {
                    try {
                        // dir 0 groups connectors by rounded centre X (a column), and dir 1 groups
                        // them by rounded centre Y (a row).
                        for (int dir = 0; dir < 2; dir++) {
                            List<FTConnector> compconns = thisComp.connectors();
                            Dictionary<int, List<FTConnector>> compMatches = new Dictionary<int, List<FTConnector>>();
                            foreach (FTConnector thisConn in compconns) {
                                double xory = (dir == 1) ? thisConn.Center.Y : thisConn.Center.X;
                                // Example: centres at Y 19.6 and 20.2 both round to 20, so in dir
                                // 1 they fall in the same group.
                                int axis = (int)(Math.Round(xory));
                                if (!compMatches.ContainsKey(axis)) {
                                    compMatches[axis] = new List<FTConnector>(2);
                                }
                                compMatches[axis].Add(thisConn);
                            }
                            foreach (List<FTConnector> matches in compMatches.Values) {
                                // Only groups of exactly two are merged; three or more connectors
                                // on one line are left alone.
                                if (matches.Count == 2 && matches != null && matches.Count == 2) {
                                    FTConnector con1 = matches[0];
                                    FTConnector con2 = matches[1];
                                    try {
                                        // A jump component always qualifies; otherwise at least
                                        // one partner component must not be a jump. A missing
                                        // connection throws, and that pair is skipped.
                                        if (thisComp.isJump || !con1.connection.component.isJump || !con2.connection.component.isJump) {
                                            // Both partners must stay in the circuit and belong to
                                            // different components before ReplaceLinesOnBothSides
                                            // joins them.
                                            if (!removed_ids.ContainsKey(con1.connection.component) && !removed_ids.ContainsKey(con2.connection.component) && con1.connection.component != con2.connection.component) {
                                                thisComp.ReplaceLinesOnBothSides(con1, con2);
                                            }
                                        }
                                    } catch { }
                                }
                            }
                        }
                    } catch { }
                }
            }
            // Cleanup: parent, linked object, jumped device and attribute references that point
            // outside the selection are cleared.
            foreach (FTComponent thisComp in dupl_comps) {
                if (thisComp.parent != null) {
                    if (!removed_ids.ContainsKey(thisComp.parent)) {
                        thisComp.parent = null;
                    }
                }
                if (thisComp.linkedObject != null) {
                    if (!removed_ids.ContainsKey(thisComp.linkedObject)) {
                        thisComp.linkedObject = null;
                    }
                }
                foreach (FTConnector thisConn in thisComp.GetAllConnectors(conlist)) {
                    if (thisConn.jumpeddevice != null) {
                        if (!removed_ids.ContainsKey(thisConn.jumpeddevice)) {
                            thisConn.jumpeddevice = null;
                        }
                    }
                    if (thisConn.connection != null) {
                        // A connection counts as internal when the partner component is also
                        // selected.
                        bool exists = removed_ids.ContainsKey(thisConn.connection.component);
                        if (exists) {
                            FTLine topl = thisConn.line;
                            if (topl == null) {
                                topl = thisConn.connection.line;
                            }
                            if (topl != null) {
                                int layer = topl.GraphProps.layer;
                                // A line on an out-of-range or hidden layer makes the connection
                                // count as external, so it is cut even between two selected
                                // components.
                                if (layer < 0 || layer > 0xff || (DrawingLayers.Layers[layer] != null && !DrawingLayers.Layers[layer].visible)) {
                                    exists = false;
                                }
                                if (topl.parent != null) {
                                    if (!removed_ids.ContainsKey(topl.parent)) {
                                        topl.parent = null;
                                    }
                                }
                                foreach (FTComponent.ComponentAttribute thisAtt in topl.attributes) {
                                    if (thisAtt.component != null) {
                                        if (!removed_ids.ContainsKey(thisAtt.component)) {
                                            thisAtt.component = null;
                                        }
                                    }
                                }
                            }
                        }
                        // External connections are broken here, on both sides.
                        if (!exists) {
                            try {
                                // Connectors of jump components with this gate mapping are hidden
                                // once their connection is cut; a failure here is ignored.
                                if (thisConn.component.isJump && thisConn.MoGateMapping == "GC_T_A") {
                                    thisConn.GraphProps.visible = false;
                                }
                                if (thisConn.connection.component.isJump && thisConn.connection.MoGateMapping == "GC_T_A") {
                                    thisConn.connection.GraphProps.visible = false;
                                }
                            } catch { }
                            // Only one line is dropped: the connector's own line if it has one,
                            // otherwise the partner's.
                            if (thisConn.line != null) {
                                thisConn.line = null;
                            } else if (thisConn.connection.line != null) {
                                thisConn.connection.line = null;
                            }
                            // Clearing both directions also changes the partner connector, which
                            // stays in the circuit.
                            thisConn.connection.connection = null;
                            thisConn.connection = null;
                        }
                    } else if (thisConn.line != null) {
                        // A line with no connection behind it is dropped as well.
                        thisConn.line = null;
                    }
                }
                foreach (FTComponent.ComponentAttribute thisAtt in thisComp.attributes) {
                    if (thisAtt.component != null) {
                        if (!removed_ids.ContainsKey(thisAtt.component)) {
                            thisAtt.component = null;
                        }
                    }
                }
            }
            return dupl_comps;
        }

        /// <summary>
        /// Sets every component, connector and connector line back to Normal. previousHighlighted
        /// is reset to -1 on each line.
        /// </summary>
        public void ClearHighlighting() {
            List<FTConnector> conlist = new List<FTConnector>();
            foreach (FTComponent thisComp in this.Components) {
                thisComp.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Normal;
                foreach (FTConnector thisConn in thisComp.GetAllConnectors(conlist)) {
                    thisConn.GraphProps.state = FTConnector.ConnectorGraphics.State.Normal;
                    if (thisConn.line != null) {
                        thisConn.line.GraphProps.state = FTLine.LineGraphics.State.Normal;
                        thisConn.line.GraphProps.previousHighlighted = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the draw state of locked components, their connectors and their lines back to
        /// Normal. No component is taken out of Components here.
        /// </summary>
        public void DeleteLocked() {

            List<FTConnector> conlist = new List<FTConnector>();

            foreach (FTComponent thisComp in Components) {
                bool remove = false;
                int layer = (thisComp.is_move_packed) ? thisComp._f399e_().GraphProps.layer : thisComp.GraphProps.layer;
                // A component counts as locked when its layer index is outside 0..255, or its
                // layer entry exists and is not editable.
                if (layer < 0 || layer > 0xff || (DrawingLayers.Layers[layer] != null && !DrawingLayers.Layers[layer].editable)) {
                    remove = true;
                }
                // A group with members also counts as locked when IsSelectable rejects it for the
                // current layers.
                if (thisComp.group_members != null && thisComp.group_members.Count > 0 && !thisComp.IsSelectable(DrawingLayers.Layers)) {
                    remove = true;
                }
                if (remove) {
                    thisComp.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Normal;

                    foreach (FTConnector thisConn in thisComp.GetAllConnectors(conlist)) {
                        thisConn.GraphProps.state = FTConnector.ConnectorGraphics.State.Normal;
                        if (thisConn.line != null) {
                            thisConn.line.GraphProps.state = FTLine.LineGraphics.State.Normal;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the selection out of the circuit. It calls the three-argument overload with
        /// merging on, then removes the returned components from Components together with any
        /// components that own their cable wires. Returns the removed list, or null when nothing is
        /// selected or an exception escapes.
        /// </summary>
        public ComponentList<FTComponent> duplicate_selection(bool include_logo_box_comps, bool keep_lines) {
            try {
                // The arguments are reordered here: combine_tri_lines is true, followed by
                // keep_lines and include_logo_box_comps.
                ComponentList<FTComponent> dupl_comps = duplicate_selection(true, keep_lines, include_logo_box_comps);
                if (dupl_comps != null) {
                    // Selected component IDs, used to tell whether a group parent is also being
                    // removed.
                    HashSet<long> Ids = new HashSet<long>();
                    foreach (FTComponent comp in dupl_comps) {
                        Ids.Add(comp.ID);
                    }
                    {
                        List<FTComponent> extralines = new List<FTComponent>();
                        {
                            // An ID-to-object table over the whole circuit, used to resolve cable
                            // wire IDs.
                            Hashtable allObjectIDs = CollectObjectIDs();

                            foreach (FTComponent comp in dupl_comps) {
                                try {
                                    if (comp.Cable != null) {
                                        foreach (FTComponent.CableInfo.CableWireEntry wire in comp.Cable.wires) {
                                            // Wire IDs that are not positive, unknown, or not
                                            // lines are skipped; a line whose parent is a
                                            // component marks that parent for removal.
                                            if (wire.Id > 0 && allObjectIDs.ContainsKey(wire.Id) && allObjectIDs[wire.Id] is FTLine) {
                                                FTLine line = (FTLine)allObjectIDs[wire.Id];
                                                if (line.parent is FTComponent) {
                                                    extralines.Add((FTComponent)line.parent);
                                                }
                                            }
                                        }
                                    }
                                } catch { }
                                // Removal happens in the same loop as the wire lookup, after the
                                // cable is read.
                                Components.Remove(comp);
                                try {
                                    // The component leaves its group's member list only when the
                                    // group itself is not selected and actually lists it.
                                    if (comp.GroupParent != null && comp.GroupParent.group_members != null && !Ids.Contains(comp.GroupParent.ID) && comp.GroupParent.group_members.Contains(comp)) {
                                        comp.GroupParent.group_members.Remove(comp);
                                    }
                                } catch { }
                            }
                            // Components that own cable wires are removed only after the selected
                            // ones, and even if they were not selected.
                            foreach (FTComponent line in extralines) {
                                Components.Remove(line);
                            }
                        }
                    }
                }
                // The returned components are no longer in Components; their references outside
                // the selection were cut earlier.
                return dupl_comps;
            } catch { }
            return null;
        }
    }
}
