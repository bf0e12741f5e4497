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
    }
}
