/*
 * A Panel that turns on user painting, all painting in the paint message and double buffering,
 * which reduces flicker.
 */
using System.Windows.Forms;

namespace Canvas
{
    public class RepainterPanel : Panel
    {
        public RepainterPanel()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }
    }
}
