using System;
using System.Drawing;
using System.Windows.Forms;
using FT_FunctionDiagram;

namespace FunctionDiagramGUI
{
    /// <summary>
    /// The text format dialog of the editor (its Format button): font, colour, frame, alignment and negation of
    /// the selected text or of the texts inserted next, and whether the format becomes the default (UseAsDefault).
    /// The text dialog (TextEditDialog) adds the text and the box size to it.
    /// </summary>
    internal class TextFormatDialog : Form
    {
        private readonly OpenHelp openHelp;
        private readonly Button buttonFont = new Button { AutoSize = true, AutoEllipsis = true, Width = 180 };
        private readonly Panel panelColor = new Panel { BorderStyle = BorderStyle.FixedSingle, Size = new Size(40, 20) };
        private readonly CheckBox checkBoxFrame = new CheckBox { Text = "~OptionDrawFrame", AutoSize = true };
        private readonly ComboBox comboBoxHAlign = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox comboBoxVAlign = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox checkBoxNegate = new CheckBox { Text = "~OptionNegate", AutoSize = true };
        private readonly CheckBox checkBoxDefault = new CheckBox { Text = "~OptionSetAsDefault", AutoSize = true };
        protected readonly FlowLayoutPanel page = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown };
        protected readonly TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
        private Font textFont;

        private static readonly HorizontalAlignment[] hAligns = { HorizontalAlignment.Left, HorizontalAlignment.Center, HorizontalAlignment.Right };
        private static readonly GraphicObject.VerticalAlignment[] vAligns = { GraphicObject.VerticalAlignment.Top, GraphicObject.VerticalAlignment.Center, GraphicObject.VerticalAlignment.Bottom };

        internal TextFormatDialog(Font textFont, Color textColor, bool frame, HorizontalAlignment hAlign, GraphicObject.VerticalAlignment vAlign, bool negate, OpenHelp openHelp)
        {
            this.openHelp = openHelp;
            Text = "~TitleTextFormat";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            comboBoxHAlign.Items.AddRange(new object[] { "~AlignLeft", "~AlignCenter", "~AlignRight" });
            comboBoxVAlign.Items.AddRange(new object[] { "~AlignTop", "~AlignCenter", "~AlignBottom" });
            TextFont = textFont ?? SystemFonts.DefaultFont;
            TextColor = textColor;
            checkBoxFrame.Checked = frame;
            comboBoxHAlign.SelectedIndex = Math.Max(0, Array.IndexOf(hAligns, hAlign));
            comboBoxVAlign.SelectedIndex = Math.Max(0, Array.IndexOf(vAligns, vAlign));
            checkBoxNegate.Checked = negate;

            Button buttonColor = new Button { Text = "...", Width = 30 };
            buttonColor.Click += (s, e) =>
            {
                using (ColorDialog picker = new ColorDialog { Color = TextColor })
                {
                    if (picker.ShowDialog(this) == DialogResult.OK)
                        TextColor = picker.Color;
                }
            };
            buttonFont.Click += (s, e) =>
            {
                using (FontDialog picker = new FontDialog { Font = TextFont, ShowEffects = false })
                {
                    if (picker.ShowDialog(this) == DialogResult.OK)
                        TextFont = picker.Font;
                }
            };
            FlowLayoutPanel colorPanel = new FlowLayoutPanel { AutoSize = true, Margin = Padding.Empty };
            colorPanel.Controls.Add(panelColor);
            colorPanel.Controls.Add(buttonColor);

            AddRow("~LabelFont", buttonFont);
            AddRow("~LabelColor", colorPanel);
            AddRow("~LabelHorizontalAlignment", comboBoxHAlign);
            AddRow("~LabelVerticalAlignment", comboBoxVAlign);
            AddRow(null, checkBoxFrame);
            AddRow(null, checkBoxNegate);
            AddRow(null, checkBoxDefault);

            Button buttonOk = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK, AutoSize = true };
            Button buttonCancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel, AutoSize = true };
            Button buttonHelp = new Button { Text = "~ButtonHelp", AutoSize = true };
            buttonHelp.Click += (s, e) => this.openHelp?.Invoke("dsd-text-dialog");
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(8) };
            buttons.Controls.AddRange(new Control[] { buttonHelp, buttonCancel, buttonOk });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            page.Controls.Add(table);
            page.Controls.Add(buttons);
            Controls.Add(page);
            FunctionDiagramEditorForm._f5638_(this);
        }

        /// <summary>Adds a line to the dialog: a label (none when null) and its control.</summary>
        protected void AddRow(string label, Control control)
        {
            int row = table.RowCount++;
            if (label != null)
                table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            table.Controls.Add(control, 1, row);
        }

        /// <summary>Hides the lines that a dialog derived from this one does not offer.</summary>
        protected void HideFormatDefault(bool frameToo)
        {
            checkBoxDefault.Visible = false;
            checkBoxFrame.Visible = !frameToo;
        }

        public Font TextFont
        {
            get => textFont;
            set
            {
                textFont = value;
                buttonFont.Text = value.Name + ", " + value.SizeInPoints.ToString("0.#") + " pt";
            }
        }

        public Color TextColor
        {
            get => panelColor.BackColor;
            set => panelColor.BackColor = value;
        }

        /// <summary>Whether the text is drawn with a frame.</summary>
        public bool DrawFrame => checkBoxFrame.Checked;

        public HorizontalAlignment HAlign => hAligns[comboBoxHAlign.SelectedIndex];

        public GraphicObject.VerticalAlignment VAlign => vAligns[comboBoxVAlign.SelectedIndex];

        public bool Negate => checkBoxNegate.Checked;

        /// <summary>Whether the format also becomes the default of new texts.</summary>
        public bool UseAsDefault => checkBoxDefault.Checked;
    }
}
