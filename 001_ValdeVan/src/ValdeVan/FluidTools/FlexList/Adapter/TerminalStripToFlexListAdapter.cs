/*
 * Presents a terminal strip component as a flex list object whose only sub-objects are its
 * terminals. GetAllSubObjectsOf walks the strip's terminal array and wraps each terminal in a
 * TerminalToFlexListAdapter. It looks up each terminal's owning circuit in an ID index that
 * GetTerminals builds once and keeps in Cache.Terminals, so other adapters given the same cache
 * reuse it. Location-prefixed properties are answered by joining the distinct values of those
 * terminals. All other properties go to the base adapter, and Location is left out of the
 * supported list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalriVia;

using ValdeVan.FluidTools.FlexList.Base;


namespace ValdeVan.FluidTools.FlexList.Adapter
{
    public class TerminalStripToFlexListAdapter : FTComponentToFlexListAdapter
    {
        #region Object Properties

        public override FlexListObjectClass ObjectClass
        {
            get { return FlexListAdapterBase.DefaultObjectClasses.TerminalStrip; }
        }

        #endregion


        #region construction
        public TerminalStripToFlexListAdapter(FTProject parentProject, FTCircuit parentCircuit, FTComponent component, EvaluationCache cache)
            : base(parentProject, parentCircuit, component, cache)
        {
        }
        #endregion


        #region IFlexListObject Members
        /// <summary>
        /// The name is normalized before any check. An empty name gives Empty, and any exception
        /// thrown while resolving gives PropertyNotFound.
        /// </summary>
        public override IPropertyValue GetPropertyValue(string property, string dkiLanguage)
        {
            try
            {
                property = FlexListAdapterBase.NormalizePropertyName(property);
                if (string.IsNullOrEmpty(property))
                {
                    return FlexListPropertyValue.Empty;
                }

                // This is a case-insensitive prefix match, so any property name that begins with
                // the Location name is gathered from the terminals.
                if (property.StartsWith(FlexListAdapterBase.Properties.Location.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // Location specified
                    var terminals = this.GetAllSubObjectsOf(new FlexListSelectParam(FlexListAdapterBase.DefaultObjectClasses.Terminal.Name));
                    string result = string.Empty;
                    foreach (var terminal in terminals)
                    {
                        string tempResult = terminal.GetPropertyValue(property, dkiLanguage).GetValue();
                        string conjuction = ", ";
                        // Duplicates are found by splitting the text built so far on ", ".
                        // Terminal values "A", "B", "A" give "A, B". On the first pass the split
                        // yields one empty string, so an empty value is treated as already present
                        // and is never added.
                        if (!result.Split(new[] { conjuction }, StringSplitOptions.None).Contains(tempResult))
                        {
                            if (!string.IsNullOrEmpty(result))
                            {
                                result += conjuction;
                            }
                            result += tempResult;
                        }
                    }
                    // A strip with no terminals returns an empty string value rather than
                    // PropertyNotFound.
                    return FlexListPropertyValue.Create(result);
                }
                else
                {
                    // Nothing special needs to be done, get the property value from the base class
                    return base.GetPropertyValue(property, dkiLanguage);
                }
            }
            catch (Exception)
            {
            }
            return FlexListPropertyValue.PropertyNotFound;
        }

        /// <summary>
        /// Every base property is passed through in its original order except Location, which
        /// GetPropertyValue handles itself.
        /// </summary>
        public override IEnumerable<FlexListProperty> GetSupportedProperties()
        {
            // Location property is special, exclude it
            foreach (var item in base.GetSupportedProperties())
            {
                if (item == FlexListAdapterBase.Properties.Location)
                {
                    continue;
                }
                yield return item;
            }
        }

        /// <summary>
        /// Only a request for the Terminal class yields items, matched case-insensitively. If any
        /// guard fails, the sequence is empty.
        /// </summary>
        public override IEnumerable<IFlexListObject> GetAllSubObjectsOf(FlexListSelectParam selectParam)
        {
            if (this.Component == null) { yield break; }
            if (selectParam == null) { yield break; }
            if (string.IsNullOrEmpty(selectParam.ObjectClass)) { yield break; }
            if (!selectParam.ObjectClass.Equals(FlexListAdapterBase.DefaultObjectClasses.Terminal.Name, StringComparison.OrdinalIgnoreCase)) { yield break; }
            if (this.Component.TerminalStrip == null) { yield break; }
            if (this.Component.TerminalStrip.terminals == null) { yield break; }

            // The index is keyed by component ID and matched against each terminal's Id.
            var cachedTerminals = this.GetTerminals();
            for (int i = 0; i < this.Component.TerminalStrip.terminals.Length; i++)
            {
                var terminal = this.Component.TerminalStrip.terminals[i];
                if (terminal == null) { continue; }

                EvaluationCache._EvaluationCache libraryItem;
                if (cachedTerminals.TryGetValue(terminal.Id, out libraryItem))
                {
                    // The position passed is i + 1, a 1-based index into the strip array. Null
                    // entries are skipped but still use up a position, so [T1, null, T3] gives
                    // positions 1 and 3.
                    yield return new TerminalToFlexListAdapter(this.ParentProject, libraryItem.Circuit, this.Component, libraryItem.Component, i + 1, this.Cache);
                }
                else
                {
                    // A terminal that is not found in any inspected circuit is still returned,
                    // built from its name and with no circuit.
                    yield return new TerminalToFlexListAdapter(this.ParentProject, null, this.Component, terminal.Name, i + 1, this.Cache);
                }
            }
        }

        public override IEnumerable<FlexListObjectClass> GetSupportedSubClasses()
        {
            yield return FlexListAdapterBase.DefaultObjectClasses.Terminal;
        }
        #endregion


        #region Specific Methods
        /// <summary>
        /// Maps terminal component IDs to the circuit and component where each one was found.
        /// </summary>
        protected Dictionary<long, EvaluationCache._EvaluationCache> GetTerminals()
        {
            try
            {
                if (this.Cache == null)
                {
                    this.Initialize();
                }
                // Once built, the index is returned without a rescan, so terminals added
                // afterwards stay unseen until Cache.Terminals is reset.
                if (this.Cache.Terminals != null)
                {
                    return this.Cache.Terminals;
                }

                // The dictionary is stored before it is filled. If an exception stops the scan,
                // the partial index stays cached and is returned from then on.
                this.Cache.Terminals = new Dictionary<long, EvaluationCache._EvaluationCache>();
                List<FTCircuit> circuitsToInspect = new List<FTCircuit>();
                // The project's circuits take precedence over the parent circuit. With neither one
                // set, the index stays empty.
                if (this.ParentProject != null)
                {
                    circuitsToInspect.AddRange(this.ParentProject.GetAllCircuits());
                }
                else if (this.ParentCircuit != null)
                {
                    circuitsToInspect.Add(this.ParentCircuit);
                }

                foreach (var circuit in circuitsToInspect)
                {
                    foreach (FTComponent component in circuit.GetComponentsByType(ComponentKinds.Terminals))
                    {
                        // When an ID appears more than once, the first circuit scanned keeps the
                        // entry.
                        if (!this.Cache.Terminals.ContainsKey(component.ID))
                        {
                            this.Cache.Terminals.Add(component.ID, new EvaluationCache._EvaluationCache { Circuit = circuit, Component = component });
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return this.Cache.Terminals;
        }
        #endregion
    }
}
