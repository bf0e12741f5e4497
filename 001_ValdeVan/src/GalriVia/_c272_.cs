using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace GalriVia
{
    /// <summary>
    /// "Please wait" box. With a cancellation source it offers a cancel button that cancels the
    /// source and closes the box with DialogResult.Cancel.
    /// </summary>
    public class _c272_ : Form
    {
        public _c272_(string title, bool topmost, CancellationTokenSource cancel)
        {
            Text = title;
            TopMost = topmost;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, cancel != null ? 80 : 40);
            Label label = new Label { Text = title, AutoSize = false, TextAlign = ContentAlignment.MiddleCenter };
            label.SetBounds(10, 10, 300, 20);
            Controls.Add(label);
            if (cancel != null)
            {
                Button button = new Button { Text = SharedResources.TransProg("~ButtonCancel") };
                button.SetBounds(120, 45, 80, 25);
                button.Click += (s, e) => { cancel.Cancel(); DialogResult = DialogResult.Cancel; Close(); };
                Controls.Add(button);
            }
        }
    }
}
