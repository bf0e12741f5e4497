using System;
using System.Windows.Forms;
using System.ComponentModel;
using GalriVia;


namespace CompCtrls
{
	// PopUp Dialog
	public partial class DistanceRuleLabelsDlg : Form
	{
		//
		// implementation of parameter dialog
		//

		//-------------------------------------------------------------------
		// component data section 

		private bool setupDone = false;	// activation status of user-interface

		// reference to required form objects that have to be accessed
		private long m_objID = 0;		// ID of affected graph component(circuit element)
		public long ObjectID		// read-only access method
		{
			get
			{
				return m_objID;				// value of m_objID
			}
		}
		private System.Windows.Forms.Form parentWindow;	// parent window to be notified

		private FTCircuit circ;			// reference to parent circuit instance

		// delegate functions
		private RemoveObjectPropsFormsDelegate RemoveObjectPropsForms;	// deletion callback
		private InvalidateAllViewsDelegate InvalidateAllViews;	// refresh callback

		//-------------------------------------------------------------------
		// member function section 
		public bool firstActivation = true;		// flag used for one-time initialization

		// constructor
		public DistanceRuleLabelsDlg( FTCircuit ref_circ, Int64 id,
				System.Windows.Forms.Form parent_wnd,
				InvalidateAllViewsDelegate iav,
				RemoveObjectPropsFormsDelegate rop )
		{
			InitializeComponent();
			GalriVia.SharedResources.TranslateControls( this );

			GalriVia.SharedResources.ReplaceHelpButton( this, buttonHelp, new System.ComponentModel.CancelEventHandler( HelpButton_Clicked ) );

			parentWindow = parent_wnd;
			InvalidateAllViews = iav;
			RemoveObjectPropsForms = rop;

			circ = ref_circ;

			m_objID = id;
		}

		/// <summary>
		/// Lists layers 1 to 255 as "number description" and selects the component's layer. Combo
		/// index is layer number minus one, e.g. layer 5 is index 4.
		/// </summary>
		private void PopulateLayerList()
		{
			FTComponent comp = circ.FindComponent( ObjectID );

			if ( comp == null )
			{
				Close();
				return;
			}

			comboBoxLayer.SuspendLayout();

			comboBoxLayer.Items.Clear();
			// Slot 0 is never listed. Any empty slot gets a new layer object, so the circuit's
			// layer table is filled as a side effect.
			for ( int i = 1; i < 256; ++i )
			{
				if ( circ.DrawingLayers.Layers[i] == null )
				{
					circ.DrawingLayers.Layers[i] = new FTCircuit.DrawingLayer();
				}

				string name = ( circ.DrawingLayers.Layers[i].description != null ) ?
					circ.DrawingLayers.Layers[i].description : "";
				comboBoxLayer.Items.Add( i.ToString() + " " + name );
			}

			int layer = comp.GraphProps.layer;
			// Negative layers and layers above 255 are shown as layer 1 (index 0).
			if ( ( layer < 0 ) || ( layer > 255 ) )
			{
				layer = 1;
			}
			comboBoxLayer.SelectedIndex = layer - 1;

			comboBoxLayer.ResumeLayout();
		}

		// SetupDialog
		// initializes all dialog box controls according to the values passed
		// from the caller of this dialog
		public void SetupDialog()
		{
			// The component may have been deleted while the dialog was open; the dialog then
			// closes without setup.
			FTComponent compSelf = circ.FindComponent( ObjectID );
			if ( compSelf == null )
			{
				Close();
				return;
			}

			// This call and the one after the try block are paired. The empty catch ensures the
			// second is reached even when setup throws.
			circ._f2f44_( false );
			try
			{
				// determine if parameter list has to be initialized to the defaults of the component type
				GalriVia.FTKB.KBClass moDefinition = circ._f132f_._f3e2e_( compSelf._f34d1_.MoName );

				// Only a component without a parameter list gets its type's defaults. The copy
				// changes the circuit, so it is flagged as modified.
				if ( compSelf._f34d1_.Parameter == null && moDefinition != null )
				{
					// the parameter list is not valid -> copy default parameter list
					compSelf._f34d1_.Parameter = moDefinition.CopyParamList();
					circ.SetChangedFlag();
				}

				PopulateLayerList();

				FTComponent axial_cylinder = null;
				if ( compSelf._f35df_ != null &&
					 compSelf._f35df_._f35dd_ > 0 )
				{
					axial_cylinder = circ.FindComponent( compSelf._f35df_._f35dd_ );
				}

				double cylinderLength = 0;
				if ( axial_cylinder != null &&
					 axial_cylinder._f34d1_._f395e_( "xMax", out cylinderLength ) )
				{
				}

				GalriVia.SharedResources.TranslateControls( this );
			}
			catch
			{
			}
			circ._f2f46_();
		}

		// DistanceRuleLabelsDlg_FormClosed
		// handles the FormClosed event.
		private void DistanceRuleLabelsDlg_FormClosed( object sender, FormClosedEventArgs e )
		{
			// The parent's removal callback destroys this instance, so nothing of the dialog may
			// be used after this call.
			RemoveObjectPropsForms( this );	// call removal function of parent window - will destroy this instance
		}

		// DistanceRuleLabelsDlg_Activated
		// handles the Activated event. First activation initializes
		// the dialog box controls
		private void DistanceRuleLabelsDlg_Activated( object sender, EventArgs e )
		{
			// Activated fires every time the window regains focus; setup and selection run only on
			// the first activation.
			if ( !firstActivation )
			{
				return;
			}

			firstActivation = false;

			try
			{
				FTComponent compSelf = circ.FindComponent( ObjectID );

				if ( compSelf == null )
				{
					Close();
					return;
				}

				if ( !setupDone )
				{
					SetupDialog();
				}

				circ._ff61_();

				if ( compSelf.GraphProps.visible )
				{
					compSelf.SelectObject();
				}

				InvalidateAllViews( circ, true );
			}
			catch
			{
			}
		}

		private void ButtonOK_Click( object sender, EventArgs e )
		{
			// OK applies first, then returns focus to the parent before closing.
			ButtonApply_Click( sender, e );

			parentWindow.Activate();
			Close();
		}

		private void ButtonCancel_Click( object sender, EventArgs e )
		{
			parentWindow.Activate();
			Close();
		}

		// OnButtonApply_Click
		// handles the Click event.
		private void ButtonApply_Click( object sender, EventArgs e )
		{
		}

		private void buttonHelp_Click( object sender, EventArgs e )
		{
			GalriVia.SharedResources.OpenHelp( this, "dlg-dist-rule-labels" );
		}

		private void HelpButton_Clicked( object sender, CancelEventArgs e )
		{
			// Cancelling stops the default help-button behaviour so that only the dialog's own
			// help page opens.
			e.Cancel = true;
			buttonHelp_Click( sender, new EventArgs() );
		}

		private void DistanceRuleLabelsDlg_Load( object sender, EventArgs e )
		{
			// Fit the ranges control inside the form's padding.
			labelRangesControl.Width = this.Width - this.Padding.Left - this.Padding.Right;
		}
	} // end of class DistanceRuleLabelsDlg
} // end of namespace CompCtrls
