/*
 * Evaluates its child fragments in order and appends only the first non-empty result, so later
 * children act as fallbacks.
 */
using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Base
{
  /// <summary>
  /// A combination of fragments which results in a non-empty value(if present)
  /// </summary>
  internal class FlexListCellFragmentCombine : FlexListCellFragmentList
  {
    public FlexListCellFragmentCombine(IEnumerable<ICellFragment> fragments) : base(fragments) { }

    public override void Evaluate(FlexListRowEvaluationContext param, ref FlexListCellFragmentEvaluationResult result)
    {
      try
      {
        if (m_Fragments != null && m_Fragments.Count > 0)
        {
          foreach (var fragment in m_Fragments)
          {
            // Each child writes to a fresh result, so empty attempts leave the caller's result
            // untouched.
            var localResult = new FlexListCellFragmentEvaluationResult();
            fragment.Evaluate(param, ref localResult);
            if (!localResult.IsEmpty)
            {
              result.Append(localResult);
              return;
            }
          }
        }
      }
      catch (Exception) { }
    }
    public override IEnumerable<ICellFragment> ChildFragments
    {
      get
      {
        // Yields itself rather than its children, so a parser that collects child fragments keeps
        // the alternatives together as one unit instead of splicing them into a plain list.
        yield return this;
      }
    }
    protected override string GetDebugName()
    {
      return "Combine";
    }
  }
}
