using System;
using System.Windows;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Controls;

using GalriVia;
using FTFontDialog;
using static GalriVia.XMLInOut;
using OptionsPage = ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base;
using static GalriVia.FTConst;

namespace FluidTools
{
	/// <summary>
	/// Options page logic that builds the custom cells (tri-connector style, display attributes,
	/// detailed designation, terminator) and handles their buttons. All chosen values are written
	/// back to the fields of parent.
	/// </summary>
	partial class PropertyDialogController : PropertyDialogControllerBase
	{
		PropertyDialog parent;

		Button terminatorPropertiesButton;
		
		/// <summary>
		/// Reference to the main frame (which has various routines we'll use here
		/// </summary>
		MainFrame mainFrame;

		/// <summary>
		/// The current circuit
		/// </summary>
		FTCircuit circ;

		/// <summary>
		/// the current project
		/// </summary>
		FTProject prj;

		FTFontDialog.FontDialog fdlg = new FTFontDialog.FontDialog();
		public Font font;
		public string FontNameDefault = SharedResources.default_font;

		public PropertyDialogController(PropertyDialog form)
		{
			parent = form;
			mainFrame = form._f23f_;

			circ = form.circ;
			prj = form.prj;
		}
		
		/// <summary>
		/// load the user attribute list into the display attribute checked list box.
		/// </summary>
		void LoadDisplayAttributes( CheckedListBox cbList, Dictionary< string, int > all_user_attribs, Dictionary< string, int > all_dki_attribs )
		{
			// Paired with circ._f2f46_() at the end of this method. Every path that calls
			// _f2f44_(false) in this class ends with _f2f46_().
			circ._f2f44_( false );
			FTProject prj = mainFrame._f1456_( circ );
			
			DataGridViewCellStyle dgvLightGrayTextStyle = new DataGridViewCellStyle();
			dgvLightGrayTextStyle.BackColor = Color.FromKnownColor( KnownColor.ControlLight );
			string lang = circ._f2efc_( prj );
			SharedResources.LanguageTable translations = SharedResources.GetTranslationTable( circ, prj );

            parent.display_attrib_list = new List< AttributeListItem >();
            // Cleared on every load so that names from an earlier call do not remain.
            dkiDuplicateAttribs.Clear();
			foreach ( string attrib_name in all_user_attribs.Keys )
			{
				try
				{
					if ( all_dki_attribs.ContainsKey( attrib_name ) )
					{
						dkiDuplicateAttribs.Add( attrib_name );
					}
					else
					{
						// Only an item that starts out indeterminate gets also_indet set.
						// DisplayAttribs_ItemCheck lets only those items cycle back through the
						// indeterminate state.
						CheckState state = CheckState.Indeterminate;
						if ( all_user_attribs[ attrib_name ] == 0 )
							state = CheckState.Unchecked;
						else if ( all_user_attribs[ attrib_name ] == 1 )
							state = CheckState.Checked;

						// A null attrib_name marks the item as a user-defined attribute, and AttributeListItem
						// adds the "user defined" suffix to its text.
						AttributeListItem item = new AttributeListItem( attrib_name, null, lang, state == CheckState.Indeterminate, translations, state );
						cbList.Items.Add( item, state );
						parent.display_attrib_list.Add( item );
					}
				}
				catch
				{
					// Any invalid name will cause this grid to fail! So ignore it silently, as it is usually an err that the user shouldn't care about.
					// and we want to absolutely succeed here to add these names to the grid
				}
			}

			foreach ( string dki_attribute in all_dki_attribs.Keys )
			{
				try
				{
					CheckState state = CheckState.Indeterminate;
					if ( all_dki_attribs[ dki_attribute ] == 0 )
						state = CheckState.Unchecked;
					else if ( all_dki_attribs[ dki_attribute ] == 1 )
						state = CheckState.Checked;

					AttributeListItem item = new AttributeListItem( dki_attribute, dki_attribute, lang, state == CheckState.Indeterminate, translations, state );

					// Whatever state the DKI dictionary holds for this attribute is overridden
					// here. The item is created above, but only the value passed to Items.Add sets
					// its box.
					if ( dki_attribute == FTConst.ObjectID )	// as a special case, the check state for the Object ID is taken from the Object ID option
					{
						if ( parent.OptionDisplayObjectID.Indeterminate )
							state = CheckState.Indeterminate;
						else if ( parent.OptionDisplayObjectID.Value )
							state = CheckState.Checked;
						else
							state = CheckState.Unchecked;
					}
					cbList.Items.Add( item, state );
					parent.display_attrib_list.Add( item );
				}
				catch
				{
					// Any invalid name will cause this grid to fail! So ignore it silently, as it is usually an err that the user shouldn't care about.
					// and we want to absolutely succeed here to add these names to the grid
				}
			}
			
			circ._f2f46_();
		}

