/*
 * Shows and checks the layout settings of a function diagram in a modal dialog: description and
 * diagram column counts and widths, row height, separator interval and start column, and diagram
 * colour. The constructor links each length text box to its unit combo box through Tag and
 * _f57d2_, and only then fills the fields, so lengths given in pixels are written as text in the
 * chosen unit. The properties read the text boxes back, with lengths returned through Dsd.ToPixels
 * and -1 for unparsable text. OkButton_Click checks those values in a fixed order before closing
 * with OK, and the caller reads the results from the same properties.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;
using FunctionDiagramGUI;

namespace FT_FunctionDiagram
{
    internal partial class FunctionDiagramPropertiesDialog : Form
    {
        /// <summary>
        /// Upper bounds for the OK checks: the two counts are column numbers, and MaxDimension is
        /// compared with pixel values and converted to the display unit only for the warning text.
        /// </summary>
        const int MaxDescriptionColumnCount = 50;    // Max. description column count
        const int MaxDiagramColumnCount = 10000; // Max. diagram column count
        const int MaxDimension = 4000;

        /// <summary>
        /// Returns -1 when the text is not an integer, which the OK check rejects as below 1.
        /// </summary>
        internal int DescriptionColumnCount
        {
            get
            {
                int number;
                if (int.TryParse(descriptionColumnCountTextBox.Text, out number))
                {
                    return number;
                }
                else
                {
                    return -1;
                }
            }
            set { descriptionColumnCountTextBox.Text = value.ToString(); }
        }

        /// <summary>
        /// Length in pixels parsed from the text box; its unit depends on the combo box stored in
        /// the text box's Tag.
        /// </summary>
        internal double DescriptionColumnWidth
        {
            get
            {
                double number;
                // A comma is turned into a period and parsing uses the invariant culture, so
                // "12,5" and "12.5" both read as 12.5; any unparsable text gives -1, which fails
                // the OK check.
                if (!double.TryParse(descriptionColumnWidthTextBox.Text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                {
                    return -1d;
                }

                // Tag is set in the constructor; when it holds no _c32d_, the value goes to
                // Dsd.ToPixels with true, the same flag the setter pairs with millimetres.
                _c32d_ comboBox = descriptionColumnWidthTextBox.Tag as _c32d_;
                if (comboBox != null)
                {
                    return Dsd.ToPixels(number, comboBox._f57d4_);
                }

                return Dsd.ToPixels(number, true);
            }
            set
            {
                // Rounds to a whole pixel first, with halves going up in size, for example 37.5 px
                // becomes 38 px, and then writes that in the display unit with at most two
                // decimals.
                value = Math.Round(value, MidpointRounding.AwayFromZero);

                _c32d_ comboBox = descriptionColumnWidthTextBox.Tag as _c32d_;
                if (comboBox != null)
                {
                    // A true _f57d4_ means millimetres and false means inches; this must match the
                    // flag the getter passes to Dsd.ToPixels so a value read back uses the unit it
                    // was written in.
                    descriptionColumnWidthTextBox.Text = FTConvert.UnitLengthFromPX(value, comboBox._f57d4_ ? FTUnitLength.Unit_mm : FTUnitLength.Inch).ToString("0.##", CultureInfo.InvariantCulture);
                }
                else
                {
                    descriptionColumnWidthTextBox.Text = FTConvert.UnitLengthFromPX(value, FTUnitLength.Unit_mm).ToString("0.##", CultureInfo.InvariantCulture);
                }
            }
        }

        internal int DiagramColumnCount
        {
            get
            {
                int number;
                if (int.TryParse(diagramColumnCountTextBox.Text, out number))
                {
                    return number;
                }
                else
                {
                    return -1;
                }
            }
            set { diagramColumnCountTextBox.Text = value.ToString(); }
        }

        /// <summary>
        /// Returns -1 for unparsable text; OK rejects that only while the separator box is checked,
        /// and a value of 0 or less leaves the box unchecked when the form loads.
        /// </summary>
        internal int SeparatorInterval
        {
            get
            {
                int number;
                if (int.TryParse(separatorIntervalTextBox.Text, out number))
                {
                    return number;
                }
                else
                {
                    return -1;
                }
            }
            set { separatorIntervalTextBox.Text = value.ToString(); }
        }

        /// <summary>
        /// Read and checked only while the separator box is checked; the designer starts its text
        /// box disabled.
        /// </summary>
        internal int SeparatorStartColumn
        {
            get
            {
                int number;
                if (int.TryParse(separatorStartColumnTextBox.Text, out number))
                {
                    return number;
                }
                else
                {
                    return -1;
                }
            }
            set { separatorStartColumnTextBox.Text = value.ToString(); }
        }

        /// <summary>
        /// Same parse and unit rules as DescriptionColumnWidth, using the diagram column width text
        /// box and its combo box.
        /// </summary>
        internal double DiagramColumnWidth
        {
            get
            {
                double number;
                if (!double.TryParse(diagramColumnWidthTextBox.Text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                {
                    return -1d;
                }

                _c32d_ comboBox = diagramColumnWidthTextBox.Tag as _c32d_;
                if (comboBox != null)
                {
                    return Dsd.ToPixels(number, comboBox._f57d4_);
                }

                return Dsd.ToPixels(number, true);
            }
            set
            {
                value = Math.Round(value, MidpointRounding.AwayFromZero);

                _c32d_ comboBox = diagramColumnWidthTextBox.Tag as _c32d_;
                if (comboBox != null)
                {
                    diagramColumnWidthTextBox.Text = FTConvert.UnitLengthFromPX(value, comboBox._f57d4_ ? FTUnitLength.Unit_mm : FTUnitLength.Inch).ToString("0.##", CultureInfo.InvariantCulture);
                }
                else
                {
                    diagramColumnWidthTextBox.Text = FTConvert.UnitLengthFromPX(value, FTUnitLength.Unit_mm).ToString("0.##", CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Same parse and unit rules as DescriptionColumnWidth, using the row height text box and
        /// its combo box.
        /// </summary>
        internal double RowHeight
        {
            get
            {
                double number;
                if (!double.TryParse(rowHeightTextBox.Text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                {
                    return -1d;
                }

                _c32d_ comboBox = rowHeightTextBox.Tag as _c32d_;
                if (comboBox != null)
                {
                    return Dsd.ToPixels(number, comboBox._f57d4_);
                }

                return Dsd.ToPixels(number, true);
            }
            set
            {
                value = Math.Round(value, MidpointRounding.AwayFromZero);

                _c32d_ comboBox = rowHeightTextBox.Tag as _c32d_;
                if (comboBox != null)
                {
                    rowHeightTextBox.Text = FTConvert.UnitLengthFromPX(value, comboBox._f57d4_ ? FTUnitLength.Unit_mm : FTUnitLength.Inch).ToString("0.##", CultureInfo.InvariantCulture);
                }
                else
                {
                    rowHeightTextBox.Text = FTConvert.UnitLengthFromPX(value, FTUnitLength.Unit_mm).ToString("0.##", CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// The colour is kept only as the panel's BackColor, so the panel shows it and the getter
        /// returns it with no other field.
        /// </summary>
        internal Color DiagramColor
        {
            get { return diagramColorPanel.BackColor; }
            set { diagramColorPanel.BackColor = value; }
        }
        /// <summary>
        /// Callback for the Help button; it may be null, in which case Help does nothing.
        /// </summary>
        private OpenHelp openHelp;

        internal FunctionDiagramPropertiesDialog(int descriptionColumnCount,
                     double descriptionColumnWidth_px,
                     int diagramColumnCount,
                     int separatorInterval,
                     int separatorStartColumn,
                     double diagramColumnWidth,
                     double rowHeight,
                     Color diagramColor,
                     OpenHelp openHelp)
        {
            InitializeComponent();

            // Links each unit combo box to its text box and each text box back to its combo box;
            // this must come before the property setters below, or they find no Tag and write
            // every length in millimetres.
            descriptionColumnWidthUnitComboBox._f57d2_ = descriptionColumnWidthTextBox;
            rowHeightUnitComboBox._f57d2_ = rowHeightTextBox;
            diagramColumnWidthUnitComboBox._f57d2_ = diagramColumnWidthTextBox;

            descriptionColumnWidthTextBox.Tag = descriptionColumnWidthUnitComboBox;
            rowHeightTextBox.Tag = rowHeightUnitComboBox;
            diagramColumnWidthTextBox.Tag = diagramColumnWidthUnitComboBox;

            DescriptionColumnCount = descriptionColumnCount;
            // Lengths arrive in pixels and are turned into text in the unit of the linked combo
            // box.
            DescriptionColumnWidth = descriptionColumnWidth_px;

            DiagramColumnCount = diagramColumnCount;
            SeparatorInterval = separatorInterval;
            SeparatorStartColumn = separatorStartColumn;
            DiagramColumnWidth = diagramColumnWidth;
            RowHeight = rowHeight;
            DiagramColor = diagramColor;

            // Both calls run after all fields are filled from the arguments.
            _c32d_._f57d6_(this, _c32d_._f57d0_);
            FunctionDiagramEditorForm._f5638_(this);

            this.openHelp = openHelp;
        }

        /// <summary>
        /// The two separator fields are editable only while the box is checked.
        /// </summary>
        private void SeparatorCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            separatorIntervalTextBox.Enabled = separatorCheckBox.Checked;
            separatorStartColumnTextBox.Enabled = separatorCheckBox.Checked;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            // Checks the box only for a positive interval; setting Checked raises CheckedChanged
            // only on a change, so the interval box is set here and the start column box otherwise
            // keeps its designer state of disabled.
            separatorCheckBox.Checked = SeparatorInterval > 0;
            separatorIntervalTextBox.Enabled = separatorCheckBox.Checked;
        }

        /// <summary>
        /// Checks each field in turn; on the first failure it shows a warning, focuses and selects
        /// that field, and returns without setting DialogResult, so the dialog stays open for a
        /// correction.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            // The unit of the description width combo box is used for the limits shown in all
            // three length warnings, even for the other two fields.
            FTUnitLength unit = descriptionColumnWidthUnitComboBox._f57d4_ ? FTUnitLength.Unit_mm : FTUnitLength.Inch;
            if (DescriptionColumnCount < 1 || DescriptionColumnCount > MaxDescriptionColumnCount)
            {
                MessageBox.Show(FunctionDiagramEditorForm._f5624_._f565f_(1d, MaxDescriptionColumnCount, "g"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                descriptionColumnCountTextBox.Focus();
                descriptionColumnCountTextBox.SelectAll();

                return;
            }
            // Limits are in pixels, 1 to MaxDimension, and the message shows them converted to the
            // unit chosen above with at most two decimals.
            if (DescriptionColumnWidth < 1 || DescriptionColumnWidth > MaxDimension)
            {
                MessageBox.Show(FunctionDiagramEditorForm._f5624_._f565f_(
                    FTConvert.UnitLengthFromPX(1d, unit),
                    FTConvert.UnitLengthFromPX(MaxDimension, unit),
                    "0.##"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                descriptionColumnWidthTextBox.Focus();
                descriptionColumnWidthTextBox.SelectAll();

                return;
            }
            if (DiagramColumnCount < 1 || DiagramColumnCount > MaxDiagramColumnCount)
            {
                MessageBox.Show(FunctionDiagramEditorForm._f5624_._f565f_(1d, MaxDiagramColumnCount, "g"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                diagramColumnCountTextBox.Focus();
                diagramColumnCountTextBox.SelectAll();

                return;
            }
            if (DiagramColumnWidth < 1 || DiagramColumnWidth > MaxDimension)
            {
                MessageBox.Show(FunctionDiagramEditorForm._f5624_._f565f_(
                    FTConvert.UnitLengthFromPX(1d, unit),
                    FTConvert.UnitLengthFromPX(MaxDimension, unit),
                    "0.##"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                diagramColumnWidthTextBox.Focus();
                diagramColumnWidthTextBox.SelectAll();

                return;
            }
            if (RowHeight < 1 || RowHeight > MaxDimension)
            {
                MessageBox.Show(FunctionDiagramEditorForm._f5624_._f565f_(
                    FTConvert.UnitLengthFromPX(1d, unit),
                    FTConvert.UnitLengthFromPX(MaxDimension, unit),
                    "0.##"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                rowHeightTextBox.Focus();
                rowHeightTextBox.SelectAll();

                return;
            }
            // Separator values may be 0 up to MaxDiagramColumnCount; they are checked only while
            // the box is checked, so disabled fields with bad text do not block OK.
            if (separatorCheckBox.Checked)
            {
                if (SeparatorInterval < 0 || SeparatorInterval > MaxDiagramColumnCount)
                {
                    MessageBox.Show(FunctionDiagramEditorForm._f5624_._f565f_(0d, MaxDiagramColumnCount, "g"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    separatorIntervalTextBox.Focus();
                    separatorIntervalTextBox.SelectAll();

                    return;
                }
            }
            if (separatorCheckBox.Checked)
            {
                if (SeparatorStartColumn < 0 || SeparatorStartColumn > MaxDiagramColumnCount)
                {
                    MessageBox.Show(FunctionDiagramEditorForm._f5624_._f565f_(0d, MaxDiagramColumnCount, "g"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    separatorStartColumnTextBox.Focus();
                    separatorStartColumnTextBox.SelectAll();

                    return;
                }
            }
            // With the box unchecked the interval is forced to 0, so the caller reads 0 and on the
            // next opening Form_Load leaves the box unchecked.
            if (!separatorCheckBox.Checked)
            {
                SeparatorInterval = 0;
            }

            // Setting DialogResult on a modal form closes it; this is reached only after every
            // check has passed.
            DialogResult = DialogResult.OK;
        }

        private void ColorButton_Click(object sender, EventArgs e)
        {
            // The picker starts at the current colour and is disposed after use; the colour
            // changes only when the user confirms with OK.
            using (var picker = new ColorDialog())
            {
                picker.Color = DiagramColor;
                if (picker.ShowDialog() == DialogResult.OK)
                    DiagramColor = picker.Color;
            }
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            // Passes a fixed topic key to the callback; if no callback was given, nothing happens.
            openHelp?.Invoke("dsd-diagram-dialog");
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Closes the dialog without checks; the caller should not read the properties after
            // Cancel, as they may hold unchecked text.
            DialogResult = DialogResult.Cancel;
        }
    }
}
