/*
 * Orders two strings by the first number found in each, so the text around the digits is ignored.
 * A string that is null, empty or holds no number counts as zero, and any exception reports the
 * pair as equal.
 */
using ValdeVan.Common;
using System;

namespace ValdeVan.FluidTools.FlexList.Base
{
    public static class DecimalComparer
    {
        /// <summary>
        /// Matches an optional minus sign and digits, with a fraction only after a dot, so "1,5"
        /// yields 1 and "abc 12.5 kg" yields 12.5.
        /// </summary>
        private static System.Text.RegularExpressions.Regex m_NumberRegex = new System.Text.RegularExpressions.Regex( @"-?[0-9]+(\.[0-9]+)?", System.Text.RegularExpressions.RegexOptions.Compiled );

        public static int Compare( string x, string y )
        {
            try
            {
                decimal valueX = 0;
                decimal valueY = 0;

                if (!string.IsNullOrEmpty( x ))
                    decimal.TryParse( m_NumberRegex.Match( x ).Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out valueX );
                if (!string.IsNullOrEmpty( y ))
                    decimal.TryParse( m_NumberRegex.Match( y ).Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out valueY );
                return decimal.Compare( valueX, valueY );
            }
            catch (Exception)
            {
            }
            return 0;
        }
    }
}
