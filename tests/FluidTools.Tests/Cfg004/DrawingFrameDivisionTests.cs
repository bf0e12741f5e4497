using GalriVia;
using ValdeVan.FluidTools.DrawingFrame.Base;
using Xunit;

namespace FluidTools.Tests.Cfg004
{
    // The frame editor's sizes and divisions (DrawingFrame/Base: FTDrawingSize, FTPageDivision).
    public class DrawingFrameDivisionTests
    {
        [Fact]
        public void DivisionByCountSplitsTheSpanEvenly()
        {
            var division = new FTPageDivision { FixedNumber = 4 };
            division.UpdateTabStops(0, 100);
            Assert.Equal(new double[] { 0, 25, 50, 75, 100 }, division.TabStops);
        }

        [Fact]
        public void DivisionByCountKeepsManualSpacingWhenTheFrameGrows()
        {
            var division = new FTPageDivision { FixedNumber = 2, TabStops = new double[] { 0, 30, 100 } };
            division.UpdateTabStops(10, 210);
            Assert.Equal(new double[] { 10, 70, 210 }, division.TabStops);
        }

        [Fact]
        public void DivisionBySizeIsCentredOnTheFrame()
        {
            // 50 mm sections are 200 px; the frame runs from 0 to 1000 px.
            var division = new FTPageDivision { Dimension = 50, Unit = FTUnitLength.Unit_mm };
            division.UpdateTabStops(0, 1000);
            Assert.Equal(new double[] { 0, 100, 300, 500, 700, 900, 1000 }, division.TabStops);
        }

        [Fact]
        public void DrawingSizeConvertsToInchesRounded()
        {
            var size = new FTDrawingSize();
            size.SetSize(297, 210, FTUnitLength.Unit_mm);
            size.ConvertDimensionToNewUnit(FTUnitLength.Unit_in, true, 2);
            Assert.Equal(FTUnitLength.Unit_in, size.Unit);
            Assert.Equal(11.69, size.Width);
            Assert.Equal(8.27, size.Height);
        }

        [Fact]
        public void AFrameWithoutSkippedIAndOLoadsSoIntoAFrameThatSkippedThem()
        {
            string file = System.IO.Path.GetTempFileName();
            try
            {
                Assert.True(new FTDrawingFrame().Save(file));
                var frame = new FTDrawingFrame { SkipIOinPageDivision = true };
                Assert.True(frame.Load(file));
                Assert.False(frame.SkipIOinPageDivision);
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }
    }
}
