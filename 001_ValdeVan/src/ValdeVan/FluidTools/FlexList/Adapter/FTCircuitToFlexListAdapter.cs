/*
 * Exposes one GalriVia circuit as a FlexList object of the Page class. It answers property queries
 * about the circuit and lists child objects of a requested class by wrapping the circuit's
 * components and lines in matching adapter types. Every child adapter gets the same ParentProject
 * and Cache, so values memoized on the cache are shared between this page and the objects built
 * from it. These include the global object map and the set of main components already yielded.
 * When a project is known, terminal strips and cables are collected across the whole project
 * instead of from this page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValdeVan.FluidTools.FlexList.Base;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    /// <summary>
    /// Page-level adapter for a single circuit; child adapters are created on demand during
    /// enumeration and are not stored on this object.
    /// </summary>
    public class FTCircuitToFlexListAdapter : FlexListAdapterBase
    {
        #region >--- Properties ---

        /// <summary>
        /// Reports the Page class, which GetAllSubObjectsOf also matches to return this adapter
        /// itself.
        /// </summary>
        public override FlexListObjectClass ObjectClass
        {
            get { return DefaultObjectClasses.Page; }
        }
        /// <summary>
        /// Returns the circuit stored by the constructor, so callers working through the FlexList
        /// interface can reach the underlying GalriVia object.
        /// </summary>
        public override object WrappedObject
        {
            get { return Circuit; }
        }

        /// <summary>
        /// Set only by the constructor and may be null; in that case property lookups return
        /// PropertyNotFound and enumeration yields nothing.
        /// </summary>
        public GalriVia.FTCircuit Circuit { get; private set; }

        #endregion

        #region >--- Constructor ---


        /// <summary>
        /// Stores the arguments without checks; parentProject and cache may be null, and several
        /// methods below test for that before use.
        /// </summary>
        public FTCircuitToFlexListAdapter(GalriVia.FTProject parentProject, GalriVia.FTCircuit circuit, EvaluationCache cache)
        {
            Circuit = circuit;
            ParentProject = parentProject;
            Cache = cache;
        }

        #endregion

        #region >--- Public methods ---

        /// <summary>
        /// Resolves a property through a chain of case-insensitive prefix tests on the normalized
        /// name, so the first branch whose property name starts the given name wins and the order
        /// of branches decides overlaps. Values are tagged with the circuit ID, except the parent
        /// description, which carries the tree node's ID. Any exception raised while reading the
        /// circuit is swallowed and ends as PropertyNotFound, the same result as an unknown name;
        /// dkiLanguage is not used.
        /// </summary>
        public override IPropertyValue GetPropertyValue(string propertyName, string dkiLanguage)
        {
            try
            {
                propertyName = NormalizePropertyName(propertyName);
                // An empty name after normalizing yields Empty rather than PropertyNotFound, and
                // this is checked before the null circuit test.
                if (String.IsNullOrEmpty(propertyName))
                    return FlexListPropertyValue.Empty;
                if (Circuit == null) return FlexListPropertyValue.PropertyNotFound;

                if (propertyName.StartsWith(Properties.Description.Name, StringComparison.OrdinalIgnoreCase))
                    return FlexListPropertyValue.Create(Circuit.description, Circuit.ID);
                if (propertyName.StartsWith(Properties.Number.Name, StringComparison.OrdinalIgnoreCase))
                    return FlexListPropertyValue.Create(Circuit._f2e30_, Circuit.ID);
                if (propertyName.StartsWith(Properties.IsVirtualPage.Name, StringComparison.OrdinalIgnoreCase))
                    return FlexListPropertyValue.Create(Circuit._f2db1_, Circuit.ID);
                if (propertyName.StartsWith(Properties.UserAttribute.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // GetAttributeName derives the attribute key from the full property name; a
                    // missing attribute value becomes an empty string rather than
                    // PropertyNotFound.
                    string attributeName = GetAttributeName(propertyName);
                    return FlexListPropertyValue.Create(Circuit.GetAttributeValue(attributeName) ?? "", Circuit.ID);
                }
                if (propertyName.StartsWith(Properties.FullDescription.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // Joins _f2e30_ and description with one space only when both are non-empty,
                    // so "A1" and "Pump" give "A1 Pump", while "A1" and "" give "A1" with no
                    // trailing space.
                    string description = Circuit._f2e30_;
                    if (!String.IsNullOrEmpty(Circuit._f2e30_) && !String.IsNullOrEmpty(Circuit.description))
                        description += " ";
                    description += Circuit.description;

                    return FlexListPropertyValue.Create(description, Circuit.ID);
                }
                if (propertyName.StartsWith(Properties.Installation.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // The installation, location and circuit lookups each need the project and
                    // receive ParentProject even when it is null.
                    return FlexListPropertyValue.Create(Circuit.GetComponentFunction(ParentProject), Circuit.ID);
                }
                if (propertyName.StartsWith(Properties.Location.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return FlexListPropertyValue.Create(Circuit.GetComponentLocation(ParentProject), Circuit.ID);
                }
                if (propertyName.StartsWith(Properties.Circuit.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return FlexListPropertyValue.Create(Circuit.GetComponentArticleID(ParentProject), Circuit.ID);
                }
                if (propertyName.StartsWith(Properties.ParentDescription.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // The parent description is the text from the parent node in the tree where we can find the circuit
                    if (ParentProject == null) return FlexListPropertyValue.Empty;
                    // Searches the project tree for the node holding this circuit; if none is
                    // found the branch falls through and the method returns PropertyNotFound.
                    GalriVia.FTTreeNode parentNode = ParentProject.FindNodeOfCircuit(Circuit);
                    if (parentNode != null)
                        return FlexListPropertyValue.Create(parentNode.text, parentNode.ID);
                }
            }
            catch (Exception)
            { }
            return FlexListPropertyValue.PropertyNotFound;
        }

        /// <summary>
        /// Yields six fixed properties first, then one dynamic UserAttribute property per remaining
        /// user attribute; as an iterator, the attributes are read only when the caller enumerates.
        /// </summary>
        public override IEnumerable<FlexListProperty> GetSupportedProperties()
        {
            yield return Properties.Description;
            yield return Properties.Number;
            yield return Properties.Installation;
            yield return Properties.Location;
            yield return Properties.Circuit;
            yield return Properties.ParentDescription;
            if (Circuit != null && Circuit.UserAttributes != null)
            {
                foreach (GalriVia.FTComponent.ComponentAttribute attr in Circuit.UserAttributes)
                {
                    // IsInternalAttribute decides from the attribute's name and comment whether to
                    // hide it; the third argument is passed as false.
                    if (IsInternalAttribute(attr.name, attr.comment, false)) continue;
                    // The dynamic property is keyed by the attribute's id, falling back to its
                    // name when the id is null.
                    yield return CreateDynamicProperty(Properties.UserAttribute, attr.id ?? attr.name);
                }
            }
        }

        // parameter ClassParam examples:
        // MainComponents:  "MainComponents=MainComponent"
        // SubComponents: "MainComponents=SubComponent", "MainComponents=MainComponent:SubComponents=SubComponent"
        // Interruptions:"MainComponents=Page:Interruptions=Interruption" 
        // CrossReferences:"MainComponents=Page:CrossReferences=CrossReference" 
        // All TerminalStrips: "TerminalStrips=TerminalStrip" (returns nested in subcontainers terminal strips if on a cicruit on multiple pages)
        // Specific TerminalStrip: "TerminalStrips=TerminalStrip[017689]" (returns nested in subcontainers terminal strips if on a cicruit on multiple pages)
        // TerminalStrips in subcontainers: "TerminalStrips=TerminalStrip[017689]:SubComponents=* " (is not supported)
        // Terminals: "MainComponents=MainComponent:SubComponents=SubComponent:Terminals=Terminal"
        // ElectricalLines: "MainComponents=MainComponent:SecondarySymbols=*:Lines=ElectricalLine"
        public override IEnumerable<IFlexListObject> GetAllSubObjectsOf(FlexListSelectParameter selectParam)
        {
            // Nothing is yielded for a null circuit, a null parameter, an empty class name or a
            // class name that no branch below matches; each branch ends in yield break, so at most
            // one runs.
            if (Circuit == null) yield break;
            if (selectParam == null) yield break;
            if (String.IsNullOrEmpty(selectParam.ObjectClass)) yield break;

            // Asking a page for pages returns only the page itself, before any layer list is
            // computed.
            if (selectParam.ObjectClass.Equals(DefaultObjectClasses.Page.Name, StringComparison.OrdinalIgnoreCase))
            {
                yield return this;
                yield break;
            }
            // Computed once per enumeration and used by most branches; a null list turns layer
            // filtering off, and items without GraphProps are never skipped.
            List<int> drawingLayersToExclude = GetListOfDrawingLayersToExclude(Circuit);

            if (selectParam.ObjectClass.Equals(DefaultObjectClasses.MainComponent.Name, StringComparison.OrdinalIgnoreCase))
            {
                foreach (GalriVia.FTComponent mainComp in Circuit.GetComponentsByType(GalriVia.ComponentKinds.MainComponents))
                {
                    if (drawingLayersToExclude != null && mainComp.GraphProps != null && drawingLayersToExclude.Contains(mainComp.GraphProps.layer)) // Skip if on excluded drawing layer
                        continue;

                    // Local main components are wrapped together with this circuit, whereas the
                    // global ones added below get a null circuit.
                    yield return new MainComponentToFlexListAdapter(ParentProject, Circuit, mainComp, Cache);
                }

                // Global objects are added after all local main components, and only when the
                // caller has not excluded them and has set a non-empty CircuitIDs filter.
                if (selectParam.ExcludeGlobalObjects)
                    yield break;

                // Also add global objects
                if (selectParam.CircuitIDs != null && selectParam.CircuitIDs.Count > 0) // Only do this if a page filter is set
                {
                    // The map is built once and memoized on Cache, so other pages sharing the
                    // cache reuse it; it is keyed by circuit ID, so this page only sees components
                    // reached from its own sub components.
                    Dictionary<long, List<GalriVia.FTComponent>> allGlobalObjects = DetermineAllGlobalObjectsThatHaveSubSymbolsOnPages();
                    if (allGlobalObjects == null || allGlobalObjects.Count == 0)
                        yield break;

                    List<GalriVia.FTComponent> objectsInCircuitOrderOfSource;
                    // A page with no entry in the map simply ends the enumeration after its local
                    // components.
                    if (!allGlobalObjects.TryGetValue(Circuit.ID, out objectsInCircuitOrderOfSource))
                        yield break;

                    foreach (GalriVia.FTComponent mainComp in objectsInCircuitOrderOfSource)
                    {
                        if (Cache == null) Initialize();
                        if (Cache.MainComponentsList == null)
                            Cache.MainComponentsList = new List<long>();
                        // MainComponentsList lives on the shared cache, so a global component
                        // reached from several pages is yielded only by the first page enumerated;
                        // if component 42 is reached from pages 1 and 2 and page 1 runs first,
                        // only page 1 returns it.
                        if (Cache.MainComponentsList.Contains(mainComp.ID))
                            continue;

                        Cache.MainComponentsList.Add(mainComp.ID);
                        // Built with a null circuit, since the component itself is not placed on
                        // this page.
                        MainComponentToFlexListAdapter nextGlobalObject = new MainComponentToFlexListAdapter(ParentProject, null, mainComp, Cache);
                        yield return nextGlobalObject;
                    }
                }
                yield break;
            }

            // Sub-components

            if (selectParam.ObjectClass.Equals(DefaultObjectClasses.SubComponent.Name, StringComparison.OrdinalIgnoreCase))
            {
                // Sub components, secondary symbols, interruptions and cross references follow one
                // pattern: take the circuit's components of that kind, drop those on an excluded
                // layer and wrap each in its matching adapter.
                foreach (GalriVia.FTComponent subComp in Circuit.GetComponentsByType(GalriVia.ComponentKinds.SubComponents))
                {
                    if (drawingLayersToExclude != null && subComp.GraphProps != null && drawingLayersToExclude.Contains(subComp.GraphProps.layer)) // Skip if on excluded drawing layer
                        continue;

                    yield return new SubComponentToFlexListAdapter(ParentProject, Circuit, subComp, Cache);
                }
                yield break;
            }

            // Secondary symbols

            if (selectParam.ObjectClass.Equals(FlexListAdapterBase.DefaultObjectClasses.SecondarySymbol.Name, StringComparison.OrdinalIgnoreCase))
            {
                foreach (GalriVia.FTComponent secondarySymbol in Circuit.GetComponentsByType(GalriVia.ComponentKinds.SecondarySymbols))
                {
                    if (drawingLayersToExclude != null && secondarySymbol.GraphProps != null && drawingLayersToExclude.Contains(secondarySymbol.GraphProps.layer)) // Skip if on excluded drawing layer
                        continue;

                    yield return new SecondarySymbolToFlexListAdapter(ParentProject, Circuit, secondarySymbol, Cache);
                }
                yield break;
            }

            // Connectors

            if (selectParam.ObjectClass.Equals(FlexListAdapterBase.DefaultObjectClasses.Connector.Name, StringComparison.OrdinalIgnoreCase))
            {
                // Connectors are not taken by component kind: every component of the circuit,
                // whatever its kind, is wrapped in a generic ComponentToFlexListAdapter, and its
                // results are passed through.
                foreach (GalriVia.FTComponent mainComp in Circuit.Components)
                {
                    if (drawingLayersToExclude != null && mainComp.GraphProps != null && drawingLayersToExclude.Contains(mainComp.GraphProps.layer)) // Skip if on excluded drawing layer
                        continue;

                    ComponentToFlexListAdapter mainCompFlex = new ComponentToFlexListAdapter(ParentProject, Circuit, mainComp, Cache);
                    // The same selectParam is forwarded, so the component adapter decides what
                    // counts as a connector.
                    foreach (IFlexListObject obj in mainCompFlex.GetAllSubObjectsOf(selectParam))
                    {
                        yield return obj;
                    }
                }
                yield break;
            }

            // Interruptions

            if (selectParam.ObjectClass.Equals(FlexListAdapterBase.DefaultObjectClasses.Interruption.Name, StringComparison.OrdinalIgnoreCase))
            {
                foreach (GalriVia.FTComponent interruption in Circuit.GetComponentsByType(GalriVia.ComponentKinds.Interruptions))
                {
                    if (drawingLayersToExclude != null && interruption.GraphProps != null && drawingLayersToExclude.Contains(interruption.GraphProps.layer)) // Skip if on excluded drawing layer
                        continue;

                    yield return new InterruptionToFlexListAdapter(ParentProject, Circuit, interruption, Cache);
                }
                yield break;
            }

            // Cross References

            if (selectParam.ObjectClass.Equals(FlexListAdapterBase.DefaultObjectClasses.CrossReference.Name, StringComparison.OrdinalIgnoreCase))
            {
                foreach (GalriVia.FTComponent crossReference in Circuit.GetComponentsByType(GalriVia.ComponentKinds.CrossReferences))
                {
                    if (drawingLayersToExclude != null && crossReference.GraphProps != null && drawingLayersToExclude.Contains(crossReference.GraphProps.layer)) // Skip if on excluded drawing layer
                        continue;

                    yield return new CrossReferenceToFlexListAdapter(ParentProject, Circuit, crossReference, Cache);
                }
                yield break;
            }

            // Terminal Strips

            if (selectParam.ObjectClass.Equals(FlexListAdapterBase.DefaultObjectClasses.TerminalStrip.Name, StringComparison.OrdinalIgnoreCase))
            {
                // If we can add objects from other pages we add based on all terminal strips in the project
                if (ParentProject != null)
                {
                    // The project adapter receives the same selectParam and Cache, so the result
                    // covers the whole project and not only this page.
                    FTProjectToFlexListAdapter projectAdapter = new FTProjectToFlexListAdapter(ParentProject, Cache);
                    foreach (IFlexListObject obj in projectAdapter.GetAllSubObjectsOf(selectParam))
                    {
                        yield return obj;
                    }
                }
                else // No project, there we can only add the ones on the current page
                {
                    // Without a project, only components of kind _f122c_ on this circuit are
                    // wrapped as terminal strips.
                    foreach (GalriVia.FTComponent terminalStrip in Circuit.GetComponentsByType(GalriVia.ComponentKinds._f122c_))
                    {
                        yield return new TerminalStripToFlexListAdapter(ParentProject, Circuit, terminalStrip, Cache);
                    }
                }
                yield break;
            }

            // Terminals

            if (selectParam.ObjectClass.Equals(DefaultObjectClasses.Terminal.Name, StringComparison.OrdinalIgnoreCase))
            {
                foreach (GalriVia.FTComponent terminal in Circuit.GetComponentsByType(GalriVia.ComponentKinds.Terminals))
                {
                    if (drawingLayersToExclude != null && terminal.GraphProps != null && drawingLayersToExclude.Contains(terminal.GraphProps.layer)) // Skip if on excluded drawing layer
                        continue;

                    // Terminals are wrapped with this circuit; the third and fifth constructor
                    // arguments are passed as null and 0.
                    yield return new TerminalToFlexListAdapter(ParentProject, Circuit, null, terminal, 0, Cache);
                }
                yield break;
            }

            // Cables

            if (selectParam.ObjectClass.Equals(DefaultObjectClasses.Cable.Name, StringComparison.OrdinalIgnoreCase))
            {
                // If we can add objects from other pages we add based on all cables in the project
                if (ParentProject != null)
                {
                    // As with terminal strips, the project adapter lists cables for the whole
                    // project, using the same selectParam and Cache.
                    FTProjectToFlexListAdapter projectAdapter = new FTProjectToFlexListAdapter(ParentProject, Cache);
                    foreach (IFlexListObject obj in projectAdapter.GetAllSubObjectsOf(selectParam))
                    {
                        yield return obj;
                    }
                }
                else // No project, there we can only add the ones on the current page
                {
                    // Without a project, cable bundles on this page become cable adapters after
                    // the layer filter.
                    foreach (GalriVia.FTComponent bundle in Circuit.GetComponentsByType(GalriVia.ComponentKinds.CableBundles))
                    {
                        if (drawingLayersToExclude != null && bundle.GraphProps != null && drawingLayersToExclude.Contains(bundle.GraphProps.layer)) // Skip if on excluded drawing layer
                            continue;

                        yield return new CableToFlexListAdapter(ParentProject, Circuit, bundle, Cache);
                    }
                }
                yield break;
            }

            // Each flag records whether the requested class is that line type; the shared branch
            // runs when any of them is set.
            bool addPneumaticLines = selectParam.ObjectClass.Equals(DefaultObjectClasses.PneumaticLine.Name, StringComparison.OrdinalIgnoreCase);
            bool addHydraulicLines = selectParam.ObjectClass.Equals(DefaultObjectClasses.HydraulicLine.Name, StringComparison.OrdinalIgnoreCase);
            bool addElectricalLines = selectParam.ObjectClass.Equals(DefaultObjectClasses.ElectricalLine.Name, StringComparison.OrdinalIgnoreCase);
            if (addPneumaticLines || addHydraulicLines || addElectricalLines)
            {
                // Do not add the same line twice (for instance a line in a mutli-connection symbol, there can be a line between 
                // three or more terminals)
                Dictionary<Int64, GalriVia.FTLine> addedLines = new Dictionary<long, GalriVia.FTLine>();

                // Redundancy of main and sub components is handled inside GetAllLines, there we are not interested in those
                List<GalriVia.FTLine> allLines = new List<GalriVia.FTLine>();
                // The same allLines list is passed to GetAllLines for every component; addedLines
                // then keys results by line ID, so a line returned for several components is kept
                // once, and only lines of the requested type are stored.
                foreach (GalriVia.FTComponent comp in Circuit.Components)
                {
                    foreach (GalriVia.FTLine line in comp.GetAllLines(allLines))
                    {
                        if (!addedLines.ContainsKey(line.ID))
                        {
                            if (addPneumaticLines && line.IsPneumatic)
                                addedLines.Add(line.ID, line);
                            if (addHydraulicLines && line.IsHydraulic)
                                addedLines.Add(line.ID, line);
                            if (addElectricalLines && line.IsElectric)
                                addedLines.Add(line.ID, line);
                        }
                    }
                }
                // Layer filtering runs after deduplication, and the line type tests choose which
                // adapter type wraps each kept line.
                foreach (GalriVia.FTLine line in addedLines.Values)
                {
                    if (drawingLayersToExclude != null && line.GraphProps != null && drawingLayersToExclude.Contains(line.GraphProps.layer)) // Skip if on excluded drawing layer
                        continue;

                    if (line.IsPneumatic)
                        yield return new PneumaticLineToFlexListAdapter(ParentProject, Circuit, line, Cache);
                    if (line.IsHydraulic)
                        yield return new HydraulicLineToFlexListAdapter(ParentProject, Circuit, line, Cache);
                    if (line.IsElectric)
                        yield return new ElectricalLineToFlexListAdapter(ParentProject, Circuit, line, Cache);
                }
                yield break;
            }

            // Conduction lines take every line regardless of type and wrap each in the generic
            // FTLineToFlexListAdapter.
            if (selectParam.ObjectClass.Equals(DefaultObjectClasses.ConductionLine.Name, StringComparison.OrdinalIgnoreCase))
            {
                // Do not add the same line twice (for instance a line in a mutli-connection symbol, thire can be a line
                // between three or more terminals
                Dictionary<Int64, GalriVia.FTLine> addedLines = new Dictionary<long, GalriVia.FTLine>();

                // Redundancy of main and sub components is handled inside GetAllLines, there we are not interested in those
                List<GalriVia.FTLine> allLines = new List<GalriVia.FTLine>();
                foreach (GalriVia.FTComponent comp in Circuit.Components)
                {
                    foreach (GalriVia.FTLine line in comp.GetAllLines(allLines))
                    {
                        // The first occurrence of each line ID is kept, so the output order
                        // follows the component order of Circuit.Components.
                        if (!addedLines.ContainsKey(line.ID))
                            addedLines.Add(line.ID, line);
                    }
                }
                foreach (GalriVia.FTLine line in addedLines.Values)
                {
                    if (drawingLayersToExclude != null && line.GraphProps != null && drawingLayersToExclude.Contains(line.GraphProps.layer)) // Skip if on excluded drawing layer
                        continue;

                    yield return new FTLineToFlexListAdapter(ParentProject, Circuit, line, Cache);
                }
                yield break;
            }
        }

        /// <summary>
        /// Advertises nine child classes in a fixed order; the list does not depend on the
        /// circuit's contents.
        /// </summary>
        public override IEnumerable<FlexListObjectClass> GetSupportedSubClasses()
        {
            yield return DefaultObjectClasses.MainComponent;
            yield return DefaultObjectClasses.SubComponent;
            yield return DefaultObjectClasses.Connector;
            yield return DefaultObjectClasses.PneumaticLine;
            yield return DefaultObjectClasses.HydraulicLine;
            yield return DefaultObjectClasses.ElectricalLine;
            yield return DefaultObjectClasses.Terminal;
            yield return DefaultObjectClasses.Interruption;
            yield return DefaultObjectClasses.CrossReference;
        }

        #endregion

        #region >--- Private methods ---

        /// <summary>
        /// Returns a dictionary where each entry is keyed with id of a circuit that has external symbol connected to it. 
        /// The value of the dictionary is a List with all the external symbols that are represented
        /// on the circuit that is referened as the key in the dictionary.
        /// Does NOT include the subcomponent in the list (the objects that are local to the page). 
        /// </summary>
        /// <returns></returns>
        protected Dictionary<long, List<GalriVia.FTComponent>> DetermineAllGlobalObjectsThatHaveSubSymbolsOnPages()
        {
            // Memoized on Cache: once GlobalObjectsThatAreRepresentedOnPages is set, later calls
            // return it unchanged, even when it ended up empty.
            try
            {
                if (Cache == null) Initialize();
                if (Cache.GlobalObjectsThatAreRepresentedOnPages != null)
                    return Cache.GlobalObjectsThatAreRepresentedOnPages;

                Cache.GlobalObjectsThatAreRepresentedOnPages = new Dictionary<long, List<GalriVia.FTComponent>>();

                // Build list with all circuits
                List<GalriVia.FTCircuit> allCircuits = new List<GalriVia.FTCircuit>();
                // Scans every circuit of the project when one is known, otherwise only
                // ParentCircuit; with neither, the result is an empty dictionary.
                if (ParentProject != null)
                    allCircuits.AddRange(ParentProject.GetAllCircuits());
                else if (ParentCircuit != null)
                    allCircuits.Add(ParentCircuit);

                // Go through each circuit while gathering the global objects
                foreach (GalriVia.FTCircuit nextCircuit in allCircuits)
                {
                    // Circuits with _f2db1_ set are skipped and never get an entry in the map.
                    if (nextCircuit._f2db1_) continue; // External symbols are not supported on virtual pages

                    List<GalriVia.FTComponent> props = new List<GalriVia.FTComponent>();
                    // Each sub component's reference chain is followed up to the first component
                    // in the global ID list; sub components that lead to none are ignored.
                    foreach (GalriVia.FTComponent subComponent in nextCircuit.GetComponentsByType(GalriVia.ComponentKinds.SubComponents))
                    {
                        GalriVia.FTComponent parentComponent = GetUpperParentComponentIfRefersToRemote(subComponent, 0);
                        if (parentComponent != null)
                        {
                            // Avoid double objects
                            bool alreadyAdded = false;
                            // Linear ID scan for duplicates; it keeps the order of first
                            // discovery, which becomes the order in which GetAllSubObjectsOf
                            // yields this page's global objects.
                            foreach (GalriVia.FTComponent addedProperty in props)
                            {
                                if (addedProperty.ID == parentComponent.ID)
                                {
                                    alreadyAdded = true;
                                    break;
                                }
                            }
                            if (alreadyAdded == false)
                            {
                                props.Add(parentComponent);
                            }
                        }
                    }
                    // Circuits without any global object are left out of the map, which is why
                    // TryGetValue in the main component branch can fail.
                    if (props.Count > 0)
                        Cache.GlobalObjectsThatAreRepresentedOnPages[nextCircuit.ID] = props;
                }
            }
            catch (Exception)
            { }

            return Cache.GlobalObjectsThatAreRepresentedOnPages;
        }

        /// <summary>
        /// Memoized like the map above: it collects the IDs of main components on the circuit
        /// returned by ParentProject._f43b6_(false). Without a project or that circuit, the cached
        /// list stays empty and is not rebuilt on later calls.
        /// </summary>
        protected List<Int64> GetReferenceListWithAllGlobalObjects()
        {
            try
            {
                if (Cache == null) Initialize();
                if (Cache.GlobalObjects != null)
                    return Cache.GlobalObjects;

                Cache.GlobalObjects = new List<Int64>();
                if (ParentProject != null)
                {
                    GalriVia.FTCircuit extSymbolsPage = ParentProject._f43b6_(false);
                    if (extSymbolsPage != null)
                    {
                        foreach (GalriVia.FTComponent mainComp in extSymbolsPage.GetComponentsByType(GalriVia.ComponentKinds.MainComponents))
                            Cache.GlobalObjects.Add(mainComp.ID);
                    }
                }
            }
            catch (Exception)
            { }
            return Cache.GlobalObjects;
        }

        /// <summary>
        /// Follows the _f34d7_ reference from component to component via
        /// ParentProject.FindComponent until it reaches one whose ID is in the global list, and
        /// returns that one. It returns null when the component is null, when _f34d7_ is null, when
        /// _f39ce_ is false or _f14d8_ is 0, or when depth passes 7. Starting from depth 0, at most
        /// seven components are tested; a chain S to A to G with G global returns G on the third
        /// call.
        /// </summary>
        private GalriVia.FTComponent GetUpperParentComponentIfRefersToRemote(GalriVia.FTComponent component, int depth)
        {
            depth++; // Make sure we never go into an infinite loop
            if (depth > 7) return null;
            if (component == null) return null;
            
            // Membership is tested first, so a global component is returned even if it has a
            // reference of its own.
            List<Int64> remoteCompList = GetReferenceListWithAllGlobalObjects();
            if (remoteCompList != null && remoteCompList.Contains(component.ID))
                return component;
            if (component._f34d7_ == null) return null;
            if (!component._f34d7_._f39ce_) return null;
            if (component._f34d7_._f14d8_ == 0) return null;

            // Line refers to something else, find it
            GalriVia.FTCircuit oCircuit;
            // The circuit from the out argument is not used; a null result ends the walk at the
            // null check of the next call.
            GalriVia.FTComponent oParentComponent = ParentProject.FindComponent(component._f34d7_._f14d8_, out oCircuit);

            return GetUpperParentComponentIfRefersToRemote(oParentComponent, depth);
        }
        #endregion
    }
}
