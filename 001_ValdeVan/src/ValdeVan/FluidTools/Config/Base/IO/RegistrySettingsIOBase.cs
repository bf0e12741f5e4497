/*
 * Defines how registry value names are built for the settings reader and writer. A composite
 * option stores each part as its own value, named by the option's ident plus a fixed suffix. List
 * entries are numbered from one.
 */
namespace ValdeVan.FluidTools.Config.Base.IO
{
	public abstract class RegistrySettingsIOBase
	{
		protected static readonly string ValuePostfix			= "Value";
		protected static readonly string UnitPostfix			= "Unit";
        protected static readonly string PointXPostfix			= "X";
        protected static readonly string PointYPostfix			= "Y";
		protected static readonly string SizeWidthPostfix		= "Width";
		protected static readonly string SizeHeigntPostfix		= "Height";

		protected static readonly string WindowStatePrefix		= "Window";
		protected static readonly string ScrollXPostfix			= "ScrollX";
		protected static readonly string ScrollYPostfix			= "ScrollY";
		protected static readonly string MinimizedPostfix		= "Minimized";
		protected static readonly string MaximizedPostfix		= "Maximized";
		protected static readonly string ShowIndexPostfix		= "ShowIndex";
		protected static readonly string ZoomPostfix			= "Zoom";

		protected static readonly string FileName				= "FileName";

		protected static readonly string DatabaseStatePrefix	= "Database";

		protected static readonly string TranslationTableStatePrefix	= "TransTable";

	    protected static readonly string KeyPostfix             = "Key";

	    /// <summary>
	    /// Turns a zero-based index into a one-based subkey name, so index 0 gives "Tab1". The
	    /// reader and the writer both call it, so their names always match.
	    /// </summary>
	    protected static string Tab(int index)
        {
			return "Tab" + (index+1).ToString();
        }
		/// <summary>
		/// Uses the same one-based numbering as Tab, so index 2 gives "ExpandedFolder3".
		/// </summary>
		protected static string ExpandedFolder(int index)
		{
			return "ExpandedFolder" + (index+1).ToString();
		}
	}
}
