/*
 * An option cell that shows text in a Label with AutoSize off, so its size comes only from layout.
 * During layout it sizes the label to what the text needs within the cell, with header cells
 * taking the full content width, and then lets the base class position it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BrineVio
{
    public class TextCell : OptionCell
    {
        new public Label CellControl
        {
            get { return _cellControl as Label; }
            private set { _cellControl = value; }
        }

        public TextCell(string option, CellType type, string controlText) : base(type)
        {   
            Ident = option;
            CellControl = new Label();
            CellControl.AutoSize = false;
            CellControl.BackColor = Color.Transparent;
            Text = controlText;
        }

        protected override Size DetermineEffectiveControlSize(int controlWidth)
        {
            Size size = base.DetermineEffectiveControlSize(controlWidth);
            if (this.CType == CellType.HeaderCell)
                size.Width = controlWidth;
            return size;
        }

        protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
        {
            AdjustControlSizeToNeededSize(width, height);
            base.CalcLayout(viewport, x, y, width, height);
        }
    }
}