		/// <summary>
		/// WinForms raises ItemCheck before the box changes. While this handler runs,
		/// GetItemCheckState still returns the old state for e.Index, so that index uses e.NewValue
		/// instead.
		/// </summary>
		private void DisplayAttribs_ItemCheck( System.Object sender, ItemCheckEventArgs e )
		{
			try
			{
				AttributeListItem item = parent.option_list.Items[ e.Index ] as AttributeListItem;
				// Three-state items cycle Unchecked -> Indeterminate -> Checked -> Unchecked.
				// Items without allowIndeterminate keep the normal two-state toggle.
				if ( item != null && item.allowIndeterminate )
				{
					switch ( e.CurrentValue )
					{
						case CheckState.Checked:
							e.NewValue = CheckState.Unchecked;
							break;
						case CheckState.Indeterminate:
							e.NewValue = CheckState.Checked;
							break;
						case CheckState.Unchecked:
							e.NewValue = CheckState.Indeterminate;
							break;
						default:
							break;
					}
				}
				// else don't bother changing the check state

				parent.display_attrib_list = new List<AttributeListItem>();
				// The list box is Sorted, so item order can differ from the order of
				// display_attrib_list. The list is therefore rebuilt in list-box order.
				for ( int index = 0; index < parent.option_list.Items.Count; ++index )
				{
					AttributeListItem item2 = (AttributeListItem)parent.option_list.Items[ index ];
					if ( index == e.Index )		// e.Index is the one which is about to change.
						item2.state = e.NewValue;
					else
						item2.state = (CheckState)parent.option_list.GetItemCheckState( index );
					parent.display_attrib_list.Add( item2 );

					// Keeps the Object ID option in step with its entry in this list.
					// AfterOptionValueChanged handles the opposite direction.
					if ( item2._f2d_ == FTConst.ObjectID && parent.OptionDisplayObjectID != null )
					{
						parent.OptionDisplayObjectID.Indeterminate = ( item2.state == CheckState.Indeterminate );
						if ( item2.state == CheckState.Checked )
							parent.OptionDisplayObjectID.Value = true;
						else if ( item2.state == CheckState.Unchecked )
							parent.OptionDisplayObjectID.Value = false;
                    }
				}
			}
			catch
			{}
		}
        
