using System;
using System.Collections.Generic;

namespace GalriVia
{
    /// <summary>
    /// Cuts a polyline into the dashes of a line pattern (DxfConverter exports dashed lines as one
    /// polygon per dash). The pattern alternates dash and gap lengths, starting with a dash, and
    /// repeats along the whole polyline.
    /// </summary>
    public static class PolylineSplitter
    {
        public static List<PointD[]> Split(PointD[] points, double[] pattern)
        {
            List<PointD[]> dashes = new List<PointD[]>();
            if (points == null || points.Length < 2)
                return dashes;
            double period = 0;
            if (pattern != null)
                foreach (double d in pattern) period += Math.Max(0, d);
            if (period <= 0)
            {
                // No usable pattern: the whole polyline is one dash.
                dashes.Add((PointD[])points.Clone());
                return dashes;
            }

            int index = 0;                          // current pattern entry
            double left = Math.Max(0, pattern[0]);  // length left in that entry
            List<PointD> current = new List<PointD> { points[0] };
            for (int i = 1; i < points.Length; i++)
            {
                PointD a = points[i - 1], b = points[i];
                double dx = b.X - a.X, dy = b.Y - a.Y;
                double length = Math.Sqrt(dx * dx + dy * dy);
                double pos = 0;
                while (length - pos > left)
                {
                    pos += left;
                    PointD cut = new PointD(a.X + dx * pos / length, a.Y + dy * pos / length);
                    if (index % 2 == 0)
                    {
                        // A dash ends here.
                        current.Add(cut);
                        if (current.Count > 1) dashes.Add(current.ToArray());
                        current = null;
                    }
                    else
                    {
                        // A gap ends here, the next dash starts.
                        current = new List<PointD> { cut };
                    }
                    index = (index + 1) % pattern.Length;
                    left = Math.Max(0, pattern[index]);
                }
                left -= length - pos;
                if (index % 2 == 0 && current != null)
                    current.Add(b);
            }
            if (index % 2 == 0 && current != null && current.Count > 1)
                dashes.Add(current.ToArray());
            return dashes;
        }
    }
}
