using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GalriVia
{
    public partial class FTConnector
    {
        /// <summary>
        /// Moves the bends of this connector's line off the obstacles. The line's points are
        /// relative to this connector's centre (as LineCost reads them). The search is OptimizeRoute
        /// over the absolute points with the end points fixed; it gets the obstacles sorted by each
        /// edge for the Free* helpers and spread over the 16 x 16 grid FlagGridCells reads (cell
        /// index column * 16 + row, 2500 units a cell, padded by 2; each cell's list ends with an
        /// all-zero rectangle). The best route replaces the line's points only when it is cheaper.
        /// </summary>
        public unsafe void MoveBendsOffObstacles(SetStatusTextDelegate statusCallback, List<RectangleD> obstacles)
        {
            FTLine route = this.line;
            if (route == null || route.GraphProps.point == null || route.GraphProps.point.Count < 3 || obstacles == null || obstacles.Count == 0)
                return;
            List<PointD> rel = route.GraphProps.point;
            PointD origin = this.Center;
            int n = rel.Count, m = obstacles.Count, cells = 16 * 16;
            PointD[] points = new PointD[n];
            for (int i = 0; i < n; i++)
                points[i] = new PointD(origin.X + rel[i].X, origin.Y + rel[i].Y);
            RectangleD[] rects = obstacles.ToArray();
            RectangleD[] left = (RectangleD[])rects.Clone(); Array.Sort(left, new LeftComparer());
            RectangleD[] right = (RectangleD[])rects.Clone(); Array.Sort(right, new RightComparer());
            RectangleD[] top = (RectangleD[])rects.Clone(); Array.Sort(top, new TopComparer());
            RectangleD[] bottom = (RectangleD[])rects.Clone(); Array.Sort(bottom, new BottomComparer());
            RectangleD*[] grid = new RectangleD*[cells];
            List<GCHandle> pins = new List<GCHandle>();
            try
            {
                int cell = 0;
                for (int col = 0; col < 16; col++)
                {
                    for (int row = 0; row < 16; row++, cell++)
                    {
                        double cx = col * 2500 - 2, cy = row * 2500 - 2, cw = 2504, ch = 2504;
                        List<RectangleD> in_cell = new List<RectangleD>();
                        foreach (RectangleD r in rects)
                            if (r.X < cx + cw && r.X + r.Width > cx && r.Y < cy + ch && r.Y + r.Height > cy)
                                in_cell.Add(r);
                        if (in_cell.Count == 0)
                            continue;
                        in_cell.Add(new RectangleD(0, 0, 0, 0));
                        GCHandle pin = GCHandle.Alloc(in_cell.ToArray(), GCHandleType.Pinned);
                        pins.Add(pin);
                        grid[cell] = (RectangleD*)pin.AddrOfPinnedObject();
                    }
                }
                PointD[] best = new PointD[n];
                fixed (PointD* p_points = points, p_best = best)
                fixed (RectangleD* p_rects = rects, p_left = left, p_right = right, p_top = top, p_bottom = bottom)
                fixed (RectangleD** p_grid = grid)
                {
                    double cost = LineCost(p_points, n, p_rects, m);
                    double best_res = double.MaxValue;
                    OptimizeRoute(p_points, n, 1, p_rects, m, 0, new HashCache(10000), true, ref best_res, p_best,
                        cost, ArrayHash(p_points, n), p_grid, p_left, p_right, m, p_top, p_bottom, m);
                    if (best_res < cost)
                    {
                        List<PointD> moved = new List<PointD>(n);
                        for (int i = 0; i < n; i++)
                            moved.Add(new PointD(best[i].X - origin.X, best[i].Y - origin.Y));
                        route.GraphProps.point = moved;
                    }
                }
            }
            finally
            {
                foreach (GCHandle pin in pins)
                    pin.Free();
            }
        }
    }
}
