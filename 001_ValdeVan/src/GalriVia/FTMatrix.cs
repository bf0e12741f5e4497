/*
 * Keeps a 2D affine transform as six doubles and maps (x, y) to (xx*x + yx*y + x0, xy*x + yy*y +
 * y0). _f3335_, _f3337_ and _f333d_ act before the existing transform, in its local coordinates.
 * Offset, Rotate2 and _f333e_ act on its output. The same calls in another order therefore give a
 * different matrix. The parameterless constructor yields the identity.
 */
using System;

namespace GalriVia
{
	/// <summary>
	/// A Transform
	/// </summary>
	public class FTMatrix
	{
		private double xx, xy, yx, yy, x0, y0;

		public FTMatrix()
		{ xx = 1.0; xy=0.0; yx=0.0; yy=1.0; x0=0.0; y0=0.0; }
		public FTMatrix(double pxx,
						double pxy,
						double pyx,
						double pyy,
						double px0,
						double py0)
		{ xx = pxx; xy=pxy; yx=pyx; yy=pyy; x0=px0; y0=py0; }

		public FTMatrix Clone()
		{ return (FTMatrix)MemberwiseClone(); }
		
		/// <summary>
		/// The offset passes through the linear part first: with xx = yy = 2, an offset of (1, 0)
		/// moves x0 by 2, where Offset would move it by 1.
		/// </summary>
		public void _f3335_(double offsetX, double offsetY)
		{
			x0 += xx*offsetX + yx*offsetY;
			y0 += xy*offsetX + yy*offsetY;
		}

		public void Offset(double offsetX, double offsetY)
		{
			x0 += offsetX;
			y0 += offsetY;
		}

		/// <summary>
		/// Angle is in degrees and the translation stays put. From the identity, 90 degrees gives
		/// xx = 0, xy = 1, yx = -1, yy = 0, which maps (1, 0) to (0, 1).
		/// </summary>
		public void _f3337_(double angle)
		{
			double r = angle*Math.PI/180.0;
			double sinr = Math.Sin(r);
			double cosr = Math.Cos(r);
			double m11 = xx;
			double m12 = xy;
			double m21 = yx;
			double m22 = yy;
			xx = m11*cosr + m21*sinr;
			xy = m12*cosr + m22*sinr;
			yx = -m11*sinr + m21*cosr;
			yy = -m12*sinr + m22*cosr;
		}
		
		public void Rotate2(double angle)
		{
			double r = angle*Math.PI/180.0;
			double sinr = Math.Sin(r);
			double cosr = Math.Cos(r);
			double m11 = xx;
			double m12 = xy;
			double m21 = yx;
			double m22 = yy;
			double m31 = x0;
			double m32 = y0;
			xx = m11*cosr - m12*sinr;
			xy = m11*sinr + m12*cosr;
			yx = m21*cosr - m22*sinr;
			yy = m21*sinr + m22*cosr;
			// Unlike _f3337_, the translation turns too, so the whole output rotates about the
			// origin.
			x0 = m31*cosr - m32*sinr;
			y0 = m31*sinr + m32*cosr;
		}

		public void _f333d_(double scaleX, double scaleY)
		{
			xx = xx*scaleX;
			xy = xy*scaleX;
			yx = yx*scaleY;
			yy = yy*scaleY;
		}

		public void _f333e_(double scaleX, double scaleY)
		{
			xx = xx*scaleX;
			xy = xy*scaleY;
			yx = yx*scaleX;
			yy = yy*scaleY;
			x0 = x0*scaleX;
			y0 = y0*scaleY;
		}

		public void TransformPoints(PointD[] pts)
		{
			for (int a=0; a<pts.Length; a++)
			{
				double x = pts[a].X;
				double y = pts[a].Y;
				pts[a] = new PointD(
						xx * x + yx * y + x0,
						xy * x + yy * y + y0);
			}
		}

		public PointD TransformPoint(PointD pt)
		{
			double x = pt.X;
			double y = pt.Y;

			return new PointD(
					xx * x + yx * y + x0,
					xy * x + yy * y + y0);
		}
	}
}
