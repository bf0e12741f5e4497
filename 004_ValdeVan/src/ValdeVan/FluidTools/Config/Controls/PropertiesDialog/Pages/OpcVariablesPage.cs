/*
 * Declares the OPC variables tab of the component properties dialog, which hosts an
 * OpcLinkListControl for the component found by its original ID in the circuit.
 * SetupOpcVariablesControl replaces any earlier control with a new one bound to that circuit and
 * ID, and routes the control's BeforeBrowseVariables event to the dialog's apply-button handler.
 * OptionCellCreated then places the control into the OpcVariables custom cell, and ApplyValuesTo
 * asks it to apply its edits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;

using GalriVia;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    /// <summary>
    /// OPC variables page
    /// </summary>
    public class OpcVariablesPage
        : OptionsPage
    {
        private FTComponent _component;

        private bool _isInit;

        private CompCtrls.OpcLinkListControl _opcQualityControl;

        /// <summary>
        /// Invoked before the control browses variables, with the control as sender.
        /// </summary>
        private readonly EventHandler _buttonApplyClick;
        /// <summary>
        /// Handed to the control as LockParentDialog.
        /// </summary>
        private readonly Action<bool> _lockDialog;

        public static OpcVariablesPage Create(List<Style> pageStyles, long originalComponentID, FTComponent component, FTCircuit circuit, FTKB kb, EventHandler buttonApplyClick, Action<bool> lockDialog)
        {
            try
            {
                if (component == null)
                    return null;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// The layout is declared before the control is created; the cell receives the control only
        /// when OptionCellCreated runs later.
        /// </summary>
        protected OpcVariablesPage(List<Style> pageStyles, long originalComponentID, FTComponent component, FTCircuit circuit, EventHandler buttonApplyClick, Action<bool> lockDialog)
    : base("opc-variables")
        {
            DisplayName = "~TabPageOPCVariables";
            Placeholder = "opc-ua-client";

            _buttonApplyClick = buttonApplyClick;
            _lockDialog = lockDialog;

            CreatePageXml(pageStyles);

            SetupOpcVariablesControl(originalComponentID, component, circuit);
        }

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

            // OPC tree browser

            var opcVarsRow = page.Body.AddRow();
            opcVarsRow.TotalHeightWeight = 1.0;

            // let the grid row overflow at its bottom (here by 30 pixel)
            var controlCell = opcVarsRow.AddControl("OpcVariables");
            controlCell.Style.ContentAlignment = ContentAlignment.TopLeft;
            controlCell.Style.Margin.Bottom = 30;

            // create options page

            Xml = page.CreateXmlNode(false);
        }

        #region Overrides of OptionsPage

        public override void OptionCellCreated(object sender, Base.OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs)
        {
            base.OptionCellCreated(sender, eventArgs);

            BrineVio.CustomCell cell = sender as BrineVio.CustomCell;
            if (cell != null && cell.Ident == "OpcVariables")
            {
                cell.CellControl = _opcQualityControl;
                // When no minimum size is set, it is taken as the current size minus 20 pixels in
                // each direction, so 400x300 becomes 380x280.
                if (cell.CellControl.MinimumSize.IsEmpty)
                    cell.CellControl.MinimumSize = Size.Subtract(cell.CellControl.Size, new Size(20, 20));
                // A PreferredHeight and width of -1 let the cell take the size of the external
                // control (as on the force profile page).
                cell.PreferredHeight = -1;
                cell.FixedHeight = -1;
                cell.CellControlExtern = true;
            }
        }

        #endregion

        /// <summary>
        /// _component is set even when setup returns early. A component missing from the circuit,
        /// or a null circuit, returns before the control is replaced.
        /// </summary>
        public void SetupOpcVariablesControl(long originalComponentID, FTComponent component, FTCircuit circ)
        {
            _component = component;

            _isInit = true;

            try
            {
                if (circ?.FindComponent(originalComponentID) == null)
                    return;

                // The previous control is disposed before a new one replaces it, so repeated setup
                // leaves only one live control.
                if (_opcQualityControl != null)
                    _opcQualityControl.Dispose();

                _opcQualityControl = new CompCtrls.OpcLinkListControl
                {
                    Circuit = circ,
                    ComponentID = originalComponentID,
                    LockParentDialog = _lockDialog,
                };
                _opcQualityControl.BeforeBrowseVariables += _opcQualityControl_BeforeBrowseVariables;

                // Passes the new control to SharedResources.TranslateControls before any cell
                // receives it.
                SharedResources.TranslateControls(_opcQualityControl);
                
            }
            catch (Exception)
            {
            }

            _isInit = false;
        }

        private void _opcQualityControl_BeforeBrowseVariables(object sender, EventArgs e)
        {
            // Forwards the event to the dialog's apply-button handler, so that handler runs before
            // browsing starts; nothing happens when no handler was passed.
            _buttonApplyClick?.Invoke(sender, e);
        }

        public void ApplyValuesTo(FTComponent c)
        {
            // The target component is only checked here; Apply works on the component the control
            // was bound to by ID.
            if (c == null || c.GraphProps == null)
                return;
            _opcQualityControl.Apply();
        }
    }
}
