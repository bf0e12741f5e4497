/*
 * Turns one row of source objects into an intermediate result row. A single evaluation context is
 * built from the row's objects, the current index, the view columns, the unknown-property setting
 * and the language, and each cell fragment is evaluated against it. Position i of the fragment
 * array fills position i of the row's content, content info, read reference and evaluation result
 * arrays. Text and content info are both produced through the given translator.
 */
using ValdeVan.Common;
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Table.Base;
using System;

namespace ValdeVan.FluidTools.FlexList.Base
{
    /// <summary>
    /// Evaluator zur Berechnung des Inhalts einer Zelle
    /// </summary>
    internal class FlexListCellContentEvaluator
    {
        public FlexListCellContentEvaluator()
        {
        }

        /// <summary>
        /// Wendet die ValueFragments auf die Daten der aktuellen Zeile an, um Ziel-Zeilen-Informationen zu berechnen.
        /// </summary>
        public static FlexListIntermediateResultRow ReplacePropertyNamesWithValues(
            IFlexListCellFragment[] positionRowCellFragments, IFlexListObject[] currentRowObjectList, int currentObjectIndex, ColumnCollection viewColumns, bool replaceUnknownPropertiesWithEmptyString, IContentTranslator translator, string dkiLanguage)
        {
            FlexListIntermediateResultRow resultRow;
            resultRow = null;

            // A null fragment array yields a null row, not an empty one.
            if (positionRowCellFragments == null)
            {
                return resultRow;
            }

            // With zero fragments the size constructor allocates no arrays, and the loop below
            // never runs.
            resultRow = new FlexListIntermediateResultRow( positionRowCellFragments.Length )
                                     {
                                         Objects = currentRowObjectList
                                     };

            // An exception ends the loop, and the row is returned with only the cells filled
            // before it.
            try
            {
                var content = new FlexListCellEvaluationContext()
                               {
                                   Objects = currentRowObjectList,
                                   CurrentObjectIndex = currentObjectIndex,
                                   ViewColumns = viewColumns,
                                   HideUnknownProperties = replaceUnknownPropertiesWithEmptyString,
                                   DkiLanguage = dkiLanguage
                               };

                for (int position = 0; position < positionRowCellFragments.Length; position++)
                {
                    // An empty slot gets empty text, while its content info, read references and
                    // evaluation result stay null.
                    if (positionRowCellFragments[position] == null)
                    {
                        resultRow.Content[position] = string.Empty;
                    }
                    else
                    {
                        // A fresh result for each cell keeps one cell's text and read references
                        // out of the next cell.
                        FlexListCellFragmentEvaluationResult evaluationResult = new FlexListCellFragmentEvaluationResult();
                        positionRowCellFragments[position].Evaluate( content, ref evaluationResult );

                        resultRow.Content[position] = evaluationResult.GetText( translator );
                        resultRow.ContentInfos[position] = evaluationResult.CreateContentInfo( translator );
                        resultRow.ReadReferences[position] = evaluationResult.ReadReferences.ToArray();
                        resultRow.EvaluationResults[position] = evaluationResult;
                    }
                }
            }
            catch (Exception)
            {
            }

            return resultRow;
        }
    }
}
