/*
 * Provides a two-dimensional double vector with arithmetic operators. It also provides an ordering
 * that compares points after rounding to a set number of decimals, so points that differ only by
 * tiny floating-point noise sort as equal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using System.Collections;

namespace GalriVia
{
    public struct PointDouble
    {
        /// <summary>
        /// These are public mutable fields. As a struct the value is copied on assignment, so
        /// Normalize and Scale change only the copy they are called on.
        /// </summary>
        public double X, Y;

        public PointDouble(double x, double y) { X = x; Y = y; }

        public PointDouble(PointDouble vector)
        {
            X = vector.X;
            Y = vector.Y;
        }

        public double Length
        {
            get
            {
                return Math.Sqrt(X * X + Y * Y);
            }
        }

        /// <summary>
        /// Divides by the current length, so a zero vector gives NaN components.
        /// </summary>
        public void Normalize()
        {
            double lg = Length;
            X = X / lg;
            Y = Y / lg;
        }

        public void Scale(double scalarFactor)
        {
            X *= scalarFactor;
            Y *= scalarFactor;
        }

        public static PointDouble operator +(PointDouble v1, PointDouble v2)
        {
            return new PointDouble(v1.X + v2.X, v1.Y + v2.Y);
        }

        public static PointDouble operator -(PointDouble v1, PointDouble v2)
        {
            return new PointDouble(v1.X - v2.X, v1.Y - v2.Y);
        }

        public static PointDouble operator -(PointDouble v)
        {
            return new PointDouble(-1 * v.X, -1 * v.Y);
        }

        public static PointDouble operator *(double scalarFactor, PointDouble v)
        {
            return new PointDouble(scalarFactor * v.X, scalarFactor * v.Y);
        }

        /// <summary>
        /// Multiplying two vectors yields their dot product, a scalar rather than a vector.
        /// </summary>
        public static double operator *(PointDouble v1, PointDouble v2)
        {
            return (v1.X * v2.X) + (v1.Y * v2.Y);
        }

        public static PointDouble operator /(PointDouble v, double scalarFactor)
        {
            return new PointDouble(v.X / scalarFactor, v.Y / scalarFactor);
        }
        /// <summary>
        /// The invariant culture keeps a dot as the decimal separator, e.g. "(1.5/-2)".
        /// </summary>
        public override String ToString()
        {
            return String.Format("({0}/{1})", X.ToString(CultureInfo.InvariantCulture), Y.ToString(CultureInfo.InvariantCulture));
        }

    }

    public class PointDoubleComparer : IComparer<PointDouble>
    {
        public int Decimals { get; set; }

        public PointDoubleComparer(int decimals)
        {
            Decimals = decimals;
        }

        /// <summary>
        /// Orders by X, then by Y, each rounded first. With Decimals 2, (1.004, 5) and (1.001, 3)
        /// both round X to 1.00 and compare as 1 by Y. Math.Round rounds midpoints to even and
        /// throws for Decimals outside 0 to 15.
        /// </summary>
        public int Compare(PointDouble a, PointDouble b)
        {
            double x1 = Math.Round(a.X, Decimals);
            double x2 = Math.Round(b.X, Decimals);

            if (x1 > x2)
            {
                return 1;
            }
            else if (x1 < x2)
            {
                return -1;
            }
            else // gleich, prüfen Y-Achse
            {
                double y1 = Math.Round(a.Y, Decimals);
                double y2 = Math.Round(b.Y, Decimals);

                if (y1 > y2)
                {
                    return 1;
                }
                else if (y1 < y2)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }
    }    
}
