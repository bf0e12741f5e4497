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
    }
}
