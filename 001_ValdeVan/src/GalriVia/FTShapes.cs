/*
 * Double-precision geometry value types that sit beside System.Drawing ones. PointD, SizeD and
 * RectangleD convert to and from float and integer forms, SegmentD joins two PointD, RangeD holds
 * two bounds, and Line holds two integer Points. Equality uses per-component tolerances: 1e-8 for
 * points and 1e-6 for sizes and rectangles. Hashes round to those digits. Segment tests rely on
 * FTCompare, and several rectangle tests go through RectangleF at float precision. Several methods
 * catch every exception and fall back to false, 0 or the point as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalriVia
{
	/// <summary>
	/// Representation of a line
	/// </summary>
	public struct Line
	{
		private Point _p1;
		private Point _p2;

		public Line(Point a, Point b)
		{ _p1 = a; _p2 = b; }
		public Line(int x1, int y1, int x2, int y2)
		{ _p1 = new Point(x1, y1); _p2 = new Point(x2, y2); }

		public Point p1 { get { return _p1; } set { _p1 = value; } }
		public Point p2 { get { return _p2; } set { _p2 = value; } }
	}

	public partial struct PointD
	{
		private double x;
		private double y;

		public override string ToString()
		{ return string.Format("({0};{1})", x, y); }

		public double X { get { return x; } set { x = value; } }
		public double Y { get { return y; } set { y = value; } }

		public float XF { get { return (float)x; } }
		public float YF { get { return (float)y; } }

		public PointF ToPointF() { return new PointF((float)x, (float)y); }
		/// <summary>
		/// Math.Round uses banker's rounding, so 2.5 becomes 2 and 3.5 becomes 4; ToSize and
		/// ToRectangle round the same way.
		/// </summary>
		public Point ToPoint() { return new Point((int)Math.Round(x, 0), (int)Math.Round(y, 0)); }

		public PointD(PointF p) { x=p.X; y=p.Y; }
		public PointD(PointD p) { this = p; }
		public PointD(double px, double py)
		{ x = px; y = py; }

		public static PointD operator+(PointD pt, PointD p2)
		{ return new PointD(pt.X+p2.X, pt.Y+p2.Y); }
		public static PointD operator-(PointD pt, PointD p2)
		{ return new PointD(pt.X-p2.X, pt.Y-p2.Y); }
		public static PointD operator/(PointD pt, double f)
		{ return new PointD(pt.X/f, pt.Y/f); }

		public static PointD operator+(PointD pt, SizeD s)
		{ return new PointD(pt.X+s.Width, pt.Y+s.Height); }
		public static PointD operator+(PointD pt, PointF s)
		{ return new PointD(pt.X + s.X, pt.Y + s.Y); }
		public static PointD operator-(PointD pt, SizeD s)
		{ return new PointD(pt.X-s.Width, pt.Y-s.Height); }
		public static PointD operator*(PointD pt, double f)
		{ return new PointD(pt.X*f, pt.Y*f); }

		public static bool operator ==(PointD p1, PointD p2)
		{
			// Each axis must differ by less than 1e-8, so (0, 0) == (5e-9, 0) is true.
			return Math.Abs(p1.X-p2.X)<1e-8 && Math.Abs(p1.Y-p2.Y)<1e-8;
		}
		public static bool operator !=(PointD p1, PointD p2)
		{
			return !(p1 == p2);
		}

		public override bool Equals(Object obj)
		{
			if( obj == null || GetType() != obj.GetType() )
				return false;

			PointD p = (PointD)obj;
			return (this==p);
		}

		public bool Equals(PointD other)
		{
			return (this == other);
		}

		public override int GetHashCode()
		{
			return (Math.Round(X, 8), Math.Round(Y, 8)).GetHashCode();
		}
		
		public void Offset(PointD p)
		{ x += p.X; y += p.Y; }
		public void Offset(Point p)
		{ x += p.X; y += p.Y; }
		public void Offset(double ox, double oy)
		{ x += ox; y += oy; }
		public void Offset(SizeD p)
		{ x += p.Width; y += p.Height; }
		public void Offset(Size p)
		{ x += p.Width; y += p.Height; }

		public void RotateAt(PointD c, double angle)
		{
			try
			{
				// Both offsets are read before x is overwritten, so the new y uses the original x.
				// RotateArc's first argument is 1 for the x result and 0 for the y result, and c
				// is added back afterwards.
				double a_x = x-c.X;
				double a_y = y-c.Y;
				x = FTObject.RotateArc(1, angle, a_x, a_y)+c.X;
				y = FTObject.RotateArc(0, angle, a_x, a_y)+c.Y;
			}
			catch
			{}
		}

		public void RotateAt(PointD c, double angle, double sx, double sy)
		{
			try
			{
				// Here the offset is scaled by sx and sy before the rotation.
				double a_x = (x-c.X)*sx;
				double a_y = (y-c.Y)*sy;
				x = FTObject.RotateArc(1, angle, a_x, a_y)+c.X;
				y = FTObject.RotateArc(0, angle, a_x, a_y)+c.Y;
			}
			catch
			{}
		}

		public void RotateAt_IncludeScale(PointD c, double angle, double sx, double sy)
		{
			try
			{
				// If either factor is zero the point stays unchanged. Otherwise it rotates by the
				// negated angle and then divides by the factors, which is the reverse order of the
				// scaled RotateAt.
				if (!FTCompare.IsZero(sx) && !FTCompare.IsZero(sy))
				{
					double a_x = (x-c.X);
					double a_y = (y-c.Y);
					x = FTObject.RotateArc(1, -angle, a_x, a_y)/sx+c.X;
					y = FTObject.RotateArc(0, -angle, a_x, a_y)/sy+c.Y;
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Linear scan that returns a point within 1e-12 at once, and otherwise the closest point;
		/// ties keep the earlier entry. An empty array returns the default (0, 0). A null array
		/// throws in the loop, so this point is returned.
		/// </summary>
		public PointD GetNearestOfPoints(PointD[] points)
		{
			try
			{
				double dist = double.MaxValue;
				PointD best = new PointD();
				foreach (PointD p in points)
				{
					double d = FTCompare.Distance(this, p);
					if (d < 0.000000000001) return p;
					if (d < dist)
					{
						dist = d;
						best = p;
					}
				}
				return best;
			}
			catch
			{}
			return this;
		}

		public PointD Round(int p)
		{
			PointD r = new PointD();

			// Each coordinate snaps to three decimals when within 0.0005. The sign-dependent 0.5
			// makes the int cast round away from zero: -1.2346 gives -1235.1, cast to -1235, so
			// -1.235, and 2.0004 gives 2000.9, cast to 2000, so 2.0. The division is done in
			// float, so the stored value is the nearest float.
			double f = (x>=0)?0.5:-0.5;
			int ix = (int)(x*1000.0+f);
			if (Math.Abs(x-(ix/1000.0f))<0.0005)
				r.x = ix/1000.0f;
			else
				r.x = x;

			f = (y>=0)?0.5:-0.5;
			int iy = (int)(y*1000.0+f);
			if (Math.Abs(y-(iy/1000.0f))<0.0005)
				r.y = iy/1000.0f;
			else
				r.y = y;
			
			return r;
		}
	}
	
	public partial struct SegmentD
	{
		private PointD start;
		private PointD end;

		public SegmentD(PointD a, PointD b)
		{ start=a; end=b; }
		public SegmentD(PointF a, PointF b)
		{ start=new PointD(a); end=new PointD(b); }
		public SegmentD(Point a, Point b)
		{ start=new PointD(a); end=new PointD(b); }
		public SegmentD(Line l)
		{ start=new PointD(l.p1); end=new PointD(l.p2); }
		public SegmentD(double line_x1, double line_y1, double line_x2, double line_y2)
		{ start=new PointD(line_x1, line_y1); end=new PointD(line_x2, line_y2); }

		public PointD p1 { get { return start; } set { start = value; } }
		public PointD p2 { get { return end; } set { end = value; } }
		public void Offset(PointD p)
		{ start.Offset(p); end.Offset(p); }
		public void Offset(double ox, double oy)
		{ start.Offset(ox, oy); end.Offset(ox, oy); }
		/// <summary>
		/// A Y span under one unit counts as horizontal unless the segment is vertical. For (0,
		/// 0)-(0.5, 0.5), the X span is not smaller than the Y span, so the segment is horizontal.
		/// </summary>
		public bool IsHorizontal
		{ get { return (Math.Abs(p1.Y-p2.Y)<1e-0) && !IsVertical; } }
		public bool IsVertical
		{ get { return	(Math.Abs(p1.X-p2.X)<1e-0) &&
						(Math.Abs(p1.X-p2.X)<Math.Abs(p1.Y-p2.Y)); } }
		public double Length
		{ get { return FTCompare.Distance(p1, p2); } }
		
		public Line ToLine()
		{ return new Line(p1.ToPoint(), p2.ToPoint()); }

		public bool IntersectsWith(RectangleD r)
		{
			try
			{
				// Only the four edges are tested, in the order top, right, bottom, left; an
				// exception gives false.
				if ((FTCompare.Intersect(p1, p2, new PointD(r.Left, r.Top), new PointD(r.Right, r.Top))) ||
					(FTCompare.Intersect(p1, p2, new PointD(r.Right, r.Top), new PointD(r.Right, r.Bottom))) ||
					(FTCompare.Intersect(p1, p2, new PointD(r.Right, r.Bottom), new PointD(r.Left, r.Bottom))) ||
					(FTCompare.Intersect(p1, p2, new PointD(r.Left, r.Bottom), new PointD(r.Left, r.Top)))
					)
					return true;
			}
			catch
			{}

			return false;
		}

		public bool IntersectsWith(PointD[] poly)
		{
			try
			{
				// Points are walked as an open polyline, so no edge runs from last to first; fewer
				// than two points give false.
				if (poly!=null && poly.Length>1)
					for (int i=0; i<poly.Length-1; i++)
						if (FTCompare.Intersect(p1, p2, poly[i], poly[i+1]))
							return true;
			}
			catch
			{}
			return false;
		}
		public bool IntersectsWith(SegmentD l)
		{
			return FTCompare.Intersect(p1, p2, l.p1, l.p2);
		}

		public bool Contains(PointD p, double dist)
		{
			// The bounding box grows by dist/2 on every side, so by dist in total per axis.
			RectangleD rect = new RectangleD(start, end);
			rect.Inflate(dist/2, dist/2);

			if (rect.Contains(p))
			{
				// An X span under dist counts as vertical and is judged by X gap alone. Otherwise
				// the vertical gap to y = slope*x + offset is used. For (0, 0)-(10, 10), dist 2
				// and p = (5, 6): slope is 1, offset is 0 and |5 - 6| = 1 < 2, so the result is
				// true.
				if (FTCompare.Equals(end.X, start.X) || Math.Abs(end.X-start.X)<dist)
					return Math.Abs(end.X-p.X)<dist;

				double slope  = (end.Y-start.Y)/(end.X-start.X);
				double offset = start.Y - slope * start.X;

				return Math.Abs(slope*p.X + offset - p.Y) < dist;
			}
			return false;
		}
		public bool Contains(double x, double y, double dist)
		{
			return Contains(new PointD(x,y), dist);
		}

		/// <summary>
		/// real_distance picks FTCompare.Distance2Line over FTCompare.Distance. The scan otherwise
		/// matches PointD.GetNearestOfPoints, except that an exception returns p1.
		/// </summary>
		public PointD GetNearestOfPoints(PointD[] points, bool real_distance)
		{
			try
			{
				double dist = double.MaxValue;
				PointD best = new PointD();
				foreach (PointD p in points)
				{
					double d;
					if (real_distance)
						d = FTCompare.Distance2Line(p, this);
					else
						d = FTCompare.Distance(p, this);
					if (d < 0.000000000001) return p;
					if (d < dist)
					{
						dist = d;
						best = p;
					}
				}
				return best;
			}
			catch
			{}
			return p1;
		}
	}

	/// <summary>
	/// A plain pair of bounds; nothing keeps Left and Right in order.
	/// </summary>
	public struct RangeD
	{
		private double l;
		private double r;

		public double Left { get { return l; } set { l = value; } }
		public double Right { get { return r; } set { r = value; } }

		public override string ToString()
		{ return string.Format("({0};{1})", l, r); }

		public RangeD(double left, double right)
		{ l = left; r = right; }
	}

	public partial struct SizeD
	{
		private double w;
		private double h;

		public override string ToString()
		{ return string.Format("({0};{1})", w, h); }

		public double Width { get { return w; } set { w = value; } }
		public double Height { get { return h; } set { h = value; } }
		
		public float WidthF { get { return (float)w; } }
		public float HeightF { get { return (float)h; } }
		
		public SizeF ToSizeF() { return new SizeF((float)w, (float)h); }
		public Size ToSize() { return new Size((int)Math.Round(w, 0), (int)Math.Round(h, 0)); }

		public SizeD(SizeF p) { w=p.Width; h=p.Height; }
		public SizeD(PointD p) { w=p.X; h=p.Y; }
		public SizeD(double width, double height)
		{ w = width; h = height; }

		public static SizeD operator+(SizeD pt, SizeD s)
		{ return new SizeD(pt.Width+s.Width, pt.Height+s.Height); }
		public static SizeD operator-(SizeD pt, SizeD s)
		{ return new SizeD(pt.Width-s.Width, pt.Height-s.Height); }

		public static SizeD operator*(SizeD pt, double f)
		{ return new SizeD(pt.Width*f, pt.Height*f); }

		public override bool Equals(Object obj)
		{ 
			if (obj is SizeD)
			{
				SizeD p = (SizeD)obj;
				return	(Math.Abs(w-p.w)<1e-6 &&
						Math.Abs(h-p.h)<1e-6);
			}
			else
				return false;
		}
		public override int GetHashCode()
		{
			return (Math.Round(w, 6), Math.Round(h, 6)).GetHashCode();
		}
	}

	public partial struct RectangleD
	{
		private double x;
		private double y;
		private double w;
		private double h;
		
		// Location
		public double X { get { return x; } set { x = value; } }
		public double Y { get { return y; } set { y = value; } }
		public float XF { get { return (float)x; } }
		public float YF { get { return (float)y; } }
		
		public double Left { get { return x; } set { x = value; } }
		public double Top { get { return y; } set { y = value; } }
		public PointD Location { get { return new PointD(x, y); } set { x = value.X; y = value.Y; } }
		
		public float LeftF { get { return (float)x; } }
		public float TopF { get { return (float)y; } }
		public PointD Origin { get { return new PointD(x, y); } }

		// Size
		public double Width { get { return w; } set { w = value; } }
		public double Height { get { return h; } set { h = value; } }
		public float WidthF { get { return (float)w; } }
		public float HeightF { get { return (float)h; } }
		public SizeD Extent { get { return new SizeD(w, h); } }
		public PointD Center { get { return new PointD(x+w/2, y+h/2); } }
		
		/// <summary>
		/// Makes the extent positive without moving the covered area: x = 10, w = -4 becomes x = 6,
		/// w = 4.
		/// </summary>
		public void Normalize()
		{
			if (w < 0) { x += w; w = -w; }
			if (h < 0) { y += h; h = -h; }
		}
		
		public RectangleF ToRectangleF() { return new RectangleF((float)x, (float)y, (float)w, (float)h); }
		public Rectangle ToRectangle() { return new Rectangle((int)Math.Round(x,0), (int)Math.Round(y,0), (int)Math.Round(w,0), (int)Math.Round(h,0)); }

		/// <summary>
		/// The setters keep the size and move the origin: with w = 5, setting Right to 20 sets x to
		/// 15.
		/// </summary>
		public double Right { get { return x+w; } set { x = value-w; } }
		public double Bottom { get { return y+h; } set { y = value-h; } }

		public RectangleD(RectangleF p) { x=p.X; y=p.Y; w=p.Width; h=p.Height; }
		public RectangleD(PointD p, SizeD s) { x=p.X; y=p.Y; w=s.Width; h=s.Height; }
		/// <summary>
		/// The corners may come in any order, and width and height come out non-negative.
		/// </summary>
		public RectangleD(PointD p1, PointD p2) { x=Math.Min(p1.X, p2.X); y=Math.Min(p1.Y, p2.Y); w=Math.Abs(p2.X-p1.X); h=Math.Abs(p2.Y-p1.Y); }
		public RectangleD(double px, double py, double pw, double ph)
		{ x = px; y = py; w = pw; h = ph; }

		public static RectangleD operator*(RectangleD r, double s)
		{
			return new RectangleD(r.X*s, r.Y*s, r.Width*s, r.Height*s);
		}

		public override bool Equals(Object obj)
		{
			if (obj is RectangleD)
			{
				RectangleD p = (RectangleD)obj;
				return	(Math.Abs(x-p.x)<1e-6 &&
						Math.Abs(y-p.y)<1e-6 &&
						Math.Abs(w-p.w)<1e-6 &&
						Math.Abs(h-p.h)<1e-6);
			}
			else
				return false;
		}
		public override int GetHashCode()
		{
			return (Math.Round(x, 6), Math.Round(y, 6), Math.Round(w, 6), Math.Round(h, 6)).GetHashCode();
		}

		/// <summary>
		/// Goes through RectangleF, so it uses float precision. IntersectsWith needs a strict
		/// overlap, and Contains includes the left and top edges but not the right and bottom ones.
		/// </summary>
		public bool IntersectsWith(RectangleD r)
		{
			return ToRectangleF().IntersectsWith(r.ToRectangleF());
		}
		public bool IntersectsWith(RectangleF r)
		{
			return ToRectangleF().IntersectsWith(r);
		}
		public bool Contains(PointD p)
		{
			return ToRectangleF().Contains(p.ToPointF());
		}
		public double IntersectsWith(Line l)
		{
			return IntersectsWith(new SegmentD(l));
		}
		/// <summary>
		/// Returns how far an axis-aligned segment runs inside the rectangle, or 1 for a point
		/// strictly inside. Unequal X ends are treated as horizontal at p1's Y. The fixed
		/// coordinate must lie strictly inside, so a segment on an edge gives 0. For (0, 0, 10, 10)
		/// and x = 5 from y = -3 to 4, min &lt;= Y and max &gt;= Y, so the result is 4.
		/// </summary>
		public double IntersectsWith(SegmentD l)
		{
			// a simple and fast implementation that works for horizontal and vertical segments

			if (FTCompare.Equals(l.p1.X, l.p2.X))
			{
				// vertical segment
				if (FTCompare.Equals(l.p1.Y, l.p2.Y))
				{
					// segment degenerates to a point
					if ((l.p1.X>X && l.p1.X<X+Width) &&
						(l.p1.Y>Y && l.p1.Y<Y+Height))
						return 1;
				}

				if ((l.p1.X>X && l.p1.X<X+Width))
				{
					double min = Math.Min(l.p1.Y, l.p2.Y);
					double max = Math.Max(l.p1.Y, l.p2.Y);
					if (max <= Y || min >= Y+Height)
						return 0;
					if (min <= Y && max >= Y+Height)
						return Height;
					if (min <= Y && max >= Y)
						return max-Y;
					if (min <= Y+Height && max >= Y+Height)
						return Y+Height-min;
					return max-min;
				}
			}
			else
			{
				if ((l.p1.Y>Y && l.p1.Y<Y+Height))
				{
					double min = Math.Min(l.p1.X, l.p2.X);
					double max = Math.Max(l.p1.X, l.p2.X);
					if (max <= X || min >= X+Width)
						return 0;
					if (min <= X && max >= X+Width)
						return Width;
					if (min <= X && max >= X)
						return max-X;
					if (min <= X+Width && max >= X+Width)
						return X+Width-min;
					return max-min;
				}
			}
			return 0;
		}

		public void Combine(RectangleD r)
		{
			// Right and bottom are saved first because x and y change before w and h are
			// recomputed: (0, 0, 10, 10) combined with (5, 5, 10, 10) gives (0, 0, 15, 15).
			double r1 = x+w;
			double b1 = y+h;
			x = Math.Min(x, r.x);
			y = Math.Min(y, r.y);
			w = Math.Max(r1, r.x+r.w) - x;
			h = Math.Max(b1, r.y+r.h) - y;
		}

		/// <summary>
		/// Each side moves out by the given amount, so width grows by twice xw; negative values
		/// shrink the rectangle.
		/// </summary>
		public void Inflate(double xw, double yh)
		{
			x -= xw;
			y -= yh;
			w += 2*xw;
			h += 2*yh;
		}
		public void Inflate(SizeD s)
		{
			x -= s.Width;
			y -= s.Height;
			w += 2*s.Width;
			h += 2*s.Height;
		}
		
		public void Offset(PointD p)
		{ x += p.X; y += p.Y; }
		public void Offset(Point p)
		{ x += p.X; y += p.Y; }
		public void Offset(double xw, double yh)
		{ x += xw; y += yh; }
		
		public override String ToString()
		{ return String.Format("x={0:G}, y={1:G}, w={2:G}, h={3:G}", x, y, w, h); }

		internal RectangleF GetBoundsF()
		{ return new RectangleF(Origin.ToPointF(), Extent.ToSizeF()); }
	}
}
