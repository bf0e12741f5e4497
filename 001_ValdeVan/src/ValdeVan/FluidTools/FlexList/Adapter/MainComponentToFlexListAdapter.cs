/*
 * Makes a main component readable by the flex list, computing Location and Page from its
 * sub-components when the parent circuit's _f2db1_ flag is set. Those two properties take the
 * sub-components that point back to this component and reduce them to their distinct top-level
 * parents. Each parent is wrapped in a new adapter and queried for the same property name.
 * Sub-component and secondary-symbol lookups share dictionaries held on the EvaluationCache, built
 * on first use and reused by later adapters given the same cache. Other property names and
 * sub-object classes fall through to the base adapter.
 */
using System;
using System.Collections.Generic;
using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
	public class MainComponentToFlexListAdapter : FlexListAdapterForMainComponent
	{
		public override ValdeVan.FluidTools.FlexList.Base.FlexListObjectClass ObjectClass
		{
			get { return DefaultObjectClasses.MainComponent; }
		}
		public MainComponentToFlexListAdapter(FTProject parentProject, FTCircuit parentCircuit, FTComponent component, EvaluationCache cache)
			: base(parentProject, parentCircuit, component, cache)
		{
		}

		#region IFlexListObject Members

		// Handle location and page
		public override IPropertyValue GetPropertyValue(string name, string dkiLanguage)
		{
			// Any exception in here ends in PropertyNotFound below. That includes a null
			// representative list being enumerated.
			try
			{
				name = NormalizePropertyName(name);
				if (string.IsNullOrEmpty(name))
				{
					return FlexListPropertyValue.Empty;
				}
				if (Component == null)
				{
					return FlexListPropertyValue.PropertyNotFound;
				}

				// Location - collect location of all objects from all sub-circuits, determine eligible objects for location representation, take distinct list of locations
				if (name.StartsWith(FlexListAdapterBase.Properties.Location.Name, StringComparison.OrdinalIgnoreCase)
					&& ParentCircuit != null && ParentCircuit._f2db1_)
				{
					// The ignore-case StartsWith sends any name that begins with the Location
					// property name down this path. The full name is then passed unchanged to each
					// representative.
					IEnumerable<IFlexListObject> subComponents =
						GetAllSubObjectsOf(new FlexListSelectParam(FlexListAdapterBase.DefaultObjectClasses.SubComponent.Name));
					List<IFlexListObject> eligibleObjects = DetermineLocationRepresentativesForGlobalObject(subComponents);
					List<string> locationStrings = new List<string>();
					foreach (IFlexListObject _representative in eligibleObjects)
					{
						IPropertyValue _value = _representative.GetPropertyValue(name, dkiLanguage);
						// Duplicates are dropped with ordinal, case-sensitive string equality, so
						// values that differ only in case both appear.
						if (!locationStrings.Contains(_value.GetValue()))
						{
							locationStrings.Add(_value.GetValue());
						}
					}
					locationStrings.Sort((x, y) => NaturalComparer.Compare(x, y, StringComparison.CurrentCulture));
					// Distinct values are joined in sorted order, separated by a comma and a
					// space. With no representatives this yields an empty-string value rather than
					// FlexListPropertyValue.Empty.
					return FlexListPropertyValue.Create(string.Join(", ", locationStrings.ToArray()));
				}

				// Page - collect page of all objects from all sub-circuits, determine eligible objects for location representation, take distinct list of pages, report the first and the number of further pages
				if (name.StartsWith(FlexListAdapterBase.Properties.Page.Name, StringComparison.OrdinalIgnoreCase)
					&& ParentCircuit != null && ParentCircuit._f2db1_)
				{
					IEnumerable<IFlexListObject> subComponents =
						GetAllSubObjectsOf(new FlexListSelectParam(FlexListAdapterBase.DefaultObjectClasses.SubComponent.Name));
					List<IFlexListObject> eligibleObjects = DetermineLocationRepresentativesForGlobalObject(subComponents);
					List<string> pageStrings = new List<string>();
					foreach (IFlexListObject _representative in eligibleObjects)
					{
						IPropertyValue _value = _representative.GetPropertyValue(name, dkiLanguage);
						if (!pageStrings.Contains(_value.GetValue()))
						{
							pageStrings.Add(_value.GetValue());
						}
					}
					pageStrings.Sort((x, y) => NaturalComparer.Compare(x, y, StringComparison.CurrentCulture));
					if (pageStrings.Count > 0)
					{
						string _text = pageStrings[0];
						// Only the first sorted page is shown, followed by a count of the others.
						// Three distinct pages give the first one plus " (+2)", while a single
						// page gives just that page.
						if (pageStrings.Count > 1) { _text += string.Format(" (+{0})", pageStrings.Count - 1); }
						return FlexListPropertyValue.Create(_text);
					}
					else
					{
						// No representatives, and so no pages, give Empty here, unlike the
						// Location branch.
						return FlexListPropertyValue.Empty;
					}
				}

				// Handle all other cases with base class
				return base.GetPropertyValue(name, dkiLanguage);
			}
			catch (Exception) { }
			return FlexListPropertyValue.PropertyNotFound;
		}

		/// <summary>
		/// Because this is an iterator, nothing in it runs until the caller enumerates the result.
		/// That covers the guards and the cache build. Each failing guard simply yields nothing.
		/// </summary>
		public override IEnumerable<IFlexListObject> GetAllSubObjectsOf(FlexListSelectParam selectParam)
		{
			if (Component == null) yield break;
			if (selectParam == null) yield break;
			if (string.IsNullOrEmpty(selectParam.ObjectClass)) yield break;
			if (selectParam.ObjectClass.Equals(FlexListAdapterBase.DefaultObjectClasses.SubComponent.Name, StringComparison.OrdinalIgnoreCase))
			{
				Dictionary<long, EvaluationCache._EvaluationCache> _subs = GetSubComponents();
				if (_subs != null)
				{
					foreach (EvaluationCache._EvaluationCache _subRef in _subs.Values)
					{
						// Only sub-components whose _f34d7_ is set and whose _f34d7_._f14d8_
						// equals this component's ID are returned. Each is wrapped with its own
						// circuit, not this adapter's parent circuit.
						if (_subRef.Component._f34d7_ != null && _subRef.Component._f34d7_._f14d8_ == Component.ID)
						{
							yield return new SubComponentToFlexListAdapter(
								ParentProject,
								_subRef.Circuit,
								_subRef.Component,
								Cache);
						}
					}
				}
				yield break;
			}
			else
			if (selectParam.ObjectClass.Equals(FlexListAdapterBase.DefaultObjectClasses.SecondarySymbol.Name, StringComparison.OrdinalIgnoreCase))
			{
				Dictionary<long, EvaluationCache._EvaluationCache> _subs = GetSecondarySymbols();
				if (_subs != null)
				{
					foreach (EvaluationCache._EvaluationCache _subRef in _subs.Values)
					{
						// Secondary symbols are matched when their _f9de_ equals this component's
						// ID.
						if (_subRef.Component._f9de_ == Component.ID)
						{
							yield return new SecondarySymbolToFlexListAdapter(
								ParentProject,
								_subRef.Circuit,
								_subRef.Component,
								Cache);
						}
					}
				}
				yield break;
			}
			// Any other class, including Connector, is left to the base adapter.
			foreach (IFlexListObject _result in base.GetAllSubObjectsOf(selectParam))
			{
				yield return _result;
			}
		}

		/// <summary>
		/// Returns the object classes of sub-objects (that are not merely properties) that can be contained within this object.
		/// </summary>
		public override IEnumerable<ValdeVan.FluidTools.FlexList.Base.FlexListObjectClass> GetSupportedSubClasses()
		{
			// The order is fixed: Connector, then SubComponent, then SecondarySymbol.
			yield return DefaultObjectClasses.Connector;
			yield return DefaultObjectClasses.SubComponent;
			yield return DefaultObjectClasses.SecondarySymbol;
			yield break;
		}

		#endregion

		#region Helper methods and properties

		#region Main component hierarchy

		/// <summary>
		/// Get all sub components of all circuits of the parent project, or of the parent circuit if there is no project.
		/// </summary>
		protected Dictionary<long, EvaluationCache._EvaluationCache> GetSubComponents()
		{
			try
			{
				if (Cache == null) { Initialize(); }
				if (Cache.SubComponents != null)
				{
					return Cache.SubComponents;
				}
				// The empty dictionary is stored on the cache before it is filled. A failure
				// partway therefore leaves the entries gathered so far in the cache, and later
				// calls return them.
				Cache.SubComponents = new Dictionary<long, EvaluationCache._EvaluationCache>();
				List<FTCircuit> _circuits = new List<FTCircuit>();
				// With a project, every circuit is scanned; without one, only the parent circuit
				// is; with neither, the dictionary stays empty.
				if (ParentProject != null)
				{
					_circuits.AddRange(ParentProject.GetAllCircuits());
				}
				else
				{
					if (ParentCircuit != null) { _circuits.Add(ParentCircuit); }
				}
				foreach (FTCircuit _circuit in _circuits)
				{
					foreach (FTComponent component in _circuit.GetComponentsByType(GalriVia.ComponentKinds.SubComponents))
					{
						// Keys are component IDs. When the same ID appears in more than one
						// circuit, the circuit scanned first keeps the entry.
						if (!Cache.SubComponents.ContainsKey(component.ID))
						{
							Cache.SubComponents.Add(component.ID, new EvaluationCache._EvaluationCache() { Circuit = _circuit, Component = component });
						}
					}
				}
			}
			catch (Exception) { }
			return Cache.SubComponents;
		}

		/// <summary>
		/// Get all secondary symbols of all circuits of the parent project, or of the parent circuit if there is no project.
		/// </summary>
		protected Dictionary<long, EvaluationCache._EvaluationCache> GetSecondarySymbols()
		{
			try
			{
				if (Cache == null) { Initialize(); }
				if (Cache.SecondarySymbols != null)
				{
					return Cache.SecondarySymbols;
				}
				// Built like the sub-component dictionary, keyed by ID with the first circuit
				// winning, but from secondary-symbol components.
				Cache.SecondarySymbols = new Dictionary<long, EvaluationCache._EvaluationCache>();
				List<FTCircuit> _circuits = new List<FTCircuit>();
				if (ParentProject != null)
				{
					_circuits.AddRange(ParentProject.GetAllCircuits());
				}
				else
				{
					if (ParentCircuit != null) { _circuits.Add(ParentCircuit); }
				}
				foreach (FTCircuit _circuit in _circuits)
				{
					foreach (FTComponent component in _circuit.GetComponentsByType(GalriVia.ComponentKinds.SecondarySymbols))
					{
						if (!Cache.SecondarySymbols.ContainsKey(component.ID))
						{
							Cache.SecondarySymbols.Add(component.ID, new EvaluationCache._EvaluationCache() { Circuit = _circuit, Component = component });
						}
					}
				}
			}
			catch (Exception) { }
			return Cache.SecondarySymbols;
		}

		#endregion

		#region Representation location

		/// <summary>
		/// Returns one representative per distinct top-level parent, or null if anything throws.
		/// </summary>
		private List<IFlexListObject> DetermineLocationRepresentativesForGlobalObject(IEnumerable<IFlexListObject> subComponentsOfGlobalObject)
		{
			try
			{
				List<FTComponent> _allTopLevelObjects = IdentifyAllTopLevelObjects(subComponentsOfGlobalObject);
				List<IFlexListObject> _result = new List<IFlexListObject>();
				foreach (FTComponent _topLevelObject in _allTopLevelObjects)
				{
					IFlexListObject _representative = IdentifyLeftmostTopmostObjectForLocationRepresentation(_topLevelObject);
					if (_representative != null)
					{
						_result.Add(_representative);
					}
				}
				return _result;
			}
			catch (Exception) { }
			return null;
		}

		private List<FTComponent> IdentifyAllTopLevelObjects(IEnumerable<IFlexListObject> components)
		{
			List<FTComponent> _tl = new List<FTComponent>();
			if (components != null)
			{
				foreach (IFlexListObject _component in components)
				{
					// Inputs that are not FlexListAdapterForMainComponent instances are skipped.
					// Two sub-components under the same top parent add it only once.
					FlexListAdapterForMainComponent _c = _component as FlexListAdapterForMainComponent;
					if (_c != null)
					{
						FTComponent _topLevelParent = _c.Component.GetTopParent();
						if (!_tl.Contains(_topLevelParent)) { _tl.Add(_topLevelParent); }
					}
				}
			}
			return _tl;
		}

		/// <summary>
		/// Picks the top-level object as the representative (this model places an object once); a
		/// candidate's origin nearest to the drawing origin (0,0) wins.
		/// </summary>
		private IFlexListObject IdentifyLeftmostTopmostObjectForLocationRepresentation(FTComponent topLevelObject)
		{
			if (topLevelObject == null) { return null; }
			try
			{
				FTComponent _best = null;
				double _bestDistance = double.MaxValue;
				List<FTComponent> _candidates = new List<FTComponent>();
				// The candidate list holds only the top-level object, so that object wins whenever
				// its distance is a number. An origin of (3,4) gives 5, which is below
				// double.MaxValue. A NaN distance fails the comparison, and null is returned.
				_candidates.Add(topLevelObject);
				foreach (FTComponent _candidate in _candidates)
				{
					PointD _origin = _candidate.GraphProps.origin;
					double _distance = Math.Sqrt(_origin.X * _origin.X + _origin.Y * _origin.Y);
					if (_distance < _bestDistance)
					{
						_best = _candidate;
						_bestDistance = _distance;
					}
				}
				if (_best != null)
				{
					// The representative is a base FlexListAdapterForMainComponent with no parent
					// circuit, not this derived adapter. Querying it therefore does not re-enter
					// the Location and Page branches here.
					return new FlexListAdapterForMainComponent(ParentProject, null, _best, Cache);
				}
			}
			catch (Exception) { }
			return null;
		}

		#endregion

		#endregion
	}

}
