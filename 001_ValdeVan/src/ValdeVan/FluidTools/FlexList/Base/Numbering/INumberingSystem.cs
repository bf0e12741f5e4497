/*
 * Converts between integers and numerals in a named numbering system, with copy and compare
 * support.
 */
namespace ValdeVan.FluidTools.FlexList.Base.Numbering
{
	public interface INumberingSystem
	{
		int GetInteger( string numeral );
		string GetNumeral( int integer );
		string GetName();
		INumberingSystem CreateCopy();
		bool IsEqualTo( INumberingSystem other );
	}
}
