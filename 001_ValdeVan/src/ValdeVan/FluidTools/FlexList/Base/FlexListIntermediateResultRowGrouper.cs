/*
 * Collapses rows that share the same values in their group-by columns into one row each, and
 * reduces every other column with the aggregate named in the matching dataFormats entry. Group
 * picks the group-by columns from the formats, PerformGrouping buckets rows by a key built from
 * those cells, and CreateGroupingResult builds one row per bucket. In that row, group-by cells
 * keep the first row's text, a merged extra-data template and the union of object IDs. Other cells
 * go to CalculateGroupFunctionResult for count, list, sum, min or max. Exceptions are caught at
 * each level and give empty, null or partial results.
 */
using ValdeVan.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValdeVan.FluidTools.FlexList.Base
{
	public static class FlexListIntermediateResultRowGrouper
	{
		/// <summary>
		/// Aggregated value for one output cell: text, extra data and the object IDs it came from.
		/// </summary>
		private class GroupingResult
		{
			public string Content { get; set; }
			public string ExtraData { get; set; }
			public long[] ObjectIDs { get; set; }
			public GroupingResult()
			{
			}

			public GroupingResult(string content)
			{
				Content = content;
			}

			public GroupingResult(string content, long[] ftObjectIDs) : this(content)
			{
				ObjectIDs = ftObjectIDs;
			}

			public GroupingResult(string content, long[] ftObjectIDs, string extraData) : this(content, ftObjectIDs)
			{
				ExtraData = extraData;
			}

			/// <summary>
			/// Returned as shared instances, not copies, so every empty or zero result is the same
			/// object.
			/// </summary>
			public static GroupingResult EmptyString = new GroupingResult("");
			public static GroupingResult Zero = new GroupingResult("0");
		}

		/// <summary>
		/// Read once when the type is initialized, so min and max use the culture current at that
		/// moment, not at call time.
		/// </summary>
		static readonly System.Globalization.CultureInfo m_Culture = System.Globalization.CultureInfo.CurrentCulture;
		static readonly System.Globalization.CompareOptions m_CompareOptions = System.Globalization.CompareOptions.None;


		public static List<FlexListIntermediateResultRow> Group(List<FlexListIntermediateResultRow> inputList, string[] dataFormats)
		{
			try
			{
				// A null input gives a new empty list, but an empty input is returned as the same
				// list object.
				if (inputList == null)
				{
					return new List<FlexListIntermediateResultRow>();
				}

				if (inputList.Count == 0)
				{
					return inputList;
				}

				// Without formats, or when the first row's width differs from the format count,
				// the original list comes back ungrouped.
				if (dataFormats == null || dataFormats.Length == 0)
				{
					return inputList;
				}

				if (inputList[0].Content.Length != dataFormats.Length)
				{
					return inputList;
				}

				var groupByCellIndices = FindGroupByCells(dataFormats);

				var grouped = PerformGrouping(inputList, groupByCellIndices);

				return CreateGroupingResult(grouped, dataFormats, groupByCellIndices);
			}
			catch (Exception)
			{
			}

			// Reached only after an exception; callers then get an empty list, not the input.
			return new List<FlexListIntermediateResultRow>();
		}

		private static IDictionary<string, IList<FlexListIntermediateResultRow>> PerformGrouping(IList<FlexListIntermediateResultRow> inputList, IList<int> groupIndices)
		{
			var result = new Dictionary<string, IList<FlexListIntermediateResultRow>>();
			try
			{
				foreach (var inputItem in inputList)
				{
					// The key joins the group-by cells, each prefixed with its length, so
					// "ab"+"c" and "a"+"bc" fall into different groups.
					var key = CreateKey(groupIndices, inputItem.Content);
					if (result.TryGetValue(key, out IList<FlexListIntermediateResultRow> existingValue))
					{
						existingValue.Add(inputItem);
					}
					else
					{
						result[key] = new List<FlexListIntermediateResultRow>() { inputItem };
					}
				}
			}
			catch (Exception)
			{
			}

			return result;
		}

		private static List<FlexListIntermediateResultRow> CreateGroupingResult(IDictionary<string, IList<FlexListIntermediateResultRow>> groupedElements, string[] dataFormats, IList<int> groupByCellIndices)
		{
			var result = new List<FlexListIntermediateResultRow>();
			try
			{
				foreach (var group in groupedElements.Values)
				{
					// Width comes from the group's first row; each group has at least one row,
					// since PerformGrouping creates every list with its first member.
					var rowLength = group[0].Content.Length;
					var resultItem = new FlexListIntermediateResultRow(rowLength);
					for (int i = 0; i < rowLength; i++)
					{
						if (groupByCellIndices.Contains(i))
						{
							// All rows in the group share this cell's text by construction of the
							// key (null and empty count as equal), so the first row's text stands
							// for all.
							resultItem.Content[i] = group[0].Content[i];
							resultItem.ExtraDatas[i] = CreateGroupedExtraDatas(i, group);
							var groupedObjectIDs = new List<long>();
							foreach (var item in group)
							{
								// Object IDs are unioned over every row of the group in first-seen
								// order.
								CollectObjectIDs(groupedObjectIDs, item.GetObjectIDs(i));
							}

							resultItem.ObjectIDs[i] = groupedObjectIDs.ToArray();
						}
						else
						{
							// Non-group columns use their format string as the aggregate name.
							var functionResult = CalculateGroupFunctionResult(dataFormats[i], i, group);
							resultItem.Content[i] = functionResult.Content;
							resultItem.ExtraDatas[i] = functionResult.ExtraData;
							resultItem.ObjectIDs[i] = functionResult.ObjectIDs;
						}
					}
					result.Add(resultItem);
				}
			}
			catch (Exception)
			{
			}

			// After an exception this holds only the rows finished before it.
			return result;
		}

		private static string CreateGroupedExtraDatas(int cellIndex, IList<FlexListIntermediateResultRow> group)
		{
			try
			{
				var firstExtraData = group[0].ExtraDatas[cellIndex];
				// Built from the first row only; its |$i$| placeholders are later replaced with
				// the merged IDs of parameter i.
				var firstTemplate = group[0].Templates[cellIndex].CreateTemplateInfoFrom(firstExtraData);
				if (group[0].Templates[cellIndex].TextParamaters == null || group[0].Templates[cellIndex].TextParamaters.Count == 0)
				{
					//nothing to do
					return firstTemplate;
				}

				// Sized from the first row's parameter count; slot i stays null until some row
				// supplies IDs for parameter i, and a null slot leaves its placeholder unchanged.
				var allParamaters = new List<long>[group[0].Templates[cellIndex].TextParamaters.Count];

				foreach (var inputItem in group)
				{
					var paramaters = inputItem.Templates[cellIndex].TextParamaters;
					if (paramaters == null || paramaters.Count == 0)
					{
						continue;
					}

					for (int i = 0; i < paramaters.Count; i++)
					{
						if (paramaters[i].ObjectIDs.Length == 0)
						{
							continue;
						}

						if (allParamaters[i] == null)
						{
							allParamaters[i] = new List<long>();
						}

						foreach (var id in paramaters[i].ObjectIDs)
						{
							if (!allParamaters[i].Contains(id))
							{
								allParamaters[i].Add(id);
							}
						}
					}
				}

				for (int i = 0; i < allParamaters.Length; i++)
				{
					if (allParamaters[i] != null)
					{
						// IDs 5 and 9 on parameter 0 give "[O5;O9]", which replaces "|$0$|" in the
						// template.
						string replacementString = "[O" + string.Join(";O", Array.ConvertAll(allParamaters[i].ToArray(), item => item.ToString())) + "]";
						firstTemplate = firstTemplate.Replace(string.Format(@"|${0}$|", i), replacementString);
					}
				}

				return firstTemplate;
			}
			catch (Exception)
			{
			}

			// Null becomes the cell's extra data in CreateGroupingResult.
			return null;
		}

		private static GroupingResult CalculateGroupFunctionResult(string groupFunctionDefinition, int index, IList<FlexListIntermediateResultRow> groupedInputElements)
		{
			try
			{
				// Names match case-insensitively; an empty or unrecognized name gives an empty
				// cell with no object IDs.
				if (string.IsNullOrEmpty(groupFunctionDefinition))
				{
					return GroupingResult.EmptyString;
				}
				else if (string.Equals(groupFunctionDefinition, "count", StringComparison.OrdinalIgnoreCase))
				{
					return PerformCountGrouping(index, groupedInputElements);
				}
				else if (string.Equals(groupFunctionDefinition, "list", StringComparison.OrdinalIgnoreCase))
				{
					return PerformListGrouping(index, groupedInputElements);
				}
				else if (string.Equals(groupFunctionDefinition, "sum", StringComparison.OrdinalIgnoreCase))
				{
					return PerformSumGrouping(index, groupedInputElements);
				}
				else if (string.Equals(groupFunctionDefinition, "min", StringComparison.OrdinalIgnoreCase))
				{
					return PerformMinGrouping(index, groupedInputElements);
				}
				else if (string.Equals(groupFunctionDefinition, "max", StringComparison.OrdinalIgnoreCase))
				{
					return PerformMaxGrouping(index, groupedInputElements);
				}
			}
			catch (Exception)
			{
			}

			return GroupingResult.EmptyString;
		}

		private static GroupingResult PerformCountGrouping(int index, IList<FlexListIntermediateResultRow> inputRows)
		{
			if (inputRows == null || inputRows.Count == 0)
			{
				return GroupingResult.Zero;
			}

			// Counts every row, including rows whose cell is empty: three rows give "3".
			var resultValue = inputRows.Count;
			var groupItemObjectIDs = new List<long>();
			foreach (var item in inputRows)
			{
				CollectObjectIDs(groupItemObjectIDs, item.GetObjectIDs(index));
			}

			return new GroupingResult(resultValue.ToString(), groupItemObjectIDs.ToArray());
		}


		private static GroupingResult PerformListGrouping(int index, IList<FlexListIntermediateResultRow> inputRows)
		{
			if (inputRows == null || inputRows.Count == 0)
			{
				return GroupingResult.EmptyString;
			}

			var resultValue = "";
			var resultExtraDatas = "";
			var groupItemObjectIDs = new List<long>();
			foreach (var item in inputRows)
			{
				// Empty cells add no text, extra data or object IDs: contents "A", "", "B" give
				// "A, B".
				if (!string.IsNullOrEmpty(item.GetContent(index)))
				{
					if (!string.IsNullOrEmpty(resultValue))
					{
						resultValue += ", ";
					}

					if (!string.IsNullOrEmpty(resultExtraDatas))
					{
						resultExtraDatas += ", ";
					}

					resultValue += item.GetContent(index);
					resultExtraDatas += item.GetExtraData(index);
					CollectObjectIDs(groupItemObjectIDs, item.GetObjectIDs(index));
				}
			}

			return new GroupingResult(resultValue, groupItemObjectIDs.ToArray(), resultExtraDatas);
		}

		private static GroupingResult PerformSumGrouping(int index, IList<FlexListIntermediateResultRow> inputRows)
		{
			if (inputRows == null || inputRows.Count == 0)
			{
				return GroupingResult.Zero;
			}

			double resultValue = 0;
			var groupItemObjectIDs = new List<long>();
			foreach (var item in inputRows)
			{
				if (!string.IsNullOrEmpty(item.GetContent(index)))
				{
					// Parsed with the current culture but written with the invariant culture.
					// Cells that fail to parse are skipped, and so are their object IDs: "1", "x",
					// "2.5" give "3.5" where the current culture uses a period as decimal
					// separator.
					if (double.TryParse(item.GetContent(index), out double itemDblValue))
					{
						resultValue += itemDblValue;
						CollectObjectIDs(groupItemObjectIDs, item.GetObjectIDs(index));
					}
				}
			}

			return new GroupingResult(resultValue.ToString(System.Globalization.CultureInfo.InvariantCulture), groupItemObjectIDs.ToArray());
		}

		private static GroupingResult PerformMinGrouping(int index, IList<FlexListIntermediateResultRow> inputRows)
		{
			if (inputRows == null || inputRows.Count == 0)
			{
				return GroupingResult.EmptyString;
			}

			// Starts from the first row even if its cell is empty; any later non-empty cell then
			// replaces it. Only the winning row's extra data and object IDs are kept, not a union.
			var resultValue = inputRows[0].GetContent(index);
			var resultExtraDatas = inputRows[0].GetExtraData(index);
			var groupItemObjectIDs = inputRows[0].GetObjectIDs(index);
			for (int i = 1; i < inputRows.Count; i++)
			{
				if (!string.IsNullOrEmpty(inputRows[i].GetContent(index)))
				{
					// Replaced only when the current value sorts strictly higher, so ties keep the
					// earlier row.
					if (string.IsNullOrEmpty(resultValue) || NaturalComparer.Compare(resultValue, inputRows[i].GetContent(index), m_Culture, m_CompareOptions) > 0)
					{
						resultValue = inputRows[i].GetContent(index);
						resultExtraDatas = inputRows[i].GetExtraData(index);
						groupItemObjectIDs = inputRows[i].GetObjectIDs(index);
					}
				}
			}

			return new GroupingResult(resultValue, groupItemObjectIDs, resultExtraDatas);
		}

		private static GroupingResult PerformMaxGrouping(int index, IList<FlexListIntermediateResultRow> inputRows)
		{
			if (inputRows == null || inputRows.Count == 0)
			{
				return GroupingResult.EmptyString;
			}

			var resultValue = inputRows[0].GetContent(index);
			var resultExtraDatas = inputRows[0].GetExtraData(index);
			var groupItemObjectIDs = inputRows[0].GetObjectIDs(index);
			for (int i = 1; i < inputRows.Count; i++)
			{
				if (!string.IsNullOrEmpty(inputRows[i].GetContent(index)))
				{
					// Mirror of min: replaced only when the current value sorts strictly lower, so
					// ties keep the earlier row.
					if (string.IsNullOrEmpty(resultValue) || NaturalComparer.Compare(resultValue, inputRows[i].GetContent(index), m_Culture, m_CompareOptions) < 0)
					{
						resultValue = inputRows[i].GetContent(index);
						resultExtraDatas = inputRows[i].GetExtraData(index);
						groupItemObjectIDs = inputRows[i].GetObjectIDs(index);
					}
				}
			}

			return new GroupingResult(resultValue, groupItemObjectIDs, resultExtraDatas);
		}

		private static void CollectObjectIDs(List<long> collectedObjectIDs, long[] itemObjectIDs)
		{
			// Null arrays are ignored; duplicates are dropped with a linear Contains, keeping
			// first-seen order.
			if (itemObjectIDs == null || collectedObjectIDs == null)
			{
				return;
			}

			foreach (var itemObjectID in itemObjectIDs)
			{
				if (!collectedObjectIDs.Contains(itemObjectID))
				{
					collectedObjectIDs.Add(itemObjectID);
				}
			}
		}

		private static IList<int> FindGroupByCells(string[] dataFormats)
		{
			var result = new List<int>();
			for (int i = 0; i < dataFormats.Length; i++)
			{
				// A null or empty format counts as a group-by column, the same as "group" in any
				// letter case.
				if (string.IsNullOrEmpty(dataFormats[i]) || string.Equals(dataFormats[i], "group", StringComparison.OrdinalIgnoreCase))
				{
					result.Add(i);
				}
			}

			return result;
		}

		private static string CreateKey(IList<int> groupIndices, string[] inputItem)
		{
			string result = "";
			try
			{
				foreach (var index in groupIndices)
				{
					// A null cell becomes "0:" like an empty one; with no group-by columns every
					// key is "" and all rows form one group.
					result += (inputItem[index] ?? "").Length + ":" + inputItem[index];
				}
			}
			catch { }

			return result;
		}
	}
}
