using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace GalriVia {
    /// <summary>
    /// Summary description for FTComponent.
    /// </summary>
    public partial class FTComponent : FTObject, System.Collections.IEnumerable {
        /// <summary> ComponentGraphics represents the graphics that from one or more FTPart. </summary>
        public partial class ComponentGraphics {
            public partial class LayerInfo {
                private DrawingCache _fea4_ = SharedResources.use_image_cache ? new DrawingCache() : null;
                public string description = "";
                private double _f37bf_ = 1.0;
                private double my_scale_y = 1.0;
                private double _f37c3_ = 1.0;
                private double _f37c4_ = 1.0;
                public bool visible = true;
                public static ExtentOptions _f37de_ = new ExtentOptions(true, true, true, true, true, true, false);
                /// <summary>_f37f8_ loops through the primitives that make up 
                /// the component and for each primitive finds out if point passed in is near the primitive.
                /// if an overlap is found, then a second primitive that has some overlap is returned as well.
                /// For example, line overlapping a polyline will returns both primitives as being within a radius from the point.
                /// </summary>
                /// <param name="point">The point passed in.</param>
                /// <param name="o">The absolute origin of the component w.r.t the schematic.</param>
                /// <param name="hit_point">The point on the primitive nearest to the point passed into it.</param>
                /// <param name="snap_points">Output points for snap to endpoint</param>
                /// <param name="selection_radius">The radius in world coordinates that we use for selection.</param>
                public System.Collections.Generic.List<LayerPrimitive> _f37f8_(PointD point, PointD o, out PointD hit_point,
                    System.Collections.Generic.List<PointD> snap_points,double selection_radius, ExtentOptions options) {
                    // sub_prim1 is an out value of the first hit test and is reused in every later
                    // GetYPoint call on s, so each evaluation stays on the same segment of s that
                    // the cursor hit.
                    int sub_prim1 = 0; /* the endpoint idx of prim we are testing */
                    // best_dist starts at the selection radius, so an intersection farther than
                    // the radius from the cursor is never reported.
                    double best_dist = selection_radius;
                    PointD best_point = new PointD();               
                    System.Collections.Generic.List<LayerPrimitive> result = new System.Collections.Generic.List<LayerPrimitive>(2);
                    if(primitives == null) goto some_error;
                    if(primitives.Length == 0) goto some_error;
                    if(!visible) goto some_error;
                    // Each unordered pair of primitives is tested once, because the inner loop
                    // starts at j+1. Text primitives are skipped as both first and second partner.
                    for(int j = 0; j < primitives.Length; j++) {
                        LayerPrimitive s = primitives[j];
                        bool in_interior;
                        if(s._f36d0_ != LayerPrimitive.PrimitiveType.Text && s._f377b_(point, new PointD(o.X + reference_x, o.Y + reference_y), 
                            rotation, _fde8_, _fde9_, _f247_, _f248_, false, out hit_point, 
                            out in_interior, out sub_prim1,selection_radius, options)) {
                            // ipt keeps the hit on s, because the hit test of s2 in the inner loop
                            // overwrites hit_point. It is restored at the start of each inner pass
                            // so every candidate s2 is tested against the same point on s.
                            PointD ipt = hit_point;
                            for(int k = j+1; k < primitives.Length; k++) {
                                hit_point = ipt;
                                LayerPrimitive s2 = primitives[k];
                                if(s2._f36d0_ == LayerPrimitive.PrimitiveType.Text) continue;
                                PointD circ_pt = point;
                                int sub_prim2 = 0;
                                // s2 is hit-tested at the point found on s, not at the cursor.
                                // Only primitives that pass within the radius of that point become
                                // intersection candidates.
                                if(!s.Equals(s2) && s2._f377b_(hit_point, new PointD(o.X + reference_x, o.Y + reference_y), 
                                    rotation, _fde8_, _fde9_, _f247_, _f248_, false, out circ_pt, 
                                    out in_interior, out sub_prim2,selection_radius, options)) {
                                    /* we have found that there is a bb hit with two distinct prims.Now we need to 
                                     * find the point on both prims nearest the cursor */
                                    
                                    /* first we make sure that the two primitives are not just overlapping pieces of 
                                     * the same lines / arc / circles
                                     */
                                    if(s._f36d0_ == LayerPrimitive.PrimitiveType.Line && s._f36d0_ == s2._f36d0_) {
                                        // Two lines whose direction angles match under _f3bf1_ are
                                        // treated as pieces of the same line. They have no single
                                        // crossing point, so the pair is skipped.
                                        double cmpval = Math.Atan2(s.y1 - s.y2,s.x1 - s.x2);
                                        double cmpval2 = Math.Atan2(s2.y1 - s2.y2, s2.x1 - s2.x2);
                                        if(FTCompare._f3bf1_(cmpval,cmpval2)) {
                                            continue;
                                        }
                                    }

                                    // max_dist holds the gap between the two curves from the
                                    // previous pass. It starts as the gap at the first hit and
                                    // drives the divergence counter below.
                                    double max_dist = FTCompare.Distance(hit_point, circ_pt);
                                    double mpx = hit_point.X;
                                    double py = hit_point.Y;
                                    double py2 = hit_point.Y;
                                    double cpy = circ_pt.Y;
                                    double py3 = hit_point.Y;
                                    double cpy2 = circ_pt.Y;
                                    double cpy3 = circ_pt.Y;
                                    PointD old_hit = hit_point;
                                    PointD npt = hit_point;
                                    PointD npta = hit_point;
                                    // delta is the step in X, in world units, for the
                                    // central-difference slope estimate. It must stay small
                                    // against the primitive size but large enough that the two
                                    // sampled differences do not cancel to nothing.
                                    double delta = .001;

                                    
                                    /* gradiant descent method is used here */
                                    int count = 0;
                                    int num_iterations = 0;
                                    // This is a Newton-style search on f(x) = y_s2(x) - y_s(x).
                                    // Each pass evaluates f at mpx, at mpx+delta and at mpx-delta,
                                    // then moves mpx toward the root of f.
                                    while(true) {
                                        old_hit.X = mpx;
                                        old_hit.Y = py;
                                        circ_pt.X = old_hit.X;
                                        // Both primitives are evaluated at the same X through
                                        // GetYPoint, so the gap between hit_point and circ_pt is
                                        // vertical only.
                                        s2.GetYPoint(circ_pt, new PointD(o.X + reference_x,o.Y + reference_y),rotation,_fde8_,_fde9_,_f247_,_f248_,false, out hit_point,sub_prim2, options);                                    
                                        py = hit_point.Y;
                                        old_hit.Y = cpy;
                                        s.GetYPoint(hit_point,new PointD(o.X + reference_x,o.Y + reference_y),rotation,_fde8_,_fde9_,_f247_,_f248_,false,out circ_pt, sub_prim1, options);
                                        cpy = circ_pt.Y;
                                        old_hit.X = circ_pt.X;
                                        // A curve may report a point at a different X from the one
                                        // asked for, for example at the end of its range. The X
                                        // that s returned is then fed back to s2, and the search
                                        // stops if the two still disagree, because f is no longer
                                        // defined at a common X.
                                        if(!FTCompare._f3bf1_(hit_point.X, circ_pt.X)) {
                                            old_hit.X = circ_pt.X;
                                            s2.GetYPoint(circ_pt, new PointD(o.X + reference_x, o.Y + reference_y), rotation, _fde8_, _fde9_, _f247_, _f248_, false, out hit_point, sub_prim2, options);
                                            if(!FTCompare._f3bf1_(hit_point.X, circ_pt.X))
                                                break;
                                            py = hit_point.Y;
                                            old_hit.X = circ_pt.X = hit_point.X;
                                        }                                    
                                        
                                        // delta_y is f(x) at the current estimate and is the
                                        // numerator of the Newton step.
                                        double delta_y = hit_point.Y - circ_pt.Y;

                                        double dist = FTCompare.Distance(hit_point, circ_pt);
                                        // The search ends when the two points coincide. It also
                                        // ends when they are already within the radius but the
                                        // point has moved farther from the cursor than the best
                                        // intersection so far, since that pair cannot win.
                                        if(FTCompare._f3bf1_(hit_point, circ_pt) || (dist < selection_radius) && 
                                            (FTCompare.Distance(point, hit_point) > best_dist))
                                            break;
                                        // The probes shift old_hit.X by +delta and then by
                                        // -2*delta. The +delta further down brings it back to the
                                        // centre, and mpx is computed from that centre.
                                        old_hit.X += delta;
                                        // py2, cpy2, py3 and cpy3 carry the Y from the previous
                                        // pass of each probe as the start value handed to
                                        // GetYPoint, which matters for curves with more than one Y
                                        // at a given X.
                                        old_hit.Y = py2;
                                        circ_pt.X = old_hit.X;
                                        s2.GetYPoint(circ_pt, new PointD(o.X + reference_x,o.Y + reference_y),rotation,_fde8_,_fde9_,_f247_,_f248_,false, out npt,sub_prim2, options);                                    
                                        py2 = npt.Y;
                                        old_hit.Y = cpy2;
                                        hit_point.X = old_hit.X;
                                        s.GetYPoint(hit_point,new PointD(o.X + reference_x,o.Y + reference_y),rotation,_fde8_,_fde9_,_f247_,_f248_,false,out npta, sub_prim1, options);
                                        cpy2 = npta.Y;
                                        double delta_y2 = npt.Y - npta.Y;
                                        old_hit.X -= (2 * delta);
                                        old_hit.Y = py3;
                                        circ_pt.X = old_hit.X;
                                        s2.GetYPoint(circ_pt, new PointD(o.X + reference_x,o.Y + reference_y),rotation,_fde8_,_fde9_,_f247_,_f248_,false, out npt,sub_prim2, options);
                                        py3 = npt.Y;
                                        old_hit.Y = cpy3;
                                        hit_point.X = old_hit.X;
                                        s.GetYPoint(hit_point,new PointD(o.X + reference_x,o.Y + reference_y),rotation,_fde8_,_fde9_,_f247_,_f248_,false,out npta, sub_prim1, options);
                                        cpy3 = npta.Y;
                                        double delta_y3 = npt.Y - npta.Y;
                                        // If the two side differences are almost equal, the
                                        // estimated slope of f is near zero and the next step
                                        // would divide by it. The search stops instead of jumping
                                        // far away.
                                        if(Math.Abs(delta_y2 - delta_y3) < 1e-8) break;
                                        old_hit.X += delta;
                                        // The Newton step x - f / f' is halved to damp overshoot.
                                        // f' is (delta_y2 - delta_y3) / (2*delta). For example,
                                        // delta_y = 0.4 with a slope of 2 gives a full step of
                                        // 0.2, so mpx moves by 0.1.
                                        mpx = old_hit.X - ((delta_y / ((delta_y2 - delta_y3) / (2 * delta))) / 2.0);

                                        /* check if our x value is converging enough */
                                        if(dist >= max_dist)
                                            count++;
                                        if(count > 10)
                                            break;
                                        // This is a hard cap of about 100 passes, so a search that
                                        // oscillates still ends.
                                        if(num_iterations++ > 100)
                                            break;
                                        max_dist = dist;
                                    }
                                    // After the search, both curves are evaluated once more at the
                                    // final X. Each result must then pass the hit test again and
                                    // the two points must coincide, or the pair is dropped.
                                    s2.GetYPoint(hit_point,new PointD(o.X + reference_x,o.Y + reference_y),rotation,_fde8_,_fde9_,_f247_,_f248_,false,out circ_pt,sub_prim2, options);
                                    s.GetYPoint(circ_pt,new PointD(o.X + reference_x,o.Y + reference_y),rotation,_fde8_,_fde9_,_f247_,_f248_,false,out hit_point,sub_prim1, options);
                                    if(!s2._f377b_(circ_pt, new PointD(o.X + reference_x,o.Y + reference_y),
                                        rotation,_fde8_,_fde9_,_f247_,_f248_,false,out circ_pt,
                                        out in_interior, out sub_prim1,selection_radius, options))
                                        continue;
                                    if(!s._f377b_(hit_point, new PointD(o.X + reference_x,o.Y + reference_y),
                                        rotation,_fde8_,_fde9_,_f247_,_f248_,false,out hit_point,
                                        out in_interior, out sub_prim1,selection_radius, options))
                                        continue;
                                    // Only a real common point is accepted. Two curves that simply
                                    // stayed within the radius of each other do not count.
                                    if(!FTCompare._f3bf1_(hit_point,circ_pt)) continue;

                                    /* ignore segment gaps */
                                    PointD p1 = new PointD(hit_point.X + _f35ff_,hit_point.Y);
                                    PointD tp1 = new PointD(p1);
                                    s2.GetYPoint(p1,new PointD(o.X + reference_x,o.Y + reference_y),rotation,_fde8_,_fde9_,_f247_,_f248_,false,out tp1,sub_prim2, options);
                                    s.GetYPoint(tp1,new PointD(o.X + reference_x,o.Y + reference_y),rotation,_fde8_,_fde9_,_f247_,_f248_,false,out p1, sub_prim1, options);
                                    if(!FTCompare._f3bf1_(p1, hit_point) && !FTCompare._f3bf1_(tp1,hit_point) && FTCompare._f3bf1_(p1,tp1)) /* ignore disjoint overlaps */
                                        continue;
         
                                    double dist3 = FTCompare.Distance(point, hit_point);
                                    // Each closer intersection replaces the returned pair. Its
                                    // point is also appended to snap_points, so the list keeps points
                                    // from earlier, farther candidates too.
                                    if(dist3 < best_dist) {
                                        best_dist = dist3;
                                        result.Clear();
                                        result.Add(s);
                                        result.Add(s2);
                                        best_point = circ_pt;
                                        snap_points.Add(best_point);
                                    }
                                }
                            }
                        }
                    }  
                    // Only a pair counts as a result. One primitive alone never yields an
                    // intersection.
                    if(result.Count > 1) {
                        hit_point = best_point;
                        return result;
                    }
                // Every early exit and every miss returns an empty list with hit_point reset to a
                // default point.
                some_error:
                    hit_point = new PointD();
                    return new System.Collections.Generic.List<LayerPrimitive>();
                }
                /// <summary>_f3805_ loops through the prims that make up the component. For each prim that is hit,
                /// the endpoints found are also returned.
                /// If multiple prims are hit, then the one that is closest to the input point is returned.
                /// </summary>
                /// <param name="point">The point passed in.</param>
                /// <param name="o">The absolute origin of the component.</param>
                /// <param name="hit_point">The point on the primitive nearest to the point passed into it.</param>
                /// <param name="snap_points">Output points for endpoint</param>
                /// <param name="selection_radius">Snap radius in world coordinates.</param>
                public System.Collections.Generic.List<LayerPrimitive> _f3805_(PointD point, PointD o, out PointD hit_point , System.Collections.Generic.List<PointD> snap_points,
                    double selection_radius, ExtentOptions options) { /* find endpoints in point */
                    int sub_prim = 0;
                    if(primitives == null) goto some_error;
                    if(primitives.Length == 0) goto some_error;
                    PointD hit_prim = new PointD();
                    if(!visible) goto some_error;
                    double best_dist = selection_radius;
                    System.Collections.Generic.List<LayerPrimitive> result = new System.Collections.Generic.List<LayerPrimitive>(2);
                    for(int j = 0; j < primitives.Length; j++) {
                        LayerPrimitive s = primitives[j];
                        bool in_interior;
                        if(s._f377b_(point, new PointD(o.X + reference_x,o.Y + reference_y),
                            rotation,_fde8_,_fde9_,_f247_,_f248_,false,out hit_point,
                            out in_interior, out sub_prim,selection_radius, options)) {
                            // SnapToEndpoint replaces hit_point with the point it chooses on s and may
                            // add snap points to snap_points for every primitive that is hit, not only
                            // for the closest one.
                            s.SnapToEndpoint(hit_point, new PointD(o.X + reference_x, o.Y + reference_y), rotation, _fde8_, _fde9_, _f247_, _f248_, false, out hit_point, snap_points, sub_prim, selection_radius, options);
                            double dist = FTCompare.Distance(point, hit_point);
                            // The comparison is strict and starts at the radius. Of primitives at
                            // an equal distance, the first in array order wins, and at most one
                            // primitive is returned.
                            if(dist < best_dist) {
                                best_dist = dist;
                                result.Clear();
                                result.Add(s);
                                hit_prim = hit_point;
                            }
                        }
                    }
                    if(result.Count > 0) {
                        hit_point = hit_prim;
                        return result;
                    }
                some_error:
                    hit_point = new PointD();
                    return new System.Collections.Generic.List<LayerPrimitive>();
                }
                /// <summary>_f3806_ loops through the prims that make up the component. If any of the prims have points that are within
                /// the radius of the point passed into the function, the prim is returned.
                /// If multiple prims are hit, then the one that is closest to the input point is returned.</summary>
                /// <param name="point">The point requesting information.</param>
                /// <param name="o">The absolute origin of the component.</param>
                /// <param name="hit_point">The point on the primitive nearest to the point passed into it.</param>
                /// <param name="selection_radius">The radius in world coordinates.</param>
                public System.Collections.Generic.List<LayerPrimitive> _f3806_(PointD point, PointD o, out PointD hit_point, 
                    double selection_radius, ExtentOptions options) {
                    int sub_prim = 0;
                    if(primitives == null) goto some_error;
                    if(primitives.Length == 0) goto some_error;                
                    if(!visible) goto some_error;
                    PointD hit_prim = new PointD();
                    double best_dist = selection_radius;
                    System.Collections.Generic.List<LayerPrimitive> result = new System.Collections.Generic.List<LayerPrimitive>(2);
                    for(int j = 0; j < primitives.Length; j++) {
                        LayerPrimitive s = primitives[j];
                        bool in_interior;
                        bool hit;
                        // A primitive that is not a polyline is always examined, even when the hit
                        // test fails. hit_point then falls back to the cursor point, so SnapToMarker
                        // can still look for a point near the cursor.
                        if((hit = s._f377b_(point, new PointD(o.X + reference_x,o.Y + reference_y),
                            rotation,_fde8_,_fde9_,_f247_,_f248_,false,out hit_point,
                            out in_interior, out sub_prim,selection_radius, options)) ||
                            s._f36d0_ != LayerPrimitive.PrimitiveType._e19c_) { // not polyline
                            if(!hit)
                                hit_point = point;
                            // SnapToMarker takes no snap-point list and no flag argument, unlike the
                            // other snap helpers here.
                            s.SnapToMarker(hit_point, new PointD(o.X + reference_x,o.Y + reference_y),
                                rotation,_fde8_,_fde9_,_f247_,_f248_,out hit_point, selection_radius, options);
                            double dist = FTCompare.Distance(point, hit_point);
                            if(dist < best_dist) {
                                best_dist = dist;
                                result.Clear();
                                result.Add(s);
                                hit_prim = hit_point;
                            }
                        }
                    }
                    if(result.Count > 0) {
                        hit_point = hit_prim;
                        return result;
                    }
                some_error:
                    hit_point = new PointD();
                    return new System.Collections.Generic.List<LayerPrimitive>();
                }
                /// <summary>_f3807_ loops through the primitives that make up the component. If one of the 
                /// prims is found within the radius of the point passed to the function, it is returned.
                /// It is possible that an isolated prim can be returned instead of a group even though a point
                /// near another prim may be in the same group. See _f380b_ for more details.
                /// </summary>
                /// <param name="point">The point passed to the function.</param>
                /// <param name="o">The absolute origin of the component.</param>
                /// <param name="hit_point">The point on the primitive nearest to the point passed into it.</param>
                /// <param name="snap_points">Output points for snap to endpoint</param>
                /// <param name="selection_radius">The radius in world coordinates.</param>
                public System.Collections.Generic.List<LayerPrimitive> _f3807_(PointD point, PointD o, out PointD hit_point, System.Collections.Generic.List<PointD> snap_points,
                    double selection_radius, ExtentOptions options) {
                    int sub_prim = 0;
                    if(primitives == null) goto some_error;
                    if(primitives.Length == 0) goto some_error;
                    if(!visible) goto some_error;
                    
                    System.Collections.Generic.List<PointD> my_points = new System.Collections.Generic.List<PointD>();
                    System.Collections.Generic.List<PointD> best_points = new System.Collections.Generic.List<PointD>();
                    bool found_prim = false;

                    PointD hit_prim = new PointD();
                    double best_dist = selection_radius;
                    System.Collections.Generic.List<LayerPrimitive> result = new System.Collections.Generic.List<LayerPrimitive>(2);
                    for(int j = 0; j < primitives.Length; j++) {
                        LayerPrimitive s = primitives[j];
                        my_points.Clear();
                        bool in_interior;
                        bool hit;
                        // A primitive that is not a polyline is examined even on a hit-test miss,
                        // with the cursor as the start point.
                        if((hit = s._f377b_(point, new PointD(o.X + reference_x,o.Y + reference_y),
                            rotation,_fde8_,_fde9_,_f247_,_f248_,false,out hit_point, out in_interior, out sub_prim,
                            selection_radius, options)) || s._f36d0_ != LayerPrimitive.PrimitiveType._e19c_) { // not polyline
                            if(!hit)
                                hit_point = point;
                            // my_points is cleared for every primitive, so it holds only the snap
                            // points that SnapToMidpoint produced for s.
                            s.SnapToMidpoint(hit_point, new PointD(o.X + reference_x,o.Y + reference_y),rotation,_fde8_,_fde9_,_f247_,
                                _f248_,false,out hit_point, my_points, sub_prim,selection_radius, options);

                            // Until some primitive lies closer than the radius, the points of
                            // every primitive that was really hit are added up. After one is
                            // closer, best_dist drops below the radius and the next closer
                            // primitive replaces the list.
                            if(hit && best_dist >= selection_radius){
                                best_points.AddRange(my_points);
                                found_prim = true;
                            }
                            double dist = FTCompare.Distance(point, hit_point);
                            if(dist < best_dist) {
                                best_points.Clear();
                                best_points.AddRange(my_points);
                                found_prim = true;
                                best_dist = dist;
                                result.Clear();
                                result.Add(s);
                                hit_prim = hit_point;
                            }
                        }
                    }
                    // found_prim can be true while result is empty, when a primitive was hit but
                    // not closer than the radius. Its snap points are still handed back, yet the
                    // method returns no primitive.
                    if(found_prim)
                        snap_points.AddRange(best_points);
                    if(result.Count > 0) {
                        hit_point = hit_prim;
                        return result;
                    }
                some_error:
                    hit_point = new PointD();
                    return new System.Collections.Generic.List<LayerPrimitive>();
                }
                /// <summary>
                /// Group form of the search above. The only differences are the true flag passed to
                /// the hit test and the use of SnapToQuadrant to gather snap points.
                /// </summary>
                public System.Collections.Generic.List<LayerPrimitive> _f380b_(PointD point, PointD o, out PointD hit_point, System.Collections.Generic.List<PointD> snap_points,
                    double selection_radius, ExtentOptions options) { /* find prim in group */
                    int sub_prim = 0;
                    if(primitives == null) goto some_error;
                    if(primitives.Length == 0) goto some_error;
                    if(!visible) goto some_error;
                    System.Collections.Generic.List<PointD> my_points = new System.Collections.Generic.List<PointD>();
                    System.Collections.Generic.List<PointD> best_points = new System.Collections.Generic.List<PointD>();
                    bool found_prim = false;
                    PointD hit_prim = new PointD();
                    double best_dist = selection_radius;
                    System.Collections.Generic.List<LayerPrimitive> result = new System.Collections.Generic.List<LayerPrimitive>(2);
                    for(int j = 0; j < primitives.Length; j++) {
                        LayerPrimitive s = primitives[j];
                        my_points.Clear();
                        bool in_interior;
                        bool hit;
                        // true is passed here, while every other search in this class passes
                        // false.
                        if((hit = s._f377b_(point, new PointD(o.X + reference_x,o.Y + reference_y),
                            rotation,_fde8_,_fde9_,_f247_,_f248_,true,out hit_point, out in_interior, out sub_prim,
                            selection_radius, options)) || s._f36d0_ != LayerPrimitive.PrimitiveType._e19c_) { // not polyline
                            if(!hit)
                                hit_point = point;
                            s.SnapToQuadrant(hit_point, new PointD(o.X + reference_x,o.Y + reference_y),rotation,_fde8_,_fde9_,_f247_,
                                _f248_,out hit_point, my_points, sub_prim,selection_radius, options);

                            // The points of every primitive hit are added up while no primitive is
                            // closer than the radius, as in _f3807_.
                            if(hit && best_dist >= selection_radius) {
                                best_points.AddRange(my_points);
                                found_prim = true;
                            }
                            
                            double dist = FTCompare.Distance(point, hit_point);
                            if(dist < best_dist) {
                                best_points.Clear();
                                best_points.AddRange(my_points);
                                found_prim = true;
                                best_dist = dist;
                                result.Clear();
                                result.Add(s);
                                hit_prim = hit_point;
                            }
                        }
                    }
                    if(found_prim)
                        snap_points.AddRange(best_points);
                    if(result.Count > 0) {
                        hit_point = hit_prim;
                        return result;
                    }
                some_error:
                    hit_point = new PointD();
                    return new System.Collections.Generic.List<LayerPrimitive>();
                }
                /// <summary>
                /// This search is relative to a second point, _f242c_, handed to GetTangentPoint. A
                /// candidate counts only if the point it returns is still on the primitive.
                /// </summary>
                public System.Collections.Generic.List<LayerPrimitive> _f380c_(PointD point, PointD _f242c_, PointD o, out PointD hit_point,
                    System.Collections.Generic.List<PointD> snap_points, double selection_radius, ExtentOptions options) {
                    int sub_prim = 0;
                    // There is no separate empty-array check. An empty array simply skips the loop
                    // and returns the empty result.
                    if(primitives == null) goto some_error;
                    if(!visible) goto some_error;
                    PointD hit_prim = new PointD();
                    double best_dist = selection_radius;
                    System.Collections.Generic.List<LayerPrimitive> result = new System.Collections.Generic.List<LayerPrimitive>(2);
                    for(int j = 0; j < primitives.Length; j++) {
                        LayerPrimitive s = primitives[j];
                        bool in_interior;
                        if(!s._f377b_(point, new PointD(o.X + reference_x,o.Y + reference_y),
                            rotation,_fde8_,_fde9_,_f247_,_f248_,false,out hit_point,
                            out in_interior, out sub_prim,selection_radius, options))
                            continue;
                        // GetTangentPoint moves hit_point to a point derived from _f242c_ and may add snap
                        // points to snap_points before the result is checked.
                        s.GetTangentPoint(hit_point, _f242c_, new PointD(o.X + reference_x,o.Y + reference_y), rotation, _fde8_, _fde9_, _f247_, _f248_,
                            false, out hit_point, snap_points, sub_prim, selection_radius, options);
                        PointD on_prim;
                        // The derived point is hit-tested again and must equal the projected
                        // point. A point that lies off the primitive or outside the radius is
                        // dropped.
                        if(!s._f377b_(hit_point, new PointD(o.X + reference_x,o.Y + reference_y),
                            rotation,_fde8_,_fde9_,_f247_,_f248_,false,out on_prim,
                            out in_interior, out sub_prim,selection_radius, options))
                            continue;
                        if(!FTCompare._f3bf1_(hit_point, on_prim)) continue;
                        double dist = FTCompare.Distance(point, hit_point);
                        if(dist < best_dist) {
                            best_dist = dist;
                            result.Clear();
                            result.Add(s);
                            hit_prim = hit_point;
                        }
                    }
                    if(result.Count > 0) {
                        hit_point = hit_prim;
                        return result;
                    }
                some_error:
                    hit_point = new PointD();
                    return new System.Collections.Generic.List<LayerPrimitive>();
                }
                /// <summary>
                /// Same flow as _f380c_, with FindPerpendicularPoint deriving the point from _f242c_.
                /// </summary>
                public System.Collections.Generic.List<LayerPrimitive> _f380d_(PointD point, PointD _f242c_, PointD o, out PointD hit_point,
                    System.Collections.Generic.List<PointD> snap_points, double selection_radius, ExtentOptions options) {
                    int sub_prim = 0;
                    if(primitives == null) goto some_error;
                    if(!visible) goto some_error;
                    PointD hit_prim = new PointD();
                    double best_dist = selection_radius;
                    System.Collections.Generic.List<LayerPrimitive> result = new System.Collections.Generic.List<LayerPrimitive>(2);
                    for(int j = 0; j < primitives.Length; j++) {
                        LayerPrimitive s = primitives[j];
                        bool in_interior;
                        if(!s._f377b_(point, new PointD(o.X + reference_x,o.Y + reference_y),
                            rotation,_fde8_,_fde9_,_f247_,_f248_,false,out hit_point,
                            out in_interior, out sub_prim,selection_radius, options))
                            continue;
                        s.FindPerpendicularPoint(hit_point, _f242c_, new PointD(o.X + reference_x,o.Y + reference_y), rotation, _fde8_, _fde9_, _f247_, _f248_,
                            false, out hit_point, snap_points, sub_prim, selection_radius, options);
                        PointD on_prim;
                        // The point from FindPerpendicularPoint must still lie on the primitive within the radius
                        // to be accepted.
                        if(!s._f377b_(hit_point, new PointD(o.X + reference_x,o.Y + reference_y),
                            rotation,_fde8_,_fde9_,_f247_,_f248_,false,out on_prim,
                            out in_interior, out sub_prim,selection_radius, options))
                            continue;
                        if(!FTCompare._f3bf1_(hit_point, on_prim)) continue;
                        double dist = FTCompare.Distance(point, hit_point);
                        if(dist < best_dist) {
                            best_dist = dist;
                            result.Clear();
                            result.Add(s);
                            hit_prim = hit_point;
                        }
                    }
                    if(result.Count > 0) {
                        hit_point = hit_prim;
                        return result;
                    }
                some_error:
                    hit_point = new PointD();
                    return new System.Collections.Generic.List<LayerPrimitive>();
                }

                /// <summary>RemovePrimitive removes a primitive from a component.</summary>
                /// <param name="_f4ec8_">Primitive to delete.</param>
                public bool RemovePrimitive(LayerPrimitive _f4ec8_) {
                    if(primitives != null) {
                        // List.Remove deletes only the first element equal to the argument.
                        // Equality of the struct LayerPrimitive is value equality, so a duplicate primitive
                        // with the same field values stays in the array.
                        System.Collections.Generic.List<LayerPrimitive> new_array = new System.Collections.Generic.List<LayerPrimitive>(get_prim_count);
                        new_array.AddRange(primitives);
                        new_array.Remove(_f4ec8_);
                        LayerPrimitive[] new_array2 = new LayerPrimitive[new_array.Count];
                        new_array.CopyTo(new_array2);
                        // _f37e3_ runs before _f37e4_ is handed the new array. Keep this order
                        // when changing how the array is replaced.
                        _f37e3_();
                        _f37e4_(new_array2);
                    }
                    // The result is always true, whether or not anything was removed and even when
                    // there is no primitive array.
                    return true;
                }
                /// <summary>_f3810_ removes primitives from a component.</summary>
                /// <param name="del_prims">List of primitives to be removed</param>
                public bool _f3810_(System.Collections.Generic.List<LayerPrimitive> del_prims) {
                    if(primitives != null) {
                        System.Collections.Generic.List<LayerPrimitive> new_array = new System.Collections.Generic.List<LayerPrimitive>(get_prim_count);
                        new_array.AddRange(primitives);
                        // Every listed primitive removes at most one matching entry. Entries in
                        // del_prims that are not in the component are ignored.
                        foreach(var v in del_prims) 
                            new_array.Remove(v);
                        LayerPrimitive[] new_array2 = new LayerPrimitive[new_array.Count];
                        new_array.CopyTo(new_array2);
                        _f37e3_();
                        _f37e4_(new_array2);
                    }
                    return true;
                }
                /// <summary>RemoveHatchLines removes all the fill hatch lines from a component.
                /// A fill hatch line is a line with attribute _f36d1_ = true, and type is a LINE.</summary>
                public bool RemoveHatchLines() {
                    if(primitives != null) {
                        System.Collections.Generic.List<LayerPrimitive> new_array = new System.Collections.Generic.List<LayerPrimitive>(get_prim_count);
                        new_array.AddRange(primitives);
                        // The candidates come from _f37e1_, while the copy that is kept is built
                        // from primitives. Only entries found in both are removed.
                        foreach(var v in _f37e1_)
                            if(v._f36d0_ == LayerPrimitive.PrimitiveType.Line && v._f36d1_)
                                new_array.Remove(v);
                        LayerPrimitive[] new_array2 = new LayerPrimitive[new_array.Count];
                        new_array.CopyTo(new_array2);
                        _f37e3_();
                        _f37e4_(new_array2);
                    }
                    return true;
                }

                /// <summary>ScaleRotationSettings holds the settings for scaling and rotation.</summary>
                public class ScaleRotationSettings {
                    public _s2c_ ScaleX = new _s2c_();
                    public _s2c_ ScaleY = new _s2c_();
                    public _s2c_ Rotation = new _s2c_();
                    public _s2c_ _f36c3_ = new _s2c_();
                    public _s2c_ _f36c4_ = new _s2c_();
                }
                /// <summary>HatchFillOptions holds the selected hatch fill options (spacing, angle, color, line style).
                /// Useful for saving and restoring selections, and to
                /// transfer options from component to component.</summary>
                public class HatchFillOptions {
                    /// <summary>
                    /// These are distances in drawing units before scaling. CreateHatchingParameters multiplies
                    /// spacing and _f36c5_ by its factor, but not the thicknesses or the angles.
                    /// </summary>
                    public double spacing = 5.0f;
                    public double angle = 45.0f;
                    public Color col = Color.Black;
                    public LineStyle style = LineStyle.STY_STDLINE;
                    public double thickness = SharedResources.default_line_width;
                    public bool _f36ca_ = false;
                    public bool _f1247_ = false;
                    public bool _f1248_ = false;
                    public double _f36c5_ = 5.0;
                    public double _f36c6_ = -45.0;
                    public Color _f36c7_ = Color.Black;
                    public LineStyle _f36c8_ = LineStyle.STY_STDLINE;
                    public double _f36c9_ = SharedResources.default_line_width;
                    /// <summary>
                    /// Builds hatch settings for a given scale. For example, spacing 5.0 with
                    /// _f1cde_ = 2 gives a Spacing of 10 and an _f3ed4_ of 10, while the angles 45
                    /// and -45 pass through unchanged.
                    /// </summary>
                    public HatchingParameters CreateHatchingParameters(double _f1cde_) {
                        return new HatchingParameters  {
                            Angle = angle,
                            LineColor = col,
                            Spacing = spacing  * _f1cde_,
                            LineStyle = style,
                            _f3ed1_ = thickness,
                            _f3ed3_ = _f36c6_,
                            LineColor2 = _f36c7_,
                            _f3ed4_ = _f36c5_ * _f1cde_,
                            _f3ed0_ = _f36c8_,
                            _f3ed2_ = _f36c9_,
                            _f3ed7_ = _f36ca_
                        };
                    }
                    /// <summary>
                    /// MemberwiseClone is shallow. All fields here are value types, enums or Color,
                    /// so the copy shares no mutable state with the source.
                    /// </summary>
                    public HatchFillOptions Clone() { return (HatchFillOptions)MemberwiseClone(); }
                }
                /// <summary>LayerPrimitive holds one drawing primitive of a component, such as a line,
                /// rectangle or text, with its coordinates, colors and text settings.
                /// The primitives are struct's for memory managemnet considerations.</summary>
                [StructLayout(LayoutKind.Sequential)]
                public partial struct LayerPrimitive {
                    private double _f31d5_;
                    private double _f3117_;
                    private double _f3118_;
                    private double f4;
                    private double f5;
                    private double f6;
                    private double f7;
                    private double f8;
                    private double f9;
                    /// <summary>
                    /// _f36cd_, _f33f_, TextLines and _f987_ are arrays, so copying this struct
                    /// shares them between the copies.
                    /// </summary>
                    private double[] _f36cd_;
                    private double[] _f33f_;
                    public Color _f334b_;
                    public Color _f2e82_;
                    public Color bg_color2;
                    public bool _f36d6_;
                    public static bool _f3376_ { 
                        get {
                            return SharedResources._f3376_;
                        } 
                    }
                    public string text {
                        get {
                            // text is slot 0 of TextLines. Reading or writing it throws if TextLines
                            // is null or empty.
                            return TextLines[0];
                        }
                        set {
                            TextLines[0] = value;
                        }
                    }
                    public string comment {
                        get {
                            // comment shares its storage with font_name, so setting one changes
                            // the other.
                            return font_name;
                        }
                        set {
                            font_name = value;
                        }
                    }
                    public string _f36cf_ {
                        get {
                            // When is_linked is false, slot 1 of TextLines is read, and a null or
                            // short array yields null. When is_linked is true, this returns text.
                            if(!is_linked)
                                return TextLines != null ? TextLines.Length >= 2 ? TextLines[1] : null : null;
                            return text;
                        }
                        set {
                            // The setter replaces the whole TextLines array, so text in slot 0 is
                            // lost. Slot 0 becomes image_link or null.
                            if(is_linked)
                                TextLines = new string[]{ image_link, value };
                            else
                                TextLines = new string[]{ null, value };
                        }
                    }
                    public string image_link {
                        get {
                            // When is_linked is false, the link is the file name of the shared
                            // resource in _f36ce_. When it is true, the link is stored as text.
                            if(!is_linked)
                                return _f36ce_ != null ? _f36ce_.file_name : null;
                            return text;
                        }
                        set {
                            if(is_linked)
                                TextLines = new string[]{ value, value };
                            else
                                _f36ce_ = SharedResources.GetImageBuffer(value, true);
                        }
                    }
                    private SharedResources.ImageBuffer _f36ce_;
                    public PrimitiveType _f36d0_ {
                        get { return type; }
                    }
                    private PrimitiveType type;
                    public double x1 {
                        get {
                            return _f31d5_;
                        }
                        set{
                            _f31d5_ = value;
                        }
                    }
                    public double y1 {
                        get {
                            return _f3117_;
                        }
                        set{
                            _f3117_ = value;
                        }
                    }
                    public double x2 {
                        get {
                            // For Rectangle, Text and _e19d_, the stored _f3118_ is a width and x2
                            // is derived. For example, x1 = 10 with a stored value of 4 gives x2 =
                            // 14. For other types, _f3118_ is the end X.
                            if(type == PrimitiveType.Rectangle || type == PrimitiveType.Text || 
                                type == PrimitiveType._e19d_)
                                return _f31d5_ + _f3118_;
                            return _f3118_;
                        }
                        set{
                            // The setter stores the raw value with no conversion. For the
                            // size-based types, writing x2 = 14 makes the width 14, not 4.
                            _f3118_ = value;
                        }
                    }
                    public double y2 {
                        get {
                            // For the size-based types, f4 is a height and y2 is y1 + f4. For
                            // other types, f4 is the end Y.
                            if(type == PrimitiveType.Rectangle || type == PrimitiveType.Text || 
                                type == PrimitiveType._e19d_)
                                return _f3117_ + f4;
                            return f4;
                        }
                        set{
                            f4 = value;
                        }
                    }
                    public double w {
                        get {
                            if(type == PrimitiveType.Rectangle || type == PrimitiveType.Text || 
                                type == PrimitiveType._e19d_)
                                return(_f3118_);
                            // For the other types, width is end minus start, so it is negative
                            // when x2 < x1.
                            return(_f3118_ - _f31d5_);
                        }
                        set{
                            _f3118_ = value;
                        }
                    }
                    public double h {
                        get {
                            // h returns the raw f4. For types that are not size-based this is the
                            // end Y and not a height.
                            return f4;
                        }
                        set{
                            f4 = value;
                        }
                    }
                    public double anchor_x {
                        get {
                            // This is the X of the text anchor. A negative text_stretch swaps Left and
                            // Right, so for example Right with text_stretch < 0 anchors at x1. Other
                            // types always use x1.
                            double pos = x1;
                            if(type == PrimitiveType.Text) {
                                if(text_stretch >= 0 &&
                                    _f2ff8_ == TextAlignHor.Left ||
                                    text_stretch < 0 && _f2ff8_ == TextAlignHor.Right)
                                    pos = x1;
                                else if(text_stretch >= 0 && _f2ff8_ == TextAlignHor.Right ||
                                    text_stretch < 0 && _f2ff8_ == TextAlignHor.Left)
                                    pos = x2;
                                else if(_f2ff8_ == TextAlignHor.Center)
                                    pos = x1 + w / 2;
                            }
                            return pos;
                        }
                    }
                    public double anchor_y {
                        get {
                            // This is the Y of the text anchor. Baseline is taken as three
                            // quarters of the height, so y1 = 0 and h = 20 give 15.
                            double pos = y1;
                            if(type == PrimitiveType.Text) {
                                if(_f2ff7_ == TextAlignVer.Top)
                                    pos = y1;
                                else if(_f2ff7_ == TextAlignVer.Bottom)
                                    pos = y2;
                                else if(_f2ff7_ == TextAlignVer.Center)
                                    pos = y1 + h / 2;
                                else if(_f2ff7_ == TextAlignVer.Baseline)
                                    pos = y1 + h * 0.75;
                            }
                            return pos;
                        }
                    }
                    public LineStyle style;
                    public LineEndCap _f3527_;
                    public LineEndCap _f3528_;
                    public double thickness;
                    public TextAlignHor _f2ff8_;
                    public TextAlignVer _f2ff7_;
                    public string[] TextLines;
                    public double[] _f987_;
                    public string font_name;
                    public System.Drawing.FontStyle _f242_;
                    public long _f400_;
                }
            }
        }
    }
}
