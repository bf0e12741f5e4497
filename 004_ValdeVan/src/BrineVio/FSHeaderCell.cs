/*
 * A header cell whose control is a transparent FSCGroupBox captioned with the given text. During
 * layout it grows the box to fill the cell's content area before the base class positions it. On
 * disposal it disposes the box's child controls first and then lets the base class dispose the box
 * itself.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace BrineVio
{
    public class FSHeaderCell : OptionCell
    {
        bool disposed;

        new public FSCGroupBox CellControl
        {
            get { return _cellControl as FSCGroupBox; }
            private set { _cellControl = value; }
        }

        public FSHeaderCell() : base(CellType.FSHeaderCell)
        {
            this.CellControl = new FSCGroupBox();
            this.CellControl.BackColor = Color.Transparent;
        }

        public FSHeaderCell(string controlText) : this()
        {
            this.Text = controlText;
        }

        protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
        {
            this.AdjustControlSizeToMaximum(width, height);
            base.CalcLayout(viewport, x, y, width, height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // The loop runs backwards because disposing a child removes it from Controls,
                // which would shift the indexes of a forward loop.
                for (int i = this.CellControl.Controls.Count - 1; i >= 0; i--)
                    this.CellControl.Controls[i].Dispose();
            }


            disposed = true;
            base.Dispose(disposing);
        }
    }
}
