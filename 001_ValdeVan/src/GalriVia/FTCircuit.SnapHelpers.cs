using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace GalriVia
{
    // Snap helpers of FTCircuit that the snapping code (FTCircuit.SnapPoints.cs, FTCircuit.SnapComponents.cs) calls and
    // no piece declared. Points given to them are relative to the centre of a component, as its
    // primitives are; they are scaled by the component's scales, turned by its rotation and moved
    // to its centre, the same transform FTConnector.ComputeOrigin applies to connectors.
    public partial class FTCircuit
    {
        /// <summary>Scale applied to the drawing (1: unscaled).</summary>
        public double basic_unit = 1.0;

        /// <summary>
        /// The drawing coordinates of the point (x, y) of component c, moved by (shift, shift);
        /// the snap tables use a shift of -5, the frame of connector origins.
        /// </summary>
        private static PointD ToCircuitPoint(FTComponent c, double x, double y, double shift)
        {
            double sx = x * c.GraphProps._f247_;
            double sy = y * c.GraphProps._f248_;
            double rot = c.GraphProps.rotation;
            PointD center = c.GraphProps.center;
            return new PointD(center.X + FTObject.RotX(1, rot, sx, sy) + shift,
                              center.Y + FTObject.RotX(0, rot, sx, sy) + shift);
        }

        /// <summary>Adds the point (x, y) of component c to the snap targets.</summary>
        private static void AddSnapPoint(FTComponent c, double x, double y, Dictionary<int, bool> snapX, Dictionary<int, bool> snapY, Dictionary<PointD, bool> static_comp_points)
        {
            AddSnapTargetPoint(snapX, snapY, static_comp_points, ToCircuitPoint(c, x, y, 0.0));
        }

        private static void _f2f98_(FTComponent c, double x, double y, Dictionary<int, bool> snapX, Dictionary<int, bool> snapY, Dictionary<PointD, bool> static_comp_points)
        {
            AddSnapPoint(c, x, y, snapX, snapY, static_comp_points);
        }

        /// <summary>
        /// Adds the segment (x1, y1)-(x2, y2) of component c, in the shifted frame of the snap
        /// tables, to the outlines searched for crossings.
        /// </summary>
        private static void AddIntersectionLine(FTComponent c, double x1, double y1, double x2, double y2, List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> intersectionShapes)
        {
            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive line = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
            line.AddLine(ToCircuitPoint(c, x1, y1, -5.0), ToCircuitPoint(c, x2, y2, -5.0), 1.0, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
            intersectionShapes.Add(line);
        }

        private void _f2f9b_(SnapMode snapMode, Dictionary<int, bool> snapX, Dictionary<int, bool> snapY, Dictionary<PointD, bool> static_comp_points, List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> intersectionShapes, FTComponent c, FTComponent.ComponentGraphics.LayerInfo l, FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim)
        {
            CollectPrimitiveSnapPoints(snapMode, snapX, snapY, static_comp_points, intersectionShapes, c, l, prim);
        }

        /// <summary>
        /// Offers the nearest grid crossing to point p: on each axis the distance to the nearest
        /// multiple of grid_step (in the 1/10000 units of the snap search) replaces the best one
        /// found so far when it is smaller. on_good_point is set when p already lies on the grid.
        /// A grid step of 0 or less offers nothing.
        /// </summary>
        private static void OfferGridPoint(PointD p, double grid_step, ref double ari, ref double ari2, ref double grid_system, ref double grid_system_y, ref bool on_good_point)
        {
            if (grid_step <= 0)
                return;
            double dx = (p.X - Math.Round(p.X / grid_step) * grid_step) * 10000;
            double dy = (p.Y - Math.Round(p.Y / grid_step) * grid_step) * 10000;
            if (Math.Abs(dx) < grid_system)
            {
                grid_system = Math.Abs(dx);
                ari = dx;
            }
            if (Math.Abs(dy) < grid_system_y)
            {
                grid_system_y = Math.Abs(dy);
                ari2 = dy;
            }
            if (Math.Abs(dx) < 1 && Math.Abs(dy) < 1)
                on_good_point = true;
        }

        /// <summary>
        /// Offers the point (x, y) of a moving component c, moved by the current offset, both to the
        /// target keys garr/garry (in their shifted frame) and to the grid.
        /// </summary>
        private static void OfferMovingPoint(FTComponent c, double x, double y, double offset_x, double offset_y, double grid_step, ArrayList garr, ArrayList garry, ref double grid_system, ref double grid_system_y, ref double ari, ref double ari2)
        {
            PointD p = ToCircuitPoint(c, x, y, 0.0);
            p.Offset(offset_x, offset_y);
            FindNearestPosition(ref grid_system, ref ari, garr, (int)((p.X - 5) * 10000));
            FindNearestPosition(ref grid_system_y, ref ari2, garry, (int)((p.Y - 5) * 10000));
            bool on_grid = false;
            OfferGridPoint(p, grid_step, ref ari, ref ari2, ref grid_system, ref grid_system_y, ref on_grid);
        }
    }
}
