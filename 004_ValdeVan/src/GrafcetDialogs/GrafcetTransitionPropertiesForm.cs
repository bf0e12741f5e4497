/*
 * Edits one Grafcet transition component, which is held by id and looked up again in most
 * handlers; the form closes if the component is gone. Each activation reloads the component's
 * parameters and the layer list into the controls through SetupDialog, unless the transition
 * control has locked the dialog through LockDialog. Apply writes the layer and the control values
 * back, records an undo action and repaints. The preview draws a clone with the current control
 * values rather than the component itself. Closing hands the form to the removal delegate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;
using CompCtrls;


namespace GrafcetDialogs
{
	public partial class GrafcetTransitionPropertiesForm : Form
	{
		/// <summary>
		/// The transition control sets this through LockDialog. While it is true, activation and
		/// Apply skip SetupDialog, so the control's fields are not overwritten.
		/// </summary>
		bool dialogLocked = false;
		/// <summary>
		/// Lookups by this id let each handler notice a deleted component and close the form.
		/// </summary>
		long componentId;
		Form parentWindow;
		FTCircuit circ;
		FTProject prj;
		bool expertMode;
		RemoveObjectPropsFormsDelegate RemoveObjectPropsForms;
		InvalidateAllViewsDelegate InvalidateAllViews;
		/// <summary>
		/// Stores the context and callbacks only; the controls are filled later, when activation
		/// calls SetupDialog.
		/// </summary>
		public GrafcetTransitionPropertiesForm(FTCircuit ref_circ, Int64 id, Form parent_wnd, bool exp_mode, FTProject project,
			InvalidateAllViewsDelegate iav, RemoveObjectPropsFormsDelegate rop)
		{
			InitializeComponent();
			SharedResources.TranslateControls(this);
			SharedResources.ReplaceHelpButton(this, buttonHelp, HelpRequestedHandler);
			parentWindow = parent_wnd;
			expertMode = exp_mode;
			InvalidateAllViews = iav;
			RemoveObjectPropsForms = rop;
			circ = ref_circ;
			prj = project;
			componentId = id;
		}
		public Int64 ComponentId
		{
			get { return componentId; }
		}

		/// <summary>
		/// Draws a clone with the current control values into the picture box, so the preview shows
		/// edits that have not been applied.
		/// </summary>
		void UpdatePreview(FTComponent c)
		{
			var pb = pictureBox1;
			try
			{
				Bitmap bmp = null;
				using (var gr = pb.CreateGraphics())
				{
					FTComponent c2 = c.Clone(true, true, true);
					ApplyControlValues(c2);
					RectangleD r_all = c2.GraphProps.GetRealRect();
					double draw_scale = 1.0;
					if ((r_all.Width * draw_scale > pb.ClientSize.Width) ||
						(r_all.Height * draw_scale > pb.ClientSize.Height))
					{
						draw_scale = 1.5;
					}
					if ((r_all.Width * draw_scale > pb.ClientSize.Width) ||
						(r_all.Height * draw_scale > pb.ClientSize.Height))
					{
						draw_scale = 1.0;
					}
					// Shrinks the drawing to fit the width with a 1.2 margin. For example, a
					// 400-wide drawing in a 200-wide box gives 200 / 400 / 1.2 ≈ 0.42, and the
					// height check below then starts from that scale and may shrink it further.
					if (r_all.Width * draw_scale > pb.ClientSize.Width)
						draw_scale = pb.ClientSize.Width / r_all.Width / 1.2;
					if (r_all.Height * draw_scale > pb.ClientSize.Height)
						draw_scale = pb.ClientSize.Height / r_all.Height / 1.2;
					bmp = c2.GetBitmap(gr, pb.ClientSize.Width, pb.ClientSize.Height, draw_scale, null);
				}
				// The old image is disposed only after the new one is assigned, so the box never
				// shows a disposed bitmap.
				var old_img = pb.Image;
				pb.Image = bmp;
				if (old_img != null)
					old_img.Dispose();
			}
			catch
			{
				// If any drawing step fails, the preview is left blank.
				pb.Image = null;
			}
		}

		/// <summary>
		/// Raised by the transition control after an edit; the form closes if the component no
		/// longer exists.
		/// </summary>
		void OnPreviewUpdateRequired(object sender, EventArgs e)
		{
			try
			{
				var comp = circ.FindComponent(ComponentId);
				if (comp == null)
				{
					Close();
					return;
				}

				UpdatePreview(comp);
			}
			catch { }
		}

		public Dictionary<string, string> GetVariableTree(bool verbose_output)
		{
			return circ.GetVariableMap(prj, expertMode, verbose_output);
		}
		public List<string> GetVariableList(bool is_action)
		{
			// A null condition is passed to the step-name lookup, and is_action is forwarded
			// unchanged.
			string new_condition = null;
			return circ.GetStepNames(ComponentId, new_condition, is_action);
		}
		/// <summary>
		/// This callback is handed to the transition control and always requests the non-action
		/// list.
		/// </summary>
		public List<string> GetConditionVariables()
		{
			return GetVariableList(false);
		}
		/// <summary>
		/// Loads the parameters into the controls and wires the control's callbacks between
		/// _f2f44_(false) and _f2f46_. The closing call still runs when a step throws, because the
		/// catch swallows the exception.
		/// </summary>
		public void SetupDialog()
		{
			var comp = circ.FindComponent(ComponentId);
			if (comp == null)
			{
				Close();
				return;
			}
			circ._f2f44_(false);
			try
			{
				var kb_comp = circ._f132f_._f3e2e_(comp._f34d1_.MoName);
				// A component without its own parameter list gets a copy of the list found by its
				// MoName, and the circuit is marked changed.
				if (comp._f34d1_.Parameter == null && kb_comp != null)
				{
					comp._f34d1_.Parameter = kb_comp.CopyParamList();
					circ.SetChangedFlag();
				}

				PopulateLayerList();

				transitionControl.ShowDescription = comp._f34d1_._f395d_("show-cond-descr");
				transitionControl.TransitionName = comp._f34d1_.GetStringParameter("name");
				transitionControl.Description = comp._f34d1_.GetStringParameter("cond-descr");
				transitionControl._e9e_ = comp._f34d1_.GetStringParameter("condition");
				transitionControl.TargetInfo = comp._f34d1_.GetStringParameter("target-info");
				transitionControl._f4b90_ = GetVariableTree;
				transitionControl.ConditionVariablesCallback = GetConditionVariables;
				transitionControl._f4b93_ = LockDialog;

				SharedResources.TranslateControls(this);
				// Maps the transition control's placeholder keys to translated texts, which are
				// passed to the control below.
				var d = new Dictionary<string, string>()
				{
					{"~ButtonOK", SharedResources.TransProg("~ButtonOK")},
					{"~ButtonApply", SharedResources.TransProg("~ButtonApply")},
					{"~ButtonCancel", SharedResources.TransProg("~ButtonCancel")},

					{"~Name", SharedResources.TransProg("~GrafcetTransitionName")},
					{"~Condition", SharedResources.TransProg("~GrafcetTransitionCondition")},
					{"~ButtonBrowseVariable", SharedResources.TransProg("~TitleGrafcetVariable") + "..."},
					{"~ShowDescription", SharedResources.TransProg("~OptionShowDescriptionInsteadOfFormula")},
					{"~Description", SharedResources.TransProg("~LabelDescription")},
					{"~LinkedLabel", SharedResources.TransProg("~GrafcetConnectionIDOrTargetInformation")},
					{"~GrafcetListWindow", SharedResources.TransProg("~TitleGrafcetVariables")},
					{"~Variable", SharedResources.TransProg("~TitleGrafcetVariable")},
					{"~StartDelay", SharedResources.TransProg("~LabelGrafcetTimeOnDelay")},
					{"~EndDelay", SharedResources.TransProg("~LabelGrafcetTimeOffDelay")},
					{"~TimeRestriction", SharedResources.TransProg("~TitleGrafcetTimeLimit")},
					{"~GrafcetTimeDependentConditionWindow", SharedResources.TransProg("~TitleGrafcetTimeDelay")},
				};
				transitionControl._f4bae_(d);
				UpdatePreview(comp);
			}
			catch {}
			circ._f2f46_();
		}
		public void LockDialog(bool do_lock)
		{
			dialogLocked = do_lock;
		}
		void FormLoad(object sender, EventArgs e)
		{
			transitionControl.PreviewUpdateRequired += OnPreviewUpdateRequired;
		}
		/// <summary>
		/// Writes the trimmed control texts into the component's parameters. Any exception is
		/// swallowed, so a failure leaves the later parameters unwritten.
		/// </summary>
		void ApplyControlValues(FTComponent comp)
		{
			try
			{
				comp._f34d1_.SetParameterValue("name",  transitionControl.TransitionName.Trim());
				comp._f34d1_.SetParameterValue("cond-descr", transitionControl.Description.Trim());
				string target_info =  transitionControl.TargetInfo.Trim();
				comp._f34d1_.SetParameterValue("target-info", target_info);
				var conn = comp.FindConnectorByIdent("GrafcetTransitionOut");
				if (conn != null)
				{
					// A non-empty target info hides the GrafcetTransitionOut connector, and an
					// existing connection on it is dropped whether or not it is hidden.
					conn.GraphProps.visible = String.IsNullOrEmpty(target_info);

					if (conn.connection != null)
						conn.Disconnect();
				}
				comp._f34d1_.SetParameterValue("condition",  transitionControl._e9e_.Trim());
				comp._f34d1_.SetParameterValue("show-cond-descr", transitionControl.ShowDescription);
			}
			catch { }
		}
		void FormClosedHandler(object sender, FormClosedEventArgs e)
		{
			RemoveObjectPropsForms(this);
		}
		/// <summary>
		/// Adds 255 entries for layers 1 to 255 and creates any missing layer object in the
		/// circuit, so the combo index is the layer minus one.
		/// </summary>
		void PopulateLayerList()
		{
			FTComponent comp = circ.FindComponent(componentId);
			if (comp == null)
			{
				Close();
				return;
			}
			comboBoxLayer.SuspendLayout();
			comboBoxLayer.Items.Clear();
			// init layers
			for (int i = 1; i < 256; i++)
			{
				if (circ.DrawingLayers.Layers[i] == null)
					circ.DrawingLayers.Layers[i] = new FTCircuit.DrawingLayer();
				string desc = (circ.DrawingLayers.Layers[i].description != null) ? circ.DrawingLayers.Layers[i].description : "";
				comboBoxLayer.Items.Add(i.ToString() + " " + desc);
			}
			int l = comp.GraphProps.layer;
			// Layers outside 0 to 255 fall back to 1. Layer 0 gives index -1, which leaves the
			// list unselected, and Apply then writes 0 back.
			if (l < 0 || l > 255)
				l = 1;	// use layer 1 as default
			comboBoxLayer.SelectedIndex = l - 1;
			comboBoxLayer.ResumeLayout();
		}
		/// <summary>
		/// Each time the form gains focus it reloads the dialog unless locked, selects the
		/// component if it is visible and repaints every view.
		/// </summary>
		void FormActivated(object sender, EventArgs e)
		{
			try
			{
				FTComponent comp = circ.FindComponent(ComponentId);
				if (comp == null)
				{
					Close();
					return;
				}

				if (!dialogLocked)
					SetupDialog();
				circ._ff61_();
				// focus on component
				if (comp.GraphProps.visible)
					comp.SelectObject();
				InvalidateAllViews(circ, true);
			}
			catch {}
		}
		void ButtonOK_Click(object sender, EventArgs e)
		{
			// OK applies the edits first, then returns focus to the parent window and closes.
			ButtonApply_Click(sender, e);
			parentWindow.Activate();
			Close();
		}
		void ButtonCancel_Click(object sender, EventArgs e)
		{
			parentWindow.Activate();
			Close();
		}
		/// <summary>
		/// Marks the circuit and the component changed, stores the layer as the combo index plus
		/// one, then writes the control values.
		/// </summary>
		void ButtonApply_Click(object sender, EventArgs e)
		{
			FTComponent comp = circ.FindComponent(componentId);
			if (comp == null)
			{
				Close();
				return;
			}
			circ._f2f44_(false);
			circ.SetChangedFlag();
			circ._f2fb2_();
			comp.changed = true;

			int l = comboBoxLayer.SelectedIndex + 1;
			comp.GraphProps.layer = l;

			ApplyControlValues(comp);
			try
			{
				var out_conn = comp.FindConnectorByIdent("GC_T_out");
				if (out_conn != null)
				{	// Fix Fluidsim 5.5 link target icon
					// The GC_T_out connector is hidden when target info is set. If it was
					// connected, the code finds whichever end holds the line and clears both
					// connection references and that line reference.
					out_conn.GraphProps.visible = String.IsNullOrEmpty(comp._f34d1_.GetStringParameter("target-info"));
					if (!out_conn.GraphProps.visible && out_conn.connection != null)
					{
						var cc = out_conn;
						if (cc.connection != null && cc.line == null)
							cc = cc.connection;
						if (cc.line != null)
						{
							if (cc.connection != null)
								cc.connection.connection = null;
							cc.connection = null;
							cc.line = null;
						}
					}
				}
			}
			catch {}

			// need this action to allow undo if the component was (re)placed:
			circ._f3009_("~ActionEditProperties", true, false, -1, false, false);
			circ._f2f46_();
			circ._f2e58_(); // to recalculate and repaint component

			// Reloads the controls from the stored parameters unless the transition control has
			// locked the dialog.
			if (!dialogLocked)
				SetupDialog();
		}
		void buttonHelp_Click(object sender, EventArgs e)
		{
			FTComponent comp = circ.FindComponent(componentId);
			if (comp == null)
			{
				Close();
				return;
			}
			SharedResources.OpenHelp(this, "dialog-grafcet-props-transition");
		}
		/// <summary>
		/// Cancels the default help handling and routes it to the help button handler, which also
		/// closes the form if the component is gone.
		/// </summary>
		private void HelpRequestedHandler(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
			buttonHelp_Click(sender, new EventArgs());
		}
	}
}
