using System.Drawing;
using System.Windows.Forms;

namespace GalriVia
{
    /// <summary>
    /// Progress box shown while drawings and projects load or save. SetValue moves its bar and
    /// hands the value on to the delegate given at construction (e.g. the main window's status
    /// bar), if any.
    /// </summary>
    public class ProgressForm : Form
    {
        public delegate void SetProgressBarValueDelegate(int val);

        public delegate void SetProgressBarValueDelegateEx(int val, string text);

        private readonly ProgressBar bar = new ProgressBar();
        private readonly SetProgressBarValueDelegate forward;

        public ProgressForm(string title, SetProgressBarValueDelegate set_progress_val)
        {
            forward = set_progress_val;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 40);
            bar.SetBounds(10, 10, 300, 20);
            bar.Minimum = 0;
            bar.Maximum = 100;
            Controls.Add(bar);
        }

        /// <summary>
        /// Values outside 0..100 are clamped.
        /// </summary>
        public void SetValue(int val)
        {
            int v = val < 0 ? 0 : (val > 100 ? 100 : val);
            if (InvokeRequired)
                BeginInvoke(new SetProgressBarValueDelegate(SetValue), v);
            else
            {
                bar.Value = v;
                forward?.Invoke(v);
                if (Visible)
                    bar.Refresh();
            }
        }
    }
}
