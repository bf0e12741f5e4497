/*
 * A modal progress dialog that runs a caller-supplied asynchronous task on the thread pool when
 * the form loads, passing it the dialog and a cancellation token. The task reports progress
 * through the public setters, which marshal onto the UI thread and are ignored once the form is
 * closing or disposed. When the task ends, the dialog closes with OK if it finished without
 * cancellation and with Cancel otherwise. FormClosing vetoes every close until closeDialog is set,
 * so the Cancel button and the close box only request cancellation, and the form stays open until
 * the task ends or CancellationTimeout runs out.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace ValdeVan.FluidTools.Network.Rla
{
    public class ActivityIndicatorDialog : Form
    {
        /// <summary>
        /// Runs once on Load; it receives this dialog for progress reports and a token that the
        /// Cancel button signals.
        /// </summary>
        private Func<ActivityIndicatorDialog, CancellationToken, Task> taskToPerform;
        /// <summary>
        /// Non-null only while the task runs; it is disposed and cleared on completion, and the
        /// cancel path and the timeout watcher read null as "task already finished".
        /// </summary>
        private CancellationTokenSource cancelTokenSource;

        private bool isDisposed = false;
        private bool isClosing = false;

        private bool cancellationWatcherInitialized = false;
        /// <summary>
        /// Set by task completion, by a cancel with no running task, or by the timeout watcher;
        /// until then FormClosing vetoes every close.
        /// </summary>
        private bool closeDialog = false;
        
        private bool userCancellable = true;
        /// <summary>
        /// How long after Cancel the dialog waits for the task to stop before closing anyway; the
        /// default MaxValue starts no watcher, so the dialog waits for the task indefinitely.
        /// </summary>
        public TimeSpan CancellationTimeout { get; set; } = TimeSpan.MaxValue;

        /// <summary>
        /// Callable from the worker thread: a call off the UI thread re-enters this setter through
        /// Invoke, and before the handle exists the value is dropped; errors are ignored.
        /// </summary>
        public string ActivityMessage
        {
            set
            {
                if (isDisposed || isClosing) { return; }
                try
                {
                    if (InvokeRequired)
                    {
                        if (IsHandleCreated)
                        {
                            Invoke(new Action(() => { ActivityMessage = value; }));
                        }
                    }
                    else
                    {
                        labelCurrentOperation.Text = value;
                    }
                }
                catch (Exception) { /* Ignore */ }
            }
        }

        /// <summary>
        /// A null icon makes ToBitmap throw, which is ignored, so the current image stays.
        /// </summary>
        public Icon ActivityIcon
        {
            set
            {
                if (isDisposed || isClosing) { return; }
                try
                {
                    if (InvokeRequired)
                    {
                        if (IsHandleCreated)
                        {
                            Invoke(new Action(() => { pictureBoxActivity.Image = value.ToBitmap(); }));
                        }
                    }
                    else
                    {
                        pictureBoxActivity.Image = value.ToBitmap();
                    }
                }
                catch (Exception) { /* Ignore */ }
            }
        }

        /// <summary>
        /// Also decides whether a close the framework reports as UserClosing counts as a cancel
        /// request.
        /// </summary>
        public bool UserCancellable
        {
            set
            {
                if (isDisposed || isClosing) { return; }
                try
                {
                    if (InvokeRequired)
                    {
                        if (IsHandleCreated)
                        {
                            Invoke(new Action(() => { UserCancellable = value; }));
                        }
                    }
                    else
                    {
                        userCancellable = value;
                        buttonCancel.Visible = value;
                    }
                }
                catch (Exception) { /* Ignore */ }
            }
        }

        Action<IWin32Window> _showDetails;
        /// <summary>
        /// A non-null callback shows the details button; clicking it calls the callback with this
        /// dialog as owner.
        /// </summary>
        public Action<IWin32Window> ShowDetails
        {
            set
            {
                if (isDisposed || isClosing) { return; }
                try
                {
                    if (InvokeRequired)
                    {
                        if (IsHandleCreated)
                        {
                            Invoke(new Action(() => { _showDetails = value; buttonShowDetails.Visible = null != _showDetails; }));
                        }
                    }
                    else
                    {
                        _showDetails = value;
                        buttonShowDetails.Visible = null != _showDetails;
                    }
                }
                catch (Exception) { /* Ignore */ }
            }
        }

        public ActivityIndicatorDialog(string title, string cancelButtonCaption, Func<ActivityIndicatorDialog, CancellationToken, Task> task, Action<Form> translateControls = null)
        {
            InitializeComponent();

            Text = title;
            buttonCancel.Text = cancelButtonCaption;

            taskToPerform = task;

            // Runs after InitializeComponent so the callback sees the created controls.
            translateControls?.Invoke(this);
        }

        private void CancellableProgressDialog_Load(object sender, EventArgs e)
        {
            // Without a task nothing runs, and Cancel closes the dialog at once because
            // cancelTokenSource stays null.
            if (taskToPerform == null) { return; }

            cancelTokenSource = new CancellationTokenSource();
            var cancelToken = cancelTokenSource.Token;

            // Task.Run keeps the caller's work off the UI thread even if it blocks before its
            // first await.
            var task = Task.Run(async () => { await taskToPerform.Invoke(this, cancelToken).ConfigureAwait(false); }, cancelToken);
            var awaiter = task.GetAwaiter();
            // TaskAwaiter.OnCompleted resumes on the captured UI synchronization context, so
            // DialogResult and the fields below are set on the UI thread.
            awaiter.OnCompleted(() =>
            {
                var taskCompleted = false;
                try
                {
                    awaiter.GetResult();
                    // A task that returns normally after cancellation was requested still counts
                    // as cancelled; exceptions are swallowed and also give Cancel.
                    taskCompleted = !cancelToken.IsCancellationRequested;
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (cancelTokenSource != null)
                    {
                        cancelTokenSource.Dispose();
                        cancelTokenSource = null;
                    }

                    // closeDialog must be true by the time FormClosing runs, or the close that
                    // DialogResult triggers is vetoed.
                    DialogResult = taskCompleted ? DialogResult.OK : DialogResult.Cancel;
        
                    closeDialog = true;
                }
            });
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Disabled at once so repeated clicks do nothing; the watcher flag still guards the
            // close-box path, which calls this method too.
            buttonCancel.Enabled = false;

            if (cancelTokenSource != null)
            {
                cancelTokenSource.Cancel();

                if (!cancellationWatcherInitialized && CancellationTimeout < TimeSpan.MaxValue)
                {
                    // Duration turns a negative timeout positive, and the watcher polls every 50
                    // ms until the time is used up or the task has finished; a 200 ms timeout
                    // gives four waits. The continuation runs on the UI thread and, if the task is
                    // still running, closes with Cancel without waiting any longer.
                    Task.Run(async () => { var timeLeft = CancellationTimeout.Duration(); var interval = TimeSpan.FromMilliseconds(50); do { if (cancelTokenSource == null) { return; } await Task.Delay(interval); timeLeft = timeLeft.Subtract(interval); } while (timeLeft > TimeSpan.Zero); })
                        .ContinueWith((antedecent) => { try { if (cancelTokenSource != null) { DialogResult = DialogResult.Cancel; } closeDialog = true; } catch (Exception) { /* Ignore */ } }, TaskScheduler.FromCurrentSynchronizationContext());
                    cancellationWatcherInitialized = true;
                }

            }
            else
            {
                // No running task, so the dialog closes straight away with Cancel.
                DialogResult = DialogResult.Cancel;
                closeDialog = true;
            }
        }

        private void buttonShowDetails_Click(object sender, EventArgs e)
        {
            try
            {
                if (_showDetails == null) { return; }

                // Failures inside the callback are ignored.
                Invoke(new MethodInvoker(() => { _showDetails(this); }));
            }
            catch (Exception) { /* Ignore */ }
        }
        
        private void CancellableProgressDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close reported as UserClosing is treated like the Cancel button, but only when the
            // dialog is user-cancellable.
            if (e.CloseReason == CloseReason.UserClosing && userCancellable)                                
            {
                buttonCancel_Click(sender, e);
            }

            if (closeDialog)
            {
                // Once closing is allowed, the public setters become no-ops, so late progress
                // reports from the worker do not touch a closing form.
                isClosing = true;
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void ActivityIndicatorDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape goes through Close, so FormClosing still decides whether the dialog actually
            // closes.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                isDisposed = true;
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Panel panelMessageBackground;
        private Label labelCurrentOperation;
        private Button buttonCancel;
        private PictureBox pictureBoxActivity;
        private Button buttonShowDetails;

        /// <summary>
        /// Designer layout: a white top panel with the spinner and message, a Cancel button at
        /// bottom right and a hidden details button at bottom left.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelMessageBackground = new System.Windows.Forms.Panel();
            this.pictureBoxActivity = new System.Windows.Forms.PictureBox();
            this.labelCurrentOperation = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonShowDetails = new System.Windows.Forms.Button();
            this.panelMessageBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivity)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMessageBackground
            // 
            this.panelMessageBackground.BackColor = System.Drawing.SystemColors.Window;
            this.panelMessageBackground.Controls.Add(this.pictureBoxActivity);
            this.panelMessageBackground.Controls.Add(this.labelCurrentOperation);
            this.panelMessageBackground.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMessageBackground.Location = new System.Drawing.Point(0, 0);
            this.panelMessageBackground.Name = "panelMessageBackground";
            this.panelMessageBackground.Size = new System.Drawing.Size(384, 70);
            this.panelMessageBackground.TabIndex = 0;
            // 
            // pictureBoxActivity
            // 
            this.pictureBoxActivity.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBoxActivity.Image = global::ValdeVan.FluidTools.Network.Properties.Resources.zallevia_spinner;
            this.pictureBoxActivity.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxActivity.Name = "pictureBoxActivity";
            this.pictureBoxActivity.Size = new System.Drawing.Size(70, 70);
            this.pictureBoxActivity.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxActivity.TabIndex = 3;
            this.pictureBoxActivity.TabStop = false;
            // 
            // labelCurrentOperation
            // 
            this.labelCurrentOperation.Location = new System.Drawing.Point(76, 2);
            this.labelCurrentOperation.Name = "labelCurrentOperation";
            this.labelCurrentOperation.Size = new System.Drawing.Size(296, 66);
            this.labelCurrentOperation.TabIndex = 2;
            this.labelCurrentOperation.Text = "Current activity";
            this.labelCurrentOperation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(297, 86);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "~ButtonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonShowDetails
            // 
            this.buttonShowDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonShowDetails.Location = new System.Drawing.Point(12, 86);
            this.buttonShowDetails.Name = "buttonShowDetails";
            this.buttonShowDetails.Size = new System.Drawing.Size(100, 23);
            this.buttonShowDetails.TabIndex = 2;
            this.buttonShowDetails.Text = "~ButtonShowDetails";
            this.buttonShowDetails.UseVisualStyleBackColor = true;
            this.buttonShowDetails.Visible = false;
            this.buttonShowDetails.Click += new System.EventHandler(this.buttonShowDetails_Click);
            // 
            // ActivityIndicatorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 121);
            this.Controls.Add(this.buttonShowDetails);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.panelMessageBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ActivityIndicatorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ActivityIndicatorDialog";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CancellableProgressDialog_FormClosing);
            this.Load += new System.EventHandler(this.CancellableProgressDialog_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ActivityIndicatorDialog_KeyDown);
            this.panelMessageBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivity)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
