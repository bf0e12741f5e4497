/*
 * Numeric and geometry helpers: a Muller-method polynomial root finder, line/line, line/circle and
 * line/ellipse intersection, angle conversions in degrees, and outline points for stadiums,
 * rounded rectangles and ellipses. SolvePolynomial calls FindRoots, which steps with
 * MullerCorrection and EvaluatePolynomial and deflates the polynomial in place inside zreal. Its
 * zero and complex thresholds come from static fields derived from the cached machine epsilon. The
 * intersection methods, AngleBetween and EllipseAngle catch exceptions and return an empty or
 * unchanged result.
 */
using System;

namespace GalriVia
{
	public partial class FTMath
	{
		/// <summary>
		/// Halves eps until 1 + eps rounds to 1, then doubles once, giving the smallest such power
		/// of two (2^-52 for IEEE doubles); the flag caches it after the first call.
		/// </summary>
		private static double MachineEpsilon()
		{
			if (FTMath.epsilonPending)
			{
				FTMath.epsilon = 1.0;
				while (1.0 + FTMath.epsilon > 1.0)
				{
					FTMath.epsilon *= 0.5;
				}
				FTMath.epsilon *= 2.0;
				FTMath.epsilonPending = false;
			}
			return FTMath.epsilon;
		}

		private static double sqrt(double x)
		{
			return Math.Sqrt(x);
		}

		private static double AbsSum(double A, double B)
		{
			return FTMath.abs(A) + FTMath.abs(B);
		}

		private static double abs(double x)
		{
			return Math.Abs(x);
		}

		private static double min(double x, double y)
		{
			return Math.Min(x, y);
		}

		private static double max(double x, double y)
		{
			return Math.Max(x, y);
		}

		private static double pow(double a, double b)
		{
			return Math.Pow(a, b);
		}

		/// <summary>
		/// Horner evaluation of zren*x^(n-iu) + zre[n-1]*x^(n-iu-1) + ... + zre[iu] at x = xre +
		/// i*xim; the leading coefficient is passed separately because FindRoots keeps it outside
		/// zre.
		/// </summary>
		private static void EvaluatePolynomial(int n, int iu, double[] zre, double zren, double xre, double xim, ref double fre, ref double fim)
		{
			fre = zren;
			fim = 0.0;
			if (xim == 0.0)
			{
				int i = n;
				while (i > iu)
				{
					i--;
					fre = fre * xre + zre[i];
				}
				return;
			}
			int j = n;
			while (j > iu)
			{
				j--;
				double previous = fre;
				fre = fre * xre - fim * xim + zre[j];
				fim = previous * xim + xre * fim;
			}
		}

		/// <summary>
		/// Returns the Muller step 2x / (sqrt(b^2 - 4ax) - b) for complex a, b, x, which equals -2x
		/// / (b ± sqrt(...)) with the sign giving the larger denominator, limiting cancellation; a
		/// zero denominator yields a zero step, which ends FindRoots' loop on its step-size test.
		/// </summary>
		private static void MullerCorrection(double ar, double ai, double br, double bi, double xr, double xi, ref double tr, ref double ti)
		{
			double discRe = br * br - bi * bi;
			double discIm = 2.0 * br * bi;
			double partRe = ar * xr - ai * xi;
			double partIm = ar * xi + ai * xr;
			discRe -= 4.0 * partRe;
			discIm -= 4.0 * partIm;
			// Complex square root of the discriminant d: real part sqrt((|d| + Re d)/2), imaginary
			// part sqrt((|d| - Re d)/2) taking the sign of Im d.
			double modulus = FTMath.sqrt(discRe * discRe + discIm * discIm);
			partRe = modulus + discRe;
			if (partRe > 0.0)
			{
				partRe = FTMath.sqrt(partRe * 0.5);
			}
			else
			{
				partRe = 0.0;
			}
			partIm = modulus - discRe;
			if (partIm > 0.0)
			{
				partIm = FTMath.sqrt(partIm * 0.5);
			}
			else
			{
				partIm = 0.0;
			}
			if (discIm < 0.0)
			{
				partIm = -partIm;
			}
			// This is Re(root * conj(b)); when positive the root is negated so that root - b adds
			// magnitudes instead of cancelling.
			modulus = partRe * br + partIm * bi;
			if (modulus > 0.0)
			{
				partRe = -partRe;
				partIm = -partIm;
			}
			discRe = partRe - br;
			discIm = partIm - bi;
			modulus = discRe * discRe + discIm * discIm;
			if (modulus == 0.0)
			{
				tr = 0.0;
				ti = 0.0;
				return;
			}
			tr = 2.0 * (xr * discRe + xi * discIm) / modulus;
			ti = 2.0 * (xi * discRe - xr * discIm) / modulus;
		}

