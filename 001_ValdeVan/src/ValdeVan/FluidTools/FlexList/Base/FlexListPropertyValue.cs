/*
 * Factory that turns raw values into IPropertyValue objects. It maps string values to
 * StringPropertyValue, int to IntegerPropertyValue, double to DoublePropertyValue, bool to
 * BooleanPropertyValue, and link addresses to LinkPropertyValue. Each value type has overloads
 * that take an ID array, a single ID, or no ID, with an optional property name. The shorter
 * overloads forward to the three-argument ones, passing null for what is missing. The class is
 * abstract and holds only static members.
 */
namespace ValdeVan.FluidTools.FlexList.Base
{
	public abstract class FlexListPropertyValue
	{
		/// <summary>
		/// Two separate shared instances, both made through Create(string) with no object IDs and
		/// no property name.
		/// </summary>
		public static readonly IPropertyValue Empty = Create("");
		public static readonly IPropertyValue PropertyNotFound = Create("");

		/// <summary>
		/// The array form keeps a set of object IDs; the single-long overload below takes one ID.
		/// </summary>
		public static IPropertyValue Create(string value, long[] ftObjectIDs, string propertyName)
		{
			return new StringPropertyValue(value, ftObjectIDs, propertyName);
		}

		public static IPropertyValue Create(string value, long ftObjectID, string propertyName)
		{
			return new StringPropertyValue(value, ftObjectID, propertyName);
		}

		public static IPropertyValue Create(string value, long[] ftObjectIDs)
		{
			return Create(value, ftObjectIDs, null);
		}

		public static IPropertyValue Create(string value, long ftObjectID)
		{
			return Create(value, ftObjectID, null);
		}

		/// <summary>
		/// The call Create(value, null, null) binds to the long[] overload, because null cannot
		/// convert to long.
		/// </summary>
		public static IPropertyValue Create(string value)
		{
			return Create(value, null, null);
		}

		/// <summary>
		/// Link values carry only an address and a property name, with no object IDs.
		/// </summary>
		public static IPropertyValue CreateLinkValue(string linkAddress, string propertyName)
		{
			return new LinkPropertyValue(linkAddress, propertyName);
		}

		public static IPropertyValue Create(int value, long[] ftObjectIDs, string propertyName)
		{
			return new IntegerPropertyValue(value, ftObjectIDs, propertyName);
		}

		public static IPropertyValue Create(int value, long ftObjectID, string propertyName)
		{
			return new IntegerPropertyValue(value, ftObjectID, propertyName);
		}

		public static IPropertyValue Create(int value, long[] ftObjectIDs)
		{
			return Create(value, ftObjectIDs, null);
		}

		public static IPropertyValue Create(int value, long ftObjectID)
		{
			return Create(value, ftObjectID, null);
		}

		/// <summary>
		/// A literal such as Create(5) picks this int overload, not the double one.
		/// </summary>
		public static IPropertyValue Create(int value)
		{
			return Create(value, null, null);
		}

		public static IPropertyValue Create(double value, long[] ftObjectIDs, string propertyName)
		{
			return new DoublePropertyValue(value, ftObjectIDs, propertyName);
		}

		public static IPropertyValue Create(double value, long ftObjectID, string propertyName)
		{
			return new DoublePropertyValue(value, ftObjectID, propertyName);
		}

		public static IPropertyValue Create(double value, long[] ftObjectIDs)
		{
			return Create(value, ftObjectIDs, null);
		}

		public static IPropertyValue Create(double value, long ftObjectID)
		{
			return Create(value, ftObjectID, null);
		}

		/// <summary>
		/// Needs a double argument: Create(5.0) lands here, while Create(5) builds an
		/// IntegerPropertyValue.
		/// </summary>
		public static IPropertyValue Create(double value)
		{
			return Create(value, null, null);
		}

		public static IPropertyValue Create(bool value, long[] ftObjectIDs, string propertyName)
		{
			return new BooleanPropertyValue(value, ftObjectIDs, propertyName);
		}

		public static IPropertyValue Create(bool value, long ftObjectID, string propertyName)
		{
			return new BooleanPropertyValue(value, ftObjectID, propertyName);
		}

		public static IPropertyValue Create(bool value, long[] ftObjectIDs)
		{
			return Create(value, ftObjectIDs, null);
		}

		public static IPropertyValue Create(bool value, long ftObjectID)
		{
			return Create(value, ftObjectID, null);
		}

		/// <summary>
		/// Create(true) lands here and, through the chain, builds a BooleanPropertyValue with null
		/// IDs and a null name.
		/// </summary>
		public static IPropertyValue Create(bool value)
		{
			return Create(value, null, null);
		}
	}
}
