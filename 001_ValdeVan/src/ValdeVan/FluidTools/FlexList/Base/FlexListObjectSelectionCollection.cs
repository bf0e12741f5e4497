using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using ValdeVan.Common;

namespace ValdeVan.FluidTools.FlexList.Base
{
	#region FlexListObjectSelectionCollection
	/// <summary>
	/// Raises CollectionChanged for structural changes and for any PropertyChanged of a contained
	/// selection. Items are hooked when added, inserted or set, and unhooked when removed or
	/// cleared, so removed items stop raising.
	/// </summary>
	public class FlexListObjectSelectionCollection: IList<FlexListObjectSelection>, ICollectionChangedNotifier
	{
		#region Class members
		IList<FlexListObjectSelection> m_ObjectSelections;
		#endregion

		#region Constructors
		public FlexListObjectSelectionCollection()
		{
			m_ObjectSelections = new List<FlexListObjectSelection>();
		}
		#endregion

		#region IList implementation
		public int IndexOf(FlexListObjectSelection item)
		{
			return m_ObjectSelections.IndexOf(item);
		}

		public void Insert(int index, FlexListObjectSelection item)
		{
			m_ObjectSelections.Insert(index, item);
			item.PropertyChanged += Item_PropertyChanged;
			OnCollectionChanged();
		}

		public void RemoveAt(int index)
		{
			var changedItem = m_ObjectSelections[index];
			m_ObjectSelections.RemoveAt(index);
			if (changedItem != null)
			{
				changedItem.PropertyChanged -= Item_PropertyChanged;
			}
			OnCollectionChanged();
		}

		public FlexListObjectSelection this[int index]
		{
			get
			{ 
				return m_ObjectSelections[index];
			}
			set
			{ 
				// The setter tolerates null entries and hooks only non-null values.
				if (m_ObjectSelections[index] != null)
				{
					m_ObjectSelections[index].PropertyChanged -= Item_PropertyChanged;
				}
				m_ObjectSelections[index] = value;
				if (value != null)
				{
					m_ObjectSelections[index].PropertyChanged += Item_PropertyChanged;
				}
				OnCollectionChanged();
			}
		}
		#endregion

		#region ICollection implementation
		public void Add(FlexListObjectSelection item)
		{
			m_ObjectSelections.Add(item);
			item.PropertyChanged += Item_PropertyChanged;
			OnCollectionChanged();
		}

		public void Clear()
		{
			// Unhooked before clearing, while the items are still reachable.
			for (int i = 0; i < m_ObjectSelections.Count; i++)
			{
				if (m_ObjectSelections[i] != null)
				{
					m_ObjectSelections[i].PropertyChanged -= Item_PropertyChanged;
				}
			}

			m_ObjectSelections.Clear();
			OnCollectionChanged();
		}

		public bool Contains(FlexListObjectSelection item)
		{
			return m_ObjectSelections.Contains(item);
		}

		public void CopyTo(FlexListObjectSelection[] array, int arrayIndex)
		{
			m_ObjectSelections.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get
			{
				return m_ObjectSelections.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return m_ObjectSelections.IsReadOnly;
			}
		}

		public bool Remove(FlexListObjectSelection item)
		{
			bool removed = m_ObjectSelections.Remove(item);
			if (removed && item != null)
			{
				item.PropertyChanged -= Item_PropertyChanged;
			}
			// Raised even when nothing was removed.
			OnCollectionChanged();
			return removed;
		}
		#endregion

