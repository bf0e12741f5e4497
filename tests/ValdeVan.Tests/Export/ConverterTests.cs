using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using BitMiracle.LibTiff.Classic;
using GalriVia;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using Xunit;

namespace ValdeVan.Tests.Export
{
    // The command-line converter (FTcmd.Program.Main -> VeldeVio.Exporter.Run = GraphicsExporter.ExportFromCommandLine). Needs a display (xvfb-run).
    public class ConverterTests
    {
        static readonly Assembly FTcmd = Type.GetType("FTcmd.Program, FTcmd", true).Assembly;

        // A fresh folder holding copies of the example drawings (lamp-circuit.circ, valve-circuit.circ, two-pages.prj).
        static string Examples([CallerFilePath] string here = "")
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(Path.Combine(Path.GetDirectoryName(here), "..", "..", "..", "001_ValdeVan", "examples")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            return dir;
        }

        // The language database and the knowledge base as FTcmd ships them (its embedded resources).
        static string Resource(string name)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + name);
            using (Stream s = FTcmd.GetManifestResourceStream("FTcmd." + name))
            using (FileStream f = File.Create(file))
                s.CopyTo(f);
            return file;
        }

        static bool Run(out string message, params string[] args)
        {
            return VeldeVio.Exporter.Run(args, Resource("lang.db"), Resource("compat.kb"), "FTcmd test", "1.0", out message);
        }

        static string Main(params string[] args)
        {
            TextWriter old = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                FTcmd.GetType("FTcmd.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(old);
            }
            return output.ToString();
        }

        static Size PngSize(string file)
        {
            using (Bitmap b = new Bitmap(file))
                return b.Size;
        }

        [Fact]
        public void FTcmdConvertsADrawingToAPngBesideIt()
        {
            string dir = Examples();
            Assert.Equal("", Main("-in=" + Path.Combine(dir, "lamp-circuit.circ"), "-format=PNG"));
            using (Bitmap png = new Bitmap(Path.Combine(dir, "lamp-circuit.png")))
            {
                // The wire along the top (y = 60 in the drawing) is a dark row across the picture.
                int dark = Enumerable.Range(0, png.Height).Max(y => Enumerable.Range(0, png.Width).Count(x => png.GetPixel(x, y).GetBrightness() < 0.5f));
                Assert.True(dark > png.Width / 2, "no line across the picture");
            }
        }

        [Fact]
        public void FTcmdPrintsTheUsageWhenNothingIsConverted()
        {
            Assert.Contains("usage: -in= [-out=] -format= [-res=]", Main());
            string missing = Path.Combine(Path.GetTempPath(), "missing-drawing.circ");
            string output = Main("-in=" + missing, "-format=PDF");
            Assert.Contains("File " + missing + " not found", output);
            Assert.Contains("usage: -in= [-out=] -format= [-res=]", output);
        }

        [Fact]
        public void VectorFormatsHoldTheLinesOfTheDrawing()
        {
            string dir = Examples(), circ = Path.Combine(dir, "lamp-circuit.circ"), msg;
            foreach (string format in new[] { "SVG", "DXF", "PDF" })
                Assert.True(Run(out msg, "-in=" + circ, "-format=" + format), format + ": " + msg);
            // The three wires: paths of the wire pen in the SVG, polylines in the DXF.
            string svg = File.ReadAllText(Path.Combine(dir, "lamp-circuit.svg"));
            Assert.Equal(3, svg.Split(new[] { "stroke-width=\"0.6\"" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("<path d=\"M55,60 L120,60\"", svg);
            var entities = File.ReadAllLines(Path.Combine(dir, "lamp-circuit.dxf")).SkipWhile(l => l != "ENTITIES").ToList();
            Assert.Equal(3, entities.Count(l => l == "POLYLINE"));
            Assert.Equal(3, entities.Count(l => l == "INSERT"));
            // The PDF page strokes lines (move-to and line-to operators in its content).
            var page = PdfReader.Open(Path.Combine(dir, "lamp-circuit.pdf"), PdfDocumentOpenMode.Import).Pages[0];
            var ops = ContentReader.ReadContent(page).OfType<COperator>().Select(o => o.OpCode.Name).ToList();
            Assert.True(ops.Count(o => o == "l") >= 3 && ops.Contains("m") && ops.Contains("S"));
        }

        [Fact]
        public void TwoPageProjectBecomesOneTwoPageTiff()
        {
            string dir = Examples(), msg;
            Assert.True(Run(out msg, "-in=" + Path.Combine(dir, "two-pages.prj"), "-format=MTIFF"), msg);
            using (Tiff tiff = Tiff.Open(Path.Combine(dir, "two-pages.tif"), "r"))
                Assert.Equal(2, tiff.NumberOfDirectories());
            Assert.False(File.Exists(Path.Combine(dir, "two-pages_2.tif")));
        }

        [Fact]
        public void PdfPagesInSeparateFilesHoldOnePageEach()
        {
            string dir = Examples(), prj = Path.Combine(dir, "two-pages.prj"), msg;
            Assert.True(Run(out msg, "-in=" + prj, "-format=PDF"), msg); // loads the options and language table the exporter uses
            var project = new XMLInOut(null).XMLReadProject(prj, new FTCircuit[] { });
            var circuits = project.circuit_tree.Cast<FTCircuit>().Select(c => new FTCircuit.CircuitModuleItem(c, null)).ToList();
            var ep = new VeldeVio.GraphicsExporter.ExportParams(100, 100) { format = "PDF", singlePdfFile = false };
            string pdf = Path.Combine(dir, "pages.pdf");
            using (var form = new VeldeVio.DummyForm())
                Assert.True(new VeldeVio.GraphicsExporter(ep, project, null, default(LDataType), 0, default(FTUnitLength), form, "FTcmd test", "1.0", null)
                    .ExportCircuits(circuits, new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true), new RectangleD(0, 0, 100, 100), pdf, false, null, null));
            foreach (string file in new[] { pdf, Path.Combine(dir, "pages_2.pdf") })
                Assert.Equal(1, PdfReader.Open(file, PdfDocumentOpenMode.Import).PageCount);
        }

        [Fact]
        public void LayerFilterIsUndoneWhenAPageCannotBeWritten()
        {
            string dir = Examples(), prj = Path.Combine(dir, "two-pages.prj"), msg;
            Assert.True(Run(out msg, "-in=" + prj, "-format=DXF"), msg); // loads the options and language table the exporter uses
            var project = new XMLInOut(null).XMLReadProject(prj, new FTCircuit[] { });
            FTCircuit circuit = project.circuit_tree.Cast<FTCircuit>().First();
            var ep = new VeldeVio.GraphicsExporter.ExportParams(100, 100) { format = "DXF" };
            SharedResources._f3391_ = Enumerable.Range(0, 256).Select(i => i != 1).ToArray(); // the print layers: all but layer 1
            try
            {
                using (var form = new VeldeVio.DummyForm())
                    Assert.False(new VeldeVio.GraphicsExporter(ep, project, null, default(LDataType), 0, default(FTUnitLength), form, "FTcmd test", "1.0", null)
                        .ExportCircuits(new[] { new FTCircuit.CircuitModuleItem(circuit, null) }.ToList(), new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true), new RectangleD(0, 0, 100, 100), Path.Combine(dir, "missing", "page.dxf"), false, null, null));
            }
            finally
            {
                SharedResources._f3391_ = null;
            }
            Assert.True(circuit.DrawingLayers.Layers[1] == null || circuit.DrawingLayers.Layers[1].visible);
        }

        [Fact]
        public void FailedTiffMergeReportsTheFailure()
        {
            string dir = Examples(), msg;
            Directory.CreateDirectory(Path.Combine(dir, "two-pages.tmp")); // the merge cannot create its temp file
            Assert.False(Run(out msg, "-in=" + Path.Combine(dir, "two-pages.prj"), "-format=MTIFF"));
        }

        [Fact]
        public void WmfWithGridIsWritten()
        {
            string dir = Examples(), prj = Path.Combine(dir, "two-pages.prj"), msg;
            Assert.True(Run(out msg, "-in=" + prj, "-format=PDF"), msg); // loads the options and language table the exporter uses
            var project = new XMLInOut(null).XMLReadProject(prj, new FTCircuit[] { });
            FTCircuit circuit = project.circuit_tree.Cast<FTCircuit>().First();
            var ep = new VeldeVio.GraphicsExporter.ExportParams(100, 100) { format = "WMF", printGrid = true };
            using (var form = new VeldeVio.DummyForm())
                Assert.True(new VeldeVio.GraphicsExporter(ep, project, null, default(LDataType), 0, default(FTUnitLength), form, "FTcmd test", "1.0", null)
                    .ExportCircuits(new[] { new FTCircuit.CircuitModuleItem(circuit, null) }.ToList(), new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true), new RectangleD(0, 0, 100, 100), Path.Combine(dir, "page.wmf"), false, null, null));
        }

        [Fact]
        public void ExportIntoAMissingFolderReportsTheFailure()
        {
            string dir = Examples(), prj = Path.Combine(dir, "two-pages.prj"), msg;
            foreach (string format in new[] { "SVG", "DXF", "PNG" })
                Assert.False(Run(out msg, "-in=" + prj, "-out=" + Path.Combine(dir, "missing", "pages." + format), "-format=" + format), format);
            // A page shown as parts list is written as a picture of the list.
            var project = new XMLInOut(null).XMLReadProject(prj, new FTCircuit[] { });
            FTCircuit circuit = project.circuit_tree.Cast<FTCircuit>().First();
            circuit.DefaultViewMode = FTCircuit.DefaultView._ec8_;
            var ep = new VeldeVio.GraphicsExporter.ExportParams(100, 100) { format = "PNG" };
            using (var form = new VeldeVio.DummyForm())
                Assert.False(new VeldeVio.GraphicsExporter(ep, project, null, default(LDataType), 0, default(FTUnitLength), form, "FTcmd test", "1.0", null)
                    .ExportCircuits(new[] { new FTCircuit.CircuitModuleItem(circuit, null) }.ToList(), new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true), new RectangleD(0, 0, 100, 100), Path.Combine(dir, "missing", "list.png"), false, null, null));
        }

        [Fact]
        public void ResolutionSetsThePictureSizeWithin50To2400()
        {
            string dir = Examples(), circ = Path.Combine(dir, "lamp-circuit.circ"), msg;
            Size at(string res, string name)
            {
                string png = Path.Combine(dir, name + ".png");
                Assert.True(Run(out msg, "-in=" + circ, "-out=" + png, "-format=PNG", "-res=" + res), msg);
                return PngSize(png);
            }
            Size s50 = at("50", "a"), s100 = at("100", "b");
            Assert.Equal(s50, at("10", "c"));
            Assert.InRange(s100.Width, 2 * s50.Width - 2, 2 * s50.Width + 2);
            // Above 2400 the DXF header (its sizes follow the resolution) is the one of 2400.
            string dxf(string res)
            {
                string file = Path.Combine(dir, "r" + res + ".dxf");
                Assert.True(Run(out msg, "-in=" + circ, "-out=" + file, "-format=DXF", "-res=" + res), msg);
                string text = File.ReadAllText(file);
                return text.Substring(0, text.IndexOf("ENDSEC"));
            }
            Assert.Equal(dxf("2400"), dxf("9000"));
            Assert.NotEqual(dxf("1200"), dxf("2400"));
            Assert.False(Run(out msg, "-in=" + circ, "-format=PNG", "-res=high"));
        }

        [Fact]
        public void FolderInputConvertsEveryDrawingBelowIt()
        {
            string dir = Examples(), msg;
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.Move(Path.Combine(dir, "valve-circuit.circ"), Path.Combine(dir, "sub", "valve-circuit.circ"));
            Assert.True(Run(out msg, "-in=" + dir, "-format=SVG"), msg);
            Assert.True(File.Exists(Path.Combine(dir, "lamp-circuit.SVG")));
            Assert.True(File.Exists(Path.Combine(dir, "sub", "valve-circuit.SVG")));
            Assert.False(File.Exists(Path.Combine(dir, "two-pages.SVG")));
        }
    }
}
