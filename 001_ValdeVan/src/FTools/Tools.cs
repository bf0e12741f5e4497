using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FTools
{
    //
    // Tools-Klasse
    //
    public class Tools
    {
        /// <summary>
        /// Returns NaN for null, empty or unparsable text instead of throwing; parsing always uses
        /// en-US, so "1.5" reads the same on any locale.
        /// </summary>
        public static double string2Double(string str)
        {
            double d = double.NaN;
            if (str != null && str != "")
                try
                {
                    d = double.Parse(str, NUMBER_FORMAT);
                }
                catch { }
            return d;
        }

        public static string double2String(double d)
        {
            return d.ToString(NUMBER_FORMAT);
        }

        /// <summary>
        /// Int32.MinValue marks a failed parse, so that value cannot be told apart from real input.
        /// </summary>
        public static int string2Int(string str)
        {
            int dest;
            if (!Int32.TryParse(str, out dest))
                dest = Int32.MinValue;
            return dest;
        }


        /// <summary>
        /// Words are split on '.', ',' and space and matched case-sensitively; unknown words are
        /// ignored, so "Bold" yields Regular.
        /// </summary>
        public static System.Drawing.FontStyle string2FontStyle(string str)
        {
            System.Drawing.FontStyle fs = System.Drawing.FontStyle.Regular;

            foreach (string s in str.Split(STRING2FONTSTYLE_DELIMITERS, StringSplitOptions.RemoveEmptyEntries))
            {
                if (s == "bold")
                    fs |= System.Drawing.FontStyle.Bold;
                else if (s == "italic")
                    fs |= System.Drawing.FontStyle.Italic;
                else if (s == "underline")
                    fs |= System.Drawing.FontStyle.Underline;
                else if (s == "strikeout")
                    fs |= System.Drawing.FontStyle.Strikeout;
            }

            return fs;
        }

        /// <summary>
        /// Returns null, not an empty string, for Regular; otherwise comma-joined in fixed order,
        /// e.g. Bold|Underline gives "bold,underline".
        /// </summary>
        public static string fontStyle2String(System.Drawing.FontStyle style)
        {
            string s = null;
            bool first = true;

            if ((style & System.Drawing.FontStyle.Bold) != 0)
            {
                if (first)
                {
                    first = false;
                    s = "bold";
                }
                else
                    s += ",bold";
            }

            if ((style & System.Drawing.FontStyle.Italic) != 0)
            {
                if (first)
                {
                    first = false;
                    s = "italic";
                }
                else
                    s += ",italic";
            }

            if ((style & System.Drawing.FontStyle.Underline) != 0)
            {
                if (first)
                {
                    first = false;
                    s = "underline";
                }
                else
                    s += ",underline";
            }

            if ((style & System.Drawing.FontStyle.Strikeout) != 0)
            {
                if (first)
                {
                    first = false;
                    s = "strikeout";
                }
                else
                    s += ",strikeout";
            }

            return s;
        }


        /// <summary>
        /// Leading and trailing '#' and spaces are trimmed, then the text is read as hex ARGB, e.g.
        /// "#FF0000FF" is opaque blue. Throws on bad input.
        /// </summary>
        public static System.Drawing.Color string2Color(string str)
        {
            return System.Drawing.Color.FromArgb(Int32.Parse(str.Trim(STRING2COLOR_DELIMITERS), System.Globalization.NumberStyles.HexNumber));
        }

        /// <summary>
        /// Always eight hex digits with alpha first, the form string2Color reads back.
        /// </summary>
        public static string color2String(System.Drawing.Color color)
        {
            return String.Format("#{0:X8}", color.ToArgb());
        }

        /// <summary>
        /// Any style other than Dash, Dot or DashDot, including Custom and DashDotDot, is written
        /// as "solid".
        /// </summary>
        public static string dashStyle2String(DashStyle style)
        {
            if (style == DashStyle.Dash)
                return "dash";
            else if (style == DashStyle.Dot)
                return "dot";
            else if (style == DashStyle.DashDot)
                return "dashdot";
            else
                return "solid";
        }

        //
        // Schnittpunkt mit der Geraden xL1/yL1 und xL2/yL2 mit der Geraden aL1_x/aL1_y und aL2_x/aL2_y errechnen
        //
        // Bemerkungen:
        // xL1/yL1, xL2/yL2 und aL1_x/aL1_y und aL2_x/aL2_y sind Parameter wenn man die Geradengleichung als Parameter definiert.
        //
        // in: die Parametern der beiden Geraden
        // out: der Schnittpunkt x/y
        // return: 0 = Geraden fast parallel -> kein Schnittpunkt ermittelt!
        //         1 = Schnittpunkt gefunden 
        //
        //
        public static int lineIntersection(double a1x, double a1y, double b1x, double b1y, double a2x, double a2y, double b2x, double b2y, out double x, out double y)
        {
            int r = 1;    // Default einmal Wert zurueckgeben, Geraden schneiden sich

            x = a1x;  // return schon auf die Anfangswerte setzen
            y = a1y;

            // Cross product of the two direction vectors; near zero means the lines are parallel.
            double nx = b1y * b2x - b1x * b2y; // Normalenvektor n von Gerade1
            if (Math.Abs(nx) < 0.00000000001)
                r = 0;    // Fast-Parallel
            else
            {
                double zt = b1x * (a2y - a1y) + b1y * (a1x - a2x);


                // A near-zero numerator means the second line's start point lies on the first
                // line, so that start point is the intersection.
                if (Math.Abs(zt) < 0.000001)    // Zaehler < 0.000001 -> Schnittpunkt ist a2
                {
                    x = a2x;
                    y = a2y;
                }
                else
                {
                    // Parameter along the second line, e.g. a1=(0,0), b1=(1,0), a2=(5,-5),
                    // b2=(0,1) gives nx=-1, zt=5, t=-5? no: zt=1*(-5)+0=-5, t=5, point (5,0).
                    double t = zt / nx;

                    x = a2x + t * b2x;
                    y = a2y + t * b2y;
                }

            }
            return r;
        }


        /// <summary>
        /// Two-point form: turns each segment's end points into start plus direction vector.
        /// </summary>
        public static int segmentIntersection(double x11, double y11, double x12, double y12, double x21, double y21, double x22, double y22, out double x, out double y)
        {
            return lineIntersection(x11, y11, x12 - x11, y12 - y11, x21, y21, x22 - x21, y22 - y21, out x, out y);
        }


        //
        // testet ob eine Geraderen eine Geradoe in RectangleF schneidet bzw. liegt
        // in: xL1/yL1, xL2/yL2 = Gerade
        // return: true wenn Schnittpunkt bzw Gerade liegt in dem RecangleF
        //
        public static bool lineIntersectsRect(double xL1, double yL1, double xL2, double yL2, ref RectangleF rect)
        {
            // prüfen ob eine Endpunkt in RectangleF ist
            if (rect.Contains((float)xL1, (float)yL1) || rect.Contains((float)xL2, (float)yL2))
                return true;

            // Linien abtesten
            double x1 = rect.Left + 0.5, y1 = rect.Top + 0.5,
                x2 = x1 + rect.Width - 1.0, y2 = y1 + rect.Height - 1.0,
                xS, yS;
            // Tests the line against each edge of the rectangle inset by half a pixel; the
            // products are at or below 0.001 only when the crossing lies between the line's end
            // points.
            if (Tools.segmentIntersection(xL1, yL1, xL2, yL2, x1, y1, x2, y1, out xS, out yS) != 0)      // (x1/y1 - x2/y1)
                                                                                             // nur prüfen wenn der Schnittpunkt auch auf der Gerade liegt
                if (rect.Contains((float)xS, (float)yS) && (xL1 - xS) * (xL2 - xS) <= 0.001 && (yL1 - yS) * (yL2 - yS) <= 0.001)
                    return true;
            if (Tools.segmentIntersection(xL1, yL1, xL2, yL2, x1, y1, x1, y2, out xS, out yS) != 0)      // (x1/y1 - x1/y2)
                // nur prüfen wenn der Schnittpunkt auch auf der Gerade liegt
                if (rect.Contains((float)xS, (float)yS) && (xL1 - xS) * (xL2 - xS) <= 0.001 && (yL1 - yS) * (yL2 - yS) <= 0.001)
                    return true;
            if (Tools.segmentIntersection(xL1, yL1, xL2, yL2, x2, y1, x2, y2, out xS, out yS) != 0)      // (x2/y1 - x2/y2)
                // nur prüfen wenn der Schnittpunkt auch auf der Gerade liegt
                if (rect.Contains((float)xS, (float)yS) && (xL1 - xS) * (xL2 - xS) <= 0.001 && (yL1 - yS) * (yL2 - yS) <= 0.001)
                    return true;
            if (Tools.segmentIntersection(xL1, yL1, xL2, yL2, x1, y2, x2, y2, out xS, out yS) != 0)      // (x1/y2 - x2/y2)
                // nur prüfen wenn der Schnittpunkt auch auf der Gerade liegt
                if (rect.Contains((float)xS, (float)yS) && (xL1 - xS) * (xL2 - xS) <= 0.001 && (yL1 - yS) * (yL2 - yS) <= 0.001)
                    return true;
            return false;
        }


        //
        // testet ob ein Polygon in RectangleF schneidet bzw. liegt
        // in: points Liste von Koordinaten die in dieser Reihenfolge das Polygon bilden
        // return: true wenn Teile des Polygones in dem RecangleF liegt
        //
        public static bool polygonIntersectsRect(List<double> points, double xR, double yR, double wR, double hR)
        {
            // Points are stored flat as x,y pairs, so fewer than 4 values means no segment. An odd
            // count would read past the end.
            int numPoints = points.Count;
            if (numPoints < 4)
                return false;

            RectangleF r=new RectangleF((float)xR,(float)yR,(float)wR,(float)hR);
            double x1 = points[0], y1 = points[1];
            int i = 2;
            while (i < numPoints)
            {
                double x=x1,y=y1;
                x1 = points[i++];
                y1 = points[i++];

                // Only consecutive pairs are tested; the polygon is not closed from last point
                // back to first.
                if (lineIntersectsRect(x,y,x1,y1,ref r))
                    return true;
            }

            return false;
        }




        public static double distance(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        }

        //
        // prüfen ob ein Punkt auf ein Polygon liegt, wenn dieser soll der Schnittpunkt zurück gegeben werden
        //
        public static bool pointOnPolygon(List<double> points, ref double x, ref double y, int radius)
        {
            int numPoints = points.Count;
            if (numPoints < 4)
                return false;
            // Vertices are checked before segments, so a point near a corner snaps to the corner.
            double x1 = points[0], y1 = points[1];

            // man prüft erste einmal ob der Maus_Punkt der Punkte_Radius im uml. Kreis ist
            if (distance(x, y, x1, y1) < radius)
            {
                x = x1;
                y = y1;
                return true;
            }

            int i = 2;
            while (i < numPoints)
            {
                double x0 = x1;
                double y0 = y1;

                x1 = points[i++];
                y1 = points[i++];

                // man prüft erste einmal ob der Maus_Punkt der Punkte_Radius im uml. Kreis ist
                if (distance(x, y, x1, y1) < radius)
                {
                    x = x1;
                    y = y1;
                    return true;
                }


                // man prüft ob der Schnittpunkt, der Senkrechten von Punkt auf die Strecke, in der Streckenlänge liegt
                double xS, yS;
                // Geradengleichung
                if (Tools.lineIntersection(x0, y0, x0 - x1, y0 - y1,
                        x, y, y0 - y1, x1 - x0,
                        out xS, out yS) == 1)
                {
                    // ist der Schnittpunkt in der Streckenlänge?
                    if ((x0 - xS) * (x1 - xS) <= 0.001 &&
                         (y0 - yS) * (y1 - yS) <= 0.000001)
                    {
                        if (distance(x, y, xS, yS) < radius)
                        {
                            x = xS;
                            y = yS;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        //
        // nach der an erster Stelle stehenden Punkt der Liste suchen, der einen kürzeren Abstand als maxDist (in px) zum Punkt x,y hat
        //
        // in:	x, y: x,y-Koordinaten, von dem der Abstand geprüft werden soll (deShump-Koordinaten)
        //		points: Liste, die die abzuprüfenden Punkte enthält
        //
        // return: Index des Punktes -> jede Koordinate wird gezählt
        //
        public static int findNearPoint(List<double> points, ref double x, ref double y, int maxDist)
        {
            int numPoints = points.Count;
            if (numPoints < 2)
                return -1;
            double x0 = x, y0 = y;

            int i = 0;
            while (i < numPoints)
            {
                // x and y are overwritten on every step, so on a miss they hold the last point,
                // not the input.
                x = points[i++];
                y = points[i++];

                // man prüft erste einmal ob der Maus_Punkt der Punkte_Radius im uml. Kreis ist
                if (distance(x, y, x0, y0) < maxDist)
                    return (i / 2) - 1;
            }
            return -1;
        }



        // Deklaration der statischen Felder
        public static char[] POSITION_DELIMITERS = { ';', ' ' };
        public static NumberFormatInfo NUMBER_FORMAT = new CultureInfo("en-US", false).NumberFormat;
        public static char[] STRING2FONTSTYLE_DELIMITERS = "., ".ToCharArray();
        public static char[] STRING2COLOR_DELIMITERS = "# ".ToCharArray();
    }
}
