namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>
    /// Merging the selected cells (MacroMergeCommand) under the name the formatting tool strip uses.
    /// </summary>
    public static class MergeCellsCommand
    {
        public static ICommand Create(Table2D table)
        {
            return MacroMergeCommand.Create(table);
        }
    }
}
