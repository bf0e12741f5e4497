/*
 * Lets the user give a cylinder's external force either as one constant value or as
 * piecewise-linear force profiles over the stroke, one for extension and one for retraction.
 * SetupControl builds the profile control once and wires its canvas and edit events. It then loads
 * the stored profile strings, which hold position and force pairs in mm and base force units, into
 * two canvases in the component's current units. The handlers keep the position and force edit
 * controls, the selected bear point and both canvases in step. They rescale points when a unit
 * changes and use the _updating flag to ignore events they cause themselves. ApplyValuesTo writes
 * the mode, both profiles, the constant force and the units back into the component.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using System.Globalization;

using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;

using GalriVia;


namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    //! A page to modify different values of a cylinder including a force profile.
    public class CylinderForceProfilePage : OptionsPage
    {
        //! Creates a page to modify different values of a cylinder including a force profile.
        /*!
          \param component The cylinder component.
          \return The page to modify the cylinder.
        */
        public static CylinderForceProfilePage Create( List<Style> pageStyles, FTComponent component )
        {
            try
            {
                if( component == null )
                    return null;
            }
            catch( Exception )
            {
            }
            return null;
        }

        #region Constructor/Destructor

        /// <summary>
        /// Starts true, so value edits are ignored until SetupControl has finished.
        /// </summary>
        private bool _updating = true;
        //! Creates a page to modify different values of a cylinder including a force profile.
        protected CylinderForceProfilePage( List<Style> pageStyles, FTComponent component ) : base("force-profile")
        {
            DisplayName = "~CylinderForceProfile";
            _f5a33_ = "dlg-tab-cylinder-force-profile";
            // The layout only names a custom cell. The profile control built in SetupControl is
            // attached to that cell later, in OptionCellCreated.
            CreatePageXml(pageStyles);
            SetupControl(component);
        }
        #endregion Constructor/Destructor

        #region Create xml

        //! Creates the xml source of a page to modify different values of a cylinder including a force profile.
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

            // first row, it contains the force profile
            Row firstRow = page.Body.AddRow();
            firstRow.AddSpareHeight = 1;

            // "ForceProfile" must match the ident checked in OptionCellCreated, or the control is
            // never shown.
            Base.OptionsPageBuilder.Cells.CustomCell cells = firstRow._f5a74_( "ForceProfile" );
            cells.Style.ContentAlignment = ContentAlignment.TopLeft;
            cells.Style.Margin.Bottom = 30;

            // Create xml node:
            _f5a47_ = page.CreateXmlNode( false );
        }
        #endregion Create xml

        #region eventhandler for option creation

        //! Event handler that is called when an option cell is created.
        public override void OptionCellCreated( object sender, OptionsDataGridCellEventArgs eventArgs )
        {
            base.OptionCellCreated( sender, eventArgs );

            BrineVio.CustomCell cell = sender as BrineVio.CustomCell;
            if( cell == null || cell.Ident != "ForceProfile" )
                return;

            cell.CellControl = _forceProfileCtrl;
            // A control without a minimum size gets its current size less 20 in each direction, so
            // a 600x400 control may later shrink only to 580x380.
            if( cell.CellControl.MinimumSize.IsEmpty == true )
                cell.CellControl.MinimumSize = Size.Subtract(cell.CellControl.Size, new Size(20, 20));

            cell.FixedHeight = -1;
            cell.PreferredHeight = -1;
            cell.IsControlExternal = true;
        }
        #endregion eventhandler for option creation

        #region tree ctrl quick access
        // quick access to the force profile control
        private CompCtrls.CylinderForceProfileControl _forceProfileCtrl;
        #endregion tree ctrl quick access

        /// <summary>
        /// These are two separate clones of F_extern_const. The force edit control is bound to
        /// _constForceParameter in constant mode and to _profileForceParameter in profile mode, so
        /// editing a selected point's force does not change the constant value.
        /// </summary>
        private GalriVia.FTKB.KBClass.FTParameterReal _constForceParameter;
        private GalriVia.FTKB.KBClass.FTParameterReal _profileForceParameter;

        //! Sets up the controls of the page.
        public void SetupControl( FTComponent c )
        {
            try
            {
                // Control creation and event wiring happen only on the first call; the range and
                // point setup below runs on every call.
                if( _forceProfileCtrl == null )
                {
                    _forceProfileCtrl = new CompCtrls.CylinderForceProfileControl();

                    _forceProfileCtrl.forceProfileExtraction.canvas.ExternCalcY = GetForceProfileValue;
                    _forceProfileCtrl.forceProfileExtraction.canvas.EventBearPointGetSelection += canvas_EventBearPointGetSelection;
                    _forceProfileCtrl.forceProfileExtraction.canvas.EventBearPointLostSelection += canvas1_EventBearPointLostSelection;
                    _forceProfileCtrl.forceProfileExtraction.canvas.EventMouseMove += canvas_EventMouseMove;

                    // Both canvases compute Y values with GetForceProfileValue, which interpolates
                    // the points of whichever canvas is currently active.
                    _forceProfileCtrl.forceProfileRetraction.canvas.ExternCalcY += GetForceProfileValue;
                    _forceProfileCtrl.forceProfileRetraction.canvas.EventBearPointGetSelection += canvas_EventBearPointGetSelection;
                    _forceProfileCtrl.forceProfileRetraction.canvas.EventBearPointLostSelection += canvas1_EventBearPointLostSelection;
                    _forceProfileCtrl.forceProfileRetraction.canvas.EventMouseMove += canvas_EventMouseMove;

                    _forceProfileCtrl.physicalPosition.ValueChanged += unitValueEditCtrl_ValueChanged;
                    _forceProfileCtrl.physicalForce.ValueChanged += unitValueEditCtrl_ValueChanged;

                    _forceProfileCtrl.physicalPosition.UnitChanged += unitValueEditCtrlS_UnitChanged;
                    _forceProfileCtrl.physicalForce.UnitChanged += unitValueEditCtrlF_UnitChanged;

                    _forceProfileCtrl.radioButtonForceProfile.CheckedChanged += radioButtonForceProfile_CheckedChanged;
                    _forceProfileCtrl.checkBoxForceEquals.CheckedChanged += checkBoxReEqEx_CheckedChanged;

                    // Translate controls:
                    SharedResources.TranslateControls( _forceProfileCtrl );
                }

                // Both canvases get the same ranges. X runs from 0 to xMax in xStart's unit, and Y
                // lies between the two limits of F_extern_const in its own unit. The unit-change
                // handlers rely on both canvases sharing these values.
                _forceProfileCtrl.forceProfileExtraction._f11a_ = _forceProfileCtrl.forceProfileRetraction._f11a_ = 0;
                _forceProfileCtrl.forceProfileExtraction._f11b_ = _forceProfileCtrl.forceProfileRetraction._f11b_ = c._f34d1_._f1641_( "xMax" ).GetValue( c._f34d1_._f1641_( "xStart" ).unit.GetUnitString() );
                _forceProfileCtrl.forceProfileExtraction._f11c_ = _forceProfileCtrl.forceProfileRetraction._f11c_ = c._f34d1_._f1641_( "F_extern_const" )._f5a1c_(c._f34d1_._f1641_( "F_extern_const" ).unit.GetUnitString());
                _forceProfileCtrl.forceProfileExtraction._f11d_ = _forceProfileCtrl.forceProfileRetraction._f11d_ = c._f34d1_._f1641_( "F_extern_const" )._f5a1d_(c._f34d1_._f1641_("F_extern_const").unit.GetUnitString());
                _forceProfileCtrl.forceProfileExtraction.LinearZoomY = _forceProfileCtrl.forceProfileRetraction.LinearZoomY = false;
                _forceProfileCtrl.forceProfileExtraction.LogZoomRangeY = _forceProfileCtrl.forceProfileRetraction.LogZoomRangeY = 6;

                bool useForceConstOnly = c._f34d1_._f395d_( "use_F_const" );
                _constForceParameter = (GalriVia.FTKB.KBClass.FTParameterReal)c._f34d1_._f1641_("F_extern_const").Clone();
                _profileForceParameter = (GalriVia.FTKB.KBClass.FTParameterReal)c._f34d1_._f1641_("F_extern_const").Clone();

                double reExMin, reExMax;
                List<Canvas.BearPoint> rePointsExt = GetCylinderForceProfile( c, "F_var_ex", out reExMin, out reExMax );

                double reMin, reMax;
                List<Canvas.BearPoint> rePoints = GetCylinderForceProfile( c, "F_var_re", out reMin, out reMax );

                double F_extern_const = 0;
                c._f34d1_._f395e_( "F_extern_const", out F_extern_const );
                // If neither stored profile has at least two points, constant mode is forced even
                // when use_F_const is false.
                if( rePointsExt.Count < 2 && rePoints.Count < 2 )
                    useForceConstOnly = true;

                double xMax = 0;
                c._f34d1_._f395e_( "xMax", out xMax );
                // A profile with fewer than two parsed points gets a flat line at F_extern_const
                // added at positions 0 and xMax, so the canvas starts with at least one segment.
                if( rePointsExt.Count < 2 )
                {
                    rePointsExt.Add( new Canvas.BearPoint( 0, F_extern_const ) );
                    rePointsExt.Add( new Canvas.BearPoint( xMax, F_extern_const ) );
                }

                _forceProfileCtrl.forceProfileExtraction._f10c_( rePointsExt );
                // The visible Y section comes from the profile's own coarsened minimum and
                // maximum, not from the parameter limits set above.
                _forceProfileCtrl.forceProfileExtraction.SetSection( 0, _forceProfileCtrl.forceProfileExtraction._f11b_, reExMin, reExMax );

                if( rePoints.Count < 2 )
                {
                    rePoints.Add( new Canvas.BearPoint( 0, F_extern_const ) );
                    rePoints.Add( new Canvas.BearPoint( xMax, F_extern_const ) );
                }

                _forceProfileCtrl.forceProfileRetraction._f10c_( rePoints );
                _forceProfileCtrl.forceProfileRetraction.SetSection( 0, _forceProfileCtrl.forceProfileRetraction._f11b_, reMin, reMax );

                _forceProfileCtrl.tabControl.SelectedIndexChanged += profileSelector_SelectedIndexChanged;

                ActiveCanvasProvider.canvas.RefreshPanel();

                // Set values from component
                GalriVia.FTKB.KBClass.FTParameterReal xStart = (GalriVia.FTKB.KBClass.FTParameterReal)c._f34d1_._f1641_( "xStart" ).Clone();
                // The clone's maximum is capped at xMax before it is bound to the position editor.
                xStart.SetMaxValue( xMax );
                _forceProfileCtrl.physicalPosition.Parameter = xStart;
                _forceProfileCtrl.physicalForce.Parameter = useForceConstOnly ? _constForceParameter : _profileForceParameter;

                _forceProfileCtrl.radioButtonForceProfile.Checked = !useForceConstOnly;
                _forceProfileCtrl.radioButtonConstantForce.Checked = useForceConstOnly;

                _forceProfileCtrl.forceProfileExtraction.canvas._penLimit_1 = _forceProfileCtrl.forceProfileRetraction.canvas._penLimit_1 = GalriVia.SharedResources.GetPen(Color.Black, 1.0, LineStyle.STY_DOT);
                _forceProfileCtrl.forceProfileExtraction.canvas._penLimit_2 = _forceProfileCtrl.forceProfileRetraction.canvas._penLimit_2 = GalriVia.SharedResources.GetPen(Color.Black, 1.0);
                _forceProfileCtrl.forceProfileExtraction.canvas._penLimit_3 = _forceProfileCtrl.forceProfileRetraction.canvas._penLimit_3 = GalriVia.SharedResources.GetPen(Color.Black, 1.0, LineStyle.STY_DOT);

                // This is called directly so the enabled state and the bound force parameter match
                // the mode just set, whether or not setting Checked raised the event.
                radioButtonForceProfile_CheckedChanged( _forceProfileCtrl.radioButtonForceProfile, new EventArgs() );

                bool sameReProfile = false;
                // The profiles count as equal only if they have the same number of points and
                // every X and Y agrees within 1e-8. Checking the box then hides the retraction tab
                // through checkBoxReEqEx_CheckedChanged.
                if( rePointsExt.Count == rePoints.Count )
                {
                    sameReProfile = true;
                    for( int i=0; i < rePointsExt.Count; i++ )
                    {
                        if( Math.Abs(rePointsExt[i].X - rePoints[i].X) > 0.00000001
                         || Math.Abs(rePointsExt[i].Y - rePoints[i].Y) > 0.00000001 )
                        {
                            sameReProfile = false;
                            break;
                        }
                    }
                }
                _forceProfileCtrl.checkBoxForceEquals.Checked = 
                    sameReProfile;
            }
            catch( Exception )
            {
            }
            // This line is also reached after an exception in the setup above, so value edits are
            // accepted from here on.
            _updating = false;
        }

        //! Updates the component with the current values of the page.
        public void ApplyValuesTo( FTComponent c )
        {
            try
            {
                // Nothing is written when the control was never built or c is not a pneumatic or
                // hydraulic cylinder. An exception further down silently stops the remaining
                // writes.
                if( _forceProfileCtrl == null )
                    return;

                if( c.is_pneumatic_cylinder == false &&  c.is_hydraulic_cylinder == false )
                    return;

                // use_F_const is stored as the inverse of the profile radio button.
                c._f34d1_.SetParameterValue( "use_F_const", _forceProfileCtrl.radioButtonForceProfile.Checked == false );

                SetForceProfile( c, "F_var_ex", _forceProfileCtrl.forceProfileExtraction );
                // With the equal checkbox ticked, the extension canvas is written to both F_var_ex
                // and F_var_re, and the retraction canvas is ignored.
                if( _forceProfileCtrl.checkBoxForceEquals.Checked == true )
                    SetForceProfile( c, "F_var_re", _forceProfileCtrl.forceProfileExtraction );
                else
                    SetForceProfile( c, "F_var_re", _forceProfileCtrl.forceProfileRetraction );

                GalriVia.FTKB.KBClass.FTParameter F_extern_const = c._f34d1_._f1641_( "F_extern_const" );
                string forceUnit = _forceProfileCtrl.physicalForce.Parameter.unit.GetUnitString();
                // In constant mode the edited force value is stored in its unit. In profile mode
                // only the unit of F_extern_const is set.
                if( !_forceProfileCtrl.radioButtonForceProfile.Checked )
                    F_extern_const.SetValue( _forceProfileCtrl.physicalForce.Parameter.GetValue( forceUnit ), forceUnit );
                else
                    F_extern_const.unit.SetUnit( forceUnit );

                GalriVia.FTKB.KBClass.FTParameter xStart = c._f34d1_._f1641_( "xStart" );
                string xStartUnit = _forceProfileCtrl.physicalPosition.Parameter.unit.GetUnitString();
                // Only the unit chosen for xStart is written back; the value shown in the position
                // editor is not.
                xStart.unit.SetUnit( xStartUnit );
            }
            catch( Exception )
            {
            }
        }


        private CanvasProvider.CanvasProvider ActiveCanvasProvider
        {
            get 
            {
                // Before SetupControl has built the control this returns null; callers dereference
                // it inside try blocks.
                if( _forceProfileCtrl != null )
                    return _forceProfileCtrl.GetSelectedCanvasProvider();
                return null;
            }
        }

        /// <summary>
        /// Linear interpolation over the active canvas's points. For points (0,10) and (50,30) and
        /// x=25, the slope is 20/50=0.4 and the result is 10+0.4*25=20. An x at or left of the
        /// first point returns that point's Y, and an x beyond the last point returns the last Y.
        /// If an exception occurs, for example with no active provider, ok is false and 0 is
        /// returned.
        /// </summary>
        private double GetForceProfileValue( double x, out bool ok )
        {
            ok = true;
            try
            {
                Canvas.BearPoint prevPoint = new Canvas.BearPoint( 0, 0 );

                if( ActiveCanvasProvider.GetBearPoints().Length != 0 && x <= ActiveCanvasProvider.GetBearPoints()[ 0 ].X)
                    return ActiveCanvasProvider.GetBearPoints()[ 0 ].Y;

                foreach( Canvas.BearPoint point in ActiveCanvasProvider.GetBearPoints() )
                {
                    // Requiring a different X from the previous point skips duplicate positions,
                    // whose slope would divide by zero.
                    if( point.X >= x && point.X != prevPoint.X )
                    {
                        double m = ( point.Y - prevPoint.Y ) / ( point.X - prevPoint.X );
                        return prevPoint.Y + m * ( x - prevPoint.X );
                    }
                    prevPoint = point;
                }
                return prevPoint.Y;
            }
            catch( Exception )
            {
            }
            ok = false;
            return 0;
        }


        #region Event handler canvas

        private void canvas_EventBearPointGetSelection( object sender, Canvas.Canvas.OnGetBearPointEventArgs e )
        {
            UpdateSelectedBearPoint(sender);
        }

        private void UpdateSelectedBearPoint( object sender )
        { 
            try
            {
                Canvas.BearPoint[] selectedBearPoint = ((Canvas.Canvas)sender).GetSelectedBearPoints();

                // With exactly one point selected, _f902_ is set on both edit controls and they
                // show that point's X and Y. Any other selection clears _f902_.
                if( selectedBearPoint != null && selectedBearPoint.Length == 1 )
                {
                    if( _forceProfileCtrl != null )
                        _forceProfileCtrl.physicalPosition._f902_ = _forceProfileCtrl.physicalForce._f902_ = true;

                    if(_forceProfileCtrl != null)
                    { 
                        _forceProfileCtrl.physicalPosition.Update( selectedBearPoint[ 0 ].X, false );
                        _forceProfileCtrl.physicalForce.Update( selectedBearPoint[ 0 ].Y, false );
                    }
                }
                else
                {
                    if( _forceProfileCtrl != null )
                        _forceProfileCtrl.physicalPosition._f902_ = _forceProfileCtrl.physicalForce._f902_ = false;
                }
            }
            catch( Exception )
            {
            }
        }

        private void canvas_EventMouseMove( object sender, Canvas.Canvas.OnMouseMoveEventArgs e )
        {
            if( _forceProfileCtrl != null )
            {
                // Cursor coordinates are shown rounded to four decimals with invariant formatting;
                // for example, 12.345678 is shown as 12.3457.
                _forceProfileCtrl.textBoxPosition.Text = Math.Round( (decimal)e.PosXreal, 4 ).ToString( _f138_ );
                _forceProfileCtrl.textBoxForce.Text = Math.Round( (decimal)e.PosYreal, 4 ).ToString( _f138_ );
            }
        }

        private void canvas1_EventBearPointLostSelection( object sender, Canvas.Canvas.OnGetBearPointEventArgs e )
        {
            try
            {
                if( _forceProfileCtrl != null )
                    _forceProfileCtrl.physicalPosition._f902_ = _forceProfileCtrl.physicalForce._f902_ = false;
            }
            catch( Exception )
            {
            }
        }
        #endregion Event handler canvas


        #region Event handler comp ctrl

        private void profileSelector_SelectedIndexChanged( object sender, EventArgs e )
        {
            // The mode handler changes only the active provider's canvas and scroll controls.
            // Re-running it here applies the current mode to the tab just selected.
            radioButtonForceProfile_CheckedChanged(ActiveCanvasProvider, new EventArgs());
        }

        private void unitValueEditCtrl_ValueChanged( object sender, EventArgs e )
        {
            // The handler acts only in profile mode and outside self-caused updates. It copies the
            // edited position and force into the single selected point of the active canvas and
            // redraws. With no points or several points selected, nothing changes.
            if( _updating )
                return;

            try
            {
                if( _forceProfileCtrl != null && _forceProfileCtrl.radioButtonForceProfile.Checked )
                {
                    string xStartUnitted = _forceProfileCtrl.physicalPosition.Parameter.unit.GetUnitString();
                    double xStart = _forceProfileCtrl.physicalPosition.Parameter.GetValue( xStartUnitted );

                    string forceValueUnitted = _forceProfileCtrl.physicalForce.Parameter.unit.GetUnitString();
                    double forceValue = _forceProfileCtrl.physicalForce.Parameter.GetValue( forceValueUnitted );

                    Canvas.BearPoint[] selectedBearPoint = ActiveCanvasProvider.canvas.GetSelectedBearPoints();
                    if( selectedBearPoint != null && selectedBearPoint.Length == 1 )
                    {
                        selectedBearPoint[ 0 ].X = xStart;
                        selectedBearPoint[ 0 ].Y = forceValue;
                        ActiveCanvasProvider.canvas.RefreshPanel();
                    }
                }
            }
            catch( Exception )
            {
            }
        }

        private void unitValueEditCtrlS_UnitChanged( object sender, EventArgs e )
        {
            if( _updating )
                return;

            try
            {
                // Set during the rescale so events raised by the changes below are ignored.
                _updating = true;
                // fix canvas:
                if( _forceProfileCtrl != null )
                {
                    string newUnitS = _forceProfileCtrl.physicalPosition.Parameter.unit.GetUnitString();
                    double xMaxS = _forceProfileCtrl.physicalPosition.Parameter._f5a1d_( newUnitS );
                    // The ratio uses the active canvas's old upper X limit, so it must be taken
                    // before both limits are overwritten. Going from an xMax of 100 to an xMax of
                    // 0.1 in the new unit gives a scale of 0.001, so a point at 50 moves to 0.05.
                    // Both canvases are scaled by this ratio because SetupControl gave them the
                    // same limit.
                    double scale = xMaxS / ActiveCanvasProvider._f11b_;
                    _forceProfileCtrl.forceProfileExtraction._f11b_ = xMaxS;
                    _forceProfileCtrl.forceProfileExtraction.UpdateImageSections();
                    _forceProfileCtrl.forceProfileRetraction._f11b_ = xMaxS;
                    _forceProfileCtrl.forceProfileRetraction.UpdateImageSections();
                    foreach( Canvas.BearPoint point in _forceProfileCtrl.forceProfileExtraction.GetBearPoints() )
                        point.X *= scale;
                    foreach( Canvas.BearPoint point in _forceProfileCtrl.forceProfileRetraction.GetBearPoints() )
                        point.X *= scale;
                }
                ActiveCanvasProvider.canvas.RefreshPanel();
            }
            catch( Exception )
            {
            }
            _updating = false;
        }

        private void unitValueEditCtrlF_UnitChanged( object sender, EventArgs e )
        {
            if( _updating )
                return;

            try
            {
                _updating = true;
                // fix canvas:
                if( _forceProfileCtrl != null )
                {
                    string newUnitForce = _forceProfileCtrl.physicalForce.Parameter.unit.GetUnitString();
                    double renge0 = _forceProfileCtrl.physicalForce.Parameter._f5a1c_( newUnitForce );
                    double range1 = _forceProfileCtrl.physicalForce.Parameter._f5a1d_( newUnitForce );
                    // Only the upper limit drives the ratio; the lower limit is replaced directly.
                    // If the old upper limit was 5000 and the new one is 5, the scale is 0.001 and
                    // a point at 1200 becomes 1.2.
                    double scale = range1 / ActiveCanvasProvider._f11d_;
                    _forceProfileCtrl.forceProfileExtraction._f11c_ = renge0;
                    _forceProfileCtrl.forceProfileExtraction._f11d_ = range1;
                    _forceProfileCtrl.forceProfileExtraction.UpdateImageSections();
                    _forceProfileCtrl.forceProfileRetraction._f11c_ = renge0;
                    _forceProfileCtrl.forceProfileRetraction._f11d_ = range1;
                    _forceProfileCtrl.forceProfileRetraction.UpdateImageSections();
                    foreach( Canvas.BearPoint point in _forceProfileCtrl.forceProfileExtraction.GetBearPoints() )
                        point.Y *= scale;
                    foreach( Canvas.BearPoint point in _forceProfileCtrl.forceProfileRetraction.GetBearPoints() )
                        point.Y *= scale;
                }
                ActiveCanvasProvider.canvas.RefreshPanel();
            }
            catch( Exception )
            {
            }
            _updating = false;
        }

        private void checkBoxReEqEx_CheckedChanged( object sender, EventArgs e )
        {
            try
            {
                if( _forceProfileCtrl != null )
                    _forceProfileCtrl.RetractionTabVisible = !_forceProfileCtrl.checkBoxForceEquals.Checked;
            }
            catch( Exception )
            {
            }
        }

        private void radioButtonForceProfile_CheckedChanged( object sender, EventArgs e )
        {
            if( _forceProfileCtrl == null )
                return;

            try
            {
                // The radio button selects profile mode. The canvas, its scroll bars and track
                // bars, and the equal checkbox are enabled only in that mode.
                bool isForeProfile = _forceProfileCtrl.radioButtonForceProfile.Checked;
                ActiveCanvasProvider.canvas.Enabled = isForeProfile;
                ActiveCanvasProvider.HorizontalScrollBar.Enabled = ActiveCanvasProvider.TrackBarX.Enabled = isForeProfile;
                ActiveCanvasProvider.VerticalScrollBar.Enabled = ActiveCanvasProvider.TrackBarY.Enabled = isForeProfile;

                _forceProfileCtrl.checkBoxForceEquals.Enabled = isForeProfile;

                if( isForeProfile )
                {
                    // _updating stays true while the force editor is rebound to the profile copy
                    // and the selected point is shown again, so unitValueEditCtrl_ValueChanged
                    // does not write these values back into the point.
                    _updating = true;
                    try {
                        Canvas.BearPoint[] selectedBearPoint = ActiveCanvasProvider.canvas.GetSelectedBearPoints();
                        _forceProfileCtrl.physicalForce.Parameter = _profileForceParameter;
                        if( selectedBearPoint != null && selectedBearPoint.Length == 1 )
                        {
                            _forceProfileCtrl.physicalPosition._f902_ = _forceProfileCtrl.physicalForce._f902_ = true;
                            UpdateSelectedBearPoint(ActiveCanvasProvider.canvas);
                        }
                        else
                        {
                            _forceProfileCtrl.physicalPosition._f902_ = _forceProfileCtrl.physicalForce._f902_ = false;
                        }
                    } catch
                    { }
                    _updating = false;
                    return;
                }

                // switched to constant force
                _forceProfileCtrl.textBoxPosition.Text = _forceProfileCtrl.textBoxForce.Text = "";
                _forceProfileCtrl.physicalPosition.Enabled = false;
                _forceProfileCtrl.physicalForce._f902_ = true;
                _forceProfileCtrl.physicalForce.Parameter = _constForceParameter;
            }
            catch( Exception )
            {
            }
        }

        #endregion Event handler comp ctrl

        /// <summary>
        /// Parses a stored profile string such as "{0,500,100,800}" into points, converting
        /// positions from mm into xStart's unit and forces from the base unit into F_extern_const's
        /// unit. yMin and yMax return the coarsened, widened force range. An empty string or one
        /// with fewer than four entries yields an empty list.
        /// </summary>
        private List<Canvas.BearPoint> GetCylinderForceProfile( FTComponent c, string profileName, out double yMin, out double yMax )
        {
            yMin = 10000000000;
            yMax = -10000000000;

            List<Canvas.BearPoint> result = new List<Canvas.BearPoint>();
            try
            {
                string unit = c._f34d1_._f1641_( "F_extern_const" ).unit.GetUnitString();

                string sValues = c._f34d1_.GetStringParameter( profileName );
                if( !string.IsNullOrEmpty( sValues ) )
                {
                    string[] pairs = sValues.Trim("{}".ToCharArray()).Split( new char [] {','} );
                    if( pairs != null && pairs.Length > 3 )
                    {
                        string unitS = c._f34d1_._f1641_( "xStart" ).unit.GetUnitString();
                        // Entries are read in pairs, so an odd trailing entry is ignored, and a
                        // pair that fails to parse is skipped without stopping the loop.
                        for( int i = 0; i < pairs.Length/2; i++ )
                        {
                            double pos, force;
                            if( double.TryParse( pairs[ i * 2 ], System.Globalization.NumberStyles.Float, _f138_, out pos) &&
                                double.TryParse( pairs[ i * 2 + 1 ], System.Globalization.NumberStyles.Float, _f138_, out force) )
                            {
                                pos = FTConvert.UnitLengthFromMM(pos, FTConvert.GetFTUnitLength(unitS));
                                force = FTConvert.UnitForceFromBase(force, FTConvert.GetFTUnitForce(unit));

                                if( force < yMin )
                                    yMin = force;
                                if( force > yMax )
                                    yMax = force;

                                result.Add( new Canvas.BearPoint( pos, force ) );
                            }
                        }
                    }
                }

                // Coarsen yMin and yMax to multiples of 10
                yMin = (int)yMin / 10 * 10;
                yMax = (int)yMax / 10 * 10;

                // Make sure Canvas is not too small
                double force1000N = FTConvert.UnitForceFromBase(100, FTConvert.GetFTUnitForce(unit));
                // A range narrower than 100 base force units, converted into the current unit, is
                // widened by half that amount on each side. With base units, yMin=yMax=30 becomes
                // -20 to 80.
                if( ( yMax - yMin ) < force1000N )
                {
                    yMin = yMin - force1000N / 2;
                    yMax = yMax + force1000N / 2;
                }
            }
            catch( Exception )
            { }
            return result;
        }

        /// <summary>
        /// Serialises a canvas's points into "{pos,force,...}" in mm and base force units with
        /// invariant formatting, then stores the string as the named parameter. For points (10,50)
        /// and (80,60) with an upper X limit of 100 and units already mm and base, the result is
        /// "{0,50,10,50,80,60,100,60}".
        /// </summary>
        private void SetForceProfile( FTComponent c, string profileName, CanvasProvider.CanvasProvider canvasProvider )
        {
            string sValues = "{";

            try
            {
                Canvas.BearPoint[] points = canvasProvider.GetBearPoints();
                if( points != null && points.Length > 0 )
                {
                    List<Canvas.BearPoint> list = new List<Canvas.BearPoint>( points );
                    string xUnit = _forceProfileCtrl.physicalPosition.Parameter.unit.GetUnitString();
                    string forceUnit = _forceProfileCtrl.physicalForce.Parameter.unit.GetUnitString();

                    // A first point left of 0 is moved to 0. A first point right of 0 gets a point
                    // at 0 with the same force inserted before it, so the profile always starts at
                    // position 0.
                    if( list[ 0 ].X < 0 )
                        list[ 0 ].X = 0;
                    if( list[ 0 ].X > 0 )
                        list.Insert( 0, new Canvas.BearPoint( 0, list[ 0 ].Y ) );

                    int last = list.Count - 1;
                    // A profile ending before the canvas's upper X limit is extended flat to that
                    // limit with the last force.
                    if( list[ last ].X < canvasProvider._f11b_ )
                        list.Add( new Canvas.BearPoint( canvasProvider._f11b_, list[ last ].Y ) );

                    // A point whose converted position is within 1e-5 of the previous kept
                    // position is dropped. The start value -1000 ensures the first point is always
                    // kept.
                    double prev = -1000;
                    foreach( Canvas.BearPoint point in list )
                    {
                        double pos = FTConvert.UnitLengthToMM(point.X, FTConvert.GetFTUnitLength(xUnit));
                        if( Math.Abs( prev - pos ) < 0.00001 )
                            continue;
                        prev = pos;
                        double force = FTConvert.UnitForceToBase(point.Y, FTConvert.GetFTUnitForce(forceUnit));
                        sValues += pos.ToString( _f138_ ) + "," + force.ToString( _f138_ ) + ",";
                    }
                }
                else
                    sValues += "0, 0";
            }
            catch( Exception )
            {
            }

            // The trailing comma is removed before closing the brace. Even after an exception, the
            // partly built string is closed and written.
            sValues = sValues.TrimEnd(",".ToCharArray()) + "}";
            c._f34d1_.SetParameterValue( profileName, sValues );
        }

        /// <summary>
        /// Parsing and writing profile strings with the invariant format keeps '.' as the decimal
        /// separator, whatever the UI culture.
        /// </summary>
        public static System.Globalization.NumberFormatInfo _f138_ = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
    }
}
