/*
 * Wraps an object for a flex list, exposing its class, its named property values, its sub-objects
 * and its supported subclasses.
 */
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// Interface for an object that belongs to a flex list.
	/// </summary>
	public interface IFlexListObject
	{
		#region "Properties"
		FlexListObjectClass ObjectClass { get; }
		object WrappedObject { get; }
		#endregion

		#region "Methods"
		/// <summary>
		/// Takes a DKI language name, so a property value can depend on the language.
		/// </summary>
		IPropertyValue GetPropertyValue( string property, string dkiLanguage );
		IEnumerable<FlexListProperty> GetSupportedProperties();
		IEnumerable<IFlexListObject> GetAllSubObjectsOf( FlexListDataSourceSelection selectParam );
		IEnumerable<FlexListObjectClass> GetSupportedSubClasses();
		/// <summary>
		/// Takes the same selection parameter as GetAllSubObjectsOf but returns a single dummy
		/// object.
		/// </summary>
		IFlexListObject GetDummyObjectFor( FlexListDataSourceSelection selectParam );
		void Initialize();
		#endregion
	}
}
