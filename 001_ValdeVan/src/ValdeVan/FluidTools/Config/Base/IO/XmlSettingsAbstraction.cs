/*
 * Provides the element and attribute names of a settings XML format as static strings, gathered in
 * a nested class that only derived types can reach. A few names are aliases that copy another
 * field when the class is initialized. SectionType and DefaultSectionType both take the value of
 * OptionValues, and DefaultDirBase takes that of RootPath.
 */
namespace ValdeVan.FluidTools.Config.Base.IO
{
	public abstract class XmlSettingsTags
	{
		#region Constructors

		/// <summary>
		/// Protected, so only derived types can construct it. Being abstract, the class exists only
		/// as a base from which derived types reach XmlTags.
		/// </summary>
		protected XmlSettingsTags()
		{}

		#endregion

		#region Xml Tags

		/// <summary>
		/// A protected nested class, so these names are visible only inside XmlSettingsTags and the
		/// types derived from it.
		/// </summary>
		protected static class XmlTags
		{
			public static string	Root						= "fluidtools-options";
			public static string	Section						= "section";
			public static string	Type						= "type";
            public static string    OptionValues                = "option-values";
			/// <summary>
			/// The type of the section that holds the option values; the writer's default section is
			/// the one the reader looks in.
			/// </summary>
			public static string	SectionType					= OptionValues;
			/// <summary>
			/// Static field initializers run in textual order, so these aliases work only while the
			/// fields they copy are declared above them. Moved below, they would copy null.
			/// </summary>
			public static string	DefaultSectionType			= SectionType;
			public static string	Domain						= "domain";
			public static string	Creator						= "creator";
			public static string	CreatorVersion				= "creator-version";
			public static string	Version						= "version";
			/// <summary>
			/// The public fields are not readonly, so an assignment at run time changes the name
			/// for every user. Aliases such as SectionType keep the value they copied at
			/// initialization.
			/// </summary>
			public static string	CurrentVersion				= "0.2";


			public static string	Options						= "options";
			public static string	Option						= "option";
			public static string	Ident						= "ident";
            public static string    Visible                     = "visible";
		    public static string	Unit						= "unit";


			public static string	Folder						= "folder";
			public static string	Item						= "item";
			
			public static string	FileName					= "filename";

			public static string	X							= "x";
			public static string	Y							= "y";
			public static string	Width						= "width";
			public static string	Height						= "height";
			
			public static string	ScrollX						= "scroll-x";
			public static string	ScrollY						= "scroll-y";

			public static string	Minimized					= "minimized";
			public static string	Maximized					= "maximized";
			
			public static string	ShowIndex					= "show-index";
			public static string	Zoom						= "zoom";

            public static string    Key                         = "key";
            public static string    Value                       = "value";

			/// <summary>
			/// The names from here on are internal and readonly, so they are visible only within
			/// this assembly and cannot be reassigned, unlike the public fields above.
			/// </summary>
			internal static readonly string VirtualRootFolder	= "root";
			internal static readonly string VirtualFolder		= "node";
			internal static readonly string File				= "file";
			internal static readonly string SubFile				= "sub-file";
			internal static readonly string Path				= "path";
            internal static readonly string DisplayName         = "display-name";
			internal static readonly string Directory			= "directory";
			internal static readonly string SubDirectory		= "sub-directory";
			internal static readonly string InstDirectory		= "inst-directory";
			internal static readonly string UserDirectory		= "user-directory";
			internal static readonly string Project				= "project";
			internal static readonly string RootIdent			= "root-ident";
			internal static readonly string RootPath			= "root-path";
			internal static readonly string SearchPattern		= "search-pattern";
			internal static readonly string Recursive			= "recursive";
			internal static readonly string Src					= "src";
			internal static readonly string SrcAbsolute			= "src-absolute";
			/// <summary>
			/// An alias: the default directory base uses the same name as RootPath, so both refer
			/// to one tag.
			/// </summary>
			internal static readonly string DefaultDirBase		= RootPath;
			internal static readonly string DefaultDirBaseAvailable	= "default-dir-base-available";
			
			internal static readonly string FilePattern			= "file-pattern";
			internal static readonly string IncludeSubDirs		= "include-sub-dirs";
			internal static readonly string DefaultFilePattern  = "default-file-pattern";
			internal static readonly string AdditionalFileFilter= "additional-file-filter";

			internal static readonly string Expanded				= "expanded";
			internal static readonly string Available			= "available";
			internal static readonly string Fixed				= "fixed";
			internal static readonly string ReadOnly			= "read-only";
			internal static readonly string Hidden				= "hidden";
		}
		#endregion
	}
}
