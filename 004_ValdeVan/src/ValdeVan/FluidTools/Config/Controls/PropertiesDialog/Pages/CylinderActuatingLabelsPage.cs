/*
 * Declares the actuating-labels tab of the component properties dialog. The tab hosts a main
 * control passed in by the caller; when that control's type name is DescriptorControl and the
 * component has no rotational connectors, it also gets a position-sensor row with a combo box and
 * two display options. OptionCellCreated puts the main control and the combo box into their custom
 * cells by ident, and stores the options view on the combo box's Tag.
 * ftComboPosSensLabels_SelectedIndexChanged reads that Tag to refresh the view after writing the
 * sensor text and a display flag into the position-sensor option. GetPositionSensorLabels collects
 * distinct labels from the project, or from the circuit when there is no project.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.Options.OptionList;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;

using GalriVia;

using Style = ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Style;

// the context the component properties dialog hands its pages (the main window's services)
using ProjectOpenContext = ValdeVan.FluidTools.Config.Controls.PropertiesDialog.ComponentPropertiesContext;

// the options view a page is shown in
using OptionsPageControls = ValdeVan.FluidTools.Config.Base.OptionsPage.OptionsPageControlBase;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    /// <summary>
    /// This page provides options for the cylinder actuated labels.
    /// </summary>
    public class CylinderActuatingLabelsPage
    : OptionsPage
    {
        /// <summary>
        /// Captured again on each cell creation event.
        /// </summary>
        OptionsPageControls _optionsPageControls;
        
        private readonly long _originalComponentId;
        private readonly FTComponent _component;
        private readonly FTCircuit _circuit;
        private readonly FTProject _project;
        /// <summary>
        /// Placed in the MainControl cell; its runtime type name also decides whether the
        /// position-sensor row is declared.
        /// </summary>
        private readonly Control _mainControl;
        private readonly OptionsCollection _options;

        /// <summary>
        /// Placed in the PosSensors cell; its Tag carries the options view for the selection
        /// handler.
        /// </summary>
        private ComboBox _ftComboPosSensLabels;

        /// <summary>
        /// While true, the selection handler ignores combo box changes.
        /// </summary>
        private bool _isInit;

        /// <summary>
        /// Target of the selection handler; while it is null, the handler does nothing.
        /// </summary>
        private IOption _optPositionSensorValue;


        public static CylinderActuatingLabelsPage Create(List<Style> pageStyles, long originalComponentId, FTComponent component, FTCircuit circuit, FTProject project, OptionsCollection options)
        {
            try
            {
                if (component == null)
                    return null;

                return null;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// The fields are set before CreatePageXml runs, because the layout reads _mainControl and
        /// _component.
        /// </summary>
        protected CylinderActuatingLabelsPage(List<Style> pageStyles, long originalComponentId, FTComponent component, FTCircuit circuit, FTProject project, Control mainControl, OptionsCollection options)
            : base("actuating-labels")
        {
            // set members
            _originalComponentId = originalComponentId;
            _component = component;
            _circuit = circuit;
            _project = project;
            _mainControl = mainControl;
            _options = options;

            DisplayName = "~CylinderActuatingLabels";
            Placeholder = "dlg-tab-cylinder-labels";

            CreatePageXml(pageStyles);

            SetupControl(component);
        }

        /// <summary>
        /// Declares a six-column layout whose idents are the ones OptionCellCreated matches.
        /// </summary>
        private void CreatePageXml(List<Style> pageStyles)
        {
            // create options page builder
            var page = new Page(Ident)
            {
                DisplayName = DisplayName,
                Placeholder = Placeholder,
                Columns = 6
            };

            // add styles
            if (pageStyles != null)
                foreach (var style in pageStyles)
                    page.AddStyle(style);

            // add cell contents

            // header

            page.Body.Text = DisplayName;
            page.Body.Style.Ident = "header";


            // program

            page.Body.AddRow().AddControl("MainControl").Style.ContentAlignment = ContentAlignment.TopLeft;


            // The position sensor row is added only for a descriptor control on a component without
            // rotational connectors (this version has no descriptor control class: the name is compared).
            if (_mainControl?.GetType().Name == "DescriptorControl" && !_component.HasRotationalConnectors)
            {
                var posSensRow = page.Body.AddRow();
                posSensRow.AddLabel("PosSensors.Label", "~PositionSensor");
                posSensRow.AddControl("PosSensors");
                posSensRow.AddOption("pos_label.DisplayValue", "~DoDisplay");
                // The description option's enabled state is tied to the DisplayValue option's
                // ident.
                posSensRow.AddOption("pos_label.DisplayDescription", "~OptionDisplayParameterDesignation")
                    .Enabled = "pos_label.DisplayValue";
            }

            Xml = page.CreateXmlNode(false);
        }

        #region Overrides of OptionsPage

        public override void OptionCellCreated(object sender, Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs)
        {
            base.OptionCellCreated(sender, eventArgs);

            _optionsPageControls = eventArgs.OptionsPageControls;

            BrineVio.CustomCell cell = sender as BrineVio.CustomCell;
            if (cell != null)
            {
                if (cell.Ident == "MainControl")
                {
                    // A preferred height of -1 lets the cell take the main control's size.
                    cell.FixedHeight = -1;
                    cell.CellControl = _mainControl;
                    cell.CellControlExtern = true;
                }
                if (cell.Ident == "PosSensors")
                {
                    // The combo box may not exist yet; the cell receives it whether or not it is
                    // null.
                    if (_ftComboPosSensLabels != null)
                        _ftComboPosSensLabels.Tag = eventArgs.OptionsPageControls;
                    cell.CellControl = _ftComboPosSensLabels;
                    cell.CellControlExtern = true;
                }
            }

        }

        #endregion

        public void SetupControl(FTComponent c)
        {
            _isInit = true;

            _isInit = false;
        }

        public bool ApplyValuesTo(FTComponent c, FTCircuit circ, ComponentAttributeGridViews componentAttributeGridViews, ProjectOpenContext context)
        {
            bool ret = false;

            return ret;
        }

        /// <summary>
        /// Selected position sensor has changed.
        /// </summary>
        private void ftComboPosSensLabels_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_optPositionSensorValue == null)
                return;
            if (_isInit)
                return;
            // The option first takes the sensor text and then a value built from the flag and a
            // suffix: "True||DisplayValue" for a non-empty selection, "False||DisplayValue" for an
            // empty one.
            _optPositionSensorValue.SetNewValue(_ftComboPosSensLabels.Text);
            var optEnabled = !string.IsNullOrEmpty(_ftComboPosSensLabels.Text);
            _optPositionSensorValue.SetNewValue( optEnabled + "||DisplayValue");

            // The view comes from the combo box Tag set in OptionCellCreated; without it, no
            // refresh happens and the description cell is left unchanged.
            var p = _ftComboPosSensLabels.Tag as OptionsPageControls;
            p?.UpdateOptionsView(_optPositionSensorValue.Ident);

            // Enables the description cell only when a sensor is chosen.
            var d = p?.GetOptionCell(_optPositionSensorValue.Ident + ".DisplayDescription") as BrineVio.TextBoxCell;
            if (d != null)
                d.CellControl.Enabled = optEnabled;



        }

        /// <summary>
        /// Drops duplicates while keeping first-occurrence order; any exception, such as a null
        /// circuit when there is no project, yields the labels gathered so far.
        /// </summary>
        private string[] GetPositionSensorLabels()
        {
            List<string> PosSensLabels = new List<string>();
            try
            {
                List<string> circPosSensLabels;

                if (_project != null)
                    circPosSensLabels = _project.GetPositionSensorLabels();
                else
                    circPosSensLabels = _circuit.GetPositionSensorLabels();

                foreach (var circPosSensLabel in circPosSensLabels)
                {
                    if (!PosSensLabels.Contains(circPosSensLabel))
                        PosSensLabels.Add(circPosSensLabel);
                }

            }
            catch (Exception)
            {
            }

            return PosSensLabels.ToArray();
        }

    }
}
