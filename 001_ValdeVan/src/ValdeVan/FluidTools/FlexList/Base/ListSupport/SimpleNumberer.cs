/*
 * Turns list numbers into decimal numerals and back using an arithmetic sequence. Number n becomes
 * (n − 1) × IntegerIncrement + IntegerOffset, zero-padded to IntegerMinimumWidth and wrapped in
 * Prefix and Postfix. GetInteger undoes these steps in reverse order. Both directions map zero to
 * an empty string and report failure as -1 or null. Copies and equality checks cover all five
 * settings.
 */
using System;
namespace ValdeVan.FluidTools.FlexList.Base.ListSupport
{
    public class SimpleNumberer : IFlexListNumberer
    {
        #region Constructor

        public SimpleNumberer() { }

        protected SimpleNumberer(SimpleNumberer copy)
        {
            Prefix = copy.Prefix;
            Postfix = copy.Postfix;
            IntegerOffset = copy.IntegerOffset;
            IntegerIncrement = copy.IntegerIncrement;
            IntegerMinimumWidth = copy.IntegerMinimumWidth;
        }

        public IFlexListNumberer CreateCopy()
        {
            return new SimpleNumberer(this);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Uses the defaults (offset 1, increment 1, no padding), so it numbers 1, 2, 3 and so on.
        /// </summary>
        public static readonly SimpleNumberer Default = new SimpleNumberer();

        public string Prefix
        {
            get
            {
                // A null prefix reads as empty, so numbering, parsing and comparison all treat
                // null and empty alike.
                return _prefix ?? String.Empty;
            }

            set
            {
                _prefix = value;
            }
        }

        public string Postfix
        {
            get
            {
                return _postfix ?? String.Empty;
            }

            set
            {
                _postfix = value;
            }
        }


        public int IntegerOffset
        {
            get;
            set;
        } = 1;

        public int IntegerIncrement
        {
            get;
            set;
        } = 1;

        public int IntegerMinimumWidth
        {
            get;
            set;
        }

        #endregion

        #region Public

        public int GetInteger(string numeral)
        {
            if (string.IsNullOrEmpty(numeral))
            {
                return 0;
            }

            string workNumeral;
            try
            {
                workNumeral = numeral;

                // When a prefix or postfix is set, a numeral missing it is rejected with -1
                // instead of being parsed without it.
                if (!string.IsNullOrEmpty(Prefix))
                {
                    if (workNumeral.StartsWith(Prefix))
                    {
                        workNumeral = workNumeral.Substring(Prefix.Length);
                    }
                    else
                    {
                        return -1;
                    }
                }

                if (!string.IsNullOrEmpty(Postfix))
                {
                    if (workNumeral.EndsWith(Postfix))
                    {
                        workNumeral = workNumeral.Substring(0, workNumeral.Length - Postfix.Length);
                    }
                    else
                    {
                        return -1;
                    }
                }

                int value;
                if (int.TryParse(workNumeral, out value))
                {
                    // Reverses GetNumeral with integer division. With offset 10 and increment 5,
                    // "20" reads as (20 − 10) / 5 + 1 = 3, and off-step values truncate, so "22"
                    // is also 3. An increment of zero throws, and the catch turns that into -1.
                    return (value - IntegerOffset) / IntegerIncrement + 1;
                }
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
                // For example, offset 10, increment 5, width 3 and prefix "P-" turn 3 into 20 and
                // then into "P-020".
                int value = (integer - 1) * IntegerIncrement + IntegerOffset;

                // The D format pads with leading zeros up to the width, so width 3 turns 7 into
                // "007"; width 0 adds no padding.
                string numeral = value.ToString("D" + IntegerMinimumWidth);

                if (!string.IsNullOrEmpty(Prefix))
                {
                    numeral = numeral.Insert(0, Prefix);
                }
                if (!string.IsNullOrEmpty(Postfix))
                {
                    numeral = numeral + Postfix;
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
            string example = string.Empty;
            // Shows numbers 1 to 5, so the defaults give "1, 2, 3, 4, 5, ...".
            for (int i = 1; i < 6; i++)
            {
                example += GetNumeral(i);
                example += ", ";
            }
            example += "...";

            return example;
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
                // Any SimpleNumberer, including a derived type, is compared by its settings; any
                // other numberer is never equal.
                SimpleNumberer simple = other as SimpleNumberer;
                if (simple == null)
                {
                    return false;
                }

                // Compares through the getters, so a null and an empty prefix or postfix count as
                // equal, while casing must match exactly.
                if (!string.Equals(Prefix, simple.Prefix, StringComparison.Ordinal))
                {
                    return false;
                }
                if (!String.Equals(Postfix, simple.Postfix, StringComparison.Ordinal))
                {
                    return false;
                }

                if (IntegerOffset != simple.IntegerOffset)
                {
                    return false;
                }
                if (IntegerIncrement != simple.IntegerIncrement)
                {
                    return false;
                }
                if (IntegerMinimumWidth != simple.IntegerMinimumWidth)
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

        private string _prefix;

        private string _postfix;

        #endregion
    }
}
