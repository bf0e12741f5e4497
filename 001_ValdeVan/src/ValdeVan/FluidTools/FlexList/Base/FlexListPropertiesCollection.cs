/*
 * Holds a set of FlexListProperty objects keyed by Name. Adding ignores null items, items with an
 * empty name, and a later item whose name is already stored, so the first one added wins. Contains
 * and Remove match on Name alone, not on the other fields. Enumeration and CopyTo follow the
 * dictionary's order of values.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Base
{
	public class FlexListPropertiesCollection : ICollection<FlexListProperty>
	{
		/// <summary>
		/// Uses the default string comparer, so names are matched case-sensitively: "Name" and
		/// "name" are two entries.
		/// </summary>
		private readonly Dictionary<string, FlexListProperty> m_PropertiesHash = new Dictionary<string, FlexListProperty>();

		public FlexListPropertiesCollection()
		{}

		/// <summary>
		/// A null source gives an empty collection. Duplicate names in the source keep only their
		/// first occurrence.
		/// </summary>
		public FlexListPropertiesCollection(IEnumerable<FlexListProperty> initialProperties)
		{
			if (initialProperties != null)
			{
				foreach (FlexListProperty property in initialProperties)
				{
					Add(property);
				}
			}
		}
		
		/// <summary>
		/// An existing entry is never replaced, even when the new item differs in DisplayName or
		/// type.
		/// </summary>
		public void Add(FlexListProperty item)
		{
			try
			{
				if (item == null || String.IsNullOrEmpty(item.Name))
				{
					return;
				}
				if (!m_PropertiesHash.ContainsKey(item.Name))
				{
					m_PropertiesHash[item.Name] = item;
				}
			}
			catch (Exception ex)
			{}
		}

		public void Clear()
		{
			m_PropertiesHash.Clear();
		}

		/// <summary>
		/// A different instance with the same Name counts as contained.
		/// </summary>
		public bool Contains(FlexListProperty item)
		{
			try
			{
				if (item == null || String.IsNullOrEmpty(item.Name))
				{
					return false;
				}
				return m_PropertiesHash.ContainsKey(item.Name);
			}
			catch (Exception ex)
			{}
			return false;
		}

		public void CopyTo(FlexListProperty[] array, int arrayIndex)
		{
			m_PropertiesHash.Values.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return m_PropertiesHash.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Removes whatever entry has this Name, even when it is a different instance.
		/// </summary>
		public bool Remove(FlexListProperty item)
		{
			try
			{
				if (item == null || String.IsNullOrEmpty(item.Name))
				{
					return false;
				}
				return m_PropertiesHash.Remove(item.Name);
			}
			catch (Exception ex)
			{}
			return false;
		}

		public IEnumerator<FlexListProperty> GetEnumerator()
		{
			return m_PropertiesHash.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		
	}
}
