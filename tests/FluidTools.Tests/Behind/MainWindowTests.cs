using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalriVia;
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
                Assert.True(f.libraryWindow.Visible && f.libraryWindow.Parent is Panel, "the library window is docked and shown");
                f.Width -= 100;
                BehindLicence.WaitFor(() => false, 200);
                Assert.True(f.ClientSize.Width > 500, "the window can be resized");
                BehindLicence.Click(f, "barButtonItemExit");
                Assert.True(BehindLicence.WaitFor(() => f.IsDisposed), "Exit closes the window");
                // only the note that the font helper is not the shipped one, and no question: nothing was changed
                Assert.DoesNotContain(BehindLicence.Dialogs, d => !d.Contains("corrupted") && !d.Contains("ProgressDialog"));
            });
        }

        // A drawing opened alone leaves the project window (the right side panel) hidden; quitting then saves the width it
        // had open, not the pixel a hidden panel keeps, and the next start reads that width back.
        [Fact]
        public void QuittingWithTheProjectWindowHiddenKeepsItsOpenWidth()
        {
            string settings = Path.Combine(Path.GetTempPath(), "main-window-dock-" + Guid.NewGuid().ToString("N"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_ValdeVan/examples/valve-circuit.circ"), Valve, true);
            try
            {
                BehindLicence.RunIn(settings, f =>
                {
                    Assert.True(BehindLicence.WaitFor(() => f._f1aca_ != null, 20000), "the drawing window opens");
                    Assert.False(f._fd08_.Visible, "no project: the project window is hidden");
                    BehindLicence.Click(f, "barButtonItemExit");
                    Assert.True(BehindLicence.WaitFor(() => f.IsDisposed), "Exit closes the window");
                }, false, Valve);
                BehindLicence.RunIn(settings, f => Assert.Equal(180, GalriVia.Options.FTOptions.RightDockWidth.Value));
            }
            finally
            {
                try { Directory.Delete(settings, true); } catch { }
            }
        }

        static readonly string Valve = Path.Combine(Path.GetTempPath(), "main-window-valve.circ");

        // A drawing named on the command line opens in its drawing window: the rulers at the window's edges, the drawing
        // area filling the rest, and the symbols of its components painted there (at 100 %, as the window first draws).
        [Fact]
        public void ADrawingNamedOnTheCommandLineOpensWithItsSymbolsPainted()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_ValdeVan/examples/valve-circuit.circ"), Valve, true);
            BehindLicence.Run(f =>
            {
                Assert.True(BehindLicence.WaitFor(() => f._f1aca_ != null, 20000), "the drawing window opens");
                DrawingView pg = f._f1aca_;
                Assert.Equal(Valve, pg._fdac_.file_name);
                Panel area = (Panel)pg._fe0c_;
                Assert.InRange(area.Left, 1, 100);
                Assert.InRange(pg.ClientSize.Width - area.Width, area.Left, area.Left + 10);
                Assert.InRange(pg.ClientSize.Height - area.Height, area.Top, area.Top + 10);
                FTComponent valve = pg._fdac_.Components.Cast<FTComponent>().First(c => c.designation == "1V1");
                using (Bitmap bmp = new Bitmap(400, 400))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    valve.GraphProps.Draw(g, 1.0, PointF.Empty, 1.0);
                    Assert.Contains(Enumerable.Range(0, 400 * 400).Select(i => bmp.GetPixel(i % 400, i / 400)), p => p.R < 128);
                    // A repaint replays the symbol's cache and must look as the first paint did.
                    using (Bitmap again = new Bitmap(400, 400))
                    using (Graphics g2 = Graphics.FromImage(again))
                    {
                        g2.Clear(Color.White);
                        valve.GraphProps.Draw(g2, 1.0, PointF.Empty, 1.0);
                        Assert.True(Enumerable.Range(0, 400 * 400).All(i => bmp.GetPixel(i % 400, i / 400) == again.GetPixel(i % 400, i / 400)), "a repaint draws the symbol as the first paint did");
                    }
                }
            }, false, Valve);
        }
    }
}
