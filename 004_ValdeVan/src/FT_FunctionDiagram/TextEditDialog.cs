using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GalriVia;
using FunctionDiagramGUI;

namespace FT_FunctionDiagram
{
    /// <summary>
    /// The dialog a text of the diagram opens on a double click (DsdText.ShowEditDialog): its text, its format
    /// (as the editor's format dialog) and the width and height of its box, in mm or inch. The frame is offered
    /// only for texts that are no cell of a row (pos &lt; 0).
    /// </summary>
    internal class TextEditDialog : TextFormatDialog
    {
        private readonly TextBox textBox = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Size = new Size(300, 80) };
        private readonly TextBox widthTextBox = new TextBox { Width = 80 };
        private readonly TextBox heightTextBox = new TextBox { Width = 80 };
        private readonly _c32d_ widthUnitComboBox = new _c32d_ { Width = 50 };
        private readonly _c32d_ heightUnitComboBox = new _c32d_ { Width = 50 };
        private readonly double width;
        private readonly double height;

        internal TextEditDialog(string text, bool showFrame, bool negate, HorizontalAlignment hAlign, GraphicObject.VerticalAlignment vAlign, Color textColor,
            double height, double width, Font font, OpenHelp openHelp, int pos)
            : base(font, textColor, showFrame, hAlign, vAlign, negate, openHelp)
        {
            this.width = width;
            this.height = height;
            Text = "~TitleText";
            HideFormatDefault(pos >= 0);
            textBox.Text = text ?? string.Empty;
            page.Controls.Add(textBox);
            page.Controls.SetChildIndex(textBox, 0);

            // A unit box converts its size when the unit changes (and the other box follows it).
            widthUnitComboBox._f57d2_ = widthTextBox;
            heightUnitComboBox._f57d2_ = heightTextBox;
            widthTextBox.Text = Format(width, widthUnitComboBox);
            heightTextBox.Text = Format(height, heightUnitComboBox);
            AddRow("~LabelWidth", Pair(widthTextBox, widthUnitComboBox));
            AddRow("~LabelHeight", Pair(heightTextBox, heightUnitComboBox));
            FunctionDiagramEditorForm._f5638_(this);
        }

        private static Control Pair(Control first, Control second)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, Margin = Padding.Empty };
            panel.Controls.Add(first);
            panel.Controls.Add(second);
            return panel;
        }

        private static string Format(double px, _c32d_ unit)
        {
            return FTConvert.UnitLengthFromPX(px, unit._f57d4_ ? FTUnitLength.Unit_mm : FTUnitLength.Inch).ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>A size entered in the unit chosen, in the diagram's units; text that does not parse keeps the size given.</summary>
        private static double Parse(TextBox box, _c32d_ unit, double given)
        {
            double number;
            if (!double.TryParse(box.Text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out number) || number <= 0)
            {
                return given;
            }
            return Dsd.ToPixels(number, unit._f57d4_);
        }

        public string ResultText => textBox.Text;

        public bool Frame => DrawFrame;

        public double ResultWidth => Parse(widthTextBox, widthUnitComboBox, width);

        public double ResultHeight => Parse(heightTextBox, heightUnitComboBox, height);
    }
}
