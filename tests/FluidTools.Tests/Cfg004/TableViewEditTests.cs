using ValdeVan.FluidTools.Table.Base;
using ValdeVan.FluidTools.Table.Controls;
using Xunit;

namespace FluidTools.Tests.Cfg004
{
    // The table editing control (Table/Controls/TableView): edits go through its command manager.
    // the table controls draw through GDI+, which is not thread-safe under Mono: these tests do not run side by side
    [Collection("Table controls")]
    public class TableViewEditTests
    {
        [Fact]
        public void ChangingACellIsAnUndoableCommand()
        {
            var table = new Table2D(2, 2);
            using (var view = new TableView())
            {
                view.SetTable(table, true);
                view.ChangeCellContent(new Position(0, 1), "abc");
                Assert.Equal("abc", table.GetMainCell(0, 1).Content);

                view.CommandManager.Undo();
                Assert.Null(table.GetMainCell(0, 1).Content);
            }
        }

        [Fact]
        public void AnAttributeLinkSetsTheCellsLinkState()
        {
            var table = new Table2D(1, 1);
            using (var view = new TableView())
            {
                view.SetTable(table, true);
                view.ChangeCellContent(new Position(0, 0), "Attr.Sub", true, null);
                Assert.True(table.GetMainCell(0, 0).IsLink);
                view.ChangeCellContent(new Position(0, 0), "text", false, null);
                Assert.False(table.GetMainCell(0, 0).IsLink);
            }
        }

        [Fact]
        public void TheFocusedCellFollowsTheSelection()
        {
            var table = new Table2D(2, 2);
            using (var view = new TableView())
            {
                int changes = 0;
                view.SetTable(table, true);
                view.FocusCellChanged += () => changes++;
                view.SelectCell(new Position(1, 0), false, false);
                Assert.Same(table.GetMainCell(1, 0), view.FocusedCell);
                Assert.Equal(1, changes);
            }
        }
    }
}
