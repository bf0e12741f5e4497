using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace GalriVia
{
    /// <summary>
    /// "Please wait" box with a cancel button (_f5b_) that cancels the source, if any, and closes the
    /// box with DialogResult.Cancel. The button is enabled when a source is given; callers that
    /// cancel otherwise enable it themselves.
    /// </summary>
    public class PleaseWaitForm : Form
    {
        public Button _f5b_;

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
            _f5b_ = new Button { Text = SharedResources.TransProg("~ButtonCancel"), Enabled = cancel != null };
            _f5b_.SetBounds(120, 45, 80, 25);
            _f5b_.Click += (s, e) => { cancel?.Cancel(); DialogResult = DialogResult.Cancel; Close(); };
            Controls.Add(_f5b_);
        }
    }
}
