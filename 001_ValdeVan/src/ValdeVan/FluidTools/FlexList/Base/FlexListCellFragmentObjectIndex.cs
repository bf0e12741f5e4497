using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// Fragment to get Object Location.
	/// </summary>
	class FlexListCellFragmentObjectIndex : IFlexListCellFragment
	{
		/// <summary>
		/// Evaluates the fragment for the specified context.
		/// </summary>
		/// <param name="param"> The Row Evaluation context. </param>
		/// <param name="result"> The evaluation result that shall apply what is evaluated here. </param>
		public void Evaluate(FlexListRowEvaluationContext param, ref FlexListCellFragmentEvaluationResult result)
		{
			try
			{
				// Without a context, nothing is appended.
				if (param == null)
				{
					return;
				}

				// The index is written with the current culture's number format.
				result.Append(FlexListPropertyValue.Create(param.CurrentObjectIndex.ToString()));
			}
			catch (Exception) { }
		}


        /// <summary>
        /// Gets the child fragments.
        /// </summary>
        public IEnumerable<IFlexListCellFragment> ChildFragments
        {
            get { yield return this; }
        }
	}
}
