/*
 * Holds a Measure, a number tied to a unit and a unit converter, with minimum and maximum kept as
 * Measures built in the same unit. Text is parsed by handing it to SetNewValue on a copy of the
 * current Measure, and anything after "||" is ignored. The allowed values and value names are the
 * converter's supported units rather than a ValueRange list. Bounds are shown by copying MinValue
 * or MaxValue and setting the copy's Unit to the current one.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Config.Base.IO;
using System.Globalization;

namespace ValdeVan.FluidTools.Config.Base.Options
{
    public class MeasureOption : ConstrainedGenericOption<Measure>
    {
        /// <summary>
        /// Shares the "double" type name with DoubleOption; OptionFactory builds this class only
        /// when the definition's unit has a converter.
        /// </summary>
        static public readonly string Xml_option_type = "double";
        static protected class XmlTags
        {
            static public string Unit = "unit";
        }

        /// <summary>
        /// Four separate Measure instances are built, so value, default, minimum and maximum never
        /// share an object.
        /// </summary>
        public MeasureOption(string ident, double value, string unit, double min, double max, UnitConverter unitConverter)
            : base(ident, new Measure(value, unit, unitConverter), new Measure(value, unit, unitConverter), new Measure(min, unit, unitConverter), new Measure(max, unit, unitConverter))
        {
        }

        /// <summary>
        /// double.MinValue and double.MaxValue act as "no bound" for HasValueAMinimum and
        /// HasValueAMaximum.
        /// </summary>
        public MeasureOption(string ident, double value, string unit,  UnitConverter unitConverter)
            : this(ident, value, unit, Double.MinValue, Double.MaxValue, unitConverter)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="copy"></param>
        protected MeasureOption(MeasureOption copy)
            : base(copy)
        {
        }

        public override IOption CreateCopy()
        {
            return new MeasureOption(this);
        }

        protected override Measure CreateCopyOf(Measure value)
        {
            // Uses Measure.CreateCopy instead of returning the reference, as the value-type
            // options do.
            value = value.CreateCopy();
            return value;
        }

        #region Extended Analyser
        public override void Accept(IOptionVisitor visitor)
        {
            if (visitor is IOptionVisitor<MeasureOption>)
            {
                ((IOptionVisitor<MeasureOption>)visitor).Visit(this);
            }
            else
            {
                base.Accept(visitor);
            }
        }
        #endregion

        public override void LoadDefaultValue(XmlNode xmlNode)
        {
            //<default-value unit="EUR">0</default-value>
            string unit = xmlNode.GetAttributeAsString(XmlTags.Unit);
            // The unit attribute text runs through SetNewValue first. The base then reads the node
            // text, sets Value and copies it into DefaultValue.
            SetNewValue(unit);
            base.LoadDefaultValue(xmlNode);            
            
        }

        public override bool SetNewValue(string newValueInStr)
        {
            // The comma becomes a dot, so "2,5" is parsed as "2.5".
            if (!string.IsNullOrEmpty(newValueInStr)) newValueInStr = newValueInStr.Replace(',', '.');
            return base.SetNewValue(newValueInStr);
        }

        public override string GetValue(string detail)
        {
            // Detail keys are matched by substring in the order Value, Unit, MinMax, Min, Max.
            // MinMax must come before Min and Max because it contains both. An unknown key, or Min
            // or Max without that bound, gives an empty string.
            if (string.IsNullOrEmpty(detail))
            {
                return GetValue();
            }
            try
            {
                if (detail.Contains("Value"))
                {
                    double result = Value.Value;
                    return result.ToString(CultureInfo.InvariantCulture);
                }
                else if (detail.Contains("Unit"))
                {
                    return Value.Unit;
                }
                else if (detail.Contains("MinMax"))
                {
                    // For example, minimum 0 and maximum 100 give "0 .. 100", and with only a
                    // maximum just "100". "G4" keeps four significant digits, so 12.3456 prints as
                    // "12.35".
                    string resultAll = "";
                    if (HasValueAMinimum())
                    {
                        Measure Tmp = MinValue.CreateCopy();
                        Tmp.Unit = Value.Unit;
                        resultAll = resultAll + Tmp.Value.ToString("G4", CultureInfo.InvariantCulture);
                    }
                    if (HasValueAMinimum() && HasValueAMaximum())
                        resultAll += " .. ";
                    if (HasValueAMaximum())
                    {
                        Measure Tmp = MaxValue.CreateCopy();
                        Tmp.Unit = Value.Unit;
                        resultAll = resultAll + Tmp.Value.ToString("G4", CultureInfo.InvariantCulture);
                    }
                    return resultAll;
                }
                else if (detail.Contains("Min") && HasValueAMinimum())
                {
                    Measure Tmp = MinValue.CreateCopy();
                    Tmp.Unit = Value.Unit;
                    double result = Tmp.Value;
                    return result.ToString(CultureInfo.InvariantCulture);
                }
                else if (detail.Contains("Max") && HasValueAMaximum())
                {
                    Measure Tmp = MaxValue.CreateCopy();
                    Tmp.Unit = Value.Unit;
                    double result = Tmp.Value;
                    return result.ToString(CultureInfo.InvariantCulture);
                }



            }
            catch (Exception)
            {
            }
            return string.Empty;
        }
        public override bool IsValueDefault()
        {
            // Null on both sides counts as default; null on only one side does not.
            if (Value == null && DefaultValue != null)
            {
                return false;
            }
            if (Value != null && DefaultValue == null)
            {
                return false;
            }
            if (Value == null && DefaultValue == null)
            {
                return true;
            }
            if (String.Equals(Value.Unit, DefaultValue.Unit, StringComparison.Ordinal))
            {
                return Value.IsEqualTo(DefaultValue);
            }
            else
            {
                // When units differ, a copy of Value with its Unit set to the default's unit is
                // compared, leaving Value itself unchanged.
                Measure tmpMeasure = Value.CreateCopy();
                tmpMeasure.Unit = DefaultValue.Unit;
                return tmpMeasure.IsEqualTo(DefaultValue);
            }
        }

        public override void Reset()
        {
            // Assigns a copy rather than the DefaultValue instance, and skips SetNewValue.
            Value = DefaultValue.CreateCopy();
        }
        public override bool HasValueAMinimum()
        {
            // Tests the bare number against the sentinel, regardless of unit.
            return !(MinValue.Value == double.MinValue);
        }
        public override bool HasValueAMaximum()
        {
            return !(MaxValue.Value == double.MaxValue);
        }
        public override double GetValueMinimum()
        {
            return MinValue.Value;
        }
        public override double GetValueMaximum()
        {
            return MaxValue.Value;
        }

        public override bool IsMinBoundEnabled()
        {
            return HasValueAMinimum();
        }

        public override bool IsMaxBoundEnabled()
        {
            return HasValueAMaximum();
        }

        public override double BoundSteps()
        {
            return 1.0;
        }

        /// <summary>
        /// One unit of the last decimal place kept, or a tenth when the value is not rounded.
        /// </summary>
        public override double BoundSmallSteps()
        {
            return 0.1;
        }

        public override string GetValueMinimumRepr()
        {
            // Returns the bound's Measure text after setting the copy's Unit to the current
            // value's unit.
            Measure tmpMeasure = MinValue.CreateCopy();
            tmpMeasure.Unit = Value.Unit;
            return tmpMeasure.ToString();
        }
        public override string GetValueMaximumRepr()
        {
            Measure tmpMeasure = MaxValue.CreateCopy();
            tmpMeasure.Unit = Value.Unit;
            return tmpMeasure.ToString();
        }

        #region debug helpers
        public override string GetOptionType()
        {
            return Xml_option_type;
        }
        #endregion

        public override List<string> GetValueRange()
        {
            // Returns an empty list when Value or its converter is null, or when listing the units
            // throws.
            List<string> result = new List<string>();
            try
            {
                if (Value != null && Value.UnitConverter != null)
                {
                    result.AddRange(Value.UnitConverter.SupportedUnits());
                }
            }
            catch (Exception)
            {
            }
            return result;
        }
        public override string GetValueRangeAsCommaSeparatedString()
        {
            try
            {
                if (Value != null && Value.UnitConverter != null)
                {
                    return string.Join(",", Value.UnitConverter.SupportedUnits());
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }
        public override List<string> GetValueNames()
        {
            // Value names are the same unit list as the value range.
            return GetValueRange(); ;
        }
        public override string GetValueNamesAsCommaSeparatedString()
        {
            return GetValueRangeAsCommaSeparatedString(); ;
        }

        protected override bool ConvertFromInvariantString(string valueToConvert, Measure typeRef, out Measure valueInT)
        {
            // On any failure the out value is the unchanged typeRef instance and false is
            // returned; a null typeRef always fails.
            valueInT = typeRef;
            try
            {
                if (!string.IsNullOrEmpty(valueToConvert) && typeRef != null)
                {
                    string valToMod = valueToConvert;
                    if (valueToConvert.Contains("||"))
                    {
                        // "12.5||x" is cut to "12.5"; text without "||" is passed whole.
                        valToMod = valueToConvert.Substring(0, valueToConvert.IndexOf("||"));
                    }

                    // Parsing into a copy means a rejected string leaves the current Value intact.
                    Measure result = typeRef.CreateCopy();
                    if (result.SetNewValue(valToMod))
                    {
                        valueInT = result;
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        protected override string ConvertToInvariantString(Measure valueToConvert)
        {
            // Uses Measure.ToString directly rather than a TypeConverter.
            return valueToConvert.ToString();
        }
    }
}
