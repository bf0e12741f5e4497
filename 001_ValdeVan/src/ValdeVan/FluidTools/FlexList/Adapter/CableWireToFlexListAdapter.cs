/*
 * Exposes a cable wire to the flex list as an object of the CableWire class and hands each
 * property lookup to the wire base adapter once the requested name is normalized.
 */
using System;
using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
	public class CableWireToFlexListAdapter : FlexListAdapterForCableWire
	{
		public override ValdeVan.FluidTools.FlexList.Base.FlexListObjectClass ObjectClass
		{
			get { return DefaultObjectClasses.CableWire; }
		}
		public CableWireToFlexListAdapter(FTProject parentProject, FTCircuit parentCircuit, FTLine line, EvaluationCache cache)
			: base(parentProject, parentCircuit, line, cache)
		{
		}

		#region IFlexListObject Members

		// Every placed component is present, so the wire answers as a line does.
		public override IPropertyValue GetPropertyValue(string name, string dkiLanguage)
		{
			try
			{
				name = NormalizePropertyName(name);
				if (string.IsNullOrEmpty(name))
				{
					return FlexListPropertyValue.Empty;
				}
				return base.GetPropertyValue(name, dkiLanguage);
			}
			catch (Exception) { }
			// Reached only when normalizing or the base lookup throws; the exception is swallowed
			// and reported as a missing property.
			return FlexListPropertyValue.PropertyNotFound;
		}

		#endregion
	}

}
