using System.Text.RegularExpressions;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// Factory part for plain text.
	/// </summary>
	class PlainTextParser : FragmentParser
	{
		/// <summary>
		/// Tries to create the fragment parts.
		/// </summary>
		/// <param name="original">The original to parse.</param>
		/// <returns>Factory chain.</returns>
		public override IFlexListCellFragment CreateFragment(string original)
		{
			// Terminal link: accepts any input unchanged as fixed text and never passes it on.
			return new FlexListCellFragmentFixedText(original);
		}

		/// <summary>
		/// Creates the fragment for a match.
		/// </summary>
		/// <param name="match">Regex match</param>
		/// <returns>Fragment.</returns>
		protected override IFlexListCellFragment CreateFragmentForMatch(Match match)
		{
			// Never used, since CreateFragment above is overridden.
			return null;
		}

		/// <summary>
		/// Gets the regex to used to recognize the text.
		/// </summary>
		/// <returns>Regex to search for.</returns>
		protected override Regex GetRegex()
		{
			return null;
		}
	}
}
