/*
 * Finds the points where lines drawn from an outside point `from` touch a circle or ellipse
 * primitive, and solves quartic polynomials by damped Newton iteration. GetTangentPoint applies
 * the gated rotation, scale and offset to move the query point, and for ellipses both points, into
 * the primitive's frame. It then solves the tangent condition in closed form relative to the
 * centre. Each of the two tangent points is passed to _f377b_, and only those it accepts are added
 * to the caller's candidates list. The tangent nearer the query point is returned through
 * hit_point. NewtonRoot keeps no state of its own and runs separately from the tangent search.
 */
using System;
using System.Collections.Generic;

namespace GalriVia
{
    public partial class FTComponent
    {
        public partial class ComponentGraphics
        {
            public partial class LayerInfo
            {
                public partial struct LayerPrimitive
                {
                    /// <summary>
                    /// Returns true and sets hit_point when `from` is not inside a circle (kinds 5,
                    /// 6) or ellipse (kinds 7, 8). Both tangent points are solved, and each is
                    /// appended to candidates only when _f377b_ returns true and its reported hit
                    /// point matches the tangent under FTCompare._f3bf1_. hit_point ends as the
                    /// tangent closer to `point`. Returns false with a default hit_point for any
                    /// other kind, for `from` at the centre, or for `from` inside the shape.
                    /// candidates must be non-null whenever a tangent is found.
                    /// </summary>
                    public bool GetTangentPoint(PointD point, PointD from, PointD pref, double rotation, double offsetX, double offsetY, double scaleX, double scaleY, bool check_outside, out PointD hit_point, List<PointD> candidates, int index, double tolerance, ExtentOptions options)
                    {
                        double px = point.X;
                        double py = point.Y;
                        double refX = pref.X;
                        double refY = pref.Y;
                        // Each transform part is dropped unless its flag is set: _f37cf_ for
                        // rotation, _f37ce_ for scale, _f37d0_ for offset. Only these locals are
                        // gated; the raw rotation, offsets and scales still go to _f377b_ together
                        // with options.
                        double angle = options._f37cf_ ? rotation : 0d;
                        double sx = options._f37ce_ ? scaleX : 1d;
                        double sy = options._f37ce_ ? scaleY : 1d;
                        double ox = options._f37d0_ ? offsetX : 0d;
                        double oy = options._f37d0_ ? offsetY : 0d;

                        // The primitive's own type field picks the branch; kinds 5 and 6 share the
                        // circle code, and 7 and 8 share the ellipse code.
                        int kind = (int)type;
                        if (kind == 5 || kind == 6)
                        {
                            // circle
                            if ((int)(angle * _f3600_) != 0)
                            {
                                // The query point goes through FTObject._f3595_ with −angle
                                // relative to refX+ox, refY+oy; selector 1 yields the new X and 0
                                // the new Y. The block is skipped when angle times _f3600_
                                // truncates to zero. Only px, py change here; `from` is left as
                                // passed.
                                double rx = FTObject._f3595_(1, -angle, px - refX - ox, py - refY - oy) + refX + ox;
                                double ry = FTObject._f3595_(0, -angle, px - refX - ox, py - refY - oy) + refY + oy;
                                px = rx;
                                py = ry;
                            }
                            // The centre is the reference point plus the scaled local centre plus
                            // the offset. The radius scales by sx alone, so unequal scales still
                            // give a circle.
                            double cx = refX + x1 * sx + ox;
                            double cy = refY + y1 * sy + oy;
                            double radius = r1 * sx;
                            // The tangent maths runs in coordinates relative to the centre, so
                            // every solved point gets cx, cy added back before it is tested or
                            // returned.
                            PointD rel = new PointD(from.X - cx, from.Y - cy);
                            double dx = rel.X;
                            double dy = rel.Y;
                            // With dy at zero the general formula would divide by dy, so this
                            // branch handles that case separately. If dx is also zero, `from` is
                            // the centre, no tangent exists, and the method falls through to
                            // false.
                            if (FTCompare._f3bf1_(dy, 0f))
                            {
                                if (!FTCompare._f3bf1_(dx, 0f))
                                {
                                    // A tangent point satisfies x·dx = r², so x = r²/dx and y =
                                    // ±sqrt(r² − x²). Example: r = 2, dx = 4 gives tx = 1, t = 3,
                                    // h ≈ 1.732, so the tangents are (1, ±1.732) relative to the
                                    // centre. t is negative when |dx| < r, which happens only when
                                    // `from` is inside.
                                    double tx = radius * radius / dx;
                                    double t = radius * radius - tx * tx;
                                    if (t >= 0d)
                                    {
                                        // When t matches zero under _f3bf1_, `from` sits on the
                                        // circle and both tangents collapse to the same point on
                                        // the axis.
                                        double h = FTCompare._f3bf1_(t, 0f) ? 0d : Math.Sqrt(t);
                                        double tyA = h;
                                        double tyB = -h;
                                        bool outside;
                                        int segment;
                                        PointD tangent = new PointD(tx + cx, tyA + cy);
                                        // The out values outside and segment are discarded, and
                                        // hit_point is overwritten before returning. Only the
                                        // acceptance test decides what enters candidates.
                                        if (_f377b_(tangent, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out outside, out segment, tolerance, options) && FTCompare._f3bf1_(hit_point, tangent))
                                        {
                                            candidates.Add(tangent);
                                        }
                                        tangent = new PointD(tx + cx, tyB + cy);
                                        if (_f377b_(tangent, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out outside, out segment, tolerance, options) && FTCompare._f3bf1_(hit_point, tangent))
                                        {
                                            candidates.Add(tangent);
                                        }
                                        // Of the two tangents, the one nearer the query point
                                        // wins. On a tie, the first (+h) tangent is kept.
                                        if (FTCompare.Distance(new PointD(px, py), new PointD(tx + cx, tyB + cy)) < FTCompare.Distance(new PointD(px, py), new PointD(tx + cx, tyA + cy)))
                                        {
                                            tyA = tyB;
                                        }
                                        hit_point = new PointD(tx + cx, tyA + cy);
                                        return true;
                                    }
                                }
                            }
                            else
                            {
                                // Tangent points satisfy x·dx + y·dy = r² and x² + y² = r².
                                // Substituting y = (r² − x·dx)/dy gives a quadratic in x. Its
                                // reduced discriminant equals r²·disc, and disc = dy²·(dx² + dy² −
                                // r²), so disc is negative exactly when `from` lies inside the
                                // circle.
                                double disc = -radius * radius * dy * dy + dy * dy * dy * dy + dx * dx * dy * dy;
                                if (disc >= 0d)
                                {
                                    // root is 2·sqrt(disc), matching the 2 in the denominators
                                    // below. A disc matching zero yields one double root for
                                    // `from` on the circle.
                                    double root = FTCompare._f3bf1_(disc, 0f) ? 0d : 2d * Math.Sqrt(disc);
                                    // Example: r = 1 with `from` at (0, 2) relative to the centre.
                                    // Then disc = 12, root ≈ 6.928, ax ≈ −0.866, ay = 0.5, bx ≈
                                    // 0.866, by = 0.5: the two tangent points seen from above.
                                    double ax = radius * (2d * dx * radius - root) / (2d * (dy * dy + dx * dx));
                                    double ay = (radius * radius - ax * dx) / dy;
                                    double bx = radius * (2d * dx * radius + root) / (2d * (dy * dy + dx * dx));
                                    double by = (radius * radius - bx * dx) / dy;
                                    PointD tangent = new PointD(ax + cx, ay + cy);
                                    bool outside;
                                    int segment;
                                    if (_f377b_(tangent, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out outside, out segment, tolerance, options) && FTCompare._f3bf1_(hit_point, tangent))
                                    {
                                        candidates.Add(tangent);
                                    }
                                    tangent = new PointD(bx + cx, by + cy);
                                    if (_f377b_(tangent, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out outside, out segment, tolerance, options) && FTCompare._f3bf1_(hit_point, tangent))
                                    {
                                        candidates.Add(tangent);
                                    }
                                    if (FTCompare.Distance(new PointD(px, py), new PointD(bx + cx, by + cy)) < FTCompare.Distance(new PointD(px, py), new PointD(ax + cx, ay + cy)))
                                    {
                                        ax = bx;
                                        ay = by;
                                    }
                                    hit_point = new PointD(ax + cx, ay + cy);
                                    return true;
                                }
                            }
                        }
                        else if (kind == 7 || kind == 8)
                        {
                            // ellipse
                            if ((int)(angle * _f3600_) != 0)
                            {
                                // Same handling of the query point as in the circle branch, gated
                                // the same way on angle times _f3600_.
                                double rx = FTObject._f3595_(1, -angle, px - refX - ox, py - refY - oy) + refX + ox;
                                double ry = FTObject._f3595_(0, -angle, px - refX - ox, py - refY - oy) + refY + oy;
                                px = rx;
                                py = ry;
                            }
                            // When the ellipse's own _f36d5_ is non-negligible, both the query
                            // point and `from` go through _f3595_ with −_f36d5_ relative to
                            // refX+x1+ox, refY+y1+oy. The tangent solve below can then use axes
                            // along X and Y. Every solved point is later passed through _f3595_
                            // with +_f36d5_ before the centre is added.
                            if ((int)(_f36d5_ * _f3600_) != 0)
                            {
                                double rx = FTObject._f3595_(1, -_f36d5_, px - refX - x1 - ox, py - refY - y1 - oy) + refX + x1 + ox;
                                double ry = FTObject._f3595_(0, -_f36d5_, px - refX - x1 - ox, py - refY - y1 - oy) + refY + y1 + oy;
                                px = rx;
                                py = ry;
                                double fx = FTObject._f3595_(1, -_f36d5_, from.X - refX - x1 - ox, from.Y - refY - y1 - oy) + refX + x1 + ox;
                                double fy = FTObject._f3595_(0, -_f36d5_, from.X - refX - x1 - ox, from.Y - refY - y1 - oy) + refY + y1 + oy;
                                from.X = fx;
                                from.Y = fy;
                            }
                            double cx = refX + x1 * sx + ox;
                            double cy = refY + y1 * sy + oy;
                            // semiA is the X semi-axis r1 scaled by sx; semiB is the Y semi-axis
                            // r2 scaled by sy.
                            double semiA = r1 * sx;
                            double semiB = r2 * sy;
                            PointD rel = new PointD(from.X - cx, from.Y - cy);
                            double dx = rel.X;
                            double dy = rel.Y;
                            if (FTCompare._f3bf1_(dy, 0f))
                            {
                                if (!FTCompare._f3bf1_(dx, 0f))
                                {
                                    // The tangent condition x·dx/a² = 1 gives x = a²/dx, and the
                                    // ellipse equation gives y = ±b·sqrt(dx² − a²)/dx. Example: a
                                    // = 2, b = 1, dx = 4 gives tx = 1, t = 12, h ≈ 0.866, and 1/4
                                    // + 0.866² ≈ 1. A negative dx flips the sign of h, which only
                                    // swaps the two candidates.
                                    double tx = semiA * semiA / dx;
                                    double t = -semiA * semiA + dx * dx;
                                    if (t >= 0d)
                                    {
                                        double h = FTCompare._f3bf1_(t, 0f) ? 0d : semiB * Math.Sqrt(t) / dx;
                                        double tyA = h;
                                        double tyB = -h;
                                        double candAx = tx;
                                        double candAy = tyA;
                                        double candBx = tx;
                                        double candBy = tyB;
                                        // Only the cand copies go back through _f3595_ for the
                                        // _f377b_ test. tx, tyA and tyB stay in the solve frame
                                        // for the distance comparison that follows.
                                        if ((int)(_f36d5_ * _f3600_) != 0)
                                        {
                                            double rx = FTObject._f3595_(1, _f36d5_, candAx, candAy);
                                            double ry = FTObject._f3595_(0, _f36d5_, candAx, candAy);
                                            candAx = rx;
                                            candAy = ry;
                                        }
                                        PointD tangent = new PointD(candAx + cx, candAy + cy);
                                        bool outside;
                                        int segment;
                                        if (_f377b_(tangent, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out outside, out segment, tolerance, options) && FTCompare._f3bf1_(hit_point, tangent))
                                        {
                                            candidates.Add(tangent);
                                        }
                                        if ((int)(_f36d5_ * _f3600_) != 0)
                                        {
                                            double rx = FTObject._f3595_(1, _f36d5_, candBx, candBy);
                                            double ry = FTObject._f3595_(0, _f36d5_, candBx, candBy);
                                            candBx = rx;
                                            candBy = ry;
                                        }
                                        tangent = new PointD(candBx + cx, candBy + cy);
                                        if (_f377b_(tangent, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out outside, out segment, tolerance, options) && FTCompare._f3bf1_(hit_point, tangent))
                                        {
                                            candidates.Add(tangent);
                                        }
                                        // This comparison stays in the solve frame, since px, py
                                        // were moved into it above. The winner is moved back by
                                        // +_f36d5_ just below.
                                        if (FTCompare.Distance(new PointD(px, py), new PointD(tx + cx, tyB + cy)) < FTCompare.Distance(new PointD(px, py), new PointD(tx + cx, tyA + cy)))
                                        {
                                            tyA = tyB;
                                        }
                                        if ((int)(_f36d5_ * _f3600_) != 0)
                                        {
                                            double rx = FTObject._f3595_(1, _f36d5_, tx, tyA);
                                            double ry = FTObject._f3595_(0, _f36d5_, tx, tyA);
                                            tx = rx;
                                            tyA = ry;
                                        }
                                        hit_point = new PointD(tx + cx, tyA + cy);
                                        return true;
                                    }
                                }
                            }
                            else
                            {
                                // The tangent line x·dx/a² + y·dy/b² = 1 meets the ellipse in a
                                // quadratic in x. Here disc = a²b²dy²·(dx²/a² + dy²/b² − 1), so it
                                // is negative exactly when `from` lies inside the ellipse.
                                double disc = -semiA * semiA * dy * dy * semiB * semiB + semiA * semiA * dy * dy * dy * dy + semiB * semiB * dx * dx * dy * dy;
                                if (disc >= 0d)
                                {
                                    double root = FTCompare._f3bf1_(disc, 0f) ? 0d : 2d * Math.Sqrt(disc);
                                    // With a = b = r this reduces to the circle formula. ax and bx
                                    // are the two quadratic roots, ordered by the sign in front of
                                    // root.
                                    double ax = semiA * semiA * (2d * semiB * semiB * dx - root) / (2d * (semiA * semiA * dy * dy + semiB * semiB * dx * dx));
                                    // Each y is recovered from the tangent-line equation, which is
                                    // why this branch needs dy to be nonzero.
                                    double ay = semiB * semiB * (1d - ax * dx / (semiA * semiA)) / dy;
                                    double bx = semiA * semiA * (2d * semiB * semiB * dx + root) / (2d * (semiA * semiA * dy * dy + semiB * semiB * dx * dx));
                                    double by = semiB * semiB * (1d - bx * dx / (semiA * semiA)) / dy;
                                    double candAx = ax;
                                    double candAy = ay;
                                    double candBx = bx;
                                    double candBy = by;
                                    if ((int)(_f36d5_ * _f3600_) != 0)
                                    {
                                        double rx = FTObject._f3595_(1, _f36d5_, candAx, candAy);
                                        double ry = FTObject._f3595_(0, _f36d5_, candAx, candAy);
                                        candAx = rx;
                                        candAy = ry;
                                    }
                                    PointD tangent = new PointD(candAx + cx, candAy + cy);
                                    bool outside;
                                    int segment;
                                    if (_f377b_(tangent, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out outside, out segment, tolerance, options) && FTCompare._f3bf1_(hit_point, tangent))
                                    {
                                        candidates.Add(tangent);
                                    }
                                    if ((int)(_f36d5_ * _f3600_) != 0)
                                    {
                                        double rx = FTObject._f3595_(1, _f36d5_, candBx, candBy);
                                        double ry = FTObject._f3595_(0, _f36d5_, candBx, candBy);
                                        candBx = rx;
                                        candBy = ry;
                                    }
                                    tangent = new PointD(candBx + cx, candBy + cy);
                                    if (_f377b_(tangent, pref, rotation, offsetX, offsetY, scaleX, scaleY, check_outside, out hit_point, out outside, out segment, tolerance, options) && FTCompare._f3bf1_(hit_point, tangent))
                                    {
                                        candidates.Add(tangent);
                                    }
                                    // The nearer point is chosen from the unmoved ax, ay and bx,
                                    // by, which are in the same frame as px, py; the candidate
                                    // copies moved for the filter are not used here.
                                    if (FTCompare.Distance(new PointD(px, py), new PointD(bx + cx, by + cy)) < FTCompare.Distance(new PointD(px, py), new PointD(ax + cx, ay + cy)))
                                    {
                                        ax = bx;
                                        ay = by;
                                    }
                                    if ((int)(_f36d5_ * _f3600_) != 0)
                                    {
                                        double rx = FTObject._f3595_(1, _f36d5_, ax, ay);
                                        double ry = FTObject._f3595_(0, _f36d5_, ax, ay);
                                        ax = rx;
                                        ay = ry;
                                    }
                                    // The centre is added only after the chosen point has been
                                    // moved back, so hit_point is in the caller's frame.
                                    hit_point = new PointD(ax + cx, ay + cy);
                                    return true;
                                }
                            }
                        }
                        // Reached for kinds other than 5–8, for `from` at the centre, and for
                        // `from` strictly inside the shape.
                        hit_point = default(PointD);
                        return false;
                    }

