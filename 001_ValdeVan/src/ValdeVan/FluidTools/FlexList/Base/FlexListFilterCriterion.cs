/*
 * Implements one leaf of a filter tree: a property name tested with a first operator and value.
 * When a second operator is set, its comparison with the second value must also hold.
 * MeetsCriteria fetches the property from the subject, settles missing values itself, and
 * otherwise hands the test to the value object. The internal overloads for string, integer, double
 * and boolean values hold the per-type comparisons. The same settings are saved to and loaded from
 * XML attributes, compared in IsEqualTo and copied, and the enumerator yields the criterion itself
 * so groups can list their leaves.
 */
using ValdeVan.Common;
using ValdeVan.Common.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace ValdeVan.FluidTools.FlexList.Base
{
    /// <summary>
    /// Filterkritterium (Attribut, Operator und Wert mit boolscher Logik)
    /// </summary>
    public class FlexListFilterCriterion : IFlexListFilterElement, IEnumerable<FlexListFilterCriterion>
    {
        /// <summary>
        /// Equality of strings and of boolean texts ignores case under the current culture, so
        /// "Yes" and "yes" match when filtering.
        /// </summary>
        private readonly StringComparison m_EqualsStringComparison = StringComparison.CurrentCultureIgnoreCase;

        /// <summary>
        /// Eindeutige Identifikation
        /// </summary>
        public string Ident { get; set; }

        /// <summary>
        /// Attributsname des Filterausdrucks
        /// </summary>
        public string Property { get; set; }

        /// <summary>
        /// Anzeigenamen des Filterausdrucks (falls die Eigentschaft benötigt wird)
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Operator des Filterausdrucks
        /// </summary>
        public FlexListFilterOperator Operator1 { get; set; }

        /// <summary>
        /// Vergleichswert des Filterausdrucks
        /// </summary>
        public string Value1 { get; set; }

        /// <summary>
        /// Zweiter Operator des Filterausdrucks
        /// </summary>
        public FlexListFilterOperator  Operator2 { get; set; }

        /// <summary>
        /// Vergleichswert des zweiten Operators
        /// </summary>
        public string Value2 { get; set; }

        /// <summary>
        /// gibt an in welchem format die daten gecheckt werden (z.B. Datum oder allgemein)
        /// </summary>
        public FlexListCompareMode CompareAs { get; set; }

        /// <summary>
        /// Gibt an, ob der Filterausdruck schnell änderbar ist
        /// </summary>
        public bool FastChangeable { get; set; }

        /// <summary>
        /// Gibt an, ob die Operatoren gesperrt sind
        /// </summary>
        public bool LockedOperators { get; set; }

        /// <summary>
        /// The first operator under its short name.
        /// </summary>
        public FlexListFilterOperator Operator { get { return Operator1; } set { Operator1 = value; } }

        /// <summary>
        /// The first comparison value under its short name.
        /// </summary>
        public string Value { get { return Value1; } set { Value1 = value; } }

        /// <summary>
        /// A criterion that can be changed quickly is offered among the additional filters,
        /// together with the values found in the selection.
        /// </summary>
        public bool IsVisibleForAdditionalFilters { get { return FastChangeable; } }

        /// <summary>
        /// True when the criterion compares its property with a single value for equality.
        /// </summary>
        public bool IsComparison { get { return Operator1 == FlexListFilterOperator.EQ && Operator2 == FlexListFilterOperator.Undefined; } }

        /// <summary>
        /// The defaults are empty texts, both operators Undefined, Natural comparison, and locked
        /// operators with FastChangeable left false. With no property set, such a criterion accepts
        /// every non-null subject.
        /// </summary>
        public FlexListFilterCriterion() : base()
        {
            Ident               = "";
            Property            = "";
            DisplayName         = "";
            Operator1 = FlexListFilterOperator.Undefined;
            Value1   = "";
            Operator2 = FlexListFilterOperator.Undefined;
            Value2   = "";
            CompareAs = FlexListCompareMode.Natural;
            LockedOperators = true;
        }

        /// <summary>
        /// Copies all ten settings. CreateCopy uses this constructor, so copied groups get criteria
        /// of their own.
        /// </summary>
        protected FlexListFilterCriterion( FlexListFilterCriterion filterCriterion )
        {
            this.Ident               = filterCriterion.Ident;
            this.Property            = filterCriterion.Property;
            this.DisplayName         = filterCriterion.DisplayName;
            this.Operator1 = filterCriterion.Operator1;
            this.Value1   = filterCriterion.Value1;
            this.Operator2 = filterCriterion.Operator2;
            this.Value2   = filterCriterion.Value2;
            this.CompareAs = filterCriterion.CompareAs;
            this.FastChangeable = filterCriterion.FastChangeable;
            this.LockedOperators = filterCriterion.LockedOperators;
        }

        /// <summary>
        /// Returns the copy typed as a filter element, so groups can copy their children without
        /// knowing their kind.
        /// </summary>
        public IFlexListFilterElement CreateCopy()
        {
            return new FlexListFilterCriterion( this );
        }

        /// <summary>
        /// prüft ob das übergebene Element dem Filterkritterium genügt
        /// </summary>
        /// <param name="testSubject">zu prüfendes Element</param>
        /// <returns>Liefert wahr, wenn das übergebene Element den Filterkritterien genügt</returns>
        public bool MeetsCriteria( IFlexListObject testSubject )
        {
            // A null subject fails even when the operator is EMPTY.
            if (testSubject == null)
            {
                return false;
            }

            try
            {
                // No property name means there is nothing to test, so the subject passes.
                if (string.IsNullOrEmpty( this.Property ) == true)
                {
                    return true;
                }

                var value = testSubject.GetPropertyValue( this.Property, null );
                // A value that is null, empty or not found passes only when the first operator is
                // EMPTY. Operator2 and both comparison values are not looked at.
                if (value == null || value == FlexListPropertyValue.Empty || value == FlexListPropertyValue.PropertyNotFound)
                {
                    return ( this.Operator1 == FlexListFilterOperator.EMPTY ? true : false );
                }

                return value.MeetsCriteria( this );
            }
            catch (Exception)
            {
            }
            return false;
        }

        internal bool MeetsCriteria( StringPropertyValue criterion )
        {
            // Only strings go through the compare mode, which receives both operator and value
            // pairs. The integer, double and boolean overloads ignore CompareAs.
            return this.CompareAs.Test( criterion.Value, Operator1, Value1, Operator2, Value2, m_EqualsStringComparison );
        }

        internal bool MeetsCriteria( IntegerPropertyValue criterion )
        {
            try
            {
                // The integer value is first compared with Value1. If Operator2 is set, the
                // comparison with Value2 must also pass, so two bounds can describe a range. A
                // failed first test, a failed second test, or any exception returns false.
                if (this.Operator1.DoIntStringComparison( criterion.Value, Value1 ) == true)
                {
                    if (this.Operator2 != FlexListFilterOperator.Undefined)
                    {
                        if (this.Operator2.DoIntStringComparison( criterion.Value, Value2 ) == true)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        internal bool MeetsCriteria( DoublePropertyValue criterion )
        {
            try
            {
                // Same two-step rule as the integer case, with the comparison done on doubles.
                if (this.Operator1.DoDoubleStringComparison( criterion.Value, Value1) == true)
                {
                    if (this.Operator2 != FlexListFilterOperator.Undefined)
                    {
                        if (this.Operator2.DoDoubleStringComparison( criterion.Value, Value2 ) == true)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        internal bool MeetsCriteria( BooleanPropertyValue criterion )
        {
            try
            {
                // The boolean is compared as text from GetValue against Value1 and, if Operator2
                // is set, against Value2, ignoring case.
                if (this.Operator1.DoStringComparison( criterion.GetValue(), Value1, m_EqualsStringComparison ) == true)
                {
                    if (Operator2 != FlexListFilterOperator.Undefined)
                    {
                        if (Operator2.DoStringComparison( criterion.GetValue(), Value2, m_EqualsStringComparison ) == true)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Nummerierung der Kritterienparameter (um Wechselwirkungsprobleme zu vermeiden)
        /// </summary>
        public string GetWhereExpression( ref int criteriaCounter )
        {
            // Hands out the current number and advances the counter. With the counter at 3, this
            // returns "3" and leaves 4, so each criterion in a group's expression gets a distinct
            // number in tree order.
            var counter = criteriaCounter.ToString();
            criteriaCounter++;
            return counter;
        }

        /// <summary>
        /// Attribute names used by Save and Load; the element itself is named "criterion".
        /// </summary>
        private class XmlTags
        {
            public static string criterion         = @"criterion";

            public static string ident           = "ident";

            public static string property        = "property";

            public static string display_name    = "display-name";

            public static string op1         = "op1";

            public static string value1          = "value1";

            public static string op2         = "op2";

            public static string value2          = "value2";

            public static string compare_as      = "compare-as";

            public static string fast_changeable = "fast-changeable";

            public static string locked_operators = "locked-operators";
        }

        public XmlElement Save( XmlDocument doc )
        {
            // An exception while adding attributes still returns the element, holding those
            // written so far.
            var criterionElement = doc.CreateElement( XmlTags.criterion );
            try
            {
                // Only non-default settings become attributes: empty texts, Undefined operators,
                // Natural comparison and false flags are left out.
                if (string.IsNullOrEmpty( this.Ident ) == false)
                {
                    criterionElement.AddAttribute( XmlTags.ident, this.Ident );
                }

                if (string.IsNullOrEmpty( this.Property ) == false)
                {
                    criterionElement.AddAttribute( XmlTags.property, this.Property );
                }

                if (string.IsNullOrEmpty( this.DisplayName ) == false)
                {
                    criterionElement.AddAttribute( XmlTags.display_name, this.DisplayName );
                }

                if (this.Operator1 != FlexListFilterOperator.Undefined)
                {
                    // The operator is stored through its conversion to text, the form that Load
                    // converts back.
                    criterionElement.AddAttribute( XmlTags.op1, (string)this.Operator1 );
                }

                if (string.IsNullOrEmpty( this.Value1 ) == false)
                {
                    criterionElement.AddAttribute( XmlTags.value1, this.Value1 );
                }

                if (this.Operator2 != FlexListFilterOperator.Undefined)
                {
                    criterionElement.AddAttribute( XmlTags.op2, (string)this.Operator2 );
                }

                if (string.IsNullOrEmpty( this.Value2 ) == false)
                {
                    criterionElement.AddAttribute( XmlTags.value2, this.Value2 );
                }

                if (this.CompareAs != FlexListCompareMode.Natural)
                {
                    criterionElement.AddAttribute( XmlTags.compare_as, (string)this.CompareAs );
                }

                if (this.FastChangeable == true)
                {
                    criterionElement.AddAttribute( XmlTags.fast_changeable, this.FastChangeable );
                }

                // Because LockedOperators defaults to true, a fresh criterion does write this
                // attribute; only an unlocked one leaves it out.
                if (this.LockedOperators == true)
                {
                    criterionElement.AddAttribute( XmlTags.locked_operators, this.LockedOperators );
                }
            }
            catch (Exception)
            {
            }
            return criterionElement;
        }

        public bool Load( XmlNode node )
        {
            try
            {
                // A null node returns false and leaves every setting unchanged. The element name
                // is not checked.
                if (node != null)
                {
                    this.Ident               = node.GetAttributeAsString( XmlTags.ident );
                    this.Property            = node.GetAttributeAsString( XmlTags.property );
                    this.DisplayName         = node.GetAttributeAsString( XmlTags.display_name );
                    // Absent operators and compare mode fall back to the text of Undefined and
                    // Natural, matching what Save leaves out. The text is turned back into the
                    // type through its explicit string conversion.
                    this.Operator1 = (FlexListFilterOperator)node.GetAttributeAsString( XmlTags.op1, (string)FlexListFilterOperator.Undefined );
                    this.Value1   = node.GetAttributeAsString( XmlTags.value1 );
                    this.Operator2 = (FlexListFilterOperator)node.GetAttributeAsString( XmlTags.op2, (string)FlexListFilterOperator.Undefined );
                    this.Value2   = node.GetAttributeAsString( XmlTags.value2 );
                    this.CompareAs = (FlexListCompareMode)node.GetAttributeAsString( XmlTags.compare_as, (string)FlexListCompareMode.Natural );
                    this.FastChangeable = node.GetAttributeAsBool( XmlTags.fast_changeable );
                    // Every setting is overwritten, so a loaded criterion keeps no constructor
                    // defaults; LockedOperators comes from the attribute alone.
                    this.LockedOperators = node.GetAttributeAsBool( XmlTags.locked_operators );
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        public bool IsEqualTo( IFlexListFilterElement other )
        {
            try
            {
                // Only another criterion can be equal; groups and null give false.
                var otherCriterion = other as FlexListFilterCriterion;
                if (otherCriterion == null)
                {
                    return false;
                }

                if (ReferenceEquals( this, otherCriterion ))
                {
                    return true;
                }

                // Texts are compared ordinally and with case here, and null differs from an empty
                // string. This is unlike the case-insensitive matching in MeetsCriteria.
                if (string.Equals( this.Ident, otherCriterion.Ident ) == false)
                {
                    return false;
                }
                if (string.Equals( this.Property, otherCriterion.Property ) == false)
                {
                    return false;
                }
                if (string.Equals( this.DisplayName, otherCriterion.DisplayName ) == false)
                {
                    return false;
                }
                if (this.Operator1 != otherCriterion.Operator1)
                {
                    return false;
                }
                if (string.Equals( this.Value1, otherCriterion.Value1 ) == false)
                {
                    return false;
                }
                if (this.Operator2 != otherCriterion.Operator2)
                {
                    return false;
                }
                if (string.Equals( this.Value2, otherCriterion.Value2 ) == false)
                {
                    return false;
                }
                if (this.CompareAs != otherCriterion.CompareAs)
                {
                    return false;
                }
                if (this.FastChangeable != otherCriterion.FastChangeable)
                {
                    return false;
                }
                if (this.LockedOperators != otherCriterion.LockedOperators)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        #region IEnumerable

        /// <summary>
        /// A criterion enumerates as a one-element sequence of itself. This lets a group flatten
        /// its tree by enumerating every child alike.
        /// </summary>
        public IEnumerator<FlexListFilterCriterion> GetEnumerator()
        {
            yield return this;
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
