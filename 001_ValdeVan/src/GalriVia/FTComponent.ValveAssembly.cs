/*
 * Rebuilds this component's layer array from a valve template held in SharedResources. Each
 * template layer is cloned into its own temporary one-layer component, and parts are picked by
 * layer name and by the boolean flags. The picked parts are then gathered into one ordered list:
 * left-side parts, then up to four bodies, then right-side parts. Layers whose names existed
 * before keep their old connector arrays, so those connections survive, while connectors of
 * vanished layers are re-homed or disconnected. The new layers are then rescaled and recentred,
 * and the origin is corrected. Rotation and scale are neutralised during the rebuild and restored
 * afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using static GalriVia.FTObject;

namespace GalriVia
{
    /// <summary>
    /// Defines a component within a circuit.
    /// </summary>
    public partial class FTComponent : FTObject, IEnumerable
    {
	    /// <summary>
        /// Rebuilds the valve symbol layers from the template according to the selected actuators and options.
        /// </summary>
        public void RebuildValveSymbol(FTCircuit.ComponentList<FTComponent> circ_comps, int pins,
            bool remove_lost_connector_obects, bool _f3f5e_, bool _f3f5f_, bool _f3f60_, bool _f3f61_, bool _f3f62_, bool _f3f63_, bool _f3f64_, bool _f3f65_, bool _f3f66_, bool _f3f67_, bool _f3f68_,
            bool _f38dd_, bool _f38de_, bool _f38df_, bool _f38e0_, bool _f38e1_, bool _f38e2_, bool _f38e3_, bool _f38e4_, FTComponent symLeftManualAct_selected_comp, FTComponent symRightManualAct_selected_comp, FTComponent symLeftElPneuAct_selected_comp, FTComponent symRightElPneuAct_selected_comp, FTComponent symLeftMechAct_selected_comp, FTComponent symRightMechAct_selected_comp, FTComponent symBody1_selected_comp, FTComponent symBody2_selected_comp, FTComponent symBody3_selected_comp, FTComponent symBody4_selected_comp)
		{
			#region Variables
			// This flag picks between the inline layout branches below and the _f38f8_ helper, for
			// both the left and the right side.
			bool v_compose_inline = SharedResources._f3399_;
			// The template is the hydraulic one when is_directional_valve_hyd is set, otherwise
			// the other shared template.
			FTComponent v_comp_in = is_directional_valve_hyd ? SharedResources._f33a9_ : SharedResources._f33a8_;
			// Rotation and both scale values are saved and then reset to neutral, so every extent
			// measured during the rebuild is in unrotated, unscaled coordinates. They are written
			// back after the try block.
			double v_rotation = GraphProps.rotation;
			double v_scale_x = GraphProps._f247_;
			double v_scale_y = GraphProps._f248_;
			double v_scale_factor = 1d;
			GraphProps.rotation = 0d;
			GraphProps._f247_ = GraphProps._f248_ = 1d;
			#endregion

            // Any exception in the rebuild is swallowed by the empty catch, so execution always
            // reaches the restore of rotation and scale at the end. Work already done before the
            // exception is kept.
            try
			{
				// Connector positions are captured before any layer is replaced, so they can be
				// written back after Rescale. The EXTSUPL and EXTSUPR handling below may overwrite
				// individual entries.
				Dictionary<FTConnector, PointD> v_conns_pos = new Dictionary<FTConnector, PointD>();
				foreach (FTConnector v_conn in GetAllConnectors())
				{
					// For a connector flagged as pending, RemoveFlowMarker is called and the flag is then
					// set back to true. This keeps the connector in the pending pass at line 837,
					// which clears the flag and refreshes the connector.
					if (v_conn._f3a9d_)
					{
						v_conn.RemoveFlowMarker();
						v_conn._f3a9d_ = true;
					}
					// Dictionary.Add throws on a duplicate key. If a connector appears twice, the
					// exception ends the rebuild through the outer catch before any layer has been
					// replaced.
					v_conns_pos.Add(v_conn, v_conn.GraphProps._f3a8a_);
				}
				// This finds the extent of the template's CON<pins> layer, for example CON5 when
				// pins is 5. The layer is used as the size reference.
				RectangleD v_template_extent = default(RectangleD);
				foreach (ComponentGraphics.LayerInfo v_layer in v_comp_in.GraphProps.Layers)
				{
					if (v_layer.name.Equals("CON" + pins.ToString()))
					{
						v_template_extent = v_layer.GetRealExtent();
						break;
					}
				}
				// The scale factor is this component's CON<pins> height divided by the template's.
				// For example, a height of 72 against 48 gives 1.5. If this component has no such
				// layer, the factor stays 1.
				foreach (ComponentGraphics.LayerInfo v_layer in GraphProps.Layers)
				{
					if (v_layer.name.Equals("CON" + pins.ToString()))
					{
						RectangleD v_extent2 = v_layer.GetRealExtent();
						v_scale_factor = v_extent2.Height / v_template_extent.Height;
                        break;
					}
				}
                #region Variable Declarations
                // 24 is the unit step for every inline nudge below. Half of it (12) is used
                // vertically and three quarters (18) horizontally.
                double v_reference_x_conn = 24d;
                double v_reference_y_conn = 24d;
				FTComponent v_spnl = null;
				FTComponent v_spnt = null;
				FTComponent v_spbl = null;
				FTComponent v_spbt = null;
				FTComponent v_spnrtl = null;
				
				FTComponent v_spnrtr = null;
				FTComponent v_pltl = null;
				FTComponent v_pltr = null;

				FTComponent v_extl1 = null;
				FTComponent v_extl2 = null;
				FTComponent v_extl3 = null;

				FTComponent v_extr1 = null;
				FTComponent v_extr2 = null;
				FTComponent v_extr3 = null;

				FTComponent v_extv1 = null;
				FTComponent v_extv2 = null;
				FTComponent v_servhtl = null;
				FTComponent v_servhtr = null;
				FTComponent v_spbltl = null;
				FTComponent v_spnbt = null;

				FTComponent v_domplt = null;
				FTComponent v_dompbt = null;

				FTComponent v_extsupl = null;
				FTComponent v_extsupr = null;
				FTComponent v_domsym = null;
                #endregion
                #region Generate body
                // Each template layer becomes its own component with a deep clone of the layer,
                // its reference reset to 0,0, and its extent taken from the layer. The CON<pins>
                // check stands outside the else-if chain, so it is tested for every layer.
                foreach (ComponentGraphics.LayerInfo v_comp_layer in v_comp_in.GraphProps.Layers)
				{
                    FTComponent v_comp = new FTComponent(ObjectType.Component);
                    v_comp.GraphProps.Layers = new ComponentGraphics.LayerInfo[1];
					ComponentGraphics.LayerInfo v_layer = v_comp_layer.Clone(true, true);
					v_comp.GraphProps.Layers[0] = v_layer;
					v_layer.reference_x = v_layer.reference_y = 0d;
					RectangleD v_extent = v_layer.GetRealExtent();
					v_comp.GraphProps.extent = new SizeD(v_extent.Width, v_extent.Height);
					if (v_comp_layer.name.Equals("CON" + pins.ToString()))
					{
						v_domsym = v_comp;
					}
					if (v_comp_layer.name.Equals("SPLB"))
					{
						v_spnl = v_comp;
					}
					else if (v_comp_layer.name.Equals("SPRB"))
					{
						v_spbl = v_comp;
					}
					else if (v_comp_layer.name.Equals("SPLT"))
					{
						v_spnt = v_comp;
					}
					else if (v_comp_layer.name.Equals("SPRT"))
					{
						v_spbt = v_comp;
					}
					else if (v_comp_layer.name.Equals("SPLS"))
					{
						v_spnrtl = v_comp;
					}
					else if (v_comp_layer.name.Equals("SPRS"))
					{
						v_spnrtr = v_comp;
					}
					else if (v_comp_layer.name.Equals("PLTL") && _f3f5e_)
					{
						v_pltl = v_comp;
					}
					else if (v_comp_layer.name.Equals("PLTR") && _f3f5f_)
					{
						v_pltr = v_comp;
					}
					else if (v_comp_layer.name.Equals("PPLTL") && _f3f60_)
					{
						v_pltl = v_comp;
					}
					else if (v_comp_layer.name.Equals("PPLTR") && _f3f61_)
					{
						v_pltr = v_comp;
					}
					else if (v_comp_layer.name.Equals("EXTL1"))
					{
						v_extl1 = v_comp;
					}
					else if (v_comp_layer.name.Equals("EXTL2"))
					{
						v_extl2 = v_comp;
					}
					else if (v_comp_layer.name.Equals("EXTL3"))
					{
						v_extl3 = v_comp;
					}
					else if (v_comp_layer.name.Equals("EXTR1"))
					{
						v_extr1 = v_comp;
					}
					else if (v_comp_layer.name.Equals("EXTR2"))
					{
						v_extr2 = v_comp;
					}
					else if (v_comp_layer.name.Equals("EXTR3"))
					{
						v_extr3 = v_comp;
					}
					else if (v_comp_layer.name.Equals("EXTV1"))
					{
						v_extv1 = v_comp;
					}
					else if (v_comp_layer.name.Equals("EXTV2"))
					{
						v_extv2 = v_comp;
					}
					else if (v_comp_layer.name.Equals("EXTSUPL") && _f3f62_)
					{
						v_extsupl = v_comp;
					}
					else if (v_comp_layer.name.Equals("EXTSUPR") && _f3f63_)
					{
						v_extsupr = v_comp;
					}
					else if (v_comp_layer.name.Equals("PLAIREXL") && _f38dd_)
					{
						v_servhtl = v_comp;
					}
					else if (v_comp_layer.name.Equals("PLAIREXR") && _f38de_)
					{
						v_servhtr = v_comp;
					}
					else if (v_comp_layer.name.Equals("PLAIREX2L") && _f38df_)
					{
						v_spbltl = v_comp;
					}
					else if (v_comp_layer.name.Equals("PLAIREX2R") && _f38e0_)
					{
						v_spnbt = v_comp;
					}
					else if (v_comp_layer.name.Equals("DOML1") && _f3f64_ && _f3f65_)
					{
						v_domplt = v_comp;
					}
					else if (v_comp_layer.name.Equals("DOML2") && _f3f64_ && !_f3f65_)
					{
						v_domplt = v_comp;
					}
					else if (v_comp_layer.name.Equals("DOMR1") && _f3f64_ && _f3f66_)
					{
						v_dompbt = v_comp;
					}
					else if (v_comp_layer.name.Equals("DOMR2") && _f3f64_ && !_f3f66_)
					{
						v_dompbt = v_comp;
					}
				}
				#endregion
				#region Add selected components:
				FTComponent v_mechl_selected_comp = symLeftManualAct_selected_comp;
				FTComponent v_mechr_selected_comp = symRightManualAct_selected_comp;
				FTComponent v_pilotl_selected_comp = symLeftElPneuAct_selected_comp;
				FTComponent v_pilotr_selected_comp = symRightElPneuAct_selected_comp;
				FTComponent v_springl_selected_comp = symLeftMechAct_selected_comp;
				FTComponent v_springr_selected_comp = symRightMechAct_selected_comp;
				FTComponent v_body1_selected_comp = symBody1_selected_comp;
				FTComponent v_body2_selected_comp = symBody2_selected_comp;
				FTComponent v_body3_selected_comp = symBody3_selected_comp;
				FTComponent v_body4_selected_comp = symBody4_selected_comp;

				// _f38f7_ derives the offsets and lengths for one side from that side's flag,
				// pilot part and selected actuators. Its outputs are passed on only to _f38f8_, in
				// the non-inline path.
				_f38f7_(_f3f67_, v_pltl, v_mechl_selected_comp, v_pilotl_selected_comp, v_springl_selected_comp, out int v_offsetL1, out int v_offsetL2, out int v_offsetL3, out int v_offsetL4, out int v_pilotOffsetL1, out int v_pilotOffsetL2, out int v_springL_length, out double v_pilotL_length, out double v_springL_widthFL);

				_f38f7_(_f3f68_, v_pltr, v_mechr_selected_comp, v_pilotr_selected_comp, v_springr_selected_comp, out int v_offsetR1, out int v_offsetR2, out int v_offsetR3, out int v_offsetR4, out int v_pilotOffsetR1, out int v_pilotOffsetR2, out int v_springR_length, out double v_pilotR_length, out double v_springR_widthFL);
				#endregion
				#region -- ADD PARTS ON THE EXTERIOR --

				// The spring part defaults to SPLB on the left and SPRB on the right. In inline
				// mode a pilot switches it to the top variant, and a mechanical, spring-actuator
				// or dom part then overrides that with the S variant. For example, a pilot plus a
				// manual actuator ends with v_spnrtl.
				FTComponent v_spring_l = null;
				FTComponent v_spring_r = null;
				if (_f3f67_)
				{
					v_spring_l = v_spnl;
					if (v_compose_inline)
					{
						if (v_pilotl_selected_comp != null || v_pltl != null)
						{
							v_spring_l = v_spnt;
						}
						if (v_mechl_selected_comp != null || v_springl_selected_comp != null || v_domplt != null)
						{
							v_spring_l = v_spnrtl;
						}
					}
				}
				if (_f3f68_)
				{
					v_spring_r = v_spbl;
					if (v_compose_inline)
					{
						if (v_pilotr_selected_comp != null || v_pltr != null)
						{
							v_spring_r = v_spbt;
						}
						if (v_mechr_selected_comp != null || v_springr_selected_comp != null || v_dompbt != null)
						{
							v_spring_r = v_spnrtr;
						}
					}
				}

				// The index is 1 for _f3f5e_ or 3 for _f3f60_ (the first flag wins if both are
				// set), plus 1 when _f3f62_ is set. For example, _f3f60_ with _f3f62_ gives 4, and
				// no flags gives 0.
				int v_pilotL_index = 0;
				if (_f3f5e_)
				{
					v_pilotL_index = 1;
				}
				else if (_f3f60_)
				{
					v_pilotL_index = 3;
				}
				if (_f3f62_)
				{
					v_pilotL_index++;
				}
				DebugHelper.Verify(_f34d1_.SetParameterValue("pilotL", v_pilotL_index) != null);

				int v_pilotR_index = 0;
				if (_f3f5f_)
				{
					v_pilotR_index = 1;
				}
				else if (_f3f61_)
				{
					v_pilotR_index = 3;
				}
				if (_f3f63_)
				{
					v_pilotR_index++;
				}
				DebugHelper.Verify(_f34d1_.SetParameterValue("pilotR", v_pilotR_index) != null);

				// Each spring parameter is true only when that side has a spring part and _f38db_
				// is false for both the left and the right manual actuator. This means one side's
				// actuator can suppress the other side's spring.
				DebugHelper.Verify(_f34d1_.SetParameterValue("springL", v_spring_l != null && !_f38db_(v_mechl_selected_comp) && !_f38db_(v_mechr_selected_comp)) != null);
				DebugHelper.Verify(_f34d1_.SetParameterValue("springR", v_spring_r != null && !_f38db_(v_mechl_selected_comp) && !_f38db_(v_mechr_selected_comp)) != null);
				_f34d1_.SetParameterValue("dirL", _f38dc_(v_springl_selected_comp));
				_f34d1_.SetParameterValue("dirR", _f38dc_(v_springr_selected_comp));
				// aFL becomes 5 only when both _f3f64_ and _f3f66_ are set; aFR uses _f3f65_
				// instead. Otherwise the value is 10.
				_f34d1_.SetParameterValue("aFL", _f3f64_ && _f3f66_ ? 5 : 10);
				_f34d1_.SetParameterValue("aFR", _f3f64_ && _f3f65_ ? 5 : 10);

				#endregion
				// v_layout collects the final layers in drawing order and later becomes the new
				// Layers array. v_offsetShift accumulates the horizontal advance made by
				// AppendBodySegment. The label connectors found while adding actuators are used
				// later to re-home connections from removed layers.
				List<ComponentGraphics.LayerInfo> v_layout = new List<ComponentGraphics.LayerInfo>();
				double v_offsetShift = 0d;
				FTConnector v_internalPilotLabelL_mech = null;
				FTConnector v_internalPilotLabelL_elec = null;
				FTConnector v_internalPilotLabelL_pneu = null;
				FTConnector v_internalPilotLabelL_hyd = null;
				FTConnector v_internalPilotLabelR_mech = null;
				FTConnector v_internalPilotLabelR_elec = null;
				FTConnector v_internalPilotLabelR_pneu = null;
				FTConnector v_internalPilotLabelR_hyd = null;

				#region -- ADD PARTS ON THE LEFT SIDE OF THE VALVE --
				// In non-inline mode the whole left side is delegated to _f38f8_, with direction
				// -1 and the _f38f7_ results.
				if (!v_compose_inline)
				{
					_f38f8_(-1d, v_reference_x_conn, v_reference_y_conn, v_pltl, v_extl3, v_extv1, v_extv2, v_extsupl, v_servhtl, v_spbltl, v_domplt, v_mechl_selected_comp, v_pilotl_selected_comp, v_springl_selected_comp, v_offsetL1, v_offsetL2, v_offsetL3, v_offsetL4, v_pilotOffsetL1, v_pilotOffsetL2, v_springL_length, v_pilotL_length, v_springL_widthFL, v_spring_l, v_layout, ref v_offsetShift, ref v_internalPilotLabelL_mech, ref v_internalPilotLabelL_elec, ref v_internalPilotLabelL_pneu, ref v_internalPilotLabelL_hyd);
				}
				else
				{
					bool v_needs_extl1 = false;
					bool v_needs_extl2 = false;
					// An inline left-side actuator is nudged left by 18 for each neighbour it has
					// to clear. Example: with a manual actuator, a pilot and v_pltl all present,
					// reference_x goes 0, -18, -36. That is below -24, so extl2 is needed.
					if (v_springl_selected_comp != null)
					{
						ComponentGraphics.LayerInfo v_mechComp = v_springl_selected_comp.GraphProps.Layers[0].Clone(true, true);
						v_layout.Add(v_mechComp);
						v_internalPilotLabelL_mech = v_mechComp.FindConnectorByType(SymbolType.MechanicalLabel);
						if (v_mechl_selected_comp != null || v_pilotl_selected_comp != null)
						{
							v_mechComp._f247_ = 0.7;
							v_mechComp.reference_y -= v_reference_y_conn / 2d;
							if (v_spring_l != null && v_pltl == null)
							{
								v_mechComp.reference_x -= v_reference_x_conn * 3d / 4d;
							}
						}
						if (v_mechl_selected_comp != null && v_pilotl_selected_comp != null)
						{
							v_mechComp.reference_x -= v_reference_x_conn * 3d / 4d;
						}
						if (v_pltl != null)
						{
							v_mechComp.reference_x -= v_reference_x_conn * 3d / 4d;
						}
						if (v_mechComp.reference_x < 0d)
						{
							v_needs_extl1 = true;
						}
						if (v_mechComp.reference_x < -v_reference_x_conn)
						{
							v_needs_extl2 = true;
						}
					}
					// The manual actuator follows the same rules, but it only shrinks and drops by
					// 12 when a pilot is also present.
					if (v_mechl_selected_comp != null)
					{
						ComponentGraphics.LayerInfo v_manualComp = v_mechl_selected_comp.GraphProps.Layers[0].Clone(true, true);
						v_layout.Add(v_manualComp);
						if (v_pilotl_selected_comp != null)
						{
							v_manualComp._f247_ = 0.7;
							v_manualComp.reference_y -= v_reference_y_conn / 2d;
							if (v_spring_l != null && v_pltl == null)
							{
								v_manualComp.reference_x -= v_reference_x_conn * 3d / 4d;
							}
						}
						if (v_pltl != null)
						{
							v_manualComp.reference_x -= v_reference_x_conn * 3d / 4d;
						}
						if (v_manualComp.reference_x < 0d)
						{
							v_needs_extl1 = true;
						}
						if (v_manualComp.reference_x < -v_reference_x_conn)
						{
							v_needs_extl2 = true;
						}
					}
					// At most one extension is added, and the longer EXTL2 is preferred whenever
					// either actuator reaches beyond -24.
					if (v_needs_extl2)
					{
						v_layout.Add(v_extl2.GraphProps.Layers[0].Clone(true, true));
					}
					else if (v_needs_extl1)
					{
						v_layout.Add(v_extl1.GraphProps.Layers[0].Clone(true, true));
					}
					if (v_pilotl_selected_comp != null)
					{
						ComponentGraphics.LayerInfo v_pilotComp = v_pilotl_selected_comp.GraphProps.Layers[0].Clone(true, true);
						v_layout.Add(v_pilotComp);
						v_internalPilotLabelL_elec = v_pilotComp.FindConnectorByType(SymbolType.ElectricLabel);
						v_internalPilotLabelL_pneu = v_pilotComp.FindConnectorByType(SymbolType.Pneumatic);
						v_internalPilotLabelL_hyd = v_pilotComp.FindConnectorByType(SymbolType.Hydraulic);
						if (v_pltl != null)
						{
							v_pilotComp.reference_x -= v_reference_x_conn * 3d / 4d;
						}
					}
					if (v_pltl != null)
					{
						v_layout.Add(v_pltl.GraphProps.Layers[0].Clone(true, true));
					}
					if (v_extsupl != null)
					{
						v_layout.Add(v_extsupl.GraphProps.Layers[0].Clone(true, true));
					}
					if (v_spring_l != null)
					{
						v_layout.Add(v_spring_l.GraphProps.Layers[0].Clone(true, true));
					}
					// A left dom part is preceded by EXTL3 when a spring is also present. It is
					// appended with its own counter, so the body count is not affected, but
					// v_offsetShift still advances past it.
					if (v_domplt != null)
					{
						if (v_spring_l != null)
						{
							v_layout.Add(v_extl3.GraphProps.Layers[0].Clone(true, true));
						}
						int v_dom_count = 0;
						AppendBodySegment(v_domplt, v_layout, ref v_offsetShift, ref v_dom_count);
					}
				}
				#endregion

				#region Adding selected bodies:
				// For each selected body, a copy of the CON layer is placed first at the current
				// offset when that body's flag is set. AppendBodySegment then appends the body and
				// advances v_offsetShift and the counter. Bodies are added in order 1 to 4, and
				// null bodies are skipped.
				int v_body_count = 0;
				if (v_body1_selected_comp != null)
				{
					if (_f38e1_)
					{
						AddLayerCopy(v_layout, v_domsym, v_offsetShift);
					}
					AppendBodySegment(v_body1_selected_comp, v_layout, ref v_offsetShift, ref v_body_count);
				}
				if (v_body2_selected_comp != null)
				{
					if (_f38e2_)
					{
						AddLayerCopy(v_layout, v_domsym, v_offsetShift);
					}
					AppendBodySegment(v_body2_selected_comp, v_layout, ref v_offsetShift, ref v_body_count);
				}
				if (v_body3_selected_comp != null)
				{
					if (_f38e3_)
					{
						AddLayerCopy(v_layout, v_domsym, v_offsetShift);
					}
					AppendBodySegment(v_body3_selected_comp, v_layout, ref v_offsetShift, ref v_body_count);
				}
				if (v_body4_selected_comp != null)
				{
					if (_f38e4_)
					{
						AddLayerCopy(v_layout, v_domsym, v_offsetShift);
					}
					AppendBodySegment(v_body4_selected_comp, v_layout, ref v_offsetShift, ref v_body_count);
				}
				#endregion

				#region -- ADD PARTS ON THE RIGHT SIDE OF THE VALVE --
				// In non-inline mode the right side is delegated to _f38f8_ with direction +1,
				// using the right-side parts and offsets.
				if (!v_compose_inline)
				{
					_f38f8_(1d, v_reference_x_conn, v_reference_y_conn, v_pltr, v_extr3, v_extv1, v_extv2, v_extsupr, v_servhtr, v_spnbt, v_dompbt, v_mechr_selected_comp, v_pilotr_selected_comp, v_springr_selected_comp, v_offsetR1, v_offsetR2, v_offsetR3, v_offsetR4, v_pilotOffsetR1, v_pilotOffsetR2, v_springR_length, v_pilotR_length, v_springR_widthFL, v_spring_r, v_layout, ref v_offsetShift, ref v_internalPilotLabelR_mech, ref v_internalPilotLabelR_elec, ref v_internalPilotLabelR_pneu, ref v_internalPilotLabelR_hyd);
				}
				else
				{
					bool v_needs_extr1 = false;
					bool v_needs_extr2 = false;
					// The right side mirrors the left, but its parts come after the bodies. They
					// go through AddLayerCopy at v_offsetShift, and their reach is measured relative to
					// that shift.
					if (v_dompbt != null)
					{
						if (v_spring_r != null)
						{
							AddLayerCopy(v_layout, v_extr3, v_offsetShift);
						}
						int v_dom_count = 0;
						AppendBodySegment(v_dompbt, v_layout, ref v_offsetShift, ref v_dom_count);
					}
					if (v_springr_selected_comp != null)
					{
						ComponentGraphics.LayerInfo v_mechComp = AddLayerCopy(v_layout, v_springr_selected_comp, v_offsetShift);
						v_internalPilotLabelR_mech = v_mechComp.FindConnectorByType(SymbolType.MechanicalLabel);
						if (v_mechr_selected_comp != null || v_pilotr_selected_comp != null)
						{
							v_mechComp._f247_ = 0.7;
							v_mechComp.reference_y -= v_reference_y_conn / 2d;
							if (v_spring_r != null && v_pltr == null)
							{
								v_mechComp.reference_x += v_reference_x_conn * 3d / 4d;
							}
						}
						if (v_mechr_selected_comp != null && v_pilotr_selected_comp != null)
						{
							v_mechComp.reference_x += v_reference_x_conn * 3d / 4d;
						}
						if (v_pltr != null)
						{
							v_mechComp.reference_x += v_reference_x_conn * 3d / 4d;
						}
						// Reach is measured past v_offsetShift. For example, a shift of 96 and a
						// reference_x of 114 give 18, which needs EXTR1 only. A difference above
						// 24 needs EXTR2.
						if (v_mechComp.reference_x - v_offsetShift > 0d)
						{
							v_needs_extr1 = true;
						}
						if (v_mechComp.reference_x - v_offsetShift > v_reference_x_conn)
						{
							v_needs_extr2 = true;
						}
					}
					if (v_mechr_selected_comp != null)
					{
						ComponentGraphics.LayerInfo v_manualComp = AddLayerCopy(v_layout, v_mechr_selected_comp, v_offsetShift);
						if (v_pilotr_selected_comp != null)
						{
							v_manualComp._f247_ = 0.7;
							v_manualComp.reference_y -= v_reference_y_conn / 2d;
							if (v_spring_r != null && v_pltr == null)
							{
								v_manualComp.reference_x += v_reference_x_conn * 3d / 4d;
							}
						}
						if (v_pltr != null)
						{
							v_manualComp.reference_x += v_reference_x_conn * 3d / 4d;
						}
						if (v_manualComp.reference_x - v_offsetShift > 0d)
						{
							v_needs_extr1 = true;
						}
						if (v_manualComp.reference_x - v_offsetShift > v_reference_x_conn)
						{
							v_needs_extr2 = true;
						}
					}
					if (v_needs_extr2)
					{
						AddLayerCopy(v_layout, v_extr2, v_offsetShift);
					}
					else if (v_needs_extr1)
					{
						AddLayerCopy(v_layout, v_extr1, v_offsetShift);
					}
					if (v_pilotr_selected_comp != null)
					{
						ComponentGraphics.LayerInfo v_pilotComp = AddLayerCopy(v_layout, v_pilotr_selected_comp, v_offsetShift);
						v_internalPilotLabelR_elec = v_pilotComp.FindConnectorByType(SymbolType.ElectricLabel);
						v_internalPilotLabelR_pneu = v_pilotComp.FindConnectorByType(SymbolType.Pneumatic);
						v_internalPilotLabelR_hyd = v_pilotComp.FindConnectorByType(SymbolType.Hydraulic);
						if (v_pltr != null)
						{
							v_pilotComp.reference_x += v_reference_x_conn * 3d / 4d;
						}
					}
					if (v_pltr != null)
					{
						AddLayerCopy(v_layout, v_pltr, v_offsetShift);
					}
					if (v_extsupr != null)
					{
						AddLayerCopy(v_layout, v_extsupr, v_offsetShift);
					}
					if (v_spring_r != null)
					{
						AddLayerCopy(v_layout, v_spring_r, v_offsetShift);
					}
				}
				#endregion

				// With an empty layout the old layers are left exactly as they were.
				if (v_layout.Count > 0)
				{
					// Every existing layer that has connectors is indexed by name. The corner is
					// the first connector of the last layer whose name starts with CON. Duplicate
					// layer names or connector IDs make Add throw before the layers are replaced.
					PointD v_prevReferenceCorner = new PointD(); // Corner where connectors are attached, might not be origin.
					Dictionary<string, ComponentGraphics.LayerInfo> v_prevLayers = new Dictionary<string, ComponentGraphics.LayerInfo>();
					Dictionary<long, PointD> v_prevConnLocations = new Dictionary<long, PointD>();
					foreach (ComponentGraphics.LayerInfo v_prevLayer in GraphProps.Layers)
					{
						if (v_prevLayer.LayerConnectors != null && v_prevLayer.LayerConnectors.Length > 0)
						{
							v_prevLayers.Add(v_prevLayer.name, v_prevLayer);
							if (v_prevLayer.name.StartsWith("CON"))
							{
								v_prevReferenceCorner = v_prevLayer.LayerConnectors[0].Origin;
							}
							foreach (FTConnector v_prevConn in v_prevLayer.LayerConnectors)
							{
								v_prevConnLocations.Add(v_prevConn.ID, v_prevConn.Origin);
							}
						}
					}

					// Adding the selected layers to the component:
					int v_index3 = 0;
					// From here on the old Layers array is replaced by the new one.
					GraphProps.Layers = new ComponentGraphics.LayerInfo[v_layout.Count];

					#region Grouping layers
					foreach (ComponentGraphics.LayerInfo v_layer2 in v_layout)
					{
						GraphProps.Layers[v_index3++] = v_layer2;

						// making sure that any existing connections are not lost
						if (v_prevLayers.ContainsKey(v_layer2.name))
						{
							ComponentGraphics.LayerInfo v_matchingLayer = v_prevLayers[v_layer2.name];
							v_layer2.reference_x_before_move = v_matchingLayer.reference_x_before_move;
							v_layer2.reference_y_before_move = v_matchingLayer.reference_y_before_move;
							try
							{
								// For EXTSUPL and EXTSUPR, the saved position of the old single
								// connector is replaced by the new template connector's position.
								// The write-back after Rescale therefore places it at the new
								// spot. Any exception in this check is ignored.
								if (v_layer2.name == "EXTSUPL" || v_layer2.name == "EXTSUPR")
								{
									if (v_layer2.LayerConnectors != null && v_layer2.LayerConnectors.Length == 1 && v_matchingLayer.LayerConnectors != null && v_matchingLayer.LayerConnectors.Length == 1 && v_conns_pos.ContainsKey(v_matchingLayer.LayerConnectors[0]))
									{
										v_conns_pos[v_matchingLayer.LayerConnectors[0]] = v_layer2.LayerConnectors[0].GraphProps._f3a8a_;
									}
								}
							}
							catch (Exception)
							{
							}
							v_layer2.LayerConnectors = v_matchingLayer.LayerConnectors;
							v_prevLayers.Remove(v_layer2.name);
						}
						else if (v_layer2.LayerConnectors != null)
						{
							#region Setting component for each connector
							// Connectors on brand-new layers are bound to this component.
							foreach (FTConnector v_conn in v_layer2.LayerConnectors)
							{
								v_conn.component = this;
							}
							#endregion
						}
					}
					#endregion
					#region Deleting all unattached conduits
					// Connectors on dropped layers are handled only when
					// remove_lost_connector_obects is set. The side is chosen by whether the layer
					// name ends in R, ignoring case.
					if (remove_lost_connector_obects && v_prevLayers.Count > 0)
					{
						foreach (ComponentGraphics.LayerInfo v_prevLayer in v_prevLayers.Values)
						{
							foreach (FTConnector v_prevConn in v_prevLayer.LayerConnectors)
							{
								if (v_prevConn.ConnectionType == SymbolType.Pneumatic || v_prevConn.ConnectionType == SymbolType.Hydraulic)
								{
									FTConnector v_pneuLabel = v_prevLayer.name.ToUpper().EndsWith("R") ? v_internalPilotLabelR_pneu : v_internalPilotLabelL_pneu;
									FTConnector v_hydLabel = v_prevLayer.name.ToUpper().EndsWith("R") ? v_internalPilotLabelR_hyd : v_internalPilotLabelL_hyd;
									FTConnector v_newLabel = v_prevConn.ConnectionType == SymbolType.Pneumatic ? v_pneuLabel : v_hydLabel;

									// When a new label exists with the same _f2e1f_, the
									// designation, the two-way connection, the line and _f3a9a_
									// move to it. Line ends shift by the position difference; for
									// example, an old connector at (10,20) and a new one at
									// (16,20) move by (6,0).
									if (v_newLabel != null && v_newLabel._f2e1f_ == v_prevConn._f2e1f_)
									{
										v_newLabel.designation = v_prevConn.designation;
										if (v_prevConn.connection != null)
										{
											v_newLabel.connection = v_prevConn.connection;
											v_newLabel.connection.connection = v_newLabel;
											v_prevConn.connection = null;
											if (v_prevConn.line != null)
											{
												v_newLabel.line = v_prevConn.line;
												v_newLabel.line.connector = v_newLabel;
												v_prevConn.line = null;
												v_newLabel.AdjustLineEnds(v_newLabel, v_newLabel.GraphProps._f3a8a_.X - v_prevConn.GraphProps._f3a8a_.X, v_newLabel.GraphProps._f3a8a_.Y - v_prevConn.GraphProps._f3a8a_.Y);
											}
											else
											{
												v_newLabel.connection.AdjustLineEnds(v_newLabel, v_newLabel.GraphProps._f3a8a_.X - v_prevConn.GraphProps._f3a8a_.X, v_newLabel.GraphProps._f3a8a_.Y - v_prevConn.GraphProps._f3a8a_.Y);
											}
										}
										if (v_prevConn._f3a9a_ != null)
										{
											v_newLabel._f3a9a_ = v_prevConn._f3a9a_;
											v_newLabel._f3a9a_.attached_object = v_newLabel;
											v_prevConn._f3a9a_ = null;
										}
									}
									else
									{
										// Without a matching label, the old connector is
										// disconnected. Its _f3a9a_ is removed from its group and
										// from the circuit, and so is the component returned by
										// _f3ab0_.
										if (v_prevConn.connection != null)
										{
											v_prevConn.Disconnect();
										}
										if (v_prevConn._f3a9a_ != null)
										{
											if (v_prevConn._f3a9a_.GroupParent != null && v_prevConn._f3a9a_.GroupParent.group_members.Contains(v_prevConn._f3a9a_))
											{
												v_prevConn._f3a9a_.GroupParent.group_members.Remove(v_prevConn._f3a9a_);
											}
											FTCircuit._f2f4f_(circ_comps, v_prevConn._f3a9a_);
										}
										FTComponent v_mline = v_prevConn._f3ab0_(circ_comps);
										if (v_mline != null)
										{
											if (v_prevConn.component.GroupParent != null && v_prevConn.component.GroupParent.group_members.Contains(v_mline))
											{
												v_prevConn.component.GroupParent.group_members.Remove(v_mline);
											}
											FTCircuit._f2f4f_(circ_comps, v_mline);
										}
									}
								}
								else if (v_prevConn.ConnectionType == SymbolType.MechanicalLabel || v_prevConn.ConnectionType == SymbolType.ElectricLabel)
								{
									// The mechanical label side is chosen by the substring MECHR,
									// and the electric side by a trailing R. Only the designation
									// and _f3a9a_ are moved, and connections are left untouched.
									FTConnector v_mechLabel = v_prevLayer.name.ToUpper().Contains("MECHR") ? v_internalPilotLabelR_mech : v_internalPilotLabelL_mech;
									FTConnector v_electricLabel = v_prevLayer.name.ToUpper().EndsWith("R") ? v_internalPilotLabelR_elec : v_internalPilotLabelL_elec;
									FTConnector v_prevLabel = v_prevConn.ConnectionType == SymbolType.MechanicalLabel ? v_mechLabel : v_electricLabel;

									if (v_prevLabel != null)
									{
										v_prevLabel.designation = v_prevConn.designation;
										if (v_prevConn._f3a9a_ != null)
										{
											v_prevLabel._f3a9a_ = v_prevConn._f3a9a_;
											v_prevLabel._f3a9a_.attached_object = v_prevLabel;
											v_prevConn._f3a9a_ = null;
										}
									}
								}
							}
						}
					}
					#endregion

					#region Taking care of empty groups
					// A group left with fewer than two members is removed from the circuit and
					// detached from this component.
					if (GroupParent != null && GroupParent.group_members.Count < 2)
					{
						FTCircuit._f2f4f_(circ_comps, GroupParent);
						GroupParent = null;
						GraphProps.parent = null;
					}
					#endregion

					// Rescale rescales the layers, but origin, extent and the corner values are
					// saved and restored so the symbol's placement is not changed by it.
					PointD v_origin = GraphProps.origin;
					// Rescale changes the layers, but origin, extent and the corner values are put
					// back afterwards.
					SizeD v_extent = GraphProps.extent;
					PointD v_corner = GraphProps._f3603_;
					SizeD v_cornerExtent = GraphProps._f3604_;
					GraphProps.Rescale(v_scale_factor, true, false);

					GraphProps.origin = v_origin;
					GraphProps.extent = v_extent;
					GraphProps._f3603_ = v_corner;
					GraphProps._f3604_ = v_cornerExtent;

					// Connector positions saved at the start, or replaced for EXTSUPL and EXTSUPR,
					// are written back over whatever Rescale produced.
					foreach (FTConnector v_conn in GetAllConnectors())
					{
						if (v_conns_pos.ContainsKey(v_conn))
						{
							v_conn.GraphProps._f3a8a_ = v_conns_pos[v_conn];
						}
					}

					// The bounds start at 0, so the box always contains the point 0,0.
					double v_minx = 0d;
					double v_maxx = 0d;
					double v_miny = 0d;
					double v_maxy = 0d;
					double v_corner_shift = 0d;
					#region Locating the new origin
					foreach (ComponentGraphics.LayerInfo v_col in GraphProps.Layers)
					{
						RectangleD v_r = v_col.GetRealExtent();
						if (v_r.X < v_minx)
						{
							v_minx = v_r.X;
						}
						if (v_r.X + v_r.Width > v_maxx)
						{
							v_maxx = v_r.X + v_r.Width;
						}
						if (v_r.Y < v_miny)
						{
							v_miny = v_r.Y;
						}
						if (v_r.Y + v_r.Height > v_maxy)
						{
							v_maxy = v_r.Y + v_r.Height;
						}
					}

					// Example: layers spanning x from -30 to 90 give a centre of 30, and shifting
					// every reference_x by -30 gives a span of -60 to 60.
					double v_center_x = (v_minx + v_maxx) / 2.0;
					double v_center_y = (v_miny + v_maxy) / 2.0;

					foreach (ComponentGraphics.LayerInfo v_col in GraphProps.Layers)
					{
						v_col.reference_x -= v_center_x;
						v_col.reference_y -= v_center_y;

						// The corner shift is the X movement of the CON layer's first connector
						// relative to the corner saved before the rebuild. If several CON layers
						// exist, the last one wins.
						if (v_col.name.StartsWith("CON") && v_col.LayerConnectors != null && v_col.LayerConnectors.Length > 0)
						{
							PointD v_newReferenceCorner = v_col.LayerConnectors[0].Origin;
							v_corner_shift = v_newReferenceCorner.X - v_prevReferenceCorner.X;
						}
					}
					#endregion

					RectangleD v_new_extent = GraphProps.GetRealExtent();
					// When _f4083_ accepts the corner shift, the origin moves so the new extent
					// stays centred on the old centre. For example, origin x 100 with old width 80
					// and new width 120 gives 100 + 40 - 60 = 80.
					if (FTCompare._f4083_(v_corner_shift))
					{
						GraphProps.origin = new PointD((GraphProps.origin.X + GraphProps.extent.Width / 2d) - (v_new_extent.Width / 2d), (GraphProps.origin.Y + GraphProps.extent.Height / 2d) - (v_new_extent.Height / 2d));
					}
					else
					{
						// Moving the new origin to account for the expanded graphics.
						double v_shift_x = _f3595_(1, v_rotation, v_corner_shift * v_scale_x, 0d);
						double v_shift_y = _f3595_(0, v_rotation, v_corner_shift * v_scale_x, 0d);
						GraphProps.origin = new PointD((GraphProps.origin.X - v_shift_x) + GraphProps.extent.Width / 2d - v_new_extent.Width / 2d, (GraphProps.origin.Y - v_shift_y) + GraphProps.extent.Height / 2d - v_new_extent.Height / 2d);
					}
					// The extent is updated only after the origin, because the origin formulas
					// read the old extent.
					GraphProps.extent = new SizeD(v_new_extent.Width, v_new_extent.Height);

					if (remove_lost_connector_obects)
					{
						#region Moving conduits shortened by new alignments:
						// Each attached _f3a9a_ is moved by exactly how far its connector moved
						// since before the rebuild. Only connectors whose ID existed before are
						// considered.
						foreach (FTConnector v_moved in GetAllConnectors())
						{
							if (v_moved._f3a9a_ != null && v_prevConnLocations.ContainsKey(v_moved.ID))
							{
								ref PointD pos = ref v_moved._f3a9a_.GraphProps.origin;
								PointD newPos = v_moved.Origin;
								var newXDif = newPos.X - v_prevConnLocations[v_moved.ID].X;
								var newYDif = newPos.Y - v_prevConnLocations[v_moved.ID].Y;
								pos.Offset(newXDif, newYDif);
							}
						}
						#endregion
					}
					#region Updating anything depending of GraphProps that has not been updated:
					// This clears the pending flag on connectors and re-adds a flow marker only on
					// those that are visible.
					foreach (FTConnector v_pending in GetAllConnectors())
					{
						if (v_pending._f3a9d_)
						{
							v_pending._f3a9d_ = false;
							if (v_pending.GraphProps.visible)
							{
								v_pending.AddFlowMarker(circ_comps.basic_unit, false);
							}
						}
					}
					#endregion
				}
			}
			catch { }

			// Rotation and both scale values are restored, whether or not the rebuild succeeded.
			GraphProps.rotation = v_rotation;
			GraphProps._f247_ = v_scale_x;
			GraphProps._f248_ = v_scale_y;
		}
	}
}
