/*
 * Scales, offsets and measures the drawing primitives held by LayerInfo.LayerPrimitive, and steps
 * a text position through sub- and superscript markup. ScaleShape and OffsetShape change a
 * primitive's fields in place according to its PrimitiveType. ScaleShape can also switch the type
 * between Circle and Ellipse, or between Arc and _e19e_, as the two radii come to match or differ.
 * GetRealExtent reads the same fields, with an extra scale and an optional rotation, to return a
 * bounding RectangleD. hwy is called once per character index and carries its position and script
 * state between calls through ref arguments.
 */
using GalriVia;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Drawing.Imaging;

namespace GalriVia {
  public partial class FTComponent : FTObject, IEnumerable {

    public partial class ComponentGraphics {

      public partial class LayerInfo {
        public struct _s2c_ {
          public string _f36c2_;
          public double Multiplier;
        }
        public partial struct LayerPrimitive {
          /// <summary>
          /// One lock object shared by every LayerPrimitive value, since it is static even though
          /// the struct itself is copied by value.
          /// </summary>
          public static object syncRoot = new object();
          /// <summary>
          /// Polygon, Bitmap, Pie and SectorEllipse reuse the values of _e19c_, _e19d_ and _e19e_.
          /// A switch case on either name therefore handles both, and Pie and SectorEllipse are the
          /// same value.
          /// </summary>
          public enum PrimitiveType {
            None,
            Line,
            _e19c_,
            Rectangle,
            _e19d_,
            Circle,
            Arc,
            Ellipse,
            _e19e_,
            Text,
            Marker,
            Blockly,
            Polygon = _e19c_, Bitmap = _e19d_, Pie = _e19e_, SectorEllipse = _e19e_
          }
          public enum GratientDirection {
            None,
            E,
            NE,
            N,
            NW,
            W,
            SW,
            S,
            SE
          }
          static double _f36e6_ = 1.2000000000000002;
          static double _f36e7_ = 5.0;
          static double _f36e8_ = 0.5;
          static double _f36e9_ = 6;
          static double _f36ea_ = 8;
          static double _f36eb_ = 4;
          /// <summary>
          /// Bundles what one text draw call needs: the string, font, brush, position, format and a
          /// transform Matrix.
          /// </summary>
          internal class TextDrawItem {
            public string str;
            public Font font;
            public SolidBrush _ff06_;
            public float x;
            public float y;
            public StringFormat _f28ae_;
            public Matrix m;
          }
          /// <summary>
          /// Context for hwy: the text being laid out, the Graphics used to measure it, its font,
          /// and end_pos, which bounds the two-character lookahead for script markers.
          /// </summary>
          internal struct awa {
            public string text;
            public Graphics e;
            public Font font;
            public int end_pos;
          }
          /// <summary>
          /// Advances position by the width of character i of context.text and tracks sub- and
          /// superscripts, with the caller walking i upward and keeping the ref values between
          /// calls. A marker "_{" or "^{" shrinks sizeFactor to 0.75. A closing '}' while shrunk
          /// restores 1.0 and moves position to the farther of the two script ends, so a subscript
          /// and a superscript on one base stack instead of running on. An exception while
          /// measuring is swallowed and leaves every ref value unchanged.
          /// </summary>
          internal static void hwy(int i, ref double position, ref double sizeFactor, ref double subscriptStart, ref double superscriptStart, ref double subscriptEnd, ref double superscriptEnd, ref awa context) {
            try {
              // Measures the character doubled and then quadrupled; half the difference is the
              // width of one character with any constant part of the measurement cancelled out.
              // Spaces are measured as the letter i.
              string str1 = context.text[i] + "" + context.text[i];
              str1 = str1.Replace(" ", "i");
              string str2 = str1 + str1;
              SizeF sizeF1 = context.e.MeasureString(str1, context.font);
              SizeF sizeF2 = context.e.MeasureString(str2, context.font);
              // Example: if the two-character string measures 20 and the four-character one 34,
              // advance is (34 - 20) / 2 = 7 at sizeFactor 1, or 5.25 at 0.75. The factor in force
              // before this character is used, so a marker's width is computed at the old size and
              // then zeroed below.
              double advance = (sizeF2.Width - sizeF1.Width) / 2f * sizeFactor;
              // The i < end_pos - 2 test keeps the Substring within end_pos and ignores a marker
              // whose brace would be the last character before end_pos.
              if(i < context.end_pos - 2 && (context.text.Substring(i, 2)=="_{" || context.text.Substring(i, 2)=="^{")) {
                sizeFactor = 0.75;
                if(context.text[i]=='_') {
                  // A subscript that starts right after a superscript rewinds position to where
                  // the superscript began, so both scripts start at one x. A start of exactly 0
                  // counts as no open script. Example: in x^{2}_{3} the '_' jumps back to the
                  // position just after x.
                  if(superscriptStart > 0) {
                    position = superscriptStart;
                  }
                  subscriptStart = position;
                  superscriptStart = 0.0;
                } else {
                  if(subscriptStart > 0) {
                    position = subscriptStart;
                  }
                  superscriptStart = position;
                  subscriptStart = 0.0;
                }
              }
              // While shrunk, the marker characters _, ^, { and } take no width. The closing }
              // records where the open script ended and returns position to the larger end.
              // Example: a superscript ending at 30 and a subscript ending at 26 leave position at
              // 30.
              if(sizeFactor < 1.0) {
                if(context.text[i]=='_' || context.text[i]=='^' || context.text[i]=='{' || context.text[i]=='}') {
                  advance = 0.0;
                }
                if(context.text[i]=='}') {
                  if(superscriptStart > 0) {
                    superscriptEnd = position;
                  }
                  if(subscriptStart > 0) {
                    subscriptEnd = position;
                  }
                  position = Math.Max(superscriptEnd, subscriptEnd);
                  sizeFactor = 1.0;
                }
              } else {
                // Any character handled at full size clears all four script positions, so a later
                // marker no longer stacks with an earlier script.
                superscriptStart = subscriptStart = superscriptEnd = subscriptEnd = 0.0;
              }
              position += advance;
            } catch {
            }
          }
          /// <summary>
          /// Multiplies this primitive's coordinates in place. Returns true when its type has a
          /// case here, and false when both factors compare equal to 1 through FTCompare._f3bf1_ or
          /// the type has no case (None, Blockly and others). Negative factors mirror: Math.Abs
          /// keeps radii positive and _f37a5_ remaps arc angles. Because LayerPrimitive is a
          /// struct, calling this on a copy changes only the copy.
          /// </summary>
          public bool ScaleShape(double scaleX, double scaleY) {
            if(FTCompare._f3bf1_(scaleX, 1) && FTCompare._f3bf1_(scaleY, 1)) {
              return false;
            }
            switch(type) {
              case PrimitiveType.Marker:
                x1 *= scaleX;
                y1 *= scaleY;
                return true;
              case PrimitiveType.Line:
                x1 *= scaleX;
                y1 *= scaleY;
                x2 *= scaleX;
                y2 *= scaleY;
                return true;
              case PrimitiveType._e19c_:
                for(int i = 0; i < x_values.Length; i++) {
                  x_values[i] *= scaleX;
                  y_values[i] *= scaleY;
                }
                return true;
              case PrimitiveType.Rectangle:
              case PrimitiveType._e19d_:
                x1 *= scaleX;
                y1 *= scaleY;
                w *= scaleX;
                h *= scaleY;
                return true;
              case PrimitiveType.Circle:
                x1 *= scaleX;
                y1 *= scaleY;
                // Unequal factors make the radii differ, so the type changes to Ellipse. Ellipse
                // below changes back to Circle when scaling makes its radii compare equal through
                // FTCompare._f4082_.
                r1 = Math.Abs(r1 * scaleX);
                r2 = Math.Abs(r2 * scaleY);
                if(!(FTCompare._f4082_(r1, r2))) {
                  type = PrimitiveType.Ellipse; // change type to retain information, unclean
                }
                return true;
              case PrimitiveType.Ellipse:
                x1 *= scaleX;
                y1 *= scaleY;
                r1 = Math.Abs(r1 * scaleX);
                r2 = Math.Abs(r2 * scaleY);
                if(FTCompare._f4082_(r1, r2)) {
                  type = PrimitiveType.Circle; // change type to retain information, unclean
                }
                return true;
              case PrimitiveType.Arc:
                x1 *= scaleX;
                y1 *= scaleY;
                r1 = Math.Abs(r1 * scaleX);
                r2 = Math.Abs(r2 * scaleY);
                // Angles are remapped for mirroring before the type test. An Arc whose radii no
                // longer compare equal becomes _e19e_.
                _f37a5_(scaleX, scaleY);
                if(!FTCompare._f3bf1_(r1, r2)) {
                  type = PrimitiveType._e19e_; // change type to retain information, unclean
                }
                return true;
              case PrimitiveType._e19e_:
                x1 *= scaleX;
                y1 *= scaleY;
                r1 = Math.Abs(r1 * scaleX);
                r2 = Math.Abs(r2 * scaleY);
                _f37a5_(scaleX, scaleY);
                if(FTCompare._f3bf1_(r1, r2)) {
                  // Going back to Arc folds the shape's own rotation _f36d5_ into both angles and
                  // then clears it, so the turn survives in the angles alone. Example: start 300,
                  // end 20 and _f36d5_ 90 give 390, which wraps to 30, and 110.
                  if(!FTCompare._f4083_(_f36d5_)) {
                    _f2f9c_ += _f36d5_;
                    while(_f2f9c_ >= 360.0) {
                      _f2f9c_ -= 360.0;
                    }
                    end += _f36d5_;
                    while(end >= 360.0) {
                      end -= 360.0;
                    }
                    _f36d5_ = 0;
                  }
                  type = PrimitiveType.Arc; // change type to retain information, unclean
                }
                return true;
              case PrimitiveType.Text:
                x1 *= scaleX;
                y1 *= scaleY;
                w *= scaleX;
                h *= scaleY;
                text_height *= scaleY;
                // Re-applies positioning around the text anchor (anchor_x, anchor_y) after its box
                // has been scaled.
                _f373a_(new PointD(anchor_x, anchor_y));
                return true;
              default:
                return false;
            }
          }
          /// <summary>
          /// Remaps arc angles, in degrees, for a negative scale. A horizontal mirror sends angle a
          /// to 180 - a, or to 540 - a above 180, so the result stays between 0 and 360; a vertical
          /// mirror sends a to 360 - a. Each mirror reverses the sweep direction, so start and end
          /// are swapped afterwards to keep the arc running from start to end. When both factors
          /// are negative, both mirrors apply in turn.
          /// </summary>
          void _f37a5_(double scaleX, double scaleY) {
            if(scaleX < 0) {
              // mirrored horizontally
              if(_f2f9c_ <= 180) {
                _f2f9c_ = 180 - _f2f9c_;
              } else {
                _f2f9c_ = 540 - _f2f9c_;
              }
              if(end <= 180) {
                end = 180 - end;
              } else {
                end = 540 - end;
              }
              double a = _f2f9c_;
              _f2f9c_ = end;
              end = a;
            }
            if(scaleY < 0) {
              // mirrored vertically
              _f2f9c_ = 360 - _f2f9c_;
              end = 360 - end;
              double a = _f2f9c_;
              _f2f9c_ = end;
              end = a;
            }
          }
          /// <summary>
          /// Change the graphics by a scale.
          /// </summary>
          /// <param name="scale"> Scale to use to do the transform. </param>
          public bool ScaleShape(double scale) {
            return ScaleShape(scale, scale);
          }
          /// <summary>
          /// Move the graphics by a offset.
          /// Offset doesn't change the angle of Arc or Ellipse.
          /// </summary>
          /// <param name="deltaX"> Left number to offset the graphics. </param>
          /// <param name="deltaY"> Top number to offset the graphics. </param>
          public bool OffsetShape(double deltaX, double deltaY) {
            // Moves the primitive in place. Returns false when both deltas compare equal to 0 or
            // the type has no case. Box, round, arc and text types move only their reference point
            // x1, y1, and their sizes, radii and angles stay as they are.
            if(FTCompare._f3bf1_(deltaX, 0) && FTCompare._f3bf1_(deltaY, 0)) {
              return false;
            }
            switch(type) {
              case PrimitiveType.Marker:
                x1 += deltaX;
                y1 += deltaY;
                return true;
              case PrimitiveType.Line:
                x1 += deltaX;
                y1 += deltaY;
                x2 += deltaX;
                y2 += deltaY;
                return true;
              case PrimitiveType._e19c_:
                for(int i = 0; i < x_values.Length; i++) {
                  x_values[i] += deltaX;
                  y_values[i] += deltaY;
                }
                return true;
              case PrimitiveType.Rectangle:
              case PrimitiveType._e19d_:
              case PrimitiveType.Circle:
              case PrimitiveType.Arc:
              case PrimitiveType.Ellipse:
              case PrimitiveType._e19e_:
                x1 += deltaX;
                y1 += deltaY;
                return true;
              case PrimitiveType.Text:
                x1 += deltaX;
                y1 += deltaY;
                return true;
              default: return false;
            }
          }
          /// <summary>
          /// Returns the axis-aligned box of the primitive after multiplying its coordinates by
          /// scaleX and scaleY and, when set, turning them by rotation through _f3595_. As used
          /// throughout, a first argument of 1 to _f3595_ yields the x result and 0 the y result.
          /// The fields themselves are not changed. Types without a case give an empty box at the
          /// origin.
          /// </summary>
          public RectangleD GetRealExtent(double rotation, double scaleX, double scaleY, bool hatching) {
            switch(type) {
              case PrimitiveType.Marker: {
                double l = x1 * scaleX, t = y1 * scaleY;
                // A rotation counts only when rotation times _f3600_ truncates to a nonzero int,
                // so very small rotations take the unrotated path. A marker always gets a 1 by 1
                // box at its point.
                if((int) (rotation * _f3600_) != 0) {
                  double l2 = _f3595_(1, rotation, l, t), t2 = _f3595_(0, rotation, l, t);
                  return new RectangleD(l2, t2, 1, 1);
                } else {
                  return new RectangleD(l, t, 1, 1);
                }
              }
              case PrimitiveType.Line: {
                double x11 = x1 * scaleX, y11 = y1 * scaleY;
                double x12 = x2 * scaleX, y12 = y2 * scaleY;
                if((int) (rotation * _f3600_) != 0) {
                  double l1 = _f3595_(1, rotation, x11, y11), t1 = _f3595_(0, rotation, x11, y11);
                  double l2 = _f3595_(1, rotation, x12, y12), t2 = _f3595_(0, rotation, x12, y12);
                  double l = Math.Min(l1, l2), r = Math.Max(l1, l2);
                  double t = Math.Min(t1, t2), b = Math.Max(t1, t2);
                  return new RectangleD(l, t, r - l, b - t);
                } else {
                  // Example: ends (10, 40) and (30, 20) at scale 1 give left 10, top 20, width 20
                  // and height 20.
                  return new RectangleD(Math.Min(x11, x12), Math.Min(y11, y12), Math.Abs(x12 - x11), Math.Abs(y12 - y11));
                }
              }
              // Needs at least one point, and y_values at least as long as x_values. The first
              // point seeds all four bounds and each further point widens them.
              case PrimitiveType._e19c_: {
                double x1 = x_values[0] * scaleX;
                double y1 = y_values[0] * scaleY;
                if((int) (rotation * _f3600_) != 0) {
                  x1 = _f3595_(1, rotation, x_values[0] * scaleX, y_values[0] * scaleY);
                  y1 = _f3595_(0, rotation, x_values[0] * scaleX, y_values[0] * scaleY);
                }
                double left = x1, right = x1, top = y1, bottom = y1;
                for(int i = 1; i < x_values.Length; i++) {
                  double x1_ = x_values[i] * scaleX;
                  double y1_ = y_values[i] * scaleY;
                  if((int) (rotation * _f3600_) != 0) {
                    x1_ = _f3595_(1, rotation, x_values[i] * scaleX, y_values[i] * scaleY);
                    y1_ = _f3595_(0, rotation, x_values[i] * scaleX, y_values[i] * scaleY);
                  }
                  if(x1_ < left) {
                    left = x1_;
                  } else if(x1_ > right) {
                    right = x1_;
                  }
                  if(y1_ < top) {
                    top = y1_;
                  } else if(y1_ > bottom) {
                    bottom = y1_;
                  }
                }
                return new RectangleD(left, top, right - left, bottom - top);
              }
              case PrimitiveType.Rectangle:
              case PrimitiveType._e19d_:
              case PrimitiveType.Text: {
                // x2, y2 give the opposite corner, so the box is taken from both corners rather
                // than from w and h.
                double lt = x1 * scaleX, tp = y1 * scaleY;
                double rb = x2 * scaleX, bm = y2 * scaleY;
                // The shape's own rotation _f36d5_ turns all four corners about the anchor
                // (anchor_x, anchor_y) before any global rotation. All four corners are needed,
                // because two opposite corners underestimate a rotated box.
                if((int) (_f36d5_ * _f3600_) != 0) {
                  double ltx = _f3595_(1, _f36d5_, lt - anchor_x, tp - anchor_y) + anchor_x, lty = _f3595_(0, _f36d5_, lt - anchor_x, tp - anchor_y) + anchor_y;
                  double rbx = _f3595_(1, _f36d5_, rb - anchor_x, bm - anchor_y) + anchor_x, rby = _f3595_(0, _f36d5_, rb - anchor_x, bm - anchor_y) + anchor_y;
                  double rtx = _f3595_(1, _f36d5_, rb - anchor_x, tp - anchor_y) + anchor_x, rty = _f3595_(0, _f36d5_, rb - anchor_x, tp - anchor_y) + anchor_y;
                  double lbx = _f3595_(1, _f36d5_, lt - anchor_x, bm - anchor_y) + anchor_x, lby = _f3595_(0, _f36d5_, lt - anchor_x, bm - anchor_y) + anchor_y;
                  lt = Math.Min(Math.Min(ltx, rbx), Math.Min(rtx, lbx));
                  rb = Math.Max(Math.Max(ltx, rbx), Math.Max(rtx, lbx));
                  tp = Math.Min(Math.Min(lty, rby), Math.Min(rty, lby));
                  bm = Math.Max(Math.Max(lty, rby), Math.Max(rty, lby));
                }
                // A global rotation again turns all four corners, now about the origin, and the
                // box spans their extremes. Without it the two corners are only ordered, so a
                // negative scale still gives a positive width and height.
                if((int) (rotation * _f3600_) != 0) {
                  double ltx = _f3595_(1, rotation, lt, tp), lty = _f3595_(0, rotation, lt, tp);
                  double rbx = _f3595_(1, rotation, rb, bm), rby = _f3595_(0, rotation, rb, bm);
                  double rtx = _f3595_(1, rotation, rb, tp), rty = _f3595_(0, rotation, rb, tp);
                  double lbx = _f3595_(1, rotation, lt, bm), lby = _f3595_(0, rotation, lt, bm);
                  double left = Math.Min(Math.Min(ltx, rbx), Math.Min(rtx, lbx)), right = Math.Max(Math.Max(ltx, rbx), Math.Max(rtx, lbx));
                  double top = Math.Min(Math.Min(lty, rby), Math.Min(rty, lby)), bottom = Math.Max(Math.Max(lty, rby), Math.Max(rty, lby));
                  return new RectangleD(left, top, right - left, bottom - top);
                } else {
                  return new RectangleD(Math.Min(lt, rb), Math.Min(tp, bm), Math.Abs(rb - lt), Math.Abs(bm - tp));
                }
              }
              case PrimitiveType.Circle:
              case PrimitiveType.Ellipse: {
                double x = x1 * scaleX;
                double y = y1 * scaleY;
                // With any rotation, the outline is sampled every 0.001π radians, 2000 points per
                // turn. Each offset (r1 cos, -r2 sin) is turned by _f36d5_, scaled, added to the
                // center and then turned by rotation. The negated sine puts 90 degrees above the
                // center, where y grows downward. The rotated center seeds the bounds.
                if((int) (rotation * _f3600_) != 0 || (int) (_f36d5_ * _f3600_) != 0) {
                  double xt = _f3595_(1, rotation, x, y);
                  double yt = _f3595_(0, rotation, x, y);
                  double left = xt, right = xt, top = yt, bottom = yt;
                  for(double ang = 0; ang < 2 * Math.PI; ang += 0.1 * Math.PI / 100) {
                    double px1 = r1 * Math.Cos(ang), py1 = -r2 * Math.Sin(ang);
                    double x_ = x + _f3595_(1, _f36d5_, px1, py1) * scaleX;
                    double y_ = y + _f3595_(0, _f36d5_, px1, py1) * scaleY;
                    double x1 = _f3595_(1, rotation, x_, y_);
                    double y1 = _f3595_(0, rotation, x_, y_);
                    if(x1 < left) { left = x1; } else if(x1 > right) { right = x1; }
                    if(y1 < top) { top = y1; } else if(y1 > bottom) { bottom = y1; }
                  }
                  return new RectangleD(left, top, right - left, bottom - top);
                } else {
                  // Unrotated, the box is the center plus or minus each scaled radius, and
                  // Math.Abs keeps it valid for negative scales. Example: center (50, 50), r1 10
                  // and r2 5 give (40, 45, 20, 10).
                  double radius1 = r1 * scaleX, radius2 = r2 * scaleY;
                  return new RectangleD(x - Math.Abs(r1 * scaleX), y - Math.Abs(r2 * scaleY), Math.Abs(2.0 * radius1), Math.Abs(2.0 * radius2));
                }
              }
              case PrimitiveType.Arc:
              case PrimitiveType._e19e_: {
                double x = x1 * scaleX;
                double y = y1 * scaleY;
                double radius1 = r1 * scaleX;
                double radius2 = r2 * scaleY;
                // pt1 and pt2 are the start and end points at unit scale, from GetAnglePoint when
                // the scaled radii compare equal and from GetRayPoint otherwise. Both branches
                // below use them as offsets from the center.
                PointD pt1 = FTCompare._f3bf1_(radius1, radius2) 
                    ? GetAnglePoint(_f2f9c_, 1.0, 1.0) 
                    : GetRayPoint(_f2f9c_, 1.0, 1.0, false);
                PointD pt2 = FTCompare._f3bf1_(radius1, radius2)
                    ? GetAnglePoint(end, 1.0, 1.0)
                    : GetRayPoint(end, 1.0, 1.0, false);

                // Any rotation or negative scale samples the arc from its start angle to its end
                // angle instead of using the quadrant rules of the else branch.
                if((int) (rotation * _f3600_) != 0 || (int) (_f36d5_ * _f3600_) != 0 || scaleX < 0 || scaleY < 0) {
                  // The sweep angles in radians are recovered from the endpoint x offsets. Acos
                  // only gives 0 to π, so an angle above 180 degrees is reflected to 2π minus it.
                  double ang1 = Math.Acos(pt1.X / Math.Abs(r1));
                  double ang2 = Math.Acos(pt2.X / Math.Abs(r1));
                  if(_f2f9c_ > 180) {
                    ang1 = 2.0 * Math.PI - ang1;
                  }
                  if(end > 180) {
                    ang2 = 2.0 * Math.PI - ang2;
                  }
                  // A sweep that crosses 0 degrees gets a full turn added to its end. Example:
                  // start 300 and end 60 give about 5.236 and 1.047, and the end becomes 7.330, so
                  // the loop runs forward through 0.
                  if(ang1 > ang2) {
                    ang2 += 2.0 * Math.PI;
                  }
                  double left, top, right, bottom;
                  // A filled (non-transparent _f2e82_) or hatched shape seeds the bounds with the
                  // rotated center, so the wedge back to the center is covered; _f36d6_ turns this
                  // off.
                  if((!FTCompare.AreColorsSame(_f2e82_, Color.Transparent) || hatching) && !_f36d6_) {
                    right = left = _f3595_(1, rotation, x, y);
                    bottom = top = _f3595_(0, rotation, x, y);
                  } else {
                    // Otherwise the bounds start at ±100000, so the first sample replaces them.
                    // Each sample is tested against both min and max, because that first sample
                    // must set both at once.
                    left = top = 100000;
                    right = bottom = -100000;
                  }
                  for(double ang = ang1; ang <= ang2; ang += 0.1 * Math.PI / 100) {
                    double px1 = r1 * Math.Cos(ang), py1 = -r2 * Math.Sin(ang);
                    double x_ = x + _f3595_(1, _f36d5_, px1, py1) * scaleX;
                    double y_ = y + _f3595_(0, _f36d5_, px1, py1) * scaleY;
                    double x1 = _f3595_(1, rotation, x_, y_);
                    double y1 = _f3595_(0, rotation, x_, y_);
                    if(x1 < left) { left = x1; }
                    if(x1 > right) { right = x1; }
                    if(y1 < top) { top = y1; }
                    if(y1 > bottom) { bottom = y1; }
                  }
                  return new RectangleD(left, top, right - left, bottom - top);
                } else {
                  double left, top, right, bottom;
                  // With start ≤ end, the arc reaches the far left only if it passes 180 degrees,
                  // the top only if it passes 90 and the bottom only if it passes 270; otherwise
                  // each side comes from an endpoint. It cannot pass 0 here, so the right side
                  // always comes from the endpoints. Example: start 45, end 135 give top y -
                  // radius2, with left and right from the endpoints.
                  if(_f2f9c_ <= end) {
                    if(_f2f9c_ <= 180 && end >= 180) {
                      left = x - radius1;
                    } else {
                      left = x + Math.Min(pt1.X, pt2.X);
                    }
                    right = x + Math.Max(pt1.X, pt2.X);
                    if(_f2f9c_ <= 90 && end >= 90) {
                      top = y - radius2;
                    } else {
                      top = y + Math.Min(pt1.Y, pt2.Y);
                    }
                    if(_f2f9c_ <= 270 && end >= 270) {
                      bottom = y + radius2;
                    } else {
                      bottom = y + Math.Max(pt1.Y, pt2.Y);
                    }
                  } else {
                    // With start > end, the arc wraps through 0 degrees, so it always reaches the
                    // right side. It reaches 180, 90 or 270 when start is at or below that angle
                    // or end is at or above it. Example: start 300, end 60 pass none of them, so
                    // left, top and bottom come from the endpoints.
                    if(_f2f9c_ <= 180 || end >= 180) {
                      left = x - radius1;
                    } else {
                      left = x + Math.Min(pt1.X, pt2.X);
                    }
                    right = x + radius1;
                    if(_f2f9c_ <= 90 || end >= 90) {
                      top = y - radius2;
                    } else {
                      top = y + Math.Min(pt1.Y, pt2.Y);
                    }
                    if(_f2f9c_ <= 270 || end >= 270) {
                      bottom = y + radius2;
                    } else {
                      bottom = y + Math.Max(pt1.Y, pt2.Y);
                    }
                  }
                  // As in the rotated path, a filled or hatched shape without _f36d6_ also covers
                  // its center. Example: endpoints at (8.66, -5) and (5, -8.66) about center (0,
                  // 0) give a box from 5 to 8.66 across and -8.66 to -5 down, which widens to 0 on
                  // the left and at the bottom.
                  if((!FTCompare.AreColorsSame(_f2e82_, Color.Transparent) || hatching) && !_f36d6_) {
                    left = Math.Min(left, x);
                    top = Math.Min(top, y);
                    right = Math.Max(right, x);
                    bottom = Math.Max(bottom, y);
                  }
                  return new RectangleD(left, top, right - left, bottom - top);
                }
              }
              default:
                return new RectangleD(0, 0, 0, 0);
            }
          }
        }
        /// <summary>
        /// Holds switches for an extent computation. The constructor sets seven of the fields from
        /// its arguments, in order. Every other field keeps its initializer below, such as
        /// basic_unit 1, _f37d6_ -1, _f22ee_ Transparent and _f22ed_ LineStyle.STY_NO_VALUE. The
        /// two dictionaries start null.
        /// </summary>
        public class ExtentOptions {
          public ExtentOptions(bool firstOption, bool secondOption, bool line_caps, bool scale, bool rotation, bool offset, bool offscreen_context) {
            _f37cc_ = firstOption;
            _f1511_ = secondOption;
            _f37cd_ = line_caps;
            _f37ce_ = scale;
            _f37cf_ = rotation;
            _f37d0_ = offset;
            _f37d3_ = offscreen_context;
          }
          public bool _f37c7_;
          public bool _f37c8_ = true;
          public bool _f37c9_;
          public bool _f37ca_;
          public bool _f37cb_;
          public bool _f37cc_=true;
          public bool _f1511_ = true;
          public bool _f37cd_ = true;
          public bool _f37ce_ = true;
          public bool _f37cf_ = true;
          public bool _f37d0_ = true;
          public bool _f37d1_;
          public bool _f37d2_ = true;
          public bool _f37d3_;
          public bool _f37d4_;
          public double basic_unit = 1;
          public double _f37d6_ = -1;
          public Color _f22ee_ = Color.Transparent;
          public LineStyle _f22ed_ = LineStyle.STY_NO_VALUE;
          public bool _f37d7_ = true;
          public bool _f37da_ = true;
          public bool _f37db_ = true;
          public Dictionary<string, string> _c1b0_;
          public Dictionary<string, Dictionary<string, string>> TextMappings;
          public bool _f37d5_;
          public bool _fed1_;
          public bool _f37d8_;
          public bool _f37d9_;
          public double _f2dcd_;
          public bool _f37dc_;
          public bool _f37dd_;
        }
      }
      public enum DrawState {
        Normal,
        Selected,
        _f12e0_,
        _f12df_
      }
      public enum _f361f_ {
        Normal,
        _e171_,
        _e172_
      }
      public enum ZLocation {
        Background,
        Symbols,
        Foreground,
        _e18d_,
        /// <summary>The place was never set (the writer stores none for it).</summary>
        Undefined = _e18d_
      }
      public enum TriConStyle {
        Normal = 0,
        Undefined,
        Small,
        None,
        Circle,
        INTL,
        INTR,
        INTT,
        INTB,
        BRS,
        BRN,
        BRE,
        BRW,
        SNW,
        SNE,
        SWE,
        SEW,
        NSW,
        NSE,
        NWE,
        NEW,
        WES,
        WEN,
        WSN,
        WNS,
        EWS,
        EWN,
        ESN,
        ENS
      }
      /// <summary>
      /// Every member is a distinct power of two, so several states can be combined in one value
      /// with bitwise OR and tested with AND; None is 0.
      /// </summary>
      public enum SpecialState {
        None = 0,
        Intersect = 1,
        DoubleIds = 2,
        LostLink = 4,
        AnimatedHighlighted = 8,
        DoubleReferenceLabels = 16,
        Flagged = 32,
        Outside = 64,
        UnassignedTerminal = 128,
        DoubleTerminalReferences = 256,
        CyclicObjectReferences = 512,
        UnassignedCable = 1024,
        MissingTranslation = 2048,
        DigitalOutputsConnected = 4096,
        DigitalLoop = 8192,
        GrafcetFalseTransitionAction = 16384,
        UnlicensedDomainComponent = 32768,
        _ec1_ = 65536,
        UnsupportedComponent = 131072,
        InvalidParameterSet = 262144,
        CorrectedParameterSet = 524288,
        GrafcetSyntaxError = 1048576,
        TranslatedNumbers = 2097152,
        Repaired = 4194304,
        IncorrectDefect = 8388608,
        HighlightTableLine = 16777216,
        DoubleObjectReferences = 33554432,
        SelectedTableLine = 67108864
      }
      public enum TextAlignHor {
        None,
        Left,
        Right,
        Center
      }
      public enum TextAlignVer {
        None,
        Top,
        Bottom,
        Center,
        Baseline
      }
      /// <summary>
      /// Static, NoZoom and NoScroll are 1, 2 and 4, so they can be combined bitwise.
      /// </summary>
      public enum StyleFlags {
        None,
        Static,
        NoZoom = 2,
        NoScroll = 4
      }
    }
    /// <summary>
    /// Holds one segment of an axis line from _f2f9c_ to end, with its thickness, color and style.
    /// The constructor only copies its arguments.
    /// </summary>
    class AxisLineSegment {
      public AxisLineSegment(long begin, long finish, long width, Color lineColor, LineStyle lineStyle) {
        _f2f9c_ = begin;
        end = finish;
        thickness = width;
        color = lineColor;
        style = lineStyle;
      }
      public long _f2f9c_;
      public long end;
      public long thickness;
      public Color color;
      public LineStyle style;
    }
    /// <summary>
    /// Orders slots by left + right, which is twice their horizontal middle, and returns only the
    /// sign of the difference. Example: (0, 10) sums to 10 and (4, 8) to 12, so the first sorts
    /// before the second.
    /// </summary>
    public class SlotInfoComparer : IComparer<FTComponent.SlotInfo> {
      public int Compare(FTComponent.SlotInfo first, FTComponent.SlotInfo second) {
        return Math.Sign((first.left + first.right) - (second.left + second.right));
      }
    }
    public partial class ComponentModelInfo {
      /// <summary>
      /// True when cls equals one whole dot-separated segment of MoName, compared exactly and
      /// case-sensitively. Example: "A.B.C" matches "B" but not "A.B" or "b". A null or empty
      /// MoName gives false, and any exception gives false.
      /// </summary>
      public bool MatchesModelClass(string cls) {
        try {
          if(!string.IsNullOrEmpty(MoName)) {
            string[] parts = MoName.Split('.');
            foreach(string part in parts) {
              if(part==cls) {
                return true;
              }
            }
          }
        } catch {
        }
        return false;
      }
      /// <summary>
      /// Looks up by dictionary key first, then by name. A key hit wins over a parameter whose
      /// name is the same name. Any exception gives null.
      /// </summary>
      public FTKB.KBClass.FTParameter _f1641_(string name) {
        try {
          if(Parameter != null) {
            if(Parameter.ContainsKey(name)) {
              return Parameter[name];
            }
            foreach(FTKB.KBClass.FTParameter p in Parameter.Values) {
              if(p.name==name) {
                return p;
              }
            }
          }
        } catch {
        }
        return null;
      }
      /// <summary>
      /// Matches on the parameter's name field only, ignoring dictionary keys. Returns the first
      /// match in the dictionary's enumeration order, or null.
      /// </summary>
      public FTKB.KBClass.FTParameter _f395a_(string identifier) {
        try {
          if(Parameter != null) {
            foreach(FTKB.KBClass.FTParameter t in Parameter.Values) {
              if(t.name==identifier) {
                return t;
              }
            }
          }
        } catch {
        }
        return null;
      }
      /// <summary>
      /// Same scan as above, but matching the _f66e_ field against caption.
      /// </summary>
      public FTKB.KBClass.FTParameter _f395b_(string caption) {
        try {
          if(Parameter != null) {
            foreach(FTKB.KBClass.FTParameter t in Parameter.Values) {
              if(t._f66e_==caption) {
                return t;
              }
            }
          }
        } catch {
        }
        return null;
      }
      /// <summary>
      /// Same scan, matching display_name against alias.
      /// </summary>
      public FTKB.KBClass.FTParameter _f395c_(string alias) {
        try {
          if(Parameter != null) {
            foreach(FTKB.KBClass.FTParameter t in Parameter.Values) {
              if(t.display_name==alias) {
                return t;
              }
            }
          }
        } catch {
        }
        return null;
      }
      /// <summary>
      /// True only when the parameter found by _f1641_ exists, is an FTParameterBool and its
      /// bool_val is true; any other type gives false.
      /// </summary>
      public bool _f395d_(string name) {
        FTKB.KBClass.FTParameter parameter = _f1641_(name);
        return parameter != null && parameter is FTKB.KBClass.FTParameterBool && ((FTKB.KBClass.FTParameterBool) parameter).bool_val;
      }
      /// <summary>
      /// Returns true with the value from GetMoUnitValue for a real parameter. A missing or
      /// non-real parameter sets val to 0 and returns false, so check the result before trusting a
      /// 0.
      /// </summary>
      public bool _f395e_(string name,
        out double val) {
        FTKB.KBClass.FTParameter parameter = _f1641_(name);
        if(parameter != null && parameter is FTKB.KBClass.FTParameterReal) {
          val = ((FTKB.KBClass.FTParameterReal) parameter).GetMoUnitValue();
          return true;
        }
        val = 0;
        return false;
      }
      /// <summary>
      /// Make a copy of Parameter (deep)
      /// </summary>
      public ComponentModelInfo Clone() {
        // MemberwiseClone copies every field shallowly, and only Parameter is then replaced by a
        // new dictionary of cloned values under the same keys. _f3936_ therefore stays shared with
        // the original, and a null Parameter stays null.
        var clone = (ComponentModelInfo) MemberwiseClone();
        if(Parameter != null) {
          var newParameter = new Dictionary<string, FTKB.KBClass.FTParameter>(Parameter.Count);
          foreach(string key in Parameter.Keys) {
            newParameter.Add(key, Parameter[key].Clone());
          }
          clone.Parameter = newParameter;
        }
        return clone;
      }
      public string MoName;
      public bool _f15b6_;
      public Dictionary<string, FTKB.KBClass.FTParameter> Parameter;

      public _c1ba_ _f3936_;
    }
  }
}
