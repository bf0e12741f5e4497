/*
 * Exposes a cable component to FlexList evaluation. It answers cable-specific property requests,
 * lists the wire and connection objects beneath the cable, and reports which properties and
 * sub-classes it supports. Most answers start from the cable references in
 * Component._e16b_.cables. These are resolved to cable symbol components through a dictionary
 * keyed by component ID. That dictionary and the list of cable-map tables are built once and
 * stored on the shared EvaluationCache, so every adapter holding the same cache reuses them, and
 * each sub-object is wrapped in a further adapter carrying the same project and cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    /// <summary>
    /// Datacell adapter for cables
    /// </summary>
    public class CableToFlexListAdapter : CableObjectAdapter
    {
        /// <summary>
        /// Class name for flexList object
        /// </summary>
        public override FlexListObjectClass ObjectClass
        {
            // Reported as the Cable class, which is also the class name GetAllCableMaps looks for
            // in a table's object selection.
            get { return DefaultObjectClasses.Cable; }
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="parentProject"></param>
        /// <param name="parentCircuit"></param>
        /// <param name="component"></param>
        /// <param name="cache"></param>
        public CableToFlexListAdapter(FTProject parentProject, FTCircuit parentCircuit, FTComponent component, EvaluationCache cache)
            : base(parentProject, parentCircuit, component, cache)
        {
        }

        /// <summary>
        /// <see cref="FTObjectToFlexListAdapter.GetPropertyValue(string, string)"/>
        /// </summary>
        public override IPropertyValue GetPropertyValue(string relativePropertyName, string dkiLanguage)
        {
            // Any exception raised while answering is swallowed, and the request is then reported
            // as PropertyNotFound, the same answer as for a missing Component.
            try
            {
                // The name is normalized first; an empty result yields Empty rather than
                // PropertyNotFound.
                relativePropertyName = NormalizePropertyName(relativePropertyName);
                if (string.IsNullOrEmpty(relativePropertyName))
                {
                    return FlexListPropertyValue.Empty;
                }

                if (Component == null)
                {
                    return FlexListPropertyValue.PropertyNotFound;
                }

                // Without _e16b_ none of the cable-specific branches below can be answered, so
                // every name goes to the base adapter.
                if (Component._e16b_ == null)
                {
                    return base.GetPropertyValue(relativePropertyName, dkiLanguage);
                }

                #region Location

                // Each branch matches by prefix and ignores case. The branches are tried in the
                // order written, so the first property name that the requested name begins with
                // decides the answer.
                if (relativePropertyName.StartsWith(Properties.Location.Name, StringComparison.OrdinalIgnoreCase))
                {
                    if (Component._e16b_ != null && Component._e16b_.cables != null)
                    {
                        // Symbols come from the cache-backed lookup, so only the first request on
                        // a given cache scans the circuits.
                        Dictionary<long, FTComponent> allCableSymbols = GetAllCableSymbols();
                        if (allCableSymbols != null)
                        {
                            string locations = string.Empty;
                            string delimiter = ", ";
                            List<long> structureIds = new List<long>();
                            List<string> addedLocations = new List<string>();

                            // Example: references to symbols with locations "A1", "A1" and "B2"
                            // give "A1, B2" with the IDs of the first and third symbol. A
                            // reference missing from the lookup, or a symbol with an empty
                            // location, adds nothing.
                            foreach (var cableReference in Component._e16b_.cables)
                            {
                                FTComponent cableSymbol;
                                if (allCableSymbols.TryGetValue(cableReference.Id, out cableSymbol))
                                {
                                    // Each symbol's location is read through a plain
                                    // CableObjectAdapter with no circuit, passing the same
                                    // relative name, so any suffix after the location name is
                                    // kept.
                                    IPropertyValue value = new CableObjectAdapter(ParentProject, null, cableSymbol, Cache).GetPropertyValue(relativePropertyName, dkiLanguage);
                                    // The check is an exact match against the locations already
                                    // added. A repeated location is skipped, and so is its
                                    // symbol ID.
                                    string locationText = value.GetValue();
                                    if (!string.IsNullOrEmpty(locationText) && !addedLocations.Contains(locationText))
                                    {
                                        addedLocations.Add(locationText);
                                        if (!string.IsNullOrEmpty(locations))
                                        {
                                            locations += delimiter;
                                        }
                                        locations += value.GetValue();
                                        structureIds.Add(cableSymbol.ID);
                                    }
                                }
                            }
                            // If no reference resolves to a location, this returns an empty string
                            // with no structure IDs rather than the Empty value.
                            return FlexListPropertyValue.Create(locations, structureIds.ToArray());
                        }
                    }
                    // Reached only when the cable list or the symbol lookup is null.
                    return FlexListPropertyValue.Empty;
                }

                #endregion

                #region WireCount

                if (relativePropertyName.StartsWith(Properties.WireCount.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // The count is taken directly from _e16b_ and tied to this component's own ID,
                    // not to any symbol.
                    return FlexListPropertyValue.Create(Component._e16b_.Count, Component.ID);
                }

                #endregion

                #region UsedWireCount

                if (relativePropertyName.StartsWith(Properties.UsedWireCount.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // If the cable list or the lookup is null, nothing is returned here. The name
                    // then falls through to the later checks and finally to the base adapter.
                    if (Component._e16b_ != null && Component._e16b_.cables != null)
                    {
                        Dictionary<long, FTComponent> allCableSymbols = GetAllCableSymbols();
                        if (allCableSymbols != null)
                        {
                            // Sums the wires of every resolved cable symbol; for example, symbols
                            // with 3 and 2 wires give 5. Symbols without a Cable or wire list add
                            // zero.
                            int usedWires = 0;

                            foreach (var cableReference in Component._e16b_.cables)
                            {
                                FTComponent cableSymbol;
                                if (allCableSymbols.TryGetValue(cableReference.Id, out cableSymbol))
                                {
                                    if (cableSymbol.Cable != null && cableSymbol.Cable.wires != null)
                                    {
                                        usedWires += cableSymbol.Cable.wires.Count;
                                    }
                                }
                            }
                            return FlexListPropertyValue.Create(usedWires, Component.ID);
                        }
                    }
                }

                #endregion

                #region CableMapPageNumber

                // Answers with the page number of the first cable map whose selection or text
                // names this cable's designation.
                if (relativePropertyName.StartsWith(Properties.CableMapPageNumber.Name, StringComparison.OrdinalIgnoreCase))
                {
                    var cableMaps = GetAllCableMaps();
                    if (cableMaps != null)
                    {
                        foreach (var kvp in cableMaps)
                        {
                            if (CableMapContainsCable(kvp.Value, Component.designation))
                            {
                                // The page number is read through a CableObjectAdapter on the map
                                // table, using a dotted path joined from the Page and Number
                                // property names.
                                return new CableObjectAdapter(ParentProject, null, kvp.Value, Cache).GetPropertyValue(Properties.Page.Name + "." + Properties.Number.Name, dkiLanguage);
                            }
                        }
                        // No matching map gives Empty. A null map dictionary instead falls through
                        // to the base adapter.
                        return FlexListPropertyValue.Empty;
                    }
                }

                #endregion

                return base.GetPropertyValue(relativePropertyName, dkiLanguage);
            }
            catch (Exception)
            {
            }
            return FlexListPropertyValue.PropertyNotFound;
        }

        /// <summary>
        /// <see cref="FTObjectToFlexListAdapter.GetSupportedProperties"/>
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<FlexListProperty> GetSupportedProperties()
        {
            // The three cable-specific properties come first, followed by the base list.
            yield return Properties.WireCount;
            yield return Properties.UsedWireCount;
            yield return Properties.CableMapPageNumber;

            foreach (var property in base.GetSupportedProperties())
            {
                // Location is left out of the reported list, though GetPropertyValue still answers
                // requests for it.
                if (property == Properties.Location)
                {
                    continue;
                }
                yield return property;
            }
        }

        /// <summary>
        /// <see cref="FTObjectToFlexListAdapter.GetAllSubObjectsOf(FlexListSelectParam)"/>
        /// </summary>
        public override IEnumerable<IFlexListObject> GetAllSubObjectsOf(FlexListSelectParam selectParam)
        {
            // Because this is an iterator, these guards run only when enumeration starts. A null
            // component, a null parameter or an empty class name yields nothing. A class name that
            // matches none of the three branches also yields nothing.
            if (Component == null)
            {
                yield break;
            }
            if (selectParam == null)
            {
                yield break;
            }

            if (string.IsNullOrEmpty(selectParam.ObjectClass))
            {
                yield break;
            }

            // Class names are compared against the sub-class names without regard to case.
            if (selectParam.ObjectClass.Equals(DefaultObjectClasses.CableWire.Name, StringComparison.OrdinalIgnoreCase))
            {
                if (Component._e16b_ != null && Component._e16b_.cables != null)
                {
                    Dictionary<long, FTComponent> allCableSymbols = GetAllCableSymbols();
                    if (allCableSymbols != null)
                    {
                        // For each resolved symbol that carries a Cable, every wire ID is looked
                        // up in the cache's line map; wires with no line entry are skipped.
                        foreach (var cableReference in Component._e16b_.cables)
                        {
                            FTComponent cableSymbol;
                            if (!allCableSymbols.TryGetValue(cableReference.Id, out cableSymbol))
                            {
                                continue;
                            }

                            if (cableSymbol.Cable == null)
                            {
                                continue;
                            }

                            // The cache is created on demand before the line lookup, because
                            // GetAllLines is called on it.
                            if (Cache == null)
                            {
                                Initialize();
                            }

                            if (cableSymbol.Cable.wires != null)
                            {
                                foreach (var item in cableSymbol.Cable.wires)
                                {
                                    Dictionary<long, System.Tuple<FTLine, FTCircuit>> allLines = Cache.GetAllLines(ParentProject, ParentCircuit);
                                    System.Tuple<FTLine, FTCircuit> lineCircuitTuple;
                                    if (allLines != null && allLines.TryGetValue(item.Id, out lineCircuitTuple))
                                    {
                                        // Each wire is wrapped with the circuit that the line map
                                        // paired it with, not with this adapter's ParentCircuit.
                                        yield return new CableWireToFlexListAdapter(ParentProject, lineCircuitTuple.Item2, lineCircuitTuple.Item1, Cache);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (selectParam.ObjectClass.Equals(DefaultObjectClasses.SinglePoleCableWire.Name, StringComparison.OrdinalIgnoreCase))
            {
                if (Component._e16b_ != null && Component._e16b_.cables != null)
                {
                    Dictionary<long, FTComponent> allCableSymbols = GetAllCableSymbols();
                    if (allCableSymbols != null)
                    {
                        foreach (var cableReference in Component._e16b_.cables)
                        {
                            FTComponent cableSymbol;
                            if (!allCableSymbols.TryGetValue(cableReference.Id, out cableSymbol))
                            {
                                continue;
                            }

                            if (cableSymbol.Cable == null)
                            {
                                continue;
                            }

                            if (Cache == null)
                            {
                                Initialize();
                            }

                            // Only the main wire of each cable is considered here, so one symbol
                            // yields at most one object.
                            if (cableSymbol.Cable.MainWire == null)
                            {
                                continue;
                            }

                            Dictionary<long, System.Tuple<FTLine, FTCircuit>> allLines = Cache.GetAllLines(ParentProject, ParentCircuit);
                            System.Tuple<FTLine, FTCircuit> lineCircuitTuple;
                            if (allLines != null && allLines.TryGetValue(cableSymbol.Cable.MainWire.Id, out lineCircuitTuple))
                            {
                                yield return new SinglePoleCableWireToFlexListAdapter(ParentProject, lineCircuitTuple.Item2, lineCircuitTuple.Item1, Cache);
                            }
                        }
                    }
                }
            }
            else if (selectParam.ObjectClass.Equals(DefaultObjectClasses.CableConnectedComponent.Name, StringComparison.OrdinalIgnoreCase))
            {
                // Both wire kinds are gathered by calling this method again with the matching
                // class names. The results are collected into a list before grouping.
                List<IFlexListObject> allWires = new List<IFlexListObject>();
                allWires.AddRange(GetAllSubObjectsOf(new FlexListSelectParam(DefaultObjectClasses.CableWire.Name)));
                allWires.AddRange(GetAllSubObjectsOf(new FlexListSelectParam(DefaultObjectClasses.SinglePoleCableWire.Name)));

                Dictionary<string, List<IFlexListObject>> cableConnections = new Dictionary<string, List<IFlexListObject>>();
                foreach (IFlexListObject wire in allWires)
                {
                    // Wires are grouped by their source component text followed by their target
                    // component text, read with no language. For example, two wires from X to Y
                    // share one group, and a wire from X to Z gets another.
                    string key = wire.GetPropertyValue(Properties.SourceComponent.Name, null).GetValue() + wire.GetPropertyValue(Properties.TargetComponent.Name, null).GetValue();
                    if (!cableConnections.ContainsKey(key))
                    {
                        cableConnections.Add(key, new List<IFlexListObject>() { wire });
                    }
                    else
                    {
                        cableConnections[key].Add(wire);
                    }
                }

                foreach (var item in cableConnections.Values)
                {
                    // One connected-components adapter is yielded per group, holding every wire of
                    // that group.
                    yield return new CableConnectedComponentsToFlexListAdapter(item);
                }
            }
        }

        /// <summary>
        ///  <see cref="FTObjectToFlexListAdapter.GetSupportedSubClasses"/>
        /// </summary>
        public override IEnumerable<FlexListObjectClass> GetSupportedSubClasses()
        {
            // Lists exactly the three sub-classes that GetAllSubObjectsOf handles.
            yield return DefaultObjectClasses.CableWire;
            yield return DefaultObjectClasses.SinglePoleCableWire;
            yield return DefaultObjectClasses.CableConnectedComponent;
        }

        /// <summary>
        /// Get all cable symbols for the wires
        /// </summary>
        /// <returns></returns>
        protected Dictionary<long, FTComponent> GetAllCableSymbols()
        {
            // Errors during the scan are swallowed, and whatever the cache holds is returned.
            try
            {
                if (Cache == null)
                {
                    Initialize();
                }
                // Once built, the dictionary is reused for every later call on the same cache,
                // even if it is empty.
                if (Cache.CableSymbols != null)
                {
                    return Cache.CableSymbols;
                }

                // The empty dictionary is stored on the cache before it is filled. An exception
                // part way through therefore leaves a partial dictionary, which later calls return
                // as it is.
                Cache.CableSymbols = new Dictionary<long, FTComponent>();
                List<FTCircuit> circuits = new List<FTCircuit>();
                // A project scopes the scan to all of its circuits. Only without a project is the
                // parent circuit used alone; with neither, the dictionary stays empty.
                if (ParentProject != null)
                {
                    circuits.AddRange(ParentProject.GetAllCircuits());
                }
                else if (ParentCircuit != null)
                {
                    circuits.Add(ParentCircuit);
                }

                foreach (FTCircuit circuit in circuits)
                {
                    foreach (var item in circuit.GetComponentsByType(ComponentKinds.CableSymbols))
                    {
                        // Add throws on a repeated ID, which ends the scan through the catch
                        // below.
                        Cache.CableSymbols.Add((item as FTComponent).ID, item as FTComponent);
                    }
                }
            }
            catch (Exception)
            {
            }
            return Cache.CableSymbols;
        }

        /// <summary>
        /// Get all cable maps for the cable wires
        /// </summary>
        /// <returns></returns>
        protected Dictionary<long, FTComponent> GetAllCableMaps()
        {
            try
            {
                if (Cache == null)
                {
                    Initialize();
                }
                // Uses the same build-once caching as GetAllCableSymbols, kept in Cache.CableMaps
                // and also filled in place.
                if (Cache.CableMaps != null)
                {
                    return Cache.CableMaps;
                }

                Cache.CableMaps = new Dictionary<long, FTComponent>();
                List<FTCircuit> circuits = new List<FTCircuit>();
                if (ParentProject != null)
                {
                    circuits.AddRange(ParentProject.GetAllCircuits());
                }
                else if (ParentCircuit != null)
                {
                    circuits.Add(ParentCircuit);
                }

                foreach (FTCircuit circuit in circuits)
                {
                    foreach (var componentAsObject in circuit.Components)
                    {
                        FTComponent component = componentAsObject as FTComponent;

                        // Only tables qualify. A table counts as a cable map if its FlexList
                        // selection includes the Cable class, or if its text box has _f3693_ set.
                        if (component.ClassType == GalriVia.FTObject.ObjectType.Table)
                        {
                            if (HasGraphPropsTextBoxCode(component))
                            {
                                IList<string> objectClasses = component.GraphProps.text_box.FlexList.definition.ObjectSelection.GetDistinctListOfObjectClasses();
                                if (objectClasses != null && objectClasses.Contains(DefaultObjectClasses.Cable.Name))
                                {
                                    // Add throws if a table with this ID was already stored from
                                    // another circuit, which ends the scan through the catch.
                                    Cache.CableMaps.Add(component.ID, component);
                                }
                            }

                            // A table that meets both tests is stored once under its ID.
                            if (HasGraphPropsTextBoxCableMap(component))
                            {
                                Cache.CableMaps[component.ID] = component;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return Cache.CableMaps;
        }

        /// <summary>
        /// Checks if a component has GraphProps text_box that can be used for cable map evaluation using FlexListCode 
        /// </summary>
        private bool HasGraphPropsTextBoxCode(FTComponent component)
        {
            // Walks the chain GraphProps, text_box, FlexList, definition and ObjectSelection, and
            // returns false at the first null, so callers may then dereference the whole chain.
            if (component == null)
            {
                return false;
            }
            if (component.GraphProps == null)
            {
                return false;
            }
            if (component.GraphProps.text_box == null)
            {
                return false;
            }
            if (component.GraphProps.text_box.FlexList == null)
            {
                return false;
            }
            if (component.GraphProps.text_box.FlexList.definition == null)
            {
                return false;
            }
            if (component.GraphProps.text_box.FlexList.definition.ObjectSelection == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks if a component has GraphProps text_box that can be used for cable map evaluation using FTCableMap
        /// </summary>
        private bool HasGraphPropsTextBoxCableMap(FTComponent component)
        {
            // True only when the text box exists and its _f3693_ flag is set.
            if (component == null)
            {
                return false;
            }
            if (component.GraphProps == null)
            {
                return false;
            }
            if (component.GraphProps.text_box == null)
            {
                return false;
            }
            if (!component.GraphProps.text_box._f3693_)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check if a compoent is part of a cable map
        /// </summary>
        /// <param name="cableMap"></param>
        /// <param name="designation"></param>
        /// <returns></returns>
        private bool CableMapContainsCable(FTComponent cableMap, string designation)
        {
            // A null GraphProps or text box makes the else branch throw, and the catch turns that
            // into false.
            try
            {
                // A map with a complete FlexList selection chain is tested only through its
                // selection paths. The CableMap text is checked only when that chain is
                // incomplete.
                if (HasGraphPropsTextBoxCode(cableMap))
                {
                    foreach (FlexListObjectSelection item in cableMap.GraphProps.text_box.FlexList.definition.ObjectSelection)
                    {
                        // Matches when any path condition is on the Designation property with a
                        // string value equal to the designation. Both comparisons are ordinal and
                        // case-sensitive.
                        if (item.GetPaths(null, null).Any(p => string.Equals(p.Condition.Property, Properties.Designation.Name, StringComparison.Ordinal) && string.Equals(p.Condition.StringValue, designation, StringComparison.Ordinal)))
                        {
                            return true;
                        }
                    }
                }
                else if (cableMap.GraphProps.text_box.CableMap != null)
                {
                    // Here the whole CableMap text must equal the designation exactly, including
                    // case.
                    if (string.Equals(cableMap.GraphProps.text_box.CableMap.text, designation, StringComparison.Ordinal))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
