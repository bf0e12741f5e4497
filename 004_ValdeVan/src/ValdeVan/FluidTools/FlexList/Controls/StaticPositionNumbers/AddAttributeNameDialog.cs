using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace ValdeVan.FluidTools.FlexList.Controls.StaticPositionNumbers
{
    /// <summary>
    /// Asks for the name of a new user-defined attribute (the position-number attribute
    /// dialog adds it to its list). AttributeName is shown when the dialog opens and holds the
    /// trimmed entry after OK; OK stays disabled while the entry is empty.
    /// </summary>
    public class AddAttributeNameDialog : Form
    {
        private readonly TextBox textBoxName;
        private readonly Button buttonOK;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string AttributeName
        {
            get { return textBoxName.Text.Trim(); }
            set { textBoxName.Text = value ?? string.Empty; }
        }

        public AddAttributeNameDialog()
        {
            Text = "~AddAttribute";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            var label = new Label { Text = "~LabelAttributeName", AutoSize = true, Location = new Point(10, 12) };
            textBoxName = new TextBox { Location = new Point(10, 32), Width = 300, Name = "textBoxName" };
            buttonOK = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, Location = new Point(154, 66) };
            var buttonCancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 66) };
            textBoxName.TextChanged += (s, e) => buttonOK.Enabled = AttributeName.Length > 0;
            buttonOK.Enabled = false;

            Controls.AddRange(new Control[] { label, textBoxName, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(320, 100);
            SharedResources.TranslateControls(this);
        }
    }
}
