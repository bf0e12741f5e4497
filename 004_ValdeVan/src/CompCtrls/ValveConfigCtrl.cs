/*
 * Edits the actuation, body and option settings of a directional valve component through check
 * boxes, radio buttons and SymbolComboBox pickers, then rebuilds the component's symbol from them.
 * SetupWayValve reads the pin count from the valve's MoName. It fills each picker with one-layer
 * symbols cut from a template component, then sets pickers and boxes from the layer names found on
 * the edited component. While it runs, the updating flag makes ApplyConfiguration return at once,
 * so loading does not rebuild the symbol. Each later user change goes through OnConfigChanged,
 * which passes the whole panel state to RebuildValveSymbol and raises ConfigChanged.
 */
using GalriVia;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SymCtrl;

namespace CompCtrls
{
	public class ValveConfigCtrl : UserControl
	{

		/// <summary>
		/// Raised at the end of every OnConfigChanged call. Only ApplyConfiguration checks
		/// updating, so check-box handlers that fire inside SetupWayValve raise it too.
		/// </summary>
		public event EventHandler ConfigChanged;
		/// <summary>
		/// With the default null the controls are built but the pickers stay empty until
		/// SetupWayValve is called with a component.
		/// </summary>
		public ValveConfigCtrl(FTComponent c = null)
		{
			this.InitializeComponent();
			SetupWayValve(c);
		}

