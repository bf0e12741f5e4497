/*
 * Presents an electrical line to the flex list, adding its cable bundle, its wiring text and its
 * wire-list flag to the properties of the base line adapter. Source and target connectors are
 * resolved lazily and only once each. When the wire carries a positive ID they are looked up in
 * the connector table held by the EvaluationCache; otherwise they are found by following the
 * line's connector chain. The Cable and Wiring properties scan one dictionary of cable bundles and
 * cable symbols, which is built on first use and stored in the same cache, so every adapter
 * sharing that cache reuses it.
 */
using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;
using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    //This adapter is only for instances of electrical line
    public class LineToFlexListAdapter : FTLineToFlexListAdapter
    {
        #region Properties
        public override FlexListObjectClass ObjectClass { get { return FlexListAdapterBase.DefaultObjectClasses.ElectricalLine; } }
        /// <summary>
        /// The result is cached through m_SourceConnectorSearched, which is set even when nothing
        /// is found, so later reads return a null source without searching again.
        /// </summary>
        public override GalriVia.FTConnector SourceConnector
        {
            get
            {
                if (!m_SourceConnectorSearched)
                {
                    // A positive _f110e_ on _f34fe_ selects the ID lookup; a zero, negative or
                    // missing value uses the connector chain instead.
                    if (Line.Wire != null && Line.Wire._f34fe_ != null && Line.Wire._f34fe_._f110e_ > 0)
                    {
                        // Initialize runs first when no cache is present, because the lookup below
                        // reads from Cache.
                        if (Cache == null) { Initialize(); }

                        Dictionary<long, Tuple<FTConnector, FTCircuit>> allCon = Cache.GetAllConnectors(ParentProject, ParentCircuit);
                        Tuple<FTConnector, FTCircuit> sourceCon;
                        // An ID that is absent from the table leaves m_SourceConnector unchanged.
                        if (allCon != null && allCon.TryGetValue(Line.Wire._f34fe_._f110e_, out sourceCon))
                        {
                            m_SourceConnector = sourceCon.Item1;
                        }
                    }
                    else
                    {
                        // With _f28fd_ set, the source is searched from Line.connector.connection
                        // and the target from Line.connector; without it the two ends swap, and a
                        // null Wire counts as not set.
                        bool hasArrow = Line.Wire != null ? Line.Wire._f28fd_ : false;
                        m_SourceConnector = FindRealTargetConnector(hasArrow ? Line.connector.connection : Line.connector, null);
                    }
                    m_SourceConnectorSearched = true;
                }

                return m_SourceConnector;
            }
        }

        /// <summary>
        /// Mirrors SourceConnector, using _f34ff_ and m_TargetConnectorSearched, with the connector
        /// ends reversed.
        /// </summary>
        public override GalriVia.FTConnector TargetConnector
        {
            get
            {
                if (!m_TargetConnectorSearched)
                {
                    if (Line.Wire != null && Line.Wire._f34ff_ != null && Line.Wire._f34ff_._f110e_ > 0)
                    {
                        if (Cache == null) { Initialize(); }

                        Dictionary<long, Tuple<FTConnector, FTCircuit>> allCon = Cache.GetAllConnectors(ParentProject, ParentCircuit);
                        Tuple<FTConnector, FTCircuit> targetCon;
                        if (allCon != null && allCon.TryGetValue(Line.Wire._f34ff_._f110e_, out targetCon))
                        {
                            m_TargetConnector = targetCon.Item1;
                        }
                    }
                    else
                    {
                        bool hasArrow = Line.Wire != null ? Line.Wire._f28fd_ : false;
                        m_TargetConnector = FindRealTargetConnector(hasArrow ? Line.connector : Line.connector.connection, null);
                    }
                    m_TargetConnectorSearched = true;
                }

                return m_TargetConnector;
            }
        }

        #endregion

        #region Constructor

        public LineToFlexListAdapter(GalriVia.FTProject parentProject, GalriVia.FTCircuit parentCircuit, GalriVia.FTLine line, EvaluationCache cache) : base(parentProject, parentCircuit, line, cache)
        { }

        #endregion

        #region Code

        /// <summary>
        /// Line-specific names are tested first: DisplayInWireList, then Cable, then Wiring, each
        /// by case-insensitive prefix. A Cable request with no matching bundle falls through to the
        /// Wiring test and then to the base adapter, and any exception ends in PropertyNotFound.
        /// </summary>
        public override IPropertyValue GetPropertyValue(string name, string dkiLanguage)
        {
            try
            {
                name = FlexListAdapterBase.NormalizePropertyName(name);
                if (String.IsNullOrEmpty(name))
                {
                    return FlexListPropertyValue.Empty;
                }

                if (Line == null)
                {
                    return FlexListPropertyValue.PropertyNotFound;
                }
                else if (name.StartsWith(FlexListAdapterBase.Properties.DisplayInWireList.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return FlexListPropertyValue.Create(Line.display_in_tube_or_wiring_lists, Line.ID);
                }
                else if (name.StartsWith(FlexListAdapterBase.Properties.Cable.Name, StringComparison.OrdinalIgnoreCase) && Line != null)
                {
                    // Bundles are the entries that have _e16b_ cables. Each listed cable Id is
                    // looked up in the same dictionary to reach its cable symbol, and that
                    // symbol's wire entries are compared with Line.ID. The first bundle whose
                    // symbol lists this line wins.
                    Dictionary<long, FTComponent> allCableBundlesAndCableSymbols = GetAllCableBundlesAndCableSymbols();
                    if (allCableBundlesAndCableSymbols != null)
                    {
                        foreach (KeyValuePair<long, FTComponent> kvp in allCableBundlesAndCableSymbols)
                        {
                            FTComponent cableBundle = kvp.Value;
                            if (cableBundle._e16b_ != null && cableBundle._e16b_.cables != null)
                            {
                                foreach (FTComponent.HarnessInfo.HarnessCable cable in cableBundle._e16b_.cables)
                                {
                                    FTComponent cableSymbol;
                                    if (allCableBundlesAndCableSymbols.TryGetValue(cable.Id, out cableSymbol) && cableSymbol.Cable != null && cableSymbol.Cable.wires != null)
                                    {
                                        foreach (FTComponent.CableInfo.CableWireEntry wire in cableSymbol.Cable.wires)
                                        {
                                            if (wire.Id == Line.ID)
                                            {
                                                // This cable symbol is associated with this line.

                                                // Should the root cable object be returned or the properties of this cable symbol?
                                                if (name.Length == FlexListAdapterBase.Properties.Cable.Name.Length)
                                                {
                                                    // An exact name, whose length equals that of the
                                                    // Cable prefix, yields the bundle's designation with
                                                    // the bundle's ID.
                                                    return FlexListPropertyValue.Create(cableBundle.designation, cableBundle.ID);
                                                }

                                                // Return the cable properties
                                                string subName = name.Substring(FlexListAdapterBase.Properties.Cable.Name.Length);
                                                // Longer names go to a cable adapter on the bundle
                                                // with the prefix removed; for example, the Cable
                                                // name followed by X asks the cable adapter for X.
                                                CableToFlexListAdapter cableAdapter = new CableToFlexListAdapter(ParentProject, ParentCircuit, cableBundle, Cache);
                                                return cableAdapter.GetPropertyValue(subName, dkiLanguage);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (name.StartsWith(FlexListAdapterBase.Properties.Wiring.Name, StringComparison.OrdinalIgnoreCase) && Line != null)
                {
                    Dictionary<long, FTComponent> allCableBundlesAndCableSymbols = GetAllCableBundlesAndCableSymbols();
                    if (allCableBundlesAndCableSymbols != null)
                    {
                        foreach (KeyValuePair<long, FTComponent> kvp in allCableBundlesAndCableSymbols)
                        {
                            FTComponent cableSymbol = kvp.Value;
                            // Wiring considers only unbundled cable symbols: entries with no
                            // _e16b_, with a Cable, and with IsBundled false. The first of these
                            // whose wires contain Line.ID gives its Cable.Text with the symbol's
                            // ID.
                            if (cableSymbol._e16b_ == null && cableSymbol.Cable != null && !cableSymbol.Cable.IsBundled)
                            {
                                foreach (FTComponent.CableInfo.CableWireEntry wire in cableSymbol.Cable.wires)
                                {
                                    if (wire.Id == Line.ID)
                                    {
                                        return FlexListPropertyValue.Create(cableSymbol.Cable.Text, cableSymbol.ID);
                                    }
                                }
                            }
                        }
                    }
                }

                return base.GetPropertyValue(name, dkiLanguage);
            }
            catch (Exception)
            { }

            return FlexListPropertyValue.PropertyNotFound;
        }
        /// <summary>
        /// Yields the base line properties first, then the three properties handled here.
        /// </summary>
        public override IEnumerable<FlexListProperty> GetSupportedProperties()
        {
            foreach (FlexListProperty proparty in base.GetSupportedProperties())
                yield return proparty;

            yield return FlexListAdapterBase.Properties.Cable;
            yield return FlexListAdapterBase.Properties.Wiring;
            yield return FlexListAdapterBase.Properties.DisplayInWireList;
        }

        /// <summary>
        /// The dictionary is built once per cache. It is stored in Cache before it is filled, so
        /// later calls from any adapter sharing the cache return it directly. It covers every
        /// circuit of the project, or only the parent circuit when there is no project, and it
        /// stays empty when neither is set.
        /// </summary>
        protected Dictionary<long, FTComponent> GetAllCableBundlesAndCableSymbols()
        {
            try
            {
                if (Cache == null)
                    Initialize();

                if (Cache.CableBundlesAndCableSymbols != null)
                    return Cache.CableBundlesAndCableSymbols;
                else
                {
                    Cache.CableBundlesAndCableSymbols = new Dictionary<long, FTComponent>();
                    List<FTCircuit> sheets = new List<FTCircuit>();

                    if (ParentProject != null)
                    {
                        sheets.AddRange(ParentProject.GetAllCircuits());
                    }
                    else if (ParentCircuit != null)
                    {
                        sheets.Add(this.ParentCircuit);
                    }

                    foreach (FTCircuit circuit in sheets)
                    {
                        // Entries are keyed by component ID. A duplicate ID makes Add throw; the
                        // catch then ends the loop, and the partly filled dictionary stays in
                        // Cache and is returned from then on.
                        foreach (FTComponent cableBundle in circuit.GetComponentsByType(ComponentKinds.CableBundles | ComponentKinds.CableSymbols))
                        {
                            Cache.CableBundlesAndCableSymbols.Add(cableBundle.ID, cableBundle);
                        }
                    }
                }
            }
            catch (Exception)
            { }
            // The cached dictionary is returned even after an exception, and the callers above
            // check it for null before scanning.
            return Cache.CableBundlesAndCableSymbols;
        }

        #endregion
    }
}
