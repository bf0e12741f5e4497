/*
 * Dialog that edits a pneumatic connector's designation and, for an unconnected pneumatic port,
 * its terminator and the side it sits on. Load finds the connector by id and builds a list of
 * terminator candidates. It fills TermType, which maps each candidate to its kind, and
 * Term_wo_Pin, which maps the push-in fitting to a pinless variant. It then preselects the current
 * terminator and side and records initialPosition. Apply finds the connector again and marks the
 * circuit modified. Only when the chosen terminator or side differs from the current one does it
 * replace the terminator, moving the old one's data onto the new one, and it sets the designation
 * last. The radio buttons rotate the candidate previews, and every handler that needs the
 * connector closes the dialog if it no longer exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GalriVia;
using SymCtrl;
namespace MecLabCtrls
{
public partial class MecLabPneuConnector : Form
{
	public MecLabPneuConnector(FTCircuit ref_circ, long id, Form parent_wnd)
	{
		this.InitializeComponent();
		SharedResources.TranslateControls(this);
		SharedResources.ReplaceHelpButton(this, this.buttonHelpX, new System.ComponentModel.CancelEventHandler(this.buttonHelp_ClickY));
		this.circ = ref_circ;
		this.connectorId = id;
		this.parentWindow = parent_wnd;
	}
	private void textBoxComponentName_TextChanged(object sender, EventArgs e)
	{
		// The connector is looked up again on each edit, so a connector deleted while the dialog
		// is open closes it instead of throwing.
		FTConnector ftconnector = this.circ.FindConnector(this.connectorId);
		if (ftconnector == null)
		{
			base.Close();
			return;
		}
		try
		{
			if (this.textBoxComponentName.Text.Length > 0)
			{
				this.checkBoxDisplay.Enabled = true;
				// Display is ticked automatically only while the connector has no designation yet;
				// an existing designation keeps the user's choice.
				if (ftconnector.designation == null || ftconnector.designation.Length < 1)
				{
					this.checkBoxDisplay.Checked = true;
				}
			}
			else
			{
				this.checkBoxDisplay.Checked = false;
				this.checkBoxDisplay.Enabled = false;
			}
		}
		catch
		{
		}
	}
	private void ButtonOK_Click(object sender, EventArgs e)
	{
		// Apply runs first so OK commits exactly what Apply does, and focus goes back to the
		// parent window before this dialog closes.
		this.ButtonApply_Click(sender, e);
		this.parentWindow.Activate();
		base.Close();
	}
	private void ButtonCancel_Click(object sender, EventArgs e)
	{
	}
	private void ButtonApply_Click(object sender, EventArgs e)
	{
		FTConnector ftconnector = this.circ.FindConnector(this.connectorId);
		if (ftconnector == null)
		{
			base.Close();
			return;
		}
		// The circuit is marked changed and its modification time updated on every Apply, even
		// when only the designation is edited.
		this.circ.Evolutions(false);
		this.circ.SetChangedFlag();
		this.circ.UpdateModifTime();
		try
		{
			// Exceptions here are swallowed, so a failure copying group properties does not stop
			// the terminator and designation updates below.
			ftconnector.component.GroupProperties = SharedResources.GroupProperties;
			ftconnector.component.changed = true;
		}
		catch
		{
		}
		ftconnector.component.GraphProps.ApplyProperties(ftconnector, false);
		// The selected candidate is cloned so that the list item stays untouched for later use.
		// With nothing selected the whole terminator block is skipped and only the designation is
		// applied.
		FTComponent ftcomponent = (this.propertiesBoxTerminator.SelectedItem == null) ? null : this.propertiesBoxTerminator.SelectedItem.Clone(true, true, true);
		if (ftcomponent != null)
		{
			// The push-in fitting candidate is replaced by the pinless variant that Load
			// registered for it.
			if (this.Term_wo_Pin.ContainsKey(this.propertiesBoxTerminator.SelectedItem))
			{
				ftcomponent = this.Term_wo_Pin[this.propertiesBoxTerminator.SelectedItem].Clone(true, true, true);
			}
			// A dynamic connector is made static before the current terminator is looked up,
			// whenever the choice is not the dynamic candidate or has no TermType entry.
			if (ftconnector.isDynamic && (!this.TermType.ContainsKey(this.propertiesBoxTerminator.SelectedItem) || this.TermType[this.propertiesBoxTerminator.SelectedItem] != FTConnector.TermType.Dynamic))
			{
				ftconnector.SetStaticTerm();
			}
			FTComponent ftcomponent2 = ftconnector.FindTerminator(this.circ.Components);
			// The side defaults to Bottom, and a checked radio button overrides it; for example,
			// Top checked gives Pos.Top.
			FTConnector.Pos position = FTConnector.Pos.Bottom;
			if (this.radioButtonLeft.Checked)
			{
				position = FTConnector.Pos.Left;
			}
			if (this.radioButtonTop.Checked)
			{
				position = FTConnector.Pos.Top;
			}
			if (this.radioButtonRight.Checked)
			{
				position = FTConnector.Pos.Right;
			}
			// Nothing is rebuilt when both the terminator, as compared by FTCompare, and the side
			// match what Load found, so pressing OK without changes leaves the terminator in
			// place.
			if (!FTCompare.CompareObjects(ftcomponent, ftcomponent2) || position != this.initialPosition)
			{
				if (ftcomponent2 != null)
				{
					// The old terminator is removed from the connector's group. If fewer than two
					// members remain, the group itself is deleted and the connector's group links
					// are cleared.
					if (ftconnector.component.GroupParent != null && ftconnector.component.GroupParent.components.Contains(ftcomponent2))
					{
						ftconnector.component.GroupParent.components.Remove(ftcomponent2);
						if (ftconnector.component.GroupParent.components.Count < 2)
						{
							this.circ.Delete(ftconnector.component.GroupParent);
							ftconnector.component.GroupParent = null;
							ftconnector.component.GraphProps.owner_group_id = null;
						}
					}
					this.circ.Delete(ftcomponent2);
					// The replacement takes over the old terminator's user attributes, MECLab data
					// and designation. DKI is copied only when the new sym_name is empty or
					// matches the old one, and the new sym_name is kept.
					ftcomponent.UserAttributes = ftcomponent2.UserAttributes;
					if (ftcomponent.DKI != null && ftcomponent2.DKI != null && (string.IsNullOrEmpty(ftcomponent.DKI.sym_name) || ftcomponent.DKI.sym_name == ftcomponent2.DKI.sym_name))
					{
						string sym_name = ftcomponent.DKI.sym_name;
						ftcomponent.DKI = ftcomponent2.DKI.Clone(true);
						ftcomponent.DKI.sym_name = sym_name;
					}
					ftcomponent.MECLabInfo = ftcomponent2.MECLabInfo;
					ftcomponent.MECLabFixedPortsDataHolder = ftcomponent2.MECLabFixedPortsDataHolder;
					if (ftcomponent.MECLabFixedPortsDataHolder != null)
					{
						// The holder was taken over from the deleted terminator, so its Owner is
						// pointed at the replacement.
						ftcomponent.MECLabFixedPortsDataHolder.Owner = ftcomponent;
					}
					ftcomponent.MECLabFixedPorts = ftcomponent2.MECLabFixedPorts;
					ftcomponent.designation = ftcomponent2.designation;
				}
				// Choosing the dynamic candidate clears the explicit type and lets the connector
				// recompute its dynamic terminator; the clone is not added.
				if (this.TermType.ContainsKey(this.propertiesBoxTerminator.SelectedItem) && this.TermType[this.propertiesBoxTerminator.SelectedItem] == FTConnector.TermType.Dynamic)
				{
					ftconnector.termTypeExplicitlySet = FTConnector.TermType.None;
					ftconnector.UpdateDynamicTerm(this.circ.KnowledgeBase, false);
				}
				else if (ftcomponent.MECLabType != MECLabComponentType.None)
				{
					// For other MECLab terminators, CullTerminators runs on the whole component
					// list before the new one is added, and a candidate without a TermType entry
					// is recorded as BlindPlug.
					FTCircuit.CullTerminators(this.circ.Components, this.circ.KnowledgeBase, null);
					if (this.TermType.ContainsKey(this.propertiesBoxTerminator.SelectedItem))
					{
						ftconnector.termTypeExplicitlySet = this.TermType[this.propertiesBoxTerminator.SelectedItem];
					}
					else
					{
						ftconnector.termTypeExplicitlySet = FTConnector.TermType.BlindPlug;
					}
					// The requested side passes through GetATerminatorSupportedForConCategory,
					// which may return another side. Scale is reset to 1.0 so any preview scaling
					// on the candidate does not reach the circuit.
					position = ftconnector.GetATerminatorSupportedForConCategory(position);
					ftcomponent.GraphProps.xScale = (ftcomponent.GraphProps.yScale = 1.0);
					ftconnector.AddTerminator(this.circ.Components, ftcomponent, position);
					if (ftconnector.component.GroupParent != null)
					{
						ftconnector.component.GroupParent.RegenerateGroup();
					}
				}
				else
				{
					// A candidate without a MECLab type only clears the explicit type; any old
					// terminator was already deleted above, and none is added.
					ftconnector.termTypeExplicitlySet = FTConnector.TermType.None;
				}
			}
		}
		// The designation and its display flag are written on every Apply, whether or not the
		// terminator changed.
		FTComponent.SetDesignation(this.circ, ftconnector, this.textBoxComponentName.Text, this.circ.FindFreeObjectID(null), this.checkBoxDisplay.Checked, SharedResources.DesignationFont, SharedResources.DesignationColor, 0.0);
	}
	private void buttonHelp_Click(object sender, EventArgs e)
	{
		try
		{
			// Exceptions from opening help are swallowed, so the dialog stays open and usable.
			SharedResources.OpenHelp(this, "dialog-con-props-ml");
		}
		catch
		{
		}
	}
	private void buttonHelp_ClickY(object sender, CancelEventArgs e)
	{
		e.Cancel = true;
		this.buttonHelp_Click(sender, new EventArgs());
	}
	private void radioButtonPosition_CheckedChanged(object sender, EventArgs e)
	{
		// Every candidate is rotated again, then an immediate repaint is forced so the preview
		// follows the chosen side at once.
		this.UpdateTerminatorRotation();
		this.propertiesBoxTerminator.Invalidate(true);
		this.propertiesBoxTerminator.Update();
	}
	private void UpdateTerminatorRotation()
	{
		// Rotation per side: Bottom 0, Right 90, Top 180, Left 270. Candidates without a MECLab
		// type keep their rotation.
		foreach (object obj in this.propertiesBoxTerminator.items)
		{
			FTComponent ftcomponent = (FTComponent)obj;
			if (ftcomponent.MECLabType != MECLabComponentType.None)
			{
				if (this.radioButtonTop.Checked)
				{
					ftcomponent.GraphProps.rotation = 180.0;
				}
				else if (this.radioButtonRight.Checked)
				{
					ftcomponent.GraphProps.rotation = 90.0;
				}
				else if (this.radioButtonLeft.Checked)
				{
					ftcomponent.GraphProps.rotation = 270.0;
				}
				else
				{
					ftcomponent.GraphProps.rotation = 0.0;
				}
			}
		}
	}
	private void PropertiesBoxCallback(SymbolComboBox body)
	{
	}
	private void MecLabPneuConnector_Load(object sender, EventArgs e)
	{
		FTConnector ftconnector = this.circ.FindConnector(this.connectorId);
		if (ftconnector == null)
		{
			base.Close();
			return;
		}
		// Paired with AllowAndReDoLastUndoCommand at the end of Load.
		this.circ.Evolutions(false);
		base.SuspendLayout();
		if (ftconnector.portType == FTObject.PortType.Pneumatic)
		{
			// The terminator can be edited only for a pneumatic port with no connection; a
			// connected port gets the terminator controls disabled.
			if (ftconnector.connection == null)
			{
				FTComponent ftcomponent = null;
				FTComponent ftcomponent2 = null;
				FTComponent ftcomponent3 = null;
				FTComponent ftcomponent4 = null;
				FTComponent ftcomponent5 = null;
				// On first load the list starts with an NA placeholder, followed by the blind
				// plug, dynamic, push-in fitting and silencer terminators from
				// CreatePneuTerminators. Otherwise the existing items are reused by index.
				if (this.propertiesBoxTerminator.items == null || this.propertiesBoxTerminator.items.Count < 7)
				{
					this.propertiesBoxTerminator.items = new ArrayList();
					this.propertiesBoxTerminator.items.Add(new FTComponent(FTObject.ObjectType.NA));
					Dictionary<FTConnector.TermType, FTComponent> dictionary = FTCircuit.CreatePneuTerminators(this.circ.KnowledgeBase);
					ftcomponent2 = dictionary[FTConnector.TermType.Dynamic];
					ftcomponent = dictionary[FTConnector.TermType.BlindPlug];
					ftcomponent3 = dictionary[FTConnector.TermType.PushInFitting];
					ftcomponent5 = dictionary[FTConnector.TermType.Silencer];
					ftconnector.AddTerminator(ftcomponent, this.circ.Components, false, null, null);
					ftconnector.AddTerminator(ftcomponent2, this.circ.Components, false, null, null);
					ftconnector.AddTerminator(ftcomponent3, this.circ.Components, false, null, null);
					ftconnector.AddTerminator(ftcomponent4, this.circ.Components, false, null, null);
					ftconnector.AddTerminator(ftcomponent5, this.circ.Components, false, null, null);
					this.propertiesBoxTerminator.items.Add(ftcomponent);
					this.propertiesBoxTerminator.items.Add(ftcomponent2);
					this.propertiesBoxTerminator.items.Add(ftcomponent3);
					this.propertiesBoxTerminator.items.Add(ftcomponent5);
				}
				else
				{
					ftcomponent = (FTComponent)this.propertiesBoxTerminator.items[1];
					ftcomponent2 = (FTComponent)this.propertiesBoxTerminator.items[3];
					ftcomponent3 = (FTComponent)this.propertiesBoxTerminator.items[4];
					ftcomponent5 = (FTComponent)this.propertiesBoxTerminator.items[5];
				}
				// Cleared first because Dictionary.Add throws on a duplicate key when Load runs
				// again.
				this.TermType.Clear();
				this.TermType.Add(ftcomponent, FTConnector.TermType.BlindPlug);
				this.TermType.Add(ftcomponent2, FTConnector.TermType.Dynamic);
				this.TermType.Add(ftcomponent3, FTConnector.TermType.PushInFitting);
				this.TermType.Add(ftcomponent5, FTConnector.TermType.Silencer);
				// A pinless push-in fitting is built on its own and keyed in Term_wo_Pin by the
				// push-in candidate, so Apply inserts it in place of that candidate.
				ftcomponent4 = FTCircuit.CreateMECLabPneuTerminator(1, FTConnector.TermType.PushInFitting, ftconnector.portType, this.circ.KnowledgeBase, false);
				ftcomponent4.GraphProps.xScale = (ftcomponent3.GraphProps.yScale = 0.6);
				this.Term_wo_Pin.Clear();
				this.Term_wo_Pin.Add(ftcomponent3, ftcomponent4);
				// The dynamic candidate is shown only when UpdateDynamicTerm, called with true,
				// returns true.
				ftcomponent2.GraphProps.visible = ftconnector.UpdateDynamicTerm(this.circ.KnowledgeBase, true);
				if (ftconnector.isDynamic)
				{
					// Dynamic is preselected first; a match with an existing terminator below
					// overrides it.
					this.propertiesBoxTerminator.SelectedItem = ftcomponent2;
				}
				FTComponent ftcomponent6 = ftconnector.FindTerminator(this.circ.Components);
				if (ftcomponent6 != null)
				{
					if (FTCompare.CompareObjects(ftcomponent, ftcomponent6))
					{
						this.propertiesBoxTerminator.SelectedItem = ftcomponent;
					}
					else if (ftcomponent3 != null && FTCompare.CompareObjects(ftcomponent3, ftcomponent6))
					{
						this.propertiesBoxTerminator.SelectedItem = ftcomponent3;
					}
					else if (ftcomponent4 != null && FTCompare.CompareObjects(ftcomponent4, ftcomponent6))
					{
						// The pinless variant is not in the list, so a match on it selects the
						// push-in fitting item.
						this.propertiesBoxTerminator.SelectedItem = ftcomponent3;
					}
					else if (ftcomponent5 != null && FTCompare.CompareObjects(ftcomponent5, ftcomponent6))
					{
						this.propertiesBoxTerminator.SelectedItem = ftcomponent5;
					}
				}
				this.UpdateTerminatorRotation();
				FTConnector.Pos pos = ftconnector.GetDefaultDirection();
				if (ftcomponent6 != null)
				{
					// Rotation maps to side as follows: (45,135) Right, [135,225] Top, (225,315)
					// Left, anything else Bottom. For example, 90 gives Right, 225 gives Top, and
					// 350 gives Bottom.
					double rotation = ftcomponent6.GraphProps.effectiveRotation;
					if (rotation > 45.0 && rotation < 135.0)
					{
						pos = FTConnector.Pos.Right;
					}
					else if (rotation >= 135.0 && rotation <= 225.0)
					{
						pos = FTConnector.Pos.Top;
					}
					else if (rotation > 225.0 && rotation < 315.0)
					{
						pos = FTConnector.Pos.Left;
					}
					else
					{
						pos = FTConnector.Pos.Bottom;
					}
				}
				else if (ftconnector.HasStandartOrMECLabTerminator(this.circ.Components))
				{
					// With no terminator found but HasStandartOrMECLabTerminator true, the
					// controls are locked and the default direction is kept.
					this.propertiesBoxTerminator.Enabled = false;
					this.radioButtonLeft.Enabled = (this.radioButtonRight.Enabled = (this.radioButtonTop.Enabled = (this.radioButtonBottom.Enabled = false)));
				}
				this.radioButtonLeft.Checked = (pos == FTConnector.Pos.Left);
				this.radioButtonRight.Checked = (pos == FTConnector.Pos.Right);
				this.radioButtonTop.Checked = (pos == FTConnector.Pos.Top);
				this.radioButtonBottom.Checked = (pos == FTConnector.Pos.Bottom);
				this.propertiesBoxTerminator.CallBack = new CallBackDelegate(this.PropertiesBoxCallback);
				// Saved once the radio buttons are set; Apply compares the chosen side against it
				// to decide whether to rebuild.
				this.initialPosition = pos;
			}
			else
			{
				this.propertiesBoxTerminator.Enabled = false;
				this.radioButtonLeft.Enabled = (this.radioButtonRight.Enabled = (this.radioButtonTop.Enabled = (this.radioButtonBottom.Enabled = false)));
			}
		}
		if (!string.IsNullOrEmpty(ftconnector.designation))
		{
			// Setting Text fires TextChanged, which can tick the display box; the next two
			// assignments then override Checked and Enabled from the connector's actual state.
			this.textBoxComponentName.Text = ftconnector.designation;
		}
		// Display is ticked only if the connector's metadata exists, is shown and is still found
		// in the circuit.
		this.checkBoxDisplay.Checked = (ftconnector.metaData != null && ftconnector.metaData.GraphProps.shown && this.circ.FindComponent(ftconnector.metaData.ID) != null);
		this.checkBoxDisplay.Enabled = (ftconnector.designation != null && ftconnector.designation.Length > 0);
		this.propertiesBoxTerminator.Setup();
		base.ResumeLayout();
		this.circ.AllowAndReDoLastUndoCommand();
	}
	private void MecLabPneuConnector_FormClosed(object sender, FormClosedEventArgs e)
	{
	}
	private long connectorId;
	private Form parentWindow;
	private FTCircuit circ;
	/// <summary>
	/// Side in effect when Load finished.
	/// </summary>
	private FTConnector.Pos initialPosition;
	/// <summary>
	/// Maps each list candidate to its terminator kind; a selection without an entry is treated as
	/// BlindPlug or as non-dynamic in Apply.
	/// </summary>
	private Dictionary<FTComponent, FTConnector.TermType> TermType = new Dictionary<FTComponent, FTConnector.TermType>();
	/// <summary>
	/// Maps a list candidate to the component inserted in its place; only the push-in fitting gets
	/// an entry.
	/// </summary>
	private Dictionary<FTComponent, FTComponent> Term_wo_Pin = new Dictionary<FTComponent, FTComponent>();
}
}
