using GalriVia;
using GalriVia.Options;
using Xunit;

namespace ValdeVan.Tests.GalriVia
{
    // The unit conversions of the settings' measure values (Options/ftunitconverter.cs over
    // FTConvert): each quantity converts through its base unit, temperatures with the offset of
    // their scales, and text that is no unit of the quantity leaves the value as it is.
    public class IOUnitConversionTests
    {
        [Fact]
        public void TemperaturesConvertThroughKelvinWithTheirOffsets()
        {
            GalriViaTemperatureUnitConverter temperature = new GalriViaTemperatureUnitConverter();

            Assert.Equal(212.0, temperature.Convert(100.0, "°C", "°F"), 9);
            // The unit text is read without regard to case.
            Assert.Equal(373.15, temperature.Convert(212.0, "°f", "k"), 9);
            // "C" without the degree sign is no temperature unit, so nothing is converted.
            Assert.Equal(100.0, temperature.Convert(100.0, "°C", "C"), 9);
        }

        [Fact]
        public void PressuresAndLengthsScaleByTheirFactors()
        {
            GalriViaPressureUnitConverter pressure = new GalriViaPressureUnitConverter();
            Assert.Equal(14.5037738, pressure.Convert(1.0, "bar", "psi"), 6);
            Assert.Equal(0.6, pressure.Convert(6.0, "bar", "MPa"), 9);

            GalriViaLengthUnitConverter length = new GalriViaLengthUnitConverter();
            Assert.Equal(1.0, length.Convert(25.4, "MM", "in"), 9);
        }

        [Fact]
        public void DrawingLengthsHaveFourPixelsPerMillimetre()
        {
            // A drawing position (4 px per mm) shown in a unit, and back from a unit.
            Assert.Equal(25.0, FTConvert.UnitLengthFromPX(100.0, FTUnitLength.Unit_mm), 9);
            Assert.Equal(1.0, FTConvert.UnitLengthFromPX(4 * 25.4, FTUnitLength.Unit_in), 9);
            Assert.Equal(4 * 25.4 * 12, FTConvert.Value2PX(1.0, FTUnitLength.Unit_ft), 9);
            // One module is 1.5 mm times the scale.
            Assert.Equal(12.0, FTConvert.Value2PX(1.0, FTUnitLength.Unit_Modul, 2.0), 9);
            Assert.Equal(2.0, FTConvert.Value2Value(609.6, FTUnitLength.Unit_mm, FTUnitLength.Unit_ft), 9);
            Assert.Equal("M", FTConvert.GetUnitLengthStr(FTConvert.GetFTUnitLength("M")));
            Assert.Equal(FTUnitLength.Unit_m, FTConvert.GetFTUnitLength(" m "));
        }
    }
}
