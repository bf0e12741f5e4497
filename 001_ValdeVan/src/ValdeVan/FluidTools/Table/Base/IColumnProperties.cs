using System.Xml;
using ValdeVan.FluidTools.Table.Base;

namespace ValdeVan.FluidTools.Table.Base
{
	/// <summary>
	/// Interface for a class that represents an spreadsheet column in the context of order forms and specifications.
	/// </summary>
	public interface IColumnProperties
	{
		#region "Properties"
		bool Visible { get; set; }
		double Width { get; set; }
		object Tag { get; set; }
		#endregion

		#region "Methods"
		/// <summary>
		/// Save and Load work on the same column node and report success as a bool.
		/// </summary>
		bool Save( XmlNode columnNode );
		bool Load( XmlNode columnNode );
		IColumnProperties Create();
		IColumnProperties CreateCopy();
		bool IsEqualTo( IColumnProperties other );
		#endregion
	}
}
