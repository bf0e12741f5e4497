using System;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
    /// <summary>
    /// The box with the program's name and version. As splash screen (first argument true) it has
    /// no buttons and shows the start's progress; the main window closes it when its start is done.
    /// As about box it has an OK button. The picture area is a blank placeholder.
    /// </summary>
    public class AboutBoxFluidDraw6 : Form
    {
        /// <summary>Set once the box is disposed; progress is no longer reported to it then.</summary>
        public bool is_disposed;
        /// <summary>Set by the main window once its start is finished and the splash was closed.</summary>
        public bool start_finished;

        private readonly bool splash;
        private readonly ProgressBar progressBar;

        public AboutBoxFluidDraw6(bool splash_screen, string language, MainFrame main_frame, bool v7_edition)
        {
            splash = splash_screen;

            Text = MainFrame.AppName;
            ShowInTaskbar = splash;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = splash ? FormBorderStyle.None : FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(480, 300);
            BackColor = Color.White;

            Panel picture = new Panel { Bounds = new Rectangle(0, 0, 480, 200), BackColor = Color.White };
            Label name = new Label { Bounds = new Rectangle(16, 208, 448, 24), Font = new Font(Font.FontFamily, 12f, FontStyle.Bold), Text = MainFrame.AppName };
            Label version = new Label { Bounds = new Rectangle(16, 236, 448, 20), Text = SharedResources.TransProg("Version", language, false) + " " + Program.FileVersion };
            Controls.AddRange(new Control[] { picture, name, version });

            if (splash)
            {
                // The start still runs the box on its thread; when it is not to be shown it stays invisible.
                if (main_frame != null && !main_frame.show_splash_screen)
                    Opacity = 0;
                progressBar = new ProgressBar { Bounds = new Rectangle(16, 268, 448, 16), Minimum = 0, Maximum = 100 };
                Controls.Add(progressBar);
            }
            else
            {
                Button ok = new Button { Bounds = new Rectangle(384, 264, 80, 26), Text = SharedResources.TransProg("OK", language, false), DialogResult = DialogResult.OK };
                Controls.Add(ok);
                AcceptButton = CancelButton = ok;
            }
        }

        /// <summary>
        /// Shows the start's progress in percent. The splash runs on its own thread, so a call from
        /// another thread is passed on to it.
        /// </summary>
        public void set_progress_value(Int32 val)
        {
            if (progressBar == null || is_disposed)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action<Int32>(set_progress_value), val);
                return;
            }
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, val));
        }

        protected override void Dispose(bool disposing)
        {
            is_disposed = true;
            base.Dispose(disposing);
        }
    }
}
