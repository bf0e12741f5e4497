/*
 * Draws one primitive of a component layer as an ellipse or circular arc, and answers geometric
 * questions about it: where a ray or an angle from its centre meets its outline, and where a given
 * line segment touches it. DrawShape applies shape scale and rotation, then element scale and
 * rotation about offset, to a centre and two radii, and draws only the cases an axis-aligned
 * ellipse or a circular arc can show, returning false otherwise. HitTest works the other way
 * round: it removes the rotations from the segment's endpoints so the shape can be tested
 * unrotated, intersects per primitive type, and for circles and ellipses rotates candidates back
 * before passing them to _f377b_. The methods read the primitive's own fields, and HitTest also
 * writes x1, y1, x2 and y2 while walking the vertex arrays of _e19c_.
 */
namespace GalriVia
{
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.Collections;
  using System.Security.Cryptography;
  using System;
  using System.Linq;
  
  
/// <summary>
/// Описывает компонент формы или отчета, а также типизированную коллекцию компонент
/// </summary>
public partial class FTComponent: FTObject, System.Collections.IEnumerable{
    
    /// <summary>
    /// Описывает информацию, необходимую для вывода и управления компонентом
    /// </summary>
    public partial class ComponentGraphics{
        /// <summary>
        /// Описывает геометрию нарисованного компонента
        /// </summary>
        public partial class LayerInfo{
            /// <summary>
            /// Описывает фигуру
            /// </summary>
            public partial struct LayerPrimitive{
                /// <summary>
                /// Выполняет графический вывод на устройство с использованием заданных параметров
                /// </summary>
                public bool DrawShape(System.Drawing.Graphics g, PointD ori_point, PointD ref_point, PointD offset,
                                    double scale_x, double zoom_x, double scale_y, double zoom_y,
                                    double c_rotation, double rotation,
                                    double zoom, System.Drawing.PointF origin,
                                    double shape_rotation, double shape_scale_x, double shape_scale_y,
                                    double line_width, double beg_a=0, double sweep_a=360)
                {
                  // The centre (x1, y1) and the radii (r1 across, r2 down) are copied into locals,
                  // so none of the transformations below change the primitive's stored geometry.
                  double cx=x1; // ось X
                  double cy=y1; // ось Y
                  double rx=r1;
                  double wr1=r2;
                  // масштабирование фигуры
                  if((int)(shape_scale_x*_f3600_)!=100){cx*=shape_scale_x; rx*=shape_scale_x;}
                  // Each scale or rotation step runs only when the value times _f3600_, truncated
                  // to int, differs from the neutral result (100 for scales, 0 for rotations); the
                  // truncation lets values lying very close to neutral skip the step.
                  if((int)(shape_scale_y*_f3600_)!=100){cy*=shape_scale_y; wr1*=shape_scale_y;}
                  // поворот фигуры вокруг оси элемента
                  if((int)(shape_rotation*_f3600_)!=0){ double tx, ty;
                   // Both new coordinates come from the saved tx, ty; selector 1 yields the X
                   // result and 0 the Y result, and computing cy from an already updated cx would
                   // mix old and new values.
                   tx=cx; ty=cy;
                   cx=FTObject._f3595_(1,shape_rotation,tx,ty);
                   cy=FTObject._f3595_(0,shape_rotation,tx,ty);
                  }
                  // увеличение элемента
                  if((int)(scale_x*_f3600_)!=100){cx=(cx+offset.X)*scale_x-offset.X; rx*=scale_x;}
                  // Element scaling is about the point -offset: the centre is shifted by offset,
                  // scaled and shifted back, while the radius is only scaled. For example cx=10,
                  // offset.X=5, scale_x=2 gives (10+5)*2-5 = 25 and doubles rx.
                  if((int)(scale_y*_f3600_)!=100){cy=(cy+offset.Y)*scale_y-offset.Y; wr1*=scale_y;}
                  // поворот элемента
                  if((int)(c_rotation*_f3600_)!=0){ double tx, ty;
                   tx=cx; ty=cy;
                   // Element rotation also turns the centre about -offset, by the same shift,
                   // rotate, shift-back pattern as the scaling above.
                   cx=FTObject._f3595_( 1, c_rotation, tx+offset.X, ty+offset.Y )-offset.X;
                   cy=FTObject._f3595_( 0, c_rotation, tx+offset.X, ty+offset.Y )-offset.Y;
                  }
                  
                  // нормализация дуги в терминах исходной модели ГК
                  beg_a+=c_rotation+shape_rotation;
                  // The end angle a1 fixes the sweep as a positive count of degrees. A negative
                  // sweep wraps: beg_a=30, sweep_a=-90 gives a1=-60, so sweep_a becomes 360-90 =
                  // 270; a zero sweep gives a1 equal to beg_a and therefore a full 360.
                  double a1=beg_a+sweep_a;
                  if(beg_a<a1) sweep_a=a1-beg_a; else sweep_a=360+(a1-beg_a);                    

                  // Drawing goes ahead only when the radii compare equal through FTCompare._f3bf1_
                  // (a circle looks the same at any rotation) or the total rotation is a multiple
                  // of 90, where an ellipse stays axis-aligned; every other case falls through to
                  // return false.
                  if(FTCompare._f3bf1_(rx,wr1) || FTCompare._f3bf1_((c_rotation+shape_rotation)%90,0)){
                   // The pen comes from SharedResources for the current zoom, colour and line
                   // width, always in the standard line style.
                   System.Drawing.Pen pen=GalriVia.SharedResources.GetPen(zoom, color, line_width, LineStyle.STY_STDLINE);
                   // The device position adds the ori_point, ref_point and offset shifts to the
                   // centre, then applies zoom and the device origin; the radii are only zoomed.
                   double px=(cx+ori_point.X+ref_point.X+offset.X)*zoom+origin.X,
                          py=(cy+ori_point.Y+ref_point.Y+offset.Y)*zoom+origin.Y,
                          rw=rx*zoom, rh=wr1*zoom;
                   // At 90 or 270 degrees of total rotation the ellipse's axes trade places, so
                   // the half-width and half-height are swapped; at 0 or 180 they are kept.
                   if(!FTCompare._f3bf1_((c_rotation+shape_rotation)%180,0)){double tmp=rh; rh=rw; rw=tmp;}
                   // A full 360-degree sweep is drawn as a whole ellipse from its bounding box,
                   // which runs from the centre minus the radii to twice the radii.
                   if(FTCompare._f3bf1_(sweep_a,360)){
                      // The fill colour _f2e82_ is painted only when it is not Transparent, before
                      // the outline, so the outline stays on top of the fill.
                      if(!FTCompare.AreColorsSame(_f2e82_,System.Drawing.Color.Transparent)){
                         System.Drawing.SolidBrush brush=GalriVia.SharedResources.GetBrush(_f2e82_);
                         FillEllipse(g, brush, px-rw, py-rh, rw*2, rh*2);
                      }
                      DrawEllipse(g, pen, px-rw, py-rh, rw*2, rh*2);
                      return true;
                   }else if(FTCompare._f3bf1_(rx,wr1) && FTCompare.AreColorsSame(_f2e82_,System.Drawing.Color.Transparent)){
                      // A partial arc is drawn only for a circle without fill; the start angle is
                      // turned to 360-beg_a and the sweep negated, which reverses the direction in
                      // which the angles count.
                      DrawArc(g, pen, px-rw, py-rh, rw*2, rh*2, 360-beg_a, -sweep_a);
                      return true;
                   }
                  }
                  // False tells the caller nothing was drawn, as happens for a rotated
                  // non-circular ellipse or a filled or elliptical partial arc.
                  return false;
                }
                /// <summary>
                /// Расчитывает точку пересечения прямой из начала координат с фигурой. 
                /// Угол rotation в градусах определяет положение начала луча 
                /// Углы 0,90,180,270 определяют положение Right, Up, Left, Down соответственно, 
                /// остальные углы принадлежат квадрантам границ эллипса.
                /// </summary>
                public PointD GetRayPoint(double angle, double zoom_x, double zoom_y)
                {
                  // Same as the four-argument form with the axis tilt _f36d5_ taken into account.
                  return GetRayPoint(angle, zoom_x, zoom_y, true);
                }
                /// <summary>
                /// Расчитывает точку пересечения прямой из начала координат с фигурой. 
                /// Угол rotation в градусах определяет положение начала луча 
                /// Углы 0,90,180,270 определяют положение Right, Up, Left, Down соответственно, 
                /// остальные углы принадлежат квадрантам границ эллипса.
                /// </summary>
                public PointD GetRayPoint(double angle, double zoom_x, double zoom_y, bool consider_axis_rot)
                {
                  // r_x and r_y keep the sign of the zoom; a_x and a_y are their magnitudes for
                  // the general formula, whose sign is restored separately below.
                  double r_x=r1*zoom_x, r_y=r2*zoom_y;
                  double a_x=System.Math.Abs(r_x), a_y=System.Math.Abs(r_y);
                  double px, py;
                  // The four axis angles are handled directly; 90 gives negative y because up is
                  // negative y here, and this also avoids the infinite tangent at 90 and 270.
                  if(FTCompare._f3bf1_(angle,0)) {px=r_x; py=0;}
                  else if(FTCompare._f3bf1_(angle,90)) {px=0; py=-r_y;}
                  else if(FTCompare._f3bf1_(angle,180)) {px=-r_x; py=0;}
                  else if(FTCompare._f3bf1_(angle,270)) {px=0; py=r_y;}
                  else {
                   // The ray is y = k*x, with k negated because y grows downward. Putting it into
                   // x²/a² + y²/b² = 1 gives x = a*b/sqrt(b²+a²k²) and y = k*x. For example a=b=10
                   // at 45 degrees: k=-1, px = 100/200*sqrt(200) ≈ 7.07, py ≈ -7.07, up and to the
                   // right.
                   double k=-System.Math.Tan(angle*System.Math.PI/180);
                   px=a_x*a_y/(a_y*a_y+a_x*a_x*k*k)*
                           System.Math.Sqrt(a_x*a_x*k*k+a_y*a_y);
                   py=a_x*a_y*k/(a_y*a_y+a_x*a_x*k*k)*
                           System.Math.Sqrt(a_x*a_x*k*k+a_y*a_y);
                   // The formula always gives positive px, so rays pointing into the left
                   // half-plane (between 90 and 270) are mirrored through the centre; this test
                   // assumes angle lies in the 0 to 360 range.
                   if(angle>90 && angle<270) {px =-px; py=-py;}
                   // A negative zoom mirrors the shape, so the point is flipped on that axis,
                   // matching the signed radii used in the axis cases.
                   if(zoom_x<0) px=-px;
                   if(zoom_y<0) py=-py;
                  }
                  // учет наклона оси в градусах в сторону положительного градуса rotation
                  if(consider_axis_rot && !FTCompare._f3bf1_(_f36d5_,0)){
                   double tx=px, ty=py;
                   px=FTObject._f3595_(1, _f36d5_, tx, ty);
                   py=FTObject._f3595_(0, _f36d5_, tx, ty);
                  }
                  return new PointD(px, py);
                }
                /// <summary>
                /// Расчитывает ближайшую к началу координат точку фигуры
                /// угол rotation в градусах определяет положение точки 
                /// Углы 0,90,180,270 определяют положение Right, Up, Left, Down соответственно, 
                /// остальные углы принадлежат квадрантам границ эллипса.
                /// </summary>
                public PointD GetAnglePoint(double angle, double zoom_x, double zoom_y)
                {
                  // Unlike GetRayPoint, this is the parametric point (r_x*cos, -r_y*sin), which
                  // for an ellipse does not lie on the ray at that angle. With r1=20, r2=10 at 45
                  // degrees it gives (14.14, -7.07), while GetRayPoint gives (8.94, -8.94). No
                  // axis tilt is applied here.
                  double r_x=r1*zoom_x, r_y=r2*zoom_y;
                  double px, py;
                  if(FTCompare._f3bf1_(angle,0)) {px=r_x; py=0;}
                  else if(FTCompare._f3bf1_(angle,90)) {px=0; py=-r_y;}
                  else if(FTCompare._f3bf1_(angle,180)) {px=-r_x; py=0;}
                  else if(FTCompare._f3bf1_(angle,270)) {px=0; py=r_y;}
                  else {
                   px=System.Math.Cos(angle*System.Math.PI/180)*r_x;
                   py =-System.Math.Sin(angle*System.Math.PI/180)*r_y;
                  }
                  return new PointD(px, py);
                }
                /// <summary>
                /// Проверяет пересечение линии с фигурой и возвращает точку пересечения
                /// </summary>
                public bool HitTest(SegmentD line, PointD pref, double rotation, 
                                    double dx, double dy,
                                    double zoom_x, double zoom_y, 
                                    out PointD hit_point, out int index,
                                    bool allow_line_crossing, int max_allowed_poly_intersections,
                                    double tolerance, ExtentOptions options)
                {
                  PointD p1=line.p1; double p1_x=p1.X, p1_y=p1.Y;
                  p1=line.p2; double p2_x=p1.X, p2_y=p1.Y;
                  double pref_x=pref.X, pref_y=pref.Y;
                  index=0; 
                   // Each option flag turns one transform on; when it is off, the rotation becomes
                   // 0, the zooms 1 and the offsets 0, so the shape is tested without that
                   // transform.
                   double p_r=options._f37cf_?rotation:0;
                   double pzoom_x=options._f37ce_?zoom_x:1;
                   double pzoom_y=options._f37ce_?zoom_y:1;
                   double off_x=options._f37d0_?dx:0, off_y=options._f37d0_?dy:0;
                  // hit_point starts empty and is reset again before the final false, so callers
                  // see a point only on a true result.
                  hit_point=new PointD();
                  switch(type){
                   // A marker is a single point: it is hit when that point lies on the segment
                   // within tolerance.
                   case PrimitiveType.Marker:
                   { double p1_x_, p1_y_, p2_x_, p2_y_;
                     // Rotating the segment's endpoints by -p_r about pref plus offset brings the
                     // segment into the unrotated frame of the shape, so the shape's stored
                     // coordinates can be used as they are.
                     if((int)(p_r*_f3600_)!=0){
                       p1_x_=FTObject._f3595_(1, -p_r, p1_x-pref_x-off_x, p1_y-pref_y-off_y)+pref_x+off_x;
                       p1_y_=FTObject._f3595_(0, -p_r, p1_x-pref_x-off_x, p1_y-pref_y-off_y)+pref_y+off_y;
                       p2_x_=FTObject._f3595_(1, -p_r, p2_x-pref_x-off_x, p2_y-pref_y-off_y)+pref_x+off_x;
                       p2_y_=FTObject._f3595_(0, -p_r, p2_x-pref_x-off_x, p2_y-pref_y-off_y)+pref_y+off_y;
                     } else{
                       p1_x_=p1_x; p1_y_=p1_y; p2_x_=p2_x; p2_y_=p2_y;
                     }
                     // The marker position is pref plus its zoomed coordinates plus the offset;
                     // the same mapping places every vertex and corner in the cases below.
                     double p_x=pref_x+x1*pzoom_x+off_x, p_y=pref_y+y1*pzoom_y+off_y;
                     SegmentD l1=new SegmentD(p1_x_,p1_y_,p2_x_,p2_y_);
                     if(l1.Contains(new PointD(p_x,p_y),tolerance))
                     {
                       hit_point=new PointD(p_x,p_y);
                       return true;
                     }
                   }break;
                   // A Line is tested as its one segment (x1,y1)-(x2,y2); _e19c_ is tested edge by
                   // edge over consecutive entries of x_values and y_values.
                   case PrimitiveType.Line:
                   case PrimitiveType._e19c_:
                   { double p1_x_, p1_y_, p2_x_, p2_y_;
                     if((int)(p_r*_f3600_)!=0){
                       p1_x_=FTObject._f3595_(1, -p_r, p1_x-pref_x-off_x, p1_y-pref_y-off_y)+pref_x+off_x;
                       p1_y_=FTObject._f3595_(0, -p_r, p1_x-pref_x-off_x, p1_y-pref_y-off_y)+pref_y+off_y;
                       p2_x_=FTObject._f3595_(1, -p_r, p2_x-pref_x-off_x, p2_y-pref_y-off_y)+pref_x+off_x;
                       p2_y_=FTObject._f3595_(0, -p_r, p2_x-pref_x-off_x, p2_y-pref_y-off_y)+pref_y+off_y;
                     } else{
                       p1_x_=p1_x; p1_y_=p1_y; p2_x_=p2_x; p2_y_=p2_y;
                     }
                     {index=1;
                      SegmentD segment;
                      // number_intersections counts crossings found on _e19c_ edges so far; it is
                      // compared against max_allowed_poly_intersections.
                      int number_intersections=0;
                      while(true){
                        if(type==PrimitiveType._e19c_){
                          // Each _e19c_ edge is loaded into the x1..y2 fields so the shared code
                          // below can place it; index points at the edge's end vertex and is
                          // returned through the out parameter.
                          x1=x_values[index-1];
                          y1=y_values[index-1];
                          x2=x_values[index];
                          y2=y_values[index];
                        }
                        double pl_x=pref_x+x1*pzoom_x+off_x, pl_y=pref_y+y1*pzoom_y+off_y;
                        double pr_x=pref_x+x2*pzoom_x+off_x, pr_y=pref_y+y2*pzoom_y+off_y;
                        // For _e19c_ the loaded fields are set back to 0 right after use, so after
                        // the call this instance's x1, y1, x2 and y2 hold 0.
                        if(type==PrimitiveType._e19c_){x1=x2=y1=y2=0;}
                        SegmentD l1=new SegmentD(p1_x_,p1_y_,p2_x_,p2_y_);
                        // When an edge is crossed, hit_point is set from FTMath._f391d_ and kept
                        // even if the loop goes on, but a finished loop still ends at the final
                        // reset and false.
                        if(l1.IntersectsWith(new SegmentD(pl_x, pl_y, pr_x, pr_y))){
                         segment=new SegmentD(pl_x, pl_y, pr_x, pr_y);
                         hit_point=FTMath._f391d_(l1, segment);
                         // When both segments are horizontal or both vertical, the first
                         // intersection is accepted at once.
                         if(l1.IsHorizontal && segment.IsHorizontal || l1.IsVertical && segment.IsVertical) return true;
                         // Without allow_line_crossing the first crossing ends the test with a
                         // hit.
                         if(!allow_line_crossing) return true;
                         if(type==PrimitiveType._e19c_){
                         // With crossing allowed, _e19c_ reports a hit only once the count exceeds
                         // the limit: with a limit of 1, the second crossed edge returns true;
                         // with 0, the first one does.
                         if((++number_intersections)>max_allowed_poly_intersections) return true;
                         }
                        }
                        if(type==PrimitiveType.Line) break;
                        // The loop stops after the last vertex pair, so an _e19c_ with n vertices
                        // is tested as n-1 edges.
                        if(type==PrimitiveType._e19c_ && (++index)>=x_values.Length) break;
                      }
                     }
                   }break;
                   case PrimitiveType.Rectangle:
                   case PrimitiveType._e19d_:
                   case PrimitiveType.Text:{
                    // нормализация p1, p2 для расчета пересечений относительно замкнутого прямоугольника
                   double p1_x_, p1_y_, p2_x_, p2_y_;
                     // The axis tilt is removed about the element origin at anchor_x, anchor_y.
                     // Shape rotation is removed after that, the reverse of the order in which the
                     // two were applied.
                     if((int)(_f36d5_*_f3600_)!=0){ // удаление поворота осей эллипса
                       p1_x_=FTObject._f3595_(1, -_f36d5_, p1_x-pref_x-anchor_x-off_x, p1_y-pref_y-anchor_y-off_y)+pref_x+anchor_x+off_x;
                       p1_y_=FTObject._f3595_(0, -_f36d5_, p1_x-pref_x-anchor_x-off_x, p1_y-pref_y-anchor_y-off_y)+pref_y+anchor_y+off_y;
                       p2_x_=FTObject._f3595_(1, -_f36d5_, p2_x-pref_x-anchor_x-off_x, p2_y-pref_y-anchor_y-off_y)+pref_x+anchor_x+off_x;
                       p2_y_=FTObject._f3595_(0, -_f36d5_, p2_x-pref_x-anchor_x-off_x, p2_y-pref_y-anchor_y-off_y)+pref_y+anchor_y+off_y;
                     } else {p1_x_=p1_x; p1_y_=p1_y; p2_x_=p2_x; p2_y_=p2_y;}
                     if((int)(p_r*_f3600_)!=0){ // удаление поворота фигуры вокруг оси элемента
                       double q1_x=p1_x_, q1_y=p1_y_, q2_x=p2_x_, q2_y=p2_y_;
                       p1_x_=FTObject._f3595_(1, -p_r, q1_x-pref_x-off_x, q1_y-pref_y-off_y)+pref_x+off_x;
                       p1_y_=FTObject._f3595_(0, -p_r, q1_x-pref_x-off_x, q1_y-pref_y-off_y)+pref_y+off_y;
                       p2_x_=FTObject._f3595_(1, -p_r, q2_x-pref_x-off_x, q2_y-pref_y-off_y)+pref_x+off_x;
                       p2_y_=FTObject._f3595_(0, -p_r, q2_x-pref_x-off_x, q2_y-pref_y-off_y)+pref_y+off_y;
                     }
                   // определение координат граничных сторон фигуры в расчетном масштабе и требуемом наклоне
                   double left=pref_x+x1*pzoom_x+off_x, top=pref_y+y1*pzoom_y+off_y;
                   // The box comes from x1, y1 and the size w, h, scaled by the zooms, in the
                   // frame where both rotations are removed.
                   double right=left+w*pzoom_x, bottom=top+h*pzoom_y;
                   // sides[0] is the test segment; entries 1 to 4 are the left, bottom, right and
                   // top edges of the box.
                   SegmentD[] sides={new SegmentD(p1_x_,p1_y_,p2_x_,p2_y_),
                                       new SegmentD(left,top,left,bottom),
                                       new SegmentD(left,bottom,right,bottom),
                                       new SegmentD(right,bottom,right,top),
                                       new SegmentD(right,top,left,top)};
                   int i;
                   // Sides are tried in that fixed order and the first one crossed wins, so a
                   // segment crossing both left and right reports its left crossing, whatever its
                   // direction; the hit point stays in the unrotated frame.
                   for(i=1; i<5; i++)
                    if(sides[0].IntersectsWith(sides[i]))
                    {
                     hit_point=FTMath._f391d_(sides[0], sides[i]);
                     return true;
                    }
                   break;
                   }
                   // Circle and Arc use r1 for both radii; here shape rotation is removed first
                   // and the axis tilt second, turning about pref plus x1, y1 plus the offset.
                   case PrimitiveType.Circle:
                   case PrimitiveType.Arc:{ double p1_x_, p1_y_, p2_x_, p2_y_;
                     if((int)(p_r*_f3600_)!=0){
                       p1_x_=FTObject._f3595_(1, -p_r, p1_x-pref_x-off_x, p1_y-pref_y-off_y)+pref_x+off_x;
                       p1_y_=FTObject._f3595_(0, -p_r, p1_x-pref_x-off_x, p1_y-pref_y-off_y)+pref_y+off_y;
                       p2_x_=FTObject._f3595_(1, -p_r, p2_x-pref_x-off_x, p2_y-pref_y-off_y)+pref_x+off_x;
                       p2_y_=FTObject._f3595_(0, -p_r, p2_x-pref_x-off_x, p2_y-pref_y-off_y)+pref_y+off_y;
                     } else{
                       p1_x_=p1_x; p1_y_=p1_y; p2_x_=p2_x; p2_y_=p2_y;
                     }
                     if((int)(_f36d5_*_f3600_)!=0){ // удаление поворота осей
                       double q1_x=p1_x_, q1_y=p1_y_, q2_x=p2_x_, q2_y=p2_y_;
                       p1_x_=FTObject._f3595_(1, -_f36d5_, q1_x-pref_x-x1-off_x, q1_y-pref_y-y1-off_y)+pref_x+x1+off_x;
                       p1_y_=FTObject._f3595_(0, -_f36d5_, q1_x-pref_x-x1-off_x, q1_y-pref_y-y1-off_y)+pref_y+y1+off_y;
                       p2_x_=FTObject._f3595_(1, -_f36d5_, q2_x-pref_x-x1-off_x, q2_y-pref_y-y1-off_y)+pref_x+x1+off_x;
                       p2_y_=FTObject._f3595_(0, -_f36d5_, q2_x-pref_x-x1-off_x, q2_y-pref_y-y1-off_y)+pref_y+y1+off_y;
                     }
                     double p_x=pref_x+x1*pzoom_x+off_x, p_y=pref_y+y1*pzoom_y+off_y;
                     double rad_x=r1*pzoom_x, rad_y=r1*pzoom_y;
                     SegmentD seg=new SegmentD(p1_x_,p1_y_,p2_x_,p2_y_);
                      PointD po1, po2; int num; 
                      // FTMath._f391d_ returns how many points the segment shares with the ellipse
                      // of radii rad_x, rad_y and puts them in po1 and po2; zero skips the case.
                      if((num=FTMath._f391d_(seg, new PointD(p_x,p_y),rad_x,rad_y,out po1,out po2))>0)
                      {
                        double ax, ay;
                        // Each candidate is taken back to the shape's real frame by applying the
                        // tilt and then the shape rotation forward, the reverse of how they were
                        // removed.
                        if((int)(_f36d5_*_f3600_)!=0){
                         ax=FTObject._f3595_(1, _f36d5_, po1.X-pref_x-x1-off_x, po1.Y-pref_y-y1-off_y)+pref_x+x1+off_x;
                         ay=FTObject._f3595_(0, _f36d5_, po1.X-pref_x-x1-off_x, po1.Y-pref_y-y1-off_y)+pref_y+y1+off_y;
                         po1.X=ax; po1.Y=ay;
                        }
                        double rx, ry;
                        if((int)(p_r*_f3600_)!=0){
                         rx=FTObject._f3595_(1, p_r, po1.X-pref_x-off_x, po1.Y-pref_y-off_y)+pref_x+off_x;
                         ry=FTObject._f3595_(0, p_r, po1.X-pref_x-off_x, po1.Y-pref_y-off_y)+pref_y+off_y;
                         po1.X=rx; po1.Y=ry;
                        }
                        bool found;
                        // _f377b_ judges the candidate point and fills hit_point and index; po1 is
                        // tried first, and po2 only when it fails and a second point exists.
                        if(_f377b_(po1,pref,rotation,dx,dy,zoom_x,zoom_y,false,out hit_point,out found,out index,tolerance,options)) return true;
                        if(num>1)
                        {
                         if((int)(_f36d5_*_f3600_)!=0){
                          ax=FTObject._f3595_(1, _f36d5_, po2.X-pref_x-x1-off_x, po2.Y-pref_y-y1-off_y)+pref_x+x1+off_x;
                          ay=FTObject._f3595_(0, _f36d5_, po2.X-pref_x-x1-off_x, po2.Y-pref_y-y1-off_y)+pref_y+y1+off_y;
                          po2.X=ax; po2.Y=ay;
                         }
                         if((int)(p_r*_f3600_)!=0){
                          rx=FTObject._f3595_(1, p_r, po2.X-pref_x-off_x, po2.Y-pref_y-off_y)+pref_x+off_x;
                          ry=FTObject._f3595_(0, p_r, po2.X-pref_x-off_x, po2.Y-pref_y-off_y)+pref_y+off_y;
                          po2.X=rx; po2.Y=ry;
                         }
                         if(_f377b_(po2,pref,rotation,dx,dy,zoom_x,zoom_y,false,out hit_point,out found,out index,tolerance,options)) return true;
                        }
                      }
                   }break;
                   // Ellipse and _e19e_ follow the Circle steps with two differences: the axis
                   // tilt is removed before the shape rotation, and the radii are r1 across and r2
                   // down.
                   case PrimitiveType.Ellipse:   // эллипс
                   case PrimitiveType._e19e_: 
                   { double p1_x_, p1_y_, p2_x_, p2_y_;
                     if((int)(_f36d5_*_f3600_)!=0){   // удаление поворота осей эллипса
                       p1_x_=FTObject._f3595_( 1, -_f36d5_, p1_x-pref_x-x1-off_x, p1_y-pref_y-y1-off_y)+pref_x+x1+off_x;
                       p1_y_=FTObject._f3595_( 0, -_f36d5_, p1_x-pref_x-x1-off_x, p1_y-pref_y-y1-off_y)+pref_y+y1+off_y;
                       p2_x_=FTObject._f3595_( 1, -_f36d5_, p2_x-pref_x-x1-off_x, p2_y-pref_y-y1-off_y)+pref_x+x1+off_x;
                       p2_y_=FTObject._f3595_( 0, -_f36d5_, p2_x-pref_x-x1-off_x, p2_y-pref_y-y1-off_y)+pref_y+y1+off_y;
                     } else{
                       p1_x_=p1_x; p1_y_=p1_y; p2_x_=p2_x; p2_y_=p2_y;
                     }
                     if((int)(p_r*_f3600_)!=0){
                       double q1_x=p1_x_, q1_y=p1_y_, q2_x=p2_x_, q2_y=p2_y_;
                       p1_x_=FTObject._f3595_( 1, -p_r, q1_x-pref_x-off_x, q1_y-pref_y-off_y)+pref_x+off_x;
                       p1_y_=FTObject._f3595_( 0, -p_r, q1_x-pref_x-off_x, q1_y-pref_y-off_y)+pref_y+off_y;
                       p2_x_=FTObject._f3595_( 1, -p_r, q2_x-pref_x-off_x, q2_y-pref_y-off_y)+pref_x+off_x;
                       p2_y_=FTObject._f3595_( 0, -p_r, q2_x-pref_x-off_x, q2_y-pref_y-off_y)+pref_y+off_y;
                     }
                     double p_x=pref_x+x1*pzoom_x+off_x, p_y=pref_y+y1*pzoom_y+off_y;
                     double rad_x=r1*pzoom_x, rad_y=r2*pzoom_y;
                     SegmentD seg=new SegmentD(p1_x_,p1_y_,p2_x_,p2_y_);
                     PointD po1, po2; int num;
                     // Points come back in the de-rotated frame and are rotated forward, tilt
                     // first, before _f377b_ checks them, as in the Circle case.
                     if((num=FTMath._f391d_(seg, new PointD(p_x,p_y), rad_x, rad_y,out po1,out po2))>0){
                      double ax, ay;
                      if((int)(_f36d5_*_f3600_)!=0){
                       ax=FTObject._f3595_( 1, _f36d5_, po1.X-pref_x-x1-off_x, po1.Y-pref_y-y1-off_y)+pref_x+x1+off_x;
                       ay=FTObject._f3595_( 0, _f36d5_, po1.X-pref_x-x1-off_x, po1.Y-pref_y-y1-off_y)+pref_y+y1+off_y;
                       po1.X=ax; po1.Y=ay;
                      }
                      double rx, ry;
                      if((int)(p_r*_f3600_)!=0){
                       rx=FTObject._f3595_( 1, p_r, po1.X-pref_x-off_x, po1.Y-pref_y-off_y)+pref_x+off_x;
                       ry=FTObject._f3595_( 0, p_r, po1.X-pref_x-off_x, po1.Y-pref_y-off_y)+pref_y+off_y;
                       po1.X=rx; po1.Y=ry;
                      }
                      bool found;
                      if(_f377b_(po1,pref,rotation,dx,dy,zoom_x,zoom_y,false,out hit_point,out found,out index,tolerance,options)) return true;
                      if(num>1){
                       if((int)(_f36d5_*_f3600_)!=0){
                        ax=FTObject._f3595_( 1, _f36d5_, po2.X-pref_x-x1-off_x, po2.Y-pref_y-y1-off_y)+pref_x+x1+off_x;
                        ay=FTObject._f3595_( 0, _f36d5_, po2.X-pref_x-x1-off_x, po2.Y-pref_y-y1-off_y)+pref_y+y1+off_y;
                        po2.X=ax; po2.Y=ay;
                       }
                       if((int)(p_r*_f3600_)!=0){
                        rx=FTObject._f3595_( 1, p_r, po2.X-pref_x-off_x, po2.Y-pref_y-off_y)+pref_x+off_x;
                        ry=FTObject._f3595_( 0, p_r, po2.X-pref_x-off_x, po2.Y-pref_y-off_y)+pref_y+off_y;
                        po2.X=rx; po2.Y=ry;
                       }
                       if(_f377b_(po2,pref,rotation,dx,dy,zoom_x,zoom_y,false,out hit_point,out found,out index,tolerance,options)) return true;
                      }
                     }
                   }break;
                  }
                  // Reaching here means no case produced a hit; index keeps whatever value the
                  // case left, for example 1 for a Line or the last vertex index for _e19c_.
                  hit_point=new PointD();
                  return false;
                }
            }
        }
    }
}
}