                    /// <summary>
                    /// Damped Newton iteration for a root of a4x⁴ + a3x³ + a2x² + a1x + a0 starting
                    /// at x. Each step subtracts relax times value over derivative; a relax of 1
                    /// gives plain Newton. iterations is the step limit on input. On convergence it
                    /// is set to the index of the step that met epsilon (0 if the start already
                    /// did); otherwise it is left unchanged. The last x is returned either way. A
                    /// zero derivative gives an infinite or NaN x.
                    /// </summary>
                    private double NewtonRoot(double x, double a4, double a3, double a2, double a1, double a0, double relax, ref int iterations, double epsilon)
                    {
                        // Derivative coefficients are computed once, outside the loop.
                        double d4 = 4d * a4;
                        double d3 = 3d * a3;
                        double d2 = 2d * a2;
                        for (int i = 0; i < iterations; i++)
                        {
                            // Horner form evaluates the quartic with four multiplications; the
                            // derivative below uses the same scheme.
                            double value = x * (x * (x * (a4 * x + a3) + a2) + a1) + a0;
                            if (Math.Abs(value) < epsilon)
                            {
                                iterations = i;
                                break;
                            }
                            // Example with x² − 2 (a2 = 1, a0 = −2), x = 1, relax = 1: value −1
                            // and derivative 2 give x = 1.5. Next, value 0.25 and derivative 3
                            // give x ≈ 1.4167.
                            x -= relax * value / (x * (x * (d4 * x + d3) + d2) + a1);
                        }
                        return x;
                    }
                }
            }
        }
    }
}
