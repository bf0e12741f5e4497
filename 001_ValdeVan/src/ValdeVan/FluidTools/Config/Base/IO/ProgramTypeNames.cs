namespace ValdeVan.FluidTools.Config.Base.IO
{
	// The program's settings readers and writers (GalriVia.Options) name some of these types by
	// other names; each type below is the one named in its comment, with nothing added.

	/// <summary>
	/// The settings IO factory (Settings), as the program's own factory derives from it.
	/// </summary>
	public class SettingsIOFactory : Settings
	{
	}

	/// <summary>
	/// A visitor of the program's own option types.
	/// </summary>
	public interface IConfigVisitor : IOptionVisitor
	{
	}

	/// <summary>
	/// An option visitor (IOptionVisitor) that the program's XML reader and writer implement.
	/// </summary>
	public interface _f59e2_ : IOptionVisitor
	{
	}

	/// <summary>
	/// A visitor of the program's own option types (IConfigVisitor) that the program's XML reader
	/// and writer implement.
	/// </summary>
	public interface _f59e3_ : IConfigVisitor
	{
	}

	/// <summary>
	/// The shared XML tags of the settings files (XmlSettingsTags).
	/// </summary>
	public abstract class _c35b_ : XmlSettingsTags
	{
	}
}
