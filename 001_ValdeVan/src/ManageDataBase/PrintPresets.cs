namespace ManageDataBase
{
    /// <summary>
    /// The print presets of the object lists, held by the main window; it carries no settings yet.
    /// </summary>
    public class PrintPresets
    {
    }
}
