/*
 * Shows a progress window that runs a caller-supplied asynchronous job on the thread pool as soon
 * as the form loads, passing the job this dialog and a cancellation token. The job reports
 * progress through the write-only setters. These marshal onto the UI thread with Invoke, and they
 * drop the update if the form is closing or disposing or if anything throws. When the job ends,
 * DialogResult becomes OK only if the job threw nothing and no cancel was requested; otherwise it
 * becomes Cancel. Cancelling through the button or the close box signals the token, and a finite
 * CancelTimeout forces the dialog shut if the job ignores it.
 */
using DevExpress.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ValdeVan.Common.Controls
{
    public partial class CancellableProgressDialog : Form
    {
        /// <summary>
        /// The job to run. When it is null, Load does nothing, canClose is never set, and
        /// FormClosing keeps refusing every close attempt.
        /// </summary>
        private Func<CancellableProgressDialog, CancellationToken, Task> taskToPerform;

        /// <summary>
        /// Created in Load, then disposed and set to null when the job completes. Null therefore
        /// means no job is running, which the cancel path, the timeout loop and _canceled all test.
        /// </summary>
        private CancellationTokenSource cancellationSource;
        private bool cancelAllowed = true;
        private bool isDisposing, isClosing;
        /// <summary>
        /// canClose gates FormClosing. cancelTimeoutStarted keeps repeated cancel clicks or close
        /// attempts from starting a second countdown task.
        /// </summary>
        private bool cancelTimeoutStarted, canClose;
        private IContainer components;
        private Panel headerPanel;
        private Label progressInfoLabel;
        private ProgressBar progressBar;
        private Label operationLabel;
        private Button cancelButton;

        public string OperationText
        {
            set
            {
                if (isDisposing || isClosing)
                    return;
                try
                {
                    // A call from the job's thread re-enters this setter on the UI thread; if no
                    // handle exists yet, the update is dropped instead of invoked.
                    if (InvokeRequired)
                    {
                        if (IsHandleCreated)
                            Invoke(new Action(() => OperationText = value));
                    }
                    else
                        operationLabel.Text = value;
                }
                catch (Exception)
                { }
            }
        }

        public int ProgressValue
        {
            set
            {
                if (isDisposing || isClosing)
                    return;
                try
                {
                    if (InvokeRequired)
                    {
                        if (IsHandleCreated)
                            Invoke(new Action(() => ProgressValue = value));
                    }
                    else
                        progressBar.Value = value;
                }
                catch (Exception)
                { }
            }
        }

        public string ProgressInfo
        {
            set
            {
                if (isDisposing || isClosing)
                    return;
                try
                {
                    if (InvokeRequired)
                    {
                        if (IsHandleCreated)
                            Invoke(new Action(() => ProgressInfo = value));
                    }
                    else
                        progressInfoLabel.Text = value;
                }
                catch (Exception)
                { }
            }
        }

        public bool CanCancel
        {
            set
            {
                if (isDisposing || isClosing)
                    return;
                try
                {
                    if (InvokeRequired)
                    {
                        if (IsHandleCreated)
                            Invoke(new Action(() => CanCancel = value));
                    }
                    else
                    {
                        // cancelAllowed also decides whether pressing the close box triggers a
                        // cancellation in FormClosing.
                        cancelAllowed = value;
                        cancelButton.Visible = value;

                    }
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// MaxValue turns the forced close off. Any smaller value, such as 2 seconds, makes
        /// cancelButton_Click start a countdown.
        /// </summary>
        public TimeSpan CancelTimeout { get; set; } = TimeSpan.MaxValue;

        public CancellableProgressDialog(string title,
                                         string cancelButtonText,
                                         Func<CancellableProgressDialog, CancellationToken, Task> task, int maximum, ProgressBarStyle progressBarStyle)
        {
            InitializeComponent();
            Text = title;
            cancelButton.Text = cancelButtonText;
            progressBar.Maximum = maximum;
            progressBar.Style = progressBarStyle;
            progressInfoLabel.Text = string.Empty;
            taskToPerform = task;
        }

        /// <summary>
        /// Defaults to a continuous bar with a maximum of 100, so ProgressValue then reads as a
        /// percentage.
        /// </summary>
        public CancellableProgressDialog(string title,
                                         string cancelButtonText,
                                         Func<CancellableProgressDialog, CancellationToken, Task> task) : this(title, cancelButtonText, task, 100, ProgressBarStyle.Continuous) { }

        private void CancellableProgressDialog_Load(object sender, EventArgs e)
        {
            if (taskToPerform == null)
                return;
            cancellationSource = new CancellationTokenSource();
            CancellationToken token = cancellationSource.Token;
            // The token goes to both the job and Task.Run. If cancel is signalled before the task
            // starts, the job is never invoked and the awaiter ends as canceled.
            Task task = System.Threading.Tasks.Task.Run(async () => await taskToPerform.Invoke(this, token).ConfigureAwait(false), token);
            var awaiter = task.GetAwaiter();
            // Load runs on the UI thread, so this continuation is posted back through the captured
            // synchronization context and can set DialogResult and Close directly.
            awaiter.OnCompleted(() =>
                {
                    var success = false;
                    try
                    {
                        awaiter.GetResult();
                        // A job that returns normally after the token was signalled still counts
                        // as cancelled.
                        success = !token.IsCancellationRequested;
                    }
                    catch (OperationCanceledException)
                    { }
                    catch (Exception)
                    { }
                    finally
                    {
                        if (cancellationSource != null)
                        {
                            cancellationSource.Dispose();
                            cancellationSource = null;
                        }
                        // canClose is set first: Mono closes a modal form as soon as its
                        // DialogResult is set, and the closing handler refuses while it is false.
                        canClose = true;
                        DialogResult = (success ? DialogResult.OK : DialogResult.Cancel);
                        // a modeless form (shown with Show) is not closed by its DialogResult
                        if (!Modal)
                            Close();
                    }
                });
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            cancelButton.Enabled = false;
            if (cancellationSource != null)
            {
                cancellationSource.Cancel();

                // With CancelTimeout at 2 seconds, the loop waits in 50 ms steps about 40 times.
                // It stops early once completion has nulled cancellationSource.
                if (!cancelTimeoutStarted && CancelTimeout < TimeSpan.MaxValue)
                {
                    System.Threading.Tasks.Task.Run(async () =>
                    {
                        // Duration turns a negative timeout into its absolute value.
                        var timeLeft = CancelTimeout.Duration();
                        var interval = TimeSpan.FromMilliseconds(50);
                        do
                        {
                            if (cancellationSource == null)
                                return;

                            await System.Threading.Tasks.Task.Delay(interval);
                            timeLeft = timeLeft.Subtract(interval);
                        } while (timeLeft > TimeSpan.Zero);
                    })
                    .ContinueWith((System.Threading.Tasks.Task antedecent) =>
                    {
                        try
                        {
                            canClose = true;
                            // DialogResult is set only while the job is still running; if
                            // completion came first, it has already set its own result.
                            if (cancellationSource != null)
                                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        }
                        catch (Exception)
                        { }
                    });

                    cancelTimeoutStarted = true;
                }
            }
        }

        private void CancellableProgressDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close counts as pressing Cancel when cancelling is allowed. The close itself
            // is still refused until completion or the timeout sets canClose.
            if (e.CloseReason == CloseReason.UserClosing && cancelAllowed)
            {
                cancelButton_Click(sender, e);
            }
            if (!canClose)
            {
                e.Cancel = true;
                return;
            }

            // Once this flag is set, later progress updates from the job are ignored.
            isClosing = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                isDisposing = true;
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            headerPanel = new System.Windows.Forms.Panel();
            progressInfoLabel = new System.Windows.Forms.Label();
            progressBar = new System.Windows.Forms.ProgressBar();
            operationLabel = new System.Windows.Forms.Label();
            cancelButton = new System.Windows.Forms.Button();
            headerPanel.SuspendLayout();
            SuspendLayout();
            // 
            // headerPanel
            // 
            headerPanel.BackColor = System.Drawing.SystemColors.Window;
            headerPanel.Controls.Add(progressInfoLabel);
            headerPanel.Controls.Add(progressBar);
            headerPanel.Controls.Add(operationLabel);
            headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            headerPanel.Location = new System.Drawing.Point(0, 0);
            headerPanel.Name = "headerPanel";
            headerPanel.Size = new System.Drawing.Size(414, 100);
            headerPanel.TabIndex = 0;
            // 
            // progressInfoLabel
            // 
            progressInfoLabel.AutoSize = true;
            progressInfoLabel.Location = new System.Drawing.Point(12, 72);
            progressInfoLabel.Name = "progressInfoLabel";
            progressInfoLabel.Size = new System.Drawing.Size(68, 13);
            progressInfoLabel.TabIndex = 2;
            progressInfoLabel.Text = "Progress info";
            // 
            // progressBar
            // 
            progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            progressBar.Location = new System.Drawing.Point(12, 46);
            progressBar.Name = "progressBar";
            progressBar.Size = new System.Drawing.Size(390, 23);
            progressBar.TabIndex = 3;
            // 
            // operationLabel
            // 
            operationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            operationLabel.Location = new System.Drawing.Point(12, 9);
            operationLabel.Name = "operationLabel";
            operationLabel.Size = new System.Drawing.Size(390, 34);
            operationLabel.TabIndex = 2;
            operationLabel.Text = "Current operation";
            // 
            // cancelButton
            // 
            cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            cancelButton.Location = new System.Drawing.Point(327, 109);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 1;
            cancelButton.Text = "~ButtonCancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new System.EventHandler(cancelButton_Click);
            // 
            // CancellableProgressDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(414, 144);
            Controls.Add(cancelButton);
            Controls.Add(headerPanel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "CancellableProgressDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "CancellableProgressDialog";
            FormClosing += new FormClosingEventHandler(CancellableProgressDialog_FormClosing);
            Load += new System.EventHandler(CancellableProgressDialog_Load);
            headerPanel.ResumeLayout(false);
            headerPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}

namespace ValdeVan.Common.Controls
{
    // The dialog's properties under the names the main window and the library form use.
    public partial class CancellableProgressDialog
    {
        /// <summary>
        /// Each alias forwards to one property above: OperationName and Message both set the
        /// operation label, and FormTitle sets the progress info label.
        /// </summary>
        public string OperationName { set { OperationText = value; } }
        public int ProgressPosition { set { ProgressValue = value; } }
        public string InfoText { set { ProgressInfo = value; } }
        public bool AllowCancel { set { CanCancel = value; } }
        public TimeSpan CancelDelay { get { return CancelTimeout; } set { CancelTimeout = value; } }
        public string Message { set { OperationText = value; } }
        public string FormTitle { set { ProgressInfo = value; } }

        /// <summary>
        /// True once the user asked to cancel the running job.
        /// </summary>
        public bool _canceled { get { return cancellationSource != null && cancellationSource.IsCancellationRequested; } }
    }
}
