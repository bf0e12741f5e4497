using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FluidTools;
using GalriVia;
using Xunit;

namespace FluidTools.Tests.Win004
{
    public class LibraryWindowTests
    {
        // The library window as the main window builds it (RecreateLibraryWindow): the start first loads the shipped symbol
        // libraries (sym/*.lib beside the program) in page mode, then the window is created on the main window, which is not
        // shown (its load handler runs the licence check). It runs in its own application domain, so that the settings and
        // libraries the start sets stay out of the other tests.
        static void Run(CrossAppDomainDelegate test)
        {
            AppDomain domain = AppDomain.CreateDomain("library", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(test);
                Assert.Null(domain.GetData("error"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        static void InWindow(Action<MainFrame, LibraryWindow> job)
        {
            try { WithWindow(job); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("error", e.ToString()); }
        }

        static void WithWindow(Action<MainFrame, LibraryWindow> job)
        {
            SharedResources.inst_path = Path.GetDirectoryName(typeof(MainFrame).Assembly.Location);
            if (SharedResources.FullSymbolTree == null || SharedResources.StandardSymbolTree == null)
                using (new LibraryWindow(new XMLInOut(null).InputXMLDB(Path.Combine(SharedResources.bin_path, "compat.kb")), "ENUS", null))
                {
                    Stopwatch w = Stopwatch.StartNew();
                    while ((SharedResources.FullSymbolTree == null || SharedResources.StandardSymbolTree == null) && w.ElapsedMilliseconds < 20000)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                }
            using (MainFrame main = new MainFrame(new string[0]))
            {
                // the settings and the knowledge base the load handler gives the main window before it creates the window
                main._f1aa9_ = new MainFrame.UserOptions(main, (string)typeof(MainFrame).GetProperty("RegKeyOptions", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null), true);
                main._f132f_ = new XMLInOut(null).InputXMLDB(Path.Combine(SharedResources.bin_path, "compat.kb"));
                using (LibraryWindow lib = new LibraryWindow(main, SharedResources.SymbolSpecification))
                    try { job(main, lib); }
                    finally { lib.StopFileWatchers(); } // the main window stops the library's file watchers at its end
            }
        }

        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
                Array.ConvertAll(args, a => a.GetType()), null).Invoke(o, args);
        }

        // A folder library (a folder of symbol files, written with the program's own circuit writer) opens as a tab that holds
        // its sub-folder and symbol; with the folder opened and laid out, the tile hit test finds the symbol under the middle
        // of its tile and nothing below it, and the folder hit test finds the folder under its row.
        [Fact]
        public void AnOpenedFolderLibraryGetsATabWhoseTilesAndFolderRowsAreFoundUnderThePoint()
        {
            Run(OpenFolderLibrary);
        }

        static void OpenFolderLibrary()
        {
            string dir = Path.Combine(Path.GetTempPath(), "win004lib" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Valves"));
            try
            {
                InWindow((main, lib) =>
                {
                    FTCircuit sym = new FTCircuit(main._f132f_);
                    Assert.True(new XMLInOut(main._f132f_).WriteCircuitFile(Path.Combine(dir, "Valves", "v1.sym"), sym, dir, false, false));

                    lib.ClientSize = new Size(400, 300);
                    FTProject prj = lib.AddLibraryTab(dir);
                    Assert.NotNull(prj);
                    Assert.Contains(prj, lib._f1351_());
                    FTTreeNode folder = Assert.Single(prj.circuit_tree.TreeNodes);
                    Assert.Equal("Valves", folder.text);
                    FTCircuit tile = Assert.Single(folder.Circuits);

                    folder._f431d_ = false; // opened, as a click on its row does
                    lib.LayoutLibrary();
                    Rectangle r = tile.page_view.draw_rect;
                    Assert.False(r.IsEmpty);
                    Point middle = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
                    Assert.Same(tile, Call(lib, "_f137d_", middle, prj.circuit_tree));
                    Assert.Null(Call(lib, "_f137d_", new Point(middle.X, r.Bottom + 200), prj.circuit_tree));
                    Rectangle row = folder.draw_rect;
                    Assert.Same(folder, Call(lib, "FindHitNode", new Point(row.X + 2, row.Y + row.Height / 2), prj.circuit_tree));
                });
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
