/*
 * Gathers the snap targets that one drawing primitive of a component offers, according to which
 * flags are set in the snap mode. Text components and components with a text box are handled as a
 * box centred on the component origin and return before the primitive is looked at. Every other
 * primitive is shifted by its layer's reference offset and then dispatched on its primitive type.
 * Points go through AddSnapPoint into the shared snapX, snapY and static_comp_points collections.
 * Line segments and built shapes go into intersectionShapes so that crossing points can be found
 * among them later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Printing;
using Microsoft.Win32;
using GalriVia;
using System.Data.Common;
using System.Web.Security;

namespace GalriVia 
{
    public partial class FTCircuit 
    {

        /// <summary>
        /// Snap points are passed in the component's local coordinates together with c. The arc and
        /// circle intersection shapes are built in circuit coordinates through ToCircuitPoint and
        /// the component's scale. Callers supply the collections, and this method only appends to
        /// them.
        /// </summary>
        private void CollectPrimitiveSnapPoints(SnapMode snapMode, Dictionary<int, bool> snapX,
            Dictionary<int, bool> snapY,
            Dictionary<PointD, bool> static_comp_points, List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> intersectionShapes,
            FTComponent c, FTComponent.ComponentGraphics.LayerInfo l, FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim)
        {
            // The box spans half the extent on each side of the origin, so it is taken to be
            // centred there. For an extent of 40 by 20, EndPoint gives corners (±20, ±10),
            // MidPoint gives (±20, 0) and (0, ±10), and Center gives (0, 0).
            if (c.ObjType == FTObject.ObjectType.Text || c.GraphProps.text_box != null)
            {
                if ((snapMode & SnapMode.EndPoint) != 0)
                {
                    AddSnapPoint(c, -c.GraphProps.extent.Width / 2, -c.GraphProps.extent.Height / 2, snapX, snapY, static_comp_points);
                    AddSnapPoint(c, c.GraphProps.extent.Width / 2, c.GraphProps.extent.Height / 2, snapX, snapY, static_comp_points);

                    AddSnapPoint(c, -c.GraphProps.extent.Width / 2, c.GraphProps.extent.Height / 2, snapX, snapY, static_comp_points);
                    AddSnapPoint(c, c.GraphProps.extent.Width / 2, -c.GraphProps.extent.Height / 2, snapX, snapY, static_comp_points);
                }
                if ((snapMode & SnapMode.MidPoint) != 0)
                {
                    AddSnapPoint(c, -c.GraphProps.extent.Width / 2, 0, snapX, snapY, static_comp_points);
                    AddSnapPoint(c, c.GraphProps.extent.Width / 2, 0, snapX, snapY, static_comp_points);

                    AddSnapPoint(c, 0, c.GraphProps.extent.Height / 2, snapX, snapY, static_comp_points);
                    AddSnapPoint(c, 0, -c.GraphProps.extent.Height / 2, snapX, snapY, static_comp_points);
                }
                if ((snapMode & SnapMode.Center) != 0)
                {
                    AddSnapPoint(c, 0, 0, snapX, snapY, static_comp_points);
                }
                // Returning here means that l and prim are never read for these components.
                return;
            }

            double l1_x = prim.x1;
            double l1_y = prim.y1;
            double l2_x = prim.x2;
            double l2_y = prim.y2;
            // With a null layer, the primitive's own coordinates are used as they are.
            if (l != null)
            {
                l1_x += l.reference_x;
                l1_y += l.reference_y;
                l2_x += l.reference_x;
                l2_y += l.reference_y;
            }
            // Each case reads x1 and y1, and x2 and y2 where needed, after the layer offset has
            // been applied.
            switch (prim._f36d0_)
            {
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line:
                    if ((snapMode & SnapMode.Intersection) != 0)
                    {
                        AddIntersectionLine(c, l1_x, l1_y, l2_x, l2_y, intersectionShapes);
                    }
                    if ((snapMode & SnapMode.EndPoint) != 0)
                    {
                        AddSnapPoint(c, l1_x, l1_y, snapX, snapY, static_comp_points);
                        AddSnapPoint(c, l2_x, l2_y, snapX, snapY, static_comp_points);
                    }
                    // A segment's middle serves both the MidPoint and Center flags. For example,
                    // (0, 0) to (10, 4) gives (5, 2).
                    if ((snapMode & (SnapMode.MidPoint | SnapMode.Center)) != 0)
                    {
                        AddSnapPoint(c, (l1_x + l2_x) / 2, (l1_y + l2_y) / 2, snapX, snapY, static_comp_points);
                    }
                    break;
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_:
                    {
                        // Polygon vertices receive the same layer offset as the other shapes.
                        if ((prim.poly_x != null) && (prim.poly_y != null))
                        {
                            int poly_len = prim.poly_x.Length;
                            // Segments join consecutive vertices only, and the last vertex is not
                            // joined back to the first. Three vertices give two segments. The
                            // shared middle vertex is passed to AddSnapPoint twice. poly_y must
                            // hold at least as many entries as poly_x.
                            if (poly_len > 1)
                            {
                                for (int ip = 0; ip < poly_len - 1; ip++)
                                {
                                    double px1 = prim.poly_x[ip] + (l != null ? l.reference_x : 0); double py1 = prim.poly_y[ip] + (l != null ? l.reference_y : 0);
                                    double px2 = prim.poly_x[ip + 1] + (l != null ? l.reference_x : 0); double py2 = prim.poly_y[ip + 1] + (l != null ? l.reference_y : 0);
                                    if ((snapMode & SnapMode.Intersection) != 0)
                                    {
                                        AddIntersectionLine(c, px1, py1, px2, py2, intersectionShapes);
                                    }
                                    if ((snapMode & SnapMode.EndPoint) != 0)
                                    {
                                        AddSnapPoint(c, px1, py1, snapX, snapY, static_comp_points);
                                        AddSnapPoint(c, px2, py2, snapX, snapY, static_comp_points);
                                    }
                                    if ((snapMode & (SnapMode.MidPoint | SnapMode.Center)) != 0)
                                    {
                                        AddSnapPoint(c, (px1 + px2) / 2, (py1 + py2) / 2, snapX, snapY, static_comp_points);
                                    }
                                }
                            }
                        }
                        break;
                    }
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Circle:
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc:
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Ellipse:
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19e_:
                    {
                        // For these shape types, x1 and y1 hold the centre, and r1 and r2 hold the
                        // two radii.
                        if ((snapMode & SnapMode.Center) != 0)
                        {
                            AddSnapPoint(c, l1_x, l1_y, snapX, snapY, static_comp_points);
                        }
                        if ((snapMode & SnapMode.EndPoint) != 0)
                        {
                            PointD a_p = ToCircuitPoint(c, l1_x, l1_y, -5);
                            // Endpoints exist only for partial shapes. A span of 360 degrees, or a
                            // start equal to the end, counts as a full outline and adds none. For
                            // example, start 0 and end 90 adds two points.
                            if ((!FTCompare.AreEqual(prim.end - prim.start, 360)) && (!FTCompare.AreEqual(prim.end, prim.start)))
                            {
                                // The radii are compared after multiplying by the component's
                                // scale. For example, r1 = r2 = 5 with scale_x 2 and scale_y 1
                                // gives 10 against 5, which takes the GetRayPoint branch. The
                                // returned offsets are added to the centre.
                                if (FTCompare.AreEqual(prim.r1 * c.GraphProps.scale_x, prim.r2 * c.GraphProps.scale_y))
                                {
                                    PointD p1 = prim.GetAnglePoint(prim.start, 1, 1);
                                    PointD p2 = prim.GetAnglePoint(prim.end, 1, 1);
                                    AddSnapPoint(c, l1_x + p1.X, l1_y + p1.Y, snapX, snapY, static_comp_points);
                                    AddSnapPoint(c, l1_x + p2.X, l1_y + p2.Y, snapX, snapY, static_comp_points);
                                }
                                else
                                {
                                    PointD p1 = prim.GetRayPoint(prim.start, 1, 1, true);
                                    PointD p2 = prim.GetRayPoint(prim.end, 1, 1, true);
                                    AddSnapPoint(c, l1_x + p1.X, l1_y + p1.Y, snapX, snapY, static_comp_points);
                                    AddSnapPoint(c, l1_x + p2.X, l1_y + p2.Y, snapX, snapY, static_comp_points);
                                }
                            }
                        }
                        if ((snapMode & SnapMode.MidPoint) != 0)
                        {
                            // These four points lie on the horizontal and vertical axes through
                            // the centre, at distance r1 and r2. They use the unscaled radii in
                            // local coordinates. For a centre at (0, 0) with r1 = 4 and r2 = 2,
                            // they are (±4, 0) and (0, ±2).
                            AddSnapPoint(c, l1_x + prim.r1, l1_y, snapX, snapY, static_comp_points);
                            AddSnapPoint(c, l1_x - prim.r1, l1_y, snapX, snapY, static_comp_points);

                            AddSnapPoint(c, l1_x, l1_y + prim.r2, snapX, snapY, static_comp_points);
                            AddSnapPoint(c, l1_x, l1_y - prim.r2, snapX, snapY, static_comp_points);
                        }

                        if ((snapMode & SnapMode.Intersection) != 0)
                        {
                            // A new primitive is built to describe the outline for intersection
                            // tests. Colour, line style and width play no geometric part in this.
                            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive shape = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                            PointD p = ToCircuitPoint(c, l1_x, l1_y, -5);
                            // Equal scaled radii give a circle or a circular arc. Otherwise the
                            // outline is an ellipse or an elliptical arc. The full-or-partial test
                            // matches the one used for endpoints.
                            if (FTCompare.AreEqual(prim.r1 * c.GraphProps.scale_x, prim.r2 * c.GraphProps.scale_y))
                            {
                                if ((FTCompare.AreEqual(prim.end - prim.start, 360)) || (FTCompare.AreEqual(prim.end, prim.start)))
                                {
                                    shape.AddCircle(p, prim.r1 * c.GraphProps.scale_x, 1,
                                        Color.Black, Color.Black, LineStyle.STY_STDLINE, true);
                                }
                                else
                                {
                                    shape.AddArc(p, prim.r1 * c.GraphProps.scale_x, prim.start, prim.end, 1,
                                        Color.Black, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, true);
                                }
                            }
                            else
                            {
                                if ((FTCompare.AreEqual(prim.end - prim.start, 360)) || (FTCompare.AreEqual(prim.end, prim.start)))
                                {
                                    // The ellipse's orientation is the sum of the primitive's
                                    // _f36d5_ value and the component's rotation.
                                    shape.AddEllipse(p, prim.r1 * c.GraphProps.scale_x, prim.r2 * c.GraphProps.scale_y,
                                        prim._f36d5_ + c.GraphProps.rotation, 1,
                                        Color.Black, Color.Black, LineStyle.STY_STDLINE, true);
                                }
                                else
                                {
                                    // The start and end angles are passed through
                                    // FTMath.EllipseAngle with absolute scale factors, so a
                                    // negative scale does not reach that call with its sign.
                                    double new_start = FTMath.EllipseAngle(prim.start, Math.Abs(c.GraphProps.scale_x), Math.Abs(c.GraphProps.scale_y));
                                    double new_end = FTMath.EllipseAngle(prim.end, Math.Abs(c.GraphProps.scale_x), Math.Abs(c.GraphProps.scale_y));
                                    shape.AddEllipseArc(p, prim.r1 * c.GraphProps.scale_x, prim.r2 * c.GraphProps.scale_y,
                                        new_start, new_end,
                                        prim._f36d5_ + c.GraphProps.rotation, 1,
                                        Color.Black, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, true);
                                }
                            }
                            // Each circle-like primitive adds exactly one shape, and only when
                            // Intersection is set.
                            intersectionShapes.Add(shape);
                        }
                        break;
                    }
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Rectangle:
                // A Text primitive is handled as the axis-aligned box given by its two corner
                // points.
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Text:
                    // The four edges run (x1, y1) to (x1, y2) to (x2, y2) to (x2, y1) and back to
                    // (x1, y1), which closes the box.
                    if ((snapMode & SnapMode.Intersection) != 0)
                    {
                        //l1_x l1_y l2_x l2_y
                        AddIntersectionLine(c, l1_x, l1_y, l1_x, l2_y, intersectionShapes);
                        AddIntersectionLine(c, l1_x, l2_y, l2_x, l2_y, intersectionShapes);
                        AddIntersectionLine(c, l2_x, l2_y, l2_x, l1_y, intersectionShapes);
                        AddIntersectionLine(c, l2_x, l1_y, l1_x, l1_y, intersectionShapes);
                    }
                    // The given corners and the two opposite corners are added, so all four
                    // corners of the box are covered.
                    if ((snapMode & SnapMode.EndPoint) != 0)
                    {
                        AddSnapPoint(c, l1_x, l1_y, snapX, snapY, static_comp_points);
                        AddSnapPoint(c, l2_x, l2_y, snapX, snapY, static_comp_points);
                        AddSnapPoint(c, l1_x, l2_y, snapX, snapY, static_comp_points);
                        AddSnapPoint(c, l2_x, l1_y, snapX, snapY, static_comp_points);
                    }
                    if ((snapMode & SnapMode.MidPoint) != 0)
                    {
                        // These are the middles of the four edges. For corners (0, 0) and (10, 6),
                        // they are (5, 0), (10, 3), (5, 6) and (0, 3).
                        AddSnapPoint(c, (l1_x + l2_x) / 2, l1_y, snapX, snapY, static_comp_points);
                        AddSnapPoint(c, l2_x, (l1_y + l2_y) / 2, snapX, snapY, static_comp_points);
                        AddSnapPoint(c, (l1_x + l2_x) / 2, l2_y, snapX, snapY, static_comp_points);
                        AddSnapPoint(c, l1_x, (l1_y + l2_y) / 2, snapX, snapY, static_comp_points);
                    }
                    if ((snapMode & SnapMode.Center) != 0)
                    {
                        // For corners (0, 0) and (10, 6), the centre is (5, 3).
                        AddSnapPoint(c, (l1_x + l2_x) / 2, (l1_y + l2_y) / 2, snapX, snapY, static_comp_points);
                    }
                    break;
                // Primitive types not listed above add no snap points or intersection shapes.
                default:
                    break;
            }
        }

    }
}
