using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using System;
using System.Xml;
using System.Security.Policy;
using System.Windows.Forms;

using GalriVia;
using static GalriVia.FTKB;
using static GalriVia.FTKB.KBClass;

using ValdeVan.FluidTools.Config.Base;
using ValdeVan.FluidTools.Config.Base.OptionsPage;


namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    //! A basis class for pages with parameters.
    public abstract partial class ParameterPageBase 
        : OptionsDataMixin, IOptionsDataGridCellEvents, IOptionsPageVisibility
    {
        //! Ident
        public string Ident { get; protected set; }
        //! Display name
        public string DisplayName { get; set; }
        //! Page ident
        public string _f5a33_ { get; set; }
        //! True if the page is visible.
        public bool Visible { get; set; }

        //! The xml token of the page.
        public XmlNode _f5a47_ { get; set; }

        #region IOptionsPageEventHandling
        //! Event handler that is called after an option value was changed.
        public virtual void AfterOptionValueChanged( object sender, OptionsDataGridCellEventArgs eventArgs )
        { }
        //! Event handler that is called before an option value was changed.
        public virtual void OnBeforeOptionValueChanged( object sender, OptionsDataGridCellEventArgs eventArgs )
        { }
        //! Event handler that is called after an option cell was created.
        public virtual void OptionCellCreated( object sender, OptionsDataGridCellEventArgs eventArgs )
        {
            // Failures while decorating a cell are swallowed so one cell cannot stop page
            // creation.
            try
            {
                BrineVio.ButtonCell cell = sender as BrineVio.ButtonCell;
                // Any option whose ident ends in "Controller" gets the controller icon.
                if( cell != null && eventArgs.Ident.EndsWith("Controller") == true )
                    cell.CellControl.Image = Properties.Resources.controller;

                ColorOptionCell selectLinePage = sender as ColorOptionCell;
                if( selectLinePage != null )
                    selectLinePage.CellControl._f2bd1_ = new LineCtrls.ActivateCallBackDelegate( _lockDialogCallback.Invoke );
                    
            }
            catch( Exception )
            {
            }
        }
        //! Event handler that is called after an option was clicked.
        public virtual void OptionClicked( object sender, OptionsDataGridCellEventArgs eventArgs )
        { }
        #endregion IOptionsPageEventHandling

        /// <summary>
        /// Default display flags for parameter grids; derived pages may change them before building
        /// cells.
        /// </summary>
        protected ParameterDisplayFlags _parameterDisplayConfig = 
            ParameterDisplayFlags.ValueRangeToolTipMinMax |
            ParameterDisplayFlags.ShowDisplayParameterColumn |
            ParameterDisplayFlags._f3d47_ |
            ParameterDisplayFlags._f3d48_ |
            ParameterDisplayFlags._f3d49_;

        protected FTComponent _component;

        protected ParameterPageBase() { }

        //! Updates the component with the current values of the page.
        /*!
          \param c Updated component.
        */
        public virtual void ApplyValuesTo( FTComponent c )
        { }

        protected FTKB    _ftkb;
        protected Action<bool> _lockDialogCallback;
    }
}
