using ValdeVan.FluidTools.Config.Base.Options;

namespace ValdeVan.FluidTools.Config.Base.IO
{
	/// <summary>
	/// Reads option values from a store (XML file or stream, registry); made by Settings.
	/// </summary>
	public interface ISettingsReader : IOptionsReader
	{
	}

	/// <summary>
	/// Writes option values to a store (XML file or stream, registry); made by Settings.
	/// </summary>
	public interface ISettingsWriter : IOptionsWriter
	{
		/// <summary>
		/// A comment of the tool that writes the data file (e.g. the options export), written
		/// into the file.
		/// </summary>
		string ToolCommentInDataFile { get; set; }

		/// <summary>
		/// The version of the program that writes the data (the creator's version).
		/// </summary>
		string _f1a2e_ { get; set; }
	}

	/// <summary>
	/// The XML writer: writes every option type it has a Visit for in its own form.
	/// </summary>
	public interface IXmlSettingsWriter : ISettingsWriter,
		IIntegerOptionVisitor,
		IDoubleOptionVisitor,
		IPathOptionVisitor,
		IOptionVisitor<MeasureOption>,
		IOptionVisitor<WindowStateListOption>,
		IOptionVisitor<ComponentLibraryStateListOption>,
		IOptionVisitor<DatabaseStateListOption>,
		IOptionVisitor<TranslationTableStateListOption>,
		IOptionVisitor<StringDictionaryOption>,
		IOptionVisitor<TemplateTreeOption>
	{
		string Domain { get; set; }
		string FileVersion { get; set; }
	}
}
