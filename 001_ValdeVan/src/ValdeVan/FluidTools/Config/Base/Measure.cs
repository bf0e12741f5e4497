/*
 * Pairs a number with a unit name and an optional converter that rescales the number when the unit
 * changes. The Unit setter does that work. It ignores null, a unit with the same name
 * (case-insensitive) and, when a converter is present, any unit the converter rejects; otherwise
 * it converts Value from the old unit and then stores the new name. CompareTo and SetNewValue make
 * their unit changes on temporary copies, through this setter, so neither alters the other measure
 * or leaves this one half-updated.
 */
using System;
using System.Globalization;

namespace ValdeVan.FluidTools.Config.Base
{

    public class Measure : IComparable<Measure>
    {

        public double Value { get; set; }

        protected string m_Unit = null;

        public string Unit
        {
            get { return m_Unit; }
            set
            {
                try
                {
                    if (value == null) return;
                    if (string.Equals(value, m_Unit, StringComparison.OrdinalIgnoreCase)) { return; }
                    if (UnitConverter != null && !UnitConverter.IsValidUnit(value)) return;
                    // With no previous unit there is nothing to convert from, so the first unit
                    // assigned just labels the current value.
                    if (UnitConverter != null && m_Unit != null)
                    {
                        double v = UnitConverter.Convert(Value, m_Unit, value);
                        Value = v;
                    }
                    m_Unit = value;
                }
                catch (Exception) { }
            }
        }

        public IUnitConverter UnitConverter { get; protected set; }

        public Measure(double value, string unit, IUnitConverter unitConverter)
        {
            // Unit is set before UnitConverter is assigned, so the setter sees no converter here
            // and stores the initial unit without validation or conversion.
            Unit = unit;
            Value = value;
            UnitConverter = unitConverter;
        }

        protected Measure(Measure copy) { Value = copy.Value; Unit = copy.Unit; UnitConverter = copy.UnitConverter; }

        public Measure CreateCopy() { return new Measure(this); }

        public bool IsEqualTo(Measure other)
        {
            try
            {
                Measure o = other as Measure;
                if (o == null) return false;
                if (o == this) return true;
                if (Value != o.Value) return false;
                if (!string.Equals(Unit, o.Unit, StringComparison.Ordinal)) return false;
                return true;
            }
            catch (Exception) { }
            return false;
        }

        public int CompareTo(Measure other)
        {
            try
            {
                double v1 = Value;
                double v2 = other.Value;
                if (!string.Equals(Unit, other.Unit)) { Measure other2 = new Measure(other.Value, other.Unit, other.UnitConverter); other2.Unit = Unit; v2 = other2.Value; }
                // Values closer than 0.00001 count as equal, e.g. 2.000004 against 2.000009. A
                // null argument throws inside the try and also ends as 0.
                if (Math.Abs(v1 - v2) < 0.00001) return 0;
                if (v1 < v2) return -1; else return 1;
            }
            catch (Exception) { }
            return 0;
        }

        public bool SetNewValue(string newValue)
        {
            try
            {
                if (string.IsNullOrEmpty(newValue)) return false;
                string nV = newValue.Trim();
                if (string.IsNullOrEmpty(nV)) return false;
                double dV;
                // NumberStyles.Number with the invariant culture accepts a sign and thousands
                // separators, so "1,234.5" becomes 1234.5.
                if (double.TryParse(nV, NumberStyles.Number, CultureInfo.InvariantCulture, out dV)) { Value = dV; return true; }
                if (UnitConverter == null) return false;
                if (UnitConverter.IsValidUnit(nV)) { Unit = nV; return true; } else
                {
                    foreach (string supportedUnit in UnitConverter.SupportedUnits())
                    {
                        // A supported unit at the start or end of the text is used only when the
                        // rest of the text is a plain number.
                        if (nV.Contains(supportedUnit))
                        {
                            string rest = nV.EndsWith(supportedUnit, StringComparison.Ordinal) ? nV.Substring(0, nV.Length - supportedUnit.Length)
                                : nV.StartsWith(supportedUnit, StringComparison.Ordinal) ? nV.Substring(supportedUnit.Length) : null;
                            if (rest == null || !double.TryParse(rest.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out dV)) continue;
                            // Works on a copy so that a unit and number pair that fails to apply
                            // leaves this measure untouched.
                            Measure M1 = CreateCopy();
                            bool UnitSet = M1.SetNewValue(supportedUnit);
                            bool ValueSet = M1.SetNewValue(rest);
                            // This measure's unit is assigned before its value, so the conversion
                            // that the unit change triggers is overwritten by the parsed number.
                            if (UnitSet && ValueSet) { Unit = M1.Unit; Value = M1.Value; return true; }
                        }
                    }
                    return false;
                }
            }
            catch (Exception) { }
            return false;
        }

        public override string ToString()
        {
            return string.Format("{0} {1}", this.Value.ToString(CultureInfo.InvariantCulture), Unit ?? "");
        }

    }

}
