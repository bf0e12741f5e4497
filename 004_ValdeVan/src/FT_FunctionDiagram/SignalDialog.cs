using System;
using System.Drawing;
using System.Windows.Forms;
using FunctionDiagramGUI;

namespace FT_FunctionDiagram
{
    /// <summary>
    /// The dialog a signal symbol (DiagramSignal) opens on a double click: its type, its colour and whether its
    /// description is shown. The types are listed by the names the circuit file gives them.
    /// </summary>
    internal class SignalDialog : Form
    {
        private static readonly int[] types = { 16, 9, 7, 8, 17, 18, 19, 20, 21, 22, 23 };
        private static readonly string[] typeNames = { "On", "Off", "OnOff", "Touch", "Auto", "TwoHand", "Selection1", "Selection2", "EmergencyStop", "EmergencyCircle", "EmergencyFCircle" };

        private readonly ComboBox comboBoxType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
        private readonly CheckBox checkBoxDescription = new CheckBox { Text = "~OptionDisplayDescription", AutoSize = true };
        private readonly Panel panelColor = new Panel { BorderStyle = BorderStyle.FixedSingle, Size = new Size(40, 20) };

        /// <summary>The type chosen; a type the list does not hold stays as given unless another is chosen.</summary>
        public int signalType;

        public Color color;

        internal SignalDialog(int signalType, bool displayDescription, Color color)
        {
            this.signalType = signalType;
            this.color = color;
            Text = "~TitleSignal";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            comboBoxType.Items.AddRange(typeNames);
            comboBoxType.SelectedIndex = Array.IndexOf(types, signalType);
            comboBoxType.SelectedIndexChanged += (s, e) => this.signalType = types[comboBoxType.SelectedIndex];
            checkBoxDescription.Checked = displayDescription;
            panelColor.BackColor = color;
            Button buttonColor = new Button { Text = "...", Width = 30 };
            buttonColor.Click += (s, e) =>
            {
                using (ColorDialog picker = new ColorDialog { Color = this.color })
                {
                    if (picker.ShowDialog(this) == DialogResult.OK)
                        panelColor.BackColor = this.color = picker.Color;
                }
            };

            FlowLayoutPanel colorPanel = new FlowLayoutPanel { AutoSize = true, Margin = Padding.Empty };
            colorPanel.Controls.Add(panelColor);
            colorPanel.Controls.Add(buttonColor);
            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            table.Controls.Add(new Label { Text = "~LabelType", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            table.Controls.Add(comboBoxType, 1, 0);
            table.Controls.Add(new Label { Text = "~LabelColor", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            table.Controls.Add(colorPanel, 1, 1);
            table.Controls.Add(checkBoxDescription, 1, 2);

            Button buttonOk = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, AutoSize = true };
            Button buttonCancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, AutoSize = true };
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(8) };
            buttons.Controls.AddRange(new Control[] { buttonCancel, buttonOk });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            FlowLayoutPanel page = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown };
            page.Controls.Add(table);
            page.Controls.Add(buttons);
            Controls.Add(page);
            FunctionDiagramEditorForm._f5638_(this);
        }

        public bool DisplayDescription => checkBoxDescription.Checked;
    }
}
