using System;
using System.Collections.Generic;
using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    /// <summary>
    /// Pneumatic Line FlexList adapter implementation.
    /// </summary>
    public class PneumaticLineToFlexListAdapter : FTLineToFlexListAdapter
    {
        #region public overrides

        /// <summary>
        /// Gets the adapted FlexList object class.
        /// </summary>
        public override FlexListObjectClass ObjectClass
        {
            get { return DefaultObjectClasses.PneumaticLine; }
        }

        /// <summary>
        /// FlexList adapter constructor.
        /// </summary>
        /// <param name="parentProject">parent FluidTools project.</param>
        /// <param name="parentCircuit">parent FluidTools circuit.</param>
        /// <param name="line">FluidTools line.</param>
        /// <param name="cache">Property evaluation cache, can be null!</param>
        public PneumaticLineToFlexListAdapter(FTProject parentProject, FTCircuit parentCircuit, FTLine line, EvaluationCache cache)
            : base(parentProject, parentCircuit, line, cache)
        {
        }


        /// <summary>
        /// Gets the value of a property.
        /// </summary>
        public override IPropertyValue GetPropertyValue(string propertyName, string dkiLanguage)
        {
            // Exceptions from normalization, the line or the base lookup are caught and end in
            // PropertyNotFound below, so a single bad property cannot stop the export.
            try
            {
                propertyName = NormalizePropertyName(propertyName);

                // A name that normalizes to null or empty returns an empty value, not
                // PropertyNotFound.
                if (string.IsNullOrEmpty(propertyName)) return FlexListPropertyValue.Empty;

                // A missing line makes every property, including the base ones, not found.
                if (Line == null)
                    return FlexListPropertyValue.PropertyNotFound;

                // Prefix test, ignoring case: any name that starts with the DisplayInTubeList name
                // is handled here, so the base adapter never sees such names, even longer ones.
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
            // The inherited properties come first and the tube-list flag is added after them,
            // matching the order of checks in GetPropertyValue.
            foreach (FlexListProperty property in base.GetSupportedProperties())
            {
                yield return property;
            }

            yield return Properties.DisplayInTubeList;
        }

        #endregion
    }
}
