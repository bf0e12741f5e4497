using System;
using GalriVia;
using ValdeVan.FluidTools.FlexList.Base;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    /// <summary>
	/// Adapter für einzelne einpolige Kabeladern (GalriVia.FTLine in FTCable (multi-pole cable) -> IFlexListSinglePoleCableWire).
	/// </summary>
    public class SinglePoleCableWireToFlexListAdapter : FTLineToWireListAdapter
    {
        /// <summary>
        /// Only the object class and the component lookups differ from the base line adapter.
        /// </summary>
        public override FlexListObjectClass ObjectClass => DefaultObjectClasses.SinglePoleCableWire;

        public SinglePoleCableWireToFlexListAdapter(FTProject parentProject, FTCircuit parentCircuit, FTLine line, EvaluationCache cache)
            : base(parentProject, parentCircuit, line, cache)
        {
        }

        public override IPropertyValue GetPropertyValue(string propertyName, string dkiLanguage)
        {
            try
            {
                propertyName = NormalizePropertyName(propertyName);

                if (String.IsNullOrEmpty(propertyName))
                    return FlexListPropertyValue.Empty;

                if (this.Line == null)
                    return FlexListPropertyValue.PropertyNotFound;
                
                // A connector with a parent connector whose id is above zero belongs to a cable,
                // so the component is answered from that connector rather than from the connected
                // part.
                if (propertyName.StartsWith(Properties.SourceComponent.Name, StringComparison.OrdinalIgnoreCase) && this.SourceConnector.parent_connector != null && SourceConnector.parent_connector.id > 0)
                {
                    if (propertyName.Length == Properties.SourceComponent.Name.Length)
                    {
                        // The bare component name is answered as the connector name, so listing
                        // "SourceComponent" shows the cable's connector.
                        return this.GetPropertyValue(Properties.SourceConnector.Name, dkiLanguage);
                    }
                    else
                    {
                        // The part after the prefix is looked up on the connector; for example
                        // "SourceComponent.Designation" becomes ".Designation".
                        var s = propertyName.Substring(Properties.SourceComponent.Name.Length);
                        var adapter = new FTConnectorToFlexListAdapter(this.ParentProject, this.ParentCircuit, this.SourceConnector, this.Cache);
                        return adapter.GetPropertyValue(s, dkiLanguage);
                    }
                }
                else if (propertyName.StartsWith(Properties.TargetComponent.Name, StringComparison.OrdinalIgnoreCase) && this.TargetConnector.parent_connector != null && TargetConnector.parent_connector.id > 0)
                {
                    if (propertyName.Length == Properties.TargetComponent.Name.Length)
                    {
                        return this.GetPropertyValue(Properties.TargetConnector.Name, dkiLanguage);
                    }
                    else
                    {
                        var s = propertyName.Substring(Properties.TargetComponent.Name.Length);
                        var adapter = new FTConnectorToFlexListAdapter(this.ParentProject, this.ParentCircuit, this.TargetConnector, this.Cache);
                        return adapter.GetPropertyValue(s, dkiLanguage);
                    }
                }
                else
                {
                    // Ends without a parent connector, and all other properties, behave as for a
                    // plain line.
                    return base.GetPropertyValue(propertyName, dkiLanguage);
                }
            }
            catch (Exception)
            {
            }
            return FlexListPropertyValue.PropertyNotFound;
        }
    }
}
