using ValdeVan.FluidTools.Table.Base;
using Xunit;

namespace ValdeVan.Tests.ValdeVan
{
    public class TableUndoTests
    {
        [Fact]
        public void TableEditsAreUndoneAndRedoneInOrder()
        {
            var table = new Table2D(2, 2);
            table.GetMainCell(0, 0).Content = "old";
            var commands = new CommandManager();

            commands.ExecuteCommand(ChangeContentCommand.Create(table, new Position(0, 0), "new"));
            commands.ExecuteCommand(InsertRowCommand.Create(table, 0, null));
            Assert.Equal(3, table.Rows.Count);
            Assert.Equal("new", table.GetMainCell(1, 0).Content);

            commands.Undo();
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("new", table.GetMainCell(0, 0).Content);

            commands.Undo();
            Assert.Equal("old", table.GetMainCell(0, 0).Content);
            Assert.False(commands.CanUndo());

            commands.Redo();
            Assert.Equal("new", table.GetMainCell(0, 0).Content);
            Assert.True(commands.CanRedo());
        }

        [Fact]
        public void PastedBlockKeepsItsEmptyFirstCell()
        {
            var pasted = new Table2D(1, 1).CreateFromClipboardText("\ta" + System.Environment.NewLine + "b\tc");

            Assert.Equal("a", pasted.GetMainCell(0, 1).Content);
            Assert.Equal("c", pasted.GetMainCell(1, 1).Content);
        }

        [Fact]
        public void SplitAtACoveredPositionKeepsTheMergedCellsContent()
        {
            var table = new Table2D(3, 3);
            table.GetMainCell(0, 0).Content = "root";
            table.Merge(0, 0, 1, 1);

            Assert.True(table.Split(new Position(1, 1), null));

            Assert.Equal("root", table.GetMainCell(0, 0).Content);
            Assert.True(table.IsValidMainCell(1, 1));
            Assert.False(table.IsMergedCell(0, 0));
        }

        [Fact]
        public void BorderAroundTwoTouchingCellsIsSetOnEverySide()
        {
            var table = new Table2D(1, 2);
            table.Selection.SelectCell(0, 0);
            table.Selection.SelectCell(0, 1, true);

            Assert.True(AddBorderCommand.Create(table, Borders.Left | Borders.Right, System.Drawing.Color.Red, 2f).Execute());

            Assert.Equal(2f, table.GetMainCell(0, 0).Borders.Left.Thickness);
            Assert.Equal(2f, table.GetMainCell(0, 0).Borders.Right.Thickness);
            Assert.Equal(2f, table.GetMainCell(0, 1).Borders.Left.Thickness);
            Assert.Equal(2f, table.GetMainCell(0, 1).Borders.Right.Thickness);
        }
    }
}
