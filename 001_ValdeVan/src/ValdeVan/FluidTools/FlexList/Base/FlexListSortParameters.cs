/*
 * Defines the fixed set of sort and filter modes for list values (natural, plain string and
 * decimal), each a singleton nested subclass that supplies its own comparison and its own range
 * test. Every instance registers itself in a shared static list from the private constructor.
 * Parse looks modes up in that list by internal name or display key and falls back to natural.
 * Implicit conversions to and from string go through ToString and Parse, so a mode can be stored
 * as its internal name and read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Base
{
    public abstract class FlexListSortParameters
    {
        #region Operations

        /// <summary>
        /// Implementations return true when userInput satisfies op1 against value1 and, unless op2
        /// is Undefined, also satisfies op2 against value2; the second condition is optional, never
        /// an alternative.
        /// </summary>
        public abstract bool Test(string userInput, FlexListTestOperation op1, string value1, FlexListTestOperation op2, string value2, StringComparison stringComparison);
        public abstract int Compare(string x, string y, StringComparison stringComparison);

        #region Naked Number Mode

        public class NakedNumber : FlexListSortParameters
        {
            #region Constructor

            /// <summary>
            /// The first argument is the internal name that ToString returns; the second is the
            /// display key, and Parse accepts either.
            /// </summary>
            public NakedNumber() : base("natural", "~ModeDefault") { }

            #endregion

            #region Public

            public override bool Test(string userInput, FlexListTestOperation op1, string value1, FlexListTestOperation op2, string value2, StringComparison stringComparison)
            {
                if (op1.DoNaturalStringComparison(userInput, value1, stringComparison))
                {
                    // Casting to object makes this a reference comparison with the Undefined
                    // singleton, so any overloaded inequality operator on the operation type is
                    // bypassed.
                    if (((object)op2) != FlexListTestOperation.Undefined)
                    {
                        if (op2.DoNaturalStringComparison(userInput, value2, stringComparison))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                return false;
            }

            public override int Compare(string x, string y, StringComparison stringComparison)
            {
                return NaturalComparer.Compare(x, y, stringComparison);
            }

            #endregion
        }

        #endregion

        #region String Mode

        public class AlphabeticString : FlexListSortParameters
        {
            #region Constructor

            public AlphabeticString()
                : base("string", "~ModeAlphabetic")
            {
            }

            #endregion

            #region Public

            public override bool Test(string userInput, FlexListTestOperation op1, string value1, FlexListTestOperation op2, string value2, StringComparison stringComparison)
            {
                if (op1.DoStringComparison(userInput, value1, stringComparison))
                {
                    if (((object)op2) != FlexListTestOperation.Undefined)
                    {
                        if (op2.DoStringComparison(userInput, value2, stringComparison))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                return false;
            }

            public override int Compare(string x, string y, StringComparison stringComparison)
            {
                return string.Compare(x, y, stringComparison);
            }

            #endregion
        }

        #endregion

        #region Decimal Mode

        public class DecimalNumber : FlexListSortParameters
        {
            #region Constructor

            public DecimalNumber()
                : base("decimal", "~ModeNumber")
            {
            }

            #endregion

            #region Public

            /// <summary>
            /// The decimal test and comparison ignore the stringComparison argument; it is not
            /// passed on to either call.
            /// </summary>
            public override bool Test(string userInput, FlexListTestOperation op1, string value1, FlexListTestOperation op2, string value2, StringComparison stringComparison)
            {
                if (op1.DoDecimalStringComparison(userInput, value1))
                {
                    if (((object)op2) != FlexListTestOperation.Undefined)
                    {
                        if (op2.DoDecimalStringComparison(userInput, value2))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                return false;
            }

            public override int Compare(string x, string y, StringComparison stringComparison)
            {
                return DecimalComparer.Compare(x, y);
            }

            #endregion
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Private, so only the nested mode classes can derive. Each new instance appends itself to
        /// the shared list, which makes that list the registry that Parse searches.
        /// </summary>
        private FlexListSortParameters(string name, string _displayName)
        {
            _name = name;
            DisplayName = _displayName;
            All.Add(this);
        }

        #endregion

        #region Properties

        public string DisplayName { get; }
        public static IList<FlexListSortParameters> All
        {
            get { return m_All; }
        }

        #endregion

        #region Public

        /// <summary>
        /// Scans the modes in registration order (natural, string, decimal) and returns the first
        /// whose internal name or display key equals input, ignoring case; for example "DECIMAL"
        /// and "~ModeNumber" both yield Decimal.
        /// </summary>
        public static FlexListSortParameters Parse(string input)
        {
            foreach (FlexListSortParameters mode in m_All)
            {
                if (string.Equals(input, mode._name, StringComparison.OrdinalIgnoreCase))
                {
                    return mode;
                }
                if (string.Equals(input, mode.DisplayName, StringComparison.OrdinalIgnoreCase))
                {
                    return mode;
                }
            }

            // Unknown, empty or null input yields Natural rather than null, so callers always get
            // a usable mode.
            return Natural;
        }

        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// Yields the internal name, not the display key, so a mode stored as a string and
        /// converted back through Parse returns the same instance.
        /// </summary>
        public static implicit operator string(FlexListSortParameters alignment)
        {
            return alignment.ToString();
        }

        public static implicit operator FlexListSortParameters(string input)
        {
            return Parse(input);
        }

        #endregion

        #region Static Fields and Constants

        /// <summary>
        /// Must stay declared above the three mode fields. Static initializers run in textual
        /// order, and each mode's constructor adds itself to this list, which would otherwise still
        /// be null.
        /// </summary>
        private static List<FlexListSortParameters> m_All = new List<FlexListSortParameters>();

        public static readonly FlexListSortParameters Natural = new NakedNumber();
        public static readonly FlexListSortParameters String = new AlphabeticString();
        public static readonly FlexListSortParameters Decimal = new DecimalNumber();

        #endregion

        #region Fields

        private string _name;

        #endregion
    }
}
