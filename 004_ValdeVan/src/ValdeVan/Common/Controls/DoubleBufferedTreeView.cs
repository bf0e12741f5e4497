/*
 * Tree view that turns on the native control's double buffering each time its window handle is
 * created, which reduces flicker.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValdeVan.Common.Controls
{
    public class DoubleBufferedTreeView : TreeView
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp,
            IntPtr lp);

        private const int TVM_SETEXTENDEDSTYLE = 0x1100 + 44;
        private const int TVM_GETEXTENDEDSTYLE = TVM_SETEXTENDEDSTYLE + 1;
        private const int TVS_EX_DOUBLEBUFFER = 4;

        protected override void OnHandleCreated(EventArgs e)
        {
            // The third argument is the mask of extended styles to change and the fourth their new
            // values; here both are the double-buffer flag.
            SendMessage(Handle, TVM_SETEXTENDEDSTYLE, (IntPtr)TVS_EX_DOUBLEBUFFER, (IntPtr)TVS_EX_DOUBLEBUFFER);
            base.OnHandleCreated(e);
        }
    }
}
