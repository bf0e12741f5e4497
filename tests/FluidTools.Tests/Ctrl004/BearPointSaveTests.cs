using System.Collections.Generic;
using System.IO;
using Xunit;

namespace FluidTools.Tests.Ctrl004
{
    // The drawing canvas (Canvas.Canvas) writes its shown points to a file with SaveBearPoints.
    public class BearPointSaveTests
    {
        [Fact]
        public void SavingIntoAMissingFolderFails()
        {
            var canvas = new Canvas.Canvas();
            canvas.SetBearPoints(new List<Canvas.BearPoint> { new Canvas.BearPoint(1.0, 2.0) });

            Assert.ThrowsAny<IOException>(() => canvas.SaveBearPoints(Path.Combine(Path.GetTempPath(), "no-such-folder-" + System.Guid.NewGuid(), "points.txt")));
        }
    }
}
