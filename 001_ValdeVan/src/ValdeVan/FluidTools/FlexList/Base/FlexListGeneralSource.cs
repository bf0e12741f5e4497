/*
 * Wraps another IFlexListSource and puts a built-in "general" object class ahead of its classes.
 * The general class has three fixed properties: row-id and quantity as ints, and object-type as a
 * string. Property requests for "general" (matched case-insensitively) are answered here and never
 * reach the wrapped source; every other class name is passed through.
 */
using ValdeVan.Common;
using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Base
{
	public class FlexListGeneralSource : IFlexListSource
	{
		private IFlexListSource m_OriginalCollection;

		public FlexListGeneralSource(IFlexListSource originalCollection)
		{
			// May be null; both lookups then expose only the general class.
			m_OriginalCollection = originalCollection;
		}

		private static FlexListObjectClass _generalObjectClass = new FlexListObjectClass("general", "~TabOptionsGeneral", "");

		/// <summary>
		/// Static, so every instance hands out the same property objects.
		/// </summary>
		private static List<FlexListProperty> _generalProperties = new List<FlexListProperty>()
		{
			new FlexListProperty()
			{
				Name = "row-id", DisplayName = "~ColumnHeaderItemPos", PropertyDataType = FlexListProperty.PropertyType.Simple, SimplePropertyDataType = FlexListProperty.SimplePropertiesType.Int
			},
			new FlexListProperty()
			{
				Name = "quantity", DisplayName = "~ColumnHeaderNumberOfItems", PropertyDataType = FlexListProperty.PropertyType.Simple, SimplePropertyDataType = FlexListProperty.SimplePropertiesType.Int
			},
			new FlexListProperty()
			{
				Name = "object-type", DisplayName = "~ObjectType", PropertyDataType = FlexListProperty.PropertyType.Simple, SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String
			}
		};

		public IEnumerable<FlexListObjectClass> GetObjectClasses()
		{
			yield return _generalObjectClass;

			if (m_OriginalCollection != null)
			{
				foreach (var item in m_OriginalCollection.GetObjectClasses())
				{
					yield return item;
				}
			}
		}

		public IEnumerable<FlexListProperty> GetProperties(string objectClassName)
		{
			// A wrapped class also named general is hidden, because this branch answers first.
			if (string.Equals(_generalObjectClass.Name, objectClassName, StringComparison.OrdinalIgnoreCase))
			{
				foreach (var item in _generalProperties)
				{
					yield return item;
				}
			}
			else
			{
				if (m_OriginalCollection != null)
				{
					foreach (var item in m_OriginalCollection.GetProperties(objectClassName))
					{
						yield return item;
					}
				}
			}
		}
	}
}
