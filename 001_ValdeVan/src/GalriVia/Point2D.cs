/*
 * Holds a mutable two-component vector with in-place normalize and scale, arithmetic operators
 * that return new values, and a text form that does not depend on culture. Point2DComparer sorts
 * points by X and then by Y, rounding both to Decimals first. Points that differ only beyond that
 * precision therefore compare equal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GalriVia
{
  public partial struct Point2D
  {
    public double X;

    public double Y;

    public Point2D(double x, double y)
    {
      X = x;
      Y = y;
    }
    public Point2D(Point2D vector)
    {
      X = vector.X;
      Y = vector.Y;
    }

    /// <summary>
    /// Euclidean length, e.g. (3,4) gives 5.
    /// </summary>
    public double Length
    {
      get
      {
        return Math.Sqrt(X * X + Y * Y);
      }
    }

    /// <summary>
    /// Divides both coordinates by the current length in place, so (3,4) becomes (0.6,0.8); a
    /// zero-length point gives 0/0, which makes both coordinates NaN.
    /// </summary>
    public void Normalize()
    {
      double norm = Length;
      X /= norm;
      Y /= norm;
    }

    public void Scale(double scalarFactor)
    {
      X *= scalarFactor;
      Y *= scalarFactor;
    }

    public static Point2D operator +(Point2D v1, Point2D v2)
    {
      return new Point2D(v1.X + v2.X, v1.Y + v2.Y);
    }

    public static Point2D operator -(Point2D v1, Point2D v2)
    {
      return new Point2D(v1.X - v2.X, v1.Y - v2.Y);
    }

    public static Point2D operator -(Point2D v)
    {
      return new Point2D(-1.0 * v.X, -1.0 * v.Y);
    }

    public static Point2D operator *(double scalarFactor, Point2D v)
    {
      return new Point2D(scalarFactor * v.X, scalarFactor * v.Y);
    }

    /// <summary>
    /// Multiplying two points gives the scalar dot product, not a point; (1,2)*(3,4) = 3 + 8 = 11.
    /// </summary>
    public static double operator *(Point2D v1, Point2D v2)
    {
      return v1.X * v2.X + v1.Y * v2.Y;
    }

    public static Point2D operator /(Point2D v, double scalarFactor)
    {
      return new Point2D(v.X / scalarFactor, v.Y / scalarFactor);
    }

    /// <summary>
    /// Invariant culture keeps a dot as the decimal separator on any locale, e.g. "(1.5/-2)".
    /// </summary>
    public override string ToString()
    {
      return string.Format("({0}/{1})", X.ToString(CultureInfo.InvariantCulture), Y.ToString(CultureInfo.InvariantCulture));
    }
  }

  public class Point2DComparer : IComparer<Point2D>
  {
    public int Decimals { get; set; }

    public Point2DComparer(int decimals)
    {
      Decimals = decimals;
    }

    /// <summary>
    /// Example with Decimals = 2: (1.004, 5) against (1.001, 3) rounds both X values to 1.00, so Y
    /// decides and the result is 1. Math.Round throws for Decimals outside 0 to 15.
    /// </summary>
    public int Compare(Point2D a, Point2D b)
    {
      double X1 = Math.Round(a.X, Decimals);
      double X2 = Math.Round(b.X, Decimals);

      // vergleiche x bzw y
      if (X1 > X2)
        return 1;
      if (X1 < X2)
        return -1;


      double Y1 = Math.Round(a.Y, Decimals);
      double Y2 = Math.Round(b.Y, Decimals);

      // vergleiche x bzw y
      if (Y1 > Y2)
        return 1;
      if (Y1 < Y2)
        return -1;

      return 0;
    }
  }
}