		public override void OptionCellCreated( object sender, OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs )
		{
			try
			{
				base.OptionCellCreated( sender, eventArgs );

				// The two radio buttons are taken by position. Controls[0] and Controls[1] must
				// stay in the order the cell creates them, or the images are swapped.
				if ( string.Equals( eventArgs.Ident, "LabelDirection", StringComparison.Ordinal ) )
				{
					BrineVio.RadioButtonCell radioButtonCell = sender as BrineVio.RadioButtonCell;
					if ( radioButtonCell != null && radioButtonCell.CellControl != null )
					{
						System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager( typeof( SelectedObjectsPropertiesDialog ) );

						RadioButton radioButtonIntExt = (RadioButton)radioButtonCell.CellControl.Controls[ 0 ];
						if ( radioButtonIntExt != null )
						{
							radioButtonIntExt.Image = (System.Drawing.Image)resources.GetObject( "radioButtonIntExt.Image" );
							radioButtonIntExt.Appearance = Appearance.Button;
						}

						RadioButton radioButtonExtInt = (RadioButton)radioButtonCell.CellControl.Controls[ 1 ];
						if ( radioButtonExtInt != null )
						{
							radioButtonExtInt.Image = (System.Drawing.Image)resources.GetObject( "radioButtonExtInt.Image" );
							radioButtonExtInt.Appearance = Appearance.Button;
						}
					}
				}
				
				if ( string.Equals( eventArgs.Ident, "TitleFillMode", StringComparison.Ordinal ) )
				{
					BrineVio.RadioButtonCell radioButtonCell = sender as BrineVio.RadioButtonCell;
					if ( radioButtonCell != null && radioButtonCell.CellControl != null )
					{
						System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager( typeof( SelectedObjectsPropertiesDialog ) );

						RadioButton radioButtonPie = (RadioButton)radioButtonCell.CellControl.Controls[ 0 ];
						if ( radioButtonPie != null )
						{
							radioButtonPie.Image = Properties.Resources.filled_arc_pie;
							radioButtonPie.Appearance = Appearance.Button;
						}

						RadioButton radioButtonSector = (RadioButton)radioButtonCell.CellControl.Controls[ 1 ];
						if ( radioButtonSector != null )
						{
							radioButtonSector.Image = Properties.Resources.filled_arc_sector;
							radioButtonSector.Appearance = Appearance.Button;
						}
					}
				}

				if ( string.Equals( eventArgs.Ident, "TriconCell", StringComparison.Ordinal ) )
				{
					BrineVio.CustomCell customArgs = sender as BrineVio.CustomCell;
					if ( customArgs != null )
					{
						parent._f11f8_ = new CompCtrls._c59_();
						SharedResources.TranslateControls( parent._f11f8_ );
						parent._f11f8_.BackColor = Color.FromKnownColor( KnownColor.Transparent );
						customArgs.CellControl = parent._f11f8_;

						parent._f11f8_.style = parent.TriConStyle;

						// Some options of the style control are turned off when the related parent
						// values differ. This must happen before Setup(), which builds the control
						// from these flags.
						if ( parent.numberOfTriConnectors != parent.numberOfTriConnectorsMarked )
							parent._f11f8_._f8d2_ = false;
						if ( parent.numberOfElectricTriConnectors != parent.numberOfTriConnectors )
							parent._f11f8_._f8d3_ = parent._f11f8_._f8d4_ = false;

						parent._f11f8_.Setup();
						// The callback is assigned after Setup(), so the setup itself does not
						// report a style change back.
						parent._f11f8_._f8d0_ = OnTriConStyleChanged;
					}
				}

				if ( string.Equals( eventArgs.Ident, "DisplayAttribsCell", StringComparison.Ordinal ) )
				{
					BrineVio.CustomCell customArgs = sender as BrineVio.CustomCell;
					if ( customArgs != null )
					{
						parent.option_list = new CheckedListBox();
						SharedResources.TranslateControls( parent.option_list );
						customArgs.CellControl = parent.option_list;

						parent.option_list.CheckOnClick = true;
						parent.option_list.Sorted = true;
						parent.option_list.BorderStyle = BorderStyle.None;
						parent.option_list.IntegralHeight = false;
						
						// When the cell is created again, the earlier display_attrib_list is
						// reused so the states the user already set are kept. The dictionaries are
						// read only on the first creation.
						if ( parent.display_attrib_list != null )
						{
							parent.option_list.SuspendLayout();
							foreach ( AttributeListItem item in parent.display_attrib_list )
							{ 
								parent.option_list.Items.Add( item, item.state );
							}
							parent.option_list.ResumeLayout();
						}
						else if ( ( parent.AllUserAttribs != null && parent.AllUserAttribs.Count > 0 )
						   || ( parent.AllDKIAttribs != null && parent.AllDKIAttribs.Count > 0 ) )
						{		
							LoadDisplayAttributes( parent.option_list, parent.AllUserAttribs, parent.AllDKIAttribs );
						}
						// The handler is attached after the list is filled, so adding items does
						// not run it.
						parent.option_list.ItemCheck += DisplayAttribs_ItemCheck;
					}
				}

				if ( string.Equals( eventArgs.Ident, "DetailedIDCell", StringComparison.Ordinal ) )
				{
					BrineVio.CustomCell customArgs = sender as BrineVio.CustomCell;
					if ( customArgs != null )
					{
						// Setup() must be called before any other member of this control is used.
						parent.designation_ctrl = new DsgnCtrl.DetailedDesignationControl();	// constructor is now parameterless. A call to Setup is required first.
						SharedResources.TranslateControls( parent.designation_ctrl );
						parent.designation_ctrl.BackColor = Color.FromKnownColor( KnownColor.Transparent );
						customArgs.CellControl = parent.designation_ctrl;
						// Passes false for the last flag but one when Shift is held while the cell
						// is created.
						parent.designation_ctrl.Setup( new FTComponent.DetailedDesignation(), "", -1/*NA*/, circ, prj, null, new TextBox(), new TextBox(), mainFrame._f401_, null, DesignationSystemChanged, ( Control.ModifierKeys != Keys.Shift ), null );
						parent.designation_ctrl.set_as_toggle_only();

						// The ints below hold a three-way state: a negative value means
						// indeterminate, 1 means checked and 0 means unchecked. OnBeforeOptionValueChanged writes
						// them back with the same encoding.
						if ( parent.DesignatingSystemDefined )
							parent.designation_ctrl.DesignatingSystem = parent.DesignatingSystemValue;
						else
							parent.designation_ctrl.Indeterminate = true;
						if ( parent.FreeArea_c < 0 )
							parent.designation_ctrl.checkBoxDefaultPrefixPostfix.CheckState = CheckState.Indeterminate;
						else
							parent.designation_ctrl.checkBoxDefaultPrefixPostfix.Checked = ( parent.FreeArea_c == 1 );
						if ( parent._f1205_ < 0 )
							parent.designation_ctrl.checkBoxSuppressIht.CheckState = CheckState.Indeterminate;
						else
							parent.designation_ctrl.checkBoxSuppressIht.Checked = ( parent._f1205_ == 1 );
						parent.designation_ctrl.textBoxPrefix.Text = parent.FreeArea_x;
						parent.designation_ctrl.textBoxPostfix.Text = parent.FreeArea_y;

						if ( parent.AutoTag_X_c < 0 )
						{
							parent.designation_ctrl.checkBoxIIns.CheckState = CheckState.Indeterminate;
							parent.designation_ctrl.checkBoxIIns.ThreeState = true;
						}
						else
						{
							parent.designation_ctrl.checkBoxIIns.Checked = ( parent.AutoTag_X_c == 1 );
							// The related text is loaded only while the box is unchecked. A
							// checked or indeterminate box leaves the text box empty.
							if ( !parent.designation_ctrl.checkBoxIIns.Checked )
								parent.designation_ctrl._fa04_.Text = parent.DesignationTag_X;
						}
						if ( parent.AutoTag_Y_c < 0 )
						{
							parent.designation_ctrl.checkBoxIPlc.CheckState = CheckState.Indeterminate;
							parent.designation_ctrl.checkBoxIPlc.ThreeState = true;
						}
						else
						{
							parent.designation_ctrl.checkBoxIPlc.Checked = ( parent.AutoTag_Y_c == 1 );
							if ( !parent.designation_ctrl.checkBoxIPlc.Checked )
								parent.designation_ctrl._fa03_.Text = parent.DesignationTag_Y;
						}
						if ( parent.AutoTag_Z_c < 0 )
						{
							parent.designation_ctrl.checkBoxIPid.CheckState = CheckState.Indeterminate;
							parent.designation_ctrl.checkBoxIPid.ThreeState = true;
						}
						else
						{
							parent.designation_ctrl.checkBoxIPid.Checked = ( parent.AutoTag_Z_c == 1 );
							if ( !parent.designation_ctrl.checkBoxIPid.Checked )
								parent.designation_ctrl._fa02_.Text = parent.DesignationTag_Z;
						}
					}
				}

				if ( string.Equals( eventArgs.Ident, "TerminatorCell", StringComparison.Ordinal ) )
				{
					BrineVio.CustomCell customArgs = sender as BrineVio.CustomCell;
					if ( customArgs != null )
					{
						parent.terminator_ctrl = new SymCtrl.SymbolComboBox();
						parent.terminator_ctrl.items = new ArrayList();
						// The first entry is an NA component that stands for "no terminator".
						// OnTerminatorSelected maps NA to None.
						parent.terminator_ctrl.items.Add( new FTComponent( FTObject.ObjectType.NA ) );
						// Only terminator types that exist in CommonTerms are offered, and they
						// are added in this fixed order.
						if ( parent.CommonTerms.ContainsKey( FTConnector.FittingType.BlindPlug ) )
							parent.terminator_ctrl.items.Add( parent.CommonTerms[ FTConnector.FittingType.BlindPlug ] );
						if ( parent.CommonTerms.ContainsKey( FTConnector.FittingType.Fitting ) )
							parent.terminator_ctrl.items.Add( parent.CommonTerms[ FTConnector.FittingType.Fitting ] );
						if ( parent.CommonTerms.ContainsKey( FTConnector.FittingType._e1d2_ ) )
							parent.terminator_ctrl.items.Add( parent.CommonTerms[ FTConnector.FittingType._e1d2_ ] );
						if ( parent.CommonTerms.ContainsKey( FTConnector.FittingType._e1cf_ ) )
							parent.terminator_ctrl.items.Add( parent.CommonTerms[ FTConnector.FittingType._e1cf_ ] );
						if ( parent.CommonTerms.ContainsKey( FTConnector.FittingType.Silencer ) )
							parent.terminator_ctrl.items.Add( parent.CommonTerms[ FTConnector.FittingType.Silencer ] );
						if ( parent.CommonTerms.ContainsKey( FTConnector.FittingType._e1d0_ ) )
							parent.terminator_ctrl.items.Add( parent.CommonTerms[ FTConnector.FittingType._e1d0_ ] );
						if ( parent.CommonTerms.ContainsKey( FTConnector.FittingType._e1d1_ ) )
							parent.terminator_ctrl.items.Add( parent.CommonTerms[ FTConnector.FittingType._e1d1_ ] );
						if ( parent.CommonTerms.ContainsKey( FTConnector.FittingType._f33ae_ ) )
							parent.terminator_ctrl.items.Add( parent.CommonTerms[ FTConnector.FittingType._f33ae_ ] );
						parent.terminator_ctrl._f8d0_ = OnTerminatorSelected;

						parent.terminator_ctrl.BackColor = Color.FromKnownColor( KnownColor.Transparent );
						customArgs.CellControl = parent.terminator_ctrl;

						// Preselects the current terminator. If it is not in CommonTerms, nothing
						// is selected.
						if ( parent.CommonTerms.ContainsKey( parent.ConnectionTerminator.Value ) )
							parent.terminator_ctrl.SymDraw = parent.CommonTerms[ parent.ConnectionTerminator.Value ];
					}
				}

				if ( string.Equals( eventArgs.Ident, "TerminatorProperties", StringComparison.Ordinal ) )
				{
					BrineVio.ButtonCell o = sender as BrineVio.ButtonCell;
					if ( o != null )
					{
						terminatorPropertiesButton = o.CellControl;
						// No terminator properties exist for NA, None or _e1d2_. The button is
						// disabled for these, and any option that is not indeterminate is switched
						// off. OnTerminatorSelected applies the same rule again after every
						// selection.
						if ( parent.ConnectionTerminator.Value == 0/*NA*/ || parent.ConnectionTerminator.Value == FTConnector.FittingType.None || parent.ConnectionTerminator.Value == FTConnector.FittingType._e1d2_ )
						{
							terminatorPropertiesButton.Enabled = false;
							if ( !parent.OptionDisplayTermObjectID.Indeterminate )
								parent.OptionDisplayTermObjectID.Value = false;
							if ( !parent.OptionDoDisplayTermInPartsLists.Indeterminate )
								parent.OptionDoDisplayTermInPartsLists.Value = false;
						}
					}
				}
				
				if ( string.Equals( eventArgs.Ident, "LabelLevel", StringComparison.Ordinal ) )
				{
					// The label-level combo is enabled only when the bridge cell is enabled, not
					// indeterminate and set to "s".
					BrineVio.RadioButtonCell lineIsBridge = eventArgs.OptionsDialogControl.GetOptionCell( "LabelElectricBridge" ) as BrineVio.RadioButtonCell;
					BrineVio.ComboBoxCell labelAtLevel = eventArgs.OptionsDialogControl.GetOptionCell( "LabelLevel" ) as BrineVio.ComboBoxCell;
						
					if ( lineIsBridge != null && labelAtLevel != null )
						labelAtLevel.Enabled = lineIsBridge.Enabled && !lineIsBridge.Indeterminate && lineIsBridge.Value == "s";
				}

				if ( string.Equals( eventArgs.Ident, "DKITubeCrossSection", StringComparison.Ordinal ) )
				{
					BrineVio.TextBoxCell o = eventArgs.OptionsDialogControl.GetOptionCell( "DKITubeCrossSection" ) as BrineVio.TextBoxCell;
					if ( o != null )
					{
						o.CellControl.Enter += new System.EventHandler( CrossSection_Enter );
						// The name is set so that CrossSection_Enter can tell these two boxes
						// apart from any other TextBox.
						o.CellControl.Name = "DKITubeCrossSection";
					}
				}

				if ( string.Equals( eventArgs.Ident, "DKICableCrossSection", StringComparison.Ordinal ) )
				{
					BrineVio.TextBoxCell o = eventArgs.OptionsDialogControl.GetOptionCell( "DKICableCrossSection" ) as BrineVio.TextBoxCell;
					if ( o != null )
					{
						o.CellControl.Enter += new System.EventHandler( CrossSection_Enter );
						o.CellControl.Name = "DKICableCrossSection";
					}
				}
			}
			catch
			{}
		}

