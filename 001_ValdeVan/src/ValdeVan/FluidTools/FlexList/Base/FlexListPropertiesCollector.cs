/*
 * Builds, for the object classes named in a selection, the set of properties those classes
 * support. Construction runs Collect at once. Collect first seeds one property list per distinct
 * class from a dummy object obtained through the root. It then walks every object that the
 * selections return under the root and merges each object's supported properties into its class's
 * list. Callers read the result through ObjectClassProperties, GetObjectClasses or GetProperties.
 */
using System;
using System.Collections.Generic;
using ValdeVan.Common;

namespace ValdeVan.FluidTools.FlexList.Base
{
	public class FlexListPropertiesCollector : IIterateFlexListObject
	{
		/// <summary>
		/// Keys come from the dummy objects. A real object finds its list only when its ObjectClass
		/// matches one of these keys as a dictionary key.
		/// </summary>
		private Dictionary<FlexListObjectClass, FlexListPropertiesCollection> m_ObjectClassProperties = new Dictionary<FlexListObjectClass, FlexListPropertiesCollection>();

		public Dictionary<FlexListObjectClass, FlexListPropertiesCollection> ObjectClassProperties
		{
			get { return m_ObjectClassProperties; }
		}

		public FlexListPropertiesCollector(FlexListObjectSelectionCollection objectSelectionCollection, IFlexListObject rootObject)
		{
			Collect(objectSelectionCollection, rootObject);
		}

		/// <summary>
		/// Wraps a single selection in a collection so both constructors share Collect.
		/// </summary>
		public FlexListPropertiesCollector(FlexListObjectSelection objectSelection, IFlexListObject rootObject)
		{
			try
			{
				FlexListObjectSelectionCollection objectSelectionCollection = new FlexListObjectSelectionCollection();
				objectSelectionCollection.Add(objectSelection);
				Collect(objectSelectionCollection, rootObject);
			}
			catch (Exception ex)
			{}
		}

		/// <summary>
		/// Lazy iterator. Keys are read when enumerated, not when called.
		/// </summary>
		public IEnumerable<FlexListObjectClass> GetObjectClasses()
		{
			if (m_ObjectClassProperties != null)
			{
				foreach (FlexListObjectClass objectClass in m_ObjectClassProperties.Keys)
				{
					yield return objectClass;
				}
			}
		}

		/// <summary>
		/// Matches the class name case-insensitively. Every key with that name contributes its
		/// properties, and an empty or unknown name yields nothing.
		/// </summary>
		public IEnumerable<FlexListProperty> GetProperties(string flexlistObjectClassName)
		{
			if (!string.IsNullOrEmpty(flexlistObjectClassName) && m_ObjectClassProperties != null)
			{
				foreach (KeyValuePair<FlexListObjectClass, FlexListPropertiesCollection> keyValuePair in m_ObjectClassProperties)
				{
					if (!string.Equals(flexlistObjectClassName, keyValuePair.Key.Name, StringComparison.OrdinalIgnoreCase))
					{
						continue;
					}
					foreach (FlexListProperty property in keyValuePair.Value)
					{
						yield return property;
					}
				}
			}
		}

		private void Collect(FlexListObjectSelectionCollection objectSelection, IFlexListObject rootObject)
		{
			try
			{
				// Clearing comes before the checks, so null input or an empty selection leaves an
				// empty map rather than stale data.
				m_ObjectClassProperties.Clear();
				if (objectSelection == null || rootObject == null)
				{
					return;
				}
				if (objectSelection.Count == 0)
				{
					return;
				}

				// Seeding must come first, because GetMetaData only extends lists that already
				// exist. Objects whose class got no dummy are skipped.
				GetMetaDataForObjectClasses(objectSelection, rootObject);

				GetMetaData(objectSelection, rootObject);
			}
			catch (Exception ex)
			{}
		}

		private void GetMetaDataForObjectClasses(FlexListObjectSelectionCollection objectSelection, IFlexListObject rootObject)
		{
			foreach (string objectClassName in objectSelection.GetDistinctListOfObjectClasses())
			{
				IFlexListObject dummyObject = rootObject.GetDummyObjectFor(new FlexListObjectClassName(objectClassName));
				if (dummyObject != null)
				{
					// Dictionary.Add throws on a repeated key. The catch in Collect then ends
					// collection, leaving whatever was gathered up to that point.
					m_ObjectClassProperties.Add(dummyObject.ObjectClass, new FlexListPropertiesCollection(dummyObject.GetSupportedProperties()));
				}
			}
		}

		private void GetMetaData(FlexListObjectSelectionCollection objectSelection, IFlexListObject rootObject)
		{
			foreach (FlexListObjectSelection selection in objectSelection)
			{
				// Only the first element of each node's Data array is used to find the class and
				// its properties.
				foreach (ISimpleTreeNode<IFlexListObject[]> node in selection.SelectObjects(rootObject, true, true, null, false))
				{
					FlexListPropertiesCollection propertyList = GetPropertyListForObjectClass(node.Data[0].ObjectClass);
					if (propertyList != null)
					{
						UpdatePropertyList(propertyList, node.Data[0].GetSupportedProperties());
					}
				}
			}
		}

		/// <summary>
		/// Returns null for a class that was never seeded, which tells the caller to skip the
		/// object.
		/// </summary>
		private FlexListPropertiesCollection GetPropertyListForObjectClass(FlexListObjectClass flexListObjectClass)
		{
			FlexListPropertiesCollection propertyList;
			if (m_ObjectClassProperties.TryGetValue(flexListObjectClass, out propertyList))
			{
				return propertyList;
			}
			return null;
		}

		/// <summary>
		/// Properties are merged by Name, so a name already listed, for example from the dummy,
		/// keeps its first entry.
		/// </summary>
		private void UpdatePropertyList(FlexListPropertiesCollection propertyList, IEnumerable<FlexListProperty> supportedProperties)
		{
			foreach (FlexListProperty property in supportedProperties)
			{
				if (!propertyList.Contains(property))
				{
					propertyList.Add(property);
				}
			}
		}

	}
}
