/*
 * Draws a Table2D into an in-memory GDI+ bitmap and acts as the table's renderer visitor.
 * Visit(Table2D) runs a fixed sequence: Reset clears every cached layout value, InitializeBitmap
 * picks the cell range and sizes the bitmap, then the grid, the cells and finally the selection
 * are painted. Cells are placed through CalculateCellRectangle, which builds per-column and
 * per-row offsets and a rectangle cache on first use; InitializeBitmap must run first because it
 * fills the extra-space arrays and border offset and creates the Graphics whose clip is tested.
 * Each layout setter calls Reset, so changed settings take effect on the next draw. An optional
 * cell clip range limits which cells are laid out, and an optional clip rectangle limits which
 * pixels end up in the bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ValdeVan.Common;
using ValdeVan.FluidTools.Table.Base;
using GalriVia;
using static GalriVia.FTComponent.ComponentGraphics;

namespace ValdeVan.FluidTools.Table.Controls
{
    /// <summary>
    /// Renders a Table2D to a GDI+ bitmap.
    /// </summary>
    /// <example>
    /// 
    /// 	using (TableBitmapRenderer renderer = new TableBitmapRenderer()) 
    /// 	{			
    /// 		renderer.DrawSelection = false; 
    /// 		renderer.DrawGrid = false; 
    /// 		renderer.BackgroundColor = Color.White;
    /// 		renderer.TopLeftMargin = new Point(3,3);
    /// 		renderer.BottomRightMargin = new Point(0,0);
    /// 		renderer.FontSizeFactor = 1.0f;
    /// 		renderer.ZoomFactor = 1.0f;
    /// 		renderer.AdditionalLineSpaceFactor = 0.15f;
    /// 		renderer.AdditionalCellSpaceFactor = 0.15f;
    /// 		renderer.Visit(table);
    /// 		renderer.Bitmap.Save(OutputFile, ImageFormat.Png);
    /// 	}	
    /// 
    /// </example>
    public class TableBitmapRenderer : Base.ITableRenderer, IDisposable
    {
        #region Fields

        /// <summary>
        /// Draws onto m_Bitmap and is replaced whenever the bitmap is. It may carry the
        /// clip-rectangle translation and clip region, which CalculateCellRectangle reads to skip
        /// cells.
        /// </summary>
        protected Graphics m_Graphics;
        
        protected Bitmap m_Bitmap;

        /// <summary>
        /// Cache of laid-out rectangles keyed by main-cell position. Only cells inside the draw
        /// range that pass the clip test are stored. It is set to null whenever the layout may have
        /// changed.
        /// </summary>
        private Dictionary<Position, RectangleF> m_CellRectangles;

        /// <summary>
        /// Positions whose rectangles failed the clip test. Only the keys are used; the stored
        /// value is always 0.
        /// </summary>
        private Dictionary<Position, int> m_InvisibleCells;

        /// <summary>
        /// Layout multipliers. Zoom scales every unscaled table measure to pixels. The line-space
        /// factor adds that fraction of each row's height, and the cell-space factor adds that
        /// fraction of each column's width. The font factor scales only the text size.
        /// </summary>
        protected double m_ZoomFactor, m_AdditionalLineSpaceFactor, m_AdditionalCellSpaceFactor, m_FontSizeFactor;

        /// <summary>
        /// The zoom factor under the name derived renderers use.
        /// </summary>
        protected double m_ScaleFactor { get { return m_ZoomFactor; } }

        /// <summary>
        /// Half of the widest outer left and top border, in pixels. Cell origins start at the
        /// larger of this and TopLeftMargin, so a border wider than the margin is not cut off.
        /// </summary>
        protected Point m_BorderOffset;

        /// <summary>
        /// Full pixel size of the drawn range, including margins and border allowances. An empty
        /// value means a new layout is needed; Reset empties it and InitializeBitmap computes it
        /// again.
        /// </summary>
        protected Size m_VirtualBitmapSize;

        /// <summary>
        /// Extra height per row from AdditionalLineSpaceFactor, indexed by absolute row number.
        /// Rows outside the draw range keep 0.
        /// </summary>
        protected double[] m_AdditionalRowHeights;

        /// <summary>
        /// Unscaled top offsets of each row in the draw range, indexed relative to the range's
        /// first row.
        /// </summary>
        protected List<double> m_RowPositions;

        /// <summary>
        /// Unscaled left offsets of each column in the draw range, indexed relative to the range's
        /// first column.
        /// </summary>
        protected List<double> m_ColumnPositions;

        /// <summary>
        /// Extra width per column from AdditionalCellSpaceFactor, indexed by absolute column
        /// number. Columns outside the draw range keep 0.
        /// </summary>
        protected double[] m_AdditionalColumnWidths;

        /// <summary>
        /// When true, DetermineRangeToDraw uses m_CellClipRange, provided the table accepts it as a
        /// valid range.
        /// </summary>
        protected bool m_ClipRangeSpecified;

        /// <summary>
        /// m_RangeToDraw holds the rows and columns actually laid out in the current pass.
        /// m_CellClipRange is the range the caller asked for.
        /// </summary>
        protected Range m_RangeToDraw = default, m_CellClipRange = default;

        /// <summary>
        /// When true and m_ClipRectangle is non-empty, the bitmap covers only that rectangle of the
        /// virtual drawing.
        /// </summary>
        private bool m_ClipRectangleSpecified;

        private Rectangle m_ClipRectangle;

        /// <summary>
        /// Minimum blank space, in pixels, before the first cell and after the last cell. Each
        /// margin is compared with the border allowance on its side and the larger one is used.
        /// </summary>
        protected Point m_TopLeftMargin, m_BottomRightMargin;

        protected Color m_BackgroundColor, m_GridColor;

        private IContentTranslator m_Translator;

        protected bool m_Disposed;

        #endregion

        #region Properties

        /// <summary>
        /// Each margin setter calls Reset, because the margins feed both the virtual bitmap size
        /// and every cell rectangle.
        /// </summary>
        public Point TopLeftMargin
        {
            get { return m_TopLeftMargin; }
            set
            {
                m_TopLeftMargin = value;
                Reset();
            }
        }

        public Point BottomRightMargin
        {
            get { return m_BottomRightMargin; }
            set
            {
                m_BottomRightMargin = value;
                Reset();
            }
        }

        /// <summary>
        /// Values of zero or below are ignored silently, so the previous zoom stays in force. Every
        /// rectangle, border allowance and font size is multiplied by this value.
        /// </summary>
        public double ZoomFactor
        {
            get { return m_ZoomFactor; }
            set
            {
                if (value > 0)
                {
                    m_ZoomFactor = value;
                    Reset();
                }
            }
        }

        /// <summary>
        /// Negative values are ignored. A factor of 0.15 on a 20-unit row adds 3 units, making the
        /// row 23 units tall before zoom.
        /// </summary>
        public double AdditionalLineSpaceFactor
        {
            get { return m_AdditionalLineSpaceFactor; }
            set
            {
                if (value >= 0)
                {
                    m_AdditionalLineSpaceFactor = value;
                    Reset();
                }
            }
        }

        /// <summary>
        /// Negative values are ignored. The extra width is added to both the column's offset and
        /// its cell width, so neighbouring cells still meet edge to edge.
        /// </summary>
        public double AdditionalCellSpaceFactor
        {
            get { return m_AdditionalCellSpaceFactor; }
            set
            {
                if (value >= 0)
                {
                    m_AdditionalCellSpaceFactor = value;
                    Reset();
                }
            }
        }

        /// <summary>
        /// Values of zero or below are ignored. Only the text size passed to FTTextBox is scaled,
        /// not cell sizes.
        /// </summary>
        public double FontSizeFactor
        {
            get { return m_FontSizeFactor; }
            set
            {
                if (value > 0)
                {
                    m_FontSizeFactor = value;
                    Reset();
                }
            }
        }

        /// <summary>
        /// A transparent background leaves the new bitmap unfilled. Any other colour is painted
        /// over the whole bitmap on creation and on each Reset.
        /// </summary>
        public Color BackgroundColor
        {
            get { return m_BackgroundColor; }
            set
            {
                m_BackgroundColor = value;
                Reset();
            }
        }

        public Color GridColor
        {
            get { return m_GridColor; }
            set
            {
                m_GridColor = value;
                Reset();
            }
        }

        public bool UseEllipsis { get; set; }

        public bool DrawSelection { get; set; }

        public bool DrawGrid { get; set; }

        /// <summary>
        /// Where the drawn bitmap stands in the control that shows it (set by the table view).
        /// </summary>
        public Point TableRenderOffset { get; set; }

        /// <summary>
        /// Whether hidden rows and columns are drawn. The table gives hidden rows and columns no size, so they are left
        /// out of the picture either way.
        /// </summary>
        public bool AlsoRenderHidden { get; set; }

        public Range CellClipRange
        {
            get { return m_CellClipRange; }
        }

        public Rectangle ClipRectangle
        {
            get { return m_ClipRectangle; }
        }

        public IReferencesResolver ReferenceResolver { get; set; }

        public IContentTranslator Translator
        {
            // Reading the property after it is set to null gives EmptyContentTranslator.Instance again.
            get { return m_Translator ?? (m_Translator = EmptyContentTranslator.Instance); }
            set { m_Translator = value; }
        }

        /// <summary>
        /// Returns a clone, or null when no bitmap exists. The caller owns and must dispose the
        /// copy, and it is unaffected when this renderer is disposed or redraws.
        /// </summary>
        public Bitmap Bitmap
        {
            get { return m_Bitmap == null ? null : (Bitmap) m_Bitmap.Clone(); }
        }

        /// <summary>
        /// Exposes the live rectangle cache, not a copy. It is null after Reset until a rectangle
        /// is computed, and it holds only visible cells from the draw range.
        /// </summary>
        public Dictionary<Position, RectangleF> DrawnCells
        {
            get { return m_CellRectangles; }
        }

        /// <summary>
        /// This is empty after Reset until InitializeBitmap runs again.
        /// </summary>
        public Size VirtualBitmapSize
        {
            get { return m_VirtualBitmapSize; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Defaults: transparent background, light grey grid, no extra spacing, unit zoom and font
        /// scale, grid on and selection off.
        /// </summary>
        public TableBitmapRenderer()
            : base()
        {
            m_BackgroundColor = Color.Transparent;
            m_GridColor = Color.LightGray;
            m_ZoomFactor = 1d;
            m_AdditionalLineSpaceFactor = 0d;
            m_AdditionalCellSpaceFactor = 0d;
            m_FontSizeFactor = 1d;
            DrawGrid = true;
            DrawSelection = false;

            ReferenceResolver = null;
            // The getter turns this null into the empty translator on first read, so Translator
            // never returns null.
            Translator = null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Computes the layout size and makes sure a Graphics exists for it. An existing bitmap of
        /// the same size is kept as it is, without clearing the cached offsets here. Any exception
        /// is swallowed, which leaves m_Graphics null; every draw method checks for that and
        /// returns early.
        /// </summary>
        protected void InitializeBitmap(Table2D table)
        {
            try
            {
                if (table == null)
                    return;

                // The range must be fixed before the size is computed, because the border scan and
                // the dimension sums both walk m_RangeToDraw.
                DetermineRangeToDraw(table);

                // The size is computed only after Reset has emptied it. Repeated calls from cell
                // visits reuse the existing layout.
                if (m_VirtualBitmapSize.IsEmpty)
                    CalculateVirtualBitmapSize(table);

                Size size;
                // With a clip rectangle, the bitmap is only as large as that rectangle. Otherwise
                // it holds the whole virtual drawing.
                if (m_ClipRectangleSpecified && !m_ClipRectangle.IsEmpty)
                {
                    var rect = ClipRectangle;
                    size = rect.Size;
                }
                else
                    size = m_VirtualBitmapSize;

                // need a new bitmap when size differs
                //
                if (m_Bitmap != null && m_Bitmap.Size.Equals(size))
                    return;

                // The Graphics is disposed before its bitmap because it draws on that bitmap. If
                // the size is zero, the Bitmap constructor throws; the catch absorbs this and both
                // fields stay null.
                if (m_Graphics != null)
                {
                    m_Graphics.Dispose();
                    m_Graphics = null;
                }

                if (m_Bitmap != null)
                {
                    m_Bitmap.Dispose();
                    m_Bitmap = null;
                }


                m_Bitmap = new Bitmap(size.Width, size.Height);

                m_Graphics = Graphics.FromImage(m_Bitmap);

                // Shifts drawing left and up by the clip origin, so virtual coordinates inside the
                // clip rectangle land at the bitmap's (0,0). The clip region then makes
                // CalculateCellRectangle skip cells outside the rectangle.
                if (m_ClipRectangleSpecified && !m_ClipRectangle.IsEmpty)
                {
                    m_Graphics.ResetTransform();
                    m_Graphics.TranslateTransform(-m_ClipRectangle.X, -m_ClipRectangle.Y);
                    m_Graphics.Clip = new Region(m_ClipRectangle);
                }

                // Cached offsets and rectangles from an older bitmap are dropped, so they are
                // rebuilt against the new Graphics and its clip.
                m_CellRectangles = null;

                m_InvisibleCells = null;

                m_ColumnPositions = null;

                m_RowPositions = null;

                // Colours are compared by ARGB value rather than with Color equality, so any fully
                // transparent colour skips the clear and the new bitmap stays transparent.
                if (m_BackgroundColor.ToArgb() != Color.Transparent.ToArgb())
                    m_Graphics.Clear(m_BackgroundColor);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Falls back to the whole table when no clip range is set or the table rejects the range.
        /// With 5 rows and 3 columns the result is rows 0–4 and columns 0–2. An empty table gives
        /// the single-cell range 0,0.
        /// </summary>
        private void DetermineRangeToDraw(Table2D table)
        {
            if (!m_ClipRangeSpecified || !table.IsValidRange(m_CellClipRange))
            {
                m_RangeToDraw = new Range(0, 0,
                                          table.Rows.Count > 0 ? table.Rows.Count - 1 : 0,
                                          table.Columns.Count > 0 ? table.Columns.Count - 1 : 0);
                return;
            }

            m_RangeToDraw = m_CellClipRange;
        }

        /// <summary>
        /// Stores the left and top border allowances as m_BorderOffset for CalculateCellRectangle.
        /// Each axis of the total size is (larger of the leading margin and allowance) + table size
        /// + (larger of the trailing allowance and margin). Example: left margin 3, left allowance
        /// 2, width 100, right allowance 2 and right margin 0 give 3 + 100 + 2 = 105 pixels.
        /// </summary>
        private void CalculateVirtualBitmapSize(Table2D table)
        {
            int topBorderAdjust, leftBorderAdjust, rightBorderAdjust, bottomBorderAdjust;
            CalculateBorderAdjustments(table, out topBorderAdjust, out leftBorderAdjust, out rightBorderAdjust, out bottomBorderAdjust);

            Size size = CalculateTableDimensions(table);

            m_BorderOffset = new Point(leftBorderAdjust, topBorderAdjust);

            m_VirtualBitmapSize = new Size(
                Math.Max(m_TopLeftMargin.X, leftBorderAdjust) + size.Width +
                Math.Max(rightBorderAdjust, m_BottomRightMargin.X),
                Math.Max(m_TopLeftMargin.Y, topBorderAdjust) + size.Height +
                Math.Max(bottomBorderAdjust, m_BottomRightMargin.Y));
        }

        /// <summary>
        /// A border line is centred on the cell edge, so half of its scaled thickness extends
        /// outside the table. Leading sides round down and trailing sides round up, so a thickness
        /// of 3 at zoom 1 gives 1 on the left and 2 on the right. Right and bottom are at least 1,
        /// because DrawRectangle reaches one pixel past the width and height.
        /// </summary>
        private void CalculateBorderAdjustments(Table2D table, out int topBorderAdjust, out int leftBorderAdjust, out int rightBorderAdjust,
                             out int bottomBorderAdjust)
        {
            // calc max border value
            //
            int topBorderValue = (int) Math.Floor(
                GetMaximumBorderThickness(table, Side.Top)/2d*m_ZoomFactor);
            int leftBorderValue = (int) Math.Floor(
                GetMaximumBorderThickness(table, Side.Left)/2d*m_ZoomFactor);
            int rightBorderValue = (int) Math.Ceiling(
                GetMaximumBorderThickness(table, Side.Right)/2d*m_ZoomFactor);
            int botBorderValue = (int) Math.Ceiling(
                GetMaximumBorderThickness(table, Side.Bottom)/2d*m_ZoomFactor);

            double activeCellAdjust = 0;
            // When the selection is drawn, half of the focus pen's width also extends outside the
            // outermost cells, so it competes with the border allowance.
            if (DrawSelection && table.Selection != null && !table.Selection.IsEmpty && (table.Selection.FocusPen != null))
                activeCellAdjust = (double) table.Selection.FocusPen.Width/2;

            topBorderAdjust = Math.Max(topBorderValue, (int) Math.Floor(activeCellAdjust));
            leftBorderAdjust = Math.Max(leftBorderValue, (int) Math.Floor(activeCellAdjust));
            rightBorderAdjust = Math.Max(Math.Max(rightBorderValue, (int) Math.Ceiling(activeCellAdjust)), 1);
            bottomBorderAdjust = Math.Max(Math.Max(botBorderValue, (int) Math.Ceiling(activeCellAdjust)), 1);
        }

        /// <summary>
        /// Sums the unscaled heights and widths of the draw range, recording each row's and
        /// column's extra space along the way. Only rows where Rows._f6312_ is true and columns
        /// where Columns._f62de_ is true contribute. The arrays span the whole table so they can be
        /// indexed by absolute number.
        /// </summary>
        protected virtual Size CalculateTableDimensions(Table2D table)
        {
            try
            {
                double w = 0, h = 0;

                // handle rows
                //
                m_AdditionalRowHeights = new double[table.Rows.Count];

                // Example: heights 20 and 30 with a factor of 0.15 add 3 and 4.5, for a total of
                // 57.5. At zoom 2 the result is ceil(115) = 115 pixels.
                for (int r = m_RangeToDraw.StartRow; r <= m_RangeToDraw.EndRow; r++)
                {
                    if (table.Rows._f6312_(r))
                    {
                        double rh = table.Rows[r].Height;
                        double addRh = rh*m_AdditionalLineSpaceFactor;
                        m_AdditionalRowHeights[r] = addRh;
                        h += rh + addRh;
                    }
                }

                // handle columns
                //
                m_AdditionalColumnWidths = new double[table.Columns.Count];

                for (int c = m_RangeToDraw.StartColumn; c <= m_RangeToDraw.EndColumn; c++)
                {
                    if (table.Columns._f62de_(c))
                    {
                        double cw = table.Columns[c].Width;
                        double addCw = cw*m_AdditionalCellSpaceFactor;
                        m_AdditionalColumnWidths[c] = addCw;
                        w += cw + addCw;
                    }
                }

                // If either axis sums to zero, the result is an empty size. InitializeBitmap then
                // fails to create a bitmap and nothing is drawn.
                if ((w == 0) || (h == 0))
                    return new Size(0, 0);

                var ret= new Size((int) Math.Ceiling(w*m_ZoomFactor), (int) Math.Ceiling(h*m_ZoomFactor));
                return ret;
            }
            catch (Exception)
            {
            }

            return default(Size);
        }

        /// <summary>
        /// Returns the largest border thickness on one outer edge of the draw range, unscaled. It
        /// returns 1 for a null table and 0 when nothing is found or an exception occurs.
        /// </summary>
        private float GetMaximumBorderThickness(Table2D table, Side side)
        {
            if (table == null)
                return 1;

            float ret = 0;

            try
            {
                switch (side)
                {
                    case Side.Left:
                    case Side.Right:
                        // handle rows
                        //
                        for (int r = m_RangeToDraw.StartRow; r <= m_RangeToDraw.EndRow; r++)
                        {
                            // Only the first or last column of the range is examined. GetMainCell
                            // resolves a spanned position to its main cell, whose border is then
                            // read.
                            int c = side == Side.Left ? m_RangeToDraw.StartColumn : m_RangeToDraw.EndColumn;
                            CellBase cell = table.GetMainCell(r, c);
                            if (cell == null)
                                continue;

                            var borderSide = side == Side.Left ? cell.Borders.Left : cell.Borders.Right;

                            float borderVal = borderSide.Thickness;
                            if (borderVal > ret)
                                ret = borderVal;
                        }
                        break;
                    case Side.Top:
                    case Side.Bottom:
                        // handle columns
                        //
                        for (int c = m_RangeToDraw.StartColumn; c <= m_RangeToDraw.EndColumn; c++)
                        {
                            int r = side == Side.Top ? m_RangeToDraw.StartRow : m_RangeToDraw.EndRow;
                            CellBase cell = table.GetMainCell(r, c);
                            if (cell == null)
                                continue;

                            var borderSide = side == Side.Top ? cell.Borders.Top : cell.Borders.Bottom;

                            float borderVal = borderSide.Thickness;
                            if (borderVal > ret)
                                ret = borderVal;
                        }
                        break;
                }

                return ret;
            }
            catch (Exception)
            {
            }

            return 0;
        }

        /// <summary>
        /// Negative indices are clamped to 0, but the start is not compared with the end.
        /// DetermineRangeToDraw later falls back to the whole table if the table rejects the range.
        /// </summary>
        public void SetClipRange(Range partialRangeToDraw)
        {
            int startRow = partialRangeToDraw.StartRow < 0 ? 0 : partialRangeToDraw.StartRow;
            int startCol = partialRangeToDraw.StartColumn < 0 ? 0 : partialRangeToDraw.StartColumn;
            int endRow = partialRangeToDraw.EndRow < 0 ? 0 : partialRangeToDraw.EndRow;
            int endCol = partialRangeToDraw.EndColumn < 0 ? 0 : partialRangeToDraw.EndColumn;

            m_CellClipRange = new Range(startRow, startCol, endRow, endCol);
            m_ClipRangeSpecified = true;
            Reset();
        }

        /// <summary>
        /// Unlike SetClipRange, this does not call Reset. The full range takes effect on the next
        /// Visit(Table2D), which resets first.
        /// </summary>
        public void ClearClipRange()
        {
            m_ClipRangeSpecified = false;
        }

        /// <summary>
        /// The transform and clip are applied here as well as in InitializeBitmap. A bitmap of
        /// unchanged size keeps its Graphics, and InitializeBitmap does not reapply them in that
        /// case.
        /// </summary>
        public void SetClipRectangle(Rectangle clipRectangle)
        {
            m_ClipRectangle = clipRectangle;
            m_ClipRectangleSpecified = true;
            Reset();

            if (m_ClipRectangleSpecified && !m_ClipRectangle.IsEmpty && (m_Graphics != null))
            {
                m_Graphics.ResetTransform();
                m_Graphics.TranslateTransform(-m_ClipRectangle.X, -m_ClipRectangle.Y);
                m_Graphics.Clip = new Region(m_ClipRectangle);
            }
        }

        /// <summary>
        /// Removes the translation and clip from the current Graphics, so a same-size bitmap reused
        /// later draws in plain virtual coordinates.
        /// </summary>
        public void ClearClipRectangle()
        {
            m_ClipRectangle = new Rectangle();
            m_ClipRectangleSpecified = false;
            Reset();

            if (m_Graphics != null)
            {
                m_Graphics.ResetTransform();
                m_Graphics.ResetClip();
            }
        }

        /// <summary>
        /// Clears the bitmap only when a layout exists, then drops every cached offset and
        /// rectangle and empties the virtual size. This forces the next InitializeBitmap to
        /// recompute everything. The bitmap and Graphics themselves are kept.
        /// </summary>
        public void Reset()
        {
            try
            {
                if (m_Graphics != null && !m_VirtualBitmapSize.IsEmpty)
                    m_Graphics.Clear(m_BackgroundColor);

                // reset state cache that been built up
                //
                m_CellRectangles = null;

                m_InvisibleCells = null;

                m_ColumnPositions = null;

                m_RowPositions = null;

                m_VirtualBitmapSize = new Size();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The order matters. The grid comes first so cell backgrounds and borders paint over it,
        /// and the selection comes last so it lies over the cell content.
        /// </summary>
        public virtual void Visit(Table2D table)
        {
            Reset();

            InitializeBitmap(table);

            DrawTableGrid(table);

            DrawCells(table);

            DrawSelections(table);
        }

        /// <summary>
        /// Does not draw anything. With a bitmap of unchanged size, InitializeBitmap only
        /// recomputes the draw range.
        /// </summary>
        public void Visit(SubCell subCell)
        {
            // we delegate visiting this cell to its main cell
            //
            InitializeBitmap(subCell.Table);
        }

        /// <summary>
        /// Can be called on its own for a single cell, because InitializeBitmap creates a bitmap if
        /// none exists. When reached through DrawCells, it reuses the current layout.
        /// </summary>
        public virtual void Visit(TextCell textCell)
        {
            InitializeBitmap(textCell.Table);

            if (m_Graphics == null)
                return;

            // Background, image and borders are drawn even when the cell has no text or non-string
            // content.
            DrawCellBasics(textCell);

            if (string.IsNullOrEmpty(textCell.Content as string))
                return;

            RectangleF contentRect = CalculateContentRectangle(textCell);

            if (contentRect.IsEmpty)
                return;

            CellStyle style = textCell.GetEffectiveCellStyle();
            if (style == null)
                return;

            // Unknown or null alignment strings fall back to left and top.
            ADJUSTMENTTYPE horizontalAlignment = GetHorizontalAdjustment(textCell);
            ADJUSTMENTTYPE verticalAlignment = GetVerticalAdjustment(textCell);

            Color textColor;
            // May replace the style's font colour with light grey. The lines come from the cell
            // with the resolver and translator applied.
            string[] lines = DetermineTextLines(textCell, style, out textColor);

            // draw the text content
            //
            var textBox = new FTTextBox(lines, style.FontFamily, style._f62db_*m_FontSizeFactor*m_ZoomFactor, style.FontStyle, 0,
                                        textColor,
                                        horizontalAlignment, verticalAlignment, FTTextBox.TextType.Normal);
            // Wrapping follows the style's _f5f16_ value. The ellipsis is only ever switched on
            // here, never off.
            textBox.autoWrap = style._f5f16_;

            if (UseEllipsis)
                textBox.ellipsis = true;

            textBox.Draw(m_Graphics, new PointD(contentRect.Location), new SizeD(contentRect.Size), 1, 1, 0, 1, new PointF(), textColor, true);
        }

        /// <summary>
        /// If any non-empty line both starts with "&lt;" and ends with "&gt;", the whole cell is
        /// drawn in light grey instead of its font colour. For example, a cell containing the line
        /// "&lt;name&gt;" turns grey. A null line array is returned unchanged.
        /// </summary>
        private string[] DetermineTextLines(TextCell textCell, CellStyle effectiveCellStyle, out Color textColor)
        {
            textColor = effectiveCellStyle.FontColor;
            var lines = textCell.DetermineEffectiveCellContent(ReferenceResolver, Translator, true);

            if (lines != null)
                foreach (var line in lines)
                    if (!string.IsNullOrEmpty(line) && line.StartsWith("<") && line.EndsWith(">"))
                    {
                        textColor = Color.LightGray;
                        break;
                    }

            return lines;
        }

        /// <summary>
        /// Matching is exact and case-sensitive. For example, "Center" and null both give left
        /// alignment.
        /// </summary>
        private ADJUSTMENTTYPE GetHorizontalAdjustment(CellBase cell)
        {
            switch (cell.HorizontalAlignment)
            {
                case "left":
                    return ADJUSTMENTTYPE.ADJ_LEFT;
                case "center":
                    return ADJUSTMENTTYPE.ADJ_CENTER;
                case "right":
                    return ADJUSTMENTTYPE.ADJ_RIGHT;
                default:
                    return ADJUSTMENTTYPE.ADJ_LEFT;
            }
        }

        /// <summary>
        /// "middle" maps to the centre adjustment. Any other value, including null, gives top.
        /// </summary>
        private ADJUSTMENTTYPE GetVerticalAdjustment(CellBase cell)
        {
            switch (cell.VerticalAlignment)
            {
                case "top":
                    return ADJUSTMENTTYPE.ADJ_TOP;
                case "middle":
                    return ADJUSTMENTTYPE.ADJ_CENTER;
                case "bottom":
                    return ADJUSTMENTTYPE.ADJ_BOTTOM;
                default:
                    return ADJUSTMENTTYPE.ADJ_TOP;
            }
        }

        protected virtual void DrawTableGrid(Table2D table)
        {
            // should we draw the grid?
            //
            if (!DrawGrid)
                return;

            if (table == null)
                return;

            if (m_Graphics == null)
                return;

            // Outlines every main cell's rectangle, rounded to whole pixels. Cells outside the
            // draw range or the clip area get an empty rectangle and are skipped.
            using (Pen pen = new Pen(m_GridColor))
            {
                foreach (CellBase cell in table.AllMainCells)
                {
                    RectangleF rect = CalculateCellRectangle(cell);
                    if (rect.IsEmpty)
                        continue;

                    m_Graphics.DrawRectangle(pen, Rectangle.Round(rect));
                }
            }
        }

        /// <summary>
        /// Passes this renderer to each main cell's Accept method. The TextCell and SubCell Visit
        /// overloads of this class are the cell-level drawing entry points.
        /// </summary>
        protected virtual void DrawCells(Table2D table)
        {
            if (table == null)
                return;

            if (m_Graphics == null)
                return;

            foreach (CellBase cell in table.AllMainCells)
                cell.Accept(this);
        }

        /// <summary>
        /// Only runs when DrawSelection is on. It first tints every selected cell except the
        /// focused one, then outlines each selection range with the focus pen.
        /// </summary>
        protected virtual void DrawSelections(Table2D table)
        {
            if (!DrawSelection)
                return;

            if (table == null || table.Selection == null || table.Selection.IsEmpty)
                return;

            if (m_Graphics == null)
                return;

            // Draw semi-transparent selection cells
            //
            using (Brush selectionBrush = new SolidBrush(table.Selection.SelectionBoxColor))
            {
                foreach (CellBase cell in table.Selection.Cells)
                {
                    // The focused cell is left unfilled.
                    if (cell == table.Selection.FocusedCell)
                        continue;

                    RectangleF selectionRect = CalculateCellRectangle(cell);
                    if (selectionRect.IsEmpty)
                        continue;

                    // The selection brush fills the cell rectangle over content that has already
                    // been drawn.
                    m_Graphics.FillRectangle(selectionBrush, selectionRect);
                }
            }

            // Draw the active cindicator if we have one and have been asked to do so 
            //
            foreach (Range range in table.Selection.Ranges)
            {
                // The outline runs from the top-left of the range's first cell to the bottom-right
                // of its last cell. If either of those cells lies outside the draw range or the
                // clip area, that range gets no outline at all.
                if (table.Selection.FocusPen != null)
                {
                    RectangleF firstCellRect = CalculateCellRectangle(table.GetMainCell(range.Start));
                    if (firstCellRect.IsEmpty)
                        continue;

                    RectangleF lastCellRect = CalculateCellRectangle(table.GetMainCell(range.End));
                    if (lastCellRect.IsEmpty)
                        continue;

                    m_Graphics.DrawRectangle(table.Selection.FocusPen,
                                             firstCellRect.Left, firstCellRect.Top,
                                             lastCellRect.Right - firstCellRect.Left,
                                             lastCellRect.Bottom - firstCellRect.Top);
                }
            }
        }

        /// <summary>
        /// Borders come last, so background fills and images do not cover them.
        /// </summary>
        protected virtual void DrawCellBasics(CellBase cell)
        {
            DrawBackground(cell);

            DrawBackgroundImage(cell);

            DrawBorders(cell);
        }

        /// <summary>
        /// A transparent cell is tinted with the system Info colour only when its text resolves as
        /// a translation id. The tint is inset by one pixel on the left and top, so the grid line
        /// or border there stays visible.
        /// </summary>
        protected virtual void DrawBackground(CellBase cell)
        {
            try
            {
                if (m_Graphics == null || cell == null || cell.Table == null)
                    return;

                RectangleF bounds = CalculateCellRectangle(cell);

                if (bounds.IsEmpty)
                    return;

                Color backgroundColor = cell.BackgroundColor;

                if (backgroundColor.ToArgb() == Color.Transparent.ToArgb())
                {
                    if (ContainsTranslatableTextID(cell))
                    {
                        using (Brush brush = new SolidBrush(Color.FromKnownColor(KnownColor.Info)))
                            m_Graphics.FillRectangle(brush, bounds.X + 1, bounds.Y + 1, bounds.Width - 1,
                                                     bounds.Height - 1);
                    }
                }
                else
                {
                    // The outline uses the same colour as the fill and covers the extra right and
                    // bottom pixel row that DrawRectangle reaches and FillRectangle does not.
                    using (Pen pen = new Pen(backgroundColor))
                        m_Graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);

                    using (Brush brush = new SolidBrush(backgroundColor))
                        m_Graphics.FillRectangle(brush, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Splits the content on Environment.NewLine, drops empty pieces, and returns true as soon
        /// as the translator resolves any piece to non-empty text. Links, non-string or empty
        /// content, and exceptions all give false.
        /// </summary>
        private bool ContainsTranslatableTextID(CellBase cell)
        {
            try
            {
                if (cell.IsLink)
                    return false;

                if (Translator == null)
                    return false;

                string text = cell.Content as string;
                if (string.IsNullOrEmpty(text))
                    return false;

                var lines = text.Split(new[] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < lines.Length; i++)
                    if (!string.IsNullOrEmpty(Translator.ResolveTextId(lines[i])))
                        return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Requests an image sized to the content rectangle, truncated to whole pixels, and centres
        /// whatever size comes back. The renderer disposes the returned image after drawing it.
        /// </summary>
        public virtual void DrawBackgroundImage(CellBase cell)
        {
            try
            {
                if (m_Graphics == null || cell == null || cell.Table == null)
                    return;

                if (cell.Table.ImageManager == null)
                    return;

                if (cell.BackgroundImage == null)
                    return;

                RectangleF contentRect = CalculateContentRectangle(cell);
                if (contentRect.IsEmpty)
                    return;

                using (Image image = cell.Table.ImageManager.GetImage(cell.BackgroundImage,
                                                                       new Size((int) contentRect.Width,
                                                                                (int) contentRect.Height)))
                {
                    // Example: a 100×40 content rectangle at (10,10) with a 60×30 image gives a
                    // position of (10+50−30, 10+20−15) = (30,15).
                    RectangleF rect = new RectangleF(
                        contentRect.X + contentRect.Width/2 - image.Width/2,
                        contentRect.Y + contentRect.Height/2 - image.Height/2,
                        image.Width, image.Height);

                    m_Graphics.DrawImage(image, rect.Location);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Draws each enabled side as a line along the cell rectangle, using the unscaled border
        /// thickness as the pen width. Where two cells share an edge, the flag set in each block
        /// means the neighbour's strictly thicker border wins and this side is skipped. With equal
        /// thicknesses, both cells draw their line.
        /// </summary>
        protected virtual void DrawBorders(CellBase cell)
        {
            try
            {
                if (m_Graphics == null || cell == null || cell.Table == null)
                    return;

                RectangleF cellRect = CalculateCellRectangle(cell);
                if (cellRect.IsEmpty)
                    return;

                var cellPos = cell.Position;

                if (cell.Borders.HasLeftBorder)
                {
                    // Conflict resolution with left neighbour
                    //
                    bool shouldDrawBorder = false;
                    // Only the neighbour beside the cell's top-left position is checked. Example:
                    // a left border of 1 next to a neighbour whose right border is 2 is skipped,
                    // and the neighbour draws the 2-wide line.
                    if (cellPos.Column > 0 && cell.Table != null)
                    {
                        CellBase neighbour = cell.Table.GetMainCell(cellPos.Offset(0, -1));
                        if (neighbour != null && neighbour.Borders.Right.Thickness > cell.Borders.Left.Thickness)
                            shouldDrawBorder = true;
                    }

                    if (!shouldDrawBorder)
                        using (Pen pen = new Pen(cell.GetEffectiveBorderColor(cell.Borders.Left.Color),
                                                 cell.Borders.Left.Thickness))
                            m_Graphics.DrawLine(pen, cellRect.Left, cellRect.Top, cellRect.Left,
                                                cellRect.Top + cellRect.Height);
                }

                if (cell.Borders.HasTopBorder)
                {
                    // Conflict resolution with above neighbour
                    //
                    bool shouldDrawBorder = false;
                    if (cellPos.Row > 0 && cell.Table != null)
                    {
                        CellBase neighbour = cell.Table.GetMainCell(cellPos.Offset(-1, 0));
                        if (neighbour != null && neighbour.Borders.Bottom.Thickness > cell.Borders.Top.Thickness)
                            shouldDrawBorder = true;
                    }

                    if (!shouldDrawBorder)
                        using (Pen pen = new Pen(cell.GetEffectiveBorderColor(cell.Borders.Top.Color),
                                                 cell.Borders.Top.Thickness))
                            m_Graphics.DrawLine(pen, cellRect.Left, cellRect.Top, cellRect.Left + cellRect.Width,
                                                cellRect.Top);
                }

                if (cell.Borders.HasRightBorder)
                {
                    // Conflict resolution with right neighbour
                    //
                    bool shouldDrawBorder = false;
                    // The right neighbour starts at the column just past this cell's span. It is
                    // looked up only when Columns._f62de_ is true for that index.
                    if (cell.Table != null && cell.Table.Columns._f62de_(cellPos.Column + cell.ColSpan))
                    {
                        CellBase neighbour = cell.Table.GetMainCell(cellPos.Offset(0, cell.ColSpan));
                        if (neighbour != null && neighbour.Borders.Left.Thickness > cell.Borders.Right.Thickness)
                            shouldDrawBorder = true;
                    }

                    if (!shouldDrawBorder)
                        using (Pen pen = new Pen(cell.GetEffectiveBorderColor(cell.Borders.Right.Color),
                                                 cell.Borders.Right.Thickness))
                            m_Graphics.DrawLine(pen, cellRect.Left + cellRect.Width, cellRect.Top,
                                                cellRect.Left + cellRect.Width,
                                                cellRect.Top + cellRect.Height);
                }

                if (cell.Borders.HasBottomBorder)
                {
                    // Conflict resolution with below neighbour
                    //
                    bool shouldDrawBorder = false;
                    // The neighbour below is found at the row offset by RowSpan, past the cell's
                    // extent.
                    if (cell.Table != null && cell.Table.Rows._f6312_(cellPos.Row + cell.RowSpan))
                    {
                        // GetMainCell resolves a spanned neighbour to its main cell, whose top
                        // border is then compared.
                        CellBase neighbour = cell.Table.GetMainCell(cellPos.Offset(cell.RowSpan, 0));
                        if (neighbour != null && neighbour.Borders.Top.Thickness > cell.Borders.Bottom.Thickness)
                            shouldDrawBorder = true;
                    }

                    if (!shouldDrawBorder)
                        using (Pen pen = new Pen(cell.GetEffectiveBorderColor(cell.Borders.Bottom.Color),
                                                 cell.Borders.Bottom.Thickness))
                            m_Graphics.DrawLine(pen, cellRect.Left, cellRect.Top + cellRect.Height,
                                                cellRect.Left + cellRect.Width, cellRect.Top + cellRect.Height);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns RectangleF.Empty for positions outside the draw range or outside the Graphics
        /// clip. Otherwise it returns the cached pixel rectangle, building the column and row
        /// offsets on first need. It reads m_Graphics without a null check, so callers check it
        /// first.
        /// </summary>
        protected virtual RectangleF CalculateCellRectangle(CellBase cell)
        {
            // only MAIN cells should be drawn
            var cellPos = cell.Position;

            if (!m_RangeToDraw.Contains(cellPos))
                return RectangleF.Empty;

            // lazy initialization
            //
            if (m_CellRectangles == null)
                m_CellRectangles = new Dictionary<Position, RectangleF>();

            if (m_InvisibleCells == null)
                m_InvisibleCells = new Dictionary<Position, int>();

            // shortcut for invisible cell
            //
            if (m_InvisibleCells.ContainsKey(cellPos))
                return RectangleF.Empty;

            // as a cell has an invisible border on each side we need to collect border thickness values
            // of every cell to the left and above the cell in question
            //
            if (!m_CellRectangles.ContainsKey(cellPos))
            {
                // Offsets are built once per layout and reused for every cell until Reset or a new
                // bitmap clears them.
                if (m_ColumnPositions == null)
                    m_ColumnPositions = CalculateColumnPositions(cell.Table);

                if (m_RowPositions == null)
                    m_RowPositions = CalculateRowPositions(cell.Table);

                // The offset lists start at the draw range's first column and row, so absolute
                // positions are shifted to match.
                double x = m_ColumnPositions[cellPos.Column - m_RangeToDraw.StartColumn];
                double y = m_RowPositions[cellPos.Row - m_RangeToDraw.StartRow];

                // calculate width and height
                //
                double width = 0;
                // The width sums every spanned column with its extra space, even past the end of
                // the draw range. Offsets and widths use the same extra values, so adjacent cells
                // meet exactly.
                for (int l = cellPos.Column; l < cellPos.Column + cell.ColSpan; l++)
                {
                    width += cell.Table.Columns[l].Width;
                    width += m_AdditionalColumnWidths[l];
                }

                double height = 0;
                for (int l = cellPos.Row; l < cellPos.Row + cell.RowSpan; l++)
                {
                    height += cell.Table.Rows[l].Height;
                    height += m_AdditionalRowHeights[l];
                }

                // Example: column widths 50 and 60 with a factor of 0.1 put column 1 at offset 55
                // with width 66. At zoom 2, with a margin of 3 and border offset 2, the result is
                // X = 3 + 110 = 113 and width 132.
                RectangleF rect =
                    new RectangleF((float) (Math.Max(m_TopLeftMargin.X, m_BorderOffset.X) + x*m_ZoomFactor),
                                   (float) (Math.Max(m_TopLeftMargin.Y, m_BorderOffset.Y) + y*m_ZoomFactor),
                                   (float) (width*m_ZoomFactor), (float) (height*m_ZoomFactor));

                // Without a clip rectangle the Graphics clip is unlimited, so every rectangle
                // passes. Failures are remembered so later lookups return at once.
                if (!m_Graphics.Clip.IsVisible(rect))
                {
                    m_InvisibleCells.Add(cellPos, 0);
                    return RectangleF.Empty;
                }

                m_CellRectangles.Add(cellPos, rect);
            }

            return m_CellRectangles[cellPos];
        }

        /// <summary>
        /// Records each column's starting offset before adding its width plus extra space. Columns
        /// where Columns._f62de_ is false add nothing. Example: widths 50, 60 and 40 with a factor
        /// of 0.1 give the offsets 0, 55 and 121.
        /// </summary>
        private List<double> CalculateColumnPositions(Table2D table)
        {
            List<double> columnPositions = new List<double>();
            double xPos = 0;

            for (int c = m_RangeToDraw.StartColumn; c <= m_RangeToDraw.EndColumn; c++)
            {
                columnPositions.Add(xPos);

                if (table.Columns._f62de_(c))
                {
                    double cw = table.Columns[c].Width;
                    double addCw = cw*m_AdditionalCellSpaceFactor;
                    xPos += cw;
                    xPos += addCw;
                }
            }

            return columnPositions;
        }

        /// <summary>
        /// Row counterpart of the column offsets. Rows where Rows._f6312_ is false keep the same
        /// offset as the row before.
        /// </summary>
        protected virtual List<double> CalculateRowPositions(Table2D table)
        {
            List<double> rowPositions = new List<double>();
            double yPos = 0;
            for (int r = m_RangeToDraw.StartRow; r <= m_RangeToDraw.EndRow; r++)
            {
                rowPositions.Add(yPos);

                if (table.Rows._f6312_(r))
                {
                    double rh = table.Rows[r].Height;
                    double addRh = rh*m_AdditionalLineSpaceFactor;
                    yPos += rh;
                    yPos += addRh;
                }
            }

            return rowPositions;
        }

        /// <summary>
        /// Starts from the cell rectangle, insets it by one pixel on the left and top, and
        /// subtracts the unscaled padding. Any difference between the drawn size and the cell's own
        /// size times zoom is split evenly on both sides.
        /// </summary>
        protected virtual RectangleF CalculateContentRectangle(CellBase cell)
        {
            RectangleF bounds = CalculateCellRectangle(cell);
            if (bounds.IsEmpty)
                return bounds;

            double widthAdjust = bounds.Width - cell.Width*m_ZoomFactor;
            double heightAdjust = bounds.Height - cell.Height*m_ZoomFactor;

            CellSpacing padding = cell.Padding ?? CellSpacing.Empty;

            // Example: bounds X 10 and width 110, cell width 100 at zoom 1, and padding 2 on each
            // side give widthAdjust 10. That yields x = 10+1+2+5 = 18 and width = 110−1−4−10 = 95.
            var x = bounds.Left + 1 + padding.Left + widthAdjust/2;
            var y = bounds.Top + 1 + padding.Top + heightAdjust/2;
            var width = bounds.Width - 1 - (padding.Left + padding.Right) - widthAdjust;
            var height = bounds.Height - 1 - (padding.Top + padding.Bottom) - heightAdjust;

            return new RectangleF((float) x, (float) y, (float) width, (float) height);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the Graphics and bitmap now and suppresses the finalizer. Bitmaps already
        /// handed out by the Bitmap property are separate clones and stay usable.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls harmless. The Graphics is released before the
        /// bitmap it draws on.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_Disposed)
            {
                if (m_Graphics != null)
                {
                    m_Graphics.Dispose();
                    m_Graphics = null;
                }

                if (m_Bitmap != null)
                {
                    m_Bitmap.Dispose();
                    m_Bitmap = null;
                }

                m_Disposed = true;
            }
        }

        /// <summary>
        /// Runs only when Dispose was never called, and goes through the same release path.
        /// </summary>
        ~TableBitmapRenderer()
        {
            Dispose(false);
        }

        #endregion
    }
}
