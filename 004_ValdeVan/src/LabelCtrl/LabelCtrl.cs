/*
 * Lets the user pick a label for one connector from a combo box, optionally link it to a target
 * connector or component, and write the choice back into the circuit. ShowConnector fills the list
 * through GetLabelComponents and FillLabels and sets ConnectorId, TargetId and the check boxes
 * from the connector. The combo box and check box handlers then keep TargetId and the link state
 * in step with what the user picks or types, and ApplyLabel writes label, link target and
 * visibility to the connector. Lookups search the whole project when prj, prj.circuit_tree and
 * prj._f2e71_(circ) all hold, otherwise only circ. Most methods swallow exceptions, so a failure
 * ends the method quietly.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using GalriVia;
using Options = GalriVia.Options;
using BrowseObjectsCtrl;

namespace LabelCtrl
{
public class LabelCtrl: System.Windows.Forms.UserControl
{
	/// <summary>
	/// Id of the connector shown by ShowConnector; ApplyLabel and UpdateLinkState act only while it
	/// is above zero.
	/// </summary>
	public  long						ConnectorId;
	/// <summary>
	/// Link target id: a connector id, or a component id when a chosen list item has no connector
	/// id; ShowConnector and ApplyLabel treat zero or below as no target.
	/// </summary>
	public  long						TargetId;
	public  FTProject					prj;
	public  FTCircuit					circ;
	public  TelriBex.ConnectionRules		domainTools;
	/// <summary>
	/// Component looked up in circ by Control_Enter; if it is not found there, entering a child
	/// control does nothing.
	/// </summary>
	public  long						ComponentId;
	/// <summary>
	/// When set, UpdateLinkState copies the combo box text into it.
	/// </summary>
	public	TextBox						LinkedTextBox;
	
	/// <summary>
	/// Called with true before the browse dialog opens and with false after it closes.
	/// </summary>
	public  ActivateCallBackDelegate	ActivateCallBack;
    /// <summary>
    /// Called by Control_Enter with the component found through ComponentId.
    /// </summary>
    public  UpdatePreviewBoxCallbackDelegate
										UpdatePreviewBoxCallBack;
	/// <summary>
	/// When null, buttonFindTarget_Click only runs ButtonApply_Click.
	/// </summary>
	public  OpenCompPropsDelegate		OpenCompProps;
	/// <summary>
	/// Called, without a null test, before OpenCompProps whenever the target lies in a circuit
	/// other than circ.
	/// </summary>
	public  SetCircuitViewCallBackDelegate
										SetCircuitViewCallBack;
	/// <summary>
	/// Run first by buttonFindTarget_Click, before the target is looked up.
	/// </summary>
	public  ButtonApply_ClickDelegate   ButtonApply_Click;

private System.Windows.Forms.GroupBox	groupBoxLabel;
private System.Windows.Forms.Button		buttonBrowse;
private System.Windows.Forms.ComboBox	comboBoxLabel;
private System.Windows.Forms.CheckBox	checkBoxDisplay;
private System.Windows.Forms.Button		buttonFindTarget;
private System.Windows.Forms.CheckBox checkBoxIsLink;


	/// <summary>
	/// Variable, die zur Ausführung des Designers erforderlich ist.
	/// </summary>
	private System.ComponentModel.Container components = null;

	public LabelCtrl(): base()
	{
		//
		// Erforderlich für die Unterstützung beim Designer.
		//
		InitializeComponent();
	}
	/// <summary>
	/// Write-only; shows or hides the find-target button and the display check box together.
	/// </summary>
	public bool ShowTargetControls
	{
		set	{
				buttonFindTarget.Visible   = checkBoxDisplay.Visible = value;
			}
	}
	public bool ShowDisplayOption
	{
		set	{
				checkBoxDisplay.Visible   = value;
			}
	}
	public bool DisplayChecked
	{
		get {
				return checkBoxDisplay.Checked;
			}
	}
	/// <summary>
	/// False whenever this control is hidden, even if a child still holds focus.
	/// </summary>
	public bool ChildHasFocus
	{
		get
			{

				return this.Visible && (comboBoxLabel.Focused || checkBoxDisplay.Focused ||  checkBoxIsLink.Focused || buttonBrowse.Focused || buttonFindTarget.Focused);
			}
	}

	/// <summary>
	/// One combo box entry, shown by descr. Entries from connected connectors put an id in
	/// connectorId and zero in componentId; entries from label and rule components do the reverse.
	/// </summary>
	private class LabelItem
	{
		public  string	descr;
		public  string	componentDesignation;
		public  long	connectorId;
		public  long	componentId;
		public LabelItem(string de, string	compDesignation,
					  long	conId,
				      long	pi)
		{
			descr					=	de;
			componentDesignation	=	compDesignation;
			connectorId				=	conId;
			componentId				=	pi;
		}
		public override string ToString()
		{
			return descr;
		}
	}
	/// <summary>
	/// Orders by the keys FTCompare.CreateUniqueLabel derives from descr, not by the raw text. Both arguments
	/// must be LabelItem.
	/// </summary>
	public class LabelItemComparer:  IComparer  
	{
   		public int Compare( Object x, Object y )  
   		{
      		string descrX = ((LabelItem)x).descr;
      		string descrY = ((LabelItem)y).descr;
      			
	   		string x1 = FTCompare.CreateUniqueLabel( descrX);
	   		string y1 = FTCompare.CreateUniqueLabel( descrY);

	  		return string.Compare( x1, y1);
   		}
	}
/// <summary>
/// Exact, case-sensitive match on descr; with repeated labels the first item wins, and no match or
/// an exception gives null.
/// </summary>
private LabelItem FindLabelItem(string label)
{
	try
	{
		foreach(LabelItem item in comboBoxLabel.Items)
			if(item.descr == label) return item;
	}catch{
	}
	return null;
}
	/// <summary>
	/// Searches the project only when prj, prj.circuit_tree and prj._f2e71_(circ) all hold; otherwise
	/// only circ, and targetCircuit stays circ. A connector without a component counts as not
	/// found.
	/// </summary>
	private FTConnector	FindTargetConnector( long id, out FTCircuit targetCircuit)
	{
		targetCircuit = circ;
		FTConnector connector = null;
		if(
			(prj != null) &&
			(prj.circuit_tree != null) &&
			prj._f2e71_(circ)
		  )
		{
			FTObject obj = prj._f2fe1_(id, out targetCircuit);
			if(obj is FTConnector)
				connector	 = (FTConnector)obj;
		}
		else
			connector	  = circ._ff5e_(id);
		if(connector != null && connector.component != null)
			return connector;
		return null;
	}
	/// <summary>
	/// Same search as FindTargetConnector but for components; targetCircuit stays circ unless the
	/// project lookup sets it.
	/// </summary>
	private FTComponent FindTargetComponent( long id, out FTCircuit targetCircuit)
	{
		targetCircuit = circ;
		FTComponent component = null;
		if(
			(prj != null) &&
			(prj.circuit_tree != null) &&
			prj._f2e71_(circ)
		  )
		{
			FTObject obj = prj._f2fe1_(id, out targetCircuit);
			if(obj is FTComponent)
				component	 = (FTComponent)obj;
		}
		else
			component	=	circ.FindComponent(id);
		if(component != null)
			return component;
		return null;
	}
	/// <summary>
	/// Resolves the combo box text through its list item's connectorId, so typed text that matches
	/// no item gives null.
	/// </summary>
	private FTConnector GetSelectedConnector(out FTCircuit targetCircuit)
	{
		targetCircuit = circ;
		try	{
				string label		= comboBoxLabel.Text;
				LabelItem item		=	FindLabelItem(label);
				if(item != null)
				{
					long			id = item.connectorId;
					return FindTargetConnector( id, out targetCircuit);
				}
		}catch{
		}
		return null;
	}
	/// <summary>
	/// Like GetSelectedConnector but resolves the item's componentId.
	/// </summary>
	private FTComponent GetSelectedComponent(out FTCircuit targetCircuit)
	{
		targetCircuit = circ;
		try	{
				string label		= comboBoxLabel.Text;
				LabelItem item		=	FindLabelItem(label);
				if(item != null)
				{
					long			id = item.componentId;
					return FindTargetComponent( id, out targetCircuit);
				}
		}catch{
		}
		return null;
	}
	/// <summary>
	/// Rebuilds the list, then sets title, text, TargetId and check boxes from the connector's
	/// _f3a98_. Setting comboBoxLabel.Text raises TextChanged, but TargetId and the check boxes are
	/// assigned afterwards, so the values set here override whatever that handler chose.
	/// </summary>
	public void ShowConnector( FTConnector	con, string title = null)
	{
		try
		{
			FTConnector[] cons = null;
			if(
				(prj != null) &&
			    (prj.circuit_tree != null) &&
				prj._f2e71_(circ)
			  )
				cons	 = prj.circuit_tree._f2e1b_(con, domainTools);
			else
				cons	 = circ.FindConnectedConnectors(con, domainTools);
			FTComponent[] dist_rule_comps;
			FTComponent[] label_comps;
			GetLabelComponents( con, out dist_rule_comps, out label_comps);
			FillLabels( con._f3a98_, cons, dist_rule_comps, label_comps);

			ConnectorId		=	con.ID;
			this.Visible	=	true;
			// A given title replaces the description-based one; without either the generic
			// related-object title is used.
			if(!string.IsNullOrEmpty( title))
				groupBoxLabel.Text	= SharedResources.TransProg(title);
			else
				groupBoxLabel.Text	= (con._f3a98_.description == null) ?
									SharedResources.TransProg("~TitleRelatedObject") :
									SharedResources.TransProg(con._f3a98_.description);
			comboBoxLabel.Text	=	con.designation;
			TargetId		=	con._f3a98_._f110e_;

			// A target counts as found if it resolves either as a connector with a component or as
			// a component; the circuit it was found in is discarded.
			bool	targetFound	=	false;
			if(TargetId > 0)
			{
				FTCircuit	targetCircuit;
				targetFound		=	this.FindTargetConnector(TargetId, out targetCircuit) != null ||
					            FindTargetComponent(TargetId, out targetCircuit) != null;
			}

			// Linking is offered only when the current text matches a list item.
			checkBoxIsLink.Enabled	=  FindLabelItem(comboBoxLabel.Text) != null;
			checkBoxIsLink.Checked	=  buttonFindTarget.Enabled = targetFound;
			// With _f3a79_ set, visibility comes from the component's _f34ef_ instead of the
			// connector's _f3a9a_.
			if(con._f3a98_._f3a79_)
			  checkBoxDisplay.Checked =	(con.component._f34ef_ != null) && 
			  					(con.component._f34ef_.GraphProps.visible);
			else
			  checkBoxDisplay.Checked =	(con._f3a9a_ != null) && 
			  					(con._f3a9a_.GraphProps.visible);
		}catch{}
	}
	/// <summary>
	/// Both arrays stay null unless con has _f3a98_ and its component's _f3a3c_._f3966_ holds; then
	/// they come from the project circuit tree or from circ by the same project test as the
	/// lookups. An exception, for example from a null component, leaves both null.
	/// </summary>
	private void GetLabelComponents
				(	FTConnector			con,
					out FTComponent[]	dist_rule_comps,
					out	FTComponent[]	label_comps
				)
	{
		dist_rule_comps		=	null;
		label_comps			=	null;
		bool			inProject	=	(prj != null) &&
			                        (prj.circuit_tree != null) &&
			                         prj._f2e71_(circ);
		try {
				if((con._f3a98_ != null) && (con.component._f3a3c_ != null) && (con.component._f3a3c_._f3966_))
				{
					if(inProject)
					{
						dist_rule_comps	=	prj.circuit_tree._f30d5_		( );
						label_comps		=	prj.circuit_tree._f4361_		( );
					}
					else
					{
						dist_rule_comps	=	circ._f30d5_	( );
						label_comps		=	circ._f30d6_	( );
					}
				}
		}catch{
		}
	}
	/// <summary>
	/// Rebuilds the list from three sources in order, connected connectors, label-slot components
	/// and distribution-rule components, then sorts all entries together; duplicates are kept.
	/// </summary>
	private void FillLabels( FTConnector.ConnectorLabelInfo link_props,
						  FTConnector[]		cons,
						  FTComponent[] dist_rule_comps,
						  FTComponent[]	label_comps
						)

	{
		try
		{
			comboBoxLabel.SuspendLayout();
			comboBoxLabel.Items.Clear();

			System.Collections.Generic.List<LabelItem> items
														=	new System.Collections.Generic.List<LabelItem>();

			if((cons != null) && (cons.Length != 0))
			{
				foreach(FTConnector otherCon in cons)
				{
					// Connectors whose component has _f3965_ or _f35fc_ set are never listed.
					if( otherCon.component._f3965_ ||
						otherCon.component._f35fc_ )
						continue;
					string		designation = otherCon.designation;
					// A connector with its own designation is listed under it.
					if(!string.IsNullOrEmpty( designation))
					{
						items.Add(new LabelItem(designation,
									 otherCon.component.designation,
									 otherCon.ID, 0));
					}
					else
					if( (link_props != null) && !string.IsNullOrEmpty( link_props._f13f0_) &&
						!otherCon.GraphProps.visible &&
						!string.IsNullOrEmpty( otherCon.component.designation) &&
						(otherCon._f3a98_ != null) &&
						!String.IsNullOrEmpty(otherCon._f3a98_._f13f0_))
					{	  								// provide conf comp link labels in other comps
						// Reached only for an invisible, undesignated connector whose component
						// has a designation, when both sides carry a non-empty _f13f0_. It is
						// listed under the component designation, with the component id in
						// connectorId, if domainTools._f5551_ of the other side's value contains
						// this side's value.
						try
						{
						  	string[]		linkTypes
						  						=	domainTools._f5551_(otherCon._f3a98_._f13f0_);
						  	if(linkTypes != null)
						  		foreach(string linkType in linkTypes)
						  		{
						  			if(linkType == link_props._f13f0_)
						  			{
										items.Add(new LabelItem(
									 				otherCon.component.designation,
									 				otherCon.component.designation,
									 				otherCon.component.ID, 0));
						  				// At most one entry per connector, however many link types
						  				// match.
						  				break;
						  			}
						  		}
						}catch{
						}
					}
				}
			}

			// Each slot i from 1 to GetNumberOfSlots() adds its non-empty parameter "label"+i;
			// with three slots, label1, label2 and label3 are read.
			if( (label_comps != null) && (label_comps.Length != 0) )
			{
				foreach(FTComponent labelComp in label_comps)
					for(int i = 1; i <= labelComp.GetNumberOfSlots(); i++)
					{
						string	label
									=	labelComp._f34d1_.GetStringParameter("label" + i.ToString());
						if(!string.IsNullOrEmpty( label))
							items.Add(new LabelItem(label,
									 labelComp.designation, 0,
									 labelComp.ID));
					}
			}
			// Each non-empty rule label of a distribution component adds one entry carrying that
			// component's id.
			if((dist_rule_comps != null) && (dist_rule_comps.Length != 0))
			{
				foreach(FTComponent	distComp in dist_rule_comps)
				{
					FTComponent.SlotInfo[]	ruleLabels
									= distComp._f3922_(false);
					if(ruleLabels != null)
						foreach(FTComponent.SlotInfo ruleLabel in ruleLabels)
						{	
							if(!string.IsNullOrEmpty( ruleLabel.label))
								items.Add(new LabelItem(ruleLabel.label,
										 distComp.designation, 0,
										 distComp.ID));
						}
				}
			}
			// Sorting once makes entries from all three sources interleave by the comparer's key.
			if(items.Count > 0)
			{
				LabelItem[]	sorted
								= items.ToArray();
				try	{
					Array.Sort(sorted, new LabelItemComparer());
				}catch{
				}
				comboBoxLabel.Items.AddRange(sorted);
			}
			comboBoxLabel.ResumeLayout();
			// The group box is shown even when no entries were added.
			groupBoxLabel.Visible	=	true;
		}catch{}
	}

	/// <summary>
	/// Maps a label id to a connector id. Example: component 42 whose GetVirtualConnector connector is 17 gives
	/// 17, and component 42 without a connector gives -1. If no component 42 exists, or a lookup
	/// throws, 42 is returned.
	/// </summary>
	private long	GetLabelConnectorId( long	label_id)
	{
		try	{
				// circ is searched first; the project is tried only when nothing is found there
				// and the project test holds.
				FTComponent	comp	=	circ.FindComponent(label_id);
				if( comp == null)
				{
					if((prj != null) && (prj.circuit_tree != null) && prj._f2e71_(circ))
					{
						FTCircuit	circuit;
						comp	=	prj.FindComponent(label_id, out circuit);
					}
				}	
				if( comp != null)
				{
					FTConnector connector = comp.GetVirtualConnector( );
					if(connector != null)
						return connector.ID;
					else
						return -1;
				}	
		}catch{
		}
		return label_id;
	}
	/// <summary>
	/// Maps a connector id to its component's id, searching circ first and then the project; an id
	/// that is no connector, such as a component id, comes back unchanged.
	/// </summary>
	private long	GetLabelComponentId( long	label_id)
	{
		try	{
				FTConnector	connector	=	circ._ff5e_(label_id);
				if( connector == null)
				{
					if((prj != null) && (prj.circuit_tree != null) && prj._f2e71_(circ))
					{
						FTCircuit	circuit;
						connector	=	prj._ff5e_(label_id, out circuit);
					}
				}	
				if( connector != null)
					return connector.component.ID;
		}catch{
		}
		return label_id;
	}
	/// <summary>
	/// Writes back only when ConnectorId names a connector in circ whose component is c; otherwise
	/// nothing changes. The stored target is re-resolved from TargetId only when it is missing,
	/// unresolved or the text changed, and cleared when linking is off.
	/// </summary>
	public void ApplyLabel( FTComponent	c,
							bool		linkFlag,
							bool		labelOption1, 
							bool		labelOption2
							)
	{
		try { 
				if(ConnectorId > 0)
				{
					long	id		=	ConnectorId;
					FTConnector			
							connector		=	circ._ff5e_(id);
					if((connector != null) && (connector.component == c))
					{
						// Connectors with _f3a79_ set use the component id font size instead of
						// the connector one.
						double	fontSize	=	Options.FTOptions.ConnectorIDFontSize.Value;
						
						if(connector._f3a98_ != null && 
						   connector._f3a98_._f3a79_)
							fontSize		=	Options.FTOptions.ComponentIDFontSize.Value;

						FTConnector			target;
						if((TargetId > 0) && checkBoxIsLink.Checked)
						{
							if((prj != null) &&
							   (prj.circuit_tree != null) &&
							   prj._f2e71_(circ))
								target	=	prj._ff5e_(connector._f3a98_._f110e_);
							else
								target	=	circ._ff5e_(connector._f3a98_._f110e_);

							// For example a stored target id of 0, designation "A" with text "B",
							// or a stored id no longer found each remap TargetId; a component
							// TargetId whose GetVirtualConnector gives no connector becomes -1 and
							// _f34fa_ is cleared.
							if(	(connector._f3a98_._f110e_ <= 0) ||
								(connector.designation != comboBoxLabel.Text) ||
								 (target == null))
							{
								connector._f3a98_._f110e_	=	GetLabelConnectorId(TargetId);
								connector._f3a98_._f3a7c_	=	GetLabelComponentId(connector._f3a98_._f110e_);
								if(connector._f3a98_._f110e_ < 0)
									connector._f3a98_._f34fa_
										=	null;
							}
						}
						else
						{
							// With no target, or with the link box unchecked, any earlier link is
							// removed.
							connector._f3a98_._f110e_	=	-1;
							connector._f3a98_._f34fa_		=	null;
						}
						connector._f3a98_._f3257_	= linkFlag;
  						// When the display box is hidden, visibility follows the component's
  						// _f34ef_ instead of the check box.
  						bool	visible		=	checkBoxDisplay.Checked;
  						if(!checkBoxDisplay.Visible)
  						{
  							if(c._f34ef_ == null || !c._f34ef_.GraphProps.visible)
  								visible = false;
  							else
  								visible = true;
  						}
						// The text is passed as typed, so free text without a list item is applied
						// too.
						FTComponent.CreateConnectorDesignation(
												circ,
												connector,
												comboBoxLabel.Text,
												circ._f2fd7_(prj),
												visible,
												labelOption1, 
												labelOption2,
												fontSize);
					}
				}
		} catch{ }
	}

	/// <summary>
	/// Empty text unchecks and disables the display box; non-empty text enables it and also checks
	/// it when the connector has no designation yet. LinkedTextBox is updated whenever ConnectorId
	/// is above zero, even if the connector does not belong to c.
	/// </summary>
	public void UpdateLinkState( FTComponent c)
	{
		try
		{
			if(ConnectorId > 0)
			{
				long	id	 =	ConnectorId;
				FTConnector	connector	=	circ._ff5e_(id);
				if((connector != null) && (connector.component == c))
				{
					if(comboBoxLabel.Text.Length > 0)
					{
						checkBoxDisplay.Enabled  = true;
						if((connector.designation == null) ||
					   		(connector.designation.Length < 1))
							checkBoxDisplay.Checked = true;
					}
					else
					 {
						checkBoxDisplay.Checked = false;
						checkBoxDisplay.Enabled = false;
					}
				}	
				if(LinkedTextBox != null)
					LinkedTextBox.Text	=	comboBoxLabel.Text;
			}
		} catch{ }
	}

    public string LabelText
	{
		get	{
				return comboBoxLabel.Text;
			}
	}

	/// <summary>
	/// Shared Enter handler for every child control, also called after combo box changes. Only the
	/// combo box refreshes the link state, but every sender triggers the preview callback.
	/// </summary>
	private void Control_Enter(object sender, System.EventArgs e)
	{
		try	{
				FTComponent		comp	=	circ.FindComponent(ComponentId);
				if(comp == null)
					return;
				if(sender is  ComboBox )
					UpdateLinkState( comp);
				if(UpdatePreviewBoxCallBack != null)
					UpdatePreviewBoxCallBack(comp);
		}catch{
		}
	}

	private void comboBoxLabel_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		try
		{
			if( (comboBoxLabel.SelectedItem != null) &&
				(comboBoxLabel.SelectedItem is LabelItem))
			{
				LabelItem	item	=	(LabelItem) comboBoxLabel.SelectedItem;
				// Example: an item with connectorId 0 and componentId 42 sets TargetId to 42.
				TargetId	 =	(item.connectorId > 0) ? item.connectorId :
								item.componentId;
				checkBoxIsLink.Enabled=  true;
				checkBoxIsLink.Checked=  true;
				checkBoxDisplay.Checked=  true;
			}
		}catch{}
		Control_Enter(sender, e);
	}
	/// <summary>
	/// Acts only when the text differs from the selected item, that is for typed text; TargetId
	/// then follows the connector the text names, and without one linking is switched off.
	/// </summary>
	private void comboBoxLabel_TextChanged(object sender, System.EventArgs e)
	{
		try	{
				if(		(comboBoxLabel.SelectedItem	==	null) ||
				   (!(	comboBoxLabel.SelectedItem	is    LabelItem)
				   )||	(	comboBoxLabel.Text	   != (	(LabelItem)
				   		comboBoxLabel.SelectedItem).ToString())
				   )
				{
					FTCircuit	circuit;
					FTConnector	connector	=	GetSelectedConnector(out circuit);
					if(connector != null)
					{
						TargetId	=	connector.ID;
						checkBoxIsLink.Enabled	=	true;
					}
					else
					{
						checkBoxIsLink.Enabled	=	false;
						checkBoxIsLink.Checked	=	false;
					}
				}
		}catch{
		}
		Control_Enter(sender, e);
	}

	/// <summary>
	/// Collects the ids the browse dialog may offer, builds a dotted start path for the current
	/// text, and on OK takes the chosen value as the label and maps the chosen id to TargetId.
	/// ActivateCallBack(false) runs even after a swallowed exception.
	/// </summary>
	private void buttonBrowse_Click(object sender, System.EventArgs e)
	{
		if(ActivateCallBack != null)
			ActivateCallBack(true);
		try	{
				long			id	=	ConnectorId;
				FTConnector		connector	=	circ._ff5e_(id);
				if((connector != null) && (connector.component != null))
				{
					FTProject	browseProject	=	null;
					FTConnector[]
								cons;
					if(
   						(prj != null) &&
			    		(prj.circuit_tree != null) &&
						prj._f2e71_(circ)
			  		  )
					{
						browseProject	 	= prj;
						cons		= prj.circuit_tree._f2e1b_(connector, domainTools);
					}
					else
					{
						// Outside a project an empty project is passed to the dialog.
						browseProject		 = new FTProject("");
						cons		 = circ.FindConnectedConnectors(connector, domainTools);
					}
					FTComponent[]
						dist_rule_comps;
					FTComponent[]	label_comps;
					GetLabelComponents( connector, out dist_rule_comps, out label_comps);
					System.Collections.Generic.List<long>	
						ids	=	new System.Collections.Generic.List<long> ();
					if(cons != null)
						foreach(FTConnector otherCon in cons)
						{
							// Connected connectors without _f3a98_ or with an excluded component
							// are not offered; with _f3a79_ set the component id is offered as
							// well.
							if(otherCon._f3a98_ == null)
								continue;
							if(otherCon.component._f3965_ ||
							   otherCon.component._f35fc_)
							 continue;
							ids.Add(otherCon.ID);
							if(otherCon._f3a98_._f3a79_)
								ids.Add(otherCon.component.ID);
						}
					if( (dist_rule_comps != null) && (dist_rule_comps.Length != 0) )
					{
						foreach(FTComponent c in dist_rule_comps)
						{
							if( c._f35df_ != null)
							{
								if( c._f35df_._f35dd_ > 0)
									ids.Add(c._f35df_._f35dd_);
							}
						}
					}

					if( (label_comps != null) && (label_comps.Length != 0) )
					{
						// Only slots label1 and label2 are checked here, whereas FillLabels reads
						// every slot.
						foreach(FTComponent comp in label_comps)
								if( !String.IsNullOrEmpty(comp._f34d1_.GetStringParameter("label1")) ||
									!String.IsNullOrEmpty(comp._f34d1_.GetStringParameter("label2"))
								  )
									ids.Add(comp.ID);
					}

					// The start path defaults to the plain text when no prefix applies.
					string path	=	comboBoxLabel.Text;
					try	{
							LabelItem	item =  FindLabelItem(comboBoxLabel.Text);
							if(item != null)
							{
								if(
								   (prj != null) &&
								   (prj.circuit_tree != null) &&
								   prj._f2e71_(circ)
								  )
								{
									FTCircuit	circuit;
									// A connector item gets its circuit's _f4359_ name as prefix;
									// for example "C1" and label "X" give "C1.X".
									FTObject obj = prj._f2fe1_(item.connectorId, out circuit);
									if(obj != null && (obj is FTConnector) )
										path =	prj.circuit_tree._f4359_(circuit) + "." + 
													path;
									    
									// For a component, the owner named by _f35df_ replaces it when
									// is_position_sensor is set. Example: if _f4359_ gives "C1" and the owner
									// is "V2", label "X" becomes "C1.V2.X".
									obj = prj._f2fe1_(item.componentId, out circuit);
									if(obj != null && (obj is FTComponent) )
									{
										FTComponent	comp	=	(FTComponent) (obj);
										if(comp.is_position_sensor && comp._f35df_ != null)
											comp	=	prj.FindComponent(comp._f35df_._f35dd_, out circuit);
										path		=	prj.circuit_tree._f4359_(circuit) + "." + 
														comp.designation + "." + 
														path;
									}
								}
								else
								if(item.componentId > 0)
								{
									// Outside a project only component items get a prefix, the
									// owner's designation; for example owner "V2" and label "X"
									// give "V2.X".
									FTComponent	comp	=	circ.FindComponent(item.componentId);
									if( (comp != null) && (comp != null))
									{
										FTComponent	owner	=	comp;
										if(owner.is_position_sensor && owner._f35df_ != null)
											owner	=	circ.FindComponent(owner._f35df_._f35dd_);
										path		= owner.designation + "." + path;
									}
								}
							}
				}catch{
						// On any failure the dialog starts from the plain text.
						path = comboBoxLabel.Text;
				}
				BrowseAttribs	dlg
									=	new BrowseAttribs(browseProject, 
										   circ, null, true, false,
										   false, false, true,
										   path, 
										   this.GetLabelComponentId(TargetId), 
										   ids.ToArray(),
										   null,
										   false);
				if((dlg.ShowDialog(this)
					 ==	DialogResult.OK) && (dlg._f2e_ != null))
				{
					// Everything up to and including the first dot is removed, then one more
					// leading dot if left; "C1.V2.X" becomes "V2.X". A leading dot at position 0
					// is not cut by the first step, so "..X" becomes ".X".
					int		 pos	=	dlg._f2e_.IndexOf('.');
					if(pos	> 0)
						dlg._f2e_	=	dlg._f2e_.Remove(0, pos+1);
					if(dlg._f2e_.StartsWith("."))
						dlg._f2e_	=	dlg._f2e_.Substring(1);
					// Setting the text raises TextChanged before TargetId is set from _f2d_, so
					// the dialog's id wins.
					comboBoxLabel.Text	=	dlg.SelectedValue;
					TargetId	=	this.GetLabelConnectorId(dlg._f2d_);
					checkBoxIsLink.Checked=	true;
					checkBoxIsLink.Enabled=	true;
				}
				}
		}catch{
		}
		if(ActivateCallBack != null)
			ActivateCallBack(false);
	}

	/// <summary>
	/// Applies first, then opens the properties of the selected connector's component, or of the
	/// selected component when the text names no connector, switching the circuit view first when
	/// the target lies in another circuit.
	/// </summary>
	private void buttonFindTarget_Click(object sender, System.EventArgs e)
	{
		if(ButtonApply_Click != null)
			ButtonApply_Click(sender, e);
		try
		{
			if(OpenCompProps != null)
			{
				FTCircuit	circuit	=	circ;
				FTConnector	connector	=	this.GetSelectedConnector(out circuit);
				if((connector != null) && (connector.component != null))
				{
					if(circuit != circ)
						SetCircuitViewCallBack(circuit);
 					OpenCompProps(circuit, connector.component);
				}
				else
				{
					FTComponent		comp	=	this.GetSelectedComponent(	out circuit);
					if(comp != null)
					{
						if(circuit != circ)
						    SetCircuitViewCallBack(circuit);
						OpenCompProps(circuit, comp);
					}
				}
			}
		}catch{}
	}

	/// <summary>
	/// Checking re-targets to the connector named by the current text, if any, else TargetId keeps
	/// its value; the find button is enabled exactly while the box is checked. Unlike the other
	/// handlers this one has no try block.
	/// </summary>
	private void checkBoxIsLink_CheckedChanged(object sender, System.EventArgs e)
	{
		if(checkBoxIsLink.Checked)
		{
			FTCircuit	circuit	=	circ;
			FTConnector	connector	=	GetSelectedConnector(out circuit);
			if(connector != null)
				TargetId	=	connector.ID;
		}
		buttonFindTarget.Enabled	=	checkBoxIsLink.Checked;
	}

	protected override void Dispose(bool disposing)
	{
		if(disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Verwende bitte keine Methoden von Designer bearbeiteten Quellcode! Der Code
	/// kann verloren gehen!
	/// </summary>
	private void InitializeComponent()
	{
		this.groupBoxLabel = new System.Windows.Forms.GroupBox();
		this.checkBoxIsLink = new System.Windows.Forms.CheckBox();
		this.buttonFindTarget = new System.Windows.Forms.Button();
		this.buttonBrowse = new System.Windows.Forms.Button();
		this.comboBoxLabel = new System.Windows.Forms.ComboBox();
		this.checkBoxDisplay = new System.Windows.Forms.CheckBox();
		this.groupBoxLabel.SuspendLayout();
		this.SuspendLayout();
		// 
		// groupBoxLabel
		// 
		this.groupBoxLabel.Controls.Add(this.checkBoxIsLink);
		this.groupBoxLabel.Controls.Add(this.buttonFindTarget);
		this.groupBoxLabel.Controls.Add(this.buttonBrowse);
		this.groupBoxLabel.Controls.Add(this.comboBoxLabel);
		this.groupBoxLabel.Controls.Add(this.checkBoxDisplay);
		this.groupBoxLabel.Location = new System.Drawing.Point(0, 0);
		this.groupBoxLabel.Name = "groupBoxLabel";
		this.groupBoxLabel.Size = new System.Drawing.Size(270, 88);
		this.groupBoxLabel.TabIndex = 0;
		this.groupBoxLabel.TabStop = false;
		this.groupBoxLabel.Text = "Label";
		// 
		// checkBoxIsLink
		// 
		this.checkBoxIsLink.AutoSize = true;
		this.checkBoxIsLink.Location = new System.Drawing.Point(6, 45);
		this.checkBoxIsLink.Name = "checkBoxIsLink";
		this.checkBoxIsLink.Size = new System.Drawing.Size(92, 17);
		this.checkBoxIsLink.TabIndex = 2;
		this.checkBoxIsLink.Text = "~OptionIsLink";
		this.checkBoxIsLink.UseVisualStyleBackColor = true;
		this.checkBoxIsLink.CheckedChanged += new System.EventHandler(this.checkBoxIsLink_CheckedChanged);
		this.checkBoxIsLink.Enter += new System.EventHandler(this.Control_Enter);
		// 
		// buttonFindTarget
		// 
		this.buttonFindTarget.Location = new System.Drawing.Point(142, 45);
		this.buttonFindTarget.Name = "buttonFindTarget";
		this.buttonFindTarget.Size = new System.Drawing.Size(122, 23);
		this.buttonFindTarget.TabIndex = 3;
		this.buttonFindTarget.Text = "~ButtonFindTarget";
		this.buttonFindTarget.UseVisualStyleBackColor = true;
		this.buttonFindTarget.Click += new System.EventHandler(this.buttonFindTarget_Click);
		this.buttonFindTarget.Enter += new System.EventHandler(this.Control_Enter);
		// 
		// buttonBrowse
		// 
		this.buttonBrowse.Location = new System.Drawing.Point(142, 14);
		this.buttonBrowse.Name = "buttonBrowse";
		this.buttonBrowse.Size = new System.Drawing.Size(122, 23);
		this.buttonBrowse.TabIndex = 1;
		this.buttonBrowse.Text = "~ButtonBrowse";
		this.buttonBrowse.UseVisualStyleBackColor = true;
		this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
		this.buttonBrowse.Enter += new System.EventHandler(this.Control_Enter);
		// 
		// comboBoxLabel
		// 
		this.comboBoxLabel.FormattingEnabled = true;
		this.comboBoxLabel.Location = new System.Drawing.Point(6, 16);
		this.comboBoxLabel.Name = "comboBoxLabel";
		this.comboBoxLabel.Size = new System.Drawing.Size(130, 21);
		this.comboBoxLabel.TabIndex = 0;
		this.comboBoxLabel.SelectedIndexChanged += new System.EventHandler(this.comboBoxLabel_SelectedIndexChanged);
		this.comboBoxLabel.TextChanged += new System.EventHandler(this.comboBoxLabel_TextChanged);
		this.comboBoxLabel.Enter += new System.EventHandler(this.Control_Enter);
		// 
		// checkBoxDisplay
		// 
		this.checkBoxDisplay.AutoSize = true;
		this.checkBoxDisplay.Location = new System.Drawing.Point(6, 68);
		this.checkBoxDisplay.Name = "checkBoxDisplay";
		this.checkBoxDisplay.Size = new System.Drawing.Size(81, 17);
		this.checkBoxDisplay.TabIndex = 4;
		this.checkBoxDisplay.Text = "~DoDisplay";
		this.checkBoxDisplay.UseVisualStyleBackColor = true;
		this.checkBoxDisplay.Enter += new System.EventHandler(this.Control_Enter);
		// 
		// LabelCtrl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.groupBoxLabel);
		this.Margin = new System.Windows.Forms.Padding(0);
		this.Name = "LabelCtrl";
		this.Size = new System.Drawing.Size(272, 92);
		this.groupBoxLabel.ResumeLayout(false);
		this.groupBoxLabel.PerformLayout();
		this.ResumeLayout(false);
	}
}
}