		/// <summary>
		/// When an empty cross-section box gets focus, it is prefilled with "Ø" and the caret is
		/// placed after it. A box that already holds text is left as it is.
		/// </summary>
		protected virtual void CrossSection_Enter( object sender, System.EventArgs e )
		{
			TextBox value_box = sender as TextBox;
			if ( value_box != null && ( value_box.Name == "DKITubeCrossSection" || value_box.Name == "DKICableCrossSection" ) && string.IsNullOrEmpty( value_box.Text ) )
			{
				value_box.Text = "Ø";
				value_box.SelectionStart = 1;
				value_box.SelectionLength = 0;
			}
		}

		public override void OnBeforeOptionValueChanged( object sender, OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs )
		{
			try
			{
				base.OnBeforeOptionValueChanged( sender, eventArgs );

				BrineVio.CustomCell customArgs = sender as BrineVio.CustomCell;
				if ( customArgs != null )
				{
					// The CellControl check makes sure that only the control created in
					// OptionCellCreated is read back. A stale or foreign control is ignored.
					if ( string.Equals( eventArgs.Ident, "DetailedIDCell", StringComparison.Ordinal ) && customArgs.CellControl == parent.designation_ctrl )
					{
						parent.DesignatingSystemValue = parent.designation_ctrl.DesignatingSystem;
						if ( parent.designation_ctrl.checkBoxDefaultPrefixPostfix.CheckState == CheckState.Indeterminate )
							parent.FreeArea_c = -1;
						else
							parent.FreeArea_c = parent.designation_ctrl.checkBoxDefaultPrefixPostfix.Checked ? 1 : 0;
						if ( parent.designation_ctrl.checkBoxSuppressIht.CheckState == CheckState.Indeterminate )
							parent._f1205_ = -1;
						else
							parent._f1205_ = parent.designation_ctrl.checkBoxSuppressIht.Checked ? 1 : 0;
						parent.FreeArea_x = parent.designation_ctrl.textBoxPrefix.Text;
						parent.FreeArea_y = parent.designation_ctrl.textBoxPostfix.Text;

						if ( parent.designation_ctrl.checkBoxIIns.CheckState == CheckState.Indeterminate )
							parent.AutoTag_X_c = -1;
						else
							parent.AutoTag_X_c = parent.designation_ctrl.checkBoxIIns.Checked ? 1 : 0;
						// The texts are always copied back, even when their box is checked.
						// OptionCellCreated, however, loads them only while the box is unchecked.
						parent.DesignationTag_X = parent.designation_ctrl._fa04_.Text;

						if ( parent.designation_ctrl.checkBoxIPlc.CheckState == CheckState.Indeterminate )
							parent.AutoTag_Y_c = -1;
						else
							parent.AutoTag_Y_c = parent.designation_ctrl.checkBoxIPlc.Checked ? 1 : 0;
						parent.DesignationTag_Y = parent.designation_ctrl._fa03_.Text;

						if ( parent.designation_ctrl.checkBoxIPid.CheckState == CheckState.Indeterminate )
							parent.AutoTag_Z_c = -1;
						else
							parent.AutoTag_Z_c = parent.designation_ctrl.checkBoxIPid.Checked ? 1 : 0;
						parent.DesignationTag_Z = parent.designation_ctrl._fa02_.Text;
					}

					if ( string.Equals( eventArgs.Ident, "DisplayAttribsCell", StringComparison.Ordinal ) && customArgs.CellControl == parent.option_list )
					{
						parent.display_attrib_list = new List<AttributeListItem>();
						for ( int index = 0; index < parent.option_list.Items.Count; ++index )
						{
							AttributeListItem item = (AttributeListItem)parent.option_list.Items[ index ];
							// The final states are taken from the list box itself, in list-box
							// (sorted) order.
							item.state = parent.option_list.GetItemCheckState( index );
							parent.display_attrib_list.Add( item );
						}
					}
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Called when the designating system of the detailed designation control changes
		/// </summary>
		public void DesignationSystemChanged( FTComponent.DesignatingSystem designatingSystem )
		{
			// Any designating system other than 0 forces OptionSkipFittingsForLineDesignation to false. The value is only
			// written when it actually changes.
			if ( designatingSystem != 0 )
			{
				if ( parent.OptionSkipFittingsForLineDesignation.Value != false )
					parent.OptionSkipFittingsForLineDesignation.Value = false;
			}
		}

		/// <summary>
		/// Retrieve the new connection terminator
		/// </summary>
		/// <param name="body"></param>
		private void OnTerminatorSelected( SymCtrl.SymbolComboBox body )
		{
			try
			{
				// An NA result is stored as None, so that later checks need not treat 0 and None
				// separately.
				parent.ConnectionTerminator.Value = parent.GetTerminatorType( body.SymDraw );
				if ( parent.ConnectionTerminator.Value == 0/*NA*/ )
					parent.ConnectionTerminator.Value = FTConnector.FittingType.None;

				if ( terminatorPropertiesButton != null )
				{
					terminatorPropertiesButton.Enabled = ( parent.ConnectionTerminator.Value != 0/*NA*/ && parent.ConnectionTerminator.Value != FTConnector.FittingType.None && parent.ConnectionTerminator.Value != FTConnector.FittingType._e1d2_ );

					// The display options are turned on only when the terminator has properties
					// and a part (TerminatorDki) has already been chosen. Indeterminate options are
					// never touched.
					if ( terminatorPropertiesButton.Enabled && parent.TerminatorDki != null && !parent.OptionDisplayTermObjectID.Indeterminate )
						parent.OptionDisplayTermObjectID.Value = true;
					if ( terminatorPropertiesButton.Enabled && parent.TerminatorDki != null && !parent.OptionDoDisplayTermInPartsLists.Indeterminate )
						parent.OptionDoDisplayTermInPartsLists.Value = true;
				}

				parent.UpdateControls();
			}
			catch
			{}
		}

		private void OnTriConStyleChanged( FTComponent.ComponentGraphics.TriConStyle style )
		{
			try
			{
				parent.TriConStyle = style;
			}
			catch
			{}
		}

		public override void AfterOptionValueChanged( System.Object sender, OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs )
		{
			try
			{
				base.AfterOptionValueChanged( sender, eventArgs );

				// Runs when either of the two bridge options changes. The label-level combo is
				// enabled only when the line option is "true" (compared without case) and the
				// label option is "s".
				if ( string.Equals( eventArgs.Ident, "OptionLineIsBridge", StringComparison.Ordinal ) ||
					string.Equals( eventArgs.Ident, "LabelElectricBridge", StringComparison.Ordinal ) )
				{
					BrineVio.CheckBoxCell lineIsBridge = eventArgs.OptionsDialogControl.GetOptionCell( "OptionLineIsBridge" ) as BrineVio.CheckBoxCell;
					BrineVio.RadioButtonCell labelIsBridge = eventArgs.OptionsDialogControl.GetOptionCell( "LabelElectricBridge" ) as BrineVio.RadioButtonCell;
					BrineVio.ComboBoxCell labelAtLevel = eventArgs.OptionsDialogControl.GetOptionCell( "LabelLevel" ) as BrineVio.ComboBoxCell;
						
					if ( lineIsBridge != null && labelIsBridge != null && labelAtLevel != null )
						labelAtLevel.Enabled = !lineIsBridge.Indeterminate && lineIsBridge.Value.ToLower() == "true" && labelIsBridge.Value == "s";
				}

				// Copies the Object ID option into its attribute list entry.
				// DisplayAttribs_ItemCheck does the same in the opposite direction.
				if ( string.Equals( eventArgs.Ident, "OptionDisplayObjectID", StringComparison.Ordinal ) )
				{
					BrineVio.CheckBoxCell option = eventArgs.OptionsDialogControl.GetOptionCell( "OptionDisplayObjectID" ) as BrineVio.CheckBoxCell;
					if ( option != null && parent.display_attrib_list != null )
					{
						foreach ( AttributeListItem item in parent.display_attrib_list )
						{
							if ( item._f2d_ == FTConst.ObjectID )
							{
								if ( option.Indeterminate )
									item.state = CheckState.Indeterminate;
								else if ( option.Value.ToLower() == "true" )
									item.state = CheckState.Checked;
								else
									item.state = CheckState.Unchecked;
								break;
							}
						}
					}
				}
			}
			catch
			{}
		}

		public override void OptionClicked( System.Object sender, OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs eventArgs )
		{
			base.OptionClicked( sender, eventArgs );

			if ( string.Equals( eventArgs.Ident, "ButtonFont", StringComparison.Ordinal ) )
				ChooseFont( sender, eventArgs );
			if ( string.Equals( eventArgs.Ident, "TerminalStripProperties", StringComparison.Ordinal ) )
				ShowTerminalStripProperties( sender, eventArgs );
			if( string.Equals( eventArgs.Ident, "CreateNewTerminalStrip", StringComparison.Ordinal ) )
				CreateNewTerminalStrip( sender, eventArgs );
			if ( string.Equals( eventArgs.Ident, "Internal.RightButton", StringComparison.Ordinal ) )
				System.Windows.Forms.MessageBox.Show( "Your have pressed the right button!", "Message from right button" );

			if ( string.Equals( eventArgs.Ident, "TerminatorProperties", StringComparison.Ordinal ) )
				ShowTerminatorProperties( sender, eventArgs );
			if ( string.Equals( eventArgs.Ident, "TubeProperties", StringComparison.Ordinal ) )
				ShowTubeOrCableProperties( sender, eventArgs );
			if ( string.Equals( eventArgs.Ident, "CableProperties", StringComparison.Ordinal ) )
				ShowTubeOrCableProperties( sender, eventArgs );
			if ( string.Equals( eventArgs.Ident, "TriconnectorProperties", StringComparison.Ordinal ) )
				ShowTriconnectorProperties( sender, eventArgs );
		}

		private void ChooseFont( System.Object sender, System.EventArgs e )
		{
			try
			{
				// With no earlier choice, the dialog opens with the default font at 10 pt regular.
				if ( font != null )
					fdlg.Font = font;
				else
					fdlg.Font = SharedResources.GetFont( null, FontNameDefault, 10.0, System.Drawing.FontStyle.Regular );

				if ( fdlg.ShowDialog( parent ) == System.Windows.Forms.DialogResult.OK )
				{
					font = SharedResources.GetFont( null, fdlg.Font.Name, fdlg.Font.Size, fdlg.Font.Style );
				}
			}
			catch
			{}
		}

		private void ShowTerminalStripProperties( System.Object sender, System.EventArgs e )
		{
			try
			{
				circ._f2f44_( false );
				try
				{
					FTCircuit found_circ = circ;
					FTComponent ts = mainFrame.FindTerminalStrip( parent.TitleTerminalStrip.Value, ref found_circ );
					if ( ts != null && found_circ != null )
					{
						// The properties dialog is forced to be modal. The designation can only be
						// compared after it has closed, and the previous setting is restored
						// afterwards.
						bool old_modelessdialogs = SharedResources.ModelessDialogs;
						SharedResources.ModelessDialogs = false;	// make sure that we can get the designation of the selected terminal strip

						string stringID = ts.designation;

						mainFrame.OpenCompPropsDlg( found_circ, ts, parent );

						SharedResources.ModelessDialogs = old_modelessdialogs;

						// The strip is looked up again by ID because the dialog may have replaced
						// the component object. A changed designation triggers UpdateTitleTerminalStrip() before
						// the title value is updated.
						ts = found_circ.FindComponent( ts.ID );
						if ( ts != null && stringID != ts.designation )
						{
							parent.UpdateTitleTerminalStrip();
							parent.TitleTerminalStrip.Value = ts.designation;
						}
					}
				}
				// catch all, just in case the querier misses some situation where you get an exception
				catch
				{}

				circ._f2f46_();
			}
			catch
			{}
		}

		private void CreateNewTerminalStrip( System.Object sender, OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs e )
		{
			try
			{
				FTComponent ts = mainFrame._f20a3_( parent, mainFrame._f1456_( circ ), circ, FTObject.ObjectType.TerminalStrip );
				if ( ts != null )
				{
					// UpdateTitleTerminalStrip() runs before the value is set. The combo is then refilled from
					// ValueRange and ValueNames so that it shows the new strip.
					parent.UpdateTitleTerminalStrip();
					parent.TitleTerminalStrip.Value = ts.designation;

					BrineVio.ComboBoxCell titleTerminalStrip = (BrineVio.ComboBoxCell)e.OptionsDialogControl.GetOptionCell( parent.TitleTerminalStrip.Ident );
					if ( titleTerminalStrip != null )
					{
						titleTerminalStrip.PopulateComboBoxItems( parent.TitleTerminalStrip.ValueRange.ToArray(), parent.TitleTerminalStrip.ValueNames.ToArray(), parent.TitleTerminalStrip.Indeterminate );
						e.OptionsDialogControl.UpdateOptionsView( parent.TitleTerminalStrip.Ident );
					}
				}
			}
			catch
			{}
		}

		private void ShowTerminatorProperties( System.Object sender, EventArgs e )
		{
			try
			{
				if ( parent.terminator_ctrl.SymDraw != null )
				{
					circ._f2f44_( false );
					try
					{
						string lang = circ._f2efc_( prj );
						int nsyms;
						CatalogueFile[] list = mainFrame.GetCustomDataBases( null, lang, out nsyms );

						// A null symbol name is passed as an empty string.
						string name = parent.terminator_ctrl.SymDraw.DKI.sym_name ?? "";
						string sym_name_list = null;
						List< DkiDbStruct> res_list = null;

						// Two picker dialogs exist. With ExtendedPartNumberMapping, the entries
						// are unwrapped to their DkiDbStruct.
						if ( SharedResources._f3369_( SharedResources._f3363_.ExtendedPartNumberMapping ) )
						{
							string[] attribute_value_list = FTCircuit.GetAccessoryPartNumbers( parent.terminator_part_nrs.ToArray() );
							InsertFromDkiDlg dialog = new InsertFromDkiDlg( null, list, nsyms, name, 1, sym_name_list, parent.terminator_ctrl.SymDraw._f34d1_.MoName, mainFrame.libraryWindow, lang, mainFrame, attribute_value_list, circ, false );
							if ( dialog.ShowDialog() == DialogResult.OK )
							{
								res_list = new List<DkiDbStruct>();
								foreach ( PartWithSymbols dkiEntry in dialog.res_list )
									res_list.Add( dkiEntry.DkiDbStruct );
							}
						}
						else
						{
							InsertFromDkiDialog dialog = new InsertFromDkiDialog( list, nsyms, name, 1, sym_name_list, parent.terminator_ctrl.SymDraw._f34d1_.MoName, mainFrame.libraryWindow, lang, mainFrame, null, circ );
							if ( dialog.ShowDialog() == DialogResult.OK )
								res_list = dialog.res_list;
						}

						if ( res_list != null && res_list.Count > 0 )
						{
							// Only the first picked entry is used. Choosing a part turns on the
							// terminator display options unless they are indeterminate.
							parent.TerminatorDki = res_list[ 0 ];
							if ( !parent.OptionDisplayTermObjectID.Indeterminate )
								parent.OptionDisplayTermObjectID.Value = true;
							if ( !parent.OptionDoDisplayTermInPartsLists.Indeterminate )
								parent.OptionDoDisplayTermInPartsLists.Value = true;
						}
					}
					// catch all, just in case the querier misses some situation where you get an exception
					catch
					{}

					circ._f2f46_();
				}
			}
			catch
			{}
		}

		private void ShowTubeOrCableProperties( System.Object sender, OptionsPage.EventDataTypes.OptionsDataGridCellEventArgs e )
		{
			try
			{
				if ( SharedResources._f3369_( SharedResources._f3363_.FluidDrawV7 ) )
				{
					BrineVio.ButtonCell button = sender as BrineVio.ButtonCell;
					if ( button != null )
					{
						bool do_tube = ( button.Ident == "TubeProperties" );

						circ._f2f44_( false );
						try
						{
							string lang = circ._f2efc_( prj );
							int nsyms;
							CatalogueFile[] list = mainFrame.GetCustomDataBases( null, lang, out nsyms );

							string name = "";
							List< DkiDbStruct> res_list = null;
							string sym_name_list;

							if ( do_tube )
								sym_name_list = parent.tube_part_nrs_used.Count == 1 ? parent.tube_part_nrs_used.First() : "";
							else
								sym_name_list = parent.cable_part_nrs_used.Count == 1 ? parent.cable_part_nrs_used.First() : "";

							// This picker is shown only with ExtendedPartNumberMapping. Without
							// it, res_list stays null and nothing below changes.
							if ( SharedResources._f3369_( SharedResources._f3363_.ExtendedPartNumberMapping ) )
							{
								string[] attribute_value_list = FTCircuit.GetAccessoryPartNumbers( ( do_tube ? parent.tube_part_nrs : parent.cable_part_nrs ).ToArray() );
								InsertFromDkiDlg dialog = new InsertFromDkiDlg( null, list, nsyms, name, 1, sym_name_list, "", mainFrame.libraryWindow, lang, mainFrame, attribute_value_list, circ, false );
								if ( dialog.ShowDialog() == DialogResult.OK )
								{
									res_list = new List<DkiDbStruct>();
									foreach ( PartWithSymbols dkiEntry in dialog.res_list )
										res_list.Add( dkiEntry.DkiDbStruct );
								}
							}
							
							if ( res_list != null && res_list.Count > 0 )
							{
								try
								{
									// Add all the names from all the new attributes in this list to the overall known attribute list.
									if ( parent.AllUserAttribs != null )
									{
										if ( res_list[ 0 ]._f1f2e_ != null )
										{
											foreach ( string[] item in res_list[ 0 ]._f1f2e_ )
											{
												// New attribute names are added unchecked (0). Names
												// that are already known keep their state.
												if ( !parent.AllUserAttribs.ContainsKey( item[ 0 ] ) )
													parent.AllUserAttribs.Add( item[ 0 ], 0 );
											}
										}

										if ( parent.option_list != null )
										{
											parent.option_list.ItemCheck -= DisplayAttribs_ItemCheck;
											parent.option_list.Items.Clear();
											LoadDisplayAttributes( parent.option_list, parent.AllUserAttribs, parent.AllDKIAttribs );
											parent.option_list.ItemCheck += DisplayAttribs_ItemCheck;
										}
									}
								}
								catch
								{}

								if ( do_tube )
								{
									parent.TubeDki = res_list[ 0 ];
									try
									{
										if ( parent.TubeDki != null && parent.TubeDki._f1f2e_ != null )
										{
											foreach ( string[] pair in parent.TubeDki._f1f2e_ )
											{
												// Only the known attribute names are copied into
												// options, and each one copied clears that option's
												// indeterminate state.
												if ( pair[ 0 ] == FTConst.DKITubeCrossSection )
												{
													parent.TubeCrossSection.Value = pair[ 1 ];
													parent.TubeCrossSection.Indeterminate = false;
												}
												else if ( pair[ 0 ] == FTConst.DKITubeLength )
												{
													parent.TubeLength.Value = pair[ 1 ];
													parent.TubeLength.Indeterminate = false;
												}
											}
										}
									}
									catch
									{}
								}
								else
								{
									parent.CableDki = res_list[ 0 ];
									
									try
									{
										if ( parent.CableDki != null && parent.CableDki._f1f2e_ != null )
										{
											foreach ( string[] pair in parent.CableDki._f1f2e_ )
											{
												if ( pair[ 0 ] == FTConst.DKICableCrossSection )
												{
													parent.CableCrossSection.Value = pair[ 1 ];
													parent.CableCrossSection.Indeterminate = false;
												}
												else if ( pair[ 0 ] == FTConst.DKICableLength )
												{
													parent.CableLength.Value = pair[ 1 ];
													parent.CableLength.Indeterminate = false;
												}
												else if ( pair[ 0 ] == FTConst.DKICableType )
												{
													parent.CableType.Value = pair[ 1 ];
													parent.CableType.Indeterminate = false;
												}
											}
										}
									}
									catch
									{}

								}
							}
						}
						// catch all, just in case the querier misses some situation where you get an exception
						catch
						{}

						circ._f2f46_();
					}
				}
			}
			catch
			{}

			// The view is refreshed on every path, including a cancel or a failure.
			e.OptionsDialogControl.UpdateOptionsView();
		}

		private void ShowTriconnectorProperties( System.Object sender, EventArgs e )
		{
			try
			{
				if ( SharedResources._f3369_( SharedResources._f3363_.FluidDrawV7 ) && sender is BrineVio.ButtonCell )
				{
					circ._f2f44_( false );
					try
					{
						string lang = circ._f2efc_( prj );
						int nsyms;
						CatalogueFile[] list = mainFrame.GetCustomDataBases( null, lang, out nsyms );

						string name = "";
						List< DkiDbStruct> res_list = null;
						// As for tubes and cables, a symbol name is pre-set only when exactly one
						// is known.
						string sym_name_list = parent.tricon_part_nrs_used.Count == 1 ? parent.tricon_part_nrs_used.First() : "";

						if ( SharedResources._f3369_( SharedResources._f3363_.ExtendedPartNumberMapping ) )
						{
							string[] attribute_value_list = FTCircuit.GetAccessoryPartNumbers( parent.tricon_part_nrs.ToArray() );
							InsertFromDkiDlg dialog = new InsertFromDkiDlg( null, list, nsyms, name, 1, sym_name_list, "", mainFrame.libraryWindow, lang, mainFrame, attribute_value_list, circ, false );
							if ( dialog.ShowDialog() == DialogResult.OK )
							{
								res_list = new List<DkiDbStruct>();
								foreach ( PartWithSymbols dkiEntry in dialog.res_list )
									res_list.Add( dkiEntry.DkiDbStruct );
							}
						}

						if ( res_list != null && res_list.Count > 0 )
						{
							parent.TriconnectorDki = res_list[ 0 ];
						}
					}
					// catch all, just in case the querier misses some situation where you get an exception
					catch
					{}

					circ._f2f46_();
				}
			}
			catch
			{}
		}

		/// <summary>
		/// One entry of the display attribute list. _f2e_ is the displayed name, and _f2d_ is the
		/// attribute name, which is null for user-defined attributes. allowIndeterminate allows the
		/// indeterminate state.
		/// </summary>
		public class AttributeListItem
		{
			public string _f2e_;
			public string _f2d_;
			public string text;
			public bool allowIndeterminate;
			public Color color;
			public CheckState state;

			public AttributeListItem( string a_name, string attrib_name, string lang, bool also_indet, SharedResources.LanguageTable translations, CheckState initial_state )
			{
				_f2e_ = a_name;		// as displayed
				_f2d_ = attrib_name;	// actual attribute name
				allowIndeterminate = also_indet;
				state = initial_state;

				if ( _f2d_ == null )
				{
					string text_internal = null;
					// For user-defined attributes, the project translations are tried first, then
					// the shared translation. The text always gets a "user defined" suffix, plus a
					// cable or tube note depending on the name prefix.
					if ( translations != null && translations.id_texts.TryGetValue( a_name, out text_internal ) )
					{
						text = text_internal;
					}
					else
						text = SharedResources._f343d_( _f2e_, lang, false );
					text += " (" + SharedResources._f343d_( "~OptionUserDefinedAttribute", lang, false ) + ")";

					if ( _f2e_.StartsWith( "~DKICable" ) )
						text += ", " + SharedResources._f343d_( "~TitleElectricCable", lang, false );
					if ( _f2e_.StartsWith( "~DKITube" ) )
						text += ", " + SharedResources._f343d_( "~TabFluidicTube", lang, false );
				}
				else
				{
					text = SharedResources._f343d_( _f2d_, lang, false );
				}
			}

			public override string ToString()
			{
				return text;
			}
		}

		/// <summary>
		/// Names found in both the user and the DKI dictionaries. They are refilled on each
		/// LoadDisplayAttributes call.
		/// </summary>
		HashSet< string > dkiDuplicateAttribs = new HashSet< string >();
	}
}
