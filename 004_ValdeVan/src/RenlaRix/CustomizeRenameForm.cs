using System;
using System.Windows.Forms;

namespace RenlaRix
{
    /// <summary>
    /// Asks for the new caption of a ribbon item in the ribbon customization dialog.
    /// </summary>
    public class CustomizeRenameForm : TranslateableForm
    {
        private readonly TextBox textBoxName = new TextBox { Dock = DockStyle.Top };
        private readonly OpenHelpDelegate helpFunction;

        public CustomizeRenameForm(string itemName, OpenHelpDelegate openHelp)
        {
            helpFunction = openHelp;
            Text = "~TitleRename";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(300, 70);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var buttonCancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel };
            var buttonOK = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK };
            var buttonHelp = new Button { Text = "~ButtonHelp", Visible = openHelp != null };
            buttonHelp.Click += (s, e) => helpFunction?.Invoke("rib-dialog");
            buttons.Controls.AddRange(new Control[] { buttonCancel, buttonOK, buttonHelp });
            Controls.Add(buttons);
            Controls.Add(textBoxName);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;

            textBoxName.Text = itemName ?? string.Empty;
        }

        /// <summary>
        /// The caption entered.
        /// </summary>
        public string ItemName
        {
            get { return textBoxName.Text; }
        }
    }
}
