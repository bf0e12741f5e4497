using System;
using System.Collections.Generic;
using System.Drawing;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.Table.Controls;
using ValdeVan.FluidTools.Table.Base;
// a cell of a terminal link column (plug or wire link)
using FlexListCell = ValdeVan.FluidTools.FlexList.Base.FlexListResultCell_Link;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    /// <summary>
    /// Draws terminal link plugs and wire links on top of the cells drawn by the base renderer.
    /// This only applies when the table is a FlexListView.
    /// </summary>
    public class FlexListViewBitmapRenderer : TableBitmapRenderer
    {
        #region Constructor and fields

        private Color LinkColor = Color.Black;
        private Color _sharedTerminalLinkColor = Color.Red;

        /// <summary>
        /// Plug links are drawn in levels 1 to 4. Each level gets its own horizontal slot at level
        /// * width / (levels + 1). For a 50 px cell that puts level 1 at x + 10 and level 4 at x +
        /// 40.
        /// </summary>
        private const int MaxLinkLevels = 4;

        /// <summary>
        /// Multiplied by m_ScaleFactor when a line is drawn.
        /// </summary>
        private const float LineWidth = 3f;
        private const float Spacing = 4f;

        // Used to iterate over the terminal links.
        private List<int> _processedColumns;

        // Contains all terminal links, so that the used columns can be determined.
        private TerminalLinkHelper _terminalLinkHelper;

        /// <summary>Draws only the given cell range (SetClipRange).</summary>
        public void SetRange(Range range) => SetClipRange(range);

        // The names the list definitions' preview sets: the margin before the table (TopLeftMargin), the margin
        // after it (BottomRightMargin), and whether only the range set is drawn.
        public Point _borderOffset { get { return TopLeftMargin; } set { TopLeftMargin = value; } }
        public Point _cellSpace { get { return BottomRightMargin; } set { BottomRightMargin = value; } }
        public bool _useCustomRange
        {
            get { return m_ClipRangeSpecified; }
            set { if (!value) ClearClipRange(); }
        }

        /// <summary>The bottom left of the table's header rows (where a link line from above starts).</summary>
        private PointF HeaderLocation
        {
            get
            {
                double headerHeight = _terminalLinkHelper?.View?.GetHeightOfHeaderRows() ?? 0;
                return new PointF(Math.Max(m_TopLeftMargin.X, m_BorderOffset.X),
                    (float)(Math.Max(m_TopLeftMargin.Y, m_BorderOffset.Y) + headerHeight * m_ZoomFactor));
            }
        }

        /// <summary>The margin below and right of the table.</summary>
        private Point Margin => m_BottomRightMargin;

        #endregion

        #region DrawCells

        // Overrides TableBitmapRenderer.DrawCells() to draw the terminal links after the
        // table cells, so that the plugs appear in front of the terminal rectangles.
        protected override void DrawCells(Table2D table)
        {
            // Draw cell tags first.
            base.DrawCells(table);

            // Draw terminal links after the cell, so that the plugs are in front of the terminal rectangles.
            DrawLinkPlugsAndWireLinks(table);
        }

        // Iterates the cells and draws the terminal link plugs for each column that contains a linked cell.
        protected void DrawLinkPlugsAndWireLinks(Table2D table)
        {
            // Any other table type gets only the base cells.
            FlexListView flexListView = table as FlexListView;
            if (flexListView == null)
                return;

            // Initialize
            Initialize();

            // Find cells with terminal links in each column. Draw plugs for link cells,
            // draw wire links for wire cells.
            foreach (CellBase cell in flexListView.MainCells)
            {
                FlexListCell mainCell = cell as FlexListCell;
                if (mainCell != null)
                {
                    int column = mainCell.Column;
                    // Each column is drawn once. The first main cell found in a column decides,
                    // through IsLinkCell, whether the whole column shows plugs or wire links.
                    if (!_processedColumns.Contains(column))
                    {
                        if (mainCell.IsPlug)
                            DrawLinkPlugsInColumn(flexListView, column);
                        else
                            DrawWireLinksInColumn(flexListView, column);
                        _processedColumns.Add(column);
                    }
                }
            }
        }
        
        #endregion

        #region Helper methods

        // Initializes fields of this class.
        private void Initialize()
        {
            // Reset on every draw pass. With the helper set to null, the first column rebuilds it
            // for the current view.
            _processedColumns = new List<int>();
            _terminalLinkHelper = null;
        }

        // Draws the terminal link plugs in the column for the given flex list view.
        private void DrawLinkPlugsInColumn(FlexListView flexListView, int column)
        {
            // An exception ends drawing for this column only. The column loop in the caller still
            // goes on. This includes the one thrown when the helper could not be built and is
            // still null.
            try
            {
                // Retrieve and initialize needed information about the terminal links.
                InitializeHelperInfo(flexListView);

                // Draw the links of each link level. Links of terminals that are used
                // by more than one link are drawn in red, all others in black.
                for (int pass = 1; pass <= MaxLinkLevels; pass++)
                {
                    foreach (TerminalLinkHelper.LinkGroup info in _terminalLinkHelper.GetTerminalLinkInfos(pass))
                    {
                        // Terminals used by more than one link get the shared color. The pass
                        // number also fixes the horizontal slot.
                        Color linkColor = info.Links.Count > 1 ? _sharedTerminalLinkColor : LinkColor;

                        // Draw links using this terminal.
                        foreach (List<int> link in info.Links)
                            DrawLink(link, flexListView, column, pass, MaxLinkLevels, linkColor);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        // Draws the terminal wire links in the column for the given flex list view.
        private void DrawWireLinksInColumn(FlexListView flexListView, int column)
        {
            try
            {
                // Retrieve and initialize needed information about the terminal links.
                InitializeHelperInfo(flexListView);

                // Process the rows in the grid.
                foreach (TerminalLinkHelper.LinkGroup linkInfo in _terminalLinkHelper.GetTerminalLinkInfos(0))
                {
                    // Slots are spread over the links of this entry only. With 2 links they sit at
                    // 1/3 and 2/3 of the cell width.
                    int maxNumberOfLinkLevels = linkInfo.Links.Count;

                    // Draw links.
                    for (int linkLevel = 1; linkLevel <= maxNumberOfLinkLevels; linkLevel++)
                    {
                        // Use modified routing, if more than one wire link is used for a cell.
                        DrawLink(linkInfo.Links[linkLevel - 1], flexListView, column, linkLevel, maxNumberOfLinkLevels, LinkColor);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        // Draws the given link in the color given by linkColor.
        private void DrawLink(List<int> link, FlexListView flexListView, int column, int linkLevel, int maxNumberOfLevels, Color linkColor)
        {
            // x and y keep their last visible values, because the final segment after the loop
            // starts there.
            double x = 0;
            // A value below -1 means no visible cell has been drawn yet for this link.
            double lastY = -10;
            double y = 0;
            bool firstLineElement = true;
            bool foundLastLineElement = false;
            // Link entries are relative to the helper's FirstRow. Index 1 maps to row FirstRow.
            // Without a helper the entries are used as rows directly.
            int offset = _terminalLinkHelper != null ? _terminalLinkHelper.FirstRow - 1 : 0;

            // Draws the lines for the wire link.
            link.Sort();

            // Retrieve the highest index of the current link.
            int lastLinkCellIndex = 0;
            // The caller's list is sorted in place, so the last element is the highest index. An
            // empty link leaves 0.
            foreach (int i in link)
                lastLinkCellIndex = i;

            foreach (int ii in link)
            {
                CellBase cell = flexListView.GetMainCell(ii + offset, column);
                RectangleF rectangle = CalculateCellRectangle(cell);

                // Do not draw the link, if the cell is hidden.
                if (rectangle.Width <= 0 && rectangle.Height <= 0)
                {
                    // A hidden first cell clears firstLineElement. The next visible cell then
                    // draws its line up from the header, as if the link continued above. A hidden
                    // last cell extends the line to the bottom instead.
                    if (firstLineElement)
                    {
                        // Do not use the vertical line piece for the first element.
                        firstLineElement = false;
                    }
                    else if (ii == lastLinkCellIndex)
                        foundLastLineElement = true;

                    // lastY is not updated here, so the next visible cell connects to the previous
                    // visible one.
                    continue;
                }

                // Calculates horizontally shifted line offsets.
                double offsetVertical = (rectangle.Width / (double)(maxNumberOfLevels + 1)) * linkLevel;

                // Relative position of vertical line in a cell is based on link level.
                x = rectangle.X + offsetVertical;

                // Draw the plug at the center of the cell.
                y = rectangle.Y + rectangle.Height / 2;
                DrawPlug(x, y, linkColor);

                // Draw the vertical line to connect the current cell.
                // First line uses the vertical line part of the drawn plug and ends
                // at the table header.
                if (lastY > -1)
                    DrawVerticalLine(x, lastY, y, linkColor);
                else if (!firstLineElement)
                    DrawVerticalLine(x, HeaderLocation.Y, y, linkColor);

                // Runs after the first visible cell. The plug itself stands in for the first
                // cell's line piece.
                firstLineElement = false;
                lastY = y;
            }

            // Draws the link from the position of the last position to the bottom of the virtual area.
            if (foundLastLineElement)
            {
                // Example with height 500, Margin.Y 10 and scale 1: finalY is 488.5.
                // DrawVerticalLine adds half the width, so the line ends at 490.
                double finalY = m_VirtualBitmapSize.Height - Margin.Y - LineWidth / 2;
                DrawVerticalLine(x, y, finalY, linkColor);
            }
        }

        // Initializes the helper information e.g. needed to draw the terminal links.
        private void InitializeHelperInfo(FlexListView flexListView)
        {
            // The helper is rebuilt only when the view changes. The link information is collected
            // again on every call.
            try
            {
                // Initialize the helper information.
                if (_terminalLinkHelper == null || _terminalLinkHelper.View != flexListView)
                    _terminalLinkHelper = new TerminalLinkHelper(flexListView);

                // Store information about the terminal links.
                _terminalLinkHelper.CollectTerminalLinkInformation(0);

            }
            catch (Exception)
            {
            }
        }

        // Draws a terminal link plug at the position given by x and y.
        private void DrawPlug(double x, double y, Color linkColor)
        {
            // Nothing is drawn without a graphics surface.
            if (m_Graphics == null)
                return;

            // The diameter scales with the view. At scale 2 the plug is 14 px wide and centered on
            // (x, y).
            double diameter = 7 * m_ScaleFactor;
            using (Brush brush = new SolidBrush(linkColor))
            {
                m_Graphics.FillEllipse(brush, (float)(x - (diameter / 2)), (float)(y - (diameter / 2)), (float)(diameter), (float)(diameter));
            }
        }

        // Draws a vertical line at the position given by x
        // in the color given by linkColor.
        private void DrawVerticalLine(double x, double y1, double y2, Color linkColor)
        {
            if (m_Graphics == null)
                return;

            double width = LineWidth * m_ScaleFactor;
            using (Pen pen = new Pen(linkColor, (float)width))
            {
                // The end is pushed past y2 by half the pen width. At scale 1 a 3 px line to y2 =
                // 100 ends at 101.5.
                m_Graphics.DrawLine(pen, (float)x, (float)y1, (float)x, (float)(y2 + width / 2));
            }
        }

        #endregion
    }
}
