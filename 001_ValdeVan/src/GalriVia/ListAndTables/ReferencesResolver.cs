/*
 * Resolves attribute link strings to values through a reference dictionary that is built lazily on
 * the first lookup. When a project is set, the data comes from the project with the current
 * circuit; otherwise it comes from the standalone circuit alone. CollectReferences builds the
 * dictionary together with a reference tree and a component-to-circuit map. Both
 * ResolveAttributeLink overloads return null instead of throwing, and the chain overload delegates
 * to the single-id one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ValdeVan.Common;
using GalriVia.ListAndTables;

namespace GalriVia.ListAndTables
{
    public class ReferencesResolver  : IReferencesResolver
    {
        /// <summary>
        /// Null until CollectReferences succeeds, and ResolveAttributeLink uses null as its cue to
        /// collect.
        /// </summary>
        FTObject.ReferenceDictionary m_ReferenceHashtable;
        FTProject.ReferenceTree m_ReferenceTree;
        /// <summary>
        /// Maps a component ID to the circuit that contains it.
        /// </summary>
        Dictionary<long, FTCircuit> m_ComponentCircuits;
        FTProject m_CurrentProject;
        FTCircuit m_CurrentCircuit;

        public ReferencesResolver(FTProject currentProject, FTCircuit currentCircuit)
        {
            m_CurrentProject = currentProject;
            m_CurrentCircuit = currentCircuit;
        }

        public string ResolveAttributeLink(string attributeLink, long componentId)
        {
            if (m_ReferenceHashtable == null)
            {
                // With neither a project nor a circuit set, collecting fails every time, so each
                // call retries and returns null.
                if (!CollectReferences())
                {
                    return null;
                }
            }

            try
            {
                Dictionary<long, string> values = m_ReferenceHashtable.GetValue(attributeLink);
                if (values != null && values.Count > 0)
                {
                    // A single value is returned whatever componentId is. Only when there are
                    // several entries is the id used as a key, and an id that is not found gives
                    // null. Example: {5:"A"} gives "A" for id 9, while {5:"A",7:"B"} gives null
                    // for id 9.
                    if (values.Count == 1)
                    {
                        KeyValuePair<long, string> firstKV = values.First();
                        return firstKV.Value;
                    }
                    else
                    {
                        string val;
                        if(values.TryGetValue(componentId, out val))
                        {
                            return val;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        public string ResolveAttributeLink(string attributeLink, long[] componentIdChain, out bool selfRef)
        {
            // We need to find out if the translated string is generated in the local context (selfRef = true)
            // or an that of another component (selfRef = false):
            selfRef = false;

            try
            {
                long componentId = -1;
                // Only the first id of the chain is used; a null or empty chain gives -1.
                if (componentIdChain != null && componentIdChain.Length != 0)
                {
                    componentId = componentIdChain[0];
                }

                string translation = ResolveAttributeLink(attributeLink, componentId);
                // selfRef is true for any non-empty result; a null or empty result leaves it
                // false.
                if (!string.IsNullOrEmpty(translation))
                {
                    selfRef = true;
                }

                return translation;
            }
            catch (Exception)
            {
            }

            return null;
        }

        public bool CollectReferences()
        {
            try
            {
                // The references of the project and the current circuit, collected as the other
                // link resolver of the program does (FTCircuit.ResolveComponents), with the
                // component-to-circuit map of the project. A circuit outside any project keeps
                // the table and tree of that circuit alone.
                if (m_CurrentProject != null)
                {
                    m_CurrentProject.CollectReferences(m_CurrentCircuit, out m_ReferenceTree, out m_ReferenceHashtable,
                        true, true, true, true, true, false, false, true, false);
                    m_ComponentCircuits = m_CurrentProject.GetComponentCircuits();
                }
                else if (m_CurrentCircuit != null)
                {
                    m_ReferenceHashtable = new FTObject.ReferenceDictionary();
                    m_ReferenceTree = FTTreeNode.AddCircuitReferences(m_CurrentCircuit, null, "", m_ReferenceHashtable,
                        new FTProject.ReferenceTree(SharedResources.TransProg("~AttributeTree"), 0, null, null),
                        true, true, true, true, true, true, false, false, null, false);
                    m_ComponentCircuits = new Dictionary<long, FTCircuit>();
                    // Every component of the standalone circuit maps to that same circuit.
                    foreach (FTComponent comp in m_CurrentCircuit.Components)
                        m_ComponentCircuits[comp.ID] = m_CurrentCircuit;
                }
                // Success depends only on the table existing; the tree and the map are not
                // checked.
                return m_ReferenceHashtable != null;
            }
            catch (Exception)
            {
                // A failure clears all three fields so that a later lookup collects again from
                // scratch.
                m_ReferenceTree = null;
                m_ReferenceHashtable = null;
                m_ComponentCircuits = null;
            }

            return false;
        }
    }
}
