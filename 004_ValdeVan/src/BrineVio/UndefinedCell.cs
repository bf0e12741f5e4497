using System.Drawing;
using System.Windows.Forms;

namespace BrineVio
{
    /// <summary>
    /// Used for cells of an unknown type; marks its area with a red cross
    /// </summary>
    public class UndefinedCell : OptionCell
    {
        /// <summary>
        /// Creates a new instance of the UndefinedCell class
        /// </summary>
        public UndefinedCell(CellType type, string option, string controlText) : base(type)
        {
            // Keeps the parsed type, so the cell still reports what was asked for even though no
            // matching control exists.
            Ident = option;
            Text = controlText;
        }

        /// <summary>
        /// Draws the background of the cell
        /// </summary>
        internal override void DrawBackground(Graphics g)
        {
            base.DrawBackground(g);

            RectangleF rect = this.CellBounds;
            // Shrinks the rectangle by one pixel so the red frame stays inside the cell bounds.
            rect.Inflate(-1, -1);

            int x = (int)rect.X;
            int y = (int)rect.Y;
            int w = (int)rect.Width;
            int h = (int)rect.Height;

            g.DrawRectangle(Pens.Red, x, y, w, h);
            g.DrawLine(Pens.Red, x, y, x + w, y + h);
            g.DrawLine(Pens.Red, x, y + h, x + w, y);
        }

        #region IDrawingContainerItem Members

        /// <summary>
        /// Calculates the composition layout
        /// </summary>
        protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
        {
            base.CalcLayout(viewport, x, y, width, height);
        }
        
        #endregion
    }
}
