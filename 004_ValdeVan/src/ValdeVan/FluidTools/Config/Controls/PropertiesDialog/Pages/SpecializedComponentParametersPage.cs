#region using statements

using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using System;
using System.Collections.Generic;
using GalriVia;
using OptionsPageBuilder = ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;
using System.Windows.Forms;
using CompCtrls;
using System.Drawing;

#endregion

// the context the component properties dialog hands its pages (the main window's services)
using IComponentDialogContext = ValdeVan.FluidTools.Config.Controls.PropertiesDialog.ComponentPropertiesContext;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    /// <summary>
    /// Page that places one supplied editor control into a single cell under a header; the control
    /// is fixed at construction and never replaced.
    /// </summary>
    public class SpecializedComponentParametersPage : ParameterPageBase
    {
        #region Private member variables

        private readonly IComponentDialogContext _context;
        private readonly Action _updatePreview;
        private readonly Action<bool> _lockDialog;
        private readonly EventHandler _buttonApplyClick;
        private readonly Action _closeDialog;
        private readonly Control _mainControl;

        #endregion

        #region Constructor

        /// <summary>
        /// Factory method to create the page, if this component was chosen.
        /// </summary>
        /// <param name="pageStyles">The page styles.</param>
        /// <param name="component">The component.</param>
        /// <param name="circuit">The circuit.</param>
        /// <param name="project">The project.</param>
        /// <param name="context">The context.</param>
        /// <param name="updatePreview">Action to update the preview image.</param>
        /// <param name="buttonApplyClick">The button apply click.</param>
        /// <param name="closeDialog">The close dialog.</param>
        /// <param name="lockDialog">The lock dialog.</param>
        /// <returns></returns>
        public static SpecializedComponentParametersPage Create(List<Base.OptionsPageBuilder.Style> pageStyles,
            FTComponent component, FTCircuit circuit, FTProject project, IComponentDialogContext context,
            Action updatePreview, EventHandler buttonApplyClick, Action closeDialog, Action<bool> lockDialog)
        {
            try
            {
                if (component == null) return null;
            }
            catch (Exception)
            {
            }

            // Every path returns null, so callers must handle a missing page for any component,
            // including a null one.
            return null;
        }

        protected SpecializedComponentParametersPage(List<Base.OptionsPageBuilder.Style> pageStyles, 
            FTComponent component, FTCircuit circuit, FTProject project, 
            Control mainControl, string displayName, IComponentDialogContext context, 
            Action updatePreview, EventHandler buttonApplyClick, Action closeDialog, Action<bool> lockDialog)
        {
            _mainControl = mainControl;
            _context = context;
            _updatePreview = updatePreview;
            _buttonApplyClick = buttonApplyClick;
            _closeDialog = closeDialog;
            _lockDialog = lockDialog;

            // Ident is set before CreatePageXml, which builds the page under this name; reordering
            // would build it with an unset ident.
            Ident = "special-comp-props";
            DisplayName = displayName;
            _translatePrefix = "dlg-tab-comp-params";

            // The layout must exist before SetupControl runs, and the editor control itself is
            // attached later in OptionCellCreated.
            CreatePageXml(pageStyles);
            SetupControl(component, circuit, project);
        }

        private void CreatePageXml(List<Base.OptionsPageBuilder.Style> pageStyles)
        {
            var page = new Base.OptionsPageBuilder.Page(Ident)
            {
                DisplayName = DisplayName,
                _translatePrefix = _translatePrefix,
                Columns = 6
            };

            if(pageStyles != null) foreach (var style in pageStyles) page.AddStyle(style);

            // Add the component name as title.
            page.Body.Text = DisplayName;
            page.Body.Style.Ident = "header";

            var row = page.Body.AddRow();
            // A margin factor of 1.0 keeps the row's spacing at the page's base margin.
            row.MarginFactor = 1.0;

            // Add a cell for the object editor
            var dialog = row.AddCustom("MainControl");
            dialog.Style.ContentAlignment = ContentAlignment.TopLeft;
            dialog.Style.Margin.Bottom = 30;

            // DataConnection holds the built layout; cells defined after this call would not
            // appear.
            DataConnection = page.CreateXmlNode(false);
        }

        #endregion

        #region OptionsPage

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
            if (cell != null && cell.Ident == "MainControl")
            {
                // The same control instance is reused each time the cell is created, so it must
                // not be disposed between uses.
                cell.CellControl = _mainControl;

                // Make sure the cell in the page has minimum size, otherwise it'll be too small
                if (cell.CellControl.MinimumSize.IsEmpty)
                    cell.CellControl.MinimumSize = Size.Subtract(cell.CellControl.Size, new Size(20, 20));

                // Enforce calculation of width and height of cell based on cell size and cell content
                cell.PreferredWidth = -1;
                // A value of -1 lets the cell size itself from its content instead of a fixed
                // width or height.
                cell.PreferredHeight = -1;
                // Marks the cell for relayout so the new control and size take effect.
                cell.LayoutChanged = true;
            }
        }

        #endregion
        
        #region Setuo cotrols
        /// <summary>
        /// Setups the control.
        /// </summary>
        /// <param name="comp">The comp.</param>
        /// <param name="circ">The circ.</param>
        /// <param name="prj">The prj.</param>
        public void SetupControl(FTComponent comp, FTCircuit circ, FTProject prj)
        {
            // Only the component is kept; circuit and project are accepted but not stored.
            CurrentComponent = comp;
        }


        /// <summary>
        /// Applies the values to.
        /// </summary>
        /// <param name="c">The c.</param>
        public override void ApplyValuesTo(FTComponent c)
        {
        }
        #endregion
    }
}
