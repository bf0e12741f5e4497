using System;
using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
    /// <summary>
    /// A small window with one line of text that the start shows while it searches (the editions without the
    /// V6 wait box). It has no buttons; the start hides and disposes it when done.
    /// </summary>
    public class SearchInfoWindow : Form
    {
        public SearchInfoWindow(string text)
        {
            Text = MainFrame.AppName;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 48);
            Controls.Add(new Label { Bounds = new Rectangle(12, 14, 336, 20), Text = text ?? "" });
        }
    }
}
