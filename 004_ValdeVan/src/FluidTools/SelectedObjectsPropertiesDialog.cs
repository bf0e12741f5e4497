using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

namespace FluidTools
{
	/// <summary>
	/// Eigenschaften der ausgewählten Objekte:
	/// - Komponenten
	/// - Linien
	/// - Bitmaps, Grafikelemente, Text
	/// </summary>
	public class SelectedObjectsPropertiesDialog : System.Windows.Forms.Form
	{
		private MainFrame mainFrame;
		private GalriVia.FTCircuit circ;
		private GalriVia.FTProject prj;
		private System.ComponentModel.IContainer components;
		private GalriVia.FTObject[] objs = null;
		private Button buttonReset;
		/// <summary>
		/// Parsing and formatting use invariant en-US numbers, so the stored text is the same on
		/// every system locale.
		/// </summary>
		public static NumberFormatInfo _f138_ = new CultureInfo( "en-US", false ).NumberFormat;
		private Label labelDegrees;
		private LineCtrls.ColorControl colorControlLine;
		private LineCtrls._c2a9_ lineWidthControl;
		private Label labelLineWidth;
		private TextBox textBoxArcEnd;
		private LineCtrls._c2a7_ startCapControl;
		private TextBox textBoxArcStart;
		private Label labelArcEnd;
		private GroupBox groupBoxArc;
		private Label labelArcStart;
		private LineCtrls.LineStyleControl lineStyleControl;
		private LineCtrls._c2a7_ endCapControl;
		public Button ButtonCancel;
		private Label labelEndCap;
		private Label labelStartCap;
		public Button ButtonOK;
		private GroupBox groupBoxImageLocation;
		private RadioButton radioButtonForeground;
		private RadioButton radioButtonBackground;
		private CheckBox checkBoxFillColor;
		private Label labelLineStyle;
		private TextBox textBoxRotation;
		private Label labelScaleY;
		private GroupBox groupBoxScale;
		private Label labelScaleX;
		private TextBox textBoxScaleX;
		private TextBox textBoxScaleY;
		private CheckBox checkBoxLineColor;
		private Label labelRotation;
		private Font font = null;
		private Button buttonFont;
		private CheckBox checkBoxPartsLists;
		public FontDialog systemFontDialog;
		private CheckBox checkBoxFrameText;
		public Button buttonHelp;
		private ComboBox comboBoxLayer;
		private Label label3;
		private bool error = false;
		private TabControl tabControl;
		private TabPage tabPageDrawing;
		private TabPage tabPageRepresentation;
		private CompCtrls._c59_ representationControl;
		private TabPage tabPageContact;
		private LabelCtrl._c2a6_ contactControl;
		private TabPage tabPageTerminal;
		private GroupBox groupBoxDirection;
		private CheckBox checkBoxDirectionArrow;
		private RadioButton radioButtonIntExt;
		private RadioButton radioButtonExtInt;
		private RadioButton radioButtonReverse;
		private GroupBox groupBox1;
		private CheckBox checkBoxStripObjectId;
		private ComboBox comboBoxTerminalStrip;
		private CheckBox checkBoxTargetDescription;
		private Button buttonStripProperties;
		private Button buttonNewStrip;
		private CheckBox checkBoxObjectId;
		private CheckBox checkBoxTubeLists;
		private CheckBox checkBoxWiringLists;
		private LineCtrls.ColorControl colorControlFill;
		private CheckBox checkBoxHatching;
		private GroupBox groupBoxLineColor;
		private GroupBox groupBoxFillColor;
		private GroupBox groupBoxHatching;
		private FTHatchingControl.HatchingControl hatchingControl;
		private GroupBox groupBoxFillMode;
		private RadioButton radioButtonSector;
		private RadioButton radioButtonPie;
		private bool selectRepresentationTab = false;
		private bool selectTerminalTab = false;
		private bool selectContactTab = false;
		private bool selectDrawingTab = false;
		private long terminalStripId = -1;
		private List<TabPage> removedPages = new List<TabPage>();
		private TabPage tabPageIdent;
		private DsgnCtrl.DetailedDesignationControl designationControl;

		/// <summary>
		/// Keeps each removed page once in removedPages so it can be disposed when the form closes.
		/// </summary>
		private void HideTabPage( TabPage page )
		{
			if ( tabControl.TabPages.Contains( page ) )
			{
				tabControl.TabPages.Remove( page );
				if ( !removedPages.Contains( page ) )
					removedPages.Add( page );
			}
		}
		public SelectedObjectsPropertiesDialog( MainFrame parent_wnd, GalriVia.FTCircuit ref_circ, GalriVia.FTObject[] objects )
		{			
			InitializeComponent();

			GalriVia.SharedResources.TranslateControls( this );
			GalriVia.SharedResources.ReplaceHelpButton( this, buttonHelp, new CancelEventHandler( buttonHelp_HelpRequested ) );

			lineWidthControl._f4d04_ = GalriVia.SharedResources.thickness_list();

			mainFrame = parent_wnd;
			circ = ref_circ;
			prj = mainFrame._f1456_( circ );
			objs = objects;
		}

		private void PopulateLayerList()
		{
			comboBoxLayer.SuspendLayout();
			try
			{
				comboBoxLayer.Items.Clear();
				// Layer 0 is never offered; missing entries for 1 to 255 are created here so the
				// description read never meets a null.
				for( int k = 1; k < 256; k++ )
				{
					if( circ.DrawingLayers.Layers[k] == null )
						circ.DrawingLayers.Layers[k] = new GalriVia.FTCircuit.DrawingLayer();
					string desc = circ.DrawingLayers.Layers[k].description != null ? circ.DrawingLayers.Layers[k].description : "";
					comboBoxLayer.Items.Add( k.ToString() + " " + desc );
				}
			}catch{}
			comboBoxLayer.ResumeLayout();
		}

		private bool SetupContactControl()
		{
			try
			{
				contactControl._f4ccf_ = new LabelCtrl.OpenCompPropsDelegate( mainFrame.OpenCompPropsDlg );
				contactControl._f4cd0_ = new LabelCtrl.SetCircuitViewCallBackDelegate( mainFrame.ShowCircuit );
				contactControl.ButtonApply_Click = new LabelCtrl.ButtonApply_ClickDelegate( buttonOK_Click );
				contactControl.DirectApply = false; //no direct Apply
				GalriVia.FTComponent tmp_comp = null;
				GalriVia.FTConnector tmp_conn = null;				
				// Becomes false as soon as one later connector has a different designation; the
				// clone's designation is then set to null so the control shows no common value.
				bool conns_equal = true; //all selected connectors look for the same designation content
				#region copy the first selected component with an electric connector
				foreach( GalriVia.FTObject obj in objs )
				{
					if( obj is GalriVia.FTComponent )
					{
						GalriVia.FTComponent comp = (GalriVia.FTComponent)obj;
						if( !comp._f3965_ ) continue;
						GalriVia.FTConnector conn = comp.GetVirtualConnector();
						if( conn == null || conn._f3a98_ == null || !conn._f3a98_._f3a79_ ) continue;
						if( tmp_comp == null )
						{
							// The control edits a clone, so the circuit is not touched until OK
							// applies the contact data to each component.
							tmp_comp = comp.Clone( false, false, false );
							GalriVia.FTConnector tempConn = tmp_comp.GetVirtualConnector();
							if( tempConn != null && tempConn._f3a98_ != null && tempConn._f3a98_._f3a79_ ) 
								tmp_conn = tempConn;
						}
						else if( conn.designation != tmp_conn.designation )
							conns_equal = false;
					}
				}
				#endregion
				if( tmp_comp != null && tmp_conn != null )
				{
					if( !conns_equal ) tmp_conn.designation = null;
					contactControl._f4cca_ = 0L;
					contactControl.prj = mainFrame._f1456_( circ );
					contactControl.circ = circ;
					contactControl._f23d_ = tmp_conn.component.ID;
					contactControl._f2780_ = mainFrame._f401_;
					contactControl.Visible = true;
					contactControl._f4cd6_( tmp_conn, null );
					return true;
				}
			}
			catch{}
			return false;
		}

		private void FillTerminalStripList( string designation )
		{
			comboBoxTerminalStrip.SuspendLayout(); 
			comboBoxTerminalStrip.Items.Clear();
			List<string> desglist = new List<string>(); 
			int idx = GalriVia.FTCircuit.GetTerminalStripDesignations( prj, circ, designation, -1L, desglist );
			foreach( string s in desglist ) 
				comboBoxTerminalStrip.Items.Add( s );
			if( idx >= 0 ) 
				comboBoxTerminalStrip.SelectedIndex = idx;
			else comboBoxTerminalStrip.Text = designation;
			comboBoxTerminalStrip.ResumeLayout();
			if( comboBoxTerminalStrip.SelectedIndex < 0 ) buttonStripProperties.Enabled = false;
		}

