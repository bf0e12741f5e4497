namespace FunctionDiagramGUI
{
    /// <summary>
    /// Shows the help page of the given help id (the function diagram editor's dialogs call it with their page id).
    /// </summary>
    public delegate void OpenHelp(string helpId);
}
