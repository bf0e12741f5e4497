/*
 * Exposes the data of one terminal as named values for a flex list, either as a placed terminal (a
 * component with terminal data) or as an unplaced one that has only a description.
 * GetPropertyValue matches a requested name by prefix: it answers the terminal's own fields
 * directly and hands longer, compound names to adapters for the terminal strip, the connected
 * component or the connector. The strip, the position and the two connectors are resolved lazily
 * by property getters and kept in protected fields. Reading TerminalStrip can also recompute the
 * position, so code that needs the position reads the strip first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    /// <summary>
    /// Adapter class providing access to FTComponent of type Terminal.
    /// </summary>
    public class TerminalToFlexListAdapter : ComponentToFlexListAdapter
    {
        /// <summary>
        /// Terminal strip in which the terminal is placed.
        /// </summary>
        protected FTComponent m_TerminalStrip;

        /// <summary>
        /// Description of a terminal with the Component set to null.
        /// </summary>
        protected string m_DescriptionOfUnplacedTerminal;

        /// <summary>
        /// Position of the terminal in the terminal strip.
        /// </summary>
        protected int m_TerminalPosition;

        #region Properties

        /// <summary>
        /// Returns the class of the object
        /// </summary>
        public override FlexListObjectClass ObjectClass
        {
            // Fixed object class, whatever the component holds.
            get { return DefaultObjectClasses.Terminal; }
        }

        /// <summary>
        /// Returns the terminalstrip in which the terminal is placed.
        /// </summary>
        public FTComponent TerminalStrip
        {
            get
            {
                // Only a non-null strip is reused; when the lookup below finds nothing, the search
                // is repeated on every access.
                if (m_TerminalStrip != null)
                {
                    return m_TerminalStrip;
                }

                // Any exception during the lookup is swallowed and the getter returns whatever
                // m_TerminalStrip holds, normally null.
                try
                {
                    if (Component != null && Component.terminal != null)
                    {
                        // A project-wide search is preferred over the circuit; the circuit
                        // returned alongside the strip by the project lookup is not used.
                        if (ParentProject != null)
                        {
                            FTCircuit terminalStripCircuit;
                            m_TerminalStrip = ParentProject.FindComponent(Component.terminal.strip, out terminalStripCircuit);
                        }
                        else if (ParentCircuit != null)
                        {
                            m_TerminalStrip = ParentCircuit.FindComponent(Component.terminal.strip);
                        }

                        // Runs only when no strip was set before this access; if the strip is
                        // found and lists this component, the position passed to the constructor
                        // is overwritten.
                        DetermineTerminalPosition();
                    }
                }
                catch (Exception)
                { }

                return m_TerminalStrip;
            }
        }

        /// <summary>
        /// Adapter object for the internal connector (TBLib).
        /// </summary>
        protected FTConnector m_InternalConnector;

        /// <summary>
        /// Flag, whether internal connector was already searched or not.
        /// </summary>
        protected bool m_InternalConnectorSearched;

        /// <summary>
        /// Returns the adapter object for the internal connector (TBLib).
        /// </summary>
        public FTConnector InternalConnector
        {
            get
            {
                // The search runs once per adapter, because the flag is set even when no connector
                // is found; later changes to the component's connections are not picked up.
                if (m_InternalConnectorSearched == false)
                {
                    if (Component != null && Component.terminal != null)
                    {
                        bool connected = false;
                        // The connection counts as connected only if TargetId is one of the Ids,
                        // e.g. Ids {5, 7} with TargetId 7 is connected, with TargetId 9 it is not.
                        if (Component.terminal.internalConnection.Ids != null)
                        {
                            foreach (long connectorID in Component.terminal.internalConnection.Ids)
                            {
                                if (connectorID == Component.terminal.internalConnection.TargetId)
                                {
                                    connected = true;
                                    break;
                                }
                            }
                        }
                        if (connected)
                        {
                            // The connector lookup below reads Cache, so Initialize is run first
                            // when no cache is set.
                            if (Cache == null)
                            {
                                this.Initialize();
                            }

                            // Reset so that a failed lookup leaves null rather than an earlier
                            // value.
                            m_InternalConnector = null;

                            // The map is keyed by connector ID; only the connector half of the
                            // matching tuple is kept, and its circuit is discarded.
                            Dictionary<long, Tuple<FTConnector, FTCircuit>> allConnectors =
                                Cache.GetAllConnectors(this.ParentProject, this.ParentCircuit);

                            Tuple<FTConnector, FTCircuit> foundConnector;
                            if (allConnectors != null &&
                                allConnectors.TryGetValue(Component.terminal.internalConnection.TargetId, out foundConnector))
                            {
                                m_InternalConnector = foundConnector.Item1;
                            }
                        }
                    }

                    m_InternalConnectorSearched = true;
                }

                return m_InternalConnector;
            }
        }

        /// <summary>
        /// Adapter object for the external connector (TBLib).
        /// </summary>
        protected FTConnector m_ExternalConnector;

        /// <summary>
        /// Flag, whether external connector was already searched or not.
        /// </summary>
        protected bool m_ExternalConnectorSearched;

        /// <summary>
        /// Returns the adapter object for the external connector (TBLib).
        /// </summary>
        public FTConnector ExternalConnector
        {
            get
            {
                // Same lookup as InternalConnector, but driven by the external connection's Ids
                // and TargetId.
                if (m_ExternalConnectorSearched == false)
                {
                    if (Component != null && Component.terminal != null)
                    {
                        bool connected = false;
                        if (Component.terminal.externalConnection.Ids != null)
                        {
                            foreach (long connectorID in Component.terminal.externalConnection.Ids)
                            {
                                if (connectorID == Component.terminal.externalConnection.TargetId)
                                {
                                    connected = true;
                                    break;
                                }
                            }
                        }
                        if (connected)
                        {
                            if (Cache == null)
                            {
                                this.Initialize();
                            }

                            m_ExternalConnector = null;

                            Dictionary<long, Tuple<FTConnector, FTCircuit>> allConnectors =
                                Cache.GetAllConnectors(this.ParentProject, this.ParentCircuit);

                            Tuple<FTConnector, FTCircuit> foundConnector;
                            if (allConnectors != null &&
                                allConnectors.TryGetValue(Component.terminal.externalConnection.TargetId, out foundConnector))
                            {
                                m_ExternalConnector = foundConnector.Item1;
                            }
                        }
                    }

                    m_ExternalConnectorSearched = true;
                }

                return m_ExternalConnector;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs the adapter and initializes it based on project, circuit and component.
        /// </summary>
        /// <param name="parentProject">Parent project. Can be null.</param>
        /// <param name="parentCircuit">Parent circuit. Can be null (only for components in a project).</param>
        /// <param name="terminalStrip">Terminal strip in which the terminal is placed.</param>
        /// <param name="terminal">Component to be accessed with the adapter object</param>
        /// <param name="terminalPosition">Position of the terminal in the terminal strip.</param>
        /// <param name="cache">Optional, cached, lazy read strucutres providing faster access</param>
        public TerminalToFlexListAdapter(FTProject parentProject, FTCircuit parentCircuit, FTComponent terminalStrip, FTComponent terminal, int terminalPosition, EvaluationCache cache)
            : base(parentProject, parentCircuit, terminal, cache)
        {
            // Placed terminal: the strip may be null here, in which case the TerminalStrip getter
            // resolves it later and may recompute the position.
            m_TerminalStrip = terminalStrip;
            m_TerminalPosition = terminalPosition;
        }

        /// <summary>
        /// Constructs the adapter and initializes it based on project, circuit and component.
        /// </summary>
        /// <param name="parentProject">Parent project. Can be null.</param>
        /// <param name="parentCircuit">Parent circuit. Can be null (only for components in a project).</param>
        /// <param name="terminalStrip">Terminal strip in which the terminal is placed.</param>
        /// <param name="description">Description of the unplaced terminal.</param>
        /// <param name="terminalPosition">Position of the terminal in the terminal strip.</param>
        /// <param name="cache">Optional, cached, lazy read strucutres providing faster access</param>
        public TerminalToFlexListAdapter(FTProject parentProject, FTCircuit parentCircuit, FTComponent terminalStrip, string description, int terminalPosition, EvaluationCache cache)
            : base(parentProject, parentCircuit, null, cache)
        {
            // Unplaced terminal: the base gets a null component, so later branches answer only
            // Description, Position and the two link markers.
            m_TerminalStrip = terminalStrip;
            m_DescriptionOfUnplacedTerminal = description;
            m_TerminalPosition = terminalPosition;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the property configured by the name parameter.
        /// </summary>
        /// <param name="name">Name of the property.</param>
        /// <param name="language">Language for PlugText</param>
        /// <returns></returns>
        public override IPropertyValue GetPropertyValue(string name, string language)
        {
            // Every exception inside is swallowed and turns into PropertyNotFound at the end.
            try
            {
                name = NormalizePropertyName(name);
                // An empty name after normalizing yields Empty, not PropertyNotFound.
                if (string.IsNullOrEmpty(name))
                {
                    return FlexListPropertyValue.Empty;
                }

                // Mandatory parameters

                if (name.StartsWith(Properties.Description.Name, StringComparison.OrdinalIgnoreCase) == true)
                {
                    if (Component != null && Component.terminal != null)
                    {
                        // A placed terminal reports its designation, tagged with its own component
                        // ID.
                        return FlexListPropertyValue.Create(Component.terminal.designation, Component.ID);
                    }
                    else
                    {
                        // An unplaced terminal reports the stored description, tagged with the
                        // strip's ID, or 0 when no strip is known.
                        return FlexListPropertyValue.Create(m_DescriptionOfUnplacedTerminal, TerminalStrip != null ? TerminalStrip.ID : 0L);
                    }
                }
                else if (name.StartsWith(Properties.Position.Name, StringComparison.OrdinalIgnoreCase) == true)
                {
                    // Evaluating TerminalStrip may first run the strip lookup and
                    // DetermineTerminalPosition, so m_TerminalPosition is read only after it has
                    // possibly been updated.
                    if (TerminalStrip != null)
                    {
                        return FlexListPropertyValue.Create(m_TerminalPosition, Component != null ? Component.ID : 0L);
                    }
                    else
                    {
                        return FlexListPropertyValue.Empty;
                    }
                }

                // Without a component, only the bare link markers can be given, with no strip or
                // position appended; every other name is not found.
                if (Component == null)
                {
                    if (name.StartsWith(Properties.LinkPlug.Name, StringComparison.OrdinalIgnoreCase) == true)
                    {
                        return FlexListPropertyValue.Create("%%LINKPLUG%%");
                    }
                    else if (name.StartsWith(Properties.WireLink.Name, StringComparison.OrdinalIgnoreCase) == true)
                    {
                        return FlexListPropertyValue.Create("%%WIRELINK%%");
                    }

                    return FlexListPropertyValue.PropertyNotFound;
                }
                else if (Component.terminal == null)
                {
                    // A component without terminal data is treated like any other component.
                    return base.GetPropertyValue(name, language);
                }

                // Properties related to the terminal

                else if (name.StartsWith(Properties.Level.Name, StringComparison.OrdinalIgnoreCase) == true)
                {
                    return FlexListPropertyValue.Create(Component.terminal.level, Component.ID);
                }
                else if (name.StartsWith(Properties.TerminalStrip.Name, StringComparison.OrdinalIgnoreCase) == true)
                {
                    // All tests use StartsWith, so the branch order decides which one wins; an
                    // exact match returns the strip name itself, and anything longer is treated as
                    // a compound name.
                    if (name.Length == Properties.TerminalStrip.Name.Length)
                    {
                        return FlexListPropertyValue.Create(Component.terminal.strip, Component.ID);
                    }
                    else
                    {
                        // Only the suffix after the strip property name is passed on, so it is
                        // resolved against the strip rather than against this terminal.
                        string subName = name.Substring(Properties.TerminalStrip.Name.Length);
                        // The circuit is passed only when there is no project, matching the way
                        // the TerminalStrip getter prefers the project.
                        FTCircuit tmpCircuit = ParentProject != null ? null : ParentCircuit;
                        TerminalStripToFlexListAdapter adapter = new TerminalStripToFlexListAdapter(ParentProject, tmpCircuit, TerminalStrip, Cache);
                        return adapter.GetPropertyValue(subName, language);
                    }
                }

                // Connectors

                else if (name.StartsWith(Properties.ExternalComponent.Name, StringComparison.OrdinalIgnoreCase) == true &&
                    ExternalConnector != null && ExternalConnector.component != null)
                {
                    // This branch is taken only when an external connector with a component was
                    // found; otherwise the name falls through to the later tests and finally to
                    // the base class.
                    long externalConnectorComponentID;
                    if (name.Length == Properties.ExternalComponent.Name.Length)
                    {
                        // The designation comes together with the ID of the component it belongs
                        // to, and that ID tags the value.
                        return FlexListPropertyValue.Create(ExternalConnector.component.GetDesignationAndID(out externalConnectorComponentID),
                            externalConnectorComponentID);
                    }
                    else
                    {
                        string subName = name.Substring(Properties.ExternalComponent.Name.Length);
                        FTCircuit tmpCircuit = ParentProject != null ? null : ParentCircuit;
                        ComponentToFlexListAdapter adapter = new ComponentToFlexListAdapter(ParentProject, tmpCircuit, ExternalConnector.component, Cache);
                        return adapter.GetPropertyValue(subName, language);
                    }
                }
                else if (name.StartsWith(Properties.ExternalConnector.Name, StringComparison.OrdinalIgnoreCase) == true &&
                    ExternalConnector != null && ExternalConnector.component != null)
                {
                    long externalConnectorID;
                    if (name.Length == Properties.ExternalConnector.Name.Length)
                    {
                        // If the connected component is itself a terminal, its designation is read
                        // through the connector; otherwise the raw target text stored on this
                        // terminal's external connection is returned, tagged with the connector's
                        // ID.
                        if (ExternalConnector.component.terminal != null)
                        {
                            return FlexListPropertyValue.Create(ExternalConnector.GetComponentDesignation(out externalConnectorID),
                                externalConnectorID);
                        }
                        else
                        {
                            return FlexListPropertyValue.Create(Component.terminal.externalConnection.target, ExternalConnector.ID);
                        }
                    }
                    else
                    {
                        string subName = name.Substring(Properties.ExternalConnector.Name.Length);
                        // Unlike the component adapters above, the connector adapter always
                        // receives ParentCircuit, even when a project is set.
                        FTConnectorToFlexListAdapter adapter = new FTConnectorToFlexListAdapter(ParentProject, ParentCircuit, ExternalConnector, Cache);
                        return adapter.GetPropertyValue(subName, language);
                    }
                }

                else if (name.StartsWith(Properties.InternalComponent.Name, StringComparison.OrdinalIgnoreCase) == true &&
                    InternalConnector != null && InternalConnector.component != null)
                {
                    // Mirrors the external-component branch for the internal connection, including
                    // falling through when no internal connector is found.
                    long internalConnectorComponentID;
                    if (name.Length == Properties.InternalComponent.Name.Length)
                    {
                        return FlexListPropertyValue.Create(InternalConnector.component.GetDesignationAndID(out internalConnectorComponentID),
                            internalConnectorComponentID);
                    }
                    else
                    {
                        string subName = name.Substring(Properties.InternalComponent.Name.Length);
                        FTCircuit tmpCircuit = ParentProject != null ? null : ParentCircuit;
                        ComponentToFlexListAdapter adapter = new ComponentToFlexListAdapter(ParentProject, tmpCircuit, InternalConnector.component, Cache);
                        return adapter.GetPropertyValue(subName, language);
                    }
                }
                else if (name.StartsWith(Properties.InternalConnector.Name, StringComparison.OrdinalIgnoreCase) == true &&
                    InternalConnector != null && InternalConnector.component != null)
                {
                    long internalConnectorID;
                    if (name.Length == Properties.InternalConnector.Name.Length)
                    {
                        // Same choice as for the external connector: a terminal target gives its
                        // designation, any other target gives the stored internal target text.
                        if (InternalConnector.component.terminal != null)
                        {
                            return FlexListPropertyValue.Create(InternalConnector.GetComponentDesignation(out internalConnectorID),
                                internalConnectorID);
                        }
                        else
                        {
                            return FlexListPropertyValue.Create(Component.terminal.internalConnection.target, InternalConnector.ID);
                        }
                    }
                    else
                    {
                        string subName = name.Substring(Properties.InternalConnector.Name.Length);
                        FTConnectorToFlexListAdapter adapter = new FTConnectorToFlexListAdapter(ParentProject, ParentCircuit, InternalConnector, Cache);
                        return adapter.GetPropertyValue(subName, language);
                    }
                }

                // Calculated properties

                else if (name.StartsWith(Properties.LinkPlug.Name, StringComparison.OrdinalIgnoreCase) == true)
                {
                    // The marker is followed by strip name and position, each closed by a colon,
                    // e.g. strip "X1" at position 3 gives "%%LINKPLUG%%X1:3:"; the position is the
                    // stored field and is not refreshed here.
                    string linkPlugValue = string.Format("%%LINKPLUG%%{0}:{1}:", Component.terminal.strip, m_TerminalPosition);
                    return FlexListPropertyValue.Create(linkPlugValue, Component.ID);
                }
                else if (name.StartsWith(Properties.WireLink.Name, StringComparison.OrdinalIgnoreCase) == true)
                {
                    // Same layout as the link-plug value, but with the wire-link marker.
                    string linkWireValue = string.Format("%%WIRELINK%%{0}:{1}:", Component.terminal.strip, m_TerminalPosition);
                    return FlexListPropertyValue.Create(linkWireValue, Component.ID);
                }

                // Everything else is covered by the base class...
                else
                {
                    // Also reached by the connector names when the connector could not be
                    // resolved.
                    return base.GetPropertyValue(name, language);
                }
            }
            catch (Exception)
            { }

            // Reached only after an exception, because every branch above returns.
            return FlexListPropertyValue.PropertyNotFound;
        }

        /// <summary>
        /// Returns an enumeration of supported properties.
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<FlexListProperty> GetSupportedProperties()
        {
            // Description is not listed here, although GetPropertyValue answers it before any
            // other name.
            yield return Properties.Position;

            yield return Properties.Level;
            yield return Properties.TerminalStrip;

            // Only support combinations, which ends with the name of a component.
            yield return Properties.InternalComponentDesignation;
            yield return Properties.ShortInternalComponentDesignation;
            yield return Properties.AdjustedInternalComponentDesignation;

            yield return Properties.InternalConnector;

            // Only support combinations, which ends with the name of a component.
            yield return Properties.ExternalComponentDesignation;
            yield return Properties.ShortExternalComponentDesignation;
            yield return Properties.AdjustedExternalComponentDesignation;

            yield return Properties.ExternalConnector;

            yield return Properties.LinkPlug;
            yield return Properties.WireLink;

            // The base class's properties follow the terminal-specific ones, so terminal entries
            // appear first in the enumeration.
            foreach (FlexListProperty property in base.GetSupportedProperties())
            {
                yield return property;
            }
        }

        /// <summary>
        /// Returns an enumeration of supported derived object classes.
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<FlexListObjectClass> GetSupportedSubClasses()
        {
            // Terminals offer no derived object classes.
            yield break;
        }

        #endregion

        /// <summary>
        /// Determines the position of the terminal in the terminalstrip
        /// </summary>
        protected virtual void DetermineTerminalPosition()
        {
            // No terminal strip -> No position
            if (this.m_TerminalStrip == null)
            {
                // Each early return leaves m_TerminalPosition at its current value, which is the
                // constructor's value unless changed before.
                return;
            }

            // No terminal strip -> No position
            if (this.m_TerminalStrip.TerminalStrip == null)
            {
                // The strip component must carry strip data; without it there is no terminal list
                // to search.
                return;
            }

            // No terminals -> No position
            if (this.m_TerminalStrip.TerminalStrip.terminals == null)
            {
                // A strip with no terminal list leaves the position as it is.
                return;
            }

            // No component -> No position
            if (this.Component == null)
            {
                // An unplaced terminal has no ID to match, so its given position stays.
                return;
            }

            // Search for matching terminal and return 1 based index
            for (int i = 0; i < this.m_TerminalStrip.TerminalStrip.terminals.Length; i++)
            {
                // The first terminal whose ID equals the component ID wins, and null entries are
                // skipped; if none matches, the position stays unchanged.
                if (this.m_TerminalStrip.TerminalStrip.terminals[i] != null &&
                    this.m_TerminalStrip.TerminalStrip.terminals[i].iD == this.Component.ID)
                {
                    // The position is 1-based, e.g. terminals with IDs [10, null, 12] and
                    // Component.ID 12 match at i = 2, giving position 3.
                    this.m_TerminalPosition = i + 1;
                    break;
                }
            }
        }
    }
}
