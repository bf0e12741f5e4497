/*
 * Supplies the unit converters held by the base UnitConverterCollection, with one class per
 * physical quantity. Each class hands its work to the static FTConvert helpers. The collection
 * constructor appends one instance of each of the seventeen converter classes to m_ConverterList.
 * Every converter follows the same three-step pattern: IsValidUnit screens a unit string,
 * SupportedUnits returns FTConvert's list for the quantity, and Convert checks both units first.
 * Convert then maps each string to an FTConvert unit through the matching GetFTUnit function and
 * passes both to FTConvert.Value2Value. When either unit fails the check, Convert returns the
 * input number unchanged instead of throwing.
 */
using System;
using System.Collections.Generic;
using ValdeVan.FluidTools.Config.Base;

namespace GalriVia.Options
{
    using global::ValdeVan.FluidTools.Config.Base;
    using global::ValdeVan.FluidTools.Config.Base.Options;

    #region FluidTools Converters

    /// <summary>
    /// The constructor is the class's only member. Adding a quantity means writing a converter
    /// class below and appending an instance of it here.
    /// </summary>
    public class GalriViaUnitConverterCollection : UnitConverterCollection
    {
		/// <summary>
		/// The base constructor runs before this body, so anything it puts into m_ConverterList
		/// comes before these seventeen entries. The entries follow in the order written, with
		/// length first and time last.
		/// </summary>
		public GalriViaUnitConverterCollection()
			: base()
		{
            // List of all Converters available
            m_ConverterList.Add(new GalriViaLengthUnitConverter());
            m_ConverterList.Add(new GalriViaTemperatureUnitConverter());
            m_ConverterList.Add(new GalriViaPressureUnitConverter());
            m_ConverterList.Add(new GalriViaDensityUnitConverter());
            m_ConverterList.Add(new GalriViaKinematicViscosityUnitConverter());
            m_ConverterList.Add(new GalriViaSpecificHeatUnitConverter());
            m_ConverterList.Add(new GalriViaAccelerationUnitConverter());
            m_ConverterList.Add(new GalriViaVelocityUnitConverter());
            m_ConverterList.Add(new GalriViaForceUnitConverter());
            m_ConverterList.Add(new GalriViaCurrentUnitConverter());
            m_ConverterList.Add(new GalriViaVoltageUnitConverter());
            m_ConverterList.Add(new GalriViaMassUnitConverter());
            m_ConverterList.Add(new GalriViaVolumeUnitConverter());
            m_ConverterList.Add(new GalriViaFlowRateUnitConverter());
            m_ConverterList.Add(new GalriViaPercentUnitConverter());
            m_ConverterList.Add(new GalriViaRpmUnitConverter());
            m_ConverterList.Add(new GalriViaTimeUnitConverter());
        }
    }

    #region Individual unit converters

