using System.Text.RegularExpressions;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// Factory part for text in quotes.
	/// </summary>
	class QuotedTextParser : FragmentParser
	{
		/// <summary>
		/// Lazy match from one quote to the next; the "\"" alternative catches a doubled quote so
		/// that "" yields the text of a single quote.
		/// </summary>
		private static readonly Regex m_TextInQuotesRegex = new Regex("\"(\"|.*?)\"");


		/// <summary>
		/// Gets the regex to used to recognize the text.
		/// </summary>
		/// <returns>Regex to search for.</returns>
		protected override Regex GetRegex()
		{
			return m_TextInQuotesRegex;
		}

		/// <summary>
		/// Creates the fragment for a match.
		/// </summary>
		/// <param name="match">Regex match</param>
		/// <returns>Fragment.</returns>
		protected override IFlexListCellFragment CreateFragmentForMatch(Match match)
		{
			// The pattern has one group, so the quote-free text is normally used; the full match
			// is only a fallback.
			if (match.Groups.Count == 2)
			{
				return new FlexListCellFragmentFixedText(match.Groups[1].Value);
			}
			else
			{
				return new FlexListCellFragmentFixedText(match.Value);
			}
		}
	}
}
