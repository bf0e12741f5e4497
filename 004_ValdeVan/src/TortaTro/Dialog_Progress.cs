/*
 * Shows a translated progress dialog. Once a second its timer copies ProgressValue into the bar,
 * reading it under SyncRoot, and its cancel button stops the updater's running download.
 */
using System;
using System.Windows.Forms;

namespace TortaTro
{
    public partial class Dialog_Progress : Form
    {

        /// <summary>
        /// Konstruktor Dialog_Progress
        /// </summary>
        /// <param name="updater">update object which invoke dialog</param>
        public Dialog_Progress(AlroVor updater)
        {
            InitializeComponent();
            updater.Translator.Translate(this, null);
            m_updater = updater;
        }

 
        private void Dialog_Progress_Load(object sender, EventArgs e)
        {
            timer.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            lock (SyncRoot)
            {
                // Clamps to the bar's 0 to 100 range, so 130 shows as 100 and -5 shows as 0.
                progressBar.Value = Math.Max(0, Math.Min(100, ProgressValue));
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel does nothing when no download is running.
            if( m_updater != null && m_updater.IsDownloading )
            {
                m_updater.CancelDownload(true);
            }
        }


    }
}
