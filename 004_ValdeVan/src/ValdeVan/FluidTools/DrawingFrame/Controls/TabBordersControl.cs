/*
 * Binds a drawing frame's two borders, two margins and mark options to a settings panel, in both
 * directions. A caller sets DrawingFrame and calls UpdateView to fill the controls. Once the
 * control has loaded, an edit to most controls runs OnValueChanged, which copies all controls into
 * the frame with UpdateData and then reads the frame back with UpdateView so that dependent
 * controls follow. Changing a margin unit instead converts the stored margin to the new unit and
 * refreshes the view. The shared isUpdating flag keeps the control writes made by UpdateView from
 * feeding back into the frame.
 */
using System;
using System.Windows.Forms;
using ValdeVan.FluidTools.DrawingFrame.Base;

namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
    public partial class TabBordersControl : UserControl
    {
        /// <summary>
        /// True only while UpdateView writes to the controls. Each change it makes raises a control
        /// event, and without this flag that event would copy a half-refreshed form back into the
        /// frame.
        /// </summary>
        private bool isUpdating;

        /// <summary>
        /// The frame being edited. Each public method and each handler returns without doing
        /// anything while it is null.
        /// </summary>
        public FTDrawingFrame DrawingFrame { get; set; }

        public TabBordersControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that the child controls exist when it walks this
            // control.
            GalriVia.SharedResources.TranslateControls(this);
            InitializeControls();
        }

        private void InitializeControls()
        {
            try
            {
                // The same unit list fills both combos. If the list is empty, SelectedIndex = 0
                // throws, and the empty catch leaves the thickness lists unset.
                string[] units = GalriVia.FTConvert.GetUnitLengthList();
                comboBoxOuterMarginUnit.Items.AddRange(units);
                comboBoxOuterMarginUnit.SelectedIndex = 0;
                comboBoxInnerMarginUnit.Items.AddRange(units);
                comboBoxInnerMarginUnit.SelectedIndex = 0;
                controlInnerBorderThickness.thicknessList = GalriVia.SharedResources.thickness_list();
                controlOuterBorderThickness.thicknessList = GalriVia.SharedResources.thickness_list();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handlers are attached from Load rather than the constructor, so the designer defaults
        /// and the index selections in InitializeControls raise no handler. Going by UpdateData and
        /// UpdateView, checkBoxOuterBorder, controlInnerBorderThickness,
        /// controlInnerBorderLineStyle and colorControlOuterBorder edit the frame's OuterBorder,
        /// and the other four border controls edit InnerBorder.
        /// </summary>
        private void RegisterEventHandlers()
        {
            checkBoxOuterBorder.CheckedChanged += new EventHandler(OnValueChanged);
            controlInnerBorderThickness.ValueChanged += new EventHandler(OnValueChanged);
            controlInnerBorderLineStyle.ValueChanged += new EventHandler(OnValueChanged);
            colorControlOuterBorder.ValueChanged += new EventHandler(OnValueChanged);
            checkBoxInnerBorder.CheckedChanged += new EventHandler(OnValueChanged);
            controlOuterBorderThickness.ValueChanged += new EventHandler(OnValueChanged);
            controlOuterBorderLineStyle.ValueChanged += new EventHandler(OnValueChanged);
            colorControlInnerBorder.ValueChanged += new EventHandler(OnValueChanged);
            outter_left.ValueChanged += new EventHandler(OnValueChanged);
            outter_right.ValueChanged += new EventHandler(OnValueChanged);
            outter_top.ValueChanged += new EventHandler(OnValueChanged);
            outter_bottom.ValueChanged += new EventHandler(OnValueChanged);
            // The unit combos get their own handlers, so a unit change converts the stored values
            // instead of treating the numbers in the boxes as being in the new unit.
            comboBoxOuterMarginUnit.SelectedValueChanged += new EventHandler(comboBoxOuterMarginUnit_SelectedValueChanged);
            inner_left.ValueChanged += new EventHandler(OnValueChanged);
            inner_right.ValueChanged += new EventHandler(OnValueChanged);
            inner_top.ValueChanged += new EventHandler(OnValueChanged);
            inner_bottom.ValueChanged += new EventHandler(OnValueChanged);
            comboBoxInnerMarginUnit.SelectedValueChanged += new EventHandler(comboBoxInnerMarginUnit_SelectedValueChanged);
            checkBoxEdgeMarks.CheckedChanged += new EventHandler(OnValueChanged);
            checkBoxCenteringMarks.CheckedChanged += new EventHandler(OnValueChanged);
            checkBoxFoldingMarks.CheckedChanged += new EventHandler(OnValueChanged);
            checkBoxAddOuterMarginToDrawingArea.CheckedChanged += new EventHandler(OnValueChanged);
        }

        private void TabBordersControl_Load(object sender, EventArgs e)
        {
            RegisterEventHandlers();
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            if (!isUpdating)
            {
                // UpdateData runs first so the frame holds every current control value. UpdateView
                // then re-reads the frame so that controls depending on other settings, such as
                // the add-outer-margin box under folding marks, are corrected.
                UpdateData();
                UpdateView();
            }
        }

        private void comboBoxOuterMarginUnit_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (DrawingFrame == null)
                    return;
                // UpdateView sets SelectedItem, which raises this event, and this check stops that
                // from converting the margin a second time.
                if (isUpdating)
                    return;
                // The frame converts its own stored values to the chosen unit, and UpdateView then
                // shows the converted numbers in the boxes.
                DrawingFrame.OuterMargin.ConvertDimensionToNewUnit(GalriVia.FTConvert.GetFTUnitLength(comboBoxOuterMarginUnit.Text), true, 2);
                UpdateView();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Works like the outer-margin handler, but for InnerMargin.
        /// </summary>
        private void comboBoxInnerMarginUnit_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (DrawingFrame == null)
                    return;
                if (isUpdating)
                    return;
                DrawingFrame.InnerMargin.ConvertDimensionToNewUnit(GalriVia.FTConvert.GetFTUnitLength(comboBoxInnerMarginUnit.Text), true, 2);
                UpdateView();
            }
            catch (Exception)
            {
            }
        }

        public void UpdateView()
        {
            try
            {
                if (DrawingFrame == null)
                    return;
                // Any exception below is swallowed, which leaves the remaining controls showing
                // older values. The flag is still cleared after the catch.
                isUpdating = true;

                checkBoxOuterBorder.Checked = DrawingFrame.OuterBorder.IsVisible;
                controlInnerBorderThickness.thickness = DrawingFrame.OuterBorder.Thickness;
                controlInnerBorderLineStyle.style = DrawingFrame.OuterBorder.Style;
                colorControlOuterBorder.color = DrawingFrame.OuterBorder.Color;

                checkBoxInnerBorder.Checked = DrawingFrame.InnerBorder.IsVisible;
                controlOuterBorderThickness.thickness = DrawingFrame.InnerBorder.Thickness;
                controlOuterBorderLineStyle.style = DrawingFrame.InnerBorder.Style;
                colorControlInnerBorder.color = DrawingFrame.InnerBorder.Color;

                comboBoxOuterMarginUnit.SelectedItem = GalriVia.FTConvert.GetUnitLengthStr(DrawingFrame.OuterMargin.Unit);
                // A value outside the box's Minimum to Maximum range widens that range, so the
                // frame's value is shown as stored.
                SetBoxValue(outter_left, DrawingFrame.OuterMargin.Left);
                SetBoxValue(outter_top, DrawingFrame.OuterMargin.Top);
                SetBoxValue(outter_right, DrawingFrame.OuterMargin.Right);
                SetBoxValue(outter_bottom, DrawingFrame.OuterMargin.Bottom);

                // With folding marks on, the outer margin is always counted into the drawing area,
                // so the box is forced checked and locked. UpdateData then skips writing it back.
                if (DrawingFrame.ShowFoldingMarks)
                {
                    checkBoxAddOuterMarginToDrawingArea.Checked = true;
                    checkBoxAddOuterMarginToDrawingArea.Enabled = false;
                }
                else
                {
                    checkBoxAddOuterMarginToDrawingArea.Checked = DrawingFrame.AddOuterMarginToDrawingArea;
                    checkBoxAddOuterMarginToDrawingArea.Enabled = true;
                }

                comboBoxInnerMarginUnit.SelectedItem = GalriVia.FTConvert.GetUnitLengthStr(DrawingFrame.InnerMargin.Unit);
                SetBoxValue(inner_left, DrawingFrame.InnerMargin.Left);
                SetBoxValue(inner_top, DrawingFrame.InnerMargin.Top);
                SetBoxValue(inner_right, DrawingFrame.InnerMargin.Right);
                SetBoxValue(inner_bottom, DrawingFrame.InnerMargin.Bottom);

                checkBoxEdgeMarks.Checked = DrawingFrame.ShowEdgeMarks;
                checkBoxCenteringMarks.Checked = DrawingFrame.ShowCenteringMarks;
                checkBoxFoldingMarks.Checked = DrawingFrame.ShowFoldingMarks;
                checkBoxFoldingMarks.Enabled = DrawingFrame.PaperFormat.SupportsFoldingMarks;
            }
            catch (Exception)
            {
            }
            isUpdating = false;
        }

        /// <summary>
        /// Example: the designer gives each box the default range of 0 to 100, so a value of 250.5
        /// raises Maximum to 250.5 before Value is set, and the assignment cannot throw
        /// ArgumentOutOfRangeException. A double that is NaN or beyond decimal's range makes the
        /// cast throw instead, and UpdateView's catch ends the refresh there.
        /// </summary>
        private static void SetBoxValue(NumericUpDown box, double value)
        {
            decimal v = (decimal)value;
            if (v < box.Minimum)
                box.Minimum = v;
            if (v > box.Maximum)
                box.Maximum = v;
            box.Value = v;
        }

        public void UpdateData()
        {
            try
            {
                if (DrawingFrame == null)
                    return;

                DrawingFrame.OuterBorder.IsVisible = checkBoxOuterBorder.Checked;
                DrawingFrame.OuterBorder.Thickness = controlInnerBorderThickness.thickness;
                DrawingFrame.OuterBorder.Style = controlInnerBorderLineStyle.style;
                DrawingFrame.OuterBorder.Color = colorControlOuterBorder.color;

                DrawingFrame.InnerBorder.IsVisible = checkBoxInnerBorder.Checked;
                DrawingFrame.InnerBorder.Thickness = controlOuterBorderThickness.thickness;
                DrawingFrame.InnerBorder.Style = controlOuterBorderLineStyle.style;
                DrawingFrame.InnerBorder.Color = colorControlInnerBorder.color;

                // The unit is read from the combo text on every save, so the box values are stored
                // as numbers in whatever unit is shown.
                DrawingFrame.OuterMargin.Unit = GalriVia.FTConvert.GetFTUnitLength(comboBoxOuterMarginUnit.Text);
                DrawingFrame.OuterMargin.Left = (double)outter_left.Value;
                DrawingFrame.OuterMargin.Top = (double)outter_top.Value;
                DrawingFrame.OuterMargin.Right = (double)outter_right.Value;
                DrawingFrame.OuterMargin.Bottom = (double)outter_bottom.Value;

                // This reads ShowFoldingMarks before it is overwritten at the end. Example: the
                // user ticks folding marks, and here the frame still says false, so the add-margin
                // box is saved. ShowFoldingMarks then becomes true, and the following UpdateView
                // checks and locks that box.
                if (!DrawingFrame.ShowFoldingMarks)
                {
                    DrawingFrame.AddOuterMarginToDrawingArea = checkBoxAddOuterMarginToDrawingArea.Checked;
                }

                DrawingFrame.InnerMargin.Unit = GalriVia.FTConvert.GetFTUnitLength(comboBoxInnerMarginUnit.Text);
                DrawingFrame.InnerMargin.Left = (double)inner_left.Value;
                DrawingFrame.InnerMargin.Top = (double)inner_top.Value;
                DrawingFrame.InnerMargin.Right = (double)inner_right.Value;
                DrawingFrame.InnerMargin.Bottom = (double)inner_bottom.Value;

                DrawingFrame.ShowEdgeMarks = checkBoxEdgeMarks.Checked;
                DrawingFrame.ShowCenteringMarks = checkBoxCenteringMarks.Checked;
                // Written last, so the check above saw the value from before this edit.
                DrawingFrame.ShowFoldingMarks = checkBoxFoldingMarks.Checked;
            }
            catch (Exception)
            {
            }
        }
    }
}
