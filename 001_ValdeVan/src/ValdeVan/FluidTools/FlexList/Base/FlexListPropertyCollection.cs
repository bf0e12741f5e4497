using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// The properties of all object classes of a property directory, each name once, in the order
	/// the directory yields them.
	/// </summary>
	public class FlexListPropertyCollection
	{
		private readonly List<FlexListProperty> m_Properties = new List<FlexListProperty>();

		public FlexListPropertyCollection(IFlexScriptPropertyDirectory directory)
		{
			if (directory == null)
			{
				return;
			}

			HashSet<string> names = new HashSet<string>(StringComparer.Ordinal);
			foreach (FlexListObjectClass objectClass in directory.GetObjectClasses())
			{
				if (objectClass == null)
				{
					continue;
				}
				foreach (FlexListProperty property in directory.GetProperties(objectClass.Name))
				{
					if (property != null && names.Add(property.Name ?? ""))
					{
						m_Properties.Add(property);
					}
				}
			}
		}

		public IEnumerable<FlexListProperty> AsEnumerable()
		{
			return m_Properties;
		}

		/// <summary>
		/// The display names, each once.
		/// </summary>
		public IEnumerable<string> GetDisplayNames()
		{
			HashSet<string> seen = new HashSet<string>(StringComparer.Ordinal);
			foreach (FlexListProperty property in m_Properties)
			{
				if (!String.IsNullOrEmpty(property.DisplayName) && seen.Add(property.DisplayName))
				{
					yield return property.DisplayName;
				}
			}
		}
	}
}
