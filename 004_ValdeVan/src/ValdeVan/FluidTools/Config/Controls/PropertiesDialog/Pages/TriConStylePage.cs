#region using statements

using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using System;
using System.Collections.Generic;
using OptionsPageBuilder = ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;
using OptionsPage = ValdeVan.FluidTools.Config.Base.OptionsPage.OptionsPage;
using GalriVia;
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells;
using System.Drawing;
using CompCtrls;

#endregion

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    /// <summary>
    /// Page that lets the user pick the drawn style of a three-way connector and shows a preview;
    /// changes reach the component only while the page is not locked.
    /// </summary>
    public class TriConStylePage : OptionsPage
    {
        #region Constructor

        /// <summary>
        /// The cached Component
        /// </summary>
        private FTComponent CurrentComponent;

        /// <summary>
        /// Action to update the preview image...
        /// </summary>
        private readonly Action _updatePreview;

        /// <summary>
        /// Not allowed to update/push changes to the window; Is set to true
        /// while first opening
        /// </summary>
        private bool _isLocked;

        /// <summary>
        /// The tri connector style control.
        /// </summary>
        private TriConStyleControl _triConStyleControl;

        /// <summary>
        /// Factory method to create the page, if this component is a tri connector.
        /// </summary>
        /// <param name="pageStyles">The page styles.</param>
        /// <param name="idTriCon">The id of the currently selected tri connector.</param>
        /// <param name="component">The component.</param>
        /// <param name="circuit">The circuit.</param>
        /// <param name="updatePreview">Action to update the preview image.</param>
        /// <returns></returns>
        public static TriConStylePage Create(List<Base.OptionsPageBuilder.Style> pageStyles, long idTriCon, FTComponent component, FTCircuit circuit, Action updatePreview)
        {
            try
            {
                if (component == null) return null;
                // Only three-way connector components get this page; every other type, and any
                // exception, yields null.
                if (component.type == FTObject.ObjectType.COMP_TRICON)
                {
                    return new TriConStylePage(pageStyles, idTriCon, component, circuit, updatePreview);
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        protected TriConStylePage(List<Base.OptionsPageBuilder.Style> pageStyles, long idTriCon, 
            FTComponent component, FTCircuit circuit, Action updatePreview)
        : base("tri-con-style")
        {
            _updatePreview = updatePreview;

            DisplayName = "~LabelRepresentation";
            _translatePrefix = "dlg-tab-label-representation";

            CreatePageXml(pageStyles);
            // Runs after CreatePageXml so the cell exists before its control is built.
            SetupTriConControl(idTriCon, component, circuit);
        }

        private void CreatePageXml(List<Base.OptionsPageBuilder.Style> pageStyles)
        {
            var page = new Base.OptionsPageBuilder.Page(Ident)
            {
                DisplayName = DisplayName,
                _translatePrefix = _translatePrefix,
                Columns = 6
            };
            if (pageStyles != null)
                foreach (var style in pageStyles) page.AddStyle(style);

            // Add the Page Title.
            page.Body.Text = DisplayName;
            page.Body.Style.Ident = "header";

            var row = page.Body.AddRow();
            Cell cell = row.AddCustom("TriConStyle");
            cell.Style.BackColor = SystemColors.Control;
            cell.Style.Padding.All = 5;

            DataConnection = page.CreateXmlNode(false);
        }        

        #endregion

        #region Methods to create the page

        /// <summary>
        /// Method will be called by the XtraPageModule in order
        /// to provide a Control for an certain option cell.
        /// </summary>
        /// <param name="sender">The OptionCell requesting the control.</param>
        /// <param name="eventArgs">The ControlCreatedArgs.</param>
        public override void OptionCellCreated(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            base.OptionCellCreated(sender, eventArgs);

            var cell = sender as BrineVio.CustomCell;
            if (cell != null && cell.Ident == "TriConStyle")
            {
                cell.CellControl = _triConStyleControl;
                cell.LayoutChanged = true;
            }
        }

        #endregion

        #region Setup cotrols
        /// <summary>
        /// Setups the tri connector control.
        /// </summary>
        /// <param name="idTriCon">The tri connector id.</param>
        /// <param name="circ">The circ.</param>
        public void SetupTriConControl(long idTriCon, FTComponent component, FTCircuit circ)
        {
            CurrentComponent = component;

            try
            {
                // The lock stops the style control's callback from writing to the component while
                // it is being filled.
                _isLocked = true;

                FTComponent triCon = circ?.FindComponent(idTriCon);
                // An early return still reaches the reset of _isLocked below, since that line sits
                // outside the try.
                if (triCon == null) return;

                if (_triConStyleControl == null)
                {
                    _triConStyleControl = new TriConStyleControl
                    {
                        BackColor = SystemColors.Control
                    };
                    SharedResources.TranslateControls(_triConStyleControl);
                    // Any style change goes through PushValuesToObject, which ignores it while the
                    // page is locked.
                    _triConStyleControl._callBackDelegate = style => PushValuesToObject();
                }
                _triConStyleControl.style = triCon.GraphProps.style;
                _triConStyleControl._changesNotNeeded = false;

                bool electric = false;
                FTConnector[] connectors = triCon.GetAllConnectors();
                // Because of the unconditional break, only the first connector decides whether
                // labels and channels stay visible.
                foreach (var con in connectors)
                {
                    if (con.type == FTObject.SymbolType.Electric ||
                        con.type == FTObject.SymbolType.ElectricSinglePole)
                        electric = true;
                    break;
                }

                // Label and channel options stay visible only for electric or single-pole electric
                // connectors.
                if (!electric)
                {
                    _triConStyleControl._show_label = false;
                    _triConStyleControl._show_channel = false;
                }

                var connectorList = triCon.GetAllConnectors();
                var center = triCon.GraphProps.center; 
                Math.Round(center.X);
                center = triCon.GraphProps.center; 
                Math.Round(center.Y);

                try
                {
                    // All four flags are cleared first so that flags from an earlier call do not
                    // remain set.
                    _triConStyleControl.diagonal = _triConStyleControl.diagonalReverse = _triConStyleControl.pipeline = _triConStyleControl.undefined = false;
                    foreach (var connector in connectorList)
                    {
                        // Each connector's pointing angle sets at most one flag; other angle
                        // values set none.
                        int angle = connector.GetLineDirection();
                        if (angle == 4)
                            _triConStyleControl.diagonal = true;
                        else if (angle == 6)
                            _triConStyleControl.diagonalReverse = true;
                        else if (angle == 8)
                            _triConStyleControl.pipeline = true;
                        else if (angle == 2)
                            _triConStyleControl.undefined = true;
                    }
                }
                catch
                {
                    // If reading angles fails, every direction is treated as used so that no style
                    // option is hidden.
                    _triConStyleControl.diagonal = _triConStyleControl.diagonalReverse = _triConStyleControl.pipeline = _triConStyleControl.undefined = true;
                }

                _triConStyleControl.Setup();
            }
            catch (Exception)
            {
            }
            // Always unlocks, even after an exception in setup.
            _isLocked = false;
        }

        /// <summary>
        /// Applies the style values to.
        /// </summary>
        /// <param name="c">The c.</param>
        public void ApplyValuesTo(FTComponent c)
        {
            // Without graphic properties there is nothing to receive the style, so the call does
            // nothing.
            if (c == null || c.GraphProps == null) return;

            if (_triConStyleControl != null)
            {
                c.GraphProps.style = _triConStyleControl.style;
            }
        }

        /// <summary>
        /// Pushes the values to the object.
        /// </summary>
        private void PushValuesToObject()
        {
            // Ignores callbacks fired while the control is being set up.
            if (_isLocked) return;
            ApplyValuesTo(CurrentComponent);
            _updatePreview?.Invoke();
        }

        /// <summary>
        /// Gets the image of this TriConnector.
        /// <remarks>This is for use in the Legend Dialog.</remarks>
        /// </summary>
        /// <returns></returns>
        public Bitmap GetLegendImage() => GetImage();

        public Bitmap GetImage()
        {
            // Returns null if the control was never built, for example when the connector was not
            // found.
            return _triConStyleControl?.GetImageForDialog();
        }
        #endregion
    }
}
