using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    /// <summary>
    /// Sub Component FlexList adapter implementation
    /// </summary>
    public class SubComponentToFlexListAdapter : FTComponentToFlexListAdapter
    {
        #region public overrides

        /// <summary>
        /// Gets the adapted FlexList object class.
        /// </summary>
        public override FlexListObjectClass ObjectClass
        {
            // Only the object class is overridden; sub-components inherit every property lookup
            // and the supported property list from the component adapter unchanged.
            get { return DefaultObjectClasses.SubComponent; }
        }

        /// <summary>
        /// FlexList adapter constructor.
        /// </summary>
        /// <param name="parentProject">parent FluidTools project.</param>
        /// <param name="parentCircuit">parent FluidTools circuit.</param>
        /// <param name="component">FluidTools component.</param>
        /// <param name="cache">Property evaluation cache, can be null!</param>
        public SubComponentToFlexListAdapter(FTProject parentProject, FTCircuit parentCircuit, FTComponent component, EvaluationCache cache)
            : base(parentProject, parentCircuit, component, cache)
        {
        }

        #endregion
    }
}
