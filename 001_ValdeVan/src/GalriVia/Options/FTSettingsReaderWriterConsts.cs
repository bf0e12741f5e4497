/*
 * Holds the string names used to read and write fluid tools settings. XmlTags gives lowercase,
 * hyphenated XML tag names. SettingNames gives PascalCase setting names.
 */
namespace GalriVia.Options
{
	internal static class FTSettingsReaderWriterConsts
	{
		/// <summary>
		/// Contains the tag names for the XML fluid tools settings.
		/// </summary>
		public static class XmlTags
		{
			public static string Layer = "layer";
			public static string Description = "description";
			public static string Color = "color";
			public static string LineStyle = "line-style";
			public static string PenWidth = "pen-width";
			public static string Visible = "visible";
			public static string Editable = "editable";
			public static string Ident = "ident";
			public static string Name = "name";
			public static string Show = "show";
			public static string Frame = "frame";
			public static string FrameType = "frame-type";
			public static string DesignationPos = "designation-pos";
		}

		/// <summary>
		/// Layer, LineStyle, PenWidth, Color, Visible and Editable each have a twin in XmlTags that
		/// is spelled differently, for example "line-style" versus "LineStyle", so the two sets
		/// cannot stand in for each other.
		/// </summary>
		public static class SettingNames
		{
			public static string Layer = "Layer";
			public static string LineStyle = "LineStyle";
			public static string PenWidth = "PenWidth";
			public static string Color = "Color";
			public static string Visible = "Visible";
			public static string Editable = "Editable";
		}
	}
}
