using System;
using System.Collections.Generic;

namespace GalriVia
{
    /// <summary>
    /// Class for working with FE components
    /// </summary>
    public partial class FTComponent : FTObject, System.Collections.IEnumerable
    {
        /// <summary>
        /// Class containing FE component graphics data
        /// </summary>
        public partial class ComponentGraphics
        {
            /// <summary>
            /// Class containing information of graphic element of component
            /// </summary>
            public partial class LayerInfo
            {
                public partial struct LayerPrimitive
                {
                    /// <summary>
                    /// Returns true and sets hit_point when a projection of sourcePoint lands on
                    /// this primitive; point is the position that distances are measured from when
                    /// several candidates compete. pref, the offsets and the scales place the
                    /// stored coordinates in the caller's space. intersections is only appended to,
                    /// never cleared, so it can gather results across primitives. index selects the
                    /// segment of the vertex-list type. check_outside is only forwarded to _f377b_.
                    /// Whenever the result is false, hit_point is default(PointD).
                    /// </summary>
                    public bool FindPerpendicularPoint(PointD point, PointD sourcePoint, PointD pref, double rotation, double offsetX, double offsetY, double scaleX, double scaleY, bool check_outside, out PointD hit_point, List<PointD> intersections, int index, double tolerance, ExtentOptions options)
                    {
                        double px = point.X, py = point.Y;
                        // When a flag in options is not set, the matching transform part falls
                        // back to neutral values: rotation to 0, scales to 1 and offsets to 0. The
                        // primitive is then read in its stored coordinates relative to pref.
                        double rot = options._f37cf_ ? rotation : 0, sx = options._f37ce_ ? scaleX : 1, sy = options._f37ce_ ? scaleY : 1, dx = options._f37d0_ ? offsetX : 0, dy = options._f37d0_ ? offsetY : 0;
                        switch (type)
                        {
                            // Line and _e19c_ share the segment projection; for _e19c_ the segment
                            // is the one ending at vertex index.
                            case PrimitiveType.Line:
                            case PrimitiveType._e19c_:
                                double ax, ay;
                                // A rotation whose product with _f3600_ truncates to zero is
                                // treated as no rotation, and the _f3595_ calls are skipped.
                                // _f3595_ with selector 1 yields the X coordinate and with
                                // selector 0 the Y coordinate. Here the test point is turned by
                                // -rot about pref plus the offset.
                                if ((int)(rot * _f3600_) != 0)
                                {
                                    ax = _f3595_(1, -rot, px - pref.X - dx, py - pref.Y - dy) + pref.X + dx;
                                    ay = _f3595_(0, -rot, px - pref.X - dx, py - pref.Y - dy) + pref.Y + dy;
                                    px = ax; py = ay;
                                }
                                if (type == PrimitiveType._e19c_)
                                {
                                    // x_values and y_values hold the vertices. The struct fields
                                    // x1, y1, x2, y2 are borrowed to hold the segment from vertex
                                    // index-1 to vertex index, so index must be at least 1 and
                                    // below the vertex count, or the array read throws.
                                    x1 = x_values[index - 1]; y1 = y_values[index - 1];
                                    x2 = x_values[index]; y2 = y_values[index];
                                }
                                // Segment ends in caller space: each stored coordinate is scaled,
                                // then shifted by pref and the offset.
                                double lineX1 = pref.X + x1 * sx + dx, lineY1 = pref.Y + y1 * sy + dy,
                                    lineX2 = pref.X + x2 * sx + dx, lineY2 = pref.Y + y2 * sy + dy;
                                // The perpendicular is dropped from sourcePoint, and its foot is
                                // taken on the line through the two ends.
                                PointD approx = new PointD(sourcePoint.X, sourcePoint.Y), oref = approx;
                                double refX = oref.X, refY = oref.Y;
                                // The borrowed fields are zeroed once the ends have been computed.
                                // A vertex-list primitive therefore holds zeros in x1 to y2 after
                                // the call, not the last segment.
                                if (type == PrimitiveType._e19c_)
                                { x1 = y2 = x2 = y1 = 0; }
                                double ox, oy;
                                // If _f3bf1_ holds for the two X values, the segment is handled as
                                // vertical: the foot keeps the segment's X and the reference's Y.
                                // If it holds for the two Y values, the foot keeps the reference's
                                // X and the segment's Y. Only the remaining case reaches the slope
                                // formula, which would otherwise divide by a zero run or a zero
                                // slope.
                                if (FTCompare._f3bf1_(lineX1, lineX2)) { ox = lineX1; oy = refY; }
                                else if (FTCompare._f3bf1_(lineY1, lineY2)) { ox = refX; oy = lineY1; }
                                else
                                {
                                    // The foot is where y = slope·x + intercept meets the normal
                                    // line through the reference. Example: ends (0,0) and (2,2)
                                    // give slope 1 and intercept 0; reference (2,0) gives ox = (0
                                    // + 2 − 0) / 2 = 1 and oy = 1, so the foot is (1,1).
                                    double slope = (lineY2 - lineY1) / (lineX2 - lineX1), intercept = lineY1 - slope * lineX1;
                                    ox = (refY + 1 / slope * refX - intercept) / (slope + 1 / slope);
                                    oy = intercept + slope * ox;
                                }
                                // The foot counts only when it lies in the segment's bounding box,
                                // that is, between the two ends. A foot on the line's extension
                                // leads to false. Segments get no tolerance or distance test.
                                if (
                                    ox >= Math.Min(lineX1, lineX2) && ox <= Math.Max(lineX1, lineX2) &&
                                    oy >= Math.Min(lineY1, lineY2) && oy <= Math.Max(lineY1, lineY2)
                                    )
                                {
                                    hit_point = new PointD(ox, oy);
                                    intersections.Add(hit_point);
                                    return true;
                                }
                                break;
                            // Rectangles, _e19d_ and text share one box test. The reference is
                            // carried horizontally onto the left and right edges and vertically
                            // onto the bottom and top edges.
                            case PrimitiveType.Rectangle:
                            case PrimitiveType._e19d_:
                            case PrimitiveType.Text:
                                PointD oref1 = new PointD(sourcePoint.X, sourcePoint.Y);
                                double refX1 = oref1.X, refY1 = oref1.Y;
                                double orx1, ory1, orx2, ory2;
                                // Rectangles and text boxes carry their own rotation about
                                // (anchor_x, anchor_y); the test point and the reference are turned
                                // back by it so the edges can be handled as axis-aligned.
                                if ((int)(_f36d5_ * _f3600_) != 0)
                                {
                                    orx1 = _f3595_(1, -_f36d5_, px - pref.X - anchor_x - dx, py - pref.Y - anchor_y - dy) + pref.X + anchor_x + dx;
                                    ory1 = _f3595_(0, -_f36d5_, px - pref.X - anchor_x - dx, py - pref.Y - anchor_y - dy) + pref.Y + anchor_y + dy;
                                    px = orx1; py = ory1;
                                    orx2 = _f3595_(1, -_f36d5_, refX1 - pref.X - anchor_x - dx, refY1 - pref.Y - anchor_y - dy) + pref.X + anchor_x + dx;
                                    ory2 = _f3595_(0, -_f36d5_, refX1 - pref.X - anchor_x - dx, refY1 - pref.Y - anchor_y - dy) + pref.Y + anchor_y + dy;
                                    refX1 = orx2; refY1 = ory2;
                                }
                                // After the primitive's own rotation, the caller's rotation rot is
                                // also undone about pref plus the offset, so the test point ends
                                // in the box's unrotated frame. The reference gets only the first
                                // turn.
                                if ((int)(rot * _f3600_) != 0)
                                {
                                    ax = _f3595_(1, -rot, px - pref.X - dx, py - pref.Y - dy) + pref.X + dx;
                                    ay = _f3595_(0, -rot, px - pref.X - dx, py - pref.Y - dy) + pref.Y + dy;
                                    px = ax; py = ay;
                                }
                                // Box in caller space: x1, y1 is one corner and w, h extend it,
                                // all scaled; the Min/Max tests below accept either sign. centerX,
                                // centerY is the scaled anchor, about which accepted points are
                                // turned forward again by _f36d5_.
                                double left = pref.X + x1 * sx + dx, bottom = pref.Y + y1 * sy + dy, right = left + w * sx, top = bottom + h * sy;
                                double centerX = pref.X + anchor_x * sx + dx, centerY = pref.Y + anchor_y * sy + dy;
                                hit_point = default(PointD);
                                double bestX = 0, bestY = 0;
                                // A candidate can win only if it is closer to the test point than
                                // twice the tolerance. Because the comparison is a strict
                                // less-than, a tie keeps the earlier edge in the order left,
                                // right, bottom, top. Example: box 0..4 by 0..2, reference (1,1),
                                // test point (0.2,1), tolerance 1: the candidates (0,1), (4,1),
                                // (1,0) and (1,2) lie at 0.2, 3.8, about 1.28 and about 1.28, so
                                // (0,1) wins.
                                double bestDistance = 2 * tolerance;
                                bool found = false;
                                double orx, ory;
                                // Left edge: the reference's Y is carried across to x = left.
                                // Since orx is an edge coordinate, the check reduces to the
                                // reference's Y lying between bottom and top.
                                orx = left; ory = refY1;
                                if (orx >= Math.Min(left, right) && orx <= Math.Max(left, right) && ory >= Math.Min(bottom, top) && ory <= Math.Max(bottom, top))
                                {
                                    double rotX, rotY;
                                    // Each contained projection goes into intersections, whether
                                    // or not it is near enough to win. It is first turned forward
                                    // by _f36d5_ about the scaled anchor, so the list holds points
                                    // in the caller's frame.
                                    if ((int)(_f36d5_ * _f3600_) != 0)
                                    {
                                        rotX = _f3595_(1, _f36d5_, orx - centerX, ory - centerY);
                                        rotY = _f3595_(0, _f36d5_, orx - centerX, ory - centerY);
                                        intersections.Add(new PointD(rotX + centerX, rotY + centerY));
                                    }
                                    else
                                    {
                                        intersections.Add(new PointD(orx, ory));
                                    }
                                    // The distance is measured in the unrotated frame, between the
                                    // turned test point and the unturned candidate.
                                    double distance = FTCompare.Distance(new PointD(px, py), new PointD(orx, ory));
                                    if (distance < bestDistance)
                                    {
                                        bestX = orx; bestY = ory; bestDistance = distance;
                                        found = true;
                                    }
                                }
                                // Right edge, kept under the same rule as the left edge.
                                orx = right; ory = refY1;
                                if (orx >= Math.Min(left, right) && orx <= Math.Max(left, right) && ory >= Math.Min(bottom, top) && ory <= Math.Max(bottom, top))
                                {
                                    double rotX, rotY;
                                    if ((int)(_f36d5_ * _f3600_) != 0)
                                    {
                                        rotX = _f3595_(1, _f36d5_, orx - centerX, ory - centerY);
                                        rotY = _f3595_(0, _f36d5_, orx - centerX, ory - centerY);
                                        intersections.Add(new PointD(rotX + centerX, rotY + centerY));
                                    }
                                    else
                                    {
                                        intersections.Add(new PointD(orx, ory));
                                    }
                                    double distance = FTCompare.Distance(new PointD(px, py), new PointD(orx, ory));
                                    if (distance < bestDistance)
                                    {
                                        bestX = orx; bestY = ory; bestDistance = distance;
                                        found = true;
                                    }
                                }
                                // Bottom edge: the reference's X is carried down to y = bottom,
                                // and the point is kept when it lies between left and right.
                                orx = refX1; ory = bottom;
                                if (orx >= Math.Min(left, right) && orx <= Math.Max(left, right) && ory >= Math.Min(bottom, top) && ory <= Math.Max(bottom, top))
                                {
                                    double rotX, rotY;
                                    if ((int)(_f36d5_ * _f3600_) != 0)
                                    {
                                        rotX = _f3595_(1, _f36d5_, orx - centerX, ory - centerY);
                                        rotY = _f3595_(0, _f36d5_, orx - centerX, ory - centerY);
                                        intersections.Add(new PointD(rotX + centerX, rotY + centerY));
                                    }
                                    else
                                    {
                                        intersections.Add(new PointD(orx, ory));
                                    }
                                    double distance = FTCompare.Distance(new PointD(px, py), new PointD(orx, ory));
                                    if (distance < bestDistance)
                                    {
                                        bestX = orx; bestY = ory; bestDistance = distance;
                                        found = true;
                                    }
                                }
                                // Top edge, kept under the same rule as the bottom edge.
                                orx = refX1; ory = top;
                                if (orx >= Math.Min(left, right) && orx <= Math.Max(left, right) && ory >= Math.Min(bottom, top) && ory <= Math.Max(bottom, top))
                                {
                                    double rotX, rotY;
                                    if ((int)(_f36d5_ * _f3600_) != 0)
                                    {
                                        rotX = _f3595_(1, _f36d5_, orx - centerX, ory - centerY);
                                        rotY = _f3595_(0, _f36d5_, orx - centerX, ory - centerY);
                                        intersections.Add(new PointD(rotX + centerX, rotY + centerY));
                                    }
                                    else
                                    {
                                        intersections.Add(new PointD(orx, ory));
                                    }
                                    double distance = FTCompare.Distance(new PointD(px, py), new PointD(orx, ory));
                                    if (distance < bestDistance)
                                    {
                                        bestX = orx; bestY = ory; bestDistance = distance;
                                        found = true;
                                    }
                                }
                                // Only the winner is turned forward by _f36d5_ to become
                                // hit_point. If no candidate beat twice the tolerance, the switch
                                // falls through to false, though intersections may already have
                                // gained entries.
                                if (found)
                                {
                                    if ((int)(_f36d5_ * _f3600_) != 0)
                                    {
                                        double hitX = _f3595_(1, _f36d5_, bestX - centerX, bestY - centerY),
                                            hitY = _f3595_(0, _f36d5_, bestX - centerX, bestY - centerY);
                                        hit_point = new PointD(hitX + centerX, hitY + centerY);
                                    }
                                    else
                                    {
                                        hit_point = new PointD(bestX, bestY);
                                    }
                                    return true;
                                }
                                break;
                            // Circle and arc: sourcePoint is projected relative to the center.
                            // Each candidate is kept only if _f377b_ returns true with a hit point
                            // that matches the candidate under _f3bf1_.
                            case PrimitiveType.Circle:
                            case PrimitiveType.Arc:
                                double ax1, ay1;
                                // Only the caller's rotation is undone here; these types use no
                                // _f36d5_ rotation in this method.
                                if ((int)(rot * _f3600_) != 0)
                                {
                                    ax1 = _f3595_(1, -rot, px - pref.X - dx, py - pref.Y - dy) + pref.X + dx;
                                    ay1 = _f3595_(0, -rot, px - pref.X - dx, py - pref.Y - dy) + pref.Y + dy;
                                    px = ax1; py = ay1;
                                }
                                // Center and radii in caller space: rx_arc is r1 scaled by sx, and
                                // ry_arc is r2 scaled by sy.
                                double x_arc = pref.X + x1 * sx + dx, y_arc = pref.Y + y1 * sy + dy, rx_arc = r1 * sx, ry_arc = r2 * sy;
                                PointD approx_arc = new PointD(sourcePoint.X - x_arc, sourcePoint.Y - y_arc), oref_arc = approx_arc;
                                // relX, relY is sourcePoint relative to the center. The turned
                                // test point px, py serves only to choose the sign of the first
                                // candidate in each case.
                                double relX = oref_arc.X, relY = oref_arc.Y;
                                double bestArcDistance = 2 * tolerance;
                                PointD bestArcPoint = default(PointD);
                                bool arcFound = false;
                                double candX, candY;
                                // Reference on the vertical through the center: the candidates are
                                // the top and bottom points. The one on the test point's side is
                                // tried first (the bottom point when py < y_arc), then its mirror.
                                if (FTCompare._f3bf1_(relX, 0))
                                {
                                    candX = 0; candY = py < y_arc ? -ry_arc : ry_arc;
                                    PointD candidate = new PointD(candX + x_arc, candY + y_arc);
                                    // The out hit_point from _f377b_ is only scratch for the match
                                    // test; it is overwritten later, and only the chosen best is
                                    // returned.
                                    bool hit = _f377b_(candidate, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out _, out _, tolerance, options) && FTCompare._f3bf1_(hit_point, candidate);
                                    if (hit)
                                    {
                                        intersections.Add(candidate);
                                        // Distances for circles are taken from the original point,
                                        // not from the turned px, py.
                                        double distance = FTCompare.Distance(point, candidate);
                                        if (distance < bestArcDistance)
                                        {
                                            bestArcDistance = distance;
                                            bestArcPoint = candidate;
                                            arcFound = true;
                                        }
                                    }
                                    candidate = new PointD(candX + x_arc, -candY + y_arc);
                                    if (_f377b_(candidate, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out _, out _, tolerance, options) && FTCompare._f3bf1_(hit_point, candidate))
                                    {
                                        intersections.Add(candidate);
                                        double distance = FTCompare.Distance(point, candidate);
                                        if (distance < bestArcDistance)
                                        {
                                            bestArcDistance = distance;
                                            bestArcPoint = candidate;
                                            arcFound = true;
                                        }
                                    }
                                }
                                // Reference on the horizontal through the center: the left and
                                // right points, with the test point's side first. If relX and relY
                                // are both near zero (the reference is at the center), all four
                                // axis points are tried.
                                if (FTCompare._f3bf1_(relY, 0))
                                {
                                    candX = px < x_arc ? -rx_arc : rx_arc; candY = 0;
                                    PointD candidate = new PointD(candX + x_arc, candY + y_arc);
                                    bool hit = _f377b_(candidate, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out _, out _, tolerance, options) && FTCompare._f3bf1_(hit_point, candidate);
                                    if (hit)
                                    {
                                        intersections.Add(candidate);
                                        double distance = FTCompare.Distance(point, candidate);
                                        if (distance < bestArcDistance)
                                        {
                                            bestArcDistance = distance;
                                            bestArcPoint = candidate;
                                            arcFound = true;
                                        }
                                    }
                                    candidate = new PointD(-candX + x_arc, candY + y_arc);
                                    if (_f377b_(candidate, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out _, out _, tolerance, options) && FTCompare._f3bf1_(hit_point, candidate))
                                    {
                                        intersections.Add(candidate);
                                        double distance = FTCompare.Distance(point, candidate);
                                        if (distance < bestArcDistance)
                                        {
                                            bestArcDistance = distance;
                                            bestArcPoint = candidate;
                                            arcFound = true;
                                        }
                                    }
                                }
                                // Any axis candidate in range ends the search. The radial case
                                // below runs only when neither axis case applied.
                                if (arcFound)
                                {
                                    hit_point = bestArcPoint;
                                    return true;
                                }
                                if (!FTCompare._f3bf1_(relX, 0) && !FTCompare._f3bf1_(relY, 0))
                                {
                                    // Radial projection: with k = relY / relX, the point rx_arc /
                                    // sqrt(1 + k²) · (1, k) lies on the circle of radius rx_arc in
                                    // the reference's direction. Example: rx_arc 5 and rel (3,4)
                                    // give k = 4/3 and 1 + k² = 25/9; the square root is 25/3, so
                                    // candX = 9/25 · 25/3 = 3 and candY = 4. Only rx_arc enters
                                    // this formula.
                                    double ratio = relY / relX;
                                    candX = 1 / (1 + ratio * ratio) * Math.Sqrt(rx_arc * rx_arc * (1 + ratio * ratio));
                                    candY = ratio / (1 + ratio * ratio) * Math.Sqrt(rx_arc * rx_arc * (1 + ratio * ratio));
                                    // When the test point lies left of the center the candidate is
                                    // negated, so the first try is on the test point's side.
                                    if (px < x_arc) { candX = -candX; candY = -candY; }
                                    PointD candidate = new PointD(candX + x_arc, candY + y_arc);
                                    if (_f377b_(candidate, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out _, out _, tolerance, options) && FTCompare._f3bf1_(hit_point, candidate))
                                    {
                                        intersections.Add(candidate);
                                        double distance = FTCompare.Distance(point, candidate);
                                        if (distance < bestArcDistance)
                                        {
                                            bestArcDistance = distance;
                                            bestArcPoint = candidate;
                                            arcFound = true;
                                        }
                                    }
                                    // The point diametrically opposite through the center is tried
                                    // second.
                                    candidate = new PointD(-candX + x_arc, -candY + y_arc);
                                    if (_f377b_(candidate, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out _, out _, tolerance, options) && FTCompare._f3bf1_(hit_point, candidate))
                                    {
                                        intersections.Add(candidate);
                                        double distance = FTCompare.Distance(point, candidate);
                                        if (distance < bestArcDistance)
                                        {
                                            bestArcDistance = distance;
                                            bestArcPoint = candidate;
                                            arcFound = true;
                                        }
                                    }
                                    if (arcFound)
                                    {
                                        hit_point = bestArcPoint;
                                        return true;
                                    }
                                }
                                break;
                            // Ellipse and _e19e_: the caller's rotation and then the ellipse's own
                            // rotation _f36d5_ are undone, so the search runs on an axis-aligned
                            // ellipse. Each candidate is turned forward by _f36d5_ before it is
                            // checked and stored.
                            case PrimitiveType.Ellipse:
                            case PrimitiveType._e19e_:
                                double ax2, ay2;
                                if ((int)(rot * _f3600_) != 0)
                                {
                                    ax2 = _f3595_(1, -rot, px - pref.X - dx, py - pref.Y - dy) + pref.X + dx;
                                    ay2 = _f3595_(0, -rot, px - pref.X - dx, py - pref.Y - dy) + pref.Y + dy;
                                    px = ax2; py = ay2;
                                }
                                double x_elipse, y_elipse;
                                // The own rotation is undone about pref plus the unscaled x1, y1
                                // and the offset. The parameter sourcePoint is reassigned with the
                                // turned reference, so relEx and relEy below are in the ellipse's
                                // frame.
                                if ((int)(_f36d5_ * _f3600_) != 0)
                                {
                                    x_elipse = _f3595_(1, -_f36d5_, px - pref.X - x1 - dx, py - pref.Y - y1 - dy) + pref.X + x1 + dx;
                                    y_elipse = _f3595_(0, -_f36d5_, px - pref.X - x1 - dx, py - pref.Y - y1 - dy) + pref.Y + y1 + dy;
                                    px = x_elipse; py = y_elipse;
                                    double srcX = _f3595_(1, -_f36d5_, sourcePoint.X - pref.X - x1 - dx, sourcePoint.Y - pref.Y - y1 - dy) + pref.X + x1 + dx,
                                        srcY = _f3595_(0, -_f36d5_, sourcePoint.X - pref.X - x1 - dx, sourcePoint.Y - pref.Y - y1 - dy) + pref.Y + y1 + dy;
                                    sourcePoint.X = srcX; sourcePoint.Y = srcY;
                                }
                                double x_arc_elipse, y_arc_elipse;
                                x_arc_elipse = pref.X + x1 * sx + dx;
                                y_arc_elipse = pref.Y + y1 * sy + dy;
                                // semiX and semiY are the semi-axes: r1 scaled by sx and r2 scaled
                                // by sy.
                                double semiX = r1 * sx, semiY = r2 * sy;
                                PointD relElipse = new PointD(sourcePoint.X - x_arc_elipse, sourcePoint.Y - y_arc_elipse);
                                double relEx = relElipse.X, relEy = relElipse.Y;
                                double bestElipseDistance = 2 * tolerance;
                                PointD bestElipsePoint = default(PointD);
                                bool elipseFound = false;
                                // Reference on the ellipse's Y axis: the candidates are (0,
                                // −semiY) and then (0, semiY), each turned forward about the
                                // center. Unlike the circle case, this order is fixed and does not
                                // depend on the test point's side.
                                if (FTCompare._f3bf1_(relEx, 0))
                                {
                                    double re = 0, im = -semiY, re2 = 0, im2 = semiY;
                                    if ((int)(_f36d5_ * _f3600_) != 0)
                                    {
                                        double rotRe = _f3595_(1, _f36d5_, re, im);
                                        double rotIm = _f3595_(0, _f36d5_, re, im);
                                        re = rotRe; im = rotIm;
                                    }
                                    PointD candidate = new PointD(re + x_arc_elipse, im + y_arc_elipse);
                                    if (_f377b_(candidate, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out _, out _, tolerance, options) && FTCompare._f3bf1_(hit_point, candidate))
                                    {
                                        intersections.Add(candidate);
                                        double distance = FTCompare.Distance(point, candidate);
                                        if (distance < bestElipseDistance)
                                        {
                                            bestElipseDistance = distance;
                                            bestElipsePoint = candidate;
                                            elipseFound = true;
                                        }
                                    }
                                    if ((int)(_f36d5_ * _f3600_) != 0)
                                    {
                                        double rotRe = _f3595_(1, _f36d5_, re2, im2);
                                        double rotIm = _f3595_(0, _f36d5_, re2, im2);
                                        re2 = rotRe; im2 = rotIm;
                                    }
                                    candidate = new PointD(re2 + x_arc_elipse, im2 + y_arc_elipse);
                                    if (_f377b_(candidate, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out _, out _, tolerance, options) && FTCompare._f3bf1_(hit_point, candidate))
                                    {
                                        intersections.Add(candidate);
                                        double distance = FTCompare.Distance(point, candidate);
                                        if (distance < bestElipseDistance)
                                        {
                                            bestElipseDistance = distance;
                                            bestElipsePoint = candidate;
                                            elipseFound = true;
                                        }
                                    }
                                }
                                // Reference on the ellipse's X axis: (−semiX, 0) and then (semiX,
                                // 0), handled the same way.
                                if (FTCompare._f3bf1_(relEy, 0))
                                {
                                    double re = -semiX, re2 = semiX, im = 0, im2 = 0;
                                    if ((int)(_f36d5_ * _f3600_) != 0)
                                    {
                                        double rotRe = _f3595_(1, _f36d5_, re, im);
                                        double rotIm = _f3595_(0, _f36d5_, re, im);
                                        re = rotRe; im = rotIm;
                                    }
                                    PointD candidate = new PointD(re + x_arc_elipse, im + y_arc_elipse);
                                    if (_f377b_(candidate, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out _, out _, tolerance, options) && FTCompare._f3bf1_(hit_point, candidate))
                                    {
                                        intersections.Add(candidate);
                                        double distance = FTCompare.Distance(point, candidate);
                                        if (distance < bestElipseDistance)
                                        {
                                            bestElipseDistance = distance;
                                            bestElipsePoint = candidate;
                                            elipseFound = true;
                                        }
                                    }
                                    if ((int)(_f36d5_ * _f3600_) != 0)
                                    {
                                        double rotRe = _f3595_(1, _f36d5_, re2, im2);
                                        double rotIm = _f3595_(0, _f36d5_, re2, im2);
                                        re2 = rotRe; im2 = rotIm;
                                    }
                                    candidate = new PointD(re2 + x_arc_elipse, im2 + y_arc_elipse);
                                    if (_f377b_(candidate, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out _, out _, tolerance, options) && FTCompare._f3bf1_(hit_point, candidate))
                                    {
                                        intersections.Add(candidate);
                                        double distance = FTCompare.Distance(point, candidate);
                                        if (distance < bestElipseDistance)
                                        {
                                            bestElipseDistance = distance;
                                            bestElipsePoint = candidate;
                                            elipseFound = true;
                                        }
                                    }
                                }
                                // Any axis candidate in range ends the search here.
                                if (elipseFound)
                                {
                                    hit_point = bestElipsePoint;
                                    return true;
                                }
                                // General case: the feet of normals from the reference to the
                                // ellipse. Putting the normal condition into x²/semiX² + y²/semiY²
                                // = 1 with t = x / semiX gives (t² − 1)(semiX·relEx + (semiY² −
                                // semiX²)t)² + semiY²·relEy²·t² = 0. The array below lists the
                                // expanded coefficients from the constant term up.
                                if (!FTCompare._f3bf1_(relEx, 0) && !FTCompare._f3bf1_(relEy, 0))
                                {
                                    int validCount = 0;
                                    double[] validRoots = new double[4];
                                    // lastRoot starts at −2·semiX, outside the X range of a
                                    // positive-width ellipse, so the first real root is never
                                    // taken for a repeat.
                                    double lastRoot = -2 * semiX;
                                    int degree = 4;
                                    double[] realRoots = new double[4], imagRoots = new double[4];
                                    // The solver fills realRoots and imagRoots by ref. The leading
                                    // coefficient, (semiY² − semiX²)², is zero when the two
                                    // semi-axes are equal.
                                    try { FTMath.SolvePolynomial(degree, new double[5] { -semiX * semiX * relEx * relEx, 2 * relEx * semiX * semiX * semiX - 2 * semiY * semiY * relEx * semiX, 2 * semiY * semiY * semiX * semiX - semiX * semiX * semiX * semiX + relEy * relEy * semiY * semiY + semiX * semiX * relEx * relEx - semiY * semiY * semiY * semiY, -2 * relEx * semiX * semiX * semiX + 2 * semiY * semiY * relEx * semiX, semiY * semiY * semiY * semiY - 2 * semiY * semiY * semiX * semiX + semiX * semiX * semiX * semiX }, ref realRoots, ref imagRoots); }
                                    catch
                                    {
                                        // Any exception from the solver ends the call with false
                                        // and a default hit_point.
                                        hit_point = default(PointD);
                                        return false;
                                    }
                                    for (int i = 0; i < 4; i++)
                                    {
                                        // A root counts as real only when its imaginary part
                                        // passes _f3bf1_ against 0. Scaling by semiX turns t back
                                        // into an X coordinate.
                                        if (FTCompare._f3bf1_(imagRoots[i], 0))
                                        {
                                            double root = semiX * realRoots[i];
                                            // A root matching the previous one, or any root
                                            // already stored, is skipped, so a repeated root
                                            // yields one candidate. At most four roots are kept in
                                            // validRoots.
                                            if (!FTCompare._f3bf1_(lastRoot, root))
                                            {
                                                bool duplicate = false;
                                                for (int j = 0; j < validCount; j++)
                                                    if (FTCompare._f3bf1_(root, validRoots[j]))
                                                    {
                                                        duplicate = true;
                                                        break;
                                                    }
                                                if (duplicate)
                                                    continue;
                                                lastRoot = root; validRoots[validCount++] = root;
                                                // Y comes from the normal condition semiX²(relEx −
                                                // x)·y = semiY²(relEy − y)·x, solved for y at x =
                                                // root.
                                                double rootY = relEy / (1 + semiX * semiX * (relEx - root) / (semiY * semiY * root)), rootX = root;
                                                // Each accepted root is turned forward by _f36d5_
                                                // and shifted to the center, then goes through the
                                                // same _f377b_ match and distance test as the axis
                                                // points.
                                                if ((int)(_f36d5_ * _f3600_) != 0)
                                                {
                                                    double rotRe = _f3595_(1, _f36d5_, rootX, rootY);
                                                    double rotIm = _f3595_(0, _f36d5_, rootX, rootY);
                                                    rootX = rotRe; rootY = rotIm;
                                                }
                                                PointD candidate = new PointD(rootX + x_arc_elipse, rootY + y_arc_elipse);
                                                if (_f377b_(candidate, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out _, out _, tolerance, options) && FTCompare._f3bf1_(hit_point, candidate))
                                                {
                                                    intersections.Add(candidate);
                                                    double distance = FTCompare.Distance(point, candidate);
                                                    if (distance < bestElipseDistance)
                                                    {
                                                        bestElipseDistance = distance;
                                                        bestElipsePoint = candidate;
                                                        elipseFound = true;
                                                    }
                                                }
                                                if (validCount >= 4)
                                                    break;
                                            }
                                        }
                                    }
                                    if (elipseFound)
                                    {
                                        hit_point = bestElipsePoint;
                                        return true;
                                    }
                                }
                                if (elipseFound)
                                {
                                    hit_point = bestElipsePoint;
                                    return true;
                                }
                                break;
                        }
                        // Every search that finds nothing ends here. Any hit_point left by _f377b_
                        // is cleared, so callers get default(PointD) together with false.
                        hit_point = default(PointD);
                        return false;
                    }
                    /// <summary>
                    /// Turns the stored coordinates by angle about their origin, using _f3595_ with
                    /// selector 1 for X and 0 for Y. The results go to the add method for the
                    /// primitive's kind, together with its thickness, style and other stored
                    /// attributes. A type that no branch matches, such as _e19d_, passes nothing
                    /// on. The result is true on every path.
                    /// </summary>
                    public bool RotateShape(double angle)
                    {
                        // Circles, arcs, ellipses and _e19e_ turn only their center x1, y1; the
                        // radii stay as stored.
                        if (type == PrimitiveType.Circle || type == PrimitiveType.Arc || type == PrimitiveType.Ellipse || type == PrimitiveType._e19e_)
                        {
                            double ax = _f3595_(1, angle, x1, y1), ay = _f3595_(0, angle, x1, y1);
                            if (type == PrimitiveType.Circle || type == PrimitiveType.Ellipse)
                            {
                                // Equal radii are passed as a plain circle, with no own angle.
                                // Otherwise the ellipse angle becomes _f36d5_ + angle.
                                if (FTCompare._f3bf1_(r1, r2))
                                {
                                    _f36e1_(new PointD(ax, ay), r1, thickness, _f334b_, _f2e82_, style, true);
                                }
                                else
                                {
                                    double ellipseAngle = _f36d5_ + angle;
                                    // The angle is reduced by 360 only from above, so a negative
                                    // sum passes unchanged. Example: 350 + 30 = 380 becomes 20.
                                    for (; ellipseAngle >= 360; )
                                        ellipseAngle -= 360;
                                    _f36e2_(new PointD(ax, ay), r1, r2, ellipseAngle, thickness, _f334b_, _f2e82_, style, true);
                                }
                            }
                            if (type == PrimitiveType.Arc || type == PrimitiveType._e19e_)
                            {
                                if (FTCompare._f3bf1_(r1, r2))
                                {
                                    // Circular arcs shift their start and end angles by angle. The
                                    // loops that follow reduce the stored _f2f9c_ and end fields
                                    // in place, after startAngle and endAngle have already been
                                    // taken from them.
                                    double startAngle = _f2f9c_ + angle, endAngle = end + angle;
                                    while (_f2f9c_ >= 360)
                                    {
                                        _f2f9c_ -= 360;
                                    };
                                    while (end >= 360)
                                    {
                                        end -= 360;
                                    };
                                    _f36e3_(new PointD(ax, ay), r1, startAngle, endAngle, thickness, _f334b_, _f2e82_, style, _f3527_, _f3528_, true);
                                }
                                else
                                {
                                    // Elliptical arcs keep the stored start and end angles and
                                    // carry the rotation in the ellipse angle, reduced below 360
                                    // in the same way.
                                    double arcAngle = _f36d5_ + angle;
                                    for (; arcAngle >= 360; )
                                        arcAngle -= 360;
                                    _f36e4_(new PointD(ax, ay), r1, r2, _f2f9c_, end, arcAngle, thickness, _f334b_, _f2e82_, style, _f3527_, _f3528_, true);
                                }
                            }
                        }
                        // A marker moves to its turned position and keeps its color and comment.
                        if (type == PrimitiveType.Marker)
                        {
                            double ax = _f3595_(1, angle, x1, y1), ay = _f3595_(0, angle, x1, y1);
                            AddMarker(new PointD(ax, ay), color, comment);
                        }
                        // A line turns both of its ends and keeps its thickness, style and both
                        // end caps.
                        if (type == PrimitiveType.Line)
                        {
                            double startX = _f3595_(1, angle, x1, y1), startY = _f3595_(0, angle, x1, y1),
                            endX = _f3595_(1, angle, x2, y2), endY = _f3595_(0, angle, x2, y2);
                            AddLine(new PointD(startX, startY), new PointD(endX, endY), thickness, _f334b_, style, _f3527_, _f3528_);
                        }
                        if (type == PrimitiveType._e19c_)
                        {
                            // The vertex-list type turns every vertex. y_values is read with the
                            // length of x_values, so the two arrays must be the same length.
                            int count = x_values.Length; PointD[] points = new PointD[count];
                            for (int k = 0; k < count; k++)
                            {
                                double vx = x_values[k], vy = y_values[k];
                                points[k].X = _f3595_(1, angle, vx, vy);
                                points[k].Y = _f3595_(0, angle, vx, vy);
                            }
                            _f36df_(points, thickness, _f334b_, _f2e82_, style, _f3527_, _f3528_);
                        }
                        if (type == PrimitiveType.Rectangle)
                        {
                            // A rectangle becomes a closed five-point outline from the corners
                            // (x1,y1), (x1,y2), (x2,y2) and (x2,y1), with the fifth point
                            // repeating the first, drawn without end caps. Once turned, the
                            // outline need not be axis-aligned.
                            PointD[] corners = new PointD[5];
                            corners[0].X = _f3595_(1, angle, x1, y1); corners[0].Y = _f3595_(0, angle, x1, y1);
                            corners[1].X = _f3595_(1, angle, x1, y2); corners[1].Y = _f3595_(0, angle, x1, y2);
                            corners[2].X = _f3595_(1, angle, x2, y2); corners[2].Y = _f3595_(0, angle, x2, y2);
                            corners[3].X = _f3595_(1, angle, x2, y1); corners[3].Y = _f3595_(0, angle, x2, y1);
                            corners[4].X = corners[0].X; corners[4].Y = corners[0].Y;
                            _f36df_(corners, thickness, _f334b_, _f2e82_, style, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                        }
                        if (type == PrimitiveType.Text)
                        {
                            // Text turns only its anchor point and adds angle to its own rotation,
                            // reduced below 360 as above. Font, heights, stretches and lines pass
                            // through unchanged.
                            double labelX = anchor_x, labelY = anchor_y, textX = _f3595_(1, angle, labelX, labelY), textY = _f3595_(0, angle, labelX, labelY);
                            double textAngle = _f36d5_ + angle;
                            for (; textAngle >= 360; )
                                textAngle -= 360;
                            AddText(new PointD(textX, textY), font_name, _f242_, text_height, _f2ff8_, _f2ff7_, textAngle, text_stretch, line_stretch, _f334b_, _f2e82_, TextLines, _f400_);
                        }
                        return true;
                    }
                }
            }
        }
    }
}
