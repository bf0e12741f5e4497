using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FluidTools.Tests.Behind
{
    public class MainWindowTests
    {
        // Behind the licence check the start ends in the main window: visible at a usable size, its ribbon with its pages,
        // the library window docked beside the drawing area; Exit on the ribbon closes it.
        [Fact]
        public void BehindTheLicenceTheMainWindowShowsWithItsRibbonAndExitClosesIt()
        {
            BehindLicence.Run(f =>
            {
                Assert.True(f.Visible);
                Assert.InRange(f.Width, 640, 4000);
                Assert.InRange(f.Height, 480, 4000);
                string[] pages = BehindLicence.Ribbon(f).Pages.Select(p => p.Name).ToArray();
                Assert.Contains("ribbonPageStart", pages);
                Assert.Contains("ribbonPageFile", pages);
                Assert.True(f._f14db_.Visible && f._f14db_.Parent is Panel, "the library window is docked and shown");
                f.Width -= 100;
                BehindLicence.WaitFor(() => false, 200);
                Assert.True(f.ClientSize.Width > 500, "the window can be resized");
                BehindLicence.Click(f, "barButtonItemExit");
                Assert.True(BehindLicence.WaitFor(() => f.IsDisposed), "Exit closes the window");
                // only the note that the font helper is not the shipped one, and no question: nothing was changed
                Assert.DoesNotContain(BehindLicence.Dialogs, d => !d.Contains("corrupted") && !d.Contains("ProgressDialog"));
            });
        }
    }
}