		/// <summary>
		/// A null component leaves the panel and comp untouched. Picker lists are rebuilt from
		/// scratch on each call, so it can be called again for another valve.
		/// </summary>
		public void SetupWayValve(FTComponent c)
		{
			if (c == null)
				return;

			comp = c;
			// Makes ApplyConfiguration a no-op while the controls below are set; it is cleared
			// again after the try/catch.
			updating = true;
			try
			{
				pinCount = 0;
				// The pneumatic template and prefix are the default; the hydraulic branch swaps in
				// the other template and the Hyd prefix.
				FTComponent template = SharedResources._f33a8_;
				if (c._f34d1_.MoName != null)
				{
					string prefix = "Pneu";
					if (c.is_directional_valve_hyd)
					{
						template = SharedResources._f33a9_;
						prefix = "Hyd";
						// Hydraulic valves hide the pneumatic spring box and both exhaust boxes on
						// each side, and move each external supply box up to the row of the hidden
						// spring box.
						checkBoxLeftPneumaticSpring.Visible = this.checkBoxRightPneumaticSpring.Visible = false;
						checkBoxLeftDuctedExhaust.Visible = checkBoxLeftPilotAirExhaust.Visible = false;
						checkBoxRightDuctedExhaust.Visible = checkBoxRightPilotAirExhaust.Visible = false;
						checkBoxLeftExternalSupply.Location = new Point(checkBoxLeftExternalSupply.Location.X, checkBoxLeftPneumaticSpring.Location.Y);
						checkBoxRightExternalSupply.Location = new Point(checkBoxRightExternalSupply.Location.X, checkBoxRightPneumaticSpring.Location.Y);
						labelLeftPneumatically.Text = labelRightPneumatically.Text = SharedResources.TransProg("~LabelHydraulically");
					}
					// The name must equal prefix plus the exact pin word. For example, a hydraulic
					// valve named Hyd.DirectionalValve.FourPins gives pinCount 4, while a Hyd name
					// on a valve without the hydraulic flag matches nothing and leaves 0.
					if (c._f34d1_.MoName == prefix + ".DirectionalValve.TwoPins")
						pinCount = 2;
					else if (c._f34d1_.MoName == prefix + ".DirectionalValve.ThreePins")
						pinCount = 3;
					else if (c._f34d1_.MoName == prefix + ".DirectionalValve.FourPins")
						pinCount = 4;
					else if (c._f34d1_.MoName == prefix + ".DirectionalValve.FivePins")
						pinCount = 5;
					else if (c._f34d1_.MoName == prefix + ".DirectionalValve.SixPins")
						pinCount = 6;
					else if (c._f34d1_.MoName == prefix + ".DirectionalValve.SevenPins")
						pinCount = 7;
					else if (c._f34d1_.MoName == prefix + ".DirectionalValve.EightPins")
						pinCount = 8;
					else if (c._f34d1_.MoName == prefix + ".DirectionalValve.NinePins")
						pinCount = 9;
					else if (c._f34d1_.MoName == prefix + ".DirectionalValve.TenPins")
						pinCount = 10;
				}
				// A null or unrecognized MoName leaves pinCount at 0 and ends setup here, before
				// any picker is touched.
				if (pinCount < 1)
					return;
				int pins = pinCount;
				// body1 gets no null entry, so the first position cannot be cleared. body2 to
				// body4 and each actuator picker start with a null entry, which lets the user
				// clear that position.
				this.body1.items = new ArrayList();
				this.body2.items = new ArrayList();
				this.body2.items.Add(null);
				this.body3.items = new ArrayList();
				this.body3.items.Add(null);
				this.body4.items = new ArrayList();
				this.body4.items.Add(null);
				this.body4.SymDraw = null;
				this.body1.SymDraw = (this.body2.SymDraw = (this.body3.SymDraw = null));
				// Picker callbacks send body changes to OnBodyChanged and actuator changes to
				// OnActuatorChanged; both end in OnConfigChanged.
				this.body1._f8d0_ = (this.body2._f8d0_ = (this.body3._f8d0_ = (this.body4._f8d0_ = new SymCtrl.CallBackDelegate(this.OnBodyChanged))));
				this.symbolLeftManual._f8d0_ = (this.symbolRightManual._f8d0_ = (this.symbolLeftPneumatic._f8d0_ = (this.symbolRightPneumatic._f8d0_ = (this.symbolLeftMechanical._f8d0_ = (this.symbolRightMechanical._f8d0_ = new SymCtrl.CallBackDelegate(this.OnActuatorChanged))))));
				this.symbolLeftManual.items = new ArrayList();
				this.symbolLeftManual.items.Add(null);
				this.symbolRightManual.items = new ArrayList();
				this.symbolRightManual.items.Add(null);
				this.symbolLeftPneumatic.items = new ArrayList();
				this.symbolLeftPneumatic.items.Add(null);
				this.symbolRightPneumatic.items = new ArrayList();
				this.symbolRightPneumatic.items.Add(null);
				this.symbolLeftMechanical.items = new ArrayList();
				this.symbolLeftMechanical.items.Add(null);
				this.symbolRightMechanical.items = new ArrayList();
				this.symbolRightMechanical.items.Add(null);
				this.symbolLeftMechanical.SymDraw = null;
				this.symbolLeftManual.SymDraw = (this.symbolLeftPneumatic.SymDraw = null);
				this.symbolRightMechanical.SymDraw = null;
				this.symbolRightManual.SymDraw = (this.symbolRightPneumatic.SymDraw = null);
				// All options are reset before the layer scan, because the scan only ever sets
				// boxes to true.
				this.checkBoxLeftSpringReturn.Checked = this.checkBoxLeftPneumaticSpring.Checked = (this.checkBoxLeftPiloted.Checked = (this.checkBoxLeftExternalSupply.Checked = false));
				this.checkBoxRightSpringReturn.Checked = this.checkBoxRightPneumaticSpring.Checked = (this.checkBoxRightPiloted.Checked = (this.checkBoxRightExternalSupply.Checked = false));
				this.checkBoxLeftDuctedExhaust.Checked = this.checkBoxRightDuctedExhaust.Checked = false;
				this.checkBoxLeftPilotAirExhaust.Checked = this.checkBoxRightPilotAirExhaust.Checked = false;
				this.checkBoxDominantSignal.Checked = false;
				Dictionary<string, FTComponent> layerComponents = new Dictionary<string, FTComponent>();
				// Each template layer becomes a one-layer component placed at the origin, sized to
				// the layer's real extent and keyed by layer name. A repeated layer name makes
				// Dictionary.Add throw, which drops to the outer catch and ends setup.
				foreach (FTComponent.ComponentGraphics.LayerInfo layer in template.GraphProps.Layers)
				{
					FTComponent symbol = new FTComponent(FTObject.ObjectType.Component);
					symbol.DKI.description = this.GetLayerDescription(layer.name);
					symbol.GraphProps.Layers = new FTComponent.ComponentGraphics.LayerInfo[1];
					FTComponent.ComponentGraphics.LayerInfo clone = layer.Clone(true, true);
					symbol.GraphProps.Layers[0] = clone;
					clone.reference_x = (clone.reference_y = 0.0);
					RectangleD realExtent = clone.GetRealExtent();
					symbol.GraphProps.extent = new SizeD(realExtent.Width, realExtent.Height);
					layerComponents.Add(layer.name, symbol);
					// Body layers start with B, the pin count and an underscore, except B4_22. For
					// pins 4, B4_1 is offered and B4_22 is not. The same symbol instance goes into
					// all four body lists.
					if (layer.name.StartsWith("B" + pins.ToString() + "_") && layer.name != "B4_22")
					{
						this.body1.items.Add(symbol);
						this.body2.items.Add(symbol);
						this.body3.items.Add(symbol);
						this.body4.items.Add(symbol);
					}
					else if (layer.name.StartsWith("AMANL"))
						this.symbolLeftManual.items.Add(symbol);
					else if (layer.name.StartsWith("AMANR"))
						this.symbolRightManual.items.Add(symbol);
					else if (layer.name.StartsWith("APNEUL") || layer.name.StartsWith("AEML") || layer.name.StartsWith("APNEUEML") || layer.name.StartsWith("AHYDL") || layer.name.StartsWith("AHYDEML"))
						this.symbolLeftPneumatic.items.Add(symbol);
					else if (layer.name.StartsWith("APNEUR") || layer.name.StartsWith("AEMR") || layer.name.StartsWith("APNEUEMR") || layer.name.StartsWith("AHYDR") || layer.name.StartsWith("AHYDEMR"))
						this.symbolRightPneumatic.items.Add(symbol);
					else if (layer.name.StartsWith("AMECHL"))
						this.symbolLeftMechanical.items.Add(symbol);
					else if (layer.name.StartsWith("AMECHR"))
						this.symbolRightMechanical.items.Add(symbol);
				}
				try
				{
					// Reverses each actuator list from index 1 on, so the null entry stays first
					// and the symbols appear in the opposite of template order.
					this.symbolLeftManual.items.Reverse(1, this.symbolLeftManual.items.Count - 1);
					this.symbolRightManual.items.Reverse(1, this.symbolRightManual.items.Count - 1);
					this.symbolLeftPneumatic.items.Reverse(1, this.symbolLeftPneumatic.items.Count - 1);
					this.symbolRightPneumatic.items.Reverse(1, this.symbolRightPneumatic.items.Count - 1);
					this.symbolLeftMechanical.items.Reverse(1, this.symbolLeftMechanical.items.Count - 1);
					this.symbolRightMechanical.items.Reverse(1, this.symbolRightMechanical.items.Count - 1);
				}
				catch
				{
				}
				// Takes the reference x of the edited component's CON layer for this pin count,
				// such as CON5 for pins 5. It stays 0.0 if no such layer exists on both the
				// component and the template.
				double connectorX = 0.0;
				foreach (FTComponent.ComponentGraphics.LayerInfo layer in c.GraphProps.Layers)
				{
					if (layerComponents.ContainsKey(layer.name) && layer.name.Equals("CON" + pins.ToString()))
					{
						connectorX = layer.reference_x;
						break;
					}
				}
				int bodyIndex = 1;
				// The second scan reads the component's own layers in their order. Only names that
				// also exist in the template count, and each one sets a picker selection or checks
				// an option.
				foreach (FTComponent.ComponentGraphics.LayerInfo layer in c.GraphProps.Layers)
				{
					if (layerComponents.ContainsKey(layer.name))
					{
						if (layer.name.StartsWith("B" + pins.ToString() + "_"))
						{
							// The first four matching body layers fill body1 to body4 in layer
							// order; any further ones only advance bodyIndex. A body within 2.0 of
							// the connector x is marked as the initial position: with connectorX
							// 40, a body at 39.5 gives 0.5 < 2 and is checked, while one at 60 is
							// not.
							if (bodyIndex == 1)
							{
								this.body1.SymDraw = layerComponents[layer.name];
								this.radioInitial1.Checked = (Math.Abs(layer.reference_x - connectorX) < 2.0);
							}
							else if (bodyIndex == 2)
							{
								this.body2.SymDraw = layerComponents[layer.name];
								this.radioInitial2.Checked = (Math.Abs(layer.reference_x - connectorX) < 2.0);
							}
							else if (bodyIndex == 3)
							{
								this.body3.SymDraw = layerComponents[layer.name];
								this.radioInitial3.Checked = (Math.Abs(layer.reference_x - connectorX) < 2.0);
							}
							else if (bodyIndex == 4)
							{
								this.body4.SymDraw = layerComponents[layer.name];
								this.radioInitial4.Checked = (Math.Abs(layer.reference_x - connectorX) < 2.0);
							}
							bodyIndex++;
						}
						else if (layer.name.StartsWith("AMANL"))
							this.symbolLeftManual.SymDraw = layerComponents[layer.name];
						else if (layer.name.StartsWith("APNEUL") || layer.name.StartsWith("AEML") || layer.name.StartsWith("APNEUEML") || layer.name.StartsWith("AHYDL") || layer.name.StartsWith("AHYDEML"))
							this.symbolLeftPneumatic.SymDraw = layerComponents[layer.name];
						else if (layer.name.StartsWith("AMECHL"))
							this.symbolLeftMechanical.SymDraw = layerComponents[layer.name];
						else if (layer.name.StartsWith("SPL"))
							this.checkBoxLeftSpringReturn.Checked = true;
						else if (layer.name.StartsWith("PLTL"))
							this.checkBoxLeftPiloted.Checked = true;
						else if (layer.name.StartsWith("PPLTL"))
							this.checkBoxLeftPneumaticSpring.Checked = true;
						else if (layer.name.StartsWith("EXTSUPL"))
							this.checkBoxLeftExternalSupply.Checked = true;
						else if (layer.name.StartsWith("DOML"))
						{
							// Any DOML layer checks the box, but only the exact name DOML1 also
							// selects left.
							this.checkBoxDominantSignal.Checked = true;
							if (layer.name.Equals("DOML1"))
								this.radioDominantLeft.Checked = true;
						}
						else if (layer.name == "PLAIREXL")
							this.checkBoxLeftDuctedExhaust.Checked = true;
						else if (layer.name == "PLAIREX2L")
							this.checkBoxLeftPilotAirExhaust.Checked = true;
						else if (layer.name.StartsWith("AMANR"))
							this.symbolRightManual.SymDraw = layerComponents[layer.name];
						else if (layer.name.StartsWith("APNEUR") || layer.name.StartsWith("AEMR") || layer.name.StartsWith("APNEUEMR") || layer.name.StartsWith("AHYDR") || layer.name.StartsWith("AHYDEMR"))
							this.symbolRightPneumatic.SymDraw = layerComponents[layer.name];
						else if (layer.name.StartsWith("AMECHR"))
							this.symbolRightMechanical.SymDraw = layerComponents[layer.name];
						else if (layer.name.StartsWith("SPR"))
							this.checkBoxRightSpringReturn.Checked = true;
						else if (layer.name.StartsWith("PLTR"))
							this.checkBoxRightPiloted.Checked = true;
						else if (layer.name.StartsWith("PPLTR"))
							this.checkBoxRightPneumaticSpring.Checked = true;
						else if (layer.name.StartsWith("EXTSUPR"))
							this.checkBoxRightExternalSupply.Checked = true;
						else if (layer.name.StartsWith("DOMR"))
						{
							// Checking the box runs OnDominantSignalCheckedChanged, which selects
							// left if right is not yet chosen. DOMR1 then moves the choice to
							// right, because both radios share one group box.
							this.checkBoxDominantSignal.Checked = true;
							if (layer.name.Equals("DOMR1"))
								this.radioDominantRight.Checked = true;
						}
						else if (layer.name == "PLAIREXR")
							this.checkBoxRightDuctedExhaust.Checked = true;
						else if (layer.name == "PLAIREX2R")
							this.checkBoxRightPilotAirExhaust.Checked = true;
					}
				}
				int actuated;
				int initialPosition;
				// When posNoActuated is nonzero and posNoInit is positive, posNoInit overrides the
				// position found by connector distance. Values 1 to 4 select the matching radio
				// only if that body has a symbol, and larger values change nothing.
				if (c._f34d1_.TryGetIntParameter("posNoActuated", out actuated) && actuated != 0 && c._f34d1_.TryGetIntParameter("posNoInit", out initialPosition) && initialPosition > 0)
				{
					switch (initialPosition)
					{
						case 1:
							this.radioInitial1.Checked = (this.body1.SymDraw != null);
							break;
						case 2:
							this.radioInitial2.Checked = (this.body2.SymDraw != null);
							break;
						case 3:
							this.radioInitial3.Checked = (this.body3.SymDraw != null);
							break;
						case 4:
							this.radioInitial4.Checked = (this.body4.SymDraw != null);
							break;
					}
				}
				// If the component has no body layer, body1 falls back to its first template body.
				// If the template has no body for this pin count, items is empty and the index
				// throws into the outer catch.
				if (this.body1.SymDraw == null)
					this.body1.SymDraw = (FTComponent)this.body1.items[0];
				// Setting Enabled to false fires the EnabledChanged handlers, which uncheck these
				// boxes. As a result, a supply or exhaust option is cleared on any side that has
				// neither piloted nor pneumatic spring.
				this.checkBoxLeftExternalSupply.Enabled = (this.checkBoxLeftPiloted.Checked || this.checkBoxLeftPneumaticSpring.Checked);
				this.checkBoxRightExternalSupply.Enabled = (this.checkBoxRightPiloted.Checked || this.checkBoxRightPneumaticSpring.Checked);
				this.checkBoxLeftDuctedExhaust.Enabled = (this.checkBoxLeftPiloted.Checked || this.checkBoxLeftPneumaticSpring.Checked);
				this.checkBoxRightDuctedExhaust.Enabled = (this.checkBoxRightPiloted.Checked || this.checkBoxRightPneumaticSpring.Checked);
				this.checkBoxLeftPilotAirExhaust.Enabled = (this.checkBoxLeftPiloted.Checked || this.checkBoxLeftPneumaticSpring.Checked);
				this.checkBoxRightPilotAirExhaust.Enabled = (this.checkBoxRightPiloted.Checked || this.checkBoxRightPneumaticSpring.Checked);
				if (!this.checkBoxDominantSignal.Checked)
				{
					this.radioDominantLeft.Checked = (this.radioDominantRight.Checked = false);
					this.radioDominantLeft.Enabled = (this.radioDominantRight.Enabled = false);
				}
				// If CanUseDominantSignal returns false, OnDominantSignalEnabledChanged also
				// unchecks the dominant box.
				this.checkBoxDominantSignal.Enabled = this.CanUseDominantSignal();
				// Positions 2 to 4 can only be chosen while their body has a symbol; OnBodyChanged
				// keeps this in step afterwards.
				this.radioInitial2.Enabled = (this.body2.SymDraw != null);
				this.radioInitial3.Enabled = (this.body3.SymDraw != null);
				this.radioInitial4.Enabled = (this.body4.SymDraw != null);
				if (this.body1.SymDraw == null)
				{
					this.body1.SymDraw = (FTComponent)this.body1.items[0];
				}
				// Setup is called only after both items and SymDraw are set on each picker.
				this.body1.Setup();
				this.body2.Setup();
				this.body3.Setup();
				this.body4.Setup();
				this.symbolLeftMechanical.Setup();
				this.symbolLeftManual.Setup();
				this.symbolLeftPneumatic.Setup();
				this.symbolRightMechanical.Setup();
				this.symbolRightManual.Setup();
				this.symbolRightPneumatic.Setup();
			}
			catch (Exception)
			{
			}
			// This line runs after success and also after a caught exception, so the panel is live
			// again even when setup stopped part way.
			this.updating = false;
		}

