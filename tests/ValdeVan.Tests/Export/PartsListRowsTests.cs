using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using GalriVia;
using Xunit;

namespace ValdeVan.Tests.Export
{
    // The parts list rows of a page (PartsListCtrl.PartsListControl.Setup, as the exporter runs it for a parts list sheet).
    public class PartsListRowsTests
    {
        static readonly string[] Columns = { FTConst.ColumnHeaderItemPos, FTConst.DKIPartNumber, FTConst.ColumnHeaderNumberOfItems };

        static List<string[]> Rows(bool group, [CallerFilePath] string here = "")
        {
            string file = Path.Combine(Path.GetDirectoryName(here), "..", "..", "..", "001_ValdeVan", "examples", "lamp-circuit.circ");
            FTCircuit circ = new XMLInOut(null).ReadCircuitFile(file, null);
            var prj = new FTProject(new FTTreeNode(null));
            prj.AddCircuitToTree(circ);
            // Part numbers as a catalog pick sets them, then the page's list as the control rebuilds it after an edit.
            foreach (FTComponent c in circ.Components.Where(c => c.designation != null))
                c.DKI.SetAttribute(FTConst.DKIPartNumber, "Part number", c.designation == "1G1" ? "9000" : "8000", "");
            circ.export_table = FTCircuit.BuildExportTable(circ.Components, circ, prj, circ.DrawingLayers.Layers, circ.DrawingLayers._f1b44_, null);
            var settings = new FTCircuit.PartsListConfiguration
            {
                connected_drawings = FTCircuit.PartsListConfiguration._f2ea5_.ListSelectedAttribs,
                attrib_list = Columns.ToList(),
                group_components = group,
                prepend_column = true
            };
            List<string[]> lines;
            using (var list = new PartsListCtrl.PartsListControl())
            {
                list.Setup(settings, circ, prj, null, null);
                list.GetAllLines(out lines, false);
            }
            return lines;
        }

        [Fact]
        public void SamePartNumbersGroupIntoOneRowWithTheirQuantity()
        {
            // 1G1 has part 9000; 1S1 and 1H1 share 8000: one row of two when grouping is on, two rows of one when off.
            Assert.Equal(new[] { Columns, new[] { "1", "9000", "1" }, new[] { "2", "8000", "2" } }, Rows(true));
            Assert.Equal(new[] { Columns, new[] { "1", "9000", "1" }, new[] { "2", "8000", "1" }, new[] { "3", "8000", "1" } }, Rows(false));
        }
    }
}
