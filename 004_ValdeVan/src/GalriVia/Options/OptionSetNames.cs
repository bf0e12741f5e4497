namespace GalriVia.Options
{
    // The program's settings (FTOptions) under the names the dialogs and controls of this part read them by.
    public abstract class GlobalOptions : FTOptions { }

    public abstract class DefaultOptions : FTOptions { }

    public abstract class ProgramOptions : FTOptions { }

    public abstract class Current : FTOptions { }

    public abstract class UserSettings : FTOptions { }

    public abstract class Languages : FTOptions { }

    public abstract class Settings : FTOptions { }

    public abstract class cfg : FTOptions { }

    public abstract class Use1 : FTOptions { }

    public abstract class Editing : FTOptions { }

    public abstract class OptionsInstance : FTOptions { }

    /// <summary>The program settings under the name the main window reads them by.</summary>
    public abstract class Instance : FTOptions { }

    /// <summary>The system settings (template trees) under the names the frame editor and the template services read them by.</summary>
    public abstract class SystemOptions : SystemOptionsBase { }

    public abstract class TemplateTreeOptions : SystemOptionsBase { }

    /// <summary>The template trees under the name the main window's options reader reads them by.</summary>
    public abstract class GlobalTemplateOptions : SystemOptionsBase { }
}
