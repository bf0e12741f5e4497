/*
 * Computes how far a drag of some components should be nudged so that one of their points lines up
 * with a point of the rest of the drawing, and which alignment guides to show. _f2f9d_ first
 * gathers snap targets from the other eligible components, from path_points and from
 * intersections. Each target goes into two per-axis key sets, scaled by 10000 and truncated, plus
 * a set of exact points. It then sorts the keys and, for every point of the moving components,
 * keeps the smallest per-axis distance and its signed delta through FindNearestPosition,
 * OfferGridPoint and OfferMovingPoint. If a distance beats the threshold, the offsets are
 * corrected and guide segments are built from the points that now share a row or column.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GalriVia
{
    public partial class FTCircuit
    {
        /// <summary>
        /// Returns true only when a guide array was built, and that only happens after offset_x or
        /// offset_y was changed by a snap. The offsets are both the current drag offset on input
        /// and the snapped offset on output. With more moving components than _f2eca_, nothing is
        /// done and false is returned. Any exception is swallowed by the outer catch, and the
        /// result then depends only on whether a guide array was already assigned.
        /// </summary>
        public bool _f2f9d_(List<FTComponent> moving_components, ref double offset_x, ref double offset_y, out SegmentD[] guides_y, out SegmentD[] guides_x, double grid_step, double snap_range, out bool on_good_point, SnapMode snap_mode, long owner_id, List<PointD> path_points = null)
        {
            guides_x = guides_y = null;
            on_good_point = false;
            if (moving_components.Count > _f2eca_)
                return false;
            try
            {
                // grid_size is the threshold for the whole search: grid_step when the Grid bit is
                // set, otherwise snap_range.
                var grid_size = snap_range;
                if ((snap_mode & SnapMode.Grid) == SnapMode.Grid)
                    grid_size = grid_step;
                // Both start at the threshold in 1/10000 units, for example 50000 for grid_size 5.
                // They then hold the smallest distance found so far on each axis, and ari / ari2
                // hold the signed delta (moving minus target) of that best match. A candidate is
                // only recorded when it is strictly closer, so with no closer target no snap
                // happens.
                double grid_system = grid_size * 10000;
                double grid_system_y = grid_size * 10000;
                double ari = 0;
                double ari2 = 0;
                // good_lines_x and good_lines_y map a coordinate rounded to tenths to the minimum
                // extent along the other axis, and the xy / yx maps hold the maximum. ggx2_1 and
                // ggy_1 are the per-axis target keys, points_used_comp holds exact target points,
                // and points_used holds the moving points' pre-move origins.
                var good_lines_x = new Dictionary<int, double>(Components.Count);
                var good_lines_xy = new Dictionary<int, double>(Components.Count);
                var good_lines_y = new Dictionary<int, double>(Components.Count);
                var good_lines_yx = new Dictionary<int, double>(Components.Count);
                var ggx2_1 = new Dictionary<int, bool>(Components.Count);
                var ggy_1 = new Dictionary<int, bool>(Components.Count);
                var points_used_comp = new Dictionary<PointD, bool>(Components.Count);
                var points_used = new Dictionary<PointD, bool>(moving_components.Count);
                int good_point_x = 0;
                int good_point_y = 0;
                // The good point is set only for a single moving component whose _f3a50_ is 1 and
                // that has a marked connector; otherwise it stays (0, 0). It is kept in 1/10000
                // units until after the snap.
                if (moving_components.Count == 1)
                {
                    var tcomponent = moving_components[0];
                    if (tcomponent._f3a50_ == 1)
                    {
                        var tc = tcomponent.GetFirstMarkedConnector();
                        if (tc != null)
                        {
                            var pt = tc.OriginBeforeMove;
                            // The int casts truncate toward zero. A coordinate whose magnitude
                            // times 10000 exceeds the int range gives an unspecified value from
                            // this unchecked cast.
                            var spojr2 = (int)(pt.X * 10000);
                            var spojr2b = (int)(pt.Y * 10000);
                            good_point_x = spojr2;
                            good_point_y = spojr2b;
                        }
                    }
                }
                var lines3 = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>(Components.Count * 4);
                var connectors = new List<FTConnector>();
                // A component contributes targets only if its layer (the packed one when
                // is_move_packed) is within 0..255 and not an existing invisible layer, its owner
                // matches, its ClassType is nonzero, and it is not itself being moved.
                foreach (FTComponent component in Components)
                {
                    var layer = component.is_move_packed ? component._f399e_().GraphProps.layer : component.GraphProps.layer;
                    if (layer < 0 || layer > 255)
                        continue;
                    if (DrawingLayers.Layers[layer] != null && !DrawingLayers.Layers[layer].visible)
                        continue;
                    // A component with a _f397e_ must have an ID equal to owner_id; one without a
                    // _f397e_ is only kept when owner_id is not positive.
                    if (component._f397e_ != null && component._f397e_.ID != owner_id)
                        continue;
                    if (component._f397e_ == null && owner_id > 0)
                        continue;
                    if (component.ClassType == 0 || moving_components.Contains(component))
                        continue;
                    if ((snap_mode & SnapMode.Connector) != 0)
                    {
                        foreach (var connector in component.GetAllConnectors(connectors))
                        {
                            if (!connector.GraphProps.visible)
                                continue;
                            var spojr3 = connector.Origin.X * 10000;
                            var spojr4 = connector.Origin.Y * 10000;
                            var spojr2 = (int)(spojr3);
                            var spojr2b = (int)(spojr4);
                            // Exact points and the per-axis keys are deduplicated separately, so
                            // two different points with the same X add a single X key.
                            if (!points_used_comp.ContainsKey(connector.Origin))
                            { points_used_comp.Add(connector.Origin, true); }
                            if (!ggx2_1.ContainsKey(spojr2))
                            { ggx2_1.Add(spojr2, true); }
                            if (!ggy_1.ContainsKey(spojr2b))
                            { ggy_1.Add(spojr2b, true); }
                            // Lines of this connector are used only when it is connected to a
                            // component that is not in the moving set.
                            if (connector.line != null && connector.connection?.component != null && !moving_components.Contains(connector.connection.component))
                            {
                                foreach (SegmentD line in connector.line)
                                {
                                    // Segment ends are offset by the connector origin before they
                                    // are stored, so they land in the same absolute space as the
                                    // origins.
                                    line.Offset(connector.Origin);
                                    if (!points_used_comp.ContainsKey(line.p1))
                                        points_used_comp.Add(line.p1, true);
                                    if (!points_used_comp.ContainsKey(line.p2))
                                        points_used_comp.Add(line.p2, true);
                                    // A segment whose ends share X (as judged by _f3bf1_) may add
                                    // an X key, and any other segment a Y key. In both cases the
                                    // key is added only if the _f354d_ / _f354e_ check on
                                    // connector.line passes for the coordinate shifted by +5.
                                    if (FTCompare._f3bf1_(line.p1.X, line.p2.X))
                                    {
                                        if (connector.line._f354d_(line.p1.X + 5))
                                        {
                                            spojr2 = (int)(line.p1.X * 10000);
                                            if (!ggx2_1.ContainsKey(spojr2))
                                                ggx2_1.Add(spojr2, true);
                                        }
                                    }
                                    else
                                    {
                                        if (connector.line._f354e_(line.p1.Y + 5))
                                        {
                                            spojr2b = (int)(line.p1.Y * 10000);
                                            if (!ggy_1.ContainsKey(spojr2b))
                                                ggy_1.Add(spojr2b, true);
                                        }
                                    }
                                }
                            }
                        }

                        if (component.ClassType == FTObject.ObjectType._e165_)
                        {
                            // The center is stored shifted by (-5, -5), the same shift
                            // AddSnapTargetPoint applies, which the +5 added to the guides later
                            // undoes.
                            var center_x = component.GraphProps.center.X - 5;
                            var center_y = component.GraphProps.center.Y - 5;
                            var center_pt = new PointD(center_x, center_y);

                            var center_ix = (int)(center_x * 10000);
                            var center_iy = (int)(center_y * 10000);
                            if (!points_used_comp.ContainsKey(center_pt))
                            { points_used_comp.Add(center_pt, true); }
                            if (!ggx2_1.ContainsKey(center_ix))
                            { ggx2_1.Add(center_ix, true); }
                            if (!ggy_1.ContainsKey(center_iy))
                            { ggy_1.Add(center_iy, true); }

                        }
                    }

                    // With no snap mode bits, none of the shape targets below are collected.
                    if (snap_mode == 0)
                        continue;
                    // Each component's shape targets are gathered inside its own try, so a
                    // component with missing layers or primitives is skipped while the others
                    // still count. lines3 travels with the target sets and is searched for
                    // crossings further down.
                    try
                    {
                        if (component._f3590_)
                        {
                            var line = component.GraphProps.Layers[0]._f37e1_[0];
                            _f2f9b_(snap_mode, ggx2_1, ggy_1, points_used_comp, lines3, component, component.GraphProps.Layers[0], line);
                        }
                        if (component.ClassType == FTObject.ObjectType._e168_)//circle
                        {
                            var line = component.GraphProps.Layers[0]._f37e1_[0];
                            _f2f9b_(snap_mode, ggx2_1, ggy_1, points_used_comp, lines3, component, component.GraphProps.Layers[0], line);
                        }
                        if (component.ClassType == FTObject.ObjectType._e16c_ && component.GraphProps.Layers[0].get_prim_count > 1)//2 point arc
                        {
                            // For a two-primitive _e16c_, only with EndPoint set, the start points
                            // of its first two primitives become targets via _f2f98_.
                            if ((snap_mode & SnapMode.EndPoint) != 0)
                            {
                                var line = component.GraphProps.Layers[0]._f37e1_[0];
                                _f2f98_(component, line.x1, line.y1, ggx2_1, ggy_1, points_used_comp);
                                var line2 = component.GraphProps.Layers[0]._f37e1_[1];
                                _f2f98_(component, line2.x1, line2.y1, ggx2_1, ggy_1, points_used_comp);
                            }


                        }
                        // For ordinary components, every primitive on every non-empty layer is
                        // offered, except those with _f36d1_ set.
                        if (component.ClassType == FTObject.ObjectType.Component && !component.is_named_root_obj)
                        {

                            foreach (var e_layer in component.GraphProps.Layers)
                                if (e_layer.get_prim_count > 0)
                                {
                                    foreach (var line in e_layer._f37e1_)
                                        if (!line._f36d1_)
                                            _f2f9b_(snap_mode, ggx2_1, ggy_1, points_used_comp, lines3, component, e_layer, line);
                                }
                        }
                        if (component.ClassType == FTObject.ObjectType._e167_ || component.ClassType == FTObject.ObjectType.Bitmap)//rectangle or image
                        {
                            var line = component.GraphProps.Layers[0]._f37e1_[0];
                            _f2f9b_(snap_mode, ggx2_1, ggy_1, points_used_comp, lines3, component, component.GraphProps.Layers[0], line);

                        }

                        // Text components and anything carrying a text_box are passed to _f2f9b_
                        // with no layer and a default primitive.
                        if (component.ClassType == FTObject.ObjectType.Text || component.GraphProps.text_box != null)
                        {
                            _f2f9b_(snap_mode, ggx2_1, ggy_1, points_used_comp, lines3, component, null, default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive));
                        }
                        if (component.ClassType == FTObject.ObjectType._e169_)
                        {
                            var line = component.GraphProps.Layers[0]._f37e1_[0];
                            _f2f9b_(snap_mode, ggx2_1, ggy_1, points_used_comp, lines3, component, component.GraphProps.Layers[0], line);
                        }
                    }
                    catch { }

                }

                {
                    // All seven extent options are false; dg is only used by the _f37f8_ query
                    // below.
                    var dg = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(false, false, false, false, false, false, false);
                    try
                    {
                        if (path_points != null)
                            if (snap_mode != 0)
                            {
                                for (int n = 0; n < path_points.Count; n++)
                                {
                                    var pt = path_points[n];
                                    // Every path point is an EndPoint target. Like all targets
                                    // added through AddSnapTargetPoint, it is stored shifted by
                                    // (-5, -5).
                                    if ((snap_mode & SnapMode.EndPoint) != 0)
                                        AddSnapTargetPoint(ggx2_1, ggy_1, points_used_comp, pt);
                                    // The midpoint of each consecutive pair is a target. For
                                    // example, (0,0) and (10,4) give (5,2), which is stored as
                                    // (0,-3).
                                    if ((snap_mode & SnapMode.MidPoint) != 0)
                                        if (n < path_points.Count - 1)
                                        {
                                            var pt_next = path_points[n + 1];
                                            AddSnapTargetPoint(ggx2_1, ggy_1, points_used_comp, new PointD((pt.X + pt_next.X) / 2, (pt.Y + pt_next.Y) / 2));
                                        }
                                    if ((snap_mode & SnapMode.Intersection) != 0)
                                    {
                                        if (n < path_points.Count - 1)
                                        {
                                            var pt_next = path_points[n + 1];
                                            var line_a = new SegmentD(pt, pt_next);
                                            // The inner loop starts at segment n, so each pair (n,
                                            // n2) with n2 >= n is tested once. Crossings found by
                                            // _f391d_ are added as targets.
                                            for (int n2 = n; n2 < path_points.Count - 1; n2++)
                                            {
                                                var ptc = path_points[n2];
                                                var ptc_next = path_points[n2 + 1];
                                                var line2 = new SegmentD(ptc, ptc_next);
                                                if (line_a.IntersectsWith(line2))
                                                {
                                                    var ins = FTMath._f391d_(line_a, line2);
                                                    AddSnapTargetPoint(ggx2_1, ggy_1, points_used_comp, new PointD(ins));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                    }
                    catch { }
                    // Intersections among the collected primitives are found by loading all of
                    // lines3 into a throwaway component's first layer. _f37f8_ is then queried at
                    // the good point (converted back from 1/10000 units) plus the current,
                    // unsnapped offset, with grid_size as range. If it reports crossings, pt2
                    // shifted by +5 becomes a target.
                    if ((snap_mode & SnapMode.Intersection) != 0 && lines3.Count > 1)

                    {
                        var rpt = new List<PointD>();
                        var hc = new FTComponent(FTObject.ObjectType.Component);
                        hc.GraphProps._f3646_("default");
                        hc.GraphProps.Layers[0]._f37e5_(lines3.ToArray());
                        var cross = hc.GraphProps.Layers[0]._f37f8_(new PointD(good_point_x / 10000d + offset_x, good_point_y / 10000d + offset_y), new PointD(0, 0), out var pt2, rpt, grid_size, dg);
                        if (cross != null && cross.Count > 0)
                        {
                            _f2f98_(hc, pt2.X + 5, pt2.Y + 5, ggx2_1, ggy_1, points_used_comp);
                        }
                    }

                    var min_dxg = default(double);
                    var min_dxg2 = default(double);
                    // Keys are sorted once so that FindNearestPosition can binary-search them for every moving
                    // point.
                    var garr = new ArrayList(ggx2_1.Keys);
                    var garry = new ArrayList(ggy_1.Keys);
                    garr.Sort(); garry.Sort();
                    // The best distance and delta are shared across all moving points. The single
                    // closest alignment of any point wins on each axis, and its delta then moves
                    // the whole selection.
                    foreach (var component in moving_components)
                    {
                        foreach (var connector in component.GetAllConnectors(connectors))
                        {
                            if (!connector.GraphProps.visible)
                                continue;
                            // The candidate position is the pre-move origin plus the current
                            // offset. points_used keeps the pre-move origin so it can be re-offset
                            // after the snap.
                            var pt = connector.OriginBeforeMove + new SizeD(offset_x, offset_y);
                            if (!points_used.ContainsKey(connector.OriginBeforeMove))
                            { points_used.Add(connector.OriginBeforeMove, true); }

                            var spojr2 = (int)(pt.X * 10000);
                            var spojr3 = (int)(pt.Y * 10000);
                            // Each axis is searched independently, so X and Y may snap to
                            // different targets.
                            FindNearestPosition(ref grid_system, ref ari, garr, spojr2);
                            FindNearestPosition(ref grid_system_y, ref ari2, garry, spojr3);

                            // In grid mode OfferGridPoint shares the same best-distance state and
                            // may set on_good_point.
                            if ((snap_mode & SnapMode.Grid) == SnapMode.Grid)
                            {
                                var pt_center = new PointD(pt.X + connector.GraphProps.extent.Width / 2, pt.Y + connector.GraphProps.extent.Height / 2);
                                // In grid mode, the center of each connector's extent is also
                                // offered to OfferGridPoint. That step may update the same best distances
                                // and set on_good_point.
                                OfferGridPoint(pt_center, grid_step, ref ari, ref ari2, ref grid_system, ref grid_system_y, ref on_good_point);
                            }
                        }
                        // In grid mode, ungrouped components also offer shape points via
                        // OfferMovingPoint, which works on the same sorted keys and best-distance
                        // state.
                        if ((snap_mode & SnapMode.Grid) == SnapMode.Grid)
                            if (component.GroupParent == null) // not part of group
                            {
                                // A pin offers the four corners of a box half the size of _f3604_
                                // on each side of the component.
                                if (component.ClassType == FTObject.ObjectType._e166_)//pin
                                {
                                    var wi = component.GraphProps._f3604_.Width / 2;
                                    var he = component.GraphProps._f3604_.Height / 2;

                                    OfferMovingPoint(component, -wi, -he, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                    OfferMovingPoint(component, wi, -he, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                    OfferMovingPoint(component, -wi, he, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                    OfferMovingPoint(component, wi, he, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                }
                                else
                                {
                                    try
                                    {
                                        if (component._f3590_)
                                        {
                                            var line = component.GraphProps.Layers[0]._f37e1_[0];
                                            OfferMovingPoint(component, line.x1, line.y1, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                            OfferMovingPoint(component, line.x2, line.y2, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                        }
                                        if (component.ClassType == FTObject.ObjectType._e16c_ && component.GraphProps.Layers[0].get_prim_count > 1)//2 point arc
                                        {
                                            var line = component.GraphProps.Layers[0]._f37e1_[0];
                                            OfferMovingPoint(component, line.x1, line.y1, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                            var line2 = component.GraphProps.Layers[0]._f37e1_[1];
                                            OfferMovingPoint(component, line2.x1, line2.y1, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                        }
                                        if (component.ClassType == FTObject.ObjectType._e167_ || component.ClassType == FTObject.ObjectType.Bitmap)//rectangle or image
                                        {
                                            var line = component.GraphProps.Layers[0]._f37e1_[0];
                                            OfferMovingPoint(component, line.x1, line.y1, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                            OfferMovingPoint(component, line.x2, line.y2, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                            OfferMovingPoint(component, line.x1, line.y2, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                            OfferMovingPoint(component, line.x2, line.y1, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                        }

                                        // Text-like components, including _e16e_ and _e16d_, offer
                                        // the four corners of their extent, centred on the
                                        // component.
                                        if (component.ClassType == FTObject.ObjectType.Text || component.GraphProps.text_box != null || component.ClassType == FTObject.ObjectType._e16e_ || component.ClassType == FTObject.ObjectType._e16d_)
                                        {
                                            OfferMovingPoint(component, -component.GraphProps.extent.Width / 2, -component.GraphProps.extent.Height / 2, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                            OfferMovingPoint(component, component.GraphProps.extent.Width / 2, component.GraphProps.extent.Height / 2, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                            OfferMovingPoint(component, -component.GraphProps.extent.Width / 2, component.GraphProps.extent.Height / 2, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                            OfferMovingPoint(component, component.GraphProps.extent.Width / 2, -component.GraphProps.extent.Height / 2, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                        }
                                        // A text arc offers its center and the four points one r1
                                        // left and right and one r2 up and down from it.
                                        if (component.ClassType == FTObject.ObjectType._e169_)//text_arc
                                        {
                                            var line = component.GraphProps.Layers[0]._f37e1_[0];
                                            OfferMovingPoint(component, line.x1, line.y1, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                            OfferMovingPoint(component, line.x1, line.y1 + line.r2, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                            OfferMovingPoint(component, line.x1, line.y1 - line.r2, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                            OfferMovingPoint(component, line.x1 + line.r1, line.y1, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                            OfferMovingPoint(component, line.x1 - line.r1, line.y1, offset_x, offset_y, grid_step, garr, garry, ref grid_system, ref grid_system_y, ref ari, ref ari2);
                                        }

                                    }
                                    catch { }
                                }
                            }
                    }
                    // A snap happens on each axis where the best distance beat the initial
                    // threshold.
                    if (grid_system < grid_size * 10000 || grid_system_y < grid_size * 10000)
                    {
                        var moveX = grid_system < grid_size * 10000;
                        var moveY = grid_system_y < grid_size * 10000;
                        if (moveX)
                        {
                            // Subtracting the delta lands the best point on its target. For
                            // example, a moving X of 12.3 (123000) whose nearest target is 120000
                            // gives ari 3000, so offset_x changes by -0.3.
                            min_dxg = -ari / 10000;
                            offset_x += min_dxg;
                        }
                        if (moveY)
                        {
                            min_dxg2 = -ari2 / 10000;
                            offset_y += min_dxg2;
                        }
                        // Moving points are re-placed with the snapped offset and keyed by their
                        // coordinate rounded to tenths. The first point in a row or column sets
                        // both the min and max of the other coordinate, and later duplicates are
                        // ignored here.
                        foreach (var pt in points_used.Keys)
                        {
                            var pout3 = pt + new SizeD(offset_x, offset_y);

                            var L = (int)Math.Round(pout3.X * 10, 0);
                            var L2 = (int)Math.Round(pout3.Y * 10, 0);
                            // snapped points
                            if (moveY && !good_lines_y.ContainsKey(L2))
                            {
                                good_lines_y.Add(L2, pout3.X);
                                good_lines_yx.Add(L2, pout3.X);
                            }
                            if (moveX && !good_lines_x.ContainsKey(L))
                            {
                                good_lines_x.Add(L, pout3.Y);
                                good_lines_xy.Add(L, pout3.Y);
                            }

                        }
                        // The good point goes from 1/10000 units plus offset to tenths, the same
                        // scale as the keys below. The tiny nudge makes exact halves round away
                        // from zero: 2.5 becomes 3, where plain Math.Round would give 2.
                        var wx = (good_point_x + offset_x * 10000) / 1000;
                        var qw = (int)Math.Round(wx + Math.Sign(wx) * 0.0000000001);
                        var wx2 = (good_point_y + offset_y * 10000) / 1000;
                        var qw2 = (int)Math.Round(wx2 + Math.Sign(wx2) * 0.0000000001);
                        good_point_x = qw;
                        good_point_y = qw2;
                        // good points for graph mod

                        foreach (var pt in points_used_comp.Keys)
                        {
                            // In this loop L2 holds the X key and L the Y key, the reverse of the
                            // loop above.
                            int L2 = (int)Math.Round(pt.X * 10);
                            var L = (int)Math.Round(pt.Y * 10);
                            // on_good_point is set when any target rounds to the same tenths as
                            // the snapped good point.
                            if ((int)L2 == good_point_x && (int)L == good_point_y)
                                on_good_point = true;
                            // snapped lines

                            if (moveY && good_lines_y.ContainsKey(L))
                            {
                                // Targets sharing a snapped row widen that row's guide to their X,
                                // so the guide spans from the leftmost to the rightmost aligned
                                // point. The else-if is enough because min and max start out
                                // equal.
                                if (pt.X < good_lines_y[L])
                                {
                                    good_lines_y[L] = pt.X;
                                }
                                else if (pt.X > good_lines_yx[L])
                                {
                                    good_lines_yx[L] = pt.X;
                                }
                            }
                            if (moveX && good_lines_x.ContainsKey(L2))
                            {
                                if (pt.Y < good_lines_x[L2])
                                {
                                    good_lines_x[L2] = pt.Y;
                                }
                                else if (pt.Y > good_lines_xy[L2])
                                {
                                    good_lines_xy[L2] = pt.Y;
                                }
                            }
                        }
                        // Guide arrays are created only for non-empty maps, so an axis that did
                        // not snap leaves its guides null.
                        if (good_lines_x.Count > 0)
                        {
                            guides_x = new SegmentD[good_lines_x.Count];
                            int cr = 0;
                            foreach (var line in good_lines_x.Keys)
                            {
                                // The key goes back from tenths to drawing units, and +5 is added
                                // to both ends. For example, key 120 gives a vertical segment at x
                                // 17.0.
                                var key = line / 10d;
                                guides_x[cr++] = new SegmentD(new PointD(key + 5, good_lines_x[line] + 5),
                                    new PointD(key + 5, good_lines_xy[line] + 5));
                            }
                        }

                        if (good_lines_y.Count > 0)
                        {
                            guides_y = new SegmentD[good_lines_y.Count];
                            int cr = 0;
                            foreach (var line in good_lines_y.Keys)
                            {
                                var key = line / 10d;
                                guides_y[cr++] = new SegmentD(new PointD(good_lines_y[line] + 5, key + 5),
                                    new PointD(good_lines_yx[line] + 5, key + 5));
                            }
                        }
                    }


                }
            }
            catch { }
            // The result is true only when a snap happened and at least one guide array was
            // produced.
            return guides_y != null || guides_x != null;
        }

        /// <summary>
        /// Shifts the point by (-5, -5) and records it once. Its X and Y keys (scaled by 10000 and
        /// truncated) are added only when the shifted point is new. For example, (10,20) is stored
        /// as (5,15) with keys 50000 and 150000.
        /// </summary>
        private static void AddSnapTargetPoint(Dictionary<int, bool> ggx2_1, Dictionary<int, bool> ggy_1, Dictionary<PointD, bool> static_comp_points, PointD point)
        {

            point.Offset(-5, -5);
            if (!static_comp_points.ContainsKey(point))
            {
                static_comp_points.Add(point, true);
                var spojr2 = (int)(point.X * 10000);
                var spojr2b = (int)(point.Y * 10000);
                if (!ggx2_1.ContainsKey(spojr2))
                { ggx2_1.Add(spojr2, true); }
                if (!ggy_1.ContainsKey(spojr2b))
                { ggy_1.Add(spojr2b, true); }
            }
        }

        /// <summary>
        /// Finds the entry of pos nearest to v and, if it is strictly closer than min_abs, stores
        /// its distance in min_abs and the signed delta v - entry in best_delta. An empty pos
        /// changes nothing. Because min_abs carries over between calls, calling this for many
        /// points keeps the overall best.
        /// </summary>
        private static void FindNearestPosition(ref double min_abs, ref double best_delta, ArrayList pos, int v)
        {
            // With more than two entries, pos must be sorted ascending. The binary search narrows
            // to the adjacent pair around v. For example, with [0, 50000, 100000, 150000] and v =
            // 123000 it stops at 100000 / 150000.
            if (pos.Count > 2)
            {
                int imin = 0;
                int imax = pos.Count - 1;
                while (imin < imax - 1)
                {
                    int imid = ((imin + imax) / 2);
                    if (v > (int)pos[imid])
                        imin = imid;
                    else
                        imax = imid;
                }
                // The nearer of the two entries wins, and a tie goes to the upper one. In the
                // example the distances are 23000 and 27000, so the delta is 23000.
                double min_x = Math.Abs(v - (int)pos[imin]);
                double max_x = Math.Abs(v - (int)pos[imax]);
                double min_v = default(double);
                if (min_x < max_x)
                {
                    min_v = v - (int)pos[imin];
                }
                else
                {
                    min_v = v - (int)pos[imax];
                }

                // The update requires strictly less, so an equally close later candidate never
                // replaces an earlier one.
                if (Math.Abs(min_v) < min_abs)
                {
                    best_delta = min_v;
                    min_abs = Math.Abs(best_delta);
                }
            }
            else
                foreach (int entry in pos)
                {
                    // With at most two entries a plain scan is used, applying the same
                    // strictly-closer rule.
                    double d;

                    if ((d = Math.Abs(v - entry)) < min_abs)
                    {
                        min_abs = d;
                        best_delta = v - entry;
                    }
                }
        }
    }
}
