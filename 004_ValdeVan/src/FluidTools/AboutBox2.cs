using System;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
    /// <summary>
    /// The plain about box of editions without the V6/V7 box: program name, version and the serial number line
    /// ("S/N ..." or empty), with an OK button.
    /// </summary>
    public class AboutBox2 : Form
    {
        public AboutBox2(string serial_number, string language)
        {
            Text = MainFrame.AppName;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 140);

            Label name = new Label { Bounds = new Rectangle(16, 16, 328, 24), Font = new Font(Font.FontFamily, 12f, FontStyle.Bold), Text = MainFrame.AppName };
            Label version = new Label { Bounds = new Rectangle(16, 44, 328, 20), Text = SharedResources.TransProg("Version", language, false) + " " + Program.FileVersion };
            Label serial = new Label { Bounds = new Rectangle(16, 68, 328, 20), Text = serial_number ?? "" };
            Button ok = new Button { Bounds = new Rectangle(264, 104, 80, 26), Text = SharedResources.TransProg("OK", language, false), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { name, version, serial, ok });
            AcceptButton = CancelButton = ok;
        }
    }
}
