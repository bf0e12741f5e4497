/*
 * A cell of an option grid that wraps one WinForms control, sizes and places it inside a rectangle
 * given by its row, draws its background and borders, and forwards option clicks and value changes
 * as events. Sizing works from Style: margin, then border, then padding are taken off the cell
 * rectangle to get the control's area, and added back when a cell size is reported. CalcLayout
 * stores the cell rectangle, moves the control into the viewport and positions it. DrawBackground
 * paints from that stored rectangle, so it needs an earlier CalcLayout, and the derived cells
 * shown resize their control before calling base CalcLayout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrineVio
{
    public partial class OptionCell : IDisposable
    {
        #region Events

        public event EventHandler<OptionClickedEventArgs> OptionClicked;

        protected internal virtual void OnOptionClicked(object sender, OptionClickedEventArgs e)
        {
            // The handler is copied to a local so that an unsubscribe cannot null it between the
            // check and the call. Handlers receive this cell as sender, whatever sender argument
            // was passed.
            EventHandler<OptionClickedEventArgs> handler = OptionClicked;
            if (handler != null)
                handler(this, e);
        }

        public event EventHandler<FSOptionEventArgs> ValueChanged;

        protected internal virtual void OnValueChanged(object sender, FSOptionEventArgs e)
        {
            // Like OnOptionClicked, this ignores the sender argument and passes this cell to the
            // handlers.
            EventHandler<FSOptionEventArgs> handler = ValueChanged;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region Protected Fields
        protected CellType _cellType;
        protected int _columnIndex;
        protected OptionRow _parentRow;
        /// <summary>
        /// The wrapped control; derived classes assign it and hide CellControl with a typed
        /// property over this same field.
        /// </summary>
        protected Control _cellControl;
        protected string _ident;
        protected bool isFixedColumnSpan;
        protected bool m_ReadOnlyState;
        /// <summary>
        /// Starts at 1. ColumnSpan never stores less than 1, but setParentRow may write the row's
        /// column count here directly.
        /// </summary>
        protected int _span = 1;
        protected string _value = "";
        protected string _oldvalue = "";
        /// <summary>
        /// Set by CalcLayout and read by DrawBackground and DrawDebugInfo.
        /// </summary>
        protected RectangleF _cellRect;
        /// <summary>
        /// Font created by ApplyFontFromStyleToControl and owned by this cell; it is disposed when
        /// replaced or when the cell is disposed.
        /// </summary>
        protected Font _currentControlFont;
        protected CellStyle _cellStyle = new CellStyle();
        protected bool enabled = true;
        protected bool m_ValidInput = true;
        #endregion

        #region Public Fields
        /// <summary>
        /// Control location recorded after each positioning, including any scroll offset of the
        /// parent.
        /// </summary>
        public Point LocalControlLocation;

        /// <summary>
        /// Static, so one ToolTip instance serves every cell; it is created on the first ToolTip
        /// assignment.
        /// </summary>
        private static ToolTip tooltip;
        #endregion

        #region Properties

        public virtual string Value {
            get {
                return _value;
            }
            set {
                // Assigning the current string is a no-op here, but derived setters still run
                // their own code after calling this one.
                if (_value == value) return;
                _value = value;
            }
        }

        public virtual string Text {
            // Returns an empty string when there is no control; assigning null or empty stores an
            // empty string.
            get { return _cellControl == null ? string.Empty : _cellControl.Text; }
            set {
                if (_cellControl == null) return;
                if (!string.IsNullOrEmpty(value)) _cellControl.Text = value;
                else _cellControl.Text = string.Empty;
            }
        }

        public int ColumnSpan {
            get {
                return _span;
            }
            set {
                // Any assignment, even of the current span, marks the span as fixed. Values below
                // 1 become 1, so 0 or -3 gives a span of 1.
                isFixedColumnSpan = true;
                if (value == _span) return;		// no need to change
                if (value < 1)
                    _span = 1;
                else
                    _span = value;
            }
        }

        public virtual bool ReadOnly {
            get => m_ReadOnlyState;
            set {}
        }

        public CellType CType {
            get {
                return _cellType;
            }
            protected set {
                if (value == _cellType) return;		// no need to change
                _cellType = value;
            }
        }

        protected internal Control CellControl {
            get {
                return _cellControl;
            }
            protected set {
                _cellControl = value;
            }
        }

        public CellStyle Style {
            get {
                return _cellStyle;
            }
            set {
                // Null is ignored and the previous style stays; otherwise the result of CreateCopy
                // is stored.
                if (value != null) _cellStyle = value.CreateCopy();
            }
        }

        public string Ident {
            get {
                return _ident;
            }
            set {
                _ident = value;
            }
        }

        public bool IsColumnSpanFixed {
            get {
                return isFixedColumnSpan;
            }
            set => isFixedColumnSpan = value;
        }

        public bool Enabled {
            get { return enabled; }
            set {
                enabled = value;
                CellControl.Enabled = value;   
            }
        }

        public RectangleF CellRect {
            get {
                return _cellRect;
            }
        }

        public RectangleF RowRect {
            get {
                // Without a parent row this is an empty rectangle.
                if (_parentRow == null) return default(RectangleF);
                return _parentRow.RowRect;
            }
        }

        public virtual bool HasValidInput => m_ValidInput;

        /// <summary>
        /// Cells can have Tag property used for any puprpose by its user
        /// </summary>
        public string Tag { get; set; }

        public string ToolTip {
            get {
                // Returns null until a tooltip exists, or when there is no control.
                if (tooltip != null && CellControl != null) return tooltip.GetToolTip(CellControl);
                return null;
            }
            set {
                // Any exception from creating or setting the tooltip is swallowed, so the
                // assignment then has no effect.
                try {
                    if (tooltip == null) tooltip = new ToolTip();
                    if (CellControl != null) tooltip.SetToolTip(CellControl, value);
                } catch (Exception _) { }
            }
        }
        #endregion

        #region Constructors
        public OptionCell(CellType type)
        {
            this._cellType = type;
        }

        public OptionCell(CellType type, string value) : this(type)
        {
            this.Value = value;
        }

        public OptionCell(CellType type, string value, string ident) : this(type, value)
        {
            this.Ident = ident;
        }

        public OptionCell(CellType type, string value, int cellSpan) : this(type, value)
        {
            // ColumnSpan is assigned after Value, so the span is marked as fixed.
            this.ColumnSpan = cellSpan;
        }

        public OptionCell(CellType type, string value, string ident, int cellSpan) : this(type, value, ident)
        {
            this.ColumnSpan = cellSpan;
        }
        #endregion

        #region Methods

        protected internal virtual bool Fits(float width)
        {
            // Compares against the width the control would take with no width limit, plus margin,
            // padding and border.
            if (this.GetUnconstrainedOptimalCellSize().Width > width)
                return false;
            return true;
        }

        /// <summary>
        /// Returns the preferred cell size, that is, the bounding size of the cell control plus margin, bounds and padding.
        /// </summary>
        protected internal SizeF GetUnconstrainedOptimalCellSize()
        {
            SizeF optimalSize = this.DetermineUnconstrainedOptimalControlSize();
            // Example: a preferred control size of 100×20, with 2-pixel margins, 3-pixel padding
            // and a 1-pixel border on every side, gives 112×32.
            optimalSize.Width += this.Style.Margin.Horizontal;
            optimalSize.Height += this.Style.Margin.Vertical;
            optimalSize.Width += this.Style.Padding.Horizontal;
            optimalSize.Height += this.Style.Padding.Vertical;
            optimalSize.Width += this.Style._drawBorder.Horizontal;
            optimalSize.Height += this.Style._drawBorder.Vertical;
            return optimalSize;
        }

        protected Size DetermineUnconstrainedOptimalControlSize()
        {
            // Passing int.MaxValue as the width lets the control report its size without any width
            // limit.
            return this.DetermineEffectiveControlSize(int.MaxValue);
        }

        protected virtual Size DetermineEffectiveControlSize(int controlWidth)
        {
            if (CellControl != null)
            {
                // The height is unbounded, so GetPreferredSize is limited only in width, and the
                // result passes through ApplyPreferredSize. Without a control the size is 0×0.
                Size constrainedSize = new Size(controlWidth, int.MaxValue);
                return ApplyPreferredSize(CellControl.GetPreferredSize(constrainedSize));
            }
            return default(Size);
        }

        protected internal float DetermineCellHeight(float maximumCellWidth)
        {
            // Example: a 200-wide cell whose margin, padding and border add 4, 6 and 2
            // horizontally gives the control 188. The result is the control's height at that width
            // plus the vertical extras.
            float controlWidth = maximumCellWidth - this.Style.Margin.Horizontal -
                           this.Style.Padding.Horizontal - this.Style._drawBorder.Horizontal;

            return (float)this.DetermineEffectiveControlSize((int)controlWidth).Height +
                   this.Style.Margin.Vertical + this.Style.Padding.Vertical + this.Style._drawBorder.Vertical;
        }

        protected virtual void AdjustControlSizeToMaximum(float maximumCellWidth, float maximumCellHeight)
        {
            int controlWidth = (int)(maximumCellWidth - this.Style.Margin.Horizontal -
                                     this.Style.Padding.Horizontal - this.Style._drawBorder.Horizontal);
            int controlHeight = (int)(maximumCellHeight - this.Style.Margin.Vertical -
                                     this.Style.Padding.Vertical - this.Style._drawBorder.Vertical);
            
            // The control only grows here. A control already larger than the content area keeps
            // its size until PositionAndSizeCellControlWithinContent shrinks it during CalcLayout.
            if (this.CellControl.Width < controlWidth)
                _cellControl.Width = controlWidth;

            if (this.CellControl.Height < controlHeight )
                _cellControl.Height = controlHeight;

        }

        protected virtual void AdjustControlSizeToNeededSize(float maximumCellWidth, float maximumCellHeight)
        {
            int controlWidth = (int)(maximumCellWidth - this.Style.Margin.Horizontal -
                                     this.Style.Padding.Horizontal - this.Style._drawBorder.Horizontal);
            int controlHeight = (int)(maximumCellHeight - this.Style.Margin.Vertical -
                                     this.Style.Padding.Vertical - this.Style._drawBorder.Vertical);

            // This is computed before the null check; with no control it is 0×0 and the method
            // returns on the next line.
            Size neededSize = this.DetermineEffectiveControlSize(controlWidth);

            if (this.CellControl == null) return;

            // The width becomes the smaller of the needed and available widths: needing 120 of an
            // available 150 gives 120, and needing 180 gives 150. The height follows the same
            // rule.
            if (controlWidth >= neededSize.Width)
            {
                if (neededSize.Width != CellControl.Width)
                    this.CellControl.Width = neededSize.Width;
            }
            else
            {
                this.CellControl.Width = controlWidth;
            }

            if (controlHeight >= neededSize.Height)
            {
                if (neededSize.Height != CellControl.Height)
                    this.CellControl.Height = neededSize.Height;
            }
            else
            {
                this.CellControl.Height = controlHeight;
            }
        }

        /// <summary>
        /// Aligns the specified CellControl within the contentRectangle.
        /// </summary>
        private void PositionAndSizeCellControlWithinContent(Rectangle contentRect)
        {
            int offsetX = 0, 
                offsetY = 0;

            // A control narrower than the area is offset according to the alignment. A wider one
            // is shrunk to the area's width and stays at offset 0; the height is handled the same
            // way below.
            if (this.CellControl.Width < contentRect.Width)
            {
                switch (this.Style.ContentAlignment)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.BottomLeft:
                        offsetX = 0;
                        break;
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.BottomCenter:
                        // Ceiling rounds an odd leftover up, so a 101-wide area with a 50-wide
                        // control gives an offset of 26.
                        offsetX = (int)Math.Ceiling((contentRect.Width - this.CellControl.Width) / 2.0);
                        break;
                    case ContentAlignment.TopRight:
                    case ContentAlignment.MiddleRight:
                    case ContentAlignment.BottomRight:
                        offsetX = contentRect.Width - this.CellControl.Width;
                        break;
                    default:
                        break;
                }
            }
            else if (this.CellControl.Width != contentRect.Width)
            {
                this.CellControl.Width = contentRect.Width;
            }

            if (this.CellControl.Height < contentRect.Height)
            {
                switch (this.Style.ContentAlignment)
                {
                    case ContentAlignment.BottomLeft:
                    case ContentAlignment.BottomCenter:
                    case ContentAlignment.BottomRight:
                        offsetY = contentRect.Height - this.CellControl.Height;
                        break;
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.MiddleRight:
                        offsetY = (int)Math.Ceiling((contentRect.Height - this.CellControl.Height) / 2.0);
                        break;
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.TopRight:
                        offsetY = 0;
                        break;
                    default:
                        break;
                }
            }
            else if (this.CellControl.Height != contentRect.Height)
            {
                this.CellControl.Height = contentRect.Height;
            }

            Point newLocation = new Point(contentRect.X + offsetX, contentRect.Y + offsetY);
            if (this.CellControl.Parent != null)
            {
                ScrollableControl parentAsScrollableControl = this.CellControl.Parent as System.Windows.Forms.ScrollableControl;
                // AutoScrollPosition is negative once the parent has scrolled, so adding it turns
                // content coordinates into the parent's client coordinates.
                if (parentAsScrollableControl != null) newLocation.Offset(parentAsScrollableControl.AutoScrollPosition);
            }

            // The location is assigned only when it changes, so an unchanged layout does not move
            // the control.
            if (!newLocation.Equals(this.CellControl.Location))
                this.CellControl.Location = newLocation;

            LocalControlLocation = this.CellControl.Location;
        }

        internal virtual void DrawBackground(Graphics g)
        {
            // The background covers the cell rectangle less the margin, so the borders and padding
            // lie on top of it.
            RectangleF clientRectangle = this._cellRect;
            AdaptRectangle(ref clientRectangle, this.Style.Margin);

            // Transparent skips the fill and leaves whatever is already painted beneath.
            if (this.Style.BackColor != Color.Transparent)
                using (Brush backBrush = new SolidBrush(this.Style.BackColor))
                    g.FillRectangle(backBrush, clientRectangle.X, clientRectangle.Y, clientRectangle.Width, clientRectangle.Height);

            // only draw Border if cell itself otherwise we will draw over rows drawing
            this.DrawCellBorders(g, clientRectangle.X, clientRectangle.Y, clientRectangle.Width, clientRectangle.Height);
        }

        internal virtual void DrawDebugInfo(Graphics g)
        {
            g.DrawRectangle(Pens.Red, this._cellRect.X, this._cellRect.Y, this._cellRect.Width, this._cellRect.Height);
        }

        protected virtual void DrawCellBorders(Graphics g, float x, float y, float width, float height)
        {
            if (g == null) return;
            if (this.Style.DrawBorder == CellBorder.None) return;
            
            using (Pen borderPen = new Pen(this.Style.BorderColor, this.Style.BorderSize))
            {

                // All draws one rectangle and returns. Otherwise, Horizontal adds the top and
                // bottom lines and Vertical adds the left and right lines, on top of any single
                // sides that are set.
                if ((this.Style.DrawBorder & CellBorder.All) == CellBorder.All)
                {
                    // Half the pen width is taken off so the right and bottom strokes stay inside
                    // the area; with BorderSize 2 the rectangle is 1 pixel narrower and shorter.
                    g.DrawRectangle(borderPen, x, y, width - borderPen.Width/2, height - borderPen.Width/2);
                    return;
                }
                if ((this.Style.DrawBorder & CellBorder.Top) == CellBorder.Top ||
                    (this.Style.DrawBorder & CellBorder.Horizontal) == CellBorder.Horizontal)
                    g.DrawLine(borderPen, x, y, x + width, y);
                if ((this.Style.DrawBorder & CellBorder.Left) == CellBorder.Left ||
                    (this.Style.DrawBorder & CellBorder.Vertical) == CellBorder.Vertical)
                    g.DrawLine(borderPen, x, y, x, y + height);

                if ((this.Style.DrawBorder & CellBorder.Right) == CellBorder.Right ||
                    (this.Style.DrawBorder & CellBorder.Vertical) == CellBorder.Vertical)
                    g.DrawLine(borderPen, x + width - borderPen.Width/2, y, x + width - borderPen.Width/2, y + height);
                if ((this.Style.DrawBorder & CellBorder.Bottom) == CellBorder.Bottom ||
                    (this.Style.DrawBorder & CellBorder.Horizontal) == CellBorder.Horizontal)
                    g.DrawLine(borderPen, x, y + height - borderPen.Width, x + width, y + height - borderPen.Width);
            }
        }

        protected internal virtual void CalcLayout(Control viewport, float x, float y, float width, float height)
        {
            // The rectangle is stored even when there is no control, so cells without a control
            // still draw their background and borders.
            this._cellRect = new RectangleF(x, y, width, height);

            if (CellControl == null) return;

            // The control is reparented only when it is not already in this viewport, so repeated
            // layouts leave the Controls collection alone.
            if (!ReferenceEquals(CellControl.Parent, viewport))
            {
                if (CellControl.Parent != null) CellControl.Parent.Controls.Remove(CellControl);
                viewport.Controls.Add(CellControl);
            }

            // The content rectangle is the cell inset by margin, border and padding; the control
            // is positioned in it and then given the style's fore colour.
            Rectangle cellRectangle = this.GetCellRectangle(x, y, width, height);
            PositionAndSizeCellControlWithinContent(cellRectangle);
            SetControlForeColor();

        }

        // This rectangle is simply a rect standard winforms cell would get
        private Rectangle GetCellRectangle(float x, float y, float width, float height)
        {
            // Example: x 10 and width 200, with 2-pixel margins, a 1-pixel border and 3-pixel
            // padding on each side, gives X 16 and width 188; the int casts truncate any
            // fractions.
            RectangleF cellrect = new RectangleF(x, y, width, height);
            AdaptRectangle(ref cellrect, this.Style.Margin);
            AdaptRectangle(ref cellrect, this.Style._drawBorder);
            AdaptRectangle(ref cellrect, this.Style.Padding);

            return new Rectangle((int)cellrect.X, (int)cellrect.Y, (int)cellrect.Width, (int)cellrect.Height);
        }

        // Same function for margin, padding and borders:
        private void AdaptRectangle(ref RectangleF rect, Padding padding)
        {
            float x = rect.X + padding.Left;
            float y = rect.Y + padding.Top;
            // Horizontal and Vertical are the sums of both sides, so the width shrinks by left
            // plus right and the height by top plus bottom; insets larger than the rectangle give
            // negative sizes.
            float w = rect.Width - padding.Horizontal;
            float h = rect.Height - padding.Vertical;
            rect = new RectangleF(x, y, w, h);
        }

        protected virtual void SetControlForeColor()
        {
            if (this.CellControl.ForeColor != this.Style.ForeColor)
                this.CellControl.ForeColor = this.Style.ForeColor;
        }

        protected internal bool setParentRow(OptionRow parent)
        {
            this._parentRow = parent;

            // Header cells always span every column of the row. This writes _span directly instead
            // of going through ColumnSpan, so IsColumnSpanFixed is not set.
            if (this._cellType == CellType.HeaderCell
                || this._cellType == CellType.FSHeaderCell)
                _span = parent.ColumnCount;
            return true;
        }
        
            
        protected internal void setColumnIndex(int index)
        {
            _columnIndex = index;
        }

        #endregion
        #region IDisposable Support
        bool disposed;

        public void Dispose()
        {
            // SuppressFinalize tells the runtime there is no finalizer work left once Dispose has
            // run.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // The tooltip is the shared static instance; once it is disposed here, the next
                // ToolTip assignment on any cell creates a new one.
                if (tooltip != null)
                {
                    tooltip.Dispose();
                    tooltip = null;
                }

                DisposeCellControl();
            }

            // The cached font is released whether or not disposing is true.
            if (_currentControlFont != null)
            {
                _currentControlFont.Dispose();
                _currentControlFont = null;
            }

            disposed = true;
        }

        protected virtual void DisposeCellControl()
        {
            // Controls that are already disposed are skipped. Clearing the reference makes later
            // null checks in layout and tooltip code see that there is no control.
            if (CellControl != null && !CellControl.IsDisposed)
            {
                CellControl.Dispose();
                CellControl = null;
            }
        }
        #endregion
        #region Font
        /// <summary>
        /// Apply font settings from Style to control.
        /// Always creates a new cached font instance to avoid mutating shared base fonts.
        /// </summary>
        internal void ApplyFontFromStyleToControl()
        {
            try
            {
                if (Style == null) return;
                if (CellControl == null) return;

                // Only act if explicit font family/size/style provided
                if (!string.IsNullOrEmpty(Style.FontFamily) || Style.FontSize > 0 || Style.FontStyle != FontStyle.Regular)
                {
                    var baseFont = CellControl.Font;
                    string family = string.IsNullOrEmpty(Style.FontFamily) ? baseFont.FontFamily.Name : Style.FontFamily;
                    float size = Style.FontSize > 0 ? Style.FontSize : baseFont.SizeInPoints;
                    FontStyle style = Style.FontStyle;
                    var oldFont = _currentControlFont;
                    _currentControlFont = new Font(family, size, style);
                    // The new font is assigned before the old one is disposed, so the control
                    // never holds a disposed font.
                    CellControl.Font = _currentControlFont;
                    if (oldFont != null)
                        oldFont.Dispose();
                }
            }
            catch (Exception _)
            {
                // Fallback silently if font cannot be created
            }
        }
        #endregion
    }
}
