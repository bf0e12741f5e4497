using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using GalriVia;
using Xunit;

namespace ValdeVan.Tests.GalriVia
{
    // The drawing file reader and writer (XMLInOut): the example drawings read, a drawing written
    // by the program's writer reads back with its objects and connections, and so do the symbol
    // specifications the main window reads at start.
    public class XmlReadWriteTests
    {
        private static string Example(string name, [CallerFilePath] string here = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "..", "..", "001_ValdeVan", "examples", name));
        }

        private static string[] Designations(FTCircuit circuit)
        {
            return circuit.Components.Select(c => c.designation).Where(d => d != null).OrderBy(d => d).ToArray();
        }

        // Each connection once, as "designation.connector-designation.connector" in name order.
        private static string[] Connections(FTCircuit circuit)
        {
            HashSet<string> result = new HashSet<string>();
            foreach (FTComponent component in circuit.Components)
            {
                foreach (FTConnector connector in component.GetAllConnectors())
                {
                    if (connector.connection == null || connector.connection.component == null)
                        continue;
                    string a = component.designation + "." + connector._f2e1f_;
                    string b = connector.connection.component.designation + "." + connector.connection._f2e1f_;
                    result.Add(string.CompareOrdinal(a, b) < 0 ? a + "-" + b : b + "-" + a);
                }
            }
            return result.OrderBy(s => s).ToArray();
        }

        // Saved by the program's writer to a file of its own and read back by its reader.
        private static FTCircuit SavedAndReadBack(FTCircuit circuit)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".circ");
            try
            {
                Assert.True(new XMLInOut(null).WriteCircuitFile(file, circuit, null, false, false));
                FTCircuit back = new XMLInOut(null).ReadCircuitFile(file, null);
                Assert.NotNull(back);
                return back;
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ExampleDrawingReadsWithItsObjectsAndConnections()
        {
            FTCircuit circuit = new XMLInOut(null).ReadCircuitFile(Example("valve-circuit.circ"), null);

            Assert.NotNull(circuit);
            Assert.Equal(new[] { "0Z1", "1A1", "1V1" }, Designations(circuit));
            Assert.Equal(new[] { "0Z1.1-1V1.1", "1A1.1-1V1.2" }, Connections(circuit));
            FTComponent cylinder = circuit.Components.First(c => c.designation == "1A1");
            Assert.Equal("Pneu.Actuator.CylinderSA_SR", cylinder._f34d1_.MoName);
            Assert.Equal(100.0, cylinder.GraphProps.origin.X);
        }

        [Fact]
        public void DrawingWrittenByTheWriterReadsBack()
        {
            FTCircuit circuit = new XMLInOut(null).ReadCircuitFile(Example("lamp-circuit.circ"), null);
            FTCircuit back = SavedAndReadBack(circuit);

            Assert.Equal(Designations(circuit), Designations(back));
            Assert.Equal(Connections(circuit), Connections(back));
            Assert.Equal(3, Connections(back).Length);
        }

        [Fact]
        public void ADrawingWithAnImageWhoseFileIsGoneSaves()
        {
            FTCircuit circuit = new XMLInOut(null).ReadCircuitFile(Example("lamp-circuit.circ"), null);
            FTComponent picture = new FTComponent(FTObject.ObjectType.Component);
            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive image = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
            image.AddImageLink(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png"), new PointD(0, 0), new SizeD(10, 10), false);
            picture.GraphProps.AddLayer("default").prims = new[] { image };
            circuit.Components.Add(picture);
            FTCircuit back = SavedAndReadBack(circuit);

            Assert.Equal(Designations(circuit), Designations(back));
            Assert.Equal(3, Connections(back).Length);
        }

        [Fact]
        public void APartWithDescriptionsSavesWithItsAccessories()
        {
            XMLInOut.DkiDbStruct part = new XMLInOut.DkiDbStruct();
            part.Init();
            part.partno = "123456";
            part._f1f2e_ = new List<string[]> { new[] { "Weight", "1 kg" } };
            part.accessory_part_nos = "654321";
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            string inst = SharedResources.inst_path;
            try
            {
                // the reader compares the file's folder with the program's database folder
                SharedResources.inst_path = Path.GetTempPath();
                Assert.True(new XMLInOut(null).XMLWriteDkiDb(new List<XMLInOut.DkiDbStruct> { part }, null, file));
                List<XMLInOut.DkiDbStruct> back = new XMLInOut(null).XMLReadDkiDb(file, false, false, null, null);

                Assert.Equal("654321", Assert.Single(back).accessory_part_nos);
            }
            finally
            {
                SharedResources.inst_path = inst;
                File.Delete(file);
            }
        }

        [Fact]
        public void ProjectReadsItsDrawings()
        {
            FTProject project = new XMLInOut(null).XMLReadProject(Example("two-pages.prj"), new FTCircuit[0]);

            Assert.NotNull(project);
            string[] designations = project.circuit_tree.Cast<FTCircuit>().SelectMany(Designations).OrderBy(d => d).ToArray();
            Assert.Equal(new[] { "0Z1", "1A1", "1G1", "1H1", "1S1", "1V1" }, designations);
        }

        // A project held in memory, without a file name, gives a thumbnail of its drawing.
        [Fact]
        public void AProjectInMemoryGivesAThumbnail()
        {
            string project = "<?xml version=\"1.0\" encoding=\"utf-8\"?><fluidtools2 creator=\"FluidTools\">"
                + "<section type=\"circuits\" count=\"1\" total-count=\"1\" name=\"In memory\">"
                + "<file-ref src=\"" + Example("valve-circuit.circ") + "\"/></section></fluidtools2>";

            using (System.Drawing.Bitmap thumb = new XMLInOut(null).MakeThumb(System.Text.Encoding.UTF8.GetBytes(project), 64))
            {
                Assert.NotNull(thumb);
            }
        }

        [Fact]
        public void SymbolSpecificationsWrittenReadBack()
        {
            Dictionary<string, SymbolSpec> saved = SharedResources.SymbolSpecification;
            SymbolSpec spec = new SymbolSpec();
            spec.designation = "V";
            spec.designation_position = DesignationPos.S;
            spec.requirements = new List<Requirement> { new Requirement { symbol = "SILENCER", connector = "3", count = 2, side = "R" } };
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                SharedResources.SymbolSpecification = new Dictionary<string, SymbolSpec> { { "VALVE1", spec } };
                Assert.True(new XMLInOut(null).exportNonFTCatalogStatements(file));
                Dictionary<string, SymbolSpec> back = new XMLInOut(null).XMLReadSymUpdates(file, null, null);

                Assert.Equal("V", back["VALVE1"].designation);
                Assert.Equal(DesignationPos.S, back["VALVE1"].designation_position);
                Requirement required = Assert.Single(back["VALVE1"].requirements);
                Assert.Equal(new[] { "SILENCER", "3", "2", "R" }, new[] { required.symbol, required.connector, required.count.ToString(), required.side });
            }
            finally
            {
                SharedResources.SymbolSpecification = saved;
                File.Delete(file);
            }
        }

        [Fact]
        public void ADxfLineWithoutALineTypeTakesItsLayers()
        {
            // A layer HIDDEN drawn dashed, and a line on it that names no line type of its own (no group 6).
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dxf");
            File.WriteAllLines(file, new[] { "0", "SECTION", "2", "TABLES", "0", "TABLE", "2", "LAYER",
                "0", "LAYER", "2", "HIDDEN", "70", "0", "62", "7", "6", "DASHED", "0", "ENDTAB", "0", "ENDSEC",
                "0", "SECTION", "2", "ENTITIES", "0", "LINE", "8", "HIDDEN", "10", "0", "20", "0", "11", "10", "21", "0",
                "0", "ENDSEC", "0", "EOF" });
            try
            {
                FTCircuit circuit = new DxfConverter(null, null).ImportDxf(file, null, 4.0, true, true, false);

                var line = Assert.Single(circuit.Components.SelectMany(c => c.GraphProps.Layers).Where(l => l.prims != null).SelectMany(l => l.prims));
                Assert.Equal(LineStyle.STY_DASH, line.style);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ALongerVersionWithTheSamePrefixIsNewer()
        {
            Assert.True(FTCompare.CompareVersionString("5.1.0.3", "5.1") > 0);
            Assert.True(FTCompare.CompareVersionString("5.1", "5.1.0.3") < 0);
        }

        [Fact]
        public void AMechanicalMultiPinNameReadsBackAsAMultiPin()
        {
            string name = FTObject.GetEplanMultiPinName(FTObject.ObjectType.MultiPin, FTObject.SymbolType.MechanicalLabel);
            Assert.Equal(FTObject.ObjectType.MultiPin, FTObject.GetStructTypeUsingEplanMultiPinName(name));
        }
    }
}
