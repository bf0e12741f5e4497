/*
 * Describes a template item: display name and state flags, plus tool tip creation, copying,
 * comparison and an availability check.
 */
using ValdeVan.FluidTools.Config.Base.IO;
using ValdeVan.FluidTools.Config.Base.Options;

namespace ValdeVan.FluidTools.Config.Base.Templates
{
	/// <summary>
	/// Interface that describes a template item.
	/// </summary>
	public interface ITemplateItem
	{
		#region "Properties"
		string DisplayName { get; set; }
		bool Available { get; set; }
		bool Expanded { get; set; }
		bool ReadOnly { get; set; }
		bool Hidden { get; set; }
		bool Fixed { get; set; }
		#endregion

		#region "Methods"
		/// <summary>
		/// Takes a base path, just as CheckAvailability does.
		/// </summary>
		string CreateToolTipInfo( string basePath );
		ITemplateItem CreateCopy();
		bool IsEqualTo( ITemplateItem other );
		void CheckAvailability( string basePath );
		#endregion
	}
}
