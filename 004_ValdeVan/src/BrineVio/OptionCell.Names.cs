using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace BrineVio
{
    // Members of the option cells under the names the older table code (frmSetup) and the
    // property pages use.
    public partial class OptionCell
    {
        public int ColSpan { get { return ColumnSpan; } set { ColumnSpan = value; } }

        public CellType CellType { get { return CType; } }

        /// <summary>
        /// Cells with the same group name get the width of the widest of them.
        /// </summary>
        public string MaxWidthGroup { get; set; }

        public string MaxWidthGroupName { get { return MaxWidthGroup; } }

        public bool IsComboBox { get { return this is ComboBoxCell; } }

        public RectangleF CellBounds { get { return CellRect; } }

        /// <summary>
        /// Fixed size of the cell control in pixels. 0 (the default) lets the control report the
        /// size it needs; -1 keeps the size the control already has.
        /// </summary>
        public int PreferredWidth { get; set; }

        public int PreferredHeight { get; set; }

        /// <summary>
        /// Least height of the cell (0: none).
        /// </summary>
        public int MinimumHeight { get; set; }

        /// <summary>
        /// Set by a page after it has changed the cell's control, so that the dialog lays the page
        /// out again.
        /// </summary>
        public bool LayoutChanged { get; set; }

        /// <summary>
        /// Rows the cell spans; -1 lets it take the rest of the page.
        /// </summary>
        public int RowSpan { get; set; } = 1;

        public bool PreventRowMerge { get; set; }

        public bool UseDefaultCellPresentation { get; set; }

        public int OriginalMinWidth { get; set; }

        public bool KeepFullWidth { get; set; }

        protected bool isLocked { get { return m_ReadOnlyState; } set { m_ReadOnlyState = value; } }

        protected bool _readOnly { get { return m_ReadOnlyState; } set { m_ReadOnlyState = value; } }

        internal virtual void Draw(Graphics g)
        {
            DrawDebugInfo(g);
        }

        protected static FTUnitLength GetUnitValueFromString(string unit)
        {
            return FTConvert.GetFTUnitLength(unit);
        }

        /// <summary>
        /// Applies PreferredWidth and PreferredHeight to the size the control asks for.
        /// </summary>
        protected Size ApplyPreferredSize(Size size)
        {
            if (CellControl != null)
            {
                if (PreferredWidth < 0) size.Width = CellControl.Width;
                else if (PreferredWidth > 0) size.Width = PreferredWidth;
                if (PreferredHeight < 0) size.Height = CellControl.Height;
                else if (PreferredHeight > 0) size.Height = PreferredHeight;
            }
            if (size.Height < MinimumHeight)
                size.Height = MinimumHeight;
            return size;
        }
    }

    public partial class CellStyle
    {
        /// <summary>
        /// Space the borders take on each side (see EffectiveMargin).
        /// </summary>
        internal Padding _drawBorder { get { return EffectiveMargin; } }

        internal Padding _borderWidth { get { return EffectiveMargin; } }
    }

    internal partial class OptionTable
    {
        /// <summary>
        /// Draws the row and cell outlines of every table (debugging aid).
        /// </summary>
        public static bool Draw { get { return ShowDebugLines; } set { ShowDebugLines = value; } }

        /// <summary>
        /// When false, cells with controls loaded from outside (custom cells) are left empty.
        /// </summary>
        public static bool AllowControlLoading { get; set; } = true;

        public float FullHeight { get { return PageHeight; } }

        private bool _readOnlyTable;

        public bool ReadOnly
        {
            get { return _readOnlyTable; }
            set
            {
                _readOnlyTable = value;
                foreach (OptionCell cell in Cells)
                    if (value)
                        cell.ReadOnly = true;
            }
        }
    }

    public partial class OptionRow
    {
        public RectangleF RowRect { get { return RowBackgroundRect; } }

        internal void DrawDebugLines(Graphics g)
        {
            Draw(g);
        }
    }

    public partial class OptionDialogControl
    {
        public IEnumerable<OptionCell> GetOptionCells() { return GetAllOptionCells(); }

        public IEnumerable<OptionCell> GetOptionCells(string ident) { return GetOptionCellsForIdent(ident); }

        public void Clear() { DeleteOptionCells(); }

        public float RequiredHeight { get { return FullHeight; } }
    }
}
