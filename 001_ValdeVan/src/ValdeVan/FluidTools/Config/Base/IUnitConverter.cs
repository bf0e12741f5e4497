namespace ValdeVan.FluidTools.Config.Base
{
    /// <summary>
    /// Converts values between the units of one quantity (length, pressure, ...). A Measure
    /// uses it to change its unit; UnitConverterCollection finds the one for a unit.
    /// </summary>
    public interface IUnitConverter
    {
        bool IsValidUnit(string unit);

        string[] SupportedUnits();

        double Convert(double value, string sourceUnit, string targetUnit);
    }

    /// <summary>
    /// The converters of the program's quantities, which a MeasureOption is made with.
    /// </summary>
    public interface UnitConverter : IUnitConverter
    {
    }
}
