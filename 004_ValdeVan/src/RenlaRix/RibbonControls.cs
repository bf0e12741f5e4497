using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace RenlaRix
{
    /// <summary>
    /// Shows the help page of the given help id.
    /// </summary>
    public delegate void OpenHelpDelegate(string helpId);

    /// <summary>
    /// The ribbon control RibbonAndStatusBar creates; it knows the RibbonAndStatusBar that owns it.
    /// </summary>
    public class CustomRibbonControl : RibbonControl
    {
        public RibbonAndStatusBar OwnerASControl { get; set; }
    }

    /// <summary>
    /// The tree views of the ribbon customization dialog (their nodes are TreeNodeAS).
    /// </summary>
    public class TreeViewAS : TreeView
    {
    }

    /// <summary>
    /// The list of commands of the shortcut dialog, drawn double-buffered so it does not flicker while it is filled.
    /// </summary>
    public class ListViewEx : ListView
    {
        public ListViewEx()
        {
            DoubleBuffered = true;
        }
    }

    /// <summary>
    /// Calls into the Windows API: the keyboard layout for shortcut texts and scrolling a tree view while dragging.
    /// </summary>
    internal static class NativeMethods
    {
        private const int WM_VSCROLL = 0x0115;
        private const int SB_LINEUP = 0;
        private const int SB_LINEDOWN = 1;

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool GetKeyboardState(byte[] lpKeyState);

        [DllImport("user32.dll")]
        internal static extern uint MapVirtualKey(uint uCode, uint uMapType);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetKeyboardLayout(uint idThread);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern int ToUnicodeEx(uint wVirtKey, uint wScanCode, byte[] lpKeyState, [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pwszBuff, int cchBuff, uint wFlags, IntPtr dwhkl);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern short VkKeyScan(char ch);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Scrolls the tree view one line when the mouse is in its top or bottom margin (while dragging over it).
        /// </summary>
        internal static void Scroll(TreeView treeView)
        {
            if (treeView == null)
                return;
            var point = treeView.PointToClient(Control.MousePosition);
            int margin = treeView.ItemHeight;
            if (point.Y < margin)
                SendMessage(treeView.Handle, WM_VSCROLL, (IntPtr)SB_LINEUP, IntPtr.Zero);
            else if (point.Y > treeView.ClientSize.Height - margin)
                SendMessage(treeView.Handle, WM_VSCROLL, (IntPtr)SB_LINEDOWN, IntPtr.Zero);
        }
    }
}
