/*
 * Converts between positive list numbers and letter numerals in bijective base 26, where there is
 * no zero digit: 1 is A, 26 is Z, 27 is AA and 53 is BA. GetInteger and GetNumeral are inverses.
 * Both map zero to an empty string, and they signal bad input with -1 and null respectively. The
 * numberer has no settings, so copies and equality checks carry no state.
 */
using System;

namespace ValdeVan.FluidTools.FlexList.Base.ListSupport
{
    public class AlphabeticNumberer : IFlexListNumberer
    {
        #region Constructor

        public AlphabeticNumberer() { }

        protected AlphabeticNumberer(AlphabeticNumberer copy) { }

        public IFlexListNumberer CreateCopy()
        {
            return new AlphabeticNumberer(this);
        }
        #endregion

        #region Public
        public int GetInteger(string numeral)
        {
            try
            {
                if (string.IsNullOrEmpty(numeral))
                {
                    return 0;
                }

                // Upper-casing lets lower-case numerals such as "ab" parse the same as "AB".
                string upper = numeral.ToUpper();

                int integer = 0;
                // Reads digits from the right, each worth (letter index + 1) times 26 to the power
                // of its place; for "AB", B gives 2·1 and A gives 1·26, so the result is 28.
                for (int i = 0; i < upper.Length; i++)
                {
                    char digit = upper[upper.Length - 1 - i];
                    int k = m_Base.IndexOf(digit);
                    if (k < 0)
                    {
                        return -1;
                    }

                    integer += (k + 1) * (int)Math.Pow(m_Base.Length, i);
                }
                return integer;
            }
            catch (Exception e)
            {

            }
            return -1;
        }

        public string GetNumeral(int integer)
        {
            if (integer == 0)
            {
                return string.Empty;
            }
            if (integer < 0)
            {
                return null;
            }

            try
            {
                string numeral = string.Empty;

                double decimalValue = integer;
                double b = m_Base.Length;
                int n = 0;
                int emergencyCounter = 99;
                do
                {
                    // Subtracting one after the ceiling keeps each digit value in 1..26 rather
                    // than 0..25. For 28 the quotient is 1 and n is 1, giving B; then 1 gives
                    // quotient 0 and n 0, giving A, so the result is "AB".
                    double quotient = Math.Ceiling(decimalValue / b) - 1;
                    n = (int)(decimalValue - quotient * b) - 1;
                    decimalValue = quotient;

                    if (n >= 0 && n < m_Base.Length)
                    {
                        numeral = numeral.Insert(0, m_Base[n].ToString());
                    }

                    --emergencyCounter;
                }
                while (decimalValue > 0 && emergencyCounter > 0);

                if (emergencyCounter < 0)
                {
                    return null;
                }

                return numeral;
            }
            catch (Exception e)
            {

            }
            return null;

        }

        public string Example()
        {
            // Shows the roll-over points, producing "A, B, C, ... Z, AA, AB, ... AZ, BA, BB, ...
            // ".
            return GetNumeral(1) + ", " + GetNumeral(2) + ", " + GetNumeral(3) + ", ... " + GetNumeral(26)
                   + ", " + GetNumeral(27) + ", " + GetNumeral(28) + ", ... " + GetNumeral(52) + ", " + GetNumeral(53)
                   + ", " + GetNumeral(54) + ", ... ";
        }

        public bool IsEqualTo(IFlexListNumberer other)
        {
            try
            {
                if (other == null)
                {
                    return false;
                }
                if ((object)this == other)
                {
                    return true;
                }
                // Any two AlphabeticNumberer instances count as equal because the type has no
                // configurable members.
                if (!(other is AlphabeticNumberer))
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {

            }
            return false;
        }

        #endregion

        #region Fields

        private readonly string m_Base = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        #endregion
    }
}
