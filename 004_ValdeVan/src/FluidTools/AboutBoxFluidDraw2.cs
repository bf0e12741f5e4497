using System;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
    /// <summary>
    /// The box the start shows while it waits (for example while it searches for licence servers) when no splash
    /// screen is up: program name and the waiting text, no buttons. The start hides and disposes it when done.
    /// </summary>
    public class AboutBoxFluidDraw2 : Form
    {
        public AboutBoxFluidDraw2(string text, bool wait, string language)
        {
            Text = MainFrame.AppName;
            FormBorderStyle = wait ? FormBorderStyle.None : FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            ControlBox = !wait;
            ClientSize = new Size(400, 90);
            BackColor = Color.White;

            Label name = new Label { Bounds = new Rectangle(16, 16, 368, 24), Font = new Font(Font.FontFamily, 12f, FontStyle.Bold), Text = MainFrame.AppName };
            Label message = new Label { Bounds = new Rectangle(16, 50, 368, 24), Text = text ?? "" };
            Controls.AddRange(new Control[] { name, message });
        }
    }
}
