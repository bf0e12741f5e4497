using System;
using System.Xml;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using ValdeVan.Common;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// Defines which objects and corresponding attribues should be found from FluidFlow.
	/// An object selection has two parts:
	/// - a filter which per object can decide if the object has been selected or not
	/// - a list of sub selections which in turn can be used to select sub objects and corresponding attributes.
	/// </summary>
	public class FlexListObjectSelection : INotifyPropertyChanged
	{
		#region Xml declarations
		/// <summary>
		/// Save writes these names and Load reads the same ones, so renaming any of them stops
		/// selections saved earlier from loading.
		/// </summary>
		private class XmlTags
		{
			public static string objectSelection = "object-selection";
			public static string subSelection = "sub-selection";
			public static string objectClass = "class";
			public static string filter = "filter";
			internal static string LogicOperation = "logic";
		}
		#endregion

		#region Internal events and public properties

		public string ObjectClass { get; protected set; }

		private Filter _filter;
		/// <summary>
		/// Changes inside the filter are re-raised as a "Filter" property change on this selection.
		/// </summary>
		public Filter Filter 
		{ 
			get
			{
				return _filter;
			}
			set
			{
				// The old filter is unhooked first so a replaced filter stops raising changes
				// here. Assigning the same instance again unhooks and rehooks it, so it stays
				// subscribed exactly once.
				if (_filter != null)
				{
					_filter.PropertyChanged -= FlexListFilter_PropertyChanged;
				}
				SetField(ref _filter, value, "Filter");

				if (_filter != null)
				{
					_filter.PropertyChanged += FlexListFilter_PropertyChanged;
				}
			}
		}

		public FlexListObjectSelectionCollection SubSelections { get; protected set; } 
		#endregion

		#region Constructor(s)
		public FlexListObjectSelection()
		{
			ObjectClass = "";
			SubSelections = new FlexListObjectSelectionCollection();
			SubSelections.CollectionChanged += SubSelections_CollectionChanged;
		}

		public FlexListObjectSelection(string objectClass) : this()
		{
			ObjectClass = objectClass;
		}

		/// <summary>
		/// Deep copy: the filter and every sub-selection are copied recursively, so the copy shares
		/// no filter or sub-selection with the source. Copying stops at the first exception, and
		/// whatever was copied by then is kept.
		/// </summary>
		protected FlexListObjectSelection(FlexListObjectSelection objectSelection) : this(objectSelection.ObjectClass)
		{
			try
			{
				// Clone filter
				if (objectSelection.Filter != null)
				{
					Filter = objectSelection.Filter.CreateCopy();
				}

				// Clone sub selections
				foreach (FlexListObjectSelection subObjectSelection in objectSelection.SubSelections)
				{
					SubSelections.Add(subObjectSelection.CreateCopy());
				}
			}
			catch (Exception) { }
		}

		public FlexListObjectSelection CreateCopy()
		{
			return new FlexListObjectSelection(this);
		}
		#endregion

		#region INotifyPropertyChanged implementation for data binding
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		/// <summary>
		/// Returns false and raises nothing when the new value equals the old one under the default
		/// equality comparer.
		/// </summary>
		protected bool SetField<T>(ref T field, T value, string propertyName)
		{
			if (EqualityComparer<T>.Default.Equals(field, value)) return false;
			field = value;
			OnPropertyChanged(propertyName);
			return true;
		}
		private void SubSelections_CollectionChanged(object sender, EventArgs e)
		{
			OnPropertyChanged("SubSelections");
		}

		private void FlexListFilter_PropertyChanged(object sender, EventArgs e)
		{
			OnPropertyChanged("Filter");
		} 
		#endregion

		#region Public methods
		/// <summary>
		/// Constructs a tree of object class distinctions based on this selection. This means that no actual filter
		/// is applied on the found objects. The result can be used when different name-value pairs should be
		/// available for different object classes.
		/// </summary>
		/// <param name="rootObject">Root object from which the selection is done.</param>
		/// <param name="includeSubSelections">If true, then all sub selections will be iterated and included in the returned tree.</param>
		/// <returns>Tree of distinct FlexListObjectClasses that can be selected from the given root using this sub selection, or null if an error.</returns>
		public ISimpleTreeNode<FlexListObjectClass> GetObjectClassDefinitions(IFlexListObject rootObject, bool includeSubSelections)
		{
			try
			{
				// Returns null only when an exception escapes. Without a root object, the node
				// still gets a fallback class.
				ISimpleTreeNode<FlexListObjectClass> treeNode = new SimpleTreeNode<FlexListObjectClass>(GetObjectClassDefinitions(rootObject));

				if (includeSubSelections)
				{
					foreach (FlexListObjectSelection subObjectSelection in SubSelections)
					{
						ISimpleTreeNode<FlexListObjectClass> subTreeNode = subObjectSelection.GetObjectClassDefinitions(rootObject, includeSubSelections);
						if (subTreeNode != null)
						{
							treeNode.Children.Add(subTreeNode);
							subTreeNode.Parent = treeNode;
						}
					}
				}

				return treeNode;
			}
			catch (Exception) { }
			return null;
		}

		/// <summary>
		/// The object class tree of this selection (see GetObjectClassDefinitions).
		/// </summary>
		public ISimpleTreeNode<FlexListObjectClass> FindObjectClass(IFlexListObject rootObject, bool includeSubSelections)
		{
			return GetObjectClassDefinitions(rootObject, includeSubSelections);
		}

		private FlexListObjectClass GetObjectClassDefinitions(IFlexListObject rootObject)
		{
			try
			{
				if (rootObject != null)
				{
					IFlexListObject dummyObject = rootObject.GetDummyObjectFor(new FlexListObjectSelectionCriteria(ObjectClass));
					if (dummyObject != null)
					{
						return dummyObject.ObjectClass;
					}
				}
			}
			catch (Exception) { }
			// Fallback when there is no root, no dummy object, or an error. ObjectClass serves as
			// both first arguments and the third is empty.
			return new FlexListObjectClass(ObjectClass, ObjectClass, "");
		}

        public class FlexListObjectSelectionPair
        {
            public FlexListFilterCriterion FilterCriterion { get; set; }
            public List<string> AvailablePropertyValuesInSelection { get; set; }
        }

        /// <summary>
        /// Lazy iterator: nothing runs until the result is enumerated. The whole tree under
        /// rootObject is walked again for each visible criterion.
        /// </summary>
        public IEnumerable<FlexListObjectSelectionPair> SelectObjectClasses(IFlexListObject rootObject, FlexListObjectSelection parentSelection = null)
		{
			FlexListObjectSelection objectSelection = null;
			if (parentSelection == null)
			{
				objectSelection = new FlexListObjectSelection(this.ObjectClass); // only base class
			}
			else
			{
				objectSelection = parentSelection.CreateCopy();
				FlexListObjectSelection deepestSelection = objectSelection;
				while (deepestSelection.SubSelections.Count > 0)
				{
					deepestSelection = deepestSelection.SubSelections[deepestSelection.SubSelections.Count - 1];
				}
				deepestSelection.SubSelections.Add(new FlexListObjectSelection(this.ObjectClass)); // base class with copied filters and subselections
			}

			if (this.Filter != null)
			{
				foreach (FlexListFilterCriterion filterCriterion in this.Filter.Criteria)
				{
					if (filterCriterion.IsVisibleForAdditionalFilters)
					{
						// Stays null when there is no root object. With a root object but no
						// values, it becomes an empty list.
						List<string> availablePropertyValues = null;

						if (rootObject != null)
						{
							// As we cannot know all the available value selections, for each property, for ALL
							// the objects in the system, we get all the available values only from those
							// objects that match the current object selection. This means the available
							// properties may change in runtime, if the object selection is modified.
							HashSet<string> values = new HashSet<string>();

							// When searching for the available object property values, we must ignore the Filter as we
							// need to search through the whole tree to build the distinct list of available values.
							bool ignoreFilter = true;

							// Filters are ignored here, so the values come from every object of
							// the selected classes, not only from filtered ones. Only leaf nodes
							// are read, so each value comes from the deepest object of a path.
							foreach (ISimpleTreeNode<IFlexListObject[]> objectTree in objectSelection.SelectObjects(rootObject, allowIncompleteSubSelections: false, ignoreFilter: ignoreFilter))
							{
								// We need to go through all the navigation levels that we have selected, so we need to
								// navigate the whole tree.
								if (!objectTree.IsRoot && objectTree.IsLeaf)
								{
									string value = objectTree.Data[0].GetPropertyValue(filterCriterion.Property, null).GetValue();
									// Null and empty values are never offered, and the set keeps
									// each value once.
									if (!string.IsNullOrEmpty(value) && !values.Contains(value))
									{
										values.Add(value);
									}
								}
							}

							availablePropertyValues = values.ToList();
							// Sorted with the default string comparer, which follows the current
							// culture.
							availablePropertyValues.Sort();
						}

						yield return new FlexListObjectSelectionPair
						{
							FilterCriterion = filterCriterion,
							AvailablePropertyValuesInSelection = availablePropertyValues
						};
					}
				}
			}

			foreach (FlexListObjectSelection subObjectSelection in this.SubSelections)
			{
				// This level's selection is passed on as the parent, so deeper levels build on it.
				foreach (var pair in subObjectSelection.SelectObjectClasses(rootObject, objectSelection))
				{
					yield return pair;
				}
			}
		}

		/// <summary>
		/// One filter criterion of a selection together with the values of its property that the
		/// objects of the selection's class hold.
		/// </summary>
		public class SelectionData
		{
			public FlexListFilterCriterion FilterCriterion { get; set; }
			public List<string> AcceptedObjects { get; set; }
		}

		/// <summary>
		/// Per criterion of this selection's filter, the distinct non-empty values of the
		/// criterion's property among the objects of the selection's class below rootObject,
		/// sorted. The filter itself is not applied, so the values show what the criterion could
		/// select. Without a root or filter nothing is returned.
		/// </summary>
		public IEnumerable<SelectionData> SelectObjectsPublic(IFlexListObject rootObject, long[] circuitIDs)
		{
			List<SelectionData> result = new List<SelectionData>();
			if (rootObject == null || Filter == null || Filter.Criteria == null)
			{
				return result;
			}

			List<IFlexListObject> objects = new List<IFlexListObject>();
			try
			{
				foreach (IFlexListObject subObject in rootObject.GetAllSubObjectsOf(new FlexListObjectSelectionCriteria(ObjectClass, circuitIDs, false)))
				{
					if (subObject != null)
					{
						objects.Add(subObject);
					}
				}
			}
			catch (Exception) { }

			foreach (FlexListFilterCriterion criterion in Filter.Criteria)
			{
				HashSet<string> values = new HashSet<string>();
				foreach (IFlexListObject subObject in objects)
				{
					try
					{
						IPropertyValue propertyValue = subObject.GetPropertyValue(criterion.Property, null);
						string value = propertyValue == null ? null : propertyValue.GetValue();
						if (!string.IsNullOrEmpty(value))
						{
							values.Add(value);
						}
					}
					catch (Exception) { }
				}
				List<string> accepted = values.ToList();
				accepted.Sort((a, b) => NaturalComparer.Compare(a, b, StringComparison.CurrentCultureIgnoreCase));
				result.Add(new SelectionData { FilterCriterion = criterion, AcceptedObjects = accepted });
			}
			return result;
		}

		/// <summary>
		/// A condition of a selection path: the property a filter criterion tests and the value an
		/// equality fixes it to (null for the other operators, which fix no single value).
		/// </summary>
		public class SelectionCondition
		{
			public string Property { get; set; }
			public FlexListFilterOperator Operator { get; set; }
			public string StringValue { get; set; }

			public SelectionCondition(FlexListFilterCriterion criterion)
			{
				Property = criterion.Property;
				Operator = criterion.Operator1;
				StringValue = criterion.Operator1 == FlexListFilterOperator.EQ ? criterion.Value1 : null;
			}
		}

		/// <summary>
		/// One condition on the way from the top selection down to a selection: the object classes
		/// passed, joined by "/", and the condition met there.
		/// </summary>
		public class SelectionPath
		{
			public string Path { get; set; }
			public SelectionCondition Condition { get; set; }
		}

		/// <summary>
		/// The conditions of this selection and its sub-selections, each with the path of object
		/// classes leading to it. A selection without criteria passes on the condition it was
		/// reached with. Called with nulls for the top selection.
		/// </summary>
		public IEnumerable<SelectionPath> GetPaths(string parentPath, SelectionCondition parentCondition)
		{
			string path = string.IsNullOrEmpty(parentPath) ? ObjectClass : parentPath + "/" + ObjectClass;
			List<SelectionPath> paths = new List<SelectionPath>();
			bool hasCriteria = false;
			if (Filter != null && Filter.Criteria != null)
			{
				foreach (FlexListFilterCriterion criterion in Filter.Criteria)
				{
					if (criterion == null)
					{
						continue;
					}
					hasCriteria = true;
					paths.Add(new SelectionPath { Path = path, Condition = new SelectionCondition(criterion) });
				}
			}
			if (!hasCriteria && parentCondition != null)
			{
				paths.Add(new SelectionPath { Path = path, Condition = parentCondition });
			}
			foreach (FlexListObjectSelection subSelection in SubSelections)
			{
				paths.AddRange(subSelection.GetPaths(path, parentCondition));
			}
			return paths;
		}

		/// <summary>
		/// This selection or the first one in its sub-selection tree (depth first) that is the
		/// given selection or is defined identically to it; null if there is none.
		/// </summary>
		internal FlexListObjectSelection FindObjectSelectionInSelectionSubTree(FlexListObjectSelection selectionToSearch)
		{
			if (selectionToSearch == null)
			{
				return null;
			}
			if (ReferenceEquals(this, selectionToSearch) || IsEqualTo(selectionToSearch))
			{
				return this;
			}
			foreach (FlexListObjectSelection subSelection in SubSelections)
			{
				FlexListObjectSelection found = subSelection.FindObjectSelectionInSelectionSubTree(selectionToSearch);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// In order to be able to select only a sub selection from some sub-object, the objects
		/// can be matched with its corresponding level selector expression before any additional criteria is applied on the objects.
		/// This will prevent errors when using relations, that should only be applied on certain level objects.
		/// For example when using relation filters level selectors should be used: 
		///		m.creation-pressure[0] >= i.cp[0]
		/// </summary>
		/// <param name="selectionToSearch">The sub-selection that should be prepared before returned.</param>
		/// <returns>The object selection part that starts with the sub-selection given in parameter, or null if the given sub-selection is not part of this selection.</returns>
		internal FlexListObjectSelection FindDataObjectMatchingSelection(FlexListObjectSelection selectionToSearch)
		{
			// Reference comparison. The target becomes a bare selection without filter or
			// sub-selections. Each ancestor keeps a copy of its own filter but only the branch
			// leading to the target. Example: A(fA) with subs [B, C(fC) with sub D]; searching D
			// gives A(fA) then C(fC) then D.
			if (this == selectionToSearch)
			{
				return new FlexListObjectSelection(this.ObjectClass);
			}

			foreach (FlexListObjectSelection subSelection in this.SubSelections)
			{
				FlexListObjectSelection subBResult = subSelection.FindDataObjectMatchingSelection(selectionToSearch);
				if (subBResult != null)
				{
					// The initializer calls Add on the collection created by the constructor, so
					// change notifications stay hooked.
					return new FlexListObjectSelection(this.ObjectClass)
					{
						Filter = this.Filter?.CreateCopy(),
						SubSelections = { subBResult }
					};
				}
			}

			return null;
		}

		/// <summary>
		/// IEnumerable type interface in order to easy data-binding to controls.
		/// Current implementation doesn't rely on the returned parameters order, so they can be shuffled.
		/// </summary>
		/// <param name="rootObject">Root object from which the selection is done.</param>
		/// <param name="allowIncompleteSubSelections">If true, node's without sub selections will be allowed.</param>
		/// <param name="ignoreFilter">If true, then filter will not be applied for the selections.</param>
		/// <param name="circuitIDs">Optional circuit object IDs to be used in filtering circuits. If not set, all circuits may match.</param>
		/// <param name="excludeGlobalObjects">If true, then global objects (like global settings, etc) may be excluded in the selection, when filtering is done.</param>
		/// <returns>Resulting tree of flex list objects, or null if no root object is given.</returns>
		public ISimpleTreeNode<IFlexListObject[]> SelectObjects(IFlexListObject rootObject, bool allowIncompleteSubSelections = false, bool ignoreFilter = false, long[] circuitIDs = null, bool excludeGlobalObjects = false)
		{
			// Never null for a non-null root. When nothing matches or an exception occurs, the
			// result is the root node alone or a partial tree.
			if (rootObject == null)
			{
				return null;
			}

			ISimpleTreeNode<IFlexListObject[]> treeNode = new SimpleTreeNode<IFlexListObject[]>(new IFlexListObject[] { rootObject });
			try
			{
				foreach (IFlexListObject subObject in rootObject.GetAllSubObjectsOf(new FlexListObjectSelectionCriteria(ObjectClass, circuitIDs, excludeGlobalObjects)))
				{
					if (subObject != null)
					{
						// ignoreFilter is passed down, so it turns off filtering at every level.
						if (ignoreFilter || Filter == null || Filter.MeetsCriteria(subObject) == true)
						{
							if (SubSelections.Count == 0)
							{
								// No more sub selections available

								treeNode.AddChild(new IFlexListObject[] { subObject });
							}
							else
							{
								// As there are sub selections available also, then we need to go through those as well

								ISimpleTreeNode<IFlexListObject[]> subSelectionTreeNode = new SimpleTreeNode<IFlexListObject[]>(new IFlexListObject[] { subObject });
								foreach (FlexListObjectSelection subSelection in SubSelections)
								{
									ISimpleTreeNode<IFlexListObject[]> subSelectionResult = subSelection.SelectObjects(subObject, allowIncompleteSubSelections, ignoreFilter, circuitIDs);
									AddSubSelectionResultsToTreeNode(subSelectionTreeNode, subSelectionResult);
								}

								// We must make sure that all the sub selections return a match, if the incomplete sub selections is not allowed
								if (!HasNoMatchesInSubSelection(subSelectionTreeNode) || allowIncompleteSubSelections)
								{
									// Only add the sub tree if
									// a) it has any matching results (empty sub trees are not interesting)
									// or
									// b) we allow returning object trees with incomplete (= empty) sub selection trees.

									treeNode.Children.Add(subSelectionTreeNode);
									subSelectionTreeNode.Parent = treeNode;
								}
							}
						}
					}
				}
			}
			catch (Exception) { }
			return treeNode;
		}

		/// <summary>
		/// Only the children of the sub-result are grafted on. Its own root holds the same object
		/// as classObjectNode, which would otherwise appear twice.
		/// </summary>
		private void AddSubSelectionResultsToTreeNode(ISimpleTreeNode<IFlexListObject[]> classObjectNode, ISimpleTreeNode<IFlexListObject[]> subSelectionResult)
		{
			if (!HasNoMatchesInSubSelection(subSelectionResult))
			{
				foreach (ISimpleTreeNode<IFlexListObject[]> subTreeNode in subSelectionResult.Children)
				{
					classObjectNode.Children.Add(subTreeNode);
					subTreeNode.Parent = classObjectNode;
				}
			}
		}

		private bool HasNoMatchesInSubSelection(ISimpleTreeNode<IFlexListObject[]> subSelectionResult)
		{
			// A missing result and a root without children both count as no match.
			return subSelectionResult == null || subSelectionResult.IsLeaf;
		}

		public XmlElement Save(XmlDocument doc)
		{
			return Save(doc, false);
		}

		private XmlElement Save(XmlDocument doc, bool createSubSelection)
		{
			// Only the outermost element is object-selection. Load looks for nested sub-selection
			// elements by name, so nesting relies on this split.
			string xmlTag = createSubSelection ? XmlTags.subSelection : XmlTags.objectSelection;

			XmlElement element = doc.CreateElement(xmlTag);

			try
			{
				element.AddAttribute(XmlTags.objectClass, ObjectClass);

				if (Filter != null)
				{
					XmlElement crit_filter = doc.CreateElement(XmlTags.filter);
					// The attribute is left out when empty, and Load then reads it back as an
					// empty string.
					if (!string.IsNullOrEmpty(Filter.LogicOperation))
					{
						crit_filter.AddAttribute(XmlTags.LogicOperation, Filter.LogicOperation);
					}
					element.AppendChild(crit_filter);

					foreach (FlexListFilterCriterion criterion in Filter.Criteria)
					{
						XmlElement xml_filter = criterion.Save(doc);
						crit_filter.AppendChild(xml_filter);
					}
				}

				if (SubSelections != null && SubSelections.Count > 0)
				{
					foreach (FlexListObjectSelection subSelection in SubSelections)
					{
						XmlNode subSelectionNode = subSelection.Save(doc, true);
						element.AppendChild(subSelectionNode);
					}
				}
			}
			catch (Exception) { }

			return element;
		}

		/// <summary>
		/// Sub-selections are appended to any already present, not replaced. Filter is replaced
		/// only when a filter element exists. Criteria and sub-selections that fail to load are
		/// dropped. Returns false for a null node or on an exception, and fields set by then
		/// remain.
		/// </summary>
		public bool Load(XmlNode node)
		{
			try
			{
				if (node != null)
				{
					ObjectClass = node.GetAttributeAsString(XmlTags.objectClass, "");

					#region Filter
					string xpathFilter = XmlTags.filter;
					// Relative XPath: only the first direct filter child counts.
					XmlNode xmlFilter = node.SelectSingleNode(xpathFilter);
					if (xmlFilter != null)
					{
						string xmlFilterLogicOperation = xmlFilter.GetAttributeAsString(XmlTags.LogicOperation, "");
						List<FlexListFilterCriterion> criteria = new List<FlexListFilterCriterion>();
						foreach (XmlNode criterionNode in xmlFilter.ChildNodes)
						{
							FlexListFilterCriterion criterion = new FlexListFilterCriterion();
							if (criterion.Load(criterionNode))
							{
								criteria.Add(criterion);
							}
						}
						Filter = new Filter(xmlFilterLogicOperation, criteria);
					}
					#endregion


					string xpathSubSelection = XmlTags.subSelection;
					// Only direct sub-selection children are read. Deeper ones are loaded by the
					// recursive Load.
					foreach (XmlNode subSelectionNode in node.SelectNodes(xpathSubSelection))
					{
						FlexListObjectSelection subSelection = new FlexListObjectSelection();
						if (subSelection.Load(subSelectionNode))
						{
							SubSelections.Add(subSelection);
						}
					}

					return true;
				}
			}
			catch (Exception) { }
			return false;
		}
		#endregion

		#region Helper methods
		/// <summary>
		/// Compares if two FlexListObjectSelections are identically defined, meaning that they both
		/// search against the same object definitions and the same rules.
		/// </summary>
		/// <param name="other">FlexListObjectSelection to compare against.</param>
		/// <returns> True,if it contains the same object selections as the other, or false if not.</returns>
		public bool IsEqualTo(FlexListObjectSelection other)
		{
			try
			{
				if (other == null)
				{
					return false;
				}

				if (ReferenceEquals(this,other))
				{
					return true;
				}

				// An empty ObjectClass on either side matches any class. Otherwise the comparison
				// is ordinal and case-sensitive.
				if (!string.IsNullOrEmpty(ObjectClass) && !string.IsNullOrEmpty(other.ObjectClass) && !string.Equals(ObjectClass, other.ObjectClass))
				{
					return false;
				}

				if ((Filter == null && other.Filter != null) || (Filter != null && other.Filter == null))
				{
					return false;
				}

				if (Filter != null && !Filter.IsEqualTo(other.Filter))
				{
					return false;
				}

				if (SubSelections.Count != other.SubSelections.Count)
				{
					return false;
				}

				// Order matters: the same sub-selections in a different order are not equal.
				for (int i = 0; i < SubSelections.Count; i++)
				{
					if (!SubSelections[i].IsEqualTo(other.SubSelections[i]))
					{
						return false;
					}
				}

				return true;

			}
			catch (Exception) { }

			return false;
		}
		#endregion
	}
}