		/// <summary>
		/// Muller root finder for a[n]*x^n + ... + a[0]; a needs n+1 entries and zreal/zimag at
		/// least n. Returns 1 for null arrays, n &lt;= 0 or a zero a[n], 2 when a root needs more
		/// than ITERMAX steps (outputs then partly filled), otherwise 0. Slots below low hold found
		/// roots; slots low..n-1 hold the reduced polynomial, whose leading coefficient is lead.
		/// </summary>
		private static int FindRoots(int n, double[] a, int scaleit, ref double[] zreal, ref double[] zimag, double START, int ITERMAX)
		{
			double eps = FTMath.MachineEpsilon();
			double small = FTMath.tiny;
			double smallRatio = FTMath.sqrtEpsilon;
			if (zreal == null || zimag == null || a == null)
			{
				return 1;
			}
			for (int i = 0; i < n; i++)
			{
				zreal[i] = a[i];
				zimag[i] = 0.0;
			}
			if (n <= 0 || FTMath.abs(a[n]) <= 0.0)
			{
				return 1;
			}
			double scale = 0.0;
			double lead;
			// Scaling divides by |a[n]| (so lead becomes ±1), sets scale to the largest
			// |c_j|^(1/(n-j)), then divides c_k by scale^(n-k), substituting x = scale*y; stored
			// roots are multiplied back by scale. Example: x^2 - 4 gives scale 2, reduced y^2 - 1,
			// roots ±1 stored as ±2.
			if (scaleit != 0)
			{
				double divisor = FTMath.abs(a[n]);
				for (int j = 0; j < n; j++)
				{
					if (zreal[j] != 0.0)
					{
						zreal[j] /= divisor;
						double magnitude = FTMath.pow(FTMath.abs(zreal[j]), 1.0 / (n - j));
						scale = FTMath.max(scale, magnitude);
					}
				}
				lead = a[n] / divisor;
				if (scale != 1.0 && scale != 0.0)
				{
					divisor = 1.0;
					for (int k = n - 1; k >= 0; k--)
					{
						divisor *= scale;
						zreal[k] /= divisor;
					}
				}
			}
			else
			{
				scale = 1.0;
				lead = a[n];
			}
			int low = 0;
			for (;;)
			{
				// A constant term below tiny means zero is a root, so it is stored and the degree
				// drops; once only a linear factor is left, its root -zreal[n-1]/lead is rescaled
				// and written directly.
				while (FTMath.abs(zreal[low]) < small)
				{
					zreal[low] = (zimag[low] = 0.0);
					low++;
					if (low >= n - 1)
					{
						break;
					}
				}
				if (low >= n - 1)
				{
					zreal[n - 1] *= -scale / lead;
					zimag[n - 1] = 0.0;
					return 0;
				}
				double radius;
				// Start points are -radius, +radius and 0, with radius the largest remaining
				// coefficient divided by 128 when scaling, else START; the value at 0 is just
				// zreal[low].
				if (scaleit != 0)
				{
					radius = 0.0;
					for (int m = n - 1; m >= low; m--)
					{
						radius = FTMath.max(radius, FTMath.abs(zreal[m]));
					}
					radius /= 128.0;
				}
				else
				{
					radius = START;
				}
				int iterations = 0;
				double x0re = -radius;
				double x0im = 0.0;
				double x1re = radius;
				double x1im = 0.0;
				double x2re = 0.0;
				double x2im = 0.0;
				double h1re = x1re - x0re;
				double h1im = 0.0;
				double h2re = x2re - x1re;
				double h2im = 0.0;
				double f0re = lead;
				double f0im = 0.0;
				double f1re = f0re;
				double f1im = 0.0;
				int index = n;
				while (index > low)
				{
					f0re = f0re * x0re + zreal[--index];
					f1re = f1re * x1re + zreal[index];
				}
				double f2re = zreal[low];
				double f2im = 0.0;
				double d1re = (f1re - f0re) / h1re;
				double d1im = 0.0;
				do
				{
					// A start value already below tiny makes that point the root without any
					// Muller step.
					if (FTMath.AbsSum(f0re, f0im) < small || FTMath.AbsSum(f1re, f1im) < small)
					{
						if (FTMath.AbsSum(f0re, f0im) < small)
						{
							x1re = x0re;
							x1im = x0im;
							f1re = f0re;
							f1im = f0im;
						}
						x2re = x1re;
						x2im = x1im;
						f2re = f1re;
						f2im = f1im;
						break;
					}
					// d2 = (f2 - f1)/h2 and second = (d2 - d1)/(h1 + h2) are the divided
					// differences of the three points, and slope = h2*second + d2 is the
					// parabola's derivative at x2; a flat parabola gets a fixed 0.5 step instead.
					double denom = h2re * h2re + h2im * h2im;
					double diffRe = f2re - f1re;
					double diffIm = f2im - f1im;
					double d2re = (diffRe * h2re + diffIm * h2im) / denom;
					double d2im = (diffIm * h2re - diffRe * h2im) / denom;
					diffRe = d2re - d1re;
					diffIm = d2im - d1im;
					double sumRe = h1re + h2re;
					double sumIm = h1im + h2im;
					denom = sumRe * sumRe + sumIm * sumIm;
					double secondRe = (diffRe * sumRe + diffIm * sumIm) / denom;
					double secondIm = (diffIm * sumRe - diffRe * sumIm) / denom;
					double slopeRe = h2re * secondRe - h2im * secondIm + d2re;
					double slopeIm = h2re * secondIm + h2im * secondRe + d2im;
					h1re = h2re;
					h1im = h2im;
					if (secondRe == 0.0 && secondIm == 0.0 && slopeRe == 0.0 && slopeIm == 0.0)
					{
						h2re = 0.5;
						h2im = 0.0;
					}
					else
					{
						FTMath.MullerCorrection(secondRe, secondIm, slopeRe, slopeIm, f2re, f2im, ref h2re, ref h2im);
					}
					x1re = x2re;
					x1im = x2im;
					x2re += h2re;
					x2im += h2im;
					f1re = f2re;
					f1im = f2im;
					d1re = d2re;
					d1im = d2im;
					FTMath.EvaluatePolynomial(n, low, zreal, lead, x2re, x2im, ref f2re, ref f2im);
					int halvings = 0;
					// While the new value exceeds n times the previous one, the step is halved and
					// x2 pulled back to x1 + h2, at most 11 times.
					while (FTMath.AbsSum(f2re, f2im) > n * FTMath.AbsSum(f1re, f1im))
					{
						if (halvings > 10)
						{
							break;
						}
						halvings++;
						h2re *= 0.5;
						h2im *= 0.5;
						x2re -= h2re;
						x2im -= h2im;
						FTMath.EvaluatePolynomial(n, low, zreal, lead, x2re, x2im, ref f2re, ref f2im);
					}
					iterations++;
					if (iterations > ITERMAX)
					{
						return 2;
					}
				}
				while (FTMath.AbsSum(f2re, f2im) > small && FTMath.AbsSum(h2re, h2im) > eps * FTMath.AbsSum(x2re, x2im));
				// The loop ended when |f2| fell below tiny or the step below eps times |x2|, both
				// measured as sums of absolute parts; whichever of x1 and x2 has the smaller value
				// is kept.
				if (FTMath.AbsSum(f1re, f1im) < FTMath.AbsSum(f2re, f2im))
				{
					x2re = x1re;
					x2im = x1im;
				}
				// If |im| exceeds sqrt(eps)*|re| the root is complex: dividing by x^2 - 2re*x +
				// (re^2 + im^2) from the top leaves the quotient in slots low+2..n-1, and the
				// rescaled conjugate pair takes slots low and low+1.
				if (FTMath.abs(x2im) > smallRatio * FTMath.abs(x2re))
				{
					double twiceRe = x2re + x2re;
					double product = -x2re * x2re - x2im * x2im;
					zreal[n - 1] += twiceRe * lead;
					zreal[n - 2] += twiceRe * zreal[n - 1] + product * lead;
					for (int k = n - 3; k > low + 1; k--)
					{
						zreal[k] += twiceRe * zreal[k + 1] + product * zreal[k + 2];
					}
					x2re *= scale;
					x2im *= scale;
					zreal[low + 1] = x2re;
					zimag[low + 1] = x2im;
					zreal[low] = x2re;
					zimag[low] = -x2im;
					low += 2;
				}
				else
				{
					// Otherwise the imaginary part is dropped and synthetic division by x - re
					// leaves the quotient in slots low+1..n-1.
					zreal[n - 1] += lead * x2re;
					for (int k = n - 2; k > low; k--)
					{
						zreal[k] += zreal[k + 1] * x2re;
					}
					zreal[low] = x2re * scale;
					zimag[low] = 0.0;
					low++;
				}
				if (low >= n)
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// No scaling, start points ±0.125 and 0, at most 500 steps per root; return codes are
		/// those of FindRoots.
		/// </summary>
		public static int SolvePolynomial(int n, double[] a, ref double[] zreal, ref double[] zimag)
		{
			return FTMath.FindRoots(n, a, 0, ref zreal, ref zimag, 0.125, 500);
		}

		/// <summary>
		/// Intersects the infinite lines through the endpoints, not the segments. Vertical lines
		/// (equal X by FTCompare.AreEqual) use x = constant; two verticals, slopes within 1E-16 or
		/// an exception give default(PointD). Example: (0,0)-(2,2) and (0,2)-(2,0) have intercepts
		/// 0 and 2, so x = (2 - 0)/(1 + 1) = 1 and y = 1.
		/// </summary>
		public static PointD Intersect(LineSegment l1, LineSegment l2)
		{
			PointD result;
			try
			{
				if (FTCompare.AreEqual(l1.p2.X, l1.p1.X))
				{
					if (FTCompare.AreEqual(l2.p2.X, l2.p1.X))
					{
						result = default(PointD);
					}
					else
					{
						double x = l1.p2.X;
						double slope = (l2.p2.Y - l2.p1.Y) / (l2.p2.X - l2.p1.X);
						double intercept = l2.p1.Y - l2.p1.X * slope;
						result = new PointD(x, x * slope + intercept);
					}
				}
				else if (FTCompare.AreEqual(l2.p2.X, l2.p1.X))
				{
					double x = l2.p2.X;
					double slope = (l1.p2.Y - l1.p1.Y) / (l1.p2.X - l1.p1.X);
					double intercept = l1.p1.Y - l1.p1.X * slope;
					result = new PointD(x, x * slope + intercept);
				}
				else
				{
					double slope1 = (l1.p2.Y - l1.p1.Y) / (l1.p2.X - l1.p1.X);
					double slope2 = (l2.p2.Y - l2.p1.Y) / (l2.p2.X - l2.p1.X);
					double intercept1 = l1.p1.Y - l1.p1.X * slope1;
					double intercept2 = l2.p1.Y - l2.p1.X * slope2;
					if (Math.Abs(slope1 - slope2) < 1E-16)
					{
						result = default(PointD);
					}
					else
					{
						double x = (intercept2 - intercept1) / (slope1 - slope2);
						result = new PointD(x, x * slope1 + intercept1);
					}
				}
			}
			catch
			{
				result = default(PointD);
			}
			return result;
		}

		public static PointD Intersect(Line l1, Line l2)
		{
			return FTMath.Intersect(new LineSegment(l1), new LineSegment(l2));
		}

		/// <summary>
		/// With A = y1 - y2 and B = x2 - x1, |coefC| / sqrt(A^2 + B^2) is the centre-to-line
		/// distance, so a negative discriminant means a miss and one below 1E-08 a tangent at the
		/// foot of the perpendicular. Points must pass line.Contains with tolerance 0.001, and a
		/// single valid point is copied into both outputs.
		/// </summary>
		public static int Intersect(LineSegment line, PointD center, double radius, out PointD pi1, out PointD pi2)
		{
			pi1 = default(PointD);
			pi2 = default(PointD);
			int result;
			try
			{
				double cx = center.X;
				double cy = center.Y;
				double coefA = line.p1.Y - line.p2.Y;
				double coefB = line.p2.X - line.p1.X;
				double coefC = line.p2.X * line.p1.Y - line.p1.X * line.p2.Y - coefA * cx - coefB * cy;
				double discriminant = radius * radius * (coefA * coefA + coefB * coefB) - coefC * coefC;
				if (discriminant < 0.0)
				{
					return 0;
				}
				if (discriminant < 1E-08)
				{
					double tx = cx + coefA * coefC / (coefA * coefA + coefB * coefB);
					double ty = cy + coefB * coefC / (coefA * coefA + coefB * coefB);
					pi1 = (pi2 = new PointD(tx, ty));
					if (!line.Contains(pi1, 0.001))
					{
						return 0;
					}
					return 1;
				}
				else
				{
					double root = Math.Sqrt(discriminant);
					double x1 = cx + (coefA * coefC + coefB * root) / (coefA * coefA + coefB * coefB);
					double y1 = cy + (coefB * coefC - coefA * root) / (coefA * coefA + coefB * coefB);
					pi1 = new PointD(x1, y1);
					double x2 = cx + (coefA * coefC - coefB * root) / (coefA * coefA + coefB * coefB);
					double y2 = cy + (coefB * coefC + coefA * root) / (coefA * coefA + coefB * coefB);
					pi2 = new PointD(x2, y2);
					if (!line.Contains(pi1, 0.001))
					{
						if (!line.Contains(pi2, 0.001))
						{
							return 0;
						}
						pi1 = pi2;
						return 1;
					}
					else
					{
						if (!line.Contains(pi2, 0.001))
						{
							pi2 = pi1;
							return 1;
						}
						result = 2;
					}
				}
			}
			catch
			{
				return 0;
			}
			return result;
		}

		/// <summary>
		/// Substituting start + t*(dx, dy) into ((x - cx)/rx)^2 + ((y - cy)/ry)^2 = 1 gives qa*t^2
		/// + 2*qb*t + qc - 1 = 0, so t = (-qb ± root)/qa, and only t in [0, 1] lies on the segment.
		/// Example: (-2,0)-(2,0) with unit radii at the origin gives qa 16, qb -8, qc 4, t = 0.25
		/// and 0.75, points (-1,0) and (1,0).
		/// </summary>
		public static int Intersect(LineSegment line, PointD center, double rx, double ry, out PointD pi1, out PointD pi2)
		{
			pi1 = default(PointD);
			pi2 = default(PointD);
			bool onFirst = false;
			bool onSecond = false;
			double rx2 = rx * rx;
			double ry2 = ry * ry;
			int result;
			try
			{
				PointD start = line.p1;
				PointD end = line.p2;
				double dx = end.X - start.X;
				double dy = end.Y - start.Y;
				double ox = start.X - center.X;
				double oy = start.Y - center.Y;
				double qa = dx * dx / rx2 + dy * dy / ry2;
				double qb = dx * ox / rx2 + dy * oy / ry2;
				double qc = ox * ox / rx2 + oy * oy / ry2;
				double discriminant = qb * qb - qa * (qc - 1.0);
				if (discriminant < 0.0)
				{
					result = 0;
				}
				else
				{
					double root = Math.Sqrt(discriminant);
					double t1 = (-qb - root) / qa;
					double t2 = (-qb + root) / qa;
					if (0.0 <= t1 && t1 <= 1.0)
					{
						double x1 = start.X + dx * t1;
						double y1 = start.Y + dy * t1;
						pi1 = new PointD(x1, y1);
						onFirst = line.Contains(pi1, 0.001);
					}
					if (0.0 <= t2 && t2 <= 1.0)
					{
						double x2 = start.X + dx * t2;
						double y2 = start.Y + dy * t2;
						pi2 = new PointD(x2, y2);
						onSecond = line.Contains(pi2, 0.001);
					}
					if (onFirst && onSecond)
					{
						result = 2;
					}
					else if (onFirst && !onSecond)
					{
						pi2 = pi1;
						result = 1;
					}
					else if (!onFirst && onSecond)
					{
						pi1 = pi2;
						result = 1;
					}
					else
					{
						result = 0;
					}
				}
			}
			catch
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Difference of the two Math.Atan2 directions in degrees, within -360..360 and not
		/// normalized; la along +x and lb along +y give -90.
		/// </summary>
		public static double AngleBetween(LineSegment la, LineSegment lb)
		{
			try
			{
				double angleA = Math.Atan2(la.p2.Y - la.p1.Y, la.p2.X - la.p1.X);
				double angleB = Math.Atan2(lb.p2.Y - lb.p1.Y, lb.p2.X - lb.p1.X);
				return (angleA - angleB) * 180.0 / 3.141592653589793;
			}
			catch
			{
			}
			return 0.0;
		}

		/// <summary>
		/// Axis angles 0, 90, 180, 270 and 360 return 0; for example -45 becomes 315, quadrant 4.
		/// </summary>
		public static int GetQuadrant(double angle)
		{
			while (angle < 0.0)
			{
				angle += 360.0;
			}
			while (angle > 360.0)
			{
				angle -= 360.0;
			}
			if (angle > 0.0 && angle < 90.0)
			{
				return 1;
			}
			if (angle > 90.0 && angle < 180.0)
			{
				return 2;
			}
			if (angle > 180.0 && angle < 270.0)
			{
				return 3;
			}
			if (angle > 270.0 && angle < 360.0)
			{
				return 4;
			}
			return 0;
		}

		/// <summary>
		/// Example: start 300, end 30 gives 360 - 300 + 30 = 90; equal angles give 360, not 0.
		/// </summary>
		public static double SweepAngle(double start, double end)
		{
			double sweep;
			if (end > start)
			{
				sweep = end - start;
			}
			else
			{
				sweep = 360.0 - start + end;
			}
			while (sweep < 0.0)
			{
				sweep += 360.0;
			}
			while (sweep > 360.0)
			{
				sweep -= 360.0;
			}
			return sweep;
		}

		/// <summary>
		/// Returns the angle whose tangent is tan(angle)*ry/rx, placed in the input's quadrant by
		/// adding 180 or 360 since Math.Atan stays within ±90. Axis angles, angles of 360 or more
		/// and zero rx come back unchanged. Example: 135 with rx = 2, ry = 1 gives atan(-0.5) + 180
		/// ≈ 153.43.
		/// </summary>
		public static double EllipseAngle(double angle, double rx, double ry)
		{
			try
			{
				if (!FTCompare.IsZero(rx))
				{
					while (angle < 0.0)
					{
						angle += 360.0;
					}
					if (angle > 0.0 && angle < 90.0)
					{
						angle = Math.Atan(Math.Tan(angle * 3.141592653589793 / 180.0) * (ry / rx)) * 180.0 / 3.141592653589793;
					}
					else if ((angle > 90.0 && angle < 180.0) || (angle > 180.0 && angle < 270.0))
					{
						angle = Math.Atan(Math.Tan(angle * 3.141592653589793 / 180.0) * (ry / rx)) * 180.0 / 3.141592653589793 + 180.0;
					}
					else if (angle > 270.0 && angle < 360.0)
					{
						angle = Math.Atan(Math.Tan(angle * 3.141592653589793 / 180.0) * (ry / rx)) * 180.0 / 3.141592653589793 + 360.0;
					}
				}
			}
			catch
			{
			}
			return angle;
		}

		/// <summary>
		/// Points come from fr but rotate about bounds.Center: two on fr's horizontal centre line
		/// inset by r from each side, then the same X positions on the top and bottom edges.
		/// </summary>
		public static PointD[] GetStadiumPoints(RectangleD bounds, RectangleD fr, double r, double rotation)
		{
			return FTObject.RotatePoints(new PointD[]
			{
				new PointD(fr.X + r, fr.Center.Y),
				new PointD(fr.Right - r, fr.Center.Y),
				new PointD(fr.Left + r, fr.Top),
				new PointD(fr.Right - r, fr.Top),
				new PointD(fr.Left + r, fr.Bottom),
				new PointD(fr.Right - r, fr.Bottom)
			}, bounds.Center, rotation);
		}

		/// <summary>
		/// Four corners inset by r both ways, then two points per edge inset by r from its ends,
		/// all rotated about bounds.Center.
		/// </summary>
		public static PointD[] GetRoundRectPoints(RectangleD bounds, RectangleD fr, double r, double rotation)
		{
			return FTObject.RotatePoints(new PointD[]
			{
				new PointD(fr.X + r, fr.Y + r),
				new PointD(fr.X + r, fr.Bottom - r),
				new PointD(fr.Right - r, fr.Y + r),
				new PointD(fr.Right - r, fr.Bottom - r),
				new PointD(fr.Left + r, fr.Top),
				new PointD(fr.Right - r, fr.Top),
				new PointD(fr.Left + r, fr.Bottom),
				new PointD(fr.Right - r, fr.Bottom),
				new PointD(fr.Left, fr.Top + r),
				new PointD(fr.Left, fr.Bottom - r),
				new PointD(fr.Right, fr.Top + r),
				new PointD(fr.Right, fr.Bottom - r)
			}, bounds.Center, rotation);
		}

		public static PointD[] GetEllipsePoints(double zoom, RectangleD bounds, double scaleX, double scaleY, double rotation)
		{
			double rx = bounds.Width / 2.0;
			double ry = bounds.Height / 2.0;
			double factorX = 1.0;
			double factorY = 1.0;
			double cx = bounds.Center.X;
			double cy = bounds.Center.Y;
			// factorX and factorY are 1 and leave the count unchanged; it is truncated and raised
			// to at least 16, so a product of 10 gives 16 segments and 17 points, the last
			// repeating the first to close the outline. Subtracting the sine sends rising angles
			// toward smaller Y.
			int segments = (int)(SharedResources.Resolution * zoom * Math.Max(rx, ry) / 5.0 * Math.Max(scaleX, scaleY) * Math.Max(factorX, factorY));
			if (segments < 16)
			{
				segments = 16;
			}
			double step = 6.283185307179586 / segments;
			double[] xs = new double[segments + 1];
			double[] ys = new double[segments + 1];
			double angle = 0.0;
			for (int i = 0; i < segments; i++)
			{
				xs[i] = cx + rx * Math.Cos(angle);
				ys[i] = cy - ry * Math.Sin(angle);
				angle += step;
			}
			xs[segments] = xs[0];
			ys[segments] = ys[0];
			PointD[] points = new PointD[xs.Length];
			for (int j = 0; j < xs.Length; j++)
			{
				points[j] = new PointD(xs[j], ys[j]);
			}
			return FTObject.RotatePoints(points, bounds.Center, rotation);
		}

		private static double epsilon;

		/// <summary>
		/// Declared before tiny and sqrtEpsilon because static fields initialize in textual order
		/// and those initializers call MachineEpsilon, which needs this flag already true.
		/// </summary>
		private static bool epsilonPending = true;

		/// <summary>
		/// eps squared, below which FindRoots treats coefficients and function values as zero.
		/// </summary>
		private static double tiny = FTMath.MachineEpsilon() * FTMath.MachineEpsilon();

		/// <summary>
		/// sqrt(eps), the imaginary-to-real ratio above which FindRoots treats a root as complex.
		/// </summary>
		private static double sqrtEpsilon = FTMath.sqrt(FTMath.MachineEpsilon());
	}
}
