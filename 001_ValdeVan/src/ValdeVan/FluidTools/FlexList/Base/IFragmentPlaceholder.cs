/*
 * Internal node of a placeholder tree. It evaluates against a row context, writing into a result
 * passed by reference, and exposes child placeholders.
 */
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Base
{
	internal interface IFragmentPlaceholder
	{
		void Evaluate( FlexListRowEvaluationContext param, ref FlexListCellFragmentEvaluationResult result );
		IEnumerable<IFragmentPlaceholder> Children { get; }
	}
}
