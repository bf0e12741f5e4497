using System;
using System.Collections.Generic;
using ValdeVan.Common;
using ValdeVan.FluidTools.Table.Base;

namespace ValdeVan.FluidTools.FlexList.Base
{
	/// <summary>
	/// Evaluates a list definition against a root object: every object selection of the definition
	/// selects its object paths, the position row of the view is filled in once per path, the rows
	/// are grouped and sorted as the definition says, and the result is a copy of the view whose
	/// header rows are followed by one row per result row.
	/// </summary>
	public static class FlexListEvaluator
	{
		/// <summary>
		/// Never returns null. Without a definition or view the result has no table; a failure
		/// during evaluation leaves the rows evaluated so far.
		/// </summary>
		public static FlexListResult Evaluate(FlexListEvaluationParams evaluationParams)
		{
			FlexListResult result = new FlexListResult();
			if (evaluationParams == null || evaluationParams.ListDefinition == null || evaluationParams.ListDefinition.View == null)
			{
				return result;
			}

			FlexListDefinition definition = evaluationParams.ListDefinition;
			FlexListView view = definition.View;
			IContentTranslator translator = evaluationParams.ContentTranslator;
			string dkiLanguage = evaluationParams.ObjectDataBase;

			FlexListView table = view.CreateCopy();
			result.Table = table;

			try
			{
				int positionRowIndex = view.GetPositionRowIndex();
				int headerRows = view.GetNumberOfHeaderRows();
				FlexListCellFragmentFactory factory = new FlexListCellFragmentFactory();

				EvaluateHeaderRows(table, headerRows, factory, translator, dkiLanguage);

				// Only the header rows stay; the position row and anything below it are replaced
				// by the result rows.
				while (table.Rows.Count > headerRows)
				{
					table.Rows.RemoveAt(table.Rows.Count - 1);
				}

				if (positionRowIndex < 0)
				{
					return result;
				}

				IFlexListCellFragment[] fragments = factory.CreateFragment(view.GetPositionRowTemplate());
				List<FlexListIntermediateResultRow> rows = EvaluateRows(definition, evaluationParams, fragments, view.Columns, translator, dkiLanguage);

				string[] groupFunctions = view.GetGroupFunctions();
				if (IsToBeGrouped(definition, groupFunctions))
				{
					rows = FlexListIntermediateResultRowGrouper.Group(rows, groupFunctions);
				}

				if (definition.SortResult)
				{
					rows = Sort(rows, view.Sorting.GetCriteriaFor(0, false));
				}

				NumberRows(rows, fragments);

				AppendRows(table, view, positionRowIndex, rows);
			}
			catch (Exception ex)
			{
				FLUIDDebug.OutputToDebugWindow(ex);
			}

			return result;
		}

		/// <summary>
		/// Header cells are labels: their expressions (e.g. "column[1]" for the first column's
		/// heading) are evaluated without objects, and unknown names stay as they are written.
		/// </summary>
		private static void EvaluateHeaderRows(FlexListView table, int headerRows, FlexListCellFragmentFactory factory, IContentTranslator translator, string dkiLanguage)
		{
			FlexListRowEvaluationContext context = new FlexListRowEvaluationContext()
			{
				Objects = new IFlexListObject[0],
				CurrentObjectIndex = 0,
				ViewColumns = table.Columns,
				HideUnknownProperties = false,
				DkiLanguage = dkiLanguage
			};

			for (int row = 0; row < headerRows && row < table.Rows.Count; row++)
			{
				for (int column = 0; column < table.Columns.Count; column++)
				{
					if (!table.IsValidMainCell(row, column))
					{
						continue;
					}
					CellBase cell = table.GetMainCell(row, column);
					string content = cell.Content as string;
					if (string.IsNullOrEmpty(content))
					{
						continue;
					}
					FlexListCellFragmentEvaluationResult evaluation = new FlexListCellFragmentEvaluationResult();
					factory.CreateFragment(content).Evaluate(context, ref evaluation);
					cell.Content = evaluation.GetText(translator);
				}
			}
		}

		/// <summary>
		/// One row per selected object path, selections in their order. The running index of the
		/// rows starts at 1.
		/// </summary>
		private static List<FlexListIntermediateResultRow> EvaluateRows(FlexListDefinition definition, FlexListEvaluationParams evaluationParams, IFlexListCellFragment[] fragments, ColumnCollection columns, IContentTranslator translator, string dkiLanguage)
		{
			List<FlexListIntermediateResultRow> rows = new List<FlexListIntermediateResultRow>();
			if (evaluationParams.RootObject == null || definition.ObjectSelection == null)
			{
				return rows;
			}

			int index = 0;
			foreach (FlexListObjectSelection selection in definition.ObjectSelection)
			{
				ISimpleTreeNode<IFlexListObject[]> tree = selection.SelectObjects(evaluationParams.RootObject, definition.IncompleteSubSelections, false, evaluationParams.circuitIDs, definition.ExcludeGlobalObjects);
				foreach (ISimpleTreeNode<IFlexListObject[]> path in new FlexListSelectedObjectEnumerableAllVariations(tree))
				{
					index++;
					FlexListIntermediateResultRow row = FlexListCellContentEvaluator.ReplacePropertyNamesWithValues(fragments, path.Data, index, columns, true, translator, dkiLanguage);
					if (row != null)
					{
						rows.Add(row);
					}
				}
			}
			return rows;
		}

