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
        /// Only the object class differs from the base line adapter.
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
                
                // No wire end of this model belongs to a cable connector, so the wire answers as
                // a plain line does.
                return base.GetPropertyValue(propertyName, dkiLanguage);
            }
            catch (Exception)
            {
            }
            return FlexListPropertyValue.PropertyNotFound;
        }
    }
}
