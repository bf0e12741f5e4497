using System.Windows.Forms;

namespace ValdeVan.Common.Controls
{
    /// <summary>
    /// A panel drawn double-buffered, so that its custom painting does not flicker.
    /// </summary>
    public class BufferedPanel : Panel
    {
        public BufferedPanel()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }
    }

    /// <summary>
    /// The list box the dialogs derive their lists from: drawn double-buffered.
    /// </summary>
    public class CommonListBox : ListBox
    {
        public CommonListBox()
        {
            DoubleBuffered = true;
        }
    }

    /// <summary>
    /// A tree view drawn double-buffered, so that filling it does not flicker.
    /// </summary>
    public class TreeViewEx : TreeView
    {
        public TreeViewEx()
        {
            DoubleBuffered = true;
        }
    }

    /// <summary>
    /// The extended tree view under the name the project tree derives from.
    /// </summary>
    public class ProjectTreeBase : TreeViewEx
    {
    }
}
