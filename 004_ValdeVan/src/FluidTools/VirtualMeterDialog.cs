/*
 * Edits the measuring settings and probe connections of one virtual meter component in a circuit.
 * In standard dialog mode the constructor clones the component into comp_copy, the control
 * handlers edit that copy through GetComponent, and ButtonApply_Click writes the copied settings
 * back onto the live component, clearing probe connectors that no longer fit and asking for one
 * probe to be placed again. In tool-window mode no copy is made, so GetComponent returns the live
 * component and every handler edits it directly, while Apply does nothing. The probe set and
 * delete buttons always look up the live component by id and hand it to the callback supplied by
 * the caller. The dialog adds itself to mainFrame.minorForms on creation and removes itself when
 * closed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using GalriVia;
using PluginFramework;
using MPGUI;
using FTGUI.VectorRoundingComparer;
using FTGUI;
using FTDraw.DialogForms;
using FTDraw._c10e_;
using static GalriVia.FTComponent;
using FluidDrawP7;

namespace FluidTools {
    public class VirtualMeterDialog : Form {
	    // Variables
	    private MainFrame mainFrame;			// Link to the main window
			/// <summary>
			/// Looked up again with circ.FindComponent on each use, so a deleted component is
			/// detected and the dialog closes itself.
			/// </summary>
			private Int64 componentId;		// Number of component to be changed

        /// <summary>
        /// Working clone edited by the controls in standard mode; it stays null in tool-window mode
        /// or when the component was not found, and GetComponent then falls back to the live
        /// component.
        /// </summary>
        private FTComponent comp_copy;
        private FTCircuit circ;
        private Point dialogLocation;
        private bool isToolWindow = true;
        /// <summary>
        /// Callback that performs the probe actions: indices 1 to 3 place a probe, -1 to -3 remove
        /// one, and Deactivate calls it with (null, 0) and treats a result below 1 as permission to
        /// start placing a probe.
        /// </summary>
        private SetVirtualMeterProbeCallBackDelegate setProbeCallBack;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBoxUnit;
        private System.Windows.Forms.CheckBox checkBoxUnit;
        private System.Windows.Forms.ComboBox comboBoxMeasurementMode;
        private System.Windows.Forms.CheckBox checkBoxDisplay;
        private System.Windows.Forms.Button buttonProbe1;
        private System.Windows.Forms.GroupBox groupBoxProbes;
        private System.Windows.Forms.Button buttonProbe3;
        private System.Windows.Forms.Button buttonProbe2;
        private System.Windows.Forms.CheckBox checkBoxVariable;
        private System.Windows.Forms.TextBox textBoxInterval;
        private System.Windows.Forms.ComboBox comboBoxIntervalUnit;
        public System.Windows.Forms.Button buttonHelp;
        public System.Windows.Forms.Button ButtonApply;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button buttonDeleteProbe1;
        private System.Windows.Forms.Button buttonDeleteProbe3;
        private System.Windows.Forms.Button buttonDeleteProbe2;
        private System.Windows.Forms.RadioButton radioButtonFluidics;
        private System.Windows.Forms.RadioButton radioButtonElectric;
        private System.Windows.Forms.Label labelInterval;
        private System.Windows.Forms.Button buttonReverseDirection;


        public long ComponentId {
            get { return componentId; }
        }
        /// <summary>
        /// Stores the references, then lays the form out either as a compact tool window or as a
        /// fixed modal-style dialog; the working copy is only created in the dialog case.
        /// </summary>
        public VirtualMeterDialog(MainFrame parent_wnd, FTCircuit ref_circ, Int64 id, Point location, bool tool_window,
            SetVirtualMeterProbeCallBackDelegate callBack ) {

            InitializeComponent();
            //Register the dialog
            mainFrame = parent_wnd;
			// Registered here and removed again in VirtualMeterDialog_FormClosed.
			mainFrame.minorForms.Add((Form) this);

            componentId = id;
            circ = ref_circ;
            dialogLocation = location;
            isToolWindow = tool_window;
            setProbeCallBack = callBack;

            // Tool-window mode hides OK, Cancel, Apply and Help because changes go straight to the
            // live component.
            if (isToolWindow) {
				//layout if dialog the tool window
				this.ButtonOK.Visible = this.ButtonCancel.Visible 
                    = this.ButtonApply.Visible = buttonHelp.Visible = false;

				//In that case, the dialog is moved to the very bottom.
				//Remove the bottom space corresponding to the OK Button.
				int height = this.Height;

	            // Height given back by the hidden button row: the OK button height plus its top
	            // and bottom margins plus the probe group's vertical margins.
	            int rejost = this.ButtonOK.Height 
                    + this.ButtonOK.Margin.Top 
                    + this.ButtonOK.Margin.Bottom 
                    + this.groupBoxProbes.Margin.Top 
                    + this.groupBoxProbes.Margin.Bottom;

				this.Height = height - rejost;
			} else {
				//layout if standard dialog
				this.FormBorderStyle = FormBorderStyle.FixedDialog;
				this.MinimizeBox = false;
				this.MaximizeBox = false;
				// Taskbar entry and icon are only hidden when SharedResources.ModelessDialogs is
				// off.
				if (!SharedResources.ModelessDialogs) {
					this.ShowInTaskbar = false;
					this.ShowIcon = false;
				}

			//add help button on left side	
			SharedResources.ReplaceHelpButton(this, this.buttonHelp, new CancelEventHandler(this.buttonHelp_Click));

                // comp_copy is still null at this point, so GetComponent returns the live
                // component, and the deep clone becomes the copy that later handlers edit.
                var comp = GetComponent();
				if (comp != null)
				{
					comp_copy = comp.Clone(true, true, true);
				}
            }
        }

        private void VirtualMeterDialog_Load(object sender, EventArgs e) {
        }

        /// <summary>
        /// Rebuilds the measuring-mode list for the chosen system, clears probes whose domain does
        /// not match, copies the component's display flags into the check boxes and selects the
        /// component's current measuring kind.
        /// </summary>
        private void UpdateDialog(FTComponent c) {
			this.comboBoxMeasurementMode.Items.Clear();
			// Electric systems get sixteen measuring kinds and show the third probe buttons.
			if (this.radioButtonElectric.Checked) {
				this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.CurrentVoltage));
				this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.RMSVoltageWithDC));
				this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.RMSVoltageWithoutDC));
				this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.AverageVoltage));
				this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.CurrentCurrent));
				this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.RMSCurrentWithDC));
				this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.RMSCurrentWithoutDC));
				this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.AverageCurrent));
				this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.linesEffectivePower));
				this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.linesApparentPower));
				this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.linesReactivePower));
				this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.linesPowerFactor));
                this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.EffectivePower));
				this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.ApparentPower));
				this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.ReactivePower));
				this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.PowerFactor));

				//All three probes may be used for electric systems
				this.buttonProbe3.Visible = buttonDeleteProbe3.Visible = true;

			}
			// The fluidic list depends on the component's current kind: if it is already
			// RelativePressure, HydraulicFlow or HydraulicVolume the hydraulic kinds are offered,
			// otherwise the pneumatic ones.
			if (this.radioButtonFluidics.Checked) {
				//Configure dialog for pneumatic values
                bool applyForHydraulicFlow =
                   (c._e16f_.MeasuringKind == FTComponent.MeasuringChannelInfo.MeasuringChannel.RelativePressure) ||
                   (c._e16f_.MeasuringKind == FTComponent.MeasuringChannelInfo.MeasuringChannel.HydraulicFlow) ||
                   (c._e16f_.MeasuringKind == FTComponent.MeasuringChannelInfo.MeasuringChannel.HydraulicVolume);

                if (!applyForHydraulicFlow) {
                    this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.AbsolutePressure));
                    this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.PressureDifference));
                    this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.PneumaticMassFlow));
                    this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.PneumaticMass));
                    // Both fluidic branches hide the third probe and its delete button.
                    this.buttonProbe3.Visible = buttonDeleteProbe3.Visible = false;
                } else {
                    //Hydraulics
                    this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.RelativePressure));
                    this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.PressureDifference));
                    this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.HydraulicFlow));
                    this.comboBoxMeasurementMode.Items.Add(new MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel.HydraulicVolume));
                    //The third probe is not necessary for hydraulics
                    this.buttonProbe3.Visible = buttonDeleteProbe3.Visible = false;
                }
            }

            SharedResources.TranslateControls(this);

			//Reset connections if type of system does not match connections
            if (this.radioButtonElectric.Checked && c._e16f_.HasConnectorOfDomain(circ, FTObject.SymbolType._e1a9_)) {
                // Probes are cleared when the chosen system, electric or fluidic, does not match
                // the connections that HasConnectorOfDomain reports.
                c._e16f_.ConnectorIDs[0] = c._e16f_.ConnectorIDs[1] = c._e16f_.ConnectorIDs[2] = 0;
            }
            // Mirror of the rule above: choosing fluidics clears all three connector ids when an
            // electric connector is reported.
            if (this.radioButtonFluidics.Checked && c._e16f_.HasConnectorOfDomain(circ, FTObject.SymbolType.Electric)) {
                c._e16f_.ConnectorIDs[0] = c._e16f_.ConnectorIDs[1] = c._e16f_.ConnectorIDs[2] = 0;
            }

            // Setting these check boxes raises their CheckedChanged handlers, which write the same
            // values back to the component.
            this.checkBoxUnit.Checked = c._e16f_.ShowUnit;
            this.checkBoxDisplay.Checked = c._e16f_.ShowValue;
            this.checkBoxVariable.Checked = c._e16f_._f3a33_;

            // Selects the item whose type equals the component's kind; with no break, the last
            // match wins. Example: a component measuring HydraulicFlow with fluidics chosen gets
            // the hydraulic list, and index 2 is selected.
            int m = 0;
            foreach (MeasuringTypeItem o in this.comboBoxMeasurementMode.Items) {
                if (c._e16f_.MeasuringKind == o.type) {
                    this.comboBoxMeasurementMode.SelectedIndex = m;
                }
                m++;
            }

            // When the component's kind is not in the rebuilt list, the first entry is shown.
            if (this.comboBoxMeasurementMode.SelectedIndex < 0) {
                this.comboBoxMeasurementMode.SelectedIndex = 0;
            }
        }

		/// <summary>
		/// Returns the working copy when one exists, otherwise the live component from the circuit,
		/// which may be null if it has been removed.
		/// </summary>
		private FTComponent GetComponent() {
			if (this.comp_copy != null) {
                return this.comp_copy;
			}
            return this.circ.FindComponent(this.ComponentId);
		}

        private void comboBoxMeasurementMode_SelectedIndexChanged(object sender, EventArgs e) {
            
        }

        /// <summary>
        /// Only in tool-window mode: when fewer connectors are connected than _f3a39_ and the
        /// callback reports nothing in progress, placement starts for the first empty probe slot.
        /// Example: ConnectorIDs [5, 0, 0] starts placing probe 2.
        /// </summary>
        private void VirtualMeterDialog_Deactivate(object sender, EventArgs e) {
			if (this.isToolWindow) {
				FTComponent a = this.GetComponent();
				if (a != null && a._e16f_.ConnectedCount < a._e16f_._f3a39_) {
                    //Try to set probe if it is not me set yet, but another probe will not be set
                    if (setProbeCallBack(null, 0) < 1) {
                        if (a._e16f_.ConnectorIDs[0] == 0) {
                            setProbeCallBack(a, 1);
                        } else if (a._e16f_.ConnectorIDs[1] == 0) {
                            setProbeCallBack(a, 2);
                        } else if (a._e16f_.ConnectorIDs[2] == 0) {
                            setProbeCallBack(a, 3);
                        }
                    }
				}
			}
        }

        /// <summary>
        /// Like the other edit handlers, closes the dialog when the component no longer exists and
        /// ignores any exception.
        /// </summary>
        private void comboBoxUnit_SelectedIndexChanged(object sender, EventArgs e) {
			try {
				FTComponent a = this.GetComponent();
				if (a == null) {
					Close();
					return;
				}
                // Stores the displayed unit text on the measuring parameter of the edited
                // component.
                a._e16f_.param.unit.SetUnit(this.comboBoxUnit.Text);
            } catch { }
        }

        private void checkBoxUnit_CheckedChanged(object sender, EventArgs e) {
			try {
				FTComponent a = this.GetComponent();
				if (a == null) {
					Close();
					return;
				}
                a._e16f_.ShowUnit = this.checkBoxUnit.Checked;
            } catch { }
        }

        private void checkBoxDisplay_CheckedChanged(object sender, EventArgs e) {
			try {
				FTComponent a = this.GetComponent();
				if (a == null) {
					Close();
					return;
				}
                a._e16f_.ShowValue = this.checkBoxDisplay.Checked;
            } catch { }
        }

        /// <summary>
        /// Uses the live component rather than the copy, applies pending edits first so the live
        /// component carries them before the probe is placed, then closes the dialog.
        /// </summary>
        private void buttonProbe1_Click(object sender, EventArgs e) {
			try {
                FTComponent a = circ.FindComponent(this.ComponentId);
				if (a == null) {
					Close();
					return;
				}
				ButtonApply_Click(sender, e);
				setProbeCallBack(a, 1);
				Close();
			} catch { }
        }

        /// <summary>
        /// Same steps as buttonProbe1_Click for the second probe.
        /// </summary>
        private void buttonProbe2_Click(object sender, EventArgs e) {
			try {
                FTComponent a = circ.FindComponent(this.ComponentId);
				if (a == null) {
					Close();
					return;
				}
				ButtonApply_Click(sender, e);
				setProbeCallBack(a, 2);
				Close();
			} catch { }
        }

        /// <summary>
        /// Same steps as buttonProbe1_Click for the third probe.
        /// </summary>
        private void buttonProbe3_Click(object sender, EventArgs e) {
			try {
                FTComponent a = circ.FindComponent(this.ComponentId);
				if (a == null) {
					Close();
					return;
				}
				ButtonApply_Click(sender, e);
				setProbeCallBack(a, 3);
				Close();
			} catch { }
        }

        /// <summary>
        /// After the callback removes probe 1 on the live component, the working copy gets a clone
        /// of the live measuring info, so its connector ids follow what the callback changed and a
        /// later Apply works from them.
        /// </summary>
        private void buttonDeleteProbe1_Click(object sender, EventArgs e) {
			try {
                FTComponent a = circ.FindComponent(this.ComponentId);
				if (a == null) {
					Close();
					return;
				}
				setProbeCallBack(a, -1);
				// In standard mode this replaces comp_copy's info; in tool-window mode
				// GetComponent is the live component itself.
				this.GetComponent()._e16f_ = a._e16f_.Clone();
				this.buttonDeleteProbe1.Enabled = false;
			} catch { }
        }

        /// <summary>
        /// Same steps as buttonDeleteProbe1_Click for the second probe.
        /// </summary>
        private void buttonDeleteProbe2_Click(object sender, EventArgs e) {
			try {
                FTComponent a = circ.FindComponent(this.ComponentId);
				if (a == null) {
					Close();
					return;
				}
				setProbeCallBack(a, -2);
				this.GetComponent()._e16f_ = a._e16f_.Clone();
				this.buttonDeleteProbe2.Enabled = false;
			} catch { }
        }

        /// <summary>
        /// Same steps as buttonDeleteProbe1_Click for the third probe.
        /// </summary>
        private void buttonDeleteProbe3_Click(object sender, EventArgs e) {
			try {
                FTComponent a = circ.FindComponent(this.ComponentId);
				if (a == null) {
					Close();
					return;
				}
				setProbeCallBack(a, -3);
				this.GetComponent()._e16f_ = a._e16f_.Clone();
				this.buttonDeleteProbe3.Enabled = false;
			} catch { }
        }

        private void checkBoxVariable_CheckedChanged(object sender, EventArgs e) {
			try {
				FTComponent a = this.GetComponent();
				if (a == null) {
					Close();
					return;
				}
                a._e16f_._f3a33_ = this.checkBoxVariable.Checked;
            } catch { }
        }

        /// <summary>
        /// Accepts either a comma or a point as decimal separator, then converts the number from
        /// the selected interval unit to seconds before storing it in Resolution. Example: "1,5"
        /// becomes "1.5", parses to 1.5, and is converted from the unit in comboBoxIntervalUnit to
        /// "s". Text that does not parse leaves Resolution unchanged.
        /// </summary>
        private void textBoxInterval_TextChanged(object sender, EventArgs e) {
			try {
				FTComponent a = this.GetComponent();
				if (a == null) {
					Close();
					return;
				}
                double d;
                if (double.TryParse(this.textBoxInterval.Text.Replace(",", "."),
                    System.Globalization.NumberStyles.Float,
                    SharedResources._f138_, out d)) {

                    FTKB.KBClass._c1f7_._c1f9_ u = new FTKB.KBClass._c1f7_._c1f9_("s");
                    u.SetUnit(comboBoxIntervalUnit.Text);
                    a._e16f_.Resolution = u.GetUnitValue(d, "s");
                }
            } catch { }
        }

        /// <summary>
        /// Stores the new time format, then shows the stored Resolution, which is kept in seconds,
        /// in the newly chosen unit.
        /// </summary>
        private void comboBoxIntervalUnit_SelectedIndexChanged(object sender, EventArgs e) {
			try {
				FTComponent a = this.GetComponent();
				if (a == null) {
					Close();
					return;
				}
				a._e16f_.Format = FTConvert.GetFTUnitTime(this.comboBoxIntervalUnit.Text);
                FTKB.KBClass._c1f7_._c1f9_ t = new FTKB.KBClass._c1f7_._c1f9_(comboBoxIntervalUnit.Text);
                t.SetUnit("s");
				// Changing the text raises textBoxInterval_TextChanged, which converts the value
				// back to seconds and stores Resolution again.
				this.textBoxInterval.Text = t.GetUnitValue(a._e16f_.Resolution, comboBoxIntervalUnit.Text).ToString(SharedResources._f138_);
            } catch { }
        }

        private void buttonHelp_Click(object sender, EventArgs e) {
			try {
				SharedResources.OpenHelp(this, "dlg-virtual-meter");
			} catch { }
        }
        
        /// <summary>
        /// Works only in standard mode with a working copy: replaces the live component's measuring
        /// info with a clone of the copy, then keeps or clears the connector ids depending on how
        /// the measuring kind changed.
        /// </summary>
        private void ButtonApply_Click(object sender, EventArgs e) {
			//Here we actually take the new settings effect.
			try {
				if (!isToolWindow) {
					if (comp_copy != null && comp_copy._e16f_ != null) {
                        FTComponent comp = circ.FindComponent(ComponentId);
						if (comp != null) {
							// Called before any setting is changed on the live component.
							circ._f2fb2_(true);

							//Apply new setting, but do not delete measured data.
							bool forceNotReset = false;
							// pm is the kind before applying, cm the kind to be applied.
							FTComponent.MeasuringChannelInfo.MeasuringChannel pm = comp._e16f_.MeasuringKind;
							FTComponent.MeasuringChannelInfo.MeasuringChannel cm = comp_copy._e16f_.MeasuringKind;
							
							// Probes are kept when the kind is unchanged or when it moves between
							// the current family and the voltage family. Example: pm
							// RMSCurrentWithDC and cm AverageVoltage keep them; pm CurrentVoltage
							// and cm EffectivePower do not.
							if (pm == cm) {
								forceNotReset = true;
							} else if (
								pm == FTComponent.MeasuringChannelInfo.MeasuringChannel.AverageCurrent ||
								pm == FTComponent.MeasuringChannelInfo.MeasuringChannel.CurrentCurrent ||
								pm == FTComponent.MeasuringChannelInfo.MeasuringChannel.RMSCurrentWithDC ||
								pm == FTComponent.MeasuringChannelInfo.MeasuringChannel.RMSCurrentWithoutDC
								) {
								if (
									cm == FTComponent.MeasuringChannelInfo.MeasuringChannel.AverageVoltage ||
									cm == FTComponent.MeasuringChannelInfo.MeasuringChannel.CurrentVoltage ||
									cm == FTComponent.MeasuringChannelInfo.MeasuringChannel.RMSVoltageWithDC ||
									cm == FTComponent.MeasuringChannelInfo.MeasuringChannel.RMSVoltageWithoutDC
									) {
									forceNotReset = true;
								}
							} else if (
								pm == FTComponent.MeasuringChannelInfo.MeasuringChannel.AverageVoltage ||
								pm == FTComponent.MeasuringChannelInfo.MeasuringChannel.CurrentVoltage ||
								pm == FTComponent.MeasuringChannelInfo.MeasuringChannel.RMSVoltageWithDC ||
								pm == FTComponent.MeasuringChannelInfo.MeasuringChannel.RMSVoltageWithoutDC
								) {
								if (
									cm == FTComponent.MeasuringChannelInfo.MeasuringChannel.AverageCurrent ||
									cm == FTComponent.MeasuringChannelInfo.MeasuringChannel.CurrentCurrent ||
									cm == FTComponent.MeasuringChannelInfo.MeasuringChannel.RMSCurrentWithDC ||
									cm == FTComponent.MeasuringChannelInfo.MeasuringChannel.RMSCurrentWithoutDC
									) {

									forceNotReset = true;
								}

							}

							//Execute new parameter settings
							comp._e16f_ = comp_copy._e16f_.Clone();
							// Marks the component as changed after its measuring info is replaced.
							comp.changed = true;

							//Reset the probes if the number of connections does not match
							int oldP = comp._e16f_._f3a39_;
							// oldP is read after the clone, so both sides of this test come from
							// the newly applied settings; when they differ and the change was not
							// exempted above, all three connectors are cleared.
							if (!forceNotReset && oldP != comp._e16f_.ConnectedCount) {
								comp._e16f_.ConnectorIDs[0] = 0;
								comp._e16f_.ConnectorIDs[1] = 0;
								comp._e16f_.ConnectorIDs[2] = 0;
							}

							//Check connections to match type of measuring (hydraulics, pneumatics, electric)
							FTConnector c1 = null, c2 = null, c3 = null;
							// Only ids above zero are looked up; zero means no probe, and c1 to c3
							// stay null for those slots.
							if (comp._e16f_.ConnectorIDs[0] > 0) {
								c1 = circ._ff5e_(comp._e16f_.ConnectorIDs[0]);
							}
							if (comp._e16f_.ConnectorIDs[1] > 0) {
								c2 = circ._ff5e_(comp._e16f_.ConnectorIDs[1]);
							}
							if (comp._e16f_.ConnectorIDs[2] > 0) {
								c3 = circ._ff5e_(comp._e16f_.ConnectorIDs[2]);
							}
							// When _f3a29_ returns true for the kind, every looked-up connector
							// whose type is not Electric has its id set to 0.
							if (MeasuringChannelInfo._f3a29_(comp._e16f_.MeasuringKind)) {
								//Only electric connections
								if (c1 != null && c1.ConnectionType != FTObject.SymbolType.Electric) {
									comp._e16f_.ConnectorIDs[0] = 0;
								}
								if (c2 != null && c2.ConnectionType != FTObject.SymbolType.Electric) {
									comp._e16f_.ConnectorIDs[1] = 0;
								}
								if (c3 != null && c3.ConnectionType != FTObject.SymbolType.Electric) {
									comp._e16f_.ConnectorIDs[2] = 0;
								}
							}
							// When _f3a28_ returns true for the kind, every looked-up connector
							// that is neither Pneumatic nor Hydraulic has its id set to 0.
							if (MeasuringChannelInfo._f3a28_(comp._e16f_.MeasuringKind)) {
								//Only fluidic connections
								if (c1 != null && c1.ConnectionType != FTObject.SymbolType.Pneumatic && c1.ConnectionType != FTObject.SymbolType.Hydraulic) {
									comp._e16f_.ConnectorIDs[0] = 0;
								}
								if (c2 != null && c2.ConnectionType != FTObject.SymbolType.Pneumatic && c2.ConnectionType != FTObject.SymbolType.Hydraulic) {
									comp._e16f_.ConnectorIDs[1] = 0;
								}
								if (c3 != null && c3.ConnectionType != FTObject.SymbolType.Pneumatic && c3.ConnectionType != FTObject.SymbolType.Hydraulic) {
									comp._e16f_.ConnectorIDs[2] = 0;
								}
							}

							// Flags the circuit as changed before the edit is recorded under the
							// translated action name passed to _f3009_.
							circ.SetChangedFlag();

                            circ._f3009_("~ActionEditComponentProperties", true, false, -1, false, false);

							//reset one Probe if measure type was changed
							if (oldP > 0 && comp._e16f_.ConnectorIDs[0] < 1) {
								setProbeCallBack(comp, 1);
							} else if (oldP > 1 && comp._e16f_.ConnectorIDs[1] < 1) {
								setProbeCallBack(comp, 2);
							} else if (oldP > 2 && comp._e16f_.ConnectorIDs[2] < 1) {
								setProbeCallBack(comp, 3);
							}
							// Redraws every view of the circuit so the new settings are shown.
							mainFrame.InvalidateAllViews(circ, false);
						}
					}
				}
			} catch { }
        }

        /// <summary>
        /// OK applies and closes; in tool-window mode the apply step does nothing because edits
        /// were already made on the live component.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e) {
			try {
				ButtonApply_Click(sender, e);
				Close();
			} catch { }
        }

        /// <summary>
        /// Cancel closes without applying, so edits on the working copy are dropped.
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e) {
			try {
                Close();
			} catch { }
        }

        /// <summary>
        /// Cancels the default caption help handling and opens the dialog's help topic instead.
        /// </summary>
        private void VirtualMeterDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e) {
            e.Cancel = true;
			this.buttonHelp_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Matches the registration in the constructor.
        /// </summary>
        private void VirtualMeterDialog_FormClosed(object sender, FormClosedEventArgs e) {
			mainFrame.minorForms.Remove(this);
		}

        /// <summary>
        /// A radio switch can raise CheckedChanged on both buttons; UpdateDialog reads the current
        /// Checked states, not the sender.
        /// </summary>
        private void radioButtonElectric_CheckedChanged(object sender, EventArgs e) {
			try {
                FTComponent comp =GetComponent();
				if (comp == null) {
					Close();
					return;
				}

				//Update dialog
				this.UpdateDialog(comp);
			} catch { }
        }

        private void radioButtonFluidics_CheckedChanged(object sender, EventArgs e) {
			try {
                FTComponent comp = GetComponent();
				if (comp == null) {
					Close();
					return;
				}

				//Update dialog
				this.UpdateDialog(comp);
			} catch { }
        }

        /// <summary>
        /// With more than one probe and the first two connectors set, swaps them and sets _f3a31_
        /// to 0. Example: ConnectorIDs [4, 9, x] become [9, 4, x]. Otherwise AutoScale is switched
        /// off and Selected is toggled.
        /// </summary>
        private void buttonReverseDirection_Click(object sender, EventArgs e) {
			try {
                FTComponent comp = GetComponent();
				if (comp == null) {
					Close();
					return;
				}
				//Inverter
                if (comp._e16f_._f3a39_ > 1 && comp._e16f_.ConnectorIDs != null && comp._e16f_.ConnectorIDs[0] > 0 && comp._e16f_.ConnectorIDs[1] > 0) {
                    long t = comp._e16f_.ConnectorIDs[0];
                    comp._e16f_.ConnectorIDs[0] = comp._e16f_.ConnectorIDs[1];
                    comp._e16f_.ConnectorIDs[1] = t;
					comp._e16f_._f3a31_=0;
				} else {
					comp._e16f_.AutoScale=false;
					comp._e16f_.Selected = !comp._e16f_.Selected;
				}
			} catch { }
        }

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(VirtualMeterDialog));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelInterval = new System.Windows.Forms.Label();
            this.comboBoxIntervalUnit = new System.Windows.Forms.ComboBox();
            this.textBoxInterval = new System.Windows.Forms.TextBox();
            this.radioButtonFluidics = new System.Windows.Forms.RadioButton();
            this.radioButtonElectric = new System.Windows.Forms.RadioButton();
            this.checkBoxVariable = new System.Windows.Forms.CheckBox();
            this.checkBoxDisplay = new System.Windows.Forms.CheckBox();
            this.comboBoxUnit = new System.Windows.Forms.ComboBox();
            this.checkBoxUnit = new System.Windows.Forms.CheckBox();
            this.comboBoxMeasurementMode = new System.Windows.Forms.ComboBox();
            this.groupBoxProbes = new System.Windows.Forms.GroupBox();
            this.buttonDeleteProbe3 = new System.Windows.Forms.Button();
            this.buttonDeleteProbe2 = new System.Windows.Forms.Button();
            this.buttonDeleteProbe1 = new System.Windows.Forms.Button();
            this.buttonProbe3 = new System.Windows.Forms.Button();
            this.buttonProbe2 = new System.Windows.Forms.Button();
            this.buttonProbe1 = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.ButtonApply = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.buttonReverseDirection = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBoxProbes.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelInterval);
            this.groupBox1.Controls.Add(this.comboBoxIntervalUnit);
            this.groupBox1.Controls.Add(this.textBoxInterval);
            this.groupBox1.Controls.Add(this.radioButtonFluidics);
            this.groupBox1.Controls.Add(this.radioButtonElectric);
            this.groupBox1.Controls.Add(this.checkBoxVariable);
            this.groupBox1.Controls.Add(this.checkBoxDisplay);
            this.groupBox1.Controls.Add(this.comboBoxUnit);
            this.groupBox1.Controls.Add(this.checkBoxUnit);
            this.groupBox1.Controls.Add(this.comboBoxMeasurementMode);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(480, 158);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~TypeOfMeasurement";
            // 
            // labelInterval
            // 
            this.labelInterval.AutoSize = true;
            this.labelInterval.Location = new System.Drawing.Point(6, 126);
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.Size = new System.Drawing.Size(72, 13);
            this.labelInterval.TabIndex = 7;
            this.labelInterval.Text = "~TimeInterval";
            // 
            // comboBoxIntervalUnit
            // 
            this.comboBoxIntervalUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIntervalUnit.FormattingEnabled = true;
            this.comboBoxIntervalUnit.Location = new System.Drawing.Point(246, 123);
            this.comboBoxIntervalUnit.Name = "comboBoxIntervalUnit";
            this.comboBoxIntervalUnit.Size = new System.Drawing.Size(92, 21);
            this.comboBoxIntervalUnit.TabIndex = 9;
            this.comboBoxIntervalUnit.SelectedIndexChanged += new System.EventHandler(this.comboBoxIntervalUnit_SelectedIndexChanged);

            // 
            // textBoxInterval
            // 
            this.textBoxInterval.Location = new System.Drawing.Point(158, 123);
            this.textBoxInterval.Name = "textBoxInterval";
            this.textBoxInterval.Size = new System.Drawing.Size(82, 20);
            this.textBoxInterval.TabIndex = 8;
            this.textBoxInterval.TextChanged += new System.EventHandler(this.textBoxInterval_TextChanged);
            // 
            // radioButtonFluidics
            // 
            this.radioButtonFluidics.AutoSize = true;
            this.radioButtonFluidics.Location = new System.Drawing.Point(6, 42);
            this.radioButtonFluidics.Name = "radioButtonFluidics";
            this.radioButtonFluidics.Size = new System.Drawing.Size(86, 17);
            this.radioButtonFluidics.TabIndex = 1;
            this.radioButtonFluidics.Text = "~TabFluidics";
            this.radioButtonFluidics.UseVisualStyleBackColor = true;
            this.radioButtonFluidics.CheckedChanged += new System.EventHandler(this.radioButtonFluidics_CheckedChanged);
            // 
            // radioButtonElectric
            // 
            this.radioButtonElectric.AutoSize = true;
            this.radioButtonElectric.Checked = true;
            this.radioButtonElectric.Location = new System.Drawing.Point(6, 19);
            this.radioButtonElectric.Name = "radioButtonElectric";
            this.radioButtonElectric.Size = new System.Drawing.Size(86, 17);
            this.radioButtonElectric.TabIndex = 0;
            this.radioButtonElectric.TabStop = true;
            this.radioButtonElectric.Text = "~TabElectric";
            this.radioButtonElectric.UseVisualStyleBackColor = true;
            this.radioButtonElectric.CheckedChanged += new System.EventHandler(this.radioButtonElectric_CheckedChanged);
            // 
            // checkBoxVariable
            // 
            this.checkBoxVariable.AutoSize = true;
            this.checkBoxVariable.Location = new System.Drawing.Point(6, 94);
            this.checkBoxVariable.Name = "checkBoxVariable";
            this.checkBoxVariable.Size = new System.Drawing.Size(184, 17);
            this.checkBoxVariable.TabIndex = 4;
            this.checkBoxVariable.Text = "~OptionDisplayParameterVariable";
            this.checkBoxVariable.UseVisualStyleBackColor = true;
            this.checkBoxVariable.CheckedChanged += new System.EventHandler(this.checkBoxVariable_CheckedChanged);
            // 
            // checkBoxDisplay
            // 
            this.checkBoxDisplay.AutoSize = true;
            this.checkBoxDisplay.Location = new System.Drawing.Point(344, 67);
            this.checkBoxDisplay.Name = "checkBoxDisplay";
            this.checkBoxDisplay.Size = new System.Drawing.Size(81, 17);
            this.checkBoxDisplay.TabIndex = 3;
            this.checkBoxDisplay.Text = "~DoDisplay";
            this.checkBoxDisplay.UseVisualStyleBackColor = true;
            this.checkBoxDisplay.CheckedChanged += new System.EventHandler(this.checkBoxDisplay_CheckedChanged);
            // 
            // comboBoxUnit
            // 
            this.comboBoxUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnit.FormattingEnabled = true;
            this.comboBoxUnit.Location = new System.Drawing.Point(246, 92);
            this.comboBoxUnit.Name = "comboBoxUnit";
            this.comboBoxUnit.Size = new System.Drawing.Size(92, 21);
            this.comboBoxUnit.TabIndex = 5;
            this.comboBoxUnit.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnit_SelectedIndexChanged);
            // 
            // checkBoxUnit
            // 
            this.checkBoxUnit.AutoSize = true;
            this.checkBoxUnit.Location = new System.Drawing.Point(344, 94);
            this.checkBoxUnit.Name = "checkBoxUnit";
            this.checkBoxUnit.Size = new System.Drawing.Size(117, 17);
            this.checkBoxUnit.TabIndex = 6;
            this.checkBoxUnit.Text = "~OptionDisplayUnit";
            this.checkBoxUnit.UseVisualStyleBackColor = true;
            this.checkBoxUnit.CheckedChanged += new System.EventHandler(this.checkBoxUnit_CheckedChanged);
            // 
            // comboBoxMeasurementMode
            // 
            this.comboBoxMeasurementMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMeasurementMode.FormattingEnabled = true;
            this.comboBoxMeasurementMode.Location = new System.Drawing.Point(6, 65);
            this.comboBoxMeasurementMode.Name = "comboBoxMeasurementMode";
            this.comboBoxMeasurementMode.Size = new System.Drawing.Size(332, 21);
            this.comboBoxMeasurementMode.TabIndex = 2;
            this.comboBoxMeasurementMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxMeasurementMode_SelectedIndexChanged);
            // 
            // groupBoxProbes
            // 
            this.groupBoxProbes.Controls.Add(this.buttonDeleteProbe3);
            this.groupBoxProbes.Controls.Add(this.buttonDeleteProbe2);
            this.groupBoxProbes.Controls.Add(this.buttonDeleteProbe1);
            this.groupBoxProbes.Controls.Add(this.buttonProbe3);
            this.groupBoxProbes.Controls.Add(this.buttonProbe2);
            this.groupBoxProbes.Controls.Add(this.buttonProbe1);
            this.groupBoxProbes.Location = new System.Drawing.Point(12, 176);
            this.groupBoxProbes.Name = "groupBoxProbes";
            this.groupBoxProbes.Size = new System.Drawing.Size(480, 129);
            this.groupBoxProbes.TabIndex = 1;
            this.groupBoxProbes.TabStop = false;
            this.groupBoxProbes.Text = "~MultimeterMeasuringTip";
            // 
            // buttonDeleteProbe3
            // 
            this.buttonDeleteProbe3.Image = global::FluidTools.Properties.Resources.MeasTipDel3;
            this.buttonDeleteProbe3.Location = new System.Drawing.Point(334, 70);
            this.buttonDeleteProbe3.Name = "buttonDeleteProbe3";
            this.buttonDeleteProbe3.Size = new System.Drawing.Size(140, 45);
            this.buttonDeleteProbe3.TabIndex = 5;
            this.buttonDeleteProbe3.Text = "~DeleteMeasuringTip";
            this.buttonDeleteProbe3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonDeleteProbe3.UseVisualStyleBackColor = false;
            this.buttonDeleteProbe3.Click += new System.EventHandler(this.buttonDeleteProbe3_Click);
            // 
            // buttonDeleteProbe2
            // 
            this.buttonDeleteProbe2.Image = global::FluidTools.Properties.Resources.MeasTipDel2;
            this.buttonDeleteProbe2.Location = new System.Drawing.Point(170, 70);
            this.buttonDeleteProbe2.Name = "buttonDeleteProbe2";
            this.buttonDeleteProbe2.Size = new System.Drawing.Size(140, 45);
            this.buttonDeleteProbe2.TabIndex = 4;
            this.buttonDeleteProbe2.Text = "~DeleteMeasuringTip";
            this.buttonDeleteProbe2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonDeleteProbe2.UseVisualStyleBackColor = false;
            this.buttonDeleteProbe2.Click += new System.EventHandler(this.buttonDeleteProbe2_Click);
            // 
            // buttonDeleteProbe1
            // 
            this.buttonDeleteProbe1.Image = global::FluidTools.Properties.Resources.MeasTipDel1;
            this.buttonDeleteProbe1.Location = new System.Drawing.Point(6, 70);
            this.buttonDeleteProbe1.Name = "buttonDeleteProbe1";
            this.buttonDeleteProbe1.Size = new System.Drawing.Size(140, 45);
            this.buttonDeleteProbe1.TabIndex = 3;
            this.buttonDeleteProbe1.Text = "~DeleteMeasuringTip";
            this.buttonDeleteProbe1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonDeleteProbe1.UseVisualStyleBackColor = false;
            this.buttonDeleteProbe1.Click += new System.EventHandler(this.buttonDeleteProbe1_Click);
            // 
            // buttonProbe3
            // 
            this.buttonProbe3.Image = ((System.Drawing.Image)(resources.GetObject("buttonProbe3.Image")));
            this.buttonProbe3.Location = new System.Drawing.Point(334, 19);
            this.buttonProbe3.Name = "buttonProbe3";
            this.buttonProbe3.Size = new System.Drawing.Size(140, 45);
            this.buttonProbe3.TabIndex = 2;
            this.buttonProbe3.Text = "~SetMeasuringTip";
            this.buttonProbe3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonProbe3.UseVisualStyleBackColor = false;
            this.buttonProbe3.Click += new System.EventHandler(this.buttonProbe3_Click);
            // 
            // buttonProbe2
            // 
            this.buttonProbe2.Image = ((System.Drawing.Image)(resources.GetObject("buttonProbe2.Image")));
            this.buttonProbe2.Location = new System.Drawing.Point(170, 19);
            this.buttonProbe2.Name = "buttonProbe2";
            this.buttonProbe2.Size = new System.Drawing.Size(140, 45);
            this.buttonProbe2.TabIndex = 1;
            this.buttonProbe2.Text = "~SetMeasuringTip";
            this.buttonProbe2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonProbe2.UseVisualStyleBackColor = false;
            this.buttonProbe2.Click += new System.EventHandler(this.buttonProbe2_Click);
            // 
            // buttonProbe1
            // 
            this.buttonProbe1.Image = ((System.Drawing.Image)(resources.GetObject("buttonProbe1.Image")));
            this.buttonProbe1.Location = new System.Drawing.Point(6, 19);
            this.buttonProbe1.Name = "buttonProbe1";
            this.buttonProbe1.Size = new System.Drawing.Size(140, 45);
            this.buttonProbe1.TabIndex = 0;
            this.buttonProbe1.Text = "~SetMeasuringTip";
            this.buttonProbe1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonProbe1.UseVisualStyleBackColor = false;
            this.buttonProbe1.Click += new System.EventHandler(this.buttonProbe1_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(417, 350);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 5;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonApply
            // 
            this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonApply.Location = new System.Drawing.Point(321, 350);
            this.ButtonApply.Name = "ButtonApply";
            this.ButtonApply.Size = new System.Drawing.Size(90, 23);
            this.ButtonApply.TabIndex = 4;
            this.ButtonApply.Text = "~ButtonApply";
            this.ButtonApply.UseVisualStyleBackColor = true;
            this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
            // 
            // buttonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(240, 350);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 3;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // buttonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(159, 350);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 2;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // buttonReverseDirection
            // 
            this.buttonReverseDirection.Location = new System.Drawing.Point(18, 311);
            this.buttonReverseDirection.Name = "buttonReverseDirection";
            this.buttonReverseDirection.Size = new System.Drawing.Size(304, 23);
            this.buttonReverseDirection.TabIndex = 6;
            this.buttonReverseDirection.Text = "~ButtonReverseMeasurementDirection";
            this.buttonReverseDirection.UseVisualStyleBackColor = true;
            this.buttonReverseDirection.Click += new System.EventHandler(this.buttonReverseDirection_Click);
            // 
            // VirtualMeterDialog
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(504, 385);
            this.Controls.Add(this.buttonReverseDirection);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.ButtonApply);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.groupBoxProbes);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "VirtualMeterDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~MenuItemVirtualMeasuringInstrument";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.VirtualMeterDialog_HelpButtonClicked);
            this.Deactivate += new System.EventHandler(this.VirtualMeterDialog_Deactivate);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VirtualMeterDialog_FormClosed);
            this.Load += new System.EventHandler(this.VirtualMeterDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxProbes.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        // container for display text strings and measuring type values
        private class MeasuringTypeItem {

            /// <summary>
            /// Untranslated key looked up from MeasuringTypeString for the kind; ToString
            /// translates it, so the combo box shows the translated name.
            /// </summary>
            public string str;
            public FTComponent.MeasuringChannelInfo.MeasuringChannel type;

            public MeasuringTypeItem(FTComponent.MeasuringChannelInfo.MeasuringChannel t) {
                str = FTComponent.MeasuringChannelInfo.MeasuringTypeString[t];
                type = t;
            }
            public override string ToString() {
                return SharedResources.TransProg(str, true);
            }
        }


        /// <summary>
        /// The averaging, RMS and power kinds; the instantaneous CurrentVoltage and CurrentCurrent
        /// and every fluidic kind are not in the list.
        /// </summary>
        private static readonly List<FTComponent.MeasuringChannelInfo.MeasuringChannel> IntervalParams =
            new List<FTComponent.MeasuringChannelInfo.MeasuringChannel> {
                FTComponent.MeasuringChannelInfo.MeasuringChannel.RMSVoltageWithDC,
                FTComponent.MeasuringChannelInfo.MeasuringChannel.RMSVoltageWithoutDC,
                FTComponent.MeasuringChannelInfo.MeasuringChannel.AverageVoltage,
                FTComponent.MeasuringChannelInfo.MeasuringChannel.RMSCurrentWithDC,
                FTComponent.MeasuringChannelInfo.MeasuringChannel.RMSCurrentWithoutDC,
                FTComponent.MeasuringChannelInfo.MeasuringChannel.AverageCurrent,
                FTComponent.MeasuringChannelInfo.MeasuringChannel.EffectivePower,
                FTComponent.MeasuringChannelInfo.MeasuringChannel.ApparentPower,
                FTComponent.MeasuringChannelInfo.MeasuringChannel.ReactivePower,
                FTComponent.MeasuringChannelInfo.MeasuringChannel.PowerFactor,
                FTComponent.MeasuringChannelInfo.MeasuringChannel.linesEffectivePower,
                FTComponent.MeasuringChannelInfo.MeasuringChannel.linesApparentPower,
                FTComponent.MeasuringChannelInfo.MeasuringChannel.linesReactivePower,
                FTComponent.MeasuringChannelInfo.MeasuringChannel.linesPowerFactor
            };

        ///Callback delegate
        public delegate int SetVirtualMeterProbeCallBackDelegate(FTComponent comp, int probeIndex);
    }
}
