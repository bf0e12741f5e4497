using System.Windows.Forms;

namespace BrineVio
{
    /// <summary>
    /// Used to display an arbitrary control
    /// </summary>
    public class PlaceHolderCell : OptionCell
    {
        /// <summary>
        /// Gets or sets the control of this cell
        /// </summary>
        public Control CellControl
        {
            // The control is supplied from outside and may stay null. The size logic below handles
            // the null case.
            get { return _cellControl; }
            set { _cellControl = value; }
        }

        /// <summary>
        /// Defines a fixed width for the control
        /// </summary>
        public int FixedWidth { get; set; }

        /// <summary>
        /// The height of the control of this cell
        /// </summary>
        public int PreferredHeight { get; set; }

        /// <summary>
        /// Specifies whether the control must not be disposed together with this cell.
        /// </summary>
        public bool DoesNotDispose { get; set; }

        /// <summary>
        /// Creates a new instance of the PlaceHolderCell class
        /// </summary>
        public PlaceHolderCell(string option) : base(CellType.PlaceHolderCell)
        {
            Ident = option;
        }

        /// <summary>
        /// Determines the needed size for the option and the control
        /// </summary>
        protected override System.Drawing.Size DetermineEffectiveControlSize(int controlWidth)
        {
            var neededSize = base.DetermineEffectiveControlSize(controlWidth);
            // A positive FixedWidth is used, but never narrower than the control's minimum width.
            if (FixedWidth > 0)
            {
                if (CellControl != null)
                {
                    neededSize.Width = FixedWidth > CellControl.MinimumSize.Width ? FixedWidth : CellControl.MinimumSize.Width;
                }
                else
                {
                    neededSize.Width = FixedWidth;
                }
            }
            // A negative FixedWidth means the cell takes the full available width. Zero keeps the
            // measured width.
            if(FixedWidth < 0)
            {
                neededSize.Width = controlWidth;
            }

            if (CellControl == null)
            {
                if (PreferredHeight > 0)
                {
                    neededSize.Height = PreferredHeight;
                }
            }
            else
            {
                if (PreferredHeight > 0)
                {
                    // A positive PreferredHeight is raised to the control's minimum height if that
                    // is larger. Without a preferred height, a non-zero minimum height is used.
                    neededSize.Height = PreferredHeight > CellControl.MinimumSize.Height ? PreferredHeight : CellControl.MinimumSize.Height;
                }
                else if (CellControl.MinimumSize.Height > 0)
                {
                    neededSize.Height = CellControl.MinimumSize.Height;
                }
            }
            return neededSize;
        }

        #region IDrawingContainerItem Members

        /// <summary>
        /// Calculates the composition layout
        /// </summary>
        protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
        {
            // A negative PreferredHeight stretches the control to the maximum available height;
            // zero or positive uses the needed size.
            if(PreferredHeight >= 0)
            {
                this.AdjustControlSizeToNeededSize(width, height);
            }
            if(PreferredHeight < 0)
            {
                this.AdjustControlSizeToMaximum(width, height);
            }
            base.CalcLayout(viewport, x, y, width, height);
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases all resources used by this cell
        /// </summary>
        protected override void DisposeCellControl()
        {
            // When DoesNotDispose is set, the owner of the control disposes it. The reference is
            // cleared either way, so this cell no longer points to it.
            if (!DoesNotDispose)
            {
                base.DisposeCellControl();
            }
            CellControl = null;
        }
        #endregion
    }
}
