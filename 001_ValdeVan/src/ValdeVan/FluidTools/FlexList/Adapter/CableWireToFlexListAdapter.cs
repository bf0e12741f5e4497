using System;
using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
	/// <summary>
	/// Adapter for a cable wire; source and target component cells are blanked when that end's
	/// component is not present.
	/// </summary>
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

		// Ignore connector of non-present components as source/target component
		public override IPropertyValue GetPropertyValue(string name, string dkiLanguage)
		{
			try
			{
				name = NormalizePropertyName(name);
				if (string.IsNullOrEmpty(name))
				{
					return FlexListPropertyValue.Empty;
				}
				// Only true components are hidden; a connector on another object type is still
				// reported by the base adapter.
				if (name.StartsWith(FlexListAdapterBase.Properties.SourceComponent.Name, StringComparison.OrdinalIgnoreCase)
					&& SourceConnector != null && SourceConnector.component != null && SourceConnector.component.ObjType == FTObject.ObjectType.Component && !SourceConnector.component.IsPresent)
				{
					return FlexListPropertyValue.Empty;
				}
				if (name.StartsWith(FlexListAdapterBase.Properties.TargetComponent.Name, StringComparison.OrdinalIgnoreCase)
					&& TargetConnector != null && TargetConnector.component != null && TargetConnector.component.ObjType == FTObject.ObjectType.Component && !TargetConnector.component.IsPresent)
				{
					return FlexListPropertyValue.Empty;
				}
				return base.GetPropertyValue(name, dkiLanguage);
			}
			catch (Exception) { }
			// Reached only after an exception, because every path inside the try returns.
			return FlexListPropertyValue.PropertyNotFound;
		}

		#endregion
	}

}
