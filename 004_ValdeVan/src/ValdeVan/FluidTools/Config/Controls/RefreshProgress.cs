using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ValdeVan.Common;
using GalriVia;
using GalriVia.OS;

namespace ValdeVan.FluidTools.Config.Controls
{
    using TemplateTree = Base.Templates.TemplateTree;

    /// <summary>
    /// A dialog showing the progress while a folder of the template tree is refreshed.
    /// </summary>
    public partial class RefreshProgress : Form
    {
        public string Description
        {
            get { return this.labelDescription.Text; }
            set
            {
                if (value != null)
                {
                    // Non-null text passes through TransProg before display. Null clears the
                    // label.
                    this.labelDescription.Text = SharedResources.TransProg(value);
                }
                else
                {
                    this.labelDescription.Text = null;
                }
            }
        }

        /// <summary>
        /// The background worker refreshing the tree.
        /// </summary>
        private readonly BackgroundWorker m_Worker = new BackgroundWorker();

        /// <summary>
        /// The argument passed to the background worker.
        /// </summary>
        private WorkerArgument m_WorkerArg;

        /// <summary>
        /// Initializes a new instance of the <see cref="RefreshProgress" /> class.
        /// </summary>
        public RefreshProgress(WorkerArgument workerArgument)
        {
            this.InitializeComponent();
            SharedResources.TranslateControls(this);

            this.m_WorkerArg = workerArgument;
            // Cancellation must be enabled before CancelAsync is called, or BackgroundWorker
            // throws.
            this.m_Worker.WorkerSupportsCancellation = true;
            this.m_Worker.DoWork += new DoWorkEventHandler(this.Worker_DoWork);
            this.m_Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);
        }

        /// <summary>
        /// Handles the DoWork event of the <see cref="m_Worker" /> background process.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs" /> instance containing the event data.</param>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread, so it must not touch the dialog's controls. The worker
            // is handed to the tree so the refresh can check CancellationPending.
            BackgroundWorker worker = sender as BackgroundWorker;
            WorkerArgument arg = e.Argument as WorkerArgument;
            // Without a node the whole path is refreshed. With one, that node's directory is
            // refreshed and expanded.
            if (arg.Node == null)
            {
                arg.TemplateTree.Refresh(arg.Path, worker);
            }
            else
            {
                arg.TemplateTree.RefreshAndExpandDirectory(arg.Node, arg.Path, worker);
            }
        }

        /// <summary>
        /// Handles the RunWorkerCompleted event of the background process.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">
        /// The <see cref="RunWorkerCompletedEventArgs" /> instance containing the event data.
        /// </param>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Setting DialogResult closes the modal dialog, with OK on success and Cancel on an
            // error. After a cancel, the result set by the cancel path stays.
            if (e.Error != null)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else if (!e.Cancelled)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Handles the Shown event of the RefreshProgressForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void RefreshProgress_Shown(object sender, EventArgs e)
        {
            this.progressBar.Value = 0;
            // Started from Shown so the dialog is visible first. The IsBusy check matters because
            // RunWorkerAsync throws while the worker is running.
            if (!this.m_Worker.IsBusy)
            {
                this.m_Worker.RunWorkerAsync(this.m_WorkerArg);
            }
        }

        /// <summary>
        /// Handles the Click event of the cancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Only requests cancellation. The dialog closes without waiting for the worker to
            // stop.
            this.CancelWorker();
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Handles the FormClosing event of the RefreshProgressForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs" /> instance containing the event data.</param>
        private void RefreshProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.m_Worker != null && this.m_Worker.WorkerSupportsCancellation)
            {
                // Closing while busy requests cancellation and reports Cancel, whatever the close
                // reason.
                if (this.m_Worker.IsBusy)
                {
                    this.CancelWorker();
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }
            }

            // self closing (cancel dialog)
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // A close by the user, e.g. via the title bar button, reports Cancel.
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Tells the background process to cancel on an async. base
        /// </summary>
        private void CancelWorker()
        {
            if (this.m_Worker != null && this.m_Worker.WorkerSupportsCancellation)
            {
                // CancelAsync only sets CancellationPending. The refresh stops once the tree
                // checks it.
                this.m_Worker.CancelAsync();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region argument class

        /// <summary>
        /// An argument received by the background procedure.
        /// </summary>
        public class WorkerArgument
        {
            /// <summary>Gets or sets the tree to update.</summary>
            public TemplateTree TemplateTree
            {
                get;
                set;
            }

            /// <summary>Gets or sets a node in tree to refresh and expand.</summary>
            public ValdeVan.Common.ISimpleTreeNode<Base.Templates.ITemplateItem> Node
            {
                get;
                set;
            }

            /// <summary>Gets or sets the path to refresh.</summary>
            public string Path
            {
                get;
                set;
            }
        }

        #endregion
    }
}