		#region IEnumerable implementation
		public IEnumerator<FlexListObjectSelection> GetEnumerator()
		{
			return m_ObjectSelections.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion

		public event EventHandler CollectionChanged;
		protected virtual void OnCollectionChanged()
		{
			EventHandler handler = this.CollectionChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void Item_PropertyChanged(object sender, EventArgs e)
		{
			OnCollectionChanged();
		}

		#region Public helper methods
		/// <summary>
		/// Constructs a tree of all possible object selections that are defined in this collection.
		/// If an object class is selected in multiple trees, then it will be included multiple times.
		/// The key is that by iterating the sub trees of each selection, one can find all the different
		/// sub selections that are defined, and what kind of object properties should be available for
		/// each object class when defining filters and queries.
		/// </summary>
		/// <param name="rootObject">Root object from which the selection is done.</param>
		/// <returns>Tree of distinct FlexListObjectClasses that can be selected using this selection definitions.</returns>
		public ISimpleTreeNode<FlexListObjectClass> GetObjectClassDefinitions(IFlexListObject rootObject)
		{
			// The root holds null data and gets one child per top-level selection, each with its
			// full sub-selection tree.
			ISimpleTreeNode<FlexListObjectClass> treeNode = new SimpleTreeNode<FlexListObjectClass>(null);
			try
			{
				foreach (FlexListObjectSelection selection in m_ObjectSelections)
				{
					ISimpleTreeNode<FlexListObjectClass> subObjectSelectionTreeNode = selection.GetObjectClassDefinitions(rootObject, true);
					if (subObjectSelectionTreeNode != null)
					{
						treeNode.Children.Add(subObjectSelectionTreeNode);
						subObjectSelectionTreeNode.Parent = treeNode;
					}
				}
			}
			catch (Exception) { }
			return treeNode;
		}

		/// <summary>
		/// Each class appears once, in depth-first order of first appearance. Matching is exact and
		/// case-sensitive.
		/// </summary>
		public IList<string> GetDistinctListOfObjectClasses()
		{
			IList<string> objectClasses = new List<string>();
			try
			{
				foreach (FlexListObjectSelection selection in m_ObjectSelections)
				{
					GetDistinctListOfObjectClasses(objectClasses, selection);
				}
			}
			catch (Exception) { }
			return objectClasses;
		}

		private void GetDistinctListOfObjectClasses(IList<string> objectClasses, FlexListObjectSelection selection)
		{
			if (!objectClasses.Contains(selection.ObjectClass))
			{
				objectClasses.Add(selection.ObjectClass);
			}

			foreach (FlexListObjectSelection subSelection in selection.SubSelections)
			{
				GetDistinctListOfObjectClasses(objectClasses, subSelection);
			}
		}

		/// <summary>
		/// Recursively goes through all the nodes in the FlexListObjectSelectionCollection to find the last defined selection of the given object class.
		/// Next, it constructs an expression, how to access the last defined object's sub object selections or that object's attributes.
		/// This method is used when a filter needs to be built using only objects of a given object class, and where
		/// for each attribute name a level selector value needs to be defined.
		/// </summary>
		/// <param name="objectClass">Three level object class, e.g. "test-point.measurement.calculation"</param>
		/// <returns>Resulting level selector, e.g. "e[2]"</returns>
		public string GuessLevelSelectorFor(string objectClass)
		{
			try
			{
				foreach (FlexListObjectSelection selection in m_ObjectSelections)
				{
					string retVal;
					if (GuessLevelSelectorFor(selection, objectClass, 0, out retVal))
					{
						return retVal;
					}
				}
			}
			catch (Exception) { }

			// Empty when no selection qualifies or on an exception.
			return "";
		}

		/// <summary>
		/// Depth starts at 0 for top-level selections. Class names match case-insensitively, and a
		/// match counts only if that selection has sub-selections. The first match in depth-first
		/// order wins. Example: X with sub Y, and Y with sub Z. "y" gives "e[1]"; "Z" gives ""
		/// because Z has no sub-selections.
		/// </summary>
		private bool GuessLevelSelectorFor(FlexListObjectSelection selection, string objectClass, int currentLevel, out string retVal)
		{
			retVal = "";
			if (string.Equals(selection.ObjectClass, objectClass, StringComparison.OrdinalIgnoreCase) && selection.SubSelections.Count > 0)
			{
				retVal = "e[" + currentLevel.ToString() + "]";
				return true;
			}
			else
			{
				foreach (FlexListObjectSelection subSelection in selection.SubSelections)
				{
					if (GuessLevelSelectorFor(subSelection,objectClass, currentLevel + 1, out retVal))
					{
						return true;
					}
				}
			}

			return false;
		}
		#endregion
	}
	#endregion
}