		/// <summary>
		/// Looks the name up in FTConst.confLayerMapping, then retries with every R replaced by L,
		/// so right-side layers share left-side descriptions: AMANR1 becomes AMANL1. Returns null
		/// when both lookups miss or the lookup throws.
		/// </summary>
		private string GetLayerDescription(string layerName)
		{
			try
			{
				if (FTConst.confLayerMapping.ContainsKey(layerName))
				{
					return FTConst.confLayerMapping[layerName];
				}
				layerName = layerName.Replace('R', 'L');
				if (FTConst.confLayerMapping.ContainsKey(layerName))
				{
					return FTConst.confLayerMapping[layerName];
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Pilot air exhaust and ducted exhaust exclude each other on each side. Unchecking the
		/// other box fires that box's own handler, so one click can run OnConfigChanged twice.
		/// </summary>
		private void OnRightPilotAirExhaustCheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxRightPilotAirExhaust.Checked)
			{
				this.checkBoxRightDuctedExhaust.Checked = false;
			}
			this.OnConfigChanged();
		}

		/// <summary>
		/// When this box is disabled it is also unchecked. That change runs the CheckedChanged
		/// handler and through it OnConfigChanged.
		/// </summary>
		private void OnRightPilotAirExhaustEnabledChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxRightPilotAirExhaust.Enabled)
			{
				this.checkBoxRightPilotAirExhaust.Checked = false;
			}
		}

		private void OnRightDuctedExhaustCheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxRightDuctedExhaust.Checked)
			{
				this.checkBoxRightPilotAirExhaust.Checked = false;
			}
			this.OnConfigChanged();
		}

		private void OnRightDuctedExhaustEnabledChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxRightDuctedExhaust.Enabled)
			{
				this.checkBoxRightDuctedExhaust.Checked = false;
			}
		}

		/// <summary>
		/// Pneumatic spring and piloted exclude each other. Whichever stays checked decides whether
		/// the supply and exhaust boxes stay enabled, and disabling them clears them.
		/// </summary>
		private void OnRightPneumaticSpringCheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxRightPneumaticSpring.Checked)
			{
				this.checkBoxRightPiloted.Checked = false;
			}
			this.checkBoxRightExternalSupply.Enabled = (this.checkBoxRightPiloted.Checked || this.checkBoxRightPneumaticSpring.Checked);
			this.checkBoxRightDuctedExhaust.Enabled = (this.checkBoxRightPiloted.Checked || this.checkBoxRightPneumaticSpring.Checked);
			this.checkBoxRightPilotAirExhaust.Enabled = (this.checkBoxRightPiloted.Checked || this.checkBoxRightPneumaticSpring.Checked);
			this.OnConfigChanged();
		}

		/// <summary>
		/// The steps run in order. The symbol is rebuilt first. The dominant box is then refreshed,
		/// because it depends on the piloted boxes and the pneumatic pickers. Listeners are told
		/// last, with a new EventArgs on each call.
		/// </summary>
		private void OnConfigChanged()
		{
			this.ApplyConfiguration();
			this.checkBoxDominantSignal.Enabled = this.CanUseDominantSignal();
			EventHandler handler = this.ConfigChanged;
			if (handler == null)
			{
				return;
			}
			handler(this, new EventArgs());
		}

		private void OnOptionChanged(object sender, EventArgs e)
		{
			this.OnConfigChanged();
		}

		private void OnRightExternalSupplyEnabledChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxRightExternalSupply.Enabled)
			{
				this.checkBoxRightExternalSupply.Checked = false;
			}
		}

		/// <summary>
		/// Unlike the pneumatic spring handler, this one also refreshes the dominant box directly,
		/// because piloting is one of its conditions.
		/// </summary>
		private void OnRightPilotedCheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxRightPiloted.Checked)
			{
				this.checkBoxRightPneumaticSpring.Checked = false;
			}
			this.checkBoxRightExternalSupply.Enabled = (this.checkBoxRightPiloted.Checked || this.checkBoxRightPneumaticSpring.Checked);
			this.checkBoxRightDuctedExhaust.Enabled = (this.checkBoxRightPiloted.Checked || this.checkBoxRightPneumaticSpring.Checked);
			this.checkBoxRightPilotAirExhaust.Enabled = (this.checkBoxRightPiloted.Checked || this.checkBoxRightPneumaticSpring.Checked);
			this.checkBoxDominantSignal.Enabled = this.CanUseDominantSignal();
			this.OnConfigChanged();
		}

		private void OnLeftPilotAirExhaustCheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxLeftPilotAirExhaust.Checked)
			{
				this.checkBoxLeftDuctedExhaust.Checked = false;
			}
			this.OnConfigChanged();
		}

		private void OnLeftPilotAirExhaustEnabledChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxLeftPilotAirExhaust.Enabled)
			{
				this.checkBoxLeftPilotAirExhaust.Checked = false;
			}
		}

		private void OnLeftDuctedExhaustCheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxLeftDuctedExhaust.Checked)
			{
				this.checkBoxLeftPilotAirExhaust.Checked = false;
			}
			this.OnConfigChanged();
		}

		private void OnLeftDuctedExhaustEnabledChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxLeftDuctedExhaust.Enabled)
			{
				this.checkBoxLeftDuctedExhaust.Checked = false;
			}
		}

		private void OnLeftExternalSupplyEnabledChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxLeftExternalSupply.Enabled)
			{
				this.checkBoxLeftExternalSupply.Checked = false;
			}
		}

		private void OnLeftPneumaticSpringCheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxLeftPneumaticSpring.Checked)
			{
				this.checkBoxLeftPiloted.Checked = false;
			}
			this.checkBoxLeftExternalSupply.Enabled = (this.checkBoxLeftPiloted.Checked || this.checkBoxLeftPneumaticSpring.Checked);
			this.checkBoxLeftDuctedExhaust.Enabled = (this.checkBoxLeftPiloted.Checked || this.checkBoxLeftPneumaticSpring.Checked);
			this.checkBoxLeftPilotAirExhaust.Enabled = (this.checkBoxLeftPiloted.Checked || this.checkBoxLeftPneumaticSpring.Checked);
			this.OnConfigChanged();
		}

		private void OnLeftPilotedCheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxLeftPiloted.Checked)
			{
				this.checkBoxLeftPneumaticSpring.Checked = false;
			}
			this.checkBoxLeftExternalSupply.Enabled = (this.checkBoxLeftPiloted.Checked || this.checkBoxLeftPneumaticSpring.Checked);
			this.checkBoxLeftDuctedExhaust.Enabled = (this.checkBoxLeftPiloted.Checked || this.checkBoxLeftPneumaticSpring.Checked);
			this.checkBoxLeftPilotAirExhaust.Enabled = (this.checkBoxLeftPiloted.Checked || this.checkBoxLeftPneumaticSpring.Checked);
			this.checkBoxDominantSignal.Enabled = this.CanUseDominantSignal();
			this.OnConfigChanged();
		}

		/// <summary>
		/// Unchecking clears and disables both side radios. Checking selects left and enables both
		/// radios, unless right is already selected, in which case the radios are left as they are.
		/// </summary>
		private void OnDominantSignalCheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxDominantSignal.Checked)
			{
				this.radioDominantLeft.Checked = (this.radioDominantRight.Checked = false);
				this.radioDominantLeft.Enabled = (this.radioDominantRight.Enabled = false);
			}
			else if (!this.radioDominantRight.Checked)
			{
				this.radioDominantLeft.Checked = true;
				this.radioDominantLeft.Enabled = (this.radioDominantRight.Enabled = true);
			}
			this.OnConfigChanged();
		}

		/// <summary>
		/// Keeps the dominant box from staying checked while CanUseDominantSignal is false.
		/// </summary>
		private void OnDominantSignalEnabledChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxDominantSignal.Enabled)
			{
				this.checkBoxDominantSignal.Checked = false;
			}
		}

		/// <summary>
		/// Places a copy of the body's first layer at the running offset x and advances x by its
		/// real width, so repeated calls lay bodies side by side. Widths 20 and 30 starting from x
		/// 0 give offsets 0 and 20 and leave x at 50. The body's own layer is not moved.
		/// </summary>
		private static void AppendLayer(FTComponent body, ArrayList layers, ref double x, ref int layerCount)
		{
			FTComponent.ComponentGraphics.LayerInfo layer = body.GraphProps.Layers[0].Clone(true, true);
			layer.reference_x += x;
			RectangleD realExtent = layer.GetRealExtent();
			layers.Add(layer);
			layerCount = layerCount + 1;
			x += realExtent.Width;
		}

		/// <summary>
		/// Clearing body2, body3 or body4 unchecks and disables that position's radio. If this
		/// leaves positions 2 to 4 all unselected, position 1 is selected, so an initial position
		/// stays chosen.
		/// </summary>
		private void OnBodyChanged(SymCtrl.SymbolComboBox body)
		{
			if (body == this.body2)
			{
				if (body.SymDraw == null)
				{
					this.radioInitial2.Checked = false;
				}
				this.radioInitial2.Enabled = (body.SymDraw != null);
			}
			else if (body == this.body3)
			{
				if (body.SymDraw == null)
				{
					this.radioInitial3.Checked = false;
				}
				this.radioInitial3.Enabled = (body.SymDraw != null);
			}
			else if (body == this.body4)
			{
				if (body.SymDraw == null)
				{
					this.radioInitial4.Checked = false;
				}
				this.radioInitial4.Enabled = (body.SymDraw != null);
			}
			if (!this.radioInitial2.Checked && !this.radioInitial3.Checked && !this.radioInitial4.Checked)
			{
				this.radioInitial1.Checked = true;
			}
			this.OnConfigChanged();
		}

		/// <summary>
		/// Actuator picks have no effect of their own beyond the rebuild and the event.
		/// </summary>
		private void OnActuatorChanged(SymCtrl.SymbolComboBox body)
		{
			this.OnConfigChanged();
		}

		/// <summary>
		/// Dominant signal needs a pilot on either side, or a selected pneumatic-row symbol whose
		/// HasOnlyPneumaticHydraulicComponents flag is set. Any exception here yields false.
		/// </summary>
		private bool CanUseDominantSignal()
		{
			try
			{
				return this.checkBoxLeftPiloted.Checked || this.checkBoxRightPiloted.Checked || (this.symbolLeftPneumatic.SymDraw != null && this.symbolLeftPneumatic.SymDraw.HasOnlyPneumaticHydraulicComponents) || (this.symbolRightPneumatic.SymDraw != null && this.symbolRightPneumatic.SymDraw.HasOnlyPneumaticHydraulicComponents);
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Passes the full panel state to c.RebuildValveSymbol. comps is the set of components to work on, and
		/// remove_lost_connector_obects is passed through unchanged.
		/// </summary>
		private void ApplyConfiguration(FTCircuit.ComponentList<FTComponent> comps, FTComponent c, int pins, bool remove_lost_connector_obects)
		{
			// Returns while SetupWayValve is filling the panel, so loading a component does not
			// rebuild it.
			if (this.updating)
			{
				return;
			}
			// The four initial radios share one group box, so at most one of these flags is true.
			bool initial1 = this.radioInitial1.Checked;
			bool initial2 = this.radioInitial2.Checked;
			bool initial3 = this.radioInitial3.Checked;
			bool initial4 = this.radioInitial4.Checked;
			c.RebuildValveSymbol(comps, pins, remove_lost_connector_obects, this.checkBoxLeftPiloted.Checked, this.checkBoxRightPiloted.Checked, this.checkBoxLeftPneumaticSpring.Checked, this.checkBoxRightPneumaticSpring.Checked, this.checkBoxLeftExternalSupply.Checked, this.checkBoxRightExternalSupply.Checked, this.checkBoxDominantSignal.Checked, this.radioDominantLeft.Checked, this.radioDominantRight.Checked, this.checkBoxLeftSpringReturn.Checked, this.checkBoxRightSpringReturn.Checked, this.checkBoxLeftDuctedExhaust.Checked, this.checkBoxRightDuctedExhaust.Checked, this.checkBoxLeftPilotAirExhaust.Checked, this.checkBoxRightPilotAirExhaust.Checked, initial1, initial2, initial3, initial4, this.symbolLeftManual.SymDraw, this.symbolRightManual.SymDraw, this.symbolLeftPneumatic.SymDraw, this.symbolRightPneumatic.SymDraw, this.symbolLeftMechanical.SymDraw, this.symbolRightMechanical.SymDraw, this.body1.SymDraw, this.body2.SymDraw, this.body3.SymDraw, this.body4.SymDraw);
		}

		/// <summary>
		/// A user edit rebuilds only the edited component and keeps lost connector objects.
		/// </summary>
		private void ApplyConfiguration()
		{
			this.ApplyConfiguration(new FTCircuit.ComponentList<FTComponent>
			{
				comp
			}, comp, this.pinCount, false);
		}

		/// <summary>
		/// Rebuilds c against the whole circuit's component list and removes lost connector
		/// objects. It uses the pin count read by the last SetupWayValve call, which may belong to
		/// a different component than c.
		/// </summary>
		public void RebuildValveSymbol(FTComponent c, FTCircuit circ)
		{
			this.ApplyConfiguration(circ.Components, c, this.pinCount, true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the fixed layout: left and right actuation group boxes on the sides, with the
		/// body group between them. Check boxes and radios are wired to their handlers here, while
		/// picker callbacks are wired in SetupWayValve. Of the ~ texts set here, SetupWayValve
		/// passes only the pneumatically labels through TransProg, and only for hydraulic valves.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxRight = new GroupBox();
			this.checkBoxRightPilotAirExhaust = new CheckBox();
			this.checkBoxRightDuctedExhaust = new CheckBox();
			this.labelRightElectrically = new Label();
			this.checkBoxRightPneumaticSpring = new CheckBox();
			this.checkBoxRightExternalSupply = new CheckBox();
			this.symbolRightMechanical = new SymbolComboBox();
			this.labelRightPneumatically = new Label();
			this.symbolRightPneumatic = new SymbolComboBox();
			this.labelRightMechanically = new Label();
			this.checkBoxRightPiloted = new CheckBox();
			this.symbolRightManual = new SymbolComboBox();
			this.labelRightManually = new Label();
			this.checkBoxRightSpringReturn = new CheckBox();
			this.groupBoxLeft = new GroupBox();
			this.checkBoxLeftPilotAirExhaust = new CheckBox();
			this.checkBoxLeftDuctedExhaust = new CheckBox();
			this.labelLeftElectrically = new Label();
			this.labelLeftPneumatically = new Label();
			this.labelLeftMechanically = new Label();
			this.labelLeftManually = new Label();
			this.checkBoxLeftExternalSupply = new CheckBox();
			this.checkBoxLeftPneumaticSpring = new CheckBox();
			this.checkBoxLeftPiloted = new CheckBox();
			this.checkBoxLeftSpringReturn = new CheckBox();
			this.symbolLeftMechanical = new SymbolComboBox();
			this.symbolLeftPneumatic = new SymbolComboBox();
			this.symbolLeftManual = new SymbolComboBox();
			this.groupBoxValveBody = new GroupBox();
			this.groupBoxDominantSignal = new GroupBox();
			this.radioDominantRight = new RadioButton();
			this.radioDominantLeft = new RadioButton();
			this.checkBoxDominantSignal = new CheckBox();
			this.body4 = new SymbolComboBox();
			this.body3 = new SymbolComboBox();
			this.body2 = new SymbolComboBox();
			this.body1 = new SymbolComboBox();
			this.groupBoxInitialPosition = new GroupBox();
			this.radioInitial4 = new RadioButton();
			this.radioInitial3 = new RadioButton();
			this.radioInitial2 = new RadioButton();
			this.radioInitial1 = new RadioButton();
			this.groupBoxRight.SuspendLayout();
			this.groupBoxLeft.SuspendLayout();
			this.groupBoxValveBody.SuspendLayout();
			this.groupBoxDominantSignal.SuspendLayout();
			this.groupBoxInitialPosition.SuspendLayout();
			base.SuspendLayout();
			this.groupBoxRight.Controls.Add(this.checkBoxRightPilotAirExhaust);
			this.groupBoxRight.Controls.Add(this.checkBoxRightDuctedExhaust);
			this.groupBoxRight.Controls.Add(this.labelRightElectrically);
			this.groupBoxRight.Controls.Add(this.checkBoxRightPneumaticSpring);
			this.groupBoxRight.Controls.Add(this.checkBoxRightExternalSupply);
			this.groupBoxRight.Controls.Add(this.symbolRightMechanical);
			this.groupBoxRight.Controls.Add(this.labelRightPneumatically);
			this.groupBoxRight.Controls.Add(this.symbolRightPneumatic);
			this.groupBoxRight.Controls.Add(this.labelRightMechanically);
			this.groupBoxRight.Controls.Add(this.checkBoxRightPiloted);
			this.groupBoxRight.Controls.Add(this.symbolRightManual);
			this.groupBoxRight.Controls.Add(this.labelRightManually);
			this.groupBoxRight.Controls.Add(this.checkBoxRightSpringReturn);
			this.groupBoxRight.Location = new Point(407, 3);
			this.groupBoxRight.Name = "groupBoxRight";
			this.groupBoxRight.Size = new Size(157, 307);
			this.groupBoxRight.TabIndex = 5;
			this.groupBoxRight.TabStop = false;
			this.groupBoxRight.Text = "~LabelRightActuation";
			this.checkBoxRightPilotAirExhaust.AutoSize = true;
			this.checkBoxRightPilotAirExhaust.Location = new Point(6, 285);
			this.checkBoxRightPilotAirExhaust.Name = "checkBoxRightPilotAirExhaust";
			this.checkBoxRightPilotAirExhaust.Size = new Size(134, 17);
			this.checkBoxRightPilotAirExhaust.TabIndex = 12;
			this.checkBoxRightPilotAirExhaust.Text = "~OptionPilotAirExhaust";
			this.checkBoxRightPilotAirExhaust.UseVisualStyleBackColor = true;
			this.checkBoxRightPilotAirExhaust.CheckedChanged += this.OnRightPilotAirExhaustCheckedChanged;
			this.checkBoxRightPilotAirExhaust.EnabledChanged += this.OnRightPilotAirExhaustEnabledChanged;
			this.checkBoxRightDuctedExhaust.AutoSize = true;
			this.checkBoxRightDuctedExhaust.Location = new Point(6, 262);
			this.checkBoxRightDuctedExhaust.Name = "checkBoxRightDuctedExhaust";
			this.checkBoxRightDuctedExhaust.Size = new Size(169, 17);
			this.checkBoxRightDuctedExhaust.TabIndex = 12;
			this.checkBoxRightDuctedExhaust.Text = "~OptionDuctedPilotAirExhaust";
			this.checkBoxRightDuctedExhaust.UseVisualStyleBackColor = true;
			this.checkBoxRightDuctedExhaust.CheckedChanged += this.OnRightDuctedExhaustCheckedChanged;
			this.checkBoxRightDuctedExhaust.EnabledChanged += this.OnRightDuctedExhaustEnabledChanged;
			this.labelRightElectrically.AutoSize = true;
			this.labelRightElectrically.Location = new Point(62, 135);
			this.labelRightElectrically.Name = "labelRightElectrically";
			this.labelRightElectrically.Size = new Size(90, 13);
			this.labelRightElectrically.TabIndex = 6;
			this.labelRightElectrically.Text = "~LabelElectrically";
			this.checkBoxRightPneumaticSpring.AutoSize = true;
			this.checkBoxRightPneumaticSpring.Location = new Point(6, 216);
			this.checkBoxRightPneumaticSpring.Name = "checkBoxRightPneumaticSpring";
			this.checkBoxRightPneumaticSpring.RightToLeft = RightToLeft.No;
			this.checkBoxRightPneumaticSpring.Size = new Size(144, 17);
			this.checkBoxRightPneumaticSpring.TabIndex = 9;
			this.checkBoxRightPneumaticSpring.Text = "~OptionPneumaticSpring";
			this.checkBoxRightPneumaticSpring.UseVisualStyleBackColor = true;
			this.checkBoxRightPneumaticSpring.CheckedChanged += this.OnRightPneumaticSpringCheckedChanged;
			this.checkBoxRightExternalSupply.AutoSize = true;
			this.checkBoxRightExternalSupply.Location = new Point(6, 239);
			this.checkBoxRightExternalSupply.Name = "checkBoxRightExternalSupply";
			this.checkBoxRightExternalSupply.RightToLeft = RightToLeft.No;
			this.checkBoxRightExternalSupply.Size = new Size(134, 17);
			this.checkBoxRightExternalSupply.TabIndex = 10;
			this.checkBoxRightExternalSupply.Text = "~OptionExternalSupply";
			this.checkBoxRightExternalSupply.UseVisualStyleBackColor = true;
			this.checkBoxRightExternalSupply.CheckedChanged += this.OnOptionChanged;
			this.checkBoxRightExternalSupply.EnabledChanged += this.OnRightExternalSupplyEnabledChanged;
			this.symbolRightMechanical.Location = new Point(6, 71);
			this.symbolRightMechanical.Name = "symbolRightMechanical";
			this.symbolRightMechanical.SymDraw = null;
			this.symbolRightMechanical.Size = new Size(50, 38);
			this.symbolRightMechanical.TabIndex = 2;
			this.labelRightPneumatically.AutoSize = true;
			this.labelRightPneumatically.Location = new Point(62, 118);
			this.labelRightPneumatically.Name = "labelRightPneumatically";
			this.labelRightPneumatically.Size = new Size(105, 13);
			this.labelRightPneumatically.TabIndex = 5;
			this.labelRightPneumatically.Text = "~LabelPneumatically";
			this.symbolRightPneumatic.Location = new Point(6, 115);
			this.symbolRightPneumatic.Name = "symbolRightPneumatic";
			this.symbolRightPneumatic.SymDraw = null;
			this.symbolRightPneumatic.Size = new Size(50, 38);
			this.symbolRightPneumatic.TabIndex = 4;
			this.labelRightMechanically.AutoSize = true;
			this.labelRightMechanically.Location = new Point(62, 84);
			this.labelRightMechanically.Name = "labelRightMechanically";
			this.labelRightMechanically.Size = new Size(102, 13);
			this.labelRightMechanically.TabIndex = 3;
			this.labelRightMechanically.Text = "~LabelMechanically";
			this.checkBoxRightPiloted.AutoSize = true;
			this.checkBoxRightPiloted.Location = new Point(6, 193);
			this.checkBoxRightPiloted.Name = "checkBoxRightPiloted";
			this.checkBoxRightPiloted.RightToLeft = RightToLeft.No;
			this.checkBoxRightPiloted.Size = new Size(96, 17);
			this.checkBoxRightPiloted.TabIndex = 8;
			this.checkBoxRightPiloted.Text = "~OptionPiloted";
			this.checkBoxRightPiloted.UseVisualStyleBackColor = true;
			this.checkBoxRightPiloted.CheckedChanged += this.OnRightPilotedCheckedChanged;
			this.symbolRightManual.Location = new Point(6, 27);
			this.symbolRightManual.Name = "symbolRightManual";
			this.symbolRightManual.SymDraw = null;
			this.symbolRightManual.Size = new Size(50, 38);
			this.symbolRightManual.TabIndex = 0;
			this.labelRightManually.AutoSize = true;
			this.labelRightManually.Location = new Point(62, 40);
			this.labelRightManually.Name = "labelRightManually";
			this.labelRightManually.Size = new Size(82, 13);
			this.labelRightManually.TabIndex = 1;
			this.labelRightManually.Text = "~LabelManually";
			this.checkBoxRightSpringReturn.AutoSize = true;
			this.checkBoxRightSpringReturn.Location = new Point(6, 170);
			this.checkBoxRightSpringReturn.Name = "checkBoxRightSpringReturn";
			this.checkBoxRightSpringReturn.RightToLeft = RightToLeft.No;
			this.checkBoxRightSpringReturn.Size = new Size(138, 17);
			this.checkBoxRightSpringReturn.TabIndex = 7;
			this.checkBoxRightSpringReturn.Text = "~OptionSpringReturned";
			this.checkBoxRightSpringReturn.UseVisualStyleBackColor = true;
			this.checkBoxRightSpringReturn.CheckedChanged += this.OnOptionChanged;
			this.groupBoxLeft.Controls.Add(this.checkBoxLeftPilotAirExhaust);
			this.groupBoxLeft.Controls.Add(this.checkBoxLeftDuctedExhaust);
			this.groupBoxLeft.Controls.Add(this.labelLeftElectrically);
			this.groupBoxLeft.Controls.Add(this.labelLeftPneumatically);
			this.groupBoxLeft.Controls.Add(this.labelLeftMechanically);
			this.groupBoxLeft.Controls.Add(this.labelLeftManually);
			this.groupBoxLeft.Controls.Add(this.checkBoxLeftExternalSupply);
			this.groupBoxLeft.Controls.Add(this.checkBoxLeftPneumaticSpring);
			this.groupBoxLeft.Controls.Add(this.checkBoxLeftPiloted);
			this.groupBoxLeft.Controls.Add(this.checkBoxLeftSpringReturn);
			this.groupBoxLeft.Controls.Add(this.symbolLeftMechanical);
			this.groupBoxLeft.Controls.Add(this.symbolLeftPneumatic);
			this.groupBoxLeft.Controls.Add(this.symbolLeftManual);
			this.groupBoxLeft.Location = new Point(3, 3);
			this.groupBoxLeft.Name = "groupBoxLeft";
			this.groupBoxLeft.Size = new Size(157, 307);
			this.groupBoxLeft.TabIndex = 3;
			this.groupBoxLeft.TabStop = false;
			this.groupBoxLeft.Text = "~LabelLeftActuation";
			this.checkBoxLeftPilotAirExhaust.AutoSize = true;
			this.checkBoxLeftPilotAirExhaust.Location = new Point(6, 285);
			this.checkBoxLeftPilotAirExhaust.Name = "checkBoxLeftPilotAirExhaust";
			this.checkBoxLeftPilotAirExhaust.Size = new Size(134, 17);
			this.checkBoxLeftPilotAirExhaust.TabIndex = 11;
			this.checkBoxLeftPilotAirExhaust.Text = "~OptionPilotAirExhaust";
			this.checkBoxLeftPilotAirExhaust.UseVisualStyleBackColor = true;
			this.checkBoxLeftPilotAirExhaust.CheckedChanged += this.OnLeftPilotAirExhaustCheckedChanged;
			this.checkBoxLeftPilotAirExhaust.EnabledChanged += this.OnLeftPilotAirExhaustEnabledChanged;
			this.checkBoxLeftDuctedExhaust.AutoSize = true;
			this.checkBoxLeftDuctedExhaust.Location = new Point(6, 262);
			this.checkBoxLeftDuctedExhaust.Name = "checkBoxLeftDuctedExhaust";
			this.checkBoxLeftDuctedExhaust.Size = new Size(169, 17);
			this.checkBoxLeftDuctedExhaust.TabIndex = 11;
			this.checkBoxLeftDuctedExhaust.Text = "~OptionDuctedPilotAirExhaust";
			this.checkBoxLeftDuctedExhaust.UseVisualStyleBackColor = true;
			this.checkBoxLeftDuctedExhaust.CheckedChanged += this.OnLeftDuctedExhaustCheckedChanged;
			this.checkBoxLeftDuctedExhaust.EnabledChanged += this.OnLeftDuctedExhaustEnabledChanged;
			this.labelLeftElectrically.AutoSize = true;
			this.labelLeftElectrically.Location = new Point(62, 135);
			this.labelLeftElectrically.Name = "labelLeftElectrically";
			this.labelLeftElectrically.Size = new Size(90, 13);
			this.labelLeftElectrically.TabIndex = 6;
			this.labelLeftElectrically.Text = "~LabelElectrically";
			this.labelLeftPneumatically.AutoSize = true;
			this.labelLeftPneumatically.Location = new Point(62, 118);
			this.labelLeftPneumatically.Name = "labelLeftPneumatically";
			this.labelLeftPneumatically.Size = new Size(105, 13);
			this.labelLeftPneumatically.TabIndex = 5;
			this.labelLeftPneumatically.Text = "~LabelPneumatically";
			this.labelLeftMechanically.AutoSize = true;
			this.labelLeftMechanically.Location = new Point(62, 84);
			this.labelLeftMechanically.Name = "labelLeftMechanically";
			this.labelLeftMechanically.Size = new Size(102, 13);
			this.labelLeftMechanically.TabIndex = 3;
			this.labelLeftMechanically.Text = "~LabelMechanically";
			this.labelLeftManually.AutoSize = true;
			this.labelLeftManually.Location = new Point(62, 40);
			this.labelLeftManually.Name = "labelLeftManually";
			this.labelLeftManually.Size = new Size(82, 13);
			this.labelLeftManually.TabIndex = 1;
			this.labelLeftManually.Text = "~LabelManually";
			this.checkBoxLeftExternalSupply.AutoSize = true;
			this.checkBoxLeftExternalSupply.Location = new Point(6, 239);
			this.checkBoxLeftExternalSupply.Name = "checkBoxLeftExternalSupply";
			this.checkBoxLeftExternalSupply.Size = new Size(134, 17);
			this.checkBoxLeftExternalSupply.TabIndex = 10;
			this.checkBoxLeftExternalSupply.Text = "~OptionExternalSupply";
			this.checkBoxLeftExternalSupply.UseVisualStyleBackColor = true;
			this.checkBoxLeftExternalSupply.CheckedChanged += this.OnOptionChanged;
			this.checkBoxLeftExternalSupply.EnabledChanged += this.OnLeftExternalSupplyEnabledChanged;
			this.checkBoxLeftPneumaticSpring.AutoSize = true;
			this.checkBoxLeftPneumaticSpring.Location = new Point(6, 216);
			this.checkBoxLeftPneumaticSpring.Name = "checkBoxLeftPneumaticSpring";
			this.checkBoxLeftPneumaticSpring.Size = new Size(144, 17);
			this.checkBoxLeftPneumaticSpring.TabIndex = 9;
			this.checkBoxLeftPneumaticSpring.Text = "~OptionPneumaticSpring";
			this.checkBoxLeftPneumaticSpring.UseVisualStyleBackColor = true;
			this.checkBoxLeftPneumaticSpring.CheckedChanged += this.OnLeftPneumaticSpringCheckedChanged;
			this.checkBoxLeftPiloted.AutoSize = true;
			this.checkBoxLeftPiloted.Location = new Point(6, 193);
			this.checkBoxLeftPiloted.Name = "checkBoxLeftPiloted";
			this.checkBoxLeftPiloted.Size = new Size(96, 17);
			this.checkBoxLeftPiloted.TabIndex = 8;
			this.checkBoxLeftPiloted.Text = "~OptionPiloted";
			this.checkBoxLeftPiloted.UseVisualStyleBackColor = true;
			this.checkBoxLeftPiloted.CheckedChanged += this.OnLeftPilotedCheckedChanged;
			this.checkBoxLeftSpringReturn.AutoSize = true;
			this.checkBoxLeftSpringReturn.Location = new Point(6, 170);
			this.checkBoxLeftSpringReturn.Name = "checkBoxLeftSpringReturn";
			this.checkBoxLeftSpringReturn.Size = new Size(138, 17);
			this.checkBoxLeftSpringReturn.TabIndex = 7;
			this.checkBoxLeftSpringReturn.Text = "~OptionSpringReturned";
			this.checkBoxLeftSpringReturn.UseVisualStyleBackColor = true;
			this.checkBoxLeftSpringReturn.CheckedChanged += this.OnOptionChanged;
			this.symbolLeftMechanical.Location = new Point(6, 71);
			this.symbolLeftMechanical.Name = "symbolLeftMechanical";
			this.symbolLeftMechanical.SymDraw = null;
			this.symbolLeftMechanical.Size = new Size(50, 38);
			this.symbolLeftMechanical.TabIndex = 2;
			this.symbolLeftPneumatic.Location = new Point(6, 115);
			this.symbolLeftPneumatic.Name = "symbolLeftPneumatic";
			this.symbolLeftPneumatic.SymDraw = null;
			this.symbolLeftPneumatic.Size = new Size(50, 38);
			this.symbolLeftPneumatic.TabIndex = 4;
			this.symbolLeftManual.Location = new Point(6, 27);
			this.symbolLeftManual.Name = "symbolLeftManual";
			this.symbolLeftManual.SymDraw = null;
			this.symbolLeftManual.Size = new Size(50, 38);
			this.symbolLeftManual.TabIndex = 0;
			this.groupBoxValveBody.Controls.Add(this.groupBoxDominantSignal);
			this.groupBoxValveBody.Controls.Add(this.body4);
			this.groupBoxValveBody.Controls.Add(this.body3);
			this.groupBoxValveBody.Controls.Add(this.body2);
			this.groupBoxValveBody.Controls.Add(this.body1);
			this.groupBoxValveBody.Controls.Add(this.groupBoxInitialPosition);
			this.groupBoxValveBody.Location = new Point(165, 32);
			this.groupBoxValveBody.Name = "groupBoxValveBody";
			this.groupBoxValveBody.Size = new Size(237, 191);
			this.groupBoxValveBody.TabIndex = 4;
			this.groupBoxValveBody.TabStop = false;
			this.groupBoxValveBody.Text = "~LabelValveBody";
			this.groupBoxDominantSignal.Controls.Add(this.radioDominantRight);
			this.groupBoxDominantSignal.Controls.Add(this.radioDominantLeft);
			this.groupBoxDominantSignal.Controls.Add(this.checkBoxDominantSignal);
			this.groupBoxDominantSignal.Location = new Point(6, 116);
			this.groupBoxDominantSignal.Name = "groupBoxDominantSignal";
			this.groupBoxDominantSignal.Size = new Size(225, 69);
			this.groupBoxDominantSignal.TabIndex = 5;
			this.groupBoxDominantSignal.TabStop = false;
			this.radioDominantRight.AutoSize = true;
			this.radioDominantRight.Location = new Point(121, 39);
			this.radioDominantRight.Name = "radioDominantRight";
			this.radioDominantRight.RightToLeft = RightToLeft.No;
			this.radioDominantRight.Size = new Size(88, 17);
			this.radioDominantRight.TabIndex = 2;
			this.radioDominantRight.TabStop = true;
			this.radioDominantRight.Text = "~OptionRight";
			this.radioDominantRight.UseVisualStyleBackColor = true;
			this.radioDominantRight.CheckedChanged += this.OnOptionChanged;
			this.radioDominantLeft.AutoSize = true;
			this.radioDominantLeft.Location = new Point(6, 39);
			this.radioDominantLeft.Name = "radioDominantLeft";
			this.radioDominantLeft.Size = new Size(81, 17);
			this.radioDominantLeft.TabIndex = 1;
			this.radioDominantLeft.TabStop = true;
			this.radioDominantLeft.Text = "~OptionLeft";
			this.radioDominantLeft.UseVisualStyleBackColor = true;
			this.radioDominantLeft.CheckedChanged += this.OnOptionChanged;
			this.checkBoxDominantSignal.AutoSize = true;
			this.checkBoxDominantSignal.Location = new Point(36, 14);
			this.checkBoxDominantSignal.Name = "checkBoxDominantSignal";
			this.checkBoxDominantSignal.Size = new Size(138, 17);
			this.checkBoxDominantSignal.TabIndex = 0;
			this.checkBoxDominantSignal.Text = "~OptionDominantSignal";
			this.checkBoxDominantSignal.UseVisualStyleBackColor = true;
			this.checkBoxDominantSignal.CheckedChanged += this.OnDominantSignalCheckedChanged;
			this.checkBoxDominantSignal.EnabledChanged += this.OnDominantSignalEnabledChanged;
			this.body4.Location = new Point(179, 19);
			this.body4.Name = "body4";
			this.body4.SymDraw = null;
			this.body4.Size = new Size(52, 38);
			this.body4.TabIndex = 3;
			this.body3.Location = new Point(124, 19);
			this.body3.Name = "body3";
			this.body3.SymDraw = null;
			this.body3.Size = new Size(52, 38);
			this.body3.TabIndex = 2;
			this.body2.Location = new Point(65, 19);
			this.body2.Name = "body2";
			this.body2.SymDraw = null;
			this.body2.Size = new Size(52, 38);
			this.body2.TabIndex = 1;
			this.body1.Location = new Point(6, 19);
			this.body1.Name = "body1";
			this.body1.SymDraw = null;
			this.body1.Size = new Size(52, 38);
			this.body1.TabIndex = 0;
			this.groupBoxInitialPosition.Controls.Add(this.radioInitial4);
			this.groupBoxInitialPosition.Controls.Add(this.radioInitial3);
			this.groupBoxInitialPosition.Controls.Add(this.radioInitial2);
			this.groupBoxInitialPosition.Controls.Add(this.radioInitial1);
			this.groupBoxInitialPosition.Location = new Point(6, 65);
			this.groupBoxInitialPosition.Name = "groupBoxInitialPosition";
			this.groupBoxInitialPosition.Size = new Size(225, 47);
			this.groupBoxInitialPosition.TabIndex = 4;
			this.groupBoxInitialPosition.TabStop = false;
			this.groupBoxInitialPosition.Text = "~LabelInitialPosition";
			this.radioInitial4.AutoSize = true;
			this.radioInitial4.Location = new Point(198, 21);
			this.radioInitial4.Name = "radioInitial4";
			this.radioInitial4.Size = new Size(14, 13);
			this.radioInitial4.TabIndex = 3;
			this.radioInitial4.TabStop = true;
			this.radioInitial4.UseVisualStyleBackColor = true;
			this.radioInitial4.CheckedChanged += this.OnOptionChanged;
			this.radioInitial3.AutoSize = true;
			this.radioInitial3.Location = new Point(143, 21);
			this.radioInitial3.Name = "radioInitial3";
			this.radioInitial3.Size = new Size(14, 13);
			this.radioInitial3.TabIndex = 2;
			this.radioInitial3.TabStop = true;
			this.radioInitial3.UseVisualStyleBackColor = true;
			this.radioInitial3.CheckedChanged += this.OnOptionChanged;
			this.radioInitial2.AutoSize = true;
			this.radioInitial2.Location = new Point(84, 21);
			this.radioInitial2.Name = "radioInitial2";
			this.radioInitial2.Size = new Size(14, 13);
			this.radioInitial2.TabIndex = 1;
			this.radioInitial2.TabStop = true;
			this.radioInitial2.UseVisualStyleBackColor = true;
			this.radioInitial2.CheckedChanged += this.OnOptionChanged;
			this.radioInitial1.AutoSize = true;
			this.radioInitial1.Location = new Point(25, 21);
			this.radioInitial1.Name = "radioInitial1";
			this.radioInitial1.Size = new Size(14, 13);
			this.radioInitial1.TabIndex = 0;
			this.radioInitial1.TabStop = true;
			this.radioInitial1.UseVisualStyleBackColor = true;
			this.radioInitial1.CheckedChanged += this.OnOptionChanged;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.groupBoxRight);
			base.Controls.Add(this.groupBoxLeft);
			base.Controls.Add(this.groupBoxValveBody);
			base.Name = "ValveConfigCtrl";
			base.Size = new Size(605, 389);
			this.groupBoxRight.ResumeLayout(false);
			this.groupBoxRight.PerformLayout();
			this.groupBoxLeft.ResumeLayout(false);
			this.groupBoxLeft.PerformLayout();
			this.groupBoxValveBody.ResumeLayout(false);
			this.groupBoxDominantSignal.ResumeLayout(false);
			this.groupBoxDominantSignal.PerformLayout();
			this.groupBoxInitialPosition.ResumeLayout(false);
			this.groupBoxInitialPosition.PerformLayout();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// True while SetupWayValve sets the controls; ApplyConfiguration checks it to skip
		/// rebuilding.
		/// </summary>
		private bool updating;

		/// <summary>
		/// Pin count from the last loaded MoName, 2 to 10, or 0 after loading a component whose
		/// name is not recognized.
		/// </summary>
		private int pinCount;
		/// <summary>
		/// Component that the parameterless ApplyConfiguration edits; set by every SetupWayValve
		/// call with a non-null component, even one whose name is not recognized.
		/// </summary>
		private FTComponent comp;

		private IContainer components;

		private GroupBox groupBoxRight;

		private CheckBox checkBoxRightPilotAirExhaust;

		private CheckBox checkBoxRightDuctedExhaust;

		private Label labelRightElectrically;

		private CheckBox checkBoxRightPneumaticSpring;

		private CheckBox checkBoxRightExternalSupply;

		private SymbolComboBox symbolRightMechanical;

		private Label labelRightPneumatically;

		private SymbolComboBox symbolRightPneumatic;

		private Label labelRightMechanically;

		private CheckBox checkBoxRightPiloted;

		private SymbolComboBox symbolRightManual;

		private Label labelRightManually;

		private CheckBox checkBoxRightSpringReturn;

		private GroupBox groupBoxLeft;

		private CheckBox checkBoxLeftPilotAirExhaust;

		private CheckBox checkBoxLeftDuctedExhaust;

		private Label labelLeftElectrically;

		private Label labelLeftPneumatically;

		private Label labelLeftMechanically;

		private Label labelLeftManually;

		private CheckBox checkBoxLeftExternalSupply;

		private CheckBox checkBoxLeftPneumaticSpring;

		private CheckBox checkBoxLeftPiloted;

		private CheckBox checkBoxLeftSpringReturn;

		private SymbolComboBox symbolLeftMechanical;

		private SymbolComboBox symbolLeftPneumatic;

		private SymbolComboBox symbolLeftManual;

		private GroupBox groupBoxValveBody;

		private GroupBox groupBoxDominantSignal;

		private RadioButton radioDominantRight;

		private RadioButton radioDominantLeft;

		private CheckBox checkBoxDominantSignal;

		private SymbolComboBox body4;

		private SymbolComboBox body3;

		private SymbolComboBox body2;

		private SymbolComboBox body1;

		private GroupBox groupBoxInitialPosition;

		private RadioButton radioInitial4;

		private RadioButton radioInitial3;

		private RadioButton radioInitial2;

		private RadioButton radioInitial1;
	}
}
