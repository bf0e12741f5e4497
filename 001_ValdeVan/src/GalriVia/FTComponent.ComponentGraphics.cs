/*
 * Tests a point against one layer primitive and finds the matching point on its outline, using the
 * component's optional rotation, scale and offset. `_f377b_` is a tolerance hit test: it reports
 * whether the point lies near the primitive, where the nearest outline point is, and, for
 * `_e19c_`, which segment matched. `GetYPoint` needs no tolerance and always projects the point
 * onto the outline of a supported type, reporting failure only for unsupported types, a bad
 * segment index or an exception. Both methods start with the same steps: pick the active transform
 * from `ExtentOptions`, then map the input point through `_f3595_` with the negated angle before
 * comparing it with the primitive's coordinates. Both methods write into `x1`, `y1`, `x2` and `y2`
 * for `_e19c_`, so they change this struct's own state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalriVia
{
	public partial class FTComponent : FTObject, System.Collections.IEnumerable
	{
		public partial class ComponentGraphics
		{
			public partial class LayerInfo
			{
				public partial struct LayerPrimitive
				{
					/// <summary>
					/// Returns true with `hit_point` set when the point is within `tolerance` of
					/// the primitive. `onShape` tells whether the point fell inside the shape's own
					/// bounds or angle range. `check_outside` lets matches on the extended line or
					/// circle count, and also allows the bounding-box corners of circles and
					/// ellipses. Marker, line, `_e19c_`, rectangle, `_e19d_`, text, circle, arc,
					/// ellipse and `_e19e_` are handled; any other type falls through to false.
					/// </summary>
					public bool _f377b_(PointD point, PointD pref, double rotation, double offsetX, double offsetY, double scaleX, double scaleY, bool check_outside, out PointD hit_point, out bool onShape, out int index, double tolerance, ExtentOptions options)
					{
						double px = point.X;
						double py = point.Y;
						double refX = pref.X;
						double refY = pref.Y;
						// Out values get defaults first, because every case that breaks out of the
						// switch reaches the final false return without setting them again.
						onShape = false;
						index = 0;
						// Each `ExtentOptions` flag turns one part of the transform on or off, and
						// an unset flag gives the identity value: 0 for the angle and offsets, 1
						// for the scales.
						double rot = options._f37cf_ ? rotation : 0;
						double m = options._f37ce_ ? scaleX : 1;
						double n = options._f37ce_ ? scaleY : 1;
						double dx = options._f37d0_ ? offsetX : 0;
						double dy = options._f37d0_ ? offsetY : 0;
						switch (type)
						{
							#region :Marker
							case PrimitiveType.Marker:
								{
									double rotX;
									// The back-mapping is skipped when `rot * _f3600_` truncates
									// to zero. Otherwise the point, taken relative to the
									// reference point plus offset, is passed through `_f3595_`
									// with `-rot`: selector 1 gives the new X and selector 0 the
									// new Y, and the origin is added back.
									if ((int)(rot * _f3600_) != 0)
									{
										rotX = _f3595_(1, -rot, px - refX - dx, py -
											refY - dy) + refX + dx;
										double rotY = _f3595_(0, -rot, px - refX - dx, py
											 - refY - dy) + refY + dy;
										px = rotX;
										py = rotY;
									}
									// The marker only matches its single transformed position, and
									// the test is strict: a distance exactly equal to `tolerance`
									// is a miss.
									double ax = refX + x1 * m + dx;
									double ay = refY + y1 * n + dy;
									if (FTCompare.Distance(new PointD(px, py), new PointD(ax, ay)) < tolerance)
									{
										hit_point = new PointD(ax, ay);
										return true;
									}
									break;
								}
							#endregion
							#region :Line
							case PrimitiveType.Line:
							case PrimitiveType._e19c_: // Polyline
								{
									double rotX;
									if ((int)(rot * _f3600_) != 0)
									{
										rotX = _f3595_(1, -rot, px - refX - dx, py -
											refY - dy) + refX + dx;
										double rotY = _f3595_(0, -rot, px - refX - dx, py
											 - refY - dy) + refY + dy;
										px = rotX;
										py = rotY;
									}
									// The search starts at segment 1, which joins vertices 0 and
									// 1. A single line runs the loop body once.
									index = 1;
									int rv = 0;
									PointD nearest = new PointD();
									// `min` starts at twice the tolerance, so a candidate foot can
									// be recorded even if it is too far away. The final check
									// below still requires a distance under `tolerance`.
									double min = 2 * tolerance;
									for (; ; )
									{
										onShape = false;
										// For `_e19c_`, the fields `x1`, `y1`, `x2` and `y2` hold
										// the current segment's end points, so the shared code
										// below can read them. They are set back to zero straight
										// after, which leaves them at zero when the call ends.
										if (type == PrimitiveType._e19c_)
										{
											x1 = x_values[index - 1];
											y1 = y_values[index - 1];
											x2 = x_values[index];
											y2 = y_values[index];
										}
										double ax = refX + x1 * m + dx;
										double ay = refY + y1 * n + dy;
										double bx = refX + x2 * m + dx;
										double by = refY + y2 * n + dy;
										if (type == PrimitiveType._e19c_)
										{
											x1 = y1 = x2 = y2 = 0;
										}
										// `onShape` means the point lies in the segment's bounding
										// box, widened by `tolerance` on each side. With
										// `check_outside`, the segment is tested as an infinite
										// line even when the point is outside that box.
										if (px >= Math.Min(ax, bx) - tolerance &&
											px <= Math.Max(ax, bx) + tolerance &&
											py >= Math.Min(ay, by) - tolerance &&
											py <= Math.Max(ay, by) + tolerance)
										{
											onShape = true;
										}
										if (onShape || check_outside)
										{
											// For a vertical or horizontal segment, as judged by
											// `_f3bf1_`, the hit is returned at once as the point
											// projected onto that line. Later `_e19c_` segments
											// are then never compared for a closer match.
											if (FTCompare._f3bf1_(ax, bx))
											{
												if (FTCompare.SymbolDoublesNear(
													px, ax, tolerance))
												{
													hit_point = new PointD(ax, py);
													return true;
												}
											}
											else if (FTCompare._f3bf1_(ay, by))
											{
												if (FTCompare.SymbolDoublesNear(
													py, ay, tolerance))
												{
													hit_point = new PointD(px, ay);
													return true;
												}
											}
											else if (FTCompare.SymbolDoublesNear(
												py, ay + (px - ax) *
												(by - ay) / (bx - ax), tolerance)
												|| FTCompare.SymbolDoublesNear(
												px, ax + (py - ay) *
												(bx - ax) / (by - ay), tolerance))
											{
												// `footX` is where the perpendicular from the point
												// meets the line y = kx + b. For example, from
												// a=(0,0) to b=(4,4) we get k=1 and b=0, and the
												// point (2.2,1.8) gives footX=(1.8+2.2)/2=2 and
												// footY=2, at distance about 0.28.
												double k = (by - ay) / (bx - ax);
												double b = ay - k * ax;
												double footX = (py + 1 / k * px - b) / (k +
													1 / k);
												// Without `check_outside`, the foot is clamped to
												// the segment's x range. Because `footY` is then
												// worked out from the line, the clamped foot stays
												// at a segment end point.
												if (!check_outside)
												{
													if (footX < Math.Min(ax, bx))
														footX = Math.Min(ax, bx);
													if (footX > Math.Max(ax, bx))
														footX = Math.Max(ax, bx);
												}
												double footY = b + k * footX;
												double dist = FTCompare.Distance(new PointD(px, py), new PointD(footX, footY));
												// Only the closest segment so far is kept. Its
												// 1-based segment number becomes the out `index`
												// when the search succeeds.
												if (dist < min)
												{
													nearest = new PointD(footX, footY);
													rv = index;
													min = dist;
												}
											}
										}
										// A plain line stops after one pass. `_e19c_` goes on
										// until the last vertex pair has been checked.
										if (type != PrimitiveType._e19c_)
											break;
										if (++index >= x_values.Length)
											break;
									}
									// The strict test against `tolerance` is the real acceptance
									// check. Like every other hit, `nearest` stays in the frame
									// where `rot` was undone.
									if (min < tolerance)
									{
										hit_point = nearest;
										index = rv;
										return true;
									}
									break;
								}
							#endregion
							#region :Rectangle
							case PrimitiveType.Rectangle:
							case PrimitiveType._e19d_:
							case PrimitiveType.Text:
								{
									double rotX;
									// Rectangle-type shapes also carry their own rotation _f36d5_
									// about the pivot (anchor_x, anchor_y). This is undone first,
									// then the outer rotation. The hit is rotated back by _f36d5_
									// at the end.
									if ((int)(_f36d5_ * _f3600_) != 0)
									{
										rotX = _f3595_(1, -_f36d5_, px - refX - anchor_x - dx,
											py - refY - anchor_y - dy) + refX + anchor_x + dx;
										double rotY = _f3595_(0, -_f36d5_, px - refX - anchor_x -
											dx, py - refY - anchor_y - dy) + refY + anchor_y + dy;
										px = rotX;
										py = rotY;
									}
									if ((int)(rot * _f3600_) != 0)
									{
										rotX = _f3595_(1, -rot, px - refX - dx, py -
											refY - dy) + refX + dx;
										double rotY = _f3595_(0, -rot, px - refX - dx, py
											 - refY - dy) + refY + dy;
										px = rotX;
										py = rotY;
									}
									// The edges are built from the scaled offsets around the
									// reference point. The pivot used to rotate the hit back is
									// the scaled anchor position.
									double left = refX + x1 * m + dx;
									double top = refY + y1 * n + dy;
									double right = left + w * m;
									double bottom = top + h * n;
									double pivotX = refX + anchor_x * m + dx;
									double pivotY = refY + anchor_y * n + dy;
									bool found = false;
									PointD hit = new PointD();
									// Edges are checked in a fixed order: top, bottom, left,
									// right, then the centre. For example, with the box 0..10 ×
									// 0..5, tolerance 0.5 and point (4,0.3), the top edge matches
									// and the hit snaps to (4,0), because top is nearer than
									// bottom.
									if (FTCompare.SymbolDoublesNear(py, top, tolerance) &&
										px >= left - tolerance && px <= right + tolerance)
									{
										// When the point also sits on the left or right edge
										// inside the vertical range, that is at a corner zone, the
										// point itself is kept as the hit.
										if ((FTCompare._f3bf1_(px, left) ||
											FTCompare._f3bf1_(px, right)) &&
											py >= top && py <= bottom)
										{
											hit = new PointD(px, py);
										}
										else
										{
											hit = new PointD(px, Math.Abs(py - top) <
												Math.Abs(py - bottom) ? top : bottom);
										}
										found = true;
									}
									else if (FTCompare.SymbolDoublesNear(
										py, bottom, tolerance) && px >= left - tolerance &&
										px <= right + tolerance)
									{
										if ((FTCompare._f3bf1_(px, left) || FTCompare._f3bf1_(px, right)) &&
											py >= top && py <= bottom)
										{
											hit = new PointD(px, py);
										}
										else
										{
											hit = new PointD(px, Math.Abs(py - top) < Math.Abs(py - bottom) ? top : bottom);
										}
										found = true;
									}
									else if (FTCompare.SymbolDoublesNear(
										px, left, tolerance) && py >= top - tolerance &&
										py <= bottom + tolerance)
									{
										if ((FTCompare._f3bf1_(py, top) || FTCompare._f3bf1_(py, bottom)) &&
											px >= left && px <= right)
										{
											hit = new PointD(px, py);
										}
										else
										{
											hit = new PointD(Math.Abs(px - left) < Math.Abs(px - right) ? left : right, py);
										}
										found = true;
									}
									else if (FTCompare.SymbolDoublesNear(
										px, right, tolerance) && py >= top - tolerance &&
										py <= bottom + tolerance)
									{
										if ((FTCompare._f3bf1_(py, top) || FTCompare._f3bf1_(py, bottom)) &&
											px >= left && px <= right)
										{
											hit = new PointD(px, py);
										}
										else
										{
											hit = new PointD(Math.Abs(px - left) < Math.Abs(px - right) ? left : right, py);
										}
										found = true;
									}
									else if (FTCompare.SymbolDoublesNear(
										px, (left + right) / 2, tolerance) &&
										FTCompare.SymbolDoublesNear(py, (top + bottom) / 2, tolerance))
									{
										// The centre of the box counts as a hit within tolerance
										// on both axes, so the middle of a rectangle or text can
										// be picked.
										hit = new PointD((left + right) / 2, (top + bottom) / 2);
										found = true;
									}
									else if (type == PrimitiveType.Text)
									{
										// Only text also accepts any point inside its box, and it
										// reports the box centre as the hit.
										if (new RectangleD(left, top, right - left,
											bottom - top).Contains(new PointD(px, py)))
										{
											hit = new PointD((left + right) / 2,
												(top + bottom) / 2);
											found = true;
										}
									}
									// Only `_f36d5_` is applied back, about the scaled pivot. As
									// in the other cases, `rot` is not applied back.
									if (found)
									{
										double hx = hit.X - pivotX;
										double hy = hit.Y - pivotY;
										if ((int)(_f36d5_ * _f3600_) != 0)
										{
											double nx = _f3595_(1, _f36d5_, hx, hy);
											double ny = _f3595_(0, _f36d5_, hx, hy);
											hx = nx;
											hy = ny;
										}
										hit_point = new PointD(hx + pivotX, hy + pivotY);
										return true;
									}
									break;
								}
							#endregion
							#region :Circle
							case PrimitiveType.Circle:
							case PrimitiveType.Arc:
							{
								double rotX;
								if ((int)(rot * _f3600_) != 0)
								{
									rotX = _f3595_(1, -rot, px - refX - dx, py -
										refY - dy) + refX + dx;
									double rotY = _f3595_(0, -rot, px - refX - dx, py
										 - refY - dy) + refY + dy;
									px = rotX;
									py = rotY;
								}
								// Only `m` scales the radius, so a circle stays round even when
								// `n` differs.
								double cx = refX + x1 * m + dx;
								double cy = refY + y1 * n + dy;
								double radius = r1 * m;
								if (FTCompare.SymbolDoublesNear(FTCompare.Distance(
									new PointD(px, py), new PointD(cx, cy)), radius, tolerance))
								{
									// Local copies let the arc angles be normalised without
									// changing the fields that the end-point code below still
									// reads.
									double start = _f2f9c_;
									double end = this.end;
									// The angle is negated so that it increases in the opposite
									// direction to Atan2's, and it is converted to degrees.
									double angle = -Math.Atan2(py - cy, px - cx) * 180 / Math.PI;
									if (type == PrimitiveType.Circle)
									{
										onShape = true;
									}
									else
									{
										// Angles are moved into the range 0..360. An end of
										// exactly 0 becomes 360, so an arc that ends at 0° covers
										// the full upper range.
										if (start < 0)
											start += 360;
										if (end <= 0)
											end += 360;
										if (angle < 0)
											angle += 360;
										// The second clause handles arcs that wrap past 0°. For
										// example, start=300 and end=60 accept angle=10, because
										// 10 ≤ 60 + tolerance.
										if (angle >= start - tolerance && angle <= end + tolerance ||
											start > end && (angle >= start - tolerance ||
											angle <= end + tolerance))
										{
											onShape = true;
										}
									}
									if (onShape || check_outside)
									{
										double hx, hy;
										if (FTCompare._f3bf1_(px, cx))
										{
											hx = 0;
											hy = py < cy ? -radius : radius;
										}
										else if (FTCompare._f3bf1_(py, cy))
										{
											hx = px < cx ? -radius : radius;
											hy = 0;
										}
										else
										{
											// This puts the radius along the ray from the centre
											// through the point: hx=r/√(1+k²) and hy=k·hx. For
											// example, r=5 and point (3,4) from the centre give
											// k=4/3 and a hit at (3,4). The sign flip covers
											// points left of the centre.
											double k = (py - cy) / (px - cx);
											hx = 1 / (1 + k * k) * Math.Sqrt(radius * radius *
												(1 + k * k));
											hy = k / (1 + k * k) * Math.Sqrt(radius * radius *
												(1 + k * k));
											if (px < cx)
											{
												hx = -hx;
												hy = -hy;
											}
										}
										// For an arc without `check_outside`, a projection outside
										// the swept angles is replaced by the nearer arc end
										// point. The ends are worked out from the raw `_f2f9c_`
										// and `end` values, with −sin matching the negated angle.
										if (!check_outside && type != PrimitiveType.Circle)
										{
											if (!(angle >= start && angle <= end))
											{
												if (!(start > end) ||
													angle < start && angle > end)
												{
													double sx = Math.Cos(_f2f9c_ * Math.PI / 180) * radius;
													double sy = -Math.Sin(_f2f9c_ * Math.PI / 180) * radius;
													double ex = Math.Cos(this.end * Math.PI / 180) * radius;
													double ey = -Math.Sin(this.end * Math.PI / 180) * radius;
													if (FTCompare.Distance(new PointD(sx + cx, sy + cy), new PointD(px, py)) <
														FTCompare.Distance(new PointD(ex + cx, ey + cy), new PointD(px, py)))
													{
														hx = sx;
														hy = sy;
													}
													else
													{
														hx = ex;
														hy = ey;
													}
												}
											}
										}
										hit_point = new PointD(hx + cx, hy + cy);
										return true;
									}
								}
								// With `check_outside`, the four corners of the circle's bounding
								// square also count as hits.
								if (check_outside)
								{
									if (FTCompare.SymbolDoublesNear(px, cx + radius, tolerance) &&
										FTCompare.SymbolDoublesNear(py, cy + radius, tolerance))
									{
										hit_point = new PointD(cx + radius, cy + radius);
										return true;
									}
									else if (FTCompare.SymbolDoublesNear(px, cx - radius, tolerance) &&
										FTCompare.SymbolDoublesNear(py, cy + radius, tolerance))
									{
										hit_point = new PointD(cx - radius,
											cy + radius);
										return true;
									}
									else if (FTCompare.SymbolDoublesNear(px, cx + radius, tolerance) &&
										FTCompare.SymbolDoublesNear(py, cy - radius, tolerance))
									{
										hit_point = new PointD(cx + radius,
											cy - radius);
										return true;
									}
									else if (FTCompare.SymbolDoublesNear(px, cx - radius, tolerance) &&
										FTCompare.SymbolDoublesNear(py, cy - radius, tolerance))
									{
										hit_point = new PointD(cx - radius,
											cy - radius);
										return true;
									}
								}
								break;
							}
							#endregion
							#region :Ellipse
							case PrimitiveType.Ellipse:
							case PrimitiveType._e19e_:
							{
								double rotX;
								// The ellipse's own rotation is undone about the centre, then the
								// outer rotation. The projected hit is rotated back by `_f36d5_`
								// at the end.
								if ((int)(_f36d5_ * _f3600_) != 0)
								{
									rotX = _f3595_(1, -_f36d5_, px - refX - x1 - dx,
										py - refY - y1 - dy) + refX + x1 + dx;
									double rotY = _f3595_(0, -_f36d5_, px - refX - x1 - dx,
										py - refY - y1 - dy) + refY + y1 + dy;
									px = rotX;
									py = rotY;
								}
								if ((int)(rot * _f3600_) != 0)
								{
									rotX = _f3595_(1, -rot, px - refX - dx, py -
										refY - dy) + refX + dx;
									double rotY = _f3595_(0, -rot, px - refX - dx, py
										 - refY - dy) + refY + dy;
									px = rotX;
									py = rotY;
								}
								double cx = refX + x1 * m + dx;
								double cy = refY + y1 * n + dy;
								double rx = r1 * m;
								double ry = r2 * n;
								// Both foci lie on the major axis, at a distance √|rx²−ry²| from
								// the centre. For example, rx=5 and ry=3 give foci at cx±4.
								double focal = rx >= ry ? Math.Sqrt(rx * rx - ry * ry) : Math.Sqrt(ry * ry - rx * rx);
								double f1x = rx >= ry ? cx - focal : cx;
								double f2x = rx >= ry ? cx + focal : cx;
								double f1y = rx >= ry ? cy : cy - focal;
								double f2y = rx >= ry ? cy : cy + focal;
								// A point lies on the ellipse when its distances to the two foci
								// add up to the major axis. For example, with rx=5 and ry=3, the
								// point (cx,cy+3) gives 5+5=10=2·5.
								if (FTCompare.SymbolDoublesNear(2 * Math.Max(rx, ry), FTCompare.Distance(new PointD(px, py), new PointD(f1x, f1y)) + FTCompare.Distance(new PointD(px, py), new PointD(f2x, f2y)), tolerance))
								{
									double start = _f2f9c_;
									double end = this.end;
									double angle = -Math.Atan2(py - cy, px - cx) * 180 / Math.PI;
									if (type == PrimitiveType.Ellipse)
									{
										onShape = true;
									}
									else
									{
										if (start < 0)
											start += 360;
										if (end <= 0)
											end += 360;
										if (angle < 0)
											angle += 360;
										if (angle >= start - tolerance && angle <= end + tolerance ||
											start > end && (angle >= start - tolerance ||
											angle <= end + tolerance))
										{
											onShape = true;
										}
									}
									if (onShape || check_outside)
									{
										double hx, hy;
										if (FTCompare._f3bf1_(px, cx))
										{
											hx = 0;
											hy = py < cy ? -ry : ry;
										}
										else if (FTCompare._f3bf1_(py, cy))
										{
											hx = px < cx ? -rx : rx;
											hy = 0;
										}
										else
										{
											// This is where the ray from the centre meets the
											// ellipse: hx=rx·ry/√(ry²+rx²k²) and hy=k·hx. For
											// example, rx=5, ry=3 and k=1 give hx=hy≈2.572.
											double k = (py - cy) / (px - cx);
											hx = rx * ry / (ry * ry + rx *
												rx * k * k) * Math.Sqrt(rx * rx * k * k +
													ry * ry);
											hy = rx * ry * k / (ry * ry +
												rx * rx * k * k) * Math.Sqrt(rx * rx *
												k * k + ry * ry);
											if (px < cx)
											{
												hx = -hx;
												hy = -hy;
											}
										}
										if (!check_outside && type != PrimitiveType.Ellipse)
										{
											if (!(angle >= start && angle <= end))
											{
												if (!(start > end) ||
													angle < start && angle > end)
												{
													// The arc end points come from GetRayPoint and are then
													// scaled by m and n, as in the code.
													PointD startPoint = GetRayPoint(_f2f9c_, m, n,
														false);
													double sx = startPoint.X * m;
													double sy = startPoint.Y * n;
													PointD endPoint = GetRayPoint(this.end, m, n,
														false);
													double ex = endPoint.X * m;
													double ey = endPoint.Y * n;
													if (FTCompare.Distance(new PointD(sx + cx, sy + cy), new PointD(px, py)) <
														FTCompare.Distance(new PointD(ex + cx, ey + cy), new PointD(px, py)))
													{
														hx = sx;
														hy = sy;
													}
													else
													{
														hx = ex;
														hy = ey;
													}
												}
											}
										}
										// The hit is rotated by `_f36d5_` while still relative to
										// the centre, so it lands on the rotated outline.
										if ((int)(_f36d5_ * _f3600_) != 0)
										{
											double nv0 = _f3595_(1, _f36d5_, hx, hy);
											double nv1 = _f3595_(0, _f36d5_, hx, hy);
											hx = nv0;
											hy = nv1;
										}
										hit_point = new PointD(hx + cx, hy + cy);
										return true;
									}
								}
								// With `check_outside`, the four corners of the box rx × ry around
								// the centre also count as hits.
								if (check_outside)
								{
									if (FTCompare.SymbolDoublesNear(px, cx + rx, tolerance) &&
										FTCompare.SymbolDoublesNear(py, cy + ry, tolerance))
									{
										hit_point = new PointD(cx + rx, cy + ry);
										return true;
									}
									else if (FTCompare.SymbolDoublesNear(px, cx - rx, tolerance) &&
										FTCompare.SymbolDoublesNear(py, cy + ry, tolerance))
									{
										hit_point = new PointD(cx - rx,
											cy + ry);
										return true;
									}
									else if (FTCompare.SymbolDoublesNear(px, cx + rx, tolerance) &&
										FTCompare.SymbolDoublesNear(py, cy - ry, tolerance))
									{
										hit_point = new PointD(cx + rx, cy - ry);
										return true;
									}
									else if (FTCompare.SymbolDoublesNear(px, cx - rx, tolerance) &&
										FTCompare.SymbolDoublesNear(py, cy - ry, tolerance))
									{
										hit_point = new PointD(cx - rx, cy - ry);
										return true;
									}
								}
								break;
							}
							#endregion
						}
						hit_point = new PointD();
						return false;
					}
					/// <summary>
					/// Projects the point onto the primitive's outline and needs no tolerance. For
					/// `_e19c_`, the caller picks the segment with `index`, using the segment
					/// number that `_f377b_` reports. Markers are not handled and return false.
					/// </summary>
					public bool GetYPoint(PointD point, PointD pref, double rotation, double offsetX,
						double offsetY, double scaleX, double scaleY, bool check_outside,
						out PointD hit_point, int index, ExtentOptions options)
					{
						// The empty catch turns any exception into the false result below, with an
						// empty `hit_point`.
						try
						{
							double px = point.X;
							double py = point.Y;
							double refX = pref.X;
							double refY = pref.Y;
							double rot = options._f37cf_ ? rotation : 0;
							double m = options._f37ce_ ? scaleX : 1;
							double n = options._f37ce_ ? scaleY : 1;
							double dx = options._f37d0_ ? offsetX : 0;
							double dy = options._f37d0_ ? offsetY : 0;
							switch (type)
							{
								#region :Line
								case PrimitiveType.Line:
								case PrimitiveType._e19c_: // Polyline
									{
										if (type == PrimitiveType._e19c_)
										{
											// `index` must name an existing segment, from 1 to the
											// last vertex, or no projection is tried.
											if (index < 1 || index >= x_values.Length)
											{
												hit_point = new PointD();
												return false;
											}
										}
										double rotX;
										if ((int)(rot * _f3600_) != 0)
										{
											rotX = _f3595_(1, -rot, px - refX - dx, py -
												refY - dy) + refX + dx;
											double rotY = _f3595_(0, -rot, px - refX - dx, py
												 - refY - dy) + refY + dy;
											px = rotX;
											py = rotY;
										}
										if (type == PrimitiveType._e19c_)
										{
											x1 = x_values[index - 1];
											y1 = y_values[index - 1];
											x2 = x_values[index];
											y2 = y_values[index];
										}
										double ax = refX + x1 * m + dx;
										double ay = refY + y1 * n + dy;
										double bx = refX + x2 * m + dx;
										double by = refY + y2 * n + dy;
										if (type == PrimitiveType._e19c_)
										{
											x1 = y1 = x2 = y2 = 0;
										}
										// The end points are swapped so that `ax <= bx`, which
										// lets the x clamp below use them directly.
										if (ax > bx)
										{
											double tmpX = ax;
											ax = bx;
											bx = tmpX;
											double tmpY = ay;
											ay = by;
											by = tmpY;
										}
										double hx;
										// The point's x is clamped into the segment's x range. The
										// projection is then vertical rather than perpendicular.
										if (px <= ax)
										{
											hx = ax;
										}
										else if (px >= bx)
										{
											hx = bx;
										}
										else
										{
											hx = px;
										}
										double hy;
										// A vertical segment, as judged by `_f3bf1_`, has no
										// slope, so the hit keeps the segment's x and clamps y to
										// its range.
										if (FTCompare._f3bf1_(ax, bx))
										{
											hx = ax;
											if (py <= Math.Min(ay, by))
											{
												hy = Math.Min(ay, by);
											}
											else if (py >= Math.Max(ay, by))
											{
												hy = Math.Max(ay, by);
											}
											else
											{
												hy = py;
											}
										}
										else
										{
											// y is read from the line at the clamped x. For
											// example, a=(0,0), b=(4,2) and the point (3,5) give
											// k=0.5 and a hit at (3,1.5).
											double k = (by - ay) / (bx - ax);
											double b = ay - k * ax;
											hy = b + k * hx;
										}
										hit_point = new PointD(hx, hy);
										return true;
									}
								#endregion
								#region :Rectangle
								// Only `rot` is undone here. This case does not read `_f36d5_` or
								// the anchor values.
								case PrimitiveType.Rectangle:
								case PrimitiveType._e19d_:
								case PrimitiveType.Text:
									{
										double rotX;
										if ((int)(rot * _f3600_) != 0)
										{
											rotX = _f3595_(1, -rot, px - refX - dx, py -
												refY - dy) + refX + dx;
											double rotY = _f3595_(0, -rot, px - refX - dx, py
												 - refY - dy) + refY + dy;
											px = rotX;
											py = rotY;
										}
										double left = refX + x1 * m + dx;
										double top = refY + y1 * n + dy;
										double right = left + w * m;
										double bottom = top + h * n;
										double hx;
										if (px <= left)
										{
											hx = left;
										}
										else if (px >= right)
										{
											hx = right;
										}
										else
										{
											hx = px;
										}
										double hy;
										// When the clamped x lands on the left or right edge, the
										// hit slides along that edge with y clamped. For example,
										// the box 0..10 × 0..5 and the point (−2,3) give (0,3).
										if (FTCompare._f3bf1_(hx, left))
										{
											hx = left;
											if (py <= top)
											{
												hy = top;
											}
											else if (py >= bottom)
											{
												hy = bottom;
											}
											else
											{
												hy = py;
											}
										}
										else if (FTCompare._f3bf1_(hx, right))
										{
											hx = right;
											if (py <= top)
											{
												hy = top;
											}
											else if (py >= bottom)
											{
												hy = bottom;
											}
											else
											{
												hy = py;
											}
										}
										else
										{
											// Between the side edges, the hit drops onto the
											// nearer of top and bottom. For example, (4,1) in the
											// box 0..10 × 0..5 gives (4,0).
											if (FTCompare.Distance(new PointD(px, py), new PointD(hx, top)) <
											FTCompare.Distance(new PointD(px, py), new PointD(hx, bottom)))
											{
												hy = top;
											}
											else
											{
												hy = bottom;
											}
										}
										hit_point = new PointD(hx, hy);
										return true;
									}
								#endregion
								#region :Circle
								case PrimitiveType.Circle:
								case PrimitiveType.Arc:
									{
										double rotX;
										if ((int)(rot * _f3600_) != 0)
										{
											rotX = _f3595_(1, -rot, px - refX - dx, py -
												refY - dy) + refX + dx;
											double rotY = _f3595_(0, -rot, px - refX - dx, py
												 - refY - dy) + refY + dy;
											px = rotX;
											py = rotY;
										}
										// A point directly above or below the centre maps to the
										// top or bottom of the circle. Points beyond the
										// horizontal extent map to the leftmost or rightmost
										// point.
										double cx = refX + x1 * m + dx;
										double cy = refY + y1 * n + dy;
										double radius = r1 * m;
										double hy;
										double hx;
										if (FTCompare._f3bf1_(px, cx))
										{
											hx = 0;
											hy = py < cy ? -radius : radius;
										}
										else if (px <= cx - radius)
										{
											hx = -radius;
											hy = 0;
										}
										else if (px >= cx + radius)
										{
											hx = radius;
											hy = 0;
										}
										else
										{
											// hy is the circle height at this x: √(r²−hx²). For
											// example, r=5 and hx=3 give hy=4.
											hx = px - cx;
											hy = Math.Sqrt(radius * radius * (1 - hx * hx /
												(radius * radius)));
											// The sign of hy is chosen by comparing two candidates
											// built from +hy and −hy against the original,
											// untransformed `point`.
											double upperX = hx - point.X + cx;
											double upperY = hy - point.Y + cy;
											double lowerX = hx - point.X + cx;
											double lowerY = -hy - point.Y + cy;
											if (FTCompare.Distance(new PointD(lowerX + cx,
												lowerY + cy), point) <
												FTCompare.Distance(new PointD(upperX + cx,
												upperY + cy), point))
											{
												upperX = lowerX;
												hy = -hy;
											}
										}
										hit_point = new PointD(hx + cx, hy + cy);
										return true;
									}
								#endregion
								#region :Ellipse
								case PrimitiveType.Ellipse:
								case PrimitiveType._e19e_:
									{
										double rotX;
										if ((int)(_f36d5_ * _f3600_) != 0)
										{
											rotX = _f3595_(1, -_f36d5_, px - refX - x1 - dx,
												py - refY - y1 - dy) + refX + x1 + dx;
											double rotY = _f3595_(0, -_f36d5_, px - refX - x1 - dx,
												py - refY - y1 - dy) + refY + y1 + dy;
											px = rotX;
											py = rotY;
										}
										if ((int)(rot * _f3600_) != 0)
										{
											rotX = _f3595_(1, -rot, px - refX - dx, py -
												refY - dy) + refX + dx;
											double rotY = _f3595_(0, -rot, px - refX - dx, py
												 - refY - dy) + refY + dy;
											px = rotX;
											py = rotY;
										}
										double cx = refX + x1 * m + dx;
										double cy = refY + y1 * n + dy;
										double rx = r1 * m;
										double ry = r2 * n;
										double hx;
										double hy;
										// The direct cases match the circle's. Otherwise an
										// iterative search below adjusts hx.
										if (FTCompare._f3bf1_(px, cx))
										{
											hx = 0;
											hy = py < cy ? -ry : ry;
										}
										else if (px <= cx - rx)
										{
											hx = -rx;
											hy = 0;
										}
										else if (px >= cx + rx)
										{
											hx = rx;
											hy = 0;
										}
										else
										{
											// `err` is the finite-difference step used to estimate
											// how diffX changes with hx.
											double err = 0.001;
											hx = px - cx;
											// Each pass takes the ellipse height at hx and picks
											// the sign whose candidate, rotated by `_f36d5_` about
											// the centre, is nearer to `point`. It then moves hx
											// toward making the candidate's X match `point.X`.
											for (int time = 0; ; time++)
											{
												hy = Math.Sqrt(ry * ry * (1 - hx * hx / (rx * rx)));
												double diffX = _f3595_(1, _f36d5_, hx, hy) - point.X + cx;
												double diffY = _f3595_(0, _f36d5_, hx, hy) - point.Y + cy;
												double altX = _f3595_(1, _f36d5_, hx, -hy) - point.X + cx;
												double altY = _f3595_(0, _f36d5_, hx, -hy) - point.Y + cy;
												if (FTCompare.Distance(new PointD(altX + cx, altY + cy), point) <
													FTCompare.Distance(new PointD(diffX + cx, diffY + cy), point))
												{
													diffX = altX;
													hy = -hy;
												}
												// The search stops once the X difference is below
												// 1e-8.
												if (Math.Abs(diffX) < 0.00000001)
													break;
												// If the probe step would pass the semi-axis, hx is
												// pinned to ±rx with hy=0 and the search stops.
												double nextX = hx + err;
												if (Math.Abs(nextX) >= Math.Abs(rx))
												{
													hx = Math.Sign(hx) * Math.Abs(rx);
													hy = 0;
													break;
												}
												double nextY = Math.Sqrt(ry * ry * (1 - nextX * nextX / (rx * rx)));
												double nextDiffX = _f3595_(1, _f36d5_, nextX, nextY) - point.X + cx;
												double nextDiffY = _f3595_(0, _f36d5_, nextX, nextY) - point.Y + cy;
												double nextAltX = _f3595_(1, _f36d5_, nextX, -nextY) - point.X + cx;
												double nextAltY = _f3595_(0, _f36d5_, nextX, -nextY) - point.Y + cy;
												if (FTCompare.Distance(new PointD(nextAltX + cx, nextAltY + cy), point) <
													FTCompare.Distance(new PointD(nextDiffX + cx, nextDiffY + cy), point))
												{
													nextDiffX = nextAltX;
													nextY = -nextY;
												}
												// This is a Newton-style step on diffX, using the
												// slope from the probe at hx+err. It is halved,
												// which trades speed for fewer overshoots.
												hx -= diffX / ((nextDiffX - diffX) / err) / 2;
												if (Math.Abs(hx) >= Math.Abs(rx))
												{
													hx = Math.Sign(hx) * Math.Abs(rx);
													hy = 0;
													break;
												}
												// The check runs after each pass, so the loop makes
												// at most 102 passes before it keeps the current hx
												// and hy.
												if (time > 100)
													break;
											}
										}
										// After the search, the relative result is rotated by
										// `_f36d5_` and moved back to the centre.
										if ((int)(_f36d5_ * _f3600_) != 0)
										{
											double nv0 = _f3595_(1, _f36d5_, hx, hy);
											double nv1 = _f3595_(0, _f36d5_, hx, hy);
											hx = nv0;
											hy = nv1;
										}
										hit_point = new PointD(hx + cx, hy + cy);
										return true;
									}
								#endregion
							}
						}
						catch { }
						// This is reached for unsupported types, after a caught exception, or from
						// neither path; every supported case that completes returns earlier.
						hit_point = new PointD();
						return false;
					}
				}
			}
		}
	}
}
