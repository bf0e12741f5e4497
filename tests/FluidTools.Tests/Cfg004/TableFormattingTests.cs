using System.Drawing;
using System.Windows.Forms;
using ValdeVan.FluidTools.Table.Base;
using ValdeVan.FluidTools.Table.Controls;
using Xunit;

namespace FluidTools.Tests.Cfg004
{
    // The table editor's formatting strip (Table/Controls/TableFormattingToolstrip): its colour drop-downs colour the
    // selected cells through the table view's command manager.
    // the table controls draw through GDI+, which is not thread-safe under Mono: these tests do not run side by side
    [Collection("Table controls")]
    public class TableFormattingTests
    {
        [Fact]
        public void PickingAFontColourColoursTheSelectedCellsUndoably()
        {
            var table = new Table2D(2, 2);
            using (var view = new TableView())
            using (var strip = new TableFormattingToolstrip())
            {
                view.SetTable(table, true);
                view.SelectCell(new Position(1, 1), false, false);
                strip.EditorView = view;
                Color before = table.GetMainCell(1, 1).FontColor;

                // the strip's font colour drop-down, as the user picks blue in it
                ToolStripItem picker = strip.Items["colorPickerFontColor"];
                picker.GetType().GetProperty("Color").SetValue(picker, Color.Blue);
                Assert.Equal(Color.Blue.ToArgb(), table.GetMainCell(1, 1).FontColor.ToArgb());
                Assert.Equal(before.ToArgb(), table.GetMainCell(0, 0).FontColor.ToArgb());

                view.CommandManager.Undo();
                Assert.Equal(before.ToArgb(), table.GetMainCell(1, 1).FontColor.ToArgb());
            }
        }
    }
}
