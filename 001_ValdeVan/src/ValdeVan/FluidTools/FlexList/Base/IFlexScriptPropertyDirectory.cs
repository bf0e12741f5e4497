using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// Schnittstelle für Verzeichnis üblicherweise der Porperties eines jeweiligen Objektes bei FlexScript
	/// </summary>
	public interface IFlexScriptPropertyDirectory
	{
		IEnumerable<FlexListObjectClass> GetObjectClasses();
		/// <summary>
		/// Looked up by class name, so the names must match those from GetObjectClasses.
		/// </summary>
		IEnumerable<FlexListProperty> GetProperties( string objectClassName );
	}
}
