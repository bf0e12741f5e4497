namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>
    /// The undoable structure and content edits (rows, columns, borders, content, images).
    /// </summary>
    public interface IUndoable : IUndoCommand
    {
    }

    /// <summary>
    /// The undoable edits that swap a whole table or an image's storage.
    /// </summary>
    public interface IUndoableCommand : IUndoCommand
    {
    }

    /// <summary>
    /// The undoable formatting edits (alignment, font, colours, sizes, merges) that a MacroCommand
    /// takes back in reverse order.
    /// </summary>
    public interface FormulaCommandBase : IUndoCommand
    {
    }
}
