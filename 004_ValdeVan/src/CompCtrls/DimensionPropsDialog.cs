/*
 * Edits the properties of one dimension component of a circuit, found again by its ID in every
 * handler, which closes the dialog when the component is gone. SetupDialog copies the component's
 * attributes and first-layer graphics into the controls. ButtonApply writes them back, reshapes
 * the geometry when an automatic value is typed, and records everything as one undo action.
 * Activated and Apply both call SetupDialog unless keepParent is set. The color control sets
 * keepParent through its activate callback, so the controls are not reloaded while its color
 * dialog is in use.
 */
#pragma warning disable 108
using System.Collections.Generic;
using System.Linq;
using System;
using System.Drawing;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;
using GalriVia;
using LineCtrls;

namespace CompCtrls {
	public class DimensionPropsDialog : Form {
		public long diaID => diaDimensionID;
        /// <summary>
        /// When true, the Activated handler and ButtonApply skip SetupDialog, so what the user has
        /// set in the controls is not overwritten with the component's stored values.
        /// </summary>
        private bool keepParent;
        public void SetKeepParent(bool do_lock) => keepParent = do_lock;
        /// <summary>
        /// Recomputed on every text change and true when either numeric box fails to parse; it
        /// disables Apply and OK.
        /// </summary>
        private bool error = false;
		private long diaDimensionID = 0;
		/// <summary>
		/// Activated by OK and Cancel before this dialog closes.
		/// </summary>
		private Form parentDialog;
		private FTCircuit circ;
		private FTProject prj;
		private InvalidateAllViewsDelegate InvalidateAllViews;
		/// <summary>
		/// Called with this dialog from FormClosed.
		/// </summary>
		private RemoveObjectPropsFormsDelegate RemoveForm_ChildSender;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public System.Windows.Forms.Button buttonHelp;
		public System.Windows.Forms.Button ButtonApply;
		public System.Windows.Forms.Button ButtonCancel;
		public System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.Label labelUnit;
		private System.Windows.Forms.TextBox textBoxDimVal;
		private System.Windows.Forms.CheckBox checkBoxAutomatic;
		private System.Windows.Forms.ComboBox comboBoxUnit;
		private System.Windows.Forms.NumericUpDown numericUpDownDecs;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxDimFactor;
		private System.Windows.Forms.CheckBox checkBoxShowUnit;
		private System.Windows.Forms.ComboBox comboBoxLayer;
		private System.Windows.Forms.Label labelLayer;
		private System.Windows.Forms.Label labelLineStyle;
		private System.Windows.Forms.Label labelLineWidth;
		private LineCtrls.ColorControl colorControlLine;
		private LineCtrls.LineStyleControl lineStyleControl1;
		private LineCtrls.LineWidthComboBox lineWidthComboBox1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkColor;
		
		
		// Constructor
		public DimensionPropsDialog(FTCircuit ref_circ, 
									FTProject project, long id,
									Form ref_parentDialog,
									String unit_str,
									InvalidateAllViewsDelegate iav,
									RemoveObjectPropsFormsDelegate rop ) {
			InitializeComponent();
			SharedResources.TranslateControls(this);
            // The replacement handler cancels the help request's args and runs buttonHelp_Click
            // instead.
            SharedResources.ReplaceHelpButton(this, buttonHelp, ( sender, args ) => {
				args.Cancel = true;
				buttonHelp_Click( sender, new EventArgs() );
			} );

			// Any exception inside this block is swallowed, and the assignments after the failing
			// line are skipped.
			try {
				lineWidthComboBox1.thicknessList = SharedResources.thickness_list();
				this.parentDialog = ref_parentDialog;
			    this.circ = ref_circ;
				this.prj = project;
				this.InvalidateAllViews = iav;
				this.RemoveForm_ChildSender = rop;
				this.diaDimensionID = id;
				// The same length-or-angle test in ButtonApply decides whether a new value scales
				// the drawing or changes the arc's angles.
				if (FTConvert.IsLengthUnit(unit_str)) {
					labelUnit.Text = SharedResources.TransProg("~LabelLength");
					comboBoxUnit.Items.AddRange(FTConvert.GetUnitLengthList());
				} else {
					labelUnit.Text = SharedResources.TransProg("~LabelAngle");
					comboBoxUnit.Items.AddRange(FTConvert.GetAngleUnitList());
				}
			} catch {}
		}

