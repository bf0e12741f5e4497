using System;
using System.Collections.Generic;
using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    /// <summary>
    /// Hydraulic Line FlexList adapter implementation.
    /// </summary>
    public class HydraulicLineToFlexListAdapter : FTLineToFlexListAdapter
    {
        #region public overrides

        /// <summary>
        /// Gets the adapted FlexList object class.
        /// </summary>
        public override FlexListObjectClass ObjectClass
        {
            get { return DefaultObjectClasses.HydraulicLine; }
        }


        /// <summary>
        /// FlexList adapter constructor.
        /// </summary>
        /// <param name="parentProject">parent FluidTools project.</param>
        /// <param name="parentCircuit">parent FluidTools circuit.</param>
        /// <param name="line">FluidTools line.</param>
        /// <param name="cache">Property evaluation cache, can be null!</param>
        public HydraulicLineToFlexListAdapter(FTProject parentProject, FTCircuit parentCircuit, FTLine line, EvaluationCache cache)
            : base(parentProject, parentCircuit, line, cache)
        {
        }


        /// <summary>
        /// Gets the value of a property.
        /// </summary>
        public override IPropertyValue GetPropertyValue(string propertyName, string dkiLanguage)
        {
            // Any exception thrown while resolving a value is swallowed and reported as
            // PropertyNotFound, so one failing property does not abort the export.
            try
            {
                propertyName = NormalizePropertyName(propertyName);

                // An empty or null name after normalization yields an empty value rather than a
                // not-found result.
                if (string.IsNullOrEmpty(propertyName)) return FlexListPropertyValue.Empty;

                // Without a line there is nothing to read, so even base properties report not
                // found.
                if (Line == null)
                    return FlexListPropertyValue.PropertyNotFound;

                // The match is a case-insensitive prefix test, so any name that begins with the
                // DisplayInTubeList name, including longer names, is answered here and never
                // reaches the base adapter.
                if (propertyName.StartsWith(Properties.DisplayInTubeList.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return FlexListPropertyValue.Create(Line.display_in_tube_or_wiring_lists,
                                                        Line.ID);
                }
                else
                {
                    return base.GetPropertyValue(propertyName, dkiLanguage);
                }
            }
            catch (Exception)
            {
            }

            return FlexListPropertyValue.PropertyNotFound;
        }

        /// <summary>
        /// Gets a list of all properties supported by this specific FlexList adapter implementation.
        /// </summary>
        public override IEnumerable<FlexListProperty> GetSupportedProperties()
        {
            // Base properties are listed first and the tube-list flag last, mirroring the lookup
            // in GetPropertyValue.
            foreach (FlexListProperty property in base.GetSupportedProperties())
            {
                yield return property;
            }

            yield return Properties.DisplayInTubeList;
        }

        #endregion
    }
}
