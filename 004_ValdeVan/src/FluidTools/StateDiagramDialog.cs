/*
 * Edits the diagram settings of one circuit component, looked up by componentId, and keeps a
 * cloned working copy of its value list in treeViewValues.Tag. On every activation that is not
 * locked, SetupDialog reloads the controls from the component, and PopulateValueTree rebuilds the
 * tree from the working copy. The tree handlers then edit the objects behind the nodes: they
 * check, recolor, reorder, delete, or add components dragged in from a drawing view. Text boxes
 * are checked through the shared error flag, which also enables or disables OK and Apply. The form
 * joins mainFrame.minorForms when it is built and leaves it when it closes.
 */
namespace FluidTools
{
	using System;
	using System.Windows.Forms;
	using System.IO;
	using GalriVia;

	public class StateDiagramDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Cleared by both TextChanged handlers and set by ValidateTextBox; after a validation pass
		/// in textBox_TextChanged its value decides whether OK and Apply are enabled.
		/// </summary>
		bool error;

		/// <summary>
		/// When true, SetupDialog returns at once and Activated skips the reload. This keeps
		/// unsaved edits from being overwritten when the form is re-activated after a file dialog
		/// or BringToFront.
		/// </summary>
		bool locked;
		/// <summary>
		/// Each entry point looks this id up in circ and closes the form if the component is gone.
		/// </summary>
		long componentId;
		private bool dragging = false;

		/// <summary>
		/// The circuit that holds the edited component; prj is the project found for it and is used
		/// only as a fallback search by buttonFindTarget_Click.
		/// </summary>
		FTCircuit circ;
		MainFrame mainFrame;
		FTProject prj;

		/// <summary>
		/// Loaded from embedded resources in the Load handler; they stay null if loading throws.
		/// </summary>
		Cursor cursorMove, cursorStop, cursorMoveAdd;
		/// <summary>
		/// Set by ReceiveDragList, already scaled by the list's basic_unit, and passed on with
		/// dragList when another window takes over the drag.
		/// </summary>
		System.Drawing.Point dragOffset;
		/// <summary>
		/// A non-empty list puts MouseMove into drag mode. It is set to null after a hand-off, on
		/// mouse up and on Escape, and it starts out empty, so no drag is active at first.
		/// </summary>
		FTCircuit.ComponentList<FTComponent> dragList = new FTCircuit.ComponentList<FTComponent>();
		/// <summary>
		/// Remembers the selection at the moment a drag enters the tree, because DragOver moves the
		/// selection to whatever node is under the pointer.
		/// </summary>
		TreeNode dragStartNode = null;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBoxColumns;
		private System.Windows.Forms.GroupBox groupBoxLogFile;
		private System.Windows.Forms.TextBox textBoxLogFile;
		private LineCtrls.LineStyleControl lineStyleControl;
		private LineCtrls.ColorControl colorControlFill;
		private System.Windows.Forms.CheckBox checkBoxFillArea;
		private System.Windows.Forms.ComboBox comboBoxLayer;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelIntervalEnd;
		private System.Windows.Forms.Label labelEndSeconds;
		private System.Windows.Forms.TextBox textBoxIntervalEnd;
		private System.Windows.Forms.Label labelIntervalStart;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxIntervalStart;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxScrollInterval;
		private System.Windows.Forms.RadioButton radioButtonFixed;
		private System.Windows.Forms.RadioButton radioButtonScroll;
		private System.Windows.Forms.RadioButton radioButtonAdjust;
		private System.Windows.Forms.CheckBox checkBoxQuantityValue;
		private System.Windows.Forms.CheckBox checkBoxObjectId;
		private System.Windows.Forms.CheckBox checkBoxDescription;
		public System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.GroupBox groupBoxFilePath;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.Label labelResolutionSeconds;
		private System.Windows.Forms.TextBox textBoxResolution;
		private System.Windows.Forms.Label labelResolution;
		public System.Windows.Forms.Button ButtonApply;
		public System.Windows.Forms.Button ButtonCancel;
		public System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.TreeView treeViewValues;
		private LineCtrls.ColorControl colorControlLine;
		private LineCtrls._c2a9_ thicknessControl;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.GroupBox groupBoxValues;
		private System.Windows.Forms.GroupBox groupBoxColor;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonFindTarget;
		private System.Windows.Forms.CheckBox checkBoxRegionalDecimal;
		private System.Windows.Forms.GroupBox groupBoxYRange;
		private System.Windows.Forms.CheckBox checkBoxAutoScale;
		private System.Windows.Forms.Label labelRangeSeparator;
		private System.Windows.Forms.TextBox textBoxYMax;
		private System.Windows.Forms.TextBox textBoxYMin;

		public long ComponentId
		{
			get
			{
				return componentId;
			}
		}

		/// <summary>
		/// InitializeComponent must run first, because the help-button replacement and the
		/// thickness list both use designer-created controls. The form is registered in
		/// mainFrame.minorForms, and FormClosed removes it again.
		/// </summary>
		public StateDiagramDialog(FTCircuit ref_circ, long id, MainFrame parent_wnd)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The replacement help button reports through a cancelable event, which
			// HelpButton_Clicked turns into a normal help request.
			GalriVia.SharedResources.ReplaceHelpButton(this, this.buttonHelp, new System.ComponentModel.CancelEventHandler(this.HelpButton_Clicked));

			this.thicknessControl._f4d04_ = GalriVia.SharedResources.thickness_list();

			//setup references to circuit, parent window and id
			circ = ref_circ;
			mainFrame = parent_wnd;
			mainFrame.minorForms.Add(this);

			this.componentId = id;

