namespace GalriVia
{
    // The unit lists, checks and parsers of FTConvert under the names the unit converters of
    // Options/ftunitconverter.cs (the converters MeasureOption works with) call them.
    public static partial class FTConvert
    {
        public static bool isShortLengthUnit(string unit) { return UnitLengthCheck(unit); }
        public static string[] ListOfShortLengthUnits() { return GetUnitLengthList(); }
        public static bool IsTemperatureUnit(string unit) { return UnitTempCheck(unit); }
        public static string[] ListOfTemperatureUnits() { return GetUnitTempList(); }
        public static FTUnitTemp GetFTUnitTemperature(string unit_str) { return GetFTUnitTemp(unit_str); }
        public static bool IsPressureUnit(string unit) { return UnitPressCheck(unit); }
        public static string[] ListOfPressureUnits() { return GetUnitPressList(); }
        public static FTUnitPress GetFTUnitPressure(string unit_str) { return GetFTUnitPress(unit_str); }
        public static bool IsDensityUnit(string unit) { return UnitDensityCheck(unit); }
        public static string[] ListOfDensityUnits() { return GetUnitDensityList(); }
        public static bool isKinematicViscosityUnit(string unit) { return UnitViscosityDynCheck(unit); }
        public static string[] ListOfKinematicViscosityUnits() { return GetUnitViscosityDynList(); }
        public static FTUnitViscosityDyn GetFTUnitKinematicViscosity(string unit_str) { return GetFTUnitViscosityDyn(unit_str); }
        public static bool IsSpecificHeatUnit(string unit) { return UnitSpecSpeedCheck(unit); }
        public static string[] ListOfSpecificHeatUnits() { return GetUnitSpecSpeedList(); }
        public static FTUnitSpecSpeed GetFTUnitSpecificHeat(string unit_str) { return GetFTUnitSpecSpeed(unit_str); }
        public static bool isAccelerationUnit(string unit) { return UnitAccelerationCheck(unit); }
        public static string[] ListOfAccelerationUnits() { return GetUnitAccelerationList(); }
        public static bool isVelocityUnit(string unit) { return UnitVelocityCheck(unit); }
        public static string[] ListOfVelocityUnits() { return GetUnitVelocityList(); }
        public static bool IsForceUnit(string unit) { return UnitForceCheck(unit); }
        public static string[] ListOfForceUnits() { return GetUnitForceList(); }
        public static bool IsCurrentUnit(string unit) { return UnitCurrentCheck(unit); }
        public static string[] ListOfCurrentUnits() { return GetUnitCurrentList(); }
        public static bool IsVoltageUnit(string unit) { return UnitVoltageCheck(unit); }
        public static string[] ListOfVoltageUnits() { return GetUnitVoltageList(); }
        public static bool IsMassUnit(string unit) { return UnitMassCheck(unit); }
        public static string[] ListOfMassUnits() { return GetUnitMassList(); }
        public static bool isVolumeUnit(string unit) { return UnitVolumeCheck(unit); }
        public static string[] ListOfVolumeUnits() { return GetUnitVolumeList(); }
        public static bool IsFlowRateUnit(string unit) { return UnitFlowCheck(unit); }
        public static string[] ListOfFlowRateUnits(bool pneu_units) { return GetUnitFlowList(pneu_units); }
        public static FTUnitFlow GetFTUnitFlowRate(string unit_str) { return GetFTUnitFlow(unit_str); }
        public static bool IsPercentUnit(string unit) { return UnitPercCheck(unit); }
        public static string[] ListOfPercentUnits() { return GetUnitPercList(); }
        public static FTUnitPerc GetFTUnitPercent(string unit_str) { return GetFTUnitPerc(unit_str); }
        public static bool IsRpmUnit(string unit) { return UnitRotSpeedCheck(unit); }
        public static string[] ListOfRpmUnits() { return GetUnitRotSpeedList(); }
        public static FTUnitRotSpeed GetFTUnitRpm(string unit_str) { return GetFTUnitRotSpeed(unit_str); }
        public static bool IsTimeUnit(string unit) { return UnitTimeCheck(unit); }
        public static string[] ListOfTimeUnits() { return GetUnitTimeList(); }

