using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
	/// <summary>
	/// Implements the adaptor for the FlexList class FLUID_TOOLS.PRJ.
	/// 
	/// This class is instantiated once per project and is reponsible for generating
	/// all class level objects and their attributes.
	/// </summary>
	public class FTProjectToFlexListAdapter : FlexListAdapterBase
	{
		/// <summary>
		/// Returns the <see cref="FlexListObjectClass"/> this adapter implements.
		/// </summary>
		public override FlexListObjectClass ObjectClass => DefaultObjectClasses.Project;

		/// <summary>
		/// Returns the wrapped object of this adapter; it returns the <see cref="FTProject"/> passed into the constructor.
		/// </summary>
		public override object WrappedObject => Project;

		/// <summary>
		/// Returns the project instance wrapped by this adaptor class.
		/// </summary>
		public FTProject Project { get; private set; }

		/// <summary>
		/// Constructs a new object of this class using the passed <see cref="FTProject"/> and <see cref="EvaluationCache"/> instances.
		/// </summary>
		/// <param name="project">the <see cref="FTProject"/> object</param>
		/// <param name="cache">a <see cref="EvaluationCache"/> instance used by a FLUID class evaluation</param>
		public FTProjectToFlexListAdapter(FTProject project, EvaluationCache cache)
		{
			Project = project;
			ParentProject = project;
			Cache = cache;
		}

		/// <summary>
		/// Implements the method to retrieve a single property value of this class.
		/// </summary>
		/// <param name="propertyName">name of the property to get</param>
		/// <param name="dkiLanguage">the language used for DKI properties</param>
		/// <returns>an <see cref="IPropertyValue"/> object which represents the value of the property</returns>
		public override IPropertyValue GetPropertyValue(string propertyName, string dkiLanguage)
		{
			try
			{
				// Normalized before the prefix tests, which are case-insensitive.
				propertyName = NormalizePropertyName(propertyName);

				if (string.IsNullOrEmpty(propertyName))
				{
					return FlexListPropertyValue.Empty;
				}

				if (Project == null)
				{
					return FlexListPropertyValue.PropertyNotFound;
				}

				// Matched by prefix, so any name starting with the description name resolves to
				// the description text.
				if (propertyName.StartsWith(Properties.Description.Name, StringComparison.OrdinalIgnoreCase))
				{
					return Project.circuit_tree != null ? FlexListPropertyValue.Create(Project.circuit_tree.text) : FlexListPropertyValue.Empty;
				}
				else if (propertyName.StartsWith(Properties.UserAttribute.Name, StringComparison.OrdinalIgnoreCase) &&
					Project.circuit_tree != null)
				{
					string strPropName = GetAttributeName(propertyName);
					// A missing attribute yields an empty string rather than PropertyNotFound.
					return FlexListPropertyValue.Create(Project.circuit_tree.GetAttributeValue(strPropName) ?? "");
				}
			}
			catch (Exception)
			{
			}

			// Reached for unknown names, for user attributes when there are no project attributes,
			// and after any exception.
			return FlexListPropertyValue.PropertyNotFound;
		}

		/// <summary>
		/// Implements the method to retrieve the list of specific properties of this FlexList class.
		/// </summary>
		/// <returns>IEnumerable of <see cref="FlexListProperty"/> of this FlexList class</returns>
		public override IEnumerable<FlexListProperty> GetSupportedProperties()
		{
			yield return Properties.Description;

			if (Project != null && Project.circuit_tree != null && Project.circuit_tree.UserAttributes != null)
			{
				foreach (var userAttribute in Project.circuit_tree.UserAttributes)
				{
					// Internal attributes are hidden from the property list, but GetPropertyValue
					// still returns them when they are asked for by name.
					if (IsInternalAttribute(userAttribute.name, userAttribute.comment, false)) continue;

					// The ID is preferred as the property key, and the name is used when there is
					// no ID.
					yield return CreateDynamicProperty(Properties.UserAttribute, userAttribute.id ?? userAttribute.name);
				}
			}
		}

		/// <summary>
		/// Implements the method which returns all instantiated objects of the passed class in the passed project.
		/// The adaptor classes are instantiated to create all class objects of the class.
		/// </summary>
		/// <param name="selectParam">enumeration provider including: class of object to be enumerated; circuit IDs (optional); 'exclude global objects' selection parameter</param>
		/// <returns>an IIteratableObject list, each entry implements adapter functionality for one FlexList object</returns>
		public override IEnumerable<IFlexListObject> GetAllSubObjectsOf(FlexListObjectClassSelect selectParam)
		{
			if (Project == null)
				yield break;

			if (selectParam == null)
				yield break;

			if (string.IsNullOrEmpty(selectParam.ObjectClass))
				yield break;

			if (selectParam.ObjectClass.Equals(DefaultObjectClasses.Page.Name, StringComparison.OrdinalIgnoreCase))
			{
				if (Project != null)
				{
					var circuits = Project.GetAllCircuits();
					for (int i = 0; i < circuits.Length; i++)
					{
						var circuit = circuits[i];

						// Hidden circuits never appear as pages. A null
						// or empty CircuitIDs set means no page filter.
						if (circuit._f2daf_ ||
							(selectParam.CircuitIDs != null && selectParam.CircuitIDs.Count > 0 && !selectParam.CircuitIDs.Contains(circuit.ID)))
							continue;

						yield return (new FTCircuitToFlexListAdapter(Project, circuit, Cache));
					}
				}
				yield break;
			}
			if (selectParam.ObjectClass.Equals(DefaultObjectClasses.TerminalStrip.Name, StringComparison.OrdinalIgnoreCase))
			{
				// Terminal strips and cables are treated as global objects, so this option removes
				// them completely.
				if (selectParam.ExcludeGlobalObjects)
					yield break;

				if (Project != null)
				{
					var circuits = Project.GetAllCircuits();
					for (int i = 0; i < circuits.Length; i++)
					{
						var circuit = circuits[i];

						foreach (var sm in circuit.GetComponentsByType(ComponentKinds._f122c_))
						{
							if (selectParam.CircuitIDs != null && selectParam.CircuitIDs.Count > 0)
							{
								bool circuitFilterMatches = false;
								// The page lookup is built once per cache and reused, so calling
								// it inside the loop only costs a dictionary return after the
								// first pass. If the map is empty, no terminal can match the
								// filter, so the whole enumeration ends.
								var pageOfTerminalStripTerminal = DetermineThePageOfAllCableSymbolsAndTerminals();
								if (pageOfTerminalStripTerminal == null || pageOfTerminalStripTerminal.Count == 0)
									yield break;

								if (sm.TerminalStrip != null && sm.TerminalStrip.terminals != null)
								{
									var terminals = sm.TerminalStrip.terminals;
									for (int j = 0; j < terminals.Length; j++)
									{
										var terminal = terminals[j];
										// Terminals on excluded drawing layers are absent from the
										// map, so they never satisfy the page filter.
										if (pageOfTerminalStripTerminal.TryGetValue(terminal.Id, out long pageIdOfTerminalStripTerminal))
										{
											if (selectParam.CircuitIDs.Contains(pageIdOfTerminalStripTerminal))
											{
												circuitFilterMatches = true;
											}
										}
									}
								}
								// A strip is listed if any one of its terminals lies on a selected
								// page. For example, terminals on pages 3 and 7 with pages {7}
								// selected will include the strip.
								if (!circuitFilterMatches) continue;

								yield return (new TerminalStripToFlexListAdapter(Project, circuit, sm, Cache));
							}
							else
							{
								yield return new TerminalStripToFlexListAdapter(Project, circuit, sm, Cache);
							}
						}
					}
				}
				yield break;
			}
			if (selectParam.ObjectClass.Equals(DefaultObjectClasses.Cable.Name, StringComparison.OrdinalIgnoreCase))
			{
				if (selectParam.ExcludeGlobalObjects)
					yield break;

				if (Project != null)
				{
					var circuits = Project.GetAllCircuits();
					for (int i = 0; i < circuits.Length; i++)
					{
						var circuit = circuits[i];

						foreach (var currentCable in circuit.GetComponentsByType(ComponentKinds.CableBundles))
						{
							if (selectParam.CircuitIDs != null && selectParam.CircuitIDs.Count > 0)
							{
								bool circuitFilterMatches = false;
								var pageOfCableSymbol = DetermineThePageOfAllCableSymbolsAndTerminals();
								if (pageOfCableSymbol == null || pageOfCableSymbol.Count == 0)
									yield break;

								if (currentCable._e16b_ != null && currentCable._e16b_.cables != null)
								{
									foreach (var conductor in currentCable._e16b_.cables)
									{
										// Matching is by conductor ID against the same map used
										// for terminals, so a cable is listed if any conductor
										// lies on a selected page.
										if (pageOfCableSymbol.TryGetValue(conductor.Id, out long pageIdOfCableSymbol))
										{
											if (selectParam.CircuitIDs.Contains(pageIdOfCableSymbol))
											{
												circuitFilterMatches = true;
											}
										}
									}
								}
								if (!circuitFilterMatches) continue;

								yield return new CableToFlexListAdapter(Project, circuit, currentCable, Cache);
							}
							else
							{
								yield return new CableToFlexListAdapter(Project, circuit, currentCable, Cache);
							}
						}
					}
				}

				yield break;
			}

			if (selectParam.ObjectClass.Equals(DefaultObjectClasses.SignalPath.Name, StringComparison.OrdinalIgnoreCase))
			{
				var signalPaths = DetermineSignalPaths(selectParam);
				if (signalPaths != null && signalPaths.Count > 0)
				{
					foreach (var signalPath in signalPaths)
					{
						yield return signalPath;
					}
				}
				yield break;
			}


			// Any remaining class is taken to be a page child. Each page that passes the filters
			// enumerates it through its own adapter. Unlike the page list above, hidden circuits
			// are only skipped when global objects are excluded.
			foreach (var entityClass in DefaultObjectClasses.Page.CreateDummyObject().GetSupportedSubClasses())
			{
				if (!selectParam.ObjectClass.Equals(entityClass.Name, StringComparison.OrdinalIgnoreCase)) continue;

				if (Project == null)
					continue;

				foreach (var circuit in Project.GetAllCircuits())
				{
					if ((selectParam.CircuitIDs != null && selectParam.CircuitIDs.Count > 0 && !selectParam.CircuitIDs.Contains(circuit.ID)) ||
						(selectParam.ExcludeGlobalObjects && circuit._f2daf_))
						continue;

					var circuitAdapter = new FTCircuitToFlexListAdapter(Project, circuit, Cache);

					foreach (var flxObj in circuitAdapter.GetAllSubObjectsOf(selectParam))
					{
						yield return flxObj;
					}
				}
			}
		}

		/// <summary>
		/// Implements the method to retrieve a list page object classes which are the children of this class.
		/// </summary>
		/// <returns>IEnumerable of <see cref="FlexListObjectClass"/> of this FlexList class</returns>
		public override IEnumerable<FlexListObjectClass> GetSupportedSubClasses()
		{
			// The order here sets the order of classes offered: pages first, then page children,
			// then the global classes.
			yield return DefaultObjectClasses.Page;
			foreach (var pageChildObjects in DefaultObjectClasses.Page.CreateDummyObject().GetSupportedSubClasses())
			{
				yield return pageChildObjects;
			}
			yield return DefaultObjectClasses.TerminalStrip;
			yield return DefaultObjectClasses.Cable;
			yield return DefaultObjectClasses.SignalPath;
		}

		/// <summary>
		/// For page filtering we need to know for each cable symbol or terminal to which page they are assigned.
		/// This method generates a dictionary with the cable symbol or terminal ID as key and the page ID as value.
		/// </summary>
		/// <returns>Dictionary with the cable symbol or terminal ID as key and the page ID</returns>
		protected Dictionary<long, long> DetermineThePageOfAllCableSymbolsAndTerminals()
		{
			try
			{
				// Initialize is expected to create the cache. The result is memoized in the cache,
				// so later calls return the same dictionary.
				if (Cache == null)
				{
					Initialize();
				}
				if (Cache.PageOfCableSymbolOrTerminal != null)
				{
					return Cache.PageOfCableSymbolOrTerminal;
				}

				// The dictionary is assigned before it is filled, so if an exception occurs it
				// stays partly filled and is still returned on later calls.
				Cache.PageOfCableSymbolOrTerminal = new Dictionary<long, long>();

				var allCircuits = new List<FTCircuit>();
				if (Project != null)
				{
					allCircuits.AddRange(Project.GetAllCircuits());
				}

				foreach (var circuit in allCircuits)
				{
					var listOfLayersToExclude = GetListOfDrawingLayersToExclude(circuit);

					foreach (var component in circuit.GetComponentsByType(ComponentKinds.Terminals | ComponentKinds.CableSymbols))
					{
						// A component without graphic properties, or in a circuit with no
						// exclusion list, always counts as being on its page.
						if (listOfLayersToExclude == null ||
							component.GraphProps == null ||
							!listOfLayersToExclude.Contains(component.GraphProps.layer))
						{
							// Add throws if an ID occurs twice. The catch then ends the fill, and
							// components after that point are left out.
							Cache.PageOfCableSymbolOrTerminal.Add(component.ID, circuit.ID);
						}
					}
				}

			}
			catch (Exception)
			{ }

			return Cache.PageOfCableSymbolOrTerminal;
		}

		/// <summary>
		/// Determines list of SignalPath objects.
		/// </summary>
		/// <param name="selectParam">The select parameter.</param>
		/// <returns></returns>
		private List<FTSignalPathToFlexListAdapter> DetermineSignalPaths(FlexListObjectClassSelect selectParam)
		{
			try
			{
				var allSignalPaths = new Dictionary<string, List<FTSignalToFlexListAdapter>>();
				// Shared across all circuits and handed to GetAllLines, so that lines already
				// walked from an earlier component are not returned again.
				var visitedLines = new List<FTLine>();
				foreach (var circuit in Project.GetAllCircuits())
				{
					// As for the other classes, a null or empty CircuitIDs set means no page
					// filter.
					if (selectParam.CircuitIDs != null && selectParam.CircuitIDs.Count > 0 && !selectParam.CircuitIDs.Contains(circuit.ID))
						continue;

					var listOfLayersToExclude = GetListOfDrawingLayersToExclude(circuit);

					foreach (var component in circuit.Components)
					{
						foreach (var currentLine in component.GetAllLines(visitedLines))
						{
							if (listOfLayersToExclude != null &&
								currentLine.GraphProps != null &&
								listOfLayersToExclude.Contains(currentLine.GraphProps.layer))
								continue;

							var listOfListedConnectors = new List<FTConnector>();
							// The same list collects the connectors met while resolving both ends.
							// The signals of the path are then built from that list.
							var sourceConnector = FindRealTargetConnector(currentLine.connector, listOfListedConnectors);
							var sourceComponent = sourceConnector.component;
							var targetConnector = FindRealTargetConnector(currentLine.connector.connection, listOfListedConnectors);
							var targetComponent = targetConnector.component;

							// A path is keyed by its resolved source and target connectors. A
							// missing component leaves an empty segment in the key, so two such
							// paths can share a key.
							string currentKey = $"{sourceComponent?.ID}.{sourceConnector.ID}/{targetComponent?.ID}.{targetConnector.ID}";
							// The same path can be reached from either end. The reversed key lets
							// a path seen in the other direction be skipped instead of listed
							// twice.
							string keyWithSwappedConnectors = $"{targetComponent?.ID}.{targetConnector.ID}/{sourceComponent?.ID}.{sourceConnector.ID}";

							if (!allSignalPaths.ContainsKey(currentKey) && !allSignalPaths.ContainsKey(keyWithSwappedConnectors))
							{
								if (Cache == null)
								{
									Initialize();
								}
								// Maps a line ID to an entry whose Item2 is the circuit owning
								// that line. If the line is missing, the signal is created with a
								// null circuit.
								var allLines = Cache.GetAllLines(Project, null);

								List<FTSignalToFlexListAdapter> signalsForPath = new List<FTSignalToFlexListAdapter>();
								// A line can be reached through the connector on either of its
								// ends. This set makes each line appear only once within one path.
								HashSet<long> visitedLinesLocal = new HashSet<long>();

								foreach (var connector in listOfListedConnectors)
								{
									if (connector.line != null && !visitedLinesLocal.Contains(connector.line.ID))
									{
										FTCircuit lineCircuit = null;
										if (allLines != null && allLines.TryGetValue(connector.line.ID, out var lineEntry))
										{
											lineCircuit = lineEntry.Item2;
										}
										signalsForPath.Add(new FTSignalToFlexListAdapter(Project, lineCircuit, connector.line, Cache));
										visitedLinesLocal.Add(connector.line.ID);
									}
									
									if (connector?.connection?.line != null && !visitedLinesLocal.Contains(connector.connection.line.ID))
									{
										FTCircuit connectionCircuit = null;
										if (allLines != null && allLines.TryGetValue(connector.connection.line.ID, out var connectionEntry))
										{
											connectionCircuit = connectionEntry.Item2;
										}
										signalsForPath.Add(new FTSignalToFlexListAdapter(Project, connectionCircuit, connector.connection.line, Cache));
										visitedLinesLocal.Add(connector.connection.line.ID);
									}
								}
								// Only the forward key is stored; the swapped-key check above is
								// what stops the reverse direction from adding a second entry.
								allSignalPaths[currentKey] = signalsForPath;
							}
						}
					}
				}


				var signalPaths = new List<FTSignalPathToFlexListAdapter>();
				foreach (var signalPath in allSignalPaths)
				{
					signalPaths.Add(new FTSignalPathToFlexListAdapter(Project, signalPath.Value, Cache));
				}
				return signalPaths;

			}
			catch (Exception)
			{ }

			return new List<FTSignalPathToFlexListAdapter>(0);
		}
	}
}