    /// <summary>
    /// Length is the one converter that lower-cases the unit before checking it. It checks against
    /// FTConvert's short length units, and SupportedUnits returns that same short list.
    /// </summary>
    public class GalriViaLengthUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            // The test uses a trimmed, lower-cased copy, so " X " and "x" get the same answer. The
            // null-or-empty check comes first so that Trim is never called on null.
            return GalriVia.FTConvert.isShortLengthUnit(unit.Trim().ToLowerInvariant());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfShortLengthUnits();
        }

        /// <summary>
        /// The unit strings reach GetFTUnitLength exactly as the caller passed them, not in the
        /// trimmed lower-case form that IsValidUnit examined. Example: Convert(12.5, "", target)
        /// stops at the first check and returns 12.5.
        /// </summary>
        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitLength(sourceUnit), FTConvert.GetFTUnitLength(targetUnit));
        }
		
    }

    /// <summary>
    /// Temperature units are upper-cased before the check, the opposite of length, so a unit typed
    /// in lower case is looked up in upper case.
    /// </summary>
    public class GalriViaTemperatureUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            return GalriVia.FTConvert.IsTemperatureUnit(unit.Trim().ToUpperInvariant());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfTemperatureUnits();
        }

        /// <summary>
        /// An invalid unit makes this return the input value itself, so 20 with an unknown source
        /// unit comes back as 20, not as an error or NaN.
        /// </summary>
        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitTemperature(sourceUnit), FTConvert.GetFTUnitTemperature(targetUnit));
        }
    }

    /// <summary>
    /// From pressure onwards the converters only trim the unit. Case reaches the FTConvert check
    /// unchanged, so FTConvert's own rules decide whether case matters.
    /// </summary>
    public class GalriViaPressureUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            return GalriVia.FTConvert.IsPressureUnit(unit.Trim());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfPressureUnits();
        }

        /// <summary>
        /// Source and target are checked one after the other. If the source fails, the target is
        /// never examined and the value comes back as given.
        /// </summary>
        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitPressure(sourceUnit), FTConvert.GetFTUnitPressure(targetUnit));
        }
    }

    public class GalriViaDensityUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            return GalriVia.FTConvert.IsDensityUnit(unit.Trim());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfDensityUnits();
        }

        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitDensity(sourceUnit), FTConvert.GetFTUnitDensity(targetUnit));
        }
    }

    /// <summary>
    /// Like acceleration, velocity and volume, this one calls an FTConvert check whose name starts
    /// with a lower-case "is". The calling pattern is the same as for the IsXxx checks.
    /// </summary>
    public class GalriViaKinematicViscosityUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            return GalriVia.FTConvert.isKinematicViscosityUnit(unit.Trim());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfKinematicViscosityUnits();
        }

        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitKinematicViscosity(sourceUnit), FTConvert.GetFTUnitKinematicViscosity(targetUnit));
        }
    }

    /// <summary>
    /// Validation and lookup both rely on FTConvert's specific heat functions. A unit must be known
    /// to both IsSpecificHeatUnit and GetFTUnitSpecificHeat for Convert to succeed.
    /// </summary>
    public class GalriViaSpecificHeatUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            return GalriVia.FTConvert.IsSpecificHeatUnit(unit.Trim());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfSpecificHeatUnits();
        }

        /// <summary>
        /// Two calls with the same valid unit as source and target still go through Value2Value;
        /// there is no shortcut for identical units.
        /// </summary>
        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitSpecificHeat(sourceUnit), FTConvert.GetFTUnitSpecificHeat(targetUnit));
        }
    }


    /// <summary>
    /// Acceleration follows the trim-only pattern: a null or empty unit is rejected, and anything
    /// else is trimmed and passed to isAccelerationUnit.
    /// </summary>
    public class GalriViaAccelerationUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            return GalriVia.FTConvert.isAccelerationUnit(unit.Trim());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfAccelerationUnits();
        }

        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitAcceleration(sourceUnit), FTConvert.GetFTUnitAcceleration(targetUnit));
        }
    }


    /// <summary>
    /// Velocity mirrors acceleration. Both SupportedUnits and IsValidUnit draw on FTConvert's
    /// velocity functions, so the list and the check come from the same helper class.
    /// </summary>
    public class GalriViaVelocityUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            return GalriVia.FTConvert.isVelocityUnit(unit.Trim());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfVelocityUnits();
        }

        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitVelocity(sourceUnit), FTConvert.GetFTUnitVelocity(targetUnit));
        }
    }


    /// <summary>
    /// The force converter uses IsForceUnit for validation and GetFTUnitForce for the mapping. Any
    /// change to the unit set belongs in FTConvert, not here.
    /// </summary>
    public class GalriViaForceUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            return GalriVia.FTConvert.IsForceUnit(unit.Trim());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfForceUnits();
        }

        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitForce(sourceUnit), FTConvert.GetFTUnitForce(targetUnit));
        }
    }



    /// <summary>
    /// Current shares its structure with voltage below. Each converter covers a single quantity, so
    /// a current unit passed to the voltage converter fails its check and the value comes back
    /// unchanged.
    /// </summary>
    public class GalriViaCurrentUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            return GalriVia.FTConvert.IsCurrentUnit(unit.Trim());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfCurrentUnits();
        }

        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitCurrent(sourceUnit), FTConvert.GetFTUnitCurrent(targetUnit));
        }
		
    }




    /// <summary>
    /// For voltage, a whitespace-only unit is not empty, so it is trimmed to "" and the decision is
    /// left to IsVoltageUnit.
    /// </summary>
    public class GalriViaVoltageUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            return GalriVia.FTConvert.IsVoltageUnit(unit.Trim());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfVoltageUnits();
        }

        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitVoltage(sourceUnit), FTConvert.GetFTUnitVoltage(targetUnit));
        }
    }


    /// <summary>
    /// Mass converts through GetFTUnitMass. Like the other converters, it keeps no state, so one
    /// shared instance in the collection serves every call.
    /// </summary>
    public class GalriViaMassUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            return GalriVia.FTConvert.IsMassUnit(unit.Trim());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfMassUnits();
        }

        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitMass(sourceUnit), FTConvert.GetFTUnitMass(targetUnit));
        }
    }


    /// <summary>
    /// Volume validates with isVolumeUnit; flow rate below is handled by its own converter with
    /// separate FTConvert functions.
    /// </summary>
    public class GalriViaVolumeUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            return GalriVia.FTConvert.isVolumeUnit(unit.Trim());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfVolumeUnits();
        }

        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitVolume(sourceUnit), FTConvert.GetFTUnitVolume(targetUnit));
        }
    }


    /// <summary>
    /// Flow rate is the one quantity whose SupportedUnits passes an argument, true, to its
    /// FTConvert list function; the other sixteen lists take none.
    /// </summary>
    public class GalriViaFlowRateUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            return GalriVia.FTConvert.IsFlowRateUnit(unit.Trim());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfFlowRateUnits(true);
        }

        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitFlowRate(sourceUnit), FTConvert.GetFTUnitFlowRate(targetUnit));
        }
    }


    /// <summary>
    /// Percent is treated as a unit quantity like the others, with its own valid unit strings, list
    /// and mapping in FTConvert.
    /// </summary>
    public class GalriViaPercentUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            return GalriVia.FTConvert.IsPercentUnit(unit.Trim());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfPercentUnits();
        }

        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitPercent(sourceUnit), FTConvert.GetFTUnitPercent(targetUnit));
        }
    }

    /// <summary>
    /// The rpm converter follows the trim-only pattern, with validation, list and mapping all taken
    /// from FTConvert's Rpm functions.
    /// </summary>
    public class GalriViaRpmUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            return GalriVia.FTConvert.IsRpmUnit(unit.Trim());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfRpmUnits();
        }

        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitRpm(sourceUnit), FTConvert.GetFTUnitRpm(targetUnit));
        }
    }

    /// <summary>
    /// Time is the last converter appended by the collection constructor and closes the set of
    /// seventeen quantities.
    /// </summary>
    public class GalriViaTimeUnitConverter : UnitConverter
    {
        public Boolean IsValidUnit(String unit)
        {
            if (String.IsNullOrEmpty(unit))
                return false;
            return GalriVia.FTConvert.IsTimeUnit(unit.Trim());
        }

        public String[] SupportedUnits()
        {
            return GalriVia.FTConvert.ListOfTimeUnits();
        }

        /// <summary>
        /// As in every converter here, a blank or unrecognised source or target leaves the value
        /// untouched. Only two valid units lead to FTConvert.Value2Value.
        /// </summary>
        public double Convert(double value, String sourceUnit, String targetUnit)
        {
            if (!IsValidUnit(sourceUnit))
                return value;
            if (!IsValidUnit(targetUnit))
                return value;
            return FTConvert.Value2Value(value, FTConvert.GetFTUnitTime(sourceUnit), FTConvert.GetFTUnitTime(targetUnit));
        }
    }

    #endregion
    #endregion
}
