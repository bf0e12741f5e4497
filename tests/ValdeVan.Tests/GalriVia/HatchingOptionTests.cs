using System.Drawing;
using GalriVia;
using GalriVia.Options;
using Xunit;

namespace ValdeVan.Tests.GalriVia
{
    // The hatching option of the properties dialog keeps its value as one invariant string
    // (HatchingSettingsConverter): what it writes reads back unchanged, and a short or broken
    // string keeps the defaults of the fields it lacks.
    public class HatchingOptionTests
    {
        [Fact]
        public void HatchingSettingsReadBackFromTheirString()
        {
            HatchingParameters p = new HatchingParameters
            {
                LineColor = Color.FromArgb(255, 10, 20, 30), LineColor2 = Color.Red, LineStyle = LineStyle.STY_DASH,
                LineWidth = 0.35, Angle = 45, Angle2 = 135, Spacing = 2.5, SpacingUnit = "mm", CrossHatching = true
            };
            HatchingSettingsConverter converter = new HatchingSettingsConverter();
            string text = converter.ConvertToInvariantString(p);

            HatchingParameters back = (HatchingParameters)converter.ConvertFromInvariantString(text);
            Assert.Equal(p.LineColor.ToArgb(), back.LineColor.ToArgb());
            Assert.Equal(p.LineColor2.ToArgb(), back.LineColor2.ToArgb());
            Assert.Equal(LineStyle.STY_DASH, back.LineStyle);
            Assert.Equal(0.35, back.LineWidth);
            Assert.Equal(135, back.Angle2);
            Assert.Equal(2.5, back.Spacing);
            Assert.Equal("mm", back.SpacingUnit);
            Assert.True(back.CrossHatching);

            HatchingParameters partial = (HatchingParameters)converter.ConvertFromInvariantString("#FF000000;x");
            Assert.Equal(new HatchingParameters().Spacing, partial.Spacing);
            Assert.False(partial.CrossHatching);
        }
    }
}
