using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace GalriVia
{
    /// <summary>
    /// "Please wait" box with a cancel button (buttonCancel) that cancels the source, if any, and closes the
    /// box with DialogResult.Cancel. The button is enabled when a source is given; callers that
    /// cancel otherwise enable it themselves.
    /// </summary>
    public class PleaseWaitForm : Form
    {
        public Button buttonCancel;

        public PleaseWaitForm(string title, bool topmost, CancellationTokenSource cancel)
        {
            Text = title;
            TopMost = topmost;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 80);
            Label label = new Label { Text = title, AutoSize = false, TextAlign = ContentAlignment.MiddleCenter };
            label.SetBounds(10, 10, 300, 20);
            Controls.Add(label);
            buttonCancel = new Button { Text = SharedResources.TransProg("~ButtonCancel"), Enabled = cancel != null };
            buttonCancel.SetBounds(120, 45, 80, 25);
            buttonCancel.Click += (s, e) => { cancel?.Cancel(); DialogResult = DialogResult.Cancel; Close(); };
            Controls.Add(buttonCancel);
        }
    }
}
