/*
 * Keeps lazily built lookups for the flex list adapters: connectors and lines by ID, each paired
 * with its circuit, and a per-language part-number index over the catalog. GetAllConnectors and
 * GetAllLines fill their dictionary on the first call and return that same dictionary on every
 * later call, whatever arguments those calls pass, until Clear resets it to null. GetAllLines is
 * built on top of GetAllConnectors. Catalog lookups go through GetCatalogDataFor, which turns one
 * language's entry list into a dictionary keyed by part number the first time that language is
 * asked for.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GalriVia;
using static GalriVia.XMLInOut;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.Common;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    public class EvaluationCache
    {
        protected Dictionary<long, Tuple<FTConnector, FTCircuit>> m_Connectors;
        protected Dictionary<long, Tuple<FTLine, FTCircuit>> m_Lines;
        /// <summary>
        /// Outer key is the dkiLanguage and inner key the part number; each inner dictionary keeps
        /// the first catalog entry seen for each part number.
        /// </summary>
        protected Dictionary<string, Dictionary<string, DkiDbStruct>> m_Rehashed_ZalleviaCatalog;
        protected Dictionary<string, List<DkiDbStruct>> m_ZalleviaCatalog; //!!! may contain >1 entries for a partNo (that correspond to the very same dkiLanguage)
        /// <summary>
        /// Held only while a language's part-number dictionary is being built; the cache check in
        /// GetCatalogDataFor runs before the lock is taken.
        /// </summary>
        private object _locker = new object();

        /// <summary>
        /// A null catalog is allowed; catalog lookups then return null.
        /// </summary>
        public EvaluationCache(Dictionary<string, List<DkiDbStruct>> zalleviaCatalog)
        {
            m_ZalleviaCatalog = zalleviaCatalog;
        }

        public EvaluationCache() : this(null)
        { }

        #region Properties

        public FTCircuit ReferenceCircuit { get; set; }

        public Dictionary<long, long> PageOfCableSymbolOrTerminal { get; set; } // key == terminal.ID or cablesymbol.ID, value == pagenumber

        //! contains both page numbers of components where the component has also been placed on and the possible target pages that are designated within the lists of the component
        public Dictionary<long, List<FTComponent>> GlobalObjectsThatAreRepresentedOnPages { get; set; }
        
        public List<long> PagesContainingCableSymbols { get; set; }

        public List<long> PagesContainingInterruptions { get; set; }
        
        public Dictionary<string, List<FTComponent>> PotentialComponents { get; set; }
        /// <summary>
        /// Values pair a component with its circuit, as in SubComponents and SecondarySymbols.
        /// </summary>
        public Dictionary<long, _EvaluationCache> Terminals { get; set; }
        public Dictionary<long, FTComponent> CableSymbols { get; set; }
        public Dictionary<long, FTComponent> CableMaps { get; set; }
        public Dictionary<long, FTComponent> CableBundlesAndCableSymbols { get; set; }
        public Dictionary<long, _EvaluationCache> SubComponents { get; set; }
        public Dictionary<long, _EvaluationCache> SecondarySymbols { get; set; }

        /// <summary>
        /// Ids of the main components already listed for a page, shared across the pages.
        /// </summary>
        public List<long> MainComponentsList { get; set; }

        /// <summary>
        /// Ids of the global objects (components of hidden pages) of the project.
        /// </summary>
        public List<long> GlobalObjects { get; set; }

        /// <summary>
        /// Resolves the attribute links of text objects; without one, text objects give no value.
        /// </summary>
        public ValdeVan.Common.IReferencesResolver AttributeResolver { get; set; }

        /// <summary>
        /// Replacing the catalog leaves already built entries in m_Rehashed_ZalleviaCatalog in
        /// place, so a language looked up earlier keeps serving its earlier data.
        /// </summary>
        public Dictionary<string, List<DkiDbStruct>> ZalleviaCatalog
        {
            get
            { 
                return m_ZalleviaCatalog;
            }
            set
            {
                m_ZalleviaCatalog = value;
            }
        }

        public _Hierarchy Hierarchy { get; set; }

        #endregion //Properties



        /// <summary>
        /// Resets the derived lookups so that the next GetAllConnectors or GetAllLines call
        /// rebuilds them; the catalog, its per-language index, ReferenceCircuit, AttributeResolver
        /// and Hierarchy keep their values.
        /// </summary>
        public virtual void Clear()
        {
            m_Connectors = null;
            m_Lines = null;
            PageOfCableSymbolOrTerminal = null;
            GlobalObjectsThatAreRepresentedOnPages = null;
            PagesContainingCableSymbols = null;
            PagesContainingInterruptions = null;
            PotentialComponents = null;
            Terminals = null;
            CableSymbols = null;
            CableMaps = null;
            CableBundlesAndCableSymbols = null;
            SubComponents = null;
            SecondarySymbols = null;
            MainComponentsList = null;
            GlobalObjects = null;
        }

        /// <summary>
        /// The project takes precedence over the circuit; with both null, an empty dictionary is
        /// cached and returned.
        /// </summary>
        public virtual Dictionary<long, Tuple<FTConnector, FTCircuit>> GetAllConnectors(FTProject project, FTCircuit circuit)
        {
            try
            {
                if (m_Connectors != null)
                    return m_Connectors;

                // The field is set before it is filled, so an exception while filling, such as Add
                // meeting a connector ID already present, leaves the partly filled dictionary
                // cached and returned by this and later calls.
                m_Connectors = new Dictionary<long, Tuple<FTConnector, FTCircuit>>();

                List<FTCircuit> ciruts = new List<FTCircuit>();

                if (project != null)
                {
                    ciruts.AddRange(project.GetAllCircuits());
                }
                else if (circuit != null)
                {
                    ciruts.Add(circuit);
                }

                foreach (FTCircuit cir in ciruts)
                {
                    // One list per circuit is passed to the GetAllConnectors call of each of that
                    // circuit's components.
                    List<FTConnector> connectors = new List<FTConnector>();

                    foreach (FTComponent tmp in cir.Components)
                    {
                        foreach (FTConnector connector in tmp.GetAllConnectors(connectors))
                        {
                            m_Connectors.Add(connector.ID, new Tuple<FTConnector, FTCircuit>(connector, cir));
                        }
                    }
                }
            }
            catch (Exception ex)
            { }

            return m_Connectors;
        }

        public virtual Dictionary<long, Tuple<FTLine, FTCircuit>> GetAllLines(FTProject project, FTCircuit circuit)
        {
            try
            {
                if (m_Lines != null)
                    return m_Lines;

                m_Lines = new Dictionary<long, Tuple<FTLine, FTCircuit>>();

                // Reuses the cached connectors, so project and circuit matter here only if the
                // connectors have not been built yet.
                foreach (Tuple<FTConnector, FTCircuit> tmp in this.GetAllConnectors(project, circuit).Values)
                {
                    if ((tmp.Item1.line != null) && (m_Lines.ContainsKey(tmp.Item1.line.ID) == false))
                    {
                        m_Lines.Add(tmp.Item1.line.ID, new Tuple<FTLine, FTCircuit>(tmp.Item1.line, tmp.Item2));
                    }
                }
            }
            catch (Exception ex)
            { }

            return m_Lines;
        }

        //! return null if there is no Zallevia catalog partNo-data mapping available
        public virtual string GetAttributeValueFromZalleviaCatalog(string attributeName, string partNumber, string dkiLanguage)
        {
            try
            {
                if (ZalleviaCatalog == null)
                    return null;
                if (string.IsNullOrEmpty(attributeName))
                    return null;
                if (string.IsNullOrEmpty(partNumber))
                    return null;
                if (string.IsNullOrEmpty(dkiLanguage))
                    return null;

                // Builds the language's part-number dictionary on first use and reuses it after
                // that.
                Dictionary<string, DkiDbStruct> catalogData = GetCatalogDataFor(dkiLanguage);

                DkiDbStruct item;
                // The part number must match exactly, because the dictionary uses the default
                // case-sensitive string comparer.
                if ((catalogData != null) && ((catalogData.Count > 0) && catalogData.TryGetValue(partNumber, out item)))
                {
                    // Only these three attribute names map to catalog fields; any other name
                    // returns null even when the part is found.
                    if (attributeName == FTConst.KEY_HNAME)
                        return item.name;
                    if (attributeName == FTConst.KEY_HDESCRIPTION)
                        return item.descrip;
                    if (attributeName == FTConst.KEY_CUSTOMER_DATA1)
                        return item.custNo;
                }
            }
            catch (Exception)
            { }

            return null;
        }

        /// <summary>
        /// Returns null when there is no catalog or the language is absent. Otherwise it builds a
        /// dictionary keyed by partno that keeps the first entry for each part number: entries P1
        /// "a", P1 "b" and P2 give P1→"a" and P2. If two callers both miss the cache, each builds
        /// its own dictionary one after the other, and the later assignment replaces the earlier
        /// one.
        /// </summary>
        private Dictionary<string, DkiDbStruct> GetCatalogDataFor(string dkiLanguage)
        {
            if (this.ZalleviaCatalog == null)
                return null;

            if ((m_Rehashed_ZalleviaCatalog != null) && m_Rehashed_ZalleviaCatalog.ContainsKey(dkiLanguage))
                return m_Rehashed_ZalleviaCatalog[dkiLanguage];

            if (this.ZalleviaCatalog.ContainsKey(dkiLanguage) == false)
                return null;

            lock (_locker)
            {
                // Any exception while building, for example from a null list or a null partno,
                // returns null and caches nothing for the language, so the next call tries again.
                try
                {
                    List<DkiDbStruct> l = ZalleviaCatalog[dkiLanguage];

                    Dictionary<string, DkiDbStruct> rehashed_dict = new Dictionary<string, DkiDbStruct>(l.Count);

                    foreach (DkiDbStruct dbItem in l)
                    {
                        if (rehashed_dict.ContainsKey(dbItem.partno) == false)
                        {
                            rehashed_dict.Add(dbItem.partno, dbItem);
                        }
                    }

                    if (m_Rehashed_ZalleviaCatalog == null)
                        m_Rehashed_ZalleviaCatalog = new Dictionary<string, Dictionary<string, DkiDbStruct>>();

                    m_Rehashed_ZalleviaCatalog[dkiLanguage] = rehashed_dict;

                    return rehashed_dict;
                }
                catch (Exception)
                { }
            }
            return null;
        }

        #region Internal classes

        /// <summary>
        /// Stand-in for the hierarchy object of the outside schematic editor library, which the
        /// cache can hold; no code of this program sets or reads it.
        /// </summary>
        public interface _Hierarchy
        {
        }

        /// <summary>
        /// Pairs a component with the circuit it was found in.
        /// </summary>
        public class _EvaluationCache
        {
            public FTComponent Component { get; set; }
            public FTCircuit Circuit { get; set; }
        }

        #endregion //Internal classes

    }
}
