using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace FluidTools
{
	/// <summary>
	/// Summary description for ObjectPropertiesDialog.
	/// </summary>
	public partial class ObjectPropertiesDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Rebuilds every body and actuator choice list from the template's layers, then reads the
		/// valve's own layers to preselect bodies, actuators and option boxes. _f240_ stays true
		/// throughout so that the ApplyWayValve calls raised while controls are set do nothing.
		/// </summary>
		private void SetupWayValve(GalriVia.FTComponent c, GalriVia.FTComponent template_comp, int pins)
		{
			_f240_ = true;
			try
			{

				comboBoxBody1.items = new System.Collections.ArrayList();
				comboBoxBody2.items = new System.Collections.ArrayList();
				// Slot 0 is null so bodies 2 to 4 and every actuator can be left empty. Body 1
				// gets no null entry, so it always holds a real body when the template has one.
				comboBoxBody2.items.Add(null);

				comboBoxBody3.items = new System.Collections.ArrayList();
				comboBoxBody3.items.Add(null);

				comboBoxBody4.items = new System.Collections.ArrayList();
				comboBoxBody4.items.Add(null);

				comboBoxBody1.SymDraw = comboBoxBody2.SymDraw = comboBoxBody3.SymDraw = comboBoxBody4.SymDraw = null;
				comboBoxBody1._f8d0_ = comboBoxBody2._f8d0_ = comboBoxBody3._f8d0_ = comboBoxBody4._f8d0_ = new SymCtrl.CallBackDelegate(OnBodyChanged);

				comboBoxLeftManual._f8d0_ = comboBoxRightManual._f8d0_ = comboBoxLeftPneumaticOrElectric._f8d0_ = comboBoxRightPneumaticOrElectric._f8d0_ = comboBoxLeftMechanical._f8d0_ = comboBoxRightMechanical._f8d0_ = new SymCtrl.CallBackDelegate(OnActuatorChanged);

				comboBoxLeftManual.items = new System.Collections.ArrayList();
				comboBoxLeftManual.items.Add(null);

				comboBoxRightManual.items = new System.Collections.ArrayList();
				comboBoxRightManual.items.Add(null);

				comboBoxLeftPneumaticOrElectric.items = new System.Collections.ArrayList();
				comboBoxLeftPneumaticOrElectric.items.Add(null);

				comboBoxRightPneumaticOrElectric.items = new System.Collections.ArrayList();
				comboBoxRightPneumaticOrElectric.items.Add(null);

				comboBoxLeftMechanical.items = new System.Collections.ArrayList();
				comboBoxLeftMechanical.items.Add(null);

				comboBoxRightMechanical.items = new System.Collections.ArrayList();
				comboBoxRightMechanical.items.Add(null);

				comboBoxLeftManual.SymDraw = comboBoxLeftPneumaticOrElectric.SymDraw = comboBoxLeftMechanical.SymDraw = null;
				comboBoxRightManual.SymDraw = comboBoxRightPneumaticOrElectric.SymDraw = comboBoxRightMechanical.SymDraw = null;

				checkBoxLeftSpringReturned.Checked = checkBoxLeftPneumaticSpring.Checked = checkBoxLeftPiloted.Checked = checkBoxLeftExternalSupply.Checked = false;
				checkBoxRightSpringReturned.Checked = checkBoxRightPneumaticSpring.Checked = checkBoxRightPiloted.Checked = checkBoxRightExternalSupply.Checked = false;
				checkBoxLeftDuctedPilotAirExhaust.Checked = checkBoxRightDuctedPilotAirExhaust.Checked = false;
				checkBoxLeftPilotAirExhaust.Checked = checkBoxRightPilotAirExhaust.Checked = false;
				checkBoxDominantSignal.Checked = false;

				// Keyed by layer name; a template with two layers of the same name makes Add
				// throw, and the outer catch then ends setup early.
				Dictionary<string, GalriVia.FTComponent> dict = new Dictionary<string, GalriVia.FTComponent>();
				foreach (GalriVia.FTComponent.ComponentGraphics.LayerInfo layer in template_comp.GraphProps.Layers)
				{
					GalriVia.FTComponent temp = new GalriVia.FTComponent(GalriVia.FTObject.ObjectType.Component);
					temp.DKI.description = _f363_(layer.name);
					temp.GraphProps.Layers = new GalriVia.FTComponent.ComponentGraphics.LayerInfo[1];
					GalriVia.FTComponent.ComponentGraphics.LayerInfo layer2 = layer.Clone(true, true);
					temp.GraphProps.Layers[0] = layer2;
					// Zeroing the reference point makes each choice preview start at the origin,
					// whatever its place in the template.
					layer2.reference_x = layer2.reference_y = 0;
					GalriVia.RectangleD extent = layer2.GetRealExtent();
					temp.GraphProps.extent = new GalriVia.SizeD(extent.Width, extent.Height);
					dict.Add(layer.name, temp);

					// Body layers are matched by pin count, so with 4 pins only names starting
					// with "B4_" become body choices, and each is offered to all four body
					// selectors.
					if (layer.name.StartsWith("B" + pins.ToString() + "_"))
					{
						comboBoxBody1.items.Add(temp);
						comboBoxBody2.items.Add(temp); comboBoxBody3.items.Add(temp); comboBoxBody4.items.Add(temp);
						continue;
					}

					if (layer.name.StartsWith("AMANL"))
					{
						comboBoxLeftManual.items.Add(temp);
						continue;
					}
					if (layer.name.StartsWith("AMANR"))
					{
						comboBoxRightManual.items.Add(temp);
						continue;
					}

					// The "AEML" test comes before "APNEUEML" and "AHYDEML" here, but each prefix
					// is distinct, so a layer lands in the same list whichever test matches it.
					if (layer.name.StartsWith("APNEUL") || layer.name.StartsWith("AEML") || layer.name.StartsWith("APNEUEML") || layer.name.StartsWith("AHYDL") || layer.name.StartsWith("AHYDEML"))
					{
						comboBoxLeftPneumaticOrElectric.items.Add(temp);
						continue;
					}
					if (layer.name.StartsWith("APNEUR") || layer.name.StartsWith("AEMR") || layer.name.StartsWith("APNEUEMR") || layer.name.StartsWith("AHYDR") || layer.name.StartsWith("AHYDEMR"))
					{
						comboBoxRightPneumaticOrElectric.items.Add(temp);
						continue;
					}

					if (layer.name.StartsWith("AMECHL"))
					{
						comboBoxLeftMechanical.items.Add(temp);
						continue;
					}
					if (layer.name.StartsWith("AMECHR"))
					{
						comboBoxRightMechanical.items.Add(temp);
						continue;
					}
				}

				try
				{
					// Each actuator list keeps its leading null in slot 0 and reverses only the
					// entries after it, so template order is flipped while the empty choice stays
					// first. An empty list makes the count zero and Reverse a no-op; the catch
					// swallows any range error.
					comboBoxLeftManual.items.Reverse(1, comboBoxLeftManual.items.Count - 1);
					comboBoxRightManual.items.Reverse(1, comboBoxRightManual.items.Count - 1);

					comboBoxLeftPneumaticOrElectric.items.Reverse(1, comboBoxLeftPneumaticOrElectric.items.Count - 1);
					comboBoxRightPneumaticOrElectric.items.Reverse(1, comboBoxRightPneumaticOrElectric.items.Count - 1);

					comboBoxLeftMechanical.items.Reverse(1, comboBoxLeftMechanical.items.Count - 1);
					comboBoxRightMechanical.items.Reverse(1, comboBoxRightMechanical.items.Count - 1);
				}
				catch { }

				double CON_x_offset = 0;
				// The x position of the "CON" layer for this pin count is the reference for the
				// branch check below. If the valve has no such layer the offset stays 0.
				foreach (GalriVia.FTComponent.ComponentGraphics.LayerInfo layer in c.GraphProps.Layers)
				{
					if (dict.ContainsKey(layer.name) && layer.name.Equals("CON" + pins.ToString()))
					{
						CON_x_offset = layer.reference_x;
						break;
					}
				}

				// Body layers are taken in the valve's layer order: the first "B<pins>_" layer
				// goes to body 1, the second to body 2, and so on. A fifth or later one is counted
				// but not shown.
				int nth_branch = 1;
				foreach (GalriVia.FTComponent.ComponentGraphics.LayerInfo layer in c.GraphProps.Layers)
				{
					if (dict.ContainsKey(layer.name))
					{
						if (layer.name.StartsWith("B" + pins.ToString() + "_"))
						{
							if (nth_branch == 1)
							{
								comboBoxBody1.SymDraw = dict[layer.name];
								// A body counts as the active branch when its x lies within 2
								// units of the CON layer, e.g. a CON offset of 40 and a body at
								// 41.5 gives true.
								radioButtonInitialBody1.Checked = Math.Abs(layer.reference_x - CON_x_offset) < 2;
							}
							else if (nth_branch == 2)
							{
								comboBoxBody2.SymDraw = dict[layer.name];
								radioButtonInitialBody2.Checked = Math.Abs(layer.reference_x - CON_x_offset) < 2;
							}
							else if (nth_branch == 3)
							{
								comboBoxBody3.SymDraw = dict[layer.name];
								radioButtonInitialBody3.Checked = Math.Abs(layer.reference_x - CON_x_offset) < 2;
							}
							else if (nth_branch == 4)
							{
								comboBoxBody4.SymDraw = dict[layer.name];
								radioButtonInitialBody4.Checked = Math.Abs(layer.reference_x - CON_x_offset) < 2;
							}
							nth_branch++;
							continue;
						}
						if (layer.name.StartsWith("AMANL"))
						{
							comboBoxLeftManual.SymDraw = dict[layer.name];
							continue;
						}
						if (layer.name.StartsWith("APNEUL") || layer.name.StartsWith("AEML") || layer.name.StartsWith("APNEUEML") || layer.name.StartsWith("AHYDL") || layer.name.StartsWith("AHYDEML"))
						{
							comboBoxLeftPneumaticOrElectric.SymDraw = dict[layer.name];
							continue;
						}
						if (layer.name.StartsWith("AMECHL"))
						{
							comboBoxLeftMechanical.SymDraw = dict[layer.name];
							continue;
						}
						if (layer.name.StartsWith("SPL"))		//seat
						{
							checkBoxLeftSpringReturned.Checked = true;
							continue;
						}
						if (layer.name.StartsWith("PLTL"))		//plate
						{
							checkBoxLeftPiloted.Checked = true;
							continue;
						}
						if (layer.name.StartsWith("PPLTL"))		//pilot plate
						{
							checkBoxLeftPneumaticSpring.Checked = true;
							continue;
						}
						if (layer.name.StartsWith("EXTSUPL"))	//ext support
						{
							checkBoxLeftExternalSupply.Checked = true;
							continue;
						}
						if (layer.name.StartsWith("DOML"))
						{
							checkBoxDominantSignal.Checked = true;
							// Any dome layer on either side turns the dome option on; only the
							// exact names "DOML1" and "DOMR1" also set their side's sub-option.
							if (layer.name.Equals("DOML1"))
								radioButtonLeft.Checked = true;
							continue;
						}

						if (layer.name == "PLAIREXL")
						{
							checkBoxLeftDuctedPilotAirExhaust.Checked = true;
							continue;
						}
						if (layer.name == "PLAIREX2L")
						{
							checkBoxLeftPilotAirExhaust.Checked = true;
							continue;
						}

						if (layer.name.StartsWith("AMANR"))
						{
							comboBoxRightManual.SymDraw = dict[layer.name];
							continue;
						}
						if (layer.name.StartsWith("APNEUR") || layer.name.StartsWith("AEMR") || layer.name.StartsWith("APNEUEMR") || layer.name.StartsWith("AHYDR") || layer.name.StartsWith("AHYDEMR"))
						{
							comboBoxRightPneumaticOrElectric.SymDraw = dict[layer.name];
							continue;
						}
						if (layer.name.StartsWith("AMECHR"))
						{
							comboBoxRightMechanical.SymDraw = dict[layer.name];
							continue;
						}
						if (layer.name.StartsWith("SPR"))		//seat
						{
							checkBoxRightSpringReturned.Checked = true;
							continue;
						}
						if (layer.name.StartsWith("PLTR"))		//plate
						{
							checkBoxRightPiloted.Checked = true;
							continue;
						}
						if (layer.name.StartsWith("PPLTR"))		//pilot plate
						{
							checkBoxRightPneumaticSpring.Checked = true;
							continue;
						}
						if (layer.name.StartsWith("EXTSUPR"))	//ext support
						{
							checkBoxRightExternalSupply.Checked = true;
							continue;
						}
						if (layer.name.StartsWith("DOMR"))
						{
							checkBoxDominantSignal.Checked = true;
							if (layer.name.Equals("DOMR1"))
								radioButtonRight.Checked = true;
							continue;
						}
						if (layer.name == "PLAIREXR")
						{
							checkBoxRightDuctedPilotAirExhaust.Checked = true;
							continue;
						}
						if (layer.name == "PLAIREX2R")
						{
							checkBoxRightPilotAirExhaust.Checked = true;
							continue;
						}

					}
				}

				int pos, init;
				// A stored initial position overrides the CON-based guess: when posNoActuated is
				// nonzero and posNoInit is 1 to 4, that branch is checked if its body is set.
				// Other values leave the guess as it is.
				if (c._f34d1_.TryGetIntParameter("posNoActuated", out pos) && pos != 0 && c._f34d1_.TryGetIntParameter("posNoInit", out init) && init > 0)
				{
					switch (init)
					{
						case 1:
							radioButtonInitialBody1.Checked = comboBoxBody1.SymDraw != null;
							break;
						case 2:
							radioButtonInitialBody2.Checked = comboBoxBody2.SymDraw != null;
							break;
						case 3:
							radioButtonInitialBody3.Checked = comboBoxBody3.SymDraw != null;
							break;
						case 4:
							radioButtonInitialBody4.Checked = comboBoxBody4.SymDraw != null;
							break;
					}
				}

				if (comboBoxBody1.SymDraw == null)
				{
					comboBoxBody1.SymDraw = (GalriVia.FTComponent)comboBoxBody1.items[0];
				}

				// External support and both exhaust options apply only when a plate or pilot plate
				// is chosen on the same side.
				checkBoxLeftExternalSupply.Enabled = checkBoxLeftPiloted.Checked || checkBoxLeftPneumaticSpring.Checked;
				checkBoxRightExternalSupply.Enabled = checkBoxRightPiloted.Checked || checkBoxRightPneumaticSpring.Checked;

				checkBoxLeftDuctedPilotAirExhaust.Enabled = checkBoxLeftPiloted.Checked || checkBoxLeftPneumaticSpring.Checked;
				checkBoxRightDuctedPilotAirExhaust.Enabled = checkBoxRightPiloted.Checked || checkBoxRightPneumaticSpring.Checked;

				checkBoxLeftPilotAirExhaust.Enabled = checkBoxLeftPiloted.Checked || checkBoxLeftPneumaticSpring.Checked;
				checkBoxRightPilotAirExhaust.Enabled = checkBoxRightPiloted.Checked || checkBoxRightPneumaticSpring.Checked;

				// Without a dome the two dome sub-options are cleared and locked so they cannot
				// reach ApplyWayValve.
				if (!checkBoxDominantSignal.Checked)
				{
					radioButtonLeft.Checked = radioButtonRight.Checked = false;
					radioButtonLeft.Enabled = radioButtonRight.Enabled = false;
				}
				checkBoxDominantSignal.Enabled = IsDomeAllowed();


				radioButtonInitialBody2.Enabled = comboBoxBody2.SymDraw != null;
				radioButtonInitialBody3.Enabled = comboBoxBody3.SymDraw != null;
				radioButtonInitialBody4.Enabled = comboBoxBody4.SymDraw != null;


				if (comboBoxBody1.SymDraw == null)
					comboBoxBody1.SymDraw = (GalriVia.FTComponent)comboBoxBody1.items[0];

				comboBoxBody1.Setup();
				comboBoxBody2.Setup();
				comboBoxBody3.Setup();
				comboBoxBody4.Setup();
				comboBoxLeftMechanical.Setup();
				comboBoxLeftManual.Setup();
				comboBoxLeftPneumaticOrElectric.Setup();
				comboBoxRightMechanical.Setup();
				comboBoxRightManual.Setup();
				comboBoxRightPneumaticOrElectric.Setup();

			}
			catch { }
			// Runs after the catch too, so a failed setup never leaves later changes blocked.
			_f240_ = false;
		}

		/// <summary>
		/// A dome is offered only with a plate on either side or an actuator whose component has
		/// HasOnlyPneumaticHydraulicComponents set. Any exception gives false.
		/// </summary>
		private bool IsDomeAllowed()
		{
			try
			{
				return checkBoxLeftPiloted.Checked || checkBoxRightPiloted.Checked ||
					(comboBoxLeftPneumaticOrElectric.SymDraw != null && comboBoxLeftPneumaticOrElectric.SymDraw.HasOnlyPneumaticHydraulicComponents) ||
					(comboBoxRightPneumaticOrElectric.SymDraw != null && comboBoxRightPneumaticOrElectric.SymDraw.HasOnlyPneumaticHydraulicComponents);
			}
			catch { }

			return false;
		}

		/// <summary>
		/// Writes every dialog choice into c through RebuildValveSymbol. It does nothing while SetupWayValve is
		/// filling the controls, so half-set values are never applied.
		/// </summary>
		private void ApplyWayValve(GalriVia.FTComponent c, int pins, bool remove_lost_connector_obects)
		{
			if (_f240_)
				return;

			bool branch1Active = radioButtonInitialBody1.Checked;
			bool branch2Active = radioButtonInitialBody2.Checked;
			bool branch3Active = radioButtonInitialBody3.Checked;
			bool branch4Active = radioButtonInitialBody4.Checked;

			c.RebuildValveSymbol(circ.Components,
			pins,
			remove_lost_connector_obects,
			checkBoxLeftPiloted.Checked,
			checkBoxRightPiloted.Checked,
			checkBoxLeftPneumaticSpring.Checked,
			checkBoxRightPneumaticSpring.Checked,
			checkBoxLeftExternalSupply.Checked,
			checkBoxRightExternalSupply.Checked,
			checkBoxDominantSignal.Checked,
			radioButtonLeft.Checked,
			radioButtonRight.Checked,
			checkBoxLeftSpringReturned.Checked,
			checkBoxRightSpringReturned.Checked,

			checkBoxLeftDuctedPilotAirExhaust.Checked,
			checkBoxRightDuctedPilotAirExhaust.Checked,
			checkBoxLeftPilotAirExhaust.Checked,
			checkBoxRightPilotAirExhaust.Checked,

			branch1Active,
			branch2Active,
			branch3Active,
			branch4Active,
			comboBoxLeftManual.SymDraw,
			comboBoxRightManual.SymDraw,
			comboBoxLeftPneumaticOrElectric.SymDraw,
			comboBoxRightPneumaticOrElectric.SymDraw,
			comboBoxLeftMechanical.SymDraw,
			comboBoxRightMechanical.SymDraw,
			comboBoxBody1.SymDraw,
			comboBoxBody2.SymDraw,
			comboBoxBody3.SymDraw,
			comboBoxBody4.SymDraw
			);
		}

		private GalriVia.FTComponent.ComponentGraphics.LayerInfo AddLayer(ArrayList layers, GalriVia.FTComponent lc, double x)
		{
			GalriVia.FTComponent.ComponentGraphics.LayerInfo layer = lc.GraphProps.Layers[0].Clone(true, true);
			layer.reference_x += x;
			layers.Add(layer);
			return layer;
		}

		private static void AddBodyLayer(GalriVia.FTComponent body, ArrayList layers, ref double x, ref int count)
		{
			// Each body is placed right after the previous one: x grows by this layer's width, so
			// bodies 30 and 25 wide start at 0, 30, and the next at 55.
			GalriVia.FTComponent.ComponentGraphics.LayerInfo layer = body.GraphProps.Layers[0].Clone(true, true);
			layer.reference_x += x;
			GalriVia.RectangleD r = layer.GetRealExtent();
			layers.Add(layer);
			count++;
			x += r.Width;
		}

		private void RefreshPreview()
		{
			// If the edited component has left the circuit the dialog closes instead of
			// previewing.
			GalriVia.FTComponent c = circ.FindComponent(_f23d_);
			if (c == null)
			{
				Close();
				return;
			}

			// The preview works on a detached, unrotated, unit-scale copy with private symbol
			// definitions, so the drawing itself is never changed.
			GalriVia.FTComponent c_clone = c.Clone(true, true, /*symb defs should be private*/true);
			c_clone.GroupParent = null;
			c_clone.GraphProps.rotation = 0;
			c_clone.GraphProps._f247_ = c_clone.GraphProps._f248_ = 1;
			ApplyWayValve(c_clone, _f909_, false);

			checkBoxDominantSignal.Enabled = IsDomeAllowed();

			RenderPreview(c_clone);
		}

		private void OnOptionChanged(object sender, System.EventArgs e)
		{
			RefreshPreview();
		}

		private void OnBodyChanged(SymCtrl.SymbolComboBox body)
		{
			if (body == comboBoxBody2)
			{
				if (comboBoxBody2.SymDraw == null)
					radioButtonInitialBody2.Checked = false;
				radioButtonInitialBody2.Enabled = comboBoxBody2.SymDraw != null;
			}
			else if (body == comboBoxBody3)
			{
				if (comboBoxBody3.SymDraw == null)
					radioButtonInitialBody3.Checked = false;
				radioButtonInitialBody3.Enabled = comboBoxBody3.SymDraw != null;
			}
			else if (body == comboBoxBody4)
			{
				if (comboBoxBody4.SymDraw == null)
					radioButtonInitialBody4.Checked = false;
				radioButtonInitialBody4.Enabled = comboBoxBody4.SymDraw != null;
			}

			// At least one branch is always marked active; when the others are off, branch 1 is
			// checked.
			if (!radioButtonInitialBody2.Checked && !radioButtonInitialBody3.Checked && !radioButtonInitialBody4.Checked)
				radioButtonInitialBody1.Checked = true;

			RefreshPreview();
		}

		private void OnActuatorChanged(SymCtrl.SymbolComboBox body)
		{
			RefreshPreview();
		}

		private string FormatLength(double v, ComboBox unitCombo)
		{
			try
			{
				double x = GalriVia.FTConvert.UnitLengthFromPX(v, GalriVia.FTConvert.GetFTUnitLength(unitCombo.Text));
				// Values within 1e-12 of a 3-decimal number are rounded to 10 places, so
				// 12.4999999999999 shows as 12.5 rather than a long tail.
				if (Math.Abs(x - Math.Round(x, 3)) < 0.000000000001)
				{
					// really close to 3 decimal point exact value
					x = Math.Round(x, 10);
				}
				return string.Format(_f138_, _f1525_, x);
			}
			catch { }
			return "";
		}

		private double ParseLength(string str, ComboBox unitCombo)
		{
			try
			{
				// An empty or null string parses as 0, and a comma is read as a decimal point, so
				// "1,5" and "1.5" give the same length. Bad input returns 0.
				return GalriVia.FTConvert.Value2PX((str == null || str.Length == 0 ? 0 : double.Parse(str.Replace(',', '.'), _f138_)),
					GalriVia.FTConvert.GetFTUnitLength(unitCombo.Text));
			}
			catch { }
			return 0;
		}

		private void FillLengthUnits(ComboBox unitCombo)
		{
			try
			{
				unitCombo.Items.Clear();
				unitCombo.Items.AddRange(GalriVia.FTConvert.GetUnitLengthList());
				// The module unit is not offered as a text unit, so nmm or mm is shown in its
				// place, chosen by _f346e_.
				if (_f23f_._f1aa9_._f2301_ == GalriVia.FTUnitLength.Unit_Modul)
				{
					unitCombo.Text = GalriVia.FTConvert.GetUnitLengthStr(GalriVia.SharedResources._f346e_ ? GalriVia.FTUnitLength.Unit_nmm : GalriVia.FTUnitLength.Unit_mm);
				}
				else
				{
					unitCombo.Text = GalriVia.FTConvert.GetUnitLengthStr(_f23f_._f1aa9_._f2301_);
				}
			}
			catch { }
		}

		private void FillAlternateUnits(ComboBox unitCombo)
		{
			unitCombo.Items.Clear();
			unitCombo.Items.AddRange(GalriVia.FTConvert.GetAllUnitLengthList());
		}

		private void FillExtraUnits(ComboBox unitCombo)
		{
			unitCombo.Items.Clear();
			unitCombo.Items.AddRange(GalriVia.FTConvert.GetUnitAreaList());
		}

		public void UpdateFullComponentIDPreview(string id)
		{
			Text = id + "  " + GalriVia.SharedResources.TransProg("~TitleObjectProperties");
		}

		private void SetupTextLanguage(GalriVia.FTComponent comp)
		{
			if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.CustomLanguages))
			{
				if (comp.GraphProps.text_box == null)
				{
					groupBoxCustomTranslations.Visible = false;
					return;
				}

				string default_text = circ._f2efb_(prj);
				try
				{
					if (comp.GraphProps.text_box._f22fc_ != null)
						default_text = comp.GraphProps.text_box._f22fc_;
				}
				catch { }
				comboBoxTranslationDatabase.Items.Clear();
				string str = circ._f2efa_(prj);
				try
				{
					GalriVia.AdoDb.LanguageDef[] languages = GalriVia.SharedResources._f3430_(str, _f11f2_);
					if (languages != null)
					{
						foreach (GalriVia.AdoDb.LanguageDef language in languages)
						{
							comboBoxTranslationDatabase.Items.Add(language);
							// The language matching the text box's stored value is selected; if
							// none matches, the first entry is used.
							if (default_text == language.name_id)
								comboBoxTranslationDatabase.SelectedItem = language;
						}
						if (comboBoxTranslationDatabase.SelectedIndex < 0)
							comboBoxTranslationDatabase.SelectedIndex = 0;
					}
				}
				catch { }
				// A null stored language means the default is used; the language list is enabled
				// only when the default box is off and there are entries.
				checkBoxInheritFromCircuit.Checked = comp.GraphProps.text_box._f22fc_ == null;
				comboBoxTranslationDatabase.Enabled = !checkBoxInheritFromCircuit.Checked && comboBoxTranslationDatabase.Items.Count > 0;
			}
		}

		private static void AddAttribute(GalriVia.FTComponent comp, string attributeName)
		{
			try
			{
				// The attribute is added empty only when neither the component nor its DKI already
				// has it, so an existing value is never overwritten.
				if (comp.GetAttributeValue(attributeName) == null && comp.DKI.GetAttribute(attributeName) == null)
				{//add attribute to DKI
					comp.SetAttribute(attributeName, "", "");
				}
			}
			catch { }
		}
	}
}
