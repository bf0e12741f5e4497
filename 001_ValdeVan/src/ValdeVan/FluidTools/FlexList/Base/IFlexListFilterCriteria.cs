using System.Collections.Generic;
using System.Xml;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// Interface for a class that stores filter criteria for a flex list.
	/// </summary>
	public interface IFlexListFilterCriteria : IEnumerable<FlexListFilterCriterion>
	{
		bool MeetsCriteria( IFlexListObject testSubject );
		/// <summary>
		/// criteriaCounter is passed by ref, so the method can advance it and the caller sees the
		/// new count.
		/// </summary>
		string GetWhereExpression( ref int criteriaCounter );
		XmlElement Save( XmlDocument doc );
		IFlexListFilterCriteria CreateCopy();
		bool IsEqualTo( IFlexListFilterCriteria other );
	}
}
