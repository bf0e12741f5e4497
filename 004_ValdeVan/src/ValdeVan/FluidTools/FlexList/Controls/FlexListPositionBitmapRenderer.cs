/*
 * Adds room for a position row to the table bitmap. The total height grows by PositionRowOffset
 * times m_ScaleFactor, and the row position at the view's position row index moves down by
 * PositionRowOffset. Both overrides start from the base results, so the base layout is computed
 * first.
 */
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.Table.Controls;
using ValdeVan.FluidTools.Table.Base;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    public class FlexListPositionBitmapRenderer : TableBitmapRenderer
    {
        public int PositionRowOffset { get; set; }

        public FlexListPositionBitmapRenderer()
        {
            PositionRowOffset = 10;
        }

        protected override Size CalculateTableDimensions(Table2D table)
        {
            Size calculatedTableDimension = base.CalculateTableDimensions(table);
            // An empty base size stays empty. Otherwise, with the default offset 10 and a scale
            // factor of 1.25, the height grows by Ceiling(12.5) = 13.
            if (!calculatedTableDimension.IsEmpty)
                calculatedTableDimension.Height += (int)Math.Ceiling(PositionRowOffset * m_ScaleFactor);

            return calculatedTableDimension;
        }

        protected override List<double> CalculateRowPositions(Table2D table)
        {
            List<double> result = base.CalculateRowPositions(table);

            FlexListView flexListView = table as FlexListView;
            if (flexListView != null)
            {
                int positionRowIndex = flexListView.GetPositionRowIndex();
                // -1 means the view has no position row. Only that single entry is shifted; the
                // entries after it keep the base values.
                if (positionRowIndex != -1 && result != null && positionRowIndex < result.Count)
                    result[positionRowIndex] += PositionRowOffset;
            }
            return result;
        }
    }
}
