/*
 * Binds a user control to the page-division settings of the FTDrawingFrame assigned to
 * DrawingFrame: row and column dividers, each set either by a fixed count or by a dimension with a
 * unit, plus numbering scheme, first item and order. Control changes flow through UpdateData,
 * which writes the controls into DrawingFrame.DividerInfoRows, DividerInfoColumns and the two
 * frame flags, and then UpdateView, which reads the model back into the controls. The _isUpdating
 * flag is shared by these paths so that UpdateView's own writes to the controls do not re-enter
 * OnSettingChanged. Event handlers are attached only on Load, after the constructor has filled the
 * combo boxes.
 */
using ValdeVan.FluidTools.DrawingFrame.Base;
using GalriVia;
using static GalriVia.PageDivisionData;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
    public partial class TabPageDividerControl : UserControl
    {
        /// <summary>
        /// True while UpdateView writes into the controls; OnSettingChanged and both unit handlers
        /// return early while it is set.
        /// </summary>
        private bool _isUpdating;
        public FTDrawingFrame DrawingFrame { get; set; }

        /// <summary>
        /// The order matters: the designer controls must exist before translation and list filling,
        /// and no change handlers are attached yet, so setting SelectedIndex here does not touch
        /// DrawingFrame.
        /// </summary>
        public TabPageDividerControl()
        {
            InitializeComponent();
            SharedResources.TranslateControls(this);
            InitializeControls();
        }

        private void InitializeControls()
        {
            try
            {
                var unitLengths = FTConvert.GetUnitLengthList();
                comboBoxUnitRowHeight.Items.AddRange(unitLengths);
                comboBoxUnitRowHeight.SelectedIndex = 0;
                comboBoxUnitColumnsWidth.Items.AddRange(unitLengths);
                comboBoxUnitColumnsWidth.SelectedIndex = 0;
                // These strings must match the literals in ToScheme and ToCountMode exactly, or
                // the selection and the stored mode no longer round-trip.
                var schemes = new[]{"1..99", "A..Z", "a..z"};
                comboBoxRowNumberingScheme.Items.AddRange(schemes);
                comboBoxColumnNumberingScheme.Items.AddRange(schemes);
            }
            catch(Exception e)
            { }
        }

        /// <summary>
        /// Wiring is deferred to Load so the constructor's initial combo box selections do not
        /// raise settings updates.
        /// </summary>
        private void TabPageDividerControl_Load(object sender, EventArgs e)
        {
            WireControls();
        }

        private void WireControls()
        {
            checkBoxShowPageDivision.CheckedChanged += OnSettingChanged;
            // Only the fixed-count radio button is wired; the paired dimension radio sits in the
            // same group box, so toggling either one also raises this event.
            radioButtonFixedNumberOfRows.CheckedChanged += OnSettingChanged;
            textBoxRowHeightDim.TextChanged += OnSettingChanged;
            // The unit combo boxes get their own handlers, which convert the stored dimension
            // rather than re-reading the text box.
            comboBoxUnitRowHeight.SelectedIndexChanged += comboBoxUnitRowHeight_SelectedIndexChanged;
            numericUpDownNumberOfRows.ValueChanged += OnSettingChanged;
            comboBoxRowNumberingScheme.SelectedIndexChanged += OnSettingChanged;
            textBoxFirstRow.TextChanged += OnSettingChanged;
            checkBoxDescendingOrder.CheckedChanged += OnSettingChanged;

            radioButtonFixedNumberOfColumns.CheckedChanged += OnSettingChanged;
            textBoxColumnsWidthDim.TextChanged += OnSettingChanged;
            comboBoxUnitColumnsWidth.SelectedIndexChanged += comboBoxUnitColumnsWidth_SelectedIndexChanged;
            numericUpDownNumberOfColumns.ValueChanged += OnSettingChanged;
            comboBoxColumnNumberingScheme.SelectedIndexChanged += OnSettingChanged;
            textBoxFirstColumn.TextChanged += OnSettingChanged;
            checkBoxDescendingOrderColumns.CheckedChanged += OnSettingChanged;
            checkBoxSkipIO.CheckedChanged += OnSettingChanged;

        }
        
        /// <summary>
        /// Pushes every control into the model first, then refreshes the view so enabled states and
        /// normalized values reflect what was stored.
        /// </summary>
        private void OnSettingChanged(object sender, EventArgs e)
        {
            if (!_isUpdating)
            {
                UpdateData();
                UpdateView();
            }
        }

        /// <summary>
        /// Converts the existing row dimension into the newly selected unit, then calls UpdateView
        /// so the text box shows the converted number.
        /// </summary>
        private void comboBoxUnitRowHeight_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (DrawingFrame == null) return;
                if (_isUpdating) return;

                DrawingFrame.DividerInfoRows.ConvertDimensionToNewUnit(FTConvert.GetFTUnitLength(comboBoxUnitRowHeight.Text), true, 2);
                UpdateView();
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Column counterpart of comboBoxUnitRowHeight_SelectedIndexChanged, working on
        /// DividerInfoColumns.
        /// </summary>
        private void comboBoxUnitColumnsWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (DrawingFrame == null) return;
                if (_isUpdating) return;

                DrawingFrame.DividerInfoColumns.ConvertDimensionToNewUnit(FTConvert.GetFTUnitLength(comboBoxUnitColumnsWidth.Text), true, 2);
                UpdateView();
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Returns without changing anything when no DrawingFrame is assigned; _isUpdating is set
        /// only after that check.
        /// </summary>
        public void UpdateView()
        {
            try
            {
                if (DrawingFrame == null) return;
                _isUpdating = true;

                // A FixedNumber of zero or less means dimension mode, so the spinner keeps its
                // previous value instead of being set to zero.
                if (DrawingFrame.DividerInfoRows.FixedNumber > 0)
                    numericUpDownNumberOfRows.Value = DrawingFrame.DividerInfoRows.FixedNumber;

                double rowHeight;
                // The text is rewritten only when the box is not marked red and holds a valid
                // value that differs from the model, so invalid input the user is still editing is
                // left in place.
                if (!(textBoxRowHeightDim.ForeColor == Color.Red) && TryGetRowHeight(out rowHeight))
                {
                    if (rowHeight != DrawingFrame.DividerInfoRows.Dimension)
                        textBoxRowHeightDim.Text = DrawingFrame.DividerInfoRows.Dimension.ToString();
                }

                comboBoxUnitRowHeight.SelectedItem = FTConvert.GetUnitLengthStr(DrawingFrame.DividerInfoRows.Unit);
                // Fixed mode is derived from FixedNumber alone; the radio buttons and enabled
                // states follow it, never the other way round.
                var fixedMode = DrawingFrame.DividerInfoRows.FixedNumber > 0;
                radioButtonFixedNumberOfRows.Checked = fixedMode;
                numericUpDownNumberOfRows.Enabled = fixedMode;
                radioButtonRowHeight.Checked = !fixedMode;
                textBoxRowHeightDim.Enabled = !fixedMode;
                comboBoxUnitRowHeight.Enabled = !fixedMode;

                comboBoxRowNumberingScheme.SelectedItem = ToScheme(DrawingFrame.DividerInfoRows.NumberingScheme);
                textBoxFirstRow.Text = DrawingFrame.DividerInfoRows.FirstItem;
                checkBoxDescendingOrder.Checked = DrawingFrame.DividerInfoRows.IsDescendingOrder;

                if (DrawingFrame.DividerInfoColumns.FixedNumber > 0)
                    numericUpDownNumberOfColumns.Value = DrawingFrame.DividerInfoColumns.FixedNumber;

                double colWidth;
                if (!(textBoxColumnsWidthDim.ForeColor == Color.Red) && TryGetColumnWidth(out colWidth))
                {
                    if (colWidth != DrawingFrame.DividerInfoColumns.Dimension)
                        textBoxColumnsWidthDim.Text = DrawingFrame.DividerInfoColumns.Dimension.ToString();
                }

                comboBoxUnitColumnsWidth.SelectedItem = FTConvert.GetUnitLengthStr(DrawingFrame.DividerInfoColumns.Unit);
                var fixedModeCols = DrawingFrame.DividerInfoColumns.FixedNumber > 0;
                radioButtonFixedNumberOfColumns.Checked = fixedModeCols;
                numericUpDownNumberOfColumns.Enabled = fixedModeCols;
                radioButtonColumnWidth.Checked = !fixedModeCols;
                textBoxColumnsWidthDim.Enabled = !fixedModeCols;
                comboBoxUnitColumnsWidth.Enabled = !fixedModeCols;

                comboBoxColumnNumberingScheme.SelectedItem = ToScheme(DrawingFrame.DividerInfoColumns.NumberingScheme);
                textBoxFirstColumn.Text = DrawingFrame.DividerInfoColumns.FirstItem;
                checkBoxDescendingOrderColumns.Checked = DrawingFrame.DividerInfoColumns.IsDescendingOrder;

                checkBoxShowPageDivision.Checked = DrawingFrame.ShowPageDivision;
                checkBoxSkipIO.Checked = DrawingFrame.SkipIOinPageDivision;
            }
            catch (Exception e)
            { }
            // Placed after the try/catch so the flag is cleared even when an exception is caught
            // inside the block.
            _isUpdating = false;
        }

        /// <summary>
        /// Reads the controls into DrawingFrame; an invalid dimension is not stored, and the text
        /// box turns red instead.
        /// </summary>
        public void UpdateData()
        {
            try
            {
                if (DrawingFrame == null) return;

                // Rows
                if (radioButtonFixedNumberOfRows.Checked)
                {
                    // With the designer's default spinner range a count of 0 is possible; it is
                    // stored as 0, which UpdateView then reads as dimension mode and switches the
                    // radio buttons back.
                    DrawingFrame.DividerInfoRows.FixedNumber = (int)numericUpDownNumberOfRows.Value;
                }
                else
                {
                    double dim;
                    if (TryGetRowHeight(out dim))
                    {
                        DrawingFrame.DividerInfoRows.Dimension = dim;
                        // Resetting the color clears the red mark, which lets UpdateView overwrite
                        // this box again.
                        textBoxRowHeightDim.ForeColor = DefaultForeColor;
                    }
                    else
                    {
                        textBoxRowHeightDim.ForeColor = Color.Red;
                    }
                    // Unit and FixedNumber are written even when the dimension is invalid; setting
                    // FixedNumber to 0 is what marks dimension mode.
                    DrawingFrame.DividerInfoRows.Unit = FTConvert.GetFTUnitLength(comboBoxUnitRowHeight.Text);
                    DrawingFrame.DividerInfoRows.FixedNumber = 0;
                }
                DrawingFrame.DividerInfoRows.FirstItem = textBoxFirstRow.Text;
                DrawingFrame.DividerInfoRows.NumberingScheme = ToCountMode(comboBoxRowNumberingScheme.Text);
                DrawingFrame.DividerInfoRows.IsDescendingOrder = checkBoxDescendingOrder.Checked;

                // Columns
                if (radioButtonFixedNumberOfColumns.Checked)
                {
                    DrawingFrame.DividerInfoColumns.FixedNumber = (int)numericUpDownNumberOfColumns.Value;
                }
                else
                {
                    double dim;
                    if (TryGetColumnWidth(out dim))
                    {
                        DrawingFrame.DividerInfoColumns.Dimension = dim;
                        textBoxColumnsWidthDim.ForeColor = DefaultForeColor;
                    }
                    else
                    {
                        textBoxColumnsWidthDim.ForeColor = Color.Red;
                    }
                    DrawingFrame.DividerInfoColumns.Unit = FTConvert.GetFTUnitLength(comboBoxUnitColumnsWidth.Text);
                    DrawingFrame.DividerInfoColumns.FixedNumber = 0;
                }
                DrawingFrame.DividerInfoColumns.FirstItem = textBoxFirstColumn.Text;
                DrawingFrame.DividerInfoColumns.NumberingScheme = ToCountMode(comboBoxColumnNumberingScheme.Text);
                DrawingFrame.DividerInfoColumns.IsDescendingOrder = checkBoxDescendingOrderColumns.Checked;

                DrawingFrame.ShowPageDivision = checkBoxShowPageDivision.Checked;
                DrawingFrame.SkipIOinPageDivision = checkBoxSkipIO.Checked;
            }
            catch (Exception e)
            { }
        }

        /// <summary>
        /// Unknown modes map to "1..99", the same fallback ToCountMode uses.
        /// </summary>
        private string ToScheme(DividerCountMode mode)
        {
            switch (mode)
            {
                case DividerCountMode.LetterLower: return "a..z";
                case DividerCountMode.LetterUpper: return "A..Z";
                case DividerCountMode.Number: return "1..99";
                default: return "1..99";
            }
        }

        /// <summary>
        /// Any text not in the schemes list, including an empty selection, yields Number.
        /// </summary>
        private DividerCountMode ToCountMode(string mode)
        {
            switch (mode)
            {
                case "a..z": return DividerCountMode.LetterLower;
                case "A..Z": return DividerCountMode.LetterUpper;
                case "1..99": return DividerCountMode.Number;
                default: return DividerCountMode.Number;
            }
        }

        /// <summary>
        /// Valid only for a parsed value strictly between 0 and 1000 in the current culture: "12.5"
        /// passes, while "0", "1000" and "abc" fail, leaving rowHeight at the parsed value or 0.
        /// </summary>
        private bool TryGetRowHeight(out double rowHeight)
        {
            rowHeight = 0;
            try
            {
                bool valid = false;
                if (double.TryParse(textBoxRowHeightDim.Text, out rowHeight))
                {
                    if (rowHeight > 0 && rowHeight < 1000)
                    {
                        valid = true;
                    }
                }
                return valid;
            }
            catch (Exception e)
            { }
            return false;
        }

        /// <summary>
        /// Applies the same open range from 0 to 1000 as TryGetRowHeight, reading the column width
        /// text box.
        /// </summary>
        private bool TryGetColumnWidth(out double columnWidth)
        {
            columnWidth = 0;
            try
            {
                bool valid = false;
                if (double.TryParse(textBoxColumnsWidthDim.Text, out columnWidth))
                {
                    if (columnWidth > 0 && columnWidth < 1000)
                    {
                        valid = true;
                    }
                }
                return valid;
            }
            catch (Exception e)
            { }
            return false;
        }
    }
}
