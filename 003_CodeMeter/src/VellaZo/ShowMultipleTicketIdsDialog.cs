/*
 * Shows a resizable dialog with a read-only list of IDs, a copy-to-clipboard button and a
 * total-count label. Callers construct it and then call Init to fill in the title, text and count;
 * ticketIds_tb is public, so its text can also be read directly.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace VellaZo
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class ShowMultipleTicketIdsDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private Button buttonOK;
        public TextBox ticketIds_tb;
        private Button buttonCopy;
        private Label numOfTicketIds_label;

        public ShowMultipleTicketIdsDialog() : base()
        {
            this.InitializeComponent();
            this.numOfTicketIds_label.Text = "";
        }

        /// <summary>
        /// Select(Length, 0) puts the caret after the last character with nothing selected; the
        /// label shows the translated ~TotalNumber caption, a colon and numOfTickets, e.g. ending
        /// in ": 5" for five.
        /// </summary>
        public void Init(string licenseName, string ticketIds, int numOfTickets)
        {
            this.Text = licenseName;
            this.ticketIds_tb.Text = ticketIds;
            this.ticketIds_tb.Select(this.ticketIds_tb.Text.Length, 0);
            this.numOfTicketIds_label.Text = string.Format("{0}: {1}", WizardFrame.GetTranslation("~TotalNumber"), numOfTickets);
        }

        private void buttonCopy_Click(object sender, EventArgs e)
        {
            // Copies the whole text box contents, not just any selected part.
            Clipboard.SetText(this.ticketIds_tb.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonOK = new Button();
            this.ticketIds_tb = new TextBox();
            this.buttonCopy = new Button();
            this.numOfTicketIds_label = new Label();
            this.SuspendLayout();

            // buttonOK
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(340, 476);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(92, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "~ButtonOK";
            this.buttonOK.UseVisualStyleBackColor = true;

            // ticketIds_tb
            this.ticketIds_tb.AllowDrop = true;
            this.ticketIds_tb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ticketIds_tb.BorderStyle = BorderStyle.FixedSingle;
            this.ticketIds_tb.Font = new System.Drawing.Font("Lucida Sans Typewriter", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ticketIds_tb.Location = new System.Drawing.Point(12, 34);
            this.ticketIds_tb.Multiline = true;
            this.ticketIds_tb.Name = "ticketIds_tb";
            this.ticketIds_tb.ReadOnly = true;
            this.ticketIds_tb.ScrollBars = ScrollBars.Vertical;
            this.ticketIds_tb.Size = new System.Drawing.Size(420, 436);
            this.ticketIds_tb.TabIndex = 0;

            // buttonCopy
            this.buttonCopy.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonCopy.Location = new System.Drawing.Point(12, 476);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new System.Drawing.Size(92, 23);
            this.buttonCopy.TabIndex = 1;
            this.buttonCopy.Text = "~MenuItemCopy";
            this.buttonCopy.UseVisualStyleBackColor = true;
            this.buttonCopy.Click += new EventHandler(this.buttonCopy_Click);

            // numOfTicketIds_label
            this.numOfTicketIds_label.AutoSize = true;
            this.numOfTicketIds_label.Location = new System.Drawing.Point(12, 9);
            this.numOfTicketIds_label.Name = "numOfTicketIds_label";
            this.numOfTicketIds_label.Size = new System.Drawing.Size(50, 13);
            this.numOfTicketIds_label.TabIndex = 9;
            this.numOfTicketIds_label.Text = "x Tickets";

            // ShowMultipleTicketIdsDialog
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 511);
            this.Controls.Add(this.numOfTicketIds_label);
            this.Controls.Add(this.buttonCopy);
            this.Controls.Add(this.ticketIds_tb);
            this.Controls.Add(this.buttonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(460, 550);
            this.Name = "ShowMultipleTicketIdsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "~EnterMultipleTicketNumbers";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
