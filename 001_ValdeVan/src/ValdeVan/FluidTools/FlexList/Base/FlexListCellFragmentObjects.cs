using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// Fragment to get list of FM.List Objects.
	/// </summary>
	class FlexListCellFragmentObjects : IFlexListCellFragment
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
				if (param == null)
				{
					return;
				}

				string text = "";
				// Joins the class names of all row objects with ", ", e.g. "A, B, C".
				foreach (IFlexListObject fmlObject in param.Objects)
				{
					// An empty class name adds no separator before the next name.
					if (!String.IsNullOrEmpty(text))
					{
						text += ", ";
					}
					text += fmlObject.ObjectClass.Name;
				}

				result.Append(FlexListPropertyValue.Create(text));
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
