using System.Collections.Generic;
using ValdeVan.FluidTools.Table.Base;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// A part of a column's content expression (fixed text, a property, a function of parts) that
	/// adds its value for the current row to the cell's result.
	/// </summary>
	internal interface IFlexListCellFragment
	{
		void Evaluate( FlexListRowEvaluationContext param, ref FlexListCellFragmentEvaluationResult result );

		/// <summary>
		/// The parts a parser flattens this fragment into; a function fragment yields itself.
		/// </summary>
		IEnumerable<IFlexListCellFragment> ChildFragments { get; }
	}

	/// <summary>
	/// The row a content expression is evaluated for: its objects (one per selection level), the
	/// current one, the view's columns and the language of catalogue texts.
	/// </summary>
	internal class FlexListRowEvaluationContext
	{
		public IFlexListObject[] Objects { get; set; }
		public int CurrentObjectIndex { get; set; }
		public ColumnCollection ViewColumns { get; set; }

		/// <summary>
		/// Unknown properties give an empty text instead of their name.
		/// </summary>
		public bool HideUnknownProperties { get; set; }

		public string DkiLanguage { get; set; }
	}

	/// <summary>
	/// The fragment of an empty or unparsable expression: it adds nothing.
	/// </summary>
	internal class NullFragment : IFlexListCellFragment
	{
		public static readonly NullFragment Empty = new NullFragment();

		public void Evaluate( FlexListRowEvaluationContext param, ref FlexListCellFragmentEvaluationResult result )
		{
		}

		public IEnumerable<IFlexListCellFragment> ChildFragments
		{
			get { yield break; }
		}
	}

	/// <summary>
	/// The object classes and their properties a filter can be set on.
	/// </summary>
	public interface IFlexListObjectClassCollection
	{
		IEnumerable<FlexListObjectClass> FilterableObjects();
		IEnumerable<FlexListProperty> FilterableRightColumnProperties( string propSetName );
	}
}
