using System;

namespace FluidTools
{
	public partial class ObjectPropertiesDialog
    {
        /// <summary>
        /// Fixed en-US format, so number text always uses "." as the decimal separator regardless
        /// of the user's locale.
        /// </summary>
        public static System.Globalization.NumberFormatInfo _f138_ = new System.Globalization.CultureInfo("en-US", false).NumberFormat;

        public class DesignationItem
        {
            public long id;
            public string designation;

            public DesignationItem(long Id, string Designation)
            {
                id = Id;
                designation = Designation;
            }

            public override string ToString()
            {
                // A list control shows the caption rather than the id.
                return designation;
            }
        }

        #region object comparison

        public class TrimmedOperatorComparer : System.Collections.Generic.IComparer<string>
        {
            static char[] trimChars = "+-/:*%<>~()".ToCharArray();
            public int Compare(string x, string y)
            {
                // Only leading and trailing operator characters or brackets are trimmed, so
                // "(a+b)" and "a+b" compare equal. A null argument throws.
                return string.Compare(x.Trim(trimChars), y.Trim(trimChars));
            }
        }

        #endregion
        #region arrange connectors

        public class ConnectorSideComparer : System.Collections.Generic.IComparer<GalriVia.FTConnector>
        {
            GalriVia.PointD center;

            public ConnectorSideComparer(GalriVia.PointD c)
            {
                center = c;
            }

            public int Compare(GalriVia.FTConnector ca, GalriVia.FTConnector cb)
            {
                GalriVia.PointD a = ca.Center;
                GalriVia.PointD b = cb.Center;

                // Connectors left of the centre always sort before those at or right of it; X
                // equal to the centre counts as the right side.
                if (a.X < center.X && b.X >= center.X)
                {
                    return -1;
                }
                if (a.X >= center.X && b.X < center.X)
                {
                    return 1;
                }
                // Same-side connectors are ordered by Y, but the difference is rounded, so centres
                // less than half a unit apart compare as equal (0.4 gives 0), and differences
                // beyond int range overflow the cast.
                return (int)Math.Round(a.Y - b.Y);
            }
        }

        #endregion

        static int _f14d4_ = 0;

    }
}

namespace FluidTools
{
    public partial class ObjectPropertiesDialog
    {
        public enum DialogTab
        {
            _e5a_,
            _e5b_,
            _e5c_,
            _e5d_,
            _e5e_,
            _e5f_,
            _e60_,
            _e61_,
            _e62_,
            _e63_,
            _e64_,
            OPC,
            DDE,
            _e65_,
            _e66_,
            _e67_,
        }
    }
}
