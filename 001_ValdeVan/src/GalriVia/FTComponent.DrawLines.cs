/*
 * Draws line-end decorations (arrowheads and blind-plug bars), polylines and images for component
 * layer primitives. Every primitive goes into SharedResources.global_drawing_cache when that is
 * set, and straight to the GDI+ Graphics otherwise. DrawPolyLine is the main path. It transforms
 * copies of the point arrays through line scale, line rotation, component scale and rotation, then
 * zoom and offset. It fills and strokes the result, then hands the end points and their segment
 * angles to DrawLineEnd. DrawLineEnd builds each head in local space and passes it through the
 * arrow, line and component rotation stages before filling or stroking it with the shared
 * FillPolygon, DrawLines and DrawLine helpers. Pens and brushes come from SharedResources.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using static GalriVia.FTComponent.ComponentGraphics.LayerInfo;
using static GalriVia.FTObject;

namespace GalriVia
{
	public partial class FTComponent : FTObject, IEnumerable
	{
#region 組件類Graphics對象
		public partial class ComponentGraphics
		{
			public partial class LayerInfo
			{
				public partial struct LayerPrimitive
				{
					/// <summary>
					/// Draws the decoration for one end of a line at point, which is already in
					/// screen units. The three arrow caps become filled heads and the three
					/// blind-plug caps become a bar across the line; any other cap draws nothing.
					/// reverse mirrors the head through the end point, and DrawPolyLine sets it for
					/// the start cap only.
					/// </summary>
					public static void DrawLineEnd(Graphics e, Pen ori_pen, Color color, PointD point, LineEndCap cap, 
						double comp_scale_x, double comp_scale_y, double l_scale_x, double l_scale_y, double thickness, 
						double zoom, double arrow_rot, double comp_rot, double l_rot, bool reverse, bool _f37d2_, double basic_unit)
					{
						// When _f37d2_ is false, FTMath.EllipseAngle corrects the arrow angle for
						// the ratio of the two component scales. Both component scales are then
						// set to the larger magnitude with their own signs, so (2, -0.5) becomes
						// (2, -2) and mirroring is kept.
						if (!_f37d2_)
						{
							arrow_rot = FTMath.EllipseAngle(arrow_rot, Math.Abs(comp_scale_x), Math.Abs(comp_scale_y));
							var max = System.Math.Max(Math.Abs(comp_scale_x), Math.Abs(comp_scale_y));
							comp_scale_x = Math.Sign(comp_scale_x) * max;
							comp_scale_y = Math.Sign(comp_scale_y) * max;
						}

						double origin_x = point.X;
						double origin_y = point.Y;
						double abs_scale_x = Math.Abs(comp_scale_x);
						double abs_scale_y = Math.Abs(comp_scale_y);
						Pen pen = ori_pen;
						// A dashed pen, or one with a flat end cap, is replaced by
						// SharedResources.GetPen built from only the color and width of the
						// original; any other pen is used as passed.
						if (pen.DashStyle != DashStyle.Solid || pen.EndCap == LineCap.Flat)
						{
							pen = SharedResources.GetPen(ori_pen.Color, ori_pen.Width);
						}
						thickness = Math.Max(1, thickness);
						// From here on thickness is the pen width divided by zoom, so pen width 3
						// at zoom 1.5 gives 2, whatever was passed in.
						thickness = pen.Width / zoom;
						bool is_20230205_caps = false;
						// With the FluidDrawV6 option on, each R arrow variant is drawn with the
						// shape of its base arrow but turned around; the flag set here picks the
						// turned-around point layouts below.
						if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
						{
							if (cap == LineEndCap.CAP_ARROW1R)
							{
								cap = LineEndCap.CAP_ARROW1;
								is_20230205_caps = true;
							}

							if (cap == LineEndCap.CAP_ARROW2R)
							{
								cap = LineEndCap.CAP_ARROW2;
								is_20230205_caps = true;
							}

							if (cap == LineEndCap.CAP_ARROW3R)
							{
								cap = LineEndCap.CAP_ARROW3;
								is_20230205_caps = true;
							}
						}

						if (cap == LineEndCap.CAP_ARROW1 || cap == LineEndCap.CAP_ARROW2 || cap == LineEndCap.CAP_ARROW3)
						{
							// dir_x and dir_y carry the zoom into every local offset. reverse
							// negates both, which mirrors the head through the end point.
							double dir_x = zoom;
							double dir_y = zoom;
							if (reverse)
							{
								dir_x = -dir_x;
								dir_y = -dir_y;
							}
							// Both sizes start from _f36e6_, and ARROW2 keeps that start value as
							// its half width. If its magnitude is above 10, no head is drawn at
							// all.
							double arrow_length = _f36e6_;
							double arrow_half_width = _f36e6_;
							if (Math.Abs(_f36e6_) > 10)
							{
								return;
							}
							if (cap == LineEndCap.CAP_ARROW1)
							{
								arrow_length = _f36e7_;
								arrow_half_width = _f36e8_;
								if (zoom < 2.0) // 放大比例小于200%时
								{
									arrow_half_width += 0.2;
								}
							}

							if (cap == LineEndCap.CAP_ARROW2)
							{
								arrow_length = _f36e9_;
							}

							if (cap == LineEndCap.CAP_ARROW3)
							{
								arrow_length = _f36ea_;
								arrow_half_width = _f36eb_;
							}
							
							// The base sizes are multiplied by basic_unit, then widened by the stroke
							// thickness in unscaled units. For example, thickness 2 with
							// abs_scale_x 1 adds 2 to the length.
							arrow_length *= basic_unit;
							arrow_half_width *= basic_unit;
							arrow_length += thickness / abs_scale_x;
							arrow_half_width += thickness / abs_scale_y;
							// thickness times zoom equals the pen width, so the plain filled
							// triangle is used while the pen width divided by each absolute
							// component scale is at most 1, e.g. width 1 at scale 1. Wider pens
							// take the notched-outline branch, which also strokes a border.
							if (thickness * Math.Abs(dir_x) / abs_scale_x <= 1.0 && thickness * Math.Abs(dir_y) / abs_scale_y <= 1.0)
							{
								// Slot 1 left at its default (0,0) is the tip sitting on the end
								// point for ordinary arrows. Slot 3 is later set to a copy of slot
								// 0 to close the shape.
								PointD[] local_points = new PointD[4];
								// _f3595_ is called with 1 for the X result and 0 for the Y result
								// of the same angle and point pair. The int truncation sends any
								// angle whose product truncates to zero down the unrotated path.
								if ((int)(arrow_rot * _f3600_) != 0)
								{
									// For the turned-around variants, slots 0 and 2 form the base
									// across the end point and slot 1 is the tip lying back along
									// the line. Ordinary arrows keep the tip at the end point and
									// put the base corners arrow_length back.
									if (is_20230205_caps)
									{
										local_points[0].X = _f3595_(1, arrow_rot, 0.0, -arrow_half_width * dir_y) * l_scale_x;
										local_points[0].Y = _f3595_(0, arrow_rot, 0.0, -arrow_half_width * dir_y) * l_scale_y;
										local_points[1].X = _f3595_(1, arrow_rot, -arrow_length * dir_x, 0.0) * l_scale_x;
										local_points[1].Y = _f3595_(0, arrow_rot, -arrow_length * dir_x, 0.0) * l_scale_y;
										local_points[2].X = _f3595_(1, arrow_rot, 0.0, arrow_half_width * dir_y) * l_scale_x;
										local_points[2].Y = _f3595_(0, arrow_rot, 0.0, arrow_half_width * dir_y) * l_scale_y;
									}
									else
									{
										local_points[0].X = _f3595_(1, arrow_rot, -arrow_length * dir_x, -arrow_half_width * dir_y) * l_scale_x;
										local_points[0].Y = _f3595_(0, arrow_rot, -arrow_length * dir_x, -arrow_half_width * dir_y) * l_scale_y;
										local_points[2].X = _f3595_(1, arrow_rot, -arrow_length * dir_x, arrow_half_width * dir_y) * l_scale_x;
										local_points[2].Y = _f3595_(0, arrow_rot, -arrow_length * dir_x, arrow_half_width * dir_y) * l_scale_y;
									}
								}
								else
								{
									// With length 5, half width 2, zoom 1, no reverse and unit
									// line scales, this gives (0,-2), (-5,0), (0,2). An ordinary
									// arrow gets (-5,-2), (0,0), (-5,2).
									if (is_20230205_caps)
									{
										local_points[0].Y = -arrow_half_width * dir_y * l_scale_y;
										local_points[1].X = -arrow_length * dir_x * l_scale_x;
										local_points[2].Y = arrow_half_width * dir_y * l_scale_y;
									}
									else
									{
										local_points[0].X = -arrow_length * dir_x * l_scale_x;
										local_points[0].Y = -arrow_half_width * dir_y * l_scale_y;
										local_points[2].X = -arrow_length * dir_x * l_scale_x;
										local_points[2].Y = arrow_half_width * dir_y * l_scale_y;
									}
								}
								PointD[] scaled_points = new PointD[4];
								// Each stage runs in a fixed order: arrow_rot in local space, then
								// l_rot with the signed object scales, then comp_rot plus the
								// origin. Reordering these moves or mirrors the head.
								if ((int)(l_rot * _f3600_) != 0)
								{
									scaled_points[0].X = _f3595_(1, l_rot, local_points[0].X, local_points[0].Y) * comp_scale_x;
									scaled_points[0].Y = _f3595_(0, l_rot, local_points[0].X, local_points[0].Y) * comp_scale_y;
									scaled_points[1].X = _f3595_(1, l_rot, local_points[1].X, local_points[1].Y) * comp_scale_x;
									scaled_points[1].Y = _f3595_(0, l_rot, local_points[1].X, local_points[1].Y) * comp_scale_y;
									scaled_points[2].X = _f3595_(1, l_rot, local_points[2].X, local_points[2].Y) * comp_scale_x;
									scaled_points[2].Y = _f3595_(0, l_rot, local_points[2].X, local_points[2].Y) * comp_scale_y;
								}
								else
								{
									scaled_points[0].X = local_points[0].X * comp_scale_x;
									scaled_points[0].Y = local_points[0].Y * comp_scale_y;
									scaled_points[1].X = local_points[1].X * comp_scale_x;
									scaled_points[1].Y = local_points[1].Y * comp_scale_y;
									scaled_points[2].X = local_points[2].X * comp_scale_x;
									scaled_points[2].Y = local_points[2].Y * comp_scale_y;
								}
								// The origin is added only in this last stage, so every earlier
								// stage works relative to the end point. The values are then
								// narrowed to float for GDI+.
								PointF[] screen_points = new PointF[4];
								if ((int)(comp_rot * _f3600_) != 0)
								{
									screen_points[0].X = (float)(origin_x + _f3595_(1, comp_rot, scaled_points[0].X, scaled_points[0].Y));
									screen_points[0].Y = (float)(origin_y + _f3595_(0, comp_rot, scaled_points[0].X, scaled_points[0].Y));
									screen_points[1].X = (float)(origin_x + _f3595_(1, comp_rot, scaled_points[1].X, scaled_points[1].Y));
									screen_points[1].Y = (float)(origin_y + _f3595_(0, comp_rot, scaled_points[1].X, scaled_points[1].Y));
									screen_points[2].X = (float)(origin_x + _f3595_(1, comp_rot, scaled_points[2].X, scaled_points[2].Y));
									screen_points[2].Y = (float)(origin_y + _f3595_(0, comp_rot, scaled_points[2].X, scaled_points[2].Y));
								}
								else
								{
									screen_points[0].X = (float)(origin_x + scaled_points[0].X);
									screen_points[0].Y = (float)(origin_y + scaled_points[0].Y);
									screen_points[1].X = (float)(origin_x + scaled_points[1].X);
									screen_points[1].Y = (float)(origin_y + scaled_points[1].Y);
									screen_points[2].X = (float)(origin_x + scaled_points[2].X);
									screen_points[2].Y = (float)(origin_y + scaled_points[2].Y);
								}
								screen_points[3] = screen_points[0]; // 使最初的与最后的点重合，形成一条闭合线
								// Without a drawing cache, FillPolygon rounds screen_points to one
								// decimal in this same array.
								FillPolygon(e, SharedResources.GetBrush(color), screen_points);
							}
							else
							{
								// Five slots, with slot 4 used to close the outline. Points 1 and
								// 2 form a notch whose half width comes from thickness divided by
								// the signed comp_scale_x. A mirrored scale therefore flips the notch
								// sides along with everything else.
								PointD[] outline_points = new PointD[5];
								if ((int)(arrow_rot * _f3600_) != 0)
								{
									// Ordinary arrows put the back corners in slots 0 and 3 and
									// the notch pair at x = 0, giving a blunt tip. The
									// turned-around variants put the base corners at x = 0 and the
									// notch at -arrow_length. Thickness 2 at comp_scale_x 1 gives
									// a notch half width of 0.8 before l_scale_y.
									if (is_20230205_caps)
									{
										outline_points[0].X = _f3595_(1, arrow_rot, 0.0, -arrow_half_width * dir_y) * l_scale_x;
										outline_points[0].Y = _f3595_(0, arrow_rot, 0.0, -arrow_half_width * dir_y) * l_scale_y;
										outline_points[1].X = _f3595_(1, arrow_rot, -arrow_length * dir_x, -thickness / comp_scale_x / 2.5 * dir_y) * l_scale_x;
										outline_points[1].Y = _f3595_(0, arrow_rot, -arrow_length * dir_x, -thickness / comp_scale_x / 2.5 * dir_y) * l_scale_y;
										outline_points[2].X = _f3595_(1, arrow_rot, -arrow_length * dir_x, thickness / comp_scale_x / 2.5 * dir_y) * l_scale_x;
										outline_points[2].Y = _f3595_(0, arrow_rot, -arrow_length * dir_x, thickness / comp_scale_x / 2.5 * dir_y) * l_scale_y;
										outline_points[3].X = _f3595_(1, arrow_rot, 0.0, arrow_half_width * dir_y) * l_scale_x;
										outline_points[3].Y = _f3595_(0, arrow_rot, 0.0, arrow_half_width * dir_y) * l_scale_y;
									}
									else
									{
										outline_points[0].X = _f3595_(1, arrow_rot, -arrow_length * dir_x, -arrow_half_width * dir_y) * l_scale_x;
										outline_points[0].Y = _f3595_(0, arrow_rot, -arrow_length * dir_x, -arrow_half_width * dir_y) * l_scale_y;
										outline_points[1].X = _f3595_(1, arrow_rot, 0.0, -thickness / comp_scale_x / 2.5 * dir_y) * l_scale_x;
										outline_points[1].Y = _f3595_(0, arrow_rot, 0.0, -thickness / comp_scale_x / 2.5 * dir_y) * l_scale_y;
										outline_points[2].X = _f3595_(1, arrow_rot, 0.0, thickness / comp_scale_x / 2.5 * dir_y) * l_scale_x;
										outline_points[2].Y = _f3595_(0, arrow_rot, 0.0, thickness / comp_scale_x / 2.5 * dir_y) * l_scale_y;
										outline_points[3].X = _f3595_(1, arrow_rot, -arrow_length * dir_x, arrow_half_width * dir_y) * l_scale_x;
										outline_points[3].Y = _f3595_(0, arrow_rot, -arrow_length * dir_x, arrow_half_width * dir_y) * l_scale_y;
									}
								}
								else
								{
									if (is_20230205_caps)
									{
										outline_points[0].Y = -arrow_half_width * dir_y * l_scale_y;
										outline_points[1].X = -arrow_length * dir_x * l_scale_x;
										outline_points[1].Y = -thickness / comp_scale_x / 2.48 * dir_y * l_scale_y;
										outline_points[2].X = -arrow_length * dir_x * l_scale_x;
										outline_points[2].Y = thickness / comp_scale_x / 2.48 * dir_y * l_scale_y;
										outline_points[3].Y = arrow_half_width * dir_y * l_scale_y;
									}
									else
									{
										outline_points[0].X = -arrow_length * dir_x * l_scale_x;
										outline_points[0].Y = -arrow_half_width * dir_y * l_scale_y;
										outline_points[1].X = 0.0;
										outline_points[1].Y = -thickness / comp_scale_x / 2.48 * dir_y * l_scale_y;
										outline_points[2].X = 0.0;
										outline_points[2].Y = thickness / comp_scale_x / 2.48 * dir_y * l_scale_y;
										outline_points[3].X = -arrow_length * dir_x * l_scale_x;
										outline_points[3].Y = arrow_half_width * dir_y * l_scale_y;
									}
								}

								PointD[] scaled_outline = new PointD[5];
								if ((int)(l_rot * _f3600_) != 0)
								{
									scaled_outline[0].X = _f3595_(1, l_rot, outline_points[0].X, outline_points[0].Y) * comp_scale_x;
									scaled_outline[0].Y = _f3595_(0, l_rot, outline_points[0].X, outline_points[0].Y) * comp_scale_y;
									scaled_outline[1].X = _f3595_(1, l_rot, outline_points[1].X, outline_points[1].Y) * comp_scale_x;
									scaled_outline[1].Y = _f3595_(0, l_rot, outline_points[1].X, outline_points[1].Y) * comp_scale_y;
									scaled_outline[2].X = _f3595_(1, l_rot, outline_points[2].X, outline_points[2].Y) * comp_scale_x;
									scaled_outline[2].Y = _f3595_(0, l_rot, outline_points[2].X, outline_points[2].Y) * comp_scale_y;
									scaled_outline[3].X = _f3595_(1, l_rot, outline_points[3].X, outline_points[3].Y) * comp_scale_x;
									scaled_outline[3].Y = _f3595_(0, l_rot, outline_points[3].X, outline_points[3].Y) * comp_scale_y;
								}
								else
								{
									scaled_outline[0].X = outline_points[0].X * comp_scale_x;
									scaled_outline[0].Y = outline_points[0].Y * comp_scale_y;
									scaled_outline[1].X = outline_points[1].X * comp_scale_x;
									scaled_outline[1].Y = outline_points[1].Y * comp_scale_y;
									scaled_outline[2].X = outline_points[2].X * comp_scale_x;
									scaled_outline[2].Y = outline_points[2].Y * comp_scale_y;
									scaled_outline[3].X = outline_points[3].X * comp_scale_x;
									scaled_outline[3].Y = outline_points[3].Y * comp_scale_y;
								}
								PointF[] screen_outline = new PointF[5];
								if ((int)(comp_rot * _f3600_) != 0)
								{
									screen_outline[0].X = (float)(origin_x + _f3595_(1, comp_rot, scaled_outline[0].X, scaled_outline[0].Y));
									screen_outline[0].Y = (float)(origin_y + _f3595_(0, comp_rot, scaled_outline[0].X, scaled_outline[0].Y));
									screen_outline[1].X = (float)(origin_x + _f3595_(1, comp_rot, scaled_outline[1].X, scaled_outline[1].Y));
									screen_outline[1].Y = (float)(origin_y + _f3595_(0, comp_rot, scaled_outline[1].X, scaled_outline[1].Y));
									screen_outline[2].X = (float)(origin_x + _f3595_(1, comp_rot, scaled_outline[2].X, scaled_outline[2].Y));
									screen_outline[2].Y = (float)(origin_y + _f3595_(0, comp_rot, scaled_outline[2].X, scaled_outline[2].Y));
									screen_outline[3].X = (float)(origin_x + _f3595_(1, comp_rot, scaled_outline[3].X, scaled_outline[3].Y));
									screen_outline[3].Y = (float)(origin_y + _f3595_(0, comp_rot, scaled_outline[3].X, scaled_outline[3].Y));
								}
								else
								{
									screen_outline[0].X = (float)(origin_x + scaled_outline[0].X);
									screen_outline[0].Y = (float)(origin_y + scaled_outline[0].Y);
									screen_outline[1].X = (float)(origin_x + scaled_outline[1].X);
									screen_outline[1].Y = (float)(origin_y + scaled_outline[1].Y);
									screen_outline[2].X = (float)(origin_x + scaled_outline[2].X);
									screen_outline[2].Y = (float)(origin_y + scaled_outline[2].Y);
									screen_outline[3].X = (float)(origin_x + scaled_outline[3].X);
									screen_outline[3].Y = (float)(origin_y + scaled_outline[3].Y);
								}
								// Slot 4 repeats slot 0 so that the fill and the border both trace
								// a closed path.
								screen_outline[4] = screen_outline[0];
								// Without a cache this rounds screen_outline to one decimal in
								// place, so the border points below are built from the rounded
								// values.
								FillPolygon(e, SharedResources.GetBrush(color), screen_outline);
								// The border collapses the notch pair to its midpoint and runs
								// corner, midpoint, corner, back to the first corner. Stroking it
								// with the pen outlines the head at full pen width.
								PointF[] border_points = new PointF[4];
								border_points[0] = screen_outline[0];
								border_points[1] = new PointF((screen_outline[1].X + screen_outline[2].X) / 2f, (screen_outline[1].Y + screen_outline[2].Y) / 2f);
								border_points[2] = screen_outline[3];
								border_points[3] = screen_outline[4];
								DrawLines(e, pen, border_points);
							}
						}
						else if (cap == LineEndCap.CAP_BLIND_PLUG0 || cap == LineEndCap.CAP_BLIND_PLUG1 || cap == LineEndCap.CAP_BLIND_PLUG2)
						{
							// Bar half lengths are 2.5 for PLUG1, 1.875 for PLUG0 and 3.75 for
							// PLUG2, before basic_unit and zoom are applied.
							double plug_half_length = 2.5;
							if (cap == LineEndCap.CAP_BLIND_PLUG0)
							{
								plug_half_length = 1.875;
							}
							else if (cap == LineEndCap.CAP_BLIND_PLUG2)
							{
								plug_half_length = 3.75;
							}
							plug_half_length *= basic_unit;
							// When SharedResources._f3398_ compares equal to 1 by
							// FTCompare._f3bf1_, half the scaled stroke thickness is added. For
							// PLUG1 with basic_unit 1, thickness 2 and abs_scale_x 1, that gives
							// 2.5 + 1 = 3.5.
							if (FTCompare._f3bf1_(SharedResources._f3398_, 1f))
							{
								plug_half_length += thickness / abs_scale_x / 2;
							}

							// The bar lies across the line at local x = 0 and spans plus and minus
							// plug_half_length times zoom. For PLUG2 with basic_unit 1 and zoom
							// 1.5, that is ±5.625 before l_scale_y. It then passes through the
							// same l_rot and comp_rot stages as the arrow heads.
							PointD[] plug_points = new PointD[2];
							if ((int)(arrow_rot * _f3600_) != 0)
							{
								plug_points[0].X = _f3595_(1, arrow_rot, 0.0, -plug_half_length * zoom) * l_scale_x;
								plug_points[0].Y = _f3595_(0, arrow_rot, 0.0, -plug_half_length * zoom) * l_scale_y;
								plug_points[1].X = _f3595_(1, arrow_rot, 0.0, plug_half_length * zoom) * l_scale_x;
								plug_points[1].Y = _f3595_(0, arrow_rot, 0.0, plug_half_length * zoom) * l_scale_y;
							}
							else
							{
								plug_points[0].X = 0.0;
								plug_points[0].Y = -plug_half_length * zoom * l_scale_y;
								plug_points[1].X = 0.0;
								plug_points[1].Y = plug_half_length * zoom * l_scale_y;
							}
							PointD[] scaled_plug = new PointD[2];
							if ((int)(l_rot * _f3600_) != 0)
							{
								scaled_plug[0].X = _f3595_(1, l_rot, plug_points[0].X, plug_points[0].Y) * comp_scale_x;
								scaled_plug[0].Y = _f3595_(0, l_rot, plug_points[0].X, plug_points[0].Y) * comp_scale_y;
								scaled_plug[1].X = _f3595_(1, l_rot, plug_points[1].X, plug_points[1].Y) * comp_scale_x;
								scaled_plug[1].Y = _f3595_(0, l_rot, plug_points[1].X, plug_points[1].Y) * comp_scale_y;
							}
							else
							{
								scaled_plug[0].X = plug_points[0].X * comp_scale_x;
								scaled_plug[0].Y = plug_points[0].Y * comp_scale_y;
								scaled_plug[1].X = plug_points[1].X * comp_scale_x;
								scaled_plug[1].Y = plug_points[1].Y * comp_scale_y;
							}
							PointF[] screen_plug = new PointF[2];
							if ((int)(comp_rot * _f3600_) != 0)
							{
								screen_plug[0].X = (float)(origin_x + _f3595_(1, comp_rot, scaled_plug[0].X, scaled_plug[0].Y));
								screen_plug[0].Y = (float)(origin_y + _f3595_(0, comp_rot, scaled_plug[0].X, scaled_plug[0].Y));
								screen_plug[1].X = (float)(origin_x + _f3595_(1, comp_rot, scaled_plug[1].X, scaled_plug[1].Y));
								screen_plug[1].Y = (float)(origin_y + _f3595_(0, comp_rot, scaled_plug[1].X, scaled_plug[1].Y));
							}
							else
							{
								screen_plug[0].X = (float)(origin_x + scaled_plug[0].X);
								screen_plug[0].Y = (float)(origin_y + scaled_plug[0].Y);
								screen_plug[1].X = (float)(origin_x + scaled_plug[1].X);
								screen_plug[1].Y = (float)(origin_y + scaled_plug[1].Y);
							}
							DrawLine(e, pen, screen_plug[0], screen_plug[1]);
						}
					}
					/// <summary>
					/// Overload with unit component and line scales, zoom 1.5, no rotations and
					/// basic_unit 1. Its thickness argument of 1 is replaced inside by the pen
					/// width divided by zoom.
					/// </summary>
					public static void DrawLineEnd(Graphics e, Pen pen, Color color, PointD point, LineEndCap cap, bool reverse, bool _f37d2_)
					{
						DrawLineEnd(e, pen, color, point, cap, 1.0, 1.0, 1.0, 1.0, 1.0, 1.5, 0.0, 0.0, 0.0, reverse, _f37d2_, 1.0);
					}

					/// <summary>
					/// With a drawing cache, the coordinates are rounded to integers and recorded
					/// with the Graphics' current Transform. Otherwise the line is drawn directly
					/// with its ends rounded to whole units; Math.Round rounds halves to even, so
					/// 2.5 becomes 2.
					/// </summary>
					public static void DrawLine(Graphics e, Pen pen, double x1, double y1, double x2, double y2)
					{
						if (SharedResources.global_drawing_cache != null)
						{
							SharedResources.global_drawing_cache.AddLine(pen, (int)Math.Round(x1), (int)Math.Round(y1), (int)Math.Round(x2), (int)Math.Round(y2), e.Transform);
						}
						else
						{
							e.DrawLine(pen, (float)Math.Round(x1) + 0f, (float)Math.Round(y1) + 0f, (float)Math.Round(x2) + 0f, (float)Math.Round(y2) + 0f);
						}
					}

					/// <summary>
					/// Unlike the double overload, the cache path here passes the raw float
					/// coordinates and no Transform. Only the direct path rounds to whole units.
					/// </summary>
					public static void DrawLine(Graphics e, Pen pen, PointF p1, PointF p2)
					{
						if (SharedResources.global_drawing_cache != null)
						{
							SharedResources.global_drawing_cache.AddLine(pen, p1.X, p1.Y, p2.X, p2.Y);
						}
						else
						{
							e.DrawLine(pen, new PointF((float)Math.Round(p1.X) + 0f, (float)Math.Round(p1.Y) + 0f),
								new PointF((float)Math.Round(p2.X) + 0f, (float)Math.Round(p2.Y) + 0f));
						}
					}

					/// <summary>
					/// Same routing as the PointF overload, with double coordinates. Rounding
					/// happens only when drawing directly.
					/// </summary>
					public static void DrawLine(Graphics e, Pen pen, PointD p1, PointD p2)
					{
						if (SharedResources.global_drawing_cache != null)
						{
							SharedResources.global_drawing_cache.AddLine(pen, p1.X, p1.Y, p2.X, p2.Y);
						}
						else
						{
							e.DrawLine(pen, new PointF((float)Math.Round(p1.X) + 0f, (float)Math.Round(p1.Y) + 0f),
								new PointF((float)Math.Round(p2.X) + 0f, (float)Math.Round(p2.Y) + 0f));
						}
					}

					/// <summary>
					/// Without a cache, each point is rounded to a whole unit and written back into
					/// the caller's array before drawing, so the caller sees the rounded values
					/// afterwards.
					/// </summary>
					public static void DrawLines(Graphics e, Pen pen, PointF[] points)
					{
						if (SharedResources.global_drawing_cache != null)
						{
							SharedResources.global_drawing_cache.DrawLines(pen, points);
						}
						else
						{
							for (int i = 0; i < points.Length; ++i)
							{
								points[i] = new PointF((int)Math.Round((double)points[i].X) + 0f, (int)Math.Round((double)points[i].Y) + 0f);
							}
							e.DrawLines(pen, points);
						}
					}

					/// <summary>
					/// Narrows each point to float without rounding and forwards a new array to the
					/// PointF overload. Any rounding happens in that copy, so pointsd stays as
					/// passed.
					/// </summary>
					public static void DrawLines(Graphics e, Pen pen, PointD[] pointsd)
					{
						PointF[] points = new PointF[pointsd.Length];
						for (int i = 0; i < pointsd.Length; ++i)
						{
							points[i].X = (float)pointsd[i].X;
							points[i].Y = (float)pointsd[i].Y;
						}
						DrawLines(e, pen, points);
					}

					/// <summary>
					/// Pairs x_points[i] with y_points[i]. The count comes from x_points, so
					/// y_points must be at least as long. The direct path rounds to one decimal,
					/// finer than the whole-unit rounding of the PointF overload.
					/// </summary>
					public static void DrawLines(Graphics e, Pen pen, double[] x_points, double[] y_points)
					{
						if (SharedResources.global_drawing_cache != null)
						{
							SharedResources.global_drawing_cache.DrawLines(pen, x_points, y_points);
						}
						else
						{
							PointF[] points = new PointF[x_points.Length];
							for (int i = 0; i < x_points.Length; ++i)
							{
								points[i].X = (float)Math.Round(x_points[i], 1) + 0f;
								points[i].Y = (float)Math.Round(y_points[i], 1) + 0f;
							}
							e.DrawLines(pen, points);
						}
					}

					/// <summary>
					/// Without a cache, the points are rounded to one decimal in the caller's array
					/// itself; DrawLineEnd reads screen_outline back after this call to build its
					/// border.
					/// </summary>
					public static void FillPolygon(Graphics e, SolidBrush _ff06_, PointF[] points)
					{
						if (SharedResources.global_drawing_cache != null)
						{
							SharedResources.global_drawing_cache.FillPolygon(_ff06_, points);
						}
						else
						{
							for (int i = 0; i < points.Length; ++i)
							{
								points[i].X = (float)Math.Round((double)points[i].X, 1) + 0f;
								points[i].Y = (float)Math.Round((double)points[i].Y, 1) + 0f;
							}
							e.FillPolygon(_ff06_, points);
						}
					}

					/// <summary>
					/// Rounds into a new PointF array, so points_d is left as passed.
					/// </summary>
					public static void FillPolygon(Graphics e, SolidBrush _ff06_, PointD[] points_d)
					{
						if (SharedResources.global_drawing_cache != null)
						{
							SharedResources.global_drawing_cache.FillPolygon(_ff06_, points_d);
						}
						else
						{
							PointF[] points = new PointF[points_d.Length];
							for (int i = 0; i < points_d.Length; ++i)
							{
								points[i].X = (float)Math.Round(points_d[i].X, 1);
								points[i].Y = (float)Math.Round(points_d[i].Y, 1);
							}
							e.FillPolygon(_ff06_, points);
						}
					}

					/// <summary>
					/// As with DrawLines over two arrays, the point count is taken from x_points,
					/// so y_points must be at least as long.
					/// </summary>
					public static void FillPolygon(Graphics e, SolidBrush _ff06_, double[] x_points, double[] y_points)
					{
						if (SharedResources.global_drawing_cache != null)
						{
							SharedResources.global_drawing_cache.FillPolygon(_ff06_, x_points, y_points);
						}
						else
						{
							PointF[] points = new PointF[x_points.Length];
							for (int i = 0; i < x_points.Length; ++i)
							{
								points[i].X = (float)Math.Round(x_points[i], 1);
								points[i].Y = (float)Math.Round(y_points[i], 1);
							}
							e.FillPolygon(_ff06_, points);
						}
					}

					/// <summary>
					/// Works on copies of the point arrays, so the caller's arrays are not changed,
					/// then fills, strokes and caps the polyline. The points are in line-local
					/// units and are offset by ori_point, ref_point and center. draw_only_caps
					/// skips the fill and the line body but still draws the caps.
					/// </summary>
					private static void DrawPolyLine(Graphics g, PointD ori_point, PointD ref_point, PointD center, 
						double scale_x, double scale_y, double c_rotation, double zoom, PointF offset, ExtentOptions options, 
						double line_scale_x, double line_scale_y, double line_rotation, double[] x_points, double[] y_points, Color color, 
						Color fill_color, double thickness, LineStyle style, LineEndCap start_cap, LineEndCap end_cap, double corner_radius, bool draw_only_caps)
					{
						double[] xs = (double[])x_points.Clone();
						double[] ys = (double[])y_points.Clone();
						// Each stage is skipped when its value times _f3600_ truncates to the
						// neutral result. The order is fixed: line scale, line rotation, component
						// scale, component rotation.
						if ((int)(line_scale_x * _f3600_) != 100)
						{
							for (int i = 0; i < xs.Length; i++)
							{
								xs[i] *= line_scale_x;
							}
						}
						if ((int)(line_scale_y * _f3600_) != 100)
						{
							for (int i = 0; i < ys.Length; i++)
							{
								ys[i] *= line_scale_y;
							}
						}
						if ((int)(line_rotation * _f3600_) != 0)
						{
							double[] orig_x = (double[])xs.Clone();
							double[] orig_y = (double[])ys.Clone();
							for (int i = 0; i < orig_x.Length; i++)
							{
								xs[i] = _f3595_(1, line_rotation, orig_x[i], orig_y[i]);
								ys[i] = _f3595_(0, line_rotation, orig_x[i], orig_y[i]);
							}
						}
						if ((int)(scale_x * _f3600_) != 100)
						{
							for (int i = 0; i < xs.Length; i++)
							{
								// Because center is subtracted here and added back when screen
								// coordinates are formed, x ends up as (x + center.X) * scale_x
								// plus the origin offsets. Example: x 2, center.X 10 and scale_x 2
								// give 14 here, and 24 plus ori_point and ref_point after center
								// is added back.
								xs[i] = (xs[i] + center.X) * scale_x - center.X;
							}
						}

						if ((int)(scale_y * _f3600_) != 100)
						{
							for (int i = 0; i < ys.Length; i++)
							{
								ys[i] = (ys[i] + center.Y) * scale_y - center.Y;
							}
						}
						if ((int)(c_rotation * _f3600_) != 0)
						{
							double[] prev_x = (double[])xs.Clone();
							double[] prev_y = (double[])ys.Clone();
							for (int i = 0; i < prev_x.Length; i++)
							{
								// The point is shifted by center, rotated, then shifted back. Like
								// the scale, this turns the point about ori_point + ref_point once
								// center is added again.
								xs[i] = _f3595_(1, c_rotation, prev_x[i] + center.X, prev_y[i] + center.Y) - center.X;
								ys[i] = _f3595_(0, c_rotation, prev_x[i] + center.X, prev_y[i] + center.Y) - center.Y;
							}
						}
						double[] screen_x = new double[xs.Length];
						double[] screen_y = new double[ys.Length];
						for (int i = 0; i < xs.Length; i++)
						{
							// Screen coordinates add the three offsets, multiply by zoom and add
							// the pixel offset. xs and ys stay in unzoomed units for the dash
							// strokes below.
							screen_x[i] = (xs[i] + ori_point.X + ref_point.X + center.X) * zoom + offset.X;
							screen_y[i] = (ys[i] + ori_point.Y + ref_point.Y + center.Y) * zoom + offset.Y;
						}
						// The fill needs a fill color that is not transparent and more than two
						// points.
						if (!FTCompare.AreColorsSame(fill_color, Color.Transparent) && xs.Length > 2 && !draw_only_caps)
						{
							SolidBrush solidBrush = SharedResources.GetBrush(fill_color);
							FillPolygon(g, solidBrush, screen_x, screen_y);
						}
						// The line is stroked when the fill color differs from the line color or
						// the thickness is positive. The pen uses the given style only when
						// options._f1511_ is set, and a solid style otherwise.
						if (!FTCompare.AreColorsSame(fill_color, color) || thickness > 0.0)
						{
							Pen pen = SharedResources.GetPen(zoom, color, thickness, options._f1511_ ? style : LineStyle.STY_SOLID);
							// Exceptions from the stroke are dropped, so the dash strokes and caps
							// below still run.
							try
							{
								if (!draw_only_caps)
								{
									DrawLines(g, pen, screen_x, screen_y);
								}
							}
							catch
							{
							}
							
							// For dashed lines, DrawSegmentEndStroke adds a stroke over the last 3
							// unzoomed units of every segment, using the same pen.
							if (style == LineStyle.STY_DASH)
							{
								for (int i = 1; i < xs.Length; i++)
								{
									double seg_x1 = xs[i - 1];
									double seg_x2 = xs[i];
									double seg_y1 = ys[i - 1];
									double seg_y2 = ys[i];
									DrawSegmentEndStroke(g, ref ori_point, ref ref_point, ref center, zoom, ref offset, pen, seg_x1, seg_y1, seg_x2, seg_y2);
								}
							}
						}
						// Caps are drawn only when options._f37cd_ is set, and they use their own
						// pen built like the line pen.
						if (options._f37cd_)
						{
							if (start_cap != LineEndCap.CAP_NONE || end_cap != LineEndCap.CAP_NONE)
							{
								Pen pen2 = SharedResources.GetPen(zoom, color, thickness, options._f1511_ ? style : LineStyle.STY_SOLID);
								// last indexes the final point. Both angle calculations read two
								// neighbouring points, so at least two points are needed here.
								int last = xs.Length - 1; // 共几段
								double start_x = screen_x[0];
								double start_y = screen_y[0];
								double end_x = screen_x[last];
								double end_y = screen_y[ys.Length - 1];
								double end_angle;
								// Angles in degrees come from the original, untransformed points
								// and are negated. When the two X values compare equal, the angle
								// is -90 if Y increases and 90 otherwise. Example: from (0,0) to
								// (10,10) the end angle is -45.
								if (FTCompare._f3bf1_(x_points[last - 1], x_points[last]))
								{
									end_angle = (y_points[last - 1] < y_points[last]) ? -90 : 90;
								}
								else
								{
									end_angle = -Math.Atan2(y_points[last] - y_points[last - 1], x_points[last] - x_points[last - 1]) * 180.0 / Math.PI;
								}
								double start_angle;
								if (FTCompare._f3bf1_(x_points[0], x_points[1]))
								{
									start_angle = (y_points[0] < y_points[1]) ? -90 : 90;
								}
								else
								{
									start_angle = -Math.Atan2(y_points[1] - y_points[0], x_points[1] - x_points[0]) * 180.0 / Math.PI;
								}

								// The cap angles come from the unscaled points, while the line
								// scale and rotations are passed separately. DrawLineEnd applies them
								// to the head itself.
								double cap_scale_x = line_scale_x;
								double cap_scale_y = line_scale_y;
								double cap_zoom = zoom;
								if (start_cap != LineEndCap.CAP_NONE)
								{
									// The start cap passes reverse as true and the end cap passes
									// false, so the two heads are mirror images. The thickness
									// argument is thickness divided by zoom when options._f37cc_
									// is set, and 0 otherwise.
									DrawLineEnd(g, pen2, color, new PointD(start_x, start_y), start_cap, scale_x, scale_y, cap_scale_x, cap_scale_y, options._f37cc_ ? Math.Max(0, thickness / cap_zoom) : 0, cap_zoom, start_angle, c_rotation, line_rotation, true, options._f37d2_, options.basic_unit);
								}
								if (end_cap != LineEndCap.CAP_NONE)
								{
									DrawLineEnd(g, pen2, color, new PointD(end_x, end_y), end_cap, scale_x, scale_y, cap_scale_x, cap_scale_y, options._f37cc_ ? Math.Max(0, thickness / cap_zoom) : 0, cap_zoom, end_angle, c_rotation, line_rotation, false, options._f37d2_, options.basic_unit);
								}
							}
						}
					}

					/// <summary>
					/// Redraws the last 3 units of one segment. The segment is given in unzoomed
					/// local coordinates, and the point 3 units back from the end toward the start
					/// is found first. Segments of 3 units or less draw nothing.
					/// </summary>
					private static void DrawSegmentEndStroke(Graphics g, ref PointD ori_point, ref PointD ref_point, ref PointD center, double zoom, ref PointF offset, Pen pen, double start_x, double start_y, double end_x, double end_y)
					{
						if (FTCompare.Distance(new PointD(start_x, start_y), new PointD(end_x, end_y)) > 3.0)
						{
							double newx2;
							double newy2;
							// A vertical segment steps 3 back along Y, toward the start.
							if (FTCompare._f3bf1_(end_x, start_x))
							{
								newx2 = end_x;
								newy2 = end_y + ((start_y < end_y)? -3 : 3);
							}
							else if (!FTCompare._f3bf1_(end_y, start_y))
							{
								// For a sloped segment, the step along X is 3 / sqrt(1 + slope²),
								// so the step has length 3. Example: start (0,0), end (4,3) gives
								// slope 0.75, step 2.4 and the point (1.6, 1.2), which is exactly
								// 3 from (4,3).
								double slope = (end_y - start_y) / (end_x - start_x);
								if (start_x < end_x)
								{
									newx2 = end_x - Math.Sqrt(9.0 / (1.0 + slope * slope));
								}
								else
								{
									newx2 = end_x + Math.Sqrt(9.0 / (1.0 + slope * slope));
								}

								newy2 = end_y + slope * (newx2 - end_x);
							}
							else
							{
								// A horizontal segment steps 3 back along X, toward the start.
								newx2 = end_x + ((start_x < end_x) ? -3 : 3);
								newy2 = end_y;
							}
							// Both ends are mapped to the screen with the same offsets, zoom and
							// pixel offset that DrawPolyLine uses.
							DrawLine(g, pen, (newx2 + ori_point.X + ref_point.X + center.X) * zoom + offset.X, (newy2 + ori_point.Y + ref_point.Y + center.Y) * zoom + offset.Y, (end_x + ori_point.X + ref_point.X + center.X) * zoom + offset.X, (end_y + ori_point.Y + ref_point.Y + center.Y) * zoom + offset.Y);
						}
					}

					/// <summary>
					/// A negative width or height is made positive by moving the origin, e.g. x 10
					/// with width -4 becomes x 6 with width 4. The file is loaded and disposed on
					/// every call, and any failure while loading or drawing is swallowed, so
					/// nothing is drawn.
					/// </summary>
					public static void DrawImage(Graphics e, double x, double y, double width, double height, string file)
					{
						if (width < 0)
						{
							x = x + width;
							width = -width;
						}
						if (height < 0)
						{
							y = y + height;
							height = -height;
						}
						try
						{
							using (Image image = Image.FromFile(file))
							{
								e.DrawImage(image, (float)x, (float)y, (float)width, (float)height);
							}
						}
						catch
						{
						}
					}
				}
			}
		}
#endregion
	}
}
