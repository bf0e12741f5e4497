using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using GalriVia;
using Xunit;

namespace ValdeVan.Tests.Export
{
    // The parts list rows of a page (PartsListCtrl.PartsListControl.Setup, as the exporter runs it for a parts list sheet),
    // and the parts list text box of a page (FTCircuit.UpdatePartsLists).
    public class PartsListRowsTests
    {
        static readonly string[] Columns = { FTConst.ColumnHeaderItemPos, FTConst.DKIPartNumber, FTConst.ColumnHeaderNumberOfItems };

        static List<string[]> Rows(bool group)
        {
            List<string[]> lines;
            using (var list = List(group, out _))
                list.GetAllLines(out lines, false);
            return lines;
        }

        static PartsListCtrl.PartsListControl List(bool group, out FTCircuit.PartsListConfiguration settings, [CallerFilePath] string here = "")
        {
            string file = Path.Combine(Path.GetDirectoryName(here), "..", "..", "..", "001_ValdeVan", "examples", "lamp-circuit.circ");
            FTCircuit circ = new XMLInOut(null).ReadCircuitFile(file, null);
            var prj = new FTProject(new FTTreeNode(null));
            prj.AddCircuitToTree(circ);
            // Part numbers as a catalog pick sets them, then the page's list as the control rebuilds it after an edit.
            foreach (FTComponent c in circ.Components.Where(c => c.designation != null))
                c.DKI.SetAttribute(FTConst.DKIPartNumber, "Part number", c.designation == "1G1" ? "9000" : "8000", "");
            circ.export_table = FTCircuit.BuildExportTable(circ.Components, circ, prj, circ.DrawingLayers.Layers, circ.DrawingLayers._f1b44_, null);
            settings = new FTCircuit.PartsListConfiguration
            {
                connected_drawings = FTCircuit.PartsListConfiguration._f2ea5_.ListSelectedAttribs,
                attrib_list = Columns.ToList(),
                group_components = group,
                prepend_column = true
            };
            var list = new PartsListCtrl.PartsListControl();
            list.Setup(settings, circ, prj, null, null);
            return list;
        }

        [Fact]
        public void SamePartNumbersGroupIntoOneRowWithTheirQuantity()
        {
            // 1G1 has part 9000; 1S1 and 1H1 share 8000: one row of two when grouping is on, two rows of one when off.
            Assert.Equal(new[] { Columns, new[] { "1", "9000", "1" }, new[] { "2", "8000", "2" } }, Rows(true));
            Assert.Equal(new[] { Columns, new[] { "1", "9000", "1" }, new[] { "2", "8000", "1" }, new[] { "3", "8000", "1" } }, Rows(false));
        }

        [Fact]
        public void AColumnFilledTwiceWithDifferentValuesStillGivesTheList()
        {
            // The page's one column "Maker" is filled by a source column with that key and by one with that text; catalog
            // data is not overridden by user attributes, so the two values conflict.
            FTCircuit page = new FTCircuit((FTKB)null);
            FTComponent part = new FTComponent(FTObject.ObjectType.Component);
            page.Components.Add(part);
            page.export_table.cells = new[] { new FTCircuit.ExportCell { displayText = "Maker" }, new FTCircuit.ExportCell { text = "Maker" } };
            page.export_table.lines = new[] { new FTCircuit.ObjectRow { obj = part, columns = new[] { "_Acme", "_Bolt" } } };
            FTComponent list = new FTComponent(FTObject.ObjectType.Text);
            list.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new string[0], "Arial", 3, FontStyle.Regular, 0, Color.Black,
                FTComponent.ComponentGraphics.TextAlignHor.Left, FTComponent.ComponentGraphics.TextAlignVer.Top,
                FTComponent.ComponentGraphics.FTTextBox.TextType._ec8_);
            list.GraphProps.text_box.PartsListSettings.connected_drawings = FTCircuit.PartsListConfiguration._f2ea5_.ListSelectedAttribs;
            list.GraphProps.text_box.PartsListSettings.attrib_list = new List<string> { "Maker" };
            list.GraphProps.text_box.PartsListSettings.user_attribs_override_catalog_data = false;
            var boxes = new FTCircuit.ComponentList<FTComponent>();
            boxes.Add(list);

            Thread update = new Thread(() => FTCircuit.UpdatePartsLists(boxes, page, null, null, null, "en", null));
            update.Start();
            bool done = update.Join(10000);
            if (!done)
                update.Abort();

            Assert.True(done);
            Assert.Equal(2, list.GraphProps.text_box.TextLines.Length);
            Assert.Equal("Maker", list.GraphProps.text_box.TextLines[0]);
        }

        [Fact]
        public void ColumnsWiderThanTheBlockTakeABlockEachAndTheListEnds()
        {
            // A block 5 units wide holds none of the three columns whole: each is drawn alone, and the third call ends the list.
            var more = new List<bool>();
            using (var list = List(true, out var settings))
            using (var bmp = new System.Drawing.Bitmap(100, 100))
            using (var g = System.Drawing.Graphics.FromImage(bmp))
            {
                int col = 0, row = 0;
                do
                    more.Add(list.DrawGraphicsStepwise(settings, null, g, ref col, ref row, new System.Drawing.Rectangle(0, 0, 5, 1000), 1.0, false));
                while (more[more.Count - 1] && more.Count < 10);
            }
            Assert.Equal(new[] { true, true, false }, more);
        }
    }
}
