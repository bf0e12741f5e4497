using System.Text.RegularExpressions;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// Factory part for percentage sign.
	/// </summary>
	class PredefinedVariableParser : FragmentParser
	{
		/// <summary>
		/// Matches % followed by word characters, e.g. "%Date"; a lone % is not matched.
		/// </summary>
		private static readonly Regex m_PredefinedVariablesRegex = new Regex("%\\w+");


		/// <summary>
		/// Gets the regex to used to recognize the text.
		/// </summary>
		/// <returns>Regex to search for.</returns>
		protected override Regex GetRegex()
		{
			return m_PredefinedVariablesRegex;
		}

		/// <summary>
		/// Creates the fragment for a match.
		/// </summary>
		/// <param name="match">Regex match</param>
		/// <returns>Fragment.</returns>
		protected override IFlexListCellFragment CreateFragmentForMatch(Match match)
		{
			// The variable name is kept as fixed text, percent sign included; it is not resolved
			// here.
			return new FlexListCellFragmentFixedText(match.Value);
		}
	}
}
