using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// This fragment contains a fixed text.
	/// </summary>
	class FlexListCellFragmentFixedText : IFlexListCellFragment
	{
		/// <summary>
		/// The empty fragment constant
		/// </summary>
		public static readonly FlexListCellFragmentFixedText Empty = new FlexListCellFragmentFixedText("");

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		public string Text
		{
			get;
			set;
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="FlexListCellFragmentFixedText"/> class.
		/// </summary>
		/// <param name="text"> The text. </param>
		public FlexListCellFragmentFixedText(string text)
		{
			Text = text;
		}


		/// <summary>
		/// Evaluates the fragment for the specified context.
		/// </summary>
		/// <param name="param"> The Row Evaluation context. </param>
		/// <param name="result"> The evaluation result that shall apply what is evaluated here. </param>
		public void Evaluate(FlexListRowEvaluationContext param, ref FlexListCellFragmentEvaluationResult result)
		{
			// Adds the text on every evaluation, even when it is empty or null.
			result.Append(FlexListPropertyValue.Create(Text));
		}


        /// <summary>
        /// Gets the child fragments.
        /// </summary>
        public IEnumerable<IFlexListCellFragment> ChildFragments
        {
            // A leaf fragment reports itself as its only child.
            get { yield return this; }
        }


		/// <summary>
		/// Gets the string presentation of this instance (for logging/debugging..).
		/// </summary>
		public override string ToString()
		{
			return string.Format("FixedText'{0}'", Text ?? "null");
		}
	}
}
