using ValdeVan.Common;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// Iterface for an object that holds the value of a property belonging to an object belonging to a flex list.
	/// </summary>
	public interface IPropertyValue
	{
		#region "Properties"
		/// <summary>
		/// This is an array, so one property value can refer to several objects.
		/// </summary>
		long[] ObjectIDs { get; set; }
		string PropertyName { get; set; }
		#endregion

		#region "Methods"
		string GetValue();
		bool MeetsCriteria( FlexListFilterCriterion flexListFilterCriterion );
		string CreateContentInfo( IContentTranslator translator );
		string GetDisplayValue();
		/// <summary>
		/// The object reference part of the content info, e.g. "O12" or "[O3;O4]"; empty without
		/// objects.
		/// </summary>
		string CreateString();
		#endregion
	}
}
