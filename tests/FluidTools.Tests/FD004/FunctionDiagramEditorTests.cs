using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace FluidTools.Tests.FD004
{
    // The function diagram editor as the main window opens it (MainFrame: the component's diagram text in a
    // stream, OK writes the edited diagram back as a circuit that XMLInOut reads), and its mm/inch unit boxes.
    public class FunctionDiagramEditorTests
    {
        private const string Diagram =
            "<dsd x=\"10\" y=\"10\" row-height=\"79\" description-column-width=\"100\" description-column-count=\"2\" diagram-column-step-count=\"9\" " +
            "diagram-column-separator=\"0\" diagram-column-separator-start=\"1\" diagram-column-step-width=\"20\" gridcolor=\"-4144960\">" +
            "<viewport x=\"0\" y=\"0\" width=\"400\" height=\"79\" selectable=\"False\" moveable=\"False\" resizeable=\"True\">" +
            "<row x=\"0\" y=\"0\" width=\"400\" height=\"79\"><description-column x=\"0\" y=\"0\" width=\"200\" height=\"79\">" +
            "<textbox x=\"0\" y=\"0\" width=\"100\" height=\"79\" text=\"Cylinder 1A\" position=\"0\" />" +
            "<textbox x=\"100\" y=\"0\" width=\"100\" height=\"79\" text=\"\" position=\"1\" /></description-column>" +
            "<diagram-column x=\"200\" y=\"0\" width=\"200\" height=\"79\" state-count=\"2\">" +
            "<node x=\"35\" y=\"47.7\" width=\"10\" height=\"10\" node-index=\"0\" step=\"2\" state=\"0\" />" +
            "<node x=\"95\" y=\"21.3\" width=\"10\" height=\"10\" node-index=\"1\" step=\"5\" state=\"1\" /></diagram-column></row></viewport></dsd>";

        [Fact]
        public void AnAddedRowComesBackInTheCircuitTheMainWindowReads()
        {
            // as the main window hands it over: a growable stream holding the component's diagram text
            var ms = new MemoryStream();
            byte[] text = Encoding.UTF8.GetBytes("<func-diag>" + Diagram + "</func-diag>");
            ms.Write(text, 0, text.Length);
            ms.Position = 0;
            using (var editor = new FunctionDiagramGUI.FunctionDiagramGUI(new Dictionary<string, string>(), ms, null, new[] { "1 Main", "2" }, 1, new System.Drawing.Point(int.MinValue, int.MinValue)))
            {
                // no size saved yet: the main window hands in -65535 x -65535
                editor.Size = new System.Drawing.Size(-65535, -65535);
                Assert.Equal(editor.MinimumSize, editor.Size);
                editor.Show();
                var toolStrip = (ToolStrip)editor.Controls.Find("toolStrip", true).Single();
                toolStrip.Items["Button_AddRow"].PerformClick();
                ((Button)editor.Controls.Find("buttonOK", true).Single()).PerformClick();
                Assert.Equal(DialogResult.OK, editor.DialogResult);
                Assert.Equal(1, editor._f5627_);
            }

            var xmlio = new GalriVia.XMLInOut(null);
            ms.Position = 0;
            Assert.True(xmlio.OpenInputFromData(ms));
            GalriVia.FTCircuit circuit = xmlio.ReadCircuitFile(null, null);
            string held = circuit.Components.Select(c => c.GraphProps.tags == null ? "" : string.Join("\n", c.GraphProps.tags)).Single(t => t.Contains("<dsd"));
            Assert.Equal(2, Regex.Matches(held, "<row ").Count);
            Assert.Contains("text=\"Cylinder 1A\"", held);
            Assert.Equal(2, Regex.Matches(held, "<node ").Count);
        }

        [Fact]
        public void UnitBoxesOfAWindowSwitchTogetherAndRoundToQuarterMillimetres()
        {
            using (var form = new Form())
            {
                var width = new TextBox { Text = "10.16" };
                var widthUnit = new FunctionDiagramGUI._c32d_ { _f57d2_ = width };
                var heightUnit = new FunctionDiagramGUI._c32d_();
                form.Controls.AddRange(new Control[] { width, widthUnit, heightUnit });
                try
                {
                    heightUnit.SelectedIndex = 1;
                    Assert.False(widthUnit._f57d4_);
                    Assert.Equal("0.4", width.Text);

                    heightUnit.SelectedIndex = 0;
                    Assert.True(widthUnit._f57d4_);
                    Assert.Equal("10.25", width.Text);
                }
                finally
                {
                    FunctionDiagramGUI._c32d_._f57d0_ = true;
                }
            }
        }
    }
}
