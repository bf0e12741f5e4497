/*
 * Exposes an interruption component to the flex lists. Designation and target location are read
 * from the component's own attributes, and every other property name goes to the base adapter. The
 * adapter advertises five properties and no subclasses.
 */
using System;
using System.Collections.Generic;

using GalriVia;
using ValdeVan.FluidTools.FlexList.Base;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    public class InterruptionToFlexListAdapter : ComponentWithPropertiesToFlexListAdapter
    {
        public override FlexListObjectClass ObjectClass { get { return FlexListAdapterBase.DefaultObjectClasses.Interruption; } }

        public InterruptionToFlexListAdapter(FTProject parentProject, FTCircuit parentCircuit, FTComponent component, EvaluationCache cache)
            : base(parentProject, parentCircuit, component, cache)
        {
        }

        public override IPropertyValue GetPropertyValue(string propertyName, string dkiLanguage)
        {
            try
            {
                // The name is normalized before it is matched, so the prefix checks below see the
                // normalized form.
                propertyName = NormalizePropertyName(propertyName);

                if (string.IsNullOrEmpty(propertyName))
                    return FlexListPropertyValue.Empty;

                // A missing component gives PropertyNotFound, while an empty name gives Empty.
                if (this.Component == null)
                    return FlexListPropertyValue.PropertyNotFound;

                // This is a case-insensitive prefix match, so any normalized name that begins with
                // the designation property's name is answered here. The value carries the
                // component ID and the property name; the target location value below carries
                // neither.
                if (propertyName.StartsWith(FlexListAdapterBase.Properties.Designation.Name, StringComparison.OrdinalIgnoreCase) == true)
                {
                    return FlexListPropertyValue.Create(this.Component.GetAttributeValue(FTConst.KEY_HTAG),
                                                        this.Component.ID,
                                                        Adapter.FlexListAdapterBase.Properties.Designation.Name);
                }
                else if (propertyName.StartsWith(FlexListAdapterBase.Properties.TargetLocation.Name, StringComparison.OrdinalIgnoreCase) == true)
                {
                    return FlexListPropertyValue.Create(this.Component.GetAttributeValue(FTConst.KEY_HTARGET_LOCATION));
                }

                // Page, Location and DrawingLayer, which are advertised below, are answered by the
                // base adapter.
                return base.GetPropertyValue(propertyName, dkiLanguage);
            }
            catch (Exception)
            { }

            // Any exception while reading a value is reported as PropertyNotFound.
            return FlexListPropertyValue.PropertyNotFound;
        }

        public override IEnumerable<FlexListProperty> GetSupportedProperties()
        {
            yield return FlexListAdapterBase.Properties.Designation;
            yield return FlexListAdapterBase.Properties.Page;
            yield return FlexListAdapterBase.Properties.Location;
            yield return FlexListAdapterBase.Properties.TargetLocation;
            yield return FlexListAdapterBase.Properties.DrawingLayer;
        }

        public override IEnumerable<FlexListObjectClass> GetSupportedSubClasses()
        {
            // Yields an empty sequence, so interruptions offer no subclasses.
            yield break;
        }
    }
}
