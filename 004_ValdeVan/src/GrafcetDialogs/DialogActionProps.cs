/*
 * Edits the properties of one GRAFCET action component in a circuit, identified by actionId.
 * Whenever the form is activated, SetupDialog loads the component's parameters into the embedded
 * GrafcetControl and the two text boxes. ButtonApply_Click writes the edited values back through
 * SaveProperties, and the thumbnail preview renders a clone so it can show unsaved edits. Every
 * handler looks the component up again first and closes the dialog if it is gone. The isLocked
 * flag, set by the control through ActivateLock, stops both Activated and Apply from reloading the
 * control and overwriting what it is showing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CompCtrls;
using GrafcetUserControl;

namespace GrafcetDialogs
{
	public partial class DialogActionProps : Form
	{
		private bool isLocked = false;         // set by the action control to skip reloading the dialog

		private long actionId;        // the ID of the action this dialog is editing

		private Form parentWnd;        // the "parent" form that opened this dialog

		private GalriVia.FTCircuit circ;              // circuit to be edited
		private GalriVia.FTProject prj;               // project containing this circuit

		/// <summary>
		/// Read-only so callers can match an open dialog to its component; the id is fixed at
		/// construction.
		/// </summary>
		public long ActionId { get { return actionId; } }

		private bool expMode = false;

		private CompCtrls.RemoveObjectPropsFormsDelegate RemoveObjectPropsForms;
		private InvalidateAllViewsDelegate InvalidateAllViews;

		// Constructor
		public DialogActionProps(
				GalriVia.FTCircuit ref_circ,
				GalriVia.FTProject project,
				long id,
				Form parent_wnd,
				bool exp_mode,
                CompCtrls.InvalidateAllViewsDelegate iav,
                CompCtrls.RemoveObjectPropsFormsDelegate rop
			)
		{
			// Translation and help-button replacement need the controls, so InitializeComponent
			// must run first. The templates button starts hidden, and nothing in this class shows
			// it.
			InitializeComponent();

			GalriVia.SharedResources.TranslateControls(this);
			GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(DialogActionProps_HelpRequested));
			parentWnd = parent_wnd;
			expMode = exp_mode;

			InvalidateAllViews = iav;
			RemoveObjectPropsForms = rop;
			circ = ref_circ;
			prj = project;
			actionId = id;
            button1.Visible = false;
        }

		// Auxiliary methods

		private void updateThumbnail (GalriVia.FTComponent c)
		{
			// Renders a preview of the action as it would look with the dialog's current values,
			// without touching the real component.
			PictureBox pb = pictureBox1;
			try
			{
				Bitmap bmp = null;

				using (Graphics g = pb.CreateGraphics())
				{
					// SaveProperties is applied to this clone, so the preview reflects unsaved
					// edits while the circuit stays unchanged.
					GalriVia.FTComponent c2 = c.Clone(true, true, true);

					SaveProperties(c2);

					GalriVia.RectangleD rectd = c2.GraphProps.GetRealRect();
					rectd.Inflate(0, 20);
					// Zoom is tried at 2, then 1.5, then 1, and then scaled to fit with a 1.2
					// margin. Example: a 400-wide rectangle in a 324-wide client fails at 2, 1.5
					// and 1, so the ratio becomes 324/400/1.2 = 0.675. A 300-wide, 60-high
					// rectangle stops at ratio 1.
					double ratio = 2;
					if (rectd.Width * ratio > pb.ClientSize.Width ||
						rectd.Height * ratio > pb.ClientSize.Height)
					{
						ratio = 1.5;
					}
					if (rectd.Width * ratio > pb.ClientSize.Width ||
						rectd.Height * ratio > pb.ClientSize.Height)
					{
						ratio = 1;
					}
					if (rectd.Width * ratio > pb.ClientSize.Width)
					{
						ratio = (double)pb.ClientSize.Width / (double)rectd.Width / 1.2;
					}
					if (rectd.Height * ratio > pb.ClientSize.Height)
					{
						ratio = (double)pb.ClientSize.Height / (double)rectd.Height / 1.2;
					}
					bmp = c2.GetBitmap(g, pb.ClientSize.Width, pb.ClientSize.Height, ratio, null);
				}

				// The old image is disposed only after the new one is assigned, so the PictureBox
				// never paints a disposed image.
				Image i = pb.Image;
				pb.Image = bmp;
				if (i != null)
				{
					i.Dispose();
				}
			}
			catch
			{
				// Any rendering failure leaves an empty preview rather than a stale one.
				pb.Image = null;
			}
		}

		/// <summary>
		/// Callbacks handed to the GrafcetControl in SetupDialog, giving it access to the circuit's
		/// variables, conditions and step names.
		/// </summary>
		public Dictionary<string, string> GetGrafcetConditionsDict ( bool verbose_output )
		{
			return circ.GetVariablesDictForGrafcet(prj, expMode, verbose_output);
		}

		public List<string> GetStringsFromConditionList ()
		{
			return circ.GetStringsFromListOfGrafcetConditions(prj, expMode, false);
		}

		public List<string> GetGrafcetStringList (bool is_action)
		{
			// For an action, the control's current, unsaved Grafcet text is passed so step names
			// reflect edits. Otherwise null is passed.
			string sg = is_action ? grafcetUserControl1.Grafcet : null;
			return circ.GetStepNames(ActionId, sg, is_action);
		}

		public List<string> GetActionGrafcetStringList ()
		{
			return GetGrafcetStringList(true);
		}

		/// <summary>
		/// Raised by the control when its content changes; wired in the Load handler.
		/// </summary>
		private void grafcetUserControl1_PreviewUpdateRequired(object sender, EventArgs e)
		{
			try
			{
				GalriVia.FTComponent c = circ.FindComponent(ActionId);
				if (c == null)
				{
					this.Close();
					return;
				}

				updateThumbnail(c);
			}
			catch
			{}
		} // grafcetUserControl1_PreviewUpdateRequired

		/// <summary>
		/// Reloads every control from the component's stored parameters, so any unapplied edits are
		/// discarded.
		/// </summary>
		public void SetupDialog ()
		{
			GalriVia.FTComponent c = circ.FindComponent(ActionId);
			if (c == null)
			{
				this.Close();
				return;
			}

			// Paired with _f2f46_ at the end, which still runs when the body throws, because the
			// catch swallows the exception.
			circ._f2f44_(false);

			try
			{
				GalriVia.FTKB.KBClass m = circ._f132f_._f3e2e_(c._f34d1_.MoName);
				// A component with no parameter list gets a copy of its KB class defaults, and the
				// circuit is marked changed.
				if (c._f34d1_.Parameter == null && m != null)
				{
					c._f34d1_.Parameter = m.CopyParamList();
					circ.SetChangedFlag();
				}

				PopulateLayerList();

				// The integer codes 0 to 6 must match the reverse switch in SaveProperties. An
				// unknown code leaves the control's current action type in place.
				int actionType = 0;
				c._f34d1_.TryGetIntParameter("actionType", out actionType);
				if (actionType == 0)
					grafcetUserControl1._f4b94_ = Actions.assignation;
				else if (actionType == 1)
					grafcetUserControl1._f4b94_ = Actions.conditionalAssignation;
				else if (actionType == 2)
					grafcetUserControl1._f4b94_ = Actions.onActivation;
				else if (actionType == 3)
					grafcetUserControl1._f4b94_ = Actions.onDeactivation;
				else if (actionType == 4)
					grafcetUserControl1._f4b94_ = Actions.atClearing;
				else if (actionType == 5)
					grafcetUserControl1._f4b94_ = Actions.onEvent;
				else if (actionType == 6)
					grafcetUserControl1._f4b94_ = Actions.forcingControl;

				grafcetUserControl1._f4b95_ = c._f34d1_.GetStringParameter("condition");
				grafcetUserControl1._f4b96_ = c._f34d1_.GetStringParameter("cond-descr");

				grafcetUserControl1._f4b99_ = c._f34d1_.GetStringParameter("allocation");
				grafcetUserControl1._f4b98_ = c._f34d1_.GetStringParameter("alloc-descr");

				grafcetUserControl1._f4b97_ = c._f34d1_.GetStringParameter("var");

				// Delegates give the control on-demand access to circuit data and let it set
				// isLocked.
				grafcetUserControl1._f4b91_ = new GetStringListDelegate(circ.GetGroupNames);
				grafcetUserControl1._f4b90_ = new GetStringTreeDelegate(GetGrafcetConditionsDict);
				grafcetUserControl1._f4b92_ = new GetStringListDelegate(GetStringsFromConditionList);

				grafcetUserControl1._f4b93_ = new LockDialogDelegate(ActivateLock);
				grafcetUserControl1._f4b8f_ = new GetStringListDelegate(GetActionGrafcetStringList);

				grafcetUserControl1._f4b9b_ = c._f34d1_._f395d_("show-cond-descr");
				grafcetUserControl1._f4b9a_ = c._f34d1_._f395d_("show-alloc-descr");

				grafcetUserControl1.Grafcet = c._f34d1_.GetStringParameter("sub-grafcet");
				grafcetUserControl1.Steps   = c._f34d1_.GetStringParameter("steps");

				// The control is told whether this action has any step names.
				grafcetUserControl1._f4b9d_ = GetActionGrafcetStringList().Count > 0;


				textBox1.Text = c._f34d1_.GetStringParameter("monitoringCondition");
				double ttime;
				// If the parameter cannot be read, textBox2 keeps its previous text. The number is
				// formatted with the same provider SaveProperties uses to parse it.
				if (c._f34d1_._f395e_("toleranceTime", out ttime))
					textBox2.Text = ttime.ToString(GalriVia.SharedResources._f138_);


				// The monitoring group is shown only for types 0, 1, 2 and 5, the same set for
				// which SaveProperties stores monitoringCondition and toleranceTime.
				if (actionType == 0 || actionType == 1 || actionType == 2 || actionType == 5)
				{
					groupBox1.Visible = true;
				}
				else
				{
					groupBox1.Visible = false;
				}


				GalriVia.SharedResources.TranslateControls(this);
				button1.Text = GalriVia.SharedResources.TransProg("~TitleGrafcetConditionTemplates") + "...";

				// Maps the control's own "~" keys to translated strings, because the control does
				// not translate itself.
				Dictionary<string, string> locDict = new Dictionary<string, string>();
				locDict.Add("~ButtonOK", GalriVia.SharedResources.TransProg("~ButtonOK"));
				locDict.Add("~ButtonApply", GalriVia.SharedResources.TransProg("~ButtonApply"));
				locDict.Add("~ButtonCancel", GalriVia.SharedResources.TransProg("~ButtonCancel"));
				locDict.Add("~Action", GalriVia.SharedResources.TransProg("~GrafcetAction"));
				locDict.Add("~Type", GalriVia.SharedResources.TransProg("~GrafcetActionType"));
				locDict.Add("~SimpleAction", GalriVia.SharedResources.TransProg("~GrafcetActionSimpleAction"));
				locDict.Add("~ConditionalAction", GalriVia.SharedResources.TransProg("~GrafcetActionConditionalAction"));
				locDict.Add("~AtClearing", GalriVia.SharedResources.TransProg("~GrafcetActionAtClearing"));
				locDict.Add("~ActivationAction", GalriVia.SharedResources.TransProg("~GrafcetActionOnActivation"));
				locDict.Add("~DeactivationAction", GalriVia.SharedResources.TransProg("~GrafcetActionOnDeactivation"));
				locDict.Add("~EventAction", GalriVia.SharedResources.TransProg("~GrafcetActionOnEvent"));
				locDict.Add("~ForcedControlOrder", GalriVia.SharedResources.TransProg("~GrafcetActionCompulsoryCommand"));
				locDict.Add("~ConditionOrEvent", GalriVia.SharedResources.TransProg("~GrafcetActionConditionOrEvent"));
				locDict.Add("~ShowDescription", GalriVia.SharedResources.TransProg("~OptionShowDescriptionInsteadOfFormula"));
				locDict.Add("~Description", GalriVia.SharedResources.TransProg("~LabelDescription"));
				locDict.Add("~ButtonBrowseVariable", GalriVia.SharedResources.TransProg("~TitleGrafcetVariable") + "...");
				locDict.Add("~GrafcetListWindow", GalriVia.SharedResources.TransProg("~TitleGrafcetVariables"));
				locDict.Add("~VariableOrOutput", GalriVia.SharedResources.TransProg("~GrafcetActionVariableOrOutput"));
				locDict.Add("~Order", GalriVia.SharedResources.TransProg("~GrafcetActionOrder"));
				locDict.Add("~Steps", GalriVia.SharedResources.TransProg("~GrafcetSteps"));
				locDict.Add("~BrowseSteps", GalriVia.SharedResources.TransProg("~GrafcetSteps") + "...");
				locDict.Add("~Allocation", GalriVia.SharedResources.TransProg("~GrafcetActionAllocation"));
				locDict.Add("~Variable", GalriVia.SharedResources.TransProg("~TitleGrafcetVariable"));
				locDict.Add("~StartDelay", GalriVia.SharedResources.TransProg("~LabelGrafcetTimeOnDelay"));
				locDict.Add("~EndDelay", GalriVia.SharedResources.TransProg("~LabelGrafcetTimeOffDelay"));
				locDict.Add("~TimeRestriction", GalriVia.SharedResources.TransProg("~TitleGrafcetTimeLimit"));
				locDict.Add("~GrafcetTimeDependentConditionWindow", GalriVia.SharedResources.TransProg("~TitleGrafcetTimeDelay"));

				grafcetUserControl1._f4bae_(locDict);
			}
			catch
			{}

			circ._f2f46_();
		} // SetupDialog

		/// <summary>
		/// Called by the GrafcetControl through the delegate set in SetupDialog. While true,
		/// Activated and Apply skip SetupDialog.
		/// </summary>
		public void ActivateLock(bool do_lock)
		{
			isLocked = do_lock;
		}

		private void DialogActionProps_Load(object sender, EventArgs e)
		{
			// Subscribed at Load rather than in the constructor.
			grafcetUserControl1.PreviewUpdateRequired += new EventHandler(grafcetUserControl1_PreviewUpdateRequired);
		}

		/// <summary>
		/// Copies the dialog's values into the component's parameters, trimmed. It is used both for
		/// Apply and for the preview clone.
		/// </summary>
		private void SaveProperties (GalriVia.FTComponent comp)
		{
			try
			{
				int actionType = 0;
				switch (grafcetUserControl1._f4b94_)
				{
					case Actions.assignation:
						actionType = 0;
						break;
					case Actions.conditionalAssignation:
						actionType = 1;
						break;
					case Actions.onActivation:
						actionType = 2;
						break;
					case Actions.onDeactivation:
						actionType = 3;
						break;
					case Actions.atClearing:
						actionType = 4;
						break;
					case Actions.onEvent:
						actionType = 5;
						break;
					case Actions.forcingControl:
						actionType = 6;
						break;
				}


				if (actionType == 0 || actionType == 1 || actionType == 2 || actionType == 5)
				{
					comp._f34d1_.SetParameterValue("monitoringCondition", textBox1.Text.Trim());

					double ttime = 0;
					// Text that does not parse leaves the stored toleranceTime unchanged.
					if (double.TryParse(textBox2.Text.Trim(),
						System.Globalization.NumberStyles.Float, GalriVia.SharedResources._f138_, out ttime))
					{
						comp._f34d1_.SetParameterValue("toleranceTime", ttime);
					}

					groupBox1.Visible = true;
				}
				else
				{
					comp._f34d1_.SetParameterValue("condition", "");
					groupBox1.Visible = false;
				}


				// An exception stops writing at that point and is ignored, so the parameters
				// already written stay written.
				comp._f34d1_.SetParameterValue("condition",  grafcetUserControl1._f4b95_.Trim());
				comp._f34d1_.SetParameterValue("allocation", grafcetUserControl1._f4b99_.Trim());

				comp._f34d1_.SetParameterValue("cond-descr", grafcetUserControl1._f4b96_.Trim());
				comp._f34d1_.SetParameterValue("alloc-descr", grafcetUserControl1._f4b98_.Trim());

				comp._f34d1_.SetParameterValue("var", grafcetUserControl1._f4b97_.Trim());


				comp._f34d1_.SetParameterValue("sub-grafcet", grafcetUserControl1.Grafcet.Trim());
				comp._f34d1_.SetParameterValue("steps", grafcetUserControl1.Steps.Trim());

				comp._f34d1_.SetParameterValue("show-cond-descr", grafcetUserControl1._f4b9b_);
				comp._f34d1_.SetParameterValue("show-alloc-descr", grafcetUserControl1._f4b9a_);

				comp._f34d1_.SetParameterValue("actionType", actionType);
			}
			catch
			{}
		} // SaveProperties

		private void DialogActionProps_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Lets the owner drop its reference to this dialog.
			RemoveObjectPropsForms(this);
		}

		private void PopulateLayerList()
		{
			GalriVia.FTComponent c = circ.FindComponent(actionId);
			if (c == null)
			{
				this.Close();
				return;
			}

			comboBox2.SuspendLayout();
			comboBox2.Items.Clear();
			// Offers layers 1 to 255, creating any missing layer objects as a side effect, so
			// entry index = layer - 1. Example: layer 7 selects index 6, shown as "7 " plus its
			// description.
			for (int i = 1; i < 256; i++)
			{
				if (circ.DrawingLayers.Layers[i] == null)
				{
					circ.DrawingLayers.Layers[i] = new GalriVia.FTCircuit.DrawingLayer();
				}

				String s = circ.DrawingLayers.Layers[i].description != null ?
					circ.DrawingLayers.Layers[i].description : "";

				comboBox2.Items.Add(i.ToString() + " " + s);
			}
			int layer = c.GraphProps.layer;
			// A layer outside 0 to 255 falls back to layer 1, the first entry.
			if (layer < 0 || layer > 255)
				layer = 1;
			comboBox2.SelectedIndex = layer - 1;
			comboBox2.ResumeLayout();
		}

		/// <summary>
		/// Runs each time the dialog gains focus. It reloads from the model unless locked, selects
		/// the component if it is visible, and repaints all views.
		/// </summary>
		private void DialogActionProps_Activated(object sender, EventArgs e)
		{
			try
			{
				GalriVia.FTComponent c = circ.FindComponent(this.ActionId);
				if (c == null)
				{
					this.Close();
					return;
				}

				if (!this.isLocked)
				{
					SetupDialog();
				}

				circ._ff61_();

				if (c.GraphProps.visible)
					c.SelectObject();

                InvalidateAllViews(circ, true);
			}
			catch
			{}
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{
		}

		private void ButtonOK_Click(object sender, EventArgs e)
		{
			// Applies, then returns focus to the parent before closing.
			this.ButtonApply_Click(sender, e);

			this.parentWnd.Activate();
			this.Close();
		}

		/// <summary>
		/// Discards edits; nothing is written to the component.
		/// </summary>
		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			this.parentWnd.Activate();
			this.Close();
		}

		private void ButtonApply_Click(object sender, EventArgs e)
		{
			// Any change to the component must happen between _f2f44_ and _f2f46_.
			GalriVia.FTComponent c = circ.FindComponent(actionId);
			if (c == null)
			{
				this.Close();
				return;
			}

			circ._f2f44_(false);
			circ.SetChangedFlag();
			circ._f2fb2_();
			c.changed = true;

			// Reverses the index mapping from PopulateLayerList.
			int the_layer = comboBox2.SelectedIndex + 1;
			c.GraphProps.layer = the_layer;
			SaveProperties(c);

			circ._f3009_("~ActionEditProperties", true, false, -1, false, false);

			circ._f2f46_();
			circ._f2e58_();

			// Reloading shows the stored, trimmed values, unless the control holds the lock.
			if (!this.isLocked)
			{
				SetupDialog();
			}
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			GalriVia.FTComponent c = circ.FindComponent(this.actionId);
			if (c == null)
			{
				this.Close();
				return;
			}

			GalriVia.SharedResources.OpenHelp(this, "dialog-grafcet-props-action");
		}

		private void DialogActionProps_HelpRequested(object sender, CancelEventArgs e)
		{
			// Cancels the default help handling and routes the request to the help button's
			// handler instead.
			e.Cancel = true;
			buttonHelp_Click(sender, new EventArgs());
		}

		private void button1_Click(object sender, EventArgs e)
		{
		}
	}
}
