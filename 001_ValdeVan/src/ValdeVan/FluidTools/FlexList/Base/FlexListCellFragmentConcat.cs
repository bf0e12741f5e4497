/*
 * Holds two cell fragments. One evaluates its child fragments in order and appends each non-empty
 * partial result to the shared result. The other appends the constant quantity 1 for any non-null
 * item.
 */
using System;
using System.Collections.Generic;
using Definitions = ValdeVan.FluidTools.FlexList.Base;

namespace ValdeVan.FluidTools.FlexList.Base
{
   internal class FlexListCellFragmentConcat : FlexListCellFragmentList
    {
        public FlexListCellFragmentConcat(IEnumerable<IFlexListCellFragment> fragments) : base(fragments)
        { }
        public override void Evaluate(ItemProperties param, ref FlexListCellFragmentEvaluationResult result)
        {
            // An exception from a child ends the loop silently; results appended before it remain.
            try
            {
                if (m_Fragments != null && m_Fragments.Count > 0)
                {
                    foreach (IFlexListCellFragment _fragment in m_Fragments)
                    {
                        // Each child writes into a fresh result, so empty ones can be skipped
                        // without touching the shared result.
                        FlexListCellFragmentEvaluationResult _tempResult = new FlexListCellFragmentEvaluationResult();
                        _fragment.Evaluate(param, ref _tempResult);
                        if (!_tempResult.IsEmpty)
                        {
                            result.Append(_tempResult);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        public override IEnumerable<IFlexListCellFragment> ChildFragments
        {
            get
            {
                // Enumerating ChildFragments gives this fragment alone, not the wrapped children.
                yield return this;
                yield break;
            }
        }
        protected override string GetDebugName()
        {
            return "Concat";
        }
    }

    internal class FlexListCellFragmentQuantity : IFlexListCellFragment
    {
        public void Evaluate(ItemProperties param, ref FlexListCellFragmentEvaluationResult result)
        {
            try
            {
                // A null item leaves the result untouched; every other item counts as exactly one.
                if (param == null)
                {
                    return;
                }
                result.Append(FlexListPropertyValue.Create(1));

            }
            catch (Exception) { }
        }

        public IEnumerable<IFlexListCellFragment> ChildFragments
        {
            get
            {
                yield return this;
                yield break;
            }
        }
    }
}
