/*
 * Builds an options page that hosts a cylinder configuration control for pneumatic or hydraulic
 * cylinder components. Create filters the component, and the constructor generates a page layout
 * with one custom cell and builds the control once. OptionCellCreated later places that control
 * into the cell whose ident matches. Changes reported by the control trigger the preview callback,
 * except while SetupCylinder is loading component data into it. ApplyValuesTo hands the target
 * component and circuit to the control, which writes the configuration back.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;
using ValdeVan.FluidTools.Config.Controls.Properties;
using GalriVia;
using ValdeVan.FluidTools.Config.Base;
using static GalriVia.FTKB.KBClass;


namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    //! The page to choose the configuration of a cylinder component.
    public class CylinderConfigurationPage : OptionsPage
    {
        //! Creates a page to choose the configuration of a cylinder component.
        /*!
          \param component A cylinder component.
          \return The page to choose the configuration of the cylinder component.
        */
        public static CylinderConfigurationPage Create( List<Style> pageStyles, FTComponent component, Action updatePreview )
        {
            // Exceptions during the checks are swallowed, so a caller gets null for a null
            // component, for a non-cylinder component and for any failure alike.
            try
            {
                if( component == null )
                    return null;
                if( component.is_pneumatic_cylinder == true ||  component.is_hydraulic_cylinder == true )
                    return new CylinderConfigurationPage( pageStyles, component, updatePreview );
            }
            catch( Exception )
            {
            }
            return null;
        }

        #region Constructor/Destructor

        private readonly FTComponent _component;
        private readonly Action _updatePreview;
        //! Creates a page to choose the configuration of a cylinder component.
        protected CylinderConfigurationPage( List<Style> pageStyles, FTComponent component, Action updatePreview
        ) : base( "cylinder-config" )
        {
            _component = component;
            // The preview callback may be null; configCtrl_ConfigChanged invokes it with a null
            // check.
            _updatePreview = updatePreview;

            DisplayName = "~TabConfigureCylinder";
            _f5a33_ = "dialog-comp-props-tab-conf-cylinder";
            // The layout only names a custom cell. The control built by SetupControl is attached
            // to that cell later, when the grid raises OptionCellCreated for it.
            CreatePageXml( pageStyles );
            SetupControl( component );
        }
        #endregion Constructor/Destructor

        #region Create xml
        //! Creates the xml source of a page to cylinders.
        private void CreatePageXml( List<Style> pageStyles )
        {
            Page page = new Page( Ident )
            {
                DisplayName = DisplayName,
                HelpLinkRef = _f5a33_,
                Columns = 6,
            };
            if( pageStyles != null )
            {
                foreach( Style scope in pageStyles )
                    page.AddStyle( scope );
            }

            // Represents the group with colored line above
            page.Body.Text = DisplayName;
            page.Body.Style.Ident = "header";

            Row firstRow = page.Body.AddRow();
            // This ident must equal the one tested in OptionCellCreated, otherwise the control is
            // never placed on the page.
            firstRow._f5a74_( "CylinderConfiguration" );

            // end the group
            _f5a47_ = page.CreateXmlNode( false );
        }

        #endregion Create xml

        public CompCtrls.CylinderConfigCtrl CylinderConfigControl { get; private set; }

        private void SetupControl( FTComponent c )
        {
            // The null check creates the control and subscribes to ConfigChanged only once, even
            // if SetupControl is called again.
            if( CylinderConfigControl == null )
            {
                CylinderConfigControl = new CompCtrls.CylinderConfigCtrl( c );
                CylinderConfigControl.ConfigChanged += configCtrl_ConfigChanged;

                // Translate controls:
                SharedResources.TranslateControls( CylinderConfigControl );
            }
        }

        #region eventhandler for option creation

        //! Event handler that is called when an option cell is created.
        public override void OptionCellCreated( object sender, OptionsDataGridCellEventArgs eventArgs )
        {
            base.OptionCellCreated( sender, eventArgs );

            BrineVio.CustomCell cell = sender as BrineVio.CustomCell;
            // Cells other than the configuration cell keep only the base class handling.
            if( cell == null || cell.Ident != "CylinderConfiguration" )
                return;

            cell.CellControl = CylinderConfigControl;
            cell.FixedHeight = -1;
            cell.IsControlExternal = true;
        }
        #endregion eventhandler for option creation

        /// <summary>
        /// True only while SetupCylinder runs, so ConfigChanged events raised by loading component
        /// data into the control do not refresh the preview.
        /// </summary>
        bool _updatingControl = false;

        private void configCtrl_ConfigChanged( object sender, EventArgs e )
        {
            if( _updatingControl )
                return;
            
            _updatePreview?.Invoke();
        }

        public void SetupCylinder( FTComponent c )
        {
            _updatingControl = true;
            CylinderConfigControl?.UpdateData( c );
            _updatingControl = false;
        }

        public void UpdateTrackBarPosition()
        {
        }

        public void ApplyValuesTo( FTComponent c, FTCircuit circ )
        {
            // Does nothing when the control was never created; otherwise the control assembles the
            // cylinder into c within circ.
            CylinderConfigControl ?.AssembleCylinder( c, circ );
        }
    }
}
