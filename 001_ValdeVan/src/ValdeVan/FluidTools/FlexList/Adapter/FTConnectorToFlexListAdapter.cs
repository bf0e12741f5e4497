/*
 * Presents one circuit connector as a row of a flexible list. A requested property name is matched
 * by prefix against known property names, and the result is returned as a value tagged with the
 * connector's ID. The class name shown for the row carries the connector's kind, taken from the
 * same type mapping that the ConnectorType property uses. Page properties are forwarded to a new
 * circuit adapter built from the same project, circuit and cache. User attributes appear as
 * dynamic properties and can be looked up by either name or id.
 */
using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    public class FTConnectorToFlexListAdapter : FlexListAdapterBase
    {
        /// <summary>
        /// Gives the connector's class with its type text appended, such as " (~Hydraulic)" for a
        /// hydraulic connector.
        /// </summary>
        public override ValdeVan.FluidTools.FlexList.Base.FlexListObjectClass ObjectClass
        {
            get
            {
                if (Connector == null)
                    return DefaultObjectClasses.Connector;

                // Works on a copy so that appending the type never changes the shared default
                // class that other adapters also return.
                var objectClass = DefaultObjectClasses.Connector.CreateCopy();

                // Get connector type and append to class name
                string typeDisplay = GetConnectorTypeDisplayString();

                // NA and unlisted types give an empty string, so the copied class keeps its
                // default display name.
                if (!string.IsNullOrEmpty(typeDisplay))
                    objectClass.DisplayName = objectClass.DisplayName + " (" + typeDisplay + ")";

                return objectClass;
            }
        }

        public override object WrappedObject => Connector;

        public GalriVia.FTConnector Connector { get; private set; }

        /// <summary>
        /// Only stores the references, with no null checks; a null connector is handled later by
        /// each member.
        /// </summary>
        public FTConnectorToFlexListAdapter(GalriVia.FTProject parentProject, GalriVia.FTCircuit parentCircuit, GalriVia.FTConnector connector, EvaluationCache cache)
        {
            ParentProject = parentProject;
            ParentCircuit = parentCircuit;
            this.Connector = connector;
            this.Cache = cache;
        }

        /// <summary>
        /// Prefixes are tested in a fixed order and the first match wins, so a name that starts
        /// with an earlier property's name never reaches a later branch.
        /// </summary>
        public override ValdeVan.FluidTools.FlexList.Base.IPropertyValue GetPropertyValue(string propertyName, string dkiLanguage)
        {
            try
            {
                // Normalization runs first so that every prefix test below sees the cleaned name.
                propertyName = NormalizePropertyName(propertyName);

                if (string.IsNullOrEmpty(propertyName))
                    return ValdeVan.FluidTools.FlexList.Base.FlexListPropertyValue.Empty;

                if (Connector == null)
                    return ValdeVan.FluidTools.FlexList.Base.FlexListPropertyValue.PropertyNotFound;

                // With no component, this branch returns nothing and matching goes on with the
                // following prefixes. For example, component designation "1V1" and unique
                // designation "A" give "1V1:A".
                if (propertyName.StartsWith(Properties.Designation.Name, StringComparison.OrdinalIgnoreCase))
                {
                    if (Connector.component != null)
                        return ValdeVan.FluidTools.FlexList.Base.FlexListPropertyValue.Create(Connector.component.designation + ":" + Connector.DesignationUnique, Connector.ID);
                }

                if (propertyName.StartsWith(Properties.ConnectorDesignation.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return ValdeVan.FluidTools.FlexList.Base.FlexListPropertyValue.Create(Connector.DesignationUnique, Connector.ID);
                }

                if (propertyName.StartsWith(Properties.Location.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return ValdeVan.FluidTools.FlexList.Base.FlexListPropertyValue.Create(GalriVia.FTCircuit._f3241_(ParentProject, ParentCircuit, Connector.component, false, null), Connector.ID);
                }

                if (propertyName.StartsWith(Properties.ConnectorType.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return ValdeVan.FluidTools.FlexList.Base.FlexListPropertyValue.Create(GetConnectorTypeDisplayString(), Connector.ID);
                }

                // The attribute name is compared exactly and case-sensitively, first with the name
                // and then with the id, and the first attribute that matches is returned. When no
                // attribute matches, the result is Empty, not PropertyNotFound.
                if (propertyName.StartsWith(Properties.UserAttribute.Name, StringComparison.OrdinalIgnoreCase))
                {
                    var attributeName = GetAttributeName(propertyName);

                    if (Connector.UserAttributes != null)
                    {
                        foreach (var ua in Connector.UserAttributes)
                        {
                            if (string.Equals(ua.name, attributeName) || (ua.id != null && string.Equals(ua.id, attributeName)))
                                return ValdeVan.FluidTools.FlexList.Base.FlexListPropertyValue.Create(ua.value, Connector.ID);
                        }
                    }

                    return ValdeVan.FluidTools.FlexList.Base.FlexListPropertyValue.Empty;
                }

                // Page properties belong to the parent circuit. The exact name gives the circuit's
                // full description, and a longer name passes whatever follows the prefix on to the
                // circuit adapter.
                if (propertyName.StartsWith(Properties.Page.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // Not relevant if we are a global connector.
                    if (ParentCircuit != null && ParentCircuit._f2db1_)
                        return ValdeVan.FluidTools.FlexList.Base.FlexListPropertyValue.Empty;

                    // Are we asking for the Complete Description? Simple
                    if (propertyName.Length == Properties.Page.Name.Length)
                        return new FTCircuitToFlexListAdapter(ParentProject, ParentCircuit, Cache).GetPropertyValue(Properties.FullDescription.Name, dkiLanguage);
                    else
                    {
                        // Map into the Circuit page.
                        var suffix = propertyName.Substring(Properties.Page.Name.Length);
                        return new FTCircuitToFlexListAdapter(ParentProject, ParentCircuit, Cache).GetPropertyValue(suffix, dkiLanguage);
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached when no prefix matched, when Designation matched but there is no component,
            // or when any step above threw.
            return ValdeVan.FluidTools.FlexList.Base.FlexListPropertyValue.PropertyNotFound;
        }

        /// <summary>
        /// Lazy iterator that always yields the five fixed properties. It then yields one dynamic
        /// property for each user attribute that is not internal, read at the time the sequence is
        /// enumerated.
        /// </summary>
        public override IEnumerable<ValdeVan.FluidTools.FlexList.Base.FlexListProperty> GetSupportedProperties()
        {
            yield return Properties.Designation;
            yield return Properties.ConnectorDesignation;
            yield return Properties.Location;
            yield return Properties.Page;
            yield return Properties.ConnectorType;

            if (Connector != null && Connector.UserAttributes != null)
            {
                foreach (var ua in Connector.UserAttributes)
                {
                    if (IsInternalAttribute(ua.name, ua.comment, false))
                        continue;

                    // Uses the id when one is set and otherwise the name, which matches the lookup
                    // in GetPropertyValue that accepts either.
                    yield return CreateDynamicProperty(Properties.UserAttribute, ua.id != null ? ua.id : ua.name);
                }
            }
        }

        /// <summary>
        /// Maps the connection type to text built from keys marked with "~". Both ObjectClass and
        /// the ConnectorType property use this text.
        /// </summary>
        private string GetConnectorTypeDisplayString()
        {
            if (Connector == null)
                return string.Empty;

            try
            {
                switch (Connector.ConnectionType)
                {
                    case GalriVia.FTObject.SymbolType.Pneumatic: return ("~Pneumatic"); // KEY:PressureMedia
                    case GalriVia.FTObject.SymbolType.Hydraulic: return ("~Hydraulic"); // KEY:Hydraulic
                    case GalriVia.FTObject.SymbolType._e1a9_: return ("~OptionFluidics"); // KEY:OptionFluidics
                    case GalriVia.FTObject.SymbolType.Electric: return ("~Electric"); // KEY:Electric
                    case GalriVia.FTObject.SymbolType.Digital: return ("~OptionDigitalConnector"); // KEY:OptionDigitalConnector
                    case GalriVia.FTObject.SymbolType.Grafcet: return ("~OptionGrafcetConnector"); // KEY:OptionGrafcetConnector
                    case GalriVia.FTObject.SymbolType.Mechanical: return ("~LabelMechanically"); // KEY:LabelMechanically
                    case GalriVia.FTObject.SymbolType.ElectricLabel: return ("~Electric (~LabelReferenceLabel)"); // KEY:Electric, KEY:LabelReferenceLabel
                    case GalriVia.FTObject.SymbolType.DigitalLabel: return ("~OptionDigitalConnector (~LabelReferenceLabel)"); // KEY:OptionDigitalConnector, KEY:LabelReferenceLabel
                    case GalriVia.FTObject.SymbolType.MechanicalLabel: return ("~LabelMechanically (~LabelReferenceLabel)"); // KEY:LabelMechanically, KEY:LabelReferenceLabel
                    // Shares its text with ElectricLabel, just as Mechanical1d shares its text
                    // with Mechanical.
                    case GalriVia.FTObject.SymbolType.PropElectricLabel: return ("~Electric (~LabelReferenceLabel)"); // KEY:Electric, KEY:LabelReferenceLabel
                    case GalriVia.FTObject.SymbolType.Rotational: return ("~LabelRotation"); // KEY:LabelRotation
                    case GalriVia.FTObject.SymbolType.RotationalLabel: return ("~LabelRotation (~LabelReferenceLabel)"); // KEY:LabelRotation, KEY:LabelReferenceLabel
                    case GalriVia.FTObject.SymbolType.ElectricSinglePole: return ("~Electric (~ElectricSinglePole)"); // KEY:Electric, KEY:ElectricSinglePole
                    case GalriVia.FTObject.SymbolType.Mechanical1d: return ("~LabelMechanically"); // KEY:LabelMechanically
                    case GalriVia.FTObject.SymbolType.NA: break;
                }
            }
            catch (Exception)
            {
                // Ignore errors, fallback to empty string
            }

            // The result for a null connector, for NA, for any unlisted type and after an
            // exception.
            return string.Empty;
        }
    }
}
