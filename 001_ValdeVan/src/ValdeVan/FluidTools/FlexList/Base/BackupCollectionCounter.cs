/*
 * Parses the combine(...) and concat(...) formula functions. Each parser's regex finds the call
 * with balanced parentheses, and the text between the outer parentheses goes back to Root for
 * parsing. Child fragments that evaluate to a bare ";" separator are dropped, and the rest are
 * wrapped in a composite fragment (combine) or a concat fragment (concat). Any exception while
 * parsing gives MelleLin.Empty.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace ValdeVan.FluidTools.FlexList.Base
{
	internal class CombineParser : FunctionParserBase
	{
		static readonly string FunctionName = "combine";
		/// <summary>
		/// Balancing groups: each inner '(' pushes onto 'open' and each ')' pops it, and the
		/// conditional fails while any remain, so "combine(a;(b))" matches as a whole. Matching is
		/// case-sensitive.
		/// </summary>
		public static readonly Regex m_CombineOperationRegex = new Regex(@"
			combine				 # The name of the function
			\(					  # First '('
				(?:				 
				[^()]			   # Match all non-functions                       
				|
				(?<open> \( )	   # Match '(', and capture into 'open'
				|
				(?<-open> \) )	  # Match ')', and delete the 'open' capture
				)+
				(?(open)(?!))	   # Fails if 'open' stack isn't empty!
			\)					  # Last ')'
			",
			RegexOptions.IgnorePatternWhitespace);

		protected override Regex GetRegex() => m_CombineOperationRegex;

		protected override FlexListFormulaFragment CreateFragmentForMatch(Match match)
		{
			try
			{
				// Strips the name, the first '(' and the last ')': "combine(a;b)" has 12 chars, so
				// 3 chars are taken from index 8, giving "a;b".
				var allItems = Root.CreateFragment(match.Value.Substring(FunctionName.Length + 1, match.Value.Length - FunctionName.Length - 2));

				var resultItems = new List<FlexListFormulaFragment>();
				foreach (var item in allItems.ChildFragments)
				{
					var childResult = new FlexListCellFragmentEvaluationResult();
					// Children are evaluated with null parameters only to recognize ';'
					// separators, which must not become arguments.
					item.Evaluate(null, ref childResult);
					if (!string.Equals(childResult.GetText(), ";", StringComparison.Ordinal))
					{
						resultItems.Add(item);
					}
				}

				return new FlexListCompositeFormulaFragment(resultItems);
			}
			catch (Exception)
			{
			}

			return MelleLin.Empty;
		}
	}

	internal class ConcatParser : FunctionParserBase
	{
		static readonly string FunctionName = "concat";
		public static readonly Regex m_ConcatOperationRegex = new Regex(@"
			concat				 # The name of the function
			\(					  # First '('
				(?:				 
				[^()]			   # Match all non-functions                       
				|
				(?<open> \( )	   # Match '(', and capture into 'open'
				|
				(?<-open> \) )	  # Match ')', and delete the 'open' capture
				)+
				(?(open)(?!))	   # Fails if 'open' stack isn't empty!
			\)					  # Last ')'
			",
			RegexOptions.IgnorePatternWhitespace);

		protected override Regex GetRegex() => m_ConcatOperationRegex;

		protected override FlexListFormulaFragment CreateFragmentForMatch(Match match)
		{
			try
			{
				// Same slicing with the six-letter name: "concat(x)" gives "x".
				var allItems = Root.CreateFragment(match.Value.Substring(FunctionName.Length + 1, match.Value.Length - FunctionName.Length - 2));

				var resultItems = new List<FlexListFormulaFragment>();
				foreach (var item in allItems.ChildFragments)
				{
					var childResult = new FlexListCellFragmentEvaluationResult();
					item.Evaluate(null, ref childResult);
					if (!string.Equals(childResult.GetText(), ";", StringComparison.Ordinal))
					{
						resultItems.Add(item);
					}
				}

				return new FlexListConcatFormulaFragment(resultItems);
			}
			catch (Exception)
			{
			}

			return MelleLin.Empty;
		}
	}
}
