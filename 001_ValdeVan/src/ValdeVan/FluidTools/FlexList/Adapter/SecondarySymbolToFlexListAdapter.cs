using GalriVia;
using ValdeVan.FluidTools.FlexList.Base;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    /// <summary>
    /// Secondary Symbol FlexList adapter implementation.
    /// </summary>
    public class SecondarySymbolToFlexListAdapter : FTComponentToFlexListAdapter
    {
        #region public overrides

        /// <summary>
        /// Gets the adapted FlexList object class.
        /// </summary>
        public override FlexListObjectClass ObjectClass
        {
            // Only the object class differs from the base component adapter; all property lookup
            // and the supported list are inherited unchanged, so secondary symbols expose exactly
            // the component properties.
            get { return DefaultObjectClasses.SecondarySymbol; }
        }

        /// <summary>
        /// FlexList adapter constructor.
        /// </summary>
        /// <param name="parentProject">parent FluidTools project.</param>
        /// <param name="parentCircuit">parent FluidTools circuit.</param>
        /// <param name="component">FluidTools component.</param>
        /// <param name="cache">Property evaluation cache, can be null!</param>
        public SecondarySymbolToFlexListAdapter(FTProject parentProject, FTCircuit parentCircuit, FTComponent component, EvaluationCache cache)
            : base(parentProject, parentCircuit, component, cache)
        {
        }
        #endregion
    }
}