		/// <summary>
		/// Rows are grouped when the definition asks for it, or when it can be grouped and a
		/// column names a group function (as the lists built in code do).
		/// </summary>
		private static bool IsToBeGrouped(FlexListDefinition definition, string[] groupFunctions)
		{
			if (definition.GroupResult)
			{
				return true;
			}
			if (!definition.IsGroupable || groupFunctions == null)
			{
				return false;
			}
			foreach (string groupFunction in groupFunctions)
			{
				if (!string.IsNullOrEmpty(groupFunction))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Stable sort by the texts of the sort columns, each compared in its own order; rows that
		/// compare equal keep their order.
		/// </summary>
		internal static List<FlexListIntermediateResultRow> Sort(List<FlexListIntermediateResultRow> rows, FlexListSortCriteriaList criteria)
		{
			if (rows == null || rows.Count < 2 || criteria == null || criteria.Count == 0)
			{
				return rows;
			}

			List<KeyValuePair<int, FlexListIntermediateResultRow>> indexed = new List<KeyValuePair<int, FlexListIntermediateResultRow>>(rows.Count);
			for (int i = 0; i < rows.Count; i++)
			{
				indexed.Add(new KeyValuePair<int, FlexListIntermediateResultRow>(i, rows[i]));
			}

			indexed.Sort((a, b) =>
			{
				foreach (FlexListSortInfo criterion in criteria)
				{
					if (criterion == null)
					{
						continue;
					}
					FlexListSortParameters order = criterion.SortOrder ?? FlexListSortParameters.Natural;
					string x = a.Value.GetContent(criterion.ColumnIndex) ?? "";
					string y = b.Value.GetContent(criterion.ColumnIndex) ?? "";
					int compared = criterion.Descending ? order.Compare(y, x, StringComparison.CurrentCulture) : order.Compare(x, y, StringComparison.CurrentCulture);
					if (compared != 0)
					{
						return compared;
					}
				}
				return a.Key.CompareTo(b.Key);
			});

			List<FlexListIntermediateResultRow> sorted = new List<FlexListIntermediateResultRow>(rows.Count);
			foreach (KeyValuePair<int, FlexListIntermediateResultRow> item in indexed)
			{
				sorted.Add(item.Value);
			}
			return sorted;
		}

		/// <summary>
		/// A column that shows only the running number ("row-id") is numbered 1, 2, 3 ... in the
		/// final order of the rows.
		/// </summary>
		private static void NumberRows(List<FlexListIntermediateResultRow> rows, IFlexListCellFragment[] fragments)
		{
			if (rows == null || fragments == null)
			{
				return;
			}
			for (int column = 0; column < fragments.Length; column++)
			{
				if (!(fragments[column] is FlexListCellFragmentObjectIndex))
				{
					continue;
				}
				for (int i = 0; i < rows.Count; i++)
				{
					if (rows[i].Content != null && column < rows[i].Content.Length)
					{
						rows[i].Content[column] = (i + 1).ToString();
					}
				}
			}
		}

		/// <summary>
		/// Each result row takes the properties and cell formats of the position row. Cells that
		/// carry a terminal link marker become link cells.
		/// </summary>
		private static void AppendRows(FlexListView table, FlexListView view, int positionRowIndex, List<FlexListIntermediateResultRow> rows)
		{
			FlexListResultCell[] templateCells = view.GetPositionRowCells();
			IRowProperties rowTemplate = view.Rows[positionRowIndex];

			foreach (FlexListIntermediateResultRow resultRow in rows)
			{
				int rowIndex = table.Rows.Count;
				table.Rows.Insert(rowIndex, rowTemplate);

				for (int column = 0; column < table.Columns.Count; column++)
				{
					if (!table.IsValidMainCell(rowIndex, column))
					{
						continue;
					}

					FlexListResultCell cell = (column < templateCells.Length && templateCells[column] != null)
						? (FlexListResultCell)templateCells[column].CreateCopy()
						: new FlexListResultCell(new TextCell());
					cell.Content = resultRow.GetContent(column);
					cell.ContentInfo = resultRow.GetContentInfo(column);
					long[] objectIDs = resultRow.GetReadReferences(column);
					cell.FlexListObjectIDs = objectIDs == null ? new long[0] : (long[])objectIDs.Clone();

					string content = cell.Content as string;
					if (content != null && (content.Contains("%%LINKPLUG%%") || content.Contains("%%WIRELINK%%")))
					{
						cell = new FlexListResultCell_Link(cell);
					}

					table.SetCell(rowIndex, column, cell);
				}
			}
		}
	}
}