        /// <summary>Profile tokens are stored as the hex of their UTF-8 text.</summary>
        public static string S2T(string hex) { return HexToString(hex); }

        // Unit helpers under the names the property pages and the diagram editor use.
        public static FTUnitTime GetTimeUnit(string unit_str) { return GetFTUnitTime(unit_str); }
        public static FTUnitVoltage GetVoltageUnit(string unit_str) { return GetFTUnitVoltage(unit_str); }
        /// <summary>A time in the unit, in seconds.</summary>
        public static double TimeToSI(double value, FTUnitTime unit) { return Value2Value(value, unit, FTUnitTime.Unit_s); }
        /// <summary>A time in seconds, in the unit.</summary>
        public static double TimeFromSI(double value, FTUnitTime unit) { return Value2Value(value, FTUnitTime.Unit_s, unit); }
        /// <summary>A voltage in the unit, in volts.</summary>
        public static double VoltageToSI(double value, FTUnitVoltage unit) { return Value2Value(value, unit, FTUnitVoltage.Unit_V); }
        /// <summary>A voltage in volts, in the unit.</summary>
        public static double VoltageFromSI(double value, FTUnitVoltage unit) { return Value2Value(value, FTUnitVoltage.Unit_V, unit); }
        public static bool IsLengthUnit(string unit) { return UnitLengthCheck(unit); }
        public static bool IsUnitLength(string unit) { return UnitLengthCheck(unit); }
        public static string[] GetAngleUnitList() { return GetUnitAngleList(); }
        // Length conversions under the other version's names its callers in 004 use: a drawing
        // position (4 px per mm) shown in a unit (the status bar's coordinates, DrawingView.MovingAndTooltips.cs), and
        // millimetres from and to a unit (the pipe list spacing, DistributePipeLists.cs, which
        // itself multiplies and divides by the 4 px per mm).
        public static double PixelTo(double value, FTUnitLength unit) { return UnitLengthFromPX(value, unit); }
        public static double FromInternal(double value_mm, FTUnitLength unit) { return UnitLengthFromMM(value_mm, unit); }
        public static double ToInternal(double value, FTUnitLength unit) { return UnitLengthToMM(value, unit); }
        /// <summary>The key lists sort numeric texts by: the digits of the text (StringToDigits).</summary>
        public static string ToNumericSortKey(string text) { return StringToDigits(text); }

        /// <summary>
        /// Replaces every find character that stands between two quote characters by replace,
        /// leaving the quotes and everything outside them as they are; null gives null. The parts
        /// list import (004 MainFrame.PartListImport.cs) uses it on a CSV line, (line, '"', ',', '\r'), so that
        /// splitting at ',' no longer cuts quoted fields, and turns '\r' back into ',' afterwards:
        /// a,"b,c",d gives a,"b\rc",d.
        /// </summary>
        public static string _f4187_(string text, char quote, char find, char replace)
        {
            if (text == null)
                return null;
            char[] chars = text.ToCharArray();
            bool quoted = false;
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] == quote)
                    quoted = !quoted;
                else if (quoted && chars[i] == find)
                    chars[i] = replace;
            }
            return new string(chars);
        }

        /// <summary>
        /// Only the digit characters of a text, in their order ("A12-3" gives "123"), left-padded
        /// with '0' to 20 characters; no digits give "", null gives null. Lists compare the results
        /// as text, so "9" sorts before "10".
        /// </summary>
        public static string StringToDigits(string text)
        {
            if (text == null)
                return null;
            System.Text.StringBuilder digits = new System.Text.StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (c >= '0' && c <= '9')
                    digits.Append(c);
            }
            return digits.Length == 0 ? "" : digits.ToString().PadLeft(20, '0');
        }
    }
}