		private void Form_Load( object sender, System.EventArgs e )
		{
			double scale_x = 1.0;
			bool x_scale_set = false;
			double scale_y = 1.0;
			bool y_scale_set = false;
			double rotation = 0.0;
			bool rotation_set = false;
			bool visible = true;
			bool visible_set = false;
			bool inTubeLists = true;
			bool inTubeSet = false;
			bool inWiringLists = true;
			bool inWiringSet = false;
			bool add_names = true;
			bool add_names_set = false;
			bool text_frame = false;
			bool text_frame_set = false;
			double arc_start = 0.0;
			bool arc_start_set = false;
			double arc_stop = 0.0;
			bool arc_stop_set = false;
			GalriVia.LineStyle line_style = GalriVia.LineStyle.STY_STDLINE;
			bool line_style_set = false;
			GalriVia.LineEndCap start_cap = GalriVia.LineEndCap.CAP_NONE;
			bool start_cap_set = false;
			GalriVia.LineEndCap end_cap = GalriVia.LineEndCap.CAP_NONE;
			bool end_cap_set = false;
			Color obj_color = Color.Black;
			bool objclr_flag = false;
			Color fill_color = Color.Transparent;
			bool fillclr_flag = false;
			bool sector_fill = false;
			bool sector_fill_set = false;
			double line_thickness = GalriVia.SharedResources.default_line_width;
			bool line_thickness_set = false;
			bool use_fill = false;
			bool use_fill_set = false;
			int line_layer = -1;
			bool line_layer_set = false;
			GalriVia.FTComponent.ComponentGraphics.ZLocation img_location = GalriVia.FTComponent.ComponentGraphics.ZLocation.Symbols;
			bool img_loc_set = false;
			font = null;
			bool font_set = false;
			// The translated text uses "#" as a placeholder for the arrow glyph.
			radioButtonReverse.Text = radioButtonReverse.Text.Replace( "#", "<-->" );
			int angle_direction_switch = 0;
			bool angle_direction_switch_set = false;
			bool dirarrow = false;
			bool dirarrow_set = false;
			bool show_object_id = false;
			bool show_object_id_set = false;
			bool show_target_desc = false;
			bool show_target_desc_set = false;
			string terminal_string = "";
			bool termstr_set = false;
			GalriVia.FTComponent.ComponentGraphics.LayerInfo.HatchFillOptions hatching = new GalriVia.FTComponent.ComponentGraphics.LayerInfo.HatchFillOptions();
			bool hatching_set = false;
			GalriVia.FTComponent.ComponentGraphics.TriConStyle tricon_style = GalriVia.FTComponent.ComponentGraphics.TriConStyle.Normal;
			bool tricon_style_set = false;
			int connector_areas = 0, 
				conns = 0, 
				precon_areas = 0,
				terminals = 0, 
				objs_setup_count = 0;
			GalriVia.FTComponent.DesignatingSystem designation_system = GalriVia.FTComponent.DesignatingSystem.None;
			bool designation_system_set = false;

			if( GalriVia.SharedResources._f3369_( GalriVia.SharedResources._f3363_.DetailedDesignation ) )
			{
				designationControl.Setup( new GalriVia.FTComponent.DetailedDesignation(), "", -1, circ, prj, null, new TextBox(), new TextBox(), mainFrame._f401_, null, null, !( Control.ModifierKeys == Keys.Shift ), null );
				designationControl.set_as_toggle_only();
			}
			bool gotdesgentry = false;
			bool affixes_set = false;
			string txt_prefix = "\0";
			string txt_postfix = "\0";
			bool doNumber = false;
			bool doNumber_set = false;
			bool doPrefix = false;
			bool doPrefix_set = false;
			// The second number and prefix pairs follow the same first-value or indeterminate
			// pattern as the first pair.
			bool doNumber2 = false;
			bool doNumber2_set = false;
			bool doPrefix2 = false;
			bool doPrefix2_set = false;

			string bmk = "";
			string ident = "";
			string loc = "";
			int comps = 0;
			int readers = 0;

			PopulateLayerList();

			// Button images are scaled up to the button height when they are more than 2 pixels
			// shorter than the button.
			if( radioButtonPie.Image != null && radioButtonPie.Height - 2 > radioButtonPie.Image.Height )
				radioButtonPie.Image = new Bitmap( radioButtonPie.Image, radioButtonPie.Height, radioButtonPie.Height );
			if( radioButtonSector.Image != null && radioButtonSector.Height - 2 > radioButtonSector.Image.Height )
				radioButtonSector.Image = new Bitmap( radioButtonSector.Image, radioButtonSector.Height, radioButtonSector.Height );

			representationControl._fffd_ = representationControl.le = representationControl._f8d1_ = representationControl._f2645_ = true;

			// For each property the first object fixes the shown value and the *_set flag; a later
			// object that differs turns the control indeterminate, blank or a NO_VALUE marker,
			// which the OK handler treats as "leave unchanged".
			foreach( GalriVia.FTObject o in objs )
			{
				#region if ( o is GalriVia.FTComponent )
				if( o is GalriVia.FTComponent )
				{
					comps++;
					GalriVia.FTComponent c = (GalriVia.FTComponent)o;
					if( !line_layer_set )
					{
						line_layer = c.GraphProps.layer;
						// The combo lists layers 1 to 255 at indices 0 to 254, so the layer is
						// shifted down by one; the OK handler adds it back.
						comboBoxLayer.SelectedIndex = line_layer - 1;
						line_layer_set = true;
					}
					else if( line_layer != c.GraphProps.layer )
						comboBoxLayer.SelectedIndex = -1;
					if( !x_scale_set )
					{
						textBoxScaleX.Text = String.Format( _f138_, "{0:G}", scale_x = c.GraphProps._f247_ );
						x_scale_set = true;
					}
					else if( !GalriVia.FTCompare._f3bf1_( scale_x, c.GraphProps._f247_ ) )
						textBoxScaleX.Text = "";
					if( !y_scale_set )
					{
						textBoxScaleY.Text = String.Format( _f138_, "{0:G}", scale_y = c.GraphProps._f248_ );
						y_scale_set = true;
					}
					else if( !GalriVia.FTCompare._f3bf1_( scale_y, c.GraphProps._f248_ ) )
						textBoxScaleY.Text = "";
					if( !rotation_set )
					{
						textBoxRotation.Text = String.Format( _f138_, "{0:G}", rotation = c.GraphProps.rotation );
						rotation_set = true;
					}
					else if( !GalriVia.FTCompare._f3bf1_( rotation, c.GraphProps.rotation ) )
						textBoxRotation.Text = "";

					if( c.ClassType != GalriVia.FTObject.ObjectType._e166_ || c._f3993_ )
						if( !c.is_move_packed && c.ClassType != GalriVia.FTObject.ObjectType._ec8_ && c.ClassType != GalriVia.FTObject.ObjectType._e16d_ && c.ClassType != GalriVia.FTObject.ObjectType._e165_ && !c._f35c2_ )
						{
							if ( !visible_set )
							{
								checkBoxPartsLists.Checked = visible = c._f127b_;
								visible_set = true;
							}
							else if ( visible != c._f127b_ )
								checkBoxPartsLists.CheckState = CheckState.Indeterminate;
						}
					if( c.ClassType != GalriVia.FTObject.ObjectType._e166_ && c.ClassType != GalriVia.FTObject.ObjectType._ec8_ && c.ClassType != GalriVia.FTObject.ObjectType._e16d_ && c.ClassType != GalriVia.FTObject.ObjectType._e165_ && !c._f35c2_ )
					{
						// Objects whose designation starts with "?" count only if their label is
						// already visible.
						if( !( c.designation.StartsWith( "?" ) && !( c._f34ef_ != null && c._f34ef_.GraphProps.visible ) ) )
						{
							GalriVia.FTComponent lbl = c._f34ef_;
							bool label_set = lbl != null && lbl.GraphProps.visible && circ.FindComponent( lbl.ID ) != null;
							// A single-line text box that holds exactly the designation plus the
							// suffix constant also counts as a shown label when no separate label
							// is visible.
							if( !label_set && c.attached_object == null && ( c.GraphProps.text_box != null ) && ( c.GraphProps.text_box.IsLinkedText ) && ( c.GraphProps.text_box.LinkNames != null ) && ( c.GraphProps.text_box.LinkNames.Length == 1 ) && ( c.GraphProps.text_box.LinkNames[ 0 ].Equals( c.designation + GalriVia.FTConst.DotObjectID ) ) )
								label_set = true;
							if ( !add_names_set )
							{
								checkBoxObjectId.Checked = add_names = label_set;
								add_names_set = true;
							}
							else if ( add_names != label_set )
								checkBoxObjectId.CheckState = CheckState.Indeterminate;
						}
					}
                    if ( !objclr_flag )
					{
						if( c.ClassType == GalriVia.FTObject.ObjectType._e167_ || c.ClassType == GalriVia.FTObject.ObjectType._e169_ || c.ClassType == GalriVia.FTObject.ObjectType._e168_ )
						{
							GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] shapes = c.GraphProps.Layers[0]._f37e1_;
							if( shapes != null && c.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1 )																
								colorControlLine.color = obj_color = shapes[ 0 ]._f334b_;							
						}
						else
							colorControlLine.color = obj_color = c.GraphProps.color;
						checkBoxLineColor.Checked = !GalriVia.FTCompare.AreColorsSame( obj_color, Color.Transparent );
						objclr_flag = true;
					}
					else if ( c.ClassType == GalriVia.FTObject.ObjectType._e167_ || c.ClassType == GalriVia.FTObject.ObjectType._e169_ || c.ClassType == GalriVia.FTObject.ObjectType._e168_ )
					{
						GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] shapes = c.GraphProps.Layers[0]._f37e1_;
						if ( shapes != null && c.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1 && !GalriVia.FTCompare.AreColorsSame( shapes[ 0 ]._f334b_, obj_color ) )
						{
							colorControlLine.color = Color.Black;
							checkBoxLineColor.CheckState = CheckState.Indeterminate;
						}
					}
					else if ( !GalriVia.FTCompare.AreColorsSame( c.GraphProps.color, obj_color ) )
					{
						colorControlLine.color = Color.Black;
						checkBoxLineColor.CheckState = CheckState.Indeterminate;
					}
					if( c.ClassType == GalriVia.FTObject.ObjectType._e167_ || c.ClassType == GalriVia.FTObject.ObjectType._e169_ || c.ClassType == GalriVia.FTObject.ObjectType._e168_ )
					{
						GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] shapes = c.GraphProps.Layers[0]._f37e1_;
						if( shapes != null && c.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1 )
						{
							if( !fillclr_flag )
							{
								colorControlFill.color = fill_color = shapes[0]._f2e82_;
								checkBoxFillColor.Checked = !GalriVia.FTCompare.AreColorsSame( fill_color, Color.Transparent );
								fillclr_flag = true;
							}
							else if ( !GalriVia.FTCompare.AreColorsSame( shapes[ 0 ]._f2e82_, fill_color ) )
							{
								colorControlFill.color = Color.Transparent;
								checkBoxFillColor.CheckState = CheckState.Indeterminate;
							}
						}
					}
					if( c.ClassType == GalriVia.FTObject.ObjectType._e169_ )
					{
						GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] shapes = c.GraphProps.Layers[0]._f37e1_;
						if( shapes != null && c.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1 )
						{
							if( !sector_fill_set )
							{
								radioButtonSector.Checked = sector_fill = shapes[ 0 ]._f36d6_;
								radioButtonPie.Checked = !radioButtonSector.Checked;
								sector_fill_set = true;
							}
							else if ( sector_fill != shapes[ 0 ]._f36d6_ )
								radioButtonSector.Checked = radioButtonPie.Checked = false;
						}
					}
					if( c.ClassType == GalriVia.FTObject.ObjectType._e167_ || c.ClassType == GalriVia.FTObject.ObjectType._e169_ || c.ClassType == GalriVia.FTObject.ObjectType._e168_ )
					{
						GalriVia.FTComponent.ComponentGraphics.LayerInfo first_layer = c.GraphProps.Layers[0];
						if ( first_layer != null )
						{
							if( !hatching_set )
							{
								hatching = first_layer.Hatching;
								if( first_layer.Hatching != null ) 
								{
									hatchingControl.HatchingSettings = first_layer.Hatching.CreateHatchingParameters( circ.basic_unit ); 
									checkBoxHatching.Checked = true;
								}
								hatching_set = true;
							}
							else if ( !GalriVia.FTCompare.FillPatternsEqual( first_layer.Hatching, hatching ) )
							{
								hatchingControl.HatchingSettings = new GalriVia.HatchingParameters();
								checkBoxHatching.CheckState = CheckState.Indeterminate;
							}
						}
					}
					if ( GalriVia.SharedResources._f3369_( GalriVia.SharedResources._f3363_.DetailedDesignation ) )
						if( c.attached_object == null && ( !c.is_named_root_obj ) && ( !c.is_move_packed ) && c.GraphProps.visible )
						{
							objs_setup_count++;

							GalriVia.FTComponent.DesignatingSystem c_designating_system = c._f34d7_.designating_system;
							if( !designation_system_set )
							{
								designation_system = c_designating_system;

								if( c._f34d7_._f39ce_ ) designationControl.DesignatingSystem = c_designating_system;
								else designationControl.DesignatingSystem = GalriVia.FTComponent.DesignatingSystem.None;
							
								designation_system_set = true;
							}
							else if ( designation_system != c_designating_system )
								designationControl.Indeterminate = true;

							//now the content
							if( !affixes_set )
							{
								// Both affixes equal to "\0" is the marker that sets the checkbox;
								// otherwise the actual prefix and postfix fill the text boxes.
								gotdesgentry = c._f34d7_.PrefixText == "\0" && c._f34d7_._f39ca_ == "\0";

								if( gotdesgentry == false )
								{
									designationControl.textBoxPrefix.Text = txt_prefix = c._f34d7_.PrefixText;
									designationControl.textBoxPostfix.Text = txt_postfix = c._f34d7_._f39ca_;
								}

								designationControl.checkBoxDefaultPrefixPostfix.Checked = gotdesgentry;

								affixes_set = true;
							}
							else
							{
								bool gotdesgentry_local = ( c._f34d7_.PrefixText == "\0" && c._f34d7_._f39ca_ == "\0" );
								if( gotdesgentry != gotdesgentry_local )
									designationControl.checkBoxDefaultPrefixPostfix.CheckState = CheckState.Indeterminate;
								else if( c._f34d7_.PrefixText != txt_prefix || c._f34d7_._f39ca_ != txt_postfix )
								{
									designationControl.checkBoxDefaultPrefixPostfix.CheckState = CheckState.Indeterminate;
									designationControl.textBoxPrefix.Text = "";
									designationControl.textBoxPostfix.Text = "";
								}
							}
							
							if( !doNumber_set )
							{
								doNumber = c._f34d7_._f3257_;
								designationControl.checkBoxSuppressIht.Checked = doNumber;
								doNumber_set = true;
							}
							else if( doNumber != c._f34d7_._f3257_ )
								designationControl.checkBoxSuppressIht.CheckState = CheckState.Indeterminate;

							if( !doPrefix_set )
							{
								designationControl.checkBoxIIns.Checked = doPrefix =
									c._f34d7_._f39cb_;
								if( !doPrefix ) 
									designationControl._fa04_.Text = bmk =
										c._f34d7_._f1292_;
								doPrefix_set = true;
							}
							else if( doPrefix != c._f34d7_._f39cb_ )
								designationControl.checkBoxIIns.CheckState = CheckState.Indeterminate;
							else if( c._f34d7_._f1292_ != bmk ) 
								designationControl._fa04_.Text = "";

							if( !doNumber2_set )
							{
								designationControl.checkBoxIPlc.Checked = doNumber2 = c._f34d7_._f39cc_;
								if( !doNumber2 ) 
									designationControl._fa03_.Text = ident =
										c._f34d7_._f1293_;
								doNumber2_set = true;
							}
							else if( doNumber2 != c._f34d7_._f39cc_ ) 
								designationControl.checkBoxIPlc.CheckState = CheckState.Indeterminate;
							else if( c._f34d7_._f1293_ != ident ) 
								designationControl._fa03_.Text = "";

							if( !doPrefix2_set )
							{
								designationControl.checkBoxIPid.Checked = doPrefix2 = c._f34d7_._f39cd_;
								if( !doPrefix2 ) 
									designationControl._fa02_.Text = loc =
										c._f34d7_._f1294_;
								doPrefix2_set = true;
							}
							else if( doPrefix2 != c._f34d7_._f39cd_ ) 
								designationControl.checkBoxIPid.CheckState = CheckState.Indeterminate;
							else if( c._f34d7_._f1294_ != loc ) 
								designationControl._fa02_.Text = "";
						}
					if( c.ClassType == GalriVia.FTObject.ObjectType.Bitmap || c.ClassType == GalriVia.FTObject.ObjectType._e16a_ || c.ClassType == GalriVia.FTObject.ObjectType._e167_ || c.ClassType == GalriVia.FTObject.ObjectType._e169_ || c.ClassType == GalriVia.FTObject.ObjectType._e168_ || c.ClassType == GalriVia.FTObject.ObjectType._e16c_ )
					{
						readers++;
						if( c.ClassType != GalriVia.FTObject.ObjectType._e16c_ )
						{
							if ( !img_loc_set )
							{
								img_location = c.GraphProps.zLocation;
								if( img_location == GalriVia.FTComponent.ComponentGraphics.ZLocation.Background )
									radioButtonBackground.Checked = true;
								else radioButtonForeground.Checked = true;
								img_loc_set = true;
							}
							else if ( c.GraphProps.zLocation != img_location )
								radioButtonBackground.Checked = radioButtonForeground.Checked = false;
						}
						if( c.ClassType == GalriVia.FTObject.ObjectType._e16a_ || c.ClassType == GalriVia.FTObject.ObjectType._e167_ || c.ClassType == GalriVia.FTObject.ObjectType._e169_ || c.ClassType == GalriVia.FTObject.ObjectType._e168_ || c.ClassType == GalriVia.FTObject.ObjectType._e16c_ )
						{
							GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive shape = c.GraphProps.Layers[0]._f37e1_[0];
							if( c.ClassType == GalriVia.FTObject.ObjectType._e169_ )
							{
								if ( shape._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc || shape._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19e_ || shape._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Circle || shape._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Ellipse )
								{
									if ( !arc_start_set )
									{
										textBoxArcStart.Text = String.Format( _f138_, "{0:G}", arc_start = shape._f2f9c_ );
										arc_start_set = true;
									}
									else if ( !GalriVia.FTCompare._f3bf1_( shape._f2f9c_, arc_start ) )
										textBoxArcStart.Text = "";
									if( !arc_stop_set )
									{
										textBoxArcEnd.Text = String.Format( _f138_, "{0:G}", arc_stop = shape.end );
										arc_stop_set = true;
									}
									else if ( !GalriVia.FTCompare._f3bf1_( shape.end, arc_stop ) )
										textBoxArcEnd.Text = "";
								}
							}
							if( c.ClassType == GalriVia.FTObject.ObjectType._e16a_ || c.ClassType == GalriVia.FTObject.ObjectType._e169_ || c.ClassType == GalriVia.FTObject.ObjectType._e168_ )
							{
								if ( shape._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc || shape._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19e_ || shape._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line || shape._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_ )
								{
									if ( !start_cap_set )
									{
										startCapControl.cap = start_cap = shape._f3527_;
										start_cap_set = true;
									}
									else if ( shape._f3527_ != start_cap )
										startCapControl.cap = GalriVia.LineEndCap.CAP_NO_VALUE;
									if( !end_cap_set )
									{
										endCapControl.cap = end_cap = shape._f3528_;
										end_cap_set = true;
									}
									else if ( shape._f3528_ != end_cap )
										endCapControl.cap = GalriVia.LineEndCap.CAP_NO_VALUE;
								}
							}
							
							if( !line_style_set )
							{
								lineStyleControl.style = line_style = shape.style;
								line_style_set = true;
							}
							else if ( shape.style != line_style )
								lineStyleControl.style = GalriVia.LineStyle.STY_NO_VALUE;
							if( !line_thickness_set )
							{
								lineWidthControl.thickness = line_thickness = shape.thickness;
								line_thickness_set = true;
							}
							else if ( shape.thickness != line_thickness )
								lineWidthControl.thickness = -1;
							if( c.ClassType == GalriVia.FTObject.ObjectType._e167_ || c.ClassType == GalriVia.FTObject.ObjectType._e169_ || c.ClassType == GalriVia.FTObject.ObjectType._e168_ )
							{
								if( !use_fill_set )
								{
									checkBoxFillColor.Checked = use_fill = !GalriVia.FTCompare.AreColorsSame( shape._f2e82_, Color.Transparent );
									use_fill_set = true;
								}
								else if ( !GalriVia.FTCompare.AreColorsSame( shape._f2e82_, Color.Transparent ) != use_fill )
									checkBoxFillColor.CheckState = CheckState.Indeterminate;
							}
						}
					}
					else //neither static bitmap nor VPP
					{
						if( c.ClassType == GalriVia.FTObject.ObjectType._e164_ )
						{
							connector_areas++;
							if( c._f35c2_ ) precon_areas++;
							GalriVia.FTConnector[] cons = c.GetAllConnectors();
							int ii = 0;
							while ( ii < cons.Length )
							{
								GalriVia.FTConnector con = cons[ ii ];
								if( con.ConnectionType != GalriVia.FTObject.SymbolType.Electric && con.ConnectionType != GalriVia.FTObject.SymbolType.ElectricSinglePole ) break;
								conns++;
								break;
							}							
							if( !tricon_style_set )
							{
								tricon_style = c.GraphProps._f22f3_;
								representationControl.style = tricon_style;
								tricon_style_set = true;
							}
							else if( tricon_style != c.GraphProps._f22f3_ )
								representationControl.style = GalriVia.FTComponent.ComponentGraphics.TriConStyle.Undefined;
						}
						if( c.ClassType == GalriVia.FTObject.ObjectType._e165_ && c._e165_ != null )
						{
							terminals++;
							if( !angle_direction_switch_set )
							{
								// The direction is packed into one int: -1 and 1 are the two
								// uniform states and 0 means the selection disagrees, which leaves
								// both radio buttons unchecked.
								angle_direction_switch = c._e165_._f28fd_ ? -1 : 1;
								angle_direction_switch_set = true;
							}
							else if( ( angle_direction_switch > 0 && c._e165_._f28fd_ ) || ( angle_direction_switch < 0 && !c._e165_._f28fd_ ) ) 
								angle_direction_switch = 0;
							if( !dirarrow_set )
							{ checkBoxDirectionArrow.Checked = dirarrow = c._e165_._f1285_; dirarrow_set = true; } else
							if( dirarrow != c._e165_._f1285_ ) 
								checkBoxDirectionArrow.CheckState = CheckState.Indeterminate;

							if ( !show_object_id_set )
							{
								GalriVia.FTComponent x = c._f351a_( GalriVia.FTConst.TerminalStripDesignation );
								bool x_set = x != null && x.GraphProps.visible && circ.FindComponent( x.ID ) != null;
								checkBoxStripObjectId.Checked = show_object_id = x_set;
								show_object_id_set = true;
							}
							else
							{
								GalriVia.FTComponent x = c._f351a_( GalriVia.FTConst.TerminalStripDesignation );
								bool x_set = x != null && x.GraphProps.visible && circ.FindComponent( x.ID ) != null;
								if( show_object_id != x_set )
									checkBoxStripObjectId.CheckState = CheckState.Indeterminate;
							}

							if ( !show_target_desc_set )
							{
								GalriVia.FTComponent h = c._f351a_( GalriVia.FTConst.TerminalDesignation );
								bool h_set = h != null && h.GraphProps.visible && circ.FindComponent( h.ID ) != null;
								checkBoxTargetDescription.Checked = show_target_desc = h_set;
								show_target_desc_set = true;
							}
							else
							{
								GalriVia.FTComponent h = c._f351a_( GalriVia.FTConst.TerminalDesignation );
								bool h_set = h != null && h.GraphProps.visible && circ.FindComponent( h.ID ) != null;
								if( show_target_desc != h_set )
									checkBoxTargetDescription.CheckState = CheckState.Indeterminate;
							}
							if( !termstr_set )
							{
								terminal_string = c._e165_._f1080_ != null ? c._e165_._f1080_ : "";
								termstr_set = true;
							}
							else if( c._e165_._f1080_ != terminal_string ) 
								terminal_string = "";
						}
						if( c.GraphProps.text_box != null ) 
						{
							if( !font_set )
							{
								font = GalriVia.SharedResources.GetFont( null, c.GraphProps.text_box.font_name, c.GraphProps.text_box.height, c.GraphProps.text_box._f242_ );
								font_set = true;
							}
							else if ( font != null )
							{
								// The shared font is kept only while every text box matches name,
								// size and style; one mismatch sets it to null, which keeps the OK
								// handler from changing fonts.
								if( font.Name != c.GraphProps.text_box.font_name || font.Size != c.GraphProps.text_box.height || font.Style != c.GraphProps.text_box._f242_ )
									font = null;
							}

							if( !text_frame_set )
							{
								checkBoxFrameText.Checked = text_frame = c.GraphProps.text_box._f3697_;
								text_frame_set = true;
							}
							else if( text_frame != c.GraphProps.text_box._f3697_ )
								checkBoxFrameText.CheckState = CheckState.Indeterminate;
						}
					}
				}
				#endregion
				#region if ( o is GalriVia.FTLine )
				if ( o is GalriVia.FTLine )
				{
					GalriVia.FTLine l = ( GalriVia.FTLine )o;
					if( !line_layer_set )
					{
						line_layer = l.GraphProps.layer;
						comboBoxLayer.SelectedIndex = line_layer - 1;
						line_layer_set = true;
					}
					else if( line_layer != l.GraphProps.layer )
						comboBoxLayer.SelectedIndex = -1;

					if( !visible_set )
					{
						checkBoxPartsLists.Checked = visible = l._f127b_;
						visible_set = true;
					}
					else if ( visible != l._f127b_ )
						checkBoxPartsLists.CheckState = CheckState.Indeterminate;

					if( !( l.designation.StartsWith( "?" ) ) )
					{
						GalriVia.FTComponent lbl = l._f34ef_;
						bool label_set = lbl != null && lbl.GraphProps.visible && circ.FindComponent( lbl.ID ) != null;
						if ( !add_names_set )
						{
							checkBoxObjectId.Checked = add_names = label_set;
							add_names_set = true;
						}
						else if ( add_names != label_set )
							checkBoxObjectId.CheckState = CheckState.Indeterminate;
					}
					if( l.IsFluid )
						if ( !inTubeSet )
						{
							checkBoxTubeLists.Checked = inTubeLists = l.display_in_tube_or_wiring_lists;
							inTubeSet = true;
						}
						else if ( inTubeLists != l.display_in_tube_or_wiring_lists )
							checkBoxTubeLists.CheckState = CheckState.Indeterminate;

					if( l.IsElectric )
						if ( !inWiringSet )
						{
							checkBoxWiringLists.Checked = inWiringLists = l.display_in_tube_or_wiring_lists;
							inWiringSet = true;
						}
						else if ( inWiringLists != l.display_in_tube_or_wiring_lists )
							checkBoxWiringLists.CheckState = CheckState.Indeterminate;

					if( !objclr_flag )
					{
						colorControlLine.color = obj_color = l.GraphProps.color;
						checkBoxLineColor.Checked = !GalriVia.FTCompare.AreColorsSame( obj_color, Color.Transparent );
						objclr_flag = true;
					}
					else if ( !GalriVia.FTCompare.AreColorsSame( l.GraphProps.color, obj_color ) )
					{
						colorControlLine.color = Color.Black;
						checkBoxLineColor.CheckState = CheckState.Indeterminate;
					}

					if( !line_style_set )
					{
						lineStyleControl.style = line_style = l.GraphProps.style;
						line_style_set = true;
					}
					else if ( l.GraphProps.style != line_style )
						lineStyleControl.style = GalriVia.LineStyle.STY_NO_VALUE;
					if( !line_thickness_set )
					{
						lineWidthControl.thickness = line_thickness = l.GraphProps.thickness;
						line_thickness_set = true;
					}
					else if ( l.GraphProps.thickness != line_thickness )
						lineWidthControl.thickness = -1;				
				}
				#endregion
			}
			if( !x_scale_set ) textBoxScaleX.Visible = false;
			if( !y_scale_set ) textBoxScaleY.Visible = false;
			if( !x_scale_set && !y_scale_set ) groupBoxScale.Visible = false;
			if( !rotation_set ) { textBoxRotation.Visible = labelRotation.Visible = labelDegrees.Visible = false; }
			if( !visible_set ) checkBoxPartsLists.Visible = false;
			if( !inTubeSet ) checkBoxTubeLists.Visible = false;
			if( !inWiringSet ) checkBoxWiringLists.Visible = false;
			if( !add_names_set ) { checkBoxObjectId.Visible = false; checkBoxObjectId.CheckState = CheckState.Indeterminate; }
			if( !line_layer_set ) comboBoxLayer.Visible = false;
			if( !font_set ) 
				buttonFont.Visible = false; 
			else systemFontDialog.Font = font;
			if( !text_frame_set ) checkBoxFrameText.Visible = false;
			if( !use_fill_set ) 
			{
				checkBoxFillColor.Visible = checkBoxHatching.Visible = false; 
				groupBoxFillColor.Visible = groupBoxHatching.Visible = false;
				colorControlFill.Visible = hatchingControl.Visible = false;
			}
			if( !sector_fill_set )
			{
				groupBoxFillMode.Visible = false;
				radioButtonPie.Visible = radioButtonSector.Visible = false;
			}
			if( !arc_start_set || !arc_stop_set ) groupBoxArc.Visible = false;
			if( !img_loc_set ) groupBoxImageLocation.Visible = false;
			if( !line_style_set ) 
				labelLineStyle.Visible = lineStyleControl.Visible = false; 
			if( !line_thickness_set ) 
				labelLineWidth.Visible = lineWidthControl.Visible = false; 
			if( !start_cap_set ) 
				labelStartCap.Visible = startCapControl.Visible = false;
			if( !end_cap_set ) 
				labelEndCap.Visible = endCapControl.Visible = false;
			#region settings depending on check boxes
			if ( checkBoxLineColor.CheckState == CheckState.Checked )
				colorControlLine.Enabled = true;
			else
				colorControlLine.Enabled = false;
			if ( checkBoxFillColor.CheckState == CheckState.Checked )
				colorControlFill.Enabled = true;
			else
				colorControlFill.Enabled = false;
			if ( checkBoxHatching.CheckState == CheckState.Checked )
				hatchingControl.Enabled = true;
			else
				hatchingControl.Enabled = false;
			#endregion
			#region no components selected
			if( comps < 1 )
			{
                // Without components the scale and rotation rows are hidden, so the colour and
                // line controls move up into their place and the form shrinks by the freed height.
                int diff = tabPageDrawing.Top - checkBoxPartsLists.Top;
				int ydiff = checkBoxLineColor.Top - groupBoxScale.Top;
				checkBoxLineColor.Top = groupBoxScale.Top;
				colorControlLine.Top -= ydiff;
				groupBoxLineColor.Top -= ydiff;
				labelLineStyle.Top -= ydiff;
				labelLineWidth.Top -= ydiff;
				lineStyleControl.Top -= ydiff;
				lineWidthControl.Top -= ydiff;
				buttonReset.Top -= ydiff;
				buttonReset.Left = checkBoxFillColor.Left;
					 
				this.Height -= diff + ydiff;
			}
			#endregion
			#region representation tab
			if( connector_areas < 1 ) HideTabPage( tabPageRepresentation ); else
			{
				// The flags passed to the representation control are narrowed when only some areas
				// pass the tests; Setup must run after these flags are set.
				if( connector_areas != precon_areas ) representationControl._f8d2_ = false;
				if ( conns != comps ) representationControl._f8d3_ = representationControl._f8d4_ = false;
				representationControl.Setup();
				if ( connector_areas == comps ) selectRepresentationTab = true;
			}
			#endregion
			#region terminal tab
			if( terminals < 1 ) HideTabPage( tabPageTerminal ); else
			{
				FillTerminalStripList( terminal_string );
				if( angle_direction_switch > 0 ) radioButtonIntExt.Checked = true;
				else if ( angle_direction_switch < 0 ) radioButtonExtInt.Checked = true;
				if( terminals == comps ) selectTerminalTab = true;
			}
			#endregion
			#region electric contact tab
			// The contact tab, when shown, takes priority over the other tabs chosen in
			// Form_Activated.
			if( !SetupContactControl() ) HideTabPage( tabPageContact ); else selectContactTab = true;
			#endregion
			#region identification tab
			// The identification tab is shown only when at least two objects take part, since a
			// single object keeps its own properties dialog for this.
			if( objs_setup_count < 2 ) 
				HideTabPage( tabPageIdent );
			#endregion
			#region drawing tab
			if( readers == comps ) selectDrawingTab = true;
			#endregion
		}

		private void buttonOK_Click( object sender, System.EventArgs e )
		{
			// The two calls are paired with the closing calls at the end of the method; the catch
			// blocks keep one failing object from skipping them.
			circ._f2f44_( false );
			double delta_rotation = 0.0;
			bool delta_rotation_set = false;
			double x_scale_factor = 1.0;
			bool x_scale_factor_set = false;
			double y_scale_factor = 1.0;
			bool y_scale_factor_set = false;
			Color line_color = Color.Transparent;
			bool objclr_flag = false;
			Color fill_color = Color.Transparent;
			bool fillclr_flag = false;
			GalriVia.HatchingParameters hatching = new GalriVia.HatchingParameters();
			bool hatching_set = false;

			bool designation_system_changed = false;
			GalriVia.FTComponent.DesignatingSystem designation_system = GalriVia.FTComponent.DesignatingSystem.None;
			GalriVia.FTComponent.ComponentGraphics.TriConStyle strip_style = GalriVia.FTComponent.ComponentGraphics.TriConStyle.Undefined;

			int char_direction_switch_implement = 0;
			bool direction_set = false;

			int new_frame = 0; //0 . not changed; 1 . true; 2 . false
			try{ if ( textBoxScaleX.Text.Length > 0 ) { x_scale_factor = double.Parse( textBoxScaleX.Text.Replace( ',', '.' ), _f138_ ); x_scale_factor_set = true;} }catch{}
			try{ if ( textBoxScaleY.Text.Length > 0 ) { y_scale_factor = double.Parse( textBoxScaleY.Text.Replace( ',', '.' ), _f138_ ); y_scale_factor_set = true; }}catch{}
			try{ if ( textBoxRotation.Text.Length > 0 ){ delta_rotation = double.Parse( textBoxRotation.Text.Replace( ',', '.' ), _f138_ ); delta_rotation_set = true; } }catch{}
			bool new_visible = false, new_visible_set = false, new_inTubeLists = false, new_inTubeSet = false,
				new_inWiringLists = false, new_inWiringSet = false, new_add_names = false, new_add_names_set = false;
			try{ if ( checkBoxPartsLists.CheckState != CheckState.Indeterminate ) { new_visible = checkBoxPartsLists.Checked; new_visible_set = true; } } catch {}
			try{ if ( checkBoxTubeLists.CheckState != CheckState.Indeterminate ) { new_inTubeLists = checkBoxTubeLists.Checked; new_inTubeSet = true; } } catch {}
			try{ if ( checkBoxWiringLists.CheckState != CheckState.Indeterminate ) { new_inWiringLists = checkBoxWiringLists.Checked; new_inWiringSet = true; } } catch {}
			try{ if ( checkBoxObjectId.CheckState != CheckState.Indeterminate ) { new_add_names = checkBoxObjectId.Checked; new_add_names_set = true; } } catch {}
			try{ if ( checkBoxFrameText.CheckState != CheckState.Indeterminate ) { new_frame = checkBoxFrameText.Checked == true ? 1 : 2; } } catch {}
			try{ if ( checkBoxLineColor.CheckState != CheckState.Indeterminate ) { line_color = checkBoxLineColor.Checked == true ? colorControlLine.color : Color.Transparent; objclr_flag = true; } } catch {}
			try{ if ( checkBoxFillColor.CheckState != CheckState.Indeterminate ) { fill_color = checkBoxFillColor.Checked == true ? colorControlFill.color : Color.Transparent; fillclr_flag = true; } } catch {}
			bool sector_fill = false, sector_fill_set = false;
			try{if( radioButtonPie.Checked || radioButtonSector.Checked) {sector_fill = radioButtonSector.Checked; sector_fill_set = true;}}catch{}
			try{ if ( checkBoxHatching.CheckState != CheckState.Indeterminate ) { hatching = checkBoxHatching.Checked == true ? hatchingControl.HatchingSettings : null; hatching_set = true; } } catch {}
			try{if( !designationControl.Indeterminate ){designation_system = designationControl.DesignatingSystem;designation_system_changed = true;}}catch{}
			bool doNumber = false, doNumber_known = false;
			try{if( designationControl.checkBoxSuppressIht.CheckState != CheckState.Indeterminate ){doNumber = designationControl.checkBoxSuppressIht.Checked; doNumber_known = true;}}catch{}
			bool gotdesgentry = false, gotdesgentry_known = false;
			try{if( designationControl.checkBoxDefaultPrefixPostfix.CheckState != CheckState.Indeterminate ){gotdesgentry = designationControl.checkBoxDefaultPrefixPostfix.Checked;gotdesgentry_known = true; }}catch{}
			bool doPrefix = false, doPrefix_known = false;
			try{if( designationControl.checkBoxIIns.CheckState != CheckState.Indeterminate ){doPrefix = designationControl.checkBoxIIns.Checked; doPrefix_known = true; }}catch{}
			bool doNumber2 = false, doNumber2_known = false;
			try{if( designationControl.checkBoxIPlc.CheckState != CheckState.Indeterminate ){doNumber2 = designationControl.checkBoxIPlc.Checked; doNumber2_known = true; }}catch{}
			bool doPrefix2 = false, doPrefix2_known = false;
			try{if( designationControl.checkBoxIPid.CheckState != CheckState.Indeterminate ){doPrefix2 = designationControl.checkBoxIPid.Checked; doPrefix2_known = true; }}catch{}
			bool tricon_style_set = false;
			try{if( representationControl.style != GalriVia.FTComponent.ComponentGraphics.TriConStyle.Undefined ){strip_style = representationControl.style; tricon_style_set = true;}}catch{}
			bool terminal_strip_set = false;
			try{if( contactControl.Visible && contactControl._f4cca_ > 0 ) terminal_strip_set = true;}catch{}
			#region switch 1,-1,-2 --> ext/int, int/ext, reverse
			try
			{
				if( radioButtonExtInt.Checked ) { char_direction_switch_implement = 1; direction_set = true; }
				else if ( radioButtonIntExt.Checked ) { char_direction_switch_implement = -1; direction_set = true; }
				else if ( radioButtonReverse.Checked ) { char_direction_switch_implement = -2; direction_set = true; }
			}
			catch{}
			#endregion
			bool dirarrow_known = false, dirarrow = false;
			try{ if ( checkBoxDirectionArrow.CheckState != CheckState.Indeterminate ) { dirarrow = checkBoxDirectionArrow.Checked; dirarrow_known = true; } } catch {}
			ArrayList targetlist = new ArrayList( objs.Length );
			try
			{
				circ.ResetAllCompPositions();

				#region Optimierung 2
				Hashtable optimierung_2 = new Hashtable( objs.Length );
				#endregion

				GalriVia.DesignationFormat df = circ.GetDesignationFormat( prj );
				foreach( GalriVia.FTObject o in objs )
				{
					#region if ( o is GalriVia.FTComponent )
					if( o is GalriVia.FTComponent )
					{
						GalriVia.FTComponent c = circ.FindComponent( o.ID );
						if( c != null )
						{
							// The dialog shows absolute values, so each object gets the difference
							// (rotation) or ratio (scale) from its own current value. Example: a
							// text box value of 90 on an object already at 30 gives drot = 60; a
							// scale of 2 on an object at 0.5 gives sx = 4.
							double drot = delta_rotation_set ? delta_rotation - c.GraphProps.rotation_before_move : 0;
							double sx = x_scale_factor_set ? x_scale_factor / c.GraphProps._f3611_ : 1;
							double sy = y_scale_factor_set ? y_scale_factor / c.GraphProps._f3612_ : 1;
							if( c.ClassType == GalriVia.FTObject.ObjectType._e167_ || c.ClassType == GalriVia.FTObject.ObjectType._e169_ || c.ClassType == GalriVia.FTObject.ObjectType._e168_ )
								try{ c.GraphProps.Layers[ 0 ].RemoveHatchLines(); }catch{}
							if( objclr_flag )
								if( c.ClassType == GalriVia.FTObject.ObjectType._e167_ || c.ClassType == GalriVia.FTObject.ObjectType._e169_ || c.ClassType == GalriVia.FTObject.ObjectType._e168_ )
								{
									GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] shapes = c.GraphProps.Layers[ 0 ]._f37e1_;
									if( shapes != null && c.GraphProps.Layers[ 0 ].PrimitiveCountWithoutHatching == 1 ) 										
										shapes[ 0 ]._f334b_ = line_color;
								}
								else
									c.GraphProps.color = line_color;
							if( fillclr_flag )
							{
								if( c.ClassType == GalriVia.FTObject.ObjectType._e167_ || c.ClassType == GalriVia.FTObject.ObjectType._e169_ || c.ClassType == GalriVia.FTObject.ObjectType._e168_ )
								{
									GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] shapes = c.GraphProps.Layers[ 0 ]._f37e1_;
									if( shapes != null && c.GraphProps.Layers[ 0 ].PrimitiveCountWithoutHatching == 1 ) shapes[ 0 ]._f2e82_ = fill_color;
								}
							}
							if( sector_fill_set )
								if( c.ClassType == GalriVia.FTObject.ObjectType._e167_ || c.ClassType == GalriVia.FTObject.ObjectType._e169_ || c.ClassType == GalriVia.FTObject.ObjectType._e168_ )
								{
									GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] pf = c.GraphProps.Layers[ 0 ]._f37e1_;
									if( pf != null && c.GraphProps.Layers[ 0 ].PrimitiveCountWithoutHatching == 1 ) 
										pf[ 0 ]._f36d6_ = sector_fill;
								}
							if( new_visible_set )
							{
								if( ( c.ClassType != GalriVia.FTObject.ObjectType._e166_ || c._f3993_ ) )
									if( !c.is_move_packed && c.ClassType != GalriVia.FTObject.ObjectType._ec8_ && c.ClassType != GalriVia.FTObject.ObjectType._e16d_ && c.ClassType != GalriVia.FTObject.ObjectType._e165_ && c.ClassType != GalriVia.FTObject.ObjectType.Table && !c._f35c2_ )
										c._f127b_ = new_visible;
							}
							if( new_add_names_set && ( c.ClassType != GalriVia.FTObject.ObjectType._e166_ && c.ClassType != GalriVia.FTObject.ObjectType._ec8_ && c.ClassType != GalriVia.FTObject.ObjectType._e16d_ && c.ClassType != GalriVia.FTObject.ObjectType._e165_ && c.ClassType != GalriVia.FTObject.ObjectType.Table && !c._f35c2_ ) )
								try
								{
									GalriVia.FTComponent lbl = c._f34ef_;		
									if( lbl != null && circ.FindComponent( lbl.ID ) != null ) 
										circ.FindComponent( lbl.ID ).GraphProps.visible = new_add_names;										
									else if ( new_add_names && c.GraphProps.text_box == null && !c._f3556_ )
									{
										bool flag = false;
										if( GalriVia.SharedResources._f3369_( GalriVia.SharedResources._f3363_.DetailedDesignation ) )
											flag = c._f3586_( df );
										else
											flag = c._f3586_( mainFrame._f1aa9_._f404_, mainFrame._f1aa9_._f405_ );

										if( !circ._f2db1_ )
											c._f34f1_( null, circ, flag, prj );
									}
								}
								catch{}
							#region FTConnectorArea
							if( c.ClassType == GalriVia.FTObject.ObjectType._e164_ )
								if( tricon_style_set )
								{
									c.GraphProps._f22f3_ = strip_style;
									c.GraphProps.Layers[ 0 ]._f37e3_();
								}
							#endregion
							#region FTTerminalTarget
							if(c.ClassType == GalriVia.FTObject.ObjectType._e165_ )
							{
								try
								{
									// Non-short-circuit &, so both sides are evaluated; the null
									// test still guards the access inside.
									if( c._e165_ != null & direction_set )
									{
										// -2 toggles each terminal's own flag, so a mixed
										// selection stays mixed; 1 and -1 set the flag outright.
										if( char_direction_switch_implement < -1 ) c._e165_._f28fd_ = !c._e165_._f28fd_; //-2
										else if( char_direction_switch_implement > 0 ) c._e165_._f28fd_ = true;
										else if( char_direction_switch_implement < 0 ) c._e165_._f28fd_ = false;
									}
									if( c._e165_ != null & dirarrow_known ) c._e165_._f1285_ = dirarrow;
									if( c._e165_ != null )
									{
										string term= comboBoxTerminalStrip.Text;
										if( string.IsNullOrEmpty( term ) ) term = c._e165_._f1080_;
										circ.AssignTerminalToStrip( term, c, prj, false,"",					
											checkBoxTargetDescription.Checked ? 1 : 0,
											checkBoxStripObjectId.Checked ? 1 : 0, 0, null );
									}
								} catch {}
							}
							#endregion
							#region electric contact
							if(  terminal_strip_set && c._f3965_)
							{
								GalriVia.FTConnector con = c.GetVirtualConnector();
								if( con != null && con._f3a98_ != null && con._f3a98_._f3a79_ )
									try
									{
										contactControl._f4cca_ = con.ID;
										contactControl._f23d_ = c.ID;
										contactControl._f4cdd_( con.component, con.component._f34d7_._f3257_, mainFrame._f1aa9_._f404_, mainFrame._f1aa9_._f405_ );
									}catch{}
							}
							#endregion
							#region down here, replace scale and rotation

							bool doTargetList = false;
							if( !GalriVia.FTCompare._f3bf1_( drot, 0 ) || !GalriVia.FTCompare._f3bf1_( sx, 1 ) || !GalriVia.FTCompare._f3bf1_( sy, 1 ) )
							{
								doTargetList = true;
								GalriVia.FTComponent p = c._f399d_();
								// Several selected members can share one parent; the hashtable
								// makes sure that parent is rotated and scaled once, not once per
								// member, which would compound the change.
								if( !optimierung_2.ContainsKey( p ) )
								{
									optimierung_2.Add( p, true ); //Optimierung 2
									#region setting of rotation prop
									if( p.attached_object == null )
										p.GraphProps.rotation += drot;
									#endregion
									#region setting of scale props
									p.GraphProps._f247_ *= sx;
									p.GraphProps._f248_ *= sy;
									#endregion
									if( p.group_members != null && p.group_members.Count > 0 )
										p.UpdatePositionSel( sx, sy, drot, circ.Components );
									else
									{
										GalriVia.PointD pt = p.GraphProps.origin;
										// Without member objects, the transform pivots on the
										// centre of the extent. Example: origin (10, 20) and
										// extent 40 x 10 give the pivot (30, 25).
										double orgx = pt.X + p.GraphProps.extent.Width / 2, orgy = pt.Y + p.GraphProps.extent.Height / 2;
										p.UpdateComponentTransform( sx, sy, drot, orgx, orgy, circ.Components );
									}
								}
							}
							if( doTargetList ) targetlist.Add( c );
							#endregion
						}
					}
					#endregion
					if( o is GalriVia.FTLine )
					{
						GalriVia.FTLine l = circ._ff5a_( o.ID );
						if( l != null )
						{
							if( new_visible_set ) l._f127b_ = new_visible;
							if( l.IsFluid )
								if( new_inTubeSet )
									l.display_in_tube_or_wiring_lists = new_inTubeLists;
							if( l.IsElectric )
								if( new_inWiringSet )
									l.display_in_tube_or_wiring_lists = new_inWiringLists;
							if( new_add_names_set )
								try
								{
									GalriVia.FTComponent lbl = l._f34ef_;		
									if( lbl != null && circ.FindComponent( lbl.ID ) != null ) 
										circ.FindComponent( lbl.ID ).GraphProps.visible = new_add_names;										
									else if( new_add_names && !l.designation.StartsWith( "?" ) )
										l._f34f1_( circ, mainFrame._f1aa9_._f235b_, prj, true );
								} 
								catch{}
						}
					}
				} //foreach
			}catch{}
			foreach( GalriVia.FTComponent comp in targetlist )
				circ.StretchConnectionLines( null, new GalriVia.SetStatusTextDelegate( mainFrame._f1c9f_ ), comp ); //do it at the end, because it must be done after setting rotation
			try
			{
				foreach( GalriVia.FTObject o in objs )
				{
					#region if ( o is GalriVia.FTComponent )
					if( o is GalriVia.FTComponent )
					{
						GalriVia.FTComponent c = circ.FindComponent( o.ID );
						if( c != null )
						{
							// A layer change is written only when the combo has a selection; -1
							// means the selection had mixed layers.
							if( comboBoxLayer.SelectedIndex >= 0 )
								c.GraphProps.layer = comboBoxLayer.SelectedIndex + 1;
							if( c.ClassType == GalriVia.FTObject.ObjectType.Bitmap || c.ClassType == GalriVia.FTObject.ObjectType._e16a_ || c.ClassType == GalriVia.FTObject.ObjectType._e167_ || c.ClassType == GalriVia.FTObject.ObjectType._e169_ || c.ClassType == GalriVia.FTObject.ObjectType._e168_ || c.ClassType == GalriVia.FTObject.ObjectType._e16c_ )
							{
								if( radioButtonBackground.Checked ) 
									c.GraphProps.zLocation = GalriVia.FTComponent.ComponentGraphics.ZLocation.Background;
								if( radioButtonForeground.Checked ) 
									c.GraphProps.zLocation = GalriVia.FTComponent.ComponentGraphics.ZLocation.Foreground;
								if( c.ClassType == GalriVia.FTObject.ObjectType._e16a_ || c.ClassType == GalriVia.FTObject.ObjectType._e167_ || c.ClassType == GalriVia.FTObject.ObjectType._e169_ || c.ClassType == GalriVia.FTObject.ObjectType._e168_ || c.ClassType == GalriVia.FTObject.ObjectType._e16c_ )
								{
									GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] shapes = c.GraphProps.Layers[ 0 ]._f37e1_;
									for( int idx = 0; idx < shapes.Length; idx++ )
									{
										// Shapes with this flag set keep their own style and
										// thickness.
										if( !shapes[ idx ]._f36d1_ ) 
											if( lineStyleControl.style != GalriVia.LineStyle.STY_NO_VALUE ) 
												shapes[ idx ].style = lineStyleControl.style;
										if( !shapes[ idx ]._f36d1_ ) 
											if( lineWidthControl.thickness >= 0 ) 
												shapes[ idx ].thickness = lineWidthControl.thickness;
									}
									if ( shapes[ 0 ]._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line || shapes[ 0 ]._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc || shapes[ 0 ]._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19e_ || shapes[ 0 ]._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_ )
									{
										if( startCapControl.cap != GalriVia.LineEndCap.CAP_NO_VALUE  ) shapes[ 0 ]._f3527_ = startCapControl.cap;
										if( endCapControl.cap != GalriVia.LineEndCap.CAP_NO_VALUE ) shapes[ 0 ]._f3528_ = endCapControl.cap;
									}
									if ( shapes[ 0 ]._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc || shapes[ 0 ]._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19e_ || shapes[ 0 ]._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Circle || shapes[ 0 ]._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Ellipse )
									{
										double st = shapes[ 0 ]._f2f9c_, en = shapes[ 0 ].end;
										try{ if( textBoxArcStart.Text.Length > 0 )st = double.Parse( textBoxArcStart.Text.Replace( ',', '.' ), _f138_ ); }catch{}
										try{ if( textBoxArcEnd.Text.Length > 0 )en = double.Parse( textBoxArcEnd.Text.Replace( ',', '.' ), _f138_ ); }catch{}
										// Any start or end angle other than a 0/0 pair, with start
										// different from end, turns a full circle or ellipse into
										// an open arc. Equal angles or 0/0 turn an arc back into a
										// closed shape.
										if( ( st != 0.0 || en != 0.0 ) && st != en )
										{
											if( shapes[ 0 ]._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Circle )
											{
												GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive gd;
												gd = new GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
												gd._f36e3_( new GalriVia.PointD( shapes[ 0 ].x1, shapes[ 0 ].y1 ),
													shapes[ 0 ].r1, st, en, shapes[ 0 ].thickness, shapes[ 0 ].color, shapes[ 0 ]._f2e82_, shapes[ 0 ].style, GalriVia.LineEndCap.CAP_NONE, GalriVia.LineEndCap.CAP_NONE, true );
												c.GraphProps.Layers[ 0 ].RemovePrimitive( shapes[ 0 ] );
												c.GraphProps._f37e5_( new GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { gd }, 0 );
											}
											if( shapes[ 0 ]._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Ellipse )
											{
												GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive s2d;
												s2d = new GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
												s2d._f36e4_( new GalriVia.PointD( shapes[ 0 ].x1, shapes[ 0 ].y1 ),
													shapes[ 0 ].r1, shapes[ 0 ].r2, st, en, shapes[ 0 ]._f36d5_,
													shapes[ 0 ].thickness, shapes[ 0 ].color, shapes[ 0 ]._f2e82_, shapes[ 0 ].style, GalriVia.LineEndCap.CAP_NONE, GalriVia.LineEndCap.CAP_NONE, true );
												c.GraphProps.Layers[ 0 ].RemovePrimitive( shapes[ 0 ] );
												c.GraphProps._f37e5_( new GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { s2d }, 0 );
											}
											shapes[ 0 ]._f2f9c_ = st; shapes[ 0 ].end = en;
										}
										else
										{
											if ( shapes[ 0 ]._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc )
											{
												GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive circle;
												circle = new GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
												circle._f36e1_( new GalriVia.PointD( shapes[ 0 ].x1, shapes[ 0 ].y1 ), shapes[ 0 ].r1,
													shapes[ 0 ].thickness, shapes[ 0 ].color, shapes[ 0 ]._f2e82_, shapes[ 0 ].style, true );
												c.GraphProps.Layers[ 0 ].RemovePrimitive( shapes[ 0 ] );
												c.GraphProps._f37e5_( new GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { circle }, 0 );
											}
											if ( shapes[ 0 ]._f36d0_ == GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19e_ )
											{
												GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive ellipse;
												ellipse = new GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
												ellipse._f36e2_( new GalriVia.PointD( shapes[ 0 ].x1, shapes[ 0 ].y1 ), shapes[ 0 ].r1, shapes[ 0 ].r2, shapes[ 0 ]._f36d5_, shapes[ 0 ].thickness, shapes[ 0 ].color, shapes[ 0 ]._f2e82_, shapes[ 0 ].style, true );
												c.GraphProps.Layers[ 0 ].RemovePrimitive( shapes[ 0 ] );
												c.GraphProps._f37e5_( new GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { ellipse }, 0 );
											}
										}
										// The shape array was replaced by the conversions above,
										// so it is read again before the hatching code below uses
										// it.
										shapes = c.GraphProps.Layers[ 0 ]._f37e1_;
									}
									if( c.ClassType == GalriVia.FTObject.ObjectType._e169_ ) //set hatch line length
									{
										// Rotation and scale are reset to identity while the
										// extent is rebuilt from the radii, so the real extent is
										// measured in unrotated, unscaled space; the saved values
										// are restored afterwards.
										double oldrot = c.GraphProps.rotation;
										double oldscx = c.GraphProps._f247_, oldscy = c.GraphProps._f248_;
										c.GraphProps.rotation = 0; c.GraphProps._f247_ = c.GraphProps._f248_ = 1;
										c.GraphProps.extent = new GalriVia.SizeD( 2 * shapes[ 0 ].r1, 2 * shapes[ 0 ].r2 );
										shapes[ 0 ].x1 = shapes[ 0 ].y1 = 0;										
										c.GraphProps.Layers[ 0 ].InvalidateCache();
										GalriVia.RectangleD real_extent = c.GraphProps.GetRealExtent();
										// The offset moves the shape so its drawn bounds are
										// centred in the nominal extent. Example: nominal centre x
										// 50 and real bounds from 40 to 80 (centre 60) give diffx
										// = -10.
										double diffx = c.GraphProps.origin.X + c.GraphProps.extent.Width / 2 - real_extent.Left - real_extent.Width / 2;
										double diffy = c.GraphProps.origin.Y + c.GraphProps.extent.Height / 2 - real_extent.Top - real_extent.Height / 2;
										shapes[ 0 ].x1 = diffx; shapes[ 0 ].y1 = diffy;
										c.GraphProps.rotation = oldrot; c.GraphProps._f247_ = oldscx; c.GraphProps._f248_ = oldscy;
										c.GraphProps.extent = new GalriVia.SizeD( real_extent.Width, real_extent.Height );
										if( c.GroupParent != null )
											c._f399d_().RefreshLayerList();
									}
								}
							}
							else 
							{
								if( c.GraphProps.text_box != null && font != null )
									try
									{ 
										c.GraphProps.text_box.font_name = systemFontDialog.Font.Name;
										c.GraphProps.text_box.height = systemFontDialog.Font.Size;
										c.GraphProps.text_box._f242_ = systemFontDialog.Font.Style;
										if( c.GraphProps.text_box._f368f_ ) //parts list
										{
											c.GraphProps.text_box.PartsListSettings.font_name = systemFontDialog.Font.Name;
											c.GraphProps.text_box.PartsListSettings._f241_ = systemFontDialog.Font.Size;
											c.GraphProps.text_box.PartsListSettings._f242_ = systemFontDialog.Font.Style;
										}
										GalriVia.PointD txtorg = c.GraphProps.origin; 
										// The text origin is moved to the vertical anchor (bottom
										// or centre) first, so re-measuring with the new font
										// keeps the text on that anchor.
										if( c.GraphProps.text_box._f2ff7_ == GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Bottom )
											txtorg.Y += c.GraphProps.extent.Height;
										else if( c.GraphProps.text_box._f2ff7_ == GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Center )
											txtorg.Y += c.GraphProps.extent.Height / 2;
										GalriVia.RectangleD txtext = c.GraphProps.text_box._f369e_( txtorg ); 
										c.GraphProps.origin.Y = txtext.Y;
										c.GraphProps.extent.Height = txtext.Height;
										// A horizontal centre or right anchor is kept by shifting
										// the origin by the width change. Example: old width 100
										// and new width 60 with centre alignment move the origin
										// 20 to the right.
										if( c.GraphProps.text_box._f2ff8_ == GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Center )
											c.GraphProps.origin.X += c.GraphProps.extent.Width / 2 - txtext.Width / 2;
										else if( c.GraphProps.text_box._f2ff8_ == GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Right )
											c.GraphProps.origin.X += c.GraphProps.extent.Width - txtext.Width;
										c.GraphProps.extent.Width = txtext.Width;
									}catch{}
								try
								{
									// new_frame: 0 means the checkbox was indeterminate and the
									// frame is left alone, 1 sets a frame and 2 removes it.
									if( c.GraphProps.text_box != null & new_frame > 0 ) //set text box frame
										c.GraphProps.text_box._f2dd3_ = 
											new_frame == 1 ? GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.frame :
											GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.none;
								}
								catch{}
							}
							if( c.ClassType == GalriVia.FTObject.ObjectType._e167_ || c.ClassType == GalriVia.FTObject.ObjectType._e169_ || c.ClassType == GalriVia.FTObject.ObjectType._e168_ )
								try
								{
									GalriVia.FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] shapes = c.GraphProps.Layers[ 0 ]._f37e1_;
									if( hatching_set )
									{
										GalriVia.FTComponent.ComponentGraphics.LayerInfo.HatchFillOptions old_hatching = c.GraphProps.Layers[ 0 ].Hatching ?? new GalriVia.FTComponent.ComponentGraphics.LayerInfo.HatchFillOptions();
										if( shapes != null && c.GraphProps.Layers[ 0 ].PrimitiveCountWithoutHatching == 1 )
											c.GraphProps.Layers[ 0 ]._f37c6_( hatching, c.GraphProps._f247_, c.GraphProps._f248_, c.GraphProps.rotation, circ.basic_unit, !shapes[ 0 ]._f36d6_, old_hatching._f1247_, old_hatching._f1248_ );
									}
									else
										if( shapes != null && c.GraphProps.Layers[ 0 ].PrimitiveCountWithoutHatching == 1 )
											c.GraphProps.Layers[ 0 ]._f37c6_( c.GraphProps._f247_, c.GraphProps._f248_, c.GraphProps.rotation, circ.basic_unit, !shapes[ 0 ]._f36d6_ );
								}
								catch{}
						}
						if( c.attached_object == null && ( !c.is_named_root_obj ) && ( !c.is_move_packed ) && c.GraphProps.visible )
						{
							if( designation_system_changed )
							{
								c._f34d7_.designating_system = designation_system;
								c._f34d7_._f39ce_ = designation_system != GalriVia.FTComponent.DesignatingSystem.None;
							}
							if( gotdesgentry_known )
							{
								if ( gotdesgentry )
								{
									// "\0" in both affixes is the marker for the "designation
									// entry" checkbox state, matched the same way when the dialog
									// loads.
									c._f34d7_.PrefixText = c._f34d7_._f39ca_ = "\0";
								}
								else
								{
									c._f34d7_.PrefixText = designationControl.textBoxPrefix.Text;
									c._f34d7_._f39ca_ = designationControl.textBoxPostfix.Text;
								}
							}
							if( doNumber_known )
								c._f34d7_._f3257_ = doNumber;
							if( doPrefix_known )
							{
								c._f34d7_._f39cb_ = doPrefix;
								// A checked flag clears the stored text to null; an unchecked flag
								// takes the text box content.
								if( doPrefix ) c._f34d7_._f1292_ = null;
								else c._f34d7_._f1292_ = designationControl._fa04_.Text;
							}
							if( doNumber2_known )
							{
								c._f34d7_._f39cc_ = doNumber2;
								if( doNumber2 ) c._f34d7_._f1293_ = null;
								else c._f34d7_._f1293_ = designationControl._fa03_.Text;
							}
							if( doPrefix2_known )
							{
								c._f34d7_._f39cd_ = doPrefix2;
								if( doPrefix2 ) c._f34d7_._f1294_ = null;
								else c._f34d7_._f1294_ = designationControl._fa02_.Text;
							}
						}
					}
					#endregion
					#region if ( o is GalriVia.FTLine )
					if ( o is GalriVia.FTLine )
					{
						GalriVia.FTLine l = circ._ff5a_( o.ID );
						if( l != null )
						{
							if( comboBoxLayer.SelectedIndex >= 0 )
								l.GraphProps.layer = comboBoxLayer.SelectedIndex + 1;
							// A transparent result for a line becomes black, so a connecting line
							// is never made invisible.
							if( objclr_flag )
								if( GalriVia.FTCompare.AreColorsSame( line_color, Color.Transparent ) )
									l.GraphProps.color = Color.Black;
								else
									l.GraphProps.color = line_color;
							if( lineStyleControl.style != GalriVia.LineStyle.STY_NO_VALUE ) 
								l.GraphProps.style = lineStyleControl.style;
							if( lineWidthControl.thickness >= 0 ) 
								l.GraphProps.thickness = lineWidthControl.thickness;
						}
					}
					#endregion
				}
			}catch{}
			circ._f2f46_();
			circ.SetChangedFlag();
			circ._f2e58_();
			circ.ClearHighlighting();
		}

		private void checkBoxLineColor_CheckedChanged( object sender, EventArgs e )
		{
			if ( checkBoxLineColor.CheckState == CheckState.Checked )
				colorControlLine.Enabled = true;
			else
				colorControlLine.Enabled = false;
		}

		private void checkBoxFillColor_CheckedChanged( object sender, EventArgs e )
		{
			if ( checkBoxFillColor.CheckState == CheckState.Checked )
				colorControlFill.Enabled = true;
			else
				colorControlFill.Enabled = false;
		}

		private void checkBoxHatching_CheckedChanged( object sender, EventArgs e ) 
		{
			if ( checkBoxHatching.CheckState == CheckState.Checked )
				hatchingControl.Enabled = true;
			else 
				hatchingControl.Enabled = false;
		}

		/// <summary>
		/// Puts every control back to its plain default; the values are written to the objects only
		/// when OK is pressed.
		/// </summary>
		private void buttonReset_Click(object sender, System.EventArgs e)
		{
			textBoxScaleX.Text = textBoxScaleY.Text = "1";
			textBoxArcStart.Text = textBoxArcEnd.Text = "0";
			textBoxRotation.Text = "0";
			checkBoxPartsLists.CheckState = CheckState.Checked;
			checkBoxObjectId.CheckState = CheckState.Checked;
			checkBoxFrameText.CheckState = CheckState.Unchecked;
			checkBoxFillColor.CheckState = CheckState.Unchecked;
			checkBoxHatching.CheckState = CheckState.Unchecked;
			radioButtonPie.Checked = true;
			radioButtonForeground.Checked = true;

			colorControlLine.color = Color.Transparent;
			checkBoxLineColor.CheckState = CheckState.Unchecked;
			lineStyleControl.style = GalriVia.LineStyle.STY_STDLINE;
			lineWidthControl.thickness = GalriVia.SharedResources.default_line_width; 
			startCapControl.cap = GalriVia.LineEndCap.CAP_NONE;
			endCapControl.cap = GalriVia.LineEndCap.CAP_NONE;
		}

		/// <summary>
		/// Scale must be between 0.01 and 100 in magnitude and angles at most 360; an empty box
		/// means "mixed, leave unchanged" and is not an error. Commas are read as decimal points.
		/// </summary>
		private void ValidateTextBox(object sender)
		{
			TextBox tb = (TextBox)sender;
			try
			{
				if( tb.Text =="" ) return;
				double val = tb.Text.Length < 1 ? 0.0 :
					double.Parse( tb.Text.Replace( ',', '.' ), _f138_ );
				if( tb == textBoxScaleX || tb == textBoxScaleY )
				{
					if( Math.Abs( val ) < 0.01 || Math.Abs( val ) > 100.0 )
					{
						tb.ForeColor = Color.Red;
						error = true;
						return;
					}
				}
				else if ( tb == textBoxRotation || tb == textBoxArcStart || tb == textBoxArcEnd )
				{
					if( Math.Abs( val ) > 360.0 )
					{
						tb.ForeColor = Color.Red;
						error = true;
						return;
					}
				}
				tb.ForeColor = DefaultForeColor;
			}
			catch
			{
				tb.ForeColor = Color.Red;
				error = true;
			}
		}

		/// <summary>
		/// All boxes are checked again on each edit, so one box becoming valid cannot re-enable OK
		/// while another box is still invalid.
		/// </summary>
		private void textBox_TextChanged(object sender, EventArgs e)
		{
			error = false;
			ValidateTextBox(textBoxScaleX);
			ValidateTextBox(textBoxScaleY);
			ValidateTextBox(textBoxRotation);
			ValidateTextBox(textBoxArcStart);
			ValidateTextBox(textBoxArcEnd);
			ButtonOK.Enabled = ! error;
		}

		private void buttonFont_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ( systemFontDialog.ShowDialog( this ) == System.Windows.Forms.DialogResult.OK )
					font = GalriVia.SharedResources.GetFont( null, systemFontDialog.Font.Name, (float)systemFontDialog.Font.Size, systemFontDialog.Font.Style );
			}
			catch{ }
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			GalriVia.SharedResources.OpenHelp( this, "dlg-common-obj-props" );
		}

		private void buttonHelp_HelpRequested(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true; //hide tooltip
			buttonHelp_Click( sender, new EventArgs() );
		}

		/// <summary>
		/// Activated can fire more than once, so each tab selection flag is cleared after first
		/// use; the strip list is refilled each time to pick up a strip created or renamed in a
		/// child dialog.
		/// </summary>
		private void Form_Activated( object sender, System.EventArgs e )
		{
			if( selectContactTab ) tabControl.SelectedTab = tabPageContact; else
			if( selectRepresentationTab ) tabControl.SelectedTab = tabPageRepresentation; else
			if( selectTerminalTab ) tabControl.SelectedTab = tabPageTerminal; else
			if( selectDrawingTab ) tabControl.SelectedTab = tabPageDrawing;
			selectContactTab = false;
			selectRepresentationTab = false;
			selectTerminalTab = false;
			selectDrawingTab = false;

			if( tabControl.TabPages.Contains( tabPageTerminal ) )
				try
				{
					// The strip can be in another circuit of the project, so the project is
					// searched when the circuit has no match.
					if( terminalStripId > 0 )
					{
						GalriVia.FTComponent terminal = circ.FindComponent( terminalStripId );
						GalriVia.FTCircuit terminalCircuit = circ;
						if( terminal == null && prj != null )
							terminal = prj.FindComponent( terminalStripId, out terminalCircuit );
						if( terminal != null && terminal.designation != null )
							FillTerminalStripList( terminal.designation );
						else FillTerminalStripList( "" );
					}
				}
				catch
				{
					comboBoxTerminalStrip.Text = "";
				}
		}

		private void buttonStripProperties_Click( object sender, System.EventArgs e )
		{
			// The nested dialog runs between the same pair of circuit calls as the OK handler.
			circ._f2f44_( false );
			try
			{
				GalriVia.FTCircuit ci = circ;
				GalriVia.FTComponent terminal = mainFrame.FindTerminalStrip( comboBoxTerminalStrip.Text, ref ci );
				if( terminal != null && ci != null )
					mainFrame.OpenCompPropsDlg( ci, terminal, this );
			}catch{}
			circ._f2f46_();
		}

		private void buttonNewStrip_Click( object sender, System.EventArgs e )
		{
			GalriVia.FTComponent t = mainFrame._f20a3_( this, mainFrame._f1456_( circ ), circ, GalriVia.FTObject.ObjectType.TerminalStrip );
			if( t != null )
				FillTerminalStripList( t.designation );
		}

		/// <summary>
		/// Remembers the ID rather than the name, so Form_Activated can find the strip again after
		/// it is renamed.
		/// </summary>
		private void comboBoxTerminalStrip_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			buttonStripProperties.Enabled = comboBoxTerminalStrip.SelectedIndex >= 0; GalriVia.FTCircuit cir = circ;
			if ( !string.IsNullOrEmpty( comboBoxTerminalStrip.Text ) )
			{
				GalriVia.FTComponent comp = circ.FindTerminalStrip( comboBoxTerminalStrip.Text, prj );
				if ( comp == null && prj != null )
					comp = prj.FindTerminalStrip( comboBoxTerminalStrip.Text, out cir );
				if ( comp != null ) terminalStripId = comp.ID;
				else terminalStripId = -1;
			}
		}
		
		/// <summary>
		/// Pages removed by HideTabPage are no longer children of the tab control, so they are
		/// disposed here; pages still in the control are disposed with the form.
		/// </summary>
		private void Form_FormClosed( object sender, FormClosedEventArgs e )
		{
			foreach( TabPage t in tabControl.TabPages )
				if( removedPages.Contains( t ) )
					removedPages.Remove( t );
			foreach( TabPage t in removedPages )
				t.Dispose();
		}

		/// Clean up any resources being used
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
				if( components != null )
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		private void InitializeComponent()
		{
			GalriVia.HatchingParameters hatching1 = new GalriVia.HatchingParameters();
			System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager( typeof( SelectedObjectsPropertiesDialog ) );
			this.buttonReset = new System.Windows.Forms.Button();
			this.labelDegrees = new System.Windows.Forms.Label();
			this.textBoxArcEnd = new System.Windows.Forms.TextBox();
			this.textBoxArcStart = new System.Windows.Forms.TextBox();
			this.labelLineWidth = new System.Windows.Forms.Label();
			this.labelArcEnd = new System.Windows.Forms.Label();
			this.groupBoxArc = new System.Windows.Forms.GroupBox();
			this.labelArcStart = new System.Windows.Forms.Label();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.labelEndCap = new System.Windows.Forms.Label();
			this.labelStartCap = new System.Windows.Forms.Label();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.groupBoxImageLocation = new System.Windows.Forms.GroupBox();
			this.radioButtonForeground = new System.Windows.Forms.RadioButton();
			this.radioButtonBackground = new System.Windows.Forms.RadioButton();
			this.checkBoxFillColor = new System.Windows.Forms.CheckBox();
			this.labelLineStyle = new System.Windows.Forms.Label();
			this.textBoxRotation = new System.Windows.Forms.TextBox();
			this.labelScaleY = new System.Windows.Forms.Label();
			this.groupBoxScale = new System.Windows.Forms.GroupBox();
			this.labelScaleX = new System.Windows.Forms.Label();
			this.textBoxScaleX = new System.Windows.Forms.TextBox();
			this.textBoxScaleY = new System.Windows.Forms.TextBox();
			this.checkBoxLineColor = new System.Windows.Forms.CheckBox();
			this.labelRotation = new System.Windows.Forms.Label();
			this.buttonFont = new System.Windows.Forms.Button();
			this.checkBoxPartsLists = new System.Windows.Forms.CheckBox();
			this.systemFontDialog = new System.Windows.Forms.FontDialog();
			this.checkBoxFrameText = new System.Windows.Forms.CheckBox();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.comboBoxLayer = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageDrawing = new System.Windows.Forms.TabPage();
			this.groupBoxFillMode = new System.Windows.Forms.GroupBox();
			this.radioButtonSector = new System.Windows.Forms.RadioButton();
			this.radioButtonPie = new System.Windows.Forms.RadioButton();
			this.checkBoxHatching = new System.Windows.Forms.CheckBox();
			this.endCapControl = new LineCtrls._c2a7_();
			this.lineStyleControl = new LineCtrls.LineStyleControl();
			this.colorControlLine = new LineCtrls.ColorControl();
			this.lineWidthControl = new LineCtrls._c2a9_();
			this.startCapControl = new LineCtrls._c2a7_();
			this.groupBoxLineColor = new System.Windows.Forms.GroupBox();
			this.groupBoxFillColor = new System.Windows.Forms.GroupBox();
			this.colorControlFill = new LineCtrls.ColorControl();
			this.groupBoxHatching = new System.Windows.Forms.GroupBox();
			this.hatchingControl = new FTHatchingControl.HatchingControl();
			this.tabPageRepresentation = new System.Windows.Forms.TabPage();
			this.representationControl = new CompCtrls._c59_();
			this.tabPageContact = new System.Windows.Forms.TabPage();
			this.contactControl = new LabelCtrl._c2a6_();
			this.tabPageTerminal = new System.Windows.Forms.TabPage();
			this.checkBoxTargetDescription = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonStripProperties = new System.Windows.Forms.Button();
			this.checkBoxStripObjectId = new System.Windows.Forms.CheckBox();
			this.buttonNewStrip = new System.Windows.Forms.Button();
			this.comboBoxTerminalStrip = new System.Windows.Forms.ComboBox();
			this.groupBoxDirection = new System.Windows.Forms.GroupBox();
			this.radioButtonReverse = new System.Windows.Forms.RadioButton();
			this.checkBoxDirectionArrow = new System.Windows.Forms.CheckBox();
			this.radioButtonIntExt = new System.Windows.Forms.RadioButton();
			this.radioButtonExtInt = new System.Windows.Forms.RadioButton();
			this.checkBoxObjectId = new System.Windows.Forms.CheckBox();
			this.checkBoxTubeLists = new System.Windows.Forms.CheckBox();
			this.checkBoxWiringLists = new System.Windows.Forms.CheckBox();
			this.tabPageIdent = new System.Windows.Forms.TabPage();
			this.designationControl = new DsgnCtrl.DetailedDesignationControl();
			this.groupBoxArc.SuspendLayout();
			this.groupBoxImageLocation.SuspendLayout();
			this.groupBoxScale.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPageDrawing.SuspendLayout();
			this.groupBoxFillMode.SuspendLayout();
			this.groupBoxFillColor.SuspendLayout();
			this.groupBoxHatching.SuspendLayout();
			this.tabPageRepresentation.SuspendLayout();
			this.tabPageContact.SuspendLayout();
			this.tabPageTerminal.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBoxDirection.SuspendLayout();
			this.tabPageIdent.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonReset
			// 
			this.buttonReset.Location = new System.Drawing.Point( 439, 256 );
			this.buttonReset.Name = "_f26a_";
			this.buttonReset.Size = new System.Drawing.Size( 118, 23 );
			this.buttonReset.TabIndex = 21;
			this.buttonReset.Text = "~ButtonReset";
			this.buttonReset.UseVisualStyleBackColor = true;
			this.buttonReset.Click += new System.EventHandler( this.buttonReset_Click );
			// 
			// labelDegrees
			// 
			this.labelDegrees.AutoSize = true;
			this.labelDegrees.Location = new System.Drawing.Point( 249, 106 );
			this.labelDegrees.Name = "_f12a9_";
			this.labelDegrees.Size = new System.Drawing.Size( 90, 13 );
			this.labelDegrees.TabIndex = 4;
			this.labelDegrees.Text = "~AngularDegrees";
			// 
			// textBoxArcEnd
			// 
			this.textBoxArcEnd.Location = new System.Drawing.Point( 123, 41 );
			this.textBoxArcEnd.Name = "_f12ab_";
			this.textBoxArcEnd.Size = new System.Drawing.Size( 77, 20 );
			this.textBoxArcEnd.TabIndex = 3;
			this.textBoxArcEnd.TextChanged += new System.EventHandler( this.textBox_TextChanged );
			// 
			// textBoxArcStart
			// 
			this.textBoxArcStart.Location = new System.Drawing.Point( 123, 15 );
			this.textBoxArcStart.Name = "_f12ad_";
			this.textBoxArcStart.Size = new System.Drawing.Size( 77, 20 );
			this.textBoxArcStart.TabIndex = 1;
			this.textBoxArcStart.TextChanged += new System.EventHandler( this.textBox_TextChanged );
			// 
			// labelLineWidth
			// 
			this.labelLineWidth.AutoSize = true;
			this.labelLineWidth.Location = new System.Drawing.Point( 32, 218 );
			this.labelLineWidth.Name = "_f12aa_";
			this.labelLineWidth.Size = new System.Drawing.Size( 88, 13 );
			this.labelLineWidth.TabIndex = 14;
			this.labelLineWidth.Text = "~LabelLineWidth";
			// 
			// labelArcEnd
			// 
			this.labelArcEnd.AutoSize = true;
			this.labelArcEnd.Location = new System.Drawing.Point( 6, 44 );
			this.labelArcEnd.Name = "_f8b0_";
			this.labelArcEnd.Size = new System.Drawing.Size( 90, 13 );
			this.labelArcEnd.TabIndex = 2;
			this.labelArcEnd.Text = "~ArcEndingAngle";
			// 
			// groupBoxArc
			// 
			this.groupBoxArc.Controls.Add( this.textBoxArcEnd );
			this.groupBoxArc.Controls.Add( this.textBoxArcStart );
			this.groupBoxArc.Controls.Add( this.labelArcEnd );
			this.groupBoxArc.Controls.Add( this.labelArcStart );
			this.groupBoxArc.Location = new System.Drawing.Point( 351, 51 );
			this.groupBoxArc.Name = "_f12ae_";
			this.groupBoxArc.Size = new System.Drawing.Size( 206, 68 );
			this.groupBoxArc.TabIndex = 1;
			this.groupBoxArc.TabStop = false;
			this.groupBoxArc.Text = "~MathArc";
			// 
			// labelArcStart
			// 
			this.labelArcStart.AutoSize = true;
			this.labelArcStart.Location = new System.Drawing.Point( 6, 18 );
			this.labelArcStart.Name = "_f89f_";
			this.labelArcStart.Size = new System.Drawing.Size( 93, 13 );
			this.labelArcStart.TabIndex = 0;
			this.labelArcStart.Text = "~ArcStartingAngle";
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point( 434, 413 );
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size( 75, 23 );
			this.ButtonCancel.TabIndex = 8;
			this.ButtonCancel.Text = "~ButtonCancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			// 
			// labelEndCap
			// 
			this.labelEndCap.AutoSize = true;
			this.labelEndCap.Location = new System.Drawing.Point( 313, 218 );
			this.labelEndCap.Name = "_f12b0_";
			this.labelEndCap.Size = new System.Drawing.Size( 98, 13 );
			this.labelEndCap.TabIndex = 18;
			this.labelEndCap.Text = "~LabelLineEndCap";
			// 
			// labelStartCap
			// 
			this.labelStartCap.AutoSize = true;
			this.labelStartCap.Location = new System.Drawing.Point( 313, 190 );
			this.labelStartCap.Name = "_f12b1_";
			this.labelStartCap.Size = new System.Drawing.Size( 101, 13 );
			this.labelStartCap.TabIndex = 16;
			this.labelStartCap.Text = "~LabelLineStartCap";
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point( 353, 413 );
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size( 75, 23 );
			this.ButtonOK.TabIndex = 7;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler( this.buttonOK_Click );
			// 
			// groupBoxImageLocation
			// 
			this.groupBoxImageLocation.Controls.Add( this.radioButtonForeground );
			this.groupBoxImageLocation.Controls.Add( this.radioButtonBackground );
			this.groupBoxImageLocation.Location = new System.Drawing.Point( 6, 245 );
			this.groupBoxImageLocation.Name = "_f12b2_";
			this.groupBoxImageLocation.Size = new System.Drawing.Size( 427, 38 );
			this.groupBoxImageLocation.TabIndex = 20;
			this.groupBoxImageLocation.TabStop = false;
			// 
			// radioButtonForeground
			// 
			this.radioButtonForeground.AutoSize = true;
			this.radioButtonForeground.Location = new System.Drawing.Point( 206, 14 );
			this.radioButtonForeground.Name = "_f12b3_";
			this.radioButtonForeground.Size = new System.Drawing.Size( 187, 17 );
			this.radioButtonForeground.TabIndex = 1;
			this.radioButtonForeground.TabStop = true;
			this.radioButtonForeground.Text = "~OptionImageLocationForeground";
			this.radioButtonForeground.UseVisualStyleBackColor = true;
			// 
			// radioButtonBackground
			// 
			this.radioButtonBackground.AutoSize = true;
			this.radioButtonBackground.Location = new System.Drawing.Point( 9, 14 );
			this.radioButtonBackground.Name = "_f12b4_";
			this.radioButtonBackground.Size = new System.Drawing.Size( 191, 17 );
			this.radioButtonBackground.TabIndex = 0;
			this.radioButtonBackground.TabStop = true;
			this.radioButtonBackground.Text = "~OptionImageLocationBackground";
			this.radioButtonBackground.UseVisualStyleBackColor = true;
			// 
			// checkBoxFillColor
			// 
			this.checkBoxFillColor.AutoSize = true;
			this.checkBoxFillColor.Location = new System.Drawing.Point( 160, 131 );
			this.checkBoxFillColor.Name = "_f12b5_";
			this.checkBoxFillColor.Size = new System.Drawing.Size( 113, 17 );
			this.checkBoxFillColor.TabIndex = 7;
			this.checkBoxFillColor.Text = "~FillAreaWithColor";
			this.checkBoxFillColor.UseVisualStyleBackColor = true;
			this.checkBoxFillColor.CheckedChanged += new System.EventHandler( this.checkBoxFillColor_CheckedChanged );
			// 
			// labelLineStyle
			// 
			this.labelLineStyle.AutoSize = true;
			this.labelLineStyle.Location = new System.Drawing.Point( 32, 190 );
			this.labelLineStyle.Name = "_f12b6_";
			this.labelLineStyle.Size = new System.Drawing.Size( 83, 13 );
			this.labelLineStyle.TabIndex = 12;
			this.labelLineStyle.Text = "~LabelLineStyle";
			// 
			// textBoxRotation
			// 
			this.textBoxRotation.Location = new System.Drawing.Point( 156, 103 );
			this.textBoxRotation.Name = "_f279_";
			this.textBoxRotation.Size = new System.Drawing.Size( 87, 20 );
			this.textBoxRotation.TabIndex = 3;
			this.textBoxRotation.TextChanged += new System.EventHandler( this.textBox_TextChanged );
			// 
			// labelScaleY
			// 
			this.labelScaleY.AutoSize = true;
			this.labelScaleY.Location = new System.Drawing.Point( 228, 15 );
			this.labelScaleY.Name = "_f3a5_";
			this.labelScaleY.Size = new System.Drawing.Size( 12, 13 );
			this.labelScaleY.TabIndex = 2;
			this.labelScaleY.Text = "y";
			// 
			// groupBoxScale
			// 
			this.groupBoxScale.Controls.Add( this.labelScaleY );
			this.groupBoxScale.Controls.Add( this.labelScaleX );
			this.groupBoxScale.Controls.Add( this.textBoxScaleX );
			this.groupBoxScale.Controls.Add( this.textBoxScaleY );
			this.groupBoxScale.Location = new System.Drawing.Point( 6, 51 );
			this.groupBoxScale.Name = "_f12b7_";
			this.groupBoxScale.Size = new System.Drawing.Size( 339, 38 );
			this.groupBoxScale.TabIndex = 0;
			this.groupBoxScale.TabStop = false;
			this.groupBoxScale.Text = "~LabelScale";
			// 
			// labelScaleX
			// 
			this.labelScaleX.AutoSize = true;
			this.labelScaleX.Location = new System.Drawing.Point( 72, 15 );
			this.labelScaleX.Name = "_f2b3_";
			this.labelScaleX.Size = new System.Drawing.Size( 12, 13 );
			this.labelScaleX.TabIndex = 0;
			this.labelScaleX.Text = "x";
			// 
			// textBoxScaleX
			// 
			this.textBoxScaleX.Location = new System.Drawing.Point( 90, 12 );
			this.textBoxScaleX.Name = "_f275_";
			this.textBoxScaleX.Size = new System.Drawing.Size( 87, 20 );
			this.textBoxScaleX.TabIndex = 1;
			this.textBoxScaleX.TextChanged += new System.EventHandler( this.textBox_TextChanged );
			// 
			// textBoxScaleY
			// 
			this.textBoxScaleY.Location = new System.Drawing.Point( 246, 12 );
			this.textBoxScaleY.Name = "_f276_";
			this.textBoxScaleY.Size = new System.Drawing.Size( 87, 20 );
			this.textBoxScaleY.TabIndex = 3;
			this.textBoxScaleY.TextChanged += new System.EventHandler( this.textBox_TextChanged );
			// 
			// checkBoxLineColor
			// 
			this.checkBoxLineColor.AutoSize = true;
			this.checkBoxLineColor.Location = new System.Drawing.Point( 14, 131 );
			this.checkBoxLineColor.Name = "_f3a9_";
			this.checkBoxLineColor.Size = new System.Drawing.Size( 111, 17 );
			this.checkBoxLineColor.TabIndex = 5;
			this.checkBoxLineColor.Text = "~DoOverrideColor";
			this.checkBoxLineColor.UseVisualStyleBackColor = true;
			this.checkBoxLineColor.CheckedChanged += new System.EventHandler( this.checkBoxLineColor_CheckedChanged );
			// 
			// labelRotation
			// 
			this.labelRotation.AutoSize = true;
			this.labelRotation.Location = new System.Drawing.Point( 32, 106 );
			this.labelRotation.Name = "_f12b8_";
			this.labelRotation.Size = new System.Drawing.Size( 80, 13 );
			this.labelRotation.TabIndex = 2;
			this.labelRotation.Text = "~LabelRotation";
			// 
			// buttonFont
			// 
			this.buttonFont.Location = new System.Drawing.Point( 6, 16 );
			this.buttonFont.Name = "_f12b9_";
			this.buttonFont.Size = new System.Drawing.Size( 128, 23 );
			this.buttonFont.TabIndex = 22;
			this.buttonFont.Text = "~ButtonFont";
			this.buttonFont.UseVisualStyleBackColor = true;
			this.buttonFont.Click += new System.EventHandler( this.buttonFont_Click );
			// 
			// checkBoxPartsLists
			// 
			this.checkBoxPartsLists.AutoSize = true;
			this.checkBoxPartsLists.Location = new System.Drawing.Point( 367, 14 );
			this.checkBoxPartsLists.Name = "_f12ba_";
			this.checkBoxPartsLists.Size = new System.Drawing.Size( 166, 17 );
			this.checkBoxPartsLists.TabIndex = 0;
			this.checkBoxPartsLists.Text = "~OptionDoDisplayInPartsLists";
			this.checkBoxPartsLists.UseVisualStyleBackColor = true;
			// 
			// systemFontDialog
			// 
			this.systemFontDialog.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			// 
			// checkBoxFrameText
			// 
			this.checkBoxFrameText.AutoSize = true;
			this.checkBoxFrameText.Location = new System.Drawing.Point( 140, 20 );
			this.checkBoxFrameText.Name = "_f12bc_";
			this.checkBoxFrameText.Size = new System.Drawing.Size( 114, 17 );
			this.checkBoxFrameText.TabIndex = 23;
			this.checkBoxFrameText.Text = "~OptionFrameText";
			this.checkBoxFrameText.UseVisualStyleBackColor = true;
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.buttonHelp.Location = new System.Drawing.Point( 515, 413 );
			this.buttonHelp.Name = "_f5c_";
			this.buttonHelp.Size = new System.Drawing.Size( 75, 23 );
			this.buttonHelp.TabIndex = 0;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler( this.buttonHelp_Click );
			// 
			// comboBoxLayer
			// 
			this.comboBoxLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLayer.FormattingEnabled = true;
			this.comboBoxLayer.Location = new System.Drawing.Point( 93, 12 );
			this.comboBoxLayer.Name = "_f316_";
			this.comboBoxLayer.Size = new System.Drawing.Size( 249, 21 );
			this.comboBoxLayer.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point( 13, 15 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size( 66, 13 );
			this.label3.TabIndex = 0;
			this.label3.Text = "~LabelLayer";
			// 
			// tabControl
			// 
			this.tabControl.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.tabControl.Controls.Add( this.tabPageIdent );
			this.tabControl.Controls.Add( this.tabPageDrawing );
			this.tabControl.Controls.Add( this.tabPageRepresentation );
			this.tabControl.Controls.Add( this.tabPageContact );
			this.tabControl.Controls.Add( this.tabPageTerminal );
			this.tabControl.Location = new System.Drawing.Point( 12, 83 );
			this.tabControl.Name = "_f262_";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size( 578, 316 );
			this.tabControl.TabIndex = 9;
			// 
			// tabPageDrawing
			// 
			this.tabPageDrawing.Controls.Add( this.groupBoxFillMode );
			this.tabPageDrawing.Controls.Add( this.checkBoxHatching );
			this.tabPageDrawing.Controls.Add( this.groupBoxScale );
			this.tabPageDrawing.Controls.Add( this.buttonReset );
			this.tabPageDrawing.Controls.Add( this.endCapControl );
			this.tabPageDrawing.Controls.Add( this.labelRotation );
			this.tabPageDrawing.Controls.Add( this.checkBoxFrameText );
			this.tabPageDrawing.Controls.Add( this.labelEndCap );
			this.tabPageDrawing.Controls.Add( this.buttonFont );
			this.tabPageDrawing.Controls.Add( this.labelDegrees );
			this.tabPageDrawing.Controls.Add( this.lineStyleControl );
			this.tabPageDrawing.Controls.Add( this.checkBoxLineColor );
			this.tabPageDrawing.Controls.Add( this.labelStartCap );
			this.tabPageDrawing.Controls.Add( this.colorControlLine );
			this.tabPageDrawing.Controls.Add( this.groupBoxArc );
			this.tabPageDrawing.Controls.Add( this.textBoxRotation );
			this.tabPageDrawing.Controls.Add( this.groupBoxImageLocation );
			this.tabPageDrawing.Controls.Add( this.lineWidthControl );
			this.tabPageDrawing.Controls.Add( this.startCapControl );
			this.tabPageDrawing.Controls.Add( this.labelLineStyle );
			this.tabPageDrawing.Controls.Add( this.checkBoxFillColor );
			this.tabPageDrawing.Controls.Add( this.labelLineWidth );
			this.tabPageDrawing.Controls.Add( this.groupBoxLineColor );
			this.tabPageDrawing.Controls.Add( this.groupBoxFillColor );
			this.tabPageDrawing.Controls.Add( this.groupBoxHatching );
			this.tabPageDrawing.Location = new System.Drawing.Point( 4, 22 );
			this.tabPageDrawing.Name = "_f269_";
			this.tabPageDrawing.Padding = new System.Windows.Forms.Padding( 3 );
			this.tabPageDrawing.Size = new System.Drawing.Size( 570, 290 );
			this.tabPageDrawing.TabIndex = 0;
			this.tabPageDrawing.Text = "~TabDrawingProperties";
			this.tabPageDrawing.UseVisualStyleBackColor = true;
			// 
			// groupBoxFillMode
			// 
			this.groupBoxFillMode.Controls.Add( this.radioButtonSector );
			this.groupBoxFillMode.Controls.Add( this.radioButtonPie );
			this.groupBoxFillMode.Location = new System.Drawing.Point( 444, 131 );
			this.groupBoxFillMode.Name = "_f12d0_";
			this.groupBoxFillMode.Size = new System.Drawing.Size( 113, 50 );
			this.groupBoxFillMode.TabIndex = 11;
			this.groupBoxFillMode.TabStop = false;
			this.groupBoxFillMode.Text = "~TitleFillMode";
			// 
			// radioButtonSector
			// 
			this.radioButtonSector.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonSector.BackColor = System.Drawing.SystemColors.Control;
			this.radioButtonSector.Image = global::FluidTools.Properties.Resources.filled_arc_sector;
			this.radioButtonSector.Location = new System.Drawing.Point( 59, 19 );
			this.radioButtonSector.Name = "_f12d1_";
			this.radioButtonSector.Size = new System.Drawing.Size( 48, 25 );
			this.radioButtonSector.TabIndex = 1;
			this.radioButtonSector.UseVisualStyleBackColor = true;
			// 
			// radioButtonPie
			// 
			this.radioButtonPie.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonPie.BackColor = System.Drawing.SystemColors.Control;
			this.radioButtonPie.Image = global::FluidTools.Properties.Resources.filled_arc_pie;
			this.radioButtonPie.Location = new System.Drawing.Point( 6, 19 );
			this.radioButtonPie.Name = "_f12d2_";
			this.radioButtonPie.Size = new System.Drawing.Size( 48, 25 );
			this.radioButtonPie.TabIndex = 0;
			this.radioButtonPie.UseVisualStyleBackColor = true;
			// 
			// checkBoxHatching
			// 
			this.checkBoxHatching.AutoSize = true;
			this.checkBoxHatching.Location = new System.Drawing.Point( 306, 131 );
			this.checkBoxHatching.Name = "_f12cb_";
			this.checkBoxHatching.Size = new System.Drawing.Size( 96, 17 );
			this.checkBoxHatching.TabIndex = 9;
			this.checkBoxHatching.Text = "~TitleHatching";
			this.checkBoxHatching.UseVisualStyleBackColor = true;
			this.checkBoxHatching.CheckedChanged += new System.EventHandler( this.checkBoxHatching_CheckedChanged );
			// 
			// endCapControl
			// 
			this.endCapControl.cap = GalriVia.LineEndCap.CAP_NONE;
			this.endCapControl.Location = new System.Drawing.Point( 423, 214 );
			this.endCapControl.Name = "_f12af_";
			this.endCapControl.Size = new System.Drawing.Size( 128, 21 );
			this.endCapControl.TabIndex = 19;
			// 
			// lineStyleControl
			// 
			this.lineStyleControl.Location = new System.Drawing.Point( 156, 187 );
			this.lineStyleControl.Name = "_f3a7_";
			this.lineStyleControl.Size = new System.Drawing.Size( 128, 21 );
			this.lineStyleControl.style = GalriVia.LineStyle.STY_STDLINE;
			this.lineStyleControl.TabIndex = 13;
			// 
			// colorControlLine
			// 
			this.colorControlLine.color = System.Drawing.Color.Black;
			this.colorControlLine.Location = new System.Drawing.Point( 12, 152 );
			this.colorControlLine.Name = "_f23b_";
			this.colorControlLine.Size = new System.Drawing.Size( 128, 21 );
			this.colorControlLine.TabIndex = 6;
			// 
			// lineWidthControl
			// 
			this.lineWidthControl.Location = new System.Drawing.Point( 156, 214 );
			this.lineWidthControl.Name = "_f3a8_";
			this.lineWidthControl.Size = new System.Drawing.Size( 128, 21 );
			this.lineWidthControl.TabIndex = 15;
			this.lineWidthControl.thickness = 0D;
			// 
			// startCapControl
			// 
			this.startCapControl.cap = GalriVia.LineEndCap.CAP_NONE;
			this.startCapControl.Location = new System.Drawing.Point( 423, 187 );
			this.startCapControl.Name = "_f12ac_";
			this.startCapControl.Size = new System.Drawing.Size( 128, 21 );
			this.startCapControl.TabIndex = 17;
			// 
			// groupBoxLineColor
			// 
			this.groupBoxLineColor.Location = new System.Drawing.Point( 6, 131 );
			this.groupBoxLineColor.Name = "_f12cc_";
			this.groupBoxLineColor.Size = new System.Drawing.Size( 140, 50 );
			this.groupBoxLineColor.TabIndex = 6;
			this.groupBoxLineColor.TabStop = false;
			// 
			// groupBoxFillColor
			// 
			this.groupBoxFillColor.Controls.Add( this.colorControlFill );
			this.groupBoxFillColor.Location = new System.Drawing.Point( 152, 131 );
			this.groupBoxFillColor.Name = "_f12cd_";
			this.groupBoxFillColor.Size = new System.Drawing.Size( 140, 50 );
			this.groupBoxFillColor.TabIndex = 8;
			this.groupBoxFillColor.TabStop = false;
			// 
			// colorControlFill
			// 
			this.colorControlFill.color = System.Drawing.Color.Black;
			this.colorControlFill.Location = new System.Drawing.Point( 6, 21 );
			this.colorControlFill.Name = "_f12ca_";
			this.colorControlFill.Size = new System.Drawing.Size( 128, 21 );
			this.colorControlFill.TabIndex = 18;
			// 
			// groupBoxHatching
			// 
			this.groupBoxHatching.Controls.Add( this.hatchingControl );
			this.groupBoxHatching.Location = new System.Drawing.Point( 298, 131 );
			this.groupBoxHatching.Name = "_f12ce_";
			this.groupBoxHatching.Size = new System.Drawing.Size( 140, 50 );
			this.groupBoxHatching.TabIndex = 10;
			this.groupBoxHatching.TabStop = false;
			// 
			// hatchingControl
			// 
			hatching1.Angle = 45D;
			hatching1.LineColor = System.Drawing.Color.Black;
			hatching1.LineStyle = GalriVia.LineStyle.STY_STDLINE;
			hatching1._f3ed1_ = 0.6;
			hatching1.Spacing = 5D;
			hatching1._f3ed5_ = "mm";
			this.hatchingControl.HatchingSettings = hatching1;
			this.hatchingControl.Location = new System.Drawing.Point( 6, 21 );
			this.hatchingControl.Name = "_f12cf_";
			this.hatchingControl.Size = new System.Drawing.Size( 128, 21 );
			this.hatchingControl.TabIndex = 0;
			// 
			// tabPageRepresentation
			// 
			this.tabPageRepresentation.Controls.Add( this.representationControl );
			this.tabPageRepresentation.Location = new System.Drawing.Point( 4, 22 );
			this.tabPageRepresentation.Name = "_f12bd_";
			this.tabPageRepresentation.Padding = new System.Windows.Forms.Padding( 3 );
			this.tabPageRepresentation.Size = new System.Drawing.Size( 570, 290 );
			this.tabPageRepresentation.TabIndex = 1;
			this.tabPageRepresentation.Text = "~LabelRepresentation";
			this.tabPageRepresentation.UseVisualStyleBackColor = true;
			// 
			// representationControl
			// 
			this.representationControl.Location = new System.Drawing.Point( 6, 6 );
			this.representationControl.Margin = new System.Windows.Forms.Padding( 0 );
			this.representationControl.Name = "_f11f8_";
			this.representationControl.Size = new System.Drawing.Size( 561, 280 );
			this.representationControl.TabIndex = 0;
			// 
			// tabPageContact
			// 
			this.tabPageContact.Controls.Add( this.contactControl );
			this.tabPageContact.Location = new System.Drawing.Point( 4, 22 );
			this.tabPageContact.Name = "_f12be_";
			this.tabPageContact.Padding = new System.Windows.Forms.Padding( 3 );
			this.tabPageContact.Size = new System.Drawing.Size( 570, 290 );
			this.tabPageContact.TabIndex = 2;
			this.tabPageContact.Text = "~ElectricContact";
			this.tabPageContact.UseVisualStyleBackColor = true;
			// 
			// contactControl
			// 
			this.contactControl.Location = new System.Drawing.Point( 16, 23 );
			this.contactControl.Margin = new System.Windows.Forms.Padding( 0 );
			this.contactControl.Name = "_f414_";
			this.contactControl.Size = new System.Drawing.Size( 272, 92 );
			this.contactControl.TabIndex = 0;
			// 
			// tabPageTerminal
			// 
			this.tabPageTerminal.Controls.Add( this.checkBoxTargetDescription );
			this.tabPageTerminal.Controls.Add( this.groupBox1 );
			this.tabPageTerminal.Controls.Add( this.groupBoxDirection );
			this.tabPageTerminal.Location = new System.Drawing.Point( 4, 22 );
			this.tabPageTerminal.Name = "_f12bf_";
			this.tabPageTerminal.Padding = new System.Windows.Forms.Padding( 3 );
			this.tabPageTerminal.Size = new System.Drawing.Size( 570, 290 );
			this.tabPageTerminal.TabIndex = 3;
			this.tabPageTerminal.Text = "~TitleElectricalTerminal";
			this.tabPageTerminal.UseVisualStyleBackColor = true;
			// 
			// checkBoxTargetDescription
			// 
			this.checkBoxTargetDescription.AutoSize = true;
			this.checkBoxTargetDescription.Location = new System.Drawing.Point( 12, 16 );
			this.checkBoxTargetDescription.Name = "_f12c4_";
			this.checkBoxTargetDescription.Size = new System.Drawing.Size( 182, 17 );
			this.checkBoxTargetDescription.TabIndex = 0;
			this.checkBoxTargetDescription.Text = "~OptionDisplayTargetDescription";
			this.checkBoxTargetDescription.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add( this.buttonStripProperties );
			this.groupBox1.Controls.Add( this.checkBoxStripObjectId );
			this.groupBox1.Controls.Add( this.buttonNewStrip );
			this.groupBox1.Controls.Add( this.comboBoxTerminalStrip );
			this.groupBox1.Location = new System.Drawing.Point( 6, 167 );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size( 370, 77 );
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "~TitleTerminalStrip";
			// 
			// buttonStripProperties
			// 
			this.buttonStripProperties.Location = new System.Drawing.Point( 132, 17 );
			this.buttonStripProperties.Name = "_f12c5_";
			this.buttonStripProperties.Size = new System.Drawing.Size( 113, 23 );
			this.buttonStripProperties.TabIndex = 1;
			this.buttonStripProperties.Text = "~ButtonProperties";
			this.buttonStripProperties.UseVisualStyleBackColor = true;
			this.buttonStripProperties.Click += new System.EventHandler( this.buttonStripProperties_Click );
			// 
			// checkBoxStripObjectId
			// 
			this.checkBoxStripObjectId.AutoSize = true;
			this.checkBoxStripObjectId.Location = new System.Drawing.Point( 6, 48 );
			this.checkBoxStripObjectId.Name = "_f12c2_";
			this.checkBoxStripObjectId.Size = new System.Drawing.Size( 140, 17 );
			this.checkBoxStripObjectId.TabIndex = 3;
			this.checkBoxStripObjectId.Text = "~OptionDisplayObjectID";
			this.checkBoxStripObjectId.UseVisualStyleBackColor = true;
			// 
			// buttonNewStrip
			// 
			this.buttonNewStrip.Location = new System.Drawing.Point( 251, 17 );
			this.buttonNewStrip.Name = "_f12c6_";
			this.buttonNewStrip.Size = new System.Drawing.Size( 113, 23 );
			this.buttonNewStrip.TabIndex = 2;
			this.buttonNewStrip.Text = "~ButtonCreateNewTerminalStrip";
			this.buttonNewStrip.UseVisualStyleBackColor = true;
			this.buttonNewStrip.Click += new System.EventHandler( this.buttonNewStrip_Click );
			// 
			// comboBoxTerminalStrip
			// 
			this.comboBoxTerminalStrip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTerminalStrip.FormattingEnabled = true;
			this.comboBoxTerminalStrip.Location = new System.Drawing.Point( 6, 19 );
			this.comboBoxTerminalStrip.Name = "_f12c3_";
			this.comboBoxTerminalStrip.Size = new System.Drawing.Size( 120, 21 );
			this.comboBoxTerminalStrip.TabIndex = 0;
			this.comboBoxTerminalStrip.SelectedIndexChanged += new System.EventHandler( this.comboBoxTerminalStrip_SelectedIndexChanged );
			// 
			// groupBoxDirection
			// 
			this.groupBoxDirection.Controls.Add( this.radioButtonReverse );
			this.groupBoxDirection.Controls.Add( this.checkBoxDirectionArrow );
			this.groupBoxDirection.Controls.Add( this.radioButtonIntExt );
			this.groupBoxDirection.Controls.Add( this.radioButtonExtInt );
			this.groupBoxDirection.Location = new System.Drawing.Point( 6, 39 );
			this.groupBoxDirection.Name = "_f264_";
			this.groupBoxDirection.Size = new System.Drawing.Size( 372, 122 );
			this.groupBoxDirection.TabIndex = 1;
			this.groupBoxDirection.TabStop = false;
			this.groupBoxDirection.Text = "~LabelDirection";
			// 
			// radioButtonReverse
			// 
			this.radioButtonReverse.AutoSize = true;
			this.radioButtonReverse.Location = new System.Drawing.Point( 126, 38 );
			this.radioButtonReverse.Name = "_f12c1_";
			this.radioButtonReverse.Size = new System.Drawing.Size( 176, 17 );
			this.radioButtonReverse.TabIndex = 2;
			this.radioButtonReverse.TabStop = true;
			this.radioButtonReverse.Text = "~ButtonReverseInternalExternal";
			this.radioButtonReverse.UseVisualStyleBackColor = true;
			// 
			// checkBoxDirectionArrow
			// 
			this.checkBoxDirectionArrow.AutoSize = true;
			this.checkBoxDirectionArrow.Location = new System.Drawing.Point( 6, 89 );
			this.checkBoxDirectionArrow.Name = "_f12c0_";
			this.checkBoxDirectionArrow.Size = new System.Drawing.Size( 160, 17 );
			this.checkBoxDirectionArrow.TabIndex = 3;
			this.checkBoxDirectionArrow.Text = "~OptionShowDirectionArrow";
			this.checkBoxDirectionArrow.UseVisualStyleBackColor = true;
			// 
			// radioButtonIntExt
			// 
			this.radioButtonIntExt.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonIntExt.AutoSize = true;
			this.radioButtonIntExt.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.radioButtonIntExt.Image = ((System.Drawing.Image)( resources.GetObject( "radioButtonIntExt.Image" ) ));
			this.radioButtonIntExt.Location = new System.Drawing.Point( 6, 19 );
			this.radioButtonIntExt.Name = "radioButtonIntExt";
			this.radioButtonIntExt.Size = new System.Drawing.Size( 54, 54 );
			this.radioButtonIntExt.TabIndex = 0;
			this.radioButtonIntExt.TabStop = true;
			this.radioButtonIntExt.UseVisualStyleBackColor = true;
			// 
			// radioButtonExtInt
			// 
			this.radioButtonExtInt.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonExtInt.AutoSize = true;
			this.radioButtonExtInt.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.radioButtonExtInt.Image = ((System.Drawing.Image)( resources.GetObject( "radioButtonExtInt.Image" ) ));
			this.radioButtonExtInt.Location = new System.Drawing.Point( 66, 19 );
			this.radioButtonExtInt.Name = "radioButtonExtInt";
			this.radioButtonExtInt.Size = new System.Drawing.Size( 54, 54 );
			this.radioButtonExtInt.TabIndex = 1;
			this.radioButtonExtInt.TabStop = true;
			this.radioButtonExtInt.UseVisualStyleBackColor = true;
			// 
			// checkBoxObjectId
			// 
			this.checkBoxObjectId.AutoSize = true;
			this.checkBoxObjectId.Location = new System.Drawing.Point( 12, 49 );
			this.checkBoxObjectId.Name = "_f12c7_";
			this.checkBoxObjectId.Size = new System.Drawing.Size( 140, 17 );
			this.checkBoxObjectId.TabIndex = 10;
			this.checkBoxObjectId.Text = "~OptionDisplayObjectID";
			this.checkBoxObjectId.UseVisualStyleBackColor = true;
			// 
			// checkBoxTubeLists
			// 
			this.checkBoxTubeLists.AutoSize = true;
			this.checkBoxTubeLists.Location = new System.Drawing.Point( 367, 37 );
			this.checkBoxTubeLists.Name = "_f12c8_";
			this.checkBoxTubeLists.Size = new System.Drawing.Size( 167, 17 );
			this.checkBoxTubeLists.TabIndex = 43;
			this.checkBoxTubeLists.Text = "~OptionDoDisplayInTubeLists";
			this.checkBoxTubeLists.UseVisualStyleBackColor = true;
			// 
			// checkBoxWiringLists
			// 
			this.checkBoxWiringLists.AutoSize = true;
			this.checkBoxWiringLists.Location = new System.Drawing.Point( 367, 60 );
			this.checkBoxWiringLists.Name = "_f12c9_";
			this.checkBoxWiringLists.Size = new System.Drawing.Size( 172, 17 );
			this.checkBoxWiringLists.TabIndex = 44;
			this.checkBoxWiringLists.Text = "~OptionDoDisplayInWiringLists";
			this.checkBoxWiringLists.UseVisualStyleBackColor = true;
			// 
			// tabPageIdent
			// 
			this.tabPageIdent.Controls.Add( this.designationControl );
			this.tabPageIdent.Location = new System.Drawing.Point( 4, 22 );
			this.tabPageIdent.Name = "tabPageIdent";
			this.tabPageIdent.Size = new System.Drawing.Size( 570, 290 );
			this.tabPageIdent.TabIndex = 4;
			this.tabPageIdent.Text = "~TabIdentificationDetails";
			this.tabPageIdent.UseVisualStyleBackColor = true;
			// 
			// designationControl
			// 
			this.designationControl.Location = new System.Drawing.Point( 3, 20 );
			this.designationControl.Name = "_f12d4_";
			this.designationControl.Size = new System.Drawing.Size( 551, 214 );
			this.designationControl.TabIndex = 1;
			// 
			// SelectedObjectsPropertiesDialog
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size( 602, 448 );
			this.Controls.Add( this.checkBoxWiringLists );
			this.Controls.Add( this.checkBoxTubeLists );
			this.Controls.Add( this.checkBoxObjectId );
			this.Controls.Add( this.checkBoxPartsLists );
			this.Controls.Add( this.tabControl );
			this.Controls.Add( this.comboBoxLayer );
			this.Controls.Add( this.label3 );
			this.Controls.Add( this.buttonHelp );
			this.Controls.Add( this.ButtonCancel );
			this.Controls.Add( this.ButtonOK );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "_ca4_";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "~TitleObjectProperties";
			this.Activated += new System.EventHandler( this.Form_Activated );
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.Form_FormClosed );
			this.Load += new System.EventHandler( this.Form_Load );
			this.groupBoxArc.ResumeLayout( false );
			this.groupBoxArc.PerformLayout();
			this.groupBoxImageLocation.ResumeLayout( false );
			this.groupBoxImageLocation.PerformLayout();
			this.groupBoxScale.ResumeLayout( false );
			this.groupBoxScale.PerformLayout();
			this.tabControl.ResumeLayout( false );
			this.tabPageDrawing.ResumeLayout( false );
			this.tabPageDrawing.PerformLayout();
			this.groupBoxFillMode.ResumeLayout( false );
			this.groupBoxFillColor.ResumeLayout( false );
			this.groupBoxHatching.ResumeLayout( false );
			this.tabPageRepresentation.ResumeLayout( false );
			this.tabPageContact.ResumeLayout( false );
			this.tabPageTerminal.ResumeLayout( false );
			this.tabPageTerminal.PerformLayout();
			this.groupBox1.ResumeLayout( false );
			this.groupBox1.PerformLayout();
			this.groupBoxDirection.ResumeLayout( false );
			this.groupBoxDirection.PerformLayout();
			this.tabPageIdent.ResumeLayout( false );
			this.ResumeLayout( false );
			this.PerformLayout();
		}
		#endregion
	}
}
