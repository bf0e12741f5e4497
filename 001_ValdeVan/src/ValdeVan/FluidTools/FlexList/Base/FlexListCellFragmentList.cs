using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// Fragment List.
	/// </summary>
	class FlexListCellFragmentList : IFlexListCellFragment
	{
		/// <summary>
		/// The evaluable fragments
		/// </summary>
		protected List<IFlexListCellFragment> m_Fragments;

		/// <summary>
		/// Initializes a new instance of the <see cref="FlexListCellFragmentList"/> class.
		/// </summary>
		/// <param name="fragments">Fragments</param>
		public FlexListCellFragmentList(IEnumerable<IFlexListCellFragment> fragments)
		{
			if (fragments != null)
			{
				// The sequence is copied, so later changes to the passed collection do not affect
				// this list.
				m_Fragments = new List<IFlexListCellFragment>(fragments);
			}
			else
			{
				m_Fragments = new List<IFlexListCellFragment>();
			}
		}

		/// <summary>
		/// Evaluates the fragments for the specified context.
		/// </summary>
		/// <param name="param"> The Row Evaluation context. </param>
		/// <param name="result"> The evaluation result that shall apply what is evaluated here. </param>
		public virtual void Evaluate(FlexListRowEvaluationContext param, ref FlexListCellFragmentEvaluationResult result)
		{
			try
			{
				// Fragments run in order, each appending to the same result, so order sets the
				// order of the text.
				if ((m_Fragments != null) && (m_Fragments.Count > 0))
				{
					foreach (IFlexListCellFragment fragment in m_Fragments)
					{
						fragment.Evaluate(param, ref result);
					}
				}
			}
			catch (Exception) { }
		}


        /// <summary>
        /// Gets the child fragments.
        /// </summary>
        public virtual IEnumerable<IFlexListCellFragment> ChildFragments
        {
            get
            {
                // Yields the direct fragments only; nested lists are not flattened here.
                if (m_Fragments != null && m_Fragments.Count > 0)
                {
                    foreach (IFlexListCellFragment fragment in m_Fragments)
                    {
                        yield return fragment;
                    }
                }
            }
        }


		/// <summary>
		/// Gets a string presentation of this instance (for logging/debugging..).
		/// </summary>
		public override string ToString()
		{
			string result = GetDebugName();
			result += "{";
			bool first = true;
			foreach (IFlexListCellFragment fragment in m_Fragments)
			{
				if (!first)
				{
					result += ";";
				}

				result += fragment.ToString();

				first = false;
			}

			result += "}";
			return result;
		}

		/// <summary>
		/// Gets the name of the debug.
		/// </summary>
		protected virtual string GetDebugName()
		{
			return "FragmentList";
		}
	}
}
