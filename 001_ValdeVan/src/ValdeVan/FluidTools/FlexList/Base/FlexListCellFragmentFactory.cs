using System;
using System.Collections.Generic;
using ValdeVan.Common;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// The FM.List Content expression fragment factory.
	/// </summary>
	class FlexListCellFragmentFactory
	{
		/// <summary>
		/// Stays null if chain setup throws, and CreateFragment would then fail.
		/// </summary>
		private FragmentParser m_FactoryChainRoot;

		/// <summary>
		/// Initializes a new instance of the <see cref="FlexListCellFragmentFactory"/> class.
		/// </summary>
		public FlexListCellFragmentFactory()
		{
			SetupFactoryChain();
		}

		/// <summary>
		/// Sets up the factory chain.
		/// </summary>
		protected virtual void SetupFactoryChain()
		{
			try
			{
				CombineParser combiner = new CombineParser();
				// Order matters: each parser gets the text before the next, and PlainTextParser
				// last takes whatever remains as fixed text.
				combiner.SetNext(new ConcatParser())
					.SetNext(new QuotedTextParser())
					.SetNext(new PredefinedVariableParser())
					.SetNext(new PropertyParser())
					.SetNext(new PlainTextParser());
				m_FactoryChainRoot = combiner;
				// Every parser is given the root so it can parse sub-texts from the start of the
				// chain.
				m_FactoryChainRoot.SetRoot(m_FactoryChainRoot);
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Tries to create the different fragments.
		/// </summary>
		/// <param name="original"> The original text. </param>
		public IFlexListCellFragment CreateFragment(string original)
		{
			return m_FactoryChainRoot.CreateFragment(original);
		}

		/// <summary>
		/// Creates list of fragments for a list of original texts (optimization)
		/// </summary>
		/// <param name="originals"> The original texts. </param>
		public IFlexListCellFragment[] CreateFragment(string[] originals)
		{
			// Null input returns null, while an empty array returns an empty array.
			if (originals == null)
			{
				return null;
			}
			if (originals.Length == 0)
			{
				return new IFlexListCellFragment[0];
			}

			IFlexListCellFragment[] result = new IFlexListCellFragment[originals.Length];
			for (int i = 0; i < originals.Length; i++)
			{
				result[i] = m_FactoryChainRoot.CreateFragment(originals[i]);
			}

			return result;
		}
	}
}