			// prj may be null; buttonFindTarget_Click checks for that before using it.
			this.prj = parent_wnd._f1456_(this.circ);
		}

		/// <summary>
		/// Fills the layer combo box with layers 1 to 255 and selects the component's layer. Item
		/// index i - 1 holds layer i. Closes the form if the component no longer exists.
		/// </summary>
		private void PopulateLayerList()
		{
			FTComponent comp = circ.FindComponent(componentId);
			if (comp == null)
			{
				Close();
				return;
			}

			comboBoxLayer.SuspendLayout();
			comboBoxLayer.Items.Clear();

			// Layer 0 is never listed; the loop starts at 1.
			for (int i = 1; i < 256; i++)
			{
				if (circ.DrawingLayers.Layers[i] == null)
				{
					// Any null slot in the circuit's own layer table is filled with an empty
					// DrawingLayer, so opening the dialog changes the circuit's table, not just
					// the list.
					circ.DrawingLayers.Layers[i] = new FTCircuit.DrawingLayer();
				}
				string desc = (circ.DrawingLayers.Layers[i].description != null) ? circ.DrawingLayers.Layers[i].description : "";
				comboBoxLayer.Items.Add(i.ToString() + " " + desc);
			}
			int tmp = comp.GraphProps.layer;
			// Worked cases: a stored layer of 300 falls back to 1 and selects index 0, and layer 7
			// selects index 6. Layer 0 passes this check and gives index -1, which leaves the
			// combo box with no selection.
			if (tmp < 0 || tmp > 255)
				tmp = 1;

			comboBoxLayer.SelectedIndex = tmp - 1;

			comboBoxLayer.ResumeLayout();
		}

		/// <summary>
		/// Copies the component's _e16e_ diagram data into every control and then rebuilds the
		/// value tree from a clone. It does nothing while the form is locked, and closes the form
		/// if the component is gone.
		/// </summary>
		public void SetupDialog()
		{
			if (locked)
				return;

			// Any exception stops the filling silently, and controls already set keep their new
			// values.
			try
			{
				FTComponent comp = circ.FindComponent(componentId);

				if (comp == null)
				{
					Close();
					return;
				}

				PopulateLayerList();

				FTCircuit.StateDiagramData props = comp.GraphProps._e16e_;

				this.colorControlFill.color = props.color;

				// The check box follows _f2e82_, while the color control above shows props.color,
				// which is a separate field.
				this.checkBoxFillArea.Checked = !FTCompare.ColorIsTransparent(props._f2e82_);
				this.checkBoxDescription.Checked = props._f2e8b_;
				this.checkBoxObjectId.Checked = props._f1414_;
				this.checkBoxQuantityValue.Checked = props._f2e8c_;
				this.checkBoxRegionalDecimal.Checked = props._f2e8a_;

				// Checking a radio button unchecks its siblings, so the last true assignment wins.
				// If both _f2e85_ and _f161_ are set, the Adjust option ends up checked.
				this.radioButtonScroll.Checked = props._f2e85_;
				this.radioButtonFixed.Checked = !props._f2e85_ && !props._f161_;
				this.radioButtonAdjust.Checked = props._f161_;

				// Values are rounded before "G" formatting with the en-US format, so the decimal
				// point is always "."; for example, a resolution of 0.123456789 rounded to 7
				// places shows as "0.1234568".
				this.textBoxScrollInterval.Text = string.Format(EnglishNumberFormat, "{0:G}", Math.Round(props._f2e83_, 5));
				this.textBoxIntervalStart.Text = string.Format(EnglishNumberFormat, "{0:G}", Math.Round(props.start, 5));
				this.textBoxIntervalEnd.Text = string.Format(EnglishNumberFormat, "{0:G}", Math.Round(props.end, 5));
				this.textBoxResolution.Text = string.Format(EnglishNumberFormat, "{0:G}", Math.Round(props.step, 7));
				this.textBoxLogFile.Text = props.simInfo;

				// The tree and its Tag hold a clone, so edits made in the tree change the clone,
				// not the component's own data object.
				props = PopulateValueTree(props);

				// CheckedChanged does not fire if a radio button was already in the state being
				// set, so the enabled state of the interval boxes is synced here explicitly.
				radioButton_CheckedChanged(null, new System.EventArgs());
			}
			catch
			{
				/* do nothing */
			}
		}

		/// <summary>
		/// Stores a Clone(true) of the data in treeViewValues.Tag and builds one root node per
		/// listed component, with one child per parameter. It then restores a selection and returns
		/// the clone, or null on any exception. Callers often pass the current Tag, so after each
		/// rebuild the nodes refer to the objects of the new clone.
		/// </summary>
		private FTCircuit.StateDiagramData PopulateValueTree(FTCircuit.StateDiagramData diagramProps)
		{
			try
			{
				// The clone is taken before the null test. A null argument therefore throws inside
				// Clone, the catch returns null, and the tree and Tag stay as they were.
				treeViewValues.Tag = (diagramProps = diagramProps.Clone(true));

				if (diagramProps != null
					&& diagramProps.components != null
					&& diagramProps.components.Count > 0)
				{
					System.Collections.Generic.List<TreeNode> nodes = new System.Collections.Generic.List<TreeNode>();

					foreach (FTCircuit.StateDiagramData.DiagramComponent c in diagramProps.components)
					{
						// Components with an id of 0 or below, or with no entries array, get no
						// node.
						if (c._f23d_ > 0L && c.entries != null)
						{
							string s1 = c.designation;

							if (!string.IsNullOrEmpty(c.description))
								s1 = s1 + " (" + GalriVia.SharedResources.TransProg(c.description) + ")";

							TreeNode tn1 = new TreeNode(s1);

							tn1.Tag = c;

							bool flag = false;
							foreach (FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter e in c.entries)
							{
								// Parameters without a key get no child node but stay in the data.
								if (e != null && !string.IsNullOrEmpty(e.key))
								{
									string s2 = e.name;
									if (!string.IsNullOrEmpty(e.display_name))
										s2 = GalriVia.SharedResources.TransProg(e.display_name, true) + " (" + s2 + ")";

									TreeNode tn2 = new TreeNode(s2);
									tn2.Checked = e.active;
									tn2.Tag = e;

									if (e.active)
										flag = true;

									tn1.Nodes.Add(tn2);
								}
							}

							// A root shows as checked when at least one of its parameters is
							// active.
							tn1.Checked = flag;

							// A component whose parameters all lack keys shows no root at all.
							if (tn1.Nodes.Count > 0)
								nodes.Add(tn1);
						}
					}

					// The stored keyID picks the node to select. Only when keyID is negative does
					// the node selected before the rebuild override it, together with the
					// parameter key if that node was a parameter.
					long id = diagramProps.keyID;
					{
						string entryKey = null;

						if (treeViewValues.SelectedNode != null && diagramProps.keyID < 0L)
						{
							try
							{
								if (treeViewValues.SelectedNode.Tag is FTCircuit.StateDiagramData.DiagramComponent)
									id = ((FTCircuit.StateDiagramData.DiagramComponent)treeViewValues.SelectedNode.Tag)._f23d_;
								if (treeViewValues.SelectedNode.Tag is FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)
								{
									if (treeViewValues.SelectedNode.Parent.Tag is FTCircuit.StateDiagramData.DiagramComponent)
										id = ((FTCircuit.StateDiagramData.DiagramComponent)treeViewValues.SelectedNode.Parent.Tag)._f23d_;
									entryKey = ((FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)treeViewValues.SelectedNode.Tag).key;
								}
							}
							catch
							{ /* Do nothing */ }
						}

						treeViewValues.SuspendLayout();

						// Clearing removes every old node, so the old selection is no longer valid
						// and must be matched again by id.
						treeViewValues.Nodes.Clear();
						treeViewValues.Nodes.AddRange(nodes.ToArray());

						// Only root nodes are walked here. Roots with a checked state are expanded
						// so their active parameters are visible.
						foreach (TreeNode tn in treeViewValues.Nodes)
						{
							try
							{
								if (tn.Tag is FTCircuit.StateDiagramData.DiagramComponent
									&& ((FTCircuit.StateDiagramData.DiagramComponent)tn.Tag)._f23d_ == id)
								{
									treeViewValues.SelectedNode = tn;
								}

								if (tn.Parent != null
									&& tn.Parent.Tag is FTCircuit.StateDiagramData.DiagramComponent
									&& ((FTCircuit.StateDiagramData.DiagramComponent)tn.Parent.Tag)._f23d_ == id
									&& tn.Tag is FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter
									&& ((FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)tn.Tag).key == entryKey)
								{
									treeViewValues.SelectedNode = tn;
								}
							}
							catch { /*Do nothing*/ }

							if (tn.Checked)
								tn.Expand();
						}

						// Fallback when no root matches the id: with three roots and no match, the
						// third one is selected.
						if (treeViewValues.SelectedNode == null && treeViewValues.Nodes.Count > 0)
						{
							treeViewValues.SelectedNode = treeViewValues.Nodes[treeViewValues.Nodes.Count - 1];
						}

						if (treeViewValues.SelectedNode != null)
						{
							// Scrolls the tree so that the selected node sits at the top.
							treeViewValues.TopNode = treeViewValues.SelectedNode;
						}

						treeViewValues.ResumeLayout();
					}
				}
				else
				{
					// No components leaves an empty tree, but Tag still holds the clone.
					treeViewValues.Nodes.Clear();
				}

				return diagramProps;
			}
			catch
			{ /* do nothing */ }

			return null;
		}

		/// <summary>
		/// Runs each time the form gains focus. It re-translates the controls and reloads them
		/// unless locked, calls circ._ff61_() before selecting the component, and redraws all views
		/// of circ.
		/// </summary>
		private void StateDiagramDialog_Activated(object sender, System.EventArgs e)
		{
			try
			{
				FTComponent comp = circ.FindComponent(componentId);

				if (comp == null)
				{
					Close();
					return;
				}

				GalriVia.SharedResources.TranslateControls(this);

				// Normalizes the button text to exactly one trailing "...": a translation of "Add"
				// or "Add..." both become "Add...".
				this.buttonAdd.Text = GalriVia.SharedResources.TransProg("~ButtonAdd").TrimEnd('.') + "...";

				if (!locked)
					SetupDialog();

				circ._ff61_();
				comp.SelectObject();

				mainFrame.InvalidateAllViews(circ, true);
			}
			catch
			{
				/* do nothing */
			}
		}

		/// <summary>
		/// Activating the main frame first hands focus back to it before this form goes away.
		/// </summary>
		private void ButtonCancel_Click(object sender, System.EventArgs e)
		{
			mainFrame.Activate();
			this.Close();
		}

		/// <summary>
		/// Balances the minorForms.Add in the constructor.
		/// </summary>
		private void StateDiagramDialog_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			mainFrame.minorForms.Remove(this);
		}

		/// <summary>
		/// Opens the file dialog with the current path as the default file name and .txt as the
		/// extension. It accepts the result only when the dialog returns OK.
		/// </summary>
		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			try
			{
				GalriVia.UIFileDialog p7 = new GalriVia.UIFileDialog(
					new GalriVia.XMLInOut.GetBitmapFromFileDelegate(new GalriVia.XMLInOut(mainFrame._f132f_)._f3c82_), true, groupBoxLogFile.Text)
				{
					PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom,
					SaveFile =
					{

						AddExtension = true,
						DefaultExt = "txt",
						InitialDirectory = mainFrame.GetInitialDirectory(".txt"),
						Filter = GalriVia.SharedResources.TransProg("~FileTypeTextFiles") + " (*.txt;*.csv;*.log)|*.txt;*.csv;*.log|"
						+ GalriVia.SharedResources.TransProg("~FileTypeAllFiles") + "|*.*",
						FileName = this.textBoxLogFile.Text
					}
				};

				// The lock spans the modal dialog and BringToFront, so the activations they cause
				// do not reload the controls over edits in progress.
				LockDialog(true);
				System.Windows.Forms.DialogResult result = p7.ShowDialog((System.Windows.Forms.Form)this);
				// The file name is read before Dispose, and it is used only if the result is OK.
				string s2 = p7.SaveFile.FileName;
				p7.Dispose();
				this.BringToFront();
				LockDialog(false);

				if (result == System.Windows.Forms.DialogResult.OK)
					textBoxLogFile.Text = s2;
			}
			catch
			{ /* do nothing */ }
		}

		/// <summary>
		/// For a parameter node, loads its line color, thickness, style and y-range into the
		/// controls and enables them. For any other node, disables them.
		/// </summary>
		private void treeViewValues_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				if (e.Node != null && e.Node.Tag is FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)
				{
					FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter props = (FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)e.Node.Tag;

					this.colorControlLine.color = props.color;
					this.colorControlLine.Enabled = true;

					this.thicknessControl.thickness = props.thickness;
					this.thicknessControl.Enabled = true;

					this.lineStyleControl.style = props.style;
					this.lineStyleControl.Enabled = true;

					// A parameter keyed "posNo" is always shown as auto-scaled with the range box
					// locked. Setting the check box runs checkBoxAutoScale_CheckedChanged, which
					// stores autoScale = true in that parameter.
					if (props.key == "posNo")
					{
						checkBoxAutoScale.Checked = true;
						groupBoxYRange.Enabled = false;
					}
					else
					{
						checkBoxAutoScale.Checked = props.autoScale;
						textBoxYMin.Enabled = !props.autoScale;
						textBoxYMax.Enabled = !props.autoScale;

						// These Text changes reach textBox_TextChanged, but ValidateTextBox
						// ignores boxes without focus, so loading a range neither validates nor
						// stores it.
						textBoxYMin.Text = string.Format(EnglishNumberFormat, "{0:G}", Math.Round(props.minValue, 5));
						textBoxYMax.Text = string.Format(EnglishNumberFormat, "{0:G}", Math.Round(props.maxValue, 5));
						groupBoxYRange.Enabled = true;
					}
				}
				else
				{
					this.colorControlLine.Enabled = false;
					this.thicknessControl.Enabled = false;
					this.lineStyleControl.Enabled = false;
					groupBoxYRange.Enabled = false;
				}
			}
			catch { /* do nothing */ }

			// Delete works only on component (root) nodes.
			buttonDelete.Enabled = (treeViewValues.SelectedNode != null && treeViewValues.SelectedNode.Tag is FTCircuit.StateDiagramData.DiagramComponent);
		}

		/// <summary>
		/// Writes the chosen color into the selected parameter of the working copy. It then
		/// repaints the tree so that treeViewValues_DrawNode shows the new sample line.
		/// </summary>
		private void colorControlLine_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				TreeNode tn = treeViewValues.SelectedNode;
				if (tn != null && tn.Tag is FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)
				{
					((FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)tn.Tag).color = this.colorControlLine.color;
					treeViewValues.Focus();
					treeViewValues.Invalidate();
				}
			}
			catch { /* do nothing */ }
		}

		/// <summary>
		/// Same as the color handler, but for line thickness.
		/// </summary>
		private void thicknessControl_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				TreeNode tn = treeViewValues.SelectedNode;
				if (tn != null && tn.Tag is FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)
				{
					((FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)tn.Tag).thickness = this.thicknessControl.thickness;
					treeViewValues.Focus();
					treeViewValues.Invalidate();
				}
			}
			catch { /* do nothing */ }
		}

		/// <summary>
		/// Same as the color handler, but for line style.
		/// </summary>
		private void lineStyleControl_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				TreeNode tn = treeViewValues.SelectedNode;
				if (tn != null && tn.Tag is FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)
				{
					((FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)tn.Tag).style = this.lineStyleControl.style;
					treeViewValues.Focus();
					treeViewValues.Invalidate();
				}
			}
			catch { /* do nothing */ }
		}

		/// <summary>
		/// Also given to colorControlLine as its callback in the Load handler.
		/// </summary>
		public void LockDialog(bool do_lock)
		{
			locked = do_lock;
		}

		/// <summary>
		/// Assigns the cursor only when it differs, so repeated mouse moves do not keep resetting
		/// it.
		/// </summary>
		private void SetCursor(Cursor cur)
		{
			if (this.Cursor != cur)
				this.Cursor = cur;
		}

		/// <summary>
		/// The line controls and the y-range stay disabled until AfterSelect sees a parameter node.
		/// The cursors come from resources named relative to this form's type, and a failed load
		/// leaves them null.
		/// </summary>
		private void StateDiagramDialog_Load(object sender, EventArgs e)
		{
			this.colorControlLine._f2bd1_ = new LineCtrls.ActivateCallBackDelegate(this.LockDialog);
			this.colorControlLine.Enabled = false;
			this.thicknessControl.Enabled = false;
			this.lineStyleControl.Enabled = false;
			this.groupBoxYRange.Enabled = false;

			try
			{
				cursorStop = new Cursor(this.GetType(), "Cursors.CursorStop.cur");
				cursorMove = new Cursor(this.GetType(), "Cursors.CursorMove.cur");
				cursorMoveAdd = new Cursor(this.GetType(), "Cursors.CursorMoveAdd.cur");
			}
			catch { /* do nothing */ }
		}

		/// <summary>
		/// A parameter node copies its check state into active. A component node pushes its state
		/// to every child, and each of those changes raises this handler again, so all of its
		/// parameters become active or inactive.
		/// </summary>
		private void treeViewValues_AfterCheck(object sender, TreeViewEventArgs e)
		{
			try
			{
				TreeNode tn = e.Node;
				if (tn != null && tn.Tag is FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)
				{
					((FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)tn.Tag).active = tn.Checked;
				}
				else if (tn != null && tn.Tag is FTCircuit.StateDiagramData.DiagramComponent)
				{
					foreach (object o in tn.Nodes)
						((TreeNode)o).Checked = tn.Checked;
				}
			}
			catch { /* do nothing */ }
		}

		/// <summary>
		/// Runs the Apply handler, then returns focus to the main frame and closes.
		/// </summary>
		private void ButtonOK_Click(object sender, System.EventArgs e)
		{
			ButtonApply_Click(sender, e);
			mainFrame.Activate();
			this.Close();
		}

		/// <summary>
		/// Only the focused box is checked, so text set from code is skipped. Empty text counts as
		/// 0, and a comma is read as a decimal point. Failing values turn the text red and set
		/// error; the y-range pair is also written into the selected parameter when valid.
		/// </summary>
		private void ValidateTextBox(object sender)
		{
			TextBox tb = (TextBox)sender;

			if (!tb.Focused)
				return;

			try
			{
				double d;
				// Example: "1,5" becomes "1.5" and parses to 1.5 with the en-US format.
				d = ((tb.Text.Length < 1) ? 0 : double.Parse(tb.Text.Replace(',', '.'), EnglishNumberFormat));

				// The scroll interval must lie within 0.0001 to 10000.
				if (tb == textBoxScrollInterval && (d < 0.0001 || d > 10000.0))
				{
					tb.ForeColor = System.Drawing.Color.Red;
					error = true;
					return;
				}

				// Start and end are re-parsed together because the rule start < end depends on
				// both. With start 5 and end 5, both turn red.
				if (tb == textBoxIntervalStart || tb == textBoxIntervalEnd)
				{
					double d1 = ((textBoxIntervalStart.Text.Length < 1) ?
						0 : double.Parse(textBoxIntervalStart.Text.Replace(',', '.'), EnglishNumberFormat));

					double d2 = ((textBoxIntervalEnd.Text.Length < 1) ?
						0 : double.Parse(textBoxIntervalEnd.Text.Replace(',', '.'), EnglishNumberFormat));

					if (d1 < 0 || d1 > 10000.0)
					{
						textBoxIntervalStart.ForeColor = System.Drawing.Color.Red;
						error = true;
					}

					if (d2 < 0 || d2 > 10000.0)
					{
						textBoxIntervalEnd.ForeColor = System.Drawing.Color.Red;
						error = true;
					}

					if (d1 >= d2)
					{
						textBoxIntervalStart.ForeColor = textBoxIntervalEnd.ForeColor = System.Drawing.Color.Red;
						error = true;
					}

					// error was cleared in textBox_TextChanged and only the focused box gets this
					// far, so a set flag here comes from this pair.
					if (error)
						return;

					// Both boxes are reset, since fixing one box can clear the red shown on its
					// partner.
					textBoxIntervalStart.ForeColor = textBoxIntervalEnd.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
				}

				// The resolution must lie within 0.00001 to 1; for example, 0.000001 is rejected.
				if (tb == textBoxResolution && (d < 0.00001 || d > 1.0))
				{
					tb.ForeColor = System.Drawing.Color.Red;
					error = true;
					return;
				}

				if (tb == textBoxYMin || tb == textBoxYMax)
				{
					double d1 = ((textBoxYMin.Text.Length < 1) ?
						0 : double.Parse(textBoxYMin.Text.Replace(',', '.'), EnglishNumberFormat));

					double d2 = ((textBoxYMax.Text.Length < 1) ?
						0 : double.Parse(textBoxYMax.Text.Replace(',', '.'), EnglishNumberFormat));

					// Each bound must lie within -100000 to 100000, and min must be below max.
					if (d1 < -100000.0 || d1 > 100000.0)
					{
						textBoxYMin.ForeColor = System.Drawing.Color.Red;
						error = true;
					}

					if (d2 < -100000.0 || d2 > 100000.0)
					{
						textBoxYMax.ForeColor = System.Drawing.Color.Red;
						error = true;
					}

					if (d1 >= d2)
					{
						textBoxYMin.ForeColor = textBoxYMax.ForeColor = System.Drawing.Color.Red;
						error = true;
					}

					if (error)
						return;

					textBoxYMin.ForeColor = textBoxYMax.ForeColor = System.Windows.Forms.Control.DefaultForeColor;

					// This is where an edited y-range reaches the working copy, and only for a
					// parameter node.
					TreeNode tn = treeViewValues.SelectedNode;
					if (tn != null && tn.Tag is FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)
					{
						FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter props =
							(FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)tn.Tag;

						props.minValue = d1;
						props.maxValue = d2;
					}
				}

				tb.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
			}
			catch
			{
				tb.ForeColor = System.Drawing.Color.Red;
				error = true;
			}
		}

		private void ButtonApply_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Clears error and runs all six checks, of which only the focused box does any work. OK
		/// and Apply follow the result.
		/// </summary>
		private void textBox_TextChanged(object sender, System.EventArgs e)
		{
			error = false;

			ValidateTextBox(textBoxScrollInterval);
			ValidateTextBox(textBoxIntervalStart);
			ValidateTextBox(textBoxIntervalEnd);
			ValidateTextBox(textBoxResolution);
			ValidateTextBox(textBoxYMin);
			ValidateTextBox(textBoxYMax);

			ButtonOK.Enabled = ButtonApply.Enabled = !error;
		}

		/// <summary>
		/// Scroll mode enables only the scroll interval, Fixed enables only start and end, and
		/// Adjust disables all three.
		/// </summary>
		private void radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.textBoxScrollInterval.Enabled = this.radioButtonScroll.Checked;
			this.textBoxIntervalStart.Enabled = this.radioButtonFixed.Checked;
			this.textBoxIntervalEnd.Enabled = this.radioButtonFixed.Checked;
		}

		/// <summary>
		/// Turns the path red unless its directory exists, the path is not itself a directory, and
		/// it has a file name. For example, a bare "out.txt" has an empty directory part and turns
		/// red, and "logs\" has no file name. This handler clears error but does not touch OK or
		/// Apply.
		/// </summary>
		private void textBoxLogFile_TextChanged(object sender, EventArgs e)
		{
			error = false;

			string s = this.textBoxLogFile.Text;

			try
			{
				if (!Directory.Exists(Path.GetDirectoryName(s)) || Directory.Exists(s)
					|| string.IsNullOrEmpty(Path.GetFileName(s)))
				{
					this.textBoxLogFile.ForeColor = System.Drawing.Color.Red;
				}
				else
					this.textBoxLogFile.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
			}
			catch
			{
				this.textBoxLogFile.ForeColor = System.Drawing.Color.Red;
			}
		}

		private void StateDiagramDialog_DragEnter(object sender, DragEventArgs e) { }

		private void StateDiagramDialog_DragDrop(object sender, DragEventArgs e) { }

		private void StateDiagramDialog_DragOver(object sender, DragEventArgs e) { }

		/// <summary>
		/// While dragList holds items, looks under the pointer for a drawing view, a library
		/// window, or another state dialog, in that order. The first one that is not already
		/// capturing the mouse gets the list, the offset and the capture, and this form drops its
		/// list. Otherwise the move-add cursor is shown.
		/// </summary>
		private void StateDiagramDialog_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				if (dragList != null && (dragList.Count > 0))
				{
					DrawingView other1 = mainFrame.FindDrawingViewAtPoint((PointToScreen(e.Location)));
					LibraryWindow other2 = mainFrame._f1ad5_((PointToScreen(e.Location)));
					StateDiagramDialog other3 = mainFrame._f1ad7_((PointToScreen(e.Location)));

					if (other1 != null && !other1._fe6d_())
					{
						SetCapture(false);

						other1._fe6e_(dragList, dragOffset,
							dragList.basic_unit, false, false);

						other1.SetCapture(true);
						dragList = null;
						return;
					}

					if (other2 != null && !other2._fe6d_())
					{
						SetCapture(false);

						other2._fe6e_(dragList,
							dragOffset, dragList.basic_unit);

						other2.SetCapture(true);
						dragList = null;
						return;
					}

					// other3 != this keeps the form from handing the drag to itself.
					if (other3 != null && other3 != this && !other3.IsCaptured())
					{
						SetCapture(false);

						other3.ReceiveDragList(dragList,
							dragOffset, dragList.basic_unit);

						other3.SetCapture(true);
						dragList = null;
						return;
					}

					SetCursor(cursorMoveAdd);
					return;
				}
			}
			catch { /* do nothing */ }

			SetCursor(System.Windows.Forms.Cursors.Default);
		}

		/// <summary>
		/// Ends a drag. It clones the selected components that have a Parameter from
		/// mainFrame._f1a9e_'s circuit and calls that circuit's _f2f44_, _f2f46_ and _f3013_ around
		/// the loop. It then adds each clone whose id has no root node yet to the working copy and
		/// rebuilds the tree.
		/// </summary>
		private void StateDiagramDialog_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				// Keyed by ID, so a duplicate ID throws from Add, and the catch abandons the whole
				// drop.
				System.Collections.Generic.Dictionary<long, FTComponent> selection =
					new System.Collections.Generic.Dictionary<long, FTComponent>();

				if (mainFrame._f1a9e_ != null)
				{
					FTCircuit circ = mainFrame._f1a9e_._fdac_;
					circ._f2f44_(false);

					foreach (FTComponent c in circ.GetSelectedComponents())
					{
						if (c._f34d1_.Parameter != null)
							selection.Add(c.ID, c.Clone(false, false, true /* clone params */ ));
					}

					circ._f2f46_();
					circ._f3013_();

					mainFrame._f1a9e_._f10e3_();
				}

				// BringToFront under the lock, so this activation does not reload the controls and
				// discard the pending list.
				LockDialog(true);
				this.BringToFront();
				LockDialog(false);

				SetCursor(Cursors.Default);

				if (selection.Count > 0)
				{
					FTCircuit.StateDiagramData props = (FTCircuit.StateDiagramData)treeViewValues.Tag;

					foreach (long id in selection.Keys)
					{
						bool exists = false;

						// Only root nodes are compared, by _f23d_, so components already listed
						// are skipped.
						foreach (TreeNode tn in treeViewValues.Nodes)
						{
							if (tn.Tag is FTCircuit.StateDiagramData.DiagramComponent
								&& ((FTCircuit.StateDiagramData.DiagramComponent)tn.Tag)._f23d_ == id)
							{
								exists = true;
								break;
							}
						}

						FTComponent comp = selection[id];
						if (!exists && comp._f34d1_.Parameter != null)
						{
							// An empty working copy is created if the tree had none.
							if (props == null)
								props = new FTCircuit.StateDiagramData();

							props.GetOrAddComponent(comp, true);
						}
					}

					PopulateValueTree(props);
				}
			}
			catch
			{ /* do nothing */ }

			// Runs on success and on failure, so every mouse up ends drag mode.
			dragList = null;
			SetCursor(Cursors.Default);
		}

		/// <summary>
		/// IsCaptured and SetCapture let other windows check and take mouse capture during a drag
		/// hand-off.
		/// </summary>
		public bool IsCaptured()
		{
			return this.Capture;
		}

		public void SetCapture(bool capture)
		{
			this.Capture = capture;
		}

		/// <summary>
		/// Takes over a drag from another window. The offset is scaled by the list's basic_unit and
		/// truncated to whole pixels; for example, (3, 3) with unit 1.5 becomes (4, 4).
		/// </summary>
		public void ReceiveDragList(FTCircuit.ComponentList<FTComponent> list,
			System.Drawing.Point offset, double old_basic_unit)
		{
			dragOffset = new System.Drawing.Point(
				(int)(offset.X * list.basic_unit), (int)(offset.Y * list.basic_unit));

			dragList = list;
		}

		private void StateDiagramDialog_KeyPress(object sender, KeyPressEventArgs e)
		{
			try
			{
				// Character 27 is Escape: it cancels a drag, refreshes the views and resets the
				// cursor.
				if (e.KeyChar == 27)
				{
					mainFrame.RefreshAllViews();
					dragList = null;
					SetCursor(Cursors.Default);
				}
			}
			catch { /* do nothing */ }
		}

		/// <summary>
		/// Removes the component of the selected root node from the working copy and rebuilds the
		/// tree. A selected parameter node matches nothing.
		/// </summary>
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (treeViewValues.SelectedNode != null)
				{
					FTCircuit.StateDiagramData props = (FTCircuit.StateDiagramData)treeViewValues.Tag;

					foreach (FTCircuit.StateDiagramData.DiagramComponent c in props.components)
					{
						if (treeViewValues.SelectedNode.Tag is FTCircuit.StateDiagramData.DiagramComponent
							&& c._f23d_ == ((FTCircuit.StateDiagramData.DiagramComponent)treeViewValues.SelectedNode.Tag)._f23d_)
						{
							// The return right after Remove matters, because continuing the
							// foreach over the changed list would throw.
							props.components.Remove(c);
							PopulateValueTree(props);
							return;
						}
					}
				}
			}
			catch { /* do nothing */ }
		}

		/// <summary>
		/// Reorders by moving the source just before the target. Components: [A, B, C] with C
		/// dropped on A gives [C, A, B], and A dropped on C gives [B, A, C]. Parameters: entries
		/// [a, b, c] with c dropped on a give [c, a, b]. DragOver allows parameter drops only
		/// within the same component.
		/// </summary>
		private void treeViewValues_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				System.Drawing.Point point = treeViewValues.PointToClient(new System.Drawing.Point(e.X, e.Y));

				TreeNode node = treeViewValues.GetNodeAt(point);

				if (node != null)
				{
					if (e.Data.GetDataPresent(typeof(FTCircuit.StateDiagramData.DiagramComponent)))
					{
						if (node.Tag is FTCircuit.StateDiagramData.DiagramComponent)
						{
							FTCircuit.StateDiagramData.DiagramComponent source = (FTCircuit.StateDiagramData.DiagramComponent)e.Data.GetData(typeof(FTCircuit.StateDiagramData.DiagramComponent));
							FTCircuit.StateDiagramData.DiagramComponent target = (FTCircuit.StateDiagramData.DiagramComponent)node.Tag;

							if (source != target)
							{
								FTCircuit.StateDiagramData props = (FTCircuit.StateDiagramData)treeViewValues.Tag;

								props.components.Remove(source);

								for (int i = 0; i < props.components.Count; i++)
								{
									if (props.components[i] == target)
									{
										props.components.Insert(i, source);
										break;
									}
								}

								// The selection from before the drag is restored, so the rebuild
								// can reselect it when keyID is negative.
								treeViewValues.SelectedNode = dragStartNode;

								PopulateValueTree(props);
							}
						}
					}
					else if (e.Data.GetDataPresent(typeof(FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)))
					{
						if (node.Tag is FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter
							&& node.Parent.Tag is FTCircuit.StateDiagramData.DiagramComponent)
						{
							FTCircuit.StateDiagramData.DiagramComponent parent = (FTCircuit.StateDiagramData.DiagramComponent)node.Parent.Tag;
							FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter source = (FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)e.Data.GetData(typeof(FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter));
							FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter target = (FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)node.Tag;

							System.Collections.Generic.List<FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter> l =
								new System.Collections.Generic.List<FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter>(parent.entries.Length);

							foreach (FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter e1 in parent.entries)
							{
								if (e1 == target)
									l.Add(source);

								if (e1 != source)
									l.Add(e1);
							}

							parent.entries = l.ToArray();
							treeViewValues.SelectedNode = dragStartNode;

							FTCircuit.StateDiagramData props = (FTCircuit.StateDiagramData)treeViewValues.Tag;
							PopulateValueTree(props);
						}
					}
				}
			}
			catch
			{
				// A failed drop forgets the saved start node.
				dragStartNode = null;
			}
		}

		/// <summary>
		/// Only records the selection; DragOver sets the allowed effect.
		/// </summary>
		private void treeViewValues_DragEnter(object sender, DragEventArgs e)
		{
			dragStartNode = treeViewValues.SelectedNode;
		}

		/// <summary>
		/// Moves the selection to the hovered node as feedback. Components may be dropped only on
		/// component nodes, and parameters only on parameters of the component that already holds
		/// the source. Any other data restores the saved selection and refuses the drop.
		/// </summary>
		private void treeViewValues_DragOver(object sender, DragEventArgs e)
		{
			try
			{
				System.Drawing.Point point = treeViewValues.PointToClient(
					new System.Drawing.Point(e.X, e.Y));

				TreeNode node = treeViewValues.GetNodeAt(point);

				// Over an empty area the effect is left unchanged.
				if (node == null)
					return;

				if (e.Data.GetDataPresent(typeof(FTCircuit.StateDiagramData.DiagramComponent)))
				{
					treeViewValues.SelectedNode = node;

					if (node.Tag is FTCircuit.StateDiagramData.DiagramComponent)
					{ e.Effect = DragDropEffects.Move; }
					else
					{ e.Effect = DragDropEffects.None; }
				}
				else if (e.Data.GetDataPresent(typeof(FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)))
				{
					treeViewValues.SelectedNode = node;

					if (node.Tag is FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)
					{
						FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter source = (FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)e.Data.GetData(typeof(FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter));

						if (source != null)
						{
							TreeNode parent = treeViewValues.SelectedNode.Parent;
							if (parent.Tag is FTCircuit.StateDiagramData.DiagramComponent)
							{
								foreach (FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter e1 in ((FTCircuit.StateDiagramData.DiagramComponent)parent.Tag).entries)
								{
									if (e1 == source)
									{
										e.Effect = DragDropEffects.Move;
										break;
									}
								}
							}
						}
					}
					else
					{ e.Effect = DragDropEffects.None; }
				}
				else
				{
					treeViewValues.SelectedNode = dragStartNode;
					e.Effect = DragDropEffects.None;
				}
			}
			catch
			{ /* Do nothing */ }
		}

		/// <summary>
		/// Selects the dragged node and starts a move carrying the node's tag. Any other tag starts
		/// a drag of the tree itself with no allowed effect, which no handler here accepts.
		/// </summary>
		private void treeViewValues_ItemDrag(object sender, ItemDragEventArgs e)
		{
			try
			{
				TreeNode node = (TreeNode)e.Item;

				if (node != null)
					treeViewValues.SelectedNode = node;

				if (treeViewValues.SelectedNode.Tag != null
					&& treeViewValues.SelectedNode.Tag is FTCircuit.StateDiagramData.DiagramComponent)
				{
					treeViewValues.DoDragDrop(treeViewValues.SelectedNode.Tag, DragDropEffects.Move);
				}
				else if (treeViewValues.SelectedNode.Tag != null
					&& treeViewValues.SelectedNode.Tag is FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)
				{
					treeViewValues.DoDragDrop(treeViewValues.SelectedNode.Tag, DragDropEffects.Move);
				}
				else
				{
					treeViewValues.DoDragDrop(treeViewValues, DragDropEffects.None);
				}
			}
			catch { /* do nothing */ }
		}

		/// <summary>
		/// With owner drawing, each parameter node first gets a sample line in its color, thickness
		/// and style near the right edge. For example, with a client width of 255 and a left bound
		/// of 20, the line runs from x = 211 to 247 at mid-height. DrawDefault then lets the system
		/// draw the rest.
		/// </summary>
		private void treeViewValues_DrawNode(object sender, DrawTreeNodeEventArgs e)
		{
			try
			{
				// Nodes with empty bounds are skipped.
				if (e.Bounds.Width > 0)
				{
					if (e.Bounds.Height > 0
						&& e.Node != null
						&& e.Node.Tag is FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)
					{
						int left = e.Bounds.Left;
						int top = e.Bounds.Top;
						int height = e.Bounds.Height;

						FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter props =
							(FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)e.Node.Tag;

						System.Drawing.Color color = props.color;
						double thickness = props.thickness;
						LineStyle style = props.style;

						e.Graphics.DrawLine(GalriVia.SharedResources.GetPen(color, thickness, style),
							treeViewValues.ClientSize.Width - 64 + left, top + height / 2,
							treeViewValues.ClientSize.Width - 8, top + height / 2);
					}
				}
			}
			catch
			{ /* do nothing */ }

			e.DrawDefault = true;
		}

		/// <summary>
		/// Finds the component behind the selected node, or behind its parent for a parameter node,
		/// in the working copy and runs the Apply handler. It then looks the component up in circ,
		/// or, if that fails and prj._f2e71_(circ) holds, in the whole project. If found, the
		/// dialog goes to the back and mainFrame._f2dc_ gets the component.
		/// </summary>
		private void buttonFindTarget_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (treeViewValues.SelectedNode != null)
				{
					foreach (FTCircuit.StateDiagramData.DiagramComponent c in ((FTCircuit.StateDiagramData)treeViewValues.Tag).components)
					{
						// The id is worked out again for each component and is 0 for any other
						// tag, which matches no listed component because their ids are above 0.
						long id = 0L;

						if (treeViewValues.SelectedNode.Tag is FTCircuit.StateDiagramData.DiagramComponent)
							id = ((FTCircuit.StateDiagramData.DiagramComponent)treeViewValues.SelectedNode.Tag)._f23d_;
						else if (treeViewValues.SelectedNode.Tag is FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter
							&& treeViewValues.SelectedNode.Parent.Tag is FTCircuit.StateDiagramData.DiagramComponent)
							id = ((FTCircuit.StateDiagramData.DiagramComponent)treeViewValues.SelectedNode.Parent.Tag)._f23d_;

						if (c._f23d_ == id)
						{
							ButtonApply_Click(sender, e);

							FTCircuit circ = this.circ;

							FTComponent comp = circ.FindComponent(c._f23d_);

							if (comp == null && prj != null
								&& prj.circuit_tree != null && prj._f2e71_(circ))
							{
								comp = prj.FindComponent(c._f23d_, out circ);
							}

							if (comp != null)
							{
								this.SendToBack();
								mainFrame._f2dc_(comp);
							}

							return;
						}
					}
				}
			}
			catch
			{
				/* Do nothing */
			}
		}

		/// <summary>
		/// Closes instead of opening help if the component has been removed.
		/// </summary>
		private void buttonHelp_Click(object sender, EventArgs e)
		{
			FTComponent comp = circ.FindComponent(componentId);

			if (comp == null)
			{
				Close();
				return;
			}

			GalriVia.SharedResources.OpenHelp(this, "dialog-state-diagram-props");
		}

		/// <summary>
		/// Cancels the default handling of the replaced help button and opens the help topic
		/// instead.
		/// </summary>
		private void HelpButton_Clicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
			buttonHelp_Click(sender, new EventArgs());
		}

		/// <summary>
		/// Unchecking enables the min and max boxes. The flag is stored in the selected parameter
		/// and the tree is repainted.
		/// </summary>
		private void checkBoxAutoScale_CheckedChanged(object sender, EventArgs e)
		{
			this.textBoxYMin.Enabled = !checkBoxAutoScale.Checked;
			this.textBoxYMax.Enabled = !checkBoxAutoScale.Checked;

			try
			{
				TreeNode tn = treeViewValues.SelectedNode;
				if (tn != null && tn.Tag is FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)
				{
					((FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter)tn.Tag).autoScale = checkBoxAutoScale.Checked;
					treeViewValues.Focus();
					treeViewValues.Invalidate();
				}
			}
			catch { /* do nothing */ }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelIntervalEnd = new System.Windows.Forms.Label();
			this.labelEndSeconds = new System.Windows.Forms.Label();
			this.textBoxIntervalEnd = new System.Windows.Forms.TextBox();
			this.labelIntervalStart = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxIntervalStart = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxScrollInterval = new System.Windows.Forms.TextBox();
			this.radioButtonFixed = new System.Windows.Forms.RadioButton();
			this.radioButtonScroll = new System.Windows.Forms.RadioButton();
			this.radioButtonAdjust = new System.Windows.Forms.RadioButton();
			this.groupBoxColumns = new System.Windows.Forms.GroupBox();
			this.checkBoxQuantityValue = new System.Windows.Forms.CheckBox();
			this.checkBoxObjectId = new System.Windows.Forms.CheckBox();
			this.checkBoxDescription = new System.Windows.Forms.CheckBox();
			this.groupBoxLogFile = new System.Windows.Forms.GroupBox();
			this.labelResolutionSeconds = new System.Windows.Forms.Label();
			this.groupBoxFilePath = new System.Windows.Forms.GroupBox();
			this.checkBoxRegionalDecimal = new System.Windows.Forms.CheckBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.textBoxLogFile = new System.Windows.Forms.TextBox();
			this.textBoxResolution = new System.Windows.Forms.TextBox();
			this.labelResolution = new System.Windows.Forms.Label();
			this.groupBoxColor = new System.Windows.Forms.GroupBox();
			this.colorControlFill = new LineCtrls.ColorControl();
			this.checkBoxFillArea = new System.Windows.Forms.CheckBox();
			this.comboBoxLayer = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.ButtonApply = new System.Windows.Forms.Button();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.treeViewValues = new System.Windows.Forms.TreeView();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.groupBoxValues = new System.Windows.Forms.GroupBox();
			this.groupBoxYRange = new System.Windows.Forms.GroupBox();
			this.labelRangeSeparator = new System.Windows.Forms.Label();
			this.textBoxYMax = new System.Windows.Forms.TextBox();
			this.textBoxYMin = new System.Windows.Forms.TextBox();
			this.checkBoxAutoScale = new System.Windows.Forms.CheckBox();
			this.buttonFindTarget = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.colorControlLine = new LineCtrls.ColorControl();
			this.thicknessControl = new LineCtrls._c2a9_();
			this.lineStyleControl = new LineCtrls.LineStyleControl();
			this.groupBox1.SuspendLayout();
			this.groupBoxColumns.SuspendLayout();
			this.groupBoxLogFile.SuspendLayout();
			this.groupBoxFilePath.SuspendLayout();
			this.groupBoxColor.SuspendLayout();
			this.groupBoxValues.SuspendLayout();
			this.groupBoxYRange.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelIntervalEnd);
			this.groupBox1.Controls.Add(this.labelEndSeconds);
			this.groupBox1.Controls.Add(this.textBoxIntervalEnd);
			this.groupBox1.Controls.Add(this.labelIntervalStart);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.textBoxIntervalStart);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.textBoxScrollInterval);
			this.groupBox1.Controls.Add(this.radioButtonFixed);
			this.groupBox1.Controls.Add(this.radioButtonScroll);
			this.groupBox1.Controls.Add(this.radioButtonAdjust);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(308, 173);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "~LabelDisplayInterval";
			// 
			// labelIntervalEnd
			// 
			this.labelIntervalEnd.AutoSize = true;
			this.labelIntervalEnd.Location = new System.Drawing.Point(20, 144);
			this.labelIntervalEnd.Name = "labelIntervalEnd";
			this.labelIntervalEnd.Size = new System.Drawing.Size(94, 13);
			this.labelIntervalEnd.TabIndex = 8;
			this.labelIntervalEnd.Text = "~LabelIntervalEnd";
			// 
			// labelEndSeconds
			// 
			this.labelEndSeconds.AutoSize = true;
			this.labelEndSeconds.Location = new System.Drawing.Point(170, 143);
			this.labelEndSeconds.Name = "labelEndSeconds";
			this.labelEndSeconds.Size = new System.Drawing.Size(82, 13);
			this.labelEndSeconds.TabIndex = 10;
			this.labelEndSeconds.Text = "~LabelSeconds";
			// 
			// textBoxIntervalEnd
			// 
			this.textBoxIntervalEnd.Location = new System.Drawing.Point(105, 140);
			this.textBoxIntervalEnd.Name = "textBoxIntervalEnd";
			this.textBoxIntervalEnd.Size = new System.Drawing.Size(59, 20);
			this.textBoxIntervalEnd.TabIndex = 9;
			this.textBoxIntervalEnd.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// labelIntervalStart
			// 
			this.labelIntervalStart.AutoSize = true;
			this.labelIntervalStart.Location = new System.Drawing.Point(20, 117);
			this.labelIntervalStart.Name = "labelIntervalStart";
			this.labelIntervalStart.Size = new System.Drawing.Size(97, 13);
			this.labelIntervalStart.TabIndex = 5;
			this.labelIntervalStart.Text = "~LabelIntervalStart";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(170, 117);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(82, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "~LabelSeconds";
			// 
			// textBoxIntervalStart
			// 
			this.textBoxIntervalStart.Location = new System.Drawing.Point(105, 114);
			this.textBoxIntervalStart.Name = "textBoxIntervalStart";
			this.textBoxIntervalStart.Size = new System.Drawing.Size(59, 20);
			this.textBoxIntervalStart.TabIndex = 6;
			this.textBoxIntervalStart.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(97, 68);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(82, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "~LabelSeconds";
			// 
			// textBoxScrollInterval
			// 
			this.textBoxScrollInterval.Location = new System.Drawing.Point(32, 65);
			this.textBoxScrollInterval.Name = "textBoxScrollInterval";
			this.textBoxScrollInterval.Size = new System.Drawing.Size(59, 20);
			this.textBoxScrollInterval.TabIndex = 2;
			this.textBoxScrollInterval.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// radioButtonFixed
			// 
			this.radioButtonFixed.AutoSize = true;
			this.radioButtonFixed.Location = new System.Drawing.Point(6, 91);
			this.radioButtonFixed.Name = "radioButtonFixed";
			this.radioButtonFixed.Size = new System.Drawing.Size(123, 17);
			this.radioButtonFixed.TabIndex = 4;
			this.radioButtonFixed.TabStop = true;
			this.radioButtonFixed.Text = "~OptionFixedInterval";
			this.radioButtonFixed.UseVisualStyleBackColor = true;
			this.radioButtonFixed.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButtonScroll
			// 
			this.radioButtonScroll.AutoSize = true;
			this.radioButtonScroll.Location = new System.Drawing.Point(6, 42);
			this.radioButtonScroll.Name = "radioButtonScroll";
			this.radioButtonScroll.Size = new System.Drawing.Size(186, 17);
			this.radioButtonScroll.TabIndex = 1;
			this.radioButtonScroll.TabStop = true;
			this.radioButtonScroll.Text = "~OptionScrollIntervalAutomatically";
			this.radioButtonScroll.UseVisualStyleBackColor = true;
			this.radioButtonScroll.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButtonAdjust
			// 
			this.radioButtonAdjust.AutoSize = true;
			this.radioButtonAdjust.Location = new System.Drawing.Point(6, 19);
			this.radioButtonAdjust.Name = "radioButtonAdjust";
			this.radioButtonAdjust.Size = new System.Drawing.Size(189, 17);
			this.radioButtonAdjust.TabIndex = 0;
			this.radioButtonAdjust.TabStop = true;
			this.radioButtonAdjust.Text = "~OptionAdjustIntervalAutomatically";
			this.radioButtonAdjust.UseVisualStyleBackColor = true;
			this.radioButtonAdjust.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// groupBoxColumns
			// 
			this.groupBoxColumns.Controls.Add(this.checkBoxQuantityValue);
			this.groupBoxColumns.Controls.Add(this.checkBoxObjectId);
			this.groupBoxColumns.Controls.Add(this.checkBoxDescription);
			this.groupBoxColumns.Location = new System.Drawing.Point(12, 191);
			this.groupBoxColumns.Name = "groupBoxColumns";
			this.groupBoxColumns.Size = new System.Drawing.Size(308, 93);
			this.groupBoxColumns.TabIndex = 1;
			this.groupBoxColumns.TabStop = false;
			this.groupBoxColumns.Text = "~LabelDiagramColumns";
			// 
			// checkBoxQuantityValue
			// 
			this.checkBoxQuantityValue.AutoSize = true;
			this.checkBoxQuantityValue.Location = new System.Drawing.Point(6, 65);
			this.checkBoxQuantityValue.Name = "checkBoxQuantityValue";
			this.checkBoxQuantityValue.Size = new System.Drawing.Size(125, 17);
			this.checkBoxQuantityValue.TabIndex = 2;
			this.checkBoxQuantityValue.Text = "~LabelQuantityValue";
			this.checkBoxQuantityValue.UseVisualStyleBackColor = true;
			// 
			// checkBoxObjectId
			// 
			this.checkBoxObjectId.AutoSize = true;
			this.checkBoxObjectId.Location = new System.Drawing.Point(6, 42);
			this.checkBoxObjectId.Name = "checkBoxObjectId";
			this.checkBoxObjectId.Size = new System.Drawing.Size(75, 17);
			this.checkBoxObjectId.TabIndex = 1;
			this.checkBoxObjectId.Text = "~ObjectID";
			this.checkBoxObjectId.UseVisualStyleBackColor = true;
			// 
			// checkBoxDescription
			// 
			this.checkBoxDescription.AutoSize = true;
			this.checkBoxDescription.Location = new System.Drawing.Point(6, 19);
			this.checkBoxDescription.Name = "checkBoxDescription";
			this.checkBoxDescription.Size = new System.Drawing.Size(112, 17);
			this.checkBoxDescription.TabIndex = 0;
			this.checkBoxDescription.Text = "~LabelDescription";
			this.checkBoxDescription.UseVisualStyleBackColor = true;
			// 
			// groupBoxLogFile
			// 
			this.groupBoxLogFile.Controls.Add(this.labelResolutionSeconds);
			this.groupBoxLogFile.Controls.Add(this.groupBoxFilePath);
			this.groupBoxLogFile.Controls.Add(this.textBoxResolution);
			this.groupBoxLogFile.Controls.Add(this.labelResolution);
			this.groupBoxLogFile.Location = new System.Drawing.Point(12, 290);
			this.groupBoxLogFile.Name = "groupBoxLogFile";
			this.groupBoxLogFile.Size = new System.Drawing.Size(308, 152);
			this.groupBoxLogFile.TabIndex = 2;
			this.groupBoxLogFile.TabStop = false;
			this.groupBoxLogFile.Text = "~LabelLogFile";
			// 
			// labelResolutionSeconds
			// 
			this.labelResolutionSeconds.AutoSize = true;
			this.labelResolutionSeconds.Location = new System.Drawing.Point(218, 129);
			this.labelResolutionSeconds.Name = "labelResolutionSeconds";
			this.labelResolutionSeconds.Size = new System.Drawing.Size(82, 13);
			this.labelResolutionSeconds.TabIndex = 3;
			this.labelResolutionSeconds.Text = "~LabelSeconds";
			// 
			// groupBoxFilePath
			// 
			this.groupBoxFilePath.Controls.Add(this.checkBoxRegionalDecimal);
			this.groupBoxFilePath.Controls.Add(this.buttonBrowse);
			this.groupBoxFilePath.Controls.Add(this.textBoxLogFile);
			this.groupBoxFilePath.Location = new System.Drawing.Point(6, 19);
			this.groupBoxFilePath.Name = "groupBoxFilePath";
			this.groupBoxFilePath.Size = new System.Drawing.Size(296, 101);
			this.groupBoxFilePath.TabIndex = 0;
			this.groupBoxFilePath.TabStop = false;
			this.groupBoxFilePath.Text = "~FullFilePath";
			// 
			// checkBoxRegionalDecimal
			// 
			this.checkBoxRegionalDecimal.AutoSize = true;
			this.checkBoxRegionalDecimal.Location = new System.Drawing.Point(6, 74);
			this.checkBoxRegionalDecimal.Name = "checkBoxRegionalDecimal";
			this.checkBoxRegionalDecimal.Size = new System.Drawing.Size(209, 17);
			this.checkBoxRegionalDecimal.TabIndex = 2;
			this.checkBoxRegionalDecimal.Text = "~OptionUseRegionalDecimalSeparator";
			this.checkBoxRegionalDecimal.UseVisualStyleBackColor = true;
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Location = new System.Drawing.Point(194, 45);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(96, 23);
			this.buttonBrowse.TabIndex = 1;
			this.buttonBrowse.Text = "~ButtonBrowse";
			this.buttonBrowse.UseVisualStyleBackColor = true;
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// textBoxLogFile
			// 
			this.textBoxLogFile.Location = new System.Drawing.Point(6, 19);
			this.textBoxLogFile.Name = "textBoxLogFile";
			this.textBoxLogFile.Size = new System.Drawing.Size(284, 20);
			this.textBoxLogFile.TabIndex = 0;
			this.textBoxLogFile.TextChanged += new System.EventHandler(this.textBoxLogFile_TextChanged);
			// 
			// textBoxResolution
			// 
			this.textBoxResolution.Location = new System.Drawing.Point(153, 126);
			this.textBoxResolution.Name = "textBoxResolution";
			this.textBoxResolution.Size = new System.Drawing.Size(59, 20);
			this.textBoxResolution.TabIndex = 2;
			this.textBoxResolution.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// labelResolution
			// 
			this.labelResolution.AutoSize = true;
			this.labelResolution.Location = new System.Drawing.Point(3, 129);
			this.labelResolution.Name = "labelResolution";
			this.labelResolution.Size = new System.Drawing.Size(157, 13);
			this.labelResolution.TabIndex = 1;
			this.labelResolution.Text = "~LabelOutputIntervalResolution";
			// 
			// groupBoxColor
			// 
			this.groupBoxColor.Controls.Add(this.colorControlFill);
			this.groupBoxColor.Controls.Add(this.checkBoxFillArea);
			this.groupBoxColor.Location = new System.Drawing.Point(326, 12);
			this.groupBoxColor.Name = "groupBoxColor";
			this.groupBoxColor.Size = new System.Drawing.Size(401, 48);
			this.groupBoxColor.TabIndex = 14;
			this.groupBoxColor.TabStop = false;
			this.groupBoxColor.Text = "~LabelColor";
			// 
			// colorControlFill
			// 
			this.colorControlFill.color = System.Drawing.Color.Black;
			this.colorControlFill.Location = new System.Drawing.Point(6, 19);
			this.colorControlFill.Name = "colorControlFill";
			this.colorControlFill.Size = new System.Drawing.Size(128, 21);
			this.colorControlFill.TabIndex = 1;
			// 
			// checkBoxFillArea
			// 
			this.checkBoxFillArea.AutoSize = true;
			this.checkBoxFillArea.Location = new System.Drawing.Point(138, 21);
			this.checkBoxFillArea.Name = "checkBoxFillArea";
			this.checkBoxFillArea.Size = new System.Drawing.Size(113, 17);
			this.checkBoxFillArea.TabIndex = 2;
			this.checkBoxFillArea.Text = "~FillAreaWithColor";
			this.checkBoxFillArea.UseVisualStyleBackColor = true;
			// 
			// comboBoxLayer
			// 
			this.comboBoxLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLayer.FormattingEnabled = true;
			this.comboBoxLayer.Location = new System.Drawing.Point(464, 75);
			this.comboBoxLayer.Name = "comboBoxLayer";
			this.comboBoxLayer.Size = new System.Drawing.Size(249, 21);
			this.comboBoxLayer.TabIndex = 12;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(329, 78);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(66, 13);
			this.label3.TabIndex = 11;
			this.label3.Text = "~LabelLayer";
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonHelp.Location = new System.Drawing.Point(652, 419);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 7;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// ButtonApply
			// 
			this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonApply.Location = new System.Drawing.Point(556, 419);
			this.ButtonApply.Name = "ButtonApply";
			this.ButtonApply.Size = new System.Drawing.Size(90, 23);
			this.ButtonApply.TabIndex = 6;
			this.ButtonApply.Text = "~ButtonApply";
			this.ButtonApply.UseVisualStyleBackColor = true;
			this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(475, 419);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.ButtonCancel.TabIndex = 5;
			this.ButtonCancel.Text = "~ButtonCancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(394, 419);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 4;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// treeViewValues
			// 
			this.treeViewValues.AllowDrop = true;
			this.treeViewValues.CheckBoxes = true;
			this.treeViewValues.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
			this.treeViewValues.FullRowSelect = true;
			this.treeViewValues.HideSelection = false;
			this.treeViewValues.Location = new System.Drawing.Point(6, 19);
			this.treeViewValues.Name = "treeViewValues";
			this.treeViewValues.Size = new System.Drawing.Size(255, 271);
			this.treeViewValues.TabIndex = 0;
			this.treeViewValues.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewValues_AfterCheck);
			this.treeViewValues.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewValues_DrawNode);
			this.treeViewValues.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewValues_ItemDrag);
			this.treeViewValues.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewValues_AfterSelect);
			this.treeViewValues.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewValues_DragDrop);
			this.treeViewValues.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewValues_DragEnter);
			this.treeViewValues.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewValues_DragOver);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(267, 19);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(128, 23);
			this.buttonAdd.TabIndex = 1;
			this.buttonAdd.Text = "~ButtonAdd";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// groupBoxValues
			// 
			this.groupBoxValues.Controls.Add(this.groupBoxYRange);
			this.groupBoxValues.Controls.Add(this.buttonFindTarget);
			this.groupBoxValues.Controls.Add(this.buttonDelete);
			this.groupBoxValues.Controls.Add(this.colorControlLine);
			this.groupBoxValues.Controls.Add(this.thicknessControl);
			this.groupBoxValues.Controls.Add(this.buttonAdd);
			this.groupBoxValues.Controls.Add(this.lineStyleControl);
			this.groupBoxValues.Controls.Add(this.treeViewValues);
			this.groupBoxValues.Location = new System.Drawing.Point(326, 104);
			this.groupBoxValues.Name = "groupBoxValues";
			this.groupBoxValues.Size = new System.Drawing.Size(401, 306);
			this.groupBoxValues.TabIndex = 12;
			this.groupBoxValues.TabStop = false;
			this.groupBoxValues.Text = "~LabelQuantityValues";
			// 
			// groupBoxYRange
			// 
			this.groupBoxYRange.Controls.Add(this.labelRangeSeparator);
			this.groupBoxYRange.Controls.Add(this.textBoxYMax);
			this.groupBoxYRange.Controls.Add(this.textBoxYMin);
			this.groupBoxYRange.Controls.Add(this.checkBoxAutoScale);
			this.groupBoxYRange.Location = new System.Drawing.Point(267, 114);
			this.groupBoxYRange.Name = "groupBoxYRange";
			this.groupBoxYRange.Size = new System.Drawing.Size(128, 87);
			this.groupBoxYRange.TabIndex = 4;
			this.groupBoxYRange.TabStop = false;
			this.groupBoxYRange.Text = "~YAxisValueRange";
			// 
			// labelRangeSeparator
			// 
			this.labelRangeSeparator.Location = new System.Drawing.Point(57, 53);
			this.labelRangeSeparator.Margin = new System.Windows.Forms.Padding(0);
			this.labelRangeSeparator.Name = "labelRangeSeparator";
			this.labelRangeSeparator.Size = new System.Drawing.Size(13, 15);
			this.labelRangeSeparator.TabIndex = 2;
			this.labelRangeSeparator.Text = "..";
			// 
			// textBoxYMax
			// 
			this.textBoxYMax.Location = new System.Drawing.Point(74, 50);
			this.textBoxYMax.Name = "textBoxYMax";
			this.textBoxYMax.Size = new System.Drawing.Size(48, 20);
			this.textBoxYMax.TabIndex = 3;
			this.textBoxYMax.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// textBoxYMin
			// 
			this.textBoxYMin.Location = new System.Drawing.Point(5, 50);
			this.textBoxYMin.Name = "textBoxYMin";
			this.textBoxYMin.Size = new System.Drawing.Size(48, 20);
			this.textBoxYMin.TabIndex = 1;
			this.textBoxYMin.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// checkBoxAutoScale
			// 
			this.checkBoxAutoScale.AutoSize = true;
			this.checkBoxAutoScale.Location = new System.Drawing.Point(6, 21);
			this.checkBoxAutoScale.Name = "checkBoxAutoScale";
			this.checkBoxAutoScale.Size = new System.Drawing.Size(138, 17);
			this.checkBoxAutoScale.TabIndex = 0;
			this.checkBoxAutoScale.Text = "~OptionAutomaticScale";
			this.checkBoxAutoScale.UseVisualStyleBackColor = true;
			this.checkBoxAutoScale.CheckedChanged += new System.EventHandler(this.checkBoxAutoScale_CheckedChanged);
			// 
			// buttonFindTarget
			// 
			this.buttonFindTarget.Location = new System.Drawing.Point(267, 77);
			this.buttonFindTarget.Name = "buttonFindTarget";
			this.buttonFindTarget.Size = new System.Drawing.Size(128, 23);
			this.buttonFindTarget.TabIndex = 3;
			this.buttonFindTarget.Text = "~ButtonFindTarget";
			this.buttonFindTarget.UseVisualStyleBackColor = true;
			this.buttonFindTarget.Click += new System.EventHandler(this.buttonFindTarget_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Location = new System.Drawing.Point(267, 48);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(128, 23);
			this.buttonDelete.TabIndex = 2;
			this.buttonDelete.Text = "~ButtonDelete";
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// colorControlLine
			// 
			this.colorControlLine.color = System.Drawing.Color.Black;
			this.colorControlLine.Location = new System.Drawing.Point(267, 215);
			this.colorControlLine.Name = "colorControlLine";
			this.colorControlLine.Size = new System.Drawing.Size(128, 21);
			this.colorControlLine.TabIndex = 5;
			this.colorControlLine.ValueChanged += new System.EventHandler(this.colorControlLine_ValueChanged);
			// 
			// thicknessControl
			// 
			this.thicknessControl.Location = new System.Drawing.Point(267, 269);
			this.thicknessControl.Name = "thicknessControl";
			this.thicknessControl.Size = new System.Drawing.Size(128, 21);
			this.thicknessControl.TabIndex = 7;
			this.thicknessControl.thickness = 0D;
			this.thicknessControl.ValueChanged += new System.EventHandler(this.thicknessControl_ValueChanged);
			// 
			// lineStyleControl
			// 
			this.lineStyleControl.Location = new System.Drawing.Point(267, 242);
			this.lineStyleControl.Name = "lineStyleControl";
			this.lineStyleControl.Size = new System.Drawing.Size(128, 21);
			this.lineStyleControl.style = GalriVia.LineStyle.STY_STDLINE;
			this.lineStyleControl.TabIndex = 6;
			this.lineStyleControl.ValueChanged += new System.EventHandler(this.lineStyleControl_ValueChanged);
			// 
			// StateDiagramDialog
			// 
			this.AcceptButton = this.ButtonOK;
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(739, 454);
			this.Controls.Add(this.groupBoxColor);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.ButtonApply);
			this.Controls.Add(this.comboBoxLayer);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.groupBoxLogFile);
			this.Controls.Add(this.groupBoxColumns);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBoxValues);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StateDiagramDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "~TitleStateDiagram";
			this.Activated += new System.EventHandler(this.StateDiagramDialog_Activated);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.StateDiagramDialog_FormClosed);
			this.Load += new System.EventHandler(this.StateDiagramDialog_Load);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.StateDiagramDialog_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.StateDiagramDialog_DragEnter);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.StateDiagramDialog_DragOver);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.StateDiagramDialog_KeyPress);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.StateDiagramDialog_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StateDiagramDialog_MouseUp);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBoxColumns.ResumeLayout(false);
			this.groupBoxColumns.PerformLayout();
			this.groupBoxLogFile.ResumeLayout(false);
			this.groupBoxLogFile.PerformLayout();
			this.groupBoxFilePath.ResumeLayout(false);
			this.groupBoxFilePath.PerformLayout();
			this.groupBoxColor.ResumeLayout(false);
			this.groupBoxColor.PerformLayout();
			this.groupBoxValues.ResumeLayout(false);
			this.groupBoxYRange.ResumeLayout(false);
			this.groupBoxYRange.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// Shared by all parsing and formatting here. Passing false to CultureInfo ignores the
		/// user's regional overrides, so "." is always the decimal separator.
		/// </summary>
		public static System.Globalization.
		NumberFormatInfo EnglishNumberFormat = new System.Globalization.
			CultureInfo("en-US", false).NumberFormat;
	}
}
