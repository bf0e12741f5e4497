using System;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.FlexList.Base
{
	public class FlexListProperty
	{
		/// <summary>
		/// Decides whether SimplePropertyDataType applies.
		/// </summary>
		public enum PropertyType
		{
			Simple,					// i.e. text, int, or double
			Object,					// single object or object reference
			ObjectGroup				// group of objects or object references
		}

		public enum SimplePropertiesType
		{
			String,
			Bool,
			Int,
			Double,
		}

		public string Name { get; set; }						// name of the property
		public string DisplayName { get; set; }				// name of the property for displaying to the end user.
		public string Description { get; set; }					// more detail description about the property.
		public PropertyType PropertyDataType { get; set; }
		public SimplePropertiesType SimplePropertyDataType { get; set; }
		public string ObjectClass { get; set; }					// applicable class of object.

		/// <summary>
		/// A shallow copy, because every field is either a string or an enum.
		/// </summary>
		public FlexListProperty CreateCopy()
		{
			try
			{
				FlexListProperty newProperty = new FlexListProperty()
					{
						Name = Name,
						DisplayName = DisplayName,
						Description = Description,
						PropertyDataType = PropertyDataType,
						SimplePropertyDataType = SimplePropertyDataType,
						ObjectClass = ObjectClass,
					};
				return newProperty;
			}
			catch (System.Exception ex)
			{}
			return null;
		}

		/// <summary>
		/// Every field must match, compared ordinally and so case-sensitively.
		/// </summary>
		public bool IsEqualTo(FlexListProperty other)
		{
			try
			{
				if (other == null)
				{
					return false;
				}
				if (this == other)
				{
					return true;
				}
				if (!String.Equals(Name, other.Name, StringComparison.Ordinal))
				{
					return false;
				}
				if (!String.Equals(DisplayName, other.DisplayName, StringComparison.Ordinal))
				{
					return false;
				}
				if (!String.Equals(Description, other.Description, StringComparison.Ordinal))
				{
					return false;
				}
				if (PropertyDataType != other.PropertyDataType)
				{
					return false;
				}
				if (SimplePropertyDataType != other.SimplePropertyDataType)
				{
					return false;
				}
				if (!String.Equals(ObjectClass, other.ObjectClass, StringComparison.Ordinal))
				{
					return false;
				}

				return true;
			}
			catch (Exception ex)
			{}
			return false;
		}
	}
}