        //this procedure is necessary because of the colorControlLine, the color dialog uses the Activate method of this dialog which sets the dialog up again
        private void DimensionPropsDialog_Load(object sender, EventArgs e) => this.colorControlLine.activateCBK = new ActivateCallBackDelegate(SetKeepParent);

        /// <summary>
        /// Lists layers 1 to 255, so combo index i-1 holds layer i. Empty slots are filled in the
        /// circuit itself. A layer outside 0..255 is shown as 1. Layer 0 passes the check and gives
        /// index -1 (no selection), which ButtonApply turns back into 0.
        /// </summary>
        void PopulateLayerList(FTComponent c) {
			try {
				comboBoxLayer.SuspendLayout();
				comboBoxLayer.Items.Clear();
				for (int i=1; i<256; i++) {
					if (circ.DrawingLayers.Layers[i] == null) circ.DrawingLayers.Layers[i] = new FTCircuit.DrawingLayer();
					string desc = circ.DrawingLayers.Layers[i].description != null ? circ.DrawingLayers.Layers[i].description : "";
					comboBoxLayer.Items.Add(i.ToString() + " " + desc);
				}
				int layer = c.GraphProps.layer;
				if (layer<0 || layer>255) layer = 1;
				comboBoxLayer.SelectedIndex = layer-1;
				comboBoxLayer.ResumeLayout();
			} catch {}
		}
		// SetupDialog
		public void SetupDialog() {
			FTComponent c = circ.FindComponent(diaDimensionID);
			if (c == null)
			{
				Close();
				return;
			}
            // Paired with circ.EndDialogRoutine at the end; the early return above leaves before
            // either call.
            circ.SetInDialogRoutine(false);
            this.SuspendLayout();
			PopulateLayerList(c);

			try {
				colorControlLine.color = c.GraphProps.color;
                // A transparent color means no override: the check box is cleared and the disabled
                // control shows black.
                if (FTCompare.IsEqualColors(c.GraphProps.color, Color.Transparent)) {
					colorControlLine.color = Color.Black;
					colorControlLine.Enabled = false;
					checkColor.Checked = false;
				} else {
                    checkColor.Checked = true;
				}
				// Style and thickness are read from the first primitive only, while ButtonApply
				// writes them to all primitives.
				FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] x = c.GraphProps.Layers[0].prims;
				if (x != null && x.Length > 0) {
					lineStyleControl1.style = x[0].style;
					lineWidthComboBox1.thickness = x[0].thickness;
				}
			}
			catch {}
			
			try {
				string attr_unit_str = c.GetAttributeValue("~DimensionUnit");
				// The match ignores case. If no item matches, the earlier selection stays.
				foreach ( string item in this.comboBoxUnit.Items) {
					if (String.Compare(item, attr_unit_str, true) == 0) {
						this.comboBoxUnit.SelectedItem = item;
					}
				}
				
				string valueString = c.GetAttributeValue("~DimensionValue");
				// Automatic is checked when no ~DimensionValue attribute exists. If that changes
				// the check state, checkBox1_CheckedChanged fires and rewrites this text box.
				textBoxDimVal.Text = c.GetDimension(false, attr_unit_str).ToString();
				this.checkBoxAutomatic.Checked = valueString == null;
				

				string attr_decs_str = c.GetAttributeValue("~DimensionDecimals");
				try {
					// A missing or non-numeric attribute fails the parse and gives 0. So does a
					// value above the control's maximum of 10, because setting it throws: "12"
					// becomes 0.
					uint decs = uint.Parse(attr_decs_str);
					this.numericUpDownDecs.Value = (decimal) (decs);
				} catch {
					this.numericUpDownDecs.Value = 0;
				}

				string scale_str = c.GetAttributeValue("~DimensionScale");
				// A missing scale attribute leaves the previous factor text.
				if (scale_str != null) this.textBoxDimFactor.Text = scale_str;
				
				// Only the presence of ~ShowUnit counts, not its value.
				this.checkBoxShowUnit.Checked = c.GetAttributeValue("~ShowUnit") != null;
			}
			catch {}
			
