/*
 * Event handler with the standard sender and event-args signature that ignores both and calls
 * SplitObjects with false.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace FluidTools
{
    /// <summary>
    /// Summary description for MainFrame.
    /// </summary>
    public partial class MainFrame : System.Windows.Forms.Form
    {
        public void SplitObjects_Click(object sender, System.EventArgs e)
        {
            // Whichever control or caller raised the event, the result is the same single call.
            SplitObjects(false);
        }
    }
}
