/*
 * Keeps a list of unit converters, filled by subclasses through m_ConverterList, and picks the one
 * that accepts a given unit. When none does, it falls back to a shared converter that accepts
 * nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.Config.Base
{

    /// <summary>
    /// Given to a Measure, this converter fails every validity check, so that measure's unit can no
    /// longer change and its value is never rescaled.
    /// </summary>
    public class EmptyUnitConverter : IUnitConverter
    {
        public bool IsValidUnit(string unit) { return false; }

        public double Convert(double value, string sourceUnit, string targetUnit)
        {
            return value;
        }

        public string[] SupportedUnits() { return new string[0]; }

    }

    public abstract class UnitConverterCollection : IEnumerable<IUnitConverter>
    {

        public static readonly IUnitConverter Empty = new EmptyUnitConverter();

        protected List<IUnitConverter> m_ConverterList = new List<IUnitConverter>();

        protected UnitConverterCollection() { }

        public IUnitConverter FindConverterFor(string unit)
        {
            try
            {
                foreach (IUnitConverter Converter in m_ConverterList)
                {
                    // The first converter in list order that accepts the unit wins; no match or an
                    // exception returns Empty, never null.
                    if (Converter.IsValidUnit(unit)) return Converter;
                }
            }
            catch (Exception) { }
            return UnitConverterCollection.Empty;
        }

        public IEnumerator<IUnitConverter> GetEnumerator() { return m_ConverterList.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

    }

}
