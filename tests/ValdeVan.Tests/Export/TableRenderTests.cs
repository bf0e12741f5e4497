using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace ValdeVan.Tests.Export
{
    public class TableRenderTests
    {
        static XDocument Render(string table)
        {
            var input = new MemoryStream(Encoding.UTF8.GetBytes(table));
            MemoryStream output = new FTTable.TableRenderer()._f6754_(input, false);
            Assert.NotNull(output);
            return XDocument.Load(output);
        }

        [Fact]
        public void TableBecomesTextBoxesAtColumnOffsets()
        {
            XDocument circ = Render(
                "<fluidtools><table width=\"100\"><columns><column width=\"40\"/><column width=\"60\"/></columns>" +
                "<rows><row height=\"10\"><cell><text>A</text></cell><cell><text margin-left=\"2\">B</text></cell></row></rows></table></fluidtools>");

            var boxes = circ.Descendants("text-box").ToList();
            Assert.Equal(2, boxes.Count);
            Assert.Equal("0", (string)boxes[0].Attribute("x1"));
            Assert.Equal("42", (string)boxes[1].Attribute("x1"));
            Assert.Equal("58", (string)boxes[1].Attribute("width"));
            var texts = circ.Descendants("text").Select(t => t.Value.Trim()).ToList();
            Assert.Contains("A", texts);
            Assert.Contains("B", texts);
        }

        [Fact]
        public void MergedCellSpansBothColumns()
        {
            XDocument circ = Render(
                "<fluidtools><table width=\"100\"><columns><column width=\"40\"/><column width=\"60\"/></columns>" +
                "<rows><row height=\"10\"><cell colspan=\"2\"><text>AB</text></cell><cell/></row></rows></table></fluidtools>");

            var box = circ.Descendants("text-box").Single();
            Assert.Equal("100", (string)box.Attribute("width"));
        }

        [Fact]
        public void InsertedColumnKeepsAHiddenRowHidden()
        {
            FTTable.Table table = FTTable.Table.Load(new MemoryStream(Encoding.UTF8.GetBytes(
                "<fluidtools><table width=\"100\"><columns><column width=\"40\"/><column width=\"60\"/></columns>" +
                "<rows><row height=\"10\"><cell><text>A</text></cell><cell/></row>" +
                "<row height=\"10\" visible=\"false\"><cell><text>B</text></cell><cell/></row></rows></table></fluidtools>")));
            Assert.Equal(10.0, table.Height);

            Assert.Equal(0, table.insertColumn(1));

            Assert.Equal(3, table.Columns);
            Assert.Equal(10.0, table.Height);
        }

        [Fact]
        public void ACellsBackgroundImageIsSavedAndReadBack()
        {
            FTTable.Table table = FTTable.Table.Load(new MemoryStream(Encoding.UTF8.GetBytes(
                "<fluidtools><table width=\"40\"><columns><column width=\"40\"/></columns>" +
                "<rows><row height=\"10\"><cell><text background-image=\"logo.png\">A</text></cell></row></rows></table></fluidtools>")));
            for (int pass = 0; pass < 2; pass++)
            {
                var saved = new MemoryStream();
                Assert.Equal(0, table.writeTable(saved));
                table = FTTable.Table.Load(new MemoryStream(saved.ToArray()));
            }
            var written = new MemoryStream();
            table.writeTable(written);

            var text = XDocument.Load(new MemoryStream(written.ToArray())).Descendants("text").Single();
            Assert.Equal("logo.png", (string)text.Attribute("background-image"));
        }

        [Fact]
        public void ALinksColourIsSavedAndReadBack()
        {
            FTTable.Table table = FTTable.Table.Load(new MemoryStream(Encoding.UTF8.GetBytes(
                "<fluidtools><table width=\"40\"><columns><column width=\"40\"/></columns>" +
                "<rows><row height=\"10\"><cell/></row></rows>" +
                "<links><link type=\"cable\" color=\"#FFFF0000\" positions=\"1;2\"/></links></table></fluidtools>")));
            var saved = new MemoryStream();
            Assert.Equal(0, table.writeTable(saved));
            table = FTTable.Table.Load(new MemoryStream(saved.ToArray()));

            Assert.Equal(System.Drawing.Color.Red.ToArgb(), table.Links.Single().Color.ToArgb());
        }

        [Fact]
        public void TextAlignedCentreAndRightIsWrittenWithOneHalign()
        {
            // The text symbols of a table export are written by TextShape; right wins, as in drawing.
            var text = new FTools.DrawObject.TextShape(0, 0, 10, 5, "A", "Arial", 3, System.Drawing.FontStyle.Regular,
                FTools.DrawObject.TextShape.Alignment.CenterH | FTools.DrawObject.TextShape.Alignment.Right,
                false, System.Drawing.Color.Black, System.Drawing.Color.Transparent, 1, false, false, null, "", null, null);
            var xml = new StringBuilder();
            using (var writer = System.Xml.XmlWriter.Create(xml, new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true }))
                text.WriteXml(writer, 0, 0);
            Assert.Equal("right", (string)XElement.Parse(xml.ToString()).Attribute("halign"));
        }
    }
}
