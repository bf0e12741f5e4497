namespace GalriVia.Options
{
    // The program's settings (_c1e9_) under the names the dialogs and controls of this part read them by.
    public abstract class GlobalOptions : _c1e9_ { }

    public abstract class DefaultOptions : _c1e9_ { }

    public abstract class ProgramOptions : _c1e9_ { }

    public abstract class Current : _c1e9_ { }

    public abstract class UserSettings : _c1e9_ { }

    public abstract class Languages : _c1e9_ { }

    public abstract class Settings : _c1e9_ { }

    public abstract class cfg : _c1e9_ { }

    public abstract class Use1 : _c1e9_ { }

    public abstract class Editing : _c1e9_ { }

    public abstract class OptionsInstance : _c1e9_ { }

    /// <summary>The program settings under the name the main window reads them by.</summary>
    public abstract class Instance : _c1e9_ { }

    /// <summary>The system settings (template trees) under the names the frame editor and the template services read them by.</summary>
    public abstract class SystemOptions : _c1eb_ { }

    public abstract class TemplateTreeOptions : _c1eb_ { }

    /// <summary>The template trees under the name the main window's options reader reads them by.</summary>
    public abstract class GlobalTemplateOptions : _c1eb_ { }
}
