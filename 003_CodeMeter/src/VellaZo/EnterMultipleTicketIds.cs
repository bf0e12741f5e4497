/*
 * A dialog where the user types or pastes many ticket ids into a multiline box; the ids are parsed
 * by WizardFrame.ParseTicketIds into the public ticketIds list. Every text change reparses the
 * text and updates the count label. When the text grows by more than 20 characters at once, as a
 * paste can do, the box is rewritten in normalized form, or the text from the parse error onward
 * is selected. OK parses again and closes with DialogResult.OK only on success, so callers read
 * ticketIds afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VellaZo
{
    public class EnterMultipleTicketIds : Form
    {
        private IContainer components;
        private Button buttonCancel;
        private Button buttonOK;
        public TextBox ticketIds_tb;
        private Button buttonPaste;
        private Label numOfTicketIds_label;

        public List<string> ticketIds = new List<string>();
        /// <summary>
        /// Text seen at the previous TextChanged; it measures how much the text grew and is what OK
        /// parses.
        /// </summary>
        private string lastTextboxContent = "";

        public EnterMultipleTicketIds()
        {
            InitializeComponent();
            numOfTicketIds_label.Text = "";
        }


        private void ticketIds_tb_TextChanged(object sender, EventArgs e)
        {
            int parseIndex;
            bool success = WizardFrame.ParseTicketIds(ticketIds_tb.Text, out ticketIds, out parseIndex);

            // don't bother the user with nagding on every incorrect key
            if (ticketIds_tb.Text.Length - lastTextboxContent.Length > 20)
            {
                // Growth of 20 characters or fewer, such as typing, never moves the selection or
                // rewrites the box.
                if (success)
                {
                    // Setting Text raises TextChanged again before lastTextboxContent is assigned.
                    lastTextboxContent =
                        ticketIds_tb.Text =
                        WizardFrame.TicketIdsToString(ticketIds);

                    ticketIds_tb.Select(ticketIds_tb.Text.Length, 0);
                }
                else
                {
                    // Steps back one from the reported index and falls back to 0 if outside the
                    // text; index 15 in 40 characters selects 14 to the end.
                    parseIndex--;
                    if (parseIndex < 0 || parseIndex >= ticketIds_tb.Text.Length) parseIndex = 0;
                    ticketIds_tb.Select(parseIndex, ticketIds_tb.Text.Length - parseIndex);
                    ActiveControl = ticketIds_tb;
                }

            }
            lastTextboxContent = ticketIds_tb.Text;
            numOfTicketIds_label.Text = string.Format("{0}: {1}", WizardFrame.GetTranslation("~TotalNumber"), ticketIds.Count);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {

            // lastTextboxContent matches the box text once any TextChanged has run.
            bool success = WizardFrame.ParseTicketIds(lastTextboxContent, out ticketIds, out int parseIndex);

            if (success)
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                string caption = WizardFrame.GetTranslation("~LicenseActivationWizard");
                MessageBox.Show(WizardFrame.GetTranslation("~InvalidTicketIdFormat"), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                parseIndex--;
                if (parseIndex < 0 || parseIndex >= ticketIds_tb.Text.Length) parseIndex = 0;

                ticketIds_tb.Select(parseIndex, ticketIds_tb.Text.Length - parseIndex);
                ActiveControl = ticketIds_tb;
            }
        }

        private void EnterMultipleTicketIds_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                ActiveControl = ticketIds_tb;
                numOfTicketIds_label.Text = string.Format("{0}: {1}", WizardFrame.GetTranslation("~TotalNumber"), ticketIds.Count);
            }
        }

        private void buttonPaste_Click(object sender, EventArgs e)
        {
            ticketIds_tb.Paste();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            buttonCancel = new Button();
            buttonOK = new Button();
            ticketIds_tb = new TextBox();
            buttonPaste = new Button();
            numOfTicketIds_label = new Label();
            SuspendLayout();

            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(340, 476);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(92, 23);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "~ButtonCancel";
            buttonCancel.UseVisualStyleBackColor = true;

            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.Location = new Point(242, 476);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(92, 23);
            buttonOK.TabIndex = 3;
            buttonOK.Text = "~ButtonOK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new EventHandler(buttonOK_Click);

            ticketIds_tb.AllowDrop = true;
            ticketIds_tb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ticketIds_tb.BorderStyle = BorderStyle.FixedSingle;
            ticketIds_tb.Font = new Font("Lucida Sans Typewriter", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            ticketIds_tb.Location = new Point(12, 34);
            ticketIds_tb.Multiline = true;
            ticketIds_tb.Name = "ticketIds_tb";
            ticketIds_tb.ScrollBars = ScrollBars.Vertical;
            ticketIds_tb.Size = new Size(420, 436);
            ticketIds_tb.TabIndex = 0;
            ticketIds_tb.TextChanged += new EventHandler(ticketIds_tb_TextChanged);

            buttonPaste.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonPaste.Location = new Point(12, 476);
            buttonPaste.Name = "buttonPaste";
            buttonPaste.Size = new Size(92, 23);
            buttonPaste.TabIndex = 1;
            buttonPaste.Text = "~MenuItemPaste";
            buttonPaste.UseVisualStyleBackColor = true;
            buttonPaste.Click += new EventHandler(buttonPaste_Click);

            numOfTicketIds_label.AutoSize = true;
            numOfTicketIds_label.Location = new Point(12, 9);
            numOfTicketIds_label.Name = "numOfTicketIds_label";
            numOfTicketIds_label.Size = new Size(50, 13);
            numOfTicketIds_label.TabIndex = 9;
            numOfTicketIds_label.Text = "x Tickets";

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(444, 511);
            Controls.Add(numOfTicketIds_label);
            Controls.Add(buttonPaste);
            Controls.Add(ticketIds_tb);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(460, 550);
            Name = "EnterMultipleTicketIds";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "~EnterMultipleTicketNumbers";
            VisibleChanged += new EventHandler(EnterMultipleTicketIds_VisibleChanged);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
