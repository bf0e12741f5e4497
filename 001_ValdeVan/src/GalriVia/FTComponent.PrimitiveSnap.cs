/*
 * Snap tests for one drawing primitive: each method takes a cursor point, the symbol's reference
 * point, rotation, offset and scale, and a tolerance. It maps the primitive's local coordinates to
 * the drawing and, where the shape is turned, maps the cursor back into the unturned frame.
 * Endpoint, midpoint, quadrant and marker candidates are appended to the caller's snap_points
 * list, and the best one is returned through hit_point. The ExtentOptions flags decide whether
 * rotation, scale and offset take part at all. The poly-line branches load one segment into the
 * x1..y2 fields and then set them to 0, so they change the struct's state.
 */
using System.Collections;
using System.Collections.Generic;

namespace GalriVia {
  public partial class FTComponent : FTObject, IEnumerable {
    public partial class ComponentGraphics {
      public partial class LayerInfo {
        public partial struct LayerPrimitive {
          /// <summary>
          /// Endpoint snap. Line and poly-line segments give their nearer endpoint, and
          /// rectangle-like shapes give their nearest corner; both return true without checking the
          /// tolerance. Arc and _e19e_ shapes return an end only when it lies strictly within
          /// tolerance. Any other type returns false and adds nothing.
          /// </summary>
          public bool SnapToEndpoint(PointD point, PointD pref, double rotation, double offset_x, double offset_y,
                            double scale_x, double scale_y, bool check_outside, out PointD hit_point,
                            List<PointD> snap_points, int index, double tolerance, ExtentOptions options) {
            // Each transform part the options switch off is replaced by its identity value
            // (rotation 0, scale 1, offset 0), so the same formulas below serve both cases.
            double px = point.X, py = point.Y, rx = pref.X, ry = pref.Y;
            double r = options._f37cf_ ? rotation : 0;
            double sx = options._f37ce_ ? scale_x : 1;
            double sy = options._f37ce_ ? scale_y : 1;
            double ox = options._f37d0_ ? offset_x : 0;
            double oy = options._f37d0_ ? offset_y : 0;
            switch (type) {
            case PrimitiveType.Line:
            case PrimitiveType._e19c_: // poly-line
              // For a poly-line the segment ending at vertex index is loaded into x1,y1,x2,y2 so
              // the line code can run unchanged; index 0 or one past the last vertex fails before
              // any field is written.
              if (type == PrimitiveType._e19c_) {
                if (index < 1 || index >= x_values.Length) { hit_point = new PointD(); return false; }
                x1 = x_values[index - 1];
                y1 = y_values[index - 1];
                x2 = x_values[index];
                y2 = y_values[index];
              }
              // The cursor is taken back by the symbol rotation about pref plus offset. The step
              // is skipped when r times _f3600_ truncates to 0, so very small angles count as no
              // rotation.
              if ((int)(r * _f3600_) != 0) {
                double fx = _f3595_(1, -r, px - rx - ox, py - ry - oy) + rx + ox, fy = _f3595_(0, -r, px - rx - ox, py - ry - oy) + ry + oy;
                px = fx;
                py = fy;
              }
              // Local to drawing coordinates: pref + local·scale + offset. For example pref.X =
              // 100, x1 = 2, sx = 3, ox = 5 gives lx1 = 111.
              double lx1 = rx + x1 * sx + ox, ly1 = ry + y1 * sy + oy, lx2 = rx + x2 * sx + ox, ly2 = ry + y2 * sy + oy;
              // The segment fields are left at 0 once its drawing coordinates exist, so a later
              // call with another index starts from a fresh load.
              if (type == PrimitiveType._e19c_) {
                x1 = y1 = x2 = y2 = 0;
              }
              // Endpoints are ordered by x, so snap_points always receives the left endpoint
              // first.
              if (lx1 > lx2) {
                double t;
                t = lx1; lx1 = lx2; lx2 = t;
                t = ly1; ly1 = ly2; ly2 = t;
              }
              double hpx, hpy;
              // Strict < means a cursor equally far from both ends snaps to the right-hand one.
              // Cursor (1,0) with ends (0,0) and (10,0) gives distances 1 and 9, so (0,0) wins.
              if (FTCompare.Distance(new PointD(px, py), new PointD(lx1, ly1)) < FTCompare.Distance(new PointD(px, py), new PointD(lx2, ly2))) {
                hpx = lx1; hpy = ly1;
              } else {
                hpx = lx2; hpy = ly2;
              }
              snap_points.Add(new PointD(lx1, ly1));
              snap_points.Add(new PointD(lx2, ly2));
              hit_point = new PointD(hpx, hpy);
              return true;
            case PrimitiveType.Rectangle: // rectangle, text box
            case PrimitiveType._e19d_:
            case PrimitiveType.Text: // text is rectangle without frame and background
              // The own element rotation _f36d5_ turns about (anchor_x, anchor_y), and the cursor is
              // undone by it first. The symbol rotation r is undone after that, which reverses the
              // order in which the two are applied to the shape.
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, -_f36d5_, px - rx - anchor_x - ox, py - ry - anchor_y - oy) + rx + anchor_x + ox,
                       rot_y = _f3595_(0, -_f36d5_, px - rx - anchor_x - ox, py - ry - anchor_y - oy) + ry + anchor_y + oy;
                px = rot_x;
                py = rot_y;
              }
              if ((int)(r * _f3600_) != 0) {
                double fx = _f3595_(1, -r, px - rx - ox, py - ry - oy) + rx + ox, fy = _f3595_(0, -r, px - rx - ox, py - ry - oy) + ry + oy;
                px = fx;
                py = fy;
              }
              // Corners are built in the unturned frame from the origin (x1,y1) and the size w·sx
              // by h·sy. The anchor c_x,c_y is the pivot for the element rotation further down.
              double x1c = rx + x1 * sx + ox, y1c = ry + y1 * sy + oy, x2c = x1c + w * sx, y2c = y1c + h * sy;
              double c_x = rx + anchor_x * sx + ox, c_y = ry + anchor_y * sy + oy;
              double min_x = x1c, min_y = y1c;
              // imin records which corner is nearest: 1 origin, 2 opposite corner, 3 (x1c,y2c), 4
              // (x2c,y1c). Ties keep the earlier corner. With w=10, h=4, unit scale, origin (0,0)
              // and cursor (9,1), corner 2 (distance about 3.16) replaces corner 1, then corner 4
              // at (10,0) (about 1.41) wins.
              int imin = 1;
              if (FTCompare.Distance(new PointD(px, py), new PointD(x2c, y2c)) < FTCompare.Distance(new PointD(px, py), new PointD(min_x, min_y))) {
                min_x = x2c; min_y = y2c; imin = 2;
              }
              if (FTCompare.Distance(new PointD(px, py), new PointD(x1c, y2c)) < FTCompare.Distance(new PointD(px, py), new PointD(min_x, min_y))) {
                min_x = x1c; min_y = y2c; imin = 3;
              }
              if (FTCompare.Distance(new PointD(px, py), new PointD(x2c, y1c)) < FTCompare.Distance(new PointD(px, py), new PointD(min_x, min_y))) {
                min_x = x2c; min_y = y1c; imin = 4;
              }
              // p1 and p2 are the two remaining corners. The choice was made on unturned corners,
              // so all four are now turned about the anchor and imin selects the turned copy.
              double p1x = x1c, p1y = y2c, p2x = x2c, p2y = y1c;
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, _f36d5_, x1c - c_x, y1c - c_y), rot_y = _f3595_(0, _f36d5_, x1c - c_x, y1c - c_y);
                x1c = rot_x + c_x;
                y1c = rot_y + c_y;
                rot_x = _f3595_(1, _f36d5_, x2c - c_x, y2c - c_y);
                rot_y = _f3595_(0, _f36d5_, x2c - c_x, y2c - c_y);
                x2c = rot_x + c_x;
                y2c = rot_y + c_y;
                rot_x = _f3595_(1, _f36d5_, p1x - c_x, p1y - c_y);
                rot_y = _f3595_(0, _f36d5_, p1x - c_x, p1y - c_y);
                p1x = rot_x + c_x;
                p1y = rot_y + c_y;
                rot_x = _f3595_(1, _f36d5_, p2x - c_x, p2y - c_y);
                rot_y = _f3595_(0, _f36d5_, p2x - c_x, p2y - c_y);
                p2x = rot_x + c_x;
                p2y = rot_y + c_y;
              }
              snap_points.Add(new PointD(x1c, y1c));
              snap_points.Add(new PointD(x2c, y2c));
              snap_points.Add(new PointD(p1x, p1y));
              snap_points.Add(new PointD(p2x, p2y));
              if (imin == 1) {
                min_x = x1c; min_y = y1c;
              } else if (imin == 2) {
                min_x = x2c; min_y = y2c;
              } else if (imin == 3) {
                min_x = p1x; min_y = p1y;
              } else if (imin == 4) {
                min_x = p2x; min_y = p2y;
              }
              hit_point = new PointD(min_x, min_y);
              return true;
            // Arc ends are taken from GetAnglePoint at the _f2f9c_ and end values, as offsets
            // added to the scaled centre rx2,ry2.
            case PrimitiveType.Arc:
              if ((int)(r * _f3600_) != 0) {
                double fx = _f3595_(1, -r, px - rx - ox, py - ry - oy) + rx + ox, fy = _f3595_(0, -r, px - rx - ox, py - ry - oy) + ry + oy;
                px = fx;
                py = fy;
              }
              double rx2 = rx + x1 * sx + ox, ry2 = ry + y1 * sy + oy;
              PointD arc_start, arc_end;
              arc_start = GetAnglePoint(_f2f9c_, sx, sy); arc_start.X += rx2; arc_start.Y += ry2;
              arc_end = GetAnglePoint(end, sx, sy); arc_end.X += rx2; arc_end.Y += ry2;
              snap_points.Add(arc_start);
              snap_points.Add(arc_end);
              // Both ends go to snap_points whatever the cursor. The nearer end is then tested; on
              // a tie the start is kept.
              if (FTCompare.Distance(new PointD(px, py), arc_end) < FTCompare.Distance(new PointD(px, py), arc_start)) {
                arc_start = arc_end;
              }
              if (FTCompare.Distance(new PointD(px, py), arc_start) < tolerance) {
                hit_point = new PointD(arc_start.X, arc_start.Y);
                return true;
              }
              // No end within tolerance falls through to the shared false return, leaving
              // hit_point empty.
              break;
            case PrimitiveType._e19e_:
              // The element rotation is undone about pref + (x1,y1) + offset before the symbol
              // rotation is undone, the same order as the rectangle case.
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, -_f36d5_, px - rx - x1 - ox, py - ry - y1 - oy) + rx + x1 + ox, rot_y = _f3595_(0, -_f36d5_, px - rx - x1 - ox, py - ry - y1 - oy) + ry + y1 + oy;
                px = rot_x;
                py = rot_y;
              }
              if ((int)(r * _f3600_) != 0) {
                double fx = _f3595_(1, -r, px - rx - ox, py - ry - oy) + rx + ox, fy = _f3595_(0, -r, px - rx - ox, py - ry - oy) + ry + oy;
                px = fx;
                py = fy;
              }
              double rx3 = rx + x1 * sx + ox, ry3 = ry + y1 * sy + oy;
              PointD start_point, end_point;
              // GetRayPoint gives offsets from the centre. They are turned by _f36d5_ directly,
              // without moving to a pivot, and only then added to rx3,ry3.
              start_point = GetRayPoint(_f2f9c_, sx, sy, false);
              end_point = GetRayPoint(end, sx, sy, false);
              double fx1 = start_point.X, fy1 = start_point.Y, fx2 = end_point.X, fy2 = end_point.Y;
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, _f36d5_, fx1, fy1), rot_y = _f3595_(0, _f36d5_, fx1, fy1);
                fx1 = rot_x;
                fy1 = rot_y;
                rot_x = _f3595_(1, _f36d5_, fx2, fy2);
                rot_y = _f3595_(0, _f36d5_, fx2, fy2);
                fx2 = rot_x;
                fy2 = rot_y;
              }
              snap_points.Add(new PointD(fx1 + rx3, fy1 + ry3));
              snap_points.Add(new PointD(fx2 + rx3, fy2 + ry3));
              // Distance tests use the unturned end points against the back-turned cursor. The
              // returned point is the turned copy kept in fx1,fy1, which is why fx1,fy1 are
              // swapped together with start_point.
              if (FTCompare.Distance(new PointD(px, py), new PointD(end_point.X + rx3, end_point.Y + ry3)) < FTCompare.Distance(new PointD(px, py), new PointD(start_point.X + rx3, start_point.Y + ry3))) {
                start_point = end_point;
                fx1 = fx2;
                fy1 = fy2;
              }
              if (FTCompare.Distance(new PointD(px, py), new PointD(start_point.X + rx3, start_point.Y + ry3)) < tolerance) {
                hit_point = new PointD(fx1 + rx3, fy1 + ry3);
                return true;
              }
              break;
            }
            // Shared exit for every type and branch that found nothing: hit_point is the default
            // PointD.
            hit_point = new PointD();
            return false;
          }
          /// <summary>
          /// Marker snap: only a Marker primitive can hit. It hits when the back-rotated cursor
          /// lies strictly within tolerance of the marker point, so a tolerance of 0 never hits.
          /// </summary>
          public bool SnapToMarker(PointD point, PointD pref, double rotation, double offset_x, double offset_y,
                            double scale_x, double scale_y, out PointD hit_point, double tolerance, ExtentOptions options) {
            double px = point.X, py = point.Y, rx = pref.X, ry = pref.Y;
            double r = options._f37cf_ ? rotation : 0;
            double sx = options._f37ce_ ? scale_x : 1;
            double sy = options._f37ce_ ? scale_y : 1;
            double ox = options._f37d0_ ? offset_x : 0;
            double oy = options._f37d0_ ? offset_y : 0;
            if (type == PrimitiveType.Marker) {
              if ((int)(r * _f3600_) != 0) {
                double rot_x = _f3595_(1, -r, px - rx - ox, py - ry - oy) + rx + ox, rot_y = _f3595_(0, -r, px - rx - ox, py - ry - oy) + ry + oy;
                px = rot_x;
                py = rot_y;
              }
              // The marker's drawing position uses the same pref + local·scale + offset mapping as
              // the other shapes. The returned hit is that position, not the cursor.
              double mark_x = rx + x1 * sx + ox, mark_y = ry + y1 * sy + oy;
              if (FTCompare.Distance(new PointD(px, py), new PointD(mark_x, mark_y)) < tolerance) {
                hit_point = new PointD(mark_x, mark_y);
                return true;
              }
            }
            hit_point = new PointD();
            return false;
          }
          /// <summary>
          /// Midpoint and centre snap. Segments give their midpoint, and rectangle-like shapes give
          /// their centre and four side midpoints. Round shapes give their centre and the four axis
          /// points at ±r1 and ±r2.
          /// </summary>
          public bool SnapToMidpoint(PointD point, PointD pref, double rotation, double offset_x, double offset_y,
                            double scale_x, double scale_y, bool check_outside, out PointD hit_point,
                            List<PointD> snap_points, int index, double tolerance, ExtentOptions options) {
            // Transform options are resolved exactly as in SnapToEndpoint, so a flag switched off
            // gives identity rotation, scale or offset.
            double px = point.X, py = point.Y, rx = pref.X, ry = pref.Y;
            double r = options._f37cf_ ? rotation : 0;
            double sx = options._f37ce_ ? scale_x : 1;
            double sy = options._f37ce_ ? scale_y : 1;
            double ox = options._f37d0_ ? offset_x : 0;
            double oy = options._f37d0_ ? offset_y : 0;
            switch (type) {
            case PrimitiveType.Line:
            case PrimitiveType._e19c_: // poly-line
              // Here the cursor is turned back before the poly-line segment is loaded, which is
              // the reverse of SnapToEndpoint's order; the segment data do not depend on the
              // cursor.
              if ((int)(r * _f3600_) != 0) {
                double fx = _f3595_(1, -r, px - rx - ox, py - ry - oy) + rx + ox, fy = _f3595_(0, -r, px - rx - ox, py - ry - oy) + ry + oy;
                px = fx;
                py = fy;
              }
              if (type == PrimitiveType._e19c_) {
                // Unlike SnapToEndpoint, index is not range-checked here, so it has to be between 1 and
                // Length-1 for poly-lines.
                x1 = x_values[index - 1];
                y1 = y_values[index - 1];
                x2 = x_values[index];
                y2 = y_values[index];
              }
              // After the segment's drawing coordinates are computed, the poly-line fields are set
              // back to 0, as in SnapToEndpoint.
              double lx1 = rx + x1 * sx + ox, ly1 = ry + y1 * sy + oy, lx2 = rx + x2 * sx + ox, ly2 = ry + y2 * sy + oy;
              if (type == PrimitiveType._e19c_) {
                x1 = y1 = x2 = y2 = 0;
              }
              // The midpoint is the average of the transformed ends, so (0,0) and (10,4) give
              // (5,2). It is added to snap_points even when the cursor misses it.
              double cpx = (lx1 + lx2) / 2, cpy = (ly1 + ly2) / 2;
              snap_points.Add(new PointD(cpx, cpy));
              if (FTCompare.Distance(new PointD(px, py), new PointD(cpx, cpy)) < tolerance) {
                hit_point = new PointD(cpx, cpy);
                return true;
              }
              break;
            case PrimitiveType.Rectangle: // rectangle, text box
            case PrimitiveType._e19d_:
            case PrimitiveType.Text: // text is rectangle without frame and background
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, -_f36d5_, px - rx - anchor_x - ox, py - ry - anchor_y - oy) + rx + anchor_x + ox, rot_y = _f3595_(0, -_f36d5_, px - rx - anchor_x - ox, py - ry - anchor_y - oy) + ry + anchor_y + oy;
                px = rot_x;
                py = rot_y;
              }
              if ((int)(r * _f3600_) != 0) {
                double fx = _f3595_(1, -r, px - rx - ox, py - ry - oy) + rx + ox, fy = _f3595_(0, -r, px - rx - ox, py - ry - oy) + ry + oy;
                px = fx;
                py = fy;
              }
              // Box corners and the anchor pivot are computed as in SnapToEndpoint. Here the five
              // candidates are the centre and the midpoints of the bottom, top, left and right
              // sides, tested in that order.
              double x1c = rx + x1 * sx + ox, y1c = ry + y1 * sy + oy, x2c = x1c + w * sx, y2c = y1c + h * sy;
              double c_x = rx + anchor_x * sx + ox, c_y = ry + anchor_y * sy + oy;
              // hit_point holds the unturned candidate while searching; each later match within
              // tolerance overwrites it, so the last match wins.
              hit_point = new PointD();
              PointD point2 = new PointD(px, py);
              bool found1 = false;
              // Each candidate is added to snap_points turned about the anchor, but is tested
              // unturned against the back-turned cursor, so the test and the list live in
              // different frames when _f36d5_ is set.
              PointD p1 = new PointD((x1c + x2c) / 2, (y1c + y2c) / 2);
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, _f36d5_, p1.X - c_x, p1.Y - c_y), rot_y = _f3595_(0, _f36d5_, p1.X - c_x, p1.Y - c_y);
                snap_points.Add(new PointD(rot_x + c_x, rot_y + c_y));
              } else {
                snap_points.Add(p1);
              }
              if (FTCompare.Distance(point2, p1) < tolerance) { hit_point = p1; found1 = true; }
              p1 = new PointD((x1c + x2c) / 2, y1c);
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, _f36d5_, p1.X - c_x, p1.Y - c_y), rot_y = _f3595_(0, _f36d5_, p1.X - c_x, p1.Y - c_y);
                snap_points.Add(new PointD(rot_x + c_x, rot_y + c_y));
              } else {
                snap_points.Add(p1);
              }
              if (FTCompare.Distance(point2, p1) < tolerance) { hit_point = p1; found1 = true; }
              p1 = new PointD((x1c + x2c) / 2, y2c);
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, _f36d5_, p1.X - c_x, p1.Y - c_y), rot_y = _f3595_(0, _f36d5_, p1.X - c_x, p1.Y - c_y);
                snap_points.Add(new PointD(rot_x + c_x, rot_y + c_y));
              } else {
                snap_points.Add(p1);
              }
              if (FTCompare.Distance(point2, p1) < tolerance) { hit_point = p1; found1 = true; }
              p1 = new PointD(x1c, (y1c + y2c) / 2);
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, _f36d5_, p1.X - c_x, p1.Y - c_y), rot_y = _f3595_(0, _f36d5_, p1.X - c_x, p1.Y - c_y);
                snap_points.Add(new PointD(rot_x + c_x, rot_y + c_y));
              } else {
                snap_points.Add(p1);
              }
              if (FTCompare.Distance(point2, p1) < tolerance) { hit_point = p1; found1 = true; }
              p1 = new PointD(x2c, (y1c + y2c) / 2);
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, _f36d5_, p1.X - c_x, p1.Y - c_y), rot_y = _f3595_(0, _f36d5_, p1.X - c_x, p1.Y - c_y);
                snap_points.Add(new PointD(rot_x + c_x, rot_y + c_y));
              } else {
                snap_points.Add(p1);
              }
              if (FTCompare.Distance(point2, p1) < tolerance) { hit_point = p1; found1 = true; }
              // Only the winning candidate is turned about the anchor, which puts the returned
              // point in the same frame as the snap_points entries.
              if (found1) {
                double dx = hit_point.X - c_x, dy = hit_point.Y - c_y;
                if ((int)(_f36d5_ * _f3600_) != 0) {
                  double rot_x = _f3595_(1, _f36d5_, dx, dy), rot_y = _f3595_(0, _f36d5_, dx, dy);
                  dx = rot_x;
                  dy = rot_y;
                }
                hit_point = new PointD(dx + c_x, dy + c_y);
                return true;
              }
              break;
            case PrimitiveType.Circle:
            case PrimitiveType.Arc:
            case PrimitiveType.Ellipse:
            case PrimitiveType._e19e_: {
              // The symbol rotation is undone first and the element rotation second, the reverse
              // of the rectangle case. The element turn pivots on pref + (x1,y1) + offset.
              if ((int)(r * _f3600_) != 0) {
                double rot_x = _f3595_(1, -r, px - rx - ox, py - ry - oy) + rx + ox, rot_y = _f3595_(0, -r, px - rx - ox, py - ry - oy) + ry + oy;
                px = rot_x;
                py = rot_y;
              }
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, -_f36d5_, px - rx - x1 - ox, py - ry - y1 - oy) + rx + x1 + ox,
                       rot_y = _f3595_(0, -_f36d5_, px - rx - x1 - ox, py - ry - y1 - oy) + ry + y1 + oy;
                px = rot_x;
                py = rot_y;
              }
              // fx0,fy0 is the scaled centre. ofx1 and ofy1 are the semi-axes r1 and r2 scaled by
              // sx and sy.
              double fx0 = rx + x1 * sx + ox, fy0 = ry + y1 * sy + oy;
              double ofx1 = r1 * sx, ofy1 = r2 * sy;
              // hit_point starts as the back-turned cursor only so the centre test can measure
              // from it; it is replaced before any return.
              hit_point = new PointD(px, py);
              double hit_dx = 0, hit_dy = 0;
              bool found = false;
              snap_points.Add(new PointD(fx0, fy0));
              // A centre hit records offset 0. Any axis point matched later overrides it, since
              // each match rewrites hit_dx and hit_dy.
              if (FTCompare.Distance(hit_point, new PointD(fx0, fy0)) < tolerance) {
                hit_dx = 0;
                hit_dy = 0;
                found = true;
              }
              // First axis point: (-r1·sx, 0), turned by _f36d5_ as an offset from the centre.
              // _f377b_ receives the raw rotation, offset and scale arguments with options, not
              // the resolved values.
              double mx = -ofx1, my = 0;
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, _f36d5_, mx, my), rot_y = _f3595_(0, _f36d5_, mx, my);
                mx = rot_x;
                my = rot_y;
              }
              PointD axis_p1 = new PointD(mx + fx0, my + fy0);
              bool inside;
              int jside;
              PointD check_point;
              // An axis point is kept only if _f377b_ reports a hit and its check point equals axis_p1.
              // Presumably this drops axis points that fall outside an arc's sweep.
              if (_f377b_(axis_p1, pref, rotation, offset_x, offset_y, scale_x, scale_y, check_outside, out check_point, out inside, out jside, tolerance, options)) {
                if (FTCompare._f3bf1_(check_point, axis_p1)) {
                  snap_points.Add(axis_p1);
                  // This compares the original, untransformed point with axis_p1, which is in rotated
                  // element space, while the centre test above uses the back-rotated cursor.
                  if (FTCompare.Distance(point, axis_p1) < tolerance) {
                    hit_dx = mx;
                    hit_dy = my;
                    found = true;
                  }
                }
              }
              // Second axis point (+r1·sx, 0), with the same turn and _f377b_ check as the first.
              mx = ofx1;
              my = 0;
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, _f36d5_, mx, my), rot_y = _f3595_(0, _f36d5_, mx, my);
                mx = rot_x;
                my = rot_y;
              }
              // p1 is the variable declared in the rectangle case, since all sections of a switch
              // share one declaration space; it is assigned here before use.
              p1 = new PointD(mx + fx0, my + fy0);
              if (_f377b_(p1, pref, rotation, offset_x, offset_y, scale_x, scale_y, check_outside, out check_point, out inside, out jside, tolerance, options)) {
                if (FTCompare._f3bf1_(check_point, p1)) {
                  snap_points.Add(p1);
                  if (FTCompare.Distance(point, p1) < tolerance) {
                    hit_dx = mx;
                    hit_dy = my;
                    found = true;
                  }
                }
              }
              // Third axis point (0, -r2·sy).
              mx = 0;
              my = -ofy1;
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, _f36d5_, mx, my), rot_y = _f3595_(0, _f36d5_, mx, my);
                mx = rot_x;
                my = rot_y;
              }
              p1 = new PointD(mx + fx0, my + fy0);
              if (_f377b_(p1, pref, rotation, offset_x, offset_y, scale_x, scale_y, check_outside, out check_point, out inside, out jside, tolerance, options)) {
                if (FTCompare._f3bf1_(check_point, p1)) {
                  snap_points.Add(p1);
                  if (FTCompare.Distance(point, p1) < tolerance) {
                    hit_dx = mx;
                    hit_dy = my;
                    found = true;
                  }
                }
              }
              // Fourth axis point (0, +r2·sy). With r1 = 5, r2 = 3, unit scale, centre (10,10) and
              // no rotation, the four candidates are (5,10), (15,10), (10,7) and (10,13).
              mx = 0;
              my = ofy1;
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, _f36d5_, mx, my), rot_y = _f3595_(0, _f36d5_, mx, my);
                mx = rot_x;
                my = rot_y;
              }
              p1 = new PointD(mx + fx0, my + fy0);
              if (_f377b_(p1, pref, rotation, offset_x, offset_y, scale_x, scale_y, check_outside, out check_point, out inside, out jside, tolerance, options)) {
                if (FTCompare._f3bf1_(check_point, p1)) {
                  snap_points.Add(p1);
                  if (FTCompare.Distance(point, p1) < tolerance) {
                    hit_dx = mx;
                    hit_dy = my;
                    found = true;
                  }
                }
              }
              // The result is the centre plus the offset of the last matching candidate, turned
              // already where _f36d5_ is set.
              if (found) {
                hit_point = new PointD(hit_dx + fx0, hit_dy + fy0);
                return true;
              }
              break;
            }
            }
            // Types with no midpoint rule, and candidates all missed, return false with an empty
            // hit_point.
            hit_point = new PointD();
            return false;
          }
          /// <summary>
          /// Quadrant-corner snap for round shapes: the four points (±r1·sx, ±r2·sy) from the
          /// centre, each rotated by the element rotation. If more than one matches, the last
          /// matching corner wins.
          /// </summary>
          public bool SnapToQuadrant(PointD point, PointD pref, double rotation, double offset_x, double offset_y,
                            double scale_x, double scale_y, out PointD hit_point, List<PointD> snap_points, int index,
                            double tolerance, ExtentOptions options) {
            // Options are resolved as in the other snap methods. Unlike SnapToMidpoint, the
            // corners are not screened with _f377b_, so an arc offers all four corners whatever
            // its sweep.
            double px = point.X, py = point.Y, rx = pref.X, ry = pref.Y;
            double r = options._f37cf_ ? rotation : 0;
            double sx = options._f37ce_ ? scale_x : 1;
            double sy = options._f37ce_ ? scale_y : 1;
            double ox = options._f37d0_ ? offset_x : 0;
            double oy = options._f37d0_ ? offset_y : 0;
            switch (type) {
            case PrimitiveType.Circle:
            case PrimitiveType.Arc:
            case PrimitiveType.Ellipse:
            case PrimitiveType._e19e_:
              // As in SnapToMidpoint, the symbol rotation is undone before the element rotation
              // about pref + (x1,y1) + offset.
              if ((int)(r * _f3600_) != 0) {
                double rot_x = _f3595_(1, -r, px - rx - ox, py - ry - oy) + rx + ox, rot_y = _f3595_(0, -r, px - rx - ox, py - ry - oy) + ry + oy;
                px = rot_x;
                py = rot_y;
              }
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, -_f36d5_, px - rx - x1 - ox, py - ry - y1 - oy) + rx + x1 + ox,
                       rot_y = _f3595_(0, -_f36d5_, px - rx - x1 - ox, py - ry - y1 - oy) + ry + y1 + oy;
                px = rot_x;
                py = rot_y;
              }
              double fx0 = rx + x1 * sx + ox, fy0 = ry + y1 * sy + oy;
              double ofx1 = r1 * sx, ofy1 = r2 * sy;
              double hit_dx = 0, hit_dy = 0;
              bool found = false;
              // Corners are tried in the order (+,+), (+,-), (-,+), (-,-). With r1 = 5, r2 = 3,
              // unit scale, centre (10,10) and no rotation they are (15,13), (15,7), (5,13),
              // (5,7), and a cursor at (14.5,12.8) with tolerance 1 hits (15,13).
              double mx = ofx1, my = ofy1;
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, _f36d5_, mx, my), rot_y = _f3595_(0, _f36d5_, mx, my);
                mx = rot_x;
                my = rot_y;
              }
              snap_points.Add(new PointD(mx + fx0, my + fy0));
              // The hit test uses the unrotated corner against the back-rotated cursor, whereas
              // the added snap point and the returned hit use the rotated offset.
              if (FTCompare.Distance(new PointD(px, py), new PointD(fx0 + ofx1, fy0 + ofy1)) < tolerance) {
                hit_dx = mx;
                hit_dy = my;
                found = true;
              }
              // Second corner (+r1·sx, -r2·sy). Each corner is added to snap_points before its
              // test, so all four are always listed.
              mx = ofx1;
              my = -ofy1;
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, _f36d5_, mx, my), rot_y = _f3595_(0, _f36d5_, mx, my);
                mx = rot_x;
                my = rot_y;
              }
              snap_points.Add(new PointD(mx + fx0, my + fy0));
              if (FTCompare.Distance(new PointD(px, py), new PointD(fx0 + ofx1, fy0 - ofy1)) < tolerance) {
                hit_dx = mx;
                hit_dy = my;
                found = true;
              }
              // Third corner (-r1·sx, +r2·sy).
              mx = -ofx1;
              my = ofy1;
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, _f36d5_, mx, my), rot_y = _f3595_(0, _f36d5_, mx, my);
                mx = rot_x;
                my = rot_y;
              }
              snap_points.Add(new PointD(mx + fx0, my + fy0));
              if (FTCompare.Distance(new PointD(px, py), new PointD(fx0 - ofx1, fy0 + ofy1)) < tolerance) {
                hit_dx = mx;
                hit_dy = my;
                found = true;
              }
              // Fourth corner (-r1·sx, -r2·sy). A match here overrides any earlier corner.
              mx = -ofx1;
              my = -ofy1;
              if ((int)(_f36d5_ * _f3600_) != 0) {
                double rot_x = _f3595_(1, _f36d5_, mx, my), rot_y = _f3595_(0, _f36d5_, mx, my);
                mx = rot_x;
                my = rot_y;
              }
              snap_points.Add(new PointD(mx + fx0, my + fy0));
              if (FTCompare.Distance(new PointD(px, py), new PointD(fx0 - ofx1, fy0 - ofy1)) < tolerance) {
                hit_dx = mx;
                hit_dy = my;
                found = true;
              }
              // hit_dx,hit_dy hold the turned offset of the winning corner, so the returned point
              // matches its snap_points entry.
              if (found) {
                hit_point = new PointD(hit_dx + fx0, hit_dy + fy0);
                return true;
              }
              break;
            }
            // Any type other than Circle, Arc, Ellipse or _e19e_, or no corner within tolerance,
            // gives false with a default hit_point.
            hit_point = new PointD();
            return false;
          }
        }
      }
    }
  }
}
