using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace GalriVia
{
	public partial class FTComponent : FTObject, System.Collections.IEnumerable
	{
		/*
		Map out spacing for an inserted x-spring and related component.
		*/
		private static void _f38f7_(bool shiftActuators, FTComponent pilot, FTComponent act_man, 
									FTComponent act_elpneu, FTComponent act_mech,
			out int act_elpneu_y_pos, out int spring_y_pos, out int act_mech_y_pos, 
			out int act_man_y_pos, out int act_elpneu_x_pos, out int act_mech_x_pos,
			out int act_man_x_pos, out double act_mech_xy_scal, out double act_man_xy_scal)
		{
			// Initialize variables (don't want get unassigned variables error)
			act_elpneu_y_pos = 0;
			// Every output starts at the unshifted position with scale 1, so with no pilot and no
			// actuators the caller draws everything in place at full size.
			spring_y_pos = 0;
			act_mech_y_pos = 0;
			act_man_y_pos = 0;
			act_elpneu_x_pos = 0;
			act_mech_x_pos = 0;
			act_man_x_pos = 0;
			act_mech_xy_scal = 1d;
			act_man_xy_scal = 1d;
			
			// If there is no pilot
			if (pilot == null)
			{
				// If act_elpneu != null
				if (act_elpneu != null)
				{
					// Move spring positions down by 1
					spring_y_pos += 1;
					act_man_y_pos += 1;
					act_mech_y_pos += 1;
				}
				// shiftActuators moves only the manual and mechanical actuators; the spring
				// position is left as it is, so these two can end up one step below the spring.
				if (shiftActuators)
				{
					// Move act_man up by 1
					act_man_y_pos += 1;
					// Move act_mech up by 1
					act_mech_y_pos += 1;
				}
				
				// If act_mech != null
				if (act_mech != null)
				{
					// Move act_man up by 1
					act_man_y_pos += 1;
				}
			}
			// Else there is a pilot
			else
			{
				// Shift all positions to the right by 1
				act_elpneu_x_pos += 1;
				act_man_x_pos += 1;
				act_mech_x_pos += 1;
				// If act_elpneu != null
				if (act_elpneu != null)
				{
					// Move spring positions down by 1
					spring_y_pos += 1;
					act_man_y_pos += 1;
					act_mech_y_pos += 1;
				}
				// If act_mech != null
				if (act_mech != null)
				{
					// Move spring and act_man positions down by 1
					spring_y_pos += 1;
					act_man_y_pos += 1;
				}
				// If act_man != null
				if (act_man != null)
				{
					// Move spring position down by 1
					spring_y_pos += 1;
				}
				// Keep the spring at least one position down
				if (spring_y_pos < 1)
				{
					// With a pilot the spring is always at least one step down, so the spring
					// branch below inserts extv_1 once two or more actuators push it to 2, and
					// extv_2 only when all three push it to 3.
					spring_y_pos += 1;
				}
			}

			// Shrink manual actuator if mechanical is present
			if (act_man_y_pos > 0 || act_man_x_pos > 0 || act_mech != null)
			{
				// The manual actuator shrinks whenever it is offset in either direction or a
				// mechanical actuator shares the slot. The test reads the offsets, so a pilot
				// alone (x offset 1) is enough to scale it to 0.75.
				act_man_xy_scal = 0.75d;
			}
			
			// Shrink mechanical actuator if manual is present
			if (act_mech_y_pos > 0 || act_mech_x_pos > 0 || act_man != null)
			{
				// Same rule for the mechanical actuator: any offset or a manual actuator beside it
				// scales it to 0.75.
				act_mech_xy_scal = 0.75d;
			}
		}

		/*
		Inserts the command for a x-spring and related components. 
		
		This function inserts the spring command and any related components (pilot, act_man, etc.).
		*/
		private void _f38f8_(double dir, double cellWidth, double cellHeight, 
							 FTComponent pilot, FTComponent ext_3, FTComponent extv_1, FTComponent extv_2, FTComponent extsup, FTComponent pl_air_ex, FTComponent pl_air_ex2, 
							 FTComponent dom, 
							 FTComponent act_man, FTComponent act_elpneu, FTComponent act_mech, 
							 int act_elpneu_y_pos, int spring_y_pos, int act_mech_y_pos, int act_man_y_pos, int act_elpneu_x_pos, int act_mech_x_pos, int act_man_x_pos, 
							 double act_mech_xy_scal, double act_man_xy_scal, 
							 FTComponent spring, 
							 List<ComponentGraphics.LayerInfo> layers, 
							 ref double x, 
							 ref FTConnector mech, ref FTConnector el, ref FTConnector pneu, ref FTConnector hyd)
		{
			// If there is a dominant component
			if (dom != null && dir > 0)
			{
				// If there is a spring
				if (spring != null)
				{
					// With dir > 0 the dominant part and its spring extension go first; with dir <
					// 0 they are appended last, so the dominant always sits on the outer side in
					// the drawing direction.
					AddLayerCopy(layers, ext_3, x);
				}

				// Insert dominant
				// (modifies parameters layers and reference)
				int dom_lyr_num = 0;
				AppendBodySegment(dom, layers, ref x, ref dom_lyr_num);
			}

			// If the pilot exists insert it
			if (pilot != null)
			{
				AddLayerCopy(layers, pilot, x);
			}
			// Insert the electric/pneumatic/hydraulic actuator
			if (act_elpneu != null)
			{
				ComponentGraphics.LayerInfo lyrs = AddLayerCopy(layers, act_elpneu, x);
				// The connectors are taken from the inserted copy, and the ref parameters are
				// overwritten only for actuators that exist; otherwise the caller's values stay.
				el = lyrs.FindConnectorByType(SymbolType.ElectricLabel);
				pneu = lyrs.FindConnectorByType(SymbolType.Pneumatic);
				hyd = lyrs.FindConnectorByType(SymbolType.Hydraulic);

				// Actuator offsets are in layout steps: one vertical step is half a cell height
				// (upward in these coordinates), one horizontal step is three quarters of a cell
				// width signed by dir. Example: cellHeight 20 and act_elpneu_y_pos 1 raise the
				// layer by 10.
				lyrs.reference_y -= cellHeight / 2 * act_elpneu_y_pos;
				lyrs.reference_x += dir * (cellWidth * 3 / 4 * act_elpneu_x_pos);
			}
			// Insert the mechanical actuator
			if (act_mech != null)
			{
				ComponentGraphics.LayerInfo lyrs = AddLayerCopy(layers, act_mech, x);
				mech = lyrs.FindConnectorByType(SymbolType.MechanicalLabel);

				lyrs.reference_y -= cellHeight / 2 * act_mech_y_pos;
				lyrs.reference_x += dir * (cellWidth * 3 / 4 * act_mech_x_pos);

				// Scaling runs after the reference is moved, and it changes only the layer's scale
				// fields and vertical lines, not the offset just applied.
				FTComponent._f38f9_(act_mech_xy_scal, lyrs);
			}
			// Insert a manual actuator
			if (act_man != null)
			{
				ComponentGraphics.LayerInfo lyrs = AddLayerCopy(layers, act_man, x);

				lyrs.reference_y -= cellHeight / 2 * act_man_y_pos;
				lyrs.reference_x += dir * (cellWidth * 3 / 4 * act_man_x_pos);

				FTComponent._f38f9_(act_man_xy_scal, lyrs);
			}

			// Insert the spring itself
			if (spring != null)
			{
				AddLayerCopy(layers, spring, x).reference_y -= cellHeight / 2 * spring_y_pos;
				// The vertical extension is chosen by the spring's own offset: above 2 uses
				// extv_2, above 1 uses extv_1, and 1 or less adds none.
				if (spring_y_pos > 2)
				{
					AddLayerCopy(layers, extv_2, x);
				}
				else if (spring_y_pos > 1)
				{
					AddLayerCopy(layers, extv_1, x);
				}
			}

			// Insert the pressure ext/sup
			if (extsup != null)
			{
				// The returned connector is discarded, so unlike the actuator above, pneu is not
				// updated from the supply part.
				AddLayerCopy(layers, extsup, x).FindConnectorByType(SymbolType.Pneumatic);
			}

			// Insert the primary air extension components
			if (pl_air_ex != null)
			{
				AddLayerCopy(layers, pl_air_ex, x);
			}
			if (pl_air_ex2 != null)
			{
				AddLayerCopy(layers, pl_air_ex2, x);
			}

			// If there is a dominant component
			if (dom != null && dir < 0)
			{
				// If there is a spring
				if (spring != null)
				{
					// In the reversed direction the first layer of ext_3 is cloned and added
					// directly instead of going through AddLayerCopy, as the forward branch does.
					layers.Add(ext_3.GraphProps.Layers[0].Clone(true, true));
				}

				// Insert dominant
				// (modifies parameters layers and reference)
				int dom_lyr_num = 0;
				AppendBodySegment(dom, layers, ref x, ref dom_lyr_num);
			}
		}

	/*
	Adjusts a ComponenGraphics layer to fit the XY scale passed in.

	This function is specificially used for mechanical and manual actuators
	but can be used for any ComponentGraphics object layer. It iterates through
	each LineDrawCommand in the layer, compares its endpoints and scales the
	line only if the x1 and x2 values are the same.
	*/
	private static void _f38f9_(double act_xy_scal, ComponentGraphics.LayerInfo layer)
	{
		// Handle scale expansion
		layer._f247_ = act_xy_scal;
		// Both axes get the same factor; the loop below then adjusts lines that must keep their
		// length despite this scale.
		layer._f248_ = act_xy_scal;

		// If scale is different (i.e. not standard 1)
		if (!FTCompare._f3bf1_(act_xy_scal, 1f))
		{
			// Initalize a new array of the same length as passed in array
			ComponentGraphics.LayerInfo.LayerPrimitive[] act_xy_scal_adj = new ComponentGraphics.LayerInfo.LayerPrimitive[layer.get_prim_count];

			// For each line drawing command
			int i = 0;
			// Commands are cloned, and the layer is replaced in one call afterwards, so the source
			// layer's commands are never changed while they are iterated. The array size comes
			// from get_prim_count and must match the number of commands enumerated.
			foreach (ComponentGraphics.LayerInfo.LayerPrimitive command in layer._f37e1_)
			{
				// Copy from the original layer
				act_xy_scal_adj[i] = command.Clone();

				// Ensure the scaling is in fact needed
				if (act_xy_scal_adj[i]._f36d0_ == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line
					&& FTCompare._f3bf1_(act_xy_scal_adj[i].x1, act_xy_scal_adj[i].x2)
					&& FTCompare._f4083_(act_xy_scal_adj[i].x1)
					&& FTCompare._f4083_(act_xy_scal_adj[i].y1))
				{
					// Only vertical lines starting at the local origin (x1 equal to x2, and x1, y1
					// passing _f4083_) get y2 divided by the scale. With 0.75 a y2 of 15 becomes
					// 20, and after the 0.75 layer scale it is drawn 15 long again.
					act_xy_scal_adj[i].y2 /= act_xy_scal;
				}
				// Increment i for next layer
				i++;
			}

			// Add back to the layers
			layer._f37e4_(act_xy_scal_adj);
		}
	}
		/// <summary>
		/// Gets the position of the designation text and related position for a connector.
		/// </summary>
		private static PointD _f353c_(FTComponent comp, FTConnector con,
			out ComponentGraphics.TextAlignHor xAlign, out ComponentGraphics.TextAlignVer yAlign, double spacing, FTKB kb)
		{
			// Check if client provided custom designation position data exists for this connector
			try
			{
				// First choice is the custom position from the symbol specification, looked up by
				// the upper-cased symbol name and connector key. Any exception here is swallowed
				// and falls through to the next method.
				if (con != null && !string.IsNullOrEmpty(con._f2e1f_) && !string.IsNullOrEmpty(comp.DKI.sym_name))
				{
					string lib_key = comp.DKI.sym_name.ToUpper();
					if ((SharedResources.SymbolSpecification != null) && SharedResources.SymbolSpecification.ContainsKey(lib_key))
					{
						SymbolSpec def = SharedResources.SymbolSpecification[lib_key];

						if ((def.con_descr_pos != null) && def.con_descr_pos.ContainsKey(con._f2e1f_.ToUpper()))
						{
							ConnectorDescriptionPosition descrPos = def.con_descr_pos[con._f2e1f_.ToUpper()];

							xAlign = descrPos._f2ff8_;
							yAlign = descrPos._f2ff7_;

							double x = con.Center.X;
							double y = con.Center.Y;

							// The specified offset is measured from a corner, so the anchor is
							// first moved back by the text-box size (10) for right or bottom
							// alignment and by half of it (5) for center alignment.
							if (xAlign == ComponentGraphics.TextAlignHor.Right)
							{
								x -= 10;
							}
							else if (xAlign == ComponentGraphics.TextAlignHor.Center)
							{
								x -= 5;
							}
							if (yAlign == ComponentGraphics.TextAlignVer.Bottom)
							{
								y -= 10;
							}
							else if (yAlign == ComponentGraphics.TextAlignVer.Center)
							{
								y -= 5;
							}

							return new PointD(x + descrPos._f3e42_.X, y + descrPos._f3e42_.Y);
						}
					}
				}
			}
			catch
			{
			}

			string industry_standard = "?";

			try
			{
				// Second choice is the component's own placement. The fallback below is reached
				// only if that call throws.
				return comp._f353c_(kb, con, out xAlign, out yAlign, ref industry_standard, true, spacing);
			}
			catch
			{
			}

			xAlign = ComponentGraphics.TextAlignHor.Center;
			yAlign = ComponentGraphics.TextAlignVer.Center;

			FTConnector.Pos pos = con._f3abc_();
			PointD p = con.Origin;

			// u and v are the connector direction components with the component's rotation undone.
			// Only their signs are used to pick the side of the text.
			double u = _f3595_(1, -comp.GraphProps.rotation, con.GraphProps._f3a8a_.X, con.GraphProps._f3a8a_.Y);
			double v = _f3595_(0, -comp.GraphProps.rotation, con.GraphProps._f3a8a_.X, con.GraphProps._f3a8a_.Y);

			if (pos == FTConnector.Pos._f3a9d_)
			{
				xAlign = ComponentGraphics.TextAlignHor.Right;
				p.X -= 5;

				// Both branches set Bottom alignment; only the vertical shift differs with the
				// sign of v.
				if (v < 0)
				{
					yAlign = ComponentGraphics.TextAlignVer.Bottom;
					p.Y += 10;
				}
				else
				{
					yAlign = ComponentGraphics.TextAlignVer.Bottom;
					p.Y -= 10;
				}
			}
			else if (pos == FTConnector.Pos.Right)
			{
				xAlign = ComponentGraphics.TextAlignHor.Left;
				p.X += 5;

				if (v < 0)
				{
					yAlign = ComponentGraphics.TextAlignVer.Bottom;
					p.Y += 10;
				}
				else
				{
					yAlign = ComponentGraphics.TextAlignVer.Bottom;
					p.Y -= 10;
				}
			}

			// This is a separate if rather than else-if, but a position matches only one side, so
			// at most one block adjusts p.
			if (pos == FTConnector.Pos.Top)
			{
				yAlign = ComponentGraphics.TextAlignVer.Bottom;
				p.Y -= 5;

				if (u < 0)
				{
					xAlign = ComponentGraphics.TextAlignHor.Right;
					p.X -= 10;
				}
				else
				{
					xAlign = ComponentGraphics.TextAlignHor.Left;
					p.X += 10;
				}
			}
			else if (pos == FTConnector.Pos.Bottom)
			{
				yAlign = ComponentGraphics.TextAlignVer.Top;
				p.Y += 5;

				if (u < 0)
				{
					xAlign = ComponentGraphics.TextAlignHor.Right;
					p.X -= 10;
				}
				else
				{
					xAlign = ComponentGraphics.TextAlignHor.Left;
					p.X += 10;
				}
			}

			return new PointD(p.X, p.Y);
		}

		/// <summary>
		/// Creates a designation for a connector.
		/// </summary>
		public static FTComponent CreateConnectorDesignation(FTCircuit circ,
			FTConnector con, string newDesignation,
			ComponentGraphics.FTTextBox.TextFrameStyle frameStyle, bool display_checked, bool makeVisible, bool framed, double textHeight = 0)
		{
			// If there's a component's designation at the connector,
			// then update or create a designation.
			try
			{
				// Used in graphics operations.
				FTComponent text = null;

				// Update the designation.
				con.designation = newDesignation;

				// A text is shown and created only when display is checked and the new designation
				// is non-empty; an empty designation hides any existing text.
				bool noSeparateGraphs = display_checked && con.designation != null && con.designation.Length > 0;

				// Assume no designation has to be created.
				bool createText = false;

				// Designation is automatically set to component's, need to concatenate from component's designation rather than with . separator
				bool isComponentDesignation = con._f3a98_ != null && con._f3a98_._f3a79_;

				// Determine which connectors.
				FTComponent existingText = isComponentDesignation ? con.component._f34ef_ : con._f3a9a_;

				// Update/create the designation...
				string[] lines = new string[1];
				// A designation that is the component's own is written back to the component and
				// shown without the "." separator; otherwise the text reads component.connector.
				if (isComponentDesignation)
				{
					con.component.designation = newDesignation;
					con.component._f34d7_._f39ce_ = false;

					lines[0] = con.component.designation + FTConst.DotObjectID;
				}
				else
					lines[0] = con.component.designation + "." + con.designation + FTConst.DotObjectID;

				if (existingText != null)
				{
					// The stored text is looked up in the circuit by ID. If it is no longer there,
					// a new one is created as if none existed.
					FTComponent found = circ.FindComponent(existingText.ID);
					if (found != null)
					{
						found.GraphProps.text_box.LinkNames = lines;

						// Visibility is forced only in Individual mode; flag1 is always updated.
						if (circ._f2db9_ == FTCircuit._f2db8_.Individual)
							found.GraphProps.visible = noSeparateGraphs;
						found.GraphProps.flag1 = noSeparateGraphs;
					}
					else
						createText = noSeparateGraphs;
				}
				else
					createText = noSeparateGraphs;

				// If no text component exists, create one.
				if (createText)
				{
					// Create the text element...
					text = new FTComponent(ObjectType.Text, con.component._f397c_, false);

					ComponentGraphics.TextAlignHor x_align = ComponentGraphics.TextAlignHor.Right;
					ComponentGraphics.TextAlignVer y_align = ComponentGraphics.TextAlignVer.Center;
					text.GraphProps.extent.Width = 10;
					text.GraphProps.extent.Height = 10;
					text.GraphProps.layer = circ.DrawingLayers._f2e4b_ ? con.component.GraphProps.layer : circ.DrawingLayers.currentLayer;

					if (isComponentDesignation)
					{
						// Passing null as the connector places the text for the component itself
						// rather than beside a connector.
						text.GraphProps.origin = _f353c_(con.component, null, out x_align, out y_align, circ.basic_unit, circ._f132f_);

						text.GraphProps.text_box = new ComponentGraphics.FTTextBox(lines,
							ComponentGraphics.FTTextBox.TextFontCategory._f661_, 0f, Color.Black, x_align, y_align, ComponentGraphics.FTTextBox.TextType._e191_);
						if (textHeight > 0)
							text.GraphProps.text_box.height = textHeight;

						con.component._f34ef_ = text;
						text.attached_object = con.component;

						if (frameStyle == ComponentGraphics.FTTextBox.TextFrameStyle.Default)
							frameStyle = framed ?
								ComponentGraphics.FTTextBox.TextFrameStyle.Rect :
								ComponentGraphics.FTTextBox.TextFrameStyle.None;

						text.GraphProps.text_box._f2dd3_ = frameStyle;
					}
					else
					{
						text.GraphProps.origin = _f353c_(con.component, con, out x_align, out y_align, circ.basic_unit, circ._f132f_);

						text.GraphProps.text_box = new ComponentGraphics.FTTextBox(lines, 
							ComponentGraphics.FTTextBox.TextFontCategory._e197_, 0f, Color.Black, x_align, y_align, ComponentGraphics.FTTextBox.TextType._e191_);
						if (textHeight > 0)
							text.GraphProps.text_box.height = textHeight;

						con._f3a9a_ = text;
						text.attached_object = con;
					}

					circ.Components.Add(text);
					// Called after the text is added, so the new text is included in what ResetAllCompPositions
					// does.
					circ.ResetAllCompPositions();

					// These fields are reset to 0, 1 and 1 before _f39a6_ aligns the text with the
					// component's scale and rotation about its centre.
					con.component.GraphProps.rotation_before_move = 0;
					con.component.GraphProps._f3611_ = 1;
					con.component.GraphProps._f3612_ = 1;

					double o_x, o_y;

					o_x = con.component.GraphProps.origin.X + con.component.GraphProps.extent.Width / 2;
					o_y = con.component.GraphProps.origin.Y + con.component.GraphProps.extent.Height / 2;

					// Apply the rank stuff.
					text._f39a6_(con.component, con.component.GraphProps._f247_, con.component.GraphProps._f248_, con.component.GraphProps.rotation, o_x, o_y, false, false);
					
					text.GraphProps.text_box.TextLines = new string[] { con.designation };

					text.GraphProps._f3641_();
				}

				return text;
			}
			catch { }

			// Any exception during update or creation gives null, the same as when no text had to
			// be created.
			return null;
		}

		public FTComponent[] _f38fc_(bool showText, double spacing, FTKB kb, HashSet<long> old_con_ids)
		{
			FTCircuit.ComponentList<FTComponent> texts = new FTCircuit.ComponentList<FTComponent>();

			foreach (FTConnector con in GetAllConnectors())
			{
				// Connectors that are hidden, already labelled, carry the component's designation
				// or have no key are skipped, so repeated calls do not duplicate texts.
				if (!con.GraphProps.visible || con._f3a9a_ != null) continue;
				if (con._f3a98_ != null && con._f3a98_._f3a79_) continue;
				if (string.IsNullOrEmpty(con._f2e1f_)) continue;
				if (string.IsNullOrEmpty(DKI.sym_name) && string.IsNullOrEmpty(_f34d1_.MoName) && string.IsNullOrEmpty(con.designation)) continue;
				
				string industry_standard = "";
				ComponentGraphics.TextAlignHor x_align = ComponentGraphics.TextAlignHor.Right;
				ComponentGraphics.TextAlignVer y_align = ComponentGraphics.TextAlignVer.Center;
				PointD dot_origin = con.Center;
				bool centerText = true;
				if (!string.IsNullOrEmpty(_f34d1_.MoName) && !string.IsNullOrEmpty(_f358e_))
				{
					// With a MoName and _f358e_ the text is centred on the connector with a 5,5
					// shift and no rotation; otherwise its placement comes from _f353c_ and is
					// rotated with the component below.
					dot_origin.Offset(-5.0, -5.0);
					x_align = ComponentGraphics.TextAlignHor.Center;
					y_align = ComponentGraphics.TextAlignVer.Center;
				}
				else
				{
					centerText = false;
					dot_origin = _f353c_(kb, con, out x_align, out y_align, ref industry_standard, true, spacing);
				}

				if (string.IsNullOrEmpty(con.designation))
					con.designation = industry_standard;

				// An empty designation or the "?" placeholder gets no text.
				if ((string.IsNullOrEmpty(con.designation)) || (con.designation == "?")) continue;

				// Skip connectors listed among the old connectors
				if (old_con_ids != null && old_con_ids.Contains(con.ID)) continue;

				// Create the text element...
				FTComponent text = new FTComponent(ObjectType.Text, _f397e_, false);

				text.GraphProps.extent.Width = 10;
				text.GraphProps.extent.Height = 10;
				text.GraphProps.layer = this.GraphProps.layer;
				text.GraphProps.origin = dot_origin;
				text.GraphProps.state = this.GraphProps.state;
				text.GraphProps.flag1 = showText;

				string[] str = new string[] { designation + "." + con.designation + FTConst.DotObjectID };
				text.GraphProps.text_box = new ComponentGraphics.FTTextBox(str,
					ComponentGraphics.FTTextBox.TextFontCategory._e197_, 0f, Color.Black, x_align, y_align, ComponentGraphics.FTTextBox.TextType._e191_);

				con._f3a9a_ = text;
				text.attached_object = con;
				texts.Add(text);

				if (!centerText)
				{
					GraphProps.SaveStateBeforeMove();
					text.GraphProps.SaveStateBeforeMove();

					GraphProps.rotation_before_move = 0;
					GraphProps._f3611_ = 1;
					GraphProps._f3612_ = 1;

					double o_x, o_y;

					o_x = GraphProps.origin.X + GraphProps.extent.Width / 2;
					o_y = GraphProps.origin.Y + GraphProps.extent.Height / 2;

					text._f39a6_(this, GraphProps._f247_, GraphProps._f248_, GraphProps.rotation, o_x, o_y, false, false);
				}

				text.GraphProps.text_box.TextLines = new string[] { con.designation };

				text.GraphProps._f3641_();

				text.GraphProps.visible = GraphProps.visible;
			}

			return texts.ToArray();
		}

		public FTComponent _f34f1_(FTComponent insert_comp, FTCircuit circ, bool frameFlag, FTProject prj)
		{
			try
			{
				FTComponent autoText;

				// A null insert_comp means the text belongs to this component.
				if (insert_comp == null)
				{
					insert_comp = this;
				}

				ComponentGraphics.FTTextBox.TextFrameStyle frameStyle = circ._f3224_(frameFlag, prj);

				if (insert_comp == this)
				{
					foreach (FTCircuit.AutoAttributeDisplay display in circ.FindCircuitAutoAttributeDisplay(prj))
					{
						// If the circuit defines an automatic display for this attribute, that
						// display is used instead of a plain text box.
						if (display._f2e_ == FTConst.ObjectID && !display.IsUserAttribute)
						{
							autoText = circ.ShowAttributeLabel(insert_comp, display._f2e_, display.IsUserAttribute, true, true, false, true, false, frameStyle, display.pos, insert_comp);

							if (SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation) && circ._f2db1_)
							{
								autoText._f9de_ = insert_comp.ID;
							}
							return autoText;
						}
					}
				}

				ComponentGraphics.TextAlignHor x_align = ComponentGraphics.TextAlignHor.Center;
				ComponentGraphics.TextAlignVer y_align = ComponentGraphics.TextAlignVer.Center;

				FTComponent text = new FTComponent(ObjectType.Text, insert_comp._f397c_, false);
				string industry_standard = "?";
				text.GraphProps.origin = insert_comp._f353c_(circ._f132f_, null, out x_align, out y_align, ref industry_standard, true, circ.basic_unit);
				text.GraphProps.extent.Width = 10;
				text.GraphProps.extent.Height = 10;
				text.GraphProps.layer = circ.DrawingLayers._f2e4b_ ? insert_comp.GraphProps.layer : circ.DrawingLayers.currentLayer;

				string[] lines = new string[1];
				lines[0] = this.designation + "." + FTConst.ObjectID;
				text.GraphProps.text_box = new ComponentGraphics.FTTextBox(lines,
					ComponentGraphics.FTTextBox.TextFontCategory._f661_, 0f, Color.Black, x_align, y_align, ComponentGraphics.FTTextBox.TextType._e191_);

				text.GraphProps.text_box._f2dd3_ = frameStyle;

				// The text is linked to this component by ID, even when it is inserted for another
				// component.
				text.GraphProps.text_box.LinkIds = new long[] { this.ID };

				circ.Components.Add(text);
				if (insert_comp == this)
				{
					this._f34ef_ = text;
					text.attached_object = insert_comp;
				}

				circ.ResetAllCompPositions();

				insert_comp.GraphProps.rotation_before_move = 0;
				insert_comp.GraphProps._f3611_ = 1;
				insert_comp.GraphProps._f3612_ = 1;

				double o_x, o_y;

				o_x = insert_comp.GraphProps.origin.X + insert_comp.GraphProps.extent.Width / 2;
				o_y = insert_comp.GraphProps.origin.Y + insert_comp.GraphProps.extent.Height / 2;

				// Apply the rank stuff.
				text._f39a6_(insert_comp, insert_comp.GraphProps._f247_, insert_comp.GraphProps._f248_, insert_comp.GraphProps.rotation, o_x, o_y, false, false);

				return text;
			}
			catch
			{
			}
			return null;
		}

		public bool _f30c9_
		{
			get
			{
				ComponentGraphics.TriConStyle tricon = GraphProps._f22f3_;

				// True only for the listed three-way junction styles.
				return ClassType == ObjectType._e164_ &&
					(tricon == ComponentGraphics.TriConStyle.SNW ||
					tricon == ComponentGraphics.TriConStyle.SNE ||
					tricon == ComponentGraphics.TriConStyle.SWE ||
					tricon == ComponentGraphics.TriConStyle.SEW ||

					tricon == ComponentGraphics.TriConStyle.NSW ||
					tricon == ComponentGraphics.TriConStyle.NSE ||
					tricon == ComponentGraphics.TriConStyle.NWE ||
					tricon == ComponentGraphics.TriConStyle.NEW ||

					tricon == ComponentGraphics.TriConStyle.WES ||
					tricon == ComponentGraphics.TriConStyle.WEN ||
					tricon == ComponentGraphics.TriConStyle.WSN ||
					tricon == ComponentGraphics.TriConStyle.WNS ||

					tricon == ComponentGraphics.TriConStyle.EWS ||
					tricon == ComponentGraphics.TriConStyle.EWN ||
					tricon == ComponentGraphics.TriConStyle.ESN ||
					tricon == ComponentGraphics.TriConStyle.ENS);
			}
		}

		public bool _f38fe_
		{
			get
			{
				ComponentGraphics.TriConStyle tricon = GraphProps._f22f3_;

				return ClassType == ObjectType._e164_ &&
					(tricon == ComponentGraphics.TriConStyle.BRE ||
					tricon == ComponentGraphics.TriConStyle.BRN ||
					tricon == ComponentGraphics.TriConStyle.BRS ||
					tricon == ComponentGraphics.TriConStyle.BRW);
			}
		}
	}
}