			this.ResumeLayout(false);
			this.PerformLayout();
			circ.EndDialogRoutine();
		}
		
		/// <summary>
		/// Wired to the unit combo's SelectedIndexChanged. In automatic mode it shows the measured
		/// value in the newly chosen unit.
		/// </summary>
		private void checkBoxAutomatic_CheckedChanged(object sender, EventArgs e) {
			try {
				if (checkBoxAutomatic.Checked) {
					FTComponent comp = circ.FindComponent(diaDimensionID);
					if ( comp == null) {
						Close();
						return;
					}
					String unit_str = ((String)this.comboBoxUnit.SelectedItem);
					textBoxDimVal.Text = comp.GetDimension(checkBoxAutomatic.Checked, unit_str).ToString();
				}
			} catch {}
		}

		// OK_Button
		private void OK_Button_Click(object sender, System.EventArgs e) {
			// Apply runs first, so OK keeps the changes; then focus goes back to the parent
			// dialog.
			ButtonApply_Click(sender, e);
			parentDialog.Activate();
			Close();
		}

		// Cancel_Button
		private void Cancel_Button_Click(object sender, System.EventArgs e) {
			parentDialog.Activate();
			Close();
		}

		

		
		
		// ButtonApply
		private void ButtonApply_Click(object sender, System.EventArgs e) {
			FTComponent comp = circ.FindComponent(diaDimensionID);
			if (comp == null) {
				Close();
				return;
			}
			circ.SetInDialogRoutine(false);
			// Marks the circuit as changed before the undo snapshot below.
			circ.SetChangedFlag();
    		// The state before the edits is kept here; DoInsertAction after them records all edits
    		// below as one undo step.
    		circ.PrepareUndo();
			comp.changed = true;
			
			
			// In automatic mode the stored value is dropped. If the typed value differs from the
			// measured one by more than 1e-8, the geometry is changed so that the measurement
			// follows. If either number fails to parse, nothing is reshaped, but the attributes
			// below are still written.
			if (this.checkBoxAutomatic.Checked) {
				try {
				
					comp.RemoveAttribute("~DimensionValue");

					// Commas become dots before parsing with SharedResources.culture_info.
					string valueString = textBoxDimVal.Text.Replace(',', '.');
					string factorString = textBoxDimFactor.Text.Replace(',', '.');
					double newValue, factor;
					if (double.TryParse(valueString, NumberStyles.Float, SharedResources.culture_info, out newValue) &&
						double.TryParse(factorString, NumberStyles.Float, SharedResources.culture_info, out factor)) {

						String unit_str = ((String)this.comboBoxUnit.SelectedItem);
						double oldValue = comp.GetDimension(true, unit_str);

						if (Math.Abs(oldValue - newValue) > 1e-8) {
							// change size.
							if (FTConvert.IsLengthUnit(unit_str)) {
								// The typed value is multiplied by the factor before the ratio is
								// taken. Old 10, typed 20, factor 1 doubles _f247_ and _f248_;
								// with factor 2 they grow fourfold.
								newValue *= factor;
								comp.GraphProps._f247_ *= newValue / oldValue;
								comp.GraphProps._f248_ *= newValue / oldValue;
							} else {
								// The last primitive is treated as the arc. items[0] and items[1]
								// are rotated only when they are lines.
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] items = comp.GraphProps.Layers[0].prims;
								if (items.Length > 0) {
									int arcIdx = items.Length-1;

									//remember extent
									RectangleD oldExtent = comp.GraphProps.GetRealExtent();

									// Get arc corners before changing angles
									PointD origin = new PointD(items[arcIdx].x1, items[arcIdx].y1);
									PointD oldStartCorner = items[arcIdx].GetRayPoint(items[arcIdx].start, 1.0, 1.0, false);
									PointD oldEndCorner = items[arcIdx].GetRayPoint(items[arcIdx].end, 1.0, 1.0, false);
									oldStartCorner.Offset(origin);
									oldEndCorner.Offset(origin);

									// Change the arc angles
									double centerAngle;
									// The arc keeps its middle angle and takes the new span.
									// Wrapped case: start 350, end 10 gives centre (10+360+350)/2
									// = 360, and a new value of 40 gives 340..380. Plain case:
									// 30..90 with 90 gives 15..105.
									if (items[arcIdx].end < items[arcIdx].start) {
										centerAngle = (items[arcIdx].end + 360 + items[arcIdx].start) / 2;
										items[arcIdx].start = centerAngle - newValue/2;
										items[arcIdx].end = centerAngle + newValue/2;
									} else {
										centerAngle = (items[arcIdx].end + items[arcIdx].start) / 2;
										items[arcIdx].start = centerAngle - newValue/2;
										items[arcIdx].end = centerAngle + newValue/2;
									}

									// Get new arc corners
									PointD newStartCorner = items[arcIdx].GetRayPoint(items[arcIdx].start, 1.0, 1.0, false);
									PointD newEndCorner = items[arcIdx].GetRayPoint(items[arcIdx].end, 1.0, 1.0, false);
									newStartCorner.Offset(origin);
									newEndCorner.Offset(origin);

									// Rotate extension lines.
									// Depending on the position relative to the old arc corner, the direction of the rotation is flipped.
									// All elements are rotated about the arc's origin.
									if (items.Length > 1 && items[0]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line) {
										PointD origin2 = new PointD(items[0].x1, items[0].y1);
										PointD end2 = new PointD(items[0].x2, items[0].y2);
										double factor2 = IsLeftOf(end2, oldEndCorner) ? -1.0 : 1.0;
										origin2.RotateAt(origin, (0.0 - (newValue - oldValue) / 2) * factor2);
										end2.RotateAt(origin, (0.0 - (newValue - oldValue) / 2) * factor2 );
										items[0].x1 = origin2.X;
										items[0].y1 = origin2.Y;
										items[0].x2 = end2.X;
										items[0].y2 = end2.Y;
									}
									if (items.Length > 2 && items[1]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line) {
										PointD origin2 = new PointD(items[1].x1, items[1].y1);
										PointD end2 = new PointD(items[1].x2, items[1].y2);
										double factor2 = IsLeftOf(end2, oldStartCorner) ? -1.0 : 1.0;
										origin2.RotateAt(origin, (    1.0 * (newValue - oldValue) / 2) * factor2);
										end2.RotateAt(origin, (    1.0 * (newValue - oldValue) / 2) * factor2 );
										items[1].x1 = origin2.X;
										items[1].y1 = origin2.Y;
										items[1].x2 = end2.X;
										items[1].y2 = end2.Y;
									}

									// apply same centring on new extent, keeping it centered where it starts now.
									RectangleD newExtent = comp.GraphProps.GetRealExtent();
									// Moves the primitives so that the new extent's centre lands
									// on the old one. The X term is new minus old, while the Y
									// term is old minus new.
									comp.GraphProps.OffsetPrimitives( newExtent.Center.X - oldExtent.Center.X,
                                                                      oldExtent.Center.Y - newExtent.Center.Y, false );
                                    //ensure that with regard to GetRealExtent and GetBoundingRectangle in FTComponent that comp.GraphProps.extent = PdGraph extent
                                    //We do this on purpose since the way how DrawArrow computes the rotation about the x axis does not
                                    //take arrows on the ends of lines into account which effects the bounding box
                                    //A bounding box may change just because of that the component or project gets stored in .xml or .json format
                                    //but the appareance on the canvas does not change. This adjustment was added to not bother the end user.
                                    comp.GraphProps.extent = newExtent.Extent;
									// Ratio of the old to the new chord between the arc's corner
									// points, clamped to 0.25..4. A chord shrinking to a third
									// gives 3; shrinking to a tenth gives 10, clamped to 4. Both
									// scale fields are multiplied by it.
									double zoomCompensation = FTCompare.Distance(oldStartCorner, oldEndCorner) /
																FTCompare.Distance(newStartCorner, newEndCorner);
									zoomCompensation = Math.Min(  4.0, zoomCompensation);
									zoomCompensation = Math.Max( 0.25, zoomCompensation);
									comp.GraphProps._f247_ *= zoomCompensation;
									comp.GraphProps._f248_ *= zoomCompensation;
								}
							}
							// Runs after either the length or the angle reshaping.
							comp.ResizeDimension();
						}
					}
				}
				catch {}
			}
			else {
				// Manual mode stores the text exactly as typed, without the comma replacement.
				comp.SetAttribute("~DimensionValue", textBoxDimVal.Text, "");
			}
			
