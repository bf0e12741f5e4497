using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// Factory part for property names, e.g. "designation", "user-attribute[~PosNo]",
	/// "pressure[0]" (the property of the object on level 0) or "column[2]" (the heading of the
	/// second column). The names follow the same pattern as the column content parts.
	/// </summary>
	class PropertyParser : FragmentParser
	{
		private static readonly Regex m_PropertyRegex = new Regex(FlexColumnContentPartsCollection.PropertyPattern, RegexOptions.IgnorePatternWhitespace);

		private static readonly Regex m_ColumnHeaderRegex = new Regex(@"^column\[[0-9]+\]$", RegexOptions.IgnoreCase);

		private static readonly Regex m_LevelPropertyRegex = new Regex(@"^(?<name>.+)\[(?<level>-?[0-9]+)\]$");

		/// <summary>
		/// The running number of the row.
		/// </summary>
		internal const string RowIdName = "row-id";

		/// <summary>
		/// Every object row counts once unless its object says otherwise; grouping sums it up.
		/// </summary>
		internal const string QuantityName = "quantity";

		protected override Regex GetRegex()
		{
			return m_PropertyRegex;
		}

		/// <summary>
		/// A trailing object separator belongs to the text after the name, e.g. "Pos." gives the
		/// property "Pos" followed by the text ".".
		/// </summary>
		protected override IFlexListCellFragment CreateFragmentForMatch(Match match)
		{
			string name = match.Value;
			if (name.Length > 1 && name.EndsWith(".", StringComparison.Ordinal))
			{
				return new FlexListCellFragmentList(new List<IFlexListCellFragment>
				{
					CreateFragmentForName(name.Substring(0, name.Length - 1)),
					new FlexListCellFragmentFixedText(".")
				});
			}
			return CreateFragmentForName(name);
		}

		/// <summary>
		/// The quantity of a row's object: what the object says, or 1 for an object that does not
		/// know the property. Without objects (e.g. in a header row) the name stays as written.
		/// </summary>
		private class QuantityFragment : FlexListCellFragmentSimpleProperty
		{
			public QuantityFragment() : base(QuantityName)
			{
			}

			protected override IPropertyValue GetPropertyValue(IFlexListObject[] currentRowObjectList, int currentObjectIndex, Table.Base.ColumnCollection viewColumns, string dkiLanguage)
			{
				IPropertyValue value = base.GetPropertyValue(currentRowObjectList, currentObjectIndex, viewColumns, dkiLanguage);
				if (currentRowObjectList != null && currentRowObjectList.Length > 0 && (value == null || value == FlexListPropertyValue.PropertyNotFound))
				{
					return FlexListPropertyValue.Create("1");
				}
				return value;
			}
		}

		private static IFlexListCellFragment CreateFragmentForName(string name)
		{
			if (m_ColumnHeaderRegex.IsMatch(name))
			{
				return new FlexListCellFragmentColumnHeader(name);
			}
			if (string.Equals(name, RowIdName, StringComparison.OrdinalIgnoreCase))
			{
				return new FlexListCellFragmentObjectIndex();
			}
			if (string.Equals(name, QuantityName, StringComparison.Ordinal))
			{
				return new QuantityFragment();
			}
			Match levelMatch = m_LevelPropertyRegex.Match(name);
			if (levelMatch.Success && int.TryParse(levelMatch.Groups["level"].Value, out int level))
			{
				return new FlexListCellFragmentLevelProperty(levelMatch.Groups["name"].Value, level);
			}
			return new FlexListCellFragmentSimpleProperty(name);
		}
	}
}
