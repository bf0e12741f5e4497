/*
 * A dialog that shows a web page from a WebMessageBoxParameter in an embedded browser control,
 * with optional text and icon above it and optional OK and Cancel buttons. The constructor fits a
 * three-row table (text, browser, OK button) into the designer layout and stores the URL, and Load
 * starts navigation. A spinner panel covers the page until the browser raises DocumentCompleted.
 * Escape without modifiers closes the dialog even when no Cancel button is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace ValdeVan.FluidTools.Network
{
    public class WebMessageBox : Form
    {
        /// <summary>
        /// Either the caller's control or a newly created IeWebControl, hosted in row 1 of the
        /// table.
        /// </summary>
        private IWebControl webBrowser;

        private Panel webBrowserHostPanel;
        private PictureBox pictureBoxIcon;
        private Label labelAbove;
        private Button acceptButton;

        private string url;

        public WebMessageBox(WebMessageBoxParameter parameter)
        {
            InitializeComponent();

            SetupDialogTitle(parameter.DialogTitle);
            SetupDialogButtons(parameter.CancelButtonText);

            SetupTableLayout(parameter);

            // Uri must be set; only its absolute form is kept, for navigation in Load.
            url = parameter.Uri.AbsoluteUri;

            labelActivityIndicatorText.Text = parameter.ActivityIndicatorText;
        }

        private void SetupDialogTitle(string title)
        {
            // A blank title keeps the designer's title.
            if (!string.IsNullOrWhiteSpace(title))
            {
                Text = title;
            }
        }

        private void SetupTableLayout(WebMessageBoxParameter parameter)
        {
            try
            {
                // A supplied control without an underlying Control is replaced by the default
                // browser.
                if (parameter.WebBrowserControl?.Control != null)
                {
                    webBrowser = parameter.WebBrowserControl;
                }
                else
                {
                    webBrowser = new IeWebControl();
                }
                var webControl = webBrowser.Control;
                webControl.Dock = DockStyle.Fill;
                // Wraps the browser to give it a border and side margins; the wrapper spans both
                // columns of row 1.
                webBrowserHostPanel = new Panel { Dock = DockStyle.Fill, Margin = new Padding(12, 0, 12, 0), BorderStyle = BorderStyle.FixedSingle };
                webBrowserHostPanel.Controls.Add(webControl);
                tableLayoutPanel.Controls.Add(webBrowserHostPanel, 0, 1);
                tableLayoutPanel.SetColumnSpan(webBrowserHostPanel, 2);


                // The text row appears only for non-blank text, so an icon without text is never
                // shown.
                if (!string.IsNullOrWhiteSpace(parameter.TextAbove))
                {
                    if (parameter.Icon != null)
                    {
                        pictureBoxIcon = new PictureBox { Margin = new Padding(24, 18, 12, 0), Image = parameter.Icon.ToBitmap() };
                    }

                    labelAbove = new Label { Text = parameter.TextAbove, Margin = new Padding(12, 0, 12, 0), TextAlign = ContentAlignment.MiddleLeft, Dock = DockStyle.Fill };

                    tableLayoutPanel.RowStyles[0] = new RowStyle(SizeType.AutoSize, 0);
                    // Column 0 is 68 px wide and holds the icon; without an icon the label spans
                    // both columns and gets a 12 px margin on every side.
                    if (pictureBoxIcon != null)
                    {
                        tableLayoutPanel.Controls.Add(pictureBoxIcon, 0, 0);
                        tableLayoutPanel.Controls.Add(labelAbove, 1, 0);
                    }
                    else
                    {
                        labelAbove.Margin = new Padding(12);
                        tableLayoutPanel.Controls.Add(labelAbove, 0, 0);
                        tableLayoutPanel.SetColumnSpan(labelAbove, 2);
                    }
                }

                if (!string.IsNullOrWhiteSpace(parameter.OkButtonText))
                {
                    acceptButton = new Button { Text = parameter.OkButtonText, Anchor = AnchorStyles.None, Margin = new Padding(12), BackColor = SystemColors.Control, DialogResult = DialogResult.OK, TabIndex = 0 };
                    // Width is the text width plus 24 px, e.g. 50 px of text gives a 74 px button;
                    // the height grows 12 px over the default.
                    var buttonSize = TextRenderer.MeasureText(acceptButton.Text, acceptButton.Font);
                    acceptButton.Width = buttonSize.Width + 24;
                    acceptButton.Height += 12;

                    tableLayoutPanel.RowStyles[2] = new RowStyle(SizeType.AutoSize, 0);
                    tableLayoutPanel.Controls.Add(acceptButton, 0, 2);
                    tableLayoutPanel.SetColumnSpan(acceptButton, 2);
                }

                // Row 1 takes all the space the auto-sized text and button rows leave, so the page
                // grows with the form.
                tableLayoutPanel.RowStyles[1] = new RowStyle(SizeType.Percent, 100);
            }
            catch (Exception)
            {

            }
        }

        private void SetupDialogButtons(string cancelButtonText)
        {
            if (!string.IsNullOrWhiteSpace(cancelButtonText))
            {
                buttonCancel.Text = cancelButtonText;
            }
            else
            {
                // With no Cancel text the button is hidden and no longer the CancelButton, and the
                // table is stretched to the button's bottom edge, 526 + 23 = 549 px, to use the
                // freed space.
                this.CancelButton = null;
                this.buttonCancel.Enabled = false;
                this.buttonCancel.Visible = false;

                this.tableLayoutPanel.Height = buttonCancel.Bottom;
            }
        }

        private void VersionHistoryDialog_Load(object sender, EventArgs e)
        {
            if (null != acceptButton)
            {
                // The OK button is built in the constructor but made the AcceptButton only here,
                // so Enter triggers it.
                AcceptButton = acceptButton;
            }

            tableLayoutPanel.Select();

            // Subscribed before Navigate so a fast completion is not missed.
            webBrowser.DocumentCompleted += WebBrowser_DocumentCompleted;
            webBrowser.Navigate(url, null, null);
        }

        private void WebBrowser_DocumentCompleted(object sender, DocumentCompletedEventArgs e)
        {
            // The event may arrive off the UI thread, so hiding the spinner is marshalled when
            // needed.
            if (panelActivityIndicator.InvokeRequired)
            {
                panelActivityIndicator.Invoke(new MethodInvoker(() => { panelActivityIndicator.Visible = false; }));
            }
            else
            {
                panelActivityIndicator.Visible = false;
            }
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Handles Escape here so the dialog closes even when SetupDialogButtons has cleared
            // CancelButton; Escape with a modifier goes to the default handling.
            if (ModifierKeys == Keys.None && keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            else
            {
                return base.ProcessDialogKey(keyData);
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
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private TableLayoutPanel tableLayoutPanel;
        private Button buttonCancel;
        private Panel panelActivityIndicator;
        private PictureBox pictureBoxSpinner;
        private Label labelActivityIndicatorText;

        /// <summary>
        /// Designer layout: a 684x508 white table with a 68 px column and a filling column over
        /// three rows, a Cancel button at bottom right that returns Cancel, and a spinner panel
        /// laid over the table.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelActivityIndicator = new System.Windows.Forms.Panel();
            this.pictureBoxSpinner = new System.Windows.Forms.PictureBox();
            this.labelActivityIndicatorText = new System.Windows.Forms.Label();
            this.panelActivityIndicator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSpinner)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel.BackColor = System.Drawing.SystemColors.Window;
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 68F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.Size = new System.Drawing.Size(684, 508);
            this.tableLayoutPanel.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(587, 526);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(85, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "~ButtonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // panelActivityIndicator
            // 
            this.panelActivityIndicator.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelActivityIndicator.BackColor = System.Drawing.SystemColors.Window;
            this.panelActivityIndicator.Controls.Add(this.labelActivityIndicatorText);
            this.panelActivityIndicator.Controls.Add(this.pictureBoxSpinner);
            this.panelActivityIndicator.Location = new System.Drawing.Point(157, 200);
            this.panelActivityIndicator.Name = "panelActivityIndicator";
            this.panelActivityIndicator.Size = new System.Drawing.Size(350, 62);
            this.panelActivityIndicator.TabIndex = 3;
            // 
            // pictureBoxSpinner
            // 
            this.pictureBoxSpinner.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBoxSpinner.Image = global::ValdeVan.FluidTools.Network.Properties.Resources.zallevia_spinner;
            this.pictureBoxSpinner.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxSpinner.Name = "pictureBoxSpinner";
            this.pictureBoxSpinner.Size = new System.Drawing.Size(75, 62);
            this.pictureBoxSpinner.TabIndex = 0;
            this.pictureBoxSpinner.TabStop = false;
            // 
            // labelActivityIndicatorText
            // 
            this.labelActivityIndicatorText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelActivityIndicatorText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelActivityIndicatorText.Location = new System.Drawing.Point(75, 0);
            this.labelActivityIndicatorText.Margin = new System.Windows.Forms.Padding(3);
            this.labelActivityIndicatorText.Name = "labelActivityIndicatorText";
            this.labelActivityIndicatorText.Size = new System.Drawing.Size(275, 62);
            this.labelActivityIndicatorText.TabIndex = 1;
            this.labelActivityIndicatorText.Text = "Loading...";
            this.labelActivityIndicatorText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // WebMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(684, 561);
            this.Controls.Add(this.panelActivityIndicator);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.tableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "WebMessageBox";
            this.ShowIcon = false;
            this.Text = "~TitleVersionHistory";
            this.Load += new System.EventHandler(this.VersionHistoryDialog_Load);
            this.panelActivityIndicator.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSpinner)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
