/*
 * Triangulates a simple polygon by ear clipping. Process orders the vertex indices
 * counterclockwise using the signed area from Area, then walks consecutive index triples and asks
 * Snip whether the middle vertex is a convex ear with no other remaining vertex inside it, which
 * InsideTriangle tests. Each accepted ear is appended to the output as three points, and its
 * middle index is removed from the working index array. This repeats until only two indices
 * remain.
 */
using System.Collections.Generic;

namespace GalriVia
{
    /// <summary>
    /// 凹形状多角形の三角形分割を行うクラス。
    /// パスのプロパティ「封筒回転方向」はサポートしていない。
    /// </summary>
    class FTCompatibleTriangulate
    {
        /// <summary>
        /// 凹形状多角形を分割して凸型多角形リストを作成する
        /// </summary>
        /// <returns>true：成功/false：失敗</returns>
        public static bool Process(List<PolygonPoint2D> contour, out List<PolygonPoint2D> result)
        {
            result = new List<PolygonPoint2D>();
            int n = contour.Count;
            if (n < 3)
            {
                return false;
            }
            
            // V holds indices into contour in counterclockwise order, so Snip can treat a negative
            // cross product as a reflex corner. A positive area means the input is already
            // counterclockwise; otherwise the order is reversed, e.g. for n = 4, V = {3, 2, 1, 0}.
            int[] V = new int[n];
            if (0.0 < Area(contour))
            {
                for (int v = 0; v < n; v++)
                {
                    V[v] = v;
                }
            }
            else
            {
                for (int v = 0; v < n; v++)
                {
                    V[v] = (n - 1) - v;
                }
            }

            int nv = n;
            // count counts down on every triple tried and is reset to 2 * nv after each clip. If
            // two full passes find no ear, the method returns false with result holding only the
            // triangles clipped so far.
            int count = 2 * nv;
            int numTriangles = 0;
            int m = nv - 1;
            while (nv > 2)
            {
                if (0 >= (count--))
                {
                    return false;
                }
                // u, m and w are three consecutive positions in V that wrap to 0 at nv. For
                // example, with nv = 4 and m = 3, u becomes 3, m wraps to 0 and w becomes 1.
                int u = m;
                if (nv <= u)
                {
                    u = 0;
                }
                m = u + 1;
                if (nv <= m)
                {
                    m = 0;
                }
                int w = m + 1;
                if (nv <= w)
                {
                    w = 0;
                }

                if (Snip(contour, u, m, w, nv, V))
                {
                    int a = V[u];
                    int b = V[m];
                    int c = V[w];

                    result.Add(contour[a]);
                    result.Add(contour[b]);
                    result.Add(contour[c]);

                    numTriangles++;

                    int s;
                    int t;
                    // Removing the clipped middle vertex shifts the tail of V left by one. m then
                    // points at the vertex that followed it, so the next triple starts right after
                    // the clipped ear.
                    for (s = m, t = m + 1; t < nv; s++, t++)
                    {
                        V[s] = V[t];
                    }
                    nv--;
                    count = 2 * nv;
                }
            }

            return true;
        }
        
        private static double Area(List<PolygonPoint2D> contour)
        {
            int n = contour.Count;

            double A = 0.0;

            for (int p = n - 1, q = 0; q < n; p = q++)
            {
                // Shoelace formula: sums the cross product of each edge from p to q, starting with
                // the closing edge from the last point to the first. Half the sum is the signed
                // area, positive for counterclockwise order with y pointing up.
                A += contour[p].GetX() * contour[q].GetY() - contour[q].GetX() * contour[p].GetY();
            }

            return A * 0.5;
        }

        /// <summary>
        /// 三角形ABCの内部にPが入っているか？
        /// 頂点と一致するとfalse
        /// </summary>
        private static bool InsideTriangle(double Ax, double Ay,
                                      double Bx, double By,
                                      double Cx, double Cy,
                                      double Px, double Py)
        {
            // A point that coincides with a corner does not count as inside, so a duplicate of an
            // ear vertex elsewhere in the contour does not block the clip.
            if (Ax == Px && Ay == Py || Bx == Px && By == Py || Cx == Px && Cy == Py)
            {
                return false;
            }

            double ax = Cx - Bx;
            double ay = Cy - By;
            double bx = Ax - Cx;
            double by = Ay - Cy;
            double cx = Bx - Ax;
            double cy = By - Ay;
            double apx = Px - Ax;
            double apy = Py - Ay;
            double bpx = Px - Bx;
            double bpy = Py - By;
            double cpx = Px - Cx;
            double cpy = Py - Cy;

            // Each z is the cross product of one edge (B to C, A to B, C to A) with the vector
            // from that edge's start to P. All three non-negative means P lies inside or on the
            // boundary of a counterclockwise triangle.
            double zAY = ax * bpy - ay * bpx;
            double zBX = cx * apy - cy * apx;
            double zCY = bx * cpy - by * cpx;

            return zAY >= 0.0 && zCY >= 0.0 && zBX >= 0.0;
        }

        /// <summary>
        /// 辺Uから三角形の生成が可能かどうかチェック
        /// </summary>
        private static bool Snip(List<PolygonPoint2D> contour, int u, int v, int w, int n, int[] V)
        {
            double Ax = contour[V[u]].GetX();
            double Ay = contour[V[u]].GetY();
            double Bx = contour[V[v]].GetX();
            double By = contour[V[v]].GetY();
            double Cx = contour[V[w]].GetX();
            double Cy = contour[V[w]].GetY();

            // A negative cross product of AB and AC is a clockwise turn at B, a reflex corner in
            // counterclockwise order that cannot be an ear. A zero value (collinear points) is
            // still accepted.
            if ((Bx - Ax) * (Cy - Ay) - (By - Ay) * (Cx - Ax) < 0.0)
            {
                return false;
            }
            else
            {
                // Only the n positions still present in V are tested, so already clipped vertices
                // no longer block later ears.
                for (int p = 0; p < n; ++p)
                {
                    if (p != u && p != v && p != w)
                    {
                        double Px = contour[V[p]].GetX();
                        double Py = contour[V[p]].GetY();
                        if (InsideTriangle(Ax, Ay, Bx, By, Cx, Cy, Px, Py))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }
    }
}
