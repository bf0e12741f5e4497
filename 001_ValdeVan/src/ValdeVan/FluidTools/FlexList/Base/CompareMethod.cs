/*
 * Defines a closed set of comparison operators for filter criteria. Each operator is a singleton
 * that adds itself to a shared static list when the class is initialized. Every operator
 * implements the same five comparisons: decimal text, natural string order, plain string order,
 * integers and doubles. Parse finds an operator by short name or symbol in that list and falls
 * back to Undefined, and the implicit conversions tie that lookup to ToString so operators can be
 * stored as strings. Two helpers at the end turn a text right operand into an int or a double and
 * then call the typed comparison.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;




namespace ValdeVan.FluidTools.FlexList.Base
{
	#region #define of Filter criteria

	/// <summary>
    /// This class defines the standard compare method for a FluidTools Object
	/// </summary>
    public abstract class CompareMethod
    {
        #region Name Cache
        /// <summary>
        /// Short name such as "eq" or "lt"; Parse matches against it and ToString returns it, but
        /// no property exposes it.
        /// </summary>
        private string m_Name;
        #endregion

        /// <summary>
        /// Each operator answers these for one pair of operands, and the caller chooses which form
        /// applies. The decimal and natural forms use the sign returned by DecimalComparer and
        /// NaturalComparer, so their ordering is defined there.
        /// </summary>
        public abstract bool DoNaturalStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison);
        public abstract bool DoStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison);
        public abstract bool DoDecimalStringComparison(string leftOperand, string rightOperand);
        public abstract bool DoIntStringComparison(int leftOperand, int rightOperand);
        public abstract bool DoDoubleStringComparison(double leftOperand, double rightOperand);

        /// <summary>
        /// Returns the same list Parse searches, in registration order, with Undefined first.
        /// </summary>
        public static IList<CompareMethod> All { get { return m_All; } }

        /// <summary>
        /// An alternative spelling of the operator that Parse also accepts.
        /// </summary>
        public string Symbol { get; private set; }
        public string DisplayName { get; private set; }

        /// <summary>
        /// Private, so only the nested operator classes can derive. Each construction appends the
        /// new instance to m_All, so m_All must already exist when the static instances are
        /// created.
        /// </summary>
        private CompareMethod(string name, string symbol, string displayName)
        {
            this.m_Name = name;
            this.Symbol = symbol;
            this.DisplayName = displayName;
            m_All.Add(this);
        }
        /// <summary>
        /// Checks each registered operator in order, first against its name and then against its
        /// symbol, ignoring case; the first hit wins. For example, "GE" matches the name "ge" and
        /// "&gt;=" matches the symbol of the same operator. Input that matches nothing, including
        /// null, returns Undefined rather than null.
        /// </summary>
        public static CompareMethod Parse(string input){

            foreach (CompareMethod cm in m_All){
                if (string.Equals(input, cm.m_Name, StringComparison.OrdinalIgnoreCase)){
                    return cm;
                }
                if (string.Equals(input, cm.Symbol, StringComparison.OrdinalIgnoreCase)){
                    return cm;
                }
            }
            return Undefined;
        }
     
        /// <summary>
        /// Returns the short name, so converting an operator to string and back through Parse gives
        /// the same instance: GE becomes "ge", and "ge" parses to GE.
        /// </summary>
        public override string ToString()
        {
            return m_Name;
        }
        /// <summary>
        /// Lets an operator be used where a string is expected, yielding its short name.
        /// </summary>
        public static implicit operator string(CompareMethod d)
        {
            return d.ToString();
        }
        /// <summary>
        /// Lets a stored name or symbol be assigned directly to a CompareMethod variable; unknown
        /// text becomes Undefined.
        /// </summary>
        public static implicit operator CompareMethod(string input)
        {
            return Parse(input);
        }


        /// <summary>
        /// Fallback for unrecognized input: every comparison returns false, so a criterion using it
        /// matches nothing.
        /// </summary>
        private class UndefinedCompareMethod : CompareMethod
        {
            internal UndefinedCompareMethod()
                : base("", "", "")
            {
            }
            public override bool DoDecimalStringComparison(string leftOperand, string rightOperand)
            {
                return false;
            }
            public override bool DoDoubleStringComparison(double leftOperand, double rightOperand)
            {
                return false;
            }
            public override bool DoIntStringComparison(int leftOperand, int rightOperand)
            {
                return false;
            }
            public override bool DoNaturalStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
                return false;
            }
            public override bool DoStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
                return false;
            }
        }
        /// <summary>
        /// Numeric and decimal forms test for equal values; both string forms test equality under
        /// the given StringComparison, so natural ordering plays no part.
        /// </summary>
        private class IsEqualToCompareMethod : CompareMethod
        {
            public IsEqualToCompareMethod()
                : base("eq", "=", "~IsEqualTo")
            {
            }
            public override bool DoDecimalStringComparison(string leftOperand, string rightOperand)
            {
                return DecimalComparer.Compare(leftOperand, rightOperand) == 0;
            }
            public override bool DoDoubleStringComparison(double leftOperand, double rightOperand)
            {
                return (leftOperand == rightOperand);
            }
            public override bool DoIntStringComparison(int leftOperand, int rightOperand)
            {
                return (leftOperand == rightOperand);
            }
            public override bool DoNaturalStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
                return string.Equals(leftOperand, rightOperand, stringComparison);
            }
            public override bool DoStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
                return string.Equals(leftOperand, rightOperand, stringComparison);
            }
        }
        /// <summary>
        /// The exact negation of the equality operator for every operand type.
        /// </summary>
        private class IsNotEqualToCompareMethod : CompareMethod
        {
            public IsNotEqualToCompareMethod()
                : base("ne", "<>", "~IsNotEqualTo")
            {
            }
            public override bool DoDecimalStringComparison(string leftOperand, string rightOperand)
            {
                return DecimalComparer.Compare(leftOperand, rightOperand) != 0;
            }
            public override bool DoDoubleStringComparison(double leftOperand, double rightOperand)
            {
                return (leftOperand != rightOperand);
            }
            public override bool DoIntStringComparison(int leftOperand, int rightOperand)
            {
                return (leftOperand != rightOperand);
            }
            public override bool DoNaturalStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
                return !string.Equals(leftOperand, rightOperand, stringComparison);
            }
            public override bool DoStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
                return !string.Equals(leftOperand, rightOperand, stringComparison);
            }
        }
        /// <summary>
        /// Only the left operand is examined and the right one is ignored. Integers and doubles
        /// always carry a value, so they never count as empty.
        /// </summary>
        private class IsEmptyCompareMethod : CompareMethod
        {
            internal IsEmptyCompareMethod()
                : base("empty", "{}", "~IsEmpty")
            {
            }
            public override bool DoDecimalStringComparison(string leftOperand, string rightOperand)
            {
				// Decimal text counts as empty when the left string is null or has no characters.
				return string.IsNullOrEmpty(leftOperand);
            }
            public override bool DoDoubleStringComparison(double leftOperand, double rightOperand)
            {
                return false;
            }
            public override bool DoIntStringComparison(int leftOperand, int rightOperand)
            {
                return false;
            }
            public override bool DoNaturalStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
				return string.IsNullOrEmpty(leftOperand);
            }
            public override bool DoStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
				return string.IsNullOrEmpty(leftOperand);
            }
        }
        /// <summary>
        /// Mirror of the empty test: text passes when it has at least one character, and numbers
        /// always pass.
        /// </summary>
        private class IsNotEmptyCompareMethod : CompareMethod
        {
            internal IsNotEmptyCompareMethod()
                : base("notempty", "!{}", "~IsNotEmpty")
            {
            }
            public override bool DoDecimalStringComparison(string leftOperand, string rightOperand)
            {
                return !string.IsNullOrEmpty(leftOperand);
            }
            public override bool DoDoubleStringComparison(double leftOperand, double rightOperand)
            {
                return true;
            }
            public override bool DoIntStringComparison(int leftOperand, int rightOperand)
            {
                return true;
            }
            public override bool DoNaturalStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
				return !string.IsNullOrEmpty(leftOperand);
            }
            public override bool DoStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
				return !string.IsNullOrEmpty(leftOperand);
            }
        }
        /// <summary>
        /// For numbers "contains" means equality; only strings test for a substring. The substring
        /// test honors the stringComparison argument.
        /// </summary>
        private class ContainsMethod : CompareMethod
        {
            internal ContainsMethod()
                : base("contains", "[*]", "~Contains")
            {
            }
            public override bool DoDecimalStringComparison(string leftOperand, string rightOperand)
            {
                return DecimalComparer.Compare(leftOperand, rightOperand) == 0;
            }
            public override bool DoDoubleStringComparison(double leftOperand, double rightOperand)
            {
                return (leftOperand == rightOperand);
            }
            public override bool DoIntStringComparison(int leftOperand, int rightOperand)
            {
                return (leftOperand == rightOperand);
            }
            public override bool DoNaturalStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
				// An empty operand on either side means no match; otherwise it is a substring
				// search under stringComparison. For example, "Valve-12" contains "ve-1" at index
				// 3 with OrdinalIgnoreCase.
				if (string.IsNullOrEmpty(leftOperand))
				{
					return false;
				}
				if(string.IsNullOrEmpty(rightOperand))
				{
					return false;
				}
                return leftOperand.IndexOf(rightOperand, stringComparison) >= 0;
            }
            public override bool DoStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
				if (string.IsNullOrEmpty(leftOperand))
				{
					return false;
				}
				if(string.IsNullOrEmpty(rightOperand))
				{
					return false;
				}
                return leftOperand.IndexOf(rightOperand, stringComparison) >= 0;
            }
        }
        /// <summary>
        /// Inverse of the contains operator for text; numbers fall back to inequality.
        /// </summary>
        private class DoesNotContainMethod : CompareMethod
        {
            internal DoesNotContainMethod()
                : base("notcontains", "[!*]", "~DoesNotContain")
            {
            }
            public override bool DoDecimalStringComparison(string leftOperand, string rightOperand)
            {
                return DecimalComparer.Compare(leftOperand, rightOperand) != 0;
            }
            public override bool DoDoubleStringComparison(double leftOperand, double rightOperand)
            {
                return (leftOperand != rightOperand);
            }
            public override bool DoIntStringComparison(int leftOperand, int rightOperand)
            {
                return (leftOperand != rightOperand);
            }
            public override bool DoNaturalStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
				// An empty left or right operand counts as a pass here, the opposite of
				// ContainsMethod, so the two results stay complementary for every text input.
				if (string.IsNullOrEmpty(leftOperand))
				{
					return true;
				}
				if(string.IsNullOrEmpty(rightOperand))
				{
					return true;
				}
				return leftOperand.IndexOf(rightOperand, stringComparison) < 0;
            }
            public override bool DoStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
				if (string.IsNullOrEmpty(leftOperand))
				{
					return true;
				}
				if(string.IsNullOrEmpty(rightOperand))
				{
					return true;
				}
				return leftOperand.IndexOf(rightOperand, stringComparison) < 0;
            }
        }
        /// <summary>
        /// Strict ordering; the natural form uses NaturalComparer, while the plain form uses
        /// string.Compare with the given StringComparison.
        /// </summary>
        private class LessThanCompareMethod : CompareMethod
        {
            internal LessThanCompareMethod()
                : base("lt", "<", "~LessThan")
            {
            }
            public override bool DoDecimalStringComparison(string leftOperand, string rightOperand)
            {
                return DecimalComparer.Compare(leftOperand, rightOperand) < 0;
            }
            public override bool DoDoubleStringComparison(double leftOperand, double rightOperand)
            {
                return (leftOperand < rightOperand);
            }
            public override bool DoIntStringComparison(int leftOperand, int rightOperand)
            {
                return (leftOperand < rightOperand);
            }
            public override bool DoNaturalStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
                return NaturalComparer.Compare(leftOperand, rightOperand, stringComparison) < 0;
            }
            public override bool DoStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
                return string.Compare(leftOperand, rightOperand, stringComparison) < 0;
            }
        }
        private class LessThanOrEqualCompareMethod : CompareMethod
        {
            internal LessThanOrEqualCompareMethod()
                : base("le", "<=", "~LesserThanOrEqual")
            {
            }
            public override bool DoDecimalStringComparison(string leftOperand, string rightOperand)
            {
                return DecimalComparer.Compare(leftOperand, rightOperand) <= 0;
            }
            public override bool DoDoubleStringComparison(double leftOperand, double rightOperand)
            {
                // Written as equal-or-less-than, which gives the same result as <=, including
                // false when either value is NaN.
                return (leftOperand == rightOperand) || (leftOperand < rightOperand);
            }
            public override bool DoIntStringComparison(int leftOperand, int rightOperand)
            {
                return (leftOperand <= rightOperand);
            }
            public override bool DoNaturalStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
                // Strings that are equal under stringComparison pass at once; only otherwise is
                // the natural ordering consulted.
                return string.Equals(leftOperand, rightOperand, stringComparison) || NaturalComparer.Compare(leftOperand, rightOperand, stringComparison) < 0;
            }
            public override bool DoStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
                return string.Equals(leftOperand, rightOperand, stringComparison) || string.Compare(leftOperand, rightOperand, stringComparison) < 0;
            }
        }
        /// <summary>
        /// Strict greater-than, the mirror of LessThanCompareMethod for every operand type.
        /// </summary>
        private class GreaterThanCompareMethod : CompareMethod
        {
            internal GreaterThanCompareMethod()
                : base("gt", ">", "~GreaterThan")
            {
            }
            public override bool DoDecimalStringComparison(string leftOperand, string rightOperand)
            {
                return DecimalComparer.Compare(leftOperand, rightOperand) > 0;
            }
            public override bool DoDoubleStringComparison(double leftOperand, double rightOperand)
            {
                return (leftOperand > rightOperand);
            }
            public override bool DoIntStringComparison(int leftOperand, int rightOperand)
            {
                return (leftOperand > rightOperand);
            }
            public override bool DoNaturalStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
                return NaturalComparer.Compare(leftOperand, rightOperand, stringComparison) > 0;
            }
            public override bool DoStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
                return string.Compare(leftOperand, rightOperand, stringComparison) > 0;
            }
        }
        /// <summary>
        /// Inclusive greater-than, built like the less-than-or-equal operator, with equality tested
        /// first for strings and doubles.
        /// </summary>
        private class GreaterThanOrEqualCompareMethod : CompareMethod
        {
            internal GreaterThanOrEqualCompareMethod()
                : base("ge", ">=", "~GreaterThanOrEqual")
            {
            }
            public override bool DoDecimalStringComparison(string leftOperand, string rightOperand)
            {
                return DecimalComparer.Compare(leftOperand, rightOperand) >= 0;
            }
            public override bool DoDoubleStringComparison(double leftOperand, double rightOperand)
            {
                return (leftOperand == rightOperand) || (leftOperand > rightOperand);
            }
            public override bool DoIntStringComparison(int leftOperand, int rightOperand)
            {
                return (leftOperand >= rightOperand);
            }
            public override bool DoNaturalStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
                return string.Equals(leftOperand, rightOperand, stringComparison) || NaturalComparer.Compare(leftOperand, rightOperand, stringComparison) > 0;
            }
            public override bool DoStringComparison(string leftOperand, string rightOperand, StringComparison stringComparison)
            {
                return string.Equals(leftOperand, rightOperand, stringComparison) || string.Compare(leftOperand, rightOperand, stringComparison) > 0;
            }
        }

        /// <summary>
        /// Declared before the operator instances because static initializers run in textual order.
        /// If it were placed after them, the constructors' m_All.Add would run on a null list and
        /// the type initializer would fail.
        /// </summary>
        private static List<CompareMethod> m_All = new List<CompareMethod>();

        /// <summary>
        /// Created first, so it is the first entry in All and the first one Parse tests.
        /// </summary>
        public static readonly CompareMethod Undefined = new UndefinedCompareMethod();
        /// <summary>
        /// The operator instances; their creation order is the order in which Parse searches and
        /// All lists them.
        /// </summary>
        public static readonly CompareMethod EQ = new IsEqualToCompareMethod();
        public static readonly CompareMethod NE = new IsNotEqualToCompareMethod();
        public static readonly CompareMethod EMPTY = new IsEmptyCompareMethod();
        public static readonly CompareMethod NOTEMPTY = new IsNotEmptyCompareMethod();
        public static readonly CompareMethod CONTAINS = new ContainsMethod();
        public static readonly CompareMethod NOTCONTAINS = new DoesNotContainMethod();
        public static readonly CompareMethod LT = new LessThanCompareMethod();
        public static readonly CompareMethod LE = new LessThanOrEqualCompareMethod();
        public static readonly CompareMethod GT = new GreaterThanCompareMethod();
        public static readonly CompareMethod GE = new GreaterThanOrEqualCompareMethod();

        /// <summary>
        /// Converts the text right operand to an int before the typed comparison. Commas become
        /// periods and the text is parsed with invariant culture. Null, empty or unparseable text
        /// leaves the operand at 0, so "abc" compares like 0.
        /// </summary>
        public bool DoIntStringComparison(int leftOperand, string rightOperand)
        {
			int rightOperandAsInt = 0;
			if(!string.IsNullOrEmpty(rightOperand))
			{
				int.TryParse(rightOperand.Replace(",", "."), System.Globalization.NumberStyles.Any,  System.Globalization.CultureInfo.InvariantCulture, out rightOperandAsInt);
			}
            return DoIntStringComparison(leftOperand, rightOperandAsInt);
        }
        /// <summary>
        /// The same conversion for doubles: "2,5" becomes "2.5" and parses as 2.5, while text that
        /// cannot be parsed compares as 0.
        /// </summary>
        public bool DoDoubleStringComparison(double leftOperand, string rightOperand)
        {
			double rightOperandAsDouble = 0;
			if(!string.IsNullOrEmpty(rightOperand))
			{
				double.TryParse(rightOperand.Replace(",","."), System.Globalization.NumberStyles.Any,  System.Globalization.CultureInfo.InvariantCulture, out rightOperandAsDouble);
			}
            return DoDoubleStringComparison(leftOperand, rightOperandAsDouble);
        }
    }
	#endregion
}
