/*
 * A Panel that enables user painting, all painting in the paint message and double buffering to
 * reduce flicker.
 */
using System.Windows.Forms;

namespace CompCtrls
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