			// These attributes are written in both modes and are read back by SetupDialog.
			comp.SetAttribute("~DimensionUnit", (string)this.comboBoxUnit.SelectedItem, "");
			comp.SetAttribute("~DimensionDecimals", this.numericUpDownDecs.Value.ToString(), "");
			comp.SetAttribute("~DimensionScale", this.textBoxDimFactor.Text, "");
			if (!this.checkBoxShowUnit.Checked) comp.RemoveAttribute("~ShowUnit");
			else comp.SetAttribute("~ShowUnit", "true", "");
			
			if (this.prj != null) {
				this.prj.SetChangedFlag(this.circ);
			}
			
			// Inverse of the index mapping in PopulateLayerList.
			int layer = comboBoxLayer.SelectedIndex + 1;
			comp.GraphProps.layer = layer;

			try {
				// Unchecked stores Transparent, which SetupDialog reads back as an unchecked
				// override.
				if (this.checkColor.Checked)
					comp.GraphProps.color = this.colorControlLine.color;
				else
					comp.GraphProps.color = Color.Transparent;
				FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] items = comp.GraphProps.Layers[0].prims;
				if (items != null && items.Length > 0) {
					// Every primitive gets the chosen style and thickness, not just the first.
					for (int i=0; i<items.Length; i++) {
						items[i].style = this.lineStyleControl1.style;
						items[i].thickness = this.lineWidthComboBox1.thickness;
					}
				}
			}
			catch {}
			
			// A text component named by the attribute but no longer in the circuit counts as
			// missing. A new one from GetDimensionValueTextComponent is then added to the circuit.
			FTComponent valString = comp.GetAttributeTextComponent("~DimensionValueString");
			if (valString!=null && this.circ.FindComponent(valString.ID) == null) valString = null;
			if (valString == null) {
				valString = comp.GetDimensionValueTextComponent();
				if (valString!=null) this.circ.Components.Add(valString);
			}
			
			// Closes the undo step opened by PrepareUndo, so every edit above becomes one action.
			this.circ.DoInsertAction("~ActionEditDimensionProperties", true, false, -1L, false, false);

			circ.EndDialogRoutine();
			FTCircuit.UpdateTextLinks(circ, prj, circ._f132f_);
			// Reloads the controls from the component, so they show what was actually stored.
			if (!this.keepParent) SetupDialog();
		}

		
		
		/// <summary>Whether point a lies left of point b (a smaller x).</summary>
		private static bool IsLeftOf(PointD a, PointD b) {
			return a.X < b.X;
		}

		// ButtonHelp
		private void buttonHelp_Click(object sender, EventArgs e) {
			SharedResources.OpenHelp(this, "dialog-dimension-props");
		}
		//FormClosed
		//Called just before the form's Closed event.
		private void DimensionPropsDialog_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
			// Unregisters this dialog through the delegate passed to the constructor.
			RemoveForm_ChildSender(this);
		}

		// Activated
		private void DimensionPropsDialog_Activated(object sender, System.EventArgs e) {
			try {
				FTComponent comp = circ.FindComponent(diaDimensionID);
				// An invisible component closes the dialog, just like a deleted one.
				if (comp == null || !comp.GraphProps.visible) {
					Close();
					return;
				}
				if (!keepParent) SetupDialog();


				// Leaves only this dimension selected, then redraws every view.
				circ.DeselectAll();
				comp.SelectObject();

				InvalidateAllViews(circ, true);
			}
			catch {}
		}
		

		// InvalidateString
		private void InvalidateString(object sender) {
			// Empty text counts as valid. A parse failure turns the box red and sets error, but
			// this method never clears error, so _TextChanged resets it first.
			TextBox tb = (TextBox) sender;
			try {
				if (tb.Text.Length >= 1) {
					double.Parse(tb.Text.Replace(',', '.'), SharedResources.culture_info);
				}
				tb.ForeColor = Control.DefaultForeColor;
			} catch {
				tb.ForeColor = Color.Red;
				error = true;
			}
		}

		// _TextChanged
		private void _TextChanged(object sender, System.EventArgs e) {
			// Both boxes are checked on every change, so one valid box cannot re-enable the
			// buttons while the other is invalid.
			error = false;
			InvalidateString(textBoxDimVal);
			InvalidateString(textBoxDimFactor);
			ButtonApply.Enabled = ButtonOK.Enabled = !error;
		}

		// checkBoxAutomatic_CheckedChanged
		private void checkBox1_CheckedChanged(object sender, EventArgs e) {
			// Wired to checkBoxAutomatic. It shows GetDimension for the new check state in the
			// chosen unit.
			FTComponent comp = this.circ.FindComponent(diaDimensionID);
			if (comp == null || !comp.GraphProps.visible) {
				Close();
				return;
			}
			
			String unit_str = ((String)this.comboBoxUnit.SelectedItem);
			double val = comp.GetDimension(checkBoxAutomatic.Checked, unit_str);
			textBoxDimVal.Text = val.ToString();
		}

		private void checkColor_CheckedChanged(object sender, EventArgs e) {
			// The color control is enabled only when the override box is fully checked.
			if (checkColor.CheckState == CheckState.Checked) {
				colorControlLine.Enabled = true;
			} else {
				colorControlLine.Enabled = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(DimensionPropsDialog));
			this.buttonHelp = new System.Windows.Forms.Button();
			this.ButtonApply = new System.Windows.Forms.Button();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.labelUnit = new System.Windows.Forms.Label();
			this.textBoxDimVal = new System.Windows.Forms.TextBox();
			this.checkBoxAutomatic = new System.Windows.Forms.CheckBox();
			this.comboBoxUnit = new System.Windows.Forms.ComboBox();
			this.numericUpDownDecs = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxDimFactor = new System.Windows.Forms.TextBox();
			this.checkBoxShowUnit = new System.Windows.Forms.CheckBox();
			this.comboBoxLayer = new System.Windows.Forms.ComboBox();
			this.labelLayer = new System.Windows.Forms.Label();
			this.labelLineStyle = new System.Windows.Forms.Label();
			this.labelLineWidth = new System.Windows.Forms.Label();
			this.colorControlLine = new LineCtrls.ColorControl();
			this.lineStyleControl1 = new LineCtrls.LineStyleControl();
			this.lineWidthComboBox1 = new LineCtrls.LineWidthComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkColor = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecs)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonHelp.Location = new System.Drawing.Point(297, 277);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 15;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// ButtonApply
			// 
			this.ButtonApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonApply.Location = new System.Drawing.Point(201, 277);
			this.ButtonApply.Name = "ButtonApply";
			this.ButtonApply.Size = new System.Drawing.Size(90, 23);
			this.ButtonApply.TabIndex = 14;
			this.ButtonApply.Text = "~ButtonApply";
			this.ButtonApply.UseVisualStyleBackColor = true;
			this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(120, 277);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.ButtonCancel.TabIndex = 13;
			this.ButtonCancel.Text = "~ButtonCancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			this.ButtonCancel.Click += new System.EventHandler(this.Cancel_Button_Click);
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(39, 277);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 12;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.OK_Button_Click);
			// 
			// labelUnit
			// 
			this.labelUnit.AutoSize = true;
			this.labelUnit.Location = new System.Drawing.Point(8, 67);
			this.labelUnit.Name = "labelUnit";
			this.labelUnit.Size = new System.Drawing.Size(133, 13);
			this.labelUnit.TabIndex = 3;
			this.labelUnit.Text = "~LabelLength~LabelAngle";
			// 
			// textBoxDimVal
			// 
			this.textBoxDimVal.Location = new System.Drawing.Point(119, 64);
			this.textBoxDimVal.Name = "textBoxDimVal";
			this.textBoxDimVal.Size = new System.Drawing.Size(143, 20);
			this.textBoxDimVal.TabIndex = 4;
			this.textBoxDimVal.TextChanged += new System.EventHandler(this._TextChanged);
			// 
			// checkBoxAutomatic
			// 
			this.checkBoxAutomatic.AutoSize = true;
			this.checkBoxAutomatic.Location = new System.Drawing.Point(120, 41);
			this.checkBoxAutomatic.Name = "checkBoxAutomatic";
			this.checkBoxAutomatic.Size = new System.Drawing.Size(149, 17);
			this.checkBoxAutomatic.TabIndex = 2;
			this.checkBoxAutomatic.Text = "~OptionAutoDimensioning";
			this.checkBoxAutomatic.UseVisualStyleBackColor = true;
			this.checkBoxAutomatic.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// comboBoxUnit
			// 
			this.comboBoxUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUnit.FormattingEnabled = true;
			this.comboBoxUnit.Location = new System.Drawing.Point(269, 64);
			this.comboBoxUnit.Name = "comboBoxUnit";
			this.comboBoxUnit.Size = new System.Drawing.Size(100, 21);
			this.comboBoxUnit.TabIndex = 5;
			this.comboBoxUnit.SelectedIndexChanged += new System.EventHandler(this.checkBoxAutomatic_CheckedChanged);
			// 
			// numericUpDownDecs
			// 
			this.numericUpDownDecs.Location = new System.Drawing.Point(119, 90);
			this.numericUpDownDecs.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
			this.numericUpDownDecs.Name = "numericUpDownDecs";
			this.numericUpDownDecs.Size = new System.Drawing.Size(64, 20);
			this.numericUpDownDecs.TabIndex = 7;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 92);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(131, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "~LabelNumberOfDecimals";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 119);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(119, 13);
			this.label3.TabIndex = 9;
			this.label3.Text = "~LabelDimensionFactor";
			// 
			// textBoxDimFactor
			// 
			this.textBoxDimFactor.Location = new System.Drawing.Point(119, 116);
			this.textBoxDimFactor.Name = "textBoxDimFactor";
			this.textBoxDimFactor.Size = new System.Drawing.Size(144, 20);
			this.textBoxDimFactor.TabIndex = 10;
			this.textBoxDimFactor.TextChanged += new System.EventHandler(this._TextChanged);
			// 
			// checkBoxShowUnit
			// 
			this.checkBoxShowUnit.AutoSize = true;
			this.checkBoxShowUnit.Location = new System.Drawing.Point(258, 91);
			this.checkBoxShowUnit.Name = "checkBoxShowUnit";
			this.checkBoxShowUnit.Size = new System.Drawing.Size(117, 17);
			this.checkBoxShowUnit.TabIndex = 8;
			this.checkBoxShowUnit.Text = "~OptionDisplayUnit";
			this.checkBoxShowUnit.UseVisualStyleBackColor = true;
			// 
			// comboBoxLayer
			// 
			this.comboBoxLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLayer.FormattingEnabled = true;
			this.comboBoxLayer.Location = new System.Drawing.Point(120, 12);
			this.comboBoxLayer.Name = "comboBoxLayer";
			this.comboBoxLayer.Size = new System.Drawing.Size(249, 21);
			this.comboBoxLayer.TabIndex = 1;
			// 
			// labelLayer
			// 
			this.labelLayer.AutoSize = true;
			this.labelLayer.Location = new System.Drawing.Point(40, 15);
			this.labelLayer.Name = "labelLayer";
			this.labelLayer.Size = new System.Drawing.Size(66, 13);
			this.labelLayer.TabIndex = 0;
			this.labelLayer.Text = "~LabelLayer";
			// 
			// labelLineStyle
			// 
			this.labelLineStyle.AutoSize = true;
			this.labelLineStyle.Location = new System.Drawing.Point(46, 48);
			this.labelLineStyle.Name = "labelLineStyle";
			this.labelLineStyle.Size = new System.Drawing.Size(83, 13);
			this.labelLineStyle.TabIndex = 2;
			this.labelLineStyle.Text = "~LabelLineStyle";
			// 
			// labelLineWidth
			// 
			this.labelLineWidth.AutoSize = true;
			this.labelLineWidth.Location = new System.Drawing.Point(46, 75);
			this.labelLineWidth.Name = "labelLineWidth";
			this.labelLineWidth.Size = new System.Drawing.Size(88, 13);
			this.labelLineWidth.TabIndex = 4;
			this.labelLineWidth.Text = "~LabelLineWidth";
			// 
			// colorControlLine
			// 
			this.colorControlLine.color = System.Drawing.Color.Black;
			this.colorControlLine.Location = new System.Drawing.Point(162, 19);
			this.colorControlLine.Name = "colorControlLine";
			this.colorControlLine.Size = new System.Drawing.Size(128, 21);
			this.colorControlLine.TabIndex = 1;
			// 
			// lineStyleControl1
			// 
			this.lineStyleControl1.Location = new System.Drawing.Point(162, 46);
			this.lineStyleControl1.Name = "lineStyleControl1";
			this.lineStyleControl1.Size = new System.Drawing.Size(128, 21);
			this.lineStyleControl1.style = GalriVia.LineStyle.STY_STDLINE;
			this.lineStyleControl1.TabIndex = 3;
			// 
			// lineWidthComboBox1
			// 
			this.lineWidthComboBox1.Location = new System.Drawing.Point(162, 73);
			this.lineWidthComboBox1.Name = "lineWidthComboBox1";
			this.lineWidthComboBox1.Size = new System.Drawing.Size(128, 21);
			this.lineWidthComboBox1.TabIndex = 5;
			this.lineWidthComboBox1.thickness = 0d;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkColor);
			this.groupBox1.Controls.Add(this.lineWidthComboBox1);
			this.groupBox1.Controls.Add(this.labelLineStyle);
			this.groupBox1.Controls.Add(this.lineStyleControl1);
			this.groupBox1.Controls.Add(this.labelLineWidth);
			this.groupBox1.Controls.Add(this.colorControlLine);
			this.groupBox1.Location = new System.Drawing.Point(12, 142);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(360, 114);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "~TabDrawingProperties";
			// 
			// checkColor
			// 
			this.checkColor.AutoSize = true;
			this.checkColor.Location = new System.Drawing.Point(31, 21);
			this.checkColor.Name = "checkColor";
			this.checkColor.Size = new System.Drawing.Size(111, 17);
			this.checkColor.TabIndex = 0;
			this.checkColor.Text = "~DoOverrideColor";
			this.checkColor.UseVisualStyleBackColor = true;
			this.checkColor.CheckedChanged += new System.EventHandler(this.checkColor_CheckedChanged);
			// 
			// DimensionPropsDialog
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(384, 312);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.comboBoxLayer);
			this.Controls.Add(this.labelLayer);
			this.Controls.Add(this.checkBoxShowUnit);
			this.Controls.Add(this.textBoxDimFactor);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.numericUpDownDecs);
			this.Controls.Add(this.comboBoxUnit);
			this.Controls.Add(this.checkBoxAutomatic);
			this.Controls.Add(this.textBoxDimVal);
			this.Controls.Add(this.labelUnit);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.ButtonApply);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.label2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DimensionPropsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "~TitleDimension";
			this.Activated += new System.EventHandler(this.DimensionPropsDialog_Activated);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DimensionPropsDialog_FormClosed);
			this.Load += new System.EventHandler(this.DimensionPropsDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecs)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
